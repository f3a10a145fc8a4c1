/*
 * A small Windows Forms test program. Its single button creates an Smtp, routes all four mail
 * events to message boxes, and takes the server from the "smtp" app setting. It then fills in a
 * fixed sender, receiver, subject and body and starts the send.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Windows.Forms;
using Rensaren;

namespace SendMail {
	class Pop3 {
		public Pop3() {
		}
	}

	public class TestForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Button button1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TestForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
			
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(200, 32);
			this.button1.Name = "button1";
			this.button1.TabIndex = 0;
			this.button1.Text = "button1";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// TestForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(320, 258);
			this.Controls.Add(this.button1);
			this.Name = "TestForm";
			this.Text = "TestForm";
			this.Load += new System.EventHandler(this.TestForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e) {
			// A new Smtp instance is created for each click.
			Smtp smtp = new Smtp();

			// The handlers are attached before SendMaill is called, because the worker thread may
			// raise the start event as soon as it begins.
			smtp.SendMailFailEvent +=new SendMailHandler(smtp_SendMailFailEvent);
			smtp.SendMailFinishEvent +=new SendMailHandler(smtp_SendMailFinishEvent);
			smtp.SendMailSuccessEvent+=new SendMailHandler(smtp_SendMailSuccessEvent);
			smtp.StartSendMailEvent+=new SendMailHandler(smtp_StartSendMailEvent);
 
			// If the "smtp" key is missing, AppSettings returns null, and the SmtpServer setter
			// ignores it, so the server stays unset.
			smtp.SmtpServer=System.Configuration.ConfigurationSettings.AppSettings["smtp"];
			smtp.Receiver="receiver@mail.example";
			smtp.Sender="sender@mail.example";
			smtp.Subject="測試";
			smtp.Content="測試內容";
			smtp.SendMaill();


		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() {
			Application.Run(new TestForm());
		}

		private void TestForm_Load(object sender, System.EventArgs e) {

		}

		/// <summary>
		/// These handlers run on the mail worker thread, not the UI thread. MessageBox.Show blocks
		/// that thread until the box is closed, which pauses the SMTP dialogue.
		/// </summary>
		private void smtp_SendMailFailEvent(string Message) {
            MessageBox.Show(Message);
		}

		private void smtp_SendMailFinishEvent(string Message) {
            MessageBox.Show(Message);
		}

		private void smtp_SendMailSuccessEvent(string Message) {
            MessageBox.Show(Message);
		}

		private void smtp_StartSendMailEvent(string Message) {
            MessageBox.Show(Message);
		}

	}
}
