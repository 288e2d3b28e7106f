#pragma warning disable 1591

namespace SocialMap.Core.WebServices.Registration {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SimpleServiceBinding", Namespace="http://licensing.example/SimpleService")]
    public class SimpleService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback requestLicenseOperationCompleted;
        
        private System.Threading.SendOrPostCallback licenseReceivedOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
            
        public SimpleService() {
            this.Url = global::SocialMap.Core.Properties.Settings.Default.WelleVan_Core_WebServices_Registration;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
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
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event requestLicenseCompletedEventHandler requestLicenseCompleted;
        
        public event licenseReceivedCompletedEventHandler licenseReceivedCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://licensing.example/soapserver.php5/requestLicense", RequestNamespace="http://licensing.example/services", ResponseNamespace="http://licensing.example/services")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string requestLicense(string value) {
            object[] results = this.Invoke("requestLicense", new object[] {
                        value});
            return ((string)(results[0]));
        }
        
        public void requestLicenseAsync(string value) {
            this.requestLicenseAsync(value, null);
        }
        
        public void requestLicenseAsync(string value, object userState) {
            if ((this.requestLicenseOperationCompleted == null)) {
                this.requestLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrequestLicenseOperationCompleted);
            }
            this.InvokeAsync("requestLicense", new object[] {
                        value}, this.requestLicenseOperationCompleted, userState);
        }
        
        private void OnrequestLicenseOperationCompleted(object arg) {
            if ((this.requestLicenseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.requestLicenseCompleted(this, new requestLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://licensing.example/soapserver.php5/licenseReceived", RequestNamespace="http://licensing.example/services", ResponseNamespace="http://licensing.example/services")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string licenseReceived(string name) {
            object[] results = this.Invoke("licenseReceived", new object[] {
                        name});
            return ((string)(results[0]));
        }
        
        public void licenseReceivedAsync(string name) {
            this.licenseReceivedAsync(name, null);
        }
        
        public void licenseReceivedAsync(string name, object userState) {
            if ((this.licenseReceivedOperationCompleted == null)) {
                this.licenseReceivedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlicenseReceivedOperationCompleted);
            }
            this.InvokeAsync("licenseReceived", new object[] {
                        name}, this.licenseReceivedOperationCompleted, userState);
        }
        
        private void OnlicenseReceivedOperationCompleted(object arg) {
            if ((this.licenseReceivedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.licenseReceivedCompleted(this, new licenseReceivedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class requestLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal requestLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class licenseReceivedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal licenseReceivedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
