using System;
using System.Windows.Forms;

namespace DoctorsOfficeInstaller
{
  static class Program
  {
    /// <summary>
    /// The installer starts with the language choice; that dialog opens InstallerForm.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      LanguageChoiceDialog dialog = new LanguageChoiceDialog();
      if (dialog.IsDisposed)
        return;
      Application.Run(dialog);
    }
  }
}
