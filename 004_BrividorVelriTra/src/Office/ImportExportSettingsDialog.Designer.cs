namespace Brividor.VelriTra.Office
{
    partial class ImportExportSettingsDialog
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
            this.columnsLabel = new System.Windows.Forms.Label();
            this.columnsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.firstRowIsHeaderCheckBox = new System.Windows.Forms.CheckBox();
            this.convertToUppercaseCheckBox = new System.Windows.Forms.CheckBox();
            this.excelRadioButton = new System.Windows.Forms.RadioButton();
            this.csvRadioButton = new System.Windows.Forms.RadioButton();
            this.separatorLabel = new System.Windows.Forms.Label();
            this.separatorTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // columnsLabel
            // 
            this.columnsLabel.AutoSize = true;
            this.columnsLabel.Location = new System.Drawing.Point(12, 9);
            this.columnsLabel.Name = "columnsLabel";
            this.columnsLabel.Text = "Columns to export:";
            // 
            // columnsCheckedListBox
            // 
            this.columnsCheckedListBox.CheckOnClick = true;
            this.columnsCheckedListBox.Location = new System.Drawing.Point(12, 27);
            this.columnsCheckedListBox.Name = "columnsCheckedListBox";
            this.columnsCheckedListBox.Size = new System.Drawing.Size(200, 184);
            this.columnsCheckedListBox.TabIndex = 0;
            // 
            // firstRowIsHeaderCheckBox
            // 
            this.firstRowIsHeaderCheckBox.AutoSize = true;
            this.firstRowIsHeaderCheckBox.Location = new System.Drawing.Point(228, 27);
            this.firstRowIsHeaderCheckBox.Name = "firstRowIsHeaderCheckBox";
            this.firstRowIsHeaderCheckBox.TabIndex = 1;
            this.firstRowIsHeaderCheckBox.Text = "First row with column names";
            // 
            // convertToUppercaseCheckBox
            // 
            this.convertToUppercaseCheckBox.AutoSize = true;
            this.convertToUppercaseCheckBox.Location = new System.Drawing.Point(228, 53);
            this.convertToUppercaseCheckBox.Name = "convertToUppercaseCheckBox";
            this.convertToUppercaseCheckBox.TabIndex = 2;
            this.convertToUppercaseCheckBox.Text = "Convert text to upper case";
            // 
            // excelRadioButton
            // 
            this.excelRadioButton.AutoSize = true;
            this.excelRadioButton.Location = new System.Drawing.Point(228, 91);
            this.excelRadioButton.Name = "excelRadioButton";
            this.excelRadioButton.TabIndex = 3;
            this.excelRadioButton.Text = "Microsoft Excel";
            // 
            // csvRadioButton
            // 
            this.csvRadioButton.AutoSize = true;
            this.csvRadioButton.Location = new System.Drawing.Point(228, 117);
            this.csvRadioButton.Name = "csvRadioButton";
            this.csvRadioButton.TabIndex = 4;
            this.csvRadioButton.Text = "CSV file";
            // 
            // separatorLabel
            // 
            this.separatorLabel.AutoSize = true;
            this.separatorLabel.Location = new System.Drawing.Point(246, 145);
            this.separatorLabel.Name = "separatorLabel";
            this.separatorLabel.Text = "Separator:";
            // 
            // separatorTextBox
            // 
            this.separatorTextBox.Location = new System.Drawing.Point(320, 142);
            this.separatorTextBox.Name = "separatorTextBox";
            this.separatorTextBox.Size = new System.Drawing.Size(40, 20);
            this.separatorTextBox.TabIndex = 5;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(256, 188);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "Export";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(337, 188);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Annulla";
            // 
            // ImportExportSettingsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(424, 223);
            this.Controls.Add(this.columnsLabel);
            this.Controls.Add(this.columnsCheckedListBox);
            this.Controls.Add(this.firstRowIsHeaderCheckBox);
            this.Controls.Add(this.convertToUppercaseCheckBox);
            this.Controls.Add(this.excelRadioButton);
            this.Controls.Add(this.csvRadioButton);
            this.Controls.Add(this.separatorLabel);
            this.Controls.Add(this.separatorTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportExportSettingsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label columnsLabel;
        private System.Windows.Forms.CheckedListBox columnsCheckedListBox;
        private System.Windows.Forms.CheckBox firstRowIsHeaderCheckBox;
        private System.Windows.Forms.CheckBox convertToUppercaseCheckBox;
        private System.Windows.Forms.RadioButton excelRadioButton;
        private System.Windows.Forms.RadioButton csvRadioButton;
        private System.Windows.Forms.Label separatorLabel;
        private System.Windows.Forms.TextBox separatorTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
