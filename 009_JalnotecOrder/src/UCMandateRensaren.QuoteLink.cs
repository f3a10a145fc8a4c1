/*
 * Fills the order-entry control from a clicked quote board. SetInformation picks one of four tabs
 * from the exchange ID and the option flag, copies the side, commodity, month, quantity and price
 * into that tab's fields, then runs follow-up work for that tab: it loads strike lists, converts
 * names, and switches between market and limit pricing. Calls made while XMLLoadChk is 0 are only
 * queued in qbTemp, NameTemp and QtyTemp. checkBoxOptionMin_CheckedChanged switches the options
 * tab between a spread layout and a single-leg layout. Any exception inside SetInformation is
 * caught and dropped, so a failure partway through leaves the fields half-filled.
 */
namespace Jalnotec.Order
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Jalnotec.UI;
	using Jalnotec.Stocks;	
	using System.Text;
	using System.Security.Cryptography;
	using Jalnotec.Client;
	using Jalnotec.Common;
	
	public partial class UCMandateRensaren : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Public Function：和行情連動
		/// </summary>
		public void SetInformation(QuotationBoard qb, string Name, int Qty)
		{
			// A ticked NoLink makes the control ignore quote clicks entirely, before anything is
			// queued.
			if(NoLink.Checked == true)
				return;

			try
			{
				// While XMLLoadChk is 0, each call appends one entry to each of three parallel
				// lists, so index i in qbTemp, NameTemp and QtyTemp belongs to the same call.
				// Because the null check comes later, a null qb is queued too.
				if(XMLLoadChk == 0)
				{
					qbTemp.Add(qb);
					NameTemp.Add(Name);
					QtyTemp.Add(Qty);
					return;
				}

				if(qb == null)
					return;

				// The exchange bytes are decoded as ASCII and trimmed. The result is used only to
				// tell "TIM" apart from every other exchange when choosing a tab.
				string ExchangeID = System.Text.ASCIIEncoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();	
				
				// qbTest holds the last non-null board that reached this point, even when one of
				// the checks below then returns early.
				qbTest=qb;

				// The form is left untouched for a "--" price, for a spread whose price equals its
				// null value, for a plain commodity, or for a key whose settlement month and year
				// are both zero.
				if(qb.OrderPrice == "--")
					return;
				
				if(qb.CommodityType == QuotationBoard.enumCommodityType.Spread && qb.OrderPrice == qb.CommodityNullValue.ToString())
					return;

				if(qb.CommodityType == QuotationBoard.enumCommodityType.Commodity || (qb.fKey.bSettlementMonth == 0 && qb.fKey.bSettlementYear == 0))
					return;
			
				// "TIM" with option flag 'N' selects Taiwan futures, and "TIM" with any other flag
				// selects Taiwan options. Other exchanges select world futures for 'N' and global
				// options otherwise. The four cases cover every combination, so a tab is always
				// selected here.
				if(ExchangeID == "TIM" && qb.fKey.bOption == 'N')
					tabOrder.SelectedTab = tabPageTaiwanFuture;
				else if(ExchangeID == "TIM" && qb.fKey.bOption != 'N')
					tabOrder.SelectedTab = tabPageTaiwanOption;
				else if(ExchangeID != "TIM" && qb.fKey.bOption == 'N')
					tabOrder.SelectedTab = tabPageWorldFuture;
				else if(ExchangeID != "TIM" && qb.fKey.bOption != 'N')
					tabOrder.SelectedTab = tabPageGLOpt;


			
				// Name is upper-cased before matching, so "b" and "s" also select a side. Any
				// other Name leaves the side fields alone, but the per-tab follow-up below still
				// runs.
				switch (Name.ToUpper())
				{
					case "labName" :
						break;
					case "B" :
						// Quantity rule shared by every branch: a nonzero Qty overwrites the
						// field. With Qty 0 the current field is kept, unless it is empty or "0",
						// in which case it becomes "1".
						if(tabOrder.SelectedTab == tabPageTaiwanFuture)
						{
							radioButtonBuy.Checked = true;

                            comboBoxTaiwanFutureName.Text = fenrenoSwitch.getCommodityID(qb);
							if(Qty.ToString() == "0" || Qty.ToString() == "")
							{
								if(textBoxTaiwanFutureQuantity.Text == "" || textBoxTaiwanFutureQuantity.Text == "0")
									textBoxTaiwanFutureQuantity.Text = "1";
							}
							else
								textBoxTaiwanFutureQuantity.Text = Qty.ToString();

							textBoxTaiwanFuturePrice.Text = qb.OrderPrice.ToString();
						}
						else if(tabOrder.SelectedTab == tabPageTaiwanOption)
						{
							// For a Taiwan option, the trimmed commodity ID must already be an
							// item in comboBoxOptionName. If it is not, a warning box is shown and
							// the method returns; the tab has already switched, but no side or
							// field has been set.
							string strComNo = System.Text.ASCIIEncoding.ASCII.GetString(qb.fKey.CommodityID).ToString().Trim(); 
							bool ChkCommodityFlag = false;
							for(int i=0; i<comboBoxOptionName.Items.Count; i ++)
							{
								if(comboBoxOptionName.Items[i].ToString() == strComNo)
								{
									ChkCommodityFlag = true;
									break;
								}
							}

							if(ChkCommodityFlag == false)
							{
								MessageBox.Show("[" + strComNo + "] 個股選擇權商品網路下單功能尚未開放！！","系統警告",MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}

							radioButtonBuyOpt.Checked = true;
							// comboBoxStrikePrice1.Tag is set to 1 while the option name and month
							// are written, then put back to 0.
							comboBoxStrikePrice1.Tag = 1;
							comboBoxOptionName.Text = System.Text.ASCIIEncoding.ASCII.GetString(qb.fKey.CommodityID).ToString().Trim();
							comboBoxOptionMonth1.Text = qb.SettingDate;
							comboBoxStrikePrice1.Tag = 0;
							
							if(Qty.ToString() == "0" || Qty.ToString() == "")
							{
								if(textBoxOptionQuantity.Text == "" || textBoxOptionQuantity.Text == "0")
									textBoxOptionQuantity.Text = "1";
							}
							else
								textBoxOptionQuantity.Text = Qty.ToString();

							textBoxOptionPrice.Text = qb.OrderPrice.ToString();							
							
							
							// An option flag of 'C' ticks Call; any other value ticks Put.
							string strPutCall = Convert.ToString((char)qb.fKey.bOption);
							if(strPutCall == "C")
								OptCall.Checked = true;
							else
								OptPut.Checked = true;

							// The stored strike is divided by 10000 and printed with up to four
							// decimals. For example, 125000 gives "12.5" and 95000000 gives
							// "9500".
							comboBoxStrikePrice1.Text = (Convert.ToDecimal(qb.fKey.StrikePrice) / 10000).ToString("#0.####");

							comboBoxOptionMonth1.Text = qb.SettingDate;
							}
						else if(tabOrder.SelectedTab == tabPageWorldFuture)
						{
							radioButtonBuyWorld.Checked = true;
							radioPriceLMT.Checked = true;

                            // The name is written as ID, a space, then the board name. The
                            // world-future follow-up later cuts it at the first space to recover
                            // the ID.
                            comboBoxWorldFutureName.Text = fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;

							// A SettingDate of exactly "200002" is written as "201002"; every
							// other month is copied as is.
							if(qb.SettingDate == "200002")
								comboBoxWorldFutureMonth.Text = "201002";
							else
								comboBoxWorldFutureMonth.Text = qb.SettingDate;

							if(Qty.ToString() == "0" || Qty.ToString() == "")
							{
								if(textBoxWorldFutureQuantity.Text == "" || textBoxWorldFutureQuantity.Text == "0")
									textBoxWorldFutureQuantity.Text = "1";
							}
							else
								textBoxWorldFutureQuantity.Text = Qty.ToString();

							textBoxWorldFuturePrice.Text = qb.OrderPrice.ToString();
						}
						else if(tabOrder.SelectedTab == tabPageGLOpt)
						{
							// The global-option side is set by calling the buy click handler
							// directly with a null sender and empty arguments.
							object sender = null;
							GLOptBuy_Click(sender, System.EventArgs.Empty);
							GLOptLmt.Checked = true;

							GLOptComno.Text = fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
							GLOptComym.Text = qb.SettingDate;

							if(Qty.ToString() == "0" || Qty.ToString() == "")
							{
								if(GLOptQty.Text == "" || GLOptQty.Text == "0")
									GLOptQty.Text = "1";
							}
							else
								GLOptQty.Text = Qty.ToString();

							string strPutCall = Convert.ToString((char)qb.fKey.bOption);

							// There is no format string here, so the decimal prints as the
							// division yields it: a strike of 125000 shows as "12.5".
							GLOptStkprice.Text = Convert.ToString(Convert.ToDecimal(qb.fKey.StrikePrice) / 10000);

							if(strPutCall == "C")
								GLOptCall.Checked = true;
							else
								GLOptPut.Checked = true;

							GLOptUtprice.Text = qb.OrderPrice.ToString();
						}
						break;
					// The sell branch sets the same fields as the buy branch with the same rules,
					// using the sell radio buttons and GLOptSell_Click; only the order of some
					// assignments differs.
					case "S" :
						if(tabOrder.SelectedTab == tabPageTaiwanFuture)
						{
							radioButtonSell.Checked = true;

                            comboBoxTaiwanFutureName.Text = fenrenoSwitch.getCommodityID(qb);
							if(Qty.ToString() == "0" || Qty.ToString() == "")
							{
								if(textBoxTaiwanFutureQuantity.Text == "" || textBoxTaiwanFutureQuantity.Text == "0")
									textBoxTaiwanFutureQuantity.Text = "1";
							}
							else
								textBoxTaiwanFutureQuantity.Text = Qty.ToString();

							textBoxTaiwanFuturePrice.Text = qb.OrderPrice.ToString();
						}
						else if(tabOrder.SelectedTab == tabPageTaiwanOption)
						{
							string strComNo = System.Text.ASCIIEncoding.ASCII.GetString(qb.fKey.CommodityID).ToString().Trim(); 
							bool ChkCommodityFlag = false;
							for(int i=0; i<comboBoxOptionName.Items.Count; i ++)
							{
								if(comboBoxOptionName.Items[i].ToString() == strComNo)
								{
									ChkCommodityFlag = true;
									break;
								}
							}

							if(ChkCommodityFlag == false)
							{
								MessageBox.Show("[" + strComNo + "] 個股選擇權商品網路下單功能尚未開放！！","系統警告",MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
							
							radioButtonSellOpt.Checked = true;
							comboBoxStrikePrice1.Tag = 1;
							comboBoxOptionName.Text = System.Text.ASCIIEncoding.ASCII.GetString(qb.fKey.CommodityID).ToString().Trim();
							comboBoxOptionMonth1.Text = qb.SettingDate;
							comboBoxStrikePrice1.Tag = 0;
							
							if(Qty.ToString() == "0" || Qty.ToString() == "")
							{
								if(textBoxOptionQuantity.Text == "" || textBoxOptionQuantity.Text == "0")
									textBoxOptionQuantity.Text = "1";
							}
							else
								textBoxOptionQuantity.Text = Qty.ToString();

							textBoxOptionPrice.Text = qb.OrderPrice.ToString();
							comboBoxStrikePrice1.Text = (Convert.ToDecimal(qb.fKey.StrikePrice) / 10000).ToString("#0.####");
							string strPutCall = Convert.ToString((char)qb.fKey.bOption);
							if(strPutCall == "C")
								OptCall.Checked = true;
							else
								OptPut.Checked = true;
							comboBoxOptionMonth1.Text = qb.SettingDate;
							}
						else if(tabOrder.SelectedTab == tabPageWorldFuture)
						{
							radioButtonSellWorld.Checked = true;
							radioPriceLMT.Checked = true;

                            comboBoxWorldFutureName.Text = fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;

							if(qb.SettingDate == "200002")
								comboBoxWorldFutureMonth.Text = "201002";
							else
								comboBoxWorldFutureMonth.Text = qb.SettingDate;

							if(Qty.ToString() == "0" || Qty.ToString() == "")
							{
								if(textBoxWorldFutureQuantity.Text == "" || textBoxWorldFutureQuantity.Text == "0")
									textBoxWorldFutureQuantity.Text = "1";
							}
							else
								textBoxWorldFutureQuantity.Text = Qty.ToString();

							textBoxWorldFuturePrice.Text = qb.OrderPrice.ToString();
						}
						else if(tabOrder.SelectedTab == tabPageGLOpt)
						{
							object sender = null;
							GLOptSell_Click(sender, System.EventArgs.Empty);
							GLOptLmt.Checked = true;
							
							GLOptComno.Text = fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
							GLOptComym.Text = qb.SettingDate;

							if(Qty.ToString() == "0" || Qty.ToString() == "")
							{
								if(GLOptQty.Text == "" || GLOptQty.Text == "0")
									GLOptQty.Text = "1";
							}
							else
								GLOptQty.Text = Qty.ToString();

							GLOptUtprice.Text = qb.OrderPrice.ToString();
							string strPutCall = Convert.ToString((char)qb.fKey.bOption);
							GLOptStkprice.Text = Convert.ToString(Convert.ToDecimal(qb.fKey.StrikePrice) / 10000);

							if(strPutCall == "C")
								GLOptCall.Checked = true;
							else
								GLOptPut.Checked = true;
						}
						break;
				}
				
				// Taiwan-futures follow-up, which runs only when a name was filled and that tab is
				// selected. It first calls comboBoxTaiwanFutureNameEnter, then fills the month or
				// months.
				if(comboBoxTaiwanFutureName.Text != "" && tabOrder.SelectedTab == tabPageTaiwanFuture)
				{
					comboBoxTaiwanFutureNameEnter();
					if(qb.CommodityType == QuotationBoard.enumCommodityType.Spread)
					{
						checkBox2.Checked = true;
						QuotationBoard.struc_spreadYMKey SpreadYMKey = qb.SpreadYMKey;
						// A spread key stores only the last year digit, which is joined to the
						// first three digits of the current year. For example, in 2024 a digit of
						// 5 gives 2025, while a digit of 3 gives 2023; that is below 2024, so it
						// becomes 2033. The month is then padded, so month 3 yields "203303".
						int CheckYear = System.Convert.ToInt16(System.DateTime.Now.Year.ToString().Substring(0, 3) + SpreadYMKey.year1.ToString());
						int CurYear = System.Convert.ToInt16(System.DateTime.Now.Year.ToString());
						if(CurYear > CheckYear)
							CheckYear = CheckYear + 10;

						comboBoxTaiwanFutureMonth.Text = CheckYear + SpreadYMKey.month1.ToString().PadLeft(2, '0'); ;
						CheckYear = System.Convert.ToInt16(System.DateTime.Now.Year.ToString().Substring(0, 3) + SpreadYMKey.year2.ToString());
						if(CurYear > CheckYear)
							CheckYear = CheckYear + 10;
						comboBoxTaiwanFutureMonth2.Text = CheckYear + SpreadYMKey.month2.ToString().PadLeft(2, '0');
					}
					else
					{
						checkBox2.Checked = false;
						comboBoxTaiwanFutureMonth.Text = qb.SettingDate;
					}

					// An order price of "0" means market price: the market box is ticked and the
					// price box is cleared and disabled. Any other price re-enables the price box.
					if(qb.OrderPrice.ToString() == "0")
					{
						checkBoxTaiwanFutureMarketPrice.Checked = true;
						textBoxTaiwanFuturePrice.Enabled = false;
						textBoxTaiwanFuturePrice.Text = "";
					}
					else
					{
						checkBoxTaiwanFutureMarketPrice.Checked = false;
						textBoxTaiwanFuturePrice.Enabled = true;
					}
				}
				
				if(comboBoxOptionName.Text != "" && tabOrder.SelectedTab == tabPageTaiwanOption)
				{
					// Once the XML data is loaded, the option name is cut to three characters.
					// ComNameString then returns "name,label", which is split into the combo text
					// and label24. The strike list is rebuilt from the comma-separated values that
					// ComboXmlString returns for this month, put/call kind and name.
					if(XMLLoadChk == 1)
				{
						if(comboBoxOptionName.Text.Length > 3)
							comboBoxOptionName.Text = comboBoxOptionName.Text.Substring(0, 3);

						string txtOptionName = "";
						txtOptionName = OptcomymChk.ComNameString(comboBoxOptionName.Text.ToUpper());
						if(txtOptionName != "")
						{
							string[] txtOptionName1 = txtOptionName.Split(',');
							comboBoxOptionName.Text = txtOptionName1[0];
							label24.Text = txtOptionName1[1];

							string utkind = "";
							// utkind is taken from the Call/Put choice made in the branch above.
							// If neither is ticked, an empty kind is passed.
							if(OptCall.Checked == true)
								utkind = "C";
							if(OptPut.Checked == true)
								utkind = "P";

							string txtcombox = OptcomymChk.ComboXmlString(qb.SettingDate, utkind.Trim(), comboBoxOptionName.Text.ToUpper());
							string[] txtcombox1 = txtcombox.Split(',');

							comboBoxStrikePrice1.Items.Clear();
							for(int i=0; i<txtcombox1.Length; i++)
								comboBoxStrikePrice1.Items.Add(txtcombox1[i].ToString());																
						}
					}
					else
					{
						// Without the loaded XML data, no strike list is built here; secTimerOpt
						// is switched on instead.
						secTimerOpt.Enabled = true;
					}					

					if(qb.OrderPrice.ToString() == "0")
					{
						checkBoxOptionMarketPrice.Checked = true;
						textBoxOptionPrice.Enabled = false;
						textBoxOptionPrice.Text = "";
					}
					else
					{
						checkBoxOptionMarketPrice.Checked = false;
						textBoxOptionPrice.Enabled = true;
					}

				}
                
				// The prefix before the first space of the global-option text is mapped through
				// GLComNameSwitch; without a space, an empty prefix is passed. An empty result
				// resets the tab through GLOptButton2_Click and clears the selection.
				if(GLOptComno.Text != "" && tabOrder.SelectedTab == tabPageGLOpt)
				{

					string txtOptionName="";
					if(GLOptComno.Text.IndexOf(" ") != -1)
						txtOptionName = GLOptComno.Text.Substring(0,GLOptComno.Text.IndexOf(" "));
					

					string change = GLOPTXMLChk.GLComNameSwitch(txtOptionName);
					if(change != "")
					{
						GLOptComno.Text = change;
						GLOptComym.Text = qb.SettingDate;
						GLOptUtprice.Text = qb.OrderPrice.ToString();
					}
					else
					{
						GLOptButton2_Click(null, System.EventArgs.Empty);
						GLOptComno.SelectedIndex=-1;
					}

					if(qb.OrderPrice.ToString() == "0")
					{
						GLOptMkt.Checked = true;
						GLOptUtprice.Enabled = false;
						GLOptUtprice.Text = "";
					}
					else
					{
						GLOptLmt.Checked = true;
						GLOptUtprice.Enabled = true;
					}
				}

				if(comboBoxWorldFutureName.Text != "" && tabOrder.SelectedTab == tabPageWorldFuture)
				{
					// ChangeChk is set to "1" whenever world-future processing starts, before any
					// lookup.
					ChangeChk="1";
					string txtOptionName="";
					if(comboBoxWorldFutureName.Text.IndexOf(" ") != -1)
						txtOptionName = comboBoxWorldFutureName.Text.Substring(0,comboBoxWorldFutureName.Text.IndexOf(" "));

					if(XMLLoadChk == 1)
					{
						string change = FuturecomymChk.GLComNameSwitch(txtOptionName);
						// If Getwarndt finds no contract for this name and month, a message is
						// shown and button1_Click resets the tab. The return then also skips the
						// market/limit block at the end of the method.
						string chk = FuturecomymChk.Getwarndt(change,comboBoxWorldFutureMonth.Text);
						if(chk == "")
						{
							MessageBox.Show("無此商品月份合約！","系統警告",MessageBoxButtons.OK,MessageBoxIcon.Stop);
							button1_Click(null, System.EventArgs.Empty);
							return;
						}				
				
						if(change != "")
						{
							string minprc="";
							minprc = FuturecomymChk.Getminprc2(change);
							comboBoxWorldFutureName.Text = change;

					if(qb.SettingDate == "200002")
						comboBoxWorldFutureMonth.Text = "201002";
					else
						comboBoxWorldFutureMonth.Text = qb.SettingDate;

							// When the minimum price step is not "1", the price is shown as a
							// whole part plus a fraction box labelled "/" and the step.
							if(minprc != "1")
							{
								textBoxWorldFuturePrice2.Visible = true;
								label14.Visible = true;
								label14.Text = "/" + minprc;

								string OrderPrs="";
								OrderPrs = qb.OrderPrice;
								// A price containing an apostrophe is split at it, so "105'16"
								// becomes "105" in the first box and "16" in the fraction box.
								if(OrderPrs.IndexOf("'")!=-1)
								{
									string txtOrderPrc = OrderPrs.Replace("'", "$");
									string[] txtOrderPrc1 = txtOrderPrc.Split('$');
									textBoxWorldFuturePrice.Text = txtOrderPrc1[0];
									textBoxWorldFuturePrice2.Text = txtOrderPrc1[1];					
								}
								else if(OrderPrs.IndexOf(".") != -1)
								{
									string[] txtOrderPrc1 = OrderPrs.Split('.');

									textBoxWorldFuturePrice.Text = txtOrderPrc1[0];
									// A decimal price is converted to steps: "105.5" with a step
									// of 32 gives "105" in the first box and (105.5 - 105) * 32 =
									// 16 in the fraction box.
									textBoxWorldFuturePrice2.Text = (Convert.ToDouble(OrderPrs) - Convert.ToInt32(txtOrderPrc1[0])) * Convert.ToInt32(minprc) + "";
								}
								else
								{
									// A whole-number price puts "0" in the fraction box.
									textBoxWorldFuturePrice.Text = OrderPrs;
									textBoxWorldFuturePrice2.Text = "0";
								}
							}
							else
							{
								// A step of "1" hides the fraction box and its label, and blanks
								// the fraction text.
								textBoxWorldFuturePrice2.Visible = false;
								label14.Visible = false;
								label14.Text = "/32";
								textBoxWorldFuturePrice2.Text = "";
							}
						}
						else
						{
							button1_Click(null, System.EventArgs.Empty);
							comboBoxWorldFutureName.SelectedIndex=-1;
						}
				}
				else
				{
					// Without the loaded XML data, the name and month lookups are skipped and
					// secTimer is switched on instead.
					secTimer.Enabled = true;
				}
					
					// The quantity box gets focus with its text selected, so typing replaces it.
					textBoxWorldFutureQuantity.Focus();
					textBoxWorldFutureQuantity.Select(0, textBoxWorldFutureQuantity.Text.Length);
				}

				// This block sits outside every tab check. It resets the world-future market/limit
				// radio and price boxes for every board that gets this far, whichever tab is
				// selected.
				if(qb.OrderPrice.ToString() == "0")
				{
					radioPriceMKT.Checked = true;
					textBoxWorldFuturePrice.Enabled = false;
					textBoxWorldFuturePrice.Text = "";
					textBoxWorldFuturePrice2.Enabled = false;
					textBoxWorldFuturePrice2.Text = "";
				}
				else
				{
					radioPriceLMT.Checked = true;
					textBoxWorldFuturePrice.Enabled = true;
					textBoxWorldFuturePrice2.Enabled = true;
				}
			}
			catch(Exception)
			{

			}
		}

		// 選擇價差
		private void checkBoxOptionMin_CheckedChanged(object sender, System.EventArgs e)
		{
			// The sender is cast to CheckBox, so this handler needs the check box itself as its
			// sender.
			CheckBox cbOpt= (CheckBox)sender;
			if(cbOpt.Checked)
			{
				// Spread layout: the second month and strike combos and their panels are shown,
				// several buttons are disabled, and the back control and spread-type combo are
				// hidden.
				fsButton9.Enabled=false;
				fsButton6.Enabled=false;
				fsButton7.Enabled=false;
				OPTBack.Visible = false;
				comboBoxSpreadType.Visible=false;
				comboBoxOptionMonth2.Visible=true;
				comboBoxStrikePrice2.Visible=true;
				panel4.Visible=true;
				panel5.Visible=true;
				// In spread mode the order-mode list is rebuilt to IOC and FOK only, with IOC as
				// the default. The market-price box is unticked.
				comboBoxOrderMode.Items.Clear();
				checkBoxOptionMarketPrice.Checked = false;
				comboBoxOrderMode.Items.Add("IOC");
				comboBoxOrderMode.Items.Add("FOK");
				comboBoxOrderMode.Text="IOC";
				comboBoxSpreadType.Text = LocalString.GetString("SpreadType1");
				// The labels and buttons switch to black text on transparent backgrounds. Buy and
				// sell keep dark red and green.
				label20.ForeColor=Color.Black;
				label4.ForeColor=Color.Black;
				label2.ForeColor=Color.Black;
				label21.ForeColor=Color.Black;
				label3.ForeColor=Color.Black;
				label6.ForeColor=Color.Black;
				label1.ForeColor=Color.Black;
				label23.ForeColor=Color.Black;
				label5.ForeColor=Color.Black;
				label4.BackColor=Color.Transparent;
				label2.BackColor=Color.Transparent;
				label21.BackColor=Color.Transparent;
				label3.BackColor=Color.Transparent;
				label6.BackColor=Color.Transparent;
				label1.BackColor=Color.Transparent;
				label23.BackColor=Color.Transparent;
				label5.BackColor=Color.Transparent;
				label25.BackColor=Color.Transparent;
				fsButton6.BackColor=Color.Transparent;
				fsButton7.BackColor=Color.Transparent;
				fsButton8.BackColor=Color.Transparent;
				fsButton9.BackColor=Color.Transparent;
				fsButton10.BackColor=Color.Transparent;
				radioButtonBuyOpt.ForeColor=Color.DarkRed;
				radioButtonSellOpt.ForeColor=Color.Green;
				radioButtonBuyOpt2.ForeColor=Color.DarkRed;
				radioButtonSellOpt2.ForeColor=Color.Green;
				OptCall.ForeColor=Color.Black;
				OptPut.ForeColor=Color.Black;
				OptCall2.ForeColor=Color.Black;
				OptPut2.ForeColor=Color.Black;
				checkBoxOptionMarketPrice.ForeColor=Color.Black;
				label24.ForeColor=Color.Black;
				// The second leg defaults to buy call, and the first-leg buy/sell radios are made
				// visible.
				radioButtonBuyOpt2.Checked=true;
				OptCall2.Checked=true;
				label1.Text=LocalString.GetString("Price");
				label20.Visible=true;
				radioButtonBuyOpt.Visible=true;
				radioButtonSellOpt.Visible=true;
				panel3.BackColor=Color.Transparent;
				label24.BackColor=Color.Transparent;
				checkBoxOptionMin.BackColor=Color.Transparent;
				OCHK.BackColor=Color.Transparent;
				OCHK_Enter.BackColor = Color.Transparent;
				checkBoxOptionMarketPrice.BackColor=Color.Transparent;
				// If a first-leg month exists, it is copied to the second leg, which then gets
				// focus with its text selected.
				if (this.comboBoxOptionMonth1.Text != "")
				{
					this.comboBoxOptionMonth2.Text=this.comboBoxOptionMonth1.Text;
					this.comboBoxOptionMonth2.Focus();
					this.comboBoxOptionMonth2.Select(0, this.comboBoxOptionMonth2.Text.Length);
				}
			}
			else
			{
				// Single-leg layout reverses the spread settings: the second-leg controls are
				// hidden and the disabled buttons come back.
				fsButton9.Enabled=true;
				fsButton6.Enabled=true;
				fsButton7.Enabled=true;
				OPTBack.Visible = true;
				comboBoxOptionMonth2.Visible=false;
				comboBoxStrikePrice2.Visible=false;
				panel4.Visible=false;
				panel5.Visible=false;
				checkBoxOptionMarketPrice.Checked = false;
				comboBoxOrderMode.Items.Clear();
				// The single-leg order-mode list is DAY, IOC and FOK, with DAY as the default.
				comboBoxOrderMode.Items.Add("DAY");
				comboBoxOrderMode.Items.Add("IOC");
				comboBoxOrderMode.Items.Add("FOK");
				comboBoxOrderMode.Text = "DAY";
				label1.Text=LocalString.GetString("Price");
				// Text switches to the buy-click foreground colour and backgrounds to light coral.
				label20.ForeColor=Colors.OrderBuyClickForeColor;
				label4.ForeColor=Colors.OrderBuyClickForeColor;
				label2.ForeColor=Colors.OrderBuyClickForeColor;
				label21.ForeColor=Colors.OrderBuyClickForeColor;
				label3.ForeColor=Colors.OrderBuyClickForeColor;
				label6.ForeColor=Colors.OrderBuyClickForeColor;
				label1.ForeColor=Colors.OrderBuyClickForeColor;
				label23.ForeColor=Colors.OrderBuyClickForeColor;
				label5.ForeColor=Colors.OrderBuyClickForeColor;
				label4.BackColor=System.Drawing.Color.LightCoral;
				label2.BackColor=System.Drawing.Color.LightCoral;
				label21.BackColor=System.Drawing.Color.LightCoral;
				label3.BackColor=System.Drawing.Color.LightCoral;
				label6.BackColor=System.Drawing.Color.LightCoral;
				label1.BackColor=System.Drawing.Color.LightCoral;
				label23.BackColor=System.Drawing.Color.LightCoral;
				label5.BackColor=System.Drawing.Color.LightCoral;
				fsButton6.BackColor=System.Drawing.Color.LightCoral;
				fsButton7.BackColor=System.Drawing.Color.LightCoral;
				fsButton8.BackColor=System.Drawing.Color.LightCoral;
				fsButton9.BackColor=System.Drawing.Color.LightCoral;
				fsButton10.BackColor=System.Drawing.Color.LightCoral;
				radioButtonBuyOpt.ForeColor=Colors.OrderBuyClickForeColor;
				radioButtonSellOpt.ForeColor=Colors.OrderBuyClickForeColor;
				OptCall.ForeColor=Colors.OrderBuyClickForeColor;
				OptPut.ForeColor=Colors.OrderBuyClickForeColor;
				checkBoxOptionMarketPrice.ForeColor=Colors.OrderBuyClickForeColor;
				label24.ForeColor=Colors.OrderBuyClickForeColor;
				// The side is reset to buy, and the buy/sell radios and label20 are hidden.
				radioButtonBuyOpt.Checked=true;
				label20.Visible=false;
				radioButtonBuyOpt.Visible=false;
				radioButtonSellOpt.Visible=false;
				panel3.BackColor=System.Drawing.Color.LightCoral;
				label24.BackColor=System.Drawing.Color.LightCoral;
				checkBoxOptionMin.BackColor=System.Drawing.Color.LightCoral;
				OCHK.BackColor=System.Drawing.Color.LightCoral;
				OCHK_Enter.BackColor = Color.LightCoral;

				checkBoxOptionMarketPrice.BackColor=System.Drawing.Color.LightCoral;
			}
		}

    }
}
