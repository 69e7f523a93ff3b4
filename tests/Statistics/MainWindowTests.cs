/*
 * Declares the shared setup of the statistics tests and checks the main window. A login sets the
 * current user, the connection and the doctor count, and each report button opens its dialog. A
 * secretary without the reports permission gets a refusal and no dialog, and a wrong password
 * leaves the reports disabled.
 */
using System.Windows.Forms;
using Brividor.DoctorsOffice.StatisticsAndReports;
using Xunit;

namespace DoctorsOffice.Tests.Statistics
{
    [Collection("UI")]
    public partial class StatisticsTests : IClassFixture<StatisticsFixture>
    {
        /// <summary>
        /// One StatisticsFixture is created for the whole class, across all its partial files, and
        /// disposed after the last test.
        /// </summary>
        readonly StatisticsFixture db;

        public StatisticsTests(StatisticsFixture fixture) { db = fixture; }

        [Fact]
        public void MainWindow_LoginSetsUserAndConnectionAndOpensEachReport()
        {
            StatisticsAndReportsForm form = db.Login("drrossi", "doc1");
            Assert.True(StatisticsFixture.Field<GroupBox>(form, "reportsGroupBox").Enabled);
            Assert.Equal(UserType.Doctor, DatabaseHelper.CurrentUser.UserType);
            Assert.Contains("drrossi", DatabaseHelper.FullConnectionString);
            Assert.Equal(2, DatabaseHelper.DoctorCount);
            // Buttons and dialog type names are paired by index.
            string[] buttons = { "billsButton", "bills4Button", "budgetButton", "tasksButton", "patientsButton", "feesButton", "discountsButton", "referralsButton" };
            string[] dialogs = { "BillsReportDialog", "BillsReport4Dialog", "BudgetBillsReportDialog", "TasksReportDialog", "PatientsReportDialog", "FeesAndDiscountReportDialog", "DiscountReportDialog", "ReferralReportDialog" };
            for (int i = 0; i < buttons.Length; i++)
            {
                Form dialog = db.Open(form, buttons[i]);
                Assert.Equal(dialogs[i], dialog.GetType().Name);
                dialog.Close();
            }
            form.Close();
        }

        [Fact]
        public void MainWindow_SecretaryWithoutReportsPermissionIsRefused()
        {
            StatisticsAndReportsForm form = db.Login("segreteria", "seg1");
            Form dialog = null;
            var shown = StatisticsFixture.MessageBoxes(() => dialog = db.Open(form, "tasksButton"));
            // Open returns null because no form owned by the main window was opened.
            Assert.Null(dialog);
            Assert.Equal(new[] { "L'utente non ha il permesso di vedere i report." }, shown);
            form.Close();
        }

        [Fact]
        public void MainWindow_WrongPasswordKeepsReportsClosed()
        {
            StatisticsAndReportsForm form = null;
            var shown = StatisticsFixture.MessageBoxes(() => form = db.Login("drrossi", "wrong"));
            // Exactly one box is shown for the failed login.
            Assert.Single(shown);
            Assert.False(StatisticsFixture.Field<GroupBox>(form, "reportsGroupBox").Enabled);
            form.Close();
        }
    }
}
