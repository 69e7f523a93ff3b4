/*
 * Declares delegate signatures for sub-item events and end of editing, inserting several strings,
 * timer ticks with elapsed time, and a selected date range with its title.
 */
using System;
using System.Windows.Forms;

namespace Brividor.ExtendedElleliaControls {
  public delegate void SubItemEventHandler( object sender, SubItemEventArgs e );
  public delegate void InsertMultipleStringsHandler( string[] text );
  public delegate void SubItemEndEditingEventHandler( object sender, SubItemEndEditingEventArgs e );
  public delegate void TickHandler( TimeSpan timeElapsed );
}

namespace Brividor.ExtendedElleliaControls.Dates {
  public delegate void DateRangeSelectedHandler( DateTime startDate, DateTime endDate, string title );
}
