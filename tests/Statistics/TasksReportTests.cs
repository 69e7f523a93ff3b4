/*
 * Logs in as a doctor, opens the tasks report dialog, refreshes it for October 1 to November 16,
 * 2026, and checks one service row and the totals row of its table.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace DoctorsOffice.Tests.Statistics
{
    public partial class StatisticsTests
    {
        [Fact]
        public void Tasks_DoctorSeesServicesOfAppointmentsInRange()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "tasksButton");
            var rows = StatisticsFixture.Table(db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 11, 16)), "table1");
            Assert.Equal(new[] { "11/16/2026 09:30", "Rossi Mario", "E01", "Ecografia", "Esami", "20", "80.00" }, rows[5]);
            // Row 6, after the services, is the totals row, and its empty strings are cells left
            // blank.
            Assert.Equal(new[] { "Total", "", "", "5", "", "145", "510.00" }, rows[6]);
            form.Close();
        }
    }
}
