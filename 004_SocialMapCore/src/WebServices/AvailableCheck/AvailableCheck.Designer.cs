namespace SocialMap.Core.WebServices.AvailableCheck {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy of the service that tells whether the update server can be reached; the address is
    /// Settings.SocialMap_Core_WebServices_AvailableCheck.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AvailableCheckSoap", Namespace="http://vendor.example/webservices/")]
    public partial class AvailableCheck : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback isAvailableOperationCompleted;
        
        /// <remarks/>
        public AvailableCheck() {
            this.Url = global::SocialMap.Core.Properties.Settings.Default.SocialMap_Core_WebServices_AvailableCheck;
        }
        
        /// <remarks/>
        public event isAvailableCompletedEventHandler isAvailableCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/webservices/isAvailable", RequestNamespace="http://vendor.example/webservices/", ResponseNamespace="http://vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool isAvailable() {
            object[] results = this.Invoke("isAvailable", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void isAvailableAsync() {
            this.isAvailableAsync(null);
        }
        
        /// <remarks/>
        public void isAvailableAsync(object userState) {
            if ((this.isAvailableOperationCompleted == null)) {
                this.isAvailableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnisAvailableOperationCompleted);
            }
            this.InvokeAsync("isAvailable", new object[0], this.isAvailableOperationCompleted, userState);
        }
        
        private void OnisAvailableOperationCompleted(object arg) {
            if ((this.isAvailableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isAvailableCompleted(this, new isAvailableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void isAvailableCompletedEventHandler(object sender, isAvailableCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class isAvailableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal isAvailableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
