/*
 * Runs a setup wizard that moves through tab pages in TabPages order. The constructor fills
 * defaults from resources, the registry and the Files folder. ShowPage is the only route between
 * pages, because tabControl_Selecting cancels any switch made while changingPage is false. Next
 * checks the current page (the server password, the install folder or the logins) before it moves
 * on, and it sends the survey when leaving the Misc page. The install button runs Install, which
 * copies the checked components. On a server it also opens the firewall, sets the TCP port and
 * builds the database, and then it writes the settings to the registry. CreateDatabase connects
 * with the sa password that CheckServer stored on the Server page.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using DoctorsOfficeInstaller.Properties;
using DoctorsOfficeInstaller.it.doctorsoffice.www;

namespace DoctorsOfficeInstaller
{
  /// <summary>
  /// The installation wizard: one tab page per step of TabPages, moved through with the Back and
  /// Next buttons only.
  /// </summary>
  public partial class InstallerForm : Form
  {
    /// <summary>
    /// Parallel arrays of four: index i holds the login boxes of doctor i+1, and only the first
    /// doctorCountNumericUpDown.Value pairs are enabled, checked and read.
    /// </summary>
    TextBox[] doctorLoginTextBoxes;
    TextBox[] secretaryLoginTextBoxes;
    /// <summary>
    /// The program files to install: one subfolder per component, beside the installer.
    /// </summary>
    string filesDirectory = Path.Combine(DatabaseHelper.installerDirectory, "Files");
    /// <summary>
    /// Set only when CheckServer has tried the password successfully; it stays null when this
    /// computer does not keep the database, and then CreateDatabase, the only user of
    /// AdminConnectionString, is never reached.
    /// </summary>
    string saPassword = null;
    /// <summary>
    /// True only inside ShowPage, so tabControl_Selecting lets that one change of SelectedIndex
    /// through.
    /// </summary>
    bool changingPage = false;
    /// <summary>
    /// Once set, Back stays disabled, Next is enabled on MainInstall and Cancel closes without the
    /// warning.
    /// </summary>
    bool installed = false;

    public InstallerForm()
    {
      InitializeComponent();
      // Filled after InitializeComponent, since the text boxes exist only from then on.
      doctorLoginTextBoxes = new TextBox[] { doctorLoginTextBox1, doctorLoginTextBox2, doctorLoginTextBox3, doctorLoginTextBox4 };
      secretaryLoginTextBoxes = new TextBox[] { secretaryLoginTextBox1, secretaryLoginTextBox2, secretaryLoginTextBox3, secretaryLoginTextBox4 };

      eulaTextBox.Text = Resources.EULA;
      instanceTextBox.Text = DatabaseHelper.SqlInstanceName;
      portNumericUpDown.Value = DatabaseHelper.GetSqlServerPortFromRegistry();
      installDirectoryTextBox.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Doctor's Office");
      // The database folder is derived from the default install folder once; choosing another
      // install folder later does not move it.
      databaseDirectoryTextBox.Text = Path.Combine(installDirectoryTextBox.Text, "Database");
      if (Directory.Exists(filesDirectory))
      {
        // Each subfolder name becomes a component, checked by default; Install joins the name back
        // onto filesDirectory to find what to copy.
        foreach (string component in Directory.GetDirectories(filesDirectory))
          componentsCheckedListBox.Items.Add(Path.GetFileName(component), true);
      }
      // Called by hand so the login boxes' Enabled state matches the initial doctor count before
      // the first page is shown.
      doctorCountNumericUpDown_ValueChanged(null, null);
      LogHelper.LogMe("Installer started, version " + Assembly.GetExecutingAssembly().GetName().Version);
      // Goes through ShowPage rather than setting SelectedIndex, so the buttons get their state
      // for the first page.
      ShowPage(TabPages.Intro);
    }

    TabPages CurrentPage
    {
      // Relies on the TabPages values following the tab order, so Back and Next step by
      // subtracting or adding one.
      get { return (TabPages)tabControl.SelectedIndex; }
    }

    void ShowPage(TabPages page)
    {
      changingPage = true;
      tabControl.SelectedIndex = (int)page;
      changingPage = false;
      // No Back on the first page, on the last page, or after installing, since the installed
      // files can't be undone from here.
      backButton.Enabled = page != TabPages.Intro && page != TabPages.End && !installed;
      // Next needs the licence accepted on License and a finished install on MainInstall; on every
      // other page it is enabled.
      nextButton.Enabled = (page != TabPages.License || acceptCheckBox.Checked) && (page != TabPages.MainInstall || installed);
      nextButton.Text = page == TabPages.End ? Resources.ResourceManager.GetString("FinishString", Resources.Culture) : Resources.NextString;
      cancelButton.Visible = page != TabPages.End;
    }

    private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
    {
      // Pages change only through Back and Next, so no step is skipped.
      if (!changingPage)
        e.Cancel = true;
    }

    private void InstallerForm_Load(object sender, EventArgs e)
    {
      CheckLastVersion();
    }

    /// <summary>
    /// Tells on the first page whether a newer version than this one is published.
    /// </summary>
    void CheckLastVersion()
    {
      Version lastVersion = Helpers.GetLastVersion();
      Version thisVersion = Assembly.GetExecutingAssembly().GetName().Version;
      LogHelper.LogMe("Last version published: " + lastVersion);
      // GetLastVersion gives 1.0 when the version file can't be read.
      if (lastVersion == new Version(1, 0))
        versionLabel.Text = Resources.CantGetVersionString;
      else if (lastVersion > thisVersion)
        versionLabel.Text = String.Format(Resources.PossibleUpdateString, lastVersion);
      else
        versionLabel.Text = "";
    }

    private void acceptCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Only reachable on the License page, so this keeps the same rule ShowPage applies there.
      nextButton.Enabled = acceptCheckBox.Checked;
    }

    private void doctorCountNumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      for (int i = 0; i < doctorLoginTextBoxes.Length; i++)
      {
        // With a value of 2, for example, boxes 0 and 1 of each array are enabled and 2 and 3
        // disabled.
        doctorLoginTextBoxes[i].Enabled = i < doctorCountNumericUpDown.Value;
        secretaryLoginTextBoxes[i].Enabled = i < doctorCountNumericUpDown.Value;
      }
    }

    private void installDirectoryBrowseButton_Click(object sender, EventArgs e)
    {
      FolderBrowserDialog fbd = new FolderBrowserDialog();
      if (fbd.ShowDialog() == DialogResult.OK)
        installDirectoryTextBox.Text = fbd.SelectedPath;
      fbd.Dispose();
    }

    private void backButton_Click(object sender, EventArgs e)
    {
      // No lower bound check is needed because Back is disabled on Intro.
      ShowPage(CurrentPage - 1);
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
      LogHelper.LogMe("Installation cancelled on page " + CurrentPage);
      // After a successful install, closing needs no warning.
      if (!installed)
        MessageBox.Show(Resources.InstallationNotCompletedString, Resources.WarningString, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      Close();
    }

    private void nextButton_Click(object sender, EventArgs e)
    {
      // Pages not listed here simply advance.
      switch (CurrentPage)
      {
        case TabPages.Server:
          if (!CheckServer())
            return;
          break;
        case TabPages.Components:
          // Only emptiness is checked; Install resolves the text with GetFullPath, and an
          // exception from there ends up in installButton_Click's catch.
          if (installDirectoryTextBox.Text.Trim().Length == 0)
          {
            errorProvider.SetError(installDirectoryTextBox, Resources.MissingString);
            return;
          }
          break;
        case TabPages.DoctorsConfig:
          if (!CheckLogins())
            return;
          break;
        case TabPages.Misc:
          // The survey goes out as the Misc page is left; SendSurvey catches its own errors, so
          // the wizard always moves on.
          SendSurvey();
          break;
        case TabPages.End:
          DialogResult = DialogResult.OK;
          Close();
          return;
      }
      // Clears marks left by an earlier failed attempt on this page before moving on.
      errorProvider.Clear();
      ShowPage(CurrentPage + 1);
    }

    /// <summary>
    /// On the computer that keeps the database, asks for the sa password (turning on mixed login
    /// when it is off) and tries it; a wrong or empty one keeps the wizard on this page.
    /// </summary>
    bool CheckServer()
    {
      // Stored even for a client install, because Install writes the instance name to the registry
      // either way.
      DatabaseHelper.SqlInstanceName = instanceTextBox.Text.Trim();
      if (!serverCheckBox.Checked)
        return true;
      if (databaseDirectoryTextBox.Text.Trim().Length == 0)
      {
        errorProvider.SetError(databaseDirectoryTextBox, Resources.MissingString);
        return false;
      }

      // A null result stops here with no message of its own; an empty one gets the message below.
      string password = DatabaseHelper.CheckMixedLoginAndAdminPassword();
      if (password == null)
        return false;
      if (password.Length == 0)
      {
        MessageBox.Show(Resources.PleaseWriteSQLPasswordString, Resources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      if (!DatabaseHelper.CheckSQLAdminPassword(password))
      {
        LogHelper.LogMe("Wrong sa password for instance " + DatabaseHelper.SqlInstanceName);
        MessageBox.Show(Resources.InvalidPasswordString, Resources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      saPassword = password;
      return true;
    }

    bool CheckLogins()
    {
      errorProvider.Clear();
      // Only the enabled pairs are checked, so text left in disabled boxes does not matter.
      for (int i = 0; i < doctorCountNumericUpDown.Value; i++)
      {
        // Both boxes of a pair must be filled; the first empty pair stops the check with a single
        // warning.
        if (doctorLoginTextBoxes[i].Text.Trim().Length == 0 || secretaryLoginTextBoxes[i].Text.Trim().Length == 0)
        {
          MessageBox.Show(Resources.NoSecretariesNamesString, Resources.WarningString, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        if (!Helpers.IsTextAlphaAndNumbers(doctorLoginTextBoxes[i], errorProvider, false)
          || !Helpers.IsTextAlphaAndNumbers(secretaryLoginTextBoxes[i], errorProvider, false))
          return false;
      }
      return true;
    }

    /// <summary>
    /// Logins as 008's DatabaseHelper keeps them: the doctor at i*2, the secretary at i*2+1.
    /// </summary>
    string[] Logins
    {
      get
      {
        // Three doctors give six entries: doctor 3 at index 4 and that doctor's secretary at index
        // 5.
        int doctorCount = (int)doctorCountNumericUpDown.Value;
        string[] logins = new string[doctorCount * 2];
        for (int i = 0; i < doctorCount; i++)
        {
          logins[i * 2] = doctorLoginTextBoxes[i].Text.Trim();
          logins[i * 2 + 1] = secretaryLoginTextBoxes[i].Text.Trim();
        }
        return logins;
      }
    }

    private void installButton_Click(object sender, EventArgs e)
    {
      // Install runs on the UI thread and Status pumps messages, so the buttons are disabled to
      // keep clicks from starting another step meanwhile.
      installButton.Enabled = false;
      backButton.Enabled = false;
      cancelButton.Enabled = false;
      Cursor = Cursors.WaitCursor;
      try
      {
        Install();
        // Reached only if Install returned without throwing.
        installed = true;
        Status(Resources.InstallCompletedString);
      }
      catch (Exception ex)
      {
        LogHelper.LogException(ex, "*** INSTALLATION FAILED ***");
        Status(Resources.InstallationNotCompletedString);
        // Scripts run through SMO by reflection: the server's own message is the innermost one.
        MessageBox.Show(ex.GetBaseException().Message, Resources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
        // The install can be tried again; nothing copied or written before the error is removed.
        installButton.Enabled = true;
      }
      finally
      {
        Cursor = Cursors.Default;
        cancelButton.Enabled = true;
        // Reapplies the page's button rules, so Next becomes usable only when installed is true.
        ShowPage(TabPages.MainInstall);
      }
    }

    void Status(string text)
    {
      LogHelper.LogMe(text);
      statusListBox.Items.Add(text);
      // Selecting the last line scrolls the list to the newest status.
      statusListBox.SelectedIndex = statusListBox.Items.Count - 1;
      // Lets the list repaint between long steps that run on the UI thread.
      Application.DoEvents();
    }

    /// <summary>
    /// Copies the chosen components, creates the database on the server and writes the values the
    /// suite's programs read.
    /// </summary>
    void Install()
    {
      string installDirectory = Path.GetFullPath(installDirectoryTextBox.Text.Trim());
      int port = (int)portNumericUpDown.Value;
      Status(Resources.InstallationInProgressString);
      Directory.CreateDirectory(installDirectory);
      foreach (string component in componentsCheckedListBox.CheckedItems)
      {
        Status(component);
        // Components are copied in list order, each one into the same install folder.
        Helpers.CopyDirectoryRecursively(Path.Combine(filesDirectory, component), installDirectory, false);
      }

      if (serverCheckBox.Checked)
      {
        if (firewallCheckBox.Checked)
          DatabaseHelper.OpenWindowsFirewallForSQLServer();
        // The port is set even when the user kept the value read from the registry at start.
        DatabaseHelper.SetTcpPorts(port);
        Status("MedicalCabinet");
        CreateDatabase();
      }

      string[] logins = Logins;
      string key = DatabaseHelper.baseRegistryKey;
      Registry.SetValue(key, "InstallationDirectory", installDirectory);
      Registry.SetValue(key, "SQLInstanceName", DatabaseHelper.SqlInstanceName);
      Registry.SetValue(key, "SqlServerPort", port, RegistryValueKind.DWord);
      Registry.SetValue(key, "IsServer", serverCheckBox.Checked ? 1 : 0, RegistryValueKind.DWord);
      // Equals the doctor count, since Logins holds two entries per doctor.
      Registry.SetValue(key, "DoctorCount", logins.Length / 2, RegistryValueKind.DWord);
      if (serverCheckBox.Checked)
        Registry.SetValue(key, "DatabaseDirectory", Path.GetFullPath(databaseDirectoryTextBox.Text.Trim()));
      for (int i = 0; i < logins.Length / 2; i++)
      {
        // Each doctor gets a numbered subkey starting at 1: key\1 holds logins[0] and logins[1],
        // key\2 holds logins[2] and logins[3].
        Registry.SetValue(key + @"\" + (i + 1), "DoctorLogin", logins[i * 2]);
        Registry.SetValue(key + @"\" + (i + 1), "SecretaryLogin", logins[i * 2 + 1]);
      }
      LogHelper.LogMe("Registry values written");
    }

    string AdminConnectionString
    {
      get
      {
        SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
        // Always the local machine, since the database is created only when this computer is the
        // server.
        connBuilder.DataSource = string.Format("localhost\\{0}", DatabaseHelper.SqlInstanceName);
        connBuilder.UserID = "sa";
        connBuilder.Password = saPassword;
        return connBuilder.ConnectionString;
      }
    }

    /// <summary>
    /// Creates MedicalCabinet the way DatabaseManager's creation form does: the DatabaseCreation
    /// script for the first doctor, SecondDoctor for each further one, then the role rights.
    /// </summary>
    void CreateDatabase()
    {
      string folder = Path.GetFullPath(databaseDirectoryTextBox.Text.Trim());
      string[] logins = Logins;
      int doctorCount = logins.Length / 2;
      Directory.CreateDirectory(folder);
      DatabaseHelper.UncompressDirectory(folder);

      // A database left by an earlier installation is kept if the user wants it; otherwise the
      // installation stops here.
      if (Convert.ToInt32(DatabaseHelper.ExecuteQuery("SELECT COUNT(*) FROM sys.databases WHERE name = 'MedicalCabinet'", AdminConnectionString, true)) > 0)
      {
        LogHelper.LogMe("MedicalCabinet already exists");
        // Yes keeps the existing database and skips both creation and the role script, and Install
        // then still writes the registry; No throws, so installButton_Click reports the install as
        // failed.
        if (MessageBox.Show(Resources.DBExistingQuestionString, Resources.WarningString, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          return;
        throw new InvalidOperationException(Resources.DBAlreadyExistingString);
      }

      string createStringDB = Resources.DatabaseCreation;
      string mediaDirectory = Path.Combine(folder, "Media-1");
      Directory.CreateDirectory(mediaDirectory);

      // Each bracketed placeholder is replaced before its bare form, as an identifier with ]
      // doubled ("Ann]a" becomes [Ann]]a]); the bare form then becomes a string literal with '
      // doubled. The reverse order would leave literal-escaped text inside the brackets.
      createStringDB = Regex.Replace(createStringDB, @"\[°FirstDoctorLogin°\]", "[" + logins[0].Replace("]", "]]") + "]");
      createStringDB = Regex.Replace(createStringDB, @"°FirstDoctorLogin°", logins[0].Replace("'", "''"));
      createStringDB = Regex.Replace(createStringDB, @"°D_Password°", "default");
      createStringDB = Regex.Replace(createStringDB, @"\[°FirstSecretaryLogin°\]", "[" + logins[1].Replace("]", "]]") + "]");
      createStringDB = Regex.Replace(createStringDB, @"°FirstSecretaryLogin°", logins[1].Replace("'", "''"));
      createStringDB = Regex.Replace(createStringDB, @"°S_Password°", "default");
      // The paths go into string literals, hence the doubled quotes.
      createStringDB = Regex.Replace(createStringDB, @"°MedicalCabinetMediaPath°", mediaDirectory.Replace("'", "''"));
      createStringDB = Regex.Replace(createStringDB, @"°MedicalCabinetDatabasePath°", folder.Replace("'", "''"));
      if (unicodeCheckBox.Checked)
        createStringDB = DatabaseHelper.ReplaceTextUnicodeFields(createStringDB);
      // The first doctor's Doctors row follows a GO, so it runs as its own batch with DoctorIndex
      // 1.
      createStringDB += DoctorInsert(logins[0], 1);

      try
      {
        // The script names the Administrators group in English; the server may call it otherwise.
        string localizedBuiltinAdminGroup = (string)DatabaseHelper.ExecuteQuery("select suser_sname(0x01020000000000052000000020020000)", AdminConnectionString, true);
        // If the lookup returns nothing or throws, the English group name stays in the script.
        if (String.IsNullOrEmpty(localizedBuiltinAdminGroup) == false)
          createStringDB = createStringDB.Replace("[Builtin\\Administrators]", "[" + localizedBuiltinAdminGroup + "]");
      }
      catch (Exception x)
      {
        LogHelper.LogMe("Error while getting localized builtin\\admin: " + x.Message);
      }

      LogHelper.LogMe("Creating database in " + folder);
      // An exception here ends CreateDatabase before any further doctor or the role rights are
      // added.
      DatabaseHelper.ExecuteQuery(createStringDB, AdminConnectionString, false);

      // Starts at 1 because doctor 1 came from the DatabaseCreation script above.
      for (int i = 1; i < doctorCount; i++)
      {
        // With three doctors the loop runs for i = 1 and 2, using Media-2 and Media-3 and
        // logins[2] to logins[5].
        string currentDoctorIndex = (i + 1).ToString();
        mediaDirectory = Path.Combine(folder, "Media-" + currentDoctorIndex);
        Directory.CreateDirectory(mediaDirectory);

        // Locations and custom colours are shared by all doctors, as in a new DatabaseManager setup.
        string createStringDBClone = Resources.SecondDoctor + @"
GO
UPDATE Users SET LocationsTableName = 'Locations'
GO
UPDATE Users SET ColoursTableName = 'ScheduleCustomColours'
GO
";
        createStringDBClone = Regex.Replace(createStringDBClone, @"\[°SecondDoctorLogin°\]", "[" + logins[i * 2].Replace("]", "]]") + "]");
        createStringDBClone = Regex.Replace(createStringDBClone, @"°SecondDoctorLogin°", logins[i * 2].Replace("'", "''"));
        createStringDBClone = Regex.Replace(createStringDBClone, @"\[°SecondSecretaryLogin°\]", "[" + logins[i * 2 + 1].Replace("]", "]]") + "]");
        createStringDBClone = Regex.Replace(createStringDBClone, @"°SecondSecretaryLogin°", logins[i * 2 + 1].Replace("'", "''"));
        createStringDBClone = Regex.Replace(createStringDBClone, @"°D_Password°", "default");
        createStringDBClone = Regex.Replace(createStringDBClone, @"°S_Password°", "default");
        createStringDBClone = Regex.Replace(createStringDBClone, @"°MedicalCabinetMediaPath°", mediaDirectory.Replace("'", "''"));
        // Objects of the extra doctors get the suffixes _2, _3 and so on.
        createStringDBClone = Regex.Replace(createStringDBClone, @"°SecondaryObject°", "_" + currentDoctorIndex);
        createStringDBClone = Regex.Replace(createStringDBClone, @"°DoctorIndex°", currentDoctorIndex);
        if (unicodeCheckBox.Checked)
          createStringDBClone = DatabaseHelper.ReplaceTextUnicodeFields(createStringDBClone);
        // The Doctors row carries the doctor's number, i + 1.
        createStringDBClone += DoctorInsert(logins[i * 2], i + 1);

        LogHelper.LogMe("Creating doctor " + currentDoctorIndex);
        DatabaseHelper.ExecuteQuery(createStringDBClone, AdminConnectionString, false);
      }

      string script = "USE MedicalCabinet\r\n";
      // Each ordered pair of different doctors gets one copy of SecurityRoleUpdate, so two doctors
      // give (1,2) and (2,1). The role suffix is always _i, while the table suffix is empty for
      // doctor 1 and _j for the others, matching the names given through °SecondaryObject°.
      for (int i = 1; i <= doctorCount; i++)
      {
        for (int j = 1; j <= doctorCount; j++)
        {
          if (i == j)
            continue;
          string tempScript = Resources.SecurityRoleUpdate.Replace("_roleIndex", "_" + i);
          script += tempScript.Replace("_tableIndex", j > 1 ? "_" + j : "");
        }
      }
      // With a single doctor the loops add nothing and only the USE line is sent.
      DatabaseHelper.ExecuteQuery(script, AdminConnectionString, false);
      LogHelper.LogMe("Database created");
    }

    /// <summary>
    /// The doctor's row: the login's words are name, surname and title, a single word is the
    /// surname.
    /// </summary>
    static string DoctorInsert(string login, int doctorIndex)
    {
      string title = "", name = "", surname = "";
      // "Mario Rossi Dr" gives name Mario, surname Rossi and title Dr, while "Rossi" gives only
      // the surname. Words past the third are dropped, and a double space produces an empty word
      // that takes that word's place.
      string[] subvalues = login.Split(' ');
      if (subvalues.Length == 1)
        surname = subvalues[0];
      else
      {
        name = subvalues[0];
        surname = subvalues[1];
        if (subvalues.Length > 2)
          title = subvalues[2];
      }
      // The text values are escaped for their quotes, and the index is formatted as a plain
      // number.
      return string.Format(@"
GO
INSERT INTO Doctors (DoctorIndex, Title, Surname, [Name]) VALUES({0}, '{1}', '{2}', '{3}')", doctorIndex, DatabaseHelper.EscapeSQLString(title), DatabaseHelper.EscapeSQLString(surname), DatabaseHelper.EscapeSQLString(name));
    }

    /// <summary>
    /// Sends the answers of the survey page, and the installation log when asked to, to the
    /// feedback service. A failure is only logged: the installation is done by now.
    /// </summary>
    void SendSurvey()
    {
      // Nothing is sent when both survey fields are blank and the log box is unchecked.
      if (howComboBox.Text.Length == 0 && commentTextBox.Text.Length == 0 && !sendLogCheckBox.Checked)
        return;
      string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      // The "s" format gives a sortable local time with no time zone.
      string when = DateTime.Now.ToString("s");
      // The first doctor's login identifies the installation in the feedback.
      string who = doctorLoginTextBox1.Text.Trim();
      string hardware = Helpers.GetHardwareInfo();
      int userCount = (int)doctorCountNumericUpDown.Value;
      try
      {
        SurveyService service = new SurveyService();
        service.HowWeFoundYouSurvey(howComboBox.Text, commentTextBox.Text, who, when, hardware, userCount, serverCheckBox.Checked, version);
        if (sendLogCheckBox.Checked)
          service.SendInstallationLog(commentTextBox.Text, who, when, hardware, userCount, serverCheckBox.Checked, version, LogHelper.ReadLog());
        service.Dispose();
        LogHelper.LogMe("Survey sent");
      }
      catch (Exception ex)
      {
        LogHelper.LogException(ex, "Survey not sent");
      }
    }
  }
}
