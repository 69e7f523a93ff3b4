/*
 * Logs a user into the SQL Server database with the chosen account and typed password, then lets
 * that user open report dialogs according to their permissions. The constructor loads the options,
 * fills the user list, and restores the last user and any saved password. Reports stay disabled
 * until loginButton_Click opens a connection successfully. That click reads the permission flags
 * into three fields, then publishes the user and connection string through DatabaseHelper and the
 * application settings, and saves the options. Each report button checks those fields through
 * CheckPermission and then opens its dialog through OpenReport.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Brividor.DoctorsOffice.StatisticsAndReports.Properties;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    /// <summary>
    /// Main window: the user logs in with one of the users InitUsers reads, then opens the reports
    /// that user's permissions allow.
    /// </summary>
    public partial class StatisticsAndReportsForm : Form
    {
        /// <summary>
        /// The options every report dialog reads; loaded once when the form is built.
        /// </summary>
        internal static Options options;

        /// <summary>
        /// ReadPermissions fills these on each successful login, and CheckPermission reads them;
        /// they are all false until the first login.
        /// </summary>
        private bool reportsPermission;
        private bool billingRecapPermission;
        private bool feesPermission;

        public StatisticsAndReportsForm()
        {
            InitializeComponent();

            options = Options.Load();

            // Users must be loaded before they fill the list. The list is assumed to hold at least
            // one user, since index 0 is selected as the fallback when the saved name matches
            // none.
            DatabaseHelper.InitUsers();
            usersComboBox.Items.AddRange(DatabaseHelper.Users);
            usersComboBox.SelectedIndex = 0;
            // Names are compared exactly; if several users share the saved name, the last one
            // stays selected.
            foreach (User user in DatabaseHelper.Users)
            {
                if (user.Name == options.UserName)
                    usersComboBox.SelectedItem = user;
            }

            savePasswordCheckBox.Checked = options.SavePassword;
            // The stored bytes were protected with the CurrentUser scope, so only the same Windows
            // account can recover them.
            if (options.SavePassword && options.EncryptedPassword != null)
            {
                // A password that can no longer be decrypted is simply asked again.
                try
                {
                    passwordTextBox.Text = Encoding.UTF8.GetString(ProtectedData.Unprotect(options.EncryptedPassword, null, DataProtectionScope.CurrentUser));
                }
                catch (CryptographicException) { }
            }

            EnableReports(false);
        }

        /// <summary>
        /// Sets the current user and the connection string every connection and TableAdapter uses,
        /// then loads doctors, categories and the user's report permissions.
        /// </summary>
        private void loginButton_Click(object sender, EventArgs e)
        {
            User user = usersComboBox.SelectedItem as User;
            if (user == null)
                return;

            // Starting from the base string means only the account, password and catalog change;
            // the typed password goes in as it is.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(DatabaseHelper.BaseConnectionString);
            builder.UserID = user.Name;
            builder.Password = passwordTextBox.Text;
            builder.InitialCatalog = "MedicalCabinet";

            using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
            {
                try
                {
                    // Opening the connection is the credential check. A SqlException here or from
                    // the permission query leaves reports disabled and keeps the previous user and
                    // connection strings, because those are assigned only below.
                    connection.Open();
                    ReadPermissions(connection, user);
                }
                catch (SqlException ex)
                {
                    EnableReports(false);
                    statusLabel.Text = ex.Message;
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            DatabaseHelper.CurrentUser = user;
            DatabaseHelper.FullConnectionString = builder.ConnectionString;
            // The TableAdapters connect with this setting.
            Settings.Default["MedicalCabinetConnectionString"] = builder.ConnectionString;
            DatabaseHelper.InitDoctorsAndTaskCategories();

            options.UserName = user.Name;
            options.SavePassword = savePasswordCheckBox.Checked;
            // Unchecking the box stores null, so a password saved earlier is discarded on this
            // login.
            options.EncryptedPassword = savePasswordCheckBox.Checked ?
                ProtectedData.Protect(Encoding.UTF8.GetBytes(passwordTextBox.Text), null, DataProtectionScope.CurrentUser) : null;
            // Options.Save needs its folder to exist.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Example Vendor", "DoctorsOffice"));
            options.Save();

            statusLabel.Text = user.Name + " (" + user.UserType + ")";
            EnableReports(true);
        }

        /// <summary>
        /// Admins may see everything; other users as their Users row says.
        /// </summary>
        private void ReadPermissions(SqlConnection connection, User user)
        {
            // Admins get all three flags and skip the query. For other users the flags start false
            // and stay false when no Users row matches the login name; for example, an account
            // missing from Users can log in but cannot open any report.
            reportsPermission = billingRecapPermission = feesPermission = user.UserType == UserType.Admin;
            if (user.UserType == UserType.Admin)
                return;
            using (SqlCommand command = new SqlCommand("SELECT ReportsPermission, BillingRecapPermission, FeesPermission FROM Users WHERE LoginName = @LoginName", connection))
            {
                command.Parameters.AddWithValue("@LoginName", user.Name);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        reportsPermission = (bool)reader["ReportsPermission"];
                        billingRecapPermission = (bool)reader["BillingRecapPermission"];
                        feesPermission = (bool)reader["FeesPermission"];
                    }
                }
            }
        }

        private void EnableReports(bool enabled)
        {
            reportsGroupBox.Enabled = enabled;
        }

        /// <summary>
        /// Reports need the reports permission; bill reports also the billing recap one, fee
        /// reports the fees one. Returns false after telling the user which is missing.
        /// </summary>
        private bool CheckPermission(bool bills, bool fees)
        {
            // The checks run in a fixed order and only the first missing permission is reported.
            // With feesButton's (true, true), a user lacking both the billing recap and fees
            // rights sees only the billing message.
            string missing = null;
            if (!reportsPermission)
                missing = Resources.NoReportPermissionString;
            else if (bills && !billingRecapPermission)
                missing = Resources.NoBillReportsString;
            else if (fees && !feesPermission)
                missing = Resources.NoFeePermissionString;
            if (missing != null)
            {
                MessageBox.Show(this, missing, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens a report dialog; a report viewer that cannot be loaded is reported, not thrown.
        /// </summary>
        private void OpenReport(Func<Form> createDialog)
        {
            Form dialog;
            try
            {
                // The dialog is built inside the delegate, so a FileNotFoundException thrown while
                // constructing it, such as when an assembly it needs cannot be found, is caught
                // here.
                dialog = createDialog();
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show(this, Resources.NoReportViewerString, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The dialog is shown modeless and owned by this form, so several reports can be open
            // together and they close with it.
            dialog.Show(this);
        }

        /// <summary>
        /// Bill-based reports (this one, bills4, budget and discounts) need the billing recap right
        /// on top of the reports right.
        /// </summary>
        private void billsButton_Click(object sender, EventArgs e)
        {
            if (CheckPermission(true, false))
                OpenReport(() => new BillsReportDialog());
        }

        private void bills4Button_Click(object sender, EventArgs e)
        {
            if (CheckPermission(true, false))
                OpenReport(() => new BillsReport4Dialog());
        }

        private void budgetButton_Click(object sender, EventArgs e)
        {
            if (CheckPermission(true, false))
                OpenReport(() => new BudgetBillsReportDialog());
        }

        /// <summary>
        /// The tasks, patients and referrals reports need only the reports right.
        /// </summary>
        private void tasksButton_Click(object sender, EventArgs e)
        {
            if (CheckPermission(false, false))
                OpenReport(() => new TasksReportDialog());
        }

        private void patientsButton_Click(object sender, EventArgs e)
        {
            if (CheckPermission(false, false))
                OpenReport(() => new PatientsReportDialog());
        }

        /// <summary>
        /// This is the only report that also needs the fees right.
        /// </summary>
        private void feesButton_Click(object sender, EventArgs e)
        {
            if (CheckPermission(true, true))
                OpenReport(() => new FeesAndDiscountReportDialog());
        }

        private void discountsButton_Click(object sender, EventArgs e)
        {
            if (CheckPermission(true, false))
                OpenReport(() => new DiscountReportDialog());
        }

        private void referralsButton_Click(object sender, EventArgs e)
        {
            if (CheckPermission(false, false))
                OpenReport(() => new ReferralReportDialog());
        }
    }
}
