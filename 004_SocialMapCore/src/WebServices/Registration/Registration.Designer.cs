namespace SocialMap.Core.WebServices.Registration {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void licenseReceivedCompletedEventHandler(object sender, licenseReceivedCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void requestLicenseCompletedEventHandler(object sender, requestLicenseCompletedEventArgs e);
}
