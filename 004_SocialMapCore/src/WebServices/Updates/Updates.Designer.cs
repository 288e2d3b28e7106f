namespace SocialMap.Core.WebServices.Updates {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy of the update service; the address is Settings.SocialMap_Core_WebServices_Updates.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpdatesSoap", Namespace="http://vendor.example/webservices/")]
    public partial class Updates : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getUpdateForOperationCompleted;
        
        /// <remarks/>
        public Updates() {
            this.Url = global::SocialMap.Core.Properties.Settings.Default.SocialMap_Core_WebServices_Updates;
        }
        
        /// <remarks/>
        public event getUpdateForCompletedEventHandler getUpdateForCompleted;
        
        /// <summary>
        /// The newest update the server offers for the application, null if it offers none.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/webservices/getUpdateFor", RequestNamespace="http://vendor.example/webservices/", ResponseNamespace="http://vendor.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Update getUpdateFor(string application, string version, string versionName, string releaseName) {
            object[] results = this.Invoke("getUpdateFor", new object[] {
                        application,
                        version,
                        versionName,
                        releaseName});
            return ((Update)(results[0]));
        }
        
        /// <remarks/>
        public void getUpdateForAsync(string application, string version, string versionName, string releaseName) {
            this.getUpdateForAsync(application, version, versionName, releaseName, null);
        }
        
        /// <remarks/>
        public void getUpdateForAsync(string application, string version, string versionName, string releaseName, object userState) {
            if ((this.getUpdateForOperationCompleted == null)) {
                this.getUpdateForOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUpdateForOperationCompleted);
            }
            this.InvokeAsync("getUpdateFor", new object[] {
                        application,
                        version,
                        versionName,
                        releaseName}, this.getUpdateForOperationCompleted, userState);
        }
        
        private void OngetUpdateForOperationCompleted(object arg) {
            if ((this.getUpdateForCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUpdateForCompleted(this, new getUpdateForCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    /// <summary>
    /// An update the server offers: its version and where it is downloaded from.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/webservices/")]
    public partial class Update {
        
        private string versionField;
        
        private string urlField;
        
        /// <remarks/>
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getUpdateForCompletedEventHandler(object sender, getUpdateForCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getUpdateForCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getUpdateForCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public Update Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Update)(this.results[0]));
            }
        }
    }
}
