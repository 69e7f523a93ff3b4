/*
 * Lists every doctor plus the laboratory and warehouse entries as checked items. On the toolbar's
 * refresh, the checked set becomes filters. A custom adapter fills the bill items table from those
 * filters, and the embedded report is redrawn with it. The two buttons only change which items are
 * checked; nothing reloads until refresh. Report parameters come from the toolbar's ranges, the
 * shared options and the two checkboxes.
 */
using Brividor.Prestations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    public partial class FeesAndDiscountReportDialog : Form
    {
        private Options options;
        public FeesAndDiscountReportDialog()
        {
            InitializeComponent();
            reportToolbar1.ExpandAllText = null;
            // Reads the static field once. Reassigning that field later does not reach this
            // dialog.
            options = StatisticsAndReportsForm.options;
            // DatabaseHelper.Doctors must be loaded before this, or the loop throws.
            foreach (Doctor doctor in DatabaseHelper.Doctors)
            {
                checkedListBox1.Items.Add(doctor, true);
            }
            checkedListBox1.Items.Add(Doctor.LaboratoryDoctor, true);
            checkedListBox1.Items.Add(Doctor.WarehouseDoctor, true);
        }

        private void reportToolbar1_RefreshClicked(object sender, EventArgs e)
        {
            bool showWarehouse = false;
            bool showLaboratory = false;
            List<int> doctorIndexFilters = new List<int>();
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                if (checkedListBox1.GetItemChecked(i))
                {
                    Doctor d = checkedListBox1.Items[i] as Doctor;
                    if (d == Doctor.LaboratoryDoctor)
                        showLaboratory = true;
                    else if (d == Doctor.WarehouseDoctor)
                        showWarehouse = true;
                    else
                        doctorIndexFilters.Add(d.DoctorIndex);
                }
            }
            // If no real doctor is checked, refresh stops when laboratory and warehouse are also
            // unchecked. Otherwise 0 becomes the only doctor index, so the array is never empty.
            if (doctorIndexFilters.Count == 0)
            {
                if (!showLaboratory && !showWarehouse)
                    return;
                else
                    doctorIndexFilters.Add(0);
            }


            // Turned off so rows that break the dataset's constraints do not throw during Fill.
            this.MedicalCabinetDataSet.EnforceConstraints = false;
            // Replaces the adapter on every refresh with one built from the current filters and
            // toolbar range.
            BillItemsByTaskListCodeTableAdapter.Dispose();
            BillItemsByTaskListCodeTableAdapter = new CustomBillItemsByDiscountAdapter(
                this.MedicalCabinetDataSet, 
                reportToolbar1.GetFilterString(), 
                options.Billing3Settings, 
                doctorIndexFilters.ToArray(), 
                showLaboratory, 
                showWarehouse);
            this.MedicalCabinetDataSet.BillItemsByTaskListCode.Clear();
            this.BillItemsByTaskListCodeTableAdapter.Fill(this.MedicalCabinetDataSet.BillItemsByTaskListCode);
            this.BillsByTaskListCodeBindingSource.DataSource = this.MedicalCabinetDataSet.BillsByTaskListCode.DefaultView;
            this.BillItemsByTaskListCodeBindingSource.DataSource = this.MedicalCabinetDataSet.BillItemsByTaskListCode.DefaultView;


            this.reportViewer1.LocalReport.EnableExternalImages = true;
            string annoFatturazione = options.officeInfo;
            // Replaces the [annofatturazione] token with the start date's year. If officeInfo is
            // null, Replace throws and the catch keeps the value as it was.
            try
            {
                annoFatturazione = options.officeInfo.Replace("[annofatturazione]", reportToolbar1.StartDate.Year.ToString());
            }
            catch { }
            // Every parameter is passed as a string, so the flags arrive as True or False.
            this.reportViewer1.LocalReport.SetParameters(new Microsoft.Reporting.WinForms.ReportParameter[]{
                new Microsoft.Reporting.WinForms.ReportParameter("StartDate", reportToolbar1.StartDate.ToString()),
                new Microsoft.Reporting.WinForms.ReportParameter("EndDate", reportToolbar1.EndDate.ToString()),
                new Microsoft.Reporting.WinForms.ReportParameter("MinAmount", reportToolbar1.MinTotal.ToString()),
                new Microsoft.Reporting.WinForms.ReportParameter("MaxAmount", reportToolbar1.MaxTotal.ToString()),
                new Microsoft.Reporting.WinForms.ReportParameter("HeadingOfficeInfo", annoFatturazione),
                new Microsoft.Reporting.WinForms.ReportParameter("HeadingImageFilePath", "file://" + options.headerFile),
                new Microsoft.Reporting.WinForms.ReportParameter("ExtraHeading", options.Billing3Settings.extraHeading),
            new Microsoft.Reporting.WinForms.ReportParameter("UseBlackAndWhite", options.useBlackAndWhite.ToString()),
            new Microsoft.Reporting.WinForms.ReportParameter("HideAmounts", checkBox1.Checked.ToString()),
            new Microsoft.Reporting.WinForms.ReportParameter("HideTotalRows", checkBox2.Checked.ToString())});

            this.reportViewer1.RefreshReport();

        }

        private void FeesAndDiscountReportDialog_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks every entry, including laboratory and warehouse.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            for(int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                checkedListBox1.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Unchecks every entry. A refresh with nothing checked then returns without loading.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                checkedListBox1.SetItemChecked(i, false);
            }
        }



    }
}
