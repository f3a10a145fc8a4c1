/*
 * Builds and refreshes a price ladder held in the PrcDT table, which a SourceGrid data grid shows.
 * PriceUpdate rebuilds the rows keyed P1 to P2n around dealprice when the tick count changes. It
 * fills the summary and deal rows, sorts by the numeric price column and clears the quantity
 * columns. SetFivePRice then writes the best-five buy and sell quantities, and PriceUpdate totals
 * them into the subtotal row before calling OrdersUpdate and Cal_BindGrid. The CreateColumns
 * methods attach mouse and click controllers to the grid columns and add conditional views that
 * restyle cells based on the bound row; several evaluate under apLock, which every click
 * controller also receives.
 */
using System;

using System.Threading;
using System.IO.Ports;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing;
using DevAge.Drawing;
using DevAge.Windows.Forms;
using SourceGrid;
using Timer = System.Windows.Forms.Timer; 
using System.Data;
using Jalnotec.Common;
using PacketFormat;

namespace DALREBEX.FUNCTION{
	public partial class Flash : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Works only when p4chg is set and dealprice is non-zero. The key in column 9 drives
		/// everything: P1 to Pn are the n = TickCnt ticks below the deal price, Pn+1 to P2n the
		/// ticks above, and ASUM, BAVG, CCLOSE and DEAL are fixed rows. Column 4 holds the shown
		/// price text, columns 2 and 6 the buy and sell quantities, column 10 the selected
		/// comboBox3 item's ID and column 12 the price used for sorting. An exception is logged and
		/// ends the call at that stage.
		/// </summary>
		private void PriceUpdate()
		{
            #region Ｃｈｅｃｋ有無拆價位，需不需重新整理grid數量
            if (p4chg==false)
            {
                return;
            }
            else
            {
                if (dealprice == 0)
                    return;
                try
                {
                    // A changed tick count, or resume_flag, means the old P rows no longer match
                    // the keys about to be built, so every P row is dropped before the ladder is
                    // rebuilt below.
                    if (ChgTickCnt != TickCnt || resume_flag == true)
                    {
                        for (int i = 0; i < PrcDT.Rows.Count; i++)
                        {
                            if (PrcDT.Rows[i][9].ToString().StartsWith("P"))
                            {
                                // AcceptChanges right after Delete removes the row from Rows at
                                // once, so stepping i back keeps the row that slid into index i
                                // from being skipped.
                                PrcDT.Rows[i].Delete();
                                i--;
                                PrcDT.AcceptChanges();
                            }
                        }
                        resume_flag = false;
                        // Recording the new count here is what stops the next call from purging
                        // the rows again.
                        TickCnt = ChgTickCnt;
                    }
                    else 
                    {
                        // With an unchanged ladder, the call ends when DealBoTime1 is less than 50
                        // ms after DealBoTime2, which is stamped at the end of each rebuild below.
                        ts = DealBoTime1 - DealBoTime2;
                        if (ts.TotalMilliseconds < 50)
                            return;
                    }
                }
                catch (Exception e)
                {
                    Jalnotec.Common.EventLogs.WriteLine("[Flash]err.改變grid數量." + e.ToString());
                    return;
                }
            }//end p4chg else

            #endregion

            #region Ｐ視窗,５價格
            try
            {
                // Same purge as above, run here only if the tick count or resume_flag still
                // differs at this point.
                if (ChgTickCnt != TickCnt || resume_flag == true)
                {
                    for (int i = 0; i < PrcDT.Rows.Count; i++)
                    {
                    if (PrcDT.Rows[i][9].ToString().StartsWith("P"))
                    {
                        PrcDT.Rows[i].Delete();
                        i--;
                        PrcDT.AcceptChanges();
                    }
                    }
                    resume_flag = false;
                }

                TickCnt = ChgTickCnt;

                    // Ladder, summary and deal rows are written only while checkBox4 is unchecked;
                    // when it is checked, the existing rows keep their prices.
                    if (!checkBox4.Checked)
                    {
                        // The three summary rows are always added together, so finding ASUM is
                        // taken to mean BAVG and CCLOSE exist too; their column 11 is "0".
                        PrcfoundRow = PrcDT.Rows.Find("ASUM");
                        if (PrcfoundRow == null)
                        {
                            // Labels go into column 4, where ladder rows show prices; the 小計 label
                            // is what the subtotal lookup further down searches for.
                            PrcDT.Rows.Add(new object[] {"","","","", "小計", "", "", "", "", "ASUM",
			((ListItem) comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), "0"});
                            PrcDT.Rows.Add(new object[] {"","","","", "均價", "", "", "", "", "BAVG",
			((ListItem) comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), "0"});
                            PrcDT.Rows.Add(new object[] {"","","","", "成交", "", "", "", "", "CCLOSE",
			((ListItem) comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), "0"});
                        }

                        // Up side: i runs from TickCnt+1 to 2·TickCnt, and each row is priced
                        // dealprice + FUTTick·(i−TickCnt), rounded by "0." padded to sDeator
                        // decimals. Example: TickCnt 5, dealprice 100, FUTTick 0.5 and sDeator 1
                        // give the format "0.0" and rows P6 = 100.5 through P10 = 102.5.
                        for (int i = 1 + Convert.ToInt16(TickCnt); i <= Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt); i++)//up
                        {
                            // An upbound of zero means no limit is known, so every up row is
                            // filled. Above a non-zero limit a row gets an empty price text but
                            // keeps the numeric price column for sorting.
                            if (Convert.ToDouble((dealprice + FUTTick * Math.Abs(i - Convert.ToInt16(TickCnt))).ToString("0." .PadRight((int)sDeator + 2,'0'))) > upbound && upbound != 0)
                            {
                                PrcfoundRow = PrcDT.Rows.Find("P" + i);
                                if (PrcfoundRow == null)
                                {
                                    PrcDT.Rows.Add(new object[] {"","","","", "",
                                "","","","","P" + i,
			((ListItem) comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), i,(dealprice + FUTTick * Math.Abs(i - Convert.ToInt16(TickCnt))).ToString("0." .PadRight((int)sDeator + 2,'0'))});
                                }
                                else
                                {
                                    // An existing row past the limit only has its text cleared and
                                    // its sort price refreshed; its other columns stay as they
                                    // were.
                                    PrcfoundRow[4] = "";
                                    PrcfoundRow[12] = (dealprice + FUTTick * Math.Abs(i - Convert.ToInt16(TickCnt))).ToString("0." .PadRight((int)sDeator + 2,'0'));
                                }
                            }
                            else 
                            {
                                // In-range rows get price text, comboBox3 ID, column 11 and sort
                                // price; column 11 is set to the tick distance plus one on update,
                                // and to i when the row is newly added.
                                PrcfoundRow = PrcDT.Rows.Find("P" + i.ToString());
                                if (PrcfoundRow != null)
                                {
                                    PrcfoundRow[4] = (dealprice + FUTTick * Math.Abs(i - Convert.ToInt16(TickCnt))).ToString("0." .PadRight((int)sDeator + 2,'0'));
                                    PrcfoundRow[10] = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
                                    PrcfoundRow[11] = Math.Abs(i - Convert.ToInt16(TickCnt)) + 1;
                                    PrcfoundRow[12] = (dealprice + FUTTick * Math.Abs(i - Convert.ToInt16(TickCnt))).ToString("0." .PadRight((int)sDeator + 2,'0'));
                                    
                                }
                                else
                                {
                                    PrcDT.Rows.Add(new object[] {"","","","", (dealprice + FUTTick * Math.Abs(i - Convert.ToInt16(TickCnt))).ToString("0." .PadRight((int)sDeator + 2,'0')),
                                "","","","","P" + i,
			((ListItem) comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), i,(dealprice + FUTTick * Math.Abs(i - Convert.ToInt16(TickCnt))).ToString("0." .PadRight((int)sDeator + 2,'0'))});
                                }
                            }
                        }

                        // Down side: i runs from TickCnt to 1, pricing dealprice − FUTTick·i under
                        // key P(TickCnt−i+1). With the numbers above, i = 5 gives P1 = 97.5 and i
                        // = 1 gives P5 = 99.5, so the key number rises with price on both sides.
                        for (int i = Convert.ToInt16(TickCnt); i > 0; i--)//down
                        { 
                            if (Convert.ToDouble((dealprice - FUTTick * i).ToString("0." .PadRight((int)sDeator + 2,'0'))) < downbound && downbound !=0)
                            {
                                // Below a non-zero downbound an existing row loses both its text
                                // and its sort price, while a newly added row still gets the sort
                                // price in column 12.
                                PrcfoundRow = PrcDT.Rows.Find("P" + Convert.ToString(Math.Abs(i - Convert.ToInt16(TickCnt)) + 1));
                                if (PrcfoundRow != null)
                                {
                                    PrcfoundRow[4] = "";
                                    PrcfoundRow[10] = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
                                    PrcfoundRow[11] = Math.Abs(i - Convert.ToInt16(TickCnt)) + 1;
                                    PrcfoundRow[12] = "";
                                    
                                }
                                else
                                {
                                    PrcDT.Rows.Add(new object[] {"","","","", "","","","","","P" + Convert.ToString(Math.Abs(i - Convert.ToInt16(TickCnt)) + 1),
			((ListItem) comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), Math.Abs(i - Convert.ToInt16(TickCnt)) + 1,(dealprice - FUTTick * i).ToString("0." .PadRight((int)sDeator + 2,'0'))});
                                }
                            }
                            else 
                            {
                                PrcfoundRow = PrcDT.Rows.Find("P" + Convert.ToString(Math.Abs(i - Convert.ToInt16(TickCnt)) + 1));
                                

                                if (PrcfoundRow != null)
                                {
                                    PrcfoundRow[4] = (dealprice - FUTTick * i).ToString("0." .PadRight((int)sDeator + 2,'0'));
                                    PrcfoundRow[10] = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
                                    PrcfoundRow[11] = Math.Abs(i - Convert.ToInt16(TickCnt)) + 1;
                                    PrcfoundRow[12] = (dealprice - FUTTick * i).ToString("0." .PadRight((int)sDeator + 2,'0'));
                                    
                                }
                                else
                                {
                                    PrcDT.Rows.Add(new object[] {"","","","", (dealprice - FUTTick * i).ToString("0." .PadRight((int)sDeator + 2,'0')),
                                "","","","","P" + Convert.ToString(Math.Abs(i - Convert.ToInt16(TickCnt)) + 1),
			((ListItem) comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), Math.Abs(i - Convert.ToInt16(TickCnt)) + 1,(dealprice - FUTTick * i).ToString("0." .PadRight((int)sDeator + 2,'0'))});
                                }
                            }
                        }
                    }
                    if (!checkBox4.Checked)
                    {
                        PrcfoundRow = PrcDT.Rows.Find("DEAL");
                        if (PrcfoundRow == null)
                        {
                            // "{0:0." padded to sDeator+5 characters adds sDeator zeros, so
                            // sDeator 1 gives "{0:0.0}" and a dealprice of 100 shows as "100.0",
                            // the same precision as the ladder rows. Column 11 of this row is
                            // "16".
                            string PriceFomat = "{0:0." .PadRight((int)sDeator+5, '0') + "}";
                            PrcDT.Rows.Add(new object[] {"","","","", String.Format(PriceFomat,Convert.ToDouble(dealprice)),
                                "","","","","DEAL", ((ListItem) comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(),
                                "16",String.Format(PriceFomat,Convert.ToDouble(dealprice))});
                        }
                        else
                        {
                            string PriceFomat = "{0:0." .PadRight((int)sDeator+5, '0') + "}";
                            PrcfoundRow[4] = String.Format(PriceFomat,Convert.ToDouble(dealprice));
                            PrcfoundRow[12] = String.Format(PriceFomat,Convert.ToDouble(dealprice));
                        }
                    }
                    // This stamp is the reference that the 50 ms check at the top measures
                    // against.
                    DealBoTime2 = DateTime.Now;
                    
            }
            catch (Exception e)
            {
                Jalnotec.Common.EventLogs.WriteLine("[Flash]PriceUpdate err. PrcDT delete " + e.ToString());
                return;
            }
            #endregion

            // Descending on the numeric price column puts the highest prices at the top of the
            // view.
            PrcDT.DefaultView.Sort = "價格數字 desc";
            for (int i = 0; i < PrcDT.Rows.Count; i++)
            {
                // Quantities on every row whose key starts with P or D are cleared before
                // SetFivePRice writes them, so levels that left the best five show blank and the
                // derived sums start from empty cells. The summary rows keep their values.
                if (PrcDT.Rows[i][9].ToString().Substring(0, 1) == "P" || PrcDT.Rows[i][9].ToString().Substring(0, 1) == "D")
                {
                    PrcDT.Rows[i][2] = "";
                    PrcDT.Rows[i][6] = "";
                }
            }
            //--------Map 5價格揭示
            SetFivePRice();
            //--------Map 5價格揭示

            #region Ｐ視窗,小計數量
            try
            {
                    // Each total adds the five best quantities and the derived quantity of its
                    // side. If any value fails to convert, control jumps to the log line, skipping
                    // OrdersUpdate, Cal_BindGrid and the saving of the previous totals.
                    selltot = Convert.ToDouble(Best5nowdata.BestSellQuantity5) + Convert.ToDouble(Best5nowdata.BestSellQuantity4) + Convert.ToDouble(Best5nowdata.BestSellQuantity3) + Convert.ToDouble(Best5nowdata.BestSellQuantity2) + Convert.ToDouble(Best5nowdata.BestSellQuantity1) + Convert.ToDouble(Best5nowdata.DerivedSellQuantity);
                    buytot = Convert.ToDouble(Best5nowdata.BestBuyQuantity5) + Convert.ToDouble(Best5nowdata.BestBuyQuantity4) + Convert.ToDouble(Best5nowdata.BestBuyQuantity3) + Convert.ToDouble(Best5nowdata.BestBuyQuantity2) + Convert.ToDouble(Best5nowdata.BestBuyQuantity1) + Convert.ToDouble(Best5nowdata.DerivedBuyQuantity);
                
                    // The subtotal row is rewritten only when either total changed, or when pricht
                    // is false.
                    if (selltot != selltot_bef || buytot != buytot_bef||!pricht)
                    {
                        // The subtotal row is found by its 小計 label in the 商品價格 column, which is
                        // column 4; the buy total goes to column 2 and the sell total to column 6.
                        DataRow[] foundRow = PrcDT.Select("商品價格 like '%小計%'");
                        if (foundRow.Length > 0)
                        {
                            foundRow[0][2] = buytot.ToString().Trim();
                            foundRow[0][6] = selltot.ToString().Trim();
                        }
                        foundRow = null;
                    }

                    // OrdersUpdate and Cal_BindGrid run on every pass that gets this far, even
                    // when the totals are unchanged.
                    OrdersUpdate();

                Cal_BindGrid();
                // Saved only after binding, so after a failed pass the next comparison is against
                // the totals of the last successful one.
                selltot_bef = selltot;
                buytot_bef = buytot;
            }
            catch (Exception e)
            {
                Jalnotec.Common.EventLogs.WriteLine("[Flash]err. selltot,buytot error!"+e.ToString());
            }
            #endregion
        }

        /// <summary>
        /// Each best-five price is turned into text by displayValue(qb, ...) and matched exactly
        /// against column 4 with DataTable.Select. A level whose text differs from the ladder's
        /// formatting, or that lies outside the ladder, is skipped without notice. Buy quantities
        /// go to column 2 and sell quantities to column 6, overwriting whatever those cells hold.
        /// </summary>
        private void SetFivePRice()
        {
            DataRow[] bestRow;
            try
            {
                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFivePrice5).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][2] = Best5nowdata.BestBuyQuantity5.ToString().Trim();
                    }

                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFivePrice4).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][2] = Best5nowdata.BestBuyQuantity4.ToString().Trim();
                    }

                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFivePrice3).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][2] = Best5nowdata.BestBuyQuantity3.ToString().Trim();
                    }

                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFivePrice2).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][2] = Best5nowdata.BestBuyQuantity2.ToString().Trim();
                    }

                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFivePrice1).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][2] = Best5nowdata.BestBuyQuantity1.ToString().Trim();
                    }
                // The derived buy quantity is added to whatever the matching row already holds and
                // marked with a leading *. Example: a best-five quantity of 3 at that price and a
                // derived quantity of 2 give "*5"; an empty cell counts as 0. Both values go
                // through Convert.ToInt16, so each must parse as a 16-bit integer, or the catch
                // below ends the mapping.
                bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.DerivedBuyPrice).ToString() + "'");
                if (bestRow.Length > 0)
                {
                    if (bestRow[0][2].ToString().Trim() == "")
                        bestRow[0][2] = "0";
                    bestRow[0][2] = "*" + Convert.ToString(Convert.ToInt16(Best5nowdata.DerivedBuyQuantity.ToString().Trim()) + Convert.ToInt16(bestRow[0][2]));
                }

                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFiveSellPrice5).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][6] = Best5nowdata.BestSellQuantity5.ToString().Trim();
                    }

                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFiveSellPrice4).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][6] = Best5nowdata.BestSellQuantity4.ToString().Trim();
                    }

                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFiveSellPrice3).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][6] = Best5nowdata.BestSellQuantity3.ToString().Trim();
                    }

                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFiveSellPrice2).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][6] = Best5nowdata.BestSellQuantity2.ToString().Trim();
                    }

                    bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.BestFiveSellPrice1).ToString() + "'");
                    if (bestRow.Length > 0)
                    {
                        bestRow[0][6] = Best5nowdata.BestSellQuantity1.ToString().Trim();
                    }
                
                // Same summing and * marking as on the buy side, applied to column 6 with the
                // derived sell quantity.
                bestRow = PrcDT.Select("商品價格 = '" + displayValue(qb,Best5nowdata.DerivedSellPrice).ToString() + "'");
                if (bestRow.Length > 0)
                {

                    if (bestRow[0][6].ToString().Trim() == "")
                        bestRow[0][6] = "0";

                    bestRow[0][6] = "*" + Convert.ToString(Convert.ToInt16(Best5nowdata.DerivedSellQuantity.ToString().Trim()) + Convert.ToInt16(bestRow[0][6]));
                }
                
                // Reached only when every mapping succeeded; after an exception the rows keep the
                // edits made so far without AcceptChanges being called.
                PrcDT.AcceptChanges();
            }
            catch (Exception ex)
            {
                // Only this fixed message is logged; the exception details are not written.
                Jalnotec.Common.EventLogs.WriteLine("[Flash]PriceUpdate err. PrcDT mapping");
                return;
            }
            bestRow = null;
        }


        /// <summary>
        /// Columns 0 to 8 each get a LinkMouse tied to checkBox4. Click controllers are then added
        /// in mirrored pairs: columns 2 and 6, the buy and sell quantity columns filled by
        /// SetFivePRice, take LinkClickBuy and LinkClickSell; columns 1 and 7 take the order-click
        /// pair; columns 0 and 8 take the deal-click pair. Every click controller receives apLock,
        /// the lock that the conditional views of CreateColumns10 to 13 evaluate under.
        /// </summary>
        private void CreateColumns(DevAge.ComponentModel.IBoundList boundList)
		{
			
			dataGrid2.Columns[0].DataCell.AddController(new LinkMouse(checkBox4));
			dataGrid2.Columns[1].DataCell.AddController(new LinkMouse(checkBox4));
			dataGrid2.Columns[2].DataCell.AddController(new LinkMouse(checkBox4));
			dataGrid2.Columns[3].DataCell.AddController(new LinkMouse(checkBox4));
			dataGrid2.Columns[4].DataCell.AddController(new LinkMouse(checkBox4));
			dataGrid2.Columns[5].DataCell.AddController(new LinkMouse(checkBox4));
			dataGrid2.Columns[6].DataCell.AddController(new LinkMouse(checkBox4));
			dataGrid2.Columns[7].DataCell.AddController(new LinkMouse(checkBox4));
			dataGrid2.Columns[8].DataCell.AddController(new LinkMouse(checkBox4));
			
			dataGrid2.Columns[2].DataCell.AddController(new LinkClickBuy(sordFrm,numericUpDown1, checkBox2,this.FlashOrderEvent,this.qb,comboBox3,
			checkBox1,apLock,comboBox2,comboBox4,comboBox7,comboBox9,AlarmMusic2));
			dataGrid2.Columns[6].DataCell.AddController(new LinkClickSell(sordFrm,numericUpDown1,checkBox2,this.FlashOrderEvent,this.qb,comboBox3,
				checkBox1,apLock,comboBox5,comboBox6,comboBox8,comboBox9,AlarmMusic2));
            dataGrid2.Columns[1].DataCell.AddController(new LinkOrderClickBuy(ttTip,DetalhHT, this.CancelListOrderEvent,apLock, checkBox3, checkBox2,AlarmMusic3));
			dataGrid2.Columns[7].DataCell.AddController(new LinkOrderClickSell(ttTip,DetalhHT, this.CancelListOrderEvent,apLock,  checkBox3, checkBox2,AlarmMusic3));
			dataGrid2.Columns[0].DataCell.AddController(new LinkDealClickBuy(ttTip,DetalhHT,apLock, this.qb, checkBox3, fenrenoSwitch));
			dataGrid2.Columns[8].DataCell.AddController(new LinkDealClickSell(ttTip,DetalhHT,apLock,this.qb, checkBox3, fenrenoSwitch));
		}
		/// <summary>
		/// Adds one shared bold view, with the given colors and a gray border, to every column in
		/// columns; it is shown for rows that pass the evaluator. With codit "Odq", a row qualifies
		/// when Odisapr is false, Obss is non-empty and Ovolume is positive; any other codit checks
		/// that Ddisapr is false and Dvolume is positive. The (bool) casts and the decimal
		/// conversions need those fields to hold values, not DBNull.
		/// </summary>
		private void CreateColumns1(SourceGrid.DataGrid dataGrid, int rows, string codit , DataGridColumns columns, DevAge.ComponentModel.IBoundList bindList,
			string compare, Color ForColor, Color BkColor)
		{
			RectangleBorder boder1 = new RectangleBorder(new BorderLine(Color.Gray),new BorderLine(Color.Gray));
			SourceGrid.Cells.Views.Cell view1 = new SourceGrid.Cells.Views.Cell();
			view1.Font = new Font(dataGrid.Font, FontStyle.Bold);
			view1.BackColor = BkColor;
			view1.ForeColor = ForColor;
			view1.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
			view1.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
			view1.Border = boder1;
			SourceGrid.Conditions.ConditionView cond1 = new SourceGrid.Conditions.ConditionView(view1);
			cond1.EvaluateFunction = delegate(DataGridColumn column, int gridRow, object itemRow)
			{
                DataRowView bound = itemRow as DataRowView;
                if (codit == "Odq")
                {
                    if ((bool)bound["Odisapr"] == false && bound["Obss"].ToString() != "" && Convert.ToDecimal(bound["Ovolume"]) > 0)
                        return true;
                    else
                        return false;
                }
                else
                {
                    if ((bool)bound["Ddisapr"] == false && Convert.ToDecimal(bound["Dvolume"]) > 0)
                        return true;
                    else
                        return false;
                }
        	};

			for(int i=0;i<columns.Count;i++)
			{
				
				DataGridColumn col = columns[i];
				
				col.Conditions.Add(cond1);
				
			}
		}

		#region 划線
		/// <summary>
		/// Styles a row whose column 4 parses to the same double as dealprice and that has a buy
		/// quantity but no sell quantity. CreateColumns11 and 12 test the same price with the other
		/// two cases, sell only and neither, so for a given row at most one of the three matches; a
		/// row with both quantities matches none.
		/// </summary>
		private void CreateColumns10(SourceGrid.DataGrid dataGrid, int rows, int codit , DataGridColumns columns, DevAge.ComponentModel.IBoundList bindList,
			string compare, Color ForColor, Color BkColor)
		{
			RectangleBorder boder1 = new RectangleBorder(new BorderLine(Color.Gray),new BorderLine(Color.Gray));
			SourceGrid.Cells.Views.Cell view1 = new SourceGrid.Cells.Views.Cell();
			view1.Font = new Font(dataGrid.Font, FontStyle.Bold);
			view1.BackColor = BkColor;
			view1.ForeColor = ForColor;
			view1.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
			view1.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
			view1.Border = boder1;
			SourceGrid.Conditions.ConditionView cond1 = new SourceGrid.Conditions.ConditionView(view1);
			cond1.EvaluateFunction = delegate(DataGridColumn column, int gridRow, object itemRow)
				{
                    // apLock is the same object handed to the click controllers in CreateColumns.
                    lock (apLock)
                    {
                        // A direct cast: an itemRow of another type throws, while null passes
                        // through and fails the test.
                        DataRowView bound = (DataRowView)itemRow;
                        // A comparison is made only when column 4 holds a number, so blanked
                        // out-of-limit rows and the summary rows are never highlighted.
                        double cellPrice;
                        if (bound != null && Convert.ToString(bound[4]).Trim() != "" && double.TryParse(Convert.ToString(bound[4]).Trim(), out cellPrice) && cellPrice == Convert.ToDouble(dealprice.ToString().Trim())
                                && (Convert.ToString(bound[2]).Trim() != "" && Convert.ToString(bound[6]).Trim() == ""))
                            return true;
                        else
                            return false;
                    }

				};
			
			for(int i=0;i<columns.Count;i++)
			{
				
				DataGridColumn col = columns[i];
				
				col.Conditions.Add(cond1);
				
			}
		}
		/// <summary>
		/// Same test as CreateColumns10 with the sides swapped: the row at the deal price matches
		/// when column 2 is empty and column 6 is not.
		/// </summary>
		private void CreateColumns11(SourceGrid.DataGrid dataGrid, int rows, int codit , DataGridColumns columns, DevAge.ComponentModel.IBoundList bindList,
			string compare, Color ForColor, Color BkColor)
		{
			RectangleBorder boder1 = new RectangleBorder(new BorderLine(Color.Gray),new BorderLine(Color.Gray));
			SourceGrid.Cells.Views.Cell view1 = new SourceGrid.Cells.Views.Cell();
			view1.Font = new Font(dataGrid.Font, FontStyle.Bold);
			view1.BackColor = BkColor;
			view1.ForeColor = ForColor;
			view1.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
			view1.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
			view1.Border = boder1;
			SourceGrid.Conditions.ConditionView cond1 = new SourceGrid.Conditions.ConditionView(view1);
			cond1.EvaluateFunction = delegate(DataGridColumn column, int gridRow, object itemRow)
			{
                lock (apLock)
                {
                    DataRowView bound = (DataRowView)itemRow;
                    double cellPrice;
                    // Exact double equality: the DEAL row's text is dealprice rounded to sDeator
                    // decimals, so it matches only when dealprice has no more decimals than that.
                    // For example, with sDeator 1, a dealprice of 100.25 is stored as "100.3" and
                    // the row never matches.
                    if (bound != null && Convert.ToString(bound[4]).Trim() != "" && double.TryParse(Convert.ToString(bound[4]).Trim(), out cellPrice) && cellPrice == Convert.ToDouble(dealprice.ToString().Trim())
                            && (Convert.ToString(bound[2]).Trim() == "" && Convert.ToString(bound[6]).Trim() != ""))
                        return true;
                    else
                        return false;
                }

        	};
			
			for(int i=0;i<columns.Count;i++)
			{
				
				DataGridColumn col = columns[i];
				
				col.Conditions.Add(cond1);
				
			}
		}
		/// <summary>
		/// Third case: the row at the deal price has neither a buy nor a sell quantity.
		/// </summary>
		private void CreateColumns12(SourceGrid.DataGrid dataGrid, int rows, int codit , DataGridColumns columns, DevAge.ComponentModel.IBoundList bindList,
			string compare, Color ForColor, Color BkColor)
		{
			RectangleBorder boder1 = new RectangleBorder(new BorderLine(Color.Gray),new BorderLine(Color.Gray));
			SourceGrid.Cells.Views.Cell view1 = new SourceGrid.Cells.Views.Cell();
			view1.Font = new Font(dataGrid.Font, FontStyle.Bold);
			view1.BackColor = BkColor;
			view1.ForeColor = ForColor;
			view1.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
			view1.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
			view1.Border = boder1;
			SourceGrid.Conditions.ConditionView cond1 = new SourceGrid.Conditions.ConditionView(view1);
			cond1.EvaluateFunction = delegate(DataGridColumn column, int gridRow, object itemRow)
			{
                lock (apLock)
                {
                    DataRowView bound = (DataRowView)itemRow;
                    double cellPrice;
                    if (bound != null && Convert.ToString(bound[4]).Trim() != "" && double.TryParse(Convert.ToString(bound[4]).Trim(), out cellPrice) && cellPrice == Convert.ToDouble(dealprice.ToString().Trim())
                            && (Convert.ToString(bound[2]).Trim() == "" && Convert.ToString(bound[6]).Trim() == ""))
                        return true;
                    else
                        return false;
                }
			};
			
			for(int i=0;i<columns.Count;i++)
			{
				
				DataGridColumn col = columns[i];
				
				col.Conditions.Add(cond1);
				
			}
		}
		#endregion
		/// <summary>
		/// The evaluator is true for every non-null row, so the bold, right-aligned, gray-bordered
		/// view applies to all rows of the given columns.
		/// </summary>
		private void CreateColumns13(SourceGrid.DataGrid dataGrid, int rows, string codit, int codit2, DataGridColumns columns, DevAge.ComponentModel.IBoundList bindList,
			Color bkColor, Color forColor)
		{
			RectangleBorder boder1 = new RectangleBorder(new BorderLine(Color.Gray),new BorderLine(Color.Gray));
			SourceGrid.Cells.Views.Cell view1 = new SourceGrid.Cells.Views.Cell();
			view1.Font = new Font(dataGrid.Font, FontStyle.Bold);
			view1.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
			view1.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
			view1.Border = boder1;
			SourceGrid.Conditions.ConditionView cond1 = new SourceGrid.Conditions.ConditionView(view1);
			cond1.EvaluateFunction = delegate(DataGridColumn column, int gridRow, object itemRow)
			{
			    lock (apLock)
			    {
			        DataRowView bound = (DataRowView)itemRow;
			        return bound != null;
			    }
			};
		    
			for(int i=0;i<columns.Count;i++)
			{
				
				DataGridColumn col = columns[i];
				
				col.Conditions.Add(cond1);
				
			}
		}
	}
}
