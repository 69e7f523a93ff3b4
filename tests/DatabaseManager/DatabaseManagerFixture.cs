using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DoctorsOffice.Tests.DatabaseManager
{
    /// <summary>
    /// What the installer leaves for the database manager: the suite's registry values (two doctors) and
    /// an install folder with the clients' DoctorsOffice.exe.config; runs DatabaseManager.exe as a user does.
    /// </summary>
    static class Dm
    {
        public const string Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice";
        static readonly string App = NewFolder("app");

        static Dm()
        {
            // Mono's SqlClient signs in with Windows authentication through GSSAPI: gss-ntlmssp takes the
            // local user's NTLM credentials from this file.
            if (String.IsNullOrEmpty(Environment.GetEnvironmentVariable("NTLM_USER_FILE")))
            {
                string file = Path.Combine(Path.GetTempPath(), "dm-ntlm-user");
                File.WriteAllText(file, Environment.MachineName + ":" + Environment.UserName + ":secret\n");
                Environment.SetEnvironmentVariable("NTLM_USER_FILE", file);
            }
        }

        /// <summary>A private field of a window, as the tests reach its controls; type names the declaring class when it is a base.</summary>
        public static T Field<T>(object o, string name, Type type = null)
        {
            return (T)(type ?? o.GetType()).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
        }

        public static string NewFolder(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "dm-" + name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The install folder, one for the run (a process of the database manager reads it once), with the client config 007
        /// ships (beside the tests by 007's reference); registry set for two doctors.
        /// </summary>
        public static string Install()
        {
            string dir = App;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DoctorsOffice.exe.config"), Path.Combine(dir, "DoctorsOffice.exe.config"), true);
            Registry.SetValue(Key, "IsServer", 1, RegistryValueKind.DWord);
            Registry.SetValue(Key, "DoctorCount", 2, RegistryValueKind.DWord);
            Registry.SetValue(Key, "InstallationDirectory", dir);
            Registry.SetValue(Key + @"\1", "DoctorLogin", "Mario Rossi Dott.");
            Registry.SetValue(Key + @"\1", "SecretaryLogin", "Segretaria Rossi");
            Registry.SetValue(Key + @"\2", "DoctorLogin", "Anna Bianchi Dott.ssa");
            Registry.SetValue(Key + @"\2", "SecretaryLogin", "Segretaria Bianchi");
            Flush();
            return dir;
        }

        /// <summary>Mono keeps registry writes in memory for a while: write them out for the programs started next.</summary>
        public static void Flush()
        {
            foreach (string sub in new[] { "", @"\1", @"\2" })
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ExampleVendor\DoctorsOffice" + sub, true))
                    key.Flush();
        }

        public static string Exe
        {
            get { return typeof(global::DatabaseManager.DatabaseHelper).Assembly.Location; }
        }

        /// <summary>Runs DatabaseManager.exe with the arguments, in workDir, under Mono; returns its exit code.</summary>
        public static int Run(string workDir, string pathPrefix, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Exe + "\" " + String.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
            psi.UseShellExecute = false;
            psi.WorkingDirectory = workDir;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (pathPrefix != null)
                psi.EnvironmentVariables["PATH"] = pathPrefix + ":" + Environment.GetEnvironmentVariable("PATH");
            using (Process p = Process.Start(psi))
            {
                if (!p.WaitForExit(120000))
                {
                    p.Kill();
                    throw new TimeoutException("DatabaseManager.exe " + String.Join(" ", args) + " did not end (a message box waiting?)");
                }
                return p.ExitCode;
            }
        }
    }

    /// <summary>
    /// The database manager finds the server as an installed one: SQLEXPRESS on port 2301, with the registry values it
    /// leaves. Started for the tests of the DatabaseManager collection unless one already listens there, and stopped after them.
    /// </summary>
    public sealed class DatabaseManagerServer : IDisposable
    {
        readonly Process server;

        public DatabaseManagerServer()
        {
            try { new System.Net.Sockets.TcpClient("127.0.0.1", 2301).Close(); return; }
            catch (System.Net.Sockets.SocketException) { }
            server = DoctorsOffice.Tests.SqlServer.StandInFixture.Start(2301, String.Format("--instance SQLEXPRESS --data \"{0}\" --sa-password {1}", Dm.NewFolder("sql"), DatabaseCreationTests.SaPassword));
        }

        public void Dispose()
        {
            if (server != null && !server.HasExited)
                server.Kill();
        }
    }

    [CollectionDefinition("DatabaseManager", DisableParallelization = true)]
    public class DatabaseManagerCollection : ICollectionFixture<DatabaseManagerServer> { }

    /// <summary>
    /// Answers the message boxes and dialogs a UI test opens: each new top window other than the
    /// one under test is closed with the given result, and its text is kept.
    /// </summary>
    sealed class DialogAnswerer : IDisposable
    {
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public readonly System.Collections.Generic.List<string> Seen = new System.Collections.Generic.List<string>();

        public DialogAnswerer(Form main, DialogResult answer)
        {
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f == main || !f.Visible || !f.Modal)
                        continue;
                    string text = f.Text;
                    string message = UI.MessageText(f);
                    if (message != null)
                        text += " | " + message;
                    foreach (Control c in f.Controls)
                        text += " | " + c.Text;
                    Seen.Add(text);
                    f.DialogResult = answer;
                    break;
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
