// The host's part for the SMS gateway plug-in: the suite's main program is not in this repo.
// Usage: CLICKATELL_API_URL=http://127.0.0.1:8090/http/ mono SmsGatewayExample.exe [api_id user password]
using System;
using System.Linq;
using System.Windows.Forms;
using Brividor.ClickATellProviderGateway;
using Brividor.SmsProviderGateway;

static class Program {

    [STAThread]
    static void Main(string[] args) {
        string apiId = args.Length > 0 ? args[0] : "1234567", user = args.Length > 1 ? args[1] : "studio", password = args.Length > 2 ? args[2] : "secret";
        // Only prints the endpoint; nothing in this method passes the variable on.
        Console.WriteLine("Provider: " + (Environment.GetEnvironmentVariable("CLICKATELL_API_URL") ?? "https://api.clickatell.com/http/ (CLICKATELL_API_URL not set)"));

        SmsBaseGateway gateway = new ClickATellProviderGateway();
        gateway.SmsSent += r => {
            string[] lines = (r.response ?? "").Split('\n');
            Console.WriteLine("  SmsSent: " + r.status + " " + lines[0] + (lines.Length > 1 ? " ... " + lines.Count(l => l.StartsWith("ID: ")) + " of " + lines.Length + " accepted" : ""));
        };
        // A log line over 70 characters is cut to its first 70 plus "...".
        gateway.LogMessageExternal += text => Console.WriteLine("  log: " + (text.Length > 70 ? text.Substring(0, 70) + "..." : text));
        gateway.InitializeService(false, new Placeholder[0]);
        gateway.Options.Credentials["api_id"] = apiId;
        gateway.Options.Credentials["user"] = user;
        gateway.Options.Credentials["password"] = password;
        IProvidesBalance balance = (IProvidesBalance)gateway;
        Console.WriteLine("Balance before: " + balance.QueryBalance().response);

        Console.WriteLine("Single send");
        gateway.SendSms("Promemoria: visita domani alle 10, è confermata.", "3331234567");
        Console.WriteLine("Send with sender StudioRossi");
        gateway.Options.Credentials["from"] = "StudioRossi";
        gateway.SendSms("Il referto è pronto.", "+39 333 765 4321");
        Console.WriteLine("Scheduled send in 2 hours, client id appt42");
        gateway.SendSms("Ricordi l'appuntamento delle 16.", "0039 347 1112223", "appt42", DateTime.Now.AddHours(2));

        // Runs from 3401000000 (i = 0) to 3401000349, ten digits each.
        string[] numbers = Enumerable.Range(0, 350).Select(i => "340" + (1000000 + i)).ToArray();
        Console.WriteLine("Bulk send to " + numbers.Length + " numbers");
        gateway.SendBulkSms("Lo studio resterà chiuso venerdì.", numbers);

        Console.WriteLine("Balance after: " + balance.QueryBalance().response);
        gateway.Options.Credentials["password"] = "wrong";
        Console.WriteLine("TestLoginSuccess with a wrong password: " + gateway.TestLoginSuccess());
        gateway.Options.Credentials["password"] = password;
        Console.WriteLine("TestLoginSuccess with the right password: " + gateway.TestLoginSuccess());

        Console.WriteLine("Status of appt42: " + gateway.QueryMessageStatus("appt42").response);
        Console.WriteLine("Cancel appt42: " + gateway.CancelScheduledMessage("appt42").response);
        Console.WriteLine("Status of appt42: " + gateway.QueryMessageStatus("appt42").response);
        Console.WriteLine("Balance after cancel: " + balance.QueryBalance().response);

        Console.WriteLine("Options dialog (filled in as a user would, then OK)");
        // A Windows Forms timer ticks through this thread's message loop, so it can act while the
        // dialog is shown.
        Timer typist = new Timer { Interval = 300 };
        typist.Tick += (s, e) => {
            Form dialog = Application.OpenForms.OfType<OptionsDialog>().FirstOrDefault();
            // Ticks do nothing until an OptionsDialog is among the open forms.
            if (dialog == null)
                return;
            // Stopping first keeps later ticks from repeating this. Controls[name] searches only
            // the dialog's direct children; a name not found gives null and the cast line throws.
            typist.Stop();
            ((TextBox)dialog.Controls["textBoxSender"]).Text = "DrBianchi";
            ((TextBox)dialog.Controls["textBoxDefaultPrefix"]).Text = "41";
            ((CheckBox)dialog.Controls["checkBoxEscalate"]).Checked = true;
            ((CheckBox)dialog.Controls["checkBoxRequireSenderID"]).Checked = true;
            ((Button)dialog.Controls["buttonQueryBalance"]).PerformClick();
            Console.WriteLine("  dialog balance label: " + dialog.Controls["labelBalance"].Text);
            ((Button)dialog.Controls["buttonOK"]).PerformClick();
        };
        typist.Start();
        Console.WriteLine("  ShowOptionsDialog: " + gateway.ShowOptionsDialog(true));
        Console.WriteLine("  SaveOptions: " + gateway.SaveOptions(null));

        SmsBaseGateway reloaded = new ClickATellProviderGateway();
        reloaded.InitializeService(true, new Placeholder[0]);
        // The cast reaches the fields printed below and throws if Options is of another type.
        Options options = (Options)reloaded.Options;
        Console.WriteLine("  loaded back: user=" + options.Credentials["user"] + " from=" + options.Credentials["from"]
            + " prefix=" + options.TwoDigitDefaultPrefix + " escalate=" + options.Escalate + " senderID=" + options.RequireSenderID);
    }
}
