/*
 * Runs the startup of the main trading form and holds the helpers that startup uses. Robot_Load
 * shapes the menus from the login's rights, copies server endpoints into the static quote and
 * order components, and initializes quotes, reports, the order box and the environment. It then
 * starts delayed background threads for positions, DDE, the alarm timer and the notice board,
 * picks the TAIFEX order channel, and enables the timers. Special-order events are sent on to
 * DirectSendOrder and the monitor, and contract-price commodities are subscribed through
 * netClient. Further helpers build the user's choose-list DataSet from runs of the futures tables
 * that share a CommodityID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Security.Permissions;
using System.Threading;
using System.Xml.Serialization;
using System.Timers;
using System.Configuration;

using DALREBEX.FUNCTION;
using DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Order;
using QuoteWave;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;
using SpecFunctionNo = Jalnotec.Client.ClientLogin.SpecFunctionNo;
using SpecFuncRightLevel = Jalnotec.Client.ClientLogin.SpecFuncRightLevel;

namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
    {
        private void RobotForm_Activated(object sender, EventArgs e)
        {
        }

        private void RobotForm_Deactivate(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Plain membership test on vipList. setupComponentNetwork uses it to decide whether a
        /// login gets the VIP quote endpoints.
        /// </summary>
        private bool isVIP(string PUserID) 
        {
            return vipList.Contains(PUserID);
        }

        #region +  IncHourMinute(int HourMinute)
        /// <summary>
        /// 分鐘 + 1
        /// </summary>
        /// <param name="HourMinute"></param>
        /// <returns></returns>
        private int IncHourMinute(int HourMinute )
        {
            // HourMinute packs a time as hour*100+minute, so 1459 splits into hour 14 and minute
            // 59.
            int hour = (HourMinute/100);
            int minute = (HourMinute % 100);

            // Rollover: 59+1 reaches 60, so the minute resets to 0 and the hour carries. 1459
            // becomes 1500, and 2359 wraps hour 24 back to 0.
            minute++;
            if( minute >= 60 )
            {
                minute = 0;
                hour++;
                if( hour > 23 )
                {
                    hour = 0;
                }
            }

            // The result is packed the same way, so midnight comes back as 0, not 2400.
            return ( hour * 100 ) + minute ;

        }

        /// <summary>
        /// Same increment, but hour and minute arrive separately. (9, 30) gives 931, and (23, 59)
        /// gives 0.
        /// </summary>
        private int IncHourMinute(int Hour, int Minute )
        {


            Minute++;
            if (Minute >= 60)
            {
                Minute = 0;
                Hour++;
                if (Hour > 23)
                {
                    Hour = 0;
                }
            }


            return (Hour * 100) + Minute;

        }
        #endregion

        #region 初始化
        private void Robot_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Set back to false at the start and to true only after every step below has run.
                // An exception anywhere jumps to the catch, so the flag stays false and
                // timerReport and timer_main stay disabled.
                this.isRobotFormLoad = false;

                EventLogs.WriteLine("Robot_Load() begin : " + Left + "," + Top);

                InitializeMenuBar();

                updateStatusBar();

                // Endpoints are copied into the static components before the quote table client is
                // initialized, so that step sees the final addresses, VIP overrides included.
                setupComponentNetwork();


                EventLogs.WriteLine("初始化行情報價設定(開始)");
                InitialInformationTableClient();
                EventLogs.WriteLine("初始化行情報價設定(結束)");


                // ManageForms is owned by this form. On Windows versions with a major number below
                // 6 it is shown explicitly near the end of load.
                manageForms = new ManageForms();
                manageForms.Owner = (Form)this;

                InitialDtReports();

                InitialOrderBoxEnvironment();

                TechLine.TechLineControl.UK = ClientLogin.RealClientLogin.xmlUK;

                InitializeEnvironment();

                // Cleared before the position thread starts. tbOI_InitReadyEvent sets it to true
                // once the host reports that initialization is done.
                isTableOIReady = false;

                // The position fetch runs on its own named thread. Like the other startup threads,
                // it is kept in list_thread.
                Thread thGetPosition = new Thread(new ThreadStart(GetUserPosition_thread));
                thGetPosition.Name = "tGetUserPosition";
                list_thread.Add(thGetPosition);
                thGetPosition.Start();


                try
                {
                    // Builds a board for one Taiwan index future so GetNearMonth can resolve it to
                    // the near-month fKey. Any failure here is logged and loading goes on, leaving
                    // TWCommodity_nearMonth and HotMonth_CommodityList untouched.
                    QuotationBoard wx = new QuotationBoard("", "台期");
                    wx.AddFutureKey("TIM", "FITX",
                        "N", "0", "99", "0"


                        );

                    wx = GetNearMonth(wx);
                    GlobalVInfo.MainApplication.TWCommodity_nearMonth = wx.fKey;

                    GlobalVInfo.MainApplication.HotMonth_CommodityList = GenCommodityHotMonth();
                }
                catch (Exception xx)
                {
                    EventLogs.WriteLine("Robot_load() getnearmonth() Exceptiotn : " + xx.ToString());
                }


                // User-defined settings are loaded after the near-month lookup and before the DDE
                // check just below.
                InitializeUserDefine();

                // The delayed DDE start is scheduled only when the DDE menu item is unchecked.
                // startInitialDDE checks it again after its 60-second wait.
                if (!mItemDDE.Checked)
                {
                    Thread thInitialDDE = new Thread(new ThreadStart(startInitialDDE));
                    thInitialDDE.Name = "tStartInitialDDE";
                    thInitialDDE.Start();
                    list_thread.Add(thInitialDDE);
                }


                // The alarm timer is not started here. startAlarm starts it from this thread after
                // a 30-second delay.
                tStartAlarm = new Thread(new ThreadStart(startAlarm));
                tStartAlarm.Name = "tStartAlarm";
                tStartAlarm.Start();
                list_thread.Add(tStartAlarm);

                // Opens the notice board only when the ApInformation setting is present, and even
                // then only after a delay on another thread.
                this.StartNoticeboard();
                this.notifyIconRobot.Click += new EventHandler(notifyIconRobot_Click);
                this.notifyIconRobot.Visible = false;

                // Resets a saved window geometry that is off-screen or collapsed, for example Left
                // = -100 or Width = 20. The form is moved to 0,0 at 500x300 and then maximized.
                if (Left < -10 || Top < -10 || Width < 50 || Height < 50)
                {
                    EventLogs.WriteLine(Left + "," + Top + "," + Width + "," + Height + "," + WindowState.ToString());

                    this.StartPosition = FormStartPosition.WindowsDefaultLocation;
                    this.Left = 0;
                    this.Top = 0;
                    this.Width = 500;
                    this.Height = 300;
                    this.WindowState = FormWindowState.Maximized;
                }

                EventLogs.WriteLine("初始化表單完成");

                // The report server connection starts only after every form is ready.
                ConnectReportSever_MultiAccoun();

                // The channel defaults to EasyOrder. It becomes OMS only when the login has any
                // OmsOrder right.
                GlobalVInfo.MainApplication.TaiFexOrderChannel = GlobalVInfo.MainApplication.enumTaiFexOrderChannel.EasyOrder;

                if (ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.OmsOrder) != SpecFuncRightLevel.NoRight)
                {
                    // The menu item for removing OMS logs needs both the OmsOrder and the
                    // ReMoveOmsLog rights.
                    if (ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.ReMoveOmsLog) != SpecFuncRightLevel.NoRight)
                    {
                        this.menuItem18.Visible = true;
                    }



                    // The OMS process is launched only if it is not already running, so repeated
                    // loads don't start a second copy.
                    if (CheckOMSProcessRunning() == false)
                    {
                        StartOMSProcess();
                    }

                    GlobalVInfo.MainApplication.TaiFexOrderChannel = GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS;
                }


                this.InitializeSendOrderAPI();
                fenrenoSwitch = new FenrenoSwitch("WorldFutureList.xml");

                // Major version 6 and above skip this explicit Show of ManageForms.
                if ((System.Environment.OSVersion.Version.Major < 6) && (manageForms != null))
                {
                    manageForms.Show();
                }

                
                Activate();

                // The loaded flag is raised just before the two OI pushes and the report and main
                // timers start.
                isRobotFormLoad = true;
                this.pushOI2_Flash();
                this.pushOI2_Flash5();
                timerReport.Enabled = true;
                timer_main.Enabled = true;

                // The special-order process is created last, after the order API and the timers
                // are in place.
                createSpecOrderProcess();

            }
            catch (Exception xx)
            {
                EventLogs.WriteErrorLog("初始化表單 : " + xx.ToString());
            }

            // Logged outside the try, so the channel in effect is recorded even when load failed
            // partway.
            EventLogs.WriteLine("下單管道 : " + GlobalVInfo.MainApplication.TaiFexOrderChannel.ToString());
            EventLogs.WriteLine("Robot_Load ok");

        }

        #endregion

        #region 
        /// <summary>
        /// Sends a triggered special order straight to DirectSendOrder with the source tag
        /// "SpecOrder". Every argument passes through unchanged.
        /// </summary>
        private void specOrderProcess_FlashOrderEvent(object qb, string Name, string Qty, string Opens, string NewOrder, string dayTrade,
            string account, string company, SpecOrderInfo.SpecOrderTypeEnum specType, object condition)
        {
            DirectSendOrder("SpecOrder", qb, Name, Qty, Opens, NewOrder, dayTrade,
                account, company, specType, condition);
        }


        private void specOrderProcess_OrderListChangedEvent(SpecOrderDB.OrderListChangeActionEnum action, string oldKey, string newKey, SpecOrderInfo specOrderinfo)
        {
            // Only contract-price orders that are added or changed (not deleted) and have a board
            // get their commodity subscribed. That way quotes arrive for the price condition.
            if (specOrderinfo != null && specOrderinfo.specOrderType == SpecOrderInfo.SpecOrderTypeEnum.ContractPrice)
            {
                if (action != SpecOrderDB.OrderListChangeActionEnum.DELETE)
                {
                    if (specOrderinfo.qb != null)
                    {
                        // The commodity key is registered with netClient, and then the key list is
                        // sent.
                        netClient.OrderCommodity(specOrderinfo.qb.fKey);
                        netClient.SendCommodityKey();
                    }
                }
            }


            // Every change is mirrored to the monitor and logged, but only when a monitor exists.
            // With no monitor the event is not logged.
            if (specOrderMoniter != null)
            {
                specOrderMoniter.SpecOrderEvent(action, oldKey, newKey, specOrderinfo);
                EventLogs.WriteLine("specOrderProcess_OrderListChangedEvent() : " + action + "," + oldKey + "\t," + newKey + ",\t" + (specOrderinfo == null ? "" : specOrderinfo.key));
            }

        }


        /// <summary>
        /// 接收主機是否初始化完成訊息
        /// </summary>
        private void tbOI_InitReadyEvent()
        {
            try
            {
                // Robot_Load resets this flag to false before the position thread starts. This
                // handler is the only place shown that sets it to true.
                this.isTableOIReady = true;
            }
            catch (Exception xx)
            {
                EventLogs.WriteLine("tbOI_InitReadyEvent() Exception :" + xx.ToString());
            }

        }


        private void startInitialDDE()
        {
            // Waits 60 seconds after load so that DDE setup stays out of the startup burst.
            Thread.Sleep(60000);

            try
            {
				AppSets appSets = AppSets.LoadXml(@"Data\AppSets.xml");
                
                // DDE is enabled only when AppSets.xml has EnableDDE set and the menu item is
                // still unchecked. This keeps a manual toggle made during the wait from being
                // repeated.
                if (appSets.EnableDDE && (!mItemDDE.Checked))
                {
                    // Checked is set first, so InitalizeDDE receives true.
                    mItemDDE.Checked = true;

                    InitalizeDDE(mItemDDE.Checked);
                    EventLogs.WriteLine("開啟DDEseerver");
                }
            }
            catch (Exception xx)
            {
                EventLogs.WriteLine("startInitialDDE() : " + xx.Message);
            }
        }

        private void setupComponentNetwork()
        {
            try
            {
                // Flash, Flash5, StopOrder, QuoteWave and PricingList each keep their own static
                // copy of the four endpoints (stock, Taiwan future, world future, world option).
                // All five get the same values from GlobalVInfo.Network.
                DALREBEX.FUNCTION.Flash.StockServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_IP;
                DALREBEX.FUNCTION.Flash.StockServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;

                DALREBEX.FUNCTION.Flash.TaiwanFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_IP;
                DALREBEX.FUNCTION.Flash.TaiwanFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT;

                DALREBEX.FUNCTION.Flash.WorldFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_IP;
                DALREBEX.FUNCTION.Flash.WorldFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT;

                DALREBEX.FUNCTION.Flash.WorldOptionServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_IP;
                DALREBEX.FUNCTION.Flash.WorldOptionServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_PORT;
                //
                DALREBEX.FUNCTION.Flash5.StockServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_IP;
                DALREBEX.FUNCTION.Flash5.StockServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;

                DALREBEX.FUNCTION.Flash5.TaiwanFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_IP;
                DALREBEX.FUNCTION.Flash5.TaiwanFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT;

                DALREBEX.FUNCTION.Flash5.WorldFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_IP;
                DALREBEX.FUNCTION.Flash5.WorldFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT;

                DALREBEX.FUNCTION.Flash5.WorldOptionServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_IP;
                DALREBEX.FUNCTION.Flash5.WorldOptionServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_PORT;
                //
                DALREBEX.FUNCTION.StopOrder.StockServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_IP;
                DALREBEX.FUNCTION.StopOrder.StockServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;

                DALREBEX.FUNCTION.StopOrder.TaiwanFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_IP;
                DALREBEX.FUNCTION.StopOrder.TaiwanFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT;

                DALREBEX.FUNCTION.StopOrder.WorldFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_IP;
                DALREBEX.FUNCTION.StopOrder.WorldFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT;

                DALREBEX.FUNCTION.StopOrder.WorldOptionServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_IP;
                DALREBEX.FUNCTION.StopOrder.WorldOptionServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_PORT;
                //
                QuoteWave.QuoteWave.StockServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_IP;
                QuoteWave.QuoteWave.StockServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;

                QuoteWave.QuoteWave.TaiwanFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_IP;
                QuoteWave.QuoteWave.TaiwanFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT;

                QuoteWave.QuoteWave.WorldFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_IP;
                QuoteWave.QuoteWave.WorldFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT;

                QuoteWave.QuoteWave.WorldOptionServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_IP;
                QuoteWave.QuoteWave.WorldOptionServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_PORT;

                //
                DALREBEX.FUNCTION.PricingList.StockServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_IP;
                DALREBEX.FUNCTION.PricingList.StockServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;

                DALREBEX.FUNCTION.PricingList.TaiwanFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_IP;
                DALREBEX.FUNCTION.PricingList.TaiwanFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT;

                DALREBEX.FUNCTION.PricingList.WorldFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_IP;
                DALREBEX.FUNCTION.PricingList.WorldFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT;

                DALREBEX.FUNCTION.PricingList.WorldOptionServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_IP;
                DALREBEX.FUNCTION.PricingList.WorldOptionServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_PORT;

            }
            catch (Exception xx)
            {
                Jalnotec.Common.EventLogs.WriteLine("setupComponentNetwork() ComponentNetwork setup Exception : " + xx.ToString());
            }

            // This is a separate try, so a failure in the copy above does not stop the VIP
            // override from running.
            try
            {
                // VIP logins, and logins with any FutureAndMeganet right, get fixed Taiwan-future
                // and world-future hosts on port 443. This applies only to Flash, Flash5 and
                // QuoteWave. StopOrder and PricingList keep the Network values, and the stock and
                // option endpoints do not change.
                if (this.isVIP(ClientLogin.RealClientLogin.LoginName) ||
                    (ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.FutureAndMeganet) != SpecFuncRightLevel.NoRight))
                {
                    // 報價

                    DALREBEX.FUNCTION.Flash.TaiwanFutureServer_IP = "203.0.113.15";
                    DALREBEX.FUNCTION.Flash.TaiwanFutureServer_PORT = 443;
                    DALREBEX.FUNCTION.Flash.WorldFutureServer_IP = "quote-server.example";
                    DALREBEX.FUNCTION.Flash.WorldFutureServer_PORT = 443;

                    DALREBEX.FUNCTION.Flash5.TaiwanFutureServer_IP = "203.0.113.15";
                    DALREBEX.FUNCTION.Flash5.TaiwanFutureServer_PORT = 443;
                    DALREBEX.FUNCTION.Flash5.WorldFutureServer_IP = "quote-server.example";
                    DALREBEX.FUNCTION.Flash5.WorldFutureServer_PORT = 443;

                    QuoteWave.QuoteWave.TaiwanFutureServer_IP = "203.0.113.15";
                    QuoteWave.QuoteWave.TaiwanFutureServer_PORT = 443;

                    QuoteWave.QuoteWave.WorldFutureServer_IP = "quote-server.example";
                    QuoteWave.QuoteWave.WorldFutureServer_PORT = 443;
                }
            }
            catch (Exception xx)
            {
                Jalnotec.Common.EventLogs.WriteLine("setupComponentNetwork() vip setup Exception : " + xx.ToString());
            }
        }

        private void startAlarm()
        {
            // Waits 30 seconds after load before the alarm timer starts.
            Thread.Sleep(1000 * 30);

            timerAlarm.Start();

            EventLogs.WriteLine("開啟警示偵測");

        }

        private void StartNoticeboard()
        {
            // Only the presence of the ApInformation key is checked. Its value is not read here.
            if (ConfigurationSettings.AppSettings["ApInformation"] != null)
            {
                threadCreateBoard = new Thread(new ThreadStart(DelayOpenBoard));
                threadCreateBoard.Name = "threadCreateBoard";
                threadCreateBoard.Start();
                list_thread.Add(threadCreateBoard);
            }
        }

        /// <summary>
        /// 延遲開啟最新消息
        /// </summary>
        private void DelayOpenBoard()
        {
            try
            {
                // Waits 10 seconds, then runs both openers on the UI thread through Invoke.
                // OpenApInformation runs first and OpenUserMKTSign second.
                System.Threading.Thread.Sleep(10000);


                delegateboard = new delegateOpenBoard(OpenApInformation);                
                // Invoke blocks until the opener returns, so the second opener never overlaps the
                // first.
                this.Invoke(delegateboard);

                delegateboard = new delegateOpenBoard(OpenUserMKTSign);
                this.Invoke(delegateboard);

            }
            catch (Exception xx)
            {
                EventLogs.WriteErrorLog("開啟最新消息Exception :" + xx.Message);
            }
            Thread.CurrentThread.Abort();
        }
        #endregion


        #region 自選下單台
        /// <summary>
        /// 將取到的Datatable轉成AlphaRobot使用之自選清單格式
        /// </summary>
        /// <param name="dtdefChoose"></param>
        private void MakeUserChooseList(ref DataTable dtdefChoose)
        {
            try
            {
                // Builds 11 tables with the same columns. Indices 0 to 9 are named 自選1 to 自選10,
                // and index 10 is named AlarmRules. Only table 0 receives rows.
                DataTable[] dtChooseGood = new DataTable[11];

                for (int i = 0; i < dtChooseGood.Length; i++)
                {
                    dtChooseGood[i] = new DataTable();


                    // Each table has 22 columns: identification, display names, then enable,
                    // price, order-kind and lot settings for the under-price, over-price and
                    // big-amount alerts.
                    dtChooseGood[i].Columns.Add("StockCode", typeof(string));
                    dtChooseGood[i].Columns.Add("ExchangeID", typeof(string));
                    dtChooseGood[i].Columns.Add("CommodityID", typeof(string));
                    dtChooseGood[i].Columns.Add("Options", typeof(string));
                    dtChooseGood[i].Columns.Add("SettlementY", typeof(string));
                    dtChooseGood[i].Columns.Add("SettlementM", typeof(string));
                    dtChooseGood[i].Columns.Add("StrikePrice", typeof(string));
                    dtChooseGood[i].Columns.Add("cName", typeof(string));
                    dtChooseGood[i].Columns.Add("CID", typeof(int));
                    dtChooseGood[i].Columns.Add("DisplayName", typeof(string));

                    dtChooseGood[i].Columns.Add("UnderPriceEnable", typeof(bool));
                    dtChooseGood[i].Columns.Add("UnderPrice", typeof(float));
                    dtChooseGood[i].Columns.Add("UnderPriceOrderKind", typeof(int));

                    dtChooseGood[i].Columns.Add("OverPriceEnable", typeof(bool));
                    dtChooseGood[i].Columns.Add("OverPrice", typeof(float));
                    dtChooseGood[i].Columns.Add("OverPriceOrderKind", typeof(int));

                    dtChooseGood[i].Columns.Add("BigAmountEnable", typeof(bool));
                    dtChooseGood[i].Columns.Add("BigAmount", typeof(float));
                    dtChooseGood[i].Columns.Add("BigAmountOrderKind", typeof(int));

                    dtChooseGood[i].Columns.Add("UnderPriceLot", typeof(int));
                    dtChooseGood[i].Columns.Add("OverPriceLot", typeof(int));
                    dtChooseGood[i].Columns.Add("BigAmountLot", typeof(int));


                    if (i < 10)
                    {
                        dtChooseGood[i].TableName = "自選" + (i + 1);
                    }
                    else if (i == 10)
                    {
                        dtChooseGood[i].TableName = "AlarmRules";
                    }


                    // Table 0 copies every row of dtdefChoose. The input must have ExchangeID,
                    // CommodityID, options, SettlementY, SettlementM, StrikePrice and FutureName
                    // columns. StockCode and CID are left null.
                    if (i == 0)
                    {
                        foreach (DataRow xrx in dtdefChoose.Rows)
                        {
                            DataRow NewRow = dtChooseGood[i].NewRow();

                            NewRow["ExchangeID"] = xrx["ExchangeID"].ToString();
                            NewRow["CommodityID"] = xrx["CommodityID"].ToString();
                            NewRow["Options"] = xrx["options"].ToString();
                            NewRow["SettlementY"] = xrx["SettlementY"].ToString();
                            NewRow["SettlementM"] = xrx["SettlementM"].ToString();
                            NewRow["StrikePrice"] = xrx["StrikePrice"].ToString();
                            // FutureName fills both cName and DisplayName, so a new entry shows
                            // the commodity name until it is renamed.
                            NewRow["cName"] = xrx["FutureName"].ToString();
                            NewRow["DisplayName"] = xrx["FutureName"].ToString();

                            // New entries start with every alert disabled, every threshold and lot
                            // at 0, and every order kind at 1.
                            NewRow["UnderPriceEnable"] = false;
                            NewRow["OverPriceEnable"] = false;
                            NewRow["BigAmountEnable"] = false;
                            NewRow["UnderPrice"] = 0;
                            NewRow["UnderPriceOrderKind"] = 1;//1 : flash , 2:五檔支援
                            NewRow["OverPrice"] = 0;
                            NewRow["OverPriceOrderKind"] = 1;
                            NewRow["BigAmount"] = 0;
                            NewRow["BigAmountOrderKind"] = 1;//1:flash , 2: 五擋支援
                            NewRow["UnderPriceLot"] = 0;
                            NewRow["OverPriceLot"] = 0;
                            NewRow["BigAmountLot"] = 0;

                            dtChooseGood[i].Rows.Add(NewRow);
                        }
                    }

                    // dsUserChooseGood must not already hold tables with these names. If it does,
                    // Tables.Add throws, and the catch logs the error and shows a message box.
                    dsUserChooseGood.Tables.Add(dtChooseGood[i]);

                }
                // The schema is written along with the data, so column types such as bool, float
                // and int come back when the file is reloaded.
                dsUserChooseGood.WriteXml("UserChooseList.xml", XmlWriteMode.WriteSchema);
            }
            catch (Exception xx)
            {
                EventLogs.WriteErrorLog("MakeUserChooseList() Exception : " + xx.ToString());
                MessageBox.Show("MakeUserChooseList() Exception : " + xx.Message);
            }
        }
        /// <summary>
        /// 排序國內期商品的月份
        /// </summary>
        /// <param name="dtdefChoose"></param>
        private void SortStock_TaiwanFuture(ref DataTable dtdefChoose)
        {
            // Counts runs of consecutive rows that share a CommodityID. For example, IDs
            // TX,TX,MTX,MTX,TE give difrow 3. Rows must already be grouped by CommodityID, or one
            // commodity splits into several runs.
            int difrow = 1;
            for (int i = 0; i < dtTaiwanFuture.Rows.Count; i++)
            {
                if (i != dtTaiwanFuture.Rows.Count - 1)
                {
                    if (dtTaiwanFuture.Rows[i + 1]["CommodityID"].ToString() != dtTaiwanFuture.Rows[i]["CommodityID"].ToString())
                    {
                        difrow++;
                    }
                }

            }

            // One table per run, each with dtTaiwanFuture's schema and no rows.
            DataTable[] dttemp = new DataTable[difrow];

            int row = 0;
            for (int j = 0; j < dttemp.Length; j++)
            {
                dttemp[j] = new DataTable();
                dttemp[j] = dtTaiwanFuture.Clone();
            }

            // Each row goes into the current run's table, and row advances after the last row of a
            // run. With TX,TX,MTX, rows 0 and 1 land in dttemp[0] and row 2 in dttemp[1].
            for (int i = 0; i < dtTaiwanFuture.Rows.Count; i++)
            {
                if (i != dtTaiwanFuture.Rows.Count - 1)
                {
                    if (dtTaiwanFuture.Rows[i + 1]["CommodityID"].ToString() != dtTaiwanFuture.Rows[i]["CommodityID"].ToString())
                    {
                        dttemp[row].ImportRow(dtTaiwanFuture.Rows[i]);
                        row++;
                    }
                    else
                    {
                        dttemp[row].ImportRow(dtTaiwanFuture.Rows[i]);
                    }
                }
                else
                {
                    dttemp[row].ImportRow(dtTaiwanFuture.Rows[i]);
                }
            }

            // dtdefChoose is replaced by an empty copy of the schema, so whatever the caller
            // passed in is discarded.
            dtdefChoose = dtTaiwanFuture.Clone();
            foreach (DataTable x2dtemp in dttemp)
            {
                for (int j = 0; j < x2dtemp.Rows.Count; j++)
                {
                    // Keeps only the first three rows of each run in table order, and only those
                    // whose options value is "N". A run whose first three rows are option rows
                    // adds nothing.
                    if (j < 3)
                    {
                        if (x2dtemp.Rows[j]["options"].ToString() == "N")
                        {
                            dtdefChoose.ImportRow(x2dtemp.Rows[j]);
                        }
                    }
                }
            }


        }

        /// <summary>
        /// 排序國外期商品的月份
        /// </summary>
        /// <param name="dtdefChoose"></param>
        private void SortStock_WorldFuture(ref DataTable dtdefChoose)
        {

            // Same run counting as the Taiwan version, applied to dtWorldFuture. Rows must be
            // grouped by CommodityID.
            int difrow = 1;
            for (int i = 0; i < dtWorldFuture.Rows.Count; i++)
            {
                if (i != dtWorldFuture.Rows.Count - 1)
                {
                    if (dtWorldFuture.Rows[i + 1]["CommodityID"].ToString() != dtWorldFuture.Rows[i]["CommodityID"].ToString())
                    {
                        difrow++;
                    }
                }

            }

            DataTable[] dttemp = new DataTable[difrow];

            int row = 0;
            for (int j = 0; j < dttemp.Length; j++)
            {
                dttemp[j] = new DataTable();
                dttemp[j] = dtWorldFuture.Clone();
            }

            // Rows are split into per-run tables exactly as in SortStock_TaiwanFuture.
            for (int i = 0; i < dtWorldFuture.Rows.Count; i++)
            {
                if (i != dtWorldFuture.Rows.Count - 1)
                {
                    if (dtWorldFuture.Rows[i + 1]["CommodityID"].ToString() != dtWorldFuture.Rows[i]["CommodityID"].ToString())
                    {
                        dttemp[row].ImportRow(dtWorldFuture.Rows[i]);
                        row++;
                    }
                    else
                    {
                        dttemp[row].ImportRow(dtWorldFuture.Rows[i]);
                    }
                }
                else
                {
                    dttemp[row].ImportRow(dtWorldFuture.Rows[i]);
                }
            }

            // Unlike the Taiwan version, dtdefChoose is not reset, so rows are added to the table
            // the caller passed in. Only the first two rows of each run are candidates, and only
            // when options is "N".
            foreach (DataTable x2dtemp in dttemp)
            {
                for (int j = 0; j < x2dtemp.Rows.Count; j++)
                {
                    if (j < 2)
                    {
                        if (x2dtemp.Rows[j]["options"].ToString() == "N")
                        {
                            dtdefChoose.ImportRow(x2dtemp.Rows[j]);
                        }
                    }
                }
            }



        }

        #endregion


        #region 功能表
        private void InitializeMenuBar()
        {
            try
            {
                // Only type-G logins from one specific company get the group order and manage
                // menus. The internal item is added to the group menu but then hidden, leaving
                // only the overseas entry visible.
                if (ClientLogin.RealClientLogin.UserType == "G")
                {
                    switch (CompanyInfo.CompanyName.ToLower())
                    {
                        case "rensaren":
                            menuItemLine.Visible = true;
                            mItemGroupOrder.Visible = true;
                            mItemGroupManage.Visible = true;
                            this.m_Item_Internal.Visible = true;

                            mItemGroupOrder.MenuItems.AddRange(new MenuItem[] { this.m_Item_Internal, this.m_Item_Oversea });

                            m_Item_Internal.Text = "國內下單";
                            m_Item_Oversea.Text = "國外下單";
                            m_Item_Internal.Visible = false;
                            m_Item_Oversea.Visible = true;

                            //參數化設定訂單查詢功能
                            this.mItemTableOI.Visible = true;

                            break;
                        default:
                            break;
                    }
                }

                // Type-G logins never see the money transfer menus.
                if (ClientLogin.RealClientLogin.UserType != "G")
                {
                    mItem_InOutMoney.Visible = true;
                    mItemMoney_Intra.Visible = true;
                    mItemMoney_National.Visible = true;
                }

                // Hiding the futures menus when the Taiwan futures market is disabled can be
                // undone by the ALPHA block at the end.
                if (AppSets.EnabledTaiwanFutureMarket == false)
                {
                    this.menuItemFuture.Visible = false;

                    this.mItemPloy.Visible = false;
                }


                if (ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.strategy) == SpecFuncRightLevel.NoRight)
                {
                    this.menuItem4.Visible = false;
                }

                // menuItem17 can also be shown later by the futureLongEntrance right. Either right
                // alone is enough to show it.
                if ((ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.CloseAndOpen) != SpecFuncRightLevel.NoRight))
                {
                    this.menuItem7.Visible = true;
                    this.menuItem17.Visible = true;
                }

                // This check reads CurrentClientLogin, while most other checks read
                // RealClientLogin. The company code and ActClass come from the current login.
                if (ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009")
                {
                    this.menuItem8.Visible = false;
                }

                if (ClientLogin.CurrentClientLogin.ActClass == "T")
                {
                    this.menuItem10.Visible = false;
                }

                if (ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.OverSeaLongEntrance) != SpecFuncRightLevel.NoRight)
                {
                    this.menuItem15.Visible = true;
                }

                // Four fixed login names turn on the Taiwan stock market in AppSets and show the
                // stock-related menus. This changes a global setting as well as menu visibility.
                if (ClientLogin.RealClientLogin.LoginName == "user0001" || ClientLogin.RealClientLogin.LoginName == "user0002" || ClientLogin.RealClientLogin.LoginName == "user0003" || ClientLogin.RealClientLogin.LoginName == "user0004")
                {
                    AppSets.EnabledTaiwanStockMarket = true;
                    this.menuItem5.Visible = true;
                    this.menuItem3.Visible = true;
                    this.menuItem15.Visible = true;
                }

                if (ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.futureLongEntrance) != SpecFuncRightLevel.NoRight)
                {
                    this.menuItem17.Visible = true;
                }

                if (ClientLogin.RealClientLogin.SpecFunctionRight(SpecFunctionNo.futurePunching) != SpecFuncRightLevel.NoRight)
                {
                    this.menuItem13.Visible = true;
                }

                // Runs last, so a VERSION of ALPHA shows these menus again even if earlier checks
                // hid them.
                if (System.Configuration.ConfigurationSettings.AppSettings["VERSION"] == "ALPHA")
                {
                    mItemPloy.Visible = true;
                    menuItemFuture.Visible = true;
                    menuItemOptionAnalyze.Visible = true;
                    menuItemOptionOpens.Visible = true;
                    menuItem4.Visible = true;


                    mItemTableOI.Visible = true;
                    menuItem_Asia.Visible = true;
                    menuItem7.Visible = true;
                }
            }
            catch (Exception xx)
            {
                EventLogs.WriteLine("InitializeMenuBar() + Exception : " + xx.ToString());
            }
        }
        #endregion
	}
}
