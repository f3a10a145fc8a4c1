// Stands in for the broker's order book and its report server ("成交回報", 022 ReportClient / 023 MsgReport):
// TCP, 0x1C frames. Reads the 0xF1 login (answers 0xEE), answers exist packets, asks for heartbeats, and sends
// every order and fill of the session as a batch (0xF8 begin, 0xF5 order / 0xF4 fill records, 0xF9 end),
// waiting for the client's 0xFB before the next batch. Orders come from the order endpoint (Web.cs); working
// limit orders fill when the market crosses their price.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Broker
{
    public class Order
    {
        public string OrdNo, UK, UserID, ActNo, Company, Exh, ComNo, ComYM, StkPrice, CP, PS, OrdType, ComType, Offset, Spread = "N", Opens = "0";
        public int Qty, Filled;
        public double Price;            // 0 = market
        public bool Cancelled;
        public DateTime Time, FillTime;
        public double FillAmount;       // sum of price * quantity of the fills
        public Instrument Inst;
        public Account Acct;            // the session's account the order is booked to
        public int Remaining { get { return Cancelled ? 0 : Qty - Filled; } }
    }

    public class ReportLink
    {
        public TcpClient Tcp;
        public System.IO.Stream Stream;
        public string Peer, UK = "";
        public readonly Queue<List<byte[]>> Batches = new Queue<List<byte[]>>();
        public readonly AutoResetEvent Ok = new AutoResetEvent(false);
        public readonly AutoResetEvent Pending = new AutoResetEvent(false);
        public volatile bool Closed;
        private readonly object sendLock = new object();

        public bool Send(byte[] payload)
        {
            try
            {
                byte[] f = Frames.Frame(payload);
                lock (sendLock) Stream.Write(f, 0, f.Length);
                return true;
            }
            catch (Exception)
            {
                Closed = true;
                return false;
            }
        }
    }

    public class Reports
    {
        private readonly Market market;
        private readonly List<Order> orders = new List<Order>();
        private readonly List<ReportLink> links = new List<ReportLink>();
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly int heartbeatSeconds;
        private readonly Timer heartbeat;
        private int nextOrdNo = 1;

        public Reports(Market market, IPAddress host, int[] ports, int heartbeatSeconds)
        {
            this.market = market;
            this.heartbeatSeconds = heartbeatSeconds;
            foreach (int port in ports)
            {
                TcpListener l = new TcpListener(host, port);
                l.Start();
                listeners.Add(l);
                Log.Write("report", "reports on " + host + ":" + port);
                new Thread(() => Accept(l)) { IsBackground = true }.Start();
            }
            market.Ticked += OnTicked;
            heartbeat = new Timer(SendHeartbeat, null, heartbeatSeconds * 1000, heartbeatSeconds * 1000);
        }

        private static string Stamp(DateTime t)
        {
            return t.ToString("yyyyMMddHHmmssfff");
        }

        private void Accept(TcpListener l)
        {
            while (true)
            {
                TcpClient tcp = l.AcceptTcpClient();
                tcp.SendTimeout = 5000;
                ReportLink r = new ReportLink { Tcp = tcp, Stream = tcp.GetStream(), Peer = tcp.Client.RemoteEndPoint.ToString() };
                lock (links) links.Add(r);
                Log.Write("report", "connect " + r.Peer);
                new Thread(() => Serve(r)) { IsBackground = true }.Start();
                new Thread(() => Deliver(r)) { IsBackground = true }.Start();
            }
        }

        private void Serve(ReportLink r)
        {
            try
            {
                byte[] p;
                while ((p = Frames.Read(r.Stream)) != null)
                {
                    if (p.Length > 0) Handle(r, p);
                }
            }
            catch (Exception ex)
            {
                Log.Write("report", r.Peer + " " + ex.Message);
            }
            r.Closed = true;
            r.Pending.Set();
            lock (links) links.Remove(r);
            try { r.Tcp.Close(); } catch (Exception) { }
            Log.Write("report", "disconnect " + r.Peer);
        }

        private void Handle(ReportLink r, byte[] p)
        {
            switch (p[0])
            {
                case 0xF1: // login: key(12) usertype(1) address(15) ...
                    string uk = p.Length >= 13 ? Encoding.ASCII.GetString(p, 1, 12) : "";
                    string ip = p.Length >= 29 ? Frames.GetAscii(p, 14, 15) : "";
                    Session s = Sessions.Find(uk);
                    byte[] reply = new byte[47];
                    reply[0] = 0xEE;
                    reply[1] = (byte)(s != null ? 1 : 0);
                    Frames.PutAscii(reply, 2, uk, 12);
                    reply[14] = p.Length >= 14 ? p[13] : (byte)2;
                    Frames.PutAscii(reply, 15, ip, 15);
                    Frames.PutAscii(reply, 30, Stamp(DateTime.Now), 17);
                    r.Send(reply);
                    Log.Write("report", r.Peer + " login " + (s != null ? s.UserID : "unknown key " + uk));
                    if (s == null)
                    {
                        // kick code 1: the key is not a logged-in session
                        r.Send(new byte[] { 0xF2, 1 });
                        break;
                    }
                    r.UK = uk;
                    List<byte[]> done = new List<byte[]>(), fills = new List<byte[]>();
                    lock (orders)
                        foreach (Order o in orders)
                            if (o.UK == uk)
                            {
                                done.Add(OrderRecord(o, "", o.Remaining));
                                if (o.Filled > 0) fills.Add(FillRecord(o, o.Filled, o.Price, o.Time));
                            }
                    if (done.Count > 0) Queue(r, done);
                    if (fills.Count > 0) Queue(r, fills);
                    break;
                case 0xF0: // exist packet: answer a request or a normal one with a response
                case 0x01: // heartbeat
                    if (p.Length > 1 && p[1] != 2)
                    {
                        byte[] a = new byte[19];
                        a[0] = p[0];
                        a[1] = 2;
                        Frames.PutAscii(a, 2, Stamp(DateTime.Now), 17);
                        r.Send(a);
                    }
                    break;
                case 0xFB: // OK for a batch: kind, time(20), count(6), "first;last"
                    Log.Write("report", r.Peer + " OK kind 0x" + (p.Length > 1 ? p[1].ToString("X2") : "?") + " " + (p.Length > 28 ? Encoding.ASCII.GetString(p, 22, Math.Min(p.Length - 22, 80)).Trim() : ""));
                    r.Ok.Set();
                    break;
                default:
                    Log.Write("report", r.Peer + " packet 0x" + p[0].ToString("X2") + " (" + p.Length + " bytes)");
                    break;
            }
        }

        private void Queue(ReportLink r, List<byte[]> records)
        {
            lock (r.Batches) r.Batches.Enqueue(records);
            r.Pending.Set();
        }

        /// <summary>Sends the queued batches one at a time: F8 kind count, the records, F9 kind count; then waits for FB.</summary>
        private void Deliver(ReportLink r)
        {
            while (!r.Closed)
            {
                r.Pending.WaitOne(1000);
                while (!r.Closed)
                {
                    List<byte[]> batch;
                    lock (r.Batches)
                    {
                        if (r.Batches.Count == 0) break;
                        batch = r.Batches.Dequeue();
                    }
                    byte kind = batch[0][0];
                    string count = batch.Count.ToString("D6");
                    byte[] begin = new byte[8], end = new byte[8];
                    begin[0] = 0xF8; end[0] = 0xF9;
                    begin[1] = end[1] = kind;
                    Frames.PutAscii(begin, 2, count, 6);
                    Frames.PutAscii(end, 2, count, 6);
                    r.Ok.Reset();
                    r.Send(begin);
                    foreach (byte[] rec in batch) r.Send(rec);
                    r.Send(end);
                    bool ok = r.Ok.WaitOne(10000);
                    Log.Write("report", r.Peer + " batch 0x" + kind.ToString("X2") + " of " + batch.Count + (ok ? " acknowledged" : " not acknowledged"));
                }
            }
        }

        private void SendHeartbeat(object state)
        {
            ReportLink[] all;
            lock (links) all = links.ToArray();
            foreach (ReportLink r in all)
            {
                byte[] h = new byte[19];
                h[0] = 0xF0;
                h[1] = 1;
                Frames.PutAscii(h, 2, Stamp(DateTime.Now), 17);
                r.Send(h);
            }
        }

        // to every report link of the order's account (after a relogin the OMS link still books under the old session)
        private void Publish(string uk, byte[] record)
        {
            ReportLink[] all;
            lock (links) all = links.ToArray();
            Session owner = Sessions.Find(uk);
            foreach (ReportLink r in all)
            {
                Session s = Sessions.Find(r.UK);
                if (r.UK == uk || (owner != null && s != null && s.Account == owner.Account)) Queue(r, new List<byte[]> { record });
            }
        }

        private static string Num(double v)
        {
            return v.ToString("0.####", CultureInfo.InvariantCulture);
        }

        /// <summary>One record of 214 bytes, the layout MsgReport.DecodeMessages reads.</summary>
        private byte[] Record(byte kind, Order o, string qty, string price, string code, string ordtype, DateTime time, string trdTime, int trdQty, string closeTRD, string note)
        {
            byte[] r = new byte[214];
            r[0] = kind;
            Frames.PutText(r, 1, o.Time.ToString("yyyyMMdd HH:mm:ss"), 16);
            Frames.PutText(r, 17, o.OrdNo, 8);
            Frames.PutText(r, 25, qty, 6);
            Frames.PutText(r, 31, price, 12);
            Frames.PutText(r, 43, code, 4);
            Frames.PutText(r, 47, ordtype, 3);
            Frames.PutText(r, 50, o.ComType, 1);
            Frames.PutText(r, 51, o.PS, 1);
            Frames.PutText(r, 52, o.Exh, 3);
            Frames.PutText(r, 55, o.ComNo, 7);
            Frames.PutText(r, 62, o.ComYM, 6);
            Frames.PutText(r, 68, o.StkPrice, 12);
            Frames.PutText(r, 80, o.CP, 1);
            Frames.PutText(r, 81, trdTime, 6);
            Frames.PutText(r, 87, trdQty.ToString(), 6);
            Frames.PutText(r, 93, o.UserID, 10);
            Frames.PutText(r, 103, closeTRD, 1);
            Frames.PutText(r, 104, time.ToString("yyyyMMdd HH:mm:ss"), 16);
            Frames.PutText(r, 120, "1", 1);
            Frames.PutText(r, 121, o.Spread, 1);
            Frames.PutText(r, 122, o.Opens, 2);
            Frames.PutText(r, 124, Num(o.Price), 12);
            Frames.PutText(r, 136, "bos", 5);
            Frames.PutText(r, 141, "1", 6);
            Frames.PutText(r, 147, o.Company, 7);
            Frames.PutText(r, 154, o.OrdNo, 20);
            Frames.PutText(r, 174, o.ActNo, 20);
            Frames.PutText(r, 194, note, 20);
            return r;
        }

        /// <summary>Order record (0xF5): the quantity (the remaining one; for a change, UPD, the quantity taken off, 0 when
        /// the price changed), the order price, what has traded so far.</summary>
        private byte[] OrderRecord(Order o, string ordtype, int qty)
        {
            return Record(0xF5, o, qty.ToString(), Num(o.Price), "0000", ordtype == "" ? o.OrdType : ordtype, DateTime.Now,
                DateTime.Now.ToString("HHmmss"), o.Filled, o.Remaining <= 0 ? "Y" : "N", o.Cancelled ? "cancelled" : "");
        }

        /// <summary>Fill record (0xF4): the quantity and price of one trade.</summary>
        private byte[] FillRecord(Order o, int qty, double price, DateTime time)
        {
            return Record(0xF4, o, qty.ToString(), Num(price), "0000", o.OrdType, time, time.ToString("HHmmss"), qty, "Y", "");
        }

        /// <summary>
        /// Takes an order from the order endpoint. Returns the answer's fields: rtn "1" and the order number when it
        /// is taken, another rtn and the reason in status when it is refused.
        /// </summary>
        public Dictionary<string, string> Place(Session s, Dictionary<string, string> f)
        {
            Dictionary<string, string> a = new Dictionary<string, string>();
            string ordtype = Get(f, "ordtype");
            // the report window's cancel and change (009 ReportGrid.dataGridMouseUp) keep the order's type and name
            // the change by command: 1 cancel, 2 change
            if (Get(f, "command") == "1") ordtype = "CXL";
            else if (Get(f, "command") == "2") ordtype = "UPD";
            if (ordtype == "CXL" || ordtype == "UPD")
                return Change(s, f, ordtype);

            Order o = new Order();
            o.UK = s.UK; o.UserID = s.UserID; o.Acct = s.Account; o.Company = Get(f, "company", s.Account.Company);
            o.ActNo = Get(f, "actno", s.Account.ActNo);
            o.ComNo = Get(f, "comno"); o.ComYM = Get(f, "comym"); o.StkPrice = Get(f, "stkprice"); o.CP = Get(f, "cp");
            o.PS = Get(f, "ps"); o.OrdType = ordtype; o.Offset = Get(f, "offset");
            o.Exh = Get(f, "exh", "TIM"); o.ComType = Get(f, "comtype", o.CP == "" ? "F" : "O");
            o.Spread = Get(f, "spread", "N"); o.Opens = Get(f, "opens", "0");
            o.Time = DateTime.Now;
            int qty;
            double price;
            int.TryParse(Get(f, "qty"), out qty);
            double.TryParse(Get(f, "utprice"), NumberStyles.Float, CultureInfo.InvariantCulture, out price);
            o.Qty = qty; o.Price = price;
            o.Inst = FindInstrument(o);
            if (o.Inst != null && Get(f, "exh") == "") o.Exh = o.Inst.OrderExchange;
            string refuse = null;
            if (qty <= 0) refuse = "委託口數錯誤";
            else if (o.PS != "B" && o.PS != "S") refuse = "買賣別錯誤";
            else if (o.Inst == null) refuse = "無此商品 " + o.ComNo + " " + o.ComYM;
            // the client names the account by its number or by the login name it logged in with (its account list's key)
            else if (o.ActNo != s.Account.ActNo && !string.Equals(o.ActNo, s.Account.UserID, StringComparison.OrdinalIgnoreCase)) refuse = "帳號錯誤";
            if (refuse != null)
            {
                a["rtn"] = "-1";
                a["status"] = refuse;
                Log.Write("order", s.UserID + " refused: " + refuse + " (actno " + o.ActNo + ", comno " + o.ComNo + ", comym " + o.ComYM + ", ps " + o.PS + ", qty " + qty + ")");
                return a;
            }
            lock (orders)
            {
                o.OrdNo = "B" + (nextOrdNo++).ToString("D4");
                orders.Add(o);
            }
            a["rtn"] = "1";
            a["ordno"] = o.OrdNo;
            a["status"] = "委託成功";
            Log.Write("order", s.UserID + " " + o.OrdNo + " " + o.PS + " " + o.Qty + " " + o.Inst.KeyText() + " @ " + (price == 0 ? "market" : Num(price)));
            // a market order (IOC/FOK) never works: its first order record is the closed one after its fill (009
            // MsgProcess_All books no working lots for an IOC/FOK order first reported closed; a market order's fills release none)
            new Thread(() => { if (o.Price != 0) Publish(o.UK, OrderRecord(o, "", o.Remaining)); lock (market.Sync) TryFill(o); }) { IsBackground = true }.Start();
            return a;
        }

        private Dictionary<string, string> Change(Session s, Dictionary<string, string> f, string ordtype)
        {
            Dictionary<string, string> a = new Dictionary<string, string>();
            Order o = null;
            lock (orders)
                foreach (Order x in orders)
                    if (x.OrdNo == Get(f, "ordno") && x.UK == s.UK) o = x;
            if (o == null || o.Remaining <= 0)
            {
                a["rtn"] = "-1";
                a["status"] = o == null ? "查無委託單" : "委託已完成";
                return a;
            }
            int reduced = 0;
            lock (market.Sync)
            {
                if (ordtype == "CXL")
                {
                    reduced = o.Remaining;   // a cancel reports the quantity it took off
                    o.Cancelled = true;
                }
                else
                {
                    // newqty is the quantity taken off (DelChgMsgForm's 減量), 0 for a price change
                    int newqty;
                    double price;
                    if (int.TryParse(Get(f, "newqty", Get(f, "qty")), out newqty) && newqty > 0 && newqty < o.Remaining) { o.Qty -= newqty; reduced = newqty; }
                    if (double.TryParse(Get(f, "utprice"), NumberStyles.Float, CultureInfo.InvariantCulture, out price) && price > 0) o.Price = price;
                }
            }
            a["rtn"] = "1";
            a["ordno"] = o.OrdNo;
            a["status"] = ordtype == "CXL" ? "刪單成功" : "改單成功";
            Log.Write("order", s.UserID + " " + o.OrdNo + " " + ordtype);
            new Thread(() => { Publish(o.UK, OrderRecord(o, ordtype, reduced)); lock (market.Sync) TryFill(o); }) { IsBackground = true }.Start();
            return a;
        }

        /// <summary>The session's order of this number, or null.</summary>
        public Order Find(Session s, string ordno)
        {
            lock (orders) return orders.Find(x => x.OrdNo == ordno && x.UK == s.UK);
        }

        /// <summary>The orders of one account today, oldest first (copies of the list, not of the orders).</summary>
        public List<Order> OrdersOf(string actno)
        {
            lock (orders) return orders.FindAll(x => x.Acct.ActNo == actno);
        }

        private Instrument FindInstrument(Order o)
        {
            int ym;
            if (o.ComYM.Length < 6 || !int.TryParse(o.ComYM.Substring(0, 6), out ym)) return null;
            int year = ym / 100, month = ym % 100;
            double strike;
            double.TryParse(o.StkPrice, NumberStyles.Float, CultureInfo.InvariantCulture, out strike);
            char option = o.CP == "1" || o.CP == "C" ? 'C' : o.CP == "2" || o.CP == "P" ? 'P' : 'N';
            foreach (Instrument i in market.All)
                if (i.ID == o.ComNo.Trim() && i.Year == year && i.Month == month && i.Option == option && (option == 'N' || Math.Abs(i.StrikeValue - strike) < 1e-6))
                    return i;
            return null;
        }

        /// <summary>Fills what can trade at the instrument's last price: market orders at once, limit orders when crossed.</summary>
        private void TryFill(Order o)
        {
            if (o.Remaining <= 0 || o.Inst == null) return;
            double last = o.Inst.Last / o.Inst.Scale;
            bool crosses = o.Price == 0 || (o.PS == "B" ? o.Price >= last : o.Price <= last);
            if (!crosses) return;
            int qty = o.Remaining;
            o.Filled += qty;
            DateTime now = DateTime.Now;
            o.FillAmount += last * qty;
            o.FillTime = now;
            Log.Write("order", o.OrdNo + " filled " + qty + " @ " + Num(last));
            Publish(o.UK, FillRecord(o, qty, last, now));
            Publish(o.UK, OrderRecord(o, "", o.Remaining));
        }

        private void OnTicked(List<Instrument> moved)
        {
            Order[] open;
            lock (orders) open = orders.FindAll(x => x.Remaining > 0 && moved.Contains(x.Inst)).ToArray();
            lock (market.Sync)
                foreach (Order o in open) TryFill(o);
        }

        internal static string Get(Dictionary<string, string> f, string key, string def = "")
        {
            string v;
            return f.TryGetValue(key, out v) && v.Trim() != "" ? v.Trim() : def;
        }
    }
}
