/*
 * Saves the main window's layout to a file, loads it back, and checks that the same frames and
 * hosted windows return; it also checks that a layout file held open for reading by another
 * program still loads. Frames, the sorted names of panelCenter's Panel children, is the measure
 * both tests use, and RobotMenuJobsTests uses it too. The first test keeps an order: it reads the
 * frames and saves while both windows are open, closes them, and notes the owned forms before the
 * load.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Robot;
using Xunit;

namespace Tests
{
    // A layout saved (SaveLayoutData, as 儲存畫面配置 and the exit save do) and loaded back
    // (LoadDefaultLayout, as 載入畫面配置 and F1-F12 do): the same frames and windows come back.
    [Collection("Session")]
    public class RobotLayoutTests
    {
        internal static string[] Frames(RobotForm robot)
        {
            Control center = RobotUi.Find<Panel>(robot, "panelCenter");
            // Sorting makes the comparison ignore the order of the controls: panelTop added before
            // panelDown still reads panelDown, panelTop.
            return center.Controls.OfType<Panel>().Select(p => p.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void SavedLayoutLoadsBackWithTheSameFramesAndWindows()
        {
            RobotForm robot = RobotSession.Main;
            string file = Path.GetFullPath(@"Layout/RobotLayoutTests.lay");
            Form wave = RobotWindowsTests.Open("走勢圖-2", "QuoteWave.QuoteWave");
            Form board = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            string[] frames = RobotUi.Run(() => Frames(robot));
            Assert.NotEmpty(frames);

            RobotUi.Run(() => robot.SaveLayoutData(file));
            Assert.True(File.Exists(file));
            // Closed before the load, so any window hosting these types afterwards was opened by
            // the load.
            RobotUi.Run(delegate { wave.Close(); board.Close(); });

            // Taken before the load so that the forms it opens can be told apart from those
            // already owned.
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            RobotUi.Run(() => RobotUi.Call(robot, "LoadDefaultLayout", file));
            Form[] opened = RobotSession.NewOwned(before);
            Assert.Contains(opened, f => RobotUi.Run(() => RobotWindowsTests.Hosts(f, "QuoteWave.QuoteWave")));
            Assert.Contains(opened, f => RobotUi.Run(() => RobotWindowsTests.Hosts(f, "Jalnotec.UI.QuotationBoardList")));
            Assert.Equal(frames, RobotUi.Run(() => Frames(robot)));
            // Closes the reopened windows, leaving the owned forms as they were before the test.
            RobotUi.Run(delegate { foreach (Form f in opened) f.Close(); });
        }

        // a layout file that another program holds open for reading (a backup or a virus scan)
        // still loads: the load only reads it
        [Fact]
        public void LayoutFileHeldOpenForReadingStillLoads()
        {
            RobotForm robot = RobotSession.Main;
            string file = Path.GetFullPath(@"Layout/Layout05.lay");
            Control center = RobotUi.Find<Panel>(robot, "panelCenter");
            // The controls before the load, kept to show afterwards that none of them was reused.
            Control[] old = RobotUi.Run(() => center.Controls.Cast<Control>().ToArray());
            // While this read-only stream with FileShare.Read is open, the load can open the file
            // only if it asks for read access alone.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                RobotUi.Run(() => RobotUi.Call(robot, "LoadDefaultLayout", file));
            Control[] frames = RobotUi.Run(() => center.Controls.OfType<Panel>().ToArray());
            Assert.Equal(new[] { "panelDown", "panelTop" }, frames.Select(p => p.Name).OrderBy(n => n));
            // Every frame after the load is a new control.
            Assert.Empty(frames.Intersect(old));
        }
    }
}
