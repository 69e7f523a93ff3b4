using System;
using System.IO;
using System.Text;

namespace DoctorsOfficeInstaller
{
  /// <summary>
  /// The installation log: one text file in the temporary folder, named after the start time, that
  /// the survey page can send with the feedback.
  /// </summary>
  public static class LogHelper
  {
    static readonly object sync = new object();
    public static readonly string LogFile = Path.Combine(Path.GetTempPath(), "DoctorsOfficeInstall_" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + ".txt");

    internal static void LogMe(string text)
    {
      lock (sync)
      {
        File.AppendAllText(LogFile, String.Format("{0:s} {1}\r\n", DateTime.Now, text), Encoding.UTF8);
      }
    }

    internal static void LogException(Exception ex)
    {
      LogException(ex, "Exception");
    }

    internal static void LogException(Exception ex, string text)
    {
      LogMe(text + "\r\n" + ex);
    }

    /// <summary>
    /// What has been logged so far, empty if nothing was.
    /// </summary>
    internal static string ReadLog()
    {
      lock (sync)
      {
        return File.Exists(LogFile) ? File.ReadAllText(LogFile) : "";
      }
    }
  }
}
