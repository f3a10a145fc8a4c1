using System;
using System.Linq;
using System.Windows.Forms;
using DALREBEX.GALDELOR.GlobalVInfo;
using Xunit;
using System.Collections.Concurrent;

namespace Tests
{
    // 多筆下單匣 (MutiOrderGrid as RobotForm opens it on 加入): for this company the queue goes out only
    // through the OMS channel (台期下單管道 set to OMS): each row as an OMS order message, through RobotForm
    // to SendOrderAPI's link to the order bridge on this machine's port 11000 (the broker stand-in), which
    // books it; the orders come back as rows of 即時回報.
    [Collection("Session")]
    public class RobotMultiOrderTests
    {
        // 台期下單管道 (shown for trader's API_OMS with ReMoveOmsLog) set to OMS, the login's OMS link up;
        // the OMS messages the window hands RobotForm.
        private static ConcurrentQueue<string> Oms(Form multi)
        {
            MenuItem item = RobotWindowsTests.Menu("台期下單管道");
            Assert.True(RobotUi.Run(() => item.Visible));
            RobotUi.Post(() => item.PerformClick());
            Form setup = RobotUi.OpenForm(f => f is Robot.TaiFexOrderChannel_SetupForm);
            RobotUi.Run(delegate
            {
                RobotUi.Find<RadioButton>(setup, "radioButtonOMS").Checked = true;
                RobotUi.Find<Button>(setup, "buttonOK").PerformClick();
            });
            RobotUi.Until(() => Jalnotec.Order.SendOrderAPI.IsSpeedyConnected);
            ConcurrentQueue<string> sent = new ConcurrentQueue<string>();
            Rensaren.Order.MultiOrder_Form wrapper = RobotUi.Run(() => Robot.RobotForm.ArrayList_Common.OfType<Rensaren.Order.MultiOrder_Form>().Single(x => x.Mainform == multi));
            wrapper.MultiSendOrder_API_Event += s => sent.Enqueue(s);
            return sent;
        }

        private static string Message(ConcurrentQueue<string> sent, string price, string qty)
        {
            return RobotUi.Until(() => sent.FirstOrDefault(s => s.Contains("|LMT|" + price + "|" + qty + "|")));
        }

        // The box's 委託條件 (TIMOrderMode) kept in each row (IOC as 2, FOK as 1, as every order box
        // codes it) goes out as the same condition; a row's 送單 cell (CellButton_Click, column 0)
        // sends that row alone and it comes back in 即時回報, then 全部送出 sends the other.
        [Fact]
        public void QueueSentRowByRowAndAllComesBackInTheReportWindowWithItsConditions()
        {
            Form report = RobotOrderBoxTests.ReportWindow();
            Form window = RobotWindowsTests.Open("下單匣", "Jalnotec.Order.UCMandateRensaren");
            MainApplication.enumTaiFexOrderChannel channel = MainApplication.TaiFexOrderChannel;
            Form multi = null;
            try
            {
                string price1, qty1, price2, qty2;
                RobotOrderBoxTests.Unique(report, out price1, out qty1);
                do RobotOrderBoxTests.Unique(report, out price2, out qty2); while (price2 == price1);
                RobotUi.Run(() => RobotUi.Find<ComboBox>(window, "TIMOrderMode").Text = "IOC");
                RobotOrderBoxTests.Queue(window, price1, qty1);
                RobotUi.Run(() => RobotUi.Find<ComboBox>(window, "TIMOrderMode").Text = "FOK");
                multi = RobotOrderBoxTests.Queue(window, price2, qty2);
                ConcurrentQueue<string> sent = Oms(multi);
                Form m = multi;
                RobotUi.Post(delegate
                {
                    // each row's 帳號 picked (for this company the boxes queue rows without one)
                    SourceGrid2.Grid grid = (SourceGrid2.Grid)m.Controls.Find("grid1", true).Single();
                    for (int r = 2; r < grid.Rows.Count; r++) grid[r, 11].Value = "7654321-F021000";
                    int row = Enumerable.Range(2, grid.Rows.Count - 2).Single(r => Convert.ToString(grid[r, 7].Value) == price2);
                    RobotUi.Call(RobotUi.Descendant<Jalnotec.Order.MutiOrderGrid>(m), "CellButton_Click", grid[row, 0], new SourceGrid2.PositionEventArgs(new SourceGrid2.Position(row, 0), grid[row, 0], grid));
                });
                Assert.Contains("是否送出此筆委託單", FlashLadderTests.Yes());
                int reported = RobotOrderBoxTests.Row(report, "ordprice", price2, "Oordqty", qty2);
                Assert.Equal("委託成功", RobotOrderBoxTests.Cell(report, reported, "status"));
                Assert.Contains("|mFutures|tifFOK|", Message(sent, price2, qty2));
                Assert.DoesNotContain(sent, s => s.Contains("|LMT|" + price1 + "|"));

                RobotUi.Post(() => RobotUi.Find<Button>(m, "button3").PerformClick());
                Assert.Contains("是否送出委託單", FlashLadderTests.Yes());
                Assert.Contains("|mFutures|tifIOC|", Message(sent, price1, qty1));
                reported = RobotOrderBoxTests.Row(report, "ordprice", price1, "Oordqty", qty1);
                Assert.Equal("委託成功", RobotOrderBoxTests.Cell(report, reported, "status"));
                Assert.Equal("FITX", RobotOrderBoxTests.Cell(report, reported, "symbol"));
            }
            finally
            {
                MainApplication.TaiFexOrderChannel = channel;
                RobotUi.Run(delegate
                {
                    if (multi != null) multi.Close();
                    window.Close();
                    report.Close();
                });
            }
        }

        // 小型下單匣's 送至下單匣 (fsButton5, raising OrderInsert) opens the 多筆下單匣 window listing the order.
        [Fact]
        public void SmallBoxAddedOrderIsListedInTheMultiOrderWindow()
        {
            Form window = RobotWindowsTests.Open("小型下單匣", "Jalnotec.Order.UCMandateRensaren_Small");
            try
            {
                string price, qty;
                RobotOrderBoxTests.Unique(null, out price, out qty);
                Form multi = RobotOrderBoxTests.Queue(window, price, qty);
                RobotUi.Run(() => multi.Close());
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }
    }
}
