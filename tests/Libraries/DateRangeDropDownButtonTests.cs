/*
 * Checks the date-range drop-down button in two ways. The first test clicks every entry of its
 * list in turn and collects each raised range by its title. It then compares those ranges with
 * ranges worked out from today's date. The second test shows the button on a form and checks that
 * the list opens below it and closes once an entry is chosen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brividor.ExtendedElleliaControls.Dates;
using Xunit;

namespace DoctorsOffice.Tests.Libraries
{
    [Collection("UI")]
    public class DateRangeDropDownButtonTests
    {
        // Each entry raises its own inclusive range and its title
        [Fact]
        public void EachEntryRaisesItsRange()
        {
            // Keyed by title, so the eight entries must have distinct titles for every lookup
            // below to find its range; start goes in slot 0 and end in slot 1.
            var raised = new Dictionary<string, DateTime[]>();
            using (var button = new DateRangeDropDownButton())
            {
                button.DateRangeSelected += (start, end, title) => raised[title] = new[] { start, end };
                Assert.Equal(8, button.DropDown.Items.Count);
                foreach (ToolStripItem item in button.DropDown.Items)
                    item.PerformClick();
            }
            // Date drops the time of day, so every range is compared as whole days at midnight.
            DateTime today = DateTime.Now.Date;
            Assert.Equal(new[] { today, today }, raised["Today"]);
            Assert.Equal(new[] { today.AddDays(-1), today.AddDays(-1) }, raised["Yesterday"]);

            DateTime[] week = raised["This week"];
            // Weeks run Monday to Sunday: if today is a Thursday, week[0] is three days earlier
            // and week[1] three days later, and today lies between them.
            Assert.Equal(DayOfWeek.Monday, week[0].DayOfWeek);
            Assert.Equal(DayOfWeek.Sunday, week[1].DayOfWeek);
            Assert.InRange(today, week[0], week[1]);
            Assert.Equal(week[0].AddDays(-7), raised["Last week"][0]);

            DateTime[] month = raised["This month"];
            Assert.Equal(new DateTime(today.Year, today.Month, 1), month[0]);
            // Only the day of the end is checked here; in a 30-day month it must be 30.
            Assert.Equal(DateTime.DaysInMonth(today.Year, today.Month), month[1].Day);
            DateTime[] lastMonth = raised["Last month"];
            Assert.Equal(month[0].AddMonths(-1), lastMonth[0]);
            // Last month ends the day before this month's first day, so when this month is March,
            // lastMonth[1] is 28 or 29 February.
            Assert.Equal(month[0].AddDays(-1), lastMonth[1]);

            Assert.Equal(new[] { new DateTime(today.Year, 1, 1), new DateTime(today.Year, 12, 31) }, raised["This year"]);
            Assert.Equal(new[] { new DateTime(today.Year - 1, 1, 1), new DateTime(today.Year - 1, 12, 31) }, raised["Last year"]);
        }

        [Fact]
        public void ClickShowsTheListBelowTheButton()
        {
            using (var form = new Form())
            {
                var button = new DateRangeDropDownButton();
                form.Controls.Add(button);
                form.Show();
                button.PerformClick();
                // Lets the form process its queued messages so that the list has really been shown
                // before Visible and Top are read.
                Application.DoEvents();
                Assert.True(button.DropDown.Visible);
                // Both sides are screen coordinates; the minus one allows the list's top edge to
                // overlap the button's bottom edge by one pixel.
                Assert.True(button.DropDown.Top >= button.PointToScreen(new System.Drawing.Point(0, button.Height)).Y - 1);
                // Choosing an entry closes the list as a user closes it; Close() alone leaves Mono's keyboard
                // capture on the list, and a later key press in any window would then reach the disposed list.
                button.DropDown.Items[0].PerformClick();
                Assert.False(button.DropDown.Visible);
            }
        }
    }
}
