using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DatabaseManager;
using Xunit;
using static DoctorsOffice.Tests.DatabaseManager.Dm;

namespace DoctorsOffice.Tests.DatabaseManager
{
    [Collection("DatabaseManager")]
    public class CDBackupTests
    {
        // D9: the dialog burns the database backups (not the media) on the disc, showing progress and completion.
        [Fact]
        public void BurnsTheBackupsOnTheDisc()
        {
            string backup = Path.Combine(Dm.NewFolder("bk"), "DocOffice Backup");
            string run = Path.Combine(backup, "2026-01-02_03-04-05");
            Directory.CreateDirectory(Path.Combine(run, "Settings"));
            File.WriteAllBytes(Path.Combine(run, "DB.Backup"), new byte[200 * 1024]);
            File.WriteAllBytes(Path.Combine(run, "Settings", "1.set"), new byte[] { 1, 2, 3 });
            string disc = Dm.NewFolder("disc");
            Environment.SetEnvironmentVariable("XPBURN_DISC_FOLDER", disc);

            using (CDBackupDialog dialog = new CDBackupDialog(backup, false))
            {
                dialog.Show();
                Field<Button>(dialog, "checkDiscButton").PerformClick();
                Button burn = Field<Button>(dialog, "doBackupButton");
                Assert.True(burn.Visible);
                burn.PerformClick();

                Button close = Field<Button>(dialog, "closeButton");
                Stopwatch sw = Stopwatch.StartNew();
                while (!close.Enabled && sw.ElapsedMilliseconds < 20000)
                    Application.DoEvents();
                Assert.True(close.Enabled);
                Assert.Equal(global::DatabaseManager.Properties.Resources.BackupCompleteString, Field<ToolStripStatusLabel>(dialog, "lowerStatusLabel").Text);
                Assert.StartsWith(global::DatabaseManager.Properties.Resources.BurnCompletedString, Field<ToolStripStatusLabel>(dialog, "upperStatusLabel").Text);
                dialog.Close();
            }
            string burnt = Path.Combine(disc, "DocOffice Backup", "2026-01-02_03-04-05", "DB.Backup");
            Assert.Equal(200 * 1024, new FileInfo(burnt).Length);
            Assert.False(File.Exists(Path.Combine(disc, "DocOffice Backup", "2026-01-02_03-04-05", "Settings", "1.set")));
        }
    }
}
