namespace SocialMap.Core.Properties {
    
    
    /// <summary>
    /// The application settings of SocialMap.Core: the addresses of the web services. They point
    /// at the stand-in servers on this machine (stubs/WebServices); an application configuration
    /// file may give others.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The licence server (SimpleService).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:48170/Registration")]
        public string WelleVan_Core_WebServices_Registration {
            get {
                return ((string)(this["WelleVan_Core_WebServices_Registration"]));
            }
        }
        
        /// <summary>
        /// The availability check of the update server.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:48170/AvailableCheck.asmx")]
        public string SocialMap_Core_WebServices_AvailableCheck {
            get {
                return ((string)(this["SocialMap_Core_WebServices_AvailableCheck"]));
            }
        }
        
        /// <summary>
        /// The update server.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:48170/Updates.asmx")]
        public string SocialMap_Core_WebServices_Updates {
            get {
                return ((string)(this["SocialMap_Core_WebServices_Updates"]));
            }
        }
        
        /// <summary>
        /// The receiver of exception reports.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:48170/MailSender.asmx")]
        public string SocialMap_Core_WebServices_ExceptionSender {
            get {
                return ((string)(this["SocialMap_Core_WebServices_ExceptionSender"]));
            }
        }
    }
}
