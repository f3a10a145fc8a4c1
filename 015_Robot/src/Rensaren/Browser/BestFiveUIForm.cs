using System;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Stocks;
using Robot;

namespace Rensaren.Browser
{
	/// <summary>
	/// 五檔 window ("BestFiveUIForm"): the best five bid and ask prices of one commodity
	/// (BestFive.BidAskUI, on its own quote connection). A click on a price is raised as
	/// OrderEvent for the order box. RobotForm's close handler calls Close, which ends the quote
	/// connection.
	/// </summary>
	public class BestFiveUIForm : System.Windows.Forms.Form, Rensaren.Order.CommonRule
	{
		private BestFive.BidAskUI bidAskUI;

		public event Rensaren.Order.OrderEventHandler OrderEvent;

		public BestFive.BidAskUI BidAsk
		{
			get { return bidAskUI; }
		}

		public BestFiveUIForm(QuotationBoard qb)
		{
			bidAskUI = new BestFive.BidAskUI(qb, BestFive.BidAskUI.ConnectType.Auto);
			bidAskUI.Dock = DockStyle.Fill;
			bidAskUI.OrderEvent += new BestFive.BidAskUI.OrderHandler(bidAskUI_OrderEvent);

			this.Name = "BestFiveUIForm";
			this.Text = "五檔 - " + (qb == null ? "" : qb.Name);
			this.Size = new Size(300, 220);
			this.ShowInTaskbar = false;
			this.Icon = RobotForm.ZenrilinIcon;
			this.Controls.Add(bidAskUI);
		}

		private void bidAskUI_OrderEvent(QuotationBoard qb, string Name, int index)
		{
			if (OrderEvent != null)
				OrderEvent(qb, Name, index, 0, Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno);
		}

		/// <summary>
		/// Releases the best-five control and its quote connection (the window itself is closing).
		/// </summary>
		public new void Close()
		{
			if (bidAskUI != null)
			{
				this.Controls.Remove(bidAskUI);
				bidAskUI.Dispose();
				bidAskUI = null;
			}
		}
	}
}
