using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Common;
using Robot;

namespace Rensaren.Browser
{
	/// <summary>
	/// 群組下單 window: a quote board (Qlist) above the broker's group order page. RobotForm wires
	/// the board's price clicks to the page (SetGroupOrderPrice, which finds the page in
	/// Mainform.Tag). Mainform is named "GroupOrderWindow"; the caller shows it.
	/// </summary>
	public class GroupOrder_Form : System.Windows.Forms.UserControl, Rensaren.Common.CommonUIRule
	{
		private Form form = new Form();
		private QuotationBoardlist qlist;
		private Rensaren.News.wWebBrowser browser;
		private Splitter splitter;

		public Form Mainform
		{
			get { return form; }
			set { form = value; }
		}

		public QuotationBoardlist Qlist
		{
			get { return qlist; }
			set { qlist = value; }
		}

		public GroupOrder_Form(string url)
		{
			this.Dock = DockStyle.Fill;

			qlist = new QuotationBoardlist(null, new Size(960, 260), ReadUserChooseList());
			qlist.Dock = DockStyle.Top;
			qlist.Height = 260;

			splitter = new Splitter();
			splitter.Dock = DockStyle.Top;

			browser = new Rensaren.News.wWebBrowser(url);
			browser.Dock = DockStyle.Fill;
			// The page is loaded once the browser has its window handle.
			browser.Tag = url;
			browser.HandleCreated += new EventHandler(browser_HandleCreated);

			this.Controls.Add(browser);
			this.Controls.Add(splitter);
			this.Controls.Add(qlist);

			form.Name = "GroupOrderWindow";
			form.Text = LocalString.GetString("群組下單");
			form.Tag = browser;
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(10, 10);
			form.Size = new Size(970, 800);
			form.ShowInTaskbar = false;
			form.Load += new EventHandler(form_Load);
			form.Controls.Add(this);
		}

		/// <summary>
		/// The watch lists (UserChooseList.xml) the board's list box offers, read the way RobotForm
		/// reads them; without the file the box offers one empty list.
		/// </summary>
		private static System.Data.DataSet ReadUserChooseList()
		{
			System.Data.DataSet ds = new System.Data.DataSet();
			try
			{
				ds.ReadXml(System.IO.Path.Combine(RobotForm.AppPath, "UserChooseList.xml"), System.Data.XmlReadMode.ReadSchema);
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("群組下單 讀取自選股 : " + ex.Message);
			}
			if (ds.Tables.Count == 0)
				ds.Tables.Add(LocalString.GetString("自選股"));
			return ds;
		}

		private void form_Load(object sender, EventArgs e)
		{
			form.Icon = RobotForm.ZenrilinIcon;
		}

		private void browser_HandleCreated(object sender, EventArgs e)
		{
			try
			{
				if (browser.UrlAddress != null)
					browser.Navigate(browser.UrlAddress);
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("群組下單頁面 : " + ex.Message);
			}
		}

		#region 實作 CommonUIRule 規則
		public void SetupColor()
		{
			qlist.SetupColor();
		}

		public void Regedit(ArrayList list)
		{
			if (!list.Contains(this))
				list.Add(this);
		}

		public void UnRegedit(ArrayList list)
		{
			if (list.Contains(this))
				list.Remove(this);
		}

		public void Close()
		{
			UnRegedit(RobotForm.ArrayList_Common);
			qlist.Close();
			browser.Close();
			this.Dispose();
		}
		#endregion
	}
}
