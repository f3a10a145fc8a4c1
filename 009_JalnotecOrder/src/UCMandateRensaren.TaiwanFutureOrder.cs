/*
 * Sends a Taiwan futures order from this user control. The click handler disables both send
 * buttons and starts a worker thread and OrderTimer, and the worker passes sendOrderTIM back onto
 * the UI thread. That method checks the user level and the form fields. It can show a confirmation
 * dialog and run a risk-management check, and then it sends the order one of two ways. Either it
 * raises SendOrder_API_Event with a pipe-delimited text record, or it sends a TaiwanFutureOrder
 * message to a URL built from msendURL; the text and enabled state of the two buttons tie the
 * click and the send together.
 */
using System;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Timers;
using System.Timers;
using System.Windows.Forms;
using fsButton;
using C1.Win.C1FlexGrid;

using DALREBEX.GALDELOR.GlobalVInfo;

namespace Jalnotec.Order
{
    public partial class UCMandateRensaren : System.Windows.Forms.UserControl
    {
        #region 事件
        /// <summary>
        /// Started on the worker thread by btnOrder_Click and marshalled onto the UI thread. Each exit, early or final, sets
        /// both buttons back to "直接送出" and enables them, so any new return added here must do the
        /// same.
        /// </summary>
        private void sendOrderTIM()
        {
            // The method starts on a new thread, so it re-invokes itself synchronously on the UI
            // thread and the worker call returns. All control reads and MessageBox calls below
            // then run on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.sendOrderTIM));
                return;
            }
            // The result of UserLvlCheck gates everything that follows. On false this method shows
            // no message and only restores the buttons.
            bool b1 = UserLvlCheck();
            if (b1 == false)
            {
                this.btnOrder.Text = "直接送出";
                this.btnOrder.Enabled = true;
                this.fsButton3.Text = "直接送出";
                this.fsButton3.Enabled = true;
				return;
            } 

            // These checks compare text only. An empty quantity or exactly "0" fails, and any
            // other quantity text passes on. The product and month must also be filled.
            if (((this.textBoxTaiwanFutureQuantity.Text == "") 
                || (this.textBoxTaiwanFutureQuantity.Text =="0"))
                || (this.comboBoxTaiwanFutureName.Text == "")
                || (this.comboBoxTaiwanFutureMonth.Text == ""))
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textBoxTaiwanFutureQuantity.Focus();
                this.btnOrder.Text = "直接送出";
                this.btnOrder.Enabled = true;
                this.fsButton3.Text = "直接送出";
                this.fsButton3.Enabled = true;
				return;
            }
            // A price is required only for a limit order. With market price checked, the price box
            // may stay empty.
            if (!this.checkBoxTaiwanFutureMarketPrice.Checked && this.textBoxTaiwanFuturePrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textBoxTaiwanFuturePrice.Focus();
                this.btnOrder.Text = "直接送出";
                this.btnOrder.Enabled = true;
                this.fsButton3.Text = "直接送出";
                this.fsButton3.Enabled = true;
				return;
            }
            // checkBox2 makes the ticket a spread between the near month in
            // comboBoxTaiwanFutureMonth and the far month in comboBoxTaiwanFutureMonth2.
            if (this.checkBox2.Checked)
            {
                // When the far month is filled, both month texts go through Convert.ToInt32, and
                // the near month must be strictly smaller. For example, near 5 and far 7 pass,
                // while 7 and 7 fail. Month text that does not parse makes Convert.ToInt32 throw.
                if (this.comboBoxTaiwanFutureMonth2.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確(遠月份為空值)，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.comboBoxTaiwanFutureMonth2.Focus();
                    this.btnOrder.Text = "直接送出";
                    this.btnOrder.Enabled = true;
                    this.fsButton3.Text = "直接送出";
                    this.fsButton3.Enabled = true;
			     	return;
                }
                else
                    if (Convert.ToInt32(this.comboBoxTaiwanFutureMonth.Text) >=
                        Convert.ToInt32(this.comboBoxTaiwanFutureMonth2.Text))
                    {
                        MessageBox.Show("所填入下單資訊不正確(近遠月設定錯誤)，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.comboBoxTaiwanFutureMonth.Focus();
                        this.btnOrder.Text = "直接送出";
                        this.btnOrder.Enabled = true;
                        this.fsButton3.Text = "直接送出";
                        this.fsButton3.Enabled = true;
                        return;
                    }
            }


            #region 確認訊息
            // FCHK turns on the confirmation step. When it is unchecked, the order goes straight
            // to the risk check and sending.
            if (FCHK.Checked)
            {
                string t1 = "";
                if (this.radioButtonBuy.Checked)
                {
                    t1 = " (買Buy) ";
                }
                else
                {
                    t1 = " (賣Sell) ";
                }

                // The prompt is built in parts. First comes a question chosen by market price and
                // spread, then the product and month or months with the quantity in 口. Last come
                // the order type, the day-trade marker and, for limit orders, the price or price
                // difference.
                string tmsg = "";
                if (this.checkBoxTaiwanFutureMarketPrice.Checked)
                {
                    if (!this.checkBox2.Checked)
                    {
                        tmsg = "是否送出委託單" + t1 + "？\n請注意！此筆為市價單！";
                    }
                    else
                    {
                        tmsg = "是否送出價差單？\n請注意！此筆為市價單！";
                    }                    
                }
                else
                {
                    if (!this.checkBox2.Checked)
                    {
                        tmsg = "是否送出委託單" + t1 + "？";
                    }
                    else
                    {
                        tmsg = "是否送出價差單？";
                    }
                }
                if (!this.checkBox2.Checked)
                {
                    tmsg = tmsg + "\n\n" + this.labComShow.Text + " " + this.comboBoxTaiwanFutureMonth.Text;
                    tmsg = tmsg + "  " + this.textBoxTaiwanFutureQuantity.Text + " 口";
                }
                else
                {
                    tmsg = tmsg + "\n\n" + this.labComShow.Text;
                    tmsg = tmsg + "\n\n" + this.comboBoxTaiwanFutureMonth.Text + " / " + this.comboBoxTaiwanFutureMonth2.Text;
                    tmsg = tmsg + " " + this.textBoxTaiwanFutureQuantity.Text + " 口";
                }

                if (!this.checkBoxTaiwanFutureMarketPrice.Checked)
                {
                    tmsg = tmsg + "\n\n委託別:限價單LMT";
                    if (this.TIMDtY.Checked)
                    {
                        tmsg = tmsg + "(當沖)";
                    }

                    if (!this.checkBox2.Checked)
                    {
                        tmsg = tmsg + "\n\n委託價:" + this.textBoxTaiwanFuturePrice.Text;
                    }
                    else
                    {
                        tmsg = tmsg + "\n\n委託價差:" + this.textBoxTaiwanFuturePrice.Text;
                    }
                }
                else
                {
                    if (this.checkBoxTaiwanFutureMarketPrice.Checked == true)
                    {
                        tmsg = tmsg + "\n\n委託別:市價單MKT";
                        if (this.TIMDtY.Checked)
                        {
                            tmsg = tmsg + "(當沖)";
                        }
                    }
                }

                // MsgForm receives the finished text, and buysell is passed separately to
                // FormShow. Only a true return lets the order continue.
                MsgForm frmMsg = new MsgForm(tmsg);
                string buysell = "";
                if (this.radioButtonBuy.Checked)
                {
                    buysell = "B";
                }
                else
                {
                    buysell = "S";
                }

                bool needsend = frmMsg.FormShow(buysell);
                if (needsend == false)
                {
                    this.btnOrder.Text = "直接送出";
                    this.btnOrder.Enabled = true;
                    this.fsButton3.Text = "直接送出";
                    this.fsButton3.Enabled = true;
                    return;
                }
            }
            #endregion

            #region 送單風控判斷國內期貨
			// The risk check runs only when RMCheck.needRMCheck is set. Only the near month is
			// passed as stkym.
			if (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck)
			{
				// mACTNO is split into its first 7 characters and, when it is longer, the next 3.
				// For example, "1234567890" gives "1234567" and "890". Substring(0, 7) needs at
				// least 7 characters, and once the length passes 7, Substring(7, 3) needs at least
				// 10.
				string actbranch = this.mACTNO.Substring(0, 7);
				string actsub = "";
				if (this.mACTNO.Length > 7)
				{
					actsub = this.mACTNO.Substring(7, 3);
				}

				string stkno = this.comboBoxTaiwanFutureName.Text;
				string stkym = this.comboBoxTaiwanFutureMonth.Text;
				string qty = this.textBoxTaiwanFutureQuantity.Text;
				string prc = this.textBoxTaiwanFuturePrice.Text;
				string ps = "B";
				if (this.radioButtonBuy.Checked)
				{
					ps = "B";
				}
				else
				{
					ps = "S";
				}
				
				// ordtype "0" and autoapp "N" are fixed values here and do not follow the
				// market-price box. msg is filled by reference with the text that is shown and
				// logged on failure.
				string ordtype = "0";
				string autoapp = "N";
				string msg = "";
				bool r = DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(actbranch,
										actsub,
										stkno,
										stkym,
										qty,
										prc,
										ps,
										ordtype,
										autoapp,
										ref msg);
				if (r == false)
				{
					MessageBox.Show("送單風控 : 失敗 " + msg);
					WriteLogFile("送單風控 : 失敗 " + msg);
					this.btnOrder.Text = "直接送出";
					this.btnOrder.Enabled = true;
					this.fsButton3.Text = "直接送出";
					this.fsButton3.Enabled = true;
					return;
				}
			}			
			#endregion 送單風控判斷國內期貨
			
			#region 新版下單!!!
			// The text-record path needs three things: the channel is mFutures, the ticket is not
			// a spread, and OrderCHK returns a non-empty value for the product code. Otherwise
			// control falls through to the message path below.
			if( (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.mFutures)
			         && (checkBox2.Checked == false)
			         && (OrderCHK.GetOrderValuesByKey(comboBoxTaiwanFutureName.Text) != ""))
			{

				string ordertext = "";
				string UserIP = Jalnotec.Client.ClientLogin.CurrentClientLogin.OMS_Login;
				
				// Fields are joined with '|' in this order: "2", the OMS login, account, company,
				// product, month, MKT with 0 or LMT with the price, quantity, B or S, "mFutures",
				// a time-in-force, a day-trade flag, and "   N" before the "|$" end. For example,
				// a limit buy of 1 at 17500 with DAY contains "|LMT|17500|1|B|mFutures|tifROD|".
				ordertext = ordertext + "2|" + UserIP + "|";
				ordertext = ordertext + this.mACTNO +"|";
				ordertext = ordertext + this.mCompany + "|";
				ordertext = ordertext + this.comboBoxTaiwanFutureName.Text + "|"; 
				ordertext = ordertext + this.comboBoxTaiwanFutureMonth.Text + "|";
				
				if (this.checkBoxTaiwanFutureMarketPrice.Checked)
				{
					ordertext = ordertext + "MKT" + "|";
					ordertext = ordertext + "0" + "|";
				}
				else
				{
					ordertext = ordertext + "LMT" + "|";
					ordertext = ordertext + this.textBoxTaiwanFuturePrice.Text + "|";
				}
				
				ordertext = ordertext + this.textBoxTaiwanFutureQuantity.Text + "|";
				
				if (this.radioButtonBuy.Checked)
				{
					ordertext = ordertext + "B" +"|";
				}
				else
				{
					ordertext = ordertext + "S" +"|";
				}
				
				ordertext = ordertext + "mFutures" + "|";
				
				// DAY, IOC and FOK map to tifROD, tifIOC and tifFOK. Any other mode text adds no
				// field, so the record then has one field fewer.
				switch (TIMOrderMode.Text)
				{
					case "DAY":
						ordertext = ordertext + "tifROD" + "|";
						break;
					case "IOC":
						ordertext = ordertext + "tifIOC" + "|";
						break;
					case "FOK":
						ordertext = ordertext + "tifFOK" + "|";
						break;					
				}
				
				// TIMDtY adds "peRolled" and TIMDtN adds "N". With neither checked, this field is
				// also left out.
				if (this.TIMDtY.Checked)
				{
					ordertext = ordertext + "peRolled"+"|";
				}
				else if(this.TIMDtN.Checked)
				{
					ordertext = ordertext + "N"+"|";
				}
				
				ordertext = ordertext + "   N" + "|$";
				
				// The record is sent only when SendOrder_API_Event is set, and asynchronously, so the buttons come
				// back before any result and failures are not reported here.
				if (SendOrder_API_Event != null)
			    {
			        SendOrder_API_Event.BeginInvoke(ordertext,null,null);
			    }
				
	            this.btnOrder.Text = "直接送出";
	            this.btnOrder.Enabled = true;
	            this.fsButton3.Text = "直接送出";
	            this.fsButton3.Enabled = true;
				return;
			}
			#endregion


            // This path builds a TaiwanFutureOrder message and sends it synchronously with
            // SendMessage, so its result is checked before the buttons are restored.
            Jalnotec.Messages.TaiwanFutureOrder tmpMsg = new Jalnotec.Messages.TaiwanFutureOrder();
            tmpMsg.PRF_CA_CN = this.PRF_CA_CN;
            tmpMsg.PRF_CA_SUBJECT = this.PRF_CA_SUBJECT;
            // Millisecond is 0 to 999 and is padded to three digits, so 7 becomes "007". Each of
            // the three stamps reads the clock again while reusing this one millisecond string.
            string msmsec = "";
            msmsec = System.DateTime.Now.Millisecond.ToString();
            msmsec = msmsec.PadLeft(3, '0');

            string Tim1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + msmsec;
            string Tim2 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + msmsec;
            string Tim3 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + msmsec;

            // The URL carries the client IP as vip, mUK as UK and the three stamps as T01 to T03.
            // The values are concatenated as they are, including the spaces and slashes of the
            // timestamps.
            tmpMsg.sendURL = this.msendURL + "/GLProject/processTIMOrderAll.aspx?&vip=" + Jalnotec.Client.ClientLogin.CurrentClientLogin.UserIP + "&UK=" + this.mUK + "&ap=N&app=MyOption&T01=" + Tim1 + "&T02=" + Tim2 + "&T03=" + Tim3;
            tmpMsg.actno = this.mACTNO;
            tmpMsg.actname = this.mUserName;
            tmpMsg.command = "0";
            // With market price checked, ordtype is "1" and the price is "0". Otherwise ordtype is
            // "2" and the price is the typed text.
            if (this.checkBoxTaiwanFutureMarketPrice.Checked)
            {
                tmpMsg.ordtype = "1";//市價
                tmpMsg.utprice = "0";
            }
            else
            {
                tmpMsg.ordtype = "2";//限價
                tmpMsg.utprice = this.textBoxTaiwanFuturePrice.Text;
            }
            tmpMsg.comno = this.comboBoxTaiwanFutureName.Text;
            tmpMsg.stkprice = "";
            tmpMsg.offset = "";//空值
            tmpMsg.comym = this.comboBoxTaiwanFutureMonth.Text;
            tmpMsg.qty = this.textBoxTaiwanFutureQuantity.Text;
            if (this.radioButtonBuy.Checked)
            {
                tmpMsg.ps = "B";
            }
            else
            {
                tmpMsg.ps = "S";
            }
            // The order date and T1 come from gDT, not from the clock reads used for the URL
            // stamps.
            tmpMsg.orddt = this.gDT.ToString("yyyy/MM/dd"); 
            tmpMsg.company = this.mCompany;
            tmpMsg.actip = "0";
            tmpMsg.login = "bos";
            tmpMsg.Operator = "bos";
            tmpMsg.T1 = this.gDT.ToString("yyyy/MM/dd HH:mm:ss");
            tmpMsg.neworder = "Y";
            // dtover is assigned only when one of the two day-trade buttons is checked. With
            // neither checked, this method does not set it.
            if (this.TIMDtY.Checked)
            {
                tmpMsg.dtover = "Y";
            }

            if (this.TIMDtN.Checked)
            {
                tmpMsg.dtover = "N";
            }

            if (!this.checkBox2.Checked)//單商品
            {
                tmpMsg.spread = "N";
            }
            else
            {
                // For a spread, both legs use the same product. The near leg takes the opposite
                // side of the chosen direction and the far leg takes the chosen side, so Buy sends
                // near "S" and far "B".
                tmpMsg.spread = "6";//6為價差單
                tmpMsg.comno2 = this.comboBoxTaiwanFutureName.Text;
                tmpMsg.comym2 = this.comboBoxTaiwanFutureMonth2.Text;
                tmpMsg.stkprice2 = "";
                tmpMsg.cp2 = "";
                if (this.radioButtonBuy.Checked)
                {
                    tmpMsg.ps = "S";
                    tmpMsg.ps2 = "B";
                }
                else
                {
                    tmpMsg.ps = "B";
                    tmpMsg.ps2 = "S";
                }
            }

            if (this.TIMOrderMode.Text != null)
            {
                // DAY maps to "0", FOK to "1" and IOC to "2". Any other text leaves opens
                // unassigned here.
                switch (this.TIMOrderMode.Text)
                {
                    case "DAY":
                        tmpMsg.opens = "0";
                        break;
                    case "IOC":
                        tmpMsg.opens = "2";
                        break;
                    case "FOK":
                        tmpMsg.opens = "1";
                        break;
                }
            }

            try
            {
                tmpMsg.SendMessage();
                // A rtn of "1" counts as success and shows nothing. Any other value shows status
                // in a message box with DefaultDesktopOnly.
                if (tmpMsg.rtn == "1")
                {
                }
                else
                {
                    MessageBox.Show(string.Format("{0} <<{1}>>",
                        "下單失敗，請確認！",
                        tmpMsg.status), "下單失敗",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly);
                }

            }
            catch (Exception ex)
            {
                // Exceptions from SendMessage are logged and shown. The buttons are restored here
                // and again after the try block.
                WriteLogFile("下單失敗 : " + ex.Message);
                MessageBox.Show(string.Format("{0} <<{1}>>",
                    "下單失敗，請確認！",
                    ex.Message), "下單失敗",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                this.btnOrder.Text = "直接送出";
                this.btnOrder.Enabled = true;
                this.fsButton3.Text = "直接送出";
                this.fsButton3.Enabled = true;
            }
            this.btnOrder.Text = "直接送出";
            this.btnOrder.Enabled = true;
            this.fsButton3.Text = "直接送出";
            this.fsButton3.Enabled = true;
        }


        /// <summary>
        /// Both buttons are disabled before the thread starts, so no second click can begin another
        /// send while one is pending. sendOrderTIM sets them back to "直接送出" when it returns.
        /// </summary>
        private void btnOrder_Click(object sender, System.EventArgs e)
        {
            this.btnOrder.Text = "送出中...";
            this.fsButton3.Text = "送出中...";
            this.btnOrder.Enabled = false;
            this.fsButton3.Enabled = false;

            thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(this.sendOrderTIM));
            thdTemp.Start();
            OrderTimer.Start();
        }
        
        /// <summary>
        /// The price box is disabled while market price is checked. This matches the validation,
        /// which asks for a price only on limit orders.
        /// </summary>
        private void checkBoxTaiwanFutureMarketPrice_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxTaiwanFutureMarketPrice.Checked)
            {
                this.textBoxTaiwanFuturePrice.Enabled = false;
            }
            else
            {
                this.textBoxTaiwanFuturePrice.Enabled = true;
            }
        }

        public void dataGridReport_MouseUp(int Key, string ordno)
        {
        }
        #endregion
    }
}
