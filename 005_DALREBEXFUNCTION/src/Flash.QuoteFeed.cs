/*
 * Connects the Flash control to a quote feed and a price-ladder grid. PriceSet fills comboBox3
 * from numbered app settings, and choosing an item resets the PrcDT table and its state, registers
 * the contract on the quotation board qb, and switches the quote object to it. SetQuoteob attaches
 * the feed's events, whose handlers hand packets to the UI thread through comboBox3.Invoke.
 * DoPrcChangeL keeps only best-five packets for the selected contract and derives gtick from them.
 * GridSet binds PrcDT read-only to dataGrid2. OrdersUpdate writes per-price order and deal
 * quantities from FlashHT into PrcDT and totals the deal volume. Several methods read the
 * comma-separated ID of the selected item, and OrdersUpdate takes apLock around its PrcDT edits.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using System.Configuration;
using DevAge.ComponentModel;

namespace DALREBEX.FUNCTION
{
    public partial class Flash : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Binds PrcDT to dataGrid2, then styles, sizes and hides columns by fixed index, so it
        /// assumes the column layout that CreateColumns builds.
        /// </summary>
        private void GridSet()
        {

            // The grid shows the table through its DefaultView, and the four Allow flags below
            // turn off editing, adding, deleting and sorting, so rows keep the view's order.
            DevAge.ComponentModel.IBoundList dataBoundList = new
                DevAge.ComponentModel.BoundDataView(PrcDT.DefaultView);
            dataBoundList.AllowEdit = false;
            dataBoundList.AllowNew = false;
            dataBoundList.AllowDelete = false;
            dataBoundList.AllowSort = false;
            dataGrid2.DataSource = dataBoundList;

            CreateColumns(dataBoundList);

            // When CreateColumns makes fewer than six columns, the grid stays bound but gets no
            // styling, widths or extra columns.
            if (dataGrid2.Columns.Count < 6)
            {
                return;
            }

            // Only the headers of the first six columns get the blue, centred header style.
            for (Int32 k = 0; k < 6; k++)
            {

                SourceGrid.DataGridColumn c = dataGrid2.Columns[k];
                c.HeaderCell.View.ForeColor = Color.Blue;
                c.HeaderCell.View.Font = new System.Drawing.Font("Comic Sans MS", 8);
                c.HeaderCell.View.TextAlignment = (DevAge.Drawing.ContentAlignment.MiddleCenter);
            }


            // Widths are set only for columns 1, 2, 4, 6 and 7, which are the columns still
            // visible after the hiding at the end.
            dataGrid2.Columns[1].Width = 58;
            dataGrid2.Columns[2].Width = 65;
            dataGrid2.Columns[4].Width = 100;
            dataGrid2.Columns[6].Width = 65;
            dataGrid2.Columns[7].Width = 58;
            // Both scrollbars are turned off and hidden, so rows or columns that do not fit are
            // not reachable by scrolling.
            dataGrid2.HScrollBar.Enabled = false;
            dataGrid2.HScrollBar.Visible = false;
            dataGrid2.VScrollBar.Enabled = false;
            dataGrid2.VScrollBar.Visible = false;

            // Each CreateColumns call passes the grid, a column index or count, a header text or
            // PrcDT column name, and a fore and back colour; several calls target the same index,
            // such as column 1 and column 4, each with its own colours.
            CreateColumns5(dataGrid2, 9, "SUM", dataGrid2.Columns, dataBoundList, Color.DarkCyan, Color.White);
            CreateColumns5(dataGrid2, 9, "AVG", dataGrid2.Columns, dataBoundList, Color.DarkOliveGreen, Color.White);
            CreateColumns5(dataGrid2, 9, "CLOSE", dataGrid2.Columns, dataBoundList, Color.DarkOrange, Color.White);

            CreateColumns1(dataGrid2, 1, "", dataGrid2.Columns, dataBoundList, "買成", Color.Black, Color.White);
            CreateColumns1(dataGrid2, 2, "", dataGrid2.Columns, dataBoundList, "買委", Color.Black, Color.White);
            CreateColumns1(dataGrid2, 6, "", dataGrid2.Columns, dataBoundList, "賣委", Color.Black, Color.White);
            CreateColumns1(dataGrid2, 7, "", dataGrid2.Columns, dataBoundList, "賣成", Color.Black, Color.White);

            CreateColumns1(dataGrid2, 1, "", dataGrid2.Columns, dataBoundList, "買", Color.Red, Color.PaleVioletRed);
            CreateColumns1(dataGrid2, 1, "", dataGrid2.Columns, dataBoundList, "賣", Color.Green, Color.PaleGreen);


            CreateColumns9(dataGrid2, 3, "", dataGrid2.Columns, dataBoundList, "委託買", Color.Black, Color.LavenderBlush);
            CreateColumns9(dataGrid2, 5, "", dataGrid2.Columns, dataBoundList, "委託賣", Color.Black, Color.LightCyan);

            CreateColumns14(dataGrid2, 4, 6, dataGrid2.Columns, dataBoundList, "商品價格", Color.Black, Color.Red);
            CreateColumns15(dataGrid2, 4, 6, dataGrid2.Columns, dataBoundList, "商品價格", Color.Black, Color.DarkGreen);
            CreateColumns10(dataGrid2, 4, 2, dataGrid2.Columns, dataBoundList, "商品價格", Color.Black, Color.LightPink);
            CreateColumns11(dataGrid2, 4, 6, dataGrid2.Columns, dataBoundList, "商品價格", Color.Black, Color.LightGreen);
            CreateColumns16(dataGrid2, 4, 6, dataGrid2.Columns, dataBoundList, "商品價格", Color.Black, Color.LightBlue);

            CreateColumns8(dataGrid2, 9, "EAL", 4, dataGrid2.Columns, dataBoundList, Color.DarkGreen, Color.White);
            CreateColumns1(dataGrid2, 4, "", dataGrid2.Columns, dataBoundList, "商品價格", Color.DarkGreen, Color.Cornsilk);

            // Columns 0, 3, 5 and 8 to 12 are hidden. OrdersUpdate still writes deal quantities
            // into columns 0 and 8, which are among them.
            dataGrid2.Columns[0].Visible = false;
            dataGrid2.Columns[8].Visible = false;
            dataGrid2.Columns[9].Visible = false;
            dataGrid2.Columns[10].Visible = false;
            dataGrid2.Columns[11].Visible = false;
            dataGrid2.Columns[12].Visible = false;
            dataGrid2.Columns[3].Visible = false;
            dataGrid2.Columns[5].Visible = false;
        }


        /// <summary>
        /// Builds the product list from app settings whose keys carry a running number, such as
        /// comno1, comYM1, cp1 and stkprice1.
        /// </summary>
        private void PriceSet()
        {

            // The index runs from 1 up to the total number of app settings, so with 12 settings
            // only keys numbered 1 to 12 are tried.
            for (int i = 1; i <= System.Configuration.ConfigurationSettings.AppSettings.Count; i++)
            {

                comno = System.Configuration.ConfigurationSettings.AppSettings["comno" + i.ToString()]; ;
                comYM = System.Configuration.ConfigurationSettings.AppSettings["comYM" + i.ToString()]; ;
                cp = System.Configuration.ConfigurationSettings.AppSettings["cp" + i.ToString()]; ;
                stkprice = System.Configuration.ConfigurationSettings.AppSettings["stkprice" + i.ToString()]; ;

                // Numbers with no comno setting are skipped, so gaps in the numbering are allowed.
                if (comno == null)
                    continue;

                // Only five codes set prdName; any other code keeps the prdName left by an earlier
                // pass or the field's earlier value.
                if (comno == "TXO")
                    prdName = "台指選";
                else if (comno == "FITX")
                    prdName = "加權";
                else if (comno == "FITE")
                    prdName = "電子";
                else if (comno == "FITF")
                    prdName = "金融";
                else if (comno == "FIMTX")
                    prdName = "小型";

                // The ID holds the raw setting values joined with commas and is what later
                // handlers split; the Name is the display text, which also becomes the parent's
                // title.
                ListItem ai = new ListItem(
                         comno + "," + comYM + "," + cp + "," + stkprice,
                         comno + "(" + prdName + ")" + comYM + cp + stkprice
                    );
                comboBox3.Items.Add(ai);
                // Sorted is set on every pass, so items are ordered by display text rather than by
                // setting number.
                comboBox3.Sorted = true;
            }
        }


        /// <summary>
        /// Switches the quote subscription to the chosen item and clears the per-contract state
        /// first.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // These flags are reset before the tcflag check, so they are cleared even when tcflag
            // stops the switch.
            FirstEnter = true;
            if (checkBox4.Checked)
            {
                checkBox4.Checked = false;
            }
            if (pricht)
            {
                pricht = false;
            }

            if (tcflag)
                return;

            // Clearing PrcDT and zeroing dealprice lets DoPrcChangeL seed dealprice from refprice
            // again on the next matching packet.
            label6.Text = "";
            label7.Text = "";
            sizechk = false;
            dealprice = 0;
            PrcDT.Clear();


            // The ID must split into at least six fields; fewer throws here, outside the try
            // block.
            string[] cmds = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
            string exchange = cmds[0].ToString();
            string comno = cmds[1].ToString();
            string yy = cmds[2].ToString();
            string mm = cmds[3].ToString();
            string cp = cmds[4].ToString();
            string stkprice = cmds[5].ToString();
            string cp2 = sFunctions.getCP(cp);
            // LDProd is reset because OrdersUpdate adds it to the deal counts of the current
            // contract.
            LDProd = 0;

            try
            {
                // A null board returns after PrcDT was already cleared, leaving the grid empty.
                if (qb == null) { return; }

                qb.AddFutureKey(exchange, comno, cp2, yy, mm, stkprice);

                // Exchange "TIM" uses the user key "Price5", and every other exchange uses
                // "RobotWave".
                if (exchange == "TIM")
                {
                    QuoteObject.UserKey = "Price5";
                }
                else
                {
                    QuoteObject.UserKey = "RobotWave";
                }

                QuoteObject.ChangeCommodity(qb);
            }
            catch (Exception error)
            {
                // A failed subscription is logged and returns early, so the title, the
                // recalculation, the timestamps and GetOI are skipped.
                Jalnotec.Common.EventLogs.WriteLine("comboBox3_SelectedIndexChanged Exception : " + error.Message);
                return;
            }

            checkBox4.Checked = false;

            // Needs the control to have a parent, since its Text is set to the chosen item's
            // display name.
            this.Parent.Text = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).Name.ToString();

            // The recalculation and refresh run only after the feed has switched commodity.
            Cal_All();
            PriceUpdate();

            OrdBoTime1 = System.DateTime.Now;

            gdg = qb.fKey;

            GetOI();

        }

        /// <summary>
        /// Subscribes the current selection again with the same reset and split as the change
        /// handler. It leaves UserKey, the parent title and the recalculation alone, and it does
        /// not check qb for null.
        /// </summary>
        private void cmboReload()
        {
            sizechk = false;
            dealprice = 0;
            PrcDT.Clear();

            string[] cmds = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
            string exchange = cmds[0].ToString();
            string comno = cmds[1].ToString();
            string yy = cmds[2].ToString();
            string mm = cmds[3].ToString();
            string cp = cmds[4].ToString();
            string stkprice = cmds[5].ToString();
            string cp2 = sFunctions.getCP(cp);

            try
            {
                qb.AddFutureKey(exchange, comno, cp2, yy, mm, stkprice);
                QuoteObject.ChangeCommodity(qb);
            }
            catch (Exception error)
            {
                Jalnotec.Common.EventLogs.WriteLine("cmboReload Exception : " + error.Message);
                return;
            }

            checkBox4.Checked = false;
        }

        /// <summary>
        /// The board and quote object passed in shadow the members of the same names, so the events
        /// and endpoints are set on these arguments.
        /// </summary>
        private void SetQuoteob(Jalnotec.Stocks.QuotationBoard qb, DALREBEX.Quote.tickNow QuoteObject)
        {
            Jalnotec.Common.EventLogs.WriteLine("[Flash]SetQuoteob enter.");

            // Each += adds another subscription, so calling this twice on one object makes every
            // handler run twice per packet.
            QuoteObject.DataArrivedEvent += new DALREBEX.Quote.tickNow.DataArrivedHandler(QuoteObject_DataArrivedEvent);
            QuoteObject.K_lineArrivedEvent += new DALREBEX.Quote.tickNow.K_lineArrivedHandler(QuoteObject_DataAllArrivedEvent);
            QuoteObject.HeadArrivedEvent += new DALREBEX.Quote.tickNow.HeadArrivedHandler(QuoteObject_HeadArrivedEvent);
            QuoteObject.DisConnectedEvent += new DALREBEX.Quote.tickNow.DisConnectedHandler(QuoteObject_DisConnectedEvent);

            QuoteObject.StockServer_IP = StockServer_IP;
            QuoteObject.StockServer_PORT = StockServer_PORT;
            QuoteObject.WorldFutureServer_IP = WorldFutureServer_IP;
            QuoteObject.WorldFutureServer_PORT = WorldFutureServer_PORT;
            QuoteObject.WorldOptionServer_IP = WorldOptionServer_IP;
            QuoteObject.WorldOptionServer_PORT = WorldOptionServer_PORT;
            QuoteObject.TaiwanFutureServer_IP = TaiwanFutureServer_IP;
            QuoteObject.TaiwanFutureServer_PORT = TaiwanFutureServer_PORT;

            // start runs after all server endpoints are set.
            QuoteObject.start();

            Jalnotec.Common.EventLogs.WriteLine("[Flash]SetQuoteob leave." );
        }

        /// <summary>斷線通知</summary>
        void QuoteObject_DisConnectedEvent(Jalnotec.Stocks.QuotationBoard qb)
        {
            // Invoke runs Label_Set on the UI thread and blocks the feed thread until it finishes;
            // when the event is already on the UI thread, InvokeRequired is false and nothing is
            // done.
            try
            {
                if (comboBox3.InvokeRequired)
                {
                    comboBox3.Invoke(new SetLabel(Label_Set), new object[] { qb });
                }
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteLine("QuoteObject_DisConnectedEvent Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the disconnect notice in label2 and logs it; DoPrcChangeL clears label2 when the
        /// next best-five packet arrives.
        /// </summary>
        private void Label_Set(Jalnotec.Stocks.QuotationBoard qb)
        {
            label2.Text = "連線中斷!!";
            Jalnotec.Common.EventLogs.WriteLine("[Flash]連線中斷!!" );
        }

        /// <summary>
        /// Passes best-five packets to DoPrcChangeL on the UI thread; exceptions from the call are
        /// logged, not rethrown.
        /// </summary>
        void QuoteObject_DataArrivedEvent(Jalnotec.Stocks.QuotationBoard senderQB, PacketFormat.Define.Response.User_Wave_Now nowdata)
        {
            try
            {
                if (comboBox3.InvokeRequired)
                {
                    comboBox3.Invoke(new SetPrcGrid(DoPrcChangeL), new object[] { senderQB, nowdata });
                }
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteLine("QuoteObject_DataArrivedEvent Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Passes K-line packets to DoPrcChange2 through the same Invoke pattern.
        /// </summary>
        void QuoteObject_DataAllArrivedEvent(Jalnotec.Stocks.QuotationBoard senderQB, PacketFormat.Define.Response.User_K_Line nowdata)
        {
            try
            {
                if (comboBox3.InvokeRequired)
                {
                    comboBox3.Invoke(new SetPrcGrid2(DoPrcChange2), new object[] { senderQB, nowdata });
                }
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteLine("QuoteObject_DataAllArrivedEvent Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Passes head packets to DoPrcChange3 through the same Invoke pattern.
        /// </summary>
        void QuoteObject_HeadArrivedEvent(Jalnotec.Stocks.QuotationBoard senderQB, PacketFormat.Define.Response.User_Wave_Head headdata)
        {
            try
            {
                if (comboBox3.InvokeRequired)
                {
                    comboBox3.Invoke(new SetPrcGrid3(DoPrcChange3), new object[] { senderQB, headdata });
                }
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteLine("QuoteObject_HeadArrivedEvent Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Handles a best-five packet on the UI thread and derives the tick gap between the first
        /// two price levels.
        /// </summary>
        private void DoPrcChangeL(Jalnotec.Stocks.QuotationBoard senderQB, PacketFormat.Define.Response.User_Wave_Now nowdata)
        {
            // The packet and time are stored before the contract checks, so packets for other
            // contracts update them too.
            Best5nowdata = nowdata;
            DealBoTime1 = System.DateTime.Now;
            label2.Text = "";
            // Field 1 of the selected ID must equal the sender's commodity ID, or the packet is
            // ignored.
            String[] cmds = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
            String cp = cmds[1].ToString();
            if (cp != senderQB.fKey.StringCommodityID) return;
            // The year digit goes through FutureKey.SettlementADYear as the board's SettingDate
            // does: cmds[2] = "07" gives "2027" (in the 2020s), and with mm "03" this is compared
            // to SettingDate "202703".
            string yy = Jalnotec.Stocks.FutureKey.SettlementADYear(cmds[2]).ToString("0000");
            string mm = cmds[3].ToString().PadLeft(2, '0');
            if (yy + mm != senderQB.SettingDate)
            {
                return;
            }
            // A second-level price of "0" gives gtick "0"; otherwise, if the two displayed prices
            // are 8500 and 8499, gtick becomes "1".
            if (nowdata.BestFivePrice2.ToString() == "0")
            {
                gtick = "0";
            }
            else
            {
                gtick = Convert.ToString(
                   Convert.ToDouble(displayValue(qb, nowdata.BestFivePrice1)) -
                   Convert.ToDouble(displayValue(qb, nowdata.BestFivePrice2)));
            }



            // dealprice is seeded from refprice only while it is zero, which is after a reset.
            if (dealprice == 0)
            {
                dealprice = refprice;
                dealprice_bk = refprice;
            }

        }


        /// <summary>
        /// Rebuilds the order and deal columns of PrcDT from FlashHT for the current contract and
        /// totals the buy and sell deal volume. Callers are serialised by OrdersUpdate_Lock.
        /// </summary>
        private void OrdersUpdate()
        {
            lock (OrdersUpdate_Lock)
            {
                // yy is taken from the ID but replaced below by the commodity ID, so the match key
                // is commodity plus fields 2 and 3, each padded to two digits.
                String[] cmds = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
                String yy = cmds[1].ToString();
                String mm = cmds[2].ToString().PadLeft(2, '0');
                String dd = cmds[3].ToString().PadLeft(2, '0');
                String comf = System.Text.Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();
                // For "TIM" the raw CommodityID bytes are used; other exchanges go through
                // fenrenoSwitch.
                if (comf != "TIM")
                {
                    yy = fenrenoSwitch.getCommodityID(qb).Trim();
                }
                else
                {
                    yy = System.Text.Encoding.ASCII.GetString(qb.fKey.CommodityID).Trim();
                }
                try
                {
                    lock (apLock)
                    {
                        // Columns 1 and 7 are cleared only in rows whose column 9 starts with "P"
                        // or "D", and only those rows are rewritten below.
                        for (int i = 0; i < PrcDT.Rows.Count; i++)
                        {
                            if (PrcDT.Rows[i][9].ToString().StartsWith("P") || PrcDT.Rows[i][9].ToString().StartsWith("D"))
                            {
                                PrcDT.Rows[i][1] = "";
                                PrcDT.Rows[i][7] = "";
                            }
                        }
                    }

                    lock (apLock)
                    {
                        // Keys are read as "Order" or "Deal", side, commodity, two date parts and
                        // price; keys with one part are skipped, and other short keys throw and
                        // end the pass.
                        foreach (System.Collections.DictionaryEntry de in FlashHT)
                        {
                            String[] keystu = de.Key.ToString().Split(',');
                            if (keystu.Length <= 1 ) continue ;
                            String ot = keystu[0].ToString();
                            if (ot != "Order") continue;
                            String bs = keystu[1].ToString();
                            String yyy = keystu[2].ToString();
                            String mmm = keystu[3].ToString().PadLeft(2, '0');
                            String ddd = keystu[4].ToString().PadLeft(2, '0');
                            String opp = keystu[5].ToString();
                            if (yy + mm + dd != yyy + mmm + ddd) continue;
                            // Taking apLock again inside the same lock does not block, since
                            // Monitor locks are re-entrant on the same thread.
                            lock (apLock)
                            {
                                sDeator = qb.Denominator;
                                // The price is formatted with Denominator decimals so it matches
                                // the price column: with Denominator 2 the format is "0.00" and
                                // 8500 becomes "8500.00".
                                opp = Convert.ToDouble(opp).ToString("0.".PadRight((int)sDeator + 2, '0'));
                                // Orders with a zero price are skipped.
                                if (Convert.ToDouble(opp.ToString().Trim()) == 0) continue;
                                // A LIKE prefix match is used, and only the first matching row
                                // gets the quantity.
                                orddr = PrcDT.Select("商品價格 like '" + opp + "%'");
                            }
                            if (orddr.Length == 0) continue;
                            if (bs == "Buy")
                            {
                                // Buy quantities go to column 1 and sell quantities to column 7,
                                // with changes accepted after each write.
                                orddr[0][1] = Convert.ToString(de.Value);
                                PrcDT.AcceptChanges();
                            }
                            else if (bs == "Sell")
                            {
                                orddr[0][7] = Convert.ToString(de.Value);
                                PrcDT.AcceptChanges();
                            }

                        }

                    }

                    // The totals are zeroed so that each call sums FlashHT from scratch.
                    BTdealcnt = 0;
                    BTdealadd = 0;
                    STdealcnt = 0;
                    STdealadd = 0;
                    lock (apLock)
                    {
                        for (int i = 0; i < PrcDT.Rows.Count; i++)
                        {
                            // Deal columns 0 and 8 are cleared on the same "P" and "D" rows before
                            // being refilled.
                            if (PrcDT.Rows[i][9].ToString().StartsWith("P") || PrcDT.Rows[i][9].ToString().StartsWith("D"))
                            {
                                PrcDT.Rows[i][0] = "";
                                PrcDT.Rows[i][8] = "";
                            }
                        }
                    }

                    foreach (System.Collections.DictionaryEntry de in FlashHT)
                    {
                        String[] keystu = de.Key.ToString().Split(',');
                        if (keystu.Length <= 1 ) continue ;
                        String ot = keystu[0].ToString();
                        if (ot != "Deal") continue;
                        String bs = keystu[1].ToString();
                        String yyy = keystu[2].ToString();
                        String mmm = keystu[3].ToString().PadLeft(2, '0');
                        String ddd = keystu[4].ToString().PadLeft(2, '0');
                        String opp = keystu[5].ToString();
                        if (yy + mm + dd != yyy + mmm + ddd) continue;
                        lock (apLock)
                        {
                            sDeator = qb.Denominator;
                            opp = Convert.ToDouble(opp).ToString("0.".PadRight((int)sDeator + 2, '0'));
                            // Unlike orders, zero-price deals are not skipped, and they count
                            // toward the totals even when no row matches.
                            orddr = PrcDT.Select("商品價格 like '" + opp + "%'");
                        }

                        if (bs == "Buy")
                        {
                            // Buys of 2 at 8500 and 1 at 8502 give BTdealadd 25502 and BTdealcnt
                            // 3.
                            BTdealadd += Convert.ToDouble(opp) * Convert.ToDouble(de.Value);
                            BTdealcnt += Convert.ToDouble(de.Value);
                            if (orddr.Length != 0)
                            {
                                orddr[0][0] = Convert.ToString(de.Value);
                            }
                        }
                        else if (bs == "Sell")
                        {
                            STdealadd += Convert.ToDouble(opp) * Convert.ToDouble(de.Value);
                            STdealcnt += Convert.ToDouble(de.Value);
                            if (orddr.Length != 0)
                            {
                                orddr[0][8] = Convert.ToString(de.Value);
                            }
                        }
                    }


                    // LDProd adds only to the counts, not to the price sums: negative goes to
                    // sell, positive to buy. With LDProd 2, BTdealcnt 3 becomes 5.
                    if (LDProd < 0)
                    {
                        STdealcnt += Math.Abs(LDProd);
                    }
                    else if (LDProd > 0)
                    {
                        BTdealcnt += Math.Abs(LDProd);
                    }
                }
                catch (Exception error)
                {
                    // Any failure, such as a short key or a non-numeric price, is logged and
                    // leaves the table partly updated.
                    Jalnotec.Common.EventLogs.WriteLine("[Flash]err Cal_BindGrid " + error);
                }
            }
        }


    }
}
