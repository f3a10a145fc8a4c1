using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Jalnotec.Client;
using Xunit;

namespace Tests
{
    // Items that open a web page: the browser window goes to the URL the code builds from the
    // settings and the login, and the broker stand-in serves it. (Mono's WebBrowser has no engine
    // here, so only the pages kept in the project's wWebBrowser.UrlAddress can be read back.)
    [Collection("Session")]
    public class RobotWebPageTests
    {
        private static WebBrowser Browser(Form f)
        {
            return f.Controls.OfType<WebBrowser>().Single();
        }

        internal static void Served(string url)
        {
            using (WebClient web = new WebClient())
                Assert.NotEmpty(web.DownloadString(url));
        }

        [Fact]
        public void TradeQueryPageCarriesTheSessionKeyAndCompany()
        {
            // the toolbar's 交易查詢 (ToolBarButton_Click → OpenQueryTradeForm → TradeQuery_Form)
            Robot.RobotForm robot = RobotSession.Main;
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            RobotUi.Run(() => RobotUi.Call(robot, "OpenQueryTradeForm", "交易查詢"));
            Form window = RobotSession.NewOwned(before).Single();
            Assert.True(RobotUi.Run(() => window.Visible));
            string url = RobotUi.Run(() => ((Rensaren.News.wWebBrowser)Browser(window)).UrlAddress);
            ClientLogin login = RobotSession.Login;
            Assert.Equal(Broker.Config("QueryTradeServer") + "?UK=" + login.xmlUK + "&MemberType=F&Company=F021000", url);
            Served(url);
            RobotUi.Run(() => window.Close());
        }

    }
}
