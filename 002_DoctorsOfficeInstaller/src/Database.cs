/*
 * Prepares a local SQL Server instance during installation. The static constructor reads the
 * instance name from the registry and makes the installer's folder the current directory. Callers
 * can then check the sa password, switch the instance to mixed login mode, restart its service,
 * fix its TCP port and open firewall entries with netsh. Scripts run through sqlcmd in a child
 * process whose output is logged; its error lines are also shown in message boxes.
 * CheckMixedLoginAndAdminPassword chains a password dialog, SetMixedLoginMode and
 * RestartSqlService, because the new login mode only takes effect after the restart. Queries go
 * through SMO assemblies loaded by reflection from the installer's folder.
 */
using System;
using System.Text;
using System.IO;
using Microsoft.Win32;
using System.Management;
using System.Diagnostics;
using System.Reflection;
using Brividor.VelriTra;
using DatabaseManager;

namespace DoctorsOfficeInstaller
{
    /// <summary>
    /// Selects the sqlcmd path GetSqlCmd resolves: Any tries the version-100 registry root first
    /// and falls back to version 90, while NineOnly and TenOnly read only their own root.
    /// </summary>
    enum SqlVersion { Any,NineOnly,TenOnly}

    internal static class DatabaseHelper
    {
        /// <summary>
        /// GetTempPath ends with a directory separator, so SetMixedLoginMode appends a bare file
        /// name to it.
        /// </summary>
        public static string temporaryDirectory = Path.GetTempPath();
        /// <summary>
        /// Holds the instance name and the SQL Server port. Registry.GetValue with a full HKEY path
        /// returns the given default when the value is missing under an existing key.
        /// </summary>
        internal static string baseRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice";
        /// <summary>
        /// Used in the "localhost\{name}" data sources, the "MSSQL${name}" service name and the
        /// lookups under Instance Names\SQL.
        /// </summary>
        public static string SqlInstanceName { get; set; }
        public static string installerDirectory;
        /// <summary>
        /// When true, GetSqlCmd() resolves the version-100 sqlcmd instead of the version-90 one.
        /// </summary>
        public static bool usingSql2008 = false;
        
        /// <summary>
        /// ReplaceTextUnicodeFields matches these as "[name] [text] NULL,", so a definition needs
        /// exactly that spacing, bracketing and trailing comma to be turned into ntext.
        /// </summary>
        internal static string[] visitColumnNames = new string[] { "VisitVisualExam", 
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
                                                               "DismissionSignature" };
        /// <summary>
        /// Runs once, before any member of the class is first used.
        /// </summary>
        static DatabaseHelper()
        {
            try
            {
                // The "SQLEXPRESS" default applies when the value is absent; the catch covers
                // exceptions such as a value that is not a string and fails the cast.
                SqlInstanceName = (string)Microsoft.Win32.Registry.GetValue(baseRegistryKey, "SQLInstanceName", "SQLEXPRESS");
            }
            catch
            {
                SqlInstanceName = "SQLEXPRESS";
            }
            installerDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Every relative file path used later in the process resolves against the installer's
            // folder.
            Directory.SetCurrentDirectory(installerDirectory);
        }


        /// <summary>
        /// Opens a SQL-authentication connection as sa to the local named instance. Any exception
        /// while opening gives false, whether from a wrong password, a server that is not in mixed
        /// mode or a stopped service. The finally block closes the connection only if it actually
        /// opened.
        /// </summary>
        public static bool CheckSQLAdminPassword(string password)
        {
            //vedere se riesco ad aprire un collegamento al db
            System.Data.SqlClient.SqlConnectionStringBuilder connBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
            connBuilder.DataSource = string.Format("localhost\\{0}", SqlInstanceName);
            connBuilder.UserID = "sa";
            // A null password becomes empty so the builder gets a string.
            connBuilder.Password = password ?? string.Empty;
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connBuilder.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                return false;
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open) conn.Close();
            }
            return true;
        }

        public static bool IsMDacInstalled
        {
            get
            {
                string installedVersion = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\DataAccess", "FullInstallVer", "0.0.0.0");
                string[] splittedVersion = installedVersion.Split('.');
                Version installed = new Version(installedVersion);
                Version minimum = new Version(2, 81, 1117, 6);
                if (installed < minimum) return false;
                else return true;
            }
        }

        /// <summary>
        /// Calls WMI's Win32_Directory.Uncompress on the folder. The object path needs each
        /// backslash doubled, so C:\Data becomes Win32_Directory.Name="C:\\Data". Every exception
        /// is swallowed, so a failure leaves the folder as it was and the caller is not told.
        /// </summary>
        internal static void UncompressDirectory(string databaseDirectory)
        {
            // Encodes the backslash
            string theDirectory = databaseDirectory.Replace(@"\", @"\\");

            string objPath = "Win32_Directory.Name=\"" + theDirectory + "\"";
            try
            {
                using (ManagementObject dir = new ManagementObject(objPath))
                {
                    // Execute the method and obtain the return values.
                    ManagementBaseObject outParams = dir.InvokeMethod("Uncompress", null, null);
                }
            }
            catch
            {}
        }

        /// <summary>
        /// Maps the instance to its internal folder name, defaulting to MSSQL.1, to build the
        /// sqlservr.exe path under Program Files. It then allows that program through the netsh
        /// firewall context and also opens chat port 5488. Process.Start does not wait, so only
        /// errors starting netsh reach the message box.
        /// </summary>
        internal static void OpenWindowsFirewallForSQLServer()
        {
            string instanceName = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", SqlInstanceName, "MSSQL.1");
            string programFilesPath = string.Format(@"{0}\Microsoft SQL Server", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
            string sqlServrPath = programFilesPath + @"\" + instanceName + @"\MSSQL\Binn\sqlservr.exe";

            try
            {
                string arguments = string.Format(@"firewall set allowedprogram program=""{0}"" name={1} mode=enable", sqlServrPath, "SQLSERVER");
                Process.Start("netsh", arguments);
                Process.Start("netsh", "firewall add portopening TCP 5488 DoctorsOffice_Chat");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Windows Firewall Error:\r\n" + ex.Message);
            }
        }

        internal static void OpenWindowsFirewallForChat()
        {
            try
            {
                Process.Start("netsh", "firewall add portopening TCP 5488 DoctorsOffice_Chat");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Windows Firewall Error:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Looks up the instance's internal folder name, then its LoginMode value. If the instance
        /// is not registered or any read throws, the result is false, which makes
        /// CheckMixedLoginAndAdminPassword go through the switch to mixed mode.
        /// </summary>
        internal static bool LoginModeIsMixed
        {
            get
            {
                try
                {
                    object instanceName = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", SqlInstanceName, null);
                    if (instanceName != null)
                    {
                        string loginModePath = string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\{0}\MSSQLServer", (string)instanceName);
                        // A missing LoginMode value gives the default 0, which is not 2, so the
                        // result is false.
                        int loginMode = (int)Microsoft.Win32.Registry.GetValue(loginModePath, "LoginMode", 0);
                        return (loginMode == 2);            //SQL Server authentication 2, windows only 1
                    }
                }
                catch
                {
                }
                return false;
            }
        }


        /// <summary>
        /// Returns the sa password to use from here on, or null if the user cancels either dialog or
        /// the mixed mode can't be set.
        /// When mixed mode is off it asks for a new password, switches the mode and restarts the
        /// service, since the mode only takes effect after a restart.
        /// </summary>
        internal static string CheckMixedLoginAndAdminPassword()
        {
            string newAdminPassword;
            if (!LoginModeIsMixed)
            {
                newAdminPassword = GetNewSqlAdminPassword();
                if (newAdminPassword == null) return null;
                // The splash stays up during the registry change, the sqlcmd run and the restart.
                // It is closed on both the failure path and the success path.
                SplashScreen.StatusText = Properties.Resources.PleaseWaitString;
                SplashScreen.StartSplashScreen(false, true, true, false);
                if (!SetMixedLoginMode(newAdminPassword))
                {
                    SplashScreen.CloseForm(true);
                    return null;
                }
                RestartSqlService();
                SplashScreen.CloseForm(true);
            }
            else
            {
                newAdminPassword = GetExistingSqlAdminPassword();
                if (newAdminPassword == null) return null;
            }
            return newAdminPassword;
        }

        /// <summary>
        /// Shows the dialog modally; any result other than OK, such as closing the window, yields
        /// null, which callers treat as a cancel. The form is disposed on both paths.
        /// </summary>
        internal static string GetNewSqlAdminPassword()
        {
            saPasswordForm askPasswordForm = new saPasswordForm();
            if (askPasswordForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                askPasswordForm.Dispose();
                return null;
            }
            string result = askPasswordForm.Password;
            askPasswordForm.Dispose();
            return result;
        }
        /// <summary>
        /// Same contract as GetNewSqlAdminPassword, using the dialog for an already-set password.
        /// </summary>
        internal static string GetExistingSqlAdminPassword()
        {
            existingSaPasswordForm askPasswordForm = new existingSaPasswordForm();
            if (askPasswordForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                askPasswordForm.Dispose();
                return null;
            }
            string result = askPasswordForm.Password;
            askPasswordForm.Dispose();
            return result;
        }

        /// <summary>
        /// Writes LoginMode=2 first, then runs a script with Windows authentication (-E) that
        /// enables sa and sets its password. Returns false only when starting or waiting on sqlcmd
        /// throws. Errors sqlcmd prints on stderr are logged and shown but still return true.
        /// </summary>
        internal static bool SetMixedLoginMode(string newAdminPassword)
        {
            object instanceName = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", SqlInstanceName, null);
            string loginModePath = string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\{0}\MSSQLServer", (string)instanceName);
            Microsoft.Win32.Registry.SetValue(loginModePath, "LoginMode", 2);
            // Single quotes in the password are doubled, so ab'c becomes 'ab''c'. Each GO ends a
            // batch for sqlcmd.
            string sa = string.Format("ALTER LOGIN sa ENABLE\r\nGO\r\nALTER LOGIN sa WITH PASSWORD = '{0}'\r\nGO", EscapeSQLString(newAdminPassword));

            string tempScriptFile = DatabaseHelper.temporaryDirectory + @"MixedLogin.sql";
            // Encoding.Default writes the script in the system ANSI code page.
            File.WriteAllText(tempScriptFile, sa, Encoding.Default);

            LogHelper.LogMe("Launching mixed mode script");

            string sqlCmd = GetSqlCmd();
            // Example with instance SQLEXPRESS: -E -Slocalhost\SQLEXPRESS
            // -i"<temp>MixedLogin.sql"; the quotes keep a temp path containing spaces in one
            // argument.
            string arguments = string.Format(@"-E -Slocalhost\{0} -i""{1}""", SqlInstanceName, tempScriptFile);
            try
            {
                ExecuteProcessWithLoggedOutput(sqlCmd, arguments, false);
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, "ERROR ****************** while setting mixed mode");
                return false;
            }

            //cancello il file di mixed mode
            try
            {
                File.Delete(tempScriptFile);
            }
            catch
            {}
            LogHelper.LogMe("mixed mode set");
            return true;
        }

        /// <summary>
        /// usingSql2008 chooses between the version-100 and the version-90 sqlcmd.
        /// </summary>
        internal static string GetSqlCmd()
        {
            if(!usingSql2008)
                return GetSqlCmd(SqlVersion.NineOnly);
            else
                return GetSqlCmd(SqlVersion.TenOnly);
        }
        /// <summary>
        /// Appends \Tools\Binn\sqlcmd.EXE to the version's VerSpecificRootDir. If that value or key
        /// is missing, the result is just "\Tools\Binn\sqlcmd.EXE", which fails File.Exists; this
        /// is how Any falls back from 100 to 90. If an exception is thrown, the method returns
        /// null.
        /// </summary>
        internal static string GetSqlCmd(SqlVersion sqlVersion)
        {
            string sqlCmd = null;
            try
            {
                switch (sqlVersion)
                {
                    case SqlVersion.Any:
                        sqlCmd = GetSqlCmd(SqlVersion.TenOnly);
                        if (!File.Exists(sqlCmd))
                            sqlCmd = GetSqlCmd(SqlVersion.NineOnly);
                        break;
                    case SqlVersion.NineOnly:
                        sqlCmd = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\90", "VerSpecificRootDir", "") + @"\Tools\Binn\sqlcmd.EXE";
                        break;
                    case SqlVersion.TenOnly:
                        sqlCmd = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\100", "VerSpecificRootDir", "") + @"\Tools\Binn\sqlcmd.EXE";
                        break;
                }
            }
            catch
            { 
            }
            return sqlCmd;
        }

        /// <summary>
        /// Stops MSSQL$instance, waits for it to stop, then starts it again. Returns false only
        /// when Start throws, and does not wait for the service to be running. A failed Stop is
        /// only logged; if the service was already stopped, the wait loop exits at once.
        /// </summary>
        internal static bool RestartSqlService()
        {
            LogHelper.LogMe("Restarting SQL Server Service");
            System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController("MSSQL$" + SqlInstanceName, ".");
            try
            {
                LogHelper.LogMe("Stopping SQL Server Service");
                sc.Stop();
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("\r\n******** ERROR ****** \r\n******** ERROR ****** \r\nCan't stop sql service: "+ex.Message);
                LogHelper.LogException(ex);
            }
            // waits for stop
            for (int i = 0; sc.Status != System.ServiceProcess.ServiceControllerStatus.Stopped; i++)
            {
                System.Threading.Thread.Sleep(500);
                sc.Dispose();
                sc = new System.ServiceProcess.ServiceController("MSSQL$" + SqlInstanceName, ".");
                if (i > 60)
                {
                    LogHelper.LogMe("Breaking Wait for Stopping SQL Server Service");
                    break;
                }
            }
            try
            {
                LogHelper.LogMe("Starting SQL Server Service");
                sc.Start();
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("\r\n******** ERROR ****** \r\n******** ERROR ****** \r\nCan't start sql service: "+ex.Message);
                LogHelper.LogException(ex);
                sc.Dispose();
                return false;
            }
            sc.Dispose();
            return true;
        }

        /// <summary>
        /// UseShellExecute must be false to redirect the streams. Lines reach the two handlers
        /// asynchronously once the Begin*ReadLine calls start them, and WaitForExit blocks until
        /// the process ends. Exceptions from Start reach the caller; SetMixedLoginMode catches
        /// them.
        /// </summary>
        public static void ExecuteProcessWithLoggedOutput(string command, string args, bool waitForInputIdle)
        {
            Process scriptProcess = new Process();
            scriptProcess.StartInfo.FileName = command;
            scriptProcess.StartInfo.Arguments = args;
            scriptProcess.StartInfo.UseShellExecute = false;
            scriptProcess.StartInfo.RedirectStandardOutput = true;
            scriptProcess.StartInfo.RedirectStandardError = true;
            // Without waitForInputIdle, no console window is created.
            if (!waitForInputIdle)
                scriptProcess.StartInfo.CreateNoWindow = true;
            scriptProcess.OutputDataReceived += new DataReceivedEventHandler(scriptProcess_OutputDataReceived);
            scriptProcess.ErrorDataReceived += new DataReceivedEventHandler(scriptProcess_ErrorDataReceived);

            scriptProcess.Start();
            scriptProcess.BeginErrorReadLine();
            scriptProcess.BeginOutputReadLine();
            if (waitForInputIdle)
                scriptProcess.WaitForInputIdle();
            scriptProcess.WaitForExit();
            scriptProcess.Dispose();
        }

        /// <summary>
        /// Each non-empty stderr line gets its own modal message box and log entry. The handler
        /// runs on a thread other than the one that called ExecuteProcessWithLoggedOutput.
        /// </summary>
        private static void scriptProcess_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                System.Windows.Forms.MessageBox.Show("Si è verificato un errore, seguono i dettagli: "+e.Data, "Errore durante l'esecuzione del comando - contattare l'assistenza se in dubbio sulla causa"); 
                LogHelper.LogMe("Error during executing process: " + e.Data);
            }
        }

        private static void scriptProcess_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // A null Data marks the end of the stream, and blank lines are skipped.
            if (!string.IsNullOrEmpty(e.Data))
            {
                LogHelper.LogMe("Process Output: " + e.Data);
            }
        }

        /// <summary>
        /// Returns 2301 when the value is missing. The catch also returns 2301 when the key is
        /// absent (a null that cannot be unboxed) or the value is not a DWORD.
        /// </summary>
        internal static int GetSqlServerPortFromRegistry()
        {
            int sqlServerPort = 2301;
            try
            {
                sqlServerPort = (int)Microsoft.Win32.Registry.GetValue(baseRegistryKey, "SqlServerPort", 2301);
            }
            catch
            {
                sqlServerPort = 2301;
            }
            return sqlServerPort;
        }

        /// <summary>
        /// Turns on TCP for the instance. For every subkey under its Tcp key it sets TcpPort to the
        /// given port and clears TcpDynamicPorts, so those entries use a fixed port rather than a
        /// dynamic one. SQL Server reads these values when its service starts.
        /// </summary>
        internal static void SetTcpPorts(int serverPort)
        {
            LogHelper.LogMe("Setting Tcp ports");
            string instanceName = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", SqlInstanceName, "MSSQL.1");
            string baseInstance = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\" + instanceName + @"\MSSQLServer";
            string tcpInstance = baseInstance + @"\SuperSocketNetLib\Tcp";
            Microsoft.Win32.Registry.SetValue(tcpInstance, "Enabled", 1);
            // Gets all subkeys
            string registryKeyPath = @"SOFTWARE\Microsoft\Microsoft SQL Server\" + instanceName + @"\MSSQLServer\SuperSocketNetLib\Tcp";
            Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKeyPath);
            foreach (string registrySubkeyName in registryKey.GetSubKeyNames())
            {
                Microsoft.Win32.Registry.SetValue(tcpInstance + @"\" + registrySubkeyName, "TcpPort", serverPort.ToString());
                Microsoft.Win32.Registry.SetValue(tcpInstance + @"\" + registrySubkeyName, "TcpDynamicPorts", "");
            }
            registryKey.Close();

            // Also writes TcpPort under a key named after SqlInstanceName itself, not after its
            // internal folder name.
            Microsoft.Win32.Registry.SetValue(string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\{0}\MSSQLServer\SuperSocketNetLib\Tcp" , SqlInstanceName), "TcpPort", serverPort.ToString());
            LogHelper.LogMe("Done setting tcp ports");
        }

        /// <summary>
        /// Doubles single quotes for use inside a single-quoted T-SQL literal, e.g. O'Brien becomes
        /// O''Brien. Null and empty strings come back unchanged.
        /// </summary>
        public static string EscapeSQLString(string originalString)
        {
            if (!string.IsNullOrEmpty(originalString)) return originalString.Replace("'", "''"); else return originalString;
        }





        /// <summary>
        /// uses reflection to use the ExecuteScalar SmoApplication method in a version independent way
        /// </summary>
        internal static object ExecuteQuery(string query, string connectionString, bool executeScalar)
        {
            string connectionInfoAssemblyFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Microsoft.SqlServer.ConnectionInfo.dll");
            string smoAssemblyFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Microsoft.SqlServer.Smo.dll");

            System.Reflection.Assembly connectionInfoAssembly = System.Reflection.Assembly.LoadFile(connectionInfoAssemblyFile);
            System.Reflection.Assembly smoAssembly = System.Reflection.Assembly.LoadFile(smoAssemblyFile);

            Type serverConnectionType = connectionInfoAssembly.GetType("Microsoft.SqlServer.Management.Common.ServerConnection");
            Type smoServerType = smoAssembly.GetType("Microsoft.SqlServer.Management.Smo.Server");

            // Server is created with its parameterless constructor. Its ConnectionContext (a
            // ServerConnection) receives the connection string before Connect.
            var smoServer = Activator.CreateInstance(smoServerType, new object[] { });
            var connectionContext = smoServerType.GetProperty("ConnectionContext").GetValue(smoServer, null);
            serverConnectionType.GetProperty("ConnectionString").SetValue(connectionContext, connectionString, null);
            MethodInfo methodInfo;
            try
            {
                // Exceptions thrown inside the invoked SMO methods arrive wrapped in
                // TargetInvocationException.
                methodInfo = serverConnectionType.GetMethod("Connect");
                methodInfo.Invoke(connectionContext, null);
                // ExecuteScalar returns SMO's value; ExecuteNonQuery returns null.
                if (executeScalar)
                {
                    methodInfo = serverConnectionType.GetMethod("ExecuteScalar", new Type[] { typeof(string) });
                    return methodInfo.Invoke(connectionContext, new object[] { query });
                }
                else
                {
                    methodInfo = serverConnectionType.GetMethod("ExecuteNonQuery", new Type[] { typeof(string) }); 
                    methodInfo.Invoke(connectionContext, new object[] { query });
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Disconnect runs whether the query succeeded or threw.
                methodInfo = serverConnectionType.GetMethod("Disconnect");
                methodInfo.Invoke(connectionContext, null);
            }
        }

        /// <summary>
        /// Reads the file, inserts the redirect resource just before the first
        /// "&lt;/configuration&gt;", and writes it back in the same encoding. Each call inserts
        /// another copy.
        /// </summary>
        internal static void RedirectAssembliesTo2008(string appConfigFile, Encoding encoding)
        {
            // this method adds the old Sql 2005 assemblies to the DO3 app.config to redirect new calls to the old ones
            // this is done to preserve v3 installation capability, since it requires SQL Server Sql 2005 Assemblies
            string appConfigContents = File.ReadAllText(appConfigFile, encoding);
            int insertBeforeIndex = appConfigContents.IndexOf("</configuration>");
            appConfigContents = appConfigContents.Insert(insertBeforeIndex, Properties.Resources.Sql2008AssemblyRedirect);
            File.WriteAllText(appConfigFile, appConfigContents, encoding);
        }

        /// <summary>
        /// Replacements are ordinal and case-sensitive. For example, "[ChartNotes] [text] NULL,"
        /// becomes "[ChartNotes] [ntext] NULL,", and any "[Description] [text] NULL," is converted
        /// the same way.
        /// </summary>
        internal static string ReplaceTextUnicodeFields(string creationQuery)
        {
            for (int i = 0; i < visitColumnNames.Length ; i++ )
            {
                creationQuery = creationQuery.Replace(string.Format("[{0}] [text] NULL,", visitColumnNames[i]), string.Format("[{0}] [ntext] NULL,", visitColumnNames[i]));
            }

            creationQuery = creationQuery.Replace("[Description] [text] NULL,", "[Description] [ntext] NULL,");
            return creationQuery;
        }
    }
}
