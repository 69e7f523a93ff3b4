// The --auto run: what a user does in the host window, step by step, with what each step should give.
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brividor.VisitCustomFormsLibrary;

static class Walkthrough
{
    /// <summary>
    /// Accumulated across Run, which is meant to be called once.
    /// </summary>
    static int failures;
    static string cs;

    static void Check(string what, bool ok)
    {
        Console.WriteLine((ok ? "  ok      " : "  FAILED  ") + what);
        if (!ok) failures++;
    }

    static object Scalar(string sql, params object[] values)
    {
        using (SqlConnection c = new SqlConnection(cs))
        using (SqlCommand cmd = new SqlCommand(sql, c))
        {
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            c.Open();
            return cmd.ExecuteScalar();
        }
    }

    public static int Run(HostWindow host, string connectionString)
    {
        cs = connectionString;
        AnamnesisForm f = host.form;
        // Indexed by doctor number 1 or 2; slot 0 is unused.
        int[] first = new int[3];
        foreach (int d in new[] { 1, 2 })
        {
            Console.WriteLine("Doctor " + d + ": the form's table, triggers and version");
            // Selecting a doctor runs ShowDoctor, which hands the form that doctor's database.
            host.doctor.SelectedIndex = d - 1;
            string table = "EsempioAnamnesi_" + d;
            Check(table + " exists", Scalar("SELECT COUNT(*) FROM sys.objects WHERE name = @p0 AND type_desc = 'USER_TABLE'", table).Equals(1));
            Check("triggers on Visits" + HostWindow.Suffix(d), Scalar("SELECT COUNT(*) FROM sys.triggers WHERE name IN (@p0, @p1)",
                "EsempioAnamnesiTriggerInsert" + HostWindow.Suffix(d), "EsempioAnamnesiTriggerDelete" + HostWindow.Suffix(d)).Equals(2));
            Version v = f.CustomFormDB.GetTableVersion();
            Check("table version " + v, v == f.TableVersion);
            Check("listed in InstalledCustomForms", Scalar("SELECT COUNT(*) FROM InstalledCustomForms WHERE TableName = @p0", table).Equals(1));
            // Read before NewVisit, which reloads the list.
            first[d] = ((Visit)host.visits.Items[0]).ID;
            int newVisit = host.NewVisit("Visita nuova");
            Check("new visit " + newVisit + " got its row through the trigger", Scalar("SELECT COUNT(*) FROM " + table + " WHERE VisitID = @p0", newVisit).Equals(1));
        }

        Console.WriteLine("Doctor 1: fields typed into two visits are saved on leaving and come back");
        host.doctor.SelectedIndex = 0;
        int a = ((Visit)host.visits.Items[0]).ID, b = ((Visit)host.visits.Items[1]).ID;
        host.Select(a);
        // Blood 1 is "A", condition 0 is "Diabete", activity 2 is "Sportiva".
        Type(f, "Tosse secca", true, 10, 72.5m, 1, "Pollini", new DateTime(2026, 3, 15), 0, 2);
        f.DrawOnSketch();
        // Leaving visit a is what saves it, so the check comes after this.
        host.Select(b);
        Check("visit " + a + " saved: " + Scalar("SELECT Notes FROM EsempioAnamnesi_1 WHERE VisitID = @p0", a), "Tosse secca".Equals(Scalar("SELECT Notes FROM EsempioAnamnesi_1 WHERE VisitID = @p0", a)));
        // A null check date leaves LastCheck unchecked, shown as "-".
        Type(f, "Controllo pressione", false, 0, 81.5m, 3, "Nessuna", null, 1, 0);
        host.Select(a);
        // The expected text assumes a culture that writes 72.5 with a dot.
        Check("visit " + a + " back: " + string.Join(", ", Shown(f)), string.Join(", ", Shown(f)) == "Tosse secca, True, 10, 72.5, A, Pollini, 3/15/2026, Diabete, Sportiva");
        Check("its sketch loaded back through the media handlers", f.sketch.Image != null && ((Bitmap)f.sketch.Image).GetPixel(32, 24).ToArgb() == Color.Red.ToArgb());
        host.Select(b);
        Check("visit " + b + " back: " + string.Join(", ", Shown(f)), string.Join(", ", Shown(f)) == "Controllo pressione, False, 0, 81.5, AB, Nessuna, -, Ipertensione, Sedentaria");

        Console.WriteLine("Doctor 1: a search on each kind of field");
        Find(f, "Notes contains 'secca'", 1, SearchPatternType.StringContent, "secca", a);
        Find(f, "Smoker is true", 2, SearchPatternType.Bool, true, a);
        Find(f, "Cigarettes > 5", 3, SearchPatternType.NumberMoreThan, 5, a);
        Find(f, "Cigarettes from 8 to 12", 3, SearchPatternType.NumberBetweenOrEqual, 8, a, 12);
        Find(f, "Weight > 80", 4, SearchPatternType.NumberMoreThan, 80, b);
        Find(f, "BloodGroup = AB", 5, SearchPatternType.NumberEquals, 3, b);
        Find(f, "Allergy begins with 'Poll'", 6, SearchPatternType.StringBegins, "Poll", a);
        Find(f, "LastCheck after 1/1/2026", 7, SearchPatternType.DateTimeAfter, new DateTime(2026, 1, 1), a);
        Find(f, "LastCheck in March 2026", 7, SearchPatternType.DateTimeBetween, new DateTime(2026, 3, 1), a, new DateTime(2026, 3, 31));
        Find(f, "Hypertension is true", 9, SearchPatternType.Bool, true, b);
        Find(f, "Activity = Sedentaria", 10, SearchPatternType.NumberEquals, 0, b);

        Console.WriteLine("Doctor 2: a visit of its own");
        host.doctor.SelectedIndex = 1;
        host.Select(first[2]);
        Type(f, "Emicrania", false, 0, 60m, 2, "Penicillina", new DateTime(2026, 2, 1), 1, 1);
        host.Select(((Visit)host.visits.Items[1]).ID);

        Console.WriteLine("Overview: both doctors' rows");
        host.doctor.SelectedIndex = 2;
        foreach (Visit v in host.visits.Items.Cast<Visit>().ToArray())
        {
            host.Select(v.ID);
            Console.WriteLine("    " + v + ": " + string.Join(", ", Shown(f)));
        }
        // Overview ID of doctor 1's visit a.
        host.Select(10000000 + a);
        Check("doctor 1 visit " + a + " in the overview", f.notes.Text == "Tosse secca");
        host.Select(20000000 + first[2]);
        Check("doctor 2 visit " + first[2] + " in the overview", f.notes.Text == "Emicrania");
        return failures;
    }

    static void Type(AnamnesisForm f, string notes, bool smoker, int cigarettes, decimal weight, int blood, string allergy, DateTime? check, int condition, int activity)
    {
        f.notes.Text = notes;
        f.smoker.Checked = smoker;
        f.cigarettes.Value = cigarettes;
        f.weight.Value = weight;
        f.bloodGroup.SelectedIndex = blood;
        f.allergy.Text = allergy;
        // MinDate stands in when unchecked, so Value is set before Checked.
        f.lastCheck.Value = check ?? f.lastCheck.MinDate;
        f.lastCheck.Checked = check.HasValue;
        for (int i = 0; i < f.conditions.Items.Count; i++)
            f.conditions.SetItemChecked(i, i == condition);
        f.activity[activity].Checked = true;
    }

    static string[] Shown(AnamnesisForm f)
    {
        return new[] { f.notes.Text, f.smoker.Checked.ToString(), f.cigarettes.Value.ToString(), f.weight.Value.ToString(), f.bloodGroup.Text, f.allergy.Text,
            f.lastCheck.Checked ? f.lastCheck.Value.ToString("M/d/yyyy") : "-", string.Join("+", f.conditions.CheckedItems.Cast<object>()),
            string.Join("+", f.activity.Where(r => r.Checked).Select(r => r.Text)) };
    }

    static void Find(AnamnesisForm f, string what, int column, SearchPatternType type, object value, int expected, object value2 = null)
    {
        // One slot per table column, VisitID at 0, so Notes is 1 and Activity is 10; unset slots
        // stay null.
        SearchPatternField[] fields = new SearchPatternField[11];
        fields[column] = new SearchPatternField { searchByThisField = true, type = type, operator1 = value, operator2 = value2 };
        object[][] rows = f.FindVisits(fields);
        // Column 0 of each row is the VisitID; the check passes only when exactly the expected
        // visit is found.
        string found = rows == null ? "error" : string.Join(" ", rows.Select(r => r[0]));
        Check(what + ": visits " + found, found == expected.ToString());
    }
}
