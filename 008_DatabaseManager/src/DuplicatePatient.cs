using System;

namespace DatabaseManager
{
    /// <summary>
    /// One row of Clients, as read by the duplicate patients finder.
    /// </summary>
    public class DuplicatePatient : ICloneable
    {
        public int ID;
        public string surname;
        public string name;
        public string taxIDNumber1;
        public string taxIDNumber2;
        public string address;
        public string city;
        public string cap;
        public string province;
        public string email;
        public string asl;
        public string insuranceName;
        public string insuranceType;
        public string phone;
        public string mobile;
        public string office;
        public string referral;
        public string birthPlace;
        public string profession;
        public string profile;
        public string ssNumber;
        public string otherID;
        public string category;
        public string nationality;
        public DateTime birthDate;
        public DateTime creationDate;

        /// <summary>
        /// Surname and name, as the finder groups them.
        /// </summary>
        public string FullName
        {
            get { return surname + " " + name; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Two records with the same full name and the merged result, which keeps the first one's ID.
    /// </summary>
    public class PatientCouple
    {
        public DuplicatePatient first;
        public DuplicatePatient second;
        public DuplicatePatient resultingData;
    }
}
