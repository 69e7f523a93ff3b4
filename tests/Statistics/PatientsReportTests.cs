/*
 * Checks the patients report: all patients in name order with a totals row, then only those the
 * two check boxes leave, as counted in the totals.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DoctorsOffice.Tests.Statistics
{
    public partial class StatisticsTests
    {
        [Fact]
        public void Patients_ListsAllOrOnlyThoseWithKnownBirth()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "patientsButton");
            var rows = StatisticsFixture.Table(db.Refresh(dialog, DateTime.Today, DateTime.Today), "table1");
            Assert.Equal(new[] { "Assicurazioni", "Blu", "Gialli", "Neri", "Verdi", "Total" }, rows.Skip(1).Select(r => r[0]));
            // Column 6 of a patient row carries the referrer.
            Assert.Equal("Sito web", rows[5][6]);

            StatisticsFixture.Field<CheckBox>(dialog, "checkBox2").Checked = true;
            StatisticsFixture.Field<CheckBox>(dialog, "checkBox3").Checked = true;
            rows = StatisticsFixture.Table(db.Refresh(dialog, DateTime.Today, DateTime.Today), "table1");
            Assert.Equal(new[] { "Gialli", "Neri", "Verdi", "Total" }, rows.Skip(1).Select(r => r[0]));
            // Column 1 of the totals row counts the three remaining patients.
            Assert.Equal("3", rows.Last()[1]);
            form.Close();
        }
    }
}
