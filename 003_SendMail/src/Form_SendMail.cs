/*
 * Gathers recent log files, zips them and mails them with a user-entered message to a configured
 * receiver, trying several SMTP servers in turn. Main stores an optional user ID, and Load reads
 * app settings and builds the server and log-path lists. The Send button builds LogMail (subject,
 * body, attachments), then SendMail takes servers off smtpList and starts an asynchronous send.
 * SMTPsetup replaces the shared smtpClient and sets LogMail.From, so LogMail must exist before it
 * runs. smtpClient_SendCompleted closes the form on success or, while servers remain, schedules
 * another SendMail through timer2; timer1 only animates the progress bar during a send.
 */
#define DEBUG
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Mail;
using System.Timers;
using System.Threading;
using C1.C1Zip;

namespace SendMail
{
	public class Form_SendMail : System.Windows.Forms.Form
	{
		/// <summary>
		/// Used as both sender and recipient when the message is built; falls back to
		/// defaultReceiver when the Receiver setting is missing or empty.
		/// </summary>
		string receiver; //收件人
		string message;	

		/// <summary>
		/// Comma-separated LogPath setting split as is, so entries are not trimmed of spaces.
		/// </summary>
		string[] LogPathList;  // Log Source path
		
		C1ZipFile czip;
		/// <summary>
		/// Relative name, so the archive is written to and attached from the current working
		/// directory.
		/// </summary>
		string zipfilename;

		/// <summary>
		/// Shared by SMTPsetup, SendReportByMail and FormClosing; it is set to null after success
		/// or cancel so closing the form does not cancel again.
		/// </summary>
		SmtpClient smtpClient= null;
		Attachment mailAttach = null;

		/// <summary>
		/// Built once per Send click and reused unchanged when timer2 retries on the next server.
		/// </summary>
		MailMessage LogMail = null;

		private string userdefineSMTPServer = "";
		private string defaultReceiver = "report.inbox@mail.example";
		private string defaultReceiverUserID = "report.inbox";
		private string defaultReceiverUserPassword = "";

		private bool SendSuccess = false;

		private System.Windows.Forms.Panel panel_Sendinformation;

		private System.Windows.Forms.TextBox textBox_Body;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox_Gist;
		private System.Windows.Forms.Button button_Send;
		private System.Windows.Forms.Label label_msg;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.TextBox textBox_UserEmail;
		private System.Windows.Forms.Label label1;
		private System.Timers.Timer timer1;



		/// <summary>
		/// Age window in days for log selection; see getLogFileList for the cutoff arithmetic.
		/// </summary>
		int nMaxDays = 5 ;
		string userdefineFrom = "";
		/// <summary>
		/// Text for the manual-send dialogs; it stays empty until genAttachments runs, and the
		/// dialogs then fall back to a fixed message.
		/// </summary>
		string logFileMsg = "";
		string SendByAnotherSTMP = "";

		/// <summary>
		/// Servers are tried from the front and removed as used, so the list shrinks over retries
		/// and is not refilled during the session.
		/// </summary>
		System.Collections.ArrayList smtpList = new System.Collections.ArrayList();
        /// <summary>
        /// Static because Main sets it before the form exists.
        /// </summary>
        static string UserID = "";
       
        public Form_SendMail()
		{
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();
            smtpList.Add("GMAIL");
			smtpList.Add("GMAIL587");
			smtpList.Add("HINET");
			smtpList.Add("FNET");
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 此為設計工具產生器支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel_Sendinformation = new System.Windows.Forms.Panel();
            this.button_Send = new System.Windows.Forms.Button();
            this.textBox_Gist = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_Body = new System.Windows.Forms.TextBox();
            this.label_msg = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_UserEmail = new System.Windows.Forms.TextBox();
            this.panel_Sendinformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Sendinformation
            // 
            this.panel_Sendinformation.Controls.Add(this.textBox_UserEmail);
            this.panel_Sendinformation.Controls.Add(this.label1);
            this.panel_Sendinformation.Controls.Add(this.button_Send);
            this.panel_Sendinformation.Controls.Add(this.textBox_Gist);
            this.panel_Sendinformation.Controls.Add(this.label3);
            this.panel_Sendinformation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Sendinformation.Location = new System.Drawing.Point(0, 0);
            this.panel_Sendinformation.Name = "panel_Sendinformation";
            this.panel_Sendinformation.Size = new System.Drawing.Size(518, 71);
            this.panel_Sendinformation.TabIndex = 0;
            // 
            // button_Send
            // 
            this.button_Send.Location = new System.Drawing.Point(422, 17);
            this.button_Send.Name = "button_Send";
            this.button_Send.Size = new System.Drawing.Size(80, 32);
            this.button_Send.TabIndex = 7;
            this.button_Send.Text = "傳送";
            this.button_Send.Click += new System.EventHandler(this.button_Send_Click);
            // 
            // textBox_Gist
            // 
            this.textBox_Gist.BackColor = System.Drawing.Color.White;
            this.textBox_Gist.Enabled = false;
            this.textBox_Gist.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Gist.Location = new System.Drawing.Point(80, 8);
            this.textBox_Gist.Name = "textBox_Gist";
            this.textBox_Gist.ReadOnly = true;
            this.textBox_Gist.Size = new System.Drawing.Size(328, 25);
            this.textBox_Gist.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(37, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 23);
            this.label3.TabIndex = 3;
            this.label3.Text = "主旨";
            // 
            // textBox_Body
            // 
            this.textBox_Body.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Body.Location = new System.Drawing.Point(0, 77);
            this.textBox_Body.Multiline = true;
            this.textBox_Body.Name = "textBox_Body";
            this.textBox_Body.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_Body.Size = new System.Drawing.Size(518, 219);
            this.textBox_Body.TabIndex = 1;
            this.textBox_Body.Text = "請輸入您的問題：";
            this.textBox_Body.TextChanged += new System.EventHandler(this.textBox_Body_TextChanged);
            this.textBox_Body.Click += new System.EventHandler(this.textBox_Body_Click);
            // 
            // label_msg
            // 
            this.label_msg.Font = new System.Drawing.Font("細明體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label_msg.ForeColor = System.Drawing.Color.Blue;
            this.label_msg.Location = new System.Drawing.Point(3, 300);
            this.label_msg.Name = "label_msg";
            this.label_msg.Size = new System.Drawing.Size(511, 20);
            this.label_msg.TabIndex = 2;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(0, 327);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(519, 18);
            this.progressBar1.Step = 2;
            this.progressBar1.TabIndex = 3;
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-2, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "您的Email";
            // 
            // textBox_UserEmail
            // 
            this.textBox_UserEmail.AcceptsReturn = true;
            this.textBox_UserEmail.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_UserEmail.Location = new System.Drawing.Point(80, 41);
            this.textBox_UserEmail.Name = "textBox_UserEmail";
            this.textBox_UserEmail.Size = new System.Drawing.Size(328, 25);
            this.textBox_UserEmail.TabIndex = 9;
            // 
            // Form_SendMail
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 20);
            this.ClientSize = new System.Drawing.Size(518, 345);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label_msg);
            this.Controls.Add(this.textBox_Body);
            this.Controls.Add(this.panel_Sendinformation);
            this.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "Form_SendMail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "財富888AP發信程式";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_SendMail_Load);
            this.Closed += new System.EventHandler(this.Form_SendMail_Closed);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_SendMail_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_SendMail_FormClosing);
            this.panel_Sendinformation.ResumeLayout(false);
            this.panel_Sendinformation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 應用程式的主要進入點。
		/// </summary>
		[STAThread]
		static void Main( string[] args)
		{
			// The first argument, if any, prefixes the subject and becomes the local part of the
			// From address for the HINET and FNET entries.
			if( args.Length > 0 ) UserID = args[0] ;
			else UserID = "" ;
            

			// timer1 is a System.Timers.Timer whose Elapsed handler updates progressBar1 off the
			// UI thread; this turns off the check that would throw there.
			Control.CheckForIllegalCrossThreadCalls = false;
			Application.Run(new Form_SendMail());
		}

		private void Form_SendMail_Load(object sender, System.EventArgs e)
		{

			Color bgColor = Color.FromArgb(255, 118, 139, 241);
			this.panel_Sendinformation.BackColor = bgColor;
			this.label1.BackColor = bgColor;
			this.label3.BackColor = bgColor;
			this.BackColor = bgColor;

			// A missing From setting becomes empty, and SMTPsetup later passes it to MailAddress
			// for the configured server.
			userdefineFrom = System.Configuration.ConfigurationSettings.AppSettings["From"];
			if( userdefineFrom == null) userdefineFrom = "";

			defaultReceiverUserPassword = System.Configuration.ConfigurationSettings.AppSettings["MailPassword"];

			userdefineSMTPServer = System.Configuration.ConfigurationSettings.AppSettings["smtp"];
			// A non-empty smtp setting goes to the front of smtpList, so the configured server is
			// tried before the built-in ones.
			if( userdefineSMTPServer == null || userdefineSMTPServer == "" ) userdefineSMTPServer = "";
			else {
				smtpList.Insert(0, userdefineSMTPServer);
			}
			receiver = System.Configuration.ConfigurationSettings.AppSettings["Receiver"];  // setting file :email
			if( receiver == null || receiver == "")	receiver = this.defaultReceiver;

			// If the Message setting is absent, message is null without a user ID;
			// MailMessage_setup's Trim then throws and its catch reports the error and returns
			// null.
			if( UserID== "" )	textBox_Gist.Text = message = System.Configuration.ConfigurationSettings.AppSettings["Message"];  // setting file : subject
            else    textBox_Gist.Text = message = UserID + "-" + System.Configuration.ConfigurationSettings.AppSettings["Message"];  // setting file : subject

			string LogPath = System.Configuration.ConfigurationSettings.AppSettings["LogPath"];
			if(LogPath == null || LogPath == "" ) LogPath = @"..\Logs";
			// Split always yields at least one element for a non-empty string, e.g. "a,b" gives
			// two paths.
			LogPathList = LogPath.Split(',');
			if(LogPathList.Length <= 0 )
				LogPathList = new string[]{@"..\Logs"};

			zipfilename = "LogFile.zip";

		}

		#region GetFileListInDirectory_recursively()
		/// <summary>
		/// Walks the tree depth first and returns a flat list of FileInfo objects only. Each level
		/// has its own try, so an unreadable subfolder only loses its own files, while an error
		/// listing path itself returns an empty list.
		/// </summary>
		private System.Collections.ArrayList GetFiles( string path)
		{
			System.Collections.ArrayList FileList = new System.Collections.ArrayList();
			try
			{
				DirectoryInfo dir = new DirectoryInfo(path);
				FileSystemInfo[] dicInfo = dir.GetFileSystemInfos();
				foreach (FileSystemInfo fi in dicInfo)
				{
					if( fi is FileInfo)
					{
						FileList.Add(fi);
					}
					else
					{
						ArrayList subFileList = GetFiles(fi.FullName);
						if( subFileList.Count > 0 ) FileList.AddRange(subFileList);
					}
				}
			} 
			catch(Exception Err)
			{
				Debug.WriteLine("取得目錄下的檔案 : " + Err.ToString() );
			}
			return FileList;
		}
		#endregion

		#region SMTPsetup()
		/// <summary>
		/// Builds a client for one server key and sets LogMail.From to match it, so LogMail must be
		/// non-null. Returns null for an unknown key or when setup throws; SendMail then moves on
		/// to the next entry. Each timeout is 180000 ms, three minutes.
		/// </summary>
		private SmtpClient SMTPsetup( string ServerKind )
		{
			smtpClient = null;

			string StmpServer;
			int nPort;
			NetworkCredential mailAuthentication; 
            string errMessage = "";
			try {
				smtpClient = null;
				switch( ServerKind.ToUpper() )
				{
					case "GMAIL":
						StmpServer = "smtp.gmail.com";
						mailAuthentication = new System.Net.NetworkCredential(defaultReceiver, defaultReceiverUserPassword); 
						smtpClient = new SmtpClient( StmpServer ) ;
						smtpClient.UseDefaultCredentials = false;
						smtpClient.Credentials = mailAuthentication;
						smtpClient.EnableSsl = true;
						smtpClient.Timeout = 180000;
						// No Port is set here, unlike GMAIL587, so SmtpClient's default port
						// applies.
						LogMail.From = new MailAddress(defaultReceiver, ServerKind);
						break;
					
					case "GMAIL587":
						StmpServer = "smtp.gmail.com";
						nPort = 587;
						mailAuthentication = new System.Net.NetworkCredential(defaultReceiver, defaultReceiverUserPassword); 
						smtpClient = new SmtpClient( StmpServer ) ;
						smtpClient.UseDefaultCredentials = false;
						smtpClient.Credentials = mailAuthentication;
						smtpClient.EnableSsl = true;
						smtpClient.Port = nPort;
						smtpClient.Timeout = 180000;
						LogMail.From = new MailAddress(defaultReceiver, ServerKind);
						break;
									
					case "HINET":
						StmpServer = "msa.hinet.net";
						smtpClient = new SmtpClient( StmpServer ) ;
						smtpClient.UseDefaultCredentials = false;
						smtpClient.EnableSsl = false;
						smtpClient.Timeout = 180000;
						if( UserID != "")
							LogMail.From = new MailAddress( UserID + "@msa.hinet.net");
						else
							LogMail.From = new MailAddress("reportuser@msa.hinet.net");
						break;
					
					case "FNET":
						StmpServer = "smtp.fetnet.net";
						smtpClient = new SmtpClient( StmpServer ) ;
						smtpClient.UseDefaultCredentials = false;
						smtpClient.EnableSsl = false;
						smtpClient.Timeout = 180000;
						if( UserID != "")
							LogMail.From = new MailAddress( UserID + "@mail.fetnet.net");
						else
							LogMail.From = new MailAddress("reportuser@mail.fetnet.net");
						break ;

					// A configured server lands here because its name is not a built-in key; no
					// message is shown then, since the block below builds its client.
					default:
						if( userdefineSMTPServer == "")
						{
							Debug.WriteLine("無SMTP 主機 資訊");
							MessageBox.Show("無SMTP 主機 資訊");
						}
						break;
				}

				// Case-sensitive match against the configured host, applied after the switch, so a
				// configured server replaces whatever the switch built.
				if( ServerKind == userdefineSMTPServer)
				{
					StmpServer = userdefineSMTPServer;
					smtpClient = new SmtpClient(StmpServer);
					smtpClient.UseDefaultCredentials = false;
					smtpClient.EnableSsl = false;
					smtpClient.Timeout = 180000;
					LogMail.From = new MailAddress(userdefineFrom);
				}
				
				// Each new client needs its own handler, because the result of SendAsync only
				// arrives through SendCompleted.
				if( smtpClient != null)
					smtpClient.SendCompleted += new SendCompletedEventHandler(smtpClient_SendCompleted);
			
			}	
			catch(Exception Err)
			{
				Debug.WriteLine("SMTPsetup() : Exception : " + ServerKind + "\t\t" + Err.ToString());
			}
			return smtpClient;
		}
		#endregion
		#region setup Mail Message
		private string checkMailAddress( string email)
		{
			if( email.IndexOf("@") >= 0 ) return email;
			return "";
		}
		/// <summary>
		/// Returns null when the receiver address is invalid, when any step throws, or when
		/// attachments fail, after showing the error. The From set here is overwritten later by
		/// SMTPsetup.
		/// </summary>
		private MailMessage MailMessage_setup()
		{
			MailMessage mail = null;

			try
			{
				MailAddress sendto = new MailAddress(receiver);
				MailAddress from = new MailAddress(receiver);
				mail = new MailMessage(from,sendto);

				mail.Subject = message.Trim() ;	//郵件標題

				mail.Subject += checkMailAddress(textBox_UserEmail.Text);

				mail.SubjectEncoding = System.Text.Encoding.UTF8 ; //郵件標題編碼
				mail.BodyEncoding = System.Text.Encoding.UTF8; // 郵件內容編碼
				mail.IsBodyHtml = true;	//是否使用html 格式

				// Drops the untouched placeholder prompt so it is not sent as the body.
				if( textBox_Body.Text.TrimEnd() == "請輸入您的問題：") textBox_Body.Text="";
				mail.Body = textBox_Body.Text.Trim() ;

				if( genAttachments(mail) == false)
				{
					mail = null;
				}	
			}
			catch(Exception Err)
			{
				label_msg.Text = "錯誤:" + Err.Message;
				MessageBox.Show(this,"錯誤回報, setup mail message 錯誤\n" + Err.Message,"錯誤回報失敗");
				mail = null;
				return mail;
			}
			return mail;
		}//end of MailMessage_setup()


		/// <summary>
		/// Runs two progress phases: collecting files with Maximum 100, then archiving with Maximum
		/// equal to the file count. It attaches the zip when archiving succeeds, otherwise up to
		/// 100 raw files, and sets logFileMsg to match the route taken.
		/// </summary>
		private bool genAttachments(MailMessage mail)
		{
			System.Collections.ArrayList LogList = new System.Collections.ArrayList();
			
			Attachment _mailAttach = null;
			
			try 
			{
				progressBar1.Value = 0;
				progressBar1.Minimum = 0;
				progressBar1.Maximum = 100;
				progressBar1.Step = 1;

				label_msg.Text = "收集Log Files ..., 請稍侯";
				Application.DoEvents();
								
				LogList = getLogFileList();

				progressBar1.Value = progressBar1.Maximum ;
				label_msg.Text = "收集Log Files 完畢";					
				Application.DoEvents();
				Thread.Sleep(50);
						
				label_msg.Text = "開始製作回報檔...";
				progressBar1.Value = 0;
				progressBar1.Minimum = 0;
				progressBar1.Maximum = LogList.Count;
				progressBar1.Step = 1;
				Application.DoEvents();
				Thread.Sleep(50);
														
				label_msg.Text = "壓縮Log Files ...";
				if( genAttachmentByZIP(LogList) )
				{
					logFileMsg = "請您自行寄送:" + zipfilename + "\n" + defaultReceiver;
					label_msg.Text = "壓縮Log Files 完畢";
					// The archive was closed in genAttachmentByZIP, so the attached file is
					// complete.
					_mailAttach = new Attachment(zipfilename, "application/zip");
					mail.Attachments.Add(_mailAttach);
				}
				else
				{
					logFileMsg = "請您自行寄送最近三天的 Log File \n\nLogFile路徑 = " + Application.StartupPath + @"\Logs\*.txt" + "\n" + defaultReceiver;
					label_msg.Text = "無法壓縮Log Files, 不壓縮";
					genAttachmentByFiles(LogList, mail);
				}

				label_msg.Text = "製作回報檔完畢";					
				progressBar1.Value = progressBar1.Maximum;
				Application.DoEvents();
				Thread.Sleep(50);
						
			}
			catch(Exception Err)
			{
				label_msg.Text = "錯誤:" + Err.Message;
				MessageBox.Show(this,"錯誤回報, 製作回報檔錯誤\n" + Err.Message,"錯誤回報失敗");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Picks the From address from the active client's host.
		/// </summary>
		private void modifyMail(MailMessage mail, string smtp)
		{
			if( smtpClient.Host.Contains("gmail")) mail.From = new MailAddress(defaultReceiver);
			else mail.From = new System.Net.Mail.MailAddress("user@" + smtpClient + ".net");
		}
		#region SendReportByMail()
		/// <summary>
		/// Returning true only means SendAsync accepted the message; success or failure is reported
		/// later in smtpClient_SendCompleted. Maximum is 180000 + 5000 = 185000 and Step is 185000
		/// / 300 = 616, so timer1 adds 616 every 616 ms and fills the bar in about 185 s, just past
		/// the client timeout.
		/// </summary>
		private bool SendReportByMail(MailMessage mail)
		{
			try {
				string UserState = "錯誤回報";
				
				Debug.WriteLine(smtpClient.Host);

				progressBar1.Value = 0;
				progressBar1.Minimum = 0;
				progressBar1.Maximum = smtpClient.Timeout + 5000;
				progressBar1.Step = progressBar1.Maximum / 300;

				label_msg.Text = "準備傳送... 請稍侯" + (smtpClient.Host.Contains("gmail") ? "G" : "H");
				smtpClient.SendAsync( mail , UserState );
				label_msg.Text = "傳送中... 請稍侯" + (smtpClient.Host.Contains("gmail") ? "G" : "H");
				progressBar1.Value = progressBar1.Step;
				timer1.Interval = (double)progressBar1.Step;
				timer1.Start();
			}
			catch(Exception Err)
			{
				// A null smtpClient makes this line throw as well, so the exception leaves the
				// method and is caught by SendMail's loop.
				label_msg.Text = "傳送失敗" + (smtpClient.Host.Contains("gmail") ? "G" : "H") + "  " + Err.Message;
				Application.DoEvents();
				return false;
			}
			return true;
		}
		#endregion
		#endregion

		//===================================================================
		//傳送e-mail按下去的動作
		#region button_Send_Click
		private void button_Send_Click(object sender, System.EventArgs e)
		{
			try {
				SendSuccess = false;

				// A null result still goes to SendMail, where SMTPsetup's access to LogMail.From
				// throws inside its own catch.
				LogMail = MailMessage_setup();
				SendMail(LogMail);
			}
			catch(Exception Err)
			{
													
				label_msg.Text = "錯誤:" + Err.Message;
				
				if( logFileMsg == "")
					MessageBox.Show(this,"請您自行寄送最近三天的 Log File \n\nLogFile路徑 = " + Application.StartupPath + @"\Logs\*.txt"+ "\n\nException : " + Err.Message,"錯誤回報失敗");
				else
					MessageBox.Show(this,logFileMsg + "\n\nException : " + Err.Message,"錯誤回報失敗");
				}
		}
		#endregion

		#region SendMail()
		/// <summary>
		/// The loop count is taken once, but each pass removes the front entry, so every pass tries
		/// a different server. It stops at the first client that accepts SendAsync and leaves the
		/// rest for a retry from timer2.
		/// </summary>
		private void SendMail(MailMessage mm )
		{
			string smtp = "";
			int CountSMTP = smtpList.Count;
			for( int i = 0 ; i < CountSMTP ; i++ )
			{	
				try {
					smtp = (string)smtpList[0];
					smtpList.RemoveAt(0);
					smtpClient = SMTPsetup(smtp);
					if( SendReportByMail(mm) ) return;
				}
				catch(Exception Err)
				{
					Debug.WriteLine("send : " + smtp + "\t\t" + Err.ToString());
				}
			}
		}
		#endregion

		#region smtpClient_SendCompleted() 
		private void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e) 
		{
			string UserState = (string) e.UserState;
			timer1.Stop();

			progressBar1.Value = progressBar1.Maximum;

			Application.DoEvents();
			// A cancel comes from FormClosing calling SendAsyncCancel while a send is pending.
			if( !e.Cancelled )				
			{
				if (e.Error==null)  
				{
					SendSuccess = true;
					label_msg.Text = "傳送成功";
					MessageBox.Show(this , "錯誤回報已經送出!");
					smtpClient = null;
					this.Close();
				} 
				else 
				{
					label_msg.Text = "   傳送失敗";
					// An empty list means every server has been tried, so the user is told to send
					// the logs by hand.
					if( smtpList.Count <= 0)
					{
						if( logFileMsg == "")
							MessageBox.Show(this,"請您自行寄送最近三天的 Log File \n\nLogFile路徑 = " + 
								Application.StartupPath + @"\Logs\*.txt" + "\n" + e.Error.Message );
						else
							MessageBox.Show(this,"錯誤回報失敗 : " + e.Error.Message  + "\n\n" + logFileMsg);
					}
					else
					{
						label_msg.Text = "   準備使用其他主機傳送...";
						// The next attempt runs from timer2's tick, one second later, not directly
						// inside this completion handler.
						timer2.Interval = 1000;
						timer2.Start();
					}
				}
			}
			else 		
			{
				label_msg.Text = "   傳送已取消";
				MessageBox.Show(this , "錯誤回報已取消  ");
				smtpClient = null;
				this.Close();
			}
		}
		#endregion

		//=====================
		private void genAttachmentByFiles(System.Collections.ArrayList logList, MailMessage mail)
		{
			int iCount = 0;
			FileSystemInfo fInfo;
			Attachment _mailAttach;
			// Stops after 100 added files; skipped and failed files do not count toward the cap.
			for( int i = 0 ; i < logList.Count && iCount < 100 ; i++ )
			{
				try
				{
					fInfo = (FileSystemInfo)logList[i];
					// Matches ".xml" anywhere in the full path, so "a.xml.bak" or files under a
					// folder named "x.xml" are skipped as well.
					if( fInfo.FullName.IndexOf(".xml") >= 0 ) continue;
					_mailAttach = new Attachment(fInfo.FullName);
					mail.Attachments.Add( _mailAttach );
					iCount ++;
				}
				catch(Exception Err)
				{
					Debug.WriteLine("button_Send_Click() mail.Attachments Exception : " + Err.ToString());
					// Waits 10 ms and tries once more, for a file another process may briefly
					// hold.
					Thread.Sleep(10);
					try
					{
						fInfo = (FileSystemInfo)logList[i];
						if( fInfo.FullName.IndexOf(".xml") >= 0 ) continue;
						_mailAttach = new Attachment(fInfo.FullName);
						mail.Attachments.Add( _mailAttach );
						iCount ++;
					}
					catch(Exception) {
						Debug.WriteLine("button_Send_Click() mail.Attachments again Exception : " + Err.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Returns false when the archive cannot be opened or when no file was added, e.g. an empty
		/// list, which sends genAttachments to the raw-file route. Entries follow the same 100-file
		/// cap, ".xml" filter and single retry as genAttachmentByFiles.
		/// </summary>
		private bool genAttachmentByZIP(System.Collections.ArrayList logList)
		{
			int iCount = 0;
			FileSystemInfo fInfo;
			try 
			{
				// timer1 is created here rather than in InitializeComponent, and SendReportByMail
				// starts it; it is created before the archive is opened so it exists even when that fails.
				this.timer1 = new System.Timers.Timer();
				this.timer1.Enabled = false;
				this.timer1.Interval = 100;
				this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
				czip = new C1ZipFile( zipfilename, true);
				czip.CompressionLevel = CompressionLevelEnum.BestCompression;
			}
			catch(Exception Err)
			{
				Debug.WriteLine("genAttachmentByZIP() 無法建立壓縮檔 Exception : " + Err.ToString());
				return false;
			}

			this.textBox_Body.Focus(); 
			for( int i = 0 ; i < logList.Count && iCount < 100 ; i++ )
			{
				try
				{
					fInfo = (FileSystemInfo)logList[i];
					if( fInfo.FullName.IndexOf(".xml") >= 0 ) continue;
					czip.Entries.Add( fInfo.FullName , 2 );
					iCount ++;
				}
				catch(Exception Err)
				{
					Debug.WriteLine("genAttachmentByZIP()add Exception : " + Err.ToString());
					Thread.Sleep(10);
					try
					{
						fInfo = (FileSystemInfo)logList[i];
						if( fInfo.FullName.IndexOf(".xml") >= 0 ) continue;
						czip.Entries.Add( fInfo.FullName, 2 );
						iCount ++;
					}
					catch(Exception) {
						Debug.WriteLine("genAttachmentByZIP() add again Exception : " + Err.ToString());
					}
				}
				// One step per list item, skipped ones included, so with Step 1 and Maximum equal
				// to the count the bar ends exactly full.
				progressBar1.Value += progressBar1.Step;
			}
			// The archive must be closed before it is attached as a file.
			czip.Close();
			progressBar1.Value = progressBar1.Maximum;
			if( iCount <= 0) return false;
			return true;
		}
	
		private System.Collections.ArrayList getLogFileList()
		{
			System.Collections.ArrayList fileList = new System.Collections.ArrayList();
			string strLogPath = "";
			System.Collections.ArrayList LogList = new System.Collections.ArrayList();
			object obj = new object();
			FileSystemInfo fInfo=null;

			for( int i = 0 ; i < LogPathList.Length ; i++ )
			{
				strLogPath = LogPathList[i];
				if( Directory.Exists(strLogPath ) )
				{
					fileList = this.GetFiles( strLogPath );
					for( int  j = 0; j < fileList.Count ; j++ )
					{
						try
						{
							fInfo = (FileSystemInfo)fileList[j];
							// Keeps a file when its write date plus five days is today or later.
							// With today as day D, a file from D-5 gives D and is kept, while one
							// from D-6 gives D-1 and is dropped.
							if(fInfo.LastWriteTime.AddDays(nMaxDays).Date >= DateTime.Now.Date)
							{
								LogList.Add(fInfo);
								// Once more than 100 files are kept this passes Maximum and
								// throws; the catch logs it, and the file stays because Add ran
								// first.
								progressBar1.Value += progressBar1.Step;
							}
						}
						catch( Exception blogEx)
						{
							Debug.WriteLine(blogEx.ToString());
						}
					}
				}
				// Uses i before it is incremented, so with two paths the bar reads 0, then 50,
				// then 100 after the loop.
				progressBar1.Value = i * (progressBar1.Maximum/this.LogPathList.Length);
				Application.DoEvents();
			}
			progressBar1.Value = progressBar1.Maximum ;
			Application.DoEvents();
			return LogList;
		}

		/// <summary>
		/// Same age filter over three fixed directories: the LogPath setting taken as one path,
		/// ..\log and ..\..\OMSProcess\Log, advancing the bar by thirds.
		/// </summary>
		private System.Collections.ArrayList getLogFileList_old()
		{
			System.Collections.ArrayList fileList = new System.Collections.ArrayList();
			string strLogPath = "";
			
			System.Collections.ArrayList LogList = new System.Collections.ArrayList();
			object obj = new object();

			FileSystemInfo fInfo=null;

			strLogPath = System.Configuration.ConfigurationSettings.AppSettings["LogPath"];
			if( Directory.Exists(strLogPath ) )
			{
				fileList = this.GetFiles( strLogPath );
				for( int  i = 0; i < fileList.Count ; i++ )
				{
					try
					{
						fInfo = (FileSystemInfo)fileList[i];
						if(fInfo.LastWriteTime.AddDays(nMaxDays).Date >= DateTime.Now.Date)
						{
							LogList.Add(fInfo);
							progressBar1.Value += progressBar1.Step;
						}
					}
					catch( Exception blogEx)
					{
						Debug.WriteLine(blogEx.ToString());
					}
				}
			}
			progressBar1.Value = (int)(progressBar1.Maximum/3.0f);
			Application.DoEvents();

			strLogPath = @"..\log";
			if( Directory.Exists(strLogPath ))
			{
				fileList = this.GetFiles( strLogPath );
				for( int  i = 0; i < fileList.Count ; i++ )
				{
					try
					{
						fInfo = (FileSystemInfo)fileList[i];
						if(fInfo.LastWriteTime.AddDays(nMaxDays).Date >= DateTime.Now.Date)
						{
							LogList.Add(fInfo);
							progressBar1.Value += progressBar1.Step;
						}
					}
					catch( Exception blogEx)
					{
						Debug.WriteLine(blogEx.ToString());
					}
				}
			}
			progressBar1.Value = (int)(2*progressBar1.Maximum/3.0f);
			Application.DoEvents();

			strLogPath = @"..\..\OMSProcess\Log";
			if( Directory.Exists(strLogPath ))
			{
				fileList = this.GetFiles( strLogPath );
				for( int  i = 0; i < fileList.Count ; i++ )
				{
					try
					{
						fInfo = (FileSystemInfo)fileList[i];
						if(fInfo.LastWriteTime.AddDays(nMaxDays).Date >= DateTime.Now.Date)
						{
							LogList.Add(fInfo);
							progressBar1.Value += progressBar1.Step;
						}
					}
					catch( Exception blogEx)
					{
						Debug.WriteLine(blogEx.ToString());
					}
				}
			}
			progressBar1.Value = (int)(3*progressBar1.Maximum/3.0f);
			Application.DoEvents();
			return LogList;
		}

		private void Form_SendMail_Closed(object sender, System.EventArgs e)
		{
	
			// Releases the designer components once the window has closed.
			Dispose(true);
		}
		private void Form_SendMail_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
		}
		/// <summary>
		/// Cancels a pending send on close; SendCompleted then runs with Cancelled set.
		/// </summary>
		private void Form_SendMail_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try{
				if(smtpClient != null)
				{
					label_msg.Text = "取消傳送要求";
					Application.DoEvents();
					smtpClient.SendAsyncCancel();
				}
			}
			catch(Exception Err)
			{
				Debug.WriteLine("Form_SendMail_FormClosed() Exception : " + Err.ToString());
			}
		}
		bool isTimerRunning = false ;

		/// <summary>
		/// Elapsed events can overlap on thread-pool threads; the flag drops a tick that arrives
		/// while another is still updating the bar.
		/// </summary>
		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if( isTimerRunning ) return;

			isTimerRunning = true;
			if( progressBar1.Value < progressBar1.Maximum )
			{
				
					int v = progressBar1.Value + progressBar1.Step;
					// Clamps the last increment so Value never passes Maximum.
					if( v <= progressBar1.Maximum) progressBar1.Value = v;
					else progressBar1.Value = progressBar1.Maximum;
				progressBar1.Refresh();
			}
			else
			{
				timer1.Stop();
			}
			isTimerRunning = false;
		}

        private void textBox_Body_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Clears the placeholder prompt the first time the box is clicked, and any later time the
        /// text is the prompt again.
        /// </summary>
        private void textBox_Body_Click(object sender, System.EventArgs e)
        {
            if (textBox_Body.Text.TrimEnd() == "請輸入您的問題：")
                textBox_Body.Text="";
        }

        private void timer2_Tick(object sender, System.EventArgs e)
        {
            // Stopped at once so each failed send leads to only one retry.
            timer2.Stop();
            this.SendSuccess = false;
            SendMail( this.LogMail );
        }

	} //class
}//namespace
