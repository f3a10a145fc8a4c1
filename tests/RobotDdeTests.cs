using System;
using System.Threading;
using NDde.Client;
using Xunit;

namespace Tests
{
    // 啟用DDE (mItemDDE_Click → InitalizeDDE → RobotDdeServer "Robot"): a DDE client such as Excel
    // asks for a quote field; the first request registers the commodity with the quote server, a
    // later one gets the value from the quotes that came in.
    [Collection("Session")]
    public class RobotDdeTests
    {
        [Fact]
        public void DdeRequestGetsTheQuoteOfTheCommodity()
        {
            Robot.RobotForm robot = RobotSession.Main;
            System.Windows.Forms.MenuItem item = RobotWindowsTests.Menu("啟用DDE");
            if (!RobotUi.Run(() => item.Checked)) RobotUi.Run(() => item.PerformClick());
            Assert.True(RobotUi.Run(() => item.Checked));

            DdeClient client = new DdeClient("Robot", "Quote");
            client.Connect();
            try
            {
                string name = null;
                DateTime end = DateTime.Now.AddSeconds(30);
                while ((name = client.Request("TIM,FITX,2027,01,N,0.Name", 1000)) == null && DateTime.Now < end)
                    Thread.Sleep(200);
                Assert.Equal("臺股期貨", (name ?? "").Trim());
                Assert.True(decimal.Parse(client.Request("TIM,FITX,2027,01,N,0.Ceil", 1000)) > 17500);
            }
            finally
            {
                client.Disconnect();
                RobotUi.Run(() => item.PerformClick());   // DDE off again, as the run folder had it
            }
        }
    }
}
