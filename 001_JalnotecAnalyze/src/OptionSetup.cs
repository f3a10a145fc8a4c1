/*
 * Holds per-product option settings: the contract multiplier, tax and fee rates, and the two
 * constants used in margin formulas. The constructor overwrites the multiplier and margin
 * constants according to the product code, and SaveSettings writes the values to an XML file.
 */
using System;
using System.Data;
using Jalnotec.Common;

namespace Jalnotec.Analyze
{
    public class OptionSetup
    {
        /// <summary>
        /// FutureMargin casts its own Code to this enum by number, so both enums must keep the same
        /// order and values.
        /// </summary>
        public enum Code
        {
            TXO = 0,
            TEO = 1,
            TFO = 2,
            StockOption = 3
        };
        /// <summary>
        /// These defaults match TXO, and a code outside the four cases keeps them.
        /// </summary>
        public int OptionMultiple = 50;
        public float Tax = 0.001f;	//交易稅
        public float ExcerciseTax = 0.0001f;	//履約稅
        public int ProcedureFee = 88;	//手續費
        /// <summary>
        /// FutureMargin uses TXO_A and TXO_B in its margin formula for every product code, not only
        /// TXO.
        /// </summary>
        public int TXO_A = 19000;	//台指選擇權保證金+原始權利金
        public int TXO_B = 10000;	//台指選擇權最低保證金

        public OptionSetup(OptionSetup.Code code)
        {
            switch (code)
            {
                case OptionSetup.Code.TEO:
                    SetupTEO();
                    break;
                case OptionSetup.Code.TFO:
                    SetupTFO();
                    break;
                case OptionSetup.Code.TXO:
                    SetupTXO();
                    break;
                case OptionSetup.Code.StockOption:
                    StockOption();
                    break;
            }
        }

        private void SetupTEO()
        {
            OptionMultiple = 1000;
            TXO_A = 15000;
            TXO_B = 8000;
        }

        private void SetupTFO()
        {
            OptionMultiple = 250;
            TXO_A = 15000;
            TXO_B = 8000;
        }

        private void SetupTXO()
        {
            OptionMultiple = 50;
            TXO_A = 19000;
            TXO_B = 10000;
        }

        private void StockOption()
        {
            OptionMultiple = 50;
            TXO_A = 19000;
            TXO_B = 10000;
        }

        /// <summary>
        /// Writes a one-row table with its schema to Data\OptionSetup.xml, relative to the current
        /// directory. ExcerciseTax is not written, and a failure such as a missing Data folder is
        /// only logged.
        /// </summary>
        public void SaveSettings()
        {
            DataSet ds = new DataSet("OptionSetting");
            DataTable tb = new DataTable("OptionSetting");

            tb.Columns.Add("OptionMultiple", Type.GetType("System.Int32"));
            tb.Columns.Add("Tax", Type.GetType("System.Single"));
            tb.Columns.Add("ProcedureFee", Type.GetType("System.Int32"));
            tb.Columns.Add("TXO_A", Type.GetType("System.Int32"));
            tb.Columns.Add("TXO_B", Type.GetType("System.Int32"));

            DataRow row = tb.NewRow();
            row["OptionMultiple"] = OptionMultiple;
            row["Tax"] = Tax;
            row["ProcedureFee"] = ProcedureFee;
            row["TXO_A"] = TXO_A;
            row["TXO_B"] = TXO_B;
            tb.Rows.Add(row);

            ds.Tables.Add(tb);

            try
            {
                ds.WriteXml(@"Data\OptionSetup.xml", XmlWriteMode.WriteSchema);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("儲存選擇權設定檔案時發生錯誤" + ex.Message);
            }
        }
    }
}
