// Stands in for the broker's account query pages (HTTP GET, XML answers) that the client reads at start and in
// its order boxes: open positions by commodity (foi068 pages, 025 GetOI and the 009 order boxes' 彙倉 tab), open
// lots (fbtopd / fowopt, 未平倉 tab), the earlier days' open fills (TandemQry/xml_prefbtopd, MON395 by UK, 009
// MsgProcess), margin and equity (fbscus3 pages) and fees and tax rates (023 OrderFeeList). Everything is computed
// from Data/Positions.xml (cash and the lots of earlier days), Data/Commodities.xml (prices, multipliers,
// margins, fees) and today's fills of the orders sent to the stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;

namespace Broker
{
    /// <summary>One open lot: a fill (of an earlier day or of today) not yet closed.</summary>
    public class Lot
    {
        public string ActNo, OrdNo, Side;
        public DateTime Time;
        public Instrument Inst;
        public int Qty;
        public double Price;
        public bool Today;
    }

    /// <summary>One account's book of one commodity: earlier open lots, today's orders and fills, what is open now.</summary>
    public class Book
    {
        public Instrument Inst;
        public int PrevBuy, PrevSell;
        public double PrevBuyAmt, PrevSellAmt;
        public int OrdBuy, OrdSell, TrdBuy, TrdSell, OffBuy, OffSell;
        public double TrdBuyAmt, TrdSellAmt;
        public List<Lot> Open = new List<Lot>();

        public int OpenQty(string side) { int q = 0; foreach (Lot l in Open) if (l.Side == side) q += l.Qty; return q; }
        public double OpenAmt(string side) { double a = 0; foreach (Lot l in Open) if (l.Side == side) a += l.Qty * l.Price; return a; }
    }

    public class Queries
    {
        private static readonly string[] Pages = {
            "/foi068_tandem_new.aspx", "/foi068_tandem.aspx", "/foi068.aspx", "/fbtopd.aspx", "/fbtopd_tandem.aspx", "/fowopt.aspx",
            "/xml_prefbtopd.aspx", "/mon395_xml_byuk.aspx", "/fbscus3.aspx", "/fbscus3_tandem.aspx", "/fbscus.aspx",
            "/xml_getfee.aspx", "/getfeetax.aspx", "/xml_taxrate.aspx" };

        private readonly Market market;
        private readonly Reports reports;
        private readonly List<Lot> earlier = new List<Lot>();
        private readonly Dictionary<string, double> cash = new Dictionary<string, double>();   // actno|currency
        private readonly Dictionary<string, double> rates = new Dictionary<string, double>();  // currency -> TWD

        public Queries(Market market, Reports reports, string file)
        {
            this.market = market;
            this.reports = reports;
            rates["TWD"] = 1;
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement e in doc.SelectNodes("//Rate"))
                rates[e.GetAttribute("Currency")] = D(e.GetAttribute("TWD"));
            foreach (XmlElement e in doc.SelectNodes("//Cash"))
                cash[e.GetAttribute("ActNo") + "|" + e.GetAttribute("Currency")] = D(e.GetAttribute("Balance"));
            foreach (XmlElement e in doc.SelectNodes("//Lot"))
            {
                string opt = e.GetAttribute("Option");
                char cp = opt == "" ? 'N' : opt[0];
                double strike = e.HasAttribute("Strike") ? D(e.GetAttribute("Strike")) : 0;
                Instrument inst = null;
                foreach (Instrument i in market.All)
                    if (i.Exchange == e.GetAttribute("Exchange") && i.ID == e.GetAttribute("ID") && i.Year == (int)D(e.GetAttribute("Year"))
                        && i.Month == (int)D(e.GetAttribute("Month")) && i.Option == cp && (cp == 'N' || Math.Abs(i.StrikeValue - strike) < 1e-6))
                        inst = i;
                if (inst == null) { Log.Write("query", "no commodity for lot " + e.OuterXml); continue; }
                DateTime day = TradingDaysAgo(int.Parse(e.GetAttribute("DaysAgo")));
                earlier.Add(new Lot
                {
                    ActNo = e.GetAttribute("ActNo"), OrdNo = e.GetAttribute("OrdNo"), Side = e.GetAttribute("Side"), Inst = inst,
                    Qty = int.Parse(e.GetAttribute("Qty")), Price = D(e.GetAttribute("Price")),
                    Time = day + TimeSpan.Parse(e.GetAttribute("Time"), CultureInfo.InvariantCulture)
                });
            }
            Log.Write("query", earlier.Count + " open lots of earlier days, " + cash.Count + " cash balances");
        }

        private static double D(string s) { return double.Parse(s, CultureInfo.InvariantCulture); }

        private static string N(double v) { return v.ToString("0.##########", CultureInfo.InvariantCulture); }

        private static string X(string s) { return (s ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"); }

        private static DateTime TradingDaysAgo(int n)
        {
            DateTime d = DateTime.Today;
            for (int k = 0; k < n; k++)
                do d = d.AddDays(-1); while (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday);
            return d;
        }

        public bool Handles(string lowerPath)
        {
            foreach (string p in Pages) if (lowerPath.EndsWith(p)) return true;
            return false;
        }

        private static bool World(Instrument i) { return i.Market == "WorldFuture" || i.Market == "WorldOption"; }

        /// <summary>The account's books: earlier lots first, then today's fills in time order, each closing the oldest opposite lots.</summary>
        private List<Book> Books(string actno)
        {
            Dictionary<Instrument, Book> books = new Dictionary<Instrument, Book>();
            List<Book> list = new List<Book>();
            Func<Instrument, Book> of = i =>
            {
                Book b;
                if (!books.TryGetValue(i, out b)) { b = new Book { Inst = i }; books[i] = b; list.Add(b); }
                return b;
            };
            foreach (Lot l in earlier)
            {
                if (l.ActNo != actno) continue;
                Book b = of(l.Inst);
                if (l.Side == "B") { b.PrevBuy += l.Qty; b.PrevBuyAmt += l.Qty * l.Price; }
                else { b.PrevSell += l.Qty; b.PrevSellAmt += l.Qty * l.Price; }
                b.Open.Add(new Lot { ActNo = l.ActNo, OrdNo = l.OrdNo, Side = l.Side, Inst = l.Inst, Qty = l.Qty, Price = l.Price, Time = l.Time });
            }
            List<Order> orders = reports.OrdersOf(actno);
            lock (market.Sync)
            {
                orders.Sort((a, b) => a.FillTime.CompareTo(b.FillTime));
                foreach (Order o in orders)
                {
                    if (o.Inst == null) continue;
                    Book b = of(o.Inst);
                    if (o.PS == "B") b.OrdBuy += o.Qty; else b.OrdSell += o.Qty;
                    if (o.Filled <= 0) continue;
                    double price = o.FillAmount / o.Filled;
                    if (o.PS == "B") { b.TrdBuy += o.Filled; b.TrdBuyAmt += o.FillAmount; } else { b.TrdSell += o.Filled; b.TrdSellAmt += o.FillAmount; }
                    int left = o.Filled;
                    string other = o.PS == "B" ? "S" : "B";
                    while (left > 0)
                    {
                        Lot l = b.Open.Find(x => x.Side == other);
                        if (l == null) break;
                        int q = Math.Min(left, l.Qty);
                        l.Qty -= q;
                        left -= q;
                        if (o.PS == "B") b.OffBuy += q; else b.OffSell += q;
                        if (l.Qty == 0) b.Open.Remove(l);
                    }
                    if (left > 0)
                        b.Open.Add(new Lot { ActNo = actno, OrdNo = o.OrdNo, Side = o.PS, Inst = o.Inst, Qty = left, Price = price, Time = o.FillTime, Today = true });
                }
            }
            return list;
        }

        private double Last(Instrument i) { return i.Last / i.Scale; }

        private double Loss(Lot l) { return (l.Side == "B" ? Last(l.Inst) - l.Price : l.Price - Last(l.Inst)) * l.Qty * l.Inst.Multiplier; }

        private static string YM(Instrument i) { return i.Year.ToString("D4") + i.Month.ToString("D2"); }

        private static string CP(Instrument i) { return i.Option == 'N' ? "" : i.Option.ToString(); }

        private static string Strike(Instrument i) { return i.Option == 'N' ? "0" : N(i.StrikeValue); }

        private static void E(StringBuilder x, string name, object value)
        {
            string v = value is double ? N((double)value) : Convert.ToString(value, CultureInfo.InvariantCulture);
            x.Append("<" + name + ">" + X(v) + "</" + name + ">");
        }

        public void Answer(HttpListenerContext ctx, string lower)
        {
            var q = ctx.Request.QueryString;
            Session s = Sessions.Find(q["UK"]);
            Account a = s != null ? s.Account : null;
            if (a == null && q["actno"] != null)
                lock (Sessions.Accounts)
                    foreach (Account x in Sessions.Accounts.Values) if (x.ActNo == q["actno"]) a = x;
            StringBuilder r = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><root>");
            if (a == null && !lower.EndsWith("/xml_taxrate.aspx"))
            {
                E(r, "result", "N");
                E(r, "msg", "UK無效, 請重新登入");
            }
            else if (lower.Contains("/foi068"))
                Foi068(r, a, lower.StartsWith("/futureglweb/"));
            else if (lower.EndsWith("/fbtopd.aspx") || lower.EndsWith("/fbtopd_tandem.aspx"))
                OpenLots(r, a, false, "fbtopd");
            else if (lower.EndsWith("/fowopt.aspx"))
                OpenLots(r, a, true, "fowopt");
            else if (lower.EndsWith("/xml_prefbtopd.aspx"))
                Earlier(r, a);
            else if (lower.EndsWith("/mon395_xml_byuk.aspx"))
                Mon395(r, a);
            else if (lower.Contains("/fbscus"))
                Margin(r, a, lower.EndsWith("/fbscus3.aspx"), q["currency"]);
            else
                Fees(r, a, lower);
            r.Append("</root>");
            Log.Write("query", lower + " for " + (a != null ? a.ActNo : "?") + ": " + r.Length + " chars");
            Web.Answer(ctx, 200, "text/xml", r.ToString());
        }

        /// <summary>Positions by commodity: yesterday's open (BSOPT/SSOPT), today's orders (BORD/SORD), fills (BTRD/STRD,
        /// the price as the total of price * lots), offsets (BOST/SOST) and what is open now (BCOPT/SCOPT), market price and
        /// profit. Both the flat form (company, actno at the root) and the grouped one (foi068s) are in the answer.</summary>
        private void Foi068(StringBuilder r, Account a, bool world)
        {
            E(r, "result", "Y");
            E(r, "company", a.Company);
            E(r, "actno", a.ActNo);
            r.Append("<foi068s>");
            E(r, "company", a.Company);
            E(r, "actno", a.ActNo);
            foreach (Book b in Books(a.ActNo))
            {
                if (World(b.Inst) != world) continue;
                int bq = b.OpenQty("B"), sq = b.OpenQty("S");
                double ba = b.OpenAmt("B"), sa = b.OpenAmt("S");
                double bl = 0, sl = 0;
                foreach (Lot l in b.Open) if (l.Side == "B") bl += Loss(l); else sl += Loss(l);
                r.Append("<foi068>");
                E(r, "EXH", b.Inst.OrderExchange); E(r, "COMNO", b.Inst.ID); E(r, "COMYM", YM(b.Inst)); E(r, "CALLPUT", CP(b.Inst));
                E(r, "STKPRC", Strike(b.Inst)); E(r, "MKTPRC", Last(b.Inst)); E(r, "SPREAD", "N");
                E(r, "BSOPTQTY", b.PrevBuy); E(r, "SSOPTQTY", b.PrevSell);
                E(r, "BSOPTPRC", b.PrevBuy > 0 ? b.PrevBuyAmt / b.PrevBuy : 0.0); E(r, "BSOPTPRC2", 0); E(r, "BSOPTPRC3", 1);
                E(r, "SSOPTPRC", b.PrevSell > 0 ? b.PrevSellAmt / b.PrevSell : 0.0); E(r, "SSOPTPRC2", 0); E(r, "SSOPTPRC3", 1);
                E(r, "BORDQTY", b.OrdBuy); E(r, "SORDQTY", b.OrdSell);
                E(r, "BTRDQTY", b.TrdBuy); E(r, "BTRDPRC", b.TrdBuyAmt); E(r, "STRDQTY", b.TrdSell); E(r, "STRDPRC", b.TrdSellAmt);
                E(r, "BTRDQTY2", (double)b.TrdBuy); E(r, "STRDQTY2", (double)b.TrdSell);
                E(r, "BOSTQTY", b.OffBuy); E(r, "SOSTQTY", b.OffSell);
                E(r, "BCOPTQTY", bq); E(r, "SCOPTQTY", sq);
                E(r, "BCOPTPRC", bq > 0 ? ba / bq : 0.0); E(r, "SCOPTPRC", sq > 0 ? sa / sq : 0.0);
                E(r, "BCOPTPRC1", ba); E(r, "BCOPTPRC2", 0); E(r, "BCOPTPRC3", 1);
                E(r, "SCOPTPRC1", sa); E(r, "SCOPTPRC2", 0); E(r, "SCOPTPRC3", 1);
                E(r, "BPRTLOS", Math.Round(bl, 2)); E(r, "SPRTLOS", Math.Round(sl, 2));
                r.Append("</foi068>");
            }
            r.Append("</foi068s>");
        }

        /// <summary>Open lots one by one (未平倉): Taiwan (fbtopd: stkprc, callput, trdprc1) or world (fowopt: stkprice, cp,
        /// trdpre1 and the price as whole + numerator / denominator in trdp1..3).</summary>
        private void OpenLots(StringBuilder r, Account a, bool world, string tag)
        {
            E(r, "result", "Y");
            E(r, "actno", a.ActNo);
            foreach (Book b in Books(a.ActNo))
            {
                if (World(b.Inst) != world) continue;
                foreach (Lot l in b.Open)
                {
                    r.Append("<" + tag + ">");
                    E(r, "ordno", l.OrdNo); E(r, "trddt", l.Time.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
                    E(r, "ps", l.Side); E(r, "qty", l.Qty); E(r, "comno", l.Inst.ID); E(r, "comym", YM(l.Inst));
                    E(r, world ? "stkprice" : "stkprc", Strike(l.Inst)); E(r, world ? "cp" : "callput", CP(l.Inst));
                    E(r, world ? "trdpre1" : "trdprc1", l.Price);
                    if (world) { E(r, "trdp1", l.Price); E(r, "trdp2", 0); E(r, "trdp3", 1); }
                    E(r, "mktpre1", Last(l.Inst)); E(r, "prtlos", Math.Round(Loss(l), 2));
                    r.Append("</" + tag + ">");
                }
            }
        }

        /// <summary>The earlier days' fills still open, Taiwan ones (report history for the report window).</summary>
        private void Earlier(StringBuilder r, Account a)
        {
            E(r, "result", "Y");
            E(r, "actno", a.ActNo);
            foreach (Book b in Books(a.ActNo))
                foreach (Lot l in b.Open)
                {
                    if (l.Today || World(l.Inst)) continue;
                    r.Append("<UserData>");
                    E(r, "ordno", l.OrdNo); E(r, "comno", l.Inst.ID); E(r, "comym", YM(l.Inst)); E(r, "cp", CP(l.Inst));
                    E(r, "stkprice", l.Inst.Option == 'N' ? "" : N(l.Inst.StrikeValue)); E(r, "ps", l.Side);
                    E(r, "OIqty", l.Qty.ToString("D3")); E(r, "excuteprice", l.Price);
                    E(r, "matseqno", l.Time.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
                    E(r, "trddt", l.Time.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                    r.Append("</UserData>");
                }
        }

        /// <summary>MON395: open quantity by commodity (OI "comno|comym|buy|sell") and the open fills of earlier days.</summary>
        private void Mon395(StringBuilder r, Account a)
        {
            E(r, "result", "Y");
            E(r, "actno", a.ActNo);
            List<Book> books = Books(a.ActNo);
            foreach (Book b in books)
            {
                r.Append("<OI>");
                E(r, "value", b.Inst.ID + "|" + YM(b.Inst) + "|" + b.OpenQty("B") + "|" + b.OpenQty("S"));
                r.Append("</OI>");
            }
            int seq = 0;
            foreach (Book b in books)
                foreach (Lot l in b.Open)
                {
                    if (l.Today) continue;
                    r.Append("<MON395>");
                    E(r, "trddt", l.Time.ToString("yyyyMMdd", CultureInfo.InvariantCulture)); E(r, "ordno", l.OrdNo); E(r, "ps", l.Side);
                    E(r, "comno", l.Inst.ID); E(r, "comym", YM(l.Inst)); E(r, "utprice", l.Price); E(r, "qty", l.Qty);
                    E(r, "MAT_SEQNO", (++seq).ToString("D6"));
                    r.Append("</MON395>");
                }
        }

        /// <summary>Equity and margins as the order boxes show them. Taiwan (fbscus3_tandem, fbscus): ntval net equity
        /// (cash + open profit), tmexcess1 the margin of the open positions, tmiamt what is left for new orders, tmmamt the
        /// maintenance margin. World (fbscus3, one currency): ntval and tmiamt in TWD, ntexcess1 and tmmamt in that currency.</summary>
        private void Margin(StringBuilder r, Account a, bool world, string currency)
        {
            if (!world || string.IsNullOrEmpty(currency) || !rates.ContainsKey(currency)) currency = world ? "USD" : "TWD";
            double equity = 0, initial = 0, maint = 0;
            foreach (Book b in Books(a.ActNo))
            {
                if (World(b.Inst) != world) continue;
                double rate = rates.ContainsKey(b.Inst.Currency) ? rates[b.Inst.Currency] : 1;
                bool inCurrency = b.Inst.Currency == currency;
                foreach (Lot l in b.Open)
                {
                    equity += Loss(l) * rate;
                    // an option seller pays margin, a buyer has paid the premium
                    if (b.Inst.Option != 'N' && l.Side == "B") continue;
                    if (inCurrency) { initial += b.Inst.Margin * l.Qty; maint += b.Inst.MaintMargin * l.Qty; }
                }
            }
            foreach (KeyValuePair<string, double> c in cash)
            {
                string[] k = c.Key.Split('|');
                if (k[0] != a.ActNo || (k[1] == "TWD") == world) continue;
                equity += c.Value * (rates.ContainsKey(k[1]) ? rates[k[1]] : 1);
            }
            double rateSel = rates[currency];
            E(r, "result", "Y");
            E(r, "actno", a.ActNo);
            E(r, "currency", currency);
            E(r, "ntval", world ? Math.Round(equity).ToString(CultureInfo.InvariantCulture) : Math.Round(equity).ToString("#,##0", CultureInfo.InvariantCulture));
            if (world)
            {
                E(r, "ntexcess1", Math.Round(initial));
                E(r, "tmiamt", Math.Round(equity - initial * rateSel));
            }
            else
            {
                E(r, "tmexcess1", Math.Round(initial).ToString("#,##0", CultureInfo.InvariantCulture));
                E(r, "tmiamt", Math.Round(equity - initial).ToString("#,##0", CultureInfo.InvariantCulture));
            }
            E(r, "tmmamt", Math.Round(maint));
        }

        /// <summary>Fees per lot by commodity (xml_getfee Taiwan, getfeetax world with the tax flag) and Taiwan tax rates.</summary>
        private void Fees(StringBuilder r, Account a, string lower)
        {
            bool world = lower.EndsWith("/getfeetax.aspx");
            bool rate = lower.EndsWith("/xml_taxrate.aspx");
            E(r, "result", "Y");
            if (a != null) { E(r, "company", a.Company); E(r, "actno", a.ActNo); }
            if (world) { E(r, "taxio", "E"); E(r, "taxrate", 0); }
            r.Append(rate ? "<rate>" : "<fee>");
            HashSet<string> done = new HashSet<string>();
            foreach (Instrument i in market.All)
            {
                if (i.IsStock || World(i) != world || !done.Add(i.ID)) continue;
                E(r, i.ID, rate ? i.TaxRate : i.Fee);
            }
            r.Append(rate ? "</rate>" : "</fee>");
        }
    }
}
