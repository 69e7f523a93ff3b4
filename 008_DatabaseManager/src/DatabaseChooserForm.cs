using System;
using System.Windows.Forms;

namespace DatabaseManager
{
    /// <summary>
    /// Chooses the computer that holds the database: the host written into the clients'
    /// DoctorsOffice.exe.config.
    /// </summary>
    public partial class DatabaseChooserForm : Form
    {
        public DatabaseChooserForm()
        {
            InitializeComponent();
            localButton.Text = Properties.Resources.LocalServerString;
            try
            {
                serverTextBox.Text = DatabaseHelper.GetDatabaseComputer();
                SetStatus(String.Format(Properties.Resources.String3, serverTextBox.Text));
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("Can't read the database computer: " + ex.Message);
                SetStatus(Properties.Resources.IncorrectConfigurationString);
            }
        }

        internal void SetStatus(string text)
        {
            statusLabel.Text = text;
        }

        private void localButton_Click(object sender, EventArgs e)
        {
            serverTextBox.Text = "localhost";
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            string host = serverTextBox.Text.Trim();
            if (host.Length == 0)
                return;
            SetStatus(Properties.Resources.PleaseWaitString);
            DatabaseHelper.SetNewDatabaseComputer(host, this);
            string current = null;
            try
            {
                current = DatabaseHelper.GetDatabaseComputer();
            }
            catch
            {
            }
            if (current != host)
                return;

            // The new host is checked the way the clients will reach it.
            SqlServerStatus status = DatabaseHelper.CheckServerStatus();
            if (status == SqlServerStatus.NotFound)
                SetStatus(Properties.Resources.IncorrectConfigurationString);
            else
                SetStatus(String.Format(Properties.Resources.String3, host) + " - " + status);
        }
    }
}
