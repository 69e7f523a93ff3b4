/*
 * Builds the select command for the list of codes that bill items can match. It takes the services
 * of the selected doctors with doctor name and category, optionally adding lab tests and warehouse
 * items mapped onto the same ten columns. Only the services part is restricted by doctor and by
 * the disabled flag. The lab and warehouse parts are always added whole when included.
 */
using System;
using System.Linq;
using Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    class CustomCompleteTaskListAdapter : CompleteTaskListTableAdapter
    {
        private MedicalCabinetDataSet dataSet;

        public CustomCompleteTaskListAdapter(int[] selectedDoctorsIndices, MedicalCabinetDataSet dataSet, bool includeDisabledTasks, bool includeLab = true, bool includeWarehouse = true)
        {
            this.dataSet = dataSet;

            string selectString = null;

            string[] strings = Array.ConvertAll<int, string>(selectedDoctorsIndices, i => i.ToString());
            string ids = String.Join(",", strings);

            // INNER JOIN drops services whose doctor index has no Doctors row. LEFT JOIN keeps
            // services without a category, leaving CategoryName null.
            selectString = String.Format(@"SELECT PrestationID, P.[Name], Code, Description, Cost, DoctorFee, Time, 
				(Doctors.Surname + ' ' + Doctors.Name) AS DoctorName, P.DoctorIndex, C.Name AS CategoryName
				FROM Prestations AS P 
				INNER JOIN Doctors ON Doctors.DoctorIndex = P.DoctorIndex
                LEFT JOIN Categories C ON C.ID = P.Category WHERE P.DoctorIndex IN ({0}) ", ids);
            // Appended before any UNION ALL, so the disabled filter applies only to services.
            if (!includeDisabledTasks)
                selectString += " AND P.Disabled = 0";

            if (includeLab)
            {
                // Lab tests appear as services of doctor index 1000 with a zero fee; IDs are
                // negated so they never share PrestationID values with services.
                selectString += @"
UNION ALL
                 
SELECT -[LabTestID]
      ,[OfficialDescription]
      ,[Code]
      ,[Description]
      ,[DefaultPrivatePrice],
      0
      ,[DaysRequired],
      ' Laboratorio',
      1000,
      'Laboratorio'
  FROM [MedicalCabinet].[dbo].[LabTests]  
";
            }

            if (includeWarehouse)
            {
                // Warehouse items get IDs offset by 100000, doctor index 100000, name "
                // Magazzino", and zero fee and time. Items with a null code are skipped.
                selectString +=
  @"UNION ALL
  
  SELECT [ID] + 100000
      ,[Name]
      ,[Code]
      ,[Description]
      ,[CostRetail]
      ,0
      ,0
      ,' Magazzino'
      ,100000
      ,[Category]      
  FROM [MedicalCabinet].[dbo].[WarehouseItems] WHERE Code IS NOT NULL
";
            }



            // In a UNION the sort uses the first SELECT's column names, so rows are ordered by
            // doctor index and then by code across all parts.
            selectString += " ORDER BY P.DoctorIndex, Code";

            this.CommandCollection[0].CommandText = selectString;
        }
    }
}
