/*
 * Shows a ClickATell gateway's settings in a form and builds them back. The Options setter copies
 * an options object into the controls, and the getter builds a new one from them under the
 * credential keys api_id, user, password and from. The Balance button raises QueryBalance and
 * shows what comes back. The website link calls the gateway passed to the constructor.
 */
using System;
using System.Windows.Forms;
using Brividor.SmsProviderGateway;

namespace Brividor.ClickATellProviderGateway {

    public partial class OptionsDialog : Form {

        /// <summary>
        /// The Balance button raises this with a null parameter; with no handler attached, the
        /// button does nothing.
        /// </summary>
        public event SmsRequestHandler QueryBalance;

        private SmsBaseGateway gateway;

        /// <summary>
        /// InitializeComponent must run first because it creates the controls that the Options
        /// property reads and writes.
        /// </summary>
        public OptionsDialog(SmsBaseGateway gateway, bool topmost) {
            InitializeComponent();
            this.gateway = gateway;
            this.TopMost = topmost;
        }

        /// <summary>
        /// Each read builds a new Options object, so changes made to it reach the dialog only when
        /// it is assigned back through the setter.
        /// </summary>
        public Options Options {
            get {
                Options options = new Options();
                options.Credentials["api_id"] = textBoxApiId.Text;
                options.Credentials["user"] = textBoxUser.Text;
                options.Credentials["password"] = textBoxPassword.Text;
                options.Credentials["from"] = textBoxSender.Text;
                options.TwoDigitDefaultPrefix = textBoxDefaultPrefix.Text;
                options.Escalate = checkBoxEscalate.Checked;
                options.RequireSenderID = checkBoxRequireSenderID.Checked;
                return options;
            }
            set {
                textBoxApiId.Text = value.Credentials["api_id"];
                textBoxUser.Text = value.Credentials["user"];
                textBoxPassword.Text = value.Credentials["password"];
                textBoxSender.Text = value.Credentials["from"];
                textBoxDefaultPrefix.Text = value.TwoDigitDefaultPrefix;
                checkBoxEscalate.Checked = value.Escalate;
                checkBoxRequireSenderID.Checked = value.RequireSenderID;
            }
        }

        private void buttonQueryBalance_Click(object sender, EventArgs e) {
            if (QueryBalance == null)
                return;

            // The handler runs on the UI thread and blocks it until it returns; the wait cursor
            // covers that pause.
            Cursor = Cursors.WaitCursor;
            SmsRequestResult result = QueryBalance(null);
            Cursor = Cursors.Default;

            // Only Success shows the provider's response text; any other status shows the fixed
            // message.
            if (result.status == SmsRequestStatus.Success)
                labelBalance.Text = result.response;
            else
                labelBalance.Text = "Can't reach the provider";
        }

        private void linkLabelWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            gateway.GoToGatewayWebsite();
        }
    }

}
