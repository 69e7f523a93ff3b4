using System;
using System.IO;
using System.Text;
using Brividor.VelriTra.FileSystem;

namespace DatabaseManager
{
    public static class LogHelper
    {
        static FileStream logStream = null;
        static string scheduleBackupLog = Path.Combine("LogFiles", "DatabaseManager", "Backup_Automatici.txt");

        static LogHelper()
        {
            string dir = @"LogFiles\DatabaseManager";
            Directory.CreateDirectory(dir.Replace('\\', Path.DirectorySeparatorChar));
            // The directory is relative to the working directory. The file name carries the start
            // time to the minute, so two starts in the same minute share the file: it is appended
            // to, and shared with an instance still running.
            logStream = new FileStream(dir + @"\databaseManager_" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm") + ".txt", FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        }

        internal static void LogMe(string text)
        {
            // Each entry is flushed at once so the log survives a crash; the stream is never
            // closed.
            var data = Encoding.Default.GetBytes(text + "\r\n");
            logStream.Seek(0, SeekOrigin.End);
            logStream.Write(data, 0, data.Length);
            logStream.Flush();
        }

        internal static void LogAutoBackup(string text)
        {
            string log = "Log Backup Doctor's Office\r\n";
            if (File.Exists(scheduleBackupLog))
                log = File.ReadAllText(scheduleBackupLog);

            log += String.Format("{0:s} - {1}\r\n", DateTime.Now, text);

            File.WriteAllText(scheduleBackupLog, log);
        }

        internal static void LogAutoBackupError(string text)
        {
            LogAutoBackup(text);

            string log = "LOG ERRORE Backup Doctor's Office\r\n";
            string logFile = CommonFolders.CommonDesktopForAllUsers + @"\ERRORE BACKUP Doctor's Office.txt";
            
            if (File.Exists(logFile))
                log = File.ReadAllText(logFile);

            // New errors are prepended, so the newest entry is at the top of the desktop file.
            log = String.Format("{0:s} - {1}\r\n", DateTime.Now, text) + log;

            File.WriteAllText(logFile, log);
        }
    }
}
