/*
 * Replaces the generated adapter's select with one that joins each discounted price to the name of
 * its price list. When doctor indices are given, it keeps only the prices of prestations that
 * belong to those doctors.
 */
using System;
using Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    /// <summary>
    /// Loads the discounted prices, with their price list's name, of the selected doctors'
    /// prestations; a null selection loads every discounted price.
    /// </summary>
    class CustomDiscountedPricesAdapter : DiscountedPricesTableAdapter
    {
        private MedicalCabinetDataSet dataSet;

        public CustomDiscountedPricesAdapter(int[] selectedDoctorIndices, MedicalCabinetDataSet dataSet)
        {
            this.dataSet = dataSet;

            string selectString = @"SELECT DP.ID, DP.DiscountedPriceListID, DPL.Name AS DiscountedPriceListName, DP.PrestationID, DP.DoctorFee
                FROM DiscountedPrices DP
                LEFT JOIN DiscountedPriceLists DPL ON DPL.DiscountedPriceListID = DP.DiscountedPriceListID";

            // A null array and an empty array both skip the WHERE clause, so an empty selection
            // loads every price, not none.
            if (selectedDoctorIndices != null && selectedDoctorIndices.Length > 0)
            {
                // For the indices {1, 3}, ids becomes "1,3" and the clause ends with DoctorIndex
                // IN (1,3).
                string ids = String.Join(",", Array.ConvertAll<int, string>(selectedDoctorIndices, i => i.ToString()));
                selectString += String.Format(" WHERE DP.PrestationID IN (SELECT PrestationID FROM Prestations WHERE DoctorIndex IN ({0}))", ids);
            }

            // Overwrites the base adapter's first command, which is the one Fill runs.
            this.CommandCollection[0].CommandText = selectString;
        }
    }
}
