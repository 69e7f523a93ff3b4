using System.Collections.Generic;
using System.Windows.Forms;

namespace Brividor.VelriTra.Office
{
    /// <summary>
    /// Lists the operations a synchronisation found, contacts first and then appointments,
    /// in the order they will be applied. OK applies them, Cancel applies nothing.
    /// </summary>
    public partial class OutlookRecapDialog : Form
    {
        /// <summary>
        /// dbToOutlook tells the direction: true when the changes go to Outlook, false when they go
        /// to the database.
        /// </summary>
        public OutlookRecapDialog(List<AppointmentSyncOperation> appointmentOperations, List<ContactSyncOperation> contactOperations, bool dbToOutlook)
        {
            InitializeComponent();
            string target = dbToOutlook ? "Outlook" : "Doctor's Office";
            summaryLabel.Text = string.Format("Changes to make in {0}: {1} contacts, {2} appointments. OK applies them.",
                target, contactOperations.Count, appointmentOperations.Count);

            foreach (ContactSyncOperation operation in contactOperations)
            {
                string name;
                // The side that drives the change names the item; a delete names the only side left.
                if (operation.dbContact != null && (dbToOutlook || operation.outlookContact == null))
                    name = operation.dbContact.Surname + " " + operation.dbContact.Name;
                else
                    name = operation.outlookContact.LastName + " " + operation.outlookContact.FirstName;
                AddRow(operation.type, "Contact", name);
            }
            foreach (AppointmentSyncOperation operation in appointmentOperations)
            {
                string description;
                if (operation.dbAppointment != null && (dbToOutlook || operation.outlookAppointment == null))
                    description = operation.dbAppointment.DateTime.ToString("g") + " " + (dbToOutlook ? operation.dbAppointmentSubject : operation.dbAppointment.Subject);
                else
                    description = operation.outlookAppointment.Start.ToString("g") + " " + operation.outlookAppointment.Subject;
                AddRow(operation.type, "Appointment", description);
            }
        }

        private void AddRow(SyncOperationType type, string kind, string description)
        {
            ListViewItem item = new ListViewItem(type.ToString());
            item.SubItems.Add(kind);
            item.SubItems.Add(description);
            operationsListView.Items.Add(item);
        }
    }
}
