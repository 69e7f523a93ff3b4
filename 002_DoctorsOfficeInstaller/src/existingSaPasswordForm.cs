using System;
using System.Windows.Forms;

namespace DoctorsOfficeInstaller
{
  /// <summary>
  /// Asks for the password that the SQL Server administrator login (sa) already has, when the
  /// instance is already in mixed login mode.
  /// </summary>
  public partial class existingSaPasswordForm : Form
  {
    public existingSaPasswordForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The password typed; read it after OK.
    /// </summary>
    public string Password
    {
      get { return passwordTextBox.Text; }
    }
  }
}
