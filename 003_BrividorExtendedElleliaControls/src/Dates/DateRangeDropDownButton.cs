/*
 * Offers a drop-down of preset date ranges and raises DateRangeSelected with the chosen range's
 * start, end and title. The constructor computes every preset once from the current date. Each
 * item stores its two dates in its Tag, and the click handler reads them back from there.
 */
using System;
using System.Windows.Forms;

namespace Brividor.ExtendedElleliaControls.Dates {
  public class DateRangeDropDownButton : DropdownButton {
    public event DateRangeSelectedHandler DateRangeSelected = null;

    public DateRangeDropDownButton() {
      // Ranges stay fixed from construction; both ends carry a midnight time.
      DateTime today = DateTime.Now.Date;

      Image = Properties.Resources.calendar_preferences;

      AddDropDownItem( Resource1.TodayString, today, 0 );
      AddDropDownItem( Resource1.YesterdayString, today.AddDays( -1 ), 0 );

      DateTime start = today;
      while (start.DayOfWeek != DayOfWeek.Monday) start = start.AddDays( -1 );
      AddDropDownItem( Resource1.ThisWeekString, start, 6 );
      AddDropDownItem( Resource1.LastWeekString, start.AddDays( -7 ), 6 );

      DateTime monthStart = new DateTime( today.Year, today.Month, 1 );
      // The first of next month minus one day gives the last day, e.g. 29 February in a leap year.
      AddDropDownItem( Resource1.ThisMonthString, monthStart, monthStart.AddMonths( 1 ).AddDays( -1 ) );
      monthStart = monthStart.AddMonths( -1 );
      AddDropDownItem( Resource1.LastMonthString, monthStart, monthStart.AddMonths( 1 ).AddDays( -1 ) );

      DateTime yearStart = new DateTime( today.Year, 1, 1 );
      // Adding 364, or 365 in a leap year, lands on 31 December.
      AddDropDownItem( Resource1.ThisYearString, yearStart, 364 + ( DateTime.IsLeapYear( yearStart.Year ) ? 1 : 0 ) );
      yearStart = yearStart.AddYears( -1 );
      AddDropDownItem( Resource1.LastYearString, yearStart, 364 + ( DateTime.IsLeapYear( yearStart.Year ) ? 1 : 0 ) );
    }

    public void AddDropDownItem( string title, DateTime startDate, int daysRange ) {
      AddDropDownItem( title, startDate, startDate.AddDays( daysRange ) );
    }

    public void AddDropDownItem( string title, DateTime startDate, DateTime endDate ) {
      ToolStripButton button = new ToolStripButton( title );
      button.Tag = new DateTime[2] { startDate, endDate };
      button.Click += new EventHandler( button_Click );
      DropDown.Items.Add( button );
    }

    void button_Click( object sender, EventArgs e ) {
      if (DateRangeSelected == null) return;
      ToolStripButton button = (ToolStripButton)sender;
      DateTime[] dates = button.Tag as DateTime[];
      DateRangeSelected.Invoke( dates[0], dates[1], button.Text );
    }
  }
}
