// Stands in for the installer's feedback web service (SurveyService.asmx, SOAP 1.1) and for the web server
// that publishes Resources/Versions.xml: starts SurveyServer on loopback with the options given.
using System;
using System.Threading;

namespace SurveyService {

    public static class Program {

        public static int Main(string[] args) {
            int port = 8092;
            string data = "surveyservice-data", latestVersion = "1.0.0.0";
            for (int i = 0; i + 1 < args.Length; i += 2) {
                switch (args[i]) {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--latest-version": latestVersion = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: SurveyService.exe [--port N] [--data DIR] [--latest-version X.Y.Z]");
                        return 2;
                }
            }

            SurveyServer server = new SurveyServer(port, data, latestVersion);
            server.Start();
            Console.WriteLine("SurveyService stand-in on " + server.ServiceUrl + " (also an HTTP proxy for "
                + SurveyServer.VersionsPath + ", latest version " + latestVersion + "), calls in " + server.ReceivedFile);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

}
