/*
 * Extends the task-list-code bill-item fill so that each item's discount fields name the company
 * linked to the item's client. After the base fill it loads every contact link and every client.
 * For each row with a nonzero ClientID it finds links that have the client on either side and
 * treats the other side as the company. It writes that company's ClientID and "Surname Name" into
 * DiscountedPriceID and DiscountName. Rows with no link, or whose linked contact is not among the
 * clients, get 0 and "N/A". Rows with ClientID 0 keep the values from the base fill.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters;
using System.Windows.Forms;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
	class CustomBillItemsByCompanyAdapter : CustomBillItemsByTaskListCodeAdapter
	{
		public CustomBillItemsByCompanyAdapter(MedicalCabinetDataSet dataSet, string dateFilter, Billing3Settings billing3Settings, int[] selectedDoctorIndices = null)
			: base(selectedDoctorIndices, dataSet, dateFilter, billing3Settings, true, true)
		{

		}
		public override int Fill(MedicalCabinetDataSet.BillItemsByTaskListCodeDataTable dataTable)
		{
			int returnValue = base.Fill(dataTable);
			ContactLinksTableAdapter clta = new ContactLinksTableAdapter();
			clta.Fill(dataSet.ContactLinks);
			Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters.ClientsTableAdapter cta = new MedicalCabinetDataSetTableAdapters.ClientsTableAdapter();
			cta.Fill(dataSet.Clients, true);

			List<string> uniqueCompaniesList = new List<string>();
			foreach (DataRow row in dataTable.Rows)
			{
				MedicalCabinetDataSet.BillItemsByTaskListCodeRow editingRow = (MedicalCabinetDataSet.BillItemsByTaskListCodeRow)row;
				if (editingRow.ClientID != 0)
				{
					// The filter matches the client on either side of a link. For ClientID 42 it
					// reads "FirstContactID = 42 OR SecondContactID = 42".
					DataRow[] foundRows = dataSet.ContactLinks.Select(string.Format("FirstContactID = {0} OR SecondContactID = {0}", editingRow.ClientID));
					if (foundRows.Length == 0)
					{
						editingRow.DiscountedPriceID = 0;
						editingRow.DiscountName = "N/A";
						continue;
					}
					int companyID = 0;
					// Links are tried in order, and the first one whose other side exists in
					// Clients wins because of the break.
					foreach (DataRow foundRow in foundRows)
					{
						MedicalCabinetDataSet.ContactLinksRow clientsRow = (MedicalCabinetDataSet.ContactLinksRow)foundRow;
						if (clientsRow.FirstContactID == editingRow.ClientID)
							companyID = clientsRow.SecondContactID;
						else if (clientsRow.SecondContactID == editingRow.ClientID)
							companyID = clientsRow.FirstContactID;
						else
							MessageBox.Show("ERROR IN CONTACT LINKS: " + editingRow.ClientFullName);
						MedicalCabinetDataSet.ClientsRow companyRow = dataSet.Clients.FindByClientID(companyID);
						if (companyRow != null)
						{
							editingRow.DiscountedPriceID = companyRow.ClientID;
							editingRow.DiscountName = companyRow.Surname + " " + companyRow.Name;
							break;
						}
					}
					// No linked contact exists in Clients: the base fill's discount is replaced too.
					if (dataSet.Clients.FindByClientID(companyID) == null)
					{
						editingRow.DiscountedPriceID = 0;
						editingRow.DiscountName = "N/A";
					}
				}
				else
				{
					continue;
				}
			}

			return returnValue;
		}
	}
}
