/*
 * Builds a Taiwan futures order, either single-month or a two-month spread, from the form's
 * controls, sends it through TaiwanFutureOrder, and records the outcome as rows at the top of
 * dtReports. btnOrder_Click disables both order buttons, starts sendOrderTIM on a new thread and
 * starts OrderTimer. sendOrderTIM then moves onto the control's thread, validates the inputs, may
 * show a MsgForm confirmation, fills the order object and calls SendMessage. The returned rtn
 * decides whether pending rows or failure rows are added, and SendOrderEvent is raised afterwards.
 * The market-price checkbox handler keeps the price box disabled while a market order is chosen.
 */
namespace Jalnotec.Order
{
	using System;
	using System.Data;
	using System.Timers;
	using System.Windows.Forms;
	using System.Threading;
	using fsButton;
	using Jalnotec.Client;
	using static Jalnotec.Client.ClientLogin;
	using Jalnotec.Messages;


	public partial class SimpleOrder : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Validates the order, optionally asks for confirmation, sends it, and records the result
		/// at the top of dtReports. Every exit path puts both order buttons back to "直接送出" and
		/// enabled, because btnOrder_Click disables them before starting this method. Started on a
		/// worker thread, it invokes itself onto the UI thread, which owns the controls and dtReports.
		/// </summary>
		private void sendOrderTIM()
		{
			// Invoke blocks the worker thread started by btnOrder_Click until this second call
			// returns, so all control reads and dtReports writes below run on the thread that owns
			// the controls.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(sendOrderTIM));
				return;
			}
			// When UserLvlCheck returns false, only the buttons are restored; no message box is
			// shown here.
			bool cBoolCheck = UserLvlCheck();
			if (!cBoolCheck)
			{
				this.btnOrder.Text = "直接送出";
				this.btnOrder.Enabled = true;
				this.fsButton3.Text = "直接送出";
				this.fsButton3.Enabled = true;
				return;
			}
			// Quantity, product and near month are only checked for being empty, not parsed, so
			// their text goes into the order object as typed.
			if (this.textBoxTaiwanFutureQuantity.Text == "" || this.comboBoxTaiwanFutureName.Text == "" || this.comboBoxTaiwanFutureMonth.Text == "")
			{
				MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.textBoxTaiwanFutureQuantity.Focus();
				this.btnOrder.Text = "直接送出";
				this.btnOrder.Enabled = true;
				this.fsButton3.Text = "直接送出";
				this.fsButton3.Enabled = true;
				return;
			}
			// A price is required only for limit orders; with market price checked the typed price
			// is ignored and utprice is later sent as "0".
			if (!(this.checkBoxTaiwanFutureMarketPrice.Checked) && this.textBoxTaiwanFuturePrice.Text == "")
			{
				MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.textBoxTaiwanFuturePrice.Focus();
				this.btnOrder.Text = "直接送出";
				this.btnOrder.Enabled = true;
				this.fsButton3.Text = "直接送出";
				this.fsButton3.Enabled = true;
				return;
			}
			// checkBox2 selects a spread order, which also needs a far month.
			if (this.checkBox2.Checked)
			{
				if (this.comboBoxTaiwanFutureMonth2.Text == "")
				{
					MessageBox.Show("所填入下單資訊不正確(遠月份為空值)，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.comboBoxTaiwanFutureMonth2.Focus();
					this.btnOrder.Text = "直接送出";
					this.btnOrder.Enabled = true;
					this.fsButton3.Text = "直接送出";
					this.fsButton3.Enabled = true;
					return;
				}
				// Both month texts are compared as integers, so the near month must be strictly
				// smaller; for example 202406 against 202409 passes, while equal months or a later
				// near month are rejected.
				if (System.Convert.ToInt32(this.comboBoxTaiwanFutureMonth.Text) >= System.Convert.ToInt32(this.comboBoxTaiwanFutureMonth2.Text))
				{
					MessageBox.Show("所填入下單資訊不正確(近遠月設定錯誤)，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.comboBoxTaiwanFutureMonth.Focus();
					this.btnOrder.Text = "直接送出";
					this.btnOrder.Enabled = true;
					this.fsButton3.Text = "直接送出";
					this.fsButton3.Enabled = true;
					return;
				}

			}
			//新的下單功能秀出確認畫面
			if (this.FCHK.Checked)
			{
				// The confirmation text is built from the same controls the order uses: a header
				// naming the side or a spread, with a market-order warning; then product label,
				// month or months and quantity; then order type, a 當沖 mark when TIMDtY is checked,
				// and the limit price or price spread.
				string cBuySell;
				if (this.radioButtonBuy.Checked)
				{
					cBuySell = " (買Buy) ";
				}
				else
				{
					cBuySell = " (賣Sell) ";
				}
				string ckChk = "";
				if (this.checkBoxTaiwanFutureMarketPrice.Checked)
				{
					if (!(this.checkBox2.Checked))
					{
						ckChk = "是否送出委託單" + cBuySell + "？\n請注意！此筆為市價單！";
					}
					else
					{
						ckChk = "是否送出價差單？\n請注意！此筆為市價單！";
					}

				}
				else
				{
					if (!(this.checkBox2.Checked))
					{
						ckChk = "是否送出委託單" + cBuySell + "？";
					}
					else
					{
						ckChk = "是否送出價差單？";
					}

				}
				if (!(this.checkBox2.Checked))
				{
					ckChk += "\n\n" + this.labComShow.Text + " " + comboBoxTaiwanFutureMonth.Text;
					ckChk += "  " + textBoxTaiwanFutureQuantity.Text + " 口";
				}
				else
				{
					ckChk += "\n\n" + this.labComShow.Text;
					ckChk += "\n\n" + comboBoxTaiwanFutureMonth.Text + " / " + comboBoxTaiwanFutureMonth2.Text + " " + textBoxTaiwanFutureQuantity.Text + " 口";
				}
				if (!(this.checkBoxTaiwanFutureMarketPrice.Checked))
				{
					ckChk += "\n\n委託別:限價單LMT";
					if (this.TIMDtY.Checked)
					{
						ckChk += "(當沖)";
					}
					if (!(this.checkBox2.Checked))
					{
						ckChk += "\n\n委託價:" + this.textBoxTaiwanFuturePrice.Text;
					}
					else
					{
						ckChk += "\n\n委託價差:" + this.textBoxTaiwanFuturePrice.Text;
					}

				}
				else if (this.checkBoxTaiwanFutureMarketPrice.Checked)
				{
					ckChk += "\n\n委託別:市價單MKT";
					if (this.TIMDtY.Checked)
					{
						ckChk += "(當沖)";
					}
				}
				// FormShow gets "B" or "S" for the chosen side; a false result means the user
				// declined, and the method stops before any order object is created.
				MsgForm frmMsg = new MsgForm(ckChk);
				string ckBuySell;
				if (this.radioButtonBuy.Checked)
				{
					ckBuySell = "B";
				}
				else
				{
					ckBuySell = "S";
				}
				bool cBxr = frmMsg.FormShow(ckBuySell);
				if (!cBxr)
				{
					this.btnOrder.Text = "直接送出";
					this.btnOrder.Enabled = true;
					this.fsButton3.Text = "直接送出";
					this.fsButton3.Enabled = true;
					return;
				}
			}

			// After SendMessage, the code below reads rtn, ordno, rectime and status from this
			// object to decide which rows to add and what they contain.
			TaiwanFutureOrder send = new TaiwanFutureOrder();
			send.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
			send.PRF_CA_CN = PRF_CA_CN;
			// The millisecond value is left-padded to three digits, so 7 becomes "007", and
			// appended to a second-resolution timestamp. All three timestamps reuse this one
			// millisecond string, while each reads DateTime.Now again for its date and time.
			string cMicrosecond = "";
			cMicrosecond = DateTime.Now.Millisecond.ToString();
			cMicrosecond = cMicrosecond.PadLeft(3, '0');
			string rT01 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + cMicrosecond;
			string rT02 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + cMicrosecond;
			string rT03 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + cMicrosecond;
			// The URL carries the user's IP from CurrentClientLogin, the UK value and the three
			// timestamps as query parameters.
			send.sendURL = this.msendURL + "/GLProject/processTIMOrderAll.aspx?&vip=" + CurrentClientLogin.UserIP + "&UK=" + this.mUK + "&ap=N&app=MyOption&T01=" + rT01 + "&T02=" + rT02 + "&T03=" + rT03;

			send.actno = this.mACTNO;
			send.actname = this.mUserName;
			send.command = "0";

			//市場抓取盤價方式就在這邊選擇
			if (this.checkBoxTaiwanFutureMarketPrice.Checked == true)
			{
				// ordtype "1" marks a market order priced "0", and "2" marks a limit order that
				// carries the typed price.
				send.ordtype = "1";
				send.utprice = "0";
			}
			else
			{
				send.ordtype = "2";
				send.utprice = this.textBoxTaiwanFuturePrice.Text;
			}

			send.comno = this.comboBoxTaiwanFutureName.Text;
			send.stkprice = "";
			send.offset = "";
			send.comym = this.comboBoxTaiwanFutureMonth.Text;
			send.qty = this.textBoxTaiwanFutureQuantity.Text;
			if (this.radioButtonBuy.Checked == true)
			{
				send.ps = "B";
			}
			else
			{
				send.ps = "S";
			}
			// orddt and T1 come from gDT, not from the clock. T1 has the form yyyy/MM/dd HH:mm:ss,
			// so Substring(11) below yields HH:mm:ss, which is joined to today's date to fill
			// orderTime.
			send.orddt = gDT.ToString("yyyy/MM/dd");
			send.company = mCompany;
			send.actip = "0";
			send.login = "bos";
			send.Operator = "bos";
			send.T1 = gDT.ToString("yyyy/MM/dd HH:mm:ss");
			send.neworder = "Y";

			// If neither TIMDtY nor TIMDtN is checked, dtover is not assigned here.
			if (this.TIMDtY.Checked == true)
			{
				send.dtover = "Y";
			}
			if (this.TIMDtN.Checked == true)
			{
				send.dtover = "N";
			}
			// spread "N" marks a single-month order and "6" marks a spread whose second leg is the
			// same product at the far month.
			if (this.checkBox2.Checked == false)
			{
				send.spread = "N";
			}
			else
			{
				send.spread = "6";
				send.comno2 = this.comboBoxTaiwanFutureName.Text;
				send.comym2 = this.comboBoxTaiwanFutureMonth2.Text;
				send.stkprice2 = "";
				send.cp2 = "";
				// The spread legs run opposite to the chosen side. Choosing buy sells the near
				// month (ps) and buys the far month (ps2), and choosing sell does the reverse.
				if (this.radioButtonBuy.Checked == true)
				{
					send.ps = "S";
					send.ps2 = "B";
				}
				else
				{
					send.ps = "B";
					send.ps2 = "S";
				}
			}
			// DAY, FOK and IOC map to "0", "1" and "2"; any other TIMOrderMode text leaves opens
			// unassigned.
			if (TIMOrderMode.Text == "DAY")
			{
				send.opens = "0";
			}
			else if (TIMOrderMode.Text == "FOK")
			{
				send.opens = "1";
			}
			else if (TIMOrderMode.Text == "IOC")
			{
				send.opens = "2";
			}
			try
			{
				// An exception from SendMessage or from the row building below goes to the catch,
				// which shows no message.
				send.SendMessage();
				// Only rtn "1" counts as accepted; every other value goes to the failure branch.
				if(send.rtn == "1")
				{
					// Rows are added only when the user's right for 單筆下單限IP is not WatchOnly. With
					// WatchOnly, an accepted order adds no row and SendOrderEvent is not raised.
					if (RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.單筆下單限IP) != SpecFuncRightLevel.WatchOnly)
					{

						// If dtReports already holds a row with this order number in status 委託成功,
						// no pending row is added. Spread rows store ordno with the suffix " 組",
						// so the lookup uses the same suffix.
						DataRow[] rows;
						if (send.spread == "N")
						{
							rows = this.dtReports.Select("ordno = '" + send.ordno + "' and status = '委託成功'");
						}
						else
						{
							rows = this.dtReports.Select("ordno = '" + send.ordno + " 組' and status = '委託成功'");
						}
						// The return skips the SendOrderEvent() call below, but the finally-style reset at the
						// end of the method is also skipped. The buttons therefore stay disabled
						// on this path.
						if( rows.Length > 0 )
						{
							return;
						}
					

						// The near-month or only leg is inserted at index 0 with a pending status.
						// ordtype is display text joining 市, 限, STP or SWL with 買 or 賣, so code
						// "2" with ps "S" gives 限賣, while Rordtype keeps the raw code.
						DataRow newRow;
						newRow = dtReports.NewRow();
						newRow["ReportTime"] = send.rectime;
						if (send.spread == "N")
						{
							newRow["ordno"] = send.ordno;
						}
						else
						{
							newRow["ordno"] = send.ordno + " 組";
						}
						newRow["comno"] = send.comno;
						// Substring(2) drops the first two characters of the month text, so 202406
						// becomes 2406.
						newRow["comym"] = send.comym.Substring(2);
						string RordTYPE;
						string ordtype = "";
						RordTYPE = "";
						if (send.ps == "B")
						{
							RordTYPE = "買";
						}
						if (send.ps == "S")
						{
							RordTYPE = "賣";
						}
						if (send.ordtype == "1")
						{
							ordtype = "市" + RordTYPE;
						}
						if (send.ordtype == "2")
						{
							ordtype = "限" + RordTYPE;
						}
						if (send.ordtype == "3")
						{
							ordtype = "STP" + RordTYPE;
						}
						if (send.ordtype == "4")
						{
							ordtype = "SWL" + RordTYPE;
						}
						newRow["ordtype"] = ordtype;
						newRow["Rordtype"] = send.ordtype;
						newRow["utprice"] = send.utprice;
						newRow["qty"] = send.qty;
						newRow["status"] = "委託處理中...";
						newRow["ps"] = send.ps;

						newRow["Del"] = "";
						newRow["Sub"] = "";
						newRow["stkprice"] = "";
						newRow["cp"] = "";
						newRow["opens"] = send.opens;
						newRow["command"] = "0";//0委託 1刪單 2改價 3改量
						newRow["cnt"] = "1";//0為跨月 1近月 2遠月
						newRow["TPrice"] = "0";//期貨每口帳面盈虧
						newRow["closeTRD"] = "N";//近月是否已平倉
						newRow["orderTime"] = System.DateTime.Now.ToString("yyyyMMdd") + send.T1.Substring(11);//用於定位下單時間
						newRow["spreadtype"] = send.spread;
						newRow["actno"] = send.actno;
						newRow["company"] = send.company;
						dtReports.Rows.InsertAt(newRow, 0);

						// The far-month leg is inserted at index 0 after the near leg, so it ends
						// up above it. Both legs share the suffixed ordno and differ in comno2,
						// comym2, ps2 and cnt. The spread == "N" test inside always takes the else
						// branch here.
						if (send.spread != "N")
						{
							newRow = dtReports.NewRow();
							newRow["ReportTime"] = send.rectime;
							if (send.spread == "N")
							{
								newRow["ordno"] = send.ordno;
							}
							else
							{
								newRow["ordno"] = send.ordno + " 組";
							}
							newRow["comno"] = send.comno2;
							newRow["comym"] = send.comym2.Substring(2);
							RordTYPE = "";
							ordtype = "";
							if (send.ps2 == "B")
							{
								RordTYPE = "買";
							}
							if (send.ps2 == "S")
							{
								RordTYPE = "賣";
							}
							if (send.ordtype == "1")
							{
								ordtype = "市" + RordTYPE;
							}
							if (send.ordtype == "2")
							{
								ordtype = "限" + RordTYPE;
							}
							if (send.ordtype == "3")
							{
								ordtype = "STP" + RordTYPE;
							}
							if (send.ordtype == "4")
							{
								ordtype = "SWL" + RordTYPE;
							}

							newRow["ordtype"] = ordtype;
							newRow["Rordtype"] = send.ordtype;
							newRow["utprice"] = send.utprice;
							newRow["qty"] = send.qty;
							newRow["status"] = "委託處理中...";
							newRow["ps"] = send.ps2;

							newRow["Del"] = "";
							newRow["Sub"] = "";
							newRow["stkprice"] = "";
							newRow["cp"] = "";
							newRow["opens"] = send.opens;
							newRow["command"] = "0";//0委託 1刪單 2改價 3改量
							newRow["cnt"] = "2";//0為跨月 1近月 2遠月
							newRow["TPrice"] = "0";//期貨每口帳面盈虧
							newRow["closeTRD"] = "N";//近月是否已平倉
							newRow["orderTime"] = System.DateTime.Now.ToString("yyyyMMdd") + send.T1.Substring(11);//用於定位下單時間
							newRow["spreadtype"] = send.spread;
							newRow["actno"] = send.actno;
							newRow["company"] = send.company;
							dtReports.Rows.InsertAt(newRow, 0);
						}
					
					}
				}
				else
				{
					// Failure rows are added whatever the WatchOnly right is, and without the
					// duplicate check used for accepted orders; ordno holds the literal 下單失敗.
					DataRow newRow;
					newRow = dtReports.NewRow();
					newRow["ReportTime"] = send.rectime;
					newRow["ordno"] = "下單失敗";
					newRow["comno"] = send.comno;
					newRow["comym"] = send.comym.Substring(2);
					string RordTYPE;
					string ordtype = "";
					RordTYPE = "";
					if (send.ps == "B")
					{
						RordTYPE = "買";
					}
					if (send.ps == "S")
					{
						RordTYPE = "賣";
					}
					if (send.ordtype == "1")
					{
						ordtype = "市" + RordTYPE;
					}
					if (send.ordtype == "2")
					{
						ordtype = "限" + RordTYPE;
					}
					if (send.ordtype == "3")
					{
						ordtype = "STP" + RordTYPE;
					}
					if (send.ordtype == "4")
					{
						ordtype = "SWL" + RordTYPE;
					}
					newRow["ordtype"] = ordtype;
					newRow["Rordtype"] = send.ordtype;
					newRow["utprice"] = send.utprice;
					newRow["qty"] = send.qty;
					// Codes other than "1" and "0" are turned into text by getRtnMessage together
					// with ordtype; for "0" the status text comes from the order object.
					if (send.rtn != "1" && send.rtn != "0")
					{
						newRow["status"] = this.getRtnMessage(send.ordtype, send.rtn);
					}
					else if (send.rtn == "0")
					{
						newRow["status"] = send.status;
					}
					else
					{
						newRow["status"] = send.status;
					}
					newRow["ps"] = send.ps;

					newRow["Del"] = "";
					newRow["Sub"] = "";
					newRow["stkprice"] = "";
					newRow["cp"] = "";
					newRow["opens"] = send.opens;
					newRow["command"] = "5";//0委託 1刪單 2改價 3改量 5下單失敗 
					newRow["cnt"] = "1";//0為跨月 1近月 2遠月
					newRow["TPrice"] = "0";//期貨每口帳面盈虧
					newRow["closeTRD"] = "Y";//下單失敗不需作改價改量刪單
					newRow["spreadtype"] = send.spread;
					newRow["orderTime"] = System.DateTime.Now.ToString("yyyyMMdd") + send.T1.Substring(11);//用於定位下單時間
					newRow["actno"] = send.actno;
					newRow["company"] = send.company;
					dtReports.Rows.InsertAt(newRow, 0);

					// For a spread, the far-month failure row is built the same way with the
					// second-leg fields and is inserted above the near-month row.
					if (send.spread != "N")
					{
						newRow = dtReports.NewRow();
						newRow["ReportTime"] = send.rectime;
						newRow["ordno"] = "下單失敗";
						newRow["comno"] = send.comno2;
						newRow["comym"] = send.comym2.Substring(2);
						RordTYPE = "";
						ordtype = "";
						if (send.ps2 == "B")
						{
							RordTYPE = "買";
						}
						if (send.ps2 == "S")
						{
							RordTYPE = "賣";
						}
						if (send.ordtype == "1")
						{
							ordtype = "市" + RordTYPE;
						}
						if (send.ordtype == "2")
						{
							ordtype = "限" + RordTYPE;
						}
						if (send.ordtype == "3")
						{
							ordtype = "STP" + RordTYPE;
						}
						if (send.ordtype == "4")
						{
							ordtype = "SWL" + RordTYPE;
						}
						newRow["ordtype"] = ordtype;
						newRow["Rordtype"] = send.ordtype;
						newRow["utprice"] = send.utprice;
						newRow["qty"] = send.qty;
						if (send.rtn != "1" && send.rtn != "0")
						{
							newRow["status"] = this.getRtnMessage(send.ordtype, send.rtn);
						}
						else if (send.rtn == "0")
						{
							newRow["status"] = send.status;
						}
						else
						{
							newRow["status"] = send.status;
						}
						newRow["ps"] = send.ps2;

						newRow["Del"] = "";
						newRow["Sub"] = "";
						newRow["stkprice"] = "";
						newRow["cp"] = "";
						newRow["opens"] = send.opens;
						newRow["command"] = "5";//0委託 1刪單 2改價 3改量 5下單失敗 
						newRow["cnt"] = "2";//0為跨月 1近月 2遠月
						newRow["TPrice"] = "0";//期貨每口帳面盈虧
						newRow["closeTRD"] = "Y";//下單失敗不需作改價改量刪單
						newRow["spreadtype"] = send.spread;
						newRow["orderTime"] = System.DateTime.Now.ToString("yyyyMMdd") + send.T1.Substring(11);//用於定位下單時間
						newRow["actno"] = send.actno;
						newRow["company"] = send.company;
						dtReports.Rows.InsertAt(newRow, 0);
					}
					// OrderStatus takes the status of the last inserted row, which is the
					// far-month leg for a spread; both legs get the same status text.
					OrderStatus = newRow["status"].ToString();
				}
                // SendOrderEvent is raised only for users who are not WatchOnly, and only when it has been
                // assigned. A failed send still reaches this call.
                if (RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.單筆下單限IP) != SpecFuncRightLevel.WatchOnly && SendOrderEvent!=null)
				{
					SendOrderEvent();
				}

			}
			catch (Exception)
			{
				// After this reset, execution continues past the catch to the same reset below.
				this.btnOrder.Text = "直接送出";
				this.btnOrder.Enabled = true;
				this.fsButton3.Text = "直接送出";
				this.fsButton3.Enabled = true;

			}
			// This reset is reached after an accepted send, after failure rows are added, and
			// after a caught exception.
			this.btnOrder.Text = "直接送出";
			this.btnOrder.Enabled = true;
			this.fsButton3.Text = "直接送出";
			this.fsButton3.Enabled = true;
		}

		/// <summary>
		/// Both buttons are disabled before the worker starts, so a second click cannot begin
		/// another send while this one runs. thdTemp is replaced by the new thread, and OrderTimer
		/// is started right after it.
		/// </summary>
		private void btnOrder_Click(object sender, System.EventArgs e)
		{
			this.btnOrder.Text = "送出中...";
			this.fsButton3.Text = "送出中...";
			this.btnOrder.Enabled = false;
			this.fsButton3.Enabled = false;
			// sendOrderTIM is started on its own thread and invokes itself onto the UI thread.
			thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(sendOrderTIM));
			thdTemp.Start();
			OrderTimer.Start();
		}


		/// <summary>
		/// Disables the price box while market price is checked and enables it otherwise; the
		/// return only skips the re-enable line.
		/// </summary>
		private void checkBoxTaiwanFutureMarketPrice_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxTaiwanFutureMarketPrice.Checked == true)
			{
				textBoxTaiwanFuturePrice.Enabled = false;
				return;
			}
			textBoxTaiwanFuturePrice.Enabled = true;
		}

		public void dataGridReport_MouseUp(int Key, string ordno)
		{
		}
	}
}
