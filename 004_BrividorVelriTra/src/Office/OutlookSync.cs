/*
 * Holds the data types used to sync appointments and contacts between the program's database and
 * Outlook, with no sync logic of its own. A SyncOperation records which of create, modify or
 * delete to do, and its subclasses pair a database item with its Outlook COM item.
 * OutlookSyncOptions keeps one set of date ranges and create, modify and delete choices for each
 * direction, plus lists of custom property names. GenericAppointment is a plain record of an
 * appointment's fields, linked contact IDs and named custom values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Serialization;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Brividor.VelriTra.Office
{
    public class SyncOperation
    {
        /// <summary>
        /// The kind of change to apply: Create, Modify or Delete.
        /// </summary>
        public SyncOperationType type;
    }

    public class ContactSyncOperation : SyncOperation
    {
        /// <summary>
        /// Both sides start out null.
        /// </summary>
        public GenericContact dbContact = null;
        public Outlook._ContactItem outlookContact = null;
    }

    public class AppointmentSyncOperation : SyncOperation
    {
        public GenericAppointment dbAppointment = null;
        public Outlook._AppointmentItem outlookAppointment = null;
        /// <summary>
        /// The subject defaults to an empty string, while the contact defaults to null.
        /// </summary>
        public string dbAppointmentSubject = "";
        public string dbAppointmentContact = null;
    }
    //classe che rappresenta i parametri di sincronizzazione
    //è una classe riferimento perché servono solo due istanze per calcolare le modifiche se
    //viene utilizzato "Annulla" nei parametri di sincr.
    [Serializable]
    public class OutlookSyncOptions
    {
        //appointment options
        public bool addContactInSubject = true;
        /// <summary>
        /// The dbOu fields and the ouDB fields are parallel sets; their defaults differ only in
        /// contacts to sync, Yes for dbOu and Some for ouDB.
        /// </summary>
        public FromDatePreset dbOuFromDatePreset = FromDatePreset.AWeekAgo;
        public ToDatePreset dbOuToDatePreset = ToDatePreset.OneMonthFromNow;
        public TriState dbOuContactsToSync = TriState.Yes;
        public TriState dbOuHowCreate = TriState.Yes;
        public TriState dbOuHowModify = TriState.Yes;
        /// <summary>
        /// Delete defaults to Some in both sets, while create and modify default to Yes.
        /// </summary>
        public TriState dbOuHowDelete = TriState.Some;

        public FromDatePreset ouDBFromDatePreset = FromDatePreset.AWeekAgo;
        public ToDatePreset ouDBToDatePreset = ToDatePreset.OneMonthFromNow;
        public TriState ouDBContactsToSync = TriState.Some;
        public TriState ouDBHowCreate = TriState.Yes;
        public TriState ouDBHowModify = TriState.Yes;
        public TriState ouDBHowDelete = TriState.Some;

        //custom properties options
        //propriera come "nome_attributo"
        public List<string> appointmentCustomProperties = new List<string>();
        public List<string> contactCustomProperties = new List<string>();
    }

    public class GenericAppointment
    {
        private int id;
        private DateTime dateTime;
        private int durationMinutes;
        private string subject;
        private DateTime lastModified;
        private DateTime created;
        private bool useLastModified;
        private string location;
        private string body;
        /// <summary>
        /// The list is created once and exposed through a get-only property, so callers add or
        /// remove contact IDs on this same instance.
        /// </summary>
        private List<int> contactIDs
            = new List<int>();
        /// <summary>
        /// Unlike ContactIDs, this dictionary can be replaced through its setter, so it may be null
        /// if a caller assigns null.
        /// </summary>
        private Dictionary<string, object> customProperties
            = new Dictionary<string, object>();

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public List<int> ContactIDs
        {
            get { return contactIDs; }
        }

        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }
        public int DurationMinutes
        {
            get { return durationMinutes; }
            set { durationMinutes = value; }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }
        public DateTime LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }
        public DateTime Created
        {
            get { return created; }
            set { created = value; }
        }
        public bool UseLastModified
        {
            get { return useLastModified; }
            set { useLastModified = value; }
        }
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        public string Body
        {
            get { return body; }
            set { body = value; }
        }
        public Dictionary<string, object> CustomProperties
        {
            get { return customProperties; }
            set { customProperties = value; }
        }
    }
}//end namespace
