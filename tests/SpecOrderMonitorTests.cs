using System;
using System.Linq;
using System.Windows.Forms;
using DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Robot;
using Xunit;

namespace Tests
{
    // 特殊單監控 (menuItem17 → openSpecOrderMonitor: SpecOrderMonitor over RobotForm's SpecOrderProcess)
    // and the special orders it lists: stop-limit orders of the 小型下單匣 and 閃電下單2's auto-reverse
    // orders, in the session logged in as trader, against the broker stand-in.
    [Collection("Session")]
    public class SpecOrderMonitorTests
    {
        private static readonly Random random = new Random();

        // trader holds the 特殊單 right Monitoring (1110), so RobotForm made its SpecOrderProcess at login.
        private static Form OpenMonitor()
        {
            return RobotWindowsTests.Open("特殊單監控", "DALREBEX.FUNCTION.SpecOrderMonitor");
        }

        private static QuotationBoard Board(string exchange, string id)
        {
            QuotationBoard board = new QuotationBoard();
            board.AddFutureKey(exchange, id, "N", "2027", "01", "0");
            return board;
        }

        // A stop-limit order the 小型下單匣 hands RobotForm (SmallOrderForm_FlashOrderEvent,
        // RensarenFutureStopLimit) is registered, not sent, and listed with its side, quantity and
        // condition; 刪除 on its line (answered Yes) takes it out of the process and off the list.
        [Fact]
        public void StopLimitOrderIsListedAndDeletedFromTheMonitor()
        {
            RobotForm robot = RobotSession.Main;
            Form window = OpenMonitor();
            try
            {
                SpecOrderProcess process = (SpecOrderProcess)RobotUi.Field(robot, "specOrderProcess");
                ListView list = RobotUi.Descendant<ListView>(window);
                SpecOrderInfo.Condition_Spec002_StopLimit stop = new SpecOrderInfo.Condition_Spec002_StopLimit();
                stop.triggerPrice = 1;   // a sell stop no trade reaches
                stop.orderPrice = 2;
                RobotUi.Run(() => RobotUi.Call(robot, "SmallOrderForm_FlashOrderEvent", Board("TIM", "FITX"), "S", "7", "0", "Y", "N",
                    "7654321", "F021000", SpecOrderInfo.SpecOrderTypeEnum.RensarenFutureStopLimit, stop));
                ListViewItem line = RobotUi.Until(() => list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems[6].Text == "觸價 1 委託價 2"));
                Assert.Equal(new[] { "停損單", "S", "7" }, RobotUi.Run(() => new[] { line.SubItems[1].Text, line.SubItems[4].Text, line.SubItems[5].Text }));
                Assert.NotNull(process.get(line.Name));

                RobotUi.Run(() => line.Selected = true);
                RobotUi.Post(() => RobotUi.Find<Button>(window, "button2").PerformClick());
                Assert.Contains("刪除", FlashLadderTests.Yes());
                RobotUi.Until(() => !list.Items.ContainsKey(line.Name));
                Assert.Null(process.get(line.Name));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // 小型下單匣's PSWL (radioButton1, shown for trader's MARKET_PRICE right): a buy stop-limit typed in,
        // confirmed and sent (下單, fsButton3) goes to RobotForm as a stop-limit order; the first FITX trade at
        // or above its trigger sends the limit order, which fills at the stand-in (完全成交 in 即時回報).
        [Fact]
        public void SmallBoxStopLimitOrderIsSentWhenATradeReachesItsTriggerAndFills()
        {
            Form report = RobotOrderBoxTests.ReportWindow();
            Form window = RobotWindowsTests.Open("小型下單匣", "Jalnotec.Order.UCMandateRensaren_Small");
            try
            {
                string price, qty;
                lock (random)
                {
                    price = (18500 + 2 * random.Next(0, 300)).ToString();   // above the market: it fills
                    qty = random.Next(2, 10).ToString();
                }
                RobotUi.Run(delegate
                {
                    RobotUi.Find<ComboBox>(window, "comboBoxTaiwanFutureName").Text = "FITX";
                    RobotUi.Find<ComboBox>(window, "comboBoxTaiwanFutureMonth").Text = "202701";
                    RobotUi.Find<TextBox>(window, "textBoxTaiwanFutureQuantity").Text = qty;
                    RobotUi.Find<RadioButton>(window, "radioButtonBuy").Checked = true;
                    RadioButton pswl = RobotUi.Find<RadioButton>(window, "radioButton1");
                    Assert.True(pswl.Visible);
                    pswl.PerformClick();
                    RobotUi.Find<TextBox>(window, "FutureStopPrice").Text = "17000";   // below the market: the next trade reaches it
                    RobotUi.Find<TextBox>(window, "textBoxTaiwanFuturePrice").Text = price;
                    RobotUi.Find<CheckBox>(window, "FCHK").Checked = true;
                    RobotUi.Find<Button>(window, "fsButton3").PerformClick();   // 下單
                });
                Form confirm = RobotUi.OpenForm(f => f is Jalnotec.Order.MsgForm);
                string question = RobotUi.Run(() => RobotUi.Find<Label>(confirm, "labelMsg").Text);
                Assert.Contains("委託別:PMF停損單PSWL", question);
                Assert.Contains("停損價:17000", question);
                confirm.BeginInvoke(new Action(() => RobotUi.Find<Button>(confirm, "buttonOK").PerformClick()));

                int row = RobotOrderBoxTests.Row(report, "ordprice", price, "Oordqty", qty, "status", "完全成交");
                Assert.Equal("B", RobotOrderBoxTests.Cell(report, row, "ps"));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // 閃電下單2's auto-reverse order (Flash5.OrderSend with 啟動 checked hands RobotForm's
        // flash_FlashOrderEvent a Triggered order with its Condition_Spec001_Reverse points): the order
        // goes to the stand-in and is registered; when it fills there, the opposite order of the filled
        // quantity at the fill price + the points is sent (it comes back as a row of 即時回報), and the
        // filled order leaves the monitor's list.
        [Fact]
        public void AutoReverseOrderIsSentAtTheFillPlusItsPointsWhenTheOrderFills()
        {
            RobotForm robot = RobotSession.Main;
            Form report = RobotOrderBoxTests.ReportWindow();
            Form window = OpenMonitor();
            SpecOrderProcess process = (SpecOrderProcess)RobotUi.Field(robot, "specOrderProcess");
            string price, qty;
            lock (random)
            {
                price = (800 + random.Next(0, 1000) / 10.0).ToString();   // a buy above 摩台指's market: it fills
                qty = random.Next(2, 10).ToString();
            }
            MsgReport fill = null;
            SpecOrderDB.OrderListChangedHandler seen = delegate(SpecOrderDB.OrderListChangeActionEnum action, string oldKey, string newKey, SpecOrderInfo info)
            {
                if (action == SpecOrderDB.OrderListChangeActionEnum.Delete && info != null && Convert.ToString(info.originalOrder.trdprc).Trim() == price)
                    fill = ((SpecOrderInfo.Condition_Spec001_Reverse)info.specOrderCondition).executeOrdNoList.Values.Cast<MsgReport>().Single();
            };
            process.OrderListChangedEvent += seen;
            try
            {
                ListView list = RobotUi.Descendant<ListView>(window);
                QuotationBoard board = Board("16s", "TWN");
                board.OrderPrice = price;
                SpecOrderInfo.Condition_Spec001_Reverse reverse = new SpecOrderInfo.Condition_Spec001_Reverse();
                reverse.conditionPrice = 2;
                RobotUi.Run(() => RobotUi.Call(robot, "flash_FlashOrderEvent", board, "B", qty, "0", "N", "N",
                    "7654321", "F021000", SpecOrderInfo.SpecOrderTypeEnum.Triggered, reverse));

                RobotUi.Until(() => fill != null, 60000);
                Assert.Equal(qty, fill.TRDqty.Trim());
                string expected = (Convert.ToDouble(fill.trdprc) + 2).ToString();
                int row = RobotOrderBoxTests.Row(report, "symbol", "TWN", "ps", "S", "Oordqty", qty, "ordprice", expected);
                Assert.Equal("LMT", RobotOrderBoxTests.Cell(report, row, "ordtype"));
                RobotUi.Until(() => !list.Items.Cast<ListViewItem>().Any(i => Convert.ToString(((SpecOrderInfo)i.Tag).originalOrder.trdprc).Trim() == price));
            }
            finally
            {
                process.OrderListChangedEvent -= seen;
                RobotUi.Run(() => window.Close());
            }
        }

        // 閃電下單2's 全停 (RobotForm's flashorder5_form_StopProgEvent) drops the auto-reverse orders
        // still waiting for their fill, and their lines leave the monitor.
        [Fact]
        public void FlashStopAllTakesWaitingReverseOrdersOffTheMonitor()
        {
            RobotForm robot = RobotSession.Main;
            Form window = OpenMonitor();
            try
            {
                SpecOrderProcess process = (SpecOrderProcess)RobotUi.Field(robot, "specOrderProcess");
                ListView list = RobotUi.Descendant<ListView>(window);
                QuotationBoard board = Board("16s", "TWN");
                board.OrderPrice = "500";   // a buy far below 摩台指's market: it waits
                SpecOrderInfo.Condition_Spec001_Reverse reverse = new SpecOrderInfo.Condition_Spec001_Reverse();
                reverse.conditionPrice = 3;
                RobotUi.Run(() => RobotUi.Call(robot, "flash_FlashOrderEvent", board, "B", "1", "0", "N", "N",
                    "7654321", "F021000", SpecOrderInfo.SpecOrderTypeEnum.Triggered, reverse));
                ListViewItem line = RobotUi.Until(() => list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems[6].Text.StartsWith("反向 點數 3 ")));
                Assert.Equal(new[] { "反向單", "B", "1" }, RobotUi.Run(() => new[] { line.SubItems[1].Text, line.SubItems[4].Text, line.SubItems[5].Text }));

                RobotUi.Run(() => RobotUi.Call(robot, "flashorder5_form_StopProgEvent"));
                Assert.Null(process.get(((SpecOrderInfo)line.Tag).key));
                RobotUi.Until(() => !list.Items.Cast<ListViewItem>().Any(i => i.SubItems[6].Text.StartsWith("反向 點數 3 ")));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // 閃電下單2's hold order (Flash5.OrderSend with the hold flag hands RobotForm's
        // flash_FlashOrderEvent a Stop order with its Condition_Spec003_ToUCMandate) is not sent: it is
        // put into the open 下單匣 (side, quantity and price) for the user to send.
        [Fact]
        public void HoldOrderGoesIntoTheOrderBox()
        {
            RobotForm robot = RobotSession.Main;
            Form window = RobotWindowsTests.Open("下單匣", "Jalnotec.Order.UCMandateRensaren");
            try
            {
                QuotationBoard board = Board("TIM", "FITX");
                board.OrderPrice = "16123";
                RobotUi.Run(() => RobotUi.Call(robot, "flash_FlashOrderEvent", board, "B", "6", "0", "N", "N",
                    "7654321", "F021000", SpecOrderInfo.SpecOrderTypeEnum.Stop, new SpecOrderInfo.Condition_Spec003_ToUCMandate()));
                RobotUi.Until(() => RobotUi.Find<TextBox>(window, "textBoxTaiwanFuturePrice").Text == "16123");
                Assert.Equal("6", RobotUi.Run(() => RobotUi.Find<TextBox>(window, "textBoxTaiwanFutureQuantity").Text));
                Assert.True(RobotUi.Run(() => RobotUi.Find<RadioButton>(window, "radioButtonBuy").Checked));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }
    }
}
