/*
 * Handles keyboard, focus and check events for the option order's two legs, fills strike lists
 * from month input, maps order result codes to messages and resets the entry panels. When
 * checkBoxOptionMin is checked, changes to leg 1's side or call/put go through
 * comboBoxSpreadTypeCPChk into leg 2, and changes to leg 2 come back through
 * comboBoxSpreadTypeCPChk2; comboBoxSpreadType picks the pairing rule. Month text is normalized by
 * OptcomymChk.ComYmClickCHK and strikes come from OptcomymChk.ComboXmlString as a comma-separated
 * string. secTimer keeps the whole control disabled until XMLLoadChk reaches 1, then applies the
 * newest queued quote.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.UI;

namespace Jalnotec.Order
{
	public partial class SimpleOrder : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Validates and normalizes the leg 1 month when focus leaves it, then rebuilds the leg 1
		/// strike list for that month, call/put and upper-cased option name. In combination mode it
		/// also prepares leg 2 according to the spread type. An empty month box is ignored, so
		/// tabbing through a blank field raises no error.
		/// </summary>
		private void txtBoxOptionMonth1_Leave(object sender, System.EventArgs e)
		{
			if(txtBoxOptionMonth1.Text != "")
			{
				try
				{
					string inputYM = "";
					string CP = "";
					// ComYmClickCHK returns the normalized month, or an empty string when the
					// input is not a valid month, which routes to the error branch below.
					inputYM = OptcomymChk.ComYmClickCHK(txtBoxOptionMonth1.Text);
					if (inputYM != "")
					{
						// The current strike is saved before the item list is cleared and
						// refilled, so a strike the user already chose survives a month change.
						string strike = "";
						if(comboBoxStrikePrice1.Text != "")
						{
							strike = comboBoxStrikePrice1.Text;
						}

						txtBoxOptionMonth1.Text = inputYM;
						comboBoxStrikePrice1.Focus();
						comboBoxStrikePrice1.Select();
						// If neither call nor put is checked, CP stays empty; if both were
						// checked, put would win because it is tested last.
						if(this.OptCall.Checked)
						{
							CP = "C";
						}
						if(this.OptPut.Checked)
						{
							CP = "P";
						}
						// ComboXmlString returns the strikes as one comma-separated string, for
						// example "100,110,120", which Split turns into three combo items.
						string cmbstk = OptcomymChk.ComboXmlString(txtBoxOptionMonth1.Text, CP, comboBoxOptionName.Text.ToUpper());
						string[] sarr = cmbstk.Split(',');
						comboBoxStrikePrice1.Items.Clear();
               
						for( int i = 0 ; i < sarr.Length ; ++i)
						{
							comboBoxStrikePrice1.Items.Add(sarr[i].ToString());
						}

						if (strike != "")
						{
							comboBoxStrikePrice1.Text = strike;
						}
						else
						{
							// Split always returns at least one element, so index 0 is in range
							// even when the lookup gives nothing between commas.
							comboBoxStrikePrice1.SelectedIndex = 0;
						}


						if(this.checkBoxOptionMin.Checked)
						{
							// A price spread uses the same month on both legs, so leg 2 gets leg
							// 1's month and its own strike list, built from leg 2's call/put
							// choice, with the first strike selected.
							if(this.comboBoxSpreadType.Text == "價格" || this.comboBoxSpreadType.Text == "Price")
							{
								txtBoxOptionMonth2.Text = txtBoxOptionMonth1.Text;
								// CP is reused from leg 1, so if neither leg 2 button is checked
								// the lookup uses leg 1's call/put.
								if(this.OptCall2.Checked)
								{
									CP = "C";
								}
								if(this.OptPut2.Checked)
								{
									CP = "P";
								}
								cmbstk = OptcomymChk.ComboXmlString(txtBoxOptionMonth2.Text, CP, comboBoxOptionName.Text.ToUpper());
								sarr = cmbstk.Split(',');
								comboBoxStrikePrice2.Items.Clear();
               
								for( int i = 0 ; i < sarr.Length ; ++i)
								{
									comboBoxStrikePrice2.Items.Add(sarr[i].ToString());
								}

								comboBoxStrikePrice2.SelectedIndex=0;
							}
							else if(this.comboBoxSpreadType.Text =="跨月" || this.comboBoxSpreadType.Text == "Time")
							{
								// A time spread has different months on the two legs, so only the
								// strike is copied and the leg 2 list is left as it is.
								comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
							}
							else if(this.comboBoxSpreadType.Text =="跨式" || this.comboBoxSpreadType.Text == "Straddle")
							{
								// A straddle has both legs in the same month at the same strike:
								// leg 2's list is rebuilt like the price case, then set to leg 1's
								// strike instead of the first entry.
								txtBoxOptionMonth2.Text = txtBoxOptionMonth1.Text;
								if(this.OptCall2.Checked)
								{
									CP = "C";
								}
								if(this.OptPut2.Checked)
								{
									CP = "P";
								}
								cmbstk = OptcomymChk.ComboXmlString(txtBoxOptionMonth2.Text, CP, comboBoxOptionName.Text.ToUpper());
								sarr = cmbstk.Split(',');
								comboBoxStrikePrice2.Items.Clear();
               
								for( int i = 0 ; i < sarr.Length ; ++i)
								{
									comboBoxStrikePrice2.Items.Add(sarr[i].ToString());
								}

								comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
							}

						}
					}
					else
					{
						// Invalid month: the text and the leg 1 strike list are cleared so no
						// stale strikes stay paired with a rejected month.
						MessageBox.Show("商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK,  MessageBoxIcon.Error);
						txtBoxOptionMonth1.Focus();
						txtBoxOptionMonth1.Text = "";
						comboBoxStrikePrice1.Items.Clear();
					}
				}
				catch(Exception Error)
				{
					// Any exception from the lookup or list building is shown to the user, and the
					// month is cleared and refocused instead of being left half-applied.
					MessageBox.Show(Error.Message, "輸入錯誤", MessageBoxButtons.OK,  MessageBoxIcon.Error);
					txtBoxOptionMonth1.Text = "";
					txtBoxOptionMonth1.Focus();
				}
			}
		}

		/// <summary>
		/// Leg 1 call/put changes are mirrored into leg 2 only in combination mode; otherwise the
		/// legs are independent.
		/// </summary>
		private void OptCall_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxOptionMin.Checked)
			{
				comboBoxSpreadTypeCPChk();
			}
		}

		private void OptPut_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxOptionMin.Checked)
			{
				comboBoxSpreadTypeCPChk();
			}
		}

		/// <summary>
		/// On Enter, checks that the typed strike exists for the leg 1 month and call/put. A valid
		/// strike moves focus to the price box; an invalid one is cleared and refocused.
		/// </summary>
		private void comboBoxStrikePrice1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				string inputStk = "";
				string CP = "";
				if(this.OptCall.Checked)
				{
					CP = "C";
				}
				if(OptPut.Checked)
				{
					CP = "P";
				}
				inputStk = OptcomymChk.StkprcChk(txtBoxOptionMonth1.Text, CP, comboBoxStrikePrice1.Text);
				if (inputStk != "")
				{
					textBoxOptionPrice.Focus();
					textBoxOptionPrice.Select();
				}
				else
				{
					MessageBox.Show("無此履約價", "輸入錯誤", MessageBoxButtons.OK,  MessageBoxIcon.Error);
					comboBoxStrikePrice1.Text = "";
					comboBoxStrikePrice1.Focus();
				}

				// The leg 2 sync runs whether or not the strike was accepted, so after a rejection
				// leg 2 receives the cleared, empty strike.
				if(checkBoxOptionMin.Checked)
				{
					if(this.comboBoxSpreadType.Text =="跨月" || this.comboBoxSpreadType.Text == "Time")
					{
						// In a time spread the leg 2 list is emptied first, so leg 2 holds only
						// the copied strike text and no list from another month.
						this.comboBoxStrikePrice2.Items.Clear();
						comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
					}
					else if(this.comboBoxSpreadType.Text =="跨式" || this.comboBoxSpreadType.Text == "Straddle")
					{
						comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
					}
					else if(this.comboBoxSpreadType.Text =="轉換/逆轉" || this.comboBoxSpreadType.Text == "Conversion/Reversals")
					{
						comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
					}
				}
			}
		}

		private void checkBoxOptionMarketPrice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				comboBoxOrderMode.Focus();
			}
		}

		/// <summary>
		/// Builds a user message from an order kind and a result code: a prefix for order (numeric
		/// kinds and LMT, MKT, STP, SWL, STL), cancel (CXL) or quantity change (UPD), followed by
		/// the text for the code. An unknown order kind gives an empty prefix.
		/// </summary>
		private string getRtnMessage(string orderName, string errCode)
		{
			string result = "";
			string cmdName = "";
			if(orderName=="1" || orderName=="2" || orderName=="3" || orderName=="4" ||
				orderName=="LMT" || orderName=="MKT" || orderName=="STP" || orderName=="SWL" || orderName=="STL")
			{
				cmdName = "委託";
			}
			else if(orderName=="CXL")
			{
				cmdName = "刪單";
			}
			else if(orderName=="UPD")
			{
				cmdName = "改量";
			}

			// Codes are matched exactly and by case, which is why both the upper- and lower-case
			// forms of the 99XX entry are listed.
			string errorCode = errCode;
			switch (errorCode)
			{
				case "0000":
					result = "委託成功";
					break;
				case "s001":
					result = "處理中";
					break;
				case "9999":
					result = "處理中";
					break;
				case "9901":
					result = "失敗,(交易時間已結束)";
					break;
				case "9902":
					result = "失敗,(尚未開始接受委託)";
					break;
				case "9903":
					result = "撮合中, 稍待再查詢";
					break;
				case "9904":
					result = "處理中,請稍後再委託";
					break;
				case "9905":
					result = "失敗,無此委託書編號";
					break;
				case "9906":
					result = "失敗,委託已完全成交";
					break;
				case "9907":
					result = "失敗,原委託已取消";
					break;
				case "9911":
					result = "失敗,FUNCTION-CODE錯誤";
					break;
				case "9912":
					result = "失敗,期貨商代號錯誤";
					break;
				case "9913":
					result = "失敗,分公司代號錯誤";
					break;
				case "9914":
					result = "失敗,投資人帳號錯誤";
					break;
				case "9915":
					result = "失敗,投資人身分碼錯誤";
					break;
				case "9917":
					result = "失敗,委託書編號重覆";
					break;
				case "9918":
					result = "失敗,委託書編號錯誤";
					break;
				case "9920":
					result = "失敗,商品代號錯誤";
					break;
				case "9921":
					result = "失敗,價位錯誤";
					break;
				case "9922":
					result = "失敗,委託數量錯誤";
					break;
				case "9924":
					result = "失敗,買賣錯誤";
					break;
				case "9925":
					result = "失敗,委託種類錯誤";
					break;
				case "9926":
					result = "失敗,委託種類與價位不符";
					break;
				case "9930":
					result = "失敗,商品已過期";
					break;
				case "9941":
					result = "失敗,交割年月錯誤";
					break;
				case "9942":
					result = "失敗,履約價格錯誤";
					break;
				case "9943":
					result = "失敗,結算會員代號錯誤";
					break;
				case "9960":
					result = "失敗,保證金不足";
					break;
				case "E260":
					result = "失敗,保證金不足";
					break;
				case "E163":
					result = "失敗,交易時間已結束";
					break;
				case "9961":
					result = "失敗,部位超過上限";
					break;
				case "9962":
					result = "失敗,無此客戶";
					break;
				case "9963":
					result = "失敗,暫停交易";
					break;
				case "9964":
					result = "失敗,減量口數大於未成交口數";
					break;
				case "9965":
					result = "失敗,交易日期錯誤";
					break;
				case "9967":
					result = "失敗,平倉口數錯誤";
					break;
				case "9970":
					result = "失敗,MiddleWare未連線9970";
					break;
				case "9971":
					result = "失敗,委託逾時!";
					break;
				case "9972":
					result = "失敗,MiddleWare未連線9972";
					break;
				case "9973":
					result = "失敗,無此商品合約";
					break;
				case "9974":
					result = "失敗,上游交易所連線中斷";
					break;
				case "9975":
					result = "委託失效,強制撤單";
					break;
				case "9978":
					result = "失敗,組合類型錯誤";
					break;
				case "99XX":
					result = "失敗,MidGateway PVC斷線";
					break;
				case "99xx":
					result = "失敗,MidGateway PVC斷線";
					break;
				case "9989":
					result = "失敗,錯誤超過次數";
					break;
				case "W080":
					result = "失敗,PVC斷線";
					break;
				default:
					// Unknown codes keep the raw code in the text: ("LMT", "1234") returns the
					// order prefix followed by the failure word and "1234".
					result = "失敗"+errCode;
					break;
			} // End of switch sentence
			
			return cmdName+result;
		}

		/// <summary>
		/// On Enter from the world-futures buy side, focus goes to the product name combo when
		/// AppSets.Company equals the value tested here, otherwise straight to the quantity box;
		/// the sell handler below follows the same rule.
		/// </summary>
		private void radioButtonBuyWorld_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				if(AppSets.Company == AppSets.Companys.HOTT)
				{
					comboBoxWorldFutureName.Focus();
				}
				else
				{
					textBoxWorldFutureQuantity.Focus();
				}
			}
		}

		private void radioButtonSellWorld_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				if(AppSets.Company == AppSets.Companys.HOTT)
				{
					comboBoxWorldFutureName.Focus();
				}
				else
				{
					textBoxWorldFutureQuantity.Focus();
				}
			}
		}

		/// <summary>
		/// Enter on either domestic-futures side button moves focus to the quantity box.
		/// </summary>
		private void radioButtonBuy_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				textBoxTaiwanFutureQuantity.Focus();
			}
		}

		private void radioButtonSell_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				textBoxTaiwanFutureQuantity.Focus();
			}
		}

		/// <summary>
		/// Enter on leg 1's side moves on to the call button and pushes the side into leg 2 when
		/// combination mode is on.
		/// </summary>
		private void radioButtonBuyOpt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				OptCall.Focus();
				this.comboBoxSpreadTypeCPChk();
			}
		}

		private void radioButtonSellOpt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				OptCall.Focus();
				this.comboBoxSpreadTypeCPChk();
			}
		}

		/// <summary>
		/// Enter on leg 1's call or put moves on to the quantity box and syncs leg 2.
		/// </summary>
		private void OptCall_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				textBoxOptionQuantity.Focus();
				this.comboBoxSpreadTypeCPChk();
			}
		}

		private void OptPut_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				textBoxOptionQuantity.Focus();
				this.comboBoxSpreadTypeCPChk();
			}
		}

		/// <summary>
		/// Sets the caption next to the combined price from the spread type: straddle and strangle
		/// are priced as a sum of the two legs, while price, time and conversion/reversal spreads
		/// are priced as a difference. An unrecognized type leaves the caption unchanged.
		/// </summary>
		private void comboBoxSpreadType_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(this.comboBoxSpreadType.Text == "價格" || this.comboBoxSpreadType.Text == "Price")
			{
				this.label1.Text = LocalString.GetString("Difference");
			}
			else if(this.comboBoxSpreadType.Text == "跨月" || this.comboBoxSpreadType.Text == "Time")
			{
				this.label1.Text = LocalString.GetString("Difference");
			}
			else if(this.comboBoxSpreadType.Text == "跨式" || this.comboBoxSpreadType.Text == "Straddle")
			{
				this.label1.Text = LocalString.GetString("Sum");
			}
			else if(this.comboBoxSpreadType.Text == "勒式" || this.comboBoxSpreadType.Text == "Strangle")
			{
				this.label1.Text = LocalString.GetString("Sum");
			}
			else if(this.comboBoxSpreadType.Text == "轉換/逆轉" || this.comboBoxSpreadType.Text == "Conversion/Reversals")
			{
				this.label1.Text = LocalString.GetString("Difference");
			}
		}

		/// <summary>
		/// Keeps leg 2's strike equal to leg 1's for time, straddle and conversion/reversal spreads
		/// whenever the leg 1 selection changes in combination mode.
		/// </summary>
		private void comboBoxStrikePrice1_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(checkBoxOptionMin.Checked)
			{
				if(this.comboBoxSpreadType.Text =="跨月" || this.comboBoxSpreadType.Text == "Time")
				{
					this.comboBoxStrikePrice2.Items.Clear();
					comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
				}
				else if(this.comboBoxSpreadType.Text =="跨式" || this.comboBoxSpreadType.Text == "Straddle")
				{
					comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
				}
				else if(this.comboBoxSpreadType.Text =="轉換/逆轉" || this.comboBoxSpreadType.Text == "Conversion/Reversals")
				{
					comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
				}
			}
		}

		/// <summary>
		/// On Enter, validates and normalizes the leg 2 month the same way as leg 1, but does not
		/// rebuild any strike list.
		/// </summary>
		private void txtBoxOptionMonth2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				if(txtBoxOptionMonth2.Text != "")
				{
					try
					{
						string inputYM = "";
						inputYM = OptcomymChk.ComYmClickCHK(txtBoxOptionMonth2.Text);
						if (inputYM != "")
						{
							txtBoxOptionMonth2.Text = inputYM;
						}
						else
						{
							MessageBox.Show("商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK,  MessageBoxIcon.Error);
							txtBoxOptionMonth2.Focus();
							txtBoxOptionMonth2.Text = "";
						}
					}
					catch(Exception Error)
					{
						MessageBox.Show(Error.Message, "輸入錯誤", MessageBoxButtons.OK,  MessageBoxIcon.Error);
						txtBoxOptionMonth2.Text = "";
						txtBoxOptionMonth2.Focus();
					}
				}
			}
		}

		/// <summary>
		/// Focus-leave version of the leg 2 month check, so the month is normalized whether the
		/// user presses Enter or tabs away.
		/// </summary>
		private void txtBoxOptionMonth2_Leave(object sender, System.EventArgs e)
		{
			if(txtBoxOptionMonth2.Text != "")
			{
				try
				{
					string inputYM = "";
					inputYM = OptcomymChk.ComYmClickCHK(txtBoxOptionMonth2.Text);
					if (inputYM != "")
					{
						txtBoxOptionMonth2.Text = inputYM;
					}
					else
					{
						MessageBox.Show("商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK,  MessageBoxIcon.Error);
						txtBoxOptionMonth2.Focus();
						txtBoxOptionMonth2.Text = "";
					}
				}
				catch(Exception Error)
				{
					MessageBox.Show(Error.Message, "輸入錯誤", MessageBoxButtons.OK,  MessageBoxIcon.Error);
					txtBoxOptionMonth2.Text = "";
					txtBoxOptionMonth2.Focus();
				}
			}
		}

		/// <summary>
		/// Derives leg 2's side and call/put from leg 1 under the current spread type. Time and
		/// price spreads take the opposite side and the same right; straddle and strangle take the
		/// same side and the opposite right; conversion/reversal takes the opposite side and the
		/// opposite right. For example, in a price spread, buy call on leg 1 makes leg 2 sell call.
		/// </summary>
		private void comboBoxSpreadTypeCPChk()
		{
			if(checkBoxOptionMin.Checked)
			{
				if(this.comboBoxSpreadType.Text =="跨月" || this.comboBoxSpreadType.Text == "Time")
				{
					// Setting Checked raises leg 2's CheckedChanged, which runs
					// comboBoxSpreadTypeCPChk2. Each mapping is its own inverse, so that reverse
					// call writes back the values leg 1 already has.
					if(this.radioButtonBuyOpt.Checked)
					{
						radioButtonSellOpt2.Checked = true;
					}
					if(this.radioButtonSellOpt.Checked)
					{
						radioButtonBuyOpt2.Checked = true;
					}

					if(this.OptCall.Checked)
					{
						this.OptCall2.Checked = true;
					}
					if(this.OptPut.Checked)
					{
						this.OptPut2.Checked = true;
					}
				}

				else if(this.comboBoxSpreadType.Text =="價格" || this.comboBoxSpreadType.Text == "Price")
				{
					if(this.radioButtonBuyOpt.Checked)
					{
						this.radioButtonSellOpt2.Checked = true;
					}
					if(this.radioButtonSellOpt.Checked)
					{
						this.radioButtonBuyOpt2.Checked = true;
					}
					if(this.OptCall.Checked)
					{
						this.OptCall2.Checked = true;
					}
					if(this.OptPut.Checked)
					{
						this.OptPut2.Checked = true;
					}
				}
				else if(this.comboBoxSpreadType.Text =="跨式" || this.comboBoxSpreadType.Text == "Straddle")
				{
					if(this.radioButtonBuyOpt.Checked)
					{
						this.radioButtonBuyOpt2.Checked = true;
					}
					if(this.radioButtonSellOpt.Checked)
					{
						this.radioButtonSellOpt2.Checked = true;
					}
					if(this.OptCall.Checked)
					{
						this.OptPut2.Checked = true;
					}
					if(this.OptPut.Checked)
					{
						this.OptCall2.Checked = true;
					}
				}
				else if(this.comboBoxSpreadType.Text =="勒式" || this.comboBoxSpreadType.Text == "Strangle")
				{
					if(this.radioButtonBuyOpt.Checked)
					{
						this.radioButtonBuyOpt2.Checked = true;
					}
					if(this.radioButtonSellOpt.Checked)
					{
						this.radioButtonSellOpt2.Checked = true;
					}
					if(this.OptCall.Checked)
					{
						this.OptPut2.Checked = true;
					}
					if(this.OptPut.Checked)
					{
						this.OptCall2.Checked = true;
					}
				}
				else if(this.comboBoxSpreadType.Text =="轉換/逆轉" || this.comboBoxSpreadType.Text == "Conversion/Reversals")
				{
					if(this.radioButtonBuyOpt.Checked)
					{
						this.radioButtonSellOpt2.Checked = true;
					}
					if(this.radioButtonSellOpt.Checked)
					{
						this.radioButtonBuyOpt2.Checked = true;
					}
					if(this.OptCall.Checked)
					{
						this.OptPut2.Checked = true;
					}
					if(this.OptPut.Checked)
					{
						this.OptCall2.Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// Reverse of comboBoxSpreadTypeCPChk: derives leg 1 from leg 2 with the same pairing
		/// rules. For example, in a straddle, a sell put on leg 2 makes leg 1 sell call.
		/// </summary>
		private void comboBoxSpreadTypeCPChk2()
		{
			if(checkBoxOptionMin.Checked)
			{
				if(this.comboBoxSpreadType.Text =="跨月" || this.comboBoxSpreadType.Text == "Time")
				{
					if(this.radioButtonBuyOpt2.Checked)
					{
						radioButtonSellOpt.Checked = true;
					}
					if(this.radioButtonSellOpt2.Checked)
					{
						radioButtonBuyOpt.Checked = true;
					}

					if(this.OptCall2.Checked)
					{
						this.OptCall.Checked = true;
					}
					if(this.OptPut2.Checked)
					{
						this.OptPut.Checked = true;
					}
				}

				else if(this.comboBoxSpreadType.Text =="價格" || this.comboBoxSpreadType.Text == "Price")
				{
					if(this.radioButtonBuyOpt2.Checked)
					{
						this.radioButtonSellOpt.Checked = true;
					}
					if(this.radioButtonSellOpt2.Checked)
					{
						this.radioButtonBuyOpt.Checked = true;
					}
					if(this.OptCall2.Checked)
					{
						this.OptCall.Checked = true;
					}
					if(this.OptPut2.Checked)
					{
						this.OptPut.Checked = true;
					}
				}
				else if(this.comboBoxSpreadType.Text =="跨式" || this.comboBoxSpreadType.Text == "Straddle")
				{
					if(this.radioButtonBuyOpt2.Checked)
					{
						this.radioButtonBuyOpt.Checked = true;
					}
					if(this.radioButtonSellOpt2.Checked)
					{
						this.radioButtonSellOpt.Checked = true;
					}
					if(this.OptCall2.Checked)
					{
						this.OptPut.Checked = true;
					}
					if(this.OptPut2.Checked)
					{
						this.OptCall.Checked = true;
					}
				}
				else if(this.comboBoxSpreadType.Text =="勒式" || this.comboBoxSpreadType.Text == "Strangle")
				{
					if(this.radioButtonBuyOpt2.Checked)
					{
						this.radioButtonBuyOpt.Checked = true;
					}
					if(this.radioButtonSellOpt2.Checked)
					{
						this.radioButtonSellOpt.Checked = true;
					}
					if(this.OptCall2.Checked)
					{
						this.OptPut.Checked = true;
					}
					if(this.OptPut2.Checked)
					{
						this.OptCall.Checked = true;
					}
				}
				else if(this.comboBoxSpreadType.Text =="轉換/逆轉" || this.comboBoxSpreadType.Text == "Conversion/Reversals")
				{
					if(this.radioButtonBuyOpt2.Checked)
					{
						this.radioButtonSellOpt.Checked = true;
					}
					if(this.radioButtonSellOpt2.Checked)
					{
						this.radioButtonBuyOpt.Checked = true;
					}
					if(this.OptCall2.Checked)
					{
						this.OptPut.Checked = true;
					}
					if(this.OptPut2.Checked)
					{
						this.OptCall.Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// Enter on a leg 2 side or call/put button syncs leg 1 from leg 2; the side buttons also
		/// move focus to leg 2's call button.
		/// </summary>
		private void radioButtonBuyOpt2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				OptCall2.Focus();
				this.comboBoxSpreadTypeCPChk2();
			}
		}

		private void radioButtonSellOpt2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				OptCall2.Focus();
				this.comboBoxSpreadTypeCPChk2();
			}
		}

		private void OptCall2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				this.comboBoxSpreadTypeCPChk2();
			}
		}

		private void OptPut2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
			{
				this.comboBoxSpreadTypeCPChk2();
			}
		}
		

		/// <summary>
		/// Leaving a leg 1 side button moves focus to the call button and syncs leg 2, so a change
		/// made with the mouse or Tab is also mirrored.
		/// </summary>
		private void radioButtonBuyOpt_Leave(object sender, System.EventArgs e)
		{
			OptCall.Focus();
			this.comboBoxSpreadTypeCPChk();
		}

		private void radioButtonSellOpt_Leave(object sender, System.EventArgs e)
		{
			OptCall.Focus();
			this.comboBoxSpreadTypeCPChk();
		}

		/// <summary>
		/// Leaving leg 1's call or put moves focus to the quantity box and syncs leg 2.
		/// </summary>
		private void OptCall_Leave(object sender, System.EventArgs e)
		{
			textBoxOptionQuantity.Focus();
			this.comboBoxSpreadTypeCPChk();
		}

		private void OptPut_Leave(object sender, System.EventArgs e)
		{
			textBoxOptionQuantity.Focus();
			this.comboBoxSpreadTypeCPChk();
		}

		/// <summary>
		/// Leaving leg 2's buttons syncs leg 1 from leg 2; only the side buttons also move focus.
		/// </summary>
		private void radioButtonBuyOpt2_Leave(object sender, System.EventArgs e)
		{
			OptCall2.Focus();
			this.comboBoxSpreadTypeCPChk2();
		}

		private void radioButtonSellOpt2_Leave(object sender, System.EventArgs e)
		{
			OptCall2.Focus();
			this.comboBoxSpreadTypeCPChk2();
		}

		private void OptCall2_Leave(object sender, System.EventArgs e)
		{
			this.comboBoxSpreadTypeCPChk2();
		}

		private void OptPut2_Leave(object sender, System.EventArgs e)
		{
			this.comboBoxSpreadTypeCPChk2();
		}

		/// <summary>
		/// Leg 2 check changes flow back to leg 1 only in combination mode.
		/// </summary>
		private void radioButtonBuyOpt2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxOptionMin.Checked)
			{
				this.comboBoxSpreadTypeCPChk2();
			}
		}

		private void radioButtonSellOpt2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxOptionMin.Checked)
			{
				this.comboBoxSpreadTypeCPChk2();
			}
		}

		private void OptCall2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxOptionMin.Checked)
			{
				this.comboBoxSpreadTypeCPChk2();
			}
		}

		private void OptPut2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxOptionMin.Checked)
			{
				this.comboBoxSpreadTypeCPChk2();
			}
		}
		
		private void radioButtonBuyOpt_Click(object sender, System.EventArgs e)
		{
		}

		private void radioButtonSellOpt_Click(object sender, System.EventArgs e)
		{
		}

		private void OptCall_Click(object sender, System.EventArgs e)
		{
		}

		private void OptPut_Click(object sender, System.EventArgs e)
		{
		}

		private void radioButtonBuyOpt2_Click(object sender, System.EventArgs e)
		{
		}

		private void radioButtonSellOpt2_Click(object sender, System.EventArgs e)
		{
		}

		private void OptCall2_Click(object sender, System.EventArgs e)
		{
		}

		private void OptPut2_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Resets the world-futures panel to its defaults: buy side, limit price, not day trade,
		/// with both day-trade choices and market price enabled. Stop and trigger price fields and
		/// their labels are hidden and emptied, and the product and exchange labels are cleared.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.radioButtonBuyWorld.Checked = true;
			this.textBoxWorldFutureQuantity.Text = "";
			this.comboBoxWorldFutureName.Text = "";
			this.comboBoxWorldFutureMonth.Text = "";
			this.textBoxWorldFuturePrice.Text = "";
			this.textBoxWorldFuturePrice2.Text = "";
			this.textBoxWorldFuturePrice2.Visible = false;
			this.radioPriceLMT.Checked = true;
			this.radioPriceSTP.Visible = false;
			this.radioPriceSWL.Visible = false;
			this.textTriggerPrice.Text = "";
			this.textTriggerPrice.Visible = false;
			this.textTriggerPrice2.Visible = false;
			this.textTriggerPrice2.Text = "";
			this.label14.Visible = false; 
			this.label17.Visible = false;
			this.radioDayTradeN.Checked = true;
			this.radioDayTradeN.Enabled = true;
			this.radioDayTradeY.Enabled = true;
			this.lblBoxWorldFutureName.Text = "";
			this.lblBoxWorldExh.Text = "";
			this.radioPriceMKT.Enabled = true;

			// Clearing the name selection last means any selection-change handling runs after the
			// other fields are already reset.
			this.comboBoxWorldFutureName.SelectedIndex = -1;
		}

		/// <summary>
		/// Resets the option panel: both legs go back to buy call, all text fields are cleared,
		/// market price is unchecked, and price and quantity get a white background again.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			this.radioButtonBuyOpt.Checked = true;
			this.OptCall.Checked = true;
			this.radioButtonBuyOpt2.Checked = true;
			this.OptCall2.Checked = true;
			this.textBoxOptionQuantity.Text = "";
			this.comboBoxOptionName.Text = "";
			this.txtBoxOptionMonth1.Text = "";
			this.txtBoxOptionMonth2.Text = "";
			this.comboBoxStrikePrice1.Text = "";
			this.comboBoxStrikePrice2.Text = "";
			this.textBoxOptionPrice.Text = "";
			this.label24.Text = "";
			this.checkBoxOptionMarketPrice.Checked = false;
			this.textBoxOptionPrice.BackColor = Color.White;
			this.textBoxOptionQuantity.BackColor = Color.White;
		}

		/// <summary>
		/// Runs while the data load is pending: the whole control stays disabled on every tick
		/// until XMLLoadChk is 1. It is then re-enabled, the newest queued quote is applied, and
		/// the timer stops.
		/// </summary>
		private void secTimer_Tick(object sender, System.EventArgs e)
		{
			this.Enabled = false;
			if(this.XMLLoadChk == 1)
			{
				this.Enabled = true;
				// qbTemp, NameTemp and QtyTemp are parallel lists filled together, so one index
				// reads matching entries from all three.
				if(qbTemp.Count >0)
				{
					// Only the last entry is applied and older ones are discarded: with three
					// queued entries, index 2 is used and all three lists are then cleared.
					int i = qbTemp.Count -1;
					QuotationBoard tmp_qb = (QuotationBoard)qbTemp[i];
					string tmp_fut_name = NameTemp[i].ToString();
					int tmp_qty = (int)QtyTemp[i];
					this.SetInformation(tmp_qb,tmp_fut_name,tmp_qty);
					qbTemp.Clear();
					NameTemp.Clear();
					QtyTemp.Clear();
				}
				secTimer.Enabled = false;

			}
		}
    }
	
	
}
