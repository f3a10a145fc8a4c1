using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Common;
using Robot;

namespace Rensaren.Browser
{
	/// <summary>
	/// 行情表: the quote board list of Jalnotec.UI with Robot's common rule. It joins
	/// RobotForm.ArrayList_Common when created, so RobotForm pushes every quote into its qbc, and
	/// leaves the list again on Close.
	/// </summary>
	public class QuotationBoardlist : Jalnotec.UI.QuotationBoardList, Rensaren.Common.CommonUIRule
	{
		public QuotationBoardlist() : base()
		{
			InitialControl();
		}

		public QuotationBoardlist(DataTable dt, Size size, DataSet ds) : base(dt, size, ds)
		{
			InitialControl();
		}

		public QuotationBoardlist(DataTable dt, Size size, DataSet ds, string MarketName) : base(dt, size, ds, MarketName)
		{
			InitialControl();
		}

		private void InitialControl()
		{
			this.Dock = DockStyle.Fill;
			Regedit(RobotForm.ArrayList_Common);
		}

		#region 實作 CommonUIRule 規則
		//設定顏色
		public void SetupColor()
		{
			try
			{
				this.SetupDisplayColor();
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("QuotationBoardlist.SetupColor() : " + ex.Message);
			}
		}
		//註冊到偵測列中
		public void Regedit(ArrayList list)
		{
			if (!list.Contains(this))
				list.Add(this);
		}
		//取消註冊
		public void UnRegedit(ArrayList list)
		{
			if (list.Contains(this))
				list.Remove(this);
		}
		//關閉物件
		public void Close()
		{
			UnRegedit(RobotForm.ArrayList_Common);
			// Dispose() so the collector does not dispose it again later (its board saving its settings from that thread)
			this.Dispose();
		}
		#endregion
	}
}
