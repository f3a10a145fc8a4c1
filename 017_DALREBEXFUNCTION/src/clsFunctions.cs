/*
 * A helper for trading screens. Static fields hold session-wide values such as IB_CODE and LOGIN,
 * and the instance methods are independent of one another. Two methods load a contract list from
 * an XML file beside the executable into a caller's DataSet. Others map product codes to fixed
 * amounts or tick sizes, rescale price strings per code and normalize a call/put flag.
 * WriteLogFile appends timestamped lines to a per-day log file.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms.VisualStyles;
using System.Data.OleDb;
using System.Drawing.Drawing2D;
using Jalnotec.Messages;
using System.IO;
using DALREBEX.FUNCTION.Properties;

namespace DALREBEX.FUNCTION
{
    class clsFunctions
    {
        public static string IB_CODE = "";
        public static string COMPANY = "";
        public static string AENO = "";
        public static string ACTNO = "";
        public static string ACTNAME = "";
        public static string LOGIN = "";
        public static string SOPERATOR = "";
        public DataSet sDataSet = new DataSet();
        public DataSet sWorldDataSet = new DataSet();
        public OleDbDataAdapter sOleDbDataAdapter = new OleDbDataAdapter();

        /// <summary>
        /// Clears dsFill before looking for the file, so a missing file leaves it empty and returns
        /// false. ReadXml infers tables from the file's content.
        /// </summary>
        public bool getTradeList(DataSet dsFill, OleDbDataAdapter daFill, string sSQL, string sTable)
        {
            string fpath = AppDomain.CurrentDomain.BaseDirectory + "TaiwanFutureList.xml";
            dsFill.Clear();
            if (System.IO.File.Exists(fpath))
            {
                dsFill.ReadXml(fpath);
                return true;
            }else{
                return false;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; any unlisted code, or null, gives 0.
        /// </summary>
        public double getMiniAmt(string comno)
        {
            double amt = 0.00;
            switch (comno)
            {
                case "TXO":
                    amt = 50.00;
                    break;
                case "TEO":
                    amt = 1000.00;
                    break;
                case "TFO":
                    amt = 250.00;
                    break;
                case "XIO":
                    amt = 25.00;
                    break;
                case "GTO":
                    amt = 1000.00;
                    break;
                case "TGO":
                    amt = 50.00;
                    break;
                case "FITX":
                    amt = 200.00;
                    break;
                case "FIMTX":
                    amt = 50.00;
                    break;
                case "FITE":
                    amt = 4000.00;
                    break;
                case "FITF":
                    amt = 1000.00;
                    break;
                case "FIT5":
                    amt = 50.00;
                    break;
                case "FIXI":
                    amt = 100.00;
                    break;
                case "FIGT":
                    amt = 4000.00;
                    break;
                case "FIGB":
                    amt = 50000.00;
                    break;
                case "FICP":
                    amt = 8200.00;
                    break;
                case "FITG":
                    amt = 100.00;
                    break;
                default:
                    amt = 0.00;
                    break;

            }
            return amt;
        }

        /// <summary>
        /// Same flow as getTradeList, but with the WorldFutureList.xml file.
        /// </summary>
        public bool getWorldTradeList(DataSet dsFill, OleDbDataAdapter daFill, string sSQL, string sTable)
        {
            string fpath = AppDomain.CurrentDomain.BaseDirectory + "WorldFutureList.xml";
            dsFill.Clear();
            if (System.IO.File.Exists(fpath))
            {
                dsFill.ReadXml(fpath);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// An empty price becomes "0" before parsing. Listed codes are divided by a power of ten,
        /// so "HO" with "25312" gives "2.5312". Codes with empty cases and unlisted codes return
        /// the input unchanged. Parsing and formatting use the current culture, and non-numeric
        /// text throws FormatException.
        /// </summary>
        public string Rep2Price(string comno, string utprice)
        {
            if (utprice == "")
            {
                utprice = "0";
            }
            switch (comno)
            {
                case "ES":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "NQ":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "ND":
                    break;
                case "SP":
                    break;
                case "AD":
                    break;
                case "BP":
                    break;
                case "CD":
                    break;
                case "URO":
                    break;
                case "JY":
                    break;
                case "SF":
                    break;
                case "CL":
                        utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "HO":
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
            }

            return utprice;
        }

        /// <summary>
        /// Only exact "P" or "C" pass through; anything else, including lowercase or null, becomes
        /// "N".
        /// </summary>
        public string getCP(string cp)
        {
            switch (cp)
            {
                case "P":
                    return cp;
                case "C":
                    return cp;
                default:
                    return "N";
            }
        }
        /// <summary>
        /// Price bands give the tick: below 10 gives 0.1, 10 to under 50 gives 0.5, 50 to under 500
        /// gives 1, 500 to under 1000 gives 5, and 1000 and up gives 10. For example, 49.5 gives
        /// 0.5 and 500 gives 5. NaN matches no band and returns 0.
        /// </summary>
        public double calOPtick(double opprice)
        {
            double mtick = 0.00;
            if (Convert.ToDouble(opprice) < 10)
            {
                mtick = 0.1;
            }
            else if (Convert.ToDouble(opprice) >= 10 && Convert.ToDouble(opprice) < 50)
            {
                mtick = 0.5;
            }
            else if (Convert.ToDouble(opprice) >= 50 && Convert.ToDouble(opprice) < 500)
            {
                mtick = 1;
            }
            else if (Convert.ToDouble(opprice) >= 500 && Convert.ToDouble(opprice) < 1000)
            {
                mtick = 5;
            }
            else if (Convert.ToDouble(opprice) >= 1000)
            {
                mtick = 10;
            }
            return mtick;
        }
        /// <summary>
        /// Fixed ticks are used for the listed codes. "TXO" and "OPTION" depend on prc through
        /// calOPtick, and every other code parses gtick, where null gives 0 and non-numeric text
        /// throws.
        /// </summary>
        public double FITtick(string txtFUT, string gtick, double prc)
        {
            double mtick = 0.00;
            if (txtFUT == "FITX")
            {
                mtick = 1;
            }
            else if (txtFUT == "FIMTX")
            {
                mtick = 1;
            }
            else if (txtFUT == "FITE")
            {
                mtick = 0.05;
            }
            else if (txtFUT == "FITF")
            {
                mtick = 0.2;
            }
            else if (txtFUT == "TXO")
            {
                mtick = calOPtick(prc);
            }
            else if (txtFUT == "TWN")
            {
                mtick = 0.1;
            }
            else if (txtFUT == "TWNPM")
            {
                mtick = 0.1;
            }
            else if (txtFUT == "OPTION")
            {
                mtick = calOPtick(prc);
            }
            else
            {
                mtick = Convert.ToDouble(gtick);
            }
            return mtick;

        }

        /// <summary>
        /// lock(this) serializes writes through the same instance only. The path is relative to the
        /// working directory, so a missing log folder raises an exception that is caught and
        /// printed to the console.
        /// </summary>
        public void WriteLogFile(string input)
        {
            lock (this)
            {
                try
                {
                    // OpenOrCreate followed by a seek to the end appends to the day's file.
                    // FileShare.ReadWrite lets other handles read or write it while it is open.
                    FileStream oFileStream = new FileStream(".\\log\\log" + DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    oFileStream.Seek(0, SeekOrigin.End);

                    // The text is written as UTF-16 (Encoding.Unicode).
                    StreamWriter oStreamWriter = new StreamWriter(oFileStream, Encoding.Unicode);
                    string ms = "";
                    // Milliseconds are padded to three digits, so 7 becomes "007" and the stamp
                    // reads like "09:05:03.007".
                    ms = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
                    // The timestamp is left-aligned in a 12-character column before " ==> " and
                    // the message.
                    oStreamWriter.WriteLine("{0,-12} ==> {1}", DateTime.Now.ToString("HH:mm:ss") + "." + ms, input);
                    oStreamWriter.Flush();
                    oStreamWriter.Close();
                }
                catch (Exception ex)
                {
                    Console.Write(ex.Message);
                }
            }
        }

    }
}
