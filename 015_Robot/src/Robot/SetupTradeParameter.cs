/*
 * Edits two order defaults: the confirmation before orders are deleted and the report font size.
 * The constructor starts from ReportGrid.DelCHKValue and "S", then takes any DDEL and
 * FontSizeValue nodes found in Data\DefaultDelInfo.xml. OK sets the static ReportGrid.DelCHKValue
 * and rewrites the whole file; if writing fails it shows the error and the dialog stays open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Jalnotec.Order;

namespace Robot
{
	/// <summary>
	/// 交易參數: the order defaults shared by the order boxes and the report window, kept in
	/// data\DefaultDelInfo.xml (&lt;root&gt;&lt;DefaultDelInfo&gt;&lt;DDEL/&gt;&lt;FontSizeValue/&gt;): the confirmation
	/// before orders are cancelled (ReportGrid.DelCHKValue) and the report window's font size.
	/// </summary>
	public class SetupTradeParameter : System.Windows.Forms.Form
	{
		/// <summary>
		/// Relative to the process's current directory.
		/// </summary>
		private static readonly string FileName = System.IO.Path.Combine("Data", "DefaultDelInfo.xml");

		private System.Windows.Forms.CheckBox checkBoxDelConfirm;
		private System.Windows.Forms.GroupBox groupBoxFont;
		private System.Windows.Forms.RadioButton radioButtonSmall;
		private System.Windows.Forms.RadioButton radioButtonBig;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public SetupTradeParameter()
		{
			InitializeComponent();
			// Kept when the file or a node is missing, or when reading fails.
			string ddel = ReportGrid.DelCHKValue;
			string font = "S";
			try
			{
				if (File.Exists(FileName))
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(FileName);
					XmlNode n = doc.SelectSingleNode("//DefaultDelInfo/DDEL");
					if (n != null) ddel = n.InnerText;
					n = doc.SelectSingleNode("//DefaultDelInfo/FontSizeValue");
					if (n != null) font = n.InnerText;
				}
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("SetupTradeParameter() read " + FileName + " Exception : " + ex.Message);
			}
			// Any value except "0", including an empty one, checks the box.
			checkBoxDelConfirm.Checked = (ddel != "0");
			// Only exactly "B" selects the big font; anything else falls back to small.
			radioButtonBig.Checked = (font == "B");
			radioButtonSmall.Checked = !radioButtonBig.Checked;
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
			this.checkBoxDelConfirm = new System.Windows.Forms.CheckBox();
			this.groupBoxFont = new System.Windows.Forms.GroupBox();
			this.radioButtonSmall = new System.Windows.Forms.RadioButton();
			this.radioButtonBig = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxFont.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxDelConfirm
			// 
			this.checkBoxDelConfirm.Location = new System.Drawing.Point(16, 12);
			this.checkBoxDelConfirm.Name = "checkBoxDelConfirm";
			this.checkBoxDelConfirm.Size = new System.Drawing.Size(240, 24);
			this.checkBoxDelConfirm.TabIndex = 0;
			this.checkBoxDelConfirm.Text = "刪單前確認";
			// 
			// groupBoxFont
			// 
			this.groupBoxFont.Controls.Add(this.radioButtonSmall);
			this.groupBoxFont.Controls.Add(this.radioButtonBig);
			this.groupBoxFont.Location = new System.Drawing.Point(16, 44);
			this.groupBoxFont.Name = "groupBoxFont";
			this.groupBoxFont.Size = new System.Drawing.Size(240, 52);
			this.groupBoxFont.TabStop = false;
			this.groupBoxFont.Text = "回報字型";
			// 
			// radioButtonSmall
			// 
			this.radioButtonSmall.Location = new System.Drawing.Point(16, 20);
			this.radioButtonSmall.Name = "radioButtonSmall";
			this.radioButtonSmall.Size = new System.Drawing.Size(90, 24);
			this.radioButtonSmall.Text = "小字型";
			// 
			// radioButtonBig
			// 
			this.radioButtonBig.Location = new System.Drawing.Point(120, 20);
			this.radioButtonBig.Name = "radioButtonBig";
			this.radioButtonBig.Size = new System.Drawing.Size(90, 24);
			this.radioButtonBig.Text = "大字型";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(100, 106);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.Text = "確定";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(181, 106);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 25);
			this.buttonCancel.Text = "取消";
			// 
			// SetupTradeParameter
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(272, 142);
			this.Controls.Add(this.checkBoxDelConfirm);
			this.Controls.Add(this.groupBoxFont);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetupTradeParameter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "交易參數";
			this.groupBoxFont.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Set before the save, so it stays in effect even when writing the file fails.
			ReportGrid.DelCHKValue = checkBoxDelConfirm.Checked ? "1" : "0";
			try
			{
				// With the box checked and the big font chosen, the body is
				// <DDEL>1</DDEL><FontSizeValue>B</FontSizeValue>, the same nodes the constructor
				// reads back.
				string strContent = "<?xml version='1.0' ?><root><DefaultDelInfo>";
				strContent = strContent + "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";
				strContent = strContent + "<FontSizeValue>" + (radioButtonBig.Checked ? "B" : "S") + "</FontSizeValue>";
				strContent += "</DefaultDelInfo></root>";
				// false means overwrite; the whole file is replaced on each save.
				StreamWriter sW = new StreamWriter(FileName, false, Encoding.UTF8);
				sW.Write(strContent);
				sW.Close();
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("SetupTradeParameter save " + FileName + " Exception : " + ex.Message);
				MessageBox.Show(this, "交易參數存檔失敗 : " + ex.Message, "交易參數");
				// Returns without a DialogResult, so the dialog stays open.
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
