using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalnotec.Order;
using Robot;
using Xunit;

namespace Tests
{
    // 交易參數 (mItemTradeParamater_Click → SetupTradeParameter): the report font and the
    // confirmation before cancels chosen there are kept in Data\DefaultDelInfo.xml, which the
    // report window (即時回報, ReportGrid) reads when it opens and shows its buy and sell rows in.
    [Collection("Session")]
    public class TradeParameterTests
    {
        [Fact]
        public void BigReportFontChosenThereIsTheReportWindowsFont()
        {
            RobotForm robot = RobotSession.Main;
            string file = @"Data/DefaultDelInfo.xml";
            byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
            string confirm = ReportGrid.DelCHKValue;
            MenuItem item = (MenuItem)RobotUi.Field(robot, "mItemTradeParamater");
            try
            {
                RobotUi.Post(() => item.PerformClick());
                Form dialog = RobotUi.OpenForm(f => f is SetupTradeParameter && f.Visible);
                RobotUi.Run(delegate
                {
                    RobotUi.Find<RadioButton>(dialog, "radioButtonBig").Checked = true;
                    RobotUi.Find<Button>(dialog, "buttonOK").PerformClick();
                });
                RobotUi.Until(() => dialog.IsDisposed || !dialog.Visible);

                // the window reads the file when it opens: one left open by another test goes first
                Form open = RobotUi.Run(() => robot.OwnedForms.FirstOrDefault(f => f.Visible && f.Name == "ReportForm"));
                if (open != null) RobotUi.Run(() => open.Close());
                Form report = RobotWindowsTests.Open("即時回報", "Jalnotec.Order.ReportGrid");
                ReportGrid grid = RobotUi.Run(() => RobotUi.Descendant<ReportGrid>(report));
                Assert.Equal("B", grid.FontSizeValue);
                C1FlexGrid orders = (C1FlexGrid)RobotUi.Field(grid, "c1FlexGrid1");
                Assert.Equal(14F, RobotUi.Run(() => orders.Styles["BuyStyle2"].Font.Size));
                RobotUi.Run(() => report.Close());
            }
            finally
            {
                if (kept == null) File.Delete(file); else File.WriteAllBytes(file, kept);
                ReportGrid.DelCHKValue = confirm;
            }
        }
    }
}
