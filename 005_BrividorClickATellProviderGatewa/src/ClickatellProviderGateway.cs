/*
 * Sends SMS messages, balance queries, status queries and cancellations to an HTTP SMS API, and
 * keeps its settings in a binary file. Send methods build a URL-encoded form body from the
 * credentials in options plus formatted numbers and text, POST it to the sendmsg endpoint and
 * raise SmsSent with each result. The other queries append the same credential string to a GET
 * URL. Every call goes through SendGetRequest or SendPostRequest, which return canned results when
 * the inherited testing flag is set. The options object is shared state: the dialog, LoadOptions
 * and the Options setter replace it, and every later request reads its credentials.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Brividor.SmsProviderGateway;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

namespace Brividor.ClickATellProviderGateway {

    public class ClickATellProviderGateway : SmsBaseGateway, IProvidesBalance {

        private string thisDirectory;

        private string appDataDirectory;

        public override event SmsSentHandler SmsSent;

        public override event LogHandler LogMessageExternal;

        private Options options = new Options();

        private OptionsDialog optionsDialog = null;

        private BinaryFormatter formatter = new BinaryFormatter();

        /// <summary>
        /// Static, so fake IDs in testing mode keep counting across all instances and across both
        /// GET and POST calls.
        /// </summary>
        private static int testID = 0;

        /// <summary>
        /// Base URL for all endpoints; endpoint names are appended to it directly, so an override
        /// from the environment variable must end with a slash.
        /// </summary>
        private string apiAddress = Environment.GetEnvironmentVariable("CLICKATELL_API_URL") ?? @"https://api.clickatell.com/http/";

        /// <summary>
        /// Creates the per-user settings folder that SaveOptions and LoadOptions use by default,
        /// and seeds the credentials that LoadOptions or the dialog later replace.
        /// </summary>
        public ClickATellProviderGateway() {
            thisDirectory = System.Reflection.Assembly.GetExecutingAssembly().Location;
            thisDirectory = Path.GetDirectoryName(thisDirectory);

            appDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ClickaTell");
            System.IO.Directory.CreateDirectory(appDataDirectory);

            options.Credentials.Add("from", "DocOffice");
            options.Credentials.Add("api_id", "YOUR_API_ID");
            options.Credentials.Add("user", "");
            options.Credentials.Add("password", "");
        }

        public override void InitializeService(bool loadOptions, Placeholder[] placeholders) {
            this.placeholders = placeholders;
            // A failed load is ignored, leaving the constructor defaults in place.
            if (loadOptions) {
                LoadOptions(null);
            }
        }

        /// <summary>
        /// Checks credentials in two stages: api_id, user and password must all be non-empty, and
        /// then a live balance query must return a response whose body does not start with "ERR:".
        /// A Success status from QueryBalance only means that a response arrived, so the body check
        /// is what catches rejected credentials.
        /// </summary>
        public override bool TestLoginSuccess() {
            bool result = !string.IsNullOrEmpty(options.Credentials["api_id"])
                && !string.IsNullOrEmpty(options.Credentials["user"])
                && !string.IsNullOrEmpty(options.Credentials["password"]);

            if (!result)
                return false;

            SmsRequestResult balanceResult = QueryBalance();
            result = balanceResult.status == SmsRequestStatus.Success;
            if (!result)
                return false;

            result = !balanceResult.response.StartsWith("ERR:");
            if (!result)
                return false;

            return true;
        }

        public override BaseSmsOptions Options {
            get {
                return options;
            }
            set {
                // Throws InvalidCastException for any BaseSmsOptions that is not this gateway's
                // Options type.
                options = (Options)value;
            }
        }

        public override SmsRequestResult SendSms(string message, string destination) {
            return SendSms(message, destination, null, DateTime.MinValue);
        }

        public override SmsRequestResult SendSms(string message, string destination, string msgID) {
            return SendSms(message, destination, msgID, DateTime.MinValue);
        }

        public override SmsRequestResult SendSms(string message, string destination, DateTime deliveryTime) {
            return SendSms(message, destination, null, deliveryTime);
        }

        /// <summary>
        /// The delivery delay is whole minutes from now, truncated: a time 90.5 minutes ahead gives
        /// 90. A past or current time leaves 0, and deliv_time is then left out. SmsSent fires for
        /// every attempt, including failed ones.
        /// </summary>
        public override SmsRequestResult SendSms(string message, string destination, string msgID, DateTime deliveryTime) {
            int deliveryMinutes = 0;
            if (deliveryTime > DateTime.Now)
                deliveryMinutes = (int)(deliveryTime - DateTime.Now).TotalMinutes;

            string query = GenerateHttpRequestContent(message, destination, deliveryMinutes, msgID);
            SmsRequestResult result = SendPostRequest(apiAddress + @"sendmsg", query);

            if (SmsSent != null)
                SmsSent(result);

            return result;
        }

        public override SmsRequestResult SendBulkSms(string message, string[] destinations) {
            return SendBulkSms(message, destinations, DateTime.MinValue);
        }

        public override SmsRequestResult SendBulkSms(string message, string[] destinations, DateTime deliveryTime) {
            int deliveryMinutes = 0;
            if (deliveryTime > DateTime.Now)
                deliveryMinutes = (int)(deliveryTime - DateTime.Now).TotalMinutes;


            int order = 0;
            string[] buffer = new string[300];
            SmsRequestResult result = new SmsRequestResult();
            // Splits the destinations into batches of 300 with one POST each. For example, 650
            // numbers give batches of 300, 300 and 50 at offsets 0, 300 and 600.
            while (order * 300 < destinations.Length) {
                int size = destinations.Length - order * 300;
                if (size > 300)
                    size = 300;

                // A short final batch gets an array of exactly its size; otherwise slots left over
                // from the previous batch would be sent again.
                if (size < 300)
                    buffer = new string[size];

                Array.Copy(destinations, order * 300, buffer, 0, size);

                string query = GenerateHttpRequestContent(message, buffer, deliveryMinutes);
                SmsRequestResult batchResult = SendPostRequest(apiAddress + @"sendmsg", query);

                // SmsSent fires once per batch, not once per call.
                if (SmsSent != null)
                    SmsSent(batchResult);

                // the first failed batch stays the result
                if (result.status == SmsRequestStatus.Success)
                    result = batchResult;

                order++;
            }

            return result;
        }

        public SmsRequestResult QueryBalance() {
            LogMe("Getting balance");
            // A GET request carries the credentials in its query string; the balance or an error
            // text comes back in the response body.
            string query = apiAddress + @"getbalance?" + GetAuthenticationPart();
            return SendGetRequest(query);
        }

        public override SmsRequestResult CancelScheduledMessage(string msgID) {
            LogMe("Deleting message, id: " + msgID);
            // msgID is the client message ID that was given to SendSms, sent here as climsgid.
            string query = apiAddress + @"delmsg?" + GetAuthenticationPart() + "&climsgid=" + System.Web.HttpUtility.UrlEncode(msgID);
            return SendGetRequest(query);
        }

        public override SmsRequestResult QueryMessageStatus(string msgID) {
            LogMe("Querying message status: " + msgID);
            string query = apiAddress + @"querymsg?" + GetAuthenticationPart() + "&climsgid=" + System.Web.HttpUtility.UrlEncode(msgID);
            return SendGetRequest(query);
        }

        public override bool ShowOptionsDialog(bool topmost) {
            optionsDialog = new OptionsDialog(this, topmost);
            // The dialog's balance request runs dialog_QueryBalance, which uses the values
            // currently entered in the dialog.
            optionsDialog.QueryBalance += new SmsRequestHandler(dialog_QueryBalance);

            // Any error while filling the dialog is swallowed, so the dialog still opens.
            try {
                optionsDialog.Options = options;
            } catch {
            }

            if (optionsDialog.ShowDialog() == DialogResult.OK) {
                options = optionsDialog.Options;
                optionsDialog.Dispose();
                return true;
            } else {
                optionsDialog.Dispose();
                return false;
            }
        }

        private SmsRequestResult dialog_QueryBalance(string notUsed) {
            // Copies the dialog's unconfirmed options into the gateway before querying, so those
            // options stay in effect even if the dialog is then cancelled.
            options = optionsDialog.Options;
            return QueryBalance();
        }

        public override void GoToGatewayWebsite() {
            try {
                System.Diagnostics.Process.Start("http://www.clickatell.com/login.php");
            } catch {
            }
        }

        private SmsRequestResult SendGetRequest(string fullRequestString) {
            SmsRequestResult result = new SmsRequestResult();
            // Testing mode skips the network and returns a success with a fake, incrementing ID.
            if (testing) {
                result.msgID = "test id: " + testID.ToString();
                result.response = "test response for id: " + testID.ToString();
                result.responseCode = HttpStatusCode.OK;
                result.status = SmsRequestStatus.Success;
                testID++;
                return result;
            }

            var request = (HttpWebRequest)HttpWebRequest.Create(fullRequestString);

            try {
                // A proxy from the application settings is used only when ProxyAddress is set and
                // ProxyPort parses to a non-zero value; otherwise the request keeps its default
                // proxy.
                var proxyAddress = System.Configuration.ConfigurationSettings.AppSettings["ProxyAddress"];
                int proxyPort = 0;
                int.TryParse(System.Configuration.ConfigurationSettings.AppSettings["ProxyPort"], out proxyPort);

                if (!(string.IsNullOrEmpty(proxyAddress) || proxyPort == 0)) {
                    request.Proxy = new WebProxy(proxyAddress, proxyPort);
                }
            } catch (System.Exception ex) {
                System.Diagnostics.Debug.Print(ex.Message);
                throw ex;
            }


            HttpWebResponse response = null;
            // Any failure here, including an HTTP error status that surfaces as an exception,
            // yields FatalError with no response code or body.
            try {
                response = (HttpWebResponse)request.GetResponse();
            } catch {
                result.status = SmsRequestStatus.FatalError;
                return result;
            }

            LogMe("Got Response");

            result.responseCode = response.StatusCode;
            LogMe("Response Code: " + result.responseCode.ToString());

            byte[] content;
            using (response)
            using (Stream dataStream = response.GetResponseStream())
                content = ReadStreamToTheEnd(dataStream);

            // Success means only that a response arrived; any error text from the API is left in
            // response for callers such as TestLoginSuccess to inspect.
            result.response = Encoding.ASCII.GetString(content);
            LogMe("Response Content: " + result.response);
            result.status = SmsRequestStatus.Success;
            return result;
        }

        private SmsRequestResult SendPostRequest(string address, string content) {
            SmsRequestResult result = new SmsRequestResult();
            if (testing) {
                result.msgID = "test id: " + testID.ToString();
                result.response = "test response for id: " + testID.ToString();
                result.responseCode = HttpStatusCode.OK;
                result.status = SmsRequestStatus.Success;
                testID++;
                return result;
            }


            LogMe("Sending message by POST");
            var request = (HttpWebRequest)HttpWebRequest.Create(address);
            request.Method = "POST";

            try {
                var proxyAddress = System.Configuration.ConfigurationSettings.AppSettings["ProxyAddress"];
                int proxyPort = 0;
                int.TryParse(System.Configuration.ConfigurationSettings.AppSettings["ProxyPort"], out proxyPort);

                if (!(string.IsNullOrEmpty(proxyAddress) || proxyPort == 0)) {
                    request.Proxy = new WebProxy(proxyAddress, proxyPort);
                }
            } catch (System.Exception ex) {
                System.Diagnostics.Debug.Print(ex.Message);
                throw ex;
            }

            request.ContentType = @"application/x-www-form-urlencoded";
            request.UserAgent = "Doctor's Office";

            // The content is already URL-encoded, so its ASCII bytes match its characters and give
            // the correct ContentLength.
            byte[] buffer = Encoding.ASCII.GetBytes(content);
            request.ContentLength = buffer.Length;

            // The request stream must be written and closed before GetResponse is called; a
            // failure to connect or write gives FatalError.
            try {
                using (Stream providerStream = request.GetRequestStream())
                    providerStream.Write(buffer, 0, buffer.Length);
            } catch {
                LogMe("Can't get request stream ! Bailing out");
                result.status = SmsRequestStatus.FatalError;
                return result;
            }

            HttpWebResponse response = null;
            try {
                response = (HttpWebResponse)request.GetResponse();
            } catch {
                LogMe("no response !");
                result.status = SmsRequestStatus.FatalError;
                return result;
            }

            LogMe("Got Response");

            HttpStatusCode statusCode = response.StatusCode;
            result.status = SmsRequestStatus.Success;

            result.responseCode = statusCode;
            LogMe("Response Code: " + statusCode.ToString());

            byte[] data;
            using (response)
            using (Stream dataStream = response.GetResponseStream())
                data = ReadStreamToTheEnd(dataStream);

            string responseContent = Encoding.ASCII.GetString(data);
            LogMe("Response Content: " + responseContent);

            result.response = responseContent;
            return result;
        }

        /// <summary>
        /// Builds the form body for one recipient. If the number cannot be formatted (a null one
        /// throws), the method returns an empty string, and that empty string is what gets posted.
        /// The number needs no URL encoding because FormatPhoneNumberForSending keeps only digits.
        /// </summary>
        private string GenerateHttpRequestContent(string message, string phoneNumber, int delayMinutes, string clientMsgID) {
            LogMe("Start generating http");


            string formattedNumber = null;
            try {
                formattedNumber = FormatPhoneNumberForSending(phoneNumber, options.TwoDigitDefaultPrefix);
            } catch {
                return "";
            }

            string url_encoded_message = FormatMessage(message);

            string query = GetAuthenticationPart() +
                "&to=" + formattedNumber +
                "&from=" + System.Web.HttpUtility.UrlEncode(options.Credentials["from"]) +
                "&text=" + url_encoded_message;

            if (delayMinutes != 0)
                query += "&deliv_time=" + delayMinutes.ToString();

            // climsgid is the ID that CancelScheduledMessage and QueryMessageStatus later send to
            // refer to this message.
            if (!string.IsNullOrEmpty(clientMsgID))
                query += "&climsgid=" + System.Web.HttpUtility.UrlEncode(clientMsgID);

            if (options.Escalate)
                query += "&escalate=1";

            if (options.RequireSenderID)
                query += "&req_feat=16";

            query += "&concat=3";

            LogMe("http generated");

            return query;
        }

        /// <summary>
        /// Bulk variant: the numbers are joined with commas, and any number that fails to format,
        /// such as a null slot, is skipped. Unlike the single-number version, it adds no climsgid,
        /// escalate or sender-ID parameter.
        /// </summary>
        private string GenerateHttpRequestContent(string message, string[] phoneNumbers, int delayMinutes) {
            LogMe("Start generating http");

            string formattedNumber;
            string url_encoded_message = FormatMessage(message);
            string query = GetAuthenticationPart() + "&to=";

            foreach (string phoneNumber in phoneNumbers) {
                try {
                    formattedNumber = FormatPhoneNumberForSending(phoneNumber, options.TwoDigitDefaultPrefix);
                    query += formattedNumber + ",";
                } catch {
                }
            }

            // Drops the trailing comma after the last number.
            query = query.Remove(query.Length - 1);

            query += "&from=" + System.Web.HttpUtility.UrlEncode(options.Credentials["from"]) +
                "&text=" + url_encoded_message;

            if (delayMinutes != 0)
                query += "&deliv_time=" + delayMinutes.ToString();

            query += "&concat=3";

            LogMe("http generated");

            return query;
        }

        /// <summary>
        /// URL-encoded credential pairs, used both as a GET query string and as the start of every
        /// POST body.
        /// </summary>
        private string GetAuthenticationPart() {
            return @"api_id=" + System.Web.HttpUtility.UrlEncode(options.Credentials["api_id"]) +
                "&user=" + System.Web.HttpUtility.UrlEncode(options.Credentials["user"]) + "&password=" + System.Web.HttpUtility.UrlEncode(options.Credentials["password"]);
        }

        private void LogMe(string text) {
            if (LogMessageExternal != null)
                LogMessageExternal(text);
        }

        private string FormatMessage(string rawMessage) {
            // Replaces some accented vowels with the plain vowel plus an apostrophe, and the euro
            // sign with "E.". It then URL-encodes the text as ASCII, so any other non-ASCII
            // character becomes a question mark.
            string message = rawMessage.Replace("è", "e'").Replace("ò", "o'").Replace("ì", "i'").Replace("à", "a'").Replace("ù", "u'").Replace("€", "E.");
            message = System.Web.HttpUtility.UrlEncode(message, Encoding.ASCII);
            return message;
        }

        /// <summary>
        /// Strips a leading "00" or "+", or otherwise prepends defaultInternationalCode, and then
        /// keeps only the digits. "0039 333-123" and "+39 333-123" both give "39333123"; "333 123"
        /// with code "39" gives "39333123". A null rawPhoneNumber throws NullReferenceException.
        /// </summary>
        public static string FormatPhoneNumberForSending(string rawPhoneNumber, string defaultInternationalCode) {
            string builtPhoneNumber = "";

            if (rawPhoneNumber.StartsWith("00")) {
                builtPhoneNumber = rawPhoneNumber.Substring(2);
            } else {
                if (rawPhoneNumber.StartsWith("+")) {
                    builtPhoneNumber = rawPhoneNumber.Substring(1);
                } else {
                    builtPhoneNumber += defaultInternationalCode + rawPhoneNumber;
                }
            }

            string result = "";

            foreach (char c in builtPhoneNumber) {
                if (char.IsDigit(c))
                    result += c;
            }

            return result;
        }

        /// <summary>
        /// Copies the stream in 32 KB chunks until Read returns 0, then returns all the bytes; the
        /// caller still owns and disposes the stream.
        /// </summary>
        public static byte[] ReadStreamToTheEnd(Stream stream) {
            byte[] buffer = new byte[32768]; // i will try with 32k at a time
            using (MemoryStream memStream = new MemoryStream()) {
                while (true) {
                    int readCount = stream.Read(buffer, 0, buffer.Length);
                    if (readCount <= 0) // end
                        return memStream.ToArray();

                    memStream.Write(buffer, 0, readCount);
                }
            }
        }

        /// <summary>
        /// Writes the whole options object with BinaryFormatter, by default to ClickATell.dat in
        /// the per-user folder created by the constructor. Errors are shown in a message box, and
        /// the method returns false.
        /// </summary>
        public override bool SaveOptions(string optionalFileName) {
            if (optionalFileName == null)
                optionalFileName = Path.Combine(appDataDirectory, "ClickATell.dat");

            FileStream fs = null;
            try {
                fs = File.Create(optionalFileName);
                formatter.Serialize(fs, options);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Error saving sms options");
                return false;
            } finally {
                if (fs != null)
                    fs.Close();
            }
            return true;
        }

        /// <summary>
        /// Replaces options, credentials included, with the deserialized file contents. A missing
        /// or unreadable file returns false and keeps the current options.
        /// </summary>
        public override bool LoadOptions(string optionalFileName) {
            if (optionalFileName == null)
                optionalFileName = Path.Combine(appDataDirectory, "ClickATell.dat");

            FileStream fs = null;
            try {
                fs = File.OpenRead(optionalFileName);
                options = (Options)formatter.Deserialize(fs);
            } catch (Exception) {
                return false;
            } finally {
                if (fs != null)
                    fs.Close();
            }
            return true;
        }
    }

}
