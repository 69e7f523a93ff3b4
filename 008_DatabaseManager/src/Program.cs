using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Policy;
using System.Runtime.Remoting;
using Microsoft.Win32;
using Brividor.VelriTra;

namespace DatabaseManager {
    static class Program {
        /// <summary>
        /// Main entry point for the application
        /// </summary>
		#if OS_X86
        [STAThread]
		#else
		[STAThread]
		#endif
		static void Main(String[] args) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            //Make sure the user is a member of local administrators group
            WindowsIdentity id = WindowsIdentity.GetCurrent();
            WindowsPrincipal p = new WindowsPrincipal(id);
            if(!p.IsInRole(WindowsBuiltInRole.Administrator)) {
                MessageBox.Show(Properties.Resources.MustBeAdminString, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            
            //Check for automatic backup parameters
            if(args.Length > 0 && String.Compare(args[0], "-ScheduledBackup", true) == 0) {
                LogHelper.LogAutoBackup(Properties.Resources.BackupStartedString);
                //Perform backup
                BackupOptions opts = BackupOptions.Load();
                String res = DatabaseHelper.PerformAutoDatabaseBackup(opts.scheduleBackupDir, opts.scheduleMedia, opts.scheduleEncrypt);
                if(String.IsNullOrEmpty(res)) LogHelper.LogAutoBackup(Properties.Resources.BackupCompleteString);
                else LogHelper.LogAutoBackupError(Properties.Resources.BackupNotCompleteString + "\r\n" + res);
                Application.Exit();
                return;
            }
            
            //Manual backup via command line
            if(args.Length > 0 && (String.Compare(args[0], "-ManualBackup", true) == 0 || String.Compare(args[0], "-Backup", true) == 0)) {
                if(args.Length == 1) {
                    MessageBox.Show("Si prega di consultare il manuale\r\nPlease contact support or read the manual");
                }
                else {
                    String res = DatabaseHelper.PerformAutoDatabaseBackup(args[1], true, false);
                    if(String.IsNullOrEmpty(res)) LogHelper.LogAutoBackup(Properties.Resources.BackupCompleteString);
                    else LogHelper.LogAutoBackupError(Properties.Resources.BackupNotCompleteString + "\r\n" + res);
                    Application.Exit();
                }
                return;
            }
            
            //Force remote name via command line
            if(args.Length > 0 && String.Compare(args[0], "-SetRemoteServerName", true) == 0) {
                if(args.Length > 1) DatabaseHelper.SetNewDatabaseComputer(args[1], null);
                Application.Exit();
                return;
            }
            if(args.Length > 0 && String.Compare(args[0], "-Restart", true) == 0) {
                Helpers.RestartEverything();
                Application.Exit();
                return;
            }
            
            
            //Set language
            try {
                String language = (String) Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\ExampleVendor\\DoctorsOffice", "StartLanguage", "Italiano");
                if(language == "English") {
                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                }
                else {
                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
                }
            }
            catch {}
            
            //Normal, interactive startup
            DatabaseManagerForm form = new DatabaseManagerForm();
            Application.Run(form);
        }
    }
}
