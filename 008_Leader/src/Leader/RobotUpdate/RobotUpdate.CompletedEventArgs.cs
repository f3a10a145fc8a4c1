/*
 * Carries the outcome of the asynchronous GetRobotUpdateDataSet and getRobotUpdateHelp calls to
 * their completed handlers. Each args object keeps the raw results array, and Result casts its
 * first element to the method's return type. Reading Result first calls RaiseExceptionIfNecessary,
 * so a failed or cancelled call throws instead of returning a value.
 */
namespace Leader.RobotUpdate {
    
    
    /// <remarks/>
    public delegate void GetRobotUpdateDataSetCompletedEventHandler(object sender, GetRobotUpdateDataSetCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRobotUpdateDataSetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetRobotUpdateDataSetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // results[0] holds the web method's return value, and it is read only after the
                // error and cancellation checks have passed.
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public delegate void getRobotUpdateHelpCompletedEventHandler(object sender, getRobotUpdateHelpCompletedEventArgs e);
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getRobotUpdateHelpCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getRobotUpdateHelpCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The same order applies here: a failed call throws before the string is read.
                return ((string)(this.results[0]));
            }
        }
    }
}
