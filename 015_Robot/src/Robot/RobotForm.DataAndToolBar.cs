/*
 * Sets up the main form's order and alarm tables and loads the order XML documents, falling back
 * to DownloadOrderxml when a file under Data is missing. It refreshes the product lists for each
 * enabled market from the StockList web service, caching each list as a local XML file. The
 * downloaded tables are stored both in the form's fields (dtStock, dtStockIndex, dtWorldFuture,
 * dtTaiwanFuture) and in the matching ReferenceData fields. It also builds the toolbar, whose
 * buttons all share one click handler that dispatches on the button's Name, and provides the stock
 * search box that opens a quotation board for the matched row.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Robot.TradeList;

using DALREBEX.GALDELOR;
using DALREBEX.GALDELOR.GlobalVInfo;

using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.UI;


namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds two empty order tables. Every column is typed String, so numeric values such as
		/// qty and price are held as text.
		/// </summary>
		private void InitialOrderDataTables()
		{
			//初始化本主視窗儲存下單的DataTable(一般的)
			dtMutiOrder = new DataTable("dtMutiOrder");
			dtMutiOrder.Columns.Add("ps",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("comno",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("comym",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("qty",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("price",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("typ",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("send",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("del",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("index",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("select",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("actno",System.Type.GetType("System.String"));
			dtMutiOrder.Columns.Add("cno",System.Type.GetType("System.String"));
			
			//初始化本主視窗儲存下單的DataTable(Gl的)
			dtGLMutiOrder = new DataTable("dtGLMutiOrder");
			// The GL table has the same columns as dtMutiOrder plus tprice and dt, which are
			// inserted between del and index.
			dtGLMutiOrder.Columns.Add("ps",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("comno",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("comym",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("qty",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("price",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("typ",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("send",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("del",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("tprice",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("dt",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("index",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("select",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("actno",System.Type.GetType("System.String"));
			dtGLMutiOrder.Columns.Add("cno",System.Type.GetType("System.String"));
		}

		/// <summary>
		/// Calling this again replaces the Hashtable, so any previously stored fill reports are
		/// dropped.
		/// </summary>
		private void InitialDtReports()
		{
			// 儲存成交回報的HashTable
			htStatistic_Report = new Hashtable();
		}

		/// <summary>
		/// Loads up to three order documents from paths relative to the working directory, and
		/// skips any document whose field is null. A missing file throws, which also skips the
		/// documents after it. For example, if fbmcob.xml is missing, neither the option document
		/// nor the GL document is loaded, and DownloadOrderxml runs once.
		/// </summary>
		private void ReadOrderXmlFile()
		{
			try
			{
				if(FutureOrderXML!=null)
				{
                    if (System.IO.File.Exists("Data\\fbmcob.xml"))
                    {

                        StreamReader sr = new StreamReader("Data\\fbmcob.xml", Encoding.UTF8);
                        // Load reads the underlying stream, so the XmlDocument detects the
                        // encoding from the bytes rather than using the reader's UTF8 setting.
                        this.FutureOrderXML.Load(sr.BaseStream);
                        sr.Close();
                    }
                    else
                    {
                        throw new System.IO.FileNotFoundException("檔案Data\\fbmcob.xml不存在!");
                    }
				}

				if(OptionOrderXML!=null)
				{
                    if (System.IO.File.Exists("Data\\fbmrfo.xml"))
                    {

                        StreamReader sr = new StreamReader("Data\\fbmrfo.xml", Encoding.UTF8);
                        this.OptionOrderXML.Load(sr.BaseStream);
                        sr.Close();
                    }
                    else
                    {
                        throw new System.IO.FileNotFoundException("檔案Data\\fbmrfo.xml不存在!");
                    }
				}

				// 一般性期貨格式的XML
				if(FutureGLOrderXML!=null)
				{
                    if (System.IO.File.Exists("Data\\InitData.xml"))
                    {
                        StreamReader sr = new StreamReader("Data\\InitData.xml", Encoding.UTF8);
                        this.FutureGLOrderXML.Load(sr.BaseStream);
                        sr.Close();
                    }
                    else
                    {
                        throw new System.IO.FileNotFoundException("檔案Data\\InitData.xml不存在!");
                    }
				}
			} 
			catch (System.IO.FileNotFoundException ex)
			{
                // Only FileNotFoundException is handled here. Other errors, such as malformed XML,
                // propagate to the caller.
                EventLogs.WriteWarring("讀取下單所需要的xml檔案 : " + ex.Message, this.assemblyname);
                this.DownloadOrderxml();
			}
		}

		/// <summary>
		/// Clears and reloads four documents from appSettings paths, and returns true only if all
		/// four loads succeed. Each document is cleared just before its own Load. If the option
		/// load fails, the future document is already refreshed, the option document is left empty,
		/// and the two GL documents keep their old content. The method then returns false.
		/// </summary>
		private bool ReloadOrderXml() 
		{
			try
			{
				FutureOrderXML.RemoveAll();
				FutureOrderXML.Load(System.Configuration.ConfigurationSettings.AppSettings["FutureOrderXMLPath"]);
				OptionOrderXML.RemoveAll();
				OptionOrderXML.Load(System.Configuration.ConfigurationSettings.AppSettings["OptionOrderXMLPath"]);
				FutureGLOrderXML.RemoveAll();
				FutureGLOrderXML.Load(System.Configuration.ConfigurationSettings.AppSettings["FutureGLOrderXMLPath"]);
				FutureGLOptXML.RemoveAll();
				// FutureGLOptXML is refreshed only here. ReadOrderXmlFile does not load it.
				FutureGLOptXML.Load(System.Configuration.ConfigurationSettings.AppSettings["FutureGLOrderAllXMLPath"]);
				return true;
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("重新下載下單匣所需的xml檔案 : " + ex.ToString(), this.assemblyname);
				return false;
			}
		}

		#region Alarm相關
		/// <summary>
		/// 初始化存放驚告的DataTable
		/// </summary>
		private void InitialDtAlarms()
		{
			dtAlarms = new DataTable("AlarmsReports");
			// AlarmState and Order are Int32, AlarmObject holds an arbitrary object, and the other
			// columns are strings.
			dtAlarms.Columns.Add("AlarmState",System.Type.GetType("System.Int32"));
			dtAlarms.Columns.Add("ReportTime",System.Type.GetType("System.String"));
			dtAlarms.Columns.Add("Name",System.Type.GetType("System.String"));
			dtAlarms.Columns.Add("Message",System.Type.GetType("System.String"));
			dtAlarms.Columns.Add("FillPrice",System.Type.GetType("System.String"));
			dtAlarms.Columns.Add("Order",System.Type.GetType("System.Int32"));
			dtAlarms.Columns.Add("AlarmObject",System.Type.GetType("System.Object"));
			
			// The composite key is AlarmState plus Name (columns 0 and 2). Adding a second row
			// with the same pair throws a ConstraintException, and rows can be looked up with
			// Rows.Find using both values.
			DataColumn[] pk = new DataColumn[2];
			pk[0] = dtAlarms.Columns[0];
			pk[1] = dtAlarms.Columns[2];
			dtAlarms.PrimaryKey = pk;
		}
		#endregion


		
		#region 股票下單相關
		/// <summary>
		/// 重新取得商品資訊的Thread
		/// </summary>
		private void ReNewChooseGoods()
		{
			// Thread body: refreshes the lists without forcing regeneration, then removes its own
			// Thread from list_thread once the download returns.
			this.DownloadDataSet(false);			
			this.list_thread.Remove(Thread.CurrentThread);
		}
		#region 更新商品清單的功能
		/// <summary>
		/// Refreshes each enabled market in a fixed order: Taiwan stocks and stock index, then
		/// world futures, then Taiwan futures. Each group has its own try, so one group's failure
		/// does not stop the later groups. Stock and stock index share a try, so a stock failure
		/// skips the index list.
		/// </summary>
		public void DownloadDataSet(bool reGenerate)
		{

			Robot.TradeList.StockList tList;
			String serverURL;
			
			// The service address comes from the Robot.TradeList appSetting with the asmx page
			// name appended.
			serverURL = ConfigurationSettings.AppSettings["Robot.TradeList"];
            serverURL += "\\StockList.asmx";
            
            try
			{
                //產生存放商品清單的DataSet
				DataSet stockList = new DataSet();
				DataSet stockindexList = new DataSet(); 
				DataSet taiwanfutrueList = new DataSet();
				DataSet worldfutrueList = new DataSet();				
				
				String downloadMarket = "";

                // Selects the protocol. A service URL containing TradeList2 or TradeList3 uses the
                // hash-based downloadCommodity; any other URL uses the per-market
                // downloadCommodity_TradeList calls.
                System.Boolean bUrl2orUT2 = true;
				
				EventLogs.WriteLine("背景更新商品清單開始");

				tList = new Robot.TradeList.StockList();
				// The timeout is in milliseconds, so 180000 allows three minutes per web service
				// call.
				tList.Timeout = 180000;
                
                if(serverURL != null && serverURL != "")
                {
                    tList.Url = serverURL;
                }

				if(DALREBEX.GALDELOR.GlobalVInfo.Network.proxy != null)
				{
					// The shared proxy is applied only when one is configured; otherwise the proxy
					// object's default is left in place.
					tList.Proxy=DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;
				}
				bUrl2orUT2 = tList.Url.Contains("TradeList2") || tList.Url.Contains("TradeList3");

				try
				{	
					#region 取得視窗下單匣的商品資料
					if (AppSets.EnabledTaiwanStockMarket)
					{
						#region 為存放台股個股商品清單的DataTable 改成每次更新時才做下載動作
						downloadMarket = "StockList.xml";
                        if (bUrl2orUT2)
						{
							stockList = downloadCommodity(tList,Market.Stock_Taiwan, downloadMarket,reGenerate);
						}
						else
						{
							stockList = downloadCommodity_TradeList(tList,Market.Stock_Taiwan, downloadMarket);
						}

						// The form field and ReferenceData are replaced only when a table came
						// back, so a failed or empty download keeps the previous list. Both
						// references point to the same DataTable instance.
						if(stockList!= null && stockList.Tables.Count > 0)
						{
							dtStock = stockList.Tables[0];
							ReferenceData.dtStock = dtStock;
						}
						#endregion

						#region 為存放台股股價指數商品清單的DataTable 改成每次更新時才做下載動作
						downloadMarket = "StockIndexList.xml";
                        if (bUrl2orUT2)
						{
							stockindexList = downloadCommodity(tList,Market.StockIndex_Taiwan, downloadMarket,reGenerate);
						}
						else
						{
							stockindexList = downloadCommodity_TradeList(tList,Market.StockIndex_Taiwan, downloadMarket);
						}

						if(stockindexList!= null && stockindexList.Tables.Count > 0)
						{
							dtStockIndex = stockindexList.Tables[0];
							ReferenceData.dtStockIndex = dtStockIndex;
						}
						#endregion
					}
					#endregion
				}
				catch (Exception ex)
				{
					EventLogs.WriteLine("背景更新台股商品清單時失敗" + ex.Message);
				}

				try
				{
					#region 為存放國際期貨商品清單的DataTable 改成每次更新時才做下載動作
					if (AppSets.EnabledWorldFutureMarket)
					{
						downloadMarket = "WorldFutureList.xml";
                        if (bUrl2orUT2)
						{
							worldfutrueList = downloadCommodity(tList,Market.Future_Global, downloadMarket,reGenerate);
						}
						else
						{
							worldfutrueList = downloadCommodity_TradeList(tList,Market.Future_Global, downloadMarket);
						}

						// Same rule as for stocks: the earlier world future table stays in place
						// unless the result has at least one table.
						if(worldfutrueList!= null && worldfutrueList.Tables.Count > 0)
						{
							dtWorldFuture = worldfutrueList.Tables[0];
							ReferenceData.dtWorldFuture = dtWorldFuture;
						}
					}				
					#endregion

				}
				catch (Exception ex)
				{
					EventLogs.WriteLine("背景更新國期商品清單時失敗" + ex.Message);
				}

				try
				{
					#region 為存放台股期貨商品清單的DataTable 改成每次更新時才做下載動作
					if (AppSets.EnabledTaiwanFutureMarket)
					{
						#region 為存放台股期貨商品清單的DataTable 改成每次更新時才做下載動作
						downloadMarket = "TaiwanFutureList.xml";
                        if (bUrl2orUT2)
						{
							taiwanfutrueList = downloadCommodity(tList,Market.Future_Taiwan, downloadMarket,reGenerate);
						}
						else
						{
							taiwanfutrueList = downloadCommodity_TradeList(tList,Market.Future_Taiwan, downloadMarket);
						}

						// The Taiwan future list is fetched last. In the TradeList path, each
						// download before it has already triggered CheckTOUpdateStocklist.
						if(taiwanfutrueList!= null && taiwanfutrueList.Tables.Count > 0)
						{
							dtTaiwanFuture = taiwanfutrueList.Tables[0];
							ReferenceData.dtTaiwanFuture = dtTaiwanFuture;
						}
						#endregion
					}
					#endregion

				}
				catch (Exception ex)
				{
					EventLogs.WriteLine("背景更新台期商品清單時失敗" + ex.ToString());
				}
				
				EventLogs.WriteLine("背景更新商品清單完畢");
			}
			catch (Exception ex)
			{
                EventLogs.WriteLine("背景更新商品清單時失敗 : " + serverURL + "\n" + ex.ToString());
			}

		}


		/// <summary>
		/// Reads the cached list file if present and hashes its GetXml text with SHA1, using
		/// Encoding.Default bytes. It sends that hash with reGenerate to getCommodityList, which
		/// reports through hashChanged and returns the dataset to use. A returned list is cached
		/// back to ListFileName; a null result falls back to the local file.
		/// </summary>
		private System.Data.DataSet downloadCommodity(Robot.TradeList.StockList tList,Market mkt,string ListFileName,bool reGenerate)
		{
			System.Data.DataSet ds_cms = new DataSet();
			byte[] hash = null;
			bool hashChanged = false;

			try
			{

				try
				{
					if (System.IO.File.Exists(ListFileName))
					{
						ds_cms.ReadXml(ListFileName);
					}

					if (ds_cms != null && ds_cms.Tables.Count > 0)
					{
						System.Security.Cryptography.SHA1Managed SHA1 = new System.Security.Cryptography.SHA1Managed();
						byte[] buf = null;
						buf = System.Text.Encoding.Default.GetBytes(ds_cms.GetXml());
						hash = SHA1.ComputeHash(buf);
					}

					// With no cached tables, a one-byte array holding 1 is sent in place of a
					// hash.
					if (hash == null)
					{
						hash = new byte[1];
						hash[0] = 1;
					}

					// If this call throws, ds_cms still holds the local copy read above, and that
					// copy continues through the else branch below and is rewritten to disk.
					ds_cms = tList.getCommodityList(mkt, hash, reGenerate, ref hashChanged);
				}
				catch (Exception ex)
				{
					EventLogs.WriteLine("背景更新" + mkt.ToString() + "商品清單時失敗Hash Exception : " + ex.ToString());
				}

				// A false hashChanged is only logged and does not change the path taken.
				if (hashChanged == false)
					EventLogs.WriteLine("tList.getCommodityList(" + mkt.ToString() + ") = " + hashChanged);

				// A null result falls back to the local file. If that file does not exist either,
				// null is returned, and DownloadDataSet's null check keeps the old table.
				if (ds_cms == null)
				{
					EventLogs.WriteLine("使用Local:" + ListFileName + "\t\t" + (System.IO.File.Exists(ListFileName) ? "" : " not exist"));
					if (System.IO.File.Exists(ListFileName))
					{
						ds_cms = new DataSet();
						ds_cms.ReadXml(ListFileName);
					}

				}
				else
				{
					try
					{
						DataRow rd = null;
						string colName = "rank";
						// Adds an Int32 rank column to each table that lacks one, set to each
						// row's position. The first row gets 0 and the third gets 2. Tables that
						// already have rank are left unchanged.
						for (int i = 0; i < ds_cms.Tables.Count; i++)
						{
							DataTable dt = ds_cms.Tables[i];
                            if (dt.Columns[colName] == null)
							{
								dt.Columns.Add(colName, Type.GetType("System.Int32"));
								for (int j = 0; j < dt.Rows.Count; j++)
								{
									rd = dt.Rows[j];
									rd[colName] = j;
								}
							}
						}
					}
					catch (Exception ex)
					{
						EventLogs.WriteLine("downloadCommodity() add rank field Exception : " + ex.ToString());
					}

					try
					{
						// WriteSchema keeps column types such as the Int32 rank when the file is
						// read back. On failure it waits 500 ms and tries once more; a second
						// failure falls to the outer catch, and the dataset is still returned.
						ds_cms.WriteXml(ListFileName, System.Data.XmlWriteMode.WriteSchema);
					}
					catch (Exception ex)
					{
						EventLogs.WriteLine("downloadCommodity() WriteXml Exception : " + ListFileName + "\t\t" + ex.ToString());
						// 可能會讀不到檔案，等0.5秒後再重寫一次
						Thread.Sleep(500);
						ds_cms.WriteXml(ListFileName, System.Data.XmlWriteMode.WriteSchema);
					}

				}
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("downloadCommodity() 背景更新" + mkt.ToString() + "商品清單時失敗" + ex.ToString());
			}
			return ds_cms;
		}

		/// <summary>
		/// Fetches the whole list with one service method per market. A Market value not listed in
		/// the switch leaves the empty DataSet created above. A successful download is written
		/// under the relative Temp folder rather than to ListFileName, and CheckTOUpdateStocklist
		/// then decides whether the working copies are replaced.
		/// </summary>
		private System.Data.DataSet downloadCommodity_TradeList(Robot.TradeList.StockList tList,Market mkt,string ListFileName)
		{
			System.Data.DataSet ds_cms = new DataSet();

			try
			{
				try
				{
					switch (mkt)
					{
						case Market.Stock_Taiwan:
							ds_cms=tList.getStockList();
							break;
						case Market.StockIndex_Taiwan:
							ds_cms=tList.getStockIndexList();
							break;
						case Market.Future_Taiwan:
							ds_cms=tList.getTaiwanFutureList();
							break;
						case Market.Future_Global:
							ds_cms=tList.getWorldFutureList();
							break;
					}
					
					// If a getter throws, ds_cms is still the empty DataSet created above, so it
					// is not null. The else branch below then runs CheckTOUpdateStocklist rather
					// than reading the local file.
					if(ds_cms != null)
					{
						try
						{
							DataRow rd = null;
							string colName = "rank";
							for (int i = 0; i < ds_cms.Tables.Count; i++)
							{
								DataTable dt = ds_cms.Tables[i];
                                if (dt.Columns[colName] == null)
								{
									dt.Columns.Add(colName, Type.GetType("System.Int32"));
									for (int j = 0; j < dt.Rows.Count; j++)
									{
										rd = dt.Rows[j];
										rd[colName] = j;
									}
								}
							}
						}
						catch (Exception ex)
						{
							EventLogs.WriteLine("downloadCommodity_TradeList() add rank field Exception : " + ex.ToString());
						}
						ds_cms.WriteXml("Temp\\" + ListFileName, System.Data.XmlWriteMode.WriteSchema);
					}
				}
				catch (Exception ex)
				{
					EventLogs.WriteLine("downloadCommodity_TradeList() 背景更新" + mkt.ToString() + "商品清單時download 失敗 Exception : " + ex.ToString());
				}

				// Only a null from the service reads ListFileName from the working directory. If
				// that read fails, the outer catch logs it and the empty DataSet is returned.
				if (ds_cms == null)
				{
					ds_cms = new DataSet();
					ds_cms.ReadXml(ListFileName);
				}
				else
				{
					// Runs after each non-null download, including the stock lists, but it only
					// synchronises the Taiwan future and world future files.
					CheckTOUpdateStocklist();
				}

			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("downloadCommodity_TradeList() 背景更新" + mkt.ToString() + "商品清單時失敗" + ex.ToString());
			}
			return ds_cms;
		}


		/// <summary>
		/// For TaiwanFutureList.xml and then WorldFutureList.xml, hashes the Temp copy and the
		/// working-directory copy with SHA1. It copies the Temp file over the working file when the
		/// working file is missing or the hashes differ. If the Temp copy is missing, nothing is
		/// copied for that file.
		/// </summary>
		private void CheckTOUpdateStocklist()
		{
			try
			{
				FileStream fs_tmpfut = null;
				FileStream fs_nowfut = null;
				System.Security.Cryptography.SHA1Managed hash_tmpfut = null;
				byte[] bytes_tmpfut = null;
				System.Security.Cryptography.SHA1Managed hash_tmpnow = null;
				byte[] bytes_nowfut = null;

				if (System.IO.File.Exists("Temp\\TaiwanFutureList.xml"))
				{
					fs_tmpfut = new FileStream("Temp\\TaiwanFutureList.xml", FileMode.Open, FileAccess.Read);
				}
				if (System.IO.File.Exists("TaiwanFutureList.xml"))
				{
					fs_nowfut = new FileStream("TaiwanFutureList.xml", FileMode.Open, FileAccess.Read);
				}

				hash_tmpfut = new System.Security.Cryptography.SHA1Managed();
				bytes_tmpfut = null;
				if (fs_tmpfut != null)
				{
					bytes_tmpfut = hash_tmpfut.ComputeHash(fs_tmpfut);
					fs_tmpfut.Close();
				}

				hash_tmpnow = new System.Security.Cryptography.SHA1Managed();
				bytes_nowfut = null;
				if (fs_nowfut != null)
				{
					bytes_nowfut = hash_tmpnow.ComputeHash(fs_nowfut);
					fs_nowfut.Close();
				}

				// Example: Temp file present and working file absent gives fs_nowfut == null, so
				// the copy happens without a comparison.
				if (fs_tmpfut != null && (fs_nowfut == null || CheckFileContent(bytes_tmpfut, bytes_nowfut) == false))
				{
					System.IO.File.Copy("Temp\\TaiwanFutureList.xml", "TaiwanFutureList.xml", true);
				}

				// Resets the streams and hashes so that the Taiwan future results cannot affect
				// the world future comparison.
				fs_tmpfut = null;
				fs_nowfut = null;
				bytes_tmpfut = null;
				bytes_nowfut = null;
				if (System.IO.File.Exists("Temp\\WorldFutureList.xml"))
				{
					fs_tmpfut = new FileStream("Temp\\WorldFutureList.xml", FileMode.Open, FileAccess.Read);
				}
				if (System.IO.File.Exists("WorldFutureList.xml"))
				{
					fs_nowfut = new FileStream("WorldFutureList.xml", FileMode.Open, FileAccess.Read);
				}
				hash_tmpfut = new System.Security.Cryptography.SHA1Managed();
				if (fs_tmpfut != null)
				{
					bytes_tmpfut = hash_tmpfut.ComputeHash(fs_tmpfut);
					fs_tmpfut.Close();
				}
				hash_tmpnow = new System.Security.Cryptography.SHA1Managed();
				if (fs_nowfut != null)
				{
					bytes_nowfut = hash_tmpnow.ComputeHash(fs_nowfut);
					fs_nowfut.Close();
				}

				if (fs_tmpfut != null && (fs_nowfut == null || CheckFileContent(bytes_tmpfut, bytes_nowfut) == false))
				{
					System.IO.File.Copy("Temp\\WorldFutureList.xml", "WorldFutureList.xml", true);
				}

			}
			catch (Exception ex)
			{
				EventLogs.WriteErrorLog("判斷是否要更新商品清單 : " + ex.ToString(), this.assemblyname);
			}
		}


		/// <summary>
		/// Compares byte by byte up to bytetmp.Length and stops at the first difference. For
		/// example, hashes that differ at index 3 return false when i is 3. Both arguments here are
		/// SHA1 results, so both have 20 bytes.
		/// </summary>
		private bool CheckFileContent(byte[] bytetmp, byte[] bytenow)
		{
			for (int i=0; i < bytetmp.Length; i++)
			{
				if (bytetmp[i] != bytenow[i])
					return false;
			}
			return true;
			
		}
		#endregion
		#endregion
		#region ToolBar
		/// <summary>
		/// 初始化工具列
		/// </summary>
		private void InitalToolBar()
		{
			// 工具列設定
			panelToolBar.BackColor = Colors.ToolBarBack;
			panelToolBar.ForeColor = Colors.ToolBarFore;			

			ResourceReader rr;
			// Any error opening or reading Image\MainForm.resources is swallowed, so the buttons
			// below are still created.
			try
			{
				rr = new ResourceReader("Image\\MainForm.resources");

				System.Collections.IDictionaryEnumerator e = rr.GetEnumerator();
				while (e.MoveNext())
				{
					//是資源檔裡的儲存的項目
					string resource = e.Key.ToString();
					Image image;
					switch (resource)
					{
						case "asia_ap.gif":
							image = (Image) e.Value;
							break;
					}
				}
				rr.Close();
			}
			catch (Exception exc)
			{}

			// QuotationBoard Window
			ToolBarButton toolBarTechLine = new ToolBarButton();			
			// ToolBarButton_Click compares Name with fixed case labels. A button opens its window
			// only if LocalString.GetString returns a value that matches one of those labels.
			toolBarTechLine.Name = LocalString.GetString("行情表");
			toolBarTechLine.Text = LocalString.GetString("QuotationBoard");
			toolBarTechLine.TextAlign = ContentAlignment.BottomCenter;
			toolBarTechLine.ForeColor = Colors.ToolBarFore;
			toolBarTechLine.BackColor = Colors.ToolBarBack;
			toolBarTechLine.Click += new EventHandler(ToolBarButton_Click);

			// TechLine Window
			ToolBarButton toolBarTechLine2 = new ToolBarButton();			
			toolBarTechLine2.Name = LocalString.GetString("技術線圖");
			toolBarTechLine2.Text = LocalString.GetString("TechLine");
			toolBarTechLine2.TextAlign = ContentAlignment.BottomCenter;
			toolBarTechLine2.ForeColor = Colors.ToolBarFore;
			toolBarTechLine2.BackColor = Colors.ToolBarBack;
			toolBarTechLine2.Click += new EventHandler(ToolBarButton_Click);

			ToolBarButton toolBarQuoteWaveControl = new ToolBarButton();			
			// This Name maps straight to OpenQuoteWaveForm in the click handler and skips the
			// rights check used by the 走勢圖 case.
			toolBarQuoteWaveControl.Name = LocalString.GetString("走勢圖2");
			toolBarQuoteWaveControl.Text = LocalString.GetString("走勢圖2");
			toolBarQuoteWaveControl.TextAlign = ContentAlignment.BottomCenter;
			toolBarQuoteWaveControl.ForeColor = Colors.ToolBarFore;
			toolBarQuoteWaveControl.BackColor = Colors.ToolBarBack;
			toolBarQuoteWaveControl.Click += new EventHandler(ToolBarButton_Click);

			// News
			ToolBarButton toolBarNews = new ToolBarButton();			
			toolBarNews.Name = LocalString.GetString("新聞");
			toolBarNews.Text = LocalString.GetString("News");
			toolBarNews.TextAlign = ContentAlignment.BottomCenter;
			toolBarNews.ForeColor = Colors.ToolBarFore;
			toolBarNews.BackColor = Colors.ToolBarBack;
			toolBarNews.Click += new EventHandler(ToolBarButton_Click);

			// Order
			ToolBarButton toolBarOrder = new ToolBarButton();			
			toolBarOrder.Name = LocalString.GetString("下單匣");
			toolBarOrder.Text = LocalString.GetString("OrderBar");
			toolBarOrder.TextAlign = ContentAlignment.BottomCenter;
			toolBarOrder.ForeColor = Colors.ToolBarFore;
			toolBarOrder.BackColor = Colors.ToolBarBack;
			toolBarOrder.Click += new EventHandler(ToolBarButton_Click);

			// Report
			ToolBarButton toolBarReport = new ToolBarButton();			
			toolBarReport.Name = LocalString.GetString("回報視窗");
			toolBarReport.Text = LocalString.GetString("ReportGrid");
			toolBarReport.TextAlign = ContentAlignment.BottomCenter;
			toolBarReport.ForeColor = Colors.ToolBarFore;
			toolBarReport.BackColor = Colors.ToolBarBack;
			toolBarReport.Click += new EventHandler(ToolBarButton_Click);

			// Alarm Window
			ToolBarButton toolBarAlarms = new ToolBarButton();			
			toolBarAlarms.Name = LocalString.GetString("警示視窗");
			toolBarAlarms.Text = LocalString.GetString("AlarmForm");
			toolBarAlarms.TextAlign = ContentAlignment.BottomCenter;
			toolBarAlarms.ForeColor = Colors.ToolBarFore;
			toolBarAlarms.BackColor = Colors.ToolBarBack;
			toolBarAlarms.Click += new EventHandler(ToolBarButton_Click);

			// QueryTrade Window
			ToolBarButton toolBarQueryTrade = new ToolBarButton();
			toolBarQueryTrade.Name = LocalString.GetString("交易查詢");
			toolBarQueryTrade.Text = LocalString.GetString("QueryTrade");
			toolBarQueryTrade.TextAlign = ContentAlignment.BottomCenter;
			toolBarQueryTrade.ForeColor = Colors.ToolBarFore;
			toolBarQueryTrade.BackColor = Colors.ToolBarBack;
			toolBarQueryTrade.Click += new EventHandler(ToolBarButton_Click);

			//閃電下單5
			ToolBarButton toolBarFlashOrderForm5 = new ToolBarButton();			
			toolBarFlashOrderForm5.Name = LocalString.GetString("閃電下單2");
			// Unlike the other buttons, Text is a fixed literal, while Name still goes through
			// LocalString.
			toolBarFlashOrderForm5.Text = "閃電下單2";
			toolBarFlashOrderForm5.TextAlign = ContentAlignment.BottomCenter;
			toolBarFlashOrderForm5.ForeColor = Colors.ToolBarFore;
			toolBarFlashOrderForm5.BackColor = Colors.ToolBarBack;
			toolBarFlashOrderForm5.Click += new EventHandler(ToolBarButton_Click);	
			
			// 在BarStatic加入時間
			lbClock = new Label();
			lbClock.Text = "";
			lbClock.ForeColor = System.Drawing.Color.Yellow;
			lbClock.BackColor = Colors.ToolBarBack;
			lbClock.Font = new Font("Arial", 12, FontStyle.Bold);
			lbClock.Dock = DockStyle.Right;
			lbClock.TextAlign = ContentAlignment.MiddleRight;
			
			panelToolBar.Controls.Add(toolBarFlashOrderForm5);			
			panelToolBar.Controls.Add(toolBarQueryTrade);	
			panelToolBar.Controls.Add(toolBarAlarms);			
			panelToolBar.Controls.Add(toolBarReport);
			panelToolBar.Controls.Add(toolBarOrder);			
			panelToolBar.Controls.Add(toolBarNews);			
			panelToolBar.Controls.Add(toolBarQuoteWaveControl);			
			panelToolBar.Controls.Add(toolBarTechLine);
			panelToolBar.Controls.Add(toolBarTechLine2);
			panelToolBar.Controls.Add(lbClock);
		}

		private void searchTrade_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Selects the existing text on mouse down, so the next typed code replaces it.
			this.searchTrade.SelectAll();
		}
		private void searchButton_Click(object sender, System.EventArgs e)
		{
			this.ChangeStockGraphic();			
		}
		private void searchTrade_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Pressing Enter (carriage return) runs the same search as the search button.
			if(e.KeyChar == '\r')
			{
				this.ChangeStockGraphic();
			}
		}
		/// <summary>
		/// 技術線圖 切換成觀看的股票
		/// </summary>
		private void ChangeStockGraphic()
		{
			try
			{
				DataTable dt = dtStock;
				// Doubling single quotes keeps the Select filter valid. For example, O'A becomes
				// 'O''A' inside the filter.
				string key = searchTrade.Text.Replace("'", "''");
				// Matching is exact on either column. If dtStock has not been loaded yet, this
				// throws, and the error is logged below.
				DataRow[] rds = dt.Select("stockcode = '" + key + "' OR stockname = '" + key + "'");
				if(rds.Length >0)
				{
					QuotationBoard qb = new QuotationBoard(rds[0]["stockcode"].ToString(),rds[0]["stockname"].ToString());
					this.ChangeOrderGraphic(qb);
				}
				else
				{
					MessageBox.Show(LocalString.GetString("找不到")+searchTrade.Text+LocalString.GetString("，請重新查詢"),LocalString.GetString("查詢失敗"),MessageBoxButtons.OK);
				}
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("切換觀看股票的技術線圖，" + ex.Message);
			}
			searchTrade.Text = "";
		}

		private void ToolBarButton_Click(object sender, System.EventArgs e)
		{
			// The sender must be a ToolBarButton. A Name matching no case label does nothing.
			ToolBarButton clickedButton = (ToolBarButton)sender;
			switch (clickedButton.Name)
			{
				case "行情表":
					this.OpenQuotationBoardForm();
					break;
				case "技術線圖":
					this.OpenTechlineControlForm();
					break;
				case "走勢圖":
					// The wave button opens OpenWaveControlForm only when the user's WaveGraphicV2
					// right is CanUse; otherwise it opens the older quote wave form.
					if(Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.WaveGraphicV2) == Jalnotec.Client.ClientLogin.SpecFuncRightLevel.CanUse)
					{
						OpenWaveControlForm();
					}
					else
					{
						OpenQuoteWaveForm();
					}
					break;
				case "走勢圖2":
					OpenQuoteWaveForm();
					break;
				case "新聞":
					OpenNewsForm();
					break;
				case "下單匣":
					OpenOrderForm();
					break;
				case "回報視窗":
					OpenReportForm();
					break;
				case "警示視窗":
					this.OpenAlarmForm();
					break;
				case "交易查詢":
					// The query window receives the menu item's current Text.
					this.OpenQueryTradeForm(this.mItemQueryTrade.Text);
					break;
				case "閃電下單":
				case "閃電下單1":
					this.OpenFlashOrder3_Form();
					break;
				case "閃電下單2":	
					this.OpenFlashOrder5_Form();
					break;
				case "亞洲通":
					SetupAsia();
					break;
			}
		}
		#endregion
		/// <summary>
		/// Searches only forms owned by this form and returns the first one whose Name matches
		/// exactly. Returns null when none matches.
		/// </summary>
		private Form FindFormName(string name)
		{
			Form[] froms = this.OwnedForms;
			for (int i=0; i< froms.Length;i++)
			{
				if (froms[i].Name == name)
					return froms[i];
			}
			return null;
		}
	}
}
