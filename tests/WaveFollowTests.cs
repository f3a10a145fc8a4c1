using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jalnotec.Client;
using Jalnotec.Stocks;
using Robot;
using Xunit;

namespace Tests
{
    // 021 WaveControl (走勢圖) and 014 QuoteWave (走勢圖-2) following the quote board: a commodity
    // chosen on the board (RobotForm's LabelChoose handler, ChangeOrderGraphic to each window's
    // ExchangeCommodity, then ChangeFuture) makes the chart ask the wave stand-in for the new
    // commodity and leave the old one's data and frames; a locked chart (鎖定) stays.
    [Collection("Session")]
    public class WaveFollowTests
    {
        private static QuotationBoard Board(string id, string name, string month)
        {
            QuotationBoard qb = new QuotationBoard();
            qb.AddFutureKey("TIM", id, "N", "7", month, "0");
            qb.Name = name;
            return qb;
        }

        // the board's LabelChoose, as RobotForm handles it
        private static void Choose(RobotForm robot, QuotationBoard qb)
        {
            RobotUi.Run(() => RobotUi.Call(robot, "quotationBoardControl_LabelChooseEvent", qb, "labFutureName"));
        }

        // the chart holds the wave of the commodity: its key, the head's decimals, deals
        private static bool Shows(WaveControl.WaveChartBase chart, string id, int fixPoint)
        {
            return ((string)RobotUi.Field(chart, "szCommodityID")).Trim() == id && (sbyte)RobotUi.Field(chart, "bFixPoint") == fixPoint
                && (int)RobotUi.Field(chart, "nRefPrice") > 0 && ((ArrayList)RobotUi.Field(chart, "alDealList")).Count > 0;
        }

        private static int Deals(WaveControl.WaveChartBase chart)
        {
            ArrayList deals = (ArrayList)RobotUi.Field(chart, "alDealList");
            lock (deals) return deals.Count;
        }

        [Theory]
        [InlineData("走勢圖")]
        [InlineData("走勢圖-2")]
        public void BoardChoiceMovesTheChartToTheNewCommoditysWave(string menu)
        {
            RobotForm robot = RobotSession.Main;
            Form window = RobotWindowsTests.Open(menu, "WaveControl.WaveChartBase");
            try
            {
                WaveControl.WaveChartBase chart = RobotUi.Run(() => RobotUi.Descendant<WaveControl.WaveChartBase>(window));
                // 臺股期貨 (no decimals, about 17500), then 電子期貨 (2 decimals, about 900.00)
                Choose(robot, Board("FITX", "臺股期貨", "1"));
                RobotUi.Until(() => Shows(chart, "FITX", 0), 60000);
                Choose(robot, Board("FITE", "電子期貨", "1"));
                RobotUi.Until(() => Shows(chart, "FITE", 2), 60000);

                // the stand-in goes on sending 臺股期貨 under the old request; a few more deals of
                // 電子期貨 later, every deal and the best five are still within its limits
                int seen = RobotUi.Run(() => Deals(chart));
                RobotUi.Until(() => Deals(chart) >= seen + 3, 60000);
                RobotUi.Run(delegate
                {
                    int up = (int)RobotUi.Field(chart, "nUpBound"), down = (int)RobotUi.Field(chart, "nDownBound");
                    Assert.True(down > 0 && up > down);
                    ArrayList deals = (ArrayList)RobotUi.Field(chart, "alDealList");
                    lock (deals)
                        foreach (DEAL_NODE d in deals)
                            Assert.InRange(d.nPrice, down, up);
                    Assert.InRange(((int[])RobotUi.Field(chart, "nBuyPriceBest"))[0], down, up);
                    Assert.InRange(((int[])RobotUi.Field(chart, "nSellPriceBest"))[0], down, up);
                });

                // locked, it keeps its commodity
                RobotUi.Run(delegate
                {
                    chart.CheckBox_Link.Checked = true;
                    RobotUi.Call(robot, "quotationBoardControl_LabelChooseEvent", Board("FIMTX", "小型臺指", "1"), "labFutureName");
                });
                Assert.Equal("FITE", RobotUi.Run(() => chart.qbMain.fKey.StringCommodityID));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // expert's wave pane of a layout (right 1118: AddPanelLayout's panelWave builds the multi-condition
        // QUOTEWAVEControl) follows the board in the same way, and stays while its link box is checked
        [Fact]
        public void MultiConditionWavePaneOfTheLayoutFollowsTheBoard()
        {
            RobotForm robot = RobotSession.Main;
            ClientLogin expert = new ClientLogin(Broker.LoginServerURI, "expert", "expert2468", "F021000");
            Assert.True(expert.Login());
            Panel pane = new Panel();
            try
            {
                RobotUi.Run(delegate
                {
                    ClientLogin.RealClientLogin = expert;
                    pane.Name = "panelWave";
                    Robot.FrameLayout layout = new Robot.FrameLayout("panelWave", 400, 300, 0, 0, "panelCenter");
                    layout.key = Board("FITX", "臺股期貨", "1");
                    RobotUi.Call(robot, "AddPanelLayout", pane, layout, null);
                });
                WaveControl.WaveChartBase chart = RobotUi.Run(() => (WaveControl.WaveChartBase)pane.Controls[0]);
                Assert.IsType<Rensaren.Browser.QUOTEWAVEControl>(chart);
                Choose(robot, Board("FITE", "電子期貨", "1"));
                RobotUi.Until(() => Shows(chart, "FITE", 2), 60000);

                RobotUi.Run(() => chart.CheckBox_Link.Checked = true);
                Choose(robot, Board("FIMTX", "小型臺指", "1"));
                Assert.Equal("FITE", RobotUi.Run(() => chart.qbMain.fKey.StringCommodityID));
            }
            finally
            {
                RobotUi.Run(delegate { ClientLogin.RealClientLogin = RobotSession.Login; pane.Dispose(); });
            }
        }
    }
}
