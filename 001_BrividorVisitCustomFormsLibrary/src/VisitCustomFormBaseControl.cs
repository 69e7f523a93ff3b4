/*
 * A Windows Forms base control that custom visit forms derive from: it picks a per-doctor database
 * or an overview of all doctors, loads, saves and deletes visit field rows through that database,
 * and moves images in and out of the media folder through host-supplied events. SetDatabase must
 * run before any visit or media call, since almost every operation dereferences currentDB.
 * Changing SelectedVisitID saves the previous visit and then calls the subclass's
 * SetSelectedVisit. Licensing compares a hash built from the form name and the registry owner
 * against a per-form registry value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.IO;
using System.Resources;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Web;

namespace Brividor.VisitCustomFormsLibrary
{
    /// <summary>
    /// Most members are virtual and many throw until a derived form overrides them, so a subclass
    /// must supply the table, version, field mapping and visit selection logic.
    /// </summary>
    public class VisitCustomFormBaseControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Static, so every instance shares these codec fields and each construction fills them
        /// again; a format with no matching installed encoder leaves its field null.
        /// </summary>
        protected static System.Drawing.Imaging.ImageCodecInfo[] arrayICI;
        protected static System.Drawing.Imaging.ImageCodecInfo jpegICI = null;
        protected static System.Drawing.Imaging.ImageCodecInfo gifICI = null;
        protected static System.Drawing.Imaging.ImageCodecInfo bmpICI = null;
        protected static System.Drawing.Imaging.ImageCodecInfo pngICI = null;

        public VisitCustomFormBaseControl()
        {
            InitializeComponent();
            // Enumerates the GDI+ encoders installed on the machine and keeps the ones whose
            // FormatDescription is one of four names; ImageToByteArray needs jpegICI for its JPEG
            // quality path.
            arrayICI = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            for (int x = 0; x < arrayICI.Length; x++)
            {
                if (arrayICI[x].FormatDescription.Equals("JPEG"))
                    jpegICI = arrayICI[x];
                else if (arrayICI[x].FormatDescription.Equals("GIF"))
                    gifICI = arrayICI[x];
                else if (arrayICI[x].FormatDescription.Equals("BMP"))
                    bmpICI = arrayICI[x];
                else if (arrayICI[x].FormatDescription.Equals("PNG"))
                    pngICI = arrayICI[x];
            }
        }

        #region Componten Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // EmptyCustomForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VisitCustomFormBaseControl";
            this.Size = new System.Drawing.Size(784, 610);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// In overview mode a selected visit ID packs the doctor and the visit into one int:
        /// doctorIndex * 10000000 + visitIndex.
        /// </summary>
        private const int doctorMultiplier = 10000000;

        private System.ComponentModel.IContainer components = null;
        public virtual event MainDBCurrentPatientVisitsInfoHandler GetCurrentPatientVisits = null;
        public virtual event MainDBVisitInfoHandler GetMainDBVisitInfo = null;
        public virtual event System.EventHandler SaveCurrentVisit = null;
        public virtual event System.EventHandler ReloadCurrentVisit = null;
        public event DBConnectionHandler GiveMeAConnection = null;
        /// <summary>
        /// Per-doctor databases keyed by doctor index, created lazily and reused; the overview
        /// database is built over this same dictionary.
        /// </summary>
        protected Dictionary<int, CustomFormDatabase> databases = new Dictionary<int, CustomFormDatabase>();
        /// <summary>
        /// Created once on the first SetDatabase(0) and reused afterwards; comparing currentDB with
        /// it is how the control tells overview mode apart.
        /// </summary>
        private CustomFormOverviewDatabase overviewDB = null;
        protected CustomFormDatabase currentDB = null;
        public virtual bool SetDatabase(int doctorIndex)
        {
            return SetDatabase(null, doctorIndex);
        }
        /// <summary>
        /// Doctor index 0 selects the overview database, any other value a per-doctor database.
        /// Returns false only when a new database cannot be built, and in that case currentDB is
        /// left unchanged and no license check or DBInitialized runs.
        /// </summary>
        public virtual bool SetDatabase(SqlConnection connection, int doctorIndex)
        {
            CustomFormDatabase db;
            if (doctorIndex != 0)
            {
                if (databases.ContainsKey(doctorIndex))
                {
                        currentDB = databases[doctorIndex];
                    // An existing database is reused, so the connection the caller opened for it
                    // is not needed and is disposed here.
                    if (connection != null) connection.Dispose();
                }
                else
                {
                    try
                    {
                        // The dictionary entry is added only after the constructor succeeds, so a
                        // failed doctor can be retried by calling again.
                        db = new CustomFormDatabase(this, doctorIndex, connection);
                        databases.Add(doctorIndex, db);
                        currentDB = db;
                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show(e.Message, "Inizializzazione Componente Aggiuntivo");
                        return false;
                    }
                }
            }
            else
            {
                if (overviewDB == null)
                {
                    overviewDB = new CustomFormOverviewDatabase(databases, this);
                }
                currentDB = overviewDB;
            }
            // The license result is refreshed on every successful switch, before the DBInitialized
            // hook, so overrides of the hook can rely on isLicenseRegistered.
            isLicenseRegistered = IsLicenseRegistered();
            DBInitialized();
            return true;
        }

        /// <summary>
        /// Empty hook that derived forms override to react once currentDB has been set.
        /// </summary>
        public virtual void DBInitialized()
        {
        }

        public virtual bool Shutdown()
        {
            //Here you have to close any connection to main DB
            return false;
        }

        /// <summary>
        /// BaseCreateCommand, GetBaseUpdateCommand, FormVersion, the visit methods and
        /// MediaExtensions throw unless overridden, so a derived form has to supply all of them.
        /// </summary>
        public virtual string BaseCreateCommand { get { throw new System.Exception("The method or operation is not implemented."); } }
        //method to implement if version # is changed
        public virtual string GetBaseUpdateCommand(System.Version currentVersion)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
        public CustomFormDatabase CustomFormDB { get { return this.currentDB; } }
        /// <summary>
        /// Builds a database from a connection asked of the host through GiveMeAConnection;
        /// Dictionary.Add throws if this doctor already has an entry, and currentDB is not changed.
        /// </summary>
        internal void GetCustomFormDatabase(int doctorIndex)
        {
            CustomFormDatabase db = new CustomFormDatabase(this, doctorIndex, GiveMeAConnection(doctorIndex));
            databases.Add(doctorIndex, db);
        }
        public virtual string FormName { get { return null; } }
        public virtual string Speciality { get { return null; } }
        public virtual string FormDescription { get { return null; } }
        public virtual string BaseTableName { get { return null; } }
        public virtual Version TableVersion { get { return null; } }
        /// <summary>
        /// Default is the largest int; forms that do not override it report the maximum priority
        /// value.
        /// </summary>
        public virtual int TabIndexPriority { get { return int.MaxValue; } }
        public virtual string FullTableName { get { return this.currentDB.FullTableName; } }
        protected System.Drawing.Icon formIcon = global::Brividor.VisitCustomFormsLibrary.Properties.Resources.component;
        public virtual System.Drawing.Icon Icon { get { return formIcon; } set { formIcon = value; } }
        public virtual Version FormVersion { get { throw new System.Exception("SAB: Virtual/abstract method to override"); } }
        public virtual string ParametersXML { get { return null; } set { } }
        public virtual bool SetSelectedVisit(int visitID)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
        public virtual bool SaveSelectedVisit()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
        protected virtual void SetFields(object[] fields)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
        protected virtual void GetFields(List<object> fields)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Zero means no visit is selected; in overview mode the value uses the doctorMultiplier
        /// packing.
        /// </summary>
        protected int selectedVisitID = 0;
        public virtual int SelectedVisitID
        {
            get
            {
                return this.selectedVisitID;
            }
            set
            {
                // The old visit is saved before the field is overwritten, because
                // SaveSelectedVisit works on selectedVisitID; overview mode is never saved, and
                // nothing is saved when the previous ID was 0.
                if ((selectedVisitID != 0) && (this.currentDB != overviewDB))
                    SaveSelectedVisit();
                this.selectedVisitID = value;

                SetSelectedVisit(value);
            }
        }

        /// <summary>
        /// These wrappers route every load, save and delete through whichever database SetDatabase
        /// made current.
        /// </summary>
        protected virtual object[] LoadVisitFields(int visitID, bool reload, bool createIfMissing)
        {
            return this.currentDB.LoadVisitFields(visitID, reload, createIfMissing);
        }
        protected virtual bool LoadRangeOfVisitsInDataSet(int[] visitIDs, bool reload, bool createIfMissing)
        {
            return this.currentDB.LoadRangeOfVisitsInDataSet(visitIDs, reload, createIfMissing);
        }
        protected virtual object[] GetSelectedVisitFields()
        {
            return LoadVisitFields(this.SelectedVisitID, false, true);
        }
        protected virtual bool SaveVisitFields(int visitID, object[] fields)
        {
            return this.currentDB.SaveVisitFields(visitID, fields);
        }
        protected virtual bool SaveSelectedVisitFields(object[] fields)
        {
            return SaveVisitFields(this.SelectedVisitID, fields);
        }
        public virtual bool DeleteVisit(int visitID)
        {
            return DeleteVisitFields(visitID);
        }
        protected virtual bool DeleteVisitFields(int visitID)
        {
            return this.currentDB.DeleteVisitFields(visitID);
        }
        protected virtual bool DeleteRangeOfVisitFields(int[] visitIDs)
        {
            return this.currentDB.DeleteRangeOfVisitFields(visitIDs);
        }
        public virtual bool ClearDataTableCache()
        {
            return this.currentDB.ClearDataTableCache();
        }

        public virtual event OtherVisitHandler CopyFromOtherVisitEvent = null;
        /// <summary>
        /// The host handler returns the ID of the visit to copy from; its fields are loaded,
        /// creating the row if missing, and pushed into the controls through SetFields without
        /// being saved.
        /// </summary>
        public virtual void CopyFromOtherVisit()
        {
            int i;
            object[] fields;

            if (CopyFromOtherVisitEvent == null) return;
            i = CopyFromOtherVisitEvent();
            // Zero means no visit was chosen, and copying the current visit onto itself would
            // change nothing, so both return early.
            if ((i == 0) || (i == selectedVisitID))
                return;
            fields = LoadVisitFields(i, false, true);
            SetFields(fields);
            return;
        }

        public virtual event SelectVisitHandler SelectVisit = null;
        public virtual event MainDBVisitInfoListHandler FillMainDBVisitInfoList = null;

        public virtual object[][] FindVisits(SearchPatternField[] searchPatternFields)
        {
            return this.currentDB.FindVisits(searchPatternFields);
        }
        public virtual event RtfGenerationHandler GenerateRtf = null;
        public virtual event RtfTableSpaceHandler SetRtfTableLineSpace = null;
        public virtual event CustomFormMediaLoadHandler LoadMediaFromDatabaseFolder = null;
        public virtual event CustomFormMediaSaveHandler SaveMediaToDatabaseFolder = null;
        public virtual event CustomFormMediaDeleteHandler DeleteMediaFromDatabaseFolder = null;
        public virtual event MediaLinkToMainArchiveHandler CustomVisitMediaLinkAction = null;
        public virtual string[] MediaExtensions { get { throw new Exception("Didn't override MediaExtensions"); } }

        /// <summary>
        /// For JPEG the quality (0 to 100) goes to the encoder found in the constructor; other
        /// formats ignore quality. Any exception, such as a format without an encoder, makes the
        /// method return null.
        /// </summary>
        protected byte[] ImageToByteArray(System.Drawing.Image imageToConvert, System.Drawing.Imaging.ImageFormat imageFormat, int quality)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // Checked by comparing against the ImageFormat.Jpeg instance; any other format
                    // takes the plain Save below.
                    if (imageFormat == System.Drawing.Imaging.ImageFormat.Jpeg) // set JPG quality
                    {
                        EncoderParameters ep = new EncoderParameters();
                        EncoderParameter p = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                        ep.Param[0] = p;
                        imageToConvert.Save(ms, jpegICI, ep);
                        return ms.ToArray();
                    }

                    imageToConvert.Save(ms, imageFormat);
                    return ms.ToArray();
                }
            }
            catch (Exception)
            { }
            return null;
        }

        protected System.Drawing.Image ByteArrayToImage(byte[] array)
        {
            // The stream wraps the array itself, so its content is already present. The write puts
            // the same bytes back and leaves the position at the end, and FromStream reads from
            // the start anyway. GDI+ needs the stream to stay open for the Image's lifetime, so
            // it is left to the Image.
            MemoryStream ms = new MemoryStream(array, 0, array.Length);
            // Convert byte[] to Image
            ms.Write(array, 0, array.Length);
            return System.Drawing.Image.FromStream(ms, true);
        }

        /// <summary>
        /// Reads the whole file into one array; files longer than Int32.MaxValue bytes are refused
        /// with a message and null, and a failure while opening also gives null.
        /// </summary>
        protected byte[] FileToByteArray(string filePath)
        {
            FileStream f = null;
            byte[] ba = null;
            try
            {
                f = System.IO.File.OpenRead(filePath);
                if (f.Length > Int32.MaxValue)
                {
                    MessageBox.Show(this, "File Too Big (MAX 2 GB)");
                    return null;
                }
                ba = new byte[f.Length];
                f.Read(ba, 0, (int)f.Length);
            }
            catch { }
            finally
            { if (f != null)f.Close(); }
            return ba;
        }

        /// <summary>
        /// File.Create overwrites an existing file; any exception, including a null array, makes
        /// the method return false, and the stream is closed either way.
        /// </summary>
        protected bool ByteArrayToFile(byte[] byteArray, string filePath)
        {
            FileStream f = null;
            try
            {
                f = System.IO.File.Create(filePath);
                f.Write(byteArray, 0, byteArray.Length);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (f != null)
                    f.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns null on any failure, including a missing LoadMediaFromDatabaseFolder handler or
        /// a null byte array.
        /// </summary>
        public System.Drawing.Image LoadImage(int formMediaIndex, string extension)
        {
            try
            {
                int doctorIndex = 0;
                int visitIndex = 0;
                // A per-doctor database supplies the doctor index directly; in overview mode both
                // indexes are unpacked from the selected ID.
                if (currentDB != overviewDB)
                {
                    doctorIndex = currentDB.DoctorIndex;
                    visitIndex = selectedVisitID;
                }
                else
                {
                    // Example: selectedVisitID 30000042 gives doctorIndex 30000042 / 10000000 = 3
                    // and visitIndex 30000042 % 10000000 = 42.
                    doctorIndex = selectedVisitID / doctorMultiplier;
                    visitIndex = selectedVisitID % doctorMultiplier;
                }
                byte[] imageByteArray = LoadMediaFromDatabaseFolder(BaseTableName, doctorIndex, visitIndex, formMediaIndex, extension);
                return ByteArrayToImage(imageByteArray);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Saving is refused in overview mode, because the packed ID is not a per-doctor visit ID.
        /// </summary>
        public bool SaveImage(System.Drawing.Image image, int formMediaIndex)
        {
            if (currentDB == overviewDB) return false;
            // Images are always stored as PNG, so the quality argument has no effect, and the file
            // is written with the "png" extension.
            byte[] imageByteArray = ImageToByteArray(image, System.Drawing.Imaging.ImageFormat.Png, 100);
            return SaveMediaToDatabaseFolder(imageByteArray, BaseTableName, currentDB.DoctorIndex, selectedVisitID, formMediaIndex, "png");
        }

        /// <summary>
        /// Like SaveImage, it refuses the overview database and forwards the per-doctor indexes to
        /// the host's delete handler.
        /// </summary>
        protected bool DeleteMedia(int formMediaIndex, string extension)
        {
            if (currentDB == overviewDB) return false;
            return DeleteMediaFromDatabaseFolder(BaseTableName, currentDB.DoctorIndex, selectedVisitID, formMediaIndex, extension);
        }
        protected virtual string GenerateRtfFromCustomForm(bool fireEvent)
        {
            return null;
        }

        /// <summary>
        /// Clamped at zero: with maxTrialVisits 50, 20 stored visits leave 30, while 62 visits give
        /// -12, which becomes 0.
        /// </summary>
        protected virtual int NumberOfTrialVisitsLeft
        {
            get
            {
                int t = this.maxTrialVisits - this.currentDB.NumberOfVisits;
                if (t < 0)
                    t = 0;
                return t;
            }
        }
        protected int maxTrialVisits = 50;

        public static string baseRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice";
        private string owner = null;
        protected bool isLicenseRegistered = false;
        /// <summary>
        /// The owner is read from the registry once and cached for later calls; if the value is
        /// missing or not a string, owner stays null and the result is false.
        /// </summary>
        protected virtual bool IsLicenseRegistered()
        {
            if (this.owner == null)
            {
                object o;
                o = Registry.GetValue(baseRegistryKey, "LicenseOwner", null);
                try
                {
                    owner = (string)o;
                }
                catch { }
                if (this.owner == null)
                {
                    return false;
                }
            }
            try
            {
                string requiredKey = GetCorrectLicense(owner);
                string registryKey;
                // The per-form key sits under CustomForms\FormName and defaults to an empty string
                // when absent, so it can match only a stored value equal to the computed hash.
                registryKey = (string)Registry.GetValue(baseRegistryKey + "\\CustomForms\\" + this.FormName, "LicenseKey", "");
                if (requiredKey == registryKey) return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Shows the registration dialog with the remaining trial visits. Only a license equal to
        /// the computed one is written to the registry; any other outcome, including Cancel, leaves
        /// isLicenseRegistered false.
        /// </summary>
        protected bool RegisterLicense()
        {
            object o;
            if (this.owner == null)
            {
                o = Registry.GetValue(baseRegistryKey, "LicenseOwner", null);
                try
                {
                    owner = (string)o;
                }
                catch { }
                if (this.owner == null)
                {
                    return false;
                }
            }
            CustomFormRegistrationDialog crd = new CustomFormRegistrationDialog(FormName, NumberOfTrialVisitsLeft);
            if (crd.ShowDialog() == DialogResult.OK)
            {
                if (crd.License == GetCorrectLicense(owner))
                {
                    Registry.SetValue(baseRegistryKey + "\\CustomForms\\" + this.FormName, "LicenseKey", crd.License);
                    isLicenseRegistered = true;
                    crd.Dispose();
                    return true;
                }
            }
            crd.Dispose();
            isLicenseRegistered = false;
            return false;
        }

        /// <summary>
        /// Builds a text from fixed enum names, FormName and the owner, interleaves it with its own
        /// reverse and hashes the result, so the license depends on both the form and the owner.
        /// </summary>
        protected string GetCorrectLicense(string owner)
        {

            string readableLicense = MessageBoxButtons.AbortRetryIgnore.ToString() + "CustomForm:" + FormBorderStyle.SizableToolWindow.ToString() + FormName + BatteryChargeStatus.Charging.ToString() + "Owner:" + UICues.ChangeKeyboard.ToString() + owner;
            // Each character is paired with its mirror, which doubles the length: for "abc" the
            // loop writes a,c then b,b then c,a, giving "acbbca".
            char[] sup = new char[readableLicense.Length * 2];
            for (int x = 0; x < readableLicense.Length; x++)
            {
                sup[x * 2] = readableLicense[x];
                sup[x * 2 + 1] = readableLicense[readableLicense.Length - 1 - x];
            }
            return ConvertToSHA1(new string(sup));
        }

        /// <summary>
        /// Characters outside ASCII become '?' before hashing. SHA-1 gives 20 bytes, which is 28
        /// Base64 characters.
        /// </summary>
        static private string ConvertToSHA1(string readableString)
        {
            ASCIIEncoding enc = new ASCIIEncoding();
            SHA1 sha1 = new SHA1Managed();
            string hash = Convert.ToBase64String(sha1.ComputeHash(enc.GetBytes(readableString)));
            // URL encoding turns characters such as '+', '/' and '=' into percent escapes, so a
            // stored key must be in this encoded form to match.
            return HttpUtility.UrlEncode(hash);
        }

        //DELEGATES
        public delegate System.Collections.Generic.Dictionary<string, string> DrugInfoHandler();
        /// <summary>
        /// Raised to let the host supply drug information as string pairs; it is null until a
        /// handler is attached.
        /// </summary>
        public virtual event DrugInfoHandler SelectDrugInfo = null;
    }
}
