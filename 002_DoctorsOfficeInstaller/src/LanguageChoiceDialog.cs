/*
 * Start-up dialog that lets the user pick Italian or English before the installer runs. The
 * constructor first checks that the program runs from the local computer's security zone; if it
 * does not, it shows a bilingual warning and shuts down. Each button sets the thread's UI and
 * formatting cultures, stores the choice in the registry, and then shows the installer form
 * modally, closing this dialog when that form returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using Brividor.VelriTra;
using System.Security;
using System.Security.Permissions;
using DoctorsOfficeInstaller.Properties;

namespace DoctorsOfficeInstaller
{
  public class LanguageChoiceDialog : System.Windows.Forms.Form
  {

    System.Windows.Forms.Label label1;
    System.Windows.Forms.Label label2;
    System.Windows.Forms.Button italianButton;
    System.Windows.Forms.Button englishButton;
    /// <summary>
    /// Designer container, disposed together with the form in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.italianButton = new System.Windows.Forms.Button();
      this.englishButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(255, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(147, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Please choose your language";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(12, 9);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(131, 13);
      this.label2.TabIndex = 1;
      this.label2.Text = "Prego scelga la sua lingua";
      // 
      // italianButton
      // 
      this.italianButton.Image = global::DoctorsOfficeInstaller.Properties.Resources.flag_italy;
      this.italianButton.Location = new System.Drawing.Point(15, 25);
      this.italianButton.Name = "italianButton";
      this.italianButton.Size = new System.Drawing.Size(232, 116);
      this.italianButton.TabIndex = 2;
      this.italianButton.Text = "Italiano";
      this.italianButton.UseVisualStyleBackColor = true;
      this.italianButton.Click += new System.EventHandler(this.italianButton_Click);
      // 
      // englishButton
      // 
      this.englishButton.Image = global::DoctorsOfficeInstaller.Properties.Resources.flag_england;
      this.englishButton.Location = new System.Drawing.Point(258, 25);
      this.englishButton.Name = "englishButton";
      this.englishButton.Size = new System.Drawing.Size(232, 116);
      this.englishButton.TabIndex = 3;
      this.englishButton.Text = "English";
      this.englishButton.UseVisualStyleBackColor = true;
      this.englishButton.Click += new System.EventHandler(this.englishButton_Click);
      // 
      // LanguageChoiceDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(502, 153);
      this.ControlBox = false;
      this.Controls.Add(this.englishButton);
      this.Controls.Add(this.italianButton);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "LanguageChoiceDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Scelta Lingua - Language Choice";
      this.ResumeLayout(false);
      this.PerformLayout();

    }



    #endregion


    public LanguageChoiceDialog()
    {
      InitializeComponent();
      // Demanding the MyComputer zone identity throws a SecurityException when the program was
      // started from an internet location or a network share, and the catch below turns that into
      // the warning.
      ZoneIdentityPermission zip = new ZoneIdentityPermission(System.Security.SecurityZone.MyComputer);
      try
      {
        zip.Demand();
      }
      catch (SecurityException)
      {
        MessageBox.Show("Attenzione: l'installazione del programma non è stata correttamente salvata sull'hard disk. Per ragioni di sicurezza non è possibile eseguire l'installazione del programma direttamente da internet o da una cartella condivisa su un altro computer. Si prega di scaricare nuovamente l'applicazione se necessario dalla pagina del download, premendo il pulsante destro del mouse sul collegamento e scegliendo dal menu che appare 'Salva come' o 'Salva'. Salvare il file sul Desktop e riavviare nuovamente l'installazione.\r\n\r\nWarning: the installation program hasn't been properly saved on this computer. Please ensure that you're not running the installation from a network drive or from the internet. To properly save the installation from the download webpage, right click on the download link and select 'Save as'. Save the installation program on the Desktop and execute it from there. ", "Doctor's Office",
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
        // Closes and disposes this form and asks the message loop to end, so the caller is left
        // holding a disposed form.
        this.Close();
        this.Dispose();
        Application.Exit();
      }
    }

    private void englishButton_Click(object sender, EventArgs e)
    {
      // The UI culture selects which localized resources load, and CurrentCulture controls number
      // and date formatting. Both are set on this thread before InstallerForm is created.
      Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
      Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
      // Records the choice under HKEY_LOCAL_MACHINE; Registry.SetValue creates the key if it is
      // missing.
      Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice", "StartLanguage", "English");
      this.StartInstaller();
    }

    private void italianButton_Click(object sender, EventArgs e)
    {
      Thread.CurrentThread.CurrentUICulture = new CultureInfo("it");
      Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
      Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice", "StartLanguage", "Italiano");
      this.StartInstaller();
    }

    /// <summary>
    /// Hides this dialog, shows InstallerForm modally, and closes the dialog once that form
    /// returns.
    /// </summary>
    void StartInstaller()
    {
      this.Hide();
      InstallerForm ifrm = new InstallerForm();

      try
      {
        // If the new form disposed itself while it was being constructed, this returns at once and
        // leaves this dialog hidden but open.
        if (ifrm.IsDisposed)
          return;

        ifrm.ShowDialog();
        ifrm.Dispose();
        this.Close();

      }
      catch (Exception ex)
      {
        // Any exception from showing the installer is reported with its stack trace as the text
        // and its message as the caption, and this dialog then stays hidden.
        MessageBox.Show(ex.StackTrace, ex.Message);
      }
    }
  }
}
