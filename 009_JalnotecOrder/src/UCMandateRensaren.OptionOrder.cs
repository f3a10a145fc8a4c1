/*
 * Checks the option order form, asks for confirmation when OCHK is checked, and sends either a
 * two-leg spread order or a single-leg order. The click handler disables both send buttons, starts
 * a worker thread whose only job is to move sendOrderOPT back onto the UI thread, and starts
 * OrderTimer. sendOrderOPT copies the form controls into a TaiwanOptionSpreadOrder when
 * checkBoxOptionMin is checked, or into a TaiwanOptionOrder when it is not. It runs the RMCheck
 * risk check when RMCheck asks for one. It then sends the order through SendMessage, or, for a
 * single leg on the FSPRO_API channel, through SendOrder_API_Event as a pipe-separated string. The
 * market-price checkbox handler turns the price box off and on to match the rule that only limit
 * orders need a price.
 */
using System;
using System.Windows.Forms;
using Jalnotec.Messages;
using Jalnotec.Client;

namespace Jalnotec.Order
{
	public partial class UCMandateRensaren : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Runs on the UI thread; started on a worker thread (buttonOptionOrder_Click and others), it invokes itself there. The click disabled both
		/// send buttons, so every exit path here sets both back to "直接送出" and enabled.
		/// </summary>
		private void sendOrderOPT()
		{
			// Invoke is synchronous, so the worker thread stays blocked until the whole order flow
			// on the UI thread has finished, dialogs included.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(sendOrderOPT));
				return;
			}
			// A false result ends the attempt before any field is checked or any order object is
			// built.
			bool b = UserLvlCheck();
			if (b == false)
			{
				buttonOptionOrder.Text = "直接送出";
				buttonOptionOrder.Enabled = true;
				this.fsButton8.Text = "直接送出";
				this.fsButton8.Enabled = true;
				return;
			}
			// Single-leg mode needs quantity, product, first month and first strike. Spread mode,
			// in the else-if, also needs the second month and second strike.
			if(checkBoxOptionMin.Checked == false)
			{
				if(textBoxOptionQuantity.Text == "" || textBoxOptionQuantity.Text == "0" || comboBoxOptionName.Text == "" || comboBoxOptionMonth1.Text == "" ||
					comboBoxStrikePrice1.Text == "")
				{
					MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					textBoxOptionQuantity.Focus();
					buttonOptionOrder.Text = "直接送出";
					buttonOptionOrder.Enabled = true;
					this.fsButton8.Text = "直接送出";
					this.fsButton8.Enabled = true;
					return;
				}
			}
			else if(textBoxOptionQuantity.Text == "" || textBoxOptionQuantity.Text == "0" || comboBoxOptionName.Text == "" || comboBoxOptionMonth1.Text == "" ||
				comboBoxStrikePrice1.Text == "" || comboBoxOptionMonth2.Text == "" || comboBoxStrikePrice2.Text == "")
			{
				MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				textBoxOptionQuantity.Focus();
				buttonOptionOrder.Text = "直接送出";
				buttonOptionOrder.Enabled = true;
				this.fsButton8.Text = "直接送出";
				this.fsButton8.Enabled = true;
				return;
			}
			// A price is only required for limit orders. A market order ignores textBoxOptionPrice
			// and later sends "0" as its price.
			if(checkBoxOptionMarketPrice.Checked == false && textBoxOptionPrice.Text == "")
			{
				MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				textBoxOptionPrice.Focus();
				buttonOptionOrder.Text = "直接送出";
				buttonOptionOrder.Enabled = true;
				this.fsButton8.Text = "直接送出";
				this.fsButton8.Enabled = true;
				return;
			}
			// With OCHK unchecked, no summary is built and the order goes straight to sending.
			if(OCHK.Checked == true)
			{
				string S1 = "";
				if(radioButtonBuyOpt.Checked == true)
				{
					S1 = " (買Buy) ";
				}
				else
				{
					S1 = " (賣Sell) ";
				}
				string msgStr;
				if (checkBoxOptionMarketPrice.Checked == true)
				{
					msgStr = "是否送出委託單" + S1 + "？\n請注意！此筆為市價單！";
				}
				else
				{
					msgStr = "是否送出委託單" + S1 + "？";
				}
				// The summary shows only the first leg's product, month and strike, even when a
				// spread order is being sent.
				msgStr = msgStr + "\n\n" + label24.Text + comboBoxOptionName.Text + " " + comboBoxOptionMonth1.Text;

				// Call and put are tested with separate ifs. The strike line is added once for
				// whichever one is checked.
				if (OptCall.Checked == true)
				{
					msgStr = msgStr + "\n\n" + comboBoxStrikePrice1.Text + " CALL";
				}

				if (OptPut.Checked == true)
				{
					msgStr = msgStr + "\n\n" + comboBoxStrikePrice1.Text + " PUT";
				}

				// For example, quantity "3" with comboNewOrder set to 新倉 adds "  3 口 新倉" to the
				// summary.
				msgStr = msgStr + "  " + textBoxOptionQuantity.Text + " 口 " + comboNewOrder.Text;

				if (checkBoxOptionMarketPrice.Checked == false)
				{
					msgStr = msgStr + "\n\n委託別:限價單LMT";
					msgStr = msgStr + "\n\n委託價:" + textBoxOptionPrice.Text;
				}
				else if (checkBoxOptionMarketPrice.Checked == true)
				{
					msgStr = msgStr + "\n\n委託別:市價單MKT";

				}
				// FormShow receives "B" or "S" from the buy radio button. A false return cancels
				// the order before any object is built.
				MsgForm m = new MsgForm(msgStr);
				string sTemp;
				if(radioButtonBuyOpt.Checked == true)
				{
					sTemp = "B";
				}
				else
				{
					sTemp = "S";
				}
				bool bResult = m.FormShow(sTemp);
				if(bResult == false)
				{
					buttonOptionOrder.Text = "直接送出";
					buttonOptionOrder.Enabled = true;
					this.fsButton8.Text = "直接送出";
					this.fsButton8.Enabled = true;
					return;
				}		

			}

			// Both legs of a spread use the same product and the same quantity. Only the month,
			// strike, call/put and side come from the second-leg controls.
			if(checkBoxOptionMin.Checked == true)
			{
				TaiwanOptionSpreadOrder aTaiwanOption = new TaiwanOptionSpreadOrder();
				aTaiwanOption.PRF_CA_CN = this.PRF_CA_CN;
				aTaiwanOption.PRF_CA_SUBJECT = this.PRF_CA_SUBJECT;
				string ms = "";
				// The millisecond value is padded to three digits, so 7 ms becomes "007" and a
				// stamp reads "yyyy/MM/dd HH:mm:ss.007".
				ms = System.DateTime.Now.Millisecond.ToString();
				ms = ms.PadLeft(3, '0');
				string T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;
				string T2 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;
				string T3 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;
				// The URL is msendURL plus a fixed path and query. T01, T02 and T03 carry the
				// stamps built above, next to the client IP and mUK.
				aTaiwanOption.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?&vip=" + Jalnotec.Client.ClientLogin.CurrentClientLogin.UserIP + "&UK=" + mUK + "&ap=N&app=MyOption&T01=" + T1 + "&T02=" + T2 + "&T03=" + T3;
				aTaiwanOption.company = mCompany;
				aTaiwanOption.actno = mACTNO;
				aTaiwanOption.actname = mUserName;
				// The spread type is the zero-based combo index plus one. The first entry sends
				// "1", and with nothing selected SelectedIndex is -1, so "0" is sent.
				aTaiwanOption.spread = (comboBoxSpreadType.SelectedIndex + 1).ToString();
				// DAY maps to "0", FOK to "1" and IOC to "2". Any other text leaves opens unset on
				// the order object.
				switch(comboBoxOrderMode.Text)
				{
					case "DAY":
						aTaiwanOption.opens = "0";
						break;
					case "IOC":
						aTaiwanOption.opens = "2";
						break;
					case "FOK":
						//FOK=1
						aTaiwanOption.opens = "1";
						break;
				}
				// 新倉, 平倉 and 自動 map to Y, N and A. Any other text leaves neworder unset.
				switch(this.comboNewOrder.Text)
				{
					case "新倉":
						//新倉: Y
						aTaiwanOption.neworder = "Y";
						break;
					case "平倉":
						//平倉: N
						aTaiwanOption.neworder = "N";
						break;
					case "自動":
						aTaiwanOption.neworder = "A";
						break;
				}			
		
				aTaiwanOption.command = "0";
				aTaiwanOption.comno1 = comboBoxOptionName.Text.Trim();
				aTaiwanOption.comym1 = comboBoxOptionMonth1.Text;
				aTaiwanOption.stkprice1 = comboBoxStrikePrice1.Text;

				// Separate ifs are used here, so a leg with neither call nor put checked keeps cp1
				// unset. The buy/sell checks below work the same way.
				if(OptCall.Checked == true)
				{
					aTaiwanOption.cp1 = "C";
				}
				if(OptPut.Checked == true)
				{
					aTaiwanOption.cp1 = "P";
				}
				if(radioButtonBuyOpt.Checked == true)
				{
					aTaiwanOption.ps1 = "B";
				}
				if(radioButtonSellOpt.Checked == true)
				{
					aTaiwanOption.ps1 = "S";
				}
				aTaiwanOption.qty1 = textBoxOptionQuantity.Text;
				// Market sets ordtype "1" with price "0", and limit sets "2" with the typed price.
				// The second leg repeats this, so both legs share one type and one price.
				if(checkBoxOptionMarketPrice.Checked == true)
				{
					aTaiwanOption.ordtype1 = "1";
					aTaiwanOption.utprice1 = "0";
				}
				else
				{
					aTaiwanOption.ordtype1 = "2";
					aTaiwanOption.utprice1 = textBoxOptionPrice.Text;
				}

				aTaiwanOption.comno2 = comboBoxOptionName.Text.Trim();
				aTaiwanOption.comym2 = comboBoxOptionMonth2.Text;
				aTaiwanOption.stkprice2 = comboBoxStrikePrice2.Text;
				if(OptCall2.Checked == true)
				{
					aTaiwanOption.cp2 = "C";
				}
				if(OptPut2.Checked == true)
				{
					aTaiwanOption.cp2 = "P";
				}
				if(radioButtonBuyOpt2.Checked == true)
				{
					aTaiwanOption.ps2 = "B";
				}
				if(radioButtonSellOpt2.Checked == true)
				{
					aTaiwanOption.ps2 = "S";
				}
				aTaiwanOption.qty2 = textBoxOptionQuantity.Text;
				if(checkBoxOptionMarketPrice.Checked == true)
				{
					aTaiwanOption.ordtype2 = "1";
					aTaiwanOption.utprice2 = "0";
				}
				else
				{
					aTaiwanOption.ordtype2 = "2";
					aTaiwanOption.utprice2 = textBoxOptionPrice.Text;
				}
		
				// The order date is taken from gDT, not from the clock used for the URL stamps.
				aTaiwanOption.orddt = gDT.ToString("yyyy/MM/dd");
				aTaiwanOption.offset = "";
				aTaiwanOption.login = "bos";
				aTaiwanOption.Operator = "bos";

				try
				{
                    if (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck)
                    {
                        // The first seven characters are the account. The next three are sent as
                        // ACTIP only when the number is longer than seven. A number shorter than
                        // seven characters, or with eight or nine, throws here. The catch below
                        // takes that exception, reports it and resets the buttons.
                        string ACTNO = mACTNO.Substring(0, 7);
                        string ACTIP = "";
                        if (mACTNO.Length > 7)
                        {
                            ACTIP = mACTNO.Substring(7, 3);
                        }
                        // The risk check is given only the first leg. The second leg of a spread
                        // is not passed to CheckOrderRight_TISC001.
                        string COMNO = aTaiwanOption.comno1;
                        string COMYM = aTaiwanOption.comym1;
                        string QTY = aTaiwanOption.qty1;
                        string UTPRICE = aTaiwanOption.utprice1;
                        string PS = aTaiwanOption.ps1;
                        string STKPRICE = aTaiwanOption.stkprice1;
                        string CP = aTaiwanOption.cp1;
                        string sMessage = "";



                        // The empty true branch means a passed check simply falls through to
                        // sending. sMessage is passed by ref and shown only on failure.
                        if (DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(ACTNO, ACTIP, COMNO, COMYM, QTY, UTPRICE, PS, STKPRICE, CP, ref sMessage))
                        {
                        }
                        else
                        {
                            MessageBox.Show("送單風控 : 失敗 " + sMessage);
                            WriteLogFile("送單風控 : 失敗 " + sMessage);

                            buttonOptionOrder.Text = "直接送出";
                            buttonOptionOrder.Enabled = true;
                            this.fsButton8.Text = "直接送出";
                            this.fsButton8.Enabled = true;
                            return;
                        }
                    
                    }

					// After SendMessage, any rtn other than "1" counts as a failure and status is
					// displayed. The button reset after the outer if/else still runs.
					aTaiwanOption.SendMessage();
					
					if (aTaiwanOption.rtn != "1")
					{
						MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", aTaiwanOption.status), "下單失敗",
							MessageBoxButtons.OK, MessageBoxIcon.Stop,
							MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
					}
				}
				catch(Exception ex)
				{
					// Every exception from the try block is shown and logged, including one from
					// the account substring. Execution then continues to the final reset at the
					// end of the method.
					MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", ex.Message), "下單失敗");
					WriteLogFile("下單失敗 " + ex.Message);
					buttonOptionOrder.Text = "直接送出";
					buttonOptionOrder.Enabled = true;
					this.fsButton8.Text = "直接送出";
					this.fsButton8.Enabled = true;
				}
			}
			else
			{
				// The single-leg path fills the same kind of fields as one spread leg, but without
				// the 1/2 suffixes.
				TaiwanOptionOrder aTaiwanOption = new TaiwanOptionOrder();
				aTaiwanOption.PRF_CA_CN = this.PRF_CA_CN;
				aTaiwanOption.PRF_CA_SUBJECT = this.PRF_CA_SUBJECT;
				string ms = "";
				ms = System.DateTime.Now.Millisecond.ToString();
				ms = ms.PadLeft(3, '0');
				string T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;
				string T2 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;
				string T3 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;
				aTaiwanOption.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?&vip=" + Jalnotec.Client.ClientLogin.CurrentClientLogin.UserIP + "&UK=" + mUK + "&ap=N&app=MyOption&T01=" + T1 + "&T02=" + T2 + "&T03=" + T3;

				aTaiwanOption.command = "0";
				aTaiwanOption.actno = this.mACTNO;
				aTaiwanOption.actname = this.mUserName;
				if(checkBoxOptionMarketPrice.Checked == true)
				{
					aTaiwanOption.ordtype = "1";
					aTaiwanOption.utprice = "0";
				}
				else
				{
					aTaiwanOption.ordtype = "2";
					aTaiwanOption.utprice = textBoxOptionPrice.Text;
				}
				aTaiwanOption.comno = comboBoxOptionName.Text.Trim();
				aTaiwanOption.comym = comboBoxOptionMonth1.Text;
				aTaiwanOption.stkprice = comboBoxStrikePrice1.Text;
				switch(comboBoxOrderMode.Text)
				{
					case "DAY":
						aTaiwanOption.opens = "0";
						break;
					case "IOC":
						aTaiwanOption.opens = "2";
						break;
					case "FOK":
						//FOK=1
						aTaiwanOption.opens = "1";
						break;
				}
				switch(this.comboNewOrder.Text)
				{
					case "新倉":
						//新倉: Y
						aTaiwanOption.neworder = "Y";
						break;
					case "平倉":
						aTaiwanOption.neworder = "N";
						break;
					case "自動":
						aTaiwanOption.neworder = "A";
						break;
				}			
		
				// Here else-if is used, so call wins over put and buy wins over sell if both were
				// checked.
				if(OptCall.Checked == true)
				{
					aTaiwanOption.cp = "C";
				}
				else if (OptPut.Checked == true)
				{
					aTaiwanOption.cp = "P";
				}
				aTaiwanOption.qty = textBoxOptionQuantity.Text;

				if(radioButtonBuyOpt.Checked == true)
				{
					aTaiwanOption.ps = "B";
				}
				else if(radioButtonSellOpt.Checked == true)
				{
					aTaiwanOption.ps = "S";
				}

				aTaiwanOption.orddt = gDT.ToString("yyyy/MM/dd");
				aTaiwanOption.company = mCompany;
				// The order object always carries actip "0". The risk check below builds its own
				// ACTIP from the characters after the seventh in mACTNO.
				aTaiwanOption.actip = "0";
				aTaiwanOption.login = "bos";
				aTaiwanOption.Operator = "bos";
				try
				{
                    if (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck)
                    {
                        string ACTNO = mACTNO.Substring(0, 7);
                        string ACTIP = "";
                        if (mACTNO.Length > 7)
                        {
                            ACTIP = mACTNO.Substring(7, 3);
                        }

                        string COMNO = aTaiwanOption.comno;
                        string COMYM = aTaiwanOption.comym;
                        string QTY = aTaiwanOption.qty;
                        string UTPRICE = aTaiwanOption.utprice;
                        string PS = aTaiwanOption.ps;
                        string STKPRICE = aTaiwanOption.stkprice;
                        string CP = aTaiwanOption.cp;
                        string sMessage = "";

                        if (DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(ACTNO, ACTIP, COMNO, COMYM, QTY, UTPRICE, PS, STKPRICE, CP, ref sMessage))
                        {
                        }
                        else
                        {
                            MessageBox.Show("送單風控 : 失敗 " + sMessage);
                            WriteLogFile("送單風控 : 失敗 " + sMessage);

                            buttonOptionOrder.Text = "直接送出";
                            buttonOptionOrder.Enabled = true;
                            this.fsButton8.Text = "直接送出";
                            this.fsButton8.Enabled = true;
                            return;
                        }
                    
                    }

					// On the FSPRO_API channel SendMessage is never called. The order is encoded
					// as a pipe-separated string and handed to the event instead.
					if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.FSPRO_API)
					{
						string sSendMessage = "";
						string OMS_LOGIN = Jalnotec.Client.ClientLogin.CurrentClientLogin.OMS_Login;
                        // Fields are joined by "|" in this order: 2, OMS login, account, company,
                        // product+cp+strike, month, MKT or LMT, price, quantity, side, mOptions,
                        // time in force, open/close, then "   N|$". For example, product P, call,
                        // strike 17000, limit 85, quantity 2, buy, DAY and 新倉 give
                        // "…|PC17000|month|LMT|85|2|B|mOptions|tifROD|peOpen|   N|$".
                        sSendMessage = sSendMessage + "2" + "|" + OMS_LOGIN + "|";
                        sSendMessage = sSendMessage + mACTNO + "|";
                        sSendMessage = sSendMessage + mCompany + "|";
                        // Product, call/put letter and strike are joined with no separator between
                        // them, so they form one field.
                        sSendMessage = sSendMessage + aTaiwanOption.comno + aTaiwanOption.cp + aTaiwanOption.stkprice + "|";
                        sSendMessage = sSendMessage + aTaiwanOption.comym + "|";
                        if (aTaiwanOption.ordtype == "1")
						{	
							sSendMessage = sSendMessage + "MKT|";
							sSendMessage = sSendMessage + "0|";
						}
						else
						{
							sSendMessage = sSendMessage + "LMT|";
							sSendMessage = sSendMessage + aTaiwanOption.utprice + "|";
						}
						
						sSendMessage = sSendMessage + aTaiwanOption.qty + "|";

						//B or S
						if (aTaiwanOption.ps == "B")
						{
							sSendMessage = sSendMessage + "B|";
						}
						else if (aTaiwanOption.ps == "S")
						{
							sSendMessage = sSendMessage + "S|";
						}

						sSendMessage = sSendMessage + "mOptions|";
						
						// On this channel DAY is sent as tifROD, while the HTTP path encodes it as
						// "0".
						switch(comboBoxOrderMode.Text)
						{
							case "DAY":
								sSendMessage = sSendMessage + "tifROD|";
								break;
							case "IOC":
								sSendMessage = sSendMessage + "tifIOC|";
								break;
							case "FOK":
								sSendMessage = sSendMessage + "tifFOK|";
								break;
						}

                        // Only 新倉 and 平倉 are mapped here. 自動 adds no open/close field, so the
                        // string has one field fewer before "   N|$".
                        switch (this.comboNewOrder.Text)
                        {
                            case "新倉":
                                sSendMessage = sSendMessage + "peOpen|";
                                break;
                            case "平倉":
                                sSendMessage = sSendMessage + "peClose|";
                                break;
                        }												

						sSendMessage = sSendMessage + "   N|$";
						// The message is handed to SendOrder_API_Event asynchronously, so no result is checked.
						// When SendOrder_API_Event is null nothing is sent and no message is shown.
						if (SendOrder_API_Event != null)
						{
							SendOrder_API_Event.BeginInvoke(sSendMessage, null, null);
						}
						// The buttons are reset here because this path returns early and never
						// reaches the reset at the end of the method.
						buttonOptionOrder.Text = "直接送出";
						buttonOptionOrder.Enabled = true;
						this.fsButton8.Text = "直接送出";
						this.fsButton8.Enabled = true;
						return;
					}

					aTaiwanOption.SendMessage();

					if (aTaiwanOption.rtn != "1")
					{
						MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", aTaiwanOption.status), "下單失敗",
							MessageBoxButtons.OK, MessageBoxIcon.Stop,
							MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", ex.Message), "下單失敗");
					WriteLogFile("下單失敗 " + ex.Message);
					buttonOptionOrder.Text = "直接送出";
					buttonOptionOrder.Enabled = true;
					this.fsButton8.Text = "直接送出";
					this.fsButton8.Enabled = true;
				}
			}
			// Successful sends, failed rtn values and both catch blocks all reach this reset.
			buttonOptionOrder.Text = "直接送出";
			buttonOptionOrder.Enabled = true;
			this.fsButton8.Text = "直接送出";
			this.fsButton8.Enabled = true;
		}

		/// <summary>
		/// Both buttons are disabled and relabelled before the thread starts, so neither accepts
		/// clicks until sendOrderOPT sets them back.
		/// </summary>
		private void buttonOptionOrder_Click(object sender, System.EventArgs e)
		{
			this.buttonOptionOrder.Text = "送出中...";
			this.buttonOptionOrder.Enabled = false;
			this.fsButton8.Text = "送出中...";
			this.fsButton8.Enabled = false;
			// A worker thread hands the order work back to the UI thread, which owns the controls.
			// OrderTimer starts at the same moment.
			thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(sendOrderOPT));
			thdTemp.Start();
			this.OrderTimer.Start();
		}

		/// <summary>
		/// The price box keeps its text while it is disabled. Validation and sending skip that text
		/// whenever market price is checked.
		/// </summary>
		private void checkBoxOptionMarketPrice_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxOptionMarketPrice.Checked == true)
			{
				textBoxOptionPrice.Enabled = false;
			}
			else
			{
				textBoxOptionPrice.Enabled = true;
			}
		}
	}
}
