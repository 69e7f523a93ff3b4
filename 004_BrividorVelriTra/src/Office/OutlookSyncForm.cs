/*
 * Synchronises appointments and contacts in both directions between Outlook's default Calendar and
 * Contacts folders, reached through Office interop, and a database reached through
 * OutlookSyncDataProvider; two radio buttons pick the direction. Each sync button runs one pass.
 * The pass turns the date and scope controls into range and TriState fields, reads both sides, and
 * pairs items by the SabAppointmentID and SabContactID user properties stored on Outlook items. It
 * then builds Create, Modify and Delete operations, shows them in OutlookRecapDialog and, on OK,
 * applies contacts first and appointments second, optionally asking per item. The helper methods
 * share the per-pass fields (item lists, TriState choices, outlookApplication and the ID caches),
 * so they only work while a pass runs, and OutlookSyncOptions seeds the controls and gets the
 * choices back on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Excel = Microsoft.Office.Interop.Excel;

namespace Brividor.VelriTra.Office
{
    /// <summary>
    /// The list, range, choice and cache fields are refilled by each sync pass that gets past its
    /// checks. Options, the two custom dates and renameInvalidContacts live for the whole form.
    /// Once the Cancel path in CreateDBContact turns renameInvalidContacts to Yes or No, it keeps
    /// that value for the form's lifetime.
    /// </summary>
    public class OutlookSyncForm : Form
    {
        #region variables
        /// <summary>
        /// Designer container; InitializeComponent registers errorProvider1 in it, and Dispose
        /// releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Starts as a default OutlookSyncOptions. The Options setter swaps it and
        /// OutlookSyncForm_FormClosing writes the current control choices back into it. Its
        /// appointmentCustomProperties and contactCustomProperties lists name the extra user
        /// properties that are copied and compared, and addContactInSubject makes
        /// GetDBAppointmentSubject prefix the first contact's name.
        /// </summary>
        private OutlookSyncOptions options = new OutlookSyncOptions();

        /// <summary>
        /// Outlook calendar items whose Start falls in [fromDate, toDate); null when a pass skips
        /// appointments. CreateOutlookAppointment appends to it and DeleteOutlookAppointment
        /// removes from it, so later lookups in the same pass see those changes.
        /// </summary>
        private List<Outlook._AppointmentItem> outlookAppointments = null;
        /// <summary>
        /// Outlook contacts for the pass: the whole Contacts folder, or, in the Outlook-to-database
        /// pass with scope Some, only the first contact linked to each appointment read. Null when
        /// contacts are not part of the pass.
        /// </summary>
        private List<Outlook._ContactItem> outlookContacts = null;

        /// <summary>
        /// Database appointments and contacts for the pass. Each pass replaces them with empty
        /// lists before reading, so the Count reads that size the progress bar still work when a
        /// kind is skipped. The create and delete helpers keep them in step with the database.
        /// </summary>
        private List<GenericAppointment> genericAppointments = null;
        private List<GenericContact> genericContacts = null;

        private DateTime minSmallDateTime = new DateTime(1900, 1, 1);
        private DateTime maxSmallDateTime = new DateTime(2078, 1, 1);

        /// <summary>
        /// Fixed spans subtracted from today's midnight by the From presets: a month is 30 days,
        /// two months 61, six months 183 and a year 365. The To presets use AddMonths and AddYears
        /// instead, so the two ends are not symmetric. On the 10th, AMonthAgo goes back exactly 30
        /// days, while OneMonthFromNow gives the 10th of next month.
        /// </summary>
        private TimeSpan oneDay = new TimeSpan(24, 0, 0);
        private TimeSpan fourDays = new TimeSpan(4, 0, 0, 0);
        private TimeSpan oneWeek = new TimeSpan(7, 0, 0, 0);
        private TimeSpan twoWeeks = new TimeSpan(14, 0, 0, 0);
        private TimeSpan oneMonth = new TimeSpan(30, 0, 0, 0);
        private TimeSpan twoMonths = new TimeSpan(61, 0, 0, 0);
        private TimeSpan sixMonths = new TimeSpan(183, 0, 0, 0);
        private TimeSpan oneYear = new TimeSpan(365, 0, 0, 0);

        /// <summary>
        /// Dates picked in DateDialog through the custom-date combo entries; both start as the
        /// moment the form was built. They are shared by the two directions, so a custom date
        /// picked in one group is also the one the other group's CustomDate preset uses.
        /// </summary>
        private DateTime customFromDate = DateTime.Now;
        private DateTime customToDate = DateTime.Now;

        /// <summary>
        /// ID caches filled as a side effect of GetOutlookContactId and GetOutlookAppointmentId,
        /// mapping a SabContactID or SabAppointmentID value to the Outlook item that carried it.
        /// When two items carry the same ID, the later one resolved replaces the earlier. The
        /// caches hold item references, so ClearIDCache must empty them whenever items are created
        /// or deleted.
        /// </summary>
        private Dictionary<int, Outlook._ContactItem> outlookContactsByID = new Dictionary<int, Outlook._ContactItem>();
        private Dictionary<int, Outlook._AppointmentItem> outlookAppointmentsByID = new Dictionary<int, Outlook._AppointmentItem>();
        /// <summary>
        /// IDs for which FindOutlookAppointmentById and FindOutlookContactById answer null at once,
        /// without scanning; ClearIDCache empties them with the rest of the cache.
        /// </summary>
        private List<int> missingOutlookAppointmentsIDs = new List<int>();
        private List<int> missingOutlookContactsIDs = new List<int>();

        /// <summary>
        /// Outlook items already found to have no usable ID (missing property, unparsable value or
        /// 0). GetOutlookContactId and GetOutlookAppointmentId return 0 for them without reading
        /// user properties again.
        /// </summary>
        private List<Outlook._ContactItem> outlookContactsWithoutID = new List<Outlook._ContactItem>();
        private List<Outlook._AppointmentItem> outlookAppointmentsWithoutID = new List<Outlook._AppointmentItem>();

        /// <summary>
        /// Set to false only when the From preset is DontSynchronize; the pass then skips reading
        /// and comparing appointments.
        /// </summary>
        private bool syncAppointments = true;

        /// <summary>
        /// The database side; every read and write of database records in this form goes through
        /// it. The constructor rejects null.
        /// </summary>
        private OutlookSyncDataProvider dataProvider = null;

        /// <summary>
        /// Range for the pass: GetOutlookAppointments keeps items with Start &gt;= fromDate and
        /// &lt; toDate, and the same pair is handed to dataProvider.GetAppointmentsInRange.
        /// </summary>
        private DateTime fromDate;
        private DateTime toDate;

        /// <summary>
        /// Contact scope read from the radio buttons: Yes means all contacts, No none, Some only
        /// those tied to the appointments in range. Contact deletions are proposed only under Yes,
        /// because under Some one side holds just part of the contacts.
        /// </summary>
        private TriState contactsToSync;
        /// <summary>
        /// Per-operation policies: No means the operation is never built, Yes applies it, and Some
        /// asks with a Yes/No box for each item after the recap dialog.
        /// </summary>
        private TriState howToSyncNew;
        private TriState howToSyncModify;
        private TriState howToSyncDelete;
        /// <summary>
        /// Policy for Outlook contacts with no last name in CreateDBContact. Starts at Some, which
        /// asks each time; answering Cancel and then the follow-up question fixes it to Yes or No
        /// for the rest of the form's life.
        /// </summary>
        private TriState renameInvalidContacts = TriState.Some;

        /// <summary>
        /// Re-entrancy guards for the date combo handlers: those handlers insert, remove and
        /// reselect items, which raises SelectedIndexChanged again. Each flag is shared by the
        /// matching combo in both groups.
        /// </summary>
        private bool acceptToComboBoxSelectionEvents = true;
        private bool acceptFromComboBoxSelectionEvents = true;
        /// <summary>
        /// Outlook instance created anew at the start of each pass's read phase. The folder reads
        /// and the CreateOutlook helpers reach the default Calendar and Contacts folders through
        /// its Session.
        /// </summary>
        private Outlook._Application outlookApplication;
        #endregion
        #region interface
        #region controlli
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.GroupBox doOuGroupBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button dbToOutlookSyncButton;
        private System.Windows.Forms.RadioButton dbOuNoContactsRadioButton;
        private System.Windows.Forms.RadioButton dbOuSomeContactsRadioButton;
        private System.Windows.Forms.RadioButton dbOuAllContactsRadioButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label dbOuHowLabel;
        private System.Windows.Forms.Panel dbOuHowPanel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton dbOuCreateNoRadioButton;
        private System.Windows.Forms.RadioButton dbOuCreateAskRadioButton;
        private System.Windows.Forms.RadioButton dbOuCreateYesRadioButton;
        private System.Windows.Forms.RadioButton doOuDeleteNoRadioButton;
        private System.Windows.Forms.RadioButton doOuDeleteAskRadioButton;
        private System.Windows.Forms.RadioButton doOuDeleteYesRadioButton;
        private System.Windows.Forms.RadioButton doOuModifyNoRadioButton;
        private System.Windows.Forms.RadioButton doOuModifyAskRadioButton;
        private System.Windows.Forms.RadioButton doOuModifyYesRadioButton;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button doOuHowButton;
        private System.Windows.Forms.ComboBox doOuToDateComboBox;
        private System.Windows.Forms.ComboBox doOuFromDateComboBox;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.GroupBox ouDoGroupBox;
        private System.Windows.Forms.Label ouDoHowLabel;
        private System.Windows.Forms.Button ouDoHowButton;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox ouDoToDateComboBox;
        private System.Windows.Forms.ComboBox ouDoFromDateComboBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.RadioButton ouDoNoPatientsRadioButton;
        private System.Windows.Forms.RadioButton ouDoAllPatientsRadioButton;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.RadioButton ouDoSomePatientsRadioButton;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button outlookToDoSyncButton;
        private System.Windows.Forms.Panel ouDoHowPanel;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.RadioButton ouDoModifyYesRadioButton;
        private System.Windows.Forms.RadioButton ouDoModifyAskRadioButton;
        private System.Windows.Forms.RadioButton ouDoModifyNoRadioButton;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.PictureBox pictureBox13;
        private System.Windows.Forms.RadioButton ouDoDeleteNoRadioButton;
        private System.Windows.Forms.RadioButton ouDoDeleteYesRadioButton;
        private System.Windows.Forms.RadioButton ouDoDeleteAskRadioButton;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.PictureBox pictureBox14;
        private System.Windows.Forms.PictureBox pictureBox15;
        private System.Windows.Forms.RadioButton ouDoCreateYesRadioButton;
        private System.Windows.Forms.RadioButton ouDoCreateNoRadioButton;
        private System.Windows.Forms.RadioButton ouDoCreateAskRadioButton;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.RadioButton doOuRadioButton;
        private System.Windows.Forms.RadioButton ouDoRadioButton;
        #endregion
        /// <summary>
        /// Standard designer dispose: owned components are released only on an explicit Dispose,
        /// not from a finalizer, and then the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds two mirrored groups, one holding dbToOutlookSyncButton and one holding
        /// outlookToDoSyncButton. Each has a From combo of 11 entries, a To combo of 8, three
        /// contact-scope radio buttons and a how panel with Yes, Ask and No choices for create,
        /// modify and delete; texts, sizes and visibility come from the resource file. Designer
        /// defaults are all contacts, create Yes, modify Yes, delete Ask and the
        /// database-to-Outlook group selected, and SetupInterface then overrides them from options.
        /// Both direction radio buttons share ouDoRadioButton_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookSyncForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.doOuGroupBox = new System.Windows.Forms.GroupBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.doOuToDateComboBox = new System.Windows.Forms.ComboBox();
            this.doOuFromDateComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dbOuNoContactsRadioButton = new System.Windows.Forms.RadioButton();
            this.dbOuAllContactsRadioButton = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.dbOuSomeContactsRadioButton = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dbToOutlookSyncButton = new System.Windows.Forms.Button();
            this.doOuHowButton = new System.Windows.Forms.Button();
            this.dbOuHowLabel = new System.Windows.Forms.Label();
            this.dbOuHowPanel = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.doOuModifyYesRadioButton = new System.Windows.Forms.RadioButton();
            this.doOuModifyAskRadioButton = new System.Windows.Forms.RadioButton();
            this.doOuModifyNoRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.doOuDeleteNoRadioButton = new System.Windows.Forms.RadioButton();
            this.doOuDeleteYesRadioButton = new System.Windows.Forms.RadioButton();
            this.doOuDeleteAskRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.dbOuCreateYesRadioButton = new System.Windows.Forms.RadioButton();
            this.dbOuCreateNoRadioButton = new System.Windows.Forms.RadioButton();
            this.dbOuCreateAskRadioButton = new System.Windows.Forms.RadioButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.ouDoGroupBox = new System.Windows.Forms.GroupBox();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ouDoToDateComboBox = new System.Windows.Forms.ComboBox();
            this.ouDoFromDateComboBox = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.ouDoNoPatientsRadioButton = new System.Windows.Forms.RadioButton();
            this.ouDoAllPatientsRadioButton = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.ouDoSomePatientsRadioButton = new System.Windows.Forms.RadioButton();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.outlookToDoSyncButton = new System.Windows.Forms.Button();
            this.ouDoHowButton = new System.Windows.Forms.Button();
            this.ouDoHowLabel = new System.Windows.Forms.Label();
            this.ouDoHowPanel = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.ouDoModifyYesRadioButton = new System.Windows.Forms.RadioButton();
            this.ouDoModifyAskRadioButton = new System.Windows.Forms.RadioButton();
            this.ouDoModifyNoRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.pictureBox13 = new System.Windows.Forms.PictureBox();
            this.ouDoDeleteNoRadioButton = new System.Windows.Forms.RadioButton();
            this.ouDoDeleteYesRadioButton = new System.Windows.Forms.RadioButton();
            this.ouDoDeleteAskRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.pictureBox14 = new System.Windows.Forms.PictureBox();
            this.pictureBox15 = new System.Windows.Forms.PictureBox();
            this.ouDoCreateYesRadioButton = new System.Windows.Forms.RadioButton();
            this.ouDoCreateNoRadioButton = new System.Windows.Forms.RadioButton();
            this.ouDoCreateAskRadioButton = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.doOuRadioButton = new System.Windows.Forms.RadioButton();
            this.ouDoRadioButton = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.doOuGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            this.panel2.SuspendLayout();
            this.dbOuHowPanel.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.ouDoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            this.panel3.SuspendLayout();
            this.ouDoHowPanel.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.AliceBlue;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = Brividor.VelriTra.Properties.Resources.exchange;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // doOuGroupBox
            // 
            this.doOuGroupBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.doOuGroupBox.Controls.Add(this.pictureBox8);
            this.doOuGroupBox.Controls.Add(this.label9);
            this.doOuGroupBox.Controls.Add(this.label8);
            this.doOuGroupBox.Controls.Add(this.label6);
            this.doOuGroupBox.Controls.Add(this.panel2);
            this.doOuGroupBox.Controls.Add(this.dbToOutlookSyncButton);
            this.doOuGroupBox.Controls.Add(this.doOuHowButton);
            this.doOuGroupBox.Controls.Add(this.dbOuHowLabel);
            this.doOuGroupBox.Controls.Add(this.dbOuHowPanel);
            resources.ApplyResources(this.doOuGroupBox, "doOuGroupBox");
            this.doOuGroupBox.Name = "doOuGroupBox";
            this.doOuGroupBox.TabStop = false;
            // 
            // pictureBox8
            // 
            resources.ApplyResources(this.pictureBox8, "pictureBox8");
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.TabStop = false;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.Navy;
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Navy;
            this.label8.Name = "label8";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.doOuToDateComboBox);
            this.panel2.Controls.Add(this.doOuFromDateComboBox);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.dbOuNoContactsRadioButton);
            this.panel2.Controls.Add(this.dbOuAllContactsRadioButton);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.dbOuSomeContactsRadioButton);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label3);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // doOuToDateComboBox
            // 
            this.doOuToDateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.doOuToDateComboBox.FormattingEnabled = true;
            this.doOuToDateComboBox.Items.AddRange(new object[] {
            resources.GetString("doOuToDateComboBox.Items"),
            resources.GetString("doOuToDateComboBox.Items1"),
            resources.GetString("doOuToDateComboBox.Items2"),
            resources.GetString("doOuToDateComboBox.Items3"),
            resources.GetString("doOuToDateComboBox.Items4"),
            resources.GetString("doOuToDateComboBox.Items5"),
            resources.GetString("doOuToDateComboBox.Items6"),
            resources.GetString("doOuToDateComboBox.Items7")});
            resources.ApplyResources(this.doOuToDateComboBox, "doOuToDateComboBox");
            this.doOuToDateComboBox.Name = "doOuToDateComboBox";
            this.doOuToDateComboBox.SelectedIndexChanged += new System.EventHandler(this.toDateComboBox_SelectedIndexChanged);
            // 
            // doOuFromDateComboBox
            // 
            this.doOuFromDateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.doOuFromDateComboBox.FormattingEnabled = true;
            this.doOuFromDateComboBox.Items.AddRange(new object[] {
            resources.GetString("doOuFromDateComboBox.Items"),
            resources.GetString("doOuFromDateComboBox.Items1"),
            resources.GetString("doOuFromDateComboBox.Items2"),
            resources.GetString("doOuFromDateComboBox.Items3"),
            resources.GetString("doOuFromDateComboBox.Items4"),
            resources.GetString("doOuFromDateComboBox.Items5"),
            resources.GetString("doOuFromDateComboBox.Items6"),
            resources.GetString("doOuFromDateComboBox.Items7"),
            resources.GetString("doOuFromDateComboBox.Items8"),
            resources.GetString("doOuFromDateComboBox.Items9"),
            resources.GetString("doOuFromDateComboBox.Items10")});
            resources.ApplyResources(this.doOuFromDateComboBox, "doOuFromDateComboBox");
            this.doOuFromDateComboBox.Name = "doOuFromDateComboBox";
            this.doOuFromDateComboBox.SelectedIndexChanged += new System.EventHandler(this.fromDateComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.LightBlue;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Image = Brividor.VelriTra.Properties.Resources.users2;
            this.label2.Name = "label2";
            // 
            // dbOuNoContactsRadioButton
            // 
            resources.ApplyResources(this.dbOuNoContactsRadioButton, "dbOuNoContactsRadioButton");
            this.dbOuNoContactsRadioButton.Name = "dbOuNoContactsRadioButton";
            this.dbOuNoContactsRadioButton.UseVisualStyleBackColor = true;
            // 
            // dbOuAllContactsRadioButton
            // 
            resources.ApplyResources(this.dbOuAllContactsRadioButton, "dbOuAllContactsRadioButton");
            this.dbOuAllContactsRadioButton.Checked = true;
            this.dbOuAllContactsRadioButton.Name = "dbOuAllContactsRadioButton";
            this.dbOuAllContactsRadioButton.TabStop = true;
            this.dbOuAllContactsRadioButton.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // dbOuSomeContactsRadioButton
            // 
            resources.ApplyResources(this.dbOuSomeContactsRadioButton, "dbOuSomeContactsRadioButton");
            this.dbOuSomeContactsRadioButton.Name = "dbOuSomeContactsRadioButton";
            this.dbOuSomeContactsRadioButton.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.LightBlue;
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Image = Brividor.VelriTra.Properties.Resources.date_time;
            this.label3.Name = "label3";
            // 
            // dbToOutlookSyncButton
            // 
            this.dbToOutlookSyncButton.BackColor = System.Drawing.Color.CornflowerBlue;
            this.dbToOutlookSyncButton.ForeColor = System.Drawing.Color.White;
            this.dbToOutlookSyncButton.Image = Brividor.VelriTra.Properties.Resources.exchange1;
            resources.ApplyResources(this.dbToOutlookSyncButton, "dbToOutlookSyncButton");
            this.dbToOutlookSyncButton.Name = "dbToOutlookSyncButton";
            this.dbToOutlookSyncButton.UseVisualStyleBackColor = false;
            this.dbToOutlookSyncButton.Click += new System.EventHandler(this.doToOutlookSyncButton_Click);
            // 
            // doOuHowButton
            // 
            this.doOuHowButton.BackColor = System.Drawing.Color.LightSteelBlue;
            resources.ApplyResources(this.doOuHowButton, "doOuHowButton");
            this.doOuHowButton.Name = "doOuHowButton";
            this.doOuHowButton.UseVisualStyleBackColor = false;
            this.doOuHowButton.Click += new System.EventHandler(this.howButton_Click);
            // 
            // dbOuHowLabel
            // 
            resources.ApplyResources(this.dbOuHowLabel, "dbOuHowLabel");
            this.dbOuHowLabel.Name = "dbOuHowLabel";
            // 
            // dbOuHowPanel
            // 
            this.dbOuHowPanel.BackColor = System.Drawing.Color.LightSteelBlue;
            this.dbOuHowPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dbOuHowPanel.Controls.Add(this.groupBox4);
            this.dbOuHowPanel.Controls.Add(this.groupBox5);
            this.dbOuHowPanel.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.dbOuHowPanel, "dbOuHowPanel");
            this.dbOuHowPanel.Name = "dbOuHowPanel";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.pictureBox5);
            this.groupBox4.Controls.Add(this.pictureBox3);
            this.groupBox4.Controls.Add(this.doOuModifyYesRadioButton);
            this.groupBox4.Controls.Add(this.doOuModifyAskRadioButton);
            this.groupBox4.Controls.Add(this.doOuModifyNoRadioButton);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // doOuModifyYesRadioButton
            // 
            resources.ApplyResources(this.doOuModifyYesRadioButton, "doOuModifyYesRadioButton");
            this.doOuModifyYesRadioButton.Checked = true;
            this.doOuModifyYesRadioButton.Name = "doOuModifyYesRadioButton";
            this.doOuModifyYesRadioButton.TabStop = true;
            this.doOuModifyYesRadioButton.UseVisualStyleBackColor = true;
            // 
            // doOuModifyAskRadioButton
            // 
            resources.ApplyResources(this.doOuModifyAskRadioButton, "doOuModifyAskRadioButton");
            this.doOuModifyAskRadioButton.Name = "doOuModifyAskRadioButton";
            this.doOuModifyAskRadioButton.UseVisualStyleBackColor = true;
            // 
            // doOuModifyNoRadioButton
            // 
            resources.ApplyResources(this.doOuModifyNoRadioButton, "doOuModifyNoRadioButton");
            this.doOuModifyNoRadioButton.Name = "doOuModifyNoRadioButton";
            this.doOuModifyNoRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.pictureBox4);
            this.groupBox5.Controls.Add(this.pictureBox7);
            this.groupBox5.Controls.Add(this.doOuDeleteNoRadioButton);
            this.groupBox5.Controls.Add(this.doOuDeleteYesRadioButton);
            this.groupBox5.Controls.Add(this.doOuDeleteAskRadioButton);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox7, "pictureBox7");
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.TabStop = false;
            // 
            // doOuDeleteNoRadioButton
            // 
            resources.ApplyResources(this.doOuDeleteNoRadioButton, "doOuDeleteNoRadioButton");
            this.doOuDeleteNoRadioButton.Name = "doOuDeleteNoRadioButton";
            this.doOuDeleteNoRadioButton.UseVisualStyleBackColor = true;
            // 
            // doOuDeleteYesRadioButton
            // 
            resources.ApplyResources(this.doOuDeleteYesRadioButton, "doOuDeleteYesRadioButton");
            this.doOuDeleteYesRadioButton.Name = "doOuDeleteYesRadioButton";
            this.doOuDeleteYesRadioButton.UseVisualStyleBackColor = true;
            // 
            // doOuDeleteAskRadioButton
            // 
            resources.ApplyResources(this.doOuDeleteAskRadioButton, "doOuDeleteAskRadioButton");
            this.doOuDeleteAskRadioButton.Checked = true;
            this.doOuDeleteAskRadioButton.Name = "doOuDeleteAskRadioButton";
            this.doOuDeleteAskRadioButton.TabStop = true;
            this.doOuDeleteAskRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pictureBox2);
            this.groupBox3.Controls.Add(this.pictureBox6);
            this.groupBox3.Controls.Add(this.dbOuCreateYesRadioButton);
            this.groupBox3.Controls.Add(this.dbOuCreateNoRadioButton);
            this.groupBox3.Controls.Add(this.dbOuCreateAskRadioButton);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            // 
            // dbOuCreateYesRadioButton
            // 
            resources.ApplyResources(this.dbOuCreateYesRadioButton, "dbOuCreateYesRadioButton");
            this.dbOuCreateYesRadioButton.Checked = true;
            this.dbOuCreateYesRadioButton.Name = "dbOuCreateYesRadioButton";
            this.dbOuCreateYesRadioButton.TabStop = true;
            this.dbOuCreateYesRadioButton.UseVisualStyleBackColor = true;
            // 
            // dbOuCreateNoRadioButton
            // 
            resources.ApplyResources(this.dbOuCreateNoRadioButton, "dbOuCreateNoRadioButton");
            this.dbOuCreateNoRadioButton.Name = "dbOuCreateNoRadioButton";
            this.dbOuCreateNoRadioButton.UseVisualStyleBackColor = true;
            // 
            // dbOuCreateAskRadioButton
            // 
            resources.ApplyResources(this.dbOuCreateAskRadioButton, "dbOuCreateAskRadioButton");
            this.dbOuCreateAskRadioButton.Name = "dbOuCreateAskRadioButton";
            this.dbOuCreateAskRadioButton.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ouDoGroupBox
            // 
            this.ouDoGroupBox.Controls.Add(this.pictureBox9);
            this.ouDoGroupBox.Controls.Add(this.label10);
            this.ouDoGroupBox.Controls.Add(this.label11);
            this.ouDoGroupBox.Controls.Add(this.label12);
            this.ouDoGroupBox.Controls.Add(this.panel3);
            this.ouDoGroupBox.Controls.Add(this.outlookToDoSyncButton);
            this.ouDoGroupBox.Controls.Add(this.ouDoHowButton);
            this.ouDoGroupBox.Controls.Add(this.ouDoHowLabel);
            this.ouDoGroupBox.Controls.Add(this.ouDoHowPanel);
            resources.ApplyResources(this.ouDoGroupBox, "ouDoGroupBox");
            this.ouDoGroupBox.Name = "ouDoGroupBox";
            this.ouDoGroupBox.TabStop = false;
            // 
            // pictureBox9
            // 
            resources.ApplyResources(this.pictureBox9, "pictureBox9");
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Navy;
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.Navy;
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.ouDoToDateComboBox);
            this.panel3.Controls.Add(this.ouDoFromDateComboBox);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.ouDoNoPatientsRadioButton);
            this.panel3.Controls.Add(this.ouDoAllPatientsRadioButton);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.ouDoSomePatientsRadioButton);
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.label16);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // ouDoToDateComboBox
            // 
            this.ouDoToDateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ouDoToDateComboBox.FormattingEnabled = true;
            this.ouDoToDateComboBox.Items.AddRange(new object[] {
            resources.GetString("ouDoToDateComboBox.Items"),
            resources.GetString("ouDoToDateComboBox.Items1"),
            resources.GetString("ouDoToDateComboBox.Items2"),
            resources.GetString("ouDoToDateComboBox.Items3"),
            resources.GetString("ouDoToDateComboBox.Items4"),
            resources.GetString("ouDoToDateComboBox.Items5"),
            resources.GetString("ouDoToDateComboBox.Items6"),
            resources.GetString("ouDoToDateComboBox.Items7")});
            resources.ApplyResources(this.ouDoToDateComboBox, "ouDoToDateComboBox");
            this.ouDoToDateComboBox.Name = "ouDoToDateComboBox";
            this.ouDoToDateComboBox.SelectedIndexChanged += new System.EventHandler(this.ouDoToDateComboBox_SelectedIndexChanged);
            // 
            // ouDoFromDateComboBox
            // 
            this.ouDoFromDateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ouDoFromDateComboBox.FormattingEnabled = true;
            this.ouDoFromDateComboBox.Items.AddRange(new object[] {
            resources.GetString("ouDoFromDateComboBox.Items"),
            resources.GetString("ouDoFromDateComboBox.Items1"),
            resources.GetString("ouDoFromDateComboBox.Items2"),
            resources.GetString("ouDoFromDateComboBox.Items3"),
            resources.GetString("ouDoFromDateComboBox.Items4"),
            resources.GetString("ouDoFromDateComboBox.Items5"),
            resources.GetString("ouDoFromDateComboBox.Items6"),
            resources.GetString("ouDoFromDateComboBox.Items7"),
            resources.GetString("ouDoFromDateComboBox.Items8"),
            resources.GetString("ouDoFromDateComboBox.Items9"),
            resources.GetString("ouDoFromDateComboBox.Items10")});
            resources.ApplyResources(this.ouDoFromDateComboBox, "ouDoFromDateComboBox");
            this.ouDoFromDateComboBox.Name = "ouDoFromDateComboBox";
            this.ouDoFromDateComboBox.SelectedIndexChanged += new System.EventHandler(this.ouDoFromDateComboBox_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.LightBlue;
            this.label13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Image = Brividor.VelriTra.Properties.Resources.users2;
            this.label13.Name = "label13";
            // 
            // ouDoNoPatientsRadioButton
            // 
            resources.ApplyResources(this.ouDoNoPatientsRadioButton, "ouDoNoPatientsRadioButton");
            this.ouDoNoPatientsRadioButton.Name = "ouDoNoPatientsRadioButton";
            this.ouDoNoPatientsRadioButton.UseVisualStyleBackColor = true;
            // 
            // ouDoAllPatientsRadioButton
            // 
            resources.ApplyResources(this.ouDoAllPatientsRadioButton, "ouDoAllPatientsRadioButton");
            this.ouDoAllPatientsRadioButton.Checked = true;
            this.ouDoAllPatientsRadioButton.Name = "ouDoAllPatientsRadioButton";
            this.ouDoAllPatientsRadioButton.TabStop = true;
            this.ouDoAllPatientsRadioButton.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // ouDoSomePatientsRadioButton
            // 
            resources.ApplyResources(this.ouDoSomePatientsRadioButton, "ouDoSomePatientsRadioButton");
            this.ouDoSomePatientsRadioButton.Name = "ouDoSomePatientsRadioButton";
            this.ouDoSomePatientsRadioButton.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.LightBlue;
            this.label16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label16, "label16");
            this.label16.Image = Brividor.VelriTra.Properties.Resources.date_time;
            this.label16.Name = "label16";
            // 
            // outlookToDoSyncButton
            // 
            this.outlookToDoSyncButton.BackColor = System.Drawing.Color.CornflowerBlue;
            this.outlookToDoSyncButton.ForeColor = System.Drawing.Color.White;
            this.outlookToDoSyncButton.Image = Brividor.VelriTra.Properties.Resources.exchange1;
            resources.ApplyResources(this.outlookToDoSyncButton, "outlookToDoSyncButton");
            this.outlookToDoSyncButton.Name = "outlookToDoSyncButton";
            this.outlookToDoSyncButton.UseVisualStyleBackColor = false;
            this.outlookToDoSyncButton.Click += new System.EventHandler(this.outlookToDoSyncButton_Click);
            // 
            // ouDoHowButton
            // 
            this.ouDoHowButton.BackColor = System.Drawing.Color.LightSteelBlue;
            resources.ApplyResources(this.ouDoHowButton, "ouDoHowButton");
            this.ouDoHowButton.Name = "ouDoHowButton";
            this.ouDoHowButton.UseVisualStyleBackColor = false;
            this.ouDoHowButton.Click += new System.EventHandler(this.ouDoHowButton_Click);
            // 
            // ouDoHowLabel
            // 
            resources.ApplyResources(this.ouDoHowLabel, "ouDoHowLabel");
            this.ouDoHowLabel.Name = "ouDoHowLabel";
            // 
            // ouDoHowPanel
            // 
            this.ouDoHowPanel.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ouDoHowPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ouDoHowPanel.Controls.Add(this.groupBox6);
            this.ouDoHowPanel.Controls.Add(this.groupBox7);
            this.ouDoHowPanel.Controls.Add(this.groupBox8);
            resources.ApplyResources(this.ouDoHowPanel, "ouDoHowPanel");
            this.ouDoHowPanel.Name = "ouDoHowPanel";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.pictureBox10);
            this.groupBox6.Controls.Add(this.pictureBox11);
            this.groupBox6.Controls.Add(this.ouDoModifyYesRadioButton);
            this.groupBox6.Controls.Add(this.ouDoModifyAskRadioButton);
            this.groupBox6.Controls.Add(this.ouDoModifyNoRadioButton);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // pictureBox10
            // 
            this.pictureBox10.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox10, "pictureBox10");
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.TabStop = false;
            // 
            // pictureBox11
            // 
            this.pictureBox11.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox11, "pictureBox11");
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.TabStop = false;
            // 
            // ouDoModifyYesRadioButton
            // 
            resources.ApplyResources(this.ouDoModifyYesRadioButton, "ouDoModifyYesRadioButton");
            this.ouDoModifyYesRadioButton.Checked = true;
            this.ouDoModifyYesRadioButton.Name = "ouDoModifyYesRadioButton";
            this.ouDoModifyYesRadioButton.TabStop = true;
            this.ouDoModifyYesRadioButton.UseVisualStyleBackColor = true;
            // 
            // ouDoModifyAskRadioButton
            // 
            resources.ApplyResources(this.ouDoModifyAskRadioButton, "ouDoModifyAskRadioButton");
            this.ouDoModifyAskRadioButton.Name = "ouDoModifyAskRadioButton";
            this.ouDoModifyAskRadioButton.UseVisualStyleBackColor = true;
            // 
            // ouDoModifyNoRadioButton
            // 
            resources.ApplyResources(this.ouDoModifyNoRadioButton, "ouDoModifyNoRadioButton");
            this.ouDoModifyNoRadioButton.Name = "ouDoModifyNoRadioButton";
            this.ouDoModifyNoRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.pictureBox12);
            this.groupBox7.Controls.Add(this.pictureBox13);
            this.groupBox7.Controls.Add(this.ouDoDeleteNoRadioButton);
            this.groupBox7.Controls.Add(this.ouDoDeleteYesRadioButton);
            this.groupBox7.Controls.Add(this.ouDoDeleteAskRadioButton);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // pictureBox12
            // 
            this.pictureBox12.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox12, "pictureBox12");
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.TabStop = false;
            // 
            // pictureBox13
            // 
            this.pictureBox13.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox13, "pictureBox13");
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.TabStop = false;
            // 
            // ouDoDeleteNoRadioButton
            // 
            resources.ApplyResources(this.ouDoDeleteNoRadioButton, "ouDoDeleteNoRadioButton");
            this.ouDoDeleteNoRadioButton.Name = "ouDoDeleteNoRadioButton";
            this.ouDoDeleteNoRadioButton.UseVisualStyleBackColor = true;
            // 
            // ouDoDeleteYesRadioButton
            // 
            resources.ApplyResources(this.ouDoDeleteYesRadioButton, "ouDoDeleteYesRadioButton");
            this.ouDoDeleteYesRadioButton.Name = "ouDoDeleteYesRadioButton";
            this.ouDoDeleteYesRadioButton.UseVisualStyleBackColor = true;
            // 
            // ouDoDeleteAskRadioButton
            // 
            resources.ApplyResources(this.ouDoDeleteAskRadioButton, "ouDoDeleteAskRadioButton");
            this.ouDoDeleteAskRadioButton.Checked = true;
            this.ouDoDeleteAskRadioButton.Name = "ouDoDeleteAskRadioButton";
            this.ouDoDeleteAskRadioButton.TabStop = true;
            this.ouDoDeleteAskRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.pictureBox14);
            this.groupBox8.Controls.Add(this.pictureBox15);
            this.groupBox8.Controls.Add(this.ouDoCreateYesRadioButton);
            this.groupBox8.Controls.Add(this.ouDoCreateNoRadioButton);
            this.groupBox8.Controls.Add(this.ouDoCreateAskRadioButton);
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            // 
            // pictureBox14
            // 
            this.pictureBox14.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox14, "pictureBox14");
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.TabStop = false;
            // 
            // pictureBox15
            // 
            this.pictureBox15.BackColor = System.Drawing.Color.LightBlue;
            this.pictureBox15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox15, "pictureBox15");
            this.pictureBox15.Name = "pictureBox15";
            this.pictureBox15.TabStop = false;
            // 
            // ouDoCreateYesRadioButton
            // 
            resources.ApplyResources(this.ouDoCreateYesRadioButton, "ouDoCreateYesRadioButton");
            this.ouDoCreateYesRadioButton.Checked = true;
            this.ouDoCreateYesRadioButton.Name = "ouDoCreateYesRadioButton";
            this.ouDoCreateYesRadioButton.TabStop = true;
            this.ouDoCreateYesRadioButton.UseVisualStyleBackColor = true;
            // 
            // ouDoCreateNoRadioButton
            // 
            resources.ApplyResources(this.ouDoCreateNoRadioButton, "ouDoCreateNoRadioButton");
            this.ouDoCreateNoRadioButton.Name = "ouDoCreateNoRadioButton";
            this.ouDoCreateNoRadioButton.UseVisualStyleBackColor = true;
            // 
            // ouDoCreateAskRadioButton
            // 
            resources.ApplyResources(this.ouDoCreateAskRadioButton, "ouDoCreateAskRadioButton");
            this.ouDoCreateAskRadioButton.Name = "ouDoCreateAskRadioButton";
            this.ouDoCreateAskRadioButton.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // doOuRadioButton
            // 
            resources.ApplyResources(this.doOuRadioButton, "doOuRadioButton");
            this.doOuRadioButton.BackColor = System.Drawing.Color.Gainsboro;
            this.doOuRadioButton.Checked = true;
            this.doOuRadioButton.Name = "doOuRadioButton";
            this.doOuRadioButton.TabStop = true;
            this.doOuRadioButton.UseVisualStyleBackColor = false;
            this.doOuRadioButton.CheckedChanged += new System.EventHandler(this.ouDoRadioButton_CheckedChanged);
            // 
            // ouDoRadioButton
            // 
            resources.ApplyResources(this.ouDoRadioButton, "ouDoRadioButton");
            this.ouDoRadioButton.BackColor = System.Drawing.Color.Gainsboro;
            this.ouDoRadioButton.Name = "ouDoRadioButton";
            this.ouDoRadioButton.UseVisualStyleBackColor = false;
            this.ouDoRadioButton.CheckedChanged += new System.EventHandler(this.ouDoRadioButton_CheckedChanged);
            // 
            // OutlookSyncForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ouDoRadioButton);
            this.Controls.Add(this.doOuRadioButton);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.ouDoGroupBox);
            this.Controls.Add(this.doOuGroupBox);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "OutlookSyncForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.doOuGroupBox.ResumeLayout(false);
            this.doOuGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.dbOuHowPanel.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ouDoGroupBox.ResumeLayout(false);
            this.ouDoGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ouDoHowPanel.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Stores the provider and rejects null before any control exists. It then builds the
        /// controls, hooks FormClosing so the choices are saved back into options, and loads the
        /// default options into the controls.
        /// </summary>
        public OutlookSyncForm(OutlookSyncDataProvider dataProvider)
        {
            this.dataProvider = dataProvider;
            if (dataProvider == null)
                throw new Exception("Data provider is null");
            InitializeComponent();
            this.FormClosing += new FormClosingEventHandler(OutlookSyncForm_FormClosing);
            SetupInterface();
        }
        /// <summary>
        /// Copies options into the controls. A TriState value outside Yes, No and Some matches no
        /// case and leaves the designer default checked.
        /// </summary>
        private void SetupInterface()
        {
            // Setting SelectedIndex raises SelectedIndexChanged. A stored preset at index 9 of a
            // From list or 7 of a To list therefore opens DateDialog from here, and index 10 of a
            // From list disables the matching To list. An index beyond the item count throws
            // ArgumentOutOfRangeException.
            doOuFromDateComboBox.SelectedIndex = (int)options.dbOuFromDatePreset;
            doOuToDateComboBox.SelectedIndex = (int)options.dbOuToDatePreset;

            switch (options.dbOuContactsToSync)
            {
                case TriState.Yes:
                    dbOuAllContactsRadioButton.Checked = true;
                    break;
                case TriState.No:
                    dbOuNoContactsRadioButton.Checked = true;
                    break;
                case TriState.Some:
                    dbOuSomeContactsRadioButton.Checked = true;
                    break;
            }
            switch (options.dbOuHowCreate)
            {
                case TriState.Yes:
                    dbOuCreateYesRadioButton.Checked = true;
                    break;
                case TriState.No:
                    dbOuCreateNoRadioButton.Checked = true;
                    break;
                case TriState.Some:
                    dbOuCreateAskRadioButton.Checked = true;
                    break;
            }
            switch (options.dbOuHowModify)
            {
                case TriState.Yes:
                    doOuModifyYesRadioButton.Checked = true;
                    break;
                case TriState.No:
                    doOuModifyNoRadioButton.Checked = true;
                    break;
                case TriState.Some:
                    doOuModifyAskRadioButton.Checked = true;
                    break;
            }
            switch (options.dbOuHowDelete)
            {
                case TriState.Yes:
                    doOuDeleteYesRadioButton.Checked = true;
                    break;
                case TriState.No:
                    doOuDeleteNoRadioButton.Checked = true;
                    break;
                case TriState.Some:
                    doOuDeleteAskRadioButton.Checked = true;
                    break;
            }

            // Same mapping for the group holding outlookToDoSyncButton, taken from the
            // ouDB-prefixed options.
            ouDoFromDateComboBox.SelectedIndex = (int)options.ouDBFromDatePreset;
            ouDoToDateComboBox.SelectedIndex = (int)options.ouDBToDatePreset;

            switch (options.ouDBContactsToSync)
            {
                case TriState.Yes:
                    ouDoAllPatientsRadioButton.Checked = true;
                    break;
                case TriState.No:
                    ouDoNoPatientsRadioButton.Checked = true;
                    break;
                case TriState.Some:
                    ouDoSomePatientsRadioButton.Checked = true;
                    break;
            }
            switch (options.ouDBHowCreate)
            {
                case TriState.Yes:
                    ouDoCreateYesRadioButton.Checked = true;
                    break;
                case TriState.No:
                    ouDoCreateNoRadioButton.Checked = true;
                    break;
                case TriState.Some:
                    ouDoCreateAskRadioButton.Checked = true;
                    break;
            }
            switch (options.ouDBHowModify)
            {
                case TriState.Yes:
                    ouDoModifyYesRadioButton.Checked = true;
                    break;
                case TriState.No:
                    ouDoModifyNoRadioButton.Checked = true;
                    break;
                case TriState.Some:
                    ouDoModifyAskRadioButton.Checked = true;
                    break;
            }
            switch (options.ouDBHowDelete)
            {
                case TriState.Yes:
                    ouDoDeleteYesRadioButton.Checked = true;
                    break;
                case TriState.No:
                    ouDoDeleteNoRadioButton.Checked = true;
                    break;
                case TriState.Some:
                    ouDoDeleteAskRadioButton.Checked = true;
                    break;
            }
        }
        /// <summary>
        /// Reading returns the live instance that FormClosing updates. Assigning replaces it and
        /// reloads the controls, treating null as a fresh default.
        /// </summary>
        public OutlookSyncOptions Options
        {
            get { return options; }
            set
            {
                options = value;
                if (options == null)
                    options = new OutlookSyncOptions();
                SetupInterface();
            }
        }
        /// <summary>
        /// Database-to-Outlook pass, in this order: resolve the range and policies from the
        /// controls, read Outlook, read the database, compare contacts and then appointments into
        /// operation lists, show OutlookRecapDialog and, on OK, apply contact operations before
        /// appointment operations. Contacts go first so appointments created or modified afterwards
        /// can link to contacts created in the same pass. Read failures close the splash, show a
        /// message and rethrow. A failure while applying one operation is shown and the loop moves
        /// on.
        /// </summary>
        private void PerformDBToOutlookSync()
        {
            errorProvider1.Clear();
            SplashScreen.StatusText = "Lettura dati da outlook in corso";
            SplashScreen.StartSplashScreen(true, true, true, false);
            SplashScreen.AutoAdvanceProgress = 2;
            SplashScreen.ProgressOverflowToZero = true;

            // Cached IDs would point at Outlook items from an earlier pass; emptying the cache
            // makes this pass resolve IDs only against the items it reads.
            ClearIDCache();

            syncAppointments = true;
            // The combo index is cast straight to FromDatePreset, so item order in the combo and
            // enum order must agree. Example: on the 10th, FourDaysAgo gives the 6th at 00:00 and
            // Today the 10th at 00:00.
            switch ((FromDatePreset)doOuFromDateComboBox.SelectedIndex)
            {
                case FromDatePreset.Today:
                    fromDate = DateTime.Now.Date;
                    break;
                case FromDatePreset.Yesterday:
                    fromDate = DateTime.Now.Date.Subtract(oneDay);
                    break;
                case FromDatePreset.FourDaysAgo:
                    fromDate = DateTime.Now.Date.Subtract(fourDays);
                    break;
                case FromDatePreset.AWeekAgo:
                    fromDate = DateTime.Now.Date.Subtract(oneWeek);
                    break;
                case FromDatePreset.TwoWeeksAgo:
                    fromDate = DateTime.Now.Date.Subtract(twoWeeks);
                    break;
                case FromDatePreset.AMonthAgo:
                    fromDate = DateTime.Now.Date.Subtract(oneMonth);
                    break;
                case FromDatePreset.TwoMonthsAgo:
                    fromDate = DateTime.Now.Date.Subtract(twoMonths);
                    break;
                case FromDatePreset.SixMonthsAgo:
                    fromDate = DateTime.Now.Date.Subtract(sixMonths);
                    break;
                case FromDatePreset.OneYearAgo:
                    fromDate = DateTime.Now.Date.Subtract(oneYear);
                    break;
                // Uses the date the From combo handlers stored when the custom entry was picked.
                case FromDatePreset.CustomDate:
                    fromDate = customFromDate;
                    break;
                // fromDate is parked at DateTime.MaxValue and appointments are switched off. The
                // To switch below still runs, so an unselected To entry can still stop the pass.
                case FromDatePreset.DontSynchronize:
                    fromDate = DateTime.MaxValue;
                    syncAppointments = false;
                    break;
                // Reached when nothing is selected (index -1) or the index maps to no preset; the
                // error icon marks the combo and the pass stops before anything is read.
                default:
                    errorProvider1.SetError(doOuFromDateComboBox, Brividor.VelriTra.Properties.Resources.PleaseChooseDateString);
                    SplashScreen.CloseForm(true);
                    return;
            }
            // AddMonths keeps the day of month and clamps it to the target month's length, so on
            // the 31st OneMonthFromNow lands on the 30th of a 30-day month. Example: on the 10th,
            // OneWeekFromNow gives the 17th at 00:00, which GetOutlookAppointments excludes as an
            // end bound.
            switch ((ToDatePreset)doOuToDateComboBox.SelectedIndex)
            {
                case ToDatePreset.Tomorrow:
                    toDate = DateTime.Now.Date.AddDays(1);
                    break;
                case ToDatePreset.OneWeekFromNow:
                    toDate = DateTime.Now.Date.AddDays(7);
                    break;
                case ToDatePreset.TwoWeeksFromNow:
                    toDate = DateTime.Now.Date.AddDays(14);
                    break;
                case ToDatePreset.OneMonthFromNow:
                    toDate = DateTime.Now.Date.AddMonths(1);
                    break;
                case ToDatePreset.TwoMonthsFromNow:
                    toDate = DateTime.Now.Date.AddMonths(2);
                    break;
                case ToDatePreset.SixMonthsFromNow:
                    toDate = DateTime.Now.Date.AddMonths(6);
                    break;
                case ToDatePreset.OneYearFromNow:
                    toDate = DateTime.Now.Date.AddYears(1);
                    break;
                case ToDatePreset.CustomDate:
                    toDate = customToDate;
                    break;
                default:
                    errorProvider1.SetError(doOuToDateComboBox, Brividor.VelriTra.Properties.Resources.PleaseChooseDateString);
                    SplashScreen.CloseForm(true);
                    return;
            }
            // Each choice falls through to Some when neither Yes nor No is checked, which is the
            // Ask or Some button of each set.
            if (dbOuAllContactsRadioButton.Checked)
                contactsToSync = TriState.Yes;
            else if (dbOuNoContactsRadioButton.Checked)
                contactsToSync = TriState.No;
            else
                contactsToSync = TriState.Some;
            if (dbOuCreateYesRadioButton.Checked)
                howToSyncNew = TriState.Yes;
            else if (dbOuCreateNoRadioButton.Checked)
                howToSyncNew = TriState.No;
            else
                howToSyncNew = TriState.Some;
            if (doOuModifyYesRadioButton.Checked)
                howToSyncModify = TriState.Yes;
            else if (doOuModifyNoRadioButton.Checked)
                howToSyncModify = TriState.No;
            else
                howToSyncModify = TriState.Some;
            if (doOuDeleteYesRadioButton.Checked)
                howToSyncDelete = TriState.Yes;
            else if (doOuDeleteNoRadioButton.Checked)
                howToSyncDelete = TriState.No;
            else
                howToSyncDelete = TriState.Some;

            // Scope Some selects contacts through appointments, so without appointments only scope
            // Yes leaves anything to compare; Some or No combined with DontSynchronize ends here.
            if (contactsToSync != TriState.Yes && !syncAppointments)
            {
                SplashScreen.CloseForm(true);
                MessageBox.Show(Brividor.VelriTra.Properties.Resources.NothingToDoString);
                return;
            }
            // Cleared so that a skipped read leaves null rather than the previous pass's items.
            outlookAppointments = null;
            outlookContacts = null;

            try
            {
                // A new interop ApplicationClass is created for each pass; any COM failure here or
                // in the reads below lands in the catch.
                outlookApplication = new Outlook.ApplicationClass();
                if (syncAppointments)
                    outlookAppointments = GetOutlookAppointments(fromDate, toDate);
                // Under Some the whole Contacts folder is still read: here the database side is
                // narrowed, and the Outlook list must hold any contact an appointment links to.
                if (contactsToSync != TriState.No)
                    outlookContacts = GetOutlookContacts();
            }
            catch (Exception e)
            {
                // The splash is closed first, then the message shown, then the exception rethrown,
                // so the pass stops without comparing anything.
                SplashScreen.CloseForm(true);
                MessageBox.Show(Brividor.VelriTra.Properties.Resources.SyncFailedFromOutlookString);
                throw e;
            }
            SplashScreen.StatusText = "Lettura dati dal Database in corso";
            genericAppointments = new List<GenericAppointment>();
            genericContacts = new List<GenericContact>();
            try
            {
                // The same fromDate and toDate go to the provider; how it treats the two ends is
                // up to the provider.
                if (syncAppointments)
                    genericAppointments = dataProvider.GetAppointmentsInRange(fromDate, toDate);
                // Under Some the database contacts come from the appointments just read. The guard
                // above keeps this case from being reached with appointments skipped.
                switch (contactsToSync)
                {
                    case TriState.Yes:
                        genericContacts = dataProvider.GetAllContacts();
                        break;
                    case TriState.No:
                        break;
                    case TriState.Some:
                        genericContacts = dataProvider.GetContactsForAppointments(genericAppointments);
                        break;
                    default:
                        throw new Exception("This shouldn't happen ! Please report it to support@helpdesk.example");
                }
            }
            catch (Exception e)
            {
                SplashScreen.CloseForm(true);
                MessageBox.Show(Brividor.VelriTra.Properties.Resources.SyncFailedFromDoString);
                throw e;
            }

            // Shared counter for the two comparison progress bars; it is reset to 0 between them.
            int progCounter = 0;

            #region Confronto dei Contatti
            // During reading the bar advances on its own; from here Progress is driven by hand
            // against the number of database contacts.
            SplashScreen.StatusText = Brividor.VelriTra.Properties.Resources.ComparingPatientsString;
            SplashScreen.AutoAdvanceProgress = 0;
            SplashScreen.ProgressBarMaximum = genericContacts.Count;
            SplashScreen.Progress = 0;
            List<ContactSyncOperation> contactsSyncOperations = new List<ContactSyncOperation>();
            // Database contacts drive this loop: each one is paired with the Outlook contact whose
            // SabContactID equals its ID.
            if (contactsToSync != TriState.No)
            {
                foreach (var dbContact in genericContacts)
                {
                    // The text shows the count before the increment and Progress the count after
                    // it: with 3 contacts the texts read 0/3, 1/3, 2/3 while Progress goes 1, 2,
                    // 3.
                    SplashScreen.ProgressBarText = string.Format("{0}/{1}", progCounter++, genericContacts.Count);
                    SplashScreen.Progress = progCounter;

                    // The lookup goes through the ID cache; the first miss scans outlookContacts
                    // and caches each ID it reads on the way.
                    Outlook._ContactItem outlookContact = FindOutlookContactById(outlookContacts, dbContact.ID);
                    if (outlookContact != null)
                    {
                        // A paired contact becomes a Modify operation only when HasContactChanged
                        // finds a difference and modifications are not switched off; unchanged
                        // pairs produce no operation.
                        if (howToSyncModify != TriState.No && HasContactChanged(dbContact, outlookContact))
                        {
                            ContactSyncOperation operation = new ContactSyncOperation();
                            operation.dbContact = dbContact;
                            operation.outlookContact = outlookContact;
                            operation.type = SyncOperationType.Modify;
                            contactsSyncOperations.Add(operation);
                        }
                    }
                    else
                    {
                        // No Outlook contact carries this ID, so the database contact is proposed
                        // for creation in Outlook.
                        if (howToSyncNew != TriState.No)
                        {
                            ContactSyncOperation operation = new ContactSyncOperation();
                            operation.dbContact = dbContact;
                            operation.outlookContact = null;
                            operation.type = SyncOperationType.Create;
                            contactsSyncOperations.Add(operation);
                        }
                    }
                }
                // Runs only for scope Yes, where the database list is complete. An Outlook contact
                // whose SabContactID matches no database contact is proposed for deletion. Outlook
                // contacts with no stored ID (0) are skipped, so contacts without an ID are never
                // deleted here.
                if (contactsToSync == TriState.Yes && howToSyncDelete != TriState.No)
                {
                    foreach (Outlook._ContactItem outlookContact in outlookContacts)
                    {
                        int ol_id = GetOutlookContactId(outlookContact);
                        if (ol_id == 0)
                            continue;
                        GenericContact dbContact = FindContactById(genericContacts, ol_id);
                        if (dbContact == null)
                        {
                            ContactSyncOperation operation = new ContactSyncOperation();
                            operation.dbContact = null;
                            operation.outlookContact = outlookContact;
                            operation.type = SyncOperationType.Delete;
                            contactsSyncOperations.Add(operation);
                        }
                    }
                }
            }
            #endregion

            // Restarts the counter for the appointment progress bar.
            progCounter = 0;
            #region Confronto degli Appuntamenti
            SplashScreen.StatusText = "Comparazione degli Appuntamenti in corso";
            SplashScreen.ProgressBarText = "";
            SplashScreen.Progress = 0;
            SplashScreen.ProgressBarMaximum = genericAppointments.Count;
            List<AppointmentSyncOperation> appointmentsSyncOperation = new List<AppointmentSyncOperation>();
            // Same pairing for appointments through SabAppointmentID; the database list here holds
            // only appointments in range.
            if (syncAppointments)
            {
                foreach (var dbAppointment in genericAppointments)
                {
                    SplashScreen.ProgressBarText = string.Format("{0}/{1}", progCounter++, genericAppointments.Count);
                    SplashScreen.Progress = progCounter;

                    Outlook._AppointmentItem outlookAppointment = FindOutlookAppointmentById(outlookAppointments, dbAppointment.ID);
                    if (outlookAppointment != null)
                    {
                        if (howToSyncModify != TriState.No && HasAppointmentChanged(dbAppointment, outlookAppointment))
                        {
                            AppointmentSyncOperation operation = new AppointmentSyncOperation();
                            operation.dbAppointment = dbAppointment;
                            // Subject and contact name are worked out now for OutlookRecapDialog.
                            // GetDBAppointmentSubject may call the provider for a contact missing
                            // from genericContacts.
                            operation.dbAppointmentSubject = GetDBAppointmentSubject(dbAppointment);
                            operation.dbAppointmentContact = GetDBAppointmentContactFullName(dbAppointment);
                            operation.outlookAppointment = outlookAppointment;
                            operation.type = SyncOperationType.Modify;
                            appointmentsSyncOperation.Add(operation);
                        }
                    }
                    else
                    {
                        if (howToSyncNew != TriState.No)
                        {
                            AppointmentSyncOperation operation = new AppointmentSyncOperation();
                            operation.dbAppointment = dbAppointment;
                            operation.outlookAppointment = null;
                            operation.dbAppointmentSubject = GetDBAppointmentSubject(dbAppointment);
                            operation.dbAppointmentContact = GetDBAppointmentContactFullName(dbAppointment);
                            operation.type = SyncOperationType.Create;
                            appointmentsSyncOperation.Add(operation);
                        }
                    }
                }
                // Appointment deletion does not depend on contact scope. Any Outlook appointment
                // in range whose SabAppointmentID is absent from the database appointments in
                // range is proposed for deletion; ones without an ID are skipped.
                if (howToSyncDelete != TriState.No)
                {
                    foreach (Outlook._AppointmentItem outlookAppointment in outlookAppointments)
                    {
                        int ol_id = GetOutlookAppointmentId(outlookAppointment);
                        if (ol_id == 0)
                            continue;
                        GenericAppointment dbappointment = FindAppointmentById(genericAppointments, ol_id);
                        if (dbappointment == null)
                        {
                            AppointmentSyncOperation operation = new AppointmentSyncOperation();
                            operation.dbAppointment = null;
                            operation.outlookAppointment = outlookAppointment;
                            operation.type = SyncOperationType.Delete;
                            appointmentsSyncOperation.Add(operation);
                        }
                    }
                }
            }
            #endregion
            // Comparison filled the cache; it is emptied before any operation is applied.
            ClearIDCache();
            SplashScreen.ProgressBarText = "";
            SplashScreen.Progress = 0;

            // The third argument is true for this direction and false in PerformOuToDoSync.
            OutlookRecapDialog recapDialog = new OutlookRecapDialog(appointmentsSyncOperation, contactsSyncOperations, true);

            SplashScreen.CloseForm(true);
            // Any result other than OK writes nothing to either side, and the operations are
            // discarded.
            if (recapDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (var contactOperation in contactsSyncOperations)
                {
                    switch (contactOperation.type)
                    {
                        case SyncOperationType.Create:
                            {
                                // Create has no Outlook contact yet, so the prompt and the error
                                // text use the database names, surname first.
                                string name = contactOperation.dbContact.Surname + " " + contactOperation.dbContact.Name;

                                // Under Ask each item gets its own Yes/No box; No skips just this
                                // item.
                                if (howToSyncNew == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskCreateContactInOutlookString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                // A failure is reported with the contact's name and the exception
                                // message, and the loop goes on to the next operation.
                                try
                                {
                                    CreateOutlookContact(contactOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileCreatingContactString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                        case SyncOperationType.Modify:
                            {
                                // Modify and Delete show the Outlook names, LastName first.
                                string name = contactOperation.outlookContact.LastName + " " + contactOperation.outlookContact.FirstName;
                                if (howToSyncModify == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskModifyContactInOutlookString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    ModifyOutlookContact(contactOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileModifyingContactString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                        case SyncOperationType.Delete:
                            {
                                string name = contactOperation.outlookContact.LastName + " " + contactOperation.outlookContact.FirstName;

                                if (howToSyncDelete == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                          name,
                                          Brividor.VelriTra.Properties.Resources.AskDeleteContactInOutlookString,
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    DeleteOutlookContact(contactOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileDeletingContactString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                    }
                }
                // Creating and deleting contacts changed outlookContacts while the cache still
                // pointed at the old items. Emptying it makes the appointment links below rescan,
                // so they find new contacts and not deleted ones.
                ClearIDCache();

                foreach (var appointmentOperation in appointmentsSyncOperation)
                {
                    switch (appointmentOperation.type)
                    {
                        case SyncOperationType.Create:
                            {
                                // No Outlook item exists yet, so the label uses the database date
                                // and the subject prepared during comparison.
                                string name = appointmentOperation.dbAppointment.DateTime.ToShortDateString() + " " + appointmentOperation.dbAppointmentSubject;

                                if (howToSyncNew == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskCreateAppointmentInOutlookString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    CreateOutlookAppointment(appointmentOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileCreatingAppointmentString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                        case SyncOperationType.Modify:
                            {
                                // The label shows the Outlook start date, the value from before
                                // the modification is written.
                                string name = appointmentOperation.outlookAppointment.Start.ToShortDateString() + " " + appointmentOperation.dbAppointmentSubject;

                                if (howToSyncModify == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskModifyAppointmentInOutlookString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    ModifyOutlookAppointment(appointmentOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileModifyingAppointmentString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                        case SyncOperationType.Delete:
                            {
                                // Delete has no database appointment, so both parts of the label
                                // come from the Outlook item.
                                string name = appointmentOperation.outlookAppointment.Start.ToShortDateString() + " " + appointmentOperation.outlookAppointment.Subject;

                                if (howToSyncDelete == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskDeleteAppointmentInOutlookString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    DeleteOutlookAppointment(appointmentOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileDeletingAppointmentString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                    }
                }
            }
            // The splash is closed again after the dialog; the earlier close came before the recap
            // dialog opened.
            recapDialog.Dispose();
            SplashScreen.CloseForm(true);

            // Leaves no cached Outlook item references behind once the pass ends.
            ClearIDCache();
        }
        /// <summary>
        /// Outlook-to-database pass. It handles dates and policies like PerformDBToOutlookSync but
        /// reads the second group's controls, and its comparison loops start from the Outlook
        /// items. Outlook items with no database counterpart become Create operations in the
        /// database, database items in range with no Outlook counterpart become Delete, and paired
        /// items that differ become Modify. Contact operations again run before appointment
        /// operations, so new database contacts have their SabContactID written into Outlook before
        /// appointments read their links.
        /// </summary>
        private void PerformOuToDoSync()
        {
            errorProvider1.Clear();
            // Emptied before the splash here and after it in the other pass; either way the cache
            // is empty before any ID is read.
            ClearIDCache();
            SplashScreen.StatusText = "Lettura dati da Outlook in corso";
            SplashScreen.StartSplashScreen(true, true, true, false);
            SplashScreen.AutoAdvanceProgress = 2;
            SplashScreen.ProgressOverflowToZero = true;

            syncAppointments = true;
            // Same preset mapping as the other pass, read from ouDoFromDateComboBox; the custom
            // date is the shared customFromDate.
            switch ((FromDatePreset)ouDoFromDateComboBox.SelectedIndex)
            {
                case FromDatePreset.Today:
                    fromDate = DateTime.Now.Date;
                    break;
                case FromDatePreset.Yesterday:
                    fromDate = DateTime.Now.Date.Subtract(oneDay);
                    break;
                case FromDatePreset.FourDaysAgo:
                    fromDate = DateTime.Now.Date.Subtract(fourDays);
                    break;
                case FromDatePreset.AWeekAgo:
                    fromDate = DateTime.Now.Date.Subtract(oneWeek);
                    break;
                case FromDatePreset.TwoWeeksAgo:
                    fromDate = DateTime.Now.Date.Subtract(twoWeeks);
                    break;
                case FromDatePreset.AMonthAgo:
                    fromDate = DateTime.Now.Date.Subtract(oneMonth);
                    break;
                case FromDatePreset.TwoMonthsAgo:
                    fromDate = DateTime.Now.Date.Subtract(twoMonths);
                    break;
                case FromDatePreset.SixMonthsAgo:
                    fromDate = DateTime.Now.Date.Subtract(sixMonths);
                    break;
                case FromDatePreset.OneYearAgo:
                    fromDate = DateTime.Now.Date.Subtract(oneYear);
                    break;
                case FromDatePreset.CustomDate:
                    fromDate = customFromDate;
                    break;
                case FromDatePreset.DontSynchronize:
                    fromDate = DateTime.MaxValue;
                    syncAppointments = false;
                    break;
                default:
                    errorProvider1.SetError(ouDoFromDateComboBox, Brividor.VelriTra.Properties.Resources.PleaseChooseDateString);
                    // The splash screen is closed before returning on an unchosen date.
                    SplashScreen.CloseForm(true);
                    return;
            }
            switch ((ToDatePreset)ouDoToDateComboBox.SelectedIndex)
            {
                case ToDatePreset.Tomorrow:
                    toDate = DateTime.Now.Date.AddDays(1);
                    break;
                case ToDatePreset.OneWeekFromNow:
                    toDate = DateTime.Now.Date.AddDays(7);
                    break;
                case ToDatePreset.TwoWeeksFromNow:
                    toDate = DateTime.Now.Date.AddDays(14);
                    break;
                case ToDatePreset.OneMonthFromNow:
                    toDate = DateTime.Now.Date.AddMonths(1);
                    break;
                case ToDatePreset.TwoMonthsFromNow:
                    toDate = DateTime.Now.Date.AddMonths(2);
                    break;
                case ToDatePreset.SixMonthsFromNow:
                    toDate = DateTime.Now.Date.AddMonths(6);
                    break;
                case ToDatePreset.OneYearFromNow:
                    toDate = DateTime.Now.Date.AddYears(1);
                    break;
                case ToDatePreset.CustomDate:
                    toDate = customToDate;
                    break;
                default:
                    errorProvider1.SetError(ouDoToDateComboBox, Brividor.VelriTra.Properties.Resources.PleaseChooseDateString);
                    SplashScreen.CloseForm(true);
                    return;
            }
            // As in the other pass, a set with neither Yes nor No checked falls through to Some.
            if (ouDoAllPatientsRadioButton.Checked)
                contactsToSync = TriState.Yes;
            else if (ouDoNoPatientsRadioButton.Checked)
                contactsToSync = TriState.No;
            else
                contactsToSync = TriState.Some;
            if (ouDoCreateYesRadioButton.Checked)
                howToSyncNew = TriState.Yes;
            else if (ouDoCreateNoRadioButton.Checked)
                howToSyncNew = TriState.No;
            else
                howToSyncNew = TriState.Some;
            if (ouDoModifyYesRadioButton.Checked)
                howToSyncModify = TriState.Yes;
            else if (ouDoModifyNoRadioButton.Checked)
                howToSyncModify = TriState.No;
            else
                howToSyncModify = TriState.Some;
            if (ouDoDeleteYesRadioButton.Checked)
                howToSyncDelete = TriState.Yes;
            else if (ouDoDeleteNoRadioButton.Checked)
                howToSyncDelete = TriState.No;
            else
                howToSyncDelete = TriState.Some;

            // Besides stopping an empty pass, this guard means scope Some below always has an
            // appointment list to draw contacts from.
            if (contactsToSync != TriState.Yes && !syncAppointments)
            {
                SplashScreen.CloseForm(true);
                MessageBox.Show(Brividor.VelriTra.Properties.Resources.NothingToDoString);
                return;
            }
            outlookAppointments = null;
            outlookContacts = null;

#region lettura outlook
            try
            {
                outlookApplication = new Outlook.ApplicationClass();
                if(syncAppointments)
                    outlookAppointments = GetOutlookAppointments(fromDate, toDate);
                // Scope Yes reads the whole Contacts folder. Scope Some reads only the contacts
                // linked to the appointments in range, one per appointment; the guard above
                // ensures outlookAppointments is set on this path.
                if (contactsToSync == TriState.Yes)
                    outlookContacts = GetOutlookContacts();
                else if (contactsToSync == TriState.Some)
                {
                    outlookContacts = GetOutlookContacts(outlookAppointments);
                }
            }
            catch (Exception e)
            {
                SplashScreen.CloseForm(true);
                MessageBox.Show(Brividor.VelriTra.Properties.Resources.SyncFailedFromOutlookString);
                throw e;
            }
#endregion
#region lettura d.o.
            SplashScreen.StatusText = "Lettura dati da Doctor's Office in corso";
            genericAppointments = new List<GenericAppointment>();
            genericContacts = new List<GenericContact>();
            try
            {
                if (syncAppointments)
                    genericAppointments = dataProvider.GetAppointmentsInRange(fromDate, toDate);
                // All database contacts are read for both Yes and Some. Under Some the comparison
                // still starts from the smaller Outlook set, so the extra database contacts only
                // serve lookups.
                if (contactsToSync != TriState.No)
                {
                    genericContacts = dataProvider.GetAllContacts();
                }
            }
            catch (Exception e)
            {
                SplashScreen.CloseForm(true);
                MessageBox.Show(Brividor.VelriTra.Properties.Resources.SyncFailedFromDoString);
                throw e;
            }
#endregion
            int progCounter = 0;

#region confronto pazienti
            SplashScreen.StatusText = Brividor.VelriTra.Properties.Resources.ComparingPatientsString;
            SplashScreen.AutoAdvanceProgress = 0;
            SplashScreen.ProgressBarMaximum = genericContacts.Count;
            SplashScreen.Progress = 0;
            List<ContactSyncOperation> contactsSyncOperations = new List<ContactSyncOperation>();
            if (contactsToSync != TriState.No)
            {
                SplashScreen.ProgressBarText = string.Format("{0}/{1}", progCounter++, genericContacts.Count);
                SplashScreen.Progress = progCounter;

                // Each Outlook contact is looked up by its SabContactID. One with no ID gets 0,
                // which FindContactById never matches, so it is proposed for creation in the
                // database.
                foreach (Outlook._ContactItem outlookContact in outlookContacts)
                {
                    GenericContact dbContact = FindContactById(genericContacts, GetOutlookContactId(outlookContact));
                    if (dbContact != null)
                    {
                        // A paired contact becomes a Modify operation only when it differs and
                        // modifications are allowed.
                        if (howToSyncModify != TriState.No && HasContactChanged(dbContact, outlookContact))
                        {
                            ContactSyncOperation operation = new ContactSyncOperation();
                            operation.dbContact = dbContact;
                            operation.outlookContact = outlookContact;
                            operation.type = SyncOperationType.Modify;
                            contactsSyncOperations.Add(operation);
                        }
                    }
                    else
                    {
                        if (howToSyncNew != TriState.No)
                        {
                            ContactSyncOperation operation = new ContactSyncOperation();
                            operation.dbContact = null;
                            operation.outlookContact = outlookContact;
                            operation.type = SyncOperationType.Create;
                            contactsSyncOperations.Add(operation);
                        }
                    }
                }
                // Only scope Yes compares against the full Outlook folder, so only then is a
                // database contact whose ID no Outlook contact carries proposed for deletion from
                // the database.
                if (contactsToSync == TriState.Yes && howToSyncDelete != TriState.No)
                {
                    foreach (GenericContact dbContact in genericContacts)
                    {
                        Outlook._ContactItem outlookContact = FindOutlookContactById(outlookContacts, dbContact.ID);
                        if (outlookContact == null)
                        {
                            ContactSyncOperation operation = new ContactSyncOperation();
                            operation.dbContact = dbContact;
                            operation.outlookContact = null;
                            operation.type = SyncOperationType.Delete;
                            contactsSyncOperations.Add(operation);
                        }
                    }
                }
            }
#endregion

            progCounter = 0;
#region confronto appuntamenti
            SplashScreen.StatusText = "Comparazione degli Appuntamenti in corso";
            SplashScreen.ProgressBarText = "";
            SplashScreen.Progress = 0;
            SplashScreen.ProgressBarMaximum = genericAppointments.Count;
            List<AppointmentSyncOperation> appointmentsSyncOperation = new List<AppointmentSyncOperation>();
            // Same pattern for appointments, keyed by SabAppointmentID, over the Outlook
            // appointments in range.
            if (syncAppointments)
            {
                foreach (Outlook._AppointmentItem outlookAppointment in outlookAppointments)
                {
                    SplashScreen.ProgressBarText = string.Format("{0}/{1}", progCounter++, genericAppointments.Count);
                    SplashScreen.Progress = progCounter;

                    // An Outlook appointment with no ID gets 0 and becomes a Create operation.
                    GenericAppointment dbAppointment = FindAppointmentById(genericAppointments, GetOutlookAppointmentId(outlookAppointment));
                    if (dbAppointment != null)
                    {
                        if (howToSyncModify != TriState.No && HasAppointmentChanged(dbAppointment, outlookAppointment))
                        {
                            AppointmentSyncOperation operation = new AppointmentSyncOperation();
                            operation.dbAppointment = dbAppointment;
                            operation.dbAppointmentSubject = GetDBAppointmentSubject(dbAppointment);
                            operation.dbAppointmentContact = GetDBAppointmentContactFullName(dbAppointment);
                            operation.outlookAppointment = outlookAppointment;
                            operation.type = SyncOperationType.Modify;
                            appointmentsSyncOperation.Add(operation);
                        }
                    }
                    else
                    {
                        if (howToSyncNew != TriState.No)
                        {
                            // No subject or contact name is prepared here; the apply loop labels
                            // this operation from the Outlook item.
                            AppointmentSyncOperation operation = new AppointmentSyncOperation();
                            operation.dbAppointment = null;
                            operation.outlookAppointment = outlookAppointment;
                            operation.type = SyncOperationType.Create;
                            appointmentsSyncOperation.Add(operation);
                        }
                    }
                }
                // A database appointment in range whose ID no Outlook appointment in range carries
                // is proposed for deletion from the database.
                if (howToSyncDelete != TriState.No)
                {
                    foreach (GenericAppointment dbAppointment in genericAppointments)
                    {
                        Outlook._AppointmentItem outlookAppointment = FindOutlookAppointmentById(outlookAppointments, dbAppointment.ID);
                        if (outlookAppointment == null)
                        {
                            AppointmentSyncOperation operation = new AppointmentSyncOperation();
                            operation.dbAppointment = dbAppointment;
                            operation.outlookAppointment = null;
                            operation.type = SyncOperationType.Delete;
                            appointmentsSyncOperation.Add(operation);
                        }
                    }
                }
            }
#endregion
            // The cache is emptied after comparison, as in the other pass.
            ClearIDCache();
            SplashScreen.ProgressBarText = "";
            SplashScreen.Progress = 0;

            // False marks this direction for the recap dialog.
            OutlookRecapDialog recapDialog = new OutlookRecapDialog(appointmentsSyncOperation, contactsSyncOperations, false);
            SplashScreen.CloseForm(true);
            if (recapDialog.ShowDialog() == DialogResult.OK)
            {
                
                // Contacts are applied first; CreateDBContact and ModifyDBContact write the
                // resulting database values, including the ID, back into the Outlook contacts.
                foreach (var contactOperation in contactsSyncOperations)
                {
                    switch (contactOperation.type)
                    {
                        case SyncOperationType.Create:
                            {
                                // Every contact label except Delete comes from the Outlook
                                // contact, LastName first.
                                string name = contactOperation.outlookContact.LastName + " " + contactOperation.outlookContact.FirstName;

                                if (howToSyncNew == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskCreateContactInDoString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    CreateDBContact(contactOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileCreatingContactString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                        case SyncOperationType.Modify:
                            {
                                string name = contactOperation.outlookContact.LastName + " " + contactOperation.outlookContact.FirstName;
                                if (howToSyncModify == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskModifyContactInDoString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    ModifyDBContact(contactOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileModifyingContactString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                        case SyncOperationType.Delete:
                            {
                                // Delete has no Outlook contact, so the label uses the database
                                // names.
                                string name = contactOperation.dbContact.Surname + " " + contactOperation.dbContact.Name;
                                if (howToSyncDelete == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskDeleteContactInDoString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    DeleteDBContact(contactOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileDeletingContactString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                    }
                }
                // A contact created in the database above may have been cached as having no ID
                // during comparison. Only a fresh read sees the SabContactID just written, which
                // lets CreateDBAppointment and ModifyDBAppointment record its ID for the
                // appointments linked to it.
                ClearIDCache();
                foreach (var appointmentOperation in appointmentsSyncOperation)
                {
                    switch (appointmentOperation.type)
                    {
                        case SyncOperationType.Create:
                            {
                                // Create and Modify are labelled with the Outlook item's start
                                // date and subject.
                                string name = appointmentOperation.outlookAppointment.Start.ToShortDateString() + " " + appointmentOperation.outlookAppointment.Subject;

                                if (howToSyncNew == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskCreateAppointmentInDoString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    CreateDBAppointment(appointmentOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileCreatingAppointmentString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                        case SyncOperationType.Modify:
                            {
                                string name = appointmentOperation.outlookAppointment.Start.ToShortDateString() + " " + appointmentOperation.outlookAppointment.Subject;

                                if (howToSyncModify == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskModifyAppointmentInDoString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    ModifyDBAppointment(appointmentOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileModifyingAppointmentString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                        case SyncOperationType.Delete:
                            {
                                // Delete is labelled from the database record; its Subject is used
                                // as stored, without the contact prefix.
                                string name = appointmentOperation.dbAppointment.DateTime.ToShortDateString() + " " + appointmentOperation.dbAppointment.Subject;
                                if (howToSyncDelete == TriState.Some)
                                {
                                    if (MessageBox.Show(
                                            name,
                                            Brividor.VelriTra.Properties.Resources.AskDeleteAppointmentInDoString,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.No)
                                        break;
                                }
                                try
                                {
                                    DeleteDBAppointment(appointmentOperation);
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileDeletingAppointmentString + name + "\r\n" + e.Message);
                                }
                                break;
                            }
                    }
                }
            }
            // The dialog is disposed, the cache emptied and the splash closed whether or not the
            // user confirmed.
            recapDialog.Dispose();
            ClearIDCache();
            SplashScreen.CloseForm(true);
        }
        #endregion
        #region sync functions
        /// <summary>
        /// Creates a calendar item from a database appointment and links it to the Outlook contacts
        /// for the appointment's contact IDs. It then writes SabAppointmentID and the custom
        /// properties and adds the item to outlookAppointments, so later lookups in the pass find
        /// it.
        /// </summary>
        private void CreateOutlookAppointment(AppointmentSyncOperation appointmentOperation)
        {
            Outlook.MAPIFolder appointmentFolder = outlookApplication.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
            Outlook._AppointmentItem newAppointment = (Outlook._AppointmentItem)appointmentFolder.Items.Add(Outlook.OlItemType.olAppointmentItem);

            newAppointment.Start = appointmentOperation.dbAppointment.DateTime;
            // Duration is in minutes on both sides and is copied as is.
            newAppointment.Duration = appointmentOperation.dbAppointment.DurationMinutes;
            // The subject gets the same contact prefix that HasAppointmentChanged expects, so a
            // freshly created item compares as unchanged on the next pass.
            newAppointment.Subject = GetDBAppointmentSubject(appointmentOperation.dbAppointment);
            newAppointment.Location = appointmentOperation.dbAppointment.Location;
            newAppointment.Body = appointmentOperation.dbAppointment.Body;

            // Links are added only when contacts are part of the pass; outlookContacts is null
            // otherwise.
            if (contactsToSync != TriState.No)
            {
                if (appointmentOperation.dbAppointment.ContactIDs.Count > 0)
                {
                    foreach (int contactID in appointmentOperation.dbAppointment.ContactIDs)
                    {
                        Outlook._ContactItem contactItem = null;
                        try
                        {
                            // Each contact is linked separately. If the lookup or Links.Add fails,
                            // a message shows the error and the loop continues with the next ID.
                            contactItem = FindOutlookContactById(outlookContacts, contactID);
                            Outlook.Link link = newAppointment.Links.Add(contactItem);
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileLinkingAppToContactString + e.Message);
                        }
                    }
                }
            }

            // SetOuAppointmentProperty saves the item, so this is where the new appointment is
            // first stored in Outlook, together with the ID that pairs it with the database record
            // from now on.
            SetOuAppointmentProperty(newAppointment, "SabAppointmentID", appointmentOperation.dbAppointment.ID);
            // Each custom property is written and saved in turn; when a property is new, the
            // value's runtime type picks its user-property type.
            foreach (KeyValuePair<string, object> property in appointmentOperation.dbAppointment.CustomProperties)
            {
                SetOuAppointmentProperty(newAppointment, property.Key, property.Value);
            }

            outlookAppointments.Add(newAppointment);
        }
        /// <summary>
        /// Overwrites the paired Outlook appointment's fields with the database values, adds links
        /// for the database contact IDs, and rewrites SabAppointmentID and the custom properties.
        /// The field changes are stored by the Save inside the first SetOuAppointmentProperty call.
        /// </summary>
        private void ModifyOutlookAppointment(AppointmentSyncOperation appointmentOperation)
        {
            Outlook._AppointmentItem outlookAppointment = appointmentOperation.outlookAppointment;

            outlookAppointment.Start = appointmentOperation.dbAppointment.DateTime;
            outlookAppointment.Duration = appointmentOperation.dbAppointment.DurationMinutes;
            outlookAppointment.Subject = GetDBAppointmentSubject(appointmentOperation.dbAppointment);
            outlookAppointment.Location = appointmentOperation.dbAppointment.Location;
            outlookAppointment.Body = appointmentOperation.dbAppointment.Body;

            if (contactsToSync != TriState.No)
            {
                if (appointmentOperation.dbAppointment.ContactIDs.Count > 0)
                {
                    foreach (int contactID in appointmentOperation.dbAppointment.ContactIDs)
                    {
                        Outlook._ContactItem contactItem = null;
                        try
                        {
                            contactItem = FindOutlookContactById(outlookContacts, contactID);
                            Outlook.Link link = outlookAppointment.Links.Add(contactItem);
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileLinkingAppToContactString + e.Message);
                        }
                    }
                }
            }
            SetOuAppointmentProperty(outlookAppointment, "SabAppointmentID", appointmentOperation.dbAppointment.ID);
            foreach (KeyValuePair<string, object> property in appointmentOperation.dbAppointment.CustomProperties)
            {
                SetOuAppointmentProperty(outlookAppointment, property.Key, property.Value);
            }
        }
        /// <summary>
        /// Removes the item from outlookAppointments first, so later scans in this pass skip it,
        /// then deletes it in Outlook. A failure in Remove is ignored; a failure in Delete reaches
        /// the caller's message box.
        /// </summary>
        private void DeleteOutlookAppointment(AppointmentSyncOperation appointmentOperation)
        {
            try
            {
                outlookAppointments.Remove(appointmentOperation.outlookAppointment);
            }
            catch { }
            appointmentOperation.outlookAppointment.Delete();
        }

        /// <summary>
        /// Creates a new item in the default Contacts folder from the database contact. It then
        /// stores SabContactID, the birth place, the two tax IDs and the custom properties as user
        /// properties, and each of these writes saves the item.
        /// </summary>
        private void CreateOutlookContact(ContactSyncOperation contactOperation)
        {
            Outlook.MAPIFolder contactsFolder = outlookApplication.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
            Outlook._ContactItem newContact = (Outlook._ContactItem)contactsFolder.Items.Add(Outlook.OlItemType.olContactItem);
            GenericContact contact = contactOperation.dbContact;

            newContact.LastName = contact.Surname;
            newContact.FirstName = contact.Name;
            // A missing birth date is written as GenericContact.nullOutlookDate, the value the
            // comparisons and the reverse copy read as no birthday.
            if (contact.BirthDate.HasValue)
                newContact.Birthday = (DateTime)contact.BirthDate;
            else
                newContact.Birthday = GenericContact.nullOutlookDate;

            newContact.Body = contact.Body;
            newContact.HomeAddress = contact.HomeAddress;
            newContact.BusinessAddress = contact.BusinessAddress;
            newContact.OtherAddress = contact.OtherAddress;
            newContact.Email1Address = contact.Email;
            newContact.Email1Address = contact.Email;
            newContact.HomeTelephoneNumber = contact.HomePhone;
            newContact.BusinessTelephoneNumber = contact.BusinessPhone;
            newContact.MobileTelephoneNumber = contact.MobilePhone;
            newContact.BusinessFaxNumber = contact.FaxPhone;
            newContact.Profession = contact.Profession;
            // A Sex value outside these three cases leaves Outlook's default gender on the new
            // contact.
            switch (contact.Sex)
            {
                case Gender.Female:
                    newContact.Gender = Outlook.OlGender.olFemale;
                    break;
                case Gender.Male:
                    newContact.Gender = Outlook.OlGender.olMale;
                    break;
                case Gender.Unspecified:
                    newContact.Gender = Outlook.OlGender.olUnspecified;
                    break;
            }
            // SabContactID pairs this contact with the database record in later passes and in
            // appointment links.
            SetOuContactProperty(newContact, "SabContactID", contactOperation.dbContact.ID);
            SetOuContactProperty(newContact, "SabBirthPlace", contactOperation.dbContact.BirthPlace);
            SetOuContactProperty(newContact, "SabPersonalTaxID", contactOperation.dbContact.PersonalTaxID);
            SetOuContactProperty(newContact, "SabBusinessTaxID", contactOperation.dbContact.BusinessTaxID);
            foreach (KeyValuePair<string, object> property in contactOperation.dbContact.CustomProperties)
            {
                SetOuContactProperty(newContact, property.Key, property.Value);
            }
            // Added to outlookContacts so appointments handled later in the pass can link to it
            // once the cache is emptied.
            outlookContacts.Add(newContact);
        }
        /// <summary>
        /// Overwrites every synced field of the Outlook contact with the database values and
        /// rewrites its user properties. CreateDBContact and ModifyDBContact also call it to push
        /// the stored database values, including the ID, back into Outlook.
        /// </summary>
        private void ModifyOutlookContact(ContactSyncOperation contactOperation)
        {
            Outlook._ContactItem outContact = contactOperation.outlookContact;
            GenericContact contact = contactOperation.dbContact;

            outContact.LastName = contact.Surname;
            outContact.FirstName = contact.Name;
            if (contact.BirthDate.HasValue)
                outContact.Birthday = contact.BirthDate.Value;
            else
                outContact.Birthday = GenericContact.nullOutlookDate;

            outContact.Body = contact.Body;
            outContact.HomeAddress = contact.HomeAddress;
            outContact.BusinessAddress = contact.BusinessAddress;
            outContact.OtherAddress = contact.OtherAddress;
            outContact.Email1Address = contact.Email;
            outContact.Email1Address = contact.Email;
            outContact.HomeTelephoneNumber = contact.HomePhone;
            outContact.BusinessTelephoneNumber = contact.BusinessPhone;
            outContact.MobileTelephoneNumber = contact.MobilePhone;
            outContact.BusinessFaxNumber = contact.FaxPhone;
            outContact.Profession = contact.Profession;
            switch (contact.Sex)
            {
                case Gender.Female:
                    outContact.Gender = Outlook.OlGender.olFemale;
                    break;
                case Gender.Male:
                    outContact.Gender = Outlook.OlGender.olMale;
                    break;
                case Gender.Unspecified:
                    outContact.Gender = Outlook.OlGender.olUnspecified;
                    break;
            }
            // These writes save the contact; the field assignments above are stored by the first
            // of them.
            SetOuContactProperty(outContact, "SabContactID", contact.ID);
            SetOuContactProperty(outContact, "SabBirthPlace", contact.BirthPlace);
            SetOuContactProperty(outContact, "SabPersonalTaxID", contactOperation.dbContact.PersonalTaxID);
            SetOuContactProperty(outContact, "SabBusinessTaxID", contactOperation.dbContact.BusinessTaxID);
            foreach (KeyValuePair<string, object> property in contact.CustomProperties)
            {
                SetOuContactProperty(outContact, property.Key, property.Value);
            }

        }
        /// <summary>
        /// Same order as DeleteOutlookAppointment: drop the item from the pass's list, ignoring
        /// failures, then delete it in Outlook.
        /// </summary>
        private void DeleteOutlookContact(ContactSyncOperation contactOperation)
        {
            try
            {
                outlookContacts.Remove(contactOperation.outlookContact);
            }
            catch { }
            contactOperation.outlookContact.Delete();
        }


        /// <summary>
        /// Builds a new database appointment from an Outlook item and asks the provider to store
        /// it. On success it writes the returned ID into the Outlook item as SabAppointmentID, so
        /// the two pair up from then on.
        /// </summary>
        private void CreateDBAppointment(AppointmentSyncOperation appointmentOperation)
        {
            Outlook._AppointmentItem outlookAppointment = appointmentOperation.outlookAppointment;
            GenericAppointment dbAppointment = new GenericAppointment();
            dbAppointment.DateTime = outlookAppointment.Start;
            dbAppointment.DurationMinutes = outlookAppointment.Duration;
            dbAppointment.Subject = outlookAppointment.Subject;
            dbAppointment.Location = outlookAppointment.Location;
            dbAppointment.Body = outlookAppointment.Body;
            dbAppointment.Created = outlookAppointment.CreationTime;
            dbAppointment.LastModified = outlookAppointment.LastModificationTime;

            // Only the property names listed in options are copied; a name missing on the item is
            // read as null.
            foreach (string propertyName in options.appointmentCustomProperties)
            {
                dbAppointment.CustomProperties.Add(propertyName, GetOutlookAppointmentProperty(outlookAppointment, propertyName));
            }
            // Contact IDs come from the item's linked contacts; a linked contact with no
            // SabContactID contributes 0.
            List<Outlook._ContactItem> contacts = GetOutlookAppointmentContacts(outlookAppointment);
            foreach (Outlook._ContactItem contact in contacts)
            {
                int id = GetOutlookContactId(contact);
                dbAppointment.ContactIDs.Add(id);
            }

            // The provider returns the new record's ID. A 0 is treated as failure and shown to the
            // user, and nothing is written back to Outlook or added to genericAppointments.
            dbAppointment.ID = dataProvider.CreateAppointment(dbAppointment);
            if (dbAppointment.ID == 0)
            {
                MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileCreatingAppointmentString + "\r\nNo DB ID !");
                return;
            }
            // The new record joins genericAppointments, and the ID and custom properties are
            // written back, saving the Outlook item.
            genericAppointments.Add(dbAppointment);
            SetOuAppointmentProperty(outlookAppointment, "SabAppointmentID", dbAppointment.ID);
            foreach (var property in dbAppointment.CustomProperties)
            {
                SetOuAppointmentProperty(outlookAppointment, property.Key, property.Value);
            }
        }
        /// <summary>
        /// Copies the Outlook appointment's start, duration, subject, body, timestamps, listed
        /// custom properties and linked contacts into the paired database record, stores it through
        /// the provider, then rewrites the custom properties on the Outlook item.
        /// </summary>
        private void ModifyDBAppointment(AppointmentSyncOperation appointmentOperation)
        {
            Outlook._AppointmentItem outlookAppointment = appointmentOperation.outlookAppointment;
            GenericAppointment dbAppointment = appointmentOperation.dbAppointment;
            dbAppointment.DateTime = outlookAppointment.Start;
            dbAppointment.DurationMinutes = outlookAppointment.Duration;
            dbAppointment.Subject = outlookAppointment.Subject;
            dbAppointment.Body = outlookAppointment.Body;
            dbAppointment.Created = outlookAppointment.CreationTime;
            dbAppointment.LastModified = outlookAppointment.LastModificationTime;
            foreach (string propertyName in options.appointmentCustomProperties)
            {
                dbAppointment.CustomProperties[propertyName] = GetOutlookAppointmentProperty(outlookAppointment, propertyName);
            }
            List<Outlook._ContactItem> contacts = GetOutlookAppointmentContacts(outlookAppointment);
            // The contact list is replaced, not merged. Afterwards the record lists exactly the
            // contacts linked in Outlook, with 0 for any that carry no ID.
            dbAppointment.ContactIDs.Clear();
            foreach (Outlook._ContactItem contact in contacts)
            {
                int id = GetOutlookContactId(contact);
                dbAppointment.ContactIDs.Add(id);
            }
            dataProvider.ModifyAppointment(dbAppointment);
            foreach (var property in dbAppointment.CustomProperties)
            {
                SetOuAppointmentProperty(outlookAppointment, property.Key, property.Value);
            }
        }
        /// <summary>
        /// Removed from genericAppointments before the provider call, so the in-memory list drops
        /// it even if the call throws.
        /// </summary>
        private void DeleteDBAppointment(AppointmentSyncOperation appointmentOperation)
        {
            genericAppointments.Remove(appointmentOperation.dbAppointment);
            dataProvider.DeleteAppointment(appointmentOperation.dbAppointment.ID);
        }

        /// <summary>
        /// Creates a database contact from an Outlook contact, repairing a missing surname first;
        /// if the contact cannot be named, or renaming is declined, nothing is created. On success
        /// the new ID and the stored values go back into the Outlook contact through
        /// ModifyOutlookContact.
        /// </summary>
        private void CreateDBContact(ContactSyncOperation contactOperation)
        {
            Outlook._ContactItem outContact = contactOperation.outlookContact;
            GenericContact dbContact = new GenericContact();
            dbContact.Surname = contactOperation.outlookContact.LastName;
            dbContact.Name = contactOperation.outlookContact.FirstName;

            bool renameContact;
            // With no LastName, the surname comes from FirstName, or from FileAs when FirstName is
            // empty too, and Name is cleared. Example: an empty LastName with FirstName 'Alpha'
            // gives Surname 'Alpha' and Name null.
            if (string.IsNullOrEmpty(dbContact.Surname))
            {
                if (string.IsNullOrEmpty(dbContact.Name))
                    dbContact.Surname = contactOperation.outlookContact.FileAs;
                else
                    dbContact.Surname = dbContact.Name;
                dbContact.Name = null;
                // If even FileAs is empty the contact has no usable name and is skipped with a
                // message.
                if (string.IsNullOrEmpty(dbContact.Surname))
                {
                    MessageBox.Show("Contatto senza nome !");
                    return;
                }
                // Yes renames without asking, No skips without asking, Some asks below.
                renameContact = renameInvalidContacts == TriState.Yes;
                if (renameInvalidContacts == TriState.Some)
                {
                    DialogResult result = MessageBox.Show(
                          string.Format(Brividor.VelriTra.Properties.Resources.InvalidContactName, contactOperation.outlookContact.LastName, contactOperation.outlookContact.FirstName, dbContact.FullName),
                          "Invalid Surname/Name",
                          MessageBoxButtons.YesNoCancel,
                          MessageBoxIcon.Warning);
                    switch (result)
                    {
                        case DialogResult.Yes: renameContact = true; break;
                        case DialogResult.No: renameContact = false; break;
                        // Cancel opens a second question that fixes the policy for every later
                        // invalid contact in this form: Yes makes renaming automatic, No makes
                        // skipping automatic.
                        case DialogResult.Cancel:
                            if (MessageBox.Show(Brividor.VelriTra.Properties.Resources.AlwaysRenameContact, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                renameInvalidContacts = TriState.Yes;
                                renameContact = true;
                            }
                            else
                            {
                                renameInvalidContacts = TriState.No;
                                renameContact = false;
                            }
                            break;
                    }
                }
                // Declining leaves the contact out of the database and Outlook untouched.
                if (renameContact == false)
                    return;
            }

            // A renamed contact keeps the name given above.
            if (!string.IsNullOrEmpty(outContact.LastName))
            {
                dbContact.Surname = outContact.LastName;
                dbContact.Name = outContact.FirstName;
            }
            // GenericContact.nullOutlookDate on the Outlook side maps to a null birth date.
            if (outContact.Birthday == GenericContact.nullOutlookDate)
                dbContact.BirthDate = null;
            else
                dbContact.BirthDate = outContact.Birthday;
            dbContact.Body = outContact.Body;
            dbContact.HomeAddress = outContact.HomeAddress;
            dbContact.BusinessAddress = outContact.BusinessAddress;
            dbContact.OtherAddress = outContact.OtherAddress;
            dbContact.Email = outContact.Email1Address;
            dbContact.HomePhone = outContact.HomeTelephoneNumber;
            dbContact.BusinessPhone = outContact.BusinessTelephoneNumber;
            dbContact.MobilePhone = outContact.MobileTelephoneNumber;
            dbContact.FaxPhone = outContact.BusinessFaxNumber;
            dbContact.Profession = outContact.Profession;
            // An Outlook gender outside the three cases leaves dbContact.Sex at its initial value.
            switch (outContact.Gender)
            {
                case Outlook.OlGender.olFemale:
                    dbContact.Sex = Gender.Female;
                    break;
                case Outlook.OlGender.olMale:
                    dbContact.Sex = Gender.Male;
                    break;
                case Outlook.OlGender.olUnspecified:
                    dbContact.Sex = Gender.Unspecified;
                    break;
            }
            // The fixed user properties are read as strings. A missing one gives null; a value of
            // another type makes the cast throw, which the apply loop reports.
            dbContact.BirthPlace = (string)GetOutlookContactProperty(outContact, "SabBirthPlace");
            dbContact.PersonalTaxID = (string)GetOutlookContactProperty(outContact, "SabPersonalTaxID");
            dbContact.BusinessTaxID = (string)GetOutlookContactProperty(outContact, "SabBusinessTaxID");

            foreach (string propertyName in options.contactCustomProperties)
            {
                dbContact.CustomProperties.Add(propertyName, GetOutlookContactProperty(outContact, propertyName));
            }

            // An ID of 0 from the provider means the contact was not stored; nothing is added or
            // written back.
            dbContact.ID = dataProvider.CreateContact(dbContact);
            if (dbContact.ID == 0)
            {
                MessageBox.Show(Brividor.VelriTra.Properties.Resources.ErrorWhileCreatingContactString + "\r\nNo DB ID !");
                return;
            }
            genericContacts.Add(dbContact);
            // The Modify call writes SabContactID into the Outlook contact and overwrites its
            // fields with the stored values, so a renamed contact's Outlook LastName becomes the
            // repaired surname.
            ContactSyncOperation modifyOperation = new ContactSyncOperation();
            modifyOperation.dbContact = dbContact;
            modifyOperation.outlookContact = outContact;
            modifyOperation.type = SyncOperationType.Modify;
            ModifyOutlookContact(modifyOperation);

        }
        /// <summary>
        /// Copies every synced field and the listed custom properties from Outlook into the paired
        /// database contact and stores it. It then writes the stored values back to Outlook through
        /// ModifyOutlookContact.
        /// </summary>
        private void ModifyDBContact(ContactSyncOperation contactOperation)
        {
            Outlook._ContactItem outlookContact = contactOperation.outlookContact;
            GenericContact dbContact = contactOperation.dbContact;

            dbContact.Surname = outlookContact.LastName;
            dbContact.Name = outlookContact.FirstName;
            if (outlookContact.Birthday == GenericContact.nullOutlookDate)
                dbContact.BirthDate = null;
            else
                dbContact.BirthDate = outlookContact.Birthday;
            dbContact.Body = outlookContact.Body;
            dbContact.HomeAddress = outlookContact.HomeAddress;
            dbContact.BusinessAddress = outlookContact.BusinessAddress;
            dbContact.OtherAddress = outlookContact.OtherAddress;
            dbContact.Email = outlookContact.Email1Address;
            dbContact.HomePhone = outlookContact.HomeTelephoneNumber;
            dbContact.BusinessPhone = outlookContact.BusinessTelephoneNumber;
            dbContact.MobilePhone = outlookContact.MobileTelephoneNumber;
            dbContact.FaxPhone = outlookContact.BusinessFaxNumber;
            dbContact.Profession = outlookContact.Profession;
            switch (outlookContact.Gender)
            {
                case Outlook.OlGender.olFemale:
                    dbContact.Sex = Gender.Female;
                    break;
                case Outlook.OlGender.olMale:
                    dbContact.Sex = Gender.Male;
                    break;
                case Outlook.OlGender.olUnspecified:
                    dbContact.Sex = Gender.Unspecified;
                    break;
            }
            dbContact.BirthPlace = (string)GetOutlookContactProperty(outlookContact, "SabBirthPlace");
            dbContact.PersonalTaxID = (string)GetOutlookContactProperty(outlookContact, "SabPersonalTaxID");
            dbContact.BusinessTaxID = (string)GetOutlookContactProperty(outlookContact, "SabBusinessTaxID");

            foreach (string propertyName in options.contactCustomProperties)
            {
                dbContact.CustomProperties[propertyName] = GetOutlookContactProperty(outlookContact, propertyName);
            }
            dataProvider.ModifyContact(dbContact);

            ContactSyncOperation modifyOperation = new ContactSyncOperation();
            modifyOperation.dbContact = dbContact;
            modifyOperation.outlookContact = outlookContact;
            modifyOperation.type = SyncOperationType.Modify;
            ModifyOutlookContact(modifyOperation);

        }
        /// <summary>
        /// Drops the contact from genericContacts, then asks the provider to delete it by ID.
        /// </summary>
        private void DeleteDBContact(ContactSyncOperation contactOperation)
        {
            genericContacts.Remove(contactOperation.dbContact);
            dataProvider.DeleteContact(contactOperation.dbContact.ID);
        }
        #endregion
        #region tests

        /// <summary>
        /// Reports whether a paired database and Outlook appointment differ in start, duration,
        /// location, subject, the listed custom properties or, when contacts are synced, the set of
        /// linked contact IDs. Body is not compared. Any exception while reading makes it report a
        /// change.
        /// </summary>
        private bool HasAppointmentChanged(GenericAppointment dbAppointment, Outlook._AppointmentItem outlookAppointment)
        {
            try
            {
                // Start must match exactly, down to the tick.
                if (dbAppointment.DateTime != outlookAppointment.Start)
                    return true;
                if (dbAppointment.DurationMinutes != outlookAppointment.Duration)
                    return true;
                if (AreStringsDifferent(dbAppointment.Location, outlookAppointment.Location))
                    return true;
                // The database subject is compared with its contact prefix applied, as the Outlook
                // helpers write it. Example: with addContactInSubject on, a database subject
                // 'Visit' whose first contact's FullName is 'X Y' is expected as 'X Y - Visit'.
                if (AreStringsDifferent(GetDBAppointmentSubject(dbAppointment), outlookAppointment.Subject))
                    return true;

                // Custom properties named in options are compared as strings; a property absent
                // from the database record counts as null.
                foreach (string outlookPropertyName in options.appointmentCustomProperties)
                {
                    bool propertyIsEqual;
                    object outlookPropertyValue = GetOutlookAppointmentProperty(outlookAppointment, outlookPropertyName);
                    object dbPropertyValue = null;
                    if (dbAppointment.CustomProperties.ContainsKey(outlookPropertyName))
                        dbPropertyValue = dbAppointment.CustomProperties[outlookPropertyName];

                    // Both null counts as equal; exactly one null counts as a change.
                    if (outlookPropertyValue == null && dbPropertyValue == null)
                        propertyIsEqual = true;
                    else if (outlookPropertyValue == null || dbPropertyValue == null)
                        propertyIsEqual = false;
                    else
                    {
                        System.Diagnostics.Debug.WriteLine("Debug: " + outlookPropertyValue.ToString() + " " + dbPropertyValue.ToString());
                        // Comparing ToString results lets numbers of different types match: an
                        // Outlook number read back as the double 42 and a database int 42 both
                        // give '42'.
                        propertyIsEqual = (outlookPropertyValue.ToString() == dbPropertyValue.ToString());
                    }

                    if (!propertyIsEqual)
                        return true;
                }

                // Links are compared only when contacts are part of the pass.
                if (contactsToSync != TriState.No)
                {
                    List<Outlook._ContactItem> outlookContacts = GetOutlookAppointmentContacts(outlookAppointment);
                    // The counts are checked first, then each linked contact's ID must appear in
                    // the database list. Example: database IDs 5 and 7 against Outlook links
                    // carrying 5 and no ID (0) have equal counts, but 0 is not in the list, so a
                    // change is reported.
                    if (outlookContacts.Count != dbAppointment.ContactIDs.Count)
                        return true;
                    foreach (Outlook._ContactItem outlookContact in outlookContacts)
                    {
                        int id = GetOutlookContactId(outlookContact);
                        if (!dbAppointment.ContactIDs.Contains(id))
                            return true;
                    }
                }
                return false;
            }
            catch
            {
                // An exception, such as an unreadable item, counts as a change, so the pair is
                // listed for modification instead of being skipped.
                return true;
            }
        }

        /// <summary>
        /// Reports whether a paired database and Outlook contact differ in names, addresses,
        /// phones, email, profession, birthday, the three fixed user properties, gender or the
        /// listed custom properties. Body is not compared, and any exception counts as a change.
        /// </summary>
        private bool HasContactChanged(GenericContact contact, Outlook._ContactItem outlookContact)
        {
            try
            {

                // Names use plain string inequality, so case, spacing and null against empty all
                // count as changes, unlike the fields below that go through AreStringsDifferent.
                if (contact.Surname != outlookContact.LastName)
                    return true;
                if (contact.Name != outlookContact.FirstName)
                    return true;

                if (AreStringsDifferent(contact.HomeAddress, outlookContact.HomeAddress))
                    return true;
                if (AreStringsDifferent(contact.BusinessAddress, outlookContact.BusinessAddress))
                    return true;
                if (AreStringsDifferent(contact.OtherAddress, outlookContact.OtherAddress))
                    return true;

                if (AreStringsDifferent(contact.HomePhone, outlookContact.HomeTelephoneNumber))
                    return true;
                if (AreStringsDifferent(contact.BusinessPhone, outlookContact.BusinessTelephoneNumber))
                    return true;
                if (AreStringsDifferent(contact.MobilePhone, outlookContact.MobileTelephoneNumber))
                    return true;
                if (AreStringsDifferent(contact.FaxPhone, outlookContact.BusinessFaxNumber))
                    return true;

                if (AreStringsDifferent(contact.Email, outlookContact.Email1Address))
                    return true;
                if (AreStringsDifferent(contact.Profession, outlookContact.Profession))
                    return true;
                // The sentinel date in Outlook means no birthday, which matches only a null
                // database date.
                if (outlookContact.Birthday == GenericContact.nullOutlookDate)
                {
                    if (contact.BirthDate != null)
                        return true;
                }
                else
                {
                    // A null database date compares unequal to any real Outlook birthday.
                    if (contact.BirthDate != outlookContact.Birthday)
                        return true;
                }

                if (AreStringsDifferent(contact.BirthPlace, (string)GetOutlookContactProperty(outlookContact, "SabBirthPlace")))
                    return true;
                if (AreStringsDifferent(contact.PersonalTaxID, (string)GetOutlookContactProperty(outlookContact, "SabPersonalTaxID")))
                    return true;
                if (AreStringsDifferent(contact.BusinessTaxID, (string)GetOutlookContactProperty(outlookContact, "SabBusinessTaxID")))
                    return true;


                // Each Sex value must map to the matching Outlook gender; a Sex value outside
                // these three is not compared.
                if (contact.Sex == Gender.Male && outlookContact.Gender != Outlook.OlGender.olMale)
                    return true;
                if (contact.Sex == Gender.Female && outlookContact.Gender != Outlook.OlGender.olFemale)
                    return true;
                if (contact.Sex == Gender.Unspecified && outlookContact.Gender != Outlook.OlGender.olUnspecified)
                    return true;


                // Same null and ToString rules as for appointments.
                foreach (string outlookPropertyName in options.contactCustomProperties)
                {
                    bool propertyIsEqual;
                    object outlookPropertyValue = GetOutlookContactProperty(outlookContact, outlookPropertyName);
                    object dbPropertyValue = null;
                    if (contact.CustomProperties.ContainsKey(outlookPropertyName))
                        dbPropertyValue = contact.CustomProperties[outlookPropertyName];

                    if (outlookPropertyValue == null && dbPropertyValue == null)
                        propertyIsEqual = true;
                    else if (outlookPropertyValue == null || dbPropertyValue == null)
                        propertyIsEqual = false;
                    else
                    {
                        System.Diagnostics.Debug.WriteLine("Debug: " + outlookPropertyValue.ToString() + " " + dbPropertyValue.ToString());
                        propertyIsEqual = (outlookPropertyValue.ToString() == dbPropertyValue.ToString());
                    }

                    if (!propertyIsEqual)
                        return true;
                }

                return false;
            }
            catch
            {
                return true;
            }

        }

        /// <summary>
        /// Lenient comparison: a lone CRLF counts as empty, and null and empty are equal. Non-empty
        /// strings are trimmed and lightly normalised before a comparison that ignores case when
        /// asked. Example: ' Main St  5 /B ' and 'main st 5/b' are equal with ignoreCase.
        /// </summary>
        private bool AreStringsDifferent(string s1, string s2, bool ignoreCase)
        {
            // A value made only of CRLF is treated as null, so it equals an empty value on the
            // other side.
            if (s1 == "\r\n") s1 = null;
            if (s2 == "\r\n") s2 = null;
            bool emptyS1 = string.IsNullOrEmpty(s1);
            bool emptyS2 = string.IsNullOrEmpty(s2);
            if (emptyS1 && emptyS2)
                return false;
            // Exactly one side empty is a difference.
            if (emptyS1 != emptyS2)
                return true;
            // Each Replace makes one pass, so a run of three spaces shrinks to two, not one; the
            // slash rule removes a single space before a slash.
            s1 = s1.Trim().Replace("  ", " ").Replace(" /", "/");
            s2 = s2.Trim().Replace("  ", " ").Replace(" /", "/");
            // String.Compare with the ignoreCase flag compares by the current culture.
            if (String.Compare(s1, s2, ignoreCase) == 0)
                return false;
            return true;
        }
        /// <summary>
        /// Default used by every comparison in this form: case is ignored.
        /// </summary>
        private bool AreStringsDifferent(string s1, string s2)
        {
            return this.AreStringsDifferent(s1, s2, true);
        }
        #region outlook helper functions
        /// <summary>
        /// Returns the property as a double, or 0 when it is missing or not held as a boxed double,
        /// since the unboxing cast throws for anything else.
        /// </summary>
        private double GetOutlookContactPropertyDouble(Outlook._ContactItem outlookContact, string property)
        {
            try
            {
                return (double)GetOutlookContactProperty(outlookContact, property);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Reads a named user property of a contact and converts it by its Outlook type: date-time
        /// to DateTime, number to double, text to string, yes/no to bool, and other types as
        /// returned. A missing property or any failure gives null.
        /// </summary>
        private object GetOutlookContactProperty(Outlook._ContactItem outlookContact, string property)
        {
            try
            {
                // UserProperties is indexed twice, once for the value and once for the type.
                object value = outlookContact.UserProperties[property].Value;
                switch (outlookContact.UserProperties[property].Type)
                {
                    case Outlook.OlUserPropertyType.olCombination:
                        break;

                    case Outlook.OlUserPropertyType.olCurrency:
                        break;

                    case Outlook.OlUserPropertyType.olDateTime:
                        return (DateTime)value;

                    case Outlook.OlUserPropertyType.olDuration:
                        break;

                    case Outlook.OlUserPropertyType.olFormula:
                        break;

                    case Outlook.OlUserPropertyType.olKeywords:
                        break;

                    // Numbers are parsed from their string form in the current culture, so an ID
                    // stored as 42 comes back as the double 42.
                    case Outlook.OlUserPropertyType.olNumber:
                        return double.Parse(value.ToString());

                    case Outlook.OlUserPropertyType.olOutlookInternal:
                        break;

                    case Outlook.OlUserPropertyType.olPercent:
                        break;

                    case Outlook.OlUserPropertyType.olText:
                        return value.ToString();

                    case Outlook.OlUserPropertyType.olYesNo:
                        return (bool)value;

                    default:
                        break;
                }
                return value;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Same conversion for an appointment's user properties.
        /// </summary>
        private object GetOutlookAppointmentProperty(Outlook._AppointmentItem outlookAppointment, string property)
        {
            try
            {
                object value = outlookAppointment.UserProperties[property].Value;
                switch (outlookAppointment.UserProperties[property].Type)
                {
                    case Outlook.OlUserPropertyType.olCombination:
                        break;

                    case Outlook.OlUserPropertyType.olCurrency:
                        break;

                    case Outlook.OlUserPropertyType.olDateTime:
                        return (DateTime)value;

                    case Outlook.OlUserPropertyType.olDuration:
                        break;

                    case Outlook.OlUserPropertyType.olFormula:
                        break;

                    case Outlook.OlUserPropertyType.olKeywords:
                        break;

                    case Outlook.OlUserPropertyType.olNumber:
                        return double.Parse(value.ToString());

                    case Outlook.OlUserPropertyType.olOutlookInternal:
                        break;

                    case Outlook.OlUserPropertyType.olPercent:
                        break;

                    case Outlook.OlUserPropertyType.olText:
                        return value.ToString();

                    case Outlook.OlUserPropertyType.olYesNo:
                        return (bool)value;

                    default:
                        break;
                }
                return value;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the first link whose item is a contact, or null; it narrows the contact set to
        /// one contact per appointment.
        /// </summary>
        public static Outlook._ContactItem GetOutlookAppointmentContact(Outlook._AppointmentItem outlookAppointment)
        {
            foreach (Outlook.Link link in outlookAppointment.Links)
            {
                if (link.Item is Outlook._ContactItem)
                {
                    return (Outlook._ContactItem)link.Item;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns every linked item that is a contact, in link order; other links are skipped.
        /// </summary>
        public static List<Outlook._ContactItem> GetOutlookAppointmentContacts(Outlook._AppointmentItem outlookAppointment)
        {
            List<Outlook._ContactItem> items = new List<Outlook._ContactItem>();
            foreach (Outlook.Link link in outlookAppointment.Links)
            {
                if (link.Item is Outlook._ContactItem)
                {
                    items.Add((Outlook._ContactItem)link.Item);
                }
            }
            return items;
        }

        #endregion
        #region db helper functions
        /// <summary>
        /// Builds the subject as written to Outlook. With addContactInSubject on and at least one
        /// contact it gives '&lt;full name&gt; - &lt;subject&gt;' from the first contact, or 'N/A -
        /// &lt;subject&gt;' when that contact is found neither in genericContacts nor through the
        /// provider; otherwise the plain subject.
        /// </summary>
        private string GetDBAppointmentSubject(GenericAppointment dbAppointment)
        {
            if (options.addContactInSubject && dbAppointment.ContactIDs.Count > 0)
            {
                // Only ContactIDs[0] is used, and the provider is asked only when that contact is
                // not in the pass's list.
                GenericContact contact = FindContactById(genericContacts, dbAppointment.ContactIDs[0]);
                if (contact == null)
                    contact = dataProvider.GetContactByID(dbAppointment.ContactIDs[0]);
                if (contact != null)
                    return contact.FullName + " - " + dbAppointment.Subject;
                else
                    return "N/A" + " - " + dbAppointment.Subject;
            }
            else
                return dbAppointment.Subject;
        }
        /// <summary>
        /// Full name of the first contact for the recap dialog, or 'N/A' when there are no contacts
        /// or the first cannot be found.
        /// </summary>
        private string GetDBAppointmentContactFullName(GenericAppointment dbAppointment)
        {
            if (dbAppointment.ContactIDs.Count == 0)
                return "N/A";
            GenericContact contact = FindContactById(genericContacts, dbAppointment.ContactIDs[0]);
            if (contact == null)
                contact = dataProvider.GetContactByID(dbAppointment.ContactIDs[0]);
            if (contact != null)
                return contact.FullName;
            else
                return "N/A";
        }
        #endregion
        #region search functions
        /// <summary>
        /// Finds the Outlook contact carrying idToSearch: a cache hit returns at once, otherwise
        /// outlookContacts is scanned. The scan resolves each item's ID through
        /// GetOutlookContactId, which caches it, so later lookups of IDs already passed over are
        /// cache hits. It stops at the first match and leaves the rest unread.
        /// </summary>
        private Outlook._ContactItem FindOutlookContactById(List<Outlook._ContactItem> outlookContacts, int idToSearch)
        {
            if (outlookContactsByID.ContainsKey(idToSearch))
                return outlookContactsByID[idToSearch];
            else if (missingOutlookContactsIDs.Contains(idToSearch))
                return null;
            else
            {
                int id;
                // Items that throw while being read are skipped. Items with no ID (0) are never
                // matched, and GetOutlookContactId never caches 0, so searching for 0 always ends
                // in null.
                foreach (Outlook._ContactItem outlookContact in outlookContacts)
                {
                    try
                    {
                        id = GetOutlookContactId(outlookContact);
                        if (id == 0)
                            continue;
                        if (id == idToSearch)
                            return outlookContact;
                    }
                    catch { }
                }
                return null;
            }
        }
        /// <summary>
        /// Same search for appointments, keyed by SabAppointmentID through GetOutlookAppointmentId.
        /// </summary>
        private Outlook._AppointmentItem FindOutlookAppointmentById(List<Outlook._AppointmentItem> outlookAppointments, int idToSearch)
        {
            if (outlookAppointmentsByID.ContainsKey(idToSearch))
                return outlookAppointmentsByID[idToSearch];
            else if (missingOutlookAppointmentsIDs.Contains(idToSearch))
                return null;
            else
            {
                int id;
                foreach (Outlook._AppointmentItem outlookAppointment in outlookAppointments)
                {
                    try
                    {
                        id = GetOutlookAppointmentId(outlookAppointment);
                        if (id == 0)
                            continue;
                        if (id == idToSearch)
                            return outlookAppointment;
                    }
                    catch { }
                }
                return null;
            }
        }
        /// <summary>
        /// Empties every ID cache. It runs around comparison and between applying contacts and
        /// appointments, because creates and deletes change which items carry which IDs.
        /// </summary>
        private void ClearIDCache()
        {
            outlookContactsByID.Clear();
            outlookAppointmentsByID.Clear();
            missingOutlookAppointmentsIDs.Clear();
            missingOutlookContactsIDs.Clear();
            outlookAppointmentsWithoutID.Clear();
            outlookContactsWithoutID.Clear();
        }
        /// <summary>
        /// Returns the appointment's SabAppointmentID, or 0 when it has none. Known no-ID items
        /// return 0 at once, and already mapped items are found by a linear search of the
        /// dictionary's values. Otherwise the user property is parsed and the outcome is cached
        /// either way.
        /// </summary>
        private int GetOutlookAppointmentId(Outlook._AppointmentItem outlookAppointment)
        {
            int id = 0;
            if (outlookAppointmentsWithoutID.Contains(outlookAppointment))
                id = 0;
            else if (outlookAppointmentsByID.ContainsValue(outlookAppointment))
            {
                foreach (var pair in outlookAppointmentsByID)
                {
                    if (pair.Value == outlookAppointment)
                    {
                        id = pair.Key;
                        break;
                    }
                }
            }
            else
            {
                try
                {
                    // The value is parsed from its string form, so a number stored as 42 and the
                    // text '42' both give 42. A missing property, a non-integer such as '42.5' or
                    // anything unreadable gives 0.
                    id = int.Parse(outlookAppointment.UserProperties["SabAppointmentID"].Value.ToString());
                }
                catch
                {
                    id = 0;
                }
                // A repeated ID points the cache at the latest item resolved, so later cache hits
                // for that ID return that item.
                if (id != 0)
                {
                    if (outlookAppointmentsByID.ContainsKey(id))
                    {
                        outlookAppointmentsByID[id] = outlookAppointment;
                    }
                    else
                    {
                        outlookAppointmentsByID.Add(id, outlookAppointment);
                    }
                }
                else
                    outlookAppointmentsWithoutID.Add(outlookAppointment);
            }
            return id;
        }
        /// <summary>
        /// Contact counterpart of GetOutlookAppointmentId, reading SabContactID, with the same
        /// caching and the same 0 for no ID.
        /// </summary>
        private int GetOutlookContactId(Outlook._ContactItem outlookContact)
        {
            int id = 0;
            if (outlookContactsWithoutID.Contains(outlookContact))
                id = 0;
            else if (outlookContactsByID.ContainsValue(outlookContact))
            {
                foreach (var pair in outlookContactsByID)
                {
                    if (pair.Value == outlookContact)
                    {
                        id = pair.Key;
                        break;
                    }
                }
            }
            else
            {
                try
                {
                    id = int.Parse(outlookContact.UserProperties["SabContactID"].Value.ToString());
                }
                catch
                {
                    id = 0;
                }
                if (id != 0)
                {
                    if (outlookContactsByID.ContainsKey(id))
                        outlookContactsByID[id] = outlookContact;
                    else
                        outlookContactsByID.Add(id, outlookContact);
                }
                else
                {
                    outlookContactsWithoutID.Add(outlookContact);
                }
            }
            return id;
        }
        /// <summary>
        /// Linear search by ID. An ID of 0 always gives null, so Outlook items without a stored ID
        /// never pair with a database record.
        /// </summary>
        private GenericContact FindContactById(List<GenericContact> contacts, int id)
        {
            if (id == 0)
                return null;
            foreach (var contact in contacts)
            {
                if (contact.ID == id)
                    return contact;
            }
            return null;
        }
        /// <summary>
        /// Same linear search for appointments, with the same rule for 0.
        /// </summary>
        private GenericAppointment FindAppointmentById(List<GenericAppointment> appointments, int id)
        {
            if (id == 0)
                return null;
            foreach (var appointment in appointments)
            {
                if (appointment.ID == id)
                    return appointment;
            }
            return null;
        }
        #endregion
        #region data provider functions
        /// <summary>
        /// Enumerates every item of the default calendar and keeps those whose Start lies in the
        /// half-open range. Example: with fromDate on the 6th at 00:00 and toDate on the 17th at
        /// 00:00, an item at 23:30 on the 16th is kept and one at 00:00 on the 17th is not.
        /// </summary>
        private List<Outlook._AppointmentItem> GetOutlookAppointments(DateTime fromDate, DateTime toDate)
        {
            Outlook.MAPIFolder appointmentFolder = outlookApplication.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
            List<Outlook._AppointmentItem> appointments = new List<Outlook._AppointmentItem>();
            foreach (Outlook._AppointmentItem appointment in appointmentFolder.Items)
            {
                if (appointment.Start >= fromDate && appointment.Start < toDate)
                    appointments.Add(appointment);
            }
            return appointments;
        }
        /// <summary>
        /// Returns every item of the default Contacts folder, in folder order.
        /// </summary>
        private List<Outlook._ContactItem> GetOutlookContacts()
        {
            List<Outlook._ContactItem> contactList = new List<Outlook._ContactItem>();

            Outlook.MAPIFolder contactsFolder = outlookApplication.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
            foreach (Outlook._ContactItem outlookContact in contactsFolder.Items)
            {
                contactList.Add(outlookContact);
            }
            return contactList;
        }
        /// <summary>
        /// Builds the contact set from appointments. It takes only the first linked contact of
        /// each, and a contact linked to several appointments appears once. A null appointment
        /// list makes the foreach throw.
        /// </summary>
        private List<Outlook._ContactItem> GetOutlookContacts(List<Outlook._AppointmentItem> outlookAppointments)
        {
            List<Outlook._ContactItem> contactList = new List<Outlook._ContactItem>();
            Outlook.MAPIFolder contactsFolder = outlookApplication.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);

            Outlook._ContactItem outContact;
            foreach (Outlook._AppointmentItem outApp in outlookAppointments)
            {
                outContact = GetOutlookAppointmentContact(outApp);
                if (outContact != null && !contactList.Contains(outContact))
                    contactList.Add(outContact);
            }

            return contactList;
        }
        #endregion
        #endregion
        #region outlook helper functions
        /// <summary>
        /// Chooses a user-property type from the value: string gives text, DateTime date-time, bool
        /// yes/no, anything whose string form parses as an int a number, and everything else, null
        /// included, text. Example: an ID of 42 becomes a number property, while 3.5 becomes text.
        /// The type matters only when the property does not exist yet.
        /// </summary>
        private void SetOuAppointmentProperty(Outlook._AppointmentItem appointment, string name, object value)
        {
            Outlook.OlUserPropertyType proptype = Outlook.OlUserPropertyType.olText;
            if (value is string)
                proptype = Outlook.OlUserPropertyType.olText;
            else if (value is DateTime)
                proptype = Outlook.OlUserPropertyType.olDateTime;
            else if (value is bool)
                proptype = Outlook.OlUserPropertyType.olYesNo;
            else if (value != null)
            {
                int testInt = 0;
                if (int.TryParse(value.ToString(), out testInt))
                    proptype = Outlook.OlUserPropertyType.olNumber;
            }
            SetOuAppointmentProperty(appointment, name, value, proptype);
        }
        /// <summary>
        /// Creates the property with the given type if the item lacks it, sets the value and saves
        /// the whole item, so each call also stores every pending change on the item. An existing
        /// property keeps its type whatever the new value is.
        /// </summary>
        private void SetOuAppointmentProperty(Outlook._AppointmentItem appointment, string name, object value, Outlook.OlUserPropertyType type)
        {
            Outlook.UserProperty property = appointment.UserProperties[name];
            if (property == null)
                property = appointment.UserProperties.Add(name, type, null, null);
            property.Value = value;
            appointment.Save();
        }
        /// <summary>
        /// Contact version of the same type choice.
        /// </summary>
        private void SetOuContactProperty(Outlook._ContactItem contact, string name, object value)
        {
            Outlook.OlUserPropertyType proptype = Outlook.OlUserPropertyType.olText;
            if (value is string)
                proptype = Outlook.OlUserPropertyType.olText;
            else if (value is DateTime)
                proptype = Outlook.OlUserPropertyType.olDateTime;
            else if (value is bool)
                proptype = Outlook.OlUserPropertyType.olYesNo;
            else if (value != null)
            {
                int testInt = 0;
                if (int.TryParse(value.ToString(), out testInt))
                    proptype = Outlook.OlUserPropertyType.olNumber;
            }
            SetOuContactProperty(contact, name, value, proptype);
        }
        /// <summary>
        /// Contact version: create the property if missing, set it and save the contact.
        /// </summary>
        private void SetOuContactProperty(Outlook._ContactItem contact, string name, object value, Outlook.OlUserPropertyType type)
        {
            Outlook.UserProperty property = contact.UserProperties[name];
            if (property == null)
                property = contact.UserProperties.Add(name, type, null, null);
            property.Value = value;
            contact.Save();
        }
        #endregion
        #region event handlers
        /// <summary>
        /// Shows the create, modify and delete choices of the first group and widens that group to
        /// fit them. The button hides itself, so nothing here hides the panel again.
        /// </summary>
        private void howButton_Click(object sender, EventArgs e)
        {
            doOuHowButton.Visible = false;
            dbOuHowLabel.Visible = dbOuHowPanel.Visible = true;
            doOuGroupBox.Width = 940;
        }
        /// <summary>
        /// Same reveal for the second group's choices.
        /// </summary>
        private void ouDoHowButton_Click(object sender, EventArgs e)
        {
            ouDoHowButton.Visible = false;
            ouDoHowLabel.Visible = ouDoHowPanel.Visible = true;
            ouDoGroupBox.Width = 940;
        }
        /// <summary>
        /// Runs the whole database-to-Outlook pass inside the click event; the form stays busy
        /// until the pass and its dialogs finish.
        /// </summary>
        private void doToOutlookSyncButton_Click(object sender, EventArgs e)
        {
            PerformDBToOutlookSync();
        }
        /// <summary>
        /// Runs the whole Outlook-to-database pass inside the click event.
        /// </summary>
        private void outlookToDoSyncButton_Click(object sender, EventArgs e)
        {
            PerformOuToDoSync();
        }
        /// <summary>
        /// Handles the second group's From combo. Index 9 opens DateDialog for a custom date and
        /// index 10 disables the To combo; any other index enables it again.
        /// </summary>
        private void ouDoFromDateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the events raised by its own item changes below;
            // fromDateComboBox_SelectedIndexChanged checks the same flag.
            if (acceptFromComboBoxSelectionEvents == false)
                return;
            acceptFromComboBoxSelectionEvents = false;
            ouDoToDateComboBox.Enabled = true;
            if (ouDoFromDateComboBox.SelectedIndex == 9)
            {
                DateDialog dialog = new DateDialog();
                dialog.ShowDialog();
                // The custom entry is replaced by inserting a copy labelled with the chosen date
                // in dd/MM/yyyy form at 9, removing the old entry that the insert pushed to 10,
                // and reselecting 9, so the list keeps its 11 entries. The date is taken from the
                // dialog however it was closed.
                ouDoFromDateComboBox.Items.Insert(9, Brividor.VelriTra.Properties.Resources.CustomDateString + (string.Format(" ({0:dd/MM/yyyy})", dialog.Date)));
                // Stored in the field both groups read.
                this.customFromDate = dialog.Date;
                ouDoFromDateComboBox.Items.RemoveAt(10);
                ouDoFromDateComboBox.SelectedIndex = 9;
                dialog.Dispose();
            }
            else if (ouDoFromDateComboBox.SelectedIndex == 10)
            {
                // The To combo is disabled, yet the sync pass still reads its SelectedIndex and
                // stops if nothing is selected.
                ouDoToDateComboBox.Enabled = false;
            }
            acceptFromComboBoxSelectionEvents = true;
        }
        /// <summary>
        /// Handles the second group's To combo: index 7 is the custom entry, replaced the same way
        /// as in the From handler, so the list keeps its 8 entries.
        /// </summary>
        private void ouDoToDateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (acceptToComboBoxSelectionEvents == false)
                return;
            acceptToComboBoxSelectionEvents = false;
            if (ouDoToDateComboBox.SelectedIndex == 7)
            {
                DateDialog dialog = new DateDialog();
                dialog.ShowDialog();
                ouDoToDateComboBox.Items.Insert(7, Brividor.VelriTra.Properties.Resources.CustomDateString + (string.Format(" ({0:dd/MM/yyyy})", dialog.Date)));
                this.customToDate = dialog.Date;
                ouDoToDateComboBox.Items.RemoveAt(8);
                ouDoToDateComboBox.SelectedIndex = 7;
                dialog.Dispose();
            }
            acceptToComboBoxSelectionEvents = true;
        }
        /// <summary>
        /// First group's From handler, working like ouDoFromDateComboBox_SelectedIndexChanged on
        /// the first group's combos and sharing its guard flag.
        /// </summary>
        private void fromDateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (acceptFromComboBoxSelectionEvents == false)
                return;
            acceptFromComboBoxSelectionEvents = false;
            doOuToDateComboBox.Enabled = true;
            if (doOuFromDateComboBox.SelectedIndex == 9)
            {
                DateDialog dialog = new DateDialog();
                dialog.ShowDialog();
                doOuFromDateComboBox.Items.Insert(9, Brividor.VelriTra.Properties.Resources.CustomDateString + (string.Format(" ({0:dd/MM/yyyy})", dialog.Date)));
                this.customFromDate = dialog.Date;
                doOuFromDateComboBox.Items.RemoveAt(10);
                doOuFromDateComboBox.SelectedIndex = 9;
                dialog.Dispose();
            }
            else if (doOuFromDateComboBox.SelectedIndex == 10)
            {
                doOuToDateComboBox.Enabled = false;
            }
            acceptFromComboBoxSelectionEvents = true;
        }
        /// <summary>
        /// First group's To handler, working like ouDoToDateComboBox_SelectedIndexChanged and
        /// sharing its guard flag.
        /// </summary>
        private void toDateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (acceptToComboBoxSelectionEvents == false)
                return;
            acceptToComboBoxSelectionEvents = false;
            if (doOuToDateComboBox.SelectedIndex == 7)
            {
                DateDialog dialog = new DateDialog();
                dialog.ShowDialog();
                doOuToDateComboBox.Items.Insert(7, Brividor.VelriTra.Properties.Resources.CustomDateString + (string.Format(" ({0:dd/MM/yyyy})", dialog.Date)));
                this.customToDate = dialog.Date;
                doOuToDateComboBox.Items.RemoveAt(8);
                doOuToDateComboBox.SelectedIndex = 7;
                dialog.Dispose();
            }
            acceptToComboBoxSelectionEvents = true;
        }
        /// <summary>
        /// Setting DialogResult on a form shown modally closes it, which raises FormClosing and
        /// saves the choices.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Writes every control choice back into options so the caller can read it through Options.
        /// Combo indices are cast straight to the preset enums. If no radio button in a set is
        /// checked, that option keeps its previous value.
        /// </summary>
        private void OutlookSyncForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            options.dbOuFromDatePreset = (FromDatePreset)doOuFromDateComboBox.SelectedIndex;
            options.dbOuToDatePreset = (ToDatePreset)doOuToDateComboBox.SelectedIndex;

            if (dbOuAllContactsRadioButton.Checked)
                options.dbOuContactsToSync = TriState.Yes;
            else if (dbOuSomeContactsRadioButton.Checked)
                options.dbOuContactsToSync = TriState.Some;
            else if (dbOuNoContactsRadioButton.Checked)
                options.dbOuContactsToSync = TriState.No;

            if (dbOuCreateYesRadioButton.Checked)
                options.dbOuHowCreate = TriState.Yes;
            else if (dbOuCreateAskRadioButton.Checked)
                options.dbOuHowCreate = TriState.Some;
            else if (dbOuCreateNoRadioButton.Checked)
                options.dbOuHowCreate = TriState.No;

            if (doOuModifyYesRadioButton.Checked)
                options.dbOuHowModify = TriState.Yes;
            else if (doOuModifyAskRadioButton.Checked)
                options.dbOuHowModify = TriState.Some;
            else if (doOuModifyNoRadioButton.Checked)
                options.dbOuHowModify = TriState.No;

            if (doOuDeleteYesRadioButton.Checked)
                options.dbOuHowDelete = TriState.Yes;
            else if (doOuDeleteAskRadioButton.Checked)
                options.dbOuHowDelete = TriState.Some;
            else if (doOuDeleteNoRadioButton.Checked)
                options.dbOuHowDelete = TriState.No;

            options.ouDBFromDatePreset = (FromDatePreset)ouDoFromDateComboBox.SelectedIndex;
            options.ouDBToDatePreset = (ToDatePreset)ouDoToDateComboBox.SelectedIndex;

            if (ouDoAllPatientsRadioButton.Checked)
                options.ouDBContactsToSync = TriState.Yes;
            else if (ouDoSomePatientsRadioButton.Checked)
                options.ouDBContactsToSync = TriState.Some;
            else if (ouDoNoPatientsRadioButton.Checked)
                options.ouDBContactsToSync = TriState.No;

            if (ouDoCreateYesRadioButton.Checked)
                options.ouDBHowCreate = TriState.Yes;
            else if (ouDoCreateAskRadioButton.Checked)
                options.ouDBHowCreate = TriState.Some;
            else if (ouDoCreateNoRadioButton.Checked)
                options.ouDBHowCreate = TriState.No;

            if (ouDoModifyYesRadioButton.Checked)
                options.ouDBHowModify = TriState.Yes;
            else if (ouDoModifyAskRadioButton.Checked)
                options.ouDBHowModify = TriState.Some;
            else if (ouDoModifyNoRadioButton.Checked)
                options.ouDBHowModify = TriState.No;

            if (ouDoDeleteYesRadioButton.Checked)
                options.ouDBHowDelete = TriState.Yes;
            else if (ouDoDeleteAskRadioButton.Checked)
                options.ouDBHowDelete = TriState.Some;
            else if (ouDoDeleteNoRadioButton.Checked)
                options.ouDBHowDelete = TriState.No;
        }
        #endregion

        /// <summary>
        /// Shared by both direction radio buttons: it enables only the selected direction's group
        /// and gives it the lighter background.
        /// </summary>
        private void ouDoRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ouDoGroupBox.Enabled = ouDoRadioButton.Checked;
            doOuGroupBox.Enabled = doOuRadioButton.Checked;
            if (ouDoRadioButton.Checked)
            {
                ouDoGroupBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
                doOuGroupBox.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                doOuGroupBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
                ouDoGroupBox.BackColor = System.Drawing.SystemColors.Control;
            }
        }

        /// <summary>
        /// Returns the genericAppointments whose DateTime lies in the range with both ends
        /// included, unlike the half-open range of GetOutlookAppointments.
        /// </summary>
        private List<GenericAppointment> FilterAppointments(DateTime fromDate, DateTime toDate)
        {
            List<GenericAppointment> list = new List<GenericAppointment>();
            foreach (var appointment in genericAppointments)
            {
                if (appointment.DateTime >= fromDate && appointment.DateTime <= toDate)
                    list.Add(appointment);
            }
            return list;
        }
    }
}
