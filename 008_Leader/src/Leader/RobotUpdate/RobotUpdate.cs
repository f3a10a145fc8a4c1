namespace Leader.RobotUpdate {
    using System.Data;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RobotUpdateSoap", Namespace="http://jalnotec.com.tw/webservices/")]
    public class RobotUpdate : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetRobotUpdateDataSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRobotUpdateHelpOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public RobotUpdate() {
            this.Url = global::Leader.Properties.Settings.Default.Leader_RobotUpdate_RobotUpdate;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GetRobotUpdateDataSetCompletedEventHandler GetRobotUpdateDataSetCompleted;
        
        /// <remarks/>
        public event getRobotUpdateHelpCompletedEventHandler getRobotUpdateHelpCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/GetRobotUpdateDataSet", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetRobotUpdateDataSet(string Number) {
            object[] results = this.Invoke("GetRobotUpdateDataSet", new object[] {
                        Number});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRobotUpdateDataSet(string Number, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRobotUpdateDataSet", new object[] {
                        Number}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetRobotUpdateDataSet(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void GetRobotUpdateDataSetAsync(string Number) {
            this.GetRobotUpdateDataSetAsync(Number, null);
        }
        
        /// <remarks/>
        public void GetRobotUpdateDataSetAsync(string Number, object userState) {
            if ((this.GetRobotUpdateDataSetOperationCompleted == null)) {
                this.GetRobotUpdateDataSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRobotUpdateDataSetOperationCompleted);
            }
            this.InvokeAsync("GetRobotUpdateDataSet", new object[] {
                        Number}, this.GetRobotUpdateDataSetOperationCompleted, userState);
        }
        
        private void OnGetRobotUpdateDataSetOperationCompleted(object arg) {
            if ((this.GetRobotUpdateDataSetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRobotUpdateDataSetCompleted(this, new GetRobotUpdateDataSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://jalnotec.com.tw/webservices/getRobotUpdateHelp", RequestNamespace="http://jalnotec.com.tw/webservices/", ResponseNamespace="http://jalnotec.com.tw/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string getRobotUpdateHelp(string Number) {
            object[] results = this.Invoke("getRobotUpdateHelp", new object[] {
                        Number});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetRobotUpdateHelp(string Number, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRobotUpdateHelp", new object[] {
                        Number}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndgetRobotUpdateHelp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getRobotUpdateHelpAsync(string Number) {
            this.getRobotUpdateHelpAsync(Number, null);
        }
        
        /// <remarks/>
        public void getRobotUpdateHelpAsync(string Number, object userState) {
            if ((this.getRobotUpdateHelpOperationCompleted == null)) {
                this.getRobotUpdateHelpOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRobotUpdateHelpOperationCompleted);
            }
            this.InvokeAsync("getRobotUpdateHelp", new object[] {
                        Number}, this.getRobotUpdateHelpOperationCompleted, userState);
        }
        
        private void OngetRobotUpdateHelpOperationCompleted(object arg) {
            if ((this.getRobotUpdateHelpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRobotUpdateHelpCompleted(this, new getRobotUpdateHelpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
