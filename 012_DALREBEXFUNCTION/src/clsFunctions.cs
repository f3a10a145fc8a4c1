/*
 * Helpers around futures contract codes. They load Taiwan and world contract lists from XML files
 * beside the executable, hold per-code tables for a minimum amount, price scaling and tick size,
 * normalise a call/put flag, and append timestamped lines to a daily log. The static strings are
 * shared by every caller of the class, while the public DataSets and adapter are instance fields
 * that callers can pass to the list loaders. FITtick delegates option codes to calOPtick, which
 * maps a price to a tick band; the other methods stand alone.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.IO;
using Jalnotec.Stocks;

namespace DALREBEX.FUNCTION
{
    class clsFunctions
    {
        /// <summary>
        /// Static fields, so one value is shared across every instance and thread in the
        /// application domain.
        /// </summary>
        static public String IB_CODE;
        static public String COMPANY;
        static public String AENO;
        static public String ACTNO;
        static public String ACTNAME;
        static public String LOGIN;
        static public String SOPERATOR;

        public DataSet sDataSet = new DataSet();
        public DataSet sWorldDataSet = new DataSet();
        public OleDbDataAdapter sOleDbDataAdapter = new OleDbDataAdapter();

        public bool getTradeList(DataSet dsFill, OleDbDataAdapter daFill, String sSQL, String sTable)
        {

            String FilePath = AppDomain.CurrentDomain.BaseDirectory + "TaiwanFutureList.xml";
            // Cleared before the file check, so a false return leaves dsFill empty rather than
            // holding stale rows.
            dsFill.Clear();
            if (File.Exists(FilePath).Equals(true))
            {
                // The rows come from the XML file; ReadXml uses the schema inside it or infers
                // tables from its elements.
                dsFill.ReadXml(FilePath);
                return true;
            }
            else
            {
                return false;
            }
        }
        //台指期最小成交量
        public double getMiniAmt(String comno)
        {
            // Exact, case-sensitive lookup: "FITX" gives 200 and "FIGB" gives 50000, while unknown
            // codes, a lowercase code or null give 0.
            double mamt = 0;
            switch (comno)
            {
                case "TXO":
                    mamt = 50;
                    break;
                case "TEO":
                    mamt = 1000;
                    break;
                case "TFO":
                    mamt = 250;
                    break;
                case "XIO":
                    mamt = 25;
                    break;
                case "GTO":
                    mamt = 1000;
                    break;
                case "TGO":
                    mamt = 50;
                    break;
                case "FITX":
                    mamt = 200;
                    break;
                case "FIMTX":
                    mamt = 50;
                    break;
                case "FITE":
                    mamt = 4000;
                    break;
                case "FITF":
                    mamt = 1000;
                    break;
                case "FIT5":
                    mamt = 50;
                    break;
                case "FIXI":
                    mamt = 100;
                    break;
                case "FIGT":
                    mamt = 4000;
                    break;
                case "FIGB":
                    mamt = 50000;
                    break;
                case "FICP":
                    mamt = 8200;
                    break;
                case "FITG":
                    mamt = 100;
                    break;
                default:
                    mamt = 0;
                    break;
            }
            return mamt;
        }

        public bool getWorldTradeList(DataSet dsFill, OleDbDataAdapter daFill, String sSQL, String sTable)
        {
            // Same flow as getTradeList but reads WorldFutureList.xml: clear, then load if
            // present, returning false when the file is absent.
            String FilePath = AppDomain.CurrentDomain.BaseDirectory + "WorldFutureList.xml";
            dsFill.Clear();
            if (File.Exists(FilePath).Equals(true))
            {
                dsFill.ReadXml(FilePath);
                return true;
            }
            else
            {
                return false;
            }
        }

        public string Rep2Price(string comno, string utprice)
        {
            // An empty price becomes "0" before parsing, so it comes back as "0" for any code.
            if (utprice == "")
            {
                utprice = "0";
            }
            // Scales a raw integer-style price by a per-code power of ten, e.g. "CL" with "7512"
            // gives "75.12" and "HO" with "23456" gives "2.3456". The listed currency codes and
            // unknown codes return the input unchanged, and a non-numeric price for a scaled code
            // throws FormatException.
            switch (comno)
            {
                case "ES":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "NQ":
                    utprice = Convert.ToString(Convert.ToDouble(utprice) / 100);
                    break;
                case "ND":
                case "SP":
                case "AD":
                case "BP":
                case "CD":
                case "URO":
                case "JY":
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
                default:
                    break;
            }
            return utprice;
        }

        public string getCP(string cp)
        {
            // Only uppercase "P" and "C" pass through; anything else, including lowercase or null,
            // becomes "N".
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

        public double calOPtick(double opprice)
        {
            double curOPtick = 0;
            // Bands are half-open: below 10 gives 0.1, 10 up to 50 gives 0.5, 50 up to 500 gives
            // 1, 500 up to 1000 gives 5, and 1000 or more gives 10, so 75 gives 1. NaN fails every
            // comparison and returns 0.
            if (Convert.ToDouble(opprice) < 10)
                curOPtick = 0.1;
            else if (Convert.ToDouble(opprice) >= 10 && Convert.ToDouble(opprice) < 50)
                curOPtick = 0.5;
            else if (Convert.ToDouble(opprice) >= 50 && Convert.ToDouble(opprice) < 500)
                curOPtick = 1;
            else if (Convert.ToDouble(opprice) >= 500 && Convert.ToDouble(opprice) < 1000)
                curOPtick = 5;
            else if (Convert.ToDouble(opprice) >= 1000)
                curOPtick = 10;
            return curOPtick;
        }
        public double FITtick(string txtFUT, string gtick, double prc)
        {
            double cur_tick = 0;
            // Fixed ticks for the named futures; "TXO" and "OPTION" take a tick from the price
            // band in calOPtick.
            if (txtFUT == "FITX")
                cur_tick = 1;
            else if (txtFUT == "FIMTX")
                cur_tick = 1;
            else if (txtFUT == "FITE")
                cur_tick = 0.05;
            else if (txtFUT == "FITF")
                cur_tick = 0.2;
            else if (txtFUT == "TXO")
                cur_tick = calOPtick(prc);
            else if (txtFUT == "TWN")
                cur_tick = 0.1;
            else if (txtFUT == "TWNPM")
                cur_tick = 0.1;
            else if (txtFUT == "OPTION")
                cur_tick = calOPtick(prc);
            else
                cur_tick = Convert.ToDouble(gtick);

            return cur_tick;
        }
        public void WriteLogFile(string input)
        {
            try
            {
                // The lock only serialises calls on the same instance; separate instances can
                // still open the file together because of FileShare.ReadWrite.
                lock (this)
                {
                    // Path is relative to the current working directory and names one file per
                    // day, e.g. log\log20240105.txt. A missing log folder throws, and the catch
                    // below reports it to the console.
                    FileStream fs = new FileStream(".\\log\\log" + DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    // OpenOrCreate does not truncate, so seeking to the end makes each call append
                    // instead of overwriting the start of the file.
                    fs.Seek(0, SeekOrigin.End);
                    // Written as UTF-16; StreamWriter emits the byte-order mark only when the
                    // stream position is 0, that is, for a new file.
                    StreamWriter m_streamWriter = new StreamWriter(fs, System.Text.Encoding.Unicode);

                    string ms;
                    ms = "";
                    // Pads the millisecond count to three digits, so 7 becomes "007".
                    ms = (System.DateTime.Now).Millisecond.ToString().PadLeft(3, '0');

                    // The timestamp "HH:mm:ss.fff" is exactly 12 characters, filling the {0,-12}
                    // column, e.g. "09:05:03.007 ==> message".
                    m_streamWriter.WriteLine("{0,-12} ==> {1}", DateTime.Now.ToString("HH:mm:ss") + "." + ms, input);
                    m_streamWriter.Flush();
                    // Closing the writer also closes the underlying FileStream.
                    m_streamWriter.Close();
                }
            }
            catch (Exception exception)
            {
                // Errors are written to the console and not rethrown, so callers never see a
                // logging failure.
                System.Console.Write(exception.Message);
            }
        }
    }
}
