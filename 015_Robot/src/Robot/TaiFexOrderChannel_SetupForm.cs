/*
 * Dialog that reads and changes the process-wide MainApplication.TaiFexOrderChannel. The
 * constructor checks the radio button that matches the current value, and OK writes the checked
 * choice back, logs it and closes with DialogResult.OK. Cancel closes without touching the
 * setting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DALREBEX.GALDELOR.GlobalVInfo;

namespace Robot
{
	/// <summary>
	/// 台期下單管道: picks the channel Taiwan futures orders go through
	/// (MainApplication.TaiFexOrderChannel): EasyOrder (web order), OMS, or the temporary channel.
	/// The choice holds until the program is restarted, which sets it again from the user's rights.
	/// </summary>
	public class TaiFexOrderChannel_SetupForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxChannel;
		private System.Windows.Forms.RadioButton radioButtonEasyOrder;
		private System.Windows.Forms.RadioButton radioButtonOMS;
		private System.Windows.Forms.RadioButton radioButtonTemporary;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public TaiFexOrderChannel_SetupForm()
		{
			InitializeComponent();
			// Any value other than OMS or Temporary checks the EasyOrder button, so exactly one
			// button starts checked.
			switch (MainApplication.TaiFexOrderChannel)
			{
				case MainApplication.enumTaiFexOrderChannel.OMS:
					radioButtonOMS.Checked = true;
					break;
				case MainApplication.enumTaiFexOrderChannel.Temporary:
					radioButtonTemporary.Checked = true;
					break;
				default:
					radioButtonEasyOrder.Checked = true;
					break;
			}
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
			this.groupBoxChannel = new System.Windows.Forms.GroupBox();
			this.radioButtonEasyOrder = new System.Windows.Forms.RadioButton();
			this.radioButtonOMS = new System.Windows.Forms.RadioButton();
			this.radioButtonTemporary = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxChannel.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxChannel
			// 
			this.groupBoxChannel.Controls.Add(this.radioButtonEasyOrder);
			this.groupBoxChannel.Controls.Add(this.radioButtonOMS);
			this.groupBoxChannel.Controls.Add(this.radioButtonTemporary);
			this.groupBoxChannel.Location = new System.Drawing.Point(12, 8);
			this.groupBoxChannel.Name = "groupBoxChannel";
			this.groupBoxChannel.Size = new System.Drawing.Size(240, 104);
			this.groupBoxChannel.TabStop = false;
			this.groupBoxChannel.Text = "台期下單管道";
			// 
			// radioButtonEasyOrder
			// 
			this.radioButtonEasyOrder.Location = new System.Drawing.Point(16, 20);
			this.radioButtonEasyOrder.Name = "radioButtonEasyOrder";
			this.radioButtonEasyOrder.Size = new System.Drawing.Size(200, 24);
			this.radioButtonEasyOrder.TabIndex = 0;
			this.radioButtonEasyOrder.Text = "EasyOrder";
			// 
			// radioButtonOMS
			// 
			this.radioButtonOMS.Location = new System.Drawing.Point(16, 46);
			this.radioButtonOMS.Name = "radioButtonOMS";
			this.radioButtonOMS.Size = new System.Drawing.Size(200, 24);
			this.radioButtonOMS.TabIndex = 1;
			this.radioButtonOMS.Text = "OMS";
			// 
			// radioButtonTemporary
			// 
			this.radioButtonTemporary.Location = new System.Drawing.Point(16, 72);
			this.radioButtonTemporary.Name = "radioButtonTemporary";
			this.radioButtonTemporary.Size = new System.Drawing.Size(200, 24);
			this.radioButtonTemporary.TabIndex = 2;
			this.radioButtonTemporary.Text = "臨時管道";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(92, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "確定";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(177, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 25);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "取消";
			// 
			// TaiFexOrderChannel_SetupForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(264, 156);
			this.Controls.Add(this.groupBoxChannel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TaiFexOrderChannel_SetupForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "台期下單管道";
			this.groupBoxChannel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// OMS is tested before Temporary, and EasyOrder is the fallback, so the setting is
			// always assigned one of the three values.
			if (radioButtonOMS.Checked)
				MainApplication.TaiFexOrderChannel = MainApplication.enumTaiFexOrderChannel.OMS;
			else if (radioButtonTemporary.Checked)
				MainApplication.TaiFexOrderChannel = MainApplication.enumTaiFexOrderChannel.Temporary;
			else
				MainApplication.TaiFexOrderChannel = MainApplication.enumTaiFexOrderChannel.EasyOrder;
			Jalnotec.Common.EventLogs.WriteLine("下單管道 : " + MainApplication.TaiFexOrderChannel.ToString());
			// The OK button has no DialogResult of its own, so it is set here before Close; this
			// lets a ShowDialog caller tell OK from Cancel.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
