/*
 * Adds login, order and tool-window handlers to RobotForm. processMultiLogin logs in each extra
 * account returned by getMultiAccount through processLogin. The timer tick keeps the clock label
 * current and forces garbage collection at intervals. Menu handlers open browser, order, monitor
 * and setup windows. The stop-order handler is the main order path: it runs the TISC001 risk check
 * when required, prepares sendorderapi on first use, sends the order for the current login's
 * account and reports the result. The static ArrayList_Common list receives reply messages, and
 * the monitor windows share one specOrderProcess. Nested serializable classes hold window layout
 * data.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using System.Web.Services.Protocols;

using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Order;
using DALREBEX.GALDELOR.GlobalVInfo;
using DALREBEX.FUNCTION;
using Rensaren.Common;

using TechLine;
using BestFive;
using DALREBEX.GALDELOR.RM;
using 
UserDefine;
using TPriceReport;


namespace Robot {
	public partial class RobotForm : System.Windows.Forms.Form {
	
		/// <summary>
		/// Static, so one list is shared by every RobotForm; ReportMsgProcess_ShowReplyOrderEvent
		/// walks it and expects each element to be a CommonUIRule.
		/// </summary>
		public static ArrayList ArrayList_Common = new ArrayList();

		/// <summary>
		/// Read once when the class is initialized, so a later change of the process's current
		/// directory does not update it.
		/// </summary>
		public static string AppPath = System.Environment.CurrentDirectory ;

		/// <summary>
		/// Static delegate bound once to the static changeStatusBarValue method.
		/// </summary>
		static  changeStatusBarValue_TYPE  updateStatusBarValue = new changeStatusBarValue_TYPE(changeStatusBarValue);//更新狀態欄數值的事件

		/// <summary>
		/// Logs in each extra account from getMultiAccount(true) only when the MultiLogin right is
		/// not 禁止; a forbidden right, a null or empty table, or an exception while reading it ends
		/// the method with nothing logged in.
		/// </summary>
		private void processMultiLogin()
		{
			DataTable dt = null; 
			string id="", pwd="", rank="", loginCom="";


			ClientLogin rclientlogin = null;
			int intCount=0;

			//==判斷是否啟動多帳號連登入==

			try
			{

				if ( ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.MultiLogin)
					== ClientLogin.SpecFuncRightLevel.禁止 )
				{
					return ;
				}
		
				dt = this.getMultiAccount(true);
				

				if (dt == null || dt.Rows.Count <= 0) 
				{
					return;
				}

			}
			catch (Exception rex)
			{
				EventLogs.WriteLine("processMultiLogin() 多帳號連登入 Exception : " + rex.ToString());
				return;
			}



			string mainReportServerDomain = DALREBEX.GALDELOR.GlobalVInfo.Network.ReportServer_DOMAIN;
			string ArrayList_index = DALREBEX.GALDELOR.GlobalVInfo.Network.ReportServer_PORT_LIST;
			

			// Each row has its own try, so a failing account is logged and the loop goes on with
			// the next one.
			foreach (DataRow dr in dt.Rows)
			{
				try
				{
					// intCount counts every row, successful or not, so it is the row's position
					// used for the default rank.
					intCount++;
					id = dr["UserID"].ToString();
					pwd= dr["Password"].ToString();
					rank=dr["Rank"].ToString();
					loginCom = "";


					rclientlogin = null;

					// A blank Rank is replaced by the row position in two digits: the third row
					// becomes "03".
					if (rank == "") 
					{
						rank=intCount.ToString("00");
					}


					// processLogin returns null on any failure; only a successful login is
					// registered with addList.
					rclientlogin = processLogin(id, pwd, rank, loginCom);

					if (rclientlogin != null) 
					{
						rclientlogin.addList();
					}
					
				}
				catch (Exception ex)
				{
					EventLogs.WriteLine("processMultiLogin() Exception : " + ex.ToString()  );
				}
			}
		}


		/// <summary>
		/// Creates a ClientLogin against the LoginServerURI app setting and returns it only when
		/// Login() succeeds, a UK comes back and the numeric result is not negative; every other
		/// outcome returns null after a warning box, a log entry or both.
		/// </summary>
		private ClientLogin processLogin(string loginName, string loginPwd, string rank, string loginCompany)
		{
			ClientLogin rclientlogin=null; 

			string LoginURI = System.Configuration.ConfigurationSettings.AppSettings["LoginServerURI"];

			// Name and password are trimmed first, so surrounding spaces in the account data do
			// not reach the login call.
			loginName = loginName.Trim();
			loginPwd = loginPwd.Trim();

			try
			{
				rclientlogin = new ClientLogin( LoginURI ,  loginName  ,  loginPwd ,  loginCompany);
				rclientlogin.Rank = rank;

				if (  rclientlogin.Login()  ) 
				{
					// An empty xmlUK counts as failure even though Login() returned true.
					if (rclientlogin.xmlUK=="")
					{
						MessageBox.Show(rclientlogin.LoginName + " : " + LocalString.GetString(rclientlogin.Message) + "\n" + rclientlogin.DetailMessage,"錯誤",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						EventLogs.WriteErrorLog(rclientlogin.LoginName + "登入錯誤 : 無法取得UK," + rclientlogin.DetailMessage ,assemblyname);
						return null ;
					}

					// xmlResult must parse as an integer; a negative value rejects the login, and
					// a non-numeric value throws into the catch below, which also ends in null.
					if (int.Parse(rclientlogin.xmlResult) < 0 ) 
					{
						MessageBox.Show(rclientlogin.LoginName + " : " + LocalString.GetString(rclientlogin.Message) + "\n" +  rclientlogin.DetailMessage,"錯誤",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						EventLogs.WriteSecurity(rclientlogin.LoginName + " : 登入錯誤 : " + rclientlogin.Message + rclientlogin.DetailMessage ,assemblyname);
						return null ;
					}


					EventLogs.WriteSecurity("USER:" + rclientlogin.LoginName + " " + rclientlogin.IDNO + "登入成功") ;

					rclientlogin.DumpCustomerData();

					return rclientlogin;
				}
				else 
				{
					// Result -8 is only logged as authenticated but needing a password reset, with
					// no message box, and the method still returns null; the null check keeps
					// int.Parse from throwing when no result came back.
					if (rclientlogin.xmlResult!=null && int.Parse(rclientlogin.xmlResult) == -8)
					{
						EventLogs.WriteLine("認證成功, 但需重設密碼");

					}
					else
					{
							MessageBox.Show(rclientlogin.LoginName + " : " + LocalString.GetString(rclientlogin.Message) + "\n" + rclientlogin.DetailMessage,"錯誤",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							EventLogs.WriteErrorLog(rclientlogin.LoginName + " : 登入錯誤 : " + rclientlogin.Message + rclientlogin.DetailMessage ,assemblyname);
					}

					return null;
				}
			}
			catch (Exception ex)
			{
				// Exceptions, including those from int.Parse, are logged with the login name and
				// fall through to return null.
				EventLogs.WriteLine( " processLogin(" + loginName + ") Exception : " + ex.ToString()  );	
			}

			return null ;
		}
		



		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			//========= 釋放記憶體  =========
			this.ReleaseGarbageMemory();
		}



		/// <summary>
		/// Runs on each tick of timer_main: refreshes the clock label and counts ticks to trigger
		/// ReleaseGarbageMemory.
		/// </summary>
		private void timer_main_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{

			

	#region === 時間 ===

			try
			{
				if (lbClock != null) 
				{
					lbClock.Text = DateTime.Now.ToString("HH:mm:ss") ;		
				}
	 

				GCtimer++;

				// Elapsed time is ticks times Interval in milliseconds; with a 1000 ms interval
				// the 300000 threshold is reached on the 300th tick, after which the counter
				// restarts at zero.
				if (GCtimer*timer_main.Interval >= 300000) //5分鐘
				{
					//========= 釋放記憶體  =========
					this.ReleaseGarbageMemory();
					GCtimer = 0;
				}
			}
			catch ( Exception ex )
			{
				Jalnotec.Common.EventLogs.WriteLine(  "timer_main_Elapsed() Exception : " + ex.ToString()  );
			}

	#endregion

		}

		


		/// <summary>
		/// Forces a full collection and, in DebugMode only, prints the bytes freed and the starting
		/// total to the console.
		/// </summary>
		private void ReleaseGarbageMemory() 
		{
			long memoryFirst =0;
			long memoryNow =0;

			try
			{
				//========= 釋放記憶體 =========
				memoryFirst = GC.GetTotalMemory(true);
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
				memoryNow = GC.GetTotalMemory(true);
				if (Jalnotec.Common.AppSets.DebugMode)
				{
					// memoryFirst minus memoryNow is the freed amount; it can be zero or negative
					// if other threads allocate in between.
					System.Console.WriteLine(DateTime.Now.ToString("mm:ss.fff") + "\tRelease Memory : " + String.Format("{0:###,###,##0}", (memoryFirst - memoryNow) )  + "\tOrignal: " + memoryFirst.ToString("###,###,##0"));
				}

			}
			catch ( Exception ex )
			{
				EventLogs.WriteLine(  "ReleaseGarbageMemory() : Exception " + ex.ToString() );
			}
			
		}


		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			OpenPMFmargin_query();
		}

		/// <summary>
		/// Opens a non-modal owned window filled by a browser control and navigates it to the
		/// PMFmargin_query app setting after the window is shown.
		/// </summary>
		private void OpenPMFmargin_query() 
		{

			Rensaren.News.wWebBrowser wWebstockNews = new Rensaren.News.wWebBrowser();
			wWebstockNews.Dock = DockStyle.Fill;

			Form formPMFmargin_query = new Form();

			formPMFmargin_query.Name = "PMFmargin_query";
			formPMFmargin_query.Owner = this;
			formPMFmargin_query.Text = "保證金查詢";
			formPMFmargin_query.ShowInTaskbar = false;
			formPMFmargin_query.Location = new Point(30,75);
			formPMFmargin_query.Size = new Size(780,700);
			formPMFmargin_query.StartPosition = FormStartPosition.Manual;
			formPMFmargin_query.Controls.Add(wWebstockNews);
			formPMFmargin_query.TopLevel = true;
			formPMFmargin_query.Show();

			wWebstockNews.Navigate(  System.Configuration.ConfigurationSettings.AppSettings["PMFmargin_query"] );

		}

		/// <summary>
		/// Builds the change-password window; navigation is deferred to
		/// OpenChangePassword_HandleCreated, which runs once the browser control has a window
		/// handle.
		/// </summary>
		private void OpenChangePassword() 
		{
			Form formChangePassword = new Form();

			formChangePassword.Name = "ChangePassword";
			formChangePassword.Owner = this;
			formChangePassword.Text = "修改密碼";
			formChangePassword.ShowInTaskbar = true;
			formChangePassword.Location = new Point(30,75);
			formChangePassword.Size = new Size(400,300);
			formChangePassword.StartPosition = FormStartPosition.Manual;
			formChangePassword.TopLevel = true;
			
			WebBrowser wWebBrowser = new WebBrowser();

			formChangePassword.SuspendLayout() ;       

			wWebBrowser.Dock = DockStyle.Fill;
			wWebBrowser.TabIndex = 0;

			wWebBrowser.HandleCreated += new EventHandler(OpenChangePassword_HandleCreated);

			formChangePassword.Controls.Add(wWebBrowser);
			formChangePassword.ResumeLayout(false);       
		
			formChangePassword.Owner = this;
			formChangePassword.Show();

		}

		private void OpenChangePassword_HandleCreated(object sender,System.EventArgs e)
		{
			WebBrowser webBrowser = (WebBrowser)sender;

			// The query string carries the current login's UK, the real login's UserIP and the
			// application version.
			string url = System.Configuration.ConfigurationSettings.AppSettings["OrderSendURL"] + "/evnevel/login/ChangeUserPSW_byUK.asp" + "?isAP=W&UK=" + ClientLogin.CurrentClientLogin.xmlUK + "&lf=" + "GALDELOR" + "&xx=" + ClientLogin.RealClientLogin.UserIP + "&Version="+ Application.ProductVersion.ToString();

			webBrowser.Navigate ( url );

		}


		/// <summary>
		/// Same deferred navigation as OpenChangePassword_HandleCreated, for a
		/// Rensaren.News.wWebBrowser sender, using the PMFmargin_query setting.
		/// </summary>
		private void OpenPMFmargin_query_HandleCreated(object sender,System.EventArgs e)
		{

			Rensaren.News.wWebBrowser webBrowser1 = (Rensaren.News.wWebBrowser)sender;
			webBrowser1.Navigate ( System.Configuration.ConfigurationSettings.AppSettings["PMFmargin_query"] );

		}

		/// <summary>
		/// Forwards a reply message to the label of every ReportWindow or ReportWindow_Form in
		/// ArrayList_Common; other rule types are skipped.
		/// </summary>
		void ReportMsgProcess_ShowReplyOrderEvent( string msgTxt )
		{
			try
			{
				foreach (CommonUIRule cuirule in ArrayList_Common)
				{
					// The inner try keeps one failing window from stopping delivery to the rest.
					try
					{
						if (cuirule is Rensaren.Query.ReportWindow)
						{
							Rensaren.Query.ReportWindow Report = cuirule as Rensaren.Query.ReportWindow;
							Report.Report.ShowLabel(msgTxt);

						}
						else if (cuirule is Rensaren.Query.ReportWindow_Form)
						{
							Rensaren.Query.ReportWindow_Form Report = cuirule as Rensaren.Query.ReportWindow_Form;
							Report.Report.ShowLabel(msgTxt);
						}
					}
					catch ( Exception ex )
					{
						Jalnotec.Common.EventLogs.WriteLine(  "ReportMsgProcess_ShowReplyOrderEvent() foreach : Exception " + ex.ToString()  );	
					}
				}

			}
			catch (Exception ex)
			{
				// The foreach casts each element to CommonUIRule, so an element of another type
				// throws outside the inner try, lands here and ends delivery for the remaining
				// windows.
				Jalnotec.Common.EventLogs.WriteLine(  "ReportMsgProcess_ShowReplyOrderEvent() : Exception " + ex.ToString()  );	
				return;
			}
		}

		/// <summary>
		/// Hosts a new StopOrder control in a plain window 10 pixels larger than the control each
		/// way; every click creates a separate instance whose StopOrderEvent goes to
		/// stoporder_StopOrderEvent.
		/// </summary>
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			StopOrder stoporder = new StopOrder();

			stoporder.StopOrderEvent += new StopOrder.StopOrderHandler(stoporder_StopOrderEvent);

			Form f = new Form();

			f.Controls.Add(stoporder);
			f.Left = 100;
			f.Top = 100;
			f.Width = stoporder.Width+10;
			f.Height = stoporder.Height+10;
			f.Show();


			
		}

		/// <summary>
		/// 觸價停損事件
		/// </summary>
		/// <param name="qb"></param>
		/// <param name="Name"></param>
		/// <param name="Qty"></param>
		/// <param name="Opens"></param>
		/// <param name="NewOrder"></param>
		/// <param name="DayTrade"></param>
		private void stoporder_StopOrderEvent( QuotationBoard qb , string Name , string Qty , string Opens , string NewOrder , string DayTrade)
		{

			// Steps run in a fixed order: risk check, API readiness, then sending; a failed or
			// throwing risk check returns before anything is sent.
			bool orderResult = false;
			string errortext="";



			try
			{
				#region === 風控 ===

				try
				{
					#region 先檢查風控
					// When needRMCheck is false the order goes straight to the send step.
					if ( DALREBEX.GALDELOR.RM.RMCheck.needRMCheck ) 
					{
						#region tisc001.asp

						DateTime dt_stopOrder_01 = DateTime.Now;

						string v_ID_IN="";
						string v_Begin_Account_IN="";
						string v_Commodity_ID_IN="";
						string v_Settle_Date_IN;
						string v_Qnty_IN;
						string v_Price_IN;
						string v_OrderSide_IN;
						string v_Option_Right_IN;
						string v_Call_Put_Side_IN;


						// The first seven characters of xmlUserID become the ID and characters 7
						// to 9 the account; a shorter ID leaves the matching value empty, so a
						// nine-character ID yields an ID but no account.
						if ( ClientLogin.CurrentClientLogin.xmlUserID.Length >= 7)  v_ID_IN = ClientLogin.CurrentClientLogin.xmlUserID.Substring(0,7);
						if ( ClientLogin.CurrentClientLogin.xmlUserID.Length >= 10) v_Begin_Account_IN = ClientLogin.CurrentClientLogin.xmlUserID.Substring(7,3);
						// Only TIM commodities pass their own ID. Every other exchange is mapped
						// through fenrenoSwitch.
						if ( qb.fKey.StringExchangeID == "TIM" ) 
						{
							v_Commodity_ID_IN =  qb.fKey.StringCommodityID ;
						}
						else
						{
							v_Commodity_ID_IN = fenrenoSwitch.getCommodityID(qb);                                     
						}
						v_Settle_Date_IN = qb.SettingDate;
						v_Qnty_IN = Qty.ToString();
						v_Price_IN = qb.OrderPrice;
						v_OrderSide_IN = Name;
						// StrikePrice is divided by 10000 as a double before conversion, so 180000
						// becomes "18".
						v_Option_Right_IN = System.Convert.ToString(qb.fKey.StrikePrice/10000d);
						v_Call_Put_Side_IN = qb.fKey.StringOption; 

						string riskLog = "送單內容: \t" + v_ID_IN + "\t,\t" + v_Begin_Account_IN + "\t,\t" + v_Commodity_ID_IN + "\t,\t" + v_Settle_Date_IN + "\t,\t" + v_Qnty_IN + "\t,\t" + v_Price_IN + "\t,\t" + v_OrderSide_IN + "\t,\t" + v_Option_Right_IN + "\t,\t" + v_Call_Put_Side_IN;

						bool flagRMCheck;

						
						string rmCheckError="";

						// rmCheckError is filled by the check and added to both the log and the
						// message when it fails.
						flagRMCheck = DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(  v_ID_IN,
							v_Begin_Account_IN,
							v_Commodity_ID_IN,
							v_Settle_Date_IN,
							v_Qnty_IN,
							v_Price_IN,
							v_OrderSide_IN,
							v_Option_Right_IN,
							v_Call_Put_Side_IN ,
							ref rmCheckError);


						// The check's duration in milliseconds is appended to riskLog, which goes
						// to the RMCheck log whether the check passes or fails.
						DateTime dt_stopOrder_02 = DateTime.Now;
						System.TimeSpan stopOrder_span = dt_stopOrder_02 - dt_stopOrder_01;
						riskLog += "\t\tdiff=" + stopOrder_span.TotalMilliseconds;

						if (! flagRMCheck) 
						{
							riskLog += "\t送單風控 : 失敗  \t" + rmCheckError;
							Jalnotec.Common.EventLogs.WriteLog( riskLog , "RMCheck");

							MessageBox.Show( "送單風控 : 失敗 " + rmCheckError);
							return ;
						}
						else 
						{
							Jalnotec.Common.EventLogs.WriteLog( riskLog , "RMCheck");
						}
						#endregion


					}
					#endregion
				}
				catch ( Exception ex )
				{
					// An exception during the risk check also blocks the order, after logging and
					// showing the exception text.
					Jalnotec.Common.EventLogs.WriteLine(  "stoporder_StopOrderEvent(...) chkecRM Exception : " + ex.ToString()  );	
					MessageBox.Show("檢查送單風控錯誤：" + ex.ToString() );
					return;
				}

				#endregion


				// sendorderapi is created on first use; SendOrderAPI_ready must then report ready,
				// otherwise the order is only logged and dropped.
				if ( sendorderapi == null )
				{
					InitializeSendOrderAPI();
				}

				if ( !SendOrderAPI_ready( ref errortext ) )
				{
					Jalnotec.Common.EventLogs.WriteLine("觸價停損下單送出下單資訊失敗 : " + errortext + " : \t" + qb.fKey.GetID() + "\t" + qb.Name +"\t" + Name  + "\t價格:"+ qb.OrderPrice + "\t口數:" + Qty + "\tOpens:" + Opens + "\tNewOrder:" + NewOrder + "\tDayTrade:" + DayTrade );
					return;
				}

				// The account comes from CurrentClientLogin.Actno, not from the event arguments.
				orderResult = sendorderapi.SendOrder( qb , Name , Qty, Opens , NewOrder , DayTrade  , Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno );

				#region === 播放下單音效 ===

				try
				{
					// The send sound plays whenever the user enabled it and the buffer exists,
					// whatever orderResult is; a sound failure is logged without affecting the
					// order.
					if (this.UserInfo.EnableAlarmAudio_SendOrder)
					{
						if (this.sound_sendOrder_direct_buffer != null)
						{
							this.sound_sendOrder_direct_buffer.Play(0,Microsoft.DirectX.DirectSound.BufferPlayFlags.Default);
						}
					}
				}
				catch ( Exception ex )
				{
					Jalnotec.Common.EventLogs.WriteLine(  "stoporder_StopOrderEvent(...) sound Exception : " + ex.ToString()  );
				}
				#endregion

				QuotationBoard stopqb = qb;

				// Failure is marked by adding 失敗; errortext holds only what SendOrderAPI_ready
				// left in it, since SendOrder does not fill it.
				Jalnotec.Common.EventLogs.WriteLine("觸價停損下單送出下單資訊" + (orderResult ? "" : "失敗") + errortext + " : \t" + stopqb.fKey.GetID() + "\t" + stopqb.Name + "\t" + Name + "\t價格:"+ stopqb.OrderPrice + "\t口數:" + Qty + "\tOpens:" + Opens + "\tNewOrder:" + NewOrder + "\tDayTrade:" + DayTrade );
				if (!orderResult)
				{
					MessageBox.Show(this,"觸價停損下單送出下單資訊失敗\n" + errortext,"通知");
				}

			}
			catch ( Exception ex )
			{
				// Any other exception in this handler goes to the error log only, with nothing
				// shown to the user.
				Jalnotec.Common.EventLogs.WriteErrorLog(  "觸價停損下單元件之下單事件 : " + ex.ToString()  );
			}
			
	

		}

		/// <summary>
		/// Brings an existing CNetForm back to normal state and activates it instead of opening a
		/// second one.
		/// </summary>
		private void menuItem8_Click(object sender, System.EventArgs e)
		{

			Form cnetform = FindFormName("CNetForm");
			if ( cnetform != null ) 
			{
				cnetform.Activate();
				cnetform.WindowState = FormWindowState.Normal;
				return;
			}

			OpenCNet_Form();

		}

		/// <summary>
		/// Returns true when any process is named exactly OMSProcess (process names carry no .exe);
		/// an error while listing processes yields false.
		/// </summary>
		private bool CheckOMSProcessRunning()
		{

			try
			{
				Process[] processes;
				
				processes = Process.GetProcesses();
				
				foreach ( Process p in processes )
				{
					if ( p.ProcessName == "OMSProcess" )
					{
						return true;
					}
				}
			} 
			catch ( Exception ex )
			{
				EventLogs.WriteLine(  "CheckOMSProcessRunning() : " + ex.ToString()  );
			}

			return false;

		}


		/// <summary>
		/// Starts OMSProcess.exe in the OMSProcess folder beside the executable directory, passing
		/// -ip and -port only when an IP is set and the port is positive, giving for example " -ip
		/// host -port 9000"; otherwise the argument string is empty.
		/// </summary>
		private void StartOMSProcess()
		{

			string param = "";

			if ( DALREBEX.GALDELOR.GlobalVInfo.Network.OMSServer_IP != "" 
				&& DALREBEX.GALDELOR.GlobalVInfo.Network.OMSServer_PORT > 0 ) 
			{
				param = param + " -ip "+ DALREBEX.GALDELOR.GlobalVInfo.Network.OMSServer_IP;
				param = param + " -port " + DALREBEX.GALDELOR.GlobalVInfo.Network.OMSServer_PORT;
			}


			try
			{

				EventLogs.WriteLine("StartOMSProcess...");

				Process psOMSProcess = new Process();

				psOMSProcess.StartInfo.WorkingDirectory = AppSets.ExecuteDirectory +"\\..\\OMSProcess";

				psOMSProcess.StartInfo.FileName = "OMSProcess.exe";

		
				psOMSProcess.StartInfo.Arguments = param;

				psOMSProcess.Start();

			} 
			catch ( Exception ex )
			{
				EventLogs.WriteLine(  "StartOMSProcess Exception : " + ex.ToString()  );
			}
			
		}


		/// <summary>
		/// Sends a close request to the main window of the first running OMSProcess and returns;
		/// Close only frees this app's handle to it, and the method does not wait for the process
		/// to exit.
		/// </summary>
		private void StopOMSProcess()
		{

			try
			{

				Process[] processes;

				processes = Process.GetProcesses();
				
				for (int i = 0 ; i < processes.Length ; i++)
				{
					try
					{
						// HasExited skips processes that ended after the list was taken; an error
						// on one process is logged and the loop continues.
						if ( processes[i].ProcessName == "OMSProcess" && !processes[i].HasExited )
						{
							EventLogs.WriteLine("StopOMSProcess() 關閉OMSProcess.exe " );
							Console.WriteLine("1 CloseMainWindow() " + DateTime.Now.ToString("HH:mm:ss.fff") );
							processes[i].CloseMainWindow();
							Console.WriteLine("2 CloseMainWindow() " + DateTime.Now.ToString("HH:mm:ss.fff") );
							processes[i].Close();
							Console.WriteLine("3 Close() " + DateTime.Now.ToString("HH:mm:ss.fff") );
							return;
						}
					}
					catch ( Exception ex )
					{
						EventLogs.WriteLine(  "StopOMSProcess() loop exception : " + ex.ToString()  );
					}
				}


			}
			catch ( Exception ex )
			{
				EventLogs.WriteLine(  "StopOMSProcess() : " + ex.ToString()  );
			}
		}

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			OpenFlashOrder5_Form();
		}



		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			OpenSimpleOrderForm();
		}




		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			OpenQuoteWaveForm();
		}

		private void menuItem12_Click(object sender, System.EventArgs e)
		{
			OpenChangePassword();
		}

        private void menuItem13_Click(object sender, EventArgs e)
        {
            // Each click opens a new, non-modal Form_RM_parameter.
            var form = new Form_RM_parameter();
            form.Show();
        }

        private void menuItem15_Click(object sender, EventArgs e)
        {
            var mi = (MenuItem)sender;
            openMTK334(10, 20, 800, 550);
        }


		/// <summary>
		/// Applies the given bounds only when openMTK334() returns a form.
		/// </summary>
		private void openMTK334(int left,int top,int width,int height)
		{
			Form frm = openMTK334();
			if (frm != null)
			{
				frm.Left = left;
				frm.Top = top;
				frm.Width = width;
				frm.Height = height;
			}
		}

		private Form openMTK334()
		{
			Form frm = null ;
			return frm;
		}

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			OpenOrderSmallForm();
		}

		private void menuItem16_Click(object sender, System.EventArgs e)
		{
			openStockIndeInfo();
		}

		/// <summary>
		/// Each click shows a new news form, centered and topmost.
		/// </summary>
		private void mItemRuterNews_Click(object sender, System.EventArgs e)
		{
			var mod=new WFApNews.FormNews() ;
			mod.StartPosition=FormStartPosition.CenterParent;
			mod.TopMost=true;
			mod.Show();
		}


		/// <summary>
		/// Width and height 0 select the automatic size, and 100, 100 are passed as left and top.
		/// </summary>
		private void openStockIndeInfo()
		{
			openStockIndeInfo(0,0,100,100,null);
		}

		/// <summary>
		/// Reuses an open StockIndexInfo window found by FindFormName; otherwise builds one around
		/// a PricingList, hooks SubForm_Closing and registers it with manageForms when that exists.
		/// </summary>
		private void openStockIndeInfo(int width,int height,int left,int top,Robot.FormLayout fl)
		{
			var frm = FindFormName("StockIndexInfo");
			if (frm != null)
			{
				frm.Show();
				return;
			}

			frm = new Form();
			var pl = new PricingList();
			frm.Controls.Add(pl);
			frm.Name = "StockIndexInfo";
			frm.Text = "大盤資訊";
			frm.Owner = this;
			frm.ShowInTaskbar = false;
			frm.ShowIcon = false;
			frm.WindowState = FormWindowState.Normal;
			frm.FormClosing += new FormClosingEventHandler(SubForm_Closing);
			frm.Show();

			// A zero width or height means automatic sizing: the PricingList's width and a height
			// of 100. Size and location are set after Show, so they override any placement done
			// while showing.
			if (width == 0 || height == 0)
			{
				frm.Size = new System.Drawing.Size(pl.Width, 100);
			}
			else
			{
				frm.Size = new Size(width, height);
			}
			frm.Location = new Point(left, top);

			if (manageForms != null) manageForms.Add(frm, frm.Text);
		}

		/// <summary>
		/// Creates the shared specOrderProcess when either the Monitoring or the FpAutoPatch right
		/// is not 禁止; both handlers are attached before Start so they are in place when it starts.
		/// </summary>
		private void createSpecOrderProcess()
		{
			if ( ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Monitoring)  
				!= ClientLogin.SpecFuncRightLevel.禁止  
			|| ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FpAutoPatch)  
				!= ClientLogin.SpecFuncRightLevel.禁止 ) 
			{
				specOrderProcess = new DALREBEX.GALDELOR.GlobalVInfo.SpecOrderProcess(this.netClient);
				specOrderProcess.OrderListChangedEvent += 
					new DALREBEX.GALDELOR.GlobalVInfo.SpecOrderDB.OrderListChangedHandler(
					specOrderProcess_OrderListChangedEvent);

				specOrderProcess.FlashOrderEvent +=
					new DALREBEX.GALDELOR.GlobalVInfo.SpecOrderProcess.FlashOrderEventHandler(specOrderProcess_FlashOrderEvent);
				
				specOrderProcess.Start();
			}
		}



		private void menuItem17_Click(object sender, System.EventArgs e)
		{
			openSpecOrderMonitor();
		}

		private void openSpecOrderMonitor()
		{
			openSpecOrderMonitor(0,0,100,100,null);
		}

		private void openSpecOrderMonitor(int width,int height,int left,int top,Robot.FormLayout fl)
		{

			// Refused with a message only when both rights are 禁止, the mirror of the condition in
			// createSpecOrderProcess.
			if ( ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Monitoring)  
				== ClientLogin.SpecFuncRightLevel.禁止  
				&& ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FpAutoPatch)  
				== ClientLogin.SpecFuncRightLevel.禁止 ) 
			{
				MessageBox.Show("無此權限" );
				return;
			}


			Form frm = new Form();

			// The process is created on demand and shared: every monitor window opened here wraps
			// the same specOrderProcess, while specOrderMoniter refers to the latest monitor.
			if (specOrderProcess == null)
			{
				createSpecOrderProcess();
			}
			specOrderMoniter = new SpecOrderMonitor(specOrderProcess);
			specOrderMoniter.StopProgEvent += new SpecOrderMonitor.StopProgHandler(specOrderMoniter_StopProgEvent);
			specOrderMoniter.Dock = DockStyle.Fill;
			frm.Controls.Add(specOrderMoniter);

			frm.Owner = this;
			frm.Text = "特殊單監控";
			frm.Name = "SpecOrderMonitor";
			frm.ShowInTaskbar = false;
			frm.ShowIcon = true;
			frm.FormClosing += new FormClosingEventHandler(SubForm_Closing);
			frm.Show();

			// With zero width or height, as from openSpecOrderMonitor(), the window takes the
			// monitor control's size.
			if (width == 0 || height == 0)
			{
				frm.Size = new Size(specOrderMoniter.Width, specOrderMoniter.Height);
			}
			else
			{
				frm.Size = new Size(width, height);
			}
		}


		/// <summary>
		/// Stops the shared specOrderProcess, which every open monitor uses, and always reports
		/// true.
		/// </summary>
		private bool specOrderMoniter_StopProgEvent()
		{
			specOrderProcess.Stop();
			return true;
		}

		private void menuItem18_Click(object sender, System.EventArgs e)
		{

			Form frmSetup = new TaiFexOrderChannel_SetupForm();

			frmSetup.Left = 100;
			frmSetup.Top = 100;
			frmSetup.ShowInTaskbar = false;
			frmSetup.ShowIcon = true;

			// ShowDialog blocks until the setup window is closed.
			frmSetup.ShowDialog();


		}

		private void menuItem_ReCover_Click(object sender, System.EventArgs e)
		{

			// Cancel leaves everything as is; OK starts RecoverProcess.exe from the executable
			// directory, waits one second and then closes and disposes this form.
			if ( MessageBox.Show("是否要執行線上復原程式版本(本程式將自動關閉)?","系統訊息",MessageBoxButtons.OKCancel,MessageBoxIcon.Question) == DialogResult.Cancel ) 
			{
				return;
			}

			try
			{


				EventLogs.WriteLine("Start Recover Process...");
				Process psRecover = new Process();

				psRecover.StartInfo.WorkingDirectory = AppSets.ExecuteDirectory;

				psRecover.StartInfo.FileName = "RecoverProcess.exe";

				psRecover.Start();

				// Sleep runs on the calling thread, so the form does not respond during that
				// second.
				Thread.Sleep(1000);

				this.Close();
				this.Dispose();
			} 
			catch ( Exception ex )
			{
				MessageBox.Show("線上復原程式版本失敗!","系統執行失敗",MessageBoxButtons.OK,MessageBoxIcon.Stop );
				EventLogs.WriteLine(  "StartOMSProcess Exception : " + ex.ToString()  );
			}

		}

		private void panelCenter_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		/// <summary>
		/// Holds state for one news list view: kind selector, result grid, selected kind, refresh
		/// timer and the last query time, which starts as an empty string.
		/// </summary>
		private class CapitalNewsState
		{
			private string mLastQueryTime = "";

			public string LastQueryTime
			{
				get
				{
					return mLastQueryTime;
				}
				set
				{
					mLastQueryTime = value;
				}
			}

			private System.Windows.Forms.ComboBox mNewsKindBox;
			private System.Windows.Forms.DataGrid mNewsBox;
			private string mKind;
			private System.Timers.Timer mNewsTimer;

			public System.Timers.Timer NewsTimer
			{
				get
				{
					return mNewsTimer;
				}
				set
				{
					mNewsTimer = value;
				}
			}

			public string Kind
			{
				get
				{
					return mKind;
				}
				set
				{
					mKind = value;
				}
			}
		public CapitalNewsState()
		{
		}
		public System.Windows.Forms.ComboBox NewsKindBox
		{
			get
			{
				return mNewsKindBox;
			}
			set
			{
				mNewsKindBox = value;
			}
		}
		public System.Windows.Forms.DataGrid NewsBox
		{
			get
			{
				return mNewsBox;
			}
			set
			{
				mNewsBox = value;
			}
		}
		};

		private class CapitalNewsKind
		{
			public string Kind;
			public string Text;

			/// <summary>
			/// Returning Text makes list controls such as a ComboBox show the caption instead of
			/// the type name.
			/// </summary>
			public override string ToString()
			{
				return this.Text;
			}
		}

		private class CapitalNews
		{
			public string Id;
			public string Title;
			public string NewsDate;
			public string Url;

			/// <summary>
			/// Display text is the date, four spaces, then the title.
			/// </summary>
			public override string ToString()
			{
				return this.NewsDate + "    " + this.Title;
			}
		}
	
		#region === Form Layout ===

	    /// <summary>
	    /// Marked serializable, so every field type, including objects added to the lists, must be
	    /// serializable for formatter serialization to succeed; the lists exist from construction,
	    /// so AddFrame and AddForm work at once.
	    /// </summary>
	    [Serializable]
		public class LayoutState
		{
			public int Width;
			public int Height;
			public int Left;
			public int Top;
			public ArrayList FrameLayoutList = new ArrayList();
			public ArrayList FormLayoutList = new ArrayList();

			public LayoutState(int width,int height,int left,int top)
			{
				this.Width = width;
				this.Height = height;
				this.Left = left;
				this.Top = top;
			}

			public void AddFrame(FrameLayout fl)
			{
				FrameLayoutList.Add(fl);
			}

			public void AddForm(FormLayout fl)
			{
				FormLayoutList.Add(fl);
			}
		}

	    [Serializable]
		public partial class FrameLayout
		{
			/// <summary>
			/// Bounds, dock, parent name and content of one frame; as a serializable type, fields
			/// such as QuotationBoard and TechLineParameter must also be serializable for the frame
			/// to serialize.
			/// </summary>
			public int Width;
			public int Height;
			public int Left;
			public int Top;

			public String Name;
			public DockStyle dock;
			public String Father;
			public bool HasRenewButton;
			public bool RenewButton;

			public string LastTradeName;

			public Jalnotec.Stocks.QuotationBoard key;
			public UserDefine.QuotationBoardControl_memory.IndexbyType quotationlisttype;
			public TechLineParameter techpara;
			public TechTypes[] techtype;
		}

		#endregion



	}
}
