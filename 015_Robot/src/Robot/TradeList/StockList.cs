/*
 * SOAP client for the commodity list web service, with its endpoint taken from application
 * settings. Each public method is a blocking call through SoapHttpClientProtocol.Invoke, and it
 * returns the DataSet the server sends as its first result. getCommodityList also sends the
 * caller's hash of its list and reads a changed flag back. The completion-argument classes wrap a
 * raw result array for asynchronous completion, and their properties rethrow any stored error or
 * cancellation before reading it.
 */
namespace Robot.TradeList {
    using System.ComponentModel;
    using System.Data;
    using System.Web.Services.Protocols;
    
    
    /// <summary>
    /// Client of the TradeList StockList.asmx service: the commodity lists that RobotForm.DownloadDataSet
    /// and SetupAlarmCollectForm refresh (getCommodityList sends the SHA1 of the local list).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="StockListSoap", Namespace="http://jalnotec.com.tw/webservices/")]
    public class StockList : SoapHttpClientProtocol {
        
        /// <remarks/>
        public StockList() {
            // The address comes from the Robot_TradeList_StockList setting, so pointing at another
            // server needs no code change. Url can still be reassigned on an instance before its
            // first call.
            this.Url = global::Robot.Properties.Settings.Default.Robot_TradeList_StockList;
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://jalnotec.com.tw/webservices/getStockList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public DataSet getStockList() {
            // Invoke sends a request with no parameters and blocks until the reply arrives; SOAP
            // faults and transport failures surface as exceptions from this call.
            object[] results = this.Invoke("getStockList", new object[0]);
            // The return value is the first element of the response array.
            return ((DataSet)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://jalnotec.com.tw/webservices/getStockIndexList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public DataSet getStockIndexList() {
            object[] results = this.Invoke("getStockIndexList", new object[0]);
            return ((DataSet)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://jalnotec.com.tw/webservices/getTaiwanFutureList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public DataSet getTaiwanFutureList() {
            object[] results = this.Invoke("getTaiwanFutureList", new object[0]);
            return ((DataSet)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://jalnotec.com.tw/webservices/getWorldFutureList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public DataSet getWorldFutureList() {
            object[] results = this.Invoke("getWorldFutureList", new object[0]);
            return ((DataSet)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("http://jalnotec.com.tw/webservices/getCommodityList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public DataSet getCommodityList(Market mkt, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] hash, bool reGenerate, ref bool hashChanged) {
            // Arguments go in declared order. The hash bytes are serialized as base64 per the
            // XmlElement attribute, and the ref flag travels to the server with its current value.
            object[] results = this.Invoke("getCommodityList", new object[] {
                        mkt,
                        hash,
                        reGenerate,
                        hashChanged});
            // The returned part of the ref parameter arrives as the second element and is written
            // to the caller's variable before the DataSet is returned.
            hashChanged = ((bool)(results[1]));
            return ((DataSet)(results[0]));
        }
    }
    
    /// <remarks/>
    public class getTaiwanFutureListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal getTaiwanFutureListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public DataSet Result {
            // RaiseExceptionIfNecessary throws InvalidOperationException when the call was
            // cancelled, or a TargetInvocationException wrapping the stored error. Result
            // therefore yields data only for a call that completed successfully.
            get { this.RaiseExceptionIfNecessary(); return ((DataSet)(this.results[0])); }
        }
    }
    
    /// <remarks/>
    public class getStockIndexListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal getStockIndexListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public DataSet Result {
            // Same guard as the other completion classes: an error or cancellation surfaces here
            // before element 0 is cast.
            get { this.RaiseExceptionIfNecessary(); return ((DataSet)(this.results[0])); }
        }
    }
    
    /// <remarks/>
    public class getStockListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal getStockListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public DataSet Result {
            // Element 0 is read only after the same error and cancellation check.
            get { this.RaiseExceptionIfNecessary(); return ((DataSet)(this.results[0])); }
        }
    }
    
    /// <remarks/>
    public class getWorldFutureListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal getWorldFutureListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public DataSet Result {
            // Same guarded read of element 0 as the other completion classes.
            get { this.RaiseExceptionIfNecessary(); return ((DataSet)(this.results[0])); }
        }
    }
    
    /// <remarks/>
    public class getCommodityListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal getCommodityListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public DataSet Result {
            // Element 0 is the list and element 1 the changed flag, the same order
            // getCommodityList reads them in.
            get { this.RaiseExceptionIfNecessary(); return ((DataSet)(this.results[0])); }
        }
        public bool hashChanged {
            // hashChanged goes through the same guard as Result, so it throws in the same way
            // after a failed or cancelled call.
            get { this.RaiseExceptionIfNecessary(); return ((bool)(this.results[1])); }
        }
    }
    
    /// <remarks/>
    public class HelloCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal HelloCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            // Unlike the other completion classes, this one carries a string as its single result.
            get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); }
        }
    }
}
