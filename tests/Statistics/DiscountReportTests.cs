/*
 * Checks the discounts report. With no price list checked, the items are grouped under none;
 * checking a list adds that list's group; and the checked lists come back when a new dialog is
 * opened.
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
        public void Discounts_GroupsItemsOfTheCheckedPriceLists()
        {
            var form = db.Login("drrossi", "doc1");
            Form dialog = db.Open(form, "discountsButton");
            var rows = StatisticsFixture.Table(db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 11, 30)), "table1");
            // Row 1 is the first group heading; with nothing checked, the items fall under the
            // no-list heading.
            Assert.Equal("Listino: nessuno", rows[1][0]);
            CheckedListBox lists = StatisticsFixture.Field<CheckedListBox>(dialog, "checkedListBox1");
            Assert.Equal(new[] { "Convenzione Alfa", "Convenzione Beta" }, lists.Items.Cast<string>());

            // Index 0 is the first of the two lists, the one whose heading is looked up below.
            lists.SetItemChecked(0, true);
            rows = StatisticsFixture.Table(db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 11, 30)), "table1");
            int alfa = rows.FindIndex(r => r[0] == "Listino: Convenzione Alfa");
            // Two rows below the list heading is its first item, with price 100.00 and the list's
            // fee 35.00.
            Assert.Equal(new[] { "10/06/2026", "1", "Verdi Giuseppe", "V01", "Visita generale", "Rossi Mario", "100.00", "35.00" }, rows[alfa + 2]);
            Assert.Equal("100.00", rows[alfa + 4][6]);
            Assert.True(lists.GetItemChecked(0));
            dialog.Close();

            // The checked lists are kept in the database for the next dialog.
            dialog = db.Open(form, "discountsButton");
            // The checked items are read only after a refresh of the new dialog.
            db.Refresh(dialog, new DateTime(2026, 10, 1), new DateTime(2026, 11, 30));
            lists = StatisticsFixture.Field<CheckedListBox>(dialog, "checkedListBox1");
            Assert.Equal(new[] { "Convenzione Alfa" }, lists.CheckedItems.Cast<string>());
            dialog.Close();
            form.Close();
        }
    }
}
