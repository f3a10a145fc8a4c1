// Stands in for the broker's servers, all on 127.0.0.1 with the ports of Data/Settings.xml: login, orders,
// SOAP and pages (HTTP, Web.cs), quotes (TCP, QuoteServer.cs), reports (TCP, Reports.cs), the OMS order bridge
// (TCP, OmsBridge.cs), NTP (UDP) and SMTP (TCP) below. Start: mono stubs/Broker/bin/Broker.exe [data folder]; it runs until killed or Enter on a console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace Broker
{
    public static class Log
    {
        private static readonly object sync = new object();

        public static void Write(string part, string text)
        {
            lock (sync) Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + part + "] " + text);
        }
    }

    /// <summary>Data/Settings.xml: &lt;Settings&gt;&lt;add key="" value=""/&gt;...</summary>
    public class Settings
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public Settings(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement e in doc.SelectNodes("//add")) values[e.GetAttribute("key")] = e.GetAttribute("value");
        }

        public string Get(string key) { return values[key]; }
        public int Int(string key) { return int.Parse(values[key]); }
        public string Host { get { return Get("Host"); } }
    }

    /// <summary>Stands in for the time servers (011 NTPClient, RobotForm clock sync): answers each NTP request with this machine's time.</summary>
    public class NtpServer
    {
        private static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly UdpClient udp;

        public NtpServer(IPAddress host, int port)
        {
            udp = new UdpClient(new IPEndPoint(host, port));
            Log.Write("ntp", "NTP on " + host + ":" + port);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private static void PutTime(byte[] p, int offset, DateTime utc)
        {
            double ms = (utc - Epoch).TotalMilliseconds;
            ulong seconds = (ulong)(ms / 1000);
            ulong fraction = (ulong)((ms % 1000) * 0x100000000L / 1000);
            for (int i = 0; i < 4; i++)
            {
                p[offset + i] = (byte)(seconds >> (24 - i * 8));
                p[offset + 4 + i] = (byte)(fraction >> (24 - i * 8));
            }
        }

        private void Serve()
        {
            while (true)
            {
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] q = udp.Receive(ref from);
                    DateTime received = DateTime.UtcNow;
                    if (q.Length < 48) continue;
                    byte[] a = new byte[48];
                    int version = (q[0] >> 3) & 7;
                    a[0] = (byte)((version << 3) | 4);   // leap 0, client's version, mode 4 (server)
                    // Stratum 1, the LOCL reference and a leap indicator of 0 are fixed whatever
                    // state the local clock is in, so clients take this machine as a primary
                    // source. A real NTP server sets these fields from its own synchronization.
                    a[1] = 1;                            // stratum 1
                    a[2] = q[2];
                    a[3] = 0xEC;                         // precision
                    Encoding.ASCII.GetBytes("LOCL").CopyTo(a, 12);
                    PutTime(a, 16, received);
                    Array.Copy(q, 40, a, 24, 8);         // originate = the client's transmit time
                    PutTime(a, 32, received);
                    PutTime(a, 40, DateTime.UtcNow);
                    udp.Send(a, a.Length, from);
                    Log.Write("ntp", "time to " + from);
                }
                catch (Exception ex)
                {
                    Log.Write("ntp", ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// Stands in for the mail servers of 003 ErrorReport and 016 Rensaren.Smtp: a plain SMTP dialogue; each mail is
    /// kept under the mail folder as N.eml and its envelope and subject are printed.
    /// </summary>
    public class SmtpServer
    {
        private readonly TcpListener listener;
        private readonly string folder;
        private int count;

        public SmtpServer(IPAddress host, int port, string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
            count = Directory.GetFiles(folder, "*.eml").Length;
            listener = new TcpListener(host, port);
            listener.Start();
            Log.Write("smtp", "SMTP on " + host + ":" + port + ", mails to " + folder);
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

        private static string ReadLine(Stream s, MemoryStream raw)
        {
            MemoryStream line = new MemoryStream();
            int b;
            while ((b = s.ReadByte()) >= 0)
            {
                if (raw != null) raw.WriteByte((byte)b);
                if (b == '\n') break;
                if (b != '\r') line.WriteByte((byte)b);
            }
            if (b < 0 && line.Length == 0) return null;
            return Encoding.ASCII.GetString(line.ToArray());
        }

        private static void Say(Stream s, string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text + "\r\n");
            s.Write(b, 0, b.Length);
        }

        /// <summary>MAIL FROM:&lt;a&gt; and RCPT TO:&lt;a&gt; as the protocol writes them; a bare address is refused.</summary>
        private static bool Bracketed(string line)
        {
            string arg = line.Substring(line.IndexOf(':') + 1).Trim();
            return arg.StartsWith("<") && arg.IndexOf('>') > 0;
        }

        private void Serve(TcpClient c)
        {
            string from = "";
            List<string> to = new List<string>();
            try
            {
                using (c)
                {
                    Stream s = c.GetStream();
                    Say(s, "220 127.0.0.1 broker stand-in SMTP ready");
                    string line;
                    while ((line = ReadLine(s, null)) != null)
                    {
                        string cmd = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                        if (cmd == "HELO") Say(s, "250 127.0.0.1");
                        else if (cmd == "EHLO") { Say(s, "250-127.0.0.1"); Say(s, "250 8BITMIME"); }
                        else if ((cmd == "MAIL" || cmd == "RCPT") && !Bracketed(line)) Say(s, "501 Syntax: the address goes in <>");
                        else if (cmd == "MAIL") { from = line.Substring(line.IndexOf(':') + 1).Trim(); to.Clear(); Say(s, "250 OK"); }
                        else if (cmd == "RCPT") { to.Add(line.Substring(line.IndexOf(':') + 1).Trim()); Say(s, "250 OK"); }
                        else if (cmd == "DATA")
                        {
                            // Only recipients are checked before DATA: a RCPT with no MAIL before
                            // it is accepted and the mail is then kept with an empty sender,
                            // whereas an RFC 5321 server answers 503 to a RCPT that comes before
                            // MAIL.
                            if (to.Count == 0) { Say(s, "503 RCPT first"); continue; }
                            Say(s, "354 End data with <CR><LF>.<CR><LF>");
                            MemoryStream raw = new MemoryStream();
                            string subject = "";
                            while (true)
                            {
                                long start = raw.Length;
                                string l = ReadLine(s, raw);
                                // Body lines are stored as received, so a line the client
                                // dot-stuffed keeps its extra leading dot, unlike an RFC 5321
                                // server, which removes it. A connection that closes before the
                                // lone dot also ends the data here, and the partial mail is still
                                // saved, where a real server drops the transaction.
                                if (l == null || l == ".") { raw.SetLength(start); break; }
                                if (subject == "" && l.StartsWith("Subject:", StringComparison.OrdinalIgnoreCase)) subject = l.Substring(8).Trim();
                            }
                            int n = Interlocked.Increment(ref count);
                            string file = Path.Combine(folder, n + ".eml");
                            File.WriteAllBytes(file, raw.ToArray());
                            Say(s, "250 OK queued as " + n);
                            Log.Write("smtp", "mail " + n + " from " + from + " to " + string.Join(",", to.ToArray()) + " (" + raw.Length + " bytes) -> " + file);
                        }
                        else if (cmd == "RSET") { from = ""; to.Clear(); Say(s, "250 OK"); }
                        else if (cmd == "NOOP") Say(s, "250 OK");
                        else if (cmd == "QUIT") { Say(s, "221 Bye"); break; }
                        else Say(s, "502 Command not implemented");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("smtp", ex.Message);
            }
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            Settings settings = new Settings(Path.Combine(data, "Settings.xml"));
            IPAddress host = IPAddress.Parse(settings.Host);
            if (!IPAddress.IsLoopback(host))
            {
                Console.Error.WriteLine("Host must be a loopback address: " + host);
                return 2;
            }
            Sessions.Load(Path.Combine(data, "Accounts.xml"));
            Market market = new Market(Path.Combine(data, "Commodities.xml"), settings.Int("Seed"));
            int timeSeconds = settings.Int("TimeSeconds");
            new QuoteServer("twfuture", host, settings.Int("TaiwanFuturePort"), market, timeSeconds);
            new QuoteServer("worldfuture", host, settings.Int("WorldFuturePort"), market, timeSeconds);
            new QuoteServer("worldoption", host, settings.Int("WorldOptionPort"), market, timeSeconds);
            new QuoteServer("stock", host, settings.Int("StockPort"), market, timeSeconds);
            List<int> reportPorts = new List<int>();
            foreach (string p in settings.Get("ReportPorts").Split(',')) reportPorts.Add(int.Parse(p.Trim()));
            Reports reports = new Reports(market, host, reportPorts.ToArray(), settings.Int("HeartbeatSeconds"));
            new Web(settings, market, reports, data);
            new OmsBridge(host, settings.Int("OmsPort"), reports);
            new NtpServer(host, settings.Int("NtpPort"));
            string mail = settings.Get("MailFolder");
            new SmtpServer(host, settings.Int("SmtpPort"), Path.IsPathRooted(mail) ? mail : Path.Combine(data, mail));
            int tick = settings.Int("TickMilliseconds");
            Timer ticker = new Timer(_ => { try { market.Step(); } catch (Exception ex) { Log.Write("market", ex.ToString()); } }, null, tick, tick);
            Log.Write("broker", "ready");
            Thread.Sleep(Timeout.Infinite);
            GC.KeepAlive(ticker);
            return 0;
        }
    }
}
