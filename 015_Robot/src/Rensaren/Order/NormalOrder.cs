/*
 * Hosts the order-entry box in a dockable panel. The box is built over the report table, send URL,
 * order XML files and the two multi-order tables. Four of its events are raised again unchanged as
 * this panel's MultiOrderSend, SendOrderEvent, SendOrder_API_Event and
 * SendCancelOrderALL_API_Event. The INormalOrder calls pass a language, a quote or a report-row
 * click straight to the box. The panel joins RobotForm.ArrayList_Common when built and leaves it
 * on Close or Dispose.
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
	/// 下單匣 panel (layout panel "panelOrder"): the order box UCMandateRensaren (UcMandate) with
	/// Robot's rules. Its order, multi-order and API events are raised as this panel's events; a
	/// click on a quote reaches it through SetInformation, a click on a report row through
	/// DataGridReport_MouseUp.
	/// </summary>
	public class NormalOrder : System.Windows.Forms.UserControl, Rensaren.Common.CommonUIRule, INormalOrder, CommonRule
	{
		/// <summary>
		/// Set in the constructor; replacing it through UcMandate leaves the events wired to the
		/// first box, which also stays on the panel.
		/// </summary>
		private Jalnotec.Order.UCMandateRensaren ucMandate;

		public event MultiOrderSendHandler MultiOrderSend;
		public event SpecOrderHandler SpecOrderEvent;
		public event SendOrderHandler SendOrderEvent;
		public event SendOrder_API_Handler SendOrder_API_Event;
		public event SendCancelOrderALL_API_Handler SendCancelOrderALL_API_Event;
		public event OrderEventHandler OrderEvent;

		public Jalnotec.Order.UCMandateRensaren UcMandate
		{
			get { return ucMandate; }
			set { ucMandate = value; }
		}

		public NormalOrder(ref DataTable dtReports, string sendURL, ref DataTable dtMutiOrder, ref DataTable dtGLMutiOrder, Size size)
		{
			// Its argument order differs from this constructor's: report table and URL, three XML
			// files, the multi-order tables, then the GL option file.
			ucMandate = new Jalnotec.Order.UCMandateRensaren(ref dtReports, sendURL, OrderXmlFiles.Future, OrderXmlFiles.Option, OrderXmlFiles.GL, ref dtMutiOrder, ref dtGLMutiOrder, OrderXmlFiles.GLOpt);
			ucMandate.Dock = DockStyle.Fill;
			ucMandate.MutiOrderSend += new Jalnotec.Order.UCMandateRensaren.ClickChangeHandler(ucMandate_MutiOrderSend);
			ucMandate.SendOrderEvent += new Jalnotec.Order.UCMandateRensaren.ClickChangeHandler2(ucMandate_SendOrderEvent);
			ucMandate.SendOrder_API_Event += new Jalnotec.Order.UCMandateRensaren.SendOrder_API(ucMandate_SendOrder_API_Event);
			ucMandate.SendCancelOrderALL_API_Event += new Jalnotec.Order.UCMandateRensaren.SendCancelOrderALL_API(ucMandate_SendCancelOrderALL_API_Event);

			// The given size applies only until the panel is docked; with Fill the parent then
			// decides its size.
			this.Size = size;
			this.Dock = DockStyle.Fill;
			this.Name = "NormalOrder";
			this.Controls.Add(ucMandate);

			Regedit(RobotForm.ArrayList_Common);
		}

		#region 下單匣事件
		private void ucMandate_MutiOrderSend(string TabKey)
		{
			// TabKey is passed on unchanged; with no subscriber the send is dropped.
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
			// Carries no arguments; it only signals that the box asked to cancel all orders.
			if (SendCancelOrderALL_API_Event != null)
				SendCancelOrderALL_API_Event();
		}
		#endregion

		#region 實作 INormalOrder
		public void ChangeLanguage(string language)
		{
			ucMandate.ChangeLanguage(language);
		}

		public void DataGridReport_MouseUp(int key, string orderno)
		{
			// The report row's key and order number go to the box unchanged.
			ucMandate.dataGridReport_MouseUp(key, orderno);
		}

		public void SetInformation(QuotationBoard quotation, string ServiceType, int Qty)
		{
			// Quote, service type and quantity go to the box as given.
			ucMandate.SetInformation(quotation, ServiceType, Qty);
		}
		#endregion

		#region 實作 CommonUIRule 規則
		public void SetupColor()
		{
			try
			{
				// A recolouring failure is logged and kept inside this method.
				ucMandate.ChangeDisplayColors();
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("NormalOrder.SetupColor() : " + ex.Message);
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
			// Unregisters, then disposes; Dispose's own UnRegedit then finds nothing to remove.
			UnRegedit(RobotForm.ArrayList_Common);
			this.Dispose();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			UnRegedit(RobotForm.ArrayList_Common);
			base.Dispose(disposing);
		}
	}
}
