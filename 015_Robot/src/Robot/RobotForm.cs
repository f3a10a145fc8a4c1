/*
 * Starts the desktop trading client and builds its main window, a Windows Forms form whose fields
 * hold the quote tables, order and report tables, menus, sounds and worker threads. Main logs host
 * details, then constructs the form. The constructor resolves the executable directory, prepares
 * the folders and update files, sets up networking and the form's resources, and starts three
 * worker threads that it records in list_thread. After construction, Main either restarts the
 * program or shows the login loop, runs the form, and finally ends the process.
 * InitializeEnvironment connects two report processors to one shared pair of report tables, and
 * ReportMsgProcess_BeginEvent passes their redraw signal on to each open report or order window.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using TechLine;
using Jalnotec.Messages;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Stocks;
using Jalnotec.Order;
using Rensaren.Browser;
using Rensaren.Common;
using UserDefine;
using NDde.Server;
using Microsoft.DirectX.DirectSound;
using System.Threading;


namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
		#region 宣告區
		/// <summary>
		/// Title text kept with the form's other settings; it is not read anywhere in this part of
		/// the class.
		/// </summary>
		string AppicationTitile = "GALDELOR2.0";
		private System.Windows.Forms.Label lbClock;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set from the result of ProcessAuth in Main; Application.Run is reached only when it is
		/// true.
		/// </summary>
		private bool isLogin = false;

		/// <summary>
		/// 6.28專用特殊自選股名單
		/// </summary>
		private ArrayList vipList = new ArrayList();

        public XmlDataDocument FutureOrderXML;
        public XmlDataDocument FutureGLOrderXML;
        public XmlDataDocument FutureGLOptXML;
        public XmlDataDocument OptionOrderXML;
        private DataTable dtMutiOrder;
        private DataTable dtGLMutiOrder;

		/// <summary>
		/// 回報訊息處理物件
		/// </summary>
		private MsgProcess ReportMsgProcess;
		private MsgProcess_All ReportMsgProcess_All;

		/// <summary>
		/// Created with an initial capacity of 500 entries; a Hashtable grows beyond that on its
		/// own, so the number only sizes the first allocation.
		/// </summary>
		private Hashtable keepQuotationBoard = new Hashtable(500);


		/// <summary>
		/// 儲存回報所有需要的訊息
		/// </summary>
		private ArrayList ReportMessageList = new ArrayList();
		private ArrayList reportClientList = new ArrayList();

		/// <summary>
		/// 下單回報訊息列表
		/// </summary>
		private DataTable dtReports;
		/// <summary>
		/// Passed by reference, together with dtReports, to both report processors in
		/// InitializeEnvironment, so both processors work on the same pair of tables.
		/// </summary>
		private DataTable dtReportsOld;
		/// <summary>
		/// 特殊單回報統計表
		/// </summary>
		private Hashtable htStatistic_Report;

		/// <summary>
		/// 終價單處理物件
		/// </summary>
        private DALREBEX.GALDELOR.GlobalVInfo.SpecOrderProcess specOrderProcess;
        private DALREBEX.FUNCTION.SpecOrderMonitor specOrderMoniter;
		/// <summary>
		/// 警示訊息
		/// </summary>
		private DataTable dtAlarms;



		/// <summary>
		/// 主畫面狀態列
		/// </summary>
		private System.Windows.Forms.StatusBar sBar;
        private MenuItem mItemFile;
        private MenuItem mItemView;
        private MenuItem mItemSetup;
        private MenuItem mItemAbout;
        private MainMenu mMenu;

		/// <summary>
		/// 儲存需要齊全的股票資料
		/// </summary>
		private ArrayList alistStock = new ArrayList();

		private ArrayList alistOptions = new ArrayList();

		/// <summary>
		/// 儲存飆電單資料
		/// </summary>
		private ArrayList alistflashorder = new ArrayList();

        private ArrayList alistProcessOption = new ArrayList();

		/// <summary>
		/// 儲存提示對話框的資料
		/// </summary>
		private ArrayList alistPopMessages = new ArrayList();

		/// <summary>
		/// 個人資料
		/// </summary>
		private UserInformation UserInfo = new UserInformation();

		/// <summary>
		/// 紀錄Layout的資料列表
		/// </summary>
		private ArrayList alistSetupLayout = new ArrayList();
		#region 上方工具列Button及其參數

		private MenuItem mItemSetupUserDefine;
		private System.Timers.Timer timerAlarm;
		private MenuItem mItemViewDisplayStyle;
		private MenuItem mItemViewDisplayStyleBlueWhite;
		private MenuItem mItemViewDisplayStyleBlackWhite;
		private System.Timers.Timer timerReport;
		private MenuItem mItemSaveLayout;
		private MenuItem mItemAlarm;

		/// <summary>
		/// 個股資料Table
		/// </summary>
		private DataTable dtStock;

		/// <summary>
		/// 指數股價Table
		/// </summary>
		private DataTable dtStockIndex;

		/// <summary>
		/// 台灣期貨Table
		/// </summary>
		public DataTable dtTaiwanFuture;

		/// <summary>
		/// 世界期貨Table
		/// </summary>
		private DataTable dtWorldFuture;

		private string mWebNewsURL;

		private Button searchButton = new Button();
		private TextBox searchTrade = new TextBox();
		public System.Windows.Forms.Panel panelCenter;
		private MenuItem mItemViewLayoutSetupUserDefine;
		private MenuItem mItemViewLayoutSetup1;
        private MenuItem mItemViewLayoutSetup2;
		private Panel panelToolBar;

		AssemblyName assemblyname = new AssemblyName();

		#endregion

		private MenuItem menuItemExit;

        private MenuItem mItemBulletinAnalyze;
        private MenuItem mItemBulletin;
        private MenuItem mItemSystemBulletin;
        private MenuItem mItemSystemBulletin1;
        private MenuItem mItemSystemBulletin2;
        private MenuItem mItemSystemBulletin3;
        private MenuItem mItemSystemBulletin4;
        private MenuItem mItemAnalyze;
        private MenuItem mItemNews;
        private MenuItem mItemSingleStock;
        private MenuItem mItemReview;
        private MenuItem mItemStockInformation;
        private MenuItem mItemDividend;
        private MenuItem mItemManagementShare;
        private MenuItem mItemIncomeStatement;
        private MenuItem mItemOutOfBusiness;
        private MenuItem mItemFinancialAffairs;
        private MenuItem mItemSurplus;
        private MenuItem mItemResults;
        private MenuItem mItemInvest;
        private MenuItem mItemForeignCapital;
        private MenuItem mItemLegal;
        private MenuItem mItemHotStock;
        private MenuItem mItemRank30;
        private MenuItem mItemRank;
        private MenuItem mItemMargin;
        private MenuItem mItemDocumentOfTitle;
        private MenuItem mItemBulletin1;
        private MenuItem mItemBulletin2;
        private MenuItem mItemBulletin3;
        private MenuItem mItemBulletin4;
        private MenuItem mItemBulletin5;
        private MenuItem mItemBulletin6;
        private MenuItem mItemAnalyze1;
        private MenuItem mItemAnalyze2;
        private MenuItem mItemAnalyze3;
        private MenuItem mItemAnalyze4;
        private MenuItem mItemAnalyze5;
        private MenuItem mItemAnalyze6;
        private MenuItem mItemAnalyze7;
        private MenuItem mItemAnalyze8;
        private MenuItem mItemAnalyze9;
        private MenuItem mItemAnalyze10;
        private MenuItem mItemAnalyze11;
        private MenuItem mItemAnalyze12;

        private MenuItem menuItemFuture;
        private MenuItem menuItemOptionQuotation;
        private ManageForms manageForms;
        private MenuItem menuItemOptionAnalyze;
        private MenuItem menuItemOptionQuotationByPrice;
        private MenuItem menuItemOptionOpens;
        private MenuItem mItemLoadLayout;
        private MenuItem mItemCloseAllForm;
        private MenuItem menuItem1;
        private MenuItem mItemSoftWareVersion;
        private MenuItem mItemPloy;
        private MenuItem mItemPloyEastWest;
        private MenuItem mItemImmediatelyInformation;
        private MenuItem mItemAlarmForm;
        private NotifyIcon notifyIconRobot;
        private Icon AlarmNotifyIcon;
        /// <summary>
        /// 警示訊息處理Timer
        /// </summary>
        private System.Timers.Timer timerMessageShow;
        private MenuItem mItemManageAccount;
        private MenuItem mItemQueryTrade;
        private MenuItem mItemQuotationBoard;
        private MenuItem mItemAnalyzeGraph;
        private MenuItem mItemLightWave;
        private MenuItem mItemManagePosition;
        private MenuItem mItemTradeParamater;
        private MenuItem mItemOptionAnalyze;

        /// <summary>
        /// Kline Data Client
        /// </summary>
        InformationTableClient netClient;
		
        private DataSet dsUserChooseGood = new DataSet("UserchooseList");


        IndexCode indexCode;


        /// <summary>
        /// 大小為1024的Layout Size
        /// </summary>
        Size mLayoutLargeSize = new Size(1024, 747);
        /// <summary>
        /// Paired with mLayoutLargeSize above: 1024 x 747 for the large layout and 350 x 500 for
        /// the small one.
        /// </summary>
        Size mLayoutSmallSize = new Size(350, 500);
        private MenuItem menuItem2;

        private string OrderSendURL;

        /// <summary>
        /// 盤中紅黑開關警示相關處理資訊
        /// </summary>
        ArrayList alistAlarm = new ArrayList();

        private MenuItem menuItemRenewColor;
        private MenuItem menuItemSetupProxy;
        private MenuItem menuItemManageFormInterface;
        private MenuItem menuItemLanguage;

        private MenuItem mItemExitSaveLayout;


        private MenuItem mItemCAManage;
        private MenuItem mItemOrder;
        private MenuItem mItemOrderBar;
        private MenuItem mItemReportGrid;
        private MenuItem mItemMultiOrderBar;
        private MenuItem menuItemLine;
        private MenuItem mItemGroupOrder;
        private MenuItem mItemGroupManage;

        private MenuItem mItemViewDisplayStyleRed;
        private MenuItem mItemViewDisplayStylePurple;
        private MenuItem mItemViewDisplayStyleGreen;
        private MenuItem mItemViewDisplayStyleBlack;
        private MenuItem mItemDDE;

        /// <summary>
        /// Icons for the state bar, presumably filled by InitializeStateBar; nothing in this part
        /// of the class assigns them.
        /// </summary>
        Icon[] StateBarIcons;

        private MenuItem mItemApInformat;
        private MenuItem m_Item_Internal;
        private MenuItem m_Item_Oversea;
        private MenuItem mItemTableOI;

        private RobotDdeServer ddeServer;
        private MenuItem mItem_UserChoose;
        private MenuItem mItemUserchooseRestore;

        private MenuItem mItem_InOutMoney;
        private MenuItem mItemMoney_Intra;
        private MenuItem mItemMoney_National;
        private MenuItem mItemViewDisplayStylePink;

        /// <summary>
        /// The DirectSound fields form three sets of Device, BufferDescription and SecondaryBuffer:
        /// one for executions, one for new orders and one for sent orders. Each set must keep its
        /// device alive for as long as its buffer plays.
        /// </summary>
        private PlayAlarmMusic AlarmMusic;
        private Device sound_execution_direct_dev;
        private Device sound_newOrder_direct_dev;
        private Device sound_sendOrder_direct_dev;
        private BufferDescription sound_execution_direct_buffer_desc;
        private BufferDescription sound_newOrder_direct_buffer_desc;
        private BufferDescription sound_sendOrder_direct_buffer_desc;
        private SecondaryBuffer sound_execution_direct_buffer;
        private SecondaryBuffer sound_newOrder_direct_buffer;
        private SecondaryBuffer sound_sendOrder_direct_buffer;

        public bool Reloginflag = false;
        private MenuItem menuItem_ReLogin;

        private QuotationBoard qb_firstchoosestock;
        /// <summary>
        /// 用於發出訊號的Event，事後再處理。然後等待就自行離開。
        /// </summary>
        public event ReloginHandler ReloginEvent;
        /// <summary>
        /// 用於定義一個delegate，event在處理的時後在互相調用。    
        /// </summary>
        public delegate void ReloginHandler();

        /// <summary>
        /// Worker threads started in the constructor are also added to list_thread, so they can be
        /// found again by name (tReNew, tDownloadOrderXMLFiles, tNTPClient).
        /// </summary>
        private bool startedflag = false;
        private Process process_robot;
        private ComponentManager componentmanger;
        private bool DownloadOrderXMLFilesFlag = false;
        private System.Threading.Thread thread_OrderXml;
        private System.Threading.Thread threadCreateBoard;

        private System.Collections.Queue queueAlarmMessage = new System.Collections.Queue();

        private MenuItem menuItem_FlashOrder;

        private delegateOpenBoard delegateboard;

        private SendOrderAPI sendorderapi;
        private MenuItem menuItem_SendMail;
        private MenuItem menuItem3;
        private MenuItem menuItem_FlashOrder2;
        private MenuItem menuItem_Asia;
        public PictureBox picboxDrag;
        private MenuItem menuItem4;

        private MenuItem menuItem5;


        private System.Timers.Timer timer_main;

        private MenuItem menuItem6;

        private WebProxy proxy;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        /// <summary>
        /// Static, so the icon is loaded from an embedded resource in the assembly that holds
        /// CommonMain when the type is first used; if the resource is missing, every use of
        /// RobotForm fails with a TypeInitializationException.
        /// </summary>
        public static Icon ZenrilinIcon = new Icon(typeof(Rensaren.Common.CommonMain), "App.ico.zenrilin.ico");
        private bool isTableOIReady;
        private MenuItem menuItem10;
        private MenuItem menuItem11;
        private MenuItem menuItem12;
        private MenuItem menuItem13;
        private bool isRobotFormLoad;
        private MenuItem menuItem15;
        private MenuItem menuItem14;
        private MenuItem menuItem16;
        private MenuItem menuItem17;
        private MenuItem menuItem18;
        private MenuItem menuItem_ReCover;
        private MenuItem mItemRuterNews;
        private FenrenoSwitch fenrenoSwitch;
        /// <summary>
        /// Becomes true only after both report processors are created and their events attached in
        /// InitializeEnvironment; if that method throws, it stays false.
        /// </summary>
        private bool isReportGridReady = false;
        private Thread tStartAlarm;
        private bool isReLoad;
        private bool isLogout;
        private int strikeID_counter;
        private int trustID_counter;
        private int rec_trustID_counter;
        private int rec_strikeID_counter;

        private int SendReportMessage_cnt = 0;


        private QuotationBoardlist test;

        private System.Data.DataTable multiAccount_dMultiAccount;
        /// <summary>
        /// Relative file names, so they resolve against the process's current directory, not
        /// AppSets.ExecuteDirectory.
        /// </summary>
        string multiAccount_filename = "Data\\MultiAccount.xml";
        string multiAccount_filename_EnCrypt = "Data\\MultiAccount.bin";
        string multiAccount_tableName = "";

        long GCtimer = 0;

        long CapitalAccountTimer = 0;

        private ArrayList list_thread = new ArrayList();
        private bool isTrace = true;
        private string trustID_ok_key_string = "";
        private string strikeID_ok_key_string = "";

        #endregion

        /// <summary>
        /// Startup sequence: log host details, construct the form, then restart or log in and run,
        /// and finally shut down. After the message loop ends, Close, Application.Exit and finally
        /// killing the current process are each tried in turn. The kill matters because the threads
        /// created in the constructor are foreground threads by default and could otherwise keep
        /// the process alive.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            Jalnotec.Common.EventLogs.WriteLine("");
            Control.CheckForIllegalCrossThreadCalls = false;

            // Any exception while gathering or writing the host details is swallowed, so a failing
            // environment query never stops startup.
            try
            {
                Jalnotec.Common.EventLogs.WriteLine("現在時間 : \t" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                Jalnotec.Common.EventLogs.WriteLine("本機資訊 :\t\tPlatform = " + Environment.OSVersion.Platform + "\t" + Environment.OSVersion.ServicePack);
                Jalnotec.Common.EventLogs.WriteLine("本機資訊 :\t\tOS Name  = " + DALREBEX.Win32.OSInfo.GetOSName() + " " + DALREBEX.Win32.OSInfo.GetOSProductType());
                Jalnotec.Common.EventLogs.WriteLine("本機資訊 :\t\tCPU = " + DALREBEX.ETCLibrary.WMI.GetCPU_AddressWidth());
                Jalnotec.Common.EventLogs.WriteLine("本機資訊 :\t\tBIT = " + (IntPtr.Size == 8 ? "64Bit" : "32bit"));
                Jalnotec.Common.EventLogs.WriteLine("本機資訊 :\t\tNetFrameWork Version = " + Environment.Version);
                Jalnotec.Common.EventLogs.WriteLine("執行本機 : \t" + Application.ProductName + " Version = " + Application.ProductVersion);
                Jalnotec.Common.EventLogs.WriteLine("本機文化 : \t" + Application.CurrentCulture.DisplayName);
                Jalnotec.Common.EventLogs.WriteLine("本機時區 : \t" + TimeZone.CurrentTimeZone.StandardName + "\t" + TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
            }
            catch (Exception)
            {
            }

            RobotForm robotForm = new RobotForm();
            // The constructor has already run fully or returned early; when isReLoad is set, a new
            // instance is launched and this one exits before any login dialog appears.
            if (robotForm.isReLoad)
            {
                Jalnotec.Common.EventLogs.WriteLine("GALDELOR 結束 -- 重啟!!");
                StartProgram();
                Application.Exit();
                return;
            }

            // Login runs only after construction, so a proxy set during network initialization is
            // already available to pass to the login dialog.
            robotForm.isLogin = robotForm.ProcessAuth();
            try
            {
                if (robotForm.isLogin)
                {
                    // Multi-login processing comes before Application.Run, so it finishes before
                    // the main window's message loop starts.
                    robotForm.processMultiLogin();
                    Application.Run(robotForm);
                }
            }
            catch (Win32Exception e)
            {
                Jalnotec.Common.EventLogs.WriteLine("Main() Application.Run() Win32Exception : " + e.ToString());
                Jalnotec.Common.EventLogs.WriteLine(e.ErrorCode.ToString());
                Jalnotec.Common.EventLogs.WriteLine(e.NativeErrorCode.ToString());
                Jalnotec.Common.EventLogs.WriteLine(e.StackTrace);
                Jalnotec.Common.EventLogs.WriteLine(e.Source);
                Jalnotec.Common.EventLogs.WriteLine(e.GetBaseException().ToString());
            }
            catch (Exception e)
            {
                Jalnotec.Common.EventLogs.WriteLine("Main() Application.Run() Exception : " + e.ToString());
            }

            try
            {
                // Reached whether login failed, the user cancelled, or Run ended normally or by
                // exception; the empty catch covers a form that is already disposed.
                if (robotForm != null)
                    robotForm.Close();
            }
            catch (Exception)
            {
            }

            Application.Exit();

            try
            {
                Process.GetCurrentProcess().Kill();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 顯示登入畫面，直到登入成功或取消
        /// </summary>
        private bool ProcessAuth()
        {
            // Shows the same login dialog again until it gives a definite answer. If the dialog
            // closes with OK but Identifyflag is false, the loop shows it again. Any other result,
            // such as Cancel, ends the loop with false. The method returns true only for OK
            // together with a true Identifyflag.
            bool isSuccess = false;
            loginForm loginform = new loginForm();
            // The proxy is copied to the login form only when one exists, so the login form keeps
            // its own default otherwise.
            if (proxy != null)
                loginform.proxy = proxy;
            loginform.IdentifySuccessEvent += new loginForm.IdentifyIDHandler(loginform_IdentifySuccessEvent);
            loginform.IdentifyFailEvent += new loginForm.IdentifyIDHandler(loginform_IdentifyFailEvent);

            while (true)
            {
                DialogResult result = loginform.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    if (!loginform.Identifyflag)
                        continue;
                    isSuccess = true;
                }
                break;
            }
            return isSuccess;
        }

        private static void CloseProgram()
        {
            Application.Exit();
        }

        /// <summary>
        /// The order of steps matters. initialAssembly must set AppSets.ExecuteDirectory first,
        /// because CheckUpdateDirectory builds its folder paths from it. The whole body is wrapped
        /// in one handler, so an exception logs and leaves the form only partly initialized rather
        /// than failing construction.
        /// </summary>
        public RobotForm()
        {
            try
            {
                #region InitializeComponent();

                InitializeComponent();
                assemblyname.Name = "Robot";
                initialAssembly();
                #endregion

                #region 行程資訊
                process_robot = Process.GetCurrentProcess();
                #endregion

                #region 檢查目錄格式是否正確
                CheckUpdateDirectory();
                #endregion

                InitAppSets();
                InitializeMainFormResources();
                InitializeLocalString();
                InitialDtAlarms();

                #region 初始化網路連線設定
                Jalnotec.Common.EventLogs.WriteLine("初始化網路連線設定(開始)");
                // When network initialization returns false, the constructor stops here. No form
                // resources, colours or worker threads are set up for this instance.
                if (this.InitialNetWork() == false) { Jalnotec.Common.EventLogs.WriteLine("初始化網路連線設定(結束) -- proxy 重設需重新啟動"); return; }
                Jalnotec.Common.EventLogs.WriteLine("初始化網路連線設定(結束)");

                #endregion

                #region 初始化Robot表單資源
                Jalnotec.Common.EventLogs.WriteLine("初始化 Robot 表單資源(開始)");
                this.InitializeFormResource();
                Jalnotec.Common.EventLogs.WriteLine("初始化 Robot 表單資源(結束)");
                #endregion

                #region 設定畫面背景顏色
                SetupKlineColor();
                #endregion


                // Each worker is a plain foreground thread that is named and recorded in
                // list_thread before it starts.
                System.Threading.Thread tReNew = new System.Threading.Thread(new System.Threading.ThreadStart(ReNewChooseGoods));
                tReNew.Name = "tReNew";
                this.list_thread.Add(tReNew);
                tReNew.Start();


                System.Threading.Thread tDownloadOrderXMLFiles = new System.Threading.Thread(new System.Threading.ThreadStart(DownloadOrderXMLFiles));
                tDownloadOrderXMLFiles.Name = "tDownloadOrderXMLFiles";
                this.list_thread.Add(tDownloadOrderXMLFiles);
                tDownloadOrderXMLFiles.Start();

                // The same new login object becomes both the current and the real client login, so
                // the two references point to one instance until other code changes either one.
                ClientLogin.CurrentClientLogin = new ClientLogin();
                ClientLogin.RealClientLogin = ClientLogin.CurrentClientLogin;

                TechLine.TechLineControl.DebugMode = AppSets.DebugMode;

                System.Threading.Thread tNTPClient = new System.Threading.Thread(new System.Threading.ThreadStart(runNTPClient));
                tNTPClient.Name = "tNTPClient";
                this.list_thread.Add(tNTPClient);
                tNTPClient.Start();


                Jalnotec.Common.EventLogs.WriteLine("Screen.AllScreens : " + Screen.AllScreens.Length);

                Jalnotec.Common.EventLogs.WriteLine("Initialize...");
            }
            catch (Exception e) { Jalnotec.Common.EventLogs.WriteLine("RobotForm() Exception : " + e.ToString()); }
        }

        /// <summary>
        /// GetDirectoryName returns null for a root path and may return empty, so either case falls
        /// back to the current working directory. The log directory then follows the chosen
        /// directory.
        /// </summary>
        private void initialAssembly()
        {

            AppSets.ExecuteDirectory = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            if (AppSets.ExecuteDirectory == null || AppSets.ExecuteDirectory == "") AppSets.ExecuteDirectory = Environment.CurrentDirectory;
            EventLogs.LogDirectory = AppSets.ExecuteDirectory;

        }

		/// <summary>
		/// Reads the order URL from the application's config, where
		/// ConfigurationSettings.AppSettings yields null for a missing key, then builds the order
		/// data tables. Any exception from either step is logged by the handler rather than thrown.
		/// </summary>
		private void InitialOrderBoxEnvironment()
		{
 			try
			{
                Jalnotec.Common.EventLogs.WriteLine("取得下單資訊(開始)");

                //下單URL
                OrderSendURL = System.Configuration.ConfigurationSettings.AppSettings["OrderSendURL"];

                InitialOrderDataTables();

                Jalnotec.Common.EventLogs.WriteLine("取得下單資訊(結束)");
			}catch(Exception e)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("取得下單資訊：" + e.Message);
				// If the setting was not read before the exception, a fixed address is used so
				// that OrderSendURL is never left null.
				if (OrderSendURL == null)
					OrderSendURL = "https://etrade.broker.example";
			}
		}

        /// <summary>
        /// 初始化表單相關變數
        /// </summary>
		private void InitializeFormResource()
		{
			// Parameters are initialized before the state bar, toolbar, user settings and custom
			// layouts; the custom layouts are added last, after the toolbar and settings exist.
			this.InitializeParameter();

			// 初始化狀態Bar
			this.InitializeStateBar();

			// 初始化工具列
			this.InitalToolBar();

            // 初始化使用者設定相關參數
			this.InitializeBasicSettings();

            // 初始化客製化報價畫面
			this.AddCustomsLayout();
		
		}

        /// <summary>
        /// 刪除檔案
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool DeleteFile(string file)
        {
            // Returns true when the file is absent or was deleted, and false only when the
            // existence check or the delete throws. A relative path resolves against the process's
            // current directory.
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception e)
            {
                EventLogs.WriteLine(" DeleteFile(" + file + ") Exception : " + e.ToString());
                return false;
            }
            return true;
        }
        #region
        /// <summary>
        /// Check File and Directory Exist
        /// </summary>
        private void CheckUpdateDirectory()
		{
			// Everything runs inside one try, so the first exception skips all later steps, such
			// as the remaining directory creation and file updates, and is only logged.
			try
			{
                #region 檢查是否應該要更新XML檔
                if (File.Exists("DeleteXml.bat"))
                {
                    // Process.Start does not wait for the batch file to finish. The one-second
                    // sleep gives it time to start before its own script file is deleted.
                    Process.Start("DeleteXml.bat");
                    System.Threading.Thread.Sleep(1000);
                    DeleteFile("DeleteXml.bat");
                }
                #endregion
           
                #region 多餘檔刪除區域
                // These relative names are removed from the current directory; a missing file is
                // not an error, because DeleteFile checks for it first.
                DeleteFile(@"proxy.xml.dalrebex");
                DeleteFile(@"ieframe.dll");
                #endregion


				#region 檢查目錄架構 + 複製必要檔案到目標目錄區域
				// Sound, Temp and App are created under the executable directory before the
				// UpdateFile calls, because several targets below (Sound\w1.mid and the App\
				// files) lie inside them.
				DirectoryInfo diSound = new DirectoryInfo(AppSets.ExecuteDirectory + @"\Sound\");
				if(diSound.Exists == false)
				{
					diSound.Create();
				}

				

				DirectoryInfo diTemp = new DirectoryInfo(AppSets.ExecuteDirectory + @"\Temp\");
				if(diTemp.Exists==false)
				{
					diTemp.Create();
				}


				DirectoryInfo diApp = new DirectoryInfo(AppSets.ExecuteDirectory + @"\App\");
				if(diApp.Exists==false)
				{
					diApp.Create();
				}


                // Each call pairs a source under Update or Temp with a destination. The last six
                // destinations go up one level into a sibling OMSProcess folder rather than into
                // the executable directory.
                UpdateFile("Update\\Leader.exe", "Leader.exe");
                UpdateFile("Update\\Leader.XmlSerializers.dll", "Leader.XmlSerializers.dll");
                UpdateFile("Update\\Leader.exe.config", "Leader.exe.config");
                UpdateFile("Update\\w1.mi_", "Sound\\w1.mid");
                UpdateFile("Temp\\ErrorReport.exe", "App\\ErrorReport.exe");
                UpdateFile("Temp\\ErrorReport.exe.config", "App\\ErrorReport.exe.config");
                UpdateFile("Temp\\C1.C1Zip.2.dll", "App\\C1.C1Zip.2.dll");
                UpdateFile("Temp\\Robot.exe.config", "Robot.exe.config");
                UpdateFile("Temp\\OMSProcess.exe", "..\\OMSProcess\\OMSProcess.exe");
                UpdateFile("Temp\\OMSProcess.exe.config", "..\\OMSProcess\\OMSProcess.exe.config");
                UpdateFile("Temp\\Interop.OrderConnection.dll", "..\\OMSProcess\\Interop.OrderConnection.dll");
                UpdateFile("Temp\\Interop.OrderMessage.dll", "..\\OMSProcess\\Interop.OrderMessage.dll");
                UpdateFile("Temp\\OrderConnection.dll", "..\\OMSProcess\\OrderConnection.dll");
                UpdateFile("Temp\\OrderMessage.dll", "..\\OMSProcess\\OrderMessage.dll");
				#endregion
			}
			catch(Exception e)
			{
				EventLogs.WriteLine("CheckUpdateDirectory() Exception : " + e.ToString());
			}
		}
        #endregion

		/// <summary>
		/// 初始化環境參數
		/// 
		/// </summary>
		private void InitializeEnvironment()
		{
			// Both processors receive the same dtReports and dtReportsOld by reference, so rows
			// written by one are seen by the other. The special-order processor also shares
			// htStatistic_Report. Handlers are attached right after each processor is created, and
			// the ready flag is set only once both are wired.
			try
			{
				// 初始化回報訊息處理
				Jalnotec.Common.EventLogs.WriteLine("初始化MsgProcess...");

                ReportMsgProcess = new MsgProcess(ref dtReports, ref dtReportsOld);
                ReportMsgProcess.ReplyOrderEvent += new Jalnotec.Order.MsgProcess.ClickChangeHandler2(this.UCMandate_OrderSend);
                ReportMsgProcess.ShowReplyOrderEvent += new Jalnotec.Order.MsgProcess.ShowChangeHandler2(ReportMsgProcess_ShowReplyOrderEvent);
				ReportMsgProcess.BeginEvent+=new Jalnotec.Order.MsgProcess.Begin(ReportMsgProcess_BeginEvent);
                // 初始化特殊單回報訊息處理
                ReportMsgProcess_All = new MsgProcess_All(ref dtReports, ref dtReportsOld, ref this.htStatistic_Report);
                ReportMsgProcess_All.ReplyFlash10OrderEvent += new Jalnotec.Order.MsgProcess_All.ClickChangeHandler2ReplyFlash10(ReportMsgProcess_All_ReplyFlash10OrderEvent);
                ReportMsgProcess_All.Flash10Redraw_Event += new Jalnotec.Order.MsgProcess_All.Redraw(tempAPI_Flash10Redraw_Event);
                
                isReportGridReady = true;

				Jalnotec.Common.EventLogs.WriteLine("初始化MsgProcess完成");
			}
			catch(Exception e)
			{				
				EventLogs.WriteLine("InitializeEnvironment() Exception : " + e.ToString());
			}
		}


		/// <summary>
		/// Passes the redraw flag from the report processor to every open window in
		/// ArrayList_Common that shows reports. Report windows, both docked and form-based, forward
		/// it to their report grid; order windows of the CNet type call their own redraw. Any other
		/// window type is ignored.
		/// </summary>
		private void ReportMsgProcess_BeginEvent(bool Doit)
		{
            try
            {
                foreach (Rensaren.Common.CommonUIRule form in ArrayList_Common)
                {
                    // Each window has its own try, so a failure in one window is logged and the
                    // remaining windows still receive the signal.
                    try
                    {
                        if (form is Rensaren.Query.ReportWindow)
                        {
                            Rensaren.Query.ReportWindow rw = form as Rensaren.Query.ReportWindow;
                            rw.Report.C1_Redraw_888(Doit);
                        }
                        else if (form is Rensaren.Query.ReportWindow_Form)
                        {
                            Rensaren.Query.ReportWindow_Form rw = form as Rensaren.Query.ReportWindow_Form;
                            rw.Report.C1_Redraw_888(Doit);
                        }
                        else if (form is Rensaren.Order.CNet_Form)
                        {
                            Rensaren.Order.CNet_Form cn = form as Rensaren.Order.CNet_Form;
                            try
                            {
                                cn.C1_Redraw(Doit);
                            }
                            catch (Exception e)
                            {
                                EventLogs.WriteLine("ReportMsgProcess_BeginEvent() : " + e.ToString());
                            }
                        }
                    }catch(Exception e)
                    {
                        EventLogs.WriteLine("ReportMsgProcess_BeginEvent() foreach : Exception " + e.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                EventLogs.WriteLine("ReportMsgProcess_BeginEvent() " + Doit + " : Exception " + e.ToString());
            }
        }

        /// <summary>
        /// Forwards the acknowledgement and key from the special-order processor to the flash-order
        /// windows. An exception is logged here so that it does not propagate back into the
        /// processor that raised the event.
        /// </summary>
        private void ReportMsgProcess_All_ReplyFlash10OrderEvent(string ACK, string Key)
        {
            try
            {
                SendReportEventToFlashOrder(ACK, Key);
            }
            catch (Exception e)
            {
                EventLogs.WriteLine("ReportMsgProcess_All_ReplyFlash10OrderEvent(string ACK, string Key) call SendReportEventToFlashOrder() : "+ e.ToString());
            }
        }

        /// <summary>
        /// 初始化使用者設定參數檔
        /// </summary>
        private void InitializeUserDefine()
        {
            // Runs three steps in a fixed order: user setup, then the user's choose list, then the
            // layout saved at the last exit. The layout comes last, so it can rely on the settings
            // and lists already loaded. Nothing here catches exceptions, so a failure passes
            // straight to the caller and skips the later steps.
            EventLogs.WriteLine("初始化使用者設定參數檔(開始)");
            this.InitializeUserSetup();
            EventLogs.WriteLine("初始化使用者設定參數檔(結束)");

            EventLogs.WriteLine("初始化使用者自選股(開始)");
            InitializeUserChooseList();
            EventLogs.WriteLine("初始化使用者自選股(結束)");

            EventLogs.WriteLine("初始化上一次離開程式時所儲存的最後畫面(開始)");
            this.InitializeLastLayout();
			EventLogs.WriteLine("初始化上一次離開程式時所儲存的最後畫面(結束)");
        }
    }
}
