/*
 * Fills the order entry control from a selected quotation board, and switches the domestic option
 * tab between a layout with and without its spread type, second month and second strike controls.
 * SetInformation picks one of four tabs from the quote key's exchange id and option byte, writes
 * side, commodity, month, quantity and price into that tab's controls, then runs a tab-specific
 * follow-up that looks up names, strike lists or contract months through the OptcomymChk,
 * GLOPTXMLChk and FuturecomymChk helpers. Field XMLLoadChk gates that work: at 0 calls are only
 * queued in three lists, at 1 the lookups run inline, and at other values timers are started
 * instead. checkBoxOptionMin_CheckedChanged reconfigures visibility, order modes, texts and
 * colours of the option tab when its checkbox toggles.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.UI;
namespace Jalnotec.Order
{
    public partial class UCMandateRensaren_Small : UserControl
    {
        // Methods
        public void SetInformation(QuotationBoard qb, string Name, int Qty)
        {
            // A checked NoLink turns the quote link off: the call changes neither the form nor the
            // temp lists. Name is the side, compared case-insensitively with "B" and "S", and Qty
            // is written into a quantity box only when nonzero.
            if (this.NoLink.Checked)
            {
                return;
            }
            // Any exception inside, such as a failed number parse or a split index out of range,
            // is caught and ignored, leaving whatever controls were already written.
            try
            {
                // While XMLLoadChk is 0 every call is queued, a null qb included, since the null
                // test comes later. The three lists grow in step, so one index in qbTemp, NameTemp
                // and QtyTemp belongs to one call, and nothing else in the method runs for it.
                if (this.XMLLoadChk == 0)
                {
                    this.qbTemp.Add(qb);
                    this.NameTemp.Add(Name);
                    this.QtyTemp.Add(Qty);
                    return;
                }
                if (qb == null)
                {
                    return;
                }
                // The exchange id is read as ASCII from the key bytes and trimmed, so padding
                // spaces do not affect the comparisons with "TIM" below.
                string exchangeId = Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();
                // qbTest keeps the last non-null quote even when one of the following checks
                // returns before any control is changed.
                this.qbTest = qb;
                // Quotes end here when the price is "--", when an option's price text equals its
                // CommodityNullValue, when the commodity is an index, or when settlement month and
                // year in the key are both zero.
                if (qb.OrderPrice == "--")
                {
                    return;
                }
                if ((qb.CommodityType == QuotationBoard.enumCommodityType.enuOption) && (qb.OrderPrice == qb.CommodityNullValue.ToString()))
                {
                    return;
                }
                if ((qb.CommodityType == QuotationBoard.enumCommodityType.enuIndex) || ((qb.fKey.bSettlementMonth == 0) && (qb.fKey.bSettlementYear == 0)))
                {
                    return;
                }
                // Tab choice is a two-by-two table: exchange "TIM" or any other, crossed with
                // bOption equal to 0x4e or any other value. For example "TIM" with 0x4e opens
                // tabPageTaiwanFuture, while another exchange with another bOption opens
                // tabPageGLOpt. The four conditions cover every case, so exactly one tab is
                // selected.
                if ((exchangeId == "TIM") && (qb.fKey.bOption == 0x4e))
                {
                    this.tabOrder.SelectedTab = this.tabPageTaiwanFuture;
                }
                else if ((exchangeId == "TIM") && (qb.fKey.bOption != 0x4e))
                {
                    this.tabOrder.SelectedTab = this.tabPageTaiwanOption;
                }
                else if ((exchangeId != "TIM") && (qb.fKey.bOption == 0x4e))
                {
                    this.tabOrder.SelectedTab = this.tabPageWorldFuture;
                }
                else if ((exchangeId != "TIM") && (qb.fKey.bOption != 0x4e))
                {
                    this.tabOrder.SelectedTab = this.tabPageGLOpt;
                }
                // Only "B" and "S" fill the tab's fields; any other side leaves them as they were,
                // but the tab switch above and the follow-up blocks after this if/else still run.
                string side = Name.ToUpper();
                if (side == "B")
                {
                    if (this.tabOrder.SelectedTab == this.tabPageTaiwanFuture)
                    {
                        this.radioButtonBuy.Checked = true;
                        // The domestic futures name gets only the commodity id from fenrenoSwitch,
                        // without the quote name that the world and GL tabs append after a space.
                        this.comboBoxTaiwanFutureName.Text = this.fenrenoSwitch.getCommodityID(qb);
                        // Quantity rule shared by all eight branches: a nonzero Qty replaces the
                        // box text, while a Qty of 0 keeps the user's quantity and only puts "1"
                        // into a box that is empty or "0". For example Qty 0 with the box at "3"
                        // leaves "3"; with the box empty it gives "1".
                        if ((Qty.ToString() == "0") || (Qty.ToString() == ""))
                        {
                            if ((this.textBoxTaiwanFutureQuantity.Text == "") || (this.textBoxTaiwanFutureQuantity.Text == "0"))
                            {
                                this.textBoxTaiwanFutureQuantity.Text = "1";
                            }
                        }
                        else
                        {
                            this.textBoxTaiwanFutureQuantity.Text = Qty.ToString();
                        }
                        this.textBoxTaiwanFuturePrice.Text = qb.OrderPrice.ToString();
                    }
                    else if (this.tabOrder.SelectedTab == this.tabPageTaiwanOption)
                    {
                        // checkBoxOptionMin is cleared before anything else is written on the
                        // option tab.
                        this.checkBoxOptionMin.Checked = false;
                        // The commodity id must already be one of the option name combo items; a
                        // linear scan compares the trimmed ASCII id with each item's text and
                        // stops at the first match.
                        string optionId = Encoding.ASCII.GetString(qb.fKey.CommodityID).ToString().Trim();
                        bool found = false;
                        for (int j = 0; j < this.comboBoxOptionName.Items.Count; j++)
                        {
                            if (this.comboBoxOptionName.Items[j].ToString() == optionId)
                            {
                                found = true;
                                break;
                            }
                        }
                        // An unknown id shows a warning box naming it in brackets and leaves the
                        // method without touching side, strike, quantity or price.
                        if (!found)
                        {
                            MessageBox.Show("[" + optionId + "] 個股選擇權商品網路下單功能尚未開放！！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        this.radioButtonBuyOpt.Checked = true;
                        // comboBoxStrikePrice1.Tag holds 1 only while the option name and month
                        // text are assigned, and is set back to 0 right after them.
                        this.comboBoxStrikePrice1.Tag = 1;
                        this.comboBoxOptionName.Text = Encoding.ASCII.GetString(qb.fKey.CommodityID).ToString().Trim();
                        // The month is assigned here and again at the end of the branch, after the
                        // strike and call/put have been written.
                        this.comboBoxOptionMonth1.Text = qb.SettingDate;
                        this.comboBoxStrikePrice1.Tag = 0;
                        if ((Qty.ToString() == "0") || (Qty.ToString() == ""))
                        {
                            if ((this.textBoxOptionQuantity.Text == "") || (this.textBoxOptionQuantity.Text == "0"))
                            {
                                this.textBoxOptionQuantity.Text = "1";
                            }
                        }
                        else
                        {
                            this.textBoxOptionQuantity.Text = Qty.ToString();
                        }
                        this.textBoxOptionPrice.Text = qb.OrderPrice.ToString();
                        // The option byte of the key is read as a character: "C" checks OptCall,
                        // and any other character checks OptPut.
                        string callPut = Convert.ToString((char)qb.fKey.bOption);
                        if (callPut == "C")
                        {
                            this.OptCall.Checked = true;
                        }
                        else
                        {
                            this.OptPut.Checked = true;
                        }
                        // Strike prices arrive scaled by 10000. For example 175000 becomes 17.5
                        // and prints "17.5", and 180000 prints "18", since the format shows at
                        // most four decimals and drops trailing zeros.
                        this.comboBoxStrikePrice1.Text = (Convert.ToDecimal(qb.fKey.StrikePrice) / 10000M).ToString("#0.####");
                        this.comboBoxOptionMonth1.Text = qb.SettingDate;
                    }
                    else if (this.tabOrder.SelectedTab == this.tabPageWorldFuture)
                    {
                        this.radioButtonBuyWorld.Checked = true;
                        this.radioPriceLMT.Checked = true;
                        this.comboBoxWorldFutureName.Text = this.fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
                        // A SettingDate of "200002" is shown as "201002"; every other date is
                        // copied unchanged. The world futures follow-up applies the same
                        // substitution again after its name lookup.
                        if (qb.SettingDate == "200002")
                        {
                            this.comboBoxWorldFutureMonth.Text = "201002";
                        }
                        else
                        {
                            this.comboBoxWorldFutureMonth.Text = qb.SettingDate;
                        }
                        if ((Qty.ToString() == "0") || (Qty.ToString() == ""))
                        {
                            if ((this.textBoxWorldFutureQuantity.Text == "") || (this.textBoxWorldFutureQuantity.Text == "0"))
                            {
                                this.textBoxWorldFutureQuantity.Text = "1";
                            }
                        }
                        else
                        {
                            this.textBoxWorldFutureQuantity.Text = Qty.ToString();
                        }
                        this.textBoxWorldFuturePrice.Text = qb.OrderPrice.ToString();
                    }
                    else if (this.tabOrder.SelectedTab == this.tabPageGLOpt)
                    {
                        // The GL option side is set by calling the GLOptBuy_Click handler directly
                        // with a null sender and empty event args.
                        object sender = null;
                        this.GLOptBuy_Click(sender, EventArgs.Empty);
                        this.GLOptLmt.Checked = true;
                        // Commodity text here is "id name" joined by one space; the follow-up
                        // block cuts it back to the part before the first space for its lookup.
                        this.GLOptComno.Text = this.fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
                        this.GLOptComym.Text = qb.SettingDate;
                        if ((Qty.ToString() == "0") || (Qty.ToString() == ""))
                        {
                            if ((this.GLOptQty.Text == "") || (this.GLOptQty.Text == "0"))
                            {
                                this.GLOptQty.Text = "1";
                            }
                        }
                        else
                        {
                            this.GLOptQty.Text = Qty.ToString();
                        }
                        string callPut = Convert.ToString((char)qb.fKey.bOption);
                        // As on the domestic option tab, the strike is converted to decimal first,
                        // so its fraction is kept.
                        this.GLOptStkprice.Text = (Convert.ToDecimal(qb.fKey.StrikePrice) / 10000M).ToString("#0.####");
                        if (callPut == "C")
                        {
                            this.GLOptCall.Checked = true;
                        }
                        else
                        {
                            this.GLOptPut.Checked = true;
                        }
                        this.GLOptUtprice.Text = qb.OrderPrice.ToString();
                    }
                }
                else if (side == "S")
                {
                    // Sell branches match the buy ones field for field, setting radioButtonSell,
                    // radioButtonSellOpt or radioButtonSellWorld, or calling GLOptSell_Click,
                    // instead of the buy controls.
                    if (this.tabOrder.SelectedTab == this.tabPageTaiwanFuture)
                    {
                        this.radioButtonSell.Checked = true;
                        this.comboBoxTaiwanFutureName.Text = this.fenrenoSwitch.getCommodityID(qb);
                        if ((Qty.ToString() == "0") || (Qty.ToString() == ""))
                        {
                            if ((this.textBoxTaiwanFutureQuantity.Text == "") || (this.textBoxTaiwanFutureQuantity.Text == "0"))
                            {
                                this.textBoxTaiwanFutureQuantity.Text = "1";
                            }
                        }
                        else
                        {
                            this.textBoxTaiwanFutureQuantity.Text = Qty.ToString();
                        }
                        this.textBoxTaiwanFuturePrice.Text = qb.OrderPrice.ToString();
                    }
                    else if (this.tabOrder.SelectedTab == this.tabPageTaiwanOption)
                    {
                        this.checkBoxOptionMin.Checked = false;
                        string optionId = Encoding.ASCII.GetString(qb.fKey.CommodityID).ToString().Trim();
                        bool found = false;
                        for (int i = 0; i < this.comboBoxOptionName.Items.Count; i++)
                        {
                            if (this.comboBoxOptionName.Items[i].ToString() == optionId)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            MessageBox.Show("[" + optionId + "] 個股選擇權商品網路下單功能尚未開放！！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        this.radioButtonSellOpt.Checked = true;
                        this.comboBoxStrikePrice1.Tag = 1;
                        this.comboBoxOptionName.Text = Encoding.ASCII.GetString(qb.fKey.CommodityID).ToString().Trim();
                        this.comboBoxOptionMonth1.Text = qb.SettingDate;
                        this.comboBoxStrikePrice1.Tag = 0;
                        if ((Qty.ToString() == "0") || (Qty.ToString() == ""))
                        {
                            if ((this.textBoxOptionQuantity.Text == "") || (this.textBoxOptionQuantity.Text == "0"))
                            {
                                this.textBoxOptionQuantity.Text = "1";
                            }
                        }
                        else
                        {
                            this.textBoxOptionQuantity.Text = Qty.ToString();
                        }
                        this.textBoxOptionPrice.Text = qb.OrderPrice.ToString();
                        this.comboBoxStrikePrice1.Text = (Convert.ToDecimal(qb.fKey.StrikePrice) / 10000M).ToString("#0.####");
                        string callPut = Convert.ToString((char)qb.fKey.bOption);
                        if (callPut == "C")
                        {
                            this.OptCall.Checked = true;
                        }
                        else
                        {
                            this.OptPut.Checked = true;
                        }
                        this.comboBoxOptionMonth1.Text = qb.SettingDate;
                    }
                    else if (this.tabOrder.SelectedTab == this.tabPageWorldFuture)
                    {
                        this.radioButtonSellWorld.Checked = true;
                        this.radioPriceLMT.Checked = true;
                        this.comboBoxWorldFutureName.Text = this.fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
                        if (qb.SettingDate == "200002")
                        {
                            this.comboBoxWorldFutureMonth.Text = "201002";
                        }
                        else
                        {
                            this.comboBoxWorldFutureMonth.Text = qb.SettingDate;
                        }
                        if ((Qty.ToString() == "0") || (Qty.ToString() == ""))
                        {
                            if ((this.textBoxWorldFutureQuantity.Text == "") || (this.textBoxWorldFutureQuantity.Text == "0"))
                            {
                                this.textBoxWorldFutureQuantity.Text = "1";
                            }
                        }
                        else
                        {
                            this.textBoxWorldFutureQuantity.Text = Qty.ToString();
                        }
                        this.textBoxWorldFuturePrice.Text = qb.OrderPrice.ToString();
                    }
                    else if (this.tabOrder.SelectedTab == this.tabPageGLOpt)
                    {
                        // As on the buy side, the GL handler is invoked directly with a null
                        // sender.
                        object sender = null;
                        this.GLOptSell_Click(sender, EventArgs.Empty);
                        this.GLOptLmt.Checked = true;
                        this.GLOptComno.Text = this.fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
                        this.GLOptComym.Text = qb.SettingDate;
                        if ((Qty.ToString() == "0") || (Qty.ToString() == ""))
                        {
                            if ((this.GLOptQty.Text == "") || (this.GLOptQty.Text == "0"))
                            {
                                this.GLOptQty.Text = "1";
                            }
                        }
                        else
                        {
                            this.GLOptQty.Text = Qty.ToString();
                        }
                        this.GLOptUtprice.Text = qb.OrderPrice.ToString();
                        string callPut = Convert.ToString((char)qb.fKey.bOption);
                        this.GLOptStkprice.Text = (Convert.ToDecimal(qb.fKey.StrikePrice) / 10000M).ToString("#0.####");
                        if (callPut == "C")
                        {
                            this.GLOptCall.Checked = true;
                        }
                        else
                        {
                            this.GLOptPut.Checked = true;
                        }
                    }
                }
                // Follow-up for the domestic futures tab, run only when a name was filled and that
                // tab is shown; comboBoxTaiwanFutureNameEnter is called before months and price
                // mode are set.
                if ((this.comboBoxTaiwanFutureName.Text != "") && (this.tabOrder.SelectedTab == this.tabPageTaiwanFuture))
                {
                    this.comboBoxTaiwanFutureNameEnter();
                    // Option commodities on this tab get two months from SpreadYMKey with
                    // checkBox2 checked; other commodities get one month from SettingDate with
                    // checkBox2 cleared.
                    if (qb.CommodityType == QuotationBoard.enumCommodityType.enuOption)
                    {
                        this.checkBox2.Checked = true;
                        QuotationBoard.struc_spreadYMKey spreadYMKey = qb.SpreadYMKey;
                        // Each key year is appended to the first three digits of the current year,
                        // and a result earlier than the current year moves ten years ahead. For
                        // example in 2024 a year1 of 3 gives 2023, which becomes 2033, while a
                        // year1 of 5 gives 2025. The month is padded to two digits, so month1 7
                        // with year 2025 yields "202507".
                        int year = Convert.ToInt16(DateTime.Now.Year.ToString().Substring(0, 3) + spreadYMKey.year1);
                        int currentYear = Convert.ToInt16(DateTime.Now.Year.ToString());
                        if (currentYear > year)
                        {
                            year += 10;
                        }
                        this.comboBoxTaiwanFutureMonth.Text = year + spreadYMKey.month1.ToString().PadLeft(2, '0');
                        year = Convert.ToInt16(DateTime.Now.Year.ToString().Substring(0, 3) + spreadYMKey.year2);
                        if (currentYear > year)
                        {
                            year += 10;
                        }
                        this.comboBoxTaiwanFutureMonth2.Text = year + spreadYMKey.month2.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        this.checkBox2.Checked = false;
                        this.comboBoxTaiwanFutureMonth.Text = qb.SettingDate;
                    }
                    // A price text of "0" is treated as a market order: the market checkbox and
                    // radioButton2 are checked and the price box is cleared and disabled. Any
                    // other price keeps the box enabled and checks radioButton4.
                    if (qb.OrderPrice.ToString() == "0")
                    {
                        this.checkBoxTaiwanFutureMarketPrice.Checked = true;
                        this.textBoxTaiwanFuturePrice.Enabled = false;
                        this.textBoxTaiwanFuturePrice.Text = "";
                        this.radioButton2.Checked = true;
                    }
                    else
                    {
                        this.checkBoxTaiwanFutureMarketPrice.Checked = false;
                        this.textBoxTaiwanFuturePrice.Enabled = true;
                        this.radioButton4.Checked = true;
                    }
                }
                // Follow-up for the domestic option tab, run only when a name was filled and that
                // tab is shown. Because XMLLoadChk 0 already returned at the top, the else branch
                // is reached only for values other than 0 and 1 and starts secTimerOpt instead of
                // the lookups.
                if ((this.comboBoxOptionName.Text != "") && (this.tabOrder.SelectedTab == this.tabPageTaiwanOption))
                {
                    if (this.XMLLoadChk == 1)
                    {
                        // The name is cut to its first three characters before the lookup, e.g.
                        // "ABCDE" becomes "ABC".
                        if (this.comboBoxOptionName.Text.Length > 3)
                        {
                            this.comboBoxOptionName.Text = this.comboBoxOptionName.Text.Substring(0, 3);
                        }
                        string comName = "";
                        // ComNameString returns a "name,label" pair or an empty string; a
                        // non-empty result without a comma makes comParts[1] throw, which the
                        // outer catch ends silently.
                        comName = this.OptcomymChk.ComNameString(this.comboBoxOptionName.Text.ToUpper());
                        if (comName != "")
                        {
                            string[] comParts = comName.Split(new char[] { ',' });
                            this.comboBoxOptionName.Text = comParts[0];
                            this.label24.Text = comParts[1];
                            // The call/put letter is read back from the radio buttons just set,
                            // Put overriding Call, and stays empty when neither is checked.
                            string callPutType = "";
                            if (this.OptCall.Checked)
                            {
                                callPutType = "C";
                            }
                            if (this.OptPut.Checked)
                            {
                                callPutType = "P";
                            }
                            // ComboXmlString gives a comma-separated strike list for the month,
                            // call/put letter and name. The strike combo is emptied and refilled
                            // with each entry in order; an empty string splits into one empty
                            // item.
                            string[] strikePrices = this.OptcomymChk.ComboXmlString(qb.SettingDate, callPutType.Trim(), this.comboBoxOptionName.Text.ToUpper()).Split(new char[] { ',' });
                            this.comboBoxStrikePrice1.Items.Clear();
                            for (int i = 0; i < strikePrices.Length; i++)
                            {
                                this.comboBoxStrikePrice1.Items.Add(strikePrices[i].ToString());
                            }
                        }
                    }
                    else
                    {
                        this.secTimerOpt.Enabled = true;
                    }
                    // Same market-price rule as the futures tab: "0" checks the option market box
                    // and clears and disables the price box.
                    if (qb.OrderPrice.ToString() == "0")
                    {
                        this.checkBoxOptionMarketPrice.Checked = true;
                        this.textBoxOptionPrice.Enabled = false;
                        this.textBoxOptionPrice.Text = "";
                    }
                    else
                    {
                        this.checkBoxOptionMarketPrice.Checked = false;
                        this.textBoxOptionPrice.Enabled = true;
                    }
                }
                // Follow-up for the GL option tab. Without a space in the combo text comCode stays
                // empty and the lookup is made with an empty code.
                if ((this.GLOptComno.Text != "") && (this.tabOrder.SelectedTab == this.tabPageGLOpt))
                {
                    string comCode = "";
                    if (this.GLOptComno.Text.IndexOf(" ") != -1)
                    {
                        comCode = this.GLOptComno.Text.Substring(0, this.GLOptComno.Text.IndexOf(" "));
                    }
                    // A non-empty GLComNameSwitch result replaces the combo text, and month and
                    // price are written again; an empty result calls GLOptButton2_Click with a
                    // null sender and clears the combo selection.
                    string glComName = this.GLOPTXMLChk.GLComNameSwitch(comCode);
                    if (glComName != "")
                    {
                        this.GLOptComno.Text = glComName;
                        this.GLOptComym.Text = qb.SettingDate;
                        this.GLOptUtprice.Text = qb.OrderPrice.ToString();
                    }
                    else
                    {
                        this.GLOptButton2_Click(null, EventArgs.Empty);
                        this.GLOptComno.SelectedIndex = -1;
                    }
                    // Price "0" switches GL options to market mode with the price box cleared and
                    // disabled; any other price selects limit mode and enables it.
                    if (qb.OrderPrice.ToString() == "0")
                    {
                        this.GLOptMkt.Checked = true;
                        this.GLOptUtprice.Enabled = false;
                        this.GLOptUtprice.Text = "";
                    }
                    else
                    {
                        this.GLOptLmt.Checked = true;
                        this.GLOptUtprice.Enabled = true;
                    }
                }
                // Follow-up for the world futures tab; ChangeChk is set to "1" before any lookup.
                if ((this.comboBoxWorldFutureName.Text != "") && (this.tabOrder.SelectedTab == this.tabPageWorldFuture))
                {
                    this.ChangeChk = "1";
                    string futureCode = "";
                    if (this.comboBoxWorldFutureName.Text.IndexOf(" ") != -1)
                    {
                        futureCode = this.comboBoxWorldFutureName.Text.Substring(0, this.comboBoxWorldFutureName.Text.IndexOf(" "));
                    }
                    if (this.XMLLoadChk == 1)
                    {
                        string futureName = this.FuturecomymChk.GLComNameSwitch(futureCode);
                        // Getwarndt is asked about the mapped name and the month text before the
                        // name itself is tested, so an unknown code can end here. An empty answer
                        // shows a warning, calls button1_Click and returns, which also skips the
                        // focus step and the final price block.
                        if (this.FuturecomymChk.Getwarndt(futureName, this.comboBoxWorldFutureMonth.Text) == "")
                        {
                            MessageBox.Show("無此商品月份合約！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            this.button1_Click(null, EventArgs.Empty);
                            return;
                        }
                        if (futureName != "")
                        {
                            string minPrice = "";
                            minPrice = this.FuturecomymChk.Getminprc2(futureName);
                            this.comboBoxWorldFutureName.Text = futureName;
                            if (qb.SettingDate == "200002")
                            {
                                this.comboBoxWorldFutureMonth.Text = "201002";
                            }
                            else
                            {
                                this.comboBoxWorldFutureMonth.Text = qb.SettingDate;
                            }
                            // When Getminprc2 returns anything but "1", the price is split into a
                            // whole part and a second part shown over that value in label14.
                            if (minPrice != "1")
                            {
                                this.textBoxWorldFuturePrice2.Visible = true;
                                this.label14.Visible = true;
                                this.label14.Text = "/" + minPrice;
                                string orderPrice = "";
                                orderPrice = qb.OrderPrice;
                                // Apostrophe form: "105'16" becomes "105$16" and splits into "105"
                                // and "16".
                                if (orderPrice.IndexOf("'") != -1)
                                {
                                    string replaced = orderPrice.Replace("'", "$");
                                    string[] priceParts = replaced.Split(new char[] { '$' });
                                    this.textBoxWorldFuturePrice.Text = priceParts[0];
                                    this.textBoxWorldFuturePrice2.Text = priceParts[1];
                                }
                                else if (orderPrice.IndexOf(".") != -1)
                                {
                                    // Decimal form: the whole part goes to the first box and the
                                    // fraction is scaled by the value. For example "105.5" with
                                    // "32" gives 105 and (105.5 - 105) * 32 = 16. minPrice must
                                    // parse as an integer and the whole part as Int32, or the
                                    // catch ends the method.
                                    string[] decimalParts = orderPrice.Split(new char[] { '.' });
                                    this.textBoxWorldFuturePrice.Text = decimalParts[0];
                                    this.textBoxWorldFuturePrice2.Text = Convert.ToString((double)((Convert.ToDouble(orderPrice) - Convert.ToInt32(decimalParts[0])) * Convert.ToInt32(minPrice)));
                                }
                                else
                                {
                                    // A price with neither separator is copied whole and the
                                    // second box shows "0".
                                    this.textBoxWorldFuturePrice.Text = orderPrice;
                                    this.textBoxWorldFuturePrice2.Text = "0";
                                }
                            }
                            else
                            {
                                // A value of "1" hides the second price box and its label and
                                // resets the label text to "/32".
                                this.textBoxWorldFuturePrice2.Visible = false;
                                this.label14.Visible = false;
                                this.label14.Text = "/32";
                                this.textBoxWorldFuturePrice2.Text = "";
                            }
                        }
                        else
                        {
                            // An empty name mapping calls button1_Click and clears the combo
                            // selection.
                            this.button1_Click(null, EventArgs.Empty);
                            this.comboBoxWorldFutureName.SelectedIndex = -1;
                        }
                    }
                    else
                    {
                        // XMLLoadChk values other than 1 start secTimer instead of the name and
                        // month lookups.
                        this.secTimer.Enabled = true;
                    }
                    // Focus moves to the quantity box with its whole text selected, ready to be
                    // typed over.
                    this.textBoxWorldFutureQuantity.Focus();
                    this.textBoxWorldFutureQuantity.Select(0, this.textBoxWorldFutureQuantity.Text.Length);
                }
                // This block runs for whichever tab got this far, not only world futures: price
                // "0" selects radioPriceMKT and clears and disables both world price boxes, and
                // any other price selects radioPriceLMT and enables them.
                if (qb.OrderPrice.ToString() == "0")
                {
                    this.radioPriceMKT.Checked = true;
                    this.textBoxWorldFuturePrice.Enabled = false;
                    this.textBoxWorldFuturePrice.Text = "";
                    this.textBoxWorldFuturePrice2.Enabled = false;
                    this.textBoxWorldFuturePrice2.Text = "";
                }
                else
                {
                    this.radioPriceLMT.Checked = true;
                    this.textBoxWorldFuturePrice.Enabled = true;
                    this.textBoxWorldFuturePrice2.Enabled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checked disables fsButton6, 7 and 9, hides OPTBack, shows the spread type, second month
        /// and strike controls, panels 4 and 5 and label25, and uses neutral colours; unchecked
        /// reverses visibility and enablement and paints the LightCoral scheme.
        /// </summary>
        private void checkBoxOptionMin_CheckedChanged(object sender, EventArgs e)
        {
            // sender is cast to CheckBox without a check, so the handler must be raised by a
            // CheckBox; a null or other sender throws here.
            CheckBox box = (CheckBox)sender;
            if (box.Checked)
            {
                this.fsButton9.Enabled = false;
                this.fsButton6.Enabled = false;
                this.fsButton7.Enabled = false;
                this.OPTBack.Visible = false;
                this.comboBoxSpreadType.Visible = true;
                this.txtBoxOptionMonth2.Visible = true;
                this.comboBoxStrikePrice2.Visible = true;
                this.panel4.Visible = true;
                this.panel5.Visible = true;
                this.label25.Visible = true;
                // The order mode list is rebuilt rather than edited, so earlier items are dropped
                // and only IOC and FOK remain, with IOC selected.
                this.comboBoxOrderMode.Items.Clear();
                this.comboBoxOrderMode.Items.Add("IOC");
                this.comboBoxOrderMode.Items.Add("FOK");
                this.comboBoxOrderMode.Text = "IOC";
                // Visible texts come from LocalString resources keyed "SpreadType1" and
                // "Difference", so label1 reads "Difference" in this layout and "Price" when
                // unchecked.
                this.comboBoxSpreadType.Text = LocalString.GetString("SpreadType1");
                this.label20.ForeColor = Color.Black;
                this.label4.ForeColor = Color.Black;
                this.label2.ForeColor = Color.Black;
                this.label21.ForeColor = Color.Black;
                this.label3.ForeColor = Color.Black;
                this.label6.ForeColor = Color.Black;
                this.label1.ForeColor = Color.Black;
                this.label23.ForeColor = Color.Black;
                this.label5.ForeColor = Color.Black;
                this.label4.BackColor = Color.Transparent;
                this.label2.BackColor = Color.Transparent;
                this.label21.BackColor = Color.Transparent;
                this.label3.BackColor = Color.Transparent;
                this.label6.BackColor = Color.Transparent;
                this.label1.BackColor = Color.Transparent;
                this.label23.BackColor = Color.Transparent;
                this.label5.BackColor = Color.Transparent;
                this.label25.BackColor = Color.Transparent;
                this.fsButton6.BackColor = Color.Transparent;
                this.fsButton7.BackColor = Color.Transparent;
                this.fsButton8.BackColor = Color.Transparent;
                this.fsButton9.BackColor = Color.Transparent;
                this.fsButton10.BackColor = Color.Transparent;
                // Buy and sell radios of both sets are coloured dark red and green, while labels
                // and call/put controls turn black on transparent backgrounds.
                this.radioButtonBuyOpt.ForeColor = Color.DarkRed;
                this.radioButtonSellOpt.ForeColor = Color.Green;
                this.radioButtonBuyOpt2.ForeColor = Color.DarkRed;
                this.radioButtonSellOpt2.ForeColor = Color.Green;
                this.OptCall.ForeColor = Color.Black;
                this.OptPut.ForeColor = Color.Black;
                this.OptCall2.ForeColor = Color.Black;
                this.OptPut2.ForeColor = Color.Black;
                this.checkBoxOptionMarketPrice.ForeColor = Color.Black;
                this.label24.ForeColor = Color.Black;
                // The buy and call radios numbered 2 are preselected each time the box is checked,
                // and the first-set buy/sell radios become visible with label20.
                this.radioButtonBuyOpt2.Checked = true;
                this.OptCall2.Checked = true;
                this.label1.Text = LocalString.GetString("Difference");
                this.label20.Visible = true;
                this.radioButtonBuyOpt.Visible = true;
                this.radioButtonSellOpt.Visible = true;
                this.panel3.BackColor = Color.Transparent;
                this.label24.BackColor = Color.Transparent;
                this.checkBoxOptionMin.BackColor = Color.Transparent;
                this.OCHK.BackColor = Color.Transparent;
                this.OCHK_Enter.BackColor = Color.Transparent;
                this.checkBoxOptionMarketPrice.BackColor = Color.Transparent;
            }
            else
            {
                // The unchecked state restores the three buttons and OPTBack and hides every
                // control the checked branch showed.
                this.fsButton9.Enabled = true;
                this.fsButton6.Enabled = true;
                this.fsButton7.Enabled = true;
                this.OPTBack.Visible = true;
                this.comboBoxSpreadType.Visible = false;
                this.comboBoxSpreadType.Visible = false;
                this.txtBoxOptionMonth2.Visible = false;
                this.comboBoxStrikePrice2.Visible = false;
                this.panel4.Visible = false;
                this.panel5.Visible = false;
                this.label25.Visible = false;
                // DAY is added back as the first and default order mode, ahead of IOC and FOK.
                this.comboBoxOrderMode.Items.Clear();
                this.comboBoxOrderMode.Items.Add("DAY");
                this.comboBoxOrderMode.Items.Add("IOC");
                this.comboBoxOrderMode.Items.Add("FOK");
                this.comboBoxOrderMode.Text = "DAY";
                this.label1.Text = LocalString.GetString("Price");
                // Labels, radios, call/put controls and the market checkbox take
                // Colors.OrderBuyClickForeColor, and backgrounds become LightCoral.
                this.label20.ForeColor = Colors.OrderBuyClickForeColor;
                this.label4.ForeColor = Colors.OrderBuyClickForeColor;
                this.label2.ForeColor = Colors.OrderBuyClickForeColor;
                this.label21.ForeColor = Colors.OrderBuyClickForeColor;
                this.label3.ForeColor = Colors.OrderBuyClickForeColor;
                this.label6.ForeColor = Colors.OrderBuyClickForeColor;
                this.label1.ForeColor = Colors.OrderBuyClickForeColor;
                this.label23.ForeColor = Colors.OrderBuyClickForeColor;
                this.label5.ForeColor = Colors.OrderBuyClickForeColor;
                this.label4.BackColor = Color.LightCoral;
                this.label2.BackColor = Color.LightCoral;
                this.label21.BackColor = Color.LightCoral;
                this.label3.BackColor = Color.LightCoral;
                this.label6.BackColor = Color.LightCoral;
                this.label1.BackColor = Color.LightCoral;
                this.label23.BackColor = Color.LightCoral;
                this.label5.BackColor = Color.LightCoral;
                this.fsButton6.BackColor = Color.LightCoral;
                this.fsButton7.BackColor = Color.LightCoral;
                this.fsButton8.BackColor = Color.LightCoral;
                this.fsButton9.BackColor = Color.LightCoral;
                this.fsButton10.BackColor = Color.LightCoral;
                this.radioButtonBuyOpt.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonSellOpt.ForeColor = Colors.OrderBuyClickForeColor;
                this.OptCall.ForeColor = Colors.OrderBuyClickForeColor;
                this.OptPut.ForeColor = Colors.OrderBuyClickForeColor;
                this.checkBoxOptionMarketPrice.ForeColor = Colors.OrderBuyClickForeColor;
                this.label24.ForeColor = Colors.OrderBuyClickForeColor;
                // radioButtonBuyOpt is checked and then hidden together with radioButtonSellOpt
                // and label20, so the side stays buy while those radios are not shown.
                this.radioButtonBuyOpt.Checked = true;
                this.label20.Visible = false;
                this.radioButtonBuyOpt.Visible = false;
                this.radioButtonSellOpt.Visible = false;
                this.panel3.BackColor = Color.LightCoral;
                this.label24.BackColor = Color.LightCoral;
                this.checkBoxOptionMin.BackColor = Color.LightCoral;
                this.OCHK.BackColor = Color.LightCoral;
                this.OCHK_Enter.BackColor = Color.LightCoral;
                this.checkBoxOptionMarketPrice.BackColor = Color.LightCoral;
            }
        }
    }
}
