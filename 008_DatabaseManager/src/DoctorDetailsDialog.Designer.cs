namespace DatabaseManager
{
    partial class DoctorDetailsDialog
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.titleTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.surnameTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.professionTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.femaleCheckBox = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.birthDatePicker = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.birthPlaceTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.streetTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.postalCodeTextBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cityTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.provinceTextBox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.phoneTextBox = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.mobileTextBox = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.taxID1TextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.taxID2TextBox = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.typeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.colourButton = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.notesTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 20);
            this.label1.Text = "Titolo";
            // 
            // titleTextBox
            // 
            this.titleTextBox.Location = new System.Drawing.Point(128, 12);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new System.Drawing.Size(240, 20);
            this.titleTextBox.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 20);
            this.label2.Text = "Cognome";
            // 
            // surnameTextBox
            // 
            this.surnameTextBox.Location = new System.Drawing.Point(128, 38);
            this.surnameTextBox.Name = "surnameTextBox";
            this.surnameTextBox.Size = new System.Drawing.Size(240, 20);
            this.surnameTextBox.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 20);
            this.label3.Text = "Nome";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(128, 64);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(240, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 20);
            this.label4.Text = "Professione";
            // 
            // professionTextBox
            // 
            this.professionTextBox.Location = new System.Drawing.Point(128, 90);
            this.professionTextBox.Name = "professionTextBox";
            this.professionTextBox.Size = new System.Drawing.Size(240, 20);
            this.professionTextBox.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 20);
            this.label5.Text = "Sesso";
            // 
            // femaleCheckBox
            // 
            this.femaleCheckBox.Location = new System.Drawing.Point(128, 116);
            this.femaleCheckBox.Name = "femaleCheckBox";
            this.femaleCheckBox.Size = new System.Drawing.Size(240, 20);
            this.femaleCheckBox.TabIndex = 4;
            this.femaleCheckBox.Text = "F";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 145);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 20);
            this.label6.Text = "Data di Nascita";
            // 
            // birthDatePicker
            // 
            this.birthDatePicker.Location = new System.Drawing.Point(128, 142);
            this.birthDatePicker.Name = "birthDatePicker";
            this.birthDatePicker.Size = new System.Drawing.Size(240, 20);
            this.birthDatePicker.TabIndex = 5;
            this.birthDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 171);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(110, 20);
            this.label7.Text = "Luogo di Nascita";
            // 
            // birthPlaceTextBox
            // 
            this.birthPlaceTextBox.Location = new System.Drawing.Point(128, 168);
            this.birthPlaceTextBox.Name = "birthPlaceTextBox";
            this.birthPlaceTextBox.Size = new System.Drawing.Size(240, 20);
            this.birthPlaceTextBox.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 197);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 20);
            this.label8.Text = "Indirizzo";
            // 
            // streetTextBox
            // 
            this.streetTextBox.Location = new System.Drawing.Point(128, 194);
            this.streetTextBox.Name = "streetTextBox";
            this.streetTextBox.Size = new System.Drawing.Size(240, 20);
            this.streetTextBox.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 223);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(110, 20);
            this.label9.Text = "CAP";
            // 
            // postalCodeTextBox
            // 
            this.postalCodeTextBox.Location = new System.Drawing.Point(128, 220);
            this.postalCodeTextBox.Name = "postalCodeTextBox";
            this.postalCodeTextBox.Size = new System.Drawing.Size(240, 20);
            this.postalCodeTextBox.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(12, 249);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(110, 20);
            this.label10.Text = "Città";
            // 
            // cityTextBox
            // 
            this.cityTextBox.Location = new System.Drawing.Point(128, 246);
            this.cityTextBox.Name = "cityTextBox";
            this.cityTextBox.Size = new System.Drawing.Size(240, 20);
            this.cityTextBox.TabIndex = 9;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(12, 275);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(110, 20);
            this.label11.Text = "Provincia";
            // 
            // provinceTextBox
            // 
            this.provinceTextBox.Location = new System.Drawing.Point(128, 272);
            this.provinceTextBox.Name = "provinceTextBox";
            this.provinceTextBox.Size = new System.Drawing.Size(240, 20);
            this.provinceTextBox.TabIndex = 10;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(12, 301);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(110, 20);
            this.label12.Text = "Telefono";
            // 
            // phoneTextBox
            // 
            this.phoneTextBox.Location = new System.Drawing.Point(128, 298);
            this.phoneTextBox.Name = "phoneTextBox";
            this.phoneTextBox.Size = new System.Drawing.Size(240, 20);
            this.phoneTextBox.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(12, 327);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(110, 20);
            this.label13.Text = "Cellulare";
            // 
            // mobileTextBox
            // 
            this.mobileTextBox.Location = new System.Drawing.Point(128, 324);
            this.mobileTextBox.Name = "mobileTextBox";
            this.mobileTextBox.Size = new System.Drawing.Size(240, 20);
            this.mobileTextBox.TabIndex = 12;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(12, 353);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(110, 20);
            this.label14.Text = "Email";
            // 
            // emailTextBox
            // 
            this.emailTextBox.Location = new System.Drawing.Point(128, 350);
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new System.Drawing.Size(240, 20);
            this.emailTextBox.TabIndex = 13;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(12, 379);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(110, 20);
            this.label15.Text = "Codice Fiscale";
            // 
            // taxID1TextBox
            // 
            this.taxID1TextBox.Location = new System.Drawing.Point(128, 376);
            this.taxID1TextBox.Name = "taxID1TextBox";
            this.taxID1TextBox.Size = new System.Drawing.Size(240, 20);
            this.taxID1TextBox.TabIndex = 14;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(12, 405);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(110, 20);
            this.label16.Text = "Partita IVA";
            // 
            // taxID2TextBox
            // 
            this.taxID2TextBox.Location = new System.Drawing.Point(128, 402);
            this.taxID2TextBox.Name = "taxID2TextBox";
            this.taxID2TextBox.Size = new System.Drawing.Size(240, 20);
            this.taxID2TextBox.TabIndex = 15;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(12, 431);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(110, 20);
            this.label17.Text = "Tipo";
            // 
            // typeUpDown
            // 
            this.typeUpDown.Location = new System.Drawing.Point(128, 428);
            this.typeUpDown.Name = "typeUpDown";
            this.typeUpDown.Size = new System.Drawing.Size(240, 20);
            this.typeUpDown.TabIndex = 16;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(12, 457);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(110, 20);
            this.label18.Text = "Colore";
            // 
            // colourButton
            // 
            this.colourButton.Location = new System.Drawing.Point(128, 454);
            this.colourButton.Name = "colourButton";
            this.colourButton.Size = new System.Drawing.Size(240, 20);
            this.colourButton.TabIndex = 17;
            this.colourButton.Click += new System.EventHandler(this.colourButton_Click);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(12, 483);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(110, 20);
            this.label19.Text = "Note";
            // 
            // notesTextBox
            // 
            this.notesTextBox.Location = new System.Drawing.Point(128, 480);
            this.notesTextBox.Name = "notesTextBox";
            this.notesTextBox.Size = new System.Drawing.Size(240, 60);
            this.notesTextBox.TabIndex = 18;
            this.notesTextBox.Multiline = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(212, 552);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.TabIndex = 30;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(293, 552);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.TabIndex = 31;
            this.cancelButton.Text = "Annulla";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DoctorDetailsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(392, 589);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.titleTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.surnameTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.professionTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.femaleCheckBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.birthDatePicker);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.birthPlaceTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.streetTextBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.postalCodeTextBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cityTextBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.provinceTextBox);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.phoneTextBox);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.mobileTextBox);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.taxID1TextBox);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.taxID2TextBox);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.typeUpDown);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.colourButton);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.notesTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoctorDetailsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dati del medico";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox titleTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox surnameTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox professionTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox femaleCheckBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker birthDatePicker;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox birthPlaceTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox streetTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox postalCodeTextBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox cityTextBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox provinceTextBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox phoneTextBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox mobileTextBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox emailTextBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox taxID1TextBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox taxID2TextBox;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown typeUpDown;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button colourButton;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox notesTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
