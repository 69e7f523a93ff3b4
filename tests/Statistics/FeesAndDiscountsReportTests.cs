/*
 * Checks the fees and discounts report: fees and fee VAT per doctor, that unticking a doctor drops
 * that doctor's rows, and fee VAT worked out on a price list fee.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Brividor.DoctorsOffice.StatisticsAndReports;
using Xunit;

namespace DoctorsOffice.Tests.Statistics
{
    public partial class StatisticsTests
    {
        [Fact]
        public void FeesAndDiscounts_FeesAndFeeVatOfTheTickedDoctors()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "feesButton");
            var rows = StatisticsFixture.Table(db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 11, 30)), "table1");
            // This is the first doctor's name row; that doctor's totals row sits six rows below
            // it.
            int rossi = rows.FindIndex(r => r[0] == "Rossi Mario");
            // Doctor 1 has VAT on fees: 22% of the 30 fee on the one item billed with VAT.
            Assert.Equal(new[] { "Totale", "", "", "", "", "", "340.00", "105.00", "6.60" }, rows[rossi + 6]);
            Assert.Contains(rows, r => r[0] == "Bianchi Laura");

            CheckedListBox doctors = StatisticsFixture.Field<CheckedListBox>(dialog, "checkedListBox1");
            // IndexOf matches by Equals against the object GetDoctor(2) returns, and that index is
            // unticked.
            doctors.SetItemChecked(doctors.Items.IndexOf(DatabaseHelper.GetDoctor(2)), false);
            rows = StatisticsFixture.Table(db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 11, 30)), "table1");
            Assert.DoesNotContain(rows, r => r[0] == "Bianchi Laura");
            // With only the first doctor ticked, the overall fee total equals that doctor's
            // 105.00.
            Assert.Equal("105.00", rows.Last()[7]);
            form.Close();
        }

        [Fact]
        public void FeesAndDiscounts_FeeVatOfAPriceListFee()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "feesButton");
            // This range lies after the one the other tests use, so only its own bills appear.
            var rows = StatisticsFixture.Table(db.Refresh(dialog, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31)), "table1");
            // December's visit, billed with VAT on "Convenzione Alfa": 22% of the list's 35 fee, not of the visit's 40.
            Assert.Contains(rows, r => r[3] == "V01" && r[7] == "35.00" && r[8] == "7.70");
            form.Close();
        }
    }
}
