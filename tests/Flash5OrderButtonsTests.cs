using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALREBEX.FUNCTION;
using DALREBEX.GALDELOR.GlobalVInfo;
using Rensaren.Order;
using Xunit;

namespace Tests
{
    // 閃電下單2's 賣 button (button33: a limit sell at the typed price) as RobotForm.OpenFlashOrder5_Form
    // opens the window, with 下單確認 on and 自動反向 (啟動 + 點數) set: after 確定 on the confirmation
    // the order goes to RobotForm as an auto-reverse order (Spec001_Reverse with its points) and on to
    // the order stand-in, whose report lists it.
    [Collection("Session")]
    public class Flash5OrderButtonsTests
    {
        [Fact]
        public void Flash5SellWithConfirmationAndAutoReverseIsSentAsAReverseOrder()
        {
            Robot.RobotForm robot = RobotSession.Main;
            Form report = RobotOrderBoxTests.ReportWindow();
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            RobotUi.Run(() => RobotUi.Call(robot, "OpenFlashOrder5_Form"));
            Form window = RobotUi.Until(() => robot.OwnedForms.Except(before).FirstOrDefault(f => f.Name == "FlashOrderForm5"));
            FlashOrder5_Form fm = RobotUi.Run(() => RobotUi.Descendant<FlashOrder5_Form>(window));
            List<string> sent = new List<string>();
            fm.FlashOrderEvent += delegate(object qb, string name, string qty, string opens, string newOrder, string dayTrade, string account, string company, SpecOrderInfo.SpecOrderTypeEnum type, object condition)
            {
                SpecOrderInfo.Condition_Spec001_Reverse reverse = condition as SpecOrderInfo.Condition_Spec001_Reverse;
                lock (sent) sent.Add(name + " " + ((Jalnotec.Stocks.QuotationBoard)qb).OrderPrice + " x" + qty + " " + type + " " + (reverse == null ? "-" : reverse.conditionPrice.ToString()));
            };
            try
            {
                RobotUi.Until(() => ((ComboBox)RobotUi.Field(fm, "comboBox3")).SelectedIndex >= 0);
                // a sell above the market (it stays open), at a price and quantity no row of the report shows
                C1.Win.C1FlexGrid.C1FlexGrid orders = (C1.Win.C1FlexGrid.C1FlexGrid)RobotUi.Run(() => report.Controls.Find("c1FlexGrid1", true).Single());
                string price, qty;
                do
                {
                    RobotOrderBoxTests.Unique(null, out price, out qty);
                    price = (Convert.ToInt32(price) + 2600).ToString();
                }
                while (RobotUi.Run(() => Enumerable.Range(orders.Rows.Fixed, orders.Rows.Count - orders.Rows.Fixed)
                    .Any(r => Convert.ToString(orders[r, "ordprice"]).Trim() == price && Convert.ToString(orders[r, "Oordqty"]).Trim() == qty)));
                // 設: 下單確認 on, 不刪前委託 (no cancel of the working orders before the sell)
                RobotUi.Post(() => Flash5SetupTests.Click(RobotUi.Field(fm, "button14")));
                frmSetup setup = (frmSetup)RobotUi.OpenForm(f => f is frmSetup && f.Visible);
                RobotUi.Run(delegate
                {
                    setup.checkBox2.Checked = true;
                    setup.checkBox21.Checked = true;
                    RobotUi.Find<Button>(setup, "button1").PerformClick();
                });
                RobotUi.Until(() => !setup.Visible && !(bool)RobotUi.Field(fm, "CanlBef_flag"));
                RobotUi.Run(delegate
                {
                    ((TextBox)RobotUi.Field(fm, "textBox4")).Text = "5";
                    ((CheckBox)RobotUi.Field(fm, "checkBox2")).Checked = true;
                    ((TextBox)RobotUi.Field(fm, "textBox3")).Text = price;
                    ((NumericUpDown)RobotUi.Field(fm, "numericUpDown1")).Value = Convert.ToInt32(qty);
                });
                RobotUi.Post(() => ((Button)RobotUi.Field(fm, "button33")).PerformClick());
                ordFrm confirm = (ordFrm)RobotUi.OpenForm(f => f is ordFrm && f.Visible);
                RobotUi.Run(() => RobotUi.Find<Button>(confirm, "button1").PerformClick());

                RobotUi.Until(() => { lock (sent) return sent.Count == 1; });
                Assert.Equal("S " + price + " x" + qty + " " + SpecOrderInfo.SpecOrderTypeEnum.Spec001_Reverse + " 5", sent[0]);
                int row = RobotOrderBoxTests.Row(report, "ordprice", price, "Oordqty", qty);
                Assert.Equal("FITX", RobotOrderBoxTests.Cell(report, row, "symbol"));
            }
            finally
            {
                RobotUi.Run(() => { window.Close(); report.Close(); });
            }
        }
    }
}
