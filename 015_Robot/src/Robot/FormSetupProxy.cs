/*
 * Edits the proxy settings kept in Data\Proxy.xml through a modal dialog. The Load event runs
 * Initialize, which reads the file into the shared XmlDoc field and copies its values into the
 * controls. When reading fails, Initialize falls back to a built-in default document. The check
 * box and the two radio buttons enable or disable the server group as they change. OK forces the
 * default-proxy choice when the address or port is blank, then SaveInformation writes the control
 * values back into XmlDoc and saves it over the same file; Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
namespace Robot
{
	/// <summary>
	/// Setup proxy server
	/// </summary>
	public class FormSetupProxy : System.Windows.Forms.Form
	{
        /// <summary>
        /// Document read by Initialize and rewritten by SaveInformation; it stays null until the
        /// Load event has run, so saving depends on the form having been loaded first.
        /// </summary>
        private XmlDocument XmlDoc;
        private System.Windows.Forms.CheckBox checkBoxEnableProxy;
        private System.Windows.Forms.RadioButton radioButtonDefaultProxy;
        private System.Windows.Forms.RadioButton radioButtonDefineProxy;
        private System.Windows.Forms.GroupBox groupBoxDefineServer;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxServerIP;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxServerPort;
        private System.Windows.Forms.TextBox textBox_username;
        private System.Windows.Forms.TextBox textBox_password;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Creator

        /// </summary>
        public FormSetupProxy()
		{
			InitializeComponent();
		}
        /// <summary>
        /// Dispose object

        /// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                    components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Initial UI

        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxEnableProxy = new System.Windows.Forms.CheckBox();
            this.radioButtonDefaultProxy = new System.Windows.Forms.RadioButton();
            this.radioButtonDefineProxy = new System.Windows.Forms.RadioButton();
            this.groupBoxDefineServer = new System.Windows.Forms.GroupBox();
            this.textBoxServerPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxServerIP = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBox_username = new System.Windows.Forms.TextBox();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBoxDefineServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxEnableProxy
            // 
            this.checkBoxEnableProxy.Location = new System.Drawing.Point(16, 16);
            this.checkBoxEnableProxy.Name = "checkBoxEnableProxy";
            this.checkBoxEnableProxy.Size = new System.Drawing.Size(240, 24);
            this.checkBoxEnableProxy.TabIndex = 0;
            this.checkBoxEnableProxy.Text = "啟用代理伺服器";
            this.checkBoxEnableProxy.CheckedChanged += new System.EventHandler(this.checkBoxEnableProxy_CheckedChanged);
            // 
            // radioButtonDefaultProxy
            // 
            this.radioButtonDefaultProxy.Checked = true;
            this.radioButtonDefaultProxy.Location = new System.Drawing.Point(32, 48);
            this.radioButtonDefaultProxy.Name = "radioButtonDefaultProxy";
            this.radioButtonDefaultProxy.Size = new System.Drawing.Size(208, 24);
            this.radioButtonDefaultProxy.TabIndex = 1;
            this.radioButtonDefaultProxy.TabStop = true;
            this.radioButtonDefaultProxy.Text = "使用IE的Proxy設定值";
            this.radioButtonDefaultProxy.CheckedChanged += new System.EventHandler(this.radioButtonDefaultProxy_CheckedChanged);
            // 
            // radioButtonDefineProxy
            // 
            this.radioButtonDefineProxy.Location = new System.Drawing.Point(32, 80);
            this.radioButtonDefineProxy.Name = "radioButtonDefineProxy";
            this.radioButtonDefineProxy.Size = new System.Drawing.Size(208, 24);
            this.radioButtonDefineProxy.TabIndex = 2;
            this.radioButtonDefineProxy.Text = "使用自訂的Proxy";
            this.radioButtonDefineProxy.CheckedChanged += new System.EventHandler(this.radioButtonDefineProxy_CheckedChanged);
            // 
            // groupBoxDefineServer
            // 
            this.groupBoxDefineServer.Controls.Add(this.textBoxServerPort);
            this.groupBoxDefineServer.Controls.Add(this.label2);
            this.groupBoxDefineServer.Controls.Add(this.label1);
            this.groupBoxDefineServer.Controls.Add(this.textBoxServerIP);
            this.groupBoxDefineServer.Location = new System.Drawing.Point(32, 112);
            this.groupBoxDefineServer.Name = "groupBoxDefineServer";
            this.groupBoxDefineServer.Size = new System.Drawing.Size(240, 88);
            this.groupBoxDefineServer.TabIndex = 3;
            this.groupBoxDefineServer.TabStop = false;
            this.groupBoxDefineServer.Text = "自訂伺服器";
            // 
            // textBoxServerPort
            // 
            this.textBoxServerPort.Location = new System.Drawing.Point(80, 56);
            this.textBoxServerPort.Name = "textBoxServerPort";
            this.textBoxServerPort.Size = new System.Drawing.Size(48, 22);
            this.textBoxServerPort.TabIndex = 3;
            this.textBoxServerPort.TextChanged += new System.EventHandler(this.textBoxServerPort_TextChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "通訊埠：";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "位置：";
            // 
            // textBoxServerIP
            // 
            this.textBoxServerIP.Location = new System.Drawing.Point(80, 24);
            this.textBoxServerIP.Name = "textBoxServerIP";
            this.textBoxServerIP.Size = new System.Drawing.Size(144, 22);
            this.textBoxServerIP.TabIndex = 0;
            this.textBoxServerIP.TextChanged += new System.EventHandler(this.textBoxServerIP_TextChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(161, 302);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(48, 24);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "確定";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(217, 302);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(48, 24);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBox_username
            // 
            this.textBox_username.Location = new System.Drawing.Point(112, 219);
            this.textBox_username.Name = "textBox_username";
            this.textBox_username.Size = new System.Drawing.Size(190, 22);
            this.textBox_username.TabIndex = 6;
            // 
            // textBox_password
            // 
            this.textBox_password.Location = new System.Drawing.Point(112, 247);
            this.textBox_password.Name = "textBox_password";
            this.textBox_password.PasswordChar = '*';
            this.textBox_password.Size = new System.Drawing.Size(190, 22);
            this.textBox_password.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(40, 222);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "帳號：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(40, 250);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "密碼：";
            // 
            // FormSetupProxy
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(334, 338);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_password);
            this.Controls.Add(this.textBox_username);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxDefineServer);
            this.Controls.Add(this.radioButtonDefineProxy);
            this.Controls.Add(this.radioButtonDefaultProxy);
            this.Controls.Add(this.checkBoxEnableProxy);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetupProxy";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "設定代理伺服器";
            this.Load += new System.EventHandler(this.FormSetupProxy_Load);
            this.groupBoxDefineServer.ResumeLayout(false);
            this.groupBoxDefineServer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Initial

        /// </summary>
        private void Initialize()
        {
            XmlDoc = new XmlDocument();
            try
            {
                // The relative path resolves against the process's current directory, not
                // necessarily the executable's folder.
                XmlDoc.Load(@"Data\Proxy.xml");
                // EnableProxy and UseDefaultPrxoy must exist; a missing one throws a
                // NullReferenceException that lands in the catch below. EnableProxy is compared
                // case-insensitively, so "True" or "TRUE" both enable it.
                if (XmlDoc["Proxy"]["EnableProxy"].InnerText.ToLower() == "true")
                    checkBoxEnableProxy.Checked = true;
                else
                    checkBoxEnableProxy.Checked = false;
                // Unlike EnableProxy, this value must be exactly lowercase "true"; anything else,
                // such as "True", selects the custom-proxy radio button.
                if (XmlDoc["Proxy"]["UseDefaultPrxoy"].InnerText == "true")
                    radioButtonDefaultProxy.Checked = true;
                else
                    radioButtonDefineProxy.Checked = true;
                // The remaining four elements are optional; an absent one leaves its text box at
                // its current value.
                if (XmlDoc["Proxy"]["ServerIP"] != null)
                    textBoxServerIP.Text = XmlDoc["Proxy"]["ServerIP"].InnerText;
                if (XmlDoc["Proxy"]["ServerPort"] != null)
                    textBoxServerPort.Text = XmlDoc["Proxy"]["ServerPort"].InnerText;
                if (XmlDoc["Proxy"]["UserID"] != null)
                    textBox_username.Text = XmlDoc["Proxy"]["UserID"].InnerText;
                if (XmlDoc["Proxy"]["Password"] != null)
                    textBox_password.Text = XmlDoc["Proxy"]["Password"].InnerText;
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("FormSetupProxy初始化錯誤," + ex.Message);
                // Replaces XmlDoc with a default document so SaveInformation still finds every
                // element it writes; controls set before the failure keep the values already
                // copied into them.
                XmlDoc.LoadXml("<?xml version='1.0' encoding='utf-8'?><Proxy><EnableProxy>false</EnableProxy><UseDefaultPrxoy>true</UseDefaultPrxoy><ServerIP></ServerIP><ServerPort></ServerPort><UserID></UserID><Password></Password></Proxy>");
            }
        }
        /// <summary>
        /// Load

        /// </summary>
        private void FormSetupProxy_Load(object sender, System.EventArgs e)
        {
            Initialize();
        }
        /// <summary>
        /// Cancel event

        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// OK event

        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // A blank address or port (after trimming) falls back to the default proxy; setting
            // that radio button also disables the server group through its CheckedChanged handler.
            // The typed address and port are still saved.
            if (textBoxServerIP.Text.Trim() == "" || textBoxServerPort.Text.Trim() == "")
                radioButtonDefaultProxy.Checked = true;
            SaveInformation();
            // The result is OK even when the save failed, because SaveInformation only logs save
            // errors.
            this.DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// EnableProxy changed event

        /// </summary>
        private void checkBoxEnableProxy_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking re-enables the server group whichever radio button is selected; unchecking
            // disables all three proxy choices together.
            if (checkBoxEnableProxy.Checked)
            {
                radioButtonDefaultProxy.Enabled = true;
                radioButtonDefineProxy.Enabled = true;
                groupBoxDefineServer.Enabled = true;
            }
            else
            {
                radioButtonDefaultProxy.Enabled = false;
                radioButtonDefineProxy.Enabled = false;
                groupBoxDefineServer.Enabled = false;
            }
        }
        /// <summary>
        /// EnableDefaultProxy changed event

        /// </summary>
        private void radioButtonDefaultProxy_CheckedChanged(object sender, System.EventArgs e)
        {
            // Reacts only when this button becomes checked; the other radio button's handler does
            // the enabling, so each switch fires both handlers.
            if (radioButtonDefaultProxy.Checked)
                groupBoxDefineServer.Enabled = false;
        }
        /// <summary>
        /// EnableDefineProxy changed event

        /// </summary>
        private void radioButtonDefineProxy_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonDefineProxy.Checked)
                groupBoxDefineServer.Enabled = true;
        }
        /// <summary>
        /// Save Information

        /// </summary>
        private void SaveInformation()
        {
            // An empty document means nothing was loaded; in that case the defaults are saved in
            // place of the form values.
            if (XmlDoc.InnerXml != "")
            {
                //EnableProxy
                if (checkBoxEnableProxy.Checked)
                {
                    XmlDoc["Proxy"]["EnableProxy"].InnerText = "true";
                }
                else
                {
                    XmlDoc["Proxy"]["EnableProxy"].InnerText = "false";
                }

                //UseDefaultProxy
                if (radioButtonDefaultProxy.Checked)
                {
                    XmlDoc["Proxy"]["UseDefaultPrxoy"].InnerText = "true";
                }
                else
                {
                    XmlDoc["Proxy"]["UseDefaultPrxoy"].InnerText = "false";
                }
                // SetProxyValue adds any of these elements that the loaded file lacked.
                SetProxyValue("ServerIP", textBoxServerIP.Text);
                SetProxyValue("ServerPort", textBoxServerPort.Text);

                SetProxyValue("UserID", textBox_username.Text);
                SetProxyValue("Password", textBox_password.Text);
            }
            else
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("找不到Proxy.xml,將採用預設值");
                XmlDoc.LoadXml("<?xml version='1.0' encoding='utf-8'?><Proxy><EnableProxy>false</EnableProxy><UseDefaultPrxoy>true</UseDefaultPrxoy><ServerIP></ServerIP><ServerPort></ServerPort><UserID></UserID><Password></Password></Proxy>");
            }

            // Save failures, such as a missing Data folder, are only logged and are not shown to
            // the user.
            try { XmlDoc.Save(@"Data\Proxy.xml"); }
            catch (Exception e) { Jalnotec.Common.EventLogs.WriteErrorLog("FormSetupProxy Save:" + e.ToString()); }

        }

        /// <summary>
        /// Sets the text of the named child of the Proxy root, first appending a new element when
        /// it is absent. For example, a file without UserID gains a UserID element at the end of
        /// Proxy. A Proxy root must exist.
        /// </summary>
        private void SetProxyValue(string name, string value)
        {
            XmlElement node = XmlDoc["Proxy"][name];
            if (node == null)
                node = (XmlElement)XmlDoc["Proxy"].AppendChild(XmlDoc.CreateElement(name));
            node.InnerText = value;
        }

        private void textBoxServerPort_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void textBoxServerIP_TextChanged(object sender, EventArgs e)
        {

        }
	}
}
