// Stands in for the broker's quote database: the commodities of Data/Commodities.xml (Taiwan futures and
// options, world futures and options, Taiwan stocks and indices), whose prices move every tick, with the
// day's ticks and a daily history that the quote, K-line, wave and SOAP answers are computed from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Broker
{
    public class Tick
    {
        public DateTime Time;
        public int Price;
        public int Qty;
    }

    public class Instrument
    {
        public string Market;      // TaiwanFuture, WorldFuture, WorldOption, Stock, StockIndex
        public string Exchange;    // "TIM", "10" (CME), "13" (CBOT), "16s" (SGX) ... as the client's market lists name them; "" for stocks and indices
        public string OrderExchange; // the exchange as the order pages and reports name it ("CME", "CBT", "SGX"); Exchange when not given
        public string ID;
        public string Name;
        public string HeadName;    // the contract name without an option's strike (the lists' Org_FutureName, the quote head 0xF3's name), to which the client adds 買權/賣權 and the strike (022 InformationTableClient.GetName)
        public char Option;        // 'N', 'C' or 'P'
        public int Year;           // 4 digits, 0 for stocks
        public int Month;
        public int Strike;         // strike as sent in the 22-byte key (price * StrikeScale)
        public double StrikeValue; // strike in price units
        public int FixPoint;
        public int Denominator;
        public int TickSize;       // raw units
        public double LimitPercent;
        public int OpenHHMM, CloseHHMM;
        public double Multiplier;  // money per price unit and lot
        public double Margin, MaintMargin, Fee, TaxRate;  // per lot, in Currency; tax as a rate of the traded value
        public string Currency;
        public string Group, GroupCode;  // stock industry group (name, code), for the stock lists
        public Instrument Underlying;
        public int Ref, Open, High, Low, Last, LastQty, TotalQty, Bid, Ask, BidQty, AskQty, OpenInterest, TradeCount;
        public List<Tick> Ticks = new List<Tick>();
        public int Seed;

        public bool IsStock { get { return Exchange == ""; } }
        public int LimitUp { get { return Ref + (int)(Ref * LimitPercent / 100.0); } }
        public int LimitDown { get { return Math.Max(0, Ref - (int)(Ref * LimitPercent / 100.0)); } }
        public double Scale { get { return Math.Pow(10, FixPoint); } }

        /// <summary>The year byte of a key: the last digit of the year (Jalnotec.Stocks.FutureKey.setFutureKey).</summary>
        public byte KeyYear { get { return (byte)(Year == 0 ? 0 : Year % 10); } }

        public string KeyText()
        {
            return Exchange + "," + ID + "," + KeyYear + "," + Month + "," + Option + "," + Strike;
        }

        /// <summary>The 22-byte key: exchange(5) commodity(10) option(1; blank for stocks and indices, as the client keys them) year(1) month(1) strike(4, LE).</summary>
        public byte[] Key()
        {
            byte[] k = new byte[22];
            Frames.PutAscii(k, 0, Exchange, 5);
            Frames.PutAscii(k, 5, ID, 10);
            k[15] = (byte)(IsStock ? ' ' : Option);
            k[16] = KeyYear;
            k[17] = (byte)Month;
            Frames.PutInt(k, 18, Strike);
            return k;
        }
    }

    public class Market
    {
        public readonly List<Instrument> All = new List<Instrument>();
        private readonly Random random;
        private readonly object sync = new object();
        public DateTime TradeDate = DateTime.Today;

        public event Action<List<Instrument>> Ticked;

        public Market(string file, int seed)
        {
            random = new Random(seed);
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement e in doc.SelectNodes("//Commodity"))
            {
                string opt = Attr(e, "Option", "N");
                if (opt == "N")
                {
                    All.Add(Make(e, 'N', 0));
                    continue;
                }
                double from = Dbl(e, "StrikeFrom"), to = Dbl(e, "StrikeTo"), step = Dbl(e, "StrikeStep");
                foreach (char cp in opt)
                    for (double k = from; k <= to + 1e-9; k += step)
                        All.Add(Make(e, cp, k));
            }
            foreach (Instrument i in All)
                if (i.Option != 'N' && i.Underlying == null)
                    i.Underlying = FindUnderlying(i);
            foreach (Instrument i in All) if (i.Option == 'N') Reset(i);
            foreach (Instrument i in All) if (i.Option != 'N') Reset(i);
        }

        private Instrument Make(XmlElement e, char option, double strike)
        {
            Instrument i = new Instrument();
            i.Market = Attr(e, "Market", "TaiwanFuture");
            i.Exchange = Attr(e, "Exchange", "");
            i.OrderExchange = Attr(e, "OrderExchange", i.Exchange);
            i.ID = Attr(e, "ID", "");
            i.Name = Attr(e, "Name", i.ID);
            i.HeadName = i.Name;
            i.Option = option;
            i.Year = (int)Dbl(e, "Year");
            i.Month = (int)Dbl(e, "Month");
            i.FixPoint = (int)Dbl(e, "FixPoint");
            i.Denominator = (int)Dbl(e, "Denominator");
            i.TickSize = Math.Max(1, (int)Math.Round(Dbl(e, "Tick", 1) * Math.Pow(10, i.FixPoint)));
            i.LimitPercent = Dbl(e, "Limit", 10);
            i.OpenHHMM = (int)Dbl(e, "Open", 845);
            i.CloseHHMM = (int)Dbl(e, "Close", 1345);
            i.OpenInterest = (int)Dbl(e, "OI", 1000);
            i.Multiplier = Dbl(e, "Multiplier", 1);
            i.Margin = Dbl(e, "Margin", 0);
            i.MaintMargin = Dbl(e, "MaintMargin", i.Margin * 0.77);
            i.Fee = Dbl(e, "Fee", 0);
            i.TaxRate = Dbl(e, "TaxRate", 0);
            i.Group = Attr(e, "Group", "");
            i.GroupCode = Attr(e, "GroupCode", "");
            i.Currency = Attr(e, "Currency", i.Market == "TaiwanFuture" || i.Exchange == "" ? "TWD" : "USD");
            i.StrikeValue = strike;
            i.Strike = (int)Math.Round(strike * Dbl(e, "StrikeScale", 1));
            i.Ref = (int)Math.Round(Dbl(e, "Ref") * Math.Pow(10, i.FixPoint));
            i.Seed = (i.KeyText()).GetHashCode() & 0x7fffffff;
            if (option != 'N')
            {
                i.Name = i.Name + (option == 'C' ? "C" : "P") + strike.ToString(CultureInfo.InvariantCulture);
                i.Underlying = Find(i.Exchange, Attr(e, "Underlying", ""), 'N', i.Year % 10, i.Month, 0);
            }
            return i;
        }

        private Instrument FindUnderlying(Instrument opt)
        {
            foreach (Instrument i in All)
                if (i.Option == 'N' && i.Exchange == opt.Exchange && i.Year == opt.Year && i.Month == opt.Month) return i;
            return null;
        }

        private static string Attr(XmlElement e, string name, string def)
        {
            return e.HasAttribute(name) ? e.GetAttribute(name) : def;
        }

        private static double Dbl(XmlElement e, string name, double def = 0)
        {
            return e.HasAttribute(name) ? double.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : def;
        }

        /// <summary>Starts a new trading day: the reference price is the last close.</summary>
        private void Reset(Instrument i)
        {
            if (i.Option != 'N') i.Ref = OptionValue(i);
            i.Open = i.High = i.Low = i.Last = i.Ref;
            i.Bid = i.Ref - i.TickSize;
            i.Ask = i.Ref + i.TickSize;
            i.BidQty = 5; i.AskQty = 5;
            i.TotalQty = 0; i.LastQty = 0; i.TradeCount = 0;
            i.Ticks.Clear();
        }

        /// <summary>Intrinsic value plus a time value that falls off with the distance from the money.</summary>
        private int OptionValue(Instrument o)
        {
            if (o.Underlying == null) return o.Ref;
            double s = o.Underlying.Last / o.Underlying.Scale;
            double k = o.StrikeValue;
            double intrinsic = o.Option == 'C' ? Math.Max(0, s - k) : Math.Max(0, k - s);
            double width = Math.Max(1, s * 0.02);
            double time = s * 0.01 * Math.Exp(-Math.Abs(s - k) / width);
            int raw = (int)Math.Round((intrinsic + time) * o.Scale);
            raw = raw / o.TickSize * o.TickSize;
            return Math.Max(o.TickSize, raw);
        }

        public Instrument Find(string exchange, string id, char option, int keyYear, int month, int strike)
        {
            foreach (Instrument i in All)
            {
                if (i.Exchange != exchange || i.ID != id) continue;
                if (i.IsStock) return i;
                if (i.Option == option && i.KeyYear == keyYear && i.Month == month && (option == 'N' || i.Strike == strike)) return i;
            }
            return null;
        }

        /// <summary>Reads a 22-byte key at offset.</summary>
        public Instrument FindKey(byte[] data, int offset)
        {
            string exch = Frames.GetAscii(data, offset, 5);
            string id = Frames.GetAscii(data, offset + 5, 10);
            char opt = (char)data[offset + 15];
            if (opt == ' ' || opt == 0) opt = 'N';
            return Find(exch, id, opt, data[offset + 16], data[offset + 17], BitConverter.ToInt32(data, offset + 18));
        }

        public Instrument FindStock(string id)
        {
            id = id.Trim();
            foreach (Instrument i in All)
                if (i.IsStock && i.ID == id) return i;
            return null;
        }

        public Instrument FindID(string id)
        {
            foreach (Instrument i in All)
                if (i.ID == id && i.Option == 'N') return i;
            return null;
        }

        public object Sync { get { return sync; } }

        /// <summary>One step of the market: underlyings walk by whole ticks, options follow them.</summary>
        public void Step()
        {
            List<Instrument> moved = new List<Instrument>();
            lock (sync)
            {
                DateTime now = DateTime.Now;
                if (now.Date != TradeDate)
                {
                    TradeDate = now.Date;
                    foreach (Instrument i in All) { i.Ref = i.Last; Reset(i); }
                }
                foreach (Instrument i in All)
                {
                    if (i.Option != 'N') continue;
                    if (random.NextDouble() < 0.4) continue;
                    int price = i.Last + random.Next(-2, 3) * i.TickSize;
                    price = Math.Min(i.LimitUp, Math.Max(Math.Max(i.TickSize, i.LimitDown), price));
                    Trade(i, price, 1 + random.Next(10), now);
                    moved.Add(i);
                }
                foreach (Instrument o in All)
                {
                    if (o.Option == 'N' || o.Underlying == null || !moved.Contains(o.Underlying)) continue;
                    Trade(o, OptionValue(o), 1 + random.Next(5), now);
                    moved.Add(o);
                }
            }
            if (Ticked != null && moved.Count > 0) Ticked(moved);
        }

        public void Trade(Instrument i, int price, int qty, DateTime now)
        {
            i.Last = price;
            i.LastQty = qty;
            i.TotalQty += qty;
            i.TradeCount++;
            if (i.TradeCount == 1) i.Open = i.High = i.Low = price;
            if (price > i.High) i.High = price;
            if (price < i.Low) i.Low = price;
            i.Bid = price - i.TickSize;
            i.Ask = price + i.TickSize;
            i.BidQty = 1 + random.Next(30);
            i.AskQty = 1 + random.Next(30);
            if (i.Ticks.Count < 50000) i.Ticks.Add(new Tick { Time = now, Price = price, Qty = qty });
        }

        /// <summary>Daily closes going back from the reference price, newest first; the same every run for one commodity.</summary>
        public double[] History(Instrument i, int days)
        {
            Random r = new Random(i.Seed);
            double[] closes = new double[days];
            double p = i.Ref / i.Scale;
            for (int d = 0; d < days; d++)
            {
                closes[d] = Math.Round(p, i.FixPoint);
                p = p * (1 + (r.NextDouble() - 0.5) * 0.03);
            }
            return closes;
        }
    }
}
