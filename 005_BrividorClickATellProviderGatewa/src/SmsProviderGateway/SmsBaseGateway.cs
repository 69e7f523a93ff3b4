/*
 * Declares what every SMS provider plug-in must implement: sending single, scheduled and bulk
 * messages, cancelling and querying them by message ID, checking the login, and loading, saving
 * and editing options. Results come back as SmsRequestResult, either returned directly or passed
 * through the SmsSent event. Log text goes out through LogMessageExternal.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Brividor.SmsProviderGateway {

    public delegate void SmsSentHandler(SmsRequestResult result);

    public delegate void LogHandler(string text);

    /// <summary>
    /// OptionsDialog raises an event of this type with a null argument and reads status and
    /// response from the result.
    /// </summary>
    public delegate SmsRequestResult SmsRequestHandler(string parameter);

    /// <summary>
    /// Base of every sms provider plug-in: the suite talks to a provider only through this class.
    /// </summary>
    public abstract class SmsBaseGateway {

        protected Placeholder[] placeholders;

        protected bool testing = false;

        public abstract event SmsSentHandler SmsSent;

        public abstract event LogHandler LogMessageExternal;

        public abstract void InitializeService(bool loadOptions, Placeholder[] placeholders);

        public abstract bool TestLoginSuccess();

        /// <summary>
        /// The property is typed as BaseSmsOptions, so code that holds only the base type sees just
        /// Credentials and TwoDigitDefaultPrefix.
        /// </summary>
        public abstract BaseSmsOptions Options { get; set; }

        public abstract SmsRequestResult SendSms(string message, string destination);

        public abstract SmsRequestResult SendSms(string message, string destination, string msgID);

        public abstract SmsRequestResult SendSms(string message, string destination, DateTime deliveryTime);

        public abstract SmsRequestResult SendSms(string message, string destination, string msgID, DateTime deliveryTime);

        public abstract SmsRequestResult SendBulkSms(string message, string[] destinations);

        public abstract SmsRequestResult SendBulkSms(string message, string[] destinations, DateTime deliveryTime);

        public abstract SmsRequestResult CancelScheduledMessage(string msgID);

        public abstract SmsRequestResult QueryMessageStatus(string msgID);

        public abstract bool ShowOptionsDialog(bool topmost);

        public abstract void GoToGatewayWebsite();

        public abstract bool SaveOptions(string optionalFileName);

        public abstract bool LoadOptions(string optionalFileName);
    }

}
