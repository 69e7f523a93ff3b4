/*
 * Collects a new password typed twice and closes with OK only when the first box is non-empty and
 * both boxes match; Password then returns the first box's text.
 */
using System;
using System.Windows.Forms;

namespace DatabaseManager
{
    /// <summary>
    /// Asks for a new password twice; OK only when both agree and are not empty.
    /// </summary>
    public partial class ChangePasswordDialog : Form
    {
        public ChangePasswordDialog(string caption)
        {
            InitializeComponent();
            this.Text = caption;
            captionLabel.Text = caption;
        }

        public string Password
        {
            get { return pwTextBox1.Text; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            errorProvider1.Clear();
            if (pwTextBox1.Text.Length == 0)
            {
                errorProvider1.SetError(pwTextBox1, Properties.Resources.PleaseInsertNewPasswordString);
                return;
            }
            // The empty check runs first, so only one error marker shows at a time; the comparison
            // is exact and case-sensitive.
            if (pwTextBox1.Text != pwTextBox2.Text)
            {
                errorProvider1.SetError(pwTextBox2, "Not matching !");
                return;
            }
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
