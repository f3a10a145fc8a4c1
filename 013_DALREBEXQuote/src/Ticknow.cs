/*
 * Streams live quotes for one QuotationBoard at a time over a SocketClient connection. start()
 * picks a market from the board, takes that market's server address from the public IP/port fields
 * and connects; once connected it logs in with the user key and sends a wave request tagged with
 * the current bID. Received bytes go to a CheckPacketType parser, whose typed events land in the
 * handlers here. Each handler drops packets whose bID doesn't match the current request, updates
 * the cached prices, depth arrays and the board, then re-raises the packet with the board as
 * sender. ChangeCommodity swaps the board and either re-requests on the open connection or
 * reconnects to another market's server.
 */
using System;
using Jalnotec.Client;
using Jalnotec.Stocks;
using Jalnotec.Common;
using System.Net;
using System.Threading;
using System.ComponentModel;

using PacketFormat;
using PacketFormat.Define;
using PacketFormat.Define.Request;
using PacketFormat.Define.Response;

using System.Reflection;

namespace DALREBEX.Quote
{
    /// <summary>
    /// One instance owns one SocketClient and one parser; the server fields, UserKey and Account
    /// must be set before start(), since SetupNetWork and SendUserKey read them at that point.
    /// </summary>
    public class tickNow
    {
        #region

        private System.ComponentModel.Container components;
        private MarketType currentMarketType;
        private bool connetcflag = false;
        private int ReconnectTimes = 0;
        private string DatafileName = "";
        /// <summary>
        /// Sent with Account at login; if it is empty, SendUserKey logs and sends no login packet.
        /// The one-argument constructor sets it to "Wave".
        /// </summary>
        public string UserKey = "";
        /// <summary>
        /// An empty Account is replaced by "Wave" in this field the first time SendUserKey runs.
        /// </summary>
        public string Account = "";
        /// <summary>
        /// Endpoint pairs chosen by SetupNetWork per MarketType; the chosen pair must have a
        /// non-empty IP and a non-zero port, or SetupNetWork throws.
        /// </summary>
        public string StockServer_IP = "";
        public int StockServer_PORT = 0;
        public string WorldFutureServer_IP = "";
        public int WorldFutureServer_PORT = 0;
        public string WorldOptionServer_IP = "";
        public int WorldOptionServer_PORT = 0;
        public string TaiwanFutureServer_IP = "";
        public int TaiwanFutureServer_PORT = 0;

        /// <summary>
        /// Parser that splits received bytes into typed packets and raises one event per packet
        /// kind; the constructor subscribes the handlers below.
        /// </summary>
        private PacketFormat.Define.CheckPacketType packettype = new CheckPacketType();

        /// <summary>
        /// Created in the constructor; it stays null only if construction threw before reaching it,
        /// which ServerIP and ServerPort guard against.
        /// </summary>
        private SocketClient client;

        public IPAddress ServerIP
        {
            get
            {
                if (client == null)
                    return null;

                return client.ServerIP;
            }
        }

        public int ServerPort
        {
            get
            {
                if (client == null)
                    return 0;

                return client.ServerPort;
            }
        }

        public enum ConnectType
        {
            Auto,//使用Client內的Ping
            Manual //使用此 Class內的Ping
        }
        public enum ConnectionStatusIndex
        {
            Connected, Disconnection, Connectting, ReConnectting
        }

        public enum MarketType
        {
            TaiwanFuture,
            GlobalFuture,
            GlobalOption,
            TaiwanStock
        }

        private System.Threading.ManualResetEvent Senddown = new ManualResetEvent(false);
        private System.Threading.ManualResetEvent ConnectDone = new ManualResetEvent(false);

        private IPAddress serverip;
        private int serverport;

        private int refprice;
        private int openprice;

        private int highprice;
        private int lowprice;

        private byte denominato;
        private char fixpoint;

        private sbyte bFixPoint = 4;

        private string stockname;

        /// <summary>
        /// Request tag. SendUserKey resets it to 0, while SendFutureKey and ChangeCommodity
        /// increment it. Handlers accept a packet whose bID equals it, or equals it XOR 102 under
        /// extra conditions, and drop everything else as stale. Example: after connecting,
        /// SendUserKey sets 0 and SendFutureKey sets 1, so bIDs 1 and 103 are accepted.
        /// </summary>
        private byte bID;
        /// <summary>
        /// Session open and close times from the head packets, multiplied by 10000 and then
        /// compared with K-line Time values in type_User_K_LineEvent.
        /// </summary>
        private int opentime;
        private int closetime;
        /// <summary>
        /// True when the open time is not earlier than the close time; the K-line handler then adds
        /// 24000000 to times up to closetime before ordering ticks.
        /// </summary>
        private bool crossday;

        private String tradedate;


        private byte bDenominator;

        /// <summary>
        /// The board currently quoted; passed as sender to every event and updated in place by the
        /// head and K-line handlers.
        /// </summary>
        private QuotationBoard Qb_FivePrice;
        #endregion

        #region 五檔
        /// <summary>
        /// Best five bid/ask levels from User_Wave_Now. InitalCommodityQuoteVariable zeroes them in
        /// place, so arrays returned by the best* properties stay current across commodity changes.
        /// </summary>
        private int[] receive5_buy = new int[5];
        private int[] receive5_buyQuantity = new int[5];
        private int[] receive5_sell = new int[5];
        private int[] receive5_sellQuantity = new int[5];

        /// <summary>
        /// Twenty-level depth: indexes 0–4 are copied from the best-five arrays, and 5 and up come
        /// from User_Wave_Now2. initialVar replaces these arrays with new ones, so a reference
        /// taken earlier through bid_Price and the like stops receiving updates after
        /// ChangeCommodity.
        /// </summary>
        private int[] bid_price = new int[20];
        private int[] bid_qty = new int[20];
        private int[] ask_price = new int[20];
        private int[] ask_qty = new int[20];
        private int _TotalSellQuantity;
        private int _TotalBuyQuantity;
        #endregion


        /// <summary>
        /// These return the live arrays, not copies: callers see later updates, and any write they
        /// make changes this object's state.
        /// </summary>
        public int[] bestBuyPrice { get { return receive5_buy; } }
        public int[] bestBuyQuantity { get { return receive5_buyQuantity; } }
        public int[] bestSellPrice { get { return receive5_sell; } }
        public int[] bestSellQuantity { get { return receive5_sellQuantity; } }

        public int[] bid_Price { get { return bid_price; } }
        public int[] bid_Qty { get { return bid_qty; } }
        public int[] ask_Price { get { return ask_price; } }
        public int[] ask_Qty { get { return ask_qty; } }
        public int TotalBuyQuantity { get { return _TotalBuyQuantity; } }
        public int TotalSellQuantity { get { return _TotalSellQuantity; } }

        private ManualResetEvent receivedone = new ManualResetEvent(false);
        /// <summary>
        /// True when the last request was sent as spot (index boards, or TIM futures with year and
        /// month 0). Most handlers accept XOR-tagged packets only while it is true.
        /// </summary>
        public bool bRequestSpot;

        public int RefPrice { get { return refprice; } }
        public int OpenPrice { get { return openprice; } }
        public int HighPrice { get { return highprice; } }
        public int LowPrice { get { return lowprice; } }
        public byte Denominato { get { return denominato; } }

        public string StockName { get { return stockname; } set { stockname = value; } }
        #region TickNow事件
        /// <summary>
        /// Every event below passes Qb_FivePrice as sender and is raised synchronously from inside
        /// its packet handler, after that handler's bID check has passed.
        /// </summary>
        public delegate void ConnectedHandler(QuotationBoard senderQB);
        public event ConnectedHandler ConnectedEvent;

        public delegate void DisConnectedHandler(QuotationBoard senderQB);
        public event DisConnectedHandler DisConnectedEvent;

        public delegate void HeadArrivedHandler(QuotationBoard senderQB, PacketFormat.Define.Response.User_Wave_Head headdata);
        public event HeadArrivedHandler HeadArrivedEvent;

        public delegate void DataArrivedHandler(QuotationBoard senderQB, PacketFormat.Define.Response.User_Wave_Now nowdata);
        public event DataArrivedHandler DataArrivedEvent;

        public delegate void DataArrived2Handler(QuotationBoard senderQB, PacketFormat.Define.Response.User_Wave_Now2 nowdata);
        public event DataArrived2Handler DataArrived2Event;

        public delegate void K_lineArrivedHandler(QuotationBoard senderQB, PacketFormat.Define.Response.User_K_Line k_linedata);
        public event K_lineArrivedHandler K_lineArrivedEvent;

        public delegate void K_line2ArrivedHandler(QuotationBoard senderQB, PacketFormat.Define.Response.User_K_Line2 k_line2data);
        public event K_line2ArrivedHandler K_line2ArrivedEvent;

        public delegate void K_headHandler(QuotationBoard senderQB, PacketFormat.Define.Response.User_K_Head k_head);
        public event K_headHandler k_headArriveEvent;

        /// <summary>
        /// Receives every K-line tick that passes the bID filter, before the ordering check. Having
        /// a subscriber also makes the next SendFutureKey ask for KLine data instead of TickData.
        /// </summary>
        public delegate void TickAll_ArrivedHandler(QuotationBoard senderQB, PacketFormat.Define.Response.User_K_Line k_linedata);
        public event TickAll_ArrivedHandler TickAll_ArrivedEvent;

        public delegate void USR_MARKET_STATISTIC_ArrivedHandler(QuotationBoard senderQB, PacketFormat.Define.Response.USR_MARKET_STATISTIC data);
        public event USR_MARKET_STATISTIC_ArrivedHandler USR_MARKET_STATISTIC_ArrivedEvent;

        public delegate void UDEF_WAVE_INDEX_ArrivedHandler(QuotationBoard senderQB, PacketFormat.Define.Response.UDEF_WAVE_INDEX data);
        public event UDEF_WAVE_INDEX_ArrivedHandler UDEF_WAVE_INDEX_ArrivedEvent;

        public delegate void UDEF_WAVE_ADDITION_ArrivedHandler(QuotationBoard senderQB, PacketFormat.Define.Response.UDEF_WAVE_ADDITION data);
        public event UDEF_WAVE_ADDITION_ArrivedHandler UDEF_WAVE_ADDITION_ArrivedEvent;
        #endregion

        #region
        public QuotationBoard qb_fiveprice
        {
            get
            {
                return Qb_FivePrice;
            }
            set
            {
                Qb_FivePrice = value;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Uses "Wave" as UserKey; initialVar then runs a second time after the main constructor,
        /// resetting the same counters and arrays.
        /// </summary>
        public tickNow(QuotationBoard qb) : this(qb, "Wave")
        {
            initialVar();
        }
        System.Reflection.AssemblyName assemblyname = new System.Reflection.AssemblyName();
        /// <summary>
        /// Wires the client and parser events but does not connect; call start() afterwards. Any
        /// exception is logged and swallowed, which can leave the object partly built, e.g. client
        /// stays null if qb is null.
        /// </summary>
        public tickNow(QuotationBoard qb, string UserKey)
        {
            this.UserKey = UserKey;
            this.assemblyname.Name = "tickNow2";
            try
            {
                initialVar();

                Qb_FivePrice = qb;
                stockname = Qb_FivePrice.Name;

                currentMarketType = checkMarket(Qb_FivePrice);

                DatafileName = "Quote_" + Qb_FivePrice.fKey.GetID();

                client = new SocketClient();
                client.ConnectedSuccessEvent += new SocketClient.ConnectedSuccessHandler(client_ConnectedSuccessEvent);
                client.LoseConnectionEvent += new SocketClient.LoseConnectionHandler(client_LoseConnectionEvent);
                client.DataArrivalEvent += new SocketClient.DataArrivalHandler(client_DataArrivalEvent);
                client.sendHeartBeatEvent += new SocketClient.sendHeartBeatHandler(client_sendHeartBeatEvent);
                // Heartbeat checking and keep-alive are enabled with a 60000 ms (one minute)
                // interval; client_DataArrivalEvent refreshes the server heartbeat time.
                client.checkServerHeartBeat = true;
                client.keepAlive = true;
                client.heartbeat_intervalMilliseconds = 60000;

                // A proxy from the global network settings is used only when one is configured.
                if (DALREBEX.GALDELOR.GlobalVInfo.Network.proxy != null)
                {
                    client.mWproxy = DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;
                }
                // Each parser event is routed to the matching handler in this class; Dispose
                // detaches the wave, head and K-line ones.
                packettype.User_Wave_NowEvent += new CheckPacketType.User_Wave_NowHandler(type_User_Wave_NowEvent);
                packettype.User_Wave_HeadEvent += new CheckPacketType.User_Wave_HeadHandler(type_User_Wave_HeadEvent);
                packettype.User_K_LineEvent += new CheckPacketType.User_K_LineDataHandler(type_User_K_LineEvent);
                packettype.User_K_Line2Event += new CheckPacketType.User_K_Line2DataHandler(type_User_K_Line2Event);
                packettype.User_K_HeadEvent += new CheckPacketType.User_k_HeadHandler(type_User_K_HeadEvent);
                packettype.User_Wave_Now2Event += new CheckPacketType.User_Wave_Now2Handler(packettype_User_Wave_Now2Event);
                packettype.USR_MARKET_STATISTIC_Event += new CheckPacketType.USR_MARKET_STATISTIC_Handler(packettype_USR_MARKET_STATISTIC_Event);
                packettype.UDEF_WAVE_INDEX_Event += new CheckPacketType.UDEF_WAVE_INDEX_Handler(packettype_UDEF_WAVE_INDEX_Event);
                packettype.UDEF_WAVE_ADDITION_Event += new CheckPacketType.UDEF_WAVE_ADDITION_Handler(packettype_UDEF_WAVE_ADDITION_Event);



            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("tickNow() Exception : " + ex.Message, assemblyname);
            }
        }



        /// <summary>
        /// This handler and the next two forward their packets unfiltered: unlike the wave and
        /// K-line handlers, they do no bID check.
        /// </summary>
        private void packettype_USR_MARKET_STATISTIC_Event(USR_MARKET_STATISTIC data)
        {
            if (USR_MARKET_STATISTIC_ArrivedEvent != null)
            {
                USR_MARKET_STATISTIC_ArrivedEvent(Qb_FivePrice, data);
            }
        }

        private void packettype_UDEF_WAVE_ADDITION_Event(UDEF_WAVE_ADDITION data)
        {
            if (UDEF_WAVE_ADDITION_ArrivedEvent != null)
            {
                UDEF_WAVE_ADDITION_ArrivedEvent(Qb_FivePrice, data);
            }
        }

        private void packettype_UDEF_WAVE_INDEX_Event(UDEF_WAVE_INDEX data)
        {
            if (UDEF_WAVE_INDEX_ArrivedEvent != null)
            {
                UDEF_WAVE_INDEX_ArrivedEvent(Qb_FivePrice, data);
            }
        }

        /// <summary>
        /// Sends a keep-alive packet whenever the client asks for a heartbeat.
        /// </summary>
        private void client_sendHeartBeatEvent()
        {
            PacketFormat.Define.Request.AlivePacket alivepacket = new PacketFormat.Define.Request.AlivePacket();
            client.SendData(alivepacket.alivedata);

        }

        /// <summary>
        /// Any received data counts as a server heartbeat, so the timestamp is refreshed before the
        /// buffer is parsed.
        /// </summary>
        private void client_DataArrivalEvent(byte[] ByteData, int ArrivalBytes)
        {
            client.Lasttime_Heartbeat_server = DateTime.Now;

            packettype.CheckService(ByteData);
        }

        /// <summary>
        /// Logs the cause and raises DisConnectedEvent; no reconnect or state reset happens here.
        /// </summary>
        private void client_LoseConnectionEvent(Exception ex)
        {
            EventLogs.WriteLine("client_LoseConnectionEvent() " + ex.ToString());
            if (DisConnectedEvent != null)
            {
                DisConnectedEvent(Qb_FivePrice);
            }
        }

        /// <summary>
        /// Order matters: SendUserKey resets bID to 0 before SendFutureKey increments it and tags
        /// the request, so when UserKey is set, replies to this session's request carry bID 1.
        /// </summary>
        private void client_ConnectedSuccessEvent()
        {
            EventLogs.WriteLine("client_ConnectedSuccessEvent() : " + ip + "," + port);

            if (ConnectedEvent != null)
            {
                ConnectedEvent(Qb_FivePrice);
            }

            SendUserKey();
            SendFutureKey();

        }
        /// <summary>
        /// Highest SeqNum seen on TIM boards; User_Wave_Now packets with a lower SeqNum are
        /// dropped. Only initialVar resets it.
        /// </summary>
        int last_seqNum = 0;
        /// <summary>
        /// Clears per-commodity wave state; called from the constructors and ChangeCommodity, not
        /// from start().
        /// </summary>
        private void initialVar()
        {
            this.last_seqNum = 0;
            User_Wave_Now_time = 0;
            User_Wave_Now2_time = 0;
            User_Wave_Now_data = new User_Wave_Now();
            User_Wave_Now2_data = new User_Wave_Now2();
            this.bid_price = new int[20];
            this.bid_qty = new int[20];
            this.ask_price = new int[20];
            this.ask_qty = new int[20];
        }

        /// <summary>
        /// Latest accepted wave packets and their Time, stored by the User_Wave_Now and
        /// User_Wave_Now2 handlers.
        /// </summary>
        private int User_Wave_Now_time = 0;
        private int User_Wave_Now2_time = 0;
        private User_Wave_Now User_Wave_Now_data = new User_Wave_Now();
        private User_Wave_Now2 User_Wave_Now2_data = new User_Wave_Now2();

        /// <summary>
        /// Merges the deeper levels of a User_Wave_Now2 packet into the 20-level arrays.
        /// </summary>
        private void packettype_User_Wave_Now2Event(User_Wave_Now2 data)
        {
            // Accepts the current bID, or bID XOR 102 for non-Stock boards. Unlike the other wave
            // and K-line handlers, it does not also require bRequestSpot.
            if (this.bID != data.bID)
            {
                if (data.bID != (this.bID ^ 102))
                {
                    return;
                }
                else if (this.qb_fiveprice.CommodityType == QuotationBoard.enumCommodityType.Stock)
                {
                    return;
                }
            }

            User_Wave_Now2_data = data;
            User_Wave_Now2_time = data.Time;
            // Starts at 5, so levels 0–4, which the User_Wave_Now handler owns, are left
            // untouched; the local arrays hold 20 entries.
            for (int i = 5; (i < data.bid_price.Length) && (i < data.bid_price.Length); i++)
            {
                bid_price[i] = data.bid_price[i];
                bid_qty[i] = data.bid_qty[i];
                ask_price[i] = data.ask_price[i];
                ask_qty[i] = data.ask_qty[i];
            }

            if (DataArrived2Event != null)
            {
                this.DataArrived2Event(Qb_FivePrice, data);
            }
        }
        #endregion

        #region
        /// <summary>
        /// Must run after the server fields are set. It zeroes the best-five state, picks the
        /// market, loads ip/port and starts connecting. An empty ip or a zero port makes
        /// SetupNetWork throw, and that exception reaches the caller.
        /// </summary>
        public void start()
        {
            InitalCommodityQuoteVariable(Qb_FivePrice);

            currentMarketType = checkMarket(Qb_FivePrice);
            SetupNetWork(currentMarketType);
            ConnectQuoteServer();
        }
        #endregion

        #region
        /// <summary>
        /// Endpoint last chosen by SetupNetWork; used by ConnectQuoteServer and the connect log.
        /// </summary>
        string ip;
        int port;
        private bool SetupNetWork(MarketType nMarketType)
        {
            try
            {
                // TaiwanFuture and any unlisted value fall to the default branch.
                switch (nMarketType)
                {
                    case MarketType.TaiwanStock:
                        ip = StockServer_IP;
                        port = StockServer_PORT;
                        break;
                    case MarketType.GlobalFuture:
                        ip = WorldFutureServer_IP;
                        port = WorldFutureServer_PORT;
                        break;
                    case MarketType.GlobalOption:
                        ip = WorldOptionServer_IP;
                        port = WorldOptionServer_PORT;
                        break;
                    case MarketType.TaiwanFuture:
                    default:
                        ip = TaiwanFutureServer_IP;
                        port = TaiwanFutureServer_PORT;
                        break;
                }

            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("設定網路連線位址 " + ex.ToString(),assemblyname);
                return false;
            }

            // This check sits outside the try, so the exception propagates. start() passes it to
            // its caller, while ChangeCommodity's catch logs it and skips connecting, leaving
            // keepAlive false.
            if (ip == null || ip == "" || port == 0)
            {
                String message = "SetupNetWork(): ip/port is null : ip=" + ip + ",port=" + port.ToString();
                throw new Exception(message);

            }


            return true;
        }

        /// <summary>
        /// Counts the K-line ticks accepted in order for the current request; reset by
        /// InitalCommodityQuoteVariable and SendFutureKey.
        /// </summary>
        long wavenow_counter = 0;

        #endregion

        #region
        /// <summary>
        /// Connect failures are logged, not thrown; success is reported through
        /// client_ConnectedSuccessEvent, which then logs in and sends the request.
        /// </summary>
        private void ConnectQuoteServer()
        {
            try
            {
                client.StartClient(ip, port);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("ConnectQuoteServer() 失敗 : " + ip + "," + port + "\r\n" + ex.ToString());
            }
        }
        #endregion

        #region 更換商品
        /// <summary>
        /// Switches to another board. If the connection is open and the market is the same, it only
        /// sends a new request. Otherwise it closes, waits 200 ms, picks the new server and
        /// reconnects, and the connect handler re-sends login and request.
        /// </summary>
        public void ChangeCommodity(QuotationBoard qb)
        {
            try
            {


                // Bumping bID first makes packets still arriving for the old request fail the bID
                // check from this point on.
                this.bID++;
                initialVar();
                Qb_FivePrice = qb;
                DatafileName = "Quote_" + Qb_FivePrice.fKey.GetID();



                InitalCommodityQuoteVariable(Qb_FivePrice);

                // Example: a connected TIM board at bID 1 switched to another TIM board goes to 2
                // here and to 3 in SendFutureKey, so afterwards only packets tagged 3 or 101 pass.
                if ((client.StocketConnected == true) && (this.currentMarketType == checkMarket(qb)))
                {
                    this.SendFutureKey();
                }
                else
                {
                    // keepAlive is cleared around the close and restored once the new connect has
                    // been started.
                    client.keepAlive = false;
                    CloseNetwork();
                    System.Threading.Thread.Sleep(200);
                    currentMarketType = checkMarket(qb);
                    SetupNetWork(currentMarketType);
                    ConnectQuoteServer();
                    client.keepAlive = true;
                }
            }
            catch (System.Exception ex)
            {
                EventLogs.WriteErrorLog("ChangeCommodity()更換商品 : " + ex.ToString(), assemblyname);
            }

        }
        #endregion

        #region
        /// <summary>
        /// Zeroes the best-five arrays in place, plus the totals and the tick counter; the 20-level
        /// arrays are left to initialVar.
        /// </summary>
        private void InitalCommodityQuoteVariable(QuotationBoard qb)
        {
            for (int i = 0; i < this.receive5_buy.Length; i++)
                this.receive5_buy[i] = 0;
            for (int i = 0; i < this.receive5_sell.Length; i++)
                this.receive5_sell[i] = 0;
            for (int i = 0; i < this.receive5_buyQuantity.Length; i++)
                this.receive5_buyQuantity[i] = 0;
            for (int i = 0; i < this.receive5_sellQuantity.Length; i++)
                this.receive5_sellQuantity[i] = 0;

            this._TotalSellQuantity = 0;
            this._TotalBuyQuantity = 0;
            this.wavenow_counter = 0;
        }
        #endregion

        /// <summary>
        /// Index boards map to TaiwanStock, exchange "TIM" to TaiwanFuture, and everything else to
        /// GlobalFuture. On an exception it logs and falls back to TaiwanFuture.
        /// </summary>
        private MarketType checkMarket(QuotationBoard qb)
        {
            try
            {
                if (qb.CommodityType == QuotationBoard.enumCommodityType.StockIndex)
                    return MarketType.TaiwanStock;
                else if (qb.fKey.StringExchangeID == "TIM")
                    return MarketType.TaiwanFuture;
                else
                    return MarketType.GlobalFuture;
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("checkMarket(" + qb.fKey.GetID() + ") Exception : " + ex.ToString());
                return MarketType.TaiwanFuture;
            }
        }

        /// <summary>
        /// Builds and sends the wave request for Qb_FivePrice, tagged with a freshly incremented
        /// bID. It also resets the K-line ordering state, so ticks of the new request are not
        /// compared with the old one.
        /// </summary>
        private void SendFutureKey()
        {
            try
            {
                string exchangeID = Qb_FivePrice.fKey.StringExchangeID;
                string commodityID = Qb_FivePrice.fKey.StringCommodityID;

                // StringOption must be exactly one character, or char.Parse throws; the catch then
                // logs, no request is sent, and bID has not yet been incremented.
                char settlementType = char.Parse(Qb_FivePrice.fKey.StringOption);
                int settlementYear = Qb_FivePrice.fKey.bSettlementYear;
                int settlementMonth = Qb_FivePrice.fKey.bSettlementMonth;
                int strikePrice = Qb_FivePrice.fKey.StrikePrice;

                this.bID++;

                pre_userKLine = new User_K_Line();
                wavenow_counter = 0;
                // TickData is requested unless a TickAll subscriber exists or the board is an
                // index; a TickAll subscription added later takes effect only at the next request.
                PacketFormat.Define.Request.User_Req_Wave.Flag flag = PacketFormat.Define.Request.User_Req_Wave.Flag.TickData;
                if (this.TickAll_ArrivedEvent != null || Qb_FivePrice.CommodityType == QuotationBoard.enumCommodityType.StockIndex)
                    flag = PacketFormat.Define.Request.User_Req_Wave.Flag.KLine;

                User_Req_Wave User_Req_Wave_data = null;
                // Index boards, and "TIM" futures with a year and month of 0, are requested as
                // spot. They use an empty exchange, option 'N' and zero settlement fields.
                // Any other contract clears bRequestSpot.
                if (Qb_FivePrice.CommodityType == QuotationBoard.enumCommodityType.StockIndex)
                {
                    this.bRequestSpot = true;
                    User_Req_Wave_data = new User_Req_Wave("", commodityID, 'N', 0, 0, 0, this.bID, flag, this.bRequestSpot);
                }
                else if (Qb_FivePrice.fKey.StringExchangeID == "TIM" && Qb_FivePrice.CommodityType == QuotationBoard.enumCommodityType.Future && settlementYear == 0 && settlementMonth == 0)
                {
                    this.bRequestSpot = true;
                    User_Req_Wave_data = new User_Req_Wave("", commodityID, 'N', 0, 0, 0, this.bID, flag, this.bRequestSpot);
                }
                else
                {
                    this.bRequestSpot = false;
                    User_Req_Wave_data = new User_Req_Wave(exchangeID, commodityID, settlementType, settlementYear, settlementMonth, strikePrice, this.bID, flag, this.bRequestSpot);
                }

                client.SendData(User_Req_Wave_data.SendUser_Req_Wave);

            }
            catch (System.Exception ex)
            {
                EventLogs.WriteErrorLog("SendFutureKey() Exception 錯誤 : " + Qb_FivePrice.fKey.GetID() + "\t" + ex.ToString(), assemblyname);
            }
        }

        /// <summary>
        /// Sends the login packet. An empty Account is replaced by "Wave" and stored back; an empty
        /// UserKey logs and returns before bID is reset or anything is sent.
        /// </summary>
        private void SendUserKey()
        {
            try
            {


                String Userkey = UserKey;
                String Userid = Account;
                if (Account == "")
                    Account = "Wave";
                Userid = Account;
                if (Userkey == "")
                {
                    EventLogs.WriteLine("TickNow() SendUserKey()  UserKey is empty !!");
                    return;
                }

                // bID restarts at 0 on each login, so the SendFutureKey that follows tags its
                // request 1.
                this.bID = 0;
                #region 送出使用者資訊
                PacketFormat.Define.Request.Rep_User rr = new PacketFormat.Define.Request.Rep_User(Userid, Userkey, "TickNow");
                client.SendData(rr.RegeditUSer);
                #endregion
            }
            catch (System.Exception ex)
            {
                EventLogs.WriteErrorLog("送出使用者資訊 : " + ex.ToString(), assemblyname);
            }
        }

        /// <summary>
        /// Scales a fixed-point integer down by 10^foxpoint, e.g. 12345 with 2 gives 123.45;
        /// returns 0 if anything throws.
        /// </summary>
        private double ConvertToFormat(int values, int foxpoint)
        {
            try
            {
                int exponent = foxpoint;
                double pvalues = Math.Pow(10, exponent);
                double real = (double)values / pvalues;
                return real;
            }
            catch (Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// Last K-line tick accepted in order; the next tick is compared against its Time and
        /// Bserial. SendFutureKey replaces it with a new instance.
        /// </summary>
        public PacketFormat.Define.Response.User_K_Line pre_userKLine = new PacketFormat.Define.Response.User_K_Line();

        #region 接收到的事件

        #region  User_Wave_Now
        /// <summary>
        ///  User_Wave_Now
        /// </summary>
        /// <param name="data"></param>
        private void type_User_Wave_NowEvent(User_Wave_Now data)
        {


            // A mismatched bID is accepted only when it equals bID XOR 102, the board is not a
            // Stock, and the current request is spot.
            if (this.bID != data.bID)
            {
                if (data.bID != (this.bID ^ 102))
                {
                    return;
                }
                else if (qb_fiveprice.CommodityType == QuotationBoard.enumCommodityType.Stock)
                {
                    return;
                }
                else if ((this.bRequestSpot == false))
                {
                    return;
                }
            }

            // TIM boards also reject out-of-sequence packets: a lower SeqNum is dropped, while an
            // equal one is accepted.
            if (this.Qb_FivePrice.fKey.StringExchangeID == "TIM")
            {
                if (data.SeqNum < last_seqNum) return;
                last_seqNum = data.SeqNum;

            }


            User_Wave_Now_time = data.Time;
            User_Wave_Now_data = data;


            // The best five levels and the totals are overwritten wholesale by each accepted
            // packet.
            receive5_buy[0] = data.BestFivePrice1;
            receive5_buy[1] = data.BestFivePrice2;
            receive5_buy[2] = data.BestFivePrice3;
            receive5_buy[3] = data.BestFivePrice4;
            receive5_buy[4] = data.BestFivePrice5;

            receive5_sell[0] = data.BestFiveSellPrice1;
            receive5_sell[1] = data.BestFiveSellPrice2;
            receive5_sell[2] = data.BestFiveSellPrice3;
            receive5_sell[3] = data.BestFiveSellPrice4;
            receive5_sell[4] = data.BestFiveSellPrice5;

            receive5_buyQuantity[0] = data.BestBuyQuantity1;
            receive5_buyQuantity[1] = data.BestBuyQuantity2;
            receive5_buyQuantity[2] = data.BestBuyQuantity3;
            receive5_buyQuantity[3] = data.BestBuyQuantity4;
            receive5_buyQuantity[4] = data.BestBuyQuantity5;

            receive5_sellQuantity[0] = data.BestSellQuantity1;
            receive5_sellQuantity[1] = data.BestSellQuantity2;
            receive5_sellQuantity[2] = data.BestSellQuantity3;
            receive5_sellQuantity[3] = data.BestSellQuantity4;
            receive5_sellQuantity[4] = data.BestSellQuantity5;
            this._TotalSellQuantity = data.TotalSellQuantity;
            this._TotalBuyQuantity = data.TotalBuyQuantity;
            try
            {

                // Mirrors levels 0–4 into the 20-level arrays; levels 5 and up come from
                // User_Wave_Now2.
                for (int i = 0; i < 5; i++)
                {
                    bid_price[i] = receive5_buy[i];
                    bid_qty[i] = receive5_buyQuantity[i];
                    ask_price[i] = receive5_sell[i];
                    ask_qty[i] = receive5_sellQuantity[i];
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("type_User_Wave_NowEvent(...) Exception : " + ex.ToString());
            }

            if (DataArrivedEvent != null)
            {
                this.DataArrivedEvent(Qb_FivePrice, data);
            }
        }
        #endregion

        #region 接收到頭檔

        /// <summary>
        /// 接收到頭檔
        /// </summary>
        /// <param name="data"></param>
        private void type_User_Wave_HeadEvent(PacketFormat.Define.Response.User_Wave_Head data)
        {
            // Uses the same bID filter as the User_Wave_Now handler before overwriting the board's
            // header fields.
            if (this.bID != data.bID)
            {
                if (data.bID != (this.bID ^ 102))
                {
                    return;
                }
                else if (this.qb_fiveprice.CommodityType == QuotationBoard.enumCommodityType.Stock)
                {
                    return;
                }
                else if ((this.bRequestSpot == false))
                {
                    return;
                }
            }



            Qb_FivePrice.Name = data.futurename;
            stockname = data.futurename;
            // The board's ReferPrice is a float, so the integer RefPrice is converted through its
            // string form; refprice keeps the raw integer.
            Qb_FivePrice.ReferPrice = float.Parse(data.RefPrice.ToString());
            Qb_FivePrice.Denominator = data.Denominato;

            Qb_FivePrice.FixPoint = Convert.ToByte(data.NfixPoint);

            Qb_FivePrice.SettlementPrice = data.setprice;

            refprice = data.RefPrice;
            denominato = data.Denominato;
            fixpoint = data.NfixPoint;
            openprice = data.Open;
            lowprice = data.Low;
            highprice = data.High;

            tradedate = data.Date.ToString(); ;
            Qb_FivePrice.Denominator = data.Denominato;

            // SettingDate is derived from the key only when the board has none yet.
            if (Qb_FivePrice.SettingDate == null || Qb_FivePrice.SettingDate == "")
                Qb_FivePrice.SettingDate = Qb_FivePrice.fKey.transferSettlement();
            
            // Example: OpenTime 1500 and CloseTime 500 give opentime 15000000, closetime 5000000
            // and crossday true, since 1500 >= 500.
            closetime = data.CloseTime * 10000;
            opentime = data.OpenTime * 10000;

            if (data.OpenTime >= data.CloseTime)
                this.crossday = true;
            else
                this.crossday = false;

            if (HeadArrivedEvent != null)
            {
                HeadArrivedEvent(Qb_FivePrice, data);
            }
        }
        #endregion

        #region 接收到k線
        /// <summary>
        /// 接收到K線
        /// </summary>
        /// <param name="k_linedata"></param>
        private void type_User_K_LineEvent(User_K_Line k_linedata)
        {
            // t marks a packet that was accepted through the XOR-tagged bID rather than an exact
            // match.
            bool t = false;
            if (this.bID != k_linedata.bID)
            {
                if (k_linedata.bID != (this.bID ^ 102))
                {
                    return;
                }
                else if (this.qb_fiveprice.CommodityType == QuotationBoard.enumCommodityType.Stock)
                {
                    return;
                }
                t = true;
                if (this.bRequestSpot == false)
                {
                    return;
                }
            }

            if (bRequestSpot == false)
            {
                if (t)
                    Jalnotec.Common.EventLogs.WriteLine("spot : " + k_linedata.Time.ToString() + "\t" + k_linedata.Price + "\t" + k_linedata.Quantity + "\t" + t);
            }

            if (crossday)
            {
                if (k_linedata.Time > opentime && (closetime > k_linedata.Time))
                {
                    return;
                }
            }

            // TickAll subscribers get the tick before the ordering check, so they also see ticks
            // that arrive out of order or repeat.
            if (this.TickAll_ArrivedEvent != null)
            {
                this.TickAll_ArrivedEvent(Qb_FivePrice, k_linedata);
            }
            int pretime = this.pre_userKLine.Time;
            int nowtime = k_linedata.Time;
            // On cross-day sessions, times at or before closetime are ordered after later-evening
            // times by adding 24000000. Example with closetime 5000000: the previous tick 23000000
            // stays as is, the new tick 1000000 becomes 25000000, which is later, so it is
            // accepted.
            if (pretime > 0 && crossday)
            {
                if (this.pre_userKLine.Time <= closetime)
                {
                    pretime = this.pre_userKLine.Time + 24000000;
                }
                if (k_linedata.Time <= closetime)
                {
                    nowtime = k_linedata.Time + 24000000;
                }
            }
            // Older ticks are dropped. At equal time, a tick is dropped if either serial is
            // non-zero and the previous serial is not lower; two ticks that both have serial 0 are
            // both accepted.
            if (pretime > nowtime)
                return;
            else if (pretime == nowtime)
            {
                if ((this.pre_userKLine.Bserial != 0 || k_linedata.Bserial != 0) && (this.pre_userKLine.Bserial >= k_linedata.Bserial))
                {

                    return;
                }
            }


            // Accepted ticks update the board's fill price, quantity, time and CID, advance the
            // counter and go to K_lineArrivedEvent.
            this.pre_userKLine = k_linedata;
            Qb_FivePrice.CID = this.pre_userKLine.bID;
            Qb_FivePrice.FillPrice = this.pre_userKLine.Price;
            Qb_FivePrice.UnitQuantity = this.pre_userKLine.Quantity.ToString();
            Qb_FivePrice.ProcessTime = this.pre_userKLine.Time.ToString();
            wavenow_counter++;

            if (K_lineArrivedEvent != null)
            {
                this.K_lineArrivedEvent(Qb_FivePrice, k_linedata);
            }
        }
        #endregion

        #region 接收到k line2，增加的資料
        /// <summary>
        ///  增加的资料
        /// </summary>
        /// <param name="k_line2data"></param>
        private void type_User_K_Line2Event(User_K_Line2 k_line2data)
        {
            // Same bID filter as the other K-line handlers, then forwarded without touching local
            // state.
            if (this.bID != k_line2data.bID)
            {
                if (k_line2data.bID != (this.bID ^ 102))
                {
                    return;
                }
                else if (this.qb_fiveprice.CommodityType == QuotationBoard.enumCommodityType.Stock)
                {
                    return;
                }
                else if (this.bRequestSpot == false)
                {
                    return;

                }
            }


            if (K_line2ArrivedEvent != null)
            {
                this.K_line2ArrivedEvent(Qb_FivePrice, k_line2data);
            }
        }
        #endregion

        #region 接收到k line頭檔
        /// <summary>
        /// 接收到k line頭檔
        /// </summary>
        /// <param name="k_head"></param>
        private void type_User_K_HeadEvent(User_K_Head k_head)
        {
            // Same bID filter as the wave head and K-line handlers.
            if (this.bID != k_head.bID)
            {
                if (k_head.bID != (this.bID ^ 102))
                {
                    return;
                }
                else if (this.qb_fiveprice.CommodityType == QuotationBoard.enumCommodityType.Stock)
                {
                    return;
                }
                else if (this.bRequestSpot == false)
                {
                    return;

                }
            }

            // Fills the board's name, reference price, scale and date as the wave head does, but
            // zeroes open, high and low instead of reading them.
            Qb_FivePrice.ReferPrice = k_head.refprice;
            Qb_FivePrice.Name = k_head.futurename;
            Qb_FivePrice.FixPoint = Convert.ToByte(k_head.FixPoint);
            Qb_FivePrice.Denominator = k_head.denominator;
            Qb_FivePrice.DataDate = k_head.date.ToString();


            refprice = k_head.refprice;
            denominato = k_head.denominator;
            fixpoint = k_head.FixPoint;
            openprice = 0;
            lowprice = 0;
            highprice = 0;

            tradedate = k_head.date.ToString(); ;

            if (Qb_FivePrice.SettingDate == null || Qb_FivePrice.SettingDate == "")
                Qb_FivePrice.SettingDate = Qb_FivePrice.fKey.transferSettlement();

            // Session times and crossday follow the same rule as in type_User_Wave_HeadEvent.
            closetime = k_head.closetime * 10000;
            opentime = k_head.opentime * 10000;

            if (k_head.opentime >= k_head.closetime)
                this.crossday = true;
            else
                this.crossday = false;


            if (this.k_headArriveEvent != null)
            {
                this.k_headArriveEvent(Qb_FivePrice, k_head);
            }
        }


        #endregion

        #endregion

        #region 斷線與結束
        /// <summary>
        /// Detaches the wave, head and K-line parser handlers and disposes the client. Errors there
        /// are logged, and the components container is still disposed when disposing is true.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            try
            {
                packettype.User_Wave_NowEvent -= new CheckPacketType.User_Wave_NowHandler(type_User_Wave_NowEvent);
                packettype.User_Wave_HeadEvent -= new CheckPacketType.User_Wave_HeadHandler(type_User_Wave_HeadEvent);
                packettype.User_K_LineEvent -= new CheckPacketType.User_K_LineDataHandler(type_User_K_LineEvent);
                packettype.User_K_Line2Event -= new CheckPacketType.User_K_Line2DataHandler(type_User_K_Line2Event);
                packettype.User_K_HeadEvent -= new CheckPacketType.User_k_HeadHandler(type_User_K_HeadEvent);
                packettype.User_Wave_Now2Event -= new CheckPacketType.User_Wave_Now2Handler(packettype_User_Wave_Now2Event);

                client.Dispose();

            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteLine("TickNow2() Dispose() Exception : " + ex.ToString());
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
        }

        /// <summary>
        /// Stops the client only if it is currently connected, clearing keepAlive first; failures
        /// are logged, not thrown.
        /// </summary>
        public void CloseNetwork()
        {
            try
            {
                if (client != null && client.StocketConnected == true)
                {
                    client.keepAlive = false;
                    client.StopClient();
                    EventLogs.WriteLine("關閉網路連線CloseNetwork()");
                }
            }
            catch (System.Exception ex)
            {
                EventLogs.WriteErrorLog("關閉網路連線CloseNetwork() Exception : " + ex.ToString(), assemblyname);
            }


        }
        #endregion


    }



}
