/*
 * Holds session strings in static fields, loads futures contract lists from XML files in the
 * application's base directory, and offers helpers keyed on product codes. These helpers rename
 * codes for reports, scale quoted prices, pick tick sizes and fixed per-code amounts, and append
 * lines to a daily log file. Apart from the static and public DataSet and adapter fields, the
 * helpers keep no state and work only on their arguments, returning a fallback (the input, "0",
 * "N" or 0) for codes they do not know. FITtick sends option codes to calOPtick or calOPtick2, two
 * tick tables that differ in whether a band's limit belongs to the lower or the upper band.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Drawing.Drawing2D;

namespace DALREBEX.FUNCTION
{
    class clsFunctions
    {
        /// <summary>
        /// These are static, so one value is shared by every instance; none is assigned here, so
        /// each stays null until set.
        /// </summary>
        public static string IB_CODE;
        public static string COMPANY;
        public static string AENO;
        public static string ACTNO;
        public static string ACTNAME;
        public static string LOGIN;
        public static string SOPERATOR;

        public DataSet sDataSet = new DataSet();
        public DataSet sWorldDataSet = new DataSet();
        public OleDbDataAdapter sOleDbDataAdapter = new OleDbDataAdapter();

        public bool getTradeList(DataSet dsFill, OleDbDataAdapter daFill, string sSQL, string sTable)
        {
            // The file name is appended straight to the application's base directory, so the list
            // is looked up next to the program rather than in the working directory.
            string Path = AppDomain.CurrentDomain.BaseDirectory + "TaiwanFutureList.xml";
            // Clear drops the existing rows first, so a missing file leaves the set empty and
            // returns false, and a present file does not pile onto earlier rows.
            dsFill.Clear();
            if (File.Exists(Path))
            {
                dsFill.ReadXml(Path);
                return true;
            }
            else return false;
        }
        public bool getWorldTradeList(DataSet dsFill, OleDbDataAdapter daFill, string sSQL, string sTable)
        {
            // Same steps as getTradeList, but reads the world futures list.
            string Path = AppDomain.CurrentDomain.BaseDirectory + "WorldFutureList.xml";
            dsFill.Clear();
            if (File.Exists(Path))
            {
                dsFill.ReadXml(Path);
                return true;
            }
            else return false;
        }

        public string RepNameChange(string comno)
        {
            string curmd = "";

            // Only these five codes are renamed, such as "CPF" to "FICP"; any other code, null
            // included, is returned unchanged.
            switch (comno)
            {
                case "CPF":
                    curmd = "FICP";
                    break;

                case "MSF":
                    curmd = "FIMS";
                    break;

                case "GDF":
                    curmd = "FIGD";
                    break;

                case "GTF":
                    curmd = "FIGT";
                    break;

                case "XIF":
                    curmd = "FIXI";
                    break;

                default:
                    curmd = comno;
                    break;
            }
            return curmd;
        }

        /// <summary>
        /// Replaces an empty string with "0" and otherwise returns the price as given; comno is not used.
        /// </summary>
        public string Price2Rep(string comno, string utprice)
        {
            // Only the empty string is replaced; null is not equal to "" and is returned as null.
            if (utprice == "")
                utprice = "0";

            return utprice;
        }

        public string Rep2Price(string comno, string utprice)
        {
            // Empty input becomes "0", which every scaled branch turns back into "0".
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
            // Only "P" and "C" are kept; anything else, null and lower case included, becomes "N".
            switch (cp)
            {
                case "P":
                    return cp;
                    break;
                case "C":
                    return cp;
                    break;
                default:
                    return "N";
                    break;
            }
        }
        public double calOPtick(double opprice)
        {
            double tick = 0;
            // Here a band's limit belongs to the upper band: 9.9 gets 0.1, while 10 gets 0.5, 50
            // gets 1, 500 gets 5 and 1000 gets 10. A NaN price fails every test and returns 0.
            if (Convert.ToDouble(opprice) < 10)
            {
                tick = 0.1;
            }
            else if ((Convert.ToDouble(opprice) >= 10) &&
                       (Convert.ToDouble(opprice) < 50))
            {
                tick = 0.5;
            }
            else if ((Convert.ToDouble(opprice) >= 50) &&
                      (Convert.ToDouble(opprice) < 500))
            {
                tick = 1;
            }
            else if ((Convert.ToDouble(opprice) >= 500) &&
                      (Convert.ToDouble(opprice) < 1000))
            {
                tick = 5;
            }
            else if (Convert.ToDouble(opprice) >= 1000)
            {
                tick = 10;
            }
            return tick;
        }

        public double calOPtick2(double opprice, string Comno)
        {
            double tick = 0;
            // Any code starting with TX uses these bands, where a band's limit belongs to the
            // lower band: 10 gets 0.1 and 10.5 gets 0.5. Substring throws an
            // ArgumentOutOfRangeException for a code shorter than two characters.
            if (Comno.Substring(0, 2) == "TX")
            {
                if (Convert.ToDouble(opprice) <= 10)
                {
                    tick = 0.1;
                }
                else if ((Convert.ToDouble(opprice) > 10) &&
                           (Convert.ToDouble(opprice) <= 50))
                {
                    tick = 0.5;
                }
                else if ((Convert.ToDouble(opprice) > 50) &&
                          (Convert.ToDouble(opprice) <= 500))
                {
                    tick = 1;
                }
                else if ((Convert.ToDouble(opprice) > 500) &&
                          (Convert.ToDouble(opprice) <= 1000))
                {
                    tick = 5;
                }
                else if (Convert.ToDouble(opprice) > 1000)
                {
                    tick = 10;
                }
            }
            else
            {
                // TGO gets 0.5 at every price, and codes not listed here return 0.
                switch (Comno)
                {
                    case "TXO":
                        if (Convert.ToDouble(opprice) <= 10)
                        {
                            tick = 0.1;
                        }
                        else if ((Convert.ToDouble(opprice) > 10) &&
                                   (Convert.ToDouble(opprice) <= 50))
                        {
                            tick = 0.5;
                        }
                        else if ((Convert.ToDouble(opprice) > 50) &&
                                  (Convert.ToDouble(opprice) <= 500))
                        {
                            tick = 1;
                        }
                        else if ((Convert.ToDouble(opprice) > 500) &&
                                  (Convert.ToDouble(opprice) <= 1000))
                        {
                            tick = 5;
                        }
                        else if (Convert.ToDouble(opprice) > 1000)
                        {
                            tick = 10;
                        }
                        break;

                    case "TFO":
                        // TFO uses a finer table: 1.5 gets 0.02, 10 gets 0.1 and 150 gets 1.
                        if (Convert.ToDouble(opprice) <= 2)
                        {
                            tick = 0.02;
                        }
                        else if ((Convert.ToDouble(opprice) > 2) &&
                                   (Convert.ToDouble(opprice) <= 10))
                        {
                            tick = 0.1;
                        }
                        else if ((Convert.ToDouble(opprice) > 10) &&
                                  (Convert.ToDouble(opprice) <= 100))
                        {
                            tick = 0.2;
                        }
                        else if ((Convert.ToDouble(opprice) > 100) &&
                                  (Convert.ToDouble(opprice) <= 200))
                        {
                            tick = 1;
                        }
                        else if (Convert.ToDouble(opprice) > 200)
                        {
                            tick = 2;
                        }
                        break;

                    case "TEO":
                        // TEO, GTO and MSO use the same bands: 0.5 gets 0.005, 3 gets 0.05 and 60
                        // gets 0.5.
                        if (Convert.ToDouble(opprice) <= 0.5)
                        {
                            tick = 0.005;
                        }
                        else if ((Convert.ToDouble(opprice) > 0.5) &&
                                   (Convert.ToDouble(opprice) <= 2.5))
                        {
                            tick = 0.025;
                        }
                        else if ((Convert.ToDouble(opprice) > 2.5) &&
                                  (Convert.ToDouble(opprice) <= 25))
                        {
                            tick = 0.05;
                        }
                        else if ((Convert.ToDouble(opprice) > 25) &&
                                  (Convert.ToDouble(opprice) <= 50))
                        {
                            tick = 0.25;
                        }
                        else if (Convert.ToDouble(opprice) > 50)
                        {
                            tick = 0.5;
                        }
                        break;

                    case "GTO":
                        if (Convert.ToDouble(opprice) <= 0.5)
                        {
                            tick = 0.005;
                        }
                        else if ((Convert.ToDouble(opprice) > 0.5) &&
                                   (Convert.ToDouble(opprice) <= 2.5))
                        {
                            tick = 0.025;
                        }
                        else if ((Convert.ToDouble(opprice) > 2.5) &&
                                  (Convert.ToDouble(opprice) <= 25))
                        {
                            tick = 0.05;
                        }
                        else if ((Convert.ToDouble(opprice) > 25) &&
                                  (Convert.ToDouble(opprice) <= 50))
                        {
                            tick = 0.25;
                        }
                        else if (Convert.ToDouble(opprice) > 50)
                        {
                            tick = 0.5;
                        }
                        break;

                    case "XIO":
                        // XIO bands: 20 gets 0.2, 50 gets 1, 500 gets 2 and 1500 gets 10.
                        if (Convert.ToDouble(opprice) <= 20)
                        {
                            tick = 0.2;
                        }
                        else if ((Convert.ToDouble(opprice) > 20) &&
                                   (Convert.ToDouble(opprice) <= 100))
                        {
                            tick = 1;
                        }
                        else if ((Convert.ToDouble(opprice) > 100) &&
                                  (Convert.ToDouble(opprice) <= 1000))
                        {
                            tick = 2;
                        }
                        else if ((Convert.ToDouble(opprice) > 1000) &&
                                  (Convert.ToDouble(opprice) <= 2000))
                        {
                            tick = 10;
                        }
                        else if (Convert.ToDouble(opprice) > 2000)
                        {
                            tick = 2;
                        }
                        break;

                    case "TGO":
                        tick = 0.5;
                        break;
                    case "MSO":
                        if (Convert.ToDouble(opprice) <= 0.5)
                        {
                            tick = 0.005;
                        }
                        else if ((Convert.ToDouble(opprice) > 0.5) &&
                                   (Convert.ToDouble(opprice) <= 2.5))
                        {
                            tick = 0.025;
                        }
                        else if ((Convert.ToDouble(opprice) > 2.5) &&
                                   (Convert.ToDouble(opprice) <= 25))
                        {
                            tick = 0.05;
                        }
                        else if ((Convert.ToDouble(opprice) > 25) &&
                                  (Convert.ToDouble(opprice) <= 50))
                        {
                            tick = 0.25;
                        }
                        else if (Convert.ToDouble(opprice) > 50)
                        {
                            tick = 0.5;
                        }
                        break;
                }
            }

            return tick;
        }

        /// <summary>
        /// The fixed ticks of four futures codes are checked first. Next, any code starting with TX
        /// or one of the listed option codes gets a price-based tick from calOPtick2, and "OPTION"
        /// looks up comno instead. Any other code takes gtick parsed as a number, so gtick must
        /// then be numeric.
        /// </summary>
        public double FITtick(string txtFUT, string gtick, double prc, string comno)
        {
            double tick = 0;
            // The order of the tests matters: the Substring test is reached for every code not
            // matched by the four fixed ticks above, and it throws for a code shorter than two
            // characters.
            if (txtFUT == "FITX")
                tick = 1;
            else if (txtFUT == "FIMTX")
                tick = 1;
            else if (txtFUT == "FITE")
                tick = 0.05;
            else if (txtFUT == "FITF")
                tick = 0.2;
            else if ((txtFUT.Substring(0, 2) == "TX") || (txtFUT == "TXO") || (txtFUT == "TEO") || (txtFUT == "TFO") || (txtFUT == "GTO") ||
                      (txtFUT == "XIO") || (txtFUT == "MSO") || (txtFUT == "TGO"))
                tick = calOPtick2(prc, txtFUT);
            else if (txtFUT == "TWN")
                tick = 0.1;
            else if (txtFUT == "TWNPM")
                tick = 0.1;
            else if (txtFUT == "OPTION")
                tick = calOPtick2(prc, comno);
            else
                tick = Convert.ToDouble(gtick);

            return tick;
        }

        //台指期最小成交量
        public double getMiniAmt(String comno)
        {
            // Returns a fixed amount for each code, such as 200 for "FITX" and 50 for "TXO";
            // unknown codes give 0.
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
        /// <summary>
        /// In this overload, which has no comno, only "TXO" and "OPTION" get a price-based tick,
        /// both from calOPtick, so a price of exactly 10 gives 0.5 here but 0.1 for "TXO" in the
        /// four-argument overload. Other option codes fall through to parsing gtick.
        /// </summary>
        public double FITtick(string txtFUT, string gtick, double prc)
        {
            double cur_tick = 0;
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
                // lock(this) serialises writes made through the same instance only;
                // FileShare.ReadWrite still lets other instances or processes open the file at the
                // same time.
                lock (this)
                {
                    // The path is relative, so it resolves against the current working directory,
                    // with one file per day named log plus yyyyMMdd. If the log folder does not
                    // exist, opening the file throws and the catch below reports it.
                    FileStream fsr = new FileStream(@".\log\log" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate,
                                FileAccess.ReadWrite, FileShare.ReadWrite);
                    FileStream fs = fsr;
                    // OpenOrCreate keeps the existing content, and seeking to the end makes each
                    // call append.
                    fs.Seek(0, SeekOrigin.End);

                    // Lines are written as UTF-16 (Encoding.Unicode), and closing the writer also
                    // closes the file stream.
                    StreamWriter m_streamWriter = new StreamWriter(fs, System.Text.Encoding.Unicode);
                    string millisecond = "";
                    // Milliseconds are padded to three digits, so 7 becomes "007" and the stamp
                    // reads like 09:05:03.007, exactly the 12 characters that {0,-12} pads to.
                    millisecond = System.DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
                    m_streamWriter.WriteLine("{0,-12} ==> {1}", System.DateTime.Now.ToString("HH:mm:ss") + "." + millisecond, input);
                    m_streamWriter.Flush();
                    m_streamWriter.Close();
                }
            }
            catch (Exception err)
            {
                // Failures are written only to the console, and the caller gets no exception.
                Console.Write(err.Message);
            }
        }
    }
}
