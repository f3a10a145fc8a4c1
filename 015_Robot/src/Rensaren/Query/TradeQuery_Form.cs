using System;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Common;
using Robot;

namespace Rensaren.Query
{
	/// <summary>
	/// 交易查詢 window (toolbar 交易查詢, layout "QueryTrade"): the broker's trade query page
	/// (QueryTradeServer?UK=...) in its own window (Mainform, named "QueryTrade"). Show opens the
	/// window; the page loads once the browser has its handle.
	/// </summary>
	public class TradeQuery_Form : Rensaren.News.wWebBrowser
	{
		private Form form = new Form();

		public Form Mainform
		{
			get { return form; }
			set { form = value; }
		}

		public TradeQuery_Form(string url) : this(url, 50, 50, 800, 600)
		{
		}

		public TradeQuery_Form(string url, int left, int top, int width, int height) : base(url)
		{
			this.HandleCreated += new EventHandler(TradeQuery_Form_HandleCreated);

			form.Name = "QueryTrade";
			form.Text = LocalString.GetString("交易查詢");
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(left, top);
			form.Size = new Size(width, height);
			form.ShowInTaskbar = false;
			form.Load += new EventHandler(form_Load);
			form.Controls.Add(this);
		}

		private void form_Load(object sender, EventArgs e)
		{
			form.Icon = RobotForm.ZenrilinIcon;
		}

		private void TradeQuery_Form_HandleCreated(object sender, EventArgs e)
		{
			try
			{
				if (this.UrlAddress != null)
					this.Navigate(this.UrlAddress);
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("交易查詢頁面 : " + ex.Message);
			}
		}

		/// <summary>
		/// Opens the window holding the page.
		/// </summary>
		public new void Show()
		{
			form.Show();
		}
	}
}
