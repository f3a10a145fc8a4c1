/*
 * Holds one shared settings instance for the program. Its two read-only, application-scoped
 * properties give the web service addresses used by the update client and the commodity-list
 * client.
 */
namespace Leader.Properties {
    
    
    /// <summary>
    /// The web service addresses of Leader; Leader.exe.config (applicationSettings) may override the defaults.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the new instance so that access to it from several threads is
        /// synchronized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:17480/RobotUpdate/RobotUpdate.asmx")]
        public string Leader_RobotUpdate_RobotUpdate {
            get {
                // The indexer key is the property name; renaming one without the other breaks the
                // lookup.
                return ((string)(this["Leader_RobotUpdate_RobotUpdate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:17480/TradeList3/StockList.asmx")]
        public string Leader_TradeList_StockList {
            get {
                return ((string)(this["Leader_TradeList_StockList"]));
            }
        }
    }
}
