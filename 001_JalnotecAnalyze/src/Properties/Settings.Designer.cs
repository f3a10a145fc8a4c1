namespace Jalnotec.Analyze.Properties {
    
    
    /// <summary>
    /// Addresses of the Analyze web services, read from the applicationSettings section
    /// "Jalnotec.Analyze.Properties.Settings" of the program's config.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0" +
        ".0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1/TradeList/FutureDetail.asmx")]
        public string Analyze_FutureDetail_FutureDetailService {
            get {
                return ((string)(this["Analyze_FutureDetail_FutureDetailService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1/TradeList/HistoryPrice.asmx")]
        public string Analyze_HistoryPrice_HistoryPriceService {
            get {
                return ((string)(this["Analyze_HistoryPrice_HistoryPriceService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1/TradeList/OptionPoints.asmx")]
        public string Analyze_OptionPoints_OptionPointsService {
            get {
                return ((string)(this["Analyze_OptionPoints_OptionPointsService"]));
            }
        }
    }
}
