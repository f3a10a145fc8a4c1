/*
 * Handles account switching, certificate checking and keyboard-driven order entry for the order
 * control. Picking an account copies that login's identity fields into the control's m-prefixed
 * fields. CheckCA then uses the ID number to try up to three certificate subjects and enables or
 * disables six order buttons by the outcome. The three price boxes turn letter keys into buy, sell
 * or cancel-all actions. When a box's Enter checkbox is ticked, Enter sends the order on a new
 * thread held in the shared thdTemp field and starts OrderTimer. CancelAll collects deletable rows
 * from dtReports into the POrdnoList and CanTrace fields, which TraceOrder2 reads on its own
 * thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.UI;
using Jalnotec.Common;
using FSCAPIATLLib;
using System.Text;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

namespace Jalnotec.Order
{
    /// <summary>
    ///    期貨下單
    /// </summary>
    public partial class SimpleOrder : UserControl
    {
        private void comboBoxAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Looks up the login using the combo box text as the key, so the displayed text must
            // match a key in ClientLoginList. The result also becomes the shared current login
            // that other code reads.
            ClientLogin.CurrentClientLogin = (ClientLogin)ClientLogin.ClientLoginList[comboBoxAccount.Text];

            // Caches the selected login's fields in this control. mIDNO must be set here before
            // CheckCA runs, because CheckCA builds every certificate name from it.
            mUK = ClientLogin.CurrentClientLogin.xmlUK;
            mLoginName = ClientLogin.CurrentClientLogin.LoginName;
            mUserName = ClientLogin.CurrentClientLogin.xmlUserName;
            mCompany = ClientLogin.CurrentClientLogin.xmlCOMPANY;
            mActRight = ClientLogin.CurrentClientLogin.ActRight;
            mActClass = ClientLogin.CurrentClientLogin.ActClass;
            mIDNO = ClientLogin.CurrentClientLogin.IDNO;
            mACTNO = ClientLogin.CurrentClientLogin.Actno;

            labelUserName.Text = mUserName;

            // Re-checks the certificate on every account change, so the order buttons follow the
            // ID of the newly selected account.
            CheckCA();
        }

        /// <summary>
        /// 檢查CA
        /// </summary>
        #region
        private void CheckCA()
        {
            // The certificate is checked only for the Capital company setting. For any other
            // setting the buttons and message keep their current state and the check event is not
            // raised.
            if (AppSets.Company == AppSets.Companys.Capital)
            {
                try
                {
                    // First attempt: newline-separated subject lines followed by a CN built from
                    // the ID number. For example, ID X1 gives "CN = TWX1 Obbera".
                    PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=OBBERA-CA\nOU=OBBERA\n";
                    PRF_CA_CN = "CN = TW" + mIDNO + " Obbera";
                    string m_szAccCert = PRF_CA_SUBJECT + PRF_CA_CN;

                    // FSCAPISign returns nothing used here; the outcome is read through
                    // GetErrorCode right after, and a nonzero code moves on to the next subject.
                    Psc.FSCAPISign("CHECK", m_szAccCert, (FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO), 0);
                    if (Psc.GetErrorCode() != 0)
                    {
                        // Second attempt, made only when the first left a nonzero error code. It
                        // uses the same CN form with a different subject.
                        PRF_CA_SUBJECT = "C=TW\nO=TaiOne International Ltd.\nOU=eLeader Global Class3 CA\nOU=OBBERA\n";
                        PRF_CA_CN = "CN = TW" + mIDNO + " Obbera";
                        m_szAccCert = PRF_CA_SUBJECT + PRF_CA_CN;

                        Psc.FSCAPISign("CHECK", m_szAccCert, (FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO), 0);
                    }
                    if (Psc.GetErrorCode() != 0)
                    {
                        // Third attempt uses the bare ID number as the CN, e.g. "CN = X1", with no
                        // prefix or suffix.
                        PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n";
                        PRF_CA_CN = "CN = " + mIDNO;
                        m_szAccCert = PRF_CA_SUBJECT + PRF_CA_CN;

                        Psc.FSCAPISign("CHECK", m_szAccCert, (FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO), 0);
                    }
                    // The error code here reflects the last attempt made, so any one subject that
                    // succeeds is enough to enable ordering.
                    if (Psc.GetErrorCode() != 0)
                    {
                        CertMsg.Text = "[*CA讀取失敗]";
                        // The localized string replaces the text set just above, so it is what the
                        // user sees.
                        CertMsg.Text = LocalString.GetString("CAFail");
                        CertMsg.ForeColor = Color.Red;
                        ((Control)fsButton13).Enabled = false;
                        ((Control)fsButton14).Enabled = false;
                        ((Control)fsButton8).Enabled = false;
                        ((Control)fsButton9).Enabled = false;
                        ((Control)fsButton3).Enabled = false;
                        ((Control)fsButton5).Enabled = false;
                    }
                    else
                    {
                        CertMsg.Text = "[*CA讀取成功]";
                        CertMsg.Text = LocalString.GetString("CASuccess");
                        CertMsg.ForeColor = Color.MidnightBlue;
                        ((Control)fsButton13).Enabled = true;
                        ((Control)fsButton14).Enabled = true;
                        ((Control)fsButton8).Enabled = true;
                        ((Control)fsButton9).Enabled = true;
                        ((Control)fsButton3).Enabled = true;
                        ((Control)fsButton5).Enabled = true;
                    }
                    // Raised after either outcome but not when an exception was caught. The event
                    // carries no result, so listeners must read the control state to learn which
                    // outcome occurred.
                    if (ProcessOrder_CA_Check_Event != null)
                    {
                        ProcessOrder_CA_Check_Event();
                    }
                }
                catch (System.Exception ex)
                {
                    // An exception from the certificate API ends the check without changing the
                    // buttons or raising the event.
                    MessageBox.Show(ex.ToString());
                }
            }
        }
        #endregion

        /// <summary>
        /// 國內期貨填價格後直接按Enter鍵送出預約
        /// </summary>
        private void textBoxTaiwanFuturePrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The range 'A' to '[' covers the uppercase letters plus '['. Every key in this group,
            // together with lowercase letters, '/' and '*', is swallowed below, so letters never
            // reach the price text and only the mapped ones trigger an action.
            if (((e.KeyChar >= 'a') && (e.KeyChar <= 'z')) || ((e.KeyChar >= 'A') && (e.KeyChar <= '[')) || (e.KeyChar.ToString() == "/") || (e.KeyChar.ToString() == "*"))
            {
                // '/' acts as a buy key alongside b and z, and '*' as a sell key alongside s and
                // x.
                if ((e.KeyChar == 'b') || (e.KeyChar == 'B') || (e.KeyChar == 'z') || (e.KeyChar == 'Z') || (e.KeyChar.ToString() == "/"))	//買入
                { 
                    this.fsButton1_Click(sender, e);    // click bid
                    // Focus returns to the price box after the click so the next keystroke still
                    // lands here. The caret is moved to the end only when the text has at least
                    // two characters.
                    textBoxTaiwanFuturePrice.Focus();
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);   // 移動到最後一位
                }
                else if ((e.KeyChar == 's') || (e.KeyChar == 'S') || (e.KeyChar == 'x') || (e.KeyChar == 'X') || (e.KeyChar.ToString() == "*"))	//賣出
                {
                    this.fsButton2_Click(sender, e);     // click ask
                    textBoxTaiwanFuturePrice.Focus();
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);   // 移動到最後一位
                }
                else if ((e.KeyChar == 'd') || (e.KeyChar == 'D'))	//委託刪單
                {
                    CancelAll("0");
                    textBoxTaiwanFuturePrice.Focus();
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);   // 移動到最後一位
                }
                else if ((e.KeyChar.ToString() == "-") && (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FFuncCancelOrder) == ClientLogin.SpecFuncRightLevel.OptCancel_AccUnderCtrl))	//測試帳號的功能權限，用於測試刪單功能
                {
                    CancelAll("0");
                    textBoxTaiwanFuturePrice.Focus();
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);   // 移動到最後一位
                }
                // Set for every key in this group, whether or not it is mapped to an action.
                e.Handled = true;
            }
            else
            {
                // '-' lies outside the group above, so it is handled here. With the cancel-test
                // right it cancels all orders and is swallowed; otherwise it passes through and
                // types a minus sign.
                if (e.KeyChar.ToString() == "-")
                {
                    if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FFuncCancelOrder) == ClientLogin.SpecFuncRightLevel.OptCancel_AccUnderCtrl)	//測試帳號的功能權限，用於測試刪單功能
                    {
                        CancelAll("0");
                        textBoxTaiwanFuturePrice.Focus();
                        if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                            textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);   // 移動到最後一位
                        e.Handled = true;
                    }
                    else
                        e.Handled = false;
                }
                else
                    e.Handled = false;
            }

            // Enter is outside the swallowed group, so it stays unhandled for the text box and
            // still reaches this check.
            if (e.KeyChar == '\r')
            {
                // With the Enter checkbox clear, Enter is handed to textBoxTaiwanFuturePriceEnter;
                // with it ticked, Enter sends the order at once.
                if (!FCHK_Enter.Checked)
                {
                    textBoxTaiwanFuturePriceEnter();
                }
                else
                {
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);   // 移動到最後一位

                    // The order is started on a background thread, which invokes sendOrderTIM onto
                    // the UI thread. OrderTimer is started alongside it on the UI thread.
                    thdTemp = new Thread(this.sendOrderTIM);
                    thdTemp.Start();		//讓執行緒開始工作(執行訊息的副程式)

                    // The timer starts right after the thread is launched, without waiting for the
                    // order to finish.
                    this.OrderTimer.Start();
                }
            }
        }

        /// <summary>
        /// 海外選擇權填價格後直接按Enter鍵送出預約
        /// </summary>
        private void textBoxOptionPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar >= 'a') && (e.KeyChar <= 'z')) || ((e.KeyChar >= 'A') && (e.KeyChar <= '[')) || (e.KeyChar.ToString() == "/") || (e.KeyChar.ToString() == "*"))
            {
                if ((e.KeyChar == 'b') || (e.KeyChar == 'B') || (e.KeyChar == 'z') || (e.KeyChar == 'Z') || (e.KeyChar.ToString() == "/"))	//買入
                {
                    this.fsButton6_Click(sender, e);    // click bid
                    textBoxOptionPrice.Focus();
                    // Unlike the futures boxes, the option box moves the caret as soon as it holds
                    // a single character.
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);   // 移動到最後一位
                }
                else if ((e.KeyChar == 's') || (e.KeyChar == 'S') || (e.KeyChar == 'x') || (e.KeyChar == 'X') || (e.KeyChar.ToString() == "*"))	//賣出
                {
                    this.fsButton7_Click(sender, e);     // click ask
                    textBoxOptionPrice.Focus();
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);   // 移動到最後一位
                }
                else if ((e.KeyChar == 'd') || (e.KeyChar == 'D'))	//委託刪單
                {
                    CancelAll("0");
                    textBoxOptionPrice.Focus();
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);   // 移動到最後一位
                }
                else if ((e.KeyChar.ToString() == "-") && (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FFuncCancelOrder) == ClientLogin.SpecFuncRightLevel.OptCancel_AccUnderCtrl))	//測試帳號的功能權限，用於測試刪單功能
                {
                    CancelAll("0");
                    textBoxOptionPrice.Focus();
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);   // 移動到最後一位
                }
                e.Handled = true;
            }
            else
            {
                if (e.KeyChar.ToString() == "-")
                {
                    if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FFuncCancelOrder) == ClientLogin.SpecFuncRightLevel.OptCancel_AccUnderCtrl)	//測試帳號的功能權限，用於測試刪單功能
                    {
                        CancelAll("0");
                        textBoxOptionPrice.Focus();
                        if (textBoxOptionPrice.Text.Length >= 1)
                            textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);   // 移動到最後一位
                        e.Handled = true;
                    }
                    else
                        e.Handled = false;
                }
                else
                    e.Handled = false;
            }

            if (e.KeyChar == '\r')
            {
                if (!OCHK_Enter.Checked)
                {
                    // An empty box ignores Enter. Otherwise the text is only validated: "12.5"
                    // passes and focus moves to the market-price checkbox, while "12a" shows the
                    // parse error, clears the box and refocuses it.
                    if (textBoxOptionPrice.Text != "")
                    {
                        try
                        {
                            // The parsed value is discarded; only whether parsing throws matters.
                            // float.Parse follows the current culture's number format.
                            float f = float.Parse(textBoxOptionPrice.Text);
                            checkBoxOptionMarketPrice.Focus();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            textBoxOptionPrice.Text = "";
                            textBoxOptionPrice.Focus();
                        }
                    }
                }
                else
                {
                    // Here the caret goes before the last character rather than at the end, e.g.
                    // "125" puts it at index 2.
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length - 1, 0);

                    // sendOrderOPT runs on a new thread stored in the shared thdTemp field,
                    // replacing any earlier reference held there.
                    thdTemp = new Thread(this.sendOrderOPT);
                    thdTemp.Start();		//讓執行緒開始工作(執行訊息的副程式)

                    this.OrderTimer.Start();
                }
            }
        }

        /// <summary>
        /// When Enter-to-send is on, clicking the option box puts the caret at the end so typed
        /// digits append to the price.
        /// </summary>
        private void textBoxOptionPrice_MouseDown(object sender, MouseEventArgs e)
        {
            if (textBoxOptionPrice.Text != "" && OCHK_Enter.Checked && textBoxOptionPrice.Text.Length >= 1)
                textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);   // 移動到最後一位	
        }

        /// <summary>
        /// Same caret rule as the option box, but it needs at least two characters.
        /// </summary>
        private void textBoxTaiwanFuturePrice_MouseDown(object sender, MouseEventArgs e)
        {
            if (textBoxTaiwanFuturePrice.Text != "" && FCHK_Enter.Checked && textBoxTaiwanFuturePrice.Text.Length >= 2)
                textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);   // 移動到最後一位
        }

        private void textBoxWorldFuturePrice_MouseDown(object sender, MouseEventArgs e)
        {
            if (textBoxWorldFuturePrice.Text != "" && GLCHK_Enter.Checked && textBoxWorldFuturePrice.Text.Length >= 2)
                textBoxWorldFuturePrice.Select(this.textBoxWorldFuturePrice.Text.Length, 0);   // 移動到最後一位
        }

        /// <summary>
        /// 國外期貨
        /// </summary>
        private void textBoxWorldFuturePrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar >= 'a') && (e.KeyChar <= 'z')) || ((e.KeyChar >= 'A') && (e.KeyChar <= '[')) || (e.KeyChar.ToString() == "/") || (e.KeyChar.ToString() == "*"))
            {
                if ((e.KeyChar == 'b') || (e.KeyChar == 'B') || (e.KeyChar == 'z') || (e.KeyChar == 'Z') || (e.KeyChar.ToString() == "/"))	//買入
                    this.fsButton11_Click(sender, e);    // click bid
                else if ((e.KeyChar == 's') || (e.KeyChar == 'S') || (e.KeyChar == 'x') || (e.KeyChar == 'X') || (e.KeyChar.ToString() == "*"))	//賣出
                    this.fsButton12_Click(sender, e);     // click ask
                else if ((e.KeyChar == 'd') || (e.KeyChar == 'D'))	//委託刪單
                    CancelAll("0");
                else if ((e.KeyChar.ToString() == "-") && (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FFuncCancelOrder) == ClientLogin.SpecFuncRightLevel.OptCancel_AccUnderCtrl))	//測試帳號的功能權限，用於測試刪單功能
                    CancelAll("0");
                // Unlike the other boxes, focus and caret are reset after any key in the group,
                // mapped or not.
                textBoxWorldFuturePrice.Focus();
                if (textBoxWorldFuturePrice.Text.Length >= 2)
                    textBoxWorldFuturePrice.Select(this.textBoxWorldFuturePrice.Text.Length, 0);   // 移動到最後一位
                e.Handled = true;
            }
            else
            {
                if (e.KeyChar.ToString() == "-")
                {
                    if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.FFuncCancelOrder) == ClientLogin.SpecFuncRightLevel.OptCancel_AccUnderCtrl)	//測試帳號的功能權限，用於測試刪單功能
                    {
                        // This '-' path cancels without refocusing the box or moving the caret.
                        CancelAll("0");
                        e.Handled = true;
                    }
                    else
                        e.Handled = false;
                }
                else
                    e.Handled = false;
            }

            if (e.KeyChar == '\r')
            {
                if (!GLCHK_Enter.Checked)
                {
                    if (textBoxWorldFuturePrice.Text != "")
                    {
                        try
                        {
                            // Validation only. On success, focus goes to the second price box when
                            // it is shown, otherwise to the limit-price radio button.
                            float f = float.Parse(textBoxWorldFuturePrice.Text);
                            if (!textBoxWorldFuturePrice2.Visible)
                            {
                                radioPriceLMT.Focus();
                                radioPriceLMT.Select();
                            }
                            else
                            {
                                textBoxWorldFuturePrice2.Focus();
                                textBoxWorldFuturePrice2.Select();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            textBoxWorldFuturePrice.Text = "";
                            textBoxWorldFuturePrice.Focus();
                        }
                    }
                }
                else
                {
                    if (textBoxWorldFuturePrice.Text.Length >= 2)
                        textBoxWorldFuturePrice.Select(this.textBoxWorldFuturePrice.Text.Length, 0);   // 移動到最後一位

                    // The world futures box sends through sendOrder, while the futures and option
                    // boxes use sendOrderTIM and sendOrderOPT.
                    thdTemp = new Thread(this.sendOrder);
                    thdTemp.Start();		//讓執行緒開始工作(執行訊息的副程式)

                    this.OrderTimer.Start();
                }
            }
        }

        /// <summary>
        /// 下單委託全部取消 用於 交易者與交控
        /// </summary>
        public void CancelAll(string CanTraceFlag)		//此指令有詢問交易者是否真的執行刪單
        {
            // Asks for confirmation only when ReportGrid.DelCHKValue is "1", and choosing Cancel
            // returns before any list is built. Any other value deletes without asking.
            if ((ReportGrid.DelCHKValue == "1") && (MessageBox.Show("確定要執行全部委託單刪除！", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel))
                return;

            //---形成要刪除之清單
            string LOrdno = "";
            DataRow[] dr;
            // Rows whose del column equals '刪' are the ones collected for cancellation.
            dr = dtReports.Select("del = '刪'");
            foreach (DataRow a in dr)
            {
                // Each order number is prefixed with a comma, e.g. A1 and B2 give ",A1,B2".
                LOrdno = LOrdno + "," + a["ordno"].ToString();
            }

            if (LOrdno != "")
            {
                // Dropping the first character removes the leading comma, giving "A1,B2".
                LOrdno = LOrdno.Substring(1);
                // POrdnoList and CanTrace are fields rather than thread arguments, so TraceOrder2
                // reads them from the new thread. They must be assigned before the thread starts.
                POrdnoList = LOrdno;
                CanTrace = CanTraceFlag;
                thdTemp = new Thread(this.TraceOrder2);
                // Every caller in this file passes "0" as the trace flag, which TraceOrder2
                // receives through CanTrace.
                thdTemp.Start();		//讓執行緒開始工作(執行訊息的副程式)
                // As with sending, the timer starts right after the cancel thread is launched.
                this.OrderTimer.Start();
            }
            else
                MessageBox.Show("沒有可供刪除的委託單，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
