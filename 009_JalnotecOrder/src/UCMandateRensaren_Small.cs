/*
 * Builds a Windows Forms order-entry control whose tab pages hold fields for Taiwan futures,
 * Taiwan options, world futures and a further options tab. The constructor reads identity and
 * account values from the current login and keeps the caller's report and multi-order tables by
 * reference, so rows it adds or changes are seen by the caller. It also takes in the product XML
 * documents, builds an empty string-typed order table, and starts a one-minute logging timer.
 * Controls exist only after InitializeComponent, so theming runs after it. Dispose undoes the
 * static event subscription and stops the timer.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using FSCAPIATLLib;
using Jalnotec.UI;
using Jalnotec.Client;
using static Jalnotec.Client.ClientLogin;
using Jalnotec.Stocks;
using System.Xml;
using System.Xml.Xsl;

namespace Jalnotec.Order
{
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        private fsButton.fsButton fsButton5;
        private fsButton.fsButton fsButton3;
        private fsButton.fsButton fsButton4;
        private fsButton.fsButton fsButton2;
        private fsButton.fsButton fsButton1;
        private Label labComShow;
        private TextBox FutureStopPrice;
        private Label label22;
        private Panel panel10;
        private ComboBox comboBoxOptionMonth1;
        private ComboBox comboBoxOptionName;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton4;
        private ComboBox comboBox1;
        /// <summary>
        /// Login-derived values start empty and are overwritten in the constructor from
        /// CurrentClientLogin before any control is created.
        /// </summary>
        private string mUK = "";
        private string mLoginName = "";
        /// <summary>
        /// No initializer, so it is null until the constructor copies the login's user name into
        /// it.
        /// </summary>
        private string mUserName;
        private string mCompany;
        /// <summary>
        /// Holds the caller's report table by reference, not a copy.
        /// </summary>
        private System.Data.DataTable dtReports;
        private string mIDNO = "";
        private string mACTNO = "";
        private string mActRight = "";
        /// <summary>
        /// Instance events raised toward the hosting form; each stays null until a subscriber
        /// attaches.
        /// </summary>
        public event ClickChangeHandler MutiOrderSend;
        public event ClickChangeHandler2 SendOrderEvent;
        /// <summary>
        /// Static events are shared by every instance, so a handler added through one control fires
        /// for actions from all of them.
        /// </summary>
        public static event ProcessOrder_CA_Check ProcessOrder_CA_Check_Event;
        public static event ProcessOrder_Del_Order ProcessOrder_Del_Order_Event;
        public event SendOrder_API SendOrder_API_Event;
        public event SendCancelOrderALL_API SendCancelOrderALL_API_Event;
        public event SpecOrderEventHandler SpecOrderEvent;
        public event ClickChangeHandler OrderInsert;
        public event LockInfornationPanelHandler LockInformationPanelHandler;
        /// <summary>
        /// Distinct single-bit values, so they can be OR-ed together into one flags argument
        /// without overlap.
        /// </summary>
        public int FS_FLAG_DETACHMSG = 0x00004000;
        public int FSCAPI_FLAG_SELCERT_AUTO = 0x00000002;
        public int FSCAPI_FLAG_SELCERT_AFTER = 0x0000004;
        public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x00000010;
        public int FSCAPI_FLAG_SELCERT_MANUAL = 0x00000001;
        public int FS_FLAG_CERT_ATTACHALL = 0x00000200;
        /// <summary>
        /// Start as empty strings, not null, so string comparisons and concatenation work before
        /// they are filled.
        /// </summary>
        public string PRF_CA_SUBJECT = "";
        public string PRF_CA_CN = "";
        public string PRF_CA_FLAG = "";
        public string PRF_USER_CA_FLAG = "";
        /// <summary>
        /// Left null by the constructor.
        /// </summary>
        public CERT cert;
        public KENCAPIClass Psc;

        private System.Windows.Forms.TabControl tabOrder;
        private System.Windows.Forms.TabPage tabPageTaiwanFuture;
        private System.Windows.Forms.CheckBox checkBoxTaiwanFutureMarketPrice;
        private System.Windows.Forms.TextBox textBoxTaiwanFuturePrice;
        private System.Windows.Forms.Label labelPrice;
        private System.Windows.Forms.Label labelQuantity;
        private System.Windows.Forms.Label labelTaiwanFutureMonth;
        private System.Windows.Forms.Label labTaiwanFutureName;
        private System.Windows.Forms.TextBox textBoxTaiwanFutureQuantity;
        private System.Windows.Forms.RadioButton radioButtonSell;
        private System.Windows.Forms.RadioButton radioButtonBuy;
        private fsButton.fsButton fsButton6;
        private fsButton.fsButton fsButton10;
        private fsButton.fsButton fsButton8;
        private System.Windows.Forms.ComboBox comboBoxTaiwanFutureMonth;
        private System.Windows.Forms.ComboBox comboBoxTaiwanFutureName;
        private fsButton.fsButton fsButton9;
        private System.Windows.Forms.Button btnOrder;
        private System.Windows.Forms.TabPage tabPageTaiwanOption;
        private System.Windows.Forms.ComboBox comboBoxSpreadType;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxStrikePrice1;
        private System.Windows.Forms.ComboBox comboBoxOrderMode;
        private System.Windows.Forms.CheckBox checkBoxOptionMin;
        private System.Windows.Forms.CheckBox checkBoxOptionMarketPrice;
        private System.Windows.Forms.TextBox textBoxOptionPrice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxOptionQuantity;
        private System.Windows.Forms.Button buttonOptionOrder;
        private fsButton.fsButton fsButton11;
        private fsButton.fsButton fsButton12;
        private fsButton.fsButton fsButton7;
        private System.Windows.Forms.TabPage tabPageWorldFuture;
        private System.Windows.Forms.TextBox textBoxWorldFuturePrice;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxWorldFutureQuantity;
        private System.Windows.Forms.ComboBox comboBoxWorldFutureMonth;
        private System.Windows.Forms.ComboBox comboBoxWorldFutureName;
        private fsButton.fsButton fsButton13;
        private fsButton.fsButton fsButton14;
        private fsButton.fsButton fsButton15;
        private System.Windows.Forms.Button buttonWorldFutureOrder;
        private System.Windows.Forms.Label labelAccount;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.ComboBox comboBoxAccount;
        /// <summary>
        /// Copied from the constructor's sendURL argument.
        /// </summary>
        private string msendURL;

        /// <summary>
        /// Public ints default to 0 until assigned.
        /// </summary>
        public int CAErrorCode;
        public int CXLKey;

        /// <summary>
        /// Both tables are the caller's own DataTable objects, so this control and the caller share
        /// one set of rows.
        /// </summary>
        private System.Data.DataTable MutiOrder;
        private System.Data.DataTable GLMutiOrder;
        private System.Threading.Thread thdTemp;
        private System.Windows.Forms.Label labelUserT;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.RadioButton radioDayTradeY;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.RadioButton radioDayTradeN;
        private System.Windows.Forms.TextBox textTriggerPrice;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonSellWorld;
        private System.Windows.Forms.RadioButton radioButtonBuyWorld;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioPriceSWL;
        private System.Windows.Forms.RadioButton radioPriceSTP;
        private System.Windows.Forms.RadioButton radioPriceMKT;
        private System.Windows.Forms.RadioButton radioPriceLMT;
        private System.Windows.Forms.CheckBox checkBox1;
        private Jalnotec.UI.EventMessageBox eMsgBox;
        private System.Windows.Forms.Label lblBoxWorldFutureName;
        private System.Windows.Forms.Label lblBoxWorldExh;
        private System.Windows.Forms.TextBox textBoxWorldFuturePrice2;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textTriggerPrice2;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.RadioButton radioButtonSellOpt;
        private System.Windows.Forms.RadioButton radioButtonBuyOpt;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton OptPut;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton radioButtonSellOpt2;
        private System.Windows.Forms.RadioButton radioButtonBuyOpt2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton OptPut2;
        private System.Windows.Forms.RadioButton OptCall2;
        private System.Windows.Forms.TextBox txtBoxOptionMonth2;
        private System.Windows.Forms.ComboBox comboBoxStrikePrice2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// A System.Timers.Timer, unlike the Windows Forms timers below, raises Elapsed on a
        /// thread-pool thread when no SynchronizingObject is set. Handlers on it must not touch
        /// controls directly.
        /// </summary>
        private System.Timers.Timer timer3;
        private System.Windows.Forms.Timer secTimer;
        private System.Windows.Forms.Timer secTimerOpt;
        /// <summary>
        /// Set to 0 in the constructor.
        /// </summary>
        private int XMLLoadChk;
        /// <summary>
        /// Allocated in the constructor before InitializeComponent, so they are non-null by the
        /// time any designer-wired handler could run.
        /// </summary>
        private System.Collections.ArrayList qbTemp;
        private System.Collections.ArrayList NameTemp;
        private System.Collections.ArrayList QtyTemp;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.CheckBox FCHK;
        private System.Windows.Forms.CheckBox OCHK;
        private System.Windows.Forms.CheckBox GLCHK;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label CertMsg;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer CXLOrder;
        private System.Windows.Forms.ImageList imageList3;
        private System.Windows.Forms.ImageList imageList4;
        private System.Windows.Forms.Label GLBack;
        private System.Windows.Forms.Label TIMBack;
        private System.Windows.Forms.Label OPTBack;
        private System.Windows.Forms.Label ShowOrder;
        private System.Windows.Forms.CheckBox NoLink;
        private System.Windows.Forms.ComboBox comboNewOrder;
        private System.Windows.Forms.TabPage tabPageGLOpt;
        private fsButton.fsButton GLOptSell;
        private fsButton.fsButton GLOptBuy;
        private System.Windows.Forms.Label GLOptBack;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.RadioButton GLOptDTY;
        private System.Windows.Forms.RadioButton GLOptDTN;
        private System.Windows.Forms.TextBox GLOptUtprice;
        private System.Windows.Forms.RadioButton GLOptMkt;
        private System.Windows.Forms.RadioButton GLOptSwl;
        private System.Windows.Forms.RadioButton GLOptStp;
        private System.Windows.Forms.RadioButton GLOptLmt;
        private System.Windows.Forms.RadioButton GLOptCall;
        private System.Windows.Forms.RadioButton GLOptPut;
        private System.Windows.Forms.ComboBox GLOptStkprice;
        private System.Windows.Forms.ComboBox GLOptComym;
        private System.Windows.Forms.ComboBox GLOptComno;
        private System.Windows.Forms.TextBox GLOptQty;
        private System.Windows.Forms.CheckBox GLOptNearMonth;
        private System.Windows.Forms.Label GLOptName1;
        private System.Windows.Forms.Label GLOptName2;
        private fsButton.fsButton GLOptButton1;
        private fsButton.fsButton GLOptButton2;
        private fsButton.fsButton GLOptButton3;
        private System.Windows.Forms.CheckBox GLOptSendChk;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.RadioButton TIMDtN;
        private System.Windows.Forms.RadioButton TIMDtY;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.ComboBox comboBoxTaiwanFutureMonth2;
        private System.Windows.Forms.ComboBox TIMOrderMode;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Timers.Timer timer2;
        private System.Windows.Forms.CheckBox FCHK_Enter;
        private System.Windows.Forms.CheckBox OCHK_Enter;
        private System.Windows.Forms.CheckBox GLCHK_Enter;
        private System.Timers.Timer OrderTimer;
        private System.Windows.Forms.CheckBox checkBox3;
        public SourceGrid2.VisualModels.Header modelColHeader;
        public SourceGrid2.VisualModels.Common l_TitleModel;
        private System.Windows.Forms.RadioButton OptCall;
        private System.Windows.Forms.CheckBox checkBox4;

        /// <summary>
        /// Kept as a string, so "0" is compared as text rather than as a number.
        /// </summary>
        public string CXLOrdno = "0";
        /// <summary>
        /// Field initializers run before the constructor body, so each instance gets its own
        /// checker objects and XML documents ahead of any use there.
        /// </summary>
        private clsTimcomymChk TimcomymChk = new clsTimcomymChk();
        private clsFuturecomymChk FuturecomymChk = new clsFuturecomymChk();
        private clsOptcomymChk OptcomymChk = new clsOptcomymChk();
        private clsGLOPTXMLChk GLOPTXMLChk = new clsGLOPTXMLChk();
        private string ChangeChk = "0";
        public QuotationBoard qbTest = new QuotationBoard();
        private System.Xml.XmlDocument XmlFbmcob = new System.Xml.XmlDocument();
        private System.Xml.XmlDocument XmlFbmrfo = new System.Xml.XmlDocument();
        private System.Xml.XmlDocument XmlGLWeb = new System.Xml.XmlDocument();
        private System.Xml.XmlDocument XmlGLWeb2 = new System.Xml.XmlDocument();
        private System.Xml.Xsl.XslTransform XslGLWeb = new System.Xml.Xsl.XslTransform();
        private System.Xml.XmlDocument logininfoXML = new System.Xml.XmlDocument();
        private System.Xml.XmlDocument XmlGLOptWeb = new System.Xml.XmlDocument();
        private System.Xml.XmlDocument XmlGLOptWeb2 = new System.Xml.XmlDocument();
        private System.Xml.Xsl.XslTransform XslGLOptWeb = new System.Xml.Xsl.XslTransform();
        /// <summary>
        /// Constructed once per control with a fixed file name, before the constructor body starts.
        /// </summary>
        private FenrenoSwitch fenrenoSwitch = new FenrenoSwitch("WorldFutureList.xml");

        private string OrderStatus = "";//案後紀錄的
        public string mActClass = "";
        private System.Data.DataTable OIReports = new System.Data.DataTable("fotord");

        private string DComno = "";
        private string DComym = "";
        private string DStkprice = "";
        private string DQTY = "";
        /// <summary>
        /// Defaults to "Tandem". The constructor switches it to "Speedy" only when the login holds
        /// any right level other than NoRight for the speedy option-order function.
        /// </summary>
        public string SendOrderTIMFlag = "Tandem";

        private Jalnotec.Order.SpeedyOrder OrderCHK = new Jalnotec.Order.SpeedyOrder();

        public bool ProcessKeyEventArgsTemp = false;
        /// <summary>
        /// Static, so one value governs every instance. The constructor reads it to decide whether
        /// to load the options XML, so it must be set before a control is created.
        /// </summary>
        public static bool IsAsia = false;//若台股則為true;若海外則為false
        private System.Xml.XmlDocument countXMLDOC = new System.Xml.XmlDocument();

        /// <summary>
        /// Tab selection is kept as a string key, starting at "1".
        /// </summary>
        private string tabOrderSelectedTab = "1";
        private string WriteLogFileStr = "";
        private string POrdnoList = "";
        private string CanTrace = "1";

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool WriteLogFileFlag = false;

        /// <summary>
        /// The parameters marked ref are never reassigned here. The stored fields simply point at
        /// the same tables the caller passed, so the caller's variables are unchanged.
        /// </summary>
        public UCMandateRensaren_Small(ref System.Data.DataTable tableReports, string sendURL, System.Xml.XmlDocument FutureXML, System.Xml.XmlDocument OptXML, System.Xml.XmlDocument GLXML, ref System.Data.DataTable UmutiOrder, ref System.Data.DataTable UGLmutiOrder, System.Xml.XmlDocument GLOPTXML)
        {
            // Any right level other than NoRight selects the "Speedy" path. A login with no such
            // right keeps the "Tandem" default.
            if (ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.WNO_SPEEDY_TIME_OPTIONORDER) != SpecFuncRightLevel.NoRight)
            {
                SendOrderTIMFlag = "Speedy";
            }
            // ReportGrid's event is static and would keep this control reachable after its form
            // closes. Dispose therefore removes the same handler, and a freshly created delegate
            // matches because delegate equality compares target and method.
            ReportGrid.ProcessSOrder_QTY_Fill_Event += new Jalnotec.Order.ReportGrid.ProcessSOrder_QTY_Fill(QTY_Fill);
            mUK = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK;
            mLoginName = Jalnotec.Client.ClientLogin.CurrentClientLogin.LoginName;
            mUserName = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUserName;
            mCompany = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlCOMPANY;
            mActRight = Jalnotec.Client.ClientLogin.CurrentClientLogin.ActRight;
            mActClass = Jalnotec.Client.ClientLogin.CurrentClientLogin.ActClass;
            this.MutiOrder = UmutiOrder;
            this.GLMutiOrder = UGLmutiOrder;
            // Adds the "source" column only when the shared table has exactly 14 columns. For
            // example, 14 becomes 15, and a second control given the same table then sees 15 and
            // skips the add. Adding a duplicate name would throw DuplicateNameException.
            if (this.GLMutiOrder.Columns.Count == 14)
            {
                this.GLMutiOrder.Columns.Add("source", typeof(string));
            }
            mIDNO = Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO;
            mACTNO = Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno;
            // Stored by reference like the multi-order tables.
            dtReports = tableReports;
            XMLLoadChk = 0;
            msendURL = sendURL;
            qbTemp = new System.Collections.ArrayList();
            NameTemp = new System.Collections.ArrayList();
            QtyTemp = new System.Collections.ArrayList();
            // The designer code creates every control. Touching fsButton1 or the others before
            // this call would dereference null.
            InitializeComponent();
            this.fsButton1.ButtonTheme = fsButton.fsButton.Themes.Style07;
            this.fsButton2.ButtonTheme = fsButton.fsButton.Themes.Style07;
            this.fsButton6.ButtonTheme = fsButton.fsButton.Themes.Style07;
            this.fsButton7.ButtonTheme = fsButton.fsButton.Themes.Style07;
            this.fsButton11.ButtonTheme = fsButton.fsButton.Themes.Style07;
            this.fsButton12.ButtonTheme = fsButton.fsButton.Themes.Style07;
            this.GLOptBuy.ButtonTheme = fsButton.fsButton.Themes.Style07;
            this.GLOptSell.ButtonTheme = fsButton.fsButton.Themes.Style07;
            // LoadXml of OuterXml round-trips the markup, so these two fields are independent
            // copies that can be edited without affecting GLXML or each other. A null GLXML would
            // throw here.
            XmlGLWeb.LoadXml(GLXML.OuterXml);
            XmlGLWeb2.LoadXml(GLXML.OuterXml);
            // Unlike the line above, plain assignment shares the caller's documents, so changes
            // made through these fields change the caller's XML too.
            XmlFbmcob = FutureXML;
            XmlFbmrfo = OptXML;
            // GLOPTXML is read only when IsAsia is true. Otherwise the two options documents stay
            // empty and the argument may be null without error.
            if (IsAsia)
            {
                XmlGLOptWeb.LoadXml(GLOPTXML.OuterXml);
                XmlGLOptWeb2.LoadXml(GLOPTXML.OuterXml);
            }
            // The table is rebuilt here with twelve string columns, so the field-initializer
            // instance is replaced before use.
            OIReports = new System.Data.DataTable("fotord");
            OIReports.Columns.Add("button", System.Type.GetType("System.String"));
            OIReports.Columns.Add("ordno", System.Type.GetType("System.String"));
            OIReports.Columns.Add("trddt", System.Type.GetType("System.String"));
            OIReports.Columns.Add("ps", System.Type.GetType("System.String"));
            OIReports.Columns.Add("qty", System.Type.GetType("System.String"));
            OIReports.Columns.Add("comno", System.Type.GetType("System.String"));
            OIReports.Columns.Add("comym", System.Type.GetType("System.String"));
            OIReports.Columns.Add("stkprice", System.Type.GetType("System.String"));
            OIReports.Columns.Add("cp", System.Type.GetType("System.String"));
            OIReports.Columns.Add("trdprc1", System.Type.GetType("System.String"));
            OIReports.Columns.Add("prtlos", System.Type.GetType("System.String"));
            OIReports.Columns.Add("mktprc1", System.Type.GetType("System.String"));
            // With CaseSensitive on, filters and Select on this table treat text differing only in
            // case as different.
            OIReports.CaseSensitive = true;
            // Both sort keys are string columns, so ordering is by text. For example, "10" sorts
            // before "9", so order numbers sort numerically only if they share a fixed width.
            OIReports.DefaultView.Sort = "trddt,ordno";
            this.SetupColors();

            // 設置timer3的時間間隔為60秒
            this.timer3 = new System.Timers.Timer();
            // 60000 milliseconds equals 60 seconds. AutoReset is left at its default of true, so
            // WriteLogFile_Elapsed repeats every minute until Stop is called.
            this.timer3.Interval = 60000;
            this.timer3.Elapsed += new System.Timers.ElapsedEventHandler(this.WriteLogFile_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timer3)).EndInit();
            // The timer starts as soon as the control is constructed, whether or not it is ever
            // shown.
            this.timer3.Start();
        }
        // 清除使用中的任何資源
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only for an explicit Dispose, not for the finalizer path where
            // other objects may already be gone.
            if (disposing)
            {
                // Unhooks the static ReportGrid event added in the constructor. Without this, the
                // static event would keep this disposed control alive and keep calling QTY_Fill.
                ReportGrid.ProcessSOrder_QTY_Fill_Event -= new Jalnotec.Order.ReportGrid.ProcessSOrder_QTY_Fill(QTY_Fill);
                // The null check guards against Dispose running before the constructor assigned
                // timer3.
                if (this.timer3 != null)
                {
                    // Stopping stops further ticks. An Elapsed handler already running on a pool
                    // thread can still finish after this line.
                    this.timer3.Stop();
                    this.timer3.Dispose();
                }
                // components holds designer-created items such as the Windows Forms timers and
                // image lists, and is null if the designer registered none.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call must run in both paths so the control's own window resources are
            // released.
            base.Dispose(disposing);
        }
    }
}
