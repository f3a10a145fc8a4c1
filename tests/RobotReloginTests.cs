using System.Windows.Forms;
using Jalnotec.Client;
using Robot;
using Xunit;

namespace Tests
{
    // 重新登入 (menuItem_ReLogin_Click): Logout, loginForm again through ProcessAuth, then a new
    // report connection for the new session; the main window and its windows stay as they were.
    [Collection("Session")]
    public class RobotReloginTests
    {
        [Fact]
        public void ReloginEndsLoggedInAgainWithANewSessionAndReportLink()
        {
            RobotForm robot = RobotSession.Main;
            MenuItem item = RobotWindowsTests.Menu("重新登入");
            ClientLogin before = ClientLogin.RealClientLogin;
            ReportClient oldReports = before.reportClient;
            Form[] windows = RobotUi.Run(() => robot.OwnedForms);

            RobotUi.Post(() => item.PerformClick());
            Form login = RobotUi.OpenForm(f => f is loginForm && f.Visible);
            Assert.Null(ClientLogin.RealClientLogin);
            RobotSession.LogIn(login, "7654321", "trade5678");
            // the click's handler goes on when the dialog closes (isLogin, then the report connection)
            ClientLogin after = RobotUi.Until(() => !login.Visible && ClientLogin.RealClientLogin != null && ClientLogin.RealClientLogin.reportClient != null ? ClientLogin.RealClientLogin : null);
            Assert.True((bool)RobotUi.Field(robot, "isLogin"));
            RobotSession.Login = after;

            Assert.NotSame(before, after);
            Assert.Equal("7654321", after.LoginName);
            Assert.NotEqual(before.xmlUK, after.xmlUK);
            Assert.Same(after, ClientLogin.ClientLoginList["7654321"]);
            Assert.NotSame(oldReports, after.reportClient);
            Assert.False(oldReports.clientReportServer.IsConnected);
            RobotUi.Until(() => after.reportClient.clientReportServer.IsConnected);
            Assert.True(RobotUi.Run(() => robot.Visible));
            Assert.Equal(windows, RobotUi.Run(() => robot.OwnedForms));
        }
    }
}
