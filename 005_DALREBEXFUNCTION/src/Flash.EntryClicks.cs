/*
 * Partial Flash user control holding the SourceGrid cell controllers behind the quick-order price
 * ladder, plus static server endpoint fields. The two deal controllers react to mouse hover on a
 * trade-detail row by scanning a shared Hashtable of fill records, under a shared lock, and
 * showing a tooltip with the matching fills and their average prices. The two click controllers
 * turn a click on a price row into an order. They read the row price and form controls, optionally
 * confirm through the ordFrm dialog, set the price on the QuotationBoard and raise FlashOrderEvent
 * with side "S" or "B". Each controller gets every collaborator through its constructor, so the
 * owner must create them before the grid handles mouse events.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Security.Cryptography;

using SourceGrid;

using SourceGrid.Extensions;
using DevAge.Windows.Forms;


using Jalnotec.UI;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.Order;
using Jalnotec.Client;

using Instant = Jalnotec.Stocks.QuotationBoard;

namespace DALREBEX.FUNCTION
{
	/// <summary>
    /// 快速下單按鈕
	/// </summary>
    /// 
	public partial class Flash : System.Windows.Forms.UserControl
	{
        #region 

        /// <summary>
        /// Endpoint pairs for the stock, world future, world option and Taiwan future servers; they
        /// start as an empty address and port 0 until assigned elsewhere.
        /// </summary>
        public static string StockServer_IP = "";
        public static int StockServer_PORT = 0;

	    public static string WorldFutureServer_IP = "";
        public static int WorldFutureServer_PORT = 0;

		public static string WorldOptionServer_IP = "";
		public static int WorldOptionServer_PORT = 0;

	    public static string TaiwanFutureServer_IP = "";
        public static int TaiwanFutureServer_PORT = 0;

        #endregion

        #region 成交明細區-買進有滑鼠按下動作
        /// <summary>
        /// Hover controller for the buy side of the trade-detail grid: when the pointer enters a
        /// row it lists the buy fills at that row's price and shows the price-level average and the
        /// overall average.
        /// </summary>
        private class LinkDealClickBuy : SourceGrid.Cells.Controllers.ControllerBase
        {
            //宣告ToolTip
            private System.Windows.Forms.ToolTip tip;
            private System.Windows.Forms.ContextMenu menu = new ContextMenu();
            /// <summary>
            /// Fill records keyed by a comma string
            /// "Deal,Buy|Sell,commodity,month,strike,orderPrice,time,dealNo*dealPrice"; each value
            /// is the filled quantity.
            /// </summary>
            private System.Collections.Hashtable DetalhHT;
            /// <summary>
            /// Lock object shared with the owner; the Hashtable is only walked while holding it.
            /// </summary>
            private object apLock;
            //局部變數的宣告
            private Jalnotec.Stocks.QuotationBoard sqb;
            /// <summary>
            /// When unchecked, a hover with matching fills leaves the tooltip untouched instead of
            /// showing the fill list.
            /// </summary>
            private System.Windows.Forms.CheckBox scheckBox3;
            /// <summary>
            /// Maps the QuotationBoard to the commodity ID used in the fill keys for all exchanges
            /// except "TIM".
            /// </summary>
            private FenrenoSwitch fenrenoSwitch;
            /// <summary>
            /// Keeps references to the caller's tooltip, table, lock, board, checkbox and switch;
            /// later changes to these objects are seen on every hover.
            /// </summary>
            public LinkDealClickBuy(
                                    System.Windows.Forms.ToolTip ttTip
                                   ,System.Collections.Hashtable ht
                                   ,object aplock
                                   ,Jalnotec.Stocks.QuotationBoard qb
                                   , System.Windows.Forms.CheckBox checkBox3
                                   ,FenrenoSwitch ssystexSwitch
                                   )
            {
                tip = ttTip;
                DetalhHT = ht;
                apLock = aplock;
                sqb = qb;
                scheckBox3 = checkBox3;
                fenrenoSwitch = ssystexSwitch;
            }

            /// <summary>
            /// Builds the tooltip for the hovered row: it reads month and strike from column 10 and
            /// price from column 4, filters the fill table to matching buy deals, then sets the
            /// title and text.
            /// </summary>
            public override void OnMouseEnter(SourceGrid.CellContext sender, System.EventArgs e)
            {
                SourceGrid.DataGrid grid = (SourceGrid.DataGrid)sender.Grid;
                // Clearing and then selecting the hovered row makes SelectedDataRows[0] the row
                // under the pointer rather than an earlier click.
                grid.Selection.ResetSelection(false);
                grid.Selection.SelectRow(sender.Position.Row, true);
                // A hover over a header or an empty area selects no data row, so nothing is shown.
                if(grid.SelectedDataRows.Length == 0)
                    return;

                DataRowView dr = (DataRowView)grid.SelectedDataRows[0];

                // Column 10 carries the comma-separated contract description for the row.
                string matchDetail = dr[10].ToString();

                string[] detail = matchDetail.Split(',');

                // A value with no comma, including an empty cell, splits into one element and has
                // no month or strike to match, so the hover is ignored.
                if(detail.Length == 1)
                    return;

                string dID = detail[0].ToString();

                string sId = "";
                // For exchange "TIM" the raw CommodityID bytes are used as the key. Every other
                // exchange goes through fenrenoSwitch, so the result must match the commodity
                // field of the Hashtable keys.
                String ExchID = System.Text.Encoding.ASCII.GetString(sqb.fKey.ExchangeID).Trim();
                if (ExchID != "TIM")	//非外匯
                    sId = fenrenoSwitch.getCommodityID(sqb).Trim();
                else					//是外匯
                    sId = System.Text.Encoding.ASCII.GetString(sqb.fKey.CommodityID).Trim();
                
                // Index 2 is the contract month and index 3 the strike; together they identify the
                // contract inside the commodity.
                string dMonth = detail[2].ToString();
                string dStrikePrice = detail[3].ToString();
                // Column 4 is the price cell; summary rows put a label there instead of a number.
                string closeP = dr[4].ToString();

                // The average, fill and subtotal rows carry labels instead of prices, so they get
                // no tooltip.
                if (closeP.ToString().Trim() == "均價") return;

                if (closeP.ToString().Trim() == "成交") return;

                if (closeP.ToString().Trim() == "小計") return;


                // toMsg, count and matchP collect only fills whose order price equals this row's
                // price; sum2 and count2 collect quantity and price-times-quantity over all fills
                // of the contract.
                string toMsg = "";
                int count = 0;

                double matchP = 0;

                double sum2 = 0, count2 = 0;

                #region 總成交明細
                // Hashtable enumeration fails if the table changes during the loop, so the whole
                // walk runs inside the shared lock.
                lock (apLock)
                {
                    foreach (System.Collections.DictionaryEntry de in DetalhHT)
                    {
                        String keystr = de.Key.ToString();
                        // Fields by index: 0 record type, 1 side, 2 commodity, 3 month, 4 strike,
                        // 5 order price, 6 time, 7 "dealNo*dealPrice".
                        string[] dDetail = keystr.Split(',');

                        String keyHead = dDetail[0].ToString();
                        if (keyHead != "Deal")	//成交單
                            continue;

                        String keyBS = dDetail[1].ToString();
                        if (keyBS != "Buy")	//成交買賣旗標
                            continue;

                        String keyProcID = dDetail[2].ToString();
                        if (keyProcID != sId)	//下單商品
                            continue;

                        String keyMonth = dDetail[3].ToString();
                        String keyStrikePrice = dDetail[4].ToString();
                        String m_PriceDown = dDetail[5].ToString();
                        String keyTime = dDetail[6].ToString();
                        String keySubNumber = dDetail[7].ToString();
                        // The part before '*' is the deal number and the part after it is the fill
                        // price.
                        String[] detail2 = keySubNumber.Split('*');
                        String dealNO = detail2[0].ToString();	//成交單號
                        String dealP = detail2[1].ToString();	//價格

                        // Month and strike are compared as one concatenated string, so both must
                        // match for the fill to count.
                        if ((keyMonth + keyStrikePrice) != (dMonth + dStrikePrice))	//不同的商品
                            continue;
                        
                        // Totals include every fill of the contract whatever its price; a quantity
                        // outside the Int16 range makes Convert.ToInt16 throw.
                        sum2 += Convert.ToInt16(de.Value);
                        count2 += (Convert.ToDouble(dealP) * Convert.ToDouble(de.Value));
                        // A blank row price cannot be parsed as a number, so blank rows add to the
                        // totals only and get no per-price lines.
                        if (closeP == "") continue;
                        //價位才會error,因為空白
                        //直接略過不要再讀就好
                        if (Convert.ToDouble(closeP) == Convert.ToDouble(m_PriceDown))
                        {
                            // One tooltip line per matching fill; the original order number is the
                            // first five characters of the "dealNo*dealPrice" field.
                            toMsg += keyTime + "    成交單號: " + dealNO + "  成交價: " + dealP + "  原委託單號: " + keySubNumber.Substring(0, 5) + "    委託價: " + m_PriceDown + "  口數: " + de.Value + "\n";
                            count++;
                            matchP += Convert.ToDouble(dealP);
                        }
                    }
                }
                #endregion

                // avgPrice is a plain mean of fill prices, while sentPrice is quantity-weighted.
                // Example: fills of 2 lots at 100.5 and 1 lot at 101, both at this price: avgPrice
                // = 201.5/2 = 100.75, sentPrice = 302/3 ≈ 100.67. avgPrice is only displayed when
                // count > 0.
                double avgPrice = matchP / count;
                string sentPrice = (count2 / sum2).ToString();

                // With no fill at this price, the title and text are cleared so a tooltip from a
                // previous row is not left showing.
                if (count == 0)
                {
                    tip.ToolTipTitle = "";
                    toMsg = "";
                    tip.ForeColor = Color.Red;
                    tip.SetToolTip(grid, toMsg);
                }
                else
                {
                    // With the detail option off, the method returns before touching the tooltip,
                    // so its earlier content stays.
                    if (!scheckBox3.Checked)
                    return;
                    // Both averages are formatted to two decimals; red marks the buy side.
                    tip.ToolTipTitle = "此價位均價: " + string.Format("{0:0.00}", Convert.ToDouble(avgPrice)) + "  總買均價:" + string.Format("{0:0.00}", Convert.ToDouble(sentPrice));
                    tip.ForeColor = Color.Red;
                    tip.SetToolTip(grid, toMsg);
                    
                }
            }

            /// <summary>
            /// Clicking a deal row does nothing; this controller only reacts to hover.
            /// </summary>
            public override void OnClick(SourceGrid.CellContext sender, System.EventArgs e)
            {
            }
        }
        #endregion

        #region 成交明細區-賣出有滑鼠按下動作
        private partial class LinkDealClickSell : SourceGrid.Cells.Controllers.ControllerBase
        {
            //宣告ToolTip
            private System.Windows.Forms.ToolTip tip;
            /// <summary>
            /// Sell-side counterpart of LinkDealClickBuy: same fields and flow, but it matches
            /// "Sell" records, shows green text and has no click handler.
            /// </summary>
            private System.Collections.Hashtable DetalhHT;
            private object apLock;
            //局部變數的宣告
            private Jalnotec.Stocks.QuotationBoard sqb;
            private System.Windows.Forms.CheckBox scheckBox3;
            private FenrenoSwitch fenrenoSwitch;
            /// <summary>
            /// Stores the shared tooltip, fill table, lock, board, checkbox and switch exactly as
            /// the buy-side controller does.
            /// </summary>
            public LinkDealClickSell(
                                     System.Windows.Forms.ToolTip ttTip
                                   , System.Collections.Hashtable ht
                                   , object aplock
                                   , Jalnotec.Stocks.QuotationBoard qb
                                   , System.Windows.Forms.CheckBox checkBox3
                                   ,FenrenoSwitch ssystexSwitch
                                   )
            {
                tip = ttTip;
                DetalhHT = ht;
                apLock = aplock;
                sqb = qb;
                scheckBox3 = checkBox3;
                fenrenoSwitch = ssystexSwitch;
            }

            /// <summary>
            /// Same hover flow as the buy side: select the hovered row, parse month and strike from
            /// column 10 and price from column 4, then scan the sell fills.
            /// </summary>
            public override void OnMouseEnter(SourceGrid.CellContext sender, System.EventArgs e)
            {
                SourceGrid.DataGrid grid = (SourceGrid.DataGrid)sender.Grid;
                grid.Selection.ResetSelection(false);
                grid.Selection.SelectRow(sender.Position.Row, true);
                if (grid.SelectedDataRows.Length == 0)
                    return;

                DataRowView dr = (DataRowView)grid.SelectedDataRows[0];

                string matchDetail = dr[10].ToString();
                
                string[] detail = matchDetail.Split(',');

                if (detail.Length == 1)
                    return;

                string dID = detail[0].ToString();

                string sId = "";
                // The commodity ID is derived the same way as on the buy side, so both sides match
                // the same commodity field in the keys.
                String ExchID = System.Text.Encoding.ASCII.GetString(sqb.fKey.ExchangeID).Trim();
                if (ExchID != "TIM")	//非外匯
                    sId = fenrenoSwitch.getCommodityID(sqb).Trim();
                else					//是外匯
                    sId = System.Text.Encoding.ASCII.GetString(sqb.fKey.CommodityID).Trim();
                
                string dMonth = detail[2].ToString();
                string dStrikePrice = detail[3].ToString();
                string closeP = dr[4].ToString();

                if (closeP.ToString().Trim() == "均價") return;

                if (closeP.ToString().Trim() == "成交") return;

                if (closeP.ToString().Trim() == "小計") return;

                string toMsg = "";
                int count = 0;

                double matchP = 0;

                double sum2 = 0, count2 = 0;

                #region 總成交明細
                lock (apLock)
                {
                    foreach (System.Collections.DictionaryEntry de in DetalhHT)
                    {
                        String keystr = de.Key.ToString();
                        string[] dDetail = keystr.Split(',');

                        String keyHead = dDetail[0].ToString();
                        if (keyHead != "Deal")	//成交單
                            continue;

                        String keyBS = dDetail[1].ToString();
                        // Only sell fills pass; buy fills of the same contract are shown by the
                        // other controller.
                        if (keyBS != "Sell")	//成交買賣旗標
                            continue;

                        String keyProcID = dDetail[2].ToString();
                        if (keyProcID != sId)	//下單商品
                            continue;

                        String keyMonth = dDetail[3].ToString();
                        String keyStrikePrice = dDetail[4].ToString();
                        String m_PriceDown = dDetail[5].ToString();
                        String keyTime = dDetail[6].ToString();
                        String keySubNumber = dDetail[7].ToString();
                        String[] detail2 = keySubNumber.Split('*');
                        String dealNO = detail2[0].ToString();	//成交單號
                        String dealP = detail2[1].ToString();	//價格

                        if ((keyMonth + keyStrikePrice) != (dMonth + dStrikePrice))	//不同的商品
                            continue;

                        // Totals run over every sell fill of the contract, which feeds the overall
                        // sell average.
                        sum2 += Convert.ToInt16(de.Value);
                        count2 += (Convert.ToDouble(dealP) * Convert.ToDouble(de.Value));
                        if (closeP == "") continue;
                        //價位才會error,因為空白
                        //直接略過不要再讀就好
                        if (Convert.ToDouble(closeP) == Convert.ToDouble(m_PriceDown))
                        {
                            toMsg += keyTime + "     成交單號: " + dealNO + "  成交價: " + dealP + "  原委託單號: " + keySubNumber.Substring(0, 5) + "    委託價: " + m_PriceDown + "  口數: " + de.Value + "\n";
                            count++;
                            matchP += Convert.ToDouble(dealP);
                        }
                    }
                }
                
                #endregion

                // Same averaging as the buy side: a plain mean at this price and a
                // quantity-weighted mean over all sell fills.
                double avgPrice = matchP / count;
                string sentPrice = (count2 / sum2).ToString();

                // With no sell fill at this price the tooltip is cleared; green marks the sell
                // side.
                if (count == 0)
                {
                    tip.ToolTipTitle = "";
                    toMsg = "";
                    tip.ForeColor = Color.Green;
                    tip.SetToolTip(grid, toMsg);
                }
                else
                {
                    // Without the detail option the previous tooltip content is left as it was.
                    if (!scheckBox3.Checked)
                        return;
                      
                    tip.ToolTipTitle = "此價位均價: " + string.Format("{0:0.00}", Convert.ToDouble(avgPrice)) + "  總賣均價:" + string.Format("{0:0.00}", Convert.ToDouble(sentPrice));
                    tip.ForeColor = Color.Green;
                    tip.SetToolTip(grid, toMsg);

                }
             }
        }
        #endregion

        #region 價格區點選滑鼠左鍵直接空單進場
        //建構函式
        private class LinkClickSell : SourceGrid.Cells.Controllers.ControllerBase
        {
            //宣告元件
            private ordFrm ordfrm;
            /// <summary>
            /// Quantity spinner; its value is sent as the lot count and shown on the confirmation
            /// form.
            /// </summary>
            private System.Windows.Forms.NumericUpDown txtbox;
            /// <summary>
            /// Confirmation switch: when checked, every order goes through ordFrm.ShowDialog and is
            /// sent only on OK.
            /// </summary>
            private System.Windows.Forms.CheckBox checkBox;
            /// <summary>
            /// Contract selector whose selected ListItem ID is a comma string of at least seven
            /// fields.
            /// </summary>
            private System.Windows.Forms.ComboBox comboBox3;
            private System.Windows.Forms.RadioButton mradioButton1;
            private System.Windows.Forms.RadioButton mradioButton2;
            private System.Windows.Forms.RadioButton mradioButton3;
            private System.Windows.Forms.RadioButton mradioButton4;
            private System.Windows.Forms.RadioButton mradioButton5;
            /// <summary>
            /// mcomboBox5 supplies the opens value and mcomboBox6 the bsflag value for sell orders;
            /// mcomboBox9's text is passed as the last order argument.
            /// </summary>
            private System.Windows.Forms.ComboBox mcomboBox5;
            private System.Windows.Forms.ComboBox mcomboBox6;
            private System.Windows.Forms.ComboBox mcomboBox8;
            private System.Windows.Forms.ComboBox mcomboBox9;
            /// <summary>
            /// Checked means "Y" for the day-trade flag, unchecked means "N".
            /// </summary>
            private System.Windows.Forms.CheckBox mcheckBox1;
            private DialogResult dialogResult;
            /// <summary>
            /// Order callback; when it is null, clicks still update the form labels but send
            /// nothing.
            /// </summary>
            private FlashOrderHandler FlashOrderEvent;//委託事件(做write up)
            /// <summary>
            /// Lock shared with the owner; the whole order flow, including the modal dialog, runs
            /// while holding it.
            /// </summary>
            private object aplock;
            //宣告sound
            private PlayAlarmMusic hAlarmMusic2;

            /// <summary>
            /// Restarts the alert sound: it stops a sound that is still playing, clears the flag
            /// and starts it again; any failure is logged instead of thrown.
            /// </summary>
            public void ClickSound(PlayAlarmMusic hAlarmMusic2)
            {
                try
                {
                    if (hAlarmMusic2.flag)	//如果正在播放
                    {
                        hAlarmMusic2.StopPlay();
                    }
                    hAlarmMusic2.flag = false;	//以前用來標是否要播放
                    hAlarmMusic2.StartPlay();
                }
                catch (Exception exc)
                {
                    EventLogs.WriteLine("音效功能 Exception : " + exc.Message);
                }
            }

            //局部變數的宣告
            private clsFunctions sFunctions = new clsFunctions();
            /// <summary>
            /// Board for the selected contract; OrderPrice is written on it just before each order
            /// is raised.
            /// </summary>
            private Jalnotec.Stocks.QuotationBoard qb = null;

            //賦值
            public LinkClickSell(ordFrm frm
                                , System.Windows.Forms.NumericUpDown txt
                                , System.Windows.Forms.CheckBox chk
                                , FlashOrderHandler OrderEvent
                                , Jalnotec.Stocks.QuotationBoard sqb
                                , System.Windows.Forms.ComboBox comboBox
                                , System.Windows.Forms.CheckBox checkBox1
                                , object apLock
                                , System.Windows.Forms.ComboBox comboBox5
                                , System.Windows.Forms.ComboBox comboBox6
                                , System.Windows.Forms.ComboBox comboBox8
                                , System.Windows.Forms.ComboBox comboBox9
                                , PlayAlarmMusic sAlarmMusic2
                                )
            {
                // Keeps references to the caller's form, controls, callback, board, lock and sound
                // player.
                ordfrm = frm;
                txtbox = txt;
                checkBox = chk;
                FlashOrderEvent = OrderEvent;
                qb = sqb;
                comboBox3 = comboBox;
                mcheckBox1 = checkBox1;
                aplock = apLock;
                mcomboBox5 = comboBox5;
                mcomboBox6 = comboBox6;
                mcomboBox8 = comboBox8;
                mcomboBox9 = comboBox9;
                hAlarmMusic2 = sAlarmMusic2;
            }

            //有滑鼠按下動作
            public override void OnDoubleClick(SourceGrid.CellContext sender, System.EventArgs e)
            {
                // A single click already sends the order when no confirmation is asked.
                if (!checkBox.Checked)
                    return;
                // ShowDialog is called inside this lock, so other code locking the same object
                // waits until the dialog is closed.
                lock (aplock)
                {
                    SourceGrid.DataGrid grid = (SourceGrid.DataGrid)sender.Grid;
                    if (grid.SelectedDataRows.Length == 0)
                        return;

                    DataRowView dr = (DataRowView)grid.SelectedDataRows[0];
                    String m_sPrice = dr[4].ToString(); //價格

                    // Blank and summary rows (subtotal, average, fill) carry no price and cannot
                    // be ordered.
                    if (m_sPrice.ToString().Trim() == "" || m_sPrice.ToString().Trim() == "小計" || m_sPrice.ToString().Trim() == "均價" || m_sPrice.ToString().Trim() == "成交")
                        return;


                    // Marks the confirmation form as a sell in green before it can be shown.
                    ordfrm.label10.Text = "賣出";
                    ordfrm.label10.ForeColor = Color.Green;
                    ordfrm.label8.ForeColor = Color.Green;
                    ordfrm.label1.ForeColor = Color.Green;
                    
                    // Splits the selected contract ID; index 6 is shown on the form, and an ID
                    // with fewer than seven fields throws here.
                    String[] sPT = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
                    string commNo = sPT[0].ToString();
                    string commNoName = sPT[1].ToString();
                    string dMonth = sPT[2].ToString();
                    string dOption = sPT[3].ToString();
                    
                    string dStrikePrice = sFunctions.getCP(sPT[4].ToString());
                    
                    string eStrikePrice = sPT[5].ToString();
                    string dUnderlyingPrice = sPT[6].ToString();

                    // The form shows index 6 of the contract ID, the row price and the spinner
                    // quantity.
                    ordfrm.label8.Text = dUnderlyingPrice;
                    ordfrm.label9.Text = dr[4].ToString();	//成交價
                    ordfrm.label12.Text = txtbox.Value.ToString();	//口數

                    string closeP = dr[4].ToString();
                    // The row price becomes the order price, so an empty cell stops the order
                    // here.
                    if (closeP == "")
                        return;
                    string sentQuan = txtbox.Value.ToString();
                    // Both values come from the ID of the selected ListItem, not from its display
                    // text.
                    string bsflag = ((ListItem)mcomboBox6.Items[mcomboBox6.SelectedIndex]).ID.ToString();
                    string opens = ((ListItem)mcomboBox5.Items[mcomboBox5.SelectedIndex]).ID.ToString();
                    string dayover = chk_dayover();

                    // Both branches set OrderPrice and then raise the callback; the confirmed
                    // branch does so only after OK.
                    if (checkBox.Checked)
                    {
                        //點勾勾的確認是否要進場，進場就讓委託的物件dialogResult，有被確認才會寫進write up ok取消
                        //OK為送出
                        dialogResult = ordfrm.ShowDialog();
                        // Cancel or closing the dialog sends nothing and writes no log line.
                        if (dialogResult == DialogResult.OK)
                        {
                            if (FlashOrderEvent != null)
                            {
                                // The price is written on the shared board first, so the handler
                                // reads this row's price from the board it receives.
                                qb.OrderPrice = closeP;
                                // Arguments in order: board, side "S", quantity, bsflag, opens,
                                // day-trade flag, mcomboBox9 text.
                                FlashOrderEvent(this.qb, "S", sentQuan, bsflag, opens, dayover, mcomboBox9.Text);
                                // The log line repeats the sent fields and ends with the row
                                // price.
                                EventLogs.WriteLine("[Flash]Sell:" + "S," + sentQuan + "," + bsflag + "," + opens + "," + dayover + "," + closeP);
                            }
                        }
                    }
                    else //不需點勾勾的確認
                    {
                        if (FlashOrderEvent != null)
                        {
                            qb.OrderPrice = closeP;
                            FlashOrderEvent(this.qb, "S", sentQuan, bsflag, opens, dayover, mcomboBox9.Text);
                            EventLogs.WriteLine("[Flash]Sell:" + "S," + sentQuan + "," + bsflag + "," + opens + "," + dayover + "," + closeP);
                        }
                    }
                }//lock
            }			
            
            //有滑鼠按下動作
            public override void OnClick(SourceGrid.CellContext sender, System.EventArgs e)
            {
                // The single-click path runs the same steps as the double-click path inside the
                // same lock, whether or not confirmation is on.
                lock (aplock)
                {
                    SourceGrid.DataGrid grid = (SourceGrid.DataGrid)sender.Grid;
                    if (grid.SelectedDataRows.Length == 0)
                        return;

                    DataRowView dr = (DataRowView)grid.SelectedDataRows[0];
                    String m_sPrice = dr[4].ToString(); //價格

                    if (m_sPrice.ToString().Trim() == "" || m_sPrice.ToString().Trim() == "小計" || m_sPrice.ToString().Trim() == "均價" || m_sPrice.ToString().Trim() == "成交")
                        return;


                    ordfrm.label10.Text = "賣出";
                    ordfrm.label10.ForeColor = Color.Green;
                    ordfrm.label8.ForeColor = Color.Green;
                    ordfrm.label1.ForeColor = Color.Green;
                    
                    // Same parse of the contract ID as in OnDoubleClick; a missing selection or a
                    // short ID throws before any order is sent.
                    String[] sPT = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
                    string commNo = sPT[0].ToString();
                    string commNoName = sPT[1].ToString();
                    string dMonth = sPT[2].ToString();
                    string dOption = sPT[3].ToString();
                    string dStrikePrice = sFunctions.getCP(sPT[4].ToString());
                    
                    string eStrikePrice = sPT[5].ToString();
                    string dUnderlyingPrice = sPT[6].ToString();

                    ordfrm.label8.Text = dUnderlyingPrice;
                    ordfrm.label9.Text = dr[4].ToString();	//成交價
                    ordfrm.label12.Text = txtbox.Value.ToString();	//口數

                    string closeP = dr[4].ToString();
                    if (closeP == "")
                        return;
                    string sentQuan = txtbox.Value.ToString();
                    string bsflag = ((ListItem)mcomboBox6.Items[mcomboBox6.SelectedIndex]).ID.ToString();
                    string opens = ((ListItem)mcomboBox5.Items[mcomboBox5.SelectedIndex]).ID.ToString();
                    string dayover = chk_dayover();

                    // When confirmation is off, the order goes straight to the callback on this
                    // click with no dialog.
                    if (checkBox.Checked)
                    {
                        //點勾勾的確認是否要進場，進場就讓委託的物件dialogResult，有被確認才會寫進write up ok取消
                        //OK為送出
                        dialogResult = ordfrm.ShowDialog();
                        if (dialogResult == DialogResult.OK)
                        {
                            if (FlashOrderEvent != null)
                            {
                                qb.OrderPrice = closeP;
                                FlashOrderEvent(this.qb, "S", sentQuan, bsflag, opens, dayover, mcomboBox9.Text);
                                EventLogs.WriteLine("[Flash]Sell:" + "S," + sentQuan + "," + bsflag + "," + opens + "," + dayover + "," + closeP);
                            }
                        }
                    }
                    else //不需點勾勾的確認
                    {
                        if (FlashOrderEvent != null)
                        {
                            qb.OrderPrice = closeP;
                            FlashOrderEvent(this.qb, "S", sentQuan, bsflag, opens, dayover, mcomboBox9.Text);
                            EventLogs.WriteLine("[Flash]Sell:" + "S," + sentQuan + "," + bsflag + "," + opens + "," + dayover + "," + closeP);
                        }
                    }
                }//lock
            }			

            //強制當沖勾選檢查
            private string chk_dayover()
            {
                // Maps the day-trade checkbox to "Y" or "N" for the order call.
                if (mcheckBox1.Checked)
                    return "Y";
                else
                    return "N";
            }
        }
        #endregion

        #region 價格區點選滑鼠左鍵直接多單進場
        //建構函式
        private class LinkClickBuy : SourceGrid.Cells.Controllers.ControllerBase
        {
            //宣告元件
            private ordFrm ordfrm;
            private System.Windows.Forms.NumericUpDown txtbox;
            private System.Windows.Forms.CheckBox checkBox;
            private System.Windows.Forms.ComboBox comboBox3;
            private System.Windows.Forms.RadioButton mradioButton1;
            private System.Windows.Forms.RadioButton mradioButton2;
            private System.Windows.Forms.RadioButton mradioButton3;
            private System.Windows.Forms.RadioButton mradioButton4;
            private System.Windows.Forms.RadioButton mradioButton5;
            /// <summary>
            /// For buy orders mcomboBox2 supplies bsflag and mcomboBox4 supplies opens, unlike the
            /// sell controller's combo boxes 6 and 5.
            /// </summary>
            private System.Windows.Forms.ComboBox mcomboBox2;
            private System.Windows.Forms.ComboBox mcomboBox4;
            private System.Windows.Forms.ComboBox mcomboBox7;
            private System.Windows.Forms.ComboBox mcomboBox9;
            private System.Windows.Forms.CheckBox mcheckBox1;
            private DialogResult dialogResult;
            /// <summary>
            /// Raised with side "B"; when null, nothing is sent.
            /// </summary>
            private FlashOrderHandler FlashOrderEvent; //委託事件(做write up)
            //宣告sound
            private PlayAlarmMusic mAlarmMusic2;

            object aplock;
            //滑鼠移入時取消選取
            public override void OnMouseEnter(SourceGrid.CellContext sender, System.EventArgs e)
            {
                // Unlike the deal grids, entering a price cell only clears the selection and does
                // not select the row.
                SourceGrid.DataGrid grid = (SourceGrid.DataGrid)sender.Grid;
                grid.Selection.ResetSelection(false);
            }

            /// <summary>
            /// Same restart logic as the sell controller: stop a playing sound, clear the flag,
            /// start again, and log any exception.
            /// </summary>
            public void ClickSound(PlayAlarmMusic mAlarmMusic2)
            {
                try
                {
                    if (mAlarmMusic2.flag)	//如果正在播放
                    {
                        mAlarmMusic2.StopPlay();
                    }
                    mAlarmMusic2.flag = false;	//以前用來標是否要播放
                    mAlarmMusic2.StartPlay();
                }
                catch (Exception exc)
                {
                    EventLogs.WriteLine("音效功能 Exception : " + exc.Message);
                }

            }
            //局部變數的宣告
            private clsFunctions sFunctions = new clsFunctions();
            
            Jalnotec.Stocks.QuotationBoard qb = null;

            //賦值
            public LinkClickBuy(ordFrm frm
                               , System.Windows.Forms.NumericUpDown txt
                               , System.Windows.Forms.CheckBox chk
                               , FlashOrderHandler OrderEvent
                               , Jalnotec.Stocks.QuotationBoard sqb
                               , System.Windows.Forms.ComboBox comboBox
                               , System.Windows.Forms.CheckBox checkBox1
                               , object apLock
                               , System.Windows.Forms.ComboBox comboBox2
                               , System.Windows.Forms.ComboBox comboBox4
                               , System.Windows.Forms.ComboBox comboBox7
                               , System.Windows.Forms.ComboBox comboBox9
                               , PlayAlarmMusic sAlarmMusic2
                                )
            {
                // Keeps references to the caller's form, controls, callback, board, sound player
                // and lock.
                ordfrm = frm;
                txtbox = txt;
                checkBox = chk;
                FlashOrderEvent = OrderEvent;
                qb = sqb;
                comboBox3 = comboBox;
                mAlarmMusic2 = sAlarmMusic2;

                mcomboBox2 = comboBox2;
                mcomboBox4 = comboBox4;
                mcomboBox7 = comboBox7;
                mcheckBox1 = checkBox1;
                mcomboBox9 = comboBox9;
                aplock = apLock;

            }

            //有滑鼠按下動作
            public override void OnDoubleClick(SourceGrid.CellContext sender, System.EventArgs e)
            {
                // A single click already sends the order when no confirmation is asked.
                if (!checkBox.Checked)
                    return;
                // The buy flow holds the shared lock across the whole call, including the modal
                // confirmation dialog.
                lock (aplock)
                {
                    SourceGrid.DataGrid grid = (SourceGrid.DataGrid)sender.Grid;
                    if (grid.SelectedDataRows.Length == 0)
                        return;

                    DataRowView dr = (DataRowView)grid.SelectedDataRows[0];
                    String m_sPrice = dr[4].ToString(); //價格

                    if (m_sPrice.ToString().Trim() == "" || m_sPrice.ToString().Trim() == "小計" || m_sPrice.ToString().Trim() == "均價" || m_sPrice.ToString().Trim() == "成交")
                        return;

                    // Marks the confirmation form as a buy in red.
                    ordfrm.label10.Text = "買進";
                    ordfrm.label10.ForeColor = Color.Red;
                    ordfrm.label8.ForeColor = Color.Red;
                    ordfrm.label1.ForeColor = Color.Red;

                    String[] sPT = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
                    string commNo = sPT[0].ToString();
                    string commNoName = sPT[1].ToString();
                    string dMonth = sPT[2].ToString();
                    string dOption = sPT[3].ToString();
                    string dStrikePrice = sFunctions.getCP(sPT[4].ToString());

                    string eStrikePrice = sPT[5].ToString();
                    string dUnderlyingPrice = sPT[6].ToString();

                    ordfrm.label8.Text = dUnderlyingPrice;
                    ordfrm.label9.Text = dr[4].ToString();	//成交價
                    ordfrm.label12.Text = txtbox.Value.ToString();	//口數

                    // No separate empty-price test is needed here, since a blank column 4 was
                    // already rejected above.
                    string closeP = dr[4].ToString();
                    string sentQuan = txtbox.Value.ToString();
                    // bsflag and opens come from the IDs of the selected items in combo boxes 2
                    // and 4.
                    string bsflag = ((ListItem)mcomboBox2.Items[mcomboBox2.SelectedIndex]).ID.ToString();
                    string opens = ((ListItem)mcomboBox4.Items[mcomboBox4.SelectedIndex]).ID.ToString();
                    string dayover = chk_dayover();

                    if (checkBox.Checked)
                    {
                        //點勾勾的確認是否要進場，進場就讓委託的物件dialogResult，有被確認才會寫進write up ok取消
                        //OK為送出
                        dialogResult = ordfrm.ShowDialog();
                        if (dialogResult == DialogResult.OK)
                        {
                            if (FlashOrderEvent != null)
                            {
                                // The row price is set on the shared board right before the
                                // callback so the handler sends this price.
                                qb.OrderPrice = closeP;
                                FlashOrderEvent(this.qb, "B", sentQuan, bsflag, opens, dayover, mcomboBox9.Text);
                                EventLogs.WriteLine("[Flash]Buy:" + "B," + sentQuan + "," + bsflag + "," + opens + "," + dayover + "," + closeP);
                            }
                        }
                    }
                    else //不需點勾勾的確認
                    {
                        if (FlashOrderEvent != null)
                        {
                            qb.OrderPrice = closeP;
                            FlashOrderEvent(this.qb, "B", sentQuan, bsflag, opens, dayover, mcomboBox9.Text);
                            EventLogs.WriteLine("[Flash]Buy:" + "B," + sentQuan + "," + bsflag + "," + opens + "," + dayover + "," + closeP);

                        }
                    }
                }//lock
            }
            
            //有滑鼠按下動作
            public override void OnClick(SourceGrid.CellContext sender, System.EventArgs e)
            {
                // Single-click buy: runs the same steps as the double-click path under the same
                // lock.
                lock (aplock)
                {
                    SourceGrid.DataGrid grid = (SourceGrid.DataGrid)sender.Grid;
                    if (grid.SelectedDataRows.Length == 0)
                        return;

                    DataRowView dr = (DataRowView)grid.SelectedDataRows[0];
                    String m_sPrice = dr[4].ToString(); //價格

                    if (m_sPrice.ToString().Trim() == "" || m_sPrice.ToString().Trim() == "小計" || m_sPrice.ToString().Trim() == "均價" || m_sPrice.ToString().Trim() == "成交" )
                        return;

                    ordfrm.label10.Text = "買進";
                    ordfrm.label10.ForeColor = Color.Red;
                    ordfrm.label8.ForeColor = Color.Red;
                    ordfrm.label1.ForeColor = Color.Red;

                    // The contract ID must split into at least seven comma fields; index 6 goes to
                    // label8.
                    String[] sPT = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
                    string commNo = sPT[0].ToString();
                    string commNoName = sPT[1].ToString();
                    string dMonth = sPT[2].ToString();
                    string dOption = sPT[3].ToString();
                    string dStrikePrice = sFunctions.getCP(sPT[4].ToString());

                    string eStrikePrice = sPT[5].ToString();
                    string dUnderlyingPrice = sPT[6].ToString();

                    ordfrm.label8.Text = dUnderlyingPrice;
                    ordfrm.label9.Text = dr[4].ToString();	//成交價
                    ordfrm.label12.Text = txtbox.Value.ToString();	//口數

                    string closeP = dr[4].ToString();
                    string sentQuan = txtbox.Value.ToString();
                    string bsflag = ((ListItem)mcomboBox2.Items[mcomboBox2.SelectedIndex]).ID.ToString();
                    string opens = ((ListItem)mcomboBox4.Items[mcomboBox4.SelectedIndex]).ID.ToString();
                    string dayover = chk_dayover();

                    // With confirmation on, only DialogResult.OK sends the order; otherwise it is
                    // raised right away.
                    if (checkBox.Checked)
                    {
                        //點勾勾的確認是否要進場，進場就讓委託的物件dialogResult，有被確認才會寫進write up ok取消
                        //OK為送出
                        dialogResult = ordfrm.ShowDialog();
                        if (dialogResult == DialogResult.OK)
                        {
                            if (FlashOrderEvent != null)
                            {
                                qb.OrderPrice = closeP;
                                FlashOrderEvent(this.qb, "B", sentQuan, bsflag, opens, dayover, mcomboBox9.Text);
                                EventLogs.WriteLine("[Flash]Buy:" + "B," + sentQuan + "," + bsflag + "," + opens + "," + dayover + "," + closeP);
                            }
                        }
                    }
                    else //不需點勾勾的確認
                    {
                        if (FlashOrderEvent != null)
                        {
                            qb.OrderPrice = closeP;
                            FlashOrderEvent(this.qb, "B", sentQuan, bsflag, opens, dayover, mcomboBox9.Text);
                            EventLogs.WriteLine("[Flash]Buy:" + "B," + sentQuan + "," + bsflag + "," + opens + "," + dayover + "," + closeP);
                        }
                    }
                }//lock
            }

            //區間狀態選項檢查
            private string chk_opens()
            {
                // Maps the first three radio buttons to "0", "1" and "2" in that order of
                // precedence; with none checked it returns "N".
                if (mradioButton1.Checked)
                    return "0";
                else if (mradioButton2.Checked)
                    return "1";
                else if (mradioButton3.Checked)
                    return "2";
                else
                    return "N";
            }

            //當日新單勾選檢查
            private string chk_neworder()
            {
                // mradioButton4 takes precedence and gives "Y", mradioButton5 gives "N", and an
                // empty string is returned when neither is checked.
                if (mradioButton4.Checked)
                    return "Y";

                if (mradioButton5.Checked)
                    return "N";

                return "";
            }

            //強制當沖勾選檢查
            private string chk_dayover()
            {
                // Same day-trade mapping as the sell controller: checked gives "Y", unchecked
                // gives "N".
                if (mcheckBox1.Checked)
                    return "Y";
                else
                    return "N";
            }
        }
        #endregion
    }
}
