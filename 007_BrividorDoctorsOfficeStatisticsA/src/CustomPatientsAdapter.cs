/*
 * Replaces a clients table adapter's first command with a patient query that adds the referral
 * name, an optional WHERE filter given as SQL text, and sorting by surname.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports {
using Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters;

public class CustomPatientsAdapter : ClientsTableAdapter {

    private MedicalCabinetDataSet dataSet;


    public CustomPatientsAdapter(MedicalCabinetDataSet dataSet,
                                 string filter = null):
        base() {

            /// WARNING
            /// Modifications here have to apply to LoadEXISTING in StatisticsAndReportForm.cs


            this.dataSet = dataSet;

            // The LEFT JOIN keeps patients with no matching referral; their Referral column is
            // null.
            string commandText = "SELECT   ClientID AS ID, Surname, Clients.Name, Sex, BirthDate, BirthPlace, Address, PostalCode, City, " +
                                 "  Province, PhoneNumber, MobileNumber, OfficeNumber, TaxIDNumber, TaxIDNumber2, SSNumber, Profile, " +
                                 "  PrivacyModule, DidNotCome, Email, Profession, CreationDate, R.Name AS Referral, OtherID, Category, " +
                                 "  ExtraXML" + 
                                 "  FROM Clients LEFT JOIN Referrals R ON ReferralID=R.ID ";


            // A null or empty filter leaves the query unfiltered; PatientsReportDialog passes null
            // when neither filter checkbox is set.
            if (!string.IsNullOrEmpty(filter))
                commandText += " WHERE " + filter;

            commandText += " ORDER BY Surname";

            this.CommandCollection[0].CommandText = commandText;
        }


}
}
