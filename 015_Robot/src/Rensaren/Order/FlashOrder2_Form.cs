using System;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Stocks;
using Robot;

namespace Rensaren.Order
{
	/// <summary>
	/// 閃電下單5檔 window (menu, layout "FlashOrderForm2"): the FlashOrder2 ladder (002
	/// FlashOrderUI2 with Robot's rules) in its own window (Mainform, named "FlashOrderForm2"),
	/// shown when built. A click on the ladder comes out as FlashOrderEvent / OrderEvent /
	/// CancelAllOrderEvent, which RobotForm sends on.
	/// </summary>
	public class FlashOrder2_Form : FlashOrder2
	{
		private Form form = new Form();

		public Form Mainform
		{
			get { return form; }
			set { form = value; }
		}

		public FlashOrder2_Form(QuotationBoard qb, BestFive.FlashOrderUI2.FlashOrderType type) : base(qb, type)
		{
			form.Name = "FlashOrderForm2";
			form.Text = "閃電下單5檔" + (qb == null ? "" : " - " + qb.Name);
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(100, 100);
			form.ClientSize = new Size(Math.Max(this.Width, 260), Math.Max(this.Height, 420));
			form.ShowInTaskbar = false;
			form.Load += new EventHandler(form_Load);
			form.Controls.Add(this);
			form.Show();
		}

		private void form_Load(object sender, EventArgs e)
		{
			form.Icon = RobotForm.ZenrilinIcon;
		}
	}
}
