/*
 * Shows a borderless, draggable login window that collects an account, a password and a branch
 * entry, authenticates through ClientLogin, and reports the outcome through events. On load it
 * takes its images from a resource file, restores a remembered account from the DES-encrypted
 * login.bin and restores the last branch from Data\Company.dat. Clicking login rewrites
 * Company.dat and runs DoLogin. It then either raises IdentifySuccessEvent and disposes the form,
 * or raises IdentifyFailEvent. The login field is shared: DoLogin assigns it on each attempt, and
 * labLogin_Click and the event handlers read it afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Resources;
using Jalnotec.Client;
using Jalnotec.Common;
using System.IO;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;
using Rensaren.Login;
using System.Diagnostics;
using System.Configuration;

namespace Robot
{
	/// <summary>
	/// loginForm 的摘要描述。
	/// </summary>
	public class loginForm : System.Windows.Forms.Form
	{
		#region -- 自訂類別:Account --
		/// <summary>
		/// Remembered-login record persisted to login.bin in the working directory. Encryptor joins
		/// name, password, state and user type index with commas and DES-encrypts them. Decryptor
		/// reverses this and splits on commas, so the layout only holds while no field contains a
		/// comma.
		/// </summary>
		private class Account
		{
			private string mName  = "";   
			private string mPassword = "";   
			/// <summary>
			/// Holds a bool rendered as text ("True"/"False"); loginForm_Load lower-cases it and
			/// compares with "true".
			/// </summary>
			private string mState = "";	
			/// <summary>
			/// Selected index of comboBoxUserType when saved; -1 is stored when nothing is
			/// selected.
			/// </summary>
			private int mUserTypeIndex;
	
			public string Name
			{   
				get { return mName;  }  
				set { mName = value; } 
			} 
 
			public string State
			{   
				get { return mState; }  
				set { mState = value; } 
			}

			public int UserTypeIndex
			{   
				get { return mUserTypeIndex; }  
				set { mUserTypeIndex = value; } 
			}

			public void Encryptor()
			{
				// mPassword has no setter, so a record written from DoLogin has an empty password
				// field, e.g. name "A1", state "True", index -1 gives "A1,,True,-1".
				string Source = mName + "," + mPassword + "," + mState + "," + mUserTypeIndex.ToString();
				byte[] SourceBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(Source);
				DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
				// Key and IV are each 8 ASCII bytes, the sizes DES requires; Decryptor must use
				// the identical pair or decryption fails.
				provider.Key = System.Text.ASCIIEncoding.ASCII.GetBytes("abcd1234");  
				provider.IV = System.Text.ASCIIEncoding.ASCII.GetBytes("efgh5678");  

				ICryptoTransform transform = provider.CreateEncryptor(provider.Key, provider.IV);
				// FileMode.Create truncates any existing login.bin, so each save replaces the
				// previous record.
				FileStream fileStream = new FileStream("login.bin", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				CryptoStream cryptoStream = new CryptoStream(fileStream, transform, CryptoStreamMode.Write);
				cryptoStream.Write(SourceBytes, 0, SourceBytes.Length);
				// Closing the CryptoStream writes the final padded block, so it has to happen
				// before the FileStream is closed.
				cryptoStream.Close();
				fileStream.Close();
			}

			public void Decryptor() 
			{
				// With no file every field keeps its default (empty strings, index 0), so State is
				// "" and loginForm_Load leaves the checkbox unticked.
				if (File.Exists("login.bin"))
				{
					try
					{
						DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
						provider.Key = System.Text.ASCIIEncoding.ASCII.GetBytes("abcd1234");  
						provider.IV = System.Text.ASCIIEncoding.ASCII.GetBytes("efgh5678");                 
  
						ICryptoTransform transform = provider.CreateDecryptor(provider.Key, provider.IV);
		
						FileStream fileStream = new FileStream("login.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
						CryptoStream cryptoStream = new CryptoStream(fileStream, transform, CryptoStreamMode.Read);
						StreamReader reader = new StreamReader(cryptoStream);

						string result = reader.ReadToEnd();
                        // Fewer than four fields throws IndexOutOfRangeException; any fields
                        // assigned before that point stay set.
                        string[] myString = result.Split(',');
                        mName = myString[0];
                        mPassword = myString[1];
                        mState = myString[2];
                        mUserTypeIndex = int.Parse(myString[3]);
						
						cryptoStream.Close();
						fileStream.Close();
						reader.Close();
					}
					catch(System.Exception ex)
					{
						// Bad padding, a wrong key or an unparsable index all end here and are
						// only logged; the caller sees whatever fields were already assigned.
						Jalnotec.Common.EventLogs.WriteErrorLog("讀取帳號設定檔" + ex.Message);
					}
				}
			}		
		}
		#endregion
        public delegate void IdentifyHandler(ClientLogin login);
        /// <summary>
        /// Set by DoLogin on every attempt and handed to the success and failure handlers.
        /// </summary>
        private ClientLogin login;
		/// <summary>
		/// Cursor position in form coordinates at the last mouse-down, used as the drag anchor.
		/// </summary>
		private Point StartPoint;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.CheckBox chkRecordAccond;
		private System.Windows.Forms.Label labLogin;
		private System.Windows.Forms.Label labCancel;
		private System.Windows.Forms.ComboBox comboBoxUserType;
		private System.Windows.Forms.Label labelCA;
		private System.Windows.Forms.Label labelOpenAccount;
		private System.Windows.Forms.Label labelContectus;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.ComboBox comboBoxCompany;
		/// <summary>
		/// Filled by LayoutLoginForm from the resource file; stays null if the matching key is
		/// absent.
		/// </summary>
		private System.Drawing.Image ImageLoginEnter;
		private System.Drawing.Image ImageLoginLeave;
		private bool Started = false;
		private int CurrentPID = 0;
		/// <summary>
		/// Set to true after the success handler runs and to false on a failed login.
		/// </summary>
		public bool Identifyflag = false;
		/// <summary>
		/// If a caller sets this before login, DoLogin passes it to each new ClientLogin.
		/// </summary>
		public WebProxy proxy = null;
		
    public event IdentifyHandler IdentifyEvent
        {
            add { identifyHandler += value; }
            remove { identifyHandler -= value; }
        }
    private IdentifyHandler identifyHandler;

    public event IdentifyHandler ReloginEvent
        {
            add { reloginHandler += value; }
            remove { reloginHandler -= value; }
        }
    private IdentifyHandler reloginHandler;

    public delegate void IdentifyIDHandler(ClientLogin login);
    /// <summary>
    /// Raised on a failed login and when the user clicks cancel; the argument can be the previous
    /// attempt's login or null.
    /// </summary>
    public event IdentifyIDHandler IdentifyFailEvent
    {
        add { identifyFailHandler += value; }
        remove { identifyFailHandler -= value; }
    }
    private IdentifyIDHandler identifyFailHandler;

    /// <summary>
    /// Raised only after a successful login; this is the only path that hides and disposes the
    /// form.
    /// </summary>
    public event IdentifyIDHandler IdentifySuccessEvent
    {
        add { identifySuccessHandler += value; }
        remove { identifySuccessHandler -= value; }
    }
    private IdentifyIDHandler identifySuccessHandler;

		private System.Reflection.AssemblyName assemblyname = new AssemblyName();
		/// <summary>
		/// Counts failed attempts made through labLogin_Click.
		/// </summary>
		private int identifyerrorcount = 0;
		public bool reloginflag = false;

		public loginForm()
		{
			InitializeComponent();		
			assemblyname.Name = "Robot";
		}
    /// <summary>
    /// Same setup as the default constructor, plus the caller's value for reloginflag.
    /// </summary>
    public loginForm(bool flag)
    {
        InitializeComponent();
        assemblyname.Name = "Robot";
        reloginflag = flag;
    }

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改此方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(loginForm));
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.chkRecordAccond = new System.Windows.Forms.CheckBox();
            this.labLogin = new System.Windows.Forms.Label();
            this.labCancel = new System.Windows.Forms.Label();
            this.comboBoxUserType = new System.Windows.Forms.ComboBox();
            this.labelCA = new System.Windows.Forms.Label();
            this.labelOpenAccount = new System.Windows.Forms.Label();
            this.labelContectus = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.comboBoxCompany = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtName
            // 
            this.txtName.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.Location = new System.Drawing.Point(224, 120);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(128, 24);
            this.txtName.TabIndex = 0;
            this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
            // 
            // txtPwd
            // 
            this.txtPwd.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPwd.Location = new System.Drawing.Point(224, 152);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(128, 26);
            this.txtPwd.TabIndex = 3;
            this.txtPwd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPwd_KeyPress);
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.Color.Transparent;
            this.labelStatus.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelStatus.Location = new System.Drawing.Point(384, 16);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(128, 16);
            this.labelStatus.TabIndex = 6;
            // 
            // chkRecordAccond
            // 
            this.chkRecordAccond.BackColor = System.Drawing.Color.Transparent;
            this.chkRecordAccond.Location = new System.Drawing.Point(16, 96);
            this.chkRecordAccond.Name = "chkRecordAccond";
            this.chkRecordAccond.Size = new System.Drawing.Size(120, 24);
            this.chkRecordAccond.TabIndex = 7;
            this.chkRecordAccond.Text = "記憶帳號";
            this.chkRecordAccond.UseVisualStyleBackColor = false;
            // 
            // labLogin
            // 
            this.labLogin.BackColor = System.Drawing.Color.Transparent;
            this.labLogin.Location = new System.Drawing.Point(379, 121);
            this.labLogin.Name = "labLogin";
            this.labLogin.Size = new System.Drawing.Size(104, 21);
            this.labLogin.TabIndex = 8;
            this.labLogin.MouseLeave += new System.EventHandler(this.lab_MouseLeave);
            this.labLogin.Click += new System.EventHandler(this.labLogin_Click);
            this.labLogin.MouseEnter += new System.EventHandler(this.lab_MouseEnter);
            // 
            // labCancel
            // 
            this.labCancel.BackColor = System.Drawing.Color.Transparent;
            this.labCancel.Location = new System.Drawing.Point(380, 150);
            this.labCancel.Name = "labCancel";
            this.labCancel.Size = new System.Drawing.Size(104, 21);
            this.labCancel.TabIndex = 9;
            this.labCancel.MouseLeave += new System.EventHandler(this.lab_MouseLeave);
            this.labCancel.Click += new System.EventHandler(this.labCancel_Click);
            this.labCancel.MouseEnter += new System.EventHandler(this.lab_MouseEnter);
            // 
            // comboBoxUserType
            // 
            this.comboBoxUserType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUserType.Location = new System.Drawing.Point(16, 128);
            this.comboBoxUserType.Name = "comboBoxUserType";
            this.comboBoxUserType.Size = new System.Drawing.Size(88, 20);
            this.comboBoxUserType.TabIndex = 10;
            this.comboBoxUserType.Visible = false;
            this.comboBoxUserType.SelectedIndexChanged += new System.EventHandler(this.comboBoxUserType_SelectedIndexChanged);
            // 
            // labelCA
            // 
            this.labelCA.BackColor = System.Drawing.Color.Transparent;
            this.labelCA.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelCA.Location = new System.Drawing.Point(200, 40);
            this.labelCA.Name = "labelCA";
            this.labelCA.Size = new System.Drawing.Size(56, 16);
            this.labelCA.TabIndex = 11;
            this.labelCA.Visible = false;
            this.labelCA.Click += new System.EventHandler(this.labelCA_Click);
            // 
            // labelOpenAccount
            // 
            this.labelOpenAccount.BackColor = System.Drawing.Color.Transparent;
            this.labelOpenAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelOpenAccount.Location = new System.Drawing.Point(272, 40);
            this.labelOpenAccount.Name = "labelOpenAccount";
            this.labelOpenAccount.Size = new System.Drawing.Size(56, 16);
            this.labelOpenAccount.TabIndex = 12;
            this.labelOpenAccount.Visible = false;
            this.labelOpenAccount.Click += new System.EventHandler(this.labelOpenAccount_Click);
            // 
            // labelContectus
            // 
            this.labelContectus.BackColor = System.Drawing.Color.Transparent;
            this.labelContectus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelContectus.Location = new System.Drawing.Point(344, 40);
            this.labelContectus.Name = "labelContectus";
            this.labelContectus.Size = new System.Drawing.Size(56, 16);
            this.labelContectus.TabIndex = 13;
            this.labelContectus.Visible = false;
            this.labelContectus.Click += new System.EventHandler(this.labelContectus_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(16, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(72, 64);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompany.DropDownWidth = 220;
            this.comboBoxCompany.Font = new System.Drawing.Font("細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.comboBoxCompany.ForeColor = System.Drawing.Color.Black;
            this.comboBoxCompany.Items.AddRange(new object[] {
            "F021000-總公司",
            "F021919-總公司(原元大台北)",
            "F021902-高雄分公司",
            "F021003-台中分公司",
            "F021005-台南分公司",
            "F021006-新竹分公司",
            "F021009-台北分公司",
            "F021013-高雄分公司(原元大高雄)"});
            this.comboBoxCompany.Location = new System.Drawing.Point(128, 98);
            this.comboBoxCompany.MaxLength = 50;
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new System.Drawing.Size(128, 21);
            this.comboBoxCompany.TabIndex = 15;
            this.comboBoxCompany.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxCompany_KeyUp);
            // 
            // loginForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(358, 190);
            this.Controls.Add(this.comboBoxCompany);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelContectus);
            this.Controls.Add(this.labelOpenAccount);
            this.Controls.Add(this.labelCA);
            this.Controls.Add(this.comboBoxUserType);
            this.Controls.Add(this.labCancel);
            this.Controls.Add(this.labLogin);
            this.Controls.Add(this.chkRecordAccond);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.txtName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "loginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登入系統";
            this.Load += new System.EventHandler(this.loginForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.loginForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.loginForm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#region --loginForm:Load--
		/// <summary>
		/// Order matters: LayoutLoginForm must run before initialEnvironment, which sizes the
		/// client area from BackgroundImage and assigns ImageLoginLeave to the labels.
		/// </summary>
		private void loginForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				LayoutLoginForm();
				initialEnvironment();
				Account ac = new Account();
				ac.Decryptor();		//解密
				// Case-insensitive check because the state was saved from bool.ToString(), which
				// yields "True".
				if(ac.State.ToLower() == "true")
				{
					chkRecordAccond.Checked = true;
					txtName.Text = ac.Name;
					// Index 0 and the saved -1 are skipped. The combo starts hidden from the
					// designer, so this only applies if something makes it visible.
					if(comboBoxUserType.Visible && ac.UserTypeIndex > 0 && ac.UserTypeIndex < comboBoxUserType.Items.Count)
						comboBoxUserType.SelectedIndex = ac.UserTypeIndex;
				}
				else
				{
					chkRecordAccond.Checked = false;
				}

				bool b = false;
				// Only the first line of Company.dat is read, as Big5; an empty first line keeps
				// the default set by initialEnvironment.
				b = File.Exists("Data\\Company.dat");
				if(b == true)
				{
					FileStream fs = new FileStream("Data\\Company.dat",FileMode.Open,FileAccess.Read);  
					StreamReader sr =new StreamReader(fs,System.Text.Encoding.GetEncoding("Big5"));
					string strTemp;
					strTemp = sr.ReadLine();
					if(strTemp != null && strTemp != "")
					{
						comboBoxCompany.Text = strTemp;

						// Two older stored entries are rewritten to the text that appears in the
						// drop-down list, so saved files from before still select an item.
						if(comboBoxCompany.Text == "F021002-高雄分公司")
						{
							comboBoxCompany.Text = "F021902-高雄分公司";
						}

						if(comboBoxCompany.Text == "F021013-六合分公司(原元大高雄)")
						{
							comboBoxCompany.Text = "F021013-高雄分公司(原元大高雄)";
						}
					}
					sr.Close();
					sr = null;
				}
				else
				{
					comboBoxCompany.Text = "F021000-總公司";
				}
				
				// TopMost plus Activate bring the login window in front of other windows when it
				// opens.
				this.TopMost = true;
				this.WindowState = FormWindowState.Normal;
				this.Activate();
				this.StartPosition = FormStartPosition.CenterScreen;
				// If an account was remembered, the name is already filled, so focus goes straight
				// to the password.
				if(ac.State.ToLower() == "true")
				{
					txtPwd.Focus();
					txtPwd.Select();
				}
				else
				{
					txtName.Focus();
					txtName.Select();
				}
			}
			catch(System.Exception ex)
			{
				// Any failure above is only logged; the steps after the failing one are skipped,
				// but the form still shows.
				Jalnotec.Common.EventLogs.WriteErrorLog("初始化表單 : " + ex.ToString(),assemblyname);				
			}
		}
		#endregion
		#region -- function:robot_ReloginEvent() --
		private void robot_ReloginEvent()
		{
            
		}
		#endregion		
		#region --function:initialEnvironment()--
		/// <summary>
		/// Sets the company globals and lays out every control over the background image loaded by
		/// LayoutLoginForm.
		/// </summary>
		private void initialEnvironment()
		{
			AppSets.Company = AppSets.Companys.Rensaren;
			CompanyInfo.CompanyName = AppSets.Companys.Rensaren.ToString();

			pictureBox1.Location = new System.Drawing.Point(10, 65);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(72, 64);
			pictureBox1.TabIndex = 14;

			// If LayoutLoginForm found no background, this throws a NullReferenceException, and
			// loginForm_Load's catch skips everything after it.
			this.ClientSize = this.BackgroundImage.Size;
			comboBoxUserType.Location = new System.Drawing.Point(20, 145);
			comboBoxUserType.Size = new System.Drawing.Size(88, 20);
			chkRecordAccond.Location = new System.Drawing.Point(10, 135);
			chkRecordAccond.Size = new System.Drawing.Size(144, 24);
			labelStatus.Location = new System.Drawing.Point(61, 165);
			labelStatus.Size = new System.Drawing.Size(128, 16);
			labelStatus.ForeColor = Color.Blue;
			txtPwd.Location = new System.Drawing.Point(90, 100);
			txtPwd.Size = new System.Drawing.Size(120, 22);			
			txtName.Location = new System.Drawing.Point(90, 66);
			txtName.Size = new System.Drawing.Size(120, 22);

			// The user type list is filled only here, so valid saved indexes are 0 and 1.
			comboBoxUserType.Items.AddRange(new object[] { "期貨帳號",
														   "歸戶帳號"});
			
			comboBoxCompany.Location = new System.Drawing.Point(90, 135);
			// Default branch; loginForm_Load overwrites it when Company.dat has a value.
			comboBoxCompany.Text = "F021000-總公司";
			

			labCancel.Location = new System.Drawing.Point(220, 105);
			labCancel.Size = new System.Drawing.Size(104,21);
			labCancel.Image = ImageLoginLeave;
			labCancel.Text = LocalString.GetString("取消\tCANCEL");
			labCancel.TextAlign = ContentAlignment.MiddleCenter;
			labLogin.Location = new System.Drawing.Point(220, 70);
			labLogin.Size = new System.Drawing.Size(104,21);
			labLogin.Image = ImageLoginLeave;
			labLogin.Text = LocalString.GetString("登入 LOGIN");
			labLogin.TextAlign = ContentAlignment.MiddleCenter;

			labelCA.Size = new System.Drawing.Size(60,60);
			labelCA.Location = new System.Drawing.Point(45, 200);
			labelCA.Text = "申請憑證";
			labelCA.Visible = true;
			labelCA.AutoSize = false;
			labelOpenAccount.Size = new System.Drawing.Size(60,60);
			labelOpenAccount.Location = new System.Drawing.Point(150, 200);
			labelOpenAccount.Visible = true;
			labelOpenAccount.Text = "預約開戶";
			labelOpenAccount.AutoSize = true;
			labelContectus.Size = new System.Drawing.Size(60,60);
			labelContectus.Location = new System.Drawing.Point(260, 200);
			labelContectus.Visible = true;
			labelContectus.AutoSize = false;
			labelContectus.Text = "連絡我們";
		}
		#endregion
		

		#region --function:DoLogin()--
		/// <summary>
		/// Returns true only when Login() succeeds, xmlUK is non-empty and xmlResult parses to zero
		/// or more. On every failure it shows a message box and logs the reason before returning
		/// false.
		/// </summary>
		private bool DoLogin()
		{	
			string LoginServerURI = ConfigurationSettings.AppSettings["LoginServerURI"]; 
			string UserAccount = this.txtName.Text.Trim();
			string UserPassword = this.txtPwd.Text.Trim();

			string companyletter =  this.comboBoxCompany.Text;
			string[] words1 = companyletter.Split('-');
			// Only the code before the first '-' is sent, e.g. "F021003-..." yields "F021003";
			// text without '-' is sent whole.
			string companyletter2 = words1[0];

			try
			{
				login = new ClientLogin(LoginServerURI, UserAccount, UserPassword, companyletter2);
				if (proxy != null)
					login.proxy = proxy;

				if (login.Login())
				{
					if (login.xmlUK == "")
					{
						System.Windows.Forms.MessageBox.Show(login.LoginName + " : " + LocalString.GetString(login.Message) + "\n" + login.DetailMessage, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						EventLogs.WriteErrorLog(login.LoginName + "登入錯誤 : 無法取得UK," + login.DetailMessage ,assemblyname);
						return false;
					}

					// A non-numeric xmlResult makes int.Parse throw, which lands in the general
					// catch below as a generic login failure.
					if(int.Parse(login.xmlResult) < 0)
					{
						System.Windows.Forms.MessageBox.Show(login.LoginName + " : " + LocalString.GetString(login.Message) + "\n" + login.DetailMessage, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						EventLogs.WriteSecurity(login.LoginName + " : 登入錯誤 : " + login.Message + login.DetailMessage ,assemblyname);
						return false;
					}

					EventLogs.WriteSecurity("USER:" + login.LoginName + " " + login.IDNO + "登入成功");

					// Saving when ticked and deleting when not keeps login.bin in step with the
					// checkbox for the next start.
					if(chkRecordAccond.Checked == true)
					{
						Account ac = new Account();
						ac.Name = txtName.Text;
						ac.State = chkRecordAccond.Checked.ToString();
						ac.UserTypeIndex = comboBoxUserType.SelectedIndex;
						ac.Encryptor();
					}
					else
					{
						if(File.Exists("login.bin"))
							File.Delete("login.bin");
					}

					login.DumpCustomerData();
					return true;
				}	
				else
				{
					// Result -8 opens FirstLoginForm modally with the typed credentials; false is
					// still returned, so the caller treats this attempt as failed.
					if(login.xmlResult != null && (int.Parse(login.xmlResult) == -8))
					{
						EventLogs.WriteLine("認證成功, 但需重設密碼");
						firstloginform = new FirstLoginForm(txtName.Text,txtPwd.Text,companyletter2);
						firstloginform.FirstLoginSuccessEvent += new FirstLoginForm.FirstLoginSuccessHandler(firstloginform_FirstLoginSuccessEvent);
						firstloginform.ShowDialog();
						return false;
					}
					labelStatus.Text = LocalString.GetString("登入失敗"); 
					System.Windows.Forms.MessageBox.Show("帳號 " + login.LoginName + " : " + login.Message + "\n" + login.DetailMessage , "系統登入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					EventLogs.WriteErrorLog(login.LoginName + " : 登入錯誤 : " + login.Message + login.DetailMessage ,assemblyname);
					return false;
				}
			}
			catch(System.Net.WebException webExp)
			{
				// TrustFailure means the TLS certificate check failed, and ConnectFailure means no
				// connection was made; other statuses share the last message.
				if (webExp.Status == WebExceptionStatus.TrustFailure)
				{
					EventLogs.WriteSecurity("登入失敗：伺服器憑證也許過期," + webExp.Message);
					MessageBox.Show(LocalString.GetString("登入失敗：伺服器憑證也許過期，") + webExp.Message,
						"錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
					labelStatus.Text = LocalString.GetString("登入失敗"); ;
				}
				else if (webExp.Status == WebExceptionStatus.ConnectFailure)
				{
					EventLogs.WriteSecurity("連線失敗，" + webExp.Message + LoginServerURI); 
					MessageBox.Show(LocalString.GetString("連線失敗") + " : " + webExp.Message + LoginServerURI,
						"錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
					labelStatus.Text = LocalString.GetString("連線失敗");
				}
				else
				{
					EventLogs.WriteSecurity("連線失敗，" + webExp.Message + LoginServerURI); 
					MessageBox.Show("連線失敗 : " + LocalString.GetString(webExp.Message) + LoginServerURI, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
					labelStatus.Text = LocalString.GetString("連線失敗");
				}
				return false;
			}
			catch(System.Exception ex)
			{
				EventLogs.WriteSecurity("登入失敗" + ex.Message); 

				MessageBox.Show(LocalString.GetString("登入失敗"), "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
				labelStatus.Text = LocalString.GetString("登入失敗"); 
				return false;
			}
		}
		#endregion
		#region --txtName:KeyPress--
		/// <summary>
		/// Enter in the name box only moves focus to the password box; it does not submit.
		/// </summary>
		private void txtName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				txtPwd.Focus();
			}
		}
		#endregion
		#region --txtPwd:KeyPress--
		/// <summary>
		/// Enter in the password box submits, calling the click handler with null arguments, which
		/// it does not use.
		/// </summary>
		private void txtPwd_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
                labLogin_Click(null, null);
			}
		}
		#endregion

		private void comboBoxCompany_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				labLogin_Click(null,null);
			}
		}

		#region --LogIn:Click--
		/// <summary>
		/// Blank or whitespace-only passwords are rejected before any file is touched or any
		/// request is made.
		/// </summary>
		private void labLogin_Click(object sender, System.EventArgs e)
		{
			if (txtPwd.Text.Trim() == "")
			{
				MessageBox.Show("密碼不能為空白!!");
				return;
			}

			this.DialogResult = DialogResult.OK;
			labelStatus.Text = "登入中...";
			// Lets the status label repaint before DoLogin blocks the UI thread.
			Application.DoEvents();
			
			bool b = false;
			b = File.Exists("Data\\Company.dat");
			// The file is deleted and recreated, so the seek to the end is at offset 0 and the
			// file holds only the current branch text. The Data folder must exist, and nothing
			// here catches the exception if it does not.
			if(b == true)
				File.Delete("Data\\Company.dat");

			FileStream fs = new FileStream("Data\\Company.dat",FileMode.OpenOrCreate,FileAccess.ReadWrite);  
			StreamWriter sw =new StreamWriter(fs,System.Text.Encoding.GetEncoding("Big5"));
			sw.BaseStream.Seek(0,SeekOrigin.End);
			sw.Write(comboBoxCompany.Text);
			sw.Flush();
			sw.Close();
			fs.Close();
			fs = null;

			// On success with no subscribed success handler, the form is neither hidden nor
			// disposed.
			if(this.DoLogin())
			{
				login.addList();			// 加入ClientLogin Login的登入組別
				labelStatus.Text = "認證成功...";

				if(identifySuccessHandler != null)
				{
					this.Visible = false;
					identifySuccessHandler(login);
					Identifyflag = true;
					Dispose(true);
					return;
				}
			}
			else
			{
				// login here is whatever DoLogin last assigned.
				login.removeList();
				identifyerrorcount ++;
				Identifyflag = false;
				labelStatus.Text = "登入失敗";
				if(identifyFailHandler != null)
					identifyFailHandler(login);
			}
		}
		#endregion
		#region --Cancel:Click--
		/// <summary>
		/// Raises the failure event before closing, so subscribers see a cancel the same way as a
		/// failed login.
		/// </summary>
		private void labCancel_Click(object sender, System.EventArgs e)               
		{
			this.DialogResult = DialogResult.Cancel;
            EventLogs.WriteLine("loginform: user click Cancel");
            if(identifyFailHandler != null)
                identifyFailHandler(login);
			this.Close();
		}
		#endregion
		#region --LoginFormLayout--
		/// <summary>
		/// Picks images from Image\rensaren.resources. If Data\SELVIVIA.dat exists, the keys
		/// prefixed with SELVIVIA are used instead. Keys not in the active set are ignored, and
		/// fields whose keys are missing keep their previous values.
		/// </summary>
		public void LayoutLoginForm()
		{
			try
			{
				string path = "Image\\rensaren.resources";
				
				ResourceReader rr = new ResourceReader(path);
				IDictionaryEnumerator id = rr.GetEnumerator();			

				bool b = false;
				b = File.Exists("Data\\SELVIVIA.dat");
				while(id.MoveNext())
				{
					if(!b)
					{
						switch(id.Key.ToString())
						{
							case "Login.jpg":
								this.BackgroundImage = (System.Drawing.Image)(id.Value);
								break;										

							case "ButtonEnter":
								ImageLoginEnter = (System.Drawing.Image)(id.Value);
								break;							
						
							case "ButtonLeave":
								ImageLoginLeave = (System.Drawing.Image)(id.Value);
								break;

							case "UpdateLogo":
								CompanyInfo.UpdateLogo = (System.Drawing.Image)(id.Value);
								break;
						}
					}
					else
					{
						switch(id.Key.ToString())
						{
							case "SELVIVIALogin.jpg":
								this.BackgroundImage = (System.Drawing.Image)(id.Value);
								break;										

							case "SELVIVIAButtonEnter":
								ImageLoginEnter = (System.Drawing.Image)(id.Value);
								break;							
						
							case "SELVIVIAButtonLeave":
								ImageLoginLeave = (System.Drawing.Image)(id.Value);
								break;

							case "SELVIVIAUpdateLogo":
								CompanyInfo.UpdateLogo = (System.Drawing.Image)(id.Value);
								break;
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("Layout loginForm的畫面\u3000: " + ex.ToString(),assemblyname);				
			}
		}
		#endregion

		#region --lab標籤的特效事件:MouseEnter & MouseLeave--


		/// <summary>
		/// Paints a vertical gradient from light grey to black, both at alpha 50 of 255, straight
		/// onto the label. The paint is not kept, so the next repaint erases it.
		/// </summary>
		private void lab_MouseEnter(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Label label = (System.Windows.Forms.Label)sender;
			Graphics g = label.CreateGraphics();

			LinearGradientBrush linearBrush = 
				new LinearGradientBrush(new Point(label.Width/2,0), 
				new Point(label.Width/2,label.Height), 
				Color.FromArgb(50,210,210,210), Color.FromArgb(50,0,0,0));

			g.FillRectangle(linearBrush, 0,0,label.Width,label.Height);
		}

		/// <summary>
		/// Refresh forces a full repaint, which restores the label's own image and text over the
		/// cleared area.
		/// </summary>
		private void lab_MouseLeave(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Label label = (System.Windows.Forms.Label)sender;
			Graphics g = label.CreateGraphics();
			g.Clear(Color.Transparent);	
			
			label.Refresh();
		}
		#endregion




		#region --loginForm的Draggable特效事件:MouseDown & MouseMove--
		/// <summary>
		/// Together with MouseMove this makes the borderless form draggable by any spot not covered
		/// by a control.
		/// </summary>
		private void loginForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			StartPoint = new Point(e.X,e.Y);
		}

		private void loginForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			if(e.Button == MouseButtons.Left)
			{
				// Example: form at (100,100), press at (10,10), cursor moves to (15,12) gives
				// (105,102). The form moves under the cursor, so the anchor stays valid for the
				// next event.
				Location = new Point(Location.X + e.X - StartPoint.X, 
										  Location.Y + e.Y - StartPoint.Y);
			}
		
		}
		#endregion

		private void labelCA_Click(object sender, System.EventArgs e)
		{
			// Opens the URL from the AskCA app setting in IExplore.exe.
			Process process = System.Diagnostics.Process.Start("IExplore.exe",ConfigurationSettings.AppSettings["AskCA"]);
		}

		private void labelOpenAccount_Click(object sender, System.EventArgs e)
		{
			Process process = Process.Start("IExplore.exe",ConfigurationSettings.AppSettings["OpenAccount"]);
		}

		private void labelContectus_Click(object sender, System.EventArgs e)
		{
            // Acts only for the company names "capital" and "rensaren"; any other name does
            // nothing on click.
            if (CompanyInfo.CompanyName.ToLower() == "capital")
            {
                Process process = Process.Start("IExplore.exe", ConfigurationSettings.AppSettings["ContactUs"]);
            }
            else if (CompanyInfo.CompanyName.ToLower() == "rensaren")
            {
                // Starts the system's default mail handler with a prefilled subject.
                Process process = Process.Start("mailto:service@broker.example?Subject=[GALDELOR]");
            }
           

		}

		/// <summary>
		/// Shows the selected text on every change, including changes made from code.
		/// </summary>
		private void comboBoxUserType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cb = (ComboBox)sender;
			MessageBox.Show(cb.SelectedItem.ToString());
		}

        private FirstLoginForm firstloginform;
        /// <summary>
        /// Only clears the status label; DoLogin has already returned false for that attempt.
        /// </summary>
        private void firstloginform_FirstLoginSuccessEvent(string userid, string userpassword)
        {
            labelStatus.Text = "";
        }
    }
}
