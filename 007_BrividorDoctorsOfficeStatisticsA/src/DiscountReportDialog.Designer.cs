namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    partial class DiscountReportDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscountReportDialog));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.doctorsGroupCheckBox = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.button2 = new System.Windows.Forms.Button();
            this.reportToolbar1 = new Brividor.DoctorsOffice.StatisticsAndReports.ReportToolbar();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.BillItemsByTaskListCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.MedicalCabinetDataSet = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSet();
            this.BillsByTaskListCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.BillItemsByTaskListCodeTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsByTaskListCodeTableAdapter();
            this.agreementsOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BillItemsByTaskListCodeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BillsByTaskListCodeBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.doctorsGroupCheckBox);
            this.splitContainer1.Panel1.Controls.Add(this.agreementsOnlyCheckBox);
            this.splitContainer1.Panel1.Controls.Add(this.button3);
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel1.Controls.Add(this.button2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.reportToolbar1);
            this.splitContainer1.Panel2.Controls.Add(this.reportViewer1);
            // 
            // doctorsGroupCheckBox
            // 
            resources.ApplyResources(this.doctorsGroupCheckBox, "doctorsGroupCheckBox");
            this.doctorsGroupCheckBox.Checked = true;
            this.doctorsGroupCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.doctorsGroupCheckBox.Name = "doctorsGroupCheckBox";
            this.doctorsGroupCheckBox.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.checkedListBox1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkedListBox1
            // 
            resources.ApplyResources(this.checkedListBox1, "checkedListBox1");
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Sorted = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // reportToolbar1
            // 
            resources.ApplyResources(this.reportToolbar1, "reportToolbar1");
            this.reportToolbar1.Name = "reportToolbar1";
            this.reportToolbar1.RefreshClicked += new System.EventHandler(this.reportToolbar1_RefreshClicked);
            // 
            // reportViewer1
            // 
            resources.ApplyResources(this.reportViewer1, "reportViewer1");
            reportDataSource1.Name = "MedicalCabinetDataSet_BillItemsByTaskListCode";
            reportDataSource1.Value = this.BillItemsByTaskListCodeBindingSource;
            reportDataSource2.Name = "MedicalCabinetDataSet_BillsByTaskListCode";
            reportDataSource2.Value = this.BillsByTaskListCodeBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Brividor.DoctorsOffice.StatisticsAndReports.Reports.BillItemsByDiscountReport.rdlc";
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ShowBackButton = false;
            this.reportViewer1.ShowRefreshButton = false;
            this.reportViewer1.ShowStopButton = false;
            // 
            // BillItemsByTaskListCodeBindingSource
            // 
            this.BillItemsByTaskListCodeBindingSource.DataMember = "BillItemsByTaskListCode";
            this.BillItemsByTaskListCodeBindingSource.DataSource = this.MedicalCabinetDataSet;
            // 
            // MedicalCabinetDataSet
            // 
            this.MedicalCabinetDataSet.DataSetName = "MedicalCabinetDataSet";
            this.MedicalCabinetDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // BillsByTaskListCodeBindingSource
            // 
            this.BillsByTaskListCodeBindingSource.DataMember = "BillsByTaskListCode";
            this.BillsByTaskListCodeBindingSource.DataSource = this.MedicalCabinetDataSet;
            // 
            // BillItemsByTaskListCodeTableAdapter
            // 
            this.BillItemsByTaskListCodeTableAdapter.ClearBeforeFill = true;
            // 
            // agreementsOnlyCheckBox
            // 
            resources.ApplyResources(this.agreementsOnlyCheckBox, "agreementsOnlyCheckBox");
            this.agreementsOnlyCheckBox.Checked = true;
            this.agreementsOnlyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.agreementsOnlyCheckBox.Name = "agreementsOnlyCheckBox";
            this.agreementsOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // DiscountReportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DiscountReportDialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.DiscountReportDialog_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BillItemsByTaskListCodeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BillsByTaskListCodeBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private MedicalCabinetDataSet MedicalCabinetDataSet;
        private System.Windows.Forms.BindingSource BillItemsByTaskListCodeBindingSource;
        private System.Windows.Forms.BindingSource BillsByTaskListCodeBindingSource;
        private Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsByTaskListCodeTableAdapter BillItemsByTaskListCodeTableAdapter;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.CheckBox doctorsGroupCheckBox;
        private ReportToolbar reportToolbar1;
        private System.Windows.Forms.CheckBox agreementsOnlyCheckBox;
    }
}
