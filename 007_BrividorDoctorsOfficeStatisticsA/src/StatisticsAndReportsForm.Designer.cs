namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    partial class StatisticsAndReportsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.userGroupBox = new System.Windows.Forms.GroupBox();
            this.usersComboBox = new System.Windows.Forms.ComboBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.savePasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.loginButton = new System.Windows.Forms.Button();
            this.reportsGroupBox = new System.Windows.Forms.GroupBox();
            this.billsButton = new System.Windows.Forms.Button();
            this.bills4Button = new System.Windows.Forms.Button();
            this.budgetButton = new System.Windows.Forms.Button();
            this.tasksButton = new System.Windows.Forms.Button();
            this.patientsButton = new System.Windows.Forms.Button();
            this.feesButton = new System.Windows.Forms.Button();
            this.discountsButton = new System.Windows.Forms.Button();
            this.referralsButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.userGroupBox.SuspendLayout();
            this.reportsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // userGroupBox
            // 
            this.userGroupBox.Controls.Add(this.usersComboBox);
            this.userGroupBox.Controls.Add(this.passwordLabel);
            this.userGroupBox.Controls.Add(this.passwordTextBox);
            this.userGroupBox.Controls.Add(this.savePasswordCheckBox);
            this.userGroupBox.Controls.Add(this.loginButton);
            this.userGroupBox.Location = new System.Drawing.Point(12, 12);
            this.userGroupBox.Name = "userGroupBox";
            this.userGroupBox.Size = new System.Drawing.Size(440, 80);
            this.userGroupBox.TabStop = false;
            this.userGroupBox.Text = "Utente";
            // 
            // usersComboBox
            // 
            this.usersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.usersComboBox.Location = new System.Drawing.Point(10, 20);
            this.usersComboBox.Name = "usersComboBox";
            this.usersComboBox.Size = new System.Drawing.Size(200, 21);
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(220, 23);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Text = "Password";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(285, 20);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(145, 20);
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // savePasswordCheckBox
            // 
            this.savePasswordCheckBox.AutoSize = true;
            this.savePasswordCheckBox.Location = new System.Drawing.Point(10, 50);
            this.savePasswordCheckBox.Name = "savePasswordCheckBox";
            this.savePasswordCheckBox.Text = "Ricorda la password";
            this.savePasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // loginButton
            // 
            this.loginButton.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.users_into;
            this.loginButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.loginButton.Location = new System.Drawing.Point(330, 46);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new System.Drawing.Size(100, 26);
            this.loginButton.Text = "Accedi";
            this.loginButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.loginButton.UseVisualStyleBackColor = true;
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // reportsGroupBox
            // 
            this.reportsGroupBox.Controls.Add(this.billsButton);
            this.reportsGroupBox.Controls.Add(this.bills4Button);
            this.reportsGroupBox.Controls.Add(this.budgetButton);
            this.reportsGroupBox.Controls.Add(this.tasksButton);
            this.reportsGroupBox.Controls.Add(this.patientsButton);
            this.reportsGroupBox.Controls.Add(this.feesButton);
            this.reportsGroupBox.Controls.Add(this.discountsButton);
            this.reportsGroupBox.Controls.Add(this.referralsButton);
            this.reportsGroupBox.Location = new System.Drawing.Point(12, 100);
            this.reportsGroupBox.Name = "reportsGroupBox";
            this.reportsGroupBox.Size = new System.Drawing.Size(440, 170);
            this.reportsGroupBox.TabStop = false;
            this.reportsGroupBox.Text = "Report";
            // 
            // billsButton
            // 
            this.billsButton.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.currency_euro;
            this.billsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.billsButton.Location = new System.Drawing.Point(10, 20);
            this.billsButton.Name = "billsButton";
            this.billsButton.Size = new System.Drawing.Size(205, 30);
            this.billsButton.Text = "Fatture";
            this.billsButton.UseVisualStyleBackColor = true;
            this.billsButton.Click += new System.EventHandler(this.billsButton_Click);
            // 
            // bills4Button
            // 
            this.bills4Button.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.currency_euro2;
            this.bills4Button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bills4Button.Location = new System.Drawing.Point(225, 20);
            this.bills4Button.Name = "bills4Button";
            this.bills4Button.Size = new System.Drawing.Size(205, 30);
            this.bills4Button.Text = "Fatture 4";
            this.bills4Button.UseVisualStyleBackColor = true;
            this.bills4Button.Click += new System.EventHandler(this.bills4Button_Click);
            // 
            // budgetButton
            // 
            this.budgetButton.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.line_chart;
            this.budgetButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.budgetButton.Location = new System.Drawing.Point(10, 56);
            this.budgetButton.Name = "budgetButton";
            this.budgetButton.Size = new System.Drawing.Size(205, 30);
            this.budgetButton.Text = "Pianificazione budget";
            this.budgetButton.UseVisualStyleBackColor = true;
            this.budgetButton.Click += new System.EventHandler(this.budgetButton_Click);
            // 
            // tasksButton
            // 
            this.tasksButton.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.medical_bag;
            this.tasksButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tasksButton.Location = new System.Drawing.Point(225, 56);
            this.tasksButton.Name = "tasksButton";
            this.tasksButton.Size = new System.Drawing.Size(205, 30);
            this.tasksButton.Text = "Prestazioni";
            this.tasksButton.UseVisualStyleBackColor = true;
            this.tasksButton.Click += new System.EventHandler(this.tasksButton_Click);
            // 
            // patientsButton
            // 
            this.patientsButton.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.users2;
            this.patientsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.patientsButton.Location = new System.Drawing.Point(10, 92);
            this.patientsButton.Name = "patientsButton";
            this.patientsButton.Size = new System.Drawing.Size(205, 30);
            this.patientsButton.Text = "Pazienti";
            this.patientsButton.UseVisualStyleBackColor = true;
            this.patientsButton.Click += new System.EventHandler(this.patientsButton_Click);
            // 
            // feesButton
            // 
            this.feesButton.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.handshake_currency_euro_green;
            this.feesButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.feesButton.Location = new System.Drawing.Point(225, 92);
            this.feesButton.Name = "feesButton";
            this.feesButton.Size = new System.Drawing.Size(205, 30);
            this.feesButton.Text = "Compensi e sconti";
            this.feesButton.UseVisualStyleBackColor = true;
            this.feesButton.Click += new System.EventHandler(this.feesButton_Click);
            // 
            // discountsButton
            // 
            this.discountsButton.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.currency_euro2_handshake;
            this.discountsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.discountsButton.Location = new System.Drawing.Point(10, 128);
            this.discountsButton.Name = "discountsButton";
            this.discountsButton.Size = new System.Drawing.Size(205, 30);
            this.discountsButton.Text = "Sconti per listino";
            this.discountsButton.UseVisualStyleBackColor = true;
            this.discountsButton.Click += new System.EventHandler(this.discountsButton_Click);
            // 
            // referralsButton
            // 
            this.referralsButton.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.link;
            this.referralsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.referralsButton.Location = new System.Drawing.Point(225, 128);
            this.referralsButton.Name = "referralsButton";
            this.referralsButton.Size = new System.Drawing.Size(205, 30);
            this.referralsButton.Text = "Provenienza pazienti";
            this.referralsButton.UseVisualStyleBackColor = true;
            this.referralsButton.Click += new System.EventHandler(this.referralsButton_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(12, 280);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Text = "";
            // 
            // StatisticsAndReportsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 305);
            this.Controls.Add(this.userGroupBox);
            this.Controls.Add(this.reportsGroupBox);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "StatisticsAndReportsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Doctor's Office - Statistiche e report";
            this.userGroupBox.ResumeLayout(false);
            this.userGroupBox.PerformLayout();
            this.reportsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox userGroupBox;
        private System.Windows.Forms.ComboBox usersComboBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.CheckBox savePasswordCheckBox;
        private System.Windows.Forms.Button loginButton;
        private System.Windows.Forms.GroupBox reportsGroupBox;
        private System.Windows.Forms.Button billsButton;
        private System.Windows.Forms.Button bills4Button;
        private System.Windows.Forms.Button budgetButton;
        private System.Windows.Forms.Button tasksButton;
        private System.Windows.Forms.Button patientsButton;
        private System.Windows.Forms.Button feesButton;
        private System.Windows.Forms.Button discountsButton;
        private System.Windows.Forms.Button referralsButton;
        private System.Windows.Forms.Label statusLabel;
    }
}
