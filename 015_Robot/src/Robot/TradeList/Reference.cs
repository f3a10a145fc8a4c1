namespace Robot.TradeList {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getTaiwanFutureListCompletedEventHandler(object sender, getTaiwanFutureListCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getStockIndexListCompletedEventHandler(object sender, getStockIndexListCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getStockListCompletedEventHandler(object sender, getStockListCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getWorldFutureListCompletedEventHandler(object sender, getWorldFutureListCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getCommodityListCompletedEventHandler(object sender, getCommodityListCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void HelloCompletedEventHandler(object sender, HelloCompletedEventArgs e);

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://jalnotec.com.tw/webservices/")]
    public enum Market {
        
        /// <remarks/>
        Stock_Taiwan = 0,
        
        /// <remarks/>
        StockIndex_Taiwan = 1,
        
        /// <remarks/>
        Future_Taiwan = 2,
        
        /// <remarks/>
        Future_Global = 3,
    }
}
