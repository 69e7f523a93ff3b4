// Example for Brividor.VelriTra's Office parts: the caller's part of the Outlook
// synchronisation (a provider over a small data set, then OutlookSyncForm: database to Outlook, again
// after a change, then Outlook to database), exports of a grid with ExcelExporter (Excel and CSV, with
// and without the options dialog) and an extended property through PropertiesHelper on the SQL Server
// stand-in. Outlook and Excel are the stand-ins of stubs/Office: their files are OUTLOOK_STORE and
// EXCEL_STORE (set here to the work folder when not given). With --auto every window and question
// answers itself, as a user would click it; --sql <connection string> names the SQL Server stand-in.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Brividor.VelriTra.Office;
using Brividor.VelriTra.Sql;
using Outlook = Microsoft.Office.Interop.Outlook;

static class Program
{
    static bool auto;
    static string folder = Path.Combine(Path.GetTempPath(), "office-example");

    [STAThread]
    static void Main(string[] args)
    {
        auto = Array.IndexOf(args, "--auto") >= 0;
        int sql = Array.IndexOf(args, "--sql");
        // A trailing --sql with no value falls back to the default connection string.
        string connectionString = sql >= 0 && sql + 1 < args.Length ? args[sql + 1]
            : @"Data Source=127.0.0.1,2301;Initial Catalog=master;User ID=sa;Password=sa";
        Directory.CreateDirectory(folder);
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("OUTLOOK_STORE")))
            Environment.SetEnvironmentVariable("OUTLOOK_STORE", Path.Combine(folder, "outlook.xml"));
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("EXCEL_STORE")))
            Environment.SetEnvironmentVariable("EXCEL_STORE", Path.Combine(folder, "excel.xml"));
        // A fresh Outlook and no old exports each run (the save dialog would ask to overwrite).
        File.Delete(Environment.GetEnvironmentVariable("OUTLOOK_STORE"));
        foreach (string old in Directory.GetFiles(folder, "*.csv"))
            File.Delete(old);
        Console.WriteLine("Outlook store: " + Environment.GetEnvironmentVariable("OUTLOOK_STORE"));
        Console.WriteLine("Excel store: " + Environment.GetEnvironmentVariable("EXCEL_STORE"));

        // The data set, three patients and their appointments in the coming days
        var provider = new ExampleDataProvider();
        // Tomorrow at midnight. The visits fall tomorrow at 9:00 and 10:00 and the day after at
        // 11:00.
        DateTime day = DateTime.Now.Date.AddDays(1);
        var rossi = provider.AddContact("Rossi", "Mario", "333 1111111", new DateTime(1970, 3, 2), Gender.Male);
        var bianchi = provider.AddContact("Bianchi", "Anna", "333 2222222", null, Gender.Female);
        var verdi = provider.AddContact("Verdi", "Luca", "333 3333333", new DateTime(1985, 11, 20), Gender.Male);
        var first = provider.AddAppointment(day.AddHours(9), 30, "Visita di controllo", rossi.ID);
        provider.AddAppointment(day.AddHours(10), 45, "Ecografia", bianchi.ID);
        var third = provider.AddAppointment(day.AddDays(1).AddHours(11), 20, "Prelievo", verdi.ID);

        // The caller keeps the options between runs; deletions are applied without asking in --auto,
        // and the Outlook side brings in all its contacts.
        var options = new OutlookSyncOptions();
        options.ouDBContactsToSync = TriState.Yes;
        if (auto)
            options.dbOuHowDelete = options.ouDBHowDelete = TriState.Yes;

        Console.WriteLine("== 1. Sync from Doctor's Office to Outlook");
        // The options the form ends with are carried into the next sync.
        options = Sync(provider, options, false);
        PrintOutlook();

        Console.WriteLine("== 2. The data changes (a visit moved and renamed, a phone, a visit cancelled), sync again");
        // The list holds the stored rows, not copies, so these edits reach the data the next sync
        // reads.
        provider.Appointments.Find(a => a.ID == first.ID).DateTime = day.AddHours(9).AddMinutes(30);
        provider.Appointments.Find(a => a.ID == first.ID).Subject = "Visita di controllo e ECG";
        provider.Contacts.Find(c => c.ID == bianchi.ID).MobilePhone = "347 9999999";
        provider.DeleteAppointment(third.ID);
        options = Sync(provider, options, false);
        PrintOutlook();

        Console.WriteLine("== 3. A contact made in Outlook, sync from Outlook to Doctor's Office");
        var outlook = new Outlook.ApplicationClass();
        // A contact made only in Outlook, with no SabContactID, for the Outlook-to-database sync
        // to bring in.
        var made = (Outlook._ContactItem)outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts).Items.Add(Outlook.OlItemType.olContactItem);
        made.LastName = "Neri";
        made.FirstName = "Giulia";
        made.MobileTelephoneNumber = "339 4444444";
        made.Email1Address = "giulia.neri@example.org";
        made.Save();
        options = Sync(provider, options, true);
        foreach (var c in provider.Contacts)
            Console.WriteLine("Provider contact {0}: {1} {2}, {3}, {4}", c.ID, c.Surname, c.Name, c.MobilePhone, c.Email);
        PrintOutlook();

        // The grid of the patients, exported
        string[] columns = { "Cognome", "Nome", "Data di nascita", "Cellulare", "Sesso" };
        // One row per provider contact after step 3, in the provider's list order.
        object[,] grid = new object[provider.Contacts.Count, columns.Length];
        for (int r = 0; r < provider.Contacts.Count; r++)
        {
            var c = provider.Contacts[r];
            grid[r, 0] = c.Surname;
            grid[r, 1] = c.Name;
            // No birth date leaves the cell null, as for Bianchi.
            grid[r, 2] = c.BirthDate.HasValue ? c.BirthDate.Value.ToString("dd/MM/yyyy") : null;
            grid[r, 3] = c.MobilePhone;
            grid[r, 4] = c.Sex.ToString();
        }

        Console.WriteLine("== 4. Export, asked Excel or CSV: Excel");
        // The answer is registered before Export because Export blocks in its modal question. The
        // timer then fires inside that modal loop.
        Answer(IsMessageBox, f => Click(f, "Yes"));
        ExcelExporter.Export(grid);
        PrintExcel();

        Console.WriteLine("== 5. Export, asked Excel or CSV: CSV with ';'");
        string csv = Path.Combine(folder, "patients.csv");
        // Only after No does the save dialog appear, so its answer is registered from inside the
        // first one.
        Answer(IsMessageBox, f => { Click(f, "No"); Answer(IsSaveDialog, s => Save(s, csv)); });
        ExcelExporter.Export(grid, ";");
        PrintFile(csv);

        Console.WriteLine("== 6. Export with the options dialog: CSV, upper case, header, Nome then Cognome only");
        var csvOptions = new ImportExportOptions(columns.Length);
        csvOptions.Mode = ImportExportMode.CSV;
        csvOptions.ConvertToUppercase = true;
        csvOptions.Separator = ";";
        // Keeps original positions 0 and 1 and reverses them, giving Nome then Cognome.
        csvOptions.Columns = csvOptions.Columns.Where(c => c.originalPosition < 2).Reverse().ToList();
        string chosen = Path.Combine(folder, "patients-chosen.csv");
        // Clicking Export opens the save dialog, so its answer has to be waiting before the click.
        Answer(f => f is ImportExportSettingsDialog, f => { Answer(IsSaveDialog, s => Save(s, chosen)); Click(f, "Export"); });
        csvOptions = ExcelExporter.Export(grid, columns, csvOptions);
        PrintFile(chosen);

        Console.WriteLine("== 7. Export with the options dialog: Excel, header, Cognome and Cellulare");
        var excelOptions = new ImportExportOptions(columns.Length);
        // Only Cognome (0) and Cellulare (3) are exported.
        excelOptions.Columns.ForEach(c => c.useMe = c.originalPosition == 0 || c.originalPosition == 3);
        Answer(f => f is ImportExportSettingsDialog, f => Click(f, "Export"));
        ExcelExporter.Export(grid, columns, excelOptions);
        PrintExcel();

        // An extended property of the database, written and read back
        Console.WriteLine("== 8. Extended properties on the SQL Server stand-in");
        using (var connection = new SqlConnection(connectionString))
        {
            Console.WriteLine("Set Version 2.1.0.7: " + PropertiesHelper.SetDatabaseVersion(new Version(2, 1, 0, 7), connection));
            Console.WriteLine("Version read back: " + PropertiesHelper.GetDatabaseVersion(connection));
            // Setting the version again on a database that already has one.
            Console.WriteLine("Set Version 2.2.0.0 (an update): " + PropertiesHelper.SetDatabaseVersion(new Version(2, 2, 0, 0), connection));
            Console.WriteLine("Version read back: " + PropertiesHelper.GetDatabaseVersion(connection));
            Console.WriteLine("Set ExportedBy: " + PropertiesHelper.SetDatabaseProperty("ExportedBy", "OfficeExample", connection));
            Console.WriteLine("ExportedBy read back: " + PropertiesHelper.GetDatabaseProperty("ExportedBy", connection));
        }

        if (!auto)
            MessageBox.Show("The Excel windows show the exports; OK ends the example.", "OfficeExample");
    }

    /// <summary>Opens OutlookSyncForm on the provider; with --auto it clicks one direction's sync and
    /// OK on the summary (printing what it proposes), then closes.</summary>
    static OutlookSyncOptions Sync(ExampleDataProvider provider, OutlookSyncOptions options, bool fromOutlook)
    {
        using (var form = new OutlookSyncForm(provider))
        {
            form.Options = options;
            if (auto)
                form.Shown += (s, e) =>
                {
                    ((RadioButton)form.Controls.Find(fromOutlook ? "ouDoRadioButton" : "doOuRadioButton", true)[0]).Checked = true;
                    // Registered before the sync button is clicked, because the click shows the
                    // summary modally and does not return until it closes.
                    Answer(f => f is OutlookRecapDialog, f =>
                    {
                        // Takes the first ListView in the summary. Each item needs at least three
                        // columns.
                        foreach (ListViewItem item in Find<ListView>(f, l => true).Items)
                            Console.WriteLine("  proposed: {0} {1} {2}", item.Text, item.SubItems[1].Text, item.SubItems[2].Text);
                        f.DialogResult = DialogResult.OK;
                    });
                    ((Button)form.Controls.Find(fromOutlook ? "outlookToDoSyncButton" : "dbToOutlookSyncButton", true)[0]).PerformClick();
                    form.Close();
                };
            form.ShowDialog();
            // Read inside the using, before the form is disposed.
            return form.Options;
        }
    }

    static void PrintOutlook()
    {
        var session = new Outlook.ApplicationClass().Session;
        foreach (Outlook._AppointmentItem a in session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar).Items)
        {
            var links = new List<string>();
            foreach (Outlook.Link link in a.Links)
                links.Add(link.Name);
            // An item without the user property prints an empty value.
            Console.WriteLine("Outlook appointment {0:g} {1} min \"{2}\" with {3}, SabAppointmentID={4}", a.Start, a.Duration, a.Subject,
                string.Join(", ", links), a.UserProperties["SabAppointmentID"] == null ? null : a.UserProperties["SabAppointmentID"].Value);
        }
        foreach (Outlook._ContactItem c in session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts).Items)
            Console.WriteLine("Outlook contact {0} {1}, {2}, SabContactID={3}", c.LastName, c.FirstName, c.MobileTelephoneNumber,
                c.UserProperties["SabContactID"] == null ? null : c.UserProperties["SabContactID"].Value);
    }

    static void PrintExcel()
    {
        // Reads the last Worksheet in the store file. Each Cell needs a Row attribute, or the int
        // cast throws.
        var sheet = XDocument.Load(Environment.GetEnvironmentVariable("EXCEL_STORE")).Descendants("Worksheet").Last();
        foreach (var row in sheet.Elements("Cell").GroupBy(c => (int)c.Attribute("Row")))
            Console.WriteLine("Excel row {0}: {1}", row.Key, string.Join(" | ", row.Select(c => c.Attribute("Ref").Value + "=" + c.Value + (c.Attribute("Bold") != null ? " (bold)" : ""))));
    }

    static void PrintFile(string path)
    {
        Console.WriteLine(path + ":");
        foreach (string line in File.ReadAllLines(path))
            Console.WriteLine("  " + line);
    }

    // What a user does with the windows, for --auto: each answer waits for its window to show.

    static void Answer(Func<Form, bool> match, Action<Form> answer)
    {
        if (!auto)
            return;
        // A Windows Forms timer ticks on the UI thread, including inside a modal dialog's loop,
        // every 200 ms.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                // Hidden forms are skipped, so a window still being built is not answered.
                if (form.Visible && match(form))
                {
                    // Disposed before answering, so each answer runs once, even when the answer
                    // opens another modal window.
                    timer.Dispose();
                    answer(form);
                    return;
                }
            }
        };
        timer.Start();
    }

    static bool IsMessageBox(Form form)
    {
        // Matched by type name.
        return form.GetType().Name == "MessageBoxForm";
    }

    static bool IsSaveDialog(Form form)
    {
        // Matched by the save dialog's exact title.
        return form.Text == "File CSV in cui esportare";
    }

    static void Click(Form form, string text)
    {
        // The & mnemonic marker is removed, so "&Yes" matches "Yes". No match gives null and the
        // click throws.
        Find<Button>(form, b => b.Text.Replace("&", "") == text).PerformClick();
    }

    static void Save(Form dialog, string path)
    {
        // The first ComboBox of exactly that type with a DropDown style is taken as the file-name
        // box.
        Find<ComboBox>(dialog, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
        Click(dialog, "Save");
    }

    /// <summary>
    /// Depth-first. A control is tested before its children, the first match wins, and null means
    /// none.
    /// </summary>
    static T Find<T>(Control parent, Func<T, bool> match) where T : Control
    {
        foreach (Control control in parent.Controls)
        {
            if (control is T && match((T)control))
                return (T)control;
            T inner = Find(control, match);
            if (inner != null)
                return inner;
        }
        return null;
    }
}
