/*
 * Builds a discount report: the dialog fills bill items for the toolbar's filter through
 * CustomBillItemsByDiscountAdapter and lists the discount price lists those items use as checkable
 * names. It then clears DiscountedPriceID on items whose discount isn't checked, and passes the
 * toolbar and options values to the local report as parameters. The checked names persist between
 * sessions as one '§'-joined property of the Bills table. They are read in the constructor and
 * written on each refresh and on closing. The adapter swaps in its own query, then links each item
 * to task-list rows to assign doctor, fee and advance, and derives one bills row per BillID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;



using System.Transactions;

using System.Security.Cryptography;

using Microsoft.Reporting.WinForms;


namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    public partial class DiscountReportDialog : Form
    {
        /// <summary>
        /// Taken from the static StatisticsAndReportsForm.options when the dialog is built, so it
        /// reads the same settings object as that form.
        /// </summary>
        private Options options;

        /// <summary>
        /// Names of discount price lists the user checked; it decides the initial check state of
        /// each name when the list is rebuilt on refresh.
        /// </summary>
        private List<String> selectedDiscounts = new List<String>();

        public DiscountReportDialog()
        {
            InitializeComponent();

            // hide the Expand All text, which doesn't seem to be set with the toolbar!
            reportToolbar1.ExpandAllText = null;

            // Must be set before any refresh, since the refresh handler reads office info, header
            // file and Billing3Settings from it.
            options = StatisticsAndReportsForm.options;

            // Runs before the checklist has any items, so the stored names are kept here until the
            // first refresh uses them to pre-check entries.
            LoadSelectedDiscounts();

            // Saving on close keeps the last check states even if the user never refreshes after
            // changing them.
            this.FormClosing += DiscountReportDialog_FormClosing;
        }

        private void DiscountReportDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSelectedDiscounts();
        }

        private void LoadSelectedDiscounts()
        {
            // Reading the stored property fresh avoids carrying names over from earlier in this
            // dialog's life.
            selectedDiscounts.Clear();

            SqlConnection connection = new SqlConnection((string)Properties.Settings.Default["MedicalCabinetConnectionString"]);

            try
            {
                // Any exception here, including a missing or unreadable property, is caught below
                // and leaves the list empty, so every name starts unchecked.
                string discountsString = (string)Brividor.VelriTra.Sql.PropertiesHelper.GetTableProperty("SelectedDiscountsForReport", "Bills", connection);

                // Names are '§'-separated with a trailing separator; "A§B§" yields "A" and "B",
                // the empty tail being dropped by RemoveEmptyEntries.
                selectedDiscounts.AddRange(discountsString.Split(new char[] { '§' }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch { }

            // Reached whether or not the read failed, since the catch swallows the exception.
            connection.Dispose();
        }

        /// <summary>
        /// Returns false, writing nothing, when the checklist has no items, which is the case
        /// before the first refresh. This keeps the stored selection from being overwritten with an
        /// empty one.
        /// </summary>
        private bool SaveSelectedDiscounts() 
        {
            if (this.checkedListBox1.Items.Count == 0)
                return false;

            // The list is rebuilt only from what is checked now, so names unchecked by the user
            // drop out of the stored selection.
            selectedDiscounts.Clear();

            for (int i = 0; i < this.checkedListBox1.CheckedItems.Count; ++i)
            {
                selectedDiscounts.Add(this.checkedListBox1.CheckedItems[i].ToString());
            }

            SqlConnection connection = new SqlConnection((string)Properties.Settings.Default["MedicalCabinetConnectionString"]);

            // Each name gets a trailing '§', so ["A","B"] becomes "A§B§" and an empty selection
            // becomes "", matching the split in LoadSelectedDiscounts.
            string discountsString = "";
            foreach (string discount in selectedDiscounts)
            {
                discountsString += discount + "§";
            }

            try
            {
                // A failed write is caught and ignored; the method still returns true and the
                // in-memory selection stays updated.
                Brividor.VelriTra.Sql.PropertiesHelper.SetTableProperty("SelectedDiscountsForReport", discountsString, "Bills", connection); ;
            }
            catch (Exception) { }

            connection.Dispose();

            return true;
        }

        private void reportToolbar1_RefreshClicked(object sender, EventArgs e)
        {
            // Must run before the checklist is cleared below, or the user's current checks would
            // be lost. On the first refresh the list is empty, so the loaded selection survives.
            bool doneFilling = SaveSelectedDiscounts();

            // Constraints are turned off before the fill, which adds derived copies of item rows
            // and edits column values.
            this.MedicalCabinetDataSet.EnforceConstraints = false;

            this.BillItemsByTaskListCodeTableAdapter.Dispose();
            // Passing null for doctor indices makes the adapter include all doctors; lab and
            // warehouse items are both included.
            this.BillItemsByTaskListCodeTableAdapter = new CustomBillItemsByDiscountAdapter(this.MedicalCabinetDataSet, reportToolbar1.GetFilterString(), options.Billing3Settings, null,
                                                                                        true, true);

            this.MedicalCabinetDataSet.BillItemsByTaskListCode.Clear();

            // The custom Fill also fills DiscountedPrices, which the FindByID lookup below depends
            // on, so this must come first.
            this.BillItemsByTaskListCodeTableAdapter.Fill(this.MedicalCabinetDataSet.BillItemsByTaskListCode);

            this.checkedListBox1.Items.Clear();

            List<String> addedDiscountNames = new List<String>();
            List<String> addedAgreementDiscountNames = new List<String>();

            foreach (MedicalCabinetDataSet.BillItemsByTaskListCodeRow row in this.MedicalCabinetDataSet.BillItemsByTaskListCode)
            {
                // A zero DiscountedPriceID is treated as an item without a discount.
                if (row.DiscountedPriceID != 0)
                {
                    MedicalCabinetDataSet.DiscountedPricesRow discountedPriceRow = this.MedicalCabinetDataSet.DiscountedPrices.FindByID(row.DiscountedPriceID);
                    
                    if (discountedPriceRow != null)
                    {
                        // Each list name is added once even if many items use it; the checklist is
                        // Sorted, so names show alphabetically.
                        if (!addedDiscountNames.Contains(discountedPriceRow.DiscountedPriceListName))
                        {
                            addedDiscountNames.Add(discountedPriceRow.DiscountedPriceListName);
                            // A name is pre-checked only if it was in the saved selection, so a
                            // list seen for the first time starts unchecked.
                            bool isChecked = selectedDiscounts.Contains(discountedPriceRow.DiscountedPriceListName);
                            checkedListBox1.Items.Add(discountedPriceRow.DiscountedPriceListName, isChecked);

                            if (isChecked)
                                addedAgreementDiscountNames.Add(discountedPriceRow.DiscountedPriceListName);
                        }
                    }
                }
            }

            // Items whose DiscountName isn't one of the checked names lose their
            // DiscountedPriceID, so the report handles them as undiscounted.
            foreach (MedicalCabinetDataSet.BillItemsByTaskListCodeRow row in this.MedicalCabinetDataSet.BillItemsByTaskListCode.Rows)
            {
                if (!addedAgreementDiscountNames.Contains(row.DiscountName))
                    row.DiscountedPriceID = 0;
            }

            // Rebinding both sources to the tables' default views points the report data sources
            // at the refreshed rows.
            this.BillsByTaskListCodeBindingSource.DataSource = this.MedicalCabinetDataSet.BillsByTaskListCode.DefaultView;
            this.BillItemsByTaskListCodeBindingSource.DataSource = this.MedicalCabinetDataSet.BillItemsByTaskListCode.DefaultView;

            reportViewer1.LocalReport.EnableExternalImages = true;

            string officeInfo = options.officeInfo;
            try
            {
                // Puts the start date's year in place of the placeholder; if this throws, the
                // unreplaced text is used.
                officeInfo = options.officeInfo.Replace("[annofatturazione]", reportToolbar1.StartDate.Year.ToString());
            }
            catch { }

            // All values go as strings, so dates and amounts use their default ToString format and
            // GroupByDoctor is "True" or "False".
            this.reportViewer1.LocalReport.SetParameters(new ReportParameter[] {new ReportParameter("StartDate", reportToolbar1.StartDate.ToString()),
                                                                                new ReportParameter("EndDate", reportToolbar1.EndDate.ToString()),
                                                                                new ReportParameter("MinAmount", reportToolbar1.MinTotal.ToString()),
                                                                                new ReportParameter("MaxAmount", reportToolbar1.MaxTotal.ToString()),
                                                                                new ReportParameter("HeadingOfficeInfo", officeInfo),
                                                                                new ReportParameter("HeadingImageFilePath", "file://" + options.headerFile),
                                                                                new ReportParameter("ExtraHeading", options.Billing3Settings.extraHeading),
                                                                                new ReportParameter("UseBlackAndWhite", options.useBlackAndWhite.ToString()),
                                                                                new ReportParameter("GroupByDoctor", doctorsGroupCheckBox.Checked.ToString()),
                                                                                });

            // Rendering happens only here, so check changes take effect only on the next refresh.
            reportViewer1.RefreshReport();
        }

        private void DiscountReportDialog_Load(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Checks every entry without refreshing; the report updates on the next refresh.
            for (int i = 0; i < this.checkedListBox1.Items.Count; ++i)
            {
                checkedListBox1.SetItemChecked(i, true);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Unchecks every entry; as with select-all, the report keeps its data until refreshed.
            for (int i = 0; i < this.checkedListBox1.Items.Count; ++i)
            {
                checkedListBox1.SetItemChecked(i, false);
            }
        }

        private void groupBox3_Enter(object sender, EventArgs e)
        {

        }
    }

    //
    // This class allows us to do more complicated filtering on the BillItemsByTaskListCode table.
    // 
    class CustomBillItemsByDiscountAdapter : MedicalCabinetDataSetTableAdapters.BillItemsByTaskListCodeTableAdapter
    {
        /// <summary>
        /// Shared with the dialog; Fill also fills CompleteTaskList, DiscountedPrices and
        /// BillsByTaskListCode in it.
        /// </summary>
        MedicalCabinetDataSet dataSet;

        /// <summary>
        /// One-based doctor indices used both for the bills-table filter and for the task-list and
        /// discounted-price adapters.
        /// </summary>
        int[] selectedDoctorIndices = null;

        Billing3Settings billing3Settings;
        bool lab;
        bool warehouse;

        /// <summary>
        /// BillIDs whose advance has already been kept on one row; reset at the start of each Fill.
        /// </summary>
        List<int> advanceBillIDs = new List<int>();

        /// <summary>
        /// dateFilter is appended verbatim after "AND" in the WHERE clause, so it must be a
        /// complete SQL boolean expression.
        /// </summary>
        public CustomBillItemsByDiscountAdapter(MedicalCabinetDataSet dataSet, String dateFilter, Billing3Settings settings, int[] doctorIndices = null,
                                           bool includeLab = true, bool includeWarehouse = true)
        {
            this.dataSet = dataSet;
            lab = includeLab;
            warehouse = includeWarehouse;

            if (doctorIndices == null)
            {
                // With no indices given, all doctors are selected as 1..DoctorCount; 3 doctors
                // give {1, 2, 3}.
                int numDoctors = DatabaseHelper.DoctorCount;
                selectedDoctorIndices = new int[numDoctors];
                for (int i = 0; i < numDoctors; ++i) selectedDoctorIndices[i] = i + 1;
            }
            else selectedDoctorIndices = doctorIndices;

            billing3Settings = settings;

            // The factor (1 - B.Type * 2) is 1 for Type 0 and -1 for Type 1, so Type 1 amounts and
            // totals come back negated. Lines with both empty description and empty code are
            // excluded.
            string query = @"SELECT BI.BillItemID, BI.BillID, BI.Code, 
					BI.UnitPrice, BI.Quantity, 
					BI.Amount * (1 - B.Type * 2) AS Amount, 
					BI.AmountPlusVat * (1 - B.Type * 2) AS AmountPlusVat, 
					BI.DiscountedPriceID, B.Number, B.Date, B.Advance AS BillAdvance, B.Paid, 
					B.ClientSurname + ' ' + B.ClientName AS ClientFullName, B.ClientTaxIDNumber, 
					B.FinalTotal * (1 - B.Type * 2) AS FinalTotal, DPL.Name AS DiscountName,
                    C.Surname + ' ' + C.Name AS DiscountCompany,
                    DP.DoctorFee AS DiscountedFee
					FROM BillItems BI 
                    INNER JOIN Bills B ON BI.BillID = B.BillID 
                    LEFT JOIN Clients C ON C.ClientID = BI.DiscountedPriceCompanyID
                    LEFT JOIN DiscountedPrices DP ON DP.ID = BI.DiscountedPriceID
                    LEFT JOIN DiscountedPriceLists DPL ON DPL.DiscountedPriceListID = DP.DiscountedPriceListID WHERE (B.Type=0 OR B.Type=1) AND (BI.Description != '' OR BI.Code != '') AND " + dateFilter;

            // When billing isn't shared, only bills from the selected doctors' bills tables are
            // read. Doctors sharing a BillsTableIndex add it once; doctors 1 and 2 both on table 1
            // give "IN (1)".
            if (!DatabaseHelper.BillingIsShared)
            {
                List<int> doctorBillIndices = new List<int>();

                foreach (int index in selectedDoctorIndices)
                {
                    Doctor d = DatabaseHelper.GetDoctor(index);
                    if (d != null)
                    {
                        if (!doctorBillIndices.Contains(d.BillsTableIndex))
                            doctorBillIndices.Add(d.BillsTableIndex);
                    }
                }

                string[] convertedDoctorBillIndices = Array.ConvertAll(doctorBillIndices.ToArray(), i => i.ToString());
                string doctorFilterString = String.Join(",", convertedDoctorBillIndices);

                query += string.Format(" AND B.DoctorIndex IN ({0})", doctorFilterString );
            }
            
            // Ordering by Code sets the row order, which later decides which item row supplies
            // each bill's doctor in BillsByTaskListCode.
            query += " ORDER BY Code";

            // Replaces the first command's text so the base Fill below runs this query instead of
            // the generated one.
            CommandCollection[0].CommandText = query;
        }
        
        public override int Fill(MedicalCabinetDataSet.BillItemsByTaskListCodeDataTable dataTable)
        {
            dataTable.Rows.Clear();

            // rc is the base query's row count and is returned as is, so it doesn't reflect copies
            // added or rows removed below.
            int rc = base.Fill(dataTable);

            // The task list must be filled before the loop, which matches item codes against it.
            CustomCompleteTaskListAdapter customCompleteTaskListAdapter = new CustomCompleteTaskListAdapter(selectedDoctorIndices, dataSet, billing3Settings.ShowHiddenTasks, lab, warehouse);
            customCompleteTaskListAdapter.Fill(dataSet.CompleteTaskList);

            CustomDiscountedPricesAdapter customDiscountedPricesAdapter = new CustomDiscountedPricesAdapter(selectedDoctorIndices, dataSet);
            customDiscountedPricesAdapter.Fill(dataSet.DiscountedPrices);

            System.Collections.Generic.List<DataRow> itemsWithoutCode = new System.Collections.Generic.List<DataRow>();

            this.advanceBillIDs.Clear();
            // The count is taken once, so rows appended during the loop as doctor copies are not
            // themselves processed.
            int count = dataTable.Rows.Count;
            for (int index = 0; index < count; ++index)
            {
                MedicalCabinetDataSet.BillItemsByTaskListCodeRow billItemRow = (MedicalCabinetDataSet.BillItemsByTaskListCodeRow)dataTable.Rows[index];
                String itemCode = billItemRow.Code;

                // Items with no code can't match a task; they get the "[N/A]" doctor and are
                // removed unless unlinked codes are shown.
                if (string.IsNullOrEmpty(itemCode))
                {
                    billItemRow.DoctorIndex = -1;
                    billItemRow.DoctorName = "[N/A]";

                    if (!billing3Settings.showUnlinkedTaskCodes)
                        itemsWithoutCode.Add(billItemRow);
                }
                else
                {
                    billItemRow.ClientGender = Helpers.GetGenderFromTaxID(billItemRow.ClientTaxIDNumber);
                    billItemRow.ClientAge = Helpers.GetAgeFromBirthdate(billItemRow.ClientBirthdate, billItemRow.Date);

                    // Every task row is scanned, and a code can match several tasks, one per
                    // doctor; the comparison ignores case.
                    foreach (System.Data.DataRow taskRow in dataSet.CompleteTaskList)
                    {
                        MedicalCabinetDataSet.CompleteTaskListRow customTaskRow = (MedicalCabinetDataSet.CompleteTaskListRow)taskRow;

                        if (String.Compare(customTaskRow.Code, itemCode, /*ignoreCase=*/true) == 0)
                        {
                            // A set DoctorIndex means an earlier task already matched this item,
                            // so another copy is added for this task's doctor. billItemRow then
                            // points at the copy, and later matches are copied from it.
                            if (!billItemRow.IsDoctorIndexNull())
                            {
                                billItemRow = dataTable.AddBillItemsByTaskListCodeRow(billItemRow.BillID,
                                                                                      billItemRow.Code,
                                                                                      billItemRow.Number,
                                                                                      billItemRow.Date,
                                                                                      billItemRow.ClientFullName,
                                                                                      billItemRow.ClientTaxIDNumber,
                                                                                      billItemRow.FinalTotal,
                                                                                      billItemRow.UnitPrice,
                                                                                      billItemRow.Quantity,
                                                                                      customTaskRow.DoctorIndex,
                                                                                      customTaskRow.DoctorName,
                                                                                      customTaskRow.Description + " (solo compenso)",
                                                                                      customTaskRow.DoctorFee * billItemRow.Quantity,
                                                                                      billItemRow.Amount,
                                                                                      billItemRow.AmountPlusVat,
                                                                                      billItemRow.DiscountedPriceID,
                                                                                      true,
                                                                                      billItemRow.BillAdvance,
                                                                                      billItemRow.Paid,
                                                                                      billItemRow.DiscountName,
                                                                                      "",
                                                                                      billItemRow.ClientID,
                                                                                      billItemRow.CategoryName,
                                                                                      billItemRow.DiscountedFee,
                                                                                      billItemRow.DiscountCompany,
                                                                                      billItemRow.Duration,
                                                                                      billItemRow.Suffix,
                                                                                      billItemRow.DoctorFeeVAT,
                                                                                      billItemRow.ClientGender,
                                                                                      billItemRow.ClientAge,
                                                                                      billItemRow.ClientBirthdate);

                                // Overrides the DoctorFee given to AddBillItemsByTaskListCodeRow
                                // above, applying any agreement fee and the sign rule.
                                MakeDoctorFee(billItemRow, customTaskRow);
                                CheckAdvancedPayment(billItemRow);
                            }
                            else
                            {
                                // First match: the original row takes this task's doctor, fee,
                                // task name and category.
                                billItemRow.DoctorIndex = customTaskRow.DoctorIndex;
                                billItemRow.DoctorName = customTaskRow.DoctorName;

                                try
                                {
                                    MakeDoctorFee(billItemRow, customTaskRow);

                                    billItemRow.TaskName = customTaskRow.Description;
                                    // An empty category shows as "[Nessuna]"; if any step in this
                                    // block throws, TaskName becomes "[N/A]".
                                    if (String.IsNullOrEmpty(customTaskRow.CategoryName))
                                        billItemRow.CategoryName = "[Nessuna]";
                                    else
                                        billItemRow.CategoryName = customTaskRow.CategoryName;
                                }
                                catch
                                {
                                    billItemRow.TaskName = "[N/A]";
                                }

                                float doctorFeeVAT = 0;
                                // VAT is the gap between the two amounts. On Type 1 bills both are
                                // negative, so Amount -100 and AmountPlusVat -122 give -22 and no
                                // fee VAT is set.
                                float vat = (float)(billItemRow.AmountPlusVat - billItemRow.Amount);
                                if (billItemRow.DoctorFee > 0 && vat > 0)
                                {
                                    int doctorIndex = customTaskRow.DoctorIndex;
                                    Doctor doctor = DatabaseHelper.GetDoctor(doctorIndex);
                                    // GetDoctor's result is used without a null check here.
                                    if (doctor.DoctorFeeUsesVAT)
                                    {
                                        // This is a fixed 22% of the line's fee set above, agreement
                                        // fee included. Fee 50 with quantity 2 (100) gives 22.
                                        billItemRow.DoctorFeeVAT = (float)billItemRow.DoctorFee * 0.22f;
                                    }
                                }

                                // Only rows linked to a task go through the advance check;
                                // unlinked rows keep BillAdvance as read.
                                CheckAdvancedPayment(billItemRow);
                            }
                        }
                    }

                    // Still null after the scan means no task matched the code, so it is treated
                    // like an item without a code.
                    if (billItemRow.IsDoctorIndexNull())
                    {
                        billItemRow.DoctorIndex = -1;
                        billItemRow.DoctorName = "[N/A]";
                        
                        if(!billing3Settings.showUnlinkedTaskCodes)
                            itemsWithoutCode.Add(billItemRow);
                    }
                }
            }

            // Removal waits until after the loop so the indexed access over the original rows
            // stays valid.
            foreach (DataRow row in itemsWithoutCode)
            {
                dataTable.Rows.Remove(row);
            }

            List<int> addedBillIDs = new List<int>();
            // Bills rows are rebuilt on each Fill from the item rows left after removal.
            dataSet.BillsByTaskListCode.Clear();

            foreach (System.Data.DataRow row in dataSet.BillItemsByTaskListCode)
            {
                MedicalCabinetDataSet.BillItemsByTaskListCodeRow itemRow = (MedicalCabinetDataSet.BillItemsByTaskListCodeRow)row;

                // Only the first item row of each BillID makes a bills row, so that row's doctor
                // is the one shown for the bill.
                if (addedBillIDs.Contains(itemRow.BillID))
                {
                    continue;
                }

                addedBillIDs.Add(itemRow.BillID);

                dataSet.BillsByTaskListCode.AddBillsByTaskListCodeRow(itemRow.BillID, itemRow.Number, itemRow.Date, itemRow.ClientFullName, itemRow.ClientTaxIDNumber, itemRow.FinalTotal,
                                                                      itemRow.DoctorIndex, itemRow.DoctorName, "", itemRow.Suffix);
            }

            return rc;
        }

        /// <summary>
        /// An agreement fee wins unless it is null or -1; fee 30 with quantity 2 gives 60,
        /// otherwise the task's fee times quantity is used. A positive fee on a line with negative
        /// AmountPlusVat is negated, so 60 becomes -60.
        /// </summary>
        void MakeDoctorFee(MedicalCabinetDataSet.BillItemsByTaskListCodeRow billItemRow, MedicalCabinetDataSet.CompleteTaskListRow taskRow)
        {
            if (!billItemRow.IsDiscountedFeeNull() && billItemRow.DiscountedFee != -1)
                billItemRow.DoctorFee = billItemRow.DiscountedFee * billItemRow.Quantity;
            else
                billItemRow.DoctorFee = taskRow.DoctorFee * billItemRow.Quantity;

            if (billItemRow.AmountPlusVat < 0 && billItemRow.DoctorFee > 0)
                billItemRow.DoctorFee *= -1;
        }

        /// <summary>
        /// The first row seen for a bill keeps its advance and later rows of that bill get 0, so
        /// the advance is counted once per bill.
        /// </summary>
        void CheckAdvancedPayment(MedicalCabinetDataSet.BillItemsByTaskListCodeRow billItemRow)
        {
            if (advanceBillIDs.Contains(billItemRow.BillID))
                billItemRow.BillAdvance = 0; // only consider advanced bill payments on the first copy of the bill
            else
                advanceBillIDs.Add(billItemRow.BillID);

            // For a paid bill the line's AmountPlusVat replaces the advance on every row, repeats
            // included; 122 gives BillAdvance 122.
            if (billItemRow.Paid)
                billItemRow.BillAdvance = (float)billItemRow.AmountPlusVat;
        }
    }
}
