namespace Brividor.DoctorsOffice.StatisticsAndReports {
    partial class BillsReportDialog {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillsReportDialog));
            Microsoft.Reporting.WinForms.ReportDataSource billsDataSource = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource billItemsDataSource = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource paymentModeDataSource = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.BillsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.MedicalCabinetDataSet = new MedicalCabinetDataSet();
            this.BillItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.paymentModeDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.BillsTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillsTableAdapter();
            this.BillItemsTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsTableAdapter();
            this.reportToolbar1 = new ReportToolbar();
            ((System.ComponentModel.ISupportInitialize)(this.BillsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BillItemsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentModeDataTableBindingSource)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BillsBindingSource
            // 
            this.BillsBindingSource.DataMember = "Bills";
            this.BillsBindingSource.DataSource = this.MedicalCabinetDataSet;
            // 
            // MedicalCabinetDataSet
            // 
            this.MedicalCabinetDataSet.DataSetName = "MedicalCabinetDataSet";
            this.MedicalCabinetDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // BillItemsBindingSource
            // 
            this.BillItemsBindingSource.DataMember = "BillItems";
            this.BillItemsBindingSource.DataSource = this.MedicalCabinetDataSet;
            // 
            // paymentModeDataTableBindingSource
            // 
            this.paymentModeDataTableBindingSource.DataMember = "PaymentModeDataTable";
            this.paymentModeDataTableBindingSource.DataSource = this.MedicalCabinetDataSet;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items")});
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Sorted = true;
            // 
            // reportViewer1
            // 
            resources.ApplyResources(this.reportViewer1, "reportViewer1");
            billsDataSource.Name = "MedicalCabinetDataSet_Bills";
            billsDataSource.Value = this.BillsBindingSource;
            billItemsDataSource.Name = "MedicalCabinetDataSet_BillItems";
            billItemsDataSource.Value = this.BillItemsBindingSource;
            paymentModeDataSource.Name = "MedicalCabinetDataSet_PaymentModeDataTable";
            paymentModeDataSource.Value = this.paymentModeDataTableBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(billsDataSource);
            this.reportViewer1.LocalReport.DataSources.Add(billItemsDataSource);
            this.reportViewer1.LocalReport.DataSources.Add(paymentModeDataSource);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Brividor.DoctorsOffice.StatisticsAndReports.Reports.BillsReport.rdlc";
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ShowBackButton = false;
            this.reportViewer1.ShowRefreshButton = false;
            this.reportViewer1.ShowStopButton = false;
            // 
            // BillsTableAdapter
            // 
            this.BillsTableAdapter.ClearBeforeFill = true;
            // 
            // BillItemsTableAdapter
            // 
            this.BillItemsTableAdapter.ClearBeforeFill = true;
            // 
            // reportToolbar1
            // 
            resources.ApplyResources(this.reportToolbar1, "reportToolbar1");
            this.reportToolbar1.Name = "reportToolbar1";
            this.reportToolbar1.RefreshClicked += new System.EventHandler(this.button1_Click);
            // 
            // BillsReportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportToolbar1);
            this.Controls.Add(this.reportViewer1);
            this.Controls.Add(this.groupBox1);
            this.Name = "BillsReportDialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.BillsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BillItemsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentModeDataTableBindingSource)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBox1;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource BillsBindingSource;
        private MedicalCabinetDataSet MedicalCabinetDataSet;
        private System.Windows.Forms.BindingSource BillItemsBindingSource;
        private Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillsTableAdapter BillsTableAdapter;
        private Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsTableAdapter BillItemsTableAdapter;
        private System.Windows.Forms.BindingSource paymentModeDataTableBindingSource;
        private ReportToolbar reportToolbar1;
    }
}
