// Stands in for SQL Server (the database engine service and the SQL Server Browser service):
// listens on loopback at the instance's TCP port, answers the Browser's UDP 1434 instance
// lookup, and leaves the registry values an installed instance leaves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace SqlServerStandIn
{
    public class Settings
    {
        public int Port = 2301;
        public string Instance = "SQLEXPRESS";
        public string DataFolder = "/var/lib/doctorsoffice-sqlserver";
        public int BrowserPort = 1434;
        public bool WriteRegistry = true;
        public string SaPassword = "sa";
    }

    public static class Program
    {
        public static Settings Settings = new Settings();
        public static Catalog Catalog;

        public static int Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i].TrimStart('-').ToLowerInvariant())
                {
                    case "port": Settings.Port = int.Parse(v); break;
                    case "instance": Settings.Instance = v; break;
                    case "data": Settings.DataFolder = Path.GetFullPath(v); break;
                    case "browser-port": Settings.BrowserPort = int.Parse(v); break;
                    case "registry": Settings.WriteRegistry = v != "no" && v != "false"; break;
                    case "sa-password": Settings.SaPassword = v; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            Directory.CreateDirectory(Settings.DataFolder);
            Catalog = new Catalog(Settings.DataFolder, Settings.SaPassword);
            // Listens on the loopback address only, so clients on other machines cannot connect;
            // SQL Server listens on every address its TCP settings enable.
            TcpListener listener = new TcpListener(IPAddress.Loopback, Settings.Port);
            listener.Start();
            Settings.Port = ((IPEndPoint)listener.LocalEndpoint).Port; // --port 0 takes a free port
            if (Settings.WriteRegistry)
                WriteRegistry();
            Browser.Start(Settings.Instance, Settings.Port, Settings.BrowserPort);
            Console.WriteLine("SQL Server stand-in: instance {0}, port {1}, data {2}", Settings.Instance, Settings.Port, Settings.DataFolder);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread t = new Thread(() => new Session(client).Run());
                t.IsBackground = true;
                t.Start();
            }
        }

        /// <summary>The values an installed instance leaves under HKLM that the suite reads.</summary>
        public static void WriteRegistry()
        {
            try
            {
                const string root = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server\";
                string folder = (string)Registry.GetValue(root + @"Instance Names\SQL", Settings.Instance, null) ?? "MSSQL11." + Settings.Instance.ToUpperInvariant();
                Registry.SetValue(root + @"Instance Names\SQL", Settings.Instance, folder);
                Registry.SetValue(root + folder, "", Settings.Instance);
                Registry.SetValue(root + folder + @"\Setup", "SQLDataRoot", Settings.DataFolder);
                Registry.SetValue(root + folder + @"\Setup", "Edition", "Express Edition");
                Registry.SetValue(root + folder + @"\Setup", "Version", "11.0.2100.60");
                Registry.SetValue(root + folder + @"\MSSQLServer", "LoginMode", 2, RegistryValueKind.DWord);
                Registry.SetValue(root + folder + @"\MSSQLServer\CurrentVersion", "CurrentVersion", "11.0.2100.60");
                string tcp = root + folder + @"\MSSQLServer\SuperSocketNetLib\Tcp";
                Registry.SetValue(tcp, "Enabled", 1, RegistryValueKind.DWord);
                Registry.SetValue(tcp + @"\IPAll", "TcpPort", Settings.Port.ToString());
                Registry.SetValue(tcp + @"\IPAll", "TcpDynamicPorts", "");
                Registry.SetValue(root + Settings.Instance + @"\MSSQLServer\SuperSocketNetLib\Tcp", "TcpPort", Settings.Port.ToString());
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("registry: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Stands in for the SQL Server Browser: answers CLNT_UCAST_INST (0x04 + instance name) with
    /// SVR_RESP (0x05, length, "ServerName;..;InstanceName;..;tcp;port;;"). Every running stand-in
    /// registers its instance in a shared folder, so whichever holds UDP 1434 answers for all.
    /// </summary>
    public static class Browser
    {
        static string Folder { get { return Path.Combine(Path.GetTempPath(), "sqlserver-standin-instances"); } }

        public static void Start(string instance, int port, int browserPort)
        {
            Directory.CreateDirectory(Folder);
            string mine = Path.Combine(Folder, instance.ToUpperInvariant());
            File.WriteAllText(mine, port.ToString());
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { File.Delete(mine); } catch { } };
            Thread t = new Thread(() => Serve(browserPort));
            t.IsBackground = true;
            t.Start();
        }

        static void Serve(int browserPort)
        {
            while (true)
            {
                UdpClient udp;
                try
                {
                    // The lookup port is bound on loopback alone, where the SQL Server Browser
                    // service listens on all addresses.
                    udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, browserPort));
                }
                catch (SocketException)
                {
                    // Another stand-in answers for now; take over if it stops.
                    Thread.Sleep(2000);
                    continue;
                }
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] req;
                    try { req = udp.Receive(ref from); }
                    catch (SocketException) { continue; }
                    byte[] resp = Answer(req);
                    if (resp != null)
                        udp.Send(resp, resp.Length, from);
                }
            }
        }

        /// <summary>
        /// Only instance lookups (0x04) and instance listings (0x02, 0x03) get a reply; a dedicated
        /// admin connection lookup (0x0F) goes unanswered here, though the SQL Server Browser
        /// replies with the DAC port, and every instance reports the same fixed version.
        /// </summary>
        static byte[] Answer(byte[] req)
        {
            if (req.Length < 1) return null;
            var sb = new StringBuilder();
            if (req[0] == 0x04)
            {
                string name = Encoding.ASCII.GetString(req, 1, req.Length - 1).TrimEnd('\0');
                string file = Path.Combine(Folder, name.ToUpperInvariant());
                if (!File.Exists(file)) return null;
                Append(sb, name, File.ReadAllText(file).Trim());
            }
            else if (req[0] == 0x02 || req[0] == 0x03)
            {
                foreach (string file in Directory.GetFiles(Folder))
                    Append(sb, Path.GetFileName(file), File.ReadAllText(file).Trim());
            }
            else return null;
            byte[] text = Encoding.ASCII.GetBytes(sb.ToString());
            byte[] resp = new byte[text.Length + 3];
            resp[0] = 0x05;
            resp[1] = (byte)(text.Length & 0xFF);
            resp[2] = (byte)(text.Length >> 8);
            Array.Copy(text, 0, resp, 3, text.Length);
            return resp;
        }

        static void Append(StringBuilder sb, string instance, string port)
        {
            sb.AppendFormat("ServerName;{0};InstanceName;{1};IsClustered;No;Version;11.0.2100.60;tcp;{2};;", Environment.MachineName, instance, port);
        }
    }
}
