using System.Collections;
using Jalnotec.Stocks;
using NDde.Client;
using Robot;
using Xunit;

namespace Tests
{
    // RobotForm.InitalizeDDE: RobotDdeServer serves the quotes of the shared board table to a DDE
    // client (here through the NDde stand-in) and asks the quote server for those it lacks.
    public class DdeTests
    {
        [Fact]
        public void ClientGetsTheQuoteOfAKnownCommodityAndAnUnknownOneIsRegistered()
        {
            QuotationBoard qb = new QuotationBoard();
            qb.AddFutureKey("TIM", "FITX", "N", "2027", "01", "0");
            qb.Name = "臺股期貨";
            qb.ReferPrice = 17500; qb.FillPrice = 17525;
            Hashtable keep = new Hashtable();
            keep.Add(new FutureKey("TIM", "FITX", "N", "2027", "01", "0").GetID(), qb);

            RobotDdeServer server = new RobotDdeServer("RobotTest", keep);
            ArrayList asked = new ArrayList();
            server.RegisterStockEvent += delegate(string key) { asked.Add(key); };
            server.Start();
            try
            {
                DdeClient client = new DdeClient("RobotTest", "Quote");
                client.Connect();
                Assert.Equal("17525", client.Request("TIM,FITX,2027,01,N,0.Price", 1000));
                Assert.Equal("臺股期貨", client.Request("TIM,FITX,2027,01,N,0.Name", 1000));
                Assert.Empty(asked);

                Assert.Null(client.Request("TIM,FITX,2027,02,N,0.Price", 1000));
                Assert.Equal(new object[] { new FutureKey("TIM", "FITX", "N", "2027", "02", "0").GetID() }, asked.ToArray());
                client.Disconnect();
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
