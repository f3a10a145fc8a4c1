/*
 * Builds and refreshes quotation boards for the user's chosen-goods lists, opens the
 * group-management and group-order windows, and creates quotation board list controls wired to
 * this form's handlers. ReLoadQuotationInformation is the central path: each row of
 * dsUserChooseGood.Tables[index] becomes a QuotationBoard, which is shared through the
 * keepQuotationBoard cache, added to a QuotationBoardControl and registered with netClient, and
 * all four key groups are then sent. The resize and load-complete handlers call back into it, so a
 * control that has not finished loading only records the market and index it was given, and the
 * reload is replayed later. Windows are looked up by form name, and a form that is found is only
 * activated. SetGroupOrderPrice loads dtWorldFuture from an XML file on first use, keeps it for
 * later calls, and passes a clicked price to the group-order page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.UI;
using Jalnotec.Common;
using Jalnotec.Stocks;

namespace Robot
{
    public partial class RobotForm : System.Windows.Forms.Form
    {
        #region 行情表相關
        /// <summary>
        /// 重新載入報價表
        /// </summary>
        private void ReLoadQuotationInformation(object obj, int TableIndex)
        {
            // obj may be a QuotationBoardControl or a QuotationBoardList that wraps one in qbc. An
            // object of any other type matches neither branch and nothing happens. An out-of-range
            // TableIndex throws inside this outer try, so it is only logged.
            try
            {
                // The GetType() equality test is exact, so a subclass of either type matches
                // neither branch.
                if (obj.GetType() == typeof(QuotationBoardControl))
                {
                    QuotationBoardControl qc = (QuotationBoardControl)obj;
                    // An empty Market marks the control as showing a chosen list rather than a
                    // market. QuotationBoardControl_Resize reads this to decide whether to reload
                    // through this method or through ChangeMarketList.
                    qc.Market = "";
                    // The index is stored before the LoadCompleted check so that
                    // QuotationBoardControl_LoadCompleteEvent can repeat this reload with the same
                    // table once loading finishes.
                    qc.TempUserChooseListIndex = TableIndex;

                    // Until loading completes, nothing is cleared or registered, and the work
                    // waits for the load-complete event.
                    if (!qc.LoadCompleted)
                    {
                        return;
                    }

                    // Existing boards are cleared so the control ends up holding exactly the rows
                    // of the chosen table.
                    qc.Clear();

                    // The ExchangeID and Options columns pick one of four paths for each row. A
                    // DBNull ExchangeID means a stock keyed by StockCode. A trimmed ExchangeID
                    // equal to TIM goes to AddNewTaiwanFuture whatever Options holds. Any other
                    // exchange goes to AddNewWorldOption when trimmed Options is not N, and to
                    // AddNewWorldFuture when it is. An empty-string ExchangeID is not DBNull, so
                    // it falls to the option or future path.
                    for (int i = 0; i < dsUserChooseGood.Tables[TableIndex].Rows.Count; i++)
                    {
                        // The per-row try logs a failing row and moves on, so one bad row does not
                        // stop the rest of the table from loading.
                        try
                        {
                            if (dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"] == DBNull.Value)
                            {
                                // A stock still gets a future key, with an empty exchange,
                                // StockCode as commodity, a blank option and zero settlement and
                                // strike fields. Its cache entry and subscription use myQb.ID
                                // rather than fKey.GetID().
                                QuotationBoard myQb = new QuotationBoard(dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["cName"].ToString());
                                myQb.AddFutureKey("", dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), " ", "0", "0", "0");
                                // keepQuotationBoard holds one board per key for all controls.
                                // When the key is already cached, the board just built is dropped
                                // and the cached one is used, so each control showing that key
                                // gets the same object. Checking first keeps Add from receiving a
                                // duplicate key.
                                if (!keepQuotationBoard.ContainsKey(myQb.ID))
                                {
                                    keepQuotationBoard.Add(myQb.ID, myQb);
                                }
                                else
                                {
                                    myQb = (QuotationBoard)keepQuotationBoard[myQb.ID];
                                }
                                qc.AddNewQuotationBoard(myQb);
                                // Each Order call here is matched by the Send*Key calls after the
                                // loop, so all rows are registered before any key group is sent.
                                netClient.Order(myQb.ID);
                            }
                            else if (dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString().Trim() == "TIM")
                            {
                                // Taiwan futures build their key from six columns in this order:
                                // ExchangeID, CommodityID, Options, SettlementY, SettlementM and
                                // StrikePrice. Both world paths use the same six-column key, and
                                // all three non-stock paths cache by fKey.GetID().
                                QuotationBoard qb = new QuotationBoard(dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["cName"].ToString());
                                qb.AddFutureKey(dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["CommodityID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["Options"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementY"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementM"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["StrikePrice"].ToString());
                                if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                {
                                    keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                }
                                else
                                {
                                    qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                }
                                qc.AddNewTaiwanFuture(qb);
                                // Taiwan futures are registered through OrderFuture with the full
                                // key object rather than a string ID.
                                netClient.OrderFuture(qb.fKey);
                            }
                            else if (dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString().Trim() != "TIM" && dsUserChooseGood.Tables[TableIndex].Rows[i]["Options"].ToString().Trim() != "N")
                            {
                                // This path is reached only when ExchangeID is present and not
                                // TIM, so the Options column alone decides between world option
                                // and world future.
                                QuotationBoard qb = new QuotationBoard(dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["cName"].ToString());
                                qb.AddFutureKey(dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["CommodityID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["Options"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementY"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementM"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["StrikePrice"].ToString());
                                if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                {
                                    keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                }
                                else
                                {
                                    qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                }
                                qc.AddNewWorldOption(qb);
                                netClient.OrderWorldOption(qb.fKey);
                            }
                            else
                            {
                                // A non-TIM exchange whose trimmed Options equals N arrives here
                                // and is registered through OrderWorld as a world future.
                                QuotationBoard myQb = new QuotationBoard(dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["cName"].ToString());
                                myQb.AddFutureKey(dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["CommodityID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["Options"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementY"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementM"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["StrikePrice"].ToString());
                                if (!keepQuotationBoard.ContainsKey(myQb.fKey.GetID()))
                                {
                                    keepQuotationBoard.Add(myQb.fKey.GetID(), myQb);
                                }
                                else
                                {
                                    myQb = (QuotationBoard)keepQuotationBoard[myQb.fKey.GetID()];
                                }
                                qc.AddNewWorldFuture(myQb);
                                netClient.OrderWorld(myQb.fKey);
                            }
                        }
                        catch (Exception exp)
                        {
                            // The log text names the branch, which tells a bare-control failure
                            // apart from the list failure logged further down.
                            EventLogs.WriteLine("ReLoadQuotationInformation()  (obj.GetType() == typeof(QuotationBoardControl)) : " + exp.Message);
                        }
                    }

                    // All four key groups are sent even when the table has no rows of a given
                    // kind, has no rows at all, or had rows that failed.
                    netClient.SendStockKey();
                    netClient.SendFutureKey();
                    netClient.SendWorldKey();
                    netClient.SendWorldOptionKey();
                }
                else if (obj.GetType() == typeof(QuotationBoardList))
                {
                    // The list variant applies the same per-row handling to its inner qbc control.
                    // Market and TempUserChooseListIndex are set on that inner control because the
                    // resize and load-complete handlers read them there.
                    QuotationBoardList qlist = (QuotationBoardList)obj;

                    QuotationBoardControl qc = qlist.qbc;
                    qc.Market = "";
                    qc.TempUserChooseListIndex = TableIndex;

                    // As in the branch above, a control that is still loading keeps only the
                    // stored index, and the reload happens on its load-complete event.
                    if(!qc.LoadCompleted)
                    {
                        return;
                    }

                        qc.Clear();

                        for (int i = 0; i < dsUserChooseGood.Tables[TableIndex].Rows.Count; i++)
                        {
                            try
                            {
                                // Row classification matches the bare-control branch: DBNull means
                                // a stock, TIM means a Taiwan future, Options other than N means a
                                // world option, and anything else means a world future.
                                if (dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"] == DBNull.Value)
                                {
                                    QuotationBoard myQb = new QuotationBoard(dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["cName"].ToString());
                                    myQb.AddFutureKey("", dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), " ", "0", "0", "0");
                                    if (!keepQuotationBoard.ContainsKey(myQb.ID))
                                    {
                                        keepQuotationBoard.Add(myQb.ID, myQb);
                                    }
                                    else
                                    {
                                        myQb = (QuotationBoard)keepQuotationBoard[myQb.ID];
                                    }
                                    qc.AddNewQuotationBoard(myQb);
                                    // The stock is registered by myQb.ID, which matches the key
                                    // used to cache it.
                                    netClient.Order(myQb.ID);
                                }
                                else if (dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString().Trim() == "TIM")
                                {
                                    QuotationBoard qb = new QuotationBoard(dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["cName"].ToString());
                                    qb.AddFutureKey(dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["CommodityID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["Options"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementY"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementM"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["StrikePrice"].ToString());
                                    if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                    {
                                        keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                    }
                                    else
                                    {
                                        qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                    }
                                    qc.AddNewTaiwanFuture(qb);
                                    netClient.OrderFuture(qb.fKey);
                                }
                                else if (dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString().Trim() != "TIM" && dsUserChooseGood.Tables[TableIndex].Rows[i]["Options"].ToString().Trim() != "N")
                                {
                                    QuotationBoard qb = new QuotationBoard(dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["cName"].ToString());
                                    qb.AddFutureKey(dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["CommodityID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["Options"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementY"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementM"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["StrikePrice"].ToString());
                                    if (!keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                                    {
                                        keepQuotationBoard.Add(qb.fKey.GetID(), qb);
                                    }
                                    else
                                    {
                                        qb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                                    }
                                    qc.AddNewWorldOption(qb);
                                    netClient.OrderWorldOption(qb.fKey);
                                }
                                else
                                {
                                    QuotationBoard myQb = new QuotationBoard(dsUserChooseGood.Tables[TableIndex].Rows[i]["StockCode"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["cName"].ToString());
                                    myQb.AddFutureKey(dsUserChooseGood.Tables[TableIndex].Rows[i]["ExchangeID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["CommodityID"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["Options"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementY"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["SettlementM"].ToString(), dsUserChooseGood.Tables[TableIndex].Rows[i]["StrikePrice"].ToString());
                                    if (!keepQuotationBoard.ContainsKey(myQb.fKey.GetID()))
                                    {
                                        keepQuotationBoard.Add(myQb.fKey.GetID(), myQb);
                                    }
                                    else
                                    {
                                        myQb = (QuotationBoard)keepQuotationBoard[myQb.fKey.GetID()];
                                    }
                                    qc.AddNewWorldFuture(myQb);
                                    netClient.OrderWorld(myQb.fKey);
                                }
                            }
                            catch (Exception exp)
                            {
                                // A failing row is logged with the list-branch tag and skipped.
                                EventLogs.WriteLine("ReLoadQuotationInformation()  (obj.GetType() == typeof(QuotationBoardList)) : " + exp.Message);
                            }
                        }

                        // Keys are sent once, after every row of the table has been processed.
                        netClient.SendStockKey();
                        netClient.SendFutureKey();
                        netClient.SendWorldKey();
                        netClient.SendWorldOptionKey();
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers failures outside the per-row tries, such as a bad
                // TableIndex or a failing Send call.
                EventLogs.WriteLine("重新載入行情表ReLoadQuotationInformation()" + ex.Message);
            }
        }
        #endregion 行情表相關

        #region 群組管理
        /// <summary>
        /// Default geometry is 970 by 600, placed at (0, 50).
        /// </summary>
        private void OpenGroupManage(string URL)
        {
            OpenGroupManage(970, 600, 0, 50, URL);
        }

        private void OpenGroupManage(int width, int height, int left, int top, string URL)
        {
            // The new form is named GroupManage below, so a later call that finds it only
            // activates it instead of opening a second copy.
            Form frm = FindFormName("GroupManage");
            if (frm == null)
            {
                // Navigation is deferred. The URL is kept in the browser's Tag, and
                // GroupOrder_HandleCreated navigates to it once the control's window handle is
                // created.
                Rensaren.News.wWebBrowser browser = new Rensaren.News.wWebBrowser();
                browser.Dock = DockStyle.Fill;
                // WebBrowser hides Enabled with a setter that throws: the control's own is set
                ((Control)browser).Enabled = true;
                browser.Location = new System.Drawing.Point(0, 0);
                // This size is provisional, because Dock.Fill resizes the browser to the form's
                // client area once it is added.
                browser.Size = new System.Drawing.Size(500, 300);
                browser.Tag = URL;
                browser.HandleCreated += new EventHandler(GroupOrder_HandleCreated);

                Form mainform = new System.Windows.Forms.Form();
                // The host form's Tag holds the browser, so code that finds this form can reach
                // the browser through Tag.
                mainform.Tag = browser;
                mainform.Name = "GroupManage";
                mainform.Icon = this.Icon;
                mainform.Text = LocalString.GetString("群組管理");
                mainform.Location = new Point(left, top);
                mainform.Size = new System.Drawing.Size(width, height);
                // Manual start position makes the form use the Location set above instead of a
                // system-chosen one.
                mainform.StartPosition = FormStartPosition.Manual;
                mainform.Controls.Add(browser);

                // Closing goes to SubForm_Closing, the same handler the group-order window uses.
                mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
                mainform.Show();

                // The form is recorded in manageForms, keyed by the form and labelled with its
                // title, only when that collection exists.
                if (manageForms != null)
                {
                    manageForms.Add(mainform, mainform.Text);
                }

                mainform.Activate();
            }
            else
            {
                frm.Activate();
            }
        }
        #endregion 群組管理

        #region 報表功能
        /// <summary>
        /// Default geometry is 970 by 800, placed at (10, 10).
        /// </summary>
        private void OpenGroupOrder(string URL)
        {
            OpenGroupOrder(970, 800, 10, 10, URL);
        }


        private void OpenGroupOrder(int width, int height, int left, int top, string URL)
        {
            // A form already found under this name is only activated, and none of its events are
            // wired a second time.
            Form frm = FindFormName("GroupOrderWindow");
            if (frm == null)
            {
                // The group-order window carries its own QuotationBoardList, Qlist. Its events go
                // to the same handlers as the main lists, except that label clicks and order-box
                // requests both go to QuotationBoardControlGroup_LabelChooseEvent, which passes
                // prices to the group-order page.
                Rensaren.Browser.GroupOrder_Form browser = new Rensaren.Browser.GroupOrder_Form(URL);
                browser.Qlist.MarketList_SelectedValueChangedEvent += new QuotationBoardList.MarketList_SelectedValueChangedHandler(ChangeMarketList);
                browser.Qlist.StockList_SelectedValueChangedEvent += new QuotationBoardList.StockList_SelectedValueChangedHandler(ChangeUserChooseList);
                browser.Qlist.LoadCompleteEvent += new QuotationBoardList.LoadCompleteHandler(QuotationBoardControl_LoadCompleteEvent);
                browser.Qlist.LabelChooseEvent += new QuotationBoardList.LabelChooseHandler(QuotationBoardControlGroup_LabelChooseEvent);
                browser.Qlist.OrderBoxEvent += new QuotationBoardList.LabelChooseHandler(QuotationBoardControlGroup_LabelChooseEvent);
                browser.Qlist.UpdateAlarmEvent += new Jalnotec.UI.QuotationBoardList.UpdateAlarmHandler(QuotationBoardControl_UpdateAlarmEvent);
                browser.Qlist.Load += new System.EventHandler(quotationBoardControl_Load);
                browser.Qlist.Resize += new System.EventHandler(QuotationBoardControl_Resize);
                browser.Qlist.ChangeFontEvent += new QuotationBoardList.ChangeFontSizeHandler(QuotationBoardControl_ChangeFontEvent);
                // The font size from AppSets is applied to the inner control before the window is
                // shown.
                browser.Qlist.qbc.FontSize = AppSets.QuotationBoardFontSize;
                browser.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
                // With this form as Owner, the window stays above it and is minimized and closed
                // together with it.
                browser.Mainform.Owner = this;
                browser.Mainform.Show();

                if (manageForms != null)
                {
                    // The window's Mainform, not the GroupOrder_Form object, is what gets recorded
                    // in manageForms.
                    manageForms.Add(browser.Mainform, browser.Mainform.Text);
                }

                browser.Mainform.Activate();
            }
            else
            {
                frm.Activate();
            }
        }

        /// <summary>
        /// sender must be the clicked QuotationBoard and Name the clicked label's name. If no
        /// GroupOrderWindow form is found, the click is ignored. Otherwise the form's Tag is cast
        /// to the browser that receives the price.
        /// </summary>
        void QuotationBoardControlGroup_LabelChooseEvent(object sender, string Name)
        {
            QuotationBoard qb = (QuotationBoard)sender;
            Form frm = FindFormName("GroupOrderWindow");
            if (frm != null)
            {
                SetGroupOrderPrice((Rensaren.News.wWebBrowser)frm.Tag, qb, Name);
            }
        }

        /// <summary>
        /// This fires when the browser's handle is created, which happens as its host form is
        /// shown. It navigates to the URL stored in Tag, and any failure is logged rather than
        /// thrown.
        /// </summary>
        void GroupOrder_HandleCreated(object sender, System.EventArgs e)
        {
            try
            {
                Rensaren.News.wWebBrowser browser = (Rensaren.News.wWebBrowser)sender;
                browser.Navigate(browser.Tag.ToString());
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("設定群組下單" + ex.Message);
            }
        }

        void SetGroupOrderPrice(Rensaren.News.wWebBrowser browser, QuotationBoard qb, string Name)
        {
            // Only the labBailBuyPrice and labBailSalePrice labels are handled. Any other name
            // returns before the XML table is touched.
            string side, price;

            if (Name == "labBailBuyPrice")
            {
                // When the configured company name, lower-cased, equals the literal checked here,
                // the side letters are swapped. labBailBuyPrice then gives S and labBailSalePrice
                // gives B, whereas for any other company labBailBuyPrice gives B and
                // labBailSalePrice gives S.
                if (Jalnotec.Client.CompanyInfo.CompanyName.ToLower() == "rensaren")
                {
                    side = "S";
                }
                else
                {
                    side = "B";
                }
                // The price text is produced by Display.FixPointToString from the raw value
                // together with the board's FixPoint and Denominator.
                price = Display.FixPointToString(qb.BailBuyPrice, qb.FixPoint, qb.Denominator);
            }
            else if (Name == "labBailSalePrice")
            {
                if (Jalnotec.Client.CompanyInfo.CompanyName.ToLower() == "rensaren")
                {
                    side = "B";
                }
                else
                {
                    side = "S";
                }
                price = Display.FixPointToString(qb.BailSellPrice, qb.FixPoint, qb.Denominator);
            }
            else
            {
                return;
            }


            // dtWorldFuture is loaded on the first call and reused afterwards. The relative file
            // name resolves against the current directory. A file with no tables returns without
            // caching anything, so the next click tries to read it again. ReadXml runs outside the
            // try below, so a read failure propagates to the caller.
            if (dtWorldFuture == null)
            {
                DataSet ds = new DataSet();
                ds.ReadXml("WorldFutureList.xml", System.Data.XmlReadMode.Auto);
                if (ds.Tables.Count > 0)
                {
                    dtWorldFuture = ds.Tables[0];
                }
                else
                {
                    return;
                }
                ds.Dispose();

            }

            try
            {
                DataTable dt = dtWorldFuture;
                // The board's trimmed ExchangeID and CommodityID select the matching row. If there
                // is no match, the method returns without changing the page.
                DataRow[] datarow = dt.Select("ExchangeID='" + qb.fKey.StringExchangeID.Trim() + "' And CommodityID='" + qb.fKey.StringCommodityID.Trim() + "'");
                if (datarow.Length <= 0)
                {
                    return;
                }

                // This builds nine comma-separated fields: the row's fenreno_exh and fenreno_code,
                // then the key's option, settlement year, settlement month and strike, then side,
                // a constant 1, and the price, in the form
                // exh,code,option,year,month,strike,side,1,price. The capacity of 15 is only the
                // initial size, and the builder grows as needed.
                StringBuilder aps = new StringBuilder(15);
                aps.Append(datarow[0]["fenreno_exh"].ToString());
                aps.Append(",");
                aps.Append(datarow[0]["fenreno_code"].ToString());
                aps.Append(",");
                aps.Append(qb.fKey.bOption.ToString());
                aps.Append(",");
                aps.Append(qb.fKey.bSettlementYear.ToString().Trim());
                aps.Append(",");
                aps.Append(qb.fKey.bSettlementMonth.ToString().Trim());
                aps.Append(",");
                aps.Append(qb.fKey.StrikePrice.ToString().Trim());
                aps.Append(",");
                aps.Append(side);
                aps.Append(",");
                aps.Append("1");
                aps.Append(",");
                aps.Append(price);

                // The string is written into the element with id APString, and then the onclick
                // handlers of the SetPrice element are fired. If either element is missing, only
                // that step is skipped.
                HtmlElement h1 = browser.Document.GetElementById("APString");
                HtmlElement h2 = browser.Document.GetElementById("SetPrice");
                if (h1 != null)
                {
                    h1.InnerHtml = aps.ToString();
                }
                if (h2 != null)
                {
                    h2.RaiseEvent("onclick");
                }
            }
            catch (Exception ex)
            {
                // Failures in the lookup or the page update are logged as errors and not rethrown.
                EventLogs.WriteErrorLog("帶價給群組下單" + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Clicking the tray icon restores and activates the window, then hides the icon again.
        /// </summary>
        private void notifyIconRobot_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            this.Activate();
            if (notifyIconRobot.Visible)
            {
                notifyIconRobot.Visible = false;
            }
        }

        #region 報價表專區
        //正常版用
        private Rensaren.Browser.QuotationBoardlist SetupQuotationBoardList(System.Drawing.Size size,int ChooseList,DataTable dt)
        {
            // This builds a list from the market table dt, sizes it, binds it to dsUserChooseGood,
            // and wires every list event to this form's handlers. If that throws, the catch builds
            // a list with the parameterless constructor, which gets no table or size, wires the
            // same handlers and returns it, so the caller still receives a list.
            try
            {
                Rensaren.Browser.QuotationBoardlist qbl = new Rensaren.Browser.QuotationBoardlist(dt,size,dsUserChooseGood);
                qbl.Size = size;
                qbl.Location = new System.Drawing.Point(0, 0);

                qbl.MarketList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.MarketList_SelectedValueChangedHandler(ChangeMarketList);
                qbl.StockList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.StockList_SelectedValueChangedHandler(ChangeUserChooseList);
                //自選股用
                qbl.LoadCompleteEvent += new QuotationBoardList.LoadCompleteHandler(QuotationBoardControl_LoadCompleteEvent);
                //小單下單
                qbl.LabelChooseEvent += new QuotationBoardList.LabelChooseHandler(quotationBoardControl_LabelChooseEvent);
                // In the main lists, label clicks go to quotationBoardControl_LabelChooseEvent and
                // order-box requests go to CallOrderBox. The group-order window instead routes
                // both to the group-order handler.
                qbl.OrderBoxEvent += new QuotationBoardList.LabelChooseHandler(CallOrderBox);
                qbl.UpdateAlarmEvent += new Jalnotec.UI.QuotationBoardList.UpdateAlarmHandler(QuotationBoardControl_UpdateAlarmEvent);
                //新增改變字型大小功能
                qbl.ChangeFontEvent += new QuotationBoardList.ChangeFontSizeHandler(QuotationBoardControl_ChangeFontEvent);
                //畫面載入完成
                qbl.Load += new System.EventHandler(quotationBoardControl_Load);
                qbl.Resize += new System.EventHandler(QuotationBoardControl_Resize);
                return qbl;
            }
            catch (Exception ex)
            {
                // The fallback list is placed at the origin but given no Size, so its size depends
                // on the parameterless constructor.
                Rensaren.Browser.QuotationBoardlist qbl = new Rensaren.Browser.QuotationBoardlist();
                qbl.Location = new System.Drawing.Point(0, 0);

                qbl.MarketList_SelectedValueChangedEvent += new QuotationBoardList.MarketList_SelectedValueChangedHandler(ChangeMarketList);
                qbl.StockList_SelectedValueChangedEvent += new QuotationBoardList.StockList_SelectedValueChangedHandler(ChangeUserChooseList);
                //自選股用
                qbl.LoadCompleteEvent += new QuotationBoardList.LoadCompleteHandler(QuotationBoardControl_LoadCompleteEvent);
                //小單下單
                qbl.LabelChooseEvent += new QuotationBoardList.LabelChooseHandler(quotationBoardControl_LabelChooseEvent);
                qbl.OrderBoxEvent += new QuotationBoardList.LabelChooseHandler(CallOrderBox);
                qbl.UpdateAlarmEvent += new Jalnotec.UI.QuotationBoardList.UpdateAlarmHandler(QuotationBoardControl_UpdateAlarmEvent);
                //新增改變字型大小功能
                qbl.ChangeFontEvent += new QuotationBoardList.ChangeFontSizeHandler(QuotationBoardControl_ChangeFontEvent);
                //畫面載入完成
                qbl.Load += new System.EventHandler(quotationBoardControl_Load);
                qbl.Resize += new System.EventHandler(QuotationBoardControl_Resize);

                qbl.ResumeLayout();
                return qbl;
            }
            
        }
        //自選股組群用
        private Rensaren.Browser.QuotationBoardlist SetupQuotationBoardList(System.Drawing.Size size,int ChooseList, DataTable dt, string MarketName)
        {
            // This overload also passes MarketName to the list. Layout is suspended while the size
            // and handlers are set and resumed just before returning.
            try
            {
                Rensaren.Browser.QuotationBoardlist qbl = new Rensaren.Browser.QuotationBoardlist(dt, size, dsUserChooseGood, MarketName);
                qbl.SuspendLayout();
                qbl.Size = size;
                qbl.Location = new System.Drawing.Point(0, 0);

                qbl.MarketList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.MarketList_SelectedValueChangedHandler(ChangeMarketList);
                qbl.StockList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.StockList_SelectedValueChangedHandler(ChangeUserChooseList);
                //自選股用
                qbl.LoadCompleteEvent += new Jalnotec.UI.QuotationBoardList.LoadCompleteHandler(QuotationBoardControl_LoadCompleteEvent);
                //小單下單
                qbl.LabelChooseEvent += new Jalnotec.UI.QuotationBoardList.LabelChooseHandler(quotationBoardControl_LabelChooseEvent);
                qbl.OrderBoxEvent += new QuotationBoardList.LabelChooseHandler(CallOrderBox);
                qbl.UpdateAlarmEvent += new Jalnotec.UI.QuotationBoardList.UpdateAlarmHandler(QuotationBoardControl_UpdateAlarmEvent);
                //新增改變字型大小功能
                qbl.ChangeFontEvent += new QuotationBoardList.ChangeFontSizeHandler(QuotationBoardControl_ChangeFontEvent);
                //畫面載入完成
                qbl.Load += new System.EventHandler(quotationBoardControl_Load);
                qbl.Resize += new System.EventHandler(QuotationBoardControl_Resize);

                qbl.ResumeLayout();
                return qbl;
            }
            catch (Exception ex)
            {
                // The fallback is the same as in the first overload: a parameterless list with the
                // same handlers, returned instead of rethrowing.
                Rensaren.Browser.QuotationBoardlist qbl = new Rensaren.Browser.QuotationBoardlist();
                qbl.Location = new System.Drawing.Point(0, 0);

                qbl.MarketList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.MarketList_SelectedValueChangedHandler(ChangeMarketList);
                qbl.StockList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.StockList_SelectedValueChangedHandler(ChangeUserChooseList);
                //自選股用
                qbl.LoadCompleteEvent += new Jalnotec.UI.QuotationBoardList.LoadCompleteHandler(QuotationBoardControl_LoadCompleteEvent);
                //小單下單
                qbl.LabelChooseEvent += new Jalnotec.UI.QuotationBoardList.LabelChooseHandler(quotationBoardControl_LabelChooseEvent);
                qbl.OrderBoxEvent += new QuotationBoardList.LabelChooseHandler(CallOrderBox);
                qbl.UpdateAlarmEvent += new Jalnotec.UI.QuotationBoardList.UpdateAlarmHandler(QuotationBoardControl_UpdateAlarmEvent);
                //新增改變字型大小功能
                qbl.ChangeFontEvent += new QuotationBoardList.ChangeFontSizeHandler(QuotationBoardControl_ChangeFontEvent);
                //畫面載入完成
                qbl.Load += new System.EventHandler(quotationBoardControl_Load);
                qbl.Resize += new System.EventHandler(QuotationBoardControl_Resize);

                qbl.ResumeLayout();
                return qbl;
            }
        }
        //載入LayoutFile檔案
        private Rensaren.Browser.QuotationBoardlist SetupQuotationBoardList(System.Drawing.Size size, DataTable dt, Robot.FrameLayout fl)
        {
            // This overload restores a saved layout. The list type comes from
            // fl.quotationlisttype, and the chosen-list index comes from fl.UserChooseList and is
            // stored in qbc.index.
            try
            {
                Rensaren.Browser.QuotationBoardlist qbl = new Rensaren.Browser.QuotationBoardlist(dt, size, dsUserChooseGood);
                qbl.qbc.type = fl.quotationlisttype;
                qbl.qbc.index = fl.UserChooseList;
                qbl.MarketList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.MarketList_SelectedValueChangedHandler(ChangeMarketList);
                qbl.StockList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.StockList_SelectedValueChangedHandler(ChangeUserChooseList);
                //自選股用
                qbl.LoadCompleteEvent += new Jalnotec.UI.QuotationBoardList.LoadCompleteHandler(QuotationBoardControl_LoadCompleteEvent);
                //小單下單
                qbl.LabelChooseEvent += new Jalnotec.UI.QuotationBoardList.LabelChooseHandler(quotationBoardControl_LabelChooseEvent);
                qbl.OrderBoxEvent += new QuotationBoardList.LabelChooseHandler(CallOrderBox);
                qbl.UpdateAlarmEvent += new Jalnotec.UI.QuotationBoardList.UpdateAlarmHandler(QuotationBoardControl_UpdateAlarmEvent);
                //新增改變字型大小功能
                qbl.ChangeFontEvent += new QuotationBoardList.ChangeFontSizeHandler(QuotationBoardControl_ChangeFontEvent);
                //畫面載入完成
                qbl.Load += new System.EventHandler(quotationBoardControl_Load);
                qbl.Resize += new System.EventHandler(QuotationBoardControl_Resize);

                return qbl;
            }
            catch (Exception ex)
            {
                // The fallback uses a null table and a fixed 800 by 600 size. It keeps the saved
                // list type but does not assign qbc.index.
                Rensaren.Browser.QuotationBoardlist qbl = new Rensaren.Browser.QuotationBoardlist(null, new Size(800, 600), dsUserChooseGood);
                qbl.qbc.type = fl.quotationlisttype;
                qbl.MarketList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.MarketList_SelectedValueChangedHandler(ChangeMarketList);
                qbl.StockList_SelectedValueChangedEvent += new Jalnotec.UI.QuotationBoardList.StockList_SelectedValueChangedHandler(ChangeUserChooseList);
                //自選股用
                qbl.LoadCompleteEvent += new Jalnotec.UI.QuotationBoardList.LoadCompleteHandler(QuotationBoardControl_LoadCompleteEvent);
                //小單下單
                qbl.LabelChooseEvent += new Jalnotec.UI.QuotationBoardList.LabelChooseHandler(quotationBoardControl_LabelChooseEvent);
                qbl.OrderBoxEvent += new QuotationBoardList.LabelChooseHandler(CallOrderBox);
                qbl.UpdateAlarmEvent += new Jalnotec.UI.QuotationBoardList.UpdateAlarmHandler(QuotationBoardControl_UpdateAlarmEvent);
                //新增改變字型大小功能
                qbl.ChangeFontEvent += new QuotationBoardList.ChangeFontSizeHandler(QuotationBoardControl_ChangeFontEvent);
                //畫面載入完成
                qbl.Load += new System.EventHandler(quotationBoardControl_Load);
                qbl.Resize += new System.EventHandler(QuotationBoardControl_Resize);

                return qbl;
            }
        }

        /// <summary>
        /// Only lists whose inner control has finished loading and reports RowCountResized are
        /// rebuilt. Any other resize, or a sender of another type, is ignored.
        /// </summary>
        void QuotationBoardControl_Resize(object sender, EventArgs e)
        {
            if (sender is Rensaren.Browser.QuotationBoardlist)
            {
                Rensaren.Browser.QuotationBoardlist list = (Rensaren.Browser.QuotationBoardlist)sender;

                if (!list.qbc.LoadCompleted)
                {
                    return;
                }

                if (!list.qbc.RowCountResized)
                {
                    return;
                }

                // An empty Market means the control shows a chosen list, so it is reloaded with
                // its saved index. Otherwise the market is requested again with the saved Hot
                // flag.
                if (list.qbc.Market == "")
                {
                    this.ReLoadQuotationInformation(list.qbc, list.qbc.TempUserChooseListIndex);
                }
                else
                {
                    ChangeMarketList(list.qbc, list.qbc.Market, list.qbc.Hot);
                }
            }
        }

        /// <summary>
        /// This repeats a reload that ReLoadQuotationInformation deferred because loading was
        /// unfinished. A negative TempUserChooseListIndex means there is no chosen list to load, so
        /// nothing happens.
        /// </summary>
        void QuotationBoardControl_LoadCompleteEvent(object sender)
        {
            QuotationBoardControl qbc = (QuotationBoardControl)sender;
            if (qbc.TempUserChooseListIndex >= 0)
            {
                this.ReLoadQuotationInformation(qbc, qbc.TempUserChooseListIndex);
            }
        }
        #endregion 報價表專區
    }
}
