/*
 * Shows a landscape tasks report for a chosen date range and doctor. The constructor sets the
 * range to the current month and fills the doctor list according to the current user's role.
 * Clicking the refresh button reloads the Tasks table through a new adapter for that doctor and
 * range, and filters its view the same way. It then passes the dates, the expand choice and the
 * office header settings to the embedded report before redrawing it.
 */
using Brividor.DoctorsOffice.StatisticsAndReports.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
  public class TasksReportDialog : Form
  {
    private Options options;
    private GroupBox groupBox1;
    private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
    private Button button1;
    private Label label2;
    private DateTimePicker dateTimePicker2;
    private Label label1;
    private DateTimePicker dateTimePicker1;
    private BindingSource TasksBindingSource;
    private MedicalCabinetDataSet MedicalCabinetDataSet;
    private Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.TasksTableAdapter TasksTableAdapter;
    private CheckBox checkBox1;
    private ComboBox comboBox1;
    private IContainer components = null;

    public TasksReportDialog()
    {
      this.InitializeComponent();
      // Read from a static field of the main form, so that field must be set before this dialog is
      // built.
      this.options = StatisticsAndReportsForm.options;
      this.dateTimePicker1.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
      // The end date is one day before the first of next month: on 17 May the range is 1 May to 31
      // May.
      this.dateTimePicker2.Value = this.dateTimePicker1.Value.AddMonths(1).Subtract(TimeSpan.FromDays(1));
      if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != "it")
        Helpers.LocalizeReport(this.reportViewer1);
      // The list starts with one item from resources. Secretaries and admins get every doctor
      // added, while for a doctor that item is removed and only their own entry is shown.
      switch (DatabaseHelper.CurrentUser.UserType)
      {
        case UserType.Secretary:
          this.comboBox1.Items.AddRange(DatabaseHelper.Doctors);
          break;
        case UserType.Doctor:
          this.comboBox1.Items.RemoveAt(0);
          this.comboBox1.Items.Add(DatabaseHelper.CurrentUser.Doctor);
          break;
        case UserType.Admin:
          this.comboBox1.Items.AddRange(DatabaseHelper.Doctors);
          break;
      }
      // With Sorted on, index 0 is the first item in sort order.
      this.comboBox1.SelectedIndex = 0;
      System.Drawing.Printing.PageSettings pageSettings = this.reportViewer1.GetPageSettings();
      pageSettings.Landscape = true;
      this.reportViewer1.SetPageSettings(pageSettings);
    }

    private void button1_Click(object sender, EventArgs e)
    {
      // The upper bound is the day after the chosen end date, left out, so tasks at any time on the
      // end date are included; e.g. end 31 March gives an upper bound of midnight on 1 April.
      string filter = string.Format("DateAndTime >= '{0:s}' AND DateAndTime < '{1:s}'", this.dateTimePicker1.Value.Date, this.dateTimePicker2.Value.Date.AddDays(1));
      this.TasksTableAdapter.Dispose();
      // Any selection that is not a Doctor, such as the resource item, means all doctors.
      Doctor doctor = this.comboBox1.SelectedItem as Doctor ?? Doctor.AllDoctors;
      this.TasksTableAdapter = new CustomTaskAndAppointmentAdapter(doctor.DoctorIndex, filter);
      this.TasksTableAdapter.Fill(this.MedicalCabinetDataSet.Tasks);
      // The same filter is applied to the view, so only rows inside the range are bound to the
      // report.
      this.MedicalCabinetDataSet.Tasks.DefaultView.RowFilter = filter;
      this.TasksBindingSource.DataSource = this.MedicalCabinetDataSet.Tasks.DefaultView;
      string officeInfo = this.options.officeInfo;
      // If officeInfo is null, Replace throws and the catch keeps the unchanged value for the
      // header.
      try
      {
        officeInfo = this.options.officeInfo.Replace("[annofatturazione]", this.dateTimePicker1.Value.Year.ToString());
      }
      catch
      {
      }
      this.reportViewer1.LocalReport.SetParameters(new Microsoft.Reporting.WinForms.ReportParameter[]
      {
        new Microsoft.Reporting.WinForms.ReportParameter("StartDate", this.dateTimePicker1.Value.ToString()),
        new Microsoft.Reporting.WinForms.ReportParameter("EndDate", this.dateTimePicker2.Value.ToString()),
        new Microsoft.Reporting.WinForms.ReportParameter("ExpandAll", this.checkBox1.Checked.ToString()),
        new Microsoft.Reporting.WinForms.ReportParameter("HeadingOfficeInfo", officeInfo),
        new Microsoft.Reporting.WinForms.ReportParameter("HeadingImageFilePath", "file://" + this.options.headerFile),
        new Microsoft.Reporting.WinForms.ReportParameter("UseBlackAndWhite", this.options.useBlackAndWhite.ToString())
      });
      this.reportViewer1.RefreshReport();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof (TasksReportDialog));
      Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
      this.TasksBindingSource = new BindingSource(this.components);
      this.MedicalCabinetDataSet = new MedicalCabinetDataSet();
      this.groupBox1 = new GroupBox();
      this.comboBox1 = new ComboBox();
      this.checkBox1 = new CheckBox();
      this.button1 = new Button();
      this.label2 = new Label();
      this.dateTimePicker2 = new DateTimePicker();
      this.label1 = new Label();
      this.dateTimePicker1 = new DateTimePicker();
      this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
      this.TasksTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.TasksTableAdapter();
      ((ISupportInitialize) this.TasksBindingSource).BeginInit();
      ((ISupportInitialize) this.MedicalCabinetDataSet).BeginInit();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      this.TasksBindingSource.DataMember = "Tasks";
      this.TasksBindingSource.DataSource = this.MedicalCabinetDataSet;
      this.MedicalCabinetDataSet.DataSetName = "MedicalCabinetDataSet";
      this.MedicalCabinetDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.comboBox1);
      this.groupBox1.Controls.Add(this.checkBox1);
      this.groupBox1.Controls.Add(this.button1);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.dateTimePicker2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.dateTimePicker1);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Items.AddRange(new object[]
      {
        resources.GetString("comboBox1.Items")
      });
      resources.ApplyResources(this.comboBox1, "comboBox1");
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Sorted = true;
      resources.ApplyResources(this.checkBox1, "checkBox1");
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.UseVisualStyleBackColor = true;
      this.button1.Image = Resources.refresh;
      resources.ApplyResources(this.button1, "button1");
      this.button1.Name = "button1";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new EventHandler(this.button1_Click);
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      this.dateTimePicker2.Format = DateTimePickerFormat.Short;
      resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
      this.dateTimePicker2.Name = "dateTimePicker2";
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      this.dateTimePicker1.Format = DateTimePickerFormat.Short;
      resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
      this.dateTimePicker1.Name = "dateTimePicker1";
      resources.ApplyResources(this.reportViewer1, "reportViewer1");
      reportDataSource1.Name = "MedicalCabinetDataSet_Tasks";
      reportDataSource1.Value = this.TasksBindingSource;
      this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
      this.reportViewer1.LocalReport.EnableExternalImages = true;
      this.reportViewer1.LocalReport.ReportEmbeddedResource = "Brividor.DoctorsOffice.StatisticsAndReports.Reports.TasksReport.rdlc";
      this.reportViewer1.Name = "reportViewer1";
      this.reportViewer1.ShowBackButton = false;
      this.reportViewer1.ShowRefreshButton = false;
      this.reportViewer1.ShowStopButton = false;
      this.TasksTableAdapter.ClearBeforeFill = true;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.reportViewer1);
      this.Controls.Add(this.groupBox1);
      this.Name = "TasksReportDialog";
      this.WindowState = FormWindowState.Maximized;
      ((ISupportInitialize) this.TasksBindingSource).EndInit();
      ((ISupportInitialize) this.MedicalCabinetDataSet).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
