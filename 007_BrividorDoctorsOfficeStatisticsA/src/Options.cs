/*
 * Persists per-user settings for the statistics and reports module as XML in statistics.cfg under
 * the local application data folder. Load deserializes with a shared XmlSerializer, turns empty
 * strings into null, fills absent nested settings and falls back to a fresh instance on any
 * failure. Save overwrites the file and reports failures in a message box. The private fields
 * reach the file through their public read/write properties, since XmlSerializer writes public
 * members.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports {
    using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

[Serializable()]
public class Options {

    // Personal user options
    private string userName;
    private byte[] encryptedPassword;
    private bool savePassword;
    public string headerFile;
    public string officeInfo;
    private static XmlSerializer formatter = new XmlSerializer(typeof(Options));
    public bool useBlackAndWhite;
    private string language = "Italiano";
    private Billing2Settings billing2Settings = new Billing2Settings();
    private Billing3Settings billing3Settings = new Billing3Settings();
    

    public string UserName {
        get { return userName; }
        set { userName = value; }
    }

    public byte[] EncryptedPassword {
        get { return encryptedPassword; }
        set { encryptedPassword = value; }
    }

    public bool SavePassword {
        get { return savePassword; }
        set { savePassword = value; }
    }

    public string Language {
        get {
            return language;
        }
        set {
            language = value;
        }
    }

    public Billing2Settings Billing2Settings {
        get { return billing2Settings; }
        set { billing2Settings = value; }
    }

    public Billing3Settings Billing3Settings {
        get { return billing3Settings; }
        set { billing3Settings = value; }
    }

    public BillingStatsSettings BillingStatsSettings { get; set; }

    /// <summary>
    /// A missing file, a read error and invalid XML all end in the catch, which returns defaults
    /// without telling the user.
    /// </summary>
    internal static Options Load() {
        string strFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                               @"\Example Vendor\DoctorsOffice";

        Stream openFileStream = null;

        try {
            openFileStream = File.OpenRead(strFolderPath + @"\statistics.cfg");
            Options options = (Options)formatter.Deserialize(openFileStream);
            // Empty strings become null, so callers such as PatientsReportDialog only test for
            // null.
            if (options.officeInfo == "") options.officeInfo = null;
            if (options.headerFile == "") options.headerFile = null;

            // BillingStatsSettings has no initializer, so it is null whenever the file lacks it;
            // all three nested settings get fresh defaults when null.
            if (options.billing2Settings == null) options.billing2Settings = new Billing2Settings();
            if (options.billing3Settings == null) options.billing3Settings = new Billing3Settings();

            if (options.BillingStatsSettings == null)
                options.BillingStatsSettings = new BillingStatsSettings();

            return options;
        }
        catch {
            return new Options();
        }
        finally {
            if (openFileStream != null) {
                openFileStream.Close();
                openFileStream.Dispose();
            }
        }
    }


    internal bool Save() {
        string strFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                               @"\Example Vendor\DoctorsOffice";


        Stream saveFileStream = null;

        try {
            // File.Create overwrites any existing file but does not create the folder; a missing
            // folder fails here and lands in the catch.
            saveFileStream = File.Create(strFolderPath + @"\statistics.cfg");
            formatter.Serialize(saveFileStream, this);
            return true;
        }
        catch (Exception ex) {
            MessageBox.Show(ex.Message, "Errore durante il salvataggio opzioni");
            return false;
        }
        finally {
            if (saveFileStream != null) {
                saveFileStream.Close();
                saveFileStream.Dispose();
            }
        }
    }
    
}
}
