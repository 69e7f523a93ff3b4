namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    partial class ReportToolbar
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
            this.dateRangeDropDownButton1 = new Brividor.ExtendedElleliaControls.Dates.DateRangeDropDownButton();
            this.startLabel = new System.Windows.Forms.Label();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.endLabel = new System.Windows.Forms.Label();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.minLabel = new System.Windows.Forms.Label();
            this.minNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxLabel = new System.Windows.Forms.Label();
            this.maxNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.expandAllCheckBox = new System.Windows.Forms.CheckBox();
            this.refreshButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.minNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // dateRangeDropDownButton1
            // 
            this.dateRangeDropDownButton1.Location = new System.Drawing.Point(3, 3);
            this.dateRangeDropDownButton1.Name = "dateRangeDropDownButton1";
            this.dateRangeDropDownButton1.Size = new System.Drawing.Size(32, 26);
            this.dateRangeDropDownButton1.DateRangeSelected += new Brividor.ExtendedElleliaControls.Dates.DateRangeSelectedHandler(this.dateRangeDropDownButton1_DateRangeSelected);
            // 
            // startLabel
            // 
            this.startLabel.AutoSize = true;
            this.startLabel.Location = new System.Drawing.Point(41, 9);
            this.startLabel.Name = "startLabel";
            this.startLabel.Text = "Dal";
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDateTimePicker.Location = new System.Drawing.Point(70, 6);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(100, 20);
            // 
            // endLabel
            // 
            this.endLabel.AutoSize = true;
            this.endLabel.Location = new System.Drawing.Point(176, 9);
            this.endLabel.Name = "endLabel";
            this.endLabel.Text = "al";
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDateTimePicker.Location = new System.Drawing.Point(198, 6);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.Size = new System.Drawing.Size(100, 20);
            // 
            // minLabel
            // 
            this.minLabel.AutoSize = true;
            this.minLabel.Location = new System.Drawing.Point(308, 9);
            this.minLabel.Name = "minLabel";
            this.minLabel.Text = "Totale min. €";
            // 
            // minNumericUpDown
            // 
            this.minNumericUpDown.DecimalPlaces = 2;
            this.minNumericUpDown.Location = new System.Drawing.Point(385, 6);
            this.minNumericUpDown.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.minNumericUpDown.Name = "minNumericUpDown";
            this.minNumericUpDown.Size = new System.Drawing.Size(80, 20);
            // 
            // maxLabel
            // 
            this.maxLabel.AutoSize = true;
            this.maxLabel.Location = new System.Drawing.Point(471, 9);
            this.maxLabel.Name = "maxLabel";
            this.maxLabel.Text = "max. €";
            // 
            // maxNumericUpDown
            // 
            this.maxNumericUpDown.DecimalPlaces = 2;
            this.maxNumericUpDown.Location = new System.Drawing.Point(515, 6);
            this.maxNumericUpDown.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.maxNumericUpDown.Name = "maxNumericUpDown";
            this.maxNumericUpDown.Size = new System.Drawing.Size(80, 20);
            // 
            // expandAllCheckBox
            // 
            this.expandAllCheckBox.AutoSize = true;
            this.expandAllCheckBox.Location = new System.Drawing.Point(605, 8);
            this.expandAllCheckBox.Name = "expandAllCheckBox";
            this.expandAllCheckBox.Text = "Espandi tutto";
            this.expandAllCheckBox.UseVisualStyleBackColor = true;
            // 
            // refreshButton
            // 
            this.refreshButton.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.refresh;
            this.refreshButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.refreshButton.Location = new System.Drawing.Point(705, 3);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(90, 26);
            this.refreshButton.Text = "Aggiorna";
            this.refreshButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // ReportToolbar
            // 
            this.Controls.Add(this.dateRangeDropDownButton1);
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.startDateTimePicker);
            this.Controls.Add(this.endLabel);
            this.Controls.Add(this.endDateTimePicker);
            this.Controls.Add(this.minLabel);
            this.Controls.Add(this.minNumericUpDown);
            this.Controls.Add(this.maxLabel);
            this.Controls.Add(this.maxNumericUpDown);
            this.Controls.Add(this.expandAllCheckBox);
            this.Controls.Add(this.refreshButton);
            this.Name = "ReportToolbar";
            this.Size = new System.Drawing.Size(800, 32);
            ((System.ComponentModel.ISupportInitialize)(this.minNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Brividor.ExtendedElleliaControls.Dates.DateRangeDropDownButton dateRangeDropDownButton1;
        private System.Windows.Forms.Label startLabel;
        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.Label endLabel;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.Label minLabel;
        private System.Windows.Forms.NumericUpDown minNumericUpDown;
        private System.Windows.Forms.Label maxLabel;
        private System.Windows.Forms.NumericUpDown maxNumericUpDown;
        private System.Windows.Forms.CheckBox expandAllCheckBox;
        private System.Windows.Forms.Button refreshButton;
    }
}
