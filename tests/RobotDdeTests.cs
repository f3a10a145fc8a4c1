using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using NDde.Client;
using Xunit;

namespace Tests
{
    // 啟用DDE (mItemDDE_Click → InitalizeDDE → RobotDdeServer "Robot"): a DDE client such as Excel
    // asks for a quote field; the first request registers the commodity with the quote server, a
    // later one gets the value from the quotes that came in.
    [Collection("Session")]
    public class RobotDdeTests
    {
        [Fact]
        public void DdeRequestGetsTheQuoteOfTheCommodity()
        {
            Robot.RobotForm robot = RobotSession.Main;
            System.Windows.Forms.MenuItem item = RobotWindowsTests.Menu("啟用DDE");
            if (!RobotUi.Run(() => item.Checked)) RobotUi.Run(() => item.PerformClick());
            Assert.True(RobotUi.Run(() => item.Checked));

            DdeClient client = new DdeClient("Robot", "Quote");
            client.Connect();
            try
            {
                string name = null;
                DateTime end = DateTime.Now.AddSeconds(30);
                while ((name = client.Request("TIM,FITX,2027,01,N,0.Name", 1000)) == null && DateTime.Now < end)
                    Thread.Sleep(200);
                Assert.Equal("臺股期貨", (name ?? "").Trim());
                Assert.True(decimal.Parse(client.Request("TIM,FITX,2027,01,N,0.Ceil", 1000)) > 17500);
            }
            finally
            {
                client.Disconnect();
                RobotUi.Run(() => item.PerformClick());   // DDE off again, as the run folder had it
            }
        }

        // A Taiwan stock or index asked for by its code (topic Stock, item 2330.Price): the request
        // registers it (ddeServer_RegisterStockEvent) on the stock link, whose quotes arrive by code
        // (netClient_StockDataArrivalEvent); they reach the client as advise data and as requests.
        [Fact]
        public void DdeServesTaiwanStocksAndIndices()
        {
            Robot.RobotForm robot = RobotSession.Main;
            System.Windows.Forms.MenuItem item = RobotWindowsTests.Menu("啟用DDE");
            if (!RobotUi.Run(() => item.Checked)) RobotUi.Run(() => item.PerformClick());

            DdeClient client = new DdeClient("Robot", "Stock");
            BlockingCollection<string> advised = new BlockingCollection<string>();
            client.Advise += (s, e) => advised.Add(e.Text);
            client.Connect();
            try
            {
                client.StartAdvise("2330.Price", 1, true, 1000);
                string price;
                Assert.True(advised.TryTake(out price, 30000));
                Assert.InRange(decimal.Parse(price), 945m, 1155m);
                string index = null;
                DateTime end = DateTime.Now.AddSeconds(30);
                while ((index = client.Request("I1001.Price", 1000)) == null && DateTime.Now < end)
                    Thread.Sleep(200);
                Assert.InRange(decimal.Parse(index ?? "0"), 15705m, 19195m);
            }
            finally
            {
                client.Disconnect();
                RobotUi.Run(() => item.PerformClick());
            }
        }

        // Two clients advise the same item; when one of them disconnects, the other still gets the
        // item's new quotes.
        [Fact]
        public void AdviseGoesOnForAClientWhenAnotherOnTheSameItemDisconnects()
        {
            Robot.RobotForm robot = RobotSession.Main;
            System.Windows.Forms.MenuItem item = RobotWindowsTests.Menu("啟用DDE");
            if (!RobotUi.Run(() => item.Checked)) RobotUi.Run(() => item.PerformClick());

            DdeClient first = new DdeClient("Robot", "Stock");
            DdeClient second = new DdeClient("Robot", "Stock");
            BlockingCollection<string> advised = new BlockingCollection<string>();
            second.Advise += (s, e) => advised.Add(e.Text);
            first.Connect();
            second.Connect();
            try
            {
                first.StartAdvise("2330.Price", 1, true, 1000);
                second.StartAdvise("2330.Price", 1, true, 1000);
                string price;
                Assert.True(advised.TryTake(out price, 30000));
                first.Disconnect();
                while (advised.TryTake(out price)) { }
                Assert.True(advised.TryTake(out price, 30000));
            }
            finally
            {
                if (first.IsConnected) first.Disconnect();
                second.Disconnect();
                RobotUi.Run(() => item.PerformClick());
            }
        }

        public class RestartRun : MarshalByRefObject
        {
            public bool ServesDdeAfterTheStart()
            {
                Robot.RobotForm robot = RobotSession.Main;
                System.Windows.Forms.MenuItem item = RobotWindowsTests.Menu("啟用DDE");
                try
                {
                    RobotUi.Until(() => item.Checked, 90000);
                    DdeClient client = new DdeClient("Robot", "Quote");
                    // the server registers just after the tick
                    RobotUi.Until(delegate { try { client.Connect(); return true; } catch (NDde.DdeException) { return false; } });
                    client.Disconnect();
                    return true;
                }
                finally
                {
                    RobotUi.Run(() => robot.Close());
                }
            }
        }

        // 啟用DDE over a restart: the exit keeps the tick as EnableDDE in Data\AppSets.xml and a minute into
        // the next start (Robot_Load → startInitialDDE) the DDE server comes on again. That start runs in a
        // second application domain (as in RobotExitTests), once this domain's start has read the file.
        [Fact]
        public void DdeTickedAtExitIsOnAgainAfterTheNextStart()
        {
            Robot.RobotForm robot = RobotSession.Main;
            Thread reading = RobotUi.Run(() => ((ArrayList)RobotUi.Field(robot, "list_thread")).Cast<Thread>().FirstOrDefault(t => t.Name == "tStartInitialDDE"));
            if (reading != null) Assert.True(reading.Join(90000));
            byte[] kept = File.ReadAllBytes(@"Data/AppSets.xml");
            try
            {
                File.WriteAllText(@"Data/AppSets.xml", Regex.Replace(File.ReadAllText(@"Data/AppSets.xml"), "<EnableDDE>\\w*</EnableDDE>", "<EnableDDE>True</EnableDDE>"));
                AppDomainSetup setup = new AppDomainSetup
                {
                    ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                    ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
                };
                // the domain stays loaded: threads of the closed program may still be ending
                AppDomain next = AppDomain.CreateDomain("RobotDdeTests", null, setup);
                RestartRun run = (RestartRun)next.CreateInstanceAndUnwrap(typeof(RestartRun).Assembly.FullName, typeof(RestartRun).FullName);
                Assert.True(run.ServesDdeAfterTheStart());
            }
            finally
            {
                File.WriteAllBytes(@"Data/AppSets.xml", kept);
            }
        }
    }
}
