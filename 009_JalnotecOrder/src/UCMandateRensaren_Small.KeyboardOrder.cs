/*
 * Keyboard order entry for three price boxes (Taiwan futures, options and world futures). Each
 * KeyPress handler maps letter and symbol keys to the order-button click handlers or to a bulk
 * cancel, and swallows every other letter so letters never reach the price text. Enter either
 * moves on to the next field or, when the matching quick-Enter checkbox is checked, starts a send
 * on a background thread and starts OrderTimer. All three handlers and CancelAll share the thdTemp
 * field. CancelAll either raises the API cancel event or collects cancellable order numbers from
 * dtReports and hands them to a TraceOrder2 thread through the POrdnoList and CanTrace fields.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Threading;
using System.Data.SqlClient;
using System.Data;
using System.Timers;
using Jalnotec.Client;

using Jalnotec.Stocks;
using DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Messages;
using static Jalnotec.Client.ClientLogin;
using C1.Win.C1FlexGrid;

#endregion

namespace Jalnotec.Order
{
    /// <summary>
    /// UserControlMandateRensaren 的摘要描述。
    /// </summary>
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 鍵盤下單
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxTaiwanFuturePrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            //買: "鍵盤的b和z、鍵盤的/、小鍵盤的/"
            //賣: "鍵盤的s和x、鍵盤的*、小鍵盤的*"
            //刪: "鍵盤的d、鍵盤的-"
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= '[') || e.KeyChar.ToString() == "/" || e.KeyChar.ToString() == "*")
            {
                // The outer test accepts a-z, A-Z plus '[' (the range 'A'..'[' ends one past 'Z'),
                // '/' and '*'. A key that matches none of the actions below is still consumed, so
                // typing 'q' does nothing and leaves the text unchanged.
                if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'z' || e.KeyChar == 'Z' || e.KeyChar.ToString() == "/")
                {
                    // The button handler is called directly with this key event's sender and args,
                    // so the key and the mouse click run the same code.
                    this.fsButton1_Click(sender, e);
                    // Focus is set back on the price box so typing can continue.
                    // Select(Text.Length, 0) puts the caret after the last character with nothing
                    // highlighted; for "17250" the caret lands at index 5. Texts shorter than 2
                    // characters keep their caret.
                    this.textBoxTaiwanFuturePrice.Focus();
                    if (this.textBoxTaiwanFuturePrice.Text.Length >= 2)
                        this.textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);
                }
                else if (e.KeyChar == 's' || e.KeyChar == 'S' || e.KeyChar == 'x' || e.KeyChar == 'X' || e.KeyChar.ToString() == "*")
                {
                    this.fsButton2_Click(sender, e);
                    this.textBoxTaiwanFuturePrice.Focus();
                    if (this.textBoxTaiwanFuturePrice.Text.Length >= 2)
                        this.textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);
                }
                else if (e.KeyChar == 'd' || e.KeyChar == 'D')
                {
                    // CancelAll gets "0" as CanTraceFlag, and every call in this file passes the
                    // same value.
                    this.CancelAll("0");
                    this.textBoxTaiwanFuturePrice.Focus();
                    if (this.textBoxTaiwanFuturePrice.Text.Length >= 2)
                        this.textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);
                }
                else if (e.KeyChar.ToString() == "-")
                {
                    if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.海期段刪) == SpecFuncRightLevel.操作允許)
                    {
                        this.CancelAll("0");
                        this.textBoxTaiwanFuturePrice.Focus();
                        if (this.textBoxTaiwanFuturePrice.Text.Length >= 2)
                            this.textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);
                    }
                }
                // Set after every branch of this block, so the pressed letter or symbol is never
                // inserted into the price text.
                e.Handled = true;
            }
            else if (e.KeyChar.ToString() == "-")
            {
                // A hyphen is outside the outer test and lands here. With the permission the
                // cancel runs and the key is consumed; without it Handled stays false, so the
                // textbox inserts the '-' as normal input.
                if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.海期段刪) == SpecFuncRightLevel.操作允許)
                {
                    this.CancelAll("0");
                    this.textBoxTaiwanFuturePrice.Focus();
                    if (this.textBoxTaiwanFuturePrice.Text.Length >= 2)
                        this.textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);
                    e.Handled = true;
                }
                else
                    e.Handled = false;
            }
            else
                e.Handled = false;

            // Enter ('\r') is outside the ranges above, so Handled is already false here; this
            // check runs on its own after the key mapping.
            if (e.KeyChar == '\r')
            {
                if (this.FCHK_Enter.Checked == false)
                {
                    // With quick-Enter off, Enter is left to textBoxTaiwanFuturePriceEnter.
                    this.textBoxTaiwanFuturePriceEnter();
                }
                else
                {
                    if (this.textBoxTaiwanFuturePrice.Text.Length >= 2)
                        this.textBoxTaiwanFuturePrice.Select(this.textBoxTaiwanFuturePrice.Text.Length, 0);

                    // With quick-Enter on, the send runs on a new thread so the UI thread returns
                    // at once. thdTemp is overwritten on each press and only references the latest
                    // worker; OrderTimer is started right after it.
                    this.thdTemp = new Thread(new ThreadStart(sendOrderTIM));
                    this.thdTemp.Start();
                    OrderTimer.Start();
                }
            }
        }
        /// <summary>
        /// 鍵盤下單 OP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxOptionPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            //買: "鍵盤的b和z、鍵盤的/、小鍵盤的/"
            //賣: "鍵盤的s和x、鍵盤的*、小鍵盤的*"
            //刪: "鍵盤的d、鍵盤的-"
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= '[') || e.KeyChar.ToString() == "/" || e.KeyChar.ToString() == "*")
            {
                // Same key mapping as the futures handler, but it calls fsButton6/fsButton7 and
                // moves the caret once the text has 1 or more characters instead of 2.
                if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'z' || e.KeyChar == 'Z' || e.KeyChar.ToString() == "/")
                {
                    this.fsButton6_Click(sender, e);
                    this.textBoxOptionPrice.Focus();
                    if (this.textBoxOptionPrice.Text.Length >= 1)
                        this.textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);
                }
                else if (e.KeyChar == 's' || e.KeyChar == 'S' || e.KeyChar == 'x' || e.KeyChar == 'X' || e.KeyChar.ToString() == "*")
                {
                    this.fsButton7_Click(sender, e);
                    this.textBoxOptionPrice.Focus();
                    if (this.textBoxOptionPrice.Text.Length >= 1)
                        this.textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);
                }
                else if (e.KeyChar == 'd' || e.KeyChar == 'D')
                {
                    this.CancelAll("0");
                    this.textBoxOptionPrice.Focus();
                    if (this.textBoxOptionPrice.Text.Length >= 1)
                        this.textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);
                }
                else if (e.KeyChar.ToString() == "-")
                {
                    if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.海期段刪) == SpecFuncRightLevel.操作允許)
                    {
                        this.CancelAll("0");
                        this.textBoxOptionPrice.Focus();
                        if (this.textBoxOptionPrice.Text.Length >= 1)
                            this.textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);
                    }
                }
                e.Handled = true;
            }
            else if (e.KeyChar.ToString() == "-")
            {
                if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.海期段刪) == SpecFuncRightLevel.操作允許)
                {
                    this.CancelAll("0");
                    this.textBoxOptionPrice.Focus();
                    if (this.textBoxOptionPrice.Text.Length >= 1)
                        this.textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);
                    e.Handled = true;
                }
                else
                    e.Handled = false;
            }
            else
                e.Handled = false;

            if (e.KeyChar == '\r')
            {
                if (OCHK_Enter.Checked == false)
                {

                    // An empty price does nothing. Non-empty text is checked with float.Parse,
                    // which reads the current culture's number format.
                    if (this.textBoxOptionPrice.Text != "")
                    {
                        try
                        {
                            float s = float.Parse(this.textBoxOptionPrice.Text);
                            // The parsed value s is only a validity check. On success, Enter moves
                            // focus on to the market-price checkbox.
                            this.checkBoxOptionMarketPrice.Focus();
                        }
                        catch (Exception exception)
                        {
                            // On a parse failure such as "12.a", the exception text is shown, the
                            // box is cleared and focus returns so the price can be retyped.
                            MessageBox.Show(exception.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            this.textBoxOptionPrice.Text = "";
                            this.textBoxOptionPrice.Focus();
                        }
                    }
                }
                else
                {
                    if (this.textBoxOptionPrice.Text.Length >= 1)
                        this.textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);

                    // Quick-Enter path for options: the same thread-plus-OrderTimer pattern as
                    // futures, running sendOrderOPT.
                    this.thdTemp = new Thread(new ThreadStart(sendOrderOPT));
                    this.thdTemp.Start();
                    OrderTimer.Start();
                }
            }
        }
        /// <summary>
        /// 開放使用者更改價格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxOptionPrice_MouseDown(object sender, MouseEventArgs e)
        {
            // Only with text present and quick-Enter on does a mouse press move the caret to the
            // end of the option price.
            if (this.textBoxOptionPrice.Text != "")
            {
                if (this.OCHK_Enter.Checked == true)
                {
                    if (this.textBoxOptionPrice.Text.Length >= 1)
                        this.textBoxOptionPrice.Select(this.textBoxOptionPrice.Text.Length, 0);
                }
            }
        }
        /// <summary>
        /// 開放使用者更改價格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxWorldFuturePrice_MouseDown(object sender, MouseEventArgs e)
        {
            // World-futures version of the option MouseDown logic; it uses GLCHK_Enter and a
            // 2-character threshold.
            if (this.textBoxWorldFuturePrice.Text != "")
            {
                if (this.GLCHK_Enter.Checked == true)
                {
                    if (this.textBoxWorldFuturePrice.Text.Length >= 2)
                        this.textBoxWorldFuturePrice.Select(this.textBoxWorldFuturePrice.Text.Length, 0);
                }
            }
        }
        /// <summary>
        /// 鍵盤下單 GL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxWorldFuturePrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            //買: "鍵盤的b和z、鍵盤的/、小鍵盤的/"
            //賣: "鍵盤的s和x、鍵盤的*、小鍵盤的*"
            //刪: "鍵盤的d、鍵盤的-"
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= '[') || e.KeyChar.ToString() == "/" || e.KeyChar.ToString() == "*")
            {
                if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'z' || e.KeyChar == 'Z' || e.KeyChar.ToString() == "/")
                {
                    // The world-futures handler maps buy and sell to fsButton11 and fsButton12.
                    this.fsButton11_Click(sender, e);
                }
                else if (e.KeyChar == 's' || e.KeyChar == 'S' || e.KeyChar == 'x' || e.KeyChar == 'X' || e.KeyChar.ToString() == "*")
                {
                    this.fsButton12_Click(sender, e);
                }
                else if (e.KeyChar == 'd' || e.KeyChar == 'D')
                {
                    this.CancelAll("0");
                }
                else if (e.KeyChar.ToString() == "-")
                {
                    if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.海期段刪) == SpecFuncRightLevel.操作允許)
                    {
                        this.CancelAll("0");
                    }
                }
                // Unlike the other two handlers, focus and caret are reset once after whichever
                // branch ran, even for an unmapped letter such as 'q'.
                this.textBoxWorldFuturePrice.Focus();
                if (this.textBoxWorldFuturePrice.Text.Length >= 2)
                    this.textBoxWorldFuturePrice.Select(this.textBoxWorldFuturePrice.Text.Length, 0);
                e.Handled = true;
            }
            else if (e.KeyChar.ToString() == "-")
            {
                // Unlike the futures and option handlers, this outer hyphen branch cancels without
                // refocusing the price box or moving the caret.
                if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.海期段刪) == SpecFuncRightLevel.操作允許)
                {
                    this.CancelAll("0");
                    e.Handled = true;
                }
                else
                    e.Handled = false;
            }
            else
                e.Handled = false;
            if (e.KeyChar == '\r')
            {
                if (this.GLCHK_Enter.Checked == false)
                {
                    if (this.textBoxWorldFuturePrice.Text != "")
                    {
                        try
                        {
                            float s = float.Parse(this.textBoxWorldFuturePrice.Text);
                            // If textBoxWorldFuturePrice2 is hidden, Enter moves to the LMT radio
                            // button; if it is visible, focus goes to that second price box first.
                            if (this.textBoxWorldFuturePrice2.Visible == false)
                            {
                                this.radioPriceLMT.Focus();
                                this.radioPriceLMT.Select();
                            }
                            else
                            {
                                this.textBoxWorldFuturePrice2.Focus();
                                this.textBoxWorldFuturePrice2.Select();
                            }
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show(exception.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            this.textBoxWorldFuturePrice.Text = "";
                            this.textBoxWorldFuturePrice.Focus();
                        }
                    }
                }
                else
                {
                    if (this.textBoxWorldFuturePrice.Text.Length >= 2)
                        this.textBoxWorldFuturePrice.Select(this.textBoxWorldFuturePrice.Text.Length, 0);

                    // Quick-Enter path for world futures, running sendOrder.
                    this.thdTemp = new Thread(new ThreadStart(sendOrder));
                    this.thdTemp.Start();
                    OrderTimer.Start();
                }
            }
        }

        /// <summary>
        /// 期貨台灣市場 & 國外期貨市場 & 選擇權台灣市場
        /// 執行全部委託單刪除
        /// </summary>
        public void CancelAll(string CanTraceFlag)
        {
            // When DelCHKValue is "1" the user must confirm, and Cancel returns before any order
            // is touched. Any other value skips the prompt.
            if (ReportGrid.DelCHKValue == "1")
            {
                if (MessageBox.Show("確定要執行全部委託單刪除！", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
            }
            // On the API channel the cancel is handed to SendCancelOrderALL_API_Event asynchronously and the report table is
            // never read; if SendCancelOrderALL_API_Event is null, nothing happens and no message is shown.
            if (MainApplication.TaiFexOrderChannel == MainApplication.enumTaiFexOrderChannel.API)
            {
                if (this.SendCancelOrderALL_API_Event != null)
                {
                    this.SendCancelOrderALL_API_Event.BeginInvoke(null, null);
                }
                return;
            }

            string ordnoList = "";
            // DataTable.Select takes only the rows whose del column equals '刪'.
            DataRow[] drs = this.dtReports.Select("del = '刪'");
            foreach (DataRow dataRow in drs)
            {
                // Each order number is appended after a comma. Rows A01 and B02 give ",A01,B02".
                ordnoList = ordnoList + "," + dataRow["ordno"].ToString();
            }
            if (ordnoList != "")
            {
                // Substring(1) drops the leading comma, so ",A01,B02" becomes "A01,B02". The
                // non-empty check above keeps Substring off an empty string, where it would throw.
                ordnoList = ordnoList.Substring(1);

                // A ThreadStart delegate takes no arguments, so the list and the flag reach
                // TraceOrder2 through these instance fields. They must be set before the thread
                // starts.
                this.POrdnoList = ordnoList;
                this.CanTrace = CanTraceFlag;

                //有些從資料庫刪除時會有鎖表抓取不到的問題(不知是何原由)
                //but用new Thread來抓取到並刪除就沒問題
                this.thdTemp = new Thread(new ThreadStart(this.TraceOrder2));
                // The worker gets the highest thread priority before Start, and OrderTimer starts
                // alongside it as in the send paths.
                this.thdTemp.Priority = ThreadPriority.Highest;
                this.thdTemp.Start();
                OrderTimer.Start();
                return;
            }
            // Reached only when no row in dtReports is marked '刪', for example when the table is
            // empty.
            MessageBox.Show("沒有可供刪除的委託單，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

    }
}
