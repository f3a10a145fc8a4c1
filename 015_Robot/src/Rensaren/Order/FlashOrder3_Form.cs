/*
 * Puts the flash-order control into its own window, which stays out of the taskbar. The control's
 * order, cancel-all and cancel-list events are re-raised as this class's public events, with
 * company and account details from the current login added. Construction registers the control in
 * the shared RobotForm.ArrayList_Common list, and closing the window removes it. Callers must call
 * Show to display the window.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using DALREBEX.FUNCTION;
using Rensaren.Browser;
using Rensaren.Order;
using Jalnotec.Stocks;
using static DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo;
using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Client;
using Robot;
namespace Rensaren.Order
{
	/// <summary>
	/// 委託閃電下單 + 委託回報
	/// </summary>
	public class FlashOrder3_Form:Flash,CommonRule,FlashOrderRule ,CancelAllOrderRule,CancelListOrderRule,IFlashReport, Rensaren.Common.CommonUIRule
	{
		public CheckBox CheckBox_Link
		{
			get
			{
				return checkbox_link;
			}
			set
			{
				checkbox_link = value;
			}
		}
		public Form Mainform
		{
			get
			{
				return form;
			}
			set
			{
				form = value;
			}
		}
		private CheckBox checkbox_link = new CheckBox();
		Form form = new Form();
		#region Constructor
		public FlashOrder3_Form(int userChooseIndex,DataSet UseChoose,System.Data.DataTable Report) : base(userChooseIndex, UseChoose, Report)
		{
			// The base control is built from the selection index, selection set and report table
			// first, so InitialControl can size the window from the control's size.
			InitialControl();
		}
		#endregion


		#region 初始化系統
		/// <summary>
		/// 初始化系統
		/// </summary>
		public void InitialControl ()
		{
			// Each base event is forwarded to the matching public event declared further down.
			// Nothing is raised unless someone has subscribed.
			base.FlashOrderEvent+=new FlashOrderHandler(FlashOrder3_FlashOrderEvent);
			base.CancelAllOrderEvent+=new CancelAllOrderHandler(FlashOrder3_Form_CancelAllOrderEvent);
			base.CancelListOrderEvent+=new CancelListHandler(FlashOrder3_Form_CancelListOrderEvent);
			
			this.Dock = DockStyle.Fill;
			Regedit(RobotForm.ArrayList_Common);

			form.Load+=new EventHandler(form_Load);
			form.FormClosing+=new FormClosingEventHandler(form_FormClosing);
			// The window is sized from the control's current size: 6 pixels wider, and 6 − 40 = 34
			// pixels shorter.
			form.Width = this.Width + 6 ;
			form.Height = this.Height + 6 - 40;		//-40:去除表單按鈕區高度
			form.Name="FlashOrderForm3";
			form.Text = "閃電下單十檔";
			
			form.ShowInTaskbar=true;
			form.Controls.Add (this);
			form.ShowIcon = false;
			// ShowInTaskbar is set twice; the last value, false, is the one that holds.
			form.ShowInTaskbar = false;
		}
		#endregion


		#region 外部介面
		/// <summary>
		/// The constructor never shows the window, so this call is needed to display it.
		/// </summary>
		public void Show()
		{
			form.Show();
		}

		#endregion

		#region 事件處理
		private void form_FormClosing(object sender, FormClosingEventArgs e)
		{
			// This only unregisters from the shared list. The close itself is not cancelled.
			this.Close();
		}
		private void FlashOrder3_FlashOrderEvent(object qb,string Name,string Qty,string Opens,string NewOrder,string DayTrade,string account)
		{
			if(this.FlashOrderEvent != null)
			{
				// The qb object is cast to QuotationBoard, so any other type throws
				// InvalidCastException. The login's company, the Normal special-order type and a
				// null last argument are added.
				FlashOrderEvent((QuotationBoard)qb,Name,Qty,Opens,NewOrder,DayTrade,account,ClientLogin.CurrentClientLogin.xmlCOMPANY,DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.Normal,null);
			}
		}

		private bool FlashOrder3_Form_CancelAllOrderEvent()
		{
			// Returns false when no one is subscribed.
			bool flag=false;
			if(this.CancelAllOrderEvent!=null)
			{
				flag = CancelAllOrderEvent();
			}
			return flag;
		}

		private bool FlashOrder3_Form_CancelListOrderEvent(string OrderNoList)
		{
			bool flag=false;
			if(this.CancelListOrderEvent!=null)
			{
				// Adds the current login's account number and company to the order-number list.
				flag = CancelListOrderEvent(OrderNoList,ClientLogin.CurrentClientLogin.Actno ,ClientLogin.CurrentClientLogin.xmlCOMPANY);
			}
			return flag;
		}
		private void FlashOrder3_Form_OrderEvent(object obj,string Name,int index,int qty,string account)
		{
			if(this.OrderEvent!=null)
			{
				OrderEvent(obj,Name,index,qty,account);
			}
		}
		private void form_Load(object sender, EventArgs e)
		{
			form.Icon = RobotForm.ZenrilinIcon;
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}
		#endregion

		#region implements fun in OrderRule
		public event OrderEventHandler OrderEvent;
		#endregion

		#region implements fun in CommonRule
		public bool ExchangeCommodity(object obj)
		{
			// Always reports success and changes nothing.
			return true;
		}
		#endregion
		
		#region IFlashOrder

		public event FlashOrderEventHandler FlashOrderEvent;
		public event CancelAllOrderEventHandler CancelAllOrderEvent;
		public event Rensaren.Order.CancelListHandler CancelListOrderEvent;
		#endregion

		#region SetupColor
		public void SetupColor()
		{
	

		}
		#endregion

		#region //--Regedit()--Close()--
		public void Regedit(ArrayList list)
		{
			if (!list.Contains(this))
			{
				list.Add(this);
			}
		}
		public void UnRegedit(ArrayList list)
		{
			if (list.Contains(this))
			{
				list.Remove(this);
			}
		}
		/// <summary>
		/// This only unregisters; it does not close or dispose the window.
		/// </summary>
		public void Close()
		{
			UnRegedit(RobotForm.ArrayList_Common);
		}
		#endregion

		#region ReportEvent
		/// <summary>
		/// This overload ignores its ACK and key and does nothing. The overload without arguments
		/// hands the work to the base control.
		/// </summary>
		public void ReportEvent(string ACK, string Key)
		{
		}
		public void ReportEvent()
		{
			base.ReportEvent();
		}
		#endregion

		private void InitializeComponent()
		{
			this.Name = "FlashOrder3_Form";
		}
	}
}
