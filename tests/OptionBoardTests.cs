using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Xunit;
using System.Collections;

namespace Tests
{
    // 025 OptionPriceBoard as the menu item 選擇權月份報價 opens it (RobotForm.InfoWindows.cs OpenOptionQuotation:
    // the board made with the main window's InformationTableClient and its commodity tables), filled
    // from the stand-in's TXO chain.
    [Collection("Session")]
    public class OptionBoardTests
    {
        private static Label[] Labels(Control b, string name)
        {
            return (Label[])RobotUi.Field(b, name);
        }

        private static string Key(object tag)
        {
            if (!(tag is QuotationBoard)) return "-";
            FutureKey k = ((QuotationBoard)tag).fKey;
            return k.StringCommodityID.Trim() + " " + k.StringOption + " " + k.StrikePrice / 10000;
        }

        [Fact]
        public void MonthBoardShowsTheStrikesOfTheChainWithTheirCallAndPutQuotes()
        {
            Form window = RobotWindowsTests.Open("選擇權月份報價", "Jalnotec.UI.OptionPriceBoard");
            try
            {
                OptionPriceBoard board = RobotUi.Run(() => RobotUi.Descendant<OptionPriceBoard>(window));
                // the user picks TXO's product in the board's product box, then 全部履約價
                RobotUi.Run(delegate
                {
                    DataTable chain = (DataTable)RobotUi.Field(board, "dtOptions");
                    string product = chain.Select("CommodityID = 'TXO'")[0]["Org_FutureName"].ToString();
                    ((ComboBox)RobotUi.Field(board, "cbQuotationChoose")).SelectedItem = product;
                    ((CheckBox)RobotUi.Field(board, "cxAllStrikePrice")).Checked = true;
                });
                Assert.Equal("202701", RobotUi.Run(() => ((ComboBox)RobotUi.Field(board, "cbStrikeChoose")).Text));

                string[] strikes = Enumerable.Range(0, 11).Select(i => (17000 + 100 * i).ToString()).ToArray();
                Assert.Equal(strikes, RobotUi.Run(() => Labels(board, "labName").Select(l => l.Text).Where(t => t != "").ToArray()));
                Assert.Equal(strikes.Select(s => "TXO C " + s), RobotUi.Run(() => Labels(board, "labelCall").Take(11).Select(l => Key(l.Tag)).ToArray()));
                Assert.Equal(strikes.Select(s => "TXO P " + s), RobotUi.Run(() => Labels(board, "labelPut").Take(11).Select(l => Key(l.Tag)).ToArray()));

                // every strike's call and put rows fill with the stand-in's prices
                RobotUi.Until(() => Labels(board, "labBuyFillPrice").Take(11).Concat(Labels(board, "labSellFillPrice").Take(11))
                    .All(l => { double p; return double.TryParse(l.Text, out p) && p > 0; }));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // 025 OptionPriceBoard's column rebuild (ColumnLayout.cs InitializeControl) with Put-總量 (menu item 17)
        // unticked: the put 最高 and 最低 columns' panels sit and size under their own headers.
        [Fact]
        public void RebuiltBoardKeepsEachPutColumnUnderItsHeader()
        {
            Form window = RobotWindowsTests.Open("選擇權月份報價", "Jalnotec.UI.OptionPriceBoard");
            try
            {
                OptionPriceBoard board = RobotUi.Run(() => RobotUi.Descendant<OptionPriceBoard>(window));
                string[] placed = RobotUi.Run(delegate
                {
                    ((ContextMenu)RobotUi.Field(board, "contextMenuOptionPanel")).MenuItems[17].Checked = false;
                    RobotUi.Call(board, "InitializeControl", 60);
                    int origin = ((Panel)RobotUi.Field(board, "panelTitle")).Left;
                    return new[] { "HighPrice", "LowPrice" }.Select(n =>
                    {
                        Control p = (Control)RobotUi.Field(board, "panelSell" + n), t = (Control)RobotUi.Field(board, "titleSell" + n);
                        return (p.Left - origin) + "/" + p.Width + " " + t.Left + "/" + t.Width;
                    }).ToArray();
                });
                Assert.All(placed, s => Assert.Equal(s.Split(' ')[1], s.Split(' ')[0]));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // 025 OptionOIBoard (選擇權量能分析, a menu of the ALPHA setting) on TXO's nearest month: yesterday's open
        // interest (001 PowerOI, getFutureOpenInterestYesterday) fills the △OI and PowerOI of every strike's call and put.
        [Fact]
        public void VolumeBoardShowsYesterdaysOpenInterestChangeOfEveryStrike()
        {
            Form window = RobotWindowsTests.Open("選擇權量能分析", "Jalnotec.UI.OptionOIBoard");
            try
            {
                OptionOIBoard board = RobotUi.Run(() => RobotUi.Descendant<OptionOIBoard>(window));
                RobotUi.Until(() => new[] { "labBuyDOI", "labBuyPowerOI", "labSellDOI", "labSellPowerOI" }
                    .All(n => Labels(board, n).Take(11).All(l => l.Text != "")));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // 025 OptionPriceBoard's 換圖 (a strike's chart icon, ChangeGraphEvent, which RobotForm hands to
        // ChangeOrderGraphic): the open 走勢圖 takes that option's wave under the option's name (022
        // InformationTableClient.GetName: the head's name, 買權/賣權 and the strike, once), which later
        // quotes leave as it is.
        [Fact]
        public void ChartIconMovesTheWaveChartToThatOptionUnderItsName()
        {
            Form chartWindow = RobotWindowsTests.Open("走勢圖", "WaveControl.WaveChartBase");
            Form boardWindow = RobotWindowsTests.Open("選擇權月份報價", "Jalnotec.UI.OptionPriceBoard");
            try
            {
                WaveControl.WaveChartBase chart = RobotUi.Run(() => RobotUi.Descendant<WaveControl.WaveChartBase>(chartWindow));
                OptionPriceBoard board = RobotUi.Run(() => RobotUi.Descendant<OptionPriceBoard>(boardWindow));
                RobotUi.Run(delegate
                {
                    DataTable chain = (DataTable)RobotUi.Field(board, "dtOptions");
                    ((ComboBox)RobotUi.Field(board, "cbQuotationChoose")).SelectedItem = chain.Select("CommodityID = 'TXO'")[0]["Org_FutureName"].ToString();
                    ((CheckBox)RobotUi.Field(board, "cxAllStrikePrice")).Checked = true;
                });
                // the 17500 call's row, once its quotes are in
                Label icon = RobotUi.Run(() => ((Label[])RobotUi.Field(board, "labelCall"))[5]);
                Label volume = RobotUi.Run(() => ((Label[])RobotUi.Field(board, "labBuyFillAllAmount"))[5]);
                RobotUi.Until(() => { int v; return int.TryParse(volume.Text, out v) && v > 0; }, 60000);

                RobotUi.Run(() => RobotUi.Call(board, "OptionPriceBoard_Click", icon, EventArgs.Empty));
                RobotUi.Until(() => !(bool)RobotUi.Field(chart, "bChangingFuture") && ((string)RobotUi.Field(chart, "szCommodityID")).Trim() == "TXO" && (int)RobotUi.Field(chart, "nStrikePrice") == 175000000
                    && ((ArrayList)RobotUi.Field(chart, "alDealList")).Count > 0, 60000);
                string name = RobotUi.Run(() => (string)RobotUi.Field(chart, "szFutureName"));
                Assert.Equal("台指權買權17500", name);

                // later quotes of the option keep its name
                string seen = RobotUi.Run(() => volume.Text);
                RobotUi.Until(() => volume.Text != seen, 60000);
                Assert.Equal(name, RobotUi.Run(() => ((QuotationBoard)icon.Tag).Name));
            }
            finally
            {
                RobotUi.Run(delegate { chartWindow.Close(); boardWindow.Close(); });
            }
        }
    }
}
