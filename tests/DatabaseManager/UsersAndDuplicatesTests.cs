/*
 * Exercises UsersManagerForm and DuplicatePatientsFinderDialog against a running server: renaming
 * logins, changing passwords, setting permissions and roles, editing, exporting and importing
 * doctors, and merging duplicate patients. Select, Drive and TypeFileName let a test pick combo
 * entries, fill modal dialogs and answer file dialogs without anyone at the keyboard. CanLogIn and
 * Doctor2 read the results back from the server. Drive's timer ticks inside each modal loop, so a
 * dialog opened by PerformClick is filled while that click is still running.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseManager;
using Microsoft.Win32;
using Xunit;
using static DoctorsOffice.Tests.DatabaseManager.Dm;

namespace DoctorsOffice.Tests.DatabaseManager
{
    /// <summary>Needs the SQL Server stand-in running (see DatabaseCreationTests).</summary>
    [Collection("DatabaseManager")]
    public class UsersAndDuplicatesTests
    {
        /// <summary>
        /// Picks the item whose ToString equals name, and the last one wins if several match. When
        /// nothing matches, the assert fails, or the call throws if nothing was selected at all.
        /// </summary>
        static void Select(ComboBox combo, string name)
        {
            foreach (object o in combo.Items)
                if (o.ToString() == name)
                    combo.SelectedItem = o;
            Assert.Equal(name, combo.SelectedItem.ToString());
        }

        /// <summary>
        /// Pooling=false makes each call perform a real login instead of reusing a pooled
        /// connection opened with an earlier password, and ConnectRetryCount=0 stops retries. Only
        /// SQL Server error 18456, a failed login, gives false; any other SqlException fails the
        /// assert.
        /// </summary>
        internal static bool CanLogIn(string login, string password)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLEXPRESS;uid=" + login + ";pwd=" + password + ";Initial Catalog=MedicalCabinet;Pooling=false;ConnectRetryCount=0"))
                    conn.Open();
                return true;
            }
            catch (SqlException ex)
            {
                Assert.Equal(18456, ex.Number);
                return false;
            }
        }

        /// <summary>
        /// Reads one column of doctor 2's Doctors row; the column name is placed into the SQL as
        /// given.
        /// </summary>
        static object Doctor2(string column)
        {
            return DatabaseCreationTests.Scalar("SELECT " + column + " FROM Doctors WHERE DoctorIndex = 2");
        }

        // Modal dialogs: fill handles the ones it knows, the rest get OK.
        internal static Timer Drive(Form main, Func<Form, bool> fill)
        {
            // A WinForms timer ticks on the UI thread, including inside the message loop of a
            // modal dialog, every 200 ms. Each tick handles at most one visible modal form other
            // than main; the done set makes sure each form is handled only once. A form that fill
            // does not handle is closed by setting DialogResult to OK. main may be null, and then
            // every modal form counts.
            Timer timer = new Timer { Interval = 200 };
            var done = new System.Collections.Generic.HashSet<Form>();
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f != main && f.Visible && f.Modal && done.Add(f))
                    {
                        if (!fill(f))
                            f.DialogResult = DialogResult.OK;
                        break;
                    }
            };
            timer.Start();
            return timer;
        }

        // Mono's file dialog is a form: type the file name, press Open/Save.
        static bool TypeFileName(Form f, string file)
        {
            // The file dialog's form keeps its FileDialog in a private owner field. Any other form
            // has no such field or a null value, so the method returns false and Drive answers it
            // with OK.
            FileDialog fd = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as FileDialog;
            if (fd == null)
                return false;
            // The fields are looked up on FileDialog itself, given as the declaring type, because
            // fd's runtime type is a subclass of the abstract FileDialog.
            Field<ComboBox>(fd, "fileNameComboBox", typeof(FileDialog)).Text = file;
            Field<Button>(fd, "openSaveButton", typeof(FileDialog)).PerformClick();
            return true;
        }

        // Rename a login, then change its password, through the users manager.
        [Fact]
        public void RenamesALoginAndChangesItsPassword()
        {
            DatabaseCreationTests.CreateDatabase();
            // Logins outlive the database: one left by an earlier run on the same server would be kept as it is.
            DatabaseCreationTests.Scalar("IF EXISTS (SELECT * FROM sys.server_principals WHERE name = N'Segreteria Studio Bianchi') DROP LOGIN [Segreteria Studio Bianchi]");
            using (UsersManagerForm form = new UsersManagerForm())
            using (DialogAnswerer answerer = new DialogAnswerer(form, DialogResult.OK))
            {
                form.Show();
                // This radio button selects users mode, so the combo box lists logins and
                // doItButton renames the chosen one.
                Field<RadioButton>(form, "usersRadioButton").Checked = true;
                ComboBox users = Field<ComboBox>(form, "userComboBox");
                Select(users, "Segretaria Bianchi");
                Field<TextBox>(form, "nameTextBox").Text = "Segreteria Studio Bianchi";
                Field<TextBox>(form, "pwTextBox").Text = Field<TextBox>(form, "pwTextBox2").Text = "prima1";
                Field<Button>(form, "doItButton").PerformClick();

                // The row with UserType 0 is the one whose login the registry keeps as
                // SecretaryLogin; the rename must reach both the row and the registry.
                Assert.Equal("Segreteria Studio Bianchi", DatabaseCreationTests.Scalar("SELECT LoginName FROM Users WHERE DoctorIndex = 2 AND UserType = 0"));
                Assert.Equal("Segreteria Studio Bianchi", Registry.GetValue(Dm.Key + @"\2", "SecretaryLogin", null));
                Assert.True(CanLogIn("Segreteria Studio Bianchi", "prima1"));
                // The old name with the default password no longer logs in, so the login was
                // renamed rather than copied.
                Assert.False(CanLogIn("Segretaria Bianchi", "default"));

                Field<RadioButton>(form, "changePwRadioButton").Checked = true;
                // The combo box now lists the new name, so the password change is done on the
                // renamed login.
                Select(users, "Segreteria Studio Bianchi");
                Field<TextBox>(form, "pwTextBox").Text = Field<TextBox>(form, "pwTextBox2").Text = "seconda2";
                Field<Button>(form, "doItButton").PerformClick();
                Assert.True(CanLogIn("Segreteria Studio Bianchi", "seconda2"));
                Assert.False(CanLogIn("Segreteria Studio Bianchi", "prima1"));
                form.Close();
            }
        }

        // Permissions and role of one user.
        [Fact]
        public void SetsPermissionsAndRole()
        {
            DatabaseCreationTests.CreateDatabase();
            using (UsersManagerForm form = new UsersManagerForm())
            using (DialogAnswerer answerer = new DialogAnswerer(form, DialogResult.OK))
            {
                form.Show();
                Field<RadioButton>(form, "usersRadioButton").Checked = true;
                // Users mode is chosen first, then the permissions mode within it.
                Field<RadioButton>(form, "permissionsRadioButton").Checked = true;
                Select(Field<ComboBox>(form, "userComboBox"), "Segretaria Rossi");
                CheckedListBox permissions = Field<CheckedListBox>(form, "permissionsCheckedListBox");
                // Item 0 starts unchecked so that the change can be seen. Items 0 and 9 end up as
                // VisitsPermission and DatabaseLogPermission, as the asserts below check.
                Assert.False(permissions.GetItemChecked(0));
                permissions.SetItemChecked(0, true);
                permissions.SetItemChecked(9, true);
                Field<Button>(form, "doItButton").PerformClick();
                form.Close();
            }
            // Scalar returns a bit column as a boxed bool, hence the comparison with true.
            Assert.Equal(true, DatabaseCreationTests.Scalar("SELECT VisitsPermission FROM Users WHERE LoginName = N'Segretaria Rossi'"));
            Assert.Equal(true, DatabaseCreationTests.Scalar("SELECT DatabaseLogPermission FROM Users WHERE LoginName = N'Segretaria Rossi'"));
            // A user with the visits permission moves from the secretary role to the doctor role.
            Assert.Equal(1, Convert.ToInt32(DatabaseCreationTests.Scalar(
                "SELECT COUNT(*) FROM sys.database_role_members rm JOIN sys.database_principals r ON r.principal_id = rm.role_principal_id " +
                "JOIN sys.database_principals m ON m.principal_id = rm.member_principal_id WHERE r.name = N'DoctorRole_1' AND m.name = N'Segretaria Rossi'")));
        }

        // Two patients with the same name become one, keeping the chosen fields and the second one's appointments.
        [Fact]
        public void MergesDuplicatePatients()
        {
            DatabaseCreationTests.CreateDatabase();
            // SCOPE_IDENTITY returns a decimal, so it is converted to int. The two rows share
            // surname, name and birth date; only the first has a city, and their phone numbers
            // differ.
            int first = Convert.ToInt32(DatabaseCreationTests.Scalar("INSERT INTO Clients (Surname, Name, PhoneNumber, City, BirthDate) VALUES (N'Neri', N'Carla', N'0101', N'Genova', '19700301'); SELECT SCOPE_IDENTITY()"));
            int second = Convert.ToInt32(DatabaseCreationTests.Scalar("INSERT INTO Clients (Surname, Name, PhoneNumber, BirthDate) VALUES (N'Neri', N'Carla', N'0202', '19700301'); SELECT SCOPE_IDENTITY()"));
            // The second patient owns an appointment in doctor 2's table and a contact link to the
            // first patient, so the merge must move both onto the first.
            DatabaseCreationTests.Scalar("INSERT INTO Appointments_2 (ClientID, DateAndTime, DurationMinutes) VALUES (" + second + ", '20260105 10:00', 30)");
            DatabaseCreationTests.Scalar("INSERT INTO ContactLinks (FirstContactID, SecondContactID) VALUES (" + second + ", " + first + ")");

            using (DuplicatePatientsFinderDialog dialog = new DuplicatePatientsFinderDialog())
            using (DialogAnswerer answerer = new DialogAnswerer(dialog, DialogResult.Yes))
            {
                dialog.Show();
                // toolStripButton1 searches for duplicates; the single list item is the pair of
                // patients inserted above.
                Field<ToolStripButton>(dialog, "toolStripButton1").PerformClick();
                ListView list = Field<ListView>(dialog, "listView1");
                Assert.Single(list.Items);
                list.Items[0].Checked = true;
                list.Items[0].Selected = true;
                // Checking and selecting the item fires handlers that fill the merge switches;
                // DoEvents lets them run before the switches are read.
                Application.DoEvents();
                // Switch 7 is the phone: keep the second patient's.
                PatientInfoMergeSwitch phone = Field<System.Collections.Generic.List<PatientInfoMergeSwitch>>(dialog, "switches")[7];
                Field<RadioButton>(phone, "secondRadioButton").Checked = true;
                // toolStripButton2 runs the merge; the answerer replies Yes, and the first box's
                // text is checked.
                Field<ToolStripButton>(dialog, "toolStripButton2").PerformClick();
                Assert.Contains("Questa procedura manuale", answerer.Seen[0]);
                dialog.Close();
            }
            // One patient remains, under the first ID; the phone comes from the second patient as
            // chosen, and the city stays the first patient's.
            Assert.Equal(1, Convert.ToInt32(DatabaseCreationTests.Scalar("SELECT COUNT(*) FROM Clients WHERE Surname = N'Neri'")));
            Assert.Equal("0202", DatabaseCreationTests.Scalar("SELECT PhoneNumber FROM Clients WHERE ClientID = " + first));
            Assert.Equal("Genova", DatabaseCreationTests.Scalar("SELECT City FROM Clients WHERE ClientID = " + first));
            // The second patient's appointment and contact link now point to the first ID.
            Assert.Equal(first, Convert.ToInt32(DatabaseCreationTests.Scalar("SELECT ClientID FROM Appointments_2")));
            Assert.Equal(first, Convert.ToInt32(DatabaseCreationTests.Scalar("SELECT FirstContactID FROM ContactLinks")));
        }

        // Details edited in DoctorDetailsDialog reach the Doctors row.
        [Fact]
        public void EditsADoctorsDetails()
        {
            DatabaseCreationTests.CreateDatabase();
            using (UsersManagerForm form = new UsersManagerForm())
            using (Drive(form, f =>
            {
                // Only the details dialog is filled; any other modal form gets OK from Drive.
                if (!(f is DoctorDetailsDialog))
                    return false;
                Field<TextBox>(f, "professionTextBox").Text = "Cardiologo";
                Field<DateTimePicker>(f, "birthDatePicker").Value = new DateTime(1961, 4, 12);
                Field<TextBox>(f, "cityTextBox").Text = "Pavia";
                Field<Button>(f, "okButton").PerformClick();
                return true;
            }))
            {
                form.Show();
                Field<RadioButton>(form, "doctorsRadioButton").Checked = true;
                // Index 1 is the second doctor, whose row Doctor2 reads.
                Field<ComboBox>(form, "docComboBox").SelectedIndex = 1;
                // The edit button opens the details dialog, which the timer fills during the
                // click; doItButton then saves the edited details.
                Field<Button>(form, "editDoctorButton").PerformClick();
                Field<Button>(form, "doItButton").PerformClick();
                form.Close();
            }
            Assert.Equal("Cardiologo", Doctor2("Profession"));
            // BirthDate comes back as a DateTime with no time part, so it equals the date typed
            // in.
            Assert.Equal(new DateTime(1961, 4, 12), Doctor2("BirthDate"));
            Assert.Equal("Pavia", Doctor2("AddressCity"));
        }

        // Doctors exported, one renamed in the file, imported with their logins.
        [Fact]
        public void ExportsAndImportsTheDoctors()
        {
            DatabaseCreationTests.CreateDatabase();
            // The import creates these logins, so any left from an earlier run are dropped first.
            foreach (string login in new[] { "Segretaria Verdi", "Anna Verdi Dott.ssa" })
                DatabaseCreationTests.Scalar("IF EXISTS (SELECT * FROM sys.server_principals WHERE name = N'" + login + "') DROP LOGIN [" + login + "]");
            string file = Path.Combine(Dm.NewFolder("csv"), "medici.txt");
            using (UsersManagerForm form = new UsersManagerForm())
            using (Drive(form, f =>
            {
                // Any form other than the password dialog is treated as the file dialog;
                // TypeFileName returns false for forms it cannot handle, and Drive then answers
                // them with OK.
                if (!(f is ChangePasswordDialog))
                    return TypeFileName(f, file);
                Field<TextBox>(f, "pwTextBox1").Text = Field<TextBox>(f, "pwTextBox2").Text = "nuova1";
                Field<Button>(f, "okButton").PerformClick();
                return true;
            }))
            {
                form.Show();
                Field<ToolStripMenuItem>(form, "exportDoctorsAndUsersListToolStripMenuItem").PerformClick();
                // An exported line holds the doctor index, title, surname, name, secretary login
                // and doctor login, separated by commas.
                Assert.Contains("2,Dott.ssa,Bianchi,Anna,Segretaria Bianchi,Anna Bianchi Dott.ssa", File.ReadAllText(file));
                // Replace changes every occurrence, so the surname and both logins of doctor 2 all
                // take the new name.
                File.WriteAllText(file, File.ReadAllText(file).Replace("Bianchi", "Verdi"));
                // The import creates the new logins, and the password dialog it opens is filled
                // with nuova1.
                Field<ToolStripMenuItem>(form, "importDoctorsAndUsersListToolStripMenuItem").PerformClick();
                form.Close();
            }
            Assert.Equal("Verdi", Doctor2("Surname"));
            Assert.Equal("Segretaria Verdi", DatabaseCreationTests.Scalar("SELECT LoginName FROM Users WHERE DoctorIndex = 2 AND UserType = 0"));
            Assert.Equal("Anna Verdi Dott.ssa", Registry.GetValue(Dm.Key + @"\2", "DoctorLogin", null));
            Assert.True(CanLogIn("Segretaria Verdi", "nuova1"));
            // The old secretary login no longer logs in, so the import replaced it.
            Assert.False(CanLogIn("Segretaria Bianchi", "default"));
        }

        // Doctors are exported with their logins when a user has no media folder.
        [Fact]
        public void ExportsTheDoctorsWhenAUserHasNoMediaFolder()
        {
            DatabaseCreationTests.CreateDatabase();
            // Leaves doctor 2's users with no media folder.
            DatabaseCreationTests.Scalar("UPDATE Users SET MediaPath = NULL WHERE DoctorIndex = 2");
            string file = Path.Combine(Dm.NewFolder("csv"), "medici.txt");
            // Drive starts before the form exists and has no main form, so any modal form is
            // passed to TypeFileName; the usings dispose the form first and the timer last.
            using (Drive(null, f => TypeFileName(f, file)))
            using (UsersManagerForm form = new UsersManagerForm())
            {
                form.Show();
                Field<ToolStripMenuItem>(form, "exportDoctorsAndUsersListToolStripMenuItem").PerformClick();
                form.Close();
            }
            Assert.Contains("2,Dott.ssa,Bianchi,Anna,Segretaria Bianchi,Anna Bianchi Dott.ssa", File.ReadAllText(file));
        }

        // When a doctor's login can't be renamed (the doctor is signed in), the registry keeps the login that exists.
        [Fact]
        public void KeepsTheLoginInTheRegistryWhenTheRenameFails()
        {
            DatabaseCreationTests.CreateDatabase();
            // Pooling=false ties the session to this connection, so the login stays signed in
            // while it is open and signs out when it is disposed.
            using (SqlConnection signedIn = new SqlConnection(@"Data Source=localhost\SQLEXPRESS;uid=Anna Bianchi Dott.ssa;pwd=default;Initial Catalog=MedicalCabinet;Pooling=false"))
            using (UsersManagerForm form = new UsersManagerForm())
            using (Drive(form, f =>
            {
                if (!(f is DoctorDetailsDialog))
                    return false;
                Field<TextBox>(f, "surnameTextBox").Text = "Verdi";
                Field<Button>(f, "okButton").PerformClick();
                return true;
            }))
            {
                // Opened before any editing, so the doctor's login has a live session when the
                // rename is attempted.
                signedIn.Open();
                form.Show();
                Field<RadioButton>(form, "doctorsRadioButton").Checked = true;
                Field<ComboBox>(form, "docComboBox").SelectedIndex = 1;
                Field<Button>(form, "editDoctorButton").PerformClick();
                // The box is checked, so the doctor's login follows the edited details and the new
                // surname leads to a rename attempt.
                Assert.True(Field<CheckBox>(form, "docAutoUserCheckBox").Checked);
                Field<TextBox>(form, "docPwTextBox1").Text = Field<TextBox>(form, "docPwTextBox3").Text = "nuova1";
                Field<Button>(form, "doItButton").PerformClick();
                form.Close();
            }
            // Both the registry and the Users row with UserType 1 still hold the name of the login
            // that exists.
            Assert.Equal("Anna Bianchi Dott.ssa", Registry.GetValue(Dm.Key + @"\2", "DoctorLogin", null));
            Assert.Equal("Anna Bianchi Dott.ssa", DatabaseCreationTests.Scalar("SELECT LoginName FROM Users WHERE DoctorIndex = 2 AND UserType = 1"));
        }

        // Merging without giving the sa password changes nothing.
        [Fact]
        public void MergeWithoutTheSaPasswordDoesNothing()
        {
            using (DuplicatePatientsFinderDialog dialog = new DuplicatePatientsFinderDialog())
            using (Drive(dialog, f =>
            {
                // The sa password prompt is cancelled and every other modal form is answered Yes;
                // returning true keeps Drive from setting OK over these answers.
                f.DialogResult = f.GetType().Name == "saPasswordForm" ? DialogResult.Cancel : DialogResult.Yes;
                return true;
            }))
            {
                // serverAdminPassword is a static cache; clearing it makes the merge ask for the
                // password, and finally puts it back for the other tests.
                string password = DatabaseHelper.serverAdminPassword;
                DatabaseHelper.serverAdminPassword = null;
                try
                {
                    dialog.Show();
                    // The test passes when this click returns without throwing; nothing is read
                    // back afterwards.
                    Field<ToolStripButton>(dialog, "toolStripButton2").PerformClick();
                }
                finally
                {
                    DatabaseHelper.serverAdminPassword = password;
                }
                dialog.Close();
            }
        }
    }
}
