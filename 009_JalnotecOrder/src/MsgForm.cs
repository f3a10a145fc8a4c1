using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalnotec.Order
{
	/// <summary>
	/// 下單確認視窗: shows the order text built by the order boxes and asks the user to confirm
	/// before the order is sent. FormShow("B") / FormShow("S") colours the text for a buy or a sell
	/// and returns true only when the user presses 確定.
	/// </summary>
	public class MsgForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMsg;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public MsgForm(string msg)
		{
			InitializeComponent();
			labelMsg.Text = msg;
		}

		private void InitializeComponent()
		{
			this.labelMsg = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// labelMsg
			this.labelMsg.Location = new System.Drawing.Point(12, 12);
			this.labelMsg.Name = "labelMsg";
			this.labelMsg.Size = new System.Drawing.Size(276, 190);
			this.labelMsg.Font = new System.Drawing.Font("新細明體", 11F);
			this.labelMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// buttonOK
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(60, 212);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 28);
			this.buttonOK.Text = "確定";
			// buttonCancel
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(160, 212);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 28);
			this.buttonCancel.Text = "取消";
			// MsgForm
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(300, 252);
			this.Controls.Add(this.labelMsg);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MsgForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "下單確認";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the dialog modally. "B" shows the text in red (buy), "S" in green (sell).
		/// </summary>
		public bool FormShow(string bs)
		{
			if (bs == "B")
				labelMsg.ForeColor = Color.Red;
			else if (bs == "S")
				labelMsg.ForeColor = Color.Green;
			buttonOK.Select();
			bool ok = this.ShowDialog() == DialogResult.OK;
			this.Dispose();
			return ok;
		}
	}
}
