/*
 * Shared static utilities for the installer: validating text box input against a fixed character
 * set, building a one-line hardware description from WMI queries, copying a directory tree while
 * logging each failure, and reading the latest published version number from an XML feed. The
 * methods share no state. Most failures are caught and turned into log entries, returned error
 * strings or a default value rather than thrown.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Net;
using System.Xml;
using DoctorsOfficeInstaller.Properties;

namespace DoctorsOfficeInstaller
{
  public static class Helpers
  {
    /// <summary>
    /// Accepts letters, digits, spaces, underscores and hyphens, and accepts apostrophes only when
    /// allowApostrophes is true. The first other character sets the resource error message on the
    /// text box and returns false. Empty text returns true, and a passing check does not clear an
    /// error set earlier. Example: "O'Neil" passes with allowApostrophes true but fails with false.
    /// </summary>
    public static bool IsTextAlphaAndNumbers(TextBox textBox, ErrorProvider errorProvider, bool allowApostrophes)
    {
      char[] chars = textBox.Text.ToCharArray();
      foreach (char c in chars)
      {
        // The second clause rejects the apostrophes that the first clause lets through.
        if ((!char.IsLetterOrDigit(c) && c != ' ' && c != '_' && c != '-' && c != '\'') || (!allowApostrophes && c == '\''))
        {
          errorProvider.SetError(textBox, Resources.InvalidCharString);
          return false;
        }
      }
      return true;
    }

    // adding info about the cpu model, since the motherboard info doesn't seem to bring anything that identifies a computer by itself
    public static string GetHardwareInfo()
    {
      try
      {
        ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
        ManagementObjectCollection collection = searcher.Get();
        String memory = "";
        String mobo = "";
        foreach (ManagementObject info in collection)
        {
          try
          {
            // Converts bytes to whole kilobytes by integer division, so 8589934592 bytes becomes
            // 8388608KB.
            Int32 mem = (Int32) (Convert.ToInt64(info["totalphysicalmemory"]) / 1024); // in KB

            memory += mem + "KB ";
            mobo += info["model"].ToString() + " ";
          }
          catch (Exception ex)
          {
            // A failure on one object is written into both strings, so the result reports it
            // instead of the whole query being abandoned.
            memory += "error ! " + ex.Message;
            mobo += "error ! " + ex.Message;
          }
          info.Dispose();
        }
        collection.Dispose();
        searcher.Dispose();

        // The second query reuses the same variables after the first searcher and collection have
        // been disposed.
        searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
        collection = searcher.Get();
        String proc = "";
        foreach (ManagementObject info in collection)
        {
          try
          {
            proc += info["Name"].ToString();
          }
          catch (Exception ex) { proc += "error ! " + ex.Message; }
          info.Dispose();
        }
        collection.Dispose();
        searcher.Dispose();

        return String.Format("Hardware Info --- memory: {0} --- proc: {1} --- model: {2} ", memory, proc, mobo);
      }
      catch (Exception ex)
      {
        // Any failure outside the per-object handlers, such as WMI being unavailable, becomes a
        // returned message, so callers always receive a string.
        return "Error getting hardware info: " + ex.Message;
      }
    }

    /// <summary>
    /// Copies the tree under source into destination by creating each subfolder and recursing into
    /// it, then copying the files at this level with overwrite. isSub only suppresses the start log
    /// line on recursive calls. The listing calls are not guarded, so an unreadable source folder
    /// throws to the caller.
    /// </summary>
    public static void CopyDirectoryRecursively(String source, String destination, Boolean isSub)
    {
      if(!isSub)
        LogHelper.LogMe("Copying: " + source + " to: " + destination);

      //copy all child folders to new folder
      String[] dirs = Directory.GetDirectories(source, "*.*", SearchOption.TopDirectoryOnly);
      for (int i = 0; i < dirs.Length; i++)
      {
        String loc = dirs[i];

        String destLoc = destination + @"\" + Path.GetFileName(loc);

        try
        {
          Directory.CreateDirectory(destLoc);
        }
        catch (Exception ex)
        {
          // After a logged creation failure the recursion still runs, so each file in that
          // subfolder then fails and is logged individually.
          LogHelper.LogMe(String.Format("******* ERROR CREATING SUBDIR ********* {0} - {1}", loc, ex.Message));
        }

        CopyDirectoryRecursively(loc, destLoc, true);
      }

      //copy all files to new directory
      String[] fileLocations = Directory.GetFiles(source, "*.*", SearchOption.TopDirectoryOnly);
      for (int i = 0; i < fileLocations.Length; i++)
      {
        String source1 = fileLocations[i];
        String fileName = null;
        String destPath = null;

        try
        {
          fileName = Path.GetFileName(source1);
          destPath = destination + @"\" + fileName;

          File.Copy(source1, destPath, true);
        }
        catch (Exception ex)
        {
          LogHelper.LogException(ex, String.Format("*** ERROR COPYING FILE **** : {0}", fileName));
          // Skips the timestamp and attribute step for a file that was not copied.
          continue;
        }

        // per sicurezza, ci facciamo dare la data corrente
        try
        {
          File.SetCreationTime(destPath, DateTime.Now);
          File.SetLastWriteTime(destPath, DateTime.Now);
          File.SetLastAccessTime(destPath, DateTime.Now);
          // Applies the source file's attributes with ReadOnly cleared, so a later File.Copy with
          // overwrite is not blocked by a read-only target.
          System.IO.FileAttributes attributes = File.GetAttributes(source1);
          attributes = attributes & ~System.IO.FileAttributes.ReadOnly;
          File.SetAttributes(destPath, attributes);
        }
        catch (Exception ex)
        {
          LogHelper.LogException(ex, "*********** Error while setting attributes: " + destPath);
        }
      }
    }

		/// <summary>
		/// Downloads the versions XML and returns the number attribute of its first Version
		/// element. If the download or parse fails, or no Version element exists and the string
		/// stays "N/A", the Version constructor throws and the catch returns 1.0.
		/// </summary>
		internal static Version GetLastVersion()
		{
			WebClient client = null;
			System.IO.Stream result = null;
			try
			{
				client = new WebClient();
				result = client.OpenRead("http://updates.example/Resources/Versions.xml");

				XmlTextReader textReader = new XmlTextReader(result);
				// Clearing XmlResolver stops the reader from fetching external resources, such as
				// DTDs, that the document references.
				textReader.XmlResolver = null;

				string ver, majorStuff, minorStuff, dateString;
				ver = minorStuff = majorStuff = "N/A";
				dateString = "N/A";

				while (textReader.Read())
				{
					if (textReader.NodeType == XmlNodeType.Element && textReader.Name == "Version")
					{
						ver = textReader.GetAttribute("number");
						dateString = textReader.GetAttribute("date");
						System.Xml.XmlReader subtreeReader = textReader.ReadSubtree();
						while (subtreeReader.Read())
						{
							if (textReader.NodeType == XmlNodeType.Element && textReader.Name == "ChangelogMajor") // changelog within a version element
								majorStuff = textReader.ReadInnerXml();
							else if (textReader.NodeType == XmlNodeType.Element && textReader.Name == "ChangelogMinor") // changelog within a version element
								minorStuff = textReader.ReadInnerXml();
						}
						// Stops after the first Version element, so only the first entry in the
						// file counts.
						break;
					}
				}
				textReader.Close();
				result.Close();

				return new Version(ver);
			}
			catch 
			{
				return new Version(1, 0);
			}
			finally
			{
				// Closing again in finally covers the paths where an exception skipped the earlier
				// Close.
				if (result != null) result.Close();
				if (client != null) client.Dispose();
			}
		}


	}
}
