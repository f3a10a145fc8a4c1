/*
 * Shows a borderless startup image, creates the working folders, and logs which .NET Framework
 * versions the registry reports. It then hands control to a worker thread that checks for updates
 * and starts the main program. On that thread, DownloadSoftwarelist asks the update web service
 * about the local version of the main program and, after the user agrees, runs PrintFileList, then
 * ReadyDownLoadList (which calls CheckFile for each server row to fill List_DownLoadFiles), then
 * DownLoadFiles. isZIPCol, List_DownLoadFiles and index are shared along that path. Main turns off
 * cross-thread checks, so the worker writes to controls directly in some places and goes through
 * Invoke in others.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Net;
using Normal.Logs;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Leader.RobotUpdate;
using System.Resources;
using Leader.TradeList;
using System.Diagnostics;
using System.Xml;
using System.Reflection;
using Microsoft.Win32;
using System.Threading;
using Normal.Design;


namespace Leader
{
	/// <summary>
	/// frmLogo 的摘要描述。
	/// </summary>
	public class frmLogo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelState;
		private Bitmap map;
		private EventLogs logs = null;
		private System.Windows.Forms.Panel panel1;
/// <summary>
/// 必要的設計器變數。
/// </summary>

		private static ManualResetEvent downloadset = new ManualResetEvent(false);
		/// <summary>
		/// Static so the static exit handler can also pass it as the log source; its Name is set in
		/// the constructor.
		/// </summary>
		private static System.Reflection.AssemblyName assemblyname = new AssemblyName();
		/// <summary>
		/// Dataset returned by GetRobotUpdateDataSet; each row of each table describes one file the
		/// server offers.
		/// </summary>
		private DataSet ds = null;
		/// <summary>
		/// DownLoadFile entries that CheckFile judged missing or outdated; DownLoadFiles walks it
		/// in order and the list window shows it.
		/// </summary>
		private ArrayList List_DownLoadFiles = new ArrayList();
		/// <summary>
		/// Set to true as soon as any table has a DownloadURLZIP column and never reset, so it then
		/// applies to every file: URLs come from DownloadUrlZIP and files go under
		/// Update\NewDownload.
		/// </summary>
		private bool isZIPCol = false;
		/// <summary>
		/// Host window for listmessage, rebuilt by showform and closed by frmLogo_Closed.
		/// </summary>
		private Form frm_listmessage = null;
		/// <summary>
		/// Replaced by a fresh instance in showform; DownLoadFiles reports each finished file to
		/// it.
		/// </summary>
		private ListMessage listmessage = new ListMessage();
		/// <summary>
		/// Default name of the program started after the update check; a non-empty MainProgram app
		/// setting replaces it in the constructor.
		/// </summary>
		private string MainProgram = "Robot.exe" ;
		public delegate void DownCallback(int lineCount);
		private delegate void delegate_changestatus(string statusstr);
		private delegate void delegate_helpformstate();
		private delegate void deleupdatestring(string updatemessage);
		private delegate void InvokeListmessage();
		private delegate void displaylistmessage();
		private System.Windows.Forms.Button button1;

		//Form of HelpMessageForm 	
		private HelpTextForm helpForm = new HelpTextForm() ;
		/// <summary>
		/// Update notes from the web service; null means no update is offered, and a non-null value
		/// triggers the update prompt.
		/// </summary>
		private string help = null ;
		/// <summary>
		/// Count of files downloaded successfully; it is compared with the list size and also used
		/// to name the failing file in DownLoadFiles' outer catch.
		/// </summary>
		private int index = 0 ;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Runs before Load: gets the logger, picks the main program name and makes sure the
		/// folders used later exist.
		/// </summary>
		public frmLogo()
		{
			//
			// Windows Form 設計工具支援所需的
			//
			InitializeComponent();

			logs = EventLogs.obtainEventLogs() ;

			assemblyname.Name = "Leader" ;
			logs.WriteLog("");
			logs.WriteLog("啟動版本檢查程式Leader : " + Application.ProductVersion.ToString()) ;

			// This local shadows the field, so only a non-null, non-empty setting overwrites the
			// field; the log line below prints both values.
			string MainProgram = System.Configuration.ConfigurationSettings.AppSettings["MainProgram"];
			if( MainProgram != null && MainProgram != "" )
			{
				this.MainProgram = MainProgram ;
			}
			logs.WriteLog("主程式" + this.MainProgram + "\t" + MainProgram) ;

			// Each folder is relative to the current directory and is created only when absent;
			// later code relies on several of them, such as Image for the splash resource and Data
			// for the marker file.
			DirectoryInfo Dir ;
			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\Sound") ;
			if( !Dir.Exists )
			{
				Dir.Create() ;
			}
			
			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\Backup") ;
			if( !Dir.Exists )
			{
				Dir.Create();
			}

			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\Data") ;
			if( !Dir.Exists )
			{
				Dir.Create() ;
			}
			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\Image") ;
			if( !Dir.Exists )
			{
				Dir.Create() ;
			}
			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\Language") ;
			if( !Dir.Exists )
			{
				Dir.Create() ;
			}
			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\Layout") ;
			if( !Dir.Exists )
			{
				Dir.Create() ;
			}
			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\Logs") ;
			if( !Dir.Exists )
			{
				Dir.Create() ;
			}
			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\Update") ;
			if( !Dir.Exists )
			{
				Dir.Create() ;
			}
			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\Temp") ;
			if( !Dir.Exists )
			{
				Dir.Create() ;
			}
			Dir = new DirectoryInfo(System.Environment.CurrentDirectory + @"\App") ;
			if( !Dir.Exists )
			{
				Dir.Create() ;
			}
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard designer pattern: managed components are released only on an explicit
			// Dispose.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容
		/// </summary>
		private void InitializeComponent()
		{
			this.labelState = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelState
			// 
			this.labelState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelState.BackColor = System.Drawing.Color.Transparent;
			this.labelState.Font = new System.Drawing.Font("細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelState.ForeColor = System.Drawing.Color.Blue;
			this.labelState.Location = new System.Drawing.Point(0, 321);
			this.labelState.Name = "labelState";
			this.labelState.Size = new System.Drawing.Size(456, 25);
			this.labelState.TabIndex = 0;
			this.labelState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(461, 321);
			this.panel1.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Font = new System.Drawing.Font("細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.button1.Location = new System.Drawing.Point(296, 320);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(168, 32);
			this.button1.TabIndex = 2;
			this.button1.Text = "停止檢查，直接進入系統";
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// frmLogo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(464, 352);
			this.ControlBox = false;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.labelState);
			this.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLogo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TransparencyKey = System.Drawing.SystemColors.Control;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmLogo_MouseDown);
			this.Load += new System.EventHandler(this.frmLogo_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 應用程式的主要進入點。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// With this off, the worker thread running UpdateList can set labelState and call
			// Close without marshalling.
			Control.CheckForIllegalCrossThreadCalls = false;
			// Registered before the form exists, so the exit log line is written whichever path
			// ends the application.
			Application.ApplicationExit += new EventHandler(Application_ApplicationExit);	//用於重新啟動程式
			Application.Run(new frmLogo());
		}

		/// <summary>
		/// The image and the framework report run on the UI thread before the form is shown; the
		/// update work then moves to a separate thread so the splash stays responsive.
		/// </summary>
		private void frmLogo_Load(object sender, System.EventArgs e)
		{
			// 載入資源
			InitialEnvironment() ;

			// 檢查.net framework 的版本
			CheckNetFrameWork() ;

			// 下載在背景作更新
			ThreadStart ts = new ThreadStart(UpdateList) ;
			// A new Thread is a foreground thread by default, so the process stays alive until
			// UpdateList returns.
			Thread Th = new Thread(ts) ;
			Th.Start() ;
		}

		/// <summary>
		/// 初始化環境
		/// </summary>
		private void InitialEnvironment()
		{
			// Any failure is only written to Debug output, and the form keeps its designer size
			// and shows no image.
			try
			{
				// 設定啟動畫面
				bool isFTSI = false;		// 是否為特定客戶的下單程式
				// The presence of this marker file alone selects the alternate logo key.
				isFTSI = File.Exists(@"Data\FTSI.dat");

				ResourceReader rsxr = new ResourceReader(@"Image\rensaren.resources");
				IDictionaryEnumerator id = rsxr.GetEnumerator(); 
				// Stops at the first entry whose key matches; if none matches, map stays null, and
				// map.Width throws into the catch below.
				while (id.MoveNext())
				{
					if( !isFTSI )
					{
						// 一般版本
						if( id.Key.ToString()=="UpdateLogo" )
						{
							map = (Bitmap)id.Value;
							break;
						}
					}
					else if( isFTSI )
					{
						// 特定客戶下單
						if( id.Key.ToString()=="FTSIUpdateLogo" )
						{
							map = (Bitmap)id.Value;
							break;
						}
					}
				}

				// The window height is the image height plus the status label height plus 11
				// pixels; for example, a 400×300 image with the 25-pixel label gives 400×336.
				ClientSize = new Size(map.Width , map.Height+labelState.Height+11);
				panel1.BackgroundImage = map;
			}
			catch( Exception ex)
			{
				Debug.WriteLine("初始化環境 : " + ex.ToString()) ;
			}
		}

		/// <summary>
		/// 取得定單的檔案
		/// </summary>
		private void DownloadOrderXml()
		{
			// Each of the three sources comes from its own app setting and maps to a fixed file
			// under Data; each download has its own try, so one failure does not stop the others.
			string FutureOrderUrl , FutureGLOrderUrl , OptionOrderUrl;

			// 下載期貨的定單檔
			FutureOrderUrl =  System.Configuration.ConfigurationSettings.AppSettings["FutureOrderXMLPath"] ;
			DownloadOrderXml( FutureOrderUrl , @"Data\fbmcob.xml") ;

			// 下載期貨GL的定單檔
			FutureGLOrderUrl = System.Configuration.ConfigurationSettings.AppSettings["FutureGLOrderXMLPath"] ;
			DownloadOrderXml( FutureGLOrderUrl , @"Data\InitData.xml") ;

			// 下載選擇的定單檔
			OptionOrderUrl = System.Configuration.ConfigurationSettings.AppSettings["OptionOrderXMLPath"] ;
			DownloadOrderXml( OptionOrderUrl , @"Data\fbmrfo.xml" ) ;
		}

		/// <summary>
		/// 下載個別*.xml檔
		/// </summary>
		private void DownloadOrderXml( string SourceFileName , string destinationFilename )
		{
			// Save runs only after Load succeeds, so a failed fetch leaves the existing local file
			// as it was.
			try
			{
				XmlDataDocument xmldoc = new XmlDataDocument();
				// With no resolver, external DTDs and entities referenced by the document are not
				// fetched.
				xmldoc.XmlResolver = null ;
				xmldoc.Load( SourceFileName );
				xmldoc.Save( destinationFilename );
				logs.WriteLog( "下載成功 : " + SourceFileName , EventLogs.LogType.Normal );
			}
			catch( Exception exc)
			{
				logs.WriteLog( "下載失敗 : " + SourceFileName + exc.ToString() , EventLogs.LogType.Error );
			}
		}

		/// <summary>
		/// 確認.NET Framework的版本及其安裝版本
		/// </summary>
		private bool CheckNetFrameWork()
		{
			// Nothing assigns isupdate after this line, so the method returns true on every path;
			// the checks below only produce log lines.
			bool isupdate = true;
			/*
			.NET Framework release*  Version number*	 Install location**
			.NET Framework 1.0		1.0.3705.0
				Service Pack 1		1.0.3705.209
				Service Pack 2		1.0.3705.288
				Service Pack 3		1.0.3705.6018***
			.NET Framework 1.1		1.1.4322
				Service Pack 1		1.1.4322.2300
			.NET Framework 2.0		2.0.50727
				Service Pack 1		2.0.50727.42
			.NET Framework 3.0		N/A			%SystemRoot%\Microsoft.NET\Framework\v3.0\ ***
			.NET Framework 3.5		N/A			%SystemRoot%\Microsoft.NET\Framework\v3.5\ ***
			.NET Framework 3.5 Service Pack 1   N/A
			*/

			bool check11 = false , check11sp1 = false ;
			bool check20 = false , check20sp1 = false ;
			bool check30 = false ;
			bool check35 = false , check35sp1 = false ;

			// 確定.net framework 是否安裝
			// Microsoft.NET Framework Version 1.1
			// Microsoft.NET Framework 1.1,  
			// ASP.NET 1.1, and ASP.NET 1.1 Cluster 
			try
			{
				// An SP argument of 1 also requires the registry SP value to be at least 1, so a
				// "Service Pack 1" result implies the base check passed.
				check11	  = CheckNetFrameWorkInstalled( "v1.1.4322" , 0 );
				check11sp1= CheckNetFrameWorkInstalled( "v1.1.4322" , 1 );
				check20   = CheckNetFrameWorkInstalled( "v2.0.50727", 0 );
				check20sp1= CheckNetFrameWorkInstalled( "v2.0.50727", 1 );
				check30   = CheckNetFrameWorkInstalled( "v3.0" , 0 );
				check35   = CheckNetFrameWorkInstalled( "v3.5" , 0 );
				check35sp1= CheckNetFrameWorkInstalled( "v3.5" , 1 );

				logs.WriteLog( ".NET framework 1.1 \t\t\t : " + (check11 ? "已安裝" : "未安裝" ) );
				logs.WriteLog( ".NET framework 1.1 Service Pack 1\t : " + (check11sp1 ? "已安裝" : "未安裝") );
				logs.WriteLog( ".NET framework 2.0 \t\t\t : " + (check20 ? "已安裝" : "未安裝" ) );
				logs.WriteLog( ".NET framework 2.0 Service Pack 1\t : " + (check20sp1 ? "已安裝" : "未安裝") );
				logs.WriteLog( ".NET framework 3.0 \t\t\t : " + (check30 ? "已安裝" : "未安裝" ) );
				logs.WriteLog( ".NET framework 3.5 \t\t\t : " + (check35 ? "已安裝" : "未安裝" ) );
				logs.WriteLog( ".NET framework 3.5 Service Pack 1\t : " + (check35sp1 ? "已安裝" : "未安裝") );
		
			}
			catch( Exception ex)
			{
				logs.WriteLog("Exception : CheckNetFrameWork() :\t" + ex.ToString());
			}
			return isupdate ;
		}

		/// <summary>
		/// 確認.NET Framework的版本及其安裝版本
		/// </summary>
		/// <param name="Version">檢查的Version</param>
		/// <param name="SP">檢查的Service Park 的版本, 0 表示不檢查SP ; 非0表示要檢查的版本</param>
		private bool CheckNetFrameWorkInstalled(string Version , int SP )
		{
			// Returns true only when the NDP subkey for Version exists, its Install value is "1"
			// and, if SP is non-zero, its SP value is at least SP.
			RegistryKey rk ;
			string keyStr = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\";
			string key = "" ;
			string Install = "" , SPVersion = "" ;
			bool isInstall = false ;
			
			try
			{
				key = keyStr + Version;
				rk = Registry.LocalMachine.OpenSubKey(key);
				if( rk != null )
				{
					// Missing values count as "0", which means not installed and service pack 0.
					Install = ( rk.GetValue("Install") == null ) ? "0" : rk.GetValue("Install").ToString() ;
					SPVersion = ( rk.GetValue("SP") == null ) ? "0" : rk.GetValue("SP").ToString() ;
	
					if( Install == "1" ) 
						isInstall = true ;

					if( SP != 0 )
					{
						// The "0" prefix keeps an empty value parsable; for example, SP value "1"
						// becomes "01", which is 1 and is not below a requested 1.
						if( Convert.ToInt32("0" + SPVersion)  < SP ) 
						{
							isInstall = false ;
						}
					}
				}
				rk = null ;

			}
			catch( Exception exc)
			{
				logs.WriteLog("Exception : CheckNetFrameWorkInstalled(" + Version + "," + SP + ") :\t" + exc.ToString());
			}

			return isInstall ;
		}

		/// <summary>
		/// 利用IE啟動下載.net framework
		/// </summary>
		/// <param name="Version">要下載的版本類型</param>
		/// <param name="SP">要下載個SP的版本</param>
		private void updateNetFrameWork( string Version , int SP )
		{
			// Only "1.1" and "2.0" map to an installer URL; any other version leaves url empty,
			// and nothing is started.
			try
			{
				string url = "" , message = "";
				switch( Version ) 
				{
					case "1.1" :
						if( SP == 0 )
						{
							url = "http://update.example/etcDownload/dotnetfx.exe" ;
							message = "Net Framework 1.1 為必要安裝軟體,請先行安裝,再重新啟動 交易軟體 AP版"; 
						}
						else
						{
							url = "http://update.example/etcDownload/NDP1.1sp1-KB867460-X86.exe" ;
							message = "Net Framework 1.1 Service Pack 1 為必要安裝軟體,請先行安裝,再重新啟動 交易軟體 AP版" ;
						}
						break;
					case "2.0" :
						if( SP == 0 )
						{
							url = "http://update.example/etcDownload/dotnetfx2.0.exe" ;
							message = "Net Framework 2.0 為必要安裝軟體,請先行安裝,再重新啟動 交易軟體 AP版"; 
						}
						else
						{
							url = "http://update.example/etcDownload/NetFx20SP1_x86.exe" ;
							message = "Net Framework 2.0 Service Pack 1 為必要安裝軟體,請先行安裝,再重新啟動 交易軟體 AP版" ;
						}
						break;
					default :
						break;
				}

				if( url != "" )
				{
					try
					{
						// Process.Start with a URL hands it to the shell, which opens it in the
						// default handler; a failure here is logged together with the URL.
						Process.Start( url ) ;
					}
					catch(Exception exc)
					{
						logs.WriteLog("Exception : updateNetFrameWork() open URL : " + url + "\t : " + exc.ToString());
					}                    
				}
			}
			catch( Exception exc )
			{
				logs.WriteLog("Exception : updateNetFrameWork(" + Version + "," + SP + ") :\t" + exc.ToString());
			}
		}

		/// <summary>
		/// 更新最新版本檔案
		/// </summary>
		private void UpdateList()
		{
			// Runs on the worker thread; the main program is started after the update attempt
			// whatever its outcome.
			DownloadSoftwarelist() ;

			logs.WriteLog("開始執行ROBOT主程式....\r\n");

			try
			{
				Process rbt = new Process() ;
				if( MainProgram == "" ) MainProgram = "Robot.exe";
				rbt.StartInfo.FileName = MainProgram;
				rbt.Start();
			}
			catch( Win32Exception wx ) 
			{
				// Win32 error 2 is file not found and error 5 is access denied; other codes are
				// logged generically.
				switch ( wx.NativeErrorCode )
				{
					case 2 : logs.WriteLog("Leader, UpdateList() 找不到robot.exe : " + wx.Message ); break;
					case 5 : logs.WriteLog("Leader, UpdateList() 無法存取 robot.exe : " + wx.Message ) ; break ;
					default : logs.WriteLog("Leader, UpdateList() Win32Exception : " + wx.Message ) ; break ;
				}
			}
			catch( Exception ex)
			{
				logs.WriteLog("Leader, UpdateList() 無法執行Robot.exe  : "+ ex.Message) ;
			}
			// Close is called from the worker thread, which the disabled cross-thread check
			// allows; Application.Exit then raises the exit handler.
			this.Close();

			Application.Exit() ;
		}

		/// <summary>
		/// 下載 datatable 檔 , 以下載次序： StockList.xml, StockIndexList, TaiwanFutureList, WorldFutureList
		/// </summary>		
		private void DownloadStockList()
		{
			// One try covers all four lists, so an exception in any step skips the lists after it.
			try
			{
				delegate_changestatus changestatus ;
				StockList stklist = new StockList();
				// 5 × 60 × 1000 = 300000 ms, a five-minute web-service timeout.
				stklist.Timeout = 5 * 60 * 1000 ;
				DataSet stklistds = new DataSet();
				DataSet tflistds = new DataSet();
				DataSet wflistds = new DataSet();

				stklistds = stklist.getStockList();
				if( stklistds != null )
				{
					changestatus = new delegate_changestatus(ChangelabelStatus) ;
					// Written with its schema so the dataset can be reloaded with its column
					// types; the file goes to the current directory.
					stklistds.WriteXml( "StockList.xml" , XmlWriteMode.WriteSchema );
					stklistds.Dispose() ;

					// Invoke runs ChangelabelStatus on the thread that owns the label.
					labelState.Invoke( changestatus , new object[] { "下載 StockList.xml 成功" } ) ;
					logs.WriteLog( "下載 StockList.xml 成功" , EventLogs.LogType.Normal );
				}

				DataSet stkindexlistds = stklist.getStockIndexList();
				if( stkindexlistds != null )
				{
					changestatus = new delegate_changestatus(ChangelabelStatus) ;
					stkindexlistds.WriteXml( "StockIndexList.xml" , XmlWriteMode.WriteSchema );
					stkindexlistds.Dispose() ;
					
					labelState.Invoke( changestatus , new object[] { "下載 StockIndexList.xml 成功" } ) ;
					logs.WriteLog( "下載 StockIndexList.xml 成功" , EventLogs.LogType.Normal );
				}

				if( tflistds != null )
				{
					changestatus = new delegate_changestatus(ChangelabelStatus) ;
					tflistds = stklist.getTaiwanFutureList();
					tflistds.WriteXml( "TaiwanFutureList.xml" , XmlWriteMode.WriteSchema );
					tflistds.Dispose() ;

					labelState.Invoke( changestatus , new object[] { "下載 TaiwanFutureList.xml 成功" } ) ;
					logs.WriteLog( "下載 TaiwanFutureList.xml 成功" , EventLogs.LogType.Normal );
				}

				if( wflistds != null )
				{
					changestatus = new delegate_changestatus(ChangelabelStatus) ;
					wflistds = stklist.getWorldFutureList();
					wflistds.WriteXml( "WorldFutureList.xml" , XmlWriteMode.WriteSchema );
					wflistds.Dispose() ;

					labelState.Invoke( changestatus , new object[] { "下載 WorldFutureList.xml 成功" } ) ;
					logs.WriteLog( "下載 WorldFutureList.xml 成功" , EventLogs.LogType.Normal );
				}
			}
			catch( Exception exc)
			{
				logs.WriteLog( "背景更新商品清單時失敗" + exc.ToString() , EventLogs.LogType.Error) ;
			}
		}

		/// <summary>
		/// 下載檔案清單
		/// </summary>
		private void DownloadSoftwarelist()
		{   
			// Runs on the worker thread; each failure is caught here, so UpdateList always goes on
			// to start the main program.
			try
			{
				string SoftwareUrl = System.Configuration.ConfigurationSettings.AppSettings["Leader.RobotUpdate.RobotUpdate"];

				// Set directly from the worker thread, which works only because Main turned off
				// cross-thread checks.
				labelState.BackColor = Color.LightGray;
				labelState.Text = LocalString.GetString("　檢查網路上是否有最新的版本....");
				
				// 程式更新使用此更新方式
				logs.WriteLog("檢查網路上是否有最新的版本...." + this.MainProgram ) ;
				string localVersion = "" ;
				try
				{
					// 從Robot.exe中取得版本號
					localVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(this.MainProgram).ProductVersion;
				}
				catch( Exception exc) 
				{
					// 遺失或有Exception則直接下載
					localVersion = "0.0.0.0";
					ConsoleMessage.OutputErrorToConsole( exc.ToString() , assemblyname.Name ) ;
					logs.WriteLog("線上更新 : 找不到Robot.exe, 重新下載, Exception : " + exc.ToString() , EventLogs.LogType.Error , assemblyname.Name );
				}

				logs.WriteLog( "本機版號 =\t" + localVersion , EventLogs.LogType.Normal ) ;

				Leader.RobotUpdate.RobotUpdate robotUpdateService = new Leader.RobotUpdate.RobotUpdate() ;	// RobotUpdate : webservice
				if( (SoftwareUrl != null) && (SoftwareUrl != "") )
					robotUpdateService.Url = SoftwareUrl;
				// 60 × 1000 = 60000 ms, a one-minute timeout for each service call.
				robotUpdateService.Timeout = 60*1000 ;

				// Only a non-null reply leads to the prompt; a null reply skips the update and
				// logs nothing more.
				help = robotUpdateService.getRobotUpdateHelp(localVersion);	// 取得更新說明
				if( help != null )
				{
					logs.WriteLog( "最新版號 =\t" + help , EventLogs.LogType.Normal ) ;

					// 需要更新
					if( DialogResult.Yes == MessageBox.Show( "網路上有最新版本,是否要更新" , "線上更新" , 
						MessageBoxButtons.YesNo , MessageBoxIcon.Asterisk , 
						MessageBoxDefaultButton.Button1 ,MessageBoxOptions.DefaultDesktopOnly) )
					{
						// 顯示更新的說明
						helpForm.Owner = this ;
						// The service sends "#n" in place of line breaks; replacing them restores
						// "\n" before the text is put in the form's title.
						help = help.Replace("#n" , "\n" );	// 由於網路無法傳送 /n 的換行字元, Web端使用 #n , 客戶端則轉換為 \n , 顯示時在轉換
						this.Text = help ;

						// Asked again with the same localVersion; a null dataset skips all three
						// steps without a message.
						ds = robotUpdateService.GetRobotUpdateDataSet(localVersion);	// 取得資料集
						if( ds != null )
						{
							// Step 1 , 印出DownLoad的檔案清單
							PrintFileList(ds) ;
							// Step 2 , 建立Class and 檢查檔案屬性
							ReadyDownLoadList(ds);	
							// step 3, 下載必要檔案
							if( List_DownLoadFiles.Count > 0 ) DownLoadFiles();
						}
					}
					else
					{
						// 選擇不更新
						logs.WriteLog( "選擇暫不更新" ) ;
					}
				}
			}
			catch( Exception exc)
			{	
				ConsoleMessage.OutputErrorToConsole( exc.ToString() , assemblyname.Name );
				logs.WriteLog("線上更新" + exc.ToString() , EventLogs.LogType.Error , assemblyname.Name );
			}		
		}
	
		/// <summary>
		/// 關閉更新的Form
		/// </summary>
		private void CloseMainForm()
		{
			this.Close() ;
		}
		
		/// <summary>
		/// Target of delegate_changestatus; callers invoke it through labelState so it runs on the
		/// UI thread.
		/// </summary>
		private void ChangelabelStatus(string message)
		{
			labelState.Text = message ;
		}

		/// <summary>
		/// 顯示訊息的表單
		/// </summary>
		private void ShowMessageForm()	
		{
			helpForm.Show() ;
		}

		/// <summary>
		/// 關閉訊息表單
		/// </summary>
		private void CloseMessageForm()
		{
			helpForm.Close();
		}

		/// <summary>
		/// show the form for the text of update testing
		/// </summary>
		private void showform()
		{
			// Reached through Invoke from ReadyDownLoadList, so it runs on the UI thread and
			// builds a new host form and ListMessage on each call.
			try
			{
				frm_listmessage = new Form();
				listmessage = new ListMessage() ;

				// When the list control raises CloseFormEvent, frmLogo_Closed closes and disposes
				// the host form.
				listmessage.CloseFormEvent += new ListMessage.delegate_closeForm( this.frmLogo_Closed ) ;
				frm_listmessage.Text = "下載清單狀態" ;
				frm_listmessage.Controls.Add(listmessage);
				frm_listmessage.StartPosition = FormStartPosition.CenterScreen ;
				frm_listmessage.Size = new Size(370 , 600 ) ;
				listmessage.Dock = DockStyle.Fill ;

				displaylistmessage openmessage = new displaylistmessage(openlistform) ;
				// This runs on the UI thread already, so Invoke runs openlistform synchronously,
				// and the form is visible before FillData fills it.
				this.Invoke(openmessage) ;
				listmessage.FillData( List_DownLoadFiles ) ;
			}
			catch( Exception ex)
			{
				ConsoleMessage.OutputErrorToConsole( "顯示下載檔案清單的表單 : " + ex.ToString() , assemblyname.Name ) ;
				logs.WriteLog( "顯示下載檔案清單的表單 : " + ex.ToString() , EventLogs.LogType.Error , assemblyname.Name ) ;
			}
		}

		private void openlistform()
		{
			frm_listmessage.Visible = true ;
		}

		/// <summary>
		/// 列出判定外部檔案完整性用的DataSet
		/// </summary>
		/// <param name="ds"></param>
		private void PrintFileList(DataSet ds)
		{
			// Logs every cell as "column : value", so one table with 3 rows and 5 columns gives 15
			// log lines plus the two banner lines.
			try
			{
				logs.WriteLog("************列出伺服器下載檔案的清單************" , EventLogs.LogType.Normal , assemblyname.Name) ;

				// table列數
				for(int i = 0 ; i < ds.Tables.Count ; i++)	
				{	
					// 共有的資料筆數
					for(int j = 0 ; j < ds.Tables[i].Rows.Count ; j++ )
					{	
						// 資料欄數
						for( int k = 0 ; k < ds.Tables[i].Columns.Count ; k++ )
						{
							ConsoleMessage.OutputNormalToConsole( ds.Tables[i].Rows[j][k].ToString() , assemblyname.Name ) ;
							logs.WriteLog( ds.Tables[i].Columns[k].ToString() + " : " + 
											ds.Tables[i].Rows[j][k].ToString() , 
											EventLogs.LogType.Normal , 
											assemblyname.Name ) ;	
						}
					}	// for j
				}	// for i
				logs.WriteLog("************列出伺服器下載檔案的清單結束************\n \n" , EventLogs.LogType.Normal , assemblyname.Name) ;
			}
			catch( IndexOutOfRangeException ex ) 
			{
				ConsoleMessage.OutputNormalToConsole( "列出更新檔案清單 : " + ex.ToString() , assemblyname.Name ) ;
				logs.WriteLog("列出更新檔案清單 : " + ex.ToString() , EventLogs.LogType.Error , assemblyname.Name) ;
			}
			catch( Exception ex)
			{
				ConsoleMessage.OutputNormalToConsole( "列出更新檔案清單 : " + ex.ToString() , assemblyname.Name ) ;
				logs.WriteLog("列出更新檔案清單 : " + ex.ToString() , EventLogs.LogType.Error , assemblyname.Name) ;
			}
		}


		/// <summary>
		/// 檢查下載的檔案，將必要的更新檔案清單準備好
		/// </summary>
		/// <param name="ds"></param>
		private void ReadyDownLoadList(DataSet ds)
		{
			// Builds List_DownLoadFiles and then shows the list window, even when no file needs
			// downloading.
			int i ;
			try
			{
				// table列數
				for(  i = 0 ; i < ds.Tables.Count ; i++)	
				{
					// 檢查是否為壓縮檔
					try
					{
						// The column check runs per table, but because isZIPCol is never cleared,
						// one table with the column switches every file to ZIP mode.
						if( ds.Tables[i].Columns["DownloadURLZIP"] != null ) 
						{
							isZIPCol = true ;
						}
					}
					catch( Exception ex)
					{
						logs.WriteLog("ReadyDownLoadList() isZIPCol : " + ex.ToString() , EventLogs.LogType.Error , assemblyname.Name ) ;
					}
					// 檢查檔案
					for(int j = 0 ; j < ds.Tables[i].Rows.Count ; j++ )
					{	
						try
						{
							// A row that cannot become a DownLoadFile, or that fails its check, is
							// logged and skipped; the other rows still run.
							DownLoadFile file = new DownLoadFile( ds.Tables[i].Rows[j] , isZIPCol ) ;
							CheckFile( file ) ;	
						}
						catch( Exception ex)
						{
							logs.WriteLog("ReadyDownLoadList() : " + ex.ToString() , EventLogs.LogType.Error , assemblyname.Name ) ;
						}
					}	// for j
				}	// for i

				// Invoke moves window creation to the UI thread, since this method runs on the
				// worker thread.
				displaylistmessage openmessage = new displaylistmessage(showform) ;
				this.Invoke(openmessage) ;
			}
			catch( Exception ex)
			{
				ConsoleMessage.OutputErrorToConsole( "取出準備更新的清單 : " + ex.ToString() , assemblyname ) ;
				logs.WriteLog("取出準備更新的清單 : " + ex.ToString() , EventLogs.LogType.Error , assemblyname.Name ) ;
			}
		}

		/// <summary>
		/// 檢查檔案是否存在或是檔案是否需要更新，需要更新則加入清單
		/// </summary>
		private void CheckFile(DownLoadFile file)
		{
			// Queues a file that is missing locally. Otherwise a row with a version is compared by
			// version; a row without a version is compared by date, at minute precision. A row
			// with neither is never queued.
			int versionFlag = -1 ;
			try
			{
				// 不存在則下載
				if( !System.IO.File.Exists( file.Path + file.Name ) )
				{
					List_DownLoadFiles.Add( file ) ;
					return ;
				}
				else
				{
					// 檢查是否有版本的資料
					if( file.Version != DBNull.Value.ToString() )
					{
						// 檢查版本資料
						FileInfo oldFile = null ;
						FileVersionInfo oldVersion = null ;
						try
						{
							// FileInfo(file.Name).Name keeps only the file-name part, which is
							// then joined to file.Path to read the local version.
							oldFile = new FileInfo(file.Name) ;
							oldVersion = FileVersionInfo.GetVersionInfo(file.Path + oldFile.Name) ;
							
							versionFlag = compareVersion( file.Version , oldVersion ) ;
						}
						catch( Exception ex)
						{
							logs.WriteLog("Exception : " + file.Path + file.Name + "\t" + file.Path + oldFile.Name + "\t 設定直接下載" , EventLogs.LogType.Normal , assemblyname.Name) ;
							// A version that cannot be read or compared becomes -2, which the next
							// test treats like a newer version.
							versionFlag = -2 ;
						}

						// 若找不到檔案，或者是比較版本有問題時，直接下載選出來的檔案
						if( versionFlag > 0 || versionFlag < -1 )
						{
							List_DownLoadFiles.Add( file ) ;
							return ;
						}
						else
						{
							if( versionFlag < -1 )
							{
								logs.WriteLog( file.Name + "\tnew Version=" + file.Version + "\toldFile version=" + oldVersion.FileVersion + "\t有錯誤, 設定直接下載 result=" + versionFlag , 
										EventLogs.LogType.Normal , assemblyname.Name ) ;
							}
						}
					}	// if Version
					// 檢查是否有日期的資料
					else if( file.Date.ToString() != DBNull.Value.ToString() )
					{
						// 檢查檔案日期，以資料庫為主
						FileInfo oldFile = new FileInfo( file.Path + file.Name );
						string NewFileYear , NewFileMonth , NewFileDay ;
						string NewFileHour , NewFileMinute ;

						NewFileYear = file.Date.Year.ToString() ;
						if( file.Date.Month < 10 ) NewFileMonth = "0" + file.Date.Month.ToString() ; else NewFileMonth = file.Date.Month.ToString() ;
						if( file.Date.Day < 10 ) NewFileDay = "0" + file.Date.Day.ToString() ; else NewFileDay = file.Date.Day.ToString() ;
						if( file.Date.Hour < 10 ) NewFileHour = "0" + file.Date.Hour.ToString() ; else NewFileHour = file.Date.Hour.ToString() ;
						if( file.Date.Minute < 10 ) NewFileMinute = "0" + file.Date.Minute.ToString() ; else NewFileMinute = file.Date.Minute.ToString() ;
						
						// Both stamps are zero-padded "yyyy/MM/dd HH:mm" strings, so ordinal order
						// matches time order; without padding, month "9" would sort after "10".
						string newDateTime = NewFileYear + "/" + NewFileMonth + "/" + NewFileDay + " " + NewFileHour + ":" + NewFileMinute ;

						string OldFileYear , OldFileMonth , OldFileDay ;
						string OldFileHour , OldFileMinute ;
						OldFileYear = oldFile.LastWriteTime.Year.ToString();
						if( oldFile.LastWriteTime.Month < 10 ) OldFileMonth = "0" + oldFile.LastWriteTime.Month.ToString() ; else OldFileMonth = oldFile.LastWriteTime.Month.ToString() ;
						if( oldFile.LastWriteTime.Day < 10 ) OldFileDay = "0" + oldFile.LastWriteTime.Day.ToString() ; else OldFileDay = oldFile.LastWriteTime.Day.ToString() ;
						if( oldFile.LastWriteTime.Hour < 10 ) OldFileHour = "0" + oldFile.LastWriteTime.Hour.ToString() ; else OldFileHour = oldFile.LastWriteTime.Hour.ToString() ;
						if( oldFile.LastWriteTime.Minute < 10 ) OldFileMinute = "0" + oldFile.LastWriteTime.Minute.ToString() ; else OldFileMinute = oldFile.LastWriteTime.Minute.ToString() ;
						
						string  oldDateTime = OldFileYear + "/" + OldFileMonth + "/" + OldFileDay + " " + OldFileHour + ":" + OldFileMinute ;

						// Only a strictly later server time queues the file; an equal minute,
						// including seconds differences, keeps the local one.
						if( newDateTime.CompareTo( oldDateTime ) > 0 ) 
						{
							List_DownLoadFiles.Add( file ) ;
							return ;
						}
					}	//  if Date
				}
			}
			catch( Exception ex)
			{
				ConsoleMessage.OutputErrorToConsole( "檢查檔案性質 : " + ex.ToString() , assemblyname  ) ;
				logs.WriteLog("file: " + file.Path + file.Name + "\tVersion: " + file.Version + "\r\n" + ex.ToString() , EventLogs.LogType.Error , assemblyname.Name ) ;
			}
		}

		/// <summary>
		/// 比較版本, -2表示有錯誤，-1表示無法判別， 0表示舊系別版本 ， 1表示新系別版本
		/// </summary>
		/// <param name="newVersionString"></param>
		/// <param name="oldVersion"></param>
		/// <returns></returns>
		private int compareVersion( string newVersionString , FileVersionInfo oldVersion )
		{
			// Returns 1 when newVersionString is higher, -1 when it is lower or has fewer parts, 0
			// when equal, and -2 on an exception.
			string[] newVersion , oldVersionArray ;
			bool isSameVersion = false ;
			int returnvalue = -2 ;

			try
			{
				// 分割版號to Array
				if( newVersionString.IndexOf('.') >= 0 )
					newVersion = newVersionString.Split('.') ;
				else if( newVersionString.IndexOf(',') >= 0 )
					newVersion = newVersionString.Split(',') ;
				else 
					newVersion = null ;

				if( oldVersion.FileVersion.IndexOf('.') >= 0 )
					oldVersionArray = oldVersion.FileVersion.Split('.') ;
				else if( oldVersion.FileVersion.IndexOf(',') >= 0 )
					oldVersionArray = oldVersion.FileVersion.Split(',') ;
				else
					oldVersionArray = null ;

				if( newVersion == null || oldVersionArray == null || newVersion.Length <= 0 || oldVersionArray.Length <= 0 )
				{
					// Without parts on both sides, plain string CompareTo decides, and the caller
					// uses only its sign.
					return newVersionString.CompareTo(oldVersion.FileVersion) ;
				}

				returnvalue = -1 ;

				// 檢查版號
				for( int i = 0 ; i < newVersion.Length ; i++ )
				{
					// 檢查版號是否異常
					if( i >= oldVersionArray.Length ) return 1 ;	// 沒有版號，直接判斷是新版本
					// 是否相同版號
					int newPart , oldPart ;
					// Numeric parts compare as numbers, so "1.2.10" against "1.2.9" returns 1;
					// parts that are not numbers fall back to string comparison.
					if( int.TryParse( newVersion[i].Trim() , out newPart ) && int.TryParse( oldVersionArray[i].Trim() , out oldPart ) )
						returnvalue = newPart.CompareTo( oldPart ) ;
					else
						returnvalue = newVersion[i].CompareTo(oldVersionArray[i]) ;
					if( returnvalue > 0 ) return 1 ;		// new version is new version number
					if( returnvalue < 0 ) return -1 ;		// new version is old version number
				}	
				
				// 比較兩個字串的長度
				if( newVersion.Length < oldVersionArray.Length ) return -1;
				
				// new version, old version 完全一樣
				return 0 ;
			}
			catch(Exception ex)
			{
				logs.WriteLog("compareVersion('" + newVersionString + "' , '" + oldVersion.FileVersion + "' ) \r\n" + ex.ToString() , EventLogs.LogType.Error , assemblyname.Name) ;
				
				return -2 ;
			}
		}


		// 下載清單中的檔案
		private void DownLoadFiles()
		{
			// 下載檔案到更新的暫存區
			string downloadfolder = ".";
			// Plain files download into the current directory; in ZIP mode everything goes under
			// Update\NewDownload.
			string destinationFolder = "" ;

			// 壓縮檔下載到 Update\NewDownload
			if ( isZIPCol ) 
				downloadfolder =  "Update\\NewDownload";

			try
			{
				logs.WriteLog("\n \n ***************開始下載檔案**********************" , EventLogs.LogType.Normal , assemblyname.Name) ;

				WebClient Client = new WebClient();

				
				if( !Directory.Exists(downloadfolder) )
				{
					Directory.CreateDirectory( downloadfolder );
				}
				// downlaod檔案，修改成從個別的occx欄位中寫入url與檔名
				foreach( DownLoadFile file in List_DownLoadFiles )
				{	
					// These two names ignore file.Path and go to an Update subfolder under the
					// download folder instead of their listed path.
					if( file.Name == "Leader.exe" || file.Name == "Leader.exe.config" )
					{
						// 修改目錄，取消目錄的動作 , 類似已经有的功能update.exe的架构 , 12.08.2005
						destinationFolder = downloadfolder + "\\" + "Update\\" ;
					}
					else
					{	
						// 修改成一起的目錄 , 12.08.2005
						destinationFolder = downloadfolder + "\\" + file.Path.Trim() ;
					}

					try	
					{	
						string targetFile = isZIPCol ? destinationFolder + file.NameZIP : destinationFolder + file.Name ;
						// A path that resolves outside the download folder, such as a Path of
						// "..\", is rejected; the throw lands in the per-file catch, so only that
						// file is skipped.
						if( !IsInsideFolder( downloadfolder , destinationFolder ) || !IsInsideFolder( downloadfolder , targetFile ) )
						{
							throw new IOException( "下載路徑不在下載目錄內 : " + targetFile ) ;
						}

						if( destinationFolder != "" && !Directory.Exists(destinationFolder) )
						{
							Directory.CreateDirectory( destinationFolder );
						}

						// DownloadFile is synchronous and overwrites any existing target, so files
						// arrive one at a time in list order.
						if( isZIPCol ) 
							Client.DownloadFile( file.DownloadUrlZIP , targetFile );
						else
							Client.DownloadFile( file.DownloadUrl , targetFile );
						
						// Counted only after a download succeeds; a failed file leaves index
						// unchanged, and the summary below reports the difference.
						index++ ;
						listmessage.CheckDownloadStatus( file.Name ) ;

						logs.WriteLog("下載檔案 : " + file.NameZIP + " 成功" , EventLogs.LogType.Normal , assemblyname.Name ) ;

						delegate_changestatus changestatus = new delegate_changestatus(ChangelabelStatus);
						labelState.Invoke( changestatus , new object[] { "下載檔案 : " + file.NameZIP + " 成功" } ) ;
					}					
					catch( Exception exf)
					{
						logs.WriteLog("下載檔案 : " + file.NameZIP + " Exception :" + exf.ToString(), 
										EventLogs.LogType.Error , assemblyname.Name ) ;
					}
				}
				if( index == List_DownLoadFiles.Count )
					logs.WriteLog("\n \n ***************下載檔案完成, 已下載檔案數 = " + index , EventLogs.LogType.Normal , assemblyname.Name ) ;
				else
					logs.WriteLog("\n \n ***************下載檔案未完成, 未下載檔案數 = " + (List_DownLoadFiles.Count - index ) , 
								EventLogs.LogType.Normal , assemblyname.Name ) ;

				// The list window's closing timer is started on the UI thread once all files have
				// been tried.
				InvokeListmessage su = new InvokeListmessage(CloseListMessageForm);
				this.Invoke(su) ;
			}
			catch( Exception ex)
			{
				ConsoleMessage.OutputErrorToConsole( "下載檔案 : " + ex.ToString() , assemblyname ) ;
				// Uses index to pick the file for the error log, so this assumes at least one
				// entry is left in the list.
				logs.WriteLog("下載檔案 : " + ((DownLoadFile)List_DownLoadFiles[index]).NameZIP , EventLogs.LogType.Error , assemblyname.Name ) ;
			}
		}

		private void checkUpdate()
		{
		}

		/// <summary>
		/// 檢查路徑是否位於指定目錄之內
		/// </summary>
		private static bool IsInsideFolder( string baseFolder , string target )
		{
			// '\\' as on Windows: off Windows GetFullPath takes "..\\x" for one name, the file calls for a folder
			string basePath = System.IO.Path.GetFullPath( baseFolder.Replace( '\\' , System.IO.Path.DirectorySeparatorChar ) ).TrimEnd( '\\' , '/' ) + System.IO.Path.DirectorySeparatorChar ;
			string fullPath = System.IO.Path.GetFullPath( target.Replace( '\\' , System.IO.Path.DirectorySeparatorChar ) ) ;
			// The folder itself counts as inside; for example, base "C:\app" and target "C:\app"
			// match once the target gets a separator appended.
			if( !fullPath.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) && string.Equals( fullPath + System.IO.Path.DirectorySeparatorChar , basePath , StringComparison.OrdinalIgnoreCase ) )
				return true ;
			// Case-insensitive prefix test on the resolved paths, so "..\" segments are removed
			// before the comparison.
			return fullPath.StartsWith( basePath , StringComparison.OrdinalIgnoreCase ) ;
		}

		/// <summary>
		/// 顯示更新說明
		/// </summary>
		/// <param name="message"></param>
		private void DisplayMessage(string message)
		{
			// show the help message
			helpForm.SetHelpText(help);
		}

		/// <summary>
		/// 再按鈕內按下關閉按鈕
		/// </summary>
		private void frmLogo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Closes the form when the click falls in the 20×20-pixel square from (90,220) to
			// (110,240) in form coordinates.
			if( e.X >= 90 && e.X <= 110 && e.Y >=220 && e.Y <= 240 )
			{
				this.Close();
			}
		}

		/// <summary>
		/// close frm_listmessage
		/// </summary>
		private void frmLogo_Closed()
		{
			// Handler for ListMessage.CloseFormEvent: the host window is closed and then disposed,
			// so it is not reused; showform builds a new one.
			frm_listmessage.Close();
			frm_listmessage.Dispose() ;
		}

		private void CloseListMessageForm()
		{
			// Only starts the list control's timer; the window is closed later, when the control
			// raises CloseFormEvent.
			listmessage.StartClosingTimer();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Static because it is registered in Main before any form exists, so it gets its own
		/// logger.
		/// </summary>
		private static void Application_ApplicationExit(object sender, EventArgs e)
		{
			EventLogs logs = EventLogs.obtainEventLogs() ;
			logs = EventLogs.obtainEventLogs() ;

			try
			{
				logs.WriteLog( "關閉檢查版本程式Leader.exe" ) ;
			}
			catch(Exception ex)
			{
				ConsoleMessage.OutputErrorToConsole( "關閉Leader程式 : " + ex.ToString() , assemblyname  ) ;
			}

		}

	}
}
