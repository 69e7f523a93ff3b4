using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DoctorsOfficeInstaller;
using Microsoft.Win32;
using Timer = System.Windows.Forms.Timer;

namespace DoctorsOffice.Tests.Installer {

    // The feedback service stand-in on a free loopback port, with the installer's setting pointed at it; the SQL Server
    // stand-in with an instance of its own, started by the first test that needs it.
    public class InstallerFixture : IDisposable {
        public const string Instance = "INSTALLERTEST", SaPassword = "Sa-Secret1", LatestVersion = "3.1.0";
        public readonly SurveyService.SurveyServer Survey;
        private Process sqlServer;

        public InstallerFixture() {
            Survey = new SurveyService.SurveyServer(DoctorsOffice.Tests.SqlServer.StandInFixture.FreePort(), Path.Combine(Path.GetTempPath(), "survey-tests-" + Guid.NewGuid().ToString("N")), LatestVersion);
            Survey.Start();
            Type settings = typeof(InstallerForm).Assembly.GetType("DoctorsOfficeInstaller.Properties.Settings");
            ((ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null))["DoctorsOfficeInstaller_it_doctorsoffice_www_SurveyService"] = Survey.ServiceUrl;
        }

        public void StartSqlServer() {
            if (sqlServer != null)
                return;
            int port = DoctorsOffice.Tests.SqlServer.StandInFixture.FreePort();
            string data = Path.Combine(Path.GetTempPath(), "installer-sql-" + port);
            sqlServer = DoctorsOffice.Tests.SqlServer.StandInFixture.Start(port, string.Format("--instance {0} --data \"{1}\" --registry no --sa-password {2}", Instance, data, SaPassword));
            // The instance's registry values (mixed login mode, port) are written in this process, where the wizard
            // reads them: Mono keeps a registry key it has loaded and does not see another process's later writes.
            SqlServerStandIn.Program.Settings = new SqlServerStandIn.Settings { Port = port, Instance = Instance, DataFolder = data };
            SqlServerStandIn.Program.WriteRegistry();
        }

        public static T Find<T>(Control parent, string name) where T : Control {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button) {
            Find<Button>(form, button).PerformClick();
        }

        // Runs answer on the first visible window of that type as soon as it opens (modal: its loop runs the timer).
        // When it has not opened after 30 s, another modal window still open then is closed instead, so that a test
        // waiting for the wrong window fails rather than hangs.
        public static Timer WhenOpens(string typeName, Action<Form> answer) {
            Timer timer = new Timer { Interval = 100 };
            DateTime deadline = DateTime.Now.AddSeconds(30);
            timer.Tick += (s, e) => {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (form == null) {
                    if (DateTime.Now < deadline)
                        return;
                    timer.Stop();
                    foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                        other.Close();
                    return;
                }
                timer.Stop();
                answer(form);
            };
            timer.Start();
            return timer;
        }

        // Runs body with the web proxy (http_proxy for the installer) at the stand-in or the one given.
        public void ThroughProxy(string proxy, Action body) {
            IWebProxy before = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(proxy ?? Survey.ProxyUrl);
            try {
                body();
            } finally {
                WebRequest.DefaultWebProxy = before;
            }
        }

        public void Dispose() {
            Survey.Stop();
            if (sqlServer != null && !sqlServer.HasExited)
                sqlServer.Kill();
        }
    }

    // Empties the suite's registry key for a test that writes it, and puts it back as it was afterwards.
    public sealed class RegistryKept : IDisposable {
        public const string Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice";
        private readonly Dictionary<string, Dictionary<string, object>> kept = new Dictionary<string, Dictionary<string, object>>();

        public RegistryKept() {
            foreach (string sub in new[] { "", @"\1", @"\2" })
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key.Substring(19) + sub)) {
                    kept[sub] = key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
                    foreach (string name in kept[sub].Keys)
                        key.DeleteValue(name);
                }
        }

        public void Dispose() {
            foreach (var sub in kept)
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key.Substring(19) + sub.Key)) {
                    foreach (string name in key.GetValueNames().Where(n => !sub.Value.ContainsKey(n)))
                        key.DeleteValue(name);
                    foreach (var value in sub.Value)
                        key.SetValue(value.Key, value.Value);
                }
        }
    }

}
