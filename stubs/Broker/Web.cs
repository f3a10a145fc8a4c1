// Stands in for the broker's web servers on one HTTP port: the member login (022 ClientLogin.Login, GET ->
// <LOGIN> XML), the order endpoint (023 TaiwanFutureOrder.SendMessage_http, POST of the order XML -> XML
// answer), the SOAP services (TradeList StockList.asmx, Leader's RobotUpdate, 001 HistoryPrice, OptionPoints,
// FutureDetail), the update files Leader downloads (Data/Update), the order reference XML files (/Data/, from
// 009's Data folder), the risk check, TechLine's history files and plain pages for the web menu items.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace Broker
{
    public class Web
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Settings settings;
        private readonly Market market;
        private readonly Reports reports;
        private readonly Queries queries;
        private readonly string dataDir;
        private readonly string baseUrl;

        public Web(Settings settings, Market market, Reports reports, string dataDir)
        {
            this.settings = settings;
            this.market = market;
            this.reports = reports;
            this.dataDir = dataDir;
            queries = new Queries(market, reports, Path.Combine(dataDir, "Positions.xml"));
            baseUrl = "http://" + settings.Host + ":" + settings.Int("HttpPort") + "/";
            listener.Prefixes.Add(baseUrl);
            // the login on a port of its own: 022 LoadXML leaves each login's response stream open, which holds
            // one of the two connections the client keeps per host and port
            string loginUrl = "http://" + settings.Host + ":" + settings.Int("LoginPort") + "/";
            listener.Prefixes.Add(loginUrl);
            listener.Start();
            Log.Write("web", "HTTP on " + baseUrl + " and " + loginUrl);
            new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            // URLs built from a host alone (TechLine's http://<StockServer>/WebData/TechData/, 001's default service
            // addresses) reach port 80: the same server there too, when this process may bind it
            foreach (string port in settings.Get("ExtraHttpPorts").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                HttpListener extra = new HttpListener();
                extra.Prefixes.Add("http://" + settings.Host + ":" + port.Trim() + "/");
                try
                {
                    extra.Start();
                    Log.Write("web", "HTTP on port " + port.Trim());
                    new Thread(() => Accept(extra)) { IsBackground = true }.Start();
                }
                catch (Exception ex)
                {
                    Log.Write("web", "no HTTP on port " + port.Trim() + ": " + ex.Message);
                }
            }
        }

        private void Accept(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string path = req.Url.AbsolutePath;
            try
            {
                string body = "";
                if (req.HasEntityBody)
                    using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                Log.Write("web", req.HttpMethod + " " + path + (req.Url.Query.Length > 0 ? " " + Mask(req.Url.Query) : ""));
                string lower = path.ToLowerInvariant();
                if (req.HttpMethod == "POST" && lower.EndsWith(".asmx"))
                    Soap(ctx, body);
                else if (req.HttpMethod == "POST")
                    PlaceOrder(ctx, body);
                else if (req.QueryString["USERID"] != null && req.QueryString["USERPSW"] != null)
                    Login(ctx);
                else if (req.QueryString["func"] == "TISC001")
                    RiskCheck(ctx);
                else if (lower.Contains("/techdata/"))
                    TechData(ctx, path);
                else if (lower.StartsWith("/data/"))
                    SendFile(ctx, Path.Combine(Path.Combine(dataDir, "Web"), Path.GetFileName(path)));
                else if (lower.StartsWith("/update/"))
                    SendFile(ctx, Path.Combine(Path.Combine(dataDir, "Update"), Path.GetFileName(path)));
                else if (lower.EndsWith("/getservertime.aspx"))
                    Answer(ctx, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><Date>" + DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) +
                        "</Date><Time>" + DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + "</Time></root>");
                else if (queries.Handles(lower))
                    queries.Answer(ctx, lower);
                else
                    Page(ctx);
            }
            catch (Exception ex)
            {
                Log.Write("web", path + " " + ex);
                try { Answer(ctx, 500, "text/plain", ex.Message); } catch (Exception) { }
            }
        }

        private static string Mask(string query)
        {
            return System.Text.RegularExpressions.Regex.Replace(query, "(PSW=)[^&]*", "$1***");
        }

        internal static void Answer(HttpListenerContext ctx, int status, string type, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.KeepAlive = false;
            ctx.Response.ContentType = type + "; charset=utf-8";
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
            ctx.Response.OutputStream.Close();
        }

        private static string X(string s)
        {
            return SecurityElement(s ?? "");
        }

        private static string SecurityElement(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        // ---------------------------------------------------------------- login

        /// <summary>
        /// ?UserType=F&USERID=&USERPSW=&company=&VirtualIP=&app= [&NEWPSW=]. RESULT 0 with UK, rights and NETWORK when
        /// the password is right; -1 for a wrong password, -2 for an unknown user, -8 when the account must change its
        /// password first (a NEWPSW with the right password makes the change and logs in).
        /// </summary>
        private void Login(HttpListenerContext ctx)
        {
            var q = ctx.Request.QueryString;
            string id = q["USERID"], pwd = q["USERPSW"], newPwd = q["NEWPSW"];
            Account a;
            StringBuilder x = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><LOGIN>");
            lock (Sessions.Accounts)
            {
                if (!Sessions.Accounts.TryGetValue(id, out a))
                {
                    x.Append("<RESULT>-2</RESULT><MESSAGE>無此帳號</MESSAGE><DETAILMESSAGE>USERID " + X(id) + " not found</DETAILMESSAGE></LOGIN>");
                    Log.Write("login", id + " unknown");
                    Answer(ctx, 200, "text/xml", x.ToString());
                    return;
                }
                if (a.Password != pwd)
                {
                    a.ErrTimes++;
                    x.Append("<RESULT>-1</RESULT><MESSAGE>密碼錯誤</MESSAGE><ERRTIMES>" + a.ErrTimes + "</ERRTIMES></LOGIN>");
                    Log.Write("login", id + " wrong password (" + a.ErrTimes + ")");
                    Answer(ctx, 200, "text/xml", x.ToString());
                    return;
                }
                if (a.ForceChange && string.IsNullOrEmpty(newPwd))
                {
                    x.Append("<RESULT>-8</RESULT><MESSAGE>首次登入請變更密碼</MESSAGE></LOGIN>");
                    Log.Write("login", id + " must change the password");
                    Answer(ctx, 200, "text/xml", x.ToString());
                    return;
                }
                if (!string.IsNullOrEmpty(newPwd))
                {
                    a.Password = newPwd;
                    a.ForceChange = false;
                    Log.Write("login", id + " password changed");
                }
                a.ErrTimes = 0;
            }
            Session s = Sessions.Open(a);
            // the session's user is the id it logged in with: the reports carry it, and the client takes it for the account
            s.UserID = id;
            Log.Write("login", id + " UK " + s.UK);
            x.Append("<RESULT>0</RESULT><MESSAGE>登入成功</MESSAGE>");
            x.Append("<UK>" + s.UK + "</UK><USERID>" + X(id) + "</USERID><IDNO>" + X(a.IDNO) + "</IDNO>");
            x.Append("<USERNAME>" + X(a.UserName) + "</USERNAME><COMPANY>" + X(a.Company) + "</COMPANY><ACTNO>" + X(a.ActNo) + "</ACTNO><ACTRIGHT>" + X(a.ActRight) + "</ACTRIGHT>");
            x.Append("<USERTYPE>" + X(a.UserType) + "</USERTYPE><CUSTCLASS>" + X(a.CustClass) + "</CUSTCLASS><ERRTIMES>0</ERRTIMES>");
            x.Append("<SESSIONID>" + s.UK + "</SESSIONID><CASTATUS>" + X(a.CAStatus) + "</CASTATUS><CHECKCA>" + X(a.CheckCA) + "</CHECKCA>");
            x.Append("<CAEXPIREDATE>" + X(a.CAExpireDate) + "</CAEXPIREDATE><LOGINTIME>" + s.LoginTime.ToString("yyyy/MM/dd HH:mm:ss") + "</LOGINTIME>");
            x.Append("<MKTFLAG>" + X(a.MktFlag) + "</MKTFLAG><STPFLAG>" + X(a.StpFlag) + "</STPFLAG>");
            x.Append("<SPECFUNCLIST>" + X(a.Rights) + "</SPECFUNCLIST>");
            // an account with the OMS order right (1009, SpeedyVIP) gets its OMS login: the session's key, which the
            // OMS bridge (OmsBridge.cs) takes for the session
            if (Array.IndexOf(a.Rights.Split(';'), "1009|1") >= 0)
                x.Append("<OMS><OMSLOGIN>" + s.UK + "</OMSLOGIN></OMS>");
            string h = settings.Host;
            x.Append("<NETWORK>");
            x.Append("<STOCKSERVER_IP>" + h + "</STOCKSERVER_IP><STOCKSERVER_PORT>" + settings.Int("StockPort") + "</STOCKSERVER_PORT>");
            x.Append("<TAIWANFUTURESERVER_IP>" + h + "</TAIWANFUTURESERVER_IP><TAIWANFUTURESERVER_PORT>" + settings.Int("TaiwanFuturePort") + "</TAIWANFUTURESERVER_PORT>");
            x.Append("<WORLDFUTURESERVER_IP>" + h + "</WORLDFUTURESERVER_IP><WORLDFUTURESERVER_PORT>" + settings.Int("WorldFuturePort") + "</WORLDFUTURESERVER_PORT>");
            x.Append("<WORLDOPTIONSERVER_IP>" + h + "</WORLDOPTIONSERVER_IP><WORLDOPTIONSERVER_PORT>" + settings.Int("WorldOptionPort") + "</WORLDOPTIONSERVER_PORT>");
            x.Append("<REPORTSERVER_IP>" + h + "</REPORTSERVER_IP><REPORTSERVER_PORT_LIST>" + settings.Get("ReportPorts") + "</REPORTSERVER_PORT_LIST>");
            x.Append("<ORDERSERVER_IP>" + h + "</ORDERSERVER_IP>");
            x.Append("</NETWORK></LOGIN>");
            Answer(ctx, 200, "text/xml", x.ToString());
        }

        // ---------------------------------------------------------------- orders

        /// <summary>
        /// POST of &lt;root&gt;&lt;content&gt;&lt;fotord|...&gt;fields&lt;/...&gt;&lt;/content&gt;&lt;sign&gt;...&lt;/root&gt; with UK in the query.
        /// Answers &lt;root&gt; with UK, ordno, rtn ("1" taken), status and the order's fields. A batch (several
        /// elements in content, as 全刪 sends) books each of them; the answer carries the first.
        /// </summary>
        private void PlaceOrder(HttpListenerContext ctx, string body)
        {
            string uk = ctx.Request.QueryString["UK"];
            Session s = Sessions.Find(uk);
            List<Dictionary<string, string>> orders = new List<Dictionary<string, string>>();
            Dictionary<string, string> a;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(body);
                foreach (XmlNode order in doc.SelectNodes("/root/content/*"))
                {
                    Dictionary<string, string> fields = new Dictionary<string, string>();
                    foreach (XmlNode n in order.ChildNodes)
                        if (n.NodeType == XmlNodeType.Element && !fields.ContainsKey(n.Name)) fields[n.Name] = n.InnerText;
                    if (fields.Count > 0) orders.Add(fields);
                }
            }
            catch (XmlException ex)
            {
                Log.Write("order", "not XML: " + ex.Message);
            }
            Dictionary<string, string> f = orders.Count > 0 ? orders[0] : new Dictionary<string, string>();
            if (s == null)
                a = new Dictionary<string, string> { { "rtn", "-9" }, { "status", "UK無效, 請重新登入" } };
            else if (f.Count == 0)
                a = new Dictionary<string, string> { { "rtn", "-3" }, { "status", "委託內容錯誤" } };
            else
            {
                a = reports.Place(s, f);
                for (int i = 1; i < orders.Count; i++) reports.Place(s, orders[i]);
            }
            StringBuilder x = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><root>");
            x.Append("<UK>" + X(uk) + "</UK><ORD01>" + X(ctx.Request.Url.AbsolutePath) + "</ORD01>");
            foreach (string k in new string[] { "actno", "actname", "ordtype", "comno", "qty", "utprice", "exh", "comtype", "stkprice", "company", "orddt" })
                if (f.ContainsKey(k)) x.Append("<" + k + ">" + X(f[k]) + "</" + k + ">");
            foreach (KeyValuePair<string, string> kv in a) x.Append("<" + kv.Key + ">" + X(kv.Value) + "</" + kv.Key + ">");
            x.Append("<rectime>" + DateTime.Now.ToString("HH:mm:ss") + "</rectime></root>");
            Answer(ctx, 200, "text/xml", x.ToString());
        }

        // ---------------------------------------------------------------- risk check

        /// <summary>
        /// The order risk check (009 RMCheck.CheckOrderRight_TISC001): rtn 0 when the account exists (the order boxes send
        /// the account number; Robot's own orders the login's user id cut as its code cuts it: the first 7 characters,
        /// none when it is shorter), the commodity is listed and the quantity is between 1 and MaxOrderQty; otherwise rtn 1 and the reason in msg.
        /// </summary>
        private void RiskCheck(HttpListenerContext ctx)
        {
            var q = ctx.Request.QueryString;
            string reason = null;
            bool account = false;
            lock (Sessions.Accounts)
                foreach (Account a in Sessions.Accounts.Values)
                    if (a.ActNo == q["account"] || string.Equals(a.UserID, q["account"], StringComparison.OrdinalIgnoreCase)
                        || (a.UserID.Length >= 7 ? a.UserID.Substring(0, 7) : "") == q["account"]) account = true;
            int qty;
            if (!account) reason = "帳號不存在";
            else if (market.FindID((q["product_id"] ?? "").Trim()) == null) reason = "無此商品";
            else if (!int.TryParse(q["qty"], out qty) || qty < 1 || qty > settings.Int("MaxOrderQty")) reason = "口數超過風控上限";
            Log.Write("risk", q["account"] + " " + q["product_id"] + " " + q["qty"] + " -> " + (reason ?? "ok"));
            Answer(ctx, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><rtn>" + (reason == null ? "0" : "1") + "</rtn><msg>" + X(reason ?? "") + "</msg></root>");
        }

        // ---------------------------------------------------------------- TechLine history files

        /// <summary>
        /// 019 PowClass history files: {""|FU_|SP_}{M|W|D|T}/{M|W|D|T}{code}.dt1|.dta, code "EXCH_ID_OPT_YEAR_MONTH_STRIKE"
        /// (month 99 = nearest month) or the stock id. Header (8 bytes, big-endian): size, base year, old-data flag, 0,
        /// price type 0 (floats), volume type 0 (int); then per bar: date (years after the base year, month, day in 16
        /// bits), hour and minute (futures, and minute files), reference, open, high, low, close (floats), volume (int).
        /// </summary>
        private void TechData(HttpListenerContext ctx, string path)
        {
            string file = Path.GetFileName(path);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string dir = Path.GetFileName(Path.GetDirectoryName(path)).ToUpperInvariant();
            if ((ext != ".dt1" && ext != ".dta") || file.Length < 2) { Answer(ctx, 404, "text/plain", "no file " + file); return; }
            char type = dir.Length > 0 ? dir[dir.Length - 1] : 'D';
            Instrument i = FromCode(Path.GetFileNameWithoutExtension(file).Substring(1));
            if (i == null) { Answer(ctx, 404, "text/plain", "no commodity " + file); return; }
            const int baseYear = 1970;
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            Action<int, int> be16 = (v, _) => { w.Write((byte)(v >> 8)); w.Write((byte)v); };
            Action<float> bef = v => { byte[] b = BitConverter.GetBytes(v); Array.Reverse(b); w.Write(b); };
            Action<int> be32 = v => { byte[] b = BitConverter.GetBytes(v); Array.Reverse(b); w.Write(b); };
            be16(8, 0); be16(baseYear, 0);
            w.Write((byte)0); w.Write((byte)0); w.Write((byte)0); w.Write((byte)0);
            bool hm = !i.IsStock || type == 'T';
            foreach (double[] bar in Bars(i, type, ext == ".dta" ? 10 : 1))
            {
                DateTime d = DateTime.FromOADate(bar[0]);
                be16(((d.Year - baseYear) << 9) | (d.Month << 5) | d.Day, 0);
                if (hm) { w.Write((byte)d.Hour); w.Write((byte)d.Minute); }
                for (int n = 1; n <= 5; n++) bef((float)bar[n]);
                be32((int)bar[6]);
            }
            w.Flush();
            byte[] data = ms.ToArray();
            ctx.Response.ContentType = "application/octet-stream";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.OutputStream.Close();
        }

        private Instrument FromCode(string code)
        {
            string[] p = code.Split('_');
            if (p.Length < 6) return market.FindStock(code);
            char opt = p[2].Length > 0 ? p[2][0] : 'N';
            int year, month, strike;
            int.TryParse(p[3], out year); int.TryParse(p[4], out month); int.TryParse(p[5], out strike);
            Instrument best = null;
            foreach (Instrument i in market.All)
            {
                if (i.Exchange != p[0] || i.ID != p[1] || i.Option != (opt == ' ' ? 'N' : opt)) continue;
                if (opt != 'N' && i.Strike != strike && Math.Abs(i.StrikeValue - strike) > 1e-6) continue;
                if (month == 99 || month == 0) { if (best == null || i.Year * 12 + i.Month < best.Year * 12 + best.Month) best = i; }
                else if (i.Month == month && (i.Year == year || i.KeyYear == year % 10)) return i;
            }
            return best;
        }

        /// <summary>Bars oldest first: OADate, reference, open, high, low, close, volume. D/W/M from the daily history, T from
        /// the ticks before the trade date (none: today's come with the K-line request; a file that holds the chart's
        /// date tells 019 PowClass the day is over, and it then takes no live bars).</summary>
        private List<double[]> Bars(Instrument i, char type, int minutes)
        {
            List<double[]> bars = new List<double[]>();
            if (type == 'T')
            {
                lock (market.Sync)
                {
                    double[] bar = null;
                    double prev = i.Ref / i.Scale;
                    foreach (Tick t in i.Ticks)
                    {
                        if (t.Time.Date >= market.TradeDate) continue;
                        DateTime slot = t.Time.Date.AddMinutes((int)(t.Time.TimeOfDay.TotalMinutes / minutes) * minutes);
                        double price = t.Price / i.Scale;
                        if (bar == null || bar[0] != slot.ToOADate())
                        {
                            if (bar != null) { bars.Add(bar); prev = bar[5]; }
                            bar = new double[] { slot.ToOADate(), prev, price, price, price, price, 0 };
                        }
                        bar[3] = Math.Max(bar[3], price); bar[4] = Math.Min(bar[4], price); bar[5] = price; bar[6] += t.Qty;
                    }
                    if (bar != null) bars.Add(bar);
                }
                return bars;
            }
            double[] closes = market.History(i, 250);
            Random r = new Random(i.Seed + 1);
            DateTime day = DateTime.Today;
            List<double[]> days = new List<double[]>();
            for (int n = 0; n < closes.Length - 1; n++)
            {
                do day = day.AddDays(-1); while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday);
                double close = closes[n], open = closes[n + 1];
                double spread = Math.Abs(close - open) + close * 0.003 * r.NextDouble();
                DateTime at = day.AddHours(i.CloseHHMM / 100).AddMinutes(i.CloseHHMM % 100);
                days.Insert(0, new double[] { at.ToOADate(), open, open, Math.Max(open, close) + spread / 2, Math.Min(open, close) - spread / 2, close, 1000 + r.Next(100000) });
            }
            if (type == 'D') return days;
            foreach (double[] d in days)
            {
                DateTime at = DateTime.FromOADate(d[0]);
                double[] last = bars.Count > 0 ? bars[bars.Count - 1] : null;
                DateTime lastAt = last == null ? DateTime.MinValue : DateTime.FromOADate(last[0]);
                bool same = last != null && (type == 'M' ? lastAt.Month == at.Month && lastAt.Year == at.Year
                    : (at - lastAt).TotalDays < 7 && at.DayOfWeek > lastAt.DayOfWeek);
                if (!same) { bars.Add((double[])d.Clone()); continue; }
                last[0] = d[0]; last[3] = Math.Max(last[3], d[3]); last[4] = Math.Min(last[4], d[4]); last[5] = d[5]; last[6] += d[6];
            }
            return bars;
        }

        // ---------------------------------------------------------------- files and pages

        private void SendFile(HttpListenerContext ctx, string file)
        {
            if (!File.Exists(file)) { Answer(ctx, 404, "text/plain", "no file " + Path.GetFileName(file)); return; }
            byte[] b = File.ReadAllBytes(file);
            ctx.Response.ContentType = "application/octet-stream";
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
            ctx.Response.OutputStream.Close();
        }

        /// <summary>A plain page for the web menu items: names the page asked for, its parameters and the session's user.</summary>
        private void Page(HttpListenerContext ctx)
        {
            var q = ctx.Request.QueryString;
            Session s = Sessions.Find(q["UK"]);
            StringBuilder h = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + X(ctx.Request.Url.AbsolutePath) + "</title></head><body>");
            h.Append("<h3>" + X(ctx.Request.Url.AbsolutePath) + "</h3>");
            if (s != null) h.Append("<p>" + X(s.Account.UserName) + " (" + X(s.UserID) + ", " + X(s.Account.ActNo) + ")</p>");
            h.Append("<table border=\"1\">");
            foreach (string k in q.AllKeys)
                if (k != null && !k.ToUpperInvariant().Contains("PSW")) h.Append("<tr><td>" + X(k) + "</td><td>" + X(q[k]) + "</td></tr>");
            h.Append("</table><p>" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "</p></body></html>");
            Answer(ctx, 200, "text/html", h.ToString());
        }

        // ---------------------------------------------------------------- SOAP

        private void Soap(HttpListenerContext ctx, string body)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(body);
            XmlElement call = null;
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                if (n.LocalName == "Body")
                    foreach (XmlNode m in n.ChildNodes)
                        if (m.NodeType == XmlNodeType.Element) { call = (XmlElement)m; break; }
            if (call == null) { Answer(ctx, 400, "text/plain", "no SOAP body"); return; }
            Dictionary<string, string> args = new Dictionary<string, string>();
            foreach (XmlNode n in call.ChildNodes)
                if (n.NodeType == XmlNodeType.Element) args[n.LocalName] = n.InnerText;
            string op = call.LocalName;
            Log.Write("soap", ctx.Request.Url.AbsolutePath + " " + op);
            StringBuilder inner = new StringBuilder();
            switch (op)
            {
                case "getStockList": Result(inner, op, ListOf("Stock_Taiwan")); break;
                case "getStockIndexList": Result(inner, op, ListOf("StockIndex_Taiwan")); break;
                case "getTaiwanFutureList": Result(inner, op, ListOf("Future_Taiwan")); break;
                case "getWorldFutureList": Result(inner, op, ListOf("Future_Global")); break;
                case "getCommodityList":
                    {
                        // (Market market, byte[] sha1 of the caller's list XML, bool reGenerate, ref bool hashChanged), read in order
                        List<string> v = new List<string>(args.Values);
                        DataSet ds = ListOf(v.Count > 0 ? v[0] : "Future_Taiwan");
                        byte[] ours = new SHA1Managed().ComputeHash(Encoding.Default.GetBytes(ds.GetXml()));
                        bool changed = (v.Count > 2 && v[2] == "true") || v.Count < 2 || v[1] != Convert.ToBase64String(ours);
                        Result(inner, op, changed ? ds : null);
                        inner.Append("<hashChanged>" + (changed ? "true" : "false") + "</hashChanged>");
                        break;
                    }
                case "Hello": Result(inner, op, "Hello"); break;
                case "getRobotUpdateHelp": Result(inner, op, UpdateHelp(Arg(args, "Number", ""))); break;
                case "GetRobotUpdateDataSet": Result(inner, op, UpdateFiles(Arg(args, "Number", ""))); break;
                case "getFutureAverageList": Result(inner, op, HistoryOf(Arg(args, "sFutureKey", ""))); break;
                case "getStockWeightedAverageList": Result(inner, op, HistoryOf("," + Arg(args, "code", "") + ",,,,")); break;
                case "getTaiwanStockWeightedAverageList": Result(inner, op, HistoryOf(",I1001,,,,")); break;
                case "GetTaiwanFutureHistoricalVolatility": Result(inner, op, Volatility(",FITX,,,,")); break;
                case "GetOptionStockHistoricalVolatility": Result(inner, op, Volatility("," + Arg(args, "code", "") + ",,,,")); break;
                case "getOpenInterest":
                case "getFutureOpenInterestYesterday":
                    Result(inner, op, OpenInterest(Arg(args, "commodityID", ""), int.Parse(Arg(args, "year", "0")), int.Parse(Arg(args, "month", "0")), op != "getOpenInterest"));
                    break;
                default:
                    Fault(ctx, "Server did not recognize the value of HTTP Header SOAPAction: " + op);
                    return;
            }
            string env = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" +
                "<" + op + "Response xmlns=\"" + call.NamespaceURI + "\">" + inner + "</" + op + "Response></soap:Body></soap:Envelope>";
            Answer(ctx, 200, "text/xml", env);
        }

        private static void Fault(HttpListenerContext ctx, string message)
        {
            Answer(ctx, 500, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + X(message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
        }

        private static string Arg(Dictionary<string, string> args, string name, string def)
        {
            string v;
            return args.TryGetValue(name, out v) ? v : def;
        }

        /// <summary>A result element: a DataSet as schema + diffgram (what the SOAP client's DataSet reads), else text; null leaves it out.</summary>
        private static void Result(StringBuilder sb, string op, object value)
        {
            if (value == null) return;
            sb.Append("<" + op + "Result>");
            DataSet ds = value as DataSet;
            if (ds != null)
            {
                StringWriter schema = new StringWriter(), diffgram = new StringWriter();
                ds.WriteXmlSchema(schema);
                ds.AcceptChanges();
                ds.WriteXml(diffgram, XmlWriteMode.DiffGram);
                // the rows are in no namespace, not in the response element's
                diffgram.GetStringBuilder().Replace("<" + ds.DataSetName + ">", "<" + ds.DataSetName + " xmlns=\"\">");
                foreach (StringWriter part in new StringWriter[] { schema, diffgram })
                    sb.Append(System.Text.RegularExpressions.Regex.Replace(part.ToString(), @"^\s*<\?xml[^>]*\?>", ""));
            }
            else if (value is double)
                sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
            else
                sb.Append(X(value.ToString()));
            sb.Append("</" + op + "Result>");
        }

        /// <summary>The commodity list of one market (TradeList Market names), built from the commodities file.</summary>
        private DataSet ListOf(string mkt)
        {
            DataSet ds = new DataSet("NewDataSet");
            DataTable t;
            int rank = 0;
            if (mkt == "Stock_Taiwan" || mkt == "StockIndex_Taiwan")
            {
                // the columns the client reads by name (stockcode, stockname, GroupSortName, GroupName, MasterGroupCode) and
                // by place (0 code, 1 name, 3 group code, 6 group name); a second table lists the groups (3 group name)
                bool stocks = mkt == "Stock_Taiwan";
                string sortName = stocks ? "上市分類" : "加權指數";
                t = ds.Tables.Add(stocks ? "StockInfo" : "StockIndex");
                foreach (string c in new string[] { "stockcode", "stockname", "GroupSortName", "MasterGroupCode", "GroupCode", "Market", "GroupName" })
                    t.Columns.Add(c);
                DataTable g = ds.Tables.Add(stocks ? "StockGroup" : "StockIndexGroup");
                foreach (string c in new string[] { "MasterGroupCode", "GroupCode", "GroupSortName", "GroupName" })
                    g.Columns.Add(c);
                HashSet<string> groups = new HashSet<string>();
                foreach (Instrument i in market.All)
                    if (i.Market == (stocks ? "Stock" : "StockIndex"))
                    {
                        string code = i.GroupCode != "" ? i.GroupCode : "00", name = i.Group != "" ? i.Group : sortName;
                        t.Rows.Add(i.ID, i.Name, sortName, code, code, i.Market, name);
                        if (groups.Add(code)) g.Rows.Add(code, code, sortName, name);
                    }
                return ds;
            }
            t = ds.Tables.Add(mkt == "Future_Global" ? "WorldFuture" : "TaiwanFuture");
            // SettlementY is the year byte of the quote key (the last digit of the year; above 9 for spreads); CommType 0
            // an index or commodity contract, 1 a stock future (QuotationBoardList's market filters); fenreno_exh and
            // fenreno_code the exchange and commodity as the order pages name them; Org_FutureName the contract's name;
            // rank the row's place as a number (the client sorts on it: its own rank column is Int32, RobotForm.DataAndToolBar.cs)
            // the first seven by place as SetupOptionalForm and SetupAlarmCollectForm read them: ExchangeID, CommodityID,
            // Options, SettlementY, SettlementM, StrikePrice, name; eng_FutureName and FutureFullName the names the
            // watch-list and alarm dialogs' search reads
            foreach (string c in new string[] { "ExchangeID", "CommodityID", "Options", "SettlementY", "SettlementM", "StrikePrice", "FutureName", "Org_FutureName", "CommType", "rank", "Spot_exh", "Spot_code", "fenreno_exh", "fenreno_code", "eng_FutureName", "FutureFullName" })
                t.Columns.Add(c, c == "rank" ? typeof(int) : typeof(string));
            foreach (Instrument i in market.All)
            {
                bool world = i.Market == "WorldFuture" || i.Market == "WorldOption";
                if (i.IsStock || world != (mkt == "Future_Global")) continue;
                t.Rows.Add(i.Exchange, i.ID, i.Option.ToString(), i.KeyYear.ToString(), i.Month.ToString(),
                    i.StrikeValue.ToString(CultureInfo.InvariantCulture), i.Name, i.HeadName, "0", rank++,
                    i.Underlying != null ? i.Underlying.Exchange : "", i.Underlying != null ? i.Underlying.ID : "", i.OrderExchange, i.ID, i.ID, i.Name);
            }
            return ds;
        }

        private Instrument FromKey(string key)
        {
            // ",I1001,,,," : exchange, commodity, year, month, option, strike
            string[] p = key.Split(',');
            string id = p.Length > 1 ? p[1].Trim() : key.Trim();
            return market.FindID(id);
        }

        /// <summary>Daily closes, newest first (columns currindex and dealprice), from the commodity's history.</summary>
        private DataSet HistoryOf(string key)
        {
            Instrument i = FromKey(key);
            DataSet ds = new DataSet("NewDataSet");
            DataTable t = ds.Tables.Add("HistoryPrice");
            t.Columns.Add("tradedate"); t.Columns.Add("currindex", typeof(double)); t.Columns.Add("dealprice", typeof(double));
            if (i == null) return ds;
            double[] closes = market.History(i, 60);
            DateTime d = DateTime.Today;
            for (int n = 0; n < closes.Length; n++)
            {
                do d = d.AddDays(-1); while (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday);
                t.Rows.Add(d.ToString("yyyy/MM/dd"), closes[n], closes[n]);
            }
            return ds;
        }

        /// <summary>Annualised standard deviation of the daily log returns of the last 30 days.</summary>
        private object Volatility(string key)
        {
            Instrument i = FromKey(key);
            if (i == null) return 0.0;
            double[] c = market.History(i, 31);
            double sum = 0, sq = 0;
            for (int n = 0; n < 30; n++) { double r = Math.Log(c[n] / c[n + 1]); sum += r; sq += r * r; }
            double mean = sum / 30;
            return Math.Sqrt((sq / 30 - mean * mean) * 252);
        }

        /// <summary>Open interest of the calls and puts of one month: totals, put/call ratio and averages (getOpenInterest);
        /// yesterday's (getFutureOpenInterestYesterday, all of whose callers go through 001 PowerOI) one row a strike and
        /// side: StrikePrice, Options, DeltaOI (the day's change) and PowerOI (that change over the open interest).</summary>
        private DataSet OpenInterest(string id, int year, int month, bool yesterday)
        {
            long calls = 0, puts = 0;
            int nc = 0, np = 0;
            DataSet ds = new DataSet("NewDataSet");
            DataTable s = new DataTable("PowerOI");
            s.Columns.Add("StrikePrice", typeof(float)); s.Columns.Add("Options"); s.Columns.Add("DeltaOI", typeof(int)); s.Columns.Add("PowerOI", typeof(float));
            foreach (Instrument i in market.All)
                if (i.ID == id && i.Option != 'N' && (year == 0 || i.Year == year || i.KeyYear == year % 10) && (month == 0 || i.Month == month))
                {
                    int oi = yesterday ? i.OpenInterest : i.OpenInterest + i.TotalQty, delta = new Random(i.Seed).Next(-oi / 10, oi / 10 + 1);
                    if (i.Option == 'C') { calls += oi; nc++; } else { puts += oi; np++; }
                    s.Rows.Add((float)i.StrikeValue, i.Option.ToString(), delta, oi == 0 ? 0f : (float)delta / oi);
                }
            if (yesterday) { ds.Tables.Add(s); return ds; }
            DataTable t = ds.Tables.Add("OpenInterest");
            t.Columns.Add("BuyTotalOI", typeof(int)); t.Columns.Add("SellTotalOI", typeof(int)); t.Columns.Add("PdivideC", typeof(float));
            t.Columns.Add("BuyAvgOI", typeof(float)); t.Columns.Add("SellAvgOI", typeof(float));
            t.Rows.Add((int)calls, (int)puts, calls == 0 ? 0f : (float)puts / calls, nc == 0 ? 0f : (float)calls / nc, np == 0 ? 0f : (float)puts / np);
            return ds;
        }

        // ---------------------------------------------------------------- RobotUpdate

        private XmlElement UpdateList()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dataDir, "RobotUpdate.xml"));
            return doc.DocumentElement;
        }

        private static int CompareVersion(string a, string b)
        {
            Version va, vb;
            if (Version.TryParse(a, out va) && Version.TryParse(b, out vb)) return va.CompareTo(vb);
            return string.CompareOrdinal(a, b);
        }

        /// <summary>The update notes when the caller's version is older than the newest one; null when it is current.</summary>
        private string UpdateHelp(string number)
        {
            XmlElement u = UpdateList();
            if (CompareVersion(number, u.GetAttribute("Version")) >= 0) return null;
            return u.GetAttribute("Help");
        }

        /// <summary>The files of the newest version: Name, Path, Date, Size, Version, DownloadURL (size and date from the file itself).</summary>
        private DataSet UpdateFiles(string number)
        {
            XmlElement u = UpdateList();
            DataSet ds = new DataSet("NewDataSet");
            DataTable t = ds.Tables.Add("RobotUpdate");
            foreach (string c in new string[] { "Name", "Path", "Date", "Size", "Version", "DownloadURL" }) t.Columns.Add(c);
            if (CompareVersion(number, u.GetAttribute("Version")) >= 0) return ds;
            foreach (XmlElement f in u.SelectNodes("File"))
            {
                FileInfo fi = new FileInfo(Path.Combine(Path.Combine(dataDir, "Update"), f.GetAttribute("Name")));
                if (!fi.Exists) { Log.Write("soap", "update file missing: " + fi.Name); continue; }
                t.Rows.Add(f.GetAttribute("Name"), f.GetAttribute("Path"), fi.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture),
                    fi.Length.ToString(), f.GetAttribute("Version"), baseUrl + "Update/" + Uri.EscapeDataString(f.GetAttribute("Name")));
            }
            return ds;
        }
    }
}
