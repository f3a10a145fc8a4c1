/*
 * Keeps one key's bars at one time unit as one indexed series: handled history, then handled live
 * bars. A BackgroundWorker fetches history files from m_WebBase plus a key-derived path, parses
 * them into raw lists per unit, regroups them to the interval and raises DataInitEvent or
 * DataRefreshEvent. ReceiveData applies live packets to the header and to a 24-by-60 grid of
 * minute bars (cell [0,0] alone for Day, Week, Month), which each rebuild turns into the live
 * list. A new header date appends the finished day to raw history. initial must run once, and
 * m_WebBase be set, before any load.
 */
namespace TechLine
{
using System;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Threading;
using System.Collections;

using Jalnotec.Common;
using Jalnotec.Stocks;

	/// <summary>
	/// One instance serves one key, and its unit and interval can be switched at runtime through
	/// TimeType and Interval, each switch reloading history. Members are used from the caller's
	/// thread and from the background loader; only the indexer and the two Convert methods take
	/// m_HistoryLock.
	/// </summary>
	public class PowClass
	{
        /// <summary>
        /// Runs backgroundWorker1_DoWork for every history load; its handlers are attached in
        /// initial, not here.
        /// </summary>
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();
		/// <summary>
		/// 初始化跟登入都一起作的事情，這些事情只需要執行一次
		/// </summary>
		internal void initial()
		{
			try
			{
                DateTime startTime = DateTime.Now;

                // 背景loading
                backgroundWorker1.WorkerSupportsCancellation = true;
                // The handlers are attached here, so initial must run once before any setter calls
                // LoadData; a second call would attach each handler again.
                backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
                // RunWorkerCompleted is what restarts a load that LoadData queued while the worker
                // was busy.
                backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);

                // 歷史檔
				LoadData(true);

                // LoadData only starts or queues the worker, so this span measures the start-up,
                // not the download and parse of the file.
                TimeSpan ts = DateTime.Now - startTime;
                Console.WriteLine("LoadData() timespan = " + (ts.TotalMilliseconds / 1000.0));
               
			}
			catch(Exception e)
			{
				// Only failures in wiring or starting the worker reach here; exceptions during the
				// load itself are caught and logged inside backgroundWorker1_DoWork.
				Console.Out.WriteLine("歷史檔載入失敗PowClass() :\t" + e.ToString());
			}
		}
		#region Timer Type Charate //=========================================================================

		/// <summary>
		/// OneMinute and TenMinute are the intraday units that use the live grid minute by minute
		/// and take an Interval; Day, Week and Month use only the grid's [0,0] cell and keep
		/// Interval at 0.
		/// </summary>
		public enum TimeTypes
		{ 
			Month = 0,
			Week = 1,
			Day = 2,
			TenMinute = 3,
			OneMinute = 4,
		}

		#endregion
		#region Packet Codes //===============================================================================

		/// <summary>
		/// First-byte codes of packets. The receive-side values appear as literal cases in
		/// ReceiveData (0x40, 0xf3, 0xf6, 0xf8, 0xf9, 0xFD), and 0xf7 and 0xf2 are the first bytes
		/// GetCommodityRegisterData writes for intraday and list requests.
		/// </summary>
		public const byte rREQ_TIME = 0x50;
		private const byte MSG_TIME = 0x40;
		public const byte USR_KEEP_LIST = 0xf2;
		private const byte USR_LIST_HEAD = 0xf3;
		private const byte USR_LIST_DATA = 0xf6;
		public const byte USR_REQ_K_LINE = 0xf7;
		private const byte USR_K_HEAD = 0xf8;
		internal const byte USR_K_LINE = 0xf9;
		internal const byte USR_K_LINE2 = 0xFD;

		#endregion
		#region Member Variables //===========================================================================

        /// <summary>
        /// The defaults agree with each other: TenMinute with a 10-minute interval. Interval is in
        /// minutes for the intraday units and 0 for Day, Week and Month.
        /// </summary>
        private TimeTypes m_TimeType = TimeTypes.TenMinute;
        private int m_Interval = 10;

		/// <summary>
		/// m_Key supplies the file base names, the exchange id that selects directory prefixes and
		/// packet layouts, and the checks on incoming packets; m_Head holds the latest decoded
		/// header whose session times and date the live grid is built around.
		/// </summary>
		private FutureKey m_Key;
		private TranHead m_Head;

		public string DefaultStockName;

		/// <summary>
		/// Base names for the current files and for the older-history files, both taken from the
		/// key in the constructor.
		/// </summary>
		private string m_FileName;
		private string m_FileNameHist;
		/// <summary>
		/// Directory prefix for history files; the constructor replaces this default according to
		/// the key's exchange id.
		/// </summary>
		private string m_DirHead = "SP_";

		/// <summary>
		/// Set by callers; the next TimeType or Interval assignment treats it as a type switch,
		/// clearing live data and raising RealTimeRequestEvent, and resets it.
		/// </summary>
		private bool m_bCommodityChanged = false;

		/// <summary>
		/// Side data sets loaded lazily by the PtData, TwfData, LonData and SpeData getters; the
		/// *_PATH strings are fixed directories under m_WebBase.
		/// </summary>
		private TwfClass m_PtData = null;

		private TwfClass  m_TwfData = null;
		private string Lon_PATH = "D_loan/";
		private LonClass m_LonData = null;
		private string Twf_PATH = "Twfstu/";

		private SpeClass  m_SpeData = null;
		private string Spe_PATH = "speD/";

		/// <summary>
		/// Prefix of every URL built here. No constructor sets it, so it has to be assigned before
		/// the first load.
		/// </summary>
		internal string m_WebBase;

		//歷史的時間資料
		private ArrayList m_dataListHistoryOrgOneMin = null;
        /// <summary>
        /// Raw history per time unit exactly as parsed, null until that unit is loaded.
        /// GetCurrentDataList picks one by m_TimeType, and the handled lists served by the indexer
        /// are derived from it, so regrouping always reads raw bars and never its own output.
        /// </summary>
        private ArrayList m_dataListHistoryOrgTenMin = null;
        private ArrayList m_dataListHistoryOrgDay = null;
        private ArrayList m_dataListHistoryOrgWeek = null;
        private ArrayList m_dataListHistoryOrgMonth = null;
        //處理完的歷史時間資料的同步物件
        private readonly object m_HistoryLock = new object();
        //處理完的歷史時間資料
		private ArrayList m_dataListHistoryHandled = null;
        //即時時間資料
		private UnitStruct[,] m_unitStructRealtimeOrg = new UnitStruct[24,60];
		//處理完的即時時間資料
		private ArrayList m_dataListRealtimeHandled = null;
		//商品時間
		private int m_CommodityTime = -1;
		//商品時間
		private int m_CommodityDate = -1;
		//有沒有歷史檔
		private bool m_bHaveOldData = false;
		//商品型態
		public int is_didx = 0;
		//要不要復權
		private bool m_RecoverPrice = false;

		/// <summary>
		/// Stamped with the local clock whenever live data is decoded or a finished day is moved
		/// into history.
		/// </summary>
		public DateTime UpdateTime;

		#endregion

        #region Realtime request thread
        public static Queue PacketQueue = new Queue();
        #endregion

        //此開啟此商品對於是否開啟registerData的int值
        public int CommodityTime{get{return m_CommodityTime;}}

		/// <summary>
		/// True when the header's date differs from the date of the last handled history bar, or
		/// when there is no history; live bar packets are applied only while it is true, and a
		/// header date change moves live bars into history only while it is true.
		/// </summary>
		private bool m_bRealtime = false;
		public bool Realtime{get{return m_bRealtime;}}
		#region 兩個事件	===============================
        /// <summary>
        /// Parameterless callbacks: DataUpdated after each handled packet, DataRefresh after unit
        /// or interval changes and background reloads, DataInit after the load started by initial,
        /// RealTimeRequest after a type switch discarded the live grid.
        /// </summary>
        public delegate void RealTimeRequest();
        public delegate void DataUpdated();
        public delegate void DataRefresh();
        public delegate void DataInit();
        /// <summary>
        /// LoadDataInit picks the event the background load raises when done, DataInitEvent for the
        /// load from initial and DataRefreshEvent otherwise; m_bLoadPending marks a load requested
        /// while the worker was busy.
        /// </summary>
        private bool LoadDataInit;
        private bool m_bLoadPending = false;
		#endregion

		public FutureKey Key
		{
			get { return m_Key; }
		}

		public TranHead Head
		{
			get { return m_Head; }
		}

		public bool CommodityChanged
		{
			get { return m_bCommodityChanged; }
			set { m_bCommodityChanged = value; }
		}

		/// <summary>
		/// Loads lazily without the older history; LoadPt has no already-loaded guard, so calling
		/// it directly reloads and replaces this data.
		/// </summary>
		public TwfClass PtData
		{
			get
			{
				if(m_PtData == null)
					LoadPt(false);
				return m_PtData;
			}
		}

		public TwfClass TwfData
		{
			get
			{
				if(m_TwfData == null)
					LoadTwf(false);
				return m_TwfData;
			}
		}

		/// <summary>
		/// LoadLon returns early once data exists, so after this getter has loaded it,
		/// LoadLon(true) does not add the older history.
		/// </summary>
		public LonClass LonData
		{
			get
			{
				if(m_LonData == null)
					LoadLon(false);
				return m_LonData;
			}
		}

		/// <summary>
		/// DoRecoverPrice reads SpeData, so the first price recovery triggers this load.
		/// </summary>
		public SpeClass SpeData
		{
			get
			{
				if(m_SpeData == null)
					LoadSpe();
				return m_SpeData;
			}
		}

		/// <summary>
		/// 指定現在的單位
		/// </summary>
		public PowClass.TimeTypes TimeType
		{
			get { return m_TimeType; }
			set 
			{
				// The registration packet from GetCommodityRegisterData differs between the
				// intraday units and Day/Week/Month, so crossing between these families discards
				// the grid and raises RealTimeRequestEvent; a move between OneMinute and TenMinute
				// only regroups the grid already held.
				bool bTypeSwitch = false;
				if((m_TimeType == TimeTypes.Day || m_TimeType == TimeTypes.Week || m_TimeType == TimeTypes.Month )
					&& (value == TimeTypes.OneMinute || value == TimeTypes.TenMinute))
					bTypeSwitch = true;
				if((m_TimeType == TimeTypes.OneMinute || m_TimeType == TimeTypes.TenMinute) 
					&& (value == TimeTypes.Day || value == TimeTypes.Week || value == TimeTypes.Month ))
					bTypeSwitch = true;
				if(m_bCommodityChanged)
				{
					bTypeSwitch = true;
					m_bCommodityChanged = false;
				}

				m_TimeType = value; 
				// Interval normalization: Day/Week/Month force 0, and a minute unit reached with
				// interval 0 gets its base value. Example: Day then OneMinute gives 0 then 1;
				// TenMinute with 30 then OneMinute keeps 30, since only 0 is replaced.
				if(value == TimeTypes.Day || value == TimeTypes.Week || value == TimeTypes.Month )
					m_Interval = 0;
                if ((m_TimeType == TimeTypes.OneMinute) && (m_Interval == 0))
                    m_Interval = 1;
                else if ((m_TimeType == TimeTypes.TenMinute) && (m_Interval == 0))
                    m_Interval = 10;
				try
				{
					// LoadData only starts or queues the background load, so the live rebuild
					// below still sees the previous handled history; the worker raises
					// DataRefreshEvent again once the new file is parsed and regrouped.
					LoadData(false);
				}
				catch(Exception e)
				{
                    EventLogs.WriteLine("歷史檔載入失敗TimeType=value :\t" + e.Message );
				}
				if(bTypeSwitch)
				{
					ClearRealTimeData();
					if(RealTimeRequestEvent != null)
						RealTimeRequestEvent();
				}
				else
				{
					ConvertRealtimeInterval(m_Interval);
				}
				if(DataRefreshEvent != null)
					DataRefreshEvent();
			}
		}
		/// <summary>
		/// Same unit and interval rules as TimeType, but it loads nothing, keeps the live grid and
		/// raises no event; it also consumes a pending CommodityChanged flag without acting on it.
		/// </summary>
		public PowClass.TimeTypes TimeType_noDraw
		{
			get { return m_TimeType; }
			set 
			{
				if(m_bCommodityChanged)
				{
					m_bCommodityChanged = false;
				}

				m_TimeType = value; 
				if(value == TimeTypes.Day || value == TimeTypes.Week || value == TimeTypes.Month )
					m_Interval = 0;
                if ((m_TimeType == TimeTypes.OneMinute) && (m_Interval == 0))
                    m_Interval = 1;
                else if ((m_TimeType == TimeTypes.TenMinute) && (m_Interval == 0))
                    m_Interval = 10;
			}
		}
		/// <summary>
		/// Picks the unit from divisibility by ten, with no range check and no reload: 30 gives
		/// TenMinute, 15 or 45 gives OneMinute.
		/// </summary>
		public int Interval_noDraw
		{
			get {return m_Interval;}
			set 
			{
				m_Interval = value;
                if ((m_Interval % 10) == 0)
                    m_TimeType = TimeTypes.TenMinute;
                else
                    m_TimeType = TimeTypes.OneMinute;
			}
		}
        /// <summary>
        /// 指定分時間隔, 1~180 , 只有指定到分時才有意義
        /// </summary>
        public int Interval
        {
            get { return m_Interval; }
            set
            {
                // Accepted range is 1 to 180 minutes; anything else throws before any state
                // changes.
                if (value <= 0 || value > 180)
                {
                    throw new Exception("不支援的值" + value.ToString() );
                }
				bool bTypeSwitch = false;
				if((m_TimeType != TimeTypes.OneMinute && m_TimeType != TimeTypes.TenMinute))
					bTypeSwitch = true;
				if(m_bCommodityChanged)
				{
					bTypeSwitch = true;
					m_bCommodityChanged = false;
				}
				m_Interval = value;
                // The unit follows the value: 60 and 90 become TenMinute and are built from
                // ten-minute raw bars, 5 or 45 become OneMinute and are built from one-minute raw
                // bars. Setting an interval while on Day/Week/Month therefore always counts as a
                // type switch.
                if ((m_Interval % 10) == 0)
                    m_TimeType = TimeTypes.TenMinute;
                else
                    m_TimeType = TimeTypes.OneMinute;

				try
				{
					LoadData(false); 
				}
				catch(Exception e)
				{
					Console.Out.WriteLine("歷史檔載入失敗Interval=value :\t" + e.Message );
				}
				if(bTypeSwitch)
				{
					ClearRealTimeData();
					if(RealTimeRequestEvent != null)
						RealTimeRequestEvent();
				}
				else
				{
					ConvertRealtimeInterval(m_Interval);
				}
				if(DataRefreshEvent != null)
					DataRefreshEvent();
			}
		}

        /// <summary>
        /// Returns the list object itself; ConvertRealtimeInterval replaces that object on each
        /// rebuild, so a reference kept by a caller stops reflecting later updates.
        /// </summary>
        public ArrayList m_dataListRealtimeHandled_public
        {
            get { return m_dataListRealtimeHandled; }
        }

        public ArrayList m_dataListHistoryHandled_public
        {
            get { return m_dataListHistoryHandled; }
        }

		
		/// <summary>
		/// 指定是否需要存取舊資料來做復權股價
		/// </summary>
		public bool HaveOldData
		{
			// Set from the header of the last file parsed by LoadFileToArrayList and required by
			// LoadHistory.
			get { return m_bHaveOldData; }
            set { m_bHaveOldData = value; }
		}

		/// <summary>
		/// 指定是否需要復權
		/// </summary>
		public bool RecoverPrice
		{
			get { return m_RecoverPrice; }
			set { m_RecoverPrice = value; }
		}

		/// <summary>
		/// 取得歷史資料與即時資料合併後的第 index 筆
		/// </summary>
		public UnitStruct this[int index]
		{
			get
			{
				// The lock covers the whole try block and matches the lock taken while the handled
				// history is cleared and refilled, so a reader does not see that list half
				// rebuilt.
				lock (m_HistoryLock)
				try
				{
					// Index -1 or any index past the end is clamped to the last bar. Example: 100
					// history and 5 live bars give Count 105; index 102 returns live bar 2 and
					// index 300 returns live bar 4.
					if(index == -1 || index > m_Count() - 1)
						index = m_Count() - 1;
					if(index < m_dataListHistoryHandled.Count)
						return (UnitStruct)m_dataListHistoryHandled[index];
					if(index - m_dataListHistoryHandled.Count < m_dataListRealtimeHandled.Count)
						return (UnitStruct)m_dataListRealtimeHandled[index - m_dataListHistoryHandled.Count];
					return null;
				}
				catch(Exception e)
				{
					// With both lists empty the clamp gives -1 and the list access throws; that
					// and any other failure land here, are logged with the list sizes, and yield
					// null, so callers must handle a null bar.
					try
					{
						EventLogs.WriteLine("PowClass[" + index + "] Exception : " + e.ToString());
						EventLogs.WriteLine("m_dataListHistoryHandled==null : " + (m_dataListHistoryHandled == null));
						EventLogs.WriteLine("m_dataListRealtimeHandled==null : " + (m_dataListRealtimeHandled == null));
						EventLogs.WriteLine("m_dataListHistoryHandled.Count  = " + m_dataListHistoryHandled.Count);
						EventLogs.WriteLine("m_dataListRealtimeHandled.Count = " + m_dataListRealtimeHandled.Count);
					}
					catch(Exception e2)
					{
						EventLogs.WriteLine("PowClass[" + index + "] Exception 2 : " + e2.ToString());
					}
					return null;
				}
			}
		}

		public int Count
		{
			get { return m_Count(); }
		}

		private int m_Count()
		{
			return m_dataListHistoryHandled.Count + m_dataListRealtimeHandled.Count;
		}

		/// <summary>
		/// Shared setup for the public constructors: file names from the key, directory prefix by
		/// exchange id (empty gives no prefix, "TIM" gives "FU_", anything else "SP_"), a header
		/// bound to this instance, and empty handled lists so Count and the indexer work before any
		/// load.
		/// </summary>
		private PowClass(FutureKey fKey, string DefaultName)
		{
			DefaultStockName = DefaultName;
			m_Key = fKey;
			m_FileName = m_Key.ExportCode();
			m_FileNameHist = m_Key.ExportHistCode();
            if(fKey.ExchangeID == ""){
                m_DirHead = "";
            }else if(fKey.ExchangeID == "TIM"){
                m_DirHead = "FU_";
            }else{
                m_DirHead = "SP_";
            }

			m_Head = new TranHead(this);
            m_Head.Name = DefaultName;

            m_dataListHistoryHandled = new ArrayList();
			m_dataListRealtimeHandled = new ArrayList();
		}
		/// <summary>
		/// Normalizes the interval against the default of 10: TenMinute keeps 10, OneMinute turns
		/// 10 into 1, and Day/Week/Month give 0.
		/// </summary>
		public PowClass(FutureKey fKey, TimeTypes timeType,string DefaultName) : this(fKey, DefaultName)
		{
			m_TimeType = timeType;
			if(m_TimeType == TimeTypes.Day || m_TimeType == TimeTypes.Week  || m_TimeType == TimeTypes.Month )
				m_Interval = 0;
            if ((m_TimeType == TimeTypes.TenMinute) && ((m_Interval == 0) || ((m_Interval % 10) != 0)))
                m_Interval = 10;
            if ((m_TimeType == TimeTypes.OneMinute) && ((m_Interval == 0) || ((m_Interval % 10) == 0)))
                m_Interval = 1;
		}
		/// <summary>
		/// Only values of 0 or less are rejected here; the unit follows from divisibility by ten,
		/// so 30 gives TenMinute and 5 gives OneMinute.
		/// </summary>
		public PowClass(FutureKey fKey, int interval,string DefaultName) : this(fKey, DefaultName)
		{
			if(interval <= 0)
			{
				throw new Exception("輸入的分時間隔不合法，可接受的值1~180，輸入的值為" + interval.ToString());
			}
            if ((interval % 10) == 0)
                m_TimeType = TimeTypes.TenMinute;
            else
                m_TimeType = TimeTypes.OneMinute;
			m_Interval = interval;
		}
        /// <summary>
        /// Unlike the interval-only constructor, the given unit wins and the interval is adjusted
        /// to it: TenMinute with 15 becomes 10, OneMinute with 20 becomes 1, OneMinute with 15
        /// stays 15, and Day/Week/Month force 0.
        /// </summary>
        public PowClass(FutureKey fKey, TimeTypes timeType, int interval, string DefaultName) : this(fKey, DefaultName)
        {
            m_TimeType = timeType;
            m_Interval = interval;
            if (m_TimeType == TimeTypes.Day || m_TimeType == TimeTypes.Week || m_TimeType == TimeTypes.Month)
                m_Interval = 0;
            if ((m_TimeType == TimeTypes.TenMinute) && ((m_Interval == 0) || ((m_Interval % 10) != 0)))
                m_Interval = 10;
            if ((m_TimeType == TimeTypes.OneMinute) && ((m_Interval == 0) || ((m_Interval % 10) == 0)))
                m_Interval = 1;
        }

		#region Public Members //=========================================================================
        
        /// <summary>
        /// Returns the raw list for the current unit, null until that unit's file has been loaded.
        /// </summary>
        private ArrayList GetCurrentDataList()
		{
			switch(m_TimeType)
			{
				case TimeTypes.OneMinute:
                    return m_dataListHistoryOrgOneMin;
                case TimeTypes.TenMinute:
                    return m_dataListHistoryOrgTenMin;
				case TimeTypes.Day:
					return m_dataListHistoryOrgDay;
				case TimeTypes.Week:
					return m_dataListHistoryOrgWeek;
				case TimeTypes.Month:
					return m_dataListHistoryOrgMonth;
			}
			return null;
		}
		/// <summary>
		/// Stores a list as the raw list for the current unit; false only for a unit outside the
		/// enum.
		/// </summary>
		private bool SetCurrentDataList(ArrayList newList)
		{
			switch(m_TimeType)
			{
				case TimeTypes.OneMinute:
					m_dataListHistoryOrgOneMin = newList;
					break;
				case TimeTypes.TenMinute:
					m_dataListHistoryOrgTenMin = newList;
					break;
				case TimeTypes.Day:
					m_dataListHistoryOrgDay = newList;
					break;
				case TimeTypes.Week:
					m_dataListHistoryOrgWeek = newList;
					break;
				case TimeTypes.Month:
					m_dataListHistoryOrgMonth = newList;
					break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// 用目前的時間類型包時間回傳顯示字串
		/// </summary>
		/// <param name="Index">要找的時間格式</param>
		/// <returns>時間顯示字串</returns>
		public string GetItemDateTimeString(int Index)
		{
			// The format follows the unit: HH:mm for intraday bars, MM/dd for day and week,
			// yyyy/MM for month. A null bar from the indexer makes this throw.
			switch(m_TimeType)
			{
                default:
                    return "";
				case TimeTypes.TenMinute:
				case TimeTypes.OneMinute:
					return this[Index].DateTime.ToString("HH:mm");
				case TimeTypes.Week:
				case TimeTypes.Day:
					return this[Index].DateTime.ToString("MM/dd");
				case TimeTypes.Month:
					return this[Index].DateTime.ToString("yyyy/MM");
			}
		}


		/// <summary>
		/// 傳入日期時間高並回傳小於這個時間點的城市資料index
		/// </summary>
		/// <param name="dateTime">要搜尋的時間</param>
		/// <returns>遇到小於要搜尋時間的第一個index</returns>
		public int SeekByDateTime(DateTime dateTime)
		{
			// Linear scan for the bar just before the first bar that is After the given time,
			// clamped at 0. Example: if After first holds at index 2 the answer is 1; at index 0
			// it is 0; if it never holds, the last index; with no bars, -1.
			for(int i=0; i< this.m_Count(); i++)
			{
				if(this[i].After(dateTime))
				{
					if(i==0)
						return 0;
					else
						return i-1;
				}
			}
			return this.m_Count()-1;
		}

		/// <summary>
		/// 判斷目前的index是否包含時間超出這個區段所含時間
		/// </summary>
		/// <param name="dateTime">目前index中最舊的時間記錄</param>
		/// <returns></returns>
		public bool OutOfRange(DateTime dateTime)
		{
			// True when there are no bars or when the first bar is already After the given time.
			if(this.m_Count() == 0)
				return true;

			if(this[0].After(dateTime))
				return true;

			return false;
		}

        /// <summary>
        /// 傳入 index 與 是否為比價類型的股票
        /// </summary>
        /// <param name="index"></param>
        /// <returns>index 位置的比價比率</returns>
        public double Rate(int index)
        {
            // Every index gets 1.
            return 1;
        }

        #endregion
        #region Convert Functions //======================================================================

        /// <summary>
        /// 把從檔案中讀出來的浮點數轉成有精度的浮點數，若為正整數則回整數
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private float DecodeFloat(char data)
		{
			// Two-byte price code: the low 15 bits are the value and the top bit selects the
			// scale. Without the top bit the value is in hundredths, so 0x04D2 = 1234 gives 12.34;
			// with it, 0x84D2 gives 1234.
			int val = (int)data & 0x7FFF;
			if(data == val)
			{
				return (float)val / 100.0f;
			}
			else
			{
				return (float)val;
			}
		}
 
		#endregion
		#region Load Datas //=============================================================================
		/// <summary>
		/// load檔案轉到ArrayList資料
		/// </summary>
		/// <returns></returns>
		private ArrayList LoadFileToArrayList(string FileURL)
		{
			BinaryReader binReader = null;
			try
			{
                // The response stream is read record by record and closed once the records are
                // parsed.
                binReader = new BinaryReader(new BufferedStream(WebRequest.Create(FileURL).GetResponse().GetResponseStream()));
			}  
			catch(Exception e)
			{
				// A failure to reach the URL is rethrown with the URL in the message, so callers
				// see which file failed.
				throw new Exception("載入檔案失敗 " + FileURL + " " + e.Message);
			}
			// Returns the well-formed records with non-zero prices in file order; as side effects
			// it sets m_bHaveOldData and is_didx from the header, which the rest of the class then
			// uses.
			ArrayList dataList = new ArrayList(2048);
			int errorCounter = 0;
			try
			{
				// Header layout: size and base year as 16-bit values read by UserDefine, then four
				// single bytes (older-history flag, an unused byte, the price encoding and the
				// price type); these 8 bytes count toward Head_Size and the rest is skipped below.
				short Head_Size = UserDefine.GetShortFromStream(binReader);
				short Head_Year = UserDefine.GetShortFromStream(binReader);
				//讀入早上或舊資料數量記錄
				m_bHaveOldData = (binReader.ReadByte() == 1);
				byte unused = binReader.ReadByte();
				byte StkTyp = binReader.ReadByte();
				byte PrcTyp = binReader.ReadByte();

				// is_didx becomes 1 for price type 1, or when the URL contains "/TI" after its
				// first character; it then stays in effect for the live decoders and every
				// Accumulate call.
				is_didx = PrcTyp==1?1:0;
				if(is_didx == 0 && FileURL.LastIndexOf("/TI") > 0)
                    is_didx = 1;

				// Skips the rest of the header; a Head_Size of 8 skips nothing.
				binReader.ReadBytes(Head_Size - 8);
				
				try
				{
					// Reads records until the stream ends; EndOfStreamException is the normal way
					// out of this loop.
					while(true)
					{
						UnitStruct unitStruct = new UnitStruct();
						// The date packs into 16 bits: bits 9–15 are years after Head_Year, bits
						// 5–8 the month, bits 0–4 the day. Example: offset 3, month 6, day 15 is
						// stored as (3<<9)|(6<<5)|15 = 1743.
						char date = UserDefine.GetCharFromStream(binReader);
						unitStruct.Year = (short)(((date & 0xfe00) >> 9) + Head_Year);
						unitStruct.Month = (short)((date & 0x01e0) >> 5);
						unitStruct.Day = (short)((date & 0x001f));
                        // Hour and minute bytes exist in every record except in day, week and
                        // month files for an empty exchange id; reading them in the wrong case
                        // would shift every later field of the file.
                        if (((this.m_Key.ExchangeID == "") && ((m_TimeType == TimeTypes.OneMinute || m_TimeType == TimeTypes.TenMinute))) || (this.m_Key.ExchangeID != ""))
                        {
                            unitStruct.Hour = binReader.ReadByte();
                            unitStruct.Minute = binReader.ReadByte();
                        }
						// Price encoding 0 stores five floats; any other value stores five
						// two-byte codes decoded by DecodeFloat.
						if(StkTyp == 0x00)
						{
							unitStruct.ref_open = UserDefine.GetFloatFromStream(binReader);
							unitStruct.open = UserDefine.GetFloatFromStream(binReader);
							unitStruct.high = UserDefine.GetFloatFromStream(binReader);
							unitStruct.low = UserDefine.GetFloatFromStream(binReader);
							unitStruct.close = UserDefine.GetFloatFromStream(binReader);
						}
						else
						{
							unitStruct.ref_open = DecodeFloat(UserDefine.GetCharFromStream(binReader));
							unitStruct.open = DecodeFloat(UserDefine.GetCharFromStream(binReader));
							unitStruct.high = DecodeFloat(UserDefine.GetCharFromStream(binReader));
							unitStruct.low = DecodeFloat(UserDefine.GetCharFromStream(binReader));
							unitStruct.close = DecodeFloat(UserDefine.GetCharFromStream(binReader));
						}
						// The last field depends on the header: with is_didx set and price type
						// not 2 it is a float deal amount, price type 2 gives a float volume
						// truncated to a whole number, and otherwise a 32-bit integer volume.
						if(is_didx > 0 && PrcTyp !=2)
						{
							unitStruct.deal_money = UserDefine.GetFloatFromStream(binReader);
						}
                        else if (PrcTyp == 2)
                        {
                            unitStruct.volumn = (long)UserDefine.GetFloatFromStream(binReader);
                        }
						else
						{
							unitStruct.volumn = UserDefine.GetIntFromStream(binReader);
						}
						// Records with any zero price are dropped after being fully read, so the
						// stream stays aligned on the next record.
						if(unitStruct.open == 0f || unitStruct.high == 0f || unitStruct.low == 0f || unitStruct.close == 0f)
							continue;
						dataList.Add(unitStruct);
					}				
				}
                catch (EndOfStreamException)
                {}
                catch(Exception error)
				{
					// A malformed record ends the loop; the records read so far are still returned
					// and only the log shows the failure.
					++errorCounter;
					EventLogs.WriteLine("LoadFileToArrayList() Exception : \t" + error.ToString());
				}
				
			}
			catch(Exception except)
			{
                // Reached only for failures outside the record loop, such as a truncated header,
                // which are rethrown to the caller.
                EventLogs.WriteLine("LoadFileToArrayList() Exception : \t" + except.ToString());
                throw new Exception("讀取檔案內容發生錯誤 errorCounter=" + errorCounter + "\t" + except.Message );
			}
			binReader.Close();
			return dataList;
		}

        /// <summary>
        /// Runs on the worker thread: reloads the raw file for the current unit even if it was
        /// loaded before, regroups it, then raises DataInitEvent for the initial load or
        /// DataRefreshEvent otherwise, so subscribers are called on this worker thread. Unit and
        /// interval are read when the work starts, not when it was requested.
        /// </summary>
        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                try
                {
                    EventLogs.WriteLine("LoadData() begin ");
                    // 讀取歷史資料
                    string DayDirectory = "";
                    string FileName = "";
                    // File names are the unit letter plus the key's export code; day, week, month
                    // and one-minute files end in .dt1, the ten-minute file in .dta, and both
                    // intraday units share the T/ directory.
                    switch (m_TimeType)
                    {
                        case TimeTypes.Month:
                            DayDirectory = m_DirHead + "M/";
                            FileName = "M" + m_FileName + ".dt1";
                            m_dataListHistoryOrgMonth = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                            break;
                        case TimeTypes.Week:
                            DayDirectory = m_DirHead + "W/";
                            FileName = "W" + m_FileName + ".dt1";
                            m_dataListHistoryOrgWeek = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                            break;
                        case TimeTypes.Day:
                            DayDirectory = m_DirHead + "D/";
                            FileName = "D" + m_FileName + ".dt1";
                            m_dataListHistoryOrgDay = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                            EventLogs.WriteLine("m_dataListHistoryOrgDay = " + m_dataListHistoryOrgDay.Count.ToString());
                            break;
                        case TimeTypes.TenMinute:
                            DayDirectory = m_DirHead + "T/";
                            FileName = "T" + m_FileName + ".dta";
                            m_dataListHistoryOrgTenMin = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                            break;
                        case TimeTypes.OneMinute:
                            DayDirectory = m_DirHead + "T/";
                            FileName = "T" + m_FileName + ".dt1";
                            m_dataListHistoryOrgOneMin = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                            break;
                    }
                    // Regrouping runs under m_HistoryLock, so the indexer sees either the old or
                    // the new handled history.
                    ConvertHistoryInterval(m_Interval);
                    EventLogs.WriteLine("LoadData() end " + m_WebBase + DayDirectory + FileName);

                    EventLogs.WriteLine("LoadDataInit:" + this.LoadDataInit.ToString());
                    if (LoadDataInit)
                    {
                        if (DataInitEvent != null)
                            DataInitEvent();
                    }
                    else if (DataRefreshEvent != null)
                        DataRefreshEvent();

                }
                catch (Exception er){
                    // A failed load is only logged; no event is raised and the previous handled
                    // history stays in place.
                    EventLogs.WriteLine("ERR! = " + er.ToString());
                }
                // Cancellation is only reported after the work is done; nothing in the load checks
                // it earlier.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception er)
            {
                EventLogs.WriteLine(string.Format("backgroundWorker1_DoWork ERR! = {0}", er.ToString()));
            }
        }

		/// <summary>
		/// 載入歷史歷史檔
		/// </summary>
		private void LoadData(bool init)
		{
            // While a load is running, a new request updates LoadDataInit and is queued to run
            // once the current load completes. The worker reads m_TimeType when it runs.
            this.LoadDataInit = init;
            // RunWorkerAsync throws InvalidOperationException while the worker is busy, so a
            // request during a load is only flagged.
            if (!this.backgroundWorker1.IsBusy)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
            else
            {
                // Any number of requests during one load collapse into a single rerun, which reads
                // whatever unit and interval are current when it starts.
                m_bLoadPending = true;
            }
		}

        /// <summary>
        /// Runs after each load finishes and starts the one queued rerun, if any; the flag is
        /// cleared first so a request arriving during the rerun queues another.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (m_bLoadPending)
            {
                m_bLoadPending = false;
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Synchronous variant of the load: returns false without reading when the current unit's
        /// raw list already exists, otherwise fetches it on the calling thread and returns true; it
        /// neither regroups nor raises events.
        /// </summary>
        private bool LoadData_wolf()
        {
            //讀入歷史資料
            if (GetCurrentDataList() != null)
                return false;
            //**************************
            // 讀取歷史資料
            //**************************
            string DayDirectory = "";
            string FileName = "";
            switch (m_TimeType)
            {
                case TimeTypes.Month:
                    DayDirectory = m_DirHead + "M/";
                    FileName = "M" + m_FileName + ".dt1";
                    m_dataListHistoryOrgMonth = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                    break;
                case TimeTypes.Week:
                    DayDirectory = m_DirHead + "W/";
                    FileName = "W" + m_FileName + ".dt1";
                    m_dataListHistoryOrgWeek = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                    break;
                case TimeTypes.Day:
                    DayDirectory = m_DirHead + "D/";
                    FileName = "D" + m_FileName + ".dt1";
                    m_dataListHistoryOrgDay = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                    break;
                case TimeTypes.TenMinute:
                    DayDirectory = m_DirHead + "T/";
                    FileName = "T" + m_FileName + ".dta";
                    m_dataListHistoryOrgTenMin = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                    break;
                case TimeTypes.OneMinute:
                    DayDirectory = m_DirHead + "T/";
                    FileName = "T" + m_FileName + ".dt1";
                    m_dataListHistoryOrgOneMin = LoadFileToArrayList(m_WebBase + DayDirectory + FileName);
                    break;
            }
            return true;
        }

        /// <summary>
        /// 載入舊歷史檔
        /// </summary>
        public bool LoadHistory()
        {
            // Reads only for Day, Week and Month; for the intraday units no file is read, yet the
            // history is regrouped and true is returned. It runs on the calling thread, not on the
            // worker.
            EventLogs.WriteLine("Do LoadHistory()");
            // Needs the header flag from the last parse and a non-empty raw list, so it only
            // succeeds after a load has finished.
            if (!m_bHaveOldData || GetCurrentDataList() == null || GetCurrentDataList().Count == 0)
            {
                EventLogs.WriteLine("Err! 資料長度為0或沒載入過!!");

                return false;
            }
            //**************************
            // 讀取歷史資料
            //**************************
            string DayDirectory = "";
            string FileName = "";
            switch (m_TimeType)
            {
                case TimeTypes.Month:
                    DayDirectory = m_DirHead + "M/";
                    // Empty exchange id: the older part is a .dt0 file under the current base
                    // name, inserted before the existing bars. Otherwise the file comes from the
                    // history base name and the raw list is cleared first, so it ends up holding
                    // only that file's bars.
                    if (this.m_Key.ExchangeID == "")
                    {
                        FileName = "M" + m_FileName + ".dt0";
                    }
                    else
                    {
                        FileName = "M" + m_FileNameHist + ".dt1";
                    }
                    if (this.m_Key.ExchangeID != "")
                        m_dataListHistoryOrgMonth.Clear();//清空
                    // Inserting at 0 keeps older bars in front of the current ones. Parsing this
                    // file also overwrites m_bHaveOldData and is_didx from its header.
                    m_dataListHistoryOrgMonth.InsertRange(0, LoadFileToArrayList(m_WebBase + DayDirectory + FileName));
                    break;
                case TimeTypes.Week:
                    DayDirectory = m_DirHead + "W/";
                    if (this.m_Key.ExchangeID == "")
                    {
                        FileName = "W" + m_FileName + ".dt0";
                    }
                    else
                    {
                        FileName = "W" + m_FileNameHist + ".dt1";
                    }
                    if (this.m_Key.ExchangeID != "")
                        m_dataListHistoryOrgWeek.Clear();//清空
                    m_dataListHistoryOrgWeek.InsertRange(0, LoadFileToArrayList(m_WebBase + DayDirectory + FileName));
                    break;
                case TimeTypes.Day:
                    DayDirectory = m_DirHead + "D/";
                    if (this.m_Key.ExchangeID == "")
                    {
                        FileName = "D" + m_FileName + ".dt0";
                    }
                    else
                    {
                        FileName = "D" + m_FileNameHist + ".dt1";
                    }
                    if (this.m_Key.ExchangeID != "")
                        m_dataListHistoryOrgDay.Clear();//清空
                    m_dataListHistoryOrgDay.InsertRange(0, LoadFileToArrayList(m_WebBase + DayDirectory + FileName));
                    break;
            }
            // Regrouping reads the extended raw list and replaces the handled history under the
            // lock.
            ConvertHistoryInterval(m_Interval);
            return true;
        }


		/// <summary>
		/// 載入PT檔
		/// </summary>
		/// <param name="loadHistory"></param>
		public void LoadPt(bool loadHistory)
		{

			// Defaults to the daily files; the switch only changes them for Day, Month and Week,
			// so the intraday units also get daily data.
			string Directory = this.m_DirHead + @"pt_" + "D" + "/"; //"SP_pt_D/"
			string FileName = "D" + m_FileName + ".pt1";
			string FileNameHist = "D" + m_FileNameHist + ".pt1";
			switch(m_TimeType)
			{
				case TimeTypes.Day:
					Directory = this.m_DirHead + @"pt_" + "D" + "/";
					FileName = "D" + m_FileName + ".pt1";
					FileNameHist = "D" + m_FileNameHist + ".pt1";
					break;
				case TimeTypes.Month:
					Directory = this.m_DirHead + @"pt_" + "M" + "/";
					FileName = "M" + m_FileName + ".pt1";
					FileNameHist = "M" + m_FileNameHist + ".pt1";
					break;
				case TimeTypes.Week:
					Directory = this.m_DirHead + @"pt_" + "W" + "/";
					FileName = "W" + m_FileName + ".pt1";
					FileNameHist = "W" + m_FileNameHist + ".pt1";
					break;
			}

			// Replaces any data already held: this method has no already-loaded guard, unlike
			// LoadLon and LoadTwf.
			m_PtData = new TwfClass(m_WebBase + Directory + FileName);
			if(loadHistory && m_PtData.HaveOldData)
				m_PtData.LoadHistory(m_WebBase + Directory + FileNameHist);
		}
		/// <summary>
		/// 載入外資用的 融券 接券 資料
		/// </summary>
		/// <param name="loadHistory"></param>
		public void LoadLon(bool loadHistory)
		{
			// Once loaded, later calls return here, so passing true after the LonData getter has
			// loaded the data does not add the older file.
			if(m_LonData != null)
				return;
			string Directory = this.Lon_PATH;
			string FileName = "D" + m_FileName + ".ln1";
			// The older file uses the current base name with .ln0, not m_FileNameHist.
			string FileNameHist = "D" + m_FileName + ".ln0";
			
			m_LonData = new LonClass(m_WebBase + Directory + FileName);
			if(loadHistory && m_LonData.HaveOldData)
				m_LonData.LoadHistory(m_WebBase + Directory + FileNameHist);
		}

		/// <summary>
		/// 用來畫外資用的主紅線
		/// </summary>
		/// <param name="loadHistory"></param>
		public void LoadTwf(bool loadHistory)
		{
			if(m_TwfData != null)
				return;

			string Directory = this.Twf_PATH;
			string FileName = "D" + m_FileName + ".wf1";
			string FileNameHist = "D" + m_FileName + ".wf0";
			
            m_TwfData = new TwfClass(m_WebBase + Directory + FileName);
            if (loadHistory && m_TwfData.HaveOldData)
            {
                // Older data is added only for Week and Month; for the other units the flag has no
                // effect.
                if (m_TimeType == TimeTypes.Week || m_TimeType == TimeTypes.Month)
                    m_TwfData.LoadHistory(m_WebBase + Directory + FileNameHist);
            }
		}

        /// <summary>
        /// Loads the .spe file from its fixed directory once; there is no older-history part.
        /// </summary>
        private void LoadSpe()
        {
            if (m_SpeData != null)
                return;

            string Directory = this.Spe_PATH;
            string FileName = "D" + m_FileName + ".spe";

            m_SpeData = new SpeClass(m_WebBase + Directory + FileName);
        }
		#endregion
		#region Compute Data //===============================================================================

        /// <summary>
        /// 產生 Interval 分 間隔的資料
        /// </summary>
        /// <param name="interval">分鐘數</param>
        private void ConvertHistoryInterval(int interval)
        {
            // The raw list is fetched outside the lock; the lock covers the whole if/else rebuild
            // of the handled history.
            ArrayList dataList = GetCurrentDataList();
            lock (m_HistoryLock)
            if (m_TimeType == TimeTypes.Day || m_TimeType == TimeTypes.Week || m_TimeType == TimeTypes.Month)
            {
                //*************************
                //**將資料依日期複製到hand**
                //*************************
                m_dataListHistoryHandled.Clear();
                // Day, Week and Month copy the raw bars one to one as clones, so later merges and
                // price recovery change the copies and never the raw bars.
                if (dataList != null)
                {
                    m_dataListHistoryHandled.Capacity = dataList.Count;
                    for (int i = 0; i < dataList.Count; i++)
                    {
                        m_dataListHistoryHandled.Add(((UnitStruct)dataList[i]).Clone());
                    }
                }
            }
            else
            {
                //*************************
                //**壓縮 並 歸算資料**
                //*************************
                TranHead thHead = this.Head;
                m_dataListHistoryHandled.Clear();
                if (dataList != null && dataList.Count > 0)
                {
                    // The header's open time marks the first bar of each session.
                    short HR0 = thHead.open_hour;
                    short MIN0 = thHead.open_min;

                    bool putAtOne = true;

                    // m_interval counts the minutes put into the current group; thisCount is the
                    // minutes one raw bar spans, 1 for one-minute files and 10 for ten-minute
                    // files.
                    int m_interval = 0;
                    int thisCount = 1;
                    if (m_TimeType == TimeTypes.OneMinute)
                    {
                        thisCount = 1;
                    }
                    else if (m_TimeType == TimeTypes.TenMinute)
                    {
                        thisCount = 10;
                    }

                    UnitStruct nextUnitStruct = null;
                    UnitStruct lastUnitStruct = null;

                    for (int i = 0; i < dataList.Count; i++)
                    {
                        UnitStruct unitStruct = (UnitStruct)dataList[i];

                        // For 45, 90, 120 and 180 groups close by counting minutes; a group also
                        // starts on a new date, at the open time, or after a gap over 15 minutes.
                        // Example: 90 on ten-minute raw bars starts a group at the open (counter
                        // 10), adds eight more bars until the counter reaches 90, and the tenth
                        // bar starts the next group.
                        if (Interval == 45 || Interval == 90 || Interval == 120 || Interval == 180)
                        {
                            putAtOne = (lastUnitStruct == null || lastUnitStruct.Date != unitStruct.Date);
                            putAtOne |= (unitStruct.Hour == HR0 && unitStruct.Minute == MIN0);
                            putAtOne |= (m_interval % interval == 0);
                            // NodeDiffMinutes compares this raw bar with the previous raw bar held
                            // in nextUnitStruct.
                            putAtOne |= ((lastUnitStruct != null && nextUnitStruct != null &&
                                        NodeDiffMinutes(unitStruct, nextUnitStruct) > 15));
                            if (putAtOne)
                            {
                                m_interval = thisCount;
                                lastUnitStruct = unitStruct.Clone();
                                m_dataListHistoryHandled.Add(lastUnitStruct);
                            }
                            else
                            {
                                m_interval += thisCount;
                                // Merges into the open group through Accumulate with the current
                                // is_didx.
                                lastUnitStruct.Accumulate(unitStruct, this.is_didx);
                            }
                        }
                        else
                        {
                            // Other intervals align to clock minutes: a group starts at each new
                            // hour, date or open time and at each minute divisible by the
                            // interval. Example: 15 on one-minute bars opens groups at :00, :15,
                            // :30 and :45; 30 on ten-minute bars groups :00–:20 and :30–:50.
                            putAtOne = (lastUnitStruct == null || lastUnitStruct.Date != unitStruct.Date || lastUnitStruct.Hour != unitStruct.Hour);
                            putAtOne |= (unitStruct.Hour == HR0 && unitStruct.Minute == MIN0);
                            putAtOne |= (unitStruct.Minute % interval == 0);
                            if (putAtOne)
                            {
                                lastUnitStruct = unitStruct.Clone();
                                m_dataListHistoryHandled.Add(lastUnitStruct);
                            }
                            else
                            {
                                lastUnitStruct.Accumulate(unitStruct, this.is_didx);
                            }
                        }
                        // Kept as the previous raw bar for the gap check on the next pass.
                        nextUnitStruct = unitStruct.Clone();
                    }
                }
            }
        }

        /// <summary>
        /// Minutes from B to A within one day: 10:05 against 09:45 gives 605 - 585 = 20. Across
        /// midnight the result is negative, so such a gap never counts as over 15. A null argument
        /// is logged and gives 0.
        /// </summary>
        private int NodeDiffMinutes(UnitStruct A, UnitStruct B)
        {
            int diff = 0;
            try
            {
                diff = (A.Hour * 60 + A.Minute) - (B.Hour * 60 + B.Minute);
            }
            catch(Exception e)
            {
                EventLogs.WriteLine("NodeDiffMinutes() Exception : " + e.ToString());
            }
            return diff;
        }

		/// <summary>
		/// 產生最新資料
		/// </summary>
		/// <param name="interval"></param>
        private void ConvertRealtimeInterval(int interval)
        {
            // The new live list is built here and swapped in at the end; the early returns below
            // leave the previous live list in place (except the one that empties it) and skip
            // price recovery.
            ArrayList newReList = new ArrayList();

            lock (m_HistoryLock)
            if (m_TimeType == TimeTypes.Day || m_TimeType == TimeTypes.Week || m_TimeType == TimeTypes.Month)
            {
                // 把 日最新資料和日線結合
                try
                {
                    // Day, Week and Month keep today's running bar in cell [0,0]; without it there
                    // is nothing to show.
                    if (m_unitStructRealtimeOrg[0, 0] == null)
                        return;
                    ArrayList dataListOrg = GetCurrentDataList();

                    // With no raw list loaded, isNewDate stays false and the merge below cannot
                    // read the list; the exception is logged by the catch and the live list ends
                    // up empty.
                    bool isNewDate = false;
                    if (dataListOrg != null)
                    {
                        if (dataListOrg.Count == 0)
                            isNewDate = true;
                        else
                        {
                            // If the raw history already reaches the live date, the live bar is
                            // already part of history and the live list is emptied.
                            if (((UnitStruct)(dataListOrg[dataListOrg.Count - 1])).Date >= m_unitStructRealtimeOrg[0, 0].Date)
                            {
                                m_dataListRealtimeHandled.Clear();
                                return;
                            }
                            // Decides whether today opens a new bar or extends the last raw bar:
                            // Day always opens one at this point, Week only when the last raw bar
                            // lies in another week, Month only when its year-month is earlier.
                            switch (m_TimeType)
                            {
                                case TimeTypes.Day:
                                    isNewDate = true;
                                    break;
                                case TimeTypes.Week:
                                    if (!((UnitStruct)(dataListOrg[dataListOrg.Count - 1])).TheSameWeek(m_unitStructRealtimeOrg[0, 0].DateTime))
                                        isNewDate = true;
                                    break;
                                case TimeTypes.Month:
                                    if (((UnitStruct)(dataListOrg[dataListOrg.Count - 1])).YYYYMM < m_unitStructRealtimeOrg[0, 0].YYYYMM)
                                        isNewDate = true;
                                    break;
                            }
                        }
                    }
                    UnitStruct addData = null;
                    if (isNewDate)
                    {
                        addData = (UnitStruct)m_unitStructRealtimeOrg[0, 0].Clone();
                    }
                    else
                    {
                        // Here the handled history mirrors the raw list one to one, so equal
                        // counts mean its last bar is still the unmerged history bar; it is
                        // removed once and replaced by the merged live bar, and on later rebuilds
                        // the counts differ by one so nothing more is removed.
                        if (dataListOrg.Count == m_dataListHistoryHandled.Count)
                            m_dataListHistoryHandled.RemoveAt(m_dataListHistoryHandled.Count - 1);
                        // The merged bar starts from a clone so the raw bar keeps its stored
                        // values; e.g. a weekly bar from earlier this week is shown as a clone
                        // merged with today's data and dated today.
                        addData = (UnitStruct)((UnitStruct)(dataListOrg[dataListOrg.Count - 1])).Clone();
                        addData.Accumulate(m_unitStructRealtimeOrg[0, 0], this.is_didx);
                        addData.Date = m_unitStructRealtimeOrg[0, 0].Date;// 把 .Date 更新成 目前實際日期
                        addData.Time = m_unitStructRealtimeOrg[0, 0].Time;
                        addData.Second = m_unitStructRealtimeOrg[0, 0].Second;
                    }
                    newReList.Add(addData);
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine("ConvertRealtimeInterval 日週月:" + e.ToString());
                }
            }
            else	//算出要壓縮資料
            {
                try
                {
                    // Intraday: when the last handled history bar is dated on or after the header
                    // date, today is already covered by history and nothing is rebuilt.
                    if (m_dataListHistoryHandled.Count > 0
                        && ((UnitStruct)m_dataListHistoryHandled[m_dataListHistoryHandled.Count - 1]).Date >= this.m_Head.Date)
                    {
                        //此筆資料已包含在舊檔中
                        return;
                    }
                    // No grid cell at the open minute means no live bar exists for this session
                    // yet.
                    if (m_unitStructRealtimeOrg[this.m_Head.open_hour, this.m_Head.open_min] == null)
                        return;
                    UnitStruct nextUnitStruct = null;
                    UnitStruct orgUnitStruct = null;

                    bool complete = false;
                    //紀錄是否為休息時段
                    bool isInRest = false;
                    //插斷時使用的開盤時間
                    int basetime = (this.m_Head.open_hour * 100) + this.m_Head.open_min;
                    // Session times as HHMM integers, e.g. 13:45 is 1345, compared with nowTime at
                    // each step.
                    int resttime = (this.m_Head.rest_hour * 100) + this.m_Head.rest_min;
                    int resttime2 = (this.m_Head.rest_hour2 * 100) + this.m_Head.rest_min2;
                    int gointime = (this.m_Head.goon_hour * 100) + this.m_Head.goon_min;
                    int gointime2 = (this.m_Head.goon_hour2 * 100) + this.m_Head.goon_min2;
                    int closetime = (this.m_Head.close_hour * 100) + this.m_Head.close_min;
                    // nowMin is where the walk jumps when a new stretch starts: the open minute
                    // first, then the minute of the matching resume time after a break.
                    short nowMin = this.m_Head.open_min;
                    //算出一輪最多跑幾次
                    short totalHour = 24;
                    short totalMin = 60;
                    // The minute just before the open hour, e.g. 759 for an 08:xx open; it is used
                    // to extend the walk for sessions that cross midnight and close inside the
                    // open hour.
                    int MarkingTime = (this.m_Head.open_hour - 1) * 100 + 59;
                    bool earliest_than_this_time = true;
                    int m_interval = 0;
                    int thisCount = 1;
                    if (m_TimeType == TimeTypes.OneMinute)
                    {
                        thisCount = 1;
                    }
                    else if (m_TimeType == TimeTypes.TenMinute)
                    {
                        thisCount = 1;
                    }
                    // Walks the grid minute by minute from the open hour, wrapping through
                    // midnight, for at most one full day unless extended below, until a stop
                    // condition sets complete.
                    for (Int16 i = 0; i < totalHour && !complete; i++)
                    {
                        for (Int16 j = 0; j < totalMin && !complete; j++)
                        {
                            Int16 nowHour = (Int16)((this.m_Head.open_hour + i) % 24);
                            int nowTime = nowHour * 100 + j;
                            // At a break start the walk enters rest; when the break has a real
                            // length the current group is cut, so the first minute after the break
                            // starts a new bar at the resume minute.
                            if (nowTime == resttime)	//中段資料不是自然數須插斷
                            {
                                //z若碰到現況超過中段時間則需插斷
                                isInRest = true;
                                if (resttime != gointime)
                                {
                                    nextUnitStruct = null;
                                    nowMin = this.m_Head.goon_min;
                                }
                            }
                            else if (nowTime == resttime2)	//中段2資料不是自然數須插斷
                            {
                                //若碰到現況超過中段時間則需插斷
                                isInRest = true;
                                if (resttime2 != gointime2)
                                {
                                    nextUnitStruct = null;
                                    nowMin = this.m_Head.goon_min2;
                                }
                            }
                            if (nowTime == gointime || nowTime == gointime2)
                            {
                                //休息時間結束後若碰到現況超過中段時間則需插斷
                                isInRest = false;
                            }

                            // During a break minutes are skipped; the walk stops here only if the
                            // latest live time itself lies in the break.
                            if (isInRest)
                            {
                                if (nowTime == m_CommodityTime)		//碰到商檔的時間，就呼叫計算結束
                                    complete = true;
                            }
                            else
                            {	//有碰到收盤時間，就呼叫計算結束
                                if (!(m_Head.CrossDay) && nowTime == closetime)
                                    complete = true;
                                // A new bar starts when none is open, when the minute counter
                                // reaches a multiple of the interval, or, except for 45, 90, 120
                                // and 180, at each clock minute divisible by the interval.
                                // Example: 5 from a 09:00 open starts bars at 09:00, 09:05, 09:10.
                                earliest_than_this_time = (nextUnitStruct == null);
                                earliest_than_this_time |= ((m_interval % interval) == 0);
                                switch (interval)
                                {
                                    case 45:
                                    case 90:
                                    case 120:
                                    case 180:
                                        break;
                                    default:
                                        earliest_than_this_time |= ((j % interval) == 0);
                                        break;
                                }
                                if (earliest_than_this_time)
                                {
                                    // Jumps the loop counter to nowMin, so at the start the
                                    // minutes of the open hour before the open are skipped; with
                                    // an 08:45 open the first bar is 08:45, not 08:00.
                                    if (nextUnitStruct == null)	//跨第一次，誤差範圍為interval
                                    {
                                        j = (short)nowMin; //是修改for回圈的counter
                                        nowTime = nowHour * 100 + j;
                                    }
                                    // The counter counts minutes because each grid cell spans one
                                    // minute; thisCount is 1 for both intraday units here.
                                    m_interval = thisCount;
                                    // GetNowRealTimeData fills an empty minute with a flat bar at
                                    // the previous close, so gaps in the packets still yield bars;
                                    // the clone keeps the grid cell unchanged when later minutes
                                    // are merged in.
                                    nextUnitStruct = (UnitStruct)GetNowRealTimeData(nowHour, j).Clone();
                                    newReList.Add(nextUnitStruct);
                                }
                                else
                                {
                                    m_interval += thisCount;
                                    orgUnitStruct = GetNowRealTimeData(nowHour, j);
                                    nextUnitStruct.Accumulate(orgUnitStruct, this.is_didx);
                                }
                                // Stop conditions: the minute of the latest live data; the open
                                // minute when that time lies before the open on a same-day
                                // session, so before trading only the opening bar is built; the
                                // open when the latest time equals it; and the close.
                                if (nowTime == m_CommodityTime)		//碰到商檔的時間，就呼叫計算結束
                                    complete = true;
                                if (!m_Head.CrossDay && m_CommodityTime < basetime && nowTime == basetime)//如果商檔的時間小於開盤時間，開盤的時間重新來一次停止
                                    complete = true;
                                if (m_CommodityTime == basetime)
                                    complete = true;
                                if (nowTime == closetime)
                                    complete = true;
                                // For a session crossing midnight that closes inside its open
                                // hour, reaching the minute before the open hour with the latest
                                // time between it and the open adds one hour and limits later
                                // passes to minutes 0 through close_min. Example: open 08:45,
                                // close 08:30, latest 08:10: at 07:59 a 25th hour is added, and
                                // the walk visits 08:00 onward and stops at 08:10.
                                if (m_Head.CrossDay && m_Head.open_hour == m_Head.close_hour && basetime > closetime)
                                {
                                    //跨日間不可
                                    if (nowTime == MarkingTime &&
                                        m_CommodityTime > MarkingTime && m_CommodityTime < basetime)
                                    {
                                        totalHour++;
                                        totalMin = (short)(m_Head.close_min + 1);
                                        complete = false;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine("ConvertRealtimeInterval 分時:" + e.ToString());
                }
            }
            // Swapped in outside the lock as a whole new list object.
            m_dataListRealtimeHandled = newReList;
            // Recovery runs after each rebuild and rescales the handled bars in place.
            if (m_RecoverPrice)
                DoRecoverPrice();
        }

		/// <summary>
		/// Advances an HHMM time by one minute with wrap-around: 959 gives 1000 and 2359 gives 0.
		/// </summary>
		private int IncHourMinute(int HourMinute)
		{
			int HH = HourMinute / 100;
			int MM = HourMinute % 100;

			MM ++;
			if(MM >= 60)
			{
				MM = 0;	
				HH ++;	
				if(HH > 23)
				{
					HH = 0;
				}
			}
			return HH*100 + MM;
		}

		/// <summary>
		/// Same step from separate hour and minute: (23, 59) gives 0 and (9, 5) gives 906.
		/// </summary>
		private int IncHourMinute(int Hour,int Minute)
		{
			Minute ++;
			if(Minute >= 60)
			{
				Minute = 0;	
				Hour ++;	
				if(Hour > 23)
				{
					Hour = 0;
				}
			}
			return Hour*100 + Minute;
		}

		/// <summary>
		/// 復權處理
		/// </summary>
		private void DoRecoverPrice()
		{
			// Walks from the newest bar to the oldest with a cumulative factor. The newest bar is
			// left unscaled and its ref_open becomes the reference; an older bar whose close
			// differs from the reference, at a time where SpeData.SeekByDateTime does not return
			// -1, multiplies the factor by reference / close. Example: close 100 against reference
			// 50 gives 0.5 for that bar and all older ones.
			double RecoverRate = 1;
			double PrevClosePrice = 0;
			
			for(int i=this.Count-1; i>=0; i--)
			{
				if(i == this.Count-1)
				{
					PrevClosePrice = this[i].ref_open;
				}
				else
				{
					double ClosePrice = this[i].close;
					if(ClosePrice != PrevClosePrice && SpeData.SeekByDateTime(this[i].DateTime) != -1)
						RecoverRate *= (PrevClosePrice / ClosePrice);
					// The reference is taken from the unscaled ref_open before scaling, so each
					// comparison sets raw prices against raw prices.
					PrevClosePrice = this[i].ref_open;
					// The indexer returns the stored bars themselves, so these writes change the
					// handled lists directly.
					this[i].ref_open = (float)(this[i].ref_open * RecoverRate);
					this[i].open = (float)(this[i].open * RecoverRate);
					this[i].high = (float)(this[i].high * RecoverRate);
					this[i].low = (float)(this[i].low * RecoverRate);
					this[i].close = (float)(this[i].close * RecoverRate);
				}
			}
		}
		
		/// <summary>
		/// Called when a new trading date arrives. It finishes the old day's live bars up to the
		/// close, appends the live handled list to the raw list for this type, then clears the grid and
		/// rebuilds.
		/// </summary>
		private void RealTimeToHistory()
		{
			// Uses the old day's header, which ReceiveData still holds at this point, so bars are
			// built through its close.
			this.SettingLastDataTime(this.Head.CloseTime);
			// Live bars are rebuilt at the base size of the unit, 1 or 10 minutes, to match the
			// granularity of the raw file they are appended to; for Day, Week and Month the
			// current live list is appended as it is.
			switch(this.TimeType)
			{
				case TimeTypes.OneMinute:
					this.ConvertRealtimeInterval(1);
					break;
				case TimeTypes.TenMinute:
					this.ConvertRealtimeInterval(10);
					break;
			}

			if(m_dataListRealtimeHandled != null && m_dataListRealtimeHandled.Count > 0)
			{
                if (GetCurrentDataList() != null)
                {
                    GetCurrentDataList().AddRange(m_dataListRealtimeHandled);
                }
                else
                {
                    // With no raw list yet, a copy of the live list becomes the raw list.
                    this.SetCurrentDataList((ArrayList)this.m_dataListRealtimeHandled.Clone());
                    EventLogs.WriteLine("call SetCurrentDataList() : " + this.m_dataListRealtimeHandled.Count);
                }

            }
            // Clearing the grid and regrouping make the handled history include the finished day
            // and leave the grid empty for the new date.
            ClearRealTimeData();
			this.ConvertHistoryInterval(m_Interval);
			// Resets the latest live time to the open of the header still in m_Head; ReceiveData
			// replaces that header right after this returns.
			this.SettingLastDataTime(this.Head.OpenTime);
            this.UpdateTime = DateTime.Now;//更新時間
		}

        /// <summary>
        /// 處理接收到的資料
        /// </summary>
        /// <param name="bData"></param>
        /// <returns></returns>
        public bool ReceiveData(byte[] bData)
        {
            // Dispatches on the first byte. Returns false for an empty buffer, an unknown code or
            // an uncaught exception; packets that do not fit the current unit or key return true
            // without raising DataUpdatedEvent; every other packet raises it, even when its own
            // try block logged an error.
            try
            {
                if (bData == null || bData.Length == 0)
                {
                    return false;
                }

                TranHead tranHead = null;
                switch (bData[0])
                {
                    // Time packet: sets the latest live time and date; for an empty exchange id
                    // the header date also takes the packet date.
                    case 0x40: //MSG_TIME
                        try
                        {
                            GotMsgTime(bData);
                            if (this.m_Key.ExchangeID == "")
                            {//現貨用買日
                                this.m_Head.Date = m_CommodityDate;
                            }
                            // Also creates the grid cell for that minute, filling gaps back to the
                            // previous bar.
                            SettingLastDataTime(m_CommodityTime);

                        }
                        catch (Exception er)
                        {
                            Console.Out.WriteLine("ReceiveData:MSG_TIME " + er.ToString());
                        }
                        break;
                    case 0xf8: //USR_K_HEAD
                        try
                        {
                            // Intraday header: ignored for Day/Week/Month and for packets whose
                            // second byte fails the key's code check.
                            if (!(m_TimeType == TimeTypes.OneMinute || m_TimeType == TimeTypes.TenMinute))
                            {
                                return true;
                            }
                            if (!m_Key.CheckCode(bData[1]))
                            {
                                return true;
                            }
                            // Decoded into a clone, so m_Head stays untouched when decoding throws
                            // or the packet carries date 0.
                            tranHead = (TranHead)m_Head.Clone();
                            tranHead.DecodePacket_Khead(bData);

                            if (tranHead.Date == 0)
                                return true;// 假包
                            // A new date while live moves the finished day into history before
                            // m_Head is replaced, because RealTimeToHistory works from the old
                            // day's session times.
                            if (m_Head.Date != tranHead.Date && m_bRealtime)
                            { // 日期不同
                                this.RealTimeToHistory();
                            }
                            m_Head = tranHead;
                            // Live mode is on unless the handled history already ends on the
                            // header date; in that case 0xf9 and 0xFD packets are ignored until a
                            // later header date arrives.
                            if (m_dataListHistoryHandled != null && m_dataListHistoryHandled.Count > 0)
                                m_bRealtime = !(m_Head.Date == ((UnitStruct)(m_dataListHistoryHandled[m_dataListHistoryHandled.Count - 1])).Date);
                            else
                                m_bRealtime = true;
                        }
                        catch (Exception er)
                        {
                            Console.Out.WriteLine("ReceiveData:USR_K_HEAD " + er.ToString());
                        }
                        break;
                    // Trade and minute-bar packets apply only to intraday units, only in live mode
                    // and only when the second byte passes the key check; 0xf9 merges a single
                    // trade, 0xFD overwrites a whole minute bar.
                    case 0xf9: //USR_K_LINE
                        try
                        {
                            if (!(this.m_TimeType == TimeTypes.OneMinute || this.m_TimeType == TimeTypes.TenMinute))
                            {
                                return true;
                            }
                            if (m_bRealtime)
                            {
                                if (m_Key.CheckCode(bData[1]))
                                    DecodeTransKLine_T(bData);
                            }
                        }
                        catch (Exception er)
                        {
                            Console.Out.WriteLine("ReceiveData:USR_K_LINE " + er.ToString());
                        }
                        break;
                    case 0xFD: //USR_K_LINE2
                        try
                        {
                            if (!(this.m_TimeType == TimeTypes.OneMinute || this.m_TimeType == TimeTypes.TenMinute))
                            {
                                return true;
                            }
                            if (m_bRealtime)
                            {
                                if (m_Key.CheckCode(bData[1]))
                                    DecodeTransKLine_T2(bData);
                            }
                        }
                        catch (Exception er)
                        {
                            Console.Out.WriteLine("ReceiveData:USR_K_LINE2 " + er.ToString());
                        }
                        break;
                    case 0xf3: //USR_LIST_HEAD
                        try
                        {
                            // List header for Day/Week/Month: same clone, date-change and
                            // live-mode handling as the intraday header, but the key check covers
                            // the whole packet.
                            if (!(m_TimeType == TimeTypes.Month || m_TimeType == TimeTypes.Week || m_TimeType == TimeTypes.Day))
                            {
                                return true;
                            }
                            if (!m_Key.CheckFutureStruct(bData))
                            {
                                return true;
                            }
                            tranHead = (TranHead)m_Head.Clone();
                            tranHead.DecodePacket_LISThead(bData);
                            if (tranHead.Date == 0)
                                return true;// 假包
                            if (m_Head.Date != tranHead.Date && m_bRealtime)
                            { // 日期不同
                                this.RealTimeToHistory();
                            }
                            m_Head = tranHead;
                            if (m_dataListHistoryHandled.Count > 0)
                                m_bRealtime = !(m_Head.Date == ((UnitStruct)(m_dataListHistoryHandled[m_dataListHistoryHandled.Count - 1])).Date);
                            else
                                m_bRealtime = true;
                            if (m_bRealtime)
                            {
                                // A zero ref_open leaves the grid untouched. For an empty exchange
                                // id the same packet also carries the running last price, so it is
                                // decoded as list data as well.
                                if (m_Head.ref_open != 0)
                                {
                                    this.DecodeTransLHead_DWM();
                                    if (this.Key.ExchangeID == "")
                                        DecodeTransLLine_DWM(bData);//一次性訊息(昨收和開盤)
                                }
                            }
                        }
                        catch (Exception er)
                        {
                            Console.Out.WriteLine("ReceiveData:USR_LIST_HEAD " + er.ToString());
                        }
                        break;
                    case 0xf6: //USR_LIST_DATA 即時
                        try
                        {
                            if (!(this.m_TimeType == TimeTypes.Month || this.m_TimeType == TimeTypes.Week || this.m_TimeType == TimeTypes.Day))
                            {
                                return true;
                            }
                            // List data updates cell [0,0], which DecodeTransLHead_DWM has to have
                            // created first.
                            if (m_bRealtime)
                            {
                                if (Key.CheckFutureStruct(bData))
                                    DecodeTransLLine_DWM(bData);
                            }

                        }
                        catch (Exception er)
                        {
                            Console.Out.WriteLine("ReceiveData:USR_LIST_DATA " + er.ToString());
                        }
                        break;
                    default:
                        // Unknown codes are logged and skip DataUpdatedEvent.
                        Console.Out.WriteLine("ReceiveData:未知封包 frameNo=" + bData[0].ToString("X2"));
                        return false;
                }
                if (this.DataUpdatedEvent != null)
                    DataUpdatedEvent();
                return true;
            }
            catch (Exception e)
            {
                Console.Out.WriteLine("ReceiveData:" + e.ToString());
                return false;
            }
        }

		/// <summary>
		/// 從舊資料和最新資料計算處要顯示的資料
		/// </summary>
		public void ComputeData()
		{
            // Rebuilds only the live list; history is regrouped by the loaders.
            this.ConvertRealtimeInterval(m_Interval);
		}

		/// <summary>
		/// 清除所有最新資料暫存
		/// </summary>
		public void ClearRealTimeData()
		{
			// A fresh 24-by-60 grid indexed by hour and minute drops every live bar; the handled
			// live list is emptied in place.
			m_unitStructRealtimeOrg = new UnitStruct[24,60];
			m_dataListRealtimeHandled.Clear();
            // For intraday units with a known header date, the latest live time returns to the
            // open, so the next rebuild starts from an empty session.
            if ((m_Head.Date != 0) && ((m_TimeType == TimeTypes.OneMinute) || (m_TimeType == TimeTypes.TenMinute)))
                m_CommodityTime = m_Head.OpenTime;
		}
		#endregion
		/// <summary>
		/// 處理time的封包
		/// </summary>
		/// <param name="bData"></param>
		private void GotMsgTime(byte[] bData)
		{
			int HH,MM,HHMM;
			int YY,MO,DA,YYYYMMDD;
			// Fields are little-endian 16-bit values at fixed offsets: hour at bytes 7–8, minute
			// 9–10, year 13–14, month 15–16, day 17–18. Example: bytes 7 and 8 of 0x0D and 0x00
			// give hour 13.
			HH = ((int)(bData[ 8])<<8) | ((int)(bData[ 7])&0xff);
			MM = ((int)(bData[10])<<8) | ((int)(bData[ 9])&0xff);
			HHMM = HH * 100 + MM;

			YY = ((int)(bData[14])<<8) | ((int)(bData[13])&0xff);
			MO = ((int)(bData[16])<<8) | ((int)(bData[15])&0xff);
			DA = ((int)(bData[18])<<8) | ((int)(bData[17])&0xff);
			YYYYMMDD = YY * 10000 + MO * 100 + DA;

			//此段是偵測國外商品時差用，若修改則台灣股市時致間會受到影響。
			//并不影響TX
            if (this.m_Key.ExchangeID != "" && this.m_Key.ExchangeID != "TIM")
			{
				//若為期貨則不受影響
				DateTime dt = new DateTime(YY,MO,DA,HH,MM,0);
                // For exchange ids other than empty and "TIM" the time shifts by diff_time tens of
                // minutes, and DateTime carries the shift across days: 23:50 with diff_time 3
                // becomes 00:20 of the next day. Invalid packet values make the DateTime
                // constructor throw, which ReceiveData catches.
                dt = dt.AddMinutes(m_Head.diff_time * 10.0);
				YY = dt.Year;
				MO = dt.Month;
				DA = dt.Day;
				HH = dt.Hour;
				MM = dt.Minute;
				HHMM = HH * 100 + MM;
				YYYYMMDD = YY*10000 + MO*100 + DA;
			}
			// Stored as HHMM and YYYYMMDD integers, e.g. 9:05 gives 905.
			this.m_CommodityTime = HHMM;
			this.m_CommodityDate = YYYYMMDD;
		}

		/// <summary>
		/// 設定新的最後時間
		/// </summary>
		/// <param name="NewTime">要設定的時間HHmm</param>
		private void SettingLastDataTime(int NewTime)
		{
			// On a same-day session, or before any time is known, the new time is taken as is. On
			// a session crossing midnight a larger time is taken when the current one is at or
			// after the open or the new one at or before the close; a smaller one only from after
			// the open to before the close. Example, open 15:00, close 05:00: 2350 then 10 is
			// taken; 400 then 300 is ignored.
			int HHMMOpen = this.m_Head.open_hour * 100 + this.m_Head.open_min;
			int HHMMClose = this.m_Head.close_hour * 100 + this.m_Head.close_min;
			if(m_Head.CrossDay == false
				|| m_CommodityTime == -1)
			{
				m_CommodityTime = NewTime;
			}
			else
			{
				if(NewTime > m_CommodityTime)
				{//正常的情形裡都是時間往上加的

					if(m_CommodityTime >= HHMMOpen || NewTime <= HHMMClose)
						m_CommodityTime = NewTime;
				}
				else
				{
					//跨日期時，只有從開盤後跨到收盤前才更新
					if(m_CommodityTime >= HHMMOpen && NewTime <= HHMMClose)
						m_CommodityTime = NewTime;
				}
			}

            // Runs even when the time was not taken, so the grid cell for that minute exists
            // afterwards whenever the header has a date.
            GetNowRealTimeData((short)(NewTime / 100), (short)(NewTime % 100));
		}

        /// <summary>
        /// Returns the local clock as HHMM, shifted by diff_time tens of minutes for exchange ids
        /// other than empty and "TIM"; despite the variable name the result is HHMM, e.g. 14:05
        /// gives 1405.
        /// </summary>
        private int getLocalTime_Now()
        {
            int HH, MM, HHMM;
            int YY, MO, DA, YYYYMMDD;
            HH = DateTime.Now.Hour;
            MM = DateTime.Now.Minute;
            HHMM = HH * 100 + MM;
            YY = DateTime.Now.Year;
            MO = DateTime.Now.Month;
            DA = DateTime.Now.Date.Day;
            YYYYMMDD = 0;

            if (this.m_Key.ExchangeID != "" && this.m_Key.ExchangeID != "TIM")
            {
                //此段是偵測國外商品時差用，若修改則台灣股市時致間會受到影響。
                //并不影響TX

                //若為期貨則不受影響
                DateTime dt = new DateTime(YY, MO, DA, HH, MM, 0);
                dt = dt.AddMinutes(m_Head.diff_time * 10.0);
                YY = dt.Year;
                MO = dt.Month;
                DA = dt.Day;
                HH = dt.Hour;
                MM = dt.Minute;
                HHMM = HH * 100 + MM;
            }
            YYYYMMDD = HHMM;
            return YYYYMMDD;
        }

        /// <summary>
        /// Builds the day's bar from the list header: prices from the header, or all at ref_open
        /// when the open is 0, close at ref_open and zero volume; it becomes cell [0,0] or is
        /// merged into it with Accumulate.
        /// </summary>
        private void DecodeTransLHead_DWM()
        {
            UnitStruct tmpUnit = new UnitStruct();
            tmpUnit.Date = m_Head.Date;
            tmpUnit.ref_open = m_Head.ref_open;
            tmpUnit.close = tmpUnit.ref_open;
            if (m_Head.open == 0)
            {
                tmpUnit.open = tmpUnit.ref_open;
                tmpUnit.high = tmpUnit.ref_open;
                tmpUnit.low = tmpUnit.ref_open;
            }
            else
            {
                tmpUnit.open = this.Head.open;
                tmpUnit.high = this.Head.high;
                tmpUnit.low = this.Head.low;
            }
            tmpUnit.volumn = 0;
            if (m_unitStructRealtimeOrg[0, 0] == null)
            {
                m_unitStructRealtimeOrg[0, 0] = tmpUnit;
            }
            else
            {
                m_unitStructRealtimeOrg[0, 0].Accumulate(tmpUnit, this.is_didx);
            }
            this.UpdateTime = DateTime.Now;//更新時間
        }
#region public events handlers

        public event RealTimeRequest RealTimeRequestEvent;
        public event DataUpdated DataUpdatedEvent;
        public event DataRefresh DataRefreshEvent;
        public event DataInit DataInitEvent;
#endregion

        /// <summary>
        /// Reads the day's running figures from a list packet into cell [0,0]. BinaryReader reads
        /// Int32 little-endian, and prices are integers divided by 10 to the header's bFixPoint,
        /// e.g. 12345 with 2 gives 123.45.
        /// </summary>
        private void DecodeTransLLine_DWM(byte[] bData)
        {//來源封包
            BinaryReader binData = new BinaryReader(new MemoryStream(bData));
            Int16 HH = 0; //hour
            Int16 MM = 0; //minute
            Int16 SS = 0; //second
            float LTPRC = 0; //last trade price
            Int64 TRVOL = 0; //total trade volume
            float TRNVOL = 0;//total trade volume value

            // Empty exchange id layout: 16 header bytes, time, 24 skipped bytes, price, a skipped
            // int, day volume and value, a skipped int and 16 bytes, then a second volume added to
            // the first.
            if (this.Key.ExchangeID == "")
            {//現貨
                try
                {
                    //Head
                    binData.ReadBytes(16);
                    //Time
                    HH = binData.ReadByte();
                    MM = binData.ReadByte();
                    SS = binData.ReadByte();                 
                    binData.ReadBytes(24);
                    //Price (Real Price * 10^FixPoint)
                    LTPRC = (float)binData.ReadInt32() / (int)Math.Pow(10.0, m_Head.bFixPoint);

                    binData.ReadInt32();
                    //Trade Volume of The Day
                    TRVOL = binData.ReadInt32();
                    //Value of Trade of The Day
                    TRNVOL = binData.ReadInt32();
                    binData.ReadInt32();
                    binData.ReadBytes(16);
                    TRVOL += binData.ReadInt32();

                }
                catch (Exception er)
                {
                    Console.Out.WriteLine("DecodeTransLLine_DWM():" + er.ToString());
                }
                
            }
            else
            {//期貨
                // Other layout: 23 header bytes, time, price, a skipped int, volume, 16 skipped
                // bytes and a signed exponent byte. Example: volume 1234 with exponent 2 becomes
                // 12, 12.34 truncated; with -1 it becomes 12340.
                try
                {
                    //Head
                    binData.ReadBytes(23);
                    //Time
                    HH = binData.ReadByte();
                    MM = binData.ReadByte();
                    SS = binData.ReadByte();

                    //Price (Real Price * 10^FixPoint)
                    LTPRC = (float)binData.ReadInt32() / (int)Math.Pow(10.0, Head.bFixPoint);
                    //Price Increase (Real Price * 10^FixPoint)
                    binData.ReadInt32();
                    //Total Volume of Trade
                    TRVOL = binData.ReadInt32();
                    binData.ReadBytes(16);
                    int FixPointTot = (sbyte)binData.ReadByte();
                    TRVOL = (long)(TRVOL * Math.Pow(10, -FixPointTot));
                }
                catch (EndOfStreamException)
                {
                }
                catch (IOException)
                {
                }
            }
            // A zero price means nothing was traded or the packet ended before the price; the cell
            // is then left as is.
            if (LTPRC == 0)
                return; //商品不開盤不處理


            UnitStruct nowUnitStruct = m_unitStructRealtimeOrg[0, 0];
            // Close, volume and value are day totals and overwrite the cell; high and low only
            // widen.
            nowUnitStruct.close = LTPRC;
            nowUnitStruct.volumn = TRVOL;
            nowUnitStruct.deal_money = TRNVOL;

            nowUnitStruct.Hour = HH;
            nowUnitStruct.Minute = MM;
            nowUnitStruct.Second = SS;

            if (LTPRC > nowUnitStruct.high || LTPRC == 0)
                nowUnitStruct.high = LTPRC;
            if (LTPRC < nowUnitStruct.low || LTPRC == 0)
                nowUnitStruct.low = LTPRC;

            this.UpdateTime = DateTime.Now;//更新時間
        }
        /// <summary>
        /// Merges one trade into its minute cell. The first trade of a minute, seen as zero volume
        /// (or zero deal_money with is_didx), sets all four prices and the quantity; later trades
        /// widen high and low and add the quantity.
        /// </summary>
        private void DecodeTransKLine_T(byte[] bData)
        {
            BinaryReader binData = new BinaryReader(new MemoryStream(bData));
            // Skips the code byte and the key byte that ReceiveData already checked.
            binData.ReadBytes(2);
            Int16 HH = binData.ReadByte();
            Int16 MM = binData.ReadByte();
            Int16 SS = binData.ReadByte();
            float TD_PRC = (float)binData.ReadInt32() / (int)Math.Pow(10.0, Head.bFixPoint);
            Int64 TD_SHR = binData.ReadInt32();

            Console.Out.WriteLine("time:" + HH + ":"+ MM + ":"+ SS + " price:" + TD_PRC);
            UnitStruct nowUnitStruct = this.GetNowRealTimeData((short)HH, (short)MM);
            if (((is_didx > 0) && (nowUnitStruct.deal_money == 0)) ||
                ((is_didx == 0) && (nowUnitStruct.volumn == 0)))
            {
                nowUnitStruct.open = TD_PRC;
                nowUnitStruct.high = TD_PRC;
                nowUnitStruct.low = TD_PRC;
                nowUnitStruct.close = TD_PRC;
                if (is_didx == 1)
                {
                    nowUnitStruct.deal_money = TD_SHR;
                } else {
                    nowUnitStruct.volumn = TD_SHR;
                }
            }
            else
            {
                if (TD_PRC > nowUnitStruct.high)
                    nowUnitStruct.high = TD_PRC;
                if (TD_PRC < nowUnitStruct.low)
                    nowUnitStruct.low = TD_PRC;
                // Close moves only for a trade at or after the latest second seen, so an earlier
                // trade arriving late does not overwrite it.
                if (SS >= nowUnitStruct.Second)
                {
                    nowUnitStruct.close = TD_PRC;
                    nowUnitStruct.Second = SS;
                }
                if (is_didx > 0)
                {
                    nowUnitStruct.deal_money += TD_SHR;
                }
                else
                {
                    nowUnitStruct.volumn += TD_SHR;
                }
            }
            // Also advances the latest live time so the next rebuild reaches this minute.
            this.SettingLastDataTime((HH * 100) + MM);
            this.UpdateTime = DateTime.Now;//更新時間
        }
        /// <summary>
        /// Replaces a whole minute bar: five scaled prices in the order open, high, low, close,
        /// ref_open, then a quantity stored as deal_money when is_didx is 1 or as volume otherwise;
        /// nothing is merged, unlike the single-trade path.
        /// </summary>
        private void DecodeTransKLine_T2(byte[] bData)
        {
            BinaryReader binData = new BinaryReader(new MemoryStream(bData));
            binData.ReadBytes(2);
            Int16 HH = binData.ReadByte();
            Int16 MM = binData.ReadByte();
            float TD_PRC_O = (float)binData.ReadInt32() / (int)Math.Pow(10.0, Head.bFixPoint);
            float TD_PRC_H = (float)binData.ReadInt32() / (int)Math.Pow(10.0, Head.bFixPoint);
            float TD_PRC_L = (float)binData.ReadInt32() / (int)Math.Pow(10.0, Head.bFixPoint);
            float TD_PRC_C = (float)binData.ReadInt32() / (int)Math.Pow(10.0, Head.bFixPoint);
            float TD_PRC_Ref = (float)binData.ReadInt32() / (int)Math.Pow(10.0, Head.bFixPoint);
            float TD_SHR = (Int64)binData.ReadInt32();

            UnitStruct nowUnitStruct = this.GetNowRealTimeData((short)HH, (short)MM);

            nowUnitStruct.ref_open = TD_PRC_Ref;
            nowUnitStruct.open = TD_PRC_O;
            nowUnitStruct.high = TD_PRC_H;
            nowUnitStruct.low = TD_PRC_L;
            nowUnitStruct.close = TD_PRC_C;
            if(is_didx == 1){
                nowUnitStruct.deal_money = TD_SHR;
            }else{
                nowUnitStruct.volumn = (long)TD_SHR;
            }

            this.SettingLastDataTime((HH * 100) + MM);
            this.UpdateTime = DateTime.Now;//更新時間
        }

        /// <summary>
        /// 給定某刻K棒，傳回上一次的K棒。
        /// 主要用於換日時，須作的補線。
        /// </summary>
        /// <param name="Hour"></param>
        /// <param name="Minute"></param>
        /// <returns></returns>
        private UnitStruct GetLastRealTimeData(short Hour, short Minute)
        {
            // Recursive: the bar before a given minute. The open minute gets an unstored flat bar
            // at ref_open; a minute outside the session gets the close-minute bar; any other
            // minute gets the previous cell, created flat at its predecessor's close when empty.
            // Example: open 08:45 and a first trade at 08:48 fill 08:45, 08:46 and 08:47 flat at
            // ref_open.
            int HHMM = Hour * 100 + Minute;
            //此時加入的第一根

            if (HHMM == m_Head.OpenTime)
            {
                UnitStruct tmpUnitStruct = new UnitStruct();
                tmpUnitStruct.Hour = m_Head.open_hour;
                tmpUnitStruct.Minute = m_Head.open_min;
                tmpUnitStruct.ref_open = m_Head.ref_open;
                tmpUnitStruct.open = m_Head.ref_open;
                tmpUnitStruct.high = m_Head.ref_open;
                tmpUnitStruct.low = m_Head.ref_open;
                tmpUnitStruct.close = m_Head.ref_open;
                return tmpUnitStruct;
            }
            else if ((m_Head.CrossDay == false && (HHMM < m_Head.OpenTime || HHMM > m_Head.CloseTime))
                || (m_Head.CrossDay == true && HHMM > m_Head.CloseTime && HHMM < m_Head.OpenTime))
            {
                // Outside the session the bar before is the close-minute bar, computed recursively
                // if it is missing.
                UnitStruct tmpUnitStruct = m_unitStructRealtimeOrg[m_Head.close_hour, m_Head.close_min];
                if (tmpUnitStruct == null)
                {
                    tmpUnitStruct = GetLastRealTimeData(m_Head.close_hour, m_Head.close_min);
                }

                return tmpUnitStruct;
            }
            else
            {
                //上一次的資料
                short preHour = (short)((((24 + Hour) * 60 + Minute - 1) / 60) % 24);
                // Wraps around the clock: 09:00 gives 08:59 and 00:00 gives 23:59.
                short preMinute = (short)((60 + Minute - 1) % 60);
                //前一轉尋找資料
                UnitStruct lastRealTimeData = m_unitStructRealtimeOrg[preHour, preMinute];
                if (lastRealTimeData == null)
                {
                    //補空白區
                    UnitStruct tmpLastRealTimeData = GetLastRealTimeData(preHour, preMinute);
                    lastRealTimeData = new UnitStruct();
                    m_unitStructRealtimeOrg[preHour, preMinute] = lastRealTimeData;
                    // On a session crossing midnight, minutes at or after the open belong to the
                    // previous calendar day, so their date is the header date minus one day; with
                    // a 15:00 open, a 15:30 bar gets the day before and a 01:00 bar the header
                    // date.
                    if (m_Head.CrossDay && ((preHour * 100 + preMinute) >= m_Head.OpenTime))
                    {
                        System.DateTime tmpDate = new DateTime(m_Head.Date / 10000, (m_Head.Date % 10000) / 100, m_Head.Date % 100);
                        tmpDate = tmpDate.AddDays(-1);
                        lastRealTimeData.Date = tmpDate.Year * 10000 + tmpDate.Month * 100 + tmpDate.Day;
                    }
                    else
                    {
                        lastRealTimeData.Date = m_Head.Date;
                    }
                    lastRealTimeData.Hour = preHour;
                    lastRealTimeData.Minute = preMinute;
                    lastRealTimeData.ref_open = tmpLastRealTimeData.close;
                    lastRealTimeData.open = tmpLastRealTimeData.close;
                    lastRealTimeData.high = tmpLastRealTimeData.close;
                    lastRealTimeData.low = tmpLastRealTimeData.close;
                    lastRealTimeData.close = tmpLastRealTimeData.close;
                }
                return lastRealTimeData;
            }
        }

		/// <summary>
		/// 給定某刻K棒，傳回該刻K棒。
		/// </summary>
		/// <param name="Hour"></param>
		/// <param name="Minute"></param>
		/// <returns></returns>
        private UnitStruct GetNowRealTimeData(short Hour, short Minute)
        {
            // Returns null until a header with a date has arrived, since bar dates come from it.
            if (m_Head.Date == 0)
            {
                return null;
            }

            UnitStruct nowRealTimeData = m_unitStructRealtimeOrg[Hour, Minute];
            // An empty cell, or a zero-volume cell when is_didx is 0, is set up as a flat bar at
            // the previous minute's close, so a placeholder left by gap filling takes the current
            // carry-over price.
            if (nowRealTimeData == null || (nowRealTimeData.volumn == 0 && (this.is_didx == 0)))
            {
                if (nowRealTimeData == null) nowRealTimeData = new UnitStruct();
                m_unitStructRealtimeOrg[Hour, Minute] = nowRealTimeData;
                if (m_Head.CrossDay && ((Hour * 100 + Minute) >= m_Head.OpenTime))
                {
                    //這根K線的日期要補成前一日
                    System.DateTime tmpDate = new DateTime(m_Head.Date / 10000, (m_Head.Date % 10000) / 100, m_Head.Date % 100);
                    tmpDate = tmpDate.AddDays(-1);
                    nowRealTimeData.Date = tmpDate.Year * 10000 + tmpDate.Month * 100 + tmpDate.Day;
                }
                else
                {
                    nowRealTimeData.Date = m_Head.Date;
                }
                nowRealTimeData.Hour = Hour;
                nowRealTimeData.Minute = Minute;
                nowRealTimeData.ref_open = GetLastRealTimeData(Hour, Minute).close;
                nowRealTimeData.open = nowRealTimeData.ref_open;
                nowRealTimeData.high = nowRealTimeData.ref_open;
                nowRealTimeData.low = nowRealTimeData.ref_open;
                nowRealTimeData.close = nowRealTimeData.ref_open;

            }

            return nowRealTimeData;
        }
		#region Get Packet Byte Array //=======================================================================


		/// <summary>
		/// 此函數可以告訴你，目前這個商品在討論的時間類型下，應該向主機Register的封包
		/// </summary>
		/// <returns></returns>
		public byte[] GetCommodityRegisterData()
		{
            // Builds the registration packet: intraday units ask for minute data with 0xf7 and the
            // key's K-line export, the other units for the list stream with 0xf2 and the list
            // export; bytes after the export stay zero. Array.Copy throws ArgumentException when
            // an export is longer than the space after the code byte.
            byte[] ReturnPacket;
			if(this.m_Key.ExchangeID == "")
			{
                if ((m_TimeType == TimeTypes.OneMinute) || (m_TimeType == TimeTypes.TenMinute))
				{
                    // Sizes differ by exchange id and unit: 24 bytes for intraday requests, and 7
                    // or 23 bytes for list requests.
                    ReturnPacket = new byte[7 + 16+1];
                    ReturnPacket[0] = 0xf7;// 0xf2+0x05提供 即時股票資訊
					byte [] temp = this.m_Key.ExportRequestKLine();
					Array.Copy(temp,0,ReturnPacket,1,temp.Length);
				}
				else
				{
                    ReturnPacket = new byte[7];
                    ReturnPacket[0] = 0xf2;
					byte [] temp = this.m_Key.ExportRequestList();
					Array.Copy(temp,0,ReturnPacket,1,temp.Length);
				}
			}
			else
			{//期貨
                if ((m_TimeType == TimeTypes.OneMinute) || (m_TimeType == TimeTypes.TenMinute))
				{
                    ReturnPacket = new byte[8 + 15 + 1];
                    ReturnPacket[0] = 0xf7;//提供 即時期貨資訊
					byte [] temp = this.m_Key.ExportRequestKLine();
					Array.Copy(temp,0,ReturnPacket,1,temp.Length);
				}
				else
				{
                    ReturnPacket = new byte[23];
                    ReturnPacket[0] = 0xf2;
					byte [] temp = this.m_Key.ExportRequestList();
					Array.Copy(temp,0,ReturnPacket,1,temp.Length);
				}
			}
			return ReturnPacket;
		}
		#endregion
	}
}
