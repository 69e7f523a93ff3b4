/*
 * Lets the user pick a doctor, or every doctor for secretaries and admins, and builds a bills
 * report when the toolbar's refresh is clicked. The constructor fills the combo box and may shrink
 * the report layout. The refresh handler swaps in custom adapters for the chosen doctor and the
 * toolbar's filter, then loads bills, bill items and discounted prices into the typed dataset. It
 * then derives text columns on each bill row and sends report parameters built from the shared
 * options.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using Brividor.Prestations;
using Microsoft.Reporting.WinForms;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    public partial class BillsReport4Dialog : Form
    {
        /// <summary>
        /// Taken from StatisticsAndReportsForm.options in the constructor; it decides the layout,
        /// the font size and every report parameter.
        /// </summary>
        private Options options;

        public BillsReport4Dialog()
        {
            InitializeComponent();

            options = StatisticsAndReportsForm.options;
            // Italian is left as authored; any other UI language gets the report localized.
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != "it")
                Helpers.LocalizeReport(reportViewer1);
            switch (DatabaseHelper.CurrentUser.UserType)
            {
                case UserType.Secretary:
                    comboBox1.Items.AddRange(DatabaseHelper.Doctors);
                    // Inserted after the sorted range, with sorting off, so the all-doctors entry
                    // sits at index 0, which is selected below.
                    comboBox1.Sorted = false;
                    comboBox1.Items.Insert(0, Doctor.AllDoctors);
                    break;
                case UserType.Doctor:
                    // A doctor can only see their own bills, so this single entry is what index 0
                    // selects.
                    comboBox1.Items.Add(DatabaseHelper.CurrentUser.Doctor);
                    break;
                case UserType.Admin:
                    comboBox1.Items.AddRange(DatabaseHelper.Doctors);
                    comboBox1.Sorted = false;
                    comboBox1.Items.Insert(0, Doctor.AllDoctors);
                    break;
            }
            comboBox1.SelectedIndex = 0;
            // Grouping by day swaps one centimetre size in the report definition for a smaller
            // one, matching the font size of 7 chosen on refresh.
            if (options.Billing2Settings.groupByDay)
                Helpers.ReplaceInnerXmlInReportByContent(reportViewer1, "0.53333cm", "0.33333cm", false);
        }

        private void reportToolbar1_RefreshClicked(object sender, EventArgs e)
        {
            // Filtered bills and items may lack related rows, so constraints are relaxed to keep
            // Fill from throwing.
            MedicalCabinetDataSet.EnforceConstraints = false;

            BillsTableAdapter.Dispose();
            Doctor doctor = comboBox1.SelectedItem as Doctor;
            // Falls back to all doctors when nothing is selected.
            if (doctor == null) doctor = Doctor.AllDoctors;
            BillsTableAdapter = new CustomBillsAdapter(doctor.DoctorIndex, DatabaseHelper.DoctorCount, reportToolbar1.GetFilterString(), 0);
            BillsTableAdapter.Fill(MedicalCabinetDataSet.Bills);

            BillItemsTableAdapter.Dispose();
            BillItemsTableAdapter = new CustomBillItemsAdapter(doctor.DoctorIndex, DatabaseHelper.DoctorCount, reportToolbar1.GetFilterString(), 0);
            BillItemsTableAdapter.Fill(MedicalCabinetDataSet.BillItems);

            // DiscountedPrices must be loaded before the loop below, which reaches it through each
            // bill item's relation.
            CustomDiscountedPricesAdapter dpa = new CustomDiscountedPricesAdapter(null, MedicalCabinetDataSet);
            dpa.Fill(MedicalCabinetDataSet.DiscountedPrices);
            dpa.Dispose();

            foreach (DataRow drw in MedicalCabinetDataSet.Bills.Rows)
            {
                MedicalCabinetDataSet.BillsRow row = (MedicalCabinetDataSet.BillsRow)drw;
                try
                {
                    // A missing payment mode makes the relation lookup throw, and the bill then
                    // shows "ERROR"; a failed advance-payment lookup just leaves that column as it
                    // was.
                    row.PaymentMethodString = row.PaymentModeDataTableRow.PaymentName;
                }
                catch
                {
                    row.PaymentMethodString = "ERROR";
                }
                try
                {
                    row.AdvancePaymentMethodString = row.PaymentModeDataTableRowByPaymentModeDataTable_Bills1.PaymentName;
                }
                catch { }
                MedicalCabinetDataSet.BillItemsRow[] billitems = row.GetBillItemsRows();
                foreach (MedicalCabinetDataSet.BillItemsRow billitem in billitems)
                {
                    // Only items with a nonzero DiscountedPriceID add names; two matching price
                    // rows named A and B give "A\r\nB".
                    if (billitem.DiscountedPriceID != 0)
                    {
                        MedicalCabinetDataSet.DiscountedPricesRow[] pricerows = billitem.GetDiscountedPricesRows();
                        foreach (MedicalCabinetDataSet.DiscountedPricesRow pricerow in pricerows)
                        {
                            if (!String.IsNullOrEmpty(row.DiscountNames)) row.DiscountNames += "\r\n";
                            row.DiscountNames += pricerow.DiscountedPriceListName;
                        }
                    }
                }
            }

            // Rebinding to the refreshed tables' default views lets the report read the new rows.
            BillsBindingSource.DataSource = MedicalCabinetDataSet.Bills.DefaultView;
            BillItemsBindingSource.DataSource = MedicalCabinetDataSet.BillItems.DefaultView;

            string headinginfo = options.officeInfo;
            try
            {
                // Puts the report's start year in place of the placeholder; if this throws, the
                // office text is used unchanged.
                headinginfo = options.officeInfo.Replace("[annofatturazione]", reportToolbar1.StartDate.Year.ToString());
            }
            catch { }
            // 7 when grouping by day, otherwise 10.
            int tableFontSize = options.Billing2Settings.groupByDay ? 7 : 10;

            // Unset labels get the default texts before they are passed as report parameters.
            if (options.Billing2Settings.Advance == null)
                options.Billing2Settings.Advance = "Acconto";
            if (options.Billing2Settings.Remaining == null)
                options.Billing2Settings.Remaining = "Saldo";

            reportViewer1.LocalReport.EnableExternalImages = true;
            reportViewer1.LocalReport.SetParameters(new ReportParameter[]{
                new ReportParameter("StartDate",reportToolbar1.StartDate.ToString()),
                new ReportParameter("EndDate",reportToolbar1.EndDate.ToString()),
                new ReportParameter("HeadingOfficeInfo",headinginfo),
                new ReportParameter("HeadingImageFilePath","file://"+options.headerFile),
                new ReportParameter("ArtPrestazione",options.Billing2Settings.artPrestazione),
                new ReportParameter("ArtBollo",options.Billing2Settings.artBollo),
                new ReportParameter("Total1",options.Billing2Settings.total1),
                new ReportParameter("Total2",options.Billing2Settings.total2),
                new ReportParameter("Total3",options.Billing2Settings.total3),
                new ReportParameter("Account",options.Billing2Settings.Advance),
                new ReportParameter("Remaining",options.Billing2Settings.Remaining),
                new ReportParameter("UseBlackAndWhite",options.useBlackAndWhite.ToString()),
                new ReportParameter("GroupByDay",options.Billing2Settings.groupByDay.ToString()),
                new ReportParameter("TableContentFontSize",tableFontSize.ToString()),
            });
            // Renders the report with the new data and parameters.
            reportViewer1.RefreshReport();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created components, such as the binding sources, before the
            // base form disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
