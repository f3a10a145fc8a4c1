/*
 * Keeps one shared table of quote boards fed by up to four server connections: a stock feed
 * (TcpipClient, or HttpClient when the proxy option is on), two SocketClient feeds in clientFuture
 * and clientWorld, and a TcpipClient feed in clientWorldOption. InitializeNetwork creates and
 * starts each connection whose URL and port are set. The connected handlers send a login built
 * from UserKey (the HTTP stock path sends none) and mark that feed's subscription list for
 * resending. The Order methods add boards to htCommodityList and also mark lists, and
 * SendCommodityKey then sends each marked list to its server. Incoming packets are dispatched on
 * their first byte, decoded into QuotationBoard objects, merged into or stored in the table under
 * its SyncRoot lock, and passed to OnCommodityDataArrival, which raises the per-feed event and
 * then CommodityDataArrivalEvent; the ReLoad methods replay a snapshot of the table through the
 * same events without touching the network.
 */
using System;
using System.Collections;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.Common;
using System.Net;

namespace Jalnotec.Client
{
    /// <summary>
    /// InformationTableClient 代表行情交換客戶端類型。
    /// </summary>
    public class InformationTableClient : IDisposable
    {
        /// <summary>
        /// CommodityDataArrivalHandler 代表替商品資料到达事件的方法。
        /// </summary>
        public delegate void CommodityDataArrivalHandler(InformationTableClient.DataTypes type, QuotationBoard qb);
        /// <summary>
        /// FutureDataArrivalHandler 代表替台期資料到达事件的方法。
        /// </summary>
        public delegate void FutureDataArrivalHandler(InformationTableClient.DataTypes type, QuotationBoard qb);
        /// <summary>
        /// WorldDataArrivalHandler 代表替國際資料到达事件的方法。
        /// </summary>
        public delegate void WorldDataArrivalHandler(InformationTableClient.DataTypes type, QuotationBoard qb);
        /// <summary>
        /// WorldOptionDataArrivalHandler 代表替國際選擇權資料到达事件的方法。
        /// </summary>
        public delegate void WorldOptionDataArrivalHandler(InformationTableClient.DataTypes type, QuotationBoard qb);
        /// <summary>
        /// StockDataArrivalHandler 代表替台股資料到达事件的方法。
        /// </summary>
        public delegate void StockDataArrivalHandler(String ID, QuotationBoard qb);
        /// <summary>
        /// StockConnectLoseHandler 代表替台股端口連接失敗事件的方法。
        /// </summary>
        public delegate void StockConnectLoseHandler();
        /// <summary>
        /// StockConnectSuccessHandler 代表替台股端口連接成功事件的方法。
        /// </summary>
        public delegate void StockConnectSuccessHandler();
        /// <summary>
        /// FutureConnectLoseHandler 代表替台期端口連接失敗事件的方法。
        /// </summary>
        public delegate void FutureConnectLoseHandler();
        /// <summary>
        /// FutureConnectSuccessHandler 代表替台期端口連接成功事件的方法。
        /// </summary>
        public delegate void FutureConnectSuccessHandler();
        /// <summary>
        /// WorldConnectLoseHandler 代表替國際端口連接失敗事件的方法。
        /// </summary>
        public delegate void WorldConnectLoseHandler();
        /// <summary>
        /// WorldConnectSuccessHandler 代表替國際端口連接成功事件的方法。
        /// </summary>
        public delegate void WorldConnectSuccessHandler();
        /// <summary>
        /// WorldOptionConnectHandler 代表替國際選擇權端口連接成功事件的方法。
        /// </summary>
        public delegate void WorldOptionConnectHandler();
        /// <summary>
        /// WorldOptionConnectLoseHandler 代表替國際選擇權端口連接失敗事件的方法。
        /// </summary>
        public delegate void WorldOptionConnectLoseHandler();

        /// <summary>
        /// 資料類型。
        /// </summary>
        public enum DataTypes
        {
            /// <summary>
            /// 商品外框資料。
            /// </summary>
            Head = 0,
            /// <summary>
            /// 行情資料。
            /// </summary>
            Data = 1,
            // Names the other parts use: a world-option head or full quote, a futures quote, a big-board quote.
            WorldOption = Head,
            /// <summary>
            /// These aliases share values with Head and Data, so a handler cannot tell WorldOption
            /// from Head, or Future, BigBoard and WorldOptionFull from Data. Every packet reaches
            /// subscribers as one of the two values 0 or 1, and turning value 1 into text may give
            /// any of the names that share it.
            /// </summary>
            WorldOptionFull = Data,
            Future = Data,
            BigBoard = Data,
        }

        /// <summary>
        /// Only the connections whose URL and port are set get created in InitializeNetwork; the
        /// rest stay null. Of clientStock and hClientStock, just one is created, chosen by
        /// mUseProxy. Most Send, Order and ReLoad methods return early when the client they need is
        /// null.
        /// </summary>
        private TcpipClient clientStock;
        private HttpClient hClientStock;
        private SocketClient clientFuture;
        private SocketClient clientWorld;
        private TcpipClient clientWorldOption;

        /// <summary>
        /// When true, the stock feed goes over HttpClient instead of TcpipClient, and the futures
        /// and world clients are given the proxy object; the world-option client is started without
        /// it. It is read in InitializeNetwork, SendStockKey, Order and the stock connected
        /// handler.
        /// </summary>
        private bool mUseProxy = false;

        private String mProxyAddress;

        /// <summary>
        /// Copied into the clients only while InitializeNetwork runs, so it has to be assigned
        /// before that call; assigning it later does not reach clients that already exist.
        /// </summary>
        public System.Net.WebProxy proxy = null;

        /// <summary>
        /// Each URL/port pair enables its feed only when the URL is not "" and the port is
        /// positive. The first constructor never sets the world-option pair, which leaves the URL
        /// null and the port 0; the port test then keeps that feed off.
        /// </summary>
        private String mStockUrl;
        private int mStockPort;
        private String mTaiwanFutureUrl;
        private int mTaiwanFuturePort;
        private String mWorldFutureUrl;
        private int mWorldFuturePort;
        private String mWorldOptionUrl;
        private int mWorldOptionPort;

        /// <summary>
        /// 台股端口連接失敗事件。
        /// </summary>
        public event StockConnectLoseHandler StockConnectLoseEvent;
        /// <summary>
        /// 台股端口連接成功事件。
        /// </summary>
        public event StockConnectSuccessHandler StockConnectSuccessEvent;
        /// <summary>
        /// 台期端口連接失敗事件。
        /// </summary>
        public event FutureConnectLoseHandler FutureConnectLoseEvent;
        /// <summary>
        /// 台期端口連接成功事件。
        /// </summary>
        public event FutureConnectSuccessHandler FutureConnectSuccessEvent;
        /// <summary>
        /// 國際端口連接失敗事件。
        /// </summary>
        public event WorldConnectLoseHandler WorldConnectLoseEvent;
        /// <summary>
        /// 國際端口連接成功事件。
        /// </summary>
        public event WorldConnectSuccessHandler WorldConnectSuccessEvent;
        /// <summary>
        /// 國際選擇權端口連接成功事件。
        /// </summary>
        public event WorldOptionConnectHandler WorldOptionConnectSuccessEvent;
        /// <summary>
        /// 國際選擇權端口連接失敗事件。
        /// </summary>
        public event WorldOptionConnectLoseHandler WorldOptionConnectLoseEvent;

        /// <summary>
        /// 台股行情到达事件。
        /// </summary>
        public event StockDataArrivalHandler StockDataArrivalEvent;
        /// <summary>
        /// 台期行情到达事件。
        /// </summary>
        public event FutureDataArrivalHandler FutureDataArrivalEvent;
        /// <summary>
        /// 國際行情到达事件。
        /// </summary>
        public event WorldDataArrivalHandler WorldDataArrivalEvent;
        /// <summary>
        /// 國際選擇權行情到达事件。
        /// </summary>
        public event WorldOptionDataArrivalHandler WorldOptionDataArrivalEvent;
        /// <summary>
        /// 商品行情到达事件。
        /// </summary>
        public event CommodityDataArrivalHandler CommodityDataArrivalEvent;

        /// <summary>
        /// Holds the last list passed to SendFutureKey(list). It starts as a fresh list and is
        /// replaced, not merged, on each send.
        /// </summary>
        private UsrKeepList listTaiwanFuture = new UsrKeepList(1);
        /// <summary>
        /// 儲存所有商品資料
        /// </summary>
        public Hashtable htCommodityList = new Hashtable(100);

        private bool Flag_RetryConnectStock = false;
        private bool Flag_RetryConnectWorldOption = false;
        private bool Flag_RetryConnectTaiwanFuture = false;
        private bool Flag_RetryConnectWorldFuture = false;

        /// <summary>
        /// Set by clientStock_ConnectedSuccessEvent and by Order when it adds a new ID.
        /// SendStockKey does nothing while it is false and clears it after a send. The other three
        /// flags follow the same pattern with their own connect handler, Order method and Send
        /// method.
        /// </summary>
        private bool mReSendStock = false;   //連上台股Server時，是否需要發送股票清單進行註冊
        private bool mReSendFuture = false;  //連上台期Server時，是否需要發送期貨清單進行註冊
        private bool mReSendWorld = false;   //連上國際Server時，是否需要發送國際清單進行註冊
        private bool mReSendWorldOption = false;   //連上國際選擇權Server時，是否需要發送國際選擇權清單進行註冊

        /// <summary>
        /// 使用者代碼。
        /// </summary>
        public String UserKey = "";

        #region constructors (初始InformationTableClient的連接埠 & Url) - InformationTableClient(stock, taiwanfuture, worldfuture)
        /// <summary>
        /// 初始化 InformationTableClient 的新實例。
        /// </summary>
        /// <param name="StockUrl">Stock伺服器Url.</param>
        /// <param name="StockPort">Stock伺服器端口.</param>
        /// <param name="TaiwanFutureUrl">台期Url.</param>
        /// <param name="TaiwanFuturePort">台期端口.</param>
        /// <param name="WorldFutureUrl">國際Url.</param>
        /// <param name="WorldFuturePort">國際端口.</param>
        /// <param name="UseProxy">是否透過Proxy</param>
        public InformationTableClient(String StockUrl, int StockPort,
            String TaiwanFutureUrl, int TaiwanFuturePort,
            String WorldFutureUrl, int WorldFuturePort, bool UseProxy)
        {
            // Only stores the settings; nothing connects until InitializeNetwork runs. This
            // overload leaves the world-option feed unset, so no world-option client is created.
            mStockUrl = StockUrl;
            mStockPort = StockPort;
            mTaiwanFutureUrl = TaiwanFutureUrl;
            mTaiwanFuturePort = TaiwanFuturePort;
            mWorldFutureUrl = WorldFutureUrl;
            mWorldFuturePort = WorldFuturePort;
            mUseProxy = UseProxy;
        }
        #endregion

        #region constructors (初始InformationTableClient的連接埠 & Url) - InformationTableClient(stock, taiwanfuture, worldfuture, WorldOption)
        /// <summary>
        /// 初始化 InformationTableClient 的新實例。
        /// </summary>
        /// <param name="StockUrl">Stock伺服器Url.</param>
        /// <param name="StockPort">Stock伺服器端口.</param>
        /// <param name="TaiwanFutureUrl">台期Url.</param>
        /// <param name="TaiwanFuturePort">台期端口.</param>
        /// <param name="WorldFutureUrl">國際Url.</param>
        /// <param name="WorldFuturePort">國際端口.</param>
        /// <param name="WorldOptionUrl">國際選擇權Url</param>
        /// <param name="WorldOptionPort">國際選擇權Port</param>
        /// <param name="UseProxy">是否透過Proxy</param>
        public InformationTableClient(String StockUrl, int StockPort,
            String TaiwanFutureUrl, int TaiwanFuturePort,
            String WorldFutureUrl, int WorldFuturePort,
            String WorldOptionUrl, int WorldOptionPort, bool UseProxy)
        {
            // Same as the six-argument constructor plus the world-option pair, which is the only
            // way that feed gets enabled.
            mStockUrl = StockUrl;
            mStockPort = StockPort;
            mTaiwanFutureUrl = TaiwanFutureUrl;
            mTaiwanFuturePort = TaiwanFuturePort;
            mWorldFutureUrl = WorldFutureUrl;
            mWorldFuturePort = WorldFuturePort;
            mWorldOptionUrl = WorldOptionUrl;
            mWorldOptionPort = WorldOptionPort;
            mUseProxy = UseProxy;
        }
        #endregion

        #region public method - void InitializeNetwork()
        /// <summary>
        /// 初始化連線
        /// </summary>
        public void InitializeNetwork()
        {
            #region 取得台股端口通訊物件
            // Stock connection: which client is built depends on mUseProxy. Most of the class
            // tests mUseProxy again to pick between hClientStock and clientStock.
            if (mStockUrl != "" && mStockPort > 0)
            {
                if (mUseProxy)
                {
                    // The HTTP client gets the same three handlers as the TCP one, so
                    // clientStock_DataArrivalEvent and the connect handlers serve both paths. It
                    // gets no heartbeat settings.
                    hClientStock = new HttpClient(mStockUrl, mStockPort, mUseProxy);
                    hClientStock.DataArrivalEvent += new HttpClient.DataArrivalHandler(clientStock_DataArrivalEvent);
                    hClientStock.LoseConnectionEvent += new HttpClient.LoseConnectionHandler(clientStock_LoseConnectionEvent);
                    hClientStock.ConnectedSuccessEvent += new HttpClient.ConnectedSuccessHandler(clientStock_ConnectedSuccessEvent);
                    // The proxy is attached after the handlers and before StartClient, using
                    // whatever this.proxy holds at this moment.
                    hClientStock.mWproxy = this.proxy;
                    hClientStock.StartClient();
                }
                else
                {
                    // Handlers are attached before StartClient, so they are in place once the
                    // client starts reporting data and connection changes.
                    clientStock = new TcpipClient(mStockUrl, mStockPort);
                    clientStock.DataArrivalEvent += new TcpipClient.DataArrivalHandler(clientStock_DataArrivalEvent);
                    clientStock.LoseConnectionEvent += new TcpipClient.LoseConnectionHandler(clientStock_LoseConnectionEvent);
                    clientStock.ConnectedSuccessEvent += new TcpipClient.ConnectedSuccessHandler(clientStock_ConnectedSuccessEvent);
                    // Heartbeat checking relies on Lasttime_Heartbeat_server, which
                    // clientStock_DataArrivalEvent refreshes whenever a TimeData packet decodes.
                    // The interval is 60 000 ms.
                    clientStock.checkServerHeartBeat = true;
                    clientStock.heartbeat_intervalMilliseconds = 1000 * 60;//每一分鐘
                    clientStock.keepAlive = true;
                    clientStock.StartClient();
                }
            }
            #endregion
            #region 取得台灣期貨端口通訊物件
            // Futures connection: the same pattern as the stock TCP client but with a
            // SocketClient. In proxy mode it also receives this.proxy, yet it still logs in and
            // subscribes over its own connection.
            if (mTaiwanFutureUrl != "" && mTaiwanFuturePort > 0)
            {
                clientFuture = new SocketClient(mTaiwanFutureUrl, mTaiwanFuturePort);
                clientFuture.DataArrivalEvent += new SocketClient.DataArrivalHandler(clientFuture_DataArrivalEvent);
                clientFuture.LoseConnectionEvent += new SocketClient.LoseConnectionHandler(clientFuture_LoseConnectionEvent);
                clientFuture.ConnectedSuccessEvent += new SocketClient.ConnectedSuccessHandler(clientFuture_ConnectedSuccessEvent);
                clientFuture.checkServerHeartBeat = true;
                clientFuture.heartbeat_intervalMilliseconds = 1000 * 60;//每一分鐘
                clientFuture.keepAlive = true;
                if (mUseProxy)
                {
                    clientFuture.mWproxy = this.proxy;
                }
                clientFuture.StartClient();
            }
            #endregion
            #region 取得國際選擇權端口通訊物件
            // With the six-argument constructor mWorldOptionUrl is null. Null differs from "" and
            // passes the first test, but mWorldOptionPort is 0 and fails the second, so this block
            // is skipped.
            if (mWorldOptionUrl != "" && mWorldOptionPort > 0)
            {
                clientWorldOption = new TcpipClient(mWorldOptionUrl, mWorldOptionPort);
                clientWorldOption.DataArrivalEvent += new TcpipClient.DataArrivalHandler(clientWorldOption_DataArrivalEvent);
                clientWorldOption.LoseConnectionEvent += new TcpipClient.LoseConnectionHandler(clientWorldOption_LoseConnectionEvent);
                clientWorldOption.ConnectedSuccessEvent += new TcpipClient.ConnectedSuccessHandler(clientWorldOption_ConnectedSuccessEvent);
                clientWorldOption.checkServerHeartBeat = true;
                clientWorldOption.heartbeat_intervalMilliseconds = 1000 * 60;//每一分鐘
                clientWorldOption.keepAlive = true;
                
                clientWorldOption.StartClient();
            }
            #endregion
            #region 取得國際端口通訊物件
            // The world connection is set up last. The feeds are independent of each other, but an
            // exception thrown out of an earlier StartClient would leave this and any later client
            // uncreated.
            if (mWorldFutureUrl != "" && mWorldFuturePort > 0)
            {
                clientWorld = new SocketClient(mWorldFutureUrl, mWorldFuturePort);
                clientWorld.DataArrivalEvent += new SocketClient.DataArrivalHandler(clientWorld_DataArrivalEvent);
                clientWorld.LoseConnectionEvent += new SocketClient.LoseConnectionHandler(clientWorld_LoseConnectionEvent);
                clientWorld.ConnectedSuccessEvent += new SocketClient.ConnectedSuccessHandler(clientWorld_ConnectedSuccessEvent);
                clientWorld.checkServerHeartBeat = true;
                clientWorld.heartbeat_intervalMilliseconds = 1000 * 60;//每一分鐘
                clientWorld.keepAlive = true;
                if (mUseProxy)
                {
                    clientWorld.mWproxy = this.proxy;
                }
                clientWorld.StartClient();
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// 商品資訊到达時觸發的事件。
        /// </summary>
        /// <param name="type">資料類型Head或是Data。</param>
        /// <param name="qb">報價資訊物件。</param>
        private void OnCommodityDataArrival(DataTypes type, QuotationBoard qb)
        {
            //台股
            if (qb.CommodityType == QuotationBoard.enumCommodityType.Stock)
            {
                // Routing order: stock by commodity type, then local futures by the "TIM" exchange
                // ID. World options go to WorldOptionDataArrivalEvent and everything else goes to
                // WorldDataArrivalEvent.
                // CommodityDataArrivalEvent is always raised afterwards for every packet.
                if (StockDataArrivalEvent != null)
                    StockDataArrivalEvent(qb.ID, qb);
            }
            else if (qb.fKey.StringExchangeID == "TIM") //台期
            {
                // When called from the futures, world-head and world-option handlers, this runs
                // inside the htCommodityList.SyncRoot lock, so subscribers run while that lock is
                // held. The stock handler and the world data handler call it after releasing the
                // lock.
                if (FutureDataArrivalEvent != null)
                    FutureDataArrivalEvent(type, qb);
            }
            else if (qb.fKey.bOption != (byte)Option.N)
            {
                // bOption is compared with Option.N. A board whose key carries any other value
                // counts as a world option here, in SendWorldOptionKey and in ReLoadWorldOption.
                if (WorldOptionDataArrivalEvent != null)
                    WorldOptionDataArrivalEvent(type, qb);
            }
            else
            {
                if (WorldDataArrivalEvent != null)
                    WorldDataArrivalEvent(type, qb);
            }
            //統一的商品資訊
            if (CommodityDataArrivalEvent != null)
                CommodityDataArrivalEvent(type, qb);
        }

        #region 接收資料events 台股
        /// <summary>
        /// Receives packets from both the TCP and the HTTP stock client. ReadBytes is not used; the
        /// switch reads ReadData[0] as the message code, and only the TimeData and quote cases
        /// change state.
        /// </summary>
        private void clientStock_DataArrivalEvent(byte[] ReadData, int ReadBytes)
        {
            // The table is shared by all feeds, so stock packets are dropped until any board,
            // stock or not, is in it.
            if (htCommodityList.Count <= 0) return;
            if (ReadData.Length > 0)
            {
                switch (ReadData[0])
                {
                    // Check-in replies and random-key messages are accepted and ignored.
                    case (byte)CodeType.RepCheckIn://0x60
                        break;                    
                    case (byte)EnumMsgID.MsgSmmRandKey://0xF0
                        break;

                    case (byte)CodeType.TimeData:   //Server時間
                        try
                        {
                            // The decoded message itself is not used. Decoding only has to succeed
                            // for the heartbeat time to be refreshed; a decode exception is logged
                            // and skips the refresh.
                            MsgTime msg = new MsgTime(ReadData);
                            // In proxy mode clientStock is null, so the HTTP path never records a
                            // heartbeat time here.
                            if (clientStock != null)
                            {
                                clientStock.Lasttime_Heartbeat_server = System.DateTime.Now;
                            }
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("台股紀錄Server的時間資訊" + ex.Message);
                        }
                        break;

                    case (byte)EnumCodeType.CodeTypeSmmSReport://0xF3
                        try
                        {
                            // Stock quotes are not merged: the decoded board replaces the stored
                            // one. A board returned earlier by Order is therefore no longer the
                            // table entry after the first quote for that ID, and handlers receive
                            // the new object. A quote for an ID that was never ordered is still
                            // added.
                            TaiwanStockData m = new TaiwanStockData();
                            //Add tmp==>直接取代之
                            QuotationBoard tmp = m.DeCodeMessage(ReadData);
                            // Both branches take the lock only around the write; either way the
                            // decoded board ends up stored under tmp.ID.
                            if (htCommodityList.ContainsKey(tmp.ID))
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    htCommodityList[tmp.ID] = tmp;
                                }
                            }
                            else
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    htCommodityList.Add(tmp.ID, tmp);
                                }
                            }


                            // Raised after the table update and outside the lock, and always as
                            // Data; this handler has no separate head message for stocks.
                            OnCommodityDataArrival(InformationTableClient.DataTypes.Data, tmp);
                        }
                        catch (Exception ex)
                        {
                            // Any decode or store failure is logged and that packet is dropped;
                            // the next packet is handled as usual.
                            EventLogs.WriteLine("台股紀錄Server的行情資訊" + ex.Message);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 連線中斷事件處理
        /// </summary>
        /// <param name="ex">
        /// 異常狀況
        /// </param>
        private void clientStock_LoseConnectionEvent(Exception ex)
        {
            // The exception is not passed on, so subscribers learn only that the link dropped. The
            // resend flag is left as it is, and the next connected event sets it again.
            if (StockConnectLoseEvent != null)
                StockConnectLoseEvent();
        }

        //台股連線成功，送出使用者帳號，並送出商品清單給Server；先份送出
        //For .Net Socket
        private void clientStock_ConnectedSuccessEvent()
        {
            EventLogs.WriteLine("台股主機連線成功");
            // On the HTTP path no login is sent here. The flag alone makes the next SendStockKey
            // post the full ID list through hClientStock.
            if (mUseProxy)
            {
                mReSendStock = true;
            }
            else
            {
                // On TCP the login goes first and then the flag marks the whole stock list for
                // resending. Subscriptions are rebuilt after each reconnect once SendStockKey or
                // SendCommodityKey is called; nothing here sends the list itself.
                RepUser boo = new RepUser("Robot", 1, 1234);
                boo.Account = "InfoTable";
                boo.Password = UserKey;
                // The memo carries the client's own address as reported by clientStock.IPAddress.
                boo.Memo = "USERIP=" + clientStock.IPAddress + ";DOCBASE=Robot,InformationTableClient";
                clientStock.Send(boo.getMessageBytes());
                mReSendStock = true;
            }
            // Subscribers are told about the connection only after the TCP login bytes have gone
            // to Send. A subscriber that calls SendCommodityKey from this event therefore sends
            // its list after the login.
            if (StockConnectSuccessEvent != null)
                StockConnectSuccessEvent();
        }
        #endregion

        #region 接收資料events 台期
        /// <summary>
        /// Unlike the stock handler there is no empty-table guard, so futures head and data packets
        /// are stored even when nothing was ordered.
        /// </summary>
        private void clientFuture_DataArrivalEvent(byte[] ReadData, int ReadBytes)
        {
            if (ReadData.Length > 0)
            {
                switch (ReadData[0])
                {
                    case (byte)CodeType.RepCheckIn://0x60
                        break;
                    case (byte)CodeType.MsgSmmRandKey://0xf0
                        break;

                    case (byte)CodeType.TimeData:   //Server時間
                        try
                        {
                            MsgTime msg = new MsgTime(ReadData);
                            // Same heartbeat refresh as the stock feed, except that a decode
                            // failure goes to the console instead of the event log.
                            clientFuture.Lasttime_Heartbeat_server = System.DateTime.Now;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                        break;

                    // A head packet is merged into the existing board by UpdateFutureHead, which
                    // keeps the same object and any reference callers hold to it. The decoded
                    // object is stored only when the key is new.
                    case (byte)CodeType.TaiwanFutureHead://0xF3
                        try
                        {
                            TaiwanFutureHead m = new TaiwanFutureHead();
                            QuotationBoard tmp = m.DeCodeMessage(ReadData);
                            QuotationBoard qbhead = null;
                            // The lookup by fKey.GetID() happens before the lock. Hashtable
                            // indexing returns null for a missing key, and that null selects the
                            // add branch.
                            qbhead = (QuotationBoard)htCommodityList[tmp.fKey.GetID()];
                            if (qbhead != null)
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    // Copy, naming and notification all run inside the lock, so a
                                    // subscriber sees the merged board with its name already
                                    // rebuilt by GetName.
                                    UpdateFutureHead(qbhead, tmp);
                                    GetName(qbhead);
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Head, qbhead);
                                }
                            }
                            else
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    GetName(tmp);
                                    this.htCommodityList.Add(tmp.fKey.GetID(), tmp);
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Head, tmp);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("TaiwanFutureHead.MsgID : \t" + ex.Message);
                        }
                        break;
                    // Data packets replace the board. RelationHead receives the stored board and
                    // the decoded one, and then the decoded one takes its place in the table.
                    // References from OrderFuture are stale after the first data packet, and later
                    // head packets merge into this newer object.
                    case (byte)CodeType.TaiwanFutureData://0xF6
                        try
                        {
                            TaiwanFutureData m = new TaiwanFutureData();
                            QuotationBoard tmp = m.DeCodeMessage(ReadData);
                            QuotationBoard qb = null;
                            qb = (QuotationBoard)this.htCommodityList[tmp.fKey.GetID()];
                            if (qb != null)
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    m.RelationHead(qb, tmp);
                                    GetName(tmp);
                                    this.htCommodityList[tmp.fKey.GetID()] = tmp;
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Data, tmp);
                                }
                            }
                            else
                            {
                                // A data packet for an unknown key is stored without RelationHead,
                                // since there is no stored board to pass it.
                                lock (htCommodityList.SyncRoot)
                                {
                                    GetName(tmp);
                                    this.htCommodityList.Add(tmp.fKey.GetID(), tmp);
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Data, tmp);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("TaiwanFutureData.MsgID : \t" + ex.Message);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Same as the stock lose handler: the exception is dropped and only the parameterless
        /// event is raised.
        /// </summary>
        private void clientFuture_LoseConnectionEvent(Exception ex)
        {
            if (FutureConnectLoseEvent != null)
                FutureConnectLoseEvent();
        }

        //台期連線成功，送出使用者帳號，
        //For Socket .Net
        private void clientFuture_ConnectedSuccessEvent()
        {
            EventLogs.WriteLine("台期主機連線成功");
            // The futures login is sent without a proxy branch, even in proxy mode. mReSendFuture
            // is set after Send, so the next SendFutureKey re-registers every stored key with
            // exchange ID "TIM".
            RepUser boo = new RepUser("Robot", 1, 1234);
            boo.Account = "InfoTable";
            boo.Password = UserKey;
            boo.Memo = "USERIP=" + clientFuture.IPAddress + ";DOCBASE=Robot,InformationTableClient";
            clientFuture.Send(boo.getMessageBytes());
            mReSendFuture = true;
            if (FutureConnectSuccessEvent != null)
                FutureConnectSuccessEvent();
        }
        #endregion

        /// <summary>
        /// 更新台期、國際商品資訊外框
        /// </summary>
        /// <param name="qbOld">舊的商品資訊物件</param>
        /// <param name="qbNew">新的商品資訊物件</param>
        private void UpdateFutureHead(QuotationBoard qbOld, QuotationBoard qbNew)
        {
            #region 複製資料
            // Copies the head fields one by one onto the stored board. Quote fields such as
            // FillPrice and BailBuyPrice are left as they were, so a new head does not wipe the
            // last traded data. This version also copies StatusCode, which the two world versions
            // do not.
            qbOld.SettingDate = qbNew.SettingDate;
            qbOld.MandateKind = qbNew.MandateKind;
            qbOld.Name = qbNew.Name;
            qbOld.DiffTime = qbNew.DiffTime;
            qbOld.ReferPrice = qbNew.ReferPrice;
            qbOld.StrikePrice = qbNew.StrikePrice;
            qbOld.LimitHighPrice = qbNew.LimitHighPrice;
            qbOld.LimitLowPrice = qbNew.LimitLowPrice;
            qbOld.OpeningPrice = qbNew.OpeningPrice;
            qbOld.TodayMaxPrice = qbNew.TodayMaxPrice;
            qbOld.TodayMinPrice = qbNew.TodayMinPrice;
			qbOld.SettlementPrice = qbNew.SettlementPrice;
            qbOld.OpenInterest = qbNew.OpenInterest;
            qbOld.DataDate = qbNew.DataDate;
            qbOld.FixPoint = qbNew.FixPoint;
            qbOld.Denominator = qbNew.Denominator;
            qbOld.StatusCode = qbNew.StatusCode;
            #endregion
        }

        #region 接收資料events 國際行情
        /// <summary>
        /// World feed: the same message codes as the futures feed, decoded with the World classes.
        /// Each step sits in its own try, so the log shows which step failed.
        /// </summary>
        void clientWorld_DataArrivalEvent(byte[] ReadData, int ReadBytes)
        {
            if (ReadData.Length > 0)
            {
                switch (ReadData[0])
                {
                    
                    case (byte)CodeType.RepCheckIn: //0x60
                        break;
                        
                    case (byte)CodeType.MsgSmmRandKey://0xf0
                        break;
                    
                    case (byte)CodeType.TimeData:   //Server時間
                        try
                        {
                            MsgTime msg = new MsgTime(ReadData);
                            clientWorld.Lasttime_Heartbeat_server = System.DateTime.Now;
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("國期紀錄Server的時間資訊" + ex.Message);
                        }
                        break;
                    
                    case (byte)CodeType.WorldFutureHead://0xf3
                        try
                        {
                            WorldFutureHead m = null;
                            try
                            {
                                m = new WorldFutureHead();
                            }
                            catch (Exception Ex)
                            {
                                EventLogs.WriteLine("WorldFutureHead() : " + Ex.ToString());
                            }

                            // If the decoder could not be created, the whole handler returns and
                            // only this packet is lost.
                            if (m == null) return;

                            QuotationBoard tmp = m.DeCodeMessage(ReadData);
                            QuotationBoard qbhead = null;
                            try
                            {
                                // A failed lookup is logged and leaves qbhead null, which sends
                                // the packet to the add branch.
                                qbhead = (QuotationBoard)htCommodityList[tmp.fKey.GetID()];
                            }
                            catch (Exception ex)
                            {
                                EventLogs.WriteLine("InformationTableClient.clientWorld_DataArrivalEvent().WorldFutureHead.MsgID :  qbhead = (QuotationBoard) this.htWorld[" + tmp.fKey.GetID() + "] : \n" + ex.ToString());
                            }
                            if (qbhead != null)
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    // UpdateWorldHead may rescale the stored board's own prices
                                    // before copying the head, so the merge has to act on the
                                    // stored board and not on tmp.
                                    UpdateWorldHead(qbhead, tmp);
                                    GetName(qbhead);
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Head, qbhead);
                                }
                            }
                            else
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    GetName(tmp);
                                    htCommodityList.Add(tmp.fKey.GetID(), tmp);
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Head, tmp);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("國期紀錄Server的行情資訊 WorldFutureHead : " + ex.ToString());
                        }
                        break;
                    
                    case (byte)CodeType.WorldFutureData://0xf6
                        try
                        {
                            WorldFutureData m = null;
                            try
                            {
                                m = new WorldFutureData();
                            }
                            catch (Exception Ex)
                            {
                                EventLogs.WriteLine("WorldFutureData() : " + Ex.ToString());
                            }

                            if (m == null) return;

                            QuotationBoard tmp = m.DeCodeMessage(ReadData);
                            QuotationBoard qb = null;
                            try
                            {
                                qb = (QuotationBoard)htCommodityList[tmp.fKey.GetID()];
                            }
                            catch (Exception ex)
                            {
                                EventLogs.WriteLine("InformationTableClient.clientWorld_DataArrivalEvent().WorldFutureData.MsgID :  qb = (QuotationBoard) this.htCommodityList[ " + tmp.fKey.GetID() + "] : \n" + ex.ToString());
                            }

                            if (qb != null)
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    // The same replace-after-RelationHead step as the futures
                                    // feed, but here the event is raised after the lock is
                                    // released.
                                    m.RelationHead(qb, tmp);
                                    GetName(tmp);
                                    htCommodityList[tmp.fKey.GetID()] = tmp;
                                }
                            }
                            else
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    GetName(tmp);
                                    htCommodityList.Add(tmp.fKey.GetID(), tmp);
                                }
                            }
                            // Reached from both branches. A failure above goes to the catch and
                            // skips the event for this packet.
                            OnCommodityDataArrival(InformationTableClient.DataTypes.Data, tmp);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("國期紀錄Server的行情資訊 WorldFutureData : " + ex.ToString());
                        }
                        break;
                }
            }
        }

        private void clientWorld_LoseConnectionEvent(Exception ex)
        {
            if (WorldConnectLoseEvent != null)
                WorldConnectLoseEvent();
        }

        //國際連線成功，送出使用者帳號，
        //For Socket .Net
        private void clientWorld_ConnectedSuccessEvent()
        {
            // The login is wrapped in a try, so a failing Send is only logged; mReSendWorld and
            // the success event follow in either case.
            RepUser boo = null;
            EventLogs.WriteLine("國際期貨Socket Connected");
            try
            {
                boo = new RepUser("Robot", 1, 1234);
                boo.Account = "InfoTable";
                boo.Password = UserKey;
                boo.Memo = "USERIP=" + clientWorld.IPAddress + ";DOCBASE=Robot,InformationTableClient";
                clientWorld.Send(boo.getMessageBytes());
                EventLogs.WriteLine("國際期貨連線成功");
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("clientWorld_ConnectedSuccessEvent() Exception : " + ex.ToString());
            }
            // Because the flag is set even after a failed login, the next SendWorldKey still tries
            // to send the full non-option list.
            mReSendWorld = true;
            if (WorldConnectSuccessEvent != null)
                WorldConnectSuccessEvent();
        }
        #endregion

        /// <summary>
        /// 更新國際商品資訊外框
        /// </summary>
        /// <param name="qbOld">舊的商品資訊物件</param>
        /// <param name="qbNew">新的商品資訊物件</param>
        private void UpdateWorldHead(QuotationBoard qbOld, QuotationBoard qbNew)
        {
            #region 複製資料
            // The stored prices are divided by 10^FixPoint only while the stored DataDate is null,
            // "" or "0". The DataDate copy below then ends that state, so the scaling happens once
            // per board unless a head brings such a DataDate. Example: FixPoint 2, FillPrice 12345
            // and ReferPrice 120 give FillPrice 123.45, UpDownPrice 3.45 and UpDownRange 2.875.
            if (qbOld.DataDate == "0" || qbOld.DataDate == "" || qbOld.DataDate == null)
            {
                qbOld.BailBuyPrice = (float)(qbOld.BailBuyPrice / (float)System.Math.Pow(10, qbNew.FixPoint));
                qbOld.BailSellPrice = (float)(qbOld.BailSellPrice / (float)System.Math.Pow(10, qbNew.FixPoint));
                qbOld.FillPrice = (float)(qbOld.FillPrice / (float)System.Math.Pow(10, qbNew.FixPoint));
                if (qbOld.FillPrice > 0 && qbNew.ReferPrice > 0)
                {
                    // UpDownPrice is recomputed only when both the scaled fill price and the new
                    // reference price are positive. A reference price of zero or less forces it to
                    // 0; with a negative reference, UpDownRange then also comes out as 0.
                    qbOld.UpDownPrice = qbOld.FillPrice - qbNew.ReferPrice;
                }
                if (qbNew.ReferPrice <= 0) qbOld.UpDownPrice = 0;
                if (qbNew.ReferPrice != 0 && qbOld.FillPrice > 0)
                {
                    qbOld.UpDownRange = ((float)qbOld.UpDownPrice / (float)qbNew.ReferPrice) * 100;
                }

            }
            qbOld.SettingDate = qbNew.SettingDate;
            qbOld.MandateKind = qbNew.MandateKind;
            qbOld.Name = qbNew.Name;
            qbOld.DiffTime = qbNew.DiffTime;
            qbOld.ReferPrice = qbNew.ReferPrice;
            qbOld.StrikePrice = qbNew.StrikePrice;
            qbOld.LimitHighPrice = qbNew.LimitHighPrice;
            qbOld.LimitLowPrice = qbNew.LimitLowPrice;
            qbOld.OpeningPrice = qbNew.OpeningPrice;
            qbOld.TodayMaxPrice = qbNew.TodayMaxPrice;
            qbOld.TodayMinPrice = qbNew.TodayMinPrice;
            qbOld.SettlementPrice = qbNew.SettlementPrice;
            qbOld.OpenInterest = qbNew.OpenInterest;
            qbOld.DataDate = qbNew.DataDate;
            qbOld.FixPoint = qbNew.FixPoint;
            qbOld.Denominator = qbNew.Denominator;
            #endregion
        }

        /// <summary>
        /// 更新國際選擇權商品資訊外框
        /// </summary>
        /// <param name="qbOld">舊的商品資訊物件</param>
        /// <param name="qbNew">新的商品資訊物件</param>
        private void UpdateWorldOptionHead(QuotationBoard qbOld, QuotationBoard qbNew)
        {
            // This variant rescales whenever the stored Name is not "" and the new FixPoint is
            // positive, with no DataDate test, so each head meeting that condition divides the
            // stored prices. Example: FixPoint 2 turns FillPrice 250 into 2.5.
            if (qbOld.Name != "" && qbNew.FixPoint > 0)
            {
                qbOld.BailBuyPrice = (float)(qbOld.BailBuyPrice / (float)System.Math.Pow(10, qbNew.FixPoint));
                qbOld.BailSellPrice = (float)(qbOld.BailSellPrice / (float)System.Math.Pow(10, qbNew.FixPoint));
                // The fill price is divided in double precision and then cast to float, while the
                // two bail prices are divided in float.
                qbOld.FillPrice = (float)((double)qbOld.FillPrice / System.Math.Pow(10, qbNew.FixPoint));
                if (qbOld.FillPrice > 0 && qbNew.ReferPrice > 0)
                {
                    qbOld.UpDownPrice = qbOld.FillPrice - qbNew.ReferPrice;
                }
                if (qbNew.ReferPrice <= 0) qbOld.UpDownPrice = 0;
                if (qbNew.ReferPrice != 0 && qbOld.FillPrice > 0)
                {
                    qbOld.UpDownRange = ((float)qbOld.UpDownPrice / (float)qbNew.ReferPrice) * 100;
                }
            }
            qbOld.SettingDate = qbNew.SettingDate;
            qbOld.MandateKind = qbNew.MandateKind;
            qbOld.Name = qbNew.Name;
            qbOld.DiffTime = qbNew.DiffTime;
            qbOld.ReferPrice = qbNew.ReferPrice;
            // The strike comes from the key, not from the head's own StrikePrice, and is divided
            // by 10000f, so a key strike of 1250000 gives 125.0. GetName uses the same divisor,
            // with integer division, for its name suffix.
            qbOld.StrikePrice = qbNew.fKey.StrikePrice / 10000f;
            qbOld.LimitHighPrice = qbNew.LimitHighPrice;
            qbOld.LimitLowPrice = qbNew.LimitLowPrice;
            qbOld.OpeningPrice = qbNew.OpeningPrice;
            qbOld.TodayMaxPrice = qbNew.TodayMaxPrice;
            qbOld.TodayMinPrice = qbNew.TodayMinPrice;
            qbOld.SettlementPrice = qbNew.SettlementPrice;
            qbOld.OpenInterest = qbNew.OpenInterest;
            qbOld.DataDate = qbNew.DataDate;
            qbOld.FixPoint = qbNew.FixPoint;
			qbOld.Denominator = qbNew.Denominator;
        }

        /// <summary>
        /// 傳送期貨KEY值
        /// </summary>
        /// <param name="list">
        /// 商品集合
        /// </param>
        public void SendFutureKey(UsrKeepList list)
        {
            // Sends the given list as it is and keeps it in listTaiwanFuture. It neither reads nor
            // clears mReSendFuture, so a direct call sends whatever the flag holds.
            if (clientFuture == null) return;
            listTaiwanFuture = list;
            clientFuture.Send(list.getMessageBytes());
        }

        /// <summary>
        /// 傳送期貨KEY值
        /// </summary>
        public void SendFutureKey()
        {
            // Builds the list from every stored board whose exchange ID is "TIM", the same test
            // OnCommodityDataArrival uses to route futures. There is no client check here;
            // SendFutureKey(list) does that.
            if (mReSendFuture == false) return;
            UsrKeepList list = new UsrKeepList(1);
            try
            {
                lock (htCommodityList.SyncRoot)
                {
                    foreach (QuotationBoard info in htCommodityList.Values)
                    {
                        // Null entries in the table are skipped rather than breaking the loop.
                        if (info == null) continue;
                        if (info.fKey.StringExchangeID != "TIM") continue;
                        list.Add(info.fKey);
                    }
                }
                SendFutureKey(list);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("傳送期貨商品資料" + ex.Message);
            }            
            // The flag is cleared even when building or sending threw, so a failed send is not
            // tried again until a reconnect or a new OrderFuture sets it.
            mReSendFuture = false;
        }

        //送出KEY值到SERVER
        public void SendWorldKey()
        {
            // Selects non-option boards whose exchange is none of "TIM", "", "TSE" and "OTC",
            // which is the same set ReLoadWorld replays.
            if (clientWorld == null) return;
            if (mReSendWorld == false) return;
            UsrKeepList boo = new UsrKeepList(1);
            try
            {
                lock (htCommodityList.SyncRoot)
                {
                    foreach (QuotationBoard info in htCommodityList.Values)
                    {
                        if (info == null) continue;
                        if (info.fKey.bOption != (byte)Option.N) continue;
                        if (info.fKey.StringExchangeID == "TIM") continue;
                        if (info.fKey.StringExchangeID == "") continue;
                        if (info.fKey.StringExchangeID == "TSE") continue;
                        if (info.fKey.StringExchangeID == "OTC") continue;
                        boo.Add(info.fKey);
                    }
                }
                SendWorldKey(boo);

            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("傳送國際商品資料" + ex.Message);
            }
            mReSendWorld = false;
        }

        /// <summary>
        /// Follows SendWorldKey step for step with the option test reversed: only boards whose
        /// bOption differs from Option.N are sent. The client check here comes before the call to
        /// the list overload.
        /// </summary>
        public void SendWorldOptionKey()
        {
            if (clientWorldOption == null) return;
            if (mReSendWorldOption == false) return;
            UsrKeepList boo = new UsrKeepList(1);
            try
            {
                lock (htCommodityList.SyncRoot)
                {
                    foreach (QuotationBoard info in htCommodityList.Values)
                    {
                        if (info == null) continue;
                        if (info.fKey.bOption == (byte)Option.N) continue;
                        if (info.fKey.StringExchangeID == "TIM") continue;
                        if (info.fKey.StringExchangeID == "") continue;
                        if (info.fKey.StringExchangeID == "TSE") continue;
                        if (info.fKey.StringExchangeID == "OTC") continue;
                        boo.Add(info.fKey);
                    }
                }
                SendWorldOptionKey(boo);

            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("傳送國際選擇權商品資料" + ex.Message);
            }
            // Cleared on success and on failure alike, as in the other parameterless Send methods
            // except SendStockKey.
            mReSendWorldOption = false;
        }

        //送出KEY值到SERVER
        public void SendWorldKey(UsrKeepList list)
        {
            if (clientWorld == null) return;
            clientWorld.Send(list.getMessageBytes());
        }

        //送出KEY值到SERVER 台股
        public void SendStockKey()
        {
            // Unlike the other Send methods this one has no try. An exception leaves mReSendStock
            // set and goes to the caller, and an early return because the client is null also
            // leaves it set.
            if (mReSendStock == false) return;
            if (mUseProxy)
            {
                if (hClientStock == null) return;

                // Proxy mode posts the IDs as one comma-separated string with a trailing comma:
                // boards "A" and "B" give "A,B,", in whatever order the Hashtable enumerates them.
                string tmpStocks = "";
                lock (htCommodityList.SyncRoot)
                {
                    foreach (QuotationBoard info in htCommodityList.Values)
                    {
                        if (info == null) continue;
                        if (info.ID == null) continue;
                        if (info.ID == "") continue;
                        // A board counts as a stock when its exchange ID is "", "TSE" or "OTC".
                        // Boards without an ID are skipped because this list is made of IDs, not
                        // keys.
                        if (info.fKey.StringExchangeID == "" || info.fKey.StringExchangeID == "TSE" || info.fKey.StringExchangeID == "OTC")
                        {

                            tmpStocks = tmpStocks + info.ID + ",";
                        }
                    }
                }
                hClientStock.Stocks = tmpStocks;
                hClientStock.Send();
            }
            else
            {
                if (clientStock == null) return;
                // The TCP path sends IDs in a UsrKeepList built with the parameterless constructor
                // and Add(string), while the futures and world paths add whole keys to a
                // UsrKeepList(1).
                UsrKeepList boo = new UsrKeepList();
                lock (htCommodityList.SyncRoot)
                {
                    foreach (QuotationBoard info in htCommodityList.Values)
                    {
                        if (info == null) continue;
                        if (info.ID == null) continue;
                        if (info.ID == "") continue;
                        if (info.fKey.StringExchangeID == "" || info.fKey.StringExchangeID == "TSE" || info.fKey.StringExchangeID == "OTC")
                        {
                            boo.Add(info.ID);
                        }
                    }
                }
                clientStock.Send(boo.getMessageBytes());
            }
            mReSendStock = false;
        }

        /// <summary>
        /// 加入台股報價
        /// </summary>
        /// <param name="ID">
        /// 商品代號
        /// </param>
        /// <returns>
        /// 報價資訊
        /// </returns>
        public QuotationBoard Order(string ID)
        {
            // Returns the stored board for ID, or creates an empty one with only the ID set when
            // none exists. A new board sets mReSendStock so the next SendStockKey includes it; an
            // existing ID leaves the flag alone.
            QuotationBoard tmp = null;
            // A null result means the stock client for the current mode was never created.
            if (mUseProxy)
            {
                if (hClientStock == null) return null;
            }
            else
            {
                if (clientStock == null) return null;
            }
            // The lookup and add here run under the table lock.
            lock (htCommodityList.SyncRoot)
            {
                // The lookup uses the plain ID, the same key the stock data handler stores under,
                // so the first quote for this ID replaces the placeholder made here.
                tmp = (QuotationBoard)htCommodityList[ID];
                if (tmp == null)
                {
                    tmp = new QuotationBoard();
                    tmp.ID = ID;
                    htCommodityList.Add(tmp.ID, tmp);
                    mReSendStock = true;
                }
            }

            return tmp;
        }

        // The stored boards as they are now, taken under the table lock, for replaying outside it.
        private ArrayList StoredBoards()
        {
            // The copy is taken under the lock, and the lock is released before the ReLoad loops
            // call handlers. Handlers can then order boards, and packets can replace entries,
            // without breaking the enumeration; boards replaced after the copy are replayed in
            // their old form.
            lock (htCommodityList.SyncRoot)
            {
                return new ArrayList(htCommodityList.Values);
            }
        }

        public void ReLoadStock()
        {
            // Tests clientStock only, so in proxy mode, where just hClientStock exists, nothing is
            // replayed.
            if (clientStock == null) return;
            // htCommodityList is a public field and can be set to null from outside; in that case
            // the method returns without replaying.
            if (htCommodityList == null)
                return;
            try
            {
                
                // Replays a snapshot of the stored boards to the handlers outside the table lock.
                // A failure for one board is logged and the loop goes on.
                foreach (QuotationBoard info in StoredBoards())
                {
                    if (info == null) continue;
                    if (info.ID == null) continue;
                    if (info.ID == "") continue;
                    if (info.fKey.StringExchangeID == "" || info.fKey.StringExchangeID == "TSE" || info.fKey.StringExchangeID == "OTC")
                    {
                        try
                        {
                            // Stock boards are replayed as Data only, with no Head pass as in the
                            // other ReLoad methods.
                            if (StockDataArrivalEvent != null)
                                StockDataArrivalEvent(info.ID, info);

                            if (CommodityDataArrivalEvent != null)
                                CommodityDataArrivalEvent(InformationTableClient.DataTypes.Data, info);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("ReLoadStock() StockDataArrivalEvent() : " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("重新下載股票資訊ReLoadStock():" + ex.Message);
            }
        }

        /// <summary>
        /// 加入台期報價
        /// </summary>
        /// <param name="key">
        /// 商品類別鍵值
        /// </param>
        /// <returns>
        /// 報價資訊
        /// </returns>
        public QuotationBoard OrderFuture(FutureKey key)
        {
            // Works like Order but is keyed by key.GetID() and tied to the futures client. The
            // board carries the key through AddFutureKey, so SendFutureKey can later find it by
            // its exchange ID.
            QuotationBoard tmp = null;
            if (clientFuture == null)
                return null;
            try
            {
                lock (htCommodityList.SyncRoot)
                {
                    tmp = (QuotationBoard)htCommodityList[key.GetID()];
                    if (tmp == null)
                    {
                        tmp = new QuotationBoard();
                        tmp.AddFutureKey(key);
                        htCommodityList.Add(key.GetID(), tmp);
                        mReSendFuture = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception in the lookup or add is swallowed, and the method returns whatever tmp
            // held at that point: null, or a board that may not have been stored.
            return tmp;
        }

        public void ReLoadFuture()
        {
            if (clientFuture == null)
                return;
            if (htCommodityList == null)
                return;
            try
            {
                // Each futures board is passed as Head and then as Data, both times as the same
                // stored object, first to FutureDataArrivalEvent and then to
                // CommodityDataArrivalEvent. A throwing subscriber skips the rest of the calls for
                // that board only.
                foreach (QuotationBoard info in StoredBoards())
                {
                    if (info == null) continue;
                    if (info.fKey.StringExchangeID != "TIM") continue;
                    try
                    {
                        if (FutureDataArrivalEvent != null)
                        {
                            FutureDataArrivalEvent(InformationTableClient.DataTypes.Head, info);
                            FutureDataArrivalEvent(InformationTableClient.DataTypes.Data, info);
                        }

                        if (CommodityDataArrivalEvent != null)
                        {
                            CommodityDataArrivalEvent(InformationTableClient.DataTypes.Head, info);
                            CommodityDataArrivalEvent(InformationTableClient.DataTypes.Data, info);
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogs.WriteLine("ReLoadFuture() FutureDataArrivalEvent() : " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("重新載入台灣期貨資訊ReLoadFuture():" + ex.Message);
            }
        }

        public void ReLoadWorldOption()
        {
            // Filters exactly as SendWorldOptionKey does. The per-board try also covers the
            // filters, so a board whose key access throws is logged and skipped.
            if (clientWorldOption == null) return;
            if (htCommodityList == null)
                return;
            try
            {
                foreach (QuotationBoard info in StoredBoards())
                {
                    try
                    {
                        if (info == null)
                            continue;
                        if (info.fKey.bOption == (byte)Option.N)
                            continue;
                        if (info.fKey.StringExchangeID == "TIM" || info.fKey.StringExchangeID == "" || info.fKey.StringExchangeID == "TSE" || info.fKey.StringExchangeID == "OTC")
                            continue;

                        if (WorldOptionDataArrivalEvent != null)
                        {
                            WorldOptionDataArrivalEvent(InformationTableClient.DataTypes.Head, info);
                            WorldOptionDataArrivalEvent(InformationTableClient.DataTypes.Data, info);
                        }

                        if (CommodityDataArrivalEvent != null)
                        {
                            CommodityDataArrivalEvent(InformationTableClient.DataTypes.Head, info);
                            CommodityDataArrivalEvent(InformationTableClient.DataTypes.Data, info);
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogs.WriteLine("ReLoadWorldOption() : " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("重新載入國際選擇權資訊 ReLoadWorldOption()" + ex.Message);
            }
        }

        /// <summary>
        /// 加入國際報價
        /// </summary>
        /// <param name="key">
        /// 商品類別鍵值物件
        /// </param>
        /// <returns>
        /// 報價資訊
        /// </returns>
        public QuotationBoard OrderWorld(FutureKey key)
        {
            QuotationBoard tmp = null;
            // Requires the world client. A new board raises mReSendWorld, so SendWorldKey
            // re-registers every stored non-option world key, not only this one.
            if (clientWorld == null) return null;
            lock (htCommodityList.SyncRoot)
            {
                tmp = (QuotationBoard)htCommodityList[key.GetID()];
                if (tmp == null)
                {
                    tmp = new QuotationBoard();
                    tmp.AddFutureKey(key);
                    htCommodityList.Add(key.GetID(), tmp);
                    mReSendWorld = true;
                }
            }
            return tmp;
        }

        public QuotationBoard OrderWorldOption(FutureKey key)
        {
            QuotationBoard tmp = null;
            // Unlike the other Order methods this one needs only the table, not a connection.
            // Without a world-option client the board is stored and flagged, but
            // SendWorldOptionKey returns before sending and leaves the flag set.
            if (htCommodityList == null)
                return null;



            lock (htCommodityList.SyncRoot)
            {
                tmp = (QuotationBoard)htCommodityList[key.GetID()];
                if (tmp == null)
                {
                    tmp = new QuotationBoard();
                    tmp.AddFutureKey(key);
                    htCommodityList.Add(key.GetID(), tmp);
                    mReSendWorldOption = true;
                }
            }
            return tmp;
        }

        public void ReLoadWorld()
        {
            // Filters match SendWorldKey. The per-board try starts after the filters, so an
            // exception in a filter reaches the outer catch and stops the replay.
            if (clientWorld == null) return;
            if (htCommodityList == null)
                return;
            try
            {
                foreach (QuotationBoard info in StoredBoards())
                {
                    if (info == null)
                        continue;
                    if (info.fKey.bOption != (byte)Option.N)
                        continue;
                    if (info.fKey.StringExchangeID == "TIM" || info.fKey.StringExchangeID=="" || info.fKey.StringExchangeID == "TSE" || info.fKey.StringExchangeID == "OTC")
                        continue;
                    try
                    {
                        if (WorldDataArrivalEvent != null)
                        {
                            WorldDataArrivalEvent(InformationTableClient.DataTypes.Head, info);
                            WorldDataArrivalEvent(InformationTableClient.DataTypes.Data, info);
                        }

                        if (CommodityDataArrivalEvent != null)
                        {
                            CommodityDataArrivalEvent(InformationTableClient.DataTypes.Head, info);
                            CommodityDataArrivalEvent(InformationTableClient.DataTypes.Data, info);
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogs.WriteLine("ReLoadWorld() WorldDataArrivalEvent() : " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("重新載入國際資料錯誤ReLoadWorld():" + ex.Message);
            }
        }

        /// <summary>
        /// 根據鍵值新增商品資料
        /// </summary>
        /// <param name="key">
        /// 帶有報價鍵值物件的商品物件
        /// </param>
        /// <returns>
        /// 報價資訊
        /// </returns>
        public QuotationBoard OrderCommodity(FutureKey key)
        {
            // The order of tests matters: "TIM" first, then the stock exchanges, then StringOption
            // against "N". A "TSE" or "OTC" key is ordered by its StringCommodityID, so it is
            // stored under that plain ID and not under key.GetID(). A key with exchange "XYZ" and
            // StringOption "N" goes to OrderWorld.
            if (key.StringExchangeID == "TIM")
                return OrderFuture(key);
            else if (key.StringExchangeID == "TSE" || key.StringExchangeID == "OTC")
                return Order(key.StringCommodityID);
            else if (key.StringOption == "N")
                return OrderWorld(key);
            else
                return OrderWorldOption(key);
        }

        /// <summary>
        /// 傳送商品Key值
        /// </summary>
        public void SendCommodityKey()
        {
            // Each Send method returns at once unless its feed's flag is set. Calling this after a
            // batch of Order calls or from a connected event therefore sends only the flagged
            // lists, and each list goes out whole, not as a difference.
            SendStockKey();
            SendFutureKey();
            SendWorldKey();
            SendWorldOptionKey();
        }
        /// <summary>
        /// 取得或設定Proxy伺服器的物件位置，例如 192.168.1.254:8080
        /// </summary>
        public string ProxyAddress
        {
            get { return mProxyAddress; }
            // The setter stores the address and passes it to hClientStock only if that client
            // already exists. InitializeNetwork does not read mProxyAddress, so setting this
            // before the network starts only stores it.
            set
            {
                this.mProxyAddress = value;
                SetupProxy(value);
            }
        }
        private void SetupProxy(String addr)
        {
            if (hClientStock != null)
                hClientStock.ProxyAddress = addr;
        }
        #region #region IDisposable Interface

        public void Dispose()
        {
            try
            {
                // Calls Close and discards any exception.
                Close();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        // 中斷連線
        public void Close()
        {
            // Closes each client that was created. The fields are not reset to null, so the Send
            // and ReLoad methods still treat the clients as present afterwards.
            try
            {
                if (clientStock != null) clientStock.Close();
                if (hClientStock != null) hClientStock.CloseConnect();
                if (clientFuture != null) clientFuture.Close();
                if (clientWorld != null) clientWorld.Close();
                if (clientWorldOption != null) clientWorldOption.Close();
            }
            catch (Exception)
            {
            }
        }

        #region 接收資料events 國際行情
        /// <summary>
        /// World-option feed: the same codes and decoders as the world feed, but heads merge
        /// through UpdateWorldOptionHead and data events are raised inside the lock.
        /// </summary>
        void clientWorldOption_DataArrivalEvent(byte[] ReadData, int ReadBytes)
        {
            if (ReadData.Length > 0)
            {
                switch (ReadData[0])
                {
                    case (byte)CodeType.RepCheckIn://0x60
                        break;
                    case (byte)CodeType.MsgSmmRandKey://0xf0
                        break;

                    case (byte)CodeType.TimeData:   //Server時間
                        try
                        {
                            MsgTime msg = new MsgTime(ReadData);
                            clientWorldOption.Lasttime_Heartbeat_server = System.DateTime.Now;
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("國際選擇權紀錄Server的時間資訊" + ex.Message);
                        }
                        break;

                    case (byte)CodeType.WorldFutureHead://0xf3
                        try
                        {
                            WorldFutureHead m = new WorldFutureHead();
                            QuotationBoard tmp = m.DeCodeMessage(ReadData);
                            QuotationBoard qbhead = null;
                            // The lookup runs outside the lock, as in the futures handler; a null
                            // result adds the decoded board as new.
                            qbhead = (QuotationBoard)htCommodityList[tmp.fKey.GetID()];
                            if (qbhead != null)
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    // GetName runs after the merge, so its suffix check sees the
                                    // name just copied from the head.
                                    UpdateWorldOptionHead(qbhead, tmp);
                                    GetName(qbhead);
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Head, qbhead);
                                }
                            }
                            else
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    GetName(tmp);
                                    htCommodityList.Add(tmp.fKey.GetID(), tmp);
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Head, tmp);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("國際選擇權紀錄Server的行情資訊" + ex.Message);
                        }
                        break;

                    case (byte)CodeType.WorldFutureData://0xf6
                        try
                        {
                            WorldFutureData m = new WorldFutureData();
                            QuotationBoard tmp = m.DeCodeMessage(ReadData);
                            QuotationBoard qb = (QuotationBoard)htCommodityList[tmp.fKey.GetID()];
                            if (qb != null)
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    // Same replace step as the futures data case: RelationHead
                                    // gets the stored board, and then the decoded board replaces
                                    // it in the table.
                                    m.RelationHead(qb, tmp);
                                    GetName(tmp);
                                    htCommodityList[tmp.fKey.GetID()] = tmp;
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Data, tmp);
                                }
                            }
                            else
                            {
                                lock (htCommodityList.SyncRoot)
                                {
                                    GetName(tmp);
                                    htCommodityList.Add(tmp.fKey.GetID(), tmp);
                                    OnCommodityDataArrival(InformationTableClient.DataTypes.Data, tmp);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("國際紀錄Server的行情資訊" + ex.Message);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 傳送國際選擇權KEY值
        /// </summary>
        /// <param name="list">
        /// 商品集合
        /// </param>
        public void SendWorldOptionKey(UsrKeepList list)
        {
            // Sends the list without storing it and without touching mReSendWorldOption. The
            // parameterless overload checks that clientWorldOption exists before calling this.
            clientWorldOption.Send(list.getMessageBytes());
        }

        void clientWorldOption_LoseConnectionEvent(Exception ex)
        {
            if (WorldOptionConnectLoseEvent != null)
                WorldOptionConnectLoseEvent();
        }

        void clientWorldOption_ConnectedSuccessEvent()
        {
            EventLogs.WriteLine("國際選擇權主機連線成功");
            // The login works as in the futures feed. The flag then makes the next
            // SendWorldOptionKey send every stored option key.
            RepUser boo = new RepUser("Robot", 1, 1234);
            boo.Account = "InfoTable";
            boo.Password = UserKey;
            boo.Memo = "USERIP=" + clientWorldOption.IPAddress + ";DOCBASE=Robot,InformationTableClient";
            clientWorldOption.Send(boo.getMessageBytes());
            mReSendWorldOption = true;

            if (WorldOptionConnectSuccessEvent != null)
                WorldOptionConnectSuccessEvent();
        }
        #endregion 

        /// <summary>
        /// Rebuilds a board's display name in place and also returns it; callers here ignore the
        /// return value and rely on the change to the board. Any exception is logged and "" is
        /// returned.
        /// </summary>
        private string GetName(QuotationBoard info)
        {
            try
            {
                // A board whose Name is null keeps its names unchanged.
                if (info.Name == null) return "";
                // English: non-option boards get commodity ID + settlement year + month in mName,
                // with the month padded to two digits except for OPT boards. ID "ABC", year 5 and
                // month 3 give "ABC503", or "ABC53" for OPT. Option boards get the padded form
                // plus StringOption, written to Name.
                if (AppSets.LanguageCulture == "en-us")
                {
                    if (info.fKey.bOption == (byte)Option.N) //Option期是事先在Server存好的，所以送出來的是可用的
                    {
                        if (info.CommodityType == QuotationBoard.enumCommodityType.OPT)
                        {
                            info.mName = info.fKey.StringCommodityID + info.fKey.bSettlementYear.ToString() + info.fKey.bSettlementMonth.ToString();
                        }
                        else
                        {
                            info.mName = info.fKey.StringCommodityID + info.fKey.bSettlementYear.ToString() +
                            info.fKey.bSettlementMonth.ToString().PadLeft(2, '0');
                        }
                        return info.mName;
                    }
                    else
                    {
                        info.Name = info.fKey.StringCommodityID + info.fKey.bSettlementYear.ToString() + info.fKey.bSettlementMonth.ToString().PadLeft(2, '0') + info.fKey.StringOption;
                        return info.Name;
                    }
                }
                else
                {
                    // Other cultures: non-option boards keep the mName from the server. An option
                    // name that already has 買 or 賣 after its first character is returned
                    // unchanged. Otherwise MandateKind and the key strike divided by 10000 with
                    // integer division are appended, so a strike of 1255000 adds "125".
                    if (info.fKey.bOption == (byte)Option.N) return info.mName;//Option期是事先在Server存好的，所以送出來的是可用的
                    int findSell = info.mName.IndexOf("買");
                    int findBuy = info.mName.IndexOf("賣");
                    if (findSell > 0 || findBuy > 0)
                        return info.mName;
                    info.mName = info.mName + info.MandateKind + Convert.ToString((Convert.ToInt32(info.fKey.StrikePrice) / 10000));
                    return info.mName;
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("GetName() : " + ex.ToString());
                return "";
            }
        }

        #region heartbeat events
        /// <summary>
        /// Each of these sends a ReqTime request on its connection when that client exists. The
        /// TimeData packets handled in the matching data handler are what refresh
        /// Lasttime_Heartbeat_server.
        /// </summary>
        void clientFuture_sendHeartBeatEvent()
        {
            if (clientFuture != null)
                clientFuture.Send(ReqTime.getMessageBytes());
        }

        void clientWorld_sendHeartBeatEvent()
        {
            if (clientWorld != null)
                clientWorld.Send(ReqTime.getMessageBytes());
        }

        private void clientStock_sendHeartBeatEvent()
        {
            if (clientStock != null)
                clientStock.Send(ReqTime.getMessageBytes());
        }

        void clientWorldOption_sendHeartBeatEvent()
        {
            if (clientWorldOption != null)
                clientWorldOption.Send(ReqTime.getMessageBytes());
        }
        #endregion
    }
}
