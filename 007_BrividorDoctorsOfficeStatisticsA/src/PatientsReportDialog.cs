/*
 * Shows a patients report in a ReportViewer, filled from a custom client query whose filters come
 * from two checkboxes. The viewer is bound at design time to the Clients table through a binding
 * source. RefreshReport refills that table, sets heading parameters from the shared options, then
 * refreshes the view. Nothing is loaded until the refresh button is clicked.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports {
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Custom query !!!
/// </summary>
public class PatientsReportDialog : Form {
    private Options options;

    public PatientsReportDialog() {
        InitializeComponent();
        // Shares the options object held by StatisticsAndReportsForm, so changes made here, such
        // as officeInfo below, are seen there.
        this.options = StatisticsAndReportsForm.options;
        // The report text is rewritten from resources only when the UI culture is not Italian.
        if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != "it")
            Helpers.LocalizeReport(this.reportViewer1);
    }

    private void PatientsReportDialog_Load(object sender, EventArgs e) {

    }

    private void RefreshReport() {

        // Turned off before filling, so rows from the custom query are not checked against the
        // dataset's constraints.
        this.MedicalCabinetDataSet.EnforceConstraints = false;

        string sqlWhereMore = null;
        List<string> filters = new List<string>();
        // checkBox2 drops rows with the one BirthDate value in the filter, and checkBox3 keeps
        // only rows with a non-empty BirthPlace. Chosen filters are joined with AND; with none,
        // sqlWhereMore stays null.
        if (checkBox2.Checked)
            filters.Add("BirthDate != '19500101'");
        if (checkBox3.Checked)
            filters.Add("BirthPlace IS NOT NULL AND Birthplace != ''");
        if (filters.Count > 0)
            sqlWhereMore = string.Join(" AND ", filters.ToArray());

        Brividor.DoctorsOffice.StatisticsAndReports.CustomPatientsAdapter adapter1 = 
            new CustomPatientsAdapter(this.MedicalCabinetDataSet, sqlWhereMore);

        adapter1.Fill(this.MedicalCabinetDataSet.Clients, null);

        if (options.officeInfo == null)
            options.officeInfo = "";

        string inf = options.officeInfo;
        try {
            // [annofatturazione] in the office info is replaced with the current year.
            inf = options.officeInfo.Replace("[annofatturazione]", DateTime.Now.Year.ToString());
        }
        catch { }

        this.reportViewer1.LocalReport.SetParameters(new Microsoft.Reporting.WinForms.ReportParameter[] {
            new Microsoft.Reporting.WinForms.ReportParameter("ExpandAll",
                                                             checkBox1.Checked.ToString()),
            
            new Microsoft.Reporting.WinForms.ReportParameter("HeadingOfficeInfo", inf),
            new Microsoft.Reporting.WinForms.ReportParameter("HeadingImageFilePath", "file://" + options.headerFile),
            new Microsoft.Reporting.WinForms.ReportParameter("UseBlackAndWhite", options.useBlackAndWhite.ToString())});

        this.reportViewer1.RefreshReport();
    }

    #region Controls 

    private void button1_Click(object sender, EventArgs e) {
        RefreshReport();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientsReportDialog));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.ClientsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.MedicalCabinetDataSet = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSet();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.ClientsTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.ClientsTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.ClientsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ClientsBindingSource
            // 
            this.ClientsBindingSource.DataMember = "Clients";
            this.ClientsBindingSource.DataSource = this.MedicalCabinetDataSet;
            // 
            // MedicalCabinetDataSet
            // 
            this.MedicalCabinetDataSet.DataSetName = "MedicalCabinetDataSet";
            this.MedicalCabinetDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // reportViewer1
            // 
            resources.ApplyResources(this.reportViewer1, "reportViewer1");
            reportDataSource1.Name = "MedicalCabinetDataSet_Clients";
            reportDataSource1.Value = this.ClientsBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.EnableExternalImages = true;
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Brividor.DoctorsOffice.StatisticsAndReports.Reports.PatientsReport.rdlc";
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ServerReport.BearerToken = null;
            this.reportViewer1.ShowBackButton = false;
            this.reportViewer1.ShowRefreshButton = false;
            this.reportViewer1.ShowStopButton = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.checkBox3);
            this.groupBox1.Controls.Add(this.checkBox2);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Image = global::Brividor.DoctorsOffice.StatisticsAndReports.Properties.Resources.refresh;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ClientsTableAdapter
            // 
            this.ClientsTableAdapter.ClearBeforeFill = true;
            // 
            // PatientsReportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportViewer1);
            this.Controls.Add(this.groupBox1);
            this.Name = "PatientsReportDialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PatientsReportDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ClientsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

    }
    #endregion

    #region Controls

    private BindingSource ClientsBindingSource;
    private MedicalCabinetDataSet MedicalCabinetDataSet;
    private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
    private GroupBox groupBox1;
    private CheckBox checkBox1;
    private Button button1;
    private global::Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.ClientsTableAdapter ClientsTableAdapter;
    private CheckBox checkBox3;
    private CheckBox checkBox2;

    private System.ComponentModel.IContainer components = null;
    #endregion
}
}
