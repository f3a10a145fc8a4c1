using System.Collections.Generic;
using System.Threading;
using DALREBEX.FUNCTION;
using Jalnotec.Stocks;
using Xunit;

namespace Tests
{
    // 觸價停損委託 (StopOrder, opened from RobotForm.21.cs): an armed stop sends its order once, when a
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
                stop.Arm(board.fKey, "S", 17400, 17390);
                Assert.False(stop.CheckTrigger(board, 17401));
                Assert.True(stop.CheckTrigger(board, 17400));
                Assert.False(stop.CheckTrigger(board, 17300));
                Assert.Equal(new[] { "S 17390" }, sent.ToArray());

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
    }
}
