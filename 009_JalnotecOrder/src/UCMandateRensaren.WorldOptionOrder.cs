/*
 * Event handlers for a world futures/options order panel inside a Windows Forms user control.
 * Price and quantity boxes are checked when Enter is pressed, and focus then moves on to the next
 * field. Choosing a contract fills the month and strike lists from GLOPTXMLChk. The buy and sell
 * buttons recolour the panel, and label30's fore colour (DarkRed for buy) is then read back as the
 * side of the order. The send button starts a worker thread that marshals sendOrderGLOpt onto the
 * UI thread. That method checks the form, may ask for confirmation, builds and sends a
 * GLFutureOrder, and inserts a report row at the top of dtReports.
 */
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Jalnotec.Client;

namespace Jalnotec.Order
{
    public partial class UCMandateRensaren : System.Windows.Forms.UserControl
    {
            /// <summary>
            /// On Enter, a non-empty price must parse as a float before focus moves to the limit
            /// radio button; for example "12.5" passes, while "12,a" throws, shows the parser's
            /// message, clears the box and keeps focus there. An empty box is set to "0" and focus
            /// moves on.
            /// </summary>
            private void textBoxWorldFuturePrice2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
                if (e.KeyChar == '\r') {
                    if(textBoxWorldFuturePrice2.Text!="")
                    {
                      try	
                      {
						float.Parse(textBoxWorldFuturePrice2.Text);
                        if(textBoxWorldFuturePrice2.Text!="")
                        {
                          radioPriceLMT.Focus();
                          radioPriceLMT.Select();
                        }
                      }
                      catch (Exception ex)
                      {
                        MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
						textBoxWorldFuturePrice2.Text = "";
						textBoxWorldFuturePrice2.Focus();
                      }
                    }
                    else
                    {
                      textBoxWorldFuturePrice2.Text="0";
                      radioPriceLMT.Focus();
                      radioPriceLMT.Select();
                    }   
                }
            }

            /// <summary>
            /// Handles Enter only when the box has text: the text must parse as a float, and focus
            /// then moves to textTriggerPrice2 only if that second box is visible; otherwise focus
            /// stays put. A parse failure clears the box and refocuses it.
            /// </summary>
            private void textTriggerPrice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
	            if (e.KeyChar == '\r' && textTriggerPrice.Text!= "") {
                    try	
                    {
						float.Parse(textTriggerPrice.Text);
                        if(textTriggerPrice2.Visible)
                        {
                          textTriggerPrice2.Focus();
                          textTriggerPrice2.Select();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
						textTriggerPrice.Text = "";
						textTriggerPrice.Focus();
                    }
		        }
	        }

        /// <summary>
        /// A market-price order has no price, so the price box is cleared and disabled and DAY is
        /// dropped from the time-in-force list, leaving IOC (the new default) and FOK. Unchecking
        /// restores DAY, IOC and FOK with DAY selected; the cleared price text is not restored.
        /// </summary>
        private void checkBoxTaiwanFutureMarketPrice_CheckedChanged_1(object sender, System.EventArgs e) {
            if(checkBoxTaiwanFutureMarketPrice.Checked)
            {
              textBoxTaiwanFuturePrice.Text="";
              textBoxTaiwanFuturePrice.Enabled=false;
              TIMOrderMode.Items.Clear();
              TIMOrderMode.Items.Add("IOC");
              TIMOrderMode.Items.Add("FOK");
              TIMOrderMode.Text="IOC";
            }
            else
            {
              textBoxTaiwanFuturePrice.Enabled=true;
              TIMOrderMode.Items.Clear();
              TIMOrderMode.Items.Add("DAY");
              TIMOrderMode.Items.Add("IOC");
              TIMOrderMode.Items.Add("FOK");
              TIMOrderMode.Text="DAY";

            }
        }

        /// <summary>
        /// Same scheme as the futures checkbox, applied to the option price box and
        /// comboBoxOrderMode: market price allows IOC or FOK only, while a priced order also offers
        /// DAY and defaults to it.
        /// </summary>
        private void checkBoxOptionMarketPrice_CheckedChanged_1(object sender, System.EventArgs e) {
            if(checkBoxOptionMarketPrice.Checked)
            {
              textBoxOptionPrice.Text="";
              textBoxOptionPrice.Enabled=false;
              comboBoxOrderMode.Items.Clear();
              comboBoxOrderMode.Items.Add("IOC");
              comboBoxOrderMode.Items.Add("FOK");
              comboBoxOrderMode.Text="IOC";
            }
            else
            {
              textBoxOptionPrice.Enabled=true;
              comboBoxOrderMode.Items.Clear();
              comboBoxOrderMode.Items.Add("DAY");
              comboBoxOrderMode.Items.Add("IOC");
              comboBoxOrderMode.Items.Add("FOK");
              comboBoxOrderMode.Text="DAY";

            }
        }
        /// <summary>
        /// Choosing market price clears both world futures price boxes so that no stale limit price
        /// stays on screen.
        /// </summary>
        private void radioPriceMKT_Click(object sender, System.EventArgs e) {
	        textBoxWorldFuturePrice.Text = "";
            textBoxWorldFuturePrice2.Text = "";
        }
        /// <summary>
        /// Paints the panel in the buy colours (light coral backgrounds, dark red text) and
        /// highlights GLOptBuy's theme. label30's DarkRed fore colour set here is what
        /// sendOrderGLOpt reads as "buy", so this method and GLOptSell_Click must keep setting it.
        /// Focus then goes to the quantity box.
        /// </summary>
        private void GLOptBuy_Click(object sender, System.EventArgs e) {
	        GLOptBuy.BackColor = System.Drawing.Color.LightCoral;
	        GLOptSell.BackColor = System.Drawing.Color.LightCoral;
	        GLOptBuy.ThemeColor  = System.Drawing.Color.IndianRed;
	        GLOptSell.ThemeColor = System.Drawing.Color.DarkGray;
            GLOptBack.BackColor = System.Drawing.Color.LightCoral;
            label30.BackColor = System.Drawing.Color.LightCoral;
            label32.BackColor = System.Drawing.Color.LightCoral;
            label31.BackColor = System.Drawing.Color.LightCoral;
            label33.BackColor = System.Drawing.Color.LightCoral;
            label34.BackColor = System.Drawing.Color.LightCoral;
            label35.BackColor = System.Drawing.Color.LightCoral;
            label36.BackColor = System.Drawing.Color.LightCoral;
            label38.BackColor = System.Drawing.Color.LightCoral;
            label30.ForeColor = System.Drawing.Color.DarkRed;
            label32.ForeColor = System.Drawing.Color.DarkRed;
            label31.ForeColor = System.Drawing.Color.DarkRed;
            label33.ForeColor = System.Drawing.Color.DarkRed;
            label34.ForeColor = System.Drawing.Color.DarkRed;
            label35.ForeColor = System.Drawing.Color.DarkRed;
            label36.ForeColor = System.Drawing.Color.DarkRed;
            label38.ForeColor = System.Drawing.Color.DarkRed;
            panel6.BackColor = System.Drawing.Color.LightCoral;
            panel7.BackColor = System.Drawing.Color.LightCoral;
            panel8.BackColor = System.Drawing.Color.LightCoral;
            GLOptCall.ForeColor = System.Drawing.Color.DarkRed;
            GLOptPut.ForeColor = System.Drawing.Color.DarkRed;
            GLOptLmt.ForeColor = System.Drawing.Color.DarkRed;
            GLOptMkt.ForeColor = System.Drawing.Color.DarkRed;
            GLOptStp.ForeColor = System.Drawing.Color.DarkRed;
            GLOptSwl.ForeColor = System.Drawing.Color.DarkRed;
            GLOptDTY.ForeColor = System.Drawing.Color.DarkRed;
            GLOptDTN.ForeColor = System.Drawing.Color.DarkRed;
            GLOptName1.BackColor = System.Drawing.Color.LightCoral;
            GLOptName1.ForeColor = System.Drawing.Color.DarkRed;
            GLOptName2.BackColor = System.Drawing.Color.LightCoral;
            GLOptNearMonth.BackColor = System.Drawing.Color.LightCoral;
            GLOptNearMonth.ForeColor = System.Drawing.Color.DarkRed;
            GLOptButton1.BackColor = System.Drawing.Color.LightCoral;
            GLOptButton2.BackColor = System.Drawing.Color.LightCoral;
            GLOptButton3.BackColor = System.Drawing.Color.LightCoral;
            GLOptSendChk.BackColor = System.Drawing.Color.LightCoral;
            GLOptQty.Focus();
        }
        /// <summary>
        /// Mirror of GLOptBuy_Click in green. Setting label30 to DarkGreen makes sendOrderGLOpt
        /// treat the order as a sell, because any colour other than DarkRed is read as "S".
        /// </summary>
        private void GLOptSell_Click(object sender, System.EventArgs e) {
	        GLOptBuy.BackColor = System.Drawing.Color.LightGreen;
	        GLOptSell.BackColor = System.Drawing.Color.LightGreen;
	        GLOptBuy.ThemeColor  = System.Drawing.Color.DarkGray;
            GLOptSell.ThemeColor = System.Drawing.Color.GreenYellow;
            GLOptBack.BackColor = System.Drawing.Color.LightGreen;
            label30.BackColor = System.Drawing.Color.LightGreen;
            label32.BackColor = System.Drawing.Color.LightGreen;
            label31.BackColor = System.Drawing.Color.LightGreen;
            label33.BackColor = System.Drawing.Color.LightGreen;
            label34.BackColor = System.Drawing.Color.LightGreen;
            label35.BackColor = System.Drawing.Color.LightGreen;
            label36.BackColor = System.Drawing.Color.LightGreen;
            label38.BackColor = System.Drawing.Color.LightGreen;
            label30.ForeColor = System.Drawing.Color.DarkGreen;
            label32.ForeColor = System.Drawing.Color.DarkGreen;
            label31.ForeColor = System.Drawing.Color.DarkGreen;
            label33.ForeColor = System.Drawing.Color.DarkGreen;
            label34.ForeColor = System.Drawing.Color.DarkGreen;
            label35.ForeColor = System.Drawing.Color.DarkGreen;
            label36.ForeColor = System.Drawing.Color.DarkGreen;
            label38.ForeColor = System.Drawing.Color.DarkGreen;
            panel6.BackColor = System.Drawing.Color.LightGreen;
            panel7.BackColor = System.Drawing.Color.LightGreen;
            panel8.BackColor = System.Drawing.Color.LightGreen;
            GLOptCall.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptPut.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptLmt.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptMkt.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptStp.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptSwl.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptDTY.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptDTN.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptName1.BackColor = System.Drawing.Color.LightGreen;
            GLOptName1.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptName2.BackColor = System.Drawing.Color.LightGreen;
            GLOptNearMonth.BackColor = System.Drawing.Color.LightGreen;
            GLOptNearMonth.ForeColor = System.Drawing.Color.DarkGreen;
            GLOptButton1.BackColor = System.Drawing.Color.LightGreen;
            GLOptButton2.BackColor = System.Drawing.Color.LightGreen;
            GLOptButton3.BackColor = System.Drawing.Color.LightGreen;
            GLOptSendChk.BackColor = System.Drawing.Color.LightGreen;
            GLOptQty.Focus();
        }
        /// <summary>
        /// On Enter, a non-empty quantity must parse as an int before focus moves to the contract
        /// box; for example "3" passes, while "2.5" or "abc" throws, shows the message, clears the
        /// box and refocuses it. An empty box ignores Enter.
        /// </summary>
        private void GLOptQty_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
	        if (e.KeyChar == '\r' && GLOptQty.Text != "") {
                try	
                {
					int.Parse(GLOptQty.Text);
                    GLOptComno.Focus();
                    GLOptComno.Select();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
					GLOptQty.Text = "";
					GLOptQty.Focus();
                }
		    }
	    }
        /// <summary>
        /// Repeats the integer check when focus leaves the quantity box, so a value typed without
        /// pressing Enter is also caught; an empty box is left alone.
        /// </summary>
        private void GLOptQty_Leave(object sender, System.EventArgs e) {
	        if (GLOptQty.Text != "") {
                try	
                {
					int.Parse(GLOptQty.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
					GLOptQty.Text = "";
					GLOptQty.Focus();
                }
		    }
	    }
        /// <summary>
        /// Enter moves on to the contract month list without any checking.
        /// </summary>
        private void GLOptComno_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
	        if (e.KeyChar == '\r') {
                GLOptComym.Focus();
                GLOptComym.Select();
            }
	    }
        /// <summary>
        /// Runs whenever the chosen contract changes, and an empty selection does nothing. It fills
        /// both names, clears the price, and reloads the month and strike lists from the
        /// comma-separated strings that GLOPTXMLChk returns. Split always returns at least one
        /// element, so selecting index 0 cannot go out of range; an empty list string gives one
        /// empty item. It also resets the near-month filter and enables order types from the
        /// contract's flags.
        /// </summary>
        private void GLOptComno_SelectedValueChanged(object sender, System.EventArgs e) {
            if (GLOptComno.Text == "")
            {
                return;
            }
            string i;
            string ymlist;
            string[] sy;
            string stkpricelist;
            string[] sap;
            string stpkind;
            string[] ssp;
            i = GLOPTXMLChk.ComFullname(GLOptComno.Text);
            GLOptName2.Text = i;
            i = GLOPTXMLChk.ComExhname(GLOptComno.Text);
            GLOptName1.Text = i;
            GLOptUtprice.Text = "";
            ymlist = GLOPTXMLChk.ComYmList(GLOptComno.Text);
            sy = ymlist.Split(',');
		    GLOptComym.Items.Clear();
            for (int j = 0; j < sy.Length; j++)
            {
                GLOptComym.Items.Add(sy[j].ToString());
            }
            GLOptComym.SelectedIndex = 0;
            stkpricelist = GLOPTXMLChk.StkpriceList(GLOptComno.Text);
            sap = stkpricelist.Split(',');
            GLOptStkprice.Items.Clear();
            for (int k = 0; k < sap.Length; k++)
            {
                GLOptStkprice.Items.Add(sap[k].ToString());
            }
            GLOptStkprice.SelectedIndex = 0;
            // Unchecking here reruns GLOptNearMonth_CheckedChanged if the box was checked, which
            // reloads the same full month list.
            GLOptNearMonth.Checked = false;
            //判斷單別數限制
            stpkind = GLOPTXMLChk.RefcoGLComnoOrdtyp(GLOptComno.Text).Trim();
            // Both order-type and day-trade buttons are shown but disabled first, and then
            // re-enabled only from the flags, so settings left by a previous contract never carry
            // over.
            GLOptLmt.Visible = true;
            GLOptMkt.Visible = true;
            GLOptDTY.Visible = true;
            GLOptDTN.Visible = true;
            GLOptLmt.Enabled = false;
            GLOptMkt.Enabled = false;
            GLOptDTY.Enabled = false;
            GLOptDTN.Enabled = false;
            // The flag string needs at least five comma-separated fields, because indexes 0, 1 and
            // 4 are read below; each flag counts as on only when it equals "1".
            ssp = stpkind.Split(',');
            //Limit order
            if (ssp[0] == "1")
            {
                GLOptLmt.Enabled = true;
            }
            //Market order
            if (ssp[1] == "1")
            {
                GLOptMkt.Enabled = true;
            }
            //當沖
            if (ssp[4] == "1")
            {
                GLOptDTY.Enabled = false;
                GLOptDTN.Enabled = false;
                GLOptDTN.Checked = true;
            }
            else
            {
                GLOptDTY.Enabled = false;
                GLOptDTN.Enabled = false;
                GLOptDTN.Checked = true;
            }
        }
        /// <summary>
        /// Enter walks from the month to the strike list.
        /// </summary>
        private void GLOptComym_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
	        if (e.KeyChar == '\r') {
                GLOptStkprice.Focus();
                GLOptStkprice.Select();
            }
	    }
        /// <summary>
        /// Enter walks from the strike list to the price box.
        /// </summary>
        private void GLOptStkprice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
	        if (e.KeyChar == '\r') {
                GLOptUtprice.Focus();
                GLOptUtprice.Select();
            }
	    }
        /// <summary>
        /// Enter on the price moves focus to the send button, so a further Enter can submit the
        /// order.
        /// </summary>
        private void GLOptUtprice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
	        if (e.KeyChar == '\r') {
                GLOptButton1.Focus();
                GLOptButton1.Select();
            }
	    }
        /// <summary>
        /// Does nothing while the month list is empty. When checked, it removes items from index 1
        /// until only the first month (index 0) is left and selects it. When unchecked, it rebuilds
        /// the full list from GLOPTXMLChk for the current contract text.
        /// </summary>
        private void GLOptNearMonth_CheckedChanged(object sender, System.EventArgs e) {
            if (GLOptComym.Items.Count > 0)
            {
                if (GLOptNearMonth.Checked)
                {
                    while (GLOptComym.Items.Count > 1)
                    {
                        GLOptComym.Items.RemoveAt(1);
                    }
                    GLOptComym.SelectedIndex = 0;
                }
                else
                {
                    string ymlist = GLOPTXMLChk.ComYmList(GLOptComno.Text);
                    string[] sy = ymlist.Split(',');
		            GLOptComym.Items.Clear();
                    for (int j = 0; j < sy.Length; j++)
                    {
                        GLOptComym.Items.Add(sy[j].ToString());
                    }
                    GLOptComym.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Resets the panel to a blank buy order: it reuses GLOptBuy_Click for the colours and the
        /// focus on quantity, then clears every field and list, picks Call, limit and no day trade,
        /// and re-enables both day-trade buttons that contract selection had disabled.
        /// </summary>
        private void GLOptButton2_Click(object sender, System.EventArgs e) {
            GLOptBuy_Click(sender, EventArgs.Empty);
            GLOptQty.Text="";
            GLOptComno.Text="";
            GLOptComym.Text="";
            GLOptStkprice.Text="";
            GLOptComym.Items.Clear();
            GLOptStkprice.Items.Clear();
            GLOptCall.Checked=true;
            GLOptUtprice.Text="";
            GLOptLmt.Checked=true;
            GLOptDTN.Checked=true;
            GLOptName1.Text="";
            GLOptName2.Text="";
            GLOptDTY.Enabled=true;
            GLOptDTN.Enabled=true;
        }
        /// <summary>
        /// The button is disabled and relabelled so it cannot be pressed again while the order is
        /// in flight; sendOrderGLOpt restores it on every path. The work runs through a new thread
        /// stored in thdTemp, and OrderTimer is started alongside it.
        /// </summary>
        private void GLOptButton1_Click(object sender, System.EventArgs e) {
            GLOptButton1.Text="送出中...";
            GLOptButton1.Enabled=false;
            thdTemp = new Thread(new ThreadStart(sendOrderGLOpt));
            thdTemp.Start();
	        OrderTimer.Start();
        }
        /// <summary>
        /// Started on the worker thread by GLOptButton1_Click, it invokes itself onto the UI thread,
        /// so it may read and write the panel's controls. Every early return puts the button back to "直接送出" and enables
        /// it, because the click handler disabled it.
        /// </summary>
        private void sendOrderGLOpt()
        {
            // Invoke is synchronous, so the worker thread waits here until the UI-thread run of
            // this method has finished; the second call sees InvokeRequired false and carries on
            // below.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(sendOrderGLOpt));
                return;
            }
            bool chkSend;
            // Stops before any field checks if UserLvlCheck refuses the send.
            chkSend = UserLvlCheck();
            if (!chkSend)
            {
                GLOptButton1.Text="直接送出";
                GLOptButton1.Enabled=true;
                return;
            }
            // Every required field must be non-empty. GLOptName2 is filled only by contract
            // selection, so typing a contract without selecting it also fails this check.
            if (GLOptQty.Text == "" || GLOptComno.Text == "" || GLOptComym.Text == "" || GLOptStkprice.Text == "" || GLOptName2.Text == "")
		    {
			    MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤",MessageBoxButtons.OK, MessageBoxIcon.Error);
                GLOptQty.Focus();
                GLOptButton1.Text="直接送出";
                GLOptButton1.Enabled=true;
			    return;
		    }
            // A limit order also needs a price, while a market order may leave the box empty.
            if (GLOptLmt.Checked && GLOptUtprice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GLOptUtprice.Focus();
                GLOptButton1.Text = "直接送出";
                GLOptButton1.Enabled = true;
                return;
            }
            //是否要送出 委託確認單
            bool boolok;
            string chkows,sMsg;
            // With confirmation on, the dialog text is built from the form. For example, a buy of
            // 2 lots of the 100 CALL at limit 5 gives the question with " (買Buy) ", the contract
            // and month, "100 CALL  2 口", "委託別:LMT" and "委託價:5". A market order adds the
            // market-price warning line instead of a price.
            if (GLOptSendChk.Checked) //跳出MessageBox
            {
				if (label30.ForeColor == System.Drawing.Color.DarkRed)
				{
					chkows = " (買Buy) ";
				}
				else
				{
					chkows = " (賣Sell) ";
				}
                sMsg = "";
                if (GLOptMkt.Checked)
                {
                    sMsg = "是否送出委託單" + chkows + "？\n請注意！此筆為市價單！";
                }
                else
                {
				    sMsg = "是否送出委託單" + chkows + "？";
                }
				sMsg = sMsg + "\n\n" + GLOptComno.Text + " " + GLOptComym.Text;
				if (GLOptCall.Checked)
				{
					sMsg = sMsg + "\n\n" + GLOptStkprice.Text + " CALL";
				}
				if (GLOptPut.Checked)
				{
					sMsg = sMsg + "\n\n" + GLOptStkprice.Text + " PUT";
                }
				sMsg = sMsg + "  " + GLOptQty.Text + " 口";
				if (GLOptLmt.Checked)
				{
					sMsg += "\n\n委託別:LMT";
					sMsg = sMsg + "\n\n委託價:" + GLOptUtprice.Text;
				}
				else if (GLOptMkt.Checked)
				{
					sMsg += "\n\n委託別:MKT";
				}
				// FormShow is passed "B" or "S" from the same label30 colour test, and a false
				// result cancels the send and restores the button.
				MsgForm chk = new MsgForm(sMsg);
                string sBDType;
                if (label30.ForeColor == System.Drawing.Color.DarkRed)
                {
                    sBDType = "B";
                }
                else
                {
                    sBDType = "S";
                }
				boolok = chk.FormShow(sBDType);
				if (!boolok)
				{
					GLOptButton1.Text="直接送出";
					GLOptButton1.Enabled=true;
					return;
				}
            }
            //委託下單
            Jalnotec.Messages.GLFutureOrder m_GLFutOrder = new Jalnotec.Messages.GLFutureOrder();
            // The certificate values held by the control are copied into the order before anything
            // else is filled.
            m_GLFutOrder.PRF_CA_CN = PRF_CA_CN;
            m_GLFutOrder.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
            string TimeM;
            string strT1, strT2, strT3;
            TimeM = "";
            // Pads the current millisecond to three digits so the timestamp keeps a fixed width: 7
            // becomes "007", 45 becomes "045", and 123 is unchanged. The seconds part comes from
            // gDT, not from the clock that gave the milliseconds.
            TimeM = System.DateTime.Now.Millisecond.ToString();
            if (TimeM.Length == 1)
            {
                TimeM = "00" + TimeM;
            }
            else if (TimeM.Length == 2)
            {
                TimeM = "0" + TimeM;
            }
            strT1 = gDT.ToString("yyyy/MM/dd HH:mm:ss") + "." + TimeM;
            strT2 = gDT.ToString("yyyy/MM/dd HH:mm:ss") + "." + TimeM;
            strT3 = gDT.ToString("yyyy/MM/dd HH:mm:ss") + "." + TimeM;
            // The three T timestamps in the query string are built the same way; the string also
            // carries mUK, the client's IP and a fixed app name.
            m_GLFutOrder.sendURL = msendURL + "/GLProject/processGLOrderAll.aspx?UK=" + mUK + "&ap=N&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&app=MyOption" + "&T01=" + strT1 + "&T02=" + strT2 + "&T03=" + strT3;
            m_GLFutOrder.command = "0";
            m_GLFutOrder.actno = this.mACTNO;
            m_GLFutOrder.actname = this.mUserName;
            m_GLFutOrder.login = "bos";
            // ordtype is set only when one of the two radio buttons is checked; the STP test
            // further down compares against whatever value results.
            if (GLOptLmt.Checked)
            {
                m_GLFutOrder.ordtype = "LMT";
            }
            else if (GLOptMkt.Checked)
            {
                m_GLFutOrder.ordtype = "MKT";
            }
            string[] sc;
            // Only the text before the first space is sent as the contract code; for example "AB
            // Something" gives "AB", and text with no space is sent whole.
            sc = GLOptComno.Text.Split(' ');
            m_GLFutOrder.comno = sc[0];
            m_GLFutOrder.comym = GLOptComym.Text;
            m_GLFutOrder.qty = this.GLOptQty.Text;
            // Side comes from the panel colour: DarkRed means buy, and anything else means sell.
            if (label30.ForeColor == System.Drawing.Color.DarkRed)
            {
                m_GLFutOrder.ps = "B";
            }
            else
            {
                m_GLFutOrder.ps = "S";
            }
            m_GLFutOrder.company = this.mCompany;
            m_GLFutOrder.T1 = gDT.ToString("yyyy/MM/dd HH:mm:ss");
            if (GLOptDTY.Checked)
            {
                m_GLFutOrder.dtover = "Y";
            }
            else
            {
                m_GLFutOrder.dtover = "N";
            }
            string ssminprc2 = "";
            ssminprc2 = this.FuturecomymChk.Getminprc2(GLOptComno.Text);
            // Market orders send price 0; otherwise the typed price is sent as text without
            // parsing. The secondary price fields are always "0".
            if (m_GLFutOrder.ordtype == "MKT" || m_GLFutOrder.ordtype == "STP")
            {
                m_GLFutOrder.utprice = "0";
                m_GLFutOrder.utprice2 = "0";
            }
            else
            {
                m_GLFutOrder.utprice = (this.GLOptUtprice.Text);
                m_GLFutOrder.utprice2 = "0";
            }
            m_GLFutOrder.utprice4 = "0";
            m_GLFutOrder.utprice5 = "0";
            //最小上下限
            m_GLFutOrder.minprc2 = ssminprc2;
            m_GLFutOrder.utprice6 = ssminprc2;
            m_GLFutOrder.Operator = "bos";
            // Exactly one of Call or Put is expected to be checked; if neither is, cp keeps its
            // initial value.
            if (GLOptCall.Checked)
            {
                m_GLFutOrder.cp = "C";
            }
            if (GLOptPut.Checked)
            {
                m_GLFutOrder.cp = "P";
            }
            m_GLFutOrder.stkprice = GLOptStkprice.Text;
            try
            {
                // Any exception from sending or from building the row below is caught at the end,
                // shown, and followed by the button reset, so no partial row is inserted.
                m_GLFutOrder.SendMessage();
                // A return code of "1" is handled as accepted: a pending row with command "0" and
                // closeTRD "N" is added, and only for users holding the NewInventory right.
                if (m_GLFutOrder.rtn == "1")
                {
                    if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.NewInventory) != ClientLogin.SpecFuncRightLevel.NoRight)
                    {
                        //insert
                        DataRow row = dtReports.NewRow();
                        row["ReportTime"] = m_GLFutOrder.rectime;
                        row["ordno"] = m_GLFutOrder.ordno;
                        row["comno"] = m_GLFutOrder.comno;
                        // Drops the first two characters of the month text, so it throws if comym
                        // is shorter than two. The catch below then reports the error and
                        // no row is written.
                        row["comym"] = m_GLFutOrder.comym.Substring(2);
                        string sgPS, sgowspsname;
                        sgowspsname = "";
                        sgPS = "";
                        // Turns the side and order type into a short label: MKT gives "市" and LMT
                        // gives "限" in front of the side character, so a limit buy reads "限買". Any
                        // other type keeps its code, e.g. "STP賣".
                        if (m_GLFutOrder.ps == "B")
                        {
                            sgPS = "買";
                        }
                        if (m_GLFutOrder.ps == "S")
                        {
                            sgPS = "賣";
                        }
                        if (m_GLFutOrder.ordtype == "MKT")
                        {
                            sgowspsname = "市" + sgPS;
                        }
                        else if (m_GLFutOrder.ordtype == "LMT")
                        {
                            sgowspsname = "限" + sgPS;
                        }
                        else
                        {
                            sgowspsname = m_GLFutOrder.ordtype + sgPS;
                        }
                        row["ordtype"] = sgowspsname;
                        row["Rordtype"] = m_GLFutOrder.ordtype;
                        row["utprice"] = m_GLFutOrder.utprice;
                        row["qty"] = m_GLFutOrder.qty;
                        row["status"] = "委託處理中...";
                        row["ps"] = m_GLFutOrder.ps;
                        row["Del"] = "";
                        row["Sub"] = "";
                        row["stkprice"] = m_GLFutOrder.stkprice;
                        row["cp"] = m_GLFutOrder.cp;
                        row["opens"] = m_GLFutOrder.opens;
                        row["command"] = "0";
                        row["cnt"] = "1";
                        row["TPrice"] = m_GLFutOrder.triggerprice;
                        row["closeTRD"] = "N";
                        // T1 is "yyyy/MM/dd HH:mm:ss", so Substring(11) keeps "HH:mm:ss", and
                        // orderTime becomes today's eight date digits followed directly by that
                        // time.
                        row["orderTime"] = System.DateTime.Now.ToString("yyyyMMdd") + m_GLFutOrder.T1.Substring(11);
                        row["spreadtype"] = "N";
                        row["actno"] = m_GLFutOrder.actno;
                        row["company"] = m_GLFutOrder.company;
                        row["Del"] = "";
                        row["Sub"] = "";
                        // Inserting at index 0 keeps the newest order at the top of the report
                        // table.
                        dtReports.Rows.InsertAt(row, 0);
                    }
                }
                else
                {
                    //insert
                    DataRow row = dtReports.NewRow();
                    // Any other return code still records a row, so the user can see the failure.
                    // A missing reception time falls back to the local clock, and a missing order
                    // number shows "下單失敗".
                    row["ReportTime"] = m_GLFutOrder.rectime;
                    if (row["ReportTime"].ToString() == "")
                    {
                        row["ReportTime"] = System.DateTime.Now.ToString("HH:mm:ss");
                    }
                    if (m_GLFutOrder.ordno != "")
                    {
                        row["ordno"] = m_GLFutOrder.ordno;
                    }
                    else
                    {
                        row["ordno"] = "下單失敗";
                    }
                    row["comno"] = m_GLFutOrder.comno;
                    // Uses the same two-character cut of the month as the success branch; a month
                    // shorter than two characters ends in the catch below, and no row is written.
                    row["comym"] = m_GLFutOrder.comym.Substring(2);
                    string sgPS, sgowspsname;
                    sgowspsname = "";
                    sgPS = "";
                    if (m_GLFutOrder.ps == "B")
                    {
                        sgPS = "買";
                    }
                    if (m_GLFutOrder.ps == "S")
                    {
                        sgPS = "賣";
                    }
                    if (m_GLFutOrder.ordtype == "MKT")
                    {
                        sgowspsname = "市" + sgPS;
                    }
                    else if (m_GLFutOrder.ordtype == "LMT")
                    {
                        sgowspsname = "限" + sgPS;
                    }
                    else
                    {
                        sgowspsname = m_GLFutOrder.ordtype + sgPS;
                    }
                    row["ordtype"] = sgowspsname;
                    row["Rordtype"] = m_GLFutOrder.ordtype;
                    row["utprice"] = m_GLFutOrder.utprice;
                    row["qty"] = m_GLFutOrder.qty;
                    // Codes other than "0" and "1" are turned into text by getRtnMessage, using
                    // the order type; code "0" shows the status text that came back with the
                    // order.
                    if (m_GLFutOrder.rtn != "1" && m_GLFutOrder.rtn != "0")
                    {
						row["status"] = getRtnMessage(m_GLFutOrder.ordtype, m_GLFutOrder.rtn);
                    }
                    else if (m_GLFutOrder.rtn == "0")
                    {
                        row["status"] = m_GLFutOrder.status;
                    }
                    else
                    {
                        row["status"] = m_GLFutOrder.status;
                    }
                    row["ps"] = m_GLFutOrder.ps;
                    row["Del"] = "";
                    row["Sub"] = "";
                    row["stkprice"] = m_GLFutOrder.stkprice;
                    row["cp"] = m_GLFutOrder.cp;
                    row["opens"] = m_GLFutOrder.opens;
                    // Failed rows are written with command "5" and closeTRD "Y", unlike the "0"
                    // and "N" of an accepted order.
                    row["command"] = "5";
                    row["cnt"] = "1";
                    row["TPrice"] = m_GLFutOrder.triggerprice;
                    row["closeTRD"] = "Y";
                    row["orderTime"] = System.DateTime.Now.ToString("yyyyMMdd") + m_GLFutOrder.T1.Substring(11);
                    row["spreadtype"] = "N";
                    row["actno"] = m_GLFutOrder.actno;
                    row["company"] = m_GLFutOrder.company;
                    dtReports.Rows.InsertAt(row, 0);
					// The failure status is also kept in OrderStatus.
					OrderStatus = row["status"].ToString();
                }
                //公訊異動多空比
                if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.NewInventory) != ClientLogin.SpecFuncRightLevel.NoRight)
                {
                    // DC_MP is called only when it has a handler and the user has the NewInventory
                    // right, and this happens whether or not the order was accepted.
                    if (this.DC_MP != null)
                    {
                        this.DC_MP();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after success, failure or a caught exception, this re-enables the button
            // that GLOptButton1_Click disabled.
            GLOptButton1.Text="直接送出";
            GLOptButton1.Enabled=true;
        }
    }
}
