/*
 * Holds one contact's names, birth data, addresses, phones, email, profession, tax ids, free text
 * and timestamps as plain get/set properties with no validation or change tracking. Only BirthDate
 * alters what it stores, dropping the time of day, and FullName is computed from two other fields
 * rather than stored. Extra values that have no property of their own go into a name-keyed
 * dictionary of objects.
 */
using System;
using System.Collections.Generic;

namespace Brividor.VelriTra.Office
{
    /// <summary>
    /// Represents a contact, with all its main informations.
    /// It can be used to interact with MS Outlook, Akonadi contact lists or other personal information managers.
    /// </summary>    
    public class GenericContact
    {
        private int id;

        private string surname;

        private string name;

        /// <summary>
        /// Null means the birth date is unknown; when set, it holds a date whose time is 00:00.
        /// </summary>
        private DateTime? birthDate = null;

        private string birthPlace;

        private string homeAddress;

        private string businessAddress;

        private string otherAddress;

        private string homePhone;

        private string mobilePhone;

        private string businessPhone;

        private string faxPhone;

        private string email;

        private string profession;

        /// <summary>
        /// Neither timestamp is initialised, so a new contact reports DateTime.MinValue for both
        /// until a caller sets them.
        /// </summary>
        private DateTime created;

        private DateTime lastModified;

        /// <summary>
        /// A new contact starts as Gender.Unspecified.
        /// </summary>
        private Gender sex = Gender.Unspecified;

        private string body;

        private string personalTaxID;

        private string businessTaxID;

        /// <summary>
        /// Represents a null date equals to the year 4501 AD. 
        /// Used when serializing an object with a undefined date.
        /// </summary>
        public static DateTime nullOutlookDate = new DateTime(4501, 1, 1);

        /// <summary>
        /// Created with the object so CustomProperties returns an empty dictionary, not null, on a
        /// new contact; the setter can still replace it with any instance, including null.
        /// </summary>
        private Dictionary<string, object> customProperties = new Dictionary<string, object>();

        public GenericContact()
        {

        }

        /// <summary>
        /// Stored as given; nothing here keeps IDs unique across contacts.
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Surname
        {
            get { return surname; }
            set { surname = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Surname comes first, then name, with one space between: surname "X" and name "Y" give "X
        /// Y". A null part formats as empty text, so two nulls give a single space.
        /// </summary>
        public string FullName
        {
            get
            {
                return String.Format("{0} {1}", this.surname, this.name);
            }
        }

        public DateTime? BirthDate
        {
            get
            {
                return birthDate;
            }
            // Keeps the date part only: a value at 14:30 on some day is stored as 00:00 on that
            // same day, so later comparisons by date ignore the time. Null passes through
            // unchanged.
            set
            {
                birthDate = value;
                if (birthDate != null)
                    birthDate = birthDate.Value.Date;
            }
        }

        public string BirthPlace
        {
            get { return birthPlace; }
            set { birthPlace = value; }
        }

        public string HomeAddress
        {
            get { return homeAddress; }
            set { homeAddress = value; }
        }

        public string BusinessAddress
        {
            get { return businessAddress; }
            set { businessAddress = value; }
        }

        public string OtherAddress
        {
            get { return otherAddress; }
            set { otherAddress = value; }
        }

        public string HomePhone
        {
            get { return homePhone; }
            set { homePhone = value; }
        }

        public string MobilePhone
        {
            get { return mobilePhone; }
            set { mobilePhone = value; }
        }

        public string BusinessPhone
        {
            get { return businessPhone; }
            set { businessPhone = value; }
        }

        public string FaxPhone
        {
            get { return faxPhone; }
            set { faxPhone = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string Profession
        {
            get { return profession; }
            set { profession = value; }
        }

        public DateTime Created
        {
            get { return created; }
            set { created = value; }
        }

        public DateTime LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }

        public Gender Sex
        {
            get { return sex; }
            set { sex = value; }
        }

        public string Body
        {
            get { return body; }
            set { body = value; }
        }

        public string PersonalTaxID
        {
            set { personalTaxID = value; }
            get { return personalTaxID; }
        }

        public string BusinessTaxID
        {
            set { businessTaxID = value; }
            get { return businessTaxID; }
        }

        /// <summary>
        /// The setter stores the caller's dictionary reference, so later changes made through
        /// either reference are seen by both.
        /// </summary>
        public Dictionary<string, object> CustomProperties
        {
            get { return customProperties; }
            set { customProperties = value; }
        }
    }
}
