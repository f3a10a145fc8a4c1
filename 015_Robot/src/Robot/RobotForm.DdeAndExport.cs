/*
 * Adds menu features to RobotForm. It starts and stops a DDE server over the shared quotation
 * table keepQuotationBoard; when a DDE client asks for a key not yet in that table, the key is
 * added and ordered from the quote host. It exports and imports the user choice list as XML with
 * schema and writes the open-position table as tab-separated Unicode text. It opens one in/out
 * money window per query kind and builds group-order URLs from the current login.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Configuration;
using System.Windows.Forms;

using Jalnotec.Common;
using Jalnotec.Stocks;

namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// DDE 服務名稱 (Excel: =Robot|topic!item)
		/// </summary>
		private const string DDEServiceName = "Robot";

		#region DDE

		/// <summary>
		/// 啟用/關閉 DDE Server: 以 keepQuotationBoard 為共用行情表建立 RobotDdeServer 並註冊
		/// </summary>
		private void InitalizeDDE(bool enable)
		{
			try
			{
				if (enable)
				{
					// Enabling twice is harmless: a running server is kept.
					if (ddeServer == null)
					{
						ddeServer = new RobotDdeServer(DDEServiceName, keepQuotationBoard);
						ddeServer.RegisterStockEvent += new RobotDdeServer.RegisterStockHandler(ddeServer_RegisterStockEvent);
						ddeServer.Start();
						EventLogs.WriteLine("InitalizeDDE() DDE server " + DDEServiceName + " started");
					}
				}
				else
				{
					if (ddeServer != null)
					{
						// The field is cleared before Stop and Dispose, so it no longer refers to
						// the server being shut down.
						RobotDdeServer server = ddeServer;
						ddeServer = null;
						server.RegisterStockEvent -= new RobotDdeServer.RegisterStockHandler(ddeServer_RegisterStockEvent);
						server.Stop();
						server.Dispose();
						EventLogs.WriteLine("InitalizeDDE() DDE server " + DDEServiceName + " stopped");
					}
				}
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("InitalizeDDE(" + enable + ") Exception : " + ex.ToString());
			}
		}

		/// <summary>
		/// DDE client 要求的商品不在行情表時, 向行情主機註冊 (key = FutureKey.GetID(): 交易所,商品,年,月,買賣權,履約價*10000)
		/// </summary>
		private void ddeServer_RegisterStockEvent(string sFutureKey)
		{
			try
			{
				// Expected fields: exchange, commodity, year, month, call/put, strike*10000;
				// FutureKey takes them as exchange, commodity, call/put, year, month, then "0". A
				// strike of 18000 arrives as "180000000", which fits Int32; anything above
				// 2147483647 makes Convert.ToInt32 throw, and the catch logs it.
				string[] k = sFutureKey.Split(',');
				// Fewer than six fields: the request is ignored without logging.
				if (k.Length < 6)
					return;
				FutureKey fKey = new FutureKey(k[0].Trim(), k[1].Trim(), k[4], k[2], k[3], "0");
				fKey.StrikePrice = Convert.ToInt32(k[5]);
				// The table key is rebuilt from the FutureKey rather than taken from the raw
				// string, so it has the format GetID produces.
				string key = fKey.GetID();

				QuotationBoard qb = new QuotationBoard(k[1].Trim(), k[1].Trim());
				qb.AddFutureKey(fKey);
				// The check and the add are done under the table's SyncRoot, so a repeated request
				// for a key already present returns here and is not ordered a second time.
				lock (keepQuotationBoard.SyncRoot)
				{
					if (keepQuotationBoard.ContainsKey(key))
						return;
					// A stock board goes in twice, under its full key and under its ID, both
					// entries pointing to the same QuotationBoard.
					keepQuotationBoard.Add(key, qb);
					// 台股/指數 的行情以代號到達 (netClient_StockDataArrivalEvent), 走台股連線
					if (qb.CommodityType == QuotationBoard.enumCommodityType.Stock && !keepQuotationBoard.ContainsKey(qb.ID))
						keepQuotationBoard.Add(qb.ID, qb);
				}
				// Stocks are ordered by ID on the stock connection; other kinds by FutureKey.
				// SendCommodityKey then follows either order call.
				if (qb.CommodityType == QuotationBoard.enumCommodityType.Stock)
					this.netClient.Order(qb.ID);
				else
					this.netClient.OrderCommodity(fKey);
				this.netClient.SendCommodityKey();
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("ddeServer_RegisterStockEvent(" + sFutureKey + ") Exception : " + ex.ToString());
			}
		}

		private void mItemDDE_Click(object sender, System.EventArgs e)
		{
			// Toggles the check first, so InitalizeDDE receives the new state.
			mItemDDE.Checked = !mItemDDE.Checked;
			InitalizeDDE(mItemDDE.Checked);
		}

		#endregion

		#region 匯出/匯入自選設定

		private void mItem_UserChoose_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "XML (*.xml)|*.xml";
			dlg.FileName = "UserChooseList_" + DateTime.Now.ToString("yyyyMMdd") + ".xml";
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			if (ExportUserChooseList(dlg.FileName))
				MessageBox.Show(this, "自選設定已匯出至\n" + dlg.FileName, "匯出自選設定");
			else
				MessageBox.Show(this, "自選設定匯出失敗", "匯出自選設定");
		}

		/// <summary>
		/// 將目前的自選清單 (含結構描述) 寫到 fileName
		/// </summary>
		private bool ExportUserChooseList(string fileName)
		{
			try
			{
				// The in-memory list is written when it has tables. Otherwise the file on disk is
				// copied, overwriting the target, and a missing UserChooseList.xml makes File.Copy
				// throw, so the method returns false.
				if (dsUserChooseGood != null && dsUserChooseGood.Tables.Count > 0)
					dsUserChooseGood.WriteXml(fileName, XmlWriteMode.WriteSchema);
				else
					File.Copy("UserChooseList.xml", fileName, true);
				return true;
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("ExportUserChooseList(" + fileName + ") Exception : " + ex.ToString());
				return false;
			}
		}

		private void mItemUserchooseRestore_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "XML (*.xml)|*.xml";
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			if (MessageBox.Show(this, "匯入後將取代目前的自選設定, 是否繼續?", "匯入自選設定", MessageBoxButtons.OKCancel) != DialogResult.OK)
				return;
			if (ImportUserChooseList(dlg.FileName))
				MessageBox.Show(this, "自選設定匯入完成", "匯入自選設定");
			else
				MessageBox.Show(this, "檔案格式不符, 自選設定未變更", "匯入自選設定");
		}

		/// <summary>
		/// 讀入 fileName 的自選清單, 檢查欄位後存為 UserChooseList.xml 並重新載入
		/// </summary>
		private bool ImportUserChooseList(string fileName)
		{
			try
			{
				DataSet ds = new DataSet();
				ds.ReadXml(fileName, XmlReadMode.ReadSchema);
				if (ds.Tables.Count <= 0)
					return false;
				// Every table must have all three columns; one table without them rejects the
				// whole file before anything is written.
				foreach (DataTable t in ds.Tables)
				{
					if (!t.Columns.Contains("StockCode") || !t.Columns.Contains("ExchangeID") || !t.Columns.Contains("CommodityID"))
						return false;
				}
				// The attributes are reset to Normal so a read-only UserChooseList.xml does not
				// block WriteXml.
				if (File.Exists("UserChooseList.xml"))
					File.SetAttributes("UserChooseList.xml", FileAttributes.Normal);
				ds.WriteXml("UserChooseList.xml", XmlWriteMode.WriteSchema);
				// Reloads only after the new file is on disk.
				this.ReloadUserChooseList();
				return true;
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("ImportUserChooseList(" + fileName + ") Exception : " + ex.ToString());
				return false;
			}
		}

		#endregion

		#region 建立未平倉Excel檔

		private void mItemTableOI_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "Excel (*.xls)|*.xls";
			dlg.FileName = "OI_" + DateTime.Now.ToString("yyyyMMdd") + ".xls";
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			// -1 means failure; 0 is a success when the table is null or empty.
			int count = WriteTableOI(dlg.FileName);
			if (count >= 0)
				MessageBox.Show(this, "未平倉資料 " + count + " 筆已寫入\n" + dlg.FileName, "建立未平倉Excel檔");
			else
				MessageBox.Show(this, "建立未平倉Excel檔失敗", "建立未平倉Excel檔");
		}

		/// <summary>
		/// 未平倉明細 (MsgProcess_All.E4_MON395) 以 Tab 分隔的 Unicode 文字寫成 Excel 可開啟的檔案; 回傳筆數, 失敗為 -1
		/// </summary>
		private int WriteTableOI(string fileName)
		{
			try
			{
				DataTable dt = Jalnotec.Order.MsgProcess_All.E4_MON395;
				// Tab-separated text in UTF-16 (Encoding.Unicode) with a .xls name, which Excel
				// opens as a sheet.
				StreamWriter sw = new StreamWriter(fileName, false, Encoding.Unicode);
				int count = 0;
				try
				{
					sw.WriteLine("成交日期\t委託書號\t買賣\t商品\t月份\t成交價\t口數\t序號");
					if (dt != null)
					{
						lock (dt)
						{
							// An empty filter selects every row, sorted by comno descending, then
							// trddt, then MAT_SEQNO.
							foreach (DataRow row in dt.Select("", "comno desc,trddt,MAT_SEQNO"))
							{
								sw.WriteLine(row["trddt"] + "\t" + row["ordno"] + "\t" + row["ps"] + "\t" + row["comno"] + "\t" + row["comym"] + "\t" + row["utprice"] + "\t" + row["qty"] + "\t" + row["MAT_SEQNO"]);
								count++;
							}
						}
					}
				}
				finally
				{
					// The writer closes even when a row throws; the outer catch then returns -1.
					sw.Close();
				}
				return count;
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("WriteTableOI(" + fileName + ") Exception : " + ex.ToString());
				return -1;
			}
		}

		#endregion

		#region 出入金查詢

		private void mItemMoney_Intra_Click(object sender, System.EventArgs e)
		{
			OpenInOutMoneyForm("Intra", ((MenuItem)sender).Text);
		}

		private void mItemMoney_National_Click(object sender, System.EventArgs e)
		{
			OpenInOutMoneyForm("National", ((MenuItem)sender).Text);
		}

		/// <summary>
		/// 出入金查詢視窗 (每種查詢一個視窗), 網頁由 CreateInOutMoney 依 QueryKind 導覽
		/// </summary>
		private void OpenInOutMoneyForm(string QueryKind, string text)
		{
			// The window name includes QueryKind, so there is at most one window per kind; a
			// second request activates and restores it.
			Form f = FindFormName("InOutMoney_" + QueryKind);
			if (f != null)
			{
				f.Activate();
				f.WindowState = FormWindowState.Normal;
				return;
			}
			Form newForm = new Form();
			newForm.Name = "InOutMoney_" + QueryKind;
			newForm.Text = LocalString.GetString("出入金查詢") + " - " + text;
			newForm.Owner = this;
			newForm.Icon = this.Icon;
			newForm.ShowInTaskbar = false;
			newForm.StartPosition = FormStartPosition.Manual;
			newForm.Left = 100;
			newForm.Top = 50;
			newForm.Size = new System.Drawing.Size(800, 600);
			newForm.Controls.Add(CreateInOutMoney(QueryKind));
			newForm.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
			newForm.Show();
			// Registered with manageForms only when that list exists.
			if (this.manageForms != null)
			{
				this.manageForms.Add(newForm, newForm.Text);
			}
		}

		#endregion

		#region 顯示風格

		private void mItemViewDisplayStylePink_Click(object sender, System.EventArgs e)
		{
			RenewColors("Data\\ColorsPink.xml");
		}

		#endregion

		#region 群組下單 國內/國外

		private void m_Item_Internal_Click(object sender, System.EventArgs e)
		{
			OpenGroupOrder(GroupOrderURL("/CapitalGroup/GroupTXOrder.asp"));
		}

		private void m_Item_Oversea_Click(object sender, System.EventArgs e)
		{
			OpenGroupOrder(GroupOrderURL("/CapitalGroup/GroupTXGLOrder.asp"));
		}

		/// <summary>
		/// 與 mItemGroupOrder_Click 相同的參數 (UK, tokenid, tokenvalue), page 為國內或國外下單頁
		/// </summary>
		private string GroupOrderURL(string page)
		{
			StringBuilder url = new StringBuilder();
			url.Append("http://");
			url.Append(ConfigurationSettings.AppSettings["GroupOrderServer"]);
			url.Append(page);
			url.Append("?UK=");
			url.Append(Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK);
			url.Append("&tokenid=");
			url.Append(Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO);
			url.Append("&tokenvalue=");
			url.Append(Jalnotec.Client.ClientLogin.CurrentClientLogin.Tokenvalue);
			return url.ToString();
		}

		#endregion
	}
}
