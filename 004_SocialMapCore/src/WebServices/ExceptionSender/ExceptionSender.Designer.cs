namespace SocialMap.Core.WebServices.ExceptionSender {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy of the service that receives exception reports; the address is
    /// Settings.SocialMap_Core_WebServices_ExceptionSender.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MailSenderSoap", Namespace="http://vendor.example/webservices/")]
    public partial class MailSender : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback sendPersonalOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendAnonymOperationCompleted;
        
        /// <remarks/>
        public MailSender() {
            this.Url = global::SocialMap.Core.Properties.Settings.Default.SocialMap_Core_WebServices_ExceptionSender;
        }
        
        /// <remarks/>
        public event sendPersonalCompletedEventHandler sendPersonalCompleted;
        
        /// <remarks/>
        public event sendAnonymCompletedEventHandler sendAnonymCompleted;
        
        /// <summary>
        /// Sends a report tied to the user with the given hash; true if it was received.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/webservices/sendPersonal", RequestNamespace="http://vendor.example/webservices/", ResponseNamespace="http://vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool sendPersonal(string htmlContent, string userHash, string application) {
            object[] results = this.Invoke("sendPersonal", new object[] {
                        htmlContent,
                        userHash,
                        application});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void sendPersonalAsync(string htmlContent, string userHash, string application) {
            this.sendPersonalAsync(htmlContent, userHash, application, null);
        }
        
        /// <remarks/>
        public void sendPersonalAsync(string htmlContent, string userHash, string application, object userState) {
            if ((this.sendPersonalOperationCompleted == null)) {
                this.sendPersonalOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendPersonalOperationCompleted);
            }
            this.InvokeAsync("sendPersonal", new object[] {
                        htmlContent,
                        userHash,
                        application}, this.sendPersonalOperationCompleted, userState);
        }
        
        private void OnsendPersonalOperationCompleted(object arg) {
            if ((this.sendPersonalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendPersonalCompleted(this, new sendPersonalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a report without a user; true if it was received.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/webservices/sendAnonym", RequestNamespace="http://vendor.example/webservices/", ResponseNamespace="http://vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool sendAnonym(string htmlContent, string application) {
            object[] results = this.Invoke("sendAnonym", new object[] {
                        htmlContent,
                        application});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void sendAnonymAsync(string htmlContent, string application) {
            this.sendAnonymAsync(htmlContent, application, null);
        }
        
        /// <remarks/>
        public void sendAnonymAsync(string htmlContent, string application, object userState) {
            if ((this.sendAnonymOperationCompleted == null)) {
                this.sendAnonymOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendAnonymOperationCompleted);
            }
            this.InvokeAsync("sendAnonym", new object[] {
                        htmlContent,
                        application}, this.sendAnonymOperationCompleted, userState);
        }
        
        private void OnsendAnonymOperationCompleted(object arg) {
            if ((this.sendAnonymCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendAnonymCompleted(this, new sendAnonymCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void send1CompletedEventHandler(object sender, send1CompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class send1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal send1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void sendAnonymCompletedEventHandler(object sender, sendAnonymCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class sendAnonymCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal sendAnonymCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void sendCompletedEventHandler(object sender, sendCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class sendCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal sendCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void sendPersonalCompletedEventHandler(object sender, sendPersonalCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class sendPersonalCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal sendPersonalCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
