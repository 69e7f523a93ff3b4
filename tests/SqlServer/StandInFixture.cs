/*
 * Runs a SQL Server process on a free loopback port, with its own data folder and instance name,
 * creates one database, and gives tests connection strings and single-value queries against it.
 * The constructor picks the port and starts the process through Start, which waits for the port to
 * accept. It then retries creating the database until the server answers. Cs and Exec depend on
 * the Port set there, and Dispose stops the process and removes the data folder.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DoctorsOffice.Tests.SqlServer
{
    /// <summary>The SQL Server stand-in on a free port with its own data folder, reached as Mono's SqlClient reaches it.</summary>
    public class StandInFixture : IDisposable
    {
        public readonly int Port;
        public readonly string Data, Instance;
        readonly Process server;

        /// <summary>A TCP port on loopback that nothing listens on.</summary>
        public static int FreePort()
        {
            // Port 0 lets the OS choose an unused port; the port is only known to be free while
            // the probe holds it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Starts the stand-in (SqlServer.exe beside the tests, under Mono) on port with the other options; returns once the port accepts.</summary>
        public static Process Start(int port, string options)
        {
            Process server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} {2}", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServer.exe"), port, options)) { UseShellExecute = false });
            // Polls up to 100 times, 100 ms apart (about 10 s), and stops early once a connection
            // succeeds or the process exits; the process is returned either way, so callers still
            // retry their own first query.
            for (int i = 0; i < 100 && !server.HasExited; i++)
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) { Thread.Sleep(100); }
            return server;
        }

        public StandInFixture()
        {
            Port = FreePort();
            Data = Path.Combine(Path.GetTempPath(), "sqlserver-tests-" + Port);
            Instance = "ST" + Port;
            server = Start(Port, string.Format("--instance {0} --data \"{1}\" --registry no --sa-password Pw-1", Instance, Data));
            // An accepting port does not yet mean the server runs queries: attempts 0 to 51 each
            // try, and the failure at attempt 51 is rethrown.
            for (int i = 0; ; i++)
                try { Exec("master", "CREATE DATABASE Cabinet"); break; }
                catch (SqlException) { if (i > 50) throw; Thread.Sleep(200); }
        }

        public string Cs(string db, string user = "sa", string pw = "Pw-1")
        {
            // Pooling=false makes each Exec open and close its own physical connection.
            return string.Format("Data Source=127.0.0.1,{0};User ID={1};Password={2};Initial Catalog={3};Pooling=false;ConnectRetryCount=0", Port, user, pw, db);
        }

        public object Exec(string db, string sql, params object[] values)
        {
            using (var c = new SqlConnection(Cs(db)))
            using (var cmd = new SqlCommand(sql, c))
            {
                // The n-th value becomes parameter @pn, so SQL that uses @p0, @p1 follows the
                // argument order.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                c.Open();
                // ExecuteScalar gives the first column of the first row, or null when the
                // statement returns no rows.
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Errors are swallowed so cleanup goes on when the process has already exited or the
            // folder cannot be removed.
            try { server.Kill(); server.WaitForExit(5000); } catch { }
            try { Directory.Delete(Data, true); } catch { }
        }
    }
}
