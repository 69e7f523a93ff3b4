/*
 * Checks the budget report's amounts and fees per doctor and item, including a price list fee and
 * a negative item, with totals per doctor and overall.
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
        public void Budget_AmountsAndFeesByDoctorWithPriceListFee()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "budgetButton");
            var rows = StatisticsFixture.Table(db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 11, 30)), "table1");
            // Bill 1's visit is on the "Convenzione Alfa" price list, whose fee (35) replaces the visit's 40.
            Assert.Contains(rows, r => r[1] == "V01" && r[5] == "100.00" && r[6] == "35.00");
            Assert.Contains(rows, r => r[1] == "E01" && r[5] == "-20.00" && r[6] == "-30.00");
            // A doctor's header row has the name in column 0 and an empty code; that doctor's
            // totals row sits six rows below it.
            int rossi = rows.FindIndex(r => r[0] == "Rossi Mario" && r[1] == "");
            // The balance is the amount minus the fee: 340.00 minus 105.00 gives 235.00, and
            // overall 492.00 minus 165.00 gives 327.00.
            Assert.Equal(new[] { "Total", "", "", "", "5", "340.00", "105.00", "235.00" }, rows[rossi + 6]);
            Assert.Equal(new[] { "Total", "", "", "", "7", "492.00", "165.00", "327.00" }, rows.Last());
            form.Close();
        }
    }
}
