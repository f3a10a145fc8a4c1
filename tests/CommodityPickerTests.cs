using System;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.Stocks;
using TPriceReport;
using Xunit;

namespace Tests
{
    // 020 TPrice, the commodity picker, as 走勢圖-2 (014 QuoteWave) opens it from its 商品 button
    // (button4_Click: ChangKey of the chart's commodity, ShowDialog, ChangeFuture on OK) on the Taiwan
    // futures list the program downloaded at the start.
    [Collection("Session")]
    public class CommodityPickerTests
    {
        // Clicks the 商品 button (the click runs on in the dialog's loop) and gives the dialog.
        private static TPrice OpenPicker(Button select)
        {
            RobotUi.Post(() => select.PerformClick());
            return (TPrice)RobotUi.OpenForm(f => f is TPrice && f.Visible);
        }

        // Selects the line of the key "exchange,commodity,option,year,month" as the user clicks it.
        private static void Pick(ListBox list, string key)
        {
            int i = list.Items.Cast<DALREBEX.FUNCTION.ListItem>().ToList().FindIndex(x => x.ID.StartsWith(key + ","));
            Assert.True(i >= 0, key + " not listed");
            list.SelectedIndex = i;
        }

        private static string Key(FutureKey k)
        {
            return k.StringExchangeID + "," + k.StringCommodityID + "," + k.StringOption + "," + k.bSettlementYear + "," + k.bSettlementMonth;
        }

        [Fact]
        public void PickedCommodityComesBackOnOkAndMovesTheChartCancelLeavesIt()
        {
            Form window = RobotWindowsTests.Open("走勢圖-2", "QuoteWave.QuoteWave");
            try
            {
                QuoteWave.QuoteWave chart = RobotUi.Run(() => RobotUi.Descendant<QuoteWave.QuoteWave>(window));
                Button select = RobotUi.Run(() => RobotUi.Find<Button>(chart, "button_selectCommodity"));

                TPrice picker = OpenPicker(select);
                RobotUi.Run(delegate
                {
                    Pick(RobotUi.Find<ListBox>(picker, "listBox1"), "TIM,FITE,N,7,1");
                    RobotUi.Find<Button>(picker, "button1").PerformClick();     // 確定
                });
                RobotUi.Until(() => !picker.Visible && Key(chart.qbMain.fKey) == "TIM,FITE,N,7,1");
                Assert.Equal(DialogResult.OK, picker.DiaResult);
                Assert.Equal("TIM,FITE,N,7,1", Key(picker.fkey));

                // it opens again on the chart's commodity; 取消 keeps the chart where it is
                picker = OpenPicker(select);
                string shown = RobotUi.Run(() =>
                {
                    ListBox list = RobotUi.Find<ListBox>(picker, "listBox1");
                    string id = ((DALREBEX.FUNCTION.ListItem)list.SelectedItem).ID;
                    Pick(list, "TIM,FIMTX,N,7,2");
                    RobotUi.Find<Button>(picker, "button2").PerformClick();     // 取消
                    return id;
                });
                Assert.StartsWith("TIM,FITE,N,7,1,", shown);
                RobotUi.Until(() => !picker.Visible);
                Assert.Equal(DialogResult.Cancel, picker.DiaResult);
                Assert.Equal("TIM,FITE,N,7,1", RobotUi.Run(() => Key(chart.qbMain.fKey)));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }
    }
}
