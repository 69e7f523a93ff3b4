/*
 * Builds a test database and a sample custom form for the custom-form tests. The fixture creates
 * MedicalCabinet on the base fixture's server, then runs only the CREATE TABLE batches for
 * InstalledCustomForms, Visits and Visits_2, cut from the database manager's scripts in the source
 * tree. NewVisit adds visit rows. NewForm wires a TestForm to a new SqlConnection per request and
 * to media files in a folder. TestForm maps six panel controls to its own table's columns and
 * round-trips them through the base control's field helpers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Brividor.VisitCustomFormsLibrary;

namespace DoctorsOffice.Tests.CustomForms
{
    // The SQL Server stand-in with MedicalCabinet holding InstalledCustomForms and the Visits tables
    // of doctors 1 and 2, as 008's schema scripts create them
    public class CustomFormFixture : DoctorsOffice.Tests.SqlServer.StandInFixture
    {
        public readonly string ConnectionString, MediaFolder;

        public CustomFormFixture()
        {
            MediaFolder = Directory.CreateDirectory(Path.Combine(Data, "media")).FullName;
            ConnectionString = Cs("MedicalCabinet");
            Exec("master", "CREATE DATABASE MedicalCabinet");
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until it reaches the one holding
            // DoctorsOffice.sln, so the scripts are read from the source tree.
            while (!File.Exists(Path.Combine(root, "DoctorsOffice.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            string scripts = Path.Combine(root, "008_DatabaseManager", "src", "Resources");
            // Both scripts are joined into one text with a GO between them. Replacing
            // °SecondaryObject° with _2 gives the second doctor's objects their _2 names, such as
            // Visits_2. The split then breaks the text at each line holding only GO.
            IEnumerable<string> batches = Regex.Split(File.ReadAllText(Path.Combine(scripts, "DatabaseCreation.sql"))
                + "\nGO\n" + File.ReadAllText(Path.Combine(scripts, "SecondDoctor.sql")).Replace("°SecondaryObject°", "_2"), @"^\s*GO\s*$", RegexOptions.Multiline);
            foreach (string table in new[] { "InstalledCustomForms", "Visits", "Visits_2" })
            {
                // First throws if no batch creates the table. Substring drops whatever precedes
                // CREATE TABLE in that batch, so nothing before it runs.
                string create = batches.First(b => b.Contains("CREATE TABLE [dbo].[" + table + "]"));
                Exec("MedicalCabinet", create.Substring(create.IndexOf("CREATE TABLE")));
            }
        }

        public object Scalar(string sql, params object[] values) { return Exec("MedicalCabinet", sql, values); }

        // A visit recorded by the main program; returns its ApptID
        public int NewVisit(int doctorIndex)
        {
            // Doctor 1 writes to Visits and doctor N to Visits_N; for example, 2 gives Visits_2.
            // The new identity is cast to int in SQL so that the object Scalar returns unboxes as
            // int.
            return (int)Scalar("INSERT INTO Visits" + (doctorIndex == 1 ? "" : "_" + doctorIndex) + " (ChartNotes, HelperC) VALUES (@p0, 1); SELECT CAST(SCOPE_IDENTITY() AS int)", "visita");
        }

        // A form as the host sets it up: its connections and the media handlers over a folder
        public TestForm NewForm(string table)
        {
            TestForm form = new TestForm(table);
            form.GiveMeAConnection += d => new SqlConnection(ConnectionString);
            // A file's name is the five handler arguments joined by underscores, with the last as
            // its extension: ("Test", 1, 5, 2, "jpg") gives Test_1_5_2.jpg in MediaFolder.
            Func<string, int, int, int, string, string> path = (t, d, v, i, e) => Path.Combine(MediaFolder, t + "_" + d + "_" + v + "_" + i + "." + e);
            // A missing file loads as null, while saving overwrites any existing file and always
            // reports success.
            form.LoadMediaFromDatabaseFolder += (t, d, v, i, e) => File.Exists(path(t, d, v, i, e)) ? File.ReadAllBytes(path(t, d, v, i, e)) : null;
            form.SaveMediaToDatabaseFolder += (data, t, d, v, i, e) => { File.WriteAllBytes(path(t, d, v, i, e), data); return true; };
            return form;
        }
    }

    // A custom form: Notes (text), Smoker (bool), Cigarettes (int), Weight (float), GroupIndex (index), Allergy (text)
    public class TestForm : VisitCustomFormBaseControl
    {
        public readonly Panel panel = new Panel();
        public readonly TextBox notes = new TextBox();
        public readonly CheckBox smoker = new CheckBox();
        public readonly NumericUpDown count = new NumericUpDown();
        public readonly NumericUpDown weight = new NumericUpDown { DecimalPlaces = 1, Maximum = 300 };
        public readonly ComboBox group = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public readonly ComboBox allergy = new ComboBox();
        readonly string table;
        public Version Version = new Version(1, 1, 0, 0);

        public TestForm(string table)
        {
            this.table = table;
            // With DropDownList, only these four items can be chosen, so GroupIndex is stored as 0
            // to 3 in this order.
            group.Items.AddRange(new object[] { "0", "A", "B", "AB" });
            panel.Controls.AddRange(new Control[] { notes, smoker, count, weight, group, allergy });
            Controls.Add(panel);
        }

        public override string FormName { get { return "Test " + table; } }
        public override string BaseTableName { get { return table; } }
        public override Version TableVersion { get { return Version; } }
        public override Version FormVersion { get { return new Version(1, 0, 0, 0); } }
        public override string BaseCreateCommand { get { return "CREATE TABLE " + table + " (VisitID int NOT NULL PRIMARY KEY, Notes nvarchar(200) NULL, Smoker bit NULL, Cigarettes int NULL, Weight real NULL, GroupIndex int NULL, Allergy nvarchar(100) NULL)"; } }
        /// <summary>
        /// The update ignores currentVersion and always adds the Extra column.
        /// </summary>
        public override string GetBaseUpdateCommand(Version currentVersion) { return "ALTER TABLE " + table + " ADD Extra int NULL"; }
        public override bool SetSelectedVisit(int visitID)
        {
            // Filling starts at field 1, in step with SaveSelectedVisit, which puts
            // SelectedVisitID first in the list it saves.
            int i = 1;
            InterfaceHelpers.SetPanelControlsFields(panel, GetSelectedVisitFields(), ref i);
            return true;
        }
        public override bool SaveSelectedVisit()
        {
            List<object> fields = new List<object> { SelectedVisitID };
            InterfaceHelpers.GetPanelControlsFields(panel, fields);
            return SaveSelectedVisitFields(fields.ToArray());
        }
        public void Type(string n, bool s, int c, decimal w, int g, string a) { notes.Text = n; smoker.Checked = s; count.Value = c; weight.Value = w; group.SelectedIndex = g; allergy.Text = a; }
        /// <summary>
        /// Joins the six control values with |, so a test can compare what the form shows after a
        /// reload with what was typed.
        /// </summary>
        public string Shown { get { return string.Join("|", notes.Text, smoker.Checked, count.Value, weight.Value, group.SelectedIndex, allergy.Text); } }
        public int TrialVisitsLeft { get { return NumberOfTrialVisitsLeft; } }
        public bool Registered { get { return IsLicenseRegistered(); } }
    }
}
