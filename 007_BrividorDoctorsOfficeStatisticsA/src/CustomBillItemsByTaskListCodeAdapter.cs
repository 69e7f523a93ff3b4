/*
 * Loads billed line items for the selected doctors and attaches to each one the doctor, service
 * name, category and doctor fee of the service whose code it carries. The constructor builds the
 * select command once. It is either one query over shared bill tables or a UNION ALL over each
 * distinct per-doctor bills table. Fill runs that query, then loads CompleteTaskList and
 * DiscountedPrices into the same data set through the other two adapters, and matches codes in
 * memory. It then rebuilds BillsByTaskListCode with one row per bill. Fill needs a non-null
 * billing3Settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters;
using System.Windows.Forms;
using Brividor.DoctorsOffice.StatisticsAndReports.Properties;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    class CustomBillItemsByTaskListCodeAdapter : BillItemsByTaskListCodeTableAdapter
    {
        /// <summary>
        /// Data set that Fill loads the task list and discounted prices into, and whose
        /// BillItemsByTaskListCode table it reads to build the per-bill table.
        /// </summary>
        protected MedicalCabinetDataSet dataSet;
        /// <summary>
        /// Doctor indices, starting at 1, that choose which bill tables are queried and which
        /// services can be matched; passed unchanged to the two helper adapters.
        /// </summary>
        protected int[] selectedDoctorIndices;

        /// <summary>
        /// Read only in Fill, for ShowHiddenTasks and showUnlinkedTaskCodes, so a null value makes
        /// Fill throw.
        /// </summary>
        protected Billing3Settings billing3Settings = null;
        /// <summary>
        /// When true, the service fee is scaled by billed unit price over list cost: fee 30, cost
        /// 100, unit price 80, quantity 2 gives 30 * 0.8 * 2 = 48.
        /// </summary>
        private bool adjustDoctorFeeByPercentages = false;

        /// <summary>
        /// With warehouse below, forwarded to CustomCompleteTaskListAdapter so lab tests and
        /// warehouse items can also match bill codes.
        /// </summary>
        private bool lab;
        private bool warehouse;

        /// <summary>
        /// Static, so every instance writes to the same text; Fill clears it and then appends one
        /// line per row whose gender is 'N' or whose age is outside 10..85.
        /// </summary>
        public static string Log { get; private set; }

        public CustomBillItemsByTaskListCodeAdapter(int[] selectedDoctorIndices, MedicalCabinetDataSet dataSet, string filterString, Billing3Settings billing3Settings, bool includeLab = true, bool includeWarehouse = true, bool adjustDoctorFeeByPercentages = false)
        {
            this.dataSet = dataSet;
            lab = includeLab;
            warehouse = includeWarehouse;
            this.adjustDoctorFeeByPercentages = adjustDoctorFeeByPercentages;
            
            // A null selection means every doctor: a count of 3 gives {1, 2, 3}. An empty array is
            // kept as it is.
            if (selectedDoctorIndices == null)
            {
                int doctorCount = DatabaseHelper.DoctorCount;
                this.selectedDoctorIndices = new int[doctorCount];
                for (int i = 0; i < doctorCount; i++)
                    this.selectedDoctorIndices[i] = i + 1;
            }
            else
                this.selectedDoctorIndices = selectedDoctorIndices;

            this.billing3Settings = billing3Settings;

		    // Select
            string selectString = null;

            // With shared billing there is one bills/items table pair, so the doctor restriction
            // is done by requiring the item code to belong to a service of the selected doctors.
            // filterString is pasted after AND as raw SQL.
            if (DatabaseHelper.BillingIsShared)
            {
                string ids = String.Join(",", Array.ConvertAll<int, string>(this.selectedDoctorIndices, s => s.ToString()));

                // (1 - Type * 2) is 1 for type 0 and -1 for type 1, so type-1 bills come back with
                // negated Amount, AmountPlusVat and FinalTotal. The WHERE clause excludes every
                // other type.
                selectString = String.Format(
                    @"SELECT BillItems.BillItemID, BillItems.BillID, BillItems.Code, 
					BillItems.UnitPrice, BillItems.Quantity, 
					BillItems.Amount * (1 - Bills.Type * 2) AS Amount, 
					BillItems.AmountPlusVat * (1 - Bills.Type * 2) AS AmountPlusVat, 
					BillItems.DiscountedPriceID, Bills.Number, Bills.Suffix, Bills.Date, 
					Bills.ClientSurname + ' ' + Bills.ClientName AS ClientFullName, Bills.ClientTaxIDNumber, Bills.ClientBirthdate,					
					Bills.FinalTotal * (1 - Bills.Type * 2) AS FinalTotal, Bills.ClientCity, Bills.ClientID,
                    DiscountedPrices.DoctorFee AS DiscountedFee, P.Time AS Duration 
					FROM BillItems 
                    INNER JOIN Bills ON BillItems.BillID = Bills.BillID 
                    LEFT JOIN DiscountedPrices ON BillItems.DiscountedPriceID = DiscountedPrices.ID 
					LEFT JOIN Prestations P ON P.Code = BillItems.Code 
					WHERE (Bills.Type=0 OR Bills.Type=1) AND (BillItems.Description != '' OR BillItems.Code != '') AND 
					BillItems.Code IN (SELECT Code FROM Prestations WHERE DoctorIndex IN ({0}))	AND {1}", 
                        ids, filterString
                );
            }
            else
            {
                // The filter is concatenated into the format string before String.Format runs, so
                // its "BillItems.Code" becomes "{1}.Code" and is then replaced by the first
                // doctor's items table name; any other braces in filterString would also be read
                // as format items.
                string firstSelectString = String.Format(
                @"SELECT {1}.BillItemID, {1}.BillID, {1}.Code, 
					{1}.UnitPrice, {1}.Quantity, 
					{1}.Amount * (1 - {0}.Type * 2) AS Amount, 
					{1}.AmountPlusVat * (1 - {0}.Type * 2) AS AmountPlusVat, 
					{1}.DiscountedPriceID, {0}.Number, {0}.Suffix, {0}.Date, 
					{0}.ClientSurname + ' ' + {0}.ClientName AS ClientFullName, {0}.ClientTaxIDNumber, {0}.ClientBirthdate,
					{0}.FinalTotal * (1 - {0}.Type * 2) AS FinalTotal, {0}.ClientCity, {0}.ClientID,
                    DiscountedPrices.DoctorFee AS DiscountedFee, P.Time AS Duration
					FROM {1} 
                    INNER JOIN {0} ON {1}.BillID = {0}.BillID 
                    LEFT JOIN DiscountedPrices ON {1}.DiscountedPriceID = DiscountedPrices.ID
					LEFT JOIN Prestations P ON P.Code = {1}.Code 
					WHERE ({0}.Type=0 OR {0}.Type=1) AND ({1}.Description != '' OR {1}.Code != '') AND "
                        + filterString.Replace("BillItems.Code", "{1}.Code"),
                        DatabaseHelper.GetBillsTableName(1), DatabaseHelper.GetBillItemsTableName(1)
                );

                // Query for every doctor except index 1. It uses BI/B aliases and
                // -BILLITEMSTABLENAME-/-BILLSTABLENAME- tokens that are replaced per doctor. Here
                // the doctor restriction comes only from which tables are included, not from
                // service ownership.
                string selectStringTemplate = 
                @"SELECT BI.BillItemID, BI.BillID, BI.Code, BI.UnitPrice, BI.Quantity, 
					BI.Amount * (1 - B.Type * 2) AS Amount, 
					BI.AmountPlusVat * (1 - B.Type * 2) AS AmountPlusVat, 
					BI.DiscountedPriceID, B.Number, B.Suffix, B.Date, 
					B.ClientSurname + ' ' + B.ClientName AS ClientFullName, B.ClientTaxIDNumber, B.ClientBirthdate,
					B.FinalTotal * (1 - B.Type * 2) AS FinalTotal, B.ClientCity, B.ClientID,
                    DiscountedPrices.DoctorFee AS DiscountedFee, P.Time AS Duration
					FROM -BILLITEMSTABLENAME- AS BI INNER JOIN 
					-BILLSTABLENAME- AS B ON BI.BillID = B.BillID 
                    LEFT JOIN DiscountedPrices ON BI.DiscountedPriceID = DiscountedPrices.ID
					LEFT JOIN Prestations P ON P.Code = BI.Code 
					WHERE (B.Type=0 OR B.Type=1) AND (BI.Description != '' OR BI.Code != '') AND " + 
                    filterString.Replace("BillItems.Code", "BI.Code");


                selectString = "";
                // Doctors that map to the same bills table add only one SELECT, the first one met:
                // for {1, 2, 3} with 2 and 3 sharing a table, two parts are joined.
                List<string> foundTables = new List<string>();
                foreach (int doctorIndex in this.selectedDoctorIndices)
                {
                    string billsTableName = DatabaseHelper.GetBillsTableName(doctorIndex);
                    if (foundTables.Contains(billsTableName))
                    {
                        // saltare!
                        continue;
                    }
                    foundTables.Add(billsTableName);
                    // The separator goes only between parts, never before the first one.
                    if (!String.IsNullOrEmpty(selectString))
                        selectString += "\r\nUNION ALL\r\n";

                    // Doctor 1 uses the query with real table names rather than the template. With
                    // an empty selection no part is added, and the command text becomes just the
                    // ORDER BY clause.
                    if (doctorIndex == 1)
                    {
                        selectString += firstSelectString;
                    }
                    else
                    {
                        string billItemsTableName = DatabaseHelper.GetBillItemsTableName(doctorIndex);
                        selectString += selectStringTemplate.Replace("-BILLITEMSTABLENAME-", billItemsTableName).Replace("-BILLSTABLENAME-", billsTableName);
                    }
                }
            }

            // Order
            selectString += " ORDER BY Code";


            // Replaces the generated adapter's first command, which base.Fill executes. Because
            // ORDER BY is appended after the last part, it sorts the whole UNION ALL result by
            // code.
            this.CommandCollection[0].CommandText = selectString;
        }

        public override int Fill(MedicalCabinetDataSet.BillItemsByTaskListCodeDataTable dataTable)
        {
            Log = "";

            // Clear data table
            dataTable.Rows.Clear();

            // The count returned by Fill is this query's row count, so fee-only copies added later
            // and rows removed as unlinked do not change it.
            int rowCount = base.Fill(dataTable);

            // Fetch complete taskList
            CustomCompleteTaskListAdapter taskListAdapter =
                new CustomCompleteTaskListAdapter(selectedDoctorIndices, dataSet, billing3Settings.ShowHiddenTasks, lab, warehouse);
            // Rebuilt on every Fill with the same doctor and lab/warehouse choices. Hidden
            // services are included only when ShowHiddenTasks is set.
            taskListAdapter.Fill(dataSet.CompleteTaskList);

            // Fetch discounted prices
            CustomDiscountedPricesAdapter discountedPricesAdapter = new CustomDiscountedPricesAdapter(selectedDoctorIndices, dataSet);
            discountedPricesAdapter.Fill(dataSet.DiscountedPrices);

            // Removal is deferred until after the loop, because the loop addresses rows by
            // position.
            List<DataRow> unlinkedRows = new List<DataRow>();

            // n is read once, so fee-only copies appended during the loop are never processed as
            // bill items themselves.
            int n = dataTable.Rows.Count;
            for (int i = 0; i < n; i++)
            {        
                MedicalCabinetDataSet.BillItemsByTaskListCodeRow thisBillItemRow = (MedicalCabinetDataSet.BillItemsByTaskListCodeRow)dataTable.Rows[i];
                string taskCode = thisBillItemRow.Code;

                // Unlinked bill item, search other suitable task codes
                if (String.IsNullOrEmpty(taskCode))
                {
                    // Items without a code skip gender, age and matching, and are marked with
                    // doctor -1.
                    thisBillItemRow.DoctorIndex = -1;
                    thisBillItemRow.DoctorName = "[N/A]";

                    unlinkedRows.Add(thisBillItemRow);                    
                    continue;
                }


                thisBillItemRow.ClientGender = Helpers.GetGenderFromTaxID(thisBillItemRow.ClientTaxIDNumber);
                if (thisBillItemRow.ClientGender == 'N')
                {
                    Log += String.Format("Neutro: {0} {1} {2}\r\n", thisBillItemRow.Number, thisBillItemRow.Date.ToShortDateString(), thisBillItemRow.ClientFullName);
                }

                // Age is measured at the bill date, not today.
                thisBillItemRow.ClientAge = Helpers.GetAgeFromBirthdate(thisBillItemRow.ClientBirthdate, thisBillItemRow.Date);
                if (thisBillItemRow.ClientAge > 85 || thisBillItemRow.ClientAge < 10) {
                    Log += String.Format("Età: {0} {1} {2} ({3})\r\n", thisBillItemRow.Number, thisBillItemRow.Date.ToShortDateString(), thisBillItemRow.ClientFullName, thisBillItemRow.ClientAge);
                }

                // Analyze all task codes with that code
                foreach (DataRow row in dataSet.CompleteTaskList)
                {
                    // Every bill item scans the whole task list, and codes are compared ignoring
                    // case, so "ab1" matches "AB1".
                    MedicalCabinetDataSet.CompleteTaskListRow thisTaskListRow = (MedicalCabinetDataSet.CompleteTaskListRow)row;

                    // If found!
                    if (String.Compare(thisTaskListRow.Code, taskCode, true) == 0)
                    {
                        // Fork result in case
                        if (!thisBillItemRow.IsDoctorIndexNull())
                        {
                            // Duplicate a row!
                            thisBillItemRow = dataTable.AddBillItemsByTaskListCodeRow(
                                thisBillItemRow.BillID, thisBillItemRow.Code, thisBillItemRow.Number, thisBillItemRow.Date, 
                                thisBillItemRow.ClientFullName, thisBillItemRow.ClientTaxIDNumber, thisBillItemRow.FinalTotal, 
                                thisBillItemRow.UnitPrice, thisBillItemRow.Quantity, 
                                thisTaskListRow.DoctorIndex, thisTaskListRow.DoctorName, thisTaskListRow.Description + " (solo compenso)",
                                thisTaskListRow.DoctorFee * thisBillItemRow.Quantity, 
                                thisBillItemRow.Amount, thisBillItemRow.AmountPlusVat, thisBillItemRow.DiscountedPriceID,
                                true,
                                thisBillItemRow.BillAdvance, thisBillItemRow.Paid, "", thisBillItemRow.ClientCity,
                                thisBillItemRow.ClientID, thisBillItemRow.CategoryName, thisBillItemRow.DiscountedFee, 
                                thisBillItemRow.DiscountCompany, thisBillItemRow.Duration,
                                thisBillItemRow.Suffix, thisBillItemRow.DoctorFeeVAT, thisBillItemRow.ClientGender, thisBillItemRow.ClientAge, thisBillItemRow.ClientBirthdate);
                            // Overwrites the fee passed to the copy, so a discounted fee or the
                            // percentage scaling applies to copies too.
                            MakeDiscountedFee(thisBillItemRow, thisTaskListRow);
                        }
                        else
                        {
                            // Ok!
                            thisBillItemRow.DoctorIndex = thisTaskListRow.DoctorIndex;
                            thisBillItemRow.DoctorName = thisTaskListRow.DoctorName;
                            // If any assignment in this block throws, TaskName becomes "[N/A]" and
                            // the fields not yet assigned stay as they were.
                            try
                            {
                                thisBillItemRow.TaskName = thisTaskListRow.Description;

                                if (adjustDoctorFeeByPercentages)
                                {
                                    // This fee is recomputed by MakeDiscountedFee right after the
                                    // block, which assigns DoctorFee in every case.
                                    double ratio = thisBillItemRow.UnitPrice / thisTaskListRow.Cost;
                                    thisBillItemRow.DoctorFee = thisTaskListRow.DoctorFee * ratio * thisBillItemRow.Quantity;
                                }
                                else {
                                    thisBillItemRow.DoctorFee = thisTaskListRow.DoctorFee * thisBillItemRow.Quantity;
                                }

                                // An empty or missing category name is shown as "[Nessuna]".
                                if (String.IsNullOrEmpty(thisTaskListRow.CategoryName)) thisBillItemRow.CategoryName = "[Nessuna]";
                                else thisBillItemRow.CategoryName = thisTaskListRow.CategoryName;
                            }
                            catch
                            {
                                thisBillItemRow.TaskName = "[N/A]";
                            }

                            MakeDiscountedFee(thisBillItemRow, thisTaskListRow);

                            // Difference over the whole line, not per unit. For type-1 bills both
                            // amounts are negative, so it is zero or below and no fee VAT is set.
                            // Their fee has also been made negative by then.
                            float unitVATAmount = (float)(thisBillItemRow.AmountPlusVat - thisBillItemRow.Amount);

                            if (thisBillItemRow.DoctorFee > 0 && unitVATAmount > 0)
                            {
                                int doctorIndex = thisTaskListRow.DoctorIndex;
                                Doctor doctor = DatabaseHelper.GetDoctor(doctorIndex);
                                if (doctor.DoctorFeeUsesVAT)
                                {
                                    // Fee VAT is a fixed 22% of the line's fee as paid; e.g. a fee
                                    // of 50 on 2 units gives 22.
                                    thisBillItemRow.DoctorFeeVAT = (float)thisBillItemRow.DoctorFee * 0.22f;
                                }
                            }
                        }

                    }
                    // End if
                }
                // End foreach all tasks

                // Unlinked!
                if (thisBillItemRow.IsDoctorIndexNull())
                {
                    thisBillItemRow.DoctorIndex = -1;
                    thisBillItemRow.DoctorName = "[N/A]";

                    unlinkedRows.Add(thisBillItemRow);
                }
            }
            // End for all bill items

            
            // Remove unlinked entries
            if (!billing3Settings.showUnlinkedTaskCodes)
            {
                foreach (DataRow row in unlinkedRows)
                {
                    dataTable.Rows.Remove(row);
                }
            }

            // Build bills table for drill down reports
            List<int> addedBills = new List<int>();

            // Cleared and refilled on every Fill. Each bill gets one row, which takes its doctor
            // from the first of its items met in table order.
            dataSet.BillsByTaskListCode.Clear();
            // This reads the data set's table rather than the dataTable argument, so the per-bill
            // rows match the filled items only when the caller passes that same table.
            foreach (DataRow row in dataSet.BillItemsByTaskListCode)
            {
                MedicalCabinetDataSet.BillItemsByTaskListCodeRow thisBillItemRow = (MedicalCabinetDataSet.BillItemsByTaskListCodeRow)row;

                if (!addedBills.Contains(thisBillItemRow.BillID))
                {
                    addedBills.Add(thisBillItemRow.BillID);

                    dataSet.BillsByTaskListCode.AddBillsByTaskListCodeRow(
                        thisBillItemRow.BillID, thisBillItemRow.Number, thisBillItemRow.Date, thisBillItemRow.ClientFullName,
                        thisBillItemRow.ClientTaxIDNumber, thisBillItemRow.FinalTotal, thisBillItemRow.DoctorIndex, thisBillItemRow.DoctorName,
                        thisBillItemRow.ClientCity, thisBillItemRow.Suffix
                    );
                }
            }

            return rowCount;
        }

        /// <summary>
        /// A discounted fee from the query's join wins unless it is null or -1: 20 on 3 units gives
        /// 60. Otherwise the list fee times quantity is used, scaled when
        /// adjustDoctorFeeByPercentages is set. A positive fee on a line with negative
        /// AmountPlusVat is negated, so the example becomes -60. A fee that is already negative is
        /// left as it is.
        /// </summary>
        private void MakeDiscountedFee(MedicalCabinetDataSet.BillItemsByTaskListCodeRow billItemRow, MedicalCabinetDataSet.CompleteTaskListRow taskRow)
        {
            if(!billItemRow.IsDiscountedFeeNull() && billItemRow.DiscountedFee != -1)
                billItemRow.DoctorFee = billItemRow.DiscountedFee * billItemRow.Quantity;
            else
            {
                if (adjustDoctorFeeByPercentages)
                {
                    double ratio = billItemRow.UnitPrice / taskRow.Cost;
                    billItemRow.DoctorFee = taskRow.DoctorFee * ratio * billItemRow.Quantity;
                }
                else {
                    billItemRow.DoctorFee = taskRow.DoctorFee * billItemRow.Quantity;
                }
            }

            // Is this a note of credit?
            if (billItemRow.AmountPlusVat < 0 && billItemRow.DoctorFee > 0)
                billItemRow.DoctorFee *= -1;   
        }
    }
}
