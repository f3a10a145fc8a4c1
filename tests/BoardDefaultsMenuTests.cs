using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.UI;
using Xunit;

namespace Tests
{
    // The quote board's right-click 清除預設值 (QuotationBoardControl.RestoreDefaule →
    // ComponentManager.RestoreToDefaule_Board): the saved board settings are dropped, and the
    // next 行情表 opens with the plain board.
    [Collection("Session")]
    public class BoardDefaultsMenuTests
    {
        [Fact]
        public void BoardOpensAgainAfterItsDefaultsAreCleared()
        {
            Form first = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            Form second = null;
            try
            {
                QuotationBoardList list = RobotUi.Run(() => RobotUi.Descendant<QuotationBoardList>(first));
                RobotUi.Until(() => list.qbc.LoadCompleted);
                MenuItem clear = RobotUi.Run(() => list.qbc.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == "清除預設值"));
                RobotUi.Run(() => clear.PerformClick());

                second = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
                QuotationBoardList board = RobotUi.Run(() => RobotUi.Descendant<QuotationBoardList>(second));
                Assert.True(RobotUi.Until(() => board.qbc.LoadCompleted));
            }
            finally
            {
                File.Delete("UserDefine.xml");
                RobotUi.Run(delegate { first.Close(); if (second != null) second.Close(); });
            }
        }

        // A UserDefine.xml that does not read back (a save cut short) leaves the next 行情表 on the
        // plain board, as with no saved settings.
        [Fact]
        public void BoardOpensOnThePlainLayoutWhenTheSavedSettingsDoNotReadBack()
        {
            // the session first: it makes the run folder the working folder the board reads from
            Assert.NotNull(RobotSession.Main);
            byte[] kept = File.Exists("UserDefine.xml") ? File.ReadAllBytes("UserDefine.xml") : null;
            File.WriteAllText("UserDefine.xml", "<SOAP-ENV:Envelope xmlns:SOAP-ENV=");
            Form window = null;
            try
            {
                window = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
                QuotationBoardList board = RobotUi.Run(() => RobotUi.Descendant<QuotationBoardList>(window));
                Assert.True(RobotUi.Until(() => board.qbc.LoadCompleted));
            }
            finally
            {
                if (window != null) RobotUi.Run(() => window.Close());
                if (kept == null) File.Delete("UserDefine.xml"); else File.WriteAllBytes("UserDefine.xml", kept);
            }
        }

        // A closed 行情表 saved its settings on closing (QuotationBoardlist.Close): the collector does
        // not dispose its board again later, writing UserDefine.xml from its own thread while a new
        // board reads it.
        [Fact]
        public void ClosedBoardIsNotSavedAgainByTheCollector()
        {
            byte[] kept = File.Exists("UserDefine.xml") ? File.ReadAllBytes("UserDefine.xml") : null;
            Form window = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            RobotUi.Run(() => window.Close());
            window = null;
            File.Delete("UserDefine.xml");
            for (int i = 0; i < 3; i++) { System.GC.Collect(); System.GC.WaitForPendingFinalizers(); }
            bool saved = File.Exists("UserDefine.xml");
            if (kept == null) File.Delete("UserDefine.xml"); else File.WriteAllBytes("UserDefine.xml", kept);
            Assert.False(saved);
        }
    }
}
