using System.Collections.Generic;

namespace Brividor.Prestations
{
    /// <summary>
    /// A prestation category (Categories table).
    /// </summary>
    public class Category
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A doctor's prestation (Prestations table), with its category looked up in Categories.
    /// </summary>
    public class Prestation
    {
        /// <summary>
        /// The categories loaded last; Category is looked up here by CategoryID.
        /// </summary>
        public static List<Category> Categories { get; set; }

        public int PrestationID { get; private set; }
        public int DoctorIndex { get; private set; }
        public string Name { get; private set; }

        public string DoctorName { get; set; }
        public string Code { get; set; }
        public double Cost { get; set; }
        public double DoctorFee { get; set; }
        public int CategoryID { get; set; }

        /// <summary>
        /// The category whose ID is CategoryID, or null when none matches.
        /// </summary>
        public Category Category
        {
            get
            {
                if (Categories == null)
                    return null;
                return Categories.Find(c => c.ID == CategoryID);
            }
        }

        public Prestation(int prestationID, int doctorIndex, string name)
        {
            PrestationID = prestationID;
            DoctorIndex = doctorIndex;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
