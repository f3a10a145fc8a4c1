/*
 * Holds two static settings: a value of 200 and a trading-tax rate of 0.125%.
 */
namespace Jalnotec.Analyze
{
    public class FutureSetup
    {
        public FutureSetup()
        {

        }

        public static int BigTaiwanFuture= 200;
        /// <summary>
        /// 交易稅
        /// </summary>
        public static float Tax = 0.00125f;	
    }
}
