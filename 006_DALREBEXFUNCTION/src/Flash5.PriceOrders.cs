/*
 * Turns the trader's choices on this control into limit orders, and resets quote state when the
 * product changes. The buy button handler, MktAddBuy and MktAddSell each read the selected product
 * from comboBox3, validate a price and fill the confirmation form sordFrm. Depending on
 * sfrmSetup.checkBox2, each then either waits for that dialog's OK or goes straight on. All three
 * can cancel resting orders first, then call OrderSend with the reverse (checkBox2) and
 * OrderHold_flag switches and write a log line. combSelect clears per-product order and price
 * state, points Board and QuoteObject at the new FutureKey and calls GetOI; GetComboBox3_ComStr
 * turns the selected item's ID into a dash-separated key.
 */
using System;
using System.Text;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.Client;
using Jalnotec.UI;
using Jalnotec.Common;
using DALREBEX.Quote;


namespace DALREBEX.FUNCTION
{
	/// <summary>
	/// Summary description for Flash.
	/// </summary>
	public partial class Flash5 : System.Windows.Forms.UserControl
	{
        #region [ button31 - Buy下單 ]

        /// <summary>
        /// Buy下單
        /// </summary>
        private void button31_Click_1(object sender, System.EventArgs e)
        {
            // While input is locked the click is refused with a message, before any control is
            // read.
            if (StopAllInput_flag)
            {
                MessageBox.Show(this,"鍵盤及滑鼠已鎖定","警告");
                return;
            }
            // With no product selected the click does nothing and shows no message.
            if (comboBox3.SelectedIndex < 0)
            {
                return;
            }
            if (textBox3.Text.ToString().Trim() == "")
            {
                System.Windows.Forms.MessageBox.Show(this, "請輸入下單價格!", "警告");
                return;
            }
            // Blank text was already rejected above, so this only sees non-empty input; a
            // non-numeric price is cleared from textBox3 so the user has to retype it.
            if (textBox3.Text.ToString().Trim() != "" && !isNumeric(textBox3.Text.ToString()))
            {
                MessageBox.Show(this, textBox3.Text + "  非數字型態,請重新輸入!!!", "警告");
                textBox3.Text = "";
                return;
            }
            // The sordFrm labels are filled on every click, even when quick-order mode never shows
            // the form; red marks the buy side.
            sordFrm.label10.Text = "買進";
            sordFrm.label10.ForeColor = System.Drawing.Color.Red;
            sordFrm.label8.ForeColor = System.Drawing.Color.Red;
            sordFrm.label1.ForeColor = System.Drawing.Color.Red;
            // The selected item's ID is a comma-separated record that needs at least six fields,
            // otherwise indexing pd[5] throws; field 3 goes to sFunctions.getCP.
            String tm = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
            DialogResult result;
            string[] pd = tm.Split(',');
            string exid = pd[0].ToString();
            string prod = pd[1].ToString();
            string mth = pd[2].ToString();
            string stroptionid = pd[5].ToString();
            string CP = pd[4].ToString();
            string SP = pd[3].ToString();
            sFunctions.getCP(SP);
            string strWorld = comboBox3.Text.ToString();
            sordFrm.label8.Text = strWorld;
            // InputFlag picks the quantity source: the free text in textBox1 when set, otherwise
            // numericUpDown1. The same choice is made again for tempQty below.
            if (InputFlag)
            {
                sordFrm.label12.Text = textBox1.Text.ToString();
            }
            else
            {
                sordFrm.label12.Text = numericUpDown1.Value.ToString();
            }
            sordFrm.label9.Text = "限價";
            string Beter = "";
            Beter = textBox3.Text.ToString().Trim();
            string tempQty = "0";
            if (InputFlag)
            {
                tempQty = textBox1.Text.ToString();
            }
            else
            {
                tempQty = numericUpDown1.Value.ToString();
            }
            // Buy orders take their two flags from comboBox2 and comboBox4, the same pair
            // MktAddBuy uses; both need a selection, because SelectedIndex -1 makes Items[-1]
            // throw.
            string strBS = ((ListItem)comboBox2.Items[comboBox2.SelectedIndex]).ID.ToString();
            string TFlag = ((ListItem)comboBox4.Items[comboBox4.SelectedIndex]).ID.ToString();
            // The string from chk_dayover() is passed to OrderSend and also written to the log
            // line.
            string OrdCom = chk_dayover();
            // When sfrmSetup.checkBox2 is checked, the order waits for OK on sordFrm; any other
            // dialog result drops it without a message.
            if (sfrmSetup.checkBox2.Checked)
            {
                result = sordFrm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Without a registered flashOrderCallback nothing is sent and nothing is
                    // shown.
                    if (flashOrderCallback != null)
                    {
                        // Board.OrderPrice is updated before the cancels and OrderSend run, so the
                        // Board passed to OrderSend carries the price just validated.
                        Board.OrderPrice = Beter;
                        // With CanlBef_flag set, resting orders are cancelled before the new order
                        // goes out, buy side first and then sell side.
                        if (CanlBef_flag)
                        {
                            BuyCancel();        //先光刪單
                            SellCancel();
                        }

                        // comboBox9's item ID is split on '|' and its first field is the risk user
                        // ID; the box's display text is passed to OrderSend alongside it.
                        String mw = ((ListItem)comboBox9.Items[comboBox9.SelectedIndex]).ID.ToString();
                        string[] pd1 = mw.Split('|');
                        string sRiskUserID = pd1[0].ToString();

                        string str5 = "";
                        str5 = fenrenoSwitch.getCommodityID(Board).Trim();
                        // Resetting conditionPrice to 0 stops a value left by an earlier reverse
                        // order from riding along on a plain order.
                        condition.conditionPrice = 0;
                        if (checkBox2.Checked)     //reverse
                        {
                            condition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(str5, textBox4.Text.ToString()));
                            // The last two OrderSend arguments are the reverse switch and
                            // OrderHold_flag, giving four combinations. The log tag is
                            // Spec003_ToUCMandate whenever OrderHold_flag is set, Spec001_Reverse
                            // for reverse alone, and none otherwise.
                            if (OrderHold_flag)
                            {
                                OrderSend(Board, "B", tempQty, strBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, true);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + tempQty + "," + strBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                            else
                            {
                                OrderSend(Board, "B", tempQty, strBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, false);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec001_Reverse Buy:B," + tempQty + "," + strBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                        }
                        else
                        {
                            if (OrderHold_flag)
                            {
                                OrderSend(Board, "B", tempQty, strBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, true);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + tempQty + "," + strBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                            else
                            {
                                OrderSend(Board, "B", tempQty, strBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, false);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Buy:B," + tempQty + "," + strBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                        }
                    }
                }
            }
            else
            {
                // Quick-order path: the same send steps as the confirmed branch, run without
                // showing sordFrm.
                if (flashOrderCallback != null)
                {
                    Board.OrderPrice = Beter;
                    if (CanlBef_flag)
                    {
                        // Cancelling both sides here mirrors the confirmed branch, so a quick
                        // order also clears resting orders first when CanlBef_flag is set.
                        BuyCancel();        //先光刪單
                        SellCancel();
                    }

                    String mw = ((ListItem)comboBox9.Items[comboBox9.SelectedIndex]).ID.ToString();
                    string[] pd1 = mw.Split('|');
                    string sRiskUserID = pd1[0].ToString();

                    string str5 = "";
                    str5 = fenrenoSwitch.getCommodityID(Board).Trim();
                    // As above, this reset keeps an old condition price off a plain order.
                    condition.conditionPrice = 0;
                    if (checkBox2.Checked)     //reverse
                    {
                        condition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(str5, textBox4.Text.ToString()));
                        if (OrderHold_flag)
                        {
                            OrderSend(Board, "B", tempQty, strBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, true);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + tempQty + "," + strBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                        else
                        {
                            OrderSend(Board, "B", tempQty, strBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, false);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec001_Reverse Buy:B," + tempQty + "," + strBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                    }
                    else
                    {
                        if (OrderHold_flag)
                        {
                            OrderSend(Board, "B", tempQty, strBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, true);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + tempQty + "," + strBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                        else
                        {
                            OrderSend(Board, "B", tempQty, strBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, false);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Buy:B," + tempQty + "," + strBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                    }
                }
            }
        }
        #endregion

        #region [ MktAddSell ]

        /// <summary>
        /// Sell
        /// </summary>
        private void MktAddSell()
        {
            // Places a sell limit order at the price held in SBeter, with textBox1 as the quantity
            // and the sell-side combo boxes for flags; with no product selected it returns
            // silently.
            if (comboBox3.SelectedIndex < 0)
            {
                return;
            }
            if(SBeter.ToString().Trim() == "" )
            {
                System.Windows.Forms.MessageBox.Show(this, "請輸入下單價格!", "警告");
                return;
            }
            // Unlike the buy button, a non-numeric SBeter is only reported here; no text box is
            // cleared.
            if(SBeter.ToString().Trim() != "" && !isNumeric(SBeter.ToString()) ) 
            {
                MessageBox.Show(this, SBeter.ToString() + "  非數字型態,請重新輸入!!!", "警告");
                return;
            }

            // Green labels on sordFrm mark the sell side.
            sordFrm.label10.Text = "賣出";
            sordFrm.label10.ForeColor = System.Drawing.Color.Green;
            sordFrm.label8.ForeColor = System.Drawing.Color.Green;
            sordFrm.label1.ForeColor = System.Drawing.Color.Green;
            // This is the same six-field comma-separated product record as in the buy button;
            // field 1 is the product that checkTime tests below.
            String tm = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
            DialogResult result;
            String[] commSymbol = tm.Split(',');
            String exchID = commSymbol[0].ToString();
            String prodID = commSymbol[1].ToString();
            String monSts = commSymbol[2].ToString();
            String strOpID = commSymbol[5].ToString();
            String tcp = commSymbol[4].ToString();
            String tsp = commSymbol[3].ToString();
            sFunctions.getCP(tsp);
            string strWorld = comboBox3.Text.ToString();
            sordFrm.label8.Text = strWorld;
            sordFrm.label12.Text = textBox1.Text.ToString();
            // When checkTime rejects the product, an error is shown and nothing is sent; the
            // sordFrm labels set above stay filled.
            if (!checkTime(prodID))
            {
                MessageBox.Show("此商品上午盤交易時間已過！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            sordFrm.label9.Text = "限價";
            // With bGetBaseDenominator set, the price is formatted by FixPointToString using the
            // board's FixPoint and Denominator. Otherwise it is parsed and printed again as a
            // double, so under a '.' decimal culture 0100.50 becomes 100.5.
            string Beter = "";
            //用得出此項的方式，轉為浮點數機制
            if (bGetBaseDenominator)
                Beter = Jalnotec.Messages.Display.FixPointToString((float)Convert.ToDouble(SBeter), (int)Board.FixPoint, (int)Board.Denominator);
            else
                Beter = System.Convert.ToString(System.Convert.ToDouble(SBeter.ToString().Trim()));

            string tempQty = textBox1.Text.ToString();
            // Quantity must be a positive Int16; text that is not an integer, or is above 32767,
            // shows this message too.
            short nQtyChk;
            // For example, -3 parses but fails the > 0 test, 40000 fails TryParse, and 12 passes
            // and is sent as the text 12.
            if (tempQty == "0" || !short.TryParse(tempQty, out nQtyChk) || nQtyChk <= 0)
            {
                System.Windows.Forms.MessageBox.Show("下單口數不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Sell orders take their flags from comboBox6 and comboBox5; both need a selection or
            // Items[-1] throws.
            String TBS = ((ListItem)comboBox6.Items[comboBox6.SelectedIndex]).ID.ToString();
            String TFlag = ((ListItem)comboBox5.Items[comboBox5.SelectedIndex]).ID.ToString();
            string OrdCom = chk_dayover();


            //若單快打為false，亦即點選核准
            if (sfrmSetup.checkBox2.Checked)
            {
                // Only OK on sordFrm lets the sell go ahead; any other result ends the method with
                // nothing sent.
                result = sordFrm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (flashOrderCallback != null)
                    {
                        // The send sequence matches the buy handler: set the board price,
                        // optionally cancel both sides, read the risk user ID from comboBox9,
                        // reset conditionPrice, then make one of four OrderSend calls with side S.
                        Board.OrderPrice = Beter;
                        if (CanlBef_flag)
                        {
                            BuyCancel();        //先光刪單
                            SellCancel();
                        }

                        String mw = ((ListItem)comboBox9.Items[comboBox9.SelectedIndex]).ID.ToString();
                        string[] pd = mw.Split('|');
                        string sRiskUserID = pd[0].ToString();

                        string str5 = "";
                        str5 = fenrenoSwitch.getCommodityID(Board).Trim();
                        // Zeroing here keeps a plain sell from carrying the condition price of an
                        // earlier reverse order.
                        condition.conditionPrice = 0;
                        if (checkBox2.Checked)
                        {
                            condition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(str5, textBox4.Text.ToString()));
                            if (OrderHold_flag)     //波動
                            {
                                // The final true/true pair marks both reverse and OrderHold_flag;
                                // the log uses the Spec003_ToUCMandate tag for it.
                                OrderSend(Board, "S", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, true);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                            else
                            {
                                OrderSend(Board, "S", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, false);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec001_Reverse Sell:S," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                        }
                        else
                        {
                            if (OrderHold_flag)
                            {
                                OrderSend(Board, "S", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, true);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                            else
                            {
                                OrderSend(Board, "S", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, false);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Sell:S," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                        }
                    }
                }
            }
            //快打時
            else
            {
                // Quick-order path: no confirmation dialog, otherwise identical to the confirmed
                // branch.
                if (flashOrderCallback != null)
                {
                    Board.OrderPrice = Beter;
                    if (CanlBef_flag)
                    {
                        // Cancels run before OrderSend, so when CanlBef_flag is set the new sell
                        // replaces whatever was resting on both sides.
                        BuyCancel();        //先光刪單
                        SellCancel();
                    }

                    String mw = ((ListItem)comboBox9.Items[comboBox9.SelectedIndex]).ID.ToString();
                    string[] pd = mw.Split('|');
                    string sRiskUserID = pd[0].ToString();

                    string str5 = "";
                    str5 = fenrenoSwitch.getCommodityID(Board).Trim();
                    condition.conditionPrice = 0;
                    if (checkBox2.Checked)
                    {
                        // The condition price is read from textBox4 only for reverse orders; a
                        // non-numeric value throws out of this method.
                        condition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(str5, textBox4.Text.ToString()));
                        if (OrderHold_flag)     //波動
                        {
                            OrderSend(Board, "S", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, true);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                        else
                        {
                            OrderSend(Board, "S", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, false);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec001_Reverse Sell:S," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                    }
                    else
                    {
                        if (OrderHold_flag)     //波動
                        {
                            OrderSend(Board, "S", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, true);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                        else
                        {
                            OrderSend(Board, "S", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, false);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Sell:S," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                    }
                }
            }
        }
        #endregion

        private void MktAddBuy()
        {
           // Buy counterpart of MktAddSell: the price comes from BBeter and the quantity from
           // textBox1 only, whatever InputFlag says. With no product selected it returns silently.
           if(comboBox3.SelectedIndex < 0)
           {
               return;
           }
            if(BBeter.ToString().Trim() == "" )
            {
                System.Windows.Forms.MessageBox.Show(this, "請輸入下單價格!", "警告");
                return;
            }
            if(BBeter.ToString().Trim() != "" && !isNumeric(BBeter.ToString()) ) 
            {
                // An invalid BBeter is reported, and textBox3 is cleared.
                MessageBox.Show(this, BBeter.ToString() + "  非數字型態,請重新輸入!!!", "警告");
                textBox3.Text = "";
                return;
            }
            // Red labels on sordFrm mark the buy side, as in the buy button.
            sordFrm.label10.Text = "買進";
            sordFrm.label10.ForeColor = System.Drawing.Color.Red;
            sordFrm.label8.ForeColor = System.Drawing.Color.Red;
            sordFrm.label1.ForeColor = System.Drawing.Color.Red;
            // Field 1 of the comma-separated product record is the product that checkTime tests
            // below; fewer than six fields makes the indexing throw.
            String tm = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
            DialogResult result;
            String[] commSymbol = tm.Split(',');
            String exchID = commSymbol[0].ToString();
            String prodID = commSymbol[1].ToString();
            String monSts = commSymbol[2].ToString();
            String strOpID = commSymbol[5].ToString();
            String tcp = commSymbol[4].ToString();
            String tsp = commSymbol[3].ToString();
            sFunctions.getCP(tsp);
            string strWorld = comboBox3.Text.ToString();
            sordFrm.label8.Text = strWorld;
            sordFrm.label12.Text = textBox1.Text.ToString();

            sordFrm.label9.Text = "限價";
            // checkTime runs after the sordFrm labels are filled; a rejected product stops the
            // order with an error message.
            if (!checkTime(prodID))
            {
                MessageBox.Show("此商品上午盤交易時間已過！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string Beter = "";
            // Price formatting matches MktAddSell: FixPointToString with the board's FixPoint and
            // Denominator when bGetBaseDenominator is set, otherwise a round trip through double.
            if (bGetBaseDenominator)
                Beter = Jalnotec.Messages.Display.FixPointToString((float)Convert.ToDouble(BBeter), (int)Board.FixPoint, (int)Board.Denominator);
            else
                Beter = System.Convert.ToString(System.Convert.ToDouble(BBeter.ToString().Trim()));
            string tempQty = textBox1.Text.ToString();
            short nQtyChk;
            // Same positive-Int16 quantity rule as MktAddSell: zero, a negative number, a
            // non-integer or anything above 32767 is refused.
            if (tempQty == "0" || !short.TryParse(tempQty, out nQtyChk) || nQtyChk <= 0)
            {
                System.Windows.Forms.MessageBox.Show("下單口數不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Buy flags come from comboBox2 and comboBox4, as in the buy button.
            String TBS = ((ListItem)comboBox2.Items[comboBox2.SelectedIndex]).ID.ToString();
            String TFlag = ((ListItem)comboBox4.Items[comboBox4.SelectedIndex]).ID.ToString();
            string OrdCom = chk_dayover();

            //若單快打為false，亦即點選核准
            if (sfrmSetup.checkBox2.Checked)
            {
                // Only OK on sordFrm lets the buy go ahead.
                result = sordFrm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (flashOrderCallback != null)
                    {
                        // The price is stored on Board before the cancels and OrderSend, so the
                        // Board passed to OrderSend carries it.
                        Board.OrderPrice = Beter;
                        if (CanlBef_flag)
                        {
                            BuyCancel();        //先光刪單
                            SellCancel();
                        }

                        String mw = ((ListItem)comboBox9.Items[comboBox9.SelectedIndex]).ID.ToString();
                        string[] pd = mw.Split('|');
                        string sRiskUserID = pd[0].ToString();

                        string str5 = "";
                        str5 = fenrenoSwitch.getCommodityID(Board).Trim();
                        // The reset keeps a plain buy from inheriting an earlier reverse order's
                        // condition price.
                        condition.conditionPrice = 0;
                        if (checkBox2.Checked)
                        {
                            condition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(str5, textBox4.Text.ToString()));
                            if (OrderHold_flag)     //波動
                            {
                                OrderSend(Board, "B", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, true);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                            else
                            {
                                OrderSend(Board, "B", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, false);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec001_Reverse Buy:B," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                        }
                        else
                        {
                            if (OrderHold_flag)
                            {
                                OrderSend(Board, "B", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, true);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                            else
                            {
                                OrderSend(Board, "B", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, false);
                                Jalnotec.Common.EventLogs.WriteLine("[Flash5]Buy:B," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                            }
                        }
                    }
                }
            }
            //快打時
            else
            {

                // Quick-order path: no confirmation, same steps as the confirmed branch.
                if (flashOrderCallback != null)
                {
                    Board.OrderPrice = Beter;
                    if (CanlBef_flag)
                    {
                        BuyCancel();        //先光刪單
                        SellCancel();
                    }
                    String mw = ((ListItem)comboBox9.Items[comboBox9.SelectedIndex]).ID.ToString();
                    string[] pd = mw.Split('|');
                    string sRiskUserID = pd[0].ToString();

                    string str5 = "";
                    str5 = fenrenoSwitch.getCommodityID(Board).Trim();
                    condition.conditionPrice = 0;
                    if (checkBox2.Checked)
                    {
                        // The condition price is taken from textBox4 through Price2Rep only when
                        // checkBox2 is checked.
                        condition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(str5, textBox4.Text.ToString()));
                        if (OrderHold_flag)     //波動
                        {
                            OrderSend(Board, "B", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, true);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                        else
                        {
                            OrderSend(Board, "B", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, true, false);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec001_Reverse Buy:B," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                    }
                    else
                    {
                        if (OrderHold_flag)     //波動
                        {
                            OrderSend(Board, "B", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, true);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                        else
                        {
                            OrderSend(Board, "B", tempQty, TBS, TFlag, OrdCom, comboBox9.Text, sRiskUserID, Beter, condition.conditionPrice, false, false);
                            Jalnotec.Common.EventLogs.WriteLine("[Flash5]Buy:B," + tempQty + "," + TBS + "," + TFlag + "," + OrdCom + "," + Beter);
                        }
                    }
                }
            }
        }


        private void combSelect(Jalnotec.Stocks.FutureKey dg)
        {
            // Switches the control to the FutureKey dg. Per-product order and price state is
            // cleared, the window title, Board and QuoteObject are pointed at the new contract,
            // and GetOI is called. Any exception is logged and swallowed, and the steps that ran
            // before it stay in effect.
            try
            {
                // pricht is cleared even when tcflag then stops the switch.
                if (pricht)
                {
                    pricht = false;
                }
                // While tcflag is set nothing else is reset, and Board keeps its current contract.
                if (tcflag)
                {
                    return;
                }
                label6.Text = "";
                dealprice = 0;
                dealprice_pre = 0;
                i_Grid_dealprice = -1;
                // The MIT, smart-order and OCO collections hold state for the previous contract,
                // so they are emptied here; the OCO counters restart at 1.
                MIT_B_SortDic.Clear();
                MIT_S_SortDic.Clear();
                Smart_Order_Que.Clear();
                Smart_Order_flag = false;
                Jalnotec.Common.EventLogs.WriteLine("[Flash5] ProdSelect: flag初始化 Smart_Order_flag = false;");
                sOCO_clickData = "";
                iOCO_count = 1;
                OcoNumber = 1;
                OCO_B_SortDic.Clear();
                OCO_S_SortDic.Clear();
                OCO_Up_SortDic.Clear();
                OCO_Dn_SortDic.Clear();

                // Best5nowdata, PriceTable and LDProd are cleared so data from the old contract is
                // not kept.
                Best5nowdata = null;
                PriceTable.Clear();
                LDProd = 0;

                // SettlementADYear turns the settlement year and month into sYM. Substring(2,2)
                // below needs at least four characters: a four-digit year yields its last two
                // digits, and a shorter result throws into the catch.
                string sYM = SettlementADYear(Convert.ToInt16(dg.bSettlementYear.ToString().PadLeft(2, '0')), Convert.ToInt16(dg.bSettlementMonth.ToString()));

                // The string joins exchange, commodity, option, two-digit year, padded month and
                // strike. The strike is divided by 10000, so 185000 becomes 18.5, and month 6 is
                // padded to 06.
                string str = Encoding.ASCII.GetString(dg.ExchangeID).Trim() + "," + Encoding.ASCII.GetString(dg.CommodityID).Trim() + "," + dg.StringOption.ToString().Trim()
                    + "," + sYM.ToString().Substring(2, 2) + "," + dg.bSettlementMonth.ToString().PadLeft(2, '0')
                    + "," + System.Convert.ToString(System.Convert.ToDouble(dg.StrikePrice.ToString().Trim()) / 10000);
                string world = "";

                // Exchange TIM uses TWFProdGroup, which also takes the scaled strike; every other
                // exchange uses WorldFProdGroup. Either way, the parent's title becomes the group
                // name, a dash and comboBox9's text.
                if (dg.StringExchangeID.ToString().Trim() != "TIM")
                {
                    world = WorldFProdGroup(dg.StringCommodityID, dg.bSettlementYear.ToString(), dg.bSettlementMonth.ToString(), dg.StringOption.ToString());
                    if (this.Parent != null)
                    {
                        this.Parent.Text = world + "-" + comboBox9.Text;
                    }
                }
                else
                {
                    world = TWFProdGroup(dg.StringCommodityID, dg.bSettlementYear.ToString(), dg.bSettlementMonth.ToString(), dg.StringOption.ToString(), System.Convert.ToString(System.Convert.ToDouble(dg.StrikePrice.ToString().Trim()) / 10000));
                    if (this.Parent != null)
                    {
                        this.Parent.Text = world + "-" + comboBox9.Text;
                    }

                }
                // Board is created on the first switch and reused after that; AddFutureKey loads
                // the new key into it.
                if (Board == null)
                {
                    Board = new QuotationBoard();
                }

                Board.AddFutureKey(dg);

                // The first switch creates QuoteObject with the current user key and registers it
                // through SetQuoteob. Later switches reuse it, refreshing UserKey and Account and
                // calling ChangeCommodity. Account is Price5 for exchange TIM and RobotWave
                // otherwise.
                if (QuoteObject == null)
                {
                    String acc = "";
                    if (Encoding.ASCII.GetString(dg.ExchangeID).Trim() == "TIM")
                        acc = "Price5";
                    else
                        acc = "RobotWave";
                    QuoteObject = new tickNow(Board, ClientLogin.CurrentClientLogin.xmlUK);
                    QuoteObject.Account = acc;
                    SetQuoteob(Board, QuoteObject);
                }
                else
                {
                    QuoteObject.UserKey = ClientLogin.CurrentClientLogin.xmlUK;
                    QuoteObject.Account = (Encoding.ASCII.GetString(dg.ExchangeID).Trim() == "TIM")? "Price5": "RobotWave";
                    QuoteObject.ChangeCommodity(Board);
                }
                // The previous contract's jumpprice, downbound and upbound are zeroed; when
                // sheaddata is null this step is skipped.
                if (sheaddata != null)
                {
                    sheaddata.jumpprice = 0;
                    sheaddata.downbound = 0;
                    sheaddata.upbound = 0;
                }
                // PublicFutureKey and ActiveFutureKey are both set to dg, and refprice is cleared,
                // before GetOI runs.
                PublicFutureKey = dg;
                refprice = 0;
                ActiveFutureKey = dg;
                GetOI();
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the caller gets no sign that the switch stopped
                // partway.
                EventLogs.WriteLine("[Flash5]comboBox3_SelectedIndexChanged Exception : " + ex.Message);
            }
        }


        private string GetComboBox3_ComStr()
        {
            // Builds a dash-separated key from the selected comboBox3 item. It returns an empty
            // string when nothing is selected or the box text is empty.
            if (comboBox3.SelectedIndex < 0)
            {
                return "";
            }

            if (comboBox3.Text == "")
            {
                return "";
            }

            // Field order is kept, and only field 3 is cut to its last digit; for example, the ID
            // EX,PR,A,37,05,0 gives EX-PR-A-7-05-0.
            string tm = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
            string[] pd = tm.Split(',');
            string exid = pd[0];
            string prod = pd[1];
            string month = pd[3];
            string sp = pd[4];
            string stmonth = pd[2];
            string str_Option = pd[5];
            // An empty field 3 is kept as it is. A non-numeric field, or one outside Int16, makes
            // Convert.ToInt16 throw, and nothing here catches that.
            if (month != "")
            {
                int tmth = Convert.ToInt16(month) % 10;
                month = tmth.ToString();
            }
            return exid + "-" + prod + "-" + stmonth + "-" + month + "-" + sp + "-" + str_Option;
        }
	}
}
