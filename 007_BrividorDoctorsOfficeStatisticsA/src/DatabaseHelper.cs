/*
 * Loads and caches the shared data the statistics screens read from SQL Server: users, doctors,
 * task categories, prestations, and doctor fees for a date range. InitUsers parses the base
 * connection string out of DoctorsOffice.exe.config by hand and reads users under a fixed reader
 * login. The other loaders open connections through CreateConnection, so FullConnectionString must
 * be set before they run. InitDoctorsAndTaskCategories fills Doctors, which GetDoctor, the bills
 * table name helpers, LoadPrestationList and LoadDoctorFees all look up through. LoadDoctorFees
 * pulls the cached prestation list to attach a category name to each fee row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brividor.Prestations;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    public static class DatabaseHelper
    {
        /// <summary>
        /// Filled by InitUsers and sorted by login name. If the connection or read fails, a
        /// placeholder user is added to the list.
        /// </summary>
        public static User[] Users { get; private set; }
        public static User CurrentUser { get; set; }

        /// <summary>
        /// Null until InitDoctorsAndTaskCategories has read the Doctors table. DoctorCount,
        /// GetDoctor and the table name helpers all need it set.
        /// </summary>
        public static Doctor[] Doctors { get; private set; }
        /// <summary>
        /// Holds the Data Source part of the config file's connection string, set by InitUsers and
        /// combined there with the reader login.
        /// </summary>
        public static string BaseConnectionString { get; private set; }
        /// <summary>
        /// Reset to true at the start of each InitDoctorsAndTaskCategories run. It becomes false as
        /// soon as any doctor has a nonzero BillsIndex. While it stays true, GetBillsTableName
        /// returns Bills_0 for every doctor.
        /// </summary>
        public static bool BillingIsShared { get; set; }
        /// <summary>
        /// Reads Doctors.Length directly, so it throws if Doctors has not been loaded yet.
        /// </summary>
        public static int DoctorCount
        { get { return Doctors.Length; } }

        public static bool DoctorsInitialized
        {
            get { return Doctors != null; }
        }

        /// <summary>
        /// Holds every category, led by an ID 0 entry. The list below keeps only categories that at
        /// least one prestation uses, and it starts with the same ID 0 entry.
        /// </summary>
        public static List<TaskCategory> TaskCategories { get; private set; }
        public static List<TaskCategory> TaskCategoriesWithoutEmptyOnes { get; private set; }

        public static void InitUsers()
        {
            // Reads the config file as plain text next to the application directory instead of
            // using the configuration API, so the connection string is cut out by hand below.
            string xmlPath = Helpers.ApplicationDirectory + "\\DoctorsOffice.exe.config";
            string configXml = File.ReadAllText(xmlPath);

            // Skips the = and the opening quote so the text starts at Data Source, and the next
            // line cuts it at the closing quote. Example: value="Data Source=srv;Initial
            // Catalog=X" ends as Data Source=srv;Initial Catalog=X.
            BaseConnectionString = configXml.Substring(configXml.IndexOf("=\"Data Source=") + 2);
            BaseConnectionString = BaseConnectionString.Remove(BaseConnectionString.IndexOf('"'));

            List<User> users = new List<User>();
            // Reads users under a fixed login added to the base string, not through
            // CreateConnection and FullConnectionString.
            using (SqlConnection readUsersConnection = new SqlConnection($"{BaseConnectionString};uid=UsersReader;pwd=<USERS_READER_PASSWORD>"))
            using (SqlCommand readUsersCommand = new SqlCommand("SELECT LoginName, DoctorIndex, UserType FROM Users ORDER BY LoginName", readUsersConnection))
            {
                try
                {
                    readUsersConnection.Open();
                    // Switches to MedicalCabinet after opening, so the query runs there whatever
                    // catalog the config string names.
                    readUsersConnection.ChangeDatabase("MedicalCabinet");
                    using (SqlDataReader reader = readUsersCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The DoctorIndex and UserType columns are unboxed as int. A NULL in
                            // either one throws, and that lands in the catch below.
                            User user = new User
                            {
                                DoctorIndex = (int)reader["DoctorIndex"],
                                Name = reader["LoginName"].ToString(),
                                UserType = (UserType)(int)reader["UserType"]
                            };
                            users.Add(user);
                        }
                        reader.Close();
                    }
                }
                catch
                {
                    // Any failure during open or read appends a user that carries only a Name.
                    // Rows read before the failure stay in the list ahead of it.
                    users.Add(new User { Name = "Impossibile connettersi al server" });
                }
            }
            // Users is replaced as a whole, so calling this again does not append to the earlier
            // result.
            Users = users.ToArray();
        }

        /// <summary>
        /// Reads doctors, then all categories, then the categories that prestations use, over one
        /// connection. Errors go to a message box instead of being thrown. After a failure, Doctors
        /// may keep its earlier value and the category lists may be only partly filled.
        /// </summary>
        public static void InitDoctorsAndTaskCategories()
        {
            SqlCommand command = null;
            // Uses FullConnectionString, so that property must be set before this call.
            SqlConnection sqlConnection = CreateConnection();

            SqlDataReader reader = null;
            BillingIsShared = true;
            List<Doctor> doctors = new List<Doctor>();
            command = new SqlCommand("SELECT DoctorIndex, Title, Surname, Name, BillsIndex, DoctorFeeUsesVAT FROM Doctors", sqlConnection);
            try
            {
                sqlConnection.Open();
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Title, Surname and Name are cast straight to string. A NULL in any of them
                    // throws and ends the whole load in the catch.
                    Doctor doctor = new Doctor((string)reader["Title"], (string)reader["Surname"], (string)reader["Name"], (int)reader["DoctorIndex"]);
                    int billsIndex = (int)reader["BillsIndex"];
                    doctor.DoctorFeeUsesVAT = (bool)reader["DoctorFeeUsesVAT"];
                    doctor.BillsTableIndex = billsIndex;
                    if (billsIndex != 0)
                    {
                        BillingIsShared = false;
                    }
                    doctors.Add(doctor);
                }
                // Doctors is assigned only after every row has been read. A failure before this
                // point leaves the previous array, or null, in place.
                Doctors = doctors.ToArray();
                // Each reader is closed before the next command runs, because a connection without
                // multiple active result sets allows only one open reader at a time.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                command.Dispose();

                TaskCategories = new List<TaskCategory>();
                TaskCategoriesWithoutEmptyOnes = new List<TaskCategory>();

                // Both lists get the same ID 0 entry ahead of the database rows, so real
                // categories start at position 1.
                TaskCategories.Add(new TaskCategory(0, "[Nessuna]"));
                TaskCategoriesWithoutEmptyOnes.Add(new TaskCategory(0, "[Nessuna]"));
                command = new SqlCommand("SELECT ID, Name FROM Categories", sqlConnection);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    TaskCategories.Add(new TaskCategory((int)reader[0], (string)reader[1]));
                }
                reader.Close();
                reader.Dispose();
                command.Dispose();

                // The subquery keeps only category IDs that appear in Prestations, so categories
                // with no prestations are left out of the second list.
                command = new SqlCommand("SELECT ID, Name FROM Categories WHERE ID IN (SELECT Category FROM Prestations GROUP BY Category)", sqlConnection);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    TaskCategoriesWithoutEmptyOnes.Add(new TaskCategory((int)reader[0], (string)reader[1]));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Closes the last reader opened in the try. Calling Close on a reader that is
                // already closed does nothing further.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                if (sqlConnection != null)
                {
                    sqlConnection.Close();
                    sqlConnection.Dispose();
                }
                command.Dispose();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. Example:
        /// O'Neil becomes O''Neil.
        /// </summary>
        internal static string Escape(string v)
        {
            return v.Replace("'", "''");
        }

        /// <summary>
        /// Holds the complete connection string that CreateConnection uses. It is not set in this
        /// class, and every loader except InitUsers needs it.
        /// </summary>
        public static string FullConnectionString { get; set; }

        /// <summary>
        /// A timeout of zero keeps the connection string's own setting. Any other value is appended
        /// as Connection Timeout in seconds. Example: 360 adds ;Connection Timeout=360.
        /// </summary>
        internal static SqlConnection CreateConnection(int timeout = 0)
        {
            if (timeout == 0)
                return new SqlConnection(FullConnectionString);
            else
                return new SqlConnection(FullConnectionString + ";Connection Timeout=" + timeout);
        }

        /// <summary>
        /// Searches Doctors in order and returns the first doctor with a matching DoctorIndex, or
        /// null when none matches.
        /// </summary>
        public static Doctor GetDoctor(int doctorIndex)
        {
            return Array.Find(Doctors, d => d.DoctorIndex == doctorIndex);
        }

        /// <summary>
        /// Builds the table name from the doctor's BillsTableIndex. Example: index 2 gives Bills_2.
        /// An index with no matching doctor makes GetDoctor return null, and reading
        /// BillsTableIndex then throws.
        /// </summary>
        internal static string GetBillsTableName(int doctorIndex)
        {
            Doctor doctor = GetDoctor(doctorIndex);
            return "Bills_" + doctor.BillsTableIndex;
        }

        internal static string GetBillItemsTableName(int doctorIndex)
        {
            Doctor doctor = GetDoctor(doctorIndex);
            return "BillItems_" + doctor.BillsTableIndex;
        }

        /// <summary>
        /// Caches the result of LoadPrestationList. It stays null until the first load completes.
        /// </summary>
        static List<Prestation> prestations;

        /// <summary>
        /// Returns the cached list unless reload is true or nothing is cached yet. Each real load
        /// also replaces Prestation.Categories.
        /// </summary>
        internal static List<Prestation> LoadPrestationList(bool reload = false)
        {
            if (prestations != null && !reload)
                return prestations;

            List<Prestation> loaded = new List<Prestation>();

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();
                SqlCommand command = new SqlCommand("SELECT ID, Name FROM Categories", connection);
                SqlDataReader reader = command.ExecuteReader();

                List<Brividor.Prestations.Category> categories = new List<Brividor.Prestations.Category>();
                while (reader.Read())
                {
                    Brividor.Prestations.Category category = new Brividor.Prestations.Category
                    {
                        ID = (int)reader["ID"],
                        Name = (string)reader["Name"]
                    };
                    categories.Add(category);
                }
                reader.Close();
                command.Dispose();
                // Replaced on every real load, so it always reflects the categories read most
                // recently.
                Prestation.Categories = categories;

                command = new SqlCommand("SELECT * FROM Prestations", connection);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    Prestation prestation = new Prestation(
                        (int)reader["PrestationID"],
                        (int)reader["DoctorIndex"],
                        (string)reader["Name"]);
                    // Every prestation's DoctorIndex must match a loaded doctor. Otherwise
                    // GetDoctor returns null and reading FullName throws, aborting the load before
                    // anything is cached.
                    prestation.DoctorName = GetDoctor(prestation.DoctorIndex).FullName;
                    prestation.Code = (string)reader["Code"];
                    // The value is read as a double, narrowed to float and widened back, so it
                    // keeps only float precision. Example: 0.1 becomes 0.100000001490116.
                    prestation.Cost = (double)(float)(double)reader["Cost"];
                    prestation.DoctorFee = (double)(float)(double)reader["DoctorFee"];
                    prestation.CategoryID = (int)reader["Category"];
                    loaded.Add(prestation);
                }
                reader.Close();
                command.Dispose();
                connection.Close();
                connection.Dispose();
            }
            // Cached only once every row has loaded, so a failed load is tried again next time.
            return prestations = loaded;
        }

        /// <summary>
        /// Returns fees in the range with each day's DailyRate rows merged into one entry per doctor,
        /// sorted by date. A null or empty filter list means all doctors.
        /// </summary>
        internal static List<DoctorFeeComplete> LoadDoctorFees(DateTime startDate, DateTime endDate, List<int> doctorIndexFilters = null)
        {
            // Loaded first so each fee row can be given a category below. The cached list is used
            // if one exists.
            var prestations = LoadPrestationList();
            List<DoctorFeeComplete> data = new List<DoctorFeeComplete>();
            using (SqlConnection connection = CreateConnection(360))
            {
                connection.Open();

                // ReferenceType decides which join branch fills a row: 0 is a bill item with its
                // bill date, 1 is one prestation inside an appointment, and 2 and 3 are a whole
                // appointment whose prestation codes and names STRING_AGG joins with '; '. A row
                // passes when the date joined by its branch lies between the two parameters.
                SqlCommand command = new SqlCommand("SELECT DF.ID, DF.DoctorIndex, DF.ReferenceID, DPL.Name DiscountedPriceList, ReferenceType, DF.Amount, DF.VATPercent, DF.ExtraValue, PP.Code AS ScheduleTaskCode, PP.Name AS ScheduleTaskDescription, PP.DoctorFeePercentage AS ScheduleTaskPercentage, BI.Code AS BilledTaskCode, BI.Description AS BilledTaskDescription, BP.DoctorFeePercentage AS BillsTaskPercentage, A.DurationMinutes AS AppointmentDuration, A.DateAndTime AS ADateAndTime, AD.DateAndTime AS ADDateAndTime, AP.DateAndTime AS APDateAndTime, B.Date AS BDate, CONVERT(DATE, CONVERT(DATETIME, ReferenceID)) AS ADDateAndTime, STRING_AGG(PPP.Code, '; ') AS PPPCode, STRING_AGG(PPP.Name, '; ') AS PPPDescription, STRING_AGG(PPPD.Code, '; ')   AS PPPDCode,  STRING_AGG(PPPD.Name, '; ')   AS PPPDDescription FROM DoctorFees DF LEFT JOIN BillItems BI ON (BI.BillItemID = DF.ReferenceID AND ReferenceType = 0)  LEFT JOIN Bills B ON (BI.BillID = B.BillID)  LEFT JOIN Prestations BP ON (BP.Code = BI.Code) LEFT JOIN PrestationsInAppointments PINA ON (PINA.PrestationInAppointmentID = DF.ReferenceID AND ReferenceType = 1) LEFT JOIN Prestations PP ON PP.PrestationID =  PINA.PrestationID  LEFT JOIN Appointments AP ON PINA.AppointmentID =  Ap.AppointmentID  LEFT JOIN Appointments A ON (A.AppointmentID = DF.ReferenceID AND (ReferenceType = 2)) LEFT JOIN PrestationsInAppointments PINAP ON (PINAP.AppointmentID = DF.ReferenceID AND (ReferenceType = 2)) LEFT JOIN Prestations PPP ON PPP.PrestationID =  PINAP.PrestationID  LEFT JOIN Appointments AD ON (AD.AppointmentID = DF.ReferenceID AND (ReferenceType = 3)) LEFT JOIN PrestationsInAppointments PINAPD ON (PINAPD.AppointmentID = DF.ReferenceID AND (ReferenceType = 3)) LEFT JOIN Prestations PPPD ON PPPD.PrestationID =  PINAPD.PrestationID  LEFT JOIN DiscountedPrices DP ON DP.ID = DF.DiscountedPriceID LEFT JOIN DiscountedPriceLists DPL ON DPL.DiscountedPriceListID = DP.DiscountedPriceListID  WHERE ((B.Date BETWEEN @StartDate AND @EndDate) OR (A.DateAndTime BETWEEN @StartDate AND @EndDate) OR (AD.DateAndTime BETWEEN @StartDate AND @EndDate) OR (AP.DateAndTime BETWEEN @StartDate AND @EndDate) OR (AD.DateAndTime BETWEEN @StartDate AND @EndDate)) ", connection);
                // The query gets 180 seconds, while the connection above allows 360 to connect.
                command.CommandTimeout = 180;
                command.Parameters.AddWithValue("@StartDate", startDate);
                command.Parameters.AddWithValue("@EndDate", endDate);

                // Doctor indices are ints and are formatted straight into an IN list. Example: [1,
                // 4] adds AND DF.DoctorIndex IN (1, 4). A null or empty list keeps all doctors.
                if (doctorIndexFilters != null && doctorIndexFilters.Count > 0)
                {
                    List<string> doctorIndexFiltersString = new List<string>();
                    foreach (var i in doctorIndexFilters)
                    {
                        doctorIndexFiltersString.Add(i.ToString());
                    }
                    string x = string.Join(", ", doctorIndexFiltersString);
                    command.CommandText += string.Format(" AND DF.DoctorIndex IN ({0})", x);
                }

                // Groups by every non-aggregated column, so STRING_AGG folds the several
                // prestation rows of one appointment into a single row per fee.
                command.CommandText += "GROUP BY DF.ID, DF.DoctorIndex, DF.ReferenceID, DPL.Name, ReferenceType, DF.Amount, DF.ExtraValue, DF.VATPercent, PP.Code, PP.Name, PP.DoctorFeePercentage, BI.Code, BI.Description, BP.DoctorFeePercentage, A.DurationMinutes, A.DateAndTime, AD.DateAndTime, AP.DateAndTime, B.Date, CONVERT(DATE, AD.DateAndTime)  ";

                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Amount is narrowed from double to float, and a NULL ExtraValue reads as 0. A
                    // DoctorIndex with no loaded doctor leaves Doctor null.
                    DoctorFeeComplete dfc = new DoctorFeeComplete
                    {
                        Amount = (float)(double)reader["Amount"],
                        FeeType = (DoctorFeeComplete.DoctorFeeType)(int)reader["ReferenceType"],
                        ReferenceID = (int)reader["ReferenceID"],
                        Doctor = GetDoctor((int)reader["DoctorIndex"]),
                        VATPercent = (int)reader["VATPercent"],
                        ExtraValue = (reader["ExtraValue"] == DBNull.Value ? 0 : (int)reader["ExtraValue"]),
                    };

                    if (reader["DiscountedPriceList"] != DBNull.Value)
                    {
                        dfc.DiscountListUsed = (string)reader["DiscountedPriceList"];
                    }

                    // Each fee type takes its code, name and date from its own join branch. The
                    // percentage flag is true only for a non-null percentage above zero. Hourly
                    // and daily codes stay null when the appointment has no prestations.
                    switch (dfc.FeeType)
                    {
                        case DoctorFeeComplete.DoctorFeeType.BilledTask:
                            dfc.ReferenceName = (string)reader["BilledTaskDescription"];
                            dfc.ReferenceCode = (string)reader["BilledTaskCode"];
                            dfc.DateAndTime = (DateTime)reader["BDate"];
                            var x = reader["BillsTaskPercentage"];
                            dfc.CalculatedInPercentage = (x != DBNull.Value && (int)x> 0);
                            break;

                        case DoctorFeeComplete.DoctorFeeType.AppointmentTask:
                            dfc.ReferenceName = (string)reader["ScheduleTaskDescription"];
                            dfc.ReferenceCode = (string)reader["ScheduleTaskCode"];
                            dfc.DateAndTime = (DateTime)reader["APDateAndTime"];
                            x = reader["ScheduleTaskPercentage"];
                            dfc.CalculatedInPercentage = (x != DBNull.Value && (int)x > 0);
                            break;

                        case DoctorFeeComplete.DoctorFeeType.HourlyRate:
                            if (reader["PPPCode"] != DBNull.Value) dfc.ReferenceCode = (string)reader["PPPCode"];
                            if (reader["PPPDescription"] != DBNull.Value) dfc.ReferenceName = (string)reader["PPPDescription"];
                            dfc.DateAndTime = (DateTime)reader["ADateAndTime"];
                            break;

                        case DoctorFeeComplete.DoctorFeeType.DailyRate:
                            if (reader["PPPDCode"] != DBNull.Value) dfc.ReferenceCode = (string)reader["PPPDCode"];
                            if (reader["PPPDDescription"] != DBNull.Value) dfc.ReferenceName = (string)reader["PPPDDescription"];
                            dfc.DateAndTime = (DateTime)reader["ADDateAndTime"];
                            break;
                    }

                    // Looks the category up by the fee's code. A code merged from several
                    // prestations, or a null code, matches no prestation and gives N/A.
                    dfc.PrestationCategory = FindCategory(prestations, dfc.ReferenceCode);
                    data.Add(dfc);
                }
                reader.Close();
                command.Dispose();
            }

            // Groups daily rates by calendar day and doctor; each doctor's rows on one day fall
            // into one group.
            Dictionary<Tuple<DateTime, Doctor>, List<DoctorFeeComplete>> dailyFees = new Dictionary<Tuple<DateTime, Doctor>, List<DoctorFeeComplete>>();
            // GetDoctor returns the same array element for a given index, so rows of one doctor on
            // one day share a key.
            foreach (DoctorFeeComplete dfc in data)
            {
                if (dfc.FeeType == DoctorFeeComplete.DoctorFeeType.DailyRate)
                {
                    Tuple<DateTime, Doctor> day = Tuple.Create(dfc.DateAndTime.Date, dfc.Doctor);
                    if (!dailyFees.ContainsKey(day))
                    {
                        dailyFees.Add(day, new List<DoctorFeeComplete>());
                    }
                    dailyFees[day].Add(dfc);
                }
            }

            // Stepping i back after each removal makes the loop revisit the row that slid into the
            // freed slot. Example: with daily rows at positions 2 and 3, removing 2 moves the old
            // 3 to 2, and i-- checks it next.
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].FeeType == DoctorFeeComplete.DoctorFeeType.DailyRate)
                {
                    data.Remove(data[i]);
                    i--;
                }
            }

            foreach (var kx in dailyFees)
            {
                // Only the type, date, amount, doctor and the joined codes and names are set. All
                // other fields keep their defaults.
                DoctorFeeComplete dfc = new DoctorFeeComplete();
                dfc.FeeType = DoctorFeeComplete.DoctorFeeType.DailyRate;
                dfc.DateAndTime = kx.Key.Item1;
                // Amount and doctor come from the first row of the group, not a sum. Example: three
                // daily rows of 100 for one doctor on one day yield one entry of 100.
                dfc.Amount = kx.Value[0].Amount;
                dfc.Doctor = kx.Value[0].Doctor;
                foreach (var v in kx.Value)
                {
                    // Both strings start as null, and concatenation treats null as empty. Each
                    // part gets a trailing ", ". Example: codes A and B build "A, B, ".
                    dfc.ReferenceCode += v.ReferenceCode + ", ";
                    dfc.ReferenceName += v.ReferenceName + ", ";
                }
                // Trims the final ", ". A group always holds at least one row, because a key is
                // only added together with a row.
                dfc.ReferenceCode = dfc.ReferenceCode.Remove(dfc.ReferenceCode.Length - 2);
                dfc.ReferenceName = dfc.ReferenceName.Remove(dfc.ReferenceName.Length - 2);
                data.Add(dfc);
            }

            // Sorts oldest first. Merged daily entries carry midnight of their day, so they come
            // before that day's timed fees.
            data.Sort((a, b) => (int)(a.DateAndTime - b.DateAndTime).TotalSeconds);
            return data;
        }

        /// <summary>
        /// Matches Code exactly and takes the first matching prestation. It returns N/A when no
        /// prestation matches or the match has no category.
        /// </summary>
        private static string FindCategory(List<Prestation> prestations, string referenceCode)
        {
            Prestation p = prestations.Find(pr => pr.Code == referenceCode);
            return (p != null && p.Category != null) ? p.Category.Name : "N/A";
        }
    }
}
