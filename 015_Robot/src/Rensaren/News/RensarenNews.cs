using System;
using System.Windows.Forms;

using Jalnotec.Common;

namespace Rensaren.News
{
	/// <summary>
	/// 即時新聞: the broker's news page (GraphServerURI + ForAP/RealTimeNews/NewsSubjectAll.htm) in
	/// a browser, as the layout panel "panelNews" or inside the "News" window (RobotForm's
	/// OpenNewsForm). The page loads once the browser has its handle; BrowseWeb shows another
	/// news page.
	/// </summary>
	public class RensarenNews : wWebBrowser, NewsCommonRule
	{
		public RensarenNews(string url) : base(url)
		{
			this.Name = "RensarenNews";
			this.HandleCreated += new EventHandler(RensarenNews_HandleCreated);
		}

		private void RensarenNews_HandleCreated(object sender, EventArgs e)
		{
			try
			{
				if (this.UrlAddress != null)
					this.Navigate(this.UrlAddress);
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("即時新聞頁面 : " + ex.Message);
			}
		}

		#region 實作 NewsCommonRule
		public void BrowseWeb(string Urlpath)
		{
			this.UrlAddress = Urlpath;
			try
			{
				this.Navigate(Urlpath);
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("即時新聞頁面 : " + ex.Message);
			}
		}
		#endregion
	}
}
