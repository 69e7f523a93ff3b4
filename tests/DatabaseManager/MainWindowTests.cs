/*
 * Drives DatabaseManagerForm through its private controls, reached by name with Field, and checks
 * what each button leaves behind in BackupOptions, the client config file, the registry and the
 * database. Message boxes are answered by DialogAnswerer, whose Seen list records the text of each
 * box so that tests can assert how many appeared and what they said. Richer modal dialogs are
 * filled by the timer from UsersAndDuplicatesTests.Drive. Tests that change the install, such as
 * the port or the doctor count, call Dm.Install again at the end so the next test starts from the
 * usual state.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using DatabaseManager;
using Xunit;
using static DoctorsOffice.Tests.DatabaseManager.Dm;

namespace DoctorsOffice.Tests.DatabaseManager
{
    /// <summary>
    /// Tests in one xunit collection never run in parallel, which matters here because they all
    /// share one registry key, one server and one database.
    /// </summary>
    [Collection("DatabaseManager")]
    public class MainWindowTests
    {
        // The main window saves the scheduled-backup options that -ScheduledBackup loads.
        [Fact]
        public void MainWindowSavesTheScheduledBackupOptions()
        {
            // Resets the installation first, so the saved schedule options start from the
            // install's values rather than from an earlier test's.
            Dm.Install();
            string target = Dm.NewFolder("scheduled");
            using (DatabaseManagerForm form = new DatabaseManagerForm())
            {
                form.Show();
                // Lets the queued load and shown handlers run before the status label is read.
                Application.DoEvents();
                Assert.Contains("Questo pc", Field<ToolStripStatusLabel>(form, "statusLabel").Text);

                Field<TextBox>(form, "scheduleDirTextBox").Text = target;
                Field<CheckBox>(form, "scheduleMediaCheckBox").Checked = false;
                Field<CheckBox>(form, "scheduleEncryptCheckBox").Checked = true;
                // Answers with OK the box that saving shows; Assert.Single then checks that
                // exactly one box appeared.
                using (DialogAnswerer answerer = new DialogAnswerer(form, DialogResult.OK))
                {
                    Field<Button>(form, "saveScheduleButton").PerformClick();
                    Assert.Single(answerer.Seen);
                }
                form.Close();
            }
            // Loaded after the form is disposed, so the values can only come from what the save
            // persisted.
            BackupOptions opts = BackupOptions.Load();
            Assert.Equal(target, opts.scheduleBackupDir);
            Assert.False(opts.scheduleMedia);
            Assert.True(opts.scheduleEncrypt);
        }

        // "Imposta porta" on a client writes the new port into the client config 007 ships and into the registry.
        [Fact]
        public void MainWindowSetsTheServerPortInTheClientConfig()
        {
            string app = Dm.Install();
            // A client: the server's own TCP settings and service are left alone (read once a process, as the registry says).
            System.Reflection.FieldInfo isServer = typeof(DatabaseHelper).GetField("isServer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object wasServer = isServer.GetValue(null);
            isServer.SetValue(null, false);
            try
            {
                using (DatabaseManagerForm form = new DatabaseManagerForm())
                using (DialogAnswerer answerer = new DialogAnswerer(form, DialogResult.OK))
                {
                    form.Show();
                    // 2302 differs from the 2301 that the finally block writes back, so the
                    // asserts below cannot pass on the starting state.
                    Field<NumericUpDown>(form, "portUpDown").Value = 2302;
                    Field<Button>(form, "portButton").PerformClick();
                    // Single throws unless exactly one box was seen, so this checks both the count
                    // and the text.
                    Assert.Contains("Fatto", answerer.Seen.Single());
                    form.Close();
                }
                // In the connection string the port follows the comma and the instance name
                // follows the backslash.
                Assert.Contains(@"Data Source=localhost,2302\SQLEXPRESS;", File.ReadAllText(Path.Combine(app, "DoctorsOffice.exe.config")));
                Assert.Equal(2302, Registry.GetValue(Key, "SqlServerPort", null));
            }
            finally
            {
                isServer.SetValue(null, wasServer);
                // Puts the port back as a DWord; Dm.Install then rewrites the client config so
                // that the other tests see the default again.
                Registry.SetValue(Key, "SqlServerPort", 2301, RegistryValueKind.DWord);
                Dm.Install();
            }
        }

        // "erase a doctor's data" runs DatabaseHelper.EraseAllDoctorData on the chosen doctor only.
        [Fact]
        public void MainWindowErasesOneDoctorsAppointments()
        {
            DatabaseCreationTests.CreateDatabase();
            // One appointment goes into each doctor's table, so the test can show that erasing
            // doctor 2 leaves doctor 1's appointment in place.
            DatabaseCreationTests.Scalar("INSERT INTO Appointments (ClientID, DateAndTime, DurationMinutes) VALUES (1, '20260105 09:00', 30)");
            DatabaseCreationTests.Scalar("INSERT INTO Appointments_2 (ClientID, DateAndTime, DurationMinutes) VALUES (1, '20260105 10:00', 30)");
            using (DatabaseManagerForm form = new DatabaseManagerForm())
            using (DialogAnswerer answerer = new DialogAnswerer(form, DialogResult.OK))
            {
                form.Show();
                Field<NumericUpDown>(form, "eraseDoctorUpDown").Value = 2;
                Field<CheckBox>(form, "eraseVisitsCheckBox").Checked = true;
                Field<Button>(form, "eraseButton").PerformClick();
                // Two boxes appear: first the confirmation, whose text is checked, then a second
                // one after the erase.
                Assert.Equal(2, answerer.Seen.Count);
                Assert.Contains("backup.\n\nOK per confermare", answerer.Seen[0]);
                form.Close();
            }
            Assert.Equal(0, Convert.ToInt32(DatabaseCreationTests.Scalar("SELECT COUNT(*) FROM Appointments_2")));
            Assert.Equal(1, Convert.ToInt32(DatabaseCreationTests.Scalar("SELECT COUNT(*) FROM Appointments")));
        }

        // "add a doctor" gives the new doctor's logins the password typed, dollar signs included.
        [Fact]
        public void MainWindowAddsADoctorWithTheTypedPassword()
        {
            DatabaseCreationTests.CreateDatabase();
            // Logins are server objects and survive database creation, so any left by an earlier
            // run are dropped before the form creates them.
            foreach (string login in new[] { "Luca Verdi", "Segretaria Verdi Luca" })
                DatabaseCreationTests.Scalar("IF EXISTS (SELECT * FROM sys.server_principals WHERE name = N'" + login + "') DROP LOGIN [" + login + "]");
            using (DatabaseManagerForm form = new DatabaseManagerForm())
            using (UsersAndDuplicatesTests.Drive(form, f =>
            {
                // The details dialog opens first and the password dialog second; returning false
                // for any other modal form makes Drive answer it with OK.
                if (f is DoctorDetailsDialog)
                {
                    Field<TextBox>(f, "surnameTextBox").Text = "Verdi";
                    Field<TextBox>(f, "nameTextBox").Text = "Luca";
                    Field<Button>(f, "okButton").PerformClick();
                    return true;
                }
                if (!(f is ChangePasswordDialog))
                    return false;
                // The same value goes into both boxes so the confirmation matches; the dollar
                // signs check that the password reaches the server unchanged.
                Field<TextBox>(f, "pwTextBox1").Text = Field<TextBox>(f, "pwTextBox2").Text = "pa$$1";
                Field<Button>(f, "okButton").PerformClick();
                return true;
            }))
            {
                form.Show();
                Field<Button>(form, "addDoctorButton").PerformClick();
                form.Close();
            }
            // Back to the two doctors the other tests expect.
            Dm.Install();
            // Dm.Install has reset the registry, so the helper re-reads the doctor count; the
            // Doctors row for doctor 3 stays in the database and is checked next.
            DatabaseHelper.UpdateDoctorCountFromRegistry();
            Assert.Equal("Verdi", DatabaseCreationTests.Scalar("SELECT Surname FROM Doctors WHERE DoctorIndex = 3"));
            Assert.True(UsersAndDuplicatesTests.CanLogIn("Segretaria Verdi Luca", "pa$$1"));
        }

        // "move the database" to the folder of the database used before the last creation (which detached it): it can be written.
        [Fact]
        public void MovedDatabaseCanBeWritten()
        {
            // The first creation returns its folder; the second creation detaches that database.
            string earlier = DatabaseCreationTests.CreateDatabase();
            DatabaseCreationTests.CreateDatabase();
            // Drops pooled connections so that no open connection stands in the way of the move
            // and the later query opens a fresh connection.
            System.Data.SqlClient.SqlConnection.ClearAllPools();
            // With no owner, every box is answered; Assert.Empty then checks that the move showed
            // none.
            using (DialogAnswerer answerer = new DialogAnswerer(null, DialogResult.OK))
            {
                Assert.True(DatabaseHelper.ChangeDatabase(earlier));
                Assert.Empty(answerer.Seen);
            }
            Assert.Equal(earlier, Registry.GetValue(Key, "DatabaseDirectory", null));
            // INSERT followed by @@ROWCOUNT gives 1 only when the row was written; a database that
            // could not be written would make the INSERT throw instead.
            Assert.Equal(1, Convert.ToInt32(DatabaseCreationTests.Scalar("INSERT INTO Clients (Surname, Name) VALUES (N'Neri', N'Carla'); SELECT @@ROWCOUNT")));
        }
    }
}
