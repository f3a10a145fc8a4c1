using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.Client;
using Robot;
using Rensaren.Login;
using Xunit;

namespace Tests
{
    // loginForm as RobotForm.ProcessAuth shows it, against the login stand-in.
    [Collection("Session")]
    public class RobotLoginTests
    {
        [Fact]
        public void LoginReachesTheMainWindowWithTheMenusOfTheRights()
        {
            RobotForm robot = RobotSession.Main;
            Assert.Equal("7654321", ClientLogin.RealClientLogin.LoginName);
            Assert.Equal(12, ClientLogin.RealClientLogin.xmlUK.Length);
            Assert.True(RobotUi.Run(() => robot.Visible));
            // trader is a futures user ("F") with the strategy right (1119)
            Assert.True(RobotWindowsTests.Menu("出入金查詢").Visible);
            Assert.True(RobotWindowsTests.Menu("帳號維護作業").Visible);
            Assert.NotNull(ClientLogin.RealClientLogin.reportClient);
        }

        [Fact]
        public void WrongPasswordKeepsTheLoginScreenWithTheServersMessage()
        {
            loginForm login = null;
            DialogResult? result = null;
            bool failed = false;
            RobotUi.Post(delegate
            {
                login = new loginForm();
                login.IdentifyFailEvent += delegate { failed = true; };
                result = login.ShowDialog();
            });
            RobotUi.OpenForm(f => f == login && f.Visible);
            RobotSession.LogIn(login, "demo", "wrong");
            string message = RobotUi.CloseMessageBox();
            Assert.Contains("密碼錯誤", message);
            RobotUi.Until(() => failed);
            Assert.False(login.Identifyflag);
            Assert.Equal("登入失敗", RobotUi.Run(() => RobotUi.Find<Label>(login, "labelStatus").Text));
            RobotUi.Run(() => login.Close());
            RobotUi.Until(() => result.HasValue);
        }

        // RESULT -8 (newbie must change its password): DoLogin opens FirstLoginForm, whose new
        // password the stand-in takes; the next login with it succeeds. The stand-in keeps the
        // change until it restarts, so this runs once per broker start (as CI starts it).
        [Fact]
        public void FirstLoginChangesThePasswordAtTheServer()
        {
            string newPassword = "new" + DateTime.Now.Ticks % 100000;
            ClientLogin probe = new ClientLogin(Broker.LoginServerURI, "newbie", "first0000", "F021000");
            probe.Login();
            Assert.True(probe.xmlResult == "-8", "the login stand-in must be freshly started: newbie's first password was already changed (RESULT " + probe.xmlResult + ")");
            loginForm login = null;
            RobotUi.Post(delegate
            {
                login = new loginForm();
                login.ShowDialog();
            });
            RobotUi.OpenForm(f => f == login && f.Visible);
            RobotSession.LogIn(login, "newbie", "first0000");
            Form first = RobotUi.OpenForm(f => f is FirstLoginForm);
            RobotUi.Run(delegate
            {
                RobotUi.Find<TextBox>(first, "txtNewPwd").Text = newPassword;
                RobotUi.Find<TextBox>(first, "txtConfirmPwd").Text = newPassword;
                RobotUi.Find<Button>(first, "btnOK").PerformClick();
            });
            RobotUi.Until(() => first.IsDisposed || !first.Visible);
            RobotUi.Run(() => login.Close());
            Assert.True(new ClientLogin(Broker.LoginServerURI, "newbie", newPassword, "F021000").Login());
        }

        // The branch chosen on the login screen is kept in Data\Company.dat (written in Big5 by
        // labLogin_Click) and shown again when the login screen next opens (loginForm_Load).
        [Fact]
        public void BranchChosenAtLoginIsShownAgainNextTime()
        {
            byte[] kept = File.Exists(@"Data/Company.dat") ? File.ReadAllBytes(@"Data/Company.dat") : null;
            try
            {
                loginForm login = null;
                DialogResult? result = null;
                RobotUi.Post(delegate
                {
                    login = new loginForm();
                    result = login.ShowDialog();
                });
                RobotUi.OpenForm(f => f == login && f.Visible);
                RobotUi.Run(() => RobotUi.Find<ComboBox>(login, "comboBoxCompany").SelectedItem = "F021009-台北分公司");
                RobotSession.LogIn(login, "demo", "wrong");
                RobotUi.CloseMessageBox();
                // the click ends the dialog (DialogResult OK) once its handler is through
                RobotUi.Until(() => result.HasValue);
                RobotUi.Run(() => login.Dispose());

                loginForm again = null;
                RobotUi.Post(delegate
                {
                    again = new loginForm();
                    again.ShowDialog();
                });
                RobotUi.OpenForm(f => f == again && f.Visible);
                Assert.Equal("F021009-台北分公司", RobotUi.Run(() => RobotUi.Find<ComboBox>(again, "comboBoxCompany").Text));
                RobotUi.Run(() => again.Close());
            }
            finally
            {
                if (kept == null) File.Delete(@"Data/Company.dat"); else File.WriteAllBytes(@"Data/Company.dat", kept);
            }
        }
    }
}
