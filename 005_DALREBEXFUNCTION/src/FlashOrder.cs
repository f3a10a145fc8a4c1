/*
 * Runs a price-ladder order panel. The CreateColumns builders attach conditional cell views to
 * grid columns, and each view restyles a row when a test on its DataRowView passes, such as its
 * column 4 price matching the upbound, downbound or dealprice field. DoPrcChange3 and DoPrcChange2
 * take header and tick packets for the contract chosen in comboBox3 and store the reference price,
 * bounds, tick step, decimal count and last price in fields. button6_Click_1 and button8_Click
 * read those fields to shift the PrcDT ladder one tick up or down, then call Cal_BindGrid,
 * SetFivePRice and OrdersUpdate in that order. Every row test runs inside lock (apLock), and a
 * bound of 0 turns off its limit check in the shift buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Net;//For DirectReply
using PacketFormat.Define;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Client;
using Jalnotec.Messages;

//Sourcegrid
using SourceGrid.Extensions;
using SourceGrid.DataGridModel;
using SourceGrid;
using SourceGrid.Conditions;
using SourceGrid.Selection;
using System.Drawing.Drawing2D;
using SourceGrid.Cells.Views;
using SourceLibrary;

namespace DALREBEX.FUNCTION
{
    public partial class Flash : System.Windows.Forms.UserControl
    {

        #region Event Handler介面

        /// <summary>
        /// Builds one bold, centered, gray-bordered view in the given colors and adds the same
        /// ConditionView to every column, so a matching row takes the view across the whole row,
        /// not only in the price cell. The test reads the upbound field each time it is evaluated,
        /// so a later DoPrcChange3 update moves the highlight without rebuilding the columns.
        /// </summary>
        private void CreateColumns14(SourceGrid.DataGrid dataGrid, int rows, int codit, DataGridColumns columns,
      DevAge.ComponentModel.IBoundList bindList, string compare, Color ForColor, Color BkColor)
        {
            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(
                new DevAge.Drawing.BorderLine(Color.Gray),
                new DevAge.Drawing.BorderLine(Color.Gray));

            SourceGrid.Cells.Views.Cell viewProgressBar =
               new SourceGrid.Cells.Views.Cell();
            viewProgressBar.Font = new Font(dataGrid.Font, FontStyle.Bold);
            viewProgressBar.BackColor = BkColor;
            viewProgressBar.ForeColor = ForColor;
            viewProgressBar.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            viewProgressBar.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            viewProgressBar.Border = border;


            ConditionView conditionProgressBar =
                new ConditionView(viewProgressBar);
            conditionProgressBar.EvaluateFunction =
                delegate(DataGridColumn column, int gridRow, object itemRow)
                {
                    DataRowView row;
                    lock (apLock)
                    {
                        row = (DataRowView)itemRow;
                        return row != null &&
                            Convert.ToString(row[Convert.ToInt16(4)]).Trim() != "" && Convert.ToDouble(Convert.ToString(row[Convert.ToInt16(4)]).Trim()) == Convert.ToDouble(upbound.ToString().Trim());
                    }
                };

            for (int i = 0; i < columns.Count; i++)
            {
                DataGridColumn col = columns[i];
                col.Conditions.Add(conditionProgressBar);
            }
        }

        /// <summary>
        /// Same view and column wiring as CreateColumns14, but the row test compares column 4 with
        /// the downbound field, the lower bound that button8_Click refuses to move below.
        /// </summary>
        private void CreateColumns15(SourceGrid.DataGrid dataGrid, int rows, int codit, DataGridColumns columns,
      DevAge.ComponentModel.IBoundList bindList, string compare, Color ForColor, Color BkColor)
        {
            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(
                new DevAge.Drawing.BorderLine(Color.Gray),
                new DevAge.Drawing.BorderLine(Color.Gray));

            SourceGrid.Cells.Views.Cell viewProgressBar =
               new SourceGrid.Cells.Views.Cell();
            viewProgressBar.Font = new Font(dataGrid.Font, FontStyle.Bold);
            viewProgressBar.BackColor = BkColor;
            viewProgressBar.ForeColor = ForColor;
            viewProgressBar.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            viewProgressBar.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            viewProgressBar.Border = border;


            ConditionView conditionProgressBar =
                new ConditionView(viewProgressBar);
            // A downbound of 0, which DoPrcChange3 stores when the header carries none, matches
            // only a row whose column 4 parses to exactly 0.
            conditionProgressBar.EvaluateFunction =
                delegate(DataGridColumn column, int gridRow, object itemRow)
                {
                    DataRowView row;
                    lock (apLock)
                    {
                        row = (DataRowView)itemRow;
                        return
                           row != null &&
                           Convert.ToString(row[Convert.ToInt16(4)]).Trim() != "" && Convert.ToDouble(Convert.ToString(row[Convert.ToInt16(4)]).Trim()) == Convert.ToDouble(downbound.ToString().Trim());
                    }
                };

            for (int i = 0; i < columns.Count; i++)
            {
                DataGridColumn col = columns[i];
                col.Conditions.Add(conditionProgressBar);
            }
        }

        /// <summary>
        /// Same wiring again, with the row test comparing column 4 against the dealprice field.
        /// DoPrcChange2 overwrites that field on every trade, and DoPrcChange3 seeds it with
        /// refprice while it is still 0, so the styled row follows the latest trade price.
        /// </summary>
        private void CreateColumns16(SourceGrid.DataGrid dataGrid, int rows, int codit, DataGridColumns columns,
    DevAge.ComponentModel.IBoundList bindList, string compare, Color ForColor, Color BkColor)
        {
            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(
                new DevAge.Drawing.BorderLine(Color.Gray),
                new DevAge.Drawing.BorderLine(Color.Gray));

            SourceGrid.Cells.Views.Cell viewProgressBar =
               new SourceGrid.Cells.Views.Cell();
            viewProgressBar.Font = new Font(dataGrid.Font, FontStyle.Bold);
            viewProgressBar.BackColor = BkColor;
            viewProgressBar.ForeColor = ForColor;
            viewProgressBar.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            viewProgressBar.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            viewProgressBar.Border = border;

            ConditionView conditionProgressBar =
                new ConditionView(viewProgressBar);
            conditionProgressBar.EvaluateFunction =
                delegate(DataGridColumn column, int gridRow, object itemRow)
                {
                    DataRowView row;
                    lock (apLock)
                    {
                        row = (DataRowView)itemRow;
                        return

                           row != null &&
                           Convert.ToString(row[Convert.ToInt16(4)]).Trim() != "" && Convert.ToDouble(Convert.ToString(row[Convert.ToInt16(4)]).Trim()) == Convert.ToDouble(dealprice.ToString().Trim());
                    }
                };

            for (int i = 0; i < columns.Count; i++)
            {
                DataGridColumn col = columns[i];
                col.Conditions.Add(conditionProgressBar);
            }
        }

        /// <summary>
        /// Builds a right-aligned view, unlike the centered ones, and picks the row test by the
        /// captured compare string. "GT" and "LT" are matched case-sensitively, and any other
        /// value, null included, selects the middle band.
        /// </summary>
        private void CreateColumns9(SourceGrid.DataGrid dataGrid, int rows, string codit, DataGridColumns columns,
           DevAge.ComponentModel.IBoundList bindList, string compare, Color ForColor, Color BkColor)
        {
            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(
                new DevAge.Drawing.BorderLine(Color.Gray),
                new DevAge.Drawing.BorderLine(Color.Gray));

            SourceGrid.Cells.Views.Cell viewProgressBar =
               new SourceGrid.Cells.Views.Cell();
            viewProgressBar.Font = new Font(dataGrid.Font, FontStyle.Bold);
            viewProgressBar.BackColor = BkColor;
            viewProgressBar.ForeColor = ForColor;
            viewProgressBar.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
            viewProgressBar.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            viewProgressBar.Border = border;

            ConditionView conditionProgressBar =
                new ConditionView(viewProgressBar);

            conditionProgressBar.EvaluateFunction =
                delegate(DataGridColumn column, int gridRow, object itemRow)
                {
                    DataRowView row;
                    int ColIndex = 4;
                    // Bands on column 4: "GT" matches 2 or more, so 2 and 2.5 pass. "LT" matches
                    // -2 or less, so -2 passes. The else branch matches strictly between them, so
                    // 1.9 passes but 2 does not. Together the three bands cover every number once.
                    if (compare == "GT")
                    {
                        lock (apLock)
                        {
                            row = (DataRowView)itemRow;
                            return
                               row != null &&
                               Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim() != "" &&
                               Convert.ToDouble(Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim()) >= 2;
                        }
                    }

                    else if (compare == "LT")
                    {
                        lock (apLock)
                        {
                            row = (DataRowView)itemRow;
                            return
                               row != null &&
                               Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim() != "" &&
                               Convert.ToDouble(Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim()) <= -2;
                        }
                    }
                    else
                    {
                        lock (apLock)
                        {
                            row = (DataRowView)itemRow;
                            return
                                row != null &&
                                Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim() != "" &&
                                Convert.ToDouble(Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim()) > -2
                                && Convert.ToDouble(Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim()) < 2;
                        }
                    }
                };

            for (int i = 0; i < columns.Count; i++)
            {
                DataGridColumn col = columns[i];
                col.Conditions.Add(conditionProgressBar);
            }
        }

        /// <summary>
        /// Styles the row whose column 9 text, minus its first character, equals the decimal text
        /// of rows + rows. The shift buttons keep keys of the form "P" + number in column 9.
        /// </summary>
        private void CreateColumns4(SourceGrid.DataGrid dataGrid, int rows, string codit, DataGridColumns columns,
        DevAge.ComponentModel.IBoundList bindList, Color bkColor, Color forColor)
        {
            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(
                new DevAge.Drawing.BorderLine(Color.Gray),
                new DevAge.Drawing.BorderLine(Color.Gray));

            SourceGrid.Cells.Views.Cell viewProgressBar =
               new SourceGrid.Cells.Views.Cell();
            viewProgressBar.Font = new Font(dataGrid.Font, FontStyle.Bold);
            viewProgressBar.BackColor = bkColor;
            viewProgressBar.ForeColor = forColor;
            viewProgressBar.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            viewProgressBar.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            viewProgressBar.Border = border;


            ConditionView conditionProgressBar =
                new ConditionView(viewProgressBar);
            conditionProgressBar.EvaluateFunction =
                delegate(DataGridColumn column, int gridRow, object itemRow)
                {
                    DataRowView row;
                    int ColIndex = 9;
                    lock (apLock)
                    {
                        row = (DataRowView)itemRow;
                        // Example: rows = 5 gives the target "10", so the key "P10" matches and
                        // "P1" does not. Convert.ToInt16 throws OverflowException if rows is above
                        // 32767. The blank check keeps Substring(1) away from an empty string.
                        return
                           row != null &&
                           Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim() != "" && Convert.ToString(row[Convert.ToInt16(ColIndex)]).Substring(1) == Convert.ToString(Convert.ToInt16(rows) + Convert.ToInt16(rows));
                    }
                };

            for (int i = 0; i < columns.Count; i++)
            {
                DataGridColumn col = columns[i];
                col.Conditions.Add(conditionProgressBar);
            }

        }

        /// <summary>
        /// Styles rows that have a non-blank column 4 and whose "codit" column plus codit2 is less
        /// than rows. The string parameter codit plays no part; the test reads the row's own
        /// "codit" column.
        /// </summary>
        private void CreateColumns6(SourceGrid.DataGrid dataGrid, int rows, string codit, int codit2, DataGridColumns columns,
        DevAge.ComponentModel.IBoundList bindList, Color bkColor, Color forColor)
        {
            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(
                new DevAge.Drawing.BorderLine(Color.Gray),
                new DevAge.Drawing.BorderLine(Color.Gray));

            SourceGrid.Cells.Views.Cell viewProgressBar =
               new SourceGrid.Cells.Views.Cell();
            viewProgressBar.Font = new Font(dataGrid.Font, FontStyle.Bold);
            viewProgressBar.BackColor = bkColor;
            viewProgressBar.ForeColor = forColor;
            viewProgressBar.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            viewProgressBar.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            viewProgressBar.Border = border;


            ConditionView conditionProgressBar =
                new ConditionView(viewProgressBar);
            conditionProgressBar.EvaluateFunction =
                delegate(DataGridColumn column, int gridRow, object itemRow)
                {
                    DataRowView row;
                    int ColIndex = 4;

                    lock (apLock)
                    {
                        row = (DataRowView)itemRow;
                        // Example: a row with codit 3, codit2 = 2 and rows = 6 gives 3 + 2 = 5 <
                        // 6, which matches. A row codit of 4 gives 6 < 6, which does not.
                        return
                           row != null &&
                           Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim() != "" && Convert.ToInt16(row["codit"]) + Convert.ToInt16(codit2) < Convert.ToInt16(rows);
                    }
                };

            for (int i = 0; i < columns.Count; i++)
            {
                DataGridColumn col = columns[i];
                col.Conditions.Add(conditionProgressBar);
            }

        }

        /// <summary>
        /// Styles rows whose column 4 price differs from the value in the row's own "dealprice"
        /// column. This differs from CreateColumns16, which compares against the dealprice field.
        /// </summary>
        private void CreateColumns7(SourceGrid.DataGrid dataGrid, int rows, string codit, int codit2, DataGridColumns columns,
        DevAge.ComponentModel.IBoundList bindList, Color bkColor, Color forColor)
        {
            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(
                new DevAge.Drawing.BorderLine(Color.Gray),
                new DevAge.Drawing.BorderLine(Color.Gray));

            SourceGrid.Cells.Views.Cell viewProgressBar =
               new SourceGrid.Cells.Views.Cell();
            viewProgressBar.Font = new Font(dataGrid.Font, FontStyle.Bold);
            viewProgressBar.BackColor = bkColor;
            viewProgressBar.ForeColor = forColor;
            viewProgressBar.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            viewProgressBar.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            viewProgressBar.Border = border;


            ConditionView conditionProgressBar =
                new ConditionView(viewProgressBar);
            conditionProgressBar.EvaluateFunction =
                delegate(DataGridColumn column, int gridRow, object itemRow)
                {
                    DataRowView row;
                    int ColIndex = 4;

                    lock (apLock)
                    {
                        row = (DataRowView)itemRow;
                        return
                           row != null &&
                           Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim() != "" && Convert.ToDouble(Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim()) != Convert.ToDouble(row["dealprice"]);
                    }
                };

            for (int i = 0; i < columns.Count; i++)
            {
                DataGridColumn col = columns[i];
                col.Conditions.Add(conditionProgressBar);
            }

        }

        /// <summary>
        /// Styles rows where the "codit" column plus codit2 equals 0. Unlike the other tests, this
        /// one does not require a non-blank column 4.
        /// </summary>
        private void CreateColumns8(SourceGrid.DataGrid dataGrid, int rows, string codit, int codit2, DataGridColumns columns,
    DevAge.ComponentModel.IBoundList bindList, Color bkColor, Color forColor)
        {
            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(
                new DevAge.Drawing.BorderLine(Color.Gray),
                new DevAge.Drawing.BorderLine(Color.Gray));

            SourceGrid.Cells.Views.Cell viewProgressBar =
               new SourceGrid.Cells.Views.Cell();
            viewProgressBar.Font = new Font(dataGrid.Font, FontStyle.Bold);
            viewProgressBar.BackColor = bkColor;
            viewProgressBar.ForeColor = forColor;
            viewProgressBar.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            viewProgressBar.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            viewProgressBar.Border = border;


            ConditionView conditionProgressBar =
                new ConditionView(viewProgressBar);
            conditionProgressBar.EvaluateFunction =
                delegate(DataGridColumn column, int gridRow, object itemRow)
                {
                    DataRowView row;
                    lock (apLock)
                    {
                        row = (DataRowView)itemRow;
                        // Example: with codit2 = 3, only rows whose codit is -3 match. With codit2
                        // = 0, the match is the row whose codit is 0.
                        return
                           row != null &&
                           Convert.ToInt16(row["codit"]) + Convert.ToInt16(codit2) == 0;
                    }
                };

            for (int i = 0; i < columns.Count; i++)
            {
                DataGridColumn col = columns[i];
                col.Conditions.Add(conditionProgressBar);
            }

        }

        /// <summary>
        /// Like the other builders except that no bold Font is set, so the view keeps its default
        /// font. The row test matches when TickSize equals the step that the PriC price band
        /// implies and codit is at least TickCnt + TickCnt.
        /// </summary>
        private void CreateColumns5(SourceGrid.DataGrid dataGrid, int rows, string codit, DataGridColumns columns,
        DevAge.ComponentModel.IBoundList bindList, Color bkColor, Color forColor)
        {
            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(
                new DevAge.Drawing.BorderLine(Color.Gray),
                new DevAge.Drawing.BorderLine(Color.Gray));

            SourceGrid.Cells.Views.Cell viewProgressBar =
               new SourceGrid.Cells.Views.Cell();
            viewProgressBar.BackColor = bkColor;
            viewProgressBar.ForeColor = forColor;
            viewProgressBar.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            viewProgressBar.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            viewProgressBar.Border = border;


            ConditionView conditionProgressBar =
                new ConditionView(viewProgressBar);
            conditionProgressBar.EvaluateFunction =
                delegate(DataGridColumn column, int gridRow, object itemRow)
                {
                    DataRowView row;
                    int ColIndex = 4;

                    lock (apLock)
                    {
                        row = (DataRowView)itemRow;
                        // Bands: PriC under 5 gives 0.01, [5,10) gives 0.05, [10,100) gives 0.1,
                        // [100,500) gives 0.5, [500,1000) gives 1, and 1000 or more gives 5.
                        // Example: PriC 120 and TickSize "0.5" pass the first part, and with
                        // TickCnt 5 the row's codit must be 10 or more.
                        return
                           row != null &&
                           Convert.ToString(row[Convert.ToInt16(ColIndex)]).Trim() != "" && Convert.ToDouble(Convert.ToString(row["TickSize"]).Trim()) == (
                            (Convert.ToDouble(row["PriC"]) < 5 ? 0.01 :
                            (Convert.ToDouble(row["PriC"]) >= 5 && Convert.ToDouble(row["PriC"]) < 10) ? 0.05 :
                            (Convert.ToDouble(row["PriC"]) >= 10 && Convert.ToDouble(row["PriC"]) < 100) ? 0.1 :
                            (Convert.ToDouble(row["PriC"]) >= 100 && Convert.ToDouble(row["PriC"]) < 500) ? 0.5 :
                            (Convert.ToDouble(row["PriC"]) >= 500 && Convert.ToDouble(row["PriC"]) < 1000) ? 1 : 5)
                           ) && Convert.ToInt16(row["codit"]) >= Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt);
                    }
                };

            for (int i = 0; i < columns.Count; i++)
            {
                DataGridColumn col = columns[i];
                col.Conditions.Add(conditionProgressBar);
            }

        }

        /// <summary>
        /// Handles a tick packet for the contract picked in comboBox3 and returns early if the
        /// sender belongs to another commodity or settlement month. On a match it updates
        /// dealprice, its backup, the time of the update and the decimal count, recomputes the TXO
        /// tick step, and widens PriHigh and PriLow.
        /// </summary>
        private void DoPrcChange2(Jalnotec.Stocks.QuotationBoard senderQB, PacketFormat.Define.Response.User_K_Line nowdata)
        {
            label2.Text = "";
            // The selected item's ID is split on commas; index 1 is compared with the commodity
            // ID, and indexes 2 and 3 build the year and month. This runs before the try block, so
            // with no selection (SelectedIndex -1) the Items indexer throws to the caller.
            string[] Option = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
            string IDKey = Option[1].ToString();



            if (IDKey != senderQB.fKey.StringCommodityID)
            {
                return;
            }
            string m_SecuritiesID = senderQB.fKey.StringCommodityID;
            // The year goes through FutureKey.SettlementADYear as the board's SettingDate does,
            // then the month is padded to 2: "7" and "3" give "2027" + "03" = "202703". This must
            // match senderQB.SettingDate exactly.
            string LYear = Jalnotec.Stocks.FutureKey.SettlementADYear(Option[2]).ToString("0000");
            string LMon = Option[3].ToString().PadLeft(2, '0');

            if (LYear + LMon != senderQB.SettingDate)
                return;


            try
            {

                // The raw price is scaled through displayValue with the qb field's board. sDeator
                // keeps the board's Denominator, which the shift buttons use as the number of
                // decimals when formatting prices.
                dealprice = Convert.ToDouble(displayValue(qb, nowdata.Price));
                dealprice_bk = dealprice;
                DealBoTime1 = DateTime.Now;
                sDeator = qb.Denominator;


                // Only TXO recomputes the tick step from the new price through FITtick; other
                // commodities keep the FUTTick that DoPrcChange3 took from the header's jumpprice.
                if (m_SecuritiesID == "TXO")
                {
                    FUTTick = sFunctions.FITtick(m_SecuritiesID, gtick, dealprice);
                }

                if (dealprice > Convert.ToDouble(PriHigh))
                    PriHigh = dealprice.ToString("n");

                if (dealprice < Convert.ToDouble(PriLow))
                    PriLow = dealprice.ToString("n");

                double diffPrice = Math.Abs(dealprice - refprice);
                double diffRatio = ((dealprice - refprice) / refprice);
                StkOption = senderQB.fKey.StringOption.ToString();
            }

            catch (Exception ex)
            {
                // Any conversion failure is logged and the method returns, so sizechk is not set
                // by a failed packet.
                EventLogs.WriteLine("DoPrcChange2 Exception : " + ex.Message);
                return;
            }

            // sizechk becomes true after the first packet that gets through the try block and
            // stays true.
            if (!sizechk)
            {
                sizechk = true;
            }
        }

        /// <summary>
        /// Handles a header packet for the selected contract, using the same comboBox3 and
        /// settlement-month filter as DoPrcChange2. It stores the scaled reference price, the two
        /// bounds, the decimal count and the tick step, then sets chkrefprc.
        /// </summary>
        private void DoPrcChange3(Jalnotec.Stocks.QuotationBoard senderQB, PacketFormat.Define.Response.User_Wave_Head headdata)
        {

            label2.Text = "";
            string[] Option = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
            string IDKey = Option[1].ToString();

            if (IDKey != senderQB.fKey.StringCommodityID)
            {
                return;
            }

            string m_SecuritiesID = senderQB.fKey.StringCommodityID;
            string LYear = Jalnotec.Stocks.FutureKey.SettlementADYear(Option[2]).ToString("0000");
            string LMon = Option[3].ToString().PadLeft(2, '0');

            if (LYear + LMon != senderQB.SettingDate)
                return;


            try
            {

                // 參考價(前一工作日收盤價)--------------
                refprice = Convert.ToDouble(displayValue(qb, headdata.refprice));
                // dealprice is still 0 before any tick has arrived, so the reference price stands
                // in for it and for its backup. This gives CreateColumns16 and the shift buttons a
                // price to work from.
                if (dealprice == 0)
                {
                    dealprice = refprice;
                    dealprice_bk = refprice;
                }

                // A raw bound of 0 is kept as 0 without scaling. Both shift buttons test bound !=
                // 0, so a zero bound leaves that direction with no limit.
                if (headdata.upbound == 0)
                    upbound = 0;
                else
                    upbound = Convert.ToDouble(displayValue(qb, headdata.upbound));
                if (headdata.downbound == 0)
                    downbound = 0;
                else
                    downbound = Convert.ToDouble(displayValue(qb, headdata.downbound));

                sDeator = qb.Denominator;

                // TXO derives its step from refprice through FITtick, and every other commodity
                // uses the scaled jumpprice from the header. DoPrcChange2 later refreshes the TXO
                // step from trade prices.
                if (m_SecuritiesID == "TXO")
                {
                    FUTTick = sFunctions.FITtick(m_SecuritiesID, gtick, refprice);
                }
                else
                {
                    FUTTick = Convert.ToDouble(displayValue(qb, headdata.jumpprice));
                }

                // chkrefprc is set only when every conversion above succeeded; an exception
                // returns before it.
                chkrefprc = true;
            }

            catch (Exception ex)
            {
                EventLogs.WriteLine("DoPrcChange3 Exception : " + ex.Message);
                return;
            }
        }

        #endregion


        #region  windows code

        /// <summary>
        /// The quantity buttons write fixed texts 1, 5, 10, 15 and 20. Clearing first means the
        /// second assignment always changes the text, even when the box already held that value.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            numericUpDown1.Text = "";
            numericUpDown1.Text = "1";
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            numericUpDown1.Text = "";
            numericUpDown1.Text = "5";
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            numericUpDown1.Text = "";
            numericUpDown1.Text = "10";
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            numericUpDown1.Text = "";
            numericUpDown1.Text = "15";
        }

        private void button5_Click(object sender, System.EventArgs e)
        {
            numericUpDown1.Text = "";
            numericUpDown1.Text = "20";
        }

        #endregion

        /// <summary>
        /// Shifts the price ladder up one tick. It finds the highest filled slot, checks the new
        /// price against upbound, handles the DEAL row, then drops P1, renames P2..Pn down by one
        /// and adds the new top price as Pn, where n = TickCnt + TickCnt.
        /// </summary>
        private void button6_Click_1(object sender, System.EventArgs e)
        {
            try
            {
                // pricht stays true while PrcDT is being rewritten and is cleared before the
                // refresh calls. Because the catch only logs, an exception leaves pricht true and
                // skips the refresh.
                checkBox4.Checked = true;
                pricht = true;
                bool chklimit = true;
                double pUp = 0;

                // Scans from the highest key down, skipping missing rows and rows with a blank
                // price. pUp is the first price found, or 0 if none is found. Example: TickCnt 5
                // checks P10 down to P1.
                for (int i = Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt); i > 0; i--)
                {
                    PrcfoundRow = PrcDT.Rows.Find("P" + i);
                    if (PrcfoundRow == null)
                    {

                    }
                    else
                    {
                        if (PrcfoundRow[4].ToString().Trim() == "")
                        {

                        }
                        else
                        {
                            pUp = Convert.ToDouble(PrcfoundRow[4].ToString());
                            break;
                        }
                    }


                }


                // The new top price is rounded through a format built from sDeator. sDeator 2 pads
                // "0." to "0.00", so 104.5 + 0.5 becomes "105.00" and then 105. Rounding this way
                // removes floating noise before the exact comparisons below. A nonzero upbound
                // below that price stops the shift.
                if (Convert.ToDouble((pUp + FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0'))) > upbound && upbound != 0)
                {
                    return;
                }


                double pDeal = 0, pdUp = 0;
                //先找尋錨定
                PrcfoundRow = PrcDT.Rows.Find("DEAL");
                if (PrcfoundRow != null)
                {
                    pDeal = Convert.ToDouble(PrcfoundRow[4].ToString().Trim());
                }


                //Step1 position 調整
                if (PrcfoundRow != null)
                {

                    if (Convert.ToDouble(PrcfoundRow[4].ToString()) == upbound && Convert.ToDouble((pUp + FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0'))) >= upbound)
                    {
                        //到達漲停板不異動
                        return;
                    }

                    // If the DEAL row already holds the price the new slot will get, DEAL is
                    // removed so that price does not appear twice. Its row is gone, so the later
                    // Find of "DEAL" returns null and the shift still happens.
                    if (Convert.ToDouble(PrcfoundRow[4].ToString().Trim()) == Convert.ToDouble((pUp + FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0'))))
                    {
                        PrcfoundRow.Delete();
                        PrcDT.AcceptChanges();
                    }

                    //找尋上一檔，若有小於DEAL 刪除DEAL 欄位
                    for (int i = 0; i < Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt); i++)
                    {
                        PrcfoundRow = PrcDT.Rows.Find("P" + i);
                        if (PrcfoundRow == null)
                        {

                        }
                        else
                        {
                            if (PrcfoundRow[4].ToString().Trim() == "")
                            {

                            }
                            else
                            {
                                pdUp = Convert.ToDouble(PrcfoundRow[4].ToString());
                                break;
                            }
                        }
                    }

                    // pdUp is the lowest filled slot price, found by the ascending scan above.
                    // When DEAL sits at or below it, DEAL is deleted instead, and chklimit = false
                    // skips the slot shift for this click.
                    PrcfoundRow = PrcDT.Rows.Find("DEAL");
                    if (PrcfoundRow != null)
                    {
                        if (pDeal <= pdUp)
                        {
                            PrcfoundRow.Delete();
                            PrcDT.AcceptChanges();
                            chklimit = false;
                        }
                    }
                }


                // Example: with TickCnt 5, P1..P10 at 100.0..104.5 and FUTTick 0.5, this branch
                // deletes P1 (100.0), renames P2..P10 to P1..P9 and adds P10 at 105.0, so the
                // window moves up one tick.
                if (chklimit)
                {
                    PrcfoundRow = PrcDT.Rows.Find("P1");
                    if (PrcfoundRow != null)
                    {
                        PrcfoundRow.Delete();
                        PrcDT.AcceptChanges();
                    }


                    // The renames go in ascending order, so each target name has already been
                    // freed by the delete or by the previous rename, and no two rows share a
                    // column 9 name at any step.
                    for (int i = 2; i <= Convert.ToDouble(Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt)); i++)
                    {
                        PrcfoundRow = PrcDT.Rows.Find("P" + i);
                        if (PrcfoundRow == null)
                        {

                        }
                        else
                        {
                            PrcfoundRow[9] = "P" + (i - 1);
                            PrcDT.AcceptChanges();
                        }
                    }


                    // The new row carries the price in columns 4 and 12, its key in column 9 and
                    // the selected comboBox3 ID text in column 10; all other cells are blank.
                    PrcDT.Rows.Add(new Object[] { "", "", "", "", (pUp + FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0')), "", "", "", "", "P" + Convert.ToString(Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt)), ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), "", (pUp + FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0'))});
                }


                // The refresh order is fixed: the grid is rebuilt from PrcDT first, then
                // SetFivePRice and OrdersUpdate run against it.
                pricht = false;
                Cal_BindGrid();
                SetFivePRice();
                OrdersUpdate();
                chklimit = true;
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash]上移 Exception : " + ex.Message);
            }

        }

        /// <summary>
        /// Mirror of button6_Click_1 that shifts the ladder down one tick. It finds the lowest
        /// filled slot, checks the new price against downbound, handles the DEAL row, then drops
        /// Pn, renames P1..Pn-1 up by one and adds the new bottom price as P1.
        /// </summary>
        private void button8_Click(object sender, System.EventArgs e)
        {
            try
            {
                // When dealprice is exactly 0.1 the click does nothing, and checkBox4 and pricht
                // are not touched.
                if (dealprice == 0.1)
                    return;

                bool chklimit = true;
                checkBox4.Checked = true;
                pricht = true;
                double pUp = 0;

                // Despite its name, pUp here is the lowest filled price: the scan goes upward from
                // P0 and stops at the first row with a non-blank price.
                for (int i = 0; i < Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt); i++)
                {
                    PrcfoundRow = PrcDT.Rows.Find("P" + i);
                    if (PrcfoundRow == null)
                    {

                    }
                    else
                    {
                        if (PrcfoundRow[4].ToString().Trim() == "")
                        {

                        }
                        else
                        {
                            pUp = Convert.ToDouble(PrcfoundRow[4].ToString());
                            break;
                        }
                    }


                }

                // Example: bottom 100.0, FUTTick 0.5 and sDeator 1 give "99.5". A nonzero
                // downbound of 99.8 would stop the shift here.
                if (Convert.ToDouble((pUp - FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0'))) < downbound && downbound != 0)
                {
                    return;
                }


                double pDeal = 0, pdUp = 0;
                //先找尋錨定
                PrcfoundRow = PrcDT.Rows.Find("DEAL");
                if (PrcfoundRow != null)
                {
                    pDeal = Convert.ToDouble(PrcfoundRow[4].ToString().Trim());
                }


                //Step1 position 調整
                if (PrcfoundRow != null)
                {

                    if (Convert.ToDouble(PrcfoundRow[4].ToString()) == downbound && Convert.ToDouble((pUp - FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0'))) <= downbound)
                    {
                        //到達跌停板不異動
                        return;
                    }

                    // A DEAL row already at the new bottom price is removed, so the added P1 does
                    // not duplicate it.
                    if (Convert.ToDouble(PrcfoundRow[4].ToString().Trim()) == Convert.ToDouble((pUp - FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0'))))
                    {
                        PrcfoundRow.Delete();
                        PrcDT.AcceptChanges();
                    }

                    //找尋上一檔，若有大於DEAL 刪除DEAL 欄位
                    for (int i = Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt); i > 0; i--)
                    {
                        PrcfoundRow = PrcDT.Rows.Find("P" + i);
                        if (PrcfoundRow == null)
                        {

                        }
                        else
                        {
                            if (PrcfoundRow[4].ToString().Trim() == "")
                            {

                            }
                            else
                            {
                                pdUp = Convert.ToDouble(PrcfoundRow[4].ToString());
                                break;
                            }
                        }
                    }

                    // pdUp comes from the descending scan above and is the highest filled price. A
                    // DEAL at or above it is deleted, and the slot shift is skipped.
                    PrcfoundRow = PrcDT.Rows.Find("DEAL");
                    if (PrcfoundRow != null)
                    {
                        if (pDeal >= pdUp)
                        {
                            PrcfoundRow.Delete();
                            PrcDT.AcceptChanges();
                            chklimit = false;
                        }

                    }
                }


                // Example: with TickCnt 5 and P1..P10 at 100.0..104.5, this branch deletes P10
                // (104.5), renames P9..P1 to P10..P2 and adds P1 at 99.5.
                if (chklimit)
                {
                    PrcfoundRow = PrcDT.Rows.Find("P" + Convert.ToString(Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt)));
                    if (PrcfoundRow != null)
                    {
                        PrcfoundRow.Delete();
                        PrcDT.AcceptChanges();
                    }


                    // The renames run from the top down, so every target name was freed by the
                    // delete or by the rename before it.
                    for (int i = Convert.ToInt16(Convert.ToInt16(TickCnt) + Convert.ToInt16(TickCnt) - 1); i >= 1; i--)
                    {
                        // Like the upward loop, missing slots are skipped so a gap does not stop
                        // the renaming.
                        PrcfoundRow = PrcDT.Rows.Find("P" + i);
                        if (PrcfoundRow != null)
                        {
                            PrcfoundRow[9] = "P" + (i + 1);
                            PrcDT.AcceptChanges();
                        }
                    }


                    // The new bottom row has the same layout as the row button6_Click_1 adds,
                    // keyed "P1".
                    PrcDT.Rows.Add(new Object[] { "", "", "", "", (pUp - FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0')), "", "", "", "", "P1", ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString(), "", (pUp - FUTTick).ToString("0.".PadRight((int)sDeator + 2, '0'))});

                }


                pricht = false;
                Cal_BindGrid();
                SetFivePRice();
                OrdersUpdate();
                chklimit = true;
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash]下移 Exception : " + ex.Message);
            }

        }

        /// <summary>
        /// Clears checkBox4, which both shift buttons set to true on every click.
        /// </summary>
        private void button7_Click(object sender, System.EventArgs e)
        {
            checkBox4.Checked = false;
        }

        /// <summary>
        /// Convert.ToDecimal throws FormatException if button1's text is not numeric, and
        /// NumericUpDown.Value throws ArgumentOutOfRangeException for a number outside
        /// Minimum..Maximum.
        /// </summary>
        private void button1_Click_1(object sender, System.EventArgs e)
        {
            numericUpDown1.Value = Convert.ToDecimal(button1.Text);
        }

        /// <summary>
        /// Every tab switch is handed to TabChange.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            TabChange();

        }

        private void comboBox3_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        private void comboBox3_SelectedValueChanged(object sender, System.EventArgs e)
        {

        }


    }
}
