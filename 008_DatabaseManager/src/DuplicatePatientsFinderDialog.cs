/*
 * Finds Clients rows that share the same surname-plus-name text, lists them in pairs, and lets the
 * user choose field by field which values survive before merging each checked pair into one row.
 * GetDuplicatePatients fills the list and tags each item with a PatientCouple whose resultingData
 * starts as a Clone of the first row. Selecting an item loads the 22 PatientInfoMergeSwitch
 * controls from that couple, and leaving it writes the choices back into resultingData through
 * GetSwitches. The fix button then, for each checked item, writes resultingData to the database,
 * moves references from the second ID to the first and deletes the second row.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Linq;
using VelriTra = Brividor.VelriTra;

namespace DatabaseManager
{
	public partial class DuplicatePatientsFinderDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Released by the Dispose override in the designer half when non-null; InitializeComponent
        /// as shown never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Field initializers run before this body, so switchesFields is already filled when the
        /// loop reads it.
        /// </summary>
        public DuplicatePatientsFinderDialog()
        {
            InitializeComponent();

            // One switch per label, in array order, so switches[i] matches the i-th SetValues call
            // in listView1_SelectedIndexChanged and the i-th read in GetSwitches.
            foreach (string fieldName in switchesFields)
            {
                PatientInfoMergeSwitch sw = new PatientInfoMergeSwitch(fieldName);
                sw.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                switches.Add(sw);
                // Widths are not set here; flowLayoutPanel1_SizeChanged sizes every switch
                // whenever the panel resizes.
                flowLayoutPanel1.Controls.Add(sw);
            }
        }

        /// <summary>
        /// A pair in which either patient has exactly this birth date is drawn in blue in the list.
        /// </summary>
        DateTime defaultBirthDate = new DateTime(1950, 1, 1);

        /// <summary>
        /// Filled once by the constructor and indexed by position only, never by label.
        /// </summary>
        List<PatientInfoMergeSwitch> switches = new List<PatientInfoMergeSwitch>();
        /// <summary>
        /// 22 labels whose order must match both the SetValues sequence and the GetSwitches
        /// sequence; adding, removing or reordering one without the other two puts values in the
        /// wrong switch or runs past the end of the list.
        /// </summary>
        string[] switchesFields = new string[] { "DDN", "Nato a", "Creato", "Indirizzo", "Città", "Codice Postale", "Provincia",
            "Telefono", "Cellulare", "Ufficio", "Email","Asl","Nome Assicurazione","Tipo Assicurazione","Codice Fiscale","Partita IVA","Professione",
            "Riferito da","Tessera San.","Carta ID","Categoria","Nazionalità"};

        /// <summary>
        /// Rebuilds the list: one query counts rows per full name, then one query per repeated name
        /// reads its rows and turns the first two into a list item tagged with a PatientCouple.
        /// </summary>
        private void GetDuplicatePatients()
        {
            // Cleared first so a selection change raised while the list is rebuilt skips
            // GetSwitches and writes nothing into a stale couple.
            selectedCouple = null;
            SqlConnection cn = DatabaseHelper.CreateAdminConnection(false);
            // With no connection the method returns before touching the list, so the old items
            // stay visible.
            if (cn == null) return;

            listView1.Items.Clear();

            // The grouping key joins surname and name with one space, e.g. Surname "Rossi" and
            // Name "Mario" give "Rossi Mario"; a key with C = 2 or more is kept.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(*) AS C, Surname + ' ' + Name AS FullName FROM Clients GROUP BY Surname + ' ' + Name", cn);
            cn.Open();

            SqlDataReader dr = cmd.ExecuteReader();

            List<string> duplicateNames = new List<string>();
            while (dr.Read())
            {
                int c = (int)dr["C"];
                if (c > 1)
                {
                    string fullName = (string)dr["FullName"];
                    duplicateNames.Add(fullName);
                }
            }

            // The splash is started only after the names are collected, so it covers the slower
            // per-name queries.
            VelriTra.SplashScreen.StatusText = "Attendere prego, lettura in corso. Può richiedere alcuni minuti";
            VelriTra.SplashScreen.AutoAdvanceProgress = 1;
            VelriTra.SplashScreen.Position = VelriTra.SplashScreen.PositionPresets.CenterScreen;
            VelriTra.SplashScreen.StartSplashScreen(true, true, true, true);

            // The reader is closed before the next ExecuteReader because one connection carries
            // only one open SqlDataReader at a time unless multiple active result sets are
            // enabled.
            dr.Close();
            dr.Dispose();
            cmd.Dispose();

            List<DuplicatePatient> patients = new List<DuplicatePatient>();
            // Set when a name matches three or more rows; only the first two are shown, so the
            // user is told afterwards to search again.
            bool foundTreeOrMorePatientsWithTheSameFullName = false;

            List<ListViewItem> items = new List<ListViewItem>();

            foreach (string name in duplicateNames)
            {
                // The WHERE clause uses the same concatenation as the GROUP BY, so it returns
                // exactly the rows counted under that name.
                cmd = new SqlCommand("SELECT *, Surname + ' ' + Name AS FullName FROM Clients WHERE Surname + ' ' + Name = @FullName", cn);
                cmd.Parameters.AddWithValue("@FullName", name);
                dr = cmd.ExecuteReader();

                int count = 0;
                
                ListViewItem item = new ListViewItem();
                PatientCouple couple = new PatientCouple();

                while (dr.Read())
                {
                    // Trace: row 1 tests 0 > 1 and sets count to 1, row 2 tests 1 > 1 and sets
                    // count to 2, row 3 tests 2 > 1 and stops, so at most two rows per name are
                    // used.
                    if (count++ > 1)
                    {
                        foundTreeOrMorePatientsWithTheSameFullName = true;
                        break;
                    }
                    DuplicatePatient patient = new DuplicatePatient();
                    patient.ID = (int)dr["ClientID"];

                    patient.surname = (string)dr["Surname"];
                    patient.name = (string)dr["Name"];

                    // Casting a DBNull column to string throws InvalidCastException; the empty
                    // catch then leaves the field at its default, and every optional column below
                    // follows the same pattern.
                    try { patient.taxIDNumber1 = (string)dr["TaxIDNumber"]; }
                    catch { }
                    try { patient.taxIDNumber2 = (string)dr["TaxIDNumber2"]; }
                    catch { }

                    try { patient.address = (string)dr["Address"]; }
                    catch { }

                    try { patient.city = (string)dr["City"]; }
                    catch { }
                    try { patient.cap = (string)dr["PostalCode"]; }
                    catch { }
                    try { patient.province = (string)dr["Province"]; }
                    catch { }
                    try { patient.email = (string)dr["Email"]; }
                    catch { }
                    try { patient.asl = (string)dr["InsuranceAsl"]; }
                    catch { }
                    try { patient.insuranceName = (string)dr["InsuranceName"]; }
                    catch { }
                    try { patient.insuranceType = (string)dr["InsuranceType"]; }
                    catch { }
                    try { patient.phone = (string)dr["PhoneNumber"]; }
                    catch { }
                    try { patient.mobile = (string)dr["MobileNumber"]; }
                    catch { }
                    try { patient.office = (string)dr["OfficeNumber"]; }
                    catch { }
                    try { patient.referral = (string)dr["Referral"]; }
                    catch { }
                    try { patient.birthPlace = (string)dr["BirthPlace"]; }
                    catch { }
                    try { patient.profession = (string)dr["Profession"]; }
                    catch { }
                    try { patient.profile = (string)dr["Profile"]; }
                    catch { }

                    try { patient.ssNumber = (string)dr["SSNumber"]; }
                    catch { }

                    try { patient.otherID = (string)dr["OtherID"]; }
                    catch { }

                    try { patient.category = (string)dr["Category"]; }
                    catch { }

                    try { patient.nationality = (string)dr["Nationality"]; }
                    catch { }

                    patient.birthDate = (DateTime)dr["BirthDate"];
                    patient.creationDate = (DateTime)dr["CreationDate"];

                    patients.Add(patient);

                    // The first row gives the item's text, its first birth date column and the
                    // starting merged data, so any field no switch changes keeps the first
                    // patient's value.
                    if (count == 1)
                    {
                        item.Text = patient.FullName;
                        item.SubItems.Add(patient.birthDate.ToShortDateString());
                        couple.first = patient;
                        // resultingData is a separate object from couple.first, so switch choices
                        // change only the merged copy and the left-hand values stay as read.
                        couple.resultingData = (DuplicatePatient)patient.Clone();
                    }
                    else if (count == 2)
                    {
                        // The item is added only when the second row arrives, so every listed item
                        // has both halves; its columns are first name, first birth date, second
                        // name, second birth date.
                        item.SubItems.Add(patient.FullName);
                        item.SubItems.Add(patient.birthDate.ToShortDateString());
                        items.Add(item);

                        couple.second = patient;

                        item.Tag = couple;

                        // Blue wins over gray: blue if either date equals defaultBirthDate,
                        // otherwise gray if the two dates differ, otherwise the default color.
                        if (couple.first.birthDate == defaultBirthDate || couple.second.birthDate==defaultBirthDate)
                            item.ForeColor = Color.Blue;
                        else if (couple.first.birthDate != couple.second.birthDate) item.ForeColor = Color.Gray;
                    }
                }

                dr.Close();
                dr.Dispose();
                cmd.Dispose();
            }

            VelriTra.SplashScreen.StatusText = "Completato";
            // All items are added in one AddRange after the loop instead of one at a time.
            listView1.Items.AddRange(items.ToArray());
            VelriTra.SplashScreen.CloseForm(true);

            cn.Close();
            cn.Dispose();

            // Shown after the connection is closed and the splash is dismissed.
            if (foundTreeOrMorePatientsWithTheSameFullName)
            {
                MessageBox.Show("NOTA: ripetere la ricerca dopo aver unito i Pazienti correntemente visualizzati");
            }
        }

        PatientCouple selectedCouple = null;

        /// <summary>
        /// Saves the switches into the couple being left, then loads the newly selected couple into
        /// them.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Must run before selectedCouple is reset, since GetSwitches writes into
            // selectedCouple.
            if (selectedCouple != null)
            {
                GetSwitches();
            }
            nameLabel.Text = "";
            selectedCouple = null;
            // A deselect leaves selectedCouple null, so the next selection change has nothing to
            // save.
            if (listView1.SelectedItems.Count == 0) return;

            PatientCouple couple = (PatientCouple)listView1.SelectedItems[0].Tag;
            nameLabel.Text = couple.first.FullName;
            selectedCouple = couple;

            // Each call passes the first value, the second value and the current merged value, in
            // the order of switchesFields.
            int index = 0;
            switches[index++].SetValues(couple.first.birthDate, couple.second.birthDate, couple.resultingData.birthDate);

            switches[index++].SetValues(couple.first.birthPlace, couple.second.birthPlace, couple.resultingData.birthPlace);

            switches[index++].SetValues(couple.first.creationDate, couple.second.creationDate, couple.resultingData.creationDate);

            switches[index++].SetValues(couple.first.address, couple.second.address, couple.resultingData.address);

            switches[index++].SetValues(couple.first.city, couple.second.city, couple.resultingData.city);

            switches[index++].SetValues(couple.first.cap, couple.second.cap, couple.resultingData.cap);

            switches[index++].SetValues(couple.first.province, couple.second.province, couple.resultingData.province);

            switches[index++].SetValues(couple.first.phone, couple.second.phone, couple.resultingData.phone);

            switches[index++].SetValues(couple.first.mobile, couple.second.mobile, couple.resultingData.mobile);

            switches[index++].SetValues(couple.first.office, couple.second.office, couple.resultingData.office);

            switches[index++].SetValues(couple.first.email, couple.second.email, couple.resultingData.email);

            switches[index++].SetValues(couple.first.asl, couple.second.asl, couple.resultingData.asl);

            switches[index++].SetValues(couple.first.insuranceName, couple.second.insuranceName, couple.resultingData.insuranceName);

            switches[index++].SetValues(couple.first.insuranceType, couple.second.insuranceType, couple.resultingData.insuranceType);

            switches[index++].SetValues(couple.first.taxIDNumber1, couple.second.taxIDNumber1, couple.resultingData.taxIDNumber1);

            switches[index++].SetValues(couple.first.taxIDNumber2, couple.second.taxIDNumber2, couple.resultingData.taxIDNumber2);

            switches[index++].SetValues(couple.first.profession, couple.second.profession, couple.resultingData.profession);

            switches[index++].SetValues(couple.first.referral, couple.second.referral, couple.resultingData.referral);

            switches[index++].SetValues(couple.first.ssNumber, couple.second.ssNumber, couple.resultingData.ssNumber);

            switches[index++].SetValues(couple.first.otherID, couple.second.otherID, couple.resultingData.otherID);

            switches[index++].SetValues(couple.first.category, couple.second.category, couple.resultingData.category);

            switches[index++].SetValues(couple.first.nationality, couple.second.nationality, couple.resultingData.nationality);
        }

        /// <summary>
        /// Reads the switches back into selectedCouple.resultingData in the same order they were
        /// loaded; selectedCouple must be non-null.
        /// </summary>
        private void GetSwitches()
        {
            int index = 0;

            // Only the first and third switches hold dates and are cast to DateTime; every other
            // switch is cast to string.
            selectedCouple.resultingData.birthDate =(DateTime) switches[index++].SelectedValue;

            selectedCouple.resultingData.birthPlace = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.creationDate =(DateTime) switches[index++].SelectedValue;

            selectedCouple.resultingData.address = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.city = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.cap = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.province = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.phone = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.mobile = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.office = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.email = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.asl = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.insuranceName = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.insuranceType = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.taxIDNumber1 = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.taxIDNumber2 = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.profession = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.referral = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.ssNumber = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.otherID = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.category = (string)switches[index++].SelectedValue;

            selectedCouple.resultingData.nationality = (string)switches[index++].SelectedValue;
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Rebuilding the list drops any checks and any choices not yet merged.
            GetDuplicatePatients();
        }

        /// <summary>
        /// Merges every checked pair after a confirmation.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Answering No returns before anything is read or written.
            if (MessageBox.Show(Properties.Resources.DuplicateFixString, "Fix Duplicate Patients",
                MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.No) return;

            // Choices for the selected pair are saved only on a selection change, so they are
            // flushed here before writing.
            if (selectedCouple != null) GetSwitches();

            SqlConnection cn = DatabaseHelper.CreateAdminConnection(false);
            if (cn == null) return;
            cn.Open();

            VelriTra.SplashScreen.StatusText = "Attendere prego. I Pazienti stanno venendo uniti. Ciò può richiedere qualche minuto se si ha selezionato diversi Pazienti.";
            VelriTra.SplashScreen.AutoAdvanceProgress = 1;
            VelriTra.SplashScreen.Position = VelriTra.SplashScreen.PositionPresets.CenterScreen;
            VelriTra.SplashScreen.StartSplashScreen(true, true, true, true);

            // Unchecked items are skipped, so only checked pairs are merged.
            foreach (ListViewItem item in listView1.Items)
            {
                if (!item.Checked) continue;

                PatientCouple couple = (PatientCouple)item.Tag;

                // The first row's ID is the one kept; the second row's references are moved to it
                // and the row is deleted.
                int mainID = couple.first.ID;
                int secondaryID = couple.second.ID;

                // For each doctor index, MergePatientData runs, then ChangeClientID moves that
                // index's table references.
                for (int j = 0; j < DatabaseHelper.DoctorCount; j++)
                {
                    MergePatientData(couple, cn);
                    ChangeClientID(mainID, secondaryID, j, cn);
                }

                // The delete runs after the references are moved; the integer ID is appended as
                // plain text.
                SqlCommand cmd = new SqlCommand("DELETE FROM Clients WHERE ClientID = ", cn);
                cmd.CommandText += secondaryID.ToString();
                cmd.ExecuteNonQuery();

                cmd.Dispose();
            }
            VelriTra.SplashScreen.CloseForm();

            cn.Close();
            cn.Dispose();

            // Merged pairs are no longer valid, so the list is emptied and a new search is needed.
            listView1.Items.Clear();
        }

        /// <summary>
        /// Overwrites every listed column of the Clients row whose ClientID equals
        /// resultingData.ID; Surname and Name are not in the SET list and stay as stored.
        /// </summary>
        private void MergePatientData(PatientCouple couple, SqlConnection connection)
        {
            SqlCommand cmd = new SqlCommand(@"UPDATE Clients SET BirthDate=@BirthDate,
CreationDate=@CreationDate,
BirthPlace=@BirthPlace,
[Address]=@Address,
City=@City,
PostalCode=@PostalCode,
Province=@Province,
PhoneNumber=@PhoneNumber,
MobileNumber=@MobileNumber,
OfficeNumber=@OfficeNumber,
SSNumber=@SSNumber,
OtherID=@OtherID,
TaxIDNumber=@TaxIDNumber,
TaxIDNumber2=@TaxIDNumber2,
[Profile]=@Profile,
Email=@Email,
Profession=@Profession,
Referral=@Referral,
Category=@Category,
Nationality=@Nationality,
InsuranceAsl=@InsuranceAsl,
InsuranceName=@InsuranceName,
InsuranceType=@InsuranceType 
WHERE ClientID=@ClientID", connection);

            cmd.Parameters.Add(new SqlParameter("@BirthDate", SqlDbType.DateTime)).Value = couple.resultingData.birthDate;
            cmd.Parameters.Add(new SqlParameter("@CreationDate", SqlDbType.DateTime)).Value = couple.resultingData.creationDate;
            cmd.Parameters.Add(new SqlParameter("@Address", SqlDbType.VarChar)).Value = couple.resultingData.address;
            cmd.Parameters.Add(new SqlParameter("@InsuranceAsl", SqlDbType.VarChar)).Value = couple.resultingData.asl;
            cmd.Parameters.Add(new SqlParameter("@BirthPlace", SqlDbType.VarChar)).Value = couple.resultingData.birthPlace;
            cmd.Parameters.Add(new SqlParameter("@PostalCode", SqlDbType.VarChar)).Value = couple.resultingData.cap;
            cmd.Parameters.Add(new SqlParameter("@Category", SqlDbType.VarChar)).Value = couple.resultingData.category;
            cmd.Parameters.Add(new SqlParameter("@City", SqlDbType.VarChar)).Value = couple.resultingData.city;
            cmd.Parameters.Add(new SqlParameter("@Email", SqlDbType.VarChar)).Value = couple.resultingData.email;
            cmd.Parameters.Add(new SqlParameter("@InsuranceType", SqlDbType.VarChar)).Value = couple.resultingData.insuranceType;
            cmd.Parameters.Add(new SqlParameter("@InsuranceName", SqlDbType.VarChar)).Value = couple.resultingData.insuranceName;
            cmd.Parameters.Add(new SqlParameter("@MobileNumber", SqlDbType.VarChar)).Value = couple.resultingData.mobile;
            cmd.Parameters.Add(new SqlParameter("@Nationality", SqlDbType.VarChar)).Value = couple.resultingData.nationality;
            cmd.Parameters.Add(new SqlParameter("@OfficeNumber", SqlDbType.VarChar)).Value = couple.resultingData.office;
            cmd.Parameters.Add(new SqlParameter("@OtherID", SqlDbType.VarChar)).Value = couple.resultingData.otherID;
            cmd.Parameters.Add(new SqlParameter("@PhoneNumber", SqlDbType.VarChar)).Value = couple.resultingData.phone;
            cmd.Parameters.Add(new SqlParameter("@Profession", SqlDbType.VarChar)).Value = couple.resultingData.profession;
            // Profile is not on any switch, so its value is whatever resultingData held from the
            // Clone.
            cmd.Parameters.Add(new SqlParameter("@Profile", SqlDbType.Text)).Value = couple.resultingData.profile;
            cmd.Parameters.Add(new SqlParameter("@Province", SqlDbType.VarChar)).Value = couple.resultingData.province;
            cmd.Parameters.Add(new SqlParameter("@Referral", SqlDbType.VarChar)).Value = couple.resultingData.referral;
            cmd.Parameters.Add(new SqlParameter("@SSNumber", SqlDbType.VarChar)).Value = couple.resultingData.ssNumber;
            cmd.Parameters.Add(new SqlParameter("@TaxIDNumber", SqlDbType.VarChar)).Value = couple.resultingData.taxIDNumber1;
            cmd.Parameters.Add(new SqlParameter("@TaxIDNumber2", SqlDbType.VarChar)).Value = couple.resultingData.taxIDNumber2;
            cmd.Parameters.Add(new SqlParameter("@ClientID", SqlDbType.Int)).Value = couple.resultingData.ID;
            // A SqlParameter whose Value is null counts as not supplied, so nulls are replaced
            // with DBNull.Value to store SQL NULL.
            foreach (SqlParameter param in cmd.Parameters)
            {
                if (param.Value == null) param.Value = DBNull.Value;
            }

            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// Moves references from secondaryID to mainID in one doctor's Appointments, Bills and
        /// Visits tables and in ContactLinks.
        /// </summary>
        private void ChangeClientID(int mainID, int secondaryID, int doctorIndexBaseZero, SqlConnection connection)
        {
            string tableSuffix = "";
            // Index 0 uses the unsuffixed tables; other indexes add one, e.g. 1 gives "_2" and
            // "Appointments_2", 2 gives "_3".
            if (doctorIndexBaseZero > 0) tableSuffix = "_" + (doctorIndexBaseZero + 1);

            SqlCommand cmd = new SqlCommand(string.Format("UPDATE Appointments{0} SET ClientID = {1} WHERE ClientID = {2}", tableSuffix, mainID, secondaryID), connection);
            cmd.ExecuteNonQuery();
            cmd.Dispose();

            cmd = new SqlCommand(string.Format("UPDATE Bills{0} SET ClientID = {1} WHERE ClientID = {2}", tableSuffix, mainID, secondaryID), connection);
            cmd.ExecuteNonQuery();
            cmd.Dispose();

            // Visits links to the client through HelperC rather than ClientID.
            cmd = new SqlCommand(string.Format("UPDATE Visits{0} SET HelperC = {1} WHERE HelperC = {2}", tableSuffix, mainID, secondaryID), connection);
            cmd.ExecuteNonQuery();
            cmd.Dispose();

            // ContactLinks has no suffix, so it is the same table for every doctor index; after
            // the first pass no row still holds secondaryID.
            cmd = new SqlCommand(string.Format("UPDATE ContactLinks SET FirstContactID = {0} WHERE FirstContactID= {1}", mainID, secondaryID), connection);
            cmd.ExecuteNonQuery();
            cmd.Dispose();

            cmd = new SqlCommand(string.Format("UPDATE ContactLinks SET SecondContactID = {0} WHERE SecondContactID= {1}", mainID, secondaryID), connection);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// Each switch is set 30 pixels narrower than the panel, e.g. a 500-pixel panel gives
        /// 470-pixel switches.
        /// </summary>
        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            foreach (PatientInfoMergeSwitch sw in switches)
            {
                sw.Width = flowLayoutPanel1.Width - 30;
            }
        }
    }
}
