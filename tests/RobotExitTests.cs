using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Robot;
using Xunit;

namespace Tests
{
    // 離開 with 離開儲存畫面 ticked: RobotForm_Closing saves the layout to Data\MainLayout.bin.
    // Closing the main window ends the program (Application.Exit in RobotForm_Closed), so this
    // runs a session of its own in a second application domain.
    [Collection("Session")]
    public class RobotExitTests
    {
        public class ExitRun : MarshalByRefObject
        {
            public string[] CloseWithTheBoxTicked()
            {
                RobotForm robot = RobotSession.Main;
                Form wave = RobotWindowsTests.Open("走勢圖-2", "QuoteWave.QuoteWave");
                MenuItem box = RobotWindowsTests.Menu("離開儲存畫面");
                if (!RobotUi.Run(() => box.Checked)) RobotUi.Run(() => box.PerformClick());
                File.Delete(@"Data/MainLayout.bin");
                RobotUi.Run(() => robot.Close());
                using (FileStream f = File.OpenRead(@"Data/MainLayout.bin"))
                {
                    Robot.LayoutState saved = (Robot.LayoutState)new BinaryFormatter().Deserialize(f);
                    return saved.FrameLayoutList.Cast<Robot.FrameLayout>().Select(x => "frame " + x.Name)
                        .Concat(saved.FormLayoutList.Cast<Robot.FormLayout>().Select(x => "form " + x.Name)).ToArray();
                }
            }
        }

        [Fact]
        public void ExitSavesTheLayoutWithItsWindowsWhenTicked()
        {
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
            };
            // the domain stays loaded: threads of the closed program may still be ending
            AppDomain exit = AppDomain.CreateDomain("RobotExitTests", null, setup);
            ExitRun run = (ExitRun)exit.CreateInstanceAndUnwrap(typeof(ExitRun).Assembly.FullName, typeof(ExitRun).FullName);
            string[] saved = run.CloseWithTheBoxTicked();
            Assert.Contains("frame panelTop", saved);
            Assert.Contains("frame panelQuotation", saved);
            Assert.Contains("form QuoteWaveForm", saved);
        }
    }
}
