// Stands in for Clickatell's SMS gateway, the legacy HTTP API (https://api.clickatell.com/http/<command>):
// sendmsg (one or more comma-separated recipients, deliv_time, climsgid, concat, from), getbalance, querymsg and
// delmsg, with the account's api_id/user/password checked on every call, a 32-hex apimsgid per message, one credit
// taken per message part, message statuses by the API's codes and errors as "ERR: <code>, <description>" lines.
// Every message received is written to messages.txt in the data folder (tab-separated, rewritten on each change).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Clickatell {

    public class ClickatellServer {

        private class Message {
            public string ApiMsgId, CliMsgId, To, From, Text, Features;
            public int Parts;
            public DateTime Received, DeliverAt;
            public bool Cancelled;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly string apiId, user, password;
        private readonly List<Message> messages = new List<Message>();
        private readonly object sync = new object();
        private decimal credit;

        public string BaseAddress { get; private set; }
        public string MessagesFile { get; private set; }

        public ClickatellServer(int port, string apiId, string user, string password, decimal credit, string dataDirectory) {
            this.apiId = apiId;
            this.user = user;
            this.password = password;
            this.credit = credit;
            Directory.CreateDirectory(dataDirectory);
            MessagesFile = Path.Combine(Path.GetFullPath(dataDirectory), "messages.txt");
            File.WriteAllText(MessagesFile, "");
            BaseAddress = "http://127.0.0.1:" + port + "/http/";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start() {
            listener.Start();
            Thread thread = new Thread(Serve) { IsBackground = true, Name = "Clickatell stand-in" };
            thread.Start();
        }

        public void Stop() {
            listener.Close();
        }

        private void Serve() {
            while (true) {
                HttpListenerContext context;
                try {
                    context = listener.GetContext();
                } catch (Exception) {
                    return; // stopped
                }
                try {
                    Handle(context);
                } catch (Exception ex) {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        private void Handle(HttpListenerContext context) {
            NameValueCollection p = HttpUtility.ParseQueryString(context.Request.Url.Query);
            if (context.Request.HttpMethod == "POST") {
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.ASCII))
                    p.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
            }
            string path = context.Request.Url.AbsolutePath;
            string command = path.Substring(path.LastIndexOf('/') + 1);

            string answer;
            lock (sync) {
                answer = Answer(command, p);
            }
            HttpListenerResponse response = context.Response;
            if (answer == null) {
                response.StatusCode = 404;
                answer = "Not Found";
            }
            byte[] body = Encoding.ASCII.GetBytes(answer);
            response.ContentType = "text/plain";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        private string Answer(string command, NameValueCollection p) {
            if (command != "sendmsg" && command != "getbalance" && command != "querymsg" && command != "delmsg")
                return null;
            if (p["api_id"] != apiId)
                return "ERR: 108, Invalid or missing API ID";
            if (p["user"] != user || p["password"] != password)
                return "ERR: 001, Authentication failed";

            switch (command) {
                case "getbalance":
                    return "Credit: " + credit.ToString("0.0##", CultureInfo.InvariantCulture);
                case "sendmsg":
                    return Send(p);
                default:
                    Message message;
                    string error = Find(p, out message);
                    if (error != null)
                        return error;
                    if (command == "delmsg" && Status(message) == "011") {
                        message.Cancelled = true;
                        credit += message.Parts; // never left the queue: no charge
                        Save();
                    }
                    return "ID: " + message.ApiMsgId + " Status: " + Status(message);
            }
        }

        private string Send(NameValueCollection p) {
            string text = p["text"];
            if (string.IsNullOrEmpty(p["to"]))
                return "ERR: 101, Invalid or missing parameters";
            if (string.IsNullOrEmpty(text))
                return "ERR: 107, Empty message";
            string from = p["from"] ?? "";
            if (from.Length > 0 && !(from.All(char.IsDigit) ? from.Length <= 16 : from.Length <= 11 && from.All(char.IsLetterOrDigit)))
                return "ERR: 106, Invalid source address";
            int delay = 0;
            if (p["deliv_time"] != null && (!int.TryParse(p["deliv_time"], out delay) || delay < 0 || delay > 10080))
                return "ERR: 120, Invalid delivery time";
            int concat = 1;
            if (p["concat"] != null && !int.TryParse(p["concat"], out concat))
                return "ERR: 101, Invalid or missing parameters";
            int parts = text.Length <= 160 ? 1 : (text.Length + 152) / 153;
            if (parts > concat)
                return "ERR: 113, Maximum message parts exceeded";

            string[] recipients = p["to"].Split(',');
            StringBuilder answer = new StringBuilder();
            foreach (string to in recipients) {
                string line;
                if (to.Length < 7 || to.Length > 15 || !to.All(char.IsDigit)) {
                    line = "ERR: 105, Invalid destination address";
                } else if (credit < parts) {
                    line = "ERR: 301, No credit left";
                } else {
                    Message message = new Message {
                        ApiMsgId = Guid.NewGuid().ToString("N"), CliMsgId = p["climsgid"] ?? "", To = to, From = from,
                        Text = text, Parts = parts, Received = DateTime.Now, DeliverAt = DateTime.Now.AddMinutes(delay),
                        Features = "escalate=" + (p["escalate"] ?? "0") + " req_feat=" + (p["req_feat"] ?? "0")
                    };
                    credit -= parts;
                    // Unlike the real gateway, nothing reaches a phone: the message is only kept
                    // here and written to messages.txt.
                    messages.Add(message);
                    line = "ID: " + message.ApiMsgId;
                }
                answer.Append(line);
                if (recipients.Length > 1)
                    answer.Append(" To: ").Append(to).Append('\n');
            }
            Save();
            return answer.ToString().TrimEnd('\n');
        }

        private string Find(NameValueCollection p, out Message message) {
            message = null;
            if (!string.IsNullOrEmpty(p["apimsgid"])) {
                message = messages.FirstOrDefault(m => m.ApiMsgId == p["apimsgid"]);
                return message == null ? "ERR: 103, Unknown API message ID" : null;
            }
            if (!string.IsNullOrEmpty(p["climsgid"])) {
                message = messages.LastOrDefault(m => m.CliMsgId == p["climsgid"]);
                return message == null ? "ERR: 104, Unknown client message ID" : null;
            }
            return "ERR: 109, Missing message ID";
        }

        // 006 user cancelled, 011 queued for later delivery, 003 delivered to gateway
        private static string Status(Message message) {
            if (message.Cancelled)
                return "006";
            // Here 003 is final, while the real API moves a delivered message on, for example to
            // 004, received by recipient.
            return message.DeliverAt > DateTime.Now ? "011" : "003";
        }

        private void Save() {
            StringBuilder file = new StringBuilder();
            foreach (Message m in messages) {
                file.Append(string.Join("\t", m.ApiMsgId, m.CliMsgId, m.To, m.From, Status(m), m.Parts.ToString(),
                    m.Received.ToString("s"), m.DeliverAt.ToString("s"), m.Features,
                    m.Text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r")));
                file.Append('\n');
            }
            File.WriteAllText(MessagesFile, file.ToString());
        }
    }

}
