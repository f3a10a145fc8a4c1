using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.Order;
using Xunit;

namespace Tests
{
    // The order boxes' own defaults: 下單匣's 儲存 (button3 → XMLOrderInfoSave) keeps the futures
    // tab's product, month, quantity, Enter鍵送單 and 確認視窗 in data\DefaultTradeInfo.xml, and
    // 下單匣 and 小型下單匣 put them back when they open (XMLOrderInfoFill, which looks the saved
    // product's months up again).
    [Collection("Session")]
    public class OrderBoxDefaultsTests
    {
        // The product chosen with its hot key (1: FITX, which fills the month list), a month of the
        // list, the quantity and the two boxes, saved; both boxes open with them.
        [Fact]
        public void SavedFuturesDefaultsComeBackInBothBoxes()
        {
            const string file = "Data/DefaultTradeInfo.xml";
            byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
            string confirm = ReportGrid.DelCHKValue;
            try
            {
                Form window = RobotWindowsTests.Open("下單匣", "Jalnotec.Order.UCMandateRensaren");
                Control box = RobotUi.Run(() => RobotUi.Descendant<UCMandateRensaren>(window));
                try
                {
                    RobotUi.Run(delegate
                    {
                        ComboBox name = RobotUi.Find<ComboBox>(window, "comboBoxTaiwanFutureName");
                        RobotUi.Call(box, "comboBoxTaiwanFutureName_KeyDown", name, new KeyEventArgs(Keys.D1));
                        RobotUi.Find<ComboBox>(window, "comboBoxTaiwanFutureMonth").SelectedItem = "202702";
                        RobotUi.Find<TextBox>(window, "textBoxTaiwanFutureQuantity").Text = "6";
                        RobotUi.Find<CheckBox>(window, "FCHK").Checked = false;
                        RobotUi.Find<CheckBox>(window, "FCHK_Enter").Checked = true;
                        RobotUi.Find<Button>(window, "button3").PerformClick();
                    });
                }
                finally
                {
                    RobotUi.Run(() => window.Close());
                }

                foreach (string[] opened in new[] { new[] { "下單匣", "Jalnotec.Order.UCMandateRensaren" }, new[] { "小型下單匣", "Jalnotec.Order.UCMandateRensaren_Small" } })
                {
                    Form again = RobotWindowsTests.Open(opened[0], opened[1]);
                    try
                    {
                        RobotUi.Run(delegate
                        {
                            Assert.Equal("FITX", RobotUi.Find<ComboBox>(again, "comboBoxTaiwanFutureName").Text);
                            Assert.Equal("202702", RobotUi.Find<ComboBox>(again, "comboBoxTaiwanFutureMonth").Text);
                            Assert.Equal("6", RobotUi.Find<TextBox>(again, "textBoxTaiwanFutureQuantity").Text);
                            Assert.False(RobotUi.Find<CheckBox>(again, "FCHK").Checked);
                            Assert.True(RobotUi.Find<CheckBox>(again, "FCHK_Enter").Checked);
                        });
                    }
                    finally
                    {
                        RobotUi.Run(() => again.Close());
                    }
                }
            }
            finally
            {
                if (kept == null) File.Delete(file); else File.WriteAllBytes(file, kept);
                ReportGrid.DelCHKValue = confirm;
            }
        }
    }
}
