using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DatabaseManager
{
    /// <summary>
    /// Registry location, install folder and folder rights shared by the database manager.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// The suite's one registry key.
        /// </summary>
        public const string baseRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice";

        /// <summary>
        /// The suite's install folder, where DoctorsOffice.exe.config lives: the InstallationDirectory
        /// registry value, or this program's own folder when the value is missing.
        /// </summary>
        public static string ApplicationDirectory
        {
            get
            {
                string dir = Registry.GetValue(baseRegistryKey, "InstallationDirectory", null) as string;
                if (String.IsNullOrEmpty(dir))
                    dir = Path.GetDirectoryName(Application.ExecutablePath);
                return dir;
            }
        }

        /// <summary>
        /// Gives the local Users group full control of the folder, inherited by its files and
        /// subfolders, so the SQL Server service and every user of the suite can read and write there.
        /// A failure is only logged.
        /// </summary>
        public static void SetFolderPermissions(string folder)
        {
            try
            {
                SecurityIdentifier users = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                DirectoryInfo info = new DirectoryInfo(folder);
                DirectorySecurity security = info.GetAccessControl();
                security.AddAccessRule(new FileSystemAccessRule(users, FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
                info.SetAccessControl(security);
            }
            catch (Exception ex)
            {
                LogHelper.LogMe("Can't set folder permissions on " + folder + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Restarts the SQL Server instance (net stop, then net start, each awaited), so that it
        /// reads its settings again.
        /// </summary>
        public static void RestartEverything()
        {
            string service = "MSSQL$" + DatabaseHelper.SqlInstanceName;
            foreach (string verb in new string[] { "stop", "start" })
            {
                try
                {
                    LogHelper.LogMe(String.Format("net {0} {1}", verb, service));
                    ProcessStartInfo psi = new ProcessStartInfo("net", String.Format("{0} \"{1}\"", verb, service));
                    psi.UseShellExecute = false;
                    psi.CreateNoWindow = true;
                    Process p = Process.Start(psi);
                    p.WaitForExit();
                    LogHelper.LogMe("exit code " + p.ExitCode);
                }
                catch (Exception ex)
                {
                    LogHelper.LogMe(String.Format("ERROR: net {0} {1}: {2}", verb, service, ex.Message));
                }
            }
        }
    }
}
