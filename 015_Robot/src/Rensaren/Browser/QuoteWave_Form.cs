/*
 * Hosts a QuoteWave chart in its own Form. The base chart is built from qb first; InitialControl
 * then wires the best-five order and title events, registers the control in
 * RobotForm.ArrayList_Common and shows the window. Best-five clicks are passed on as OrderEvent
 * with the current login's account. ExchangeCommodity switches the chart to another board unless
 * CheckBox_Link is checked. Close and Dispose both unregister the control from the shared list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Stocks;
using Robot;

namespace Rensaren.Browser
{
	/// <summary>
	/// 走勢圖-2 window: a QuoteWave (price trend with best five) in its own window (MainForm, named "QuoteWaveForm" for
	/// RobotForm's close handler and the layout). The window opens as soon as it is built.
	/// </summary>
	public class QuoteWave_Form : QuoteWave.QuoteWave, Rensaren.Common.CommonUIRule, CommonRule, Rensaren.Order.CommonRule
	{
		/// <summary>
		/// Created at field initialisation, before any constructor runs; replacing it through
		/// MainForm afterwards leaves the chart inside the first window.
		/// </summary>
		private Form form = new Form();

		public event Rensaren.Order.OrderEventHandler OrderEvent;

		public Form MainForm
		{
			get { return form; }
			set { form = value; }
		}

		public QuoteWave_Form(QuotationBoard qb) : base(qb)
		{
			InitialControl(new Point(100, 100), new Size(640, 480));
		}

		public QuoteWave_Form(int left, int top, int width, int height, QuotationBoard qb) : base(qb)
		{
			InitialControl(new Point(left, top), new Size(width, height));
		}

		private void InitialControl(Point location, Size size)
		{
			this.Dock = DockStyle.Fill;
			// Subscribes through the base class's add accessor, which adds to its private
			// BestFiveOrder delegate.
			base.BestFiveOrderEvent += new QuoteWave.QuoteWave.BestFiveOrderHandler(WAVEControl_OrderEvent);
			base.ChangeTitle += new QuoteWave.QuoteWave.ChangeFormTitle(WAVEControl_ChangeTitle);
			this.Regedit(RobotForm.ArrayList_Common);

			form.Name = "QuoteWaveForm";
			form.Text = "走勢圖2 - " + this.qbMain.Name;
			form.StartPosition = FormStartPosition.Manual;
			form.Location = location;
			form.Size = size;
			form.ShowInTaskbar = false;
			form.Load += new EventHandler(form_Load);
			form.Controls.Add(this);
			// Showing here means the window is visible as soon as the constructor returns.
			form.Show();
		}

		private void form_Load(object sender, EventArgs e)
		{
			form.Icon = RobotForm.ZenrilinIcon;
		}

		private void WAVEControl_ChangeTitle(string title, object tag)
		{
			form.Text = "走勢圖2 - " + title;
		}

		#region 實作 CommonUIRule 規則
		/// <summary>
		/// `new` hides the base SetupColor so the CommonUIRule call lands here; it only forwards to
		/// the base.
		/// </summary>
		public new void SetupColor()
		{
			base.SetupColor();
		}

		/// <summary>
		/// The Contains check keeps the control in the list only once.
		/// </summary>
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

		/// <summary>
		/// Unregisters, closes the base chart, then disposes; Dispose unregisters again, which does
		/// nothing once the control is gone from the list.
		/// </summary>
		public new void Close()
		{
			this.UnRegedit(RobotForm.ArrayList_Common);
			base.Close();
			this.Dispose();
		}
		#endregion

		#region 實作 CommonRule 規則
		public bool ExchangeCommodity(object obj)
		{
			// While CheckBox_Link is checked, the chart keeps its commodity and refuses the
			// switch.
			if (base.CheckBox_Link.Checked)
				return false;
			if (!(obj is QuotationBoard))
				return false;
			// If ChangeFuture throws, the result is false and the title is left unchanged.
			try
			{
				base.ChangeFuture((QuotationBoard)obj);
				form.Text = "走勢圖2 - " + ((QuotationBoard)obj).Name;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion

		private void WAVEControl_OrderEvent(object qb, string Name, int index)
		{
			if (OrderEvent != null)
			{
				// Passes 0 as the fourth argument and the current login's Actno as the account.
				OrderEvent(qb, Name, index, 0, Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Unregisters even when disposing is false, before the base class releases the chart.
			this.UnRegedit(RobotForm.ArrayList_Common);
			base.Dispose(disposing);
		}
	}
}
