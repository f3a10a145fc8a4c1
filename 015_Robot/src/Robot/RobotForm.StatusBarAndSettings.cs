/*
 * Prepares the main window at start-up: the status bar icons and panels, the window title, the
 * market flags and reference lists read from configuration and XML files, and the saved user
 * settings with their alert sounds. InitializeMainFormResources fills StateBarIcons, which
 * InitializeStateBar, ClearStateBarIcons and updateStatusBar then index by fixed positions, so any
 * slot left unloaded stays null and its panel shows no icon. The status bar methods read the
 * AppSets market flags that InitAppSets sets, so the flags must be set before the bar is built for
 * the server icons to appear. InitializeUserSetup restores a BinaryFormatter-serialized
 * UserInformation and builds one DirectSound device and buffer per enabled alert sound.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Data;
using System.IO;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using DALREBEX.GALDELOR;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;
using Microsoft.DirectX.DirectSound;
using static Jalnotec.Client.ClientLogin;
using Jalnotec.Common;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.UI;


namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
		private void InitializeMainFormResources()
		{
			#region 載入圖示

			// Holds 38 slots. Resource names that match no case below are ignored, and any
			// expected name that is absent leaves its slot null.
			StateBarIcons = new Icon[38];

			try
			{
				// The path is relative, so it resolves against the current working directory
				// rather than the executable's folder. If the file is missing the constructor
				// throws, the catch logs it, and every slot stays null.
				System.Resources.ResourceReader textResource=new System.Resources.ResourceReader("Image\\MainForm.resources");
				System.Collections.IDictionaryEnumerator IteratorResources=textResource.GetEnumerator();
				while(IteratorResources.MoveNext())
				{
					string ResourceName=IteratorResources.Key.ToString();
					// Names are matched exactly and case-sensitively. Each server uses an even
					// slot for linked and the next odd slot for lost link: stock 0/1, Taiwan
					// futures 2/3, world futures 4/5, report 6/7. LayoutNN goes to 8+2*(NN-1) and
					// its "_on" form goes to the slot after it, so Layout05 maps to 16 and
					// Layout05_on to 17. VIP uses 32/33, alarm music uses 34 for on and 35 for
					// off, and OMS uses 36 for connected and 37 for disconnected.
					switch (ResourceName)
					{
						case "StockServerLinked.ico" :
							StateBarIcons[0]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "StockServerLoseLink.ico" :
							StateBarIcons[1]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "TaiwanServerLinked.ico" :
							StateBarIcons[2]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "TaiwanServerLoseLink.ico" :
							StateBarIcons[3]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "WorldServerLinked.ico" :
							StateBarIcons[4]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "WorldServerLoseLink.ico" :
							StateBarIcons[5]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "ReportServerLinked.ico" :
							StateBarIcons[6]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "ReportServerLoseLink.ico" :
							StateBarIcons[7]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "Layout01.ico" :
							StateBarIcons[8]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout01_on.ico" :
							StateBarIcons[9]=(System.Drawing.Icon)IteratorResources.Value;
							break;               
						case "Layout02.ico" :
							StateBarIcons[10]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "Layout02_on.ico" :
							StateBarIcons[11]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout03.ico" :
							StateBarIcons[12]=(System.Drawing.Icon)IteratorResources.Value;
							break; 
						case "Layout03_on.ico" :
							StateBarIcons[13]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout04.ico" :
							StateBarIcons[14]=(System.Drawing.Icon)IteratorResources.Value;
							break; 
						case "Layout04_on.ico" :
							StateBarIcons[15]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout05.ico" :
							StateBarIcons[16]=(System.Drawing.Icon)IteratorResources.Value;
							break;  
						case "Layout05_on.ico" :
							StateBarIcons[17]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout06.ico" :
							StateBarIcons[18]=(System.Drawing.Icon)IteratorResources.Value;
							break; 
						case "Layout06_on.ico" :
							StateBarIcons[19]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout07.ico" :
							StateBarIcons[20]=(System.Drawing.Icon)IteratorResources.Value;
							break; 
						case "Layout07_on.ico" :
							StateBarIcons[21]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout08.ico" :
							StateBarIcons[22]=(System.Drawing.Icon)IteratorResources.Value;
							break; 
						case "Layout08_on.ico" :
							StateBarIcons[23]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout09.ico" :
							StateBarIcons[24]=(System.Drawing.Icon)IteratorResources.Value;
							break; 
						case "Layout09_on.ico" :
							StateBarIcons[25]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout10.ico" :
							StateBarIcons[26]=(System.Drawing.Icon)IteratorResources.Value;
							break; 
						case "Layout10_on.ico" :
							StateBarIcons[27]=(System.Drawing.Icon)IteratorResources.Value;
							break;        
						case "Layout11.ico" :
							StateBarIcons[28]=(System.Drawing.Icon)IteratorResources.Value;
							break; 
						case "Layout11_on.ico" :
							StateBarIcons[29]=(System.Drawing.Icon)IteratorResources.Value;
							break;       
						case "Layout12.ico" :
							StateBarIcons[30]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "Layout12_on.ico" :
							StateBarIcons[31]=(System.Drawing.Icon)IteratorResources.Value;
							break; 
						case "VIPLayout.ico" :
							StateBarIcons[32]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "VIPLayout_on.ico" :
							StateBarIcons[33]=(System.Drawing.Icon)IteratorResources.Value;
							break;   
						case "AlarmMusic_On" :
                            StateBarIcons[34] = (System.Drawing.Icon)IteratorResources.Value;
							break;
						case "AlarmMusic_Off" :
							StateBarIcons[35]=(System.Drawing.Icon)IteratorResources.Value;
							break;
						case "OMS_connected.ico":
							StateBarIcons[36] = (System.Drawing.Icon)IteratorResources.Value;
							break;
						case "OMS_Disconnect.ico":
							StateBarIcons[37] = (System.Drawing.Icon)IteratorResources.Value;
							break;
					}
				}
				textResource.Close();
			}
			catch(System.Exception excp)
			{
				// Only the message is logged. Slots filled before the failure keep their icons.
				EventLogs.WriteErrorLog("取得資源檔"+excp.Message);
			}

			#endregion
		}
        
		/// <summary>
		/// 清除下端工具列中的圖示
		/// </summary>
		/// <remarks>清除工具列中的圖示,並且回復為未開啟時的圖程</remarks>
		private void ClearStateBarIcons()
		{
			// Puts layout panels 0–11 back to their off icons at slot 8+2i. For example, panel 3
			// gets slot 14 (Layout04). The comparison is by reference, so the icon is reassigned
			// only when a different Icon object is showing.
			for(int i=0;i<12;i++)
			{
				if(sBar.Panels[i].Icon!=StateBarIcons[8+i*2])
				{
					sBar.Panels[i].Icon=StateBarIcons[8+i*2];
				}
			}
		}

		/// <summary>
		/// 初始化下端的狀態列
		/// </summary>
		/// <remarks>可進行大小的調整及圖示切換,用以做為顯示目前的連線狀態</remarks>
		private void InitializeStateBar()
		{
			//初始化下端的狀態列

			//為狀態列加入新的位置區塊
			sBar.Panels.Add("");
			// Together with the Add just above, this creates 20 panels, indexes 0–19. Every later
			// index assumes the bar started with no panels. Calling this method twice would append
			// 20 more panels, and the fixed indexes would no longer point at the panels built
			// here.
			sBar.Panels.Add("");
			sBar.Panels.Add("");
			sBar.Panels.Add("");

			sBar.Panels.Add("");
			sBar.Panels.Add("");
			sBar.Panels.Add("");
			sBar.Panels.Add("");

			sBar.Panels.Add("");
			sBar.Panels.Add("");
			sBar.Panels.Add("");
			sBar.Panels.Add("");

			sBar.Panels.Add("");
			sBar.Panels.Add("");

			sBar.Panels.Add("");
			sBar.Panels.Add("");

			sBar.Panels.Add("");
			sBar.Panels.Add("");

			sBar.Panels.Add("");
			sBar.Panels.Add("");

			// Panels 0–11 are the twelve layout buttons. Each one is 25 wide, labelled "1" to
			// "12", and starts on its off icon (even slots 8 to 30).
			sBar.Panels[0].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[0].Width = 25;
			sBar.Panels[0].Icon=StateBarIcons[8];
			sBar.Panels[0].ToolTipText="1";
			sBar.Panels[0].Text="1";

			sBar.Panels[1].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[1].Width = 25;
			sBar.Panels[1].Icon=StateBarIcons[10];
			sBar.Panels[1].ToolTipText="2";
			sBar.Panels[1].Text="2";

			sBar.Panels[2].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[2].Width = 25;
			sBar.Panels[2].Icon=StateBarIcons[12];
			sBar.Panels[2].ToolTipText="3";
			sBar.Panels[2].Text="3";

			sBar.Panels[3].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[3].Width = 25;
			sBar.Panels[3].Icon=StateBarIcons[14];
			sBar.Panels[3].ToolTipText="4";
			sBar.Panels[3].Text="4";

			sBar.Panels[4].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[4].Width = 25;
			sBar.Panels[4].Icon=StateBarIcons[16];
			sBar.Panels[4].ToolTipText="5";
			sBar.Panels[4].Text="5";

			sBar.Panels[5].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[5].Width = 25;
			sBar.Panels[5].Icon=StateBarIcons[18];
			sBar.Panels[5].ToolTipText="6";
			sBar.Panels[5].Text="6";

			sBar.Panels[6].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[6].Width = 25;
			sBar.Panels[6].Icon=StateBarIcons[20];
			sBar.Panels[6].ToolTipText="7";
			sBar.Panels[6].Text="7";

			sBar.Panels[7].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[7].Width = 25;
			sBar.Panels[7].Icon=StateBarIcons[22];
			sBar.Panels[7].ToolTipText="8";
			sBar.Panels[7].Text="8";

			sBar.Panels[8].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[8].Width = 25;
			sBar.Panels[8].Icon=StateBarIcons[24];
			sBar.Panels[8].ToolTipText="9";
			sBar.Panels[8].Text="9";

			sBar.Panels[9].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[9].Width = 25;
			sBar.Panels[9].Icon=StateBarIcons[26];
			sBar.Panels[9].ToolTipText="10";
			sBar.Panels[9].Text="10";

			sBar.Panels[10].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[10].Width = 25;
			sBar.Panels[10].Icon=StateBarIcons[28];
			sBar.Panels[10].ToolTipText="11";
			sBar.Panels[10].Text="11";

			sBar.Panels[11].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[11].Width = 25;
			sBar.Panels[11].Icon=StateBarIcons[30];
			sBar.Panels[11].ToolTipText="12";
			sBar.Panels[11].Text="12";		

			// Panel 12 has no icon or text and only takes up 25 pixels of space.
			sBar.Panels[12].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[12].Width = 25;

			sBar.Panels[13].BorderStyle = StatusBarPanelBorderStyle.None;
			// Panel 13 is the only wide panel. ResizeStateBar and sBar_Resize later replace its
			// 400 with the width left over.
			sBar.Panels[13].Width = 400;
			sBar.Panels[13].ToolTipText="";

			// Panel 14 gets no label. Later its icon is set only when the stock market is enabled.
			sBar.Panels[14].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[14].Width = 25;

			sBar.Panels[15].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[15].Width = 25;
			// Labels for panels 15–17 are looked up through LocalString.GetString using the
			// Chinese text as the key.
			sBar.Panels[15].ToolTipText= Jalnotec.Common.LocalString.GetString("臺灣期貨伺服器");
			sBar.Panels[15].Text= Jalnotec.Common.LocalString.GetString("臺灣期貨伺服器");

			sBar.Panels[16].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[16].Width = 25;
			sBar.Panels[16].ToolTipText=Jalnotec.Common.LocalString.GetString("國際期貨伺服器");
			sBar.Panels[16].Text= Jalnotec.Common.LocalString.GetString("國際期貨伺服器");

			sBar.Panels[17].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[17].Width = 25;
			sBar.Panels[17].ToolTipText=Jalnotec.Common.LocalString.GetString("回報伺服器");
			sBar.Panels[17].Text= Jalnotec.Common.LocalString.GetString("回報伺服器");

			sBar.Panels[18].BorderStyle = StatusBarPanelBorderStyle.None;
			// The alarm music toggle starts on slot 35, the off icon.
			sBar.Panels[18].Icon=StateBarIcons[35];
			sBar.Panels[18].Width=25;
			sBar.Panels[18].ToolTipText="警示音樂開關";
			sBar.Panels[18].Text="警示音樂開關";

			// Panel 19 stays blank until updateStatusBar decides whether to show the OMS status.
			sBar.Panels[19].BorderStyle = StatusBarPanelBorderStyle.None;
			sBar.Panels[19].Width = 25;

			// The handler measures the form's width rather than the bar's. Panel widths therefore
			// follow the window.
			sBar.Resize+=new EventHandler(sBar_Resize);

			try
			{
				// Each enabled server panel starts on its lost-link icon (odd slots 1, 3, 5, 7),
				// and a disabled market's panel gets no icon. The report panel gets its icon
				// whenever ReportServer_DOMAIN is not the empty string, and that includes a null
				// value.
				if(AppSets.EnabledTaiwanStockMarket)
					sBar.Panels[14].Icon=StateBarIcons[1];
				else
					sBar.Panels[14].Text="";
				if(AppSets.EnabledTaiwanFutureMarket)
					sBar.Panels[15].Icon=StateBarIcons[3];
				if(AppSets.EnabledWorldFutureMarket)
					sBar.Panels[16].Icon=StateBarIcons[5];
				if(GlobalVInfo.Network.ReportServer_DOMAIN!="")
					sBar.Panels[17].Icon=StateBarIcons[7];
			}
			catch(System.Exception excp)
			{
				// A failure here stops the remaining icon assignments, but the panels built above
				// are kept.
				EventLogs.WriteLine("Rotbot初始化狀態列時失敗"+excp.Message);
			}
		}

		/// <summary>
		/// 更新下端的狀態列
		/// </summary>
		/// <remarks>可進行大小的調整及圖示切換,用以做為顯示目前的連線狀態</remarks>
		private void updateStatusBar()
		{
			try
			{
				// Repeats the start-up icon logic. On each call, every enabled server panel is set
				// to its lost-link slot, and the linked slots (0, 2, 4, 6) are never chosen in
				// this method.
				if(AppSets.EnabledTaiwanStockMarket)
					sBar.Panels[14].Icon=StateBarIcons[1];
				else
					sBar.Panels[14].Text="";
				if(AppSets.EnabledTaiwanFutureMarket)
					sBar.Panels[15].Icon=StateBarIcons[3];
				if(AppSets.EnabledWorldFutureMarket)
					sBar.Panels[16].Icon=StateBarIcons[5];
				if(GlobalVInfo.Network.ReportServer_DOMAIN!="")
					sBar.Panels[17].Icon=StateBarIcons[7];

				// Any right level other than Forbid shows the OMS panel with slot 37, the
				// disconnected icon. When the right is Forbid, only the text and tooltip are
				// cleared, and whatever icon the panel already had stays.
				if (ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.OMS_Trade) != SpecFuncRightLevel.Forbid)
				{
					sBar.Panels[19].Icon = StateBarIcons[37];
					sBar.Panels[19].ToolTipText = "OMS交易連線";
					sBar.Panels[19].Text = "OMS交易連線";
				}
				else
				{
					sBar.Panels[19].ToolTipText = "";
					sBar.Panels[19].Text = "";
				}
			}
			catch (System.Exception excp)
			{
				EventLogs.WriteLine("updateStatusBar() Exception : "+excp.Message);
			}
		}

		/// <summary>
		/// 改變下端的狀態列寬度
		/// </summary>
		/// <remarks>改變下端的狀態列寬度</remarks>
		private void ResizeStateBar(int width)
		{
			// Panels 0–12 and 14–19 go back to 25 each, and panel 13 takes the given width.
			// MinWidth is lowered to 1 first so that a width below the panel's default minimum can
			// be assigned.
			try
			{
				sBar.Panels[0].Width = 25;
				sBar.Panels[1].Width = 25;
				sBar.Panels[2].Width = 25;
				sBar.Panels[3].Width = 25;
				sBar.Panels[4].Width = 25;
				sBar.Panels[5].Width = 25;
				sBar.Panels[6].Width = 25;
				sBar.Panels[7].Width = 25;
				sBar.Panels[8].Width = 25;
				sBar.Panels[9].Width = 25;
				sBar.Panels[10].Width = 25;
				sBar.Panels[11].Width = 25;
				sBar.Panels[12].Width = 25;
				sBar.Panels[13].MinWidth = 1;
				sBar.Panels[13].Width = width;
				sBar.Panels[14].Width = 25;
				sBar.Panels[15].Width = 25;
				sBar.Panels[16].Width = 25;
				sBar.Panels[17].Width = 25;
				sBar.Panels[18].Width = 25;
				sBar.Panels[19].Width = 25;

			}
			catch(Exception exptn)
			{
				EventLogs.WriteErrorLog(exptn.ToString());
			}
		}

		/// <summary>
		/// Three width cases come from the form width. Above 510, panel 13 gets width − 510, so an
		/// 800-wide form gives 290. Between 305 and 510 exclusive, panels 4–12 collapse to 0 and
		/// panel 13 gets width − 305, so 400 gives 95. At exactly 510, or at 305 and below, nothing
		/// changes.
		/// </summary>
		private void sBar_Resize(object sender, EventArgs e)
		{
			int msgboardWidth=this.Width;
			if(msgboardWidth>510)
			{
				int StatusWidth=msgboardWidth-510;
				if(StatusWidth>0)
				{
					ResizeStateBar(StatusWidth);
				}	
			}
			else if(msgboardWidth<510 && msgboardWidth>305)
			{
				int StatusWidth=msgboardWidth-305;

				sBar.Panels[0].Width = 25;
				sBar.Panels[1].Width = 25;
				sBar.Panels[2].Width = 25;
				sBar.Panels[3].Width = 25;
				// MinWidth must drop to 0 before Width can be set to 0. After this, only layout
				// buttons 1–4 stay visible. A later width above 510 restores panels 4–12 to 25
				// through ResizeStateBar, but their MinWidth stays 0.
				sBar.Panels[4].MinWidth=0;
				sBar.Panels[4].Width = 0;
				sBar.Panels[5].MinWidth=0;
				sBar.Panels[5].Width = 0;
				sBar.Panels[6].MinWidth=0;
				sBar.Panels[6].Width = 0;
				sBar.Panels[7].MinWidth=0;
				sBar.Panels[7].Width = 0;
				sBar.Panels[8].MinWidth=0;
				sBar.Panels[8].Width = 0;
				sBar.Panels[9].MinWidth=0;
				sBar.Panels[9].Width = 0;
				sBar.Panels[10].MinWidth=0;
				sBar.Panels[10].Width = 0;
				sBar.Panels[11].MinWidth=0;
				sBar.Panels[11].Width = 0;
				sBar.Panels[12].MinWidth=0;
				sBar.Panels[12].Width = 0;
				if(StatusWidth>0)
				{
					sBar.Panels[13].MinWidth = 1;
					sBar.Panels[13].Width = StatusWidth;
				}
				sBar.Panels[14].Width = 25;
				sBar.Panels[15].Width = 25;
				sBar.Panels[16].Width = 25;
				sBar.Panels[17].Width = 25;
				sBar.Panels[18].Width = 25;
				sBar.Panels[19].Width = 25;
			}
		}

		/// <summary>
		/// 改變主框的標題文字
		/// </summary>
		/// <remarks>改變主框的標題文字，並指定Icon值</remarks>
		private void InitializeBasicSettings()
		{
			// The same embedded icon is kept in ZenrilinIcon for reuse elsewhere.
			ZenrilinIcon = Icon = new System.Drawing.Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Robot.Rensaren.ico"));

			// The base title is kept in AppicationTitile so that the file version can be appended
			// below.
			AppicationTitile="財富888 AP版";

			this.Text=AppicationTitile;

			// A missing key returns null, and null is not equal to "". Concatenating null adds
			// nothing, so the title is unchanged in that case.
			if(ConfigurationSettings.AppSettings["ProgramTitle"]!="")
				this.Text=ConfigurationSettings.AppSettings["ProgramTitle"]+this.Text;

			// The version suffix is read from "Version". The Debug suffix is added only when the
			// value is exactly "true", with case counted.
			if (ConfigurationSettings.AppSettings["Debug"]=="true" || ConfigurationSettings.AppSettings["VERSION"]!="")
			{
				if (ConfigurationSettings.AppSettings["Version"]!="")
				{
					this.Text=this.Text+"-"+ConfigurationSettings.AppSettings["Version"];
				}
				if (ConfigurationSettings.AppSettings["Debug"]=="true")
				{
					this.Text+="-Debug";
				}
			}

			// Appends the file version of Robot.exe, read from the loaded assembly's file, giving
			// "title - version". this.Text is then set to this value.
			AppicationTitile=AppicationTitile+" - "+System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

			this.Text=AppicationTitile;

		}

		/// <summary>
		/// 複製檔案的內容
		/// </summary>
		/// <param name="source">來源檔案名稱</param>
		/// <param name="destination">目的檔案名稱</param>
		/// <remarks>複製檔案的內容</remarks>
		private void UpdateFile(string source, string destination)
		{
			// The backup name is the destination plus "." plus the eight-digit year, month and day
			// stamp for today.
			string strDateCode = "";
			string strBakFile = "";
			strDateCode=DateTime.Now.ToString("yyyyMMdd");
			strBakFile=destination+"."+strDateCode;
			// If the source file does not exist, the method does nothing and logs nothing.
			if(File.Exists(source)){
				// The order is: move the old file aside, copy the new one in, delete the source,
				// then delete the backup. If a backup with today's stamp already exists, File.Move
				// throws before anything is copied, and the catch below runs with the destination
				// still in place.
				try
				{
					//將原先檔案改名
					if(File.Exists(destination))
						File.Move(destination,strBakFile);

					//將新在檔案覆蓋過去
					File.Copy(source,destination,true);

					// The source is removed only after the copy has succeeded, so a failed copy
					// leaves it available for another attempt.
					File.Delete(source);
					
					//Delete Old File
					if (File.Exists(strBakFile)) {
						File.Delete(strBakFile);
					}

					EventLogs.WriteLine("啟動更新檔案 : "+source);
				}
				catch(System.Exception e)
				{
					EventLogs.WriteErrorLog("更新"+ source +"時失敗，" + e.Message);
					try
					{
						// The backup is restored only when it exists and the destination is gone,
						// so an existing destination file is never overwritten during recovery.
						if(File.Exists(strBakFile) && !File.Exists(destination))
							File.Move(strBakFile,destination);
					}
					catch(System.Exception restoreExcp)
					{
						EventLogs.WriteErrorLog("還原"+ destination +"時失敗，" + restoreExcp.Message);
					}
				}
			}
		}

		/// <summary>
		/// 依ConifgurationData讀入的資料初始化AppSets類別
		/// </summary>
		private void InitAppSets()
		{
			try{

				EventLogs.WriteLine("初始化AppSets(開始)");
				//工作目錄
				AppSets.ExecuteDirectory = Path.GetDirectoryName(Application.ExecutablePath);   
				// Falls back to the process's current directory if no folder can be derived from
				// the executable path.
				if(AppSets.ExecuteDirectory==null || AppSets.ExecuteDirectory=="") //讀不到工作目錄時改用目前目錄
					AppSets.ExecuteDirectory=Environment.CurrentDirectory;

				//Debug Mode
				if (ConfigurationSettings.AppSettings["Debug"]!=null)
				{
					// DebugMode is changed only when the Debug key is present. Any value other
					// than "true" sets it to false.
					if(ConfigurationSettings.AppSettings["Debug"]=="true")
						AppSets.DebugMode=true;
					else
						AppSets.DebugMode=false;

				}

				// The mere presence of either key enables the stock market, even when its value is
				// empty. The stock list then loads from StockList.xml, relative to the current
				// directory.
				if (ConfigurationSettings.AppSettings["StockServerURI"]!=null || ConfigurationSettings.AppSettings["HttpStockServerURI"]!=null)
				{
					AppSets.EnabledTaiwanStockMarket=true;

					System.Data.DataSet StockData=new System.Data.DataSet();
					try
					{
						// ReadSchema takes the table layout from a schema inside the file.
						StockData.ReadXml("StockList.xml",System.Data.XmlReadMode.ReadSchema);
						dtStock=new System.Data.DataTable("Stock");
						// If the file has no "StockInfo" table, the indexer returns null, and null
						// is then stored in both dtStock and the shared reference data.
						dtStock=StockData.Tables["StockInfo"];
						GlobalVInfo.ReferenceData.dtStock=dtStock;
					}
					catch(System.Exception excp)
					{
						// A failed stock list read is only logged. EnabledTaiwanStockMarket
						// remains true, so the status bar still shows the stock server panel.
						EventLogs.WriteLine("InitAppSets() Excetpiotn : "+excp.ToString());
					}
				}

				// The world futures check below runs even if this one fails, because each reader
				// catches its own errors.
				if (ConfigurationSettings.AppSettings["FutureServerURI"]!=null)
				{
					AppSets.EnabledTaiwanFutureMarket=true;
					ReadTaiwanFutureData();
				}

				if (ConfigurationSettings.AppSettings["WorldServerURI"]!=null)
				{
					AppSets.EnabledWorldFutureMarket=true;
					ReadWorldFutureData();
				}

				EventLogs.WriteLine("初始化AppSets(結束)");

			}
			catch(System.Exception excp)
			{
				// Only exceptions that escape the inner handlers reach this point. Flags set
				// before the failure keep their values.
				EventLogs.WriteErrorLog("初始化市場旗標 : "+excp.Message);
			}
		}

		/// <summary>
		/// 讀入所有台灣期貨的清單
		/// </summary>
		/// <remarks>讀入所有台灣期貨的清單存入GlobalVInfo.dtTaiwanFuture中</remarks>
		private void ReadTaiwanFutureData()
		{
			System.Data.DataSet data=new System.Data.DataSet();	
			try
			{
				// Auto lets the DataSet use an inline schema or infer one from the data. Only the
				// first table is used.
				data.ReadXml("TaiwanFutureList.xml",System.Data.XmlReadMode.Auto);			
				// If the file holds no tables, dtTaiwanFuture and the shared reference data keep
				// their earlier values.
				if (data.Tables.Count>0)
				{
					dtTaiwanFuture=data.Tables[0];
					GlobalVInfo.ReferenceData.dtTaiwanFuture=dtTaiwanFuture;
				}
			}
			catch(System.Exception excp)
			{
				EventLogs.WriteLine("讀入台期的資料"+excp.Message);
			}
		}

		/// <summary>
		/// 讀入所有國際期貨的清單
		/// </summary>
		/// <remarks>讀入所有國際期貨的清單存入GlobalVInfo.dtWorldFuture中</remarks>		
		private void ReadWorldFutureData()
		{
			System.Data.DataSet data=new System.Data.DataSet();	
			try
			{
				// Works the same way as the Taiwan futures reader, but for WorldFutureList.xml and
				// dtWorldFuture.
				data.ReadXml("WorldFutureList.xml",System.Data.XmlReadMode.Auto);			
				if (data.Tables.Count>0)
				{
					dtWorldFuture=data.Tables[0];
					GlobalVInfo.ReferenceData.dtWorldFuture=dtWorldFuture;
				}
			}
			catch(System.Exception excp)
			{
				EventLogs.WriteLine("讀入國期的資料"+excp.Message);
			}
		}

		/// <summary>
		/// 程式一開始執行時，要將使用者上次設定值讀出
		/// </summary>
		/// <remarks>自1.4.0版開始保存使用者的設定值，並取得使用者上次設定的功能</remarks>
		private void InitializeUserSetup()
		{
			try
			{
				Stream stream;
				BinaryFormatter bf;

				// When the file is absent, UserInfo keeps whatever it already held. If that value
				// is null, the first property read below throws, the outer catch logs it, and none
				// of the sounds are set up.
				if (File.Exists("Data\\UserSetup.bin"))
				{
					try
					{
						stream=new FileStream("Data\\UserSetup.bin",FileMode.Open);
						bf=new BinaryFormatter();
						UserInfo=(UserInformation)bf.Deserialize(stream);
						stream.Close();
					}
					catch (System.Exception excp)
					{
						// A file that cannot be read or deserialized is replaced with a fresh
						// UserInformation, so the rest of the method still has settings to work
						// with.
						UserInfo=new UserInformation();
						EventLogs.WriteLine("InitializeUserSetup() Deserialize() Exception : "+excp.ToString());

					}
				}			

				// AlarmNotifyIcon is loaded from the same embedded icon resource as the window
				// icon, but only when the small-icon option is on.
				if(UserInfo.EnableSmallIcon==true){
					AlarmNotifyIcon=new System.Drawing.Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Robot.Rensaren.ico"));
				}

				//--------------播放音樂-------------
				if(UserInfo.AlarmAudioFileName==null || UserInfo.AlarmAudioFileName=="")
					UserInfo.AlarmAudioFileName="w1.mid";					
				//成交音效
				if(UserInfo.AlarmAudio_Execution_Buy_FileName==null || UserInfo.AlarmAudio_Execution_Buy_FileName=="")
					UserInfo.AlarmAudio_Execution_Buy_FileName="buy.wav";					
				//風吹草動音效
				if(UserInfo.AlarmAudio_NewOrder_Buy_FileName==null || UserInfo.AlarmAudio_NewOrder_Buy_FileName=="")
					UserInfo.AlarmAudio_NewOrder_Buy_FileName="newBuy.wav";	
				//預約單音效
				if(UserInfo.AlarmAudio_SendOrder_FileName==null || UserInfo.AlarmAudio_SendOrder_FileName=="")
					UserInfo.AlarmAudio_SendOrder_FileName="SOUND131.WAV";

				// This one variable is reused by all three sound blocks, and each block sets it
				// before using it.
				string WaveFilePath="";

				if(UserInfo.EnableAlarmAudio_Execution==true){
					// Any backslash in the name means it is used as a full path. Otherwise it is
					// looked up under the Sound folder of the current directory. For example,
					// "buy.wav" becomes "<current dir>\Sound\buy.wav".
					if(UserInfo.AlarmAudio_Execution_Buy_FileName.LastIndexOf("\\")>=0)
						WaveFilePath=UserInfo.AlarmAudio_Execution_Buy_FileName;
					else
						WaveFilePath=System.Environment.CurrentDirectory+"\\Sound\\"+UserInfo.AlarmAudio_Execution_Buy_FileName;

					// Each enabled sound gets its own Device bound to this form at Priority level.
					// GlobalFocus lets the buffer play while the window lacks focus,
					// LocateInHardware=false allows a software buffer, and ControlVolume is needed
					// for the Volume assignment.
					sound_execution_direct_dev = new Device();
					sound_execution_direct_dev.SetCooperativeLevel(this, CooperativeLevel.Priority);
					sound_execution_direct_buffer_desc = new BufferDescription();
					sound_execution_direct_buffer_desc.GlobalFocus=true;
					sound_execution_direct_buffer_desc.LocateInHardware=false;
					sound_execution_direct_buffer_desc.ControlVolume=true;
					try
					{
						sound_execution_direct_buffer = new SecondaryBuffer( WaveFilePath, sound_execution_direct_buffer_desc, sound_execution_direct_dev );
						// DirectSound volume is measured in hundredths of a decibel, so -200 is a
						// 2 dB cut from full volume.
						sound_execution_direct_buffer.Volume=-200;
					}
					catch(System.Exception excp)
					{
						// The device remains created even when the wave file fails to load. The
						// failure is logged and the buffer is not assigned.
						EventLogs.WriteLine("InitializeUserSetup() sound_execution_direct_buffer 1 Exception : "+excp.ToString());
					}
				}

				// Uses the same steps as the execution sound, with the new-order file, device and
				// buffer.
				if(UserInfo.EnableAlarmAudio_NewOrder==true){
					if(UserInfo.AlarmAudio_NewOrder_Buy_FileName.LastIndexOf("\\")>=0)
						WaveFilePath=UserInfo.AlarmAudio_NewOrder_Buy_FileName;
					else
					WaveFilePath=System.Environment.CurrentDirectory+"\\Sound\\"+UserInfo.AlarmAudio_NewOrder_Buy_FileName;

					sound_newOrder_direct_dev = new Device();
					sound_newOrder_direct_dev.SetCooperativeLevel(this, CooperativeLevel.Priority);
					sound_newOrder_direct_buffer_desc = new BufferDescription();
					sound_newOrder_direct_buffer_desc.GlobalFocus=true;
					sound_newOrder_direct_buffer_desc.LocateInHardware=false;
					sound_newOrder_direct_buffer_desc.ControlVolume=true;
					try
					{
						sound_newOrder_direct_buffer = new SecondaryBuffer( WaveFilePath, sound_newOrder_direct_buffer_desc, sound_newOrder_direct_dev );
						sound_newOrder_direct_buffer.Volume=-200;
					}
					catch(System.Exception excp)
					{
						EventLogs.WriteLine("InitializeUserSetup() sound_newOrder_direct_buffer 1 Exception : "+excp.ToString());
					}
				}

				// Uses the same steps again for the send-order sound.
				if(UserInfo.EnableAlarmAudio_SendOrder==true){
					if(UserInfo.AlarmAudio_SendOrder_FileName.LastIndexOf("\\")>=0)
						WaveFilePath=UserInfo.AlarmAudio_SendOrder_FileName;
					else
						WaveFilePath=System.Environment.CurrentDirectory+"\\Sound\\"+UserInfo.AlarmAudio_SendOrder_FileName;

					sound_sendOrder_direct_dev = new Device();
					sound_sendOrder_direct_dev.SetCooperativeLevel(this, CooperativeLevel.Priority);
					sound_sendOrder_direct_buffer_desc = new BufferDescription();
					sound_sendOrder_direct_buffer_desc.GlobalFocus=true;
					sound_sendOrder_direct_buffer_desc.LocateInHardware=false;
					sound_sendOrder_direct_buffer_desc.ControlVolume=true;
					try
					{
						sound_sendOrder_direct_buffer = new SecondaryBuffer( WaveFilePath, sound_sendOrder_direct_buffer_desc, sound_sendOrder_direct_dev );
						sound_sendOrder_direct_buffer.Volume=-200;
					}
					catch(System.Exception excp)
					{
						EventLogs.WriteLine("InitializeUserSetup() sound_sendOrder_direct_buffer 1 Exception : "+excp.ToString());
					}
				}

				if(UserInfo.EnableAlarmAudio==true){
					// Alarm music takes the file name as stored, with no path resolution here. The
					// object is created only when alarm music is enabled.
					AlarmMusic=new Jalnotec.UI.PlayAlarmMusic(UserInfo.AlarmAudioFileName);

				}

			}
			catch(System.Exception excp)
			{
				// This catch covers failures outside the inner handlers, such as a null UserInfo
				// or a DirectSound device error.
				EventLogs.WriteErrorLog("存取使用者設定檔(Data\\UserSetup.bin)錯誤"+excp.ToString());
			}
		}
	}
}
