// Stands in for OMSProcess.exe, the local order bridge of the OMS channel (009 SendOrderAPI: TCP to this machine,
// port 11000, text messages ending in '$', fields split by '|'). In: "1|omslogin|pwd|actno|$" login (the OMS login
// the login answer handed out, <OMS><OMSLOGIN>, is the session's UK), "2|omslogin|actno|company|symbol|comym|LMT or
// MKT|price|qty|B or S|mFutures or mOptions|tif..|...|   N|$" order, "3|ordno,ordno|$" cancel, "4|CancelALL|$"
// cancel all, "5|ordno|qty|price|opens|ordtype|$" change. Each is booked through the order book (Reports.Place), so
// the report link sends its rows as for an HTTP order, and answered as SendOrderAPI.reply888Procecss reads it:
// "13|login|$" logged in / "12|login|$" refused, "11|state|market|ordno|symbol|comym|type|ps|price|qty|user|HHmmss|
// code|$" with state osNew, osRejected, osCanceled or osReplaced.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Broker
{
    public class OmsBridge
    {
        private readonly Reports reports;
        private readonly TcpListener listener;

        public OmsBridge(IPAddress host, int port, Reports reports)
        {
            this.reports = reports;
            listener = new TcpListener(host, port);
            listener.Start();
            Log.Write("oms", "OMS bridge on " + host + ":" + port);
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient c = listener.AcceptTcpClient();
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient c)
        {
            string peer = c.Client.RemoteEndPoint.ToString();
            Session s = null;
            Log.Write("oms", "connect " + peer);
            try
            {
                using (c)
                {
                    NetworkStream stream = c.GetStream();
                    StringBuilder pending = new StringBuilder();
                    byte[] buffer = new byte[8192];
                    int n;
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        pending.Append(Encoding.ASCII.GetString(buffer, 0, n));
                        string text = pending.ToString();
                        int end;
                        while ((end = text.IndexOf('$')) >= 0)
                        {
                            string message = text.Substring(0, end);
                            text = text.Substring(end + 1);
                            if (message.Trim() == "") continue;
                            Log.Write("oms", peer + " " + (message.StartsWith("1|") ? "1|(login)" : message));
                            string reply = Handle(message.Split('|'), ref s);
                            byte[] b = Encoding.ASCII.GetBytes(reply);
                            stream.Write(b, 0, b.Length);
                        }
                        pending.Clear().Append(text);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("oms", peer + " " + ex.Message);
            }
            Log.Write("oms", "disconnect " + peer);
        }

        private string Handle(string[] m, ref Session s)
        {
            if (m[0] == "1")
            {
                Session found = Sessions.Find(Field(m, 1));
                string actno = Field(m, 3);
                bool ok = found != null && (actno == found.Account.ActNo || string.Equals(actno, found.UserID, StringComparison.OrdinalIgnoreCase));
                if (ok) s = found;
                Log.Write("oms", "login " + (ok ? found.UserID + " ok" : "refused (actno " + actno + ")"));
                return (ok ? "13|" : "12|") + Field(m, 1) + "|$";
            }
            if (s == null) return Reply("osRejected", new Order { OrdNo = "", ComNo = "", ComYM = "", PS = "", UserID = "" }, "mFutures", 0, "-9");
            if (m[0] == "2") return Place(m, s);
            StringBuilder replies = new StringBuilder();
            if (m[0] == "3")
            {
                foreach (string ordno in Field(m, 1).Split(','))
                    replies.Append(Change(s, ordno.Trim(), "1", null));
            }
            else if (m[0] == "4")
            {
                foreach (Order o in reports.OrdersOf(s.Account.ActNo))
                    if (o.UK == s.UK && o.Remaining > 0) replies.Append(Change(s, o.OrdNo, "1", null));
            }
            else if (m[0] == "5")
            {
                foreach (string ordno in Field(m, 1).Split(','))
                    replies.Append(Change(s, ordno.Trim(), "2", new Dictionary<string, string> { { "newqty", Field(m, 2) }, { "utprice", Field(m, 3) } }));
            }
            return replies.ToString();
        }

        /// <summary>An order message, booked as the order endpoint books an HTTP order.</summary>
        private string Place(string[] m, Session s)
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            f["actno"] = Field(m, 2);
            f["company"] = Field(m, 3);
            string symbol = Field(m, 4);
            bool option = Field(m, 10) == "mOptions";
            string market = option ? "mOptions" : "mFutures";
            // an option's symbol is its code, call/put and strike: TXOC17000
            f["comno"] = option && symbol.Length > 4 ? symbol.Substring(0, 3) : symbol;
            if (option && symbol.Length > 4) { f["cp"] = symbol.Substring(3, 1); f["stkprice"] = symbol.Substring(4); }
            f["comym"] = Field(m, 5);
            f["ordtype"] = Field(m, 6) == "MKT" ? "1" : "2";
            f["utprice"] = Field(m, 6) == "MKT" ? "0" : Field(m, 7);
            f["qty"] = Field(m, 8);
            f["ps"] = Field(m, 9);
            f["exh"] = "TIM";
            for (int i = 11; i < m.Length; i++)
            {
                if (m[i] == "tifROD") f["opens"] = "0";
                else if (m[i] == "tifIOC") f["opens"] = "1";
                else if (m[i] == "tifFOK") f["opens"] = "2";
            }
            Dictionary<string, string> a = reports.Place(s, f);
            string ordno;
            Order o = a.TryGetValue("ordno", out ordno) ? reports.Find(s, ordno) : null;
            if (o == null)
            {
                int qty;
                double price;
                int.TryParse(f["qty"], out qty);
                double.TryParse(f["utprice"], NumberStyles.Float, CultureInfo.InvariantCulture, out price);
                o = new Order { OrdNo = "", ComNo = f["comno"], ComYM = f["comym"], PS = f["ps"], UserID = s.UserID, Price = price,
                    CP = Reports.Get(f, "cp"), StkPrice = Reports.Get(f, "stkprice"), OrdType = f["ordtype"] };
                Log.Write("oms", "refused: " + a["status"]);
                return Reply("osRejected", o, market, qty, a["rtn"]);
            }
            return Reply("osNew", o, market, o.Qty, "");
        }

        /// <summary>A cancel (command 1) or change (command 2) of one order, as the report window's cancel and change.</summary>
        private string Change(Session s, string ordno, string command, Dictionary<string, string> f)
        {
            f = f ?? new Dictionary<string, string>();
            f["command"] = command;
            f["ordno"] = ordno;
            Order o = reports.Find(s, ordno);
            int open = o == null ? 0 : o.Remaining;
            Dictionary<string, string> a = reports.Place(s, f);
            if (o == null) o = new Order { OrdNo = ordno, ComNo = "", ComYM = "", PS = "", UserID = s.UserID };
            string market = o.CP == "" || o.CP == null ? "mFutures" : "mOptions";
            if (a["rtn"] != "1") { Log.Write("oms", ordno + " refused: " + a["status"]); return Reply("osRejected", o, market, 0, a["rtn"]); }
            int reduced;
            return command == "1" ? Reply("osCanceled", o, market, open, "")
                : Reply("osReplaced", o, market, int.TryParse(f["newqty"], out reduced) ? reduced : 0, "");
        }

        /// <summary>"11|state|market|ordno|symbol|comym|LMT/MKT|ps|price|qty|user|HHmmss|code|$"; code: the order book's rtn of a refusal.</summary>
        private static string Reply(string state, Order o, string market, int qty, string code)
        {
            string symbol = o.ComNo;
            if (market == "mOptions")
            {
                // code + strike (5 digits; TEO and GTO 4 and a tenth) + month letter (calls A-L, puts M-X) + year's last digit
                double strike;
                double.TryParse(o.StkPrice, NumberStyles.Float, CultureInfo.InvariantCulture, out strike);
                string k = o.ComNo == "TEO" || o.ComNo == "GTO" ? ((int)Math.Round(strike * 10)).ToString("D5") : ((int)strike).ToString("D5");
                int month = o.ComYM.Length >= 6 ? int.Parse(o.ComYM.Substring(4, 2)) : 1;
                bool call = o.CP == "C" || o.CP == "1";
                symbol = o.ComNo + k + (char)((call ? 'A' : 'M') + month - 1) + (o.ComYM.Length >= 4 ? o.ComYM.Substring(3, 1) : "0");
            }
            string type = o.Price == 0 && o.OrdType != "2" ? "MKT" : "LMT";
            string[] f = { "11", state, market, o.OrdNo, symbol, o.ComYM, type, o.PS, o.Price.ToString("0.####", CultureInfo.InvariantCulture),
                qty.ToString(), o.UserID, DateTime.Now.ToString("HHmmss"), code };
            return string.Join("|", f) + "|$";
        }

        private static string Field(string[] m, int i)
        {
            return i < m.Length ? m[i].Trim() : "";
        }
    }
}
