/*
 * Standard normal helpers: a density, two equivalent polynomial approximations of the cumulative
 * distribution, a lookup into a precomputed table, and a density for any mean and deviation. The
 * approximations evaluate the tail for |z| and mirror negative inputs with Φ(-z) = 1 - Φ(z).
 * Inputs beyond ±6 are clamped to 1 or 0.
 */
using System;

namespace Jalnotec.Analyze
{
    ///
    /// Normal Standard Distribution 常態分配函數 , value(-6~6)
    ///
    public partial class NormalStdDistribute
    {
        private double[] NormalTable;

        ///
        /// 標準常態分布密度。
        ///
        public double getNormalStdDensity(double ZValue)
        {
            // 2·acos(0) equals π.
            double PI = 2 * Math.Acos(0);
            double D1 = 1 / Math.Sqrt(2 * PI) * Math.Exp(-(ZValue * ZValue) / 2);
            return D1;
        }

        ///
        /// 標準常態分布累積密度函數。
        ///
        /// 常態分配變數值，若超過(6,-6)的範圍則回傳(1,0)。
        ///
        public double getNormalStdDistribute(double z)
        {
            double PauveTo = 0.2316419;

            double B1 = 0.31938153;
            double B2 = -0.356563782;
            double B3 = 1.781477937;
            double B4 = -1.821255978;
            double B5 = 1.330274429;

            double PI = 3.14159265358979;
            double T = 0;
            double PauveneS = 0;
            if (z > 6)
            {
                return 1;
            }
            else if (z < -6)
            {
                return 0;
            }
            else
            {
                double NextS = Math.Abs(z);
                T = 1 / (1 + NextS * PauveTo);
                // Example: z = 0 gives T = 1, and the five coefficients sum to 1.2533141;
                // multiplied by 1/√(2π) that is 0.5, so the result is 1 - 0.5 = 0.5.
                PauveneS = 1 - (1 / Math.Sqrt(2 * PI)) * Math.Exp(-(NextS * NextS) / 2) * (B1 * T + B2 * Math.Pow(T, 2) + B3 * Math.Pow(T, 3) + B4 * Math.Pow(T, 4) + B5 * Math.Pow(T, 5));
                if (z < 0)
                    return 1 - PauveneS;
                else
                    return PauveneS;
            }
        }
        ///
        ///  標準常態分布累積密度函數。
        ///
        /// 常態分配變數值，若超過(6,-6)的範圍則回傳(1,0)。
        ///
        public double Standard_Normal_Distribution(double z)
        {
            if (z > 6)
            {
                return 1;
            }
            else if (z < -6)
            {
                return 0;
            }
            else
            {
                double p, t;
                double z0 = Math.Abs(z);
                t = 1.0 / (1.0 + 0.2316419 * z0);
                // Same polynomial as getNormalStdDistribute written in nested form, so both return
                // the same values up to rounding.
                p = 1.0 - (1.0 / Math.Sqrt(2 * 3.14159265358979)) * Math.Exp(-0.5 * z0 * z0) * (((((1.330274429 * t + -1.821255978) * t + 1.781477937) * t + -0.356563782) * t + 0.31938153) * t);

                if (z < 0)
                {
                    return (1 - p);
                }
                else
                    return p;
            }
        }
        
        public double getNormalStdDistribute_table(double ZValue)
        {
            double ZV = Math.Abs(ZValue);

            // NaN fails both comparisons and reaches the next check, returning 0; infinities are
            // already caught by these bounds.
            if (ZValue >= 4) return 1;
            if (ZValue <= -3.9999) return 0;
            if (double.IsNaN(ZValue) || double.IsInfinity(ZValue)) return 0;

            // The index is |z| scaled by 10000 and truncated, so 1.23456 reads entry 12345, and
            // NormalTable must cover indices up to 39999. Zero takes the else branch and returns 1
            // - NormalTable[0].
            int NTV = (int)Math.Abs(ZValue * 10000);
            if (ZValue > 0) return NormalTable[NTV];
            else return 1.0 - NormalTable[NTV];

        }

        ///
        /// Returns normal distribution ,through to normal density function
        ///<paramref name="x" />x [-inf,inf]
        ///<paramref name="mean" />mean [-inf,inf]
        ///<paramref name="deviation" />deviation [0,inf]
        public static double NormalDistribution(double x, double mean, double deviation)
        {
            return NormalDensity(x, mean, deviation);
        }

        ///
        /// Returns normal density function
        ///<paramref name="x" />x [-inf,inf]
        ///<paramref name="mean" />mean [-inf,inf]
        ///<paramref name="deviation" />deviation [0,inf]

        private static double NormalDensity(double x, double mean, double deviation)
        {
            // Example: x equal to mean with deviation 1 gives 1/√(2π) ≈ 0.3989, and deviation 2
            // halves it to about 0.1995.
            return Math.Exp(-(Math.Pow((x - mean) / deviation, 2) / 2)) / Math.Sqrt(2 * Math.PI) / deviation;
        }
    }
}
