using System;
using System.Windows.Forms;

namespace DatabaseManager
{
    /// <summary>
    /// Asks for the password of the SQL Server administrator login (sa). Self-contained, so the
    /// installer can use it too.
    /// </summary>
    public partial class saPasswordForm : Form
    {
        public saPasswordForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The password typed; read it after OK.
        /// </summary>
        public string Password
        {
            get { return passwordTextBox.Text; }
        }

        private void showCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            passwordTextBox.UseSystemPasswordChar = !showCheckBox.Checked;
        }
    }
}
