using System;
using System.IO;
using System.Linq;
using Jalnotec.Common;
using System.Windows.Forms;
using Jalnotec.Client;
using Robot;

namespace Tests
{
    // The program as RobotForm.Main starts it, once for the tests that need the main window: the
    // constructor, ProcessAuth with loginForm filled in as the user does (trader's account number 7654321 / trade5678 against the
    // login stand-in), processMultiLogin, then the window shown (Robot_Load: quotes, reports, orders).
    public static class RobotSession
    {
        private static readonly Lazy<RobotForm> form = new Lazy<RobotForm>(Start);
        public static ClientLogin Login;

        public static RobotForm Main
        {
            get
            {
                RobotForm f = form.Value;
                RobotUi.KeepSettings();
                // other tests of the collection log in on their own; the window's user comes back
                ClientLogin.CurrentClientLogin = Login;
                ClientLogin.RealClientLogin = Login;
                ClientLogin.ClientLoginList[Login.LoginName] = Login;
                return f;
            }
        }

        private static RobotForm Start()
        {
            // the constructor takes the exe's folder (here the test host's) for ExecuteDirectory and
            // makes Sound\, Temp\, App\ there: the run folder is the working folder instead
            string host = Path.GetDirectoryName(Application.ExecutablePath);
            string[] made = new[] { "Sound", "Temp", "App" }.Select(d => Path.Combine(host, d)).Where(d => !Directory.Exists(d)).ToArray();
            // the layout a former run saved on exit is not this run's start
            File.Delete(@"Data/MainLayout.bin");
            File.Delete(@"Data/MainLayout.bin.xml");
            RobotForm robot = RobotUi.Run(() => new RobotForm());
            foreach (string d in made)
                if (Directory.Exists(d) && !Directory.EnumerateFileSystemEntries(d).Any()) Directory.Delete(d);
            AppSets.ExecuteDirectory = Environment.CurrentDirectory;
            EventLogs.LogDirectory = Environment.CurrentDirectory;
            // the commodity lists of the start (StockList) are in before the settings are put back
            ((System.Threading.Thread)((System.Collections.ArrayList)RobotUi.Field(robot, "list_thread"))[0]).Join(60000);
            RobotUi.KeepSettings();
            bool? auth = null;
            RobotUi.Post(delegate { auth = (bool)RobotUi.Call(robot, "ProcessAuth"); });
            Form login = RobotUi.OpenForm(f => f is loginForm);
            LogIn(login, "7654321", "trade5678");
            RobotUi.Until(() => auth.HasValue);
            if (auth != true) throw new InvalidOperationException("login refused");
            Login = ClientLogin.RealClientLogin;
            RobotUi.Run(delegate
            {
                RobotUi.Call(robot, "processMultiLogin");
                robot.Show();
            });
            RobotUi.Until(() => (bool)RobotUi.Field(robot, "isRobotFormLoad"), 60000);
            // trader's orders start on the OMS channel (API_OMS), whose link comes up after the load
            RobotUi.Until(() => Jalnotec.Order.SendOrderAPI.IsSpeedyConnected);
            // the load's position thread (GetUserPosition_thread) walks ClientLoginList, which other tests change
            System.Threading.Thread position = RobotUi.Run(() => ((System.Collections.ArrayList)RobotUi.Field(robot, "list_thread")).Cast<System.Threading.Thread>().FirstOrDefault(t => t.Name == "tGetUserPosition"));
            if (position != null) position.Join(60000);
            // at the end of the run the window closes as on exit (reports, quotes, DDE stopped), so
            // the test domain can unload
            AppDomain.CurrentDomain.DomainUnload += delegate
            {
                try { RobotUi.Run(delegate { robot.Close(); Application.ExitThread(); }, 20000); }
                catch (Exception) { }
            };
            return robot;
        }

        // Types the user and password into loginForm and clicks its login label (labLogin_Click,
        // which a Label's Click offers no public way to raise); the click runs on, so a dialog it
        // opens can be driven.
        public static void LogIn(Form login, string user, string password)
        {
            RobotUi.Run(delegate
            {
                RobotUi.Find<TextBox>(login, "txtName").Text = user;
                RobotUi.Find<TextBox>(login, "txtPwd").Text = password;
            });
            RobotUi.Post(delegate { RobotUi.Call(login, "labLogin_Click", null, EventArgs.Empty); });
        }

        // The windows the main window owns that were not there before.
        public static Form[] NewOwned(Form[] before)
        {
            RobotForm robot = Main;
            return RobotUi.Run(() => robot.OwnedForms.Except(before).ToArray());
        }
    }
}
