/*
 * Builds an order-entry user control from the caller's report and multi-order tables, its futures,
 * options and world-market XML, and login details from the current client session. It also
 * prepares an open-interest table sorted by trade date and order number. The constructor keeps or
 * copies those inputs and hooks a handler to the report grid's static quantity-fill event. It then
 * builds the designer controls, themes the buttons and sets up colors. Loading the control starts
 * a one-second tick timer, removes tab pages by region, company and account class, selects the
 * world-futures page, and only then initializes the controls and fills order info.
 */
namespace Jalnotec.Order
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Xsl;
    using Jalnotec.Client;
    using Jalnotec.Common;

    public partial class SimpleOrder : UserControl
    {
        /// <summary>
        /// Login values are copied from ClientLogin.CurrentClientLogin once in the constructor, so
        /// later changes to the session are not seen through these fields.
        /// </summary>
        private string mUK;
        private string mLoginName;
        private string mUserName;
        private string mCompany;
        /// <summary>
        /// This is the same DataTable object the caller passed in, so rows added or changed on
        /// either side are visible to both.
        /// </summary>
        private DataTable dtReports;
        private string mIDNO;
        private string mACTNO;
        private string mActRight;
        private string msendURL;
        public CERT cert;
        public FSCAPIATLLib.KENCAPIClass Psc;
        public int CAErrorCode;
        public int CXLKey;
        /// <summary>
        /// MutiOrder and GLMutiOrder hold the caller's tables by reference, in the same way as
        /// dtReports.
        /// </summary>
        private DataTable MutiOrder;
        private DataTable GLMutiOrder;
        private System.Threading.Thread thdTemp;
        private Jalnotec.UI.EventMessageBox eMsgBox;
        /// <summary>
        /// This timer is created in the load handler rather than by the designer, and it ticks
        /// every 1000 ms on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer secTimer;
        private System.Windows.Forms.Timer secTimerOpt;
        /// <summary>
        /// The constructor sets this to 0 before any XML is loaded.
        /// </summary>
        private int XMLLoadChk;
        /// <summary>
        /// The constructor creates qbTemp, NameTemp and QtyTemp together as empty lists, before
        /// InitializeComponent runs.
        /// </summary>
        private ArrayList qbTemp;
        private ArrayList NameTemp;
        private ArrayList QtyTemp;
        public SourceGrid2.VisualModels.Header modelColHeader;
        public SourceGrid2.VisualModels.Common l_TitleModel;
        private DateTime gDT;
        private IContainer components;
        private RadioButton GLOptDTN;
        private fsButton.fsButton GLOptButton2;
        private CheckBox GLOptSendChk;
        private fsButton.fsButton GLOptButton3;
        private RadioButton GLOptDTY;
        private fsButton.fsButton GLOptButton1;
        private CheckBox GLOptNearMonth;
        private Label GLOptName2;
        private Label label35;
        private Label label36;
        private Label label38;
        private Panel panel8;
        private Panel panel7;
        private RadioButton GLOptMkt;
        private RadioButton GLOptSwl;
        private RadioButton GLOptStp;
        private RadioButton GLOptLmt;
        private RadioButton GLOptCall;
        private ComboBox GLOptStkprice;
        private ComboBox GLOptComym;
        private ComboBox GLOptComno;
        private TextBox GLOptQty;
        private TabControl tabOrder;
        private TabPage tabPageTaiwanFuture;
        private CheckBox checkBox4;
        private CheckBox FCHK_Enter;
        private Label label44;
        private Label label43;
        private Label label42;
        private ComboBox TIMOrderMode;
        private ComboBox comboBoxTaiwanFutureMonth2;
        private CheckBox checkBox2;
        private Panel panel9;
        private RadioButton TIMDtY;
        private RadioButton TIMDtN;
        private Button btnOrder;
        private Label label41;
        private Label label40;
        private fsButton.fsButton fsButton3;
        private fsButton.fsButton fsButton5;
        private fsButton.fsButton fsButton4;
        private Label comList;
        private CheckBox FCHK;
        private Label comList2;
        private TextBox textBoxTaiwanFutureQuantity;
        private Label labelQuantity;
        private fsButton.fsButton fsButton2;
        private fsButton.fsButton fsButton1;
        private Button button7;
        private Button button6;
        private Label label19;
        private ImageList imageList2;
        private Label label18;
        private ImageList imageList1;
        private Button button3;
        private Button btnReset;
        private Label label22;
        private Label labComShow;
        private CheckBox checkBoxTaiwanFutureMarketPrice;
        private TextBox textBoxTaiwanFuturePrice;
        private Label labelPrice;
        private Label labelTaiwanFutureMonth;
        private Label labTaiwanFutureName;
        private RadioButton radioButtonBuy;
        private ComboBox comboBoxTaiwanFutureMonth;
        private ComboBox comboBoxTaiwanFutureName;
        private Label TIMBack;
        private RadioButton radioButtonSell;
        private TabPage tabPageTaiwanOption;
        private CheckBox OCHK;
        private CheckBox OCHK_Enter;
        private ComboBox comboNewOrder;
        private Label label20;
        private fsButton.fsButton fsButton8;
        private fsButton.fsButton fsButton9;
        private fsButton.fsButton fsButton10;
        private Panel panel5;
        private RadioButton OptCall2;
        private RadioButton OptPut2;
        private RadioButton radioButtonBuyOpt;
        private fsButton.fsButton fsButton7;
        private fsButton.fsButton fsButton6;
        private TextBox textBoxOptionQuantity;
        private Label label2;
        private Label label4;
        private Label label28;
        private Label label29;
        private Panel panel4;
        private RadioButton radioButtonBuyOpt2;
        private RadioButton radioButtonSellOpt2;
        private Panel panel3;
        private RadioButton OptCall;
        private RadioButton OptPut;
        private Button button5;
        private Button button2;
        private ComboBox comboBoxStrikePrice2;
        private TextBox txtBoxOptionMonth2;
        private ComboBox comboBoxSpreadType;
        private Label label25;
        private TextBox txtBoxOptionMonth1;
        private Label label24;
        private Label label5;
        private Label label23;
        private TextBox comboBoxOptionName;
        private Label label21;
        private RadioButton radioButtonSellOpt;
        private Label label6;
        private ComboBox comboBoxStrikePrice1;
        private ComboBox comboBoxOrderMode;
        private CheckBox checkBoxOptionMin;
        private CheckBox checkBoxOptionMarketPrice;
        private TextBox textBoxOptionPrice;
        private Label label1;
        private Label label3;
        private Button buttonOptionOrder;
        private Label OPTBack;
        private TabPage tabPageWorldFuture;
        private CheckBox GLCHK;
        private CheckBox GLCHK_Enter;
        private CheckBox checkBox3;
        private fsButton.fsButton fsButton14;
        private fsButton.fsButton fsButton15;
        private fsButton.fsButton fsButton13;
        private CheckBox checkBox1;
        private Label label39;
        private fsButton.fsButton fsButton12;
        private fsButton.fsButton fsButton11;
        private TextBox textBoxWorldFutureQuantity;
        private Label label14;
        private TextBox textBoxWorldFuturePrice2;
        private Label lblBoxWorldExh;
        private Label lblBoxWorldFutureName;
        private Button buttonWorldFutureOrder;
        private Label label12;
        private Label label26;
        private Label label27;
        private Button button4;
        private TextBox textTriggerPrice;
        private Button button1;
        private TextBox textTriggerPrice2;
        private RadioButton radioDayTradeN;
        private RadioButton radioDayTradeY;
        private Label label17;
        private Label label8;
        private TextBox textBoxWorldFuturePrice;
        private Label label13;
        private Label label11;
        private Label label7;
        private Label label9;
        private Label label10;
        private ComboBox comboBoxWorldFutureMonth;
        private ComboBox comboBoxWorldFutureName;
        private Panel panel2;
        private RadioButton radioPriceMKT;
        private RadioButton radioPriceSWL;
        private RadioButton radioPriceSTP;
        private RadioButton radioPriceLMT;
        private Label GLBack;
        private Panel panel1;
        private RadioButton radioButtonSellWorld;
        private RadioButton radioButtonBuyWorld;
        private TabPage tabPageGLOpt;
        private Label GLOptName1;
        private TextBox GLOptUtprice;
        private Panel panel6;
        private RadioButton GLOptPut;
        private Label label34;
        private Label label33;
        private Label label30;
        private Label label31;
        private Label label32;
        private fsButton.fsButton GLOptSell;
        private fsButton.fsButton GLOptBuy;
        private Label GLOptBack;
        private Label label37;
        private TabPage tabPageMargin;
        private ComboBox comboBox1;
        private Label label48;
        private Label label54;
        private Label label46;
        private GroupBox groupBox1;
        private Button button9;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private GroupBox groupBox2;
        private Label label53;
        private Label label47;
        private Label label52;
        private Label label49;
        private Label label51;
        private Label label50;
        private TabPage tabPageOI;
        private SourceGrid2.Grid grid1;
        private GroupBox groupBox3;
        private Button button10;
        private RadioButton radioButton5;
        private RadioButton radioButton4;
        private TabPage tabPageOI2;
        private SourceGrid2.Grid grid2;
        private GroupBox groupBox4;
        private Button button11;
        private RadioButton radioButton7;
        private RadioButton radioButton6;
        private Label CertMsg;
        private ComboBox comboBoxAccount;
        private Label labelUserT;
        private CheckBox NoLink;
        private Label labelUserName;
        private Label labelAccount;
        private Label ShowOrder;
        private ImageList imageList4;
        private System.Timers.Timer timer2;
        private ImageList imageList3;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer CXLOrder;
        private System.Timers.Timer OrderTimer;
        private Label label45;
        private Label label55;
        private Label label16;
        private Label label15;
        /// <summary>
        /// These public, writable fields hold distinct single-bit values (0x4000, 2, 4, 0x10, 1,
        /// 0x200), so any of them can be OR-combined without overlapping.
        /// </summary>
        public int FS_FLAG_DETACHMSG = 0x4000;
        public int FSCAPI_FLAG_SELCERT_AUTO = 2;
        public int FSCAPI_FLAG_SELCERT_AFTER = 4;
        public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x10;
        public int FSCAPI_FLAG_SELCERT_MANUAL = 1;
        public int FS_FLAG_CERT_ATTACHALL = 0x200;
        /// <summary>
        /// All four profile strings start empty and are not set anywhere in the shown code.
        /// </summary>
        public string PRF_CA_SUBJECT = "";
        public string PRF_CA_CN = "";
        public string PRF_CA_FLAG = "";
        public string PRF_USER_CA_FLAG = "";
        public bool ProcessKeyEventArgsTemp;
        public string CXLOrdno = "0";
        /// <summary>
        /// The checker objects and XML documents below come from field initializers, which run
        /// before the constructor body, so they already exist when InitializeComponent is called.
        /// </summary>
        private clsTimcomymChk TimcomymChk = new clsTimcomymChk();
        private clsFuturecomymChk FuturecomymChk = new clsFuturecomymChk();
        private clsOptcomymChk OptcomymChk = new clsOptcomymChk();
        private clsGLOPTXMLChk GLOPTXMLChk = new clsGLOPTXMLChk();
        private string ChangeChk = "0";
        public Jalnotec.Stocks.QuotationBoard qbTest = new Jalnotec.Stocks.QuotationBoard();
        private XmlDocument XmlFbmcob = new XmlDocument();
        private XmlDocument XmlFbmrfo = new XmlDocument();
        /// <summary>
        /// XmlGLWeb and XmlGLWeb2 each get their own parsed copy of the world-futures XML, so
        /// editing one leaves the other and the caller's document unchanged.
        /// </summary>
        private XmlDocument XmlGLWeb = new XmlDocument();
        private XmlDocument XmlGLWeb2 = new XmlDocument();
        private XslTransform XslGLWeb = new XslTransform();
        private XmlDocument logininfoXML = new XmlDocument();
        /// <summary>
        /// These two stay empty documents unless IsAsia is true when the constructor runs.
        /// </summary>
        private XmlDocument XmlGLOptWeb = new XmlDocument();
        private XmlDocument XmlGLOptWeb2 = new XmlDocument();
        private XslTransform XslGLOptWeb = new XslTransform();
        /// <summary>
        /// This is built during field initialization with a file name as its only argument.
        /// </summary>
        private FenrenoSwitch fenrenoSwitch = new FenrenoSwitch("WorldFutureList.xml");
        private string OrderStatus = "";
        public string mActClass = "";
        /// <summary>
        /// The constructor replaces this instance with one of the same name that has a defined
        /// column set.
        /// </summary>
        private DataTable OIReports = new DataTable("fotord");
        private string DComno = "";
        private string DComym = "";
        private string DStkprice = "";
        private string DQTY = "";
        private XmlDocument countXMLDOC = new XmlDocument();
        private string tabOrderSelectedTab = "3";
        private string POrdnoList = "";
        private string CanTrace = "1";

        public event ClickChangeHandler MutiOrderSend;

        public event ClickChangeHandler2 SendOrderEvent;

        public event ClickChangeHandler2 OrderSend;

        public event ClickChangeHandler CallGLOverReportWindow;

        /// <summary>
        /// Being static, this event has one subscriber list shared by every SimpleOrder instance,
        /// as does the delete-order event below.
        /// </summary>
        public static event ProcessOrder_CA_Check ProcessOrder_CA_Check_Event;

        public static event ProcessOrder_Del_Order ProcessOrder_Del_Order_Event;

        public SimpleOrder(ref DataTable tableReports, string sendURL, XmlDocument FutureXML, XmlDocument OptXML, XmlDocument GLXML, ref DataTable UmutiOrder, ref DataTable UGLmutiOrder, XmlDocument GLOPTXML)
        {
            // This subscription happens before InitializeComponent. Because the event is static,
            // ReportGrid holds a reference to this control and can call QTY_Fill on it even before
            // the control is loaded.
            ReportGrid.ProcessSOrder_QTY_Fill_Event += new ReportGrid.ProcessSOrder_QTY_Fill(this.QTY_Fill);
            this.mUK = ClientLogin.CurrentClientLogin.xmlUK;
            this.mLoginName = ClientLogin.CurrentClientLogin.LoginName;
            this.mUserName = ClientLogin.CurrentClientLogin.xmlUserName;
            this.mCompany = ClientLogin.CurrentClientLogin.xmlCOMPANY;
            this.mActRight = ClientLogin.CurrentClientLogin.ActRight;
            this.mActClass = ClientLogin.CurrentClientLogin.ActClass;
            // The ref parameters are only read and never reassigned, so the fields share the
            // caller's table objects.
            this.MutiOrder = UmutiOrder;
            this.GLMutiOrder = UGLmutiOrder;
            this.mIDNO = ClientLogin.CurrentClientLogin.IDNO;
            this.mACTNO = ClientLogin.CurrentClientLogin.Actno;
            this.dtReports = tableReports;
            this.XMLLoadChk = 0;
            this.msendURL = sendURL;
            this.qbTemp = new ArrayList();
            this.NameTemp = new ArrayList();
            this.QtyTemp = new ArrayList();
            // The fsButton controls exist only after InitializeComponent, so the theme assignments
            // must come after it.
            this.InitializeComponent();
            this.fsButton1.ButtonTheme = fsButton.fsButton.Themes.WGTGray;
            this.fsButton2.ButtonTheme = fsButton.fsButton.Themes.WGTGray;
            this.fsButton6.ButtonTheme = fsButton.fsButton.Themes.WGTGray;
            this.fsButton7.ButtonTheme = fsButton.fsButton.Themes.WGTGray;
            this.fsButton11.ButtonTheme = fsButton.fsButton.Themes.WGTLStyle;
            this.fsButton12.ButtonTheme = fsButton.fsButton.Themes.WGTLStyle;
            this.GLOptBuy.ButtonTheme = fsButton.fsButton.Themes.WGTGray;
            this.GLOptSell.ButtonTheme = fsButton.fsButton.Themes.WGTGray;
            // Clearing the resolver before LoadXml stops external DTDs and entities from being
            // fetched while the text is parsed.
            this.XmlGLWeb.XmlResolver = null;
            this.XmlGLWeb2.XmlResolver = null;
            // Reparsing OuterXml gives each document its own node tree instead of sharing GLXML's
            // nodes.
            this.XmlGLWeb.LoadXml(GLXML.OuterXml);
            this.XmlGLWeb2.LoadXml(GLXML.OuterXml);
            // These are plain reference assignments, so the futures and options XML stay shared
            // with the caller, and the empty documents from the field initializers are dropped.
            this.XmlFbmcob = FutureXML;
            this.XmlFbmrfo = OptXML;
            // Outside Asia, GLOPTXML is never read. This matches the load handler, which removes
            // the world-options tab in that case.
            if (IsAsia)
            {
                this.XmlGLOptWeb.XmlResolver = null;
                this.XmlGLOptWeb2.XmlResolver = null;
                this.XmlGLOptWeb.LoadXml(GLOPTXML.OuterXml);
                this.XmlGLOptWeb2.LoadXml(GLOPTXML.OuterXml);
            }
            // Every column is string-typed, so prices, quantities and dates are stored and
            // compared as text.
            this.OIReports = new DataTable("fotord");
            this.OIReports.Columns.Add("button", Type.GetType("System.String"));
            this.OIReports.Columns.Add("ordno", Type.GetType("System.String"));
            this.OIReports.Columns.Add("trddt", Type.GetType("System.String"));
            this.OIReports.Columns.Add("ps", Type.GetType("System.String"));
            this.OIReports.Columns.Add("qty", Type.GetType("System.String"));
            this.OIReports.Columns.Add("comno", Type.GetType("System.String"));
            this.OIReports.Columns.Add("comym", Type.GetType("System.String"));
            this.OIReports.Columns.Add("stkprice", Type.GetType("System.String"));
            this.OIReports.Columns.Add("cp", Type.GetType("System.String"));
            this.OIReports.Columns.Add("trdprc1", Type.GetType("System.String"));
            this.OIReports.Columns.Add("prtlos", Type.GetType("System.String"));
            this.OIReports.Columns.Add("mktprc1", Type.GetType("System.String"));
            // CaseSensitive controls how string values are compared in Select, filters and sorts
            // on this table.
            this.OIReports.CaseSensitive = true;
            // The view sorts by trddt and then by ordno, both as strings. For example, under the
            // same trddt, ordno "10" sorts before "9".
            this.OIReports.DefaultView.Sort = "trddt,ordno";
            // Runs last, once every designer control and button theme has been set.
            this.SetupColors();
        }

        private void UCMandateRensaren_Load(object sender, EventArgs e)
        {
            // 0x3e8 is 1000, so secTimer_Tick fires once per second after Enabled is set.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer {
                Interval = 0x3e8
            };
            timer.Tick += new EventHandler(this.secTimer_Tick);
            this.secTimer = timer;
            this.secTimer.Enabled = true;
            // Removing the page takes it out of the tab strip altogether, and in the same case the
            // constructor skipped loading its XML.
            if (!IsAsia)
            {
                this.tabOrder.Controls.Remove(this.tabPageGLOpt);
            }
            // All three Enter checkboxes are made visible, whatever the designer set.
            this.FCHK_Enter.Visible = true;
            this.OCHK_Enter.Visible = true;
            this.GLCHK_Enter.Visible = true;
            // Only the Hide right level hides the option checkbox; every other level shows it.
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.OptionFastHand10) == ClientLogin.SpecFuncRightLevel.Hide)
            {
                this.checkBoxOptionMin.Visible = false;
            }
            else
            {
                this.checkBoxOptionMin.Visible = true;
            }
            // Tabs and report choices are narrowed by account class only for Rensaren. Other
            // companies skip straight to the common removals below.
            if (AppSets.Company == AppSets.Companys.Rensaren)
            {
                // D and P accounts lose every order-entry tab and are shown ShowOrder instead.
                // Every report-scope radio is cleared and disabled, together with buttons 9, 10
                // and 11, so no report scope can be chosen.
                if ((this.mActClass == "D") || (this.mActClass == "P"))
                {
                    this.tabOrder.Controls.Remove(this.tabPageTaiwanFuture);
                    this.tabOrder.Controls.Remove(this.tabPageTaiwanOption);
                    this.tabOrder.Controls.Remove(this.tabPageWorldFuture);
                    this.tabOrder.Controls.Remove(this.tabPageGLOpt);
                    this.ShowOrder.Visible = true;
                    this.radioButton1.Enabled = false;
                    this.radioButton2.Enabled = false;
                    this.radioButton1.Checked = false;
                    this.radioButton2.Checked = false;
                    this.button9.Enabled = false;
                    this.radioButton4.Enabled = false;
                    this.radioButton5.Enabled = false;
                    this.radioButton4.Checked = false;
                    this.radioButton5.Checked = false;
                    this.button10.Enabled = false;
                    this.radioButton6.Enabled = false;
                    this.radioButton7.Enabled = false;
                    this.radioButton6.Checked = false;
                    this.radioButton7.Checked = false;
                    this.button11.Enabled = false;
                }
                // G accounts keep only the world-market tabs. The second radio of each pair (2, 5
                // and 7) is forced on, and the first is disabled and cleared.
                if (this.mActClass == "G")
                {
                    this.tabOrder.Controls.Remove(this.tabPageTaiwanFuture);
                    this.tabOrder.Controls.Remove(this.tabPageTaiwanOption);
                    this.radioButton1.Enabled = false;
                    this.radioButton1.Checked = false;
                    this.radioButton2.Enabled = true;
                    this.radioButton2.Checked = true;
                    this.radioButton4.Enabled = false;
                    this.radioButton4.Checked = false;
                    this.radioButton5.Enabled = true;
                    this.radioButton5.Checked = true;
                    this.radioButton6.Enabled = false;
                    this.radioButton6.Checked = false;
                    this.radioButton7.Enabled = true;
                    this.radioButton7.Checked = true;
                }
                // T is the mirror case: the world tabs are removed, and the first radio of each
                // pair (1, 4 and 6) is forced on while the second is disabled.
                if (this.mActClass == "T")
                {
                    this.tabOrder.Controls.Remove(this.tabPageWorldFuture);
                    this.tabOrder.Controls.Remove(this.tabPageGLOpt);
                    this.radioButton1.Enabled = true;
                    this.radioButton1.Checked = true;
                    this.radioButton2.Enabled = false;
                    this.radioButton2.Checked = false;
                    this.radioButton4.Enabled = true;
                    this.radioButton4.Checked = true;
                    this.radioButton5.Enabled = false;
                    this.radioButton5.Checked = false;
                    this.radioButton6.Enabled = true;
                    this.radioButton6.Checked = true;
                    this.radioButton7.Enabled = false;
                    this.radioButton7.Checked = false;
                }
            }
            // These removals apply to every company, so the Taiwan, margin and open-interest pages
            // are never shown. Removing a page that the Rensaren branch already took out changes
            // nothing, and radio states set above stay on the detached pages.
            this.tabOrder.Controls.Remove(this.tabPageTaiwanFuture);
            this.tabOrder.Controls.Remove(this.tabPageTaiwanOption);
            this.tabOrder.Controls.Remove(this.tabPageMargin);
            this.tabOrder.Controls.Remove(this.tabPageOI);
            this.tabOrder.Controls.Remove(this.tabPageOI2);
            // World futures becomes the selected page no matter which branch ran above.
            this.tabOrder.SelectedTab = this.tabPageWorldFuture;
            // InitializeControls and then XMLOrderInfoFill run only after the final set of tab
            // pages is fixed.
            this.InitializeControls();
            this.XMLOrderInfoFill();
        }
    }
}
