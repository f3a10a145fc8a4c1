/*
 * Puts the same multi-order grid in a window of its own, at the position and size the caller
 * gives. The constructor builds the grid over the caller's tables by reference, wires its send and
 * API events, and registers in RobotForm.ArrayList_Common. It then sets up the window and shows
 * it. Grid sends come out as MultiSendOrderEvent and MultiSendOrder_API_Event. IMultiOrder calls
 * and colour changes pass straight to the grid.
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
	/// 多筆下單匣 window (menu 多筆下單匣, or opened by an order box's multi-order send): the
	/// MutiOrderGrid in its own window (Mainform, named "MultiOrderGrid"), shown when built.
	/// </summary>
	public class MultiOrder_Form : System.Windows.Forms.UserControl, Rensaren.Common.CommonUIRule, IMultiOrder
	{
		private Jalnotec.Order.MutiOrderGrid multiOrderGrid;
		/// <summary>
		/// Created with the object; the constructor names it, adds this control to it and shows it.
		/// </summary>
		private Form form = new Form();

		public Form Mainform
		{
			get { return form; }
			set { form = value; }
		}

		public event MultiSendOrderHandler MultiSendOrderEvent;
		public event MultiSendOrder_API_Handler MultiSendOrder_API_Event;
		public event MultiSendCancelOrderALL_API_Handler MultiSendCancelOrderALL_API_Event;

		public Jalnotec.Order.MutiOrderGrid MultiOrderGrid
		{
			get { return multiOrderGrid; }
			set { multiOrderGrid = value; }
		}

		/// <summary>
		/// left and top become the window's Location; width and height set its outer Size, borders
		/// included, not the client area.
		/// </summary>
		public MultiOrder_Form(ref DataTable dtMutiOrder, ref DataTable dtGLMutiOrder, ref DataTable dtReports, string sendURL, int left, int top, int width, int height)
		{
			multiOrderGrid = new Jalnotec.Order.MutiOrderGrid(ref dtMutiOrder, ref dtGLMutiOrder, ref dtReports, sendURL, OrderXmlFiles.Future, OrderXmlFiles.Option, OrderXmlFiles.GL);
			multiOrderGrid.Dock = DockStyle.Fill;
			multiOrderGrid.MutiSendOrderEvent += new Jalnotec.Order.MutiOrderGrid.ClickChangeHandler2(multiOrderGrid_MutiSendOrderEvent);
			multiOrderGrid.SendOrder_API_Event += new Jalnotec.Order.MutiOrderGrid.SendOrder_API(multiOrderGrid_SendOrder_API_Event);

			this.Dock = DockStyle.Fill;
			this.Name = "MultiOrder_Form";
			this.Controls.Add(multiOrderGrid);

			// Registration happens before the window is shown, so a shared colour or close pass
			// can already reach the grid.
			Regedit(RobotForm.ArrayList_Common);

			form.Name = "MultiOrderGrid";
			form.Text = LocalString.GetString("多筆下單匣");
			// Manual placement makes the Location below apply.
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(left, top);
			form.Size = new Size(width, height);
			form.ShowInTaskbar = false;
			form.Load += new EventHandler(form_Load);
			form.Controls.Add(this);
			// Show comes last, after this control is docked in the window; Load then sets the
			// icon.
			form.Show();
		}

		private void form_Load(object sender, EventArgs e)
		{
			form.Icon = RobotForm.ZenrilinIcon;
		}

		private void multiOrderGrid_MutiSendOrderEvent()
		{
			if (MultiSendOrderEvent != null)
				MultiSendOrderEvent();
		}

		private void multiOrderGrid_SendOrder_API_Event(string Orderinfo)
		{
			// Orderinfo is forwarded unchanged; nothing happens when no one has subscribed.
			if (MultiSendOrder_API_Event != null)
				MultiSendOrder_API_Event(Orderinfo);
		}

		#region 實作 IMultiOrder
		public void ChangeLanguae(string language)
		{
			multiOrderGrid.ChangeLanguage(language);
		}

		public void SetInformation(string message)
		{
			multiOrderGrid.SetInformation(message);
		}

		public void SetInformation(QuotationBoard quotation, string ServiceType, int Qty)
		{
			multiOrderGrid.SetInformation(quotation, ServiceType, Qty);
		}
		#endregion

		#region 實作 CommonUIRule 規則
		public void SetupColor()
		{
			try
			{
				// A failure while recolouring is logged instead of thrown.
				multiOrderGrid.ChangeDisplayColors();
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("MultiOrder_Form.SetupColor() : " + ex.Message);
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
			// Unregisters before disposing; the second UnRegedit in Dispose finds nothing and
			// skips the removal.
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
