using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Threading;
using System.Xml;
using System.Configuration;
using System.Timers;
using System.Windows.Forms;
using Jalnotec.Messages;

namespace Jalnotec.Order
{
    /// <summary>
    /// 處理委託及成交回報的Class
    /// </summary>
    public class MsgProcess_All 
    {
        /// <summary>
        /// 回報明細
        /// </summary>
        private DataTable mDtReports;

        /// <summary>
        /// 回補互抵
        /// </summary>
        private static DataTable E4Reply;
        /// <summary>
        /// 暫存委託與回報記錄委及成交口數
        /// </summary>
        public System.Collections.Hashtable ReplyHT = new System.Collections.Hashtable();
        /// <summary>
        /// 委託明細暫存檔
        /// </summary>
        private System.Collections.Hashtable OrderHT = new System.Collections.Hashtable();
        /// <summary>
        /// 成交明細暫存檔
        /// </summary>
        private System.Collections.Hashtable E4HT = new System.Collections.Hashtable();
        /// <summary>
        /// 刪單明細暫存檔
        /// </summary>
        private System.Collections.Hashtable CXLHT = new System.Collections.Hashtable();
        /// <summary>
        /// 刪單重試次數
        /// </summary>
        private System.Collections.Hashtable RetryTimes = new System.Collections.Hashtable();
        /// <summary>
        /// XML document
        /// </summary>
        private XmlDocument countXMLDOC = new XmlDocument();
        /// <summary>
        /// 暫時回報明細
        /// </summary>
        private DataTable TempReply;
        //交易服務器定時刷新時間
        private System.Timers.Timer timer1;
        //M_ALL_NEW Log
        private System.Timers.Timer timer2;
        //M_ALL Log
        private System.Timers.Timer timer3;
        //交易Log
        private System.Timers.Timer timer4;
        //MON395計算
        private System.Timers.Timer timerMON395;
        //MON395Log Timer
        private System.Timers.Timer timer5;
        /// <summary>
        /// 旗標
        /// </summary>
        private static bool timerMON395Flag = false;
        /// <summary>
        /// Re-entry guards for the log timers: each Elapsed handler sets its flag while it writes,
        /// so a tick that fires during a slow write returns at once instead of writing the same
        /// buffer a second time.
        /// </summary>
        private bool timer3Flag;
        private bool timer2Flag;
        private bool timer4Flag;
        private bool timer5Flag;
        /// <summary>
        /// True while reports are treated as live. AnalyzeData sets it to false when a report is
        /// more than 300 seconds older than the clock, which also stops UPD order reports with qty
        /// above zero from being queued, and sets it back to true on the message with ID 249.
        /// </summary>
        private bool ShowEvent = true;
        /// <summary>
        /// Buffer filled by WriteLogFile; timer3 appends it to the M_ALL_log file and empties it.
        /// The static buffers below work the same way for timer2, timer4 and timer5.
        /// </summary>
        private string WriteLogFileStr = "";
        /// <summary>
        /// 世代的陣列
        /// </summary>
        private ArrayList myAL;
        //事件
        public event ClickChangeHandler2ReplyFlash10 ReplyFlash10OrderEvent;
        //事件
        public static event MON395Handler MON395_Event;
        /// <summary>
        /// Table that MON395 reads and edits by ordno and orddt, so it must carry the ordno, orddt,
        /// Reporttime, comym, qty, DQTY and RQTY columns. The constructor points it at the caller's
        /// dtReportOld, so every edit lands in the caller's table.
        /// </summary>
        public static DataTable mTempDtReports;
        /// <summary>
        /// Rows from the remote query, rebuilt by backgroundWorker1_DoWork; the constructor gives
        /// it a five-column primary key, so a repeated row makes Rows.Add throw.
        /// </summary>
        public static DataTable E4_MON395;
        /// <summary>
        /// Raised with false when AnalyzeData first meets a stale report and with true when the ID
        /// 249 message ends that state.
        /// </summary>
        public event Redraw Flash10Redraw_Event;
        /// <summary>
        /// Static so the static log helpers can append to them; each buffer has its own timer that
        /// flushes it to disk and clears it.
        /// </summary>
        private static string WriteLogFile_NewStr = "";
        private static string WriteReplyLogFileStr = "";
        private static string WriteMON395LogFileStr = "";
        /// <summary>
        /// backgroundWorker1 runs the one-shot remote query started by Read_MON395;
        /// backgroundWorker2 runs the endless packet loop started in the constructor. Both are
        /// static, so constructing a second instance replaces the workers of the first.
        /// </summary>
        private static System.ComponentModel.BackgroundWorker backgroundWorker1;
        private static System.ComponentModel.BackgroundWorker backgroundWorker2;
        //大十FITX互抵方式
        public static System.Collections.Hashtable FITXMON395 = new System.Collections.Hashtable();
        //小十FIMTX互抵方式
        public static System.Collections.Hashtable FIMTXMON395 = new System.Collections.Hashtable();
        //成交回報互抵方式
        public static System.Collections.Hashtable OrderInfoMON395 = new System.Collections.Hashtable();
        //已合併的口數
        public static System.Collections.Hashtable DQTYMON395 = new System.Collections.Hashtable();
        //生利互抵方式
        public static System.Collections.Hashtable OI_MON395 = new System.Collections.Hashtable();
        public static System.Collections.Hashtable TickHT = new System.Collections.Hashtable();
        //處裡互抵方式
        public static System.Collections.Queue MON395Queue = new System.Collections.Queue();
        /// <summary>
        /// Queue of '#'-joined packets shared by the producers AnalyzeData and AnalyzeData_New, the
        /// consumer backgroundWorker2_DoWork and the retry paths that put packets back. Each
        /// Enqueue and Dequeue in this class happens inside lock on SyncRoot.
        /// </summary>
        public static System.Collections.Queue PacketOrderQueue = new System.Collections.Queue();

        /// <summary>
        /// Set after each enqueue by AnalyzeData and AnalyzeData_New so the consumer wakes at once
        /// instead of waiting out its 300 ms poll; the retry paths do not set it, since the
        /// consumer sees a non-empty queue without waiting.
        /// </summary>
        private static AutoResetEvent FDataComingWaitHandle;

        /// <summary>
        /// Builds the tables, workers and timers and reloads today's saved tallies. Order matters:
        /// backgroundWorker2 starts before mDtReports and mTempDtReports are assigned, and
        /// Read_MON395 is called last, after backgroundWorker1 exists and E4_MON395 has its key.
        /// ReplyHashtable becomes the live ReplyHT, so the caller sees every change; the three ref
        /// parameters are only read, never reassigned.
        /// </summary>
        public MsgProcess_All(ref DataTable dtReport, ref DataTable dtReportOld, ref System.Collections.Hashtable ReplyHashtable)
        {
            E4_MON395 = new DataTable("MON395");
            E4_MON395.Columns.Add("trddt", typeof(string));
            E4_MON395.Columns.Add("ordno", typeof(string));
            E4_MON395.Columns.Add("ps", typeof(string));
            E4_MON395.Columns.Add("comno", typeof(string));
            E4_MON395.Columns.Add("comym", typeof(string));
            E4_MON395.Columns.Add("utprice", typeof(string));
            E4_MON395.Columns.Add("qty", typeof(string));
            E4_MON395.Columns.Add("MAT_SEQNO", typeof(string));

            // Key lookups and Select filters on this table compare text case-sensitively, so
            // "fitx" and "FITX" rows count as different keys.
            E4_MON395.CaseSensitive = true;

            // A row is unique by trddt, ordno, comno, comym and MAT_SEQNO together; ps, utprice
            // and qty are not part of the key, so two rows differing only there collide.
            DataColumn[] Keys = new DataColumn[5];
            Keys[0] = E4_MON395.Columns["trddt"];
            Keys[1] = E4_MON395.Columns["ordno"];
            Keys[2] = E4_MON395.Columns["comno"];
            Keys[3] = E4_MON395.Columns["comym"];
            Keys[4] = E4_MON395.Columns["MAT_SEQNO"];
            E4_MON395.PrimaryKey = Keys;
            // Default view order only; backgroundWorker1_DoWork logs with its own sort, comno
            // descending, instead.
            E4_MON395.DefaultView.Sort = "comno,trddt,MAT_SEQNO";

            // Worker 1 only runs the remote query; it allows cancellation, and its progress and
            // completion handlers are empty.
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);

            backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            backgroundWorker2.WorkerSupportsCancellation = true;
            backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
            backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);

            // Created non-signalled, so the consumer's first wait on an empty queue times out
            // after 300 ms unless a producer sets it.
            FDataComingWaitHandle = new AutoResetEvent(false);

            // Starts the packet consumer at once; it idles in 300 ms waits until AnalyzeData or
            // AnalyzeData_New queue a packet.
            if (!backgroundWorker2.IsBusy)
            {
                backgroundWorker2.RunWorkerAsync();
            }
           
            //先求出互抵價差
            string MON395XML_FileName;
            // The file name is built from the login's Actno and the local date, so a tally that
            // MON395 saved earlier on the same day for the same account is reloaded here; on a new
            // day the file is missing and the tally starts empty.
            MON395XML_FileName = ".\\data\\FITXMON395_" + Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xml";
            try
            {
                // Opened with ReadWrite sharing so another handle on the file does not block this
                // read.
                using (System.IO.FileStream fsr = new System.IO.FileStream(MON395XML_FileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                {
                    // The reader and stream are closed right after ReadXml; the rest works on the
                    // in-memory copy.
                    XmlTextReader reader = new XmlTextReader(fsr);
                    DataSet dsOrder = new DataSet();
                    // Clear the DataSet.
                    dsOrder.Clear();

                    // Read the XML document into the DataSet.
                    dsOrder.ReadXml(reader);
                    reader.Close();
                    fsr.Close();
                    // countXMLDOC is reused for all three files, so RemoveAll clears the previous
                    // content before each LoadXml.
                    countXMLDOC.RemoveAll();
                    // The DataSet round trip gives a document whose root holds one element per
                    // saved entry, which the XPath below selects by element name.
                    countXMLDOC.LoadXml(dsOrder.GetXml());
                    //處理互抵邏輯
                    XmlNode root = countXMLDOC.DocumentElement;
                    XmlNodeList xnl = root.SelectNodes("FITXMON395");
                    if (xnl.Count > 0)
                    {
                        for (int i = 0; i < xnl.Count; i++)
                        {
                            // Each entry is keyed by its symbol and stored as "symbol|B|S", the
                            // same form MON395 writes back, e.g. "FITXX|3|0". A symbol already
                            // present in the static table makes Add throw; the general catch logs
                            // it and the remaining entries of this file are skipped.
                            FITXMON395.Add(xnl.Item(i).SelectSingleNode("symbol").InnerText, xnl.Item(i).SelectSingleNode("symbol").InnerText + "|" + xnl.Item(i).SelectSingleNode("B").InnerText + "|" + xnl.Item(i).SelectSingleNode("S").InnerText);
                        }
                    }
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing file is the normal start of a day and is only logged; the tally then
                // stays empty.
                WriteMON395LogFile("大台互抵資訊不存在:" + MON395XML_FileName);
            }
            catch (Exception ex)
            {
                WriteMON395LogFile("大台互抵資訊存取失敗:" + ex.ToString());
            }

            // Same load for the FIMTX tally, whose B and S values MON395 keeps at four times the
            // lot count.
            MON395XML_FileName = ".\\data\\FIMTXMON395_" + Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xml";
            try
            {
                using (System.IO.FileStream fsr = new System.IO.FileStream(MON395XML_FileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                {
                    XmlTextReader reader = new XmlTextReader(fsr);
                    DataSet dsOrder = new DataSet();
                    // Clear the DataSet.
                    dsOrder.Clear();

                    // Read the XML document into the DataSet.
                    dsOrder.ReadXml(reader);
                    reader.Close();
                    fsr.Close();
                    countXMLDOC.RemoveAll();
                    countXMLDOC.LoadXml(dsOrder.GetXml());
                    //處理互抵邏輯
                    XmlNode root = countXMLDOC.DocumentElement;
                    XmlNodeList xnl = root.SelectNodes("FIMTXMON395");
                    if (xnl.Count > 0)
                    {
                        for (int i = 0; i < xnl.Count; i++)
                        {
                            FIMTXMON395.Add(xnl.Item(i).SelectSingleNode("symbol").InnerText, xnl.Item(i).SelectSingleNode("symbol").InnerText + "|" + xnl.Item(i).SelectSingleNode("B").InnerText + "|" + xnl.Item(i).SelectSingleNode("S").InnerText);
                        }
                    }
                    
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                WriteMON395LogFile("小台互抵資訊不存在:" + MON395XML_FileName);
            }
            catch (Exception ex)
            {
                WriteMON395LogFile("小台互抵資訊存取失敗:" + ex.ToString());
            }

            MON395XML_FileName = ".\\data\\OrderInfo_MON395_" + Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xml";
            try
            {
                using (System.IO.FileStream fsr = new System.IO.FileStream(MON395XML_FileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                {
                    XmlTextReader reader = new XmlTextReader(fsr);
                    DataSet dsOrder = new DataSet();
                    // Clear the DataSet.
                    dsOrder.Clear();

                    // Read the XML document into the DataSet.
                    dsOrder.ReadXml(reader);
                    reader.Close();
                    fsr.Close();
                    countXMLDOC.RemoveAll();
                    countXMLDOC.LoadXml(dsOrder.GetXml());
                    //處理互抵邏輯
                    XmlNode root = countXMLDOC.DocumentElement;
                    // The OrderInfo file holds Key and Value child elements per entry, the layout
                    // MON395 writes.
                    XmlNodeList xnl = root.SelectNodes("OrderInfo");
                    if (xnl.Count > 0)
                    {
                        for (int i = 0; i < xnl.Count; i++)
                        {
                            // Restoring the raw OrderInfo strings lets MON395 rewrite the file
                            // with the whole day's entries rather than only those since start-up.
                            OrderInfoMON395.Add(xnl.Item(i).SelectSingleNode("Key").InnerText,
                                               xnl.Item(i).SelectSingleNode("Value").InnerText);
                        }
                    }
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                WriteMON395LogFile("成交回報互抵資訊不存在:" + MON395XML_FileName);
            }
            catch (Exception ex)
            {
                WriteMON395LogFile("成交回報互抵資訊存取失敗:" + ex.ToString());
            }
            // Replaces the field initializer's empty table with the caller's, so ReplyHT and
            // ReplyHashtable are one object from here on.
            ReplyHT = ReplyHashtable;

            // TempReply gets a Stuff column and a ReadFlag column, with its default view sorted by
            // ReadFlag.
            TempReply = new DataTable("TempReply");

            DataColumn column;
            //Create the first column
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Stuff";
            TempReply.Columns.Add(column);
            TempReply.Columns.Add("ReadFlag", System.Type.GetType("System.String"));
            // Sorting by text, so ReadFlag values order as strings, not numbers.
            TempReply.DefaultView.Sort = "ReadFlag";

            //建立Flash10互抵資料
            E4Reply = new DataTable("E4Reply");

            // E4Reply receives one row per ID 244 message whose ordtype is neither "1" nor "2":
            // the first six characters of ordno and TRDqty, newest at index 0.
            E4Reply.Columns.Add("ordno", System.Type.GetType("System.String"));
            E4Reply.Columns.Add("toqty", System.Type.GetType("System.String"));
            // timerMON395 drains MON395Queue every millisecond; its handler uses timerMON395Flag
            // so ticks that overlap a running one return at once.
            timerMON395 = new System.Timers.Timer();
            this.timerMON395.Interval = 1;//互抵資訊處理
            this.timerMON395.Elapsed += new System.Timers.ElapsedEventHandler(this.timerMON395_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timerMON395)).EndInit();
            timerMON395.Start();
            //紀錄M_ALL_NEW Log
            timer2 = new System.Timers.Timer();
            // Each of the four log timers flushes one buffer every 60000 ms (60 s): timer2 the
            // M_ALL_NEW_log buffer, timer3 M_ALL_log, timer4 Replylog and timer5 MON395log.
            this.timer2.Interval = 60000;//Log
            this.timer2.Elapsed += new System.Timers.ElapsedEventHandler(this.timer2_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timer2)).EndInit();
            timer2.Start();
            //紀錄M_ALL Log
            timer3 = new System.Timers.Timer();
            this.timer3.Interval = 60000;//Log
            this.timer3.Elapsed += new System.Timers.ElapsedEventHandler(this.timer3_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timer3)).EndInit();
            timer3.Start();
            //紀錄交易Log
            timer4 = new System.Timers.Timer();
            this.timer4.Interval = 60000;//Log
            this.timer4.Elapsed += new System.Timers.ElapsedEventHandler(this.timer4_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timer4)).EndInit();
            timer4.Start();
            timer5 = new System.Timers.Timer();
            this.timer5.Interval = 60000;//Log
            this.timer5.Elapsed += new System.Timers.ElapsedEventHandler(this.timer5_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timer5)).EndInit();
            timer5.Start();

            //初始化世代陣列
            myAL = new ArrayList();
            //讀取遠一封包到暫存反挖回補
            mTempDtReports = dtReportOld;

            // mDtReports is handed to OrderMessage and ExecuteMessage as their dt argument.
            mDtReports = dtReport;
            // Starts the first remote query now that backgroundWorker1 and the keyed E4_MON395
            // exist.
            Read_MON395();
        }

        /// <summary>
        /// Fetches the remote XML for the login's xmlUK, loads it into OI_MON395 and E4_MON395,
        /// then raises MON395_Event. The event gets true when the result node is "Y", even if no
        /// rows came back, and false when it is not "Y" or when any step throws; the rows are
        /// logged in either case.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;
            try
            {
                // The base address comes from the QueryTradeServer02 app setting, and the query
                // path plus the UK parameter are appended to it.
                string MON395_Domain = System.Configuration.ConfigurationManager.AppSettings["QueryTradeServer02"];
                String MON395_URL = MON395_Domain + "/MTalk_MONFunction/MON395_XML_ByUK.aspx?UK=" + Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK;
                //查詢  By UK
                XmlDocument mon395xml = new XmlDocument();
                // XmlDocument.Load fetches the address synchronously on this worker thread, so a
                // slow server holds up only this worker.
                mon395xml.Load(MON395_URL);
                XmlNode root = mon395xml.DocumentElement;
                // A reply without a result node makes SelectSingleNode return null and the
                // InnerText read throw, which the catch reports as false.
                if (root.SelectSingleNode("result").InnerText == "Y")
                {
                    // The "//" paths find OI and MON395 elements at any depth of the reply.
                    XmlNodeList OIList = root.SelectNodes("//OI");
                    if (OIList.Count > 0)
                    {
                        // Old entries are dropped only when the new reply has at least one OI
                        // element; a reply with none keeps the previous table.
                        OI_MON395.Clear();
                        for (int k = 0; k < OIList.Count; k++)
                        {
                            WriteMON395LogFile(OIList.Item(k).SelectSingleNode("value").InnerText);
                            string[] MON395_OI = OIList.Item(k).SelectSingleNode("value").InnerText.ToString().Split('|');
                            // Each value is split on '|' and needs at least four parts: the first
                            // two form the key and the next two the value, so "a|b|c|d" stores key
                            // "a|b" with value "c|d". A repeated key makes Add throw and the whole
                            // query ends as a failure.
                            OI_MON395.Add(MON395_OI[0] + "|" + MON395_OI[1], MON395_OI[2] + "|" + MON395_OI[3]);

                        }
                    }
                    XmlNodeList MON395List = root.SelectNodes("//MON395");
                    if (MON395List.Count > 0)
                    {
                        // Same rule as for OI: cleared only when rows came back. If a later row
                        // throws, from a bad utprice or a duplicate key, the table keeps only the
                        // rows added before it.
                        E4_MON395.Clear();
                        DataRow Row;
                        for (int i = 0; i < MON395List.Count; i++)
                        {
                            Row = E4_MON395.NewRow();
                            Row["trddt"] = MON395List.Item(i).SelectSingleNode("trddt").InnerText;
                            Row["ordno"] = MON395List.Item(i).SelectSingleNode("ordno").InnerText;
                            Row["ps"] = MON395List.Item(i).SelectSingleNode("ps").InnerText;
                            Row["comno"] = MON395List.Item(i).SelectSingleNode("comno").InnerText.ToString().Trim();
                            Row["comym"] = MON395List.Item(i).SelectSingleNode("comym").InnerText;
                            // utprice is parsed as a double and stored in the string column as
                            // that double's text, so "17000.0" becomes "17000"; text that is not a
                            // number throws.
                            Row["utprice"] = Convert.ToDouble(MON395List.Item(i).SelectSingleNode("utprice").InnerText.ToString());
                            Row["qty"] = MON395List.Item(i).SelectSingleNode("qty").InnerText;
                            Row["MAT_SEQNO"] = MON395List.Item(i).SelectSingleNode("MAT_SEQNO").InnerText;
                            E4_MON395.Rows.Add(Row);
                        }
                        WriteMON395LogFile("OK!Read = " + MON395_URL);
                    }
                    // BeginInvoke runs the handler on a thread-pool thread without waiting for it;
                    // Delegate.BeginInvoke needs exactly one attached handler.
                    if (MON395_Event != null)
                        MON395_Event.BeginInvoke(true, null, null);
                }
                else
                {
                    if (MON395_Event != null)
                        MON395_Event.BeginInvoke(false, null, null);
                }
                // Logs each row as one '|'-joined line in comno-descending, trddt, MAT_SEQNO
                // order, whatever the result node said.
                DataRow[] E4_MON395Rows = E4_MON395.Select("", "comno desc,trddt,MAT_SEQNO");
                if (E4_MON395Rows.Length > 0)
                {
                    foreach (DataRow E4_MON395Row in E4_MON395Rows)
                    {
                        WriteMON395LogFile(E4_MON395Row["trddt"] + "|" + E4_MON395Row["ordno"] + "|" + E4_MON395Row["ps"] + "|" + E4_MON395Row["comno"] + "|" + E4_MON395Row["comym"] + "|" + E4_MON395Row["utprice"] + "|" + E4_MON395Row["qty"] + "|" + E4_MON395Row["MAT_SEQNO"]);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteMON395LogFile("Err! = " + ex.ToString());
                if (MON395_Event != null)
                    MON395_Event.BeginInvoke(false, null, null);
            }
            // Cancellation is checked only after the query, so a cancel request never interrupts a
            // fetch in progress.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// The progress and completion handlers of both workers are empty; results travel through
        /// MON395_Event, the static tables and ReplyFlash10OrderEvent instead.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }

        private void backgroundWorker2_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker2_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Consumer loop for PacketOrderQueue, run until cancellation. Each pass handles at most
        /// the packets present when it started, so packets put back by the retry paths wait for the
        /// next pass instead of cycling inside this one.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;
            while (!worker.CancellationPending)
            {
                try
                {
                    // With an empty queue it waits up to 300 ms for a signal; on timeout it loops
                    // back to the cancellation test, so a cancel takes effect within about 300 ms
                    // while idle.
                    if (PacketOrderQueue.Count <= 0)
                    {
                        
                        if (FDataComingWaitHandle.WaitOne(300))
                            FDataComingWaitHandle.Reset();
                        else
                        {
                            continue;
                        }
                    }

                    if (PacketOrderQueue.Count != 0)
                    {
                        // Snapshot of the count: with 5 packets queued and 2 put back during the
                        // pass, this pass handles 5 and the 2 come on the next.
                        int PacketCount = PacketOrderQueue.Count;
                        for (int i = 0; i < PacketCount && PacketOrderQueue.Count > 0; ++i)
                        {
                            string Packet;
                            // The count is checked again under the lock because a producer or
                            // retry path can change the queue between the loop test and the
                            // Dequeue.
                            lock (PacketOrderQueue.SyncRoot)
                            {
                                if (PacketOrderQueue.Count == 0)
                                {
                                    WriteLogFile("jordan");
                                    break;
                                }
                                Packet = (string)PacketOrderQueue.Dequeue();
                            }
                            // Fields are split on '#', so a value that itself holds '#' shifts
                            // every later index. Field 19 holds the E5 or E4 tag; a packet with
                            // any other tag is dequeued and nothing else is done with it, and one
                            // with fewer than 20 fields throws into the outer catch.
                            string[] splitArray = Packet.Split('#');
                            
                            // E5 packets carry userid, Company and exh at 20 to 22 and go to
                            // OrderMessage; a failure there is logged and the pass goes on with
                            // the next packet.
                            if (splitArray[19] == "E5")
                            {
                                try
                                {
                                    OrderMessage(mDtReports, mTempDtReports, myAL,
                                            splitArray[0], splitArray[1], splitArray[2], splitArray[3],
                                            splitArray[4], splitArray[5], splitArray[6], splitArray[7],
                                            splitArray[8], splitArray[9], splitArray[10], splitArray[11],
                                            splitArray[12], splitArray[13], splitArray[14], splitArray[15],
                                            splitArray[16], splitArray[17], splitArray[18], splitArray[20],
                                            splitArray[21], splitArray[22], splitArray[23],Packet);
                                }
                                catch (Exception ex)
                                {
                                    WriteLogFile("OrderMessage Error:" + ex.ToString());
                                }
                            }
                            else if (splitArray[19] == "E4")
                            {
                                // E4 packets carry exh, userid and Company at 20 to 22, a
                                // different order from E5, and this argument list maps them onto
                                // the exh, actno and company parameters. An exception here has no
                                // per-packet catch, so it ends the pass in the outer catch and the
                                // packets still queued wait for the next pass.
                                ExecuteMessage(mDtReports, mTempDtReports, myAL,
                                        splitArray[0], splitArray[1], splitArray[2], splitArray[3],
                                        splitArray[4], splitArray[5], splitArray[6], splitArray[7],
                                        splitArray[8], splitArray[9], splitArray[10], splitArray[11],
                                        splitArray[12], splitArray[13], splitArray[14], splitArray[15],
                                        splitArray[20],
                                        splitArray[16], splitArray[17], splitArray[18], splitArray[21],
                                        splitArray[22],Packet);

                            }
                        }
                    }
                }
                catch (Exception e2)
                {
                    WriteLogFile("BG2 Err!" + e2.ToString());
                }
            }
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Static entry point that needs a constructed instance first, since backgroundWorker1 is
        /// created by the constructor. A call while the query is still running does nothing, and no
        /// second query is queued for later.
        /// </summary>
        public static void Read_MON395()
        {
            if (!backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync();
            }
        }
         //進行MON395的業務邏輯補正
        public static void MON395(string OrderInfo)
        {
            // Applies one netting record: it adds lot counts to DQTY and recomputes RQTY in
            // mTempDtReports, adds the lots to the FITX tally on the record's side and four times
            // the lots to the FIMTX tally on the opposite side, queues both tally strings for
            // timerMON395 and rewrites the three dated XML files. Any error, such as a bad number
            // or a missing field, is logged and the rest of the call is skipped.
            try
            {
                string ms;
                //计算已经过的毫秒
                ms = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
                // The raw record is logged before parsing, so a record that later throws still
                // shows in the MON395 log.
                WriteMON395LogFile("OrderInfo = " + OrderInfo);
                
                // The record is stored under itself plus the time to the millisecond; the same
                // record twice within one millisecond makes Add throw, which the outer catch logs,
                // and then none of the work below happens.
                OrderInfoMON395.Add(OrderInfo + DateTime.Now.ToString("HH:mm:ss") + "." + ms, OrderInfo);
                string[] PacketArray;
                string[] KeyArray;
                string OrderKey = "";


                // The record is "head|list". The head is comma-separated: field 0 is matched
                // against the ordno column, field 1 is the lot count, field 2 is matched against
                // orddt and field 3 is the side, "B" or "S".
                PacketArray = OrderInfo.Split('|');
                KeyArray = PacketArray[0].Split(',');


                string MAT_SEQNO = KeyArray[1];
                string trdprc = KeyArray[2];
                string ordno = "";
                string ps = "";
                ps = KeyArray[3];
                // ordno here holds the side opposite to ps and only chooses the FIMTX side; "S"
                // and any value other than "B" give "B".
                if (ps == "B")
                    ordno = "S";
                else
                    ordno = "B";

                //委託明細世代
                DataRow[] foundRows;
                // Single quotes are doubled so a value containing one cannot break the Select
                // filter. Matches are sorted by Reporttime then ordno and only the first is
                // updated; its comym becomes OrderKey. With no match OrderKey stays "", and the
                // tally keys become just "FITX" and "FIMTX".
                foundRows = mTempDtReports.Select("ordno = '" + KeyArray[0].Replace("'", "''") + "' and orddt='" + trdprc.Replace("'", "''") + "'", "Reporttime,ordno");
                if (foundRows.Length > 0)
                {
                    OrderKey = foundRows[0]["comym"].ToString();
                    // Worked example: qty 5, DQTY 1 and a lot count of 2 give DQTY 3 and RQTY 2.
                    // Convert.ToInt16 throws above 32767.
                    foundRows[0]["DQTY"] = Convert.ToInt16(foundRows[0]["DQTY"].ToString()) + Convert.ToInt16(MAT_SEQNO);
                    foundRows[0]["RQTY"] = Convert.ToInt16(foundRows[0]["qty"].ToString()) - Convert.ToInt16(foundRows[0]["DQTY"].ToString());
                }

                // The part after '|' is '$'-separated; each item uses the same comma layout, field
                // 0 matched to ordno, field 1 the lots and field 2 matched to orddt, and its lots
                // are spread over every matching row.
                foreach (string MAT in PacketArray[1].Split('$'))
                {
                    string[] MATArray = MAT.Split(',');
                    int MAT_SEQNO_t = Convert.ToInt16(MATArray[1]);
                    string trdprc_t = MATArray[2];

                    //委託明細世代
                    foundRows = mTempDtReports.Select("ordno = '" + MATArray[0].Replace("'", "''") + "' and orddt='" + trdprc_t.Replace("'", "''") + "'", "Reporttime,ordno");
                    if (foundRows.Length > 0)
                    {
                        //多筆委託
                        foreach (DataRow foundRow in foundRows)
                        {
                            // Lots are spread over matching rows in order of report time: each row
                            // takes at most its RQTY and the rest carries on. The else branch sets
                            // RQTY from the qty/DQTY of the row being handled.
                            int taken;
                            // Worked example: 4 lots over two rows, the first with qty 3 and DQTY
                            // 0, the second with qty 5 and DQTY 0. The first row takes 3 (DQTY 3,
                            // RQTY 0), the second takes 1 (DQTY 1, RQTY 4), and any further row
                            // takes 0.
                            if (MAT_SEQNO_t > Convert.ToInt16(foundRow["RQTY"]))
                            {
                                taken = Convert.ToInt16(foundRow["RQTY"]);
                                foundRow["DQTY"] = (Convert.ToInt16(foundRow["DQTY"].ToString()) + taken).ToString();
                                foundRow["RQTY"] = "0";
                            }
                            else
                            {
                                taken = MAT_SEQNO_t;
                                foundRow["DQTY"] = (Convert.ToInt16(foundRow["DQTY"].ToString()) + taken).ToString();
                                foundRow["RQTY"] = Convert.ToInt16(foundRow["qty"].ToString()) - Convert.ToInt16(foundRow["DQTY"].ToString());
                            }

                            MAT_SEQNO_t = MAT_SEQNO_t - taken;
                        }
                    }
                }


                //進行WDF互抵 start
                string Tempvalue = "";
                string FITXvalue = "";
                string FIMTXvalue = "";
                //FITX算法========================
                FITXvalue = GetMON395ValuesByKey(FITXMON395, "FITX" + OrderKey);
                // The FITX value is "FITX<OrderKey>|B|S". A new key starts with the lots on the ps
                // side, e.g. ps "B" with 2 lots gives "FITXX|2|0"; an existing key adds to that
                // side, so "FITXX|1|0" becomes "FITXX|3|0". With ps neither "B" nor "S" the table
                // is left alone and an empty string is queued.
                if (FITXvalue == "")
                {
                    if (ps == "B")
                    {
                        FITXMON395.Add("FITX" + OrderKey, "FITX" + OrderKey + "|" + MAT_SEQNO + "|0");
                        Tempvalue = "FITX" + OrderKey + "|" + MAT_SEQNO + "|0";
                    }
                    else if (ps == "S")
                    {
                        FITXMON395.Add("FITX" + OrderKey, "FITX" + OrderKey + "|0|" + MAT_SEQNO);
                        Tempvalue = "FITX" + OrderKey + "|0|" + MAT_SEQNO;
                    }
                }
                else
                {
                    string[] value;
                    value = FITXvalue.Split('|');

                    if (ps == "B")
                    {
                        // The stored counts are parsed as UInt16, so a negative value or one above
                        // 65535 throws into the outer catch before anything is queued.
                        value[1] = Convert.ToString(Convert.ToUInt16(value[1]) + Convert.ToUInt16(MAT_SEQNO));
                        FITXMON395["FITX" + OrderKey] = "FITX" + OrderKey + "|" + value[1] + "|" + value[2];
                        Tempvalue = "FITX" + OrderKey + "|" + value[1] + "|" + value[2];
                    }
                    else if (ps == "S")
                    {
                        value[2] = Convert.ToString(Convert.ToUInt16(value[2]) + Convert.ToUInt16(MAT_SEQNO));
                        FITXMON395["FITX" + OrderKey] = "FITX" + OrderKey + "|" + value[1] + "|" + value[2];
                        Tempvalue = "FITX" + OrderKey + "|" + value[1] + "|" + value[2];
                    }
                }
                WriteMON395LogFile("FITX OrderKey = " + Tempvalue);
                // Queued under the lock because timerMON395 dequeues on a timer thread.
                lock (MON395Queue.SyncRoot)
                {
                    MON395Queue.Enqueue(Tempvalue);
                }
                //FIMTX算法========================
                FIMTXvalue = "";
                // FIMTX uses the opposite side and four times the lots: ps "B" with 2 lots on a
                // new key gives "FIMTXX|0|8", and on an existing "FIMTXX|4|0" gives "FIMTXX|4|8".
                // The opposite side is always "B" or "S", so this tally always changes.
                string FIMTXTempvalue = GetMON395ValuesByKey(FIMTXMON395, "FIMTX" + OrderKey);
                if (FIMTXTempvalue == "")
                {
                    if (ordno == "B")
                    {
                        FIMTXMON395.Add("FIMTX" + OrderKey, "FIMTX" + OrderKey + "|" + Convert.ToString(Convert.ToInt16(MAT_SEQNO) * 4) + "|0");
                        FIMTXvalue = "FIMTX" + OrderKey + "|" + Convert.ToString(Convert.ToInt16(MAT_SEQNO) * 4) + "|0";
                    }
                    else if (ordno == "S")
                    {
                        FIMTXMON395.Add("FIMTX" + OrderKey, "FIMTX" + OrderKey + "|0|" + Convert.ToString(Convert.ToInt16(MAT_SEQNO) * 4));
                        FIMTXvalue = "FIMTX" + OrderKey + "|0|" + Convert.ToString(Convert.ToInt16(MAT_SEQNO) * 4);
                    }
                }
                else
                {
                    string[] value;
                    value = FIMTXTempvalue.Split('|');

                    if (ordno == "B")
                    {
                        value[1] = Convert.ToString(Convert.ToUInt16(value[1]) + Convert.ToUInt16(MAT_SEQNO) * 4);
                        FIMTXMON395["FIMTX" + OrderKey] = "FIMTX" + OrderKey + "|" + value[1] + "|" + value[2];
                        FIMTXvalue = "FIMTX" + OrderKey + "|" + value[1] + "|" + value[2];
                    }
                    else if (ordno == "S")
                    {
                        value[2] = Convert.ToString(Convert.ToUInt16(value[2]) + Convert.ToUInt16(MAT_SEQNO) * 4);
                        FIMTXMON395["FIMTX" + OrderKey] = "FIMTX" + OrderKey + "|" + value[1] + "|" + value[2];
                        FIMTXvalue = "FIMTX" + OrderKey + "|" + value[1] + "|" + value[2];
                    }
                }

                WriteMON395LogFile("FIMTX OrderKey = " + FIMTXvalue);
                lock (MON395Queue.SyncRoot)
                {
                    MON395Queue.Enqueue(FIMTXvalue);
                }
                //進行WDF互抵 end

                //存檔
                try
                {
                    // All three files are rewritten from the whole static tables each time,
                    // replacing the old file (append false) in UTF-8 with today's name, which is
                    // the name the constructor looks for.
                    string MON395XML_FileName;
                    MON395XML_FileName = "";
                    //FITX
                    MON395XML_FileName = ".\\data\\FITXMON395_" + Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xml";
                    // Each FITX value is split on '|' into symbol, B and S elements, the layout
                    // the constructor reads back.
                    IDictionaryEnumerator ide = FITXMON395.GetEnumerator();
                    string myString = "<?xml version='1.0' ?><root>";
                    
                    while (ide.MoveNext())
                    {
                        string val = (string)ide.Value;

                        string[] valARR = val.Split('|');
                        myString = myString + "<FITXMON395><symbol>" + valARR[0] + "</symbol>";
                        myString = myString + "<B>" + valARR[1] + "</B>";
                        myString = myString + "<S>" + valARR[2] + "</S></FITXMON395>";
                    }

                    myString = myString + "</root>";
                    // If writing any file throws, the inner catch logs it and the files after it
                    // are not written; the in-memory tallies and the queued strings are already
                    // updated by then.
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(MON395XML_FileName, false, System.Text.Encoding.UTF8);
                    sw.Write(myString);
                    sw.Flush();
                    sw.Close();
                    //FIMTX
                    MON395XML_FileName = ".\\data\\FIMTXMON395_" + Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xml";
                    ide = FIMTXMON395.GetEnumerator();
                    myString = "<?xml version='1.0' ?><root>";
                    while (ide.MoveNext())
                    {
                        string val = (string)ide.Value;

                        string[] valARR = val.Split('|');
                        myString = myString + "<FIMTXMON395><symbol>" + valARR[0] + "</symbol>";
                        myString = myString + "<B>" + valARR[1] + "</B>";
                        myString = myString + "<S>" + valARR[2] + "</S></FIMTXMON395>";
                    }

                    myString = myString + "</root>";
                    sw = new System.IO.StreamWriter(MON395XML_FileName, false, System.Text.Encoding.UTF8);
                    sw.Write(myString);
                    sw.Flush();
                    sw.Close();
                    //OrderInfo
                    MON395XML_FileName = ".\\data\\OrderInfo_MON395_" + Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xml";
                    // OrderInfo entries are written as Key and Value pairs, matching the
                    // constructor's reader.
                    ide = OrderInfoMON395.GetEnumerator();
                    myString = "<?xml version='1.0' ?><root>";
                    while (ide.MoveNext())
                    {
                        string val = (string)ide.Value;
                        string key = (string)ide.Key;

                        myString = myString + "<OrderInfo><Key>" + key + "</Key><Value>" + val + "</Value>";
                        myString = myString + "</OrderInfo>";
                    }

                    myString = myString + "</root>";
                    sw = new System.IO.StreamWriter(MON395XML_FileName, false, System.Text.Encoding.UTF8);
                    sw.Write(myString);
                    sw.Flush();
                    sw.Close();
                }
                catch (Exception e)
                {
                    WriteMON395LogFile("MON395_Err[存檔失敗]! = " + e.ToString());
                }

            }
            catch (Exception e)
            {
                WriteMON395LogFile("MON395_Err! = " + e.ToString());
            }
        }
        //暴系統 Grid binding 暫存檔
        public static void AnalyzeData_New(MsgReport msg)
        {
            // Static form of AnalyzeData: it flattens ID 245 and 244 messages into the same
            // packets and queues them, but has no stale-report check and no UPD filter, logs to
            // the M_ALL_NEW buffer and returns nothing.
            String[] imsg = new String[2];
            imsg[0] = "";
            imsg[1] = "";
            //委託回報
            if (msg.ID == 245)
            {
                // Field order fixes the indices the consumer reads: 0 ordno, 1 ReportMessage, 2
                // ordtype, 3 TRDqty, 4 trdprc, 5 qty, 6 code, 7 odrdt after its first eight
                // characters, 8 comno, 9 comYM, 10 ps, 11 cp, 12 STKPrice, 13 opens, 14 TPrice, 15
                // timenow, 16 spread, 17 linesno, 18 closeTRD, 19 "E5", 20 userid, 21 Company, 22
                // exh, 23 "TEST". The capacity 39 is only an initial size.
                System.Text.StringBuilder OrderInfo = new System.Text.StringBuilder(39);
                OrderInfo.Append(msg.ordno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ReportMessage);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ordtype);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.TRDqty);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.trdprc);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.qty);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.code);
                OrderInfo.Append("#");
                // odrdt needs at least eight characters; Substring(8) keeps everything after them
                // and throws on a shorter value, before the packet is queued.
                OrderInfo.Append(msg.odrdt.Substring(8));
                OrderInfo.Append("#");
                OrderInfo.Append(msg.comno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.comYM);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ps);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.cp);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.STKPrice);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.opens);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.TPrice);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.timenow);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.spread);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.linesno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.closeTRD);
                OrderInfo.Append("#");
                OrderInfo.Append("E5");
                OrderInfo.Append("#");
                OrderInfo.Append(msg.userid);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.Company);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.exh);
                OrderInfo.Append("#");
                OrderInfo.Append("TEST");
                lock (PacketOrderQueue.SyncRoot)
                {
                    PacketOrderQueue.Enqueue(OrderInfo.ToString());
                }
                FDataComingWaitHandle.Set();
                WriteLogFile_NEW(OrderInfo.ToString());

            }
            //成交回報
            else if (msg.ID == 244)
            {
                //非刪單
                if (msg.ordtype != "1" && msg.ordtype != "2")
                {
                    // Only ordtypes other than "1" and "2" get an E4Reply row; ordno needs at
                    // least six characters or Substring throws and the message is not queued.
                    DataRow Row = E4Reply.NewRow();
                    Row["ordno"] = msg.ordno.Substring(0, 6);
                    Row["toqty"] = msg.TRDqty;
                    E4Reply.Rows.InsertAt(Row, 0);
                }
                // The E4 layout matches E5 up to field 18, then 19 "E4", 20 exh, 21 userid, 22
                // Company: 23 fields and no trailing "TEST".
                System.Text.StringBuilder OrderInfo = new System.Text.StringBuilder(41);
                OrderInfo.Append(msg.ordno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ReportMessage);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ordtype);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.TRDqty);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.trdprc);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.qty);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.code);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.odrdt.Substring(8));
                OrderInfo.Append("#");
                OrderInfo.Append(msg.comno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.comYM);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ps);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.cp);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.STKPrice);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.opens);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.TPrice);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.timenow);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.spread);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.linesno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.closeTRD);
                OrderInfo.Append("#");
                OrderInfo.Append("E4");
                OrderInfo.Append("#");
                OrderInfo.Append(msg.exh);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.userid);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.Company);
                lock (PacketOrderQueue.SyncRoot)
                {
                    PacketOrderQueue.Enqueue(OrderInfo.ToString());
                }
                FDataComingWaitHandle.Set();
                WriteLogFile_NEW(OrderInfo.ToString());
            }
            else if (msg.ID == 248)
            {
                // IDs 248 and 249 only write a log line on this path; no packet is queued for
                // them.
                WriteLogFile_NEW("開始封包");
                imsg[0] = "回報資訊接收開始";
                imsg[1] = "請稍候...";
            }
            else if (msg.ID == 249)
            {
                WriteLogFile_NEW("結束封包");
                imsg[0] = "回報資訊接收結束";
                imsg[1] = "請查看最新回報區狀態...";
            }
        }
        //暴系統 Grid binding 暫存檔
        /// <summary>
        /// 將接收到的資料進行資料的分割
        /// </summary>
        /// <param name="msg">吾人收到的資料</param>
        /// <returns>回傳系統訊息</returns>
        public String[] AnalyzeData(MsgReport msg)
        {
            // Instance path: checks whether a report is stale, then flattens ID 245 and 244
            // messages into '#' packets for backgroundWorker2 and returns two display texts, set
            // only for IDs 248 and 249 and empty otherwise.
            String[] imsg = new String[2];
            imsg[0] = "";
            imsg[1] = "";
            if (msg.ID == 245 || msg.ID == 244)
            {
                // timenow must start with an eight-digit yyyyMMdd part; the pieces are rejoined as
                // "yyyy/MM/dd rest" so Convert.ToDateTime can parse it. A timenow shorter than
                // eight characters throws out of this method and the message is not queued.
                string[] TimeArray = new string[] { msg.timenow.Substring(0, 4), "/", msg.timenow.Substring(4, 2), "/", msg.timenow.Substring(6, 2), " ", msg.timenow.Substring(8) };
                WriteLogFile(string.Concat(TimeArray));
                string E_time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                WriteLogFile(E_time);
                if (ShowEvent)
                {
                    // The string round trip drops the milliseconds, so the cut-off below is on a
                    // whole second.
                    DateTime E_time2 = Convert.ToDateTime(E_time);
                    // The cut-off is 300 seconds before now: with the clock at 10:05:00 a report
                    // stamped 09:59:59 is older than 10:00:00 and counts as stale, while one
                    // stamped 10:00:01 does not.
                    DateTime S_time2 = E_time2.AddSeconds(-300);
                    string[] StrArray = new string[] { msg.timenow.Substring(0, 4), "/", msg.timenow.Substring(4, 2), "/", msg.timenow.Substring(6, 2), " ", msg.timenow.Substring(8) };

                    if (S_time2.CompareTo(Convert.ToDateTime(string.Concat(StrArray))) > 0)
                    {
                        WriteLogFile("Old Report MSG");
                        // Only the first stale report raises Redraw(false); later ones skip the
                        // whole check while ShowEvent stays false.
                        ShowEvent = false;
                        if (this.Flash10Redraw_Event != null)
                        {
                            this.Flash10Redraw_Event.Invoke(false);
                        }
                    }
                }
            }
            //委託回報
            if (msg.ID == 245)
            {
                System.Text.StringBuilder OrderInfo = new System.Text.StringBuilder(39);
                OrderInfo.Append(msg.ordno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ReportMessage);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ordtype);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.TRDqty);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.trdprc);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.qty);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.code);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.odrdt.Substring(8));
                OrderInfo.Append("#");
                OrderInfo.Append(msg.comno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.comYM);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ps);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.cp);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.STKPrice);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.opens);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.TPrice);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.timenow);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.spread);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.linesno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.closeTRD);
                OrderInfo.Append("#");
                OrderInfo.Append("E5");
                OrderInfo.Append("#");
                OrderInfo.Append(msg.userid);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.Company);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.exh);
                OrderInfo.Append("#");
                OrderInfo.Append("TEST");
                // While stale reports are being replayed, UPD reports with qty above zero are
                // logged and not queued, so OrderMessage never takes their lots off the totals.
                // qty must parse as Int16 here or the method throws.
                if ((!ShowEvent) && (msg.ordtype == "UPD") && (Convert.ToInt16(msg.qty) > 0))
                {
                    WriteLogFile("凌群改量舊資料要避開,因為原委託已經把口數扣掉 ordno = " + msg.ordno);
                }
                else
                {
                    lock (PacketOrderQueue.SyncRoot)
                    {
                        PacketOrderQueue.Enqueue(OrderInfo.ToString());
                    }
                    FDataComingWaitHandle.Set();
                    WriteLogFile(OrderInfo.ToString());
                }
            }
            //成交回報
            else if (msg.ID == 244)
            {
                //非刪單
                if (msg.ordtype != "1" && msg.ordtype != "2")
                {
                    DataRow Row = E4Reply.NewRow();
                    Row["ordno"] = msg.ordno.Substring(0, 6);
                    Row["toqty"] = msg.TRDqty;
                    E4Reply.Rows.InsertAt(Row, 0);
                }
                System.Text.StringBuilder OrderInfo = new System.Text.StringBuilder(41);
                OrderInfo.Append(msg.ordno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ReportMessage);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ordtype);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.TRDqty);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.trdprc);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.qty);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.code);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.odrdt.Substring(8));
                OrderInfo.Append("#");
                OrderInfo.Append(msg.comno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.comYM);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.ps);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.cp);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.STKPrice);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.opens);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.TPrice);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.timenow);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.spread);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.linesno);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.closeTRD);
                OrderInfo.Append("#");
                OrderInfo.Append("E4");
                OrderInfo.Append("#");
                OrderInfo.Append(msg.exh);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.userid);
                OrderInfo.Append("#");
                OrderInfo.Append(msg.Company);
                lock (PacketOrderQueue.SyncRoot)
                {
                    PacketOrderQueue.Enqueue(OrderInfo.ToString());
                }
                FDataComingWaitHandle.Set();
                WriteLogFile(OrderInfo.ToString());
            }
            else if (msg.ID == 248)
            {
                WriteLogFile("開始封包");
                imsg[0] = "回報資訊接收開始";
                imsg[1] = "請稍候...";
            }
            else if (msg.ID == 249)
            {
                WriteLogFile("結束封包");
                imsg[0] = "回報資訊接收結束";
                imsg[1] = "請查看最新回報區狀態...";
                // End of a batch: ShowEvent is restored and Redraw(true) raised only if a stale
                // report was seen since the last one.
                if (!ShowEvent)
                {
                    WriteLogFile("ShowEvent = true");
                    ShowEvent = true;
                    if (this.Flash10Redraw_Event != null)
                    {
                        this.Flash10Redraw_Event.Invoke(true);
                    }
                }
            }
            // imsg[0] and imsg[1] stay empty for IDs 244 and 245 and for any other ID.
            return imsg;


        }
        //互抵計算
        private void timerMON395_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Forwards the tally strings queued by MON395 to ReplyFlash10OrderEvent with "MON395"
            // as ACK. timerMON395Flag makes ticks that overlap a running one return at once; it is
            // static, so all instances share it.
            if (timerMON395Flag == false)
            {
                timerMON395Flag = true;
                try
                {
                    if (MON395Queue.Count != 0)
                    {
                        // Handles the count present at the start of the tick; strings queued
                        // meanwhile are taken on the next tick, 1 ms later.
                        int QueueCount = MON395Queue.Count;
                        for (int i = 0; i < QueueCount && MON395Queue.Count > 0; ++i)
                        {
                            string MON395_String;
                            lock (MON395Queue.SyncRoot)
                            {
                                if (MON395Queue.Count == 0) break;
                                MON395_String = (string)MON395Queue.Dequeue();
                            }
                            WriteLogFile_NEW("rData = " + MON395_String);
                            if (this.ReplyFlash10OrderEvent != null)
                            {
                                // With no subscriber the strings are still dequeued and logged, so
                                // they are not kept for a later subscriber.
                                this.ReplyFlash10OrderEvent.BeginInvoke("MON395", MON395_String, null, null);
                            }
                        }
                    }
                }
                catch (Exception e2)
                {
                    // An exception ends this tick; strings not yet dequeued stay in the queue for
                    // the next one.
                    WriteLogFile(e2.ToString());
                    timerMON395Flag = false;
                }
                timerMON395Flag = false;
            }
        }

        /// <summary>
        /// Price text for amounts: a plain number comes back in double form ("17000.50" gives
        /// "17000.5", "017000" gives "17000"), a value ending in one apostrophe drops it ("105'"
        /// gives "105"), and text after the apostrophe ("105'16"), two or more apostrophes, or a
        /// parse failure all give "0".
        /// </summary>
        private string StringToFlot_SP(string str, string comno)
        {
            string[] data;
            string returndata;
            try
            {
                data = null;
                // Splitting on the apostrophe separates an A'B price into its two parts.
                data = str.Split('\'');
                if (data.Length == 1)
                    returndata = Convert.ToDouble(data[0]).ToString();
                else if (data.Length == 2)
                {
                    returndata = "0";
                    if (data[1] == "")
                    {
                        returndata = Convert.ToDecimal(data[0]).ToString();
                    }
                    else
                    {
                        returndata = "0";
                    }
                }
                else
                    returndata = "0";
            }
            catch (Exception e)
            {
                WriteLogFile(e.ToString());
                returndata = "0";
            }
            return returndata;
        }

        /// <summary>
        /// 將soup transfer過來的FLOAT值做成程式的型態
        /// </summary>
        /// <param name="str">原先的字串</param>
        /// <param name="comno">股票代碼</param>
        /// <returns>改為程式可以解讀的值</returns>
        private string StringToFlot(string str, string comno)
        {
            // Same as StringToFlot_SP except that "A'B" keeps both parts in decimal form, so
            // "105'16" stays "105'16" and "105.50'8" stays "105.50'8". OrderMessage and
            // ExecuteMessage build keys with it, so "017000" and "17000" end in the same key part.
            string[] data;
            string returndata;
            try
            {
                data = null;
                data = str.Split('\'');
                if (data.Length == 1)
                    returndata = Convert.ToDouble(data[0]).ToString();
                else if (data.Length == 2)
                {
                    returndata = "0";
                    if (data[1] == "")
                    {
                        returndata = Convert.ToDecimal(data[0]).ToString();
                    }
                    else
                    {
                        returndata = Convert.ToString(Convert.ToDecimal(data[0]).ToString() + "'" + Convert.ToDecimal(data[1]).ToString());
                    }
                }
                else
                    returndata = "0";
            }
            catch (Exception e)
            {
                WriteLogFile(e.ToString());
                returndata = "0";
            }
            return returndata;
        }

        /// <summary>
        /// 股票代值轉型態
        /// </summary>
        /// <param name="str">字串</param>
        /// <returns>回傳結果</returns>
        private static string StringToInt_New(string str)
        {
            // Normalizes integer text through int.Parse: "0012" gives "12" and "-5" gives "-5".
            int pos;
            string reData;
            try
            {
                pos = str.IndexOf("-");
                if (pos > 0)
                {
                    reData = "-" + int.Parse(str.Substring(pos)).ToString();
                }
                else
                {
                    reData = int.Parse(str).ToString();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                reData = int.Parse(str).ToString();
            }
            return reData;
        }

        /// <summary>
        /// 股票代值轉型態
        /// </summary>
        /// <param name="str">字串</param>
        /// <returns>回傳結果</returns>
        private string StringToInt(string str)
        {
            // Instance copy of StringToInt_New with the same parsing.
            int pos;
            string reData;
            try
            {
                pos = str.IndexOf("-");
                if (pos > 0)
                {
                    reData = "-" + int.Parse(str.Substring(pos)).ToString();
                }
                else
                {
                    reData = int.Parse(str).ToString();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                reData = int.Parse(str).ToString();
            }
            return reData;
        }

        /// <summary>
        /// 各項回報處理
        /// </summary>
        /// <param name="dt">做回報詳細的table</param>
        /// <param name="Tempdt">暫存回報詳細的table</param>
        /// <param name="OrderArrayList">委託回報暫存的回保資料</param>
        /// <param name="ordno">委託編號</param>
        /// <param name="msg">回應代碼('S':成功 /'F':失敗)</param>
        /// <param name="ordtype">委託狀態</param>
        /// <param name="trdqty">未成交數量</param>
        /// <param name="trdprc">成交價格</param>
        /// <param name="qty">原始委託數量</param>
        /// <param name="code">回報代號</param>
        /// <param name="odrdt">委託日期</param>
        /// <param name="comno">股票代號</param>
        /// <param name="comym">期貨年月</param>
        /// <param name="ps">買賣別</param>
        /// <param name="cp">CALL OR PUT</param>
        /// <param name="STKPrice">Strike Price</param>
        /// <param name="opens">開平倉</param>
        /// <param name="TPrice">完成單使用</param>
        /// <param name="orderTime">委託時間</param>
        /// <param name="exh">交易盤</param>
        /// <param name="sp">保留欄位</param>
        /// <param name="lno">線號</param>
        /// <param name="closeTRD">IOC即時退單資訊</param>
        /// <param name="actno">交易用戶帳號</param>
        /// <param name="company">要居屬於哪家期貨公司</param>
        /// <param name="rData">原始回報資料流</param>
        private void ExecuteMessage(DataTable dt, DataTable Tempdt, ArrayList OrderArrayList,
                   String ordno, String msg, String ordtype, String trdqty, String trdprc,
                   String qty, String code, String odrdt, String comno, String comym, String ps,
                   String cp, String STKPrice, String opens, String TPrice, String orderTime, String exh, string sp, string lno, string closeTRD, string actno, string company, string rData)
        {
            // Applies one E4 fill to ReplyHT: it finds the order through OrderHT, builds the key
            // OrderMessage used for that order, adds qty to the filled lots and qty times price to
            // the amount on the ps side, lowers the open lots for plain limit fills and raises
            // "ADD" or "UPD". Fills with qty zero or less are ignored, a repeat of the same ordno
            // is skipped, and a fill whose order is not yet in OrderHT is put back on the queue.
            // qty must parse as Int16.
            if (Convert.ToInt16(qty.ToString()) > 0)
            {
                // E4HT is checked first but filled only after the OrderHT lookup succeeds, so a
                // fill that was put back for retry is not mistaken for a duplicate when it comes
                // round again.
                if (GetOrderValuesByKey(E4HT, ordno) != "")
                {
                    WriteLogFile("重複成交不處理");
                    return;
                }

                STKPrice = StringToFlot(STKPrice.ToString(), comno).ToString();
                string OrderKey = "";
                string OrderValue = "";
                string ORDNO5 = "";
                // OrderHT is searched by the first five characters of the fill's ordno, so the
                // fill finds an order recorded under exactly those five characters; an ordno
                // shorter than five characters throws.
                ORDNO5 = ordno.Substring(0, 5);
                OrderValue = GetOrderValuesByKey(OrderHT, ORDNO5);
                string[] OrderValueArray;
                // Key layout shared with OrderMessage: exh prefix ("TIM", otherwise "PATS"),
                // comno, comym, then cp and strike for options or "N|0" for others, then price and
                // actno, e.g. "PATS|<comno>|<comym>|N|0|17000|<actno>".
                if (exh == "TIM")
                {
                    OrderKey = "TIM|" + comno + "|" + comym + "|";
                }
                else
                {
                    OrderKey = "PATS|" + comno + "|" + comym + "|";
                }
                // An empty cp counts the same as "N".
                if ((cp != "N") && (cp != ""))
                {
                    OrderKey = OrderKey + cp + "|" + STKPrice + "|";
                }
                else
                {
                    OrderKey = OrderKey + "N|0|";
                }
                WriteReplyLogFile("OrderValue = " + OrderValue);

                // Order not seen yet: the raw packet goes back to the tail of the queue unchanged,
                // behind the packets already waiting, and is retried on a later pass with no limit
                // on attempts.
                if (OrderValue == "")
                {
                    WriteReplyLogFile("Err!找不到原委託Key" + ordno);
                    lock (PacketOrderQueue.SyncRoot)
                    {
                        PacketOrderQueue.Enqueue(rData);
                    }
                    return;
                }
                else
                {
                    WriteReplyLogFile("OK!" + ordno);
                }

                // Spread fills (sp other than "N") and "1", "MKT" or "STP" fills are keyed at the
                // fill price; others at the order's own price from OrderHT, so a limit buy at
                // 17000 filled at 16998 still updates the 17000 row. OrderMessage keys MKT orders
                // at price 0, so their fills land on a separate row at the fill price.
                if (sp != "N")
                {
                    WriteReplyLogFile("Good!找不到原委託Key(價差單)" + ordno);
                    OrderKey = OrderKey + StringToFlot(trdprc.ToString(), comno).ToString();
                }
                else if (ordtype.Trim() == "1" || ordtype.Trim() == "MKT" || ordtype.Trim() == "STP")
                {
                    WriteReplyLogFile("Good!找不到原委託Key(市價單 or STP)" + ordno);
                    OrderKey = OrderKey + StringToFlot(trdprc.ToString(), comno).ToString();
                }
                else
                {
                    OrderValueArray = OrderValue.Split('|');
                    OrderKey = OrderKey + OrderValueArray[1];
                    // The order's remaining lots in OrderHT drop by the fill only while above
                    // zero, e.g. "A1234|17000|3" with a 2-lot fill becomes "A1234|17000|1".
                    if (Convert.ToInt16(OrderValueArray[2]) > 0)
                    {
                        OrderHT[ORDNO5] = ORDNO5 + "|" + OrderValueArray[1] + "|" + Convert.ToString(Convert.ToInt16(OrderValueArray[2]) - Convert.ToInt16(qty));
                    }
                }

                // From here the fill is recorded by full ordno, so the same ordno coming again is
                // skipped at the top.
                E4HT.Add(ordno, ordno);
                // actno goes last, so totals for different accounts stay in separate rows.
                OrderKey = OrderKey + "|" + actno;                
                WriteReplyLogFile("***E4_OrerKey = " + OrderKey);
                string ReplyValue = "";
                ReplyValue = GetOrderValuesByKey(ReplyHT, OrderKey);                
                //暴存檔
                if (ReplyValue != "")
                {
                    string[] ReplyValueT;
                    ReplyValueT = ReplyValue.Split('|');
                    WriteReplyLogFile("UPD");
                    WriteReplyLogFile("sp = "+sp);
                    // Buy side: field 2 (filled lots) rises by qty, field 1 (open lots) falls by
                    // qty, floored at zero, for plain limit fills only, and field 3 adds qty times
                    // the price. E.g. "B|3|0|0|S|0|0|0||" with a 2-lot fill at 17000 becomes
                    // "B|1|2|34000|S|0|0|0||".
                    if (ps == "B")
                    {
                        ReplyValueT[2] = Convert.ToString(Convert.ToInt16(ReplyValueT[2]) + Convert.ToInt16(qty));
                        if (ordtype != "1" && ordtype != "MKT" && ordtype != "STP" && sp=="N")
                        {
                            ReplyValueT[1] = Convert.ToString(Convert.ToInt16(ReplyValueT[1]) - Convert.ToInt16(qty));
                            WriteReplyLogFile("ReplyValueT[1] = " + ReplyValueT[1]);
                            if (Convert.ToInt16(ReplyValueT[1]) < 0)
                            {
                                ReplyValueT[1] = "0";
                            }
                        }
                        // The amount uses StringToFlot_SP, so a fill priced like "105'16" adds
                        // nothing to it.
                        ReplyValueT[3] = Convert.ToString(Convert.ToDecimal(ReplyValueT[3]) + Convert.ToDecimal(qty) * Convert.ToDecimal(StringToFlot_SP(trdprc, comno)));
                    }
                    else if (ps == "S")
                    {
                        // Sell side mirrors it on fields 5, 6 and 7.
                        ReplyValueT[6] = Convert.ToString(Convert.ToInt16(ReplyValueT[6]) + Convert.ToInt16(qty));
                        if (ordtype != "1" && ordtype != "MKT" && ordtype != "STP" && sp == "N")
                        {
                            ReplyValueT[5] = Convert.ToString(Convert.ToInt16(ReplyValueT[5]) - Convert.ToInt16(qty));
                            WriteReplyLogFile("ReplyValueT[5] = " + ReplyValueT[5]);
                            if (Convert.ToInt16(ReplyValueT[5]) < 0)
                            {
                                ReplyValueT[5] = "0";
                            }
                        }
                        ReplyValueT[7] = Convert.ToString(Convert.ToDecimal(ReplyValueT[7]) + Convert.ToDecimal(qty) * Convert.ToDecimal(StringToFlot_SP(trdprc, comno)));
                    }

                    // All ten fields are joined again in order; fields 0 and 4 keep their "B" and
                    // "S" markers and 8 and 9 are carried over unchanged.
                    System.Text.StringBuilder ReplyInfo = new System.Text.StringBuilder(10);
                    ReplyInfo.Append(ReplyValueT[0] + "|");
                    ReplyInfo.Append(ReplyValueT[1] + "|");
                    ReplyInfo.Append(ReplyValueT[2] + "|");
                    ReplyInfo.Append(ReplyValueT[3] + "|");
                    ReplyInfo.Append(ReplyValueT[4] + "|");
                    ReplyInfo.Append(ReplyValueT[5] + "|");
                    ReplyInfo.Append(ReplyValueT[6] + "|");
                    ReplyInfo.Append(ReplyValueT[7] + "|");
                    ReplyInfo.Append(ReplyValueT[8] + "|");
                    ReplyInfo.Append(ReplyValueT[9]);

                    ReplyValue = ReplyInfo.ToString();
                    ReplyInfo = null;
                    ReplyHT[OrderKey] = ReplyValue;

                    // The event carries only the key; the new value is what ReplyHT now holds
                    // under it.
                    if (ReplyFlash10OrderEvent != null)
                    {
                        this.ReplyFlash10OrderEvent.BeginInvoke("UPD", OrderKey, null, null);
                    }
                }
                else
                {
                    WriteReplyLogFile("ADD");


                    // No row yet for this key: the new row holds the fill in the filled and amount
                    // fields, and for plain limit fills the open-lot field starts at minus qty.
                    // E.g. a 2-lot sell fill at 17000 gives "B|0|0|0|S|-2|2|34000||".
                    string TempOrderQty = Convert.ToString(Convert.ToInt16(qty));
                    string TempReplyQty = "0";
                    if (ordtype != "1" && ordtype != "MKT" && ordtype != "STP" && sp == "N")
                    {
                        TempReplyQty = Convert.ToString(-Convert.ToInt16(qty));
                    }
                    string Tempdeal_total = Convert.ToString(Convert.ToDecimal(qty) * Convert.ToDecimal(StringToFlot_SP(trdprc, comno)));
                    if (ps == "B")
                    {
                        ReplyValue = "B|" + TempReplyQty + "|" + TempOrderQty + "|" + Tempdeal_total + "|S|0|0|0||";
                    }
                    else if (ps == "S")
                    {
                        ReplyValue = "B|0|0|0|S|" + TempReplyQty + "|" + TempOrderQty + "|" + Tempdeal_total + "||";
                    }

                    ReplyHT.Add(OrderKey, ReplyValue);

                    if (ReplyFlash10OrderEvent != null)
                    {
                        this.ReplyFlash10OrderEvent.BeginInvoke("ADD", OrderKey, null, null);
                    }
                }
                WriteReplyLogFile("***ReplyValue = " + ReplyValue);

            }
        }

        /// <summary>
        /// 在Hashtable中依照Key名稱搜尋值
        /// </summary>
        /// <param name="myList">Hashtable</param>
        /// <param name="Key">Key</param>
        /// <returns>回傳Key Value的值</returns>
        private string GetOrderValuesByKey(System.Collections.Hashtable myList, string Key)
        {

            // Returns the string stored under Key, or "" when there is none, which is why every
            // caller tests for "" as absent; a stored "" reads the same as a missing key. The
            // table itself is the lock object.
            lock (myList)
            {
                if (myList[Key] != null)
                    return ((string)myList[Key]);
                else
                    return "";
            }
        }

        /// <summary>
        /// Static copy of GetOrderValuesByKey for the static MON395 code.
        /// </summary>
        private static string GetMON395ValuesByKey(System.Collections.Hashtable myList, string Key)
        {

            lock (myList)
            {
                if (myList[Key] != null)
                    return ((string)myList[Key]);
                else
                    return "";
            }
        }

        /// <summary>
        /// 各項回報處理
        /// </summary>
        /// <param name="dt">做回報詳細的table</param>
        /// <param name="Tempdt">暫存回報詳細的table</param>
        /// <param name="OrderArrayList">委託回報暫存的回保資料</param>
        /// <param name="ordno">委託編號</param>
        /// <param name="msg">回應代碼('S':成功 /'F':失敗)</param>
        /// <param name="ordtype">委託狀態</param>
        /// <param name="trdqty">未成交數量</param>
        /// <param name="trdprc">成交價格</param>
        /// <param name="qty">原始委託數量</param>
        /// <param name="code">回報代號</param>
        /// <param name="odrdt">委託日期</param>
        /// <param name="comno">股票代號</param>
        /// <param name="comym">期貨年月</param>
        /// <param name="ps">買賣別</param>
        /// <param name="cp">CALL OR PUT</param>
        /// <param name="STKPrice">Strike Price</param>
        /// <param name="opens">開平倉</param>
        /// <param name="TPrice">完成單使用</param>
        /// <param name="orderTime">委託時間</param>
        /// <param name="sp">保留欄位</param>
        /// <param name="lno">線號</param>
        /// <param name="closeTRD">IOC即時退單資訊</param>
        /// <param name="actno">交易用戶帳號</param>
        /// <param name="company">要居屬於哪家期貨公司</param>
        /// <param name="exh">交易盤</param>
        /// <param name="remark">備註欄位</param>
        /// <param name="rData">原始回報資料</param>
        private void OrderMessage(DataTable dt, DataTable Tempdt, ArrayList OrderArrayList,
                                  String ordno, String msg, String ordtype, String trdqty, String trdprc,
                                  String qty, String code, String odrdt, String comno, String comym, String ps,
                                  String cp, String STKPrice, String opens, String TPrice, String orderTime, string sp, string lno, string closeTRD, string actno, string company, string exh, string remark, string rData)
        {
            // Applies one E5 order report, branching on ordtype: "1" or "2", then "LMT", "MKT",
            // "STP" or "SWL", then "CXL", then "UPD", each handled only when code is "0000" or
            // "9999"; any other report falls to the end, where it lowers the open lots of a known
            // order. Each branch changes the open-lot field (1 for buy, 5 for sell) of the row
            // keyed by exh, contract, price and actno and raises "ADD" or "UPD". Here MKT orders
            // are keyed at price 0, both in OrderHT and in ReplyHT, which later lets a CXL
            // recognise them by the stored price.
            if (ordtype == "MKT")
            {
                trdprc = "0";
            }
            STKPrice = StringToFlot(STKPrice, comno).ToString();
            string OrderKey = "";
            if (exh == "TIM")
            {
                OrderKey = "TIM|" + comno + "|" + comym + "|";
            }
            else
            {
                OrderKey = "PATS|" + comno + "|" + comym + "|";
            }
            if ((cp != "N") && (cp != ""))
            {
                OrderKey = OrderKey + cp + "|" + STKPrice + "|";
            }
            else
            {
                OrderKey = OrderKey + "N|0|";
            }
            // Unlike ExecuteMessage, the price comes from this report's trdprc, so orders at
            // different prices get separate rows.
            OrderKey = OrderKey + StringToFlot(trdprc, comno).ToString();
            OrderKey = OrderKey + "|" + actno;           
            WriteReplyLogFile("OrerKey = " + OrderKey);
            string OrderValue = "";
            string ReplyValue = "";
            string[] OrderValueArray;
            string[] ReplyValueArray;

            // An ordno seen for the first time is recorded in OrderHT as "ordno|price|qty". A
            // repeat report of the same ordno is used only for the closeTRD "Y" case below and
            // otherwise returns without change.
            if (ordtype.Trim() == "1" || ordtype.Trim() == "2")//如果是新倉 or 平倉
            {
                if (code.Trim() == "0000" || code.Trim() == "9999")
                {
                    OrderValue = GetOrderValuesByKey(OrderHT, ordno);
                    if (OrderValue == "")
                    {
                        // The price is stored through StringToFlot so it matches the price part of
                        // the keys built later for this order.
                        OrderHT.Add(ordno, ordno + "|" + StringToFlot(trdprc, comno).ToString() + "|" + Convert.ToString(Convert.ToInt16(qty)));
                    }
                    else
                    {
                        WriteReplyLogFile("duplicated");
                        if (opens == "1" || opens == "2")
                        {
                            // Repeat report with opens "1" or "2", closeTRD "Y" and trdqty zero or
                            // more: qty comes off the open lots of the existing row with no floor
                            // at zero; with no row nothing changes.
                            if (closeTRD == "Y" && Convert.ToInt16(trdqty) >= 0)
                            {
                                WriteReplyLogFile("IOC即時退單特殊處理");
                                OrderValue = GetOrderValuesByKey(ReplyHT, OrderKey);
                                if (OrderValue != "")
                                {
                                    ReplyValueArray = OrderValue.Split('|');
                                    WriteReplyLogFile("UPD");
                                    if (ps == "B")
                                    {
                                        ReplyValueArray[1] = Convert.ToString(Convert.ToInt16(ReplyValueArray[1]) - Convert.ToInt16(qty));
                                    }
                                    else if (ps == "S")
                                    {
                                        ReplyValueArray[5] = Convert.ToString(Convert.ToInt16(ReplyValueArray[5]) - Convert.ToInt16(qty));
                                    }
                                    OrderValue = ReplyValueArray[0] + "|";
                                    OrderValue = OrderValue + ReplyValueArray[1] + "|";
                                    OrderValue = OrderValue + ReplyValueArray[2] + "|";
                                    OrderValue = OrderValue + ReplyValueArray[3] + "|";
                                    OrderValue = OrderValue + ReplyValueArray[4] + "|";
                                    OrderValue = OrderValue + ReplyValueArray[5] + "|";
                                    OrderValue = OrderValue + ReplyValueArray[6] + "|";
                                    OrderValue = OrderValue + ReplyValueArray[7] + "|";
                                    OrderValue = OrderValue + ReplyValueArray[8] + "|";
                                    OrderValue += ReplyValueArray[9];

                                    WriteReplyLogFile("IOCReplyValue = " + OrderValue);
                                    ReplyHT[OrderKey] = OrderValue;

                                    if (ReplyFlash10OrderEvent != null)
                                    {
                                        this.ReplyFlash10OrderEvent.BeginInvoke("UPD", OrderKey, null, null);
                                    }
                                }

                            }
                        }
                        return;
                    }

                    if (opens == "1" || opens == "2")
                    {
                        // A first report with the same closeTRD condition is only recorded in
                        // OrderHT and adds no open lots.
                        if (closeTRD == "Y" && Convert.ToInt16(trdqty) >= 0)
                        {
                            WriteReplyLogFile("[不是duplicated]IOC即時退單特殊處理");
                            return;
                        }
                    }

                    ReplyValue = GetOrderValuesByKey(ReplyHT, OrderKey);
                    WriteReplyLogFile("qty = " + qty);
                    WriteReplyLogFile("trdqty = " + trdqty);
                    // Open lots grow by qty plus trdqty, e.g. qty 3 and trdqty 2 add 5 to field 1
                    // or field 5 of the row.
                    int TempOrderQty = Convert.ToInt16(qty) + Convert.ToInt16(trdqty);
                    if (ReplyValue != "")
                    {
                        ReplyValueArray = ReplyValue.Split('|');
                        WriteReplyLogFile("UPD");
                        if (ps == "B")
                        {
                            ReplyValueArray[1] = Convert.ToString(Convert.ToInt16(ReplyValueArray[1]) + Convert.ToInt16(TempOrderQty));
                        }
                        else if (ps == "S")
                        {
                            ReplyValueArray[5] = Convert.ToString(Convert.ToInt16(ReplyValueArray[5]) + Convert.ToInt16(TempOrderQty));
                        }

                        System.Text.StringBuilder ReplyInfo = new System.Text.StringBuilder(10);
                        ReplyInfo.Append(ReplyValueArray[0] + "|");
                        ReplyInfo.Append(ReplyValueArray[1] + "|");
                        ReplyInfo.Append(ReplyValueArray[2] + "|");
                        ReplyInfo.Append(ReplyValueArray[3] + "|");
                        ReplyInfo.Append(ReplyValueArray[4] + "|");
                        ReplyInfo.Append(ReplyValueArray[5] + "|");
                        ReplyInfo.Append(ReplyValueArray[6] + "|");
                        ReplyInfo.Append(ReplyValueArray[7] + "|");
                        ReplyInfo.Append(ReplyValueArray[8] + "|");
                        ReplyInfo.Append(ReplyValueArray[9]);

                        ReplyValue = ReplyInfo.ToString();
                        ReplyInfo = null;
                        ReplyHT[OrderKey] = ReplyValue;

                        if (ReplyFlash10OrderEvent != null)
                        {
                            this.ReplyFlash10OrderEvent.BeginInvoke("UPD", OrderKey, null, null);
                        }
                    }
                    else
                    {

                        if (opens == "1" || opens == "2")
                        {
                            if (closeTRD == "Y" && Convert.ToInt16(trdqty) == 0)
                            {
                                WriteReplyLogFile("IOC即時退單特殊處理");
                                return;
                            }
                        }



                        WriteReplyLogFile("ADD OriginalQty" + TempOrderQty);
                        // New row: "B|n|0|0|S|0|0|0||" for a buy or "B|0|0|0|S|n|0|0||" for a
                        // sell, with n the lots above.
                        if (ps == "B")
                        {
                            ReplyValue = "B|" + TempOrderQty + "|0|0|S|0|0|0||";
                        }
                        else if (ps == "S")
                        {
                            ReplyValue = "B|0|0|0|S|" + TempOrderQty + "|0|0||";
                        }
                        ReplyHT.Add(OrderKey, ReplyValue);

                        if (ReplyFlash10OrderEvent != null)
                        {
                            this.ReplyFlash10OrderEvent.BeginInvoke("ADD", OrderKey, null, null);
                        }
                    }
                    WriteReplyLogFile("ReplyValue = " + ReplyValue);
                    return;
                }
            }

            // Plain order types: the first report for an ordno records it and adds qty to the
            // row's open lots; a repeat ordno returns at once, so the same order is not counted
            // twice here. E.g. a buy of 3 at 17000 with no row gives "B|3|0|0|S|0|0|0||", and a
            // second order to buy 2 at that price makes it "B|5|0|0|S|0|0|0||".
            if (ordtype.Trim() == "LMT" || ordtype.Trim() == "MKT" || ordtype.Trim() == "STP" || ordtype.Trim() == "SWL")
            {
                if (code.Trim() == "0000" || code.Trim() == "9999")
                {
                    //委託明細檔
                    OrderValue = GetOrderValuesByKey(OrderHT, ordno);
                    if (OrderValue == "")
                    {
                        // This entry is what ExecuteMessage, CXL and UPD later look up to find the
                        // order's price and remaining lots.
                        OrderHT.Add(ordno, ordno + "|" + StringToFlot(trdprc, comno).ToString() + "|" + Convert.ToString(Convert.ToInt16(qty)));
                    }
                    else
                    {
                        WriteReplyLogFile("duplicated");
                        return;
                    }
                    ReplyValue = GetOrderValuesByKey(ReplyHT, OrderKey);
                    //暴存檔
                    if (ReplyValue != "")
                    {
                        ReplyValueArray = ReplyValue.Split('|');
                        WriteReplyLogFile("UPD");
                        if (ps == "B")
                        {
                            ReplyValueArray[1] = Convert.ToString(Convert.ToInt16(ReplyValueArray[1]) + Convert.ToInt16(qty));
                        }
                        else if (ps == "S")
                        {
                            ReplyValueArray[5] = Convert.ToString(Convert.ToInt16(ReplyValueArray[5]) + Convert.ToInt16(qty));
                        }

                        System.Text.StringBuilder ReplyInfo = new System.Text.StringBuilder(10);
                        ReplyInfo.Append(ReplyValueArray[0] + "|");
                        ReplyInfo.Append(ReplyValueArray[1] + "|");
                        ReplyInfo.Append(ReplyValueArray[2] + "|");
                        ReplyInfo.Append(ReplyValueArray[3] + "|");
                        ReplyInfo.Append(ReplyValueArray[4] + "|");
                        ReplyInfo.Append(ReplyValueArray[5] + "|");
                        ReplyInfo.Append(ReplyValueArray[6] + "|");
                        ReplyInfo.Append(ReplyValueArray[7] + "|");
                        ReplyInfo.Append(ReplyValueArray[8] + "|");
                        ReplyInfo.Append(ReplyValueArray[9]);

                        ReplyValue = ReplyInfo.ToString();
                        ReplyInfo = null;
                        ReplyHT[OrderKey] = ReplyValue;

                        if (ReplyFlash10OrderEvent != null)
                        {
                            this.ReplyFlash10OrderEvent.BeginInvoke("UPD", OrderKey, null, null);
                        }

                    }
                    else
                    {
                        WriteReplyLogFile("ADD");
                        if (ps == "B")
                        {
                            ReplyValue = "B|" + Convert.ToString(Convert.ToInt16(qty)) + "|0|0|S|0|0|0||";
                        }
                        else if (ps == "S")
                        {
                            ReplyValue = "B|0|0|0|S|" + Convert.ToString(Convert.ToInt16(qty)) + "|0|0||";
                        }


                        ReplyHT.Add(OrderKey, ReplyValue);

                        if (ReplyFlash10OrderEvent != null)
                        {
                            this.ReplyFlash10OrderEvent.BeginInvoke("ADD", OrderKey, null, null);
                        }
                    }
                    WriteReplyLogFile("ReplyValue = " + ReplyValue);
                    return;
                }
            }


            // Cancel: lowers the row's open lots by qty, floored at zero, once per ordno. It
            // returns early when qty is "0", when OrderHT shows price "0" (a MKT order), or when
            // OrderHT already shows zero lots; an unknown order is retried. OrderHT keeps its lot
            // count; only ReplyHT changes.
            if (ordtype.Trim() == "CXL")
            {

                if (code.Trim() == "0000" || code.Trim() == "9999")
                {
                    //IOC全筆刪去的話
                    if (qty == "0")
                    {
                        return;
                    }
                    OrderValue = GetOrderValuesByKey(OrderHT, ordno);
                    if (OrderValue != "")
                    {
                        WriteReplyLogFile("***刪單OrderValue = " + OrderValue);
                        OrderValueArray = OrderValue.Split('|');
                        if (OrderValueArray[1] == "0")
                        {
                            WriteReplyLogFile("原委託為市價單[MKT],刪單不處理");
                            return;
                        }
                        //回報價位為零時以原委託價位訂正Key
                        if (StringToFlot(trdprc.ToString(), comno).ToString() == "0" && OrderValueArray[1] != "0")
                        {
                            // When the cancel reports price 0, the key's price field (index 5) is
                            // swapped for the order's stored price so the cancel reaches the
                            // order's row, e.g. "...|N|0|0|<actno>" becomes
                            // "...|N|0|17000|<actno>".
                            string[] ReplyKeyArray = OrderKey.Split('|');

                            OrderKey = ReplyKeyArray[0] + "|" + ReplyKeyArray[1] + "|" + ReplyKeyArray[2] + "|" + ReplyKeyArray[3] + "|" + ReplyKeyArray[4] + "|" + OrderValueArray[1] + "|" + ReplyKeyArray[6];

                            WriteReplyLogFile("訂正凌群選擇權價位為零回報錯誤!");
                        }
                        if (Convert.ToInt16(OrderValueArray[2]) == 0)
                        {
                            WriteReplyLogFile("原委託已經是0口[凌群],刪單不處理");
                            return;
                        }
                    }
                    else
                    {

                        WriteReplyLogFile("Err!刪單找不到原委託Key" + ordno);
                        lock (PacketOrderQueue.SyncRoot)
                        {

                            // RetryTimes counts attempts per ordno as text. Each miss adds one;
                            // the attempt that would reach "200" is dropped instead of re-queued
                            // and the stored count stays at "199", so any later cancel for that
                            // ordno that also misses is dropped at once.
                            if (GetOrderValuesByKey(RetryTimes, ordno) == "")
                            {
                                RetryTimes.Add(ordno,"0");
                            }
                            //Retry 200次
                            if (GetOrderValuesByKey(RetryTimes, ordno) != "")
                            {
                                string TimesTmp;
                                TimesTmp = GetOrderValuesByKey(RetryTimes, ordno);
                                TimesTmp = Convert.ToString(Convert.ToInt16(TimesTmp) + 1);

                                if (TimesTmp != "200")
                                {
                                    RetryTimes[ordno] = TimesTmp;
                                    // The packet goes to the tail, behind packets already queued,
                                    // so the order report it is waiting for can be handled first.
                                    Thread.Sleep(1);
                                    PacketOrderQueue.Enqueue(rData);
                                }
                            }
                        }
                        return;
                    }

                    //不能刪的單子
                    OrderValue = GetOrderValuesByKey(CXLHT, ordno);
                    // CXLHT remembers each ordno whose cancel was applied, as "ordno|price|qty"; a
                    // second cancel report for the same ordno is logged as duplicated and ignored.
                    if (OrderValue == "")
                    {
                        CXLHT.Add(ordno, ordno + "|" + StringToFlot(trdprc.ToString(), comno).ToString() + "|" + Convert.ToString(Convert.ToInt16(qty)));
                    }
                    else
                    {
                        WriteReplyLogFile("duplicated");
                        return;
                    }

                    // With no row under the key nothing changes, but the cancel stays recorded in
                    // CXLHT.
                    ReplyValue = GetOrderValuesByKey(ReplyHT, OrderKey);
                    //暴存檔
                    if (ReplyValue != "")
                    {
                        ReplyValueArray = ReplyValue.Split('|');
                        WriteReplyLogFile("UPD(DEL)");
                        if (ps == "B")
                        {
                            ReplyValueArray[1] = Convert.ToString(Convert.ToInt16(ReplyValueArray[1]) - Convert.ToInt16(qty));
                            if (Convert.ToInt16(ReplyValueArray[1]) < 0)
                            {
                                ReplyValueArray[1] = "0";
                            }
                        }
                        else if (ps == "S")
                        {
                            ReplyValueArray[5] = Convert.ToString(Convert.ToInt16(ReplyValueArray[5]) - Convert.ToInt16(qty));
                            if (Convert.ToInt16(ReplyValueArray[5]) < 0)
                            {
                                ReplyValueArray[5] = "0";
                            }
                        }

                        System.Text.StringBuilder ReplyInfo = new System.Text.StringBuilder(10);
                        ReplyInfo.Append(ReplyValueArray[0] + "|");
                        ReplyInfo.Append(ReplyValueArray[1] + "|");
                        ReplyInfo.Append(ReplyValueArray[2] + "|");
                        ReplyInfo.Append(ReplyValueArray[3] + "|");
                        ReplyInfo.Append(ReplyValueArray[4] + "|");
                        ReplyInfo.Append(ReplyValueArray[5] + "|");
                        ReplyInfo.Append(ReplyValueArray[6] + "|");
                        ReplyInfo.Append(ReplyValueArray[7] + "|");
                        ReplyInfo.Append(ReplyValueArray[8] + "|");
                        ReplyInfo.Append(ReplyValueArray[9]);

                        ReplyValue = ReplyInfo.ToString();
                        ReplyInfo = null;
                        ReplyHT[OrderKey] = ReplyValue;

                        if (ReplyFlash10OrderEvent != null)
                        {
                            this.ReplyFlash10OrderEvent.BeginInvoke("UPD", OrderKey, null, null);
                        }
                    }
                    WriteReplyLogFile("***ReplyValue = " + ReplyValue);
                    return;
                }
            }


            // A change report: qty above zero is a lot reduction, qty zero a price change, and a
            // negative qty changes nothing.
            if (ordtype.Trim() == "UPD")
            {

                if (code.Trim() == "0000" || code.Trim() == "9999")
                {
                    //改量處理
                    if (Convert.ToInt16(qty) > 0)
                    {
                        // Reduction: OrderHT lots drop by qty, e.g. "A1234|17000|5" with qty 2
                        // becomes "A1234|17000|3", and the row's open lots drop by qty as well. An
                        // order already at "0" lots is left alone; an unknown order is re-queued
                        // with no limit on attempts.
                        OrderValue = GetOrderValuesByKey(OrderHT, ordno);
                        if (OrderValue != "")
                        {
                            OrderValueArray = OrderValue.Split('|');
                            if (OrderValueArray[2] == "0")
                            {
                                WriteReplyLogFile("原委託已經是0口[凌群],改量不處理");
                                return;
                            }
                            OrderHT[ordno] = ordno + "|" + OrderValueArray[1] + "|" + Convert.ToString(Convert.ToInt16(OrderValueArray[2]) - Convert.ToInt16(qty));
                        }
                        else
                        {
                            WriteReplyLogFile("Err!改[量]找不到原委託Key" + ordno);
                            lock (PacketOrderQueue.SyncRoot)
                            {
                                Thread.Sleep(1);
                                PacketOrderQueue.Enqueue(rData);
                            }

                            return;
                        }

                        //ReplyKey值做扣除
                        ReplyValue = GetOrderValuesByKey(ReplyHT, OrderKey);
                        //暴存檔
                        if (ReplyValue != "")
                        {
                            ReplyValueArray = ReplyValue.Split('|');
                            WriteReplyLogFile("UPD(UPD)");
                            if (ps == "B")
                            {
                                ReplyValueArray[1] = Convert.ToString(Convert.ToInt16(ReplyValueArray[1]) - Convert.ToInt16(qty));
                            }
                            else if (ps == "S")
                            {
                                ReplyValueArray[5] = Convert.ToString(Convert.ToInt16(ReplyValueArray[5]) - Convert.ToInt16(qty));
                            }
                            // Both open-lot fields are floored at zero, not only the side that
                            // changed.
                            if (Convert.ToInt16(ReplyValueArray[1]) < 0)
                            {
                                ReplyValueArray[1] = "0";
                            }
                            if (Convert.ToInt16(ReplyValueArray[5]) < 0)
                            {
                                ReplyValueArray[5] = "0";
                            }

                            System.Text.StringBuilder ReplyInfo = new System.Text.StringBuilder(10);
                            ReplyInfo.Append(ReplyValueArray[0] + "|");
                            ReplyInfo.Append(ReplyValueArray[1] + "|");
                            ReplyInfo.Append(ReplyValueArray[2] + "|");
                            ReplyInfo.Append(ReplyValueArray[3] + "|");
                            ReplyInfo.Append(ReplyValueArray[4] + "|");
                            ReplyInfo.Append(ReplyValueArray[5] + "|");
                            ReplyInfo.Append(ReplyValueArray[6] + "|");
                            ReplyInfo.Append(ReplyValueArray[7] + "|");
                            ReplyInfo.Append(ReplyValueArray[8] + "|");
                            ReplyInfo.Append(ReplyValueArray[9]);

                            ReplyValue = ReplyInfo.ToString();
                            ReplyInfo = null;
                            ReplyHT[OrderKey] = ReplyValue;

                            if (ReplyFlash10OrderEvent != null)
                            {
                                this.ReplyFlash10OrderEvent.BeginInvoke("UPD", OrderKey, null, null);
                            }
                        }
                        WriteReplyLogFile("ReplyValue = " + ReplyValue);
                        return;
                    }

                    //改單要做兩件事 刪舊的單
                    //送新的單目前模式等於刪舊單送新單
                    if (Convert.ToInt16(qty) == 0)
                    {
                        // Price change: the order's remaining lots move from the row at the old
                        // price to the row at the new price. OldOrderKey swaps index 5 for the
                        // price held in OrderHT, and OrderHT takes the new price so a later change
                        // starts from it. E.g. 3 buy lots moved from 17000 to 17010 turn the old
                        // row's 3 into 0 and add 3 to the 17010 row, or create
                        // "B|3|0|0|S|0|0|0||".
                        string OldQTY = "0";


                        OrderValue = GetOrderValuesByKey(OrderHT, ordno);
                        if (OrderValue != "")
                        {
                            OrderValueArray = OrderValue.Split('|');
                            string OldOrderKey = "";
                            WriteReplyLogFile("改價前的價格 = " + OrderValueArray[1]);
                            //ReplyKey值做扣除  最後一個欄位為舊的價格
                            string[] ReplyKeyArray = OrderKey.Split('|');
                            OldOrderKey = ReplyKeyArray[0] + "|" + ReplyKeyArray[1] + "|" + ReplyKeyArray[2] + "|" + ReplyKeyArray[3] + "|" + ReplyKeyArray[4] + "|" + OrderValueArray[1] + "|" + ReplyKeyArray[6];
                            WriteReplyLogFile("改價前的OrerKey = " + OldOrderKey);
                            OldQTY = OrderValueArray[2];

                            WriteReplyLogFile("改價前的O_QTY = " + OldQTY);
                            // OrderHT keeps the same lot count and only its price changes.
                            OrderHT[ordno] = ordno + "|" + StringToFlot(trdprc.ToString(), comno).ToString() + "|" + OldQTY;

                            // Step one: take OldQTY off the old row, floored at zero; skipped when
                            // no old row exists.
                            ReplyValue = GetOrderValuesByKey(ReplyHT, OldOrderKey);
                            //暴存檔
                            if (ReplyValue != "")
                            {
                                ReplyValueArray = ReplyValue.Split('|');
                                WriteReplyLogFile("UPD(PRICE)");

                                if (ps == "B")
                                {
                                    ReplyValueArray[1] = Convert.ToString(Convert.ToInt16(ReplyValueArray[1]) - Convert.ToInt16(OldQTY));
                                }
                                else if (ps == "S")
                                {
                                    ReplyValueArray[5] = Convert.ToString(Convert.ToInt16(ReplyValueArray[5]) - Convert.ToInt16(OldQTY));
                                }
                                if (Convert.ToInt16(ReplyValueArray[1]) < 0)
                                {
                                    ReplyValueArray[1] = "0";
                                }
                                if (Convert.ToInt16(ReplyValueArray[5]) < 0)
                                {
                                    ReplyValueArray[5] = "0";
                                }

                                System.Text.StringBuilder ReplyInfo = new System.Text.StringBuilder(10);
                                ReplyInfo.Append(ReplyValueArray[0] + "|");
                                ReplyInfo.Append(ReplyValueArray[1] + "|");
                                ReplyInfo.Append(ReplyValueArray[2] + "|");
                                ReplyInfo.Append(ReplyValueArray[3] + "|");
                                ReplyInfo.Append(ReplyValueArray[4] + "|");
                                ReplyInfo.Append(ReplyValueArray[5] + "|");
                                ReplyInfo.Append(ReplyValueArray[6] + "|");
                                ReplyInfo.Append(ReplyValueArray[7] + "|");
                                ReplyInfo.Append(ReplyValueArray[8] + "|");
                                ReplyInfo.Append(ReplyValueArray[9]);

                                ReplyValue = ReplyInfo.ToString();
                                ReplyInfo = null;
                                // The old row is written and announced before the new row changes,
                                // so subscribers see the two steps as separate updates.
                                ReplyHT[OldOrderKey] = ReplyValue;

                                if (ReplyFlash10OrderEvent != null)
                                {
                                    this.ReplyFlash10OrderEvent.BeginInvoke("UPD", OldOrderKey, null, null);
                                }
                                WriteReplyLogFile("步驟一ReplyValue = " + ReplyValue);
                            }
                        }
                        else
                        {
                            WriteReplyLogFile("Err!改[價]找不到原委託Key" + ordno);
                            lock (PacketOrderQueue.SyncRoot)
                            {
                                Thread.Sleep(1);
                                PacketOrderQueue.Enqueue(rData);
                            }
                            return;
                        }

                        // Step two: add OldQTY to the row at the new price, creating it when
                        // missing; this runs even when step one found no old row.
                        ReplyValue = GetOrderValuesByKey(ReplyHT, OrderKey);

                        //暴存檔
                        if (ReplyValue != "")
                        {
                            ReplyValueArray = ReplyValue.Split('|');
                            WriteReplyLogFile("UPD(PRICE)");
                            if (ps == "B")
                            {
                                ReplyValueArray[1] = Convert.ToString(Convert.ToInt16(ReplyValueArray[1]) + Convert.ToInt16(OldQTY));
                            }
                            else if (ps == "S")
                            {
                                ReplyValueArray[5] = Convert.ToString(Convert.ToInt16(ReplyValueArray[5]) + Convert.ToInt16(OldQTY));
                            }

                            System.Text.StringBuilder ReplyInfo = new System.Text.StringBuilder(10);
                            ReplyInfo.Append(ReplyValueArray[0] + "|");
                            ReplyInfo.Append(ReplyValueArray[1] + "|");
                            ReplyInfo.Append(ReplyValueArray[2] + "|");
                            ReplyInfo.Append(ReplyValueArray[3] + "|");
                            ReplyInfo.Append(ReplyValueArray[4] + "|");
                            ReplyInfo.Append(ReplyValueArray[5] + "|");
                            ReplyInfo.Append(ReplyValueArray[6] + "|");
                            ReplyInfo.Append(ReplyValueArray[7] + "|");
                            ReplyInfo.Append(ReplyValueArray[8] + "|");
                            ReplyInfo.Append(ReplyValueArray[9]);

                            ReplyValue = ReplyInfo.ToString();
                            ReplyInfo = null;
                            ReplyHT[OrderKey] = ReplyValue;

                            if (ReplyFlash10OrderEvent != null)
                            {
                                this.ReplyFlash10OrderEvent.BeginInvoke("UPD", OrderKey, null, null);
                            }
                            WriteReplyLogFile("步驟二ReplyValue = " + ReplyValue);
                        }
                        else
                        {
                            WriteReplyLogFile("步驟二ADD");
                            if (ps == "B")
                            {
                                ReplyValue = "B|" + Convert.ToString(Convert.ToInt16(OldQTY)) + "|0|0|S|0|0|0||";
                            }
                            else if (ps == "S")
                            {
                                ReplyValue = "B|0|0|0|S|" + Convert.ToString(Convert.ToInt16(OldQTY)) + "|0|0||";
                            }
                            ReplyHT.Add(OrderKey, ReplyValue);

                            if (ReplyFlash10OrderEvent != null)
                            {
                                this.ReplyFlash10OrderEvent.BeginInvoke("ADD", OrderKey, null, null);
                            }
                        }
                        return;
                    }
                    // Reached only by a UPD with a negative qty, which changes nothing.
                    return;

                }
            }

            //把委託存入暫存區搓合使用
            OrderValue = GetOrderValuesByKey(OrderHT, ordno);
            // Reached by reports whose code is not "0000" or "9999" and by ordtypes not handled
            // above. If the ordno was never recorded the report changes nothing; code "9975" is
            // re-queued with no limit, any other code is dropped.
            if (OrderValue == "")
            {
                WriteReplyLogFile("委託失敗訊息--->不列入閃電十檔統計項目 CODE= " + code);
                if (code == "9975")
                {
                    lock (PacketOrderQueue.SyncRoot)
                    {
                        Thread.Sleep(1);
                        PacketOrderQueue.Enqueue(rData);
                    }
                }
                return;
            }
            // Failed CXL and UPD reports for a known order leave the totals unchanged.
            if (ordtype == "CXL" || ordtype == "UPD")
            {
                return;
            }
            // Any other such report for a known order takes qty off the row's open lots with no
            // floor at zero, e.g. a buy row "B|3|0|0|S|0|0|0||" and qty 3 give
            // "B|0|0|0|S|0|0|0||"; with no row nothing happens.
            ReplyValue = GetOrderValuesByKey(ReplyHT, OrderKey);
            //暴存檔
            if (ReplyValue != "")
            {
                ReplyValueArray = ReplyValue.Split('|');
                WriteReplyLogFile("UPD CODE = ERR");
                if (ps == "B")
                {
                    ReplyValueArray[1] = Convert.ToString(Convert.ToInt16(ReplyValueArray[1]) - Convert.ToInt16(qty));
                }
                else if (ps == "S")
                {
                    ReplyValueArray[5] = Convert.ToString(Convert.ToInt16(ReplyValueArray[5]) - Convert.ToInt16(qty));
                }

                System.Text.StringBuilder ReplyInfo = new System.Text.StringBuilder(10);
                ReplyInfo.Append(ReplyValueArray[0] + "|");
                ReplyInfo.Append(ReplyValueArray[1] + "|");
                ReplyInfo.Append(ReplyValueArray[2] + "|");
                ReplyInfo.Append(ReplyValueArray[3] + "|");
                ReplyInfo.Append(ReplyValueArray[4] + "|");
                ReplyInfo.Append(ReplyValueArray[5] + "|");
                ReplyInfo.Append(ReplyValueArray[6] + "|");
                ReplyInfo.Append(ReplyValueArray[7] + "|");
                ReplyInfo.Append(ReplyValueArray[8] + "|");
                ReplyInfo.Append(ReplyValueArray[9]);


                ReplyValue = ReplyInfo.ToString();
                ReplyInfo = null;
                WriteReplyLogFile("ERR_ReplyValue = " + ReplyValue);
                ReplyHT[OrderKey] = ReplyValue;

                if (ReplyFlash10OrderEvent != null)
                {
                    this.ReplyFlash10OrderEvent.BeginInvoke("UPD", OrderKey, null, null);
                }
            }
        }



        /// <summary>
        /// 記錄log檔
        /// </summary>
        /// <param name="input">log的訊息</param>
        private void WriteLogFile(string input)
        {

            // Appends one "HH:mm:ss.fff message" line to WriteLogFileStr, with the milliseconds
            // padded to three digits; nothing reaches disk until timer3 runs.
            try
            {
                string ms;
                //计算已经过的毫秒
                ms = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');

                WriteLogFileStr = WriteLogFileStr + DateTime.Now.ToString("HH:mm:ss") + "." + ms + " " + input + "\r\n";
            }
            catch (Exception)
            {
            }
        }  //WriteLogFile執行完畢

        /// <summary>
        /// timer3 執行的工作事件，寫入暫存變數中的log訊息 WriteLogFileStr
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer3_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Appends the buffer to .\logs\M_ALL_log<yyyyMMdd>.txt in Big5 and then empties it.
            // The date is taken when the flush runs, so lines buffered just before midnight go
            // into the next day's file. On an error the message is shown in a message box and the
            // buffer is kept.
            if (!timer3Flag)
            {
                timer3Flag = true;
                try
                {
                    if (WriteLogFileStr != "")
                    {
                        System.IO.FileStream logFile = new System.IO.FileStream(".\\logs\\M_ALL_log" +
                                                                                DateTime.Now.ToString("yyyyMMdd") +
                                                                                ".txt",
                                                                                System.IO.FileMode.OpenOrCreate,
                                                                                System.IO.FileAccess.ReadWrite);
                        System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(logFile, System.Text.Encoding.GetEncoding("Big5"));
                        // Seeking to the end makes the write append instead of overwriting the
                        // start of an existing file.
                        streamWriter.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        streamWriter.Write(WriteLogFileStr);
                        streamWriter.Flush();
                        streamWriter.Close();
                        // Cleared only after a successful write, so a failed flush tries the same
                        // text again on the next tick.
                        WriteLogFileStr = "";
                    }
                    //------------------------------------
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    timer3Flag = false;
                }
                timer3Flag = false;
            }
        }  //timer3_Elapsed 執行完畢  LOG監控

        /// <summary>
        /// 記錄log檔
        /// </summary>
        /// <param name="input">log的訊息</param>
        private static void WriteLogFile_NEW(string input)
        {

            // Static buffer writer used by AnalyzeData_New and timerMON395_Elapsed; same line
            // format as WriteLogFile, flushed by timer2.
            try
            {
                string ms;
                //计算已经过的毫秒
                ms = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');

                WriteLogFile_NewStr = WriteLogFile_NewStr + DateTime.Now.ToString("HH:mm:ss") + "." + ms + " " + input + "\r\n";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// timer2 執行的工作事件，寫入暫存變數中的log訊息 WriteLogFile_NewStr
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer2_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Same append-and-clear flush as timer3, for the M_ALL_NEW_log file.
            if (!timer2Flag)
            {
                timer2Flag = true;
                try
                {
                    if (WriteLogFile_NewStr != "")
                    {
                        System.IO.FileStream logFile = new System.IO.FileStream(".\\logs\\M_ALL_NEW_log" +
                                                                                DateTime.Now.ToString("yyyyMMdd") +
                                                                                ".txt",
                                                                                System.IO.FileMode.OpenOrCreate,
                                                                                System.IO.FileAccess.ReadWrite);
                        System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(logFile, System.Text.Encoding.GetEncoding("Big5"));
                        streamWriter.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        streamWriter.Write(WriteLogFile_NewStr);
                        streamWriter.Flush();
                        streamWriter.Close();
                        WriteLogFile_NewStr = "";
                    }
                    //------------------------------------
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    timer2Flag = false;
                }
                timer2Flag = false;
            }
        }  //timer2_Elapsed 執行完畢  LOG監控

        /// <summary>
        /// 記錄log檔
        /// </summary>
        /// <param name="input">log的訊息</param>
        private static void WriteReplyLogFile(string input)
        {

            // Static buffer writer for OrderMessage and ExecuteMessage traces; same line format,
            // flushed by timer4.
            try
            {
                string ms;
                //计算已经过的毫秒
                ms = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');

                WriteReplyLogFileStr = WriteReplyLogFileStr + DateTime.Now.ToString("HH:mm:ss") + "." + ms + " " + input + "\r\n";
            }
            catch (Exception)
            {
            }

        }  //WriteReplyLogFile執行完畢

        /// <summary>
        /// timer4 執行的工作事件，寫入暫存變數中的log訊息 WriteReplyLogFileStr
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer4_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Same append-and-clear flush, for the Replylog file.
            if (!timer4Flag)
            {
                timer4Flag = true;
                try
                {
                    if (WriteReplyLogFileStr != "")
                    {
                        System.IO.FileStream logFile = new System.IO.FileStream(".\\logs\\Replylog" +
                                                                                DateTime.Now.ToString("yyyyMMdd") +
                                                                                ".txt",
                                                                                System.IO.FileMode.OpenOrCreate,
                                                                                System.IO.FileAccess.ReadWrite);
                        System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(logFile, System.Text.Encoding.GetEncoding("Big5"));
                        streamWriter.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        streamWriter.Write(WriteReplyLogFileStr);
                        streamWriter.Flush();
                        streamWriter.Close();
                        WriteReplyLogFileStr = "";
                    }
                    //------------------------------------
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    timer4Flag = false;
                }
                timer4Flag = false;
            }
        }  //timer4_Elapsed 執行完畢  LOG監控

        /// <summary>
        /// 記錄log檔
        /// </summary>
        /// <param name="input">log的訊息</param>
        private static void WriteMON395LogFile(string input)
        {

            // Static buffer writer for the remote query, MON395 and the constructor's file
            // loading; same line format, flushed by timer5.
            try
            {
                string ms;
                //计算已经过的毫秒
                ms = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');

                WriteMON395LogFileStr = WriteMON395LogFileStr + DateTime.Now.ToString("HH:mm:ss") + "." + ms + " " + input + "\r\n";
            }
            catch (Exception)
            {
            }
        }  //WriteMON395LogFile執行完畢

        /// <summary>
        /// timer5 執行的工作事件，寫入暫存變數中的log訊息 WriteMON395LogFileStr
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer5_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Same append-and-clear flush, for the MON395log file.
            if (!timer5Flag)
            {
                timer5Flag = true;
                try
                {
                    if (WriteMON395LogFileStr != "")
                    {
                        System.IO.FileStream logFile = new System.IO.FileStream(".\\logs\\MON395log" +
                                                                                DateTime.Now.ToString("yyyyMMdd") +
                                                                                ".txt",
                                                                                System.IO.FileMode.OpenOrCreate,
                                                                                System.IO.FileAccess.ReadWrite);
                        System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(logFile, System.Text.Encoding.GetEncoding("Big5"));
                        streamWriter.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        streamWriter.Write(WriteMON395LogFileStr);
                        streamWriter.Flush();
                        streamWriter.Close();
                        WriteMON395LogFileStr = "";
                    }
                    //------------------------------------
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    timer5Flag = false;
                }
                timer5Flag = false;
            }
        }  //timer5_Elapsed 執行完畢  LOG監控

        #region event delegate
        /// <summary>
        /// ACK is "ADD" when ReplyHT gains a key, "UPD" when a key's value changes, or "MON395"
        /// with Key holding a FITX or FIMTX tally string instead of a ReplyHT key.
        /// </summary>
        public delegate void ClickChangeHandler2ReplyFlash10(string ACK, string Key);
        /// <summary>
        /// result is true when the remote query answered "Y", false when it did not or when the
        /// query failed.
        /// </summary>
        public delegate void MON395Handler(bool result);
        /// <summary>
        /// Doit is false when stale reports start and true when the ID 249 message ends them.
        /// </summary>
        public delegate void Redraw(bool Doit);
        #endregion


    }
}
