using System;
using System.Windows.Forms;

namespace Brividor.ExtendedElleliaControls {
  /// <summary>
  /// A sub-item (column) of a list view item.
  /// </summary>
  public class SubItemEventArgs : EventArgs {
    private ListViewItem item;
    private int subItem;

    public SubItemEventArgs( ListViewItem item, int subItem ) {
      this.item = item;
      this.subItem = subItem;
    }

    public ListViewItem Item {
      get { return item; }
    }

    public int SubItem {
      get { return subItem; }
    }
  }

  /// <summary>
  /// The end of the editing of a sub-item, with the text shown and whether the change is dropped.
  /// </summary>
  public class SubItemEndEditingEventArgs : SubItemEventArgs {
    private string displayText;
    private bool cancel;

    public SubItemEndEditingEventArgs( ListViewItem item, int subItem, string displayText, bool cancel )
      : base( item, subItem ) {
      this.displayText = displayText;
      this.cancel = cancel;
    }

    public string DisplayText {
      get { return displayText; }
      set { displayText = value; }
    }

    public bool Cancel {
      get { return cancel; }
      set { cancel = value; }
    }
  }
}
