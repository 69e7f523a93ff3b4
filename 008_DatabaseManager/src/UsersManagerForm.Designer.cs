namespace DatabaseManager
    {
    partial class UsersManagerForm
        {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose (bool disposing)
            {
            if ( disposing && ( components != null ) )
                {
                components.Dispose ();
                }
            base.Dispose (disposing);
            }

        #region Windows Form Designer generated code

        private void InitializeComponent ()
            {
            this.components = new System.ComponentModel.Container ();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (UsersManagerForm));
            this.pictureBox2 = new System.Windows.Forms.PictureBox ();
            this.renameRadioButton = new System.Windows.Forms.RadioButton ();
            this.changePwRadioButton = new System.Windows.Forms.RadioButton ();
            this.label1 = new System.Windows.Forms.Label ();
            this.nameTextBox = new System.Windows.Forms.TextBox ();
            this.pwTextBox = new System.Windows.Forms.TextBox ();
            this.userComboBox = new System.Windows.Forms.ComboBox ();
            this.doItButton = new System.Windows.Forms.Button ();
            this.button1 = new System.Windows.Forms.Button ();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider (this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox ();
            this.groupBox2 = new System.Windows.Forms.GroupBox ();
            this.label10 = new System.Windows.Forms.Label ();
            this.label4 = new System.Windows.Forms.Label ();
            this.groupBox3 = new System.Windows.Forms.GroupBox ();
            this.label6 = new System.Windows.Forms.Label ();
            this.label2 = new System.Windows.Forms.Label ();
            this.label3 = new System.Windows.Forms.Label ();
            this.groupBox1 = new System.Windows.Forms.GroupBox ();
            this.checkBox1 = new System.Windows.Forms.CheckBox ();
            this.label5 = new System.Windows.Forms.Label ();
            this.pwTextBox2 = new System.Windows.Forms.TextBox ();
            this.tabControl1 = new System.Windows.Forms.TabControl ();
            this.doctorsTabPage = new System.Windows.Forms.TabPage ();
            this.groupBox7 = new System.Windows.Forms.GroupBox ();
            this.docAutoUserLabel2 = new System.Windows.Forms.Label ();
            this.docAutoUserLabel1 = new System.Windows.Forms.Label ();
            this.docPwTextBox3 = new System.Windows.Forms.TextBox ();
            this.label15 = new System.Windows.Forms.Label ();
            this.docPwCheckBox = new System.Windows.Forms.CheckBox ();
            this.docPwTextBox1 = new System.Windows.Forms.TextBox ();
            this.label13 = new System.Windows.Forms.Label ();
            this.groupBox4 = new System.Windows.Forms.GroupBox ();
            this.label8 = new System.Windows.Forms.Label ();
            this.disableCheckBox = new System.Windows.Forms.CheckBox ();
            this.docAutoUserCheckBox = new System.Windows.Forms.CheckBox ();
            this.editDoctorButton = new System.Windows.Forms.Button ();
            this.doctorDetailsListView = new System.Windows.Forms.ListView ();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader ();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader ();
            this.pictureBox3 = new System.Windows.Forms.PictureBox ();
            this.docComboBox = new System.Windows.Forms.ComboBox ();
            this.usersTabPage = new System.Windows.Forms.TabPage ();
            this.permissionsGroupBox = new System.Windows.Forms.GroupBox ();
            this.permissionsCheckedListBox = new System.Windows.Forms.CheckedListBox ();
            this.passwordGroupBox = new System.Windows.Forms.GroupBox ();
            this.panel1 = new System.Windows.Forms.Panel ();
            this.groupBox5 = new System.Windows.Forms.GroupBox ();
            this.label7 = new System.Windows.Forms.Label ();
            this.permissionsRadioButton = new System.Windows.Forms.RadioButton ();
            this.imageList1 = new System.Windows.Forms.ImageList (this.components);
            this.doctorsRadioButton = new System.Windows.Forms.RadioButton ();
            this.usersRadioButton = new System.Windows.Forms.RadioButton ();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip ();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton ();
            this.exportDoctorsAndUsersListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.importDoctorsAndUsersListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.panel2 = new System.Windows.Forms.Panel ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBox2 ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.errorProvider1 ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBox1 ) ).BeginInit ();
            this.groupBox2.SuspendLayout ();
            this.groupBox3.SuspendLayout ();
            this.groupBox1.SuspendLayout ();
            this.tabControl1.SuspendLayout ();
            this.doctorsTabPage.SuspendLayout ();
            this.groupBox7.SuspendLayout ();
            this.groupBox4.SuspendLayout ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBox3 ) ).BeginInit ();
            this.usersTabPage.SuspendLayout ();
            this.permissionsGroupBox.SuspendLayout ();
            this.passwordGroupBox.SuspendLayout ();
            this.panel1.SuspendLayout ();
            this.groupBox5.SuspendLayout ();
            this.toolStrip1.SuspendLayout ();
            this.panel2.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // pictureBox2
            // 
            resources.ApplyResources (this.pictureBox2, "pictureBox2");
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.errorProvider1.SetError (this.pictureBox2, resources.GetString ("pictureBox2.Error"));
            this.errorProvider1.SetIconAlignment (this.pictureBox2, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("pictureBox2.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.pictureBox2, ( ( int ) ( resources.GetObject ("pictureBox2.IconPadding") ) ));
            this.pictureBox2.Image = global::DatabaseManager.Properties.Resources.do2011;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // renameRadioButton
            // 
            resources.ApplyResources (this.renameRadioButton, "renameRadioButton");
            this.errorProvider1.SetError (this.renameRadioButton, resources.GetString ("renameRadioButton.Error"));
            this.errorProvider1.SetIconAlignment (this.renameRadioButton, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("renameRadioButton.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.renameRadioButton, ( ( int ) ( resources.GetObject ("renameRadioButton.IconPadding") ) ));
            this.renameRadioButton.Image = global::DatabaseManager.Properties.Resources.user1_information;
            this.renameRadioButton.Name = "renameRadioButton";
            this.renameRadioButton.UseVisualStyleBackColor = true;
            this.renameRadioButton.CheckedChanged += new System.EventHandler (this.renameRadioButton_CheckedChanged);
            // 
            // changePwRadioButton
            // 
            resources.ApplyResources (this.changePwRadioButton, "changePwRadioButton");
            this.changePwRadioButton.Checked = true;
            this.errorProvider1.SetError (this.changePwRadioButton, resources.GetString ("changePwRadioButton.Error"));
            this.errorProvider1.SetIconAlignment (this.changePwRadioButton, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("changePwRadioButton.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.changePwRadioButton, ( ( int ) ( resources.GetObject ("changePwRadioButton.IconPadding") ) ));
            this.changePwRadioButton.Image = global::DatabaseManager.Properties.Resources.user1_lock;
            this.changePwRadioButton.Name = "changePwRadioButton";
            this.changePwRadioButton.TabStop = true;
            this.changePwRadioButton.UseVisualStyleBackColor = true;
            this.changePwRadioButton.CheckedChanged += new System.EventHandler (this.changePwRadioButton_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources (this.label1, "label1");
            this.errorProvider1.SetError (this.label1, resources.GetString ("label1.Error"));
            this.errorProvider1.SetIconAlignment (this.label1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label1, ( ( int ) ( resources.GetObject ("label1.IconPadding") ) ));
            this.label1.Name = "label1";
            // 
            // nameTextBox
            // 
            resources.ApplyResources (this.nameTextBox, "nameTextBox");
            this.errorProvider1.SetError (this.nameTextBox, resources.GetString ("nameTextBox.Error"));
            this.errorProvider1.SetIconAlignment (this.nameTextBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("nameTextBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.nameTextBox, ( ( int ) ( resources.GetObject ("nameTextBox.IconPadding") ) ));
            this.nameTextBox.Name = "nameTextBox";
            // 
            // pwTextBox
            // 
            resources.ApplyResources (this.pwTextBox, "pwTextBox");
            this.errorProvider1.SetError (this.pwTextBox, resources.GetString ("pwTextBox.Error"));
            this.errorProvider1.SetIconAlignment (this.pwTextBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("pwTextBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.pwTextBox, ( ( int ) ( resources.GetObject ("pwTextBox.IconPadding") ) ));
            this.pwTextBox.Name = "pwTextBox";
            this.pwTextBox.UseSystemPasswordChar = true;
            // 
            // userComboBox
            // 
            resources.ApplyResources (this.userComboBox, "userComboBox");
            this.userComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError (this.userComboBox, resources.GetString ("userComboBox.Error"));
            this.userComboBox.FormattingEnabled = true;
            this.errorProvider1.SetIconAlignment (this.userComboBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("userComboBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.userComboBox, ( ( int ) ( resources.GetObject ("userComboBox.IconPadding") ) ));
            this.userComboBox.Name = "userComboBox";
            this.userComboBox.Sorted = true;
            this.userComboBox.SelectedIndexChanged += new System.EventHandler (this.userComboBox_SelectedIndexChanged);
            // 
            // doItButton
            // 
            resources.ApplyResources (this.doItButton, "doItButton");
            this.errorProvider1.SetError (this.doItButton, resources.GetString ("doItButton.Error"));
            this.errorProvider1.SetIconAlignment (this.doItButton, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("doItButton.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.doItButton, ( ( int ) ( resources.GetObject ("doItButton.IconPadding") ) ));
            this.doItButton.Name = "doItButton";
            this.doItButton.UseVisualStyleBackColor = true;
            this.doItButton.Click += new System.EventHandler (this.doItButton_Click);
            // 
            // button1
            // 
            resources.ApplyResources (this.button1, "button1");
            this.errorProvider1.SetError (this.button1, resources.GetString ("button1.Error"));
            this.errorProvider1.SetIconAlignment (this.button1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("button1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.button1, ( ( int ) ( resources.GetObject ("button1.IconPadding") ) ));
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler (this.button1_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources (this.errorProvider1, "errorProvider1");
            // 
            // pictureBox1
            // 
            resources.ApplyResources (this.pictureBox1, "pictureBox1");
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.errorProvider1.SetError (this.pictureBox1, resources.GetString ("pictureBox1.Error"));
            this.errorProvider1.SetIconAlignment (this.pictureBox1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("pictureBox1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.pictureBox1, ( ( int ) ( resources.GetObject ("pictureBox1.IconPadding") ) ));
            this.pictureBox1.Image = global::DatabaseManager.Properties.Resources.server_lock1;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // groupBox2
            // 
            resources.ApplyResources (this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add (this.label10);
            this.groupBox2.Controls.Add (this.label4);
            this.errorProvider1.SetError (this.groupBox2, resources.GetString ("groupBox2.Error"));
            this.errorProvider1.SetIconAlignment (this.groupBox2, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("groupBox2.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.groupBox2, ( ( int ) ( resources.GetObject ("groupBox2.IconPadding") ) ));
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources (this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.errorProvider1.SetError (this.label10, resources.GetString ("label10.Error"));
            this.label10.ForeColor = System.Drawing.Color.DarkRed;
            this.errorProvider1.SetIconAlignment (this.label10, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label10.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label10, ( ( int ) ( resources.GetObject ("label10.IconPadding") ) ));
            this.label10.Name = "label10";
            // 
            // label4
            // 
            resources.ApplyResources (this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.errorProvider1.SetError (this.label4, resources.GetString ("label4.Error"));
            this.errorProvider1.SetIconAlignment (this.label4, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label4.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label4, ( ( int ) ( resources.GetObject ("label4.IconPadding") ) ));
            this.label4.Name = "label4";
            // 
            // groupBox3
            // 
            resources.ApplyResources (this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add (this.label6);
            this.errorProvider1.SetError (this.groupBox3, resources.GetString ("groupBox3.Error"));
            this.errorProvider1.SetIconAlignment (this.groupBox3, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("groupBox3.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.groupBox3, ( ( int ) ( resources.GetObject ("groupBox3.IconPadding") ) ));
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources (this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.errorProvider1.SetError (this.label6, resources.GetString ("label6.Error"));
            this.errorProvider1.SetIconAlignment (this.label6, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label6.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label6, ( ( int ) ( resources.GetObject ("label6.IconPadding") ) ));
            this.label6.Name = "label6";
            // 
            // label2
            // 
            resources.ApplyResources (this.label2, "label2");
            this.errorProvider1.SetError (this.label2, resources.GetString ("label2.Error"));
            this.errorProvider1.SetIconAlignment (this.label2, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label2.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label2, ( ( int ) ( resources.GetObject ("label2.IconPadding") ) ));
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources (this.label3, "label3");
            this.errorProvider1.SetError (this.label3, resources.GetString ("label3.Error"));
            this.errorProvider1.SetIconAlignment (this.label3, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label3.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label3, ( ( int ) ( resources.GetObject ("label3.IconPadding") ) ));
            this.label3.Name = "label3";
            // 
            // groupBox1
            // 
            resources.ApplyResources (this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add (this.label1);
            this.groupBox1.Controls.Add (this.userComboBox);
            this.errorProvider1.SetError (this.groupBox1, resources.GetString ("groupBox1.Error"));
            this.errorProvider1.SetIconAlignment (this.groupBox1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("groupBox1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.groupBox1, ( ( int ) ( resources.GetObject ("groupBox1.IconPadding") ) ));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBox1
            // 
            resources.ApplyResources (this.checkBox1, "checkBox1");
            this.errorProvider1.SetError (this.checkBox1, resources.GetString ("checkBox1.Error"));
            this.errorProvider1.SetIconAlignment (this.checkBox1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("checkBox1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.checkBox1, ( ( int ) ( resources.GetObject ("checkBox1.IconPadding") ) ));
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler (this.checkBox1_CheckedChanged);
            // 
            // label5
            // 
            resources.ApplyResources (this.label5, "label5");
            this.errorProvider1.SetError (this.label5, resources.GetString ("label5.Error"));
            this.errorProvider1.SetIconAlignment (this.label5, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label5.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label5, ( ( int ) ( resources.GetObject ("label5.IconPadding") ) ));
            this.label5.Name = "label5";
            // 
            // pwTextBox2
            // 
            resources.ApplyResources (this.pwTextBox2, "pwTextBox2");
            this.errorProvider1.SetError (this.pwTextBox2, resources.GetString ("pwTextBox2.Error"));
            this.errorProvider1.SetIconAlignment (this.pwTextBox2, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("pwTextBox2.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.pwTextBox2, ( ( int ) ( resources.GetObject ("pwTextBox2.IconPadding") ) ));
            this.pwTextBox2.Name = "pwTextBox2";
            this.pwTextBox2.UseSystemPasswordChar = true;
            // 
            // tabControl1
            // 
            resources.ApplyResources (this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add (this.doctorsTabPage);
            this.tabControl1.Controls.Add (this.usersTabPage);
            this.errorProvider1.SetError (this.tabControl1, resources.GetString ("tabControl1.Error"));
            this.errorProvider1.SetIconAlignment (this.tabControl1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("tabControl1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.tabControl1, ( ( int ) ( resources.GetObject ("tabControl1.IconPadding") ) ));
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler (this.tabControl1_SelectedIndexChanged);
            // 
            // doctorsTabPage
            // 
            resources.ApplyResources (this.doctorsTabPage, "doctorsTabPage");
            this.doctorsTabPage.Controls.Add (this.groupBox7);
            this.doctorsTabPage.Controls.Add (this.groupBox4);
            // Mono's ErrorProvider cannot put its icon window in a TabControl: the tab pages get no (empty) error.
            this.doctorsTabPage.Name = "doctorsTabPage";
            this.doctorsTabPage.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            resources.ApplyResources (this.groupBox7, "groupBox7");
            this.groupBox7.Controls.Add (this.docAutoUserLabel2);
            this.groupBox7.Controls.Add (this.docAutoUserLabel1);
            this.groupBox7.Controls.Add (this.docPwTextBox3);
            this.groupBox7.Controls.Add (this.label15);
            this.groupBox7.Controls.Add (this.docPwCheckBox);
            this.groupBox7.Controls.Add (this.docPwTextBox1);
            this.groupBox7.Controls.Add (this.label13);
            this.errorProvider1.SetError (this.groupBox7, resources.GetString ("groupBox7.Error"));
            this.errorProvider1.SetIconAlignment (this.groupBox7, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("groupBox7.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.groupBox7, ( ( int ) ( resources.GetObject ("groupBox7.IconPadding") ) ));
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // docAutoUserLabel2
            // 
            resources.ApplyResources (this.docAutoUserLabel2, "docAutoUserLabel2");
            this.docAutoUserLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.errorProvider1.SetError (this.docAutoUserLabel2, resources.GetString ("docAutoUserLabel2.Error"));
            this.errorProvider1.SetIconAlignment (this.docAutoUserLabel2, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("docAutoUserLabel2.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.docAutoUserLabel2, ( ( int ) ( resources.GetObject ("docAutoUserLabel2.IconPadding") ) ));
            this.docAutoUserLabel2.Name = "docAutoUserLabel2";
            // 
            // docAutoUserLabel1
            // 
            resources.ApplyResources (this.docAutoUserLabel1, "docAutoUserLabel1");
            this.docAutoUserLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.errorProvider1.SetError (this.docAutoUserLabel1, resources.GetString ("docAutoUserLabel1.Error"));
            this.errorProvider1.SetIconAlignment (this.docAutoUserLabel1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("docAutoUserLabel1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.docAutoUserLabel1, ( ( int ) ( resources.GetObject ("docAutoUserLabel1.IconPadding") ) ));
            this.docAutoUserLabel1.Name = "docAutoUserLabel1";
            // 
            // docPwTextBox3
            // 
            resources.ApplyResources (this.docPwTextBox3, "docPwTextBox3");
            this.errorProvider1.SetError (this.docPwTextBox3, resources.GetString ("docPwTextBox3.Error"));
            this.errorProvider1.SetIconAlignment (this.docPwTextBox3, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("docPwTextBox3.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.docPwTextBox3, ( ( int ) ( resources.GetObject ("docPwTextBox3.IconPadding") ) ));
            this.docPwTextBox3.Name = "docPwTextBox3";
            this.docPwTextBox3.UseSystemPasswordChar = true;
            // 
            // label15
            // 
            resources.ApplyResources (this.label15, "label15");
            this.errorProvider1.SetError (this.label15, resources.GetString ("label15.Error"));
            this.errorProvider1.SetIconAlignment (this.label15, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label15.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label15, ( ( int ) ( resources.GetObject ("label15.IconPadding") ) ));
            this.label15.Name = "label15";
            // 
            // docPwCheckBox
            // 
            resources.ApplyResources (this.docPwCheckBox, "docPwCheckBox");
            this.errorProvider1.SetError (this.docPwCheckBox, resources.GetString ("docPwCheckBox.Error"));
            this.errorProvider1.SetIconAlignment (this.docPwCheckBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("docPwCheckBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.docPwCheckBox, ( ( int ) ( resources.GetObject ("docPwCheckBox.IconPadding") ) ));
            this.docPwCheckBox.Name = "docPwCheckBox";
            this.docPwCheckBox.UseVisualStyleBackColor = true;
            this.docPwCheckBox.CheckedChanged += new System.EventHandler (this.docPwCheckBox_CheckedChanged);
            // 
            // docPwTextBox1
            // 
            resources.ApplyResources (this.docPwTextBox1, "docPwTextBox1");
            this.errorProvider1.SetError (this.docPwTextBox1, resources.GetString ("docPwTextBox1.Error"));
            this.errorProvider1.SetIconAlignment (this.docPwTextBox1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("docPwTextBox1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.docPwTextBox1, ( ( int ) ( resources.GetObject ("docPwTextBox1.IconPadding") ) ));
            this.docPwTextBox1.Name = "docPwTextBox1";
            this.docPwTextBox1.UseSystemPasswordChar = true;
            // 
            // label13
            // 
            resources.ApplyResources (this.label13, "label13");
            this.errorProvider1.SetError (this.label13, resources.GetString ("label13.Error"));
            this.errorProvider1.SetIconAlignment (this.label13, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label13.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label13, ( ( int ) ( resources.GetObject ("label13.IconPadding") ) ));
            this.label13.Name = "label13";
            // 
            // groupBox4
            // 
            resources.ApplyResources (this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add (this.label8);
            this.groupBox4.Controls.Add (this.disableCheckBox);
            this.groupBox4.Controls.Add (this.docAutoUserCheckBox);
            this.groupBox4.Controls.Add (this.editDoctorButton);
            this.groupBox4.Controls.Add (this.doctorDetailsListView);
            this.groupBox4.Controls.Add (this.pictureBox3);
            this.groupBox4.Controls.Add (this.docComboBox);
            this.errorProvider1.SetError (this.groupBox4, resources.GetString ("groupBox4.Error"));
            this.errorProvider1.SetIconAlignment (this.groupBox4, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("groupBox4.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.groupBox4, ( ( int ) ( resources.GetObject ("groupBox4.IconPadding") ) ));
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // label8
            // 
            resources.ApplyResources (this.label8, "label8");
            this.errorProvider1.SetError (this.label8, resources.GetString ("label8.Error"));
            this.errorProvider1.SetIconAlignment (this.label8, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label8.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label8, ( ( int ) ( resources.GetObject ("label8.IconPadding") ) ));
            this.label8.Name = "label8";
            // 
            // disableCheckBox
            // 
            resources.ApplyResources (this.disableCheckBox, "disableCheckBox");
            this.errorProvider1.SetError (this.disableCheckBox, resources.GetString ("disableCheckBox.Error"));
            this.errorProvider1.SetIconAlignment (this.disableCheckBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("disableCheckBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.disableCheckBox, ( ( int ) ( resources.GetObject ("disableCheckBox.IconPadding") ) ));
            this.disableCheckBox.Name = "disableCheckBox";
            this.disableCheckBox.UseVisualStyleBackColor = true;
            // 
            // docAutoUserCheckBox
            // 
            resources.ApplyResources (this.docAutoUserCheckBox, "docAutoUserCheckBox");
            this.errorProvider1.SetError (this.docAutoUserCheckBox, resources.GetString ("docAutoUserCheckBox.Error"));
            this.errorProvider1.SetIconAlignment (this.docAutoUserCheckBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("docAutoUserCheckBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.docAutoUserCheckBox, ( ( int ) ( resources.GetObject ("docAutoUserCheckBox.IconPadding") ) ));
            this.docAutoUserCheckBox.Name = "docAutoUserCheckBox";
            this.docAutoUserCheckBox.UseVisualStyleBackColor = true;
            this.docAutoUserCheckBox.CheckedChanged += new System.EventHandler (this.docAutoUserCheckBox_CheckedChanged);
            // 
            // editDoctorButton
            // 
            resources.ApplyResources (this.editDoctorButton, "editDoctorButton");
            this.errorProvider1.SetError (this.editDoctorButton, resources.GetString ("editDoctorButton.Error"));
            this.errorProvider1.SetIconAlignment (this.editDoctorButton, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("editDoctorButton.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.editDoctorButton, ( ( int ) ( resources.GetObject ("editDoctorButton.IconPadding") ) ));
            this.editDoctorButton.Image = global::DatabaseManager.Properties.Resources.edit;
            this.editDoctorButton.Name = "editDoctorButton";
            this.editDoctorButton.UseVisualStyleBackColor = true;
            this.editDoctorButton.Click += new System.EventHandler (this.editDoctorButton_Click);
            // 
            // doctorDetailsListView
            // 
            resources.ApplyResources (this.doctorDetailsListView, "doctorDetailsListView");
            this.doctorDetailsListView.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.errorProvider1.SetError (this.doctorDetailsListView, resources.GetString ("doctorDetailsListView.Error"));
            this.doctorDetailsListView.GridLines = true;
            this.doctorDetailsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.errorProvider1.SetIconAlignment (this.doctorDetailsListView, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("doctorDetailsListView.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.doctorDetailsListView, ( ( int ) ( resources.GetObject ("doctorDetailsListView.IconPadding") ) ));
            this.doctorDetailsListView.Name = "doctorDetailsListView";
            this.doctorDetailsListView.UseCompatibleStateImageBehavior = false;
            this.doctorDetailsListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources (this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources (this.columnHeader2, "columnHeader2");
            // 
            // pictureBox3
            // 
            resources.ApplyResources (this.pictureBox3, "pictureBox3");
            this.errorProvider1.SetError (this.pictureBox3, resources.GetString ("pictureBox3.Error"));
            this.errorProvider1.SetIconAlignment (this.pictureBox3, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("pictureBox3.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.pictureBox3, ( ( int ) ( resources.GetObject ("pictureBox3.IconPadding") ) ));
            this.pictureBox3.Image = global::DatabaseManager.Properties.Resources.doctor1;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // docComboBox
            // 
            resources.ApplyResources (this.docComboBox, "docComboBox");
            this.docComboBox.DropDownHeight = 260;
            this.docComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError (this.docComboBox, resources.GetString ("docComboBox.Error"));
            this.docComboBox.FormattingEnabled = true;
            this.errorProvider1.SetIconAlignment (this.docComboBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("docComboBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.docComboBox, ( ( int ) ( resources.GetObject ("docComboBox.IconPadding") ) ));
            this.docComboBox.Name = "docComboBox";
            this.docComboBox.SelectedIndexChanged += new System.EventHandler (this.docComboBox_SelectedIndexChanged);
            // 
            // usersTabPage
            // 
            resources.ApplyResources (this.usersTabPage, "usersTabPage");
            this.usersTabPage.Controls.Add (this.permissionsGroupBox);
            this.usersTabPage.Controls.Add (this.passwordGroupBox);
            this.usersTabPage.Controls.Add (this.groupBox1);
            this.usersTabPage.Controls.Add (this.panel1);
            // Mono's ErrorProvider cannot put its icon window in a TabControl: the tab pages get no (empty) error.
            this.usersTabPage.Name = "usersTabPage";
            this.usersTabPage.UseVisualStyleBackColor = true;
            // 
            // permissionsGroupBox
            // 
            resources.ApplyResources (this.permissionsGroupBox, "permissionsGroupBox");
            this.permissionsGroupBox.Controls.Add (this.permissionsCheckedListBox);
            this.errorProvider1.SetError (this.permissionsGroupBox, resources.GetString ("permissionsGroupBox.Error"));
            this.errorProvider1.SetIconAlignment (this.permissionsGroupBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("permissionsGroupBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.permissionsGroupBox, ( ( int ) ( resources.GetObject ("permissionsGroupBox.IconPadding") ) ));
            this.permissionsGroupBox.Name = "permissionsGroupBox";
            this.permissionsGroupBox.TabStop = false;
            // 
            // permissionsCheckedListBox
            // 
            resources.ApplyResources (this.permissionsCheckedListBox, "permissionsCheckedListBox");
            this.permissionsCheckedListBox.CheckOnClick = true;
            this.errorProvider1.SetError (this.permissionsCheckedListBox, resources.GetString ("permissionsCheckedListBox.Error"));
            this.permissionsCheckedListBox.FormattingEnabled = true;
            this.errorProvider1.SetIconAlignment (this.permissionsCheckedListBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("permissionsCheckedListBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.permissionsCheckedListBox, ( ( int ) ( resources.GetObject ("permissionsCheckedListBox.IconPadding") ) ));
            this.permissionsCheckedListBox.Items.AddRange (new object[] {
            resources.GetString ("permissionsCheckedListBox.Items"),
            resources.GetString ("permissionsCheckedListBox.Items1"),
            resources.GetString ("permissionsCheckedListBox.Items2"),
            resources.GetString ("permissionsCheckedListBox.Items3"),
            resources.GetString ("permissionsCheckedListBox.Items4"),
            resources.GetString ("permissionsCheckedListBox.Items5"),
            resources.GetString ("permissionsCheckedListBox.Items6"),
            resources.GetString ("permissionsCheckedListBox.Items7"),
            resources.GetString ("permissionsCheckedListBox.Items8"),
            resources.GetString ("permissionsCheckedListBox.Items9")});
            this.permissionsCheckedListBox.Name = "permissionsCheckedListBox";
            // 
            // passwordGroupBox
            // 
            resources.ApplyResources (this.passwordGroupBox, "passwordGroupBox");
            this.passwordGroupBox.Controls.Add (this.nameTextBox);
            this.passwordGroupBox.Controls.Add (this.label2);
            this.passwordGroupBox.Controls.Add (this.checkBox1);
            this.passwordGroupBox.Controls.Add (this.pwTextBox);
            this.passwordGroupBox.Controls.Add (this.label5);
            this.passwordGroupBox.Controls.Add (this.label3);
            this.passwordGroupBox.Controls.Add (this.pwTextBox2);
            this.errorProvider1.SetError (this.passwordGroupBox, resources.GetString ("passwordGroupBox.Error"));
            this.errorProvider1.SetIconAlignment (this.passwordGroupBox, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("passwordGroupBox.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.passwordGroupBox, ( ( int ) ( resources.GetObject ("passwordGroupBox.IconPadding") ) ));
            this.passwordGroupBox.Name = "passwordGroupBox";
            this.passwordGroupBox.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources (this.panel1, "panel1");
            this.panel1.Controls.Add (this.changePwRadioButton);
            this.panel1.Controls.Add (this.groupBox5);
            this.panel1.Controls.Add (this.renameRadioButton);
            this.panel1.Controls.Add (this.permissionsRadioButton);
            this.panel1.Controls.Add (this.groupBox2);
            this.panel1.Controls.Add (this.groupBox3);
            this.errorProvider1.SetError (this.panel1, resources.GetString ("panel1.Error"));
            this.errorProvider1.SetIconAlignment (this.panel1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("panel1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.panel1, ( ( int ) ( resources.GetObject ("panel1.IconPadding") ) ));
            this.panel1.Name = "panel1";
            // 
            // groupBox5
            // 
            resources.ApplyResources (this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add (this.label7);
            this.errorProvider1.SetError (this.groupBox5, resources.GetString ("groupBox5.Error"));
            this.errorProvider1.SetIconAlignment (this.groupBox5, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("groupBox5.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.groupBox5, ( ( int ) ( resources.GetObject ("groupBox5.IconPadding") ) ));
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources (this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.errorProvider1.SetError (this.label7, resources.GetString ("label7.Error"));
            this.errorProvider1.SetIconAlignment (this.label7, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("label7.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.label7, ( ( int ) ( resources.GetObject ("label7.IconPadding") ) ));
            this.label7.Name = "label7";
            // 
            // permissionsRadioButton
            // 
            resources.ApplyResources (this.permissionsRadioButton, "permissionsRadioButton");
            this.errorProvider1.SetError (this.permissionsRadioButton, resources.GetString ("permissionsRadioButton.Error"));
            this.errorProvider1.SetIconAlignment (this.permissionsRadioButton, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("permissionsRadioButton.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.permissionsRadioButton, ( ( int ) ( resources.GetObject ("permissionsRadioButton.IconPadding") ) ));
            this.permissionsRadioButton.Image = global::DatabaseManager.Properties.Resources.user1_preferences;
            this.permissionsRadioButton.Name = "permissionsRadioButton";
            this.permissionsRadioButton.UseVisualStyleBackColor = true;
            this.permissionsRadioButton.CheckedChanged += new System.EventHandler (this.permissionsRadioButton_CheckedChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ( ( System.Windows.Forms.ImageListStreamer ) ( resources.GetObject ("imageList1.ImageStream") ) );
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName (0, "doctor.png");
            this.imageList1.Images.SetKeyName (1, "user1.png");
            this.imageList1.Images.SetKeyName (2, "cubes.png");
            // 
            // doctorsRadioButton
            // 
            resources.ApplyResources (this.doctorsRadioButton, "doctorsRadioButton");
            this.doctorsRadioButton.Checked = true;
            this.errorProvider1.SetError (this.doctorsRadioButton, resources.GetString ("doctorsRadioButton.Error"));
            this.errorProvider1.SetIconAlignment (this.doctorsRadioButton, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("doctorsRadioButton.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.doctorsRadioButton, ( ( int ) ( resources.GetObject ("doctorsRadioButton.IconPadding") ) ));
            this.doctorsRadioButton.Image = global::DatabaseManager.Properties.Resources.doctor;
            this.doctorsRadioButton.Name = "doctorsRadioButton";
            this.doctorsRadioButton.TabStop = true;
            this.doctorsRadioButton.UseVisualStyleBackColor = true;
            this.doctorsRadioButton.CheckedChanged += new System.EventHandler (this.doctorsRadioButton_CheckedChanged);
            // 
            // usersRadioButton
            // 
            resources.ApplyResources (this.usersRadioButton, "usersRadioButton");
            this.errorProvider1.SetError (this.usersRadioButton, resources.GetString ("usersRadioButton.Error"));
            this.errorProvider1.SetIconAlignment (this.usersRadioButton, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("usersRadioButton.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.usersRadioButton, ( ( int ) ( resources.GetObject ("usersRadioButton.IconPadding") ) ));
            this.usersRadioButton.Image = global::DatabaseManager.Properties.Resources.user1_information;
            this.usersRadioButton.Name = "usersRadioButton";
            this.usersRadioButton.UseVisualStyleBackColor = true;
            this.usersRadioButton.CheckedChanged += new System.EventHandler (this.usersRadioButton_CheckedChanged);
            // 
            // toolStrip1
            // 
            resources.ApplyResources (this.toolStrip1, "toolStrip1");
            this.errorProvider1.SetError (this.toolStrip1, resources.GetString ("toolStrip1.Error"));
            this.errorProvider1.SetIconAlignment (this.toolStrip1, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("toolStrip1.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.toolStrip1, ( ( int ) ( resources.GetObject ("toolStrip1.IconPadding") ) ));
            this.toolStrip1.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            resources.ApplyResources (this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.exportDoctorsAndUsersListToolStripMenuItem,
            this.importDoctorsAndUsersListToolStripMenuItem});
            this.toolStripDropDownButton1.Image = global::DatabaseManager.Properties.Resources.toolbox;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // exportDoctorsAndUsersListToolStripMenuItem
            // 
            resources.ApplyResources (this.exportDoctorsAndUsersListToolStripMenuItem, "exportDoctorsAndUsersListToolStripMenuItem");
            this.exportDoctorsAndUsersListToolStripMenuItem.Name = "exportDoctorsAndUsersListToolStripMenuItem";
            this.exportDoctorsAndUsersListToolStripMenuItem.Click += new System.EventHandler (this.exportDoctorsAndUsersListToolStripMenuItem_Click);
            // 
            // importDoctorsAndUsersListToolStripMenuItem
            // 
            resources.ApplyResources (this.importDoctorsAndUsersListToolStripMenuItem, "importDoctorsAndUsersListToolStripMenuItem");
            this.importDoctorsAndUsersListToolStripMenuItem.Name = "importDoctorsAndUsersListToolStripMenuItem";
            this.importDoctorsAndUsersListToolStripMenuItem.Click += new System.EventHandler (this.importDoctorsAndUsersListToolStripMenuItem_Click);
            // 
            // panel2
            // 
            resources.ApplyResources (this.panel2, "panel2");
            this.panel2.Controls.Add (this.toolStrip1);
            this.errorProvider1.SetError (this.panel2, resources.GetString ("panel2.Error"));
            this.errorProvider1.SetIconAlignment (this.panel2, ( ( System.Windows.Forms.ErrorIconAlignment ) ( resources.GetObject ("panel2.IconAlignment") ) ));
            this.errorProvider1.SetIconPadding (this.panel2, ( ( int ) ( resources.GetObject ("panel2.IconPadding") ) ));
            this.panel2.Name = "panel2";
            // 
            // UsersManagerForm
            // 
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.panel2);
            this.Controls.Add (this.doctorsRadioButton);
            this.Controls.Add (this.usersRadioButton);
            this.Controls.Add (this.tabControl1);
            this.Controls.Add (this.pictureBox1);
            this.Controls.Add (this.button1);
            this.Controls.Add (this.pictureBox2);
            this.Controls.Add (this.doItButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "UsersManagerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler (this.UsersManagerForm_FormClosing);
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBox2 ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.errorProvider1 ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBox1 ) ).EndInit ();
            this.groupBox2.ResumeLayout (false);
            this.groupBox2.PerformLayout ();
            this.groupBox3.ResumeLayout (false);
            this.groupBox1.ResumeLayout (false);
            this.groupBox1.PerformLayout ();
            this.tabControl1.ResumeLayout (false);
            this.doctorsTabPage.ResumeLayout (false);
            this.groupBox7.ResumeLayout (false);
            this.groupBox7.PerformLayout ();
            this.groupBox4.ResumeLayout (false);
            this.groupBox4.PerformLayout ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBox3 ) ).EndInit ();
            this.usersTabPage.ResumeLayout (false);
            this.permissionsGroupBox.ResumeLayout (false);
            this.passwordGroupBox.ResumeLayout (false);
            this.passwordGroupBox.PerformLayout ();
            this.panel1.ResumeLayout (false);
            this.groupBox5.ResumeLayout (false);
            this.toolStrip1.ResumeLayout (false);
            this.toolStrip1.PerformLayout ();
            this.panel2.ResumeLayout (false);
            this.ResumeLayout (false);

            }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox pwTextBox;
        private System.Windows.Forms.ComboBox userComboBox;
        private System.Windows.Forms.Button doItButton;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton renameRadioButton;
        private System.Windows.Forms.RadioButton changePwRadioButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox pwTextBox2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage doctorsTabPage;
        private System.Windows.Forms.TabPage usersTabPage;
        private System.Windows.Forms.RadioButton doctorsRadioButton;
        private System.Windows.Forms.RadioButton usersRadioButton;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton permissionsRadioButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox permissionsGroupBox;
        private System.Windows.Forms.GroupBox passwordGroupBox;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ComboBox docComboBox;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.CheckBox docAutoUserCheckBox;
        private System.Windows.Forms.TextBox docPwTextBox3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.CheckBox docPwCheckBox;
        private System.Windows.Forms.TextBox docPwTextBox1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label docAutoUserLabel1;
        private System.Windows.Forms.Label docAutoUserLabel2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.CheckBox disableCheckBox;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem exportDoctorsAndUsersListToolStripMenuItem;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripMenuItem importDoctorsAndUsersListToolStripMenuItem;
        private System.Windows.Forms.ListView doctorDetailsListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button editDoctorButton;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckedListBox permissionsCheckedListBox;
        private System.Windows.Forms.Label label10;
        }
    }
