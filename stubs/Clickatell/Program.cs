// Stands in for Clickatell's SMS gateway (the legacy HTTP API at https://api.clickatell.com/http/):
// starts ClickatellServer on loopback with the account given on the command line.
using System;
using System.Globalization;
using System.Threading;

namespace Clickatell {

    public static class Program {

        public static int Main(string[] args) {
            int port = 8090;
            string apiId = "1234567", user = "studio", password = "secret", data = "clickatell-data";
            decimal credit = 1000;
            for (int i = 0; i + 1 < args.Length; i += 2) {
                switch (args[i]) {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--api-id": apiId = args[i + 1]; break;
                    case "--user": user = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    case "--credit": credit = decimal.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--data": data = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: Clickatell.exe [--port N] [--api-id ID] [--user U] [--password P] [--credit C] [--data DIR]");
                        return 2;
                }
            }

            // Serves plain HTTP on loopback, whereas the real API is reached over HTTPS.
            ClickatellServer server = new ClickatellServer(port, apiId, user, password, credit, data);
            server.Start();
            Console.WriteLine("Clickatell stand-in on " + server.BaseAddress + " (api_id " + apiId + ", user " + user
                + ", credit " + credit.ToString(CultureInfo.InvariantCulture) + "), messages in " + server.MessagesFile);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

}
