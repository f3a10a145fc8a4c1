using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // 閃電下單5檔 as RobotForm opens it from its menu (FlashOrder2_Form over 002 FlashOrderUI2), with
    // 直接送出 ticked: 買 at the price box goes through RobotForm (flash_FlashOrderEvent,
    // DirectSendOrder) to the order stand-in and comes back as a row of 即時回報; 全部刪單 cancels it
    // there (cancel_CancelAllOrderEvent).
    [Collection("Session")]
    public class BestFiveDirectOrderTests
    {
        [Fact]
        public void DirectBuyReachesTheBrokerAndCancelAllCancelsIt()
        {
            Form report = RobotOrderBoxTests.ReportWindow();
            Form window = RobotWindowsTests.Open("閃電下單5檔", "Rensaren.Order.FlashOrder2_Form");
            try
            {
                string price, qty;
                RobotOrderBoxTests.Unique(report, out price, out qty);
                RobotUi.Run(delegate
                {
                    CheckBox direct = RobotUi.Find<CheckBox>(window, "checkFlashOrder");
                    Assert.True(direct.Visible);
                    direct.Checked = true;
                    RobotUi.Find<NumericUpDown>(window, "numericUpDown_Qty").Value = decimal.Parse(qty);
                    RobotUi.Find<NumericUpDown>(window, "numericUpDown_price").Value = decimal.Parse(price);
                    RobotUi.Find<Button>(window, "button_buy").PerformClick();
                });
                int row = RobotOrderBoxTests.Row(report, "ordprice", price, "Oordqty", qty, "status", "委託成功");
                string ordno = RobotOrderBoxTests.Cell(report, row, "ordno");
                Assert.Equal("FITX", RobotOrderBoxTests.Cell(report, row, "symbol"));

                RobotUi.Run(delegate
                {
                    Button cancelAll = RobotUi.Find<Button>(window, "button_cancelAll");
                    Assert.True(cancelAll.Visible);
                    cancelAll.PerformClick();
                });
                RobotOrderBoxTests.Row(report, "ordno", ordno, "status", "取消成功");
            }
            finally
            {
                RobotUi.Run(() => { window.Close(); report.Close(); });
            }
        }
    }
}
