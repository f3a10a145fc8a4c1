/*
 * Shows a stock or futures price chart as a WinForms control: a main chart with up to three
 * indicator sub-windows below it, a horizontal scroll bar and context menus for bar style, bar
 * width, time frame and line drawing. All drawing runs on the heartbeat timer in a double-buffered
 * pipeline: a resize relays out the windows, m_bMirrorModify redraws the chart bodies into
 * imageMirror, and m_bPreoutModify copies that into imagePreout, adds overlays and blits it to the
 * screen. ChangeCommodity builds a new PowClass for the chosen commodity and subscribes to its
 * events. The first DataInit event opens a TSocket. Each successful connection sends the user key,
 * service name and stock request, and arriving packets go to PowPoint.ReceiveData. Menu and mouse
 * handlers only change state and set dirty flags, so the next timer tick does the actual drawing.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;
using DALREBEX.GALDELOR;

namespace TechLine
{
	/// <summary>
	/// TechLine 的摘要描述。
	/// </summary>
	public class TechLineControl : System.Windows.Forms.UserControl
	{
        private bool tryConnect = false;
        /// <summary>
        /// Defaults for the service name, server host and port. PowPoint_DataInitEvent reads them
        /// only when it creates a new TSocket, so changing them affects only later connections.
        /// </summary>
        private string m_strServiceName = "INSServer";
        private string m_strServerIP = "pricing.quotes.example";
        private int m_iServerPort = 8102;
        /// <summary>
        /// Sent to the server through RequestService after every successful connection.
        /// </summary>
        public string ServerServiceName
        {
            get { return m_strServiceName; }
            set { m_strServiceName = value; }
        }
        public string ServerIP
        {
            get { return m_strServerIP; }
            set { m_strServerIP = value; }
        }
        public int ServerPort
        {
            get { return m_iServerPort; }
            set { m_iServerPort = value; }
        }
        public static string Version = "1.0.5.4";
        internal static string DebugHead = "TechLine : ";
        /// <summary>
        /// Passed unchanged to Socket.SendUKXX at the start of every successful connection.
        /// </summary>
        public static string UK;		// User key
        /// <summary>
        /// Static, so it only seeds m_TechLineBar for controls constructed after it is changed.
        /// </summary>
        public static BarTypes DefaultTechLineBar =
            BarTypes.KLine;

        /// <summary>
        /// These static switches are shared by every instance of the control in the process.
        /// </summary>
        public static bool LogModeCheckBoxVisible = true;
        public static bool TechLinePriceHighLowVisible = true;
        public static bool TechLineFloatInfoVisible = true;
        public static bool TechLineAvgPriceVisible = false;

        /// <summary>
        /// The fonts are static and shared by all instances. TextFont's height sets the toolbar
        /// height in the Load handler and places the message and debug text.
        /// </summary>
        public static Font LogoFont = new Font("Monospaced", 12, FontStyle.Bold | FontStyle.Italic);

        public static Font TitleFont = new Font("Monospaced", 11);

        public static Font TextFont = new Font("Monospaced", 8);

        public static bool IchimokuKinkoVisible = false;

        public static bool BollingerBandsVisible = false;

        /// <summary>
        /// When set, DrawMessageAndPaint writes the socket endpoint and service name in a dimmed
        /// colour at the bottom-left corner.
        /// </summary>
        public static bool DebugMode = false;

        /// <summary>
        /// Reads the check box directly; changing the check box only marks the mirror dirty, and
        /// the redraw happens on the next tick.
        /// </summary>
        public bool TechTypeLogMode
        {
            get { return this.LogModeBox.Checked; }
        }

        /// <summary>
        /// Static defaults shared by every instance. A new control copies them into m_NowTimeType
        /// and m_NowInterval when its fields are initialised, and the Interval setter also writes
        /// m_DefaultInterval back.
        /// </summary>
        private static PowClass.TimeTypes m_DefaultTimeType =
            PowClass.TimeTypes.TenMinute;
        private static int m_DefaultInterval = 10;

        /// <summary>
        /// Bar width in pixels. The menu offers 3, 5, 10, 15 and 20, and zoom changes it in steps
        /// of 3.
        /// </summary>
        internal int TechBarWidth = 10;
        internal BarTypes m_TechLineBar = DefaultTechLineBar;
        /// <summary>
        /// Number of sub-windows shown, taken from the front of m_SonWindowList.
        /// SettingSonWindowType and SetAllDrawRect clamp it down to the number of windows
        /// available.
        /// </summary>
        private int sonShowCount = 1;
        /// <summary>
        /// Sub-window indicator types in display order. menuItem_Click writes the current window
        /// types back into this array by list index.
        /// </summary>
        private TechTypes[] m_SonWindows = new TechTypes[] { TechTypes.AvgVolumn, TechTypes.RSI, TechTypes.MACD };
        private PowClass.TimeTypes m_NowTimeType = m_DefaultTimeType;
        private int m_NowInterval = m_DefaultInterval;
        /// <summary>
        /// Language last applied to the menu texts; CheckLanguage compares it with Language.Type so
        /// translation only runs when the language changes.
        /// </summary>
        private LanguageTypes m_NowLanguage = Language.Type;
        /// <summary>
        /// Starts true and is set again by each hot key in OnKeyUp. When ProcessKeyEventArgs does
        /// not handle the message, ProcessKeyPreview consumes exactly one previewed key message
        /// while this is set.
        /// </summary>
        private bool processHotKey = true;
        /// <summary>
        /// menuItem_Click replaces this window's type, so it must refer to a window in
        /// m_SonWindowList before any popupMenuSon item is clicked.
        /// </summary>
        internal SonWindow TargetSonWindow;

        /// <summary>
        /// Assigning the count rebuilds the window list and the layout; the stored value may come
        /// out lower if fewer distinct types exist.
        /// </summary>
        public int SonWindowsCount
        {
            get { return sonShowCount; }
            set
            {
                sonShowCount = value;
                SettingSonWindowType();
                SetAllDrawRect();
            }
        }

        /// <summary>
        /// The array is kept by reference, not copied. Duplicate non-None types in it produce only
        /// one window.
        /// </summary>
        public TechTypes[] SonWindows
        {
            get { return m_SonWindows; }
            set
            {
                m_SonWindows = value;
                SettingSonWindowType();
                SetAllDrawRect();
            }
        }

        /// <summary>
        /// The same object is handed to SettingControl in btnSetting_Click, which edits it in
        /// place. Assigning a new one here only marks the chart for redraw.
        /// </summary>
        public TechLineParameter GetTechLineParameter
        {
            get { return techLineParameter; }
            set
            {
                techLineParameter = value;
                m_bMirrorModify = true;
            }
        }

        /// <summary>
        /// Unlike the menu handlers, this setter neither updates the width check marks nor marks
        /// the chart dirty.
        /// </summary>
        public int mTechBarWidth
        {
            get { return TechBarWidth; }
            set { TechBarWidth = value; }
        }

        /// <summary>
        /// Forwarded to the current PowPoint at once; ChangeCommodity also copies _TechDataURL into
        /// every new PowPoint.
        /// </summary>
        public string TechDataURL
        {
            get { return _TechDataURL; }
            set
            {
                _TechDataURL = value;
                if (PowPoint != null)
                    PowPoint.m_WebBase = _TechDataURL;
            }
        }

        /// <summary>
        /// Month, week and day map to 'M', 'W' and 'D'; both minute kinds map to 'T'. The setter
        /// accepts either case. M, W and D zero the interval. T restores an interval of 10 when it
        /// is 0, then picks TenMinute for multiples of 10 (30 gives TenMinute, 15 gives OneMinute).
        /// Any other letter throws.
        /// </summary>
        public static char DefaultTimeType
        {
            get
            {
                if (m_DefaultTimeType == PowClass.TimeTypes.Month)
                    return 'M';
                if (m_DefaultTimeType == PowClass.TimeTypes.Week)
                    return 'W';
                if (m_DefaultTimeType == PowClass.TimeTypes.Day)
                    return 'D';
                return 'T';
            }
            set
            {
                if (value == 'M' || value == 'm')
                {
                    m_DefaultTimeType = PowClass.TimeTypes.Month;
                    m_DefaultInterval = 0;
                }
                else if (value == 'W' || value == 'w')
                {
                    m_DefaultTimeType = PowClass.TimeTypes.Week;
                    m_DefaultInterval = 0;
                }
                else if (value == 'D' || value == 'd')
                {
                    m_DefaultTimeType = PowClass.TimeTypes.Day;
                    m_DefaultInterval = 0;
                }
                else if (value == 'T' || value == 't')
                {
                    if (m_DefaultInterval == 0)
                        m_DefaultInterval = 10;
                    if (m_DefaultInterval % 10 == 0)
                        m_DefaultTimeType = PowClass.TimeTypes.TenMinute;
                    else
                        m_DefaultTimeType = PowClass.TimeTypes.OneMinute;
                }
                else
                    throw new Exception("不支援的時間區段形態" + value.ToString());
            }
        }

        /// <summary>
        /// Uses the same letter mapping as DefaultTimeType but on this instance's fields. It then
        /// pushes the type into PowPoint and refreshes the history button from
        /// PowPoint.HaveOldData.
        /// </summary>
        public char TimeType
        {
            get
            {
                if (m_NowTimeType == PowClass.TimeTypes.Month)
                    return 'M';
                if (m_NowTimeType == PowClass.TimeTypes.Week)
                    return 'W';
                if (m_NowTimeType == PowClass.TimeTypes.Day)
                    return 'D';
                return 'T';
            }
            set
            {
                if (value == 'M' || value == 'm')
                {
                    m_NowTimeType = PowClass.TimeTypes.Month;
                    m_NowInterval = 0;
                }
                else if (value == 'W' || value == 'w')
                {
                    m_NowTimeType = PowClass.TimeTypes.Week;
                    m_NowInterval = 0;
                }
                else if (value == 'D' || value == 'd')
                {
                    m_NowTimeType = PowClass.TimeTypes.Day;
                    m_NowInterval = 0;
                }
                else if (value == 'T' || value == 't')
                {
                    // Because only the letter 'T' arrives, the minute kind is re-derived from the
                    // stored interval: an interval of 45 gives 45 % 10 = 5, so OneMinute; 60 gives
                    // TenMinute.
                    if (m_NowInterval == 0)
                        m_NowInterval = 10;
                    if (m_NowInterval % 10 == 0)
                        m_NowTimeType = PowClass.TimeTypes.TenMinute;
                    else
                        m_NowTimeType = PowClass.TimeTypes.OneMinute;
                }
                else
                    throw new Exception("不支援的時間區段形態" + value.ToString());

                if (PowPoint != null)
                {
                    PowPoint.TimeType = m_NowTimeType;
                    btnHistory.Visible = PowPoint.HaveOldData;
                    ToolBar.ShowHistory = PowPoint.HaveOldData;
                }
            }
        }

        /// <summary>
        /// Maps OneMinute and TenMinute both to 'T', so the menu handlers' argument does not choose
        /// the minute kind; the TimeType setter derives it from m_NowInterval.
        /// </summary>
        private char TimeTypes_2_char(PowClass.TimeTypes some_TimeTypes)
        {
            switch (some_TimeTypes)
            {
                case PowClass.TimeTypes.Month:
                    return 'M';
                case PowClass.TimeTypes.Week:
                    return 'W';
                case PowClass.TimeTypes.Day:
                    return 'D';
                default:
                    return 'T';
            }
        }

        /// <summary>
        /// Accepts 1 to 180 and derives the default minute kind from the value, for example 20 →
        /// TenMinute and 5 → OneMinute.
        /// </summary>
        public static int DefaultInterval
        {
            get { return m_DefaultInterval; }
            set
            {
                if (value <= 0 || value > 180)
                    throw new Exception("不支援的值" + value.ToString());
                m_DefaultInterval = value;
                if (m_DefaultInterval % 10 == 0)
                    m_DefaultTimeType = PowClass.TimeTypes.TenMinute;
                else
                    m_DefaultTimeType = PowClass.TimeTypes.OneMinute;
            }
        }

        /// <summary>
        /// Accepts 0 to 180 and also overwrites the static default interval, so controls created
        /// later start with it. When non-zero it updates m_DefaultTimeType, not m_NowTimeType. That
        /// is why the menu handlers assign TimeType 'T' right after it to bring the current minute
        /// kind in line.
        /// </summary>
        public int Interval
        {
            get { return m_NowInterval; }
            set
            {
                if (value < 0 || value > 180)
                    throw new Exception("不支援的值" + value.ToString());
                m_NowInterval = value;
                m_DefaultInterval = m_NowInterval;
                if (m_NowInterval != 0)
                {
                    if (m_NowInterval % 10 == 0)
                        m_DefaultTimeType = PowClass.TimeTypes.TenMinute;
                    else
                        m_DefaultTimeType = PowClass.TimeTypes.OneMinute;
                }
                // Pushes the interval into the live data object and re-reads whether older history
                // can still be loaded.
                if (PowPoint != null)
                {
                    PowPoint.Interval = m_NowInterval;
                    btnHistory.Visible = PowPoint.HaveOldData;
                    ToolBar.ShowHistory = PowPoint.HaveOldData;
                }
            }
        }

        /// <summary>
        /// Like Interval, but it leaves m_DefaultInterval alone and calls PowPoint.Interval_noDraw
        /// instead of PowPoint.Interval. A value of 0 passes 0 % 10 == 0 and sets the default kind
        /// to TenMinute.
        /// </summary>
        public int Interval_noDraw
        {
            get { return m_NowInterval; }
            set
            {
                if (value < 0 || value > 180)
                    throw new Exception("不支援的值" + value.ToString());
                m_NowInterval = value;
                if (m_NowInterval % 10 == 0)
                    m_DefaultTimeType = PowClass.TimeTypes.TenMinute;
                else
                    m_DefaultTimeType = PowClass.TimeTypes.OneMinute;
                if (PowPoint != null)
                    PowPoint.Interval_noDraw = m_NowInterval;
            }
        }

        /// <summary>
        /// While true, ChangeCommodity(QuotationBoard) ignores requests; the toolbar's check box
        /// event also sets it.
        /// </summary>
        public bool flagUnContact
        {
            get { return m_flagUnContact; }
            set { m_flagUnContact = value; }
        }

        /// <summary>
        /// Each bar-style handler stores the style, moves the menu check and marks the mirror
        /// dirty, so the chart redraws on the next timer tick.
        /// </summary>
        private void BarTypeKLine_Click(object sender, System.EventArgs e)
        {
            m_TechLineBar = BarTypes.KLine;
            UpdateBarTypeMenu();
            m_bMirrorModify = true;
        }

        private void BarTypeBarChart_Click(object sender, System.EventArgs e)
        {
            m_TechLineBar = BarTypes.BarChart;
            UpdateBarTypeMenu();
            m_bMirrorModify = true;
        }
        private void BarTypeSine_Click(object sender, System.EventArgs e)
        {
            m_TechLineBar = BarTypes.Sine;
            UpdateBarTypeMenu();
            m_bMirrorModify = true;
        }

        /// <summary>
        /// Set while PowPoint_DataUpdatedEvent sees a packet backlog, so the "receiving data"
        /// message is posted only once per burst.
        /// </summary>
        internal bool bOnLoading = false;
        internal bool bOnLoading2 = false;

        internal bool RealTimeFlag=false;//有無即時性資料

        /// <summary>
        /// Replaced with a new unsignalled event on every ChangeCommodity(QuotationBoard) call.
        /// </summary>
        private System.Threading.AutoResetEvent FDataComingWaitHandle;
        private TSocket Socket;
        /// <summary>
        /// Reset to DateTime.MinValue when the connection drops; m_tLastGotData is refreshed on
        /// every non-empty packet.
        /// </summary>
        private DateTime m_tLastTryConnection;
        private DateTime m_tLastGotData;  // 最新的資料抵達時間
        private DateTime m_tLastRequestTime;  // 最新要求即時大盤行情的時間
        /// <summary>
        /// Double-buffer chain: gShow paints the control, imageMirror holds the chart bodies, and
        /// imagePreout holds the mirror plus overlays. SetAllDrawRect recreates all of them at the
        /// control's current size.
        /// </summary>
        private Graphics gShow;
        private Bitmap imageMirror;
        private Graphics gMirror;
        private Bitmap imagePreout;
        private Graphics gPreout;
        /// <summary>
        /// Current data source, replaced on every commodity change. The timer locks it while
        /// drawing, so other code that locks the same object cannot run during a draw.
        /// </summary>
        internal PowClass PowPoint;
        /// <summary>
        /// Created in the Load handler; most handlers dereference it and therefore need Load to
        /// have run first.
        /// </summary>
        public MainWindow MainWin;
        public ToolBarControl ToolBar;
        /// <summary>
        /// SonWindow objects in the order built from SonWindows; only the first sonShowCount of
        /// them are drawn and receive mouse input.
        /// </summary>
        private ArrayList m_SonWindowList;
        private const int sonShowCount_Max = 3;

        #region 線性部分
        /// <summary>
        /// When non-empty, drawn in blue on a white box at the top-left of the chart area, directly
        /// on the screen after the buffered image.
        /// </summary>
        private string m_MessageString = "";
        /// <summary>
        /// Dirty flags consumed by timerHeart_Elapsed: a resize leads to layout, the mirror flag to
        /// body drawing, and the preout flag to overlays and the screen blit.
        /// </summary>
        private bool m_bResized = true;
        internal bool m_bMirrorModify = true;
        private bool m_bPreoutModify = true;
        #endregion
        private System.Windows.Forms.MenuItem menuItem27;
        private System.Windows.Forms.MenuItem menuItem29;
        private System.Windows.Forms.MenuItem menuItem28;
        private System.Windows.Forms.MenuItem menuItem30;
        private System.Windows.Forms.MenuItem menuItem31;
        private System.Windows.Forms.MenuItem menuItem32;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem BarTypeKLine;
        private System.Windows.Forms.MenuItem BarTypeBarChart;
        private System.Windows.Forms.MenuItem BarTypeSine;
        private System.Windows.Forms.MenuItem menuItem25;
        private System.Windows.Forms.MenuItem menuItem26;
        private System.Windows.Forms.MenuItem miTechBarWidth3;
        private System.Windows.Forms.MenuItem miTechBarWidth5;
        private System.Windows.Forms.MenuItem miTechBarWidth10;
        private System.Windows.Forms.MenuItem miTechBarWidth15;
        private System.Windows.Forms.MenuItem miTechBarWidth20;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.MenuItem miTechBarZoomIn;
        private System.Windows.Forms.MenuItem miTechBarZoomOut;
        private System.Windows.Forms.Button btnSetSmall;
        /// <summary>
        /// Set when ChangeCommodity(QuotationBoard) runs before MainWin exists. The timer then
        /// retries with c_qb on every tick until a call runs with MainWin present and clears it.
        /// </summary>
        private bool bReChange;
        private int mouseX;
        private int mouseY;
        /// <summary>
        /// Scroll position recorded at the moment a window claims a mouse-down.
        /// </summary>
        private int iBeforeDragScrollValue;
        /// <summary>
        /// True while the pointer is over the scroll bar or it is being scrolled; passed to
        /// MainWin.DrawAlt when the overlays are drawn.
        /// </summary>
        internal bool bScrollbarMousePressed=false;

        /// <summary>
        /// initial_flagUnContact comes from the second constructor. The first timer tick that finds
        /// c_qb set loads that commodity, copies the flag to the toolbar, and then clears it.
        /// </summary>
        private bool m_flagUnContact,initial_flagUnContact;
        /// <summary>
        /// Set first thing in Dispose so that a timer tick arriving during disposal skips all
        /// drawing.
        /// </summary>
        private bool m_flagDispose;

        internal TechLineParameter techLineParameter = new TechLineParameter();
        private System.Windows.Forms.Button btnHistory;
        private System.Windows.Forms.CheckBox LogModeBox;
        private System.Windows.Forms.Button TechShowBtn;
        private System.Windows.Forms.HScrollBar ImageScroll;
        private string _TechDataURL = "http://www.quotes.example/WebData/TechData/";
        /// <summary>
        /// The quotation board to load, either given to the constructor or stored by
        /// ChangeCommodity when MainWin does not exist yet.
        /// </summary>
        private QuotationBoard c_qb = null;

        #region 主視窗
        public delegate void MessageLog(string msg);
        public event MessageLog MessageLogEvent;
        /// <summary>
        /// Static helper that forwards to EventLogs.WriteLine through WriteLog.
        /// </summary>
        public static void WriteLine(string str)
        {
            WriteLog(str);
        }
        #endregion

        /// <summary>
        /// Hides UserControl.Load. It is raised from the first timer tick after the base Load has
        /// run, so subscribers see the toolbar, windows and drawing surfaces already built.
        /// </summary>
        public new event EventHandler Load;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Drives all drawing. Because SynchronizingObject is this control, Elapsed runs on the UI
        /// thread. No Interval is set, so the System.Timers.Timer default of 100 ms applies.
        /// </summary>
        private System.Timers.Timer timerHeart;
        internal System.Windows.Forms.ContextMenu popupMenuK;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        /// <summary>
        /// Filled in the constructor with one TechSwitchMenuItem per TechTypes value except None;
        /// items already shown in a sub-window are hidden.
        /// </summary>
        internal System.Windows.Forms.ContextMenu popupMenuSon;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItem12;
        private System.Windows.Forms.MenuItem menuItem13;
        internal System.Windows.Forms.ContextMenu popupMenuTimeType;
        private System.Windows.Forms.MenuItem menuItem14;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.MenuItem menuItem16;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem menuItem18;
        private System.Windows.Forms.MenuItem menuItem19;
        private System.Windows.Forms.MenuItem menuItem20;
        private System.Windows.Forms.MenuItem menuItem21;
        private System.Windows.Forms.MenuItem menuItem22;
        private System.Windows.Forms.MenuItem menuItem23;
        private System.Windows.Forms.MenuItem menuItem24;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem miMarkLine;

        /// <summary>
        /// InitializeComponent must run first because the loop and the menu updates use the menu
        /// objects it creates. CheckLanguage(true) forces one translation pass even when the
        /// language has not changed.
        /// </summary>
        public TechLineControl()
        {
            InitializeComponent();
            LPoint.InitColor();
            foreach (TechTypes t in Enum.GetValues(typeof(TechTypes)))
            {
                if (t != TechTypes.None)
                {
                    TechSwitchMenuItem mi = new TechSwitchMenuItem(t);
                    mi.Click += new System.EventHandler(menuItem_Click);
                    popupMenuSon.MenuItems.Add(mi);
                }
            }
            CheckLanguage(true);
            UpdateBarTypeMenu();
            UpdateBarWidthMenu();
            menuItem25.Checked = TechLinePriceHighLowVisible;
        }

        /// <summary>
        /// Stores the board without loading it. The first timer tick calls ChangeCommodity(c_qb)
        /// only when unContact is true.
        /// </summary>
        public TechLineControl(QuotationBoard qb, bool unContact)
            : this()
        {
            c_qb = qb;
            initial_flagUnContact = unContact;
        }

        /// <summary>
        /// The flag is set before anything is torn down. The timer is stopped under its own lock,
        /// and each teardown step has its own try so that a failure in one still lets the following
        /// steps run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_flagDispose = true;
            try
            {
                if (timerHeart != null)
                {
                    lock (timerHeart)
                    {
                        timerHeart.Stop();
                        timerHeart.Dispose();
                    }
                }
            }
            catch (Exception err)
            {
                System.Console.Out.WriteLine("techline timerHear dispose error:" + err.ToString());
            }
            try
            {
                if (Socket != null)
                    Socket.Close();
                System.Console.Out.WriteLine("techline Socket. Close()");
            }
            catch (Exception err)
            {
                System.Console.Out.WriteLine("techline Socket. dispose error:" + err.ToString());
            }
            try
            {
                if (disposing && components != null)
                    components.Dispose();
                base.Dispose(disposing);
            }
            catch (Exception) { }
        }

    	/// <summary>
    	/// Designer-built layout. The Chinese menu texts set here are the defaults that
    	/// CheckLanguage passes through Language.Translate. menuItem4 is created but is not added
    	/// to any menu.
    	/// </summary>
    	private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechLineControl));
            this.timerHeart = new System.Timers.Timer();
            this.popupMenuK = new System.Windows.Forms.ContextMenu();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.BarTypeKLine = new System.Windows.Forms.MenuItem();
            this.BarTypeBarChart = new System.Windows.Forms.MenuItem();
            this.BarTypeSine = new System.Windows.Forms.MenuItem();
            this.menuItem26 = new System.Windows.Forms.MenuItem();
            this.miTechBarWidth3 = new System.Windows.Forms.MenuItem();
            this.miTechBarWidth5 = new System.Windows.Forms.MenuItem();
            this.miTechBarWidth10 = new System.Windows.Forms.MenuItem();
            this.miTechBarWidth15 = new System.Windows.Forms.MenuItem();
            this.miTechBarWidth20 = new System.Windows.Forms.MenuItem();
            this.menuItem25 = new System.Windows.Forms.MenuItem();
            this.miTechBarZoomIn = new System.Windows.Forms.MenuItem();
            this.miTechBarZoomOut = new System.Windows.Forms.MenuItem();
            this.miMarkLine = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem31 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem32 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.popupMenuSon = new System.Windows.Forms.ContextMenu();
            this.popupMenuTimeType = new System.Windows.Forms.ContextMenu();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.menuItem27 = new System.Windows.Forms.MenuItem();
            this.menuItem21 = new System.Windows.Forms.MenuItem();
            this.menuItem29 = new System.Windows.Forms.MenuItem();
            this.menuItem28 = new System.Windows.Forms.MenuItem();
            this.menuItem30 = new System.Windows.Forms.MenuItem();
            this.menuItem22 = new System.Windows.Forms.MenuItem();
            this.menuItem23 = new System.Windows.Forms.MenuItem();
            this.menuItem24 = new System.Windows.Forms.MenuItem();
            this.btnSetting = new System.Windows.Forms.Button();
            this.btnSetSmall = new System.Windows.Forms.Button();
            this.btnHistory = new System.Windows.Forms.Button();
            this.LogModeBox = new System.Windows.Forms.CheckBox();
            this.TechShowBtn = new System.Windows.Forms.Button();
            this.ImageScroll = new System.Windows.Forms.HScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.timerHeart)).BeginInit();
            this.SuspendLayout();
            // 
            // timerHeart
            // 
            this.timerHeart.SynchronizingObject = this;
            this.timerHeart.Elapsed += new System.Timers.ElapsedEventHandler(this.timerHeart_Elapsed);
            // 
            // popupMenuK
            // 
            this.popupMenuK.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem5,
            this.menuItem13,
            this.menuItem6,
            this.menuItem2,
            this.menuItem31,
            this.menuItem1,
            this.menuItem3,
            this.menuItem8,
            this.menuItem9,
            this.menuItem10,
            this.menuItem11,
            this.menuItem12,
            this.menuItem32});
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 0;
            this.menuItem5.Text = "還原權值圖";
            this.menuItem5.Visible = false;
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 1;
            this.menuItem13.Text = "-";
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 2;
            this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem7,
            this.menuItem26,
            this.menuItem25,
            this.miTechBarZoomIn,
            this.miTechBarZoomOut,
            this.miMarkLine});
            this.menuItem6.Text = "顯示設定";
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 0;
            this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.BarTypeKLine,
            this.BarTypeBarChart,
            this.BarTypeSine});
            this.menuItem7.Text = "柱狀圖型態";
            // 
            // BarTypeKLine
            // 
            this.BarTypeKLine.Checked = true;
            this.BarTypeKLine.Index = 0;
            this.BarTypeKLine.Text = "台灣線";
            this.BarTypeKLine.Click += new System.EventHandler(this.BarTypeKLine_Click);
            // 
            // BarTypeBarChart
            // 
            this.BarTypeBarChart.Index = 1;
            this.BarTypeBarChart.Text = "美國線";
            this.BarTypeBarChart.Click += new System.EventHandler(this.BarTypeBarChart_Click);
            // 
            // BarTypeSine
            // 
            this.BarTypeSine.Index = 2;
            this.BarTypeSine.Text = "正弦線";
            this.BarTypeSine.Click += new System.EventHandler(this.BarTypeSine_Click);
            // 
            // menuItem26
            // 
            this.menuItem26.Index = 1;
            this.menuItem26.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miTechBarWidth3,
            this.miTechBarWidth5,
            this.miTechBarWidth10,
            this.miTechBarWidth15,
            this.miTechBarWidth20});
            this.menuItem26.Text = "柱狀圖寬度";
            // 
            // miTechBarWidth3
            // 
            this.miTechBarWidth3.Index = 0;
            this.miTechBarWidth3.Text = "3 Pixel";
            this.miTechBarWidth3.Click += new System.EventHandler(this.miTechBarWidth3_Click);
            // 
            // miTechBarWidth5
            // 
            this.miTechBarWidth5.Index = 1;
            this.miTechBarWidth5.Text = "5 Pixel";
            this.miTechBarWidth5.Click += new System.EventHandler(this.miTechBarWidth5_Click);
            // 
            // miTechBarWidth10
            // 
            this.miTechBarWidth10.Checked = true;
            this.miTechBarWidth10.Index = 2;
            this.miTechBarWidth10.Text = "10 Pixel";
            this.miTechBarWidth10.Click += new System.EventHandler(this.miTechBarWidth10_Click);
            // 
            // miTechBarWidth15
            // 
            this.miTechBarWidth15.Index = 3;
            this.miTechBarWidth15.Text = "15 Pixel";
            this.miTechBarWidth15.Click += new System.EventHandler(this.miTechBarWidth15_Click);
            // 
            // miTechBarWidth20
            // 
            this.miTechBarWidth20.Index = 4;
            this.miTechBarWidth20.Text = "20 Pixel";
            this.miTechBarWidth20.Click += new System.EventHandler(this.miTechBarWidth20_Click);
            // 
            // menuItem25
            // 
            this.menuItem25.Index = 2;
            this.menuItem25.Text = "顯示高低點";
            this.menuItem25.Click += new System.EventHandler(this.menuItem25_Click);
            // 
            // miTechBarZoomIn
            // 
            this.miTechBarZoomIn.Index = 3;
            this.miTechBarZoomIn.Text = "拉近";
            this.miTechBarZoomIn.Click += new System.EventHandler(this.miTechBarZoomIn_Click);
            // 
            // miTechBarZoomOut
            // 
            this.miTechBarZoomOut.Index = 4;
            this.miTechBarZoomOut.Text = "拉遠";
            this.miTechBarZoomOut.Click += new System.EventHandler(this.miTechBarZoomOut_Click);
            // 
            // miMarkLine
            // 
            this.miMarkLine.Checked = true;
            this.miMarkLine.Index = 5;
            this.miMarkLine.Text = "顯示格線";
            this.miMarkLine.Click += new System.EventHandler(this.miMarkLine_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            this.menuItem2.Text = "清除切線";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem31
            // 
            this.menuItem31.Index = 4;
            this.menuItem31.Text = "-";
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 5;
            this.menuItem1.Text = "座標切線";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 6;
            this.menuItem3.Text = "定點切線";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 7;
            this.menuItem8.Text = "水平線";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 8;
            this.menuItem9.Text = "軌道線";
            this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 9;
            this.menuItem10.Text = "黃金分割";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 10;
            this.menuItem11.Text = "黃金波段";
            this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 11;
            this.menuItem12.Text = "黃金分割圓";
            this.menuItem12.Visible = false;
            this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
            // 
            // menuItem32
            // 
            this.menuItem32.Index = 12;
            this.menuItem32.Text = "-";
            // 
            // menuItem4
            // 
            this.menuItem4.Enabled = false;
            this.menuItem4.Index = -1;
            this.menuItem4.Text = "繪製線圖";
            // 
            // popupMenuTimeType
            // 
            this.popupMenuTimeType.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem14,
            this.menuItem15,
            this.menuItem16,
            this.menuItem17,
            this.menuItem18,
            this.menuItem19,
            this.menuItem20,
            this.menuItem27,
            this.menuItem21,
            this.menuItem29,
            this.menuItem28,
            this.menuItem30,
            this.menuItem22,
            this.menuItem23,
            this.menuItem24});
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 0;
            this.menuItem14.Text = "1分鐘圖";
            this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 1;
            this.menuItem15.Text = "2分鐘圖";
            this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 2;
            this.menuItem16.Text = "5分鐘圖";
            this.menuItem16.Click += new System.EventHandler(this.menuItem16_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 3;
            this.menuItem17.Text = "10分鐘圖";
            this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 4;
            this.menuItem18.Text = "15分鐘圖";
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Index = 5;
            this.menuItem19.Text = "20分鐘圖";
            this.menuItem19.Click += new System.EventHandler(this.menuItem19_Click);
            // 
            // menuItem20
            // 
            this.menuItem20.Index = 6;
            this.menuItem20.Text = "30分鐘圖";
            this.menuItem20.Click += new System.EventHandler(this.menuItem20_Click);
            // 
            // menuItem27
            // 
            this.menuItem27.Index = 7;
            this.menuItem27.Text = "45分鐘圖";
            this.menuItem27.Click += new System.EventHandler(this.menuItem27_Click);
            // 
            // menuItem21
            // 
            this.menuItem21.Index = 8;
            this.menuItem21.Text = "60分鐘圖";
            this.menuItem21.Click += new System.EventHandler(this.menuItem21_Click);
            // 
            // menuItem29
            // 
            this.menuItem29.Index = 9;
            this.menuItem29.Text = "90分鐘圖";
            this.menuItem29.Click += new System.EventHandler(this.menuItem29_Click);
            // 
            // menuItem28
            // 
            this.menuItem28.Index = 10;
            this.menuItem28.Text = "120分鐘圖";
            this.menuItem28.Click += new System.EventHandler(this.menuItem28_Click);
            // 
            // menuItem30
            // 
            this.menuItem30.Index = 11;
            this.menuItem30.Text = "180分鐘圖";
            this.menuItem30.Click += new System.EventHandler(this.menuItem30_Click);
            // 
            // menuItem22
            // 
            this.menuItem22.Index = 12;
            this.menuItem22.Text = "日線圖";
            this.menuItem22.Click += new System.EventHandler(this.menuItem22_Click);
            // 
            // menuItem23
            // 
            this.menuItem23.Index = 13;
            this.menuItem23.Text = "週線圖";
            this.menuItem23.Click += new System.EventHandler(this.menuItem23_Click);
            // 
            // menuItem24
            // 
            this.menuItem24.Index = 14;
            this.menuItem24.Text = "月線圖";
            this.menuItem24.Click += new System.EventHandler(this.menuItem24_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSetting.Enabled = false;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Image = ((System.Drawing.Image)(resources.GetObject("btnSetting.Image")));
            this.btnSetting.Location = new System.Drawing.Point(0, 268);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(40, 32);
            this.btnSetting.TabIndex = 4;
            this.btnSetting.TabStop = false;
            this.btnSetting.Visible = false;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnSetSmall
            // 
            this.btnSetSmall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSetSmall.BackColor = System.Drawing.Color.Transparent;
            this.btnSetSmall.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetSmall.Image = ((System.Drawing.Image)(resources.GetObject("btnSetSmall.Image")));
            this.btnSetSmall.Location = new System.Drawing.Point(72, 276);
            this.btnSetSmall.Name = "btnSetSmall";
            this.btnSetSmall.Size = new System.Drawing.Size(18, 16);
            this.btnSetSmall.TabIndex = 5;
            this.btnSetSmall.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btnSetSmall.UseVisualStyleBackColor = false;
            this.btnSetSmall.Visible = false;
            this.btnSetSmall.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnHistory
            // 
            this.btnHistory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHistory.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnHistory.Location = new System.Drawing.Point(64, 104);
            this.btnHistory.Name = "btnHistory";
            this.btnHistory.Size = new System.Drawing.Size(32, 16);
            this.btnHistory.TabIndex = 3;
            this.btnHistory.Text = "<<";
            this.btnHistory.Visible = false;
            this.btnHistory.Click += new System.EventHandler(this.btnHistory_Click);
            // 
            // LogModeBox
            // 
            this.LogModeBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.LogModeBox.Font = new System.Drawing.Font("新細明體", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.LogModeBox.Location = new System.Drawing.Point(8, 104);
            this.LogModeBox.Name = "LogModeBox";
            this.LogModeBox.Size = new System.Drawing.Size(56, 24);
            this.LogModeBox.TabIndex = 2;
            this.LogModeBox.TabStop = false;
            this.LogModeBox.Text = "對數";
            this.LogModeBox.CheckedChanged += new System.EventHandler(this.LogModeBox_CheckedChanged);
            // 
            // TechShowBtn
            // 
            this.TechShowBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TechShowBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.TechShowBtn.Font = new System.Drawing.Font("新細明體", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TechShowBtn.Location = new System.Drawing.Point(8, 128);
            this.TechShowBtn.Name = "TechShowBtn";
            this.TechShowBtn.Size = new System.Drawing.Size(56, 10);
            this.TechShowBtn.TabIndex = 1;
            this.TechShowBtn.TabStop = false;
            this.TechShowBtn.Tag = "";
            this.TechShowBtn.Text = "▼";
            this.TechShowBtn.Click += new System.EventHandler(this.TechShowBtn_Click);
            // 
            // ImageScroll
            // 
            this.ImageScroll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImageScroll.Location = new System.Drawing.Point(64, 128);
            this.ImageScroll.Name = "ImageScroll";
            this.ImageScroll.Size = new System.Drawing.Size(176, 10);
            this.ImageScroll.TabIndex = 0;
            this.ImageScroll.MouseLeave += new System.EventHandler(this.ImageScroll_MouseLeave);
            this.ImageScroll.ValueChanged += new System.EventHandler(this.ImageScroll_ValueChanged);
            this.ImageScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ImageScroll_Scroll);
            this.ImageScroll.MouseEnter += new System.EventHandler(this.ImageScroll_MouseEnter);
            // 
            // TechLineControl
            // 
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.btnSetSmall);
            this.Controls.Add(this.ImageScroll);
            this.Controls.Add(this.TechShowBtn);
            this.Controls.Add(this.btnHistory);
            this.Controls.Add(this.LogModeBox);
            this.MinimumSize = new System.Drawing.Size(200, 180);
            this.Name = "TechLineControl";
            this.Size = new System.Drawing.Size(320, 300);
            this.Tag = "";
            base.Load += new System.EventHandler(this.TechLineControl_Load);
            this.MouseLeave += new System.EventHandler(this.TechLineControl_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TechLineControl_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TechLineControl_MouseDown);
            this.Resize += new System.EventHandler(this.TechLineControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.timerHeart)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Leaving the control clears the crosshair unless the main window is locked.
        /// </summary>
        private void TechLineControl_MouseLeave(object sender, System.EventArgs e)
        {
            BlurThis();
        }

        /// <summary>
        /// When MainWin is not locked, sends (-1, -1) to the main window and to each shown
        /// sub-window to clear their pointer state, then marks the mirror for redraw. MainWin must
        /// exist.
        /// </summary>
        public void BlurThis()
        {
            if (!MainWin.MouseLocked)
            {
                MainWin.MouseLocked = false;
                MainWin.OnMouseMove(-1, -1);
                for (int i = 0; i < sonShowCount; i++)
                {
                    ((SonWindow)(m_SonWindowList[i])).OnMouseMove(-1, -1);
                }
                m_bMirrorModify = true;
            }
        }
        /// <summary>
        /// Clears all three checks first so exactly one matches m_TechLineBar.
        /// </summary>
        private void UpdateBarTypeMenu()
        {
            BarTypeBarChart.Checked = false;
            BarTypeKLine.Checked = false;
            BarTypeSine.Checked = false;
            switch (m_TechLineBar)
            {
                case BarTypes.KLine:
                    BarTypeKLine.Checked = true;
                    break;
                case BarTypes.BarChart:
                    BarTypeBarChart.Checked = true;
                    break;
                case BarTypes.Sine:
                    BarTypeSine.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Only widths of 3, 5, 10, 15 and 20 get a check. Zooming 10 to 13 leaves every width item
        /// unchecked.
        /// </summary>
        private void UpdateBarWidthMenu()
        {
            miTechBarWidth3.Checked = false;
            miTechBarWidth5.Checked = false;
            miTechBarWidth10.Checked = false;
            miTechBarWidth15.Checked = false;
            miTechBarWidth20.Checked = false;
            switch (TechBarWidth)
            {
                case 3:
                    miTechBarWidth3.Checked = true;
                    break;
                case 5:
                    miTechBarWidth5.Checked = true;
                    break;
                case 10:
                    miTechBarWidth10.Checked = true;
                    break;
                case 15:
                    miTechBarWidth15.Checked = true;
                    break;
                case 20:
                    miTechBarWidth20.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Order matters here. MainWin must exist before SettingSonWindowType, because each
        /// SonWindow is built with it. SetAllDrawRect must create gMirror before MainDrawMirror,
        /// which returns early without it. Clearing m_nLoaded last makes the next timer tick raise
        /// the public Load event.
        /// </summary>
        private void TechLineControl_Load(object sender, System.EventArgs e)
        {
            MainWin = new MainWindow(this, ImageScroll);
            MainWin.LogoClickedEvent +=new MainWindow.LogoClicked(MainWin_LogoClickedEvent);

            ToolBar = new ToolBarControl(this);
            ToolBar.CheckBoxNoContactEvent+=new ToolBarControl.CheckBoxNoContact(ToolBar_CheckBoxNoContactEvent);
            this.Controls.Add(ToolBar);
            ToolBar.Dock = DockStyle.Top;
            ToolBar.Location = new System.Drawing.Point(0, 0);
            ToolBar.Visible = true;

            // The cast applies before the multiplication, so a font height of 10.9 becomes 10 and
            // the toolbar is 20 pixels high.
            ToolBar.Height = (int)TextFont.GetHeight() * 2;

            ToolBar.BackColor = ColorSettings.ColorBackground;
            ToolBar.ColorCkBox = ColorSettings.ColorPriceMarkText;
            ToolBar.ButtonBackColor = ColorSettings.ColorBackground;

            SettingSonWindowType();
            SetAllDrawRect();

            MainDrawMirror();

            try
            {
                if (!timerHeart.Enabled) timerHeart.Enabled = true;
            }
            catch (Exception) 
            {
                System.Console.Out.WriteLine("TechLineControl_Load TimerHeart.Enabled");
            }
            m_bMirrorModify = true;

            Focus();
            m_nLoaded = false;
        }

        /// <summary>
        /// Rebuilds m_SonWindowList from SonWindows, skipping a non-None type already added; None
        /// entries are always added. For example {RSI, RSI, MACD} gives two windows, RSI and MACD,
        /// and sonShowCount 3 is clamped to 2. The menu is then reset so that each type shown in a
        /// visible window is hidden and cannot be picked twice.
        /// </summary>
        private void SettingSonWindowType()
        {
            if (m_SonWindowList == null)
                m_SonWindowList = new ArrayList();
            m_SonWindowList.Clear();
            int i = 0;
            foreach (TechTypes t in SonWindows)
            {
                bool b = false;
                for (int j = 0; j < m_SonWindowList.Count; j++)
                {
                    SonWindow sw = (SonWindow)m_SonWindowList[j];
                    if (sw.Type == t && t != TechTypes.None)
                    {
                        b = true;
                        break;
                    }
                }
                if (!b)
                {
                    SonWindow sw =new SonWindow(this, MainWin);
                    m_SonWindowList.Add(sw);
                    {
                        sw.Type = t;
                    }
                    i++;
                }
            }
            if (sonShowCount > i)
                sonShowCount = i;

            // The casts assume every popupMenuSon item is a TechSwitchMenuItem, as the constructor
            // adds them; any other MenuItem type added there would make this loop throw.
            foreach (TechSwitchMenuItem mi in popupMenuSon.MenuItems)
                mi.Visible = true;
            {
                {
                    {
                        {

                            for (int i1 = 0; i1 < sonShowCount; i1++)
                            {
                                SonWindow swf = (SonWindow)m_SonWindowList[i1];
                                for (int j = 0; j < popupMenuSon.MenuItems.Count; j++)
                                {
                                    TechSwitchMenuItem mi = (TechSwitchMenuItem)popupMenuSon.MenuItems[j];
                                    if (mi.Type == swf.Type)
                                    {
                                        mi.Visible = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Translates the current menu text in place, so after the first pass Language.Translate
        /// receives the previously translated text rather than the designer default.
        /// </summary>
        private void CheckLanguage(bool OnInit)
        {
            if (m_NowLanguage == Language.Type && !OnInit)
                return;
            m_NowLanguage = Language.Type;
            LogModeBox.Text = Language.Translate(LogModeBox.Text);

            menuItem5.Text = Language.Translate(menuItem5.Text);
            menuItem1.Text = Language.Translate(menuItem1.Text);
            menuItem3.Text = Language.Translate(menuItem3.Text);
            menuItem2.Text = Language.Translate(menuItem2.Text);
            menuItem8.Text = Language.Translate(menuItem8.Text);
            menuItem9.Text = Language.Translate(menuItem9.Text);
            menuItem10.Text = Language.Translate(menuItem10.Text);
            menuItem11.Text = Language.Translate(menuItem11.Text);
            menuItem12.Text = Language.Translate(menuItem12.Text);
            for (int i = 0; i < popupMenuSon.MenuItems.Count; i++)
            {
                MenuItem mi = popupMenuSon.MenuItems[i];
                mi.Text = Language.Translate(mi.Text);
            }
        }

        /// <summary>
        /// Starts true so that timer ticks before the base Load cannot raise the public Load event.
        /// </summary>
        private bool m_nLoaded = true;

        /// <summary>
        /// Runs every timer tick on the UI thread. It raises the deferred Load once, then turns the
        /// dirty flags into layout, body drawing and overlay drawing in that order, and finally
        /// handles pending commodity loads. Any exception is written to the console, so one failed
        /// tick does not stop later ones.
        /// </summary>
        private void timerHeart_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            #region 延遲Load
            if (!m_nLoaded)
            {
                m_nLoaded = true;
                if (Load != null)
                    Load(this,new System.EventArgs());
            }
            #endregion
            if (!m_flagDispose)
                try
                {
                    CheckLanguage(false);
                    // A resize forces a fresh layout and both drawing passes, because
                    // SetAllDrawRect replaces every bitmap.
                    if (m_bResized)
                    {
                        m_bResized = false;

                        SetAllDrawRect();
                        m_bMirrorModify = true;
                        m_bPreoutModify = true;
                    }

                    if (m_bMirrorModify)
                    {
                        m_bMirrorModify = false;

                        if (PowPoint != null)
                        {
                            lock (PowPoint)
                            {
                                MainDrawMirror();
                            }
                        }
                        else
                            MainDrawMirror();

                        // If drawing set the mirror flag again, the overlay pass waits for the
                        // next tick and draws over the newer body.
                        if (!m_bMirrorModify)
                            m_bPreoutModify = true;
                    }

                    if (m_bPreoutModify)
                    {
                        m_bPreoutModify = false;
                        miMarkLine.Checked = ColorSettings.m_bDisplayMarkLine;
                        if (PowPoint != null)
                        {
                            lock (PowPoint)
                            {
                                DrawMessageAndPaint();
                            }
                        }
                        else
                            DrawMessageAndPaint();
                    }

                    // Deferred load from the second constructor, run once; afterwards the toolbar
                    // carries the no-change flag.
                    if (c_qb != null && initial_flagUnContact)
                    {
                        ChangeCommodity(c_qb);
                        ToolBar.UnChangeCommodity = initial_flagUnContact;
                        initial_flagUnContact = false;
                    }
                    // Retries a commodity change that arrived before MainWin existed.
                    if (bReChange)
                    {
                        ChangeCommodity(c_qb);
                    }
                }
                catch (Exception err)
                {
                    System.Console.WriteLine("Timer時間觸發事件:" + err.ToString());
                }
        }
        /// <summary>
        /// Lays out the whole control. With one sub-window it gets 20% of the height; with more,
        /// each gets 15%, but never less than SonWindow.minHeight. The main window gets the rest.
        /// For example, at Height 300 with two sub-windows each is 45, the main window is 210 high,
        /// and the windows sit at 210 and 255. A zero size, as when minimised, skips everything.
        /// </summary>
        private void SetAllDrawRect()
        {
            try
            {
                if (Width == 0 || Height == 0)
                    return;
                // Enforces the minimum size through Parent, so the control needs a parent when it
                // is smaller than MainWindow's minimum.
                if (this.Width < MainWindow.minWidth)
                    this.Parent.Width = MainWindow.minWidth;
                if (this.Height < MainWindow.minHeight)
                    this.Parent.Height = MainWindow.minHeight;
                if (gShow != null)
                    gShow.Dispose();
                gShow = CreateGraphics();
                if (imageMirror != null)
                    imageMirror.Dispose();
                imageMirror = new Bitmap(Width, Height, gShow);
                if (gMirror != null)
                    gMirror.Dispose();
                gMirror = Graphics.FromImage(imageMirror);
                if (imagePreout != null)
                    imagePreout.Dispose();
                imagePreout = new Bitmap(Width, Height, gShow);
                if (gPreout != null)
                    gPreout.Dispose();
                gPreout = Graphics.FromImage(imagePreout);

                int sonHeight;

                int showCount = 0;
                int i;
                for (i = 0; i < m_SonWindowList.Count; i++)
                {
                    if (((SonWindow)(m_SonWindowList[i])).Type != TechTypes.None)
                        showCount++;
                }
                // After this, sonShowCount and showCount both equal the smaller of the two counts.
                if (sonShowCount > showCount)
                    sonShowCount = showCount;
                else
                    showCount = sonShowCount;
                if (showCount == 0)
                    TechShowBtn.Text = "▲";
                else
                    TechShowBtn.Text = "▼";

                if (showCount == 1)
                    sonHeight = (int)(Height * 0.2);
                else
                    sonHeight = (int)(Height * 0.15);
                if (sonHeight < SonWindow.minHeight)
                    sonHeight = SonWindow.minHeight;
                // Grows the control rather than squeezing the windows when the main chart would
                // fall below its minimum height.
                if (sonHeight * showCount + MainWindow.minHeight > Height)
                    Height = sonHeight * showCount + MainWindow.minHeight;

                int top = Height;
                MainWin.Resize(new Rectangle(0,0,Width, top - sonHeight*showCount));

                if (showCount > 0)
                {
                    // Walks from the last shown window upward, subtracting one sub-window height
                    // per window, so index 0 ends up directly under the main chart.
                    for (i = sonShowCount - 1; i >= 0; i--)
                    {
                        SonWindow sw = ((SonWindow)(m_SonWindowList[i]));
                        sw.bWindowActive = false;
                        if (sw.Type != TechTypes.None)
                        {
                            top -= sonHeight;
                            sw.Resize(
                                new Rectangle(
                                0,
                                top,
                                Width,
                                sonHeight),MainWin.LeftSpace,MainWin.RightSpace);
                        }
                    }
                }

                // Places the collapse button just under the main chart's plot area, as wide as its
                // left margin and as high as the scroll bar.
                TechShowBtn.Bounds = new Rectangle(0, MainWin.WaveTop + MainWin.WaveHeight + 2, MainWin.WaveLeft, ImageScroll.Height);

                LogModeBox.Visible = LogModeCheckBoxVisible;
                if (TechShowBtn.Visible)
                {
                    LogModeBox.Bounds = new Rectangle(5, MainWin.WaveTop + MainWin.WaveHeight-ImageScroll.Height, MainWin.WaveLeft - 5, ImageScroll.Height);
                }
                else
                {
                    LogModeBox.Bounds = new Rectangle(5, MainWin.WaveTop + MainWin.WaveHeight, MainWin.WaveLeft - 5, ImageScroll.Height);
                }

                btnHistory.Top = MainWin.WaveTop + MainWin.WaveHeight - btnHistory.Height;
                btnHistory.Left = MainWin.WaveLeft + 1;
                // Clears the selected bar, because the pixel-to-bar mapping has changed.
                MainWin.nCurrentDataIndex = -1;

                // Runs a full collection after the old bitmaps and graphics objects were released.
                GC.Collect();
                m_bMirrorModify = true;
            }
            catch (Exception err)
            {
                EventLogs.WriteLine(" SetAllDrawRect() Exception : " + err.ToString());
            }
        }
        /// <summary>
        /// Does no drawing and does not call the base method, so Paint subscribers are not raised;
        /// the next timer tick repaints from the buffers.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            m_bMirrorModify = true;
        }
        /// <summary>
        /// Hides grid lines by painting them in the wave background colour and keeps the real
        /// colours in the *Log fields. The inequality checks stop a repeated call from overwriting
        /// the saved colour with the background. Showing the lines restores the saved colours only
        /// if they are currently hidden. Drawing happens on the next tick, not here.
        /// </summary>
        public override void Refresh()
        {
            miMarkLine.Checked = ColorSettings.m_bDisplayMarkLine;
            if (!ColorSettings.m_bDisplayMarkLine)
            {
                if (ColorSettings.ColorPriceMarkLine != ColorSettings.ColorWaveBackground)
                    ColorSettings.ColorPriceMarkLineLog = ColorSettings.ColorPriceMarkLine;
                ColorSettings.ColorPriceMarkLine = ColorSettings.ColorWaveBackground;
                if (ColorSettings.ColorDateTimeLine != ColorSettings.ColorWaveBackground)
                    ColorSettings.ColorDateTimeLineLog = ColorSettings.ColorDateTimeLine;
                ColorSettings.ColorDateTimeLine = ColorSettings.ColorWaveBackground;
            }
            else
            {
                if (ColorSettings.ColorPriceMarkLine == ColorSettings.ColorWaveBackground)
                    ColorSettings.ColorPriceMarkLine = ColorSettings.ColorPriceMarkLineLog;
                if (ColorSettings.ColorDateTimeLine == ColorSettings.ColorWaveBackground)
                    ColorSettings.ColorDateTimeLine = ColorSettings.ColorDateTimeLineLog;
            }
            LogModeBox.ForeColor = ColorSettings.ColorInfoText;
            LogModeBox.BackColor = ColorSettings.ColorBackground;

            ToolBar.BackColor = ColorSettings.ColorBackground;
            ToolBar.ColorCkBox = ColorSettings.ColorPriceMarkText;
            ToolBar.ButtonBackColor = ColorSettings.ColorBackground;

            LPoint.InitColor();
            m_bMirrorModify = true;
        }

        /// <summary>
        /// Only flags the change, so a burst of Resize events while dragging leads to a single
        /// layout on the next tick.
        /// </summary>
        private void TechLineControl_Resize(object sender, System.EventArgs e)
        {
            m_bResized = true;
        }

        /// <summary>
        /// Redraws the static chart into imageMirror. The sub-window bodies are drawn only when the
        /// collapse button shows ▼. Errors are logged so the timer keeps running.
        /// </summary>
        private void MainDrawMirror()
        {
            if (gMirror == null)
                return;
            gMirror.Clear(ColorSettings.ColorBackground);
            try
            {
                MainWin.DrawBody(PowPoint, gMirror);

                if (sonShowCount == 0)
                    TechShowBtn.Text = "▲";
                if (TechShowBtn.Visible && TechShowBtn.Text == "▼")
                {
                    for (int i = 0; i < sonShowCount; i++)
                    {
                        SonWindow sw = (SonWindow)(m_SonWindowList[i]);
                        if (sw.Type != TechTypes.None)
                            sw.DrawBody(PowPoint, gMirror);
                    }
                }
            }
            catch (Exception err)
            {
                System.Console.WriteLine(err.ToString());
            }
        }
        /// <summary>
        /// Starts from a copy of imageMirror so overlays never accumulate. It adds the sub-window
        /// and main-window overlays and the connection marker, then copies the finished frame to
        /// the screen in one DrawImage call.
        /// </summary>
        private void DrawMessageAndPaint()
        {
            gPreout.DrawImage(imageMirror, 0, 0);
            try
            {
                if (TechShowBtn.Visible && TechShowBtn.Text == "▼")
                {
                    for (int i = 0; i < sonShowCount; i++)
                    {
                        SonWindow sw = (SonWindow)(m_SonWindowList[i]);
                        if (sw.Type != TechTypes.None)
                            sw.DrawAlt(gPreout);
                    }
                }
                MainWin.DrawAlt(gPreout, PowPoint != null && PowPoint.Realtime, bScrollbarMousePressed);
            }
            catch (Exception err)
            {
                System.Console.WriteLine(err.ToString());
            }
            try
            {
                // The marker's colour factor is |1000 − Ticks % 2000| / 1000, which runs from 1.0
                // at remainder 0 to 0.0 at remainder 1000.
                if (Socket != null && Socket.IsConnected)
                    gPreout.DrawLine(new Pen(UserDefine.ColorPercent(Color.White, Color.Black, Math.Abs(1000 - DateTime.Now.Ticks % 2000) / 1000f)),
                        MainWin.WaveLeft + MainWin.WaveWidth, ImageScroll.Top,
                        MainWin.WaveLeft + MainWin.WaveWidth, ImageScroll.Top + ImageScroll.Height);

                #region Debug
                if (DebugMode)
                {
                    // Averages each channel of the background and info-text colours, so channels
                    // of 0 and 255 give 127.
                    Color myColor = Color.FromArgb((ColorSettings.ColorBackground.R + ColorSettings.ColorInfoText.R) / 2,
                                        (ColorSettings.ColorBackground.G + ColorSettings.ColorInfoText.G) / 2,
                                        (ColorSettings.ColorBackground.B + ColorSettings.ColorInfoText.B) / 2);
                    if (Socket != null)
                        gPreout.DrawString(Socket.IPAddress + ":" + Socket.mPort + ":" + m_strServiceName,
                            TextFont, new SolidBrush(myColor), 0, Height - TextFont.Height);
                    else
                        gPreout.DrawString("0.0.0.0:" + m_iServerPort + ":" + m_strServiceName,
                            TextFont, new SolidBrush(myColor), 0, Height - TextFont.Height);
                }
                #endregion

                // The message is drawn straight onto the screen after the blit, so it is not part
                // of imagePreout and only the next paint removes it.
                gShow.DrawImage(imagePreout, 0, 0);

                if (m_MessageString.Length != 0)
                {
                    gShow.FillRectangle(new SolidBrush(Color.White),MainWin.WaveLeft + 4, MainWin.WaveTop + 2, gShow.MeasureString(m_MessageString, TextFont).Width, (int)TextFont.GetHeight());
                    gShow.DrawString(m_MessageString,
                        TextFont, new SolidBrush(Color.Blue),MainWin.WaveLeft + 4, MainWin.WaveTop + (int)TextFont.GetHeight()- TextFont.GetHeight());
                }

            }
            catch (Exception err)
            {
                System.Console.WriteLine(err.ToString());
            }
        }

        /// <summary>
        /// Sets DataShowIndex to the last visible bar, Value + LargeChange − 1, capped at Maximum −
        /// 1. For example Value 40 with LargeChange 60 gives 99; Value 70 with Maximum 120 gives
        /// 119.
        /// </summary>
        private void ImageScroll_ValueChanged(object sender, System.EventArgs e)
        {
            int iPos;
            if (ImageScroll.Value + ImageScroll.LargeChange > ImageScroll.Maximum)
                iPos = ImageScroll.Maximum - 1;
            else
                iPos = ImageScroll.Value + ImageScroll.LargeChange - 1;
            MainWin.DataShowIndex = iPos;
            m_bMirrorModify = true;
        }

        /// <summary>
        /// Hovering the scroll bar already counts as pressed for the overlay, and only the overlay
        /// pass is requested.
        /// </summary>
        private void ImageScroll_MouseEnter(object sender, System.EventArgs e)
        {
            bScrollbarMousePressed = true;
            m_bPreoutModify = true;
        }

        private void LogModeBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_bMirrorModify = true;
        }

        /// <summary>
        /// While ▼ is shown, each click hides the bottom sub-window, and at zero the button shows
        /// ▲. Clicking ▲ asks for the maximum of three, and SetAllDrawRect then clamps that to the
        /// windows available. Each index has its own try, so a missing list entry skips only that
        /// index before the layout is recomputed.
        /// </summary>
        private void TechShowBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (TechShowBtn.Text == "▼")
                {
                    sonShowCount--;
                    if (sonShowCount == 0)
                        TechShowBtn.Text = "▲";
                }
                else
                {
                    sonShowCount = sonShowCount_Max;
                    TechShowBtn.Text = "▼";
                }

                foreach (TechSwitchMenuItem mi in popupMenuSon.MenuItems)
                    mi.Visible = true;
                {
                    {
                        {
                            {
                                for (int i1 = 0; i1 < sonShowCount; i1++)
                                {
                                    try
                                    {
                                        SonWindow swf = (SonWindow)(m_SonWindowList[i1]);
                                        for (int j = 0; j < popupMenuSon.MenuItems.Count; j++)
                                        {
                                            TechSwitchMenuItem mi = (TechSwitchMenuItem)popupMenuSon.MenuItems[j];
                                            if (mi.Type == swf.Type)
                                            {
                                                mi.Visible = false;
                                                break;
                                            }
                                        }
                                    }
                                    catch (Exception err)
                                    {
                                        EventLogs.WriteLine(" TechShowBtn_Click() for(...) Exception : " + err.ToString());
                                    }
                                }
                                SetAllDrawRect();
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                EventLogs.WriteLine(" TechShowBtn_Click() Exception : " + err.ToString());
            }
        }

        /// <summary>
        /// First clears the pointer state of every window. It then offers the position to the main
        /// window and, if that declines and the sub-windows are expanded, to each sub-window until
        /// one accepts. Only the overlay pass is requested, so the chart bodies are not redrawn on
        /// mouse moves.
        /// </summary>
        private void TechLineControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mouseX = e.X;
            mouseY = e.Y;
            MainWin.OnMouseMove(-1, -1);
            for (int i = 0; i < sonShowCount; i++)
            {
                ((SonWindow)(m_SonWindowList[i])).OnMouseMove(-1, -1);
            }
            if (!MainWin.OnMouseMove(mouseX, mouseY))
            {
                if (TechShowBtn.Text == "▼")
                {
                    for (int i = 0; i < sonShowCount; i++)
                    {
                        if (((SonWindow)(m_SonWindowList[i])).OnMouseMove(mouseX, mouseY))
                            break;
                    }
                }
            }
            m_bPreoutModify = true;
            btnSetting.Visible = false;
        }

        /// <summary>
        /// Dispatches the click like MouseMove, and records the scroll value whenever a window
        /// claims it.
        /// </summary>
        private void TechLineControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mouseX = e.X;
            mouseY = e.Y;
            if (MainWin.OnMouseClick(e))
            {
                iBeforeDragScrollValue = ImageScroll.Value;
            }
            else
            {
                if (TechShowBtn.Text == "▼")
                {
                    for (int i = 0; i < sonShowCount; i++)
                    {
                        if (((SonWindow)(m_SonWindowList[i])).OnMouseClick(e))
                        {
                            iBeforeDragScrollValue = ImageScroll.Value;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a modal dialog whose SettingControl edits techLineParameter in place. The chart is
        /// marked for redraw only after the dialog closes.
        /// </summary>
        public void btnSetting_Click(object sender, System.EventArgs e)
        {
            SettingControl xScetting = new SettingControl(techLineParameter);

            Form f = new Form();
            f.Text = "技術指標參數設定";
            f.StartPosition = FormStartPosition.CenterParent;
            f.Controls.Add(xScetting);
            xScetting.Dock = DockStyle.Fill;
            xScetting.Show();
            f.ShowDialog();
            m_bMirrorModify = true;
        }

        /// <summary>
        /// Toggles a static flag shared by all instances, but only this control's menu check is
        /// updated.
        /// </summary>
        private void menuItem25_Click(object sender, System.EventArgs e)
        {
            TechLinePriceHighLowVisible = !TechLinePriceHighLowVisible;
            menuItem25.Checked = TechLinePriceHighLowVisible;
            m_bMirrorModify = true;
        }

        private void miTechBarWidth3_Click(object sender, System.EventArgs e)
        {
            TechBarWidth = 3;
            UpdateBarWidthMenu();
            m_bMirrorModify = true;
        }
        private void miTechBarWidth5_Click(object sender, System.EventArgs e)
        {
            TechBarWidth = 5;
            UpdateBarWidthMenu();
            m_bMirrorModify = true;
        }
        private void miTechBarWidth10_Click(object sender, System.EventArgs e)
        {
            TechBarWidth = 10;
            UpdateBarWidthMenu();
            m_bMirrorModify = true;
        }
        private void miTechBarWidth15_Click(object sender, System.EventArgs e)
        {
            TechBarWidth = 15;
            UpdateBarWidthMenu();
            m_bMirrorModify = true;
        }
        private void miTechBarWidth20_Click(object sender, System.EventArgs e)
        {
            TechBarWidth = 20;
            UpdateBarWidthMenu();
            m_bMirrorModify = true;
        }
        /// <summary>
        /// Widens bars by 3 while below 36, so starting from 10 it stops at 37; from 20 it stops at
        /// 38.
        /// </summary>
        private void miTechBarZoomIn_Click(object sender, System.EventArgs e)
		{
			if(TechBarWidth < 36)
			{
				TechBarWidth += 3;
				UpdateBarWidthMenu();
				m_bMirrorModify = true;
			}
		}

		/// <summary>
		/// Narrows bars by 3 while above 5, so starting from 10 it goes to 7 and then to 4.
		/// </summary>
		private void miTechBarZoomOut_Click(object sender, System.EventArgs e)
		{
			if(TechBarWidth > 5)
			{
				TechBarWidth -= 3;
				UpdateBarWidthMenu();
				m_bMirrorModify = true;
			}
		}

		/// <summary>
		/// Same colour swap as Refresh, but it flips the global flag. When showing, it restores the
		/// saved colours unconditionally.
		/// </summary>
		private void miMarkLine_Click(object sender, System.EventArgs e)
		{
            if (ColorSettings.m_bDisplayMarkLine)
            {
                ColorSettings.m_bDisplayMarkLine = false;
                if (ColorSettings.ColorPriceMarkLine != ColorSettings.ColorWaveBackground)
                    ColorSettings.ColorPriceMarkLineLog = ColorSettings.ColorPriceMarkLine;
                ColorSettings.ColorPriceMarkLine = ColorSettings.ColorWaveBackground;
                if (ColorSettings.ColorDateTimeLine != ColorSettings.ColorWaveBackground)
                    ColorSettings.ColorDateTimeLineLog = ColorSettings.ColorDateTimeLine;
                ColorSettings.ColorDateTimeLine = ColorSettings.ColorWaveBackground;
            }
            else
            {
                ColorSettings.m_bDisplayMarkLine = true;
                ColorSettings.ColorPriceMarkLine = ColorSettings.ColorPriceMarkLineLog;
                ColorSettings.ColorDateTimeLine = ColorSettings.ColorDateTimeLineLog;
            }
			miMarkLine.Checked = ColorSettings.m_bDisplayMarkLine;
			m_bMirrorModify = true;
		}

        /// <summary>
        /// Decodes the exchange and commodity byte fields with the system default encoding and
        /// trims them. The flag passed last is true only when the settlement year is 0 and the
        /// month is 99.
        /// </summary>
        private FutureKey ConvertQbToFKey(QuotationBoard Qb)
        {
            bool bINDEX = false;
            {
                bINDEX = (Qb.fKey.bSettlementYear == 0) && (Qb.fKey.bSettlementMonth == 99);
            }

            return new FutureKey(System.Text.Encoding.Default.GetString(Qb.fKey.ExchangeID).Trim(),
                 System.Text.Encoding.Default.GetString(Qb.fKey.CommodityID).Trim(),
                 (char)Qb.fKey.bOption, Qb.fKey.bSettlementYear, Qb.fKey.bSettlementMonth,
                 Qb.fKey.StrikePrice, bINDEX);
        }

		/// <summary>
		/// Returns true only when the private overload finished without throwing; its exceptions
		/// are swallowed here. Before Load, with MainWin null, the board is stored and the change
		/// is deferred to the timer.
		/// </summary>
		public virtual bool ChangeCommodity(QuotationBoard qb)
		{
            FDataComingWaitHandle = new AutoResetEvent(false);
			bool rt = false;
            if (!m_flagUnContact && qb != null)
            {
                if (MainWin != null)
                {
                    try
                    {
                        ChangeCommodity(ConvertQbToFKey(qb),m_NowTimeType,m_NowInterval,qb.Name);
                        rt = true;
                    }
                    catch (Exception) { }
                    bReChange = false;
                }
                else
                {
                    c_qb = qb;
                    bReChange = true;
                }
            }
			return rt;
		}
		/// <summary>
		/// Replaces PowPoint with a new PowClass for the key and subscribes to its events before
		/// initial(), so events raised during initial() reach the handlers. The new object's
		/// CommodityChanged records whether the old socket was kept.
		/// </summary>
		private void ChangeCommodity(FutureKey fKey, PowClass.TimeTypes timeType, int interval, string DisplayName)
		{
			bool notChangeExchange = true;
            if (PowPoint != null)
            {
                fKey.IncKey(PowPoint.Key.Key);
                btnHistory.Visible = PowPoint.HaveOldData;
                ToolBar.ShowHistory = PowPoint.HaveOldData;


                // Drops the socket when switching between the groups "", "TIM" and all other
                // exchange IDs. "TIM"→"TIM" keeps it, "TIM"→"" drops it, and one non-empty
                // non-"TIM" exchange to another keeps it.
                if ((fKey.ExchangeID == "" && PowPoint.Key.ExchangeID != fKey.ExchangeID) ||
                    (fKey.ExchangeID == "TIM" && PowPoint.Key.ExchangeID != fKey.ExchangeID) ||
                    (fKey.ExchangeID != "" && fKey.ExchangeID != "TIM" && (PowPoint.Key.ExchangeID == "" || PowPoint.Key.ExchangeID == "TIM")))
                {
                    if (Socket != null)
                        if (Socket.IsConnected)
                            Socket.Close();
                    // With Socket null, the next DataInit event from the new PowPoint opens a
                    // fresh connection.
                    Socket = null;
                    notChangeExchange = false;
                }
            }
            else
            {
                notChangeExchange = false;
            }
            PowPoint = new PowClass(fKey, timeType, interval, DisplayName);
            PowPoint.CommodityChanged=notChangeExchange;
            
            PowPoint.DataRefreshEvent += new PowClass.DataRefresh(PowPoint_DataRefreshEvent);
            PowPoint.DataUpdatedEvent += new PowClass.DataUpdated(PowPoint_DataUpdatedEvent);
            PowPoint.RealTimeRequestEvent += new PowClass.RealTimeRequest(PowPoint_RealTimeRequestEvent);
            PowPoint.DataInitEvent += new PowClass.DataInit(PowPoint_DataInitEvent);

            PowPoint.m_WebBase = _TechDataURL;
            PowPoint.initial();

            btnHistory.Visible = PowPoint.HaveOldData;
            ToolBar.ShowHistory = PowPoint.HaveOldData;
            if (MainWin != null)
            {
                // Starts the view on the newest bar with no bar selected.
                MainWin.DataShowIndex = PowPoint.Count - 1;
                MainWin.nCurrentDataIndex = -1;
                MainWin.CommodityChanged = true;
            }
            SetAllDrawRect();

            m_bMirrorModify = true;
        }

        #region  Socket Event

        /// <summary>
        /// The heartbeat time is updated before the empty check, so even an empty arrival counts as
        /// contact from the server. Non-empty data goes to PowPoint, which must exist.
        /// </summary>
        private void Socket_DataArrivalEvent(byte[] ByteData, int ArrivalBytes)
        {
            Socket.Lasttime_Heartbeat_server = DateTime.Now;
            if (ByteData == null || ArrivalBytes == 0)
            {
                EventLogs.WriteLine("TechLine.MainForm() Socket_DataArrivalEvent : " + (ByteData == null) + "\t,\t" + (ArrivalBytes == 0));
                return;
            }
            m_tLastGotData = DateTime.Now;
            PowPoint.ReceiveData(ByteData);
        }

        /// <summary>
        /// Logs the endpoint and resets the last-attempt time. The Socket object itself is kept.
        /// </summary>
        private void Socket_LoseConnectionEvent(Exception ex)
        {
            try
            {
                string LogStr = "";
                m_tLastTryConnection = DateTime.MinValue;
                LogStr = "TechLine.MainForm() SocketDisconnect\t";
                if(Socket != null)
                {
                    LogStr += Socket.IPAddress + ":" + Socket.mPort.ToString();
                }
                LogStr += "\t連線已中斷";
                EventLogs.WriteLine(LogStr);
            }
            catch (System.Exception err)
            {
                EventLogs.WriteErrorLog("TechLine Socket_SocketDisconnectedEvent() Exception : " + err.ToString());
            }

            if (Socket != null)
                tryConnect = true;
        }

        /// <summary>
        /// Order per connection: the user key, then the service name, then a cleared real-time
        /// buffer and a fresh stock request, so that after a reconnect PowPoint receives real-time
        /// data for the current commodity from the start.
        /// </summary>
        private void Socket_ConnectedSuccessEvent()
        {
                Socket.SendUKXX(UK);
                Socket.RequestService(m_strServiceName);
            if (PowPoint != null)
            {
                PowPoint.ClearRealTimeData();
                Socket.RequestStock(PowPoint);
            }
        }

        /// <summary>
        /// Sends RequestStock for the current PowPoint; Socket must already exist.
        /// </summary>
        private void PowPoint_RealTimeRequestEvent()
        {
            if (PowPoint.Key.ExchangeID == "")
            {
                Socket.RequestStock(PowPoint);
            }
            else
            {
                Socket.RequestStock(PowPoint);
            }
        }


        /// <summary>
        /// The first DataInit creates and starts the socket. The request itself is sent from the
        /// connected handler. An existing socket sends the request only if it is connected;
        /// otherwise it waits for the next successful connection.
        /// </summary>
        private void PowPoint_DataInitEvent()
        {
            if (Socket == null)
            {
                Socket = new TSocket(m_strServerIP, m_iServerPort);
                Socket.ConnectedSuccessEvent += new Jalnotec.Client.SocketClient.ConnectedSuccessHandler(Socket_ConnectedSuccessEvent);
                Socket.LoseConnectionEvent += new Jalnotec.Client.SocketClient.LoseConnectionHandler(Socket_LoseConnectionEvent);
                Socket.DataArrivalEvent += new Jalnotec.Client.SocketClient.DataArrivalHandler(Socket_DataArrivalEvent);

                Socket.keepAlive = true;
                
                Socket.checkServerHeartBeat = true;
                // 1000 × 60 = 60,000 ms, one minute between heartbeat checks.
                Socket.heartbeat_intervalMilliseconds = 1000 * 60;

                if (DALREBEX.GALDELOR.GlobalVInfo.Network.proxy != null)
                    Socket.mWproxy = DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;

                Socket.StartClient();
            }
            else
            {
                if (Socket.IsConnected)
                    PowPoint_RealTimeRequestEvent();
            }
            MainWin.DataShowIndex = PowPoint.Count - 1;
            m_bMirrorModify = true;
            ToolBar.ShowHistory = PowPoint.HaveOldData;
        }

        private void PowPoint_DataRefreshEvent()
        {
            MainWin.DataShowIndex = PowPoint.Count - 1;
            m_bMirrorModify = true;
            ToolBar.ShowHistory = PowPoint.HaveOldData;
        }

        /// <summary>
        /// With ten or fewer packets waiting, it recomputes and redraws. Otherwise it shows the
        /// receiving message once and leaves computing to a later update with a smaller backlog.
        /// The follow flag is taken before ComputeData. For example, viewing bar 99 of 100 while
        /// unlocked jumps to bar 100 once the count becomes 101.
        /// </summary>
        private void PowPoint_DataUpdatedEvent()
        {
            try
            {
                if (Socket.getAvailablePacketCount <= 10)
                {
                    bool flag = false;
                    if ((!MainWin.MouseLocked && MainWin.DataShowIndex == PowPoint.Count - 1) ||
                        (MainWin.DataShowIndex < MainWin.ShowDataRecord - 1 || MainWin.nCurrentDataIndex == -1))
                    {
                        flag = true;
                    }

                    PowPoint.ComputeData();
                    if (flag)
                        MainWin.DataShowIndex = PowPoint.Count - 1;
                    m_bMirrorModify = true;
                    bOnLoading = false;
                    m_MessageString = "";
                }
                else
                {
                    if (!bOnLoading)
                    {
                        bOnLoading = true;
                        m_MessageString = Language.Translate("資料接收中…");
                        m_bPreoutModify = true;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.Out.WriteLine("PowPoint_DataUpdatedEvent():" + e.ToString());
            }
        }


        #endregion

        private void MainWin_LogoClickedEvent()
        {
        }

        /// <summary>
        /// Loads older bars, plus older series for sub-windows of type Pt, Lon or Twf. It then
        /// hides the button when no older data remains.
        /// </summary>
        public void btnHistory_Click(object sender, System.EventArgs e)
        {
            if (PowPoint != null)
            {
                PowPoint.LoadHistory();
                try
                {
                    foreach (SonWindow sWin in m_SonWindowList)
                    {
                        switch (sWin.Type)
                        {
                            case TechTypes.Pt:
                                PowPoint.LoadPt(true);
                                break;
                            case TechTypes.Lon:
                                PowPoint.LoadLon(true);
                                break;
                            case TechTypes.Twf:
                                PowPoint.LoadTwf(true);
                                break;
                        }
                    }
                }
                catch (Exception err)
                {
                    EventLogs.WriteLine("btnHistory_Click load etc Exception : " + err.ToString());
                }
            }
            btnHistory.Visible = PowPoint.HaveOldData;
            ToolBar.ShowHistory = PowPoint.HaveOldData;
        }

        /// <summary>
        /// Mirrors the toolbar's no-change check box into the flag that
        /// ChangeCommodity(QuotationBoard) checks.
        /// </summary>
        private void ToolBar_CheckBoxNoContactEvent()
        {
            m_flagUnContact = ToolBar.UnChangeCommodity;
        }

        /// <summary>
        /// Each minute item first sets Interval, which pushes it to PowPoint, and then TimeType
        /// 'T', which re-derives the minute kind from the new interval: 1 gives OneMinute. History
        /// is hidden for intraday frames. PowPoint and MainWin must exist.
        /// </summary>
        private void menuItem14_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.Interval != 1)
			{
				Interval=1;
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.OneMinute);
				MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
			}
        }

        /// <summary>
        /// 2 % 10 ≠ 0, so OneMinute.
        /// </summary>
        private void menuItem15_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.Interval != 2)
			{
				Interval=2;
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.OneMinute);
				MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
			}
        }

        /// <summary>
        /// 5 % 10 ≠ 0, so OneMinute.
        /// </summary>
        private void menuItem16_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.Interval != 5)
			{
				Interval=5;
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.OneMinute);
				MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
			}
        }

        /// <summary>
        /// 10 % 10 == 0, so TenMinute.
        /// </summary>
        private void menuItem17_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.Interval != 10)
			{
				Interval=10;
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.TenMinute);
				MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
			}
        }

        /// <summary>
        /// 15 % 10 = 5, so OneMinute even though the item is listed among ten-minute steps.
        /// </summary>
        private void menuItem18_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.Interval != 15)
			{
				Interval=15;
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.OneMinute);
				MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
			}
        }

        /// <summary>
        /// 20 % 10 == 0, so TenMinute.
        /// </summary>
        private void menuItem19_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.Interval != 20)
			{
				Interval=20;
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.TenMinute);
				MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
			}
        }

        private void menuItem20_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.Interval != 30)
			{
				Interval=30;
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.TenMinute);
				MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
			}
        }

        private void menuItem21_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.Interval != 60)
			{
				Interval=60;
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.TenMinute);
				MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
			}
        }

        /// <summary>
        /// Setting 'D' zeroes the interval and switches PowPoint to daily bars; history stays
        /// available when PowPoint reports older data.
        /// </summary>
        private void menuItem22_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.TimeType != PowClass.TimeTypes.Day)
			{
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.Day);
				MainWin.nCurrentDataIndex = -1;
				btnHistory.Visible = PowPoint.HaveOldData;
				ToolBar.ShowHistory = PowPoint.HaveOldData;
			}
        }

        private void menuItem23_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.TimeType != PowClass.TimeTypes.Week)
			{
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.Week);
				MainWin.nCurrentDataIndex = -1;
				btnHistory.Visible = PowPoint.HaveOldData;
				ToolBar.ShowHistory = PowPoint.HaveOldData;
			}
        }

        private void menuItem24_Click(object sender, System.EventArgs e)
        {
			if (PowPoint.TimeType !=  PowClass.TimeTypes.Month)
			{
				TimeType = TimeTypes_2_char( PowClass.TimeTypes.Month);
				MainWin.nCurrentDataIndex = -1;
				btnHistory.Visible = PowPoint.HaveOldData;
				ToolBar.ShowHistory = PowPoint.HaveOldData;
			}
        }

        /// <summary>
        /// Each drawing item sets the tool MainWin uses for the next line and re-enables the clear
        /// item.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
		{
            MainWin.TechMode = LPoint.LineTypes.FreeLine;
			menuItem2.Enabled = true;
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
            MainWin.TechMode = LPoint.LineTypes.PricedLine;
			menuItem2.Enabled=true;
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
            MainWin.TechMode = LPoint.LineTypes.Horizontal;
			menuItem2.Enabled=true;
		}

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
            MainWin.TechMode = LPoint.LineTypes.Rail;
			menuItem2.Enabled=true;
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
            MainWin.TechMode = LPoint.LineTypes.GoldenSection;
			menuItem2.Enabled=true;
		}

		private void menuItem11_Click(object sender, System.EventArgs e)
		{
            MainWin.TechMode = LPoint.LineTypes.GoldenWave;
			menuItem2.Enabled=true;
		}

		private void menuItem12_Click(object sender, System.EventArgs e)
		{
            MainWin.TechMode = LPoint.LineTypes.GoldenArc;
			menuItem2.Enabled=true;
		}

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            // 清除切線: the selected line, or all when none is selected
            MainWin.TechMode = LPoint.LineTypes.Select;
            MainWin.TechMode = LPoint.LineTypes.None;
            // OnKeyUp's Delete key calls this handler with null arguments.
            menuItem2.Enabled = true;
            m_bMirrorModify = true;
            LPoint.InitColor();
        }

        /// <summary>
        /// Bollinger-band position needs the bands drawn. Cancel aborts, and OK ticks the toolbar
        /// check box. Next it re-shows the menu item of the type being replaced, gives
        /// TargetSonWindow the new type, and copies every window's type back into SonWindows by
        /// list index. That is valid because the list never has more entries than the array it was
        /// built from.
        /// </summary>
        private void menuItem_Click(object sender, System.EventArgs e)
        {
            TechSwitchMenuItem mi = (TechSwitchMenuItem)sender;
            if (mi.Type == TechTypes.BBP && !MainWin.BollingerBandsDraw)
            {
                if (MessageBox.Show(this, "必須開啟[布林通道]", "", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    ToolBar.checkBoxBollingerBands.Checked = true;
                }
                else
                    return;
            }

            foreach (TechSwitchMenuItem mii in popupMenuSon.MenuItems)
            {
                if (!mii.Visible && mii.Type == TargetSonWindow.Type)
                {
                    mii.Visible = true;
                    break;
                }
            }
            TargetSonWindow.Type = mi.Type;
            {
                {
                    for (int i = 0; i < m_SonWindowList.Count; i++)
                    {
                        SonWindow sw = (SonWindow)m_SonWindowList[i];
                        SonWindows[i]=sw.Type;
                    }
                    mi.Visible = false;
                    m_bMirrorModify = true;
                }
            }
        }

        #region 切換設定

        /// <summary>
        /// Single routing point for the static WriteLine helper.
        /// </summary>
        private static void WriteLog(string str)
        {
            EventLogs.WriteLine(str);
        }
        #endregion

        private void ImageScroll_MouseLeave(object sender, System.EventArgs e)
        {
            bScrollbarMousePressed = false;
        }

        private void ImageScroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            bScrollbarMousePressed = true;
            m_bPreoutModify = true;
        }

        /// <summary>
        /// If the base key handling consumes the message, that result is returned. Otherwise a
        /// pending hot key swallows exactly one previewed message before normal processing resumes.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (ProcessKeyEventArgs(ref m) == true)
                return true;
            if (processHotKey == true)
            {
                processHotKey = false;
                return true;
            }
            return base.ProcessKeyPreview(ref m);
        }
        /// <summary>
        /// Keys act only while MainWin.MouseLocked is set. Up and Down zoom, Left and Right move
        /// the selected bar, and Delete clears the selected line (清除切線).
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Keys act only while the main window is locked. The lock state is read once so it can
            // be set again after a scroll change. Exceptions are swallowed so a bad key never
            // escapes the control.
            bool bScrollbarLocked = MainWin.MouseLocked;
            if (bScrollbarLocked == false)
                return;
            try
            {
                switch (e.KeyCode)
                {
                    // Each handled key re-arms processHotKey, so the following previewed key
                    // message is consumed.
                    case Keys.Up:
                        processHotKey = true;
                        e.Handled = false;
                        miTechBarZoomIn_Click(null, null);
                        break;
                    case Keys.Down:
                        processHotKey = true;
                        e.Handled = false;
                        miTechBarZoomOut_Click(null, null);
                        break;
                    case Keys.Left:
                        processHotKey = true;
                        e.Handled = false;
                        // Moves the selection one bar left, never below 0. When it passes the
                        // first visible bar (ImageScroll.Value), the view scrolls left by one.
                        if (MainWin.nCurrentDataIndex >= 1)
                        {
                            MainWin.nCurrentDataIndex--;
                        }
                        if (MainWin.nCurrentDataIndex < ImageScroll.Value && ImageScroll.Value > ImageScroll.Minimum)
                        {
                            ImageScroll.Value -= 1;
                            if (bScrollbarLocked)
                                MainWin.MouseLocked = true;
                        }
                        m_bMirrorModify = true;
                        break;
                    case Keys.Right:
                        processHotKey = true;
                        e.Handled = false;
                        // Moves right up to the last bar. With Value 40 and 60 bars shown, the
                        // visible range is 40–99, and stepping to 100 scrolls Value to 41.
                        if (MainWin.nCurrentDataIndex < MainWin.PowPoint.Count - 1)
                        {
                            MainWin.nCurrentDataIndex++;
                        }
                        if (MainWin.nCurrentDataIndex > ImageScroll.Value + MainWin.ShowDataRecord - 1 && ImageScroll.Value < ImageScroll.Maximum)
                        {
                            ImageScroll.Value += 1;
                            if (bScrollbarLocked)
                                MainWin.MouseLocked = true;
                        }
                        m_bMirrorModify = true;
                        break;
                    case Keys.Delete:
                        processHotKey = true;
                        e.Handled = false;
                        menuItem2_Click(null, null);
                        break;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 45 % 10 = 5, so OneMinute.
        /// </summary>
        private void menuItem27_Click(object sender, System.EventArgs e)
        {
            if (PowPoint.Interval != 45)
            {
                Interval = 45;
                TimeType = TimeTypes_2_char(PowClass.TimeTypes.OneMinute);
                MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
            }
        }

        /// <summary>
        /// 90 % 10 == 0, so TenMinute.
        /// </summary>
        private void menuItem29_Click(object sender, System.EventArgs e)
        {
            if (PowPoint.Interval != 90)
            {
                Interval = 90;
                TimeType = TimeTypes_2_char(PowClass.TimeTypes.TenMinute);
                MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
            }
        }

        /// <summary>
        /// 120 % 10 == 0, so TenMinute.
        /// </summary>
        private void menuItem28_Click(object sender, System.EventArgs e)
        {
            if (PowPoint.Interval != 120)
            {
                Interval = 120;
                TimeType = TimeTypes_2_char(PowClass.TimeTypes.TenMinute);
                MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
            }
        }

        /// <summary>
        /// 180 is the largest interval the setter accepts; 180 % 10 == 0 gives TenMinute.
        /// </summary>
        private void menuItem30_Click(object sender, System.EventArgs e)
        {
            if (PowPoint.Interval != 180)
            {
                Interval = 180;
                TimeType = TimeTypes_2_char(PowClass.TimeTypes.TenMinute);
                MainWin.nCurrentDataIndex = -1;
                btnHistory.Visible = false;
                ToolBar.ShowHistory = false;
            }
        }
    }
}
