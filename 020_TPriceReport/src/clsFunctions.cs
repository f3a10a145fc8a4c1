/*
 * Provides three helper routines: a price-band lookup for the minimum option tick, a daily log
 * writer that appends timestamped lines, and a builder that wraps order fields in an XML string.
 * Each instance owns its own clsVariables object, whose sort settings the constructor fills and
 * setOrder exposes. The routines can be called in any order.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Data;
using System.Data.OleDb;
// using GlobalVInfo;  (no such namespace; nothing in this file needs it)

namespace TPriceReport
{
    /// <summary>
    /// Summary description for clsFunctions.
    /// </summary>
    class clsFunctions
    {
        //Variables
        clsCommands sCommands = new clsCommands();
        /// <summary>
        /// A fresh clsVariables per instance, so the sort column, order and comparer set below
        /// belong to this object only, although that class's static fields are still shared.
        /// </summary>
        clsVariables sVariables = new clsVariables();

        public DataSet sDataSet = new DataSet();
        public OleDbDataAdapter sOleDbDataAdapter = new OleDbDataAdapter();

        /// <summary>
        /// clsVariables leaves lvColumnSorter null, so creating it here does not construct another
        /// clsFunctions in turn.
        /// </summary>
        public clsFunctions()
        {
            //=============Initialize============
            sVariables.iColumnToSort = 0;
            sVariables.OrderOfSort = SortOrder.Ascending;
            sVariables.ObjectCompare = new CaseInsensitiveComparer();
        }

        
        public SortOrder setOrder
        {
            get
            {
                return sVariables.OrderOfSort;
            }
            set
            {
                sVariables.OrderOfSort = value;
            }
        }

        // 依羅輯調整選擇權最小升降
        public double calOPtick(double opprice)
        {
            // Each band is tested on the actual price, and any price of 1000 or more falls into
            // the last band, so a value other than NaN is never left at 0.
            double minTick = 0;
            // The price is compared as given without rounding, so 9.6 gets a 0.10 tick and 10
            // gets 0.50.
            if (opprice < 10)
            {
                minTick = 0.10;
            }
            else if (opprice >= 10 && opprice < 50)
            {
                minTick = 0.50;
            }
            else if (opprice >= 50 && opprice < 500)
            {
                // A price on a band edge goes to the upper band: 50 gives 1, 500 gives 5 and 1000
                // gives 10, while 499.99 still gives 1.
                minTick = 1;
            }
            else if (opprice >= 500 && opprice < 1000)
            {
                minTick = 5;
            }
            else if (opprice >= 1000)
            {
                minTick = 10;
            }
            return minTick;
        }

        //Functions
        public void WriteLogFile(string input)
        {
            try
            {
                // Locking the instance stops threads that share this object from interleaving
                // writes to the file.
                lock (this)
                {
                    // The path is relative to the current directory and named by today's date, so
                    // each day gets its own file; OpenOrCreate keeps existing lines.
                    FileStream f = new FileStream(@".\log\log" + DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    // Moving to the end makes each call append instead of overwriting the file
                    // from its start.
                    f.Seek(0, SeekOrigin.End);

                    StreamWriter w = new StreamWriter(f, Encoding.Unicode);
                    // 毫秒數
                    string slogPmSec = "";
                    // For example, 7 milliseconds becomes 007, giving a stamp like 09:05:03.007.
                    slogPmSec = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');

                    // The stamp is exactly 12 characters, so the width-12 field adds no padding
                    // and the arrows line up.
                    w.WriteLine("{0,-12} ==> {1}", DateTime.Now.ToString("HH:mm:ss") + "." + slogPmSec, input);

                    w.Flush();
                    // Closing the writer also closes the file stream, freeing the file for the
                    // next call.
                    w.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures, such as a missing log folder, only print to the console and are not
                // passed to the caller.
                Console.Write(ex.Message);
            }
        }

        /// <summary>
        /// Arguments are placed verbatim between tags in parameter order under root/fotord, with
        /// strike going into stkprice and soperator into operator; nothing is escaped, so each
        /// value must already be valid element text.
        /// </summary>
        public string orderXML(string command, string ordno, string company, string actno, string actname, string ordtype, string comno, string comym, string strike, string cp, string opens, string qty, string utprice, string ps, string neworder, string orddt, string actip, string login, string soperator, string dtover, string spread, string ib_code, string aeno, string t1)
        {

            //fotord
            string orderString = "<?xml version='1.0'?>";
            orderString += "<root>";
            orderString += "<fotord>";
            orderString += "<command>" + command + "</command>";
            orderString += "<ordno>" + ordno + "</ordno>";
            orderString += "<company>" + company + "</company>";
            orderString += "<actno>" + actno + "</actno>";
            orderString += "<actname>" + actname + "</actname>";
            orderString += "<ordtype>" + ordtype + "</ordtype> ";
            orderString += "<comno>" + comno + "</comno>";
            orderString += "<comym>" + comym + "</comym>";
            orderString += "<stkprice>" + strike + "</stkprice>";
            orderString += "<cp>" + cp + "</cp>";
            orderString += "<opens>" + opens + "</opens> ";
            orderString += "<qty>" + qty + "</qty>";
            orderString += "<utprice>" + utprice + "</utprice>";
            orderString += "<ps>" + ps + "</ps>";
            orderString += "<neworder>" + neworder + "</neworder>";
            orderString += "<orddt>" + orddt + "</orddt>";
            orderString += "<actip>" + actip + "</actip>";
            orderString += "<login>" + login + "</login>";
            orderString += "<operator>" + soperator + "</operator>";
            orderString += "<dtover>" + dtover + "</dtover>";
            orderString += "<spread>" + spread + "</spread>";
            orderString += "<ib_code>" + ib_code + "</ib_code>";
            orderString += "<aeno>" + aeno + "</aeno>";
            orderString += "<T1>" + t1 + "</T1>";
            orderString += "</fotord>";
            orderString += "</root>";

            return orderString;
        }
    }
}
