using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Jalnotec.Stocks;
using Xunit;
using System.Drawing;
using System.Windows.Forms;

namespace Tests
{
    // 021 WaveControl and 014 QuoteWave: the intraday chart's data as its dispatcher builds it from
    // the wave server's frames (0xFB head, 0xF9 deals, 0xFC best five). The chart keeps them in
    // internal fields; the test reads those few by name.
    [Collection("Session")]
    public class WaveChartTests
    {
        // the commodity change the chart's timer carries out after ChangeFuture
        private static void Change(object chart, QuotationBoard qb)
        {
            chart.GetType().GetMethod("ChangeFuture", new[] { typeof(QuotationBoard) }).Invoke(chart, new object[] { qb });
            chart.GetType().GetMethod("ChangeCurrentFuture", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart, null);
        }

        internal static byte[] Head(byte id)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((byte)0xFB); w.Write(id);
            w.Write(17500); w.Write((byte)8); w.Write(20270105);
            w.Write(new byte[] { 8, 45, 13, 45, 0, 0, 0, 0 });
            w.Write(System.Text.Encoding.Unicode.GetBytes("臺股期貨".PadRight(10)));
            w.Write(19250); w.Write(15750);           // up / down limits
            w.Write(17490); w.Write(85000); w.Write(0); w.Write(1);
            w.Write(19250); w.Write(15750);           // exchange high / low
            w.Write((byte)0); w.Write((byte)1);
            w.Write(17505);                           // open
            return m.ToArray();
        }

        private static byte[] Deal(byte id, int hh, int mm, int ss, int price, int qty)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((byte)0xF9); w.Write(id);
            w.Write((byte)hh); w.Write((byte)mm); w.Write((byte)ss);
            w.Write(price); w.Write(qty);
            return m.ToArray();
        }

        // bids 17520, 17519 ... asks 17521, 17522 ...
        internal static byte[] BestFive(byte id)
        {
            byte[] f = new byte[114];
            f[0] = 0xFC; f[1] = id; f[2] = 9; f[3] = 5;
            for (int i = 0; i < 5; i++)
            {
                BitConverter.GetBytes(17520 - i).CopyTo(f, 6 + i * 4);
                BitConverter.GetBytes(10 + i).CopyTo(f, 26 + i * 4);
                BitConverter.GetBytes(17521 + i).CopyTo(f, 46 + i * 4);
                BitConverter.GetBytes(20 + i).CopyTo(f, 66 + i * 4);
            }
            return f;
        }

        private static QuotationBoard Fitx()
        {
            QuotationBoard qb = new QuotationBoard();
            // a month the wave stand-in does not list: only the test's frames reach the chart
            qb.AddFutureKey("TIM", "FITX", "N", "2027", "09", "0");
            qb.Name = "臺股期貨";
            return qb;
        }

        [Fact]
        public void WaveControlTakesHeadDealsAndBestFiveOfItsOwnRequest()
        {
            RobotUi.Run(() => FeedAndCheck(new WaveControl.WaveControl(Fitx())));
        }

        // each minute's bar once; a bar sent again for its minute replaces it
        [Fact]
        public void WaveControlKeepsEachMinuteBarOnce()
        {
            RobotUi.Run(delegate
            {
                WaveControl.WaveControl chart = new WaveControl.WaveControl(Fitx());
                Change(chart, Fitx());
                byte id = (byte)RobotUi.Field(chart, "bRequestID");
                chart.DispatchFrame(Head(id));
                chart.DispatchFrame(Bar(id, 9, 0, 17510, 3));
                chart.DispatchFrame(Bar(id, 9, 1, 17520, 5));
                chart.DispatchFrame(Bar(id, 9, 1, 17530, 7));

                ArrayList bars = (ArrayList)RobotUi.Field(chart, "alKLine2List");
                Assert.Equal(2, bars.Count);
                Assert.Equal(17530, ((DEAL_NODE)bars[1]).nPrice);
                Assert.Equal(7, ((DEAL_NODE)bars[1]).nQuantity);
            });
        }

        [Fact]
        public void QuoteWaveTakesHeadDealsAndBestFiveOfItsOwnRequest()
        {
            RobotUi.Run(() => FeedAndCheck(new QuoteWave.QuoteWave(Fitx())));
        }

        private static void FeedAndCheck(WaveControl.WaveChartBase chart)
        {
            Change(chart, Fitx());
            byte id = (byte)RobotUi.Field(chart, "bRequestID");
            chart.DispatchFrame(Head(id));
            chart.DispatchFrame(Deal(id, 9, 0, 5, 17510, 3));
            chart.DispatchFrame(Deal(id, 9, 1, 0, 17530, 2));
            chart.DispatchFrame(Deal((byte)(id + 1), 9, 2, 0, 17600, 9));   // an older request's
            chart.DispatchFrame(BestFive(id));

            Assert.Equal(19250, (int)RobotUi.Field(chart, "nUpBound"));
            Assert.Equal(15750, (int)RobotUi.Field(chart, "nDownBound"));
            ArrayList deals = (ArrayList)RobotUi.Field(chart, "alDealList");
            Assert.Equal(2, deals.Count);
            Assert.Equal(17530, ((DEAL_NODE)deals[1]).nPrice);
            Assert.Equal(90100, ((DEAL_NODE)deals[1]).nTime / 100);
            Assert.Equal(17520, ((int[])RobotUi.Field(chart, "nBuyPriceBest"))[0]);
            Assert.Equal(24, ((int[])RobotUi.Field(chart, "nSellQtyBest"))[4]);
        }

        // a minute bar (0xFD): open, high, low and close at one price, and the minute's quantity
        private static byte[] Bar(byte id, int hh, int mm, int price, int qty)
        {
            byte[] f = new byte[28];
            f[0] = 0xFD; f[1] = id; f[2] = (byte)hh; f[3] = (byte)mm;
            foreach (int at in new[] { 4, 8, 12, 16 }) BitConverter.GetBytes(price).CopyTo(f, at);
            BitConverter.GetBytes(qty).CopyTo(f, 24);
            return f;
        }

        // 走勢圖-2's last price (the header, and the price a click on it orders at) and last volume
        // follow the newest minute bar when the server sends that minute again with its later close
        [Fact]
        public void QuoteWaveTakesTheNewestMinuteBarSentAgainAsItsLastPrice()
        {
            RobotUi.Run(delegate
            {
                QuoteWave.QuoteWave chart = new QuoteWave.QuoteWave(Fitx());
                Change(chart, Fitx());
                byte id = (byte)RobotUi.Field(chart, "bRequestID");
                chart.DispatchFrame(Head(id));
                chart.DispatchFrame(Bar(id, 9, 1, 17510, 3));
                chart.DispatchFrame(Bar(id, 9, 1, 17530, 5));
                Assert.Equal(17530, (int)RobotUi.Field(chart, "nLastDeal"));
                Assert.Equal(5, (int)RobotUi.Field(chart, "nLastSingleVol"));
            });
        }

        // 走勢圖-2's 委買/委賣 totals from a best-five frame that carries the combined-order block
        // after them
        [Fact]
        public void QuoteWaveTakesTheTotalsOfABestFiveFrameWithTheCombinedOrders()
        {
            RobotUi.Run(delegate
            {
                QuoteWave.QuoteWave chart = new QuoteWave.QuoteWave(Fitx());
                Change(chart, Fitx());
                byte id = (byte)RobotUi.Field(chart, "bRequestID");
                chart.DispatchFrame(Head(id));
                byte[] f = new byte[159];
                BestFive(id).CopyTo(f, 0);
                BitConverter.GetBytes(3456).CopyTo(f, 115);
                BitConverter.GetBytes(4321).CopyTo(f, 119);
                chart.DispatchFrame(f);
                Assert.Equal(3456, (int)RobotUi.Field(chart, "nTotalBuyQuantity"));
                Assert.Equal(4321, (int)RobotUi.Field(chart, "nTotalSellQuantity"));
            });
        }

        // 走勢圖 and 走勢圖-2 on a future and a stock of the stand-in's open session (at any hour of the day): the
        // header's last price (成交, from which 漲跌 and 漲跌幅 follow) goes on with the deals after the window opened.
        [Theory]
        [InlineData("走勢圖", "TIM", "FITX", "7", "1")]
        [InlineData("走勢圖-2", "     ", "2330", "0", "0")]
        public void ChartOfAnOpenSessionTakesEachNewDealAsItsLastPrice(string menu, string exchange, string id, string year, string month)
        {
            Form window = RobotWindowsTests.Open(menu, "WaveControl.WaveChartBase");
            try
            {
                WaveControl.WaveChartBase chart = RobotUi.Run(() => RobotUi.Descendant<WaveControl.WaveChartBase>(window));
                RobotUi.Run(delegate
                {
                    QuotationBoard qb = new QuotationBoard();
                    qb.AddFutureKey(exchange, id, "N", year, month, "0");
                    qb.Name = id;
                    RobotUi.Call(RobotSession.Main, "quotationBoardControl_LabelChooseEvent", qb, "labFutureName");
                });
                Func<int> newest = () => { ArrayList d = (ArrayList)RobotUi.Field(chart, "alDealList"); return d.Count == 0 ? 0 : ((DEAL_NODE)d[d.Count - 1]).nPrice; };
                RobotUi.Until(() => !(bool)RobotUi.Field(chart, "bChangingFuture") && ((string)RobotUi.Field(chart, "szCommodityID")).Trim() == id && newest() > 0, 60000);
                int opened = RobotUi.Run(() => (int)RobotUi.Field(chart, "nLastDeal"));
                // a deal at another price than the opening one, and the last price with it
                RobotUi.Until(() => newest() != opened && (int)RobotUi.Field(chart, "nLastDeal") == newest(), 60000);
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // 021 WaveControl (走勢圖) and 014 QuoteWave (走勢圖-2) on a Taiwan option: 走勢圖 writes the time
        // value under the best five on the row of its caption 時間價 (DrawFuture: rows 12, 13, 14 are
        // 現貨, 內含價, 時間價); the 精/全 switch under the price box (simplified or full earlier deals)
        // asks the wave server again for the chart's own contract, an option's strike included, and the
        // chart goes on with that contract's deals.
        // text drawn in the row's value cell at the right edge of the chart's mirror
        private static bool Written(WaveControl.WaveChartBase chart, int row)
        {
            Bitmap mirror = (Bitmap)RobotUi.Field(chart, "bmMirror");
            int h = (int)RobotUi.Field(chart, "nPrice5RowHeight"), width = (int)RobotUi.Field(chart, "nAppletWidth");
            Color back = (Color)RobotUi.Field(chart, "colorBackground");
            lock (mirror)
                for (int y = h * row + 5; y < h * (row + 1) + 5; y++)
                    for (int x = width - 30; x < width; x++)
                        if (mirror.GetPixel(x, y).ToArgb() != back.ToArgb()) return true;
            return false;
        }

        [Theory]
        [InlineData("走勢圖")]
        [InlineData("走勢圖-2")]
        public void OptionChartShowsItsTimeValueAndTheSimplifySwitchReloadsIt(string menu)
        {
            Form window = RobotWindowsTests.Open(menu, "WaveControl.WaveChartBase");
            try
            {
                WaveControl.WaveChartBase chart = RobotUi.Run(() => RobotUi.Descendant<WaveControl.WaveChartBase>(window));
                RobotUi.Run(delegate
                {
                    window.ClientSize = new Size(1000, 700);
                    QuotationBoard qb = new QuotationBoard();
                    qb.AddFutureKey("TIM", "TXO", "C", "7", "1", "17500");
                    qb.Name = "台指權";
                    RobotUi.Call(RobotSession.Main, "quotationBoardControl_LabelChooseEvent", qb, "labFutureName");
                });
                // the option's head (reference price) and deals
                Func<bool> showing = () => !(bool)RobotUi.Field(chart, "bChangingFuture") && (string)RobotUi.Field(chart, "szOption") == "C"
                    && (int)RobotUi.Field(chart, "nRefPrice") > 0
                    && ((ArrayList)RobotUi.Field(chart, "alDealList")).Count > 0;
                RobotUi.Until(showing, 60000);
                if (menu == "走勢圖")
                    RobotUi.Until(() => Written(chart, 14), 30000);   // drawn a few times a second
                bool simplified = RobotUi.Run(delegate
                {
                    // the half of the switch that is not on
                    bool was = (bool)RobotUi.Field(chart, "fSimplifyDeal");
                    int left = (int)RobotUi.Field(chart, "nSimplifySwitchLeft"), half = (int)RobotUi.Field(chart, "nSmallSize") + 4;
                    int y = ((Panel)RobotUi.Field(chart, "panelTop")).Height + (int)RobotUi.Field(chart, "nSimplifySwitchTop") + half / 2;
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, was ? left + half + half / 2 : left + half / 2, y, 0) });
                    return was;
                });
                Assert.NotEqual(simplified, RobotUi.Run(() => (bool)RobotUi.Field(chart, "fSimplifyDeal")));
                RobotUi.Until(showing, 30000);
                Assert.Equal(175000000, RobotUi.Run(() => (int)RobotUi.Field(chart, "nStrikePrice")));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }
    }
}
