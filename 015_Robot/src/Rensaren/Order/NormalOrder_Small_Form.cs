/*
 * Wraps the small UCMandateRensaren_Small order box in a docked UserControl inside its own tool
 * window, which the constructor shows before it returns. Shared report and multi-order tables are
 * passed to the box by ref. The order, API and cancel-all events are re-raised here unchanged, and
 * so is the box's special-order event, with all ten of its arguments. Both MutiOrderSend and
 * OrderInsert from the box come out as the single MultiOrderSend event. The control stays in
 * RobotForm.ArrayList_Common from construction until Close or Dispose.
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
	/// 小型下單匣 window (layout "Mandate_Small"): the small order box UCMandateRensaren_Small
	/// (UcMandate) in its own window (Mainform, named "Mandate_Small"), shown when built. Its
	/// stop and special orders come out as SpecOrderEvent.
	/// </summary>
	public class NormalOrder_Small_Form : System.Windows.Forms.UserControl, Rensaren.Common.CommonUIRule, INormalOrder, CommonRule
	{
		private Jalnotec.Order.UCMandateRensaren_Small ucMandate;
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

		public Jalnotec.Order.UCMandateRensaren_Small UcMandate
		{
			get { return ucMandate; }
			set { ucMandate = value; }
		}

		public NormalOrder_Small_Form(ref DataTable dtReports, string sendURL, ref DataTable dtMutiOrder, ref DataTable dtGLMutiOrder)
		{
			// The product documents come from OrderXmlFiles, read at this moment. Each is
			// RobotForm's loaded copy when that has a root element, or else a fresh read of the
			// Data file, which is empty if the read fails. GLOpt can be null.
			ucMandate = new Jalnotec.Order.UCMandateRensaren_Small(ref dtReports, sendURL, OrderXmlFiles.Future, OrderXmlFiles.Option, OrderXmlFiles.GL, ref dtMutiOrder, ref dtGLMutiOrder, OrderXmlFiles.GLOpt);
			ucMandate.Dock = DockStyle.Fill;
			ucMandate.SpecOrderEvent += new Jalnotec.Order.UCMandateRensaren_Small.SpecOrderEventHandler(ucMandate_SpecOrderEvent);
			ucMandate.MutiOrderSend += new Jalnotec.Order.UCMandateRensaren_Small.ClickChangeHandler(ucMandate_MutiOrderSend);
			// OrderInsert shares the multi-order handler, so an insert reaches listeners as
			// MultiOrderSend carrying the tab key, and they cannot tell the two apart from the
			// event itself.
			ucMandate.OrderInsert += new Jalnotec.Order.UCMandateRensaren_Small.ClickChangeHandler(ucMandate_MutiOrderSend);
			ucMandate.SendOrderEvent += new Jalnotec.Order.UCMandateRensaren_Small.ClickChangeHandler2(ucMandate_SendOrderEvent);
			ucMandate.SendOrder_API_Event += new Jalnotec.Order.UCMandateRensaren_Small.SendOrder_API(ucMandate_SendOrder_API_Event);
			ucMandate.SendCancelOrderALL_API_Event += new Jalnotec.Order.UCMandateRensaren_Small.SendCancelOrderALL_API(ucMandate_SendCancelOrderALL_API_Event);

			this.Dock = DockStyle.Fill;
			this.Name = "NormalOrder_Small_Form";
			this.Controls.Add(ucMandate);

			// Registration happens before the window is shown, and a repeated call does not add a
			// second entry because Regedit checks Contains first.
			Regedit(RobotForm.ArrayList_Common);

			form.Name = "Mandate_Small";
			form.Text = LocalString.GetString("小型下單匣");
			form.StartPosition = FormStartPosition.Manual;
			// 420 by 250 is the client area only; the title bar and borders add to the outer size.
			form.ClientSize = new Size(420, 250);
			form.ShowInTaskbar = false;
			// Load fires inside the Show call two lines down, so the icon is set before the window
			// is first drawn.
			form.Load += new EventHandler(form_Load);
			form.Controls.Add(this);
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

		private void ucMandate_SendOrder_API_Event(string Orderinfo)
		{
			if (SendOrder_API_Event != null)
				SendOrder_API_Event(Orderinfo);
		}

		private void ucMandate_SendCancelOrderALL_API_Event()
		{
			if (SendCancelOrderALL_API_Event != null)
				SendCancelOrderALL_API_Event();
		}
		private void ucMandate_SpecOrderEvent(object qb, string Name, string Qty, string Opens, string NewOrder, string dayTrade, string account, string company, DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum specType, object condition)
		{
			// Quote, name, quantity, opens, new-order flag, day-trade flag, account, company,
			// special type and condition are passed on in the same order, with no checks or
			// conversion.
			if (SpecOrderEvent != null)
				SpecOrderEvent(qb, Name, Qty, Opens, NewOrder, dayTrade, account, company, specType, condition);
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
				// A colour failure is logged under this class's name and not rethrown, so the
				// caller continues with its other controls.
				ucMandate.ChangeDisplayColors();
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("NormalOrder_Small_Form.SetupColor() : " + ex.Message);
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
			// Close removes the list entry and then disposes; the second UnRegedit inside Dispose
			// finds nothing and leaves the list as it is.
			UnRegedit(RobotForm.ArrayList_Common);
			this.Dispose();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// This also runs when the host window disposes its child controls on closing, which
			// keeps the shared list free of disposed controls even without Close.
			UnRegedit(RobotForm.ArrayList_Common);
			base.Dispose(disposing);
		}
	}
}
