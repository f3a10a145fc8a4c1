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
        // A click in the middle of a row of the best-five column (asks on rows 4..0, bids from row 8).
        private static void ClickRow(QuoteWave.QuoteWave chart, int row)
        {
            int k = (int)RobotUi.Field(chart, "nPrice5RowHeight");
            int x = (int)RobotUi.Field(chart, "nPrice5XStart") + 4;
            int y = ((Panel)RobotUi.Field(chart, "panelTop")).Height + 9 + k * row + k / 2;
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
                RobotUi.Until(() => (byte)RobotUi.Field(chart, "bRequestID") != 0 && !(bool)RobotUi.Field(chart, "bChangingFuture"));
                RobotUi.Run(delegate
                {
                    byte id = (byte)RobotUi.Field(chart, "bRequestID");
                    chart.DispatchFrame(WaveChartTests.Head(id));
                    chart.DispatchFrame(WaveChartTests.BestFive(id));
                });
                // drawn again with the best five
                RobotUi.Until(() => (int)RobotUi.Field(chart, "fNeedDrawMirror") == 0);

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
