/*
 * Routes market-data client events, status-bar clicks and layout menu actions into the form's
 * shared state. Each quote arrival from the stock, domestic-futures and world-futures feeds
 * follows the same path. It reads the previous board from keepQuotationBoard and drops the board
 * if the key is unknown. It stores the new board, forwards it to the DDE server and to each
 * QuotationBoardlist in ArrayList_Common, then queues alarms computed against the previous board.
 * Connect and lose events swap a status-bar icon, and a successful connect also sends that feed's
 * keys. Layouts are loaded from numbered panels or from a menu rebuilt from the Layout directory,
 * and saving rebuilds that menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Robot
{
    public partial class RobotForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Relative directory name, so it resolves against the process's current working directory.
        /// AddCustomsLayout, ItemCustomsLayout_Click and the save dialog's starting folder all
        /// depend on that directory staying put.
        /// </summary>
        private const string LAYOUT = "Layout";

        /// <summary>
        /// 設定 委託 欄位
        /// </summary>
        /// <param name="msg"></param>
        private void SetAlarmOrderInformation(Jalnotec.Stocks.AlarmMessage msg)
        {
            // OrderPrice is filled from BailBuyPrice, formatted with the board's FixPoint and
            // Denominator. This happens before CallOrderBox, so the order box receives the
            // formatted price through LowData.
            msg.LowData.OrderPrice = Jalnotec.Messages.Display.FixPointToString(msg.LowData.BailBuyPrice, (int)msg.LowData.FixPoint, (int)msg.LowData.Denominator);

            // The kind of the alarm's own rule (state 0 over, 1 under, 2 big amount): kind 1 opens a
            // buy box; every other value opens a sell box. Price argument 0 and the current login's
            // account are always passed.
            if ((msg.State == 0 ? msg.LowData.OverPriceOrderKind : msg.State == 2 ? msg.LowData.BigAmountOrderKind : msg.LowData.UnderPriceOrderKind) == 1)
                CallOrderBox(msg.LowData, "B", 0, msg.Lot, Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno);
            else
                CallOrderBox(msg.LowData, "S", 0, msg.Lot, Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno); 
        }

        /// <summary>
        /// 叫出警示聲音設定的表單
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mItemAlarm_Click(object sender, System.EventArgs e)
        {
            string sAlarmAudioFileName = UserInfo.AlarmAudioFileName;
            // The form is built on the shared UserInfo and shown modeless, so this method returns
            // at once. The Closing handler is attached before Show, so the close is always
            // observed by SetupAlarmCollect_Closing.
            Robot.SetupAlarmCollectForm sForm = new SetupAlarmCollectForm(UserInfo);

            sForm.Closing += new System.ComponentModel.CancelEventHandler(SetupAlarmCollect_Closing);
            sForm.Owner = this;
            sForm.Icon = this.Icon;
            sForm.Top = 10;
            sForm.Left = 50;
            sForm.Show();
        }


        /// <summary>
        /// Alarm-grid order requests take the same path as any other alarm order.
        /// </summary>
        private void AlarmGrid_AlarmOrderEvent(Jalnotec.Stocks.AlarmMessage msg)
        {
            SetAlarmOrderInformation(msg);
        }

        private void menuItemSetupProxy_Click(object sender, System.EventArgs e)
        {
            Robot.FormSetupProxy form = new FormSetupProxy();

            form.Icon = this.Icon;
            // Modal dialog: only an OK result triggers the reload-and-close path; Cancel leaves
            // the program running unchanged.
            System.Windows.Forms.DialogResult res = form.ShowDialog();

            if (res == DialogResult.OK)
            {
                //有連線修改，關閉應用程式然後再開啟
                isReLoad = true;
                CloseProgram();
            }
        }

        /// <summary>
        /// 狀態列點擊後的動作，變更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sBar_PanelClick(object sender, System.Windows.Forms.StatusBarPanelClickEventArgs e)
        {
            Jalnotec.Common.EventLogs.WriteLine("sBar_PanelClick() : " + e.StatusBarPanel.Text);
            // Dispatch is on the clicked panel's Text, not its index. Text "n" from 1 to 12 loads
            // LayoutNN.lay, marks Panels[n-1] and uses icon StateBarIcons[7 + 2n]. For example,
            // "5" loads Layout05.lay and sets Panels[4] to StateBarIcons[17]. Text that matches no
            // case does nothing.
            switch (e.StatusBarPanel.Text)
            {
                //====================================================
                // 讀取使用者自定義 Layout
                //====================================================
                case "1":
                    // Order in each layout case: clear the icons, close every managed form (only
                    // if manageForms exists), load the layout, then set the clicked panel's icon.
                    // The path is built from ExecuteDirectory, unlike custom layouts, which use
                    // the relative LAYOUT folder.
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout01.lay");
                    //狀態列顯示
                    sBar.Panels[0].Icon = StateBarIcons[9];
                    break;

                case "2":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout02.lay");
                    //狀態列顯示
                    sBar.Panels[1].Icon = StateBarIcons[11];
                    break;

                case "3":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout03.lay");
                    //狀態列顯示
                    sBar.Panels[2].Icon = StateBarIcons[13];
                    break;

                case "4":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout04.lay");
                    //狀態列顯示
                    sBar.Panels[3].Icon = StateBarIcons[15];
                    break;

                case "5":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout05.lay");
                    //狀態列顯示
                    sBar.Panels[4].Icon = StateBarIcons[17];
                    break;

                case "6":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout06.lay");
                    //狀態列顯示
                    sBar.Panels[5].Icon = StateBarIcons[19];
                    break;

                case "7":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout07.lay");
                    //狀態列顯示
                    sBar.Panels[6].Icon = StateBarIcons[21];
                    break;

                case "8":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout08.lay");
                    //狀態列顯示
                    sBar.Panels[7].Icon = StateBarIcons[23];
                    break;

                case "9":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout09.lay");
                    //狀態列顯示
                    sBar.Panels[8].Icon = StateBarIcons[25];
                    break;

                case "10":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout10.lay");
                    //狀態列顯示
                    sBar.Panels[9].Icon = StateBarIcons[27];
                    break;

                case "11":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout11.lay");
                    //狀態列顯示
                    sBar.Panels[10].Icon = StateBarIcons[29];
                    break;

                case "12":
                    ClearStateBarIcons();
                    if (manageForms != null)
                        manageForms.CloseAllForm();

                    //應用視窗顯示					
                    LoadDefaultLayout(Jalnotec.Common.AppSets.ExecuteDirectory + @"\Layout\Layout12.lay");
                    //狀態列顯示
                    sBar.Panels[11].Icon = StateBarIcons[31];
                    break;



                // The VIP panel is recognised but deliberately does nothing.
                case "VIP":
                    break;

                case "警示音樂開關":
                    // Only acts while alarm music exists and its flag is true: playback stops and
                    // panel 18 gets icon 35 and its tooltip back. A click when nothing is playing
                    // changes nothing.
                    if (AlarmMusic != null && AlarmMusic.flag == true)
                    {
                        AlarmMusic.StopPlay();
                        sBar.Panels[18].Icon = StateBarIcons[35];
                        sBar.Panels[18].ToolTipText = "警示音樂開關";
                    }
                    break;

                case "OMS交易連線":
                    try
                    {
                        // Connects only when the login has the speedy-order right (any nonzero
                        // value) and the speedy link is not already up. Any exception is logged
                        // and the click is otherwise ignored.
                        if (Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.SF_SpeedyOrder)
                            != 0 &&
                            !Jalnotec.Order.SendOrderAPI.IsSpeedyConnected)
                        {
                            //User有OMS權限
                            //目前也未連線
                            sendorderapi.SpeedyConnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        Jalnotec.Common.EventLogs.WriteLine("sBar_PanelClick() click OMS交易連線 Exception :" + ex.ToString());
                    }
                    break;
            }
        }

        /// <summary>
        /// Stock boards arrive keyed by the ID argument. The previous board must be read before the
        /// store below overwrites it, because RelationAlarm at the end compares against it.
        /// </summary>
        private void netClient_StockDataArrivalEvent(string ID, Jalnotec.Stocks.QuotationBoard qb)
        {
            //最後一次行情


            Jalnotec.Stocks.QuotationBoard last = (Jalnotec.Stocks.QuotationBoard)keepQuotationBoard[ID];
            // 進行中的 verify 或是下的還沒執行的查詢，行情版仍會收到資料
            // 這時候的結果是找不到這個行情的，所以回傳會是 null
            if (last == null)
                return;


            keepQuotationBoard[ID] = qb;
            // DDE (ddeServer_RegisterStockEvent) keeps the stock also under its contract key
            if (keepQuotationBoard.ContainsKey(qb.fKey.GetID()))
                keepQuotationBoard[qb.fKey.GetID()] = qb;

            // Stock boards go to the DDE server unconditionally, whereas the futures handlers also
            // require a nonzero ReferPrice.
            if (ddeServer != null)
                ddeServer.OnNewDataArrival(qb);


            // Only QuotationBoardlist entries receive the board; other CommonUIRule entries in the
            // list are skipped.
            foreach (Rensaren.Common.CommonUIRule qlist in ArrayList_Common)
            {
                if (qlist is Rensaren.Browser.QuotationBoardlist)
                {
                    Rensaren.Browser.QuotationBoardlist robotq = (qlist as Rensaren.Browser.QuotationBoardlist);
                    robotq.qbc.SetQuotationBoard(qb);
                }
            }

            // The alarm check runs after the cache and displays are updated. It takes the new
            // board with the previous one as reference and queues whatever RelationAlarm returns.
            AddMsgToQueueAlarm(qb.RelationAlarm(last));
        }

        /// <summary>
        /// Connection panels are 14 (stock), 15 (futures) and 16 (world). The icons are 0, 2 and 4
        /// when connected and 1, 3 and 5 when lost.
        /// </summary>
        private void netClient_StockConnectSuccessEvent()
        {
            Jalnotec.Common.EventLogs.WriteLine("台灣股市伺服器連線成功");
            changeStatusBarValueInvoke(
                sBar, sBar.Panels[14], StateBarIcons[0]);
            // Keys are sent on every success event, so a reconnect resubscribes the stock list.
            netClient.SendStockKey();
        }

        private void netClient_FutureConnectSuccessEvent()
        {
            Jalnotec.Common.EventLogs.WriteLine("台灣期貨伺服器連線成功");
            // Any exception here, including from SendFutureKey, is swallowed without logging.
            try
            {
                changeStatusBarValueInvoke(
                    sBar, sBar.Panels[15], StateBarIcons[2]);
                netClient.SendFutureKey();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Futures boards are keyed by qb.fKey.GetID() rather than by a separate ID argument. A key
        /// not already in keepQuotationBoard stops the whole update, display and alarms included.
        /// </summary>
        private void netClient_FutureDataArrivalEvent(
            Jalnotec.Client.InformationTableClient.DataTypes type,
            Jalnotec.Stocks.QuotationBoard qb)
        {
            try
            {
                // 進行中的 verify 或是下的還沒執行的查詢，行情版仍會收到資料
                // 這時候的結果是找不到這個行情的，所以回傳會是 null
                Jalnotec.Stocks.QuotationBoard last = (Jalnotec.Stocks.QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                if (last == null)
                    return;

                keepQuotationBoard[qb.fKey.GetID()] = qb;


                // Head data updates the lists through the head method. BigBoard data also feeds
                // DDE, but only when ReferPrice is nonzero. Any other type updates just the cache
                // and the alarms.
                if (type == Jalnotec.Client.InformationTableClient.DataTypes.Head)
                {
                    foreach (Rensaren.Common.CommonUIRule qlist in ArrayList_Common)
                    {
                        if (qlist is Rensaren.Browser.QuotationBoardlist)
                        {
                            Rensaren.Browser.QuotationBoardlist robotq = (qlist as Rensaren.Browser.QuotationBoardlist);
                            robotq.qbc.SetQuotationBoardByWorldFutureHead(qb);
                        }
                    }
                }
                else
                {
                    if (type == Jalnotec.Client.InformationTableClient.DataTypes.BigBoard)
                    {
                        if (ddeServer != null && qb.ReferPrice != 0)
                            ddeServer.OnNewDataArrival(qb);

                        foreach (Rensaren.Common.CommonUIRule qlist in ArrayList_Common)
                        {
                            if (qlist is Rensaren.Browser.QuotationBoardlist)
                            {
                                Rensaren.Browser.QuotationBoardlist robotq = (qlist as Rensaren.Browser.QuotationBoardlist);
                                robotq.qbc.SetQuotationBoardByWorldFutureData(qb);
                            }
                        }
                    }
                }
                // Alarm failures are logged on their own. Every other failure in this handler
                // falls to the outer catch and is dropped silently.
                try
                {
                    AddMsgToQueueAlarm(qb.RelationAlarm(last));
                }
                catch (Exception ex)
                {
                    Jalnotec.Common.EventLogs.WriteLine("FutureDataArrival() AddMsgToQueueAlarm() : " + ex.Message);
                }
            }
            catch (Exception e2) { }
        }

        /// <summary>
        /// Same flow as the futures handler. Each list update has its own try, so one failing list
        /// does not stop the rest from receiving the board.
        /// </summary>
        private void netClient_WorldDataArrivalEvent(
            Jalnotec.Client.InformationTableClient.DataTypes type,
            Jalnotec.Stocks.QuotationBoard qb)
        {
            try
            {
                // 進行中的 verify 或是下的還沒執行的查詢，行情版仍會收到資料
                // 這時候的結果是找不到這個行情的，所以回傳會是 null
                Jalnotec.Stocks.QuotationBoard last = (Jalnotec.Stocks.QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                if (last == null)
                    return;

                keepQuotationBoard[qb.fKey.GetID()] = qb;

                // Head-type boards only refresh list headers and are never sent to DDE.
                if (type == Jalnotec.Client.InformationTableClient.DataTypes.Head)
                {
                    foreach (Rensaren.Common.CommonUIRule qlist in ArrayList_Common)
                    {
                        if (qlist is Rensaren.Browser.QuotationBoardlist)
                        {
                            Rensaren.Browser.QuotationBoardlist robotq = (qlist as Rensaren.Browser.QuotationBoardlist);
                            try
                            {
                                robotq.qbc.SetQuotationBoardByWorldFutureHead(qb);
                            }
                            catch (Exception e)
                            {
                                Jalnotec.Common.EventLogs.WriteLine("qlist.qbc.SetQuotationBoardByWorldFutureHead() : " + e.Message);
                            }
                        }
                    }
                }
                else
                {
                    // DDE receives only BigBoard boards whose ReferPrice is nonzero.
                    if (type == Jalnotec.Client.InformationTableClient.DataTypes.BigBoard)
                    {
                        if (ddeServer != null && qb.ReferPrice != 0)
                            ddeServer.OnNewDataArrival(qb);

                        foreach (Rensaren.Common.CommonUIRule qlist in ArrayList_Common)
                        {
                            if (qlist is Rensaren.Browser.QuotationBoardlist)
                            {
                                Rensaren.Browser.QuotationBoardlist robotq = (qlist as Rensaren.Browser.QuotationBoardlist);
                                try
                                {
                                    robotq.qbc.SetQuotationBoardByWorldFutureData(qb);
                                }
                                catch (Exception e)
                                {
                                    Jalnotec.Common.EventLogs.WriteLine("qlist.qbc.SetQuotationBoardByWorldFutureData() : " + e.Message);
                                }
                            }
                        }
                    }
                }
                // Runs for every accepted board whatever its type, after the cache has already
                // been replaced.
                try
                {
                    AddMsgToQueueAlarm(qb.RelationAlarm(last));
                }
                catch (Exception ex)
                {
                    Jalnotec.Common.EventLogs.WriteLine("WorldDataArrival() AddMsgToQueueAlarm() : " + ex.Message);
                }
            }
            catch (Exception e2) { }
        }

        /// <summary>
        /// Log, icon 4 on panel 16, then the world keys; any failure is silently ignored.
        /// </summary>
        private void netClient_WorldConnectSuccessEvent()
        {
            try
            {
                Jalnotec.Common.EventLogs.WriteLine("國際期貨伺服器連線成功");
                changeStatusBarValueInvoke(
                    sBar, sBar.Panels[16], StateBarIcons[4]);
                netClient.SendWorldKey();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Marks the stock panel as lost with icon 1. The cached boards are left in place.
        /// </summary>
        private void netClient_StockConnectLoseEvent()
        {
            try
            {
                Jalnotec.Common.EventLogs.WriteLine("與台灣股市伺服器失去連線");
                changeStatusBarValueInvoke(
                    sBar, sBar.Panels[14], StateBarIcons[1]);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Marks the futures panel 15 as lost with icon 3.
        /// </summary>
        private void netClient_FutureConnectLoseEvent()
        {
            try
            {
                Jalnotec.Common.EventLogs.WriteLine("與台灣期貨伺服器失去連線");
                changeStatusBarValueInvoke(
                    sBar, sBar.Panels[15], StateBarIcons[3]);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Marks the world panel 16 as lost with icon 5.
        /// </summary>
        private void netClient_WorldConnectLoseEvent()
        {
            try
            {
                Jalnotec.Common.EventLogs.WriteLine("與國際期貨伺服器失去連線");
                changeStatusBarValueInvoke(
                    sBar, sBar.Panels[16], StateBarIcons[5]);
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// 增加自訂Layout選項
        /// </summary>
        private void AddCustomsLayout()
        {
            //先刪除
            foreach (MenuItem iObj in alistSetupLayout)
            {
                // Earlier custom items are removed from the View menu and disposed first, so
                // repeated calls do not pile up duplicate entries.
                this.mItemView.MenuItems.Remove(iObj);
                iObj.Dispose();
            }
            alistSetupLayout.Clear();

            // Without a Layout directory under the current directory the View menu is left with no
            // custom entries.
            if (Directory.Exists(LAYOUT))
            {
                string[] sFileList = Directory.GetFiles(LAYOUT);

                foreach (string sFile in sFileList)
                {
                    // Case-sensitive suffix check. The length test keeps Substring in range and
                    // skips a path that is nothing but ".lay".
                    if (sFile.Length > 4 && sFile.Substring(sFile.Length - 4, 4).Equals(".lay"))
                    {
                        // GetFiles on a relative folder returns paths that begin with it. For
                        // "Layout\Day.lay", Replace gives "Layout\Day" and Remove(0, 7) strips
                        // "Layout\" to leave "Day". Replace drops every ".lay" in the path, not
                        // just the suffix.
                        string sLayout = sFile.Replace(".lay", "");
                        sLayout = sLayout.Remove(0, LAYOUT.Length + 1);

                        MenuItem item = new MenuItem(sLayout);
                        item.Click += new System.EventHandler(ItemCustomsLayout_Click);

                        // The VIP layout is left out of the menu, with the name compared
                        // case-insensitively.
                        if (!sLayout.ToLower().Equals("viplayout"))
                        {
                            this.mItemView.MenuItems.Add(item);
                            alistSetupLayout.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary> 
        /// 自訂Layout選項點擊事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemCustomsLayout_Click(object sender, EventArgs e)
        {
            // The item's Text is the bare file name, rebuilt into the relative "Layout\<name>.lay"
            // path. Unlike the status-bar route, the panel icons are not cleared here.
            MenuItem item = (MenuItem)sender;
            if (manageForms != null)
            {
                manageForms.CloseAllForm();
            }
            string layoutPath = LAYOUT + "\\" + item.Text + ".lay";
            LoadDefaultLayout(layoutPath);
        }

        /// <summary>
        /// 儲存使用者的配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mItemSaveLayout_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog filedialog = new SaveFileDialog();
            // The working directory is captured before the dialog opens so it can be restored
            // afterwards.
            string sCurrentDir = Directory.GetCurrentDirectory();

            filedialog.InitialDirectory = sCurrentDir + "\\" + LAYOUT;
            filedialog.DefaultExt = "lay";
            filedialog.Filter = "Robot Layout (*.lay)|*.lay";

            // Restoring the directory matters because LAYOUT and the relative XML default are
            // resolved against it, and so is the menu rebuild at the end.
            if (filedialog.ShowDialog() == DialogResult.OK)
            {
                // 強制修正目錄到應用程式要執行的位置
                Directory.SetCurrentDirectory(sCurrentDir);
                try
                {
                    if (filedialog.FileName != "")
                    {
                        // Two files are written: the chosen name, and the same name with ".xml"
                        // appended, such as "a.lay" and "a.lay.xml". A failure in either is
                        // logged, not shown to the user.
                        SaveLayoutData(filedialog.FileName);
                        // 儲存行情的畫面配置
                        SaveQuotationBoardControlLayout(filedialog.FileName + ".xml");
                    }
                }
                catch (Exception ex)
                {
                    Jalnotec.Common.EventLogs.WriteLine("儲存使用者的畫面配置" + ex.Message);
                }
            }

            //自動加入Layout選項
            AddCustomsLayout();
        }

        // 儲存使用者配置layout
        public void SaveQuotationBoardControlLayout(string filePath)
        {
            // The DataSet collects one PanelLayout table from each QuotationBoardlist. A table
            // that cannot be added, such as one with a duplicate name or one already owned by
            // another DataSet, is logged and skipped.
            System.Data.DataSet set = new System.Data.DataSet("Layout");
            try
            {

                foreach (Rensaren.Common.CommonUIRule qlist in ArrayList_Common)
                {
                    if (qlist is Rensaren.Browser.QuotationBoardlist)
                    {
                        System.Data.DataTable dt = null;
                        try
                        {
                            Rensaren.Browser.QuotationBoardlist robotq = (qlist as Rensaren.Browser.QuotationBoardlist);
                            dt = robotq.qbc.PanelLayout;
                            set.Tables.Add(dt);
                        }
                        catch (Exception ex)
                        {
                            Jalnotec.Common.EventLogs.WriteLine("儲存行情表的畫面配置 foreach : " + ex.ToString());
                        }
                    }
                }
                // A null or empty path falls back to "Layout\UserLayout.xml", relative to the
                // current directory. WriteSchema stores the table structure along with the rows.
                if (filePath == null || filePath.Equals(""))
                {
                    set.WriteXml("Layout\\UserLayout.xml", System.Data.XmlWriteMode.WriteSchema);
                }
                else
                {
                    set.WriteXml(filePath, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            catch (Exception e)
            {
                Jalnotec.Common.EventLogs.WriteLine("儲存行情表的畫面配置 : " + e.Message);
            }
            // Clearing detaches the controls' PanelLayout tables before disposal. A DataTable can
            // belong to only one DataSet, so the next save can add them again.
            set.Tables.Clear();
            set.Dispose();
        }
    }
}
