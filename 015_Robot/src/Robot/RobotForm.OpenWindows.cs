/*
 * Builds the quotation-board windows of the main form, fills them with futures and options rows,
 * and handles menu commands that open other windows, switch colour schemes or exit. A board window
 * is a plain Form hosting a QuotationBoardlist control, and that control's events are routed back
 * to handlers on this form; ChangeMarketList fills a board when its market selection changes. Each
 * quote row is resolved through the shared keepQuotationBoard table, so one QuotationBoard object
 * per key is reused by every board and by ReLoadQuotationInformation. Rows are passed to netClient
 * through OrderFuture, OrderWorld, OrderWorldOption or Order, and then the four Send*Key calls
 * follow. Windows created here are owned by this form, and the quotation and trade-query windows
 * are also registered with manageForms when it exists.
 */
namespace Robot
{
    using Rensaren;
    using Rensaren.Browser;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Drawing;
    using System.Net.Sockets;
    using System.Threading;
    using System.Windows.Forms;
    using UserDefine;
    using static UserDefine.QuotationBoardControl_memory;
    using Jalnotec.Client;
    using Jalnotec.Common;
    using Jalnotec.Messages;
    using Jalnotec.Order;
    using Jalnotec.Stocks;
    using Jalnotec.UI;

    public partial class RobotForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 在行情表中更換市場
        /// </summary>
        private void ChangeMarketList(Jalnotec.UI.QuotationBoardControl qbc, String selectText, bool hot)
        {
            // The selected text is stored as the board's market and then used unchanged as the
            // DataTable.Select filter expression, so it must be a valid filter. An invalid
            // expression throws, and the catch below logs it.
            qbc.Market = selectText;
            // The two futures tables are scanned in this order, Taiwan first and then world. Each
            // table gets its own hot-mode counters and its own round of Send calls.
            ArrayList alRef = new ArrayList();
            alRef.Add(dtTaiwanFuture);
            alRef.Add(dtWorldFuture);
            try
            {
                // Clearing first makes the board show only the new market. The QuotationBoard
                // objects stay in keepQuotationBoard and are reused when the same key appears
                // again.
                qbc.Clear();
                //datarow array 用來裝select後之資料
                DataRow[] dr;
                string TempName = "";
                int temp = 0;
                foreach (DataTable dt in alRef)
                {
                    // A table without a rank column is selected unsorted. With that column, rows
                    // come back in ascending rank, and that order decides which contracts pass the
                    // hot-mode filter.
                    if (dt.Columns["rank"] == null)
                    {
                        dr = dt.Select(qbc.Market);
                    }
                    else
                    {
                        //在Datatble中用select尋找資料，並加入"rank"排序
                        dr = dt.Select(qbc.Market, "rank");
                    }
                    // TempName holds the CommodityID that started the current group, and temp
                    // counts the extra rows taken for it. Both are reset per table, so Taiwan rows
                    // never limit a commodity in the world table.
                    TempName = "";
                    temp = 0;
                    for (int i = 0; i < dr.Length; i++)
                    {
                        // Rows are routed by ExchangeID and options. TIM with options N goes to
                        // the Taiwan futures list. Non-TIM with options other than N goes to world
                        // options. Non-TIM with options N goes to world futures. A TIM row whose
                        // options is not N matches no branch and is skipped.
                        if (dr[i]["ExchangeID"].ToString().Trim() == "TIM" && dr[i]["options"].ToString().Trim() == "N")
                        {
                            // When hot is true, only the first two rows of each run of one
                            // commodity are shown. Example with rows TX month 1, TX month 2, TX
                            // month 3 in rank order: the first differs from TempName, so it is
                            // added, TempName becomes TX and temp is 0. The second matches with
                            // temp 0, so temp becomes 1 and it is added. The third matches with
                            // temp 1 and is skipped.
                            if (hot)
                            {
                                if (TempName != dr[i]["CommodityID"].ToString())
                                {
                                    // A row with SettlementM of 0 does not become the group
                                    // leader. TempName keeps its old value, so the next row of the
                                    // same commodity still starts a new group. Such a row is shown
                                    // without using up the two-row allowance.
                                    if (dr[i]["SettlementM"].ToString() != "0")
                                    {
                                        TempName = dr[i]["CommodityID"].ToString();
                                    }
                                    temp = 0;
                                    // The board is built from the row, and its key ID is looked up
                                    // in keepQuotationBoard. An existing entry replaces the new
                                    // object, so each key keeps one shared instance, and only
                                    // unseen keys are added to the cache.
                                    QuotationBoard qb = new QuotationBoard("", dr[i]["FutureName"].ToString());
                                    qb.AddFutureKey(dr[i]["ExchangeID"].ToString(), dr[i]["CommodityID"].ToString(), dr[i]["options"].ToString(), dr[i]["SettlementY"].ToString(), dr[i]["SettlementM"].ToString(), dr[i]["StrikePrice"].ToString());
                                    if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                    {
                                        keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                    }
                                    else
                                    {
                                        qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                    }
                                    // The cached board is added to the control and its key is
                                    // passed to OrderFuture. The same pair of calls repeats in
                                    // every branch; only the Add and Order methods change with the
                                    // row's kind.
                                    qbc.AddNewTaiwanFuture(qb);
                                    this.netClient.OrderFuture(qb.fKey);
                                }
                                else if (TempName == dr[i]["CommodityID"].ToString() && temp < 1)
                                {
                                    // This is the second row of the current commodity. temp goes
                                    // from 0 to 1, so further rows with the same CommodityID fail
                                    // the temp < 1 test until a different commodity resets it.
                                    temp++;
                                    QuotationBoard qb = new QuotationBoard("", dr[i]["FutureName"].ToString());
                                    qb.AddFutureKey(dr[i]["ExchangeID"].ToString(), dr[i]["CommodityID"].ToString(), dr[i]["options"].ToString(), dr[i]["SettlementY"].ToString(), dr[i]["SettlementM"].ToString(), dr[i]["StrikePrice"].ToString());
                                    if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                    {
                                        keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                    }
                                    else
                                    {
                                        qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                    }
                                    qbc.AddNewTaiwanFuture(qb);
                                    this.netClient.OrderFuture(qb.fKey);
                                }
                            }
                            else
                            {
                                // In non-hot mode every Taiwan futures row from the filtered table
                                // is shown, with no per-commodity limit.
                                QuotationBoard qb = new QuotationBoard("", dr[i]["FutureName"].ToString());
                                qb.AddFutureKey(dr[i]["ExchangeID"].ToString(), dr[i]["CommodityID"].ToString(), dr[i]["options"].ToString(), dr[i]["SettlementY"].ToString(), dr[i]["SettlementM"].ToString(), dr[i]["StrikePrice"].ToString());
                                if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                {
                                    keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                }
                                else
                                {
                                    qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                }
                                qbc.AddNewTaiwanFuture(qb);
                                this.netClient.OrderFuture(qb.fKey);
                            }

                        }
                        else if (dr[i]["ExchangeID"].ToString().Trim() != "TIM" && dr[i]["options"].ToString().Trim() != "N")
                        {
                            // World options follow the same two-rows-per-commodity rule in hot
                            // mode, including the SettlementM 0 exception. They are added with
                            // AddNewWorldOption and passed to OrderWorldOption.
                            if (hot)
                            {
                                if (TempName != dr[i]["CommodityID"].ToString())
                                {
                                    if (dr[i]["SettlementM"].ToString() != "0")
                                    {
                                        TempName = dr[i]["CommodityID"].ToString();
                                    }
                                    temp = 0;
                                    QuotationBoard qb = new QuotationBoard("", dr[i]["FutureName"].ToString());
                                    qb.AddFutureKey(dr[i]["ExchangeID"].ToString(), dr[i]["CommodityID"].ToString(), dr[i]["options"].ToString(), dr[i]["SettlementY"].ToString(), dr[i]["SettlementM"].ToString(), dr[i]["StrikePrice"].ToString());
                                    if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                    {
                                        keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                    }
                                    else
                                    {
                                        qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                    }
                                    qbc.AddNewWorldOption(qb);
                                    this.netClient.OrderWorldOption(qb.fKey);
                                }
                                else if (TempName == dr[i]["CommodityID"].ToString() && temp < 1)
                                {
                                    temp++;
                                    QuotationBoard qb = new QuotationBoard("", dr[i]["FutureName"].ToString());
                                    qb.AddFutureKey(dr[i]["ExchangeID"].ToString(), dr[i]["CommodityID"].ToString(), dr[i]["options"].ToString(), dr[i]["SettlementY"].ToString(), dr[i]["SettlementM"].ToString(), dr[i]["StrikePrice"].ToString());
                                    if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                    {
                                        keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                    }
                                    else
                                    {
                                        qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                    }
                                    qbc.AddNewWorldOption(qb);
                                    this.netClient.OrderWorldOption(qb.fKey);
                                }
                            }
                            else
                            {
                                // In non-hot mode every routed world-option row is shown.
                                QuotationBoard qb = new QuotationBoard("", dr[i]["FutureName"].ToString());
                                qb.AddFutureKey(dr[i]["ExchangeID"].ToString(), dr[i]["CommodityID"].ToString(), dr[i]["options"].ToString(), dr[i]["SettlementY"].ToString(), dr[i]["SettlementM"].ToString(), dr[i]["StrikePrice"].ToString());
                                if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                {
                                    keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                }
                                else
                                {
                                    qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                }
                                qbc.AddNewWorldOption(qb);
                                this.netClient.OrderWorldOption(qb.fKey);
                            }

                        }
                        else if (dr[i]["ExchangeID"].ToString().Trim() != "TIM" && dr[i]["options"].ToString().Trim() == "N")
                        {
                            if (hot)
                            {
                                if (TempName != dr[i]["CommodityID"].ToString())
                                {
                                    // For HSI and SCN, a row whose SettlementY and SettlementM are
                                    // both 0 sets TempName to HSII, which matches neither
                                    // CommodityID. The next HSI or SCN row therefore still starts
                                    // a new group, so the 0/0 row appears in addition to the two
                                    // contracts after it.
                                    if (dr[i]["CommodityID"].ToString() == "HSI" || dr[i]["CommodityID"].ToString() == "SCN")
                                    {
                                        if (dr[i]["SettlementY"].ToString() == "0" && dr[i]["SettlementM"].ToString() == "0")
                                        {
                                            TempName = "HSII";
                                        }
                                        else
                                        {
                                            TempName = dr[i]["CommodityID"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Unlike the Taiwan and world-option branches, world
                                        // futures other than HSI and SCN become group leaders even
                                        // when SettlementM is 0.
                                        TempName = dr[i]["CommodityID"].ToString();
                                    }
                                    temp = 0;
                                    QuotationBoard qb = new QuotationBoard("", dr[i]["FutureName"].ToString());
                                    qb.AddFutureKey(dr[i]["ExchangeID"].ToString(), dr[i]["CommodityID"].ToString(), dr[i]["Options"].ToString(), dr[i]["SettlementY"].ToString(), dr[i]["SettlementM"].ToString(), dr[i]["StrikePrice"].ToString());
                                    if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                    {
                                        keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                    }
                                    else
                                    {
                                        qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                    }
                                    // World futures are added with AddNewWorldFuture and passed to
                                    // OrderWorld.
                                    qbc.AddNewWorldFuture(qb);
                                    this.netClient.OrderWorld(qb.fKey);
                                }
                                else if (TempName == dr[i]["CommodityID"].ToString() && temp < 1)
                                {
                                    temp++;
                                    QuotationBoard qb = new QuotationBoard("", dr[i]["FutureName"].ToString());
                                    qb.AddFutureKey(dr[i]["ExchangeID"].ToString(), dr[i]["CommodityID"].ToString(), dr[i]["Options"].ToString(), dr[i]["SettlementY"].ToString(), dr[i]["SettlementM"].ToString(), dr[i]["StrikePrice"].ToString());
                                    if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                    {
                                        keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                    }
                                    else
                                    {
                                        qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                    }
                                    qbc.AddNewWorldFuture(qb);
                                    this.netClient.OrderWorld(qb.fKey);
                                }
                            }
                            else
                            {
                                // In non-hot mode every routed world-futures row is shown.
                                QuotationBoard qb = new QuotationBoard("", dr[i]["FutureName"].ToString());
                                qb.AddFutureKey(dr[i]["ExchangeID"].ToString(), dr[i]["CommodityID"].ToString(), dr[i]["Options"].ToString(), dr[i]["SettlementY"].ToString(), dr[i]["SettlementM"].ToString(), dr[i]["StrikePrice"].ToString());
                                if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                {
                                    keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                }
                                else
                                {
                                    qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                }
                                qbc.AddNewWorldFuture(qb);
                                this.netClient.OrderWorld(qb.fKey);
                            }
                        }
                    }
                    // These four calls sit inside the table loop, so they run once after the
                    // Taiwan table and again after the world table. Each time, all four key kinds
                    // are sent, whatever kinds that table produced.
                    netClient.SendStockKey();
                    netClient.SendFutureKey();
                    netClient.SendWorldKey();
                    netClient.SendWorldOptionKey();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure ends the fill part-way, for example a bad filter expression or a
                // missing column. Rows already added stay on the board, and the message is logged
                // with a prefix naming this operation.
                EventLogs.WriteErrorLog("在行情表中更換市場" + ex.Message);
            }
        }
        /// <summary>
        /// Each colour-scheme item passes a relative path to RenewColors; the six handlers differ
        /// only in the XML file named.
        /// </summary>
        private void mItemViewDisplayStyleBlueWhite_Click(object sender, System.EventArgs e)
        {
            RenewColors("Data\\ColorsYung.xml");
        }
        private void mItemViewDisplayStyleBlackWhite_Click(object sender, System.EventArgs e)
        {
            RenewColors("Data\\ColorsBlackWhite.xml");
        }
        private void mItemViewDisplayStyleRed_Click(object sender, System.EventArgs e)
        {
            RenewColors("Data\\ColorsRed.xml");
        }
        private void mItemViewDisplayStylePurple_Click(object sender, System.EventArgs e)
        {
            RenewColors("Data\\ColorsPurple.xml");
        }
        private void mItemViewDisplayStyleGreen_Click(object sender, System.EventArgs e)
        {
            RenewColors("Data\\ColorsGreen.xml");
        }
        private void mItemViewDisplayStyleBlack_Click(object sender, System.EventArgs e)
        {
            RenewColors("Data\\ColorsBlack.xml");
        }
        private void menuItemExit_Click(object sender, System.EventArgs e)
        {
            // Only a Yes answer closes the form; No leaves the application running. On Yes, a 100
            // ms sleep runs on the UI thread, then Close, then Dispose on the base form.
            if (MessageBox.Show("你確定要離開本系統嗎？", "系統關閉通知", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                System.Threading.Thread.Sleep(100);
                this.Close();
                base.Dispose();
            }
        }
        private void mItemQuotationBoard_Click(object sender, System.EventArgs e)
        {
            // A new board window opens on every call, so several quotation windows can exist at
            // once, each registered on its own.
            OpenQuotationBoardForm();
        }
        /// <summary>
        /// 開啟行情表視窗
        /// </summary>
        private void OpenQuotationBoardForm()
        {
            try
            {
                // Passing null as the table creates an empty board at 800 by 600. The control
                // receives the same dsUserChooseGood instance that ReLoadQuotationInformation
                // reads.
                Rensaren.Browser.QuotationBoardlist qbcPlus = new Rensaren.Browser.QuotationBoardlist(null,
                    new Size(800, 600), dsUserChooseGood);

                //清千萬不可以在這邊把QBC中使用到的商品清掉，因為QBC中使用的物件，跟Rensaren中的Data是同一個，若清了會影響Rensaren的顯示
                qbcPlus.MarketList_SelectedValueChangedEvent += new QuotationBoardList.MarketList_SelectedValueChangedHandler(this.ChangeMarketList);
                // Each control event is routed to a handler on this form. Market changes reach
                // ChangeMarketList and order-box requests reach CallOrderBox. The restoring
                // overload below wires the same set.
                qbcPlus.StockList_SelectedValueChangedEvent += new QuotationBoardList.StockList_SelectedValueChangedHandler(this.ChangeUserChooseList);
                qbcPlus.LoadCompleteEvent += new QuotationBoardList.LoadCompleteHandler(this.QuotationBoardControl_LoadCompleteEvent);
                qbcPlus.LabelChooseEvent += new QuotationBoardList.LabelChooseHandler(this.quotationBoardControl_LabelChooseEvent);
                qbcPlus.OrderBoxEvent += new QuotationBoardList.LabelChooseHandler(this.CallOrderBox);

                qbcPlus.UpdateAlarmEvent += new QuotationBoardList.UpdateAlarmHandler(this.QuotationBoardControl_UpdateAlarmEvent);
                qbcPlus.ChangeFontEvent += new QuotationBoardList.ChangeFontSizeHandler(this.QuotationBoardControl_ChangeFontEvent);

                qbcPlus.Load += new EventHandler(this.quotationBoardControl_Load);
                qbcPlus.Resize += new EventHandler(this.QuotationBoardControl_Resize);


                // The host window has no designer code. It is named QuotationForm, placed at
                // 100,100 with a 500 by 500 size, kept out of the taskbar, and owned by the main
                // form.
                System.Windows.Forms.Form qbForm = new System.Windows.Forms.Form();
                qbForm.Name = "QuotationForm";
                qbForm.Owner = this;
                qbForm.Icon = this.Icon;
                qbForm.Text = LocalString.GetString("QuotationBoard");
                qbForm.ShowInTaskbar = false;
                qbForm.StartPosition = FormStartPosition.Manual;
                qbForm.Location = new System.Drawing.Point(100, 100);
                qbForm.Size = new Size(500, 500);
                qbForm.WindowState = FormWindowState.Normal;
                qbForm.Controls.Add(qbcPlus);
                qbForm.Show();

                // The Closing handler is attached after Show, which still catches any later close
                // of this window.
                qbForm.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);

                // When manageForms is null, registration is skipped; the window still works but is
                // not listed with the other managed windows.
                if (manageForms != null) manageForms.Add(qbForm, qbForm.Text);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 開啟快取下來的行情表視窗
        /// </summary>
        private void OpenQuotationBoardForm(Robot.FormLayout fl, DataTable dt)
        {
            // Restores a saved board by forwarding the layout's stored size, position and list
            // index to the full overload.
            OpenQuotationBoardForm(fl, fl.Width, fl.Height, fl.Left, fl.Top, fl.UserChooseList, dt);
        }

        /// <summary>
        /// 開啟快取下來的行情表視窗
        /// </summary>
        private void OpenQuotationBoardForm(Robot.FormLayout fl, int width, int height, int left, int top, int chooseList, DataTable dt)
        {
            // The control starts at the window size minus 8 and 20 and is then docked to fill, so
            // the docking sets its final size. dt is passed where a fresh board passes null.
            Rensaren.Browser.QuotationBoardlist qbcPlus = new Rensaren.Browser.QuotationBoardlist(dt, new Size(width - 8, height - 20), dsUserChooseGood);
            qbcPlus.Dock = DockStyle.Fill;
            //清千萬不可以在這邊把QBC中使用到的商品清掉，因為QBC中使用的物件，跟Rensaren中的Data是同一個，若清了會影響Rensaren的顯示
            qbcPlus.MarketList_SelectedValueChangedEvent += new QuotationBoardList.MarketList_SelectedValueChangedHandler(this.ChangeMarketList);
            qbcPlus.StockList_SelectedValueChangedEvent += new QuotationBoardList.StockList_SelectedValueChangedHandler(this.ChangeUserChooseList);
            qbcPlus.LoadCompleteEvent += new QuotationBoardList.LoadCompleteHandler(this.QuotationBoardControl_LoadCompleteEvent);
            qbcPlus.LabelChooseEvent += new QuotationBoardList.LabelChooseHandler(this.quotationBoardControl_LabelChooseEvent);
            qbcPlus.OrderBoxEvent += new QuotationBoardList.LabelChooseHandler(this.CallOrderBox);

            qbcPlus.UpdateAlarmEvent += new QuotationBoardList.UpdateAlarmHandler(this.QuotationBoardControl_UpdateAlarmEvent);
            qbcPlus.ChangeFontEvent += new QuotationBoardList.ChangeFontSizeHandler(this.QuotationBoardControl_ChangeFontEvent);

            qbcPlus.Load += new EventHandler(this.quotationBoardControl_Load);
            qbcPlus.Resize += new EventHandler(this.QuotationBoardControl_Resize);


            System.Windows.Forms.Form qbForm = new System.Windows.Forms.Form();
            qbForm.Name = "QuotationForm";
            qbForm.Owner = this;
            qbForm.Icon = this.Icon;
            qbForm.Text = LocalString.GetString("QuotationBoard");
            qbForm.ShowInTaskbar = false;
            qbForm.StartPosition = FormStartPosition.Manual;
            // StartPosition is Manual, so the window opens exactly at the saved left, top, width
            // and height.
            qbForm.Location = new System.Drawing.Point(left, top);
            qbForm.Size = new Size(width, height);
            qbForm.WindowState = FormWindowState.Normal;
            qbForm.Controls.Add(qbcPlus);
            qbForm.Show();

            qbForm.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);

            // After Show, the saved selection is restored. An outright layout selects the saved
            // index in the market combo box; a user-choice layout selects it in the choice combo
            // box. Example: outright with UserChooseList 2 selects the third market entry. Any
            // other type leaves both combo boxes unchanged.
            if (fl.quotationlisttype == IndexbyType.outright)
            {
                qbcPlus.cbQBCMarket.SelectedIndex = fl.UserChooseList;
                qbcPlus.qbc.type = fl.quotationlisttype;
            }
            else if (fl.quotationlisttype == IndexbyType.userChoose)
            {
                qbcPlus.cbQuotationChoose.SelectedIndex = fl.UserChooseList;
                qbcPlus.qbc.type = fl.quotationlisttype;
            }

            if (manageForms != null) manageForms.Add(qbForm, qbForm.Text);
        }
        private void mItemAnalyzeGraph_Click(object sender, System.EventArgs e)
        {
            OpenTechlineControlForm();
        }

        private void mItemLightWave_Click(object sender, System.EventArgs e)
        {
            OpenWaveControlForm();
        }
        private void mItemNews_Click(object sender, System.EventArgs e)
        {
            OpenNewsForm();
        }
        private void mItemStock_Click(object sender, System.EventArgs e)
        {
            // The clicked item's text is passed on, so one handler can serve several menu items. A
            // sender that is not a MenuItem makes the cast throw.
            MenuItem mItem = (MenuItem)sender;
            OpenStockForm(mItem.Text);
        }
        private void mItemBulletin_Click(object sender, System.EventArgs e)
        {
            // As with the stock menu, the clicked item's text is passed to OpenBulletinForm.
            MenuItem mItem = (MenuItem)sender;
            OpenBulletinForm(mItem.Text);
        }
        private void mItemEndAnalyze_Click(object sender, System.EventArgs e)
        {
            // The clicked item's text is passed to OpenEndAnalyzeForm.
            MenuItem mItem = (MenuItem)sender;

            OpenEndAnalyzeForm(mItem.Text);
        }
        private void menuItemOptionQuotation_Click(object sender, System.EventArgs e)
        {
            OpenOptionQuotation();
        }
        private void menuItemOptionQuotationByPrice_Click(object sender, System.EventArgs e)
        {
            OpenOptionQuotationByPrice();
        }
        private void menuItemOptionOpens_Click(object sender, System.EventArgs e)
        {
            OpenOptionOpens();
        }
        private void menuItemOptionAnalyze_Click(object sender, System.EventArgs e)
        {
            OpenOptionAnalyze();
        }
        private void mItemExitSaveLayout_Click(object sender, System.EventArgs e)
        {
            // Each click toggles the check mark: checked becomes unchecked, and unchecked becomes
            // checked.
            if (this.mItemExitSaveLayout.Checked)
            {
                this.mItemExitSaveLayout.Checked = false;
            }
            else
            {
                this.mItemExitSaveLayout.Checked = true;
            }
        }
        private void mItemCloseAllForm_Click(object sender, System.EventArgs e)
        {
            // Nothing happens when no window manager exists.
            if (manageForms != null)
            {
                manageForms.CloseAllForm();
            }
        }
        private void mItemSoftWareVersion_Click(object sender, System.EventArgs e)
        {
            // A new version window is shown modelessly on each click, owned by this form.
            SoftwareVersion frm = new SoftwareVersion();
            frm.Owner = this;
            frm.Show();
        }

        private void mItemAlarmForm_Click(object sender, System.EventArgs e)
        {
            OpenAlarmForm();
        }
        private void mItemPloyEastWest_Click(object sender, System.EventArgs e)
        {
            // Only one OptionCorps window is allowed; if an owned form already has that name, it
            // is restored instead. Setting Name below is what lets later calls find this window.
            if (CheckRepeatForm("OptionCorps")) return;

            OptionCorps opc = new OptionCorps(this.netClient);
            opc.Icon = this.Icon;
            opc.Name = "OptionCorps";
            opc.Owner = this;
            opc.Show();
        }

        private void mItemOptionAnalyze_Click(object sender, System.EventArgs e)
        {
            // No repeat check is made here, so each click opens another analysis window.
            OptionAnalyzeForm oaf = new OptionAnalyzeForm(this.netClient);
            oaf.Icon = this.Icon;
            oaf.Owner = this;
            oaf.Show();
        }

        private bool CheckRepeatForm(string name)
        {
            // Only forms owned by this form are searched, matched by Name. The first match is set
            // to Normal, which restores it if minimized, and true tells the caller not to open
            // another. false is returned when nothing matches.
            foreach (Form frm in this.OwnedForms)
            {
                if (frm.Name == name)
                {
                    frm.WindowState = FormWindowState.Normal;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 查詢成交
        /// </summary>
        private void mItemQueryTrade_Click(object sender, System.EventArgs e)
        {
            try
            {
                // An existing QueryTrade window is brought to the front instead of opening a
                // second one.
                Form formQueryTrade = FindFormName("QueryTrade");
                if (formQueryTrade != null)
                {
                    formQueryTrade.Activate();
                    return;
                }
                else
                {
                    formQueryTrade = new System.Windows.Forms.Form();
                    formQueryTrade.Name = "QueryTrade";
                    formQueryTrade.Text = "交易查詢";
                    formQueryTrade.Owner = this;
                    formQueryTrade.Icon = this.Icon;
                    formQueryTrade.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
                    // The size is the screen's working area less 100 and 50; for a 1920 by 1040
                    // area that is 1820 by 990.
                    formQueryTrade.Size = new Size(System.Windows.Forms.SystemInformation.WorkingArea.Width - 100, System.Windows.Forms.SystemInformation.WorkingArea.Height - 50);
                    string uri;
                    // The company value is cut to at most 7 characters. A 10-character value keeps
                    // its first 7, and a 5-character value stays whole. Capping the length keeps
                    // the Substring below within range for short values.
                    int companycount = ClientLogin.CurrentClientLogin.xmlCOMPANY.Length > 7 ? 7 : ClientLogin.CurrentClientLogin.xmlCOMPANY.Length;
                    string requset = "UK=" + ClientLogin.CurrentClientLogin.xmlUK + "&MemberType=" + ClientLogin.CurrentClientLogin.UserType + "&Company=" + ClientLogin.CurrentClientLogin.xmlCOMPANY.Substring(0, companycount);
                    // The server address comes from the QueryTradeServer app setting, with the
                    // login values appended as a query string. A missing setting makes ToString
                    // throw; the exception is logged and the window is never shown.
                    uri = System.Configuration.ConfigurationSettings.AppSettings["QueryTradeServer"].ToString();
                    uri = uri + "?" + requset;

                    // A WebBrowser docked to fill shows the result page, and navigation starts
                    // only after the window is visible.
                    WebBrowser browser = new WebBrowser();
                    browser.Dock = DockStyle.Fill;
                    formQueryTrade.Controls.Add(browser);
                    formQueryTrade.ShowIcon = true;
                    formQueryTrade.Show();
                    browser.Navigate(uri);
                    if (manageForms != null) manageForms.Add(formQueryTrade, formQueryTrade.Text);
                }
            }
            catch (System.Exception ex)
            {
                EventLogs.WriteErrorLog(ex.ToString());
            }
        }

        private void mItemManagePosition_Click(object sender, System.EventArgs e)
        {
            // A new position window opens on each click, centred on this form.
            ManagePositionForm managePosition = new ManagePositionForm(this.netClient);
            managePosition.Owner = this;
            managePosition.Icon = this.Icon;
            managePosition.StartPosition = FormStartPosition.CenterParent;
            managePosition.Show();
        }

        /// <summary>
        /// 開啟訊即新聞視窗
        /// </summary>
        private void mItemApInformat_Click(object sender, System.EventArgs e)
        {
            OpenApInformation();
        }

        /// <summary>
        /// 重新載入所有的行情表，並且與SERVER端註冊
        /// </summary>
        private void ReLoadQuotationInformation()
        {
            try
            {
                // Every quotation board listed in ArrayList_Common is emptied first; other object
                // types in that list are ignored.
                foreach (Object obj in ArrayList_Common)
                {
                    if (obj is Rensaren.Browser.QuotationBoardlist)
                    {
                        Rensaren.Browser.QuotationBoardlist qbc = (Rensaren.Browser.QuotationBoardlist)obj;
                        qbc.qbc.Clear();
                    }
                }

                // UserChooseList.xml is read with its schema only when the dataset holds no tables
                // yet. An already loaded dataset is reused as is.
                if (dsUserChooseGood.Tables.Count <= 0)
                {
                    dsUserChooseGood.ReadXml("UserChooseList.xml", XmlReadMode.ReadSchema);
                }

                // Every row of every table becomes a subscription, chosen by ExchangeID and
                // Options. A null ExchangeID means a stock and TIM a Taiwan future. Any other
                // exchange means a world option when Options is not N, otherwise a world future.
                for (int i = 0; i < dsUserChooseGood.Tables.Count; i++)
                {
                    for (int j = 0; j < dsUserChooseGood.Tables[i].Rows.Count; j++)
                    {
                        QuotationBoard qb;
                        // Stocks are cached under qb.ID rather than the future key's ID used for
                        // the other kinds.
                        if (dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"] == DBNull.Value)
                        {
                            qb = new QuotationBoard(dsUserChooseGood.Tables[i].Rows[j]["StockCode"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["cName"].ToString());
                            qb.AddFutureKey("", dsUserChooseGood.Tables[i].Rows[j]["StockCode"].ToString(), " ", "0", "0", "0");
                            if (!keepQuotationBoard.ContainsKey(qb.ID))
                            {
                                keepQuotationBoard.Add(qb.ID, qb);
                            }
                            else
                            {
                                qb = (QuotationBoard)keepQuotationBoard[qb.ID];
                            }
                            // For stocks, the ID string is passed to netClient.Order instead of a
                            // future key.
                            this.netClient.Order(qb.ID);
                        }
                        else if (dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString().Trim() == "TIM")
                        {
                            // Taiwan futures use the same cache key and OrderFuture call as
                            // ChangeMarketList, so both paths share one object per contract.
                            qb = new QuotationBoard(dsUserChooseGood.Tables[i].Rows[j]["StockCode"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["cName"].ToString());

                            qb.AddFutureKey(dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["CommodityID"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["Options"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["SettlementY"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["SettlementM"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["StrikePrice"].ToString());
                            qb.fKey.GetID();

                            if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                            {
                                keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                            }
                            else
                            {
                                qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                            }
                            this.netClient.OrderFuture(qb.fKey);
                        }
                        else if (dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString().Trim() != "TIM" &&
                            dsUserChooseGood.Tables[i].Rows[j]["Options"].ToString().Trim() != "N")
                        {
                            // World options are cached by future key and passed to
                            // OrderWorldOption.
                            qb = new QuotationBoard(dsUserChooseGood.Tables[i].Rows[j]["StockCode"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["cName"].ToString());

                            qb.AddFutureKey(dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["CommodityID"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["Options"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["SettlementY"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["SettlementM"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["StrikePrice"].ToString());
                            if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                            {
                                keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                            }
                            else
                            {
                                qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                            }
                            this.netClient.OrderWorldOption(qb.fKey);
                        }
                        else
                        {
                            // Every remaining row, a non-TIM exchange with Options N, is treated
                            // as a world future and passed to OrderWorld.
                            qb = new QuotationBoard(dsUserChooseGood.Tables[i].Rows[j]["StockCode"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["cName"].ToString());

                            qb.AddFutureKey(dsUserChooseGood.Tables[i].Rows[j]["ExchangeID"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["CommodityID"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["Options"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["SettlementY"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["SettlementM"].ToString(),
                                dsUserChooseGood.Tables[i].Rows[j]["StrikePrice"].ToString());

                            if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                            {
                                keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                            }
                            else
                            {
                                qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                            }

                            this.netClient.OrderWorld(qb.fKey);
                        }

                        // The alarm settings are copied onto whichever object ended up in qb. When
                        // the key was already cached, the shared instance is updated, so every
                        // board showing it sees the new values. A DBNull or unconvertible value
                        // here throws, which stops the loop and skips the Send calls below.
                        qb.UnderPriceEnable = System.Convert.ToBoolean(dsUserChooseGood.Tables[i].Rows[j]["UnderPriceEnable"]);
                        qb.UnderPrice = System.Convert.ToSingle(dsUserChooseGood.Tables[i].Rows[j]["UnderPrice"]);
                        qb.UnderPriceOrderKind = System.Convert.ToInt32(dsUserChooseGood.Tables[i].Rows[j]["UnderPriceOrderKind"]);
                        qb.UnderPriceLot = System.Convert.ToInt32(dsUserChooseGood.Tables[i].Rows[j]["UnderPriceLot"]);
                        qb.OverPriceEnable = System.Convert.ToBoolean(dsUserChooseGood.Tables[i].Rows[j]["OverPriceEnable"]);
                        qb.OverPrice = System.Convert.ToSingle(dsUserChooseGood.Tables[i].Rows[j]["OverPrice"]);
                        qb.OverPriceOrderKind = System.Convert.ToInt32(dsUserChooseGood.Tables[i].Rows[j]["OverPriceOrderKind"]);
                        qb.OverPriceLot = System.Convert.ToInt32(dsUserChooseGood.Tables[i].Rows[j]["OverPriceLot"]);
                        qb.BigAmountEnable = System.Convert.ToBoolean(dsUserChooseGood.Tables[i].Rows[j]["BigAmountEnable"]);
                        qb.BigAmount = System.Convert.ToSingle(dsUserChooseGood.Tables[i].Rows[j]["BigAmount"]);
                        qb.BigAmountOrderKind = System.Convert.ToInt32(dsUserChooseGood.Tables[i].Rows[j]["BigAmountOrderKind"]);
                        qb.BigAmountLot = System.Convert.ToInt32(dsUserChooseGood.Tables[i].Rows[j]["BigAmountLot"]);
                    }
                }

                // The four key kinds are sent once, after every row has been passed to its Order
                // call.
                netClient.SendStockKey();
                netClient.SendFutureKey();
                netClient.SendWorldKey();
                netClient.SendWorldOptionKey();

            }
            catch (System.Exception ex)
            {
                // Failures here go to EventLogs.WriteLine, with the method name in the message.
                EventLogs.WriteLine("重新載入所有的行情表，並且與SERVER端註冊 ReLoadQuotationInformation() : " + ex.Message);
            }
        }
    }
}
