using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALREBEX.FUNCTION;
using Rensaren.Order;
using Xunit;

namespace Tests
{
    // 閃電下單2's settings (button14 "設" → frmSetup; 確定 applies them through FlagChk and KeyChk) as
    // RobotForm.OpenFlashOrder5_Form opens the window: the hot-key and keep-orders boxes of the 熱鍵
    // group do what their labels say (Flash5 reads checkBox20 checked as hot keys off, checkBox21
    // checked as no 刪前單). trader holds the keyboard-order right (TradingKeyboard, 1124).
    [Collection("Session")]
    public class Flash5SetupTests
    {
        internal static void Click(object button)
        {
            // as the mouse clicks (the left button's down and up messages): Flash5's button14 ignores PerformClick
            foreach (int msg in new[] { 0x201, 0x202 })
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(button, new object[] { Message.Create(((Control)button).Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)0x50005) });
        }

        private static CheckBox Box(frmSetup setup, string label)
        {
            return setup.Controls.Find("groupBox16", true).Single().Controls.OfType<CheckBox>().Single(c => c.Text == label);
        }

        // Opens 設, sets the two boxes found by their labels, answers 確定; waits for the settings
        // to be applied (FlagChk, KeyChk).
        private static void Setup(FlashOrder5_Form fm, bool keysOff, bool keepOrders)
        {
            RobotUi.Post(() => Click(RobotUi.Field(fm, "button14")));
            frmSetup setup = (frmSetup)RobotUi.OpenForm(f => f is frmSetup && f.Visible);
            RobotUi.Run(delegate
            {
                setup.flex1[3, 1] = "F9鍵";     // Better加
                setup.flex1[3, 2] = "True";
                Box(setup, "停用熱鍵").Checked = keysOff;
                Box(setup, "不刪前委託").Checked = keepOrders;
                RobotUi.Find<Button>(setup, "button1").PerformClick();
            });
            RobotUi.Until(() => !setup.Visible && (Keys)RobotUi.Field(fm, "k_betterAdd") == Keys.F9
                && (bool)RobotUi.Field(fm, "Hotkey_flag") == !keysOff);
        }

        // The user's key on the ladder; returns the Better ticks (設定's Better檔位) before and after it.
        private static int[] Press(FlashOrder5_Form fm, Keys key)
        {
            return RobotUi.Run(delegate
            {
                int ticks = Convert.ToInt32(fm.sfrmSetup.textBox10.Text);
                typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(RobotUi.Field(fm, "_flex"), new object[] { new PreviewKeyDownEventArgs(key) });
                return new[] { ticks, Convert.ToInt32(fm.sfrmSetup.textBox10.Text) };
            });
        }

        [Fact]
        public void Flash5SetupHotKeyAndKeepOrdersBoxesDoWhatTheirLabelsSay()
        {
            Robot.RobotForm robot = RobotSession.Main;
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            RobotUi.Run(() => RobotUi.Call(robot, "OpenFlashOrder5_Form"));
            Form window = RobotUi.Until(() => robot.OwnedForms.Except(before).FirstOrDefault(f => f.Name == "FlashOrderForm5"));
            FlashOrder5_Form fm = RobotUi.Run(() => RobotUi.Descendant<FlashOrder5_Form>(window));
            try
            {
                RobotUi.Until(() => ((ComboBox)RobotUi.Field(fm, "comboBox3")).SelectedIndex >= 0);

                Setup(fm, true, true);
                int[] ticks = Press(fm, Keys.F9);
                Assert.Equal(ticks[0], ticks[1]);
                Assert.DoesNotContain("刪前單-", RobotUi.Run(() => window.Text));

                Setup(fm, false, false);
                ticks = Press(fm, Keys.F9);
                Assert.Equal(ticks[0] + 1, ticks[1]);
                Assert.StartsWith("刪前單-", RobotUi.Run(() => window.Text));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }
    }
}
