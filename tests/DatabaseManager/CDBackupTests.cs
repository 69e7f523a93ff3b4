/*
 * Drives CDBackupDialog inside the test process. Each test builds a "DocOffice Backup" folder of
 * run subfolders, directs the burner to a plain folder through XPBURN_DISC_FOLDER (with
 * XPBURN_DISC_KB setting the disc size), clicks the dialog's private buttons through Field, and
 * pumps messages until the burn reports completion. Afterwards the tests list what reached the
 * disc folder. Burn repeats the check-disc-then-burn sequence for one disc.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DatabaseManager;
using Xunit;
using static DoctorsOffice.Tests.DatabaseManager.Dm;

namespace DoctorsOffice.Tests.DatabaseManager
{
    /// <summary>
    /// Tests in this collection run one at a time, which matters because they change process-wide
    /// environment variables.
    /// </summary>
    [Collection("DatabaseManager")]
    public class CDBackupTests
    {
        // The dialog burns the database backups (not the media) on the disc, showing progress and completion.
        [Fact]
        public void BurnsTheBackupsOnTheDisc()
        {
            string backup = Path.Combine(Dm.NewFolder("bk"), "DocOffice Backup");
            string run = Path.Combine(backup, "2026-01-02_03-04-05");
            Directory.CreateDirectory(Path.Combine(run, "Settings"));
            // The file is 200 KB of zeros, so its burnt size can be checked exactly at the end.
            File.WriteAllBytes(Path.Combine(run, "DB.Backup"), new byte[200 * 1024]);
            // The settings file exists only to show that it is left off the disc, as the final
            // assertion expects.
            File.WriteAllBytes(Path.Combine(run, "Settings", "1.set"), new byte[] { 1, 2, 3 });
            string disc = Dm.NewFolder("disc");
            Environment.SetEnvironmentVariable("XPBURN_DISC_FOLDER", disc);

            using (CDBackupDialog dialog = new CDBackupDialog(backup, false))
            {
                dialog.Show();
                // The disc is checked first; the burn button is then expected to be visible.
                Field<Button>(dialog, "checkDiscButton").PerformClick();
                Button burn = Field<Button>(dialog, "doBackupButton");
                Assert.True(burn.Visible);
                burn.PerformClick();

                Button close = Field<Button>(dialog, "closeButton");
                Stopwatch sw = Stopwatch.StartNew();
                // The burn advances only while this thread pumps messages; an enabled close button
                // marks the end, and the 20-second cap turns a hang into a failed assertion.
                while (!close.Enabled && sw.ElapsedMilliseconds < 20000)
                    Application.DoEvents();
                Assert.True(close.Enabled);
                Assert.Equal(global::DatabaseManager.Properties.Resources.BackupCompleteString, Field<ToolStripStatusLabel>(dialog, "lowerStatusLabel").Text);
                // The upper label only has to start with the completion text, so any extra detail
                // after it is allowed.
                Assert.StartsWith(global::DatabaseManager.Properties.Resources.BurnCompletedString, Field<ToolStripStatusLabel>(dialog, "upperStatusLabel").Text);
                dialog.Close();
            }
            string burnt = Path.Combine(disc, "DocOffice Backup", "2026-01-02_03-04-05", "DB.Backup");
            Assert.Equal(200 * 1024, new FileInfo(burnt).Length);
            Assert.False(File.Exists(Path.Combine(disc, "DocOffice Backup", "2026-01-02_03-04-05", "Settings", "1.set")));
        }

        /// <summary>A backup folder with one 200 KB DB.Backup in each of the given runs.</summary>
        static string Backups(params string[] runs)
        {
            string backup = Path.Combine(Dm.NewFolder("bk"), "DocOffice Backup");
            foreach (string run in runs)
            {
                Directory.CreateDirectory(Path.Combine(backup, run));
                File.WriteAllBytes(Path.Combine(backup, run, "DB.Backup"), new byte[200 * 1024]);
            }
            return backup;
        }

        static string[] Burnt(string disc)
        {
            // Returns the names of the run folders on the disc, or an empty array when nothing was
            // burnt, so Assert.Single fails instead of throwing.
            return Directory.Exists(Path.Combine(disc, "DocOffice Backup")) ? Array.ConvertAll(Directory.GetDirectories(Path.Combine(disc, "DocOffice Backup")), Path.GetFileName) : new string[0];
        }

        /// <summary>Inserts the disc, burns it and waits for the end of the burn.</summary>
        static void Burn(CDBackupDialog dialog, string disc)
        {
            Environment.SetEnvironmentVariable("XPBURN_DISC_FOLDER", disc);
            Field<Button>(dialog, "checkDiscButton").PerformClick();
            ToolStripStatusLabel upper = Field<ToolStripStatusLabel>(dialog, "upperStatusLabel");
            // The label is cleared so that the previous disc's completion text cannot end the wait
            // below early.
            upper.Text = "";
            Field<Button>(dialog, "doBackupButton").PerformClick();
            Stopwatch sw = Stopwatch.StartNew();
            // The loop waits at most 10 seconds and asserts nothing; callers check the outcome.
            while (!upper.Text.StartsWith(global::DatabaseManager.Properties.Resources.BurnCompletedString) && sw.ElapsedMilliseconds < 10000)
                Application.DoEvents();
        }

        // Backups larger than a disc go on two discs, each file once.
        [Fact]
        public void BurnsTheRestOnTheNextDisc()
        {
            string backup = Backups("run1", "run2");
            string disc1 = Dm.NewFolder("disc"), disc2 = Dm.NewFolder("disc");
            // With a 300 KB disc and two 200 KB runs, the first run uses 200 KB, and adding the
            // second would reach 400 KB, so it must go on the next disc and each disc holds one
            // run.
            Environment.SetEnvironmentVariable("XPBURN_DISC_KB", "300");
            try
            {
                using (CDBackupDialog dialog = new CDBackupDialog(backup, false))
                {
                    dialog.Show();
                    Burn(dialog, disc1);
                    Burn(dialog, disc2);
                    // Overall completion is expected only after the second disc.
                    Assert.Equal(global::DatabaseManager.Properties.Resources.BackupCompleteString, Field<ToolStripStatusLabel>(dialog, "lowerStatusLabel").Text);
                    dialog.Close();
                }
            }
            finally
            {
                // Clearing the size in finally gives later tests the default disc size even when
                // an assertion fails.
                Environment.SetEnvironmentVariable("XPBURN_DISC_KB", null);
            }
            Assert.Single(Burnt(disc1));
            Assert.Single(Burnt(disc2));
            // Different names on the two discs show that no run was burnt twice.
            Assert.NotEqual(Burnt(disc1)[0], Burnt(disc2)[0]);
        }

        // A backup file in use is reported, and the others are burned.
        [Fact]
        public void ReportsAFileInUseAndBurnsTheOthers()
        {
            string backup = Backups("run1", "run2", "run3");
            string disc = Dm.NewFolder("disc");
            // FileShare.None holds an exclusive lock on run2's file for the whole block;
            // DialogAnswerer closes the resulting message with OK and records its text.
            using (FileStream inUse = new FileStream(Path.Combine(backup, "run2", "DB.Backup"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            using (CDBackupDialog dialog = new CDBackupDialog(backup, false))
            using (DialogAnswerer answerer = new DialogAnswerer(dialog, DialogResult.OK))
            {
                dialog.Show();
                Burn(dialog, disc);
                // Exactly one dialog must appear, and it must name run2's DB.Backup; Path.Combine
                // uses the platform's separator.
                Assert.Contains(Path.Combine("run2", "DB.Backup"), Assert.Single(answerer.Seen));
                dialog.Close();
            }
            // The names are sorted because directory listing order is not guaranteed.
            Assert.Equal(new[] { "run1", "run3" }, Burnt(disc).OrderBy(r => r));
        }
    }
}
