namespace Jalnotec.Analyze.OptionPoints
{
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="OptionPointsSoap", Namespace="http://jalnotec.com.tw/webservices/")]
    public class OptionPoints : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private System.Threading.SendOrPostCallback GetTaiwanFutureHistoricalVolatilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOptionStockHistoricalVolatilityOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public OptionPoints() {
            this.Url = global::Jalnotec.Analyze.Properties.Settings.Default.Analyze_OptionPoints_OptionPointsService;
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
        
        public event GetTaiwanFutureHistoricalVolatilityCompletedEventHandler GetTaiwanFutureHistoricalVolatilityCompleted;
        
        public event GetOptionStockHistoricalVolatilityCompletedEventHandler GetOptionStockHistoricalVolatilityCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/GetTaiwanFutureHistoricalVolatility", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public double GetTaiwanFutureHistoricalVolatility() {
            object[] results = this.Invoke("GetTaiwanFutureHistoricalVolatility", new object[0]);
            return ((double)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTaiwanFutureHistoricalVolatility(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTaiwanFutureHistoricalVolatility", new object[0], callback, asyncState);
        }
        
        public double EndGetTaiwanFutureHistoricalVolatility(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((double)(results[0]));
        }
        
        public void GetTaiwanFutureHistoricalVolatilityAsync() {
            this.GetTaiwanFutureHistoricalVolatilityAsync(null);
        }
        
        public void GetTaiwanFutureHistoricalVolatilityAsync(object userState) {
            if ((this.GetTaiwanFutureHistoricalVolatilityOperationCompleted == null)) {
                this.GetTaiwanFutureHistoricalVolatilityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTaiwanFutureHistoricalVolatilityOperationCompleted);
            }
            this.InvokeAsync("GetTaiwanFutureHistoricalVolatility", new object[0], this.GetTaiwanFutureHistoricalVolatilityOperationCompleted, userState);
        }
        
        private void OnGetTaiwanFutureHistoricalVolatilityOperationCompleted(object arg) {
            if ((this.GetTaiwanFutureHistoricalVolatilityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTaiwanFutureHistoricalVolatilityCompleted(this, new GetTaiwanFutureHistoricalVolatilityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/GetOptionStockHistoricalVolatility", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public double GetOptionStockHistoricalVolatility(string code) {
            object[] results = this.Invoke("GetOptionStockHistoricalVolatility", new object[] {
                        code});
            return ((double)(results[0]));
        }
        
        public System.IAsyncResult BeginGetOptionStockHistoricalVolatility(string code, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetOptionStockHistoricalVolatility", new object[] {
                        code}, callback, asyncState);
        }
        
        public double EndGetOptionStockHistoricalVolatility(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((double)(results[0]));
        }
        
        public void GetOptionStockHistoricalVolatilityAsync(string code) {
            this.GetOptionStockHistoricalVolatilityAsync(code, null);
        }
        
        public void GetOptionStockHistoricalVolatilityAsync(string code, object userState) {
            if ((this.GetOptionStockHistoricalVolatilityOperationCompleted == null)) {
                this.GetOptionStockHistoricalVolatilityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOptionStockHistoricalVolatilityOperationCompleted);
            }
            this.InvokeAsync("GetOptionStockHistoricalVolatility", new object[] {
                        code}, this.GetOptionStockHistoricalVolatilityOperationCompleted, userState);
        }
        
        private void OnGetOptionStockHistoricalVolatilityOperationCompleted(object arg) {
            if ((this.GetOptionStockHistoricalVolatilityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOptionStockHistoricalVolatilityCompleted(this, new GetOptionStockHistoricalVolatilityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
}
