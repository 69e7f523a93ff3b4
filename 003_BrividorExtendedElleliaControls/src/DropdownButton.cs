using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brividor.ExtendedElleliaControls {
  /// <summary>
  /// Button that opens a drop-down list of items right below itself when clicked.
  /// </summary>
  public class DropdownButton : Button {
    private ToolStripDropDown dropDown = new ToolStripDropDownMenu();

    public DropdownButton() {
      ImageAlign = ContentAlignment.MiddleLeft;
      TextImageRelation = TextImageRelation.ImageBeforeText;
    }

    /// <summary>
    /// The list shown when the button is clicked; add the items to its Items.
    /// </summary>
    public ToolStripDropDown DropDown {
      get { return dropDown; }
    }

    protected override void OnClick( EventArgs e ) {
      base.OnClick( e );
      dropDown.Show( this, new Point( 0, Height ) );
    }

    protected override void Dispose( bool disposing ) {
      if (disposing) dropDown.Dispose();
      base.Dispose( disposing );
    }
  }
}
