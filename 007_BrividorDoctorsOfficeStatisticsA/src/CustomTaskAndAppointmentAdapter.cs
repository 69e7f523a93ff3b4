namespace Brividor.DoctorsOffice.StatisticsAndReports {
    using System;

/// <summary>
/// For Tasks (in Appointments) table adapter custom, for Authorizable users (not authorized).
/// Overrides base class, to set filtered command
/// </summary>
internal class CustomTaskAndAppointmentAdapter : MedicalCabinetDataSetTableAdapters.TasksTableAdapter {
    
    public CustomTaskAndAppointmentAdapter(int selectedDoctorIndex, 
                                             string dateFilter) :
        base() {

        string commandText = "SELECT PrestationsInAppointments.PrestationInAppointmentID AS ID, Prestations.Name, Prestations.Time, " +
                             "  Prestations.Cost, Prestations.Code, " +
                             "  Appointments.Description, Appointments.DateAndTime, Appointments.AppointmentID, " +
                             "  C.Name AS CATEGORY, D.Surname + ' ' + D.Name AS DoctorName " +
                            "FROM PrestationsInAppointments INNER JOIN " +
                            "  Appointments ON PrestationsInAppointments.AppointmentID = Appointments.AppointmentID INNER JOIN " +
                            "  Prestations ON PrestationsInAppointments.PrestationID = Prestations.PrestationID " +
                            "  LEFT JOIN Categories C ON C.ID = Prestations.Category " +
                            "  INNER JOIN Doctors D ON D.DoctorIndex = Appointments.DoctorIndex " +
                            "WHERE " + dateFilter;
        // Index 0 and 1 read the unsuffixed tables. Any other index renames every "Appointments" in the
        // text, including PrestationsInAppointments and anything in dateFilter, so doctor 3 reads
        // Appointments_3 and PrestationsInAppointments_3.
        if (selectedDoctorIndex > 1) {
            commandText = commandText.Replace("Appointments", "Appointments_" + selectedDoctorIndex);
        }
        // Appended after the rename. DateAndTime contains no "Appointments", so it stays as is.
        commandText += " ORDER BY DateAndTime";
        this.CommandCollection[0].CommandText = commandText;


    }
}
}
