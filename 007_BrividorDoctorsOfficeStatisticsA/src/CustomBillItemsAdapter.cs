/*
 * Builds the SELECT behind a bill-items table adapter. The query joins each item to its bill and
 * filters by a caller-supplied date condition and an optional payment method. Depending on whether
 * billing tables are shared, it queries one table pair, unions one query per distinct per-doctor
 * bills table, or targets a single doctor's tables. The result replaces the adapter's first
 * command text.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports {
    using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// For BillItems table adapter custom, for Authorizable users (not authorized).
/// Overrides base class, to set filtered command
/// </summary>
internal class CustomBillItemsAdapter : MedicalCabinetDataSetTableAdapters.BillItemsTableAdapter {

    /// <summary>
    /// selectedIndex 0 means all doctors and any other value means that one doctor. doctorCount
    /// bounds the union loop, dateFilter is appended as SQL text to every SELECT, and paymentMethod
    /// 0 applies no payment filter.
    /// </summary>
    public CustomBillItemsAdapter(int selectedIndex, int doctorCount, string dateFilter, int paymentMethod = 0) :
        base() {

            /// WARNING
            /// Modifications here has to be applied also to 
            /// LoadEXISTING in StatisticsAndReportsForm.cs

            string commandtext = "SELECT     BillItems.BillItemID AS ID, BillItems.BillID, BillItems.Code, " +
                                                      "  BillItems.Description, BillItems.Quantity, BillItems.UnitPrice, " +
                                                      "  BillItems.UnitName, BillItems.Amount * (1 - Bills.Type * 2) AS Amount, " +
                                                      "  BillItems.VatPercent, BillItems.AmountPlusVat  * (1 - Bills.Type * 2) AS AmountPlusVat, " +
                                                      "  Bills.Date, Bills.Number AS BillNumber, BillItems.DiscountedPriceID, BillItems.DoctorIndex " +
                                                      "FROM BillItems INNER JOIN " +
                                                      "  Bills ON BillItems.BillID = Bills.BillID " +
                                                      "WHERE (Bills.Type=0 OR Bills.Type=1) AND " + dateFilter;


            // (1 - Bills.Type * 2) is 1 for type 0 and -1 for type 1, so a type-1 bill with Amount
            // 50 yields -50 and sums come out net. The placeholders are swapped for a doctor's
            // table names and aliased back to BillItems and Bills, so the shared column list still
            // applies.
            string commandtextexisting = "SELECT     BillItems.BillItemID AS ID, BillItems.BillID, BillItems.Code, " +
                                          "  BillItems.Description, BillItems.Quantity, BillItems.UnitPrice, " +
                                          "  BillItems.UnitName, BillItems.Amount * (1 - Bills.Type * 2) AS Amount, " +
                                          "  BillItems.VatPercent, BillItems.AmountPlusVat * (1 - Bills.Type * 2) AS AmountPlusVat, " +
                                          "  Bills.Date, Bills.Number AS BillNumber, BillItems.DiscountedPriceID, BillItems.DoctorIndex " +
                                          "FROM -BILLITEMSTABLENAME- AS BillItems INNER JOIN " +
                                          "  -BILLSTABLENAME- AS Bills ON BillItems.BillID = Bills.BillID " +
                                          "WHERE (Bills.Type=0 OR Bills.Type=1) AND " + dateFilter;

            // The same condition goes on both texts, so every SELECT in a union filters alike.
            if (paymentMethod != 0) {
                commandtext += " AND PaymentMethod = " + paymentMethod;
                commandtextexisting += " AND PaymentMethod = " + paymentMethod;
            }

            // Shared tables: one query, and no ORDER BY is added.
            if (DatabaseHelper.BillingIsShared) {
                // New system (shared tables) - everything in first table
                this.CommandCollection[0].CommandText = commandtext;
            }
            else if (selectedIndex == 0) {
                // Old system All - Build union of sql commands
                string newcommandtext = commandtext;
                // Seeded with doctor 1's bills table name, standing for the first SELECT. A doctor
                // i whose bills table name is already listed adds no SELECT, so with doctorCount
                // 3, where doctor 2 returns the same name as doctor 1, the union holds two
                // SELECTs.
                List<string> aggregatedBillTables = new List<string>();
                aggregatedBillTables.Add(DatabaseHelper.GetBillsTableName(1));
                for (int i = 2; i <= doctorCount; i++) {
                    string bTable = DatabaseHelper.GetBillsTableName(i);
                    if (!aggregatedBillTables.Contains(bTable)) {
                        string bitTable = DatabaseHelper.GetBillItemsTableName(i);

                        aggregatedBillTables.Add(DatabaseHelper.GetBillsTableName(i));
                        newcommandtext += "\r\nUNION ALL\r\n";

                        newcommandtext += commandtextexisting.Replace("-BILLITEMSTABLENAME-", bitTable).Replace("-BILLSTABLENAME-", bTable);
                    }
                }
                // Appended once after the last SELECT, so it orders the whole UNION ALL result.
                newcommandtext += " ORDER BY BillNumber";
                this.CommandCollection[0].CommandText = newcommandtext;
            }
            else {
                // Old system Doctor N - Build commandtext
                string bTable = DatabaseHelper.GetBillsTableName(selectedIndex);
                string bitTable = DatabaseHelper.GetBillItemsTableName(selectedIndex);
                string newcommandtextexisting = commandtextexisting.Replace("-BILLITEMSTABLENAME-", bitTable).Replace("-BILLSTABLENAME-", bTable);
                newcommandtextexisting += " ORDER BY BillNumber";

                this.CommandCollection[0].CommandText = newcommandtextexisting;
            }

        }

}

}
