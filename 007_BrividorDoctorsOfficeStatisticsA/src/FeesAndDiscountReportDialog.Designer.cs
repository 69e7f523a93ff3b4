namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    partial class FeesAndDiscountReportDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeesAndDiscountReportDialog));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.BillItemsByTaskListCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.MedicalCabinetDataSet = new MedicalCabinetDataSet();
            this.BillsByTaskListCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.BillItemsByTaskListCodeTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsByTaskListCodeTableAdapter();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.reportToolbar1 = new ReportToolbar();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.BillItemsByTaskListCodeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BillsByTaskListCodeBindingSource)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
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
            // reportViewer1
            // 
            resources.ApplyResources(this.reportViewer1, "reportViewer1");
            reportDataSource1.Name = "MedicalCabinetDataSet_BillItemsByTaskListCode";
            reportDataSource1.Value = this.BillItemsByTaskListCodeBindingSource;
            reportDataSource2.Name = "MedicalCabinetDataSet_BillsByTaskListCode";
            reportDataSource2.Value = this.BillsByTaskListCodeBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Brividor.DoctorsOffice.StatisticsAndReports.Reports.FeesAndDiscountsReport.rdlc";
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ShowBackButton = false;
            this.reportViewer1.ShowRefreshButton = false;
            this.reportViewer1.ShowStopButton = false;
            // 
            // BillItemsByTaskListCodeTableAdapter
            // 
            this.BillItemsByTaskListCodeTableAdapter.ClearBeforeFill = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // reportToolbar1
            // 
            resources.ApplyResources(this.reportToolbar1, "reportToolbar1");
            this.reportToolbar1.Name = "reportToolbar1";
            this.reportToolbar1.RefreshClicked += new System.EventHandler(this.reportToolbar1_RefreshClicked);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // FeesAndDiscountReportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.reportToolbar1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.reportViewer1);
            this.Controls.Add(this.groupBox1);
            this.Name = "FeesAndDiscountReportDialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FeesAndDiscountReportDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BillItemsByTaskListCodeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BillsByTaskListCodeBindingSource)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private MedicalCabinetDataSet MedicalCabinetDataSet;
        private System.Windows.Forms.BindingSource BillItemsByTaskListCodeBindingSource;
        private System.Windows.Forms.BindingSource BillsByTaskListCodeBindingSource;
        private Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsByTaskListCodeTableAdapter BillItemsByTaskListCodeTableAdapter;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private ReportToolbar reportToolbar1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
    }
}
