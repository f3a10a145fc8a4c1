/*
 * Turns incoming order and fill reports into rows of two shared tables, which the caller receives
 * through the constructor's ref parameters. AnalyzeData and AnalyzeData_New flatten each report
 * into a '#'-separated string, put it on the static PacketOrderQueue and set
 * FDataComingWaitHandle. A background worker empties the queue in batches and hands E5 strings to
 * OrderMessage and E4 strings to ExecuteMessage, holding a lock on the order table. Reports whose
 * order row does not exist yet go back on the queue for a later batch. A second worker preloads
 * earlier fills from two XML queries, and two one-minute timers write buffered log text to files.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Xml;
using System.IO;
using System.Configuration;
using Jalnotec.Common;
using Jalnotec.Client;
using Microsoft.VisualBasic;
using Jalnotec.Messages;
using Jalnotec.Stocks;

namespace Jalnotec.Order
{
	public class MsgProcess
	{
    public delegate void ClickChangeHandler2();
    public event ClickChangeHandler2 ReplyOrderEvent;

    public delegate void ShowChangeHandler2(string msgTxt);
    public event ShowChangeHandler2 ShowReplyOrderEvent;

    /// <summary>
    /// Raised by AnalyzeData with false when a report more than 300 seconds older than the local
    /// clock arrives while ShowEvent is true, and with true when the end packet (ID 249) arrives
    /// after that.
    /// </summary>
    public delegate void Begin(bool Do);
    public event Begin BeginEvent;

    /// <summary>
    /// Raised by the queue worker after each E4 string has been applied, so handlers run on that
    /// background thread and not on the UI thread.
    /// </summary>
    public static event FITXtoSMX FITXtoSMXEvent;

    public static event ProcessSOrder_QTY_Fill ProcessSOrder_QTY_Fill_Event;
    public delegate void ProcessSOrder_QTY_Fill(string Qty);

    public delegate void FITXtoSMX();

    /// <summary>
    /// The order table (the constructor assigns it the same object as OMSReports). Besides holding
    /// the data, it is the lock object that serialises every change to both report tables between
    /// the two workers.
    /// </summary>
    private static DataTable mDtReports;
    /// <summary>
    /// Holds the first six characters of the order number and the traded quantity from fill reports
    /// (ID 244) whose ordtype is neither "1" nor "2". Each row is inserted at index 0, so the
    /// newest report comes first.
    /// </summary>
    private static DataTable E4Reply;
      
    
    private System.Timers.Timer timer1;
    /// <summary>
    /// Writes WriteLogFile_NewStr to a file every 60 seconds; timer3 does the same for
    /// WriteLogFileStr.
    /// </summary>
    private System.Timers.Timer timer2;
    private System.Timers.Timer timer3;


    private ErrCode ErrObj = new ErrCode();

    private SpeedyOrder OrderCHK = new SpeedyOrder();
    /// <summary>
    /// Counts, per order number, how many times a successful cancel reply has been put back on the
    /// queue because its order row was missing. Entries are never removed, so a number that is used
    /// again continues from its old count.
    /// </summary>
    private Hashtable RetryTimes = new Hashtable();

    /// <summary>
    /// True until a stale report switches it off in AnalyzeData; the end packet switches it back
    /// on. The flag makes BeginEvent fire once per change and not once per report.
    /// </summary>
    private bool ShowEvent = true;
    private ArrayList myAL;

    /// <summary>
    /// The fill table (the same object as E4dtReports). It receives preloaded server rows with
    /// Display "N" and live fill rows with Display "Y".
    /// </summary>
    private static DataTable mTempDtReports;

    private static DataTable E4dtReports;
    private static DataTable OMSReports;

    private static BackgroundWorker backgroundWorker1;
    private static BackgroundWorker backgroundWorker2;
    /// <summary>
    /// Auto-reset signal that producers set after enqueuing. The consumer waits on it with a 150 ms
    /// timeout, so it also wakes up regularly to check for cancellation.
    /// </summary>
    private static AutoResetEvent FDataComingWaitHandle;

    /// <summary>
    /// Re-entry guards for the timer handlers. System.Timers.Timer raises Elapsed on pool threads
    /// and can raise it again while an earlier write is still running.
    /// </summary>
    private bool timer3Flag;
    private bool timer2Flag;

    /// <summary>
    /// Log lines collected by WriteLogFile. They stay in memory until timer3 appends them to the
    /// daily file.
    /// </summary>
    private string WriteLogFileStr = "";

    /// <summary>
    /// Builds both tables and starts the timers and the two workers. The tables must exist before
    /// the workers start, because both workers use mDtReports and mTempDtReports at once. All of
    /// these fields are static, so creating a second instance replaces the tables, wait handle and
    /// workers that the first instance set up.
    /// </summary>
    public MsgProcess(ref DataTable dtReport, ref DataTable dtReportOld) {
      DataColumn[] PK_Order = new DataColumn[1];

      E4Reply = new DataTable("E4Reply");
      E4Reply.Columns.Add("ordno", System.Type.GetType("System.String"));
      E4Reply.Columns.Add("toqty", System.Type.GetType("System.String"));
      PK_Order[0] = E4Reply.Columns["ordno"];

      // Each timer fires every 60,000 ms, which is once a minute.
      timer2 = new System.Timers.Timer();
      timer2.Interval = 60000;
      timer2.Elapsed +=new System.Timers.ElapsedEventHandler(timer2_Elapsed);
      ((System.ComponentModel.ISupportInitialize)(this.timer2)).EndInit();
      timer2.Start();

      timer3 = new System.Timers.Timer();
      timer3.Interval = 60000;
      timer3.Elapsed +=new System.Timers.ElapsedEventHandler(timer3_Elapsed);
      ((System.ComponentModel.ISupportInitialize)(this.timer3)).EndInit();
      timer3.Start();

      myAL = new ArrayList();

      //------------------------------- 表格宣告
			OMSReports = new DataTable("E5");   //E5訂單指示
      DataColumn[] PK_OMSReports = new DataColumn[2]; 
			OMSReports.Columns.Add("del",typeof(string));
			OMSReports.Columns.Add("upd",typeof(string));
			OMSReports.Columns.Add("showordtime",typeof(string));
			OMSReports.Columns.Add("showps",typeof(string));
			OMSReports.Columns.Add("ordprice",typeof(string));
			OMSReports.Columns.Add("fillqty",typeof(string));
			OMSReports.Columns.Add("fillprice",typeof(string));
			OMSReports.Columns.Add("status",typeof(string));
			OMSReports.Columns.Add("Oordqty",typeof(string));
			OMSReports.Columns.Add("cancelqty",typeof(string));
			OMSReports.Columns.Add("ordno",typeof(string));
			OMSReports.Columns.Add("symbol",typeof(string));
			OMSReports.Columns.Add("comym",typeof(string));
			OMSReports.Columns.Add("cp",typeof(string));
			OMSReports.Columns.Add("stkprice",typeof(string));
			OMSReports.Columns.Add("ordtype",typeof(string));
			OMSReports.Columns.Add("tprice",typeof(string));
			OMSReports.Columns.Add("actno",typeof(string));
			OMSReports.Columns.Add("notdel",typeof(string));
			OMSReports.Columns.Add("AllPrice",typeof(string));
			OMSReports.Columns.Add("ordqty",typeof(string));
			OMSReports.Columns.Add("ordtime",typeof(string));
			OMSReports.Columns.Add("company",typeof(string));
			OMSReports.Columns.Add("note",typeof(string));
      OMSReports.Columns.Add("ps", typeof(string));
			OMSReports.Columns.Add("exh",typeof(string));
      // The primary key is the pair (ordno, ordtime), so Rows.Add throws a ConstraintException for
      // a duplicate pair. OrderMessage avoids this by adding a row only when no row with that
      // ordno exists.
      PK_OMSReports[0] = OMSReports.Columns["ordno"];
      PK_OMSReports[1] = OMSReports.Columns["ordtime"];
      OMSReports.PrimaryKey = PK_OMSReports;
      OMSReports.CaseSensitive = true;//设置新表格区分大小写                   
			// The default view shows the newest order first. The Select calls in the handlers ask
			// for the same order, so index 0 of their result is the most recent row for an order
			// number.
			OMSReports.DefaultView.Sort = "ordtime desc,ordno desc";
			dtReport = OMSReports;
			mDtReports = dtReport;

		  //---------------------------------------------------------
      E4dtReports = new DataTable("E4");
			E4dtReports.Columns.Add("ordno",typeof(string));  
      E4dtReports.Columns.Add("comno", typeof(string));
			E4dtReports.Columns.Add("comym",typeof(string));  
      E4dtReports.Columns.Add("cp", typeof(string));
			E4dtReports.Columns.Add("stkprice",typeof(string));  
      E4dtReports.Columns.Add("ordtype", typeof(string));
			E4dtReports.Columns.Add("ps",typeof(string));      
      E4dtReports.Columns.Add("qty", typeof(string));
			E4dtReports.Columns.Add("utprice", typeof(string));    
      E4dtReports.Columns.Add("showordtime", typeof(string));
			E4dtReports.Columns.Add("actno",typeof(string));  
      E4dtReports.Columns.Add("Reporttime", typeof(string));
			E4dtReports.Columns.Add("Display",typeof(string));		 //是否要顯示 
			E4dtReports.Columns.Add("DQTY",typeof(string));  
      E4dtReports.Columns.Add("RQTY", typeof(string));
			E4dtReports.Columns.Add("note",typeof(string));  //OMS單 L1
      E4dtReports.Columns.Add("orddt", typeof(string));
      E4dtReports.CaseSensitive = true;//设置新表格区分大小写            
			E4dtReports.DefaultView.Sort = "Reporttime desc,ordno desc";
			// Rows preloaded by backgroundWorker1 carry Display "N" and stay hidden in this view;
			// fills added by ExecuteMessage carry "Y" and appear.
			E4dtReports.DefaultView.RowFilter = "Display = 'Y'"; //因成交與刪單會有重覆的資料,所以要El回補資料時要為"Display = 'Y'"
			dtReportOld = E4dtReports;
			mTempDtReports = dtReportOld;

      #region 後台程序集合-BackgroundWorker1
      backgroundWorker1 = new BackgroundWorker();
      backgroundWorker1.WorkerSupportsCancellation = true;
      backgroundWorker1.DoWork +=new DoWorkEventHandler(backgroundWorker1_DoWork);
      backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
      backgroundWorker1.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
      if (!backgroundWorker1.IsBusy)
      {
        backgroundWorker1.RunWorkerAsync();
      }
      #endregion

      #region 後台程序集合-BackgroundWorker2
      // The handle starts unset, so the consumer only wakes up after an enqueue or when its 150 ms
      // wait runs out.
      FDataComingWaitHandle = new AutoResetEvent(false);
      backgroundWorker2 = new BackgroundWorker();
      backgroundWorker2.WorkerSupportsCancellation = true;
      backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
      if (!backgroundWorker2.IsBusy)
      {
        backgroundWorker2.RunWorkerAsync();
      }
      #endregion
		}

    #region 後台程序集合

    #region 後台程序-處理回報封包
    /// <summary>
    /// The consumer loop. It runs until cancellation is requested, waits while the queue is empty,
    /// then processes one batch the size of the queue at the start of that batch. Any exception
    /// outside the E5 call is logged and the loop continues.
    /// </summary>
    private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
    {
      //DoWork 事件啟動
      BackgroundWorker worker = sender as BackgroundWorker;
      while (!worker.CancellationPending)
      {
        try
        {
          if (MsgProcess.PacketOrderQueue.Count <= 0)
          {
            // When the wait times out the loop starts again. This re-checks CancellationPending
            // and the queue count instead of blocking forever.
            if (FDataComingWaitHandle.WaitOne(150))
            {
              FDataComingWaitHandle.Reset();
            }
            else { continue; }
          }

          if (MsgProcess.PacketOrderQueue.Count != 0)
          {
            // Public flag that reads "1" while a batch is in progress and "0" after it completes.
            MsgProcess.DoFlag = "1";
            // The count is taken once, so a message that a handler puts back during this batch is
            // not retried in the same pass. Because the queue is then still non-empty, the next
            // outer pass starts at once without waiting on the handle.
            int arrLenth = MsgProcess.PacketOrderQueue.Count;
            string rData = null;
            for (int h = 0; (h < arrLenth) && (MsgProcess.PacketOrderQueue.Count > 0); h++)
            {
              // Producers lock the same SyncRoot, and AnalyzeData's
              // ((ICollection)PacketOrderQueue).SyncRoot is the same object. The count is checked
              // again inside the lock because it may have changed since the for-condition was
              // evaluated.
              lock (MsgProcess.PacketOrderQueue.SyncRoot)
              {
                if (MsgProcess.PacketOrderQueue.Count == 0)
                {  //Prevent threads might process queues
                  WriteLogFile("kai");
                  break;
                }
                rData = (string)MsgProcess.PacketOrderQueue.Dequeue();
              }
              // Field positions follow the builders in AnalyzeData and AnalyzeData_New. Index 19
              // is the "E5" or "E4" tag. After it, E5 strings carry userid, Company, exh and
              // "TEST", while E4 strings carry exh, userid and Company. The two calls below
              // therefore pick different indices for the same parameters.
              string[] RText = rData.Split('#');
              if (RText[19] == "E5")
              {
                try
                {
                  // ExecuteMessage and the XML loader take the same lock, so table changes never
                  // overlap. Monitor locks are re-entrant, so the nested lock(mDtReports) inside
                  // ExecuteMessage does not deadlock.
                  lock (mDtReports)
                  {
                    OrderMessage(MsgProcess.mDtReports, MsgProcess.mTempDtReports, myAL, RText[0], RText[1], RText[2], RText[3], RText[4], RText[5], RText[6], RText[7], RText[8], RText[9], RText[10], RText[11], RText[12], RText[13], RText[14], RText[15], RText[16], RText[17], RText[18], RText[20], RText[21], RText[22], RText[23], rData);
                  }
                }
                catch (System.Exception ec)
                {
                  // Only E5 failures are caught per message. An E4 failure that escapes
                  // ExecuteMessage reaches the outer catch, which ends the current batch.
                  WriteLogFile("R_OrderMessage Error:" + ec.ToString());
                }
              }
              else if (RText[19] == "E4")
              {
                lock (mDtReports)
                {
                  ExecuteMessage(mDtReports, mTempDtReports, myAL, RText[0], RText[1], RText[2], RText[3], RText[4], RText[5], RText[6], RText[7], RText[8], RText[9], RText[10], RText[11], RText[12], RText[13], RText[14], RText[15], RText[20], RText[16], RText[17], RText[18], RText[21], RText[22], rData);  //LED2 server端加入"連線編號"
                }
                //回報成功以後通知LED提醒主機公告
                if (FITXtoSMXEvent != null)
                {
                  FITXtoSMXEvent();
                }
              }
            }
            MsgProcess.DoFlag = "0";
          }
        }
        catch (Exception ex)
        {
          WriteLogFile(ex.ToString());
        }
      }
      //Cancel 非同步作業事件
      if (worker.CancellationPending)
      {
        e.Cancel = true;
      }
    }
    #endregion

    #region 後台程序-取得昨日中刪委託、成交回報
    /// <summary>
    /// Runs once at startup. It loads fills from two HTTP XML queries keyed by the login's xmlUK
    /// and adds them to the fill table as hidden rows (Display "N", DQTY "0", RQTY equal to the
    /// quantity). Any exception, such as a network error, a missing node giving a null reference,
    /// or a number that fails to parse, stops the remaining loading and is logged. Rows already
    /// added stay in the table.
    /// </summary>
    private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
    {
      //DoWork 事件啟動
      BackgroundWorker worker = sender as BackgroundWorker;
      {
        try
        {
          #region 從報表查詢系統取得前日中刪中成交回報資訊
          string strTradeServerURL;
          string strConn;
          XmlDocument xmlStockDoc;
          XmlNode mapNode;
          XmlNodeList UserDataNodes;
          XmlReaderSettings xmlSettings = new XmlReaderSettings();
          // DTDs are ignored, and with XmlResolver set to null the document loads no external
          // resources.
          xmlSettings.DtdProcessing = DtdProcessing.Ignore;

          //方法1-查回報檔價
          strTradeServerURL = ConfigurationManager.AppSettings["QueryTradeServer01"];
          strConn = strTradeServerURL + "/TandemQry/xml_prefbtopd.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK;
          xmlStockDoc = new XmlDocument();
          xmlStockDoc.XmlResolver = null;
          using (XmlReader xmlReader = XmlReader.Create(strConn, xmlSettings))
          {
            xmlStockDoc.Load(xmlReader);
          }
          mapNode = xmlStockDoc.DocumentElement;
          // The first query's rows are used only when its result node reads "Y". The account
          // number comes from the root element and is shared by all its UserData rows.
          if (mapNode.SelectSingleNode("result").InnerText == "Y")
          {
            UserDataNodes = mapNode.SelectNodes(@"//UserData");
            if (UserDataNodes.Count > 0)
            {
              for (int i = 0; i < UserDataNodes.Count; i++)
              {
                DataRow drOrder = mTempDtReports.NewRow();
                drOrder["ordno"] = UserDataNodes.Item(i).SelectSingleNode("ordno").InnerText;  //委託書編號
                drOrder["comno"] = UserDataNodes.Item(i).SelectSingleNode("comno").InnerText;  //商品代碼
                drOrder["comym"] = UserDataNodes.Item(i).SelectSingleNode("comym").InnerText;  //契約月份
                drOrder["cp"] = UserDataNodes.Item(i).SelectSingleNode("cp").InnerText.Trim();  //Call Put
                // An empty call/put field becomes "N" and an empty strike price becomes "0", the
                // same defaults ExecuteMessage and OrderMessage use, so rows from both sources
                // match.
                if (drOrder["cp"].ToString() == "") { drOrder["cp"] = "N"; }
                drOrder["stkprice"] = UserDataNodes.Item(i).SelectSingleNode("stkprice").InnerText;  //履約價
                if (drOrder["stkprice"].ToString() == "") { drOrder["stkprice"] = "0"; }
                drOrder["ordtype"] = "LMT";  //委託別
                drOrder["ps"] = UserDataNodes.Item(i).SelectSingleNode("ps").InnerText;  //買賣別
                // The round trip through Int32 strips padding, so "005" is stored as "5". A blank
                // value throws and ends the load.
                drOrder["qty"] = Convert.ToInt32(UserDataNodes.Item(i).SelectSingleNode("OIqty").InnerText).ToString();  //委託口數
                drOrder["utprice"] = UserDataNodes.Item(i).SelectSingleNode("excuteprice").InnerText;  //成交價
                drOrder["actno"] = mapNode.SelectSingleNode("actno").InnerText;  //帳號
                drOrder["showordtime"] = UserDataNodes.Item(i).SelectSingleNode("matseqno").InnerText;  //委託時間-完整日期
                // Reporttime is the trade date, a space and the sequence number, so the view's
                // "Reporttime desc" sort orders rows by date first and then by sequence.
                drOrder["Reporttime"] = UserDataNodes.Item(i).SelectSingleNode("trddt").InnerText + " " + UserDataNodes.Item(i).SelectSingleNode("matseqno").InnerText;  //報時
                drOrder["Display"] = "N";
                drOrder["DQTY"] = "0";
                drOrder["RQTY"] = Convert.ToInt32(UserDataNodes.Item(i).SelectSingleNode("OIqty").InnerText).ToString();
                drOrder["orddt"] = UserDataNodes.Item(i).SelectSingleNode("trddt").InnerText;
                lock (mDtReports)
                {
                  mTempDtReports.Rows.Add(drOrder);
                }
              }
            }
          }

          //方法2-查当日資料
          strTradeServerURL = ConfigurationManager.AppSettings["OrderSendURL"];
          strConn = strTradeServerURL + "/FutureGLWeb/fowopt.aspx?flg=Y&UK=" + ClientLogin.CurrentClientLogin.xmlUK;
          xmlStockDoc = new XmlDocument();
          xmlStockDoc.XmlResolver = null;
          using (XmlReader xmlReader = XmlReader.Create(strConn, xmlSettings))
          {
            xmlStockDoc.Load(xmlReader);
          }
          mapNode = xmlStockDoc.DocumentElement;
          UserDataNodes = mapNode.SelectNodes(@"//fowopt");
          if (UserDataNodes.Count > 0)
          {
            for (int i = 0; i < UserDataNodes.Count; i++)
            {
              DataRow drOrder = mTempDtReports.NewRow();
              drOrder["ordno"] = UserDataNodes.Item(i).SelectSingleNode("ordno").InnerText;  //委託書編號
              drOrder["comno"] = UserDataNodes.Item(i).SelectSingleNode("comno").InnerText;  //商品代碼
              drOrder["comym"] = UserDataNodes.Item(i).SelectSingleNode("comym").InnerText;  //契約月份
              drOrder["cp"] = UserDataNodes.Item(i).SelectSingleNode("cp").InnerText.Trim();  //Call Put
              if (drOrder["cp"].ToString() == "") { drOrder["cp"] = "N"; }
              drOrder["stkprice"] = UserDataNodes.Item(i).SelectSingleNode("stkprice").InnerText;  //履約價
              if (drOrder["stkprice"].ToString() == "") { drOrder["stkprice"] = "0"; }
              drOrder["ordtype"] = "LMT";  //委託別
              drOrder["ps"] = UserDataNodes.Item(i).SelectSingleNode("ps").InnerText;  //買賣別
              drOrder["qty"] = Convert.ToInt32(UserDataNodes.Item(i).SelectSingleNode("qty").InnerText).ToString();  //委託口數
              // trdp3 decides how the fill price is built. A value of 1 or less uses trdpre1 as a
              // plain decimal. A value of 4 adds trdp1 and trdp2/trdp3, so "101", "3", "4" gives
              // 101.75. Values above 4 give apostrophe text such as "101'3", which StringToFlot
              // accepts. For 2 or 3 utprice is not set and stays DBNull.
              if (Convert.ToInt16(UserDataNodes.Item(i).SelectSingleNode("trdp3").InnerText) <= 1)
              {
                drOrder["utprice"] = Convert.ToDouble(UserDataNodes.Item(i).SelectSingleNode("trdpre1").InnerText).ToString();  //成交價
              }
              else if (Convert.ToInt16(UserDataNodes.Item(i).SelectSingleNode("trdp3").InnerText) == 4)
              {
                string StrUtPrice;
                StrUtPrice = Convert.ToString(Convert.ToDouble(UserDataNodes.Item(i).SelectSingleNode("trdp1").InnerText) + (Convert.ToDouble(UserDataNodes.Item(i).SelectSingleNode("trdp2").InnerText) / Convert.ToDouble(UserDataNodes.Item(i).SelectSingleNode("trdp3").InnerText)));
                drOrder["utprice"] = StrUtPrice;
              }
              else if (Convert.ToInt16(UserDataNodes.Item(i).SelectSingleNode("trdp3").InnerText) > 4)
              {
                string StrUtPrice;
                StrUtPrice = UserDataNodes.Item(i).SelectSingleNode("trdp1").InnerText + "'" + UserDataNodes.Item(i).SelectSingleNode("trdp2").InnerText;
                drOrder["utprice"] = StrUtPrice;
              }
              // Unlike the first query, the account number here comes from the current login and
              // the time fields are fixed placeholders: showordtime "1", and a Reporttime of the
              // trade date with slashes removed followed by " 1".
              drOrder["actno"] = ClientLogin.CurrentClientLogin.Actno;  //帳號
              drOrder["showordtime"] = "1";  //委託時間-完整日期
              drOrder["Reporttime"] = UserDataNodes.Item(i).SelectSingleNode("trddt").InnerText.Replace("/", "") + " 1";  //報時
              drOrder["Display"] = "N";
              drOrder["DQTY"] = "0";
              drOrder["RQTY"] = Convert.ToInt32(UserDataNodes.Item(i).SelectSingleNode("qty").InnerText).ToString();
              drOrder["orddt"] = UserDataNodes.Item(i).SelectSingleNode("trddt").InnerText;
              lock (mDtReports)
              {
                mTempDtReports.Rows.Add(drOrder);
              }
            }
          }
          #endregion
        }
        catch (Exception ex)
        {
          WriteLogFile("Err! = " + ex.ToString());
        }
      }
      //Cancel 非同步作業事件
      if (worker.CancellationPending)
      {
        e.Cancel = true;
      }
    }
    #endregion

    #region 後台程序-
    private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
    }
    #endregion

    #region 後台程序-
    private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
    }
    #endregion

    #endregion

    /// <summary>
    /// Clears the fill duplicate table, so a fill report received again for the same order number
    /// is applied again. It then removes the rows marked "OMS" from both tables. The rows are
    /// collected with Select first, so removing them does not change a collection that is being
    /// enumerated.
    /// </summary>
    public static void ClearE4HT()
    {
      E4HT.Clear();
      DataRow[] dr = mDtReports.Select("note='OMS'");
      if (dr.Length > 0)
      {
        foreach (DataRow d in dr)
        {
          mDtReports.Rows.Remove(d);
        }
      }
      dr = mTempDtReports.Select("note='OMS'");
      if (dr.Length > 0)
      {
        foreach (DataRow d in dr)
        {
          mTempDtReports.Rows.Remove(d);
        }
      }
    }

    #region 解析伺服器回報
    #region 壓封包-AnalyzeData_New
    /// <summary>
    /// Static version of AnalyzeData's queueing step. It builds the same E5 and E4 strings, logs
    /// them to the _New buffer, and neither returns display text nor raises BeginEvent. IDs other
    /// than 244, 245, 248 and 249 are ignored.
    /// </summary>
    public static void AnalyzeData_New(MsgReport msg)
    {
      string[] strReturn = new string[2];
      strReturn[0] = null;
      strReturn[1] = null;

      if (msg.ID == 245)
      {
        // The capacity is only an initial size; the builder grows as the fields are appended.
        StringBuilder sbMsg = new StringBuilder(39);
        sbMsg.Append(msg.ordno); sbMsg.Append("#"); sbMsg.Append(msg.ReportMessage); sbMsg.Append("#");
        sbMsg.Append(msg.ordtype); sbMsg.Append("#"); sbMsg.Append(msg.TRDqty); sbMsg.Append("#");
        sbMsg.Append(msg.trdprc); sbMsg.Append("#"); sbMsg.Append(msg.qty); sbMsg.Append("#");
        // odrdt keeps only what follows its first eight characters; a shorter value throws
        // ArgumentOutOfRangeException before anything is queued.
        sbMsg.Append(msg.code); sbMsg.Append("#"); sbMsg.Append(msg.odrdt.Substring(8)); sbMsg.Append("#");
        sbMsg.Append(msg.comno); sbMsg.Append("#"); sbMsg.Append(msg.comYM); sbMsg.Append("#");
        sbMsg.Append(msg.ps); sbMsg.Append("#"); sbMsg.Append(msg.cp); sbMsg.Append("#");
        sbMsg.Append(msg.STKPrice); sbMsg.Append("#"); sbMsg.Append(msg.opens); sbMsg.Append("#");
        sbMsg.Append(msg.TPrice); sbMsg.Append("#"); sbMsg.Append(msg.timenow); sbMsg.Append("#");
        sbMsg.Append(msg.spread); sbMsg.Append("#"); sbMsg.Append(msg.linesno); sbMsg.Append("#");
        sbMsg.Append(msg.closeTRD); sbMsg.Append("#"); sbMsg.Append("E5"); sbMsg.Append("#");
        sbMsg.Append(msg.userid);
        sbMsg.Append("#"); sbMsg.Append(msg.Company);
        sbMsg.Append("#"); sbMsg.Append(msg.exh);
        // The E5 string ends in 24 fields (indices 0-23); the trailing "TEST" arrives in
        // OrderMessage as its remark parameter.
        sbMsg.Append("#"); sbMsg.Append("TEST");
        lock (((ICollection)PacketOrderQueue).SyncRoot)
        {
          PacketOrderQueue.Enqueue(sbMsg.ToString());
        }
        // The signal is set after the lock is released, so when the consumer wakes up the string
        // is already in the queue.
        FDataComingWaitHandle.Set();

        WriteLogFile_New(sbMsg.ToString());
      }
      else if (msg.ID == 244)
      {
        if (msg.ordtype != "1" && msg.ordtype != "2")
        {
          DataRow dr = E4Reply.NewRow();
          // The order number is cut to its first six characters; a shorter value throws before the
          // E4 string is built.
          dr["ordno"] = msg.ordno.Substring(0, 6);
          dr["toqty"] = msg.TRDqty;
          E4Reply.Rows.InsertAt(dr, 0);
        }
        StringBuilder sbMsg = new StringBuilder(41);
        sbMsg.Append(msg.ordno); sbMsg.Append("#"); sbMsg.Append(msg.ReportMessage); sbMsg.Append("#");
        sbMsg.Append(msg.ordtype); sbMsg.Append("#"); sbMsg.Append(msg.TRDqty); sbMsg.Append("#");
        sbMsg.Append(msg.trdprc); sbMsg.Append("#"); sbMsg.Append(msg.qty); sbMsg.Append("#");
        sbMsg.Append(msg.code); sbMsg.Append("#"); sbMsg.Append(msg.odrdt.Substring(8)); sbMsg.Append("#");
        sbMsg.Append(msg.comno); sbMsg.Append("#"); sbMsg.Append(msg.comYM); sbMsg.Append("#");
        sbMsg.Append(msg.ps); sbMsg.Append("#"); sbMsg.Append(msg.cp); sbMsg.Append("#");
        sbMsg.Append(msg.STKPrice); sbMsg.Append("#"); sbMsg.Append(msg.opens); sbMsg.Append("#");
        sbMsg.Append(msg.TPrice); sbMsg.Append("#"); sbMsg.Append(msg.timenow); sbMsg.Append("#");
        sbMsg.Append(msg.spread); sbMsg.Append("#"); sbMsg.Append(msg.linesno); sbMsg.Append("#");
        sbMsg.Append(msg.closeTRD); sbMsg.Append("#"); sbMsg.Append("E4"); sbMsg.Append("#");
        // In E4 strings exh comes right after the tag, before userid and Company, which is the
        // reverse of the E5 order.
        sbMsg.Append(msg.exh);  //LED1 server端加入"連線編號"
        sbMsg.Append("#"); sbMsg.Append(msg.userid);
        sbMsg.Append("#"); sbMsg.Append(msg.Company);
        lock (((ICollection)PacketOrderQueue).SyncRoot)
        {
          PacketOrderQueue.Enqueue(sbMsg.ToString());
        }
        FDataComingWaitHandle.Set();

        WriteLogFile_New(sbMsg.ToString());
      }
      else if (msg.ID == 248)
      {
        WriteLogFile_New("開始封包");
        strReturn[0] = "回報資訊接收開始";
        strReturn[1] = "請稍候...";
      }
      else if (msg.ID == 249)
      {
        WriteLogFile_New("結束封包");
        strReturn[0] = "回報資訊接收結束";
        strReturn[1] = "請查看最新回報區狀態...";
      }
    }
    #endregion

    #region 壓封包-AnalyzeData
    /// <summary>
    /// Queues a report like AnalyzeData_New and also returns two display strings (a title and a
    /// detail line) for a pop-up. Both stay null for unknown IDs, and for order reports when the
    /// company is not Taiwan.
    /// </summary>
    public string[] AnalyzeData(MsgReport msg)
    {
      string[] strReturn = new string[2];
      strReturn[0] = null;
      strReturn[1] = null;

      if (msg.ID == 245 || msg.ID == 244)
      {
        // timenow is read as four digits of year, two of month, two of day and then the time, and
        // reassembled into a "yyyy/MM/dd rest" string that Convert.ToDateTime can parse.
        WriteLogFile(
          msg.timenow.Substring(0, 4) + "/"
          + msg.timenow.Substring(4, 2) + "/"
          + msg.timenow.Substring(6, 2) + " "
          + msg.timenow.Substring(8));
        string t1 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        WriteLogFile(t1);
        if (ShowEvent)
        {
          DateTime dd = Convert.ToDateTime(t1);
          // A report counts as stale when it is more than 300 seconds older than the local clock.
          // The first stale report turns ShowEvent off and raises BeginEvent(false); later stale
          // reports change nothing until ID 249 arrives.
          DateTime dd1 = dd.AddSeconds(-300);
          if (dd1.CompareTo(Convert.ToDateTime(
            msg.timenow.Substring(0, 4) + "/"
            + msg.timenow.Substring(4, 2) + "/"
            + msg.timenow.Substring(6, 2) + " "
            + msg.timenow.Substring(8))) > 0)
          {
            WriteLogFile("Old Report MSG");
            ShowEvent = false;
            if (BeginEvent != null)
            {
              BeginEvent(false);
            }
          }
        }
      }

      if (msg.ID == 245)
      {
        #region 壓封包
        StringBuilder sbMsg = new StringBuilder(256);
        sbMsg.Append(msg.ordno); sbMsg.Append("#"); sbMsg.Append(msg.ReportMessage); sbMsg.Append("#");
        sbMsg.Append(msg.ordtype); sbMsg.Append("#"); sbMsg.Append(msg.TRDqty); sbMsg.Append("#");
        sbMsg.Append(msg.trdprc); sbMsg.Append("#"); sbMsg.Append(msg.qty); sbMsg.Append("#");
        sbMsg.Append(msg.code); sbMsg.Append("#"); sbMsg.Append(msg.odrdt.Substring(8)); sbMsg.Append("#");
        sbMsg.Append(msg.comno); sbMsg.Append("#"); sbMsg.Append(msg.comYM); sbMsg.Append("#");
        sbMsg.Append(msg.ps); sbMsg.Append("#"); sbMsg.Append(msg.cp); sbMsg.Append("#");
        sbMsg.Append(msg.STKPrice); sbMsg.Append("#"); sbMsg.Append(msg.opens); sbMsg.Append("#");
        sbMsg.Append(msg.TPrice); sbMsg.Append("#"); sbMsg.Append(msg.timenow); sbMsg.Append("#");
        sbMsg.Append(msg.spread); sbMsg.Append("#"); sbMsg.Append(msg.linesno); sbMsg.Append("#");
        sbMsg.Append(msg.closeTRD); sbMsg.Append("#"); sbMsg.Append("E5"); sbMsg.Append("#");
        sbMsg.Append(msg.userid);
        sbMsg.Append("#"); sbMsg.Append(msg.Company);
        sbMsg.Append("#"); sbMsg.Append(msg.exh);
        sbMsg.Append("#"); sbMsg.Append("TEST");
        lock (((ICollection)PacketOrderQueue).SyncRoot)
        {
          PacketOrderQueue.Enqueue(sbMsg.ToString());
        }
        FDataComingWaitHandle.Set();

        WriteLogFile(sbMsg.ToString());
        #endregion

        if (msg.closeTRD == "Y")
        {
          #region 已結案
          string str = "";
          string str1 = "";
          // Both "0000" and "9999" count as success. Any other code gives a failure text that
          // carries the raw code.
          if (msg.code.ToString() == "0000" || msg.code.ToString() == "9999")
          {
            str1 = "成功";
            if (msg.ordtype == "CXL")
            {
              str = "刪單" + str1;
            }
            else if (msg.ordtype == "UPD")
            {
              str = "改量" + str1;
            }
            else
            {
              // A closed report that succeeded and is neither a cancel nor a change is worded as a
              // closed order, not as an accepted one.
              str = "委託單已結案";
            }
          }
          else
          {
            str1 = "失敗-" + msg.code.ToString();
            if (msg.ordtype == "CXL")
            {
              str = "刪單" + str1;
            }
            else if (msg.ordtype == "UPD")
            {
              str = "改量" + str1;
            }
            else
            {
              str = "委託" + str1;
            }
          }
          // Only the Taiwan company setting fills strReturn. Under other settings the report is
          // still queued but no text comes back.
          if (AppSets.Company == AppSets.Companys.Taiwan)
          {
            string str2 = "";
            if (msg.ps == "B") { str2 = "買進"; }
            else { str2 = "賣出"; }
            strReturn[0] = (msg.ordno) + " " + str;
            strReturn[1] = str2 + " " + msg.comno + " " + msg.comYM + " ,"
              + (StringToFlot(msg.trdprc.ToString(), msg.comno)) + " ,"
              + StringToInt(msg.qty.ToString()) + " 口";
          }
          #endregion
        }
        else if (msg.closeTRD == "N")
        {
          #region 未結案
          string str = "";
          string str1 = "";
          if (msg.code.ToString() == "0000" || msg.code.ToString() == "9999")
          {
            str1 = "成功";
            if (msg.ordtype == "CXL")
            {
              str = "刪單" + str1;
            }
            else if (msg.ordtype == "UPD")
            {
              str = "改量" + str1;
            }
            else
            {
              str = "委託" + str1;
            }
            // Any non-zero traded quantity replaces the success wording with the partial-fill
            // message, whatever the order type.
            if (StringToInt(msg.TRDqty.ToString()) != "0")
            {
              str = "委託已部分成交";
            }
          }
          else
          {
            str1 = "失敗-" + msg.code.ToString();
            if (msg.ordtype == "CXL")
            {
              str = "刪單" + str1;
            }
            else if (msg.ordtype == "UPD")
            {
              str = "改量" + str1;
            }
            else
            {
              str = "委託" + str1;
            }
          }
          if (AppSets.Company == AppSets.Companys.Taiwan)
          {
            string str2 = "";
            if (msg.ps == "B") { str2 = "買進"; }
            else { str2 = "賣出"; }
            strReturn[0] = (msg.ordno) + " " + str + "";
            strReturn[1] = str2 + " " + msg.comno + " " + msg.comYM + " ,"
              + StringToFlot(msg.trdprc.ToString(), msg.comno) + " ,"
              + StringToInt(msg.qty.ToString()) + " 口";
          }
          #endregion
        }
      }
      else if (msg.ID == 244)
      {
        #region 成交
        // Same E4Reply bookkeeping as AnalyzeData_New: the first six characters of the order
        // number with the traded quantity, newest first.
        if (msg.ordtype != "1" && msg.ordtype != "2")
        {
          DataRow dr = E4Reply.NewRow();
          dr["ordno"] = msg.ordno.Substring(0, 6);
          dr["toqty"] = msg.TRDqty;
          E4Reply.Rows.InsertAt(dr, 0);
        }

        StringBuilder sbMsg = new StringBuilder(256);
        sbMsg.Append(msg.ordno); sbMsg.Append("#"); sbMsg.Append(msg.ReportMessage); sbMsg.Append("#");
        sbMsg.Append(msg.ordtype); sbMsg.Append("#"); sbMsg.Append(msg.TRDqty); sbMsg.Append("#");
        sbMsg.Append(msg.trdprc); sbMsg.Append("#"); sbMsg.Append(msg.qty); sbMsg.Append("#");
        sbMsg.Append(msg.code); sbMsg.Append("#"); sbMsg.Append(msg.odrdt.Substring(8)); sbMsg.Append("#");
        sbMsg.Append(msg.comno); sbMsg.Append("#"); sbMsg.Append(msg.comYM); sbMsg.Append("#");
        sbMsg.Append(msg.ps); sbMsg.Append("#"); sbMsg.Append(msg.cp); sbMsg.Append("#");
        sbMsg.Append(msg.STKPrice); sbMsg.Append("#"); sbMsg.Append(msg.opens); sbMsg.Append("#");
        sbMsg.Append(msg.TPrice); sbMsg.Append("#"); sbMsg.Append(msg.timenow); sbMsg.Append("#");
        sbMsg.Append(msg.spread); sbMsg.Append("#"); sbMsg.Append(msg.linesno); sbMsg.Append("#");
        sbMsg.Append(msg.closeTRD); sbMsg.Append("#"); sbMsg.Append("E4"); sbMsg.Append("#");
        sbMsg.Append(msg.exh);
        sbMsg.Append("#"); sbMsg.Append(msg.userid);
        sbMsg.Append("#"); sbMsg.Append(msg.Company);
        lock (((ICollection)PacketOrderQueue).SyncRoot)
        {
          PacketOrderQueue.Enqueue(sbMsg.ToString());
        }
        FDataComingWaitHandle.Set();

        WriteLogFile(sbMsg.ToString());

        #region
        // A non-zero qty is worded as a fill report and a zero qty as an order cancellation. Both
        // lines show the side, the product and the normalised price and quantity.
        if (StringToInt(msg.qty.ToString()) != "0")
        {
          string str = "";
          if (msg.ps == "B") { str = "買進"; }
          else { str = "賣出"; }
          strReturn[0] = (msg.ordno) + " 成交回報";
          strReturn[1] = str + " " + msg.comno + " " + msg.comYM + " ,"
            + (StringToFlot(msg.trdprc.ToString(), msg.comno)) + " ,"
            + StringToInt(msg.qty.ToString()) + " 口";
        }
        else
        {
          string str = "";
          if (msg.ps == "B") { str = "買進"; }
          else { str = "賣出"; }
          strReturn[0] = (msg.ordno) + " 委託取消";
          strReturn[1] = str + " " + msg.comno + " " + msg.comYM + " ,"
            + (StringToFlot(msg.trdprc.ToString(), msg.comno)) + " ,"
            + StringToInt(msg.qty.ToString()) + " 口";
        }
        #endregion

        #endregion
      }
      else if (msg.ID == 248)
      {
        WriteLogFile("開始封包");
        strReturn[0] = "回報資訊接收開始";
        strReturn[1] = "請稍候...";
      }
      else if (msg.ID == 249)
      {
        // The end packet restores ShowEvent and raises BeginEvent(true), but only if a stale
        // report had switched it off.
        if (!ShowEvent)
        {
          WriteLogFile("ShowEvent = true");
          ShowEvent = true;
          if (BeginEvent != null)
          {
            BeginEvent(true);
          }
        }
        WriteLogFile("結束封包");

        strReturn[0] = "回報資訊接收結束";
        strReturn[1] = "請查看最新回報區狀態...";
      }

      return strReturn;
    }
    #endregion
    #endregion

    #region Query傳回StringToFlot
    //------回傳轉換字串
    private string StringToFlot(string str, string comno)
    {
      // Normalises a price string split on apostrophes. "101.50" gives "101.5". "0101'08" gives
      // "101'8", each side normalised as a decimal. "101'" gives "101". More than one apostrophe
      // gives "0". Text that fails to parse is logged together with comno and also gives "0".
      // comno is used only in that log line.
      string[] dd;
      string trdp;
      string tttt;
      try
      {
        dd = null;
        dd = str.Split('\'');
        if (dd.Length == 1)
        {
          tttt = Convert.ToDouble(dd[0]).ToString();
        }
        else if (dd.Length == 2)
        {
          trdp = "0";
          if (dd[1] == "")
          {
            trdp = Convert.ToDecimal(dd[0]).ToString();
          }
          else
          {
            trdp = Convert.ToString(Convert.ToDecimal(dd[0]).ToString() + "'" + Convert.ToDecimal(dd[1]).ToString());
          }
          tttt = trdp;
        }
        else
        {
          tttt = "0";
        }
      }
      catch (Exception ex)
      {
        WriteLogFile(str + "," + comno);
        WriteLogFile(ex.ToString());
        tttt = "0";
      }
      return tttt;
    }

    private static string StringToFlot_New(string str, string comno)
    {
      string[] dd;
      string trdp;
      string tttt;
      try
      {
        dd = null;
        dd = str.Split('\'');
        if (dd.Length == 1)
        {
          tttt = Convert.ToDouble(dd[0]).ToString();
        }
        else if (dd.Length == 2)
        {
          trdp = "0";
          if (dd[1] == "")
          {
            trdp = Convert.ToDecimal(dd[0]).ToString();
          }
          else
          {
            trdp = Convert.ToString(Convert.ToDecimal(dd[0]).ToString() + "'" + Convert.ToDecimal(dd[1]).ToString());
          }
          tttt = trdp;
        }
        else
        {
          tttt = "0";
        }
      }
      catch (Exception ex)
      {
        WriteLogFile_New(str + "," + comno);
        WriteLogFile_New(ex.ToString());
        tttt = "0";
      }
      return tttt;
    }
    #endregion

    #region Query傳回StringToInt
    //------回傳轉換字串
    private string StringToInt(string str)
    {

      int xx;
      string qqq;
      try
      {
        // A dash at index 0, as in "-3", goes to the plain int.Parse branch and returns "-3";
        // "007" returns "7". When int.Parse rejects the input, the handler logs it and parses
        // again, so the same exception reaches the caller.
        xx = str.IndexOf("-");
        if (xx > 0)
        {
          qqq = ("-" + int.Parse(str.Substring(xx)).ToString());
        }
        else
        {
          qqq = int.Parse(str).ToString();
        }
      }
      catch (Exception ex)
      {
        WriteLogFile(ex.ToString());
        qqq = int.Parse(str).ToString();
      }
      return qqq;
    }

    private static string StringToInt_New(string str)
    {

      int xx;
      string qqq;
      try
      {
        xx = str.IndexOf("-");
        if (xx > 0)
        {
          qqq = ("-" + int.Parse(str.Substring(xx)).ToString());
        }
        else
        {
          qqq = int.Parse(str).ToString();
        }
      }
      catch (Exception ex)
      {
        WriteLogFile_New(ex.ToString());
        qqq = int.Parse(str).ToString();
      }
      return qqq;
    }
    #endregion

    #region 利用Hashtable取得OrderDetail資料同時移除資料
    /// <summary>
    /// Only reads the table: it returns the stored value as text, or "" when the key is absent, and
    /// never removes anything. A stored empty string cannot be told apart from a missing key.
    /// </summary>
    private string GetOrderValuesByKey(System.Collections.Hashtable myList, string Key)
    {
      if (myList[Key] != null) { return myList[Key].ToString(); }
      else { return ""; }
    }
    #endregion

    #region 訂單管理-成交回報,暫存資料
    /// <summary>
    /// Applies an E4 string. A positive qty is a fill. The fill updates the newest matching order
    /// row (filled quantity, fill price, remaining quantity, status) and adds a visible row to the
    /// fill table. Each full order number is applied once through E4HT. A zero or negative qty
    /// marks the matching order row as cancelled.
    /// </summary>
    public void ExecuteMessage(DataTable dt, DataTable Tempdt, System.Collections.ArrayList OrderArrayList, string ordno
    , string msg, string ordtype, string trdqty, string trdprc, string qty, string code, string odrdt, string comno
    , string comym, string ps, string cp, string STKPrice, string opens, string TPrice, string orderTime
    , string exh, string sp, string lno, string closeTRD, string actno, string company, string rData)
    {
      // gg keeps the full order number as the duplicate key. ordno is cut to five characters, plus
      // " {lno}組" when sp is not "N", the same suffix OrderMessage adds. For example "ab123XY"
      // with sp "Y" and lno "2" becomes "ab123 2組".
      string gg = ordno;
      if (cp == "") { cp = "N"; }
      ordno = ordno.Substring(0, 5);
      if (sp != "N")
      {
        ordno = ordno + " " + lno + "組";
      }

      // Convert.ToInt16 limits qty to the range -32768 to 32767; larger values throw.
      if (Convert.ToInt16(qty.ToString()) > 0)  //表口數>0時是預約強制成交
      {
        // A fill whose full order number is already in E4HT is dropped, so a report that arrives
        // twice is not counted twice.
        if (GetOrderValuesByKey(E4HT, gg) != "")
        {
          return;
        }
        try
        {
          lock (mDtReports)
          {
                #region
          DataView dv = new DataView(MsgProcess.mDtReports);
          DataRow[] MidDataRow = dv.Table.Select("ordno = '" + ordno + "'", "ordtime desc,ordno desc");

          if (MidDataRow.Length > 0)
          {
            // The first eight characters of orderTime (the report's timenow) give the date stored
            // as orddt on the fill row.
            string orddt = orderTime.Substring(0, 8);
            // Filled quantities add up, so an earlier "2" plus a qty of 3 becomes "5". The fill
            // price is replaced by the latest one.
            MidDataRow[0]["fillqty"] = Convert.ToString(Convert.ToInt32(MidDataRow[0]["fillqty"]) + Convert.ToInt32(qty));
            MidDataRow[0]["fillprice"] = StringToFlot(trdprc, comno);
            {
              // Fills with exh "TIM" still add to the filled quantity and still get a fill row,
              // but they leave status and remaining quantity unchanged.
              if (exh != "TIM")  //不是場外交易
              {
                // Remaining quantity rules: a remaining value of 0 or less, or a fill equal to the
                // remainder, marks the order fully filled and zeroes it. A smaller fill subtracts,
                // so 5 - 2 leaves "3" and a partial status. A fill larger than a positive
                // remainder matches no branch and changes nothing.
                if (Convert.ToInt16(MidDataRow[0]["ordqty"].ToString()) <= 0)
                {
                  MidDataRow[0]["del"] = "";
                  MidDataRow[0]["upd"] = "";
                  MidDataRow[0]["status"] = "完全成交";
                }
                else if (Convert.ToInt16(qty) == Convert.ToInt16(MidDataRow[0]["ordqty"].ToString()))
                {
                  MidDataRow[0]["del"] = "";
                  MidDataRow[0]["upd"] = "";
                  MidDataRow[0]["status"] = "完全成交";
                  MidDataRow[0]["ordqty"] = "0";
                }
                else if (Convert.ToInt16(qty) < Convert.ToInt16(MidDataRow[0]["ordqty"].ToString()))
                {
                  MidDataRow[0]["status"] = "部分成交";
                  MidDataRow[0]["ordqty"] = Convert.ToString(Convert.ToInt32(MidDataRow[0]["ordqty"].ToString()) - Convert.ToInt32(qty));
                }
              }

              DataRow dr = mTempDtReports.NewRow();
              dr["ordno"] = (ordno);
              dr["comno"] = (comno);
              dr["comym"] = (comym);
              dr["cp"] = (cp);
              dr["stkprice"] = StringToFlot(STKPrice, comno);
              dr["ps"] = (ps);
              dr["qty"] = (Convert.ToInt32(qty).ToString());
              dr["utprice"] = (StringToFlot(trdprc, comno));
              dr["actno"] = (actno);
              dr["showordtime"] = (odrdt);
              dr["Reporttime"] = (orderTime);
              dr["Display"] = ("Y");
              dr["DQTY"] = ("0");
              dr["RQTY"] = (Convert.ToInt32(qty).ToString());
              // The "OMS" note marks rows that ClearE4HT removes later. It is set only for user
              // type "F", an order number that does not start with 'u' or 'v', and an ordtype of
              // "1" or "2".
              if (ClientLogin.CurrentClientLogin.UserType == "F" && ordno.Substring(0, 1)[0] != 'u' && ordno.Substring(0, 1)[0] != 'v')
              {
                if (ordtype == "1" || ordtype == "2")
                {
                  dr["note"] = ("OMS");
                }
              }
              if (ordtype == "1")
              {
                ordtype = "MKT";
              }
              else if (ordtype == "2")
              {
                ordtype = "LMT";
              }
              dr["ordtype"] = (ordtype);
              dr["orddt"] = orddt;
              mTempDtReports.Rows.Add(dr);

              // The key is recorded only after the fill row is added, so a report that throws
              // earlier is not marked as applied.
              E4HT.Add(gg, gg);
            }
          }
          else
          {
            // The order row for this fill has not arrived yet, so the whole string goes back on
            // the queue. Unlike the cancel path there is no retry limit; the string keeps
            // returning until the row exists or the exception path ends it.
            lock (MsgProcess.PacketOrderQueue.SyncRoot)
            {
              Thread.Sleep(1);
              MsgProcess.PacketOrderQueue.Enqueue(rData);
            }
            FDataComingWaitHandle.Set();
          }
                #endregion
          }
        }
        catch (Exception ex)
        {
          // After any failure the original string is queued again and logged, so a report that
          // keeps failing is retried on every batch.
          lock (MsgProcess.PacketOrderQueue.SyncRoot)
          {
            MsgProcess.PacketOrderQueue.Enqueue(rData);
          }
          WriteLogFile("Err!" + ex.ToString());
          WriteLogFile("Err!" + rData);
        }
      }
      else
      {
        // A cancel is not checked against E4HT and does not touch the fill table. cancelqty stores
        // the reported qty as it is, which is 0 or less on this branch.
        DataRow[] MidDataRow = mDtReports.Select("ordno = '" + ordno + "'", "ordtime desc,ordno desc");
        if (MidDataRow.Length > 0)
        {
          MidDataRow[0]["del"] = "";
          MidDataRow[0]["upd"] = "";
          MidDataRow[0]["status"] = "取消成功";
          MidDataRow[0]["cancelqty"] = Convert.ToInt16(qty).ToString();
          MidDataRow[0]["ordqty"] = "0";
        }
      }
    }
    #endregion

    #region 訂單管理-委託回報,暫存資料
    /// <summary>
    /// Applies an E5 string according to ordtype. Codes "0000" and "9999" are success and return
    /// from the matching branch. Batch orders "1"/"2" insert or refresh a row; replies for
    /// LMT/MKT/STP/SWL add a row only when none exists; CXL and UPD update an existing row or put
    /// the string back on the queue. Failure codes, and other ordtypes, fall through to the error
    /// handling at the end.
    /// </summary>
    public void OrderMessage(DataTable dt, DataTable Tempdt, System.Collections.ArrayList OrderArrayList, string ordno
    , string msg, string ordtype, string trdqty, string trdprc, string qty, string code, string odrdt, string comno
    , string comym, string ps, string cp, string STKPrice, string opens, string TPrice, string orderTime
    , string sp, string lno, string closeTRD, string actno, string company, string exh, string remark, string rData)
    {
      string str1 = "";
      if (ps == "B") { str1 = "買進"; }
      else if (ps == "S") { str1 = "賣出"; }
      if (ordtype.Trim() == "1" || ordtype.Trim() == "2")
      {
        //0000-批次委託成功。
        //9999-批次委託成功可以再查；如果不能再查，BelroVan會display 委託成功。
        //其他代碼都失敗。
        if (code.Trim() == "0000" || code.Trim() == "9999")
        {
          //Normal order
          if (ordtype == "1")
          {
            ordtype = "MKT";
          }
          else if (ordtype == "2")
          {
            ordtype = "LMT";
          }
          if (cp == "")
          {
            cp = "N";
          }
          if (sp != "N")
          {
            ordno = ordno + " " + lno + "組";
          }
          DataRow[] MidDataRow = mDtReports.Select("ordno = '" + ordno + "'", "ordtime desc,ordno desc");
          if (MidDataRow.Length == 0)
          {
            DataRow dr = mDtReports.NewRow();

            // Only leg "1" of an order gets the delete and change markers, so further legs of a
            // spread cannot be edited from the grid.
            if (lno == "1")
            {
              dr["del"] = "刪";
              dr["upd"] = "改";
            }
            else
            {
              dr["del"] = "";
              dr["upd"] = "";
            }
            // The "OMS" note needs user type "F", an order number not starting with 'u' or 'v',
            // and a company value other than that literal.
            if (ClientLogin.CurrentClientLogin.UserType == "F" && ordno.Substring(0, 1)[0] != 'u' && ordno.Substring(0, 1)[0] != 'v' && company != "F021009")
            {
              dr["note"] = "OMS";
            }
            dr["ordno"] = (ordno);
            dr["symbol"] = (comno);
            dr["comym"] = (comym);
            dr["cp"] = (cp);
            dr["stkprice"] = StringToFlot(STKPrice, comno);
            dr["ordtype"] = (ordtype);
            dr["ps"] = (ps);
            dr["Showps"] = (str1);
            // The original quantity is the remainder plus the quantity already traded: qty 3 with
            // trdqty 2 gives 5.
            dr["Oordqty"] = (Convert.ToInt16(qty) + Convert.ToInt16(trdqty));
            dr["ordprice"] = StringToFlot(trdprc, comno);
            dr["fillprice"] = ("--");
            dr["cancelqty"] = ("0");

            #region

            // Closed orders: a non-zero trdqty marks the order fully filled. With opens "1" or "2"
            // the remainder counts as cancelled; if trdqty is also non-zero the status becomes
            // fully filled when qty is 0 and partially filled otherwise, so qty 3 with trdqty 2 is
            // partial with cancelqty "3". A trdqty of 0 always ends as cancelled.
            if (closeTRD == "Y")
            {
              //結案
              dr["del"] = "";
              dr["upd"] = "";
              if (dr["status"] == "取消成功")
              {
                return;
              }
              if (Convert.ToInt16(trdqty) > 0)
              {
                dr["status"] = "完全成交";
              }
              if (opens == "1" || opens == "2")
              {
                if (closeTRD == "Y")
                {
                  dr["status"] = "取消成功";
                  dr["cancelqty"] = (Convert.ToInt16(qty)).ToString();
                  if (Convert.ToInt16(trdqty) > 0)
                  {
                    if (Convert.ToInt16(qty) == 0)
                    {
                      dr["status"] = "完全成交";
                    }
                    else
                    {
                      dr["status"] = "部分成交";
                    }
                  }
                }
              }
              if (Convert.ToInt16(trdqty) == 0)
              {
                dr["status"] = "取消成功";
              }
            }
            else if (closeTRD == "N")
            {
              //未結案
              dr["status"] = "委託成功";
              // Open orders are marked accepted, or partially filled once anything has traded.
              if (Convert.ToInt16(trdqty) > 0)
              {
                dr["status"] = "部分成交";
              }
            }
            #endregion

            dr["fillqty"] = ("0");
            dr["showordtime"] = (odrdt);
            dr["tprice"] = StringToFlot(TPrice, comno);
            dr["actno"] = (actno);
            dr["notdel"] = ("False");
            dr["AllPrice"] = ("0");
            dr["ordqty"] = (Convert.ToInt16(qty));
            dr["ordtime"] = (orderTime);
            dr["company"] = (company);
            dr["exh"] = (exh);
            mDtReports.Rows.Add(dr);
          }
          else
          {
            // A repeated report for an existing row overwrites the remaining quantity with the
            // reported qty and then derives the status with the same rules as for a new row.
            MidDataRow[0]["ordqty"] = (Convert.ToInt16(qty));

            #region
            if (closeTRD == "Y")
            {
              //結案
              MidDataRow[0]["del"] = "";
              MidDataRow[0]["upd"] = "";
              if (MidDataRow[0]["status"] == "取消成功")
              {
                return;
              }
              if (Convert.ToInt16(trdqty) > 0)
              {
                MidDataRow[0]["status"] = "完全成交";
              }
              if (opens == "1" || opens == "2")
              {
                if (closeTRD == "Y")
                {
                  MidDataRow[0]["status"] = "取消成功";
                  MidDataRow[0]["cancelqty"] = (Convert.ToInt16(qty)).ToString();
                  if (Convert.ToInt16(trdqty) > 0)
                  {
                    if (Convert.ToInt16(qty) == 0)
                    {
                      MidDataRow[0]["status"] = "完全成交";
                    }
                    else
                    {
                      MidDataRow[0]["status"] = "部分成交";
                    }
                  }
                }
              }
              if (Convert.ToInt16(trdqty) == 0)
              {
                MidDataRow[0]["status"] = "取消成功";
              }
            }
            else if (closeTRD == "N")
            {
              //未結案
              MidDataRow[0]["status"] = "委託成功";
              if (Convert.ToInt16(trdqty) > 0)
              {
                MidDataRow[0]["status"] = "部分成交";
              }
            }

            #endregion
          }

          return;
        }
      }
      else if (ordtype.Trim() == "LMT" || ordtype.Trim() == "MKT" || ordtype.Trim() == "STP" || ordtype.Trim() == "SWL")//回覆委託
      {
        //0000-頁面訊息:委託成功。
        //9999-頁面訊息:委託成功。
        //其他代碼, 都會顯示委託失敗 + 錯誤代碼
        if (code.Trim() == "0000" || code.Trim() == "9999")
        {
          DataRow[] MidDataRow = mDtReports.Select("ordno = '" + ordno + "'", "ordtime desc,ordno desc");
          if (MidDataRow.Length == 0)
          {
            DataRow dr = mDtReports.NewRow();

            #region

            // For replied orders the delete marker depends on the first character of the order
            // number ('a'-'f' or 'k'-'t'); the change marker is left empty in every case.
            if (ordno.Substring(0, 1)[0] >= 'a' && ordno.Substring(0, 1)[0] <= 'f')
            {
              dr["del"] = "刪";
              dr["upd"] = "";
            }
            else if (ordno.Substring(0, 1)[0] >= 'k' && ordno.Substring(0, 1)[0] <= 't')
            {
              dr["del"] = "刪";
              dr["upd"] = "";
            }
            else
            {
              dr["del"] = "";
              dr["upd"] = "";
            }

            #endregion

            dr["ordno"] = (ordno);
            dr["symbol"] = (comno);
            dr["comym"] = (comym);
            dr["cp"] = (cp);
            dr["stkprice"] = StringToFlot(STKPrice, comno);
            dr["ordtype"] = (ordtype);
            dr["ps"] = (ps);
            dr["Showps"] = (str1);
            dr["Oordqty"] = (Convert.ToInt16(qty).ToString());
            dr["ordprice"] = StringToFlot(trdprc, comno);
            dr["fillprice"] = ("--");
            dr["status"] = "委託成功";
            dr["cancelqty"] = ("0");
            dr["fillqty"] = ("0");
            dr["showordtime"] = (odrdt);
            dr["tprice"] = StringToFlot(TPrice, comno);
            dr["actno"] = (actno);
            dr["notdel"] = ("False");
            dr["AllPrice"] = ("0");
            dr["ordqty"] = (Convert.ToInt16(qty).ToString());
            dr["ordtime"] = (orderTime);
            dr["company"] = (company);
            dr["exh"] = (exh);
            mDtReports.Rows.Add(dr);
          }
          // A successful reply for an order that already has a row changes nothing.
          return;
        }

      }
      else if (ordtype.Trim() == "CXL")//刪單時回覆的訊息
      {
        if (code.Trim() == "0000" || code.Trim() == "9999")
        {
          if (sp != "N")
          {
            ordno = ordno + " " + lno + "組";
          }
          DataRow[] MidDataRow = mDtReports.Select("ordno = '" + ordno + "'", "ordtime desc,ordno desc");
          if (MidDataRow.Length > 0)
          {
            MidDataRow[0]["del"] = "";
            MidDataRow[0]["upd"] = "";
            MidDataRow[0]["status"] = "取消成功";
            MidDataRow[0]["cancelqty"] = (Convert.ToInt16(qty)).ToString();
            MidDataRow[0]["ordqty"] = "0";
          }
          else
          {
            // A cancel reply that arrives before its order row is counted per order number and put
            // back on the queue. The count is stored as "1", "2" and so on; when the next value
            // would be "200" the string is dropped, which allows 199 requeues. Returning inside
            // the lock still releases it.
            lock (MsgProcess.PacketOrderQueue.SyncRoot)
            {
              if (GetOrderValuesByKey(RetryTimes, ordno) == "")
              {
                RetryTimes.Add(ordno, "0");
              }

              if (GetOrderValuesByKey(RetryTimes, ordno) != "")
              {
                string b = GetOrderValuesByKey(RetryTimes, ordno);
                b = Convert.ToString(Convert.ToInt16(b) + 1);
                if (b == "200") { return; }
                RetryTimes[ordno] = b;
              }

              Thread.Sleep(1);
              MsgProcess.PacketOrderQueue.Enqueue(rData);
            }
            FDataComingWaitHandle.Set();
          }
          return;
        }
      }
      else if (ordtype.Trim() == "UPD")//預約改價量
      {
        if (code.Trim() == "0000" || code.Trim() == "9999")
        {
          if (sp != "N")
          {
            ordno = ordno + " " + lno + "組";
          }
          DataRow[] MidDataRow = mDtReports.Select("ordno = '" + ordno + "'", "ordtime desc,ordno desc");

          // A positive qty on UPD is a quantity reduction. The qty is added to cancelqty (0 + 2
          // gives "2"). For user type "F" with an order number not starting with 'u' or 'v' it is
          // also taken from ordqty (5 - 2 gives "3").
          if (Convert.ToInt16(qty) > 0)  //表口數>0時是預約改量
          {
            if (MidDataRow.Length > 0)
            {
              MidDataRow[0]["cancelqty"] = Convert.ToString(Convert.ToInt16(MidDataRow[0]["cancelqty"]) + Convert.ToInt16(qty));

              #region
              //直銷是以刪除舊單的方式做改量,因此它修改的效果會反應出來是,舊單刪除成功,出現新單成功,也就是說舊單的數量會增加,
              //但是專銷是直接修改既有單,因此這邊會顯示錯誤.在委託書時,會顯示舊數量有需在減一遍,不然會有增加的感覺
              if (ClientLogin.CurrentClientLogin.UserType == "F" && ordno.Substring(0, 1)[0] != 'u' && ordno.Substring(0, 1)[0] != 'v')  //3::是直協委託,不會有OMS的現象
              {
                MidDataRow[0]["ordqty"] = Convert.ToString(Convert.ToInt16(MidDataRow[0]["ordqty"]) - Convert.ToInt16(qty));
              }
              #endregion
              return;
            }
            else
            {
              lock (MsgProcess.PacketOrderQueue.SyncRoot)
              {
                Thread.Sleep(1);
                MsgProcess.PacketOrderQueue.Enqueue(rData);
              }
              FDataComingWaitHandle.Set();
            }
          }
          else  //表口數=0時是預約改價
          {
            // A qty of 0 on UPD is a price change, applied only for user type "F". A price that
            // normalises to 0 shows the order as MKT. A status that held a price-change error is
            // reset to accepted when nothing has filled, otherwise to partially filled.
            if (MidDataRow.Length > 0)
            {
              #region
              if (ClientLogin.CurrentClientLogin.UserType == "F")  //3::是直協委託,會有改價錯誤的現象
              {
                //下預約改價單將會被執行,但因為該單很容易有成交狀況,如鎖定後被帶成交(因爲有成交狀況所以會成交出來);當然如果沒有成交的,一定要改價成功.
                string ll = StringToFlot(trdprc, comno);
                MidDataRow[0]["ordprice"] = ll;
                if (Convert.ToDouble(ll) == 0)
                {
                  //當改價的輸入值是"0"時則顯示"市價"
                  MidDataRow[0]["ordtype"] = "MKT";
                }

                if (MidDataRow[0]["status"].ToString().IndexOf("改價錯誤:") >= 0)
                {
                  string a = MidDataRow[0]["fillqty"].ToString();
                  if (Convert.ToInt16(a) == 0)
                  {
                    MidDataRow[0]["status"] = "委託成功";
                    return;
                  }
                  else
                  {
                    MidDataRow[0]["status"] = "部分成交";
                    return;
                  }
                }
              }
              #endregion
            }
            else
            {
              lock (MsgProcess.PacketOrderQueue.SyncRoot)
              {
                Thread.Sleep(1);
                MsgProcess.PacketOrderQueue.Enqueue(rData);
              }
              FDataComingWaitHandle.Set();
            }
          }

          return;
        }
      }

      // Failure handling is reached by any report that no success branch returned from. The code
      // is mapped the same way, and the spread suffix is added here for every ordtype.
      if (ordtype == "1")
      {
        ordtype = "MKT";
      }
      else if (ordtype == "2")
      {
        ordtype = "LMT";
      }

      if (sp != "N")
      {
        ordno = ordno + " " + lno + "組";
      }

      string tmpOType = "委託失敗";
      switch (ordtype)
      {
        case "UPD":
          tmpOType = "改量(價)失敗";
          break;
        case "CXL":
          tmpOType = "刪單失敗";
          break;
        default:
          tmpOType = "委託失敗";
          break;
      }

      // When no row exists, a failed change or cancel is dropped, because there is no order to
      // attach it to. Any other failure is stored as a new row whose status is the failure label
      // followed by ErrCode_Fun's text for the code.
      DataRow[] MidDataRow1 = mDtReports.Select("ordno = '" + ordno + "'", "ordtime desc,ordno desc");
      if (MidDataRow1.Length == 0)
      {
        if (ordtype == "UPD" || ordtype == "CXL") { return; }
        #region
        DataRow dr = mDtReports.NewRow();

        dr["del"] = "";
        dr["upd"] = "";
        dr["ordno"] = (ordno);
        dr["symbol"] = (comno);
        dr["comym"] = (comym);
        dr["cp"] = (cp);
        dr["stkprice"] = StringToFlot(STKPrice, comno);
        dr["ordtype"] = (ordtype);
        dr["ps"] = (ps);
        dr["Showps"] = (str1);
        dr["Oordqty"] = Convert.ToInt16(qty).ToString();
        dr["ordprice"] = StringToFlot(trdprc, comno);
        dr["fillprice"] = ("--");
        dr["status"] = tmpOType + ErrObj.ErrCode_Fun(code);
        dr["cancelqty"] = ("0");
        dr["fillqty"] = ("0");
        dr["showordtime"] = (odrdt);
        dr["tprice"] = StringToFlot(TPrice, comno);
        dr["actno"] = (actno);
        dr["notdel"] = ("False");
        dr["AllPrice"] = ("0");
        dr["ordqty"] = Convert.ToInt16(qty).ToString();
        dr["ordtime"] = (orderTime);
        dr["company"] = (company);
        dr["exh"] = (exh);

        mDtReports.Rows.Add(dr);

        #endregion
        return;
      }
      else
      {
        if (ordtype.Trim() == "UPD")
        {
          // Code "8826" on a change of a fully filled order gets its own wording. A qty of 0 means
          // a price change and any other qty a quantity change.
          if (code == "8826" && MidDataRow1[0]["status"].ToString() == "完全成交")
          {
            //失敗回報:完全成交,無法改量
            if (Convert.ToInt16(qty) == 0)
            {
              MidDataRow1[0]["status"] = "委託已完全成交,無法改價";
            }
            else
            {
              MidDataRow1[0]["status"] = "委託已完全成交,無法改量";
            }
          }
          else
          {
            if (Convert.ToInt16(qty) == 0)
            {
              MidDataRow1[0]["status"] = "改價錯誤" + ErrObj.ErrCode_Fun(code);  //改價
            }
            else
            {
              MidDataRow1[0]["status"] = "改量錯誤" + ErrObj.ErrCode_Fun(code);  //改量
            }
          }
        }
        else
        {
          // These four codes also clear the action markers and zero the remaining quantity. Other
          // failure codes only rewrite the status.
          if (code == "8826" || code == "P203" || code == "9975" || code == "P209")
          {
            MidDataRow1[0]["status"] = tmpOType + ErrObj.ErrCode_Fun(code);
            MidDataRow1[0]["del"] = "";
            MidDataRow1[0]["upd"] = "";
            MidDataRow1[0]["ordqty"] = "0";
          }
          else
          {
            MidDataRow1[0]["status"] = tmpOType + ErrObj.ErrCode_Fun(code);
          }
        }

        return;
      }
    }
    #endregion

    #region 日誌檔
    //日誌檔
    private void WriteLogFile(string input)
    {
      // Adds one line with the time as HH:mm:ss plus milliseconds padded to three digits, so 7 ms
      // reads ".007". Nothing goes to disk until timer3 fires.
      try
      {
        string str;
        str = System.DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
        WriteLogFileStr = WriteLogFileStr + System.DateTime.Now.ToString("HH:mm:ss") + "." + str + " " + input + "\r\n";
      }
      catch (Exception ex)
      { }
    }
    #endregion

    #region 定時存日誌檔timer3_Elapsed
    /// <summary>
    /// Once a minute, adds the buffered text to the end of .\logs\M_log{yyyyMMdd}.txt in Big5
    /// encoding and then empties the buffer. The file is opened with OpenOrCreate and the stream is
    /// moved to its end so earlier content is kept. If the write fails, for example because the
    /// logs folder does not exist, a message box shows the error and the buffer is kept for the
    /// next tick.
    /// </summary>
    private void timer3_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      if (!timer3Flag)
      {
        timer3Flag = true;
        try
        {
          if (WriteLogFileStr != "")
          {
            FileStream fs = new FileStream(".\\logs\\M_log" + DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
            StreamWriter writer = new StreamWriter(fs, System.Text.Encoding.GetEncoding("Big5"));
            writer.BaseStream.Seek(0, SeekOrigin.End);
            writer.Write(WriteLogFileStr);
            writer.Flush();
            writer.Close();
            WriteLogFileStr = "";
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
          timer3Flag = false;
        }
        timer3Flag = false;
      }
    }
    #endregion

    #region 日誌檔-WriteLogFile_New
    /// <summary>
    /// Static version of WriteLogFile that fills WriteLogFile_NewStr, so the static methods can
    /// log; timer2 writes that buffer to disk.
    /// </summary>
    private static void WriteLogFile_New(string input)
    {
      try
      {
        string str;
        str = System.DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
        WriteLogFile_NewStr = WriteLogFile_NewStr + System.DateTime.Now.ToString("HH:mm:ss") + "." + str + " " + input + "\r\n";
      }
      catch (Exception)
      { }
    }
    #endregion

    #region 定時存日誌檔timer2_Elapsed
    /// <summary>
    /// Same flush as timer3_Elapsed, but for the static buffer and into the M_log_New file of the
    /// day.
    /// </summary>
    private void timer2_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      if (!timer2Flag)
      {
        timer2Flag = true;
        try
        {
          if (WriteLogFile_NewStr != "")
          {
            FileStream fs = new FileStream(".\\logs\\M_log_New" + DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
            StreamWriter writer = new StreamWriter(fs, System.Text.Encoding.GetEncoding("Big5"));
            writer.BaseStream.Seek(0, SeekOrigin.End);
            writer.Write(WriteLogFile_NewStr);
            writer.Flush();
            writer.Close();
            WriteLogFile_NewStr = "";
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
          timer2Flag = false;
        }
        timer2Flag = false;
      }
    }

    /// <summary>
    /// Non-generic queue of '#'-separated report strings. Every producer and the consumer lock its
    /// SyncRoot before they touch it.
    /// </summary>
    public static Queue PacketOrderQueue = new Queue();

    public static string DoFlag = "0";
    /// <summary>
    /// Keys are full E4 order numbers already applied as fills. It is static, so it holds entries
    /// across instances until ClearE4HT empties it.
    /// </summary>
    private static Hashtable E4HT = new Hashtable();  //儲存E4的Hashtable
    private static string WriteLogFile_NewStr = "";
    #endregion
	}
}
