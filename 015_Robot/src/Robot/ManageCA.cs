/*
 * A dialog for the certificates used to sign orders. It shows the CA status reported by the
 * current login, lists the current user's personal certificate store, imports a .pfx or .p12 file
 * into that store, and chooses whether signing uses the store or a file path. The constructor
 * reads the choice from AppSets. OK writes it back to AppSets in memory, then to the two matching
 * elements in Data\AppSets.xml. The certificate list is rebuilt from the store after each import
 * and on refresh.
 */
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using Jalnotec.Client;
using Jalnotec.Common;

namespace Robot
{
	/// <summary>
	/// 憑證管理: the CA state the login server reported (CASTATUS, CAEXPIREDATE), the certificates
	/// of the current user's store with their validity, import of a .pfx into that store, and where
	/// order signing takes the certificate from (AppSets.IE_CaFileLocation / CaFileLocation, saved
	/// in Data\AppSets.xml).
	/// </summary>
	public class ManageCA : System.Windows.Forms.Form
	{
		/// <summary>
		/// A relative path, so it resolves against the process's current directory.
		/// </summary>
		private static readonly string AppSetsFile = System.IO.Path.Combine("Data", "AppSets.xml");

		private System.Windows.Forms.Label labelLoginCA;
		private System.Windows.Forms.ListView listViewCA;
		private System.Windows.Forms.ColumnHeader columnSubject;
		private System.Windows.Forms.ColumnHeader columnIssuer;
		private System.Windows.Forms.ColumnHeader columnNotAfter;
		private System.Windows.Forms.ColumnHeader columnState;
		private System.Windows.Forms.RadioButton radioButtonIE;
		private System.Windows.Forms.RadioButton radioButtonFile;
		private System.Windows.Forms.TextBox textBoxFile;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Button buttonImport;
		private System.Windows.Forms.Button buttonRefresh;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public ManageCA()
		{
			InitializeComponent();
			ShowLoginCA();
			// The two radio buttons are set as opposites, so exactly one starts checked.
			radioButtonIE.Checked = AppSets.IE_CaFileLocation;
			radioButtonFile.Checked = !AppSets.IE_CaFileLocation;
			textBoxFile.Text = AppSets.CaFileLocation;
			LoadCertificates();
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
			this.labelLoginCA = new System.Windows.Forms.Label();
			this.listViewCA = new System.Windows.Forms.ListView();
			this.columnSubject = new System.Windows.Forms.ColumnHeader();
			this.columnIssuer = new System.Windows.Forms.ColumnHeader();
			this.columnNotAfter = new System.Windows.Forms.ColumnHeader();
			this.columnState = new System.Windows.Forms.ColumnHeader();
			this.radioButtonIE = new System.Windows.Forms.RadioButton();
			this.radioButtonFile = new System.Windows.Forms.RadioButton();
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.buttonImport = new System.Windows.Forms.Button();
			this.buttonRefresh = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelLoginCA
			// 
			this.labelLoginCA.Location = new System.Drawing.Point(12, 8);
			this.labelLoginCA.Name = "labelLoginCA";
			this.labelLoginCA.Size = new System.Drawing.Size(560, 36);
			// 
			// listViewCA
			// 
			this.listViewCA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnSubject, this.columnIssuer, this.columnNotAfter, this.columnState});
			this.listViewCA.FullRowSelect = true;
			this.listViewCA.GridLines = true;
			this.listViewCA.HideSelection = false;
			this.listViewCA.Location = new System.Drawing.Point(12, 48);
			this.listViewCA.Name = "listViewCA";
			this.listViewCA.Size = new System.Drawing.Size(560, 160);
			this.listViewCA.TabIndex = 0;
			this.listViewCA.View = System.Windows.Forms.View.Details;
			this.columnSubject.Text = "憑證主體";
			this.columnSubject.Width = 200;
			this.columnIssuer.Text = "發行者";
			this.columnIssuer.Width = 160;
			this.columnNotAfter.Text = "到期日";
			this.columnNotAfter.Width = 100;
			this.columnState.Text = "狀態";
			this.columnState.Width = 80;
			// 
			// radioButtonIE
			// 
			this.radioButtonIE.Location = new System.Drawing.Point(12, 216);
			this.radioButtonIE.Name = "radioButtonIE";
			this.radioButtonIE.Size = new System.Drawing.Size(300, 24);
			this.radioButtonIE.TabIndex = 1;
			this.radioButtonIE.Text = "使用IE憑證 (系統憑證存放區)";
			// 
			// radioButtonFile
			// 
			this.radioButtonFile.Location = new System.Drawing.Point(12, 242);
			this.radioButtonFile.Name = "radioButtonFile";
			this.radioButtonFile.Size = new System.Drawing.Size(110, 24);
			this.radioButtonFile.TabIndex = 2;
			this.radioButtonFile.Text = "憑證檔位置";
			// 
			// textBoxFile
			// 
			this.textBoxFile.Location = new System.Drawing.Point(124, 243);
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.Size = new System.Drawing.Size(400, 22);
			this.textBoxFile.TabIndex = 3;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(530, 242);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(42, 24);
			this.buttonBrowse.TabIndex = 4;
			this.buttonBrowse.Text = "...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(124, 274);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(80, 20);
			this.labelPassword.Text = "憑證密碼 :";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(206, 272);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(150, 22);
			this.textBoxPassword.TabIndex = 5;
			// 
			// buttonImport
			// 
			this.buttonImport.Location = new System.Drawing.Point(362, 271);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(100, 25);
			this.buttonImport.TabIndex = 6;
			this.buttonImport.Text = "匯入憑證";
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Location = new System.Drawing.Point(12, 308);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new System.Drawing.Size(80, 25);
			this.buttonRefresh.TabIndex = 7;
			this.buttonRefresh.Text = "重新整理";
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(412, 308);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "確定";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(497, 308);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 25);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "取消";
			// 
			// ManageCA
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(584, 344);
			this.Controls.Add(this.labelLoginCA);
			this.Controls.Add(this.listViewCA);
			this.Controls.Add(this.radioButtonIE);
			this.Controls.Add(this.radioButtonFile);
			this.Controls.Add(this.textBoxFile);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.labelPassword);
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.buttonImport);
			this.Controls.Add(this.buttonRefresh);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageCA";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "憑證管理";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 登入主機回報的憑證狀態與到期日
		/// </summary>
		private void ShowLoginCA()
		{
			// With no current login, the label only says so and the rest of the text is skipped.
			ClientLogin cl = ClientLogin.CurrentClientLogin;
			if (cl == null)
			{
				labelLoginCA.Text = "尚未登入";
				return;
			}
			string text = "帳號 " + cl.LoginName + "  憑證狀態 : " + cl.CAStatus + " " + cl.CAStatus_Message
				+ "\n憑證到期日 : " + cl.CAexpiredate;
			DateTime expire;
			// Only dates are compared, so a certificate expiring today is not flagged. An expiry
			// string that TryParse cannot read adds no note.
			if (DateTime.TryParse(cl.CAexpiredate, out expire) && expire.Date < DateTime.Today)
				text += "  (已過期, 請更新憑證)";
			labelLoginCA.Text = text;
		}

		/// <summary>
		/// 目前使用者憑證存放區的憑證
		/// </summary>
		private void LoadCertificates()
		{
			listViewCA.Items.Clear();
			// The current user's personal (My) store, the same store that the import writes into.
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			try
			{
				store.Open(OpenFlags.ReadOnly);
				foreach (X509Certificate2 cert in store.Certificates)
				{
					string state;
					// The checks run in order and the first match wins. A certificate that is both
					// expired and missing its private key shows as 已過期. NotAfter and NotBefore are
					// local times, matching DateTime.Now.
					if (DateTime.Now > cert.NotAfter)
						state = "已過期";
					else if (DateTime.Now < cert.NotBefore)
						state = "尚未生效";
					else if (!cert.HasPrivateKey)
						state = "無私鑰";
					else
						state = "有效";
					// The column order must match the headers: subject name, issuer name (the true
					// flag selects the issuer), expiry date, state.
					ListViewItem item = new ListViewItem(new string[] {
						cert.GetNameInfo(X509NameType.SimpleName, false),
						cert.GetNameInfo(X509NameType.SimpleName, true),
						cert.NotAfter.ToString("yyyy/MM/dd"),
						state });
					if (state != "有效")
						item.ForeColor = Color.Red;
					// The thumbprint is kept on each row to identify which certificate the row
					// shows.
					item.Tag = cert.Thumbprint;
					listViewCA.Items.Add(item);
				}
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("ManageCA.LoadCertificates() Exception : " + ex.Message);
			}
			finally
			{
				// Closed in finally, so the store is released even when opening or enumerating it
				// throws.
				store.Close();
			}
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "憑證檔 (*.pfx;*.p12)|*.pfx;*.p12|所有檔案 (*.*)|*.*";
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				textBoxFile.Text = dlg.FileName;
				radioButtonFile.Checked = true;
			}
		}

		/// <summary>
		/// 將憑證檔 (含私鑰) 匯入目前使用者的憑證存放區
		/// </summary>
		private void buttonImport_Click(object sender, System.EventArgs e)
		{
			// A blank path stops the import before any store is opened.
			if (textBoxFile.Text.Trim() == "")
			{
				MessageBox.Show(this, "請選擇憑證檔", "憑證管理");
				return;
			}
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			try
			{
				// PersistKeySet keeps the private key after this object is released, and
				// UserKeySet puts it in the user's key store. Without these flags, the imported
				// certificate could end up with no usable private key.
				X509Certificate2 cert = new X509Certificate2(textBoxFile.Text.Trim(), textBoxPassword.Text,
					X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.UserKeySet);
				store.Open(OpenFlags.ReadWrite);
				store.Add(cert);
				MessageBox.Show(this, "憑證已匯入 : " + cert.GetNameInfo(X509NameType.SimpleName, false)
					+ "\n到期日 : " + cert.NotAfter.ToString("yyyy/MM/dd"), "憑證管理");
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("ManageCA import Exception : " + ex.Message);
				MessageBox.Show(this, "憑證匯入失敗 : " + ex.Message, "憑證管理");
			}
			finally
			{
				store.Close();
				// The password box is cleared whether the import succeeds or fails.
				textBoxPassword.Text = "";
			}
			// Rebuilt after the try, so a newly imported certificate appears at once.
			LoadCertificates();
		}

		private void buttonRefresh_Click(object sender, System.EventArgs e)
		{
			LoadCertificates();
		}

		/// <summary>
		/// 存入憑證位置設定 (Data\AppSets.xml)
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// AppSets is updated in memory first, so the new choice applies to this session even
			// if writing the file fails.
			AppSets.IE_CaFileLocation = radioButtonIE.Checked;
			AppSets.CaFileLocation = textBoxFile.Text.Trim();
			try
			{
				// Only the two certificate elements under Root are rewritten (as AppSets.WriteXml
				// writes them); the other settings of the file stay as they are.
				System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
				// With no resolver, loading the file fetches no external DTDs or entities that it
				// might reference.
				xml.XmlResolver = null;
				xml.Load(AppSetsFile);
				// If the file has no Root element, nothing is written and no error is shown.
				System.Xml.XmlNode root = xml.SelectSingleNode("/Root");
				if (root != null)
				{
					SetNode(xml, root, "IE_CaFileLocation", AppSets.IE_CaFileLocation.ToString());
					SetNode(xml, root, "CaFileLocation", AppSets.CaFileLocation);
					xml.Save(AppSetsFile);
				}
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("ManageCA save Exception : " + ex.Message);
			}
			// The dialog closes with OK even when the file write threw; the failure is only
			// logged.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private static void SetNode(System.Xml.XmlDocument xml, System.Xml.XmlNode root, string name, string value)
		{
			// Looks up a direct child by element name and takes the first match. A missing element
			// is created and appended at the end of Root.
			System.Xml.XmlNode node = root.SelectSingleNode(name);
			if (node == null)
			{
				node = xml.CreateElement(name);
				root.AppendChild(node);
			}
			node.InnerText = value;
		}
	}
}
