/*
 * Shows a dialog that makes the user set a new password at first login. The constructor lays out
 * two masked boxes, a status label and an OK button, which also answers the Enter key. On OK the
 * two entries must match and not be empty. The dialog then sends user id, current password and new
 * password as a query to the LoginServerURI app setting and reads the XML reply. RESULT "0" raises
 * FirstLoginSuccessEvent with the user id and the new password and closes the dialog; anything
 * else shows the reply's MESSAGE or a default text and leaves it open.
 */
using System;
using System.Drawing;
using System.Configuration;
using System.Windows.Forms;
using System.Xml;
using Jalnotec.Client;
using Jalnotec.Common;

namespace Rensaren.Login
{
    /// <summary>
    /// 首次登入(RESULT=-8)：必須重設密碼。新密碼送至登入伺服器 (NEWPSW)，成功後通知登入畫面
    /// </summary>
    public class FirstLoginForm : Form
    {
        /// <summary>
        /// The listener receives the user id with the new password, not the one given to the
        /// constructor.
        /// </summary>
        public delegate void FirstLoginSuccessHandler(string userid, string userpassword);
        public event FirstLoginSuccessHandler FirstLoginSuccessEvent;

        private string userid;
        /// <summary>
        /// The current password, sent as USERPSW alongside the new one.
        /// </summary>
        private string password;
        private string company;
        private TextBox txtNewPwd = new TextBox();
        private TextBox txtConfirmPwd = new TextBox();
        private Label labelStatus = new Label();
        private Button btnOK = new Button();

        public FirstLoginForm(string userid, string password, string company)
        {
            this.userid = userid;
            this.password = password;
            this.company = company;

            this.Text = "首次登入 - 請重設密碼";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(300, 150);
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            Label labelNew = new Label();
            labelNew.Text = "新密碼";
            labelNew.Location = new Point(15, 18);
            labelNew.Size = new Size(80, 20);
            Label labelConfirm = new Label();
            labelConfirm.Text = "確認新密碼";
            labelConfirm.Location = new Point(15, 48);
            labelConfirm.Size = new Size(80, 20);
            txtNewPwd.Name = "txtNewPwd";
            txtNewPwd.PasswordChar = '*';
            txtNewPwd.Location = new Point(100, 15);
            txtNewPwd.Size = new Size(180, 20);
            txtConfirmPwd.Name = "txtConfirmPwd";
            txtConfirmPwd.PasswordChar = '*';
            txtConfirmPwd.Location = new Point(100, 45);
            txtConfirmPwd.Size = new Size(180, 20);
            labelStatus.Location = new Point(15, 78);
            labelStatus.Size = new Size(270, 20);
            btnOK.Name = "btnOK";
            btnOK.Text = "確定";
            btnOK.Location = new Point(200, 110);
            btnOK.Click += new EventHandler(btnOK_Click);
            // Pressing Enter in either password box runs btnOK_Click.
            this.AcceptButton = btnOK;
            this.Controls.AddRange(new Control[] { labelNew, labelConfirm, txtNewPwd, txtConfirmPwd, labelStatus, btnOK });
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Nothing is sent when the new password is empty or differs from the confirmation; the
            // user stays in the dialog.
            if (txtNewPwd.Text == "" || txtNewPwd.Text != txtConfirmPwd.Text)
            {
                labelStatus.Text = "兩次輸入的新密碼不同";
                return;
            }
            try
            {
                // Both passwords are URL-encoded; the app parameter is fixed.
                string url = ConfigurationSettings.AppSettings["LoginServerURI"]
                    + "?UserType=F&USERID=" + userid
                    + "&USERPSW=" + System.Web.HttpUtility.UrlEncode(password)
                    + "&NEWPSW=" + System.Web.HttpUtility.UrlEncode(txtNewPwd.Text)
                    + "&company=" + company + "&app=MyOption";
                XmlDocument xmldoc = new LoadXML().load(url);
                // The loader's result may be null, so both node lookups check it before use.
                XmlNode result = xmldoc == null ? null : xmldoc.SelectSingleNode("//RESULT");
                // Success needs a RESULT node whose text is exactly "0"; a missing node counts as
                // failure.
                if (result == null || result.InnerText != "0")
                {
                    XmlNode message = xmldoc == null ? null : xmldoc.SelectSingleNode("//MESSAGE");
                    labelStatus.Text = message == null ? "密碼變更失敗" : message.InnerText;
                    return;
                }
                EventLogs.WriteLine("首次登入密碼變更成功 " + userid);
                // The event is raised before Close, while the text box still holds the new
                // password.
                if (FirstLoginSuccessEvent != null)
                    FirstLoginSuccessEvent(userid, txtNewPwd.Text);
                this.Close();
            }
            catch (Exception ex)
            {
                // Any exception during the request or parsing gives the default failure text and
                // an error-log entry; the dialog stays open for another try.
                labelStatus.Text = "密碼變更失敗";
                EventLogs.WriteErrorLog("FirstLoginForm " + ex.Message);
            }
        }
    }
}
