/*
 * Tests StopOrder's stop directly. The first test arms it and feeds prices through CheckTrigger,
 * recording each StopOrderEvent as its side and order price. The second test points the static
 * quote server address at a local ReportLink and plays the server's side with TicknowTests'
 * frames, so the trigger comes in over the link. Each StopOrder is created and disposed on the UI
 * thread through RobotUi.Run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DALREBEX.FUNCTION;
using Jalnotec.Stocks;
using Xunit;

namespace Tests
{
    // 觸價停損委託 (StopOrder, opened from RobotForm.SpecialOrders.cs): an armed stop sends its order once, when a
    // trade reaches the trigger on its side (GlobalVInfo Condition_Spec002_StopLimit).
    [Collection("Session")]
    public class StopOrderTests
    {
        [Fact]
        public void StopFiresOnceWhenATradeReachesItsTrigger()
        {
            StopOrder stop = RobotUi.Run(() => new StopOrder());
            List<string> sent = new List<string>();
            stop.StopOrderEvent += delegate(QuotationBoard qb, string side, string qty, string opens, string newOrder, string dayTrade)
            {
                sent.Add(side + " " + qb.OrderPrice);
            };
            QuotationBoard board = new QuotationBoard();
            board.AddFutureKey("TIM", "FITX", "N", "2027", "09", "0");
            try
            {
                // A sell stop fires on a trade at or below its trigger: 17401 stays above 17400,
                // 17400 reaches it, and the later 17300 does not fire again because the stop has
                // already sent its order.
                stop.Arm(board.fKey, "S", 17400, 17390);
                Assert.False(stop.CheckTrigger(board, 17401));
                Assert.True(stop.CheckTrigger(board, 17400));
                Assert.False(stop.CheckTrigger(board, 17300));
                // The handler gets the board with OrderPrice set to the order price given to Arm,
                // so 17390 comes back.
                Assert.Equal(new[] { "S 17390" }, sent.ToArray());

                // Re-arming the same stop as a buy: 17599 is below the 17600 trigger, 17650 is
                // above it and fires, and an order price of 0 is passed through as "0".
                stop.Arm(board.fKey, "B", 17600, 0);
                Assert.False(stop.CheckTrigger(board, 17599));
                Assert.True(stop.CheckTrigger(board, 17650));
                Assert.Equal("B 0", sent[1]);
            }
            finally
            {
                RobotUi.Run(() => stop.Dispose());
            }
        }

        // 啟動 subscribes the commodity's deals, and the quote server first replays the day's earlier
        // deals (stubs/Broker/QuoteServer.cs): none of those may fire the stop, only a deal made since.
        [Fact]
        public void StopIgnoresTheDaysDealsTheSubscriptionReplays()
        {
            StopOrder stop = RobotUi.Run(() => new StopOrder());
            List<float> fired = new List<float>();
            stop.StopOrderEvent += delegate(QuotationBoard qb, string side, string qty, string opens, string newOrder, string dayTrade)
            {
                // The list is locked because deals arrive over the link while the test thread
                // reads the list.
                lock (fired) fired.Add(qb.FillPrice);
            };
            QuotationBoard board = new QuotationBoard();
            board.AddFutureKey("TIM", "FITX", "N", "2027", "09", "0");
            string ip = StopOrder.TaiwanFutureServer_IP;
            int port = StopOrder.TaiwanFutureServer_PORT;
            using (ReportLink link = new ReportLink())
            {
                try
                {
                    // These fields are static, so the old values are saved and restored in
                    // finally; otherwise later StopOrders would connect to this closed link.
                    StopOrder.TaiwanFutureServer_IP = "127.0.0.1";
                    StopOrder.TaiwanFutureServer_PORT = link.Port;
                    // The 17498 trade, stamped two seconds before Arm, would reach the 17499 sell
                    // trigger, but it has to count as a replayed deal.
                    DateTime earlier = DateTime.Now.AddSeconds(-2);
                    stop.Arm(board.fKey, "S", 17499, 0);
                    link.Accept();
                    byte[] ask;
                    do ask = link.Read(); while (ask[0] != 0xFA);   // after the login, when there is one
                    // Frames must carry this request id to be accepted.
                    byte id = ask[24];
                    link.Send(TicknowTests.WaveHead(id, 17500));
                    link.Send(TicknowTests.WaveNow(id, 17506, 17508));
                    link.Send(TicknowTests.Trade(id, earlier, 17498, 3));   // the day's low, replayed
                    // 17507 is above the trigger and must not fire; 17499 equals it and fires.
                    link.Send(TicknowTests.Trade(id, DateTime.Now, 17507, 1));
                    link.Send(TicknowTests.Trade(id, DateTime.Now, 17499, 2));
                    RobotUi.Until(() => { lock (fired) return fired.Count > 0; });
                    // The pause gives any second firing time to arrive before the check that
                    // exactly one price was recorded.
                    Thread.Sleep(200);
                    lock (fired) Assert.Equal(new[] { 17499f }, fired.ToArray());
                }
                finally
                {
                    RobotUi.Run(() => stop.Dispose());
                    StopOrder.TaiwanFutureServer_IP = ip;
                    StopOrder.TaiwanFutureServer_PORT = port;
                }
            }
        }
    }
}
