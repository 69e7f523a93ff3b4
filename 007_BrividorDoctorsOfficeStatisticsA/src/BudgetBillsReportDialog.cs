/*
 * Shows a budget-planning report built from bill items grouped by task list code, in a maximized
 * window. The toolbar's refresh event does all the work: it reads the toolbar's filter string and
 * swaps in a new bill-items adapter built from that filter and the shared billing settings. It
 * then refills the item table, rebinds both binding sources to the table views and redraws the
 * report. The viewer reads the bill-items binding source under the data source name
 * "MedicalCabinetDataSet", which has to match the embedded report definition.
 */
using System;
using System.Threading;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Brividor.ExtendedElleliaControls;
using Brividor.VelriTra;
using Brividor.DoctorsOffice;
using Brividor.DoctorsOffice.StatisticsAndReports;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
	public class BudgetBillsReportDialog : Form
	{
		Options options;
		private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
		private System.Windows.Forms.BindingSource BillsBindingSource;
		private MedicalCabinetDataSet MedicalCabinetDataSet;
		private System.Windows.Forms.BindingSource BillItemsBindingSource;
		private Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillsTableAdapter BillsTableAdapter;
		private Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsTableAdapter BillItemsTableAdapter;
		private System.Windows.Forms.BindingSource paymentModeDataTableBindingSource;
		private ReportToolbar reportToolbar1;
		private System.Windows.Forms.BindingSource BillItemsByTaskListCodeBindingSource;
		private Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsByTaskListCodeTableAdapter BillItemsByTaskListCodeTableAdapter;
		private System.ComponentModel.IContainer components = null;

		public BudgetBillsReportDialog()
		{
			InitializeComponent();
			// Refresh reads Billing3Settings from this shared object, so the static options must
			// be set before the toolbar's refresh is clicked.
			options = StatisticsAndReportsForm.options;
			// The report's strings are localized for every UI language except Italian.
			if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != "it")
				Helpers.LocalizeReport(this.reportViewer1);
			reportToolbar1.ExpandAllVisible = false;
		}

		private void reportToolbar1_RefreshClicked(object sender, EventArgs e)
		{
			string filter = reportToolbar1.GetFilterString();
			// With constraints off, loading a filtered subset of rows does not throw when related
			// rows were never loaded.
			this.MedicalCabinetDataSet.EnforceConstraints = false;
			// Each refresh needs an adapter built for the current filter, so the old one is
			// disposed and replaced rather than reused.
			BillItemsByTaskListCodeTableAdapter.Dispose();
			BillItemsByTaskListCodeTableAdapter = new CustomBillItemsByDiscountAdapter(this.MedicalCabinetDataSet, filter, options.Billing3Settings, null, true, true);
			// The table is cleared explicitly so rows from an earlier filter do not mix with the
			// new fill.
			this.MedicalCabinetDataSet.BillItemsByTaskListCode.Clear();
			BillItemsByTaskListCodeTableAdapter.Fill(this.MedicalCabinetDataSet.BillItemsByTaskListCode);
			// Binding to DefaultView lets the report see the freshly filled rows through the
			// existing binding sources.
			BillsBindingSource.DataSource = this.MedicalCabinetDataSet.BillsByTaskListCode.DefaultView;
			BillItemsByTaskListCodeBindingSource.DataSource = this.MedicalCabinetDataSet.BillItemsByTaskListCode.DefaultView;
			reportViewer1.LocalReport.EnableExternalImages = true;
			this.reportViewer1.RefreshReport();
		}

		private void BudgetBillsReportDialog_Load(object sender, EventArgs e)
		{

		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BudgetBillsReportDialog));
			Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
			this.BillItemsByTaskListCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.MedicalCabinetDataSet = new MedicalCabinetDataSet();
			this.BillsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.BillItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.paymentModeDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
			this.BillsTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillsTableAdapter();
			this.BillItemsTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsTableAdapter();
			this.reportToolbar1 = new ReportToolbar();
			this.BillItemsByTaskListCodeTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.BillItemsByTaskListCodeTableAdapter();
			((System.ComponentModel.ISupportInitialize)(this.BillItemsByTaskListCodeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BillsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BillItemsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentModeDataTableBindingSource)).BeginInit();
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
			// BillsBindingSource
			// 
			this.BillsBindingSource.DataMember = "Bills";
			this.BillsBindingSource.DataSource = this.MedicalCabinetDataSet;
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
			// reportViewer1
			// 
			resources.ApplyResources(this.reportViewer1, "reportViewer1");
			reportDataSource1.Name = "MedicalCabinetDataSet";
			reportDataSource1.Value = this.BillItemsByTaskListCodeBindingSource;
			this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
			this.reportViewer1.LocalReport.ReportEmbeddedResource = "Brividor.DoctorsOffice.StatisticsAndReports.Reports.BugdetPlanningReport.rdlc";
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
			this.reportToolbar1.RefreshClicked += new System.EventHandler(this.reportToolbar1_RefreshClicked);
			// 
			// BillItemsByTaskListCodeTableAdapter
			// 
			this.BillItemsByTaskListCodeTableAdapter.ClearBeforeFill = true;
			// 
			// BudgetBillsReportDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.reportToolbar1);
			this.Controls.Add(this.reportViewer1);
			this.Name = "BudgetBillsReportDialog";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.BudgetBillsReportDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.BillItemsByTaskListCodeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BillsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BillItemsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentModeDataTableBindingSource)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
