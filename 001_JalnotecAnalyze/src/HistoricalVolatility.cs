/*
 * Computes an annualized historical volatility from daily prices fetched from the HistoryPrice web
 * service. Either constructor fills the shared static price and return arrays, runs ComputData
 * once, then shifts the prices one slot later so that GetVolatility can write the live spot price
 * into slot 0 and recompute. Because the arrays and the result are static, the most recent load or
 * GetVolatility call sets what every instance reports.
 */
using System;
using System.Data;
using System.IO;
using System.Configuration;
using Jalnotec.Common;
using DALREBEX.GALDELOR.GlobalVInfo;

namespace Jalnotec.Analyze
{
    /// <summary>
    /// State is static and shared by every instance; the parameterless constructor skips fetching
    /// once it has loaded a non-zero, non-NaN value itself (not after the code constructor).
    /// </summary>
    public class HistoricalVolatility
    {
        /// <summary>
        /// Last annualized volatility. It is static, so every instance reads whatever the latest
        /// load or GetVolatility call produced.
        /// </summary>
        private static double hValue = 0;
        private static bool indexValue = false;
        /// <summary>
        /// Slot 0 is kept for the latest price and older prices sit at higher indexes. The length
        /// is the number of rows used plus one, and RateOfReturnTable is always one shorter.
        /// </summary>
        private static double[] historyPrice;
        private static double[] RateOfReturnTable;
        /// <summary>
        /// True while a constructor is loading, and still true when it got no data; in both cases
        /// GetVolatility returns the stored value without recomputing. An instance whose
        /// parameterless constructor returned early keeps false, so it recomputes on the shared
        /// arrays.
        /// </summary>
        public bool UpdateGate = false;
        
        private HistoryPrice.HistoryPrice hPrice;
        
        /// <summary>
        /// 台股期貨三十天波動率
        /// </summary>
        public HistoricalVolatility()
        {
            // Skipped only while hValue and historyPrice are still this constructor's I1001 series;
            // the code constructor clears indexValue.
            if (indexValue && hValue != 0 && !double.IsNaN(hValue)) return;
            else UpdateGate = true;

            DataSet ds = null;
            string pno = "";
            string url;
            try
            {
                hPrice = new HistoryPrice.HistoryPrice();
                url=ConfigurationSettings.AppSettings["Robot.TradeList"];
                url += "\\HistoryPrice.asmx";
                // 180 seconds, given in milliseconds.
                hPrice.Timeout = 180 * 1000;
                if (url != null && url != "") hPrice.Url = url;
                if (Network.proxy!=null) hPrice.Proxy= Network.proxy;
                pno = ",I1001,,,,";
                ds = hPrice.getFutureAverageList(pno);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("HistoricalVolatility(), 取得歷史資料時, getFutureAverageList(" + pno + ") : " + ex.Message);
            }

            // The arrays are reset before the reply is checked, so a failed fetch leaves
            // zero-filled arrays while hValue keeps its earlier value.
            historyPrice = new double[31];
            RateOfReturnTable = new double[30];

            if (ds == null) return;
            if (ds.Tables.Count <= 0) return;


            int count = 0;
            count = ds.Tables[0].Rows.Count;
            if (count == 0) return;

            if (count > 30 )
            {
                count = 30;
            }
            // Resizes so that ComputData's n equals the rows used: 12 rows give 13 prices and 12
            // returns. With a single row, n - 1 is 0 and ComputData yields NaN.
            if (count != historyPrice.Length-1)
            {
                historyPrice = new double[count + 1];
                RateOfReturnTable = new double[count];
            }

            if (count == historyPrice.Length-1)
            {
                // Slots 0 and 1 both take the first row, and slot 0 acts as a placeholder until a
                // spot price replaces it.
                historyPrice[0] = Convert.ToDouble(ds.Tables[0].Rows[0]["currindex"]);
                for (int i = 1; i < historyPrice.Length; i++)
                {
                    historyPrice[i] = Convert.ToDouble(ds.Tables[0].Rows[i - 1]["currindex"]);
                }
            }
            else
            {
                for (int i = 0; i < historyPrice.Length && i<ds.Tables[0].Rows.Count; i++)
                {
                    historyPrice[i] = Convert.ToDouble(ds.Tables[0].Rows[i]["currindex"]);
                }
            }
            
            UpdateGate = false;
            ComputData();
            // Set only after a successful load, so a failed fetch lets the next parameterless
            // constructor try again.
            indexValue = true;

            // Moves each price one slot later and drops the last one, freeing slot 0 for the live
            // price passed to GetVolatility.
            for (int i = historyPrice.Length-1; i >=1; i--)
            {
                historyPrice[i] = historyPrice[i - 1]; 
            }
        }

        //取得強勢現貨60日標準差 >>> 主要用在指數期貨
        public HistoricalVolatility(string code)
        {
            // Clearing this makes the next parameterless constructor fetch its own series again
            // instead of reusing this one.
            UpdateGate = true;
            indexValue = false;
            DataSet ds = null;
            try
            {
                hPrice = new HistoryPrice.HistoryPrice();
                string url = ConfigurationSettings.AppSettings["Robot.TradeList"];
                url += "\\HistoryPrice.asmx";
                if (url != null && url != "") hPrice.Url = url;
                string pno = "," + code + ",,,,";
                ds = hPrice.getFutureAverageList(pno);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("HistoricalVolatility(" + code + ") 取得歷史資料時 getFutureAverageList(" + code + ") " + ex.Message);
            }

            historyPrice = new double[31];
            RateOfReturnTable = new double[30];

            if (ds == null) return;
            if (ds.Tables.Count <= 0) return;


            int count = 0;
            count = ds.Tables[0].Rows.Count;
            if (count == 0) return;

            // This series allows up to 60 rows and reads the dealprice column rather than
            // currindex.
            if (count > 60)
            {
                count = 60;
            }
            if (count != historyPrice.Length - 1)
            {
                historyPrice = new double[count + 1];
                RateOfReturnTable = new double[count];
            }

            if (count == historyPrice.Length - 1)
            {
                historyPrice[0] = Convert.ToDouble(ds.Tables[0].Rows[0]["dealprice"]);
                for (int i = 1; i < historyPrice.Length; i++)
                {
                    historyPrice[i] = Convert.ToDouble(ds.Tables[0].Rows[i - 1]["dealprice"]);
                }
            }
            else
            {
                for (int i = 0; i < historyPrice.Length; i++)
                {
                    historyPrice[i] = Convert.ToDouble(ds.Tables[0].Rows[i]["dealprice"]);
                }
            }

            UpdateGate = false;
            ComputData();

            for (int i = historyPrice.Length - 1; i >= 1; i--)
            {
                historyPrice[i] = historyPrice[i - 1];
            }
        }

        /// <summary>
        /// Overwrites hv.dat in the current working directory with the value as text; errors are
        /// only logged.
        /// </summary>
        private void saveInfo(double hValue)
        {
            try
            {
                StreamWriter sw = new StreamWriter("hv.dat");
                sw.WriteLine(hValue.ToString());
                sw.Close();
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("存歷史波動率檔時發生錯誤：" + ex.Message);
            }
        }

        /// <summary>
        /// Parses the first line of hv.dat. A missing file or unparsable text returns 0, so 0 means
        /// no saved value.
        /// </summary>
        private double getLocalValue()
        {
            double ret;
            try
            {
                StreamReader sr = new StreamReader("hv.dat");
                string value = sr.ReadLine();
                ret = double.Parse(value);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("取歷史波動率檔時發生錯誤：" + ex.Message);
                ret = 0;
            }
            return ret;
        }

        /// <summary>
        /// Takes log returns of adjacent prices, their mean over n, the sample variance with an n-1
        /// divisor, then the square root scaled by 16. For example, returns of 0.01 and -0.01 give
        /// mean 0, variance 0.0002, and 0.01414 * 16 = 0.226. A zero price makes the log infinite.
        /// </summary>
        private void ComputData()
        {
            double SumRateOfReturn = 0;
            double VarianceSum = 0;
            double nValue = 0;

            nValue = historyPrice.Length-1;

            for (int i = 1; i < historyPrice.Length; i++)
            {
                RateOfReturnTable[i - 1] = Math.Log(historyPrice[i]) - Math.Log(historyPrice[i - 1]);
                SumRateOfReturn += RateOfReturnTable[i - 1];
            }
            double AvgRateOfReturn = (double)SumRateOfReturn / nValue;
            SumRateOfReturn = 0;
            for (int i = 0; i < RateOfReturnTable.Length; i++)
            {
                SumRateOfReturn += Math.Pow(RateOfReturnTable[i] - AvgRateOfReturn, 2);
            }

            hValue = Math.Sqrt(SumRateOfReturn / (nValue - 1));
            hValue *= Math.Sqrt(256);

        }

        /// <summary>
        /// Overwrites the shared slot 0 with SpotPrice and recomputes, so today's price is measured
        /// against the stored history and the change is seen by every instance.
        /// </summary>
        public double GetVolatility(double SpotPrice)
        {
            if (!UpdateGate)
            {
                historyPrice[0] = SpotPrice;
                ComputData();
            }
            return hValue;
        }

        /// <summary>
        /// Returns the stored value without recomputing.
        /// </summary>
        public double GetTaiwanFutureHistoryVolatility
        {
            get
            {
                return hValue;
            }
        }
    }
}
