/*
 * Holds the state of a Windows Forms user control: its child controls, a quote connection object,
 * background workers, timers, callback delegate fields, and many price, total, time and flag
 * fields used by the rest of the partial class. The only behaviour here is Dispose. It releases
 * the designer components and lets the base control dispose. It then closes the quote network
 * connection, resets FITXtoFIMTX_dealprice when the board's commodity is FITX, clears Board, and
 * asks any running background worker to cancel. The commodity lookup reads Board, so it has to
 * come before Board is cleared.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using PacketFormat.Define.Request;
using PacketFormat.Define.Response;
using DALREBEX.Quote;
using Jalnotec.Messages;
using Jalnotec.Stocks;

namespace DALREBEX.FUNCTION {
    public partial class Flash5 : UserControl {
        /// <summary>
        /// Designer container for components such as the tooltip, image list and timers; Dispose
        /// releases it only when disposing is true and it is not null.
        /// </summary>
        private IContainer components;

        private ToolTip toolTip1;

        private Panel panel9;

        private Splitter splitter1;

        private Panel panel10;

        private Panel panel7;

        private Panel panel4;

        /// <summary>
        /// Public, so code outside the control can reach this panel directly; the same holds for
        /// the public buttons declared below.
        /// </summary>
        public Panel panel6;

        private Splitter splitter2;

        private int iQueCnt_LimitSet;

        private ImageList imageList1;

        private Label label6;

        private Label label2;

        private Panel panel1;

        private ComboBox comboBox3;

        private Button button18;

        private ComboBox comboBox4;

        private ComboBox comboBox2;

        private CheckBox checkBox1;

        private ComboBox comboBox5;

        private ComboBox comboBox6;

        private Splitter splitter3;

        private C1.Win.C1FlexGrid.C1FlexGrid _flex;

        private Button button4;

        private Panel panel3;

        private Panel panel2;

        private Button button5;

        private Button button6;

        private Button button8;

        private Button button9;

        private Button button13;

        private Button button12;

        private Button button3;

        private Button button2;

        private Button button1;

        private Button button10;

        private Button button7;

        private Button button19;

        private Button button15;

        private Button button16;

        private Button button17;

        private Button button21;

        private Button button23;

        private Button button22;

        private FontDialog fontDialog;

        private Button button14;

        private Label label3;

        private Panel panel5;

        private Splitter splitter7;

        private Splitter splitter6;

        private Panel panel13;

        private Splitter splitter8;

        private Panel panel14;

        private Button button26;

        private TextBox textBox2;

        private Button button27;

        private Button button28;

        private Button button30;

        private Button button29;

        private Splitter splitter4;

        private Panel panel15;

        public Button button20;

        public Button button24;

        public Button button25;

        private TextBox textBox1;

        private Label label1;

        private CheckBox checkBox4;

        private Button button32;

        /// <summary>
        /// Dispose requests cancellation of this worker only while IsBusy is true. CancelAsync just
        /// sets CancellationPending, so the DoWork handler has to check that flag for the job to
        /// stop.
        /// </summary>
        private BackgroundWorker bgwWorker;

        private TextBox textBox3;

        private Button button31;

        private Button button33;
        public Button button34;
        public Button button35;

        private BackgroundWorker ClickQueWorker1;

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject
        /// is set. Handlers of this timer and of DownCunt, Report_Retry, CenterSetTimer and timer1
        /// must therefore marshal to the UI thread before touching controls.
        /// </summary>
        private System.Timers.Timer Pricingtimer;

        private Panel panel17;

        private Panel panel18;

        private Panel panel16;

        private Panel panel12;

        private Panel panel11;

        private Panel panel19;

        private Panel panel8;

        private Label label39;

        private ComboBox comboBox1;

        private Label label17;

        private ComboBox comboBox7;

        private ComboBox comboBox9;

        private Button button11;

        private CheckBox checkBox2;

        private TextBox textBox4;

        private Label label4;

        private NumericUpDown numericUpDown1;

        private Label label5;

        private System.Timers.Timer DownCunt;

        private Button button36;

        private bool bMoveFocusRec;

        private Panel panel23;

        private Panel panel22;

        private Panel panel21;

        private Panel panel20;

        private System.Timers.Timer Report_Retry;

        private System.Timers.Timer CenterSetTimer;

        private Button button37;

        private System.Timers.Timer timer1;

        private Label lab_TimePrice;

        private BackgroundWorker bgwWorker_Smart;

        private Panel panel_Smart;

        private CheckBox checkBox_UseMIT;

        private CheckBox checkBox_UseOCO;

        private DataRow PrcfoundRow;

        private double FUTTick;

        private double dealprice;

        private double dealprice_pre;

        private bool Smart_Order_flag;

        private bool pricht;

        /// <summary>
        /// Quote connection object; Dispose closes its network if it is not null and then sets the
        /// field to null.
        /// </summary>
        private tickNow QuoteObject;

        private double refprice;

        private int UserlastChoice;

        private DataSet UserChooseList;

        private string TickCnt;

        private DataRow[] trddr;

        /// <summary>
        /// Win32 call that brings the window with the given handle to the foreground.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        /// Delegate fields like this one and the handlers below are null until assigned, so a call
        /// through them needs a null check first.
        /// </summary>
        private SetCenterHandler CenterCallback;

        private StopProgHandler progStopCallback;

        private ClickChangeHandler_FITX_FIMTX_DQty FitxFimtxHandler;

        /// <summary>
        /// Static, so a single value is shared by every Flash5 control in the process rather than
        /// one per control.
        /// </summary>
        private static FITXtoFIMTX_Center fitxToFimtxCenter;

        private FlashOrderHandler flashOrderCallback;

        private CancelAllOrderHandler CancelAllHandler;

        private CancelListHandler cancelListCallback;

        private string gtick;

        private bool tcflag;

        private double selltot;

        private double buytot;

        private double BTdealcnt;

        private double BTdealadd;

        private double STdealcnt;

        private double STdealadd;

        private double sDeator;

        private bool bGetBaseDenominator;

        private DateTime DealBoTime1;

        private DateTime DealBoTime2;

        private DateTime OrdBoTime2;

        private TimeSpan timeSpan;

        private TimeSpan diff_data;

        private TimeSpan diff_display;

        private DateTime dataTime;

        private DateTime displayTime;

        private PacketFormat.Define.Response.User_Wave_Now Best5nowdata;

        public double upbound;

        public double downbound;

        private double selltot_bef;

        private double buytot_bef;

        private int LDProd;

        private int SUM_pos;

        private int AVG_pos;

        private int CLOSE_pos;

        private ZoomCell zoomCell;

        private bool GridLock;

        private DataTable gworld;

        private DataTable twprd;

        private DataTable GLprd;

        private TPriceReport.TPrice prod;

        private bool dpGet;

        public bool chk2;

        private DialogResult cdialogResult;

        private int begsrowB;

        private int begsrowS;

        private int report_event_cnt;

        private int gYDayOIB;

        private int gYDayOIS;

        private double gYDayOIBPrc;

        private double gYDayOISPrc;

        private double dealavg;

        private double cal_tick;

        private bool delTOTProd;

        private bool RPflag;

        private int gl_comboBox2;

        private int gl_comboBox4;

        private int gl_comboBox5;

        private int gl_comboBox6;

        private User_Wave_Head sheaddata;

        private bool GridClick_flag;

        private bool PriUpdate_flag;

        private bool DrawCell_flag;

        private bool bfFiveEnter;

        private bool Hotkey_flag;

        private int BeterTick;

        private Keys k_ordbuy;

        private Keys k_ordsell;

        private Keys k_betterAdd;

        private Keys k_betterSubtract;

        private Keys k_alldel;

        private Keys k_buydel;

        private Keys k_selldel;

        private Keys k_marketbuy;

        private Keys k_marketsell;

        private Keys k_center;

        private int k_center_inputSet;

        private bool k_DownCount;

        private Keys k_FITX_FIMTX;

        private Keys MarketOiKey;

        private int _flex_rowcnt;

        private bool NumDownCunt;

        private bool CanlBef_flag;

        private bool Fill_All_flag;

        private int mon395_cnt;

        private bool Report_Retry_flag;

        public bool OrderHold_flag;

        private bool StopAllInput_flag;

        private bool UserParamDT_Set_Enter_flag;

        private bool Do_Flashxml_flag;

        private bool comboBox9_SelectFlaq;

        private bool SaveParam_Flaq;

        private bool timer1Flag;

        /// <summary>
        /// Tears down the control in a fixed order: designer components, then the base control,
        /// then the quote connection, the FITX deal price, Board and the background workers.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The components container is disposed only on an explicit Dispose call (disposing
            // true), not on a finalizer call.
            if (disposing && components != null) {
                components.Dispose();
            }
            // The base control is disposed before the remaining cleanup, so the steps below run on
            // a control that is already disposed.
            base.Dispose(disposing);
            // Runs whether disposing is true or false, so a finalizer-driven call also closes the
            // network and signals the workers.
            if (QuoteObject != null) {
                QuoteObject.CloseNetwork();
            }
            QuoteObject = null;
            // Board is read here before the next step clears it; moving the clearing above this
            // check would pass null to getCommodityID.
            if (fenrenoSwitch.getCommodityID(Board).Trim() == "FITX") {
                FITXtoFIMTX_dealprice = 0d;
            }
            Board = null;
            // The IsBusy guard means cancellation is only requested for a job in progress.
            // CancelAsync throws InvalidOperationException unless WorkerSupportsCancellation is
            // true on the worker.
            if (bgwWorker.IsBusy) {
                bgwWorker.CancelAsync();
            }
            // Same guard for ClickQueWorker1. Neither cancellation request is awaited, so a worker
            // can still be finishing after Dispose returns.
            if (ClickQueWorker1.IsBusy) {
                ClickQueWorker1.CancelAsync();
            }
        }
    }
}
