using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Rensaren.Order;
using Xunit;

namespace Tests
{
    // 即時部位 (CNet_Form) as RobotForm's menu opens it over the main window's fill statistics and
    // quote boards: a real option fill at the broker stand-in becomes a position row marked at the
    // last price of its own contract.
    [Collection("Session")]
    public class CNetPositionsTests
    {
        private static QuotationBoard Board(string year, string cp, string strike, float last)
        {
            QuotationBoard qb = new QuotationBoard("", "台期");
            qb.AddFutureKey("TIM", "TXO", cp, year, "1", strike);
            qb.FillPrice = last;
            return qb;
        }

        [Fact]
        public void OptionPositionIsMarkedAtTheLastPriceOfItsOwnStrikeAndCallPut()
        {
            Robot.RobotForm robot = RobotSession.Main;
            ClientLogin login = RobotSession.Login;
            Hashtable boards = (Hashtable)RobotUi.Field(robot, "keepQuotationBoard");
            // quotes of the same month's other strike, of the put at the same strike and of the
            // same call a year later
            QuotationBoard[] others = { Board("7", "C", "17000", 611f), Board("7", "P", "17900", 42f), Board("8", "C", "17900", 99f) };
            QuotationBoard own = Board("7", "C", "17900", 150f);
            RobotUi.Run(() => RobotUi.Call(robot, "menuItem8_Click", null, EventArgs.Empty));
            Form form = RobotUi.Until(() => robot.OwnedForms.FirstOrDefault(x => x.Name == "CNetForm"));
            try
            {
                CNet_Form cnet = RobotUi.Run(() => form.Controls.OfType<CNet_Form>().Single());
                lock (boards.SyncRoot) foreach (QuotationBoard qb in others) boards[qb.fKey.GetID()] = qb;

                // buy a TXO 202701 17900 call above its ask, as the order box sends it: it fills at the last price
                TaiwanOptionOrder o = new TaiwanOptionOrder();
                o.sendURL = Broker.Config("OrderSendURL") + "/GLProject/processOptOrderAll.aspx?&vip=" + login.UserIP + "&UK=" + login.xmlUK + "&ap=N&app=MyOption";
                o.actno = login.Actno; o.actname = login.xmlUserName; o.command = "0";
                o.ordtype = "2"; o.utprice = "900"; o.comno = "TXO"; o.comym = "202701"; o.stkprice = "17900"; o.cp = "C";
                o.qty = "1"; o.ps = "B"; o.offset = ""; o.orddt = DateTime.Now.ToString("yyyy/MM/dd");
                o.company = login.xmlCOMPANY; o.actip = "0"; o.login = "bos"; o.Operator = "bos";
                o.T1 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"); o.neworder = "Y"; o.dtover = "N"; o.spread = "N"; o.opens = "0";
                o.SendMessage();
                Assert.Equal("1", o.rtn);

                DataTable net = (DataTable)RobotUi.Field(cnet, "dtNet");
                Func<DataRow> row = () => net.Select("comno = 'TXO' AND cp = 'C' AND strike = '17900'").FirstOrDefault();
                RobotUi.Until(() => row() != null && (int)row()["BuyQty"] > 0);
                // no quote of this call yet: no price, not another strike's, the put's or another year's
                Assert.Equal(DBNull.Value, RobotUi.Run(() => row()["Price"]));

                lock (boards.SyncRoot) boards[own.fKey.GetID()] = own;
                RobotUi.Until(() => row()["Price"] != DBNull.Value);
                RobotUi.Run(delegate
                {
                    DataRow r = row();
                    Assert.Equal(150m, (decimal)r["Price"]);
                    decimal pl = (int)r["SellQty"] * (decimal)r["SellAvg"] - (int)r["BuyQty"] * (decimal)r["BuyAvg"] + (int)r["NetQty"] * 150m;
                    Assert.InRange((decimal)r["ProfitLoss"], pl - 0.01m * (int)r["BuyQty"], pl + 0.01m * (int)r["BuyQty"]);
                });
            }
            finally
            {
                lock (boards.SyncRoot) foreach (QuotationBoard qb in others.Concat(new[] { own })) boards.Remove(qb.fKey.GetID());
                RobotUi.Run(() => form.Close());
            }
        }

        // A market order as 閃電下單2 sends it (price 0, FOK) fills at once: its lots show as bought
        // and none as still working (未成交).
        [Fact]
        public void FilledMarketOrderLeavesNoWorkingLots()
        {
            Robot.RobotForm robot = RobotSession.Main;
            ClientLogin login = RobotSession.Login;
            RobotUi.Run(() => RobotUi.Call(robot, "menuItem8_Click", null, EventArgs.Empty));
            Form form = RobotUi.Until(() => robot.OwnedForms.FirstOrDefault(x => x.Name == "CNetForm"));
            try
            {
                CNet_Form cnet = RobotUi.Run(() => form.Controls.OfType<CNet_Form>().Single());
                DataTable net = (DataTable)RobotUi.Field(cnet, "dtNet");
                Func<DataRow> row = () => net.Select("comno = 'FITX' AND comym = '202702'").FirstOrDefault();
                int bought = RobotUi.Run(() => row() == null ? 0 : (int)row()["BuyQty"]);

                // the report test's limit order, made a market order (price 0, FOK) of its own month
                TaiwanFutureOrder o = OrderReportTests.Order(login, "3");
                o.ordtype = "1"; o.utprice = "0"; o.comym = "202702"; o.opens = "1";
                o.SendMessage();
                Assert.Equal("1", o.rtn);

                RobotUi.Until(() => row() != null && (int)row()["BuyQty"] == bought + 3);
                Thread.Sleep(2000);   // the order's own reports after its fill
                Assert.Equal(0, RobotUi.Run(() => (int)row()["Working"]));
            }
            finally
            {
                RobotUi.Run(() => form.Close());
            }
        }
    }
}
