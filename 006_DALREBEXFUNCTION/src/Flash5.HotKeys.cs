/*
 * Turns keystrokes and quick-quantity button clicks into order actions on the trading board, and
 * switches the board to another contract. textBox1_PreviewKeyDown blocks all keys while input is
 * locked, then passes the rest to ProcessDialogKey. ProcessDialogKey handles Escape and cancel-all
 * first, then checks the TradingKeyboard right, then maps the configured keys to order calls,
 * changes the "better" tick offset, and turns digit keys into an order quantity. ProdSelect clears
 * the per-contract state, keeps a recent-contract list in comboBox3, points Board and QuoteObject
 * at the new contract and then calls GetOI. BuyCancel and SellCancel parse the comma-separated ID
 * that ProdSelect stores on each comboBox3 item.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DALREBEX.Quote;
using Jalnotec.Messages;
using Jalnotec.Common;
using Jalnotec.Client;
using PacketFormat.Define.Response;

namespace DALREBEX.FUNCTION
{
    public partial class Flash5 : UserControl
    {
        /// <summary>
        /// Logs every key that arrives. While StopAllInput_flag is set, it shows a warning that
        /// keyboard and mouse are locked and returns, so no hotkey, Escape or cancel-all is
        /// processed. Otherwise it passes the key and sender to ProcessDialogKey.
        /// </summary>
        private void textBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            EventLogs.WriteLine("[Flash5] textBox1_PreviewKeyDown:" + sender + "," + e.KeyData);

            if (StopAllInput_flag)
            {
                MessageBox.Show(this, "鍵盤及滑鼠已鎖定", "警告");
                return;
            }

            ProcessDialogKey(e.KeyData, sender);
        }

        #region 委託盤專屬 HOT KEY
        /// <summary>
        /// Escape and k_alldel are handled before the permission check, so they work even without
        /// the TradingKeyboard right. Every other binding needs that right to be something other
        /// than None, and also needs Hotkey_flag. Each comparison uses the full KeyData, modifier
        /// bits included, so a binding only matches the exact combination it was set to.
        /// </summary>
        protected void ProcessDialogKey(Keys keyData, object sender)
        {
            // Escape hides panel3 (the quick-quantity buttons, which their own click handlers also
            // hide) and panel1, unchecks checkBox2 and clears textBox4.
            if (keyData == Keys.Escape)
            {
                panel3.Visible = false;
                panel1.Visible = false;
                checkBox2.Checked = false;
                textBox4.Text = "";
            }
            else if (keyData == k_alldel)
            {
                EventLogs.WriteLine("[Flash5] k_alldel Send. CancelAllOrderEvent");
                CancelAllHandler();
            }

            ClientLogin.SpecFunctionNo SpecFuncName = ClientLogin.SpecFunctionNo.TradingKeyboard;
            ClientLogin.SpecFuncRightLevel SpecFuncLevel = new ClientLogin.SpecFuncRightLevel();
            // The instance created on the line above is replaced at once by the looked-up right
            // level.
            SpecFuncLevel = ClientLogin.CurrentClientLogin.SpecFunctionRight(SpecFuncName);

            // With no TradingKeyboard right, the method stops here, so order keys, tick-offset
            // keys and digit quantity entry are all ignored.
            if (SpecFuncLevel == ClientLogin.SpecFuncRightLevel.None) return;

            if (Hotkey_flag)
            {
                // While hotkeys are enabled, both buy and sell bindings are logged on every key
                // press, whichever key it was.
                EventLogs.WriteLine("[Flash5] k_ordbuy : " + k_ordbuy.ToString());
                EventLogs.WriteLine("[Flash5] k_ordsell : " + k_ordsell.ToString());

                if (keyData == k_ordbuy)
                {
                    EventLogs.WriteLine("[Flash5] k_ordbuy Send. MktAddBuy");
                    MktAddBuy();
                }
                else if (keyData == k_ordsell)
                {
                    EventLogs.WriteLine("[Flash5] k_ordsell Send. MktAddSell");
                    MktAddSell();
                }

                else if (keyData == k_betterAdd)
                {
                    int i;

                    // A value in textBox10 that is not an integer is reset to "0" before the
                    // increment, so "abc" becomes "1". Convert.ToInt16 then limits the stored
                    // value to the Int16 range.
                    if (!int.TryParse(sfrmSetup.textBox10.Text, out i))
                    {
                        EventLogs.WriteLine("[Flash5] Better檔位設定 錯誤(為非數字): " + sfrmSetup.textBox10.Text);

                        sfrmSetup.textBox10.Text = "0";

                        EventLogs.WriteLine("[Flash5] Better檔位設定 還原為預設值: " + sfrmSetup.textBox10.Text + " ; BetterPricCal :" + sfrmSetup.textBox10.Text);

                    }

                    // Example: "2" becomes "3". The value stays a signed whole number that
                    // textBox10 holds as text.
                    sfrmSetup.textBox10.Text = Convert.ToString(Convert.ToInt16(sfrmSetup.textBox10.Text) + 1);

                    // A positive offset colours label5 red. Zero or a negative offset colours it
                    // green.
                    if (Convert.ToInt16(sfrmSetup.textBox10.Text.Trim()) > 0)
                    {
                        label5.ForeColor = Color.Red;
                    }
                    else
                    {
                        label5.ForeColor = Color.Green;
                    }

                    // label5 mirrors the new offset before BetterPricCal recalculates with it.
                    label5.Text = sfrmSetup.textBox10.Text;

                    EventLogs.WriteLine("[Flash5] k_betterAdd Send. BetterPricCal");
                    BetterPricCal();

                }

                else if (keyData == k_betterSubtract)
                {
                    int i;

                    if (!int.TryParse(sfrmSetup.textBox10.Text, out i))
                    {
                        EventLogs.WriteLine("[Flash5] Better檔位設定 錯誤(為非數字): " + sfrmSetup.textBox10.Text);

                        sfrmSetup.textBox10.Text = "0";

                        EventLogs.WriteLine("[Flash5] Better檔位設定 還原為預設值: " + sfrmSetup.textBox10.Text + " ; BetterPricCal :" + sfrmSetup.textBox10.Text);
                    }

                    // The decrement can go below zero. For example, "0" becomes "-1" and is shown
                    // in green by the check below.
                    sfrmSetup.textBox10.Text = Convert.ToString(Convert.ToInt16(sfrmSetup.textBox10.Text) - 1);


                    if (Convert.ToInt16(sfrmSetup.textBox10.Text.Trim()) > 0)
                    {
                        label5.ForeColor = Color.Red;
                    }
                    else
                    {
                        label5.ForeColor = Color.Green;
                    }

                    label5.Text = sfrmSetup.textBox10.Text;

                    EventLogs.WriteLine("[Flash5] k_betterSubtract Send. BetterPricCal");
                    BetterPricCal();
                }

                else if (keyData == k_alldel)
                {
                    // Left empty because cancel-all already ran above. The branch also keeps the
                    // key from reaching the branches below it in this chain.
                    ;
                }
                else if (keyData == k_buydel)
                {
                    EventLogs.WriteLine("[Flash5] k_buydel Send. BuyCancel");
                    // BuyCancel and SellCancel act on the contract currently selected in
                    // comboBox3.
                    BuyCancel();
                }
                else if (keyData == k_selldel)
                {
                    EventLogs.WriteLine("[Flash5] k_selldel Send. SellCancel");
                    SellCancel();
                }
                else if (keyData == k_marketbuy)
                {
                    EventLogs.WriteLine("[Flash5] k_marketbuy Send. MktBuy");
                    MktBuy();
                }
                else if (keyData == k_marketsell)
                {
                    EventLogs.WriteLine("[Flash5] k_marketsell Send. MktSell");
                    MktSell();
                }
                else if (keyData == k_center)
                {
                    //「委託盤」Center按鈕 鍵盤設定
                    if (CenterCallback != null)
                    {
                        EventLogs.WriteLine("[Flash5] k_center Send. SetCenterEvent");
                        CenterCallback();
                    }

                }                    
                else if (keyData == k_FITX_FIMTX)
                {
                    //「委託盤」切換商品 鍵盤設定  
                    if (CenterCallback != null)
                    {
                        EventLogs.WriteLine("[Flash5] k_FITX_FIMTX Send. FITX_FIMTX");
                        // The switch is gated on CenterCallback as well as on FitxFimtxHandler.
                        // BeginInvoke starts the handler asynchronously, and the key handler does
                        // not wait for it to finish.
                        if (FitxFimtxHandler != null)
                            FitxFimtxHandler.BeginInvoke(null,null);
                    }
                } 
                else if (keyData == MarketOiKey)
                {
                    // OIOrderSend is also gated on CenterCallback being assigned.
                    if (CenterCallback != null)
                    {
                        EventLogs.WriteLine("[Flash5] k_MKT_OI Send. OIOrderSend()");
                        OIOrderSend();
                    } 
                }

                // Digit-to-quantity entry is skipped when the event comes from a control whose
                // exact runtime type is TextBox. Typing in textBox1 therefore edits it normally. A
                // subclass of TextBox would not match this string.
                if (sender.GetType().ToString() == "System.Windows.Forms.TextBox") return;

                // Codes 48 to 57 are Keys.D0 to Keys.D9, and subtracting 48 gives the digit:
                // Keys.D5 (53) gives 5. A modifier such as Shift adds high bits to KeyData, which
                // takes the value out of this range. Only the first digit is taken while
                // NumDownCunt is false. Setting NumDownCunt to true blocks further digits until
                // something else clears it.
                if (!textBox4.Focused && (int)keyData >= 48 && (int)keyData < 58 && k_DownCount == true && NumDownCunt == false)
                {
                    // InputFlag chooses the quantity control: textBox1 when true, numericUpDown1
                    // otherwise.
                    if (InputFlag == true)
                    {
                        // Writes the digit, puts the caret after it, focuses the box and
                        // highlights it white on red, then starts the DownCunt timer. bef_textBox1
                        // keeps the value just entered.
                        textBox1.Text = Convert.ToString((int)keyData - 48);
                        textBox1.Select(textBox1.Text.Length, 0);
                        textBox1.Focus();
                        textBox1.BackColor = Color.Red;
                        textBox1.ForeColor = Color.White;
                        DownCunt.Enabled = true;

                        NumDownCunt = true;
                        bef_textBox1 = textBox1.Text;
                        EventLogs.WriteLine("[Flash5]口數設定 textBox1 :" + textBox1.Text.ToString());
                    }
                    else
                    {
                        // Assigning Value outside numericUpDown1's Minimum and Maximum throws
                        // ArgumentOutOfRangeException. For example, digit 0 throws when Minimum is
                        // 1.
                        numericUpDown1.Value = Convert.ToDecimal(Convert.ToString((int)keyData - 48));
                        numericUpDown1.Select(numericUpDown1.Value.ToString().Length, 0);
                        numericUpDown1.Focus();
                        numericUpDown1.BackColor = Color.Red;
                        numericUpDown1.ForeColor = Color.White;
                        DownCunt.Enabled = true;
                        NumDownCunt = true;

                        EventLogs.WriteLine("[Flash5]口數設定 numericUpDown1: " + numericUpDown1.Value.ToString());
                    }

                }

                // Codes 96 to 105 are Keys.NumPad0 to Keys.NumPad9. Example: NumPad7 (103) minus
                // 96 gives 7. The same one-digit gate and quantity targets apply as for the
                // top-row digits.
                if (!textBox4.Focused && (int)keyData >= 96 && (int)keyData < 106 && k_DownCount == true && NumDownCunt == false)
                {
                    if (InputFlag == true)
                    {
                        textBox1.Text = Convert.ToString((int)keyData - 96);
                        textBox1.Select(textBox1.Text.Length, 0);
                        textBox1.Focus();
                        textBox1.BackColor = Color.Red;
                        textBox1.ForeColor = Color.White;
                        DownCunt.Enabled = true;
                        NumDownCunt = true;

                        bef_textBox1 = textBox1.Text;

                        EventLogs.WriteLine("[Flash5]口數設定 textBox1 :" + textBox1.Text.ToString());
                    }
                    else
                    {
                        numericUpDown1.Value = Convert.ToDecimal(Convert.ToString((int)keyData - 96));
                        numericUpDown1.Select(numericUpDown1.Value.ToString().Length, 0);
                        numericUpDown1.Focus();
                        numericUpDown1.BackColor = Color.Red;
                        numericUpDown1.ForeColor = Color.White;
                        DownCunt.Enabled = true;
                        NumDownCunt = true;

                        EventLogs.WriteLine("[Flash5]口數設定 numericUpDown1: " + numericUpDown1.Value.ToString());
                    }
                }

            }
        }
        #endregion

        /// <summary>
        /// The selected item's ID has six comma-separated fields, in the order ProdSelect builds
        /// them: exchange, commodity, option flag, two-digit year, two-digit month, strike. It
        /// throws if nothing is selected (SelectedIndex -1) or if the ID has fewer than six fields.
        /// </summary>
        private void SellCancel()
        {
            object obj = comboBox3.Items[comboBox3.SelectedIndex];
            string[] strarrayData;
            string Pkind = "", Kind = "", YM = "", Type = "", PriceStr = "";

            string data = ((ListItem)obj).ID.ToString();
            char[] CTmp = { ',' };

            strarrayData = data.Split(CTmp);  //期商品代號

            Kind = strarrayData[0].ToString();
            Pkind = strarrayData[1].ToString();
            YM = strarrayData[3].ToString() + strarrayData[4].ToString();
            Type = strarrayData[2].ToString();
            PriceStr = strarrayData[5].ToString();

            //espeed期貨類商品轉公司編號
            string exchangeeID = System.Text.Encoding.ASCII.GetString(Board.fKey.ExchangeID).Trim();
            // The commodity field parsed from the ID is overwritten with the ID that fenrenoSwitch
            // derives from Board. Board must therefore already hold the selected contract.
            Pkind = fenrenoSwitch.getCommodityID(Board).Trim();            

            // The year gets a fixed "20" prefix. Example: ID "TIM,ABC,N,25,03,0" gives "TIM|<board
            // commodity>|202503|N|0|0|S".
            zoomCell.OrdTotSellCancel(Kind + "|" + Pkind + "|20" + YM + "|" + Type + "|" + PriceStr + "|0|S");
        }

        /// <summary>
        /// Builds the same pipe-delimited key as SellCancel, ending in "B", and passes it to
        /// OrdTotBuyCancel.
        /// </summary>
        private void BuyCancel()
        {
            object obj = comboBox3.Items[comboBox3.SelectedIndex];
            string[] strarrayData;
            string Pkind = "", Kind = "", YM = "", Type = "", PriceStr = "";

            string data = ((ListItem)obj).ID.ToString();
            char[] CTmp = { ',' };

            strarrayData = data.Split(CTmp);  //期商品代號

            Kind = strarrayData[0].ToString();
            Pkind = strarrayData[1].ToString();
            YM = strarrayData[3].ToString() + strarrayData[4].ToString();
            Type = strarrayData[2].ToString();
            PriceStr = strarrayData[5].ToString();

            //espeed期貨類商品轉公司編號
            string exchangeeID = System.Text.Encoding.ASCII.GetString(Board.fKey.ExchangeID).Trim();
            Pkind = fenrenoSwitch.getCommodityID(Board).Trim();            

            zoomCell.OrdTotBuyCancel(Kind + "|" + Pkind + "|20" + YM + "|" + Type + "|" + PriceStr + "|0|B");
        }


        /// <summary>
        /// Each quick-quantity button writes its caption as the quantity: into textBox1 when
        /// InputFlag is set, otherwise into numericUpDown1. It then hides panel3 and returns focus
        /// to the _flex grid. Convert.ToDecimal parses the caption with the current culture and
        /// throws on text that is not numeric.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button1.Text;
            }
            else 
            {
                // numericUpDown1 also rejects a caption value outside its Minimum and Maximum.
                numericUpDown1.Value = Convert.ToDecimal(button1.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button2.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button2.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        private void button12_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button12.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button12.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button3.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button3.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        /// <summary>
        /// Same pattern as button1_Click, using this button's caption.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button13.Text;
            }
            else
            {
                numericUpDown1.Value = Convert.ToDecimal(button13.Text);
            }
            panel3.Visible = false;
            _flex.Focus();
        }

        private void button16_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button16.Text;
            }
            else
            {
                numericUpDown1.Value = Convert.ToDecimal(button16.Text);
            }
            panel3.Visible = false;
            _flex.Focus();
        }

        private void button17_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button17.Text;
            }
            else
            {
                numericUpDown1.Value = Convert.ToDecimal(button17.Text);
            }
            panel3.Visible = false;
            _flex.Focus();
        }

        private void button15_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button15.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button15.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        private void button19_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button19.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button19.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        /// <summary>
        /// Same quantity assignment, then hides panel3 and focuses _flex.
        /// </summary>
        private void button10_Click_1(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button10.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button10.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        private void button7_Click_1(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button7.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button7.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button5.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button5.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        private void button6_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button6.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button6.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        private void button8_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button8.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button8.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        /// <summary>
        /// Last of the quick-quantity handlers. Its caption value goes through the same InputFlag
        /// choice.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                textBox1.Text = button9.Text;
            }
            else 
            {
                numericUpDown1.Value = Convert.ToDecimal(button9.Text);
            }

            panel3.Visible = false;
            _flex.Focus();
        }

        /// <summary>
        /// Switches the board to contract dg. When tcflag is true, only pricht is cleared and the
        /// current contract stays. Otherwise the state for the previous contract is cleared before
        /// the new one is wired in.
        /// </summary>
        public void ProdSelect(Jalnotec.Stocks.FutureKey dg)//切換商品 建立報價物件
        {
            try
            {
                if (pricht)
                {
                    pricht = false;
                }
                if (tcflag == true) return;
                label6.Text = "";
                // Clears the deal prices, the MIT and OCO dictionaries, the smart-order queue and
                // flag, the Best5 snapshot, PriceTable and LDProd, so nothing from the old
                // contract carries over. The OCO counters restart at 1.
                this.dealprice = 0;
                this.dealprice_pre = 0;

                this.i_Grid_dealprice = -1;
                MIT_B_SortDic.Clear();
                MIT_S_SortDic.Clear();
                Smart_Order_Que.Clear();

                this.Smart_Order_flag = false;
                EventLogs.WriteLine("[Flash5] ProdSelect: flag初始化 Smart_Order_flag = false;");

                sOCO_clickData = "";
                this.iOCO_count = 1;
                this.OcoNumber = 1;
                OCO_B_SortDic.Clear();
                OCO_S_SortDic.Clear();
                OCO_Up_SortDic.Clear();
                OCO_Dn_SortDic.Clear();

                Best5nowdata = null;
                PriceTable.Clear();
                LDProd = 0;

                // The code expects SettlementADYear to return at least four characters, because
                // Substring(2, 2) below takes the third and fourth. For example, "2025" gives
                // "25".
                string YM = SettlementADYear(System.Convert.ToInt16(dg.bSettlementYear.ToString().PadLeft(2, '0')), System.Convert.ToInt16(dg.bSettlementMonth.ToString()));

                // Builds the comboBox3 item ID that BuyCancel and SellCancel later split on
                // commas. The strike is divided as a double, so 180000000 gives 18000 and 12345
                // gives 1.2345.
                string sID = System.Text.Encoding.ASCII.GetString(dg.ExchangeID).Trim() + "," +
                    System.Text.Encoding.ASCII.GetString(dg.CommodityID).Trim() + "," +
                    dg.StringOption.ToString().Trim() + "," +
                    YM.ToString().Substring(2, 2) + "," + dg.bSettlementMonth.ToString().PadLeft(2, '0') + "," + System.Convert.ToString((double)dg.StrikePrice / 10000);

                string wfProdGroup = "";
                // Exchange "TIM" builds its group label with TWFProdGroup, which also takes the
                // strike. Other exchanges use WorldFProdGroup. In both cases the parent window's
                // caption becomes the group label, a dash, and comboBox9's text.
                if (dg.StringExchangeID.ToString().Trim() != "TIM")
                {
                    wfProdGroup = WorldFProdGroup(dg.StringCommodityID, dg.bSettlementYear.ToString(), dg.bSettlementMonth.ToString(), dg.StringOption.ToString());
                    if (this.Parent != null)
                    {
                        this.Parent.Text = wfProdGroup + "-" + comboBox9.Text;
                    }
                }
                else
                {
                    wfProdGroup = TWFProdGroup(dg.StringCommodityID, dg.bSettlementYear.ToString(), dg.bSettlementMonth.ToString(), dg.StringOption.ToString(), System.Convert.ToString((double)dg.StrikePrice / 10000));
                    if (this.Parent != null)
                    {
                        this.Parent.Text = wfProdGroup + "-" + comboBox9.Text;
                    }
                }
                


                combo3Value = wfProdGroup;

                // Without a parent, bPrdname is built from the same parts the caption would have
                // used.
                bPrdname = (this.Parent != null) ? this.Parent.Text : wfProdGroup + "-" + comboBox9.Text;

                int iBeforeC3_NSID = 0;
                // Removes any earlier entry with the same ID, so reselecting a contract moves it
                // to the end instead of adding a duplicate.
                for (int i = 0; i < comboBox3.Items.Count; i++)
                {
                    if (sID == ((ListItem)comboBox3.Items[i]).ID.ToString())
                    {
                        iBeforeC3_NSID = i;
                        comboBox3.Items.Remove(comboBox3.Items[iBeforeC3_NSID]);
                        break;
                    }
                }

                // Caps the list at ten items. If ten remain after that removal, the oldest (index
                // 0) is dropped before the add. Example: ten items and a new ID gives drop one,
                // add one, still ten.
                if (comboBox3.Items.Count >= 10)
                {
                    comboBox3.Items.Remove(comboBox3.Items[0]);
                }

                ListItem oListItem = new ListItem(sID, wfProdGroup);
                comboBox3.Items.Add(oListItem);

                if (comboBox3.Items.Count > 0)
                {
                    // Selects the newly added item, which is always the last one.
                    comboBox3.SelectedIndex = comboBox3.Items.Count - 1;
                }

                // Board is created once and reused. Each call adds the new future key to it.
                if (Board == null)
                {
                    Board = new Jalnotec.Stocks.QuotationBoard();
                }
                Board.AddFutureKey(dg);
                string sQuoteID = "";

                String exchangeID = System.Text.Encoding.ASCII.GetString(dg.ExchangeID).Trim();

                // "TIM" contracts use the account "Price5", and all others use "RobotWave".
                if (exchangeID == "TIM")
                {
                    sQuoteID = "Price5"; //一般報價交易台帳帳號
                }
                else
                {
                    sQuoteID = "RobotWave";  //推波報價交易台帳帳號
                }

                // The quote object is built and registered through SetQuoteob only the first time.
                // Later calls refresh its user key and account and then switch it with
                // ChangeCommodity.
                if (QuoteObject == null)
                {
                    QuoteObject = new tickNow(Board, Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK);
                    QuoteObject.Account = sQuoteID;
                    QuoteObject.bRequestSpot = false;
                    SetQuoteob(Board, QuoteObject);
                }
                else
                {
                    QuoteObject.UserKey = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK;
                    QuoteObject.Account = sQuoteID;
                    QuoteObject.bRequestSpot = false;
                    QuoteObject.ChangeCommodity(Board);
                }

                PublicFutureKey = dg;
                this.refprice = 0;
                // ActiveFutureKey must be set before GetOI, which reads its option flag, strike,
                // year and month.
                this.ActiveFutureKey = dg;

                GetOI();

                #region 初始化sheaddata
                // Zeroes the tick size and price bounds in sheaddata until fresh quote data fills
                // them again.
                if (sheaddata != null)
                {
                    sheaddata.jumpprice = 0;
                    sheaddata.downbound = 0;
                    sheaddata.upbound = 0;
                }
                #endregion
            }
            catch (Exception ex1)
            {
                // Any exception is logged and swallowed. Fields cleared before the failure stay
                // cleared, so a failed switch can leave the board half reset.
                EventLogs.WriteLine("[Flash5]err. comboBox3_SelectedIndexChanged Exception : " + ex1.Message);
            }
        }

        /// <summary>
        /// Looks up the prior-day open interest for the active contract and stores the result in
        /// LDProd through GLProdFind. It needs both Board and ActiveFutureKey, so it belongs after
        /// ProdSelect has set them.
        /// </summary>
        public void GetOI()
        {

            //選擇商品種類後  查詢昨日留倉量資料
            Jalnotec.Stocks.QuotationBoard tmpQB = Board.Clone();
            if (Board.fKey.StringOption != "N")
            {
                tmpQB.fKey.StrikePrice = Board.fKey.StrikePrice / 1;
            }
            string sProd = fenrenoSwitch.getCommodityID(tmpQB).Trim();

            // Futures (option flag "N") use "0" as the strike value. Options use the strike
            // divided by 10000.
            string OpVal = "0";
            if (ActiveFutureKey.StringOption.ToString().Trim() != "N")
            {
                OpVal = Convert.ToString((double)(Convert.ToDouble(ActiveFutureKey.StrikePrice)) / 10000);
            }

            // Expands the two-digit year with a "20" prefix. If the current calendar year is later
            // than the result, 10 is added. Example: a stored year of 5 gives 2005, which becomes
            // 2015 once the clock year is past 2005.
            string SYear = "20" + ActiveFutureKey.bSettlementYear.ToString().PadLeft(2, '0');
            int iYear_oqy_ld = Convert.ToInt16(SYear);

            int itmpYear;
            DateTime ttt22 = DateTime.Now;
            int ttt23 = ttt22.Year;
            itmpYear = Convert.ToInt16(ttt23.ToString());

            if (itmpYear > iYear_oqy_ld) iYear_oqy_ld = iYear_oqy_ld + 10;

            // The lookup key, in order: comboBox9 text, commodity ID, strike value, option flag,
            // four-digit year, two-digit month.
            LDProd = GLProdFind(comboBox9.Text.ToString(), sProd.ToString().Trim(), OpVal, ActiveFutureKey.StringOption.ToString().Trim(),
                iYear_oqy_ld.ToString(), ActiveFutureKey.bSettlementMonth.ToString().PadLeft(2, '0'));

            string sOqy_ready = comboBox9.Text.ToString() + " " + sProd.ToString().Trim() + " " + OpVal + " " +
                ActiveFutureKey.StringOption.ToString().Trim() + " " + iYear_oqy_ld.ToString() + " " + ActiveFutureKey.bSettlementMonth.ToString().PadLeft(2, '0');

            // Logs the same key with gYDayOIB, gYDayOIS and LDProd as they stand after the lookup.
            EventLogs.WriteLine("[Flash5] GetOI 商品" + sOqy_ready.ToString().Trim() + "  昨日買成 = " + gYDayOIB.ToString() + "  昨日賣成 = " + gYDayOIS.ToString());
            EventLogs.WriteLine("[Flash5] GetOI 商品" + sOqy_ready.ToString().Trim() + "  LDProd = " + LDProd.ToString());
        }
    }
}
