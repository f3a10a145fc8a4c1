namespace Jalnotec.Analyze.FutureDetail
{
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Data;
    
    
    /// <summary>
    /// Client of FutureDetail.asmx (open interest of options), in the form of the HistoryPrice
    /// proxy. The address comes from the Analyze_FutureDetail_FutureDetailService setting;
    /// callers may set Url.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="FutureDetailSoap", Namespace="http://jalnotec.com.tw/webservices/")]
    public class FutureDetail : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public FutureDetail() {
            this.Url = global::Jalnotec.Analyze.Properties.Settings.Default.Analyze_FutureDetail_FutureDetailService;
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getOpenInterest", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getOpenInterest(string commodityID, int year, int month) {
            object[] results = this.Invoke("getOpenInterest", new object[] {
                        commodityID,
                        year,
                        month});
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getFutureOpenInterestYesterday", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getFutureOpenInterestYesterday(string commodityID, int year, int month) {
            object[] results = this.Invoke("getFutureOpenInterestYesterday", new object[] {
                        commodityID,
                        year,
                        month});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BegingetFutureOpenInterestYesterday(string commodityID, int year, int month, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFutureOpenInterestYesterday", new object[] {
                        commodityID,
                        year,
                        month}, callback, asyncState);
        }
        
        public System.Data.DataSet EndgetFutureOpenInterestYesterday(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
