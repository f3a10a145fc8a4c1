/*
 * Validates a Taiwan futures order entered on this control and sends it by one of three routes.
 * Clicking the order button disables both order buttons and starts sendOrderTIM on a worker
 * thread, which re-invokes itself on the UI thread. There it checks the inputs, may show a
 * confirmation dialog, and runs the RMCheck risk check when required. Stop orders are raised
 * through SpecOrderEvent. Non-spread orders on the direct TaiFex channel become a pipe-delimited
 * message raised through SendOrder_API_Event. Everything else is filled into a TaiwanFutureOrder
 * message and posted with SendMessage. Each early return puts both buttons back to 下單 and enables
 * them.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

using Jalnotec.Stocks;
using DALREBEX.GALDELOR;
using Jalnotec.Client;
using Jalnotec.Messages;
using DALREBEX.GALDELOR.RM;
using Jalnotec.Common;
namespace Jalnotec.Order
{
	/// <summary>
	/// UCMandateRensaren_Small 的摘要描述。
	/// </summary>
	public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Captured once when the control is created, so the orddt and T1 fields set later carry
		/// that moment, while T01 to T03 in the URL are computed at send time.
		/// </summary>
		private DateTime gDT = System.DateTime.Now;







		/// <summary>
		/// Runs the whole order pipeline in this order: user level, field validation, spread and
		/// stop checks, optional confirmation, risk check, then routing. Each rejection restores
		/// the buttons before returning.
		/// </summary>
		private void sendOrderTIM()
		{
			// Started on a worker thread; controls and dialogs belong to the UI thread.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(sendOrderTIM));
				return;
			}
			// When UserLvlCheck returns false, the buttons are restored and nothing further
			// happens here.
			bool UserLvlResult = UserLvlCheck();
			if(!UserLvlResult) 
			{
				btnOrder.Text = "下單";
				btnOrder.Enabled=true;
				fsButton3.Text = "下單";
				fsButton3.Enabled=true;
				return;
			}

			//check enough data
			if(textBoxTaiwanFutureQuantity.Text=="" || comboBoxTaiwanFutureName.Text=="" || comboBoxTaiwanFutureMonth.Text=="")
			{
				MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
				textBoxTaiwanFutureQuantity.Focus();
				btnOrder.Text = "下單";
				btnOrder.Enabled=true;
				fsButton3.Text = "下單";
				fsButton3.Enabled=true;
				return;
			}
			// A price is required only when the market-price box is unchecked; quantity, product
			// and near month were already required above.
			if(checkBoxTaiwanFutureMarketPrice.Checked==false && textBoxTaiwanFuturePrice.Text=="")
			{
				MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
				textBoxTaiwanFuturePrice.Focus();
				btnOrder.Text = "下單";
				btnOrder.Enabled=true;
				fsButton3.Text = "下單";
				fsButton3.Enabled=true;
				return;
			}
			// checkBox2 selects spread mode, which needs a far month set later than the near
			// month.
			if(checkBox2.Checked==true)
			{
				if(comboBoxTaiwanFutureMonth2.Text=="")
				{
					MessageBox.Show("所填入下單資訊不正確(遠月份為空值)，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
					comboBoxTaiwanFutureMonth2.Focus();
					btnOrder.Text = "下單";
					btnOrder.Enabled=true;
					fsButton3.Text = "下單";
					fsButton3.Enabled=true;
					return;
				}
				// Months are compared as integers, so non-numeric text throws FormatException
				// here. For example, near 202409 and far 202406 gives 202409 >= 202406, which is
				// rejected; equal months are rejected too.
				if(Convert.ToInt32(comboBoxTaiwanFutureMonth.Text) >= Convert.ToInt32(comboBoxTaiwanFutureMonth2.Text))
				{
					MessageBox.Show("所填入下單資訊不正確(近遠月設定錯誤)，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
					btnOrder.Text = "下單";
					btnOrder.Enabled=true;
					fsButton3.Text = "下單";
					fsButton3.Enabled=true;
					comboBoxTaiwanFutureMonth.Focus();
					return;
				}


			}

			// radioButton1 is the stop (PMF stop-limit) mode, which needs both a trigger price and
			// an order price, even if the market-price box is checked.
			if(radioButton1.Checked) //停損
			{
				if(FutureStopPrice.Text=="") 
				{
					MessageBox.Show("所填入下單資訊不正確(觸發價為空值)，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
					btnOrder.Text = "下單";
					btnOrder.Enabled=true;
					fsButton3.Text = "下單";
					fsButton3.Enabled=true;
					FutureStopPrice.Focus();
					return;
				}
				if(textBoxTaiwanFuturePrice.Text=="")
				{
					MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
					btnOrder.Text = "下單";
					btnOrder.Enabled=true;
					fsButton3.Text = "下單";
					fsButton3.Enabled=true;
					return;
				}
				if(radioButtonBuy.Checked)
				{
					// For a buy stop, the order price must be at least the trigger. With trigger
					// 17000, a price of 16990 is rejected and 17000 passes. For a sell, the price
					// must not exceed the trigger.
					if(Convert.ToDouble(textBoxTaiwanFuturePrice.Text) < Convert.ToDouble(FutureStopPrice.Text) )
					{
						MessageBox.Show("買(Buy)單停損委託價格須大於等於觸發價格，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
						btnOrder.Text = "下單";
						btnOrder.Enabled=true;
						fsButton3.Text = "下單";
						fsButton3.Enabled=true;
						textBoxTaiwanFuturePrice.Focus();
						return;
					}
				}
				else
				{
					if(Convert.ToDouble(textBoxTaiwanFuturePrice.Text) > Convert.ToDouble(FutureStopPrice.Text) )
					{
						MessageBox.Show("賣(Sell)單停損委託價格須小於等於觸發價格，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
						btnOrder.Text = "下單";
						btnOrder.Enabled=true;
						fsButton3.Text = "下單";
						fsButton3.Enabled=true;
						textBoxTaiwanFuturePrice.Focus();
						return;
					}
				}
			}

			#region ------顯示下單確認畫面------

			// FCHK turns the confirmation dialog on; when it is unchecked, the order proceeds
			// without asking.
			if(FCHK.Checked)
			{
				string DisplayBuySell;
				if(radioButtonBuy.Checked)
				{
					DisplayBuySell =" (買Buy) ";
				}
				else
				{
					DisplayBuySell =" (賣Sell) ";
				}
				#region 多行字串處理
				string DisplayCheckWord = "";
				// The first line of the prompt depends on market versus limit and single versus
				// spread; the market variants add a warning line.
				if(checkBoxTaiwanFutureMarketPrice.Checked)
				{
					if(!checkBox2.Checked)
						DisplayCheckWord = "是否送出委託單" + DisplayBuySell + "？" + "\n請注意！此筆為市價單！";
					else
						DisplayCheckWord = "是否送出價差單？" + "\n請注意！此筆為市價單！" ;
				}
				else
				{
					if(!checkBox2.Checked)
						DisplayCheckWord = "是否送出委託單" + DisplayBuySell + "？" ;
					else
						DisplayCheckWord = "是否送出價差單？";
				}

				// Single orders show product, month and lots on one line; spreads show the near
				// and far months as "near / far".
				if(!checkBox2.Checked)
				{
					DisplayCheckWord = DisplayCheckWord + "\n\n" + labComShow.Text + " " + comboBoxTaiwanFutureMonth.Text;
					DisplayCheckWord = DisplayCheckWord + "  " + textBoxTaiwanFutureQuantity.Text + " 口";
				}
				else
				{
					DisplayCheckWord = DisplayCheckWord + "\n\n" + labComShow.Text ;
					DisplayCheckWord = DisplayCheckWord + "\n\n" + comboBoxTaiwanFutureMonth.Text + " / " + comboBoxTaiwanFutureMonth2.Text;
					DisplayCheckWord = DisplayCheckWord + " " + textBoxTaiwanFutureQuantity.Text + " 口";
				}

				// For non-market orders, the type line names only limit or stop. In a spread, the
				// price box is shown as the price difference.
				if(!checkBoxTaiwanFutureMarketPrice.Checked)
				{
					if(radioButton4.Checked)
						DisplayCheckWord += "\n\n" +"委託別:限價單LMT";
					else if(radioButton1.Checked)
						DisplayCheckWord += "\n\n" +"委託別:PMF停損單PSWL";

					if(TIMDtY.Checked==true)
						DisplayCheckWord += "(當沖)";

					if(!checkBox2.Checked)
					{
						DisplayCheckWord = DisplayCheckWord +  "\n\n" + "委託價:" + textBoxTaiwanFuturePrice.Text;
						if (radioButton1.Checked)
							DisplayCheckWord = DisplayCheckWord +  "\n\n" + "停損價:" + FutureStopPrice.Text;
					}
					else
					{
						DisplayCheckWord = DisplayCheckWord +  "\n\n" + "委託價差:" + textBoxTaiwanFuturePrice.Text;
					}
				}
				else if(checkBoxTaiwanFutureMarketPrice.Checked)
				{
					DisplayCheckWord += "\n\n" + "委託別:市價單MKT";

					if(TIMDtY.Checked==true)
						DisplayCheckWord += "(當沖)";

				}
				#endregion
				MsgForm DisplayCheckMsgForm = new Jalnotec.Order.MsgForm(DisplayCheckWord);
				string DisplayCheck_BS_Key;
				if(radioButtonBuy.Checked) DisplayCheck_BS_Key = "B"; else DisplayCheck_BS_Key = "S";
				// FormShow gets "B" or "S" from the buy/sell choice. A false result cancels the
				// order with the buttons restored.
				bool DisplayCheckYN = DisplayCheckMsgForm.FormShow(DisplayCheck_BS_Key);
	
				if(!DisplayCheckYN) 
				{					
					btnOrder.Text = "下單";
					btnOrder.Enabled=true;
					fsButton3.Text = "下單";
					fsButton3.Enabled=true;
					return;
				}

			}

			#endregion 結束確認畫面


			#region ------RM風控------


			// The account is the first 7 characters of mACTNO, so a shorter value throws here. The
			// sub-account is the next 3 characters when mACTNO is longer than 7. The order type is
			// always sent as "0" and day trade as "N", whatever the form shows.
			if(RMCheck.needRMCheck)
			{
				//帳號
				string RM_account = mACTNO.Substring(0, 7);
				//子帳號
				string RM_sub_account = "";
				if (mACTNO.Length > 7)
					RM_sub_account = mACTNO.Substring(7, 3);
				//商品id
				string RM_product_id = comboBoxTaiwanFutureName.Text;
				//月份
				string RM_contact_month = comboBoxTaiwanFutureMonth.Text;
				//口數
				string RM_qty = textBoxTaiwanFutureQuantity.Text;
				//價格
				string RM_price = textBoxTaiwanFuturePrice.Text;
				//買賣別
				string RM_bs_flag = "B";
				if (radioButtonBuy.Checked) RM_bs_flag = "B"; else RM_bs_flag = "S";
				//委託別
				string RM_type = "0";
				//當沖
				string RM_is_day_trade = "N";

				string RM_rejectStr = "";
				// On rejection, the reason filled into RM_rejectStr is both shown to the user and
				// written to the log.
				bool RM_CheckOrderRight_TISC001 = RMCheck.CheckOrderRight_TISC001(RM_account, RM_sub_account, RM_product_id, RM_contact_month, RM_qty, RM_price, RM_bs_flag, RM_type, RM_is_day_trade, ref RM_rejectStr);

				if (!RM_CheckOrderRight_TISC001)
				{
					MessageBox.Show("送單風控 : 失敗 " + RM_rejectStr);
					WriteLogFile("送單風控 : 失敗 " + RM_rejectStr);
					btnOrder.Text = "下單";
					btnOrder.Enabled=true;
					fsButton3.Text = "下單";
					fsButton3.Enabled=true;
					return;
				}
			}

			#endregion 結束RM驗證

			#region ------設定Socket-------
			// Stop orders go only to the handler in SpecOrderEvent and return here, so they never pass the
			// direct-channel or web-service paths below; if SpecOrderEvent is null the order is silently not
			// sent, though the buttons are still re-enabled.
			if(radioButton1.Checked) //1. 停損：改送 stop quote
			{
				// Builds the quote key for the stop request from the product and two slices of the
				// month text, and attaches the order price.
				QuotationBoard code =new QuotationBoard("","台期");
				// Assumes the month text is at least 6 characters: one character from index 3 and
				// two from index 4 become the quote key, so a shorter month throws
				// ArgumentOutOfRangeException here.
				string TIMMonthQuote = comboBoxTaiwanFutureMonth.Text.Substring(3,1);
				string TIMDayQuote =comboBoxTaiwanFutureMonth.Text.Substring(4,2);
				code.AddFutureKey("TIM",comboBoxTaiwanFutureName.Text,"N",TIMMonthQuote,TIMDayQuote,"0");
				code.OrderPrice = textBoxTaiwanFuturePrice.Text;

				string bs;
				if(radioButtonBuy.Checked)	
				{
					bs= "B";
				}
				else
				{
					bs= "S";
				}

				string ordertype;
				ordertype="0";
				// Maps time-in-force to DAY→0, FOK→1, IOC→2; any other text keeps the default "0".
				switch(TIMOrderMode.Text)
				{
					case "DAY":
						ordertype="0";
						break;
					case "IOC":
						ordertype="2";
						break;
					case "FOK":
						ordertype="1";
						break;
				}


				string rolled;
				rolled="N";
				// TIMDtN is tested after TIMDtY, so if both were checked the value would end as
				// "N".
				if(TIMDtY.Checked==true) rolled="Y";
				if(TIMDtN.Checked==true) rolled="N";

				DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec002_StopLimit _condition_spec = new DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec002_StopLimit();
				_condition_spec.orderPrice = Convert.ToDouble(textBoxTaiwanFuturePrice.Text);
				_condition_spec.triggerPrice = Convert.ToDouble(FutureStopPrice.Text);

				// BeginInvoke queues the handler asynchronously, so the buttons are restored
				// without waiting for the result.
				if (SpecOrderEvent != null)
					SpecOrderEvent.BeginInvoke(code, bs, textBoxTaiwanFutureQuantity.Text, ordertype, "Y", rolled, mACTNO, mCompany, DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.RensarenFutureStopLimit, _condition_spec, null, null);

				btnOrder.Text = "下單";
				btnOrder.Enabled=true;
				fsButton3.Text = "下單";
				fsButton3.Enabled=true;

				return;
			}
			#endregion

			#region 台期期貨證券直連委託--2010/01/06
			// The direct route is used only for the deal-socket channel, non-spread orders, and
			// products for which OrderCHK returns a non-empty value. All other orders fall through
			// to the web-service path below.
			if(DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.ChanelForDealSocket  && checkBox2.Checked==false && OrderCHK.GetOrderValuesByKey(comboBoxTaiwanFutureName.Text)!="")//2. 範例5.11.1期貨下單
			{
				string Msg="";  
				string Comp = Jalnotec.Client.ClientLogin.CurrentClientLogin.OMS_Login; //營業員帳號
				// Fields are joined with "|" in fixed order: leading "2", the OMS login, account,
				// company, product, month, price type and price, lots, side, "mFutures",
				// time-in-force, day-trade flag, then the closing field and "$".
				Msg = Msg + "2|" + Comp + "|";
				//帳號
				Msg = Msg + mACTNO + "|";
				//公司
				Msg = Msg + mCompany + "|";
				//商品
				Msg = Msg + comboBoxTaiwanFutureName.Text + "|";
				//到期月份
				Msg = Msg + comboBoxTaiwanFutureMonth.Text + "|";
				// Market orders send MKT with a price of 0; limit orders send LMT with the price
				// box text.
				if(checkBoxTaiwanFutureMarketPrice.Checked==true)
				{
					Msg +="MKT|";
					Msg +="0|";
				}
				else
				{
					Msg +="LMT|";
					//價格
					Msg +=textBoxTaiwanFuturePrice.Text+"|";
				}

				//口數
				Msg += textBoxTaiwanFutureQuantity.Text + "|";
				if(radioButtonBuy.Checked)
					Msg +="B|";   //買賣別
				else
					Msg +="S|";	//買賣別
				
				Msg +="mFutures|";

				// If the mode text matches none of the three cases, no time-in-force field is
				// appended.
				switch(TIMOrderMode.Text)
				{
					case "DAY":
						Msg +="tifROD|";
						break;
					case "IOC":
						Msg +="tifIOC|";
						break;
					case "FOK":
						Msg +="tifFOK|";
						break;
				}

				// Day trade appends "peRolled" and non-day-trade appends "N"; if neither radio
				// button is checked, no field is added.
				if(TIMDtY.Checked==true) 
					Msg +="peRolled|";
				else if(TIMDtN.Checked==true)
					Msg +="N|";

				Msg +="   N|$";
				
				if (SendOrder_API_Event != null)
					SendOrder_API_Event.BeginInvoke(Msg, null, null);
				btnOrder.Text = "下單";
				btnOrder.Enabled = true;
				fsButton3.Text = "下單";
				fsButton3.Enabled = true;
				return;
			}
			#endregion 台期期貨證券直連委託--2010/01/06

			#region ------Secs送單程序------


			// Web-service path, which also carries every spread order and the CA subject details
			// of this control.
			Jalnotec.Messages.TaiwanFutureOrder TaiwanFutureOrder = new Jalnotec.Messages.TaiwanFutureOrder();
			TaiwanFutureOrder.PRF_CA_CN = this.PRF_CA_CN;
			TaiwanFutureOrder.PRF_CA_SUBJECT = this.PRF_CA_SUBJECT;

			#region 送單時間計算
			// The three timestamps share one zero-padded millisecond string, while each formats
			// its own DateTime.Now reading; 5 ms becomes ".005".
			string MilliSecondTIM = "";
			MilliSecondTIM = DateTime.Now.Millisecond.ToString();
			MilliSecondTIM =  MilliSecondTIM.PadLeft(3,'0');
			string TIMT1 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + MilliSecondTIM; 
			string TIMT2 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + MilliSecondTIM; 
			string TIMT3 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + MilliSecondTIM; 
			#endregion


			TaiwanFutureOrder.sendURL=this.msendURL+ "/GLProject/processTIMOrderAll.aspx?&vip="+ClientLogin.CurrentClientLogin.UserIP+"&UK="+mUK+"&ap=N&app=MyOption&T01="+TIMT1+"&T02="+TIMT2+"&T03="+TIMT3;


			TaiwanFutureOrder.actno=mACTNO;
			TaiwanFutureOrder.actname=mUserName;
			TaiwanFutureOrder.command="0";
			// The ordtype value is "1" for market with a unit price of 0, and "2" for limit with
			// the price box text.
			if(checkBoxTaiwanFutureMarketPrice.Checked==true)
			{
				TaiwanFutureOrder.ordtype="1";
				TaiwanFutureOrder.utprice="0";
			}
			else
			{
				TaiwanFutureOrder.ordtype="2";
				TaiwanFutureOrder.utprice=textBoxTaiwanFuturePrice.Text;
			}

			TaiwanFutureOrder.comno=comboBoxTaiwanFutureName.Text;
			TaiwanFutureOrder.stkprice="";
			TaiwanFutureOrder.offset="";
			TaiwanFutureOrder.comym=comboBoxTaiwanFutureMonth.Text;
			TaiwanFutureOrder.qty=textBoxTaiwanFutureQuantity.Text;
			if(radioButtonBuy.Checked)
				TaiwanFutureOrder.ps="B";
			else
				TaiwanFutureOrder.ps="S";
			TaiwanFutureOrder.orddt = gDT.ToString("yyyy/MM/dd");
			TaiwanFutureOrder.company=mCompany;
			TaiwanFutureOrder.actip="0";
			TaiwanFutureOrder.login="bos";
			TaiwanFutureOrder.Operator="bos";
			TaiwanFutureOrder.T1  = gDT.ToString("yyyy/MM/dd HH:mm:ss");
			TaiwanFutureOrder.neworder="Y";
			if(TIMDtY.Checked==true) TaiwanFutureOrder.dtover="Y";
			if(TIMDtN.Checked==true) TaiwanFutureOrder.dtover="N";
			// Spreads use the code "6" and repeat the product on the second leg with the far
			// month. Buy means sell the near month and buy the far month, for example near S
			// 202406 with far B 202409. Sell reverses both legs.
			if(checkBox2.Checked==false) 
				TaiwanFutureOrder.spread="N";
			else
			{
				TaiwanFutureOrder.spread="6";
				TaiwanFutureOrder.comno2 = comboBoxTaiwanFutureName.Text;
				TaiwanFutureOrder.comym2= comboBoxTaiwanFutureMonth2.Text;
				TaiwanFutureOrder.stkprice2="";
				TaiwanFutureOrder.cp2="";
				if(radioButtonBuy.Checked)
				{
					TaiwanFutureOrder.ps="S";
					TaiwanFutureOrder.ps2  = "B";
				}
				else
				{
					TaiwanFutureOrder.ps = "B";
					TaiwanFutureOrder.ps2 = "S";
				}
			}
			// The "opens" value uses the same mapping as the stop path; unmatched text leaves it
			// unset.
			switch(TIMOrderMode.Text)
			{
				case "DAY":
					TaiwanFutureOrder.opens="0";
					break;
				case "IOC":
					TaiwanFutureOrder.opens="2";
					break;
				case "FOK":
					TaiwanFutureOrder.opens="1";
					break;
			}

			// A send failure is reported to the user; the buttons are reset either way.
			try
			{
				TaiwanFutureOrder.SendMessage();
			}
			catch(Exception ex)
			{
				MessageBox.Show("委託送出失敗，請確認！\n" + ex.Message,"送單錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
				btnOrder.Text = "下單";
				btnOrder.Enabled=true;
				fsButton3.Text = "下單";
				fsButton3.Enabled=true;
			}
			// Runs after both success and a caught failure, so the buttons are restored in either
			// case.
			btnOrder.Text = "下單";
			btnOrder.Enabled=true;
			fsButton3.Text = "下單";
			fsButton3.Enabled=true;
			#endregion
		}


		/// <summary>
		/// Shows 傳送 on both buttons and disables them, so a second click cannot start another send
		/// while one is running.
		/// </summary>
		private void btnOrder_Click(object sender, System.EventArgs e)
		{
			btnOrder.Text = "傳送"; 
			fsButton3.Text = "傳送";
			btnOrder.Enabled=false;
			fsButton3.Enabled=false;

			// The order starts on a new thread and sendOrderTIM invokes itself onto the UI thread;
			// every exit path must re-enable both buttons, because only it restores them after this
			// handler disables them.
			thdTemp = new Thread(new ThreadStart(this.sendOrderTIM));		
			thdTemp.Start();			
			OrderTimer.Start();
		}



		/// <summary>
		/// Only the enabled state changes; the price text stays in the box, and the stop path still
		/// reads and validates it.
		/// </summary>
		private void checkBoxTaiwanFutureMarketPrice_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxTaiwanFutureMarketPrice.Checked)
			{
				textBoxTaiwanFuturePrice.Enabled=false;
			}
			else
			{
				textBoxTaiwanFuturePrice.Enabled=true;
			}
		}


		public void dataGridReport_MouseUp(int Key,String ordno)
		{

		}

	}
}
