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
	/// 群組下單匣 window (user type "G", opened by the 下單匣, 小型 and 簡易 openers): the group order
	/// box GroupOrder in its own window (Mainform, named "GroupOrder"), shown when built.
	/// </summary>
	public class UCGroupOrder_Form : System.Windows.Forms.UserControl, Rensaren.Common.CommonUIRule, IUCGroupOrder, CommonRule
	{
		private Jalnotec.Order.GroupOrder groupOrder;
		private Form form = new Form();

		public Form Mainform
		{
			get { return form; }
			set { form = value; }
		}

		public event Jalnotec.Order.GroupOrder.ClickChangeHandler3 groupSendOrderEvent;
		public event OrderEventHandler OrderEvent;

		public Jalnotec.Order.GroupOrder UcGroupOrder
		{
			get { return groupOrder; }
			set { groupOrder = value; }
		}

		public UCGroupOrder_Form(ref DataTable dtReports)
		{
			groupOrder = new Jalnotec.Order.GroupOrder(ref dtReports);
			groupOrder.Dock = DockStyle.Fill;
			groupOrder.groupSendOrderEvent += new Jalnotec.Order.GroupOrder.ClickChangeHandler3(groupOrder_groupSendOrderEvent);

			this.Dock = DockStyle.Fill;
			this.Name = "UCGroupOrder_Form";
			this.Controls.Add(groupOrder);

			Regedit(RobotForm.ArrayList_Common);

			form.Name = "GroupOrder";
			form.Text = LocalString.GetString("群組下單匣");
			form.StartPosition = FormStartPosition.Manual;
			form.ClientSize = new Size(380, 420);
			form.ShowInTaskbar = false;
			form.Load += new EventHandler(form_Load);
			form.Controls.Add(this);
			form.Show();
		}

		private void form_Load(object sender, EventArgs e)
		{
			form.Icon = RobotForm.ZenrilinIcon;
		}

		private void groupOrder_groupSendOrderEvent()
		{
			if (groupSendOrderEvent != null)
				groupSendOrderEvent();
		}

		#region 實作 IUCGroupOrder
		/// <summary>
		/// The group box has no language table of its own; its texts stay as built.
		/// </summary>
		public void ChangeLanguage(string language)
		{
		}

		/// <summary>
		/// The group box has no order list to pick a report row into.
		/// </summary>
		public void DataGridReport_MouseUp(int key, string orderno)
		{
		}

		public void SetInformation(QuotationBoard quotation, string ServiceType, int Qty)
		{
			groupOrder.SetInformation(quotation, ServiceType, Qty);
		}
		#endregion

		#region 實作 CommonUIRule 規則
		public void SetupColor()
		{
			this.Refresh();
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
