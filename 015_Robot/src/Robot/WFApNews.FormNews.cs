/*
 * Window with a WebBrowser that fills it; on Load it navigates to an address built from the
 * GraphServerURI setting.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace WFApNews
{
	/// <summary>
	/// 路透新聞: the broker's Reuters news page (GraphServerURI + ForAP/ReutersNews/NewsSubjectAll.htm)
	/// in a browser window.
	/// </summary>
	public class FormNews : System.Windows.Forms.Form
	{
		private System.Windows.Forms.WebBrowser webBrowserNews;
		private System.ComponentModel.Container components = null;

		public FormNews()
		{
			InitializeComponent();
		}

		/// <summary>新聞頁網址</summary>
		public static string NewsURL
		{
			// This is plain concatenation, so GraphServerURI needs a trailing slash. A missing
			// setting leaves only the relative path.
			get { return ConfigurationManager.AppSettings["GraphServerURI"] + "ForAP/ReutersNews/NewsSubjectAll.htm"; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.webBrowserNews = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowserNews
			// 
			this.webBrowserNews.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowserNews.Name = "webBrowserNews";
			this.webBrowserNews.ScriptErrorsSuppressed = true;
			this.webBrowserNews.TabIndex = 0;
			// 
			// FormNews
			// 
			this.ClientSize = new System.Drawing.Size(760, 560);
			this.Controls.Add(this.webBrowserNews);
			this.Name = "FormNews";
			this.Text = "路透新聞";
			this.Load += new System.EventHandler(this.FormNews_Load);
			this.ResumeLayout(false);
		}

		private void FormNews_Load(object sender, System.EventArgs e)
		{
			// A navigation failure is logged, not rethrown, so the window still opens, blank.
			try
			{
				webBrowserNews.Navigate(NewsURL);
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("FormNews_Load() Navigate Exception : " + ex.Message);
			}
		}
	}
}
