/*
 * Drives a dialog that manages a database server's logins and doctor records, writing login names
 * both to the database through DatabaseHelper and to per-doctor registry keys under
 * Helpers.baseRegistryKey. On a local server the constructor fills a user combo and a doctor
 * combo. The user combo holds the database users plus four synthetic entries for the administrator
 * and for whole groups. The Do it button runs user management (rename, password or permissions) or
 * doctor management (disable flag and automatic renaming of a doctor's two logins), depending on
 * which top radio button is checked. On a remote server the constructor instead copies login names
 * and new doctors from the server's Users and Doctors tables into the registry and closes the
 * form. A shared flag keeps the top radio buttons and the tab control in step without their
 * handlers re-triggering each other.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.SqlClient;

namespace DatabaseManager
    {
    public partial class UsersManagerForm : Form
        {
        /// <summary>
        /// Prefix for per-doctor registry keys: doctor index 3 gives the key
        /// Helpers.baseRegistryKey + "\3".
        /// </summary>
        string baseKeyWithSlash = Helpers.baseRegistryKey + @"\";
        /// <summary>
        /// The four synthetic entries are single instances kept for the form's lifetime, so
        /// FillUserList re-adds the same objects and the handlers can recognise them by reference
        /// comparison (user == adminUser) rather than by name.
        /// </summary>
        User adminUser = new User();
        User allSecretaries = new User();
        User allDoctors = new User();
        User allUsers = new User();
        /// <summary>
        /// Replaced by FillDoctorList on every reload; editDoctorButton_Click passes this list to
        /// DoctorDetailsDialog.
        /// </summary>
        List<Doctor> doctors = new List<Doctor>();

        /// <summary>
        /// Re-entrancy guard shared by the radio-button and tab-control handlers: each handler sets
        /// it false before changing the other control, so the event that change raises returns at
        /// once instead of bouncing back.
        /// </summary>
        bool acceptEvents = true;

        /// <summary>
        /// Chooses between two different modes: on a remote server it only synchronises from the
        /// server, and on a local server it builds the editing UI.
        /// </summary>
        public UsersManagerForm ()
            {
            // Must run first, because every later line touches controls created there.
            InitializeComponent ();

            if ( DatabaseHelper.IsUsingLocalServer == false ) // remote - enabled, disable for own safety
                { // nb.: tutto questo per ridurre le dimensioni del programma rispetto all'usare un costruttore separato per caso server
                // Disables the user-editing controls before the sync, so none of them can be used
                // while the sync's message boxes are on screen.
                this.groupBox1.Enabled = this.groupBox2.Enabled = this.permissionsGroupBox.Enabled = this.doItButton.Enabled =
                    this.renameRadioButton.Enabled = this.changePwRadioButton.Enabled = this.permissionsRadioButton.Enabled = false;

                // Copies logins and new doctors from the server into the local registry; it shows
                // its own error and completion messages.
                RenameUsersAndDoctorsFromServer ();
                // Closes the form from inside the constructor, so the remote-server path never
                // offers the editing UI.
                this.Close ();
                }
            else
                {
                // Gives the three information labels a darker background than the designer's
                // WhiteSmoke, and a single border, in server mode.
                this.label4.BackColor = this.label6.BackColor = this.label7.BackColor = Color.Gainsboro; // server only
                this.label4.BorderStyle = this.label6.BorderStyle = this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; // server only
                // Fixes the dialog size: no minimise or maximise box and a fixed dialog border.
                this.MinimizeBox = this.MaximizeBox = false;
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

                // Users are loaded before doctors, because selecting the first doctor runs
                // RebuildDocAutoUsers, which searches userComboBox for that doctor's logins.
                FillUserList ();
                FillDoctorList ();

                // The designer starts with changePwRadioButton checked, so this switches the mode
                // and runs renameRadioButton_CheckedChanged, which shows the name box and the
                // password group.
                this.renameRadioButton.Checked = true;
                }
            }

        /// <summary>
        /// Rebuilds userComboBox from the database and appends the four synthetic entries; any
        /// exception is shown as an error icon on the combo rather than thrown.
        /// </summary>
        void
        FillUserList ()
            {
            try
                {
                int doctorCount = ( int ) Registry.GetValue (Helpers.baseRegistryKey, "DoctorCount", 1);

                // Clears the items before refilling, so repeated calls after a rename or import do
                // not duplicate entries.
                this.userComboBox.Items.Clear ();
                // When GetUsers returns null, the combo is left empty and the synthetic entries
                // are not added either.
                List<User> users = DatabaseHelper.GetUsers ();
                if ( users != null )
                    {
                    this.userComboBox.Items.AddRange (users.ToArray ());
                    // The synthetic entries all carry doctor index 0 and an underscore-prefixed
                    // name; GetUserCouple, which looks up doctor indexes taken from combo
                    // positions plus one, never matches them.
                    this.adminUser.doctorIndex = 0;
                    this.adminUser.name = "_" + Properties.Resources.AdministratorString;
                    this.userComboBox.Items.Add (this.adminUser);
                    this.allSecretaries.name = "_Tutte le Segreterie";
                    this.allSecretaries.doctorIndex = 0;
                    this.userComboBox.Items.Add (this.allSecretaries);
                    this.allDoctors.name = "_Tutti i Medici";
                    this.allDoctors.doctorIndex = 0;
                    this.userComboBox.Items.Add (this.allDoctors);
                    this.allUsers.name = "_Tutti gli Utenti";
                    this.allUsers.doctorIndex = 0;
                    this.userComboBox.Items.Add (this.allUsers);
                    // Selecting index 0 raises userComboBox_SelectedIndexChanged, which reloads
                    // the permission checks when permissions mode is active.
                    this.userComboBox.SelectedIndex = 0;
                    }

                // Clears the name and both password boxes, so old input does not carry over to the
                // next user.
                this.nameTextBox.Text = "";
                this.pwTextBox.Text = this.pwTextBox2.Text = "";
                }
            catch ( Exception ex )
                {
                errorProvider1.SetError (userComboBox, "Error: " + ex.Message);
                }
            }

        /// <summary>
        /// Runs the user-side action chosen by the three mode radio buttons; doItButton_Click calls
        /// it when the users radio button is checked.
        /// </summary>
        void
        PerformUserManagement ()
            {
            // The confirmation box is compared only while the password group is visible, which
            // happens in rename and change-password modes; in permissions mode the group is hidden
            // and the check is skipped.
            if ( this.passwordGroupBox.Visible && this.pwTextBox2.Text != this.pwTextBox.Text )
                {
                errorProvider1.SetError (this.pwTextBox2, "Not matching !");
                return;
                }

            // The mode radio buttons are tested in the order permissions, password, rename; only a
            // successful rename reloads the user list, to show the new name.
            if ( this.permissionsRadioButton.Checked )
                ChangePermissions ();
            else if ( this.changePwRadioButton.Checked )
                ChangePassword ();
            else if ( this.renameRadioButton.Checked )
                if ( this.ApplyUserRenaming () )
                    this.FillUserList ();
            }

        /// <summary>
        /// Reads the user's permission flags and ticks list item i to match element i of the array;
        /// returns false, leaving the ticks unchanged, when the database gives no array.
        /// </summary>
        bool
        FillPermissions (User user) 
            {
            bool[] permissions = DatabaseHelper.GetPermissions (user.name);
            if ( permissions == null )
                return false;

            for ( int i = 0 ; i < permissions.Length ; i++ )
                permissionsCheckedListBox.SetItemChecked (i, permissions [ i ]);

            return true;
            }

        /// <summary>
        /// Reads the ticked state of every permission item into an array and writes it to one user
        /// or to a whole group; the administrator entry is refused with an error icon on the combo.
        /// </summary>
        bool
        ChangePermissions ()
            {
            errorProvider1.Clear ();
            bool[] permissions;
            User user = ( User ) userComboBox.SelectedItem;
            if ( user == adminUser )
                {
                errorProvider1.SetError (userComboBox, "Amministratore");
                return false; // can't change those permissions
                }

            // The array length follows the list's item count, so index i always matches item i as
            // FillPermissions set it.
            permissions = new bool[permissionsCheckedListBox.Items.Count];
            for ( int i = 0 ; i < permissions.Length ; i++ )
                permissions [ i ] = permissionsCheckedListBox.GetItemChecked (i);

            // Group targets are handled by re-reading all database users and filtering on
            // isSecretary: allUsers takes every user, allSecretaries only secretaries and
            // allDoctors only non-secretaries.
            if ( user == allUsers )
                foreach ( User u in DatabaseHelper.GetUsers () )
                    try
                        {
                        DatabaseHelper.SetPermissions (u.name, permissions, u.doctorIndex);
                        }
                    catch ( Exception ex )
                        {
                        // On a failure for one user, Yes continues with the next user and No stops
                        // at once and returns false, without the final success message.
                        if ( MessageBox.Show ("ERRORE: " + ex.Message + "\r\nContinuare ?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No )
                            return false;
                        }
            else if ( user == allSecretaries )
                foreach ( User u in DatabaseHelper.GetUsers () )
                    {
                    if ( u.isSecretary == false ) // only secretaries
                        continue;

                    try
                        {
                        DatabaseHelper.SetPermissions (u.name, permissions, u.doctorIndex);
                        }
                    catch ( Exception ex )
                        {
                        if ( MessageBox.Show ("ERRORE: " + ex.Message + "\r\nContinuare ?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No )
                            return false;
                        }
                    }
            else if ( user == allDoctors )
                foreach ( User u in DatabaseHelper.GetUsers () )
                    {
                    if ( u.isSecretary == true ) // only doctors
                        continue;

                    try
                        {
                        DatabaseHelper.SetPermissions (u.name, permissions, u.doctorIndex);
                        }
                    catch ( Exception ex )
                        {
                        if ( MessageBox.Show ("ERRORE: " + ex.Message + "\r\nContinuare ?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No )
                            return false;
                        }
                    }
            else // a specific type / doctor - chosen
                {
                try
                    {
                    // For a single user, success is reported only when SetPermissions returns
                    // true, and that result is returned as is.
                    bool result = DatabaseHelper.SetPermissions (user.name, permissions, user.doctorIndex);
                    if ( result == true )
                        MessageBox.Show (Properties.Resources.ChangesOkString);

                    return result;
                  }
                catch ( Exception ex )
                    {
                    MessageBox.Show ("ERRORE: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                    }
                }

            // Reached only by the group branches after their loops, including when the user asked
            // to continue past errors.
            MessageBox.Show (Properties.Resources.ChangesOkString);
            return true;
            }

        /// <summary>
        /// Renames one real user in the database and then in the registry, and returns true only
        /// when both steps have run.
        /// </summary>
        bool
        ApplyUserRenaming ()
            {
            User user = ( User ) userComboBox.SelectedItem;
            string oldUserName = user.name;
            string newUserName = this.nameTextBox.Text;

            // The administrator and the three group entries cannot be renamed; they are recognised
            // by reference.
            if ( user == this.adminUser ||
                user == this.allUsers || user == this.allDoctors || user == this.allSecretaries )
                {
                errorProvider1.SetError (userComboBox, "Errore");
                return false;
                }

            // Checks run in this order: target, empty name, empty password, allowed characters,
            // name already used; the first failure puts an error icon on its control and stops.
            if ( this.nameTextBox.Text.Length == 0 )
                {
                errorProvider1.SetError (this.nameTextBox, "No name");
                return false;
                }

            // A password is required because RenameUserInDB takes the new password together with
            // the new name.
            if ( this.pwTextBox.Text.Length == 0 )
                {
                errorProvider1.SetError (this.pwTextBox, "No password");
                return false;
                }

            if ( DatabaseHelper.IsTextAlphaAndNumbers (this.nameTextBox.Text, true) == false )
                {
                errorProvider1.SetError (this.nameTextBox, Properties.Resources.InvalidCharString);
                return false;
                }

            // The user's own doctor index is excluded from the clash search, so a name used only
            // within the same doctor pair does not count.
            if ( UserExists (this.nameTextBox.Text, user.doctorIndex) == true )
                {
                errorProvider1.SetError (this.nameTextBox, "Il nome è già in uso");
                return false;
                }

            // When the database rename fails, nothing is written to the registry and no error icon
            // is set here.
            if ( DatabaseHelper.RenameUserInDB (oldUserName, user.doctorIndex, newUserName, this.pwTextBox.Text) == false )
                {
                return false;
                }

            // The registry is updated only after the database rename succeeded; the timestamp is
            // then refreshed.
            SetUserNameInRegistry (user.doctorIndex, newUserName, user.isSecretary);
            DatabaseHelper.UpdateUsersDoctorsTimeStamp ();

            MessageBox.Show (Properties.Resources.DoneNameChangingString);
            return true;
            }

        /// <summary>
        /// Case-insensitive search of the names in userComboBox: "abc" matches "ABC". Entries whose
        /// doctor index equals dontCheckDoctorIndex are skipped, and the synthetic entries (index
        /// 0) are searched like the others.
        /// </summary>
        bool
        UserExists (string userName, int dontCheckDoctorIndex)
            {
            foreach ( object o in this.userComboBox.Items )
                {
                User u = ( User ) o;
                if ( u.name.ToUpper () == userName.ToUpper () && u.doctorIndex != dontCheckDoctorIndex )
                    return true;
                }
            return false;
            }

        /// <summary>
        /// Writes the login name under the doctor's key: doctor index 2, secretary true writes
        /// SecretaryLogin under baseKey\2, and false writes DoctorLogin.
        /// </summary>
        void
        SetUserNameInRegistry (int doctorIndex, string newUserName, bool isSecretary)
            {
            string keyName = this.baseKeyWithSlash + doctorIndex.ToString ();

            Registry.SetValue (keyName, isSecretary == true ? "SecretaryLogin" : "DoctorLogin", newUserName);
            }

        /// <summary>
        /// Creates registry entries on the client for a doctor known only on the server: both login
        /// names, and DoctorCount raised to this doctor's index.
        /// </summary>
        void
        AddNewDoctorToClientFromServer (Doctor entry)
            {
            // ci sarebbero gli altri dati ma non possono venire gestiti qui in mancanza dell'area dati locale
            string keyName = this.baseKeyWithSlash + entry.doctorIndex.ToString ();

            Registry.SetValue (keyName, "DoctorLogin", entry.doctorUser);
            Registry.SetValue (keyName, "SecretaryLogin", entry.secretaryUser);
            // Stored as a DWORD, because RenameUsersAndDoctorsFromServer reads DoctorCount back
            // with an (int) cast before each comparison.
            Registry.SetValue (Helpers.baseRegistryKey, "DoctorCount", entry.doctorIndex, RegistryValueKind.DWord); // adjust specific doctor count
            }

        /// <summary>
        /// Sets a new password for the selected user, for a group, or, for the administrator entry,
        /// for the "sa" login; it only works against a local server.
        /// </summary>
        void
        ChangePassword ()
            {
            bool localServer = DatabaseHelper.IsUsingLocalServer;

            // nb.: NON rispettiamo i criteri di complessita della password di Windows poiche' dobbiamo mantenere
            // la compatibilita anche con larchitettura precedente (Win2000) che non li ha.
            if ( localServer == false ) // remote - enabled, disable for own safety
                {
                MessageBox.Show (Properties.Resources.ThisIsNotAServerString);
                }
            else
                {
                // The password is at least 6 characters for every target; the extra character
                // rules below apply only to the administrator.
                string newPassword = this.pwTextBox.Text;
                this.errorProvider1.Clear ();
                User user = ( User ) this.userComboBox.SelectedItem;
                string userName = user.name;
                if ( newPassword.Length < 6 )
                    {
                    errorProvider1.SetError (this.pwTextBox, "Password troppo corta - Password is too short");
                    return;
                    }

                if ( user == this.adminUser )
                    {
                    userName = "sa"; // change pw of admin instead
                    // at least 1 lower case letter, 1 upper case letter and 1 number
                    bool someLetter = false, someDigit = false, someUpper = false;
                    // Uppercase letters set only someUpper and other letters set only someLetter.
                    // So "Abc123" passes, "abc123" fails for lack of an uppercase letter, and
                    // "ABC123" fails because it has no non-uppercase letter.
                    foreach ( char c in newPassword )
                        {
                        if ( char.IsLetter (c) == true )
                            {
                            if ( char.IsUpper (c) == true )
                                someUpper = true;
                            else
                                someLetter = true;
                            }
                        if ( char.IsDigit (c) == true )
                            someDigit = true;
                        }
                    if ( (someDigit && someLetter) == false || someUpper == false )
                        {
                        errorProvider1.SetError (this.pwTextBox, Properties.Resources.PwErrorString);
                        return;
                        }
                    }

                // When no local admin password is available, the method returns without changing
                // anything and without a message.
                if ( string.IsNullOrEmpty (DatabaseHelper.LocalServerAdminPassword) == true )
                    return;

                // Group targets re-read all users from the database and filter on isSecretary, as
                // ChangePermissions does; errors thrown inside the loops are not caught here.
                if ( user == this.allUsers )
                    {
                    foreach ( User u in DatabaseHelper.GetUsers () )
                        DatabaseHelper.ChangeUserPassword (u.name, this.pwTextBox.Text);
                    }
                else if ( user == this.allDoctors )
                    {
                    foreach ( User u in DatabaseHelper.GetUsers () )
                        {
                        if ( u.isSecretary == true ) // only doctors                
                            continue;

                        DatabaseHelper.ChangeUserPassword (u.name, this.pwTextBox.Text);
                        }
                    }
                else if ( user == this.allSecretaries )
                    {
                    foreach ( User u in DatabaseHelper.GetUsers () )
                        {
                        if ( u.isSecretary == false ) // only secretaries                
                            continue;

                        DatabaseHelper.ChangeUserPassword (u.name, this.pwTextBox.Text);
                        }
                    }
                else
                    DatabaseHelper.ChangeUserPassword (userName, this.pwTextBox.Text);

                MessageBox.Show (Properties.Resources.DonePasswordChangeString, "Password change - Cambio password");
                }
            }

        /// <summary>
        /// Reads the server's users and doctors with the remote admin password, adds registry
        /// entries for doctors beyond the local DoctorCount, and writes every server login name
        /// into the registry.
        /// </summary>
        void
        RenameUsersAndDoctorsFromServer ()
            {
            // leggiamo il nome dal server
            string password = DatabaseHelper.RemoteServerAdminPassword;

            // A null password leaves the method without connecting and without a message.
            if ( password == null )
                return;

            string conString = DatabaseHelper.CreateRemoteServerAdminConnection (password);
            SqlConnection connection = new SqlConnection (conString);
            List<User> serverUsers = new List<User> ();
            List<Doctor> serverDoctors = new List<Doctor> ();
            Dictionary<int, int> serverDocCount = new Dictionary<int, int> ();

            try
                {
                connection.Open ();

                SqlCommand cmd = new SqlCommand ("SELECT * FROM Users", connection);

                SqlDataReader dr = cmd.ExecuteReader ();
                while ( dr.Read () )
                    {
                    string user = ( string ) dr ["LoginName"];
                    int doctorIndex = ( int ) dr ["DoctorIndex"];
                    // UserType 1 marks a doctor login; any other value is treated as a secretary.
                    bool isDoctor = ( ( int ) dr ["UserType"] == 1 );
                    // At most two users are kept per doctor index: the third and later rows with
                    // the same DoctorIndex are skipped. serverDocCount counts the rows taken per
                    // index.
                    if ( serverDocCount.ContainsKey (doctorIndex) == true && serverDocCount [ doctorIndex ] == 2 )
                        continue; // un doc o un sec x doctor

                    User u = new User ();
                    u.doctorIndex = doctorIndex;
                    u.isSecretary = !isDoctor;
                    u.name = user;
                    serverUsers.Add (u);
                    if ( serverDocCount.ContainsKey (doctorIndex) == false )
                        serverDocCount.Add (doctorIndex, 1);
                    else
                        serverDocCount [ doctorIndex ]++;
                    }
                dr.Close ();
                dr.Dispose ();

                // Ordering by DoctorIndex matters for the registry step below: DoctorCount then
                // rises one doctor at a time.
                cmd = new SqlCommand ("SELECT * FROM Doctors ORDER BY DoctorIndex", connection);

                dr = cmd.ExecuteReader ();
                while ( dr.Read () )
                    {
                    Doctor doc = new Doctor ();
                    doc.title = ( string ) dr ["Title"];
                    doc.surname = ( string ) dr ["Surname"];
                    doc.name = ( string ) dr ["Name"];
                    doc.doctorIndex = ( int ) dr ["DoctorIndex"];
                    // Links each doctor to its kept users by index; if two kept users have the
                    // same role, the one read later overwrites the earlier.
                    foreach ( User user in serverUsers )
                        if ( user.doctorIndex == doc.doctorIndex )
                            {
                            if ( user.isSecretary == true )
                                doc.secretaryUser = user.name;
                            else
                                doc.doctorUser = user.name;
                            }
                    serverDoctors.Add (doc);
                    }
                dr.Close ();
                dr.Dispose ();
                }
            catch ( Exception ex )
                {
                MessageBox.Show (ex.Message, "Impossibile connettersi al server");
                return;
                }
            finally
                {
                connection.Close ();
                connection.Dispose ();
                }

            // DoctorCount is read again for each doctor, because AddNewDoctorToClientFromServer
            // raises it. Example: local count 3, server doctors 1 to 5: doctors 4 and 5 are added,
            // and the count becomes 4, then 5.
            foreach ( Doctor doc in serverDoctors )
                {
                // Registry.GetValue returns the default 1 when the DoctorCount value is absent.
                int doctorCount = ( int ) Registry.GetValue (Helpers.baseRegistryKey, "DoctorCount", 1);
                if ( doctorCount < doc.doctorIndex )
                    {
                    AddNewDoctorToClientFromServer (doc);
                    }
                }

            // aggiorna tutti i nomi su client
            foreach ( User user in serverUsers )
                {
                try
                    {
                    if ( user.isSecretary == true )
                        SetUserNameInRegistry (user.doctorIndex, user.name, true);
                    else
                        SetUserNameInRegistry (user.doctorIndex, user.name, false);
                    }
                catch ( Exception ex )
                    {
                    MessageBox.Show (this, ex.Message);
                    }
                }

            MessageBox.Show (Properties.Resources.UserSyncCompleteString);
            }

        /// <summary>
        /// Compares by reference with the synthetic administrator entry.
        /// </summary>
        private bool IsAdminSelected ()
            {
           return ( ( User ) userComboBox.SelectedItem == this.adminUser );
            }

        /// <summary>
        /// User selected.
        /// </summary>
        void SelectionChanged ()
            {
            // Nothing is refreshed on a remote server.
            bool localServer = DatabaseHelper.IsUsingLocalServer;

            if ( localServer == false ) // remote - enabled, disable for own safety
                return;

            // Permissions are loaded only in permissions mode; in the other modes a new selection
            // changes nothing here.
            if ( this.permissionsRadioButton.Checked )
                {
                FillPermissions ((User)userComboBox.SelectedItem);
                }
            }

        /// <summary>
        /// CheckedChanged fires both when a radio button is checked and when it is unchecked, so
        /// each mode handler returns on the uncheck and acts only for the newly checked button.
        /// </summary>
        private void changePwRadioButton_CheckedChanged (object sender, EventArgs e)
            {
            if ( this.changePwRadioButton.Checked == false )
                return;
            // Password mode hides the name box, shows the password group and hides the permissions
            // group.
            this.label2.Visible = this.nameTextBox.Visible = false;
            this.passwordGroupBox.Visible = true;
            this.permissionsGroupBox.Visible = false;
            // The active mode button is drawn light blue and the other two are reset to the
            // control colour.
            this.changePwRadioButton.BackColor = Color.LightBlue;
            this.renameRadioButton.BackColor = this.permissionsRadioButton.BackColor = SystemColors.Control;
            SelectionChanged ();
            }

        private void renameRadioButton_CheckedChanged (object sender, EventArgs e)
            {
            if ( this.renameRadioButton.Checked == false )
                return;

            // Rename mode shows the new-name box together with the password group, because a
            // rename also sets a password.
            this.label2.Visible = this.nameTextBox.Visible = true;
            this.passwordGroupBox.Visible = true;
            this.permissionsGroupBox.Visible = false;
            this.renameRadioButton.BackColor = Color.LightBlue;
            this.changePwRadioButton.BackColor = this.permissionsRadioButton.BackColor = SystemColors.Control;
            SelectionChanged ();
            }

        private void permissionsRadioButton_CheckedChanged (object sender, EventArgs e)
            {
            if ( this.permissionsRadioButton.Checked == false )
                return;

            // Permissions mode hides both the name box and the password group, which also turns
            // off the password match check in PerformUserManagement.
            this.label2.Visible = this.nameTextBox.Visible = false;
            this.passwordGroupBox.Visible = false;
            this.permissionsGroupBox.Visible = true;
            this.permissionsRadioButton.BackColor = Color.LightBlue;
            this.changePwRadioButton.BackColor = this.renameRadioButton.BackColor = SystemColors.Control;
            // Calling SelectionChanged here loads the ticks for the current user as soon as
            // permissions mode is entered.
            SelectionChanged ();
            }

        private void userComboBox_SelectedIndexChanged (object sender, EventArgs e)
            {
            SelectionChanged ();
            }

        /// <summary>
        /// Ticking the box shows both password boxes as plain text; unticking masks them again.
        /// </summary>
        private void checkBox1_CheckedChanged (object sender, EventArgs e)
            {
            this.pwTextBox.UseSystemPasswordChar = this.pwTextBox2.UseSystemPasswordChar = !this.checkBox1.Checked;
            }

        /// <summary>
        /// Reloads the doctor list from the database into this.doctors and into the combo, then
        /// selects the first doctor. That selection runs docComboBox_SelectedIndexChanged and,
        /// through it, SetDoctorDetails.
        /// </summary>
        void FillDoctorList ()
            {
            this.docComboBox.Items.Clear ();
            this.doctors = DatabaseHelper.GetDoctors ();
            // On null the combo is left empty and this.doctors stays null.
            if ( this.doctors == null )
                return;

            this.docComboBox.Items.AddRange (this.doctors.ToArray ());
            this.docComboBox.SelectedIndex = 0;
            }

        /// <summary>
        /// Applies the doctor-side changes when the doctors radio button is checked. If automatic
        /// renaming is ticked, both passwords and both generated names are checked first, and
        /// nothing is written when any check fails.
        /// </summary>
        bool PerformDoctorManagement ()
            {
            Doctor doc = this.docComboBox.SelectedItem as Doctor;
            if ( this.docAutoUserCheckBox.Checked == true )
                {
                string userName = GetAutoDoctorUser ();
                string secretaryName = GetAutoSecretaryUser ();

                if ( docPwTextBox1.Text.Length == 0 )
                    {
                    this.errorProvider1.SetError (this.docPwTextBox1, "Inserire password");
                    return false;
                    }
                if ( this.docPwTextBox3.Text.Length == 0 )
                    {
                    this.errorProvider1.SetError (this.docPwTextBox3, "Inserire password");
                    return false;
                    }

                // The clash search excludes this doctor's own index, so the pair being renamed
                // does not block itself.
                if ( UserExists (userName, doc.doctorIndex) == true )
                    {
                    errorProvider1.SetError (this.docAutoUserLabel1, "Il nome è già in uso");
                    return false;
                    }
                if ( UserExists (secretaryName, doc.doctorIndex) == true )
                    {
                    errorProvider1.SetError (this.docAutoUserLabel2, "Il nome è già in uso");
                    return false;
                    }
                }

            // The doctor record is written before any login is renamed; a failed write stops
            // everything with a plain "Error" box.
            if ( ApplyDoctorChanges () == false )
                {
                MessageBox.Show ("Error");
                return false;
                }

            // Renaming runs only after the record was saved; AutoRenameDocUsers shows its own
            // success or error message, and the Ok box and list reload follow either way.
            if ( this.docAutoUserCheckBox.Checked == true )
                this.AutoRenameDocUsers ();

            MessageBox.Show ("Ok");

            // Both lists are reloaded, so the combos show the new names and the auto-user labels
            // are rebuilt.
            FillDoctorList ();
            FillUserList ();

            return true;
            }

        /// <summary>
        /// Copies the disable checkbox into the Doctor object held by the combo, so the in-memory
        /// item changes even when the database write then fails.
        /// </summary>
        bool ApplyDoctorChanges ()
            {
            Doctor doc = this.docComboBox.SelectedItem as Doctor;
            doc.disabled = this.disableCheckBox.Checked;
            // The users-and-doctors timestamp is refreshed only after a successful write.
            if ( DatabaseHelper.ModifyDoctorInDB (doc) == true )
                {
                DatabaseHelper.UpdateUsersDoctorsTimeStamp ();
                return true;
                }
            return false;
            }

        /// <summary>
        /// Builds the secretary login as the resource word, the surname and the name separated by
        /// spaces, with no trimming.
        /// </summary>
        string GetAutoSecretaryUser ()
            {
            Doctor doc = this.docComboBox.SelectedItem as Doctor;
            return string.Format ("{0} {1} {2}",
              Properties.Resources.SecretaryString, doc.surname, doc.name);
            }

        /// <summary>
        /// Builds the doctor login from title, surname and name, then trims. Title "Dr", surname
        /// "X", name "Y" gives "Dr X Y"; an empty title gives " X Y", trimmed to "X Y".
        /// </summary>
        string GetAutoDoctorUser ()
            {
            Doctor doc = this.docComboBox.SelectedItem as Doctor;
            return string.Format ("{0} {1} {2}",
                doc.title, doc.surname, doc.name).Trim ();
            }

        private void docPwCheckBox_CheckedChanged (object sender, EventArgs e)
            {
            // Same show/hide behaviour as checkBox1, for the two doctor password boxes.
            this.docPwTextBox1.UseSystemPasswordChar = this.docPwTextBox3.UseSystemPasswordChar = !this.docPwCheckBox.Checked;
            }

        private void docSurnameTextBox_TextChanged (object sender, EventArgs e)
            {
            RebuildDocAutoUsers ();
            }

        /// <summary>
        /// Returns {doctor user, secretary user} for a doctor index, taking the first match of each
        /// role in userComboBox; a role with no match is null.
        /// </summary>
        User[] GetUserCouple (int doctorIndex)
            {
            User userDoctor = null;
            User userSecretary = null;
            foreach ( object o in this.userComboBox.Items )
                {
                User user = ( User ) o;
                if ( user.doctorIndex == doctorIndex )
                    {
                    if ( user.isSecretary == true && userSecretary == null )
                        userSecretary = user;
                    else if ( user.isSecretary == false && userDoctor == null )
                        userDoctor = user;
                    }
                }
            return new User[] { userDoctor, userSecretary };
            }

        /// <summary>
        /// Shows each of the doctor's two logins as "old -&gt; new" in the labels. Any exception,
        /// including a missing login in the pair, shows "Error" and turns off and disables
        /// automatic renaming.
        /// </summary>
        void RebuildDocAutoUsers ()
            {
            // Ticking the box first also shows groupBox7 through
            // docAutoUserCheckBox_CheckedChanged.
            this.docAutoUserCheckBox.Checked = true;
            try
                {
                // The doctor index is the combo position plus one: position 0 holds doctor 1.
                // editDoctorButton_Click relies on the same mapping when it replaces items.
                int doctorIndex = this.docComboBox.SelectedIndex + 1;

                User[] users = GetUserCouple (doctorIndex);
                User userDoctor = users [ 0 ];
                User userSecretary = users [ 1 ];

                string docUser = GetAutoDoctorUser ();
                string secretaryUser = GetAutoSecretaryUser ();

                // If GetUserCouple found no user for a role, reading .name here throws and control
                // passes to the catch block.
                this.docAutoUserLabel1.Text = string.Format ("{0} -> {1}", userDoctor.name, docUser);
                this.docAutoUserLabel2.Text = string.Format ("{0} -> {1}", userSecretary.name, secretaryUser);

                // Re-enables the box in case an earlier failure disabled it.
                this.docAutoUserCheckBox.Enabled = true;
                }
            catch
                {
                docAutoUserLabel1.Text = docAutoUserLabel2.Text = "Error";
                this.docAutoUserCheckBox.Checked = false;
                this.docAutoUserCheckBox.Enabled = false;
                }
            }

        private void docTitleComboBox_SelectedIndexChanged (object sender, EventArgs e)
            {
            RebuildDocAutoUsers ();
            }

        /// <summary>
        /// Renames the selected doctor's two logins to the generated names, using the first
        /// password box for the doctor and the third for the secretary; exceptions are shown and
        /// return false.
        /// </summary>
        bool AutoRenameDocUsers ()
            {
            try
                {
                // Uses the same position-plus-one index as RebuildDocAutoUsers, so the same two
                // users are renamed as were shown in the labels.
                int doctorIndex = this.docComboBox.SelectedIndex + 1;

                User[] users = GetUserCouple (doctorIndex);
                User userDoctor = users [ 0 ];
                User userSecretary = users [ 1 ];

                string docUser = GetAutoDoctorUser ();
                string secretaryUser = GetAutoSecretaryUser ();

                // The doctor login is renamed and written to the registry before the secretary's.
                // If the secretary step fails, the doctor change stays in place. The registry is
                // written only after the database rename succeeded.
                if ( DatabaseHelper.RenameUserInDB (userDoctor.name, doctorIndex, docUser, this.docPwTextBox1.Text) == false )
                    return false;
                // This registry write follows the doctor rename only; the secretary has its own
                // write below.
                SetUserNameInRegistry (doctorIndex, docUser, false);

                if ( DatabaseHelper.RenameUserInDB (userSecretary.name, doctorIndex, secretaryUser, this.docPwTextBox3.Text) == false )
                    return false;
                SetUserNameInRegistry (doctorIndex, secretaryUser, true);

                MessageBox.Show (Properties.Resources.DoneNameChangingString);
                return true;
                }
            catch ( Exception ex )
                {
                MessageBox.Show (ex.Message);
                return false;
                }
            }

        /// <summary>
        /// Shows the selected doctor and leaves automatic renaming unticked: SetDoctorDetails ticks
        /// it through RebuildDocAutoUsers, and the next line unticks it, hiding groupBox7 again.
        /// </summary>
        private void docComboBox_SelectedIndexChanged (object sender, EventArgs e)
            {
            Doctor doc = ( Doctor ) docComboBox.SelectedItem;
            if ( doc == null ) // Mono raises this with no selection while editDoctorButton_Click removes the item
                return;
            SetDoctorDetails (doc);
            this.docAutoUserCheckBox.Checked = false;
            }
        /// <summary>
        /// Fills the two-column list with label and value rows for the doctor, sets the disable
        /// checkbox and rebuilds the auto-user labels.
        /// </summary>
        void
        SetDoctorDetails (Doctor doctor)
            {
            doctorDetailsListView.Items.Clear ();
            doctorDetailsListView.Items.Add ("#").SubItems.Add (doctor.doctorIndex.ToString ());
            ListViewItem item = doctorDetailsListView.Items.Add ("Colore");
            // Without turning off item styling, the sub-item's background colour would not be
            // drawn, and the colour row would show no colour.
            item.UseItemStyleForSubItems = false;
            item.SubItems.Add ("").BackColor = doctor.colour;
            doctorDetailsListView.Items.Add (Properties.Resources.TitleString).SubItems.Add (doctor.title);
            doctorDetailsListView.Items.Add (Properties.Resources.SurnameString).SubItems.Add (doctor.surname);
            doctorDetailsListView.Items.Add (Properties.Resources.NameString).SubItems.Add (doctor.name);
            doctorDetailsListView.Items.Add (Properties.Resources.ProfessionString).SubItems.Add (doctor.profession);
            doctorDetailsListView.Items.Add (Properties.Resources.SexString).SubItems.Add (doctor.SexLetter.ToString ());
            doctorDetailsListView.Items.Add (Properties.Resources.BirthDateString).SubItems.Add (doctor.birthDate.ToShortDateString ());
            doctorDetailsListView.Items.Add (Properties.Resources.BirthPlaceString).SubItems.Add (doctor.birthPlace);
            doctorDetailsListView.Items.Add (Properties.Resources.AddressString).SubItems.Add (doctor.FullAddressOneLine);
            doctorDetailsListView.Items.Add (Properties.Resources.PhoneString).SubItems.Add (doctor.phone);
            doctorDetailsListView.Items.Add (Properties.Resources.MobileString).SubItems.Add (doctor.mobile);
            doctorDetailsListView.Items.Add (Properties.Resources.EmailString).SubItems.Add (doctor.email);
            doctorDetailsListView.Items.Add (Properties.Resources.TaxID1String).SubItems.Add (doctor.taxID1);
            doctorDetailsListView.Items.Add (Properties.Resources.TaxID2String).SubItems.Add (doctor.taxID2);
            // Line breaks in the notes become " -- " so they fit on one row; null notes give a
            // null sub-item text.
            string notes = null;
            if ( doctor.notes != null )
                notes = doctor.notes.Replace ("\r\n", " -- ");
            doctorDetailsListView.Items.Add (Properties.Resources.NotesString).SubItems.Add (notes);

            this.disableCheckBox.Checked = doctor.disabled;
            RebuildDocAutoUsers ();
            }

        /// <summary>
        /// Writes one line per doctor: index, title, surname, name, secretary login, doctor login,
        /// joined by commas and ended with CRLF. importDoctorsAndUsers reads this same six-column
        /// layout.
        /// </summary>
        void ExportDoctorsAndUsers ()
            {
            List<Doctor> doctors = DatabaseHelper.GetDoctorsWithUsers ();
            string fileOut = "";
            foreach ( Doctor doc in doctors )
                {
                fileOut += string.Format ("{0},{1},{2},{3},{4},{5}\r\n",
                    doc.doctorIndex, doc.title, doc.surname, doc.name, doc.secretaryUser, doc.doctorUser
                    );
                }
            // The text is built before the dialog opens; cancelling discards it and writes
            // nothing.
            SaveFileDialog sfd = new SaveFileDialog ();
            sfd.Title = "File da salvare";
            sfd.DefaultExt = "txt";
            sfd.Filter = "File di testo|*.txt|Tutti i files|*.*";
            if ( sfd.ShowDialog () == DialogResult.OK )
                {
                File.WriteAllText (sfd.FileName, fileOut);
                }
            sfd.Dispose ();
            }

        /// <summary>
        /// Renames doctors and their logins from a six-column text file, matching line i to the
        /// existing doctor at position i, and gives every renamed login one password entered in a
        /// dialog.
        /// </summary>
        void importDoctorsAndUsers ()
            {
            MessageBox.Show (
@"Il file da importare con i nomi dei Medici può essere stato salvato in precedenza dalla Gestione Database o creato a mano.
Il file deve essere un file di testo con un Medico per riga in formato:
Numero Progressivo, Titolo, Cognome, Nome, Utente Segreteria, Utente Medico");
            OpenFileDialog ofd = new OpenFileDialog ();
            ofd.DefaultExt = "txt";
            ofd.Filter = "File di testo|*.txt|Tutti i files|*.*";
            ofd.Title = "File da importare";
            if ( ofd.ShowDialog () == DialogResult.OK )
                {
                ChangePasswordDialog cpd = new ChangePasswordDialog ("Password predefinita per gli utenti importati");
                // Cancelling the password dialog ends the import before the file is read.
                if ( cpd.ShowDialog () != DialogResult.OK )
                    {
                    cpd.Dispose ();
                    return;
                    }
                string password = cpd.Password;
                cpd.Dispose ();

                string[] lines = File.ReadAllLines (ofd.FileName);
                try
                    {
                    List<Doctor> oldDocs = DatabaseHelper.GetDoctorsWithUsers ();
                    int index = 0;
                    foreach ( string line in lines )
                        {
                        // Lines beyond the number of existing doctors are ignored: the loop stops
                        // at the first line with no doctor at its position.
                        Doctor oldDoc = index < oldDocs.Count ? oldDocs [ index ] : null;
                        if ( oldDoc == null )
                            break;
                        // The first column is not read: the doctor index comes from the line's
                        // position, so the third line always updates doctor 3.
                        string[] fields = line.Split (new char [] { ',' });
                        Doctor doc = new Doctor ();
                        doc.doctorIndex = index + 1;
                        // A line with fewer than six comma-separated fields throws here; the catch
                        // below shows the message and the earlier lines stay applied.
                        doc.title = fields [ 1 ];
                        doc.surname = fields [ 2 ];
                        doc.name = fields [ 3 ];
                        doc.secretaryUser = fields [ 4 ];
                        doc.doctorUser = fields [ 5 ];
                        // Only the disabled flag and the colour are copied from the existing
                        // record; the other doctor fields are not set from the file.
                        doc.disabled = oldDoc.disabled;
                        doc.colour = oldDoc.colour;
                        DatabaseHelper.ModifyDoctorInDB (doc);

                        // Each login is renamed from its old name to the file's name, and its
                        // registry value is written only when that database rename succeeds.
                        if ( DatabaseHelper.RenameUserInDB (oldDoc.secretaryUser, doc.doctorIndex, doc.secretaryUser, password) == true )
                            SetUserNameInRegistry (doc.doctorIndex, doc.secretaryUser, true);

                        if ( DatabaseHelper.RenameUserInDB (oldDoc.doctorUser, doc.doctorIndex, doc.doctorUser, password) == true )
                            SetUserNameInRegistry (doc.doctorIndex, doc.doctorUser, false);

                        index++;
                        }
                    }
                catch ( Exception ex )
                    {
                    MessageBox.Show (ex.Message);
                    }
                // The lists are reloaded and the completion message is shown even after an
                // exception stopped the loop.
                FillDoctorList ();
                FillUserList ();
                MessageBox.Show ("Importazione Completata. ");
                }
            ofd.Dispose ();
            }

        #region meta programmazione / disegni

        /// <summary>
        /// Setting DialogResult closes a modally shown form with OK.
        /// </summary>
        void button1_Click (object sender, EventArgs e)
            {
            this.DialogResult = DialogResult.OK;
            }

        /// <summary>
        /// Clears the warning image set by editDoctorButton_Click and any earlier error icons, then
        /// runs the doctor or user action, depending on which top radio button is checked.
        /// </summary>
        private void doItButton_Click (object sender, EventArgs e)
            {
            doItButton.Image = null;
            this.errorProvider1.Clear ();
            if ( usersRadioButton.Checked == true )
                PerformUserManagement ();
            else if ( doctorsRadioButton.Checked == true )
                PerformDoctorManagement ();
            }

        /// <summary>
        /// Selects the doctors tab; the guard stops the resulting tab change event from setting the
        /// radio buttons again.
        /// </summary>
        private void doctorsRadioButton_CheckedChanged (object sender, EventArgs e)
            {
            if ( acceptEvents == false )
                return;
            acceptEvents = false;
            this.tabControl1.SelectedIndex = 0;
            acceptEvents = true;
            }

        /// <summary>
        /// Selects the users tab in the same guarded way.
        /// </summary>
        private void usersRadioButton_CheckedChanged (object sender, EventArgs e)
            {
            if ( acceptEvents == false )
                return;
            acceptEvents = false;
            this.tabControl1.SelectedIndex = 1;
            acceptEvents = true;
            }

        /// <summary>
        /// Selects tab 2 in the same guarded way.
        /// </summary>
        private void dataRadioButton_CheckedChanged (object sender, EventArgs e)
            {
            if ( acceptEvents == false )
                return;
            acceptEvents = false;
            this.tabControl1.SelectedIndex = 2;
            acceptEvents = true;
            }

        /// <summary>
        /// Mirrors a tab change made by the user onto the radio buttons: tab 0 checks doctors and
        /// tab 1 checks users; any other index changes neither.
        /// </summary>
        private void tabControl1_SelectedIndexChanged (object sender, EventArgs e)
            {
            if ( this.acceptEvents == false )
                return;
            this.acceptEvents = false;
            if ( this.tabControl1.SelectedIndex == 0 )
                this.doctorsRadioButton.Checked = true;
            else if ( this.tabControl1.SelectedIndex == 1 )
                this.usersRadioButton.Checked = true;
            this.acceptEvents = true;
            }

        /// <summary>
        /// When a rename was recorded and the server is local, the user is reminded to sync the
        /// clients; closing is never cancelled.
        /// </summary>
        private void UsersManagerForm_FormClosing (object sender, FormClosingEventArgs e)
            {
            if ( DatabaseHelper.renamedSomething == true &&
                DatabaseHelper.IsUsingLocalServer == true )
                {
                MessageBox.Show (this, Properties.Resources.SyncClientsString,
                    "Doctor's Office 2011", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        #endregion

        #region Extra

        private void exportDoctorsAndUsersListToolStripMenuItem_Click (object sender, EventArgs e)
            {
            this.ExportDoctorsAndUsers ();
            }

        private void importDoctorsAndUsersListToolStripMenuItem_Click (object sender, EventArgs e)
            {
            this.importDoctorsAndUsers ();
            }
        #endregion

        /// <summary>
        /// Opens the details dialog for the selected doctor and, on OK, puts the returned Doctor at
        /// its index in the combo and marks Do it with a warning image until the next click.
        /// </summary>
        private void editDoctorButton_Click (object sender, EventArgs e)
            {
            Doctor doc = ( Doctor ) this.docComboBox.SelectedItem;
            string oldName = doc.FullName;
            DoctorDetailsDialog ddd = new DoctorDetailsDialog (doc, this.doctors);
            if ( ddd.ShowDialog () == DialogResult.OK )
                {
                doc = ddd.Doctor;
                // Uses doctorIndex - 1 as the combo position, the same mapping RebuildDocAutoUsers
                // uses.
                this.docComboBox.Items.RemoveAt (doc.doctorIndex - 1);
                this.docComboBox.Items.Insert (doc.doctorIndex - 1, doc);
                // Reselecting runs docComboBox_SelectedIndexChanged, which redraws the details and
                // unticks automatic renaming.
                this.docComboBox.SelectedIndex = doc.doctorIndex - 1;
                this.doItButton.Image = DatabaseManager.Properties.Resources.warning;

                // Only when the full name changed is RebuildDocAutoUsers run again, which ticks
                // automatic renaming and shows the new generated logins.
                if ( doc.FullName != oldName ) // full name changed ?
                    {
                    this.RebuildDocAutoUsers ();
                    }
                }
            ddd.Dispose ();

            }

        /// <summary>
        /// The password area for automatic renaming is visible only while the box is ticked.
        /// </summary>
        private void docAutoUserCheckBox_CheckedChanged (object sender, EventArgs e)
            {
            this.groupBox7.Visible = this.docAutoUserCheckBox.Checked;
            }
        }
    }
