namespace Brividor.DoctorsOffice.StatisticsAndReports {
    using System;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// For Bills table adapter custom, for Authorizable users (not authorized).
/// Overrides base class, to set filtered command. Twin of CustomBillItemsAdapter: the same
/// tables, filters and doctor choice, so the bills match their items.
/// </summary>
internal class CustomBillsAdapter : MedicalCabinetDataSetTableAdapters.BillsTableAdapter {

    /// <summary>
    /// Builds the bills query for the doctor in selectedIndex, where 0 means all doctors.
    /// dateFilter is pasted verbatim after AND, so it must be a valid condition on Bills.
    /// </summary>
    public CustomBillsAdapter(int selectedIndex, int doctorCount, string dateFilter, int paymentMethod = 0) :
        base() {

            // Type 1 totals are negated as in CustomBillItemsAdapter: 1 - 1 * 2 = -1.
            string commandtextexisting = "SELECT     Bills.BillID, Bills.Number, Bills.Suffix, Bills.Date, Bills.Type, Bills.ClientID, " +
                                          "  Bills.ClientSurname + ' ' + Bills.ClientName AS ClientFullName, Bills.ClientTaxIDNumber, " +
                                          "  Bills.FinalTotal * (1 - Bills.Type * 2) AS FinalTotal, Bills.PaymentMethod, Bills.AdvancePaymentMethod, " +
                                          "  Bills.Advance, Bills.Paid, Bills.DoctorIndex " +
                                          "FROM -BILLSTABLENAME- AS Bills " +
                                          "WHERE (Bills.Type=0 OR Bills.Type=1) AND " + dateFilter;
            string commandtext = commandtextexisting.Replace("-BILLSTABLENAME-", "Bills");

            // 0 means no payment filter.
            if (paymentMethod != 0) {
                commandtext += " AND PaymentMethod = " + paymentMethod;
                commandtextexisting += " AND PaymentMethod = " + paymentMethod;
            }

            if (DatabaseHelper.BillingIsShared) {
                // New system (shared tables) - everything in first table
                this.CommandCollection[0].CommandText = commandtext + " ORDER BY Number";
            }
            else if (selectedIndex == 0) {
                // Old system All - union of the doctors' bills tables, each table once
                string newcommandtext = commandtext;
                List<string> aggregatedBillTables = new List<string>();
                aggregatedBillTables.Add(DatabaseHelper.GetBillsTableName(1));
                for (int i = 2; i <= doctorCount; i++) {
                    string bTable = DatabaseHelper.GetBillsTableName(i);
                    if (!aggregatedBillTables.Contains(bTable)) {
                        aggregatedBillTables.Add(bTable);
                        newcommandtext += "\r\nUNION ALL\r\n";
                        newcommandtext += commandtextexisting.Replace("-BILLSTABLENAME-", bTable);
                    }
                }
                newcommandtext += " ORDER BY Number";
                this.CommandCollection[0].CommandText = newcommandtext;
            }
            else {
                // Old system Doctor N
                string bTable = DatabaseHelper.GetBillsTableName(selectedIndex);
                this.CommandCollection[0].CommandText = commandtextexisting.Replace("-BILLSTABLENAME-", bTable) + " ORDER BY Number";
            }
    }

    /// <summary>
    /// Fills the bills and, in the same data set, the payment modes their PaymentMethod and
    /// AdvancePaymentMethod point to: the lines of PaymentMethodsString, numbered from 1 (0 is
    /// "no payment method").
    /// </summary>
    public override int Fill(MedicalCabinetDataSet.BillsDataTable dataTable) {
        MedicalCabinetDataSet dataSet = dataTable.DataSet as MedicalCabinetDataSet;
        if (dataSet != null) {
            dataSet.PaymentModeDataTable.Clear();
            string[] names = Properties.Resources.PaymentMethodsString.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < names.Length; i++) {
                MedicalCabinetDataSet.PaymentModeDataTableRow mode = dataSet.PaymentModeDataTable.NewPaymentModeDataTableRow();
                mode.PaymentMode = i + 1;
                mode.PaymentName = names[i];
                dataSet.PaymentModeDataTable.AddPaymentModeDataTableRow(mode);
            }
        }
        return base.Fill(dataTable);
    }

}

}
