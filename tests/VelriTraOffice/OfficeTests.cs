/*
 * Drives the Outlook sync form, the Excel and CSV exporter and the extended-property helper
 * through their real windows and stores. Provider holds in-memory contacts and appointments that
 * the sync reads and writes. The static helpers watch Application.OpenForms with Windows Forms
 * timers so that dialogs opened modally get answered on the UI thread. Sync opens OutlookSyncForm,
 * picks a direction, clicks its button and records what the recap dialog proposes. Each test
 * instance points the OUTLOOK_STORE and EXCEL_STORE environment variables at XML files in a fresh
 * temp folder, and the Excel test reads its cells back from that file. The property tests run
 * against a SQL Server fixture.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Brividor.VelriTra;
using Brividor.VelriTra.Office;
using Brividor.VelriTra.Sql;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace DoctorsOffice.Tests.VelriTraOffice
{
    // The caller's data for the sync: two patients, an appointment each.
    class Provider : OutlookSyncDataProvider
    {
        /// <summary>
        /// A holds appointments and C holds contacts. Modified logs, in call order, the IDs passed
        /// to either Modify method.
        /// </summary>
        public List<GenericAppointment> A = new List<GenericAppointment>();
        public List<GenericContact> C = new List<GenericContact>();
        public List<int> Modified = new List<int>();
        /// <summary>
        /// One counter feeds both lists, so contact and appointment IDs never collide: the
        /// constructor gives Rossi 1 and Bianchi 2, then their appointments 3 and 4.
        /// </summary>
        int next = 1;
        public Provider()
        {
            C.Add(new GenericContact { ID = next++, Surname = "Rossi", Name = "Mario", MobilePhone = "333 1" });
            C.Add(new GenericContact { ID = next++, Surname = "Bianchi", Name = "Anna" });
            foreach (var c in C)
            {
                // Each appointment is at 9:00, c.ID days from today, so Rossi's is tomorrow and
                // Bianchi's the day after. The tests match the Outlook item by this Start.
                var a = new GenericAppointment { ID = next++, DateTime = DateTime.Today.AddDays(c.ID).AddHours(9), DurationMinutes = 30, Subject = "Visita" };
                a.ContactIDs.Add(c.ID);
                A.Add(a);
            }
        }
        /// <summary>
        /// Both Create methods overwrite whatever ID the item arrived with by taking the next
        /// counter value.
        /// </summary>
        public override int CreateAppointment(GenericAppointment a) { a.ID = next++; A.Add(a); return a.ID; }
        /// <summary>
        /// Neither Modify method touches the lists. They only log the ID and report success.
        /// </summary>
        public override bool ModifyAppointment(GenericAppointment a) { Modified.Add(a.ID); return true; }
        /// <summary>
        /// Returns true only when at least one item with that ID was removed.
        /// </summary>
        public override bool DeleteAppointment(int id) => A.RemoveAll(a => a.ID == id) > 0;
        public override int CreateContact(GenericContact c) { c.ID = next++; C.Add(c); return c.ID; }
        public override bool ModifyContact(GenericContact c) { Modified.Add(c.ID); return true; }
        public override bool DeleteContact(int id) => C.RemoveAll(c => c.ID == id) > 0;
        /// <summary>
        /// A call to any of the members that throw makes the sync under test fail.
        /// </summary>
        public override List<GenericAppointment> GetAllAppointments() => throw new NotSupportedException();
        /// <summary>
        /// Both ends of the range are inclusive.
        /// </summary>
        public override List<GenericAppointment> GetAppointmentsInRange(DateTime f, DateTime t) => A.FindAll(a => a.DateTime >= f && a.DateTime <= t);
        public override int FillAppointmentList(List<GenericAppointment> l) => throw new NotSupportedException();
        public override List<GenericContact> GetAllContacts() => C.ToList();
        /// <summary>
        /// Returns each contact linked through ContactIDs to any given appointment, once and in
        /// list order.
        /// </summary>
        public override List<GenericContact> GetContactsForAppointments(List<GenericAppointment> l) => C.FindAll(c => l.Any(a => a.ContactIDs.Contains(c.ID)));
        public override int FillContactList(List<GenericContact> l) => throw new NotSupportedException();
        public override GenericContact GetContactByID(int id) => C.Find(c => c.ID == id);
    }

    /// <summary>
    /// Tests in the same xUnit collection run one after another, never in parallel.
    /// </summary>
    [Collection("UI")]
    public class OfficeWindowTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own GUID-named folder.
        /// </summary>
        readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "velritra-office-" + Guid.NewGuid().ToString("N"))).FullName;

        public OfficeWindowTests()
        {
            // These are set in the constructor, so they are in place before any test body reaches
            // Outlook or the exporter.
            Environment.SetEnvironmentVariable("OUTLOOK_STORE", Path.Combine(Folder, "outlook.xml"));
            Environment.SetEnvironmentVariable("EXCEL_STORE", Path.Combine(Folder, "excel.xml"));
        }

        // What the user does when a window shows: the answer runs once, on the UI thread.
        static void When(Func<Form, bool> match, Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread only while messages are pumped, for
            // example inside ShowDialog. Disposing it before answer stops further ticks, so answer
            // runs once even if it opens another modal loop.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms count, so a form created but not yet shown is picked up on a
                // later tick.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null) return;
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }
        /// <summary>
        /// Depth-first search that checks each control before its children. Returns the first match
        /// in Controls order, or null.
        /// </summary>
        static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && match((T)c)) return (T)c;
                T inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }
        /// <summary>
        /// Ampersands mark mnemonic letters, so "&amp;Save" matches "Save". If no button matches,
        /// Find returns null and the call throws.
        /// </summary>
        static void Click(Form f, string text) { Find<Button>(f, b => b.Text.Replace("&", "") == text).PerformClick(); }
        // The CSV save dialog (Mono's): the file name typed, then Save.
        static void SaveAs(string path)
        {
            When(d => d.Text == "File CSV in cui esportare", d =>
            {
                // The file name box is the control whose type is exactly ComboBox, not a subclass,
                // and whose style is DropDown.
                Find<ComboBox>(d, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Click(d, "Save");
            });
        }

        // Every message box shown until the timer is disposed: its text is kept and the button answer names is clicked.
        static System.Windows.Forms.Timer Boxes(List<string> texts, Func<string, string> answer)
        {
            // seen makes sure each box is handled once even if it is still visible on the next
            // tick. ToList takes a snapshot because clicking closes forms and changes OpenForms.
            // The timer is returned so the caller's using statement disposes it.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            var seen = new HashSet<Form>();
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm" && seen.Add(f)).ToList())
                {
                    texts.Add(UI.MessageText(box));
                    Click(box, answer(UI.MessageText(box)));
                }
            };
            timer.Start();
            return timer;
        }

        static OutlookSyncOptions Options() { return new OutlookSyncOptions { dbOuHowDelete = TriState.Yes, ouDBContactsToSync = TriState.Yes, ouDBHowDelete = TriState.No }; }

        // Opens OutlookSyncForm, clicks one direction's sync and answers its summary; returns what it proposed.
        static List<string> Sync(Provider provider, bool fromOutlook, DialogResult answer = DialogResult.OK, OutlookSyncOptions options = null)
        {
            // Everything runs in the Shown handler so that the form's modal loop is pumping. When
            // is armed before PerformClick because the click opens the recap dialog modally and
            // only the timer can answer it.
            var proposed = new List<string>();
            options = options ?? Options();
            using (var form = new OutlookSyncForm(provider) { Options = options })
            {
                form.Shown += (s, e) =>
                {
                    ((RadioButton)form.Controls.Find(fromOutlook ? "ouDoRadioButton" : "doOuRadioButton", true)[0]).Checked = true;
                    When(f => f is OutlookRecapDialog, f =>
                    {
                        // Each proposal is the item text plus its second column, for example
                        // "Create Contact".
                        proposed.AddRange(Find<ListView>(f, l => true).Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
                        // Setting DialogResult closes the modal recap. With Cancel the proposals
                        // are still recorded, but the later asserts show that nothing is applied.
                        f.DialogResult = answer;
                    });
                    ((Button)form.Controls.Find(fromOutlook ? "outlookToDoSyncButton" : "dbToOutlookSyncButton", true)[0]).PerformClick();
                    // Closing right after the click ends ShowDialog, so Sync returns once the sync
                    // click has returned.
                    form.Close();
                };
                form.ShowDialog();
            }
            return proposed;
        }

        /// <summary>
        /// Builds a new Outlook application object on every call, so each read sees the current
        /// store.
        /// </summary>
        static Outlook.MAPIFolder OutlookFolder(Outlook.OlDefaultFolders f) { return new Outlook.ApplicationClass().Session.GetDefaultFolder(f); }
        static List<Outlook._AppointmentItem> Appointments() { return OutlookFolder(Outlook.OlDefaultFolders.olFolderCalendar).Items.Cast<Outlook._AppointmentItem>().ToList(); }
        static List<Outlook._ContactItem> Contacts() { return OutlookFolder(Outlook.OlDefaultFolders.olFolderContacts).Items.Cast<Outlook._ContactItem>().ToList(); }

        // Database to Outlook, then again after a change
        [Fact]
        public void SecondSyncProposesModificationsAndDeletesNotNewItems()
        {
            var provider = new Provider();
            // On the first sync both contacts are proposed before both appointments.
            Assert.Equal(new[] { "Create Contact", "Create Contact", "Create Appointment", "Create Appointment" }, Sync(provider, false));
            // The Outlook subject joins the surname, the name and the provider's subject, and the
            // item links to the Rossi contact.
            var first = Appointments().Single(a => a.Start == provider.A[0].DateTime);
            Assert.Equal("Rossi Mario - Visita", first.Subject);
            Assert.Equal("Rossi", ((Outlook._ContactItem)first.Links.Cast<Outlook.Link>().Single().Item).LastName);

            // Three edits give the three expected proposals: the changed subject gives Modify
            // Appointment, Bianchi's new mobile gives Modify Contact, and the removed appointment
            // gives Delete Appointment.
            provider.A[0].Subject = "Visita ed ECG";
            provider.C[1].MobilePhone = "347 2";
            provider.A.RemoveAt(1);
            Assert.Equal(new[] { "Modify Contact", "Modify Appointment", "Delete Appointment" }, Sync(provider, false));
            Assert.Equal("Rossi Mario - Visita ed ECG", Appointments().Single().Subject);
            Assert.Equal("347 2", Contacts().Single(c => c.LastName == "Bianchi").MobileTelephoneNumber);
            // A third sync with nothing changed proposes nothing.
            Assert.Empty(Sync(provider, false));
        }

        // Outlook to database
        [Fact]
        public void SyncFromOutlookBringsAnOutlookContactIntoTheProvider()
        {
            var provider = new Provider();
            // The first sync pushes the provider's data so that only Neri is new in Outlook.
            Sync(provider, false);
            var made = (Outlook._ContactItem)OutlookFolder(Outlook.OlDefaultFolders.olFolderContacts).Items.Add(Outlook.OlItemType.olContactItem);
            made.LastName = "Neri";
            made.FirstName = "Giulia";
            made.Save();

            // After Cancel the provider still holds its two original contacts, and the next sync
            // proposes the same creation again.
            Assert.Equal(new[] { "Create Contact" }, Sync(provider, true, DialogResult.Cancel));
            Assert.Equal(2, provider.C.Count);
            Assert.Equal(new[] { "Create Contact" }, Sync(provider, true));
            GenericContact neri = provider.C.Single(c => c.Surname == "Neri");
            Assert.Equal("Giulia", neri.Name);
            // The created Outlook contact carries the provider's ID in the SabContactID user
            // property, which reads back as a double.
            Assert.Equal((double)neri.ID, Contacts().Single(c => c.LastName == "Neri").UserProperties["SabContactID"].Value);
            Assert.Empty(Sync(provider, true));
        }

        // Configured custom properties are compared without a word to the user, and modifications from Outlook are saved
        [Fact]
        public void CustomPropertiesAreComparedQuietlyAndModifiedFromOutlook()
        {
            var provider = new Provider();
            // These values take part in the comparison only because their names are added to the
            // options below.
            provider.A[0].CustomProperties["Reparto"] = "Cardiologia";
            provider.C[0].CustomProperties["Codice"] = "R1";
            var options = Options();
            options.appointmentCustomProperties.Add("Reparto");
            options.contactCustomProperties.Add("Codice");
            var boxes = new List<string>();
            // Any message box is answered OK and its text is kept. The final Assert.Empty shows
            // that none appeared.
            using (Boxes(boxes, text => "OK"))
            {
                Sync(provider, false, options: options);
                // A second push with unchanged data proposes nothing, so the custom values
                // matched.
                Assert.Empty(Sync(provider, false, options: options));
                var visit = Appointments().Single(a => a.Start == provider.A[0].DateTime);
                // The duration changes from 30 to 45 and Rossi's mobile changes. Modified then
                // expects the contact ID before the appointment ID.
                visit.Duration = 45;
                visit.Save();
                var rossi = Contacts().Single(c => c.LastName == "Rossi");
                rossi.MobileTelephoneNumber = "333 9";
                rossi.Save();
                Assert.Equal(new[] { "Modify Contact", "Modify Appointment" }, Sync(provider, true, options: options));
            }
            Assert.Empty(boxes);
            Assert.Equal(new[] { provider.C[0].ID, provider.A[0].ID }, provider.Modified);
            Assert.Equal(45, provider.A[0].DurationMinutes);
        }

        // From Outlook, a new patient with two visits becomes one contact; patients with a first name only, renamed always
        [Fact]
        public void SyncFromOutlookCreatesEachNewContactOnce()
        {
            var provider = new Provider();
            var session = new Outlook.ApplicationClass().Session;
            var neri = (Outlook._ContactItem)session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts).Items.Add(Outlook.OlItemType.olContactItem);
            neri.LastName = "Neri";
            neri.FirstName = "Giulia";
            neri.Save();
            for (int day = 1; day <= 2; day++)
            {
                // Two visits, tomorrow and the day after at 15:00, both linked to the same Neri
                // contact.
                var visit = (Outlook._AppointmentItem)session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar).Items.Add(Outlook.OlItemType.olAppointmentItem);
                visit.Start = DateTime.Today.AddDays(day).AddHours(15);
                visit.Subject = "Controllo";
                visit.Links.Add(neri);
                visit.Save();
            }
            var options = Options();
            options.ouDBContactsToSync = TriState.Some;
            // Neri is proposed once even though two appointments link to her.
            Assert.Equal(new[] { "Create Contact", "Create Appointment", "Create Appointment" }, Sync(provider, true, options: options));
            Assert.Single(provider.C, c => c.Surname == "Neri");

            // These contacts have a first name and no last name.
            foreach (string name in new[] { "Marta", "Paolo" })
            {
                var made = (Outlook._ContactItem)OutlookFolder(Outlook.OlDefaultFolders.olFolderContacts).Items.Add(Outlook.OlItemType.olContactItem);
                made.FirstName = name;
                made.Save();
            }
            var boxes = new List<string>();
            // Only the "Always rename" box is answered Yes. Any other box gets Cancel.
            using (Boxes(boxes, text => text == "Always rename" ? "Yes" : "Cancel"))
                Sync(provider, true);
            // "Invalid scheduler name" comes first and is cancelled, then "Always rename" is
            // accepted. Both contacts arrive with the first name as Surname and a null Name.
            Assert.Equal(new[] { "Invalid scheduler name", "Always rename" }, boxes);
            Assert.Equal(new[] { "Marta", "Paolo" }, provider.C.Where(c => c.Name == null).Select(c => c.Surname));
        }

        // From Outlook with neither contacts nor appointments there is nothing to do; the splash closes before saying so
        [Fact]
        public void SyncFromOutlookWithNothingChosenClosesItsSplash()
        {
            // No contacts and no date range means there is nothing to sync from Outlook.
            var options = new OutlookSyncOptions { ouDBContactsToSync = TriState.No, ouDBFromDatePreset = FromDatePreset.DontSynchronize };
            // Starts true so the assert fails if no message box ever shows.
            bool splashWhenTold = true;
            using (var form = new OutlookSyncForm(new Provider()) { Options = options })
            {
                form.Shown += (s, e) =>
                {
                    ((RadioButton)form.Controls.Find("ouDoRadioButton", true)[0]).Checked = true;
                    When(f => f.GetType().Name == "MessageBoxForm", f =>
                    {
                        // The splash is checked while the box is still on screen.
                        splashWhenTold = Application.OpenForms.OfType<SplashScreen>().Any();
                        f.Close();
                    });
                    ((Button)form.Controls.Find("outlookToDoSyncButton", true)[0]).PerformClick();
                    form.Close();
                };
                form.ShowDialog();
            }
            Assert.False(splashWhenTold);
        }

        /// <summary>
        /// The second row's middle cell holds a CRLF, and the first row's last cell is null.
        /// </summary>
        static readonly object[,] Grid = { { "Rossi", "Mario", null }, { "Bianchi", "Anna\r\nMaria", "347" } };
        static readonly string[] Columns = { "Cognome", "Nome", "Cellulare" };

        // Excel
        [Fact]
        public void ExcelGetsTheCellsWithABoldHeader()
        {
            // One column entry per grid column, and the second one (Nome) is switched off.
            var options = new ImportExportOptions(3);
            options.Columns[1].useMe = false;
            When(f => f is ImportExportSettingsDialog, f => Click(f, "Export"));
            ExcelExporter.Export(Grid, Columns, options);
            var cells = XDocument.Load(Environment.GetEnvironmentVariable("EXCEL_STORE")).Descendants("Cell").ToList();
            // With Nome dropped, Cellulare moves into column B and only the header is bold.
            // Rossi's null mobile writes no B2 cell.
            Assert.Equal(new[] { "A1 Cognome True", "B1 Cellulare True", "A2 Rossi False", "A3 Bianchi False", "B3 347 False" },
                cells.Select(c => c.Attribute("Ref").Value + " " + c.Value + " " + (c.Attribute("Bold") != null)));
            Assert.All(cells, c => Assert.Equal("@", c.Attribute("NumberFormat").Value));
            // After A through Z fill 1 to 26, 27 is AA and 28 is AB.
            Assert.Equal("AB", Helpers.GetExcelColumnString(28));
        }

        // CSV, upper case and a chosen order of columns
        [Fact]
        public void CsvHoldsTheChosenColumnsInUpperCase()
        {
            string path = Path.Combine(Folder, "out.csv");
            var options = new ImportExportOptions(3) { Mode = ImportExportMode.CSV, ConvertToUppercase = true, Separator = ";" };
            // Reversing gives Cellulare, Nome, Cognome, and index 1 (Nome) is then turned off.
            // Rossi's null becomes an empty first field.
            options.Columns.Reverse();
            options.Columns[1].useMe = false;
            When(f => f is ImportExportSettingsDialog, f => { SaveAs(path); Click(f, "Export"); });
            ExcelExporter.Export(Grid, Columns, options);
            Assert.Equal("CELLULARE;COGNOME\r\n;ROSSI\r\n347;BIANCHI\r\n", File.ReadAllText(path));

            File.Delete(path);
            // Annulla cancels the export, which returns the same options object and creates no
            // file.
            When(f => f is ImportExportSettingsDialog, f => Click(f, "Annulla"));
            Assert.Same(options, ExcelExporter.Export(Grid, Columns, options));
            Assert.False(File.Exists(path));
            // A newline inside a cell becomes a space, so each row stays one line.
            SaveAs(path);
            // Called without options, the output is comma-separated, in the original case, with
            // all columns, through the same save dialog.
            ExcelExporter.ExportInCSV(Grid);
            Assert.Equal(new[] { "Rossi,Mario,", "Bianchi,Anna Maria,347" }, File.ReadAllLines(path));
        }
    }

    // Extended properties on the SQL Server stand-in
    public class PropertiesHelperTests : IClassFixture<DoctorsOffice.Tests.SqlServer.StandInFixture>
    {
        readonly string connectionString;

        public PropertiesHelperTests(DoctorsOffice.Tests.SqlServer.StandInFixture server)
        {
            // Runs once per test, since xUnit builds a new instance each time.
            server.Exec("Cabinet", "CREATE TABLE Patients (ID int PRIMARY KEY, Surname nvarchar(50))");
            connectionString = server.Cs("Cabinet");
        }

        [Fact]
        public void VersionAndTablePropertiesAreWrittenAndReadBack()
        {
            using (var connection = new SqlConnection(connectionString))
            {
                // Before any version is set the read gives null.
                Assert.Null(PropertiesHelper.GetDatabaseVersion(connection));
                Assert.True(PropertiesHelper.SetDatabaseVersion(new Version(1, 2, 3, 4), connection));
                // A second write replaces the first value.
                Assert.True(PropertiesHelper.SetDatabaseVersion(new Version(1, 3, 0, 0), connection));
                Assert.Equal(new Version(1, 3, 0, 0), PropertiesHelper.GetDatabaseVersion(connection));
                // new Version(1, 4) leaves Build and Revision at -1, so it is not equal to
                // 1.4.0.0. The equality below shows the two-part form is kept.
                Assert.True(PropertiesHelper.SetDatabaseVersion(new Version(1, 4), connection));
                Assert.Equal(new Version(1, 4), PropertiesHelper.GetDatabaseVersion(connection));

                Assert.True(PropertiesHelper.SetTableProperty("Owner", "Rossi", "Patients", connection));
                Assert.True(PropertiesHelper.SetColumnProperty("Caption", "Cognome", "Patients", "Surname", connection));
                Assert.Equal("Rossi", PropertiesHelper.GetTableProperty("Owner", "Patients", connection));
                Assert.Equal("Cognome", PropertiesHelper.GetColumnProperty("Caption", "Patients", "Surname", connection));
                // The test never opens the connection, and the helpers leave it closed after every
                // call.
                Assert.Equal(System.Data.ConnectionState.Closed, connection.State);
            }
        }
    }
}
