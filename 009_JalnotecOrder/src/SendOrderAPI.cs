/*
 * Takes futures and options orders from the screen and sends them either as '|'-separated,
 * '$'-terminated packets over a TCP socket or as HTTP posts made by order objects to web pages
 * under msendURL. The SendOrder overloads only queue a TradeOrderInfo and signal worker3. worker3
 * fills the per-order fields and routes each order to sendOrderTIM, sendOrderOPT or sendOrderGL.
 * When the user holds the speedy right, timer1 keeps the socket connected and logged in. Socket
 * replies flow from ReceiveCallback to DecodeMessage, worker2, reply888Procecss and worker4, which
 * hands MsgReport objects to the message processors, while worker1 posts a signed log of each
 * socket packet. Cancel requests build XML batches from rows of dtReports, and timer3 flushes the
 * in-memory log once a minute.
 */
using System;
using System.Threading;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using C1.Win.C1FlexGrid;
using System.ComponentModel;
using Microsoft.VisualBasic;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using System.Xml.Xsl;
using DALREBEX.GALDELOR;
namespace Jalnotec.Order
{
    /// <summary>
    /// The constructor needs ClientLogin.CurrentClientLogin to be set already. Many of its statics
    /// (queues, wait handles, POrdnoList) belong to the class rather than the instance, so a second
    /// instance shares them and replaces the wait handles.
    /// </summary>
    public class SendOrderAPI
    {
        #region 事件
        public delegate void ClickChangeHandler2();
        /// <summary>
        /// Declared for subscribers; the members below raise the other events and none of them
        /// raises this one.
        /// </summary>
        public event ClickChangeHandler2 SendOrderEvent;

        public delegate void SEQ_NO_Handler(string SEQNO, string Ordno);
        /// <summary>
        /// sendOrderGL raises this with BeginInvoke after a successful GL order (rtn "1"). It
        /// passes the sequence number captured before sending and the order number the server
        /// returned, so a caller can pair its own SEQ_NO with the new order.
        /// </summary>
        public event SEQ_NO_Handler SEQ_NO_Event;

        public delegate void Redraw(bool Doit);
        /// <summary>
        /// worker2 invokes this asynchronously with false when a type "12" frame arrives and with
        /// true on a type "13" frame.
        /// </summary>
        public event Redraw Redraw_Event;

        /// <summary>
        /// Raised under the same conditions as Redraw_Event, but synchronously on worker2's thread,
        /// so a slow handler delays parsing of later socket frames.
        /// </summary>
        public event Redraw Flash10Redraw_Event;

        public delegate void SpeedyConnectSuccess();
        /// <summary>
        /// timer1_Elapsed raises this only after StartClient returns true, just before the login
        /// packet is sent.
        /// </summary>
        public event SpeedyConnectSuccess SpeedyConnectSuccessEvent;

        public delegate void SpeedyConnectFail();
        /// <summary>
        /// timer1_Elapsed raises this each time it finds the socket missing or disconnected, and
        /// again if the reconnect attempt fails, so one failed tick can raise it twice.
        /// </summary>
        public event SpeedyConnectFail SpeedyConnectFailEvent;

        public delegate void callRequestHandler(Jalnotec.Client.ReportClient.RequestType requsetType, object data);
        /// <summary>
        /// worker4 and worker5 raise this once per processed report, through BeginInvoke, with
        /// RequestType.Report and the MsgReport itself as data.
        /// </summary>
        public event callRequestHandler callRequestEvent;

        #endregion

        /// <summary>
        /// XmlGLWeb and XmlGLWeb2 are two separate documents parsed from the same GL order XML, and
        /// both go to FuturecomymChk.InitLoadXml2. XmlFbmcob and XmlFbmrfo are replaced in the
        /// constructor by the caller's own documents.
        /// </summary>
        XmlDocument XmlFbmcob = new XmlDocument(), XmlFbmrfo = new XmlDocument(), XmlGLWeb = new XmlDocument(), XmlGLWeb2 = new System.Xml.XmlDocument();

        /// <summary>
        /// Loaded in the constructor from Data\fbmcobkind_AP.xsl under the executable directory. A
        /// load failure is only logged.
        /// </summary>
        XslCompiledTransform XslGLWeb = new XslCompiledTransform();

        /// <summary>
        /// The caller's report table, kept by reference. Every cancel path searches it with
        /// DataTable.Select on columns such as ordno, cp, exh, Del, status and actno.
        /// </summary>
        System.Data.DataTable dtReports;
        /// <summary>
        /// Base address prepended to every web page this class posts to: calog.aspx,
        /// processGLOrderAll.aspx, ProcessTIMOrderAll.aspx and processOptOrderAll.aspx.
        /// </summary>
        string msendURL;
        /// <summary>
        /// Set by worker3 for each order to "TIM", "OPT" or "GL", and read immediately to pick the
        /// send method.
        /// </summary>
        string SelectedTab;
        /// <summary>
        /// The constructor sets this static to "Speedy" when the user holds the SpeedyOrder right
        /// and to "Tandem" otherwise, so the last constructed instance decides its value.
        /// </summary>
        public static string SendOrderTIMFlag = "Tandem";

        //api
        public int FS_FLAG_DETACHMSG = 0x4000;
        /// <summary>
        /// The sign calls in this class always OR together FS_FLAG_CERT_ATTACHALL,
        /// FSCAPI_FLAG_SELCERT_CHECKVALID and FSCAPI_FLAG_SELCERT_AUTO as the flags argument.
        /// </summary>
        public int FSCAPI_FLAG_SELCERT_AUTO = 0x2;
        public int FSCAPI_FLAG_SELCERT_AFTER = 0x4;
        public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x10;
        public int FSCAPI_FLAG_SELCERT_MANUAL = 0x1;
        public int FS_FLAG_CERT_ATTACHALL = 0x200;
        /// <summary>
        /// The subject and CN together form the certificate selector passed to FSCAPISign. The
        /// constructor picks the subject; CA_Check_Even2t rewrites the CN for the account whose
        /// orders are being cancelled.
        /// </summary>
        public string PRF_CA_SUBJECT = "";
        public string PRF_CA_CN = "";
        public string PRF_CA_FLAG = "";

        public string PRF_USER_CA_FLAG = "";

        /// <summary>
        /// Supplies the price-fraction code (minprc2) per symbol. The GL send and cancel paths use
        /// it to split a price into a whole part and a fractional part.
        /// </summary>
        clsFuturecomymChk FuturecomymChk = new clsFuturecomymChk();
        /// <summary>
        /// Per-order scratch fields. worker3 writes them just before calling a send method, and the
        /// send methods read them instead of taking parameters, so they always describe the order
        /// worker3 is currently handling.
        /// </summary>
        string utprice = "", comno = "", comym = "", OrderQty = "", NameTemp = "", NewOrderTemp = "", dt = "", opensTemp = "";
        /// <summary>
        /// Filled from CurrentClientLogin in the constructor. worker3 overwrites mACTNO and
        /// mCompany with each order's values, and the cancel paths overwrite mUK for the account
        /// being cancelled, so later calls see whatever value was set last.
        /// </summary>
        string mUK, mIDNO, mACTNO, mUserName, mCompany;
        /// <summary>
        /// Sequence number of the order being sent. sendOrderGL copies it before the blocking send
        /// so the SEQ_NO_Event reports the right value.
        /// </summary>
        string SEQ = "0";
        public static ClientLogin CurrentClientLogin = null;
        string m_OMS_IP = "";
        int m_OMS_PORT = 0;
        /// <summary>
        /// The account and password from the constructor go into the login packet
        /// "1|account|password|actno|$" that timer1_Elapsed sends after each successful connect.
        /// </summary>
        string m_OMS_Account = "";
        string m_OMS_PWD = "";
        public DataTable OMSReports;
        public DataTable E4dtReports;
        /// <summary>
        /// Static copy of the socket logon account. It is the second field of every new-order
        /// packet built by sendOrderTIM and sendOrderOPT.
        /// </summary>
        public static string FLogonID = "";

        /// <summary>
        /// Static flag that timer1_Elapsed sets after each connect attempt or disconnect, for other
        /// code to read.
        /// </summary>
        public static bool IsSpeedyConnected = false;

        /// <summary>
        /// Strings of the form "packet,market,actno,company". worker1 drains them and CASendMQ
        /// splits them on commas, so the packet part must not itself contain a comma or the later
        /// fields shift.
        /// </summary>
        public static Queue PacketCAQueue = new Queue();

        /// <summary>
        /// MsgReport objects built by reply888Procecss and consumed by worker4. Both sides lock
        /// SyncRoot around Enqueue and Dequeue.
        /// </summary>
        public static Queue MSGQueue = new Queue();
        /// <summary>
        /// Drained by backgroundWorker5_DoWork, which hands each report only to
        /// MsgProcess.AnalyzeData_New.
        /// </summary>
        public static Queue MSGQueue2 = new Queue();

        public static Queue PacketOMSQueue = new Queue();

        public static Queue AllCancelQueue = new Queue();

        /// <summary>
        /// timer1 drives connecting and logging in on the socket and starts only through
        /// SpeedyConnect. timer3 flushes the log buffer to disk every minute from construction
        /// onward.
        /// </summary>
        System.Timers.Timer timer1;
        System.Timers.Timer timer3;

        BackgroundWorker backgroundWorker1;

        BackgroundWorker backgroundWorker2;
        BackgroundWorker backgroundWorker3;

        BackgroundWorker backgroundWorker4;
        BackgroundWorker backgroundWorker5;

        /// <summary>
        /// TradeOrderInfo items added by the SendOrder overloads under SyncRoot and drained by
        /// worker3, so orders leave in the order they were queued.
        /// </summary>
        public static Queue SendOrderQue = new Queue();

        public int CAErrorCode = 0;
        /// <summary>
        /// Thread running TraceOrder for the cancel-all methods. Each call starts a new thread and
        /// overwrites this reference.
        /// </summary>
        Thread thdTemp;
        /// <summary>
        /// "N" makes the constructor treat the certificate check as passed whatever the probe
        /// results were; a missing value is treated as "Y".
        /// </summary>
        string CheckCAStr = "Y";
        /// <summary>
        /// Maps a QuotationBoard to the commodity ID used in orders. It is built from
        /// WorldFutureList.xml.
        /// </summary>
        FenrenoSwitch fenrenoSwitch;
        /// <summary>
        /// Quotation board of the order being sent. sendOrderTIM reads its spread key and
        /// sendOrderOPT its strike and call/put byte.
        /// </summary>
        QuotationBoard qbTemp;

        /// <summary>
        /// A snapshot of one order request as queued by SendOrder. qb holds a clone of the caller's
        /// board, so later changes on screen do not alter a queued order.
        /// </summary>
        [Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct TradeOrderInfo
        {
            public QuotationBoard qb;
            public string Name;
            public string Qty;
            public string Opens;
            public string NewOrder;
            public string dtOver;
            public string actno;
            public string Company;
            public string SEQ_NO;
        }

        /// <summary>
        /// Gate checked by every SendOrder overload and by the cancel-all and cancel-by-key
        /// methods. It is true when one of the three certificate probes in the constructor
        /// succeeded or CheckCA is "N".
        /// </summary>
        public bool CACheck = false;

        /// <summary>
        /// In sendOrderTIM, a futures order goes over the socket only when
        /// GetOrderValuesByKey(comno) returns a non-empty string; otherwise it is posted over HTTP.
        /// </summary>
        SpeedyOrder OrderCHK = new SpeedyOrder();
        #region Rensaren
        /// <summary>
        /// Reused by CASendServerDB for each log entry. RemoveAll clears the previous entry before
        /// the new XML is parsed.
        /// </summary>
        XmlDocument MQxmldocT = new XmlDocument();
        /// <summary>
        /// The socket connection; its Handler is the Socket every send and receive uses. Sending
        /// while Handler is null throws, and the OMS_* helpers catch and log that.
        /// </summary>
        SocketObject gClient = new SocketObject();

        /// <summary>
        /// Holds a received chunk that did not end with '$' until DecodeMessage gets a chunk that
        /// does, so a frame split across two reads is joined back together.
        /// </summary>
        private string ErrStr = "";

        /// <summary>
        /// Complete '$'-separated frames from DecodeMessage, consumed by worker2. Both sides lock
        /// the queue object itself.
        /// </summary>
        Queue PacketOrderTCPQueue = new Queue();

        /// <summary>
        /// Keeps the most recent string taken from PacketCAQueue.
        /// </summary>
        public static string strCA = "";

        private static ManualResetEvent connectDone = new ManualResetEvent(false);
        private static ManualResetEvent connectDone2 = new ManualResetEvent(false);
        private static ManualResetEvent sendDone = new ManualResetEvent(false);
        private static ManualResetEvent receiveDone = new ManualResetEvent(false);

        /// <summary>
        /// Signalled by SendOrder so worker3 wakes at once instead of waiting out its 300 ms poll.
        /// </summary>
        private static AutoResetEvent FDataComingWaitHandle;

        /// <summary>
        /// Signalled by DecodeMessage after each frame is queued, and waited on by worker2.
        /// </summary>
        private static AutoResetEvent OMSDataComingWaitHandle;

        /// <summary>
        /// Signalled by reply888Procecss after each report is queued, and waited on by worker4.
        /// </summary>
        private static AutoResetEvent OMS888DataComingWaitHandle;

        /// <summary>
        /// The comma-separated order numbers for TraceOrder. It is passed through a static because
        /// ThreadStart takes no arguments, so two cancels started close together can overwrite each
        /// other's list.
        /// </summary>
        private static string POrdnoList = "";

        /// <summary>
        /// Order matters here. The GL XML and login identity load first, then the certificate
        /// probe, then the wait handles, then the socket workers, the XML and XSL setup, worker3,
        /// and finally the timers.
        /// </summary>
        public SendOrderAPI(ref DataTable tableReports, string sendURL, XmlDocument FutureXML, XmlDocument OptXML, XmlDocument GLXML, string OMS_IP, int OMS_PORT, string OMS_Account, string OMS_PWD, string actno)
        {
            XmlDocument GLXMLTemp = new XmlDocument();
            // With no GL XML from the caller, it is loaded from the FutureGLOrderXMLPath app
            // setting. Either way both XmlGLWeb copies are parsed from OuterXml, so they are
            // independent of the source document and of each other.
            if (GLXML == null)
            {
                WriteLogFile("GLXML = NULL,程式自行下載!");
                string GLUrl = System.Configuration.ConfigurationManager.AppSettings["FutureGLOrderXMLPath"];
                GLXMLTemp.Load(GLUrl);
                this.XmlGLWeb.LoadXml(GLXMLTemp.OuterXml);
                this.XmlGLWeb2.LoadXml(GLXMLTemp.OuterXml);
            }
            else
            {
                XmlGLWeb.LoadXml(GLXML.OuterXml);
                XmlGLWeb2.LoadXml(GLXML.OuterXml);
            }
            // Turns off, for the whole process, WinForms' check on touching controls from non-UI
            // threads. The workers and System.Timers callbacks here run on pool threads and raise
            // events and message boxes from there.
            Control.CheckForIllegalCrossThreadCalls = false;
            WriteLogFile("SendOrderAPI_Begin");
            // Snapshot of the logged-in identity. The overload of SendOrder that takes SEQ_NO
            // refreshes these fields before queueing.
            mUK = ClientLogin.CurrentClientLogin.xmlUK;
            mIDNO = ClientLogin.CurrentClientLogin.IDNO;
            mACTNO = ClientLogin.CurrentClientLogin.Actno;
            mUserName = ClientLogin.CurrentClientLogin.xmlUserName;
            mCompany = ClientLogin.CurrentClientLogin.xmlCOMPANY;
            // Reading CheckCA may throw; the fallback "Y" keeps the certificate check enforced.
            try
            {
                CheckCAStr = ClientLogin.CurrentClientLogin.CheckCA;
            }
            catch (Exception ex)
            {
                CheckCAStr = "Y";
                WriteLogFile("CheckCA is error : " + ex.ToString());
            }
            WriteLogFile("CheckCAStr = " + CheckCAStr);
            // Psc is later replaced by new instances in CASendMQ and in the GL cancel batches, so
            // this first instance is only used until one of those runs.
            Psc = new FSCAPIATLLib.KENCAPIClass();
            Psc.SetCodePage(950);

            // UCMaster & APP favor CA Check
            this.PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=OBBERA-CA\nOU=OBBERA\n";
            this.PRF_CA_CN = "CN = TW" + mIDNO + " Obbera";
            string TempStr = this.PRF_CA_SUBJECT + this.PRF_CA_CN;
            // Each probe signs the literal text "CHECK" with a subject-plus-CN selector and looks
            // only at GetErrorCode. A later probe runs only when the one before it failed, so the
            // PRF fields end up holding the first pair that worked, or the third pair when none
            // did.
            Psc.FSCAPISign("CHECK", TempStr, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
            if (Psc.GetErrorCode() != 0)
            {
                this.PRF_CA_SUBJECT = "C=TW\nO=TaiOne International Ltd.\nOU=eLeader Global Class3 CA\nOU=OBBERA\n";
                this.PRF_CA_CN = "CN = TW" + mIDNO + " Obbera";
                TempStr = this.PRF_CA_SUBJECT + this.PRF_CA_CN;
                Psc.FSCAPISign("CHECK", TempStr, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
            }
            if (Psc.GetErrorCode() != 0)
            {
                this.PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n";
                // The third subject pairs with a CN of just the ID number, while the first two
                // wrap it with a prefix and suffix. CA_Check_Even2t repeats this choice by
                // comparing against the third subject string.
                this.PRF_CA_CN = "CN = " + mIDNO;
                TempStr = this.PRF_CA_SUBJECT + this.PRF_CA_CN;
                Psc.FSCAPISign("CHECK", TempStr, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
            }
            // Any non-zero code from the last probe that ran means no usable certificate was
            // found, and every order and cancel entry point will refuse.
            if (Psc.GetErrorCode() != 0)
            {
                CACheck = false;
            }
            else
            {
                CACheck = true;
            }
            if (CheckCAStr == "N")
            {
                CACheck = true;
            }

            // The handles must exist before the workers start, because worker2, worker4 and
            // worker3 call WaitOne on them at once. They are static, so a new instance replaces
            // the handles that earlier workers wait on.
            OMSDataComingWaitHandle = new AutoResetEvent(false);
            OMS888DataComingWaitHandle = new AutoResetEvent(false);
            FDataComingWaitHandle = new AutoResetEvent(false);
            // Only users with the SpeedyOrder right get the socket path. Without it none of
            // workers 1, 2 and 4 start, and the socket-reply events are never raised.
            if (Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.SpeedyOrder) != Jalnotec.Client.ClientLogin.SpecFuncRightLevel.none)
            {
                SendOrderTIMFlag = "Speedy";

                m_OMS_IP = OMS_IP;
                m_OMS_PORT = OMS_PORT;
                m_OMS_Account = OMS_Account;
                m_OMS_PWD = OMS_PWD;
                WriteLogFile(OMS_IP);
                WriteLogFile(OMS_PORT.ToString());
                WriteLogFile(OMS_Account.ToString());
                // The password is written to the log as asterisks; the real value goes only into
                // the login packet.
                WriteLogFile("********");
                WriteLogFile(mACTNO.ToString());
                FLogonID = OMS_Account;
                // worker1 posts a signed log of each socket packet queued in PacketCAQueue,
                // polling every five seconds.
                backgroundWorker1 = new BackgroundWorker();
                backgroundWorker1.WorkerSupportsCancellation = true;
                backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
                backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
                backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);

                if (!this.backgroundWorker1.IsBusy)
                    this.backgroundWorker1.RunWorkerAsync();

                // worker2 parses frames from the socket and dispatches them by type.
                backgroundWorker2 = new BackgroundWorker();
                backgroundWorker2.WorkerSupportsCancellation = true;
                backgroundWorker2.DoWork += new DoWorkEventHandler(this.backgroundWorker2_DoWork);
                backgroundWorker2.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
                backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);

                if (!this.backgroundWorker2.IsBusy)
                    this.backgroundWorker2.RunWorkerAsync();

                // worker4 feeds reports converted from socket replies to the message processors.
                backgroundWorker4 = new BackgroundWorker();
                backgroundWorker4.WorkerSupportsCancellation = true;
                backgroundWorker4.DoWork += new DoWorkEventHandler(this.backgroundWorker4_DoWork);
                backgroundWorker4.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker4_ProgressChanged);
                backgroundWorker4.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker4_RunWorkerCompleted);

                if (!this.backgroundWorker4.IsBusy)
                    this.backgroundWorker4.RunWorkerAsync();
            }
            else
            {
                SendOrderTIMFlag = "Tandem";
            }

            #endregion
            // These are assigned after the speedy workers start. The workers do nothing until data
            // arrives, so nothing reads msendURL or dtReports before this point.
            msendURL = sendURL;
            XmlFbmcob = FutureXML;
            XmlFbmrfo = OptXML;
            dtReports = tableReports;

            fenrenoSwitch = new FenrenoSwitch("WorldFutureList.xml");
            // The path's backslashes are turned into forward slashes before Load; a missing file
            // only produces a log line.
            string XslFilePath = Jalnotec.Common.AppSets.ExecuteDirectory + @"\Data\fbmcobkind_AP.xsl";
            try
            {
                XslFilePath = XslFilePath.Replace("\\", "/");
                XslGLWeb.Load(XslFilePath);
            }
            catch (Exception ex)
            {
                WriteLogFile("Err!" + ex.ToString());
            } 

            FuturecomymChk.InitLoadXml2(XmlGLWeb, XmlGLWeb2);

            // worker3 starts for every user, because both the socket and HTTP routes begin with
            // the SendOrderQue it drains.
            backgroundWorker3 = new BackgroundWorker();
            backgroundWorker3.WorkerSupportsCancellation = true;
            backgroundWorker3.DoWork += new DoWorkEventHandler(this.backgroundWorker3_DoWork);
            backgroundWorker3.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker3_ProgressChanged);
            backgroundWorker3.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker3_RunWorkerCompleted);

            if (!this.backgroundWorker3.IsBusy)
                this.backgroundWorker3.RunWorkerAsync();

            // The first tick comes one second after SpeedyConnect; after any reconnect attempt
            // timer1_Elapsed raises the interval to five seconds.
            timer1 = new System.Timers.Timer();
            this.timer1.Interval = 1000;
            this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();

            timer3 = new System.Timers.Timer();
            // Flushes WriteLogFileStr to the daily log file every 60 000 ms, and it runs whether
            // or not the socket path is enabled.
            this.timer3.Interval = 60000;
            this.timer3.Elapsed += new System.Timers.ElapsedEventHandler(this.timer3_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timer3)).EndInit();
            timer3.Start();
            WriteLogFile("SendOrderAPI_END");
        }

        /// <summary>
        /// Sends a caller-built packet as ASCII on the socket and queues the same text for the
        /// signed log, tagged TX_ALL. A null Handler throws to the caller, because nothing here
        /// catches it.
        /// </summary>
        public void UCMandateRensarenOrder(string OrderInfo)
        {
            byte[] send = Encoding.ASCII.GetBytes(OrderInfo);
            gClient.Handler.BeginSend(send, 0, send.Length, 0,
                    new AsyncCallback(SendCallback1), gClient.Handler);
            PacketCAQueue.Enqueue(OrderInfo + ",TX_ALL," + mACTNO + "," + mCompany);
        }

        //墜列CA排隊
        private void CASendMQ(string OrderStr, BackgroundWorker bk)
        {
            // The input is "packet,market,actno,company": index 0 is the packet and becomes both
            // the signed text and the content element, 1 the market, 2 the account and 3 the
            // company. A string with fewer than four comma fields throws IndexOutOfRangeException,
            // which worker1 logs.
            strCA = OrderStr;
            string[] OrderArray;
            OrderArray = OrderStr.Split(',');
            string TempStr = PRF_CA_SUBJECT + PRF_CA_CN;
            // A new component instance is made for each entry, and PRF_CA_SUBJECT and PRF_CA_CN
            // choose the certificate.
            Psc = new FSCAPIATLLib.KENCAPIClass();
            Psc.SetCodePage(950);
            string Sign = Psc.FSCAPISign(OrderArray[0], TempStr, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
            // The fields are concatenated into the XML without escaping, so a '<' or '&' in the
            // packet or account makes LoadXml in CASendServerDB throw, and worker1 logs that entry
            // as an error.
            string CAStr = "" +
                "<root>" +
                "<ca>" +
                "<UK>" + mUK + "</UK>" +
                "<channel>OMSProcess</channel>" +
                "<rectime>" + System.DateTime.Now.ToString(@"HH:mm:ss.fff") + "</rectime>" +
                "<vip>" + ClientLogin.CurrentClientLogin.UserIP + "</vip>" +
                "<actno>" + OrderArray[2] + "</actno>" +
                "<company>" + OrderArray[3] + "</company>" +
                "<market>" + OrderArray[1] + "</market>" +
                "<content>" + OrderArray[0] + "</content>" +
                "<sign>" + Sign + "</sign>" +
                "<logdt>" + System.DateTime.Now.ToString(@"yyyy/MM/dd HH:mm:ss") + "</logdt>" +
                "</ca></root>";

            // Runs on worker1's thread and blocks for the whole HTTP round trip, so a slow server
            // holds up later log entries.
            CASendServerDB(CAStr, bk);
        }

        private void CASendServerDB(string CAStr, BackgroundWorker bk)
        {
            // Parsing with LoadXml rejects malformed XML before anything is posted.
            MQxmldocT.RemoveAll();
            MQxmldocT.LoadXml(CAStr);
            MQxmldocT.DocumentElement.SelectNodes("//ca");
            // The UK goes in the query string and the XML in the POST body.
            string URL1 = msendURL + "/IBQry/calog.aspx?UK=" + this.mUK + "&app=SpeedyVIP";
            HttpWebRequest HttpWReq1 = (HttpWebRequest)WebRequest.Create(URL1);
            HttpWReq1.Method = "POST";
            // StreamWriter writes UTF-8 without a byte-order mark by default, so the UTF-8 byte
            // count from GetStartStringByByte equals the bytes written. For example "A刪" counts 1
            // + 3 = 4.
            HttpWReq1.ContentLength = GetStartStringByByte(CAStr);

            StreamWriter SW1 = new StreamWriter(HttpWReq1.GetRequestStream());
            SW1.Write(CAStr.ToString());
            SW1.Close();
            // The response is read fully in 1024-character chunks and then dropped; only a thrown
            // exception signals failure.
            WebResponse HttpWResp1 = HttpWReq1.GetResponse();
            Stream MyResponseStream1 = HttpWResp1.GetResponseStream();
            Encoding ResultEncoding1 = Encoding.GetEncoding("utf-8");
            StreamReader Reader1 = new StreamReader(MyResponseStream1, ResultEncoding1);
            char[] cbuffer1 = new char[1024];
            int count1 = Reader1.Read(cbuffer1, 0, 1024);
            string Msg1 = null;
            string ResultStr1 = "";
            while (count1 > 0)
            {
                Msg1 = new string(cbuffer1, 0, count1);
                ResultStr1 += Msg1;
                count1 = Reader1.Read(cbuffer1, 0, 1024);
            }
            Reader1.Close();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker1 = (BackgroundWorker)sender;
            // Runs until SendOrderAPI_Close calls CancelAsync. Because of the five-second sleep, a
            // cancel takes effect only after the current sleep ends.
            while (!worker1.CancellationPending)
            {
                if (PacketCAQueue.Count != 0)
                {
                    string DataTemp = "";
                    // Takes at most the entries present at the start of the pass, so packets
                    // queued during the pass wait for the next one. Each entry has its own try, so
                    // one failed post does not drop the rest.
                    int MaxTime = PacketCAQueue.Count;
                    for (int K = 0; K < MaxTime; K++)
                    {
                        if (PacketCAQueue.Count > 0)
                        {
                            DataTemp = (string)PacketCAQueue.Dequeue();
                            try
                            {
                                CASendMQ(DataTemp, worker1);
                            }
                            catch (Exception ex)
                            {
                                WriteLogFile("BG Err!" + ex.ToString());
                            }
                        }
                    }
                }
                // Log posts therefore trail the orders by up to about five seconds plus posting
                // time.
                System.Threading.Thread.Sleep(5000);
            }
            if (worker1.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker1 = (BackgroundWorker)sender;
            while (!worker1.CancellationPending)
            {
                try
                {
                    #region OMSHand
                    // When the queue is empty, the worker waits up to 300 ms for DecodeMessage's
                    // signal. A timeout goes back to the top of the loop so cancellation is
                    // checked about three times a second.
                    if (PacketOrderTCPQueue.Count <= 0)
                    {
                        if (OMSDataComingWaitHandle.WaitOne(300))
                        {
                            OMSDataComingWaitHandle.Reset();
                        }
                        else
                        {
                            continue;
                        }
                    }

                    if (PacketOrderTCPQueue.Count != 0)
                    {
                        string DataTemp = "";
                        // Handles the frames present at the start of this pass. The dequeue is
                        // locked because DecodeMessage enqueues from the socket callback thread.
                        int MaxTime = PacketOrderTCPQueue.Count;
                        for (int K = 0; K < MaxTime; K++)
                        {
                            if (PacketOrderTCPQueue.Count > 0)
                            {
                                lock (PacketOrderTCPQueue)
                                {
                                    DataTemp = (string)PacketOrderTCPQueue.Dequeue();
                                }
                                string Groupstr = DataTemp;
                                // Field 0 is the frame type. "11" is an order status reply passed
                                // on to reply888Procecss; any other type is ignored.
                                string[] Msg = Groupstr.Split('|');
                                if (Msg[0] == "11")
                                {
                                    reply888Procecss(Msg);
                                }
                                else if (Msg[0] == "12")
                                {
                                    // On "12" the processor's cached reports are cleared before
                                    // the screens are told to redraw with false.
                                    MsgProcess.ClearE4HT();
                                    if (Redraw_Event != null)
                                        Redraw_Event.BeginInvoke(false, null, null);
                                    if (Flash10Redraw_Event != null)
                                        Flash10Redraw_Event(false);
                                }
                                else if (Msg[0] == "13")
                                { //登入成功
                                    // On "13" the screens are told to redraw with true.
                                    if (Redraw_Event != null)
                                        Redraw_Event.BeginInvoke(true, null, null);
                                    if (Flash10Redraw_Event != null)
                                        Flash10Redraw_Event(true);
                                }
                            }
                        }
                    }
                        #endregion
                }
                catch (Exception ex)
                {
                    WriteLogFile("BG Err!" + ex.ToString());
                }
            }
            if (worker1.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void backgroundWorker2_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        //進行OMS的連線建立
        public void SpeedyConnect()
        {
            // Only starts timer1, which then connects, logs in, and reconnects whenever the socket
            // drops.
            timer1.Start();
        }

        /// <summary>
        /// Stops reconnecting and asks each running worker to stop. Workers leave at their next
        /// cancellation check, after at most 300 ms or worker1's five-second sleep. timer3 keeps
        /// running, so buffered log lines still reach disk.
        /// </summary>
        public void SendOrderAPI_Close()
        {
            timer1.Stop();
            if (backgroundWorker1 != null)
            {
                backgroundWorker1.CancelAsync();
            }
            if (backgroundWorker2 != null)
            {
                backgroundWorker2.CancelAsync();
            }
            if (backgroundWorker3 != null)
            {
                backgroundWorker3.CancelAsync();
            }
            if (backgroundWorker4 != null)
            {
                backgroundWorker4.CancelAsync();
            }
        }

        /// <summary>
        /// Guards against re-entry: a System.Timers.Timer fires on pool threads and can start a new
        /// tick while a slow connect from the last one is still running.
        /// </summary>
        bool timer1flag = false;
        bool timer3Flag = false;

        private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!timer1flag)
            {
                timer1flag = true;

                // A connected socket makes the tick a no-op, so once logged in timer1 only watches
                // the connection.
                if ((gClient.Handler == null) || (!gClient.Handler.Connected))
                {
                    WriteLogFile("   (OMS)建立連線中…");

                    if (gClient.Handler == null)
                    {
                        WriteLogFile("   (OMS)未建立連線，建立連線中…");
                        if (SpeedyConnectFailEvent != null)
                            SpeedyConnectFailEvent();
                        IsSpeedyConnected = false;
                    }

                    else if (!gClient.Handler.Connected)
                    {
                        if (SpeedyConnectFailEvent != null)
                            SpeedyConnectFailEvent();
                        IsSpeedyConnected = false;
                        WriteLogFile("    (OMS)連線已中斷，自動重新連線…");
                    }


                    // Each successful reconnect sends a new login, so a dropped connection is
                    // logged in again without any call from outside.
                    if (StartClient())
                    {
                        WriteLogFile("   (OMS)與上游建立連線成功");
                        if (SpeedyConnectSuccessEvent != null)
                            SpeedyConnectSuccessEvent();
                        IsSpeedyConnected = true;

                        String msg = "";
                        // Login packet layout: "1|account|password|actno|$". Like every packet
                        // here, it is encoded as ASCII, so non-ASCII characters become '?'.
                        msg = "1|" + m_OMS_Account + "|" + m_OMS_PWD + "|" + mACTNO + "|$";
                        WriteLogFile("   (OMS)執行登入封包內容 " + "1|" + m_OMS_Account + "|********|" + mACTNO + "|$");
                        byte[] SendB = Encoding.ASCII.GetBytes(msg);
                        gClient.Handler.BeginSend(SendB, 0, SendB.Length, 0, new AsyncCallback(SendCallback1), gClient.Handler);
                    }
                    else
                    {
                        WriteLogFile("   Err!(OMS)無法建立連線");
                        if (SpeedyConnectFailEvent != null)
                            SpeedyConnectFailEvent();
                        IsSpeedyConnected = false;
                    }
                    // After the first attempt, checks and retries happen every five seconds
                    // instead of every second.
                    timer1.Interval = 5000;
                }
                timer1flag = false;
            }
        }

        /// <summary>
        /// Completion callback shared by every send. If EndSend fails, the socket is shut down and
        /// closed, and the next timer1 tick sees Connected as false and reconnects.
        /// </summary>
        private void SendCallback1(IAsyncResult ar)
        {
            Socket client = (Socket)ar.AsyncState;
            try
            {
                int bytesSent = client.EndSend(ar);

                WriteLogFile("Sent (" + bytesSent + ") bytes to server.");
                sendDone.Set();
            }
            catch (Exception ex)
            {
                WriteLogFile(ex.ToString());
                client.Shutdown(SocketShutdown.Both);
                client.Close();
            }
        }

        /// <summary>
        /// Connects to this machine's own host name on port 11000 and arms the first asynchronous
        /// receive. It returns false on a failed connect or any exception.
        /// </summary>
        public bool StartClient()
        {
            int Port = 11000;
            string IP = System.Net.Dns.GetHostName();

            try
            {
                gClient.Hostname = IP;
                gClient.PortNumber = Port;

                bool success = gClient.Connect();

                if (!success)
                {
                    return false;
                }
                else
                {
                    StateObject state = new StateObject();
                    state.workSocket = gClient.Handler;
                    // NoDelay sends small order packets at once instead of letting Nagle's
                    // algorithm hold them.
                    state.workSocket.NoDelay = true;
                    // Reads up to 8192 bytes per receive, and ReceiveCallback re-arms the next
                    // read after each chunk.
                    gClient.Handler.BeginReceive(state.buffer, 0, 8192, SocketFlags.None,
                        new AsyncCallback(ReceiveCallback), state);
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteLogFile(ex.ToString());
                return false;
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            Socket client = state.workSocket;
            try
            {
                int bytesRead = client.EndReceive(ar);

                // Copies exactly the bytes received so DecodeMessage never sees leftovers from an
                // earlier, longer read. It then re-arms the receive on the same buffer.
                if (bytesRead > 0)
                {
                    byte[] m = new byte[bytesRead];
                    System.Array.Copy(state.buffer, 0, m, 0, bytesRead);
                    DecodeMessage(m);
                    client.BeginReceive(state.buffer, 0, 8192, SocketFlags.None,
                new AsyncCallback(ReceiveCallback), state);
                }
                else
                {
                    // A zero-byte read means the peer closed the connection; closing it here lets
                    // timer1 notice and reconnect.
                    client.Shutdown(SocketShutdown.Both);
                    client.Close();
                }

            }
            catch (Exception ex)
            {
                WriteLogFile(ex.ToString());
                client.Shutdown(SocketShutdown.Both);
                client.Close();
            }
        }

        /// <summary>
        /// Decodes with the system default code page, then splits the text into frames on '$'. Only
        /// a chunk ending in '$' is split. For example, "11|a|b" followed by "|c$12|$" gives
        /// "11|a|b|c" and "12|".
        /// </summary>
        public void DecodeMessage(byte[] msg)
        {

            string strDRecv = System.Text.Encoding.Default.GetString(msg);
            WriteLogFile("收到OMSProcess傳送內容:" + strDRecv);
            // A chunk that does not end in '$' is kept in ErrStr and joined to the front of the
            // next chunk that does. ReceiveCallback passes only non-empty arrays, so Substring
            // never sees an empty string.
            if (strDRecv.Substring(strDRecv.Length - 1, 1) != "$")
            {
                ErrStr = strDRecv;
                return;
            }
            else
            {
                if (ErrStr != "")
                {
                    strDRecv = ErrStr + strDRecv;
                    ErrStr = "";
                }
            }
            string Groupstr = strDRecv;
            string[] Grouparr = Groupstr.Split('$');
            for (int i = 0; i <= Grouparr.Length - 1; i++)
            {
                // Empty pieces come from the trailing '$' and from doubled separators, and they
                // are skipped. Each frame signals worker2 as soon as it is queued.
                if (Grouparr[i] != "")
                {
                    lock (PacketOrderTCPQueue)
                    {
                        PacketOrderTCPQueue.Enqueue(Grouparr[i]);
                    }
                    OMSDataComingWaitHandle.Set();
                }
            }
        }

        private void OMS_CancelOrderAll()
        {
            try
            {
                // Cancel-all packet. It carries no account field, so the receiving process decides
                // which orders it covers.
                string msg = "4|CancelALL|$";

                byte[] SendB = Encoding.ASCII.GetBytes(msg);

                gClient.Handler.BeginSend(SendB, 0, SendB.Length, 0,
                                                new AsyncCallback(SendCallback1), gClient.Handler);
                WriteLogFile("CXLOrderINFO = " + msg);
            }
            catch (Exception ex)
            {
                WriteLogFile("OMS全部刪單時發生錯誤:" + ex.ToString());
            }
        }

        private void OMS_CancelOrderByOrdno(string OrdnoList)
        {
            try
            {
                // Cancel packet "3|ordno,ordno,...|$" with the comma-joined numbers passed by the
                // caller.
                string msg = "3|" + OrdnoList + "|$";

                byte[] SendB = Encoding.ASCII.GetBytes(msg);

                gClient.Handler.BeginSend(SendB, 0, SendB.Length, 0,
                                                new AsyncCallback(SendCallback1), gClient.Handler);

                WriteLogFile("CXLOrderINFO = " + msg);
            }
            catch (Exception ex)
            {
                WriteLogFile("OMS全部刪單[ByOrdno]時發生錯誤:" + ex.ToString());
            }
        }

        private void OMS_UPDOrderByOrdno(string OrdnoList, string qty_utprice_opens_ordtype)
        {
            try
            {
                // Change packet "5|ordnos|params|$". The second field is passed through unchanged,
                // as formatted by the caller.
                string msg = "5|" + OrdnoList + "|" + qty_utprice_opens_ordtype + "|$";

                byte[] SendB = Encoding.ASCII.GetBytes(msg);

                gClient.Handler.BeginSend(SendB, 0, SendB.Length, 0,
                                                new AsyncCallback(SendCallback1), gClient.Handler);

                WriteLogFile("UPDOrderINFO = " + msg);
            }
            catch (Exception ex)
            {
                WriteLogFile("OMS改量單[ByOrdno]時發生錯誤:" + ex.ToString());
            }
        }

        /// <summary>
        /// Maps a contract code to a futures symbol by its first two characters, or by three when
        /// the code is exactly "MTX". For example "TXO" becomes "TXF", while "MTX1" tests only "MT"
        /// and so comes back unchanged. A code shorter than two characters throws.
        /// </summary>
        private string toNewSym(string OSym)
        {
            string xSym = "";

            //依照抓取代號轉換方法!
            int vSym_Num = 2;

            if (OSym != "MTX")
            {
                vSym_Num = 2;
            }
            else
            {
                vSym_Num = 3;
            }
            switch (OSym.Substring(0, vSym_Num))
            {
                case "TX": xSym = "TXF";
                    break;
                case "TE": xSym = "EXF";
                    break;
                case "TF": xSym = "FXF";
                    break;
                case "T5": xSym = "T5F";
                    break;
                case "MTX": xSym = "MXF";
                    break;
                case "CP": xSym = "CPF";
                    break;
                case "GB": xSym = "GBF";
                    break;
                case "GD": xSym = "GDF";
                    break;
                case "MS": xSym = "MSF";
                    break;
                default: xSym = OSym;
                    break;
            }
            return xSym;
        }

        /// <summary>
        /// Key "0" sends a cancel packet and "1" a change packet; any other key does nothing.
        /// </summary>
        public void UCMandateRensaren_SendCancelOrderSingle(string Key, string Ordno, string qty_utprice_opens_ordtype)
        {
            if(Key=="0")
           
            {
                OMS_CancelOrderByOrdno(Ordno);
            }
            else if (Key == "1")
          
            {
                OMS_UPDOrderByOrdno(Ordno, qty_utprice_opens_ordtype);
            }
        }

        /// <summary>
        /// Cancels every row marked for deletion. On the OMS channel it first sends the socket
        /// cancel-all packet, then hands the marked rows to TraceOrder on a new thread, so the call
        /// returns before any web cancel is posted.
        /// </summary>
        public void UCMandateRensaren_SendCancelOrderAll()
        {
            if (!CACheck)
            {
                WriteLogFile("CA檢核失敗,無法下單!");
                return;
            }
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS)
            {
                OMS_CancelOrderAll();
            }
            string OrdnoList = "";
            // Rows whose del column holds the delete marker '刪' are the ones the grid offers for
            // cancelling.
            DataRow[] dr = dtReports.Select("del = '刪'");
            foreach (DataRow row in dr)
            {
                OrdnoList = OrdnoList + "," + row["ordno"].ToString();
            }
            if (OrdnoList != "")
            {
                // The list is built with a leading comma and trimmed here, for example ",A1,B2"
                // becomes "A1,B2". With no marked rows no thread is started.
                OrdnoList = OrdnoList.Substring(1);
                POrdnoList = OrdnoList;
                thdTemp = new Thread(new ThreadStart(TraceOrder));
                thdTemp.Start();
            }
        }
        //全部刪單
        public bool SendCancelOrderAll()
        {
            if (!CACheck)
            {
                WriteLogFile("CA檢核失敗,無法下單!");
                return false;
            }
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS)
            {
                OMS_CancelOrderAll();
            }
            string OrdnoList = "";
            DataRow[] dr = dtReports.Select("del = '刪'");
            foreach (DataRow row in dr)
            {
                OrdnoList = OrdnoList + "," + row["ordno"].ToString();
            }
            if (OrdnoList != "")
            {
                OrdnoList = OrdnoList.Substring(1);
                POrdnoList = OrdnoList;
                thdTemp = new Thread(new ThreadStart(TraceOrder));
                thdTemp.Start();
                return true;
            }
            return true;
        }

        /// <summary>
        /// Runs up to three web cancel passes plus per-order option cancels over the numbers in
        /// POrdnoList. First a GL batch for non-TIM rows. Then, unless the channel is OMS, a TIM
        /// batch and one TaiwanOptionCancelOrder for each row whose cp is not 'N'. Each number is
        /// matched to its newest row by ordtime descending.
        /// </summary>
        public void TraceOrder()
        {
            //開始撤單
            string[] OrdnoArr = POrdnoList.Split(',');
            DataRow[] dr = null;
            //粥狀委託
            string optionorder = "";
            for (int i = 0; i < OrdnoArr.Length; i++)
            {
                dr = dtReports.Select("ordno = '" + OrdnoArr[i] + "'", "ordtime desc,ordno desc");
                if (dr.Length > 0)
                {
                    // The first pass takes only rows on an exchange other than TIM with a
                    // non-empty Del column; the cp test admits 'N', 'C' and 'P'.
                    if (dr[0]["cp"].ToString() == "N" || dr[0]["cp"].ToString() == "C" || dr[0]["cp"].ToString() == "P")//如果是粥狀
                    {
                        if (dr[0]["exh"].ToString() != "TIM" && dr[0]["Del"].ToString() != "")
                        {
                            string minprc2 = FuturecomymChk.Getminprc2(dr[0]["symbol"].ToString());
                            optionorder += "<fotord>";
                            optionorder += "<command>1</command>";
                            optionorder += "<ordno>" + dr[0]["ordno"].ToString() + "</ordno>";
                            optionorder += "<actno>" + dr[0]["actno"].ToString() + "</actno>";
                            optionorder += "<actname>" + mUserName + "</actname>";
                            optionorder += "<ordtype>" + dr[0]["ordtype"].ToString() + "</ordtype>";
                            optionorder += "<comno>" + dr[0]["symbol"].ToString() + "</comno>";
                            optionorder += "<comym>" + dr[0]["comym"].ToString() + "</comym>";
                            optionorder += "<qty>" + dr[0]["ordqty"].ToString() + "</qty>";

                            //原本委託
                            string[] Fields = dr[0]["ordprice"].ToString().Replace("'", "$").Split('$');
                            // Market and stop orders carry no limit price, so both price parts are
                            // sent as 0.
                            if (dr[0]["ordtype"].ToString() == "MKT" || dr[0]["ordtype"].ToString() == "STP")
                            {
                                optionorder += "<utprice>0</utprice>";
                                optionorder += "<utprice2>0</utprice2>";
                            }
                            else if (minprc2 == "32")
                            {
                                // With minprc2 "32", "97'16" gives utprice 97 and utprice2 16 × 1
                                // = 16. A price without an apostrophe gives utprice2 0.
                                optionorder += "<utprice>" + Fields[0] + "</utprice>";
                                if (Fields.Length == 2)
                                {
                                    optionorder += "<utprice2>" + System.Convert.ToString(System.Convert.ToDouble(Fields[1]) * 1) + "</utprice2>";
                                }
                                else
                                {
                                    optionorder += "<utprice2>0</utprice2>";
                                }
                            }
                            else if (minprc2 == "4" || minprc2 == "8")
                            {
                                // With minprc2 "4" or "8", the decimal part becomes a count of
                                // fractions. For example "1234.25" with 4 gives utprice 1234 and
                                // utprice2 (1234.25 − 1234) × 4 = 1. A price without '.' sends the
                                // whole value with utprice2 0.
                                if (dr[0]["ordprice"].ToString().IndexOf('.') != -1)
                                {
                                    string[] Strs = dr[0]["ordprice"].ToString().Split('.');
                                    optionorder += "<utprice>" + Strs[0] + "</utprice>";
                                    string Str2 = System.Convert.ToString((System.Convert.ToDouble(dr[0]["ordprice"].ToString()) - System.Convert.ToInt32(Strs[0])) * System.Convert.ToInt32(minprc2));
                                    optionorder += "<utprice2>" + Str2 + "</utprice2>";
                                }
                                else
                                {
                                    optionorder += "<utprice>" + Fields[0] + "</utprice>";
                                    optionorder += "<utprice2>0</utprice2>";
                                }
                            }
                            else
                            {
                                // Any other fraction code sends the stored price text unchanged
                                // with utprice2 0.
                                optionorder += "<utprice>" + Fields[0] + "</utprice>";
                                optionorder += "<utprice2>0</utprice2>";
                            }

                            string[] Fields2 = dr[0]["tprice"].ToString().Replace("'", "$").Split('$');
                            // Only stop-type orders (STP, SWL) send a trigger price, taken from
                            // the tprice column into utprice4 and utprice5. Others send 0 for
                            // both.
                            if (dr[0]["ordtype"].ToString() == "STP" || dr[0]["ordtype"].ToString() == "SWL")
                            {
                                if (minprc2 == "32")
                                {
                                    optionorder += "<utprice4>" + Fields2[0] + "</utprice4>";
                                    if (Fields2.Length == 2)
                                    {
                                        // In this fraction-32 trigger branch the part after the
                                        // apostrophe is multiplied by 2, so "97'16" gives utprice5
                                        // 32, while the limit-price branch above multiplies by 1.
                                        optionorder += "<utprice5>" + System.Convert.ToString(System.Convert.ToDouble(Fields2[1]) * 2) + "</utprice5>";
                                    }
                                    else
                                    {
                                        optionorder += "<utprice5>0</utprice5>";
                                    }
                                }
                                else if (minprc2 == "4" || minprc2 == "8")
                                {
                                    if (dr[0]["tprice"].ToString().IndexOf('.') != -1)
                                    {
                                        string[] Strs = dr[0]["tprice"].ToString().Split('.');
                                        optionorder += "<utprice4>" + Strs[0] + "</utprice4>";
                                        string Str2 = System.Convert.ToString((System.Convert.ToDouble(dr[0]["tprice"].ToString()) - System.Convert.ToInt32(Strs[0])) * System.Convert.ToInt32(minprc2));
                                        optionorder += "<utprice5>" + Str2 + "</utprice5>";
                                    }
                                    else
                                    {
                                        optionorder += "<utprice4>" + Fields2[0] + "</utprice4>";
                                        optionorder += "<utprice5>0</utprice5>";
                                    }
                                }
                                else
                                {
                                    optionorder += "<utprice4>" + Fields2[0] + "</utprice4>";
                                    optionorder += "<utprice5>0</utprice5>";
                                }
                            }
                            else
                            {
                                optionorder += "<utprice4>0</utprice4>";
                                optionorder += "<utprice5>0</utprice5>";
                            }
                            // Fraction codes other than 32, 4 or 8 are reported as 1 in both
                            // minprc2 and utprice6.
                            if (minprc2 == "32")
                            {
                                optionorder += "<minprc2>32</minprc2>";
                                optionorder += "<utprice6>32</utprice6>";
                            }
                            else if (minprc2 == "4" || minprc2 == "8")
                            {
                                optionorder += "<minprc2>" + minprc2 + "</minprc2>";
                                optionorder += "<utprice6>" + minprc2 + "</utprice6>";
                            }
                            else
                            {
                                optionorder += "<minprc2>1</minprc2>";
                                optionorder += "<utprice6>1</utprice6>";
                            }
                            optionorder += "<company>" + dr[0]["company"].ToString() + "</company>";
                            // Both branches write "bos" for operator and login, so the user type
                            // makes no difference in this batch.
                            if (ClientLogin.CurrentClientLogin.UserType == "G")
                            {
                                optionorder += "<operator>bos</operator>";
                                optionorder += "<login>bos</login>";
                            }
                            else
                            {
                                optionorder += "<operator>bos</operator>";
                                optionorder += "<login>bos</login>";
                            }
                            optionorder += "<ps>" + dr[0]["ps"].ToString() + "</ps>";
                            optionorder += "<T1>" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "</T1>";
                            optionorder += "<cp>N</cp>";
                            optionorder += "<stkprice>0</stkprice>";
                            optionorder += "</fotord>";
                        }
                    }
                }
            }
            // The batch is signed and posted once, for the account of the row found for the last
            // order number in the list. For other user types, CA_Check_Even2t first switches mUK
            // and PRF_CA_CN to that account.
            if (optionorder != "") //兇餓開始批次送單
            {
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    CA_Check_Even2t(dr[0]["actno"].ToString());
                }
                optionorder = "<content>" + optionorder + "</content>";
                string TempStr = PRF_CA_SUBJECT + PRF_CA_CN;
                // A new component instance signs the CN text, not the XML content, and the
                // signature is appended after the content element.
                Psc = new FSCAPIATLLib.KENCAPIClass();
                Psc.SetCodePage(950);
                string Sign = Psc.FSCAPISign(PRF_CA_CN, TempStr, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                optionorder += "<sign>" + Sign + "</sign>";
                optionorder += "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
                // Whole payload is wrapped in root with an XML declaration naming big5, while
                // StreamWriter writes the bytes as UTF-8.
                optionorder = "<?xml version='1.0' encoding='big5'?><root>" + optionorder + "</root>";

                String IP = msendURL;
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    // For other user types, the UK of the account found above replaces mUK and
                    // stays in the field for later posts and orders.
                    ClientLogin client = (ClientLogin)ClientLogin.ClientLoginList[dr[0]["actno"].ToString()];
                    this.mUK = client.xmlUK;
                }
                // T01, T02 and T03 all carry the current local time.
                String URL = IP + "/GLProject/processGLOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" +
                    System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";

                HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(URL);
                HttpWReq.Method = "POST";
                HttpWReq.ContentLength = GetStartStringByByte(optionorder);
                // The request body is written before the try, so a connection failure here is not
                // caught in this method.
                StreamWriter SW = new StreamWriter(HttpWReq.GetRequestStream());
                SW.Write(optionorder.ToString());
                SW.Close();
                try
                {
                    WebResponse HttpWResp = HttpWReq.GetResponse();
                    Stream MyResponseStream = HttpWResp.GetResponseStream();
                    Encoding ResultEncoding = Encoding.GetEncoding("utf-8");
                    StreamReader Reader = new StreamReader(MyResponseStream, ResultEncoding);
                    char[] cbuffer = new char[1024];
                    int count = Reader.Read(cbuffer, 0, 1024);
                    string Msg = null;
                    string ResultStr = "";
                    while (count > 0)
                    {
                        Msg = new string(cbuffer, 0, count);
                        ResultStr += Msg;
                        count = Reader.Read(cbuffer, 0, 1024);
                    }
                    Reader.Close();
                    System.Xml.XmlDataDocument doc = new System.Xml.XmlDataDocument();
                    doc.LoadXml(ResultStr);
                    // A UK of "0" in the reply means the session was logged out from another
                    // computer. The user is told and every remaining pass is skipped.
                    string UKCheck = doc.SelectSingleNode("//UK").InnerText;
                    if (UKCheck == "0")
                    {
                        MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Other failures, including a reply without a UK node, show the exception text
                    // and carry on with the next pass.
                    MessageBox.Show(ex.ToString());
                }
            }


            //正式臺灣期貨
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS)
            {
                return;
            }
            

            //當沖委託
            optionorder = "";
            string actnodt = "";
            for (int i = 0; i < OrdnoArr.Length; i++)
            {
                dr = dtReports.Select("ordno = '" + OrdnoArr[i] + "'", "ordtime desc,ordno desc");
                // The second pass takes only rows on the TIM exchange with cp 'N'. actnodt keeps
                // the account of the last match, and that account signs and posts the whole batch.
                if (dr.Length > 0 && dr[0]["cp"].ToString() == "N" && dr[0]["exh"].ToString() == "TIM")//如果是當沖
                {
                    actnodt = dr[0]["actno"].ToString();
                    string actnamet = dr[0]["company"].ToString();
                    optionorder += "<fotord>";
                    // Only the first five characters of the order number are sent, so stored
                    // numbers must be at least five characters long or Substring throws.
                    optionorder += "<ordno>" + dr[0]["ordno"].ToString().Substring(0, 5) + "</ordno>";
                    optionorder += "<actno>" + dr[0]["actno"].ToString() + "</actno>";
                    optionorder += "<actname>" + mUserName + "</actname>";
                    optionorder += "<ordtype>" + dr[0]["ordtype"].ToString() + "</ordtype>";
                    optionorder += "<comno>" + dr[0]["symbol"].ToString() + "</comno>";
                    optionorder += "<comym>" + dr[0]["comym"].ToString() + "</comym>";
                    optionorder += "<stkprice>0</stkprice>";
                    optionorder += "<qty>" + dr[0]["ordqty"].ToString() + "</qty>";
                    optionorder += "<utprice>" + dr[0]["ordprice"].ToString() + "</utprice>";
                    optionorder += "<ps>" + dr[0]["ps"].ToString() + "</ps>";
                    optionorder += "<orddt>" + System.DateTime.Now.ToString("yyyy/MM/dd") + "</orddt>";
                    optionorder += "<company>" + dr[0]["company"].ToString() + "</company>";
                    optionorder += "<actip>0</actip>";
                    if (ClientLogin.CurrentClientLogin.UserType == "G")
                    {
                        // Users of type "G" send their own login name as login and operator; all
                        // other users send "bos".
                        optionorder += "<login>" + ClientLogin.CurrentClientLogin.LoginName + "</login>";
                        optionorder += "<operator>" + ClientLogin.CurrentClientLogin.LoginName + "</operator>";
                    }
                    else
                    {
                        optionorder += "<login>bos</login>";
                        optionorder += "<operator>bos</operator>";
                    }
                    optionorder += "<T1>" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "</T1>";
                    optionorder += "<command>1</command>";
                    optionorder += "<dtover>N</dtover>";
                    optionorder += "<opens>0</opens>";
                    // An order number containing '組' is a combination order. Its second leg is
                    // looked up as the first five characters plus " 2組", and that row's symbol,
                    // month and side go into an order element with spread 6.
                    if (dr[0]["ordno"].ToString().IndexOf("組") == -1)
                        optionorder += "<spread>N</spread>";
                    else
                    {
                        dr = dtReports.Select("ordno = '" + OrdnoArr[i].ToString().Substring(0, 5) + " 2組'", "ordtime desc,ordno desc");
                        optionorder += "<spread>6</spread>";
                        optionorder += "<order>";
                        optionorder += "<comno>" + dr[0]["symbol"].ToString() + "</comno>";
                        optionorder += "<comym>" + dr[0]["comym"].ToString() + "</comym>";
                        optionorder += "<stkprice>0</stkprice>";
                        optionorder += "<cp>N</cp>";
                        optionorder += "<ps>" + dr[0]["ps"].ToString() + "</ps>";
                        optionorder += "</order>";
                    }
                    optionorder += "</fotord>";
                }
            }
            if (optionorder != "") //兇餓開始批次送單
            {
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    CA_Check_Even2t(actnodt);
                }
                optionorder = "<content>" + optionorder + "</content>";
                string TempStr = PRF_CA_SUBJECT + PRF_CA_CN;
                // This signature reuses whatever Psc instance is current, the one from the first
                // pass or from the constructor, with the CN set by CA_Check_Even2t for actnodt.
                string Sign = Psc.FSCAPISign(PRF_CA_CN, TempStr, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                optionorder += "<sign>" + Sign + "</sign>";
                optionorder += "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
                optionorder = "<?xml version='1.0' encoding='big5'?><root>" + optionorder + "</root>";
                
                String IP = msendURL;
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    ClientLogin client = (ClientLogin)ClientLogin.ClientLoginList[actnodt];
                    this.mUK = client.xmlUK;
                }
                // TIM cancels go to ProcessTIMOrderAll.aspx with the same query layout as the GL
                // batch.
                String URL = IP + "/GLProject/ProcessTIMOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" +
                    System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";
                
                HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(URL);
                HttpWReq.Method = "POST";
                HttpWReq.ContentLength = GetStartStringByByte(optionorder);
                StreamWriter SW = new StreamWriter(HttpWReq.GetRequestStream());
                SW.Write(optionorder.ToString());
                SW.Close();
                try
                {
                    WebResponse HttpWResp = HttpWReq.GetResponse();
                    Stream MyResponseStream = HttpWResp.GetResponseStream();
                    Encoding ResultEncoding = Encoding.GetEncoding("utf-8");
                    StreamReader Reader = new StreamReader(MyResponseStream, ResultEncoding);
                    char[] cbuffer = new char[1024];
                    int count = Reader.Read(cbuffer, 0, 1024);
                    string Msg = null;
                    string ResultStr = "";
                    while (count > 0)
                    {
                        Msg = new string(cbuffer, 0, count);
                        ResultStr += Msg;
                        count = Reader.Read(cbuffer, 0, 1024);
                    }
                    Reader.Close();
                    System.Xml.XmlDataDocument doc = new System.Xml.XmlDataDocument();
                    doc.LoadXml(ResultStr);
                    string UKCheck = doc.SelectSingleNode("//UK").InnerText;
                    if (UKCheck == "0")
                    {
                        MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            //傳統委託
            for (int i = 0; i < OrdnoArr.Length; i++)
            {
                dr = dtReports.Select("ordno = '" + OrdnoArr[i] + "'", "ordtime desc,ordno desc");
                // Every row whose cp is not 'N' is cancelled on its own through a blocking
                // SendMessage call, so one slow reply delays the rest.
                if (dr.Length > 0 && dr[0]["cp"].ToString() != "N")//如果是選擇權
                {
                    TaiwanOptionCancelOrder OrderS = new TaiwanOptionCancelOrder();
                    OrderS.ordno = dr[0]["ordno"].ToString();
                    OrderS.PRF_CA_CN = PRF_CA_CN;
                    OrderS.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                    // mUK here is whatever the earlier passes left: the UK of the last account
                    // switched to, or the login's own.
                    OrderS.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" +
                        System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";
                    OrderS.command = "1";
                    OrderS.actno = dr[0]["actno"].ToString();
                    OrderS.actname = mUserName;
                    OrderS.ordtype = dr[0]["ordtype"].ToString();
                    OrderS.utprice = dr[0]["ordprice"].ToString();
                    OrderS.comno = dr[0]["symbol"].ToString();
                    OrderS.comym = dr[0]["comym"].ToString();
                    OrderS.stkprice = dr[0]["stkprice"].ToString();
                    OrderS.cp = dr[0]["cp"].ToString();
                    OrderS.qty = dr[0]["ordqty"].ToString();
                    OrderS.ps = dr[0]["ps"].ToString();
                    OrderS.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                    OrderS.company = dr[0]["company"].ToString();
                    OrderS.Operator = "bos";
                    OrderS.batchno = "";
                    // Users of type "G" get batch number "1"; others send an empty batch number.
                    // The operator is "bos" either way.
                    if (ClientLogin.CurrentClientLogin.UserType == "G")
                    {
                        OrderS.batchno = "1";
                        OrderS.Operator = "bos";
                    }
                    OrderS.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    OrderS.SendMessage();
                    lock (dtReports)
                    {
                        DataView dvReports = new DataView(dtReports);
                    }
                }
            }
        }

        public int GetStartStringByByte(string txt)
        {
            // Returns the UTF-8 byte length of the text, used as ContentLength for the POST bodies
            // that StreamWriter writes in UTF-8.
            return Encoding.UTF8.GetByteCount(txt);
        }

        /// <summary>
        /// Switches mUK and PRF_CA_CN to the given account so the next signature and post are made
        /// for it. An account missing from ClientLoginList gives a null Client, which throws on the
        /// mUK line before the try.
        /// </summary>
        private void CA_Check_Even2t(string actno)
        {
            ClientLogin Client = (ClientLogin)ClientLogin.ClientLoginList[actno];
            this.mUK = Client.xmlUK;

            try
            {
                // The CN format follows the subject the constructor picked: the third subject uses
                // the bare ID number, any other subject uses the prefixed and suffixed form.
                if (PRF_CA_SUBJECT == "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n")
                {
                    PRF_CA_CN = "CN = " + Client.IDNO;
                }
                else
                {
                    PRF_CA_CN = "CN = TW" + Client.IDNO + " Obbera";
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                if (PRF_CA_SUBJECT == "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n")
                {
                    PRF_CA_CN = "CN = " + Client.IDNO;
                }
                else
                {
                    PRF_CA_CN = "CN = TW" + Client.IDNO + " Obbera";
                }
            }
        }

        /// <summary>
        /// Cancels every working order that matches a '|'-separated key. Field 1 is the symbol, 2
        /// the month, 3 the cp ('N' for futures), 4 the strike, 5 the price ("0" for market) and 6
        /// the side or "A" for all sides. It then runs the same passes as TraceOrder synchronously
        /// on the caller's thread.
        /// </summary>
        public void CancelOrderByOrdno(string OrdnoList,string actno)
        {
            if (!CACheck)
            {
                WriteLogFile("CA檢核失敗,無法刪單!");
                return;
            }
            // The key needs at least seven fields; a shorter key throws IndexOutOfRangeException
            // to the caller.
            string[] Orderindex = OrdnoList.Split('|');

            DataRow[] _drs;

            string Ordno = "";

            #region 依序號取資料
            // With "A" in field 6, side and price are ignored and every working order for the
            // contract and account is chosen.
            if (Orderindex[6] == "A")
            {
                if (Orderindex[3] == "N")//時價權
                {
                    // The status filter keeps only orders that are accepted (委託成功) or partly
                    // filled (部分成交), since only those can still be cancelled.
                    _drs = dtReports.Select("symbol = '" + Orderindex[1] + "' and comym = '" + Orderindex[2] + "' " +
                    "and (status = '委託成功' or status = '部分成交') and actno = '" + actno + "'", "ordno desc");
                }
                else
                {
                    _drs = dtReports.Select("symbol = '" + Orderindex[1] + "' and comym = '" + Orderindex[2] + "' " +
                        "and cp = '" + Orderindex[3] + "' and stkprice = '" + Orderindex[4] + "' and (status = '委託成功' or status = '部分成交') and actno = '" + actno + "'", "ordno desc"); //
                }
            }
            else if (Orderindex[5] == "0")//市價單
            {
                if (Orderindex[3] == "N")//時價權
                {
                    _drs = dtReports.Select("symbol = '" + Orderindex[1] + "' and comym = '" + Orderindex[2] + "' " +
                        "and ps = '" + Orderindex[6] + "' " +
                        "and (status = '委託成功' or status = '部分成交') and actno = '" + actno + "'", "ordno desc");
                }
                else
                {
                    _drs = dtReports.Select("symbol = '" + Orderindex[1] + "' and comym = '" + Orderindex[2] + "' " +
                        "and cp = '" + Orderindex[3] + "' and stkprice = '" + Orderindex[4] + "' and ps = '" + Orderindex[6] + "' " +
                        "and (status = '委託成功' or status = '部分成交') and actno = '" + actno + "'", "ordno desc"); //
                }
            }
            else
            {
                if (Orderindex[3] == "N")//時價權
                {
                    // A fractional price such as "97'16" has its apostrophe doubled so it survives
                    // as a literal inside the quoted filter value.
                    if (Orderindex[5].IndexOf("'") != -1)
                    {
                        _drs = dtReports.Select("symbol = '" + Orderindex[1] + "' and comym = '" + Orderindex[2] + "' " +
                            "and ordprice = '" + Orderindex[5].Replace("'", "''") + "' " +
                            "and ps = '" + Orderindex[6] + "' " +
                            "and (status = '委託成功' or status = '部分成交') and actno = '" + actno + "'", "ordno desc");
                    }
                    else
                    {
                        _drs = dtReports.Select("symbol = '" + Orderindex[1] + "' and comym = '" + Orderindex[2] + "' " +
                            "and ordprice = '" + System.Convert.ToDouble(Orderindex[5]) + "' " +
                            "and ps = '" + Orderindex[6] + "' " +
                            "and (status = '委託成功' or status = '部分成交') and actno = '" + actno + "'", "ordno desc");
                    }
                }
                else
                {
                    if (Orderindex[5].IndexOf("'") != -1)
                    {
                        _drs = dtReports.Select("symbol = '" + Orderindex[1] + "' and comym = '" + Orderindex[2] + "' " +
                         "and cp = '" + Orderindex[3] + "' and stkprice = '" + Orderindex[4] + "' " +
                            "and ordprice = '" + Orderindex[5].Replace("'", "''") + "' " +
                            "and ps = '" + Orderindex[6] + "' " +
                            "and (status = '委託成功' or status = '部分成交') and actno = '" + actno + "'", "ordno desc");
                    }
                    else
                    {
                        _drs = dtReports.Select("symbol = '" + Orderindex[1] + "' and comym = '" + Orderindex[2] + "' " +
                         "and cp = '" + Orderindex[3] + "' and stkprice = '" + Orderindex[4] + "' " +
                            "and ordprice = '" + System.Convert.ToDouble(Orderindex[5]) + "' " +
                            "and ps = '" + Orderindex[6] + "' " +
                            "and (status = '委託成功' or status = '部分成交') and actno = '" + actno + "'", "ordno desc");
                    }
                }

            }
            // When no row matches, the method returns without sending anything and without telling
            // the caller.
            if (_drs.Length > 0)
            {
                for (int i = 0; i < _drs.Length; i++)//開健量取出ORDNO
                {
                    Ordno += _drs[i]["ordno"] + ",";
                }
            }
            else
            {
                //找不到可刪在
                return;
            }
            #endregion
            // Drops the trailing comma from the list built above, for example "A2,A1," becomes
            // "A2,A1", newest order number first.
            OrdnoList = Ordno.Substring(0, Ordno.Length - 1);
            POrdnoList = OrdnoList;
            string[] OrdnoArr = POrdnoList.Split(',');
            
            // On the OMS channel the matched numbers are first sent as one socket cancel packet.
            // The GL web batch below still runs after it.
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS)
            {
                OMS_CancelOrderByOrdno(POrdnoList);
            }

            //開始撤單
            DataRow[] dr = null;
            //粥狀委託
            string optionorder = "";
            for (int i = 0; i < OrdnoArr.Length; i++)
            {
                dr = dtReports.Select("ordno = '" + OrdnoArr[i] + "'", "ordtime desc,ordno desc");
                if (dr.Length > 0)
                {
                    if (dr[0]["cp"].ToString() == "N" || dr[0]["cp"].ToString() == "C" || dr[0]["cp"].ToString() == "P")//如果是粥狀
                    {
                        // Like TraceOrder's first pass, only rows outside TIM with a non-empty Del
                        // column join the GL batch, so matched rows whose Del is empty are not
                        // cancelled here.
                        if (dr[0]["exh"].ToString() != "TIM" && dr[0]["Del"].ToString() != "")
                        {
                            string minprc2 = FuturecomymChk.Getminprc2(dr[0]["symbol"].ToString());
                            optionorder += "<fotord>";
                            optionorder += "<command>1</command>";
                            optionorder += "<ordno>" + dr[0]["ordno"].ToString() + "</ordno>";
                            optionorder += "<actno>" + dr[0]["actno"].ToString() + "</actno>";
                            optionorder += "<actname>" + mUserName + "</actname>";
                            optionorder += "<ordtype>" + dr[0]["ordtype"].ToString() + "</ordtype>";
                            optionorder += "<comno>" + dr[0]["symbol"].ToString() + "</comno>";
                            optionorder += "<comym>" + dr[0]["comym"].ToString() + "</comym>";
                            optionorder += "<qty>" + dr[0]["ordqty"].ToString() + "</qty>";

                            //原本委託
                            string[] Fields = dr[0]["ordprice"].ToString().Replace("'", "$").Split('$');
                            if (dr[0]["ordtype"].ToString() == "MKT" || dr[0]["ordtype"].ToString() == "STP")
                            {
                                optionorder += "<utprice>0</utprice>";
                                optionorder += "<utprice2>0</utprice2>";
                            }
                            else if (minprc2 == "32")
                            {
                                optionorder += "<utprice>" + Fields[0] + "</utprice>";
                                if (Fields.Length == 2)
                                {
                                    optionorder += "<utprice2>" + System.Convert.ToString(System.Convert.ToDouble(Fields[1]) * 1) + "</utprice2>";
                                }
                                else
                                {
                                    optionorder += "<utprice2>0</utprice2>";
                                }
                            }
                            else if (minprc2 == "4" || minprc2 == "8")
                            {
                                if (dr[0]["ordprice"].ToString().IndexOf('.') != -1)
                                {
                                    string[] Strs = dr[0]["ordprice"].ToString().Split('.');
                                    optionorder += "<utprice>" + Strs[0] + "</utprice>";
                                    string Str2 = System.Convert.ToString((System.Convert.ToDouble(dr[0]["ordprice"].ToString()) - System.Convert.ToInt32(Strs[0])) * System.Convert.ToInt32(minprc2));
                                    optionorder += "<utprice2>" + Str2 + "</utprice2>";
                                }
                                else
                                {
                                    optionorder += "<utprice>" + Fields[0] + "</utprice>";
                                    optionorder += "<utprice2>0</utprice2>";
                                }
                            }
                            else
                            {
                                optionorder += "<utprice>" + Fields[0] + "</utprice>";
                                optionorder += "<utprice2>0</utprice2>";
                            }

                            string[] Fields2 = dr[0]["tprice"].ToString().Replace("'", "$").Split('$');
                            if (dr[0]["ordtype"].ToString() == "STP" || dr[0]["ordtype"].ToString() == "SWL")
                            {
                                if (minprc2 == "32")
                                {
                                    optionorder += "<utprice4>" + Fields2[0] + "</utprice4>";
                                    if (Fields2.Length == 2)
                                    {
                                        optionorder += "<utprice5>" + System.Convert.ToString(System.Convert.ToDouble(Fields2[1]) * 2) + "</utprice5>";
                                    }
                                    else
                                    {
                                        optionorder += "<utprice5>0</utprice5>";
                                    }
                                }
                                else if (minprc2 == "4" || minprc2 == "8")
                                {
                                    if (dr[0]["tprice"].ToString().IndexOf('.') != -1)
                                    {
                                        string[] Strs = dr[0]["tprice"].ToString().Split('.');
                                        optionorder += "<utprice4>" + Strs[0] + "</utprice4>";
                                        string Str2 = System.Convert.ToString((System.Convert.ToDouble(dr[0]["tprice"].ToString()) - System.Convert.ToInt32(Strs[0])) * System.Convert.ToInt32(minprc2));
                                        optionorder += "<utprice5>" + Str2 + "</utprice5>";
                                    }
                                    else
                                    {
                                        optionorder += "<utprice4>" + Fields2[0] + "</utprice4>";
                                        optionorder += "<utprice5>0</utprice5>";
                                    }
                                }
                                else
                                {
                                    optionorder += "<utprice4>" + Fields2[0] + "</utprice4>";
                                    optionorder += "<utprice5>0</utprice5>";
                                }
                            }
                            else
                            {
                                optionorder += "<utprice4>0</utprice4>";
                                optionorder += "<utprice5>0</utprice5>";
                            }
                            if (minprc2 == "32")
                            {
                                optionorder += "<minprc2>32</minprc2>";
                                optionorder += "<utprice6>32</utprice6>";
                            }
                            else if (minprc2 == "4" || minprc2 == "8")
                            {
                                optionorder += "<minprc2>" + minprc2 + "</minprc2>";
                                optionorder += "<utprice6>" + minprc2 + "</utprice6>";
                            }
                            else
                            {
                                optionorder += "<minprc2>1</minprc2>";
                                optionorder += "<utprice6>1</utprice6>";
                            }
                            optionorder += "<company>" + dr[0]["company"].ToString() + "</company>";
                            if (ClientLogin.CurrentClientLogin.UserType == "G")
                            {
                                optionorder += "<operator>bos</operator>";
                                optionorder += "<login>bos</login>";
                            }
                            else
                            {
                                optionorder += "<operator>bos</operator>";
                                optionorder += "<login>bos</login>";
                            }
                            optionorder += "<ps>" + dr[0]["ps"].ToString() + "</ps>";
                            optionorder += "<T1>" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "</T1>";
                            optionorder += "<cp>N</cp>";
                            optionorder += "<stkprice>0</stkprice>";
                            optionorder += "</fotord>";
                        }
                    }
                }
            }
            // Posted for the account of the row found for the last order number, after
            // CA_Check_Even2t switches mUK and CN for users other than type "G".
            if (optionorder != "" ) //開始批次送單
            {
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    CA_Check_Even2t(dr[0]["actno"].ToString());
                }
                optionorder = "<content>" + optionorder + "</content>";
                string TempStr = PRF_CA_SUBJECT + PRF_CA_CN;
                Psc = new FSCAPIATLLib.KENCAPIClass();
                Psc.SetCodePage(950);
                string Sign = Psc.FSCAPISign(PRF_CA_CN, TempStr, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                optionorder += "<sign>" + Sign + "</sign>";
                optionorder += "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
                optionorder = "<?xml version='1.0' encoding='big5'?><root>" + optionorder + "</root>";
                
                String IP = msendURL;
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    ClientLogin client = (ClientLogin)ClientLogin.ClientLoginList[dr[0]["actno"].ToString()];
                    this.mUK = client.xmlUK;
                }
                String URL = IP + "/GLProject/processGLOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" +
                    System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";

                HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(URL);
                HttpWReq.Method = "POST";
                HttpWReq.ContentLength = GetStartStringByByte(optionorder);
                StreamWriter SW = new StreamWriter(HttpWReq.GetRequestStream());
                SW.Write(optionorder.ToString());
                SW.Close();
                try
                {
                    WebResponse HttpWResp = HttpWReq.GetResponse();
                    Stream MyResponseStream = HttpWResp.GetResponseStream();
                    Encoding ResultEncoding = Encoding.GetEncoding("utf-8");
                    StreamReader Reader = new StreamReader(MyResponseStream, ResultEncoding);
                    char[] cbuffer = new char[1024];
                    int count = Reader.Read(cbuffer, 0, 1024);
                    string Msg = null;
                    string ResultStr = "";
                    while (count > 0)
                    {
                        Msg = new string(cbuffer, 0, count);
                        ResultStr += Msg;
                        count = Reader.Read(cbuffer, 0, 1024);
                    }
                    Reader.Close();
                    System.Xml.XmlDataDocument doc = new System.Xml.XmlDataDocument();
                    doc.LoadXml(ResultStr);
                    // A UK of "0" in the reply ends the whole method, so the TIM and option passes
                    // are skipped as well.
                    string UKCheck = doc.SelectSingleNode("//UK").InnerText;
                    if (UKCheck == "0")
                    {
                        MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }


            //正式臺灣期貨
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS)
            {
                return;
            }

            //當沖委託
            optionorder = "";
            string actnodt = "";
            for (int i = 0; i < OrdnoArr.Length; i++)
            {
                dr = dtReports.Select("ordno = '" + OrdnoArr[i] + "'", "ordtime desc,ordno desc");
                // Same TIM batch rules as TraceOrder: the first five characters of the order
                // number, plus a second-leg element for combination orders.
                if (dr.Length > 0 && dr[0]["cp"].ToString() == "N" && dr[0]["exh"].ToString() == "TIM")//如果是當沖
                {
                    actnodt = dr[0]["actno"].ToString();
                    string actnamet = dr[0]["company"].ToString();
                    optionorder += "<fotord>";
                    optionorder += "<ordno>" + dr[0]["ordno"].ToString().Substring(0, 5) + "</ordno>";
                    optionorder += "<actno>" + dr[0]["actno"].ToString() + "</actno>";
                    optionorder += "<actname>" + mUserName + "</actname>";
                    optionorder += "<ordtype>" + dr[0]["ordtype"].ToString() + "</ordtype>";
                    optionorder += "<comno>" + dr[0]["symbol"].ToString() + "</comno>";
                    optionorder += "<comym>" + dr[0]["comym"].ToString() + "</comym>";
                    optionorder += "<stkprice>0</stkprice>";
                    optionorder += "<qty>" + dr[0]["ordqty"].ToString() + "</qty>";
                    optionorder += "<utprice>" + dr[0]["ordprice"].ToString() + "</utprice>";
                    optionorder += "<ps>" + dr[0]["ps"].ToString() + "</ps>";
                    optionorder += "<orddt>" + System.DateTime.Now.ToString("yyyy/MM/dd") + "</orddt>";
                    optionorder += "<company>" + dr[0]["company"].ToString() + "</company>";
                    optionorder += "<actip>0</actip>";

                    if (ClientLogin.CurrentClientLogin.UserType == "G")
                    {
                        optionorder += "<login>" + ClientLogin.CurrentClientLogin.LoginName + "</login>";
                        optionorder += "<operator>" + ClientLogin.CurrentClientLogin.LoginName + "</operator>";
                    }
                    else
                    {
                        optionorder += "<login>bos</login>";
                        optionorder += "<operator>bos</operator>";
                    }
                    optionorder += "<T1>" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "</T1>";
                    optionorder += "<command>1</command>";
                    optionorder += "<dtover>N</dtover>";
                    optionorder += "<opens>0</opens>";
                    if (dr[0]["ordno"].ToString().IndexOf("組") == -1)
                        optionorder += "<spread>N</spread>";
                    else
                    {
                        dr = dtReports.Select("ordno = '" + OrdnoArr[i].ToString().Substring(0, 5) + " 2組'", "ordtime desc,ordno desc");
                        optionorder += "<spread>6</spread>";
                        optionorder += "<order>";
                        optionorder += "<comno>" + dr[0]["symbol"].ToString() + "</comno>";
                        optionorder += "<comym>" + dr[0]["comym"].ToString() + "</comym>";
                        optionorder += "<stkprice>0</stkprice>";
                        optionorder += "<cp>N</cp>";
                        optionorder += "<ps>" + dr[0]["ps"].ToString() + "</ps>";
                        optionorder += "</order>";
                    }
                    optionorder += "</fotord>";
                }
            }
            if (optionorder != "") //開始批次送單
            {
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    CA_Check_Even2t(actnodt);
                }
                optionorder = "<content>" + optionorder + "</content>";
                string TempStr = PRF_CA_SUBJECT + PRF_CA_CN;
                string Sign = Psc.FSCAPISign(PRF_CA_CN, TempStr, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                optionorder += "<sign>" + Sign + "</sign>";
                optionorder += "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
                optionorder = "<?xml version='1.0' encoding='big5'?><root>" + optionorder + "</root>";
                String IP = msendURL;
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    ClientLogin client = (ClientLogin)ClientLogin.ClientLoginList[actnodt];
                    this.mUK = client.xmlUK;
                }
                String URL = IP + "/GLProject/ProcessTIMOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" +
                    System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";

                HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(URL);
                HttpWReq.Method = "POST";
                HttpWReq.ContentLength = GetStartStringByByte(optionorder);
                StreamWriter SW = new StreamWriter(HttpWReq.GetRequestStream());
                SW.Write(optionorder.ToString());
                SW.Close();
                try
                {
                    WebResponse HttpWResp = HttpWReq.GetResponse();
                    Stream MyResponseStream = HttpWResp.GetResponseStream();
                    Encoding ResultEncoding = Encoding.GetEncoding("utf-8");
                    StreamReader Reader = new StreamReader(MyResponseStream, ResultEncoding);
                    char[] cbuffer = new char[1024];
                    int count = Reader.Read(cbuffer, 0, 1024);
                    string Msg = null;
                    string ResultStr = "";
                    while (count > 0)
                    {
                        Msg = new string(cbuffer, 0, count);
                        ResultStr += Msg;
                        count = Reader.Read(cbuffer, 0, 1024);
                    }
                    Reader.Close();
                    System.Xml.XmlDataDocument doc = new System.Xml.XmlDataDocument();
                    doc.LoadXml(ResultStr);
                    string UKCheck = doc.SelectSingleNode("//UK").InnerText;
                    if (UKCheck == "0")
                    {
                        MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            //傳統委託
            for (int i = 0; i < OrdnoArr.Length; i++)
            {
                dr = dtReports.Select("ordno = '" + OrdnoArr[i] + "'", "ordtime desc,ordno desc");
                if (dr.Length > 0 && dr[0]["cp"].ToString() != "N")//如果是選擇權
                {
                    TaiwanOptionCancelOrder OrderS = new TaiwanOptionCancelOrder();
                    OrderS.ordno = dr[0]["ordno"].ToString();
                    OrderS.PRF_CA_CN = PRF_CA_CN;
                    OrderS.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                    // This option cancel URL carries only UK, ap and app, without the vip and time
                    // fields that TraceOrder's version adds.
                    OrderS.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?UK=" + mUK + "&ap=N&app=MyOption";
                    OrderS.command = "1";
                    OrderS.actno = dr[0]["actno"].ToString();
                    OrderS.actname = mUserName;
                    OrderS.ordtype = dr[0]["ordtype"].ToString();
                    OrderS.utprice = dr[0]["ordprice"].ToString();
                    OrderS.comno = dr[0]["symbol"].ToString();
                    OrderS.comym = dr[0]["comym"].ToString();
                    OrderS.stkprice = dr[0]["stkprice"].ToString();
                    OrderS.cp = dr[0]["cp"].ToString();
                    OrderS.qty = dr[0]["ordqty"].ToString();
                    OrderS.ps = dr[0]["ps"].ToString();
                    OrderS.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                    OrderS.company = dr[0]["company"].ToString();
                    OrderS.Operator = "bos";
                    OrderS.batchno = "";
                    if (ClientLogin.CurrentClientLogin.UserType == "G")
                    {
                        OrderS.batchno = "1";
                        OrderS.Operator = "bos";
                    }
                    OrderS.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"); 
                    OrderS.SendMessage();
                    lock (dtReports)
                    {
                        DataView dvReports = new DataView(dtReports);
                    }
                }
            }
        }

        public static double ConvertStringToDouble(string StrVal)
        {
            try
            {
                return Convert.ToDouble(StrVal);
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Same as ConvertStringToDouble for Int32: any parse failure or overflow gives 0.
        /// </summary>
        public static int ConvertStringToInt32(string StrVal)
        {
            try
            {
                return Convert.ToInt32(StrVal);
            }
            catch { }
            return 0;
        }

        private void backgroundWorker4_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker1 = (BackgroundWorker)sender;
            while (!worker1.CancellationPending)
            {
                try
                {
                    Jalnotec.Messages.MsgReport MSG;
                    #region ppp
                    // Waits up to 300 ms for reply888Procecss to signal. A timeout loops back so a
                    // cancel request is noticed promptly.
                    if (MSGQueue.Count <= 0)
                    {
                        if (OMS888DataComingWaitHandle.WaitOne(300))
                        {
                            OMS888DataComingWaitHandle.Reset();
                        }
                        else
                        {
                            continue;
                        }
                    }
                    if (MSGQueue.Count != 0)
                    {
                        int Max = MSGQueue.Count;

                        for (int k = 0; k < Max; k++)
                        {
                            if (MSGQueue.Count > 0)
                            {
                                lock (MSGQueue.SyncRoot)
                                {
                                    // The count is checked again inside the lock, and the pass
                                    // stops if the queue was emptied after the unlocked check.
                                    if (MSGQueue.Count == 0)
                                    {
                                        WriteLogFile("Dana");
                                        break;
                                    }
                                    MSG = (Jalnotec.Messages.MsgReport)MSGQueue.Dequeue();
                                }
                            }
                            else
                                continue;

                            Jalnotec.Messages.MsgReport t = MSG;
                            // Each report goes to MsgProcess_All before MsgProcess, then to
                            // callRequestEvent asynchronously. The event handlers may therefore
                            // run while the next report is being processed.
                            MsgProcess_All.AnalyzeData_New(t);
                            MsgProcess.AnalyzeData_New(t);

                            if (callRequestEvent != null)
                            {
                                callRequestEvent.BeginInvoke(Jalnotec.Client.ReportClient.RequestType.Report, t, null, null);
                            }

                            WriteLogFile("backgroundWorker4_DoWork" + t.ordno + t.ordtype);
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                   WriteLogFile("BG Err!" + ex.ToString());
                }
            }
            if (worker1.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void backgroundWorker4_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker4_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void backgroundWorker5_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker1 = (BackgroundWorker)sender;
            while (!worker1.CancellationPending)
            {
                try
                {
                    // Unlike worker4 this loop does not wait on a handle; it polls MSGQueue2 with
                    // a one-millisecond sleep between passes.
                    if (MSGQueue2.Count != 0)
                    {
                        int Max = MSGQueue2.Count;

                        for (int k = 0; k < Max; k++)
                        {
                            Jalnotec.Messages.MsgReport MSG;
                            if (MSGQueue2.Count > 0)
                            {
                                lock (MSGQueue2.SyncRoot)
                                {
                                    if (MSGQueue2.Count == 0)
                                    {
                                        WriteLogFile("Dana");
                                        break;
                                    }
                                    MSG = (Jalnotec.Messages.MsgReport)MSGQueue2.Dequeue();
                                }
                            }
                            else
                                continue;

                            Jalnotec.Messages.MsgReport t = MSG;
                            // Reports from this queue go only to MsgProcess, not to
                            // MsgProcess_All.
                            MsgProcess.AnalyzeData_New(t);

                            if (callRequestEvent != null)
                            {
                                callRequestEvent.BeginInvoke(Jalnotec.Client.ReportClient.RequestType.Report, t, null, null);
                            }
                            WriteLogFile("backgroundWorker5_DoWork" + t.ordno + t.ordtype);
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteLogFile("BG Err!" + ex.ToString());
                }
                System.Threading.Thread.Sleep(1);
            }
            if (worker1.CancellationPending)
            {
                e.Cancel = true;
            }
            
        }

        private void backgroundWorker5_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker5_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Turns one '|'-split status frame into MsgReport objects on MSGQueue. Fields used: 1
        /// status, 2 market, 3 order number, 4 symbol, 5 month, 6 order type, 7 side, 8 price, 9
        /// quantity, 10 user id, 11 time as HHmmss, and 12 to 15 for fill and remaining-quantity
        /// data.
        /// </summary>
        private void reply888Procecss(String[] Msg)
        {
            WriteLogFile("reply888Procecss_Begin");
            String ps = Msg[7];
            String ottype = Msg[6];
            // "LMT" becomes "2" and "MKT" becomes "1", matching the ordtype codes used by the HTTP
            // futures orders; any other type passes through unchanged.
            if (ottype == "LMT")
            {
                ottype = "2";
            }
            else if (ottype == "MKT")
            {
                ottype = "1";
            }

            string commNo = "";
            string commYM = "";
            String STKPrice = "0";

            string cp = "";
            string comtype = "0";

            commNo = Msg[4];
            // For futures the symbol and month are used as sent, with strike 0.
            if (Msg[2] == "mFutures")//台期
            {
                commYM = Msg[5];
                STKPrice = "0";
                comtype = "0";
            }
            else if (Msg[2] == "mOptions")//台選
            {
                // An option symbol is read by position: three characters of product, a
                // five-character strike at index 3, a month letter at index 8 and a year digit at
                // index 9. A shorter symbol throws and the frame is lost.
                commNo = Msg[4].Substring(0, 3);
                comtype = "1";

                cp = Msg[4].Substring(8, 1);

                // Letters A to L mark calls and map to months 01 to 12. All other letters are
                // puts, and M to X map to 01 to 12 below.
                if (cp == "A" || cp == "B" || cp == "C" || cp == "D" || cp == "E" || cp == "F" || cp == "G" || cp == "H" || cp == "I" || cp == "J" || cp == "K" || cp == "L")
                {
                    cp = "C";
                }
                else
                {
                    cp = "P";
                }
                string CommYMTemp = "";
                if (cp == "C")
                {
                    string yearstr = Msg[4].Substring(8, 1);
                    switch (yearstr)
                    {
                        case "A":
                            CommYMTemp = "01";
                            break;
                        case "B":
                            CommYMTemp = "02";
                            break;
                        case "C":
                            CommYMTemp = "03";
                            break;
                        case "D":
                            CommYMTemp = "04";
                            break;
                        case "E":
                            CommYMTemp = "05";
                            break;
                        case "F":
                            CommYMTemp = "06";
                            break;
                        case "G":
                            CommYMTemp = "07";
                            break;
                        case "H":
                            CommYMTemp = "08";
                            break;
                        case "I":
                            CommYMTemp = "09";
                            break;
                        case "J":
                            CommYMTemp = "10";
                            break;
                        case "K":
                            CommYMTemp = "11";
                            break;
                        case "L":
                            CommYMTemp = "12";
                            break;
                    }
                }
                else
                    switch (Msg[4].Substring(8, 1))
                    {
                        case "M":
                            CommYMTemp = "01";
                            break;
                        case "N":
                            CommYMTemp = "02";
                            break;
                        case "O":
                            CommYMTemp = "03";
                            break;
                        case "P":
                            CommYMTemp = "04";
                            break;
                        case "Q":
                            CommYMTemp = "05";
                            break;
                        case "R":
                            CommYMTemp = "06";
                            break;
                        case "S":
                            CommYMTemp = "07";
                            break;
                        case "T":
                            CommYMTemp = "08";
                            break;
                        case "U":
                            CommYMTemp = "09";
                            break;
                        case "V":
                            CommYMTemp = "10";
                            break;
                        case "W":
                            CommYMTemp = "11";
                            break;
                        case "X":
                            CommYMTemp = "12";
                            break;
                    }
                // The full year is the first three digits of the current year plus the symbol's
                // year digit. If that lands before the current year, 10 is added. For example, in
                // a year ending in 9 a digit 0 first gives year 0 of the current decade, which is
                // earlier, so year 0 of the next decade is used.
                int CommYTemp = System.Convert.ToInt16(DateTime.Now.Year.ToString().Substring(0, 3) + Msg[4].Substring(9,1));
                int YNow = System.Convert.ToInt16(DateTime.Now.Year.ToString());
                if (YNow>CommYTemp)
                {
                    CommYTemp = CommYTemp + 10;
                }
                commYM = CommYTemp.ToString() + CommYMTemp;
                // Most strikes are the five digits read as an Int16, for example "17500" gives
                // 17500. Values above 32767 throw OverflowException and the frame is dropped.
                STKPrice = System.Convert.ToInt16(Msg[4].Substring(3, 5)).ToString();
                // TEO and GTO strikes use four digits and one decimal digit, for example "04505"
                // gives 450.5. A decimal digit of 0 is left off, so "04500" gives 450.
                if (commNo == "TEO" || commNo == "GTO")
                {
                    STKPrice = System.Convert.ToInt16(Msg[4].Substring(3, 4)).ToString();
                    if (Msg[4].Substring(7, 1) != "0")
                    {
                        STKPrice = STKPrice + "." + Msg[4].Substring(7, 1);
                    }
                }
            }
            switch (Msg[1])
            {
                case "osRejected"://拒絕
                    Jalnotec.Messages.MsgReport t = new Jalnotec.Messages.MsgReport();
                    t.ID = 245;
                    t.ID1 = 245;
                    // Both date fields use today's date plus the reply's HHmmss split into parts,
                    // for example "093015" gives " 09:30:15". A time shorter than six characters
                    // throws.
                    t.odrdt = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.ordno = Msg[3];
                    t.qty = Msg[9];
                    t.trdprc = Msg[8];
                    // Rejections carry code "E999" followed by field 12.
                    t.code = "E999" + Msg[12];
                    t.ordtype = ottype;//台(0,1)台(TXO/STO)
                    t.comtype = comtype;//指數股票用
                    t.ps = ps;
                    t.exh = "TIM";// exh
                    t.comno = commNo;
                    t.comYM = commYM;
                    t.STKPrice = STKPrice;
                    t.cp = cp;
                    t.TRDTimes = "0";
                    t.TRDqty = "0";
                    t.userid = Msg[10];
                    t.closeTRD = "N";
                    t.timenow = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.linesno = "1";
                    t.spread = "N";
                    t.opens = "0";
                    t.TPrice = "0";
                    t.Operator = "bos";
                    t.CNT = "0";
                    t.Company = mCompany;
                    t.rec_counter = 1;
                    lock (MSGQueue.SyncRoot)
                    {
                        MSGQueue.Enqueue(t);
                    }
                    OMS888DataComingWaitHandle.Set();
                    break;
                // Every case builds a report with ID 245 except the fill, which uses 244. Each
                // report is enqueued under SyncRoot and followed by a signal to worker4.
                case "osNew"://掛單
                    t = new Jalnotec.Messages.MsgReport();
                    t.ID = 245;
                    t.ID1 = 245;
                    t.odrdt = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.ordno = Msg[3];
                    t.qty = Msg[9];
                    t.trdprc = Msg[8];
                    t.code = "0000";
                    t.ordtype = ottype;//台(0,1)台(TXO/STO)
                    t.comtype = comtype;//指數股票用
                    t.ps = ps;
                    t.exh = "TIM";// exh
                    t.comno = commNo;
                    t.comYM = commYM;
                    t.STKPrice = STKPrice;
                    t.cp = cp;
                    t.TRDTimes = "0";
                    t.TRDqty = "0";
                    t.userid = Msg[10];
                    t.closeTRD = "N";
                    t.timenow = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.linesno = "1";
                    t.spread = "N";
                    t.opens = "0";
                    t.TPrice = "0";
                    t.Operator = "bos";
                    t.CNT = "0";
                    t.Company = mCompany;
                    t.rec_counter = 1;
                    lock (MSGQueue.SyncRoot)
                    {
                        MSGQueue.Enqueue(t);
                    }
                    OMS888DataComingWaitHandle.Set();
                    break;
                // Pending and completed cancels are both reported as ordtype "CXL" with CNT "1".
                case "osPendingCancel"://删戴中
                    t = new Jalnotec.Messages.MsgReport();
                    t.ID = 245;
                    t.ID1 = 245;
                    t.odrdt = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.ordno = Msg[3];
                    t.qty = Msg[9];
                    t.trdprc = Msg[8];
                    t.code = "0000";
                    t.ordtype = "CXL";//台(0,1)台(TXO/STO)
                    t.comtype = comtype;//指數股票用
                    t.ps = ps;
                    t.exh = "TIM";// exh
                    t.comno = commNo;
                    t.comYM = commYM;
                    t.STKPrice = STKPrice;
                    t.cp = cp;
                    t.TRDTimes = "0";
                    t.TRDqty = "0";
                    t.userid = Msg[10];
                    t.closeTRD = "N";
                    t.timenow = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.linesno = "1";
                    t.spread = "N";
                    t.opens = "0";
                    t.TPrice = "0";
                    t.Operator = "bos";
                    t.CNT = "1";
                    t.Company = mCompany;
                    t.rec_counter = 1;
                    lock (MSGQueue.SyncRoot)
                    {
                        MSGQueue.Enqueue(t);
                    }
                    OMS888DataComingWaitHandle.Set();
                    break;
                case "osCanceled"://删除
                    t = new Jalnotec.Messages.MsgReport();
                    t.ID = 245;
                    t.ID1 = 245;
                    t.odrdt = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.ordno = Msg[3];
                    t.qty = Msg[9];
                    t.trdprc = Msg[8];
                    t.code = "0000";
                    t.ordtype = "CXL";//台(0,1)台(TXO/STO)
                    t.comtype = comtype;//指數股票用
                    t.ps = ps;
                    t.exh = "TIM";// exh
                    t.comno = commNo;
                    t.comYM = commYM;
                    t.STKPrice = STKPrice;
                    t.cp = cp;
                    t.TRDTimes = "0";
                    t.TRDqty = "0";
                    t.userid = Msg[10];
                    t.closeTRD = "N";
                    t.timenow = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.linesno = "1";
                    t.spread = "N";
                    t.opens = "0";
                    t.TPrice = "0";
                    t.Operator = "bos";
                    t.CNT = "1";
                    t.Company = mCompany;
                    t.rec_counter = 1;
                    lock (MSGQueue.SyncRoot)
                    {
                        MSGQueue.Enqueue(t);
                    }
                    OMS888DataComingWaitHandle.Set();
                    break;
                // A replace is reported as ordtype "UPD" with CNT "1".
                case "osReplaced":	//更量
                    t = new Jalnotec.Messages.MsgReport();
                    t.ID = 245;
                    t.ID1 = 245;
                    t.odrdt = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.ordno = Msg[3];
                    t.qty = Msg[9];
                    t.trdprc = Msg[8];
                    t.code = "0000";
                    t.ordtype = "UPD";//台(0,1)台(TXO/STO)
                    t.comtype = comtype;//指數股票用
                    t.ps = ps;
                    t.exh = "TIM";// exh
                    t.comno = commNo;
                    t.comYM = commYM;
                    t.STKPrice = STKPrice;
                    t.cp = cp;
                    t.TRDTimes = "0";
                    t.TRDqty = "0";
                    t.userid = Msg[10];
                    t.closeTRD = "N";
                    t.timenow = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.linesno = "1";
                    t.spread = "N";
                    t.opens = "0";
                    t.TPrice = "0";
                    t.Operator = "bos";
                    t.CNT = "1";
                    t.Company = mCompany;
                    t.rec_counter = 1;
                    lock (MSGQueue.SyncRoot)
                    {
                        MSGQueue.Enqueue(t);
                    }
                    OMS888DataComingWaitHandle.Set();
                    break;
                case "osDelayOrder": //已删除(ActionRecord)
                    // A delayed-order frame produces a report only when field 14 is not "N".
                    // Quantity and price then come from fields 14 and 15, and closeTRD is "Y" when
                    // that quantity is zero or less.
                    if (Msg[14] != "N")
                    {
                        t = new Jalnotec.Messages.MsgReport();
                        t.ID = 245;
                        t.ID1 = 245;
                        t.odrdt = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                        t.ordno = Msg[3];
                        t.qty = Msg[14];
                        t.trdprc = Msg[15];
                        t.code = "0000";
                        t.ordtype = ottype;//台(0,1)台(TXO/STO)
                        t.comtype = comtype;//指數股票用
                        t.ps = ps;
                        t.exh = "TIM";// exh
                        t.comno = commNo;
                        t.comYM = commYM;
                        t.STKPrice = STKPrice;
                        t.cp = cp;
                        t.TRDTimes = Msg[12];
                        t.TRDqty = Msg[13];
                        t.userid = Msg[10];
                        if (System.Convert.ToInt16(t.qty) <= 0)
                        {
                            t.closeTRD = "Y";
                        }
                        else
                        {
                            t.closeTRD = "N";
                        }
                        t.timenow = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                        t.linesno = "1";
                        t.spread = "N";
                        t.opens = "0";
                        t.TPrice = "0";
                        t.Operator = "bos";
                        t.CNT = "0";
                        t.Company = mCompany;
                        t.rec_counter = 1;
                        lock (MSGQueue.SyncRoot)
                        {
                            MSGQueue.Enqueue(t);
                        }
                        OMS888DataComingWaitHandle.Set();
                    }
                    break;
                case "osPartiallyFilled"://成交!
                    // The fill report's order number is the order number, a space, "1" and field
                    // 12. For example "A0001" with field 12 "3" gives "A0001 13".
                    String MsgStr = Msg[3] + " 1" + Msg[12];
                    t = new Jalnotec.Messages.MsgReport();
                    t.ID = 244;
                    t.ID1 = 244;
                    t.odrdt = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.ordno = MsgStr;
                    t.qty = Msg[9];
                    t.trdprc = Msg[8];
                    t.code = "0000";
                    t.ordtype = ottype;//台(0,1)台(TXO/STO)
                    t.comtype = comtype;//指數股票用
                    t.ps = ps;
                    t.exh = "TIM";// exh
                    t.comno = commNo;
                    t.comYM = commYM;
                    t.STKPrice = STKPrice;
                    t.cp = cp;
                    t.TRDTimes = Msg[12];
                    t.TRDqty = Msg[13];
                    t.userid = Msg[10];
                    t.closeTRD = "Y";
                    t.timenow = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                    t.linesno = "1";
                    t.spread = "N";
                    t.opens = "0";
                    t.TPrice = "0";
                    t.Operator = "bos";
                    t.CNT = "1";
                    t.Company = mCompany;
                    t.rec_counter = 1;
                    lock (MSGQueue.SyncRoot)
                    {
                        MSGQueue.Enqueue(t);
                    }
                    OMS888DataComingWaitHandle.Set();
                        // After the fill, a second report with ID 245 carries the remaining
                        // quantity from field 14 when it is not "N", and closeTRD is "Y" once
                        // nothing is left.
                        if (Msg[14] != "N")
                        {
                            t = new Jalnotec.Messages.MsgReport();
                            t.ID = 245;
                            t.ID1 = 245;
                            t.odrdt = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                            t.ordno = Msg[3];
                            t.qty = Msg[14];
                            t.trdprc = Msg[15];
                            t.code = "0000";
                            t.ordtype = ottype;//台(0,1)台(TXO/STO)
                            t.comtype = comtype;//指數股票用
                            t.ps = ps;
                            t.exh = "TIM";// exh
                            t.comno = commNo;
                            t.comYM = commYM;
                            t.STKPrice = STKPrice;
                            t.cp = cp;
                            t.TRDTimes = Msg[12];
                            t.TRDqty = Msg[13];
                            t.userid = Msg[10];
                            if (System.Convert.ToInt16(t.qty)<=0)
                            {
                                t.closeTRD = "Y";
                            }
                            else
                            {
                                t.closeTRD = "N";
                            }
                            t.timenow = System.DateTime.Now.ToString("yyyyMMdd") + " " + Msg[11].Substring(0, 2) + ":" + Msg[11].Substring(2, 2) + ":" + Msg[11].Substring(4, 2);
                            t.linesno = "1";
                            t.spread = "N";
                            t.opens = "0";
                            t.TPrice = "0";
                            t.Operator = "bos";
                            t.CNT = "0";
                            t.Company = mCompany;
                            t.rec_counter = 1;
                            lock (MSGQueue.SyncRoot)
                            {
                                MSGQueue.Enqueue(t);
                            }
                            OMS888DataComingWaitHandle.Set();
                        }
                    break;
                // Status values not listed above produce no report.
                default:
                    break;
            }
            WriteLogFile("reply888Procecss_End");
        }

        /// <summary>
        /// Sends one TIM futures order from the scratch fields. It uses the socket when the channel
        /// is OMS and OrderCHK knows the commodity, and otherwise posts through TaiwanFutureOrder.
        /// </summary>
        private void sendOrderTIM()
        {
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS && OrderCHK.GetOrderValuesByKey(comno)!="")//如果轉成OMS
            {
                WriteLogFile("開始台期走OMS下單");
                string OrderInfo = "";
                //01台期2
                OrderInfo += "2|" + FLogonID + "|";
                OrderInfo = OrderInfo + mACTNO + "|";
                OrderInfo = OrderInfo + mCompany + "|";
                OrderInfo = OrderInfo + comno + "|";
                OrderInfo = OrderInfo + comym + "|";
                if (utprice == "0")
                {
                    OrderInfo += "MKT|";
                }
                else
                {
                    OrderInfo += "LMT|";
                }
                OrderInfo = OrderInfo + utprice + "|";
                OrderInfo = OrderInfo + OrderQty + "|";
                if (NameTemp == "B")
                {
                    OrderInfo += "B|";
                }
                else if (NameTemp == "S")
                {
                    OrderInfo += "S|";
                }
                OrderInfo += "mFutures|";
                // Opens "0", "1" and "2" give tifROD, tifFOK and tifIOC. Any other value writes no
                // time-in-force field, so the later fields move one position left.
                if (opensTemp == "0")
                {
                    OrderInfo += "tifROD|";
                }
                else if (opensTemp == "1")
                {
                    OrderInfo += "tifFOK|";
                }
                else if (opensTemp == "2")
                {
                    OrderInfo += "tifIOC|";
                }
                // dtOver "Y" becomes peRolled; anything else, including the "N" worker3 fills in
                // for a blank value, is sent as "N".
                if (dt == "Y")
                {
                    OrderInfo += "peRolled|";
                }
                else
                {
                    OrderInfo += "N|";
                }
                OrderInfo += "   N|$" ;
                byte[] send = Encoding.ASCII.GetBytes(OrderInfo);
                gClient.Handler.BeginSend(send, 0, send.Length, 0,
                    new AsyncCallback(SendCallback1), gClient.Handler);
                WriteLogFile("開始台期走OMS下單END");
                // The same packet text, tagged TX_ALL with the account and company, is queued for
                // worker1's signed log.
                PacketCAQueue.Enqueue(OrderInfo + ",TX_ALL," + mACTNO + "," + mCompany);
            }
            else
            {
                TaiwanFutureOrder OrderS = new TaiwanFutureOrder();
                OrderS.PRF_CA_CN = PRF_CA_CN;
                OrderS.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                OrderS.sendURL = msendURL + "/GLProject/processTIMOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" +
                    System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";
                OrderS.actno = mACTNO;
                OrderS.actname = mUserName;
                OrderS.command = "0";

                // The HTTP route encodes market as ordtype "1" and limit as "2".
                if (utprice == "0")
                {
                    OrderS.ordtype = "1";
                }
                else
                {
                    OrderS.ordtype = "2";
                }

                OrderS.utprice = utprice;
                OrderS.comno = comno;
                OrderS.stkprice = "";
                OrderS.offset = "";
                OrderS.comym = comym;
                OrderS.qty = OrderQty;
                OrderS.ps = NameTemp;
                OrderS.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                OrderS.company = mCompany;
                OrderS.actip = "0";
                OrderS.login = "bos";
                OrderS.Operator = "bos";
                OrderS.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                OrderS.neworder = "Y";
                OrderS.dtover = dt;

                // For a calendar spread, each leg's month is built from the first three digits of
                // the current year, the leg's year digit and a two-digit month. For example, year
                // digit 5 and month 3 give the current decade's year 5 followed by "03".
                if (qbTemp.CommodityType == QuotationBoard.enumCommodityType.SpreadYM)
                {
                    QuotationBoard.struc_spreadYMKey skeySpread = qbTemp.SpreadYMKey;

                    string TempYear = System.DateTime.Now.Year.ToString().Substring(0, 3);

                    OrderS.spread = "6";
                    OrderS.comym = TempYear + skeySpread.year1.ToString() + skeySpread.month1.ToString().PadLeft(2, '0');
                    OrderS.comno2 = comno;
                    OrderS.comym2 = TempYear + skeySpread.year2.ToString() + skeySpread.month2.ToString().PadLeft(2, '0');
                    OrderS.stkprice2 = "";
                    OrderS.cp2 = "";

                    // The spread's sides are reversed onto the legs: buying the spread sells leg 1
                    // and buys leg 2, and selling it does the opposite.
                    if (NameTemp == "B")
                    {
                        OrderS.ps = "S";
                        OrderS.ps2 = "B";
                    }
                    else
                    {
                        OrderS.ps = "B";
                        OrderS.ps2 = "S";
                    }
                }
                else
                {
                    OrderS.spread = "N";
                }

                OrderS.opens = opensTemp;

                try
                {
                    // SendMessage blocks worker3 until the server answers. An rtn other than "1"
                    // shows the returned status in a message box with DefaultDesktopOnly, because
                    // no form owns this thread.
                    OrderS.SendMessage();

                    if (OrderS.rtn != "1")
                    {
                        MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", OrderS.status),
                           "下單失敗", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                catch (Exception e)
                {
                    WriteLogFile("下單失敗:" + e.ToString());
                    MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", e.Message),
                       "下單失敗", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
        }

        /// <summary>
        /// 做成聯機序號做下單
        /// </summary>
        /// <param name="YM">中間字</param>
        /// <param name="comno">商品名稱(類別)</param>
        /// <param name="Stkprc">履約價格</param>
        /// <returns></returns>
        private string OPMONCHR(string YM, string comno, string Stkprc)
        {
            string YEAR = "";
            string MON = "";
            string Right1 = "";
            string Left3 = "";

            string Result = "";

            Right1 = Strings.Right(comno, 1);
            MON = YM.Substring(4, 2);
            YEAR = YM.Substring(3, 1);
            // A commodity ending in 'C' uses letters A to L for months 01 to 12. Every other
            // ending uses M to X. An unknown month leaves only the year digit.
            switch (Right1)
            {
                case "C":
                    switch (MON)
                    {
                        case "01":
                            Result = "A" + YEAR;
                            break;
                        case "02":
                            Result = "B" + YEAR;
                            break;
                        case "03":
                            Result = "C" + YEAR;
                            break;
                        case "04":
                            Result = "D" + YEAR;
                            break;
                        case "05":
                            Result = "E" + YEAR;
                            break;
                        case "06":
                            Result = "F" + YEAR;
                            break;
                        case "07":
                            Result = "G" + YEAR;
                            break;
                        case "08":
                            Result = "H" + YEAR;
                            break;
                        case "09":
                            Result = "I" + YEAR;
                            break;
                        case "10":
                            Result = "J" + YEAR;
                            break;
                        case "11":
                            Result = "K" + YEAR;
                            break;
                        case "12":
                            Result = "L" + YEAR;
                            break;
                    }
                    break;
                default:
                    switch (MON)
                    {
                        case "01":
                            Result = "M" + YEAR;
                            break;
                        case "02":
                            Result = "N" + YEAR;
                            break;
                        case "03":
                            Result = "O" + YEAR;
                            break;
                        case "04":
                            Result = "P" + YEAR;
                            break;
                        case "05":
                            Result = "Q" + YEAR;
                            break;
                        case "06":
                            Result = "R" + YEAR;
                            break;
                        case "07":
                            Result = "S" + YEAR;
                            break;
                        case "08":
                            Result = "T" + YEAR;
                            break;
                        case "09":
                            Result = "U" + YEAR;
                            break;
                        case "10":
                            Result = "V" + YEAR;
                            break;
                        case "11":
                            Result = "W" + YEAR;
                            break;
                        case "12":
                            Result = "X" + YEAR;
                            break;
                    }
                    break;
            }

            Left3 = Strings.Left(comno, 3);
            switch (Left3)
            {
                // TXO and XIO pad a four-digit strike with one leading zero and keep five digits
                // as they are. Any other length leaves Result as just the month letter and year.
                case "TXO":
                    if (Stkprc.Length == 4)
                    {
                        Result = Left3 + "0" + Stkprc + Result;
                    }
                    if (Stkprc.Length == 5)
                    {
                        Result = Left3 + Stkprc + Result;
                    }
                    break;
                case "TFO":
                    if (Stkprc.Length == 3)
                    {
                        Result = Left3 + "00" + Stkprc + Result;
                    }
                    if (Stkprc.Length == 4)
                    {
                        Result = Left3 + "0" + Stkprc + Result;
                    }
                    break;
                // TEO and GTO accept only three-digit strikes, wrapping them with a zero on each
                // side, for example "450" gives "04500".
                case "TEO":
                    if (Stkprc.Length == 3)
                    {
                        Result = Left3 + "0" + Stkprc + "0" + Result;
                    }
                    break;
                case "XIO":
                    if (Stkprc.Length == 4)
                    {
                        Result = Left3 + "0" + Stkprc + Result;
                    }
                    if (Stkprc.Length == 5)
                    {
                        Result = Left3 + Stkprc + Result;
                    }
                    break;
                case "GTO":
                    if (Stkprc.Length == 3)
                    {
                        Result = Left3 + "0" + Stkprc + "0" + Result;
                    }
                    break;
                default:
                    // Other commodities take the last four digits of the zero-padded strike plus a
                    // trailing zero, for example "75" gives "00750".
                    Stkprc = Strings.Right("00000" + Stkprc, 4) + "0";
                    Result = Strings.Left(comno, 3) + Stkprc + Result;
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Sends one TIM option order from the scratch fields. On the OMS channel it always uses
        /// the socket, with no commodity check like sendOrderTIM's; otherwise it posts through
        /// TaiwanOptionOrder.
        /// </summary>
        private void sendOrderOPT()
        {
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.OMS)//如果轉成OMS
            {
                WriteLogFile("開始台期走OMS下單");
                string OrderInfo = "";
                //01台期2
                OrderInfo += "2|" + FLogonID + "|";
                OrderInfo = OrderInfo + mACTNO + "|";
                OrderInfo = OrderInfo + mCompany + "|";
                WriteLogFile("qbTemp.fKey.StrikePrice = " + qbTemp.fKey.StrikePrice);
                // The contract field joins the commodity, the call/put byte read as a character,
                // and the strike divided by 10000. For example a StrikePrice of 175000000 gives
                // 17500.
                OrderInfo = OrderInfo + comno + System.Convert.ToString((char)qbTemp.fKey.bOption) + System.Convert.ToString(System.Convert.ToDouble(qbTemp.fKey.StrikePrice) / 10000) + "|";
                OrderInfo = OrderInfo + comym + "|";
                if (utprice == "0")
                {
                    OrderInfo += "MKT|";
                }
                else
                {
                    OrderInfo += "LMT|";
                }
                OrderInfo = OrderInfo + utprice + "|";
                OrderInfo = OrderInfo + OrderQty + "|";
                if (NameTemp == "B")
                {
                    OrderInfo += "B|";
                }
                else if (NameTemp == "S")
                {
                    OrderInfo += "S|";
                }
                OrderInfo += "mOptions|";
                if (opensTemp == "0")
                {
                    OrderInfo += "tifROD|";
                }
                else if (opensTemp == "1")
                {
                    OrderInfo += "tifFOK|";
                }
                else if (opensTemp == "2")
                {
                    OrderInfo += "tifIOC|";
                }
                // NewOrder "Y" opens a position (peOpen); any other value closes one (peClose).
                if (NewOrderTemp == "Y")
                {
                    OrderInfo += "peOpen|";
                }
                else
                {
                    OrderInfo += "peClose|";
                }
                OrderInfo += "   N|$";

                byte[] send = Encoding.ASCII.GetBytes(OrderInfo);
                gClient.Handler.BeginSend(send, 0, send.Length, 0,
                    new AsyncCallback(SendCallback1), gClient.Handler);
                WriteLogFile("OrderINFO = " + OrderInfo);
                // The option packet is logged under the OPT_ALL market tag, unlike the TX_ALL tag
                // used for futures.
                PacketCAQueue.Enqueue(OrderInfo + ",OPT_ALL," + mACTNO + "," + mCompany);
            }
            else
            {
                TaiwanOptionOrder OrderS = new TaiwanOptionOrder();
                OrderS.PRF_CA_CN = PRF_CA_CN;
                OrderS.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                OrderS.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" +
                    System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";
                OrderS.command = "0";
                OrderS.actno = mACTNO;
                OrderS.actname = mUserName;

                if (utprice == "0")
                {
                    OrderS.ordtype = "1";
                }
                else
                {
                    OrderS.ordtype = "2";
                }

                OrderS.utprice = utprice;
                OrderS.comno = comno;
                OrderS.comym = comym;
                OrderS.stkprice = System.Convert.ToString(System.Convert.ToDouble(qbTemp.fKey.StrikePrice) / 10000);
                // opens is first set to "0" and then overwritten by opensTemp below, so the
                // order's own time-in-force is what gets sent.
                OrderS.opens = "0";
                OrderS.cp = System.Convert.ToString((char)qbTemp.fKey.bOption);
                OrderS.qty = OrderQty;
                OrderS.ps = NameTemp;
                OrderS.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                OrderS.company = mCompany;
                OrderS.actip = "0";
                OrderS.login = "bos";
                // NewOrderTemp is sent as both newqty and neworder.
                OrderS.newqty = NewOrderTemp;
                OrderS.neworder = NewOrderTemp;
                OrderS.Operator = "bos";

                OrderS.opens = opensTemp;

                try
                {
                    OrderS.SendMessage();
                    if (OrderS.rtn != "1")
                    {
                        MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", OrderS.status),
                            "下單失敗", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                catch (Exception e)
                {
                    WriteLogFile("下單失敗:" + e.ToString());
                    MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", e.Message),
                        "下單失敗", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
        }

        /// <summary>
        /// Sends one order on a non-TIM exchange through GLFutureOrder. The price is split by the
        /// symbol's fraction code, and the sequence number is reported with the returned order
        /// number on success.
        /// </summary>
        private void sendOrderGL()
        {
            // SEQ is copied first because the blocking SendMessage below could otherwise report a
            // sequence number changed after this point.
            string SEQTemp = SEQ;
            GLFutureOrder OrderS = new GLFutureOrder();
            OrderS.PRF_CA_CN = PRF_CA_CN;
            OrderS.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
            OrderS.sendURL = msendURL + "/GLProject/processGLOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" +
                System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";
            OrderS.command = "0";
            OrderS.actno = mACTNO;
            OrderS.actname = mUserName;
            OrderS.login = "bos";

            if (utprice == "0")
            {
                OrderS.ordtype = "MKT";
            }
            else
            {
                OrderS.ordtype = "LMT";
            }

            OrderS.comno = fenrenoSwitch.getCommodityID(qbTemp).Trim();
            OrderS.comym = comym;
            OrderS.qty = OrderQty;
            OrderS.ps = NameTemp;
            OrderS.company = mCompany;
            OrderS.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            OrderS.dtover = dt;
            // The fraction code is looked up by the commodity ID and board name joined with a
            // space, while the order itself carries the trimmed ID alone.
            string symTemp = fenrenoSwitch.getCommodityID(qbTemp) + " " + qbTemp.Name;
            string minprc2 = "";
            minprc2 = FuturecomymChk.Getminprc2(symTemp);

            OrderS.utprice = utprice;
            OrderS.utprice2 = "0";
            if (minprc2 == "32")
            {
                string[] Fields;
                // For a market order the shared utprice field is set to "0'0" so the split below
                // yields "0" and "0". That field keeps the new value afterwards.
                if (OrderS.ordtype == "MKT")
                {
                    this.utprice = "0'0";
                }
                Fields = this.utprice.Replace("'", "$").Split('$');
                OrderS.utprice = Fields[0];
                // "97'16" gives utprice 97 and utprice2 16. A limit price with no apostrophe
                // leaves Fields with one element, and Fields[1] throws; the catch below reports
                // that as a failed order.
                OrderS.utprice2 = System.Convert.ToString(System.Convert.ToDecimal(Fields[1]) * (decimal)1);
            }
            else if (minprc2 == "4" || minprc2 == "8")
            {
                string[] Strs;
                String Str2;
                if (OrderS.ordtype == "MKT")
                {
                    // For a market order the shared field becomes "0.0", so the split gives "0"
                    // and a fraction of 0.
                    this.utprice = "0.0";
                }
                Strs = this.utprice.Split('.');
                OrderS.utprice = Strs[0];
                // "1234.75" with code 8 gives utprice 1234 and utprice2 (1234.75 − 1234) × 8 = 6.
                // A price without '.' gives a fraction of 0.
                Str2 = System.Convert.ToString((System.Convert.ToDouble(this.utprice) - System.Convert.ToInt32(Strs[0])) * System.Convert.ToInt32(minprc2));
                OrderS.utprice2 = Str2;
            }
            OrderS.utprice4 = "0";
            OrderS.utprice5 = "0";
            // Both fraction fields echo the code found for the symbol; the check just after sets
            // the same value again for 32.
            OrderS.minprc2 = minprc2;
            OrderS.utprice6 = minprc2;
            if (minprc2 == "32")
            {
                OrderS.minprc2 = "32";
                OrderS.utprice6 = "32";
            }

            OrderS.Operator = "bos";
            OrderS.stkprice = "0";
            OrderS.cp = "N";
            try
            {
                OrderS.SendMessage();
                if (OrderS.rtn == "1")
                {
                    // Only a successful send (rtn "1") raises SEQ_NO_Event, asynchronously,
                    // pairing the saved sequence number with the new order number.
                    WriteLogFile("SEQ_T = " + SEQTemp + ",Ordno = " + OrderS.ordno);
                    if (SEQ_NO_Event != null)
                    {
                        SEQ_NO_Event.BeginInvoke(SEQTemp, OrderS.ordno, null, null);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", OrderS.status),
                        "下單失敗", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch (Exception e)
            {
                WriteLogFile("下單失敗:" + e.ToString());
                MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", e.Message),
                    "下單失敗", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

            }
        }

        /// <summary>
        /// Appends a timestamped line to an in-memory buffer; nothing reaches disk until timer3
        /// flushes it. Milliseconds are padded to three digits, so 7 is written as "007".
        /// </summary>
        private void WriteLogFile(string input)
        {
            try
            {
                string strTemp;
                strTemp = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
                WriteLogFileStr = WriteLogFileStr + System.DateTime.Now.ToString("HH:mm:ss") + "." + strTemp + " " + input + "\r\n";
            }
            catch (Exception ex)
            {
  
            }
        }

        /// <summary>
        /// Buffer that WriteLogFile appends to and timer3 empties, written from many threads
        /// without a lock.
        /// </summary>
        string WriteLogFileStr = "";

        private void timer3_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Skips this tick if the previous flush is still running, since timer callbacks can
            // overlap on pool threads.
            if (!timer3Flag)
            {
                timer3Flag = true;
                try
                {
                    if (WriteLogFileStr != "")
                    {

                        // Appends to logs\OMS_log plus today's yyyyMMdd date plus .txt, relative
                        // to the current directory. OpenOrCreate followed by a seek to the end
                        // adds to the file instead of overwriting it.
                        System.IO.FileStream wFile = new System.IO.FileStream(@".\logs\OMS_log" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);

                        // The log file is written in Big5 so that the Chinese log text is kept.
                        System.IO.StreamWriter sw = new System.IO.StreamWriter(wFile, Encoding.GetEncoding("Big5"));
                        sw.BaseStream.Seek(0, System.IO.SeekOrigin.End);  // 指向檔案尾
                        sw.Write(WriteLogFileStr);
                        sw.Flush();
                        sw.Close();

                        // The buffer is cleared only after a successful write, so when a write
                        // fails the same lines are tried again next minute.
                        WriteLogFileStr = "";
                    }


                }
                catch (Exception ex)
                {
                    // Any failure, for example a missing logs folder, shows a message box each
                    // minute while it persists.
                    MessageBox.Show(ex.Message);
                    timer3Flag = false;
                }

                timer3Flag = false;
            }
        }

        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker1 = (BackgroundWorker)sender;

            while (!worker1.CancellationPending)
            {
                TradeOrderInfo Order;
                try
                {
                    #region ppp
                    // Waits up to 300 ms for a SendOrder signal, then loops so cancellation is
                    // checked. The wait is skipped while orders remain queued.
                    if (SendOrderQue.Count <= 0)
                    {
                        if (FDataComingWaitHandle.WaitOne(300))
                        {
                            FDataComingWaitHandle.Reset();
                        }
                        else
                        {
                            continue;
                        }
                    }
                    if (SendOrderQue.Count != 0)
                    {
                        int Max = SendOrderQue.Count;
                        for (int k = 0; k < Max; k++)
                        {
                            if (SendOrderQue.Count > 0)
                            {
                                lock (SendOrderQue.SyncRoot)
                                {
                                    // The count is checked again under the lock, and the pass
                                    // stops if the queue was emptied after the unlocked check.
                                    if (SendOrderQue.Count == 0)
                                    {
                                        WriteLogFile("Dana");
                                        break;
                                    }
                                    Order = (TradeOrderInfo)SendOrderQue.Dequeue();
                                }
                            }
                            else
                                continue;

                            // The order's account and company replace mACTNO and mCompany and stay
                            // there after the order. The SendOrder overloads that default to these
                            // fields then use the last order's values.
                            mACTNO = Order.actno;
                            mCompany = Order.Company;

                            SEQ = Order.SEQ_NO;
                            NameTemp = Order.Name;
                            qbTemp = Order.qb;
                            NewOrderTemp = Order.NewOrder;

                            string ExchangeId = System.Text.Encoding.ASCII.GetString(Order.qb.fKey.ExchangeID).Trim();

                            // Orders are dropped without notice when the board has no price
                            // ("--"), when a spread's price equals its null value, or when the
                            // commodity is unknown or has no settlement year and month.
                            if (Order.qb.OrderPrice == "--")
                            {
                                continue;
                            }
                            if (Order.qb.CommodityType == QuotationBoard.enumCommodityType.SpreadYM && Order.qb.OrderPrice == Order.qb.CommodityNullValue.ToString())
                            {
                                continue;
                            }
                            if (Order.qb.CommodityType == QuotationBoard.enumCommodityType.Unknown || (Order.qb.fKey.bSettlementMonth == 0 && Order.qb.fKey.bSettlementYear == 0))
                            {
                                continue;
                            }
                            // An order on exchange TIM with an option byte of 78 goes the futures
                            // way; any other TIM order goes the options way, and every other
                            // exchange goes the GL way.
                            if (ExchangeId == "TIM" && Order.qb.fKey.bOption == 78)
                            {
                                SelectedTab = "TIM";
                            }
                            else if (ExchangeId == "TIM" && Order.qb.fKey.bOption != 78)
                            {
                                SelectedTab = "OPT";
                            }
                            else if (ExchangeId != "TIM")
                            {
                                SelectedTab = "GL";
                            }

                            utprice = Order.qb.OrderPrice.ToString();
                            comno = System.Text.Encoding.ASCII.GetString(Order.qb.fKey.CommodityID).Trim();
                            if (SelectedTab == "TIM")
                            {
                                // For TIM futures the commodity ID from the switch table replaces
                                // the raw ID from the quotation key.
                                comno = fenrenoSwitch.getCommodityID(Order.qb);
                            }
                            comym = Order.qb.SettingDate.Trim();
                            OrderQty = Order.Qty;

                            dt = Order.dtOver;
                            // A blank or null dtOver is stored as "N" before the send methods read
                            // it.
                            if (dt == "" || dt == null)
                            {
                                dt = "N";
                            }

                            opensTemp = Order.Opens;

                            // The send methods run on this thread and block on network calls, so
                            // orders go out strictly one at a time in queue order.
                            if (SelectedTab == "TIM")
                            {
                                sendOrderTIM();
                            }
                            else if (SelectedTab == "OPT")
                            {
                                sendOrderOPT();
                            }
                            else if (SelectedTab == "GL")
                            {
                                sendOrderGL();
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    WriteLogFile("BG Err!" + ex.ToString());
                }
            }
            if (worker1.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void backgroundWorker3_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Queues an order for worker3 and returns true, meaning queued, not sent. It returns false
        /// only when the certificate gate failed. The company is whatever mCompany holds at the
        /// time of the call.
        /// </summary>
        public bool SendOrder(QuotationBoard qb, string Name, string Qty, string Opens, string NewOrder, string dtOver, string actno)
        {
            if (!CACheck)
            {
                WriteLogFile("CA檢核失敗,無法下單!");
                return false;
            }
            TradeOrderInfo ExeSendOrder = new TradeOrderInfo();

            // The board is cloned so later changes to the caller's board do not reach the queued
            // order.
            ExeSendOrder.qb = qb.Clone();
            ExeSendOrder.Name = Name;
            ExeSendOrder.Qty = Qty;
            ExeSendOrder.Opens = Opens;
            ExeSendOrder.NewOrder = NewOrder;
            ExeSendOrder.dtOver = dtOver;
            ExeSendOrder.actno = actno;
            ExeSendOrder.Company = mCompany;
            ExeSendOrder.SEQ_NO = "";

            lock (SendOrderQue.SyncRoot)
            {
                SendOrderQue.Enqueue(ExeSendOrder);
            }
            // The signal wakes worker3 at once instead of after its 300 ms poll.
            FDataComingWaitHandle.Set();
            return true;
        }

        /// <summary>
        /// Same as the first overload but uses the caller's company instead of mCompany.
        /// </summary>
        public bool SendOrder(QuotationBoard qb, string Name, string Qty, string Opens, string NewOrder, string dtOver, string actno, string Company)
        {
            if (!CACheck)
            {
                WriteLogFile("CA檢核失敗,無法下單!");
                return false;
            }
            TradeOrderInfo ExeSendOrder = new TradeOrderInfo();

            ExeSendOrder.qb = qb.Clone();
            ExeSendOrder.Name = Name;
            ExeSendOrder.Qty = Qty;
            ExeSendOrder.Opens = Opens;
            ExeSendOrder.NewOrder = NewOrder;
            ExeSendOrder.dtOver = dtOver;
            ExeSendOrder.actno = actno;
            ExeSendOrder.Company = Company;
            ExeSendOrder.SEQ_NO = "";

            lock (SendOrderQue.SyncRoot)
            {
                SendOrderQue.Enqueue(ExeSendOrder);
            }
            FDataComingWaitHandle.Set();
            return true;
        }

        /// <summary>
        /// Before queueing, reloads the identity fields from CurrentClientLogin, so an account
        /// switched to by a cancel path is replaced by the login's own. It also carries the
        /// caller's sequence number for the SEQ_NO_Event.
        /// </summary>
        public bool SendOrder(QuotationBoard qb, string Name, string Qty, string Opens, string NewOrder, string dtOver, string actno, string Company, string SEQ_NO)
        {
            if (!CACheck)
            {
                WriteLogFile("CA檢核失敗,無法下單!");
                return false;
            }
            mUK = ClientLogin.CurrentClientLogin.xmlUK;
            mIDNO = ClientLogin.CurrentClientLogin.IDNO;
            mACTNO = ClientLogin.CurrentClientLogin.Actno;
            mUserName = ClientLogin.CurrentClientLogin.xmlUserName;
            mCompany = ClientLogin.CurrentClientLogin.xmlCOMPANY;
            TradeOrderInfo ExeSendOrder = new TradeOrderInfo();

            ExeSendOrder.qb = qb.Clone();
            ExeSendOrder.Name = Name;
            ExeSendOrder.Qty = Qty;
            ExeSendOrder.Opens = Opens;
            ExeSendOrder.NewOrder = NewOrder;
            ExeSendOrder.dtOver = dtOver;
            ExeSendOrder.actno = actno;
            ExeSendOrder.Company = Company;
            ExeSendOrder.SEQ_NO = SEQ_NO;

            lock (SendOrderQue.SyncRoot)
            {
                SendOrderQue.Enqueue(ExeSendOrder);
            }
            FDataComingWaitHandle.Set();
            return true;
        }

        /// <summary>
        /// Uses the current mACTNO and mCompany, which worker3 may have changed to those of an
        /// earlier order.
        /// </summary>
        public bool SendOrder(QuotationBoard qb, string Name, string Qty, string Opens, string NewOrder, string dtOver)
        {
            if (!CACheck)
            {
                WriteLogFile("CA檢核失敗,無法下單!");
                return false;
            }
            TradeOrderInfo ExeSendOrder = new TradeOrderInfo();

            ExeSendOrder.qb = qb.Clone();
            ExeSendOrder.Name = Name;
            ExeSendOrder.Qty = Qty;
            ExeSendOrder.Opens = Opens;
            ExeSendOrder.NewOrder = NewOrder;
            ExeSendOrder.dtOver = dtOver;
            ExeSendOrder.actno = mACTNO;
            ExeSendOrder.Company = mCompany;
            ExeSendOrder.SEQ_NO = "";

            lock (SendOrderQue.SyncRoot)
            {
                SendOrderQue.Enqueue(ExeSendOrder);
            }
            FDataComingWaitHandle.Set();
            return true;
        }

        /// <summary>
        /// 回覆狀態轉為中文
        /// </summary>
        /// <param name="orderName">1=LMT 2=MKT買 3=MKT賣 4=MWP</param>
        /// <param name="errCode">errCode</param>
        /// <returns></returns>
        private String getRtnMessage(String orderName, String errCode)
        {
            string response = "";
            string subType = "";

            // The numeric kinds "1" to "4" and the order types LMT, MKT, STP, SWL and STL all
            // count as new orders.
            if (orderName == "1" || orderName == "2" || orderName == "3" || orderName == "4" || orderName == "LMT" || orderName == "MKT" || orderName == "STP" || orderName == "SWL" || orderName == "STL")
            {
                subType = "委託";
            }
            else if (orderName == "CXL")
            {
                subType = "刪單";
            }
            else if (orderName == "UPD")
            {
                subType = "改量";
            }

            switch (errCode)
            {
                case "0000":
                    response = "委託成功";
                    break;

                case "s001":
                    response = "處理中";
                    break;

                case "9999":
                    response = "處理中"; //委託成功(但須使用查詢功能查詢資料庫是否委託盤中已收到or失敗)
                    break;

                case "9901":
                    response = "失敗,(交易時間已結束)";
                    break;

                case "9902":
                    response = "失敗,(尚未開始接受委託)";
                    break;

                case "9903":
                    response = "撮合中, 稍待再查詢";
                    break;

                case "9904":
                    response = "處理中,請稍後再委託";
                    break;

                case "9905":
                    response = "失敗,無此委託書編號"; //若為新單代表資料庫未寫入
                    break;

                case "9906":
                    response = "失敗,委託已完全成交";
                    break;

                case "9907":
                    response = "失敗,原委託已取消";
                    break;

                case "9911":
                    response = "失敗,FUNCTION-CODE錯誤";
                    break;

                case "9912":
                    response = "失敗,期貨商代號錯誤";
                    break;

                case "9913":
                    response = "失敗,分公司代號錯誤";
                    break;

                case "9914":
                    response = "失敗,投資人帳號錯誤";
                    break;

                case "9915":
                    response = "失敗,投資人身分碼錯誤";
                    break;

                case "9917":
                    response = "失敗,委託書編號重覆";
                    break;

                case "9918":
                    response = "失敗,委託書編號錯誤";
                    break;

                case "9920":
                    response = "失敗,商品代號錯誤";
                    break;

                case "9921":
                    response = "失敗,價位錯誤";
                    break;

                case "9922":
                    response = "失敗,委託數量錯誤";
                    break;

                case "9924":
                    response = "失敗,買賣錯誤";
                    break;

                case "9925":
                    response = "失敗,委託種類錯誤";
                    break;

                case "9926":
                    response = "失敗,委託種類與價位不符";
                    break;

                case "9930":
                    response = "失敗,商品已過期";
                    break;

                case "9941":
                    response = "失敗,交割年月錯誤";
                    break;

                case "9942":
                    response = "失敗,履約價格錯誤";
                    break;

                case "9943":
                    response = "失敗,結算會員代號錯誤";
                    break;

                case "9960":
                    response = "失敗,保證金不足";
                    break;

                case "E260":
                    response = "失敗,保證金不足";
                    break;

                case "E163":
                    response = "失敗,交易時間已結束";
                    break;


                case "9961":
                    response = "失敗,部位超過上限";
                    break;

                case "9962":
                    response = "失敗,無此客戶";
                    break;

                case "9963":
                    response = "失敗,暫停交易";
                    break;

                case "9964":
                    response = "失敗,減量口數大於未成交口數";
                    break;

                case "9965":
                    response = "失敗,交易日期錯誤";
                    break;

                case "9967":
                    response = "失敗,平倉口數錯誤";
                    break;

                case "9970":
                    response = "失敗,MiddleWare未連線9970";
                    break;

                case "9971":
                    response = "失敗,委託逾時!";
                    break;

                case "9972":
                    response = "失敗,MiddleWare未連線9972";
                    break;

                case "9973":
                    response = "失敗,無此商品合約";
                    break;

                case "9974":
                    response = "失敗,上游交易所連線中斷";
                    break;

                case "9975":
                    response = "委託失效,強制撤單";
                    break;

                case "9978":
                    response = "失敗,組合類型錯誤";
                    break;

                // Both letter cases of this code are listed because the switch compares strings
                // exactly.
                case "99XX":
                    response = "失敗,MidGateway PVC斷線";
                    break;

                case "99xx":
                    response = "失敗,MidGateway PVC斷線";
                    break;

                case "9989":
                    response = "失敗,錯誤超過次數";
                    break;

                case "W080":
                    response = "失敗,PVC斷線";
                    break;

                default:
                    response = "失敗" + errCode;
                    break;
            }

            return subType + response;
        }

        /// <summary>
        /// The signing component. The constructor creates it, and CASendMQ and the GL cancel
        /// batches replace it with new instances. Those run on worker1 and on the cancel thread, so
        /// each sign call uses whichever instance was assigned last.
        /// </summary>
        public FSCAPIATLLib.KENCAPIClass Psc;
    }
}
