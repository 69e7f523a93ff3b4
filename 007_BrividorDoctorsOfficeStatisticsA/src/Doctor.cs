/*
 * Holds a doctor's name parts and index and formats them for display. Three shared instances stand
 * for "all doctors", the laboratory and the warehouse.
 */
using System;
using Brividor.DoctorsOffice.StatisticsAndReports.Properties;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    public class Doctor
    {
        /// <summary>
        /// Sentinels with no title or name: index 0 for all doctors, 10000 for the laboratory and
        /// 100000 for the warehouse. Their surnames match the leading-space DoctorName values
        /// produced by the complete-task-list query.
        /// </summary>
        public static Doctor AllDoctors = new Doctor(null, Resources.AllDoctorsString, null, 0);
        public static Doctor LaboratoryDoctor = new Doctor(null, " Laboratorio", null, 10000);
        public static Doctor WarehouseDoctor = new Doctor(null, " Magazzino", null, 100000);

        public int DoctorIndex { get; private set; }
        public string Title { get; private set; }
        public string Surname { get; private set; }
        public string Name { get; private set; }

        public int BillsTableIndex { get; set; }

        /// <summary>
        /// Title, Surname and Name "Dr.", "Doe" and "Jane" give "Dr. Doe Jane". A missing title or
        /// name adds no extra spaces.
        /// </summary>
        public string FullName
        {
            get
            {
                string fullName = "";

                if (!String.IsNullOrEmpty(Title))
                    fullName += Title + " ";
                fullName += Surname;
                if (!String.IsNullOrEmpty(Name))
                    fullName += " " + Name;

                return fullName;
            }
        }

        /// <summary>
        /// The same parts give "Doe Jane, Dr.".
        /// </summary>
        public string FullNameTitleAtTheEnd
        {
            get
            {
                string fullName = "";
                fullName += Surname;
                if (!String.IsNullOrEmpty(Name))
                    fullName += " " + Name;
                if (!String.IsNullOrEmpty(Title))
                    fullName += ", " + Title;

                return fullName;
            }
        }

        /// <summary>
        /// Only the first letter of Name is kept, so the example gives "Doe J.". Without a name it
        /// returns Surname unchanged.
        /// </summary>
        public string ShortName
        {
            get
            {
                if (String.IsNullOrEmpty(Name))
                {
                    return Surname;
                }
                else
                {
                    return String.Format("{0} {1}.", Surname, Name[0]);
                }
            }
        }

        /// <summary>
        /// Set only inside the assembly, and read by the bill-item adapter to decide whether a
        /// positive fee on a VAT-bearing line gets 22% fee VAT.
        /// </summary>
        public bool DoctorFeeUsesVAT { get; internal set; }

        public Doctor(string title, string surname, string name, int doctorIndex)
        {
            Title = title;
            Surname = surname;
            Name = name;
            DoctorIndex = doctorIndex;
        }

        /// <summary>
        /// Displays use the title-last form, as in "Doe Jane, Dr.".
        /// </summary>
        public override string ToString()
        {
            return FullNameTitleAtTheEnd;
        }
    }
}
