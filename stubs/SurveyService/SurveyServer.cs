// Stands in for the installer's feedback web service, SurveyService.asmx (SOAP 1.1, document/literal, namespace
// http://www.installer-feedback.example/), and for the update server's Resources/Versions.xml. One loopback HTTP
// listener answers both: SOAP POSTs to /SurveyService.asmx, and GETs of /Resources/Versions.xml whether asked
// directly or as an HTTP proxy (absolute URL in the request line, as a client sends it through http_proxy).
// Each operation's parameters are checked against the types the proxy sends; each call received is kept in
// memory (Calls) and in received.xml in the data folder (rewritten on each call). Versions.xml is written in the
// data folder at start with the latest version given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace SurveyService {

    public class SurveyCall {
        public string Operation;
        public DateTime Received;
        public Dictionary<string, string> Parameters = new Dictionary<string, string>();
    }

    public class SurveyServer {

        public const string Namespace = "http://www.installer-feedback.example/";
        public const string VersionsPath = "/Resources/Versions.xml";
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace ns = Namespace;

        // The operations of SurveyService.asmx: parameters in order with their XML Schema types, and whether a
        // string result comes back.
        private static readonly Dictionary<string, string[]> operations = new Dictionary<string, string[]> {
            { "HowWeFoundYouSurvey", new[] { "how", "comment", "who", "when", "hardwareFingerprint", "userCount:int", "isServer:boolean", "version" } },
            { "SendInstallationLog", new[] { "comment", "who", "when", "hardwareFingerprint", "userCount:int", "isServer:boolean", "version", "log" } },
            { "SendInstallationLogv2", new[] { "comment", "who", "when", "hardwareFingerprint", "userCount:int", "isServer:boolean", "version", "log", "computerDate:dateTime", "pw" } },
            { "WhyDoYouUninstall", new[] { "why", "comment", "who", "when", "hardwareFingerprint", "userCount:int", "isServer:boolean", "version" } },
            { "UpdateGeneralStuff", new[] { "field", "valueString", "valueInt:int", "pw" } },
            { "SendAnything", new[] { "subject", "text", "->string" } },
            { "SendAnythingv2", new[] { "subject", "text", "computerDate:dateTime", "pw", "->string" } },
            { "SendAnythingViaMail", new[] { "subject", "text", "customPW", "->string" } },
            { "LogWebService", new[] { "subject", "shortMessage", "longMessage", "extraData", "who", "licenseDate", "isServer:boolean", "users:int", "activationKey", "version", "->string" } },
            { "LogWebServicev2", new[] { "subject", "shortMessage", "longMessage", "extraData", "who", "licenseDate", "isServer:boolean", "users:int", "activationKey", "version", "computerDate:dateTime", "pw", "->string" } },
        };

        private readonly TcpListener listener;
        private readonly List<SurveyCall> calls = new List<SurveyCall>();
        private readonly object sync = new object();
        private readonly string versionsFile;

        public string ServiceUrl { get; private set; }
        public string ProxyUrl { get; private set; }
        public string ReceivedFile { get; private set; }

        public SurveyServer(int port, string dataDirectory, string latestVersion) {
            Directory.CreateDirectory(dataDirectory);
            ReceivedFile = Path.Combine(Path.GetFullPath(dataDirectory), "received.xml");
            versionsFile = Path.Combine(Path.GetFullPath(dataDirectory), "Versions.xml");
            new XDocument(new XElement("Versions",
                new XElement("Version", new XAttribute("number", latestVersion), new XAttribute("date", DateTime.Today.ToString("yyyy-MM-dd")),
                    new XElement("ChangelogMajor", "Version " + latestVersion),
                    new XElement("ChangelogMinor", "")))).Save(versionsFile);
            Save();
            listener = new TcpListener(IPAddress.Loopback, port);
            ProxyUrl = "http://127.0.0.1:" + port + "/";
            ServiceUrl = ProxyUrl + "SurveyService.asmx";
        }

        /// <summary>The calls received so far, oldest first.</summary>
        public SurveyCall[] Calls {
            get { lock (sync) return calls.ToArray(); }
        }

        public void Start() {
            listener.Start();
            Thread thread = new Thread(Serve) { IsBackground = true, Name = "SurveyService stand-in" };
            thread.Start();
        }

        public void Stop() {
            listener.Stop();
        }

        private void Serve() {
            while (true) {
                TcpClient client;
                try {
                    client = listener.AcceptTcpClient();
                } catch (Exception) {
                    return; // stopped
                }
                Thread t = new Thread(() => Handle(client)) { IsBackground = true };
                t.Start();
            }
        }

        private static string ReadLine(Stream s) {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n')
                if (b != '\r') sb.Append((char)b);
            return b < 0 && sb.Length == 0 ? null : sb.ToString();
        }

        private static byte[] ReadExactly(Stream s, int count) {
            byte[] buffer = new byte[count];
            int read = 0, n;
            while (read < count && (n = s.Read(buffer, read, count - read)) > 0)
                read += n;
            return buffer;
        }

        private void Handle(TcpClient client) {
            using (client)
            using (NetworkStream stream = client.GetStream()) {
                try {
                    string requestLine = ReadLine(stream);
                    if (string.IsNullOrEmpty(requestLine))
                        return;
                    string[] parts = requestLine.Split(' ');
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    string line;
                    while (!string.IsNullOrEmpty(line = ReadLine(stream))) {
                        int colon = line.IndexOf(':');
                        if (colon > 0)
                            headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    string expect;
                    if (headers.TryGetValue("Expect", out expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase)) {
                        byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                        stream.Write(cont, 0, cont.Length);
                    }
                    byte[] body = ReadBody(stream, headers);

                    // Through a proxy the request line carries the absolute URL.
                    string target = parts.Length > 1 ? parts[1] : "/";
                    string path = target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ? new Uri(target).AbsolutePath : target.Split('?')[0];

                    // Only a GET of Versions.xml and a POST to the .asmx get an answer here.
                    // Anything else, including a GET of SurveyService.asmx or its ?WSDL, gets a
                    // plain 404, whereas an ASP.NET .asmx service answers such GETs with its help
                    // page or its WSDL.
                    if (parts[0] == "GET" && path.Equals(VersionsPath, StringComparison.OrdinalIgnoreCase))
                        Respond(stream, 200, "OK", "text/xml", File.ReadAllBytes(versionsFile));
                    else if (parts[0] == "POST" && path.EndsWith("/SurveyService.asmx", StringComparison.OrdinalIgnoreCase))
                        Soap(stream, headers, body);
                    else
                        Respond(stream, 404, "Not Found", "text/plain", Encoding.UTF8.GetBytes("Not found: " + target));
                } catch (Exception ex) {
                    // A request that throws is logged to stderr, and the connection closes with no
                    // HTTP response at all, where ASP.NET would answer with a 500.
                    Console.Error.WriteLine(ex);
                }
            }
        }

        private static byte[] ReadBody(Stream stream, Dictionary<string, string> headers) {
            string value;
            if (headers.TryGetValue("Content-Length", out value))
                return ReadExactly(stream, int.Parse(value, CultureInfo.InvariantCulture));
            if (headers.TryGetValue("Transfer-Encoding", out value) && value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0) {
                MemoryStream all = new MemoryStream();
                int size;
                while ((size = int.Parse(ReadLine(stream).Split(';')[0].Trim(), NumberStyles.HexNumber)) > 0) {
                    byte[] chunk = ReadExactly(stream, size);
                    all.Write(chunk, 0, chunk.Length);
                    ReadLine(stream);
                }
                ReadLine(stream);
                return all.ToArray();
            }
            return new byte[0];
        }

        private static void Respond(Stream stream, int status, string reason, string contentType, byte[] body) {
            // Every reply closes the connection, so each TCP connection carries exactly one
            // request, unlike an HTTP/1.1 server such as IIS, which keeps connections alive by
            // default.
            string head = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + contentType + "\r\nContent-Length: " + body.Length
                + "\r\nConnection: close\r\n\r\n";
            byte[] h = Encoding.ASCII.GetBytes(head);
            stream.Write(h, 0, h.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private static void Fault(Stream stream, string code, string message) {
            XDocument fault = new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(soap + "Body", new XElement(soap + "Fault",
                    new XElement("faultcode", "soap:" + code), new XElement("faultstring", message), new XElement("detail")))));
            Respond(stream, 500, "Internal Server Error", "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(fault.ToString(SaveOptions.DisableFormatting)));
        }

        private void Soap(Stream stream, Dictionary<string, string> headers, byte[] body) {
            string action;
            headers.TryGetValue("SOAPAction", out action);
            action = (action ?? "").Trim('"');
            XElement request;
            try {
                request = XDocument.Parse(Encoding.UTF8.GetString(body)).Root.Element(soap + "Body").Elements().First();
            } catch (Exception ex) {
                Fault(stream, "Client", "Server was unable to read request. ---> " + ex.Message);
                return;
            }
            string operation = request.Name.LocalName;
            string[] signature;
            // Only SOAP 1.1 is understood: the action comes from the SOAPAction header, and the
            // envelope must use the SOAP 1.1 namespace. A SOAP 1.2 request, which ASP.NET .asmx
            // services also accept, ends in a fault here, since no 1.1 Body is found.
            if (action != Namespace + operation || request.Name.Namespace != ns || !operations.TryGetValue(operation, out signature)) {
                Fault(stream, "Client", "Server did not recognize the value of HTTP Header SOAPAction: " + action + ".");
                return;
            }

            SurveyCall call = new SurveyCall { Operation = operation, Received = DateTime.Now };
            foreach (string p in signature.Where(s => !s.StartsWith("->"))) {
                string[] nameType = p.Split(':');
                XElement element = request.Element(ns + nameType[0]);
                string value = element == null ? null : element.Value;
                try {
                    if (value != null && nameType.Length > 1 && nameType[1] == "int") XmlConvert.ToInt32(value);
                    if (value != null && nameType.Length > 1 && nameType[1] == "boolean") XmlConvert.ToBoolean(value);
                    if (value != null && nameType.Length > 1 && nameType[1] == "dateTime") XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
                } catch (FormatException ex) {
                    Fault(stream, "Client", "Server was unable to read request. ---> There is an error in XML document: " + nameType[0] + ": " + ex.Message);
                    return;
                }
                call.Parameters[nameType[0]] = value;
            }
            int number;
            lock (sync) {
                calls.Add(call);
                number = calls.Count;
                Save();
            }

            XElement response = new XElement(ns + (operation + "Response"));
            if (signature.Last() == "->string")
                response.Add(new XElement(ns + (operation + "Result"), "OK " + number));
            XDocument envelope = new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(soap + "Body", response)));
            Respond(stream, 200, "OK", "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting)));
        }

        // received.xml: <Calls><Call operation=".." received=".."><how>..</how>...</Call>...</Calls>
        private void Save() {
            new XDocument(new XElement("Calls", calls.Select(c => new XElement("Call",
                new XAttribute("operation", c.Operation), new XAttribute("received", c.Received.ToString("s")),
                c.Parameters.Select(p => new XElement(p.Key, p.Value)))))).Save(ReceivedFile);
        }
    }

}
