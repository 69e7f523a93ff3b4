/*
 * Starts the statistics and reports application. It checks the registry for a license value, then
 * tries to load native SQL Server types assemblies from the application folder. If that load
 * fails, it guides the user to download and install two packages in order, and it still opens the
 * main form afterwards.
 */
using Microsoft.Win32;
using Brividor.VelriTra.FileSystem;
using SqlServerTypes;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
  internal static class Program
  {
    [STAThread]
    private static void Main()
    {
      // A null result means the LicenseKey value or its key is absent; Main then shows a message
      // and returns without running any form.
      if (Registry.GetValue(Helpers.BaseRegistryKey, "LicenseKey", null) == null)
      {
        MessageBox.Show("Licenza non valida");
        Application.Exit();
      }
      else
      {
        try
        {
          // An exception of any type here leads to the install-guidance path instead of stopping
          // the program.
          Utilities.LoadNativeAssemblies(AppDomain.CurrentDomain.BaseDirectory);
        }
        catch
        {
          MessageBox.Show("Please download and install the following files");
          // A failure to open either download is ignored, so the text note below is still written.
          try
          {
            Process.Start("http://downloads.example/Files/DoctorsOffice/stuff/SQLSysClrTypes.msi");
            MessageBox.Show("Premere ok una volta scaricato il primo file");
            Process.Start("http://downloads.example/Files/DoctorsOffice/stuff/ReportViewer.msi");
          }
          catch
          {
          }
          string contents = "Scaricare questi file:\r\nhttp://downloads.example/Files/DoctorsOffice/stuff/SQLSysClrTypes.msi\r\nhttp://downloads.example/Files/DoctorsOffice/stuff/ReportViewer.msi\r\n\r\nInstallare il primo e una volta completata l'installazione, installare il secondo";
          // The note goes to the common desktop, so the install order survives after the message
          // boxes close; a user who may not write there gets it on their own desktop.
          try
          {
            File.WriteAllText(CommonFolders.CommonDesktopForAllUsers + "\\Aggiornamento ReportViewer 2015 per Doctor's Office.txt", contents);
          }
          catch (UnauthorizedAccessException)
          {
            File.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\Aggiornamento ReportViewer 2015 per Doctor's Office.txt", contents);
          }
          MessageBox.Show("Una volta scaricati entrambi i file, installare prima SQLSysClrTypes.msi e poi ReportViewer.msi. Una nota è stata aggiunta sul desktop");
        }
        // Reached after both the success and the failure path, so the form opens even when loading
        // failed.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new StatisticsAndReportsForm());
      }
    }
  }
}
