/*
 * A Windows Forms user control that holds the state for several order-entry tab pages and connects
 * it to the current login, shared order tables and market XML documents. The constructor first
 * reads identity and rights values from ClientLogin and stores the caller's tables and XML inputs.
 * It then builds the designer controls, themes some buttons, sets up two report tables with the
 * same shape, and starts a one-minute timer. Dispose undoes the two process-wide hooks that the
 * constructor creates: the static ReportGrid subscription and the running timer3.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using C1.Win.C1FlexGrid;
using ClientLogin = Jalnotec.Client.ClientLogin;
using System.Xml;
using FSCAPIATLLib;
using SourceGrid2;
using SourceGrid2.Cells.Real;
using System.Net;
using System.IO.Compression;
using System.Xml.Xsl;

namespace Jalnotec.Order
{
    public partial class UCMandateRensaren : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The identity strings here are copied from ClientLogin.CurrentClientLogin once, in the
        /// constructor. Later changes to the login object do not reach them until a new control is
        /// built.
        /// </summary>
        private string mUK;
        private string mLoginName;
        private string mUserName;
        private string mCompany;
        /// <summary>
        /// This holds the same DataTable instance the caller passed by ref, so rows changed through
        /// this field are seen by the caller. If the caller later points its own variable at a
        /// different table, this field still holds the old one.
        /// </summary>
        private DataTable dtReports;
        private string mIDNO;
        private string mACTNO;
        /// <summary>
        /// Unlike SendOrderTIMFlag, which is decided from RealClientLogin, this value comes from
        /// CurrentClientLogin.
        /// </summary>
        private string mActRight;

        #region 控制項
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
        private System.Windows.Forms.ComboBox comboBoxTaiwanFutureMonth;
        private System.Windows.Forms.ComboBox comboBoxTaiwanFutureName;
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
        private System.Windows.Forms.TabPage tabPageWorldFuture;
        private System.Windows.Forms.TextBox textBoxWorldFuturePrice;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxWorldFutureQuantity;
        private System.Windows.Forms.ComboBox comboBoxWorldFutureMonth;
        private System.Windows.Forms.ComboBox comboBoxWorldFutureName;
        private System.Windows.Forms.Button buttonWorldFutureOrder;
        private System.Windows.Forms.Label labelAccount;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.ComboBox comboBoxAccount;
        private System.Windows.Forms.Label comList;
        private System.Windows.Forms.Label labComShow;
        private Jalnotec.UI.EventMessageBox eMsgBox;
        private System.Windows.Forms.Button btnReset;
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
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label comList2;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton radioButtonSellOpt2;
        private System.Windows.Forms.RadioButton radioButtonBuyOpt2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton OptPut2;
        private System.Windows.Forms.RadioButton OptCall2;
        private System.Windows.Forms.ComboBox comboBoxStrikePrice2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// The constructor replaces whatever this field holds with a new System.Timers.Timer. Its
        /// Elapsed handler therefore runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer timer3;
        private System.Windows.Forms.Timer secTimer;
        private System.Windows.Forms.Timer secTimerOpt;
        private System.Windows.Forms.Button button3;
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
        private fsButton.fsButton fsButton1;
        private fsButton.fsButton fsButton2;
        private fsButton.fsButton fsButton4;
        private fsButton.fsButton fsButton5;
        private fsButton.fsButton fsButton3;
        private fsButton.fsButton fsButton6;
        private fsButton.fsButton fsButton7;
        private fsButton.fsButton fsButton8;
        private fsButton.fsButton fsButton9;
        private fsButton.fsButton fsButton10;
        private fsButton.fsButton fsButton12;
        private fsButton.fsButton fsButton11;
        private fsButton.fsButton fsButton13;
        private fsButton.fsButton fsButton14;
        private fsButton.fsButton fsButton15;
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
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Timers.Timer timer2;
        private System.Windows.Forms.CheckBox FCHK_Enter;
        private System.Windows.Forms.CheckBox OCHK_Enter;
        private System.Windows.Forms.CheckBox GLCHK_Enter;
        private System.Timers.Timer OrderTimer;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.TabPage tabPageMargin;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TabPage tabPageOI;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton5;
        private SourceGrid2.Grid grid1;
        /// <summary>
        /// This field is public, so code outside the control can swap the header visual model that
        /// the grid uses.
        /// </summary>
        public SourceGrid2.VisualModels.Header modelColHeader;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.TabPage tabPageOI2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.RadioButton radioButton6;
        private SourceGrid2.Grid grid2;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label54;
        /// <summary>
        /// This field is also public, so other code can replace the title visual model.
        /// </summary>
        public SourceGrid2.VisualModels.Common l_TitleModel;
        private System.Windows.Forms.RadioButton OptCall;
        private System.Windows.Forms.ComboBox comboBoxOptionMonth1;
        private System.Windows.Forms.ComboBox comboBoxOptionName;
        private System.Windows.Forms.ComboBox comboBoxOptionMonth2;
        #endregion

        /// <summary>
        /// Set once from the constructor's sendURL argument and not changed anywhere in this class
        /// body.
        /// </summary>
        private string msendURL;
        #region Form公用參數
        /// <summary>
        /// These members are public and mutable, so any holder of the control can change them, the
        /// flag values included.
        /// </summary>
        public CERT cert;
        public FSCAPIATLLib.KENCAPIClass Psc;
        public int CAErrorCode;
        /// <summary>
        /// Each flag value below is a distinct power of two, so they can be combined with bitwise
        /// OR without clashing. For example, 2 | 16 gives 18, and 18 &amp; 16 is non-zero.
        /// </summary>
        public int FS_FLAG_DETACHMSG = 16384;
        public int FSCAPI_FLAG_SELCERT_AUTO = 2;
        public int FSCAPI_FLAG_SELCERT_AFTER = 4;
        public int FSCAPI_FLAG_SELCERT_CHECKVALID = 16;
        public int FSCAPI_FLAG_SELCERT_MANUAL = 1;
        public int FS_FLAG_CERT_ATTACHALL = 512;
        /// <summary>
        /// The four profile strings start empty and are not filled in by the constructor.
        /// </summary>
        public string PRF_CA_SUBJECT = "";
        public string PRF_CA_CN = "";
        public string PRF_CA_FLAG = "";
        public string PRF_USER_CA_FLAG = "";
        /// <summary>
        /// CXLKey starts at 0. CXLOrdno is a string that starts as "0", so any test against it must
        /// compare text, not a number.
        /// </summary>
        public int CXLKey;
        public string CXLOrdno = "0";
        #endregion

        #region CompareMinUnit 變數
        /// <summary>
        /// Each control instance gets its own set of check objects. They are created by field
        /// initializers, which run before the constructor body.
        /// </summary>
        clsTimcomymChk TimcomymChk = new clsTimcomymChk();
        clsFuturecomymChk FuturecomymChk = new clsFuturecomymChk();
        clsOptcomymChk OptcomymChk = new clsOptcomymChk();
        clsGLOPTXMLChk GLOPTXMLChk = new clsGLOPTXMLChk();
        /// <summary>
        /// This flag is a string, not a bool, so checks must match the exact text such as "0".
        /// </summary>
        string ChangeChk = "0";
        #endregion

        #region 變數
        /// <summary>
        /// A new QuotationBoard is created for every control, in the field initializers, before any
        /// login data is read.
        /// </summary>
        public Jalnotec.Stocks.QuotationBoard qbTest = new Jalnotec.Stocks.QuotationBoard();
        /// <summary>
        /// The constructor sets this to 0 explicitly, although the field would already be 0 by
        /// default.
        /// </summary>
        private int XMLLoadChk;
        //台指
        private System.Xml.XmlDocument XmlFbmcob = new System.Xml.XmlDocument();
        //選擇權
        private System.Xml.XmlDocument XmlFbmrfo = new System.Xml.XmlDocument();
        //期選行情
        private System.Xml.XmlDocument XmlGLWeb = new System.Xml.XmlDocument();
        /// <summary>
        /// The constructor fills this and XmlGLWeb with separate parsed copies of the same GLXML
        /// input. Editing one of them changes neither the other nor the caller's document.
        /// </summary>
        private System.Xml.XmlDocument XmlGLWeb2 = new System.Xml.XmlDocument();
        /// <summary>
        /// This transform is created empty here. No stylesheet is loaded in the constructor.
        /// </summary>
        System.Xml.Xsl.XslTransform XslGLWeb = new System.Xml.Xsl.XslTransform();
        //行情
        System.Xml.XmlDocument logininfoXML = new System.Xml.XmlDocument();
        /// <summary>
        /// These two documents are filled only when IsAsia is true. Otherwise they stay as the
        /// empty XmlDocuments created here.
        /// </summary>
        private System.Xml.XmlDocument XmlGLOptWeb = new System.Xml.XmlDocument();
        private System.Xml.XmlDocument XmlGLOptWeb2 = new System.Xml.XmlDocument();
        System.Xml.Xsl.XslTransform XslGLOptWeb = new System.Xml.Xsl.XslTransform();
        /// <summary>
        /// Constructed in a field initializer with a bare file name, so this runs before the
        /// constructor body. If it throws, the control is never built.
        /// </summary>
        private FenrenoSwitch fenrenoSwitch = new FenrenoSwitch("WorldFutureList.xml");
        //刪單 
        private System.Collections.ArrayList qbTemp;
        private System.Collections.ArrayList NameTemp;
        private System.Collections.ArrayList QtyTemp;
        //委託
        private string OrderStatus = "";
        public string mActClass = "";

        //多委託
        private DataTable MutiOrder;
        private DataTable GLMutiOrder;
        /// <summary>
        /// Holds no thread until something assigns it; the constructor leaves it null.
        /// </summary>
        private Thread thdTemp;
        //OI
        private System.Data.DataTable OIReports = new System.Data.DataTable("fotord");
        private System.Data.DataTable OIReports2 = new System.Data.DataTable("fotord");

        /// <summary>
        /// These four strings start empty rather than null, so they can be concatenated or compared
        /// before anything sets them.
        /// </summary>
        private string DComno = "";
        private string DComym = "";
        private string DStkprice = "";
        private string DQTY = "";

        /// <summary>
        /// Defaults to "Tandem". The constructor switches it to "Speedy" when the CanNotice
        /// special-function right is anything other than RightOff.
        /// </summary>
        public string SendOrderTIMFlag = "Tandem";
        private SpeedyOrder OrderCHK = new SpeedyOrder();
        private System.Xml.XmlDocument countXMLDOC = new System.Xml.XmlDocument();
        /// <summary>
        /// The string flags below use text values such as "0" and "1" as on/off markers, so they
        /// must be compared as exact strings.
        /// </summary>
        private string tabOrderSelectedTab = "1";
        private string WriteLogFileStr = "";
        private string POrdnoList = "";
        private string CanTrace = "1";
        private string ShowMargin_DO_Flaq = "0";
        private string SetDataToGrid2_DO_Flaq = "0";
        private string SetDataToGrid_DO_Flaq = "0";
        /// <summary>
        /// Until it is assigned, gDT holds DateTime.MinValue and WriteLogFileFlag holds false.
        /// </summary>
        private DateTime gDT;
        private bool WriteLogFileFlag;
        /// <summary>
        /// Public, so code outside the control can read or set it directly.
        /// </summary>
        public bool ProcessKeyEventArgsTemp;
        #endregion 

        /// <summary>
        /// tableReports, UmutiOrder and UGLmutiOrder are taken by ref but never reassigned. Only
        /// their references are stored. Of the XML inputs, GLXML and GLOPTXML are copied by
        /// reparsing, while FutureXML and OptXML are stored as shared references. GLOPTXML is read
        /// only when IsAsia is true.
        /// </summary>
        public UCMandateRensaren(ref DataTable tableReports, string sendURL, XmlDocument FutureXML, XmlDocument OptXML, XmlDocument GLXML, ref DataTable UmutiOrder, ref DataTable UGLmutiOrder, XmlDocument GLOPTXML)
        {
            // This check uses RealClientLogin, while the identity values below come from
            // CurrentClientLogin. The two sources may differ.
            if (ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.CanNotice) != ClientLogin.SpecFuncRightLevel.RightOff)
            {
                SendOrderTIMFlag = "Speedy";
            }
            // Subscribing to a static event makes the event keep a reference to this instance. The
            // matching unsubscribe in Dispose is what allows the control to be collected.
            ReportGrid.ProcessSOrder_QTY_Fill_Event += new ReportGrid.ProcessSOrder_QTY_Fill(QTY_Fill);
            mUK = ClientLogin.CurrentClientLogin.xmlUK;
            mLoginName = ClientLogin.CurrentClientLogin.LoginName;
            mUserName = ClientLogin.CurrentClientLogin.xmlUserName;
            mCompany = ClientLogin.CurrentClientLogin.xmlCOMPANY;
            mActRight = ClientLogin.CurrentClientLogin.ActRight;
            mActClass = ClientLogin.CurrentClientLogin.ActClass;
            MutiOrder = UmutiOrder;
            GLMutiOrder = UGLmutiOrder;
            // This runs only when the shared table has exactly 14 columns. A fresh 14-column table
            // gets "source" as its 15th column. A second control built on the same table then sees
            // 15 columns and adds nothing, so no duplicate-name exception occurs. Tables with any
            // other column count, such as 13 or 16, are left unchanged.
            if (GLMutiOrder.Columns.Count == 14) GLMutiOrder.Columns.Add("source", typeof(System.String));
            mIDNO = ClientLogin.CurrentClientLogin.IDNO;
            mACTNO = ClientLogin.CurrentClientLogin.Actno;
            dtReports = tableReports;
            XMLLoadChk = 0;
            msendURL = sendURL;
            qbTemp = new System.Collections.ArrayList();
            NameTemp = new System.Collections.ArrayList();
            QtyTemp = new System.Collections.ArrayList();
            // The ArrayLists and login fields are already set before this call, so handlers wired
            // up during component setup can read them.
            InitializeComponent();
            // The theme assignments come after InitializeComponent and apply to eight buttons. The
            // other fsButtons keep whatever theme they already have.
            fsButton1.ButtonTheme = fsButton.fsButton.Themes.Theme4;
            fsButton2.ButtonTheme = fsButton.fsButton.Themes.Theme4;
            fsButton6.ButtonTheme = fsButton.fsButton.Themes.Theme4;
            fsButton7.ButtonTheme = fsButton.fsButton.Themes.Theme4;
            fsButton11.ButtonTheme = fsButton.fsButton.Themes.Theme4;
            fsButton12.ButtonTheme = fsButton.fsButton.Themes.Theme4;
            GLOptBuy.ButtonTheme = fsButton.fsButton.Themes.Theme4;
            GLOptSell.ButtonTheme = fsButton.fsButton.Themes.Theme4;
            // LoadXml(OuterXml) serializes and reparses GLXML into independent documents. Changes
            // made to XmlGLWeb or XmlGLWeb2 therefore do not reach the caller's GLXML, and each
            // copy can be edited separately.
            XmlGLWeb.LoadXml(GLXML.OuterXml);
            XmlGLWeb2.LoadXml(GLXML.OuterXml);
            // Plain assignment shares the caller's document instances, unlike the copies above.
            // Changes made through XmlFbmcob or XmlFbmrfo are visible to the code that passed them
            // in.
            XmlFbmcob = FutureXML;
            XmlFbmrfo = OptXML;
            // When IsAsia is false, GLOPTXML is not read at all, so a null argument does not fail
            // here.
            if (IsAsia)
            {
                XmlGLOptWeb.LoadXml(GLOPTXML.OuterXml);
                XmlGLOptWeb2.LoadXml(GLOPTXML.OuterXml);
            }
            #region OI reports初始設定
            // Every column is a string, so the default sort on trddt and ordno is textual. For
            // example, ordno "10" sorts before "9", and dates sort in time order only if they are
            // stored in a fixed-width, year-first form.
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
            // With CaseSensitive set, sorting, Select and filters treat "a" and "A" as different
            // values.
            OIReports.CaseSensitive = true;
            OIReports.DefaultView.Sort = "trddt,ordno";

            // OIReports2 gets the same column list, order, case rule and sort as OIReports. Code
            // that moves rows between them depends on the two schemas matching.
            OIReports2 = new System.Data.DataTable("fotord");
            OIReports2.Columns.Add("button", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("ordno", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("trddt", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("ps", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("qty", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("comno", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("comym", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("stkprice", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("cp", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("trdprc1", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("prtlos", System.Type.GetType("System.String"));
            OIReports2.Columns.Add("mktprc1", System.Type.GetType("System.String"));
            OIReports2.CaseSensitive = true;
            OIReports2.DefaultView.Sort = "trddt,ordno";
            #endregion


            // SetupColors runs after both OI tables and the designer controls exist, so it can
            // reference either of them.
            SetupColors();
            timer3 = new System.Timers.Timer();
            // 1000 * 60 is 60000 milliseconds, so WriteLogFile_Elapsed fires about once a minute.
            // It runs on a thread-pool thread, because no SynchronizingObject is set on this new
            // timer.
            timer3.Interval = 1000 * 60;
            timer3.Elapsed += new System.Timers.ElapsedEventHandler(WriteLogFile_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timer3)).EndInit();
            // Once started, the timer keeps firing until Dispose stops it, even if the control is
            // never shown.
            timer3.Start();
        }

        /// <summary>
        /// The components container and timer3 are disposed here, and the static ReportGrid handler
        /// is detached. Other objects that were never added to the container are not disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing with a new delegate still works, because C# delegate equality compares
                // the target and method rather than the instance. This instance's QTY_Fill is the
                // one that gets removed.
                ReportGrid.ProcessSOrder_QTY_Fill_Event -= new ReportGrid.ProcessSOrder_QTY_Fill(QTY_Fill);
                // The null check protects Dispose from failing if construction threw before timer3
                // was assigned.
                if (timer3 != null)
                {
                    timer3.Stop();
                    timer3.Dispose();
                }
            }
            // The components container is disposed only on an explicit dispose, not when called
            // from a finalizer with disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 觸發事件
        /// <summary>
        /// These instance events are null until something subscribes, so raising them needs a null
        /// check.
        /// </summary>
        public event ClickChangeHandler MutiOrderSend;
        public event ClickChangeHandler2 SendOrderEvent;
        public event ClickChangeHandler2 DC_MP;
        #endregion

        #region 憑證
        /// <summary>
        /// Being static, these events are shared by every instance of the control. Handlers
        /// attached to them stay referenced until they are explicitly removed.
        /// </summary>
        public static event ProcessOrder_CA_Check ProcessOrder_CA_Check_Event;
        public static event ProcessOrder_Del_Order ProcessOrder_Del_Order_Event;


        /// <summary>
        /// Like the events above, these are null when nothing has subscribed.
        /// </summary>
        public event SendOrder_API SendOrder_API_Event;
        public event SendCancelOrderALL_API SendCancelOrderALL_API_Event;

        /// <summary>
        /// The six request fields start null and are not assigned in the constructor.
        /// </summary>
        HttpWebRequest request;
        HttpWebRequest request2;
        HttpWebRequest request3;
        HttpWebRequest request4;
        HttpWebRequest request5;
        HttpWebRequest request6;
        #endregion

    }
}
