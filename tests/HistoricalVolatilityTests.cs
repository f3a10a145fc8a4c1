using System;
using System.Data;
using System.Reflection;
using Jalnotec.Analyze;
using Xunit;

namespace Tests
{
    // 001 HistoricalVolatility: the 30-day volatility of the index I1001 that OptionAnalyzePoints(year,
    // month) takes (OptionAnalyzeForm), from the closes the HistoryPrice service gives (newest first).
    [Collection("Session")]
    public class HistoricalVolatilityTests
    {
        static HistoricalVolatilityTests()
        {
            System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        [Fact]
        public void VolatilityIsTheAnnualisedDeviationOfTheLogReturnsOfThirtyCloses()
        {
            // the price list the service gives the class
            RobotUi.KeepSettings();
            // (the proxy through reflection: the tests do not reference System.Web.Services)
            object proxy = Activator.CreateInstance(typeof(OptionAnalyzePoints).Assembly.GetType("Jalnotec.Analyze.HistoryPrice.HistoryPrice"));
            DataTable rows = ((DataSet)RobotUi.Call(proxy, "getFutureAverageList", ",I1001,,,,")).Tables[0];
            RobotUi.KeepSettings();
            Assert.True(rows.Rows.Count >= 30);

            DateTime month = DateTime.Now.AddMonths(3);
            // the class keeps its figure for the whole program (a second instance does not fetch again):
            // start from none, whatever ran before in this process
            typeof(HistoricalVolatility).GetField("hValue", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0.0);
            double hv = new OptionAnalyzePoints(month.Year, month.Month).mHistoricalVolatility;

            // the newest close twice (its slot waits for a spot price), then 29 older: 30 log returns,
            // sample standard deviation, times sqrt(256)
            double[] p = new double[31];
            p[0] = Convert.ToDouble(rows.Rows[0]["currindex"]);
            for (int i = 1; i <= 30; i++) p[i] = Convert.ToDouble(rows.Rows[i - 1]["currindex"]);
            double[] r = new double[30];
            double mean = 0, sq = 0;
            for (int i = 0; i < 30; i++) { r[i] = Math.Log(p[i + 1] / p[i]); mean += r[i] / 30; }
            for (int i = 0; i < 30; i++) sq += (r[i] - mean) * (r[i] - mean);
            double expected = Math.Sqrt(sq / 29) * 16;

            Assert.True(expected > 0.01);
            Assert.Equal(expected, hv, 1e-9);
        }

        [Fact]
        public void ACodeWithoutHistoryLeavesTheVolatilityUnloaded()
        {
            // SimplePloyAnalyze asks by the IndexCode of its product; the service has no closes for
            // a code it does not know (an empty table)
            RobotUi.KeepSettings();
            HistoricalVolatility hv = new HistoricalVolatility("NOSUCH");
            RobotUi.KeepSettings();
            Assert.True(hv.UpdateGate);
        }

        [Fact]
        public void TheIndexVolatilityIsNotAProductsTakenBefore()
        {
            // SimplePloyAnalyze.ChangeGoods asks a stock option's volatility by its IndexCode; a TXO
            // window opened after it asks the index's again
            RobotUi.KeepSettings();
            typeof(HistoricalVolatility).GetField("hValue", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0.0);
            double index = new HistoricalVolatility().GetTaiwanFutureHistoryVolatility;
            double stock = new HistoricalVolatility("2330").GetTaiwanFutureHistoryVolatility;
            double again = new HistoricalVolatility().GetTaiwanFutureHistoryVolatility;
            RobotUi.KeepSettings();
            Assert.NotEqual(index, stock, 6);
            Assert.Equal(index, again, 1e-9);
        }

        [Fact]
        public void TheTaiwanStockClosesAskedAsyncAreReadFromTheCompletion()
        {
            // getTaiwanStockWeightedAverageListAsync from the UI thread, as a window asks it: its
            // completion gives the same DataSet of closes as the plain call
            RobotUi.KeepSettings();
            object proxy = Activator.CreateInstance(typeof(OptionAnalyzePoints).Assembly.GetType("Jalnotec.Analyze.HistoryPrice.HistoryPrice"));
            RobotUi.KeepSettings();
            DataTable rows = ((DataSet)RobotUi.Call(proxy, "getTaiwanStockWeightedAverageList")).Tables[0];
            object result = null;
            System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
            Action<object, System.ComponentModel.AsyncCompletedEventArgs> completed = delegate (object sender, System.ComponentModel.AsyncCompletedEventArgs e)
            {
                try { result = e.GetType().GetProperty("Result").GetValue(e); }
                catch (TargetInvocationException x) { result = x.InnerException; }
                done.Set();
            };
            EventInfo ev = proxy.GetType().GetEvent("getTaiwanStockWeightedAverageListCompleted");
            ev.AddEventHandler(proxy, Delegate.CreateDelegate(ev.EventHandlerType, completed.Target, completed.Method));
            RobotUi.Run(() => RobotUi.Call(proxy, "getTaiwanStockWeightedAverageListAsync"));
            Assert.True(done.WaitOne(30000));
            DataSet closes = Assert.IsAssignableFrom<DataSet>(result);
            Assert.Equal(rows.Rows[0]["currindex"], closes.Tables[0].Rows[0]["currindex"]);
        }
    }
}
