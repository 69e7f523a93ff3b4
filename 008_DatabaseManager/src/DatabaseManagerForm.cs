/*
 * Runs the main window, where each button handler hands one job to DatabaseHelper, a child dialog
 * or the registry, then reports the result in the status label or a message box. On load the form
 * reads the server port, the doctor count and the saved scheduled-backup options into its
 * controls, and ShowServer puts the server name in the status line. The doctor count sets the
 * upper bound of the erase selector, and the handlers that can change that count work the bound
 * out again afterwards. Dialogs are shown modally and disposed once they return, so each handler
 * runs its steps in order on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Brividor.VelriTra;

namespace DatabaseManager
{
    /// <summary>
    /// Main window: starts each tool and each DatabaseHelper operation of the database manager.
    /// </summary>
    public partial class DatabaseManagerForm : Form
    {
        public DatabaseManagerForm()
        {
            InitializeComponent();
            // This runs after InitializeComponent because the controls exist only once it has
            // built them. The two texts then replace whatever the designer set.
            backupGroupBox.Text = Properties.Resources.RestoreBackupString;
            scheduleEncryptCheckBox.Text = Properties.Resources.UseCryptographyString;
        }

        private void DatabaseManagerForm_Load(object sender, EventArgs e)
        {
            LogHelper.LogMe("Main form started");
            portUpDown.Value = DatabaseHelper.GetSqlServerPort();
            // Math.Max keeps the bound at 1 or more, so a database with no doctors still gives the
            // selector a usable range; for example, DoctorCount 0 gives Maximum 1.
            eraseDoctorUpDown.Maximum = Math.Max(1, DatabaseHelper.DoctorCount);

            // saveScheduleButton_Click writes these same three options back.
            BackupOptions opts = BackupOptions.Load();
            scheduleDirTextBox.Text = opts.scheduleBackupDir;
            scheduleMediaCheckBox.Checked = opts.scheduleMedia;
            scheduleEncryptCheckBox.Checked = opts.scheduleEncrypt;

            ShowServer();
        }

        private void ShowServer()
        {
            try
            {
                // A local server shows a fixed resource text instead of the computer name. Any
                // exception while reading the client configuration goes to the catch below, which
                // logs it and shows the configuration error instead.
                string computer = DatabaseHelper.IsUsingLocalServer ? Properties.Resources.LocalServerString : DatabaseHelper.GetDatabaseComputer();
                SetStatus(String.Format(Properties.Resources.String3, computer));
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("Can't read the client configuration: " + ex.Message);
                SetStatus(Properties.Resources.IncorrectConfigurationString);
            }
        }

        private void SetStatus(string text)
        {
            statusLabel.Text = text;
        }

        /// <summary>
        /// Returns the chosen folder, or null when the user cancels. A null or empty selectedPath
        /// leaves the dialog at its default start folder.
        /// </summary>
        private static string ChooseFolder(string description, string selectedPath)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = description;
            if (!String.IsNullOrEmpty(selectedPath))
                fbd.SelectedPath = selectedPath;
            string folder = null;
            if (fbd.ShowDialog() == DialogResult.OK)
                folder = fbd.SelectedPath;
            fbd.Dispose();
            return folder;
        }

        #region Database

        private void createDatabaseButton_Click(object sender, EventArgs e)
        {
            DatabaseCreationForm form = new DatabaseCreationForm();
            form.ShowDialog(this);
            form.Dispose();
        }

        private void moveDatabaseButton_Click(object sender, EventArgs e)
        {
            // The label is set both before and after the move, so it shows the file in use before
            // the move and again after ChangeDatabase, whether that succeeded, returned false or
            // threw.
            databaseFileLabel.Text = DatabaseHelper.CurrentDatabaseFile;
            string folder = ChooseFolder("Cartella che contiene MedicalCabinet.mdf e MedicalCabinet_log.ldf", null);
            if (folder == null)
                return;
            // Picking the folder that already holds the current data file is reported as done
            // without calling ChangeDatabase.
            if (DatabaseHelper.IsCurrentDatabaseFile(Path.Combine(folder, "MedicalCabinet.mdf")))
            {
                MessageBox.Show(Properties.Resources.DoneString);
                return;
            }
            try
            {
                // A false return shows no message; only an exception is reported, with its
                // message.
                if (DatabaseHelper.ChangeDatabase(folder))
                    MessageBox.Show(Properties.Resources.DoneString);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            databaseFileLabel.Text = DatabaseHelper.CurrentDatabaseFile;
        }

        private void serverButton_Click(object sender, EventArgs e)
        {
            DatabaseChooserForm form = new DatabaseChooserForm();
            form.ShowDialog(this);
            form.Dispose();
            // The chooser may have pointed the client at another server, so the status line is
            // drawn again.
            ShowServer();
        }

        private void serverStatusButton_Click(object sender, EventArgs e)
        {
            SqlServerStatus status = DatabaseHelper.CheckServerStatus();
            SetStatus("SQL Server: " + status);
            MessageBox.Show("SQL Server: " + status);
        }

        private void restartServerButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Helpers.RestartEverything();
            Cursor = Cursors.Default;
            // This reuses the status button's handler, so the state after the restart appears in
            // both the status line and a message box.
            serverStatusButton_Click(sender, e);
        }

        private void firewallButton_Click(object sender, EventArgs e)
        {
            DatabaseHelper.OpenWindowsFirewallForSQLServerAndChat();
        }

        private void portButton_Click(object sender, EventArgs e)
        {
            // The server's own settings change only when it runs on this computer.
            if (DatabaseHelper.SetSqlServerPort((int)portUpDown.Value, DatabaseHelper.IsUsingLocalServer))
                MessageBox.Show(Properties.Resources.DoneString);
            else
                MessageBox.Show(Properties.Resources.IncorrectConfigurationString, Properties.Resources.ErrorString);
            // Reading the port back makes the box show what GetSqlServerPort now returns rather
            // than what was typed.
            portUpDown.Value = DatabaseHelper.GetSqlServerPort();
        }

        #endregion

        #region Doctors and users

        private void usersButton_Click(object sender, EventArgs e)
        {
            UsersManagerForm form = new UsersManagerForm();
            // The form is shown only if it is not already disposed after it is built; Dispose runs
            // in either case.
            if (!form.IsDisposed)
                form.ShowDialog(this);
            form.Dispose();
        }

        private void addDoctorButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.IncrementDoctorsWarningString, Properties.Resources.WarningString, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                return;

            // The count is reloaded from the registry first, so the new index is one more than the
            // latest count; for example, 3 doctors give index 4 and the placeholder surname
            // "Dottore4".
            DatabaseHelper.UpdateDoctorCountFromRegistry();
            Doctor doctor = new Doctor();
            doctor.doctorIndex = DatabaseHelper.DoctorCount + 1;
            doctor.surname = "Dottore" + doctor.doctorIndex;
            // The dialog gets the existing doctors along with the new one, and the Doctor it hands
            // back replaces the local object.
            DoctorDetailsDialog ddd = new DoctorDetailsDialog(doctor, DatabaseHelper.GetDoctors());
            if (ddd.ShowDialog(this) != DialogResult.OK)
            {
                ddd.Dispose();
                return;
            }
            doctor = ddd.Doctor;
            ddd.Dispose();

            // The logins are made from the name, as the users manager makes them.
            doctor.doctorUser = String.Format("{0} {1} {2}", doctor.title, doctor.surname, doctor.name).Trim();
            // With title "Dott.", surname "Rossi" and name "Mario", the doctor login is "Dott.
            // Rossi Mario". The secretary login starts with the SecretaryString resource in place
            // of the title.
            doctor.secretaryUser = String.Format("{0} {1} {2}", Properties.Resources.SecretaryString, doctor.surname, doctor.name);

            // One password is asked for both logins, whose names are shown joined by " / ".
            ChangePasswordDialog cpd = new ChangePasswordDialog(doctor.doctorUser + " / " + doctor.secretaryUser);
            if (cpd.ShowDialog(this) != DialogResult.OK)
            {
                cpd.Dispose();
                return;
            }
            string password = cpd.Password;
            cpd.Dispose();

            Cursor = Cursors.WaitCursor;
            SetStatus(Properties.Resources.PleaseWaitString);
            try
            {
                DatabaseHelper.AddSecondaryDoctor(doctor, password);
                DatabaseHelper.UpdateDoctorCountFromRegistry();
                // The roles, the doctor's row and the timestamp are written only when the reloaded
                // count equals the index given to this doctor. If the add did not raise the count
                // to that index, nothing more is written and no message is shown.
                if (DatabaseHelper.DoctorCount == doctor.doctorIndex)
                {
                    DatabaseHelper.UpdateSecurityRoles();
                    DatabaseHelper.ModifyDoctorInDB(doctor);
                    DatabaseHelper.UpdateUsersDoctorsTimeStamp();
                    MessageBox.Show(Properties.Resources.DoneString);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
            // Whatever the outcome, the erase selector's bound and the status line are refreshed,
            // and ShowServer replaces the wait text set above.
            eraseDoctorUpDown.Maximum = Math.Max(1, DatabaseHelper.DoctorCount);
            ShowServer();
        }

        private void mediaButton_Click(object sender, EventArgs e)
        {
            string[] paths;
            try
            {
                // Any exception, or a null result below, ends the handler without a message.
                paths = DatabaseHelper.GetMediaDirectoriesFromDatabase();
            }
            catch
            {
                return;
            }
            if (paths == null)
                return;
            bool changed = false;
            // Each doctor gets one folder dialog, starting at its current path. A cancelled dialog
            // or the same folder keeps the old entry, and nothing is saved unless at least one
            // entry changed.
            for (int i = 0; i < paths.Length; i++)
            {
                string folder = ChooseFolder(String.Format("Cartella dei file multimediali del medico {0}", i + 1), paths[i]);
                if (folder != null && folder != paths[i])
                {
                    paths[i] = folder;
                    changed = true;
                }
            }
            if (!changed)
                return;
            DatabaseHelper.SetMultimediaDirectories(paths, true);
            MessageBox.Show(Properties.Resources.DoneString);
        }

        private void fixUsersButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The registry fix runs before the count is reloaded, so the erase selector's
                // bound includes any users it restored.
                DatabaseHelper.CheckAndFixMissingUsersInRegistry();
                DatabaseHelper.UpdateDoctorCountFromRegistry();
                eraseDoctorUpDown.Maximum = Math.Max(1, DatabaseHelper.DoctorCount);
                MessageBox.Show(Properties.Resources.DoneString);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void duplicatesButton_Click(object sender, EventArgs e)
        {
            DuplicatePatientsFinderDialog dialog = new DuplicatePatientsFinderDialog();
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void restoreSettingsButton_Click(object sender, EventArgs e)
        {
            DatabaseHelper.RestoreUserSettings();
        }

        private void eraseButton_Click(object sender, EventArgs e)
        {
            // With no category ticked there is nothing to erase, so the handler returns before the
            // warning is shown.
            if (!eraseVisitsCheckBox.Checked && !eraseBillingCheckBox.Checked && !eraseMediaCheckBox.Checked && !eraseSettingsCheckBox.Checked)
                return;
            if (MessageBox.Show(Properties.Resources.EraseDoctorWarningString, Properties.Resources.WarningString, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                return;
            try
            {
                // The selected doctor index and the four ticks are passed as they stand.
                DatabaseHelper.EraseAllDoctorData((int)eraseDoctorUpDown.Value, eraseVisitsCheckBox.Checked, eraseBillingCheckBox.Checked, eraseMediaCheckBox.Checked, eraseSettingsCheckBox.Checked);
                MessageBox.Show(Properties.Resources.DoneString);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Backup

        private void backupNowButton_Click(object sender, EventArgs e)
        {
            string folder = ChooseFolder(Properties.Resources.RestoreBackupString, scheduleDirTextBox.Text);
            if (folder == null)
                return;
            Cursor = Cursors.WaitCursor;
            // An empty or null result means success. Any other text is an error description, which
            // is logged and shown after the fixed failure message.
            string res = DatabaseHelper.PerformAutoDatabaseBackup(folder, scheduleMediaCheckBox.Checked, scheduleEncryptCheckBox.Checked);
            Cursor = Cursors.Default;
            if (String.IsNullOrEmpty(res))
            {
                LogHelper.LogAutoBackup(Properties.Resources.BackupCompleteString);
                MessageBox.Show(Properties.Resources.BackupCompleteString);
            }
            else
            {
                LogHelper.LogAutoBackupError(Properties.Resources.BackupNotCompleteString + "\r\n" + res);
                MessageBox.Show(Properties.Resources.BackupNotCompleteString + "\r\n" + res, Properties.Resources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cdBackupButton_Click(object sender, EventArgs e)
        {
            // The files of an earlier backup (its "DocOffice Backup" folder) go on the disc.
            string folder = ChooseFolder("Cartella del backup da masterizzare", scheduleDirTextBox.Text);
            if (folder == null)
                return;
            // The user may pick either a parent folder that holds the backup subfolder or that
            // subfolder itself. In the first case the next step adds the subfolder name to the
            // path, so "D:\Backups" becomes "D:\Backups\" followed by that name.
            if (!Directory.Exists(Path.Combine(folder, "DocOffice Backup")) && !folder.EndsWith("DocOffice Backup"))
            {
                MessageBox.Show("Nessun backup in questa cartella: eseguire prima un backup.");
                return;
            }
            if (!folder.EndsWith("DocOffice Backup"))
                folder = Path.Combine(folder, "DocOffice Backup");
            // The media question is asked here and its answer is passed to the disc dialog.
            bool media = MessageBox.Show("Includere i file multimediali ?", "Backup su CD", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            CDBackupDialog dialog = new CDBackupDialog(folder, media);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void scheduleBrowseButton_Click(object sender, EventArgs e)
        {
            string folder = ChooseFolder(Properties.Resources.RestoreBackupString, scheduleDirTextBox.Text);
            if (folder != null)
                scheduleDirTextBox.Text = folder;
        }

        private void saveScheduleButton_Click(object sender, EventArgs e)
        {
            BackupOptions opts = new BackupOptions();
            // The text is trimmed, so a directory of only spaces is saved as empty, and the
            // message at the end reports that as no scheduled backup.
            opts.scheduleBackupDir = scheduleDirTextBox.Text.Trim();
            opts.scheduleMedia = scheduleMediaCheckBox.Checked;
            opts.scheduleEncrypt = scheduleEncryptCheckBox.Checked;
            try
            {
                opts.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A failed save returns before either message is shown.
                return;
            }
            if (opts.scheduleBackupDir.Length == 0)
                MessageBox.Show(Properties.Resources.NoScheduledBackupString);
            else
                MessageBox.Show(Properties.Resources.DoneString);
        }

        #endregion

        #region Language

        private void SetLanguage(string language)
        {
            // Only the registry value changes here; this form's texts stay as they are. The value
            // written is the literal name passed in, such as "Italiano".
            Registry.SetValue(Helpers.baseRegistryKey, "StartLanguage", language);
            MessageBox.Show(Properties.Resources.DoneString + " - " + language);
        }

        private void italianButton_Click(object sender, EventArgs e)
        {
            SetLanguage("Italiano");
        }

        private void englishButton_Click(object sender, EventArgs e)
        {
            SetLanguage("English");
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
