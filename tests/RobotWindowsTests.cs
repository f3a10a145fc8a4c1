/*
 * Each named menu item of the shared main window is found by its text and clicked, and the test
 * waits for a new visible window of the main window whose control tree holds a control of the
 * named type. Menu searches the whole menu tree on the UI thread, Open takes the owned windows
 * before the click so only a window made by that click counts, and Hosts matches the type anywhere
 * down the window's controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // The windows RobotForm opens from its menus (the wrappers of 015's Rensaren namespaces): each
    // menu item gives a window of the main window hosting the part's control.
    [Collection("Session")]
    public class RobotWindowsTests
    {
        /// <summary>
        /// Going through RobotSession.Main puts the session's login and settings back before the
        /// search; null when no item has this text.
        /// </summary>
        internal static MenuItem Menu(string text)
        {
            Robot.RobotForm robot = RobotSession.Main;
            return RobotUi.Run(() => Find(robot.Menu.MenuItems, text));
        }

        /// <summary>
        /// Pre-order search: an item is checked before its submenu, and its submenu before the next
        /// sibling, so the first match in that order wins.
        /// </summary>
        private static MenuItem Find(Menu.MenuItemCollection items, string text)
        {
            foreach (MenuItem m in items)
            {
                if (m.Text == text) return m;
                MenuItem sub = Find(m.MenuItems, text);
                if (sub != null) return sub;
            }
            return null;
        }

        /// <summary>
        /// A control whose base type has the full name also matches; otherwise every child is
        /// searched recursively.
        /// </summary>
        internal static bool Hosts(Control c, string typeName)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
                if (t.FullName == typeName) return true;
            return c.Controls.Cast<Control>().Any(x => Hosts(x, typeName));
        }

        // Clicks the menu item and gives the new window of the main window hosting typeName.
        internal static Form Open(string menu, string typeName)
        {
            Robot.RobotForm robot = RobotSession.Main;
            // Windows already open from earlier tests are left out, so they cannot satisfy the
            // wait below.
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            MenuItem item = Menu(menu);
            Assert.NotNull(item);
            RobotUi.Run(() => item.PerformClick());
            // Gives null until such a window shows, so Until polls every 100 ms for up to 30 s.
            return RobotUi.Until(() => robot.OwnedForms.Except(before).FirstOrDefault(f => f.Visible && Hosts(f, typeName)));
        }

        [Theory]
        [InlineData("行情表", "Jalnotec.UI.QuotationBoardList")]
        [InlineData("走勢圖", "WaveControl.WaveControl")]
        [InlineData("走勢圖-2", "QuoteWave.QuoteWave")]
        [InlineData("下單匣", "Jalnotec.Order.UCMandateRensaren")]
        [InlineData("小型下單匣", "Jalnotec.Order.UCMandateRensaren_Small")]
        [InlineData("簡易下單匣", "Jalnotec.Order.SimpleOrder")]
        [InlineData("多筆下單匣", "Jalnotec.Order.MutiOrderGrid")]
        [InlineData("即時回報", "Jalnotec.Order.ReportGrid")]
        public void MenuItemOpensAWindowHostingThePartsControl(string menu, string typeName)
        {
            Form window = Open(menu, typeName);
            RobotUi.Run(() => window.Close());
        }
    }
}
