namespace DoctorsOfficeInstaller
{
  partial class InstallerForm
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

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallerForm));
      this.tabControl = new System.Windows.Forms.TabControl();
      this.introTabPage = new System.Windows.Forms.TabPage();
      this.licenseTabPage = new System.Windows.Forms.TabPage();
      this.serverTabPage = new System.Windows.Forms.TabPage();
      this.componentsTabPage = new System.Windows.Forms.TabPage();
      this.doctorsTabPage = new System.Windows.Forms.TabPage();
      this.mainInstallTabPage = new System.Windows.Forms.TabPage();
      this.miscTabPage = new System.Windows.Forms.TabPage();
      this.endTabPage = new System.Windows.Forms.TabPage();
      this.introLabel = new System.Windows.Forms.Label();
      this.versionLabel = new System.Windows.Forms.Label();
      this.eulaTextBox = new System.Windows.Forms.TextBox();
      this.acceptCheckBox = new System.Windows.Forms.CheckBox();
      this.serverCheckBox = new System.Windows.Forms.CheckBox();
      this.instanceLabel = new System.Windows.Forms.Label();
      this.instanceTextBox = new System.Windows.Forms.TextBox();
      this.portLabel = new System.Windows.Forms.Label();
      this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
      this.firewallCheckBox = new System.Windows.Forms.CheckBox();
      this.databaseDirectoryLabel = new System.Windows.Forms.Label();
      this.databaseDirectoryTextBox = new System.Windows.Forms.TextBox();
      this.unicodeCheckBox = new System.Windows.Forms.CheckBox();
      this.installDirectoryLabel = new System.Windows.Forms.Label();
      this.installDirectoryTextBox = new System.Windows.Forms.TextBox();
      this.installDirectoryBrowseButton = new System.Windows.Forms.Button();
      this.componentsCheckedListBox = new System.Windows.Forms.CheckedListBox();
      this.doctorCountLabel = new System.Windows.Forms.Label();
      this.doctorCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
      this.doctorLoginLabel = new System.Windows.Forms.Label();
      this.secretaryLoginLabel = new System.Windows.Forms.Label();
      this.doctorLoginTextBox1 = new System.Windows.Forms.TextBox();
      this.secretaryLoginTextBox1 = new System.Windows.Forms.TextBox();
      this.doctorLoginTextBox2 = new System.Windows.Forms.TextBox();
      this.secretaryLoginTextBox2 = new System.Windows.Forms.TextBox();
      this.doctorLoginTextBox3 = new System.Windows.Forms.TextBox();
      this.secretaryLoginTextBox3 = new System.Windows.Forms.TextBox();
      this.doctorLoginTextBox4 = new System.Windows.Forms.TextBox();
      this.secretaryLoginTextBox4 = new System.Windows.Forms.TextBox();
      this.installButton = new System.Windows.Forms.Button();
      this.statusListBox = new System.Windows.Forms.ListBox();
      this.howLabel = new System.Windows.Forms.Label();
      this.howComboBox = new System.Windows.Forms.ComboBox();
      this.commentLabel = new System.Windows.Forms.Label();
      this.commentTextBox = new System.Windows.Forms.TextBox();
      this.sendLogCheckBox = new System.Windows.Forms.CheckBox();
      this.endLabel = new System.Windows.Forms.Label();
      this.backButton = new System.Windows.Forms.Button();
      this.nextButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.tabControl.SuspendLayout();
      this.introTabPage.SuspendLayout();
      this.licenseTabPage.SuspendLayout();
      this.serverTabPage.SuspendLayout();
      this.componentsTabPage.SuspendLayout();
      this.doctorsTabPage.SuspendLayout();
      this.mainInstallTabPage.SuspendLayout();
      this.miscTabPage.SuspendLayout();
      this.endTabPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.introTabPage);
      this.tabControl.Controls.Add(this.licenseTabPage);
      this.tabControl.Controls.Add(this.serverTabPage);
      this.tabControl.Controls.Add(this.componentsTabPage);
      this.tabControl.Controls.Add(this.doctorsTabPage);
      this.tabControl.Controls.Add(this.mainInstallTabPage);
      this.tabControl.Controls.Add(this.miscTabPage);
      this.tabControl.Controls.Add(this.endTabPage);
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(592, 380);
      this.tabControl.TabIndex = 0;
      this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
      // 
      // introTabPage
      // 
      this.introTabPage.Controls.Add(this.introLabel);
      this.introTabPage.Controls.Add(this.versionLabel);
      this.introTabPage.Name = "introTabPage";
      resources.ApplyResources(this.introTabPage, "introTabPage");
      // 
      // licenseTabPage
      // 
      this.licenseTabPage.Controls.Add(this.eulaTextBox);
      this.licenseTabPage.Controls.Add(this.acceptCheckBox);
      this.licenseTabPage.Name = "licenseTabPage";
      resources.ApplyResources(this.licenseTabPage, "licenseTabPage");
      // 
      // serverTabPage
      // 
      this.serverTabPage.Controls.Add(this.serverCheckBox);
      this.serverTabPage.Controls.Add(this.instanceLabel);
      this.serverTabPage.Controls.Add(this.instanceTextBox);
      this.serverTabPage.Controls.Add(this.portLabel);
      this.serverTabPage.Controls.Add(this.portNumericUpDown);
      this.serverTabPage.Controls.Add(this.firewallCheckBox);
      this.serverTabPage.Controls.Add(this.databaseDirectoryLabel);
      this.serverTabPage.Controls.Add(this.databaseDirectoryTextBox);
      this.serverTabPage.Controls.Add(this.unicodeCheckBox);
      this.serverTabPage.Name = "serverTabPage";
      resources.ApplyResources(this.serverTabPage, "serverTabPage");
      // 
      // componentsTabPage
      // 
      this.componentsTabPage.Controls.Add(this.installDirectoryLabel);
      this.componentsTabPage.Controls.Add(this.installDirectoryTextBox);
      this.componentsTabPage.Controls.Add(this.installDirectoryBrowseButton);
      this.componentsTabPage.Controls.Add(this.componentsCheckedListBox);
      this.componentsTabPage.Name = "componentsTabPage";
      resources.ApplyResources(this.componentsTabPage, "componentsTabPage");
      // 
      // doctorsTabPage
      // 
      this.doctorsTabPage.Controls.Add(this.doctorCountLabel);
      this.doctorsTabPage.Controls.Add(this.doctorCountNumericUpDown);
      this.doctorsTabPage.Controls.Add(this.doctorLoginLabel);
      this.doctorsTabPage.Controls.Add(this.secretaryLoginLabel);
      this.doctorsTabPage.Controls.Add(this.doctorLoginTextBox1);
      this.doctorsTabPage.Controls.Add(this.secretaryLoginTextBox1);
      this.doctorsTabPage.Controls.Add(this.doctorLoginTextBox2);
      this.doctorsTabPage.Controls.Add(this.secretaryLoginTextBox2);
      this.doctorsTabPage.Controls.Add(this.doctorLoginTextBox3);
      this.doctorsTabPage.Controls.Add(this.secretaryLoginTextBox3);
      this.doctorsTabPage.Controls.Add(this.doctorLoginTextBox4);
      this.doctorsTabPage.Controls.Add(this.secretaryLoginTextBox4);
      this.doctorsTabPage.Name = "doctorsTabPage";
      resources.ApplyResources(this.doctorsTabPage, "doctorsTabPage");
      // 
      // mainInstallTabPage
      // 
      this.mainInstallTabPage.Controls.Add(this.installButton);
      this.mainInstallTabPage.Controls.Add(this.statusListBox);
      this.mainInstallTabPage.Name = "mainInstallTabPage";
      resources.ApplyResources(this.mainInstallTabPage, "mainInstallTabPage");
      // 
      // miscTabPage
      // 
      this.miscTabPage.Controls.Add(this.howLabel);
      this.miscTabPage.Controls.Add(this.howComboBox);
      this.miscTabPage.Controls.Add(this.commentLabel);
      this.miscTabPage.Controls.Add(this.commentTextBox);
      this.miscTabPage.Controls.Add(this.sendLogCheckBox);
      this.miscTabPage.Name = "miscTabPage";
      resources.ApplyResources(this.miscTabPage, "miscTabPage");
      // 
      // endTabPage
      // 
      this.endTabPage.Controls.Add(this.endLabel);
      this.endTabPage.Name = "endTabPage";
      resources.ApplyResources(this.endTabPage, "endTabPage");
      // 
      // introLabel
      // 
      this.introLabel.Location = new System.Drawing.Point(12, 12);
      this.introLabel.Name = "introLabel";
      this.introLabel.Size = new System.Drawing.Size(560, 60);
      this.introLabel.TabIndex = 0;
      resources.ApplyResources(this.introLabel, "introLabel");
      // 
      // versionLabel
      // 
      this.versionLabel.Location = new System.Drawing.Point(12, 80);
      this.versionLabel.Name = "versionLabel";
      this.versionLabel.Size = new System.Drawing.Size(560, 40);
      this.versionLabel.TabIndex = 1;
      // 
      // eulaTextBox
      // 
      this.eulaTextBox.Location = new System.Drawing.Point(12, 12);
      this.eulaTextBox.Name = "eulaTextBox";
      this.eulaTextBox.Size = new System.Drawing.Size(560, 300);
      this.eulaTextBox.TabIndex = 2;
      this.eulaTextBox.Multiline = true;
      this.eulaTextBox.ReadOnly = true;
      this.eulaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      // 
      // acceptCheckBox
      // 
      this.acceptCheckBox.Location = new System.Drawing.Point(12, 320);
      this.acceptCheckBox.Name = "acceptCheckBox";
      this.acceptCheckBox.Size = new System.Drawing.Size(560, 24);
      this.acceptCheckBox.TabIndex = 3;
      resources.ApplyResources(this.acceptCheckBox, "acceptCheckBox");
      this.acceptCheckBox.CheckedChanged += new System.EventHandler(this.acceptCheckBox_CheckedChanged);
      // 
      // serverCheckBox
      // 
      this.serverCheckBox.Location = new System.Drawing.Point(12, 12);
      this.serverCheckBox.Name = "serverCheckBox";
      this.serverCheckBox.Size = new System.Drawing.Size(560, 24);
      this.serverCheckBox.TabIndex = 4;
      this.serverCheckBox.Checked = true;
      resources.ApplyResources(this.serverCheckBox, "serverCheckBox");
      // 
      // instanceLabel
      // 
      this.instanceLabel.Location = new System.Drawing.Point(12, 48);
      this.instanceLabel.Name = "instanceLabel";
      this.instanceLabel.Size = new System.Drawing.Size(200, 20);
      this.instanceLabel.TabIndex = 5;
      resources.ApplyResources(this.instanceLabel, "instanceLabel");
      // 
      // instanceTextBox
      // 
      this.instanceTextBox.Location = new System.Drawing.Point(220, 46);
      this.instanceTextBox.Name = "instanceTextBox";
      this.instanceTextBox.Size = new System.Drawing.Size(200, 20);
      this.instanceTextBox.TabIndex = 6;
      // 
      // portLabel
      // 
      this.portLabel.Location = new System.Drawing.Point(12, 78);
      this.portLabel.Name = "portLabel";
      this.portLabel.Size = new System.Drawing.Size(200, 20);
      this.portLabel.TabIndex = 7;
      resources.ApplyResources(this.portLabel, "portLabel");
      // 
      // portNumericUpDown
      // 
      this.portNumericUpDown.Location = new System.Drawing.Point(220, 76);
      this.portNumericUpDown.Name = "portNumericUpDown";
      this.portNumericUpDown.Size = new System.Drawing.Size(100, 20);
      this.portNumericUpDown.TabIndex = 8;
      this.portNumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
      this.portNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.portNumericUpDown.Value = new decimal(new int[] { 2301, 0, 0, 0 });
      // 
      // firewallCheckBox
      // 
      this.firewallCheckBox.Location = new System.Drawing.Point(12, 106);
      this.firewallCheckBox.Name = "firewallCheckBox";
      this.firewallCheckBox.Size = new System.Drawing.Size(560, 24);
      this.firewallCheckBox.TabIndex = 9;
      this.firewallCheckBox.Checked = true;
      resources.ApplyResources(this.firewallCheckBox, "firewallCheckBox");
      // 
      // databaseDirectoryLabel
      // 
      this.databaseDirectoryLabel.Location = new System.Drawing.Point(12, 140);
      this.databaseDirectoryLabel.Name = "databaseDirectoryLabel";
      this.databaseDirectoryLabel.Size = new System.Drawing.Size(200, 20);
      this.databaseDirectoryLabel.TabIndex = 10;
      resources.ApplyResources(this.databaseDirectoryLabel, "databaseDirectoryLabel");
      // 
      // databaseDirectoryTextBox
      // 
      this.databaseDirectoryTextBox.Location = new System.Drawing.Point(220, 138);
      this.databaseDirectoryTextBox.Name = "databaseDirectoryTextBox";
      this.databaseDirectoryTextBox.Size = new System.Drawing.Size(350, 20);
      this.databaseDirectoryTextBox.TabIndex = 11;
      // 
      // unicodeCheckBox
      // 
      this.unicodeCheckBox.Location = new System.Drawing.Point(12, 168);
      this.unicodeCheckBox.Name = "unicodeCheckBox";
      this.unicodeCheckBox.Size = new System.Drawing.Size(560, 24);
      this.unicodeCheckBox.TabIndex = 12;
      resources.ApplyResources(this.unicodeCheckBox, "unicodeCheckBox");
      // 
      // installDirectoryLabel
      // 
      this.installDirectoryLabel.Location = new System.Drawing.Point(12, 14);
      this.installDirectoryLabel.Name = "installDirectoryLabel";
      this.installDirectoryLabel.Size = new System.Drawing.Size(200, 20);
      this.installDirectoryLabel.TabIndex = 13;
      resources.ApplyResources(this.installDirectoryLabel, "installDirectoryLabel");
      // 
      // installDirectoryTextBox
      // 
      this.installDirectoryTextBox.Location = new System.Drawing.Point(220, 12);
      this.installDirectoryTextBox.Name = "installDirectoryTextBox";
      this.installDirectoryTextBox.Size = new System.Drawing.Size(300, 20);
      this.installDirectoryTextBox.TabIndex = 14;
      // 
      // installDirectoryBrowseButton
      // 
      this.installDirectoryBrowseButton.Location = new System.Drawing.Point(526, 10);
      this.installDirectoryBrowseButton.Name = "installDirectoryBrowseButton";
      this.installDirectoryBrowseButton.Size = new System.Drawing.Size(46, 24);
      this.installDirectoryBrowseButton.TabIndex = 15;
      this.installDirectoryBrowseButton.Text = "...";
      this.installDirectoryBrowseButton.Click += new System.EventHandler(this.installDirectoryBrowseButton_Click);
      // 
      // componentsCheckedListBox
      // 
      this.componentsCheckedListBox.Location = new System.Drawing.Point(12, 44);
      this.componentsCheckedListBox.Name = "componentsCheckedListBox";
      this.componentsCheckedListBox.Size = new System.Drawing.Size(560, 200);
      this.componentsCheckedListBox.TabIndex = 16;
      this.componentsCheckedListBox.CheckOnClick = true;
      // 
      // doctorCountLabel
      // 
      this.doctorCountLabel.Location = new System.Drawing.Point(12, 14);
      this.doctorCountLabel.Name = "doctorCountLabel";
      this.doctorCountLabel.Size = new System.Drawing.Size(200, 20);
      this.doctorCountLabel.TabIndex = 17;
      resources.ApplyResources(this.doctorCountLabel, "doctorCountLabel");
      // 
      // doctorCountNumericUpDown
      // 
      this.doctorCountNumericUpDown.Location = new System.Drawing.Point(220, 12);
      this.doctorCountNumericUpDown.Name = "doctorCountNumericUpDown";
      this.doctorCountNumericUpDown.Size = new System.Drawing.Size(60, 20);
      this.doctorCountNumericUpDown.TabIndex = 18;
      this.doctorCountNumericUpDown.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
      this.doctorCountNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.doctorCountNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.doctorCountNumericUpDown.ValueChanged += new System.EventHandler(this.doctorCountNumericUpDown_ValueChanged);
      // 
      // doctorLoginLabel
      // 
      this.doctorLoginLabel.Location = new System.Drawing.Point(12, 44);
      this.doctorLoginLabel.Name = "doctorLoginLabel";
      this.doctorLoginLabel.Size = new System.Drawing.Size(200, 20);
      this.doctorLoginLabel.TabIndex = 19;
      resources.ApplyResources(this.doctorLoginLabel, "doctorLoginLabel");
      // 
      // secretaryLoginLabel
      // 
      this.secretaryLoginLabel.Location = new System.Drawing.Point(220, 44);
      this.secretaryLoginLabel.Name = "secretaryLoginLabel";
      this.secretaryLoginLabel.Size = new System.Drawing.Size(200, 20);
      this.secretaryLoginLabel.TabIndex = 20;
      resources.ApplyResources(this.secretaryLoginLabel, "secretaryLoginLabel");
      // 
      // doctorLoginTextBox1
      // 
      this.doctorLoginTextBox1.Location = new System.Drawing.Point(12, 70);
      this.doctorLoginTextBox1.Name = "doctorLoginTextBox1";
      this.doctorLoginTextBox1.Size = new System.Drawing.Size(200, 20);
      this.doctorLoginTextBox1.TabIndex = 21;
      // 
      // secretaryLoginTextBox1
      // 
      this.secretaryLoginTextBox1.Location = new System.Drawing.Point(220, 70);
      this.secretaryLoginTextBox1.Name = "secretaryLoginTextBox1";
      this.secretaryLoginTextBox1.Size = new System.Drawing.Size(200, 20);
      this.secretaryLoginTextBox1.TabIndex = 22;
      // 
      // doctorLoginTextBox2
      // 
      this.doctorLoginTextBox2.Location = new System.Drawing.Point(12, 100);
      this.doctorLoginTextBox2.Name = "doctorLoginTextBox2";
      this.doctorLoginTextBox2.Size = new System.Drawing.Size(200, 20);
      this.doctorLoginTextBox2.TabIndex = 23;
      // 
      // secretaryLoginTextBox2
      // 
      this.secretaryLoginTextBox2.Location = new System.Drawing.Point(220, 100);
      this.secretaryLoginTextBox2.Name = "secretaryLoginTextBox2";
      this.secretaryLoginTextBox2.Size = new System.Drawing.Size(200, 20);
      this.secretaryLoginTextBox2.TabIndex = 24;
      // 
      // doctorLoginTextBox3
      // 
      this.doctorLoginTextBox3.Location = new System.Drawing.Point(12, 130);
      this.doctorLoginTextBox3.Name = "doctorLoginTextBox3";
      this.doctorLoginTextBox3.Size = new System.Drawing.Size(200, 20);
      this.doctorLoginTextBox3.TabIndex = 25;
      // 
      // secretaryLoginTextBox3
      // 
      this.secretaryLoginTextBox3.Location = new System.Drawing.Point(220, 130);
      this.secretaryLoginTextBox3.Name = "secretaryLoginTextBox3";
      this.secretaryLoginTextBox3.Size = new System.Drawing.Size(200, 20);
      this.secretaryLoginTextBox3.TabIndex = 26;
      // 
      // doctorLoginTextBox4
      // 
      this.doctorLoginTextBox4.Location = new System.Drawing.Point(12, 160);
      this.doctorLoginTextBox4.Name = "doctorLoginTextBox4";
      this.doctorLoginTextBox4.Size = new System.Drawing.Size(200, 20);
      this.doctorLoginTextBox4.TabIndex = 27;
      // 
      // secretaryLoginTextBox4
      // 
      this.secretaryLoginTextBox4.Location = new System.Drawing.Point(220, 160);
      this.secretaryLoginTextBox4.Name = "secretaryLoginTextBox4";
      this.secretaryLoginTextBox4.Size = new System.Drawing.Size(200, 20);
      this.secretaryLoginTextBox4.TabIndex = 28;
      // 
      // installButton
      // 
      this.installButton.Location = new System.Drawing.Point(12, 12);
      this.installButton.Name = "installButton";
      this.installButton.Size = new System.Drawing.Size(150, 28);
      this.installButton.TabIndex = 29;
      resources.ApplyResources(this.installButton, "installButton");
      this.installButton.Click += new System.EventHandler(this.installButton_Click);
      // 
      // statusListBox
      // 
      this.statusListBox.Location = new System.Drawing.Point(12, 50);
      this.statusListBox.Name = "statusListBox";
      this.statusListBox.Size = new System.Drawing.Size(560, 280);
      this.statusListBox.TabIndex = 30;
      // 
      // howLabel
      // 
      this.howLabel.Location = new System.Drawing.Point(12, 14);
      this.howLabel.Name = "howLabel";
      this.howLabel.Size = new System.Drawing.Size(560, 20);
      this.howLabel.TabIndex = 31;
      resources.ApplyResources(this.howLabel, "howLabel");
      // 
      // howComboBox
      // 
      this.howComboBox.Location = new System.Drawing.Point(12, 36);
      this.howComboBox.Name = "howComboBox";
      this.howComboBox.Size = new System.Drawing.Size(300, 21);
      this.howComboBox.TabIndex = 32;
      this.howComboBox.Items.AddRange(new object[] {
            resources.GetString("howComboBox.Items"),
            resources.GetString("howComboBox.Items1"),
            resources.GetString("howComboBox.Items2"),
            resources.GetString("howComboBox.Items3")});
      // 
      // commentLabel
      // 
      this.commentLabel.Location = new System.Drawing.Point(12, 68);
      this.commentLabel.Name = "commentLabel";
      this.commentLabel.Size = new System.Drawing.Size(560, 20);
      this.commentLabel.TabIndex = 33;
      resources.ApplyResources(this.commentLabel, "commentLabel");
      // 
      // commentTextBox
      // 
      this.commentTextBox.Location = new System.Drawing.Point(12, 90);
      this.commentTextBox.Name = "commentTextBox";
      this.commentTextBox.Size = new System.Drawing.Size(560, 150);
      this.commentTextBox.TabIndex = 34;
      this.commentTextBox.Multiline = true;
      // 
      // sendLogCheckBox
      // 
      this.sendLogCheckBox.Location = new System.Drawing.Point(12, 250);
      this.sendLogCheckBox.Name = "sendLogCheckBox";
      this.sendLogCheckBox.Size = new System.Drawing.Size(560, 24);
      this.sendLogCheckBox.TabIndex = 35;
      resources.ApplyResources(this.sendLogCheckBox, "sendLogCheckBox");
      // 
      // endLabel
      // 
      this.endLabel.Location = new System.Drawing.Point(12, 12);
      this.endLabel.Name = "endLabel";
      this.endLabel.Size = new System.Drawing.Size(560, 60);
      this.endLabel.TabIndex = 36;
      resources.ApplyResources(this.endLabel, "endLabel");
      // 
      // backButton
      // 
      this.backButton.Location = new System.Drawing.Point(300, 388);
      this.backButton.Name = "backButton";
      this.backButton.Size = new System.Drawing.Size(84, 26);
      this.backButton.TabIndex = 37;
      resources.ApplyResources(this.backButton, "backButton");
      this.backButton.Click += new System.EventHandler(this.backButton_Click);
      // 
      // nextButton
      // 
      this.nextButton.Location = new System.Drawing.Point(390, 388);
      this.nextButton.Name = "nextButton";
      this.nextButton.Size = new System.Drawing.Size(84, 26);
      this.nextButton.TabIndex = 38;
      resources.ApplyResources(this.nextButton, "nextButton");
      this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
      // 
      // cancelButton
      // 
      this.cancelButton.Location = new System.Drawing.Point(500, 388);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(84, 26);
      this.cancelButton.TabIndex = 39;
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      // 
      // InstallerForm
      // 
      this.ClientSize = new System.Drawing.Size(592, 422);
      this.Controls.Add(this.tabControl);
      this.Controls.Add(this.backButton);
      this.Controls.Add(this.nextButton);
      this.Controls.Add(this.cancelButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "InstallerForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Doctor's Office";
      this.Load += new System.EventHandler(this.InstallerForm_Load);
      this.introTabPage.ResumeLayout(false);
      this.licenseTabPage.ResumeLayout(false);
      this.serverTabPage.ResumeLayout(false);
      this.componentsTabPage.ResumeLayout(false);
      this.doctorsTabPage.ResumeLayout(false);
      this.mainInstallTabPage.ResumeLayout(false);
      this.miscTabPage.ResumeLayout(false);
      this.endTabPage.ResumeLayout(false);
      this.tabControl.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage introTabPage;
    private System.Windows.Forms.TabPage licenseTabPage;
    private System.Windows.Forms.TabPage serverTabPage;
    private System.Windows.Forms.TabPage componentsTabPage;
    private System.Windows.Forms.TabPage doctorsTabPage;
    private System.Windows.Forms.TabPage mainInstallTabPage;
    private System.Windows.Forms.TabPage miscTabPage;
    private System.Windows.Forms.TabPage endTabPage;
    private System.Windows.Forms.Label introLabel;
    private System.Windows.Forms.Label versionLabel;
    private System.Windows.Forms.TextBox eulaTextBox;
    private System.Windows.Forms.CheckBox acceptCheckBox;
    private System.Windows.Forms.CheckBox serverCheckBox;
    private System.Windows.Forms.Label instanceLabel;
    private System.Windows.Forms.TextBox instanceTextBox;
    private System.Windows.Forms.Label portLabel;
    private System.Windows.Forms.NumericUpDown portNumericUpDown;
    private System.Windows.Forms.CheckBox firewallCheckBox;
    private System.Windows.Forms.Label databaseDirectoryLabel;
    private System.Windows.Forms.TextBox databaseDirectoryTextBox;
    private System.Windows.Forms.CheckBox unicodeCheckBox;
    private System.Windows.Forms.Label installDirectoryLabel;
    private System.Windows.Forms.TextBox installDirectoryTextBox;
    private System.Windows.Forms.Button installDirectoryBrowseButton;
    private System.Windows.Forms.CheckedListBox componentsCheckedListBox;
    private System.Windows.Forms.Label doctorCountLabel;
    private System.Windows.Forms.NumericUpDown doctorCountNumericUpDown;
    private System.Windows.Forms.Label doctorLoginLabel;
    private System.Windows.Forms.Label secretaryLoginLabel;
    private System.Windows.Forms.TextBox doctorLoginTextBox1;
    private System.Windows.Forms.TextBox secretaryLoginTextBox1;
    private System.Windows.Forms.TextBox doctorLoginTextBox2;
    private System.Windows.Forms.TextBox secretaryLoginTextBox2;
    private System.Windows.Forms.TextBox doctorLoginTextBox3;
    private System.Windows.Forms.TextBox secretaryLoginTextBox3;
    private System.Windows.Forms.TextBox doctorLoginTextBox4;
    private System.Windows.Forms.TextBox secretaryLoginTextBox4;
    private System.Windows.Forms.Button installButton;
    private System.Windows.Forms.ListBox statusListBox;
    private System.Windows.Forms.Label howLabel;
    private System.Windows.Forms.ComboBox howComboBox;
    private System.Windows.Forms.Label commentLabel;
    private System.Windows.Forms.TextBox commentTextBox;
    private System.Windows.Forms.CheckBox sendLogCheckBox;
    private System.Windows.Forms.Label endLabel;
    private System.Windows.Forms.Button backButton;
    private System.Windows.Forms.Button nextButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.ErrorProvider errorProvider;
  }
}
