namespace Jalnotec.Analyze.HistoryPrice
{
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="HistoryPriceSoap", Namespace="http://jalnotec.com.tw/webservices/")]
    public class HistoryPrice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getTaiwanStockWeightedAverageListOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStockWeightedAverageListOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFutureAverageListOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public HistoryPrice() {
            this.Url = global::Jalnotec.Analyze.Properties.Settings.Default.Analyze_HistoryPrice_HistoryPriceService;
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
        
        public event getTaiwanStockWeightedAverageListCompletedEventHandler getTaiwanStockWeightedAverageListCompleted;
        
        public event getStockWeightedAverageListCompletedEventHandler getStockWeightedAverageListCompleted;
        
        public event getFutureAverageListCompletedEventHandler getFutureAverageListCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getTaiwanStockWeightedAverageList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getTaiwanStockWeightedAverageList() {
            object[] results = this.Invoke("getTaiwanStockWeightedAverageList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BegingetTaiwanStockWeightedAverageList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTaiwanStockWeightedAverageList", new object[0], callback, asyncState);
        }
        
        public System.Data.DataSet EndgetTaiwanStockWeightedAverageList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void getTaiwanStockWeightedAverageListAsync() {
            this.getTaiwanStockWeightedAverageListAsync(null);
        }
        
        public void getTaiwanStockWeightedAverageListAsync(object userState) {
            if ((this.getTaiwanStockWeightedAverageListOperationCompleted == null)) {
                this.getTaiwanStockWeightedAverageListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTaiwanStockWeightedAverageListOperationCompleted);
            }
            this.InvokeAsync("getTaiwanStockWeightedAverageList", new object[0], this.getTaiwanStockWeightedAverageListOperationCompleted, userState);
        }
        
        private void OngetTaiwanStockWeightedAverageListOperationCompleted(object arg) {
            if ((this.getTaiwanStockWeightedAverageListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTaiwanStockWeightedAverageListCompleted(this, new getTaiwanStockWeightedAverageListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getStockWeightedAverageList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getStockWeightedAverageList(string code) {
            object[] results = this.Invoke("getStockWeightedAverageList", new object[] {
                        code});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BegingetStockWeightedAverageList(string code, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getStockWeightedAverageList", new object[] {
                        code}, callback, asyncState);
        }
        
        public System.Data.DataSet EndgetStockWeightedAverageList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void getStockWeightedAverageListAsync(string code) {
            this.getStockWeightedAverageListAsync(code, null);
        }
        
        public void getStockWeightedAverageListAsync(string code, object userState) {
            if ((this.getStockWeightedAverageListOperationCompleted == null)) {
                this.getStockWeightedAverageListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStockWeightedAverageListOperationCompleted);
            }
            this.InvokeAsync("getStockWeightedAverageList", new object[] {
                        code}, this.getStockWeightedAverageListOperationCompleted, userState);
        }
        
        private void OngetStockWeightedAverageListOperationCompleted(object arg) {
            if ((this.getStockWeightedAverageListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStockWeightedAverageListCompleted(this, new getStockWeightedAverageListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getFutureAverageList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getFutureAverageList(string sFutureKey) {
            object[] results = this.Invoke("getFutureAverageList", new object[] {
                        sFutureKey});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BegingetFutureAverageList(string sFutureKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFutureAverageList", new object[] {
                        sFutureKey}, callback, asyncState);
        }
        
        public System.Data.DataSet EndgetFutureAverageList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void getFutureAverageListAsync(string sFutureKey) {
            this.getFutureAverageListAsync(sFutureKey, null);
        }
        
        public void getFutureAverageListAsync(string sFutureKey, object userState) {
            if ((this.getFutureAverageListOperationCompleted == null)) {
                this.getFutureAverageListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFutureAverageListOperationCompleted);
            }
            this.InvokeAsync("getFutureAverageList", new object[] {
                        sFutureKey}, this.getFutureAverageListOperationCompleted, userState);
        }
        
        private void OngetFutureAverageListOperationCompleted(object arg) {
            if ((this.getFutureAverageListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFutureAverageListCompleted(this, new getFutureAverageListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
