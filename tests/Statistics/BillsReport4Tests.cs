/*
 * Checks the fourth bills report: the bills of a range including both end days, with a price list
 * and a payment method column, and the totals row. It also checks that a secretary starts on the
 * all-doctors choice, and that the group-by-day layout works under an Italian culture.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brividor.DoctorsOffice.StatisticsAndReports;
using Xunit;

namespace DoctorsOffice.Tests.Statistics
{
    public partial class StatisticsTests
    {
        [Fact]
        public void Bills4_IncludesBothEndDaysWithPriceListsAdvanceAndBalance()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "bills4Button");
            string report = db.Refresh(dialog, new DateTime(2026, 10, 6), new DateTime(2026, 11, 16));
            var bills = StatisticsFixture.Table(report, "table1");
            // Row 0 is the column header, so rows 1 to 4 are the first four bills, numbered 1 to 4
            // in column 0.
            Assert.Equal(new[] { "1", "2", "3", "4" }, bills.Skip(1).Take(4).Select(r => r[0]));
            Assert.Equal("Convenzione Alfa", bills[1][4]);
            Assert.Equal("Bancomat", bills[2][3]);
            // In the totals row the last figure is the one before it minus the middle one: 512.00
            // less 30.00 gives 482.00.
            Assert.Equal(new[] { "Total", "", "4", "", "", "512.00", "30.00", "482.00" }, bills.Last());
            form.Close();
        }

        [Fact]
        public void Bills4_SecretaryStartsOnAllDoctors()
        {
            var form = db.Login("segreteria2", "seg2");
            ComboBox doctors = StatisticsFixture.Field<ComboBox>(db.Open(form, "bills4Button"), "comboBox1");
            // The all-doctors entry is compared by reference, so the combo must hold that very
            // object; the doctors follow it from index 1.
            Assert.Same(Doctor.AllDoctors, doctors.SelectedItem);
            Assert.Equal(new[] { "Bianchi Laura, Dott.ssa", "Rossi Mario, Dott." }, doctors.Items.Cast<object>().Skip(1).Select(d => d.ToString()));
            form.Close();
        }

        [Fact]
        public void Bills4_GroupByDayOptionGroupsBillsByDate()
        {
            // The culture is set after this call because Login resets it to the invariant one.
            var form = db.Login("drrossi", "doc1");
            // In Italian the report is not localized first: the day layout rewrites the embedded
            // report, which a localized one no longer names.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("it-IT");
            // Options is a private static field of the form, shared by every later test in the
            // process, so the flag is reset in finally whatever the asserts do.
            Options options = (Options)typeof(StatisticsAndReportsForm).GetField("options", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            options.Billing2Settings.groupByDay = true;
            try
            {
                Form dialog = db.Open(form, "bills4Button");
                string report = db.Refresh(dialog, new DateTime(2026, 11, 1), new DateTime(2026, 11, 30));
                // The day layout sets a table font size of 7, which shows in the report text.
                Assert.Contains("TableContentFontSize = 7", report);
                // With the column header as row 0, three days of three rows and the grand total
                // give 1 + 9 + 1 = 11 rows.
                var rows = StatisticsFixture.Table(report, "table1");
                // Day header, bill, day total, for each of the three days, then the grand total.
                Assert.Equal(11, rows.Count);
                // Row 1 is the first day header, holding the day as a date-time with a zero time.
                Assert.Equal("04/11/2026 00:00:00", rows[1][0]);
                // Row 3 closes the first day; the Italian culture writes a decimal comma.
                Assert.Equal("150,00", rows[3][5]);
            }
            finally { options.Billing2Settings.groupByDay = false; }
            form.Close();
        }
    }
}
