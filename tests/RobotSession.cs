using System;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.Client;
using Robot;

namespace Tests
{
    // The program as RobotForm.Main starts it, once for the tests that need the main window: the
    // constructor, ProcessAuth with loginForm filled in as the user does (demo / demo1234 against the
    // login stand-in), processMultiLogin, then the window shown (Robot_Load: quotes, reports, orders).
    public static class RobotSession
    {
        private static readonly Lazy<RobotForm> form = new Lazy<RobotForm>(Start);
        public static ClientLogin Login;

        public static RobotForm Form
        {
            get
            {
                RobotForm f = form.Value;
                // other tests of the collection log in on their own; the window's user comes back
                ClientLogin.CurrentClientLogin = Login;
                ClientLogin.RealClientLogin = Login;
                return f;
            }
        }

        private static RobotForm Start()
        {
            string dummy = Broker.LoginServerURI;   // the run folder as working folder
            RobotForm robot = RobotUi.Run(() => new RobotForm());
            bool? auth = null;
            RobotUi.Post(delegate { auth = (bool)RobotUi.Call(robot, "ProcessAuth"); });
            Form login = RobotUi.OpenForm(f => f is loginForm);
            LogIn(login, "demo", "demo1234");
            RobotUi.Until(() => auth.HasValue);
            if (auth != true) throw new InvalidOperationException("login refused");
            Login = ClientLogin.RealClientLogin;
            RobotUi.Run(delegate
            {
                RobotUi.Call(robot, "processMultiLogin");
                robot.Show();
            });
            RobotUi.Until(() => (bool)RobotUi.Field(robot, "isRobotFormLoad"), 60000);
            return robot;
        }

        // Types the user and password into loginForm and presses Enter in the password box
        // (txtPwd_KeyPress → labLogin_Click); the click runs on, so a dialog it opens can be driven.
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
            return RobotUi.Run(() => Form.OwnedForms.Except(before).ToArray());
        }
    }
}
