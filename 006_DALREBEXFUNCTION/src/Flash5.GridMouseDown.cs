/*
 * Handles mouse presses on the _flex C1FlexGrid of the Flash5 control. Column 10 holds each row's
 * tick text, and the columns around it carry order markers. A press passes the lock check and
 * GridMouseDown first. A left press can then delete OCO markers (columns 4 and 16) or MIT markers
 * (columns 5 and 15), one at a time or through the row 1 "全刪" cell, and can add new markers from
 * columns 8 and 12 while panel_Smart is shown. The markers are kept in step with four tick-keyed
 * dictionaries, the pending OCO leg in sOCO_clickData, and the counters iOCO_count and OcoNumber.
 * Presses that take no smart-order path are queued in ClickQue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Stocks;
using Jalnotec.Common;
using Jalnotec.Order;
using PacketFormat;
using Jalnotec.Client;
using TPriceReport;
using C1.Win.C1FlexGrid;

namespace DALREBEX.FUNCTION
{
    public partial class Flash5 : UserControl
    {
        /// <summary>
        /// The blocks run in a fixed order: lock check, hit test, GridMouseDown, then, for left
        /// presses only, OCO delete, MIT delete, OCO and MIT add, and finally the ClickQue step.
        /// Several branches show a MessageBox and return. That skips every later block, including
        /// the queueing at the end, so a refused click is never queued.
        /// </summary>
        private void _flex_MouseDown(object sender, MouseEventArgs e)
        {
            // While StopAllInput_flag is set, the press is refused before the hit test, so
            // GridMouseDown and all marker handling are skipped for every button.
            if (StopAllInput_flag)
            {
                MessageBox.Show(this, "鍵盤及滑鼠已鎖定", "警告");
                return;
            }

            C1FlexGrid grid = (C1FlexGrid)sender;
            Point tp = (new Point(e.X, e.Y));   //Mouse事件座標方式
            // The hit test runs on _flex rather than on the sender cast above. hti.Row and
            // hti.Column then decide every branch that follows.
            HitTestInfo hti = _flex.HitTest(tp);
            // GridMouseDown is called for any button and before the left-button blocks, so its
            // work always happens ahead of the marker edits below.
            GridMouseDown(sender, e);
            if (e.Button == MouseButtons.Left)
            {
                #region -- ＯＣＯ(刪除) --
                // OCO deletion. Column 4 holds buy legs and column 16 holds sell legs. A click on
                // a data row removes one leg together with its linked partner. A click on the row
                // 1 header cell removes a whole side.
                if ((hti.Column == 4) || (hti.Column == 16))
                {
                    if (hti.Row >= _flex.Rows.Fixed)
                    {
                        if (_flex[hti.Row, hti.Column] != null)
                        {
                            if (_flex[hti.Row, hti.Column].ToString() != "")
                            {
                                // The clicked row's column 10 text becomes the dictionary key. It
                                // goes through the same bGetBaseDenominator choice used when
                                // entries are added, so the lookup keys match the stored ones.
                                string sClick_Tick = _flex[hti.Row, 10].ToString();
                                double dClick_Tick = 0;
                                if (bGetBaseDenominator) dClick_Tick = Jalnotec.Messages.Display.FixStringToFloat_Flash10(sClick_Tick, (int)Board.Denominator);
                                else dClick_Tick = Convert.ToDouble(sClick_Tick);

                                string sGrid_ClickData = "";
                                string sSide = "";

                                // Only a stored, paired leg is found here. The marker of a first
                                // leg still waiting in sOCO_clickData has no dictionary entry, so
                                // sGrid_ClickData stays empty and the else branch below handles
                                // that marker.
                                switch (hti.Column)
                                {
                                    case 4:
                                        if (OCO_B_SortDic.ContainsKey(dClick_Tick)) sGrid_ClickData = OCO_B_SortDic[dClick_Tick];
                                        sSide = "B";
                                        break;
                                    case 16:
                                        if (OCO_S_SortDic.ContainsKey(dClick_Tick)) sGrid_ClickData = OCO_S_SortDic[dClick_Tick];
                                        sSide = "S";
                                        break;
                                }

                                if (sGrid_ClickData != "")
                                {
                                    // Each stored value is two eight-field OCO records joined by
                                    // '|'. Fields 0 to 7 describe this leg and fields 8 to 15
                                    // describe its partner, so field 8 is the partner's side,
                                    // field 9 its row and field 10 its tick text. Example: a buy
                                    // leg on row 12 paired with a sell leg on row 30 gives sAry[8]
                                    // = "S" and sAry[9] = "30".
                                    string[] sAry = sGrid_ClickData.Split('|');
                                    string sDel_Tick = sAry[10];
                                    double dDel_Tick = 0;
                                    if (bGetBaseDenominator) dDel_Tick = Jalnotec.Messages.Display.FixStringToFloat_Flash10(sDel_Tick, (int)Board.Denominator);
                                    else dDel_Tick = Convert.ToDouble(sDel_Tick);

                                    int ii = 0;
                                    // Convert.ToInt16 throws if the stored row text is not numeric
                                    // or is larger than 32767.
                                    int iDel_Row = Convert.ToInt16(sAry[9]);

                                    // The partner's side picks both the dictionary the partner is
                                    // removed from and the marker column, 4 or 16, whose cell is
                                    // blanked on the partner's row.
                                    if (sAry[8] == "B")
                                    {
                                        OCO_B_SortDic.Remove(dDel_Tick);
                                        ii = 4;
                                    }
                                    else if (sAry[8] == "S")
                                    {
                                        OCO_S_SortDic.Remove(dDel_Tick);
                                        ii = 16;
                                    }

                                    // The clicked leg is then removed from its own side's
                                    // dictionary, so after these two removals neither half of the
                                    // pair remains as a key.
                                    switch (hti.Column)
                                    {
                                        case 4:
                                            OCO_B_SortDic.Remove(dClick_Tick);
                                            break;
                                        case 16:
                                            OCO_S_SortDic.Remove(dClick_Tick);
                                            break;
                                    }

                                    // This log line reads both cells before they are blanked
                                    // below. Blanking first would make the log show empty markers.
                                    EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ(刪除) 設定: Click = " + _flex[hti.Row, 10].ToString() + ", " + _flex[hti.Row, hti.Column].ToString() +
                                                                                                " and Del = " + _flex[iDel_Row, 10].ToString() + ", " + _flex[iDel_Row, ii].ToString() +
                                                                                                " ; 刪除 ==> " + sGrid_ClickData + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");

                                    // Both cells of the pair are cleared, so one click removes the
                                    // whole OCO pair from the grid.
                                    _flex[hti.Row, hti.Column] = "";
                                    _flex[iDel_Row, ii] = "";
                                }
                                else
                                {
                                    // Reaching here means the marker has no stored pair, which is
                                    // the state after the first of the two clicks that build an
                                    // OCO. The pending text starts with side, then row, so it is
                                    // dropped only when both match the clicked cell. The cell
                                    // itself is blanked in every case.
                                    if (sOCO_clickData != "")
                                    {
                                        EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ(清除) 設定: Click = " + _flex[hti.Row, 10].ToString() + ", " + _flex[hti.Row, hti.Column].ToString() +
                                                                                                " ; 清除 ==> " + sOCO_clickData + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");

                                        string[] sAry = sOCO_clickData.Split('|');

                                        if ((sAry[0] == sSide) && (sAry[1] == hti.Row.ToString()))
                                        {
                                            sOCO_clickData = "";
                                        }
                                    }

                                    _flex[hti.Row, hti.Column] = "";
                                }
                            }
                        }
                    }
                    else if ((hti.Row == 1) && (_flex[hti.Row, hti.Column] != null))
                    {
                        // Only a header cell whose text is exactly "全刪" triggers a delete-all. Any
                        // other text in row 1 of these columns does nothing.
                        if (_flex[hti.Row, hti.Column].ToString() == "全刪")
                        {
                            int iRow = 0;
                            int ii = 0;
                            int iDel_Row = 0;
                            double dDel_Tick = 0;
                            string key = "";
                            string sSide = "";
                            string sDel_Order = "";
                            string sDel_GridOCOData = "";
                            switch (hti.Column)
                            {
                                case 4:
                                    // Walks every buy entry. OCO_B_SortDic itself is not changed
                                    // inside this loop. Buy partners are only blanked on screen
                                    // here and leave the dictionary through the Clear call after
                                    // the loop. Sell partners are removed from OCO_S_SortDic as
                                    // they are met.
                                    foreach (KeyValuePair<double, string> kvp in OCO_B_SortDic)
                                    {
                                        sDel_Order = "";
                                        sDel_GridOCOData = "";

                                        string[] aAry = kvp.Value.Split('|');
                                        // Field 1 of each record is the entry's own row, written
                                        // when the pair was built. Its cell text is kept for the
                                        // log and then blanked.
                                        iRow = Convert.ToInt16(aAry[1]);
                                        if (_flex[iRow, hti.Column] != null)
                                        {
                                            if (_flex[iRow, hti.Column].ToString() != "")
                                            {
                                                sDel_Order = _flex[iRow, 10].ToString() + ", " + _flex[iRow, hti.Column].ToString();
                                            }
                                            _flex[iRow, hti.Column] = "";
                                        }
                                        // Fields 9 and 10 give the partner's row and tick, read
                                        // the same way as in the single delete above.
                                        iDel_Row = Convert.ToInt16(aAry[9]);
                                        key = aAry[10];
                                        if (bGetBaseDenominator) dDel_Tick = Jalnotec.Messages.Display.FixStringToFloat_Flash10(key, (int)Board.Denominator);
                                        else dDel_Tick = Convert.ToDouble(key);

                                        bool break_OK = false;
                                        // break_OK is set to true for a buy partner. For a sell
                                        // partner it reflects whether that sell entry was still
                                        // present to remove. If field 8 is neither "B" nor "S", no
                                        // partner cell is touched.
                                        if (aAry[8] == "B")
                                        {
                                            ii = 4;
                                            break_OK = true;
                                        }
                                        else if (aAry[8] == "S")
                                        {
                                            ii = 16;
                                            break_OK = OCO_S_SortDic.Remove(dDel_Tick);
                                        }

                                        if (break_OK)
                                        {
                                            if (_flex[iDel_Row, ii].ToString() != "")
                                            {
                                                sDel_GridOCOData = _flex[iDel_Row, 10].ToString() + ", " + _flex[iDel_Row, ii].ToString();
                                            }
                                            _flex[iDel_Row, ii] = "";

                                            // A log line is written only when both cells still had
                                            // text, so entries whose markers were already blank
                                            // leave no trace in the log.
                                            if ((sDel_Order != "") && (sDel_GridOCOData != ""))
                                            {
                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ(全刪-Ｏ買) 設定: Del = " + sDel_Order +
                                                                                                            " and Del = " + sDel_GridOCOData + 
                                                                                                            " ; 刪除 ==> " + kvp.Value + 
                                                                                                            " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                            }
                                        }
                                    }

                                    sSide = "B";
                                    //修改內容後，呼叫下面的函式，Foreach就會終止
                                    OCO_B_SortDic.Clear();
                                    break;
                                case 16:
                                    // The sell side mirrors the buy side with the roles swapped.
                                    // Sell partners stay in OCO_S_SortDic until its Clear call,
                                    // and buy partners are removed from OCO_B_SortDic as they are
                                    // met.
                                    foreach (KeyValuePair<double, string> kvp in OCO_S_SortDic)
                                    {
                                        sDel_Order = "";
                                        sDel_GridOCOData = "";

                                        string[] aAry = kvp.Value.Split('|');
                                        iRow = Convert.ToInt16(aAry[1]);
                                        if (_flex[iRow, hti.Column] != null)
                                        {
                                            if (_flex[iRow, hti.Column].ToString() != "")
                                            {
                                                sDel_Order = _flex[iRow, 10].ToString() + ", " + _flex[iRow, hti.Column].ToString();
                                            }
                                            _flex[iRow, hti.Column] = "";
                                        }
                                        iDel_Row = Convert.ToInt16(aAry[9]);
                                        key = aAry[10];
                                        if (bGetBaseDenominator) dDel_Tick = Jalnotec.Messages.Display.FixStringToFloat_Flash10(key, (int)Board.Denominator);
                                        else dDel_Tick = Convert.ToDouble(key);

                                        bool break_OK = false;
                                        if (aAry[8] == "B")
                                        {
                                            ii = 4;
                                            break_OK = OCO_B_SortDic.Remove(dDel_Tick);
                                        }
                                        else if (aAry[8] == "S")
                                        {
                                            ii = 16;
                                            break_OK = true;
                                        }

                                        if (break_OK)
                                        {
                                            if (_flex[iDel_Row, ii].ToString() != "")
                                            {
                                                sDel_GridOCOData = _flex[iDel_Row, 10].ToString() + ", " + _flex[iDel_Row, ii].ToString();
                                            }
                                            _flex[iDel_Row, ii] = "";

                                            if ((sDel_Order != "") && (sDel_GridOCOData != ""))
                                            {
                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ(全刪-Ｏ賣) 設定: Del = " + sDel_Order +
                                                                                                            " and Del = " + sDel_GridOCOData +
                                                                                                            " ; 刪除 ==> " + kvp.Value +
                                                                                                            " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                            }
                                        }
                                    }

                                    sSide = "S";
                                    //修改內容後，呼叫下面的函式，Foreach就會終止
                                    OCO_S_SortDic.Clear();
                                    break;
                            }

                            // A first leg still pending on the cleared side has no dictionary
                            // entry, so its marker is found through sOCO_clickData instead. Field
                            // 0 is its side and field 1 its row, and the cell is blanked in the
                            // clicked header's column.
                            if (sOCO_clickData != "")
                            {
                                string[] sAry = sOCO_clickData.Split('|');

                                if (sAry[0] == sSide)
                                {
                                    iRow = Convert.ToInt16(sAry[1]);

                                    EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ(全刪-清除) 設定: Click = " + _flex[iRow, 10].ToString() + ", " + _flex[iRow, hti.Column].ToString() +
                                                                                            " ; 清除 ==> " + sOCO_clickData + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");

                                    _flex[iRow, hti.Column] = "";

                                    sOCO_clickData = "";
                                }
                            }

                            // The counters restart at 1 only when both OCO dictionaries are empty
                            // and no leg is pending, so the next pair built again shows "[1]".
                            if (OCO_B_SortDic.Count == 0 && OCO_S_SortDic.Count == 0 && sOCO_clickData == "")
                            {
                                iOCO_count = 1;
                                OcoNumber = 1;
                            }
                        }
                    }
                }
                #endregion

                #region -- 觸價單(刪除) --
                // MIT deletion. Column 5 holds buy markers and column 15 holds sell markers, each
                // backed by a dictionary keyed by the row's column 10 tick, converted the same way
                // as above.
                if ((hti.Column == 5) || (hti.Column == 15))
                {
                    if (hti.Row >= _flex.Rows.Fixed)
                    {
                        if (_flex[hti.Row, hti.Column] != null)
                        {
                            if (_flex[hti.Row, hti.Column].ToString() != "")
                            {
                                string sClick_Tick = _flex[hti.Row, 10].ToString();
                                double dClick_Tick = 0;
                                if (bGetBaseDenominator) dClick_Tick = Jalnotec.Messages.Display.FixStringToFloat_Flash10(sClick_Tick, (int)Board.Denominator);
                                else dClick_Tick = Convert.ToDouble(sClick_Tick);
                                bool remove_OK = false;
                                string sGrid_MITData = "";

                                switch (hti.Column)
                                {
                                    case 5:
                                        // TryGetValue fetches the record only for the log text.
                                        // The cell is cleared only when Remove reports an entry
                                        // was removed, so a marker with no matching entry stays on
                                        // screen.
                                        MIT_B_SortDic.TryGetValue(dClick_Tick, out sGrid_MITData);
                                        remove_OK = MIT_B_SortDic.Remove(dClick_Tick);
                                        break;
                                    case 15:
                                        MIT_S_SortDic.TryGetValue(dClick_Tick, out sGrid_MITData);
                                        remove_OK = MIT_S_SortDic.Remove(dClick_Tick);
                                        break;
                                }

                                if (remove_OK)
                                {
                                    EventLogs.WriteLine("[Flash5] _flex_MouseDown 觸價單(刪除) 設定: Click = " + _flex[hti.Row, 10].ToString() + ", " + _flex[hti.Row, hti.Column].ToString() +
                                                                                            " ; 刪除 ==> " + sGrid_MITData + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");

                                    _flex[hti.Row, hti.Column] = "";
                                }
                            }
                        }
                    }
                    else if ((hti.Row == 1) && (_flex[hti.Row, hti.Column] != null))
                    {
                        if (_flex[hti.Row, hti.Column].ToString() == "全刪")
                        {
                            int iRow = 0;
                            switch (hti.Column)
                            {
                                case 5:
                                    // Delete-all for MIT buys. Field 0 of each record is its row.
                                    // The dictionary is emptied only by the Clear call after the
                                    // loop, never inside it.
                                    foreach (KeyValuePair<double, string> kvp in MIT_B_SortDic)
                                    {
                                        string[] aAry = kvp.Value.Split('|');
                                        iRow = Convert.ToInt16(aAry[0]);

                                        // Only non-null cells are logged and blanked, while Clear
                                        // below drops every entry either way.
                                        if (_flex[iRow, hti.Column] != null)
                                        {
                                            EventLogs.WriteLine("[Flash5] _flex_MouseDown 觸價單(全刪-觸買) 設定: Del = " + _flex[iRow, 10].ToString() + ", " + _flex[iRow, hti.Column].ToString() +
                                                                                            " ; 刪除 ==> " + kvp.Value + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                            _flex[iRow, hti.Column] = "";
                                        }
                                    }

                                    MIT_B_SortDic.Clear();
                                    break;
                                case 15:
                                    // The sell side repeats the same walk over MIT_S_SortDic,
                                    // using field 0 as the row and clearing the dictionary
                                    // afterwards.
                                    foreach (KeyValuePair<double, string> kvp in MIT_S_SortDic)
                                    {
                                        string[] aAry = kvp.Value.Split('|');
                                        iRow = Convert.ToInt16(aAry[0]);

                                        if (_flex[iRow, hti.Column] != null)
                                        {
                                            EventLogs.WriteLine("[Flash5] _flex_MouseDown 觸價單(全刪-觸賣) 設定: Del = " + _flex[iRow, 10].ToString() + ", " + _flex[iRow, hti.Column].ToString() +
                                                                                            " ; 刪除 ==> " + kvp.Value + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                            _flex[iRow, hti.Column] = "";
                                        }
                                    }

                                    MIT_S_SortDic.Clear();
                                    break;
                            }
                        }
                    }
                }
                #endregion

                #region -- ＯＣＯ單、觸價單(新增) --
                // New orders are added only while panel_Smart is visible and Smart_Order_flag is
                // false. With both checkboxes checked, the OCO block runs first. If it returns,
                // the MIT block is skipped for this click.
                if (panel_Smart.Visible)
                {
                    //-------------------ＯＣＯ單----------------------
                    if (checkBox_UseOCO.Checked && Smart_Order_flag == false)
                    {
                        // Column 8 is a buy click that writes into marker column 4. Column 12 is a
                        // sell click that writes into column 16.
                        if ((hti.Column == 8) || (hti.Column == 12))
                        {
                            if (hti.Row >= _flex.Rows.Fixed)
                            {
                                string sComStr = GetComboBox3_ComStr();
                                // TickHT, keyed by the GetComboBox3_ComStr text, gives "buy－sell"
                                // offsets split on a full-width dash. The dash must sit at index 1
                                // or later, so a missing or leading dash leaves both offsets at 0.
                                string sTickSet = (string)MsgProcess_All.TickHT[sComStr];
                                int iBuy_Tick = 0;
                                int iSell_Tick = 0;
                                if (sTickSet != "" && sTickSet != null && sTickSet.IndexOf('－') >= 1)
                                {
                                    try
                                    {
                                        string[] sStr = sTickSet.Split('－');
                                        // Example: "3－5" gives iBuy_Tick 3 and iSell_Tick 5.
                                        // Math.Round rounds halves to even, so "2.5－4" gives 2 and
                                        // 4. Text that fails to parse is logged, both offsets stay
                                        // 0, and the click continues with the target row equal to
                                        // the clicked row.
                                        iBuy_Tick = (int)Math.Round(Convert.ToDouble(sStr[0].ToString()), 0);
                                        iSell_Tick = (int)Math.Round(Convert.ToDouble(sStr[1].ToString()), 0);
                                    }
                                    catch (Exception ex)
                                    {
                                        iBuy_Tick = 0;
                                        iSell_Tick = 0;
                                        EventLogs.WriteLine("[Flash5]Get TickSet Exception (TickSet = " + sTickSet + "; ComStr = " + sComStr + "); Exception: " + ex.Message.ToString());
                                    }
                                }

                                int iGrid_column = -1;
                                int iGrid_row = 0;
                                // The clicked row's tick text is kept as text for the record and
                                // converted to a double key, using the same conversion as the
                                // delete code.
                                string sGrid_ClickTickData = _flex[hti.Row, 10].ToString();
                                double dGrid_ClickTick = 0;
                                if (bGetBaseDenominator) dGrid_ClickTick = Jalnotec.Messages.Display.FixStringToFloat_Flash10(sGrid_ClickTickData, (int)Board.Denominator);
                                else dGrid_ClickTick = Convert.ToDouble(sGrid_ClickTickData);

                                string sGrid_TickSetData = "";
                                string sGrid_OrderData = "";
                                string sGrid_OCOData = "";
                                string sWarnMessage = "";
                                switch (hti.Column)
                                {
                                    case 8:
                                        iGrid_column = 4;
                                        sGrid_OrderData = "B";
                                        // For a buy, the target row is iBuy_Tick rows above the
                                        // click, meaning a smaller row index. Row 2 is the lowest
                                        // index allowed. Example: a click on row 10 with offset 3
                                        // targets row 7. A click on row 4 would target row 1, so
                                        // it is refused and the method returns.
                                        iGrid_row = hti.Row - iBuy_Tick;
                                        sGrid_TickSetData = iBuy_Tick.ToString();
                                        if (iGrid_row < 2)
                                        {
                                            MessageBox.Show(this, "ＯＣＯ 價格錯誤!!!\r\n\r\n買單(設定Tick=" + sGrid_TickSetData + ") 大於 漲停價(" + _flex.GetDataDisplay(2, 10).ToString().Trim() + ") ", "警告");
                                            return;
                                        }
                                        // When i_Grid_dealprice holds a row of 2 or more and the
                                        // click is on that row or below it, the offset flips to
                                        // rows below the click, capped at the last grid row.
                                        // Example: deal row 8, click row 10, offset 3 gives target
                                        // row 13. The upward check above has already run for this
                                        // click.
                                        if (i_Grid_dealprice >= 2)
                                        {
                                            if (hti.Row >= i_Grid_dealprice)
                                            {
                                                iGrid_row = hti.Row + iBuy_Tick;
                                                sGrid_TickSetData = iBuy_Tick.ToString();
                                                if (iGrid_row > _flex.Rows.Count - 1)
                                                {
                                                    MessageBox.Show(this, "ＯＣＯ 價格錯誤!!!\r\n\r\n買單(設定Tick=" + sGrid_TickSetData + ") 小於 跌停價(" + _flex.GetDataDisplay(_flex.Rows.Count - 1, 10).ToString().Trim() + ") ", "警告");
                                                    return;
                                                }
                                            }
                                        }
                                        break;
                                    case 12:
                                        iGrid_column = 16;
                                        sGrid_OrderData = "S";
                                        // A sell mirrors the buy case. Its target is iSell_Tick
                                        // rows below the click, capped at the last row. When the
                                        // click is on or above the deal row, the target flips
                                        // upward, bounded by row 2.
                                        iGrid_row = hti.Row + iSell_Tick;
                                        sGrid_TickSetData = iSell_Tick.ToString();
                                        if (iGrid_row > _flex.Rows.Count - 1)
                                        {
                                            MessageBox.Show(this, "ＯＣＯ 價格錯誤!!!\r\n\r\n賣單(設定Tick=" + sGrid_TickSetData + ") 小於 跌停價(" + _flex.GetDataDisplay(_flex.Rows.Count - 1, 10).ToString().Trim() + ") ", "警告");
                                            return;
                                        }
                                        if (i_Grid_dealprice >= 2)
                                        {
                                            if (hti.Row <= i_Grid_dealprice)
                                            {
                                                iGrid_row = hti.Row - iSell_Tick;
                                                sGrid_TickSetData = iSell_Tick.ToString();
                                                if (iGrid_row < 2)
                                                {
                                                    MessageBox.Show(this, "ＯＣＯ 價格錯誤!!!\r\n\r\n賣單(設定Tick=" + sGrid_TickSetData + ") 大於 漲停價(" + _flex.GetDataDisplay(2, 10).ToString().Trim() + ") ", "警告");
                                                    return;
                                                }
                                            }
                                        }
                                        break;
                                }

                                

                                if (iGrid_column != -1)
                                {
                                    // A null marker cell shows an error without returning, so the
                                    // flow still reaches the MIT block below.
                                    if (_flex[hti.Row, iGrid_column] != null)//對應相鄰
                                    {
                                        // The target row must carry tick text, because that text
                                        // goes into the record as the target tick. A null cell
                                        // there shows an error and returns.
                                        if (_flex[iGrid_row, 10] == null)
                                        {
                                            switch (iGrid_column)
                                            {
                                                case 4:
                                                    sWarnMessage = "(買)";
                                                    break;
                                                case 16:
                                                    sWarnMessage = "(賣)";
                                                    break;
                                            }

                                            MessageBox.Show(this, "_flex_MouseDown ＯＣＯ" + sWarnMessage + " TickSet 例外錯誤!!! ==> _flex[" + iGrid_row.ToString() + ", " + 10 + "] = null", "錯誤");
                                            EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ" + sWarnMessage + " TickSet 例外錯誤!!! ==> _flex[" + iGrid_row.ToString() + ", " + 10 + "] = null");
                                            return;
                                        }

                                        string sOCO_Qty_str = textBox1.Text;

                                        // Only an empty marker cell starts or completes an OCO
                                        // leg. Clicking a cell that already shows a marker changes
                                        // nothing here.
                                        if (_flex[hti.Row, iGrid_column].ToString() == "")//若是空
                                        {
                                            // One row cannot carry both a buy and a sell OCO leg.
                                            // The opposite column on the clicked row must be
                                            // empty, or a warning is shown and the method returns.
                                            switch (iGrid_column)
                                            {
                                                case 4:
                                                    if (_flex[hti.Row, 16].ToString() != "")//且[賣]有值
                                                    {
                                                        MessageBox.Show(this, "ＯＣＯ 同一價位,買賣單只能設定一次!\r\n\r\n( 已設定: Ｏ賣 " + _flex[hti.Row, 10].ToString() + " => " + _flex[hti.Row, 16].ToString() + " )", "警告");
                                                        return;
                                                    }
                                                    break;
                                                case 16:
                                                    if (_flex[hti.Row, 4].ToString() != "")//且[買]有值
                                                    {
                                                        MessageBox.Show(this, "ＯＣＯ 同一價位,買賣單只能設定一次!\r\n\r\n( 已設定: Ｏ買 " + _flex[hti.Row, 10].ToString() + " => " + _flex[hti.Row, 4].ToString() + " )", "警告");
                                                        return;
                                                    }
                                                    break;
                                            }

                                            // The cell is marked before knowing whether this is
                                            // the first or the second leg. The text is the
                                            // quantity followed by the pair counter, so quantity
                                            // "2" with iOCO_count 1 shows "2[1]".
                                            _flex[hti.Row, iGrid_column] = sOCO_Qty_str + "[" + iOCO_count.ToString() + "]";

                                            if (sOCO_clickData == "")
                                            {
                                                // With nothing pending, this click becomes the first
                                                // leg, stored as eight fields: side|row|clicked
                                                // tick|target tick|quantity|offset|OcoNumber|time.
                                                // No dictionary entry is made yet.
                                                this.sOCO_clickData = sGrid_OrderData + "|" + hti.Row + "|" + sGrid_ClickTickData + "|" + _flex[iGrid_row, 10].ToString() + "|" + sOCO_Qty_str + "|" + sGrid_TickSetData + "|" + OcoNumber + "|" + System.DateTime.Now.ToString("HH:mm:ss.fff");
                                            }
                                            else
                                            {
                                                // The second leg builds the same eight fields. It
                                                // carries the same OcoNumber as the pending first
                                                // leg, because the counter is raised only after this
                                                // line.
                                                string sData = sGrid_OrderData + "|" + hti.Row + "|" + sGrid_ClickTickData + "|" + _flex[iGrid_row, 10].ToString() + "|" + sOCO_Qty_str + "|" + sGrid_TickSetData + "|" + OcoNumber + "|" + System.DateTime.Now.ToString("HH:mm:ss.fff");
                                                OcoNumber++;

                                                //-----------------判斷此OCO策略決定是買還是賣------------------------
                                                string[] sSide = sOCO_clickData.Split('|');
                                                // Field 2 is the first leg's clicked tick text.
                                                // Under bGetBaseDenominator it is converted, turned
                                                // back into text, then parsed again as a double key.
                                                string sBuyTick = sSide[2];
                                                if (bGetBaseDenominator) sBuyTick = Jalnotec.Messages.Display.FixStringToFloat_Flash10(sBuyTick, (int)Board.Denominator).ToString();
                                                double dBuyTick = Convert.ToDouble(sBuyTick);
                                                bool break_OK = true;

                                                // break_OK ends up true when the first leg's tick is
                                                // already a key on its side, or when field 0 is
                                                // neither "B" nor "S". In those cases no pair is
                                                // stored, sOCO_clickData is kept, and the marker
                                                // written above stays.
                                                if (sSide[0] == "B")
                                                {
                                                    break_OK = OCO_B_SortDic.ContainsKey(dBuyTick);
                                                }
                                                else if (sSide[0] == "S")
                                                {
                                                    break_OK = OCO_S_SortDic.ContainsKey(dBuyTick);
                                                }

                                                if (break_OK == false)
                                                {
                                                    bool bbreak_OK = true;
                                                    switch (iGrid_column)
                                                    {
                                                        case 4:
                                                            bbreak_OK = OCO_B_SortDic.ContainsKey(dGrid_ClickTick);
                                                            break;
                                                        case 16:
                                                            bbreak_OK = OCO_S_SortDic.ContainsKey(dGrid_ClickTick);
                                                            break;
                                                    }

                                                    // The second leg's tick must also be free on its own
                                                    // side. Together these checks mean neither Add call
                                                    // below meets an existing key.
                                                    if (bbreak_OK == false)
                                                    {
                                                        // Each leg is stored under its own tick, with its
                                                        // own record first and the partner's record second.
                                                        // The two values mirror each other, which is what
                                                        // lets the delete code find the partner through
                                                        // fields 8 to 10. Example: a first buy at 100 with a
                                                        // second sell at 105 gives OCO_B_SortDic[100] =
                                                        // "B|…|S|…" and OCO_S_SortDic[105] = "S|…|B|…".
                                                        if (sSide[0] == "B")
                                                        {
                                                            OCO_B_SortDic.Add(dBuyTick, sOCO_clickData + "|" + sData);
                                                        }
                                                        else if (sSide[0] == "S")
                                                        {
                                                            OCO_S_SortDic.Add(dBuyTick, sOCO_clickData + "|" + sData);
                                                        }

                                                        switch (iGrid_column)
                                                        {
                                                            case 4:
                                                                OCO_B_SortDic.Add(dGrid_ClickTick, sData + "|" + sOCO_clickData);

                                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ(買) 設定: Click = " + _flex[hti.Row, 10].ToString() + " ; index = " + hti.Row +
                                                                        " ==> " + sData + "|" + sOCO_clickData + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ(買) 設定: BuyTick = " + sGrid_TickSetData + " ; _flex[" + iGrid_row.ToString() + ", " + 10 + "] = " + _flex[iGrid_row, 10].ToString() + " ; BuyQty = " + 
                                                                        sOCO_Qty_str + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");                                                                
                                                                break;
                                                            case 16:
                                                                OCO_S_SortDic.Add(dGrid_ClickTick, sData + "|" + sOCO_clickData);

                                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ(賣) 設定: Click = " + _flex[hti.Row, 10].ToString() + " ; index = " + hti.Row +
                                                                        " ==> " + sData + "|" + sOCO_clickData + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ(賣) 設定: SellTick = " + sGrid_TickSetData + " ; _flex[" + iGrid_row.ToString() + ", " + 10 + "] = " + _flex[iGrid_row, 10].ToString() + " ; SellQty = " +
                                                                        sOCO_Qty_str + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                                                break;
                                                        }

                                                        // The second leg's cell gets the same text written
                                                        // earlier. iOCO_count is raised only afterwards, so
                                                        // both legs of a pair show the same counter.
                                                        // Clearing sOCO_clickData lets the next click start
                                                        // a new pair.
                                                        _flex[hti.Row, iGrid_column] = sOCO_Qty_str + "[" + iOCO_count.ToString() + "]";
                                                        iOCO_count++;
                                                        sOCO_clickData = "";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This error does not return, so the MIT block may still
                                        // run for the same click.
                                        MessageBox.Show(this, "_flex_MouseDown ＯＣＯ 例外錯誤!!! ==> _flex[" + hti.Row + ", " + iGrid_column + "] = null", "錯誤");
                                        EventLogs.WriteLine("[Flash5] _flex_MouseDown ＯＣＯ 例外錯誤!!! ==> _flex[" + hti.Row + ", " + iGrid_column + "] = null");
                                    }
                                }
                            }
                        }
                    }

                    //------------------觸價單------------------------
                    if (checkBox_UseMIT.Checked && Smart_Order_flag == false)
                    {
                        // MIT markers use the same TickHT offsets. A column 8 click writes into
                        // column 5, and a column 12 click writes into column 15.
                        if ((hti.Column == 8) || (hti.Column == 12))
                        {
                            if (hti.Row >= _flex.Rows.Fixed)
                            {
                                string sComStr = GetComboBox3_ComStr();
                                string sTickSet = (string)MsgProcess_All.TickHT[sComStr];
                                int iBuy_Tick = 0;
                                int iSell_Tick = 0;
                                if (sTickSet != "" && sTickSet != null && sTickSet.IndexOf('－') >= 1)
                                {
                                    try
                                    {
                                        string[] sStr = sTickSet.Split('－');
                                        iBuy_Tick = (int)Math.Round(Convert.ToDouble(sStr[0].ToString()), 0);
                                        iSell_Tick = (int)Math.Round(Convert.ToDouble(sStr[1].ToString()), 0);
                                    }
                                    catch (Exception ex)
                                    {
                                        iBuy_Tick = 0;
                                        iSell_Tick = 0;
                                        EventLogs.WriteLine("[Flash5]Get TickSet Exception (TickSet = " + sTickSet + "; ComStr = " + sComStr + "); Exception: " + ex.Message.ToString());
                                    }
                                }

                                int iGrid_column = -1;
                                int iGrid_row = 0;
                                string sGrid_ClickTickData = _flex[hti.Row, 10].ToString();
                                double dGrid_ClickTick = 0;
                                if (bGetBaseDenominator) dGrid_ClickTick = Jalnotec.Messages.Display.FixStringToFloat_Flash10(sGrid_ClickTickData, (int)Board.Denominator);
                                else dGrid_ClickTick = Convert.ToDouble(sGrid_ClickTickData);

                                string sGrid_TickSetData = "";
                                string sGrid_MITData = "";
                                string sGrid_ClickData = "";
                                string sWarnMessage = "";
                                switch (hti.Column)
                                {
                                    case 8:
                                        iGrid_column = 5;
                                        // A buy MIT targets iBuy_Tick rows above the click,
                                        // bounded by row 2. Unlike OCO, a click on or below a deal
                                        // row of 2 or more is dropped silently. That return also
                                        // skips the ClickQue step.
                                        iGrid_row = hti.Row - iBuy_Tick;
                                        sGrid_TickSetData = iBuy_Tick.ToString();
                                        if (iGrid_row < 2)
                                        {
                                            MessageBox.Show(this, "觸價單 價格錯誤!!!\r\n\r\n買單(設定Tick=" + sGrid_TickSetData + ") 大於 漲停價(" + _flex.GetDataDisplay(2, 10).ToString().Trim() + ") ", "警告");
                                            return;
                                        }
                                        if (i_Grid_dealprice >= 2)
                                        {
                                            if (hti.Row >= i_Grid_dealprice)
                                            {
                                                return;
                                            }
                                        }
                                        break;
                                    case 12:
                                        iGrid_column = 15;
                                        // A sell MIT targets iSell_Tick rows below the click,
                                        // capped at the last row. It silently returns when the
                                        // click is on or above the deal row.
                                        iGrid_row = hti.Row + iSell_Tick;
                                        sGrid_TickSetData = iSell_Tick.ToString();
                                        if (iGrid_row > _flex.Rows.Count - 1)
                                        {
                                            MessageBox.Show(this, "觸價單 價格錯誤!!!\r\n\r\n賣單(設定Tick=" + sGrid_TickSetData + ") 小於 跌停價(" + _flex.GetDataDisplay(_flex.Rows.Count - 1, 10).ToString().Trim() + ") ", "警告");
                                            return;
                                        }
                                        if (i_Grid_dealprice >= 2)
                                        {
                                            if (hti.Row <= i_Grid_dealprice)
                                            {
                                                return;
                                            }
                                        }
                                        break;
                                }

                                if (iGrid_column != -1)
                                {
                                    if (_flex[hti.Row, iGrid_column] != null)//對應相鄰
                                    {
                                        // The target row must carry tick text for the record's
                                        // third field. A null cell shows an error and returns.
                                        if (_flex[iGrid_row, 10] == null)
                                        {
                                            switch (iGrid_column)
                                            {
                                                case 5:
                                                    sWarnMessage = "(買)";
                                                    break;
                                                case 15:
                                                    sWarnMessage = "(賣)";
                                                    break;
                                            }

                                            MessageBox.Show(this, "_flex_MouseDown 觸價單" + sWarnMessage + " TickSet 例外錯誤!!! ==> _flex[" + iGrid_row.ToString() + ", " + 10 + "] = null", "錯誤");
                                            EventLogs.WriteLine("[Flash5] _flex_MouseDown 觸價單" + sWarnMessage + " TickSet 例外錯誤!!! ==> _flex[" + iGrid_row.ToString() + ", " + 10 + "] = null");
                                            return;
                                        }

                                        string sMIT_Qty_str = "";
                                        // The first click on an empty cell writes the quantity
                                        // with the offset in parentheses. Example: textBox1 "2"
                                        // with offset 3 gives "2(3)".
                                        if (_flex[hti.Row, iGrid_column].ToString() == "")//若是空
                                        {
                                            sMIT_Qty_str = textBox1.Text;
                                            _flex[hti.Row, iGrid_column] = sMIT_Qty_str + "(" + sGrid_TickSetData + ")";
                                        }
                                        else
                                        {
                                            // A repeat click adds textBox1 to the number before
                                            // "(" and rewrites the cell with the current offset.
                                            // Example: "2(3)" plus "1" gives "3(3)".
                                            // Convert.ToInt16 throws on non-numeric text or a sum
                                            // above 32767. Substring throws if the cell has no
                                            // "(".
                                            string sStr = _flex[hti.Row, iGrid_column].ToString();
                                            int iNum = Convert.ToInt16(sStr.Substring(0, sStr.IndexOf("(")));
                                            sMIT_Qty_str = (Convert.ToInt16(iNum) + Convert.ToInt16(textBox1.Text)).ToString();
                                            _flex[hti.Row, iGrid_column] = sMIT_Qty_str + "(" + sGrid_TickSetData + ")";
                                        }

                                        // The MIT record has six fields: row|clicked tick|target
                                        // tick|quantity|offset|time. Field 0 is what delete-all
                                        // reads back as the row.
                                        string[] sAry = { "", "", "", "", "", "" };
                                        sAry[0] = hti.Row.ToString();
                                        sAry[1] = _flex[hti.Row, 10].ToString();
                                        sAry[2] = _flex[iGrid_row, 10].ToString();
                                        sAry[3] = sMIT_Qty_str;
                                        sAry[4] = sGrid_TickSetData;
                                        sAry[5] = System.DateTime.Now.ToString("HH:mm:ss.fff");
                                        sGrid_MITData = sAry[0] + "|" + sAry[1] + "|" + sAry[2] + "|" + sAry[3] + "|" + sAry[4] + "|" + sAry[5];
                                
                                        switch (iGrid_column)
                                        {
                                            case 5:
                                                // There is one entry per clicked tick. A repeat
                                                // click overwrites it with the record holding the
                                                // summed quantity, so dictionary and cell agree.
                                                if (MIT_B_SortDic.ContainsKey(dGrid_ClickTick) == false)
                                                {
                                                    MIT_B_SortDic.Add(dGrid_ClickTick, sGrid_MITData);
                                                }
                                                else
                                                {
                                                    MIT_B_SortDic[dGrid_ClickTick] = sGrid_MITData;
                                                }

                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown 觸價單(買) 設定: Click = " + _flex[hti.Row, 10].ToString() + " ; index = " + hti.Row +
                                                                        " ==> " + sGrid_MITData + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown 觸價單(買) 設定: BuyTick = " + sGrid_TickSetData + " ; _flex[" + iGrid_row.ToString() + ", " + 10 + "] = " + _flex[iGrid_row, 10].ToString() + " ; BuyQty = " +
                                                                        sMIT_Qty_str + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");                                                                
                                                break;
                                            case 15:
                                                if (MIT_S_SortDic.ContainsKey(dGrid_ClickTick) == false)
                                                {
                                                    MIT_S_SortDic.Add(dGrid_ClickTick, sGrid_MITData);
                                                }
                                                else
                                                {
                                                    MIT_S_SortDic[dGrid_ClickTick] = sGrid_MITData;
                                                }

                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown 觸價單(賣) 設定: Click = " + _flex[hti.Row, 10].ToString() + " ; index = " + hti.Row +
                                                                        " ==> " + sGrid_MITData + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                                EventLogs.WriteLine("[Flash5] _flex_MouseDown 觸價單(賣) 設定: SellTick = " + sGrid_TickSetData + " ; _flex[" + iGrid_row.ToString() + ", " + 10 + "] = " + _flex[iGrid_row, 10].ToString() + " ; SellQty = " +
                                                                        sMIT_Qty_str + " [" + ParentForm.Text + ":" + this.ParentForm.Handle + "]");
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(this, "_flex_MouseDown 觸價單 例外錯誤!!! ==> _flex[" + hti.Row + ", " + iGrid_column + "] = null", "錯誤");
                                        EventLogs.WriteLine("[Flash5] _flex_MouseDown 觸價單 例外錯誤!!! ==> _flex[" + hti.Row + ", " + iGrid_column + "] = null");
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                // && binds tighter than ||. The click is queued when neither checkbox is checked,
                // when panel_Smart is hidden, or when the column is 7 or 13. Any earlier return
                // has already skipped this step.
                if (!checkBox_UseOCO.Checked && !checkBox_UseMIT.Checked || panel_Smart.Visible == false || (hti.Column == 7 || hti.Column == 13))
                {
                    // Each queued entry is the text "row|column" of the pressed cell.
                    ClickQue.Enqueue(hti.Row.ToString() + "|" + hti.Column.ToString());

                    // With sfrmSetup.checkBox27 checked and both fields filled, extra entries
                    // follow. textBox12 gives the row step and comboBox55 the number of repeats.
                    // Convert.ToInt16 throws on non-numeric text in either field.
                    if (sfrmSetup.checkBox27.Checked)
                    {
                        int Row_Index = hti.Row;
                        if (sfrmSetup.textBox12.Text != "" && sfrmSetup.comboBox55.Text != "")
                        {
                            int Tick_value = Convert.ToInt16(sfrmSetup.textBox12.Text);
                            int Click_times = Convert.ToInt16(sfrmSetup.comboBox55.Text);
                            // Column 8 steps to higher row numbers and column 12 to lower ones.
                            // Example: row 20, column 8, step 2, count 3 queues rows 20, 22, 24
                            // and 26. For columns 7 and 13 the loop runs but queues nothing extra.
                            for (int ii = 1; ii <= Click_times; ii++)
                            {
                                if (hti.Column == 8)
                                {
                                    Row_Index = Row_Index + Tick_value;
                                    ClickQue.Enqueue(Row_Index.ToString() + "|" + hti.Column.ToString());
                                }
                                else if (hti.Column == 12)
                                {
                                    Row_Index = Row_Index - Tick_value;
                                    ClickQue.Enqueue(Row_Index.ToString() + "|" + hti.Column.ToString());
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
