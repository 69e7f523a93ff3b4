using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace DoctorsOffice.Tests.SqlServer
{
    /// <summary>The SQL Server stand-in on a free port with its own data folder, reached as Mono's SqlClient reaches it.</summary>
    public class StandInFixture : IDisposable
    {
        public readonly int Port;
        public readonly string Data, Instance, Sa;
        readonly Process server;

        /// <summary>A TCP port on loopback that nothing listens on.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public StandInFixture()
        {
            Port = FreePort();
            Data = Path.Combine(Path.GetTempPath(), "sqlserver-tests-" + Port);
            Instance = "ST" + Port;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServer.exe");
            server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --instance {2} --data \"{3}\" --registry no --sa-password Pw-1", exe, Port, Instance, Data)) { UseShellExecute = false });
            for (int i = 0; ; i++)
                try { Exec("master", "CREATE DATABASE Cabinet"); break; }
                catch (SqlException) { if (i > 50) throw; Thread.Sleep(200); }
        }

        public string Cs(string db, string user = "sa", string pw = "Pw-1")
        {
            return string.Format("Data Source=127.0.0.1,{0};User ID={1};Password={2};Initial Catalog={3};Pooling=false;ConnectRetryCount=0", Port, user, pw, db);
        }

        public object Exec(string db, string sql, params object[] values)
        {
            using (var c = new SqlConnection(Cs(db)))
            using (var cmd = new SqlCommand(sql, c))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            try { server.Kill(); server.WaitForExit(5000); } catch { }
            try { Directory.Delete(Data, true); } catch { }
        }
    }

    public class SqlServerTests : IClassFixture<StandInFixture>
    {
        readonly StandInFixture f;
        public SqlServerTests(StandInFixture fixture) { f = fixture; }

        static int Number(Action a)
        {
            var e = Assert.Throws<SqlException>(a);
            return e.Number;
        }

        [Fact]
        public void LoginChecksThePasswordWith18456()
        {
            Assert.Equal("Cabinet", f.Exec("Cabinet", "SELECT DB_NAME()"));
            Assert.Equal(18456, Number(() => new SqlConnection(f.Cs("Cabinet", "sa", "wrong")).Open()));
            Assert.Equal(4060, Number(() => new SqlConnection(f.Cs("NoSuchDb")).Open()));
        }

        [Fact]
        public void NamedInstanceIsFoundThroughTheBrowser()
        {
            using (var c = new SqlConnection(string.Format(@"Data Source=localhost\{0};User ID=sa;Password=Pw-1;Pooling=false;Connect Timeout=10", f.Instance)))
            {
                c.Open();
                Assert.Equal(f.Instance, new SqlCommand("SELECT SERVERPROPERTY('InstanceName')", c).ExecuteScalar());
            }
        }

        [Fact]
        public void ParametersAndColumnsKeepSqlServerTypes()
        {
            f.Exec("Cabinet", "CREATE TABLE [dbo].[Kinds] ([ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY, [Big] bigint, [Flag] [bit] NOT NULL, [Text] nvarchar(50), [When] datetime, [Price] money, [Rate] decimal(9,3), [Ratio] float, [Data] image, [Key] uniqueidentifier)");
            var when = new DateTime(2021, 3, 4, 5, 6, 7, 123);
            var key = Guid.NewGuid();
            object id = f.Exec("Cabinet", "INSERT INTO Kinds (Big, Flag, [Text], [When], Price, Rate, Ratio, Data, [Key]) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8); SELECT SCOPE_IDENTITY()",
                5000000000L, true, "Caffè", when, 12.34m, 1.5m, 0.25, new byte[] { 1, 2, 3 }, key);
            Assert.Equal(1m, Convert.ToDecimal(id));
            using (var c = new SqlConnection(f.Cs("Cabinet")))
            {
                c.Open();
                var r = new SqlCommand("SELECT ID, Big, Flag, [Text], [When], Price, Rate, Ratio, Data, [Key], COUNT(*) OVER () AS N, NULL AS Nothing FROM Kinds", c).ExecuteReader();
                Assert.True(r.Read());
                Assert.Equal(1, r.GetInt32(0));
                Assert.Equal(5000000000L, r.GetInt64(1));
                Assert.True(r.GetBoolean(2));
                Assert.Equal("Caffè", r.GetString(3));
                Assert.Equal(when, r.GetDateTime(4));
                Assert.Equal(12.34m, r.GetDecimal(5));
                Assert.Equal(1.5m, r.GetDecimal(6));
                Assert.Equal(0.25, r.GetDouble(7));
                Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])r[8]);
                Assert.Equal(key, r.GetGuid(9));
                Assert.Equal(1, r.GetInt32(10));
                Assert.True(r.IsDBNull(11));
            }
            Assert.IsType<int>(f.Exec("Cabinet", "SELECT COUNT(*) FROM [Cabinet].[dbo].[Kinds] WHERE Flag = @p0", true));
            Assert.Equal("Caffè Caffè", f.Exec("Cabinet", "SELECT TOP 1 [Text] + ' ' + [Text] FROM Kinds"));
        }

        [Fact]
        public void FillSchemaGivesTheKeySqlCommandBuilderNeeds()
        {
            f.Exec("Cabinet", "CREATE TABLE Forms (ID int IDENTITY(1,1) NOT NULL, VisitID int NOT NULL, Note nvarchar(100) NULL, CONSTRAINT PK_Forms PRIMARY KEY CLUSTERED (ID ASC))");
            f.Exec("Cabinet", "INSERT INTO Forms (VisitID) VALUES (7)");
            using (var c = new SqlConnection(f.Cs("Cabinet")))
            {
                var ad = new SqlDataAdapter(new SqlCommand("SELECT * FROM Forms WHERE VisitID=@VisitID", c));
                ad.SelectCommand.Parameters.Add("@VisitID", SqlDbType.Int).Value = 7;
                DataTable t = ad.FillSchema(new DataSet(), SchemaType.Source)[0];
                Assert.Equal("ID", t.PrimaryKey[0].ColumnName);
                Assert.True(t.Columns["ID"].AutoIncrement);
                var b = new SqlCommandBuilder(ad);
                ad.UpdateCommand = b.GetUpdateCommand();
                ad.Fill(t);
                t.Rows[0]["Note"] = "ok";
                Assert.Equal(1, ad.Update(t));
            }
            Assert.Equal("ok", f.Exec("Cabinet", "SELECT Note FROM Forms WHERE VisitID = 7"));
        }

        [Fact]
        public void TriggersSeeInsertedAndDeletedRows()
        {
            f.Exec("Cabinet", "CREATE TABLE Visits (ApptID int IDENTITY(1,1) PRIMARY KEY, Notes ntext NULL)");
            f.Exec("Cabinet", "CREATE TABLE Extra (ID int IDENTITY(1,1) PRIMARY KEY, VisitID int NOT NULL)");
            f.Exec("Cabinet", "CREATE TRIGGER dbo.ExtraTriggerInsert ON dbo.Visits AFTER INSERT AS BEGIN SET NOCOUNT ON; DECLARE @VisitID int; SET @VisitID = (SELECT MAX(ApptID) FROM Visits); INSERT INTO Extra (VisitID) VALUES(@VisitID); END");
            f.Exec("Cabinet", "CREATE TRIGGER dbo.ExtraTriggerDelete ON dbo.Visits AFTER DELETE AS BEGIN SET NOCOUNT ON; DELETE FROM Extra WHERE VisitID IN (SELECT ApptID FROM Deleted); END");
            object id = f.Exec("Cabinet", "INSERT INTO Visits (Notes) VALUES ('a'); SELECT SCOPE_IDENTITY()");
            Assert.Equal(id.ToString(), f.Exec("Cabinet", "SELECT VisitID FROM Extra").ToString());
            f.Exec("Cabinet", "DELETE FROM Visits");
            Assert.Equal(0, f.Exec("Cabinet", "SELECT COUNT(*) FROM Extra"));
            Assert.Equal(2, f.Exec("Cabinet", "SELECT COUNT(*) FROM sys.objects WHERE type_desc = 'SQL_TRIGGER'"));
        }

        [Fact]
        public void WhatCannotBeTranslatedFailsAsSqlException()
        {
            Assert.Equal(102, Number(() => f.Exec("Cabinet", "MERGE INTO x USING y ON 1 = 1")));
            Assert.Equal(208, Number(() => f.Exec("Cabinet", "SELECT * FROM NoSuchTable")));
            Assert.Equal(2812, Number(() => f.Exec("Cabinet", "EXEC sp_no_such_proc 1")));
            Assert.Equal(137, Number(() => f.Exec("Cabinet", "SET @x = 1")));
        }

        [Fact]
        public void LoginsUsersAndRolesFollowTheirSids()
        {
            f.Exec("Cabinet", "IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'doc') CREATE LOGIN [doc] WITH PASSWORD=N'a', DEFAULT_DATABASE=[Cabinet], CHECK_POLICY=OFF");
            f.Exec("Cabinet", "IF NOT EXISTS (SELECT * FROM sys.database_principals WHERE name = N'doc') CREATE USER [doc] FOR LOGIN [doc] WITH DEFAULT_SCHEMA=[dbo]");
            f.Exec("Cabinet", "CREATE ROLE DoctorRole_1");
            f.Exec("Cabinet", "sp_addrolemember N'DoctorRole_1', N'doc'");
            // a login dropped and made again is a new principal: its user is orphaned until Auto_Fix
            f.Exec("master", "DROP LOGIN [doc]; CREATE LOGIN [doc] WITH PASSWORD = N'b'");
            Assert.Equal(4060, Number(() => new SqlConnection(f.Cs("Cabinet", "doc", "b")).Open()));
            f.Exec("Cabinet", "sp_change_users_login 'Auto_Fix', 'doc'");
            using (var c = new SqlConnection(f.Cs("Cabinet", "doc", "b")))
            {
                c.Open();
                Assert.Equal("doc", new SqlCommand("SELECT USER_NAME()", c).ExecuteScalar());
                Assert.Equal(1, new SqlCommand("SELECT COUNT(*) FROM sys.database_role_members m JOIN sys.database_principals r ON r.principal_id = m.role_principal_id WHERE r.name = 'DoctorRole_1'", c).ExecuteScalar());
                Assert.Equal(15247, Number(() => new SqlCommand("CREATE LOGIN x WITH PASSWORD = 'x'", c).ExecuteNonQuery()));
            }
        }

        [Fact]
        public void ExtendedPropertiesAreAddedUpdatedAndListed()
        {
            f.Exec("Cabinet", "CREATE TABLE Props (ID int)");
            f.Exec("Cabinet", "sp_addextendedproperty 'Version', '1.0.0.0', 'schema','dbo','table','Props'");
            Assert.Equal(15233, Number(() => f.Exec("Cabinet", "sp_addextendedproperty 'Version', '1.0.0.0', 'schema','dbo','table','Props'")));
            f.Exec("Cabinet", "sp_updateextendedproperty 'Version', '1.1.0.0', 'schema','dbo','table','Props'");
            f.Exec("Cabinet", "EXEC sp_addextendedproperty @name = @p0, @value = @p1", "Stamp", "x");
            Assert.Equal("1.1.0.0", f.Exec("Cabinet", "SELECT value FROM ::fn_listextendedproperty(default, 'schema', 'dbo', 'table', 'Props', null, null) WHERE Name = 'Version'"));
            Assert.Equal("x", f.Exec("Cabinet", "SELECT value FROM ::fn_listextendedproperty(null, null, null, null, null, null, null) WHERE Name = @p0", "Stamp"));
        }

        // DatabaseCreationForm and ChangeDatabase: READ_ONLY WITH ROLLBACK IMMEDIATE ends other connections so the detach succeeds.
        [Fact]
        public void RollbackImmediateLetsTheDetachThrough()
        {
            f.Exec("master", "CREATE DATABASE Moving");
            using (var other = new SqlConnection(f.Cs("Moving")))
            {
                other.Open();
                Assert.Equal(3703, Number(() => f.Exec("master", "sp_detach_db 'Moving'")));
                f.Exec("master", "ALTER DATABASE Moving SET READ_ONLY WITH ROLLBACK IMMEDIATE");
                Assert.Equal(3906, Number(() => f.Exec("Moving", "CREATE TABLE T (V int)")));
                f.Exec("master", "sp_detach_db 'Moving'");
                Assert.ThrowsAny<Exception>(() => new SqlCommand("SELECT 1", other).ExecuteScalar());
            }
            f.Exec("master", "CREATE DATABASE Moving ON (NAME = Moving, FILENAME = @p0) FOR ATTACH", Path.Combine(f.Data, "Moving.mdf"));
            f.Exec("Moving", "CREATE TABLE T (V int)");
        }

        [Fact]
        public void BackupWritesACopyThatRestores()
        {
            f.Exec("master", "CREATE DATABASE Saved");
            f.Exec("Saved", "CREATE TABLE T (V nvarchar(10)); INSERT INTO T VALUES ('kept')");
            string bak = Path.Combine(f.Data, "Saved.bak");
            f.Exec("master", "BACKUP DATABASE Saved TO DISK = @p0", bak);
            Assert.True(new FileInfo(bak).Length > 0);
            Assert.Equal(3201, Number(() => f.Exec("master", "BACKUP DATABASE Saved TO DISK = '/no/such/dir/x.bak'")));
            f.Exec("master", "RESTORE DATABASE Copy FROM DISK = @p0", bak);
            Assert.Equal("kept", f.Exec("Copy", "SELECT V FROM T"));
            f.Exec("master", "sp_detach_db 'Copy'");
            Assert.Equal(4060, Number(() => new SqlConnection(f.Cs("Copy")).Open()));
            f.Exec("master", "sp_attach_db 'Copy', @p0", Path.Combine(f.Data, "Copy.mdf"));
            Assert.Equal("kept", f.Exec("Copy", "SELECT V FROM T"));
        }
    }
}
