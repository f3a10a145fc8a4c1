/*
 * Shows a user's order reports in two grids and checks for a signing certificate. The constructor
 * copies the current login's identity fields and keeps the two report tables it is given. For the
 * HK company only, it also creates the signing component and loads the product checkers. It then
 * subscribes to static events for the certificate check and cancel-all, and binds and formats both
 * grids. CA_Check_Event tries up to three certificate subject and CN pairs in turn and shows the
 * outcome in CertMsg. CA_Check_Even2t builds the CN format for one account from whichever subject
 * that check settled on.
 */
using Jalnotec.Stocks;
using System;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.UI;
using Jalnotec.Common;
using System.Xml;
using FSCAPIATLLib;
using System.Text;
using SourceGrid2;
using Jalnotec.Messages;
namespace Jalnotec.Order
{
	public partial class ReportGrid : System.Windows.Forms.UserControl
	{
        private System.ComponentModel.IContainer components;
        private string mUK;
        private string mLoginName;
        private string mUserName;
        private string mCompany;
        private DataTable dtReports;
        private string mIDNO;
        private string mACTNO;
        private string mActRight;
        private DataTable TempReply;
        private DataTable E4Reply;
        private ContextMenu contextMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        /// <summary>
        /// Signing component; it is assigned only in the constructor's HK branch, so CA_Check_Event
        /// needs that branch to have run.
        /// </summary>
        public FSCAPIATLLib.KENCAPIClass Psc = null;
        public int CAErrorCode = 0;
        private Jalnotec.UI.EventMessageBox eMsgBox;
        public event ClickChangeHandler2 MutiSendOrderEvent;
        private string msendURL;
        CERT cert;

        private Thread thdTemp; //SPEEDY SEND SUBMIT ORDER Thread處理
        public string mActClass = "";
        private int CXLKey = 0;


        public static Jalnotec.Client.ClientLogin CurrentClientLogin;
        public static event ProcessSOrder_QTY_Fill ProcessSOrder_QTY_Fill_Event;

        public event SendCancelOrderALL_API SendCancelOrderALL_API_Event;
        public event SendCancelOrderSingle_API SendCancelOrderSingle_API_Event;

        public event ClickChangeHandler ClickChangeEvent;


        // The event that will be sent when on _load is done
        public event FormOnloadHandler FormOnloadEvent;
        public string FontSizeValue = "S";
  
        /// <summary>
        /// Bit flags for the signing calls are combined with OR; CA_Check_Event passes 512 | 16 | 2
        /// = 530.
        /// </summary>
        public int FS_FLAG_DETACHMSG = 0x4000;	//DETACH訊息版
        public int FSCAPI_FLAG_SELCERT_AUTO = 2;	//挑選憑證（一張憑證直接挑選，多張由使用者選擇）（預設值）
        public int FSCAPI_FLAG_SELCERT_AFTER = 4;	//挑選憑證（先做簽章後，多張由使用者選擇）
        public int FSCAPI_FLAG_SELCERT_CHECKVALID = 16;	//挑選之憑證需有效
        public int FSCAPI_FLAG_SELCERT_MANUAL = 1;	//挑選憑證（由使用者選擇）
        public int FS_FLAG_CERT_ATTACHALL = 512;//包含原文		
        /// <summary>
        /// PRF_CA_SUBJECT and PRF_CA_CN are set by CA_Check_Event to the last pair it tried, and
        /// CA_Check_Even2t reads the subject to choose a CN format.
        /// </summary>
        public string PRF_CA_SUBJECT = "", PRF_CA_CN = "", PRF_CA_FLAG = "", PRF_USER_CA_FLAG = "";
        clsTimcomymChk TimcomymChk = new clsTimcomymChk();
        clsFuturecomymChk FuturecomymChk = new clsFuturecomymChk();
        clsOptcomymChk OptcomymChk = new clsOptcomymChk();
        XmlDocument XmlFbmcob = new XmlDocument();
        XmlDocument XmlFbmrfo = new XmlDocument();
        XmlDocument XmlGLWeb = new XmlDocument();
        XmlDocument XmlGLWeb2 = new XmlDocument();
        System.Xml.Xsl.XslTransform XslGLWeb = new System.Xml.Xsl.XslTransform();
        XmlDocument logininfoXML = new XmlDocument();
        FenrenoSwitch fenrenoSwitch = new FenrenoSwitch("WorldFutureList.xml");

        string OrderStatus = "";
        string CXLOrdno = "0";
        string POrdnoList = "";
        string CanTrace = "1";

        DataTable mDtReports;
        DataTable mTempDtReports;
        DataTable mTempDtReports2;
        System.Collections.ArrayList myAL = new System.Collections.ArrayList();
        System.Collections.ArrayList myALFlag = new System.Collections.ArrayList();
        SpeedyOrder OrderCHK = new SpeedyOrder();
        private System.Windows.Forms.Button mButton = new System.Windows.Forms.Button();
        private SourceGrid2.Grid grid1;
        private SourceGrid2.Grid grid2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// Starts as "Tandem" and becomes "Speedy" in the constructor unless the login's TandemSend
        /// right is Denied.
        /// </summary>
        public string SendOrderTIMFlag = "Tandem";
        private XmlDocument countXMLDOC = new XmlDocument();
        public SourceGrid2.VisualModels.Common l_TitleModel = null;
        public SourceGrid2.VisualModels.Common l_TitleModel2 = null;
        public SourceGrid2.VisualModels.Header modelColHeader;
        public SourceGrid2.VisualModels.Header modelColHeader2;
        public SourceGrid2.VisualModels.Header Header;
        public SourceGrid2.VisualModels.Header Header2;
        private Button button7;
        private Button button6;
        private Label CertMsg;
        private System.Windows.Forms.Timer OrderTimer;
        private CheckBox DelCHK;
        private fsButton.fsButton fsButton4;
        private TextBox textBox1;
        private ComboBox comboBox2;
        private Label MsgLabel;
        private Button button3;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid2;
        private CheckBox checkBox1;
        private CheckBox checkBox3;
        private Button button4;
        public System.Windows.Forms.Timer timer4;
        private System.Timers.Timer timer2;
        private PictureBox _picBkg;
        private PictureBox _picBkg2;
        private bool OMSRecover = true;
        private bool timer2Flag = false;
        /// <summary>
        /// Neither ref parameter is reassigned here. The grids bind to each table's DefaultView, so
        /// rows that callers later add to or change in these same tables appear in the grids.
        /// </summary>
        public ReportGrid(ref DataTable dtReport,ref DataTable dtReportOld, string sendURL, XmlDocument FutureXML, XmlDocument OptXML, XmlDocument GLXML)
        {
            // Any right level other than Denied switches order sending to "Speedy".
            if (Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.TandemSend) != Jalnotec.Client.ClientLogin.SpecFuncRightLevel.Denied)
            {
                SendOrderTIMFlag = "Speedy";
            }

            // These values are copied once at construction; a later change to CurrentClientLogin
            // does not reach this control.
            this.mUK = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK;
            this.mLoginName = Jalnotec.Client.ClientLogin.CurrentClientLogin.LoginName;
            this.mUserName = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUserName;
            this.mCompany = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlCOMPANY;
            this.mActRight = Jalnotec.Client.ClientLogin.CurrentClientLogin.ActRight;
            this.mActClass = Jalnotec.Client.ClientLogin.CurrentClientLogin.ActClass;
            this.mIDNO = Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO;
            this.mACTNO = Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno;
            this.mDtReports = dtReport;
            this.mTempDtReports2 = dtReportOld;
            // Called before any control below is touched.
            InitializeComponent();
            // XmlGLWeb keeps the caller's document itself, while XmlGLWeb2 is parsed afresh from
            // its OuterXml. Editing one therefore leaves the other unchanged.
            this.XmlGLWeb = GLXML;
            this.XmlGLWeb2.LoadXml(GLXML.OuterXml);
            this.XmlFbmcob = FutureXML;
            this.XmlFbmrfo = OptXML;
            this.msendURL = sendURL;

            // Outside HK, Psc stays null and the XSL and checker loading is skipped.
            if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.HK)
            {
                Psc = new KENCAPIClass();
                // Code page 950 is the Traditional Chinese (Big5) Windows code page.
                Psc.SetCodePage(950);
                string path = Jalnotec.Common.AppSets.ExecuteDirectory + "\\Data\\fbmcobkind_AP.xsl";
                path = path.Replace("\\", "/");
                this.XslGLWeb.Load("file:///" + path.ToString(), new XmlUrlResolver());
                // The future checker gets both GL documents and the compiled XSL; the other two
                // checkers each get only their own XML.
                this.FuturecomymChk.InitLoadXml(this.XmlGLWeb, this.XmlGLWeb2, this.XslGLWeb);
                this.TimcomymChk.InitLoadXml(this.XmlFbmcob);
                this.OptcomymChk.InitLoadXml(this.XmlFbmrfo);
            }

            //-------------------------------文字顯示設定
            InitializeControl();

            // The null check avoids invoking the event when no handler is attached.
            if (FormOnloadEvent != null)
            {
                FormOnloadEvent();
            }

            // These are static events, so every constructed ReportGrid adds its own handler, and
            // each raise reaches all of them.
            UCMandateRensaren.ProcessOrder_CA_Check_Event +=new UCMandateRensaren.ProcessOrder_CA_Check(CA_Check_Event);
            UCMandateRensaren.ProcessOrder_Del_Order_Event +=new UCMandateRensaren.ProcessOrder_Del_Order(CancelAllevent);
              
            // Column indexes below follow the table's column order, so the table must have at
            // least 26 columns or the Cols[25] lines fail.
            c1FlexGrid1.DataSource = mDtReports.DefaultView;
            c1FlexGrid1.Cols[0].Caption = "刪";
            c1FlexGrid1.Cols[1].Caption = "改";
            c1FlexGrid1.Cols[2].Caption = "時間";
            c1FlexGrid1.Cols[3].Caption = "買賣別";
            c1FlexGrid1.Cols[4].Caption = "價格";
            c1FlexGrid1.Cols[5].Caption = "成交量";
            c1FlexGrid1.Cols[6].Caption = "成交均價";
            c1FlexGrid1.Cols[7].Caption = "狀態";
            c1FlexGrid1.Cols[8].Caption = "委託量";
            c1FlexGrid1.Cols[9].Caption = "取消量";
            c1FlexGrid1.Cols[10].Caption = "單號";
            c1FlexGrid1.Cols[11].Caption = "代碼";
            c1FlexGrid1.Cols[12].Caption = "年月";
            c1FlexGrid1.Cols[13].Caption = "C / P";
            c1FlexGrid1.Cols[14].Caption = "履約價";
            c1FlexGrid1.Cols[15].Caption = "單別";
            c1FlexGrid1.Cols[16].Caption = "觸發價";
            
            // Columns 17 to 24 are kept in the bound data but hidden; column 25 (exchange) is
            // shown again after them.
            c1FlexGrid1.Cols[17].Visible = false;
            c1FlexGrid1.Cols[18].Visible = false;
            c1FlexGrid1.Cols[19].Visible = false;
            c1FlexGrid1.Cols[20].Visible = false;
            c1FlexGrid1.Cols[21].Visible = false;
            c1FlexGrid1.Cols[22].Visible = false;
            c1FlexGrid1.Cols[23].Visible = false;
            c1FlexGrid1.Cols[24].Visible = false;
            
            c1FlexGrid1.Cols[25].Caption = "交易所";
            c1FlexGrid1.Cols[25].Visible = true;
           
           

            for (int i = 0; i < c1FlexGrid1.Cols.Count; i++)
            {
                // Column 7, the status text, is left-aligned; every other column is centered.
                if (i != 7)
                {
                    c1FlexGrid1.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                }
                else
                {
                    c1FlexGrid1.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                }
            }

            // OwnerDraw lets an owner-draw handler paint the cells instead of the default
            // rendering.
            c1FlexGrid1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            
            c1FlexGrid1.Cols[0].Width = 24;
            c1FlexGrid1.Cols[1].Width = 24;
            c1FlexGrid1.Cols[2].Width = 54;
            c1FlexGrid1.Cols[3].Width = 45;
            c1FlexGrid1.Cols[4].Width = 55;
            c1FlexGrid1.Cols[5].Width = 45;
            c1FlexGrid1.Cols[6].Width = 60;
            c1FlexGrid1.Cols[7].Width = 78;
            c1FlexGrid1.Cols[8].Width = 45;
            c1FlexGrid1.Cols[9].Width = 45;
            c1FlexGrid1.Cols[10].Width = 55;
            c1FlexGrid1.Cols[11].Width = 43;
            c1FlexGrid1.Cols[12].Width = 45;
            c1FlexGrid1.Cols[13].Width = 30;
            c1FlexGrid1.Cols[14].Width = 48;
            c1FlexGrid1.Cols[15].Width = 36;
            c1FlexGrid1.Cols[16].Width = 50;
            // Hidden columns 17 to 24 keep their default width, since they are never displayed.
            c1FlexGrid1.Cols[25].Width = 50;
            c1FlexGrid1.Rows.DefaultSize=24;
           
            // The second grid shows the old report table; its columns 11, 12, 15 and 16 are
            // hidden, and the rest are centered.
            c1FlexGrid2.DataSource = mTempDtReports2.DefaultView;
            c1FlexGrid2.Cols[0].Caption = "單號";
            c1FlexGrid2.Cols[1].Caption = "代碼";
            c1FlexGrid2.Cols[2].Caption = "年月";
            c1FlexGrid2.Cols[3].Caption = "C / P";
            c1FlexGrid2.Cols[4].Caption = "履約價";
            c1FlexGrid2.Cols[5].Caption = "單別";
            c1FlexGrid2.Cols[6].Caption = "B / S";
            c1FlexGrid2.Cols[7].Caption = "成量";
            c1FlexGrid2.Cols[8].Caption = "成交價";
            c1FlexGrid2.Cols[9].Caption = "成交時間";
            c1FlexGrid2.Cols[10].Caption = "帳號";
            c1FlexGrid2.Cols[11].Visible = false;
            c1FlexGrid2.Cols[12].Visible = false;
            c1FlexGrid2.Cols[13].Caption = "互抵量";
            c1FlexGrid2.Cols[14].Caption = "剩餘量";
            c1FlexGrid2.Cols[15].Visible = false;
            c1FlexGrid2.Cols[16].Visible = false;

            for (int i = 0; i < c1FlexGrid2.Cols.Count; i++)
            {
                c1FlexGrid2.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            }

            c1FlexGrid2.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;

            c1FlexGrid2.Cols[0].Width = 65;
            c1FlexGrid2.Cols[1].Width = 50;
            c1FlexGrid2.Cols[2].Width = 50;
            c1FlexGrid2.Cols[3].Width = 50;
            c1FlexGrid2.Cols[4].Width = 50;
            c1FlexGrid2.Cols[5].Width = 50;
            c1FlexGrid2.Cols[6].Width = 50;
            c1FlexGrid2.Cols[7].Width = 50;
            c1FlexGrid2.Cols[8].Width = 50;
            c1FlexGrid2.Cols[9].Width = 70;
            c1FlexGrid2.Cols[10].Width = 80;
            c1FlexGrid2.Cols[13].Width = 50;
            c1FlexGrid2.Cols[14].Width = 50;
            c1FlexGrid2.Rows.DefaultSize = 24;
           
             // Runs last, after both grids are bound and formatted.
             XMLOrderInfoFill();
             
        }
        /// <summary>
        /// Finds the login for actno, takes its UK into mUK, and sets PRF_CA_CN for that login's
        /// IDNO. The CN format depends on PRF_CA_SUBJECT, which is empty until CA_Check_Event has
        /// run, so before then the else branch is taken.
        /// </summary>
        private void CA_Check_Even2t(string actno)
        {

            Jalnotec.Client.ClientLogin loginClient = (Jalnotec.Client.ClientLogin)Jalnotec.Client.ClientLogin.ClientLoginList[actno];
            mUK = loginClient.xmlUK;
            try
            {
                // Only the subject ending in OU=ESTOCK uses the bare IDNO, e.g. IDNO A123 gives
                // "CN = A123". Any other subject gives "CN = TWA123" plus the fixed suffix.
                if (PRF_CA_SUBJECT == "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n")
                {
                    PRF_CA_CN = "CN = " + loginClient.IDNO;
                }
                else
                {
                    PRF_CA_CN = "CN = TW" + loginClient.IDNO + " Obbera";
                }
            }
            catch (Exception ep)
            {
                Console.WriteLine(ep.Message);
                if (PRF_CA_SUBJECT == "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n")
                {
                    PRF_CA_CN = "CN = " + loginClient.IDNO;
                }
                else
                {
                    PRF_CA_CN = "CN = TW" + loginClient.IDNO + " Obbera";
                }
            }
        }
        //-------------------------------------------------------
        private void CA_Check_Event()
        {
            
            PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=OBBERA-CA\nOU=OBBERA\n";
            PRF_CA_CN = "CN = TW" + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO + " Obbera";

            string check;
            check = PRF_CA_SUBJECT + PRF_CA_CN;
            // The text "CHECK" is signed with flags 530, so the selected certificate must be
            // valid, a single one is picked automatically, and the content is attached.
            Psc.FSCAPISign("CHECK", check, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);

            if (Psc.GetErrorCode() != 0)
            {

                // Second attempt keeps the same CN format but uses a different issuer subject.
                PRF_CA_SUBJECT = "C=TW\nO=TaiOne International Ltd.\nOU=eLeader Global Class3 CA\nOU=OBBERA\n";
                PRF_CA_CN = "CN = TW" + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO + " Obbera";

                check = PRF_CA_SUBJECT + PRF_CA_CN;
                Psc.FSCAPISign("CHECK", check, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);

            }

            if (Psc.GetErrorCode() != 0)
            {

                // Third attempt uses the bare IDNO as CN, which matches the format CA_Check_Even2t
                // picks for this subject.
                PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n";
                PRF_CA_CN = "CN = " + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO;

                check = PRF_CA_SUBJECT + PRF_CA_CN;
                Psc.FSCAPISign("CHECK", check, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);

            }

            // The error code here belongs to the last sign call that ran, so zero means one of the
            // three attempts succeeded.
            if (Psc.GetErrorCode() != 0)
            {
                CertMsg.Text = "[*CA讀取失敗]";
                // The localized CAFail string replaces the literal set just before, so it is what
                // the user sees.
                CertMsg.Text = Jalnotec.Common.LocalString.GetString("CAFail");
                CertMsg.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                CertMsg.Text = "[*CA讀取成功]";
                // Likewise, the localized CASuccess string replaces the literal set just before.
                CertMsg.Text = Jalnotec.Common.LocalString.GetString("CASuccess");
                CertMsg.ForeColor = System.Drawing.Color.MidnightBlue;
            }

        }

    }
}
