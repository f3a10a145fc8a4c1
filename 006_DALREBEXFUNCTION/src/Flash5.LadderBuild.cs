/*
 * Builds and maintains a vertical price ladder for one commodity and routes clicks on it to order
 * actions. ExDealPrice derives gtick (the gap between the top two bid levels) and a fallback
 * dealprice, then sets dpGet. BoundDeal uses gtick, refprice and the header bounds to pick a price
 * step, fills PriceTable and the _flex grid with one row per step, and fills two lookup maps
 * between formatted prices and row indexes. While GridLock is clear, a later BoundDeal call
 * consumes dpGet to resize and re-center the grid. Queued grid clicks, the panel toggle, the
 * report dump and the program-stop check use the same control state.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Timers;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Drawing;

using PacketFormat;
using PacketFormat.Define;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Order;
using Jalnotec.UI;
using DALREBEX.Quote;
using System.Drawing.Drawing2D;

namespace DALREBEX.FUNCTION
{
    public partial class Flash5 : System.Windows.Forms.UserControl
    {
        #region SpeedyOrd function

        /// <summary>
        /// Returns without changes when there is no header, the header step is zero, nothing is
        /// selected or the derived step is zero. The ladder is built only while PriceTable is
        /// empty, and any exception is logged with grid redraw switched back on.
        /// </summary>
        private void BoundDeal()
        {
            // Used only in the TIM/"N" branch of the ladder loop, to ask whether an order value is
            // stored under the commodity ID.
            SpeedyOrder so = new SpeedyOrder();

            if (sheaddata == null)
            {
                return;
            }

            if (sheaddata.jumpprice == 0)
            {
                EventLogs.WriteLine("[Flash5]sheaddata.jumpprice == 0");
                return;
            }

            if (comboBox3.SelectedIndex < 0)
            {
                return;
            }

            // The selected item's ID is comma-separated. Field 0 is compared with "TIM" and field
            // 2 with "N", so it needs at least three fields. Any error from that goes to the catch
            // block.
            string s = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
            string[] commodity = s.Split(',');
            try
            {
                // sDeator sets the decimal count in every "0.".PadRight(sDeator + 2) format below.
                // For example, 2 gives the pattern "0.00", so keys, labels and lookups all share
                // one text form.
                sDeator = Board.Denominator;

                if (Display.GetBaseDenominator((int)sDeator) != 0)
                {
                    bGetBaseDenominator = true;
                    //跳動在PII盤不會有分母為128-256折算旳問題，且不會有520旳問題，所以永遠取分子
                    sDeator = Board.FixPoint;
                }
                else
                {
                    bGetBaseDenominator = false;
                }

                // "N" derives the step from prices already on hand. Any other value asks
                // sFunctions.FITtick, using gtick as ExDealPrice last set it.
                string commodityChar = commodity[2].ToString();

                if (commodityChar != "N")
                {
                    FUTTick = sFunctions.FITtick(Board.fKey.StringCommodityID.ToString(), gtick, refprice, Board.fKey.StringCommodityID.ToString());
                }
                else
                {
                    if (bGetBaseDenominator)
                    {
                        // For fractional pricing the step is the display-value gap between bid
                        // levels 0 and 1. For example, 100.50 and 100.25 give 0.25.
                        FUTTick = Convert.ToDouble(displayValue(Board, QuoteObject.bid_Price[0])) - Convert.ToDouble(displayValue(Board, QuoteObject.bid_Price[1]));
                    }
                    else
                    {
                        FUTTick = Convert.ToDouble(displayValue(Board, sheaddata.jumpprice));
                    }
                }

                EventLogs.WriteLine("FUTTick = " + FUTTick);

                // A zero step would make the TickCnt division meaningless and would leave wdTick
                // unchanged in the ladder loop, so it stops here.
                if (FUTTick == 0)
                {
                    return;
                }

                if (Board.fKey.StringCommodityID == "QM")
                {
                    // Takes the last decimal digit of refprice. Any digit other than 0 or 5 is
                    // replaced with 0. For example, with sDeator 3, 62.437 formats as "62.437",
                    // the last digit is "7", and the result is "62.430", so refprice becomes
                    // 62.43.
                    string needPickPric = refprice.ToString("0.".PadRight((int)sDeator + 2, '0')).Substring(refprice.ToString("0.".PadRight((int)sDeator + 2, '0')).Length - 1, 1);
                    #region 小原油特殊處理
                    if (needPickPric != "0" && needPickPric != "5")
                    {
                        refprice = Convert.ToDouble(refprice.ToString("0.".PadRight((int)sDeator + 2, '0')).Substring(0, refprice.ToString("0.".PadRight((int)sDeator + 2, '0')).Length - 1) + "0");
                        EventLogs.WriteLine("[Flash5]小原油特殊處理 : 更新 refprice = " + refprice.ToString());
                    }
                    #endregion
                }
                else if (Board.fKey.StringCommodityID == "ES_")
                {
                    // Takes the hundredths digits and moves refprice to the nearest multiple of
                    // 0.25. For example, 4512.38 gives 38 % 25 = 13, which is not above 13, so it
                    // drops to 4512.25. 4512.40 gives 15, so it rises by 0.10 to 4512.50.
                    string needPickPric = refprice.ToString("#.#0").Substring(refprice.ToString("#.#0").Length - 2, 2);
                    #region 小SP特殊處理
                    if (int.Parse(needPickPric) % 25 != 0)
                    {
                        if (int.Parse(needPickPric) % 25 > 13)
                        {
                            refprice += (25 - int.Parse(needPickPric) % 25) * 0.01;
                        }
                        else
                        {
                            refprice -= (int.Parse(needPickPric) % 25) * 0.01;
                        }
                        EventLogs.WriteLine("[Flash5]小SP特殊處理 : 更新 refprice = " + refprice.ToString());
                    }
                    #endregion
                }


                // A zero header bound means the bound is derived. Non-TIM items get 1500 steps
                // above refprice, and TIM items keep 0. For example, refprice 100 with step 0.25
                // gives 475.
                if (sheaddata.upbound == 0)
                {
                    upbound = 0;
                    string BtoC = commodity[0].ToString();
                    if (BtoC.Trim() != "TIM")
                    {
                        upbound = refprice + (FUTTick * 100 * 15);
                    }
                }
                else
                {
                    upbound = Convert.ToDouble(displayValue(Board, sheaddata.upbound));
                }

                if (sheaddata.downbound == 0)
                {
                    downbound = 0;
                    string BtoC = commodity[0].ToString();
                    if (BtoC.Trim() != "TIM")
                    {
                        // With the same numbers, 100 - 375 is negative, so the lower bound is
                        // clamped to 0.
                        downbound = refprice - (FUTTick * 100 * 15);
                        if (downbound < 0)
                        {
                            downbound = 0;
                        }
                    }
                }
                else
                {
                    downbound = Convert.ToDouble(displayValue(Board, sheaddata.downbound));
                }

                // Number of steps between the bounds, rounded. For example, 475 down to 0 at 0.25
                // gives 1900. The row labels below are counted from it.
                TickCnt = Convert.ToString(Convert.ToInt32((upbound - downbound) / FUTTick));
                if (dealprice == 0)
                {
                    dealprice = refprice;
                }
                if (comboBox3.SelectedIndex < 0)
                {
                    return;
                }

                // Once rows exist, later calls skip the rebuild and only run the reset block when
                // it is flagged.
                if (PriceTable.Rows.Count == 0)
                {
                    int i = 0;
                    double wdTick = upbound;
                    htPrcing.Clear();
                    htPrcing_better.Clear();
                    // Walks down from upbound while another full step still fits above downbound.
                    // Each row carries its price in column 10 and again as a key in column 24, a
                    // "P" label of |i - TickCnt| + 1, and the selected commodity ID. htPrcing maps
                    // formatted price to row index, and htPrcing_better maps the reverse.
                    while (downbound <= wdTick - FUTTick)
                    {
                        if (FUTTick == 0)
                        {
                            break;
                        }

                        PriceTable.Rows.Add(new object[] { "", "", "", "", "", "", "", "", "", "", wdTick.ToString("0.".PadRight((int)sDeator + 2, '0')), "", "", "", "", "", "", "", "", "", "", "P" + Convert.ToString(Math.Abs(i - Convert.ToInt16(TickCnt)) + 1), ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), Math.Abs(i - Convert.ToInt16(TickCnt)) + 1, wdTick.ToString("0.".PadRight((int)sDeator + 2, '0')), "", "" });
                        htPrcing.Add(wdTick.ToString("0.".PadRight((int)sDeator + 2, '0')), i.ToString());
                        htPrcing_better.Add(i.ToString(), wdTick.ToString("0.".PadRight((int)sDeator + 2, '0')));

                        // For TIM the step is recomputed from the current row price. Non-"N" items
                        // call FITtick in OPTION mode. "N" items use the cash price bands only
                        // when no order value is stored for the commodity, and otherwise keep the
                        // previous step.
                        if (commodity[0].Trim() == "TIM")
                        {
                            if (commodityChar != "N")
                            {
                                FUTTick = sFunctions.FITtick("OPTION", gtick, wdTick, Board.fKey.StringCommodityID.ToString());
                            }
                            else
                            {
                                if (so.GetOrderValuesByKey(fenrenoSwitch.getCommodityID(Board).Trim()) == "")
                                {
                                    FUTTick = CashFUTTick(wdTick);
                                }
                            }
                        }
                        wdTick -= FUTTick;

                        i++;
                    }


                    // After this increment, i equals the loop rows plus the downbound row appended
                    // next. That total is the count the grid is sized to.
                    i++;
                    wdTick = downbound;
                    PriceTable.Rows.Add(new object[] { "", "", "", "", "", "", "", "", "", "", wdTick.ToString("0.".PadRight((int)sDeator + 2, '0')), "", "", "", "", "", "", "", "", "", "", "P" + Convert.ToString(Math.Abs(i - Convert.ToInt16(TickCnt)) + 1), ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), Math.Abs(i - Convert.ToInt16(TickCnt)) + 1, wdTick.ToString("0.".PadRight((int)sDeator + 2, '0')), "", "" });
                    // The map values use the current Count, so the bottom row's index follows the
                    // loop's indexes.
                    htPrcing.Add(wdTick.ToString("0.".PadRight((int)sDeator + 2, '0')), Convert.ToString(htPrcing.Count));
                    htPrcing_better.Add(Convert.ToString(htPrcing_better.Count), wdTick.ToString("0.".PadRight((int)sDeator + 2, '0')));

                    if (htPrcing.Count != 0)
                    {
                        // dealprice is formatted the same way as the keys so that it can find its
                        // ladder row. The stored index is offset by 2.
                        i_Grid_dealprice = Convert.ToInt16(htPrcing[dealprice.ToString("0.".PadRight((int)sDeator + 2, '0'))]) + 2;
                    }

                    // The grid is cut back to its fixed rows and refreshed. Painting is then
                    // suspended while every row is written, and switched back on after the loop
                    // and in the catch block.
                    _flex.Rows.Count = _flex.Rows.Fixed;
                    _flex.Refresh();
                    _flex.Redraw = false;

                    _flex.Rows.Count = i + _flex.Rows.Fixed;
                    string NowP;
                    for (int iCnt = 0; iCnt < i; iCnt++)
                    {
                        _flex[iCnt + _flex.Rows.Fixed, 0] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 1] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 2] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 3] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 4] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 5] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 6] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 7] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 8] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 9] = "";
                        NowP = PriceTable.Rows[iCnt][10].ToString();

                        // For fractional pricing the stored decimal price is shown through
                        // Display.FixPointToString, using the board's FixPoint and Denominator.
                        // Otherwise the stored text is shown as is.
                        if (bGetBaseDenominator)
                        {
                            _flex[iCnt + _flex.Rows.Fixed, 10] = Display.FixPointToString((float)Convert.ToDouble(NowP), (int)Board.FixPoint, (int)Board.Denominator);
                        }
                        else
                        {
                            _flex[iCnt + _flex.Rows.Fixed, 10] = NowP;
                        }

                        _flex[iCnt + _flex.Rows.Fixed, 11] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 12] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 13] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 14] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 15] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 16] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 17] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 18] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 19] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 20] = "";
                        // Columns 21 to 24 carry the label, the commodity ID, the ordinal and the
                        // price key. All other columns start empty.
                        _flex[iCnt + _flex.Rows.Fixed, 21] = PriceTable.Rows[iCnt][21];
                        _flex[iCnt + _flex.Rows.Fixed, 22] = PriceTable.Rows[iCnt][22];
                        _flex[iCnt + _flex.Rows.Fixed, 23] = PriceTable.Rows[iCnt][23];
                        _flex[iCnt + _flex.Rows.Fixed, 24] = PriceTable.Rows[iCnt][24];
                        _flex[iCnt + _flex.Rows.Fixed, 25] = "";
                        _flex[iCnt + _flex.Rows.Fixed, 26] = "";
                    }
                    _flex.Redraw = true;

                    GridSet();
                    BetterPricCal();
                    // The centering format has sDeator decimals. For example, 2 pads "{0:0." to
                    // "{0:0.00" and closes it as "{0:0.00}".
                    string DecPntCnt = "{0:0.".ToString().PadRight((int)sDeator + 5, '0') + "}";
                    GridCenter(DecPntCnt);
                    CenterSetTimer.Enabled = true;
                }

                // Runs once per dpGet flag from ExDealPrice while the grid is unlocked. Setting
                // GridLock and clearing dpGet keeps it from repeating until GridLock is cleared
                // again.
                if (!GridLock && dpGet)
                {
                    #region GridReset
                    AutoSizeColumns(_flex);
                    string DecPntCnt = "{0:0.".ToString().PadRight((int)sDeator + 5, '0') + "}";
                    GridCenter(DecPntCnt);
                    GridLock = true;
                    dpGet = false;

                    SGridWidth();

                    Fill_All();
                    Cal_Net();
                    #endregion
                }
            }
            catch (Exception Err)
            {
                EventLogs.WriteLine("[Flash5]BoundDeal Exception : " + Err.Message + "-" + Err.ToString());
                _flex.Redraw = true;
            }
        }

        /// <summary>
        /// This gives the cash price step by price band: up to 10 it is 0.01, up to 50 it is 0.05,
        /// up to 100 it is 0.1, up to 500 it is 0.5, up to 1000 it is 1, and above 1000 it is 5.
        /// </summary>
        private double CashFUTTick(double price)
        {
            // A NaN price fails every comparison and returns the default of 1. Each band includes
            // its upper limit, so 10 gives 0.01 and 10.01 gives 0.05.
            double f = 1;

            if (Convert.ToDouble(price) <= 10)
            {
                f = 0.01;
            }
            else if (Convert.ToDouble(price) > 10 && Convert.ToDouble(price) <= 50)
            {
                f = 0.05;
            }
            else if (Convert.ToDouble(price) > 50 && Convert.ToDouble(price) <= 100)
            {
                f = 0.1;
            }
            else if (Convert.ToDouble(price) > 100 && Convert.ToDouble(price) <= 500)
            {
                f = 0.5;
            }
            else if (Convert.ToDouble(price) > 500 && Convert.ToDouble(price) <= 1000)
            {
                f = 1;
            }
            else if (Convert.ToDouble(price) > 1000)
            {
                f = 5;
            }

            return f;
        }

        /// <summary>
        /// Needs both quote objects. The top bid gap becomes gtick as text, or "0" when the top bid
        /// is 0. dealprice falls back first to refprice, then to the best-five prices: the sell
        /// price when only it is nonzero, the buy price when only it is nonzero, or either one when
        /// they are equal. Two different nonzero prices leave it at 0.
        /// </summary>
        private void ExDealPrice()
        {
            if (Best5nowdata == null)
            {
                return;
            }

            if (QuoteObject == null)
            {
                return;
            }

            if (QuoteObject.bid_Price[0].ToString() == "0")
            {
                gtick = "0";
            }
            else
            {
                EventLogs.WriteLine("Price[0] = " + Convert.ToString(Convert.ToDouble(displayValue(Board, QuoteObject.bid_Price[0]))));
                EventLogs.WriteLine("Price[1] = " + Convert.ToString(Convert.ToDouble(displayValue(Board, QuoteObject.bid_Price[1]))));
                gtick = Convert.ToString(Convert.ToDouble(displayValue(Board, QuoteObject.bid_Price[0])) - Convert.ToDouble(displayValue(Board, QuoteObject.bid_Price[1])));
            }

            EventLogs.WriteLine("gtick = " + gtick);

            if (dealprice == 0)
            {
                dealprice = refprice;
            }
            if (dealprice == 0)
            {
                if (Best5nowdata.BestFivePrice1 == 0 && Best5nowdata.BestFiveSellPrice1 != 0)
                {
                    dealprice = Convert.ToDouble(displayValue(Board, Best5nowdata.BestFiveSellPrice1));
                }
                else if (Best5nowdata.BestFivePrice1 != 0 && Best5nowdata.BestFiveSellPrice1 == 0)
                {
                    dealprice = Convert.ToDouble(displayValue(Board, Best5nowdata.BestFivePrice1));
                }
                else if (Best5nowdata.BestFivePrice1 == Best5nowdata.BestFiveSellPrice1 && Best5nowdata.BestFiveSellPrice1 != 0)
                {
                    dealprice = Convert.ToDouble(displayValue(Board, Best5nowdata.BestFivePrice1));
                }
            }
            // Flags the grid reset that BoundDeal runs on its next call while the grid is
            // unlocked.
            if (dealprice > 0 && !GridLock)
            {
                dpGet = true;
            }
        }

        private bool isNumeric(string stringToCheck)
        {
            // Accepts an optional sign, digits with optional commas, an optional fraction, and an
            // exponent only when it is signed. The second alternative allows a leading point.
            // "1,234.5", ".5" and "1e+5" match, while "1e5" and "abc" do not.
            Regex Reg = new Regex(@"(^[-+]?\d+(,?\d*)*\.?\d*([Ee][-+]\d*)?$)|(^[-+]?\d?(,?\d*)*\.\d+([Ee][-+]\d*)?$)");

            return Reg.Match(stringToCheck).Success;
        }


        /// <summary>
        /// pricht is held true only while the panel visibility changes. The caption names the next
        /// action: 縮小 (shrink) while shown and 放大 (enlarge) while hidden.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            pricht = true;
            if (panel1.Visible == false)
            {
                panel1.Visible = true;
                button18.Text = "縮小";
            }
            else
            {
                panel1.Visible = false;
                button18.Text = "放大";
            }
            pricht = false;
        }

        /// <summary>
        /// Maps checkBox1 to the "Y"/"N" flag.
        /// </summary>
        private string chk_dayover()
        {
            if (checkBox1.Checked == true)
            {
                return "Y";
            }

            return "N";
        }

        private void button10_Click(object sender, EventArgs e)
        {
            // Overwrites the fixed path on each click using the system default encoding. Every
            // cell goes on its own line followed by a tab, and a blank line separates rows.
            using (StreamWriter sw = new StreamWriter(@"C:\xxx.txt", false, Encoding.Default))
            {
                foreach (DataRow dr in AllReport.Rows)
                {
                    foreach (DataColumn dc in AllReport.Columns)
                    {
                        sw.WriteLine(dr[dc].ToString() + "\t");
                    }
                    sw.WriteLine(Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// Handles one queued "row|column" click and resets the two input boxes to white with blue
        /// text. Column -1 is logged and ignored. Columns 12 and 8 place sell and buy orders, 13
        /// and 7 cancel them, and other columns do nothing.
        /// </summary>
        private void DeClickQue()
        {
            textBox1.BackColor = System.Drawing.Color.White;
            textBox1.ForeColor = System.Drawing.Color.Blue;
            numericUpDown1.BackColor = System.Drawing.Color.White;
            numericUpDown1.ForeColor = System.Drawing.Color.Blue;
            string SSS = ClickQue.Dequeue();
            string[] spliter = SSS.Split('|');
            // Convert.ToInt16 throws on text that is not numeric, so entries must be two integers
            // split by "|".
            int MouseRow = Convert.ToInt16(spliter[0].ToString());
            int MouseCol = Convert.ToInt16(spliter[1].ToString());

            if (MouseCol == -1)
            {
                EventLogs.WriteLine("[Flash5] ClickQue.MouseCol:" + MouseCol.ToString() + "  ClickQue.MouseRow:" + MouseRow.ToString());
                return;
            }

            switch (MouseCol)
            {
                case 12:
                    zoomCell.OnSellClick(MouseRow, MouseCol, "", "", "");
                    break;
                case 8:
                    zoomCell.OnBuyClick(MouseRow, MouseCol, "", "", "");
                    break;
                case 13:
                    zoomCell.OrdSellCancel(MouseRow, MouseCol);
                    break;
                case 7:
                    zoomCell.OrdBuyCancel(MouseRow, MouseCol);
                    break;
                default:
                    break;
            }
        }
        // AutoBBFX 使用於放空放多
        private string ProgChk()
        {
            // Always returns "Y". Only the side effects depend on the checkboxes.
            if (!checkBox2.Checked)
            {
                return "Y";
            }

            // With checkBox2 and the setup checkBox16 both checked, a label6 value of 0 ends the
            // program run. It unchecks checkBox2, clears textBox4, notifies progStopCallback if
            // one is set, then cancels the buy and sell orders. label6 must hold an integer, or
            // Convert.ToInt16 throws.
            if (sfrmSetup.checkBox16.Checked && Convert.ToInt16(label6.Text.ToString()) == 0)
            {
                checkBox2.Checked = false;
                textBox4.Text = "";

                if (progStopCallback != null)
                {
                    progStopCallback();
                }

                BuyCancel();
                SellCancel();
            }

            return "Y";
        }
        #endregion
    }
}
