/*
 * Start-up and shutdown steps for the main form. They restore the window layout from a saved
 * binary file or fall back to a three-pane default, and load the user's chosen-products list,
 * generating it from futures data when it is missing. They also end other processes of the same
 * name, copy chart colours into the charting library, and pick the UI language while building a
 * language menu. The rest read settings, colours and market data, and log out every client
 * session. Each step catches and logs its own exceptions so one failure does not stop the rest.
 * SetupKlineColor reads the Colors fields, so it gets the colour file's values only after
 * InitializeParameter has read that file.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Data.SqlClient;
using System.Globalization;
using System.Configuration;
using Jalnotec.UI;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using DALREBEX.Win32;
namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
		#region 初始化最後一次退出程式時的畫面配置狀態
		/// <summary>
		/// 初始化使用上一次離開程式時所儲存的最後畫面
		/// </summary>
		private void InitializeLastLayout()
		{
			try
			{
				// Relative paths like this resolve against the process's current working
				// directory.
				if (File.Exists("Data\\MainLayout.bin"))
				{
					LoadDefaultLayout("Data\\MainLayout.bin");
				}
				else
				{
					WindowState = FormWindowState.Maximized;
					ChangeLayout(RobotForm.LayoutStyle.Three);
				}
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("初始化上一次離開程式時所儲存的最後畫面 : " 
					+ ex.Message + "\t改load LayoutStyle.Three");
				// This fallback after a failed load applies the three-pane style but leaves
				// WindowState as it was.
				try
				{
					ChangeLayout(RobotForm.LayoutStyle.Three);
				}
				catch(Exception exx)
				{
					EventLogs.WriteErrorLog("改load LayoutStyle.Three Exception : " + exx.Message);
				}
			}
		}
		#endregion

		#region 初始化使用者自選商品
		/// <summary>
		/// 初始化使用者自選商品
		/// </summary>
		private void InitializeUserChooseList()
		{
			bool dtChooseEmpty = false;
			try
			{
				if (File.Exists("UserChooseList.xml"))
				{//使用者自選商品檔(UserChooseList.xml)尚存在
					// The XML is read only when the dataset is missing or has no tables, so a list
					// already in memory is kept; ReadSchema uses the schema stored in the file.
					if(dsUserChooseGood == null ||
						(dsUserChooseGood != null && dsUserChooseGood.Tables.Count <=0))
					{
						if (dsUserChooseGood == null)
						{
							dsUserChooseGood = new DataSet();
						}
						dsUserChooseGood.ReadXml("UserChooseList.xml", System.Data.XmlReadMode.ReadSchema);
					}
					// A file that exists but yields no tables is treated the same as a missing
					// file.
					if (dsUserChooseGood != null && dsUserChooseGood.Tables.Count > 0 )
					{
						dtChooseEmpty = false;
					}
					else
					{
						dtChooseEmpty = true;
					}
				}
				else
				{//使用者自選商品檔(UserChooseList.xml)不存在
					dtChooseEmpty = true;
				}
				if (dtChooseEmpty)
				{//無使用者自選商品檔(UserChooseList.xml)時
					EventLogs.WriteLine("無使用者自選商品檔(UserChooseList.xml)");
					EventLogs.WriteLine("自動產生使用者自選商品檔(UserChooseList.xml)");
					// Futures data is loaded lazily; if it is still null afterwards, the method
					// returns early and ReLoadQuotationInformation is not called.
					if (dtTaiwanFuture == null)
					{//讀取台灣期貨資訊檔
						ReadTaiwanFutureData();
					}
					if (dtTaiwanFuture == null)
					{
						EventLogs.WriteErrorLog("初始化讀取自選股時，無法產生dtTaiwanFuture");
						return ;
					}

					//重新排序
					DataTable dtChooseTemp = new DataTable("dtdefChoose");
					// The temporary table is filled by the Taiwan and then the world sort calls
					// before MakeUserChooseList writes the new list from it.
					SortStock_TaiwanFuture(ref dtChooseTemp);
					SortStock_WorldFuture(ref dtChooseTemp);										
					
					MakeUserChooseList(ref dtChooseTemp);//產生新的使用者自選商品檔				
				}
				// This runs whether the list was read from the file or newly generated.
				ReLoadQuotationInformation();
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("初始化讀取自選股時，" + ex.Message);
				MessageBox.Show("自選股損毀或是不存在\\n" + ex.Message);
			}
		}
		#endregion

		#region 關閉畫面
		/// <summary>
		/// 關閉多餘的輪播程式
		/// </summary>
		private void RemoveRobot()
		{
			try
			{
				Process mcp = Process.GetCurrentProcess();
				// Every other process with this name is killed; the current one is kept by
				// comparing Ids, and any exception ends the loop silently.
				Process[] myProcess = Process.GetProcessesByName("Robot");
				for (int i=0 ; i<myProcess.Length ; i++) 
				{
					if (myProcess[i].Id != mcp.Id)
					{
						myProcess[i].Kill();
					}
				}
			}
			catch(Exception)
			{
				return ;
			}
			
		}
		
		#endregion

		#region 初始設定K線應用程式之顏色
		/// <summary>
		/// 初始設定K線應用程式之顏色
		/// </summary>
		private void SetupKlineColor()
		{
			TechLine.ColorSettings.ColorDateTimeTextInner			= Colors.kline_DateFontEx;
			TechLine.ColorSettings.ColorDateTimeTextOuter			= Colors.kline_DateFontEx2;
			TechLine.ColorSettings.ColorPriceMarkLine				= Colors.kline_TrueLine;
			TechLine.ColorSettings.ColorPriceMarkText				= Colors.kline_MarkFont;
			TechLine.ColorSettings.ColorSineLine					= Colors.kline_sine;
			TechLine.ColorSettings.ColorTitleBackgroundRealTime		= Colors.kline_LogoBackRT;
			TechLine.ColorSettings.ColorTitleBackground				= Colors.kline_LogoBack;
			TechLine.ColorSettings.ColorSonTitleText				= Colors.kline_SonWindowLogo;
			TechLine.ColorSettings.ColorBackground					= Colors.kline_AppletBack;
			TechLine.ColorSettings.ColorCrossCursor					= Colors.kline_Cross;
			TechLine.ColorSettings.ColorDateTimeLine				= Colors.kline_DateLine;
			TechLine.ColorSettings.ColorDateTimeText				= Colors.kline_DateFont;
			TechLine.ColorSettings.ColorInfoText					= Colors.wave_colorcompany;
			TechLine.ColorSettings.ColorPriceDown					= Colors.DownText;
			TechLine.ColorSettings.ColorPriceEqual					= Colors.EqualText;
			TechLine.ColorSettings.ColorPriceHigh					= Colors.MaxUpLimitText;
			TechLine.ColorSettings.ColorPriceLow					= Colors.MaxDownLimitText;
			TechLine.ColorSettings.ColorWaveBackground				= Colors.kline_PictureFrame;
			TechLine.TechLineControl.TechLinePriceHighLowVisible	= false;
		}
		#endregion

		#region  初始化當地語系 : 讀入語系檔 , 產出之後所有語系 menu
		/// <summary>
		/// 初始化當地語系
		/// </summary>
		private void InitializeLocalString()
		{
			string str = "";			
			try
			{				
				// The lower-cased UI culture is accepted only if it is zh-tw or en-us; for
				// example, "ja-JP" becomes "ja-jp" and falls back to "zh-tw".
				AppSets.LanguageCulture	= CultureInfo.CurrentUICulture.Name.ToLower();
				EventLogs.WriteLine("LanguageCulture = " + AppSets.LanguageCulture);
				if((AppSets.LanguageCulture != "zh-tw") && (AppSets.LanguageCulture != "en-us"))
				{
					AppSets.LanguageCulture = "zh-tw".ToLower();
				}				
				str  = "Language\\" + AppSets.LanguageCulture + ".resources";								
				Jalnotec.Common.LocalString.ReadRobotString(str);																
				//讀入所有語系檔				
				string[] theFiles = Directory.GetFiles("Language\\","*.resources");				
				// The array has one slot per file, but slots for skipped files stay null and only
				// built items are added to the menu.
				MenuItem[] theMenuItems = new MenuItem[theFiles.Length];				
				for(int index=0;index<theFiles.Length;index++)
				{
					if(theFiles[index].Length > 19)
					{
						// Path is "Language\\" (9 chars) + culture + ".resources" (10 chars), so
						// 19 is the fixed part; the culture is the file's name, "en-us" for
						// "Language\\en-us.resources". Shorter names are skipped.
						string s = Path.GetFileNameWithoutExtension(theFiles[index]);					
						switch (s.ToLower())
						{
							case "zh-tw":
								theMenuItems[index]	= new MenuItem("中文("+s+")",new EventHandler(miLanguage_Click));	
								break;
							case "en-us":
								theMenuItems[index]	= new MenuItem("English("+s+")",new EventHandler(miLanguage_Click));
								break;
							default:
								// Any other culture file gets the Chinese label.
								theMenuItems[index]	= new MenuItem("中文("+s+")",new EventHandler(miLanguage_Click));
								break;
						}
									
						// The check uses the real system UI culture, not the fallback, so on a
						// ja-JP system no item is checked even though zh-tw strings were loaded.
						if(s.ToUpper() == CultureInfo.CurrentUICulture.Name.ToUpper())
						{
							theMenuItems[index].Checked = true;
						}						
						menuItemLanguage.MenuItems.Add(theMenuItems[index]);
					}
				}
				// Only en-us needs the main menu updated; zh-tw keeps the menu as built.
				switch (AppSets.LanguageCulture)					
				{
					case "zh-tw":					
						break;
					case "en-us":
						UpdateMainMenuTest();
						break;
				}				
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("初始化當地語系 : " + ex.Message);
			}					
		}
		#endregion	

		#region 初始化各種參數
		/// <summary>
		/// 初始化各種參數
		/// </summary>
		private void InitializeParameter()
		{
			//初始化 WindowState
			try
			{
				
				// Any value other than "Maximized" gives Normal; if loading fails, WindowState is
				// left unchanged.
				AppSets appSets = AppSets.LoadXml("Data\\AppSets.xml");
				if (appSets.CloseWindowState == "Maximized")
				{
					this.WindowState = FormWindowState.Maximized;
				}
				else
				{
					this.WindowState = FormWindowState.Normal;
				}
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("讀入AppSets:"+ ex.Message );
			}

			//初始化顏色
			try
			{
				// The window-state, colour and market blocks are independent, so a failure in one
				// still lets the others run.
				Colors.ReadInformations(AppSets.ColorFileName);
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("顏色初始化:"+ ex.ToString() );
			}
			
			//初始化市場檔 
			try
			{
				FutureMarkets.ReadXml("Data\\Market.xml");
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("讀入市場資料:"+ ex.Message);
			}

			// This is outside any try; a missing key makes AppSettings return null, leaving only
			// the relative suffix.
			mWebNewsURL = ConfigurationManager.AppSettings["GraphServerURI"] + "ForAP/RealTimeNews/NewsSubjectAll.htm";
		}
		#endregion	
		
		#region Windows 窗體設計工具產生的程式碼
		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			try
			{
				// The tray icon is hidden first so it does not remain in the notification area
				// after the form is disposed.
				if (this.notifyIconRobot != null)
				{
					this.notifyIconRobot.Visible = false;
				}
			
				if( disposing && (this.components != null) )
				{
					components.Dispose();
				}
				base.Dispose( disposing );
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("主程式Dispose事件 : " + ex.ToString());
			}
			
		}

		#endregion

		#region : 登出 :
		private void Logout()
		{
			// With no sessions or a logout already done, the flag is set and the method returns,
			// so repeated calls do nothing.
			if (ClientLogin.ClientLoginList.Count <= 0 || isLogout)
			{
				isLogout =true;
				return;
			}
			try
			{
				// The count only caps the number of passes; each pass takes
				// ClientLogin.CurrentClientLogin rather than indexing the list, and stops once it
				// is null.
				int count = ClientLogin.ClientLoginList.Count;
				ClientLogin clt = null;
				for (int i = 0; i < count; i++)
				{
					clt = ClientLogin.CurrentClientLogin;
					if (clt == null)
					{
						break;
					}
					EventLogs.WriteSecurity(clt.LoginName + " 登出...i="+i +"\tlen="+count);
					try
					{
						// Stopping the report client and logging out are guarded separately, so a
						// failure in either still lets the other and the remaining sessions run.
						clt.reportClient.Stop();
					}
					catch (Exception ex)
					{
						EventLogs.WriteLine("Logout() foreach reportClient.Stop() Exception : " + ex.ToString());
					}


					try
					{
						clt.Logout();
					}
					catch (Exception ex)
					{
						EventLogs.WriteLine("Logout() foreach Logout() Exception : " + ex.ToString());
					}
					
				}
			}
				
			catch (Exception ex)
			{
				EventLogs.WriteLine("Logout() Exception : " + ex.ToString());
			}
			finally
			{								
					// Runs even if the loop threw: the static session references are cleared, a
					// non-empty list is replaced with a new Hashtable, and isLogout is set.
					ClientLogin.RealClientLogin = null;
					ClientLogin.CurrentClientLogin = null;
					if (ClientLogin.ClientLoginList.Count > 0)
					{
					
						ClientLogin.ClientLoginList = new Hashtable();
					}
					isLogout = true;
				
			}
		}
		#endregion
	}
}
