/*
 * Fills the order-entry control from a clicked quote and switches the local-option form between
 * single-leg and spread entry. SetInformation first filters the quote, then picks the world-future
 * or global-option tab from the exchange ID and option byte. It then writes side, commodity name,
 * month, quantity, price and strike into that tab's fields. Names are resolved through the
 * OptcomymChk, GLOPTXMLChk and FuturecomymChk lookups, and market or limit mode is set from the
 * order price. XMLLoadChk decides whether quotes are only queued in qbTemp/NameTemp/QtyTemp,
 * resolved at once, or left to secTimer/secTimerOpt. The checkBoxOptionMin handler reshapes the
 * option tab's controls, order modes and colors for each mode.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Xml.Serialization;


using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Client;
using Jalnotec.Messages;

using Jalnotec.Stocks;
using C1.Win.C1FlexGrid;
using Microsoft.VisualBasic;

namespace Jalnotec.Order
{
    public partial class SimpleOrder : System.Windows.Forms.UserControl
    {
        #region External Functions

        /// <summary>
        /// Name selects the side ("B" buy, "S" sell, case-insensitive) and Qty the quantity, where
        /// 0 means keep what is typed. qb carries the commodity key, order price and settlement
        /// date copied into the form.
        /// </summary>
        public void SetInformation(Jalnotec.Stocks.QuotationBoard qb, string Name, int Qty)
        {
            // With NoLink checked, a clicked quote does nothing at all, not even queuing.
            if (NoLink.Checked)
            {
                return;
            }

            // The catch below is empty, so any exception ends the fill silently and leaves
            // whatever fields were already written.
            try
            {
                // While XMLLoadChk is 0 the arguments are appended to three parallel lists at the
                // same index and nothing is filled. This check runs before the null test, so a
                // null qb is queued too.
                if (XMLLoadChk == 0)
                {
                    qbTemp.Add(qb);

                    NameTemp.Add(Name);

                    QtyTemp.Add(Qty);

                    return;
                }

                //選取商品為 無效商品則不反應
                if (qb == null)
                {
                    return;
                }

                // The exchange ID bytes are decoded as ASCII and trimmed of surrounding whitespace
                // so the "TIM" comparisons below match the bare code.
                string exchangeID = System.Text.Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();
                // qbTest is set before the filters below, so it also holds quotes that are then
                // rejected.
                qbTest = qb;

                // A "--" price marks a quote with no usable price; the form is left unchanged.
                if (qb.OrderPrice == "--")
                {
                    return;
                }

                // A spread whose order price equals its CommodityNullValue has no price either and
                // is skipped.
                if (qb.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.CommoditySpread && qb.OrderPrice == qb.CommodityNullValue.ToString())
                {
                    return;
                }

                // Index quotes and quotes whose key has both settlement month and year 0 are not
                // orderable here.
                if (qb.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.Index || (qb.fKey.bSettlementMonth == 0 && qb.fKey.bSettlementYear == 0))
                {
                    return;
                }

                // This check and the next one together reject every quote whose exchange is "TIM",
                // whatever its option byte.
                if ((exchangeID == "TIM" && qb.fKey.bOption == 78))
                {
                    return;
                }

                if ((exchangeID == "TIM" && qb.fKey.bOption != 78))
                {
                    return;
                }

                // Remaining quotes pick the tab from the option byte: 78 selects the world-future
                // tab, any other value the global-option tab.
                if (exchangeID != "TIM" && qb.fKey.bOption == 78)
                {
                    this.tabOrder.SelectedTab = this.tabPageWorldFuture;
                }
                else if (exchangeID != "TIM" && qb.fKey.bOption != 78)
                {
                    this.tabOrder.SelectedTab = this.tabPageGLOpt;
                }

                // Name is upper-cased, so "b" and "s" match too. Any other value writes no fields,
                // but the steps after the switch still run. A null Name throws and is swallowed.
                switch (Name.ToUpper())
                {
                    case "labName":
                        break;
                    case "B":
                        {
                            // Each tab branch sets the side, name, month, quantity and price for
                            // that tab's own controls.
                            if (this.tabOrder.SelectedTab == this.tabPageTaiwanFuture)
                            {
                                this.radioButtonBuy.Checked = true;
                                // The ASCII commodity ID and the display name are joined with no
                                // separator here.
                                this.comboBoxTaiwanFutureName.Text = System.Text.Encoding.ASCII.GetString(qb.fKey.CommodityID) + qb.Name;

                                this.comboBoxTaiwanFutureMonth.Text = qb.SettingDate;
                                // Qty is an int, so its text is never "" and this tests Qty == 0.
                                // With 0, a typed quantity is kept and only "" or "0" becomes "1".
                                // Any other value overwrites the box, e.g. Qty 3 gives "3" and a
                                // negative Qty is written as is.
                                if (Qty.ToString() == "0" || Qty.ToString() == "")
                                {
                                    if (this.textBoxTaiwanFutureQuantity.Text == "" || this.textBoxTaiwanFutureQuantity.Text == "0")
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
                                // Buying from a quote also clears checkBoxOptionMin, which puts
                                // the option tab back into single-leg mode.
                                this.radioButtonBuyOpt.Checked = true;
                                this.checkBoxOptionMin.Checked = false;

                                this.comboBoxOptionName.Text = System.Text.Encoding.ASCII.GetString(qb.fKey.CommodityID) + qb.Name;
                                this.txtBoxOptionMonth1.Text = qb.SettingDate;

                                if (Qty.ToString() == "0" || Qty.ToString() == "")
                                {
                                    if (this.textBoxOptionQuantity.Text == "" || this.textBoxOptionQuantity.Text == "0")
                                    {
                                        this.textBoxOptionQuantity.Text = "1";
                                    }
                                }
                                else
                                {
                                    this.textBoxOptionQuantity.Text = Qty.ToString();
                                }

                                this.textBoxOptionPrice.Text = qb.OrderPrice.ToString();

                                // The option byte read as a character decides the type: "C" checks
                                // Call, anything else Put. The strike below is fKey.StrikePrice
                                // divided by 10000 and printed with up to four decimals, e.g.
                                // 185000 gives "18.5" and 1234567 gives "123.4567".
                                string strTemp = System.Convert.ToString((char)qb.fKey.bOption);
                                if (strTemp == "C")
                                {
                                    this.OptCall.Checked = true;
                                }
                                else
                                {
                                    this.OptPut.Checked = true;
                                }

                                //執行價
                                this.comboBoxStrikePrice1.Text = (System.Convert.ToDecimal(qb.fKey.StrikePrice) / (decimal)10000).ToString("#0.####");

                                //年月
                                this.txtBoxOptionMonth1.Text = qb.SettingDate;
                            }
                            else if (this.tabOrder.SelectedTab == this.tabPageWorldFuture)
                            {
                                // World-future fills always start in limit mode; the final step of
                                // the method may then switch to market when the price is "0".
                                this.radioButtonBuyWorld.Checked = true;
                                //期貨購買後不知道為何會自動跑到買入行情去 ,先設為LMT
                                radioPriceLMT.Checked = true;
                                // The name is the mapped commodity ID, one space, then the display
                                // name. The lookup step below cuts the ID back out at that first
                                // space.
                                this.comboBoxWorldFutureName.Text = fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
                                // A settlement date of "200002" is shown as "201002"; the same
                                // substitution is repeated in the lookup step below.
                                if (qb.SettingDate == "200002")
                                {
                                    comboBoxWorldFutureMonth.Text = "201002";
                                }
                                else
                                {
                                    comboBoxWorldFutureMonth.Text = qb.SettingDate;
                                }

                                if (Qty.ToString() == "0" || Qty.ToString() == "")
                                {
                                    if (this.textBoxWorldFutureQuantity.Text == "" || this.textBoxWorldFutureQuantity.Text == "0")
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
                                // The buy button's click handler is called directly, with a null
                                // sender, to apply the buy side as a click would.
                                GLOptBuy_Click(null, System.EventArgs.Empty);
                                this.GLOptLmt.Checked = true;
                                // Same ID-space-name format as the world-future tab, split again
                                // at the space after the switch.
                                this.GLOptComno.Text = fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
                                this.GLOptComym.Text = qb.SettingDate;
                                if (Qty.ToString() == "0" || Qty.ToString() == "")
                                {
                                    if (this.GLOptQty.Text == "" || this.GLOptQty.Text == "0")
                                    {
                                        this.GLOptQty.Text = "1";
                                    }
                                }
                                else
                                {
                                    this.GLOptQty.Text = Qty.ToString();
                                }
                                string strTemp = System.Convert.ToString((char)qb.fKey.bOption);

                                // The strike is converted to decimal before the division, so its
                                // fractional part is kept, as on the local option tab.
                                this.GLOptStkprice.Text = (System.Convert.ToDecimal(qb.fKey.StrikePrice) / (decimal)10000).ToString("#0.####");
                                // As on the local option tab, "C" means call and every other
                                // option byte means put.
                                if (strTemp == "C")
                                {
                                    this.GLOptCall.Checked = true;
                                }
                                else
                                {
                                    this.GLOptPut.Checked = true;
                                }

                                // The order price is used as the global-option unit price.
                                this.GLOptUtprice.Text = qb.OrderPrice.ToString();
                            }
                        }
                        break;
                    case "S":
                        {
                            // The sell case mirrors the buy case field by field, with the sell
                            // radio buttons or sell click handler instead.
                            if (this.tabOrder.SelectedTab == this.tabPageTaiwanFuture)
                            {
                                this.radioButtonSell.Checked = true;
                                this.comboBoxTaiwanFutureName.Text = System.Text.Encoding.ASCII.GetString(qb.fKey.CommodityID) + qb.Name;

                                this.comboBoxTaiwanFutureMonth.Text = qb.SettingDate;
                                if (Qty.ToString() == "0" || Qty.ToString() == "")
                                {
                                    if (this.textBoxTaiwanFutureQuantity.Text == "" || this.textBoxTaiwanFutureQuantity.Text == "0")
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
                                // Unlike the buy case, selling does not clear checkBoxOptionMin,
                                // so the option tab stays in whichever mode it was in.
                                this.radioButtonSellOpt.Checked = true;
                                this.comboBoxOptionName.Text = System.Text.Encoding.ASCII.GetString(qb.fKey.CommodityID) + qb.Name;
                                this.txtBoxOptionMonth1.Text = qb.SettingDate;

                                if (Qty.ToString() == "0" || Qty.ToString() == "")
                                {
                                    if (this.textBoxOptionQuantity.Text == "" || this.textBoxOptionQuantity.Text == "0")
                                    {
                                        this.textBoxOptionQuantity.Text = "1";
                                    }
                                }
                                else
                                {
                                    this.textBoxOptionQuantity.Text = Qty.ToString();
                                }

                                this.textBoxOptionPrice.Text = qb.OrderPrice.ToString();

                                //執行價
                                this.comboBoxStrikePrice1.Text = (System.Convert.ToDecimal(qb.fKey.StrikePrice) / (decimal)10000).ToString("#0.####");

                                //type
                                string strTemp = System.Convert.ToString((char)qb.fKey.bOption);
                                if (strTemp == "C")
                                {
                                    this.OptCall.Checked = true;
                                }
                                else
                                {
                                    this.OptPut.Checked = true;
                                }

                                //年月
                                this.txtBoxOptionMonth1.Text = qb.SettingDate;
                            }
                            else if (this.tabOrder.SelectedTab == this.tabPageWorldFuture)
                            {
                                // Sell side on the world-future tab, again forced to limit mode
                                // first.
                                this.radioButtonSellWorld.Checked = true;
                                radioPriceLMT.Checked = true;
                                this.comboBoxWorldFutureName.Text = fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
                                if (qb.SettingDate == "200002")
                                {
                                    comboBoxWorldFutureMonth.Text = "201002";
                                }
                                else
                                {
                                    comboBoxWorldFutureMonth.Text = qb.SettingDate;
                                }

                                if (Qty.ToString() == "0" || Qty.ToString() == "")
                                {
                                    if (this.textBoxWorldFutureQuantity.Text == "" || this.textBoxWorldFutureQuantity.Text == "0")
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
                                // Calls the sell button's click handler directly, with a null
                                // sender, as the buy case does for buy.
                                GLOptSell_Click(null, System.EventArgs.Empty);
                                this.GLOptLmt.Checked = true;
                                this.GLOptComno.Text = fenrenoSwitch.getCommodityID(qb) + " " + qb.Name;
                                this.GLOptComym.Text = qb.SettingDate;
                                if (Qty.ToString() == "0" || Qty.ToString() == "")
                                {
                                    if (this.GLOptQty.Text == "" || this.GLOptQty.Text == "0")
                                    {
                                        this.GLOptQty.Text = "1";
                                    }
                                }
                                else
                                {
                                    this.GLOptQty.Text = Qty.ToString();
                                }
                                this.GLOptUtprice.Text = qb.OrderPrice.ToString();
                                // Call or put comes from the option byte, and the strike is scaled
                                // by 10000 exactly as in the buy case.
                                string strTemp = System.Convert.ToString((char)qb.fKey.bOption);
                                this.GLOptStkprice.Text = (System.Convert.ToDecimal(qb.fKey.StrikePrice) / (decimal)10000).ToString("#0.####");
                                if (strTemp == "C")
                                {
                                    this.GLOptCall.Checked = true;
                                }
                                else
                                {
                                    this.GLOptPut.Checked = true;
                                }
                            }
                        }
                        break;

                    // Unknown side names leave the tab fields as they were.
                    default:
                        break;
                }

                // Post-fill for the Taiwan-future tab, entered only when a name is present and
                // that tab is selected.
                if (this.comboBoxTaiwanFutureName.Text != "" && this.tabOrder.SelectedTab == this.tabPageTaiwanFuture)
                {
                    // For a spread the spread checkbox is set and both leg months come from
                    // SpreadYMKey instead of SettingDate.
                    if (qb.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.CommoditySpread)
                    {
                        this.checkBox2.Checked = true;

                        Jalnotec.Stocks.QuotationBoard.struc_spreadYMKey spreadYMKey = qb.SpreadYMKey;

                        //FOR 年
                        string strYear = System.DateTime.Now.Year.ToString().Substring(0, 3);

                        // Each leg's single-digit year is appended to the first three digits of
                        // the current year, and a digit of 0 moves to the next decade. For
                        // example, in 2024 year1 5 and month1 3 give "202503", while year1 0 and
                        // month1 1 give "203001".
                        if (spreadYMKey.year1 == 0)
                            strYear = System.Convert.ToString(System.Convert.ToInt16(strYear) + 1);

                        this.comboBoxTaiwanFutureMonth.Text = strYear + spreadYMKey.year1.ToString() + spreadYMKey.month1.ToString().PadLeft(2, '0');

                        strYear = System.DateTime.Now.Year.ToString().Substring(0, 3);

                        if (spreadYMKey.year2 == 0)
                            strYear = System.Convert.ToString(System.Convert.ToInt16(strYear) + 1);

                        // The second leg uses the same decade rule with year2 and month2.
                        this.comboBoxTaiwanFutureMonth2.Text = strYear + spreadYMKey.year2.ToString() + spreadYMKey.month2.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        // Non-spread quotes clear the spread checkbox and use the plain settlement
                        // date.
                        this.checkBox2.Checked = false;
                        this.comboBoxTaiwanFutureMonth.Text = qb.SettingDate;
                    }

                    // comboBoxTaiwanFutureNameEnter runs after the name and month are both
                    // written, so it sees the filled values.
                    comboBoxTaiwanFutureNameEnter();

                    // An order price of "0" is treated as a market order: the market box is
                    // checked and the price box disabled and emptied.
                    if (qb.OrderPrice.ToString() == "0")
                    {
                        this.checkBoxTaiwanFutureMarketPrice.Checked = true;
                        this.textBoxTaiwanFuturePrice.Enabled = false;
                        this.textBoxTaiwanFuturePrice.Text = "";
                    }
                    else
                    {
                        this.checkBoxTaiwanFutureMarketPrice.Checked = false;
                        this.textBoxTaiwanFuturePrice.Enabled = true;
                    }
                }

                // Post-fill for the local-option tab. XMLLoadChk is non-zero here, because 0
                // returned earlier.
                if (this.comboBoxOptionName.Text != "" && this.tabOrder.SelectedTab == this.tabPageTaiwanOption)
                {
                    // With XMLLoadChk 1 the name is resolved at once from OptcomymChk; any other
                    // value starts secTimerOpt instead.
                    if (XMLLoadChk == 1)
                    {
                        // The name is cut to its first three characters. A shorter name makes
                        // Substring throw, which ends the method through the empty catch.
                        comboBoxOptionName.Text = comboBoxOptionName.Text.Substring(0, 3);
                        string strCom = OptcomymChk.ComNameString(comboBoxOptionName.Text.ToUpper());
                        if (strCom != "")
                        {
                            // The lookup result is split on commas: the first part becomes the
                            // commodity name and the second goes to label24. A result with no
                            // comma throws at index 1.
                            string[] strCominChk = strCom.Split(',');

                            comboBoxOptionName.Text = strCominChk[0];
                            label24.Text = strCominChk[1];

                            // The type is taken from the radios written above: "C" for call and
                            // "P" for put. If neither is checked it stays "" and the strike lookup
                            // gets an empty type.
                            string Strtype = "";
                            if (OptCall.Checked)
                            {
                                Strtype = "C";
                            }
                            if (OptPut.Checked)
                            {
                                Strtype = "P";
                            }

                            // The strike lookup returns one comma-separated string built from
                            // settlement date, type and name.
                            string strValue = OptcomymChk.ComboXmlString(qb.SettingDate, Strtype.Trim(), comboBoxOptionName.Text.ToUpper());

                            string[] strStrikePrices = strValue.Split(',');

                            // The strike list is cleared and refilled so it holds only the strikes
                            // for this contract. The strike text written earlier stays in the box.
                            comboBoxStrikePrice1.Items.Clear();

                            for (int i = 0; i < strStrikePrices.Length; i++)
                            {
                                comboBoxStrikePrice1.Items.Add(strStrikePrices[i].ToString());
                            }
                        }
                    }
                    else
                    {
                        // The timer is enabled here and nothing is resolved immediately on this
                        // path.
                        this.secTimerOpt.Enabled = true;
                    }
                    // Same market rule as the Taiwan-future tab: price "0" checks market and
                    // clears the disabled price box.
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

                // Post-fill for the global-option tab: the ID before the first space is mapped to
                // the tab's commodity name.
                if (this.GLOptComno.Text != "" && this.tabOrder.SelectedTab == this.tabPageGLOpt)
                {
                    string strID = "";
                    // With no space in the text, strID stays "" and is still passed to the lookup.
                    if (GLOptComno.Text.IndexOf(" ") != -1)
                    {
                        strID = GLOptComno.Text.Substring(0, GLOptComno.Text.IndexOf(" "));
                    }
                    // A non-empty mapping replaces the combined text with the mapped name and
                    // rewrites month and unit price.
                    string strTemp = GLOPTXMLChk.GLComNameSwitch(strID);
                    if (strTemp != "")
                    {
                        GLOptComno.Text = strTemp;
                        GLOptComym.Text = qb.SettingDate;
                        GLOptUtprice.Text = qb.OrderPrice.ToString();
                    }
                    else
                    {
                        // Without a mapping, GLOptButton2_Click runs and the commodity selection
                        // is cleared.
                        GLOptButton2_Click(null, System.EventArgs.Empty);
                        GLOptComno.SelectedIndex = -1;
                    }
                    // Price "0" checks market mode and clears the disabled unit price; anything
                    // else re-enables limit mode.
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
                // Post-fill for the world-future tab; ChangeChk is set to "1" before the name is
                // resolved.
                if (this.comboBoxWorldFutureName.Text != "" && this.tabOrder.SelectedTab == this.tabPageWorldFuture)
                {
                    ChangeChk = "1";

                    string strID = "";
                    if (comboBoxWorldFutureName.Text.IndexOf(" ") != -1)
                    {
                        strID = comboBoxWorldFutureName.Text.Substring(0, comboBoxWorldFutureName.Text.IndexOf(" "));
                    }

                    // With XMLLoadChk 1 the name is mapped and checked at once through
                    // FuturecomymChk; otherwise secTimer is started.
                    if (XMLLoadChk == 1)
                    {
                        string  strNameTemp = FuturecomymChk.GLComNameSwitch(strID);
                        // Getwarndt runs with the mapped name and the month already in the box,
                        // before the mapped name is checked for "". An empty result shows an error
                        // dialog, runs button1_Click and returns. That return skips the focus step
                        // and the final market/limit step.
                        string comp = FuturecomymChk.Getwarndt(strNameTemp, comboBoxWorldFutureMonth.Text);

                        if (comp == "")
                        {
                            MessageBox.Show("無此商品月份合約！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            button1_Click(null, System.EventArgs.Empty);

                            return;
                        }

                        // A mapped name is written back with the month, applying the "200002"
                        // substitution again.
                        if (strNameTemp != "")
                        {
                            string minp = "";
                            minp = FuturecomymChk.Getminprc2(strNameTemp);

                            comboBoxWorldFutureName.Text = strNameTemp;

                            if (qb.SettingDate == "200002")
                            {
                                comboBoxWorldFutureMonth.Text = "201002";
                            }
                            else
                            {
                                comboBoxWorldFutureMonth.Text = qb.SettingDate;
                            }

                            // When the minimum-price value is not "1", the price is split into a
                            // whole part and a second part, and label14 shows "/" plus that value
                            // as the denominator.
                            if (minp != "1")
                            {
                                this.textBoxWorldFuturePrice2.Visible = true;
                                label14.Visible = true;
                                label14.Text = "/" + minp;

                                //原有價格
                                string strPri = "";
                                strPri = qb.OrderPrice;

                                // A price with an apostrophe is split there: for example "105'16"
                                // gives "105" in the first box and "16" in the second.
                                if (strPri.IndexOf("'") != -1)
                                {
                                    // The apostrophe is swapped for "$" and the text split on "$",
                                    // so parts 0 and 1 are the text before and after it.
                                    string strPri2 = strPri.Replace("'", "$");

                                    string[] strPri3 = strPri2.Split('$');

                                    textBoxWorldFuturePrice.Text = strPri3[0];  //整數部份

                                    textBoxWorldFuturePrice2.Text = strPri3[1]; //小數部分
                                }
                                else if (strPri.IndexOf(".") != -1)
                                {
                                    // A decimal price keeps its whole part, and the fraction is
                                    // multiplied by the denominator. For example "105.5" with minp
                                    // "32" gives "105" and (105.5 - 105) * 32 = "16".
                                    string[] strPri2 = strPri.Split('.');

                                    textBoxWorldFuturePrice.Text = strPri2[0];

                                    // Convert.ToInt32(minp) throws for a non-integer value, which
                                    // ends the method through the empty catch.
                                    textBoxWorldFuturePrice2.Text = Convert.ToString((Convert.ToDouble(strPri) - Convert.ToInt32(strPri2[0])) * Convert.ToInt32(minp));
                                }
                                else
                                {
                                    // A price with neither separator goes whole into the first
                                    // box, with "0" as the second part.
                                    textBoxWorldFuturePrice.Text = strPri;
                                    textBoxWorldFuturePrice2.Text = "0";
                                }
                            }
                            else
                            {

                                // A minimum-price value of "1" hides the second box and its label
                                // and empties the box. The label text is reset to "/32" while
                                // hidden.
                                this.textBoxWorldFuturePrice2.Visible = false;
                                label14.Visible = false;
                                label14.Text = "/32";
                                this.textBoxWorldFuturePrice2.Text = "";
                            }
                        }
                        else
                        {
                            // An unmapped name runs button1_Click and clears the commodity
                            // selection.
                            button1_Click(null, System.EventArgs.Empty);
                            comboBoxWorldFutureName.SelectedIndex = -1;
                        }
                    }
                    else
                    {
                        // When XMLLoadChk is not 1, only secTimer is started here.
                        this.secTimer.Enabled = true;
                    }
                    // Focus moves to the quantity with all its text selected, so typing replaces
                    // it.
                    this.textBoxWorldFutureQuantity.Focus();
                    this.textBoxWorldFutureQuantity.Select(0, this.textBoxWorldFutureQuantity.Text.Length);
                }
                // This step runs for every quote that gets this far, whichever tab was filled. So
                // the world-future price mode and boxes follow the last quote even after a
                // global-option fill: "0" means market with both price boxes disabled and emptied,
                // anything else means limit with both enabled.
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
        #endregion

        /// <summary>
        /// Switches the local-option tab between spread entry (checked) and single-leg entry
        /// (unchecked). The sender is cast to CheckBox, so the handler needs a CheckBox sender; a
        /// null sender throws at the Checked read.
        /// </summary>
        private void checkBoxOptionMin_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.CheckBox tempCheckBox = (System.Windows.Forms.CheckBox)sender;

            // Checked: spread entry, where trial-match and the fsButton6/fsButton7 buttons are
            // disabled and the second-leg controls are shown.
            if (tempCheckBox.Checked)
            {
                this.fsButton9.Enabled = false;//2007.03.26 當日當沖不給試撮
                this.fsButton6.Enabled = false;//2007.07.04 價平按紐 2007.03.26 當日當沖不給試撮為true
                this.fsButton7.Enabled = false;//2007.07.04 價差按紐 2007.03.26 當日當沖不給試撮為true
                // OPTBack is hidden in spread mode and shown again in single-leg mode.
                this.OPTBack.Visible = false;

                //2007/7/5	--------------------
                this.comboBoxSpreadType.Visible = true;


                this.txtBoxOptionMonth2.Visible = true;
                this.comboBoxStrikePrice2.Visible = true;
                this.panel4.Visible = true;
                this.panel5.Visible = true;
                this.label25.Visible = true;

                // Spread orders offer only IOC and FOK, with IOC preset; DAY is not in this list.
                this.comboBoxOrderMode.Items.Clear();
                this.comboBoxOrderMode.Items.Add("IOC");
                this.comboBoxOrderMode.Items.Add("FOK");
                this.comboBoxOrderMode.Text = "IOC";

                // The spread type starts at the localized "SpreadType1" entry.
                comboBoxSpreadType.Text = LocalString.GetString("SpreadType1");
                //------------------------

                label20.ForeColor = System.Drawing.Color.Black;
                // Spread mode uses black text on transparent backgrounds, in place of the coral
                // scheme used for single-leg entry.
                label4.ForeColor = System.Drawing.Color.Black;
                label2.ForeColor = System.Drawing.Color.Black;
                label21.ForeColor = System.Drawing.Color.Black;
                label3.ForeColor = System.Drawing.Color.Black;
                label6.ForeColor = System.Drawing.Color.Black;
                label1.ForeColor = System.Drawing.Color.Black;
                label23.ForeColor = System.Drawing.Color.Black;
                label5.ForeColor = System.Drawing.Color.Black;

                label4.BackColor = System.Drawing.Color.Transparent;
                label2.BackColor = System.Drawing.Color.Transparent;
                label21.BackColor = System.Drawing.Color.Transparent;
                label3.BackColor = System.Drawing.Color.Transparent;
                label6.BackColor = System.Drawing.Color.Transparent;
                label1.BackColor = System.Drawing.Color.Transparent;
                label23.BackColor = System.Drawing.Color.Transparent;
                label5.BackColor = System.Drawing.Color.Transparent;
                label25.BackColor = System.Drawing.Color.Transparent;
                this.fsButton6.BackColor = System.Drawing.Color.Transparent;
                this.fsButton7.BackColor = System.Drawing.Color.Transparent;
                this.fsButton8.BackColor = System.Drawing.Color.Transparent;
                this.fsButton9.BackColor = System.Drawing.Color.Transparent;
                this.fsButton10.BackColor = System.Drawing.Color.Transparent;

                // Buy and sell radios of both legs are colored dark red and green so the two sides
                // are told apart.
                this.radioButtonBuyOpt.ForeColor = System.Drawing.Color.DarkRed;
                this.radioButtonSellOpt.ForeColor = System.Drawing.Color.Green;

                this.radioButtonBuyOpt2.ForeColor = System.Drawing.Color.DarkRed;
                this.radioButtonSellOpt2.ForeColor = System.Drawing.Color.Green;
                this.OptCall.ForeColor = System.Drawing.Color.Black;
                this.OptPut.ForeColor = System.Drawing.Color.Black;

                this.OptCall2.ForeColor = System.Drawing.Color.Black;
                this.OptPut2.ForeColor = System.Drawing.Color.Black;

                checkBoxOptionMarketPrice.ForeColor = System.Drawing.Color.Black;
                label24.ForeColor = System.Drawing.Color.Black;

                // The second leg starts as buy call each time spread mode is entered.
                this.radioButtonBuyOpt2.Checked = true;
                this.OptCall2.Checked = true;

                // The price caption becomes the localized "Difference" and the first-leg side
                // radios are shown.
                this.label1.Text = LocalString.GetString("Difference");
                label20.Visible = true;
                this.radioButtonBuyOpt.Visible = true;
                this.radioButtonSellOpt.Visible = true;

                panel3.BackColor = System.Drawing.Color.Transparent;
                label24.BackColor = System.Drawing.Color.Transparent;
                checkBoxOptionMin.BackColor = System.Drawing.Color.Transparent;
                OCHK.BackColor = System.Drawing.Color.Transparent;
                OCHK_Enter.BackColor = System.Drawing.Color.Transparent;
                checkBoxOptionMarketPrice.BackColor = System.Drawing.Color.Transparent;
            }
            else
            {
                // Unchecked: single-leg entry, where trial-match and the fsButton6/fsButton7
                // buttons are enabled again.
                this.fsButton9.Enabled = true;//2007.03.25 非當日當沖給試撮
                this.fsButton6.Enabled = true;//2007.07.04 價平按紐 2007.03.26 當日當沖不給試撮為true
                this.fsButton7.Enabled = true;//2007.07.04 價差按紐 2007.03.26 當日當沖不給試撮為true
                this.OPTBack.Visible = true;

                //2007/7/5	--------------------
                this.comboBoxSpreadType.Visible = false;

                this.comboBoxSpreadType.Visible = false;
                // All second-leg controls are hidden, so only one strike and month can be entered.
                this.txtBoxOptionMonth2.Visible = false;
                this.comboBoxStrikePrice2.Visible = false;
                this.panel4.Visible = false;
                this.panel5.Visible = false;
                this.label25.Visible = false;

                // Single-leg orders offer DAY, IOC and FOK, with DAY preset.
                this.comboBoxOrderMode.Items.Clear();
                this.comboBoxOrderMode.Items.Add("DAY");
                this.comboBoxOrderMode.Items.Add("IOC");
                this.comboBoxOrderMode.Items.Add("FOK");

                this.comboBoxOrderMode.Text = "DAY";

                //------------------------

                this.label1.Text = LocalString.GetString("Price");
                // Single-leg mode applies the OrderBuyClickForeColor text color and LightCoral
                // backgrounds.
                label20.ForeColor = Colors.OrderBuyClickForeColor;
                label4.ForeColor = Colors.OrderBuyClickForeColor;
                label2.ForeColor = Colors.OrderBuyClickForeColor;
                label21.ForeColor = Colors.OrderBuyClickForeColor;
                label3.ForeColor = Colors.OrderBuyClickForeColor;
                label6.ForeColor = Colors.OrderBuyClickForeColor;
                label1.ForeColor = Colors.OrderBuyClickForeColor;
                label23.ForeColor = Colors.OrderBuyClickForeColor;
                label5.ForeColor = Colors.OrderBuyClickForeColor;

                label4.BackColor = System.Drawing.Color.LightCoral;
                label2.BackColor = System.Drawing.Color.LightCoral;
                label21.BackColor = System.Drawing.Color.LightCoral;
                label3.BackColor = System.Drawing.Color.LightCoral;
                label6.BackColor = System.Drawing.Color.LightCoral;
                label1.BackColor = System.Drawing.Color.LightCoral;
                label23.BackColor = System.Drawing.Color.LightCoral;
                label5.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton6.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton7.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton8.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton9.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton10.BackColor = System.Drawing.Color.LightCoral;

                this.radioButtonBuyOpt.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonSellOpt.ForeColor = Colors.OrderBuyClickForeColor;
                this.OptCall.ForeColor = Colors.OrderBuyClickForeColor;
                this.OptPut.ForeColor = Colors.OrderBuyClickForeColor;

                checkBoxOptionMarketPrice.ForeColor = Colors.OrderBuyClickForeColor;
                label24.ForeColor = Colors.OrderBuyClickForeColor;

                // The side radios are hidden below, so in single-leg mode the side stays at what
                // code sets: buy here, or what SetInformation writes later.
                this.radioButtonBuyOpt.Checked = true;

                label20.Visible = false;
                this.radioButtonBuyOpt.Visible = false;
                this.radioButtonSellOpt.Visible = false;

                // The panel and option check boxes get the same coral background as the labels.
                panel3.BackColor = System.Drawing.Color.LightCoral;
                label24.BackColor = System.Drawing.Color.LightCoral;

                checkBoxOptionMin.BackColor = System.Drawing.Color.LightCoral;
                OCHK.BackColor = System.Drawing.Color.LightCoral;
                OCHK_Enter.BackColor = System.Drawing.Color.LightCoral;
                checkBoxOptionMarketPrice.BackColor = System.Drawing.Color.LightCoral;
            }
        }
    }
}
