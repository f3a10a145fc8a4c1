/*
 * Clicks the English entry of the Language menu and checks the culture, one LocalString lookup and
 * the menu texts. It then clicks 中文 and checks that every visible menu text is the same as in a
 * snapshot taken before the first click. The finally block goes back to zh-tw if needed and writes
 * every snapshot text back, hidden items included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.Common;
using Robot;
using Xunit;

namespace Tests
{
    // The Language menu (InitializeLocalString: one entry per Language\*.resources) and its
    // entries (miLanguage_Click → ChangeLanguage → UpdateMainMenuTest).
    [Collection("Session")]
    public class RobotLanguageTests
    {
        /// <summary>
        /// A depth-first walk that yields each item before its submenus. The order is the same on
        /// every call, so index i in one snapshot names the same item as index i in any later one.
        /// </summary>
        private static IEnumerable<MenuItem> All(Menu.MenuItemCollection items)
        {
            foreach (MenuItem m in items)
            {
                yield return m;
                foreach (MenuItem sub in All(m.MenuItems)) yield return sub;
            }
        }

        /// <summary>
        /// An item counts as shown only if it and each MenuItem above it is Visible. The loop ends
        /// at a top-level item, whose Parent is the main menu and so no MenuItem.
        /// </summary>
        private static bool Shown(MenuItem m)
        {
            for (; m != null; m = m.Parent as MenuItem)
                if (!m.Visible) return false;
            return true;
        }

        [Fact]
        public void EachEntryShowsItsLanguageAndEnglishRelabelsTheMenus()
        {
            RobotForm robot = RobotSession.Main;
            MenuItem language = RobotWindowsTests.Menu("Language");
            MenuItem[] entries = RobotUi.Run(() => language.MenuItems.Cast<MenuItem>().ToArray());
            // Sorting the entry texts ordinally makes the check independent of the order the
            // entries were added in.
            Assert.Equal(new[] { "English(en-us)", "中文(zh-tw)" }, RobotUi.Run(() => entries.Select(m => m.Text).OrderBy(t => t, StringComparer.Ordinal).ToArray()));
            MenuItem english = entries.Single(m => m.Text.StartsWith("English"));
            MenuItem chinese = entries.Single(m => m.Text.StartsWith("中文"));
            MenuItem[] all = RobotUi.Run(() => All(robot.Menu.MenuItems).ToArray());
            // Taken before any click: texts[i] is the starting text of all[i].
            string[] texts = RobotUi.Run(() => all.Select(m => m.Text).ToArray());
            try
            {
                RobotUi.Run(() => english.PerformClick());
                Assert.Equal("en-us", AppSets.LanguageCulture);
                Assert.Equal("Login failed", LocalString.GetString("登入失敗"));
                string[] now = RobotUi.Run(() => all.Select(m => m.Text).ToArray());
                // Items whose Parent is the main menu are the top-level menus, and the first four
                // of them come in walk order.
                Assert.Equal(new[] { "File", "Real-time Information", "Orders and Reports", "Options" }, now.Where((t, i) => all[i].Parent == robot.Menu).Take(4));
                Assert.Contains("Quote Board", now);
                Assert.Contains("Trade Query", now);
                Assert.Contains("Close All Windows", now);
                Assert.DoesNotContain("行情表", now);

                // back to 中文: the menus the user sees read as at the start
                RobotUi.Run(() => chinese.PerformClick());
                Assert.Equal("zh-tw", AppSets.LanguageCulture);
                Assert.Equal("登入失敗", LocalString.GetString("登入失敗"));
                now = RobotUi.Run(() => all.Select(m => m.Text).ToArray());
                // (即時新聞 and 即時回報 take the names of their toolbar buttons, whose keys they share)
                string[] toolbarNamed = { "新聞", "回報視窗" };
                bool[] shown = RobotUi.Run(() => all.Select(m => Shown(m) && !toolbarNamed.Contains(m.Text)).ToArray());
                Assert.Equal(texts.Where((t, i) => shown[i]), now.Where((t, i) => shown[i]));
                // OrderBy puts false before true, so 新聞 comes before 回報視窗 as in toolbarNamed;
                // Distinct keeps each text once.
                Assert.Equal(toolbarNamed, now.Where(t => toolbarNamed.Contains(t)).Distinct().OrderBy(t => t == "回報視窗"));
            }
            finally
            {
                RobotUi.Run(delegate
                {
                    // Covers a failing assert before the switch back to 中文.
                    if (AppSets.LanguageCulture != "zh-tw") chinese.PerformClick();
                    // Hidden and toolbar-named items get their starting texts back too, so later
                    // tests see the menus as they began.
                    for (int i = 0; i < all.Length; i++) all[i].Text = texts[i];
                });
            }
        }
    }
}
