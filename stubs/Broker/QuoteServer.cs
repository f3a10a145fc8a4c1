// Stands in for the broker's quote servers (Taiwan futures, world futures, world options, Taiwan stocks): TCP,
// 0x1C frames. Reads the 0x60 login (022 InformationTableClient, 019 TSocket, 013 Ticknow), 0xF2 key lists
// (answered with 0xF3 heads and 0xF6 quotes), 0xF7 K-line requests (0xF8 head, 0xF9 lines), 0xFA wave requests
// (0xFB head, 0xFC best five, 0xF9 ticks) and 0x50 time requests; sends 0x40 time packets every few seconds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Broker
{
    public class QuoteClient
    {
        public TcpClient Tcp;
        public Stream Stream;
        public string Peer;
        public string Software = "";
        public readonly List<Instrument> List = new List<Instrument>();
        /// <summary>True when the list came as 6-byte stock codes (019 TechLine): stocks then use the 83-byte list layout.</summary>
        public bool CodeList;
        public readonly Dictionary<Instrument, byte> KLine = new Dictionary<Instrument, byte>();
        public readonly Dictionary<Instrument, byte> Wave = new Dictionary<Instrument, byte>();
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
                return false;
            }
        }
    }

    public class QuoteServer
    {
        private readonly string name;
        private readonly TcpListener listener;
        private readonly Market market;
        private readonly List<QuoteClient> clients = new List<QuoteClient>();
        private readonly Timer timeTimer;

        public QuoteServer(string name, IPAddress host, int port, Market market, int timeSeconds)
        {
            this.name = name;
            this.market = market;
            listener = new TcpListener(host, port);
            listener.Start();
            Log.Write(name, "quotes on " + host + ":" + port);
            new Thread(Accept) { IsBackground = true }.Start();
            market.Ticked += OnTicked;
            timeTimer = new Timer(SendTime, null, 1000, timeSeconds * 1000);
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                tcp.SendTimeout = 5000;
                QuoteClient c = new QuoteClient { Tcp = tcp, Stream = tcp.GetStream(), Peer = tcp.Client.RemoteEndPoint.ToString() };
                lock (clients) clients.Add(c);
                Log.Write(name, "connect " + c.Peer);
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        private void Serve(QuoteClient c)
        {
            try
            {
                byte[] p;
                while ((p = Frames.Read(c.Stream)) != null)
                {
                    if (p.Length == 0) continue;
                    Handle(c, p);
                }
            }
            catch (Exception ex)
            {
                Log.Write(name, c.Peer + " " + ex.Message);
            }
            Drop(c);
        }

        private void Drop(QuoteClient c)
        {
            lock (clients) clients.Remove(c);
            try { c.Tcp.Close(); } catch (Exception) { }
            Log.Write(name, "disconnect " + c.Peer);
        }

        private void Handle(QuoteClient c, byte[] p)
        {
            DateTime now = DateTime.Now;
            switch (p[0])
            {
                case 0x60: // RepUser / Rep_User: 1 + account(20) + password(20) + software(20) + version ...
                    string account = p.Length >= 21 ? Frames.GetAscii(p, 1, 20) : "";
                    c.Software = p.Length >= 61 ? Frames.GetAscii(p, 41, 20) : "";
                    string key = p.Length >= 41 ? Frames.GetAscii(p, 21, 20) : "";
                    Log.Write(name, c.Peer + " login account=" + account + " software=" + c.Software + (Sessions.Find(key) != null ? " key of " + Sessions.Find(key).UserID : " key unknown"));
                    c.Send(Frames.Time(now, market.TradeDate));
                    break;
                case 0x50: // time request
                    c.Send(Frames.Time(now, market.TradeDate));
                    break;
                case 0xF2: // key list: 22-byte keys, or 6-byte stock codes
                    List<Instrument> list = new List<Instrument>();
                    int n = p.Length - 1;
                    if (n % 22 == 0)
                        for (int o = 1; o + 22 <= p.Length; o += 22) Add(list, market.FindKey(p, o), Frames.GetAscii(p, o, 15));
                    else
                        foreach (string id in Encoding.ASCII.GetString(p, 1, n).Split(new char[] { ',', ';', ' ', '\0' }, StringSplitOptions.RemoveEmptyEntries))
                            Add(list, market.FindStock(id), id);
                    lock (c.List) { c.List.Clear(); c.List.AddRange(list); c.CodeList = n % 22 != 0; }
                    Log.Write(name, c.Peer + " list of " + list.Count);
                    lock (market.Sync)
                        foreach (Instrument i in list)
                        {
                            c.Send(Head(c, i, now));
                            c.Send(Data(c, i, now));
                        }
                    break;
                case 0xF7: // K-line request: key(22) + check byte
                    if (p.Length < 24) break;
                    Instrument k = market.FindKey(p, 1);
                    if (k == null) { Log.Write(name, "K-line: unknown key " + Frames.GetAscii(p, 1, 15)); break; }
                    lock (market.Sync)
                    {
                        c.Send(Frames.KHead(k, p[23], market.TradeDate));
                        foreach (Tick t in k.Ticks) c.Send(Frames.KLine(p[23], t));
                        lock (c.KLine) c.KLine[k] = p[23];
                    }
                    Log.Write(name, c.Peer + " K-line " + k.KeyText() + " id " + p[23]);
                    break;
                case 0xFA: // wave request: flag + key(22) + request id
                    if (p.Length < 25) break;
                    Instrument w = market.FindKey(p, 2);
                    if (w == null) { Log.Write(name, "wave: unknown key " + Frames.GetAscii(p, 2, 15)); break; }
                    lock (market.Sync)
                    {
                        c.Send(Frames.WaveHead(w, p[24], market.TradeDate));
                        c.Send(Frames.WaveNow(w, p[24], now));
                        foreach (Tick t in w.Ticks) c.Send(Frames.KLine(p[24], t));
                        lock (c.Wave) c.Wave[w] = p[24];
                    }
                    Log.Write(name, c.Peer + " wave " + w.KeyText() + " id " + p[24]);
                    break;
                default:
                    Log.Write(name, c.Peer + " packet 0x" + p[0].ToString("X2") + " (" + p.Length + " bytes)");
                    break;
            }
        }

        /// <summary>List head: futures 0xF3 (82 bytes); stocks 0xF3 in the 83-byte layout for code lists, else the 113-byte stock quote.</summary>
        private byte[] Head(QuoteClient c, Instrument i, DateTime now)
        {
            if (!i.IsStock) return Frames.ListHead(i, market.TradeDate);
            return c.CodeList ? Frames.StockList(0xF3, i) : Frames.StockQuote(i, market.TradeDate, now);
        }

        /// <summary>List data: futures 0xF6 (55 bytes); stocks 0xF6 in the 83-byte layout for code lists, else again the 0xF3 stock quote.</summary>
        private byte[] Data(QuoteClient c, Instrument i, DateTime now)
        {
            if (!i.IsStock) return Frames.ListData(i, now);
            return c.CodeList ? Frames.StockList(0xF6, i) : Frames.StockQuote(i, market.TradeDate, now);
        }

        private void Add(List<Instrument> list, Instrument i, string asked)
        {
            if (i == null) Log.Write(name, "unknown key " + asked);
            else if (!list.Contains(i)) list.Add(i);
        }

        private void OnTicked(List<Instrument> moved)
        {
            DateTime now = DateTime.Now;
            QuoteClient[] all;
            lock (clients) all = clients.ToArray();
            foreach (QuoteClient c in all)
            {
                bool ok = true;
                lock (market.Sync)
                    foreach (Instrument i in moved)
                    {
                        Tick t = i.Ticks.Count > 0 ? i.Ticks[i.Ticks.Count - 1] : null;
                        byte id;
                        bool listed;
                        lock (c.List) listed = c.List.Contains(i);
                        if (listed) ok &= c.Send(Data(c, i, now));
                        lock (c.KLine) if (t != null && c.KLine.TryGetValue(i, out id)) ok &= c.Send(Frames.KLine(id, t));
                        lock (c.Wave)
                            if (c.Wave.TryGetValue(i, out id))
                            {
                                ok &= c.Send(Frames.WaveNow(i, id, now));
                                if (t != null) ok &= c.Send(Frames.KLine(id, t));
                            }
                    }
                if (!ok) Drop(c);
            }
        }

        private void SendTime(object state)
        {
            QuoteClient[] all;
            lock (clients) all = clients.ToArray();
            foreach (QuoteClient c in all)
                if (!c.Send(Frames.Time(DateTime.Now, market.TradeDate))) Drop(c);
        }
    }
}
