using System;
using System.IO;
using System.Threading;
using DALREBEX.Quote;
using Jalnotec.Stocks;
using PacketFormat.Define.Response;
using Xunit;

namespace Tests
{
    // 013 tickNow, the quote link of the flash ladders: on connect it logs in (0x60) and asks for the
    // wave of its board (0xFA with a request id); the 0xFB head and 0xFC best five that come back with
    // that id are decoded onto the board and raised, those of an older request are dropped. The test
    // plays the quote server's end with the bytes stubs/Broker/Frames.cs sends.
    public class TicknowTests
    {
        // Frames.WaveHead: 81 bytes
        internal static byte[] WaveHead(byte id, int refPrice)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((byte)0xFB); w.Write(id);
            w.Write(refPrice); w.Write((byte)0); w.Write(20270105);
            w.Write(new byte[] { 8, 45, 13, 45, 13, 45, 13, 45 });
            byte[] name = new byte[20];
            System.Text.Encoding.Unicode.GetBytes("臺股期貨").CopyTo(name, 0);
            w.Write(name);
            w.Write(refPrice + refPrice / 10); w.Write(refPrice - refPrice / 10);   // up / down limits
            w.Write(refPrice); w.Write(85000); w.Write(refPrice); w.Write(1);     // settlement, OI, last, tick
            w.Write(refPrice + 20); w.Write(refPrice - 20);                       // high / low
            w.Write((byte)0); w.Write((byte)0);                                   // fix point, denominator
            w.Write(refPrice - 5);                                                // open
            w.Write(new byte[] { 13, 45, 13, 45 });
            return m.ToArray();
        }

        // Frames.WaveNow: 123 bytes, best bid `bid` and best ask `ask`, one tick apart per level
        internal static byte[] WaveNow(byte id, int bid, int ask)
        {
            byte[] p = new byte[123];
            p[0] = 0xFC; p[1] = id; p[2] = 9; p[3] = 5;
            for (int n = 0; n < 5; n++)
            {
                BitConverter.GetBytes(bid - n).CopyTo(p, 6 + n * 4);
                BitConverter.GetBytes(10 + n * 3).CopyTo(p, 26 + n * 4);
                BitConverter.GetBytes(ask + n).CopyTo(p, 46 + n * 4);
                BitConverter.GetBytes(12 + n * 2).CopyTo(p, 66 + n * 4);
            }
            return p;
        }

        // Frames.KLine: 13 bytes, one trade
        internal static byte[] Trade(byte id, DateTime t, int price, int qty)
        {
            byte[] p = new byte[13];
            p[0] = 0xF9; p[1] = id; p[2] = (byte)t.Hour; p[3] = (byte)t.Minute; p[4] = (byte)t.Second;
            BitConverter.GetBytes(price).CopyTo(p, 5);
            BitConverter.GetBytes(qty).CopyTo(p, 9);
            return p;
        }

        // Reads the login and the wave request the link sends on connect; gives the request id.
        internal static byte Subscribed(ReportLink link)
        {
            link.Accept();
            byte[] login = link.Read();
            Assert.Equal(0x60, login[0]);
            byte[] ask = link.Read();
            Assert.Equal(0xFA, ask[0]);
            return ask[24];
        }

        [Fact]
        public void HeadAndBestFiveOfItsOwnRequestAreDecoded()
        {
            QuotationBoard qb = new QuotationBoard();
            qb.AddFutureKey("TIM", "FITX", "N", "2027", "09", "0");
            using (ReportLink link = new ReportLink())
            {
                tickNow quote = new tickNow(qb, "session-key");
                quote.Account = "Price5";
                quote.TaiwanFutureServer_IP = "127.0.0.1";
                quote.TaiwanFutureServer_PORT = link.Port;
                User_Wave_Head head = null;
                User_Wave_Now now = null;
                AutoResetEvent arrived = new AutoResetEvent(false);
                quote.HeadArrivedEvent += delegate(QuotationBoard b, User_Wave_Head h) { head = h; };
                quote.DataArrivedEvent += delegate(QuotationBoard b, User_Wave_Now n) { now = n; arrived.Set(); };
                quote.start();
                try
                {
                    byte id = Subscribed(link);
                    link.Send(WaveHead(id, 17500));
                    link.Send(WaveNow(id, 17498, 17500));
                    link.Send(WaveHead((byte)(id + 1), 16000));   // an older request's
                    link.Send(WaveNow((byte)(id + 1), 15999, 16001));
                    link.Send(WaveNow(id, 17499, 17501));
                    DateTime end = DateTime.Now.AddSeconds(10);
                    while ((now == null || now.BestFivePrice1 != 17499) && DateTime.Now < end) arrived.WaitOne(100);

                    Assert.Equal(17500, head.RefPrice);
                    Assert.Equal(19250, head.upbound);
                    Assert.Equal(1, head.jumpprice);
                    Assert.Equal(17500f, qb.ReferPrice);
                    Assert.Equal("臺股期貨", qb.Name.Trim('\0', ' '));
                    Assert.Equal(17499, now.BestFivePrice1);
                    Assert.Equal(new[] { 17499, 17498, 17497, 17496, 17495 }, quote.bestBuyPrice);
                    Assert.Equal(new[] { 17501, 17502, 17503, 17504, 17505 }, quote.bestSellPrice);
                    Assert.Equal(20, quote.bestSellQuantity[4]);
                }
                finally
                {
                    quote.CloseNetwork();
                }
            }
        }

        // 大盤資訊 (PricingList, as RobotForm.openStockIndeInfo opens it): the weighted index's line
        // shows a trade below the reference price as its change, to the last decimal.
        [Fact]
        public void IndexLineShowsAFallToTheLastDecimal()
        {
            string ip = DALREBEX.FUNCTION.PricingList.StockServer_IP;
            int port = DALREBEX.FUNCTION.PricingList.StockServer_PORT;
            using (ReportLink link = new ReportLink())
            {
                DALREBEX.FUNCTION.PricingList.StockServer_IP = "127.0.0.1";
                DALREBEX.FUNCTION.PricingList.StockServer_PORT = link.Port;
                System.Windows.Forms.Form form = RobotUi.Run(delegate
                {
                    System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                    f.Controls.Add(new DALREBEX.FUNCTION.PricingList());
                    f.Show();
                    return f;
                });
                try
                {
                    link.Accept();
                    byte[] ask;
                    do ask = link.Read(); while (ask[0] != 0xFA);   // its login only with a session key
                    byte id = ask[24];
                    byte[] head = WaveHead(id, 1745012);
                    head[71] = 2; head[72] = 2;   // fix point and denominator: 17450.12
                    link.Send(head);
                    link.Send(Trade(id, DateTime.Now, 1744940, 1));
                    System.Windows.Forms.ListView list = RobotUi.Run(() => RobotUi.Descendant<System.Windows.Forms.ListView>(form));
                    Assert.Equal("-0.72", RobotUi.Until(() => list.Items[0].SubItems[2].Text != "" ? list.Items[0].SubItems[2].Text : null));
                }
                finally
                {
                    DALREBEX.FUNCTION.PricingList.StockServer_IP = ip;
                    DALREBEX.FUNCTION.PricingList.StockServer_PORT = port;
                    RobotUi.Run(() => form.Close());
                }
            }
        }
    }
}
