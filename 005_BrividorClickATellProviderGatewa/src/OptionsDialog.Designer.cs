namespace Brividor.ClickATellProviderGateway {
    partial class OptionsDialog {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.labelApiId = new System.Windows.Forms.Label();
            this.textBoxApiId = new System.Windows.Forms.TextBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelSender = new System.Windows.Forms.Label();
            this.textBoxSender = new System.Windows.Forms.TextBox();
            this.labelDefaultPrefix = new System.Windows.Forms.Label();
            this.textBoxDefaultPrefix = new System.Windows.Forms.TextBox();
            this.checkBoxEscalate = new System.Windows.Forms.CheckBox();
            this.checkBoxRequireSenderID = new System.Windows.Forms.CheckBox();
            this.buttonQueryBalance = new System.Windows.Forms.Button();
            this.labelBalance = new System.Windows.Forms.Label();
            this.linkLabelWebsite = new System.Windows.Forms.LinkLabel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // labelApiId
            //
            this.labelApiId.AutoSize = true;
            this.labelApiId.Location = new System.Drawing.Point(12, 15);
            this.labelApiId.Name = "labelApiId";
            this.labelApiId.Text = "API ID:";
            //
            // textBoxApiId
            //
            this.textBoxApiId.Location = new System.Drawing.Point(130, 12);
            this.textBoxApiId.Name = "textBoxApiId";
            this.textBoxApiId.Size = new System.Drawing.Size(200, 20);
            this.textBoxApiId.TabIndex = 0;
            //
            // labelUser
            //
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new System.Drawing.Point(12, 41);
            this.labelUser.Name = "labelUser";
            this.labelUser.Text = "User:";
            //
            // textBoxUser
            //
            this.textBoxUser.Location = new System.Drawing.Point(130, 38);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(200, 20);
            this.textBoxUser.TabIndex = 1;
            //
            // labelPassword
            //
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(12, 67);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "Password:";
            //
            // textBoxPassword
            //
            this.textBoxPassword.Location = new System.Drawing.Point(130, 64);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(200, 20);
            this.textBoxPassword.TabIndex = 2;
            //
            // labelSender
            //
            this.labelSender.AutoSize = true;
            this.labelSender.Location = new System.Drawing.Point(12, 93);
            this.labelSender.Name = "labelSender";
            this.labelSender.Text = "Sender:";
            //
            // textBoxSender
            //
            this.textBoxSender.Location = new System.Drawing.Point(130, 90);
            this.textBoxSender.Name = "textBoxSender";
            this.textBoxSender.Size = new System.Drawing.Size(200, 20);
            this.textBoxSender.TabIndex = 3;
            //
            // labelDefaultPrefix
            //
            this.labelDefaultPrefix.AutoSize = true;
            this.labelDefaultPrefix.Location = new System.Drawing.Point(12, 119);
            this.labelDefaultPrefix.Name = "labelDefaultPrefix";
            this.labelDefaultPrefix.Text = "Default prefix:";
            //
            // textBoxDefaultPrefix
            //
            this.textBoxDefaultPrefix.Location = new System.Drawing.Point(130, 116);
            this.textBoxDefaultPrefix.MaxLength = 2;
            this.textBoxDefaultPrefix.Name = "textBoxDefaultPrefix";
            this.textBoxDefaultPrefix.Size = new System.Drawing.Size(40, 20);
            this.textBoxDefaultPrefix.TabIndex = 4;
            //
            // checkBoxEscalate
            //
            this.checkBoxEscalate.AutoSize = true;
            this.checkBoxEscalate.Location = new System.Drawing.Point(15, 145);
            this.checkBoxEscalate.Name = "checkBoxEscalate";
            this.checkBoxEscalate.TabIndex = 5;
            this.checkBoxEscalate.Text = "Escalate";
            //
            // checkBoxRequireSenderID
            //
            this.checkBoxRequireSenderID.AutoSize = true;
            this.checkBoxRequireSenderID.Location = new System.Drawing.Point(130, 145);
            this.checkBoxRequireSenderID.Name = "checkBoxRequireSenderID";
            this.checkBoxRequireSenderID.TabIndex = 6;
            this.checkBoxRequireSenderID.Text = "Require sender ID";
            //
            // buttonQueryBalance
            //
            this.buttonQueryBalance.Location = new System.Drawing.Point(15, 175);
            this.buttonQueryBalance.Name = "buttonQueryBalance";
            this.buttonQueryBalance.Size = new System.Drawing.Size(100, 23);
            this.buttonQueryBalance.TabIndex = 7;
            this.buttonQueryBalance.Text = "Balance";
            this.buttonQueryBalance.Click += new System.EventHandler(this.buttonQueryBalance_Click);
            //
            // labelBalance
            //
            this.labelBalance.AutoSize = true;
            this.labelBalance.Location = new System.Drawing.Point(130, 180);
            this.labelBalance.Name = "labelBalance";
            this.labelBalance.Text = "";
            //
            // linkLabelWebsite
            //
            this.linkLabelWebsite.AutoSize = true;
            this.linkLabelWebsite.Location = new System.Drawing.Point(12, 215);
            this.linkLabelWebsite.Name = "linkLabelWebsite";
            this.linkLabelWebsite.TabIndex = 8;
            this.linkLabelWebsite.Text = "www.clickatell.com";
            this.linkLabelWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWebsite_LinkClicked);
            //
            // buttonOK
            //
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(174, 240);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(255, 240);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            //
            // OptionsDialog
            //
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(344, 275);
            this.Controls.Add(this.labelApiId);
            this.Controls.Add(this.textBoxApiId);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.textBoxUser);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelSender);
            this.Controls.Add(this.textBoxSender);
            this.Controls.Add(this.labelDefaultPrefix);
            this.Controls.Add(this.textBoxDefaultPrefix);
            this.Controls.Add(this.checkBoxEscalate);
            this.Controls.Add(this.checkBoxRequireSenderID);
            this.Controls.Add(this.buttonQueryBalance);
            this.Controls.Add(this.labelBalance);
            this.Controls.Add(this.linkLabelWebsite);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ClickATell options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelApiId;
        private System.Windows.Forms.TextBox textBoxApiId;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelSender;
        private System.Windows.Forms.TextBox textBoxSender;
        private System.Windows.Forms.Label labelDefaultPrefix;
        private System.Windows.Forms.TextBox textBoxDefaultPrefix;
        private System.Windows.Forms.CheckBox checkBoxEscalate;
        private System.Windows.Forms.CheckBox checkBoxRequireSenderID;
        private System.Windows.Forms.Button buttonQueryBalance;
        private System.Windows.Forms.Label labelBalance;
        private System.Windows.Forms.LinkLabel linkLabelWebsite;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
