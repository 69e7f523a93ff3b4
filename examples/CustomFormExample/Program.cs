// The host's part for a custom visit form of 001: the suite's main program is not in this repo.
// A window with the doctor chooser, the visit list and the form; it hands the form its connections
// (DBConnectionHandler) and keeps the form's media in a folder (the media handlers).
// Usage: MONO_IOMAP=all xvfb-run -a mono CustomFormExample.exe [--server localhost\SQLEXPRESS] [--password sa]
//        [--media /tmp/customform-media] [--schema 008_DatabaseManager/src/Resources] [--auto]
// The database MedicalCabinet gets the Visits tables of two doctors (from the schema scripts) if it lacks them.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Brividor.VisitCustomFormsLibrary;

class HostWindow : Form
{
    public readonly AnamnesisForm form = new AnamnesisForm { Dock = DockStyle.Fill };
    public readonly ComboBox doctor = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
    public readonly ListBox visits = new ListBox { Dock = DockStyle.Fill };
    readonly string connectionString, mediaFolder;

    public HostWindow(string connectionString, string mediaFolder)
    {
        this.connectionString = connectionString;
        this.mediaFolder = mediaFolder;
        Text = "Visite - " + form.FormName;
        Size = new Size(900, 600);
        Button newVisit = new Button { Text = "Nuova visita", Dock = DockStyle.Bottom };
        Panel left = new Panel { Dock = DockStyle.Left, Width = 200 };
        left.Controls.AddRange(new Control[] { visits, doctor, newVisit });
        Controls.AddRange(new Control[] { form, left });
        doctor.Items.AddRange(new object[] { "Dottore 1", "Dottore 2", "Panoramica" });

        // A new connection on every call; the doctor index is not used.
        form.GiveMeAConnection += d => new SqlConnection(connectionString);
        // Null when no file exists for that visit and index.
        form.LoadMediaFromDatabaseFolder += (table, d, visit, index, ext) =>
            File.Exists(MediaPath(table, d, visit, index, ext)) ? File.ReadAllBytes(MediaPath(table, d, visit, index, ext)) : null;
        form.SaveMediaToDatabaseFolder += (data, table, d, visit, index, ext) =>
        {
            // Created first, since the folder for a table and doctor may not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(MediaPath(table, d, visit, index, ext)));
            File.WriteAllBytes(MediaPath(table, d, visit, index, ext), data);
            return true;
        };
        form.DeleteMediaFromDatabaseFolder += (table, d, visit, index, ext) =>
        {
            File.Delete(MediaPath(table, d, visit, index, ext));
            return true;
        };
        doctor.SelectedIndexChanged += (s, e) => ShowDoctor();
        // SelectedItem is null while the list is being cleared; assigning SelectedVisitID saves
        // the visit being left.
        visits.SelectedIndexChanged += (s, e) => { if (visits.SelectedItem != null) form.SelectedVisitID = ((Visit)visits.SelectedItem).ID; };
        newVisit.Click += (s, e) => NewVisit("Visita del " + DateTime.Now);
        // Setting 0 on closing saves the visit still open.
        FormClosing += (s, e) => form.SelectedVisitID = 0;
    }

    string MediaPath(string table, int doctorIndex, int visitID, int index, string extension)
    {
        // Table "T", doctor 1, visit 5, index 0, "png" gives mediaFolder/T/1/5_0.png.
        return Path.Combine(mediaFolder, table, doctorIndex.ToString(), visitID + "_" + index + "." + extension);
    }

    /// <summary>Doctor 1, 2 or 0 for the overview, as the form counts them.</summary>
    public int DoctorIndex { get { return doctor.SelectedIndex == 2 ? 0 : doctor.SelectedIndex + 1; } }

    void ShowDoctor()
    {
        form.SelectedVisitID = 0; // saves the visit being left, in the database it belongs to
        // The overview passes no connection and index 0; if the form refuses, the list keeps the
        // previous doctor's visits.
        if (!form.SetDatabase(DoctorIndex == 0 ? null : new SqlConnection(connectionString), DoctorIndex))
            return;
        visits.Items.Clear();
        // Overview IDs are d * 10000000 + ID, e.g. doctor 2's visit 7 becomes 20000007; IDs must
        // stay below 10000000 to keep doctors apart.
        foreach (int d in DoctorIndex == 0 ? new[] { 1, 2 } : new[] { DoctorIndex })
            foreach (Visit v in ReadVisits(d))
                visits.Items.Add(DoctorIndex == 0 ? new Visit(d * 10000000 + v.ID, "Dott. " + d + " - " + v.Text) : v);
    }

    List<Visit> ReadVisits(int doctorIndex)
    {
        List<Visit> list = new List<Visit>();
        using (SqlConnection c = new SqlConnection(connectionString))
        using (SqlCommand cmd = new SqlCommand("SELECT ApptID, ChartNotes FROM Visits" + Suffix(doctorIndex) + " ORDER BY ApptID", c))
        {
            c.Open();
            using (SqlDataReader r = cmd.ExecuteReader())
                while (r.Read())
                    list.Add(new Visit(r.GetInt32(0), r.IsDBNull(1) ? "" : r.GetString(1)));
        }
        return list;
    }

    /// <summary>A visit as the main program records it; the form's trigger gives it its form row.</summary>
    public int NewVisit(string notes)
    {
        int id;
        // SCOPE_IDENTITY returns the Visits identity, not one made by the form's trigger in its
        // own scope.
        using (SqlConnection c = new SqlConnection(connectionString))
        using (SqlCommand cmd = new SqlCommand("INSERT INTO Visits" + Suffix(DoctorIndex) + " (ChartNotes, HelperC) VALUES (@notes, 1); SELECT CAST(SCOPE_IDENTITY() AS int)", c))
        {
            cmd.Parameters.AddWithValue("@notes", notes);
            c.Open();
            id = (int)cmd.ExecuteScalar();
        }
        // Reloading shows the new visit and first sets SelectedVisitID to 0, saving the open one.
        ShowDoctor();
        return id;
    }

    /// <summary>
    /// Doctor 1 gives "Visits", doctor 2 gives "Visits_2".
    /// </summary>
    public static string Suffix(int doctorIndex) { return doctorIndex == 1 ? "" : "_" + doctorIndex; }

    public void Select(int visitID)
    {
        // First throws if the ID is not listed; in the overview pass the combined ID.
        visits.SelectedItem = visits.Items.Cast<Visit>().First(v => v.ID == visitID);
    }
}

class Visit
{
    public readonly int ID;
    public readonly string Text;
    public Visit(int id, string text) { ID = id; Text = text; }
    public override string ToString() { return ID + " " + Text; }
}

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string server = Arg(args, "--server", @"localhost\SQLEXPRESS"), password = Arg(args, "--password", "sa");
        string media = Arg(args, "--media", Path.Combine(Path.GetTempPath(), "customform-media"));
        string schema = Arg(args, "--schema", "008_DatabaseManager/src/Resources");
        string master = "Data Source=" + server + ";User ID=sa;Password=" + password + ";Pooling=false";
        string cs = master + ";Initial Catalog=MedicalCabinet";
        PrepareDatabase(master, cs, schema);

        HostWindow host = new HostWindow(cs, media);
        // Without --auto, picking doctor 1 on Shown triggers ShowDoctor.
        if (Array.IndexOf(args, "--auto") < 0)
        {
            host.Shown += (s, e) => host.doctor.SelectedIndex = 0;
            Application.Run(host);
            return 0;
        }
        int failures = 0;
        // Run inside Shown so the window and controls exist; an exception counts as one failure,
        // and any failure gives exit code 1.
        host.Shown += (s, e) =>
        {
            try { failures = Walkthrough.Run(host, cs); }
            catch (Exception ex) { Console.WriteLine("FAILED: " + ex); failures++; }
            host.Close();
        };
        Application.Run(host);
        Console.WriteLine(failures == 0 ? "All steps passed" : failures + " step(s) failed");
        return failures == 0 ? 0 : 1;
    }

    static string Arg(string[] args, string name, string fallback)
    {
        int i = Array.IndexOf(args, name);
        // A flag given last, with no value after it, falls back too.
        return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
    }

    /// <summary>
    /// What 008 would have made: MedicalCabinet with InstalledCustomForms and the Visits tables of
    /// doctors 1 and 2, taken from the schema scripts (split on GO lines), and two visits each.
    /// </summary>
    static void PrepareDatabase(string master, string cs, string schemaFolder)
    {
        using (SqlConnection c = new SqlConnection(master))
        {
            c.Open();
            if (new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = 'MedicalCabinet'", c).ExecuteScalar().Equals(0))
                new SqlCommand("CREATE DATABASE MedicalCabinet", c).ExecuteNonQuery();
        }
        // SqlCommand cannot run GO, so each script is split into batches on lines holding only GO.
        string[] first = Regex.Split(File.ReadAllText(Path.Combine(schemaFolder, "DatabaseCreation.sql")), @"^\s*GO\s*$", RegexOptions.Multiline);
        // The placeholder becomes "_2", giving doctor 2's object names.
        string[] second = Regex.Split(File.ReadAllText(Path.Combine(schemaFolder, "SecondDoctor.sql")).Replace("°SecondaryObject°", "_2"), @"^\s*GO\s*$", RegexOptions.Multiline);
        using (SqlConnection c = new SqlConnection(cs))
        {
            c.Open();
            foreach (string table in new[] { "InstalledCustomForms", "Visits", "Visits_2" })
            {
                SqlCommand exists = new SqlCommand("SELECT COUNT(*) FROM sys.objects WHERE name = @name AND type_desc = 'USER_TABLE'", c);
                exists.Parameters.AddWithValue("@name", table);
                // Tables already present are skipped, so reruns keep their data and get no extra
                // seed visits.
                if (!exists.ExecuteScalar().Equals(0))
                    continue;
                string create = first.Concat(second).First(b => b.Contains("CREATE TABLE [dbo].[" + table + "]"));
                // The batch is cut to start at CREATE TABLE; First above throws if no batch
                // creates the table.
                new SqlCommand(create.Substring(create.IndexOf("CREATE TABLE")), c).ExecuteNonQuery();
                if (table.StartsWith("Visits"))
                    for (int i = 1; i <= 2; i++)
                    {
                        SqlCommand insert = new SqlCommand("INSERT INTO " + table + " (ChartNotes, HelperC) VALUES (@notes, @patient)", c);
                        insert.Parameters.AddWithValue("@notes", "Visita " + i);
                        insert.Parameters.AddWithValue("@patient", i);
                        insert.ExecuteNonQuery();
                    }
                Console.WriteLine("Created " + table);
            }
        }
    }
}
