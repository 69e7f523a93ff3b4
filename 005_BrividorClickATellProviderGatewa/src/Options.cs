/*
 * Serializable gateway settings that add two flags to the base options. Escalate and
 * RequireSenderID each add a parameter to single-recipient send requests only.
 */
using System;
using Brividor.SmsProviderGateway;

namespace Brividor.ClickATellProviderGateway {
    [Serializable]
    public class Options : BaseSmsOptions {
        private bool escalate;
        public bool Escalate {
            get {
                return escalate;
            }
            set {
                escalate = value;
            }
        }

        private bool requireSenderID = false;
        public bool RequireSenderID {
            get {
                return requireSenderID;
            }
            set {
                requireSenderID = value;
            }
        }


    }
}
