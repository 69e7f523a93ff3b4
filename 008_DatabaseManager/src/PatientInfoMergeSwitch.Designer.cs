namespace DatabaseManager
{
    partial class PatientInfoMergeSwitch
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
            this.fieldLabel = new System.Windows.Forms.Label();
            this.firstRadioButton = new System.Windows.Forms.RadioButton();
            this.secondRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // fieldLabel
            // 
            this.fieldLabel.Location = new System.Drawing.Point(2, 4);
            this.fieldLabel.Name = "fieldLabel";
            this.fieldLabel.Size = new System.Drawing.Size(110, 18);
            this.fieldLabel.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont, System.Drawing.FontStyle.Bold);
            // 
            // firstRadioButton
            // 
            this.firstRadioButton.AutoEllipsis = true;
            this.firstRadioButton.Location = new System.Drawing.Point(116, 2);
            this.firstRadioButton.Name = "firstRadioButton";
            this.firstRadioButton.Size = new System.Drawing.Size(150, 22);
            this.firstRadioButton.TabIndex = 0;
            // 
            // secondRadioButton
            // 
            this.secondRadioButton.AutoEllipsis = true;
            this.secondRadioButton.Location = new System.Drawing.Point(270, 2);
            this.secondRadioButton.Name = "secondRadioButton";
            this.secondRadioButton.Size = new System.Drawing.Size(150, 22);
            this.secondRadioButton.TabIndex = 1;
            // 
            // PatientInfoMergeSwitch
            // 
            this.Controls.Add(this.fieldLabel);
            this.Controls.Add(this.firstRadioButton);
            this.Controls.Add(this.secondRadioButton);
            this.Name = "PatientInfoMergeSwitch";
            this.Size = new System.Drawing.Size(424, 26);
            this.Resize += new System.EventHandler(this.PatientInfoMergeSwitch_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label fieldLabel;
        private System.Windows.Forms.RadioButton firstRadioButton;
        private System.Windows.Forms.RadioButton secondRadioButton;
    }
}
