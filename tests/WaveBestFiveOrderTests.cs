using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Xunit;

namespace Tests
{
    // 014 QuoteWave's best-five order event (BestFiveOrderEvent, which 015 QUOTEWAVEControl turns into
    // an order box): a click on a best-five price of the drawn chart raises the price and the side,
    // the best bid selling and the best ask buying, deeper levels resting on their own side.
    [Collection("Session")]
    public class WaveBestFiveOrderTests
    {
        private static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        private static byte[] Head(byte id)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((byte)0xFB); w.Write(id);
            w.Write(17500); w.Write((byte)8); w.Write(20270105);
            w.Write(new byte[] { 8, 45, 13, 45, 0, 0, 0, 0 });
            w.Write(System.Text.Encoding.Unicode.GetBytes("臺股期貨".PadRight(10)));
            w.Write(19250); w.Write(15750);
            w.Write(17490); w.Write(85000); w.Write(0); w.Write(1);
            w.Write(19250); w.Write(15750);
            w.Write((byte)0); w.Write((byte)1);
            w.Write(17505);
            return m.ToArray();
        }

        // bids 17520, 17519 ... asks 17521, 17522 ...
        private static byte[] BestFive(byte id)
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

        // A click in the middle of a row of the best-five column (asks on rows 4..0, bids from row 8).
        private static void ClickRow(QuoteWave.QuoteWave chart, int row)
        {
            int k = (int)Field(chart, "nPrice5RowHeight");
            int x = (int)Field(chart, "nPrice5XStart") + 4;
            int y = ((Panel)Field(chart, "panelTop")).Height + 9 + k * row + k / 2;
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void ClickOnABestFivePriceRaisesThatPriceAndSide()
        {
            List<string> orders = new List<string>();
            Form form = null;
            QuoteWave.QuoteWave chart = null;
            try
            {
                RobotUi.Run(delegate
                {
                    QuotationBoard qb = new QuotationBoard();
                    // a month the wave stand-in does not list: only the test's frames reach the chart
                    qb.AddFutureKey("TIM", "FITX", "N", "2027", "09", "0");
                    qb.Name = "臺股期貨";
                    chart = new QuoteWave.QuoteWave(qb);
                    chart.Dock = DockStyle.Fill;
                    chart.BestFiveOrderEvent += delegate(object o, string side, int index)
                    {
                        orders.Add(side + " " + ((QuotationBoard)o).OrderPrice + " " + ((QuotationBoard)o).fKey.StringCommodityID);
                    };
                    form = new Form();
                    form.ShowInTaskbar = false;
                    form.ClientSize = new System.Drawing.Size(900, 420);
                    form.Controls.Add(chart);
                    form.Show();
                });
                // shown: the chart took its commodity on the timer (ChangeFuture, ChangeCurrentFuture)
                RobotUi.Until(() => (byte)Field(chart, "bRequestID") != 0 && !(bool)Field(chart, "bChangingFuture"));
                RobotUi.Run(delegate
                {
                    byte id = (byte)Field(chart, "bRequestID");
                    chart.DispatchFrame(Head(id));
                    chart.DispatchFrame(BestFive(id));
                });
                // drawn again with the best five
                RobotUi.Until(() => (int)Field(chart, "fNeedDrawMirror") == 0);

                RobotUi.Run(delegate
                {
                    ClickRow(chart, 8);     // best bid
                    ClickRow(chart, 4);     // best ask
                    ClickRow(chart, 9);     // second bid
                    ClickRow(chart, 3);     // second ask
                });
                Assert.Equal(new[] { "S 17520 FITX", "B 17521 FITX", "B 17519 FITX", "S 17522 FITX" }, orders);
            }
            finally
            {
                RobotUi.Run(delegate { if (form != null) form.Close(); });
            }
        }
    }
}
