/*
 * Builds an about box whose four labels are filled once, in the constructor, from the app
 * settings, the executing assembly and the runtime environment; the OK button closes it.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Robot
{
	/// <summary>
	/// 版本: program title, version of Robot.exe, the VERSION setting and the runtime.
	/// </summary>
	public class SoftwareVersion : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelBuild;
		private System.Windows.Forms.Label labelRuntime;
		private System.Windows.Forms.Button buttonOK;
		private System.ComponentModel.Container components = null;

		public SoftwareVersion()
		{
			InitializeComponent();
			// An absent or empty ProgramTitle setting falls back to Application.ProductName, so
			// the title label is never left blank.
			string title = ConfigurationSettings.AppSettings["ProgramTitle"];
			labelTitle.Text = (title == null || title == "") ? Application.ProductName : title;
			labelVersion.Text = "版本 : " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			string build = ConfigurationSettings.AppSettings["VERSION"];
			// The release line joins the VERSION setting (正式版 when it is absent or empty) with the
			// last write date of the executing assembly's file, formatted yyyy/MM/dd.
			labelBuild.Text = "發行 : " + ((build == null || build == "") ? "正式版" : build)
				+ "    " + System.IO.File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location).ToString("yyyy/MM/dd");
			labelRuntime.Text = "執行環境 : .NET " + Environment.Version.ToString() + "  " + Environment.OSVersion.ToString();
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
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelBuild = new System.Windows.Forms.Label();
			this.labelRuntime = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold);
			this.labelTitle.Location = new System.Drawing.Point(16, 12);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(320, 24);
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(16, 44);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(320, 20);
			// 
			// labelBuild
			// 
			this.labelBuild.Location = new System.Drawing.Point(16, 68);
			this.labelBuild.Name = "labelBuild";
			this.labelBuild.Size = new System.Drawing.Size(320, 20);
			// 
			// labelRuntime
			// 
			this.labelRuntime.Location = new System.Drawing.Point(16, 92);
			this.labelRuntime.Name = "labelRuntime";
			this.labelRuntime.Size = new System.Drawing.Size(320, 36);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(261, 134);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "確定";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// SoftwareVersion
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(352, 170);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelBuild);
			this.Controls.Add(this.labelRuntime);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SoftwareVersion";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "版本";
			this.ResumeLayout(false);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
