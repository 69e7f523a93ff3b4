/*
 * Presents the per-profile form databases as one read-only source for overview controls. Visit IDs
 * encode the profile: profile × 10,000,000 + visit, and loads are routed to the matching database.
 * Clearing the cache reaches every database. Saving, deleting, searching and writing the version
 * return false, null or 0 without touching any database.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using System.Windows.Forms;

using System.Xml.Serialization;
using System.Web.UI;

namespace Brividor.VisitCustomFormsLibrary
{
    public class CustomFormOverviewDatabase : CustomFormDatabase
    {

        // -- DATA --

        private Dictionary<int, CustomFormDatabase> databases = null;

        /// <summary>
        /// Example: ID 30000042 splits into profile 3 (division) and visit 42 (remainder).
        /// </summary>
        private const int doctorMultiplier = 10000000;

        public CustomFormOverviewDatabase(Dictionary<int, CustomFormDatabase> databases, VisitCustomFormBaseControl customForm)
        {
            doctorIndex = 0;
            connection = null;
            this.customForm = customForm;
            fullTableName = null;
            this.databases = databases;
        }

        

        public override object[] LoadVisitFields(int visitID, bool reload, bool createIfMissing)
        {
            int realVisitID = visitID % doctorMultiplier;
            int doctorID = visitID / doctorMultiplier;

            // The indexer below throws KeyNotFoundException unless an entry for doctorID exists by
            // then.
            if (!databases.ContainsKey(doctorID))
                customForm.GetCustomFormDatabase(doctorID);

               return databases[doctorID].LoadVisitFields(realVisitID, reload, createIfMissing);
        }

        public override bool LoadRangeOfVisitsInDataSet(int[] visitIDs, bool reload, bool createIfMissing)
        {


            foreach (int visitID in visitIDs)
                LoadVisitFields(visitID, reload, createIfMissing);

            return true;
        }

        public override bool SaveVisitFields(int visitID, object[] fields)
        {
            // come non detto
            return false;
        }

        public override bool DeleteVisit(int visitID)
        {
            return false;
        }

        public override bool DeleteVisitFields(int visitID)
        {
            return false;
        }

        public override bool DeleteRangeOfVisitFields(int[] visitIDs)
        {
            return false;
        }



        public override bool ClearDataTableCache()
        {

            foreach (CustomFormDatabase db in databases.Values)
            {
                db.ClearDataTableCache();
            }
            return true;
        }




        protected override object[][] FindRowFields(string[] searchPatternString)
        {
            // Non fatta

            return null;
        }

        public override object[][] FindVisits(SearchPatternField[] searchPatternFields)
        {
            return null;
        }


        public override int NumberOfVisits
        {
            get
            {
                return 0;
            }
        }



        /// <summary>
        /// Returns the version of the first database in dictionary enumeration order, or null when
        /// there are none.
        /// </summary>
        public override Version GetTableVersion()
        {

            foreach (int id in databases.Keys)
            {
                CustomFormDatabase db = databases[id];
                return db.GetTableVersion();
            }
            return null;
        }

        public override bool SetTableVersion(Version newVersion)
        {
            return false;
        }

    }

}
