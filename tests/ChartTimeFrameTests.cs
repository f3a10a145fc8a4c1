using TechLine;
using Xunit;

namespace Tests
{
    // 019 TechLine: a longer time frame from the time-frame menu (ChangeCommodity makes the chart's
    // PowClass with that interval); its bars are merged from the one-minute bars of the K-line frames.
    public class ChartTimeFrameTests
    {
        [Fact]
        public void FiveMinuteBarsMergeTheMinutesFromTheOpen()
        {
            // one-minute bars 8:45 to 8:50, the market opening at 8:45
            PowClass pow = IndicatorTests.SixBars(5);
            Assert.Equal(5, pow.Interval);
            Assert.Equal(2, pow.Count);

            // 8:45-8:49: first open, highest high, lowest low, last close, volumes added
            UnitStruct first = pow[0];
            Assert.Equal(845, first.Hour * 100 + first.Minute);
            Assert.Equal(new float[] { 17500, 17545, 17490, 17530 }, new[] { first.open, first.high, first.low, first.close });
            Assert.Equal(20, first.volumn);
            // 8:50 starts the next bar
            UnitStruct next = pow[1];
            Assert.Equal(850, next.Hour * 100 + next.Minute);
            Assert.Equal(new float[] { 17530, 17560, 17525, 17555 }, new[] { next.open, next.high, next.low, next.close });
            Assert.Equal(1, next.volumn);
        }
    }
}
