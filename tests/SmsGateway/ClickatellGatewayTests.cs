/*
 * Sends messages through the SMS gateway against the local server the fixture starts. It then
 * checks each request in the messages file the server writes and in the balance it reports. All
 * tests in the class share one fixture, and so one server, one file and one credit. Rows are
 * therefore found by their own numbers, ids or texts, never by position, and balances are compared
 * before and after. Because the tests share the "UI" collection they run one at a time, which
 * keeps the environment variable and the before and after balances stable.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Brividor.ClickATellProviderGateway;
using Brividor.SmsProviderGateway;
using Xunit;

namespace DoctorsOffice.Tests.SmsGateway {

    // Serial with the other window tests: one test opens the options dialog and one test moves CLICKATELL_API_URL.
    [Collection("UI")]
    public class ClickatellGatewayTests : IClassFixture<ClickatellFixture> {
        private readonly ClickatellFixture provider;

        public ClickatellGatewayTests(ClickatellFixture provider) {
            this.provider = provider;
        }

        private static decimal Credit(SmsBaseGateway gateway) {
            // The reply is "Credit: " and a number, read with the invariant culture so that
            // "Credit: 998.5" gives 998.5 whatever the current culture.
            return decimal.Parse(((IProvidesBalance)gateway).QueryBalance().response.Substring("Credit: ".Length),
                System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void SendsSingleWithSenderAndScheduled() {
            SmsBaseGateway gateway = provider.NewGateway();
            int sent = 0;
            gateway.SmsSent += r => sent++;
            // On the server the number loses its spaces and gains the default 39, so "333 100
            // 2001" becomes 393331002001. The sender falls back to DocOffice, and the accented è
            // arrives as "e'".
            Assert.StartsWith("ID: ", gateway.SendSms("Visita è confermata", "333 100 2001").response);
            gateway.Options.Credentials["from"] = "StudioRossi";
            ((Options)gateway.Options).RequireSenderID = true;
            Assert.StartsWith("ID: ", gateway.SendSms("Referto pronto", "+39 333 100 2002").response);
            // A send with an id and a time three hours ahead is stored with status 011; the
            // leading 00 of "0039" is dropped.
            gateway.SendSms("Appuntamento", "0039 333 100 2003", "g1sched", DateTime.Now.AddHours(3));

            Assert.Equal(3, sent);
            string[][] rows = provider.Received();
            Assert.Contains(rows, m => m[2] == "393331002001" && m[3] == "DocOffice" && m[9] == "Visita e' confermata");
            Assert.Contains(rows, m => m[2] == "393331002002" && m[3] == "StudioRossi" && m[8].Contains("req_feat=16"));
            Assert.Contains(rows, m => m[1] == "g1sched" && m[2] == "393331002003" && m[4] == "011");
        }

        [Fact]
        public void BulkSendGoesOutIn300sAndReachesEveryNumber() {
            SmsBaseGateway gateway = provider.NewGateway();
            int requests = 0;
            gateway.SmsSent += r => requests++;
            // There are 301 distinct numbers, so batches of 300 need two requests, one of 300 and
            // one of 1. Credit falls by one per recipient.
            string[] numbers = Enumerable.Range(0, 301).Select(i => "34" + (20000000 + i)).ToArray();
            decimal before = Credit(gateway);

            gateway.SendBulkSms("Studio chiuso venerdì", numbers);

            Assert.Equal(2, requests);
            // Counted by text, since the file also holds other tests' rows; the accented ì arrives
            // as "i'".
            Assert.Equal(301, provider.Received().Count(m => m[9] == "Studio chiuso venerdi'"));
            Assert.Equal(before - 301, Credit(gateway));
        }

        [Fact]
        public void BalanceFallsPerMessageAndLoginTestFollowsTheCredentials() {
            SmsBaseGateway gateway = provider.NewGateway();
            decimal before = Credit(gateway);
            gateway.SendSms(new string('x', 300), "3331003001"); // concat=3: a two-part message
            Assert.Equal(before - 2, Credit(gateway));
            Assert.True(gateway.TestLoginSuccess());

            // A wrong password makes the balance query answer "ERR: 001" and the login test fail;
            // an empty password fails too.
            gateway.Options.Credentials["password"] = "wrong";
            Assert.StartsWith("ERR: 001", ((IProvidesBalance)gateway).QueryBalance().response);
            Assert.False(gateway.TestLoginSuccess());
            gateway.Options.Credentials["password"] = "";
            Assert.False(gateway.TestLoginSuccess());
        }

        [Fact]
        public void ScheduledMessageIsCancelledAndItsStatusRead() {
            SmsBaseGateway gateway = provider.NewGateway();
            // Scheduled a day ahead, so the message is still pending when its status is read.
            gateway.SendSms("Controllo", "3331004001", "g4", DateTime.Now.AddDays(1));
            decimal afterSend = Credit(gateway);

            Assert.EndsWith("Status: 011", gateway.QueryMessageStatus("g4").response);
            Assert.EndsWith("Status: 006", gateway.CancelScheduledMessage("g4").response);
            Assert.EndsWith("Status: 006", gateway.QueryMessageStatus("g4").response);
            // Cancelling a pending message gives its one credit back.
            Assert.Equal(afterSend + 1, Credit(gateway));
            Assert.StartsWith("ERR: 104", gateway.QueryMessageStatus("nosuchid").response);
        }

        [Fact]
        public void OptionsSetInTheDialogSurviveSaveAndLoad() {
            SmsBaseGateway gateway = provider.NewGateway();
            string balanceShown = null;
            // This timer ticks on the UI thread inside the dialog's modal loop, every 200 ms until
            // the dialog is open. It then stops, fills the fields, queries the balance and presses
            // OK. It must start before ShowOptionsDialog, which blocks until the dialog closes.
            Timer typist = new Timer { Interval = 200 };
            typist.Tick += (s, e) => {
                Form dialog = Application.OpenForms.OfType<OptionsDialog>().FirstOrDefault();
                if (dialog == null)
                    return;
                typist.Stop();
                dialog.Controls["textBoxSender"].Text = "DrVerdi";
                dialog.Controls["textBoxDefaultPrefix"].Text = "41";
                ((CheckBox)dialog.Controls["checkBoxEscalate"]).Checked = true;
                ((Button)dialog.Controls["buttonQueryBalance"]).PerformClick();
                // Read straight after the click, so the balance has to be filled in during the
                // click itself.
                balanceShown = dialog.Controls["labelBalance"].Text;
                ((Button)dialog.Controls["buttonOK"]).PerformClick();
            };
            typist.Start();

            Assert.True(gateway.ShowOptionsDialog(false));
            Assert.StartsWith("Credit: ", balanceShown);
            Assert.True(gateway.SaveOptions(null));

            SmsBaseGateway reloaded = new ClickATellProviderGateway();
            // Passing true loads the saved options into a new gateway, which must see the dialog's
            // values and the password set in NewGateway.
            reloaded.InitializeService(true, null);
            Options options = (Options)reloaded.Options;
            Assert.Equal("DrVerdi", options.Credentials["from"]);
            Assert.Equal("se&cret+1", options.Credentials["password"]);
            Assert.Equal("41", options.TwoDigitDefaultPrefix);
            Assert.True(options.Escalate);
            Assert.False(options.RequireSenderID);
        }

        [Theory]
        [InlineData("0041 79 123 45 67", "41791234567")]
        [InlineData("+39 (333) 123-4567", "393331234567")]
        [InlineData("333 1234567", "393331234567")]
        public void PhoneNumbersTakeTheDefaultPrefixOnlyWithoutAnInternationalOne(string raw, string expected) {
            // "0041 …" drops 00, spaces and dashes to give 41791234567; "+39 (333) 123-4567" drops
            // the sign, brackets and dash; "333 1234567" has no international prefix, so 39 is put
            // in front.
            Assert.Equal(expected, ClickATellProviderGateway.FormatPhoneNumberForSending(raw, "39"));
        }

        [Fact]
        public void UnreachableProviderGivesFatalError() {
            // Port 1 on loopback has nothing listening. The variable is restored right after
            // NewGateway, so this gateway keeps the dead address while later tests get the server
            // again.
            Environment.SetEnvironmentVariable("CLICKATELL_API_URL", "http://127.0.0.1:1/http/");
            SmsBaseGateway gateway;
            try {
                gateway = provider.NewGateway();
            } finally {
                Environment.SetEnvironmentVariable("CLICKATELL_API_URL", provider.Server.BaseAddress);
            }
            // It starts as Success, so the assertion below shows the handler ran and reported
            // FatalError.
            SmsRequestStatus sentStatus = SmsRequestStatus.Success;
            gateway.SmsSent += r => sentStatus = r.status;

            Assert.Equal(SmsRequestStatus.FatalError, gateway.SendSms("x", "3331005001").status);
            Assert.Equal(SmsRequestStatus.FatalError, sentStatus);
            Assert.False(gateway.TestLoginSuccess());
        }
    }

}
