using DALREBEX.ETCLibrary;
using Xunit;

namespace Tests
{
    // Overseas fills arrive in report scale; the report grid turns them back with Rep2Price.
    public class PriceScaleTests
    {
        [Fact]
        public void ReportScaleRoundTripsAndUnknownCodeStaysAsGiven()
        {
            Assert.Equal("25000", OrderFunction.Price2Rep("HO", "2.5"));
            Assert.Equal("2.5", OrderFunction.Rep2Price("HO", "25000"));
            Assert.Equal("0", OrderFunction.Price2Rep("ES", ""));
            Assert.Equal("1.25", OrderFunction.Price2Rep("es", "1.25"));
        }
    }
}
