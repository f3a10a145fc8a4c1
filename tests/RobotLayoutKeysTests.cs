/*
 * Tests how the main window swaps its child windows. LoadsTheLayout is shared by the F1 key and
 * the status-bar button "12". It opens a wave window, runs the given press on the UI thread, and
 * checks that the wave window is gone. It then checks that panelCenter holds exactly a new
 * panelDown and panelTop hosting a quote board list and a tech-line control, and that the pressed
 * panel shows its icon. The other tests check the close-all menu entry, a 檢視 layout entry, and the
 * music switch's icon.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Robot;
using Xunit;

namespace Tests
{
    // F1-F12 (RobotForm_KeyDown) and the status-bar buttons "1".."12" (sBar_PanelClick) close the
    // windows and load the shipped Layout\LayoutNN.lay; 關閉所有子視窗 closes every child window.
    [Collection("Session")]
    public class RobotLayoutKeysTests
    {
        /// <summary>
        /// panel is the zero-based status-bar index of the pressed button: 0 for F1, 11 for "12".
        /// </summary>
        private static void LoadsTheLayout(Action press, int panel)
        {
            RobotForm robot = RobotSession.Main;
            Form wave = RobotWindowsTests.Open("走勢圖-2", "QuoteWave.QuoteWave");
            Control center = RobotUi.Find<Panel>(robot, "panelCenter");
            // The earlier controls are kept so that an empty Intersect proves the two frames are
            // new instances, not the old ones renamed.
            Control[] old = RobotUi.Run(() => center.Controls.Cast<Control>().ToArray());

            RobotUi.Run(press);
            // Passes whether the wave window was disposed or only detached from the main window's
            // owned forms.
            Assert.True(RobotUi.Run(() => wave.IsDisposed || !robot.OwnedForms.Contains(wave)));
            Control[] frames = RobotUi.Run(() => center.Controls.OfType<Panel>().ToArray());
            Assert.Equal(new[] { "panelDown", "panelTop" }, frames.Select(p => p.Name).OrderBy(n => n));
            Assert.Empty(frames.Intersect(old));
            Assert.True(RobotUi.Run(() => frames.Any(p => RobotWindowsTests.Hosts(p, "Jalnotec.UI.QuotationBoardList"))));
            Assert.True(RobotUi.Run(() => frames.Any(p => RobotWindowsTests.Hosts(p, "Rensaren.Browser.TechlineControl"))));
            // The expected icon is at index 9 + panel * 2 of StateBarIcons: 9 for panel 0, 31 for
            // panel 11. It must be the same instance the panel now shows.
            Icon lit = ((Icon[])RobotUi.Field(robot, "StateBarIcons"))[9 + panel * 2];
            Assert.Same(lit, RobotUi.Run(() => RobotUi.Find<StatusBar>(robot, "sBar").Panels[panel].Icon));
        }

        [Fact]
        public void FunctionKeyLoadsItsLayout()
        {
            RobotForm robot = RobotSession.Main;
            LoadsTheLayout(() => RobotUi.Call(robot, "RobotForm_KeyDown", robot, new KeyEventArgs(Keys.F1)), 0);
        }

        [Fact]
        public void StatusBarButtonLoadsItsLayout()
        {
            RobotForm robot = RobotSession.Main;
            StatusBar bar = RobotUi.Find<StatusBar>(robot, "sBar");
            StatusBarPanel twelve = RobotUi.Run(() => bar.Panels.Cast<StatusBarPanel>().Single(p => p.Text == "12"));
            // Single fails unless exactly one panel reads "12". A left click on it goes straight
            // to the handler, with index 11 for the icon check.
            LoadsTheLayout(() => RobotUi.Call(robot, "sBar_PanelClick", bar, new StatusBarPanelClickEventArgs(twelve, MouseButtons.Left, 1, 0, 0)), 11);
        }

        [Fact]
        public void CloseAllSubWindowsClosesEveryChildWindow()
        {
            RobotForm robot = RobotSession.Main;
            Form wave = RobotWindowsTests.Open("走勢圖-2", "QuoteWave.QuoteWave");
            Form board = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            MenuItem item = RobotWindowsTests.Menu("關閉所有子視窗");
            RobotUi.Run(() => item.PerformClick());
            Assert.True(RobotUi.Run(() => wave.IsDisposed && board.IsDisposed));
            // Beyond the disposed forms, the manageForms list must have no items left.
            Assert.Empty(RobotUi.Run(() => ((ManageForms)RobotUi.Field(robot, "manageForms")).Items));
        }

        // 檢視's entries for the Layout\*.lay files (AddCustomsLayout → ItemCustomsLayout_Click)
        // close the windows and load the file the entry names.
        [Fact]
        public void ViewMenuLayoutEntryLoadsItsFile()
        {
            RobotForm robot = RobotSession.Main;
            Form wave = RobotWindowsTests.Open("走勢圖-2", "QuoteWave.QuoteWave");
            Control center = RobotUi.Find<Panel>(robot, "panelCenter");
            Control[] old = RobotUi.Run(() => center.Controls.Cast<Control>().ToArray());
            // The entry is found by its text. The checks repeat the first part of LoadsTheLayout
            // without the hosted-control and icon checks.
            MenuItem entry = RobotWindowsTests.Menu("Layout05");

            RobotUi.Run(() => entry.PerformClick());
            Assert.True(RobotUi.Run(() => wave.IsDisposed || !robot.OwnedForms.Contains(wave)));
            Control[] frames = RobotUi.Run(() => center.Controls.OfType<Panel>().ToArray());
            Assert.Equal(new[] { "panelDown", "panelTop" }, frames.Select(p => p.Name).OrderBy(n => n));
            Assert.Empty(frames.Intersect(old));
        }

        // The status bar's 警示音樂開關 (sBar_PanelClick): a click stops the alarm music when it plays
        // and does nothing otherwise, also when no alarm music was set up (警示設定 without sound).
        [Fact]
        public void SwitchWithNoMusicPlayingLeavesItOff()
        {
            RobotForm robot = RobotSession.Main;
            StatusBar bar = RobotUi.Find<StatusBar>(robot, "sBar");
            StatusBarPanel music = RobotUi.Run(() => bar.Panels.Cast<StatusBarPanel>().Single(p => p.Text == "警示音樂開關"));
            RobotUi.Run(() => RobotUi.Call(robot, "sBar_PanelClick", bar, new StatusBarPanelClickEventArgs(music, MouseButtons.Left, 1, 0, 0)));
            // The test takes the icon at index 35 as the off state. After a click with no music
            // playing, the panel must still show that same instance.
            Icon off = ((Icon[])RobotUi.Field(robot, "StateBarIcons"))[35];
            Assert.Same(off, RobotUi.Run(() => music.Icon));
        }
    }
}
