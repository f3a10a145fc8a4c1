/*
 * Edits the sound and auto-order settings of the UserInformation passed in, changing that same
 * object only when OK is pressed. The constructor copies the fields into four check/text/browse
 * rows built by SetupRow and one checkbox. Every browse button shares one handler, which finds its
 * text box through the button's Tag. OK writes back the checkbox states and the trimmed file
 * names, sets DialogResult to OK and closes; Cancel changes nothing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Robot
{
	/// <summary>
	/// 警示音效設定: the alarm music and the fill / new-order / send-order sounds of UserInformation,
	/// each with its switch and file (a bare name is a file of the Sound folder), and the automatic
	/// order box on an alarm. OK writes them into the UserInformation given (RobotForm keeps it in
	/// Data\UserSetup.bin).
	/// </summary>
	public class SetupAlarmInformationForm : System.Windows.Forms.Form
	{
		private UserInformation mUserInfo;

		private System.Windows.Forms.CheckBox checkBoxAlarm;
		private System.Windows.Forms.TextBox textBoxAlarm;
		private System.Windows.Forms.Button buttonAlarm;
		private System.Windows.Forms.CheckBox checkBoxExecution;
		private System.Windows.Forms.TextBox textBoxExecution;
		private System.Windows.Forms.Button buttonExecution;
		private System.Windows.Forms.CheckBox checkBoxNewOrder;
		private System.Windows.Forms.TextBox textBoxNewOrder;
		private System.Windows.Forms.Button buttonNewOrder;
		private System.Windows.Forms.CheckBox checkBoxSendOrder;
		private System.Windows.Forms.TextBox textBoxSendOrder;
		private System.Windows.Forms.Button buttonSendOrder;
		private System.Windows.Forms.CheckBox checkBoxAutoOpenOrder;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public SetupAlarmInformationForm(UserInformation userInfo)
		{
			InitializeComponent();
			mUserInfo = userInfo;
			checkBoxAlarm.Checked = mUserInfo.EnableAlarmAudio;
			textBoxAlarm.Text = mUserInfo.AlarmAudioFileName;
			checkBoxExecution.Checked = mUserInfo.EnableAlarmAudio_Execution;
			// Only the Buy file name of the fill sound is shown and edited here.
			textBoxExecution.Text = mUserInfo.AlarmAudio_Execution_Buy_FileName;
			checkBoxNewOrder.Checked = mUserInfo.EnableAlarmAudio_NewOrder;
			// Likewise only the Buy file name of the new-order sound.
			textBoxNewOrder.Text = mUserInfo.AlarmAudio_NewOrder_Buy_FileName;
			checkBoxSendOrder.Checked = mUserInfo.EnableAlarmAudio_SendOrder;
			textBoxSendOrder.Text = mUserInfo.AlarmAudio_SendOrder_FileName;
			checkBoxAutoOpenOrder.Checked = mUserInfo.EnableAlarmAutoOpenOrder;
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
			this.checkBoxAlarm = new System.Windows.Forms.CheckBox();
			this.textBoxAlarm = new System.Windows.Forms.TextBox();
			this.buttonAlarm = new System.Windows.Forms.Button();
			this.checkBoxExecution = new System.Windows.Forms.CheckBox();
			this.textBoxExecution = new System.Windows.Forms.TextBox();
			this.buttonExecution = new System.Windows.Forms.Button();
			this.checkBoxNewOrder = new System.Windows.Forms.CheckBox();
			this.textBoxNewOrder = new System.Windows.Forms.TextBox();
			this.buttonNewOrder = new System.Windows.Forms.Button();
			this.checkBoxSendOrder = new System.Windows.Forms.CheckBox();
			this.textBoxSendOrder = new System.Windows.Forms.TextBox();
			this.buttonSendOrder = new System.Windows.Forms.Button();
			this.checkBoxAutoOpenOrder = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			SetupRow(this.checkBoxAlarm, this.textBoxAlarm, this.buttonAlarm, "警示音樂", 0);
			SetupRow(this.checkBoxExecution, this.textBoxExecution, this.buttonExecution, "成交音效", 1);
			SetupRow(this.checkBoxNewOrder, this.textBoxNewOrder, this.buttonNewOrder, "委託音效", 2);
			SetupRow(this.checkBoxSendOrder, this.textBoxSendOrder, this.buttonSendOrder, "送單音效", 3);
			// 
			// checkBoxAutoOpenOrder
			// 
			this.checkBoxAutoOpenOrder.Location = new System.Drawing.Point(12, 124);
			this.checkBoxAutoOpenOrder.Name = "checkBoxAutoOpenOrder";
			this.checkBoxAutoOpenOrder.Size = new System.Drawing.Size(300, 24);
			this.checkBoxAutoOpenOrder.Text = "警示時自動開啟下單匣";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(236, 156);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.Text = "確定";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(321, 156);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 25);
			this.buttonCancel.Text = "取消";
			// 
			// SetupAlarmInformationForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(408, 192);
			this.Controls.Add(this.checkBoxAutoOpenOrder);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetupAlarmInformationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "警示音效設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void SetupRow(CheckBox check, TextBox text, Button browse, string caption, int row)
		{
			// Rows are 28 pixels apart: row 0 is at y=12 and row 3 at y=96, above the checkbox at
			// 124.
			int y = 12 + row * 28;
			check.Location = new System.Drawing.Point(12, y);
			check.Size = new System.Drawing.Size(90, 24);
			check.Text = caption;
			text.Location = new System.Drawing.Point(104, y + 1);
			text.Size = new System.Drawing.Size(244, 22);
			browse.Location = new System.Drawing.Point(354, y);
			browse.Size = new System.Drawing.Size(42, 24);
			browse.Text = "...";
			// The Tag links the button to its text box, so buttonBrowse_Click needs no per-row
			// code.
			browse.Tag = text;
			browse.Click += new System.EventHandler(this.buttonBrowse_Click);
			this.Controls.Add(check);
			this.Controls.Add(text);
			this.Controls.Add(browse);
		}

		/// <summary>
		/// 選擇音效檔; 在 Sound 資料夾內的檔案只存檔名
		/// </summary>
		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			TextBox text = (TextBox)((Button)sender).Tag;
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "音效檔 (*.wav;*.mid;*.mp3)|*.wav;*.mid;*.mp3|所有檔案 (*.*)|*.*";
			// Sound is looked up under the current directory of the process.
			string soundDir = Path.Combine(System.Environment.CurrentDirectory, "Sound");
			if (Directory.Exists(soundDir))
				dlg.InitialDirectory = soundDir;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			// Compared ordinally ignoring case; a file in a subfolder of Sound has a different
			// directory and keeps its full path.
			if (string.Equals(Path.GetDirectoryName(dlg.FileName), soundDir, StringComparison.OrdinalIgnoreCase))
				text.Text = Path.GetFileName(dlg.FileName);
			else
				text.Text = dlg.FileName;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			mUserInfo.EnableAlarmAudio = checkBoxAlarm.Checked;
			// File names are stored trimmed; an empty name is stored as is.
			mUserInfo.AlarmAudioFileName = textBoxAlarm.Text.Trim();
			mUserInfo.EnableAlarmAudio_Execution = checkBoxExecution.Checked;
			mUserInfo.AlarmAudio_Execution_Buy_FileName = textBoxExecution.Text.Trim();
			mUserInfo.EnableAlarmAudio_NewOrder = checkBoxNewOrder.Checked;
			mUserInfo.AlarmAudio_NewOrder_Buy_FileName = textBoxNewOrder.Text.Trim();
			mUserInfo.EnableAlarmAudio_SendOrder = checkBoxSendOrder.Checked;
			mUserInfo.AlarmAudio_SendOrder_FileName = textBoxSendOrder.Text.Trim();
			mUserInfo.EnableAlarmAutoOpenOrder = checkBoxAutoOpenOrder.Checked;
			// DialogResult is set before Close, so ShowDialog returns OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
