using System;
using System.IO;
using System.Xml.Serialization;

namespace DatabaseManager
{
    /// <summary>
    /// Options of the scheduled backup (-ScheduledBackup), kept as XML in the application directory.
    /// </summary>
    public class BackupOptions
    {
        /// <summary>
        /// Folder that receives the "DocOffice Backup" folder. Empty means no scheduled backup.
        /// </summary>
        public string scheduleBackupDir = "";
        public bool scheduleMedia = true;
        public bool scheduleEncrypt = false;

        public static string FilePath
        {
            get { return Path.Combine(Helpers.ApplicationDirectory, "BackupOptions.xml"); }
        }

        /// <summary>
        /// The saved options, or the defaults when none were saved or the file can't be read.
        /// </summary>
        public static BackupOptions Load()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    using (FileStream stream = File.OpenRead(FilePath))
                    {
                        return (BackupOptions)new XmlSerializer(typeof(BackupOptions)).Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("Can't read backup options: " + ex.Message);
            }
            return new BackupOptions();
        }

        public void Save()
        {
            using (FileStream stream = File.Create(FilePath))
            {
                new XmlSerializer(typeof(BackupOptions)).Serialize(stream, this);
            }
        }
    }
}
