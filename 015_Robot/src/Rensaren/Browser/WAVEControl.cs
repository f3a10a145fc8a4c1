using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Stocks;
using Robot;

namespace Rensaren.Browser
{
	/// <summary>
	/// 走勢圖 panel: WaveControl with Robot's common rules. It follows the commodity chosen on the
	/// quote board (ExchangeCommodity) unless its link box is checked, and turns a click on the
	/// chart's prices into an order request for the order box (OrderEvent).
	/// </summary>
	public class WAVEControl : WaveControl.WaveControl, Rensaren.Common.CommonUIRule, CommonRule, Rensaren.Order.CommonRule
	{
		public new event Rensaren.Order.OrderEventHandler OrderEvent;

		public WAVEControl() : base()
		{
			InitialControl();
		}

		public WAVEControl(QuotationBoard qb) : base(qb)
		{
			InitialControl();
		}

		public WAVEControl(QuotationBoard qb, Size size) : base(qb, size)
		{
			InitialControl();
		}

		private void InitialControl()
		{
			this.Dock = DockStyle.Fill;
			base.OrderEvent += new WaveControl.WaveControl.BestFiveOrderHandler(WAVEControl_OrderEvent);
			this.Regedit(RobotForm.ArrayList_Common);
		}

		#region 實作 CommonUIRule 規則
		public new void SetupColor()
		{
			base.SetupColor();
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

		public new void Close()
		{
			this.UnRegedit(RobotForm.ArrayList_Common);
			base.Close();
			this.Dispose();
		}
		#endregion

		#region 實作 CommonRule 規則
		/// <summary>
		/// 切換商品: refused while the link box (鎖定) is checked.
		/// </summary>
		public bool ExchangeCommodity(object obj)
		{
			if (base.CheckBox_Link.Checked)
				return false;
			if (!(obj is QuotationBoard))
				return false;
			try
			{
				base.ChangeFuture((QuotationBoard)obj);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion

		/// <summary>
		/// The chart raises "B" or "S" with the clicked price in qb.OrderPrice; the order box gets
		/// it with quantity 0 on the current account.
		/// </summary>
		private void WAVEControl_OrderEvent(object qb, string Name, int index)
		{
			if (OrderEvent != null)
			{
				OrderEvent(qb, Name, index, 0, Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno);
			}
		}

		protected override void Dispose(bool disposing)
		{
			this.UnRegedit(RobotForm.ArrayList_Common);
			base.Dispose(disposing);
		}
	}
}
