/*
 * Builds a referral report for a creation-date range, showing which referral sources brought the
 * most clients and how many clients each brought per day. The refresh button runs RefreshReport
 * behind a splash screen. RefreshReport builds one filter string and fills two Clients tables with
 * it. It then runs a ranking query to pick the top N referral IDs, narrows the filter to those IDs
 * and refills. Finally it builds a per-day, per-referral count list and pads the gaps with zero
 * rows. The report reads three data sources: the designer's "DataSet1" clients,
 * "AllPatientsDataSet" holding the clients that match the filter before top-N narrowing, and
 * "ReferralsByDateDataSet".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Brividor.VelriTra;
using Brividor.DoctorsOffice;
using Brividor.DoctorsOffice.StatisticsAndReports;
using Brividor.DoctorsOffice.StatisticsAndReports.Properties;
using System.Data.SqlClient;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
	public class ReferralReportDialog : Form
	{
		Options options;
		private System.Windows.Forms.BindingSource AllClientsBindingSource;
		private MedicalCabinetDataSet MedicalCabinetDataSet2;
		private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dateTimePicker2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.CheckBox notReferredCheckBox;
		private System.Windows.Forms.BindingSource ClientsBindingSource;
		private MedicalCabinetDataSet MedicalCabinetDataSet;
		private Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.ClientsTableAdapter ClientsTableAdapter;
		private List<ReferralsByDate> referralsByDate = new List<ReferralsByDate>();
		private System.ComponentModel.IContainer components = null;

		public ReferralReportDialog()
		{
			InitializeComponent();
			options = StatisticsAndReportsForm.options;
			// The default range runs from the first day of the previous month to the first day of
			// the current month.
			dateTimePicker2.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			dateTimePicker1.Value = dateTimePicker2.Value.AddMonths(-1);
			// This second dataset holds the clients before top-N narrowing. Its binding source is
			// registered in components, so it is disposed with the form.
			MedicalCabinetDataSet2 = new MedicalCabinetDataSet();

			MedicalCabinetDataSet2.DataSetName = "MedicalCabinetDataSet";
			MedicalCabinetDataSet2.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			AllClientsBindingSource = new BindingSource(components);

			((System.ComponentModel.ISupportInitialize)(AllClientsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(MedicalCabinetDataSet2)).BeginInit();
			AllClientsBindingSource.DataMember = "Clients";
			AllClientsBindingSource.DataSource = MedicalCabinetDataSet2;
			Microsoft.Reporting.WinForms.ReportDataSource clients = new Microsoft.Reporting.WinForms.ReportDataSource();
			clients.Name = "AllPatientsDataSet";
			clients.Value = AllClientsBindingSource;
			this.reportViewer1.LocalReport.DataSources.Add(clients);
			((System.ComponentModel.ISupportInitialize)(AllClientsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(MedicalCabinetDataSet2)).EndInit();
			Microsoft.Reporting.WinForms.ReportDataSource referralsByDate = new Microsoft.Reporting.WinForms.ReportDataSource();
			referralsByDate.Name = "ReferralsByDateDataSet";
			// The report keeps this list instance, so RefreshReport must clear and refill it in
			// place and never assign a new list.
			referralsByDate.Value = this.referralsByDate;
			this.reportViewer1.LocalReport.DataSources.Add(referralsByDate);
		}

		private void RefreshReport()
		{
			// Constraints are turned off so that filtered partial fills do not throw on related
			// rows that are missing.
			this.MedicalCabinetDataSet.EnforceConstraints = false;
			MedicalCabinetDataSet2.EnforceConstraints = false;
			int numberOfReferrals;
			// When the limit is unchecked, int.MaxValue makes the TOP clause effectively
			// unlimited.
			if (checkBox2.Checked)
				numberOfReferrals = (int)numericUpDown1.Value;
			else
				numberOfReferrals = int.MaxValue;


			DateTime minDate = dateTimePicker1.Value.Date;
			DateTime maxDate = dateTimePicker2.Value.Date;
			string filter = "";

			CustomPatientsAdapter clientsTableAdapter;

			// Dates are written in the sortable "s" form (yyyy-MM-ddTHH:mm:ss). Each clause is
			// joined with AND only when the filter already has one.
			if (minDate != DateTime.MinValue)
				filter += string.Format("CreationDate >= '{0:s}'", minDate);
			if (maxDate != DateTime.MaxValue)
			{
				if (!string.IsNullOrEmpty(filter))
					filter += " AND ";
				filter += string.Format("CreationDate <= '{0:s}'", maxDate);
			}
			// Unless non-referred clients are requested, clients with ReferralID 0 are left out of
			// every fill and of the ranking.
			if (!notReferredCheckBox.Checked)
			{
				if (!string.IsNullOrEmpty(filter))
					filter += " AND ";
				filter += "ReferralID != 0";
			}

			// This fill uses the date and referral filter before top-N narrowing and feeds
			// "AllPatientsDataSet".
			CustomPatientsAdapter allClientsTableAdapter = new CustomPatientsAdapter(MedicalCabinetDataSet2, filter);
			allClientsTableAdapter.Fill(MedicalCabinetDataSet2.Clients);
			clientsTableAdapter = new CustomPatientsAdapter(MedicalCabinetDataSet, filter);
			clientsTableAdapter.Fill(MedicalCabinetDataSet.Clients);

			#region Query for main table
			// Groups clients by ReferralID, counts them and keeps the N largest groups. With N=3
			// and counts 7,5,5,2, the reader returns 7,5,5, so minimumReferred becomes 5 and three
			// IDs go into the IN list.
			string query = string.Format("SELECT TOP({0}) COUNT(ReferralID) C, ReferralID, ROW_NUMBER() OVER (ORDER BY COUNT(ReferralID) DESC) # FROM Clients {1} GROUP BY ReferralID ORDER BY C DESC",
				numberOfReferrals,
				string.IsNullOrEmpty(filter) ? "" : " WHERE " + filter);
			SqlCommand command = new SqlCommand(query, clientsTableAdapter.Connection);
			clientsTableAdapter.Connection.Open();
			SqlDataReader reader = command.ExecuteReader();
			// If the query returns no rows, this stays int.MaxValue and that value is passed to
			// the report.
			int minimumReferred = int.MaxValue;
			List<int> referralIDs = new List<int>();
			while (reader.Read())
			{
				int numberOfReferred = (int)reader["C"];
				if (minimumReferred > numberOfReferred)
					minimumReferred = numberOfReferred;

				int referralID = (int)reader["ReferralID"];
				if (!referralIDs.Contains(referralID))
					referralIDs.Add(referralID);
			}
			reader.Dispose();
			command.Dispose();
			clientsTableAdapter.Connection.Close();
			// With no referral IDs, the filter is not narrowed and the next fill matches the
			// earlier one.
			if (referralIDs.Count > 0)
			{
				string referalIDFilter = "ReferralID IN (" + string.Join(", ", referralIDs.ToArray()) + ")";
				if (string.IsNullOrEmpty(filter))
					filter = referalIDFilter;
				else
					filter += " AND " + referalIDFilter;
			}
			#endregion


			// This narrowed fill is the set counted per day below and shown through "DataSet1".
			clientsTableAdapter = new CustomPatientsAdapter(MedicalCabinetDataSet, filter);
			clientsTableAdapter.Fill(MedicalCabinetDataSet.Clients);
			referralsByDate.Clear();

			List<string> referrals = new List<string>();
			// Counts clients per creation day and referral name, matching names case-insensitively
			// and skipping clients with an empty referral.
			foreach (var client in MedicalCabinetDataSet.Clients)
			{
				var referral = client.Referral;
				if (string.IsNullOrEmpty(referral))
					continue;
				if (!referrals.Contains(referral))
					referrals.Add(referral);

				var refRow = referralsByDate.Find(ByDateAndReferral(client.CreationDate.Date, referral));
				if (refRow == null)
				{
					referralsByDate.Add(new ReferralsByDate { Date = client.CreationDate.Date, Referral = referral, Referred = 1 });
				}
				else
				{
					refRow.Referred++;
				}
			}
			// Adds a zero row for every referral seen and every day missing from the counts. The
			// loop starts at minDate and runs for the whole number of days between the bounds, so
			// for bounds 31 days apart it covers minDate through the 30th day after it.
			int numberOfdays = (int)(maxDate - minDate).TotalDays;
			DateTime minDateDay = minDate.Date;
			for (int i = 0; i < numberOfdays; i++)
			{
				foreach (string ref2 in referrals)
				{
					if (referralsByDate.Find(ByDateAndReferral(minDateDay, ref2)) == null)
					{
						referralsByDate.Add(new ReferralsByDate { Date = minDateDay, Referral = ref2, Referred = 0 });
					}
				}
				minDateDay = minDateDay.AddDays(1);
			}

			// These parameter names must match those declared in the embedded report definition.
			// The dates are passed as "s"-formatted strings.
			reportViewer1.LocalReport.SetParameters(new ReportParameter[] {
					new ReportParameter("ExpandAll", checkBox1.Checked.ToString()),
					new ReportParameter("MinimumReferred", minimumReferred.ToString()),
					new ReportParameter("ShowNonReferred", notReferredCheckBox.Checked.ToString()),
					new ReportParameter("MinDate", minDate.ToString("s")),
					new ReportParameter("MaxDate", maxDate.ToString("s")),
			});
			this.reportViewer1.RefreshReport();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// The splash screen is closed in finally, so it goes away even when RefreshReport
			// throws.
			SplashScreen.StatusText = Resources.PleaseWaitString;
			SplashScreen.StartSplashScreen(false, true, true);
			try
			{
				RefreshReport();
			}
			finally
			{
				SplashScreen.CloseForm();
			}

		}

		private void ReferralReportDialog_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Matches rows by exact date and by case-insensitive referral name. Callers pass dates
		/// with the time set to zero, so rows from the same day compare equal.
		/// </summary>
		private static Predicate<ReferralsByDate> ByDateAndReferral(DateTime date, string referral)
		{
			return rw => string.Compare(rw.Referral, referral, true) == 0 && date == rw.Date;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReferralReportDialog));
			Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
			this.ClientsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.MedicalCabinetDataSet = new MedicalCabinetDataSet();
			this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.notReferredCheckBox = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.ClientsTableAdapter = new Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.ClientsTableAdapter();
			((System.ComponentModel.ISupportInitialize)(this.ClientsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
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
			reportDataSource1.Name = "DataSet1";
			reportDataSource1.Value = this.ClientsBindingSource;
			this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
			this.reportViewer1.LocalReport.EnableExternalImages = true;
			this.reportViewer1.LocalReport.ReportEmbeddedResource = "Brividor.DoctorsOffice.StatisticsAndReports.Reports.ReferralReport.rdlc";
			this.reportViewer1.Name = "reportViewer1";
			this.reportViewer1.ShowBackButton = false;
			this.reportViewer1.ShowRefreshButton = false;
			this.reportViewer1.ShowStopButton = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.dateTimePicker2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dateTimePicker1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
			this.dateTimePicker2.Name = "dateTimePicker2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
			this.dateTimePicker1.Name = "dateTimePicker1";
			// 
			// checkBox1
			// 
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			this.button1.Image = Resources.refresh;
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.notReferredCheckBox);
			this.groupBox2.Controls.Add(this.checkBox2);
			this.groupBox2.Controls.Add(this.numericUpDown1);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// notReferredCheckBox
			// 
			resources.ApplyResources(this.notReferredCheckBox, "notReferredCheckBox");
			this.notReferredCheckBox.Name = "notReferredCheckBox";
			this.notReferredCheckBox.UseVisualStyleBackColor = true;
			// 
			// checkBox2
			// 
			resources.ApplyResources(this.checkBox2, "checkBox2");
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// numericUpDown1
			// 
			resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Value = new decimal(10);
			// 
			// ClientsTableAdapter
			// 
			this.ClientsTableAdapter.ClearBeforeFill = true;
			// 
			// ReferralReportDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.reportViewer1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.checkBox1);
			this.Name = "ReferralReportDialog";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.ReferralReportDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.ClientsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MedicalCabinetDataSet)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	/// <summary>
	/// Holds one report row per day and referral name: the number of clients created that day with
	/// that referral, or 0 for padded days.
	/// </summary>
	public class ReferralsByDate
	{
		public System.DateTime Date { get; set; }
		public string Referral { get; set; }
		public int Referred { get; set; }
	}
}
