using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseManager;
using Microsoft.Win32;
using Xunit;

namespace DoctorsOffice.Tests.DatabaseManager
{
    /// <summary>Needs the SQL Server stand-in running (instance SQLEXPRESS, sa password "sa" unless SA_PASSWORD says).</summary>
    [Collection("DatabaseManager")]
    public class DatabaseCreationTests
    {
        public static string SaPassword
        {
            get { return Environment.GetEnvironmentVariable("SA_PASSWORD") ?? "sa"; }
        }

        public static object Scalar(string sql)
        {
            using (SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLEXPRESS;uid=sa;pwd=" + SaPassword + ";Initial Catalog=MedicalCabinet"))
            {
                conn.Open();
                return new SqlCommand(sql, conn).ExecuteScalar();
            }
        }

        /// <summary>Creates the database as the window does it: returns the database folder.</summary>
        public static string CreateDatabase()
        {
            Dm.Install();
            // Pooled connections of earlier tests would keep the old database in use.
            SqlConnection.ClearAllPools();
            DatabaseHelper.serverAdminPassword = SaPassword;
            string folder = Dm.NewFolder("db");
            using (DatabaseCreationForm form = new DatabaseCreationForm())
            {
                form.Show();
                Dm.Field<TextBox>(form, "localDatabaseDirectoryTextBox").Text = folder;
                ListView media = Dm.Field<ListView>(form, "mediaDirectoriesListView");
                foreach (ListViewItem item in media.Items)
                    item.SubItems[1].Text = Path.Combine(folder, "Media-" + (item.Index + 1));
                using (DialogAnswerer answerer = new DialogAnswerer(form, DialogResult.OK))
                    typeof(DatabaseCreationForm).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                form.Close();
            }
            return folder;
        }

        // The window creates MedicalCabinet with both doctors, their logins and users, and records the folder.
        [Fact]
        public void CreatesTheDatabaseWithTwoDoctors()
        {
            string folder = CreateDatabase();
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Doctors")));
            Assert.Equal("Bianchi", Scalar("SELECT Surname FROM Doctors WHERE DoctorIndex = 2"));
            Assert.Equal(4, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Users")));
            Assert.Equal(Path.Combine(folder, "Media-2"), Scalar("SELECT MediaPath FROM Users WHERE LoginName = N'Anna Bianchi Dott.ssa'"));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM sys.server_principals WHERE name = N'Segretaria Bianchi'")));
            Assert.Equal(folder, Registry.GetValue(Dm.Key, "DatabaseDirectory", null));
            Assert.True(Directory.Exists(Path.Combine(folder, "Media-2")));

            // The second doctor's logins work with the password the form gives them.
            using (SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLEXPRESS;uid=Segretaria Bianchi;pwd=default;Initial Catalog=MedicalCabinet"))
                conn.Open();
        }
    }
}
