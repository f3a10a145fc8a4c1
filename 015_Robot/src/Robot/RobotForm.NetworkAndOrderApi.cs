/*
 * Partial RobotForm code that sets up the outbound proxy, the market data client and the
 * order-sending API, and handles relogin, shutdown and order-window redraws. InitialNetWork stores
 * its chosen proxy in GlobalVInfo.Network. InitialInformationTableClient and the order API then
 * read their endpoints and that proxy from the same shared object, so the proxy setup has to run
 * before either client is built. Order-related callbacks from SendOrderAPI come back into this
 * form, which forwards them to the report and flash-order windows kept in ArrayList_Common. Most
 * methods catch and log their own exceptions rather than pass them to the caller.
 */
namespace Robot
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Configuration;
	using System.Xml;
	using Jalnotec.UI;
	using Jalnotec.Common ;
	using Jalnotec.Client;
	using System.Net;
	using Rensaren.Browser;
	using Rensaren.Common;
	using WaveControl ;
    using TechLine;
	using Jalnotec.Stocks;


	public partial class RobotForm : System.Windows.Forms.Form
	{
		#region [ Define Varable and Function ]

		/// <summary>
		/// Returns true on every path, including failures. The application-config proxy is loaded
		/// first, and an explicit choice from Proxy.xml may then override it. When the XML gives no
		/// usable proxy, auto-detection is tried instead.
		/// </summary>
		private bool InitialNetWork()
		{
			XmlDocument xmlDoc = new XmlDocument() ;
			String xmlFile = "Data\\Proxy.xml";

			// Stays null until a proxy is chosen. Every failure path below leaves it null, so the
			// form's proxy field ends up null.
			System.Net.WebProxy Tempproxy = null ;
			try
			{
				// 由 application configuration 填寫的 proxy 資料, 
                //   使用 GlobalVInfo.Network 保留最後使用的 proxy
				DALREBEX.GALDELOR.GlobalVInfo.Network.initialNetwork_AppConfig();

				// With no Proxy.xml the method returns here, before the final assignment, so the
				// form's proxy field is left unchanged and only the application-config setup
				// applies.
				if (!File.Exists(xmlFile))
				{
					return true;
				}

				// A load failure is logged and nulls xmlDoc, which skips the XML branch and falls
				// through to auto-detection below.
				try
				{
					xmlDoc.Load(xmlFile);
				}
				catch(Exception ex)
				{
					Jalnotec.Common.EventLogs.WriteLine("InitialNetWork() load file "+ xmlFile + " Exception : " + ex.ToString());
					xmlDoc = null;
				}

				// A missing Proxy or EnableProxy element makes the indexer return null, so
				// InnerText throws. The outer catch then leaves no proxy at all.
				if(xmlDoc != null && xmlDoc["Proxy"]["EnableProxy"].InnerText == "true")
				{
					if (xmlDoc["Proxy"]["UseDefaultPrxoy"].InnerText == "true" )
					{
						// When UseDefaultPrxoy is "true", the configured IP and port are ignored
						// and the result of the default-proxy test is used instead.
						Tempproxy = DALREBEX.GALDELOR.GlobalVInfo.Network.testDefaultProxy() ;
					}
					else
					{
						string nIP = xmlDoc["Proxy"]["ServerIP"].InnerText;
						string nPort = xmlDoc["Proxy"]["ServerPort"].InnerText;
						string proxy_host_string = "http://"+nIP+":"+nPort;

						Tempproxy = new WebProxy(proxy_host_string,true);
					}

					if (Tempproxy != null)
					{
						string nUserID = xmlDoc["Proxy"]["UserID"].InnerText;
						string nPassword = xmlDoc["Proxy"]["Password"].InnerText;

						// An empty UserID selects the logged-in Windows credentials. Any other
						// value sends the XML user and password explicitly.
						if (nUserID != "")
						{
							Tempproxy.UseDefaultCredentials = false;
							System.Net.NetworkCredential proxy_NetworkCredential = new System.Net.NetworkCredential(nUserID,nPassword);
							Tempproxy.Credentials=proxy_NetworkCredential;
						}
						else
						{
							Tempproxy.UseDefaultCredentials = true;
						}
					}
				}

				// Covers both a disabled or unreadable XML setting and a default-proxy test that
				// returned null.
				if (Tempproxy == null)
				{
					EventLogs.WriteLine("設定錯誤或無法判定, 改自動判斷方式...");
					Tempproxy = DALREBEX.GALDELOR.GlobalVInfo.Network.testDefaultProxy();
				}

				if (Tempproxy != null)
				{
					DALREBEX.GALDELOR.GlobalVInfo.Network.proxy = Tempproxy;
					EventLogs.WriteLine("proxy : " + Tempproxy.ToString() );
				}
				else
				{
					EventLogs.WriteLine( "no proxy" );
				}					
			}
			catch(Exception ex)
			{
				// Any exception, including a missing XML element, drops the proxy entirely rather
				// than keeping a half-configured one.
				Tempproxy = null;
				EventLogs.WriteLine("set proxy info Exception : " + ex.ToString() );
			}

			// The form keeps its own copy of the result alongside the shared
			// GlobalVInfo.Network.proxy. On the success path the two agree.
			proxy = Tempproxy;

			return true ;
		}


		/// <summary>
		/// Creates netClient from the shared server endpoints. The world-option endpoint is passed
		/// only when its domain is set and its port is non-zero. The Taiwan stock endpoint is
		/// blanked to "" and 0 unless AppSets.EnabledTaiwanStockMarket is set. The final argument
		/// tells the client whether a proxy is in use.
		/// </summary>
		private void InitialInformationTableClient()
		{
			try
			{
				if (DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_DOMAIN != null &&
					DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_PORT != 0 )
				{
					netClient = new InformationTableClient( 
						(AppSets.EnabledTaiwanStockMarket ? DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN : "" ), 
						(AppSets.EnabledTaiwanStockMarket ? DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT : 0 ),
						DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_DOMAIN, 
						DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT,
						DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_DOMAIN, 
						DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT,
						DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_DOMAIN, 
						DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_PORT, 
						(DALREBEX.GALDELOR.GlobalVInfo.Network.proxy != null) ) ;
				}
				else
				{
					netClient = new InformationTableClient(
						(AppSets.EnabledTaiwanStockMarket ? DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN : "" ), 
						(AppSets.EnabledTaiwanStockMarket ? DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT : 0 ),
						DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_DOMAIN, 
						DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT,
						DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_DOMAIN, 
						DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT, 
						(DALREBEX.GALDELOR.GlobalVInfo.Network.proxy != null) ) ;
				}
				// The proxy object is handed over as well, since the constructor only received a
				// flag saying whether one exists.
				netClient.proxy = DALREBEX.GALDELOR.GlobalVInfo.Network.proxy ;

				//* stock events
				netClient.StockDataArrivalEvent +=new Jalnotec.Client.InformationTableClient.StockDataArrivalHandler(netClient_StockDataArrivalEvent);
				// Handlers are attached before InitializeNetwork runs in the second block, so
				// events raised once connections start already have listeners.
				netClient.StockConnectSuccessEvent +=new Jalnotec.Client.InformationTableClient.StockConnectSuccessHandler(netClient_StockConnectSuccessEvent);			
				netClient.StockConnectLoseEvent += new Jalnotec.Client.InformationTableClient.StockConnectLoseHandler(netClient_StockConnectLoseEvent);

				//* future events
				netClient.FutureConnectSuccessEvent +=new Jalnotec.Client.InformationTableClient.FutureConnectSuccessHandler(netClient_FutureConnectSuccessEvent);
				netClient.FutureDataArrivalEvent += new Jalnotec.Client.InformationTableClient.FutureDataArrivalHandler(netClient_FutureDataArrivalEvent);
				netClient.FutureConnectLoseEvent +=new Jalnotec.Client.InformationTableClient.FutureConnectLoseHandler(netClient_FutureConnectLoseEvent);

				//* world future events
				netClient.WorldDataArrivalEvent +=new Jalnotec.Client.InformationTableClient.WorldDataArrivalHandler(netClient_WorldDataArrivalEvent);
				netClient.WorldConnectSuccessEvent +=new Jalnotec.Client.InformationTableClient.WorldConnectSuccessHandler(netClient_WorldConnectSuccessEvent);
				netClient.WorldConnectLoseEvent +=new Jalnotec.Client.InformationTableClient.WorldConnectLoseHandler(netClient_WorldConnectLoseEvent);

				//* world option events
				netClient.WorldOptionConnectSuccessEvent +=new Jalnotec.Client.InformationTableClient.WorldOptionConnectHandler(netClient_WorldOptionConnectSuccessEvent);
				netClient.WorldOptionConnectLoseEvent +=new Jalnotec.Client.InformationTableClient.WorldOptionConnectLoseHandler(netClient_WorldOptionConnectLoseEvent);
				netClient.WorldOptionDataArrivalEvent +=new Jalnotec.Client.InformationTableClient.WorldOptionDataArrivalHandler(netClient_WorldOptionDataArrivalEvent);
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("設定InformationTableClient網路連線時產生錯誤"+ex.Message);
			}

			// Runs even when the first block failed. If netClient was never created, the null
			// access here is caught and logged as a connection error.
			try
			{
				// Uses the user key from the real login when one exists. Otherwise a fixed
				// fallback key is used.
				if ( ClientLogin.RealClientLogin != null && ClientLogin.RealClientLogin.xmlUK != null )
					netClient.UserKey =  ClientLogin.RealClientLogin.xmlUK;
				else
					netClient.UserKey = "robotnokey12" ;

				netClient.InitializeNetwork();
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("InformationTableClient網路連線時產生錯誤"+ex.Message);
			}

		}


		/// <summary>
		/// alistAlarm holds the alarm windows (OpenAlarmForm): only a grid whose window is still in it
		/// is removed and disposed, so a second call with the same grid does nothing. Other objects
		/// are ignored.
		/// </summary>
		private void UnRegeditcontrol(object obj)
		{
			// Exceptions from Parent lookup or Dispose are swallowed, so an unregister call never
			// propagates failure.
			try
			{
				if (obj is AlarmGrid)
				{
					AlarmGrid ag = (AlarmGrid)obj;

					if (alistAlarm.Contains(ag.Parent))
					{
						alistAlarm.Remove(ag.Parent);
						ag.Dispose();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Opens a chart window for the first quote record with default settings. Closing is routed
		/// to SubForm_Closing, and the window is registered in manageForms under its title. Any
		/// failure is silently ignored and no window is added.
		/// </summary>
		private void	OpenTechlineControlForm()
		{
			try
			{
				TechlineControl_Form techComponent =  new TechlineControl_Form(GetFirstQBRecord()) ;
				techComponent.MainForm.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
				techComponent.MainForm.Owner = this;
				techComponent.MainForm.WindowState = System.Windows.Forms.FormWindowState.Normal ;

				if (manageForms != null)
				{
					manageForms.Add(techComponent.MainForm, techComponent.MainForm.Text);
				}
			}
			catch(Exception)
			{
			}

		}

		/// <summary>
		/// Rebuilds a chart window from a saved FormLayout. Each layout value is applied only when
		/// it falls in its accepted range; otherwise the window keeps its own default.
		/// </summary>
		private void OpenTechlineControlForm(int width,int heigh,int left,int top,Robot.FormLayout fl) 
		// 增加自動套用客製化技術線圖Layout之功能
		{
			try
			{
				TechlineControl_Form techComponent =  new TechlineControl_Form(left,top,width,heigh,fl.key,fl.RenewButton) ;
				techComponent.ToolBar.ShowHistory=true;

				if (fl.techtype != null)
				{
					techComponent.SonWindows =fl.techtype;
				}
				//技術線圖副視窗之種類

				if (fl.techpara != null)
				{
					techComponent.GetTechLineParameter =fl.techpara;

					// A band array of length 0 or 1 is replaced by the default {20,2,2} so the
					// chart always has a full parameter set.
					if(techComponent.GetTechLineParameter.BollingerBands.Length <=1)
					{
						techComponent.GetTechLineParameter.BollingerBands =new short[]{20,2,2};	// 布林通道
					}											

					// Called after the parameters are assigned so that the toolbar shows the
					// layout's values rather than the defaults.
					techComponent.ToolBar.LoadParamter();
				}							

				// 技術線圖參數

				if(!fl.SonWindowsCount.Equals(null) && fl.SonWindowsCount >=0 && fl.SonWindowsCount <=3)
				{
					// Accepted ranges are 0 to 3 sub-windows, time type 'D', 'W' or 'M', and
					// intervals of 1 to 60 minutes. A bar width is used only when positive.
					techComponent.SonWindowsCount =fl.SonWindowsCount;
				}				
				// 技術線圖重繪視窗數量

				if(!fl.TimeType.Equals(null))
					if(fl.TimeType =='D' || fl.TimeType=='W' || fl.TimeType =='M')
					{
						techComponent.TimeType =fl.TimeType;
					}		
				// 日線,周線or,月線
				if(!fl.Interval.Equals(null) && fl.Interval >=1 && fl.Interval <=60)
				{
					techComponent.Interval =fl.Interval;
				}		
				//分K之分鐘

				if(fl.TechWidth>0)
				{
					techComponent.mTechBarWidth =fl.TechWidth;
				}													

				//技術線圖之寬度

				if(fl.techLineList!=null)
				{
					techComponent.MainWin.TechListManager =fl.techLineList;				
					//在起動畫面之可用指標列表
				}

				techComponent.MainForm.Location = new System.Drawing.Point(left, top);
				
				techComponent.MainForm.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
				
				// A window saved at 20×20 or smaller in both dimensions reopens minimized. For
				// example, 20×15 is minimized, while 21×15 opens normally.
				if (techComponent.MainForm.Width  <= 20 && techComponent.MainForm.Height <= 20)
				{
					techComponent.MainForm.WindowState = System.Windows.Forms.FormWindowState.Minimized;
				}
				else
				{
					techComponent.MainForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
				}
				techComponent.MainForm.Owner = this;

				if (manageForms != null)
				{
					manageForms.Add(techComponent.MainForm, techComponent.MainForm.Text);
				}
			}
			catch(Exception)
			{
			}


		}

		/// <summary>
		/// Splits the value into four base-256 digits, lowest first, and fills each position left
		/// after the value reaches zero with 32. Example: 258 gives 258%256=2 and then 1, producing
		/// {2,1,32,32}. An input of 0 yields {32,32,32,32}.
		/// </summary>
		public byte[] IntToBytes4(int integer)
		{
			int m = 256;

			int data = integer;

			byte[] result = new byte[4];

			try
			{
				for (int i = 0; i < 4; i++)
				{
					if (data != 0)
					{
						result[i] = (byte)(data % m);
						data = data / m;
					}
					else
					{
						// A genuine zero digit in the middle, as in 256 → {0,1,32,32}, is still
						// written as 0. Only positions after the value is exhausted get 32.
						result[i] = 32;
					}
				}
			}
			catch (IndexOutOfRangeException)
			{

			}
			return result;
		}


		/// <summary>
		/// A failed logout is only logged and does not stop re-authentication. A failed ProcessAuth
		/// closes the form instead of leaving it logged out.
		/// </summary>
		private void menuItem_ReLogin_Click(object sender, System.EventArgs e)
		{
			try
			{
				Logout();
			}
			catch(Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("menuItem_ReLogin_Click : Logout current :" + ex.ToString() );
			}

			isLogin = ProcessAuth();
			if (isLogin)
			{
				isLogout = false;
				// Report-server connections are reopened only after isLogout is cleared, following
				// a successful login.
				ConnectReportSever_MultiAccoun();
			}
			else
			{
				this.Close();
			}
		}

		

		/// <summary>
		/// On a successful relogin, local strings and parameters are reloaded first. The chart
		/// palette is then copied from Colors before layouts and user setup are rebuilt on top of
		/// it. A failed relogin shuts the program down.
		/// </summary>
		private void loginform_ReloginEvent(bool login)
		{
			if (login)
			{
				InitializeLocalString();
				InitializeParameter();

				// Maps each Colors entry onto the matching chart ColorSettings slot, so charts
				// drawn afterwards use the freshly loaded palette.
				ColorSettings.ColorDateTimeTextInner =  Colors.kline_DateFontEx;
				ColorSettings.ColorDateTimeTextOuter = Colors.kline_DateFontEx2;
				ColorSettings.ColorPriceMarkLine = Colors.kline_TrueLine;
				ColorSettings.ColorPriceMarkText =  Colors.kline_MarkFont;
				ColorSettings.ColorSineLine = Colors.kline_sine;
				ColorSettings.ColorTitleBackgroundRealTime =Colors.kline_LogoBackRT;
				ColorSettings.ColorTitleBackground = Colors.kline_LogoBack;
				ColorSettings.ColorSonTitleText = Colors.kline_SonWindowLogo;
				ColorSettings.ColorBackground = Colors.kline_AppletBack;
				ColorSettings.ColorCrossCursor = Colors.kline_Cross;
				ColorSettings.ColorDateTimeLine = Colors.kline_DateLine;
				ColorSettings.ColorDateTimeText = Colors.kline_DateFont;
				ColorSettings.ColorInfoText = Colors.wave_colorcompany;
				ColorSettings.ColorPriceDown = Colors.DownText;
				ColorSettings.ColorPriceEqual = Colors.EqualText;
				ColorSettings.ColorPriceHigh = Colors.MaxUpLimitText;
				ColorSettings.ColorPriceLow = Colors.MaxDownLimitText;
				ColorSettings.ColorWaveBackground = Colors.kline_PictureFrame;


				//關閉當技術線圖的價格FLAG，因為低於本機帳號99999，所以價格標籤一律看不到
				TechLineControl.TechLinePriceHighLowVisible=false;


				// Runs after the colors are set, so windows created from the custom layouts pick
				// up the new palette.
				AddCustomsLayout();

				InitializeUserSetup();

			}
			else
			{
				CloseProgram();
			}
		}


		/// <summary>
		/// OMS processing is stopped before any restart, and Application.Exit runs on every path,
		/// whether or not a reload was requested.
		/// </summary>
		private void RobotForm_Closed(object sender, System.EventArgs e)
		{
			EventLogs.WriteLine("RobotForm_Closed() end");

			StopOMSProcess();

			if(isReLoad)
			{
				try
				{
					// The flag is cleared before launching, so a failure in StartProgram still
					// cannot trigger a second launch from this handler.
					isReLoad = false;
					EventLogs.WriteLine("重新啟動程式 -- Reload");
					StartProgram() ;
				}
				catch(Exception ex)
				{
					EventLogs.WriteLine("重新啟動程式 -- Reload Exception : " + ex.ToString() );
				}
			}

			EventLogs.WriteLine("關閉程式Exit");
			System.Windows.Forms.Application.Exit();
		}


		/// <summary>
		/// Launches a separate process and does not wait for it. The relative file name is resolved
		/// by the process-start rules. Start failures are only logged.
		/// </summary>
		private static void StartProgram()
		{
			try
			{
				EventLogs.WriteLine("重新啟動程式");
				System.Diagnostics.Process pp = new System.Diagnostics.Process() ;
				pp.StartInfo.FileName = "Leader.exe" ;
				pp.StartInfo.Arguments = "-NoUpdate";
				pp.Start() ;

			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("重新啟動程式 Exception : " + ex.ToString() );
			}
		}

		private void menuItem_FlashOrder_Click(object sender, System.EventArgs e)
		{
			OpenFlashOrder3_Form();

		}

		private void InitializeSendOrderAPI()
		{
			// Repeat calls do nothing once an API exists. A failed creation leaves sendorderapi
			// null, so the next call tries again.
			if (sendorderapi != null) 
				return ;

			
			try
			{
				EventLogs.WriteLine("begin InitializeSendOrderAPI()");

				sendorderapi = createSendOrderAPI( true );


#region [ 啟動OMS連線，僅適用於特殊單部分 ]
			// OMS connection is requested only for users with the speedy-connect right.
			// IsSpeedyConnected is static, so it reflects the shared connection state rather than
			// this instance.
			if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FinTradingClient_SpecOrderSpeedyConnect) != ClientLogin.SpecFuncRightLevel.NoPrivilege )
			{
				if (Jalnotec.Order.SendOrderAPI.IsSpeedyConnected == false)
				{
					EventLogs.WriteLine("送出 OMS 連線需求");
					sendorderapi.SpeedyConnect() ;
				}
				else
				{
					EventLogs.WriteLine("OMS 已連線, 不送出連線需求");
				}
			}
#endregion

				// needRMCheck is set before LoadXml and initRM and is turned off again only if
				// initRM fails. As a result, risk checking stays enabled only when the user has
				// the right and initialisation succeeds.
				bool RM_Check_isOpend = false;
				if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FinTradingClient_RM_Check) != ClientLogin.SpecFuncRightLevel.NoPrivilege)
				{
					DALREBEX.GALDELOR.RM.RMCheck.needRMCheck = true;

					DALREBEX.GALDELOR.RM.RMCheck.LoadXml();

					//風控版本設定指定 
					if(ConfigurationSettings.AppSettings["RMCheckURL"] != null && ConfigurationSettings.AppSettings["RMCheckURL"] != "")
					{
						DALREBEX.GALDELOR.RM.RMCheck.ZALMETOR_RM_URL = ConfigurationSettings.AppSettings["RMCheckURL"];
					}
					

					// The RMCheckURL app setting, when non-empty, overrides the risk-check URL
					// before initRM runs, so initialisation uses that address.
					RM_Check_isOpend = DALREBEX.GALDELOR.RM.RMCheck.initRM( DALREBEX.GALDELOR.RM.RMCheck.Company.Fin ) ;
					if (RM_Check_isOpend == false)
						DALREBEX.GALDELOR.RM.RMCheck.needRMCheck = false;
					EventLogs.WriteLine("開啟送單風控機制 : " +  DALREBEX.GALDELOR.RM.RMCheck.RM_Company.ToString() + "\t\t" + (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck ? "需檢核" : "不檢核") ) ;
				}

				EventLogs.WriteLine("end   InitializeSendOrderAPI()");

			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("InitializeSendOrderAPI() Exception : " + ex.ToString() );
			}
		}

		/// <summary>
		/// Builds the order API around dtReports, passed by reference, plus the order URLs, the OMS
		/// endpoint and the login credentials. It then wires every API callback back to this form.
		/// Any failure is logged and null is returned.
		/// </summary>
		private Jalnotec.Order.SendOrderAPI createSendOrderAPI( bool connecting )
		{
			Jalnotec.Order.SendOrderAPI api = null ;
			try
			{


				api = new Jalnotec.Order.SendOrderAPI(ref dtReports, 
					OrderSendURL, 
					FutureOrderXML, 
					OptionOrderXML, 
					FutureGLOrderXML,
					DALREBEX.GALDELOR.GlobalVInfo.Network.OMSServer_IP,
					DALREBEX.GALDELOR.GlobalVInfo.Network.OMSServer_PORT,
					ClientLogin.RealClientLogin.OMS_Login,
					ClientLogin.RealClientLogin.OMS_Password,
					ClientLogin.RealClientLogin.xmlUserID);

				//委託成功後聽訊息，於參數window內聽

				api.SendOrderEvent += new Jalnotec.Order.SendOrderAPI.ClickChangeHandler2(this.UCMandate_OrderSend);
				api.callRequestEvent += new Jalnotec.Order.SendOrderAPI.callRequestHandler(this.rp_callRequestEvent);

				api.SpeedyConnectSuccessEvent += new Jalnotec.Order.SendOrderAPI.SpeedyConnectSuccess(tempAPI_SpeedyConnectSuccessEvent);
				api.SpeedyConnectFailEvent += new Jalnotec.Order.SendOrderAPI.SpeedyConnectFail(tempAPI_SpeedyConnectFailEvent);

				api.Flash10Redraw_Event += new Jalnotec.Order.SendOrderAPI.Redraw(tempAPI_Flash10Redraw_Event);

				api.SEQ_NO_Event += new Jalnotec.Order.SendOrderAPI.SEQ_NO_Handler(tempAPI_SEQ_NO_Event);

				api.Redraw_Event += new Jalnotec.Order.SendOrderAPI.Redraw(this.tempAPI_Redraw_Event);
			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("createSendOrderAPI() Exception : " + ex.ToString() );
			}
			return api ;
		}

		/// <summary>
		/// Forwards the redraw flag to the report grid of every report window in ArrayList_Common.
		/// Windows of other types are skipped.
		/// </summary>
		private void tempAPI_Redraw_Event(bool Doit)
		{
			try
			{
				foreach ( CommonUIRule cur in ArrayList_Common )
				{
					// The per-item catch keeps one failing window from stopping the redraw of the
					// rest. A collection change during enumeration is caught by the outer handler.
					try
					{
						if (cur is Rensaren.Query.ReportWindow ) 
						{
							Rensaren.Query.ReportWindow rw = cur as Rensaren.Query.ReportWindow ;
							rw.Report.C1_Redraw( Doit ); 
						}
						else	if (cur is Rensaren.Query.ReportWindow_Form ) 
						{
							Rensaren.Query.ReportWindow_Form rw = cur as Rensaren.Query.ReportWindow_Form ;
							rw.Report.C1_Redraw( Doit ); 
						}
					
					}
					catch(Exception ex)
					{
						EventLogs.WriteLine("tempAPI_Redraw_Event() foreach : Exception " + ex.ToString() );
					}
				}
			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("tempAPI_Redraw_Event() : Exception " + ex.ToString() );
			}
		}

		private void tempAPI_SEQ_NO_Event(string SEQNO,string Ordno)
		{
			if (specOrderProcess != null)
			{
				specOrderProcess.updateOrderNo(DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.AskPrice,SEQNO, Ordno);
			}
		}
		

		//委託表按F5，端出辦閃電的F5
		private void tempAPI_Flash10Redraw_Event(bool Doit)
		{
			// Uses an index loop, and Count is re-read on each pass. A failed cast leaves cur
			// null, so both type checks below are false and that entry is skipped.
			int i ;
			for ( i = 0 ; i < ArrayList_Common.Count ; i ++ )
			{
				CommonUIRule cur = null ;
				try
				{
					cur = (CommonUIRule)ArrayList_Common[i];
				}
				catch (Exception ex )
				{
					EventLogs.WriteLine("tempAPI_Flash10Redraw_Event() get ArrayList_Common : i=" 
						+  i + "\t" + ex.Message );
				}

				try
				{
					if (cur is Rensaren.Order.FlashOrder5_Form) 
					{
						Rensaren.Order.FlashOrder5_Form rw = cur as Rensaren.Order.FlashOrder5_Form ;
						try { rw.C1_Redraw( Doit ); } catch(Exception ex) {
							EventLogs.WriteLine("tempAPI_Flash10Redraw_Event() FlashOrder5_Form ReportEvent()  " + ex.ToString()  ) ; }
					}
				}
				catch (Exception ex1 )
				{
					EventLogs.WriteLine("tempAPI_Flash10Redraw_Event() Exception i=" + i + "\r\n" + ex1.Message );
				}

				try
				{

					if (cur is Rensaren.Order.CNet_Form) 
					{
						Rensaren.Order.CNet_Form rw = cur as Rensaren.Order.CNet_Form;
						try { rw.C1_Redraw( Doit ); } catch(Exception ex) {
							EventLogs.WriteLine("tempAPI_Flash10Redraw_Event() CNet_Form ReportEvent()  " + ex.ToString()  ) ; }
					}
				}
				catch (Exception ex2 )
				{
					EventLogs.WriteLine("tempAPI_Flash10Redraw_Event() Exception i=" + i + "\r\n" + ex2.Message );
				}

			}

		}

		/// <summary>
		/// Sets the same status-bar panel as the success handler, but with a different icon, so the
		/// panel shows the latest OMS connection state.
		/// </summary>
		private void tempAPI_SpeedyConnectFailEvent()
		{
			EventLogs.WriteLine("OMS伺服器斷線");
			try
			{
				changeStatusBarValueInvoke(sBar,sBar.Panels[19], StateBarIcons[37]);
			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("tempAPI_SpeedyConnectFailEvent() Exception " + ex.ToString() );
			}
		}

		private void tempAPI_SpeedyConnectSuccessEvent()
		{
			EventLogs.WriteLine("OMS伺服器連線成功");
			try
			{
				changeStatusBarValueInvoke(sBar,sBar.Panels[19], StateBarIcons[36]);
			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("tempAPI_SpeedyConnectSuccessEvent() Exception " + ex.ToString() );
			}
		}

		/// <summary>
		/// Users without the speedy-connect right are always ready. On the temporary order channel,
		/// readiness is reported without checking the OMS link. A "not ready" result shows an error
		/// box before returning.
		/// </summary>
		private bool SendOrderAPI_ready( ref string message )
		{
			bool f_ready = false ;

			message = "";

			if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FinTradingClient_SpecOrderSpeedyConnect) != ClientLogin.SpecFuncRightLevel.NoPrivilege )
			{
				if ( DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.Temporary )
				{
					return true ;
				}

				if ( Jalnotec.Order.SendOrderAPI.IsSpeedyConnected )
				{
					f_ready = true ;
				}
				else
				{
					DateTime dday = DateTime.Now ;
					// Compares zero-padded 24-hour "HH:mm" strings, so string order matches time
					// order. For example, "14:05" and "08:30" count as ready while disconnected,
					// but "13:59" does not.
					if ( (dday.ToString("HH:mm").CompareTo("14:00") >= 0) || (DateTime.Now.ToString("HH:mm").CompareTo("08:30") <= 0))
					{
						f_ready = true ;
					}
					else
					{
						f_ready = false ;
						message = "與OMS交易主機斷線" ;
					}
				}
			}
			else
			{
				f_ready = true ;
			}

			if ( f_ready == false )
			{
				MessageBox.Show( this , "交易服務錯誤 : " + message , "錯誤" ) ;
			}

			return f_ready ;
		}

		/// <summary>
		/// Both flash-order handlers forward everything unchanged to DirectSendOrder. They differ
		/// only in the component tag, which getComponentName turns into a display name.
		/// </summary>
		private void SmallOrderForm_FlashOrderEvent(object _qb, string Name, string Qty, string Opens, string NewOrder, string DayTrade, string Account, string company, DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum specType, object condition)
		{
			DirectSendOrder("SmallOrderForm", _qb, Name, Qty, Opens, NewOrder, DayTrade, Account, company, specType, condition);
		}

		private void flash_FlashOrderEvent(object _qb, string Name, string Qty, string Opens, 
			string NewOrder, string DayTrade, string Account, string company,
			DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum specType, object condition)
		{
			DirectSendOrder("Flash", _qb, Name, Qty, Opens, NewOrder, DayTrade, Account, company, specType, condition);
		}

		/// <summary>
		/// Maps the known component tags to their display names.
		/// </summary>
		private string getComponentName(string Component)
		{
			switch (Component)
			{
				case "Flash" :
					return "閃電下單";
				case "SmallOrderForm":
					return "小型下單匣";
				case "SpecOrder" :
					return "特殊單";
			}

			// Unknown tags are returned as they are, and null becomes "", so callers always
			// receive a string.
			return Component == null ? "" : Component;
		}
		#endregion
	}
}
