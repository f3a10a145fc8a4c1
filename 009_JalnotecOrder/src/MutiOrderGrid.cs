/*
 * Holds a WinForms user control that keeps a basket of pending futures and options orders in a
 * DataTable shared with its caller, shows the basket in a SourceGrid2 grid, and sends either one
 * row or every checked row. New rows come from SetInformation with a quote board, which passes
 * them to GLFutureMutiOrder. After each change SetDataToGrid rebuilds every data row from the
 * table and keeps each row's key in a hidden last column. Before a send starts, the send and clear
 * handlers copy the grid's checkbox and account cells back into the table's select, actno and cno
 * columns. MutiOrder or MutiOrderSingle then runs on a new thread and routes rows as
 * pipe-delimited lines through SendOrder_API_Event, as signed XML posts, or as message objects. A
 * certificate check fills PRF_CA_SUBJECT and PRF_CA_CN, which the signed posts read, so it has to
 * run before them.
 */
namespace Jalnotec.Order
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using SourceGrid2;
	using Jalnotec.Messages;
	using Jalnotec.UI;
	using System.Xml;
	using FSCAPIATLLib;
	using System.IO;
	using Jalnotec.Client;
	using System.Drawing.Imaging;
	using System.Text;
	using Jalnotec.Common;
	/// <summary>
	/// MutiOrderGrid 的摘要描述。
	/// </summary>
	public class MutiOrderGrid : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Certificate signing component used by the CA checks and by the batch XML signing. The
        /// constructor sets its code page to 950 (Big5). After each FSCAPISign call, GetErrorCode
        /// is what decides whether a matching certificate was found.
        /// </summary>
        public FSCAPIATLLib.KENCAPIClass Psc;
        public int CAErrorCode = 0;

		#region 共用常數定義
		/// <summary>
		/// These flags are distinct powers of two, so adding them as the code does gives the same
		/// result as combining them bitwise. Every check and signing call here passes 512 + 16 + 2
		/// = 530: attach all certificates, valid certificates only, automatic selection.
		/// </summary>
		public int FS_FLAG_DETACHMSG = 16384;		//	  (簽章不附原文)加密或簽章後,是否含有原文.(16384)
		public int FSCAPI_FLAG_SELCERT_AUTO = 2;	//	  自動選取模式, 依<由上至下>規則來選定一張合法的憑證進行簽章.(2)
		public int FSCAPI_FLAG_SELCERT_AFTER = 4;	//	  自動選取模式, 先開啟憑證檔案, 再依<由上至下>規則來選定一張合法的憑證進行簽章.(4)
		public int FSCAPI_FLAG_SELCERT_CHECKVALID = 16;	//	  (自動選取憑證)只選取憑證有效期限尚未逾期的憑證 (16)
		public int FSCAPI_FLAG_SELCERT_MANUAL = 1;	//	  (手動選取模式)列出合法的憑證供使用者選取欲操作的憑證 (1)
		public int FS_FLAG_CERT_ATTACHALL = 512;	//	  FSCAPISign()專用. 附加所有憑證(含根憑證)於簽章中.(512) 
        /// <summary>
        /// Subject and common name of the certificate pair the CA check tried last. The batch send
        /// joins them into the text it passes to FSCAPISign, so they carry a real value only after
        /// a check has run.
        /// </summary>
        public string PRF_CA_SUBJECT = "";
        public string PRF_CA_CN = "";
        public string PRF_CA_FLAG = "";
        public string PRF_USER_CA_FLAG = "";

        #endregion 

        public delegate void ClickChangeHandler2();
        public event ClickChangeHandler2 MutiSendOrderEvent;
        /// <summary>
        /// Raised with BeginInvoke and a pipe-delimited order line ending in '|$'. The OMS routes
        /// in MutiOrder and MutiOrderSingle send through this event instead of posting. When no
        /// handler is attached, the code skips the raise and that route sends nothing.
        /// </summary>
        public delegate void SendOrder_API(String Orderinfo);
        public event SendOrder_API SendOrder_API_Event;

        public static ClientLogin CurrentClientLogin;

		System.Xml.XmlDocument logininfoXML = new XmlDocument();
		/// <summary>
		/// Lookup helpers that the constructor loads from the XML documents. FuturecomymChk
		/// supplies exchange names, the Getminprc2 value that decides how an overseas price is
		/// split, and the commodity name mapping used by SetInformation.
		/// </summary>
		clsTimcomymChk TimcomymChk = new clsTimcomymChk();
		clsFuturecomymChk FuturecomymChk = new clsFuturecomymChk();
		clsOptcomymChk OptcomymChk = new clsOptcomymChk();
		System.Xml.XmlDocument XmlFbmcob = new XmlDocument();
		System.Xml.XmlDocument XmlFbmrfo = new XmlDocument();
		System.Xml.XmlDocument XmlGLWeb = new XmlDocument();
		System.Xml.XmlDocument XmlGLWeb2 = new XmlDocument();
		System.Xml.Xsl.XslTransform XslGLWeb  = new System.Xml.Xsl.XslTransform();
		System.Data.DataTable mDtReports;
		/// <summary>
		/// The order basket. It is the caller's DataTable object, so rows added or removed here are
		/// the same rows the caller sees. Rows are found again by their 'index' text and are marked
		/// for sending when 'select' holds '＊'. Lookups of 'TPrice' and 'tprice' reach the same
		/// column, because DataTable column lookup by name falls back to a case-insensitive match.
		/// </summary>
		System.Data.DataTable GLmDtReports;
        System.Data.DataTable ReplyDataTable;
		/// <summary>
		/// Built from WorldFutureList.xml. SetInformation uses it to turn a non-domestic quote
		/// board into a commodity ID.
		/// </summary>
		FenrenoSwitch fenrenoSwitch = new FenrenoSwitch("WorldFutureList.xml");
		/// <summary>
		/// Hand-off from CellButton_Click to the MutiOrderSingle thread: the index key of the
		/// single row to send. MutiOrderSingle copies it first, so the rest of that run works on
		/// one value even if another click changes it.
		/// </summary>
		public string Posflag = "";
        private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label	CertMsg;
		private CERT cert;
		/// <summary>
		/// The send thread started most recently. Each send click replaces this field with a new
		/// thread; nothing joins or stops the earlier ones.
		/// </summary>
		private System.Threading.Thread thdTemp;
        private SourceGrid2.Grid grid1;
        private string msendURL;
        /// <summary>
        /// Reassigned for every data row in SetDataToGrid, so all cells of one row share one visual
        /// model carrying that row's background and buy or sell color.
        /// </summary>
        public SourceGrid2.VisualModels.Common
            l_TitleModel;
        private CheckBox checkBox2;
        public SourceGrid2.VisualModels.Header modelColHeader;
        /// <summary>
        /// Read by OrderTimer_Tick. When it is non-empty, the tick shows it as a failure notice,
        /// clears it and stops the timer.
        /// </summary>
        private string OrderStatus = "";

        private ToolBar toolBar1;
        private ToolBarButton toolBarButton1;
        private ToolBarButton toolBarButton2;
        private ImageList imageList1;
        private System.ComponentModel.IContainer components;
        public SourceGrid2.VisualModels.Header Header;
        /// <summary>
        /// Started after every send. The designer sets its interval to 500 ms. It stops itself only
        /// after reporting a non-empty OrderStatus.
        /// </summary>
        private Timer OrderTimer;
        private Button button7;
        private Button button6;
        /// <summary>
        /// Starts as 'Tandem'. The constructor switches it to 'Speedy' when the login's right for
        /// changing the exchange order is anything other than NothigeChange.
        /// </summary>
        public string SendOrderTIMFlag = "Tandem";

        /// <summary>
        /// Lookup used by the single domestic-futures send. A commodity with a non-empty
        /// GetOrderValuesByKey result takes the OMS line route when the channel is OMS.
        /// </summary>
        SpeedyOrder OrderCHK = new SpeedyOrder();
		#region 程式初始化
		/// <summary>
		/// The order of steps matters here. The tables are stored, then InitializeComponent creates
		/// the controls, then the XML and XSL lookups are loaded. Psc is created before
		/// InitializeControl because that method draws the grid and, in the AppSets.Company branch,
		/// runs the CA check through Psc. The ref tables are only read here, so the fields end up
		/// sharing the caller's DataTable objects.
		/// </summary>
		public MutiOrderGrid( ref System.Data.DataTable mutiOrder, ref System.Data.DataTable GLmutiOrder, ref System.Data.DataTable UReplyDataTable, string sendURL, System.Xml.XmlDocument FutureXML, System.Xml.XmlDocument OptXML, System.Xml.XmlDocument GLXML)
		{

            // Every right level except NothigeChange switches the flag to 'Speedy'.
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.ChangeExchangeOrder) != ClientLogin.SpecFuncRightLevel.NothigeChange)
            {
                SendOrderTIMFlag = "Speedy";
            }

			// The fields keep references, not copies, so edits to the basket rows are visible to
			// the caller at once.
			mDtReports = mutiOrder;
			GLmDtReports = GLmutiOrder;
            ReplyDataTable = UReplyDataTable;

			// This call is required by the Windows.Forms Designer.
			
			InitializeComponent();
			XmlGLWeb=GLXML;
			// XmlGLWeb shares the caller's document, while XmlGLWeb2 is a separate document
			// rebuilt from its OuterXml, so a change to one doesn't reach the other. Both go to
			// FuturecomymChk together with the stylesheet.
			XmlGLWeb2.LoadXml(GLXML.OuterXml);
			XmlFbmcob=FutureXML;
			XmlFbmrfo=OptXML;
            msendURL = sendURL;
            Psc = new FSCAPIATLLib.KENCAPIClass();
            Psc.SetCodePage(950);

			// The stylesheet is read from the Data folder beside the executable. Backslashes are
			// turned into forward slashes before XslTransform.Load resolves the path through an
			// XmlUrlResolver. A missing or invalid file makes Load throw, and the constructor
			// fails.
			string stTpath = Jalnotec.Common.AppSets.ExecuteDirectory + @"\Data\fbmcobkind_AP.xsl";
			stTpath = stTpath.Replace(@"\","/");
			XslGLWeb.Load(stTpath.ToString(),new XmlUrlResolver());

			// Each checker gets its own documents: overseas futures get both GL documents and the
			// stylesheet, domestic futures get FutureXML, and options get OptXML.
			FuturecomymChk.InitLoadXml(XmlGLWeb,XmlGLWeb2,XslGLWeb);
			TimcomymChk.InitLoadXml(XmlFbmcob);
			OptcomymChk.InitLoadXml(XmlFbmrfo);


            InitializeControl();

            // UCMandateRensaren raises this static event to ask for a new certificate check. The
            // handler reruns the three-step lookup and updates the label and the send buttons.
            UCMandateRensaren.ProcessOrder_CA_Check_Event += new Jalnotec.Order.UCMandateRensaren.ProcessOrder_CA_Check(CA_Check_Event);
		}
        //--檢查CA--//
        private void CA_Check_Event()
        {
            // Tries three certificate subject and CN pairs in turn. A later pair is tried only if
            // GetErrorCode is still non-zero after the previous FSCAPISign call. PRF_CA_SUBJECT
            // and PRF_CA_CN stay at whichever pair was tried last, found or not, and the batch
            // signing later reads them. For IDNO 'A123', the first two pairs use 'CN = TWA123
            // Obbera' and the third uses 'CN = A123'.
            try
            {
                PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=OBBERA-CA\nOU=OBBERA\n";
                PRF_CA_CN = "CN = TW" + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO + " Obbera";
                string GPRF_CA_SUBJECT = PRF_CA_SUBJECT + PRF_CA_CN;
                // Passes 'CHECK' with the subject text and flags 530. Only the error code read
                // afterwards is used; the returned value is not kept.
                Psc.FSCAPISign("CHECK", GPRF_CA_SUBJECT, FS_FLAG_CERT_ATTACHALL + FSCAPI_FLAG_SELCERT_CHECKVALID + FSCAPI_FLAG_SELCERT_AUTO, 0);
                if (Psc.GetErrorCode() != 0)
                {
                    PRF_CA_SUBJECT = "C=TW\nO=TaiOne International Ltd.\nOU=eLeader Global Class3 CA\nOU=OBBERA\n";
                    PRF_CA_CN = "CN = TW" + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO + " Obbera";
                    GPRF_CA_SUBJECT = PRF_CA_SUBJECT + PRF_CA_CN;
                    Psc.FSCAPISign("CHECK", GPRF_CA_SUBJECT, FS_FLAG_CERT_ATTACHALL + FSCAPI_FLAG_SELCERT_CHECKVALID + FSCAPI_FLAG_SELCERT_AUTO, 0);
                }
                if (Psc.GetErrorCode() != 0)
                {
                    PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n";
                    PRF_CA_CN = "CN = " + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO;
                    GPRF_CA_SUBJECT = PRF_CA_SUBJECT + PRF_CA_CN;
                    Psc.FSCAPISign("CHECK", GPRF_CA_SUBJECT, FS_FLAG_CERT_ATTACHALL + FSCAPI_FLAG_SELCERT_CHECKVALID + FSCAPI_FLAG_SELCERT_AUTO, 0);
                }

                // When all three attempts fail, the send-all button and the toolbar send button
                // are disabled, so batch sends can't be started from the buttons. The per-row send
                // buttons in the grid are left as they are.
                if (Psc.GetErrorCode() != 0)
                {
                    CertMsg.Text = "[*CA讀取失敗]";
                    CertMsg.Text = LocalString.GetString("CAFail");
                    CertMsg.ForeColor = System.Drawing.Color.Red;
                    button3.Enabled = false;
                    button3.Text = "CA讀取失敗";
                    button3.Text = LocalString.GetString("CAFail");
                    toolBarButton1.Enabled = false;
                }
                else
                {
                    // Unlike the same check in InitializeControl, success here also restores the
                    // MidnightBlue label color and re-enables toolBarButton1, which undoes an
                    // earlier failure.
                    CertMsg.Text = "[*CA讀取成功]";
                    CertMsg.Text = LocalString.GetString("CASuccess");
                    button3.Enabled = true;
                    CertMsg.ForeColor = System.Drawing.Color.MidnightBlue;
                    toolBarButton1.Enabled = true;
                }
            }
            catch (Exception myerr)
            {
                // Any exception, including one raised by the signing component, is shown in full
                // instead of reaching the code that raised the event.
                MessageBox.Show(myerr.ToString());
            }
        }

        //--檢查CA--//
        
        #endregion
        #region 功能列印
        public void SetInformation(string TagInfo)
        {
            // Rebuilds the data rows first. Only 'GL' changes the visible tab. 'TIM', 'OPT' and
            // any other tag return without touching it.
            SetDataToGrid();
            if (TagInfo == "TIM")
            {
                return;
            }
            if (TagInfo == "OPT")
            {
                return;
            }
            if (TagInfo == "GL")
            {
                tabControl1.SelectedTab = tabPage3;
                return;
            }
            
        }

        /// <summary>
        /// Public entry for a color-scheme change. It hands off to SetupColors, which also redraws
        /// every data row.
        /// </summary>
        public void ChangeDisplayColors()
        {
            SetupColors();
        }

        /// <summary>
        /// Reapplies the current Colors values to the shared header models and the two buttons,
        /// then rebuilds the data rows through SetDataToGrid. The rebuild is needed because each
        /// row's visual model reads Colors only when the row is built.
        /// </summary>
        private void SetupColors()
        {
            modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            modelColHeader.BackColor = Colors.ReplyNewCaptionBackColor;
            modelColHeader.ForeColor = Colors.ReplyNewCaptionForeColor;
            modelColHeader.HeaderShadowColor = Colors.ReplyNewCaptionBackColor;
            // Cells already drawn keep their model objects. InvalidateCells makes them repaint
            // with the new header colors.
            grid1.InvalidateCells();

            button3.BackColor = Colors.ReplyNewButtonBackColor;
            button3.ForeColor = Colors.ReplyNewButtonForeColor;
            button4.BackColor = Colors.ReplyNewButtonBackColor;
            button4.ForeColor = Colors.ReplyNewButtonForeColor;

            Header.Border = RectangleBorder.NoBorder;
            Header.BackColor = Colors.ReplyNewButtonBackColor;
            Header.ForeColor = Colors.ReplyNewButtonForeColor;

            SetDataToGrid();

        }

        /// <summary>
        /// Rebuilds the whole grid body from GLmDtReports. Rows 0 and 1 stay as the title and
        /// column headers, and each table row with a non-empty index becomes a grid row from row 2
        /// on. Each call recreates every cell, which resets each select checkbox to checked and
        /// each account combo to the row's stored actno and cno. For that reason, the send and
        /// clear handlers copy grid edits back into the table before anything calls this again.
        /// </summary>
        public void SetDataToGrid()
        {
            try
            {
                // Select leaves out rows removed with DataRow.Delete, so deleted orders disappear
                // from the grid on the next rebuild.
                DataRow[] DrTemp = GLmDtReports.Select("index <> ''");
                // Two header rows plus one row per order, thirteen columns. Three orders give a 5
                // by 13 grid.
                grid1.Redim(DrTemp.Length + 2, 13);//new
                int i = 2;
                
                foreach (DataRow dr in DrTemp)
                {
                    l_TitleModel = new SourceGrid2.VisualModels.Common(false);
                    l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
                    l_TitleModel.Font = new System.Drawing.Font("Arial", 8,FontStyle.Bold);
                    // i starts at 2, so the first order gets the alternating background and the
                    // second order the plain one.
                    if (i % 2 == 0)
                    {
                        l_TitleModel.BackColor = Colors.ReplyNewAlternatingBackColor;
                    }
                    else
                    {
                        l_TitleModel.BackColor = Colors.ReplyNewBackColor;
                    }

                    // '買' is buy. Every other value, including '賣', is colored and labeled as
                    // sell.
                    if (dr["ps"].ToString() == "買")
                    {
                        l_TitleModel.ForeColor = Colors.OrderBuyClickForeColor;
                    }
                    else
                    {
                        l_TitleModel.ForeColor = Colors.OrderSellClickForeColor;
                    }
                    // Each row gets a new checkbox that starts checked. button3_Click and
                    // button4_Click read its value back as the text 'True'.
                    SourceGrid2.BehaviorModels.CheckBox cbehavior = new SourceGrid2.BehaviorModels.CheckBox(true);

                    // Both buttons call CellButton_Click, which tells send from delete by the
                    // clicked column: 0 sends, 1 deletes.
                    grid1[i, 0] = new SourceGrid2.Cells.Real.Button(LocalString.GetString("Send2"), new PositionEventHandler(this.CellButton_Click));
                    grid1[i, 1] = new SourceGrid2.Cells.Real.Button(LocalString.GetString("Del"), new PositionEventHandler(this.CellButton_Click));
                    grid1[i, 2] = new SourceGrid2.Cells.Real.CheckBox("", true, cbehavior);	//boolean cell
                    if (dr["ps"].ToString() == "買")
                    {
                        grid1[i, 3] = new SourceGrid2.Cells.Real.Cell(LocalString.GetString("Buy"), null, l_TitleModel);
                    }
                    else
                    {
                        grid1[i, 3] = new SourceGrid2.Cells.Real.Cell(LocalString.GetString("Sell"), null, l_TitleModel);
                    }
                    grid1[i, 4] = new SourceGrid2.Cells.Real.Cell(dr["comno"], null, l_TitleModel);
                    grid1[i, 5] = new SourceGrid2.Cells.Real.Cell(dr["comym"], null, l_TitleModel);
                    grid1[i, 6] = new SourceGrid2.Cells.Real.Cell(dr["qty"], null, l_TitleModel);
                    grid1[i, 7] = new SourceGrid2.Cells.Real.Cell(dr["price"], null, l_TitleModel);
                    grid1[i, 8] = new SourceGrid2.Cells.Real.Cell(dr["typ"], null, l_TitleModel);
                    grid1[i, 9] = new SourceGrid2.Cells.Real.Cell(dr["tprice"], null, l_TitleModel);
                    // Only the first character of dt is shown: the call or put letter for options,
                    // or the day-trade flag for futures. An empty dt goes down the other branch,
                    // because Substring(0, 1) on an empty string would throw.
                    if (dr["dt"].ToString() != "")
                    {
                        grid1[i, 10] = new SourceGrid2.Cells.Real.Cell(dr["dt"].ToString().Substring(0,1), null, l_TitleModel);
                    }
                    else
                    {
                        grid1[i, 10] = new SourceGrid2.Cells.Real.Cell(dr["dt"].ToString(), null, l_TitleModel);
                    }
                    string[] ActList;
                    // The account list comes from LoginName in the AppSets.Company branch and from
                    // Actno otherwise; both are comma-separated. Each account is paired by
                    // position with xmlCOMPANY, so 'A1,A2' with 'C1,C2' gives 'A1-C1' and 'A2-C2'.
                    // A company list shorter than the account list throws
                    // IndexOutOfRangeException. The catch below shows it, and no further rows are
                    // drawn.
                    if (AppSets.Company == AppSets.Companys.Obbera)
                    {
                        ActList = ClientLogin.CurrentClientLogin.LoginName.Split(new char[] { ',' });
                    }
                    else
                    {
                        ActList = ClientLogin.CurrentClientLogin.Actno.Split(new char[] { ',' });
                    }
                    string[] CompanyList = ClientLogin.CurrentClientLogin.xmlCOMPANY.Split(new char[] { ',' });
                    string[] strGridList = new string[ActList.Length];
                    for (int k = 0; k < ActList.Length; k++)
                    {
                        strGridList[k] = ActList[k] + "-" + CompanyList[k];
                    }
                    // The combo starts at the row's stored actno and cno joined by '-'.
                    // button3_Click, CellButton_Click and ComboBox_Select split this same form
                    // back on '-'.
                    grid1[i, 11] = new SourceGrid2.Cells.Real.ComboBox(dr["actno"] + "-" + dr["cno"], typeof(string), strGridList, false);

                    // DebugBehavior passes this combo's value changes to ComboBox_Select, so a
                    // newly chosen account reaches the table as soon as it changes, not only at
                    // send time.
                    DebugBehavior dbehavior = new DebugBehavior(this);
                    grid1[i, 11].Behaviors.Add(dbehavior);
                    // The key column, width 0 in InitializeControl, holds the row's index. Every
                    // handler finds the table row again by running Select with this value.
                    grid1[i, 12] = new SourceGrid2.Cells.Real.Cell(dr["index"], null, l_TitleModel);
                    grid1.Rows[i].Height = 25;
                    i++;
                }
            }
            catch (Exception myerr)
            {
                // A failure partway through leaves the rows drawn so far and shows the exception
                // text.
                MessageBox.Show(myerr.ToString());
            }
        }
        #endregion

		#region Dispose
		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components such as the image list and the timer are disposed only on an
			// explicit Dispose, not when called from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Designer layout. One tab page holds the toolbar, the grid and the send-all and clear
		/// buttons. The confirm and remove-after-send checkboxes and the CA label sit on the
		/// control itself. button6 and button7 are hidden and switch the language.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MutiOrderGrid));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.button7 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.grid1 = new SourceGrid2.Grid();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.CertMsg = new System.Windows.Forms.Label();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.OrderTimer = new System.Windows.Forms.Timer(this.components);
			this.tabControl1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(4, 4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(656, 280);
			this.tabControl1.TabIndex = 3;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.button7);
			this.tabPage3.Controls.Add(this.button6);
			this.tabPage3.Controls.Add(this.toolBar1);
			this.tabPage3.Controls.Add(this.grid1);
			this.tabPage3.Controls.Add(this.button3);
			this.tabPage3.Controls.Add(this.button4);
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(648, 255);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "多筆下單匣";
			// 
			// button7
			// 
			this.button7.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.button7.Location = new System.Drawing.Point(608, 24);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(16, 16);
			this.button7.TabIndex = 100;
			this.button7.Text = "button7";
			this.button7.UseVisualStyleBackColor = false;
			this.button7.Visible = false;
			this.button7.Click += new System.EventHandler(this.button7_Click);
			// 
			// button6
			// 
			this.button6.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.button6.Location = new System.Drawing.Point(632, 24);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(16, 16);
			this.button6.TabIndex = 99;
			this.button6.Text = "button6";
			this.button6.UseVisualStyleBackColor = false;
			this.button6.Visible = false;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.toolBarButton1,
				this.toolBarButton2});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(648, 41);
			this.toolBar1.TabIndex = 4;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 1;
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Text = "全部送出(選取)";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 2;
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Text = "全部移除(選取)";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			// 
			// grid1
			// 
			this.grid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grid1.AutoSizeMinHeight = 10;
			this.grid1.AutoSizeMinWidth = 10;
			this.grid1.AutoStretchColumnsToFitWidth = false;
			this.grid1.AutoStretchRowsToFitHeight = false;
			this.grid1.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grid1.CustomSort = false;
			this.grid1.GridToolTipActive = true;
			this.grid1.Location = new System.Drawing.Point(8, 48);
			this.grid1.Name = "grid1";
			this.grid1.Size = new System.Drawing.Size(632, 200);
			this.grid1.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.grid1.TabIndex = 3;
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button3.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.button3.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.button3.Location = new System.Drawing.Point(167, 4);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(88, 22);
			this.button3.TabIndex = 0;
			this.button3.Text = "全部送出";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button4.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.button4.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.button4.Location = new System.Drawing.Point(255, 4);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(88, 22);
			this.button4.TabIndex = 1;
			this.button4.Text = "清空下單匣";
			this.button4.UseVisualStyleBackColor = false;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.BackColor = System.Drawing.SystemColors.Control;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkBox1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.checkBox1.ForeColor = System.Drawing.Color.MidnightBlue;
			this.checkBox1.Location = new System.Drawing.Point(325, 47);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(120, 20);
			this.checkBox1.TabIndex = 2;
			this.checkBox1.Text = "下單確認視窗";
			this.checkBox1.UseVisualStyleBackColor = false;
			// 
			// CertMsg
			// 
			this.CertMsg.BackColor = System.Drawing.SystemColors.Control;
			this.CertMsg.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CertMsg.ForeColor = System.Drawing.Color.MidnightBlue;
			this.CertMsg.Location = new System.Drawing.Point(566, 35);
			this.CertMsg.Name = "CertMsg";
			this.CertMsg.Size = new System.Drawing.Size(91, 14);
			this.CertMsg.TabIndex = 0;
			// 
			// checkBox2
			// 
			this.checkBox2.BackColor = System.Drawing.SystemColors.Control;
			this.checkBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkBox2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.checkBox2.ForeColor = System.Drawing.Color.MidnightBlue;
			this.checkBox2.Location = new System.Drawing.Point(436, 47);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(164, 20);
			this.checkBox2.TabIndex = 4;
			this.checkBox2.Text = "送單後移除資料";
			this.checkBox2.UseVisualStyleBackColor = false;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// OrderTimer
			// 
			this.OrderTimer.Interval = 500;
			this.OrderTimer.Tick += new System.EventHandler(this.OrderTimer_Tick);
			// 
			// MutiOrderGrid
			// 
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.CertMsg);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.tabControl1);
			this.Name = "MutiOrderGrid";
			this.Size = new System.Drawing.Size(664, 289);
			this.Load += new System.EventHandler(this.MutiOrderGrid_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion


		#region 設定元件內容及關閉視窗
		/// <summary>
		/// Builds the grid headers, draws the data rows and, in the AppSets.Company branch, runs
		/// the certificate check. The constructor calls it, and ChangeLanguage calls it again, so
		/// everything it sets up is rebuilt on each call.
		/// </summary>
		private void InitializeControl()
		{
			// The remove-after-send box follows the login's MandateCheck. If this changes the box,
			// checkBox2_CheckedChanged writes the same value back.
			if (ClientLogin.CurrentClientLogin.MandateCheck)
			{
				checkBox2.Checked=true;
			}
			else if(!ClientLogin.CurrentClientLogin.MandateCheck)
			{
				checkBox2.Checked=false;
			}
			button3.BackColor = Colors.ReplyNewButtonBackColor;
			button3.ForeColor = Colors.ReplyNewButtonForeColor;
			button4.BackColor = Colors.ReplyNewButtonBackColor;
			button4.ForeColor = Colors.ReplyNewButtonForeColor;
            // Cuts the grid back to the two header rows before the headers are rebuilt.
            // SetDataToGrid below adds the data rows back.
            grid1.Redim(2,13);

            // Shared by the title cell. SetupColors later recolors this same object.
            Header = new SourceGrid2.VisualModels.Header(false);
            Header.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleCenter;
            Header.Border = RectangleBorder.NoBorder;
            Header.BackColor = Colors.ReplyNewButtonBackColor;
            Header.ForeColor = Colors.ReplyNewButtonForeColor;
            Header.Font = new System.Drawing.Font("Arial", 8,FontStyle.Regular);

            modelColHeader = new SourceGrid2.VisualModels.Header(false);
            modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            modelColHeader.BackColor = Colors.ReplyNewCaptionBackColor;
            modelColHeader.ForeColor = Colors.ReplyNewCaptionForeColor;
            modelColHeader.Font = new System.Drawing.Font("Arial", 8,FontStyle.Regular);
            modelColHeader.HeaderLightColor = System.Drawing.Color.White;
            modelColHeader.HeaderShadowColor = Colors.ReplyNewCaptionBackColor;

            // One column-header behavior object is shared by all labeled headers and allows
            // resizing column width.
            SourceGrid2.BehaviorModels.ColumnHeader columnHeaderBehavior = new SourceGrid2.BehaviorModels.ColumnHeader(true, null, null, SourceGrid2.BehaviorModels.Resize.ResizeWidth, SourceGrid2.BehaviorModels.Button.Default);
            grid1.BorderStyle = BorderStyle.FixedSingle;
            // The title row spanning all 13 columns, and the trigger-price and C/P headers with
            // their widths, are created only in the AppSets.Company branch. Otherwise those header
            // cells stay empty.
            if (AppSets.Company == AppSets.Companys.Obbera) {
                grid1[0, 0] = new SourceGrid2.Cells.Real.Header(LocalString.GetString("MOTitle"), Header, null);
                grid1[0, 0].ColumnSpan = 13;
            }
            grid1.Rows.Insert(1);
            grid1[1, 0] = new SourceGrid2.Cells.Real.ColumnHeader("", modelColHeader, null);
            grid1[1, 1] = new SourceGrid2.Cells.Real.ColumnHeader("", modelColHeader, null);
            grid1[1, 2] = new SourceGrid2.Cells.Real.ColumnHeader(LocalString.GetString("Select"), modelColHeader, columnHeaderBehavior);
            grid1[1, 3] = new SourceGrid2.Cells.Real.ColumnHeader(LocalString.GetString("BS"), modelColHeader, columnHeaderBehavior);
            grid1[1, 4] = new SourceGrid2.Cells.Real.ColumnHeader(LocalString.GetString("Code"), modelColHeader, columnHeaderBehavior);
            grid1[1, 5] = new SourceGrid2.Cells.Real.ColumnHeader(LocalString.GetString("YearMonth"), modelColHeader, columnHeaderBehavior);
            grid1[1, 6] = new SourceGrid2.Cells.Real.ColumnHeader(LocalString.GetString("Lots"), modelColHeader, columnHeaderBehavior);
            grid1[1, 7] = new SourceGrid2.Cells.Real.ColumnHeader(LocalString.GetString("Price"), modelColHeader, columnHeaderBehavior);
            grid1[1, 8] = new SourceGrid2.Cells.Real.ColumnHeader(LocalString.GetString("Type"), modelColHeader, columnHeaderBehavior);
            if (AppSets.Company == AppSets.Companys.Obbera) {
                grid1[1, 9] = new SourceGrid2.Cells.Real.ColumnHeader(LocalString.GetString("TriggerPrice2"), modelColHeader, columnHeaderBehavior);
                grid1[1, 10] = new SourceGrid2.Cells.Real.ColumnHeader("C/P(" + LocalString.GetString("DayTrade") + ")", modelColHeader, columnHeaderBehavior);
                grid1.Columns[9].Width = 109;
                grid1.Columns[10].Width = 87;
            }
            grid1[1, 11] = new SourceGrid2.Cells.Real.ColumnHeader(LocalString.GetString("Account").Replace("：",""), modelColHeader, columnHeaderBehavior);
            grid1[1, 12] = new SourceGrid2.Cells.Real.ColumnHeader("", modelColHeader, columnHeaderBehavior);
            // Column 12 gets width 0, so the index key stays in the grid for lookups but is not
            // shown.
            grid1.Columns[0].Width = 40;
            grid1.Columns[1].Width = 40;
            grid1.Columns[2].Width = 40;

            grid1.Columns[3].Width = 36;
            grid1.Columns[4].Width = 62;
            grid1.Columns[5].Width = 65;
            grid1.Columns[6].Width = 40;
            grid1.Columns[7].Width = 50;
            grid1.Columns[8].Width = 45;
            grid1.Columns[11].Width = 100;
            grid1.Columns[12].Width = 0;
            grid1.Rows[0].Height = 23;
            grid1.Rows[1].Height = 23;
            // Fills the data rows now that the header cells and column widths exist.
            SetDataToGrid();

            // A click anywhere selects the whole row, the same as CellButton_Click does by hand
            // for the clicked row.
            grid1.Selection.SelectionMode = GridSelectionMode.Row;
			FocusStyle style = FocusStyle.None;
			style |= FocusStyle.PropagateToSheet;
			style |= FocusStyle.PropagateToColumn;

			grid1.Selection.FocusStyle = style;



            // The same three-step lookup as CA_Check_Event. It runs at startup and on every
            // language change, and it fills the PRF_CA fields that MutiOrder's signed posts read.
            // On success it enables button3 but leaves toolBarButton1 and the label color
            // unchanged.
            if (AppSets.Company == AppSets.Companys.Obbera)
            {
                #region 檢查CA
                try
                {
                    PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=OBBERA-CA\nOU=OBBERA\n";
                    PRF_CA_CN = "CN = TW" + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO + " Obbera";
                    string GPRF_CA_SUBJECT = PRF_CA_SUBJECT + PRF_CA_CN;
                    Psc.FSCAPISign("CHECK", GPRF_CA_SUBJECT, FS_FLAG_CERT_ATTACHALL + FSCAPI_FLAG_SELCERT_CHECKVALID + FSCAPI_FLAG_SELCERT_AUTO, 0);
                    // The next pair is tried only when the previous attempt left a non-zero error
                    // code.
                    if (Psc.GetErrorCode() != 0)
                    {
                        PRF_CA_SUBJECT = "C=TW\nO=TaiOne International Ltd.\nOU=eLeader Global Class3 CA\nOU=OBBERA\n";
                        PRF_CA_CN = "CN = TW" + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO + " Obbera";
                        GPRF_CA_SUBJECT = PRF_CA_SUBJECT + PRF_CA_CN;
                        Psc.FSCAPISign("CHECK", GPRF_CA_SUBJECT, FS_FLAG_CERT_ATTACHALL + FSCAPI_FLAG_SELCERT_CHECKVALID + FSCAPI_FLAG_SELCERT_AUTO, 0);
                    }
                    if (Psc.GetErrorCode() != 0)
                    {
                        PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n";
                        PRF_CA_CN = "CN = " + Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO;
                        GPRF_CA_SUBJECT = PRF_CA_SUBJECT + PRF_CA_CN;
                        Psc.FSCAPISign("CHECK", GPRF_CA_SUBJECT, FS_FLAG_CERT_ATTACHALL + FSCAPI_FLAG_SELCERT_CHECKVALID + FSCAPI_FLAG_SELCERT_AUTO, 0);
                    }

                    // A failure after all three attempts disables the send-all button and the
                    // toolbar send button.
                    if (Psc.GetErrorCode() != 0)
                    {
                        CertMsg.Text = "[*CA讀取失敗]";
                        CertMsg.Text = LocalString.GetString("CAFail");
                        CertMsg.ForeColor = System.Drawing.Color.Red;
                        button3.Enabled = false;
                        button3.Text = "CA讀取失敗";
                        button3.Text = LocalString.GetString("CAFail");
                        toolBarButton1.Enabled = false;
                    }
                    else
                    {
                        CertMsg.Text = "[*CA讀取成功]";
                        CertMsg.Text = LocalString.GetString("CASuccess");
                        button3.Enabled = true;
                    }
                }
                catch (Exception myerr)
                {
                    MessageBox.Show(myerr.ToString());
                }
                #endregion
            }
		}

        #endregion

        #region 下單區
        /// <summary>
        /// Handler for a standard DataGrid. A mouse-up on a cell in column 2 commits the checkbox
        /// edit and flips the select marker of the table row whose index is in column 9, between
        /// '＊' and empty. A click outside any cell gives a negative row or column from HitTest and
        /// is ignored.
        /// </summary>
        private void GLmutiGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.DataGrid dg = (System.Windows.Forms.DataGrid) sender;
			System.Windows.Forms.DataGrid.HitTestInfo hti = dg.HitTest(e.X,e.Y);

			if(hti.Row < 0) return;
			if(hti.Column < 0) return;

			int currentRow;
			System.Windows.Forms.DataGridCell dgc = dg.CurrentCell;
			currentRow = dgc.RowNumber;
			if(dg.CurrentCell.ColumnNumber == 2)
			{
				System.Windows.Forms.DataGridColumnStyle dgcs = dg.TableStyles[0].GridColumnStyles[2];
				// EndEdit commits the pending checkbox value before the marker is flipped.
				dg.TableStyles[0].EndEdit(dgcs, (int)currentRow, true);
				DataRow[] DrLivedate = 	GLmDtReports.Select("index = '" + dg[currentRow,9] + "'");
					
				foreach (DataRow dr in DrLivedate)
				{
					if(dr["select"].ToString() == "")
					{						
						dr["select"] = "＊";
					}
					else
					{
						dr["select"] = "";
					}
				}
				// The selection moves to row 0 so the clicked row does not stay highlighted.
				dg.UnSelect(currentRow);
				dg.Select(0);
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{	
			
		}

        /// <summary>
        /// Removes every checked order. It copies each grid row's checkbox into the table's select
        /// column, deletes the rows marked '＊' and redraws. With no row checked it only shows an
        /// input-error box. The confirmation prompt appears only while checkBox1 is ticked.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            if (checkBox1.Checked)
            {
                if (MessageBox.Show("是否清空下單匣(選取)？", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The row count is taken once. Grid rows from 2 on are data rows, and each is matched
            // to its table row by the key in column 12.
            int rowcount = grid1.Rows.Count;
			for( int i = 2 ; i < rowcount ; i++ )
			{
                DataRow[] DrLivedate = 	GLmDtReports.Select("index = '" + grid1[i, 12].Value + "'");
				// The checkbox is compared as the text 'True'. An unchecked box, or any other
				// value, clears the marker.
				if( grid1[i ,2].Value.ToString() == "True")
				{
                    foreach (DataRow dr in DrLivedate)
                    {
						dr["select"] = "＊";
					}
				}
				else
				{
                    foreach (DataRow dr in DrLivedate)
                    {
						dr["select"] = "";
					}
				}
			}
		
			// Markers were just rewritten from the grid, so the current checkbox state alone
			// decides which rows are deleted.
			DataRow[] Drselect = GLmDtReports.Select("select = '＊'");
			if( Drselect.Length > 0 )
			{
				foreach (DataRow dr in Drselect)
				{

					// Delete removes a row that was only added and never accepted. Other rows are
					// marked deleted, and Select skips them from then on.
					dr.Delete();
				}
            SetDataToGrid();

			}
			else
			{
				MessageBox.Show("下單匣無選取資料，請確認！", "輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Hand);
				return;
			}
			
		}

		/// <summary>
		/// Sends every checked order on a background thread. In the AppSets.Company branch, the
		/// login's ActRight must start with A, 2, 3 or 4. Before MutiOrder starts, each row's
		/// checkbox goes into select and the account combo's 'actno-cno' goes back into actno and
		/// cno, because MutiOrder reads only the table.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
            if (AppSets.Company == AppSets.Companys.Obbera)
            {
                // Substring(0, 1) needs a non-empty ActRight; an empty one throws here.
                string actright = Jalnotec.Client.ClientLogin.CurrentClientLogin.ActRight.ToString().Substring(0, 1);
                if (actright != "A" && actright != "2" && actright != "3" && actright != "4")
                {
                    MessageBox.Show("此帳號無下單權限，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            if (checkBox1.Checked)
            {
                if (MessageBox.Show("是否送出委託單(選取)？", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
            }
            int rowcount = grid1.Rows.Count;
            for (int i = 2; i < rowcount; i++)
            {
                DataRow[] DrLivedate = GLmDtReports.Select("index = '" + grid1[i, 12].Value + "'");
                if (grid1[i, 2].Value.ToString() == "True")
                {
                    foreach (DataRow dr in DrLivedate)
                    {
                        dr["select"] = "＊";
                        // 'A1-C1' splits into actno 'A1' and cno 'C1'. A value with more dashes
                        // keeps only its first two parts.
                        string[] actno = grid1[i, 11].Value.ToString().Split(new char[] { '-' });
                        dr["actno"] = actno[0];
                        dr["cno"] = actno[1];
                    }
                }
                else
                {
                    foreach (DataRow dr in DrLivedate)
                    {
                        dr["select"] = "";
                        string[] actno = grid1[i, 11].Value.ToString().Split(new char[] { '-' });
                        dr["actno"] = actno[0];
                        dr["cno"] = actno[1];
                    }
                }
            }

            // A new thread per click, and nothing waits for it. OrderTimer starts alongside to
            // report any OrderStatus set while sending.
            thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(MutiOrder));
            thdTemp.Start();
            //进入错误检查计时器。
            OrderTimer.Start();
        }

		#endregion

        private void MutiOrderGrid_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Called through DebugBehavior when an account combo changes. The Position text is split
        /// on ';' and its first part is the grid row. That row's hidden index selects the table
        /// rows that receive the new actno and cno. Convert.ToInt16 limits the row number to 32767,
        /// and any error shows in a message box.
        /// </summary>
        public void ComboBox_Select(string Position)
        {
            try
            {
                string[] p;
                p = Position.ToString().Split(new char[] { ';' });

                DataRow[] DrLivedate = GLmDtReports.Select("index = '" + grid1[Convert.ToInt16(p[0]), 12].Value + "'");

                foreach (DataRow dr in DrLivedate)
                {
                    string[] actno = grid1[Convert.ToInt16(p[0]), 11].Value.ToString().Split(new char[] { '-' });
                    dr["actno"] = actno[0];
                    dr["cno"] = actno[1];
                }

            }
            catch (Exception myerr)
            {
                MessageBox.Show(myerr.ToString());
            }
        }

        //宣告事件
        private void CellButton_Click(object sender, PositionEventArgs e)
        {
            // Raises this control's own Click event with the cell position before the button is
            // handled.
            base.OnClick(e);
            try
            {
                string[] p;
                int rowcount;
                string status = e.Position.ToString();
                p = status.ToString().Split(new char[] { ';' });
                //p[0]=Row,p[1]=Col

                rowcount = grid1.Rows.Count;
                // All data rows are deselected and only the clicked row is selected, so the user
                // can see which order the prompt refers to.
                for (int i = 2; i < rowcount; i++)
                {
                    grid1.Rows[i].Select = false;
                }
                grid1.Rows[Convert.ToInt16(p[0])].Select = true;
                // Send: rights check and CA label check in the AppSets.Company branch, optional
                // confirmation, account write-back, then MutiOrderSingle on a new thread keyed by
                // Posflag.
                if (p[1] == "0")//送單
                {
                    string actright;
                    if (AppSets.Company == AppSets.Companys.Obbera)
                    {
                        actright = Jalnotec.Client.ClientLogin.CurrentClientLogin.ActRight.ToString().Substring(0, 1);
                        if (actright != "A" && actright != "2" && actright != "3" && actright != "4")
                        {
                            MessageBox.Show("此帳號無下單權限，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        if (CertMsg.Text == "[*CA讀取失敗]")
                        {
                            MessageBox.Show("CA讀取失敗，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    if (checkBox1.Checked)
                    {
                        if (MessageBox.Show("是否送出此筆委託單？", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    // The account chosen in the combo is written to the table row before the
                    // thread starts, because MutiOrderSingle reads actno and cno only from the
                    // table.
                    DataRow[] DrLivedate = GLmDtReports.Select("index = '" + grid1[Convert.ToInt16(p[0]), 12].Value + "'");
                    foreach (DataRow dr in DrLivedate)
                    {
                        string[] actno = grid1[Convert.ToInt16(p[0]), 11].Value.ToString().Split(new char[] { '-' });
                        dr["actno"] = actno[0];
                        dr["cno"] = actno[1];
                    }

                    // Posflag is set before the thread starts, so the thread's first read sees
                    // this row's key.
                    Posflag = grid1[Convert.ToInt16(p[0]), 12].Value.ToString();
                    thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(MutiOrderSingle));
                    thdTemp.Start();
                    //进入错误检查计时器。
                    OrderTimer.Start();
                }
                else if (p[1] == "1")//刪單
                {
                    // Delete removes the matching table rows at once and rebuilds the grid. No
                    // server call is made.
                    if (checkBox1.Checked)
                    {
                        if (MessageBox.Show("是否刪除委託匣委託？", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    DataRow[] DrLivedate = GLmDtReports.Select("index = '" + grid1[Convert.ToInt16(p[0]), 12].Value + "'");
                    foreach (DataRow dr in DrLivedate)
                    {
                        // Rows.Remove detaches the row immediately, unlike the Delete calls
                        // elsewhere. The loop runs over the array Select returned, so removing
                        // rows inside it is allowed.
                        GLmDtReports.Rows.Remove(dr);
                    }
                    SetDataToGrid();
                }
            }
            catch (Exception myerr)
            {
                MessageBox.Show(myerr.ToString());
            }

        }

        /// <summary>
        /// Sends the one row keyed by Posflag. The index prefix picks the branch: 'GL' builds a
        /// GLFutureOrder, 'TIM' a TaiwanFutureOrder and 'OPT' a TaiwanOptionOrder. The TIM and OPT
        /// branches may instead send a pipe-delimited line through SendOrder_API_Event. An empty
        /// Posflag sends nothing.
        /// </summary>
        private void MutiOrderSingle()
		{
            // Taken first, so a later click that changes Posflag doesn't change the key this run
            // uses.
            string Posflag2 = Posflag.ToString();
			if(Posflag2 != "")
			{
                DataRow[] DrLivedate = GLmDtReports.Select("index = '" + Posflag2.ToString() + "'");
				foreach (DataRow dr in DrLivedate)
				{	
					#region 單獨送出
                    // As in MutiOrder, the OMS channel sends the row whatever the company.
                    if (AppSets.Company == AppSets.Companys.Obbera || DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS)
                    {
                        if (Posflag2.Substring(0, 2) == "GL")
                        {
                            #region GLweb委託
                            Jalnotec.Messages.GLFutureOrder o = new Jalnotec.Messages.GLFutureOrder();
                            o.PRF_CA_CN = PRF_CA_CN;
                            o.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                            // Only the GL page also gets the user's IP as vip in its query; the
                            // TIM and OPT pages don't.
                            o.sendURL = msendURL + "/GLProject/processGLOrderAll.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim() + "&ap=N&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&app=MyOption";
                            o.command = "0";
                            o.actno = dr["actno"].ToString();
                            o.actname = ClientLogin.CurrentClientLogin.xmlUserName;
                            o.login = "bos";
                            o.ordtype = dr["typ"].ToString();
                            o.comno = dr["comno"].ToString();
                            o.comym = dr["comym"].ToString();
                            o.qty = dr["qty"].ToString();
                            // '買' maps to B; everything else maps to S.
                            if (dr["ps"].ToString() == "買") { o.ps = "B"; } else { o.ps = "S"; }
                            o.company = dr["cno"].ToString();
                            o.T1 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                            // Only a dt of exactly 'Y' sets day-trade over. 'N', an empty dt or a
                            // longer dt all give N.
                            if (dr["dt"].ToString() == "Y")
                            {
                                o.dtover = "Y";
                            }
                            else
                            {
                                o.dtover = "N";
                            }

                            // The first space-separated word of the exchange name is kept for the
                            // SWL case below, where 'TCE' changes the limit price.
                            string tmsg = FuturecomymChk.ComExhname(dr["comno"].ToString());
                            string[] mcomexhname = tmsg.Split(new char[] { ' ' });


                            string minprc2 = "";
                            minprc2 = FuturecomymChk.Getminprc2(dr["comno"].ToString());

                            // Market and stop orders carry no limit price, so both parts are 0.
                            if (o.ordtype == "MKT" || o.ordtype == "STP")
                            {
                                o.utprice = "0";
                                o.utprice2 = "0";
                            }
                            else
                            {
                                string[] mutprice;
                                // Prices may be written as whole'fraction. The apostrophe becomes
                                // '$' and the text is split there. For '110'16' on US or TY,
                                // utprice is 110 and utprice2 is 16 × 2 = 32. On FV or TU it is 16
                                // × 4 = 64. A price without an apostrophe has no second part, so
                                // for these four codes the index throws.
                                string TmpStr3 = dr["price"].ToString().Replace("'", "$");
                                mutprice = TmpStr3.Split(new char[] { '$' });
                                o.utprice = mutprice[0];
                                o.utprice2 = "0";
                                if (o.comno == "US" || o.comno == "TY")
                                {
                                    o.utprice2 = Convert.ToString(Convert.ToInt16(mutprice[1]) * 2);
                                }
                                else if (o.comno == "FV" || o.comno == "TU")
                                {
                                    o.utprice2 = Convert.ToString(Convert.ToInt16(mutprice[1]) * 4);
                                }
                                else if (minprc2 == "4")
                                {
                                    // For products where Getminprc2 gives '4', the decimal part
                                    // becomes a count of quarters. '1234.25' gives utprice 1234
                                    // and utprice2 1, '.5' gives 2, '.75' gives 3, and any other
                                    // decimal gives 0. A price with no '.' has no second element,
                                    // and the index throws.
                                    string[] mutprice5;
                                    string TmpStr4 = TmpStr3;
                                    mutprice5 = TmpStr4.Split(new char[] { '.' });
                                    o.utprice = mutprice5[0];
                                    if (mutprice5[1] == "25") { o.utprice2 = "1"; }
                                    else if (mutprice5[1] == "5") { o.utprice2 = "2"; }
                                    else if (mutprice5[1] == "75") { o.utprice2 = "3"; }
                                    else { o.utprice2 = "0"; }
                                }
                            }

                            // The trigger price is split the same way. Only STP and SWL fill
                            // utprice4 and utprice5; every other type keeps 0 for both.
                            string TmpStr5 = dr["TPrice"].ToString().Replace("'", "$");
                            string[] mutprice3;
                            mutprice3 = TmpStr5.Split(new char[] { '$' });
                            o.utprice4 = "0";		//2007/05/18更改,如果是市價單跟觸價單都帶0
                            o.utprice5 = "0";
                            if (o.ordtype == "STP" || o.ordtype == "SWL")
                            {
                                o.utprice4 = mutprice3[0];
                                if (o.comno == "US" || o.comno == "TY")
                                {
                                    // Same multipliers with a decimal conversion. A trigger of
                                    // '110'08' on US gives utprice4 110 and utprice5 16.
                                    o.utprice5 = Convert.ToString(Convert.ToDecimal(mutprice3[1]) * 2);
                                }
                                else if (o.comno == "FV" || o.comno == "TU")
                                {
                                    o.utprice5 = Convert.ToString(Convert.ToDecimal(mutprice3[1]) * 4);
                                }
                                else if (minprc2 == "4")
                                {
                                    string[] mutprice6;
                                    string TmpStr6 = TmpStr5;
                                    mutprice6 = TmpStr6.Split(new char[] { '.' });
                                    o.utprice4 = mutprice6[0];
                                    if (mutprice6[1] == "25") { o.utprice5 = "1"; }
                                    else if (mutprice6[1] == "5") { o.utprice5 = "2"; }
                                    else if (mutprice6[1] == "75") { o.utprice5 = "3"; }
                                    else { o.utprice5 = "0"; }
                                }
                            }

                            // For SWL on an exchange whose name starts with 'TCE', the limit price
                            // is replaced by the trigger's whole part.
                            if (o.ordtype == "SWL" && mcomexhname[0] == "TCE")//2007/07/30更改有關觸價單情形
                            {
                                o.utprice = mutprice3[0];

                            }

                            // utprice6 repeats the denominator. US and TY force 64 and FV and TU
                            // force 128, whatever Getminprc2 returned.
                            o.minprc2 = minprc2;
                            o.utprice6 = minprc2;
                            if (o.comno == "US" || o.comno == "TY") { o.minprc2 = "64"; o.utprice6 = "64"; }
                            if (o.comno == "FV" || o.comno == "TU") { o.minprc2 = "128"; o.utprice6 = "128"; }
                            o.Operator = "bos";
                            // With remove-after-send ticked, the row leaves the table and the grid
                            // is rebuilt before sending. All of the row's values were already
                            // copied into o, and the row is gone even if the send then fails.
                            if (checkBox2.Checked)
                            {
                                GLmDtReports.Rows.Remove(dr);
                                SetDataToGrid();
                            }
                            try
                            {
                                // SendMessage errors are caught and dropped, so this branch shows
                                // the user no message.
                                o.SendMessage();
                            }
                            catch (Exception)
                            {
                            }
                            #endregion
                        }
                        else if (Posflag2.Substring(0, 3) == "TIM")
                        {
                            #region 國內期貨委託
                            // Domestic futures: MKT becomes ordtype 1 with price 0, and any other
                            // type becomes ordtype 2 with the stored price.
                            Jalnotec.Messages.TaiwanFutureOrder o = new Jalnotec.Messages.TaiwanFutureOrder();
                            o.PRF_CA_CN = PRF_CA_CN;
                            o.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                            o.sendURL = msendURL + "/GLProject/processTIMOrderAll.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim() + "&ap=N&app=MyOption";
                            o.command = "0";
                            o.actno = dr["actno"].ToString();
                            o.actname = ClientLogin.CurrentClientLogin.xmlUserName;
                            o.neworder = "Y";
                            if (dr["typ"].ToString() == "MKT")
                            {
                                o.ordtype = "1";
                                o.utprice = "0";
                            }
                            else
                            {
                                o.ordtype = "2";
                                o.utprice = dr["price"].ToString();
                            }
                            o.comno = dr["comno"].ToString();
                            o.comym = dr["comym"].ToString();
                            o.qty = dr["qty"].ToString();
                            if (dr["ps"].ToString() == "買") { o.ps = "B"; } else { o.ps = "S"; }
                            o.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                            o.company = dr["cno"].ToString();
                            o.actip = "0";
                            o.login = "bos";
                            o.Operator = "bos";
                            o.T1 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                            // dt holds two characters: the first is the dtover flag and the second
                            // is the time-in-force code (0 ROD, 1 FOK, 2 IOC, as in the OMS
                            // mapping below). A dt shorter than two characters throws here.
                            o.opens = dr["dt"].ToString().Substring(1, 1);
                            o.dtover = dr["dt"].ToString().Substring(0, 1);
                            o.spread = "N";

                            // Removal happens before the risk check and the send, so the row
                            // leaves the basket whatever their outcome.
                            if (checkBox2.Checked)
                            {
                                GLmDtReports.Rows.Remove(dr);
                                SetDataToGrid();
                            }
                            try
                            {
                                // With risk checks on, the first seven characters of actno are the
                                // account and, when longer, the next three are the sub-account. An
                                // actno shorter than seven characters, or of eight or nine, throws
                                // and lands in the empty catch below, so nothing is sent.
                                if (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck)
                                {
                                    string CheckActno = o.actno.Substring(0, 7);
                                    string CheckSub = "";
                                    if (o.actno.Length > 7)
                                    {
                                        CheckSub = o.actno.Substring(7, 3);
                                    }
                                    string CheckComno = o.comno;
                                    string CheckComYM = o.comym;
                                    string CheckQty = o.qty;
                                    string CheckPrice = o.utprice;
                                    // o.ps is already B or S at this point; the check receives the
                                    // same value.
                                    string CheckPS = "B";

                                    if (o.ps == "B") {
                                        CheckPS = "B";
                                    } else {
                                        CheckPS = "S";
                                    }

                                    // Futures pass 0 and N in the two slots where the option
                                    // branch passes strike and call or put.
                                    string CheckPrice2 = "0";
                                    string CheckDT = "N";
                                    string StrMsg = "";
                                    bool FlagRM = DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(CheckActno, CheckSub, CheckComno, CheckComYM, CheckQty, CheckPrice, CheckPS, CheckPrice2, CheckDT, ref StrMsg);
                                    // A rejection is shown and logged with the text the check
                                    // returned, then break leaves the foreach, so neither the OMS
                                    // line nor SendMessage goes out.
                                    if (!FlagRM)
                                    {
                                        System.Windows.Forms.MessageBox.Show("送單風控 : 失敗 " + StrMsg);
                                        WriteLogFile("送單風控 : 失敗 " + StrMsg);
                                        break;
                                    }
                                }
                                // The OMS route is taken only when the channel is OMS and OrderCHK
                                // knows the commodity. Otherwise the order falls through to
                                // SendMessage.
                                if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS && OrderCHK.GetOrderValuesByKey(o.comno) != "")
                                {
                                    string StrMessage= "";
                                    string OMS_Login = ClientLogin.CurrentClientLogin.OMS_Login;
                                    // The line is pipe-delimited: 2, OMS login, account, company,
                                    // commodity, month, kind, price, quantity, side, 'mFutures',
                                    // time in force, position flag, then '   N' and the '$'
                                    // terminator. A limit buy of 1 lot at 17000 with dt 'N0' reads
                                    // '2|login|acct|co|com|ym|LMT|17000|1|B|mFutures|tifROD|N|
                                    // N|$'.
                                    StrMessage = StrMessage + "2|" + OMS_Login + "|";
                                    StrMessage = StrMessage + o.actno + "|";
                                    StrMessage = StrMessage + o.company + "|";
                                    StrMessage = StrMessage + o.comno + "|";
                                    StrMessage = StrMessage + o.comym + "|";
                                    if (o.ordtype == "1") {
                                        StrMessage = StrMessage + "MKT" + "|";
                                        StrMessage = StrMessage + "0" + "|"; //價格
                                    } else if (o.ordtype == "2") {
                                        StrMessage = StrMessage + "LMT" + "|";
                                        StrMessage = StrMessage + o.utprice + "|"; //價格
                                    }
                                    StrMessage = StrMessage + o.qty + "|";
                                    if (o.ps == "B") {
                                        StrMessage = StrMessage + "B" +"|";
                                    } else if (o.ps == "S") {
                                        StrMessage = StrMessage + "S" + "|";
                                    } 
                                    StrMessage = StrMessage + "mFutures" + "|";
                                    switch(o.opens) { //'0':當日有效委託;'1':全部成交或全部取消(FOK);'2':立即成交否則取消(IOC)
                                        case "0" : StrMessage = StrMessage + "tifROD" + "|"; break; 
                                        case "1" : StrMessage = StrMessage + "tifFOK" + "|"; break; 
                                        case "2" : StrMessage = StrMessage + "tifIOC" + "|"; break; 
                                    }

                                    // dtover Y is sent as 'peRolled' and N as 'N'; any other value
                                    // adds no field.
                                    if (o.dtover == "Y") {
                                        StrMessage = StrMessage + "peRolled" + "|";
                                    } else if (o.dtover == "N") {
                                         StrMessage = StrMessage + "N" + "|";
                                    }
                                    StrMessage = StrMessage + "   N" + "|$";
                                    if (SendOrder_API_Event != null)
                                    {
                                        // BeginInvoke runs the handler on a thread-pool thread and
                                        // doesn't wait for it. break then skips SendMessage, so
                                        // the order goes out by one route only.
                                        SendOrder_API_Event.BeginInvoke(StrMessage, null, null);
                                    }
                                    break;
                                }
                                o.SendMessage();
                            }
                            catch (Exception)
                            {
                            }
                            #endregion
                        }
                        else if (Posflag2.Substring(0, 3) == "OPT")
                        {
                            #region 選擇權委託
                            // Options: tprice holds the strike and a position word joined by '-'.
                            // '17000-新倉' gives stkprice 17000 and neworder Y; '平倉' gives N and
                            // '自動' gives A. dt's first character is call or put and its second is
                            // the time-in-force code.
                            Jalnotec.Messages.TaiwanOptionOrder o = new Jalnotec.Messages.TaiwanOptionOrder();
                            o.PRF_CA_CN = PRF_CA_CN;
                            o.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                            o.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim() + "&ap=N&app=MyOption";
                            o.command = "0";
                            o.actno = dr["actno"].ToString();
                            o.actname = ClientLogin.CurrentClientLogin.xmlUserName;
                            if (dr["typ"].ToString() == "MKT")
                            {
                                o.ordtype = "1";
                                o.utprice = "0";
                            }
                            else
                            {
                                o.ordtype = "2";
                                o.utprice = dr["price"].ToString();
                            }
                            o.comno = dr["comno"].ToString();
                            o.comym = dr["comym"].ToString();


                            string[] tprice = dr["tprice"].ToString().Split(new char[] { '-' });
                            //採用不一樣的tprice方式
                            o.stkprice = tprice[0];
                            o.opens = dr["dt"].ToString().Substring(1, 1);
                            // Any other word leaves neworder unset. A tprice without '-' has no
                            // second element and throws here, before the order is sent.
                            switch (tprice[1])
                            {
                                case "新倉":
                                    o.neworder = "Y";
                                    break;
                                case "平倉":
                                    o.neworder = "N";
                                    break;
                                case "自動":
                                    o.neworder = "A";
                                    break;
                            }
                            o.cp = dr["dt"].ToString().Substring(0, 1);
                            o.qty = dr["qty"].ToString();
                            if (dr["ps"].ToString() == "買") { o.ps = "B"; } else { o.ps = "S"; }
                            o.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                            o.company = dr["cno"].ToString();
                            o.actip = "0";
                            o.login = "bos";
                            o.Operator = "bos";


                            if (checkBox2.Checked)
                            {
                                GLmDtReports.Rows.Remove(dr);
                                SetDataToGrid();
                            }
                            try
                            {
                                // Same account split as the futures branch. Options pass side,
                                // strike and call or put in the last checked slots.
                                if (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck)
                                {
                                    string CheckActno = o.actno.Substring(0, 7);
                                    string CheckSub = "";
                                    if (o.actno.Length > 7) {
                                        CheckSub = o.actno.Substring(7, 3);
                                    }
                                    string CheckComno = o.comno;
                                    string CheckComYM = o.comym;
                                    string CheckQty = o.qty;
                                    string CheckPrice = o.utprice;
                                    string CheckPS = o.ps;
                                    string CheckOP = o.stkprice;
                                    string CheckCP = o.cp;

                                    string StrMsg = "";
                                    bool FlagRM = DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(CheckActno, CheckSub, CheckComno, CheckComYM, CheckQty, CheckPrice, CheckPS, CheckOP, CheckCP, ref StrMsg);
                                    if (!FlagRM)
                                    {
                                        System.Windows.Forms.MessageBox.Show("送單風控 : 失敗 " + StrMsg);
                                        WriteLogFile("送單風控 : 失敗 " + StrMsg);
                                        break;
                                    }
                                }
                                // Unlike domestic futures, every option uses OMS whenever the
                                // channel is OMS. The symbol field is commodity + call/put +
                                // strike, so 'TXO', 'C' and '17000' give 'TXOC17000'.
                                if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS) {
                                    string StrMessage= "";
                                    string OMS_Login = ClientLogin.CurrentClientLogin.OMS_Login;
                                    StrMessage = StrMessage + "2|" + OMS_Login + "|";
                                    StrMessage = StrMessage + o.actno + "|";
                                    StrMessage = StrMessage + o.company + "|";
                                    StrMessage = StrMessage + o.comno + o.cp + o.stkprice + "|";
                                    StrMessage = StrMessage + o.comym + "|";
                                    if (o.ordtype == "1") {
                                        StrMessage = StrMessage + "MKT" + "|";
                                        StrMessage = StrMessage + "0" + "|"; //價格
                                    } else  {
                                        StrMessage = StrMessage + "LMT" + "|";
                                        StrMessage = StrMessage + o.utprice + "|"; //價格
                                    }
                                    StrMessage = StrMessage + o.qty + "|";
                                    if (o.ps == "B") {
                                        StrMessage = StrMessage + "B" +"|";
                                    } else if (o.ps == "S") {
                                        StrMessage = StrMessage + "S" + "|";
                                    } 
                                    StrMessage = StrMessage + "mOptions" + "|";
                                    switch(o.opens) { //'0':當日有效委託;'1':全部成交或全部取消(FOK);'2':立即成交否則取消(IOC)
                                        case "0" : StrMessage = StrMessage + "tifROD" + "|"; break; 
                                        case "1" : StrMessage = StrMessage + "tifFOK" + "|"; break; 
                                        case "2" : StrMessage = StrMessage + "tifIOC" + "|"; break; 
                                    }
                                    // neworder Y sends 'peOpen' and N sends 'peClose'; 'A' adds no
                                    // field.
                                    switch(o.neworder) { //'Y':新倉;'N':平倉
                                        case "Y" : StrMessage = StrMessage + "peOpen" + "|"; break; 
                                        case "N" : StrMessage = StrMessage + "peClose" + "|"; break; 
                                    }
                                    StrMessage = StrMessage + "   N" + "|$";
                                    if (SendOrder_API_Event != null)
                                    {
                                        SendOrder_API_Event.BeginInvoke(StrMessage, null, null);
                                    }
                                    break;
                                }
                                o.SendMessage();
                            }
                            catch (Exception)
                            {
                            }
                            #endregion
                        }
                    }
					#endregion
				}
			}

		}


        /// <summary>
        /// Sends every row marked '＊'. On the OMS channel each row becomes one pipe-delimited line
        /// through SendOrder_API_Event. Otherwise, in the AppSets.Company branch, rows are grouped
        /// into three signed XML batches posted to the option, domestic-futures and overseas pages.
        /// If neither applies, nothing is sent. Afterwards, remove-after-send clears the grid body
        /// and deletes the marked rows.
        /// </summary>
        private void MutiOrder()
        {
            // Reads the markers that button3_Click wrote just before starting this thread.
            DataRow[] DrLivedate = GLmDtReports.Select("select = '＊'");
            if (DrLivedate.Length > 0)
            {
                #region 多筆送出
                if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS)
                {
                    foreach (DataRow dr in DrLivedate)
                    {

                        // These six commodity codes go out in the option format; all others use
                        // the futures format below.
                        if (dr["comno"].ToString() == "TXO" || dr["comno"].ToString() == "TFO" || dr["comno"].ToString() == "TEO" || dr["comno"].ToString() == "MSO" || dr["comno"].ToString() == "XIO" || dr["comno"].ToString() == "GTO")
                        {
                            // A risk-check rejection returns at once. Rows after it are not sent
                            // and the removal step at the end is skipped, while rows before it
                            // have already been sent.
                            if (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck)
                            {
                                string CheckActno = dr["actno"].ToString().Substring(0,7);
                                string CheckSub = "";
                                if (dr["actno"].ToString().Length > 7) {
                                    CheckSub = dr["actno"].ToString().Substring(7,3);
                                }

                                string CheckComno = dr["comno"].ToString(); 
                                string CheckComYM = dr["comym"].ToString(); 
                                string CheckQty = dr["qty"].ToString(); 
                                string CheckPrice = dr["price"].ToString();

                                string CheckPS = "B";
                                if (dr["ps"].ToString() == "買") {
                                    CheckPS = "B";
                                } else {
                                    CheckPS = "S";                                        
                                }
                                // TPrice holds 'strike-position' and is split on '-'. The strike
                                // goes to the check and into the symbol; the position word picks
                                // peOpen or peClose.
                                string[] CheckTempX = dr["TPrice"].ToString().Split(new char[] { '-' });
                                string CheckPrice2 = CheckTempX[0];
                                // Here the dt slot carries the call or put letter, not a day-trade
                                // flag.
                                string CheckDT = dr["dt"].ToString().Substring(0,1);
                                string StrMsg = "";
                                bool FlagRM = DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(CheckActno,CheckSub, CheckComno ,CheckComYM , CheckQty , CheckPrice , CheckPS , CheckPrice2 , CheckDT ,  ref StrMsg);
                                if (!FlagRM) {
                                    System.Windows.Forms.MessageBox.Show("送單風控 : 失敗 " + StrMsg);
                                    WriteLogFile("送單風控 : 失敗 " + StrMsg);
                                    return;
                                } 
                            }

                            string[] TempX = dr["TPrice"].ToString().Split(new char[] { '-' });

                            string StrMessage= "";
                            string OMS_Login = ClientLogin.CurrentClientLogin.OMS_Login;
                            StrMessage = StrMessage + "2|" + OMS_Login + "|";
                            StrMessage = StrMessage + dr["actno"].ToString() + "|";
                            StrMessage = StrMessage + dr["cno"].ToString() + "|";
                            StrMessage = StrMessage + dr["comno"].ToString() + dr["dt"].ToString().Substring(0,1) +TempX[0] + "|";
                            StrMessage = StrMessage + dr["comym"].ToString() + "|";

                            // Only MKT and LMT add the kind and price fields; other types add
                            // neither.
                            if (dr["typ"].ToString() == "MKT") {
                                StrMessage = StrMessage + "MKT" + "|";
                                StrMessage = StrMessage + "0" + "|"; //價格
                            } else if (dr["typ"].ToString() == "LMT") {
                                StrMessage = StrMessage + "LMT" + "|";
                                StrMessage = StrMessage + dr["price"].ToString() + "|"; //價格
                            }
                            StrMessage = StrMessage + dr["qty"].ToString() + "|";
                            // Side is B for '買' and S for '賣'; any other value adds no field.
                            if (dr["ps"].ToString() == "買") {
                                StrMessage = StrMessage + "B" +"|";
                            } else if (dr["ps"].ToString() == "賣") {
                                StrMessage = StrMessage + "S" + "|";
                            } 
                            StrMessage = StrMessage + "mOptions" + "|";
                            switch(dr["dt"].ToString().Substring(1,1)) { //'0':當日有效委託;'1':全部成交或全部取消(FOK);'2':立即成交否則取消(IOC)
                                case "0" : StrMessage = StrMessage + "tifROD" + "|"; break; 
                                case "1" : StrMessage = StrMessage + "tifFOK" + "|"; break; 
                                case "2" : StrMessage = StrMessage + "tifIOC" + "|"; break; 
                            }
                            // Both the short Y or N and the word forms are accepted. '自動' or any
                            // other value adds no position field.
                            switch(TempX[1]) { //新倉/Y:開倉;平倉/N:平倉
                                case "Y" :
                                case "新倉" : StrMessage = StrMessage + "peOpen" + "|"; break; 
                                case "N" :
                                case "平倉" : StrMessage = StrMessage + "peClose" + "|"; break; 
                            }
                            StrMessage = StrMessage + "   N" + "|$";
                            if (SendOrder_API_Event != null)
                            {
                                SendOrder_API_Event.BeginInvoke(StrMessage, null, null);
                            }


                        }
                        else
                        {
                            // The futures check passes 0 and N for the second-price and day-trade
                            // slots, as the single send does.
                            if (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck) {
                                string CheckActno = dr["actno"].ToString().Substring(0,7);
                                string CheckSub = "";
                                if (dr["actno"].ToString().Length > 7) 
                                {
                                    CheckSub = dr["actno"].ToString().Substring(7,3);
                                }
                                string CheckComno = dr["comno"].ToString(); 
                                string CheckComYM = dr["comym"].ToString(); 
                                string CheckQty = dr["qty"].ToString(); 
                                string CheckPrice = dr["price"].ToString();
                                string CheckPS = "B";
    
                                if (dr["ps"].ToString() == "買") {
                                    CheckPS = "B";
                                } else {
                                    CheckPS = "S";                                        
                                }
    
    
                                string CheckPrice2 = "0";
                                string CheckDT = "N";
                                string StrMsg = "";
                                bool FlagRM = DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(CheckActno,CheckSub, CheckComno ,CheckComYM , CheckQty , CheckPrice , CheckPS , CheckPrice2 , CheckDT ,  ref StrMsg);
                                if (!FlagRM) {
                                    System.Windows.Forms.MessageBox.Show("送單風控 : 失敗 " + StrMsg);
                                    WriteLogFile("送單風控 : 失敗 " + StrMsg);
                                    return;
                                } 
                            }

                            string StrMessage= "";
                            string OMS_Login = ClientLogin.CurrentClientLogin.OMS_Login;
                            StrMessage = StrMessage + "2|" + OMS_Login + "|";
                            StrMessage = StrMessage + dr["actno"].ToString() + "|";
                            StrMessage = StrMessage + dr["cno"].ToString() + "|";
                            StrMessage = StrMessage + dr["comno"].ToString() + "|";
                            StrMessage = StrMessage + dr["comym"].ToString() + "|";
                            if (dr["typ"].ToString() == "MKT") {
                                StrMessage = StrMessage + "MKT" + "|";
                                StrMessage = StrMessage + "0" + "|"; //價格
                            } else if (dr["typ"].ToString() == "LMT") {
                                StrMessage = StrMessage + "LMT" + "|";
                                StrMessage = StrMessage + dr["price"].ToString() + "|"; //價格
                            }
                            StrMessage = StrMessage + dr["qty"].ToString() + "|";
                            if (dr["ps"].ToString() == "買") {
                                StrMessage = StrMessage + "B" +"|";
                            } else if (dr["ps"].ToString() == "賣") {
                                StrMessage = StrMessage + "S" + "|";
                            } 
                            StrMessage = StrMessage + "mFutures" + "|";
                            switch(dr["dt"].ToString().Substring(1,1)) { //'0':當日有效委託;'1':全部成交或全部取消(FOK);'2':立即成交否則取消(IOC)
                                case "0" : StrMessage = StrMessage + "tifROD" + "|"; break; 
                                case "1" : StrMessage = StrMessage + "tifFOK" + "|"; break; 
                                case "2" : StrMessage = StrMessage + "tifIOC" + "|"; break; 
                            }

                            if (dr["dt"].ToString().Substring(0,1) == "Y") {
                                StrMessage = StrMessage + "peRolled" + "|";
                            } else if (dr["dt"].ToString().Substring(0,1) == "N") {
                                StrMessage = StrMessage + "N" + "|";
                            }

                            StrMessage = StrMessage + "   N" + "|$";
                            if (SendOrder_API_Event != null)
                            {
                                SendOrder_API_Event.BeginInvoke(StrMessage, null, null);
                            }
                        }
                    }

                    // With remove-after-send ticked, all grid data rows are cleared and the marked
                    // table rows are deleted. The redraw runs only when some marked row is found,
                    // so otherwise the grid stays at its two header rows.
                    int groupcount = grid1.Rows.Count;
                    if (checkBox2.Checked)
                    {
                        if (groupcount > 2)
                        {
                            grid1.Rows.RemoveRange(2, groupcount - 2);
                        }

                        DrLivedate = GLmDtReports.Select("select = '＊'");

                        if (DrLivedate.Length > 0)
                        {
                            foreach (DataRow dr in DrLivedate)
                            {
                                dr.Delete();
                            }
                            SetDataToGrid();
                        }
                    }
                }
                else if (AppSets.Company == AppSets.Companys.Obbera)
                {
                    #region GLweb委託
                    // One <fotord> element per row, chosen by the source column: 'OPT' rows go to
                    // the option batch, 'FUT' rows to the domestic batch, and anything else to the
                    // overseas batch.
                    string OrderData_OPT = "";
                    string OrderData_TIM = "";
                    string OrderData_GL = "";
                    // xs numbers the overseas rows 1, 2, 3 and so on into their <sn> elements.
                    int xs = 1;
                    int ys = 1;
                    int zs = 1;
                    // Ends as the account of the last marked row of any source, and becomes the
                    // overseas batch's <groupname>.
                    string ExhActno = "";
                    foreach (DataRow dr in DrLivedate)
                    {
                        ExhActno = dr["actno"].ToString();
                        // Option rows split TPrice on '-' for strike and position as the OMS route
                        // does; dt gives <cp> and <opens>.
                        if (dr["source"].ToString() == "OPT") 
                        {
                            OrderData_OPT = OrderData_OPT + "<fotord>";
                            OrderData_OPT = OrderData_OPT + "<ordno></ordno>";
                            OrderData_OPT = OrderData_OPT + "<command>0</command>";
                            OrderData_OPT = OrderData_OPT + "<actno>" + dr["actno"].ToString() + "</actno>";
                            OrderData_OPT = OrderData_OPT + "<actname>" + ClientLogin.CurrentClientLogin.xmlUserName + "</actname>";
                            if (dr["typ"].ToString() == "MKT")
                            {
                                OrderData_OPT = OrderData_OPT + "<ordtype>1</ordtype>";
                                OrderData_OPT = OrderData_OPT + "<utprice>0</utprice>";
                            }
                            else
                            {
                                OrderData_OPT = OrderData_OPT + "<ordtype>2</ordtype>";
                                OrderData_OPT = OrderData_OPT + "<utprice>" + dr["price"].ToString() + "</utprice>";
                            }
                            OrderData_OPT = OrderData_OPT + "<comno>" + dr["comno"].ToString() + "</comno>";
                            OrderData_OPT = OrderData_OPT + "<comym>" + dr["comym"].ToString() + "</comym>";
                            string[] TempX = dr["TPrice"].ToString().Split(new char[] { '-' });
                            switch (TempX[1])
                            {
                                case "新倉":
                                    OrderData_OPT = OrderData_OPT + "<neworder>Y</neworder>";
                                    break;
                                case "平倉":
                                    OrderData_OPT = OrderData_OPT + "<neworder>N</neworder>";
                                    break;
                                case "自動":
                                    OrderData_OPT = OrderData_OPT + "<neworder>A</neworder>";
                                    break;
                            }

                            OrderData_OPT = OrderData_OPT + "<stkprice>" + TempX[0] + "</stkprice>";
                            OrderData_OPT = OrderData_OPT + "<cp>" + dr["dt"].ToString().Substring(0,1) + "</cp>";
                            OrderData_OPT = OrderData_OPT + "<opens>" + dr["dt"].ToString().Substring(1, 1) + "</opens>";
                            OrderData_OPT = OrderData_OPT + "<qty>" + dr["qty"].ToString() + "</qty>";
                            if (dr["ps"].ToString() == "買") { OrderData_OPT = OrderData_OPT + @"<ps>B</ps>"; } else { OrderData_OPT = OrderData_OPT + @"<ps>S</ps>"; }
                            OrderData_OPT = OrderData_OPT + @"<offset></offset>";
                            OrderData_OPT = OrderData_OPT + @"<orddt>" + System.DateTime.Now.ToString("yyyy/MM/dd") + @"</orddt>";
                            OrderData_OPT = OrderData_OPT + @"<company>" + dr["cno"].ToString() + @"</company>";
                            OrderData_OPT = OrderData_OPT + @"<login>bos</login>";
                            OrderData_OPT = OrderData_OPT + @"<operator>bos</operator>";
                            OrderData_OPT = OrderData_OPT + @"<actip>0</actip>";
                            OrderData_OPT = OrderData_OPT + @"</fotord>";
                            ys = ys + 1;
                        }
                        else if (dr["source"].ToString() == "FUT") 
                        {
                            // Domestic futures rows put dt's first character in <dtover> and its
                            // second in <opens>.
                            OrderData_TIM = OrderData_TIM + "<fotord>";
                            OrderData_TIM = OrderData_TIM + "<ordno></ordno>";
                            OrderData_TIM = OrderData_TIM + "<actno>" + dr["actno"].ToString() + "</actno>";
                            OrderData_TIM = OrderData_TIM + "<actname>" + ClientLogin.CurrentClientLogin.xmlUserName + "</actname>";
                            if (dr["typ"].ToString() == "MKT")
                            {
                                OrderData_TIM = OrderData_TIM + "<ordtype>1</ordtype>";
                                OrderData_TIM = OrderData_TIM + "<utprice>0</utprice>";
                            }
                            else
                            {
                                OrderData_TIM = OrderData_TIM + "<ordtype>2</ordtype>";
                                OrderData_TIM = OrderData_TIM + "<utprice>" + dr["price"].ToString() + "</utprice>";
                            }
                            OrderData_TIM = OrderData_TIM + "<comno>" + dr["comno"].ToString() + "</comno>";
                            OrderData_TIM = OrderData_TIM + "<comym>" + dr["comym"].ToString() + "</comym>";
                            OrderData_TIM = OrderData_TIM + "<stkprice></stkprice>";
                            OrderData_TIM = OrderData_TIM + "<qty>" + dr["qty"].ToString() + "</qty>";
                            if (dr["ps"].ToString() == "買") { OrderData_TIM = OrderData_TIM + @"<ps>B</ps>"; } else { OrderData_TIM = OrderData_TIM + @"<ps>S</ps>"; }
                            OrderData_TIM = OrderData_TIM + @"<offset></offset>";
                            OrderData_TIM = OrderData_TIM + @"<orddt>" + System.DateTime.Now.ToString("yyyy/MM/dd") + @"</orddt>";
                            OrderData_TIM = OrderData_TIM + @"<company>" + dr["cno"].ToString() + @"</company>";
                            OrderData_TIM = OrderData_TIM + @"<login>bos</login>";
                            OrderData_TIM = OrderData_TIM + @"<batchno></batchno>";
                            OrderData_TIM = OrderData_TIM + @"<command>0</command>";
                            OrderData_TIM = OrderData_TIM + @"<actip>0</actip>";
                            OrderData_TIM = OrderData_TIM + @"<operator>bos</operator>";
                            OrderData_TIM = OrderData_TIM + @"<dtover>" + dr["dt"].ToString().Substring(0, 1) + @"</dtover>";
                            OrderData_TIM = OrderData_TIM + @"<opens>" + dr["dt"].ToString().Substring(1, 1) + @"</opens>";
                            OrderData_TIM = OrderData_TIM + @"<spread>N</spread>";
                            OrderData_TIM = OrderData_TIM + @"<T1>" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + @"</T1>";
                            OrderData_TIM = OrderData_TIM + @"</fotord>";
                            zs = zs + 1;
                        }
                        else 
                        {
                            OrderData_GL = OrderData_GL + "<fotord>";
                            OrderData_GL = OrderData_GL + "<ordno></ordno>";
                            OrderData_GL = OrderData_GL + "<command>0</command>";
                            OrderData_GL = OrderData_GL + @"<actno>" + dr["actno"].ToString() + @"</actno>";
                            OrderData_GL = OrderData_GL + @"<actname>" + ClientLogin.CurrentClientLogin.xmlUserName + @"</actname>";
                            string minprc2 = "";
                            string utprice = "";
                            string utprice2 = "";
                            string minprc22 = "";
                            string utprice4 = "";
                            string utprice5 = "";
                            // Price and trigger are split at the apostrophe up front, as in
                            // MutiOrderSingle. The switch on typ then decides which parts are used
                            // and which denominator goes out as minprc2 and utprice6.
                            string TmpStr3 = dr["price"].ToString().Replace("'", "$");
                            string[] mutprice;
                            mutprice = TmpStr3.Split(new char[] { '$' });
                            string TmpStr5 = dr["TPrice"].ToString().Replace("'", "$");
                            string[] mutprice3;
                            mutprice3 = TmpStr5.Split(new char[] { '$' });
                            minprc2 = "";
                            minprc2 = FuturecomymChk.Getminprc2(dr["comno"].ToString());
                            switch (dr["typ"].ToString())
                            {
                                // Market orders send zero prices but still set the denominator: 64
                                // for US or TY, 128 for FV or TU, 4 when Getminprc2 says 4, else
                                // 1.
                                case "MKT":
                                    utprice = "0";
                                    utprice2 = "0";
                                    minprc22 = "0";
                                    utprice4 = "0";
                                    utprice5 = "0";
                                    if (dr["comno"].ToString() == "US" || dr["comno"].ToString() == "TY")
                                    {
                                        minprc2 = "64";
                                        minprc22 = "64";
                                    }
                                    else if (dr["comno"].ToString() == "FV" || dr["comno"].ToString() == "TU")
                                    {
                                        minprc2 = "128";
                                        minprc22 = "128";
                                    }
                                    else if (minprc2 == "4")
                                    {
                                        minprc2 = minprc2;
                                        minprc22 = minprc2;
                                    }
                                    else
                                    {
                                        minprc2 = "1";
                                        minprc22 = "1";
                                    }
                                    break;
                                // A limit of '110'16' on TY gives utprice 110, utprice2 32 and
                                // minprc2 64. A quarter-tick '1234.75' gives 1234, 3 and 4. Other
                                // products send the text before any apostrophe, with fraction 0
                                // and denominator 1.
                                case "LMT":
                                    utprice4 = "0";
                                    utprice5 = "0";
                                    if (dr["comno"].ToString() == "US" || dr["comno"].ToString() == "TY")
                                    {
                                        utprice = mutprice[0];
                                        utprice2 = Convert.ToString(Convert.ToDecimal(mutprice[1]) * 2);//>2顆, 所以乘上2
                                        minprc2 = "64";
                                        minprc22 = "64";
                                    }
                                    else if (dr["comno"].ToString() == "FV" || dr["comno"].ToString() == "TU")
                                    {
                                        utprice = mutprice[0];
                                        utprice2 = Convert.ToString(Convert.ToDecimal(mutprice[1]) * 4);//>4顆, 所以乘上4
                                        minprc2 = "128";
                                        minprc22 = "128";
                                    }
                                    else if (minprc2 == "4")
                                    {
                                        string[] mutprice2;
                                        string TmpStr4 = TmpStr3;
                                        mutprice2 = TmpStr4.Split(new char[] { '.' });
                                        utprice = mutprice2[0];
                                        if (mutprice2[1] == "25") { utprice2 = "1"; }
                                        else if (mutprice2[1] == "5") { utprice2 = "2"; }
                                        else if (mutprice2[1] == "75") { utprice2 = "3"; }
                                        else { utprice2 = "0"; }
                                        minprc2 = minprc2;
                                        minprc22 = minprc2;
                                    }
                                    else
                                    {
                                        utprice = mutprice[0];
                                        utprice2 = "0";
                                        minprc2 = "1";
                                        minprc22 = "1";
                                    }
                                    break;
                                // Stop orders send limit 0 and put the trigger into utprice4 and
                                // utprice5 under the same rules. A trigger of '1234.5' on a
                                // quarter-tick product gives 1234 and 2.
                                case "STP":
                                    utprice = "0";
                                    utprice2 = "0";
                                    if (dr["comno"].ToString() == "US" || dr["comno"].ToString() == "TY")
                                    {
                                        minprc2 = "64";
                                        utprice4 = mutprice3[0];
                                        utprice5 = Convert.ToString(Convert.ToDecimal(mutprice3[1]) * 2);//>2顆, 所以乘上2
                                        minprc22 = "64";
                                    }
                                    else if (dr["comno"].ToString() == "FV" || dr["comno"].ToString() == "TU")
                                    {
                                        minprc2 = "128";
                                        utprice4 = mutprice3[0];
                                        utprice5 = Convert.ToString(Convert.ToDecimal(mutprice3[1]) * 4);//>4顆, 所以乘上4
                                        minprc22 = "128";
                                    }
                                    else if (minprc2 == "4")
                                    {
                                        string[] mutprice6;
                                        string TmpStr6 = TmpStr5;
                                        mutprice6 = TmpStr6.Split(new char[] { '.' });
                                        utprice4 = mutprice6[0];
                                        if (mutprice6[1] == "25") { utprice5 = "1"; }
                                        else if (mutprice6[1] == "5") { utprice5 = "2"; }
                                        else if (mutprice6[1] == "75") { utprice5 = "3"; }
                                        else { utprice5 = "0"; }
                                        minprc2 = minprc2;
                                        minprc22 = minprc2;
                                    }
                                    else
                                    {
                                        minprc2 = "1";
                                        utprice4 = mutprice3[0];
                                        utprice5 = "0";
                                        minprc22 = "1";
                                    }
                                    break;
                                // Stop-limit converts both the limit and the trigger with the same
                                // per-product rules.
                                case "SWL":
                                    if (dr["comno"].ToString() == "US" || dr["comno"].ToString() == "TY")
                                    {
                                        utprice = mutprice[0];
                                        utprice2 = Convert.ToString(Convert.ToDecimal(mutprice[1]) * 2);//>2顆, 所以乘上2
                                        minprc2 = "64";
                                        utprice4 = mutprice3[0];
                                        utprice5 = Convert.ToString(Convert.ToDecimal(mutprice3[1]) * 2);//>2顆, 所以乘上2
                                        minprc22 = "64";
                                    }
                                    else if (dr["comno"].ToString() == "FV" || dr["comno"].ToString() == "TU")
                                    {
                                        utprice = mutprice[0];
                                        utprice2 = Convert.ToString(Convert.ToDecimal(mutprice[1]) * 4);//>4顆, 所以乘上4
                                        minprc2 = "128";
                                        utprice4 = mutprice3[0];
                                        utprice5 = Convert.ToString(Convert.ToDecimal(mutprice3[1]) * 4);//>4顆, 所以乘上4
                                        minprc22 = "128";
                                    }
                                    else if (minprc2 == "4")
                                    {
                                        string[] mutprice7;
                                        string TmpStr7 = TmpStr3;

                                        mutprice7 = TmpStr7.Split(new char[] { '.' });
                                        utprice = mutprice7[0];
                                        if (mutprice7[1] == "25") { utprice2 = "1"; }
                                        else if (mutprice7[1] == "5") { utprice2 = "2"; }
                                        else if (mutprice7[1] == "75") { utprice2 = "3"; }
                                        else { utprice2 = "0"; }
                                        string[] mutprice6;
                                        string TmpStr6 = TmpStr5;
                                        mutprice6 = TmpStr6.Split(new char[] { '.' });
                                        utprice4 = mutprice6[0];
                                        if (mutprice6[1] == "25") { utprice5 = "1"; }
                                        else if (mutprice6[1] == "5") { utprice5 = "2"; }
                                        else if (mutprice6[1] == "75") { utprice5 = "3"; }
                                        else { utprice5 = "0"; }
                                        minprc2 = minprc2;
                                        minprc22 = minprc2;
                                    }
                                    else
                                    {
                                        minprc2 = "1";
                                        // For these listed codes in the plain case, the trigger's
                                        // whole part is also sent as the limit price.
                                        if ((dr["comno"].ToString() == "JGL") || (dr["comno"].ToString() == "JKE") || (dr["comno"].ToString() == "JCO") || (dr["comno"].ToString() == "JAU") || (dr["comno"].ToString() == "JPL") || (dr["comno"].ToString() == "JSV") || (dr["comno"].ToString() == "JRU") || (dr["comno"].ToString() == "JCO-O") || (dr["comno"].ToString() == "JNI") || (dr["comno"].ToString() == "JSV-O")) { utprice = mutprice3[0]; }
                                        else { utprice = mutprice[0]; }
                                        utprice2 = "0";
                                        utprice4 = mutprice3[0];
                                        utprice5 = "0";
                                        minprc22 = "1";
                                    }
                                    break;
                                // Any other type sends an empty minprc2 and empty price fields.
                                default:
                                    minprc2 = "";
                                    break;
                            }
                            OrderData_GL = OrderData_GL + @"<ordtype>" + dr["typ"].ToString() + @"</ordtype>";
                            OrderData_GL = OrderData_GL + @"<comno>" + dr["comno"].ToString() + @"</comno>";
                            OrderData_GL = OrderData_GL + @"<comym>" + dr["comym"].ToString() + @"</comym>";
                            OrderData_GL = OrderData_GL + @"<qty>" + dr["qty"].ToString() + @"</qty>";
                            OrderData_GL = OrderData_GL + @"<utprice>" + utprice + @"</utprice>";
                            OrderData_GL = OrderData_GL + @"<utprice2>" + utprice2 + @"</utprice2>";
                            OrderData_GL = OrderData_GL + @"<minprc2>" + minprc2 + @"</minprc2>";
                            OrderData_GL = OrderData_GL + @"<utprice4>" + utprice4 + @"</utprice4>";
                            OrderData_GL = OrderData_GL + @"<utprice5>" + utprice5 + @"</utprice5>";
                            OrderData_GL = OrderData_GL + @"<utprice6>" + minprc22 + @"</utprice6>";
                            if (dr["ps"].ToString() == "買") { OrderData_GL = OrderData_GL + @"<ps>B</ps>"; } else { OrderData_GL = OrderData_GL + @"<ps>S</ps>"; }
                            // Unlike the domestic batch, the whole dt string goes into <dtover>.
                            OrderData_GL = OrderData_GL + @"<dtover>" + dr["dt"].ToString() + @"</dtover>";
                            OrderData_GL = OrderData_GL + @"<company>" + dr["cno"].ToString() + @"</company>";
                            OrderData_GL = OrderData_GL + @"<login>bos</login>";
                            OrderData_GL = OrderData_GL + @"<operator>bos</operator>";
                            OrderData_GL = OrderData_GL + @"<batch></batch>";
                            OrderData_GL = OrderData_GL + @"<sn>" + xs.ToString() + @"</sn>";
                            OrderData_GL = OrderData_GL + @"</fotord>";
                            xs = xs + 1;
                        }

                    }

                    //送出選擇權
                    if (OrderData_OPT != "")
                    {
                        // Each batch is wrapped in <content> and followed by the <sign> value that
                        // FSCAPISign returns for the stored CN and subject+CN text with flags 530.
                        // Fixed CA fields come next, and everything sits inside <root> with a big5
                        // XML declaration.
                        OrderData_OPT = "<content>" + OrderData_OPT + "</content>";
                        string ToBeSign1 = PRF_CA_SUBJECT + PRF_CA_CN;
                        string InData1 = Psc.FSCAPISign(PRF_CA_CN, ToBeSign1, FS_FLAG_CERT_ATTACHALL + FSCAPI_FLAG_SELCERT_CHECKVALID + FSCAPI_FLAG_SELCERT_AUTO, 0);
                        OrderData_OPT = OrderData_OPT + @"<sign>" + InData1 + @"</sign>";
                        OrderData_OPT = OrderData_OPT + @"<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
                        OrderData_OPT = @"<?xml version='1.0' encoding='big5'?><root>" + OrderData_OPT + @"</root>";
                        string sendURL1 = msendURL + "/GLProject/processOPTOrderAll.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim() + "&ap=N&app=MyOption";
                        System.Net.HttpWebRequest thRequest1 = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sendURL1);
                        thRequest1.Method = "POST";
                        // ContentLength is the UTF-8 byte count. A StreamWriter over a stream
                        // writes UTF-8 without a byte-order mark, so the bytes written match this
                        // length.
                        thRequest1.ContentLength = GetStartStringByByte(OrderData_OPT);
                        StreamWriter writer1 = new StreamWriter(thRequest1.GetRequestStream());
                        writer1.Write(OrderData_OPT.ToString());
                        writer1.Close();
                        try
                        {
                            // The reply is read in 1024-character chunks until Read returns 0,
                            // joined into one string and parsed as XML.
                            System.Net.WebResponse wResp1 = thRequest1.GetResponse();
                            System.IO.Stream respStream1 = wResp1.GetResponseStream();
                            System.Text.Encoding respEncodeing1 = System.Text.Encoding.GetEncoding("utf-8");
                            System.IO.StreamReader readStream1 = new System.IO.StreamReader(respStream1, respEncodeing1);
                            char[] read1 = new Char[1024];
                            int count1 = readStream1.Read(read1, 0, 1024);
                            string mySrt1 = null;
                            string mySrt11 = "";
                            while (count1 > 0)
                            {
                                mySrt1 = new String(read1, 0, count1);
                                mySrt11 = mySrt11 + mySrt1;
                                count1 = readStream1.Read(read1, 0, 1024);
                            }
                            readStream1.Close();
                            XmlDataDocument myXmlDoc1 = new XmlDataDocument();
                            myXmlDoc1.LoadXml(mySrt11);
                            // A <UK> of '0' means this login was signed out from another computer,
                            // as the message says. The method returns, so later batches and the
                            // removal step are skipped. A reply without <UK> throws into the catch
                            // below.
                            string XUK1 = myXmlDoc1.SelectSingleNode("//UK").InnerText;
                            if (XUK1 == "0")
                            {
                                MessageBox.Show("多筆下單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            string rtn1 = myXmlDoc1.SelectSingleNode("//rtn").InnerText;
                            XmlNode root1 = myXmlDoc1.DocumentElement;
                            XmlNodeList XL1 = root1.SelectNodes("//fotord");

                            int RrtnCount25 = XL1.Count;
                        }
                        catch (Exception myerr)
                        {
                            MessageBox.Show(myerr.ToString());
                        }
                    }

                    //送出國內期貨
                    if (OrderData_TIM != "")
                    {
                        // The domestic batch goes to processTIMOrderAll with the same signing and
                        // reply handling as the option batch.
                        OrderData_TIM = "<content>" + OrderData_TIM + "</content>";
                        string ToBeSign1 = PRF_CA_SUBJECT + PRF_CA_CN;
                        string InData1 = Psc.FSCAPISign(PRF_CA_CN, ToBeSign1, FS_FLAG_CERT_ATTACHALL + FSCAPI_FLAG_SELCERT_CHECKVALID + FSCAPI_FLAG_SELCERT_AUTO, 0);
                        OrderData_TIM = OrderData_TIM + @"<sign>" + InData1 + @"</sign>";
                        OrderData_TIM = OrderData_TIM + @"<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
                        OrderData_TIM = @"<?xml version='1.0' encoding='big5'?><root>" + OrderData_TIM + @"</root>";
                        string sendURL2 = msendURL + "/GLProject/processTIMOrderAll.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim() + "&ap=N&app=MyOption";
                        System.Net.HttpWebRequest thRequest2 = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sendURL2);
                        thRequest2.Method = "POST";
                        thRequest2.ContentLength = GetStartStringByByte(OrderData_TIM);
                        StreamWriter writer2 = new StreamWriter(thRequest2.GetRequestStream());
                        writer2.Write(OrderData_TIM.ToString());
                        writer2.Close();
                        try
                        {
                            System.Net.WebResponse wResp2 = thRequest2.GetResponse();
                            System.IO.Stream respStream2 = wResp2.GetResponseStream();
                            System.Text.Encoding respEncodeing2 = System.Text.Encoding.GetEncoding("utf-8");
                            System.IO.StreamReader readStream2 = new System.IO.StreamReader(respStream2, respEncodeing2);
                            char[] read2 = new Char[1024];
                            int count2 = readStream2.Read(read2, 0, 1024);
                            string mySrt2 = null;
                            string mySrt22 = "";
                            while (count2 > 0)
                            {
                                mySrt2 = new String(read2, 0, count2);
                                mySrt22 = mySrt22 + mySrt2;
                                count2 = readStream2.Read(read2, 0, 1024);
                            }
                            readStream2.Close();
                            XmlDataDocument myXmlDoc2 = new XmlDataDocument();
                            myXmlDoc2.LoadXml(mySrt22);
                            string XUK2 = myXmlDoc2.SelectSingleNode("//UK").InnerText;
                            if (XUK2 == "0")
                            {
                                MessageBox.Show("多筆下單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            string rtn2 = myXmlDoc2.SelectSingleNode("//rtn").InnerText;
                            XmlNode root2 = myXmlDoc2.DocumentElement;
                            XmlNodeList XL2 = root2.SelectNodes("//fotord");

                            int RrtnCount25 = XL2.Count;
                        }
                        catch (Exception myerr)
                        {
                            MessageBox.Show(myerr.ToString());
                        }
                    }

                    //送出海外期貨
                    if (OrderData_GL != "")
                    {
                        // The overseas batch also carries <groupname> and an empty <batchno> ahead
                        // of its rows, and its URL adds the user's IP as vip.
                        OrderData_GL = "<content><groupname>" + ExhActno + "</groupname><batchno></batchno>" + OrderData_GL + "</content>";
                        string ToBeSign1 = PRF_CA_SUBJECT + PRF_CA_CN;
                        string InData1 = Psc.FSCAPISign(PRF_CA_CN, ToBeSign1, FS_FLAG_CERT_ATTACHALL + FSCAPI_FLAG_SELCERT_CHECKVALID + FSCAPI_FLAG_SELCERT_AUTO, 0);
                        OrderData_GL = OrderData_GL + @"<sign>" + InData1 + @"</sign>";
                        OrderData_GL = OrderData_GL + @"<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
                        OrderData_GL = @"<?xml version='1.0' encoding='big5'?><root>" + OrderData_GL + @"</root>";
                        string sendURL3 = msendURL + "/GLProject/processGLOrderAll.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim() + "&ap=N&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&app=MyOption";
                        System.Net.HttpWebRequest thRequest3 = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sendURL3);
                        thRequest3.Method = "POST";
                        thRequest3.ContentLength = GetStartStringByByte(OrderData_GL);
                        StreamWriter writer3 = new StreamWriter(thRequest3.GetRequestStream());
                        writer3.Write(OrderData_GL.ToString());
                        writer3.Close();
                        try
                        {
                            System.Net.WebResponse wResp3 = thRequest3.GetResponse();
                            System.IO.Stream respStream3 = wResp3.GetResponseStream();
                            System.Text.Encoding respEncodeing3 = System.Text.Encoding.GetEncoding("utf-8");
                            System.IO.StreamReader readStream3 = new System.IO.StreamReader(respStream3, respEncodeing3);
                            char[] read3 = new Char[1024];
                            int count3 = readStream3.Read(read3, 0, 1024);
                            string mySrt3 = null;
                            string mySrt33 = "";
                            while (count3 > 0)
                            {
                                mySrt3 = new String(read3, 0, count3);
                                mySrt33 = mySrt33 + mySrt3;
                                count3 = readStream3.Read(read3, 0, 1024);
                            }
                            readStream3.Close();
                            XmlDataDocument myXmlDoc3 = new XmlDataDocument();
                            myXmlDoc3.LoadXml(mySrt33);
                            string XUK3 = myXmlDoc3.SelectSingleNode("//UK").InnerText;
                            if (XUK3 == "0")
                            {
                                MessageBox.Show("多筆下單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            string rtn3 = myXmlDoc3.SelectSingleNode("//rtn").InnerText;
                            XmlNode root3 = myXmlDoc3.DocumentElement;
                            XmlNodeList XL3 = root3.SelectNodes("//fotord");

                            int RrtnCount25 = XL3.Count;
                        }
                        catch (Exception myerr)
                        {
                            MessageBox.Show(myerr.ToString());
                        }
                    }

                    // Same removal step as the OMS route. Here it returns after the redraw.
                    int groupcount = grid1.Rows.Count;
                    if (checkBox2.Checked)
                    {
                        if (groupcount > 2)
                        {
                            grid1.Rows.RemoveRange(2, groupcount - 2);
                        }

                        DrLivedate = GLmDtReports.Select("select = '＊'");

                        if (DrLivedate.Length > 0)
                        {
                            foreach (DataRow dr in DrLivedate)
                            {
                                dr.Delete();
                            }
                            SetDataToGrid();
                            return;
                        }
                    }
                    #endregion
                }
                #endregion
            }
            else
            {
                // Shown when no row carries the '＊' marker.
                MessageBox.Show("沒有可送出的委託單，請確認！", "輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Hand);
            }
        }

		
		
		/// <summary>
		/// UTF-8 byte length of the text, used as ContentLength. A CJK character counts 3 bytes, so
		/// '買1' gives 4.
		/// </summary>
		public int GetStartStringByByte(string txt)
		{
			return System.Text.Encoding.UTF8.GetByteCount(txt);
		}
        /// <summary>
        /// 選摘多筆委託用,資料定義格式 : String = System.Text.ASCIIEncoding.ASCII.GetString("")
        /// </summary>
        /// <param name="qb">報價結構</param>
        /// <param name="Name">多筆下單用</param>
        /// <param name="Qty">口數</param>
		public void SetInformation(Jalnotec.Stocks.QuotationBoard  qb, string Name, int Qty)
		{
			try
			{
                // A null quote board adds nothing.
                if (qb == null)
                { 
					return;
				}
				// The ExchangeID bytes, decoded as ASCII and trimmed, pick the path: non-TIM goes
				// to overseas futures, TIM with bOption 'N' to domestic futures, and TIM otherwise
				// to options.
				string ExhID = System.Text.Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();
                if (ExhID != "TIM")
				{		
					string TmpStr = "";
					// A space is inserted between ID and name, so the check always succeeds and
					// TmpStr is the commodity ID up to its first space. ID 'CL' with name 'Crude'
					// gives 'CL'.
					string strMsg1 = fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
					if (strMsg1.ToString().IndexOf(" ") != -1)
					{
						TmpStr = strMsg1.ToString().Substring(0, strMsg1.ToString().IndexOf(" "));
					}
					string mcomno = TmpStr;
					string mcomym = qb.SettingDate;
                    // Buy unless Name is 'labBailSalePrice'. Any unrecognized label name also
                    // gives buy.
                    string mps = "買";
                    if (Name.ToString() == "labBailBuyPrice")
                    {
                        mps = "買";
                    }
                    else if (Name.ToString() == "labBailSalePrice")
                    {
                        mps = "賣";
                    }
					// An empty GLComNameSwitch result means the product is unknown here, and no
					// row is added.
					string comno1 = FuturecomymChk.GLComNameSwitch(TmpStr);
					if (comno1 != "")
					{
						string minprc2 = "";
                        minprc2 = FuturecomymChk.Getminprc2(comno1);
						string mprice = "0";
					    string mprice2 = "";
                        if (Name == "labBailBuyPrice")
                        {
                            mprice = qb.OrderPrice.ToString();
                        }
                        else
                        {
                            mprice = qb.OrderPrice.ToString();
                        }
						// When Getminprc2 isn't '1', an apostrophe price is split into whole and
						// fraction, so '110'16' gives 110 and 16, which GLFutureMutiOrder joins
						// back into '110'16'. A price without an apostrophe is replaced by 0 and 0
						// and is stored as '0'0'.
						if (minprc2 != "1")
						{
							string TmpStr2 = "";
							if (Name == "labBailBuyPrice")
							{
								TmpStr2 = qb.OrderPrice.ToString();
							}
							else
							{
								TmpStr2 = qb.OrderPrice.ToString();
							}
							if (TmpStr2.IndexOf("'") != -1)
							{
								string TmpStr3 = TmpStr2.Replace("'", "$");
								string[] mutprice;
								mutprice = TmpStr3.Split(new char[] { '$' });
								mprice = mutprice[0];
								mprice2 = mutprice[1];
							}
							else
							{
								mprice = "0";
								mprice2 = "0";
							}
						}
                        // '3' marks an overseas row. The stored comno is mcomno, the raw commodity
                        // text.
                        GLFutureMutiOrder(mcomno, mcomym, mps, mprice, mprice2, Qty.ToString(), "3", "", "");
					}
					else
					{
						return;
					}
				}
                else if (ExhID == "TIM" && qb.fKey.bOption == 'N')
                {
                    // The domestic symbol is the ASCII commodity ID followed by the quote's Name.
                    string mcomno = System.Text.Encoding.ASCII.GetString(qb.fKey.CommodityID) + qb.Name;
                    string mcomym = qb.SettingDate;
                    string mps = "買";
                    if (Name.ToString() == "labBailBuyPrice")
                    {
                        mps = "買";
                    }
                    else if (Name.ToString() == "labBailSalePrice")
                    {
                        mps = "賣";
                    }
                    string mprice = "";
                    mprice = qb.OrderPrice.ToString();                    
                    GLFutureMutiOrder(mcomno, mcomym, mps, mprice, "", Qty.ToString(), "1", "", "");
                }
                else if (ExhID == "TIM" && qb.fKey.bOption != 'N')
                {
                    string mcomno = System.Text.Encoding.ASCII.GetString(qb.fKey.CommodityID) + qb.Name;
                    string mcomym = qb.SettingDate;
                    string mps = "買";
                    if (Name.ToString() == "labBailBuyPrice")
                    {
                        mps = "買";
                    }
                    else if (Name.ToString() == "labBailSalePrice")
                    {
                        mps = "賣";
                    }
                    string mprice = "";
                    mprice = qb.OrderPrice.ToString();
                    string StkPrice = qb.StrikePrice.ToString();
                    // Options pass '2', the bOption character as call or put, and the strike text.
                    GLFutureMutiOrder(mcomno, mcomym, mps, mprice, "", Qty.ToString(), "2", Convert.ToString((char)qb.fKey.bOption), StkPrice);
                }
                
				
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		#region 新增多筆送單資訊
		/// <summary>
		/// Appends one basket row and redraws. Every row is LMT, starts marked '＊', and gets an
		/// index key from the current time with zero-padded milliseconds: 9:05:07 and 7 ms give
		/// '09:05:07.007'. Two rows added in the same millisecond share a key, and every later
		/// Select by index then acts on both.
		/// </summary>
		private void GLFutureMutiOrder(string comno, string comym, string ps, string price, string price2,string qty,string Exh,string cp,string stkprice)
		{
			DataRow mdrTemp = GLmDtReports.NewRow();
			mdrTemp["comno"] = comno;
			mdrTemp["comym"] = comym;
			mdrTemp["ps"] = ps;
			mdrTemp["price"] = price;
			// A non-empty fraction is appended after an apostrophe, so '110' and '16' give
			// '110'16', the form the send code splits again.
			if (price2 != "")
			{
				mdrTemp["price"] = price + "'" + price2;
			}
			mdrTemp["tprice"] = "";
			mdrTemp["qty"] = qty;
			mdrTemp["typ"] = "LMT";
			mdrTemp["send"] = "送單";
			mdrTemp["del"] = "移除";
			string Ftemp = "";
			System.DateTime nowdate = System.DateTime.Now;
			Ftemp = nowdate.Millisecond.ToString();
			if(Ftemp.Length == 1)
			{
				Ftemp = "00" + Ftemp;
			}
			else if(Ftemp.Length == 2)
			{
				Ftemp = "0" + Ftemp;
			}

			mdrTemp["index"] = System.DateTime.Now.ToString("HH:mm:ss") + "." + Ftemp;
			// '3' (overseas) sets dt to 'N'. '1' (domestic futures) leaves dt empty. '2' (option)
			// sets dt to call or put plus '0' and tprice to strike plus '-新倉', giving 'C0' and
			// '17000-新倉'. Any other code leaves dt unset.
			if (Exh == "3")
			{
				mdrTemp["dt"] = "N";
			}
			else if (Exh == "1")
			{
				mdrTemp["dt"] = "";
			}
			else if (Exh == "2")
			{
				mdrTemp["dt"] = cp + "0";
				mdrTemp["tprice"] = stkprice + "-新倉";
			}
            // Only the AppSets.Company branch fills actno and cno from the login. Otherwise they
            // stay unset until an account combo value is written back.
            if (AppSets.Company == AppSets.Companys.Obbera)
            {
                string actno = ClientLogin.CurrentClientLogin.LoginName;
                string com = ClientLogin.CurrentClientLogin.xmlCOMPANY;
                mdrTemp["actno"] = actno;
                mdrTemp["cno"] = com;
            }
			mdrTemp["select"] = "＊";
			// BeginLoadData and EndLoadData suspend notifications, index maintenance and
			// constraints while the row is added.
			GLmDtReports.BeginLoadData();
			GLmDtReports.Rows.Add(mdrTemp);
			GLmDtReports.EndLoadData();
			SetDataToGrid();
		}
		#endregion

        #region 轉換委託回報用,傳回說明訊息
        /// <summary>
        /// Builds a reply text from an order type and a result code. The type picks a prefix
        /// (order, cancel or quantity change), the code picks a message, and an unknown code gives
        /// '失敗' plus the code. ('LMT', '9921') gives '委託失敗,價位錯誤'; an unrecognized type gives no
        /// prefix.
        /// </summary>
        private string getRtnMessage(string orderName, string errCode)
        {
            string strMessage = "";
            string strOrder = "";

            if (orderName == "1" || orderName == "2" || orderName == "3" || orderName == "4" || orderName == "LMT" ||orderName == "MKT" || orderName == "STP" || orderName == "SWL" || orderName == "STL")
            {
                strOrder = "委託";
            }
            else if (orderName == "CXL")
            {
                strOrder = "刪單";
            }
            else if (orderName == "UPD")
            {
                strOrder = "改量";
            }


            // Some codes share a message: s001 and 9999 both mean processing, 9960 and E260 both
            // mean margin shortfall, and 99XX and 99xx both mean the same link failure.
            switch (errCode)
            {
                //************以下為期貨，選擇權統一訊息
                case "0000":
                    strMessage = "委託成功";
                    break;

                case "s001":
                    strMessage = "處理中";
                    break;

                case "9999":
                    strMessage = "處理中";
                    break;

                case "9901":
                    strMessage = "失敗,(交易時間已結束)";
                    break;

                case "9902":
                    strMessage = "失敗,(尚未開始接受委託)";
                    break;

                case "9903":
                    strMessage = "撮合中, 稍待再查詢";
                    break;

                case "9904":
                    strMessage = "處理中,請稍後再委託";
                    break;

                case "9905":
                    strMessage = "失敗,無此委託書編號";
                    break;

                case "9906":
                    strMessage = "失敗,委託已完全成交";
                    break;

                case "9907":
                    strMessage = "失敗,原委託已取消";
                    break;

                case "9911":
                    strMessage = "失敗,FUNCTION-CODE錯誤";
                    break;

                case "9912":
                    strMessage = "失敗,期貨商代號錯誤";
                    break;

                case "9913":
                    strMessage = "失敗,分公司代號錯誤";
                    break;

                case "9914":
                    strMessage = "失敗,投資人帳號錯誤";
                    break;

                case "9915":
                    strMessage = "失敗,投資人身分碼錯誤";
                    break;

                case "9917":
                    strMessage = "失敗,委託書編號重覆";
                    break;

                case "9918":
                    strMessage = "失敗,委託書編號錯誤";
                    break;

                case "9920":
                    strMessage = "失敗,商品代號錯誤";
                    break;

                case "9921":
                    strMessage = "失敗,價位錯誤";
                    break;

                case "9922":
                    strMessage = "失敗,委託數量錯誤";
                    break;

                case "9924":
                    strMessage = "失敗,買賣錯誤";
                    break;

                case "9925":
                    strMessage = "失敗,委託種類錯誤";
                    break;

                case "9926":
                    strMessage = "失敗,委託種類與價位不符";
                    break;

                case "9930":
                    strMessage = "失敗,商品已過期";
                    break;

                case "9941":
                    strMessage = "失敗,交割年月錯誤";
                    break;

                case "9942":
                    strMessage = "失敗,履約價格錯誤";
                    break;

                case "9943":
                    strMessage = "失敗,結算會員代號錯誤";
                    break;

                case "9960":
                    strMessage = "失敗,保證金不足";
                    break;

                case "E260":
                    strMessage = "失敗,保證金不足";
                    break;

                case "E163":
                    strMessage = "失敗,交易時間已結束";
                    break;

                case "9961":
                    strMessage = "失敗,部位超過上限";
                    break;

                case "9962":
                    strMessage = "失敗,無此客戶";
                    break;

                case "9963":
                    strMessage = "失敗,暫停交易";
                    break;

                case "9964":
                    strMessage = "失敗,減量口數大於未成交口數";
                    break;

                case "9965":
                    strMessage = "失敗,交易日期錯誤";
                    break;

                case "9967":
                    strMessage = "失敗,平倉口數錯誤";
                    break;

                case "9970":
                    strMessage = "失敗,MiddleWare未連線9970";
                    break;

                case "9971":
                    strMessage = "失敗,委託逾時!";
                    break;

                case "9972":
                    strMessage = "失敗,MiddleWare未連線9972";
                    break;

                case "9973":
                    strMessage = "失敗,無此商品合約";
                    break;

                case "9974":
                    strMessage = "失敗,上游交易所連線中斷";
                    break;

                case "9975":
                    strMessage = "委託失效,強制撤單";
                    break;

                case "9978":
                    strMessage = "失敗,組合類型錯誤";
                    break;

                case "99XX":
                    strMessage = "失敗,MidGateway PVC斷線";
                    break;

                case "99xx":
                    strMessage = "失敗,MidGateway PVC斷線";
                    break;

                case "9989":
                    strMessage = "失敗,錯誤超過次數";
                    break;

                case "W080":
                    strMessage = "失敗,PVC斷線";
                    break;

                default:
                    strMessage = "失敗" + errCode;
                    break;
            }
            return strOrder + strMessage;
        }
        #endregion 

        #region 寫log file
        /// <summary>
        /// Appends one line 'HH:mm:ss.fff text' to log\logyyyyMMdd.txt under the current directory.
        /// OpenOrCreate plus a seek to the end keeps earlier lines. A missing log folder makes
        /// FileStream throw, and a message box is shown instead of a log line.
        /// </summary>
        private void WriteLogFile(string input)
        {
            try
            {

                FileStream fs = new FileStream(".\\log\\log" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                StreamWriter loger = new StreamWriter(fs);
                loger.BaseStream.Seek(0, SeekOrigin.End);
                string StrFtemp = "";
                // Milliseconds are zero-padded to three digits, so 45 becomes '045'.
                StrFtemp = System.DateTime.Now.Millisecond.ToString();
                if (StrFtemp.Length == 1) {
                    StrFtemp = "00" + StrFtemp;
                } else if(StrFtemp.Length == 2) {
                    StrFtemp = "0" + StrFtemp;
                }

                loger.WriteLine("{0} {1}", System.DateTime.Now.ToString("HH:mm:ss") + "." +StrFtemp, input);
                loger.Flush();
                loger.Close();

            }
            catch (Exception myEx)
            {
                MessageBox.Show(myEx.Message);
            }
        }
        #endregion

        #region ToolBarEvent
        /// <summary>
        /// Maps toolbar buttons by position: 0 runs the send-all handler and 1 the clear handler,
        /// each with its own prompts and checks.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            try
            {
                switch (toolBar1.Buttons.IndexOf(e.Button))
                {
                    case 0:
                        grid1.Rows[0].Focus();
                        this.button3_Click(sender, System.EventArgs.Empty);
                        break;
                    case 1:
                        this.button4_Click(sender, System.EventArgs.Empty);
                        break;
                }
            }
            catch (Exception myerr)
            {
                MessageBox.Show(myerr.Message);
            }
        }
        #endregion

        /// <summary>
        /// 移除Timer计数及资料
        /// </summary>
        private void OrderTimer_Tick(object sender, EventArgs e)
        {
            // Runs every 500 ms after a send. With an empty OrderStatus it does nothing and keeps
            // running. Otherwise it shows one notice, clears the status and stops.
            if (OrderStatus != "")
            {
                EventMessageBox myEventMessageBox = new EventMessageBox();
                myEventMessageBox.Notify("委託失敗", OrderStatus.ToString(), 0);
                OrderStatus = "";
                OrderTimer.Stop();
            }
        }

        /// <summary>
        /// Hidden button that switches the control to zh-TW strings.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            ChangeLanguage("English(zh-TW)");
        }

        /// <summary>
        /// Hidden button that switches the control to en-US strings.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            ChangeLanguage("English(en-US)");
        }

        /// <summary>
        /// 當使用者做語系轉換時，透過使用者設定的語系，載入相關語系檔並更新本控制項的文字
        /// </summary>
        /// <param name="location"></param>
        public void ChangeLanguage(string location)
        {
            // Takes the text inside the parentheses. In 'English(en-US)' the '(' is at 7, so the
            // start is 8 and the length is 14 - 8 - 1 = 5, giving 'en-US'. A string without '('
            // keeps everything except its last character.
            int index = location.IndexOf("(") + 1;
            location = location.Substring(index, location.Length - index - 1);

            //透過語系轉換方式，載入相關語系檔案
            LocalString.ReadRobotString(@"Language\" + location + ".resources");
            // Stored lowercased, so 'en-US' becomes 'en-us'.
            AppSets.LanguageCulture = location.ToLower();

            checkBox1.Text = LocalString.GetString("ConfirmWindow");
            checkBox2.Text = LocalString.GetString("DelAfterSend");
            tabPage3.Text = LocalString.GetString("MultipleOrderEntry");
            toolBarButton1.Text = LocalString.GetString("MOtoolBarButton1");
            toolBarButton2.Text = LocalString.GetString("MOtoolBarButton2");

            // Rebuilding through InitializeControl relabels the grid headers from the new strings
            // and, in the AppSets.Company branch, reruns the CA check.
            InitializeControl();
        }

        /// <summary>
        /// Keeps the login's MandateCheck equal to the box, so a later InitializeControl restores
        /// the same choice.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
            {
                ClientLogin.CurrentClientLogin.MandateCheck = true;
            }
            else
            {
                ClientLogin.CurrentClientLogin.MandateCheck = false;
            }
        }



        /// <summary>
        /// Grid behavior attached to each account combo. Every callback is empty except
        /// OnValueChanged, which passes the cell position to ComboBox_Select on the owning control.
        /// </summary>
        public class DebugBehavior : SourceGrid2.BehaviorModels.IBehaviorModel
        {
            /// <summary>
            /// The owning control, whose ComboBox_Select receives each change.
            /// </summary>
            private MutiOrderGrid m_Debug;

            public DebugBehavior(MutiOrderGrid p_Debug)
            {
                m_Debug = p_Debug;
            }

            /// <summary>
            /// Returns true, so cells carrying this behavior can take focus.
            /// </summary>
            public bool CanReceiveFocus
            {
                get { return true; }
            }

            public void OnClick(PositionEventArgs e)
            {
            }

            public void OnMouseDown(PositionMouseEventArgs e)
            {
            }

            public void OnMouseUp(PositionMouseEventArgs e)
            {
            }

            public void OnKeyDown(PositionKeyEventArgs e)
            {
            }

            public void OnKeyUp(PositionKeyEventArgs e)
            {
            }

            public void OnMouseEnter(PositionEventArgs e)
            {
            }

            public void OnMouseMove(PositionMouseEventArgs e)
            {
            }

            public void OnContextMenuPopUp(PositionContextMenuEventArgs e)
            {
            }

            /// <summary>
            /// Position.ToString gives the 'row;col' text that ComboBox_Select splits on ';'.
            /// </summary>
            public void OnValueChanged(SourceGrid2.PositionEventArgs e)
            {
                m_Debug.ComboBox_Select(e.Position.ToString());
            }

            public void OnMouseLeave(PositionEventArgs e)
            {
            }

            public void OnDoubleClick(PositionEventArgs e)
            {
            }

            public void OnKeyPress(PositionKeyPressEventArgs e)
            {
            }

            public void OnFocusEntering(PositionCancelEventArgs e)
            {
            }

            public void OnFocusEntered(PositionEventArgs e)
            {
            }

            public void OnFocusLeaving(PositionCancelEventArgs e)
            {
            }

            public void OnFocusLeft(PositionEventArgs e)
            {
            }

            public void OnEditStarting(PositionCancelEventArgs e)
            {
            }

            public void OnEditEnded(PositionCancelEventArgs e)
            {
            }
        }


        /// <summary>
        ///  提供下單後的即時回報用
        /// </summary>
        public class DataGridColorColumn : System.Windows.Forms.DataGridTextBoxColumn
        {
            /// <summary>
            /// Brushes for odd and even rows. The constructor sets all of them to white on black,
            /// so rows look alike until a caller assigns other brushes.
            /// </summary>
            private System.Drawing.Brush mBrushOddRowFore;
            private System.Drawing.Brush mBrushOddRowBack;
            private System.Drawing.Brush mBrushEvenRowFore;
            private System.Drawing.Brush mBrushEvenRowBack;

            /// <summary>
            /// The edit TextBox is also white on black, and NullText '' shows nothing for null
            /// cells.
            /// </summary>
            public DataGridColorColumn()
                : base()
            {
                TextBox.BackColor = System.Drawing.Color.Black;
                TextBox.ForeColor = System.Drawing.Color.White;

                mBrushEvenRowFore = System.Drawing.Brushes.White;
                mBrushEvenRowBack = System.Drawing.Brushes.Black;

                mBrushOddRowFore = System.Drawing.Brushes.White;
                mBrushOddRowBack = System.Drawing.Brushes.Black;

                this.NullText = "";

            }

            /// <summary>
            /// BackColor and ForColor change only the edit TextBox. Painted cells use the row
            /// brushes.
            /// </summary>
            public System.Drawing.Color BackColor
            {
                get { return TextBox.BackColor; }

                set { TextBox.BackColor = value; }
            }

            public System.Drawing.Color ForColor
            {
                get { return TextBox.ForeColor; }

                set { TextBox.ForeColor = value; }
            }

            public System.Drawing.Brush BrushOddRowFore
            {
                get { return mBrushOddRowFore; }

                set { mBrushOddRowFore = value; }
            }

            public System.Drawing.Brush BrushOddRowBack
            {
                get { return mBrushOddRowBack; }

                set { mBrushOddRowBack = value; }
            }

            public System.Drawing.Brush BrushEvenRowFore
            {
                get { return mBrushEvenRowFore; }

                set { mBrushEvenRowFore = value; }
            }

            public System.Drawing.Brush BrushEvenRowBack
            {
                get { return mBrushEvenRowBack; }

                set { mBrushEvenRowBack = value; }
            }

            /// <summary>
            /// Chooses brushes before the base paint and ignores the ones passed in. Null or DBNull
            /// values get white on black. Otherwise rowNum % 2 picks the even brushes for rows 0,
            /// 2, 4 and the odd brushes for the rest.
            /// </summary>
            protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Brush backBrush, System.Drawing.Brush foreBrush, bool alignToRight)
            {
                object o = GetColumnValueAtRow(source, rowNum);
                if (o == null || Convert.IsDBNull(o))
                {
                    //  Use the default colors for null values
                    backBrush = System.Drawing.Brushes.Black;
                    foreBrush = System.Drawing.Brushes.White;
                }
                else
                {
                    //  This is the little trick that determines even or odd rows.
                    if (rowNum % 2 == 0)
                    {
                        //  Use the Even Row colors passed in to the control
                        backBrush = mBrushEvenRowBack;
                        foreBrush = mBrushEvenRowFore;
                    }
                    else
                    {
                        //  Use the Odd Row colors passed in to the control
                        backBrush = mBrushOddRowBack;
                        foreBrush = mBrushOddRowFore;
                    }
                }

                base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
               
            }
        }

	}
}
