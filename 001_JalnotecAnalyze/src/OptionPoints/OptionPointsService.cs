namespace Jalnotec.Analyze.OptionPoints {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="OptionPointsSoap", Namespace="http://tempuri.org/")]
    public partial class OptionPointsService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetOptionStockHistoricalVolatilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTaiwanFutureHistoricalVolatilityOperationCompleted;
        
        public OptionPointsService() {
            this.Url = global::Jalnotec.Analyze.Properties.Settings.Default.Analyze_OptionPoints_OptionPointsService;
        }
        
        public event GetOptionStockHistoricalVolatilityCompletedEventHandler GetOptionStockHistoricalVolatilityCompleted;
        
        public event GetTaiwanFutureHistoricalVolatilityCompletedEventHandler GetTaiwanFutureHistoricalVolatilityCompleted;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetOptionStockHistoricalVolatilityCompletedEventHandler(object sender, GetOptionStockHistoricalVolatilityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetOptionStockHistoricalVolatilityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetOptionStockHistoricalVolatilityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public double Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((double)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetTaiwanFutureHistoricalVolatilityCompletedEventHandler(object sender, GetTaiwanFutureHistoricalVolatilityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetTaiwanFutureHistoricalVolatilityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetTaiwanFutureHistoricalVolatilityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public double Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((double)(this.results[0]));
            }
        }
    }
}
