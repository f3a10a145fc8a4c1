/*
 * The ZoomCell picture box, nested in Flash5, turns a click on a price grid's sell column into a
 * sell order, cancels all orders for the selected contract, and shows an enlarged image of the
 * current grid cell. OnSellClick first checks the clicked row and the quantity. It then reads
 * contract, order type and account settings from combo boxes, asks for confirmation through an
 * order dialog if that option is on, and hands everything to OrderSend with side "S". OrdTotCancel
 * builds one pipe-delimited contract key for a bulk cancel and then resets the reservation columns
 * of _sflex. The enter-cell and key-press handlers drive ShowZoomedCell. Flash5 also declares a
 * rank comparer and the delegate types its events use.
 */
using System;
using System.Drawing;
using System.Web;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.Order;
using Jalnotec.Client;

namespace DALREBEX.FUNCTION
{
    #region TZoomCell章PictureBox章Slick OrderEvent
    public partial class Flash5 : System.Windows.Forms.UserControl
    {
        #region ZoomCell章PictureBox
        public partial class ZoomCell : System.Windows.Forms.PictureBox
        #region ZoomCell章宣告區
        {
            /// <summary>
            /// Sell-side handler for the price grid and for callers outside it. A row of -1 means
            /// no grid row is involved: the price then comes from prmPrice, and the grid checks,
            /// the cancel-before step and the conditional price are all skipped. Otherwise the
            /// price is read from column 10 of the row. An empty ordcnt takes the quantity from the
            /// sOrdCnt text box, while a non-empty one is a reservation quantity. deKey appears
            /// only in log lines.
            /// </summary>
            public void OnSellClick(int row, int col, String prmPrice, String deKey,String ordcnt)
            {
                // Only column 12 triggers a sell; any other column returns at once, even when row
                // is -1.
                if (col != 12)
                {
                    return;
                }
                if (row != -1)
                {
                    // Clicks on header rows or fixed columns carry no price and are ignored.
                    if (row < _owner.Rows.Fixed || col < _owner.Cols.Fixed)
                    {
                        return;
                    }
                    // Column 10 holds the price. A blank cell or one of the three summary labels
                    // (subtotal, average, traded) is not a price level, so no order is made.
                    if (_owner.GetDataDisplay(row, 10).ToString().Trim() == "" || _owner.GetDataDisplay(row, 10).ToString().Trim() == "小計" || _owner.GetDataDisplay(row, 10).ToString().Trim() == "均價" || _owner.GetDataDisplay(row, 10).ToString().Trim() == "成交")
                    {
                        return;
                    }
                }
                // orderform exists only when checkBox is checked. Every later use is guarded by a
                // null test, and its presence is what decides whether the user must confirm.
                ordFrm orderform = null;
                if (checkBox.Checked == true)
                {
                    orderform = new ordFrm();
                }
                if (orderform != null)
                {
                    // Sell-side look of the confirmation form: the side label shows the sell text,
                    // and it and two other labels turn green.
                    orderform.label10.Text = "賣出";
                    orderform.label10.ForeColor = System.Drawing.Color.Green;
                    orderform.label8.ForeColor = System.Drawing.Color.Green;
                    orderform.label1.ForeColor = System.Drawing.Color.Green;
                }
                // The selected contract item's ID is a comma list read by position from 0 to 5. An
                // ID with fewer than six fields, or no selection (SelectedIndex -1), throws here.
                // Of these fields, comd and cpkind are used further in this method.
                string temp = ((ListItem)this.scomboBox3.Items[scomboBox3.SelectedIndex]).ID.ToString();
                char[] split = new char[1] { ',' };
                string[] spl_ser = temp.Split(split);
                string comid = spl_ser[0].ToString();
                string comd = spl_ser[1].ToString();
                string OffSet = spl_ser[3].ToString();
                string CDate = spl_ser[4].ToString();
                string cpkind = spl_ser[2].ToString();
                string CPrice = spl_ser[5].ToString();
                sFunctions.getCP(cpkind);
                string CName = this.scomboBox3.Text.ToString();

                if (orderform != null)
                {
                    orderform.label8.Text = CName;
                    // Outside the grid the passed price is shown; inside it, the price text from
                    // column 10 of the clicked row.
                    if (row == -1)
                    {
                        orderform.label9.Text = prmPrice;
                    }
                    else
                    {
                        orderform.label9.Text = _owner.GetDataDisplay(row, 10).ToString().Trim();
                    }
                }
                // checkTime decides from the contract code comd whether it may still be traded.
                // When it returns false, the user is told the morning session has ended and
                // nothing is sent, although the dialog labels above are already filled.
                if (checkTime(comd) == false)
                {
                    MessageBox.Show("此商品上午盤交易時間已過！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                string sQty = "0";
                // A typed quantity that is not numeric is reported to the user in a message box.
                if (ordcnt == "") //從快速專區
                {
                    if (isNumeric(this.sOrdCnt.Text.ToString()) == false)
                    {
                        MessageBox.Show(this, this.sOrdCnt.Text.ToString() + "  非數字型態,請重新輸入!!!", "警告");
                        return;
                    }
                    if (orderform != null)
                    {
                        orderform.label12.Text = this.sOrdCnt.Text.ToString();
                    }
                    sQty = this.sOrdCnt.Text.ToString();
                }
                else //從預約單
                {
                    // An invalid reservation quantity is only written to the log, together with
                    // deKey, and the order is dropped without a message box.
                    if (isNumeric(ordcnt.ToString()) == false)
                    {
                        EventLogs.WriteLine("[Flash5]程式單口數非數字型態-賣出:" + deKey.ToString());
                        return;
                    }
                    if (orderform != null)
                    {
                        orderform.label12.Text = ordcnt.ToString();
                    }
                    sQty = ordcnt.ToString();
                }

                // Values above 32767 or that isNumeric accepts but Int16 parsing rejects, such as
                // decimals, fail to parse. They, zero and negative quantities are rejected here.
                short nQtyChk;
                if (sQty == "0" || !short.TryParse(sQty, out nQtyChk) || nQtyChk <= 0)
                {
                    MessageBox.Show("下單口數不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                // A non-empty prmPrice wins; otherwise column 10 of row is read. For example,
                // prmPrice "" on a row whose column 10 shows "17250" gives nPrice "17250". An
                // empty result ends the method without a message.
                string nPrice = "0";
                if (prmPrice == "")
                {
                    nPrice = _owner.GetDataDisplay(row, 10).ToString().Trim();
                }
                else
                {
                    nPrice = prmPrice;
                }
                if (nPrice == "")
                {
                    return;
                }

                // The IDs of the items selected in mcomboBox6 and mcomboBox5 are passed to
                // OrderSend unchanged; both combos need a selection or the indexer throws.
                string sType = ((ListItem)this.mcomboBox6.Items[mcomboBox6.SelectedIndex]).ID.ToString();
                string sTypea = ((ListItem)this.mcomboBox5.Items[mcomboBox5.SelectedIndex]).ID.ToString();
                //預約單當沖選項
                string sDayTrade = chk_dayover();
                if (row == -1)
                {
                    // isSelect is true when no confirmation is needed or the user pressed OK.
                    // dialogResult is a member, not a local, so the dialog's answer is kept there
                    // for the test below.
                    bool isSelect = false;
                    if (this.checkBox.Checked == true)
                    {
                        if (orderform != null)
                            dialogResult = orderform.ShowDialog();
                        if (dialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            isSelect = true;
                        }
                    }
                    else
                    {
                        isSelect = true;
                    }
                    if (isSelect == true)
                    {
                        String[] s_s = deKey.Split('|');
                        // Orders go out only when something is subscribed to FlashOrderEvent;
                        // otherwise the click ends with nothing sent and nothing logged.
                        if (FlashOrderEvent != null)
                        {
                            // The chosen price is stored on quotationBoard before OrderSend, which
                            // receives the same board.
                            quotationBoard.OrderPrice = nPrice;
                            // chk_OrderHold runs just before sOrderHold_flag is tested, so the
                            // test sees the state it leaves. The flag sets OrderSend's last
                            // argument and picks the Spec003_ToUCMandate log tag.
                            chk_OrderHold(); //預約單
                            // The account item's ID is pipe-delimited, and its first field,
                            // delusr, is passed to OrderSend along with the combo's display text.
                            string mybroker = ((ListItem)this.mcomboBox9.Items[mcomboBox9.SelectedIndex]).ID.ToString();
                            char[] splittab = new char[1] { '|' };
                            string[] tagbroker = mybroker.Split(splittab);
                            string delusr = tagbroker[0].ToString();
                            ssystexSwitch.getCommodityID(quotationBoard).Trim();
                            // Outside the grid no conditional price applies: it is reset to 0 and
                            // OrderSend's condition flag is false.
                            scondition.conditionPrice = 0;
                            if (sOrderHold_flag == true)  //預約單
                            {
                                OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, false,true);  
                                EventLogs.WriteLine("[Flash5] " + s_s[0] + " Spec003_ToUCMandate Sell:S," + sQty + "," + sType + ","
                                    + sTypea + "," + sDayTrade + "," + nPrice);
                            }
                            else
                            {
                                OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, false, false);
                                EventLogs.WriteLine("[Flash5] " + s_s[0] + " Sell:S," + sQty + "," + sType + ","
                                    + sTypea + "," + sDayTrade + "," + nPrice);
                            }
                        }
                    }
                }
                else
                {
                    // Grid branch: with checkBox checked the order goes out only after OK in the
                    // dialog; when unchecked, the branch below sends it at once.
                    if (this.checkBox.Checked == true)
                    {
                        if (orderform != null)
                            dialogResult = orderform.ShowDialog();
                        if (dialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            if (FlashOrderEvent != null)
                            {
                                quotationBoard.OrderPrice = nPrice;
                                // When chk_CanlBef returns "Y", existing buy orders and then sell
                                // orders are cancelled before the new sell is sent.
                                if (chk_CanlBef() == "Y")
                                {
                                    BuyCancel();
                                    SellCancel();
                                }
                                chk_OrderHold(); //預約單
                                string mybroker = ((ListItem)this.mcomboBox9.Items[mcomboBox9.SelectedIndex]).ID.ToString();
                                char[] splittab = new char[1] { '|' };
                                string[] tagbroker = mybroker.Split(splittab);
                                string delusr = tagbroker[0].ToString();
                                string comidRptNo = "";
                                // comidRptNo is the commodity ID taken from quotationBoard, used
                                // only to convert the conditional price text.
                                comidRptNo = ssystexSwitch.getCommodityID(quotationBoard).Trim();

                                scondition.conditionPrice = 0;
                                if (scheckBox2.Checked == true)
                                {
                                    scondition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(comidRptNo, stextBox4.Text.ToString()));        //條件減移動
                                    if (sOrderHold_flag == true)  //預約單
                                    {
                                        OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, true,true);
                                        EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + sQty + "," + sType + ","
                                            + sTypea + "," + sDayTrade + "," + nPrice);
                                    }
                                    else
                                    {
                                        OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, true, false);
                                        EventLogs.WriteLine("[Flash5]Spec001_Reverse Sell:S," + sQty + "," + sType + ","
                                            + sTypea + "," + sDayTrade + "," + nPrice);
                                    }
                                }
                                else
                                {
                                    if (sOrderHold_flag == true)  //預約單
                                    {
                                        OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, false,true);
                                        EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + sQty + "," + sType + ","
                                            + sTypea + "," + sDayTrade + "," + nPrice);
                                    }
                                    else
                                    {
                                        OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, false, false);
                                        EventLogs.WriteLine("[Flash5]Sell:S," + sQty + "," + sType + ","
                                            + sTypea + "," + sDayTrade + "," + nPrice);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same steps as the confirmed branch above, minus the dialog; the two
                        // copies are otherwise identical, so a change to one usually belongs in
                        // both.
                        if (FlashOrderEvent != null)
                        {
                            quotationBoard.OrderPrice = nPrice;
                            if (chk_CanlBef() == "Y")
                            {
                                BuyCancel();
                                SellCancel();
                            }
                            chk_OrderHold(); //預約單
                            string mybroker = ((ListItem)this.mcomboBox9.Items[mcomboBox9.SelectedIndex]).ID.ToString();
                            char[] splittab = new char[1] { '|' };
                            string[] tagbroker = mybroker.Split(splittab);
                            string delusr = tagbroker[0].ToString();
                            string comidRptNo = "";
                            comidRptNo = ssystexSwitch.getCommodityID(quotationBoard).Trim();

                            scondition.conditionPrice = 0;
                            if (scheckBox2.Checked == true)
                            {
                                scondition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(comidRptNo, stextBox4.Text.ToString()));        //條件減移動
                                if (sOrderHold_flag == true)  //預約單
                                {
                                    OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, true,true);
                                    EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + sQty + "," + sType + ","
                                        + sTypea + "," + sDayTrade + "," + nPrice);
                                }
                                else
                                {
                                    OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, true, false);
                                    EventLogs.WriteLine("[Flash5]Spec001_Reverse Sell:S," + sQty + "," + sType + ","
                                        + sTypea + "," + sDayTrade + "," + nPrice);
                                }
                            }
                            else
                            {
                                if (sOrderHold_flag == true)  //預約單
                                {
                                    OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, false,true);
                                    EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + sQty + "," + sType + ","
                                        + sTypea + "," + sDayTrade + "," + nPrice);
                                }
                                else
                                {
                                    OrderSend(quotationBoard, "S", sQty, sType, sTypea, sDayTrade, this.mcomboBox9.Text, delusr, nPrice, scondition.conditionPrice, false, false);
                                    EventLogs.WriteLine("[Flash5]Sell:S," + sQty + "," + sType + ","
                                        + sTypea + "," + sDayTrade + "," + nPrice);
                                }
                            }
                        }
                    }
                }
            }
            //刪除所有委託單
            public void OrdTotCancel()
            {
                // Bulk cancel for the contract selected in scomboBox3 and the account shown in
                // mcomboBox9. Any exception, including one from a missing selection or a short ID
                // list, is caught and logged, so the caller never sees it.
                try
                {
                    string strOrder = "";
                    string temp = ((ListItem)this.scomboBox3.Items[scomboBox3.SelectedIndex]).ID.ToString();
                    char[] split = new char[1] { ',' };
                    string[] spl_ser = temp.Split(split);
                    string comid = spl_ser[0].ToString();
                    string comd = spl_ser[1].ToString();
                    string OffSet = spl_ser[3].ToString();
                    string CDate = spl_ser[4].ToString();
                    string cpkind = spl_ser[2].ToString();
                    string CPrice = spl_ser[5].ToString();
                    // The cancel key joins fields F0 to F5 of the ID with '|' as
                    // F0|F1|20F3F4|F2|F5|0|A. "20" is prefixed to OffSet and CDate joined
                    // together, and fields 2 and 3 change places compared with their order in the
                    // ID.
                    strOrder = comid + "|" + comd + "|20" + OffSet + CDate + "|" + cpkind + "|" + CPrice + "|0|A";
                    if (strOrder == "")
                    {
                        return;
                    }
                    // With checkBox checked the user confirms with Yes or No; No returns before
                    // anything is cancelled or cleared. When unchecked, the cancel is sent without
                    // asking.
                    if (this.checkBox.Checked == true)
                    {
                        System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show("確定是否 [刪除] 所有委託單  " + comid + " " + comd + " 20" + OffSet + CDate + " " + cpkind + " " + CPrice, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (dr == System.Windows.Forms.DialogResult.Yes)
                        {
                            // oCancelListOrderEvent's bool result is ignored. The reservation
                            // columns are cleared below whether the cancel succeeded or not,
                            // unless the user declined.
                            oCancelListOrderEvent(strOrder, this.mcomboBox9.Text.ToString());
                            EventLogs.WriteLine("[Flash5]OrdTotCancel Leave." + strOrder);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        oCancelListOrderEvent(strOrder, this.mcomboBox9.Text.ToString());
                        EventLogs.WriteLine("[Flash5]OrdTotCancel Leave." + strOrder);
                    }

                    //------------------------------ 清除預約
                    if (priceTable.Rows.Count > 0)
                    {
                        // GridColClear is called on columns 7 and 13 of _sflex, from its first
                        // non-fixed row to row priceTable.Rows.Count + 1, and then cells (1,7) and
                        // (1,13) are set to 0. With an empty priceTable nothing is reset.
                        GridColClear(_sflex.Rows.Fixed, 07, priceTable.Rows.Count + 1, 07);
                        GridColClear(_sflex.Rows.Fixed, 13, priceTable.Rows.Count + 1, 13);
                        _sflex[1, 07] = 0;
                        _sflex[1, 13] = 0;
                    }

                }
                catch (Exception mesg)
                {
                    // The error is only logged; the method then returns normally, so a failure
                    // partway may leave the cancel sent but the columns not cleared.
                    EventLogs.WriteLine("[Flash5]全刪 Exception : " + mesg.Message);
                }
            }

            #endregion
            #region ZoomCell章EnterCell事件
            /// <summary>
            /// Keeps the zoom image on the selected cell while it is shown; a hidden ZoomCell is
            /// not redrawn on cell changes.
            /// </summary>
            private void Flex_EnterCell(object sender, EventArgs e)
            {
                if (this.Visible)
                    ShowZoomedCell(_owner.Row, _owner.Col);
            }
            #endregion

            #region ZoomCell章keypress事件
            private void Flex_KeyPress(object sender, KeyPressEventArgs e)
            {
                // Escape (character 27) hides the zoom view; other keys are ignored here.
                if (this.Visible && e.KeyChar == (char)27) this.Visible = false;
            }
            #endregion

            #region ZoomCell章LostFocus事件
            private void Flex_LostFocus(object sender, System.EventArgs e)
            {
            }
            #endregion

            #region ZoomCell章顯示cell
            /// <summary>
            /// Draws the cell, with its displayed style and text, into a new bitmap of the cell's
            /// size, then grows the control's bounds around the cell and shows it.
            /// </summary>
            private void ShowZoomedCell(int row, int col)
            {
                // hide if row/col out of range
                if (row < _owner.Rows.Fixed || col < _owner.Cols.Fixed)
                {
                    this.Visible = false;
                    return;
                }

                // copy cell to image
                Rectangle rc = _owner.GetCellRect(row, col);
                CellStyle cs = _owner.GetCellStyleDisplay(row, col);
                Image = new Bitmap(rc.Width, rc.Height);
                using (Graphics g = Graphics.FromImage(this.Image))
                {
                    Point pt = rc.Location;
                    // The bitmap is only cell-sized, so rendering uses a rectangle at (0,0). The
                    // grid position is restored afterwards so the zoomed view is placed over the
                    // real cell.
                    rc.Location = Point.Empty;
                    cs.Render(g, rc, _owner.GetDataDisplay(row, col));
                    rc.Location = pt;
                }

                // zoom up cell and show
                rc.Inflate((int)(rc.Width * (_zoom - 1)), (int)(rc.Height * (_zoom - 1)));
                this.Bounds = rc;
                this.Visible = true;
                this.Invalidate();
            }
            #endregion
        }
        #endregion
        #region myArrange 章 DictionaryEntry
        /// <summary>
        /// Comparer for DictionaryEntry items whose Value is a ClientLogin, ordering them by Rank
        /// in ascending order.
        /// </summary>
        private class myArrange : System.Collections.IComparer
        #region myArrange 章 DictionaryEntry宣告區
        {
            public int Compare (object x, object y)
            {
                // Elements that are not DictionaryEntry, or whose Value is not a ClientLogin,
                // throw InvalidCastException.
                DictionaryEntry ialphax = (DictionaryEntry)x;
                DictionaryEntry ialphay = (DictionaryEntry)y;
                // dd is y's rank and ee is x's, and empty text counts as 0. The result is x minus
                // y, so ranks 3 and 5 give -2 and rank 3 sorts first. Rank text that is not a
                // whole number in Int16 range throws FormatException or OverflowException.
                String dd = Convert.ToString(((ClientLogin)(ialphay.Value)).Rank);
                String ee = Convert.ToString(((ClientLogin)(ialphax.Value)).Rank);
                if (dd == "")
                    dd = "0";
                if (ee == "")
                    ee = "0";
                
                return Convert.ToInt16(((String)ee)) - Convert.ToInt16(((String)dd));
            }
            public myArrange() { }
        }
        #endregion
        #endregion
        #region SetSound()章 事件
        private delegate void SetSound(string sound);
        #endregion
        #region CancelAllOrderHandler委派事件
        public delegate bool CancelAllOrderHandler();
        #endregion
        #region StopProgHandler委派事件
        public delegate bool StopProgHandler();
        #endregion
        #region CancelListHandler委派事件
        /// <summary>
        /// Signature for a list cancel: it takes an order list string and an account string and
        /// returns a bool.
        /// </summary>
        public delegate bool CancelListHandler(String OrdnoList,string account);
        #endregion
        #region ClickChangeHandler_FITX_FIMTX_DQty委派事件
        public delegate void ClickChangeHandler_FITX_FIMTX_DQty();
        #endregion
        #region FITXtoFIMTX_Center委派事件
        public delegate void FITXtoFIMTX_Center();
        #endregion
        #region SetCenterHandler委派事件
        public delegate bool SetCenterHandler();
        #endregion
        #region FlashOrderHandler委派事件
        /// <summary>
        /// Signature for a flash order event: it carries the quote board, then name, quantity and
        /// order fields as strings, an account and a company, the special order type and an untyped
        /// condition object.
        /// </summary>
        public delegate void FlashOrderHandler(Jalnotec.Stocks.QuotationBoard qb, String Name, String Qty, String Opens, String NewOrder, String DayTrade, String Account, String Company,
            DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum spectype, Object condiction);
        #endregion
    }
    #endregion
}
