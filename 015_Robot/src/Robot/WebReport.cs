/*
 * Maps a report topic to a web address. FindURL searches the stock, bulletin and end-of-day lists
 * in that order, and the matching index becomes a two-digit page number under the GraphServerURI
 * root. Only stock pages carry the stock id and name, which come from the constructor or stay at
 * their defaults.
 */
using System;
using System.Configuration;

using Jalnotec.Common;

namespace Robot
{
	/// <summary>
	/// 個股 / 股市公告 / 盤後分析 網頁報表: 各主題 (選單文字) 對應的網址, 由設定 GraphServerURI 組成
	/// (ForAP/Stock/Sxx.aspx?StockID=&amp;StockName=, ForAP/Bulletin/Bxx.aspx, ForAP/EndAnalyze/Axx.aspx)
	/// </summary>
	public class WebReport
	{
		/// <summary>個股</summary>
		public string[] SupportStocks = new string[] {
			"個股速覽", "個股基本資料", "股東會及除權息資料", "董監持股狀況", "資產負債表及損益表",
			"業外分析表", "財務比率表", "營收盈餘資料", "經營績效表", "轉投資事業及重要資產",
			"集保外資融資融券", "三大法人買賣超", "熱門股進出表", "券商進出前30名", "券商進出排名",
			"融資融券餘額", "權證基本資料" };

		/// <summary>股市公告</summary>
		public string[] SupportBulletins = new string[] {
			"近一個月股東會一覽表", "近一個月除權除息一覽表", "業績簡訊", "證交所盤中公告",
			"櫃檯中心盤中公告", "期交所盤中公告" };

		/// <summary>盤後分析</summary>
		public string[] SupportEndAnalyzes = new string[] {
			"近一年大盤成交值、量一覽表", "近一個月三大法人買賣超金額", "三大法人持股變動表排行50名",
			"每日熱門股買賣超排行50名", "融資融券使用率排行50名", "融資融券增減張數排行50名",
			"融券最後回補日一覽表", "融資限額一覽表", "最近一週董監大股東申報轉讓一覽表",
			"董監設質比率排行50名", "營收成長率排行50名", "季營益率排行50名" };

		private string mStockID = "2330";
		private string mStockName = "台積電";

		public WebReport()
		{
		}

		public WebReport(string stockID, string stockName)
		{
			mStockID = stockID;
			mStockName = stockName;
		}

		/// <summary>
		/// 主題 (中文選單文字或其語系字串) 的網址; 不支援的主題回傳 about:blank
		/// </summary>
		public string FindURL(string topic)
		{
			string root = ConfigurationSettings.AppSettings["GraphServerURI"];
			if (root == null)
				root = "";
			// Example: 財務比率表 is index 6 in SupportStocks, so the page is S07.aspx. The id and name
			// pass through Uri.EscapeDataString so that spaces, ampersands and Chinese text
			// survive the query string.
			int i = IndexOf(SupportStocks, topic);
			if (i >= 0)
				return root + "ForAP/Stock/S" + (i + 1).ToString("00") + ".aspx?StockID="
					+ Uri.EscapeDataString(mStockID == null ? "" : mStockID)
					+ "&StockName=" + Uri.EscapeDataString(mStockName == null ? "" : mStockName);
			i = IndexOf(SupportBulletins, topic);
			if (i >= 0)
				return root + "ForAP/Bulletin/B" + (i + 1).ToString("00") + ".aspx";
			i = IndexOf(SupportEndAnalyzes, topic);
			if (i >= 0)
				return root + "ForAP/EndAnalyze/A" + (i + 1).ToString("00") + ".aspx";
			// A null topic, or a topic found in no list, yields about:blank, an empty page.
			return "about:blank";
		}

		private static int IndexOf(string[] list, string topic)
		{
			if (topic == null)
				return -1;
			// Surrounding whitespace is ignored. Each entry matches either as written or as its
			// LocalString.GetString form, and the first match wins.
			topic = topic.Trim();
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] == topic || LocalString.GetString(list[i]) == topic)
					return i;
			}
			return -1;
		}
	}
}
