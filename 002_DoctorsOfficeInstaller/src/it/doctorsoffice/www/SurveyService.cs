namespace DoctorsOfficeInstaller.it.doctorsoffice.www {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SurveyServiceSoap", Namespace="http://www.installer-feedback.example/")]
    public class SurveyService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback HowWeFoundYouSurveyOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendInstallationLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendAnythingOperationCompleted;
        
        private System.Threading.SendOrPostCallback WhyDoYouUninstallOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogWebServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendInstallationLogv2OperationCompleted;
        
        private System.Threading.SendOrPostCallback SendAnythingv2OperationCompleted;
        
        private System.Threading.SendOrPostCallback LogWebServicev2OperationCompleted;
        
        private System.Threading.SendOrPostCallback SendAnythingViaMailOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGeneralStuffOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public SurveyService() {
            this.Url = global::DoctorsOfficeInstaller.Properties.Settings.Default.DoctorsOfficeInstaller_it_doctorsoffice_www_SurveyService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        /// <remarks/>
        public event HowWeFoundYouSurveyCompletedEventHandler HowWeFoundYouSurveyCompleted;
        
        /// <remarks/>
        public event SendInstallationLogCompletedEventHandler SendInstallationLogCompleted;
        
        /// <remarks/>
        public event SendAnythingCompletedEventHandler SendAnythingCompleted;
        
        /// <remarks/>
        public event WhyDoYouUninstallCompletedEventHandler WhyDoYouUninstallCompleted;
        
        /// <remarks/>
        public event LogWebServiceCompletedEventHandler LogWebServiceCompleted;
        
        /// <remarks/>
        public event SendInstallationLogv2CompletedEventHandler SendInstallationLogv2Completed;
        
        /// <remarks/>
        public event SendAnythingv2CompletedEventHandler SendAnythingv2Completed;
        
        /// <remarks/>
        public event LogWebServicev2CompletedEventHandler LogWebServicev2Completed;
        
        /// <remarks/>
        public event SendAnythingViaMailCompletedEventHandler SendAnythingViaMailCompleted;
        
        /// <remarks/>
        public event UpdateGeneralStuffCompletedEventHandler UpdateGeneralStuffCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/HowWeFoundYouSurvey", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void HowWeFoundYouSurvey(string how, string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version) {
            this.Invoke("HowWeFoundYouSurvey", new object[] {
                        how,
                        comment,
                        who,
                        when,
                        hardwareFingerprint,
                        userCount,
                        isServer,
                        version});
        }
        
        /// <remarks/>
        public void HowWeFoundYouSurveyAsync(string how, string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version) {
            this.HowWeFoundYouSurveyAsync(how, comment, who, when, hardwareFingerprint, userCount, isServer, version, null);
        }
        
        /// <remarks/>
        public void HowWeFoundYouSurveyAsync(string how, string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version, object userState) {
            if ((this.HowWeFoundYouSurveyOperationCompleted == null)) {
                this.HowWeFoundYouSurveyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHowWeFoundYouSurveyOperationCompleted);
            }
            this.InvokeAsync("HowWeFoundYouSurvey", new object[] {
                        how,
                        comment,
                        who,
                        when,
                        hardwareFingerprint,
                        userCount,
                        isServer,
                        version}, this.HowWeFoundYouSurveyOperationCompleted, userState);
        }
        
        private void OnHowWeFoundYouSurveyOperationCompleted(object arg) {
            if ((this.HowWeFoundYouSurveyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.HowWeFoundYouSurveyCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/SendInstallationLog", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendInstallationLog(string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version, string log) {
            this.Invoke("SendInstallationLog", new object[] {
                        comment,
                        who,
                        when,
                        hardwareFingerprint,
                        userCount,
                        isServer,
                        version,
                        log});
        }
        
        /// <remarks/>
        public void SendInstallationLogAsync(string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version, string log) {
            this.SendInstallationLogAsync(comment, who, when, hardwareFingerprint, userCount, isServer, version, log, null);
        }
        
        /// <remarks/>
        public void SendInstallationLogAsync(string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version, string log, object userState) {
            if ((this.SendInstallationLogOperationCompleted == null)) {
                this.SendInstallationLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendInstallationLogOperationCompleted);
            }
            this.InvokeAsync("SendInstallationLog", new object[] {
                        comment,
                        who,
                        when,
                        hardwareFingerprint,
                        userCount,
                        isServer,
                        version,
                        log}, this.SendInstallationLogOperationCompleted, userState);
        }
        
        private void OnSendInstallationLogOperationCompleted(object arg) {
            if ((this.SendInstallationLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendInstallationLogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/SendAnything", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendAnything(string subject, string text) {
            object[] results = this.Invoke("SendAnything", new object[] {
                        subject,
                        text});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendAnythingAsync(string subject, string text) {
            this.SendAnythingAsync(subject, text, null);
        }
        
        /// <remarks/>
        public void SendAnythingAsync(string subject, string text, object userState) {
            if ((this.SendAnythingOperationCompleted == null)) {
                this.SendAnythingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendAnythingOperationCompleted);
            }
            this.InvokeAsync("SendAnything", new object[] {
                        subject,
                        text}, this.SendAnythingOperationCompleted, userState);
        }
        
        private void OnSendAnythingOperationCompleted(object arg) {
            if ((this.SendAnythingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendAnythingCompleted(this, new SendAnythingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/WhyDoYouUninstall", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WhyDoYouUninstall(string why, string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version) {
            this.Invoke("WhyDoYouUninstall", new object[] {
                        why,
                        comment,
                        who,
                        when,
                        hardwareFingerprint,
                        userCount,
                        isServer,
                        version});
        }
        
        /// <remarks/>
        public void WhyDoYouUninstallAsync(string why, string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version) {
            this.WhyDoYouUninstallAsync(why, comment, who, when, hardwareFingerprint, userCount, isServer, version, null);
        }
        
        /// <remarks/>
        public void WhyDoYouUninstallAsync(string why, string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version, object userState) {
            if ((this.WhyDoYouUninstallOperationCompleted == null)) {
                this.WhyDoYouUninstallOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWhyDoYouUninstallOperationCompleted);
            }
            this.InvokeAsync("WhyDoYouUninstall", new object[] {
                        why,
                        comment,
                        who,
                        when,
                        hardwareFingerprint,
                        userCount,
                        isServer,
                        version}, this.WhyDoYouUninstallOperationCompleted, userState);
        }
        
        private void OnWhyDoYouUninstallOperationCompleted(object arg) {
            if ((this.WhyDoYouUninstallCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WhyDoYouUninstallCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/LogWebService", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LogWebService(string subject, string shortMessage, string longMessage, string extraData, string who, string licenseDate, bool isServer, int users, string activationKey, string version) {
            object[] results = this.Invoke("LogWebService", new object[] {
                        subject,
                        shortMessage,
                        longMessage,
                        extraData,
                        who,
                        licenseDate,
                        isServer,
                        users,
                        activationKey,
                        version});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void LogWebServiceAsync(string subject, string shortMessage, string longMessage, string extraData, string who, string licenseDate, bool isServer, int users, string activationKey, string version) {
            this.LogWebServiceAsync(subject, shortMessage, longMessage, extraData, who, licenseDate, isServer, users, activationKey, version, null);
        }
        
        /// <remarks/>
        public void LogWebServiceAsync(string subject, string shortMessage, string longMessage, string extraData, string who, string licenseDate, bool isServer, int users, string activationKey, string version, object userState) {
            if ((this.LogWebServiceOperationCompleted == null)) {
                this.LogWebServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogWebServiceOperationCompleted);
            }
            this.InvokeAsync("LogWebService", new object[] {
                        subject,
                        shortMessage,
                        longMessage,
                        extraData,
                        who,
                        licenseDate,
                        isServer,
                        users,
                        activationKey,
                        version}, this.LogWebServiceOperationCompleted, userState);
        }
        
        private void OnLogWebServiceOperationCompleted(object arg) {
            if ((this.LogWebServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogWebServiceCompleted(this, new LogWebServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/SendInstallationLogv2", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendInstallationLogv2(string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version, string log, System.DateTime computerDate, string pw) {
            this.Invoke("SendInstallationLogv2", new object[] {
                        comment,
                        who,
                        when,
                        hardwareFingerprint,
                        userCount,
                        isServer,
                        version,
                        log,
                        computerDate,
                        pw});
        }
        
        /// <remarks/>
        public void SendInstallationLogv2Async(string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version, string log, System.DateTime computerDate, string pw) {
            this.SendInstallationLogv2Async(comment, who, when, hardwareFingerprint, userCount, isServer, version, log, computerDate, pw, null);
        }
        
        /// <remarks/>
        public void SendInstallationLogv2Async(string comment, string who, string when, string hardwareFingerprint, int userCount, bool isServer, string version, string log, System.DateTime computerDate, string pw, object userState) {
            if ((this.SendInstallationLogv2OperationCompleted == null)) {
                this.SendInstallationLogv2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendInstallationLogv2OperationCompleted);
            }
            this.InvokeAsync("SendInstallationLogv2", new object[] {
                        comment,
                        who,
                        when,
                        hardwareFingerprint,
                        userCount,
                        isServer,
                        version,
                        log,
                        computerDate,
                        pw}, this.SendInstallationLogv2OperationCompleted, userState);
        }
        
        private void OnSendInstallationLogv2OperationCompleted(object arg) {
            if ((this.SendInstallationLogv2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendInstallationLogv2Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/SendAnythingv2", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendAnythingv2(string subject, string text, System.DateTime computerDate, string pw) {
            object[] results = this.Invoke("SendAnythingv2", new object[] {
                        subject,
                        text,
                        computerDate,
                        pw});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendAnythingv2Async(string subject, string text, System.DateTime computerDate, string pw) {
            this.SendAnythingv2Async(subject, text, computerDate, pw, null);
        }
        
        /// <remarks/>
        public void SendAnythingv2Async(string subject, string text, System.DateTime computerDate, string pw, object userState) {
            if ((this.SendAnythingv2OperationCompleted == null)) {
                this.SendAnythingv2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendAnythingv2OperationCompleted);
            }
            this.InvokeAsync("SendAnythingv2", new object[] {
                        subject,
                        text,
                        computerDate,
                        pw}, this.SendAnythingv2OperationCompleted, userState);
        }
        
        private void OnSendAnythingv2OperationCompleted(object arg) {
            if ((this.SendAnythingv2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendAnythingv2Completed(this, new SendAnythingv2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/LogWebServicev2", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LogWebServicev2(string subject, string shortMessage, string longMessage, string extraData, string who, string licenseDate, bool isServer, int users, string activationKey, string version, System.DateTime computerDate, string pw) {
            object[] results = this.Invoke("LogWebServicev2", new object[] {
                        subject,
                        shortMessage,
                        longMessage,
                        extraData,
                        who,
                        licenseDate,
                        isServer,
                        users,
                        activationKey,
                        version,
                        computerDate,
                        pw});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void LogWebServicev2Async(string subject, string shortMessage, string longMessage, string extraData, string who, string licenseDate, bool isServer, int users, string activationKey, string version, System.DateTime computerDate, string pw) {
            this.LogWebServicev2Async(subject, shortMessage, longMessage, extraData, who, licenseDate, isServer, users, activationKey, version, computerDate, pw, null);
        }
        
        /// <remarks/>
        public void LogWebServicev2Async(string subject, string shortMessage, string longMessage, string extraData, string who, string licenseDate, bool isServer, int users, string activationKey, string version, System.DateTime computerDate, string pw, object userState) {
            if ((this.LogWebServicev2OperationCompleted == null)) {
                this.LogWebServicev2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogWebServicev2OperationCompleted);
            }
            this.InvokeAsync("LogWebServicev2", new object[] {
                        subject,
                        shortMessage,
                        longMessage,
                        extraData,
                        who,
                        licenseDate,
                        isServer,
                        users,
                        activationKey,
                        version,
                        computerDate,
                        pw}, this.LogWebServicev2OperationCompleted, userState);
        }
        
        private void OnLogWebServicev2OperationCompleted(object arg) {
            if ((this.LogWebServicev2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogWebServicev2Completed(this, new LogWebServicev2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/SendAnythingViaMail", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendAnythingViaMail(string subject, string text, string customPW) {
            object[] results = this.Invoke("SendAnythingViaMail", new object[] {
                        subject,
                        text,
                        customPW});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendAnythingViaMailAsync(string subject, string text, string customPW) {
            this.SendAnythingViaMailAsync(subject, text, customPW, null);
        }
        
        /// <remarks/>
        public void SendAnythingViaMailAsync(string subject, string text, string customPW, object userState) {
            if ((this.SendAnythingViaMailOperationCompleted == null)) {
                this.SendAnythingViaMailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendAnythingViaMailOperationCompleted);
            }
            this.InvokeAsync("SendAnythingViaMail", new object[] {
                        subject,
                        text,
                        customPW}, this.SendAnythingViaMailOperationCompleted, userState);
        }
        
        private void OnSendAnythingViaMailOperationCompleted(object arg) {
            if ((this.SendAnythingViaMailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendAnythingViaMailCompleted(this, new SendAnythingViaMailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.installer-feedback.example/UpdateGeneralStuff", RequestNamespace="http://www.installer-feedback.example/", ResponseNamespace="http://www.installer-feedback.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateGeneralStuff(string field, string valueString, int valueInt, string pw) {
            this.Invoke("UpdateGeneralStuff", new object[] {
                        field,
                        valueString,
                        valueInt,
                        pw});
        }
        
        /// <remarks/>
        public void UpdateGeneralStuffAsync(string field, string valueString, int valueInt, string pw) {
            this.UpdateGeneralStuffAsync(field, valueString, valueInt, pw, null);
        }
        
        /// <remarks/>
        public void UpdateGeneralStuffAsync(string field, string valueString, int valueInt, string pw, object userState) {
            if ((this.UpdateGeneralStuffOperationCompleted == null)) {
                this.UpdateGeneralStuffOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateGeneralStuffOperationCompleted);
            }
            this.InvokeAsync("UpdateGeneralStuff", new object[] {
                        field,
                        valueString,
                        valueInt,
                        pw}, this.UpdateGeneralStuffOperationCompleted, userState);
        }
        
        private void OnUpdateGeneralStuffOperationCompleted(object arg) {
            if ((this.UpdateGeneralStuffCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateGeneralStuffCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
