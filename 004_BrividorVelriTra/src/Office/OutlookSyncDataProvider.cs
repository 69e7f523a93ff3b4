using System;
using System.Collections.Generic;

namespace Brividor.VelriTra.Office
{
    /// <summary>
    /// Abstract object to be used for data syncronization (of appointments and contacts)
    /// between an external Outlook PST/OST file (other but the default one) and a Outlook application instance.
    /// </summary>
    public abstract class OutlookSyncDataProvider
    {
        #region Appointment CRUD
        /// <summary>
        /// Creates a appointment with the data saved into the passed object.
        /// Returns the newly created appointment unique ID.
        /// </summary>
        /// <param name="newAppointment"></param>
        /// <returns></returns>
        public abstract int CreateAppointment(GenericAppointment newAppointment);


        /// <summary>
        /// Updates an appointment with the data saved into the passed object.
        /// Returns true if the update was performed with success, else false.
        /// </summary>
        /// <param name="appointment"></param>
        /// <returns></returns>
        public abstract bool ModifyAppointment(GenericAppointment appointment);

        /// <summary>
        /// Delete the selected appointment.
        /// Returns true if the appointment was deleted with success, 
        /// false if no appointment was found.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public abstract bool DeleteAppointment(int id);
        #endregion

        #region Contact CRUD
        /// <summary>
        /// Creates a new contact with the data saved into the passed object.
        /// Returns the newly created contact unique ID.
        /// </summary>
        /// <param name="newContact"></param>
        /// <returns></returns>
        public abstract int CreateContact(GenericContact newContact);

        /// <summary>
        /// Updates a contact with the data saved into the passed object.
        /// Returns true if the update was performed with success, else false.
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        public abstract bool ModifyContact(GenericContact contact);

        /// <summary>
        /// Delete the selected contact.
        /// Returns true if the contact was deleted with success, 
        /// false if no contact was found.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public abstract bool DeleteContact(int id);
        #endregion

        #region Appointment Data Retrieving
        /// <summary>
        /// Returns a list with all the appointments.
        /// </summary>
        /// <returns></returns>
        public abstract List<GenericAppointment> GetAllAppointments();

        /// <summary>
        /// Returns a list filled with the found appointments for the requested date range.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public abstract List<GenericAppointment> GetAppointmentsInRange(DateTime from, DateTime to);

        /// <summary>
        /// Fills an already allocated list with all the appointments.
        /// </summary>
        /// <param name="appointmentsToFill"></param>
        /// <returns></returns>
        public abstract int FillAppointmentList(List<GenericAppointment> appointmentsToFill);
        #endregion

        #region Contact Data Retrieving
        /// <summary>
        /// Returns a list with all the contacts found
        /// </summary>
        /// <returns></returns>
        public abstract List<GenericContact> GetAllContacts();

        /// <summary>
        /// Returns a list filled with the contacts that are attendees on the given appointments.
        /// </summary>
        /// <param name="appointments"></param>
        /// <returns></returns>
        public abstract List<GenericContact> GetContactsForAppointments(List<GenericAppointment> appointments);

        /// <summary>
        /// Fills an already allocated list with the contact objects found.
        /// </summary>
        /// <param name="contactsToFill"></param>
        /// <returns></returns>
        public abstract int FillContactList(List<GenericContact> contactsToFill);

        /// <summary>
        /// Returns the contact object associated with the given ID.
        /// </summary>
        /// <param name="contactID"></param>
        /// <returns></returns>
        public abstract GenericContact GetContactByID(int contactID);
        #endregion
    }
}
