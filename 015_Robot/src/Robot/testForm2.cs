using System;
using System.Windows.Forms;

namespace Robot
{
	/// <summary>
	/// 測試 (hidden menu item): an empty test window; its caller only creates and shows it.
	/// </summary>
	public class testForm2 : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		public testForm2()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "testForm2";
			this.Text = "testForm2";
		}
	}
}
