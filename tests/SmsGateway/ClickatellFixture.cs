using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Brividor.ClickATellProviderGateway;
using Brividor.SmsProviderGateway;

namespace DoctorsOffice.Tests.SmsGateway {

    // Starts the Clickatell stand-in on a free loopback port and points the gateway at it.
    public class ClickatellFixture : IDisposable {
        public readonly Clickatell.ClickatellServer Server;

        public ClickatellFixture() {
            int port = DoctorsOffice.Tests.SqlServer.StandInFixture.FreePort();
            Server = new Clickatell.ClickatellServer(port, "1234567", "studio", "se&cret+1", 1000,
                Path.Combine(Path.GetTempPath(), "clickatell-tests-" + port));
            Server.Start();
            Environment.SetEnvironmentVariable("CLICKATELL_API_URL", Server.BaseAddress);
        }

        public SmsBaseGateway NewGateway() {
            SmsBaseGateway gateway = new ClickATellProviderGateway();
            gateway.InitializeService(false, new Placeholder[0]);
            gateway.Options.Credentials["api_id"] = "1234567";
            gateway.Options.Credentials["user"] = "studio";
            gateway.Options.Credentials["password"] = "se&cret+1"; // characters reserved in URLs go through encoded
            return gateway;
        }

        // messages.txt columns: apimsgid, climsgid, to, from, status, parts, received, deliver at, features, text
        public string[][] Received() {
            return File.ReadAllLines(Server.MessagesFile).Select(l => l.Split('\t')).ToArray();
        }

        public void Dispose() {
            Server.Stop();
        }
    }

}
