/*
 * Converts price strings between a product's quoted price and a scaled value, chosen by product
 * code. Price2Rep multiplies by a fixed power of ten per code, and Rep2Price divides by the same
 * factor, so the two undo each other for every listed code. Both methods are static and keep no
 * state. Each parses and formats with Convert, which uses the current culture, so the decimal
 * separator follows the running thread's culture.
 */
using System;
using DALREBEX.ETCLibrary;

namespace DALREBEX.ETCLibrary
{
    /// <summary>
    /// Each code in Price2Rep's switch needs the same factor in Rep2Price's switch, or a value sent
    /// one way will not come back the same.
    /// </summary>
    public class OrderFunction
    {
        /// <summary>
        /// All members are static, so an instance is not needed to call them.
        /// </summary>
        public OrderFunction() { }

        /// <summary>
        /// 商品→榜單配單價
        /// </summary>
        public static String Price2Rep(String comno, String utprice)
        {
            if (utprice == "")
                utprice = "0";

            // Codes must match exactly, including case. A code not listed here skips the switch,
            // and the input comes back unchanged and unparsed.
            switch (comno)
            {
                case "ES":
                    // Example: ES with "4512.25" gives 4512.25 × 100 = 451225, returned as
                    // "451225".
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 100);
                    break;
                case "NQ":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 100);
                    break;
                case "CL":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 100);
                    break;
                case "HO":
                    // Example: HO with "2.5" gives 2.5 × 10000 = "25000".
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
                case "HU":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
                case "NG":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 1000);
                    break;
                case "PA":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 100);
                    break;
                case "PL":
                    // PL and GC use the smallest factor, 10, so "1850.3" becomes "18503".
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10);
                    break;
                case "GC":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10);
                    break;
                case "SI":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 1000);
                    break;
                case "HG":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
                case "QM":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 1000);
                    break;
                case "RB":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
                case "ND":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 100);
                    break;
                case "SP":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 100);
                    break;
                case "AD":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
                case "BP":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
                case "CD":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
                case "URO":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
                case "JY":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
                case "SF":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) * 10000);
                    break;
            }

            // The result is the double formatted back to text, so trailing zeros are dropped:
            // "451225" rather than "451225.00".
            return utprice;
        }

        /// <summary>
        /// 榜單→商品配單價
        /// </summary>
        public static String Rep2Price(String comno, String utprice)
        {
            // Matches Price2Rep: an empty string is read as zero before any division.
            if (utprice == "")
                utprice = "0";

            // The same codes and factors as Price2Rep, applied in reverse. Unlisted codes pass
            // through unchanged.
            switch (comno)
            {
                case "ES":
                    // Example: ES with "451225" gives 451225 / 100 = "4512.25", the inverse of the
                    // Price2Rep example.
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "NQ":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "CL":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "HO":
                    // Example: HO with "25000" gives 25000 / 10000 = "2.5".
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
                case "HU":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
                case "NG":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 1000);
                    break;
                case "PA":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "PL":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10);
                    break;
                case "GC":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10);
                    break;
                case "SI":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 1000);
                    break;
                case "HG":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
                case "QM":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 1000);
                    break;
                case "RB":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
                case "ND":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "SP":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "AD":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
                case "BP":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
                case "CD":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
                case "URO":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
                case "JY":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
                case "SF":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 10000);
                    break;
            }

            // Division can produce fractions that do not fit exactly in a double, so the returned
            // text may carry more digits than the quoted price had.
            return utprice;
        }
        
    }
}
