/*
 * Shows the risk-check settings kept in the static RMCheck class, and lets the user change, probe
 * and store the risk server address. The constructor fills the two status labels and the text box
 * from RMCheck. The test button sends one request to whatever is typed and leaves RMCheck alone.
 * Only the save button copies the trimmed text into RMCheck.ZALMETOR_RM_URL and calls
 * RMCheck.SaveXml, and every outcome is reported in labelResult.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

using DALREBEX.GALDELOR.RM;

namespace Robot
{
	/// <summary>
	/// 送單風控參數: shows whether orders pass the risk check (needRMCheck, set from the user's
	/// rights at start), the company and the risk server address; the address can be changed,
	/// tested and saved (Data\RMCheck.xml).
	/// </summary>
	public class Form_RM_parameter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelState;
		private System.Windows.Forms.Label labelCompany;
		private System.Windows.Forms.Label labelURL;
		private System.Windows.Forms.TextBox textBoxURL;
		private System.Windows.Forms.Label labelResult;
		private System.Windows.Forms.Button buttonTest;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonClose;
		private System.ComponentModel.Container components = null;

		public Form_RM_parameter()
		{
			InitializeComponent();
			labelState.Text = "送單風控檢核 : " + (RMCheck.needRMCheck ? "需檢核" : "不檢核");
			labelCompany.Text = "風控公司別 : " + RMCheck.RM_Company.ToString();
			textBoxURL.Text = RMCheck.ZALMETOR_RM_URL;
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
			this.labelState = new System.Windows.Forms.Label();
			this.labelCompany = new System.Windows.Forms.Label();
			this.labelURL = new System.Windows.Forms.Label();
			this.textBoxURL = new System.Windows.Forms.TextBox();
			this.labelResult = new System.Windows.Forms.Label();
			this.buttonTest = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelState
			// 
			this.labelState.Location = new System.Drawing.Point(12, 12);
			this.labelState.Name = "labelState";
			this.labelState.Size = new System.Drawing.Size(400, 20);
			// 
			// labelCompany
			// 
			this.labelCompany.Location = new System.Drawing.Point(12, 36);
			this.labelCompany.Name = "labelCompany";
			this.labelCompany.Size = new System.Drawing.Size(400, 20);
			// 
			// labelURL
			// 
			this.labelURL.Location = new System.Drawing.Point(12, 64);
			this.labelURL.Name = "labelURL";
			this.labelURL.Size = new System.Drawing.Size(80, 20);
			this.labelURL.Text = "風控主機 :";
			// 
			// textBoxURL
			// 
			this.textBoxURL.Location = new System.Drawing.Point(92, 62);
			this.textBoxURL.Name = "textBoxURL";
			this.textBoxURL.Size = new System.Drawing.Size(320, 22);
			this.textBoxURL.TabIndex = 0;
			// 
			// labelResult
			// 
			this.labelResult.Location = new System.Drawing.Point(12, 92);
			this.labelResult.Name = "labelResult";
			this.labelResult.Size = new System.Drawing.Size(400, 36);
			// 
			// buttonTest
			// 
			this.buttonTest.Location = new System.Drawing.Point(156, 136);
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.Size = new System.Drawing.Size(80, 25);
			this.buttonTest.TabIndex = 1;
			this.buttonTest.Text = "測試連線";
			this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(244, 136);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(80, 25);
			this.buttonSave.TabIndex = 2;
			this.buttonSave.Text = "儲存";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(332, 136);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(80, 25);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "關閉";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// Form_RM_parameter
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(424, 172);
			this.Controls.Add(this.labelState);
			this.Controls.Add(this.labelCompany);
			this.Controls.Add(this.labelURL);
			this.Controls.Add(this.textBoxURL);
			this.Controls.Add(this.labelResult);
			this.Controls.Add(this.buttonTest);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_RM_parameter";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "送單風控";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 連到風控主機, 任何 HTTP 回應即為可連線
		/// </summary>
		private void buttonTest_Click(object sender, System.EventArgs e)
		{
			// Trimmed so that stray spaces pasted around the address do not make WebRequest.Create
			// reject it.
			string url = textBoxURL.Text.Trim();
			try
			{
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				// The timeout is in milliseconds, so 5000 gives up after five seconds, and
				// GetResponse then throws a WebException that has no Response.
				req.Timeout = 5000;
				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
				{
					labelResult.Text = "連線成功 : " + (int)res.StatusCode + " " + res.StatusDescription;
				}
			}
			catch (WebException ex)
			{
				// A WebException that carries a response, such as a 404 or 500, still proves the
				// host answered, so it is shown as a success with its status code. Only failures
				// with no response, such as a refused connection, a failed name lookup or the
				// timeout, fall through to the failure text.
				HttpWebResponse res = ex.Response as HttpWebResponse;
				if (res != null)
					labelResult.Text = "連線成功 : " + (int)res.StatusCode + " " + res.StatusDescription;
				else
					labelResult.Text = "連線失敗 : " + ex.Message;
			}
			catch (Exception ex)
			{
				// Catches errors outside the HTTP exchange, for example a malformed address thrown
				// by WebRequest.Create or a non-HTTP scheme that makes the HttpWebRequest cast
				// fail.
				labelResult.Text = "連線失敗 : " + ex.Message;
			}
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// The running program's address changes here before SaveXml runs, so it stays changed
			// in memory even when the save reports failure.
			RMCheck.ZALMETOR_RM_URL = textBoxURL.Text.Trim();
			if (RMCheck.SaveXml())
				labelResult.Text = "已儲存 " + RMCheck.XmlFileName;
			else
				labelResult.Text = "儲存失敗";
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
