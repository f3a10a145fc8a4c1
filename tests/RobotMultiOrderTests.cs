using System;
using System.Linq;
using System.Windows.Forms;
using DALREBEX.GALDELOR.GlobalVInfo;
using Xunit;

namespace Tests
{
    // 多筆下單匣 (MutiOrderGrid as RobotForm opens it on 加入): for this company the queue goes out only
    // through the OMS channel (台期下單管道 set to OMS): each row as an OMS order message, through RobotForm
    // to SendOrderAPI's link to the order bridge on this machine's port 11000 (the broker stand-in), which
    // books it; the orders come back as rows of 即時回報.
    [Collection("Session")]
    public class RobotMultiOrderTests
    {
        [Fact]
        public void QueueSentAllComesBackInTheReportWindow()
        {
            Robot.RobotForm robot = RobotSession.Main;
            Form report = RobotOrderBoxTests.ReportWindow();
            Form window = RobotWindowsTests.Open("下單匣", "Jalnotec.Order.UCMandateRensaren");
            MainApplication.enumTaiFexOrderChannel channel = MainApplication.TaiFexOrderChannel;
            Form multi = null;
            try
            {
                string price1, qty1, price2, qty2;
                RobotOrderBoxTests.Unique(report, out price1, out qty1);
                do RobotOrderBoxTests.Unique(report, out price2, out qty2); while (price2 == price1);
                RobotOrderBoxTests.Queue(window, price1, qty1);
                multi = RobotOrderBoxTests.Queue(window, price2, qty2);

                // 台期下單管道 (the channel dialog) set to OMS; the login's OMS link is up
                RobotUi.Post(() => RobotUi.Call(robot, "menuItem18_Click", null, EventArgs.Empty));
                Form setup = RobotUi.OpenForm(f => f is Robot.TaiFexOrderChannel_SetupForm);
                RobotUi.Run(delegate
                {
                    RobotUi.Find<RadioButton>(setup, "radioButtonOMS").Checked = true;
                    RobotUi.Find<Button>(setup, "buttonOK").PerformClick();
                });
                RobotUi.Until(() => Jalnotec.Order.SendOrderAPI.IsSpeedyConnected);

                // 全部送出 without the confirmation box
                Form m = multi;
                RobotUi.Run(delegate
                {
                    RobotUi.Find<CheckBox>(m, "checkBox1").Checked = false;
                    RobotUi.Find<Button>(m, "button3").PerformClick();
                });

                foreach (string[] order in new[] { new[] { price1, qty1 }, new[] { price2, qty2 } })
                {
                    int row = RobotOrderBoxTests.Row(report, "ordprice", order[0], "Oordqty", order[1]);
                    Assert.Equal("委託成功", RobotOrderBoxTests.Cell(report, row, "status"));
                    Assert.Equal("FITX", RobotOrderBoxTests.Cell(report, row, "symbol"));
                }
            }
            finally
            {
                MainApplication.TaiFexOrderChannel = channel;
                RobotUi.Run(delegate
                {
                    if (multi != null) multi.Close();
                    window.Close();
                    report.Close();
                });
            }
        }
    }
}
