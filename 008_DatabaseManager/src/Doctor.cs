using System;
using System.Drawing;

namespace DatabaseManager
{
    /// <summary>
    /// One row of Doctors, with the doctor's and the secretary's login names.
    /// </summary>
    public class Doctor
    {
        public int doctorIndex;
        public string title;
        public string surname;
        public string name;
        // Details not read from the database or a file stay empty
        public string profession = "";
        public string birthPlace = "";
        public DateTime birthDate;
        public string taxID1 = "";
        public string taxID2 = "";
        public string addressStreet = "";
        public string addressPostalCode = "";
        public string addressCity = "";
        public string addressProvince = "";
        public string phone = "";
        public string mobile = "";
        public string email = "";
        public string notes = "";
        public int type;
        public bool sexIsFemale;
        public Color colour = Color.Empty;
        public bool disabled;

        public string doctorUser;
        public string secretaryUser;

        /// <summary>
        /// Title, surname and name, e.g. "Dott. Rossi Mario"; empty parts are left out.
        /// </summary>
        public string FullName
        {
            get { return String.Format("{0} {1} {2}", title, surname, name).Trim().Replace("  ", " "); }
        }

        public char SexLetter
        {
            get { return sexIsFemale ? 'F' : 'M'; }
        }

        /// <summary>
        /// Street, postal code, city and province on one line, e.g. "Via Roma 1, 20100 Milano (MI)".
        /// </summary>
        public string FullAddressOneLine
        {
            get
            {
                string address = addressStreet ?? "";
                string city = String.Format("{0} {1}", addressPostalCode, addressCity).Trim();
                if (city.Length > 0)
                    address = address.Length > 0 ? address + ", " + city : city;
                if (!String.IsNullOrEmpty(addressProvince))
                    address += " (" + addressProvince + ")";
                return address;
            }
        }

        public Doctor Clone()
        {
            return (Doctor)MemberwiseClone();
        }

        public override string ToString()
        {
            return String.Format("{0} - {1}", doctorIndex, FullName);
        }
    }
}
