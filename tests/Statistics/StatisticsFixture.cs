/*
 * Sets up one shared database server and install folder for the statistics tests, and drives the
 * report windows through their private fields. The constructor finds the solution folder, starts
 * the server on free ports and writes a config pointing at it. Through Run it then executes the
 * creation, second-doctor and data scripts, in that order. Login puts the install folder in the
 * registry only while the main window is built, then logs in. Open clicks a report button, and
 * Refresh sets the dates and returns the report text, which Table splits into rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Brividor.DoctorsOffice.StatisticsAndReports;
using Microsoft.Win32;

namespace DoctorsOffice.Tests.Statistics
{
    /// <summary>
    /// Starts a SQL Server stand-in of its own (stubs/SqlServer) on free loopback ports, creates
    /// MedicalCabinet with 008's scripts (doctors 1 and 2, shared billing) and fills it with two months of
    /// data (October and November 2026); an install folder holds the DoctorsOffice.exe.config that
    /// points at it.
    /// </summary>
    public class StatisticsFixture : IDisposable
    {
        /// <summary>
        /// This is the registry key whose InstallationDirectory value Login sets and then restores.
        /// </summary>
        const string Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice";
        readonly Process server;
        /// <summary>
        /// A temporary folder unique to each fixture, named by a GUID, holding the install,
        /// database and server data folders; Dispose deletes it.
        /// </summary>
        readonly string work;
        public readonly string InstallFolder;
        public readonly int Port;

        /// <summary>
        /// A UDP port, used for the browser port, comes from a UDP socket bound to port 0; a TCP
        /// port comes from the shared probe.
        /// </summary>
        static int FreePort(bool udp)
        {
            if (udp) using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) return ((IPEndPoint)u.Client.LocalEndPoint).Port;
            return DoctorsOffice.Tests.SqlServer.StandInFixture.FreePort();
        }

        public StatisticsFixture()
        {
            string root = Path.GetDirectoryName(typeof(StatisticsFixture).Assembly.Location);
            while (!File.Exists(Path.Combine(root, "DoctorsOffice.sln"))) root = Path.GetDirectoryName(root);
            work = Path.Combine(Path.GetTempPath(), "statistics-tests-" + Guid.NewGuid().ToString("N"));
            InstallFolder = Path.Combine(work, "install");
            Directory.CreateDirectory(InstallFolder);
            Directory.CreateDirectory(Path.Combine(work, "db"));
            Port = FreePort(false);
            // The server takes its TCP port and a separate UDP browser port, both picked free.
            server = DoctorsOffice.Tests.SqlServer.StandInFixture.Start(Port, string.Format("--instance STATSTESTS --data \"{0}\" --browser-port {1} --registry no --sa-password sa",
                Path.Combine(work, "data"), FreePort(true)));
            // The shipped config is copied with its server address rewritten; the rewrite only
            // takes effect if that file contains 'localhost,2301' exactly.
            File.WriteAllText(Path.Combine(InstallFolder, "DoctorsOffice.exe.config"), File.ReadAllText(Path.Combine(root, "007_BrividorDoctorsOfficeStatisticsA", "DoctorsOffice.exe.config")).Replace("localhost,2301", "localhost," + Port));

            string resources = Path.Combine(root, "008_DatabaseManager", "src", "Resources");
            string sa = string.Format("Data Source=localhost,{0};uid=sa;pwd=sa", Port);
            // Up to 51 attempts 200 ms apart; the failure at attempt 50 is rethrown.
            for (int i = 0; ; i++)
            {
                try { using (SqlConnection c = new SqlConnection(sa)) c.Open(); break; }
                catch (SqlException) { if (i == 50) throw; Thread.Sleep(200); }
            }
            // The creation script runs without an initial catalog because the database does not
            // exist yet; its pairs fill the database path, the first logins and the media path.
            Run(sa, File.ReadAllText(Path.Combine(resources, "DatabaseCreation.sql")), "MedicalCabinetDatabasePath", Path.Combine(work, "db"),
                "FirstDoctorLogin", "drrossi", "D_Password", "doc1", "FirstSecretaryLogin", "segreteria", "S_Password", "seg1", "MedicalCabinetMediaPath", work);
            // Later scripts need the new database as their default catalog, so they run only after
            // creation.
            sa += ";Initial Catalog=MedicalCabinet";
            Run(sa, File.ReadAllText(Path.Combine(resources, "SecondDoctor.sql")), "SecondDoctorLogin", "drbianchi", "D_Password", "doc2",
                "SecondSecretaryLogin", "segreteria2", "S_Password", "seg2", "SecondaryObject", "_2", "DoctorIndex", "2", "MedicalCabinetMediaPath", work);
            Run(sa, File.ReadAllText(Path.Combine(root, "tests", "Statistics", "StatisticsData.sql")));
        }

        /// <summary>
        /// Runs a script batch by batch (GO lines), °name° placeholders filled as 008 fills them. The
        /// Windows group login has no meaning here, so its batches may fail.
        /// </summary>
        static void Run(string connectionString, string script, params string[] placeholders)
        {
            // Placeholders come as name, value pairs; an odd count throws IndexOutOfRangeException
            // on the last name.
            for (int i = 0; i < placeholders.Length; i += 2)
                script = script.Replace("°" + placeholders[i] + "°", placeholders[i + 1]);
            using (SqlConnection c = new SqlConnection(connectionString))
            {
                c.Open();
                // Multiline makes ^ and $ match at each line, so only a line holding GO alone,
                // with optional spaces, splits batches; all batches share one connection, so
                // session settings carry over from one to the next.
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    // Splitting leaves empty pieces around leading, trailing or consecutive GO
                    // lines; these are skipped.
                    if (batch.Trim().Length == 0) continue;
                    try { new SqlCommand(batch, c).ExecuteNonQuery(); }
                    catch (SqlException) { if (!batch.Contains("Builtin\\Administrators")) throw; }
                }
            }
        }

        /// <summary>
        /// Opens the main window on the test install folder (set in the registry only while the
        /// window reads it) and logs in.
        /// </summary>
        public StatisticsAndReportsForm Login(string user, string password)
        {
            // The invariant culture makes reports print numbers like 492.00 and dates month first,
            // as the asserts expect; tests that want another culture set it after Login.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
            // The existing value is saved so the machine's setting comes back once the form is
            // built.
            object previous = Registry.GetValue(Key, "InstallationDirectory", null);
            Registry.SetValue(Key, "InstallationDirectory", InstallFolder);
            StatisticsAndReportsForm form;
            try { form = new StatisticsAndReportsForm(); }
            finally
            {
                // Without a previous value the test value is deleted; the false argument ignores a
                // missing value.
                if (previous != null) Registry.SetValue(Key, "InstallationDirectory", previous);
                else using (RegistryKey k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ExampleVendor\DoctorsOffice", true)) k.DeleteValue("InstallationDirectory", false);
            }
            form.Show();
            ComboBox users = Field<ComboBox>(form, "usersComboBox");
            // Users are matched by their display text; First throws if no entry matches.
            users.SelectedItem = users.Items.Cast<object>().First(u => u.ToString() == user);
            Field<TextBox>(form, "passwordTextBox").Text = password;
            Field<Button>(form, "loginButton").PerformClick();
            return form;
        }

        /// <summary>
        /// Clicks a report entry of the main window; returns the dialog it opened, or null.
        /// </summary>
        public Form Open(StatisticsAndReportsForm form, string button)
        {
            // DoEvents lets the dialog appear before OpenForms is searched; when none is owned by
            // the main window, as after a refused permission, null is returned.
            Field<Button>(form, button).PerformClick();
            Application.DoEvents();
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Owner == form);
        }

        /// <summary>
        /// Sets the dialog's dates (toolbar or pickers), clicks its refresh and returns the report text.
        /// </summary>
        public string Refresh(Form dialog, DateTime start, DateTime end)
        {
            // A dialog either has a report toolbar with its own dates and refresh button, or has a
            // refresh under button1, with or without two date pickers.
            FieldInfo toolbar = dialog.GetType().GetField("reportToolbar1", BindingFlags.NonPublic | BindingFlags.Instance);
            if (toolbar != null)
            {
                ReportToolbar t = (ReportToolbar)toolbar.GetValue(dialog);
                t.StartDate = start;
                t.EndDate = end;
                Field<Button>(t, "refreshButton").PerformClick();
            }
            else
            {
                if (dialog.GetType().GetField("dateTimePicker1", BindingFlags.NonPublic | BindingFlags.Instance) != null)
                {
                    Field<DateTimePicker>(dialog, "dateTimePicker1").Value = start;
                    Field<DateTimePicker>(dialog, "dateTimePicker2").Value = end;
                }
                Field<Button>(dialog, "button1").PerformClick();
            }
            // DoEvents lets the report render before its text is read from the viewer's child
            // control named reportText.
            Application.DoEvents();
            return Field<Control>(dialog, "reportViewer1").Controls["reportText"].Text;
        }

        /// <summary>
        /// The rows of a table of the report text, split into trimmed cells; row 0 is the header.
        /// </summary>
        public static List<string[]> Table(string report, string name)
        {
            List<string[]> rows = new List<string[]>();
            bool inTable = false;
            // A line starting with '[name:' opens the table, and rows follow until an empty line
            // or the next table marker; for example, 'Total | | 5' gives Total, an empty cell and
            // 5.
            foreach (string line in report.Split('\n'))
            {
                string l = line.TrimEnd('\r');
                if (l.StartsWith("[" + name + ":")) { inTable = true; continue; }
                if (!inTable) continue;
                // The break ends the read, so only the first table with this name is returned; an
                // absent table gives an empty list.
                if (l.Length == 0 || Regex.IsMatch(l, @"^\[\w+: \d+ rows of ")) break;
                rows.Add(l.Split('|').Select(c => c.Trim()).ToArray());
            }
            return rows;
        }

        public static T Field<T>(object owner, string name)
        {
            // Only private instance fields declared on the runtime type are found; a missing name
            // makes GetField return null and the call throw.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The text of every message box shown while action runs (each is closed at once).
        /// </summary>
        public static List<string> MessageBoxes(Action action)
        {
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread, so it still fires inside the modal
            // loop of a box shown by action.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The forms are copied first because closing one changes OpenForms.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        if (f.GetType().Name.Contains("MessageBox"))
                        {
                            // The text comes from UI.MessageText, or from the window title when
                            // that gives null.
                            texts.Add(UI.MessageText(f) ?? f.Text);
                            f.Close();
                        }
                };
                timer.Start();
                // The timer is disposed once action returns, so boxes shown later are not
                // collected.
                action();
            }
            return texts;
        }

        public void Dispose()
        {
            // Forms left open by tests are closed before the server stops.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close();
            if (!server.HasExited) server.Kill();
            server.WaitForExit(5000);
            // Only IOException is ignored, so a folder still in use is left behind.
            try { Directory.Delete(work, true); } catch (IOException) { }
        }
    }
}
