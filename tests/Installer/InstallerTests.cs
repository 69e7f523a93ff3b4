/*
 * Drives the installer's language dialog and InstallerForm wizard page by page through named
 * controls, answering modal windows with WhenOpens timers, and checks the files copied, the
 * database, the registry values and the survey calls. The class fixture runs the survey service,
 * points the installer's setting at it and starts the SQL Server instance when a test asks for it.
 * RegistryKept empties the suite's registry key for each test that writes it and restores it
 * afterwards. The constructor and Dispose set the UI culture around each test, because the
 * expected texts are Italian.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DoctorsOfficeInstaller;
using Microsoft.Win32;
using Xunit;
using static DoctorsOffice.Tests.Installer.InstallerFixture;
using static DoctorsOffice.Tests.UI;
using Timer = System.Windows.Forms.Timer;

namespace DoctorsOffice.Tests.Installer {

    /// <summary>
    /// Sharing the UI collection keeps these tests from running alongside the other window tests.
    /// </summary>
    [Collection("UI")]
    public class InstallerTests : IClassFixture<InstallerFixture>, IDisposable {
        /// <summary>
        /// The same key that RegistryKept empties and restores, so that reads look where the wizard
        /// writes.
        /// </summary>
        private const string Key = RegistryKept.Key;
        private readonly InstallerFixture fixture;

        /// <summary>
        /// xunit builds a new instance for each test, so this runs before every test and Dispose
        /// after it.
        /// </summary>
        public InstallerTests(InstallerFixture fixture) {
            this.fixture = fixture;
            // The other tests read the wizard in Italian, its neutral language, whatever the machine's
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("it");
        }

        public void Dispose() {
            // Resets to the invariant culture, not to the culture that was set before.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Casts the selected tab index to TabPages, so the enum's order must match the order of
        /// the tabs.
        /// </summary>
        static TabPages Page(Form wizard) {
            return (TabPages)Find<TabControl>(wizard, "tabControl").SelectedIndex;
        }

        // From the first page to the survey page as a user goes. On a server the sa password is typed wrong, then
        // left empty (each refused with the installer's message, on the same page), then right.
        static void InstallThrough(InstallerForm wizard, bool server, string target, params string[] logins) {
            wizard.Show();
            Click(wizard, "nextButton");
            // The licence is not accepted yet, so Next stays disabled.
            Assert.False(Find<Button>(wizard, "nextButton").Enabled); // the licence is not accepted yet
            Find<CheckBox>(wizard, "acceptCheckBox").Checked = true;
            Click(wizard, "nextButton");
            Find<CheckBox>(wizard, "serverCheckBox").Checked = server;
            Find<TextBox>(wizard, "instanceTextBox").Text = Instance;
            Find<CheckBox>(wizard, "firewallCheckBox").Checked = false;
            Find<TextBox>(wizard, "databaseDirectoryTextBox").Text = Path.Combine(target, "Database");
            List<string> messages = new List<string>();
            // On a client the single null entry makes the loop run once with no password prompt;
            // on a server it runs three times, once per password.
            foreach (string password in server ? new[] { "wrong", "", SaPassword } : new string[] { null }) {
                if (server)
                    WhenOpens("existingSaPasswordForm", f => {
                        Find<TextBox>(f, "passwordTextBox").Text = password;
                        if (password != SaPassword)
                            WhenOpens("MessageBoxForm", box => { messages.Add(MessageText(box)); box.Close(); });
                        f.DialogResult = DialogResult.OK;
                    });
                Click(wizard, "nextButton");
                // After the wrong or empty password the wizard stays on the Server page; after the
                // right one, or on a client, it moves on to Components.
                Assert.Equal(password == "wrong" || password == "" ? TabPages.Server : TabPages.Components, Page(wizard));
            }
            // InvalidPasswordString, then PleaseWriteSQLPasswordString
            Assert.Equal(server ? new[] { "La password", "Scrivere la" } : new string[0], messages.Select(m => m.Substring(0, 11)));
            Find<TextBox>(wizard, "installDirectoryTextBox").Text = target;
            Click(wizard, "nextButton");
            // Logins alternate doctor and secretary, so 4 logins make 2 doctors. Index i=3 fills
            // secretaryLoginTextBox2, because 3/2+1 is 2 and 3 is odd.
            Find<NumericUpDown>(wizard, "doctorCountNumericUpDown").Value = logins.Length / 2;
            for (int i = 0; i < logins.Length; i++)
                Find<TextBox>(wizard, (i % 2 == 0 ? "doctorLoginTextBox" : "secretaryLoginTextBox") + (i / 2 + 1)).Text = logins[i];
            Click(wizard, "nextButton");
            messages.Clear();
            // Any message box during installation is recorded and closed; the click returns once
            // installation ends, so an empty list means none appeared.
            Timer errors = WhenOpens("MessageBoxForm", box => { messages.Add(MessageText(box)); box.Close(); });
            Click(wizard, "installButton");
            errors.Stop();
            Assert.Empty(messages);
            Click(wizard, "nextButton");
            Assert.Equal(TabPages.Misc, Page(wizard));
        }

        // The chosen language is the culture the wizard opens in, and its texts and messages are in that language.
        [Fact]
        public void TheChosenLanguageSetsTheCultureStartLanguageAndTheWizardsTexts() {
            // Choosing a language changes both cultures on this thread, so they are saved here and
            // restored in finally.
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture, culture = Thread.CurrentThread.CurrentCulture;
            foreach (string choice in new[] { "englishButton", "italianButton" }) {
                string shown = null;
                // A fresh RegistryKept for each choice, so each StartLanguage is written into an
                // emptied key and removed afterwards.
                using (new RegistryKept())
                    try {
                        LanguageChoiceDialog dialog = new LanguageChoiceDialog();
                        dialog.Show();
                        // Reads the cultures and texts while the wizard is open, then closes it so
                        // the dialog's click can return.
                        WhenOpens("InstallerForm", wizard => {
                            shown = string.Join("|", Thread.CurrentThread.CurrentUICulture.Name + "/" + Thread.CurrentThread.CurrentCulture.Name,
                                Find<Button>(wizard, "nextButton").Text, Find<Label>(wizard, "introLabel").Text, Find<Label>(wizard, "versionLabel").Text);
                            wizard.Close();
                        });
                        // A null proxy sends the version check through the fixture's survey
                        // service, which reports 3.1.0 as the latest version.
                        fixture.ThroughProxy(null, () => Click(dialog, choice));

                        // The expected string is UI culture/culture, then the Next button's text,
                        // the intro label and the version label, joined by bars.
                        Assert.Equal(choice == "englishButton"
                            ? "en/en-US|Next >|Welcome to the installation of Doctor's Office.|A newer version (3.1.0) is available."
                            : "it/it-IT|Avanti >|Benvenuti nell'installazione di Doctor's Office.|È disponibile una versione più recente (3.1.0).", shown);
                        Assert.Equal(choice == "englishButton" ? "English" : "Italiano", Registry.GetValue(Key, "StartLanguage", null));
                        Assert.True(dialog.IsDisposed);
                    } finally {
                        Thread.CurrentThread.CurrentUICulture = ui;
                        Thread.CurrentThread.CurrentCulture = culture;
                    }
            }
        }

        // On a server in Windows-only login mode a new sa password is asked for; when the mixed mode can't be set
        // (no sqlcmd here) that password is not taken and the wizard stays on the server page
        [Fact]
        public void MixedModeThatCantBeSetKeepsTheServerPage() {
            fixture.StartSqlServer();
            // Instance Names\SQL maps the instance name to the id that names its MSSQLServer key;
            // LoginMode 1 means Windows-only logins, and the 2 restored in finally means mixed
            // mode.
            string mode = string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\{0}\MSSQLServer",
                Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", Instance, null));
            Registry.SetValue(mode, "LoginMode", 1);
            try {
                using (InstallerForm wizard = new InstallerForm()) {
                    wizard.Show();
                    Click(wizard, "nextButton");
                    Find<CheckBox>(wizard, "acceptCheckBox").Checked = true;
                    Click(wizard, "nextButton");
                    Find<CheckBox>(wizard, "serverCheckBox").Checked = true;
                    Find<TextBox>(wizard, "instanceTextBox").Text = Instance;
                    Find<TextBox>(wizard, "databaseDirectoryTextBox").Text = Path.GetTempPath();
                    // In Windows-only mode the wizard asks for a new sa password through
                    // saPasswordForm rather than existingSaPasswordForm.
                    WhenOpens("saPasswordForm", f => { Find<TextBox>(f, "passwordTextBox").Text = "New-Secret1"; f.DialogResult = DialogResult.OK; });
                    Click(wizard, "nextButton");
                    Assert.Equal(TabPages.Server, Page(wizard));
                }
            } finally {
                Registry.SetValue(mode, "LoginMode", 2);
            }
        }

        /// <summary>
        /// A full server install with two doctors: files copied from the payload, database created
        /// with its logins, registry written and survey sent.
        /// </summary>
        [Fact]
        public void ServerInstallWithTwoDoctorsCopiesCreatesTheDatabaseAndWritesTheRegistry() {
            fixture.StartSqlServer();
            string target = Path.Combine(Path.GetTempPath(), "installer-server-" + Guid.NewGuid().ToString("N"));
            // A file placed under Files/Suite next to the test assembly stands for the files to
            // install; the finally block deletes it, and the assert below finds it copied under
            // target.
            string payload = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Files", "Suite", "sub");
            Directory.CreateDirectory(payload);
            File.WriteAllText(Path.Combine(payload, "b.txt"), "b");
            using (new RegistryKept()) {
                using (InstallerForm wizard = new InstallerForm())
                    try {
                        InstallThrough(wizard, true, target, "Mario Rossi", "Segretaria Rossi", "Anna Bianchi", "Segretaria Bianchi");
                        // The first Next sends this answer to the survey and the second ends the
                        // wizard, which is then disposed.
                        Find<ComboBox>(wizard, "howComboBox").Text = "Ricerca su Internet";
                        Click(wizard, "nextButton");
                        Click(wizard, "nextButton");
                        Assert.True(wizard.IsDisposed);
                    } finally {
                        Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Files"), true);
                    }

                Assert.Equal("b", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
                // Connects as the second doctor's login with the password default, so the login
                // must exist on the new instance.
                using (SqlConnection db = new SqlConnection(@"Data Source=localhost\" + Instance + ";Initial Catalog=MedicalCabinet;uid=Anna Bianchi;pwd=default")) {
                    db.Open();
                    // Ordering by DoctorIndex, then UserType descending, puts each doctor's row
                    // before its secretary's. Range(0, 4) reads four rows, yielding null for any
                    // that are missing.
                    using (SqlDataReader r = new SqlCommand("SELECT LoginName FROM Users ORDER BY DoctorIndex, UserType DESC", db).ExecuteReader())
                        Assert.Equal(new[] { "Mario Rossi", "Segretaria Rossi", "Anna Bianchi", "Segretaria Bianchi" }, Enumerable.Range(0, 4).Select(i => r.Read() ? r.GetString(0) : null));
                    Assert.Equal("Bianchi", new SqlCommand("SELECT Surname FROM Doctors WHERE DoctorIndex = 2", db).ExecuteScalar());
                }
                // Expected values: port 2301, IsServer 1 and DoctorCount 2, along with the three
                // folders and the instance name.
                Assert.Equal(new object[] { target, Instance, Path.Combine(target, "Database"), 2301, 1, 2 },
                    new[] { "InstallationDirectory", "SQLInstanceName", "DatabaseDirectory", "SqlServerPort", "IsServer", "DoctorCount" }.Select(n => Registry.GetValue(Key, n, null)));
                Assert.Equal("Segretaria Bianchi", Registry.GetValue(Key + @"\2", "SecretaryLogin", null));
                // The last call to the service is the survey: its answer, a user count of "2" and
                // isServer "true".
                SurveyService.SurveyCall survey = fixture.Survey.Calls.Last();
                Assert.Equal(new[] { "Ricerca su Internet", "2", "true" }, new[] { "how", "userCount", "isServer" }.Select(n => survey.Parameters[n]));
            }
        }

        // A client (the database is elsewhere): the survey page sends the answers and the installation log.
        [Fact]
        public void SurveyPageSendsTheAnswersAndTheInstallationLog() {
            using (new RegistryKept())
            using (InstallerForm wizard = new InstallerForm()) {
                // Only calls made after this count are checked, since the service keeps those from
                // earlier tests.
                int before = fixture.Survey.Calls.Length;
                // A folder given relative to the working folder (the default one is, here) is stored in full
                string cwd = Environment.CurrentDirectory, work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "installer-client-" + Guid.NewGuid().ToString("N"))).FullName;
                // The default install folder is relative, so it resolves against this new working
                // folder; the old folder comes back in finally.
                Environment.CurrentDirectory = work;
                try {
                    // A client install with one doctor and one secretary login.
                    InstallThrough(wizard, false, "Doctor's Office", "Mario Rossi", "Anna");
                } finally {
                    Environment.CurrentDirectory = cwd;
                }
                Assert.Equal(Path.Combine(work, "Doctor's Office"), Registry.GetValue(Key, "InstallationDirectory", null));
                Find<ComboBox>(wizard, "howComboBox").Text = "Un collega";
                Find<CheckBox>(wizard, "sendLogCheckBox").Checked = true;
                Click(wizard, "nextButton");

                // One Next from the survey page sends the calls and reaches the End page.
                Assert.Equal(TabPages.End, Page(wizard));
                Assert.Equal(0, Registry.GetValue(Key, "IsServer", null));
                SurveyService.SurveyCall[] calls = fixture.Survey.Calls.Skip(before).ToArray();
                Assert.Equal(new[] { "HowWeFoundYouSurvey", "SendInstallationLog" }, calls.Select(c => c.Operation));
                // who is the first doctor's login; userCount is "1" for the single doctor.
                Assert.Equal(new[] { "Un collega", "Mario Rossi", "1", "false" }, new[] { "how", "who", "userCount", "isServer" }.Select(n => calls[0].Parameters[n]));
                Assert.Contains("Registry values written", calls[1].Parameters["log"]);
            }
        }

        /// <summary>
        /// The first pass reaches the survey service and must show the latest version; the second
        /// pass goes through a proxy the check is expected to fail through, and the label must say
        /// it could not check.
        /// </summary>
        [Fact]
        public void FirstPageTellsOfANewerVersionOrThatItCantTell() {
            foreach (string proxy in new[] { null, "http://127.0.0.1:1/" })
                fixture.ThroughProxy(proxy, () => {
                    using (InstallerForm wizard = new InstallerForm()) {
                        wizard.Show();
                        string shown = Find<Label>(wizard, "versionLabel").Text;
                        // Each pass must show exactly one of the two texts.
                        Assert.Equal(proxy == null, shown.Contains("(" + LatestVersion + ")"));
                        Assert.Equal(proxy != null, shown.Contains("Non è stato possibile verificare"));
                    }
                });
        }
    }

}
