/*
 * Wraps the one-row SimpleOrder bar in a docked UserControl inside its own tool window, but the
 * constructor leaves that window hidden until show() is called. The shared report and multi-order
 * tables are passed to the bar by ref. Only the bar's multi-order and send events are subscribed,
 * and they are re-raised unchanged through this class's events. The control is registered in
 * RobotForm.ArrayList_Common when built and removed on Close or Dispose. Language, report-row
 * picks and quote information are handed straight to the bar.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Common;
using Jalnotec.Stocks;
using Robot;

namespace Rensaren.Order
{
	/// <summary>
	/// 簡易下單匣 window (layout "SimpleOrder"): the one-row order bar SimpleOrder (UcMandate) in
	/// its own window (Mainform, named "SimpleOrder"), shown by show(). SimpleOrder sends by HTTP
	/// only, so the two API events of INormalOrder are never raised here.
	/// </summary>
	public class SimpleOrder_Form : System.Windows.Forms.UserControl, Rensaren.Common.CommonUIRule, INormalOrder, CommonRule
	{
		private Jalnotec.Order.SimpleOrder ucMandate;
		private Form form = new Form();

		public Form Mainform
		{
			get { return form; }
			set { form = value; }
		}

		public event MultiOrderSendHandler MultiOrderSend;
		public event SpecOrderHandler SpecOrderEvent;
		public event SendOrderHandler SendOrderEvent;
		public event SendOrder_API_Handler SendOrder_API_Event;
		public event SendCancelOrderALL_API_Handler SendCancelOrderALL_API_Event;
		public event OrderEventHandler OrderEvent;

		public Jalnotec.Order.SimpleOrder UcMandate
		{
			get { return ucMandate; }
			set { ucMandate = value; }
		}

		public SimpleOrder_Form(ref DataTable dtReports, string sendURL, ref DataTable dtMutiOrder, ref DataTable dtGLMutiOrder)
		{
			// All four product documents are fetched from OrderXmlFiles at this point. Each is
			// RobotForm's loaded copy when that has a root element; otherwise it is read from the
			// Data file, and it is empty when that file is missing or unreadable. GLOpt may be
			// null.
			ucMandate = new Jalnotec.Order.SimpleOrder(ref dtReports, sendURL, OrderXmlFiles.Future, OrderXmlFiles.Option, OrderXmlFiles.GL, ref dtMutiOrder, ref dtGLMutiOrder, OrderXmlFiles.GLOpt);
			ucMandate.Dock = DockStyle.Fill;
			ucMandate.MutiOrderSend += new Jalnotec.Order.SimpleOrder.ClickChangeHandler(ucMandate_MutiOrderSend);
			ucMandate.SendOrderEvent += new Jalnotec.Order.SimpleOrder.ClickChangeHandler2(ucMandate_SendOrderEvent);

			this.Dock = DockStyle.Fill;
			this.Name = "SimpleOrder_Form";
			this.Controls.Add(ucMandate);

			// The control is registered even though its window is not yet visible, so list-wide
			// calls such as colour changes reach it before show().
			Regedit(RobotForm.ArrayList_Common);

			form.Name = "SimpleOrder";
			form.Text = LocalString.GetString("簡易下單匣");
			form.StartPosition = FormStartPosition.Manual;
			// The client area is 792 by 131 pixels, wide and short; borders and the title bar are
			// extra.
			form.ClientSize = new Size(792, 131);
			form.ShowInTaskbar = false;
			form.Load += new EventHandler(form_Load);
			// Unlike the constructor of a window that shows itself, this one stops here, so Load
			// and the icon wait until show() first runs.
			form.Controls.Add(this);
		}

		/// <summary>
		/// Shows the window (the simple order box is shown by its opener, not when built).
		/// </summary>
		public void show()
		{
			// Each call shows the same form built in the constructor, or whatever form was last
			// assigned through Mainform.
			form.Show();
		}

		private void form_Load(object sender, EventArgs e)
		{
			form.Icon = RobotForm.ZenrilinIcon;
		}

		#region 下單匣事件
		private void ucMandate_MutiOrderSend(string TabKey)
		{
			if (MultiOrderSend != null)
				MultiOrderSend(TabKey);
		}

		private void ucMandate_SendOrderEvent()
		{
			if (SendOrderEvent != null)
				SendOrderEvent();
		}

		#endregion

		#region 實作 INormalOrder
		public void ChangeLanguage(string language)
		{
			ucMandate.ChangeLanguage(language);
		}

		public void DataGridReport_MouseUp(int key, string orderno)
		{
			ucMandate.dataGridReport_MouseUp(key, orderno);
		}

		public void SetInformation(QuotationBoard quotation, string ServiceType, int Qty)
		{
			ucMandate.SetInformation(quotation, ServiceType, Qty);
		}
		#endregion

		#region 實作 CommonUIRule 規則
		public void SetupColor()
		{
			try
			{
				// A colour failure is logged with the class name and swallowed, so the caller is
				// not stopped by this control.
				ucMandate.ChangeDisplayColors();
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("SimpleOrder_Form.SetupColor() : " + ex.Message);
			}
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
			// Close removes the list entry and then disposes; the UnRegedit inside Dispose finds
			// nothing left to remove.
			UnRegedit(RobotForm.ArrayList_Common);
			this.Dispose();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// This also runs when the host window disposes its children on closing, so the list
			// entry is removed even without Close.
			UnRegedit(RobotForm.ArrayList_Common);
			base.Dispose(disposing);
		}
	}
}
