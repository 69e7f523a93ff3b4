/*
 * Tests the database manager's backup commands end to end. Each test builds a fresh database with
 * DatabaseCreationTests.CreateDatabase, runs DatabaseManager.exe as a separate process through
 * Dm.Run, and then inspects what it wrote under the target's "DocOffice Backup" folder. Holds
 * searches a backup file's raw bytes for a known string, so the backup format never has to be
 * read. OnlyRun requires exactly one run folder. The last test calls LogHelper directly, with
 * ALLUSERSPROFILE redirected, and checks only the text added to the log during that call.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using DatabaseManager;
using Xunit;

namespace DoctorsOffice.Tests.DatabaseManager
{
    /// <summary>Needs the SQL Server stand-in running (see DatabaseCreationTests).</summary>
    [Collection("DatabaseManager")]
    public class BackupTests
    {
        /// <summary>
        /// Plain byte-by-byte substring search: for each start i, j counts the matching bytes, and
        /// a full count of wanted.Length returns true. For example, data "xxBia" and wanted "Bia"
        /// fail at i=0 and i=1 and match at i=2 with j=3. A pattern longer than the file skips the
        /// loop and returns false.
        /// </summary>
        static bool Holds(string file, string text)
        {
            byte[] data = File.ReadAllBytes(file);
            byte[] wanted = Encoding.UTF8.GetBytes(text);
            // The bound i + wanted.Length <= data.Length keeps data[i + j] inside the array for
            // every j the inner loop reaches.
            for (int i = 0; i + wanted.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < wanted.Length && data[i + j] == wanted[j]) j++;
                if (j == wanted.Length) return true;
            }
            return false;
        }

        /// <summary>A database made as the creation window makes it, where a user has saved options and doctor 1 has a media file.</summary>
        static string PrepareDatabase()
        {
            string folder = DatabaseCreationTests.CreateDatabase();
            // The creation window made the Media-1 folder, so this file gives doctor 1 media for
            // the backup to copy.
            File.WriteAllText(Path.Combine(folder, "Media-1", "xray.jpg"), "picture");
            using (SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLEXPRESS;uid=sa;pwd=" + DatabaseCreationTests.SaPassword + ";Initial Catalog=MedicalCabinet"))
            {
                conn.Open();
                // Only doctor 1's users get saved options, so the backup should write two .set
                // files, as BackupFromTheCommandLine expects, while doctor 2's users keep none.
                SqlCommand cmd = new SqlCommand("UPDATE Users SET SharedOptions = @o WHERE DoctorIndex = 1", conn);
                cmd.Parameters.AddWithValue("@o", new byte[] { 7, 7, 7 });
                cmd.ExecuteNonQuery();
            }
            return folder;
        }

        static string OnlyRun(string target)
        {
            // Run folders are matched by names starting with "20"; Assert.Single fails if the
            // command created none or more than one.
            string[] runs = Directory.GetDirectories(Path.Combine(target, "DocOffice Backup"), "20*");
            Assert.Single(runs);
            return runs[0];
        }

        // -Backup <dir> writes the database, the users' settings and the media into <dir>\DocOffice Backup.
        [Fact]
        public void BackupFromTheCommandLine()
        {
            PrepareDatabase();
            string target = Dm.NewFolder("backup");
            string work = Dm.NewFolder("work");
            // Exit code 0 means success; work becomes the process's working directory, and the log
            // is looked for there.
            Assert.Equal(0, Dm.Run(work, null, "-Backup", target));

            string run = OnlyRun(target);
            Assert.True(Holds(Path.Combine(run, "DB.Backup"), "Bianchi"));
            Assert.Equal(2, Directory.GetFiles(Path.Combine(run, "Settings"), "*.set").Length);
            // Media land beside the run folders, directly under "DocOffice Backup", as Media_1
            // with an underscore where the database folder used Media-1.
            Assert.Equal("picture", File.ReadAllText(Path.Combine(target, "DocOffice Backup", "Media_1", "xray.jpg")));
            Assert.Contains("Backup completato", File.ReadAllText(Path.Combine(work, "LogFiles", "DatabaseManager", "Backup_Automatici.txt")));
        }

        // -ScheduledBackup takes folder and options from the saved BackupOptions (here without media).
        [Fact]
        public void ScheduledBackupUsesTheSavedOptions()
        {
            PrepareDatabase();
            BackupOptions opts = new BackupOptions();
            opts.scheduleBackupDir = Dm.NewFolder("scheduled");
            opts.scheduleMedia = false;
            // The options are saved before the run so the separate process can read them;
            // scheduleMedia false is checked below by the absence of Media_1.
            opts.Save();

            Assert.Equal(0, Dm.Run(Dm.NewFolder("work"), null, "-ScheduledBackup"));
            string run = OnlyRun(opts.scheduleBackupDir);
            Assert.True(Holds(Path.Combine(run, "DB.Backup"), "Rossi"));
            Assert.False(Directory.Exists(Path.Combine(opts.scheduleBackupDir, "DocOffice Backup", "Media_1")));
        }

        // The media of a doctor whose users saved no options are backed up too.
        [Fact]
        public void BackupKeepsTheMediaOfADoctorWithoutOptions()
        {
            string folder = PrepareDatabase();
            // Doctor 2 has no saved options, so a copied Media_2 shows that media are backed up
            // regardless of options.
            File.WriteAllText(Path.Combine(folder, "Media-2", "ecg.pdf"), "trace");
            string target = Dm.NewFolder("backup");
            Assert.Equal(0, Dm.Run(Dm.NewFolder("work"), null, "-Backup", target));
            Assert.Equal("trace", File.ReadAllText(Path.Combine(target, "DocOffice Backup", "Media_2", "ecg.pdf")));
        }

        // A backup that fails is logged as failed, as the scheduled backup logs it.
        [Fact]
        public void AFailedBackupIsLoggedAsFailed()
        {
            string log = Path.Combine("LogFiles", "DatabaseManager", "Backup_Automatici.txt");
            // The current content is kept so that only the appended part is checked below;
            // Substring(before.Length) relies on the log only growing.
            string before = File.Exists(log) ? File.ReadAllText(log) : "";
            string desktop = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
            // ALLUSERSPROFILE points to a fresh folder for the call and is restored in finally,
            // even if logging throws.
            Environment.SetEnvironmentVariable("ALLUSERSPROFILE", Dm.NewFolder("allusers"));
            try
            {
                // The message is built as the scheduled backup builds it: the not-complete
                // resource text, a CRLF, then the cause.
                LogHelper.LogAutoBackupError(global::DatabaseManager.Properties.Resources.BackupNotCompleteString + "\r\nDisk full");
            }
            finally
            {
                Environment.SetEnvironmentVariable("ALLUSERSPROFILE", desktop);
            }
            string added = File.ReadAllText(log).Substring(before.Length);
            Assert.Contains("Disk full", added);
            // The success wording must not appear in the new text, so a failure is never logged as
            // a completed backup.
            Assert.DoesNotContain("Backup completato", added);
        }
    }
}
