using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Linq;
using System.Data.SqlClient;
using Brividor.VisitCustomFormsLibrary;
using Xunit;

namespace DoctorsOffice.Tests.CustomForms
{
    [Collection("UI")]
    public class CustomFormTests : IClassFixture<CustomFormFixture>
    {
        readonly CustomFormFixture db;
        public CustomFormTests(CustomFormFixture db) { this.db = db; }

        TestForm Open(string table, int doctorIndex)
        {
            TestForm form = db.NewForm(table);
            Assert.True(form.SetDatabase(new SqlConnection(db.ConnectionString), doctorIndex));
            return form;
        }

        // The first use on a doctor's database creates the table, its version and its triggers on that
        // doctor's Visits, which give each new visit its row and take it away with the visit
        [Fact]
        public void CreatesTableVersionAndTriggers()
        {
            TestForm form = Open("TCreate", 2);
            Assert.Equal(1, db.Scalar("SELECT COUNT(*) FROM sys.objects WHERE name = 'TCreate_2' AND type_desc = 'USER_TABLE'"));
            Assert.Equal(new Version(1, 1, 0, 0), form.CustomFormDB.GetTableVersion());
            Assert.Equal("1.0.0.0", db.Scalar("SELECT Version FROM InstalledCustomForms WHERE TableName = 'TCreate_2'"));
            Assert.Equal(2, db.Scalar("SELECT COUNT(*) FROM sys.triggers WHERE name IN ('TCreateTriggerInsert_2', 'TCreateTriggerDelete_2')"));
            int visit = db.NewVisit(2);
            Assert.Equal(1, db.Scalar("SELECT COUNT(*) FROM TCreate_2 WHERE VisitID = @p0", visit));
            db.Scalar("DELETE FROM Visits_2 WHERE ApptID = @p0", visit);
            Assert.Equal(0, db.Scalar("SELECT COUNT(*) FROM TCreate_2 WHERE VisitID = @p0", visit));
        }

        // An older table is brought to the form's version by its update command
        [Fact]
        public void UpgradesAnOlderTable()
        {
            TestForm old = db.NewForm("TUpgrade");
            old.Version = new Version(1, 0, 0, 0);
            old.SetDatabase(new SqlConnection(db.ConnectionString), 1);
            TestForm form = Open("TUpgrade", 1);
            Assert.Equal(new Version(1, 1, 0, 0), form.CustomFormDB.GetTableVersion());
            Assert.Equal(1, db.Scalar("SELECT COUNT(*) FROM sys.columns WHERE object_id = OBJECT_ID('TUpgrade_1') AND name = 'Extra'"));
        }

        // A table without a readable version counts as older and is brought to the form's version
        [Fact]
        public void UpgradesATableWithoutVersion()
        {
            Open("TNoVersion", 1);
            db.Scalar("EXEC sp_dropextendedproperty 'Version', 'schema', 'dbo', 'table', 'TNoVersion_1'");
            TestForm form = Open("TNoVersion", 1);
            Assert.Equal(new Version(1, 1, 0, 0), form.CustomFormDB.GetTableVersion());
            Assert.Equal(1, db.Scalar("SELECT COUNT(*) FROM sys.columns WHERE object_id = OBJECT_ID('TNoVersion_1') AND name = 'Extra'"));
        }

        // Fields typed into the form are saved when another visit is selected and come back when it is selected again
        [Fact]
        public void FieldsAreSavedOnLeavingAVisit()
        {
            TestForm form = Open("TSave", 1);
            int a = db.NewVisit(1), b = db.NewVisit(1);
            form.SelectedVisitID = a;
            form.Type("Tosse secca", true, 10, 72.5m, 1, "Pollini");
            form.SelectedVisitID = b;
            Assert.Equal("Tosse secca", db.Scalar("SELECT Notes FROM TSave_1 WHERE VisitID = @p0", a));
            Assert.Equal("|False|0|0|-1|", form.Shown);
            form.ClearDataTableCache();
            form.SelectedVisitID = a;
            Assert.Equal("Tosse secca|True|10|72.5|1|Pollini", form.Shown);
        }

        // A search on each kind of field finds the right visits; IS NULL also matches an empty text
        [Fact]
        public void SearchesEachKindOfField()
        {
            TestForm form = Open("TFind", 1);
            int a = db.NewVisit(1), b = db.NewVisit(1);
            form.SelectedVisitID = a;
            form.Type("Tosse secca", true, 10, 72.5m, 1, "Pollini");
            form.SelectedVisitID = b;
            form.Type("", false, 0, 81.5m, 3, "Nessuna");
            form.SelectedVisitID = a;
            string Find(int column, SearchPatternType type, object value, object value2 = null)
            {
                SearchPatternField[] fields = new SearchPatternField[7];
                fields[column] = new SearchPatternField { searchByThisField = true, type = type, operator1 = value, operator2 = value2 };
                object[][] rows = form.FindVisits(fields);
                return rows == null ? "error" : string.Join(" ", rows.Select(r => (int)r[0] == a ? "a" : (int)r[0] == b ? "b" : null).Where(id => id != null));
            }
            Assert.Equal("a", Find(1, SearchPatternType.StringContent, "secca"));
            Assert.Equal("b", Find(1, SearchPatternType.StringEmptyOrNull, null));
            Assert.Equal("a", Find(2, SearchPatternType.Bool, true));
            Assert.Equal("a", Find(3, SearchPatternType.NumberMoreOrEqualThan, 10));
            Assert.Equal("a", Find(3, SearchPatternType.NumberBetweenOrEqual, 8, 12));
            Assert.Equal("a", Find(3, SearchPatternType.NumberBetween, 9, 11));
            Assert.Equal("b", Find(4, SearchPatternType.NumberMoreThan, 80));
            Assert.Equal("b", Find(5, SearchPatternType.NumberEquals, 3));
            Assert.Equal("a", Find(6, SearchPatternType.StringBegins, "Poll"));
        }

        // An "is null" search on a date column also matches the empty date, as SQL Server reads '';
        // dates are searched as dates, whatever the order of day and month in the client's culture
        [Fact]
        public void SearchesDates()
        {
            TestForm form = Open("TFindDate", 1);
            db.Scalar("ALTER TABLE TFindDate_1 ADD LastCheck datetime NULL");
            int a = db.NewVisit(1), b = db.NewVisit(1);
            db.Scalar("UPDATE TFindDate_1 SET LastCheck = '2026-12-01' WHERE VisitID = @p0", a);
            form.SelectedVisitID = a;
            SearchPatternField[] fields = new SearchPatternField[8];
            fields[7] = new SearchPatternField { searchByThisField = true, type = SearchPatternType.IsNull };
            object[][] rows = form.FindVisits(fields);
            Assert.NotNull(rows);
            Assert.Equal(new[] { b }, rows.Select(r => (int)r[0]).Where(id => id == a || id == b));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            try
            {
                fields[7] = new SearchPatternField { searchByThisField = true, type = SearchPatternType.DateTimeEquals, operator1 = new DateTime(2026, 12, 1, 9, 30, 0) };
                Assert.Equal(new[] { a }, form.FindVisits(fields).Select(r => (int)r[0]).Where(id => id == a || id == b));
                fields[7] = new SearchPatternField { searchByThisField = true, type = SearchPatternType.DateTimeBetween, operator1 = new DateTime(2026, 11, 30), operator2 = new DateTime(2026, 12, 2) };
                Assert.Equal(new[] { a }, form.FindVisits(fields).Select(r => (int)r[0]).Where(id => id == a || id == b));
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        // The overview reads each doctor's rows through the combined ids and saves nothing
        [Fact]
        public void OverviewShowsBothDoctorsRows()
        {
            TestForm form = Open("TOverview", 1);
            int a = db.NewVisit(1);
            form.SelectedVisitID = a;
            form.Type("Dottore uno", false, 1, 1m, 0, "");
            form.SaveSelectedVisit();
            form.SetDatabase(new SqlConnection(db.ConnectionString), 2);
            int b = db.NewVisit(2);
            form.SelectedVisitID = b;
            form.Type("Dottore due", false, 2, 2m, 0, "");
            form.SaveSelectedVisit();
            form.SetDatabase(0);
            form.SelectedVisitID = 10000000 + a;
            Assert.Equal("Dottore uno", form.notes.Text);
            form.SelectedVisitID = 20000000 + b;
            Assert.Equal("Dottore due", form.notes.Text);
            Assert.False(form.SaveSelectedVisit());
            Assert.False(form.SaveImage(new Bitmap(4, 4), 0));
        }

        // An image saved through the host's media handlers loads back
        [Fact]
        public void ImageGoesThroughTheMediaHandlers()
        {
            TestForm form = Open("TMedia", 2);
            form.SelectedVisitID = db.NewVisit(2);
            Bitmap image = new Bitmap(8, 6);
            image.SetPixel(3, 2, Color.Red);
            Assert.True(form.SaveImage(image, 1));
            Bitmap back = (Bitmap)form.LoadImage(1, "png");
            Assert.Equal(new Size(8, 6), back.Size);
            Assert.Equal(Color.Red.ToArgb(), back.GetPixel(3, 2).ToArgb());
            Assert.Null(form.LoadImage(2, "png"));
        }

        // The trial counts the form's rows (50 allowed) and no key means unregistered; a visit
        // never loaded is not saved, and a missing one is not made up when creating is not asked
        [Fact]
        public void TrialAndUnloadedVisits()
        {
            TestForm form = Open("TTrial", 1);
            Assert.Equal(50, form.TrialVisitsLeft);
            db.NewVisit(1);
            Assert.Equal(49, form.TrialVisitsLeft);
            Assert.False(form.Registered);
            Assert.False(form.CustomFormDB.SaveVisitFields(999999, new object[] { 999999, "x", null, null, null, null, null }));
            Assert.Null(form.CustomFormDB.LoadVisitFields(999999, true, false));
        }
    }
}
