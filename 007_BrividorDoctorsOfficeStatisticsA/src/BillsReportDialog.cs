/*
 * Builds the bills report for one doctor or for all of them. The constructor adds the referral
 * list as an extra report data source, picks a date preset and fills the doctor combo box.
 * button1_Click runs on the toolbar's RefreshClicked event and does all the loading. It fills
 * bills and bill items for the chosen doctor and toolbar filter, copies each bill's payment name
 * onto the bill, and totals billing per client referral. It then sets the heading parameters and
 * redraws the report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace Brividor.DoctorsOffice.StatisticsAndReports {
    public partial class BillsReportDialog : Form {
        /// <summary>
        /// The constructor gives this list object to the report once, so refreshes clear and refill
        /// it; assigning a new list would leave the report reading the old one.
        /// </summary>
        List<ReferralTotal> referralTotals = new List<ReferralTotal>();
        Options options;

        public BillsReportDialog() {
            InitializeComponent();
            ReportDataSource rds = new ReportDataSource();
            rds.Name = "ReferralTotalDataSet";
            rds.Value = this.referralTotals;
            this.reportViewer1.LocalReport.DataSources.Add(rds);
            options = StatisticsAndReportsForm.options;
            reportToolbar1.SetDatePreset(DateRangePreset.Today);

            // Report text is localized only when the UI language is not Italian.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != "it")
                Helpers.LocalizeReport(this.reportViewer1);

            // With shared billing the combo keeps only its resource item. Secretaries and admins
            // get every doctor appended, while a doctor's list loses its first item and holds only
            // that doctor.
            if (!DatabaseHelper.BillingIsShared) {
                switch (DatabaseHelper.CurrentUser.UserType) {
                    case UserType.Secretary:
                        comboBox1.Items.AddRange(DatabaseHelper.Doctors);
                        break;
                    case UserType.Doctor:
                        comboBox1.Items.RemoveAt(0);
                        comboBox1.Items.Add(DatabaseHelper.CurrentUser.Doctor);
                        break;
                    case UserType.Admin:
                        comboBox1.Items.AddRange(DatabaseHelper.Doctors);
                        break;
                    default:
                        break;
                }
            }

            // Needs at least one item; with the combo sorted, index 0 is whichever item sorts
            // first.
            comboBox1.SelectedIndex = 0;
        }

        private void button1_Click(object sender, EventArgs e) {
            this.MedicalCabinetDataSet.EnforceConstraints = false;
            this.BillsTableAdapter.Dispose();
            // Any selection that is not a Doctor, such as the resource entry, falls back to
            // Doctor.AllDoctors.
            Doctor doc = comboBox1.SelectedItem as Doctor;
            if (doc == null) doc = Doctor.AllDoctors;
            this.BillsTableAdapter = new CustomBillsAdapter(doc.DoctorIndex, DatabaseHelper.DoctorCount, reportToolbar1.GetFilterString(), 0);
            this.BillsTableAdapter.Fill(this.MedicalCabinetDataSet.Bills);
            this.BillItemsTableAdapter = new CustomBillItemsAdapter(doc.DoctorIndex, DatabaseHelper.DoctorCount, reportToolbar1.GetFilterString(), 0);
            this.BillItemsTableAdapter.Fill(this.MedicalCabinetDataSet.BillItems);

            // A bill whose payment lookup throws shows "ERROR" instead of stopping the loop for
            // the others.
            foreach (DataRow row in this.MedicalCabinetDataSet.Bills.Rows) {
                MedicalCabinetDataSet.BillsRow r = (MedicalCabinetDataSet.BillsRow)row;
                try {
                    r.PaymentMethodString = r.PaymentModeDataTableRow.PaymentName;
                }
                catch {
                    r.PaymentMethodString = "ERROR";
                }
            }

            this.BillsBindingSource.DataSource = this.MedicalCabinetDataSet.Bills.DefaultView;
            this.BillItemsBindingSource.DataSource = this.MedicalCabinetDataSet.BillItems.DefaultView;

            referralTotals.Clear();

            // Groups bills in the date range by lowercased client referral. Column 0 is the bill
            // count, 1 the referral and 2 the sum of each bill's VAT-inclusive item amounts.
            string query = "WITH ReferralTable AS\r\n" +
"	(SELECT LOWER(C.Referral) AS R, \r\n" +
"		(SELECT SUM(BI.AmountPlusVat) AS TotalAmount FROM BillItems BI WHERE (BI.BillID = B.BillID)) AS TotalAmount FROM BIlls B INNER JOIN Clients C ON C.ClientID = B.ClientID WHERE B.Date <= @EndDate AND B.Date >= @StartDate\r\n" +
"		) \r\n" +
"		\r\n" +
"SELECT COUNT(*), R, SUM(TotalAmount) Total FROM ReferralTable GROUP BY R ORDER BY R";

            SqlConnection conn = DatabaseHelper.CreateConnection(0);
            SqlCommand command = new SqlCommand(query, conn);
            command.Parameters.AddWithValue("@StartDate", reportToolbar1.StartDate);
            command.Parameters.AddWithValue("@EndDate", reportToolbar1.EndDate);
            SqlDataReader reader = null;
            try {
                conn.Open();
                reader = command.ExecuteReader();
                double tot = 0;
                while (reader.Read()) {
                    // Groups with a null total are skipped and add nothing to tot.
                    if (reader[2] == DBNull.Value)
                        continue;
                    double money = (double)reader[2];
                    string ref_name = null;
                    if (reader[1] != DBNull.Value)
                        ref_name = (string)reader[1];

                    ReferralTotal rt = new ReferralTotal(ref_name, money, (int)reader[0]);
                    this.referralTotals.Add(rt);

                    tot += money;
                }
                foreach (ReferralTotal rt in referralTotals) {
                    // Each share is taken over the summed totals; totals of 300 and 100 give 0.75
                    // and 0.25. If tot is 0, the double division gives NaN.
                    rt.Percentage = (float)(rt.Total / tot);
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
            finally {
                if (reader != null) reader.Close();
                conn.Close(); conn.Dispose();
                command.Dispose();
            }

            reportViewer1.LocalReport.EnableExternalImages = true;

            // If Replace throws, info keeps the unreplaced officeInfo value.
            string info = options.officeInfo;
            try {
                info = options.officeInfo.Replace("[annofatturazione]", reportToolbar1.StartDate.Year.ToString());
            }
            catch {

            }
            this.reportViewer1.LocalReport.SetParameters(new[]{
                new ReportParameter("StartDate", this.reportToolbar1.StartDate.ToString()),
                new ReportParameter("EndDate", this.reportToolbar1.EndDate.ToString()),
                new ReportParameter("ExpandAll", this.reportToolbar1.ExpandAll.ToString()),
                new ReportParameter("HeadingOfficeInfo", info),
                new ReportParameter("HeadingImageFilePath", "file://" + options.headerFile),
                new ReportParameter("UseBlackAndWhite", options.useBlackAndWhite.ToString())
            });

            this.reportViewer1.RefreshReport();
        }
    }
}
