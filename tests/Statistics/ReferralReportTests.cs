/*
 * Checks the referrals report: new patients per referrer and per day with totals, the minimum
 * referred value written into the report, an empty range, and that two refreshes work when the
 * connection pool holds one connection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DoctorsOffice.Tests.Statistics
{
    public partial class StatisticsTests
    {
        [Fact]
        public void Referrals_NewPatientsByReferrerAndDayAndEmptyRange()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "referralsButton");
            string report = null;
            Assert.Empty(StatisticsFixture.MessageBoxes(() => report = db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 12, 1))));
            var top = StatisticsFixture.Table(report, "table1");
            // Three rows below a referrer's row is that referrer's total row.
            Assert.Equal(new[] { "Totale", "2", "" }, top[top.FindIndex(r => r[0] == "Sito web") + 3]);
            Assert.Equal("3", top.Last()[1]);
            var byDay = StatisticsFixture.Table(report, "table2");
            Assert.Equal("3", byDay.Last()[2]);
            Assert.Contains(byDay, r => r[0] == "10/20/2026" && r[1] == "Passaparola" && r[2] == "1");
            // The report text shows the MinimumReferred value; with data it is 1.
            Assert.Contains("MinimumReferred = 1", report);

            Assert.Empty(StatisticsFixture.MessageBoxes(() => report = db.Refresh(dialog, new DateTime(2025, 1, 1), new DateTime(2025, 2, 1))));
            Assert.Contains("[table1: 0 rows of DataSet1]", report);
            // With no rows the value reads int.MaxValue.
            Assert.Contains("MinimumReferred = " + int.MaxValue, report);
            form.Close();
        }

        [Fact]
        public void Referrals_RefreshGivesBackItsConnections()
        {
            // A pool of one connection: a refresh that kept one open could not run its next query.
            string config = Path.Combine(db.InstallFolder, "DoctorsOffice.exe.config");
            string original = File.ReadAllText(config);
            // Replace needs the config to contain ';Initial Catalog'; the added options go in
            // front of it, and Connect Timeout=3 makes a blocked connection fail within seconds
            // instead of waiting.
            File.WriteAllText(config, original.Replace(";Initial Catalog", ";Max Pool Size=1;Connect Timeout=3;Initial Catalog"));
            try
            {
                var form = db.Login("drrossi", "doc1");
                Form dialog = db.Open(form, "referralsButton");
                // The second refresh can open a connection only if the first gave back the single
                // pooled one.
                for (int i = 0; i < 2; i++)
                    Assert.Equal("3", StatisticsFixture.Table(db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 12, 1)), "table1").Last()[1]);
                form.Close();
            }
            finally { File.WriteAllText(config, original); }
        }
    }
}
