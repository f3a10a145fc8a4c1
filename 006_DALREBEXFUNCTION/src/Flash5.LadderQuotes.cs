/*
 * Connects this ladder control to a live quote feed and keeps its price grid in step with that
 * feed. SetQuoteob subscribes the control's handlers to the quote object, gives it the four server
 * endpoints and starts it. When the feed disconnects, the handler marks the parent window's
 * caption and clears the cached prices, trigger and OCO order tables and market snapshots.
 * CenterGrid and GridCenter scroll the grid so the current price row sits mid-view. SetFivePRice
 * writes the best-five bid and ask quantities into grid columns 8 and 12. Both rely on htPrcing,
 * which maps a formatted price string to a ladder index that sits two rows above its grid row.
 */
namespace DALREBEX.FUNCTION
{
    using System;
    using System.Timers ;
    using System.Windows.Forms;
    using Jalnotec.Stocks ;
    using DALREBEX.Quote;
    using Jalnotec.Client;
    using Jalnotec.Common;
    using Message = Jalnotec.Messages.Message;
    using Jalnotec.UI;
    using Jalnotec.Order;
    using PacketFormat.Define.Response;
    using PacketFormat.Define;

    public partial class Flash5 : UserControl
    {
        /// <summary>
        /// Wires the quote object to this control and starts it. The four handlers and all server
        /// addresses are set before start() is called, so anything start() reads or raises already
        /// sees them. Calling this again on the same object adds each handler a second time, and
        /// each event then runs its handler twice.
        /// </summary>
        private void SetQuoteob(Jalnotec.Stocks.QuotationBoard qb, tickNow QuoteObject)
        {
            EventLogs.WriteLine("[Flash5]SetQuoteob enter.");
            QuoteObject.DataArrivedEvent += new tickNow.DataArrivedHandler(QuoteObject_DataArrivedEvent);
            QuoteObject.K_lineArrivedEvent += new tickNow.K_lineArrivedHandler(QuoteObject_DataAllArrivedEvent);
            QuoteObject.HeadArrivedEvent += new tickNow.HeadArrivedHandler(QuoteObject_HeadArrivedEvent);
            QuoteObject.DisConnectedEvent += new tickNow.DisConnectedHandler(QuoteObject_DisConnectedEvent);

            #region Quote Server
            QuoteObject.StockServer_IP = StockServer_IP;
            QuoteObject.StockServer_PORT = StockServer_PORT;

            QuoteObject.WorldFutureServer_IP = WorldFutureServer_IP;
            QuoteObject.WorldFutureServer_PORT = WorldFutureServer_PORT;

            QuoteObject.WorldOptionServer_IP = WorldOptionServer_IP;
            QuoteObject.WorldOptionServer_PORT = WorldOptionServer_PORT;

            QuoteObject.TaiwanFutureServer_IP = TaiwanFutureServer_IP;
            QuoteObject.TaiwanFutureServer_PORT = TaiwanFutureServer_PORT;
            #endregion
            
            QuoteObject.start();
            EventLogs.WriteLine("[Flash5]SetQuoteob leave.");
        }
        /// <summary>
        /// Runs when the quote connection drops. It shows the disconnect marker and resets every
        /// cached price, order queue and snapshot, so no later redraw works from stale data. If the
        /// control has no parent it returns at once, so nothing is reset at all.
        /// </summary>
        private void QuoteObject_DisConnectedEvent(QuotationBoard qb)
        {
            try
            {
                if (this.Parent == null)
                {
                    return;
                }

                // Strips any earlier marker before appending a new one. Without this, repeated
                // disconnects would stack the marker text in the caption.
                this.Parent.Text = this.Parent.Text.Replace("連線中斷!!", "");

                label2.Text = "連線中斷!!";
                this.Parent.Text = this.Parent.Text + label2.Text;
                // With dealprice at 0, CenterGrid and GridCenter fall back to refprice until a new
                // deal price arrives.
                dealprice = 0;
                dealprice_pre = 0;
                i_Grid_dealprice = -1;
                MIT_B_SortDic.Clear() ;
                MIT_S_SortDic.Clear() ;
                // Drops queued orders and clears the flag, so no queued order is acted on across
                // the reconnect.
                Smart_Order_Que.Clear();
                Smart_Order_flag = false;
                EventLogs.WriteLine("[Flash5] QuoteObject_DisConnectedEvent: Smart_Order_flag = false;");
                // Puts the OCO click data and both counters back at their start values while the
                // four OCO tables are emptied below.
                sOCO_clickData = "";
                iOCO_count = 1;
                OcoNumber = 1;
                OCO_B_SortDic.Clear();
                OCO_S_SortDic.Clear();
                OCO_Up_SortDic.Clear();
                OCO_Dn_SortDic.Clear();
                // Nulling Best5nowdata makes SetFivePRice return early until a fresh best-five
                // snapshot arrives. The header snapshot is cleared the same way.
                Best5nowdata = null;
                sheaddata = null;

                EventLogs.WriteLine("[Flash5]連線中斷!!");
            }
            catch (Exception ex)
            {
                // Any failure is only logged. The marker and the resets after the failing
                // statement are then skipped.
                EventLogs.WriteLine("[Flash5]QuoteObject_DisConnectedEvent Exception : " + ex.Message);
            }

        }

        /// <summary>
        /// Scrolls the grid so the row for the current price sits roughly in the middle of the
        /// visible rows. The price key is formatted with the instrument's own decimal count.
        /// </summary>
        private void CenterGrid()
        { 
            string f1="{0:0." ;
            // "{0:0." is five characters long, so padding to sDeator + 5 appends sDeator zeros.
            // With sDeator = 2 the pattern is "{0:0.00}", and 100.5 becomes the key "100.50".
            string fx = f1.ToString().PadRight((int)sDeator + 5, '0') + "}";
            double dbp = 0 ;
            try
            {
                if (_flex.Rows == null)
                {
                    return;
                }

                if (_flex.Rows.Count.ToString().IndexOf("例外") >= 0)
                {
                    return;
                }

                 // The last deal price is used when known, and the reference price otherwise.
                 dbp = dealprice;
                if (dealprice == 0)
                {
                    dbp = refprice;
                }

                //7/11 for 成交價同步 
                if (fenrenoSwitch.getCommodityID(Board).Trim() == "FIMTX" && !sfrmSetup.checkBox24.Checked)
                {
                    // For FIMTX with checkBox24 unchecked, a nonzero deal price taken from FITX
                    // overrides the instrument's own price. Both instruments then centre on the
                    // same level.
                    if (FITXtoFIMTX_dealprice != 0)
                    {
                        dbp = FITXtoFIMTX_dealprice;
                    }
                }

                // The key text has to match htPrcing's keys exactly, so the decimal count here
                // must match the one used to build that table.
                string tmpCeil = string.Format(fx, Convert.ToDouble(dbp));
                int top = _flex.TopRow;
                int bot = _flex.BottomRow;
                int vis = bot - top + 1; //目前該區塊看到的資料數量 
                int half = vis / 2;

                int row = 0;
                // The +2 turns the ladder index into a grid row, the same offset SetFivePRice
                // uses.
                int tmpRow = Convert.ToInt16(htPrcing[tmpCeil]) + 2;

                // Example: a price at ladder index 40 lands on grid row 42. With TopRow 10 and
                // BottomRow 29, 20 rows are visible and half is 10, so TopRow becomes 32 and row
                // 42 is the 11th row shown.
                row = tmpRow - half;

                // Near the top of the ladder the subtraction can go negative. The top row is then
                // clamped to 0.
                if (row < 0)
                {
                    row = 0;
                }

                _flex.TopRow = row;
            }
            catch (Exception ex)
            {
                // On any failure CenterSetTimer is switched off before logging, so the failure is
                // not followed by further ticks of that timer.
                CenterSetTimer.Enabled = false;
                EventLogs.WriteLine("[Flash5]CenterGrid() Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Does the same as CenterGrid, but the caller supplies the key format in zstr. For FITX it
        /// also runs the fitxToFimtxCenter callback before scrolling its own grid.
        /// </summary>
        private void GridCenter(string zstr)
        {
            double dbp = 0;
            try
            {
                if (_flex.Rows == null)
                {
                    return;
                }

                if (_flex.Rows.Count.ToString().IndexOf("例外") >= 0)
                {
                    return;
                }

                dbp = dealprice;
                if (dealprice == 0)
                {
                    dbp = refprice;
                }

                //7/11 for 成交價同步 
                if (fenrenoSwitch.getCommodityID(Board).Trim() == "FIMTX" && !sfrmSetup.checkBox24.Checked)
                {
                    if (FITXtoFIMTX_dealprice != 0)
                    {
                        dbp = FITXtoFIMTX_dealprice;
                    }
                }

                if (fenrenoSwitch.getCommodityID(Board).Trim() == "FITX")
                {
                    if (fitxToFimtxCenter != null)
                    {
                        // The callback runs only when one has been assigned. It runs before this
                        // grid scrolls, so an exception in it skips this grid's recentering and
                        // switches CenterSetTimer off.
                        fitxToFimtxCenter.Invoke();
                    }
                }
                
                // zstr must be a composite format with a {0} placeholder that yields htPrcing's
                // key text, for example "{0:0.00}" for two decimals.
                string tmpCeil = string.Format(zstr, Convert.ToDouble(dbp));
                int top = _flex.TopRow;
                int bot = _flex.BottomRow;
                int vis = bot - top + 1; //目前該區塊看到的資料數量 
                int half = vis / 2;

                int row = 0;
                int tmpRow = Convert.ToInt16(htPrcing[tmpCeil]) + 2;

                row = tmpRow - half;

                if (row < 0)
                {
                    row = 0;
                }

                _flex.TopRow = row;
            }
            catch (Exception ex)
            {
                CenterSetTimer.Enabled = false;
                EventLogs.WriteLine("[Flash5]GridCenter(zstr) Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the bid and ask quantity columns from the latest best-five snapshot and writes
        /// their totals into row 1. It returns early with a log line when the grid, snapshot or
        /// quote object is missing, or when the grid has no current row or column.
        /// </summary>
        private void SetFivePRice()
        {

            //Row and col is negative, quote data is NA
            if (_flex == null)
            {
                EventLogs.WriteLine("[Flash5]SetFivePRice :return _flex = null");
                return;

            }

            if (Best5nowdata == null)
            {
                EventLogs.WriteLine("[Flash5]SetFivePRice :return Best5nowdata = null");
                return;
            }

            if (QuoteObject == null)
            {
                EventLogs.WriteLine("[Flash5]SetFivePRice :return QuoteObject = null");
                return;
            }

            if (_flex.Row < 0)
            {
                EventLogs.WriteLine("[Flash5]SetFivePRice :return _flex.Row < 0");
                return;
            }

            if (_flex.Col < 0)
            {
                EventLogs.WriteLine("[Flash5]SetFivePRice :return _flex.Col < 0");
                return;
            }

            try
            {
                int srow = 0;
                // The totals start at zero and count only the quantities actually placed in this
                // pass.
                selltot = 0;
                buytot = 0;

                int iTopRow = 0;
                int iBottomRow = 0;
                // The old quantities are cleared only when PriceTable has rows. Otherwise the
                // method logs and carries on writing the new quantities over the old ones.
                if (PriceTable.Rows.Count > 0)
                {
                    bool bChk = false;

                    //刪除重複顯示5檔掛單數量的欄位
                    iTopRow = _flex.Rows.Fixed;
                    // Every scrollable row is covered, not only the visible ones. A quantity from
                    // the last snapshot would otherwise linger at a price that has left the best
                    // five.
                    iBottomRow = _flex.Rows.Count - 1;
                    if (iTopRow >= 0 && iBottomRow >= 0 && iBottomRow < _flex.Rows.Count)
                    {
                        bChk = true;
                        for (int i = iTopRow; i <= iBottomRow; i++)
                        {
                            if (_flex[i, 8] != null)
                            {
                                _flex[i, 8] = "";
                            }
                            else
                            { 
                                EventLogs.WriteLine("[Flash5]SetFivePRice :_flex[i, 8] = null ===> i=" + i.ToString() + " ; Col=8 ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                            }

                            if (_flex[i, 12] != null)
                            {
                                _flex[i, 12] = "";
                            }
                            else
                            {
                                EventLogs.WriteLine("[Flash5]SetFivePRice :_flex[i, 12] = null ===> i=" + i.ToString() + " ; Col=12 ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                            }
                        }
                    }
                    if (!bChk)
                    {
                        EventLogs.WriteLine("[Flash5]SetFivePRice :bChk = false ===> iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                    }
                }
                else
                {
                    EventLogs.WriteLine("[Flash5]SetFivePRice :return PrcDT.Rows.Count > 0 not ===> _flex.Rows.Count=" + _flex.Rows.Count.ToString() + " _flex.Rows.Fixed=" + _flex.Rows.Fixed.ToString());
                }

                    // Each best price is formatted by displayValue into a htPrcing key, and its
                    // quantity goes into column 8 of grid row index + 2. The quantity is added to
                    // buytot only when it is actually written.
                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFivePrice1).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 8] != null)
                        {
                            _flex[srow + 2, 8] = Best5nowdata.BestBuyQuantity1.ToString();
                            // Example: bid quantities 5, 3, 8, 2 and 1 whose cells all exist give
                            // buytot = 19. That total is shown in row 1 of column 8.
                            buytot += Convert.ToDouble(Best5nowdata.BestBuyQuantity1.ToString());
                        }
                        else
                        { 
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestBuyQuantity1 _flex[srow + 2, 8] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }

                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFivePrice2).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 8] != null)
                        {
                            _flex[srow + 2, 8] = Best5nowdata.BestBuyQuantity2.ToString();
                            buytot += Convert.ToDouble(Best5nowdata.BestBuyQuantity2.ToString());
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestBuyQuantity2 _flex[srow + 2, 8] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }

                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFivePrice3).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 8] != null)
                        {
                            _flex[srow + 2, 8] = Best5nowdata.BestBuyQuantity3.ToString();
                            buytot += Convert.ToDouble(Best5nowdata.BestBuyQuantity3.ToString());
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestBuyQuantity3 _flex[srow + 2, 8] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }

                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFivePrice4).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 8] != null)
                        {
                            _flex[srow + 2, 8] = Best5nowdata.BestBuyQuantity4.ToString();
                            buytot += Convert.ToDouble(Best5nowdata.BestBuyQuantity4.ToString());
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestBuyQuantity4 _flex[srow + 2, 8] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }

                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFivePrice5).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 8] != null)
                        {
                            _flex[srow + 2, 8] = Best5nowdata.BestBuyQuantity5.ToString();
                            buytot += Convert.ToDouble(Best5nowdata.BestBuyQuantity5.ToString());
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestBuyQuantity5 _flex[srow + 2, 8] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }

                    // The ask side follows the same pattern, but into column 12, summing into
                    // selltot.
                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFiveSellPrice1).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 12] !=null)
                        {
                            _flex[srow + 2, 12] = Best5nowdata.BestSellQuantity1.ToString();
                            selltot += Convert.ToDouble(Best5nowdata.BestSellQuantity1.ToString());
                        }
                        else
                        { 
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestSellQuantity1 _flex[srow + 2, 12] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }


                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFiveSellPrice2).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 12] != null)
                        {
                            _flex[srow + 2, 12] = Best5nowdata.BestSellQuantity2.ToString();
                            selltot += Convert.ToDouble(Best5nowdata.BestSellQuantity2.ToString());
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestSellQuantity2 _flex[srow + 2, 12] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }


                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFiveSellPrice3).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 12] != null)
                        {
                            _flex[srow + 2, 12] = Best5nowdata.BestSellQuantity3.ToString();
                            selltot += Convert.ToDouble(Best5nowdata.BestSellQuantity3.ToString());
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestSellQuantity3 _flex[srow + 2, 12] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }


                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFiveSellPrice4).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 12] != null)
                        {
                            _flex[srow + 2, 12] = Best5nowdata.BestSellQuantity4.ToString();
                            selltot += Convert.ToDouble(Best5nowdata.BestSellQuantity4.ToString());
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestSellQuantity4 _flex[srow + 2, 12] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }


                    srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.BestFiveSellPrice5).ToString()]);
                    if (srow >= 0)
                    {
                        if (_flex[srow + 2, 12] != null)
                        {
                            _flex[srow + 2, 12] = Best5nowdata.BestSellQuantity5.ToString();
                            selltot += Convert.ToDouble(Best5nowdata.BestSellQuantity5.ToString());
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]SetFivePRice : BestSellQuantity5 _flex[srow + 2, 12] = null ===> srow=" + srow.ToString()
                                + " ; iTopRow=" + iTopRow.ToString() + " ; iBottomRow=" + iBottomRow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
                        }
                    }

                    //新增的衍生價格顯示在最佳五檔 (掛單數量)
                    if (DiffPrive)
                    {
                        // A derived quote is merged only when DiffPrive is on and its price is
                        // positive. A zero price is skipped even if it maps to a row.
                        srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.DerivedBuyPrice).ToString()]);
                        if (srow >= 0 && Best5nowdata.DerivedBuyPrice > 0)
                        {
                            srow = srow + 2;
                            // An empty cell is first set to "0" so the sum below can parse it. No
                            // cell carries an earlier "*" prefix here, since every row was cleared
                            // above.
                            if (_flex[srow, 8].ToString().Trim() == "")
                            {
                                _flex[srow, 8] = "0";
                            }
                            // The cell becomes "*" followed by the derived quantity plus whatever
                            // best-five quantity is already there. Example: 7 already at that
                            // price and a derived quantity of 3 give "*10", and buytot grows by 3.
                            // Convert.ToInt16 throws above 32767, and the catch then skips the
                            // totals row.
                            _flex[srow, 8] = "*" + Convert.ToString(Convert.ToInt16(Best5nowdata.DerivedBuyQuantity.ToString().Trim()) + Convert.ToInt16(_flex[srow, 8]));
                            buytot += Convert.ToInt16(Best5nowdata.DerivedBuyQuantity.ToString().Trim());
                        }

                        srow = Convert.ToInt16(htPrcing[displayValue(Board, Best5nowdata.DerivedSellPrice).ToString()]);
                        if (srow >= 0 && Best5nowdata.DerivedSellPrice > 0)
                        {
                            srow = srow + 2;
                            if (_flex[srow, 12].ToString().Trim() == "")
                            {
                                _flex[srow, 12] = "0";
                            }
                            // The derived ask price is merged the same way into column 12 and
                            // added to selltot.
                            _flex[srow, 12] = "*" + Convert.ToString(Convert.ToInt16(Best5nowdata.DerivedSellQuantity.ToString().Trim()) + Convert.ToInt16(_flex[srow, 12]));
                            selltot += Convert.ToInt16(Best5nowdata.DerivedSellQuantity.ToString().Trim());
                        }
                    }

                    // Row 1 holds the bid and ask totals for columns 8 and 12.
                    _flex[1, 8] = buytot.ToString().Trim();
                    _flex[1, 12] = selltot.ToString().Trim();
                    // The totals just written are kept in the _bef fields.
                    selltot_bef = selltot;
                    buytot_bef = buytot;
                    _flex.Refresh();
                    // Set only after a pass reaches this point, so an early return or an exception
                    // leaves it unchanged.
                    bfFiveEnter = true;

            }
            catch (Exception e)
            {
                EventLogs.WriteLine("[Flash5]SetFivePRice " + e.ToString());
                // When the exception text contains the runtime's localized message that a value
                // cannot be null, the grid's size and visible range are logged as well.
                if (e.ToString().IndexOf("值不能為 null") >= 0)
                {
                    EventLogs.WriteLine("[Flash5]SetFivePRice 值不能為 null: ===> Rows.Count=" + _flex.Rows.Count.ToString()
                       + " ; Cols.Count=" + _flex.Cols.Count.ToString()
                       + " ; TopRow=" + _flex.TopRow.ToString()
                       + " ; BottomRow=" + _flex.BottomRow.ToString());
                }
            }

        }
        /// <summary>
        /// Puts a note with text nt on one grid cell by storing a new CellNote as that cell range's
        /// UserData. A cell that already has a note gets the new one in its place.
        /// </summary>
        private void CellNoteAdd(int srow, int scol, string nt)
        {
            CellNote cellnote = new CellNote(nt);     

            //如果現有就取代
            C1.Win.C1FlexGrid.CellRange cr = _flex.GetCellRange(srow, scol);
            cr.UserData = cellnote;            

            CellNoteManager mgr = new CellNoteManager(_flex);
        }
    }
}
