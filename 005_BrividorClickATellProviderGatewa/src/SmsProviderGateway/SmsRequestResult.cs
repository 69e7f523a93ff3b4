using System;
using System.Net;

namespace Brividor.SmsProviderGateway {

    public enum SmsRequestStatus {
        Success,
        FatalError
    }

    /// <summary>
    /// What came back from one request to the provider.
    /// </summary>
    public class SmsRequestResult {
        public string msgID;
        public string response;
        public HttpStatusCode responseCode;
        public SmsRequestStatus status;
    }

}
