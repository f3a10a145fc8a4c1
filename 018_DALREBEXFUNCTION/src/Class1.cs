/*
 * Provides shared helpers: loading product and trade lists from XML files beside the executable
 * into a caller's DataSet, appending timestamped lines to daily log files under a logs folder
 * relative to the working directory, normalising call/put codes, and scaling integer price text to
 * decimal text. The two queue loggers roll to a numbered file once the current one passes
 * 2,000,000 bytes. That number is the static clsVariables.log_num, which both loggers read and
 * advance. ListItem pairs a code with a display name for list controls.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

namespace DALREBEX.FUNCTION
{
    class clsVariables
    {
        public clsVariables()
        {
        }
        /// <summary>
        /// Suffix of the current queue log file name; starts at 1 and is only ever increased, by
        /// either queue logger.
        /// </summary>
        public static int log_num = 1;
    }
    /// <summary>
    /// Holds a code and its display name, so a list control shows the name while the code stays
    /// attached.
    /// </summary>
    public class ListItem
    {
        private string id = string.Empty;
        private string name = string.Empty;

        public ListItem(string sid, string sname)
        {
            id = sid;
            name = sname;
        }

        /// <summary>
        /// Returns only the name, which is the text a list control shows for this item.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        /// <summary>
        /// 商品代碼
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// 商品名稱
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }

    class clsFunctions
    {
        /// <summary>
        /// Fills dsFill from WorldFutureList.xml in the application base directory and returns
        /// whether that file existed.
        /// </summary>
        public bool setOledbCommand(DataSet dsFill, OleDbDataAdapter daFill, string sSQL, string sTable)
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory + "\\WorldFutureList.xml";
            // Clearing first removes all rows, so repeated calls do not stack duplicate rows; if
            // the file is missing the set is left empty and false is returned.
            dsFill.Clear();
            if (File.Exists(path))
            {
                dsFill.ReadXml(path);
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Appends one timestamped line to today's DeQue log, moving on to the next numbered file
        /// when the current one is too large.
        /// </summary>
        public void DeQueLogFile(string input)
        {
            try
            {
                // Serialises writes made through this instance so two lines are not interleaved in
                // one file.
                lock (this)
                {
                    string filePath = @".\logs\DeQue" + DateTime.Now.ToString("yyyyMMdd") + "_" + Convert.ToString(clsVariables.log_num) + ".txt";
                    FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    long length = fs.Length;
                    // Size is checked once per call; after rolling, the new file is written to
                    // without checking its size.
                    if (length > 2000000)
                    {
                        fs.Flush();
                        fs.Close();
                        // Because the counter is shared, a roll here also moves InQueLogFile to
                        // the same higher number.
                        clsVariables.log_num = clsVariables.log_num + 1;
                        filePath = @".\logs\DeQue" + DateTime.Now.ToString("yyyyMMdd") + "_" + Convert.ToString(clsVariables.log_num) + ".txt";
                        fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    }
                    // Moves to the end so OpenOrCreate appends instead of overwriting earlier
                    // lines.
                    fs.Seek(0, SeekOrigin.End);
                    StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Unicode);
                    string ms = "";
                    ms = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
                    // The time text "HH:mm:ss.fff" is exactly 12 characters, giving lines such as
                    // "09:05:03.007 ==> message".
                    sw.WriteLine("{0,-12} ==> {1}", DateTime.Now.ToString("HH:mm:ss") + "." + ms, input);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                // Failures, such as a missing logs folder, are only printed to the console and the
                // line is lost.
                Console.Write(e.Message);
            }
        }

        /// <summary>
        /// Same rollover logic as DeQueLogFile, writing inQue files and sharing the same counter.
        /// </summary>
        public void InQueLogFile(string input)
        {
            try
            {
                lock (this)
                {
                    string filePath = @".\logs\inQue" + DateTime.Now.ToString("yyyyMMdd") + "_" + Convert.ToString(clsVariables.log_num) + ".txt";
                    FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    long length = fs.Length;
                    if (length > 2000000)
                    {
                        fs.Flush();
                        fs.Close();
                        clsVariables.log_num = clsVariables.log_num + 1;
                        filePath = @".\logs\inQue" + DateTime.Now.ToString("yyyyMMdd") + "_" + Convert.ToString(clsVariables.log_num) + ".txt";
                        fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    }
                    fs.Seek(0, SeekOrigin.End);
                    StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Unicode);
                    string ms = "";
                    ms = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
                    sw.WriteLine("{0,-12} ==> {1}", DateTime.Now.ToString("HH:mm:ss") + "." + ms, input);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
        }
        /// <summary>
        /// Same as setOledbCommand but loads TaiwanFutureList.xml.
        /// </summary>
        public bool setTWOledbCommand(DataSet dsFill, OleDbDataAdapter daFill, string sSQL, string sTable)
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory + "\\TaiwanFutureList.xml";
            dsFill.Clear();
            if (File.Exists(path))
            {
                dsFill.ReadXml(path);
                return true;
            }
            else
            {
                return false;
            }
        }

        

       
        /// <summary>
        /// Same loading pattern for TradeList.xml, with the name appended directly to the base
        /// directory.
        /// </summary>
        public bool getTradeList(DataSet dsFill, OleDbDataAdapter daFill, string sSQL, string sTable)
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory + "TradeList.xml";
            dsFill.Clear();
            if (File.Exists(path))
            {
                dsFill.ReadXml(path);
                return true;
            }
            else
            {
                return false;
            }
        }      

        /// <summary>
        /// 轉換買賣權別
        /// </summary>
        public string getCP(string cp) {
            // "P" and "C" pass through unchanged; anything else, including null or lowercase,
            // becomes "N".
            switch (cp)
            {
                case "P": return cp;
                case "C": return cp;
                default:
                    return "N";
            }
        }
        /// <summary>
        /// Appends to a single daily log file with no size-based rollover.
        /// </summary>
        public void WriteLogFile(string input)
        {
            try
            {
                lock (this)
                {
                    FileStream fs = new FileStream(@".\logs\log" + DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    fs.Seek(0, SeekOrigin.End);
                    StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Unicode);
                    string ms = "";
                    ms = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
                    sw.WriteLine("{0,-12} ==> {1}", DateTime.Now.ToString("HH:mm:ss") + "." + ms, input);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
        }
        /// <summary>
        /// 商品價格切割(配合SK客戶端製價格1/10000)
        /// </summary>
        /// <param name="comno">商品代碼</param>
        /// <param name="oprice">委託價格</param>
        public DataSet sDataSet = new DataSet();
        public OleDbDataAdapter sOleDbDataAdapter = new OleDbDataAdapter();
        /// <summary>
        /// Listed product codes have their price text parsed as an integer and divided by 10000, so
        /// "1234500" becomes "123.45". The "#.00" format drops a leading zero, so "5000" gives
        /// ".50". Other codes keep the integer value and add two decimals, so "12345" gives
        /// "12345.00". Text that is not an integer makes Convert.ToInt64 throw, and nothing here
        /// catches it.
        /// </summary>
        public string DoPriceCut(string comno, string oprice)
        {
            string Dcprice = "";
            switch (comno)
            {
                case "FITX": Dcprice = (Convert.ToInt64(oprice.ToString().Trim()) / 10000D).ToString("#.00"); break;
                case "FIMTX": Dcprice = (Convert.ToInt64(oprice.ToString().Trim()) / 10000D).ToString("#.00"); break;
                case "FITE": Dcprice = (Convert.ToInt64(oprice.ToString().Trim()) / 10000D).ToString("#.00"); break;
                case "FITF": Dcprice = (Convert.ToInt64(oprice.ToString().Trim()) / 10000D).ToString("#.00"); break;
                case "TXO": Dcprice = (Convert.ToInt64(oprice.ToString().Trim()) / 10000D).ToString("#.00"); break;
                default: Dcprice = (Convert.ToInt64(oprice.ToString().Trim()) / 1L).ToString("####.00"); break;
            }

            return Dcprice;
        }
    }

}
