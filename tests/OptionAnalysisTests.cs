using System;
using System.Data;
using Jalnotec.Analyze;
using Jalnotec.Client;
using Xunit;

namespace Tests
{
    // 001 option figures as OptionAnalyzeGrid and OptionAnalyzeForm take them: Black-Scholes price and
    // Greeks, implied volatility back from a price, days left from Data\LastTradeDate.xml.
    [Collection("Session")]
    public class OptionAnalysisTests
    {
        static OptionAnalysisTests()
        {
            System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        // a contract month a quarter ahead: the shipped file lists months up to 2028
        private static DateTime Month()
        {
            return DateTime.Now.AddMonths(3);
        }

        [Fact]
        public void AtTheMoneyPriceAndDeltaMatchBlackScholes()
        {
            OptionAnalyzePoints a = new OptionAnalyzePoints(Month().Year, Month().Month, 0.2);
            // 64 days of a 256-day year: T = 0.25, sigma*sqrt(T) = 0.1, rate ~ 0
            a.Process(17000f, 17000f, 64f);
            double call = 17000 * (2 * 0.5199388 - 1);
            Assert.InRange(a.CallTheoryPrice, call - 1, call + 1);
            Assert.InRange(a.PutTheoryPrice, call - 1, call + 1);
            Assert.InRange(a.CallDelta, 0.519, 0.521);
            Assert.InRange(a.PutDelta, -0.481, -0.479);
        }

        [Fact]
        public void ImpliedVolatilityGivesBackTheVolatilityOfAPrice()
        {
            OptionAnalyzePoints priced = new OptionAnalyzePoints(Month().Year, Month().Month, 0.25);
            priced.Process(17500f, 18000f);
            Assert.True(priced.CallTheoryPrice > 0);
            OptionAnalyzePoints guess = new OptionAnalyzePoints(Month().Year, Month().Month, 0.1);
            double iv = guess.GetImpv(17500f, 18000f, (float)priced.CallTheoryPrice, OptionAnalyzePoints.CallOrPut.Call);
            Assert.InRange(iv, 0.249, 0.251);
            Assert.Equal(0, guess.GetImpv(17500f, 18000f, 50000f, OptionAnalyzePoints.CallOrPut.Call));
        }

        [Fact]
        public void ImpliedVolatilityAboveTheFirstGuessIsFoundToo()
        {
            // the search starts at 0.5: a price dearer than that volatility gives must still be solved
            OptionAnalyzePoints priced = new OptionAnalyzePoints(Month().Year, Month().Month, 0.8);
            priced.Process(17500f, 18000f);
            OptionAnalyzePoints guess = new OptionAnalyzePoints(Month().Year, Month().Month, 0.1);
            double iv = guess.GetImpv(17500f, 18000f, (float)priced.CallTheoryPrice, OptionAnalyzePoints.CallOrPut.Call);
            Assert.InRange(iv, 0.7995, 0.8005);
        }

        [Fact]
        public void DaysLeftComeFromTheFileAndAMonthNotListedGivesNone()
        {
            LastTradeDate ltd = new LastTradeDate();
            DateTime m = Month();
            // the last trade day is the third Wednesday: the 15th to the 21st
            float days = ltd.GetTaiwanFutureSpareDays(m.Year, m.Month);
            Assert.InRange(days, (new DateTime(m.Year, m.Month, 15) - DateTime.Now).Days + 1, (new DateTime(m.Year, m.Month, 21, 23, 59, 0) - DateTime.Now).Days + 1);
            Assert.Equal(1, ltd.GetTaiwanFutureSpareDays(2025, 1));
            Assert.Equal(0, ltd.GetTaiwanFutureSpareDays(2031, 1));
        }

        [Fact]
        public void WorthlessPutHasNoLeverageLeftFromTheStrikeBefore()
        {
            // OptionAnalyzeGrid fills its rows strike by strike from one OptionAnalyzePoints
            OptionAnalyzePoints a = new OptionAnalyzePoints(Month().Year, Month().Month, 0.2);
            a.Process(17500f, 15000f, 20f);
            Assert.True(a.PutTheoryPrice > 0 && a.PutLambda > 1);
            // far below the money the put's price comes to 0: its leverage is 0 as for a call
            a.Process(17500f, 10000f, 20f);
            Assert.Equal(0, a.PutTheoryPrice);
            Assert.Equal(0, a.PutLambda);
        }

        [Fact]
        public void BuyStrangleIsBuiltWhenTheCallsStopBelowTheWindowTop()
        {
            // OptionCorps' analysis (SimplePloyAnalyze over the session's quotes) of a month whose list
            // has its calls only up to 17500: the buy strangles are still built, up to the last listed call
            DataSet ds = new DataSet();
            ds.ReadXml("TaiwanFutureList.xml");
            foreach (DataRow r in ds.Tables[0].Select("CommodityID = 'TXO' and Options = 'C' and Convert(StrikePrice, 'System.Int32') > 17500")) r.Delete();
            InformationTableClient client = (InformationTableClient)RobotUi.Field(RobotSession.Main, "netClient");
            SimplePloyAnalyze analyze = RobotUi.Run(() => new SimplePloyAnalyze(client, ds.Tables[0]));
            RobotUi.KeepSettings();
            try
            {
                Assert.NotNull(RobotUi.Run(() => analyze.GetPloyData(SimplePloyAnalyze.PloyKind.Buy_Strangle)));
            }
            finally
            {
                RobotUi.Run(() => analyze.Close());
            }
        }
    }
}
