using System.Threading;
using Jalnotec.Client;
using Jalnotec.Stocks;
using Xunit;

namespace Tests
{
    // Real-time quotes as RobotForm.InitialInformationTableClient starts them: the quote client
    // logs in with the session key, subscribes a key and raises the boards of 0xF3/0xF6 packets.
    public class QuoteTests
    {
        [Fact]
        public void OrderedFutureGetsItsHeadAndLivePrice()
        {
            ClientLogin login = new ClientLogin(Broker.LoginServerURI, "demo", "demo1234", "F021000");
            Assert.True(login.Login());
            InformationTableClient client = new InformationTableClient("", 0, "127.0.0.1", 17401, "", 0, false);
            client.UserKey = login.xmlUK;
            QuotationBoard quote = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            client.FutureDataArrivalEvent += delegate(InformationTableClient.DataTypes type, QuotationBoard qb)
            {
                if (type == InformationTableClient.DataTypes.Data) { quote = qb; arrived.Set(); }
            };
            // the list goes out once the link is up and logged in (the program sends it from its timer)
            ManualResetEvent connected = new ManualResetEvent(false);
            client.FutureConnectSuccessEvent += delegate { connected.Set(); };
            client.InitializeNetwork();
            try
            {
                QuotationBoard head = client.OrderFuture(new FutureKey("TIM", "FITX", "N", "2027", "01", "0"));
                Assert.True(connected.WaitOne(10000));
                client.SendFutureKey();
                Assert.True(arrived.WaitOne(10000));
                Assert.Equal(17500f, head.ReferPrice);
                Assert.Equal("臺股期貨", head.Name.Trim());
                Assert.Equal(head.ReferPrice, quote.ReferPrice);
                Assert.InRange(quote.FillPrice, head.LimitLowPrice, head.LimitHighPrice);
            }
            finally
            {
                client.Close();
            }
        }

        // A 0xF6 tick with no unit quantity carries no fill (DeCodeMessage leaves FillPrice 0);
        // InformationTableClient then links it to the stored head with RelationHead, and the day's
        // low must stay what the trades made it.
        [Fact]
        public void TickWithoutAFillKeepsTheDaysLow()
        {
            QuotationBoard head = new QuotationBoard();
            head.AddFutureKey("TIM", "FITX", "N", "2027", "01", "0");
            head.ReferPrice = 17500; head.TodayMaxPrice = 17600; head.TodayMinPrice = 17400;
            QuotationBoard tick = new QuotationBoard();
            tick.AddFutureKey("TIM", "FITX", "N", "2027", "01", "0");
            tick.FillPrice = 0;
            new Jalnotec.Messages.TaiwanFutureData().RelationHead(head, tick);
            Assert.Equal(17400f, head.TodayMinPrice);
            Assert.Equal(17400f, tick.TodayMinPrice);
        }

        // A 0xF6 frame a byte longer than the 55 of the book, without the 16 bytes of the derived
        // quotes, decodes as the book alone.
        [Fact]
        public void TickFrameWithoutTheDerivedQuotesDecodes()
        {
            byte[] frame = new byte[56];
            frame[0] = 0xF6; frame[26] = 100; frame[30] = 1;
            Assert.Equal(100f, new Jalnotec.Messages.WorldFutureData().DeCodeMessage(frame).FillPrice);
            Assert.Equal(100f, new Jalnotec.Messages.TaiwanFutureData().DeCodeMessage(frame).FillPrice);
        }
    }
}
