/*
 * Hosts a web page in a Windows Forms browser control that fills its parent. Instances add or
 * remove themselves in the static RobotForm.ArrayList_Common list. Close takes the instance out of
 * that list, and Dispose calls Close before the base disposal.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Rensaren.Common;


namespace Rensaren.News
{
	/// <summary>
	/// wWebBrowser 的摘要描述。
	/// </summary>
	public class wWebBrowser: System.Windows.Forms.WebBrowser  , Common.CommonUIRule, IDisposable
	{
		// All base class members are inherited by the derived class.

		#region define

		string urladdress;
		
		public string ID;

		public Jalnotec.Stocks.QuotationBoard CurrentTrade;

		#endregion

		#region 屬性
		
		public string UrlAddress
		{
			set { urladdress = value; }
			get { return urladdress; }
		}

		#endregion

		#region constructor

		public wWebBrowser()
		{
		}
		public wWebBrowser(string url)
		{
			urladdress = url;
			this.Dock = System.Windows.Forms.DockStyle.Fill;
		}
		
		// 解構函式 Destructor
		~wWebBrowser()
		{
			CurrentTrade = null;
		}
		#endregion

		#region Coloring

		public void SetupColor()
		{
		}

		#endregion		

		#region IDisposable 成員

		#region >

		/// <summary>
		/// Adds this instance to the static RobotForm.ArrayList_Common list rather than to the list
		/// argument; the Contains check stops it from being listed twice.
		/// </summary>
		public void Regedit(ArrayList list)
		{
			if (!Robot.RobotForm.ArrayList_Common.Contains(this))
			{
				
				Robot.RobotForm.ArrayList_Common.Add(this);
			}
		}
		public void UnRegedit (ArrayList list)
		{
			if (Robot.RobotForm.ArrayList_Common.Contains(this))
			{    
				Robot.RobotForm.ArrayList_Common.Remove(this);
			}
		}
		#endregion

		#region >
		public void Close()
		{
			UnRegedit(Robot.RobotForm.ArrayList_Common);
		}

		#endregion
		#region IDisposable 成員

		/// <summary>
		/// This hides the base Dispose, so it runs only through a wWebBrowser or IDisposable
		/// reference, not through a WebBrowser or Component reference; it unregisters before the
		/// base cleanup.
		/// </summary>
		public new void Dispose()
		{
			Close();
			Dispose(true);
		}

		#endregion
		#region Handle

		private void WebBrowser_HandleCreated(object sender, EventArgs e)
		{
			if (urladdress != null)
			{
				Navigate(urladdress);
			}		
		}

		#endregion

		#endregion
	}
}
