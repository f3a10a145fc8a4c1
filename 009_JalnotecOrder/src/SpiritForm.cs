/*
 * Shows a small centred window with a title label and one close button, which closes the form on
 * click and also serves as the Escape-key cancel button.
 */
using System;
using System.Windows.Forms;

namespace Jalnotec.Order
{
	/// <summary>
	/// 排程單視窗, opened by the order box's button6. The order box only creates and shows it.
	/// </summary>
	public class SpiritForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;

		public SpiritForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelTitle = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelTitle.Location = new System.Drawing.Point(12, 12);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(260, 40);
			this.labelTitle.Text = "排程單";
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(192, 60);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(80, 28);
			this.buttonClose.Text = "關閉";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(284, 100);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.buttonClose);
			this.Name = "SpiritForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "排程單";
			this.ResumeLayout(false);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
