/*
 * A Windows Forms dialog that creates the local MedicalCabinet database and sets up one doctor and
 * one secretary login per doctor, each doctor with its own media folder. The constructor fills one
 * list row per doctor from DatabaseHelper. Choosing a database folder fills in a default media
 * folder for every row, and double-clicking a row changes that row's folder. The create button
 * detaches any old database and runs the DatabaseCreation script for the first doctor. It then
 * runs the SecondDoctor script once for each further doctor and finally updates the security
 * roles.
 */
using System;
using System.Net.Sockets;
using System.Data.SqlClient;
using Microsoft.SqlServer;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceProcess;
using Microsoft.Win32;

namespace DatabaseManager
{
	public class DatabaseCreationForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListView mediaDirectoriesListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.GroupBox localDatabaseGroupBox;
		private System.Windows.Forms.Button localDatabaseBrowseButton;
		private System.Windows.Forms.TextBox localDatabaseDirectoryTextBox;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.CheckBox unicodeCheckBox;



		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Starts at 1 but is replaced in the constructor by DatabaseHelper.DoctorCount, which sets
		/// how many list rows exist and how many times the creation loop runs.
		/// </summary>
		private int doctorCount=1;
		/// <summary>
		/// Holds pairs of logins: index 2*i is doctor i's login and 2*i+1 is that doctor's
		/// secretary. Doctor 0 therefore uses logins[0] and logins[1].
		/// </summary>
		private string[] logins=null;

		public DatabaseCreationForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LogHelper.LogMe("Creation form started");

			doctorCount=DatabaseHelper.DoctorCount;
			logins=DatabaseHelper.Logins;
			
			// Each row shows the doctor's login. The second column holds the media folder and
			// stays empty until ChooseDBFolder fills it.
			for (int i=0;i<doctorCount;i++)
			{
				ListViewItem item=mediaDirectoriesListView.Items.Add(logins[i*2]);
				item.SubItems.Add("");
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseCreationForm));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.mediaDirectoriesListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.localDatabaseGroupBox = new System.Windows.Forms.GroupBox();
			this.localDatabaseBrowseButton = new System.Windows.Forms.Button();
			this.localDatabaseDirectoryTextBox = new System.Windows.Forms.TextBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.button4 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.unicodeCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox2.SuspendLayout();
			this.localDatabaseGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.mediaDirectoriesListView);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// mediaDirectoriesListView
			// 
			this.mediaDirectoriesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.mediaDirectoriesListView.FullRowSelect = true;
			this.mediaDirectoriesListView.GridLines = true;
			resources.ApplyResources(this.mediaDirectoriesListView, "mediaDirectoriesListView");
			this.mediaDirectoriesListView.Name = "mediaDirectoriesListView";
			this.mediaDirectoriesListView.UseCompatibleStateImageBehavior = false;
			this.mediaDirectoriesListView.View = System.Windows.Forms.View.Details;
			this.mediaDirectoriesListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mediaDirectoriesListView_MouseDoubleClick);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// localDatabaseGroupBox
			// 
			this.localDatabaseGroupBox.Controls.Add(this.localDatabaseBrowseButton);
			this.localDatabaseGroupBox.Controls.Add(this.localDatabaseDirectoryTextBox);
			resources.ApplyResources(this.localDatabaseGroupBox, "localDatabaseGroupBox");
			this.localDatabaseGroupBox.Name = "localDatabaseGroupBox";
			this.localDatabaseGroupBox.TabStop = false;
			// 
			// localDatabaseBrowseButton
			// 
			resources.ApplyResources(this.localDatabaseBrowseButton, "localDatabaseBrowseButton");
			this.localDatabaseBrowseButton.Name = "localDatabaseBrowseButton";
			this.localDatabaseBrowseButton.UseVisualStyleBackColor = true;
			this.localDatabaseBrowseButton.Click += new System.EventHandler(this.localDatabaseBrowseButton_Click);
			// 
			// localDatabaseDirectoryTextBox
			// 
			resources.ApplyResources(this.localDatabaseDirectoryTextBox, "localDatabaseDirectoryTextBox");
			this.localDatabaseDirectoryTextBox.Name = "localDatabaseDirectoryTextBox";
			this.localDatabaseDirectoryTextBox.ReadOnly = true;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox2.Image = global::DatabaseManager.Properties.Resources.do2011;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::DatabaseManager.Properties.Resources.data_new;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// button4
			// 
			resources.ApplyResources(this.button4, "button4");
			this.button4.Name = "button4";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.DarkRed;
			this.label1.Name = "label1";
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = global::DatabaseManager.Properties.Resources.information21;
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// unicodeCheckBox
			// 
			resources.ApplyResources(this.unicodeCheckBox, "unicodeCheckBox");
			this.unicodeCheckBox.Name = "unicodeCheckBox";
			this.unicodeCheckBox.UseVisualStyleBackColor = true;
			// 
			// DatabaseCreationForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.unicodeCheckBox);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.localDatabaseGroupBox);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.button4);
			this.MaximizeBox = false;
			this.Name = "DatabaseCreationForm";
			this.groupBox2.ResumeLayout(false);
			this.localDatabaseGroupBox.ResumeLayout(false);
			this.localDatabaseGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void button4_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Creates the database and all doctor users in order. Any early return skips the later
		/// doctors, UpdateSecurityRoles and the success message.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{

			string folder=localDatabaseDirectoryTextBox.Text;
			// If no folder was chosen yet, the picker opens once. Cancelling it leaves the text
			// box empty and aborts without a message.
			if (String.IsNullOrEmpty(folder))
			{
				ChooseDBFolder();
				folder=localDatabaseDirectoryTextBox.Text;
				if (String.IsNullOrEmpty(folder))
					return;
			}
			
			System.IO.Directory.CreateDirectory(folder);
			Helpers.SetFolderPermissions(folder);
			DatabaseHelper.UncompressDirectory(folder);

			// Stops if the folder could not be created or already contains MedicalCabinet.mdf, so
			// the script never runs over an existing database file.
			if ((System.IO.Directory.Exists(folder)==false)||(System.IO.File.Exists(System.IO.Path.Combine(folder,"MedicalCabinet.mdf"))==true))
			{
				MessageBox.Show(Properties.Resources.String26,Properties.Resources.String27);
				return;
			}

			// A null or empty admin password ends the click silently.
			string sa=DatabaseHelper.LocalServerAdminPassword;

			if (String.IsNullOrEmpty(sa))
			{
				return;
			}

			// Detaches any MedicalCabinet database that is already attached. A failure is only
			// logged and shown as a warning, and creation goes on.
			try
			{
				string createString=@"USE master
GO
ALTER DATABASE MedicalCabinet SET READ_ONLY WITH ROLLBACK IMMEDIATE
GO
sp_detach_db 'MedicalCabinet'
";
				DatabaseHelper.PerformSQLNonQuery(createString);
			}
			catch(Exception x)
			{
				LogHelper.LogMe("Can't detach old database Database: "+x.Message);
				MessageBox.Show(Properties.Resources.String28,@"Avvertimento");
			}


			// Row 0 holds the first doctor's media folder, which ChooseDBFolder sets to Media-1
			// under the database folder unless a double-click changed it.
			string currentMediaDirectory=mediaDirectoriesListView.Items[0].SubItems[1].Text;

			System.IO.Directory.CreateDirectory(folder);
			System.IO.Directory.CreateDirectory(currentMediaDirectory);
			Helpers.SetFolderPermissions(folder);
			Helpers.SetFolderPermissions(currentMediaDirectory);

			if (System.IO.Directory.Exists(currentMediaDirectory)==false)
			{
				MessageBox.Show(Properties.Resources.String29);
				return;
			}

			string createStringDB=Properties.Resources.DatabaseCreation;

			// The bracketed placeholder is replaced first, escaping ']' as ']]' for use as an
			// identifier. The plain placeholder is then filled with ''-escaped text for string
			// literals. Reversing the order would turn the bracketed form into an identifier that
			// is quote-escaped instead. Passwords become the literal word default.
			createStringDB=System.Text.RegularExpressions.Regex.Replace(createStringDB,@"\[°FirstDoctorLogin°\]","["+logins[0].Replace("]","]]")+"]");
			createStringDB=System.Text.RegularExpressions.Regex.Replace(createStringDB,@"°FirstDoctorLogin°",logins[0].Replace("'","''"));
			createStringDB=System.Text.RegularExpressions.Regex.Replace(createStringDB,@"°D_Password°","default");
	
			createStringDB=System.Text.RegularExpressions.Regex.Replace(createStringDB,@"\[°FirstSecretaryLogin°\]","["+logins[1].Replace("]","]]")+"]");
			createStringDB=System.Text.RegularExpressions.Regex.Replace(createStringDB,@"°FirstSecretaryLogin°",logins[1].Replace("'","''"));
			createStringDB=System.Text.RegularExpressions.Regex.Replace(createStringDB,@"°S_Password°","default");
	
	
			createStringDB=System.Text.RegularExpressions.Regex.Replace(createStringDB,@"°MedicalCabinetMediaPath°",currentMediaDirectory.Replace("'","''"));
			createStringDB=System.Text.RegularExpressions.Regex.Replace(createStringDB,@"°MedicalCabinetDatabasePath°",folder.Replace("'","''"));

			// Runs after every placeholder is filled, so it works on the finished script text.
			if (unicodeCheckBox.Checked)
			{
				createStringDB=DatabaseHelper.ReplaceTextUnicodeFields(createStringDB);
			}
			

			string title=null;
			string surname=null;
			string name=null;

			// The first doctor's login is split on spaces. "First Last" gives name First and
			// surname Last, a single word becomes the surname, and "First Last Title" also sets
			// the title. Any words after the third are ignored.
			string[] subvalues=logins[0].Split(' ');
			switch (subvalues.Length)
			{
				case 0:
					surname="Dottore";
					break;
				case 1:
					surname=subvalues[0];
					break;
				case 2:
					name=subvalues[0];
					surname=subvalues[1];
					break;
				default:
					name=subvalues[0];
					surname=subvalues[1];
					title=subvalues[2];
					break;
			}

			// Appended after a GO line and given DoctorIndex 1, so the first doctor's Doctors row
			// is added in the same call as the schema.
			createStringDB+=string.Format(@"
GO
INSERT INTO Doctors (DoctorIndex, Title, Surname, [Name]) VALUES({0}, '{1}', '{2}', '{3}')",1,DatabaseHelper.EscapeSQLString(title),DatabaseHelper.EscapeSQLString(surname),DatabaseHelper.EscapeSQLString(name));


			// Looks up the server's name for the built-in administrators group and puts it in
			// place of [Builtin\Administrators] in the script. If the query fails or returns
			// nothing, the script keeps the default name.
			try
			{
				string defaultBuiltinAdminGroup = "[Builtin\\Administrators]";
				string queryBuildinAdmins = "select suser_sname(0x01020000000000052000000020020000)";
				string localizedBuiltinAdminGroup = (string)DatabaseHelper.PerformSQLQueryScalar(queryBuildinAdmins);
				LogHelper.LogMe(String.Format("Localized BUILTIN\\Administrators: {0}", localizedBuiltinAdminGroup));
				if (String.IsNullOrEmpty(localizedBuiltinAdminGroup) == false)
				{
					createStringDB = createStringDB.Replace(defaultBuiltinAdminGroup, "[" + localizedBuiltinAdminGroup + "]");
				}
			}
			catch (Exception x)
			{
				LogHelper.LogMe("Error while getting localized builtin\\admin: " + x.Message);
			}

			try
			{
				DatabaseHelper.PerformSQLNonQuery(createStringDB);
				// The registry value is written only when the script call does not throw, because
				// it sits after that call in the same try. On failure the error is shown but the
				// loop for the other doctors still runs.
				Registry.SetValue(Helpers.baseRegistryKey + "\\", "DatabaseDirectory", folder);

			}
			catch (Exception x)
			{
				LogHelper.LogMe("Error while creating database: " + x.Message);
				MessageBox.Show(x.Message, Properties.Resources.String8);
			}



			// Further doctors get DoctorIndex i+1 and take their media folder from row i.
			for (int i=1;i<doctorCount;i++)
			{
				currentMediaDirectory=mediaDirectoriesListView.Items[i].SubItems[1].Text;
				System.IO.Directory.CreateDirectory(currentMediaDirectory);
				Helpers.SetFolderPermissions(currentMediaDirectory);

				// This return also skips UpdateSecurityRoles and the success message for all
				// remaining doctors.
				if (System.IO.Directory.Exists(currentMediaDirectory)==false)
				{
					MessageBox.Show(Properties.Resources.String29);
					return;
				}

				

				string createStringDBClone=Properties.Resources.SecondDoctor;
				// Each shared flag appends an UPDATE that points this doctor's Users row at the
				// common table instead of a per-doctor copy.
				if (DatabaseHelper.SharedBilling == true)
					createStringDBClone += @"
GO
UPDATE Users SET BillsTableName = 'Bills', BillItemsTableName = 'BillItems'
GO
";
				if (DatabaseHelper.SharedLocations == true)
					createStringDBClone += @"
GO
UPDATE Users SET LocationsTableName = 'Locations'
GO
";
				if (DatabaseHelper.SharedTasks == true)
				{
					createStringDBClone += @"
GO
UPDATE Users SET PrestationsTableName = 'Prestations'
GO
";
					createStringDBClone += @"
GO
UPDATE Users SET DiscountedPricesTableName = 'DiscountedPrices'
GO
";
					// These ON clauses are redirected to the shared tables before
					// °SecondaryObject° is replaced below. After that replacement the text would
					// no longer match.
					createStringDBClone = createStringDBClone.Replace("ON  [dbo].[Prestations°SecondaryObject°]", "ON  [dbo].[Prestations]");
					createStringDBClone = createStringDBClone.Replace("ON  [dbo].[DiscountedPrices°SecondaryObject°]", "ON  [dbo].[DiscountedPrices]");
				}

				if (DatabaseHelper.SharedCustomColours == true)
					createStringDBClone += @"
GO
UPDATE Users SET ColoursTableName = 'ScheduleCustomColours'
GO
";
				// For i=1 the index is "2": °SecondaryObject° becomes "_2", and the doctor and
				// secretary logins are logins[2] and logins[3].
				string currentDoctorIndex=(i+1).ToString();

				createStringDBClone=System.Text.RegularExpressions.Regex.Replace(createStringDBClone,@"\[°SecondDoctorLogin°\]","["+logins[i*2].Replace("]","]]")+"]");
				createStringDBClone=System.Text.RegularExpressions.Regex.Replace(createStringDBClone,@"°SecondDoctorLogin°",logins[i*2].Replace("'","''"));
				createStringDBClone=System.Text.RegularExpressions.Regex.Replace(createStringDBClone,@"°D_Password°","default");
	
				createStringDBClone=System.Text.RegularExpressions.Regex.Replace(createStringDBClone,@"\[°SecondSecretaryLogin°\]","["+logins[i*2+1].Replace("]","]]")+"]");
				createStringDBClone=System.Text.RegularExpressions.Regex.Replace(createStringDBClone,@"°SecondSecretaryLogin°",logins[i*2+1].Replace("'","''"));
				createStringDBClone=System.Text.RegularExpressions.Regex.Replace(createStringDBClone,@"°S_Password°","default");
				
				createStringDBClone=System.Text.RegularExpressions.Regex.Replace(createStringDBClone,@"°MedicalCabinetMediaPath°",currentMediaDirectory.Replace("'","''"));

				createStringDBClone=System.Text.RegularExpressions.Regex.Replace(createStringDBClone,@"°SecondaryObject°","_"+currentDoctorIndex);
				createStringDBClone=System.Text.RegularExpressions.Regex.Replace(createStringDBClone,@"°DoctorIndex°",currentDoctorIndex);

				if (unicodeCheckBox.Checked)
				{
					createStringDBClone=DatabaseHelper.ReplaceTextUnicodeFields(createStringDBClone);
				}
				
				subvalues=logins[i*2].Split(' ');
				// Title and name are reset to empty for each doctor; only the surname is always
				// set by the switch below.
				title=name="";
				switch (subvalues.Length)
				{
					case 0:
						surname="Dottore"+currentDoctorIndex;
						break;
					case 1:
						surname=subvalues[0];
						break;
					case 2:
						name=subvalues[0];
						surname=subvalues[1];
						break;
					default:
						name=subvalues[0];
						surname=subvalues[1];
						title=subvalues[2];
						break;
				}

				createStringDBClone+=string.Format(@"
GO
INSERT INTO Doctors (DoctorIndex, Title, Surname, [Name]) VALUES({0}, '{1}', '{2}', '{3}')",currentDoctorIndex,DatabaseHelper.EscapeSQLString(title),DatabaseHelper.EscapeSQLString(surname),DatabaseHelper.EscapeSQLString(name));


				// A failure for one doctor is logged and shown, and the loop moves on to the next
				// doctor.
				try
				{
					DatabaseHelper.PerformSQLNonQuery(createStringDBClone);
				}
				catch(Exception x)
				{
					LogHelper.LogMe("Error while creating secondary users: " + x.Message);
					MessageBox.Show(x.Message, Properties.Resources.String8);
				}
			}

			// Runs after the loop even if some doctor scripts failed.
			DatabaseHelper.UpdateSecurityRoles();

			MessageBox.Show(Properties.Resources.String24);



		}

		private void localDatabaseBrowseButton_Click(object sender, EventArgs e)
		{
			ChooseDBFolder();
		}

		/// <summary>
		/// On OK, sets the database folder and resets every row's media folder to
		/// SelectedPath\Media-N, where N is the row index plus 1. This overwrites folders picked by
		/// double-click. Cancel changes nothing.
		/// </summary>
		private void ChooseDBFolder()
		{
			FolderBrowserDialog fbd=new FolderBrowserDialog();
			fbd.Description=Properties.Resources.String30;
			if (fbd.ShowDialog()==DialogResult.OK)
			{
				localDatabaseDirectoryTextBox.Text=fbd.SelectedPath;
				foreach (ListViewItem item in mediaDirectoriesListView.Items)
				{
					item.SubItems[1].Text=System.IO.Path.Combine(fbd.SelectedPath,"Media-"+(item.Index+1).ToString());
				}
			}
			fbd.Dispose();

		}
		/// <summary>
		/// Only the first selected row is edited. The picker opens at that row's current folder,
		/// and cancelling keeps it.
		/// </summary>
		private void mediaDirectoriesListView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (mediaDirectoriesListView.SelectedItems.Count>0)
			{
				ListViewItem item=mediaDirectoriesListView.SelectedItems[0];
                string currentDirectory=item.SubItems[1].Text;
				FolderBrowserDialog fbd=new FolderBrowserDialog();
				fbd.SelectedPath=currentDirectory;
				if (fbd.ShowDialog()==DialogResult.OK)
				{
					item.SubItems[1].Text=fbd.SelectedPath;
				}
				fbd.Dispose();
			}
		}
	}
}
