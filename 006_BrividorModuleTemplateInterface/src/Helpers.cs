/*
 * Supports module templates with WinForms table helpers, a per-template license check with a
 * one-minute trial, version lookup and per-assembly settings storage. CheckTemplateActivation
 * starts the trial timer when the registry has no license owner. Otherwise it compares the stored
 * template key with a SHA-1 value built from template name and owner, and prompts through
 * NotifyNoLicense on a mismatch. The shared static state is the tab counter, the registry root and
 * one BinaryFormatter.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Reflection;

namespace Brividor.ModuleTemplateInterface
{
    public static class Helpers
    {
        /// <summary>
        /// Never reset, so each table passed in takes the next number for the whole process, in
        /// call order.
        /// </summary>
        public static int tabIndexCounter = 0;

        public static void SetTabOrderInTable(TableLayoutPanel tableLayoutPanel)
        {
            tableLayoutPanel.TabIndex = tabIndexCounter++;

            int cols = tableLayoutPanel.ColumnCount;
            foreach (Control c in tableLayoutPanel.Controls)
            {
                TableLayoutPanelCellPosition pos = tableLayoutPanel.GetCellPosition(c);
                // Row-major numbering within the table: in a 3-column table, row 1 column 2 gets 1
                // * 3 + 2 = 5.
                c.TabIndex = pos.Row * cols + pos.Column;
            }
        }

        /// <summary>
        /// True as soon as any ComboBox has text; other control types are not checked, and a table
        /// with no ComboBox returns false.
        /// </summary>
        public static bool IsTableUsed(TableLayoutPanel tableLayoutPanel)
        {
            foreach (Control ctrl in tableLayoutPanel.Controls)
            {

                if (ctrl is ComboBox)
                {
                    if (ctrl.Text.Length > 0)
                        return true;
                }
            }
            return false;
        }

        public static void CheckTemplateActivation(IModuleTemplate template)
        {

            object owner = Registry.GetValue(baseRegistryKey, "LicenseOwner", null);
            string licenseOwner = null;
            // A missing value gives null, and a non-string value makes the cast throw, which is
            // caught so the owner stays null.
            try
            {
                licenseOwner = (string)owner;
            }
            catch { }

            if (licenseOwner == null)
            {
                StartTimer(template);
                return;
            }

            if (!IsLicenseCorrect(template.TemplateName))
            {
                NotifyNoLicense(template);
            }
        }

        private static void NotifyNoLicense(IModuleTemplate template)
        {
            DialogResult res = MessageBox.Show("Questo modello non è ancora stato attivato e funzionerà in modalità provvisoria per un massimo di 1 minuto. Dopo i quali sarà necessario riavviarlo. \r\n" +
                "Si desidera attivare ora il modello tramite la licenza fornita ? (Attenzione, questa è una licenza separata da quella del programma)", "Modello in funzionalità di prova: " + template.TemplateName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Yes opens the activation dialog and then rechecks; a still-wrong key recurses into
            // this prompt, so it repeats until the key matches or the user answers No, which
            // starts the timer.
            if (res == DialogResult.Yes)
            {
                ActivateTheTemplate(template.TemplateName);
                if (!IsLicenseCorrect(template.TemplateName))
                    NotifyNoLicense(template);
                return;
            }
            StartTimer(template);

        }

        private static void ActivateTheTemplate(string templateName)
        {
            TemplateActivationDialog td = new TemplateActivationDialog();
            td.Text = templateName;
            if (td.ShowDialog() == DialogResult.OK)
            {

                // Stored per template under the Templates subkey, where IsLicenseCorrect reads it;
                // cancelling the dialog writes nothing.
                Registry.SetValue(baseRegistryKey + "\\Templates\\" + templateName, "LicenseKey", td.Activation);
            }
            td.Dispose();
        }

        private static string GetCorrectLicense(string templateName, string owner)
        {
            // Each character is paired with its mirror from the end: for "abc" the loop builds
            // "acbbca", twice the input length. A null owner concatenates as empty.
            string toCrypt = "Template:" + templateName + "Owner:" + owner;
            char[] tc = new char [toCrypt.Length*2];
            for (int i = 0; i < toCrypt.Length; i++)
            {
                tc[i * 2] = toCrypt[i];
                tc[i * 2 + 1] = toCrypt[toCrypt.Length - 1-i];
            }

            return ConvertToSHA1(new string(tc));
        }

        private static string baseRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice";
        private static BinaryFormatter formatter = new BinaryFormatter();

        private static void StartTimer(IModuleTemplate template)
        {
            Timer timer = new Timer();
            timer.Tick += new EventHandler(timer_Tick);
            timer.Tag = (Form)template;
            // 60,000 ms, so the single tick comes one minute after the start.
            timer.Interval = 1000 * 60;
            timer.Enabled = true;
            timer.Start();
        }

        private static void timer_Tick(object sender, EventArgs e)
        {
            Timer timer = (Timer)sender;
            Form template = (Form)timer.Tag;
            timer.Stop();
            if (template != null && !template.IsDisposed)
            {
                if (template.Visible)
                {
                    MessageBox.Show("Attenzione: tempo di prova del modello scaduto. Riavviare il modello o contattare info@vendor.example per informazioni sull'acquisto", "Tempo di prova scaduto", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                // Setting DialogResult on a form shown with ShowDialog closes it and makes
                // ShowDialog return Cancel, even when the warning was skipped.
                template.DialogResult = DialogResult.Cancel;
            }
        }

        private static string ConvertToSHA1(string readableString)
        {
            // ASCIIEncoding turns any non-ASCII character into '?', so accented letters in name or
            // owner hash as '?'.
            ASCIIEncoding enc = new ASCIIEncoding();
            SHA1 sha1 = new SHA1Managed();
            string encs = Convert.ToBase64String(sha1.ComputeHash(enc.GetBytes(readableString)));
            // The 20-byte SHA-1 becomes 28 Base64 characters ending in '='; UrlEncode escapes '+',
            // '/' and '=', and stored keys are compared in this escaped form.
            return HttpUtility.UrlEncode(encs);
        }

        private static bool IsLicenseCorrect(string templateName)
        {
            object owner = Registry.GetValue(baseRegistryKey, "LicenseOwner", null);
            string licenseOwner = null;
            try
            {
                licenseOwner = (string)owner;
            }
            catch { }

            object licenseValue = Registry.GetValue(baseRegistryKey + "\\Templates\\" + templateName, "LicenseKey", null);
            string license = null;
            try
            {
                license = (string)licenseValue;
            }
            catch { }

            string correct = GetCorrectLicense(templateName, licenseOwner);

            // An absent or non-string stored key is null here, and Equals(null) is false, so it
            // counts as unlicensed.
            if (!correct.Equals(license))
                return false;
            else
                return true;
        }

        public static string GetVersion()
        {
            string version = "";
            try
            {
                Version v = Assembly.GetExecutingAssembly().GetName().Version;
                version = v.ToString(3);
            }
            catch
            {
                version = "1.0.0";
            }
            return version;
        }

        /// <summary>
        /// Gets / sets user custom setting
        /// </summary>
        public static object UserCustomSettings
        {
            get
            {
                Stream stream = null;
                try
                {
                    // GetCallingAssembly ties the file name to the module that reads the property,
                    // so each module assembly has its own .dat file.
                    string app = string.Format(@"{0}\Example_Vendor\{1}.dat", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.GetFileNameWithoutExtension(Assembly.GetCallingAssembly().Location));
                    stream = File.OpenRead(app);
                    // A missing file or failed read is swallowed and the getter returns null, so
                    // null means no saved settings.
                    return formatter.Deserialize(stream);
                }
                catch
                {
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
                return null;
            }
            set
            {
                Stream stream = null;
                try
                {
                    string directoryPath = string.Format(@"{0}\Example_Vendor", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                    Directory.CreateDirectory(directoryPath);
                    string app = string.Format(@"{0}\Example_Vendor\{1}.dat", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.GetFileNameWithoutExtension(Assembly.GetCallingAssembly().Location));
                    // File.Create replaces any earlier file; any exception while writing is
                    // swallowed, so a failed save is silent.
                    stream = File.Create(app);
                    formatter.Serialize(stream, value);
                }
                catch
                {
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
            }
        }

    }

}
