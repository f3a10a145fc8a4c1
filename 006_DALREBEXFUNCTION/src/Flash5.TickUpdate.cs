/*
 * Handles each arrived quote tick by turning its price into a deal price, showing the tick time
 * and price, and, when the price moves, scanning pending OCO and MIT trigger prices that the move
 * crossed. Each crossed trigger becomes a pipe-joined order string pushed under lock into
 * Smart_Order_Que. Its grid cell and dictionary entry are cleared, and a fired OCO leg also
 * cancels its paired leg. Smart_Order_flag marks a scan in progress, so an overlapping tick only
 * logs what it skipped. Afterwards the tick price becomes dealprice_pre, the grid row for the
 * price is looked up, and SetDealPrice recomputes the offset prices and may recenter the grid.
 */
namespace DALREBEX.FUNCTION
{
    using C1.Win.C1FlexGrid;
    using PacketFormat.Define.Response;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Jalnotec.Common;
    using Jalnotec.Messages;
    using Jalnotec.Stocks;

    public partial class Flash5 : UserControl
    {
        /// <summary>
        /// Handles one tick from the quotation board in a fixed order: label update,
        /// unchanged-price exit, trigger scan, then bookkeeping and SetDealPrice. Any exception is
        /// logged and clears Smart_Order_flag, so a failed tick does not leave later scans blocked.
        /// </summary>
        private void QuoteObject_DataAllArrivedEvent(QuotationBoard senderQB, User_K_Line nowdata)
        {
            try
            {
                // dealprice comes from the board's displayValue of the raw tick price. A value
                // that does not convert to double throws and lands in the catch, leaving
                // dealprice_pre as it was.
                this.dealprice = Convert.ToDouble(this.displayValue(this.Board, nowdata.Price));
                // The label is refreshed on every tick, before the unchanged-price check, so the
                // time advances even while the price stays flat.
                if (this.lab_TimePrice.Visible)
                {
                    string timeText = nowdata.Time.ToString();
                    // The time is read as HHmmssff digits. A value before 10:00 is padded with
                    // leading zeros to 8 digits; for example, 9053012 becomes "09053012" and shows
                    // as 09:05:30.12. A longer value misplaces the fields.
                    if (timeText.Length < 8)
                    {
                        timeText = timeText.PadLeft(8, '0');
                    }
                    // For example, "09053012" with a deal price of 101.5 shows 09:05:30.12, then a
                    // line break, then 101.5.
                    this.lab_TimePrice.Text = timeText.Substring(0, 2) + ":" + timeText.Substring(2, 2) + ":" + timeText.Substring(4, 2) + "." + timeText.Substring(6, 2) + "\n\r" + this.dealprice;
                    // Refresh repaints the label at once rather than waiting for the next paint
                    // cycle.
                    this.lab_TimePrice.Refresh();
                }
                // priceUp is only read after the equality test below, so a false value there means
                // a down move.
                bool priceUp = false;
                // An unchanged price ends the tick here, so dealprice_pre, i_Grid_dealprice and
                // SetDealPrice are left untouched and no trigger can be crossed.
                if (this.dealprice_pre == this.dealprice)
                {
                    return;
                }
                if (this.dealprice > this.dealprice_pre)
                {
                    priceUp = true;
                }
                // Trigger scanning runs only while panel_Smart is visible. The price still becomes
                // dealprice_pre when the panel is hidden, so triggers passed during that time are
                // not caught later.
                if (this.panel_Smart.Visible)
                {
                    // These texts serve only the log lines and the " --> " suffix on queued
                    // orders; no comparison uses them.
                    string prevPriceText = "";
                    string priceText = "";
                    // With bGetBaseDenominator, prices are rendered through FixPointToString with
                    // the board's FixPoint and Denominator; otherwise the plain double text is
                    // used.
                    if (this.bGetBaseDenominator)
                    {
                        prevPriceText = Display.FixPointToString((float) this.dealprice_pre, (int) this.Board.FixPoint, (int) this.Board.Denominator);
                        priceText = Display.FixPointToString((float) this.dealprice, (int) this.Board.FixPoint, (int) this.Board.Denominator);
                    }
                    else
                    {
                        prevPriceText = this.dealprice_pre.ToString();
                        priceText = this.dealprice.ToString();
                    }
                    // Smart_Order_flag guards against overlapping scans. It is raised below when
                    // there is work and lowered once both directions finish, and a tick arriving
                    // while it is raised only logs the skipped move.
                    if (!this.Smart_Order_flag)
                    {
                        if (priceUp)
                        {
                            // The flag is raised only if some OCO entry exists. OCO_Up_SortDic is
                            // emptied here so it collects only the legs crossed by this move.
                            if ((this.OCO_B_SortDic.Count > 0) || (this.OCO_S_SortDic.Count > 0))
                            {
                                this.Smart_Order_flag = true;
                                EventLogs.WriteLine("[Flash5] QuoteObject_DataAllArrivedEvent: ＯＣＯ 洗價 Smart_Order_flag = true;");
                                EventLogs.WriteLine("[Flash5] ＯＣＯ 洗價(價位往上跳): " + prevPriceText + " --> " + priceText + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                                this.OCO_Up_SortDic.Clear();
                            }
                            // Sell-side OCO legs fire on an up move when their key lies in
                            // (dealprice_pre, dealprice]. For example, from 100 to 102, keys 101
                            // and 102 fire, while 100 and 103 do not. This loop has no early
                            // break, so every sell entry is checked.
                            if (this.OCO_S_SortDic.Count > 0)
                            {
                                // OCO_No_SortDic records which pair numbers already have a leg
                                // collected in this loop. It is cleared so pairs seen in another
                                // loop do not interfere.
                                this.OCO_No_SortDic.Clear();
                                foreach (KeyValuePair<double, string> ocoPair in this.OCO_S_SortDic)
                                {
                                    if ((ocoPair.Key > this.dealprice_pre) && (ocoPair.Key <= this.dealprice))
                                    {
                                        // The value is a pipe-joined record: field 0 is the leg's
                                        // side, field 1 its grid row, field 6 the pair number,
                                        // field 8 the paired leg's side, field 9 the paired leg's
                                        // row and field 10 a price text used to find the paired
                                        // leg's key.
                                        string[] parts = ocoPair.Value.Split(new char[] { '|' });
                                        bool isPaired = true;
                                        int pairNo = Convert.ToInt32(parts[6]);
                                        // In this loop a leg is collected only when both legs of
                                        // its pair share a side; a leg whose pair is on the other
                                        // side is not added here.
                                        if (parts[0] == parts[8])
                                        {
                                            // The first crossed leg of a pair is collected. When a
                                            // second leg of the same pair is also crossed, the
                                            // branch below swaps it in for the earlier one.
                                            isPaired = this.OCO_No_SortDic.ContainsKey(pairNo);
                                            if (!isPaired)
                                            {
                                                this.OCO_No_SortDic.Add(pairNo, pairNo);
                                                this.OCO_Up_SortDic.Add(ocoPair.Key, ocoPair.Value);
                                            }
                                            else
                                            {
                                                // Field 10 is converted the same way grid prices
                                                // are, so it matches the key the earlier leg was
                                                // stored under.
                                                string replacedPrice = parts[10];
                                                double replacedKey = 0.0;
                                                if (this.bGetBaseDenominator)
                                                {
                                                    replacedKey = Display.FixStringToFloat_Flash10(replacedPrice, (int) this.Board.Denominator);
                                                }
                                                else
                                                {
                                                    replacedKey = Convert.ToDouble(replacedPrice);
                                                }
                                                // The swap happens only if that key is present in
                                                // OCO_Up_SortDic; otherwise the second leg is
                                                // dropped without a log line.
                                                if (this.OCO_Up_SortDic.Remove(replacedKey))
                                                {
                                                    this.OCO_Up_SortDic.Add(ocoPair.Key, ocoPair.Value);
                                                    EventLogs.WriteLine("[Flash5] ＯＣＯ 洗價(價位往上跳): 已入 OCO_Up_SortDic => Add Key=" + ocoPair.Key + ", Value=" + ocoPair.Value + " ; Remove=" + replacedPrice + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Buy-side OCO legs use the same (dealprice_pre, dealprice] window.
                            // The break relies on keys arriving in ascending order, so once a key
                            // exceeds the new price no later key can be in range.
                            if (this.OCO_B_SortDic.Count > 0)
                            {
                                this.OCO_No_SortDic.Clear();
                                foreach (KeyValuePair<double, string> ocoPair in this.OCO_B_SortDic)
                                {
                                    if (ocoPair.Key > this.dealprice)
                                    {
                                        break;
                                    }
                                    if ((ocoPair.Key > this.dealprice_pre) && (ocoPair.Key <= this.dealprice))
                                    {
                                        string[] parts = ocoPair.Value.Split(new char[] { '|' });
                                        bool accept = true;
                                        int pairNo = Convert.ToInt32(parts[6]);
                                        // For same-side pairs only the first crossed leg is
                                        // accepted, and a later leg of the same pair is rejected.
                                        // Legs of opposite-side pairs are always accepted here.
                                        if (parts[0] == parts[8])
                                        {
                                            accept = this.OCO_No_SortDic.ContainsKey(pairNo);
                                            if (!accept)
                                            {
                                                this.OCO_No_SortDic.Add(pairNo, pairNo);
                                                accept = true;
                                            }
                                            else
                                            {
                                                accept = false;
                                            }
                                        }
                                        if (accept)
                                        {
                                            // A key already collected from the sell loop is not
                                            // added twice; the buy leg is logged as a duplicate
                                            // and skipped.
                                            if (!this.OCO_Up_SortDic.ContainsKey(ocoPair.Key))
                                            {
                                                this.OCO_Up_SortDic.Add(ocoPair.Key, ocoPair.Value);
                                            }
                                            else
                                            {
                                                EventLogs.WriteLine("[Flash5] ＯＣＯ 洗價(價位往上跳): OCO_Up_SortDic 出現例外 重複資料 => Key=" + ocoPair.Key + ", Value=" + ocoPair.Value + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                                            }
                                        }
                                    }
                                }
                            }
                            // Each collected leg is queued, then its cell is cleared and its entry
                            // removed; if that removal succeeded, the paired leg is cancelled the
                            // same way. OCO_B_SortDic and OCO_S_SortDic can be changed here
                            // because the loop enumerates OCO_Up_SortDic, not those dictionaries.
                            if (this.OCO_Up_SortDic.Count > 0)
                            {
                                foreach (KeyValuePair<double, string> ocoPair in this.OCO_Up_SortDic)
                                {
                                    // Prefixing "OCO|" shifts the value fields by one, so in parts
                                    // index 1 is the side, 2 the grid row, 9 the paired side and
                                    // 10 the paired row.
                                    string order = "OCO|" + ocoPair.Value + "|" + prevPriceText + " --> " + priceText;
                                    // Smart_Order_Que is shared state, so each enqueue is done
                                    // while holding its SyncRoot lock.
                                    lock (this.Smart_Order_Que.SyncRoot)
                                    {
                                        this.Smart_Order_Que.Enqueue(order);
                                    }
                                    string[] parts = order.Split(new char[] { '|' });
                                    // A side other than B or S leaves col at -1. The order is
                                    // still queued, but no cell or entry is cleared.
                                    int col = -1;
                                    if (parts[1] == "B")
                                    {
                                        col = 4;
                                    }
                                    else if (parts[1] == "S")
                                    {
                                        col = 0x10;
                                    }
                                    if (col != -1)
                                    {
                                        bool removed = false;
                                        // Convert.ToInt16 throws on text that is not a valid
                                        // Int16, which ends the whole tick in the catch with the
                                        // flag cleared.
                                        int row = Convert.ToInt16(parts[2]);
                                        // The removal key is read from the price text in column 10
                                        // of that row, not from the dictionary key, so grid and
                                        // dictionary must agree for the entry to be found. An
                                        // empty or null cell skips removal and leaves removed
                                        // false, which also keeps the paired leg in place.
                                        if ((this._flex[row, col] != null) && (this._flex[row, col].ToString() != ""))
                                        {
                                            string rowPrice = this._flex[row, 10].ToString();
                                            double rowKey = 0.0;
                                            if (this.bGetBaseDenominator)
                                            {
                                                rowKey = Display.FixStringToFloat_Flash10(rowPrice, (int) this.Board.Denominator);
                                            }
                                            else
                                            {
                                                rowKey = Convert.ToDouble(rowPrice);
                                            }
                                            switch (col)
                                            {
                                                case 4:
                                                    removed = this.OCO_B_SortDic.Remove(rowKey);
                                                    break;

                                                case 0x10:
                                                    removed = this.OCO_S_SortDic.Remove(rowKey);
                                                    break;
                                            }
                                            if (removed)
                                            {
                                                this._flex[row, col] = "";
                                            }
                                        }
                                        // The paired leg is cancelled only when the fired leg was
                                        // actually removed.
                                        if (removed)
                                        {
                                            // If the paired side is neither B nor S, col keeps the
                                            // fired leg's column.
                                            if (parts[9] == "B")
                                            {
                                                col = 4;
                                            }
                                            else if (parts[9] == "S")
                                            {
                                                col = 0x10;
                                            }
                                            row = Convert.ToInt16(parts[10]);
                                            if ((this._flex[row, col] != null) && (this._flex[row, col].ToString() != ""))
                                            {
                                                string rowPrice = this._flex[row, 10].ToString();
                                                double rowKey = 0.0;
                                                if (this.bGetBaseDenominator)
                                                {
                                                    rowKey = Display.FixStringToFloat_Flash10(rowPrice, (int) this.Board.Denominator);
                                                }
                                                else
                                                {
                                                    rowKey = Convert.ToDouble(rowPrice);
                                                }
                                                switch (col)
                                                {
                                                    case 4:
                                                        removed = this.OCO_B_SortDic.Remove(rowKey);
                                                        break;

                                                    case 0x10:
                                                        removed = this.OCO_S_SortDic.Remove(rowKey);
                                                        break;
                                                }
                                                if (removed)
                                                {
                                                    this._flex[row, col] = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                // Emptying the collection after processing stops these legs from
                                // being queued again on the next move.
                                this.OCO_Up_SortDic.Clear();
                            }
                            // Buy MIT entries fire only on up moves, in the same (dealprice_pre,
                            // dealprice] window; sell MIT entries are checked only on down moves.
                            if (this.MIT_B_SortDic.Count > 0)
                            {
                                this.Smart_Order_flag = true;
                                EventLogs.WriteLine("[Flash5] QuoteObject_DataAllArrivedEvent: 觸價單 洗價 Smart_Order_flag = true;");
                                EventLogs.WriteLine("[Flash5] 觸價單 洗價(價位往上跳): " + prevPriceText + " --> " + priceText + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                                // Fired orders are gathered in MIT_temp_List and removed only
                                // after the loop, so MIT_B_SortDic is not changed while it is
                                // being enumerated.
                                this.MIT_temp_List.Clear();
                                string order = "";
                                foreach (KeyValuePair<double, string> mitPair in this.MIT_B_SortDic)
                                {
                                    // The break relies on ascending key order, as in the buy OCO
                                    // loop.
                                    if (mitPair.Key > this.dealprice)
                                    {
                                        break;
                                    }
                                    if ((mitPair.Key > this.dealprice_pre) && (mitPair.Key <= this.dealprice))
                                    {
                                        // The value's first field becomes parts[2] of the order,
                                        // which is the grid row used for clearing below.
                                        order = "MIT|B|" + mitPair.Value + "|" + prevPriceText + " --> " + priceText;
                                        lock (this.Smart_Order_Que.SyncRoot)
                                        {
                                            this.Smart_Order_Que.Enqueue(order);
                                        }
                                        this.MIT_temp_List.Add(order);
                                    }
                                }
                                for (int i = 0; i < this.MIT_temp_List.Count; i++)
                                {
                                    order = this.MIT_temp_List[i];
                                    string[] parts = order.Split(new char[] { '|' });
                                    // Buy MIT marks sit in column 5. The entry is removed by the
                                    // price text in column 10 of that row, and the cell is cleared
                                    // only if the removal succeeded.
                                    int col = 5;
                                    int row = Convert.ToInt16(parts[2]);
                                    if ((this._flex[row, col] != null) && (this._flex[row, col].ToString() != ""))
                                    {
                                        string rowPrice = this._flex[row, 10].ToString();
                                        double rowKey = 0.0;
                                        if (this.bGetBaseDenominator)
                                        {
                                            rowKey = Display.FixStringToFloat_Flash10(rowPrice, (int) this.Board.Denominator);
                                        }
                                        else
                                        {
                                            rowKey = Convert.ToDouble(rowPrice);
                                        }
                                        bool removed = this.MIT_B_SortDic.Remove(rowKey);
                                        if (removed)
                                        {
                                            this._flex[row, col] = "";
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The down move mirrors the up move with the window reversed: a
                            // trigger fires when its key lies in [dealprice, dealprice_pre). For
                            // example, from 102 to 100, keys 101 and 100 fire, while 102 does not.
                            if ((this.OCO_S_SortDic.Count > 0) || (this.OCO_B_SortDic.Count > 0))
                            {
                                this.Smart_Order_flag = true;
                                EventLogs.WriteLine("[Flash5] QuoteObject_DataAllArrivedEvent: ＯＣＯ 洗價 Smart_Order_flag = true;");
                                EventLogs.WriteLine("[Flash5] ＯＣＯ 洗價(價位往下跳): " + prevPriceText + " --> " + priceText + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                                this.OCO_Dn_SortDic.Clear();
                            }
                            // Buy-side OCO legs are scanned fully here with no early break, using
                            // the same same-side pair swap as the sell loop on up moves. Legs
                            // whose pair is on the other side are not collected in this loop.
                            if (this.OCO_B_SortDic.Count > 0)
                            {
                                this.OCO_No_SortDic.Clear();
                                foreach (KeyValuePair<double, string> ocoPair in this.OCO_B_SortDic)
                                {
                                    if ((ocoPair.Key < this.dealprice_pre) && (ocoPair.Key >= this.dealprice))
                                    {
                                        string[] parts = ocoPair.Value.Split(new char[] { '|' });
                                        bool isPaired = true;
                                        int pairNo = Convert.ToInt32(parts[6]);
                                        if (parts[0] == parts[8])
                                        {
                                            isPaired = this.OCO_No_SortDic.ContainsKey(pairNo);
                                            if (!isPaired)
                                            {
                                                this.OCO_No_SortDic.Add(pairNo, pairNo);
                                                this.OCO_Dn_SortDic.Add(ocoPair.Key, ocoPair.Value);
                                            }
                                            else
                                            {
                                                string replacedPrice = parts[10];
                                                double replacedKey = 0.0;
                                                if (this.bGetBaseDenominator)
                                                {
                                                    replacedKey = Display.FixStringToFloat_Flash10(replacedPrice, (int) this.Board.Denominator);
                                                }
                                                else
                                                {
                                                    replacedKey = Convert.ToDouble(replacedPrice);
                                                }
                                                // As on up moves, the second leg replaces the first
                                                // only if the first is stored under the price key
                                                // from field 10.
                                                if (this.OCO_Dn_SortDic.Remove(replacedKey))
                                                {
                                                    this.OCO_Dn_SortDic.Add(ocoPair.Key, ocoPair.Value);
                                                    EventLogs.WriteLine("[Flash5] ＯＣＯ 洗價(價位往下跳): 已入 OCO_Dn_SortDic => Add Key=" + ocoPair.Key + ", Value=" + ocoPair.Value + " ; Remove=" + replacedPrice + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The break relies on sell keys arriving in descending order, so a key
                            // below the new price ends the scan.
                            if (this.OCO_S_SortDic.Count > 0)
                            {
                                this.OCO_No_SortDic.Clear();
                                foreach (KeyValuePair<double, string> ocoPair in this.OCO_S_SortDic)
                                {
                                    if (ocoPair.Key < this.dealprice)
                                    {
                                        break;
                                    }
                                    if ((ocoPair.Key < this.dealprice_pre) && (ocoPair.Key >= this.dealprice))
                                    {
                                        string[] parts = ocoPair.Value.Split(new char[] { '|' });
                                        bool accept = true;
                                        int pairNo = Convert.ToInt32(parts[6]);
                                        if (parts[0] == parts[8])
                                        {
                                            accept = this.OCO_No_SortDic.ContainsKey(pairNo);
                                            if (!accept)
                                            {
                                                this.OCO_No_SortDic.Add(pairNo, pairNo);
                                                accept = true;
                                            }
                                            else
                                            {
                                                accept = false;
                                            }
                                        }
                                        if (accept)
                                        {
                                            // A key already collected from the buy loop is logged
                                            // as a duplicate and skipped.
                                            if (!this.OCO_Dn_SortDic.ContainsKey(ocoPair.Key))
                                            {
                                                this.OCO_Dn_SortDic.Add(ocoPair.Key, ocoPair.Value);
                                            }
                                            else
                                            {
                                                EventLogs.WriteLine("[Flash5] ＯＣＯ 洗價(價位往下跳): OCO_Dn_SortDic 出現例外 重複資料 => Key=" + ocoPair.Key + ", Value=" + ocoPair.Value + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                                            }
                                        }
                                    }
                                }
                            }
                            // Processing matches the up move: queue the order, clear the cell,
                            // remove the entry, then cancel the paired leg. OCO_Dn_SortDic is
                            // emptied afterwards.
                            if (this.OCO_Dn_SortDic.Count > 0)
                            {
                                foreach (KeyValuePair<double, string> ocoPair in this.OCO_Dn_SortDic)
                                {
                                    string order = "OCO|" + ocoPair.Value + "|" + prevPriceText + " --> " + priceText;
                                    lock (this.Smart_Order_Que.SyncRoot)
                                    {
                                        this.Smart_Order_Que.Enqueue(order);
                                    }
                                    string[] parts = order.Split(new char[] { '|' });
                                    int col = -1;
                                    if (parts[1] == "B")
                                    {
                                        col = 4;
                                    }
                                    else if (parts[1] == "S")
                                    {
                                        col = 0x10;
                                    }
                                    if (col != -1)
                                    {
                                        bool removed = false;
                                        int row = Convert.ToInt16(parts[2]);
                                        if ((this._flex[row, col] != null) && (this._flex[row, col].ToString() != ""))
                                        {
                                            string rowPrice = this._flex[row, 10].ToString();
                                            double rowKey = 0.0;
                                            if (this.bGetBaseDenominator)
                                            {
                                                rowKey = Display.FixStringToFloat_Flash10(rowPrice, (int) this.Board.Denominator);
                                            }
                                            else
                                            {
                                                rowKey = Convert.ToDouble(rowPrice);
                                            }
                                            switch (col)
                                            {
                                                case 4:
                                                    removed = this.OCO_B_SortDic.Remove(rowKey);
                                                    break;

                                                case 0x10:
                                                    removed = this.OCO_S_SortDic.Remove(rowKey);
                                                    break;
                                            }
                                            if (removed)
                                            {
                                                this._flex[row, col] = "";
                                            }
                                        }
                                        if (removed)
                                        {
                                            if (parts[9] == "B")
                                            {
                                                col = 4;
                                            }
                                            else if (parts[9] == "S")
                                            {
                                                col = 0x10;
                                            }
                                            row = Convert.ToInt16(parts[10]);
                                            if ((this._flex[row, col] != null) && (this._flex[row, col].ToString() != ""))
                                            {
                                                string rowPrice = this._flex[row, 10].ToString();
                                                double rowKey = 0.0;
                                                if (this.bGetBaseDenominator)
                                                {
                                                    rowKey = Display.FixStringToFloat_Flash10(rowPrice, (int) this.Board.Denominator);
                                                }
                                                else
                                                {
                                                    rowKey = Convert.ToDouble(rowPrice);
                                                }
                                                switch (col)
                                                {
                                                    case 4:
                                                        removed = this.OCO_B_SortDic.Remove(rowKey);
                                                        break;

                                                    case 0x10:
                                                        removed = this.OCO_S_SortDic.Remove(rowKey);
                                                        break;
                                                }
                                                if (removed)
                                                {
                                                    this._flex[row, col] = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                this.OCO_Dn_SortDic.Clear();
                            }
                            // Sell MIT entries fire in [dealprice, dealprice_pre). The break
                            // relies on descending key order.
                            if (this.MIT_S_SortDic.Count > 0)
                            {
                                this.Smart_Order_flag = true;
                                EventLogs.WriteLine("[Flash5] QuoteObject_DataAllArrivedEvent: 觸價單 洗價 Smart_Order_flag = true;");
                                EventLogs.WriteLine("[Flash5] 觸價單 洗價(價位往下跳): " + prevPriceText + " --> " + priceText + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                                // As with buy MIT entries, removals wait until enumeration of
                                // MIT_S_SortDic has ended.
                                this.MIT_temp_List.Clear();
                                string order = "";
                                foreach (KeyValuePair<double, string> mitPair in this.MIT_S_SortDic)
                                {
                                    if (mitPair.Key < this.dealprice)
                                    {
                                        break;
                                    }
                                    if ((mitPair.Key < this.dealprice_pre) && (mitPair.Key >= this.dealprice))
                                    {
                                        order = "MIT|S|" + mitPair.Value + "|" + prevPriceText + " --> " + priceText;
                                        lock (this.Smart_Order_Que.SyncRoot)
                                        {
                                            this.Smart_Order_Que.Enqueue(order);
                                        }
                                        this.MIT_temp_List.Add(order);
                                    }
                                }
                                for (int j = 0; j < this.MIT_temp_List.Count; j++)
                                {
                                    order = this.MIT_temp_List[j];
                                    string[] parts = order.Split(new char[] { '|' });
                                    // Sell MIT marks are in column 15; matching again uses the
                                    // column 10 price text of the row.
                                    int col = 15;
                                    int row = Convert.ToInt16(parts[2]);
                                    if ((this._flex[row, col] != null) && (this._flex[row, col].ToString() != ""))
                                    {
                                        string rowPrice = this._flex[row, 10].ToString();
                                        double rowKey = 0.0;
                                        if (this.bGetBaseDenominator)
                                        {
                                            rowKey = Display.FixStringToFloat_Flash10(rowPrice, (int) this.Board.Denominator);
                                        }
                                        else
                                        {
                                            rowKey = Convert.ToDouble(rowPrice);
                                        }
                                        if (this.MIT_S_SortDic.Remove(rowKey))
                                        {
                                            this._flex[row, col] = "";
                                        }
                                    }
                                }
                            }
                        }
                        // This is reached after either direction, so the flag drops even if
                        // nothing fired; it is raised only inside those branches when a dictionary
                        // had entries.
                        this.Smart_Order_flag = false;
                        EventLogs.WriteLine("[Flash5] QuoteObject_DataAllArrivedEvent: 所有洗價完畢 Smart_Order_flag = false;");
                    }
                    else
                    {
                        // While another scan holds the flag, this tick's crossings are only
                        // logged. dealprice_pre is still updated below, so the skipped range is
                        // not rescanned on a later tick.
                        if ((this.OCO_B_SortDic.Count > 0) || (this.OCO_S_SortDic.Count > 0))
                        {
                            if (priceUp)
                            {
                                EventLogs.WriteLine("[Flash5] ＯＣＯ [忽略]洗價(價位往上跳),處理智慧單中... : " + prevPriceText + " --> " + priceText + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                            }
                            else
                            {
                                EventLogs.WriteLine("[Flash5] ＯＣＯ [忽略]洗價(價位往下跳),處理智慧單中... : " + prevPriceText + " --> " + priceText + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                            }
                        }
                        if ((this.MIT_B_SortDic.Count > 0) || (this.MIT_S_SortDic.Count > 0))
                        {
                            if (priceUp)
                            {
                                EventLogs.WriteLine("[Flash5] 觸價單 [忽略]洗價(價位往上跳),處理智慧單中... : " + prevPriceText + " --> " + priceText + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                            }
                            else
                            {
                                EventLogs.WriteLine("[Flash5] 觸價單 [忽略]洗價(價位往下跳),處理智慧單中... : " + prevPriceText + " --> " + priceText + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                            }
                        }
                    }
                }
                // The new price becomes the starting edge of the next tick's trigger window.
                this.dealprice_pre = this.dealprice;
                if (this.htPrcing.Count != 0)
                {
                    // htPrcing maps formatted price text to a grid index. With sDeator 2 the
                    // format is "0.00", so 101.5 looks up "101.50", and the index plus 2 gives
                    // i_Grid_dealprice. A null lookup converts to 0, giving 2.
                    this.i_Grid_dealprice = Convert.ToInt16(this.htPrcing[this.dealprice.ToString("0.".PadRight((int) this.sDeator + 2, '0'))]) + 2;
                }
                this.SetDealPrice();
            }
            catch (Exception exception)
            {
                EventLogs.WriteLine("[Flash5]QuoteObject_DataAllArrivedEvent Exception : " + exception.Message + " [" + this.fenrenoSwitch.getCommodityID(senderQB).Trim() + ":" + this.ParentForm.Handle + "]");
                this.Smart_Order_flag = false;
                EventLogs.WriteLine("[Flash5] QuoteObject_DataAllArrivedEvent Exception: Smart_Order_flag = false;");
            }
        }

        /// <summary>
        /// Derives the offset price strings BBeter and SBeter from the current deal price, may
        /// recenter the grid, and stamps the time of the last update. It runs at the end of each
        /// tick whose price changed; errors are only logged.
        /// </summary>
        private void SetDealPrice()
        {
            try
            {
                // Only the FITX board copies its deal price into FITXtoFIMTX_dealprice.
                if (this.fenrenoSwitch.getCommodityID(this.Board).Trim() == "FITX")
                {
                    FITXtoFIMTX_dealprice = this.dealprice;
                }
                // BeterTick is taken from textBox10 of the setup form when that holds numeric
                // text; otherwise the earlier value stays.
                if ((this.sfrmSetup.textBox10.Text.ToString().Trim() != "") && this.isNumeric(this.sfrmSetup.textBox10.Text.ToString()))
                {
                    // If the text is not a valid Int16, Convert.ToInt16 throws and the rest of
                    // SetDealPrice is skipped.
                    this.BeterTick = Convert.ToInt16(this.sfrmSetup.textBox10.Text.ToString().Trim());
                }
                else
                {
                    this.BeterTick = this.BeterTick;
                }
                // "{0:0." is padded with sDeator zeros, so sDeator 2 gives "{0:0.00}". This is the
                // same key shape the tick handler uses for htPrcing.
                string format = "{0:0.".PadRight((int) this.sDeator + 5, '0') + "}";
                string priceKey = string.Format(format, Convert.ToDouble(this.dealprice));
                int priceIndex = Convert.ToInt16(this.htPrcing[priceKey.ToString()]);
                // The keys lie BeterTick steps either side of the price index; with index 120 and
                // BeterTick 3 they are "117" and "123".
                string buyKey = Convert.ToString((int) (priceIndex - this.BeterTick));
                string sellKey = Convert.ToString((int) (priceIndex + this.BeterTick));
                // A key outside htPrcing_better falls back to the price index itself, so BBeter or
                // SBeter then take the entry for the deal price's own index. If even that is
                // absent, the previous value is kept.
                if (this.htPrcing_better[buyKey] == null)
                {
                    buyKey = priceIndex.ToString();
                }
                if (this.htPrcing_better[sellKey] == null)
                {
                    sellKey = priceIndex.ToString();
                }
                if (this.htPrcing_better[buyKey] != null)
                {
                    this.BBeter = this.htPrcing_better[buyKey].ToString();
                }
                if (this.htPrcing_better[sellKey] != null)
                {
                    this.SBeter = this.htPrcing_better[sellKey].ToString();
                }
                // The grid is recentered on the price only when setup checkBox10 is on and this
                // control's checkBox4 is off.
                if (this.sfrmSetup.checkBox10.Checked && !this.checkBox4.Checked)
                {
                    format = "{0:0.".PadRight((int) this.sDeator + 5, '0') + "}";
                    this.GridCenter(format);
                }
                this._flex.Refresh();
                // dpGet is set once a positive deal price arrives while the grid is not locked;
                // otherwise it is left as it was.
                if ((this.dealprice > 0.0) && !this.GridLock)
                {
                    this.dpGet = true;
                }
                // Both timestamps record when a deal price was last applied.
                this.DealBoTime1 = DateTime.Now;
                this.dataTime = DateTime.Now;
            }
            catch (Exception exception)
            {
                EventLogs.WriteLine("[Flash5]SetDealPrice Exception : " + exception.Message);
            }
        }
    }
}
