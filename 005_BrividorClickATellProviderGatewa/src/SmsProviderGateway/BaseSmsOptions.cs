using System;
using System.Collections.Generic;

namespace Brividor.SmsProviderGateway {

    /// <summary>
    /// Options every gateway keeps: the provider's credentials by name and the default international prefix.
    /// </summary>
    [Serializable]
    public class BaseSmsOptions {
        private Dictionary<string, string> credentials = new Dictionary<string, string>();
        public Dictionary<string, string> Credentials {
            get {
                return credentials;
            }
            set {
                credentials = value;
            }
        }

        private string twoDigitDefaultPrefix = "39";
        public string TwoDigitDefaultPrefix {
            get {
                return twoDigitDefaultPrefix;
            }
            set {
                twoDigitDefaultPrefix = value;
            }
        }
    }

}
