/*
 * Manages the SQL Server database of a multi-doctor installation. The static constructor loads the
 * instance name, server flag, database directory, doctor count and each doctor's two logins from
 * the registry. On a server installation it also asks the database which tables are shared. Many
 * operations go through PerformSQLQuery, which connects via SMO either as sa, with a password
 * verified once and cached in serverAdminPassword, or with integrated security; others open
 * connections from CreateAdminConnection. Host and port live in the application's config file and
 * are edited by text search. Backup, restore, erasing, adding doctors and permission edits build
 * on these.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Text;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Threading;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Win32;

using Brividor.VelriTra;
using Brividor.VelriTra.Sql;

namespace DatabaseManager
{
	/// <summary>
	/// Every member is static: the static constructor fills the fields once, and
	/// serverAdminPassword is shared by every path that connects as sa, so a password accepted at
	/// one prompt is reused by later calls while it stays non-empty. Methods that run T-SQL through
	/// PerformSQLQuery always target the local instance, whatever GetDatabaseComputer reports.
	/// </summary>
	public static class DatabaseHelper
    {
        /// <summary>
        /// The admin password for the SQL local server instance.
        /// </summary>
        public static string serverAdminPassword = null;

        /// <summary>
        /// Backing field for the named instance, which appears in every localhost data source as
        /// localhost\name, in the remote data source after the port, and in the service name
        /// MSSQL$name. It falls back to SQLEXPRESS when the registry value is missing or the read
        /// throws.
        /// </summary>
        private static string sqlInstanceName;
        public static string SqlInstanceName
        {
            get { return sqlInstanceName; }
            private set { sqlInstanceName = value; }
        }
        
        /// <summary>
        /// Read once in the static constructor from the DWORD IsServer; only the value 1 gives
        /// true. It gates both IsUsingLocalServer and the shared-tables query at startup.
        /// </summary>
        private static bool isServer = false;
        /// <summary>
        /// Gets a value indicating whether the computer on which this application is running, is an installation source for other computers.
        /// </summary>
        public static bool IsServer
        {
            get { return isServer; }
        }

        public static bool IsUsingLocalServer
        {
            get
            {
                if (!isServer)
                    return false;
                string databaseComputer = GetDatabaseComputer();
                if (databaseComputer == "127.0.0.1" || databaseComputer == "localhost")
                    return true;

                return false;
            }
        }

        /// <summary>
        /// The database physical directory on DB server
        /// </summary>
        private static string databaseDirectory;

        /// <summary>
        /// The initial number of doctors
        /// </summary>
        private static int doctorCount = 1;
            
        /// <summary>
        /// Gets the count of installed doctors
        /// </summary>
        public static int DoctorCount
        {
            get { return doctorCount; }
        }

        /// <summary>
        /// logins[] length = 2*doctorCount, each odd entry is the doctor login, each even is secretary login
        /// </summary>
        private static string[] logins;
        public static string[] Logins
        {
            get { return logins; }
        }

        private static string tempDirectory = Path.GetTempPath();
        /// <summary>
        /// Starting values until GetSharedTablesConfiguration runs. On a client installation
        /// billing and tasks stay unshared while locations and custom colours stay shared.
        /// AddSecondaryDoctor reads these flags to decide which Users table names to point at
        /// common tables.
        /// </summary>
        private static bool sharedBilling = false;
        private static bool sharedTasks = false;
        private static bool sharedLocations = true;
        private static bool sharedCustomColours = true;

        /// <summary>
        /// Set to true after RenameUserInDB or ModifyDoctorInDB completes; nothing in this class
        /// sets it back to false.
        /// </summary>
        public static bool renamedSomething = false;

        /// <summary>
        /// Columns whose scripted [text] NULL definitions ReplaceTextUnicodeFields turns into
        /// [ntext] NULL. The match needs the exact bracketed name, so a column not listed here
        /// keeps its text type.
        /// </summary>
        internal static string[] visitColumnNames = new string[]
        {
            "VisitVisualExam",
            "VisitStrumentalExams",
            "VisitDrugs",
            "VisitTherapies",
            "VisitProposedOperation",
            "ChartPrecedentDiseases",
            "ChartPrecedentOperations",
            "ChartAnamnesis",
            "ChartAllergies",
            "ChartVisualExam",
            "ChartStrumentalExams",
            "ChartNotes",
            "OperationPathology",
            "OperationOperation",
            "OperationDescription",
            "OperationPathologyCode",
            "OperationOperationCode",
            "OperationGeneratedDRG",
            "DismissionPathology",
            "DismissionOperation",
            "DismissionDrugs",
            "DismissionTherapies",
            "DismissionNextCheckup",
            "DismissionSignature"
        };

        /// <summary>
        /// Reads the shared cache and prompts only while it is null or empty; a cancelled prompt
        /// stores null, so the next read prompts again.
        /// </summary>
        public static string LocalServerAdminPassword
        {
            get
            {
                if (String.IsNullOrEmpty(serverAdminPassword))
                {
                    serverAdminPassword = GetLocalServerAdminPassword();
                }
                return serverAdminPassword;
            }
        }

        /// <summary>
        /// Uses the same cache as LocalServerAdminPassword, so whichever property fills it first
        /// decides which server verified the password. Afterwards both return that value without
        /// checking it against the other server.
        /// </summary>
        public static string RemoteServerAdminPassword
        {
            get
            {
                if (String.IsNullOrEmpty(serverAdminPassword))
                {
                    serverAdminPassword = GetRemoteServerAdminPassword();
                }
                return serverAdminPassword;
            }
        }

        public static bool SharedBilling
        {
            get { return sharedBilling; }
        }

        public static bool SharedTasks
        {
            get { return sharedTasks; }
        }

        public static bool SharedLocations
        {
            get { return sharedLocations; }
        }

        public static bool SharedCustomColours
        {
            get { return sharedCustomColours; }
        }

        /// <summary>
        /// Runs once, before the first use of any member. Order matters: the instance name must be
        /// known before GetSharedTablesConfiguration builds its data source, and doctorCount must
        /// be read before logins is sized. The rethrow after the IsServer message box makes the
        /// type initializer fail, so every later access to this class also throws.
        /// </summary>
        static DatabaseHelper()
        {
            try
            {
                // Registry.GetValue returns the default only when the value is missing. A missing
                // key yields null, which is kept. A value that is not a string makes the cast
                // throw, which the catch maps to SQLEXPRESS.
                sqlInstanceName = (string)Registry.GetValue(Helpers.baseRegistryKey, "SQLInstanceName", "SQLEXPRESS");
            }
            catch
            {
                sqlInstanceName = "SQLEXPRESS";
            }

            try
            {
                // Unboxing needs a DWORD; a string value, or null from a missing key, throws and
                // is reported as a broken installation.
                isServer = ((int)Registry.GetValue(Helpers.baseRegistryKey, "IsServer", 0) == 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.InstallErrorString);
                throw ex;
            }
            string dir = Helpers.ApplicationDirectory;
            // GetDatabaseComputer, SetNewDatabaseComputer and SetSqlServerPort all read or rewrite
            // this one file.
            configFilePath = dir + @"\DoctorsOffice.exe.config";

            // Parent folder for each new doctor's Media-N directory in AddSecondaryDoctor; empty
            // when the value is missing.
            databaseDirectory = (string)Registry.GetValue(Helpers.baseRegistryKey, "DatabaseDirectory", "");

            UpdateDoctorCountFromRegistry();

            // Read shared tables options if I'm a master installation
            if (isServer)
                GetSharedTablesConfiguration(false);

            // Registry subkeys are numbered from 1 but the array from 0. Doctor k's doctor login
            // sits at 2*(k-1) and the secretary login right after it, so doctor 2 reads subkey 2
            // into indices 2 and 3. A missing value reads as an empty string and a missing subkey
            // as null. The length is fixed here even if the count changes later.
            logins = new string[doctorCount * 2];
            for (int i = 0; i < doctorCount; i++)
            {
                string baseKey = Helpers.baseRegistryKey + @"\" + (i + 1);

                try
                {
                    string login1 = (string)Registry.GetValue(baseKey, "DoctorLogin", "");
                    string login2 = (string)Registry.GetValue(baseKey, "SecretaryLogin", "");

                    logins[i * 2] = login1;
                    logins[i * 2 + 1] = login2;
                }
                catch
                {
                    // Both slots become null on a failed read; ChangeDatabase then formats them
                    // into its Auto_Fix calls as an empty name.
                    logins[i * 2] = null;
                    logins[i * 2 + 1] = null;
                }
            }
        }

        #region ExecScalar/ExecReader/ExecNonQuery

        /// <summary>
        /// Executes a NonQuery command and returns a resultset.
        /// </summary>
        /// <param name="query">The query</param>
        /// <returns>The generated resultset</returns>
        public static object PerformSQLNonQuery(string query)
        {
            // Runs the text as sa on the local instance, prompting for the password if none is
            // cached, and shows a message box before rethrowing any error.
            return PerformSQLQuery(query, false, false);
        }
        
        /// <summary>
        /// Executes a Scalar command and returns a resultset.
        /// </summary>
        /// <param name="query">The query</param>
        /// <returns>The generated resultset</returns>
        public static object PerformSQLQueryScalar(string query)
        {
            return PerformSQLQuery(query, true, false);
        }

        /// <summary>
        /// Executes a NonQuery command and returns a resultset.
        /// </summary>
        /// <param name="query">The query</param>
        /// <returns>The generated resultset</returns>
        public static object PerformSQLNonQuery(string query, bool useIntegratedSecurity)
        {
            return PerformSQLQuery(query, false, useIntegratedSecurity);
        }

        /// <summary>
        /// Executes a Scalar command and returns a resultset.
        /// </summary>
        /// <param name="query">The query</param>
        /// <returns>The generated resultset</returns>
        public static object PerformSQLQueryScalar(string query, bool useIntegratedSecurity)
        {
            // Defaults notifyError to true, so failures show a message box before they propagate.
            return PerformSQLQueryScalar(query, useIntegratedSecurity, true);
        }
        public static object PerformSQLQueryScalar(string query, bool useIntegratedSecurity, bool notifyError)
        {
            return PerformSQLQuery(query, true, useIntegratedSecurity, notifyError);
        }
        
        /// <summary>
        /// Performs a SQL query
        /// </summary>
        /// <param name="query">The query</param>
        /// <param name="executeScalarAndReturnValue">true for executing a Scalar query, false for executing a NonQuery</param>
        /// <returns>An object containing results, or null for a NonQuery</returns>
        private static object PerformSQLQuery(string query, bool executeScalarAndReturnValue, bool useIntegratedSecurity)
        {
            return PerformSQLQuery(query, executeScalarAndReturnValue, useIntegratedSecurity, true);
        }
        /// <summary>
        /// All query overloads end here. On the sa path a cancelled password prompt returns null
        /// without running anything. The SqlConnection is wrapped in an SMO ServerConnection
        /// because many scripts here split batches with GO lines, which SMO's ExecuteNonQuery
        /// treats as batch separators and a plain SqlCommand rejects. For a non-query the result is
        /// the int that SMO returns.
        /// </summary>
        private static object PerformSQLQuery(string query, bool executeScalarAndReturnValue, bool useIntegratedSecurity, bool notifyError)
        {
            SqlConnection connection = null;

            if (!useIntegratedSecurity)
            {
                if (String.IsNullOrEmpty(serverAdminPassword))
                {
                    serverAdminPassword = GetLocalServerAdminPassword();
                    if (String.IsNullOrEmpty(serverAdminPassword))
                        return null;
                }
                // No Initial Catalog here, so each script selects MedicalCabinet itself with USE.
                connection = new SqlConnection(String.Format(@"Data Source=localhost\{0};uid=sa;pwd={1}", DatabaseHelper.SqlInstanceName, serverAdminPassword));
            }
            else
            {
                connection = new SqlConnection(String.Format(@"Data Source=localhost\{0};Integrated Security=Yes", DatabaseHelper.SqlInstanceName));
            }

            Server server = new Server(new ServerConnection(connection));
            
            object obj = null;
            try
            {
                connection.Open();
                if (executeScalarAndReturnValue)
                    obj = server.ConnectionContext.ExecuteScalar(query);
                else
                    obj = server.ConnectionContext.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                // Combines both messages, e.g. "Timeout expired: inner text"; with no inner
                // exception the text ends in ": ".
                string msg = String.Format("{0}: {1}", ex.Message, ex.InnerException == null ? "" : ex.InnerException.Message);
                LogHelper.LogMe("ERROR: " + msg);
                if (notifyError)
                    MessageBox.Show(msg, "Si è verificato un errore");
                throw ex;
            }
            finally
            {
                // Runs on success and failure alike: the SqlConnection is closed and disposed,
                // then the SMO context around it is disconnected.
                connection.Close();
                connection.Dispose();
                server.ConnectionContext.Disconnect();
            }

            return obj;
        }
        
        #endregion
        
        #region Logins and misc

        /// <summary>
        /// Gets the 'sa' login password
        /// </summary>
        /// <returns></returns>
        public static string GetLocalServerAdminPassword()
        {
            string saPassword = null;

            // Shows the password form, then verifies the entry by opening a connection as sa.
            // Cancel returns null at once. A wrong password offers a Yes/No retry: Yes recurses
            // with a fresh form and connection, and No returns null. The result is not cached
            // here; the callers store it.
            saPasswordForm frm = new saPasswordForm();
            if (frm.ShowDialog() == DialogResult.Cancel)
            {
                frm.Dispose();
                return null;
            }
            saPassword = frm.Password;
            frm.Dispose();

            // Verify Password is correct
            SqlConnection conn = new SqlConnection(String.Format(@"Data Source=localhost\{0};uid=sa;pwd={1}", DatabaseHelper.SqlInstanceName, saPassword));
            try
            {
                conn.Open();
            }
            catch
            {
                saPassword = null;
                if (MessageBox.Show("Password errata, riprovare ?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    saPassword = GetLocalServerAdminPassword();
                }
            }
            // Only an accepted password leaves the connection open; after a failed attempt it was
            // never opened and is just disposed.
            if (conn.State == ConnectionState.Open)
                conn.Close();
            conn.Dispose();

            return saPassword;
        }

        /// <summary>
        /// Same prompt and retry flow as GetLocalServerAdminPassword. Here the check connects to
        /// the host from the config file and the port from the registry through
        /// CreateRemoteServerAdminConnection, with MedicalCabinet as the catalog.
        /// </summary>
        private static string GetRemoteServerAdminPassword()
        {
            string saPassword = null;

            saPasswordForm frm = new saPasswordForm();
            if (frm.ShowDialog() == DialogResult.Cancel)
            {
                frm.Dispose();
                return null;
            }
            saPassword = frm.Password;
            frm.Dispose();

            // Verify Password is correct
            SqlConnection conn = new SqlConnection(CreateRemoteServerAdminConnection(saPassword));
            try
            {
                conn.Open();
            }
            catch
            {
                saPassword = null;
                if (MessageBox.Show("Password errata, riprovare ?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    saPassword = GetRemoteServerAdminPassword();
                }
            }
            if (conn.State == ConnectionState.Open)
                conn.Close();
            conn.Dispose();

            return saPassword;
        }

        /// <summary>
        /// Returns an unopened connection to MedicalCabinet on the local instance; the caller opens
        /// and disposes it. Only the sa branch can return null, when the password prompt is
        /// cancelled.
        /// </summary>
        public static SqlConnection CreateAdminConnection(bool integratedSecurity)
        {
            SqlConnection conn;
            if (integratedSecurity)
            {
                conn = new SqlConnection(String.Format(@"Data Source=localhost\{0};Integrated Security=True;Initial Catalog=MedicalCabinet", DatabaseHelper.SqlInstanceName));
            }
            else
            {
                // connect as sa
                if (String.IsNullOrEmpty(serverAdminPassword))
                {
                    serverAdminPassword = GetLocalServerAdminPassword();
                    if (String.IsNullOrEmpty(serverAdminPassword))
                        return null;
                }
                conn = new SqlConnection(String.Format(@"Data Source=localhost\{0};uid=sa;pwd={1};Initial Catalog=MedicalCabinet", DatabaseHelper.SqlInstanceName, serverAdminPassword));
            }

            return conn;
        }

        #endregion

        #region Multimedia Files

        /// <summary>
        /// Via SQL Server, retreives and returns the doctors' media file directories.
        /// </summary>
        /// <returns>The doctors' media file directories as a string[] array of length DoctorCount</returns>
        internal static string[] GetMediaDirectoriesFromDatabase()
        {
            // Index 0 holds DoctorIndex 1. The password is obtained up front, so a cancel returns
            // null before any query runs, and each PerformSQLQueryScalar call then reuses the
            // cached value. Any query error is logged, shown and rethrown.
            string[] paths = new string[doctorCount];

            if (String.IsNullOrEmpty(serverAdminPassword))
            {
                serverAdminPassword = GetLocalServerAdminPassword();
                if (String.IsNullOrEmpty(serverAdminPassword))
                    return null;
            }

            try
            {
                for (int i = 0; i < doctorCount; i++)
                {
                    // When a doctor has both a doctor and a secretary row, the scalar takes the
                    // MediaPath of the first row returned.
                    paths[i] = (string)PerformSQLQueryScalar("USE MedicalCabinet\r\nSELECT MediaPath FROM Users WHERE DoctorIndex=" + (i + 1));
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("Error while getting media directories: " + ex.Message);
                MessageBox.Show("Errore nella connessione al database: " + ex.Message);
                throw ex;
            }

            return paths;
        }
        /// <summary>
        /// Sets the location of the media files for each doctor (in registry and optionally in the database).
        /// </summary>
        /// <param name="mediaDirectories">An array of length DoctorCount containing the full directory of each doctor files; can be null but must contain valid entries</param>
        /// <param name="updateDatabase">If true, sets also the database information (during first install, with db not yet initialized, use false)</param>
        internal static void SetMultimediaDirectories(string[] mediaDirectories, bool updateDatabase)
        {
            // mediaDirectories needs at least DoctorCount entries, entry i belonging to
            // DoctorIndex i+1; null or empty entries are skipped. A missing folder is created and
            // given permissions even when updateDatabase is false. Permissions are applied again
            // after each update call that does not throw. A database error is shown for that
            // doctor and the loop moves on.
            LogHelper.LogMe("Setting multimedia dirs");
            for (int i = 0; i < doctorCount; i++)
            {
                if (!String.IsNullOrEmpty(mediaDirectories[i]))
                {
                    // Create dir anyway
                    if (!Directory.Exists(mediaDirectories[i]))
                    {
                        Directory.CreateDirectory(mediaDirectories[i]);
                        Helpers.SetFolderPermissions(mediaDirectories[i]);
                    }

                    if (updateDatabase)
                    {
                        // Single quotes in the path are doubled for the SQL literal, so C:\Media's
                        // becomes C:\Media''s. The UPDATE covers every Users row of that doctor.
                        string script = String.Format("use MedicalCabinet\r\nGO\r\nUPDATE Users SET MediaPath='{0}' WHERE DoctorIndex='{1}'\r\nGO\r\n", mediaDirectories[i].Replace("'", "''"), i + 1);

                        try
                        {
                            LogHelper.LogMe("set media dirs: Performing query for DoctorIndex " + (i + 1));
                            PerformSQLNonQuery(script);

                            Helpers.SetFolderPermissions(mediaDirectories[i]);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogMe("Error while setting media directories: " + ex.Message);
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
            }
        }

        #endregion

        #region Server

        /// <summary>
        /// Set by the static constructor to the application's .exe.config; every config read and
        /// write in this class goes through it.
        /// </summary>
        private static string configFilePath;
        /// <summary>
        /// Rewrites the host in the config text. The pattern is greedy and the dot stops at a
        /// newline, so everything from each Data Source= to the last comma on that line is
        /// replaced. With one comma, Data Source=old,2301\SQLEXPRESS becomes Data
        /// Source=new,2301\SQLEXPRESS. A read or write failure is logged and, when a form is given,
        /// reported on it.
        /// </summary>
        internal static void SetNewDatabaseComputer(string newDatabaseComputer, DatabaseChooserForm form)
        {
            try
            {
                string xmlContents = File.ReadAllText(configFilePath);
                xmlContents = Regex.Replace(xmlContents, @"Data Source=.+,", "Data Source=" + newDatabaseComputer + ",");
                File.WriteAllText(configFilePath, xmlContents, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("Exception while setting db  computer: " + ex.Message);
                if (form != null)
                    form.SetStatus(String.Format(Properties.Resources.IncorrectConfigurationString));
            }
        }
        internal static string GetDatabaseComputer()
        {
            string xmlContents = File.ReadAllText(configFilePath);
            int start = xmlContents.IndexOf("=\"Data Source=") + 14;
            string xmlContentsRight = xmlContents.Substring(start);
            int start2 = xmlContentsRight.IndexOf(',');
            xmlContentsRight = xmlContentsRight.Remove(start2);
            return xmlContentsRight;
        }

        /// <summary>
        /// Calls the WMI Win32_Directory Uncompress method for the folder. Backslashes are doubled
        /// because the name sits inside a quoted WMI object path, so C:\Data becomes
        /// Win32_Directory.Name="C:\\Data". Any error, including a missing folder, is swallowed.
        /// </summary>
        internal static void UncompressDirectory(string databaseDirectory)
        {
            string escapedDirectory = databaseDirectory.Replace(@"\", @"\\");
            string objectPath = "Win32_Directory.Name=\"" + escapedDirectory + "\"";
            try
            {
                using (ManagementObject directory = new ManagementObject(objectPath))
                {
                    directory.InvokeMethod("Uncompress", null, null);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Database Directory
        /// <summary>
        /// Moves the database in another directory. NonQuery SQL command
        /// </summary>
        /// <param name="newDatabaseDirectory">The new database directory</param>
        /// <returns><b>true</b> for success, <b>false</b> on error.</returns>
        public static bool ChangeDatabase(string newDatabaseDirectory)
        {
            // Moves the database by detach and attach only. The .mdf and .ldf files must already
            // be in newDatabaseDirectory, since nothing here copies files. Both scripts run as sa
            // through PerformSQLNonQuery, and the new path is written to the registry only if the
            // attach call does not throw.
            Helpers.SetFolderPermissions(newDatabaseDirectory);

            string script;

            #region Detach script
            // READ_ONLY WITH ROLLBACK IMMEDIATE rolls back other sessions' open transactions so
            // they do not block the detach. A failure here is only shown, and the attach below
            // still runs.
            try
            {
                script = @"USE master
GO
ALTER DATABASE MedicalCabinet SET READ_ONLY WITH ROLLBACK IMMEDIATE
GO
sp_detach_db 'MedicalCabinet'
GO
";
                PerformSQLNonQuery(script);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            #endregion

            #region Build Attach script
            // After attaching from the new folder, the database is set writable, given sa as owner
            // and marked TRUSTWORTHY. Quotes in the directory are doubled, so a folder like
            // D:\Dr's Data stays a valid literal.
            script = String.Format(@"USE master
GO
sp_attach_db 'MedicalCabinet', '{0}\MedicalCabinet.mdf', '{0}\MedicalCabinet_log.ldf'
GO
ALTER DATABASE MedicalCabinet SET READ_WRITE
GO
use MedicalCabinet
GO
sp_changedbowner 'sa'
GO
ALTER DATABASE MedicalCabinet set trustworthy on
GO
", newDatabaseDirectory.Replace("'", "''"));

            // Auto_Fix maps each database user to the server login of the same name, relinking
            // users whose stored login SID no longer matches after an attach. One batch is added
            // per logins entry, doctor and secretary alike.
            foreach (string login in logins)
            {
                script += String.Format("sp_change_users_login 'Auto_Fix', '{0}'", EscapeSQLString(login));
                script += "\r\nGO\r\n";
            }


            #endregion

            #region Attach script
            // Not caught here: an attach error propagates, and the registry keeps the old
            // directory.
            PerformSQLNonQuery(script);
            #endregion

            Registry.SetValue(Helpers.baseRegistryKey, "DatabaseDirectory", newDatabaseDirectory);

            return true;
        }

        #endregion

        #region Common Commands

        /// <summary>
        /// Doubles single quotes for use inside a T-SQL string literal, e.g. it's becomes it''s;
        /// null and empty strings come back unchanged. Closing brackets are not touched, so
        /// identifiers need their own ] doubling, as RenameUserInDB does.
        /// </summary>
        public static string EscapeSQLString(string originalString)
        {
            if (!String.IsNullOrEmpty(originalString))
                return originalString.Replace("'", "''");
            return originalString;
        }
        #endregion

        #region General Setup

        /// <summary>
        /// Starts net stop for the service MSSQL$instance and returns at once, without waiting for
        /// the service or checking the exit code.
        /// </summary>
        internal static void StopServer()
        {
            Process.Start("net", String.Format("stop \"MSSQL${0}\"", DatabaseHelper.SqlInstanceName));
        }
        /// <summary>
        /// Same as StopServer but with net start; the service may still be starting when this
        /// returns.
        /// </summary>
        internal static void StartServer()
        {
            Process.Start("net", String.Format("start \"MSSQL${0}\"", DatabaseHelper.SqlInstanceName));
        }

        #region Shared Tables Options

        /// <summary>
        /// A table kind counts as shared when every Users row names the same table, i.e.
        /// COUNT(DISTINCT ...) is 1. All four flags start as true, and the first failing query
        /// returns at once, leaving its flag and every later one true. Queries use integrated
        /// security, so no sa prompt appears; notifyError only chooses whether failures show a
        /// message box.
        /// </summary>
        internal static void GetSharedTablesConfiguration(bool notifyError)
        {
            sharedBilling = true;
            sharedTasks = true;
            sharedLocations = true;
            sharedCustomColours = true;
            
            try
            {
                // For example, Users rows naming Bills, Bills and Bills_2 give 2, so billing is
                // not shared. An empty Users table gives 0, which is also false.
                sharedBilling = 1 == (int)PerformSQLQueryScalar("USE MedicalCabinet\r\nSELECT COUNT(DISTINCT BillsTableName) FROM Users\r\nUSE Master", true, notifyError);
            }
            catch
            {
                return;
            }
            try
            {
                sharedTasks = 1 == (int)PerformSQLQueryScalar("USE MedicalCabinet\r\nSELECT COUNT(DISTINCT PrestationsTableName) FROM Users\r\nUSE Master", true, notifyError);
            }
            catch
            {
                return;
            }
            try
            {
                sharedLocations = 1 == (int)PerformSQLQueryScalar("USE MedicalCabinet\r\nSELECT COUNT(DISTINCT LocationsTableName) FROM Users\r\nUSE Master", true, notifyError);
            }
            catch
            {
                return;
            }
            try
            {
                sharedCustomColours = 1 == (int)PerformSQLQueryScalar("USE MedicalCabinet\r\nSELECT COUNT(DISTINCT ColoursTableName) FROM Users\r\nUSE Master", true, notifyError);
            }
            catch
            {
            }
        }
        #endregion // Shared Tables

        /// <summary>
        /// Allows letters and digits of any script, space, underscore, hyphen and period, plus
        /// apostrophes only when allowApostrophes is set. For example, "Room 2-B.x" passes and
        /// "a/b" fails. An empty string returns true, and null throws.
        /// </summary>
        internal static bool IsTextAlphaAndNumbers(string text, bool allowApostrophes = false)
        {
            char chr;
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chr = chars[i];
                if (chr == '\'')
                {
                    if (!allowApostrophes)
                        return false;
                    continue;
                }
                if (!Char.IsLetterOrDigit(chr) && chr != ' ' && chr != '_' && chr != '-' && chr != '.')
                {
                    return false;
                }
            }
            return true;
        }
        #region First Install Setup

        #region RDBMS specific
        /// <summary>
        /// Finds the instance's internal folder name under the Instance Names\SQL key (MSSQL.1 when
        /// the value is missing) and builds the sqlservr.exe path below Program Files. It then runs
        /// netsh firewall commands to allow that program and to open TCP 5488 under the name
        /// DoctorsOffice_Chat. Both processes are started without waiting, so only a failure to
        /// launch them reaches the catch.
        /// </summary>
        internal static void OpenWindowsFirewallForSQLServerAndChat()
        {
            string instanceFolder = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", DatabaseHelper.SqlInstanceName, "MSSQL.1");
            string programFilesDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string basePath = string.Format(@"{0}\Microsoft SQL Server", programFilesDir);
            string dbServerPath = basePath + @"\" + instanceFolder + @"\MSSQL\Binn\sqlservr.exe";
            try
            {
                string command = String.Format("firewall set allowedprogram program=\"{0}\" name={1} mode=enable", dbServerPath, "SQLSERVER");
                Process.Start("netsh", command);
                Process.Start("netsh", "firewall add portopening TCP 5488 DoctorsOffice_Chat");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Windows Firewall Error:\r\n" + ex.Message);
            }
        }

        internal static string CreateRemoteServerAdminConnection(string adminPassword)
        {
            int port = GetSqlServerPort();
            string remoteServerAdminConnection = String.Format(@"Data Source={0},{2}\{3};Initial Catalog=MedicalCabinet;uid=sa;pwd={1}", DatabaseHelper.GetDatabaseComputer(), adminPassword, port, DatabaseHelper.SqlInstanceName);
            return remoteServerAdminConnection;
        }

        /// <summary>
        /// 2301 is used when the value is missing, and also when the key is missing or the value is
        /// not a DWORD, since the unboxing then throws.
        /// </summary>
        public static int GetSqlServerPort()
        {
            int port = 2301;
            try
            {
                port = (int)Registry.GetValue(Helpers.baseRegistryKey, "SqlServerPort", 2301);
            }
            catch
            {
                port = 2301;
            }
            return port;
        }

        /// <summary>
        /// With changeServerToo the server side goes first: SetTcpPort rewrites SQL Server's
        /// registry and restarts the service, and a failure there returns false before anything
        /// else changes. Then the config is rewritten, and the port is stored in the application
        /// key only after that write worked.
        /// </summary>
        internal static bool SetSqlServerPort(int port, bool changeServerToo)
        {
            if (changeServerToo)
            {
                try
                {
                    if (!SetTcpPort(port))
                        return false;
                }
                catch
                {
                    return false;
                }
            }

            try
            {
                string xmlContents = File.ReadAllText(configFilePath, Encoding.UTF8);
                int start = xmlContents.IndexOf("Data Source=");
                int commaIndex = xmlContents.IndexOf(',', start);
                int end = xmlContents.IndexOf('\\', commaIndex);
                // With ...Data Source=host,2301\SQLEXPRESS;..., oldPortPart is ",2301\" and
                // becomes ",1433\" for port 1433. Replace changes every occurrence of that text in
                // the file, not only the one found.
                string oldPortPart = xmlContents.Substring(commaIndex, end - commaIndex + 1);
                xmlContents = xmlContents.Replace(oldPortPart, String.Format(",{0}\\", port));
                File.WriteAllText(configFilePath, xmlContents, Encoding.UTF8);
            }
            catch
            {
                return false;
            }

            Registry.SetValue(Helpers.baseRegistryKey, "SqlServerPort", port);
            return true;
        }

        /// <summary>
        /// Enables TCP for the instance and writes the fixed port, with an empty dynamic-port
        /// value, into every subkey under its SuperSocketNetLib\Tcp key. A further TcpPort value
        /// goes under a key path built from the instance name itself. Nothing takes effect until
        /// the restart, whose result is returned; a registry error is logged and returns false
        /// before any restart.
        /// </summary>
        private static bool SetTcpPort(int port)
        {
            LogHelper.LogMe("Setting Tcp ports");
            try
            {
                string instanceKey = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", DatabaseHelper.SqlInstanceName, "MSSQL.1");
                string serverKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\" + instanceKey + @"\MSSQLServer";
                string tcpKey = serverKey + @"\SuperSocketNetLib\Tcp";
                Registry.SetValue(tcpKey, "Enabled", 1);

                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\" + instanceKey + @"\MSSQLServer\SuperSocketNetLib\Tcp");
                // OpenSubKey returns null when the subkey is missing, so this line throws and the
                // catch reports failure.
                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    Registry.SetValue(tcpKey + @"\" + subKeyName, "TcpPort", port.ToString());
                    Registry.SetValue(tcpKey + @"\" + subKeyName, "TcpDynamicPorts", "");
                }
                key.Close();

                Registry.SetValue(String.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\{0}\MSSQLServer\SuperSocketNetLib\Tcp", DatabaseHelper.SqlInstanceName), "TcpPort", port.ToString());
                LogHelper.LogMe("Done setting tcp ports");
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("ERROR: while setting tcp ports: " + ex.Message);
                Application.DoEvents();
                return false;
            }

            return RestartSqlService();
        }

        /// <summary>
        /// Stop errors are only logged, e.g. when the service is already stopped. A new
        /// ServiceController is made each second because a controller's Status is cached until
        /// refreshed. The check waitCount++ &gt; 60 ends the wait after 62 one-second sleeps, and
        /// Start is tried anyway; false comes back only when Start throws.
        /// </summary>
        internal static bool RestartSqlService()
        {
            ServiceController service = new ServiceController("MSSQL$" + DatabaseHelper.SqlInstanceName, ".");
            try
            {
                service.Stop();
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("Can't stop sql service: " + ex.Message);
            }

            int waitCount = 0;
            while (service.Status != ServiceControllerStatus.Stopped)
            {
                Thread.Sleep(1000);
                service.Dispose();
                service = new ServiceController("MSSQL$" + DatabaseHelper.SqlInstanceName, ".");
                if (waitCount++ > 60)
                    break;
            }

            try
            {
                service.Start();
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("Can't start sql service: " + ex.Message);
                return false;
            }
            service.Dispose();
            return true;
        }

        #endregion // RDBMS specific

        /// <summary>
        /// Matches only the exact scripted text with its trailing comma, e.g. [ChartNotes] [text]
        /// NULL, becomes [ChartNotes] [ntext] NULL,. A column scripted last in its table, or with
        /// other spacing, keeps [text]. Every [Description] column in the script is converted,
        /// whatever table it belongs to.
        /// </summary>
        internal static string ReplaceTextUnicodeFields(string creationQuery)
        {
            for (int i = 0; i < visitColumnNames.Length; i++)
            {
                creationQuery = creationQuery.Replace(String.Format("[{0}] [text] NULL,",visitColumnNames[i]), String.Format("[{0}] [ntext] NULL,",visitColumnNames[i]));
            }

            creationQuery = creationQuery.Replace("[Description] [text] NULL,","[Description] [ntext] NULL,");

            return creationQuery;
        }

        /// <summary>
        /// Stores the current local time under UsersDoctorsTimeStamp, handing PropertiesHelper an
        /// unopened integrated-security connection.
        /// </summary>
        internal static void UpdateUsersDoctorsTimeStamp()
        {
            SqlConnection conn = CreateAdminConnection(true);
            PropertiesHelper.SetDatabaseProperty("UsersDoctorsTimeStamp", DateTime.Now, conn);
        }

        /// <summary>
        /// Adds one copy of the SecurityRoleUpdate resource for each ordered pair of different
        /// doctors. _roleIndex becomes _i, and _tableIndex becomes _j, except for doctor 1, whose
        /// tables carry no suffix. With 2 doctors, (1,2) gives role _1 over tables _2, and (2,1)
        /// gives role _2 over the unsuffixed tables. With one doctor only the USE line runs. Runs
        /// as sa.
        /// </summary>
        internal static void UpdateSecurityRoles()
        {
            string script = "USE MedicalCabinet\r\n";
            for (int i = 1; i <= doctorCount; i++)
            {
                for (int j = 1; j <= doctorCount; j++)
                {
                    if (i == j)
                        continue;
                    string tempScript = Properties.Resources.SecurityRoleUpdate;
                    tempScript = tempScript.Replace("_roleIndex", "_" + i);
                    if (j > 1)
                        tempScript = tempScript.Replace("_tableIndex", "_" + j);
                    else
                        tempScript = tempScript.Replace("_tableIndex", "");
                    script += tempScript;
                }
            }

            PerformSQLNonQuery(script);
        }

        /// <summary>
        /// A missing value gives 1; a missing key returns null and the unboxing throws. logins is
        /// not resized here, so it keeps the length set by the static constructor.
        /// </summary>
        internal static void UpdateDoctorCountFromRegistry()
        {
            doctorCount = (int)Registry.GetValue(Helpers.baseRegistryKey, "DoctorCount", 1);
        }

        /// <summary>
        /// Restores the .set files written by BackupDatabaseAndMediaFiles. Each file name is a
        /// Users.ID, so 7.set updates the row with ID 7, storing the bytes in SharedOptions and the
        /// current time in OptionsTimeStamp. Non-numeric names are skipped, and an ID without a row
        /// changes nothing. An error stops the loop with earlier files already saved, and the
        /// closing Ok message shows after an error too.
        /// </summary>
        internal static void RestoreUserSettings()
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = false;
            fbd.Description = "Selezionare la cartella di backup";
            if (fbd.ShowDialog() == DialogResult.Cancel)
            {
                fbd.Dispose();
                return;
            }
            string backupFolder = fbd.SelectedPath;
            fbd.Dispose();
            // Accepts either the backup folder or its Settings subfolder, e.g. D:\Backup\run
            // becomes D:\Backup\run\Settings.
            if (!backupFolder.EndsWith(@"\Settings"))
                backupFolder += @"\Settings";
            if (!Directory.Exists(backupFolder))
            {
                MessageBox.Show(Properties.Resources.String6);
                return;
            }

            // Retried all options
            SqlConnection conn = CreateAdminConnection(false);
            // Null means the sa prompt was cancelled; the method returns without a message.
            if (conn == null)
                return;
            try
            {
                conn.Open();
                string[] files = Directory.GetFiles(backupFolder, "*.set");
                foreach (string file in files)
                {
                    string filename = Path.GetFileNameWithoutExtension(file);
                    int userID = 0;
                    if (!Int32.TryParse(filename, out userID))
                        continue;
                    byte[] sharedOption = File.ReadAllBytes(file);

                    SqlCommand command = new SqlCommand("UPDATE Users SET SharedOptions = @SharedOptions, OptionsTimeStamp=@OptionsTimeStamp WHERE ID=@ID", conn);
                    command.Parameters.AddWithValue("@SharedOptions", sharedOption);
                    command.Parameters.AddWithValue("@OptionsTimeStamp", DateTime.Now);
                    command.Parameters.AddWithValue("@ID", userID);
                    command.ExecuteNonQuery();
                    command.Dispose();
                }

            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Dispose();
            }

            MessageBox.Show("Ok");
        }

        #endregion

        #endregion //GENERAL SETUP

        #region Backup/Restore Membership

        /// <summary>
        /// Checks and rewrites the users in registry. For ver 3.0.2.
        /// </summary>
        internal static void CheckAndFixMissingUsersInRegistry()
        {
            // Rebuilds the per-doctor registry subkeys from Users: UserType 1 writes DoctorLogin,
            // and any other type writes SecretaryLogin, under subkey DoctorIndex. DoctorCount
            // becomes the highest DoctorIndex seen, or 1 with no rows; DoctorIndex values 1, 1, 3,
            // 3 give 3. Runs as sa.
            SqlConnection conn = CreateAdminConnection(false);
            SqlCommand command = new SqlCommand("SELECT LoginName, UserType, DoctorIndex FROM Users", conn);
            conn.Open();
            SqlDataReader reader = command.ExecuteReader();
            // This local hides the static doctorCount, so the in-memory count and logins are left
            // as they were; UpdateDoctorCountFromRegistry reloads the count.
            int doctorCount = 1;
            while (reader.Read())
            {
                int doctorIndex = (int)reader["DoctorIndex"];
                int userType = (int)reader["UserType"];
                string loginName = (string)reader["LoginName"];

                string baseKey = Helpers.baseRegistryKey + @"\" + doctorIndex;

                Registry.SetValue(baseKey, userType == 1 ? "DoctorLogin" : "SecretaryLogin", loginName);

                if (doctorCount < doctorIndex)
                    doctorCount = doctorIndex;
            }
            Registry.SetValue(Helpers.baseRegistryKey, "DoctorCount", doctorCount);
            reader.Close();
            reader.Dispose();
            conn.Dispose();
        }
        #endregion //backup/restore membership

        #region Database Connections and Logins

        /// <summary>
        /// sp_password runs as sa. If the prompt was cancelled, nothing is changed.
        /// </summary>
        internal static bool ChangeUserPassword(string userName, string newPassword)
        {
            // Without @old, sp_password sets the login's password directly, which a sysadmin such
            // as sa may do. Null arguments are sent as empty strings. A cancelled sa prompt or any
            // error returns false, and an error is also shown in a message box.
            SqlConnection conn = CreateAdminConnection(false);
            if (conn == null)
                return false;

            string query = "sp_password @new=@NewPassword, @loginame=@LoginName";

            SqlCommand com = new SqlCommand(query, conn);
            com.Parameters.Add("@NewPassword", SqlDbType.NVarChar).Value = newPassword ?? "";
            com.Parameters.Add("@LoginName", SqlDbType.NVarChar).Value = userName ?? "";
            try
            {
                conn.Open();
                com.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message);
                return false;
            }
            finally
            {
                conn.Close();
            }

            return true;
        }
        #endregion

        #region Service

        /// <summary>
        /// Probes by logging in as sa with a fixed literal password and classifies the outcome by
        /// SqlException number: unreachable gives NotFound, a failed login proves a server
        /// answered, and other numbers give Unknown. Ok comes back only if that login succeeds.
        /// Local installations target localhost\instance; others use the config host and registry
        /// port. Non-SQL errors, such as an unreadable config file, propagate.
        /// </summary>
        internal static SqlServerStatus CheckServerStatus()
        {
            SqlConnection serverConnection;
            if (IsUsingLocalServer)
            {
                serverConnection = new SqlConnection(String.Format(@"Data Source=localhost\{0};uid=sa;pwd={1};Initial Catalog=MedicalCabinet", DatabaseHelper.SqlInstanceName, "passworddiprova"));
            }
            else
            {
                serverConnection = new SqlConnection(CreateRemoteServerAdminConnection("passworddiprova"));
            }
            try
            {
                serverConnection.Open();
            }
            catch (SqlException ex)
            {
                if (ex.Number == -1) // Server not found exception
                    return SqlServerStatus.NotFound;
                if (ex.Number == 18456) // login failed login exception
                    return SqlServerStatus.FoundAndIncorrectPassword;
                return SqlServerStatus.Unknown;
            }
            serverConnection.Dispose();
            return SqlServerStatus.Ok;
        }

        #endregion

        #region Database Backup/Restore

        /// <summary>
        /// Compares, ignoring case, the primary file path that SQL Server keeps for MedicalCabinet
        /// in sysdatabases with dbFile. Runs with integrated security; an error shows a message box
        /// through PerformSQLQuery and then gives false.
        /// </summary>
        public static bool IsCurrentDatabaseFile(string dbFile)
        {
            try
            {
                string currentFile = (string)PerformSQLQueryScalar("SELECT FileName FROM sysdatabases WHERE [Name] = 'MedicalCabinet'", true);
                if (String.Compare(currentFile, dbFile, true) == 0)
                {
                    LogHelper.LogMe("Current DB File Location Check = true");
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Same sysdatabases lookup, returning the stored path, or null after an error that
        /// PerformSQLQuery has already shown.
        /// </summary>
        public static string CurrentDatabaseFile
        {
            get
            {
                try
                {
                    string sqlQuery = "SELECT FileName FROM sysdatabases WHERE [Name] = 'MedicalCabinet'";
                    return (string)PerformSQLQueryScalar(sqlQuery, true);
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// permissions needs at least ten flags in the order GetPermissions returns, so a read,
        /// edit and write round-trips. Flag 0, VisitsPermission, also picks the role: true moves
        /// the user from SecretaryRole_n to DoctorRole_n, and false does the reverse. For example,
        /// doctorIndex 2 and true drop SecretaryRole_2 and add DoctorRole_2. Errors are rethrown,
        /// not shown; only a cancelled sa prompt returns false.
        /// </summary>
        internal static bool SetPermissions(string userName, bool[] permissions, int doctorIndex)
        {
            SqlConnection conn = CreateAdminConnection(false);
            if (conn == null)
                return false;

            const string queryStart = "UPDATE Users SET VisitsPermission = @VisitsPermission, ClientProfilePermission = @ClientProfilePermission, ReportsPermission = @ReportsPermission, BillingPermission = @BillingPermission, BillingRecapPermission = @BillingRecapPermission, PrestationsEditPermission = @PrestationsEditPermission, FeesPermission = @FeesPermission, ScheduleEditPermission = @ScheduleEditPermission, GenericExportPermission=@GenericExportPermission, DatabaseLogPermission=@DatabaseLogPermission";
            const string queryEnd = " WHERE LoginName = @LoginName";
            SqlCommand command = new SqlCommand(queryStart + queryEnd, conn);
            int counter = 0;

            command.Parameters.Add("@VisitsPermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@ClientProfilePermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@ReportsPermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@BillingPermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@BillingRecapPermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@PrestationsEditPermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@FeesPermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@ScheduleEditPermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@GenericExportPermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@DatabaseLogPermission", SqlDbType.Bit).Value = permissions[counter++];
            command.Parameters.Add("@LoginName", SqlDbType.VarChar).Value = userName;

            try
            {
                conn.Open();
                command.ExecuteNonQuery();
                command.Dispose();
                // Update USER ROLES (must remove the user from the previous role first)
                string previousRole = String.Format("{0}Role_{1}", permissions[0] ? "Secretary" : "Doctor", doctorIndex);
                string newRole = String.Format("{0}Role_{1}", permissions[0] ? "Doctor" : "Secretary", doctorIndex);

                // The UPDATE has already committed when these run, so a failed role change leaves
                // the new flags in Users with the old role membership.
                command = new SqlCommand(String.Format("sp_droprolemember N'{0}', N'{1}'", previousRole, EscapeSQLString(userName)), conn);
                command.ExecuteNonQuery();
                command.Dispose();
                command = new SqlCommand(String.Format("sp_addrolemember N'{0}', N'{1}'", newRole, EscapeSQLString(userName)), conn);
                command.ExecuteNonQuery();
                command.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conn.Close();
                conn.Dispose();
                command.Dispose();
            }
        }

        /// <summary>
        /// Needs the sa password first, through LocalServerAdminPassword, and returns false if it
        /// stays empty. Only on a local server does it drop the old login and user, create the new
        /// ones, relink them, rename that doctor's Users row and add a role. On a remote server
        /// nothing runs, yet it returns true and sets renamedSomething. Each step commits
        /// separately, so an error leaves earlier steps applied.
        /// </summary>
        public static bool RenameUserInDB(string oldUserName, int doctorIndex, string newUserName, string newPassword)
        {
            // This local only gates the method; the getter has already stored the password in the
            // field that CreateAdminConnection reads.
            string serverAdminPassword = LocalServerAdminPassword;
            if (String.IsNullOrEmpty(serverAdminPassword))
                return false;
            
            if (IsUsingLocalServer)
            {
                SqlConnection conn = CreateAdminConnection(false);
                SqlCommand command = null;

                string escapedNewUsername = EscapeSQLString(newUserName);
                string escapedOldUsername = EscapeSQLString(oldUserName);

                try
                {
                    conn.Open();

                    // Delete Old Login

                    string query = String.Format("IF EXISTS (SELECT * FROM sys.server_principals WHERE name = N'{0}') DROP LOGIN [{1}] ", escapedOldUsername, oldUserName.Replace("]", "]]"));
                    command = new SqlCommand(query, conn);
                    command.ExecuteNonQuery();
                    command.Dispose();

                    query = String.Format("IF EXISTS (SELECT * FROM sys.database_principals WHERE name = N'{0}') DROP USER [{1}] ", escapedOldUsername, oldUserName.Replace("]", "]]"));
                    command = new SqlCommand(query, conn);
                    command.ExecuteNonQuery();
                    command.Dispose();

                    // Add new Login

                    query = String.Format("IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'{0}') CREATE LOGIN [{1}] WITH PASSWORD=N'{2}', DEFAULT_DATABASE=[MedicalCabinet], DEFAULT_LANGUAGE=[us_english], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF", escapedNewUsername, newUserName.Replace("]", "]]"), EscapeSQLString(newPassword));
                    command = new SqlCommand(query, conn);
                    command.ExecuteNonQuery();
                    command.Dispose();

                    query = String.Format("IF NOT EXISTS (SELECT * FROM sys.database_principals WHERE name = N'{0}') CREATE USER [{1}] FOR LOGIN [{1}] WITH DEFAULT_SCHEMA=[dbo]", escapedNewUsername, newUserName.Replace("]", "]]"));
                    command = new SqlCommand(query, conn);
                    command.ExecuteNonQuery();
                    command = new SqlCommand(String.Format("sp_change_users_login 'Auto_Fix', '{0}'", escapedNewUsername), conn);
                    command.ExecuteNonQuery();
                    command.Dispose();

                    // Update SQL Membership DB

                    command = new SqlCommand("UPDATE Users SET LoginName=@NewLoginName WHERE LoginName=@OldLoginName AND DoctorIndex=@DoctorIndex", conn);
                    command.Parameters.Add("@NewLoginName", SqlDbType.VarChar).Value = newUserName;
                    command.Parameters.Add("@OldLoginName", SqlDbType.VarChar).Value = oldUserName;
                    command.Parameters.Add("@DoctorIndex",  SqlDbType.Int)   .Value = doctorIndex;

                    command.ExecuteNonQuery();
                    command.Dispose();

                    // Add it to Visits/Appointments/Files security role

                    bool isSecretary= false;
                    try
                    {
                        // The role follows the VisitsPermission of the renamed row: false means
                        // SecretaryRole, while true, NULL or a failed read all give DoctorRole.
                        command = new SqlCommand("SELECT VisitsPermission FROM Users WHERE LoginName=@NewLoginName", conn);
                        command.Parameters.Add("@NewLoginName", SqlDbType.VarChar).Value = newUserName;

                        isSecretary = !(bool)command.ExecuteScalar();
                    }
                    catch{}
                    finally{command.Dispose();}

                    string role = isSecretary ? "SecretaryRole" : "DoctorRole";

                    // For example, a secretary of doctor 3 joins SecretaryRole_3. The old user's
                    // role memberships went away with DROP USER above.
                    command = new SqlCommand(String.Format("sp_addrolemember N'{0}_{1}', N'{2}'", role, doctorIndex, EscapeSQLString(newUserName)), conn);
                    command.ExecuteNonQuery();
                    command.Dispose();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error ! " + ex.Message);
                    return false;
                }
                finally
                {
                    conn.Close();
                    conn.Dispose();
                }
            }

            renamedSomething = true;
            return true;
        }

        /// <summary>
        /// Returns the ten permission flags in the fixed order SetPermissions expects. It returns
        /// null when no row matches or anything fails, including a NULL flag whose bool cast
        /// throws. Only the first matching row is read.
        /// </summary>
        internal static bool[] GetPermissions(string userName)
        {
            SqlConnection conn = CreateAdminConnection(true);
            if (conn == null)
                return null;

            SqlCommand command = new SqlCommand("SELECT * FROM Users WHERE LoginName=@LoginName", conn);
            command.Parameters.Add("@LoginName", SqlDbType.VarChar).Value = userName;
            try
            {
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();

                if (!reader.Read())
                    return null;

                int arrSize = 10;
                bool[] permissions = new bool[arrSize];
                permissions[0] = (bool)reader["VisitsPermission"];
                permissions[1] = (bool)reader["ClientProfilePermission"];
                permissions[2] = (bool)reader["ReportsPermission"];
                permissions[3] = (bool)reader["BillingPermission"];
                permissions[4] = (bool)reader["BillingRecapPermission"];
                permissions[5] = (bool)reader["PrestationsEditPermission"];
                permissions[6] = (bool)reader["FeesPermission"];
                permissions[7] = (bool)reader["ScheduleEditPermission"];
                permissions[8] = (bool)reader["GenericExportPermission"];
                permissions[9] = (bool)reader["DatabaseLogPermission"];

                reader.Close();
                reader.Dispose();

                return permissions;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
            finally
            {
                conn.Close();
                conn.Dispose();
                command.Dispose();
            }
        }

        #endregion // Begin DatabaseManager Methods

        #region Syncronization

        /// <summary>
        /// Contains all information for the doctors in this installation
        /// </summary>
        internal static List<Doctor> GetDoctors()
        {
            // Reads every Doctors row in DoctorIndex order. Title, Surname and Name are cast
            // directly, so a NULL in any of them fails the whole read, which is shown and returns
            // null. The other text columns use ToString, which turns NULL into an empty string.
            // NULL Sex and Disabled become false, NULL Colour becomes Color.Empty, and a NULL
            // BirthDate leaves that field unassigned.
            SqlConnection conn = CreateAdminConnection(true);
            if (conn == null)
                return null;

            SqlCommand command = new SqlCommand("SELECT * FROM Doctors ORDER BY DoctorIndex", conn);

            try
            {
                conn.Open();

                SqlDataReader reader = command.ExecuteReader();
                List<Doctor> doctors = new List<Doctor>();
                while (reader.Read())
                {
                    Doctor d = new Doctor();
                    d.doctorIndex = (int)reader["DoctorIndex"];
                    d.title = (string)reader["Title"];
                    d.surname = (string)reader["Surname"];
                    d.name = (string)reader["Name"];
                    d.profession = reader["Profession"].ToString();
                    d.birthPlace = reader["BirthPlace"].ToString();
                    d.taxID1 = reader["TaxIDNumber"].ToString();
                    d.taxID2 = reader["TaxIDNumber2"].ToString();
                    d.addressStreet = reader["AddressStreet"].ToString();
                    d.addressPostalCode = reader["AddressPostalCode"].ToString();
                    d.addressCity = reader["AddressCity"].ToString();
                    d.addressProvince = reader["AddressProvince"].ToString();
                    d.phone = reader["HomePhone"].ToString();
                    d.mobile = reader["MobilePhone"].ToString();
                    d.email = reader["Email"].ToString();
                    d.notes = reader["Notes"].ToString();
                    d.type = (int)reader["DoctorType"];
                    object sex = reader["Sex"];
                    if (sex == DBNull.Value)
                        d.sexIsFemale = false;
                    else
                        d.sexIsFemale = (bool)sex;
                    
                    object o = reader["BirthDate"];
                    if (o != DBNull.Value)
                        d.birthDate = (DateTime) o;

                    o = reader["Colour"];
                    if (o != DBNull.Value)
                        d.colour = Color.FromArgb((int)o);
                    else
                        d.colour = Color.Empty;

                    o = reader["Disabled"];
                    if (o!=DBNull.Value)
                        d.disabled = (bool)o;
                    else
                        d.disabled = false;

                    doctors.Add(d);
                }

                return doctors;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }

            finally
            {
                conn.Close();
                conn.Dispose();
                command.Dispose();
            }
        }

        /// <summary>
        /// Attaches login names to doctors by DoctorIndex: a secretary row fills secretaryUser, any
        /// other row fills doctorUser, and with several rows of one kind the last one read wins.
        /// Every doctor is compared with every user.
        /// </summary>
        internal static List<Doctor> GetDoctorsWithUsers()
        {
            List<Doctor> doctors = GetDoctors();
            List<User> users = GetUsers();

            foreach (Doctor d in doctors)
            {
                foreach (User u in users)
                {
                    if (u.doctorIndex == d.doctorIndex)
                    {
                        if (u.isSecretary)
                            d.secretaryUser = u.name;
                        else
                            d.doctorUser = u.name;
                    }
                }
            }

            return doctors;
        }

        /// <summary>
        /// Rows come sorted by DoctorIndex, then UserType. UserType 0 marks a secretary and every
        /// other value a doctor user. A NULL MediaPath becomes null through the as cast, while a
        /// NULL LoginName throws and makes the whole result null.
        /// </summary>
        internal static List<User> GetUsers()
        {
            SqlConnection conn = CreateAdminConnection(true);
            if (conn == null)
                return null;

            SqlCommand command = new SqlCommand("SELECT DoctorIndex,LoginName,MediaPath,UserType FROM Users ORDER BY DoctorIndex, UserType", conn);

            try
            {
                conn.Open();

                SqlDataReader reader = command.ExecuteReader();
                List<User> users = new List<User>();
                while (reader.Read())
                {
                    User u = new User();
                    u.doctorIndex = (int)reader["DoctorIndex"];
                    u.name = (string)reader["LoginName"];
                    u.mediaPath = reader["MediaPath"] as string;
                    u.isSecretary = (int)reader["UserType"] == 0;

                    users.Add(u);
                }

                return users;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }

            finally
            {
                conn.Close();
                conn.Dispose();
                command.Dispose();
            }
        }

        /// <summary>
        /// Updates every editable column of the Doctors row whose DoctorIndex matches. Color.Empty
        /// is stored as NULL, any other colour as the ARGB integer. Success sets renamedSomething
        /// and returns true even if no row matched, since the affected count is not read. A
        /// cancelled sa prompt or an error returns false.
        /// </summary>
        internal static bool ModifyDoctorInDB(Doctor doctor)
        {
            SqlConnection conn = CreateAdminConnection(false);
            if (conn == null)
                return false;

            SqlCommand command = new SqlCommand("UPDATE Doctors SET Title=@Title, Surname=@Surname, [Name]=@Name, [Profession]=@Profession, [BirthPlace]=@BirthPlace, [BirthDate]=@BirthDate, [TaxIDNumber]=@TaxIDNumber, [TaxIDNumber2]=@TaxIDNumber2, [AddressStreet]=@AddressStreet, [AddressPostalCode]=@AddressPostalCode, [AddressCity]=@AddressCity, [AddressProvince]=@AddressProvince, [HomePhone]=@HomePhone, [MobilePhone]=@MobilePhone, [Email]=@Email, [Sex]=@Sex, [Notes]=@Notes, [DoctorType]=@DoctorType, Colour=@Colour, Disabled=@Disabled WHERE DoctorIndex=@DoctorIndex", conn);

            command.Parameters.Add("@Title", SqlDbType.VarChar).Value = doctor.title;
            command.Parameters.Add("@Surname", SqlDbType.VarChar).Value = doctor.surname;
            command.Parameters.Add("@Name", SqlDbType.VarChar).Value = doctor.name;
            command.Parameters.Add("@Profession", SqlDbType.VarChar).Value = doctor.profession;
            command.Parameters.Add("@BirthPlace", SqlDbType.VarChar).Value = doctor.birthPlace;
            // An unset birthDate is DateTime.MinValue, outside the SQL datetime range: it is stored as NULL.
            command.Parameters.Add("@BirthDate", SqlDbType.DateTime).Value = doctor.birthDate == DateTime.MinValue ? (object)DBNull.Value : doctor.birthDate;
            command.Parameters.Add("@TaxIDNumber", SqlDbType.VarChar).Value = doctor.taxID1;
            command.Parameters.Add("@TaxIDNumber2", SqlDbType.VarChar).Value = doctor.taxID2;
            command.Parameters.Add("@AddressStreet", SqlDbType.VarChar).Value = doctor.addressStreet;
            command.Parameters.Add("@AddressPostalCode", SqlDbType.VarChar).Value = doctor.addressPostalCode;
            command.Parameters.Add("@AddressCity", SqlDbType.VarChar).Value = doctor.addressCity;
            command.Parameters.Add("@AddressProvince", SqlDbType.VarChar).Value = doctor.addressProvince;
            command.Parameters.Add("@HomePhone", SqlDbType.VarChar).Value = doctor.phone;
            command.Parameters.Add("@MobilePhone", SqlDbType.VarChar).Value = doctor.mobile;
            command.Parameters.Add("@Email", SqlDbType.VarChar).Value = doctor.email;
            command.Parameters.Add("@Sex", SqlDbType.Bit).Value = doctor.sexIsFemale;
            command.Parameters.Add("@Notes", SqlDbType.VarChar).Value = doctor.notes;
            command.Parameters.Add("@DoctorType", SqlDbType.Int).Value = doctor.type;

            SqlParameter colourParam = command.Parameters.Add("@Colour", SqlDbType.Int);
            colourParam.IsNullable = true;
            if (doctor.colour != Color.Empty)
                colourParam.Value = doctor.colour.ToArgb();
            else
                colourParam.Value = System.DBNull.Value;

            command.Parameters.Add("@Disabled", SqlDbType.Bit).Value = doctor.disabled;

            command.Parameters.Add("@DoctorIndex", SqlDbType.Int).Value = doctor.doctorIndex;

            try
            {
                conn.Open();

                command.ExecuteNonQuery();
                renamedSomething = true;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                conn.Close();
                conn.Dispose();
                command.Dispose();
            }
        }
        #endregion

        #region Delete Data

        /// <summary>
        /// Lists the TableName values of InstalledCustomForms for one doctor, connecting as sa. An
        /// error is shown, and the names read so far are returned, possibly none.
        /// </summary>
        private static List<string> GetDoctorCustomFormsTableNames(int doctorIndex)
        {
            SqlCommand command = new SqlCommand(@"USE MedicalCabinet
SELECT TableName FROM InstalledCustomForms WHERE DoctorIndex = " + doctorIndex, CreateAdminConnection(false));
            SqlDataReader reader = null;
            List<string> list = new List<string>();
            try
            {
                command.Connection.Open();
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    list.Add(reader[0].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                command.Connection.Close();
                command.Connection.Dispose();
                command.Dispose();
            }
            return list;
        }

        #endregion // Delete Data

        #region Backup

        /// <summary>
        /// Each run writes to backupPath\DocOffice Backup\ in a folder named by the current time as
        /// yyyy-MM-dd_HH-mm-ss. Media go into sibling folders Media_1, Media_2 and so on,
        /// overwriting files of the same name; the delete at the start removes a folder named
        /// exactly Media. Old timestamped folders are then rotated. The return is null unless the
        /// backup step failed or threw, in which case it holds error text; rotation errors are only
        /// shown.
        /// </summary>
        internal static string PerformAutoDatabaseBackup(string backupPath, bool includeMedia, bool encrypt)
        {
            string dirDocOfficeBackup = null;
            string oldestBackupDirectory = null;
            string dirDocOfficeBackupNow;
            string errorMessage = null;
            
            DateTime now = System.DateTime.Now;
            DateTime earliestCreationTime = now;
            
            DirectoryInfo d;
            
            // Ensure backup path exists
            try
            {
                dirDocOfficeBackup = Path.Combine(backupPath, "DocOffice Backup");
                dirDocOfficeBackupNow = Path.Combine(dirDocOfficeBackup, String.Format("{0:yyyy-MM-dd_HH-mm-ss}", now));
                // Delete last media directory
                string mediaBackupDirectory = Path.Combine(dirDocOfficeBackup, "Media");
                try
                {
                    Directory.Delete(mediaBackupDirectory, true);
                }
                catch { }

                try
                {
                    // A false result adds a line and continues to rotation; an exception returns
                    // at once and skips it. Appending to the initial null works, since null
                    // concatenates as empty.
                    if(!BackupDatabaseAndMediaFiles(dirDocOfficeBackupNow, mediaBackupDirectory, includeMedia, encrypt, true))
                        errorMessage += "Error while backing up DB and Media\r\n";
                }
                catch (Exception ex)
                {
                    SplashScreen.CloseForm(true);
                    LogHelper.LogMe(ex.Message);
                    errorMessage += ex.Message;
                    Win32MessageBox.Show("Errore backup\r\n" + ex.Message, "Errore", true);

                    return errorMessage;
                }
                finally
                {
                    SplashScreen.CloseForm(true);
                }

                #region Delete Old Backups

                try
                {
                    SplashScreen.StatusText = "Eliminazione Backup obsoleti";
                    SplashScreen.StartSplashScreen(false, false,false);

                    int numBackups;
                    // Each pass rescans and counts only non-empty subfolders, other than Media
                    // ones, whose name starts with their own creation time formatted
                    // yyyy-MM-dd_HH. While more than 10 qualify, the one with the earliest
                    // creation time is deleted. For example, 12 qualifying folders take two
                    // deleting passes, and a third pass counts 10 and stops.
                    do
                    {
                        numBackups = 0;
                        earliestCreationTime = now;
                        d = new DirectoryInfo(dirDocOfficeBackup);
                        DirectoryInfo[] directories = d.GetDirectories("*.*", SearchOption.TopDirectoryOnly);

                        foreach (DirectoryInfo dd in directories)
                        {
                            // do not check empty dirs or "Media" folder which is not needed in away mode
                            if (dd.GetFiles("*.*", SearchOption.TopDirectoryOnly).Length == 0 || dd.Name.StartsWith("Media"))
                                continue;

                            //For old style - manually created backups, exclude other files and dirs
                            if (!dd.Name.StartsWith(dd.CreationTime.ToString("yyyy-MM-dd_HH")))
                                continue;
                            numBackups++;
                            if (earliestCreationTime > dd.CreationTime)
                            {
                                earliestCreationTime = dd.CreationTime;
                                oldestBackupDirectory = dd.FullName;
                            }
                        }
                        // oldestBackupDirectory is not reset between passes. If a pass finds no
                        // qualifying folder older than now, the folder deleted on the previous
                        // pass would be the target again. This is only reached while numBackups is
                        // above 10.
                        if (oldestBackupDirectory != null && numBackups > 10)
                        {
                            Directory.Delete(oldestBackupDirectory, true);
                        }
                    } while (numBackups > 10); //10 is just in case, while >=2 might be fine
                }
                catch (Exception ex)
                {
                    SplashScreen.CloseForm(true);
                    Win32MessageBox.Show(Properties.Resources.OldBackupErrorString + "\r\n\r\n" + ex.Message, Properties.Resources.ErrorString, true);
                }
                finally
                {
                    SplashScreen.CloseForm(true);
                }
                #endregion // Delete old backups
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("Error in backup: " + ex.Message);
                errorMessage += ex.Message;
            }
            return errorMessage;
        }

        /// <summary>
        /// Backs up MedicalCabinet to DB.Backup with a 240-second timeout, and saves each user's
        /// SharedOptions as ID.set in a Settings subfolder. It then optionally EFS-encrypts the
        /// backup file and copies media. Media folders come from Users.MediaPath, the first
        /// non-null path for each DoctorIndex. Returns false on a cancelled sa prompt, a database
        /// error, or when the user stops after a media error; an encryption error is only shown.
        /// </summary>
        internal static bool BackupDatabaseAndMediaFiles(string backupDirectory, string mediaBackupDirectory, bool doMediaBackup, bool encrypt, bool integratedSecurity)
        {
            string bakFile;
            
            #region DB Backup

            if (!Directory.Exists(backupDirectory))
                Directory.CreateDirectory(backupDirectory);
            Helpers.SetFolderPermissions(backupDirectory);

            bakFile = Path.Combine(backupDirectory, "DB.Backup");
            
            // Backpup the DB
            
            SqlCommand command = new SqlCommand();
            SqlConnection conn = null;
            SqlDataReader reader = null;
            command.Connection = conn = CreateAdminConnection(integratedSecurity);
            if (command.Connection == null)
                return false;
            
            command.CommandTimeout = 240;
            // The path sits in a T-SQL literal, so quotes are doubled; BACKUP writes the file on
            // the database server's own file system under the service's account.
            command.CommandText = String.Format(@"BACKUP DATABASE {0} TO DISK = '{1}'", "MedicalCabinet", EscapeSQLString(bakFile));
            Dictionary<int, string> mediaDirs = new Dictionary<int, string>();

            try
            {
                command.Connection.Open();
                command.ExecuteNonQuery();
                // Disposing the command leaves conn open, and the settings query below reuses it.
                command.Dispose();

                #region Backup options

                string settingsDirectory = Path.Combine(backupDirectory, "Settings");
                if (!Directory.Exists(settingsDirectory))
                    Directory.CreateDirectory(settingsDirectory);
                command = new SqlCommand("SELECT ID, SharedOptions, DoctorIndex, MediaPath FROM Users", conn);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    int userIndex = (int)reader["ID"];
                    int doctorIndex = (int)reader["DoctorIndex"];
                    // Files are named by Users.ID, for example 7.set. RestoreUserSettings parses
                    // that number back and uses it as the ID to update. A user with no stored
                    // options gets no file, but its MediaPath is still recorded below.
                    if (reader["SharedOptions"] != DBNull.Value)
                        File.WriteAllBytes(String.Format("{0}\\{1}.set", settingsDirectory, userIndex), (byte[])reader["SharedOptions"]);

                    // Also build a list of media directories
                    if (!mediaDirs.ContainsKey(doctorIndex))
                    {
                        if (reader["MediaPath"] != DBNull.Value)
                        {
                            mediaDirs.Add(doctorIndex, (string)reader["MediaPath"]);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                SplashScreen.CloseForm(true);
                MessageBox.Show("Backup Error: " + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogHelper.LogMe("error db backup: " + ex.Message);
                return false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                command.Connection.Close();
                command.Connection.Dispose();
                command.Dispose();
            }

            #region Encrypt
            if (encrypt)
            {
                try
                {
                    File.Encrypt(bakFile);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Errore nella crittografia del file");
                }
            }
            #endregion // Encrypt
            #endregion //DB Backup

            #region Include media files

            if (doMediaBackup)
            {
                #region Copy media files
                //copy media dirs
                int numDoctors = (int)Registry.GetValue(Helpers.baseRegistryKey, "DoctorCount", 1);
                for (int j = 0; j < numDoctors; j++)
                {

                    string serviceMediaPath = @"N/A";


                    try
                    {
                        int i = j + 1;
                        if (!mediaDirs.ContainsKey(i))
                            continue;
                        {
                            string[] files = null;
                            serviceMediaPath = mediaDirs[i];

                            string destinationDirectory = mediaBackupDirectory + "_" + (j + 1);
                            files = Directory.GetFiles(serviceMediaPath);
                            if (!Directory.Exists(destinationDirectory))
                                Directory.CreateDirectory(destinationDirectory);
                            Helpers.SetFolderPermissions(destinationDirectory);
                            foreach (string file in files)
                            {
                                File.Copy(file, Path.Combine(destinationDirectory, Path.GetFileName(file)), true);
                            }
                         }
                    }
                    catch (Exception ex)
                    {
                        // Yes continues with the next doctor; No ends the backup with false,
                        // leaving earlier copies in place.
                        if (Win32MessageBox.Show(String.Format("Errore durante la copia dei file multimediali\r\n({0})\r\n\r\nDottore n: {1}\r\n\r\nCartella Files: {2}\r\n\r\nContinuare con la copia ?",ex.Message, j+1, serviceMediaPath), "Errore nella copia dei files multimediali", true,MessageBoxButtons.YesNo,MessageBoxIcon.Error) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }
                #endregion
            } // end of media copy
            #endregion // Media backup

            return true;
        }

        #endregion // Backup

        #region Sql Query Methods

        /// <summary>
        /// MinValue and MaxValue make the overload below take its unfiltered appointment delete.
        /// </summary>
        internal static void EraseAllDoctorData(int doctorIndexToErase, bool eraseAppointmentsAndVisits, bool eraseBilling, bool eraseMultimediaFiles, bool eraseSettings)
        {
            EraseAllDoctorData(doctorIndexToErase, eraseAppointmentsAndVisits, DateTime.MinValue, DateTime.MaxValue, eraseBilling, eraseMultimediaFiles, eraseSettings);
        }
        /// <summary>
        /// Looks up table names first with integrated security, collects all deletes into one
        /// GO-separated script and runs it as sa. Appointments are deleted in full, or only the
        /// rows strictly between the two dates, written as yyyy-MM-ddTHH:mm:ss; the doctor's
        /// custom-form tables are always emptied in full. The bills table is emptied only if no
        /// other doctor shares it, eraseSettings clears SharedOptions, and media are deleted last
        /// after a confirmation.
        /// </summary>
        internal static void EraseAllDoctorData(int doctorIndexToErase, bool eraseAppointmentsAndVisits, DateTime fromDate, DateTime toDate, bool eraseBilling, bool eraseMultimediaFiles, bool eraseSettings)
        {
            string query = null;
            string billsTableName = null;
            string appointmentsTableName = null;
            string script = "USE MedicalCabinet\r\n";

            if (eraseAppointmentsAndVisits)
            {
                query = "USE MedicalCabinet\r\nSELECT DISTINCT AppointmentsTableName FROM Users WHERE DoctorIndex = " + doctorIndexToErase;
                appointmentsTableName = (string)PerformSQLQueryScalar(query, true);

                if (fromDate == DateTime.MinValue)
                {
                    script += String.Format("DELETE FROM {0}\r\nGO\r\n", appointmentsTableName);
                }
                else
                {
                    script += String.Format("DELETE FROM {0} WHERE DateAndTime > '{1:s}' AND DateAndTime < '{2:s}'\r\nGO\r\n", appointmentsTableName, fromDate, toDate);
                }
                List<string> customTablesList = GetDoctorCustomFormsTableNames(doctorIndexToErase);
                foreach (string customTable in customTablesList)
                {
                    script += String.Format("DELETE FROM {0}\r\nGO\r\n", customTable);
                }
            }
            if (eraseBilling)
            {
                query = "USE MedicalCabinet\r\nSELECT DISTINCT BillsTableName FROM Users WHERE DoctorIndex = " + doctorIndexToErase;
                billsTableName = (string)PerformSQLQueryScalar(query, true);

                query = String.Format("USE MedicalCabinet\r\nSELECT COUNT(DISTINCT DoctorIndex) FROM Users WHERE BillsTableName = '{0}'", billsTableName);
                // For example, a Bills table named by doctors 1 and 2 counts 2, so it is left in
                // place for both.
                bool shared = (int)PerformSQLQueryScalar(query, true) > 1;
                if (!shared)
                {
                    script += String.Format("DELETE FROM {0}\r\nGO\r\n", billsTableName);
                }
            }
            if (eraseSettings)
            {
                script += String.Format("UPDATE Users SET SharedOptions=NULL WHERE DoctorIndex = {0}\r\nGO\r\n", doctorIndexToErase);
            }

            PerformSQLNonQuery(script);

            if (eraseMultimediaFiles)
            {
                query = "USE MedicalCabinet\r\nSELECT MediaPath FROM Users WHERE DoctorIndex = " + doctorIndexToErase;
                // Runs as sa. After confirmation, the folder is deleted with its contents and
                // recreated empty at the same path, and SetFolderPermissions is not applied to it
                // again.
                string mediaPath = (string)PerformSQLQueryScalar(query);

                if (MessageBox.Show("Eliminare i files multimediali nella cartella " + mediaPath + " ?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Directory.Delete(mediaPath, true);
                    Directory.CreateDirectory(mediaPath);
                }
            }
        }

        #endregion // Sql Query methods

        #region Doctors
        /// <summary>
        /// Creates the Media-N folder under the database directory. With createTables set, it fills
        /// the SecondDoctor script template, appends the shared-table UPDATEs and a Doctors row,
        /// and runs it as sa. Registry logins are skipped only when that script throws. DoctorCount
        /// is set to this index, so adding doctor 3 while doctor 4 exists lowers the count to 3.
        /// The in-memory doctorCount and logins stay unchanged.
        /// </summary>
        internal static void AddSecondaryDoctor(Doctor doctor, string usersPassword, bool createTables = true)
        {
            int newDocIndex = doctor.doctorIndex;
            LogHelper.LogMe(String.Format("\r\n===== Secondary Installation - Doc: {0} - Sec: {1}\r\n", doctor.doctorUser, doctor.secretaryUser));
            string mediaDirectory = DatabaseHelper.databaseDirectory + @"\Media-"+newDocIndex;

            Directory.CreateDirectory(mediaDirectory);
            Helpers.SetFolderPermissions(mediaDirectory);
            Application.DoEvents();

            // add secondary db only if needed
            if (createTables)
            {
                int r = 0;

                LogHelper.LogMe("\r\n===== Secondary Database");
                Application.DoEvents();
                string sqlCommands = Properties.Resources.SecondDoctor;
                // A shared kind points every Users row at the common table, not just the new
                // doctor's row.
                if (sharedBilling)
                    sqlCommands += "\r\nGO\r\nUPDATE Users SET BillsTableName = 'Bills', BillItemsTableName = 'BillItems'\r\nGO\r\n";
                if (sharedLocations)
                    sqlCommands += "\r\nGO\r\nUPDATE Users SET LocationsTableName = 'Locations'\r\nGO\r\n";
                if (sharedTasks)
                {
                    sqlCommands += "\r\nGO\r\nUPDATE Users SET PrestationsTableName = 'Prestations'\r\nGO\r\n";
                    sqlCommands += "\r\nGO\r\nUPDATE Users SET DiscountedPricesTableName = 'DiscountedPrices'\r\nGO\r\n";
                    // Applied before the suffix replacement below, so these references name
                    // Prestations and DiscountedPrices rather than the doctor's own _N copies.
                    sqlCommands = sqlCommands.Replace("ON  [dbo].[Prestations°SecondaryObject°]", "ON  [dbo].[Prestations]");
                    sqlCommands = sqlCommands.Replace("ON  [dbo].[DiscountedPrices°SecondaryObject°]", "ON  [dbo].[DiscountedPrices]");
                }
                if (sharedCustomColours)
                    sqlCommands += "\r\nGO\r\nUPDATE Users SET ColoursTableName = 'ScheduleCustomColours'\r\nGO\r\n";
                
                // Order matters: the bracketed tokens get ]-escaped identifiers first, then the
                // bare tokens get quote-doubled literal text. Every replacement doubles $, because
                // Regex.Replace reads $ as a substitution marker; a login p$1 is thus inserted as
                // p$1, not as group 1.
                sqlCommands = Regex.Replace(sqlCommands, @"\[°SecondDoctorLogin°\]", ("[" + doctor.doctorUser.Replace("]", "]]") + "]").Replace("$", "$$"));
                sqlCommands = Regex.Replace(sqlCommands, @"°SecondDoctorLogin°", doctor.doctorUser.Replace("'", "''").Replace("$", "$$"));
                sqlCommands = Regex.Replace(sqlCommands, @"°D_Password°", EscapeSQLString(usersPassword).Replace("$", "$$"));
                sqlCommands = Regex.Replace(sqlCommands, @"\[°SecondSecretaryLogin°\]", ("[" + doctor.secretaryUser.Replace("]", "]]") + "]").Replace("$", "$$"));
                sqlCommands = Regex.Replace(sqlCommands, @"°SecondSecretaryLogin°", doctor.secretaryUser.Replace("'", "''").Replace("$", "$$"));
                sqlCommands = Regex.Replace(sqlCommands, @"°S_Password°", EscapeSQLString(usersPassword).Replace("$", "$$"));
                sqlCommands = Regex.Replace(sqlCommands, @"°MedicalCabinetMediaPath°", mediaDirectory.Replace("'", "''").Replace("$", "$$"));
                // Each object-suffix token becomes _N, e.g. _3 for doctor 3.
                sqlCommands = Regex.Replace(sqlCommands, @"°SecondaryObject°", "_" + newDocIndex);
                sqlCommands = Regex.Replace(sqlCommands, @"°DoctorIndex°", newDocIndex.ToString());
                
                sqlCommands += String.Format("\r\nGO\r\nINSERT INTO Doctors (DoctorIndex, Title, Surname, [Name]) VALUES({0}, '{1}', '{2}', '{3}')", newDocIndex, EscapeSQLString(doctor.title), EscapeSQLString(doctor.surname), EscapeSQLString(doctor.name));
                
                Thread.Sleep(500);
                try
                {
                    // useIntegratedSecurity is false, so this runs as sa. A failure has already
                    // shown its message box; it is then logged and reported again as code 1, and
                    // the method returns without touching the registry.
                    PerformSQLNonQuery(sqlCommands, false);
                }
                catch (Exception ex)
                {
                    LogHelper.LogMe("ERROR *********** while creating secondary db part: " + ex.Message);
                    r = 1;
                }
                LogHelper.LogMe("Done creating secondary db part ");

                if (r != 0)
                {
                    MessageBox.Show("Errore durante l'impostazione: codice " + r);
                    return;
                }
                Application.DoEvents();
            }

            #region set Registry
            LogHelper.LogMe(String.Format("Writing Secondary Registry keys {0}", newDocIndex));
            string baseKey = Helpers.baseRegistryKey + @"\" + newDocIndex;
            Registry.SetValue(baseKey, "DoctorLogin", doctor.doctorUser);
            Registry.SetValue(baseKey, "SecretaryLogin", doctor.secretaryUser);
            Registry.SetValue(Helpers.baseRegistryKey, "DoctorCount", newDocIndex, RegistryValueKind.DWord);
            Application.DoEvents();
            #endregion
            LogHelper.LogMe("Add Doctor done");
        }

        /// <summary>
        /// Sets MediaPath for every Users row of the doctor, running as sa. Unlike
        /// SetMultimediaDirectories, it neither creates the folder nor sets permissions.
        /// </summary>
        internal static void SetMediaDirectory(int doctorIndex, string mediaDirectory)
        {
            PerformSQLNonQuery(String.Format("USE MedicalCabinet\r\nGO\r\nUPDATE Users SET MediaPath = '{0}' WHERE DoctorIndex = {1}\r\nUSE Master\r\nGO\r\n", EscapeSQLString(mediaDirectory), doctorIndex));
        }
        #endregion // doctors

        #region Locations
        /// <summary>
        /// Reads the fixed Locations table, not a table named by Users.LocationsTableName, in
        /// LocationIndex order over an integrated-security connection. Errors propagate to the
        /// caller.
        /// </summary>
        internal static string[] GetLocations()
        {
            string query = "SELECT Name FROM Locations ORDER BY LocationIndex";
            SqlConnection conn = CreateAdminConnection(true);
            SqlCommand command = new SqlCommand(query, conn);

            conn.Open();
            SqlDataReader reader = command.ExecuteReader();
            List<string> strings = new List<string>();
            while (reader.Read())
            {
                strings.Add((string)reader[0]);
            }

            conn.Close();
            conn.Dispose();
            return strings.ToArray();
        }
        #endregion
    }

}
