using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Xunit;

namespace Tests
{
    // 025 OptionPriceBoard as the menu item 選擇權月份報價 opens it (RobotForm.7.cs OpenOptionQuotation:
    // the board made with the main window's InformationTableClient and its commodity tables), filled
    // from the stand-in's TXO chain.
    [Collection("Session")]
    public class OptionBoardTests
    {
        private static Label[] Labels(OptionPriceBoard b, string name)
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
    }
}
