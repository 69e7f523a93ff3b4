/*
 * Checks the bills report: per-bill totals and the referral breakdown over a range, an empty range
 * handled without message boxes, and the toolbar's minimum and maximum total filter.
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
        public void Bills_TotalsByBillAndReferralForTheRangeAndEmptyRange()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "billsButton");
            string report = null;
            // MessageBoxes records any box the refresh shows, so an empty list means no error was
            // reported.
            Assert.Empty(StatisticsFixture.MessageBoxes(() => report = db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 11, 30))));
            var bills = StatisticsFixture.Table(report, "table1");
            // The header, five bills and the totals row make seven rows.
            Assert.Equal(7, bills.Count);
            Assert.Equal(new[] { "Total", "", "5", "", "492.00" }, bills.Last());
            Assert.Equal("-20.00", bills[5][4]);
            var referrals = StatisticsFixture.Table(report, "table3");
            // Shares are taken over the two referrers' 532.00: 100 / 532 gives 18.8 % and 432 /
            // 532 gives 81.2 %.
            Assert.Equal(new[] { "Passaparola", "2", "100.00", "18.8 %" }, referrals[1]);
            Assert.Equal(new[] { "Sito web", "3", "432.00", "81.2 %" }, referrals[2]);

            Assert.Empty(StatisticsFixture.MessageBoxes(() => report = db.Refresh(dialog, new DateTime(2025, 1, 1), new DateTime(2025, 1, 31))));
            // An empty range still writes the table marker, with a count of zero.
            Assert.Contains("[table1: 0 rows of MedicalCabinetDataSet_Bills]", report);
            form.Close();
        }

        [Fact]
        public void Bills_MinimumAndMaximumTotalLimitTheBills()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "billsButton");
            var toolbar = StatisticsFixture.Field<Brividor.DoctorsOffice.StatisticsAndReports.ReportToolbar>(dialog, "reportToolbar1");
            toolbar.MinTotal = 100;
            toolbar.MaxTotal = 160;
            var bills = StatisticsFixture.Table(db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 11, 30)), "table1");
            // Only bills 1 and 3 have totals within 100 to 160; the totals row stays.
            Assert.Equal(new[] { "1", "3", "Total" }, bills.Skip(1).Select(r => r[0]));
            form.Close();
        }
    }
}
