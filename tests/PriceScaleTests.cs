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

        // A fall (a negative change or price) as the quote boards show it through 023 Display
        // (025 QuotationBoard.displayValue, OptionPriceBoard): two decimals of -1.50 stay -1.50.
        [Fact]
        public void NegativePriceKeepsItsLastDigit()
        {
            Assert.Equal("-1.50", Jalnotec.Messages.Display.FixPointToString(-1.5f, 2, 2));
            Assert.Equal("1.50", Jalnotec.Messages.Display.FixPointToString(1.5f, 2, 2));
            Assert.Equal("-1.50", Jalnotec.Messages.Display.FixPointToStringPrice(-1.5, 2, 2));
        }

        // 019 TechLine's price labels (scale, crosshair, high/low marks) for code 23, whose tick
        // MinJumpPrice gives as a quarter of a 32nd: 2 and 16.25/32 reads 2'16.25.
        [Fact]
        public void ChartPriceOfCode23IsAFraction()
        {
            System.Reflection.MethodInfo f = typeof(TechLine.PowClass).Assembly.GetType("TechLine.UserDefine").GetMethod("FloatSeatToString");
            Assert.Equal("2'16.25", f.Invoke(null, new object[] { 2.5078125f, 23 }));
        }
    }
}
