using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseManager;
using Xunit;

namespace DoctorsOffice.Tests.DatabaseManager
{
    [Collection("UI")]
    public class MainWindowTests
    {
        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // D1: the main window saves the scheduled-backup options that -ScheduledBackup loads.
        [Fact]
        public void MainWindowSavesTheScheduledBackupOptions()
        {
            Dm.Install();
            string target = Dm.NewFolder("scheduled");
            using (DatabaseManagerForm form = new DatabaseManagerForm())
            {
                form.Show();
                Application.DoEvents();
                Assert.Contains("Questo pc", Field<ToolStripStatusLabel>(form, "statusLabel").Text);

                Field<TextBox>(form, "scheduleDirTextBox").Text = target;
                Field<CheckBox>(form, "scheduleMediaCheckBox").Checked = false;
                Field<CheckBox>(form, "scheduleEncryptCheckBox").Checked = true;
                using (DialogAnswerer answerer = new DialogAnswerer(form, DialogResult.OK))
                {
                    Field<Button>(form, "saveScheduleButton").PerformClick();
                    Assert.Single(answerer.Seen);
                }
                form.Close();
            }
            BackupOptions opts = BackupOptions.Load();
            Assert.Equal(target, opts.scheduleBackupDir);
            Assert.False(opts.scheduleMedia);
            Assert.True(opts.scheduleEncrypt);
        }
    }
}
