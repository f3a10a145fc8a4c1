/*
 * Calls four parameterless SOAP web methods synchronously, each returning the service's reply as a
 * DataSet. The constructor points Url at the configured address. Every method passes its web
 * method name to Invoke, which sends the request and blocks until the reply arrives, and the
 * return value is the first element of the results array. A transport error or a SOAP fault
 * surfaces as an exception thrown from Invoke to the caller.
 */
namespace Leader.TradeList {
    using System.Data;
    
    
    /// <summary>
    /// Client of the TradeList StockList.asmx service (the commodity lists), used by frmLogo.DownloadStockList.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="StockListSoap", Namespace="http://jalnotec.com.tw/webservices/")]
    public class StockList : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public StockList() {
            // The address is read once, when the client is built; Url can still be changed on the
            // instance before a call.
            this.Url = global::Leader.Properties.Settings.Default.Leader_TradeList_StockList;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getStockList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getStockList() {
            // The empty argument array matches the method's lack of parameters, and the name
            // passed must equal the web method's name in the service.
            object[] results = this.Invoke("getStockList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getStockIndexList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getStockIndexList() {
            object[] results = this.Invoke("getStockIndexList", new object[0]);
            // A null reply element passes through the cast, so the method returns null.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getTaiwanFutureList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getTaiwanFutureList() {
            // Like the other calls, this blocks the calling thread until the reply arrives or the
            // client's Timeout elapses.
            object[] results = this.Invoke("getTaiwanFutureList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getWorldFutureList", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getWorldFutureList() {
            object[] results = this.Invoke("getWorldFutureList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
