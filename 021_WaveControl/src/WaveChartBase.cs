/*
 * Shared state and helpers for an intraday chart control that talks to a quote server over a
 * socket and draws into an off-screen bitmap. DetermineStock and setNetwork choose the feed and
 * create the SocketClient. On connect, the user is registered and the staged commodity is
 * requested, and each arriving buffer goes to the overridable DispatchFrame. A commodity change is
 * staged in the szChanging fields and applied by ChangeCurrentFuture. AdjustControlSize sizes
 * bmMirror and computes the layout, the drawing helpers paint into gMirror, and
 * DrawMessageAndPaint copies the bitmap to the screen with a hint overlay.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.UI;

namespace WaveControl
{
	/// <summary>
	/// 走勢圖 (intraday wave chart) core shared by WaveControl.WaveControl and QuoteWave.QuoteWave:
	/// the data, layout, colours and fonts both builds read, and the drawing helpers both call.
	/// Each build keeps its own constructors, InitializeComponent, frame dispatcher and DrawMirror.
	/// </summary>
	public partial class WaveChartBase : System.Windows.Forms.UserControl
	{
		static int EXTRA_MINUTES = 10;
		internal const int SECOND_TO_RETRY = 20;
		internal const int displaySpanMS = 150;
		internal int displayGraphicSpanMS = 200;

		// wave server message codes (byte 0 of a frame)
		internal const byte MSG_USER_DEFINE = 0xF0;
		internal const byte MSG_MARKET_STATISTIC = 0xF6;
		internal const byte MSG_K_LINE = 0xF9;
		internal const byte MSG_WAVE_HEAD = 0xFB;
		internal const byte MSG_WAVE_NOW = 0xFC;
		internal const byte MSG_K_LINE2 = 0xFD;
		internal const byte MSG_REP_USER = 0x60;
		internal const byte MSG_STRING = 0x42;
		internal const byte MSG_DISCONNECT = 0x1A;
		internal const byte MSG_CHANGE_CODE = 0x43;

		internal enum needDrawMirror {NotNeedDraw = 0, NeedDraw = 1, ForceDraw = 2}
		internal enum CULTURE_ID {CHINESE_TW = 0, ENGLISH_US = 1}
		/// <summary>
		/// The values run from -5 to 5: Best5SellPrice5 is -5, NoBest5Price is 0 and Best5BuyPrice5
		/// is 5. These are the numbers GetBest5Priority returns.
		/// </summary>
		internal enum mouseOnBest5 {Best5SellPrice5 = -5, Best5SellPrice4, Best5SellPrice3, Best5SellPrice2, Best5SellPrice1, NoBest5Price, Best5BuyPrice1, Best5BuyPrice2, Best5BuyPrice3, Best5BuyPrice4, Best5BuyPrice5}

		#region controls and network
		internal System.Windows.Forms.Panel panelTop;
		internal System.Windows.Forms.CheckBox checkBox_Link;
		internal System.Timers.Timer timerHeart;
		internal SocketClient sktClient;
		internal string PARAM_Server_IP = "127.0.0.1";
		internal int PARAM_Port = 0;
		internal StockStyle CurrentStock = StockStyle.None;
		internal StockStyle NewStock = StockStyle.None;
		/// <summary>
		/// Set by the connect event and cleared by the loss event and by Close. ChangeCurrentFuture
		/// sends a request only while this is true.
		/// </summary>
		internal bool bWellConnected = false;
		internal string szServerSoftware = "";
		internal string szServerUSERIP = "";
		internal int nSecondToRetry = 0;
		#endregion

		#region commodity
		public QuotationBoard qbMain = new QuotationBoard();
		/// <summary>
		/// Marker for "no price": 0 for ordinary commodities, and spreadNull for spreads and group
		/// ids. Price tests and drawing compare against this field rather than a fixed 0, and
		/// setCommodityNullValue chooses it.
		/// </summary>
		internal int CommodityNullValue = 0;
		internal int spreadNull = -999999999;
		/// <summary>
		/// Request id passed with each wave request built in Send1.
		/// </summary>
		internal byte bRequestID = 0;
		/// <summary>
		/// Byte form of the first character of szOption, 'N' when the option string is empty;
		/// ChangeCurrentFuture keeps the two in step.
		/// </summary>
		internal byte bOption = (byte)'N';
		internal string szExchangeID = "";
		internal string szCommodityID = "";
		internal string szOption = "N";
		internal string szStockCode = "";
		internal string szDisplayCode = "";
		internal string szFutureName = "undefined";
		internal string szBasisName = " 基差";
		internal int nSettlementYear = 0;
		internal int nSettlementMonth = 0;
		internal int nStrikePrice = 0;
		internal bool fTaiwanStock = false;
		internal bool fTaiwanIndex = false;
		internal bool fTaiwanSort = false;
		internal bool bChangingFuture = false;
		internal string szChangingExchangeID = "";
		internal string szChangingCommodityID = "";
		internal string szChangingOption = "";
		internal string szChangingSettlementYear = "";
		internal string szChangingSettlementMonth = "";
		internal string szChangingStrikePrice = "";
		internal string szChangingDisplayCode = "";
		internal string szChangingFutureName = "";
		#endregion

		#region wave data
		internal ArrayList alDealList = new ArrayList();
		internal ArrayList alIndexList = new ArrayList();
		internal ArrayList alPriceList = new ArrayList();
		internal ArrayList alKLine2List = new ArrayList();
		internal ArrayList alKLine2_indexList = new ArrayList();
		internal T_UDEF_WAVE_INDEX UWIndex = new T_UDEF_WAVE_INDEX();
		internal T_UDEF_WAVE_ADDITION UWAddition = new T_UDEF_WAVE_ADDITION();
		internal T_USR_MARKET_STATISTIC UMStatisticNow = new T_USR_MARKET_STATISTIC();
		internal T_USR_MARKET_STATISTIC UMStatisticPrev = new T_USR_MARKET_STATISTIC();

		internal int nRefPrice = 0, nIndexRefPrice = 0, nUpBound = 0, nDownBound = 0, nMeshUpBound = 0, nMeshDownBound = 0;
		internal int nHighPrice = 0, nLowPrice = 0, nOpenPrice = 0, nClosePrice = 0, nLastDeal = 0, nLastIndex = 0;
		internal int nExgOpenPrice = 0, nExgHighPrice = 0, nExgLowPrice = 0, nSpotHigh = 0, nSpotLow = 0;
		internal int nSettlementPrice = 0, nOpenIntrest = 0, nJumpPrice = 1;
		internal int nLastSingleVol = 0, nMaxSingleVol = 0, nMinSingleVol = 0;
		internal int nInnerVolume = 0, nOuterVolume = 0, nDealCount = 0;
		internal double dDealSum = 0;
		internal string szDealSum = "0";
		internal sbyte bFixPoint = 4;
		internal byte bDenominator = 2;
		internal byte bTimeZone = 0x30;
		internal int nTQFixPoint = 0;
		internal int nQuoteDate = 0, nIndexDate = 0, nQuoteTime = 0, nDealTime = 0, nIndexOpenTime = 0;
		internal int nDataYear = 0, nDataMonth = 0, nDataDay = 0;
		internal int nDataHour = 0, nDataMinute = 0, nDataSecond = 0, nDataCentSec = 0, nDataTime = 0;
		internal int nOpenHour = 8, nOpenMinute = 45, nCloseHour = 13, nCloseMinute = 45;
		internal int nRestHour = 13, nRestMinute = 45, nGoOnHour = 13, nGoOnMinute = 45;
		internal int nRestHour2 = 13, nRestMinute2 = 45, nGoOnHour2 = 13, nGoOnMinute2 = 45;
		/// <summary>
		/// nTotalMinutes is the length of the time axis, 310 minutes. nBeforeOpenSeconds is the
		/// 08:45 open as seconds since midnight, 31500. The crosshair readout turns an x position
		/// into a clock time with both.
		/// </summary>
		internal int nTotalMinutes = 300 + 10, nBeforeOpenSeconds = 8 * 3600 + 45 * 60;
		/// <summary>
		/// nRestStartSec and nRestStartSec2 are offsets from the open where a break starts, and
		/// nSkipSec and nSkipSec2 are the seconds skipped there. The crosshair readout adds each
		/// skip once the position passes its start.
		/// </summary>
		internal int nSkipSec = 0, nSkipSec2 = 0, nRestStartSec = 0, nRestStartSec2 = 0;
		internal DateTime dtLastDate = DateTime.MinValue;
		/// <summary>
		/// Five levels per side, index 0 the best. The constructor and ChangeCurrentFuture fill the
		/// price arrays with CommodityNullValue so unknown levels draw as --.
		/// </summary>
		internal int[] nBuyPriceBest = new int[5];
		internal int[] nBuyQtyBest = new int[5];
		internal int[] nSellPriceBest = new int[5];
		internal int[] nSellQtyBest = new int[5];
		internal int nTotalQuantity = 0, nTotalBuyCount = 0, nTotalSellCount = 0;
		internal int nBuyOrder = 0, nBuyQuantity = 0, nSellOrder = 0, nSellQuantity = 0;
		internal int nTotalBuyQuantity = 0, nTotalSellQuantity = 0;
		internal int nCombineBuyOrder = 0, nCombineBuyQuantity = 0, nCombineSellOrder = 0, nCombineSellQuantity = 0, nCombineTotalQty = 0;
		internal int nDerivedBuyPrice = 0, nDerivedBuyQuantity = 0, nDerivedSellPrice = 0, nDerivedSellQuantity = 0;
		internal int nWarningFlags = 0;
		internal string szTotalVolume = "0", szBest5Rate = "", szInOutRate = "";
		internal string szUpBound = "", szDownBound = "", szPreviousClose = "", szSellPrice = "", szBidPrice = "", szAskPrice = "";
		internal bool fTIMAbnormal = false;
		internal string szTIMAbnormalMessage = "正常";
		internal bool fWithBound = true;
		internal int lastSeqNum = 0, seqNum = 0;
		internal short s_hour = 0, s_minute = 0, s_second = 0, s_ms = 0;
		internal short rs_hour = 0, rs_minute = 0, rs_second = 0, rs_ms = 0;
		internal TimeSpan sendTime = TimeSpan.MinValue, serverRecTime = TimeSpan.MinValue;
		internal int nWrongDataCount = 0;
		internal int nSnapShutSec = 0, nLastSecondConnected = 0;
		internal DateTime dataTime = DateTime.Now, displayTime = DateTime.Now, displayGraphicTime = DateTime.Now;
		#endregion

		#region drawing state
		/// <summary>
		/// Off-screen image of the whole chart. gMirror draws into it, and AdjustControlSize
		/// replaces the bitmap and gMirror together when the size changes.
		/// </summary>
		internal Bitmap bmMirror;
		internal Graphics gMirror;
		internal Graphics gThis;
		/// <summary>
		/// Fonts are built in pixel units, so the layout arithmetic on nPlainSize, nBoldSize and
		/// nSmallSize is in pixels directly.
		/// </summary>
		internal Font fontPlain, fontBold, fontSmall_0, fontSmall_0_caption, fontSmall_1;
		internal int nPlainSize = 12, nBoldSize = 13, nSmallSize = 11;
		internal StringFormat sfRightAlignment = new StringFormat();
		internal StringFormat sfLeftAlignment = new StringFormat();
		internal int iLanguage = 0;
		internal int nAppletWidth = 1, nAppletHeight = 1;
		internal int nBoxLeft = 0, nBoxTop = 0, nBoxWidth = 1, nBoxHeight = 1, nPriceHeight = 0, nVolumeHeight = 0;
		internal int nSummaryLeft = 0;
		internal int nStockNameBoxLeft = 0, nStockNameBoxTop = 0, nStockNameBoxWidth = 0, nStockNameBoxHeight = 0, nStockNameWidth = 0;
		internal int nTopDealX = 0, nTopDealY = 0;
		internal int nDealLeft = 0, nDealTop = 0, nDealRight = 0, nDealBottom = 0;
		internal int nBuyTop = 0, nBuyBottom = 0, nSellTop = 0, nSellBottom = 0;
		internal int nBSTrendLeft = 0, nBSTrendRight = 0, nBSTrendTop = 0, nBSTrendBottom = 0;
		internal int nBSInOutLeft = 0, nBSInOutRight = 0, nBSInOutTop = 0, nBSInOutBottom = 0;
		internal int nBS_QueryDayDerived_Left = 0, nBS_QueryDayDerived_Right = 0, nBS_QueryDayDerived_Top = 0, nBS_QueryDayDerived_Bottom = 0;
		internal int nSpotLogoX1 = 0, nSpotLogoX2 = 0, nSpotLogoY1 = 0, nSpotLogoY2 = 0;
		internal int nFutureLogoX1 = 0, nFutureLogoX2 = 0, nFutureLogoY1 = 0, nFutureLogoY2 = 0;
		internal int nSimplifySwitchLeft = 0, nSimplifySwitchTop = 0;
		internal int nPrice5RowHeight = 1, nPrice5XStart = 0;
		/// <summary>
		/// Row where bids start in the best-five column. Asks take rows 0 to 4, so the value 7
		/// leaves rows 5 and 6 between the two sides.
		/// </summary>
		internal int nBest5BidRow = 7;
		internal string szPrice5XStart = "0";
		internal bool fPrice5Mode = false, fWidthRightSide = true, fRightSideSwitch = true;
		internal bool fSimplifySwitch = true, fSimplifyDeal = false;
		internal bool fShowPeak = true, fClipCurve = true, fWithVolume = true, fDebugPrices = false;
		internal bool fBoundWithSpot = true, fBoundWithHL = false, fCurve = false;
		/// <summary>
		/// fDrawingMirror is raised while bmMirror is being replaced, so DrawMessageAndPaint does
		/// not paint from a half-made bitmap.
		/// </summary>
		internal bool fControlResized = true, fResizeEvent = true, fDrawingMirror = false, fPainting = false;
		internal bool fMouseInsideBox = false, timerRunning = false, ReloadColor = false;
		/// <summary>
		/// nMessageType 2 draws the crosshair readout and 3 the szShowingMessage bubble. Either
		/// shows only while nMessageEndSecond is still ahead of nSecondCount.
		/// </summary>
		internal int nMouseX = 0, nMouseY = 0, nMessageType = 0, nMessageEndSecond = 0, nSecondCount = 0;
		internal int nLastSecond = 0, nTimerCount = 0, nUnitTimerSec = 1;
		internal string szShowingMessage = "";
		internal string szDealHintMessage = "以成交價下單", szBuyHintMessage = "以委買價賣出", szSellHintMessage = "以委賣價買進";
		internal Color colorForeground = Color.White, colorBackground = Color.Black, colorGradient = Color.Black;
		internal Color colorLabel = Color.Silver, colorLabel2 = Color.Khaki, colorFrame = Color.Gray, colorFrame2 = Color.DimGray, colorFrame3 = Color.Black;
		internal Color colorParLine = Color.Yellow, colorRiseCurve = Color.Red, colorFallCurve = Color.Lime, colorSpotCurve = Color.Yellow;
		internal Color colorRise = Color.Red, colorFall = Color.Lime, colorPar = Color.White, colorVolume = Color.Yellow, colorCompany = Color.Gray;
		internal Color colorRowBackground = Color.FromArgb(24, 24, 24), colorCurveBoxBackground = Color.Black, colorVolBarBoxBackground = Color.Black;
		internal Color ControlTitleComboBoxFore = Color.White, ControlTitleComboBoxBack = Color.Black;
		#endregion

		public WaveChartBase()
		{
			sfRightAlignment.Alignment = StringAlignment.Far;
			sfLeftAlignment.Alignment = StringAlignment.Near;
			// With the defaults the fonts are 12, 13 bold, 11 and 10 pixels.
			fontPlain = new Font(FontFamily.GenericSansSerif, nPlainSize, GraphicsUnit.Pixel);
			fontBold = new Font(FontFamily.GenericSansSerif, nBoldSize, FontStyle.Bold, GraphicsUnit.Pixel);
			fontSmall_0 = new Font(FontFamily.GenericSansSerif, nSmallSize, GraphicsUnit.Pixel);
			fontSmall_0_caption = new Font(FontFamily.GenericSansSerif, nSmallSize - 1, GraphicsUnit.Pixel);
			fontSmall_1 = new Font(FontFamily.GenericSansSerif, nSmallSize, GraphicsUnit.Pixel);
			// setCommodityNullValue has not run yet, so CommodityNullValue is 0 and the empty
			// levels start at 0.
			for (int i = 0; i < 5; i++)
			{
				nBuyPriceBest[i] = CommodityNullValue;
				nSellPriceBest[i] = CommodityNullValue;
			}
		}

		public CheckBox CheckBox_Link
		{
			get { return checkBox_Link; }
		}

		/// <summary>
		/// 關閉: stops the heart timer and the wave server link.
		/// </summary>
		public void Close()
		{
			// The null checks let Close run before setNetwork created the socket or before any
			// timer was assigned.
			if (timerHeart != null) timerHeart.Enabled = false;
			if (sktClient != null) sktClient.StopClient();
			bWellConnected = false;
		}

		#region network
		/// <summary>
		/// Which feed a commodity comes from: TW stocks/indices, TW futures/options (TIM), other
		/// exchanges' options or futures.
		/// </summary>
		internal StockStyle DetermineStock(QuotationBoard qb)
		{
			// The flags are cleared first so a previous commodity's flags do not carry over; at
			// most one of the three ends up set.
			fTaiwanStock = false;
			fTaiwanIndex = false;
			fTaiwanSort = false;
			string szExg = qb.fKey.StringExchangeID.Trim();
			// szStockCode is overwritten for every commodity, whichever branch returns.
			szStockCode = qb.fKey.StringCommodityID.Trim();
			// Order matters: index types and stock classifications are tested before the exchange
			// check. They get their own flag even when their exchange is blank, TSE or OTC.
			if (qb.CommodityType == QuotationBoard.enumCommodityType.Index || qb.CommodityType == QuotationBoard.enumCommodityType.IndexTaiex)
			{
				fTaiwanIndex = true;
				return StockStyle.Stock;
			}
			if (qb.CommodityType == QuotationBoard.enumCommodityType.StockClassification)
			{
				fTaiwanSort = true;
				return StockStyle.Stock;
			}
			// A blank exchange id counts as a Taiwan stock.
			if (qb.CommodityType == QuotationBoard.enumCommodityType.Stock || szExg == "" || szExg == "TSE" || szExg == "OTC")
			{
				fTaiwanStock = true;
				return StockStyle.Stock;
			}
			// Example: exchange TIM gives TaiwanFuture. Any other exchange with option byte C or P
			// gives WorldOption, and the rest give WorldFuture.
			if (szExg == "TIM")
				return StockStyle.TaiwanFuture;
			if (qb.fKey.bOption == (byte)'C' || qb.fKey.bOption == (byte)'P')
				return StockStyle.WorldOption;
			return StockStyle.WorldFuture;
		}

		/// <summary>
		/// Server of the feed, from the login's network settings.
		/// </summary>
		internal virtual void setNetwork(StockStyle style)
		{
			// TaiwanFuture, and any value not listed here, use the Taiwan futures server.
			switch (style)
			{
				case StockStyle.Stock:
					PARAM_Server_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_IP;
					PARAM_Port = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;
					break;
				case StockStyle.WorldFuture:
					PARAM_Server_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_IP;
					PARAM_Port = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT;
					break;
				case StockStyle.WorldOption:
					PARAM_Server_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_IP;
					PARAM_Port = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_PORT;
					break;
				default:
					PARAM_Server_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_IP;
					PARAM_Port = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT;
					break;
			}
			// The client is made once and reused. Later calls change only PARAM_Server_IP and
			// PARAM_Port, and the handlers are never subscribed twice.
			if (sktClient == null)
			{
				sktClient = new SocketClient();
				sktClient.ConnectedSuccessEvent += new SocketClient.ConnectedSuccessHandler(this.sktClient_ConnectedSuccessEvent);
				sktClient.LoseConnectionEvent += new SocketClient.LoseConnectionHandler(this.sktClient_LoseConnectionEvent);
				sktClient.DataArrivalEvent += new SocketClient.DataArrivalHandler(this.sktClient_DataArrivalEvent);
				sktClient.keepAlive = true;
				// The proxy is copied only when the client is first made; a later change to the
				// network proxy does not reach an existing client.
				if (DALREBEX.GALDELOR.GlobalVInfo.Network.proxy != null)
					sktClient.mWproxy = DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;
			}
		}

		/// <summary>
		/// One de-framed packet from the wave server (byte 0 is its code) to its parser; each
		/// build dispatches to its own parsers.
		/// </summary>
		public virtual void DispatchFrame(byte[] bMessageFrame)
		{
		}

		/// <summary>
		/// Each arrival first stamps the server heartbeat with the local time, then passes the
		/// buffer to DispatchFrame, which does nothing in this class.
		/// </summary>
		internal void sktClient_DataArrivalEvent(byte[] ByteData, int ArrivalBytes)
		{
			sktClient.Lasttime_Heartbeat_server = DateTime.Now;
			DispatchFrame(ByteData);
		}

		/// <summary>
		/// Example: a spread or group id gets -999999999 as its empty marker, and any other type
		/// gets 0. A null qbMain also gives 0.
		/// </summary>
		internal void setCommodityNullValue()
		{
			if (qbMain != null && (qbMain.CommodityType == QuotationBoard.enumCommodityType.Spread || qbMain.CommodityType == QuotationBoard.enumCommodityType.ctGroupID))
				CommodityNullValue = spreadNull;
			else
				CommodityNullValue = 0;
		}

		/// <summary>
		/// Registers the user (0x60) on a new link.
		/// </summary>
		internal void SendUser()
		{
			if (sktClient == null) return;
			// A missing login or key sends an empty key instead of skipping registration.
			string szUK = "";
			if (ClientLogin.CurrentClientLogin != null && ClientLogin.CurrentClientLogin.xmlUK != null)
				szUK = ClientLogin.CurrentClientLogin.xmlUK;
			PacketFormat.Define.Request.Rep_User ru = new PacketFormat.Define.Request.Rep_User("Wave", szUK, "Robot");
			sktClient.SendData(ru.RegeditUSer);
		}

		/// <summary>
		/// Asks the wave server (0xFA) for the commodity being changed to, under a new request id.
		/// fSimplifyDeal asks for the speed (simplified) history.
		/// </summary>
		internal void Send1()
		{
			if (sktClient == null) return;
			try
			{
				// Empty or unparsable year, month and strike strings give 0, because TryParse
				// writes 0 when it fails.
				int nYear = 0, nMonth = 0, nStrike = 0;
				Int32.TryParse(szChangingSettlementYear, out nYear);
				Int32.TryParse(szChangingSettlementMonth, out nMonth);
				Int32.TryParse(szChangingStrikePrice, out nStrike);
				// The option is the first character of szChangingOption, or 'N' when that string
				// is null or empty.
				char cOption = (szChangingOption != null && szChangingOption.Length > 0) ? szChangingOption[0] : 'N';
				PacketFormat.Define.Request.User_Req_Wave.Flag flag = fSimplifyDeal ?
					PacketFormat.Define.Request.User_Req_Wave.Flag.speed : PacketFormat.Define.Request.User_Req_Wave.Flag.complete;
				// The last argument is true for Taiwan stocks and indices only; the staged fields,
				// not the current ones, are sent.
				PacketFormat.Define.Request.User_Req_Wave req = new PacketFormat.Define.Request.User_Req_Wave(
					szChangingExchangeID, szChangingCommodityID, cOption, nYear, nMonth, nStrike, bRequestID, flag, fTaiwanStock || fTaiwanIndex);
				// No packet is sent when the request could not build one.
				if (req.SendUser_Req_Wave != null)
					sktClient.SendData(req.SendUser_Req_Wave);
			}
			catch (Exception e)
			{
				// Exceptions are logged and not rethrown, so the connect handler or the caller
				// carries on.
				EventLogs.WriteLine("WaveControl Send1() : " + e.Message);
			}
		}

		/// <summary>
		/// The commodity change asked for by ChangeFuture, done on the timer tick: clears the data,
		/// takes the new key and asks the server for its wave.
		/// </summary>
		internal void ChangeCurrentFuture()
		{
			// The data is cleared and the null marker is chosen from qbMain's current type before
			// the best-five reset, so the arrays take the right marker.
			ClearData();
			setCommodityNullValue();
			for (int i = 0; i < 5; i++)
			{
				nBuyPriceBest[i] = CommodityNullValue;
				nSellPriceBest[i] = CommodityNullValue;
			}
			szExchangeID = szChangingExchangeID;
			szCommodityID = szChangingCommodityID;
			szOption = szChangingOption;
			bOption = (byte)((szOption != null && szOption.Length > 0) ? szOption[0] : 'N');
			// An unparsable staged value sets the field to 0.
			Int32.TryParse(szChangingSettlementYear, out nSettlementYear);
			Int32.TryParse(szChangingSettlementMonth, out nSettlementMonth);
			Int32.TryParse(szChangingStrikePrice, out nStrikePrice);
			szDisplayCode = szChangingDisplayCode;
			szFutureName = szChangingFutureName;
			szStockCode = szCommodityID.Trim();
			szUpBound = szDownBound = szPreviousClose = "";
			dataTime = DateTime.Now;
			// Without a live link nothing is sent now. The connect event calls Send1 again with
			// the same staged fields when the link comes up.
			if (bWellConnected)
				Send1();
		}

		/// <summary>
		/// Link up: register the user and ask for the current commodity.
		/// </summary>
		internal void sktClient_ConnectedSuccessEvent()
		{
			// bWellConnected is set first, and registration goes out before the wave request on
			// every new link.
			bWellConnected = true;
			// Records the second count at which the link came up.
			nLastSecondConnected = nSecondCount;
			SendUser();
			Send1();
		}

		internal void sktClient_LoseConnectionEvent(Exception ex)
		{
			// Clearing the flag holds back requests from ChangeCurrentFuture until the next
			// connect. A null exception logs only the server address.
			bWellConnected = false;
			EventLogs.WriteLine("走勢圖, 連線中斷:" + PARAM_Server_IP + ":" + PARAM_Port + " " + (ex == null ? "" : ex.Message));
		}
		#endregion

		#region layout
		/// <summary>
		/// Lays the chart out for the control's size: the summary column at the left, the price
		/// box with its volume bars, the right side (percent scale, best five) and the mirror image.
		/// </summary>
		internal void AdjustControlSize()
		{
			// fResizeEvent is cleared on each layout pass.
			fResizeEvent = false;
			int nTop = (panelTop != null && panelTop.Visible) ? panelTop.Height : 0;
			int nWidth = Math.Max(ChartWidth(), 1);
			int nHeight = Math.Max(ClientSize.Height - nTop, 1);
			// The bitmap is rebuilt only when a resize was flagged, when none exists, or when the
			// size changed. Otherwise only the layout numbers below are recomputed.
			if (fControlResized || bmMirror == null || nWidth != nAppletWidth || nHeight != nAppletHeight)
			{
				// The new bitmap and graphics are assigned before the old pair is disposed, and
				// fDrawingMirror stops painting during the swap.
				fDrawingMirror = true;
				nAppletWidth = nWidth;
				nAppletHeight = nHeight;
				Bitmap bmOld = bmMirror;
				Graphics gOld = gMirror;
				bmMirror = new Bitmap(nAppletWidth, nAppletHeight);
				gMirror = Graphics.FromImage(bmMirror);
				gMirror.Clear(colorBackground);
				if (gOld != null) gOld.Dispose();
				if (bmOld != null) bmOld.Dispose();
				// CreateGraphics needs a window handle, so gThis is remade only once the handle
				// exists.
				if (IsHandleCreated)
				{
					if (gThis != null) gThis.Dispose();
					gThis = CreateGraphics();
				}
				fDrawingMirror = false;
			}
			fControlResized = false;

			// Worked defaults (12, 13, 11): nSummaryLeft = 36 + 6 + 2 = 44. nBoxLeft = 44 + 11 +
			// 78 + 55 = 188. With the right side shown, nRight = 38 + 8 + 132 = 178, so a
			// 600-pixel chart has a 234-pixel box.
			nSummaryLeft = nPlainSize * 3 + nBoldSize / 2 + 2;
			nBoxLeft = nSummaryLeft + nSmallSize + nBoldSize * 6 + nSmallSize * 5;
			int nRight = fWidthRightSide ? nSmallSize * 7 / 2 + 8 + nPlainSize * 11 : nSmallSize * 4;
			// Best-five mode narrows the right margin to 44 pixels, because that column is reached
			// by shifting the image instead.
			if (fPrice5Mode)
				nRight = nSmallSize * 4;
			nBoxWidth = nAppletWidth - nBoxLeft - nRight;
			// On a narrow control the summary column is dropped: the box starts at 55 and keeps at
			// least 10 pixels.
			if (nBoxWidth < 10)
			{
				nBoxLeft = nSmallSize * 5;
				nBoxWidth = Math.Max(nAppletWidth - nBoxLeft - nSmallSize * 4, 10);
			}
			// Example: at a height of 300, nBoxHeight = 300 - 21 - 22 - 6 = 251. The volume part
			// is 62 and the price part is 251 - 62 - 5 = 184.
			nBoxTop = nBoldSize + 8;
			nBoxHeight = Math.Max(nAppletHeight - nBoxTop - nSmallSize * 2 - 6, 10);
			nVolumeHeight = nBoxHeight / 4;
			nPriceHeight = Math.Max(nBoxHeight - nVolumeHeight - 5, 0);
			nStockNameBoxLeft = nBoxLeft;
			nStockNameBoxTop = 1;
			nStockNameBoxHeight = nBoldSize + 4;
			// The layout always ends by asking for a full redraw; that hook does nothing in this
			// class.
			ForceDrawMirror();
		}

		/// <summary>Width of the chart area.</summary>
		internal virtual int ChartWidth()
		{
			// Overridable so a derived control can keep part of its width outside the chart.
			return ClientSize.Width;
		}

		/// <summary>
		/// Redraw the mirror on the next tick (the colour, size or mode changed).
		/// </summary>
		internal virtual void ForceDrawMirror()
		{
		}

		/// <summary>
		/// Copies the mirror under the title bar and draws the hint of the moment: the crosshair
		/// readout (type 2) or a hint bubble (type 3), while nMessageEndSecond is not reached.
		/// </summary>
		internal void DrawMessageAndPaint(Graphics g)
		{
			// Nothing is painted without a target or a bitmap, or while the bitmap is being
			// swapped.
			if (g == null || bmMirror == null || fDrawingMirror)
				return;
			int nTop = (panelTop != null && panelTop.Visible) ? panelTop.Height : 0;
			try
			{
				// In best-five mode the image shifts left by nPrice5XStart so the best-five column
				// comes into view.
				int nX = fPrice5Mode ? -nPrice5XStart : 0;
				// The bitmap itself is the lock object, so any code drawing into it must lock the
				// same object to stay apart from this copy.
				lock (bmMirror)
				{
					g.DrawImage(bmMirror, nX, nTop);
				}
				// Once nSecondCount reaches nMessageEndSecond, only the chart is shown.
				if (nMessageEndSecond <= nSecondCount)
					return;
				if (nMessageType == 2 && nPriceHeight > 0)
				{
					// The crosshair is clamped to the box, so a mouse outside it reads the nearest
					// edge.
					int x = Math.Max(nBoxLeft, Math.Min(nMouseX, nBoxLeft + nBoxWidth));
					int y = Math.Max(nBoxTop, Math.Min(nMouseY - nTop, nBoxTop + nPriceHeight));
					Pen pen = new Pen(colorForeground);
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					g.DrawLine(pen, x + nX, nBoxTop + nTop, x + nX, nBoxTop + nBoxHeight + nTop);
					g.DrawLine(pen, nBoxLeft + nX, y + nTop, nBoxLeft + nBoxWidth + nX, y + nTop);
					// Example: mesh bounds 10500 and 9500, nPriceHeight 200 and a mouse 50 pixels
					// below the top give 10500 - 50 * 1000 / 200 = 10250.
					int nPrice = nMeshUpBound - (int)((double)(y - nBoxTop) * (nMeshUpBound - nMeshDownBound) / nPriceHeight);
					// Example: a 310-pixel box over 310 minutes, 60 pixels in, gives 3600 seconds.
					// Adding 31500 makes 35100, shown as 09:45.
					int nSeconds = nBoxWidth > 0 ? (x - nBoxLeft) * nTotalMinutes * 60 / nBoxWidth : 0;
					nSeconds += nBeforeOpenSeconds;
					if (nSeconds - nBeforeOpenSeconds > nRestStartSec) nSeconds += nSkipSec;
					if (nSeconds - nBeforeOpenSeconds > nRestStartSec2) nSeconds += nSkipSec2;
					// The result wraps at 86400, so a session past midnight reads as a time after
					// 00:00.
					nSeconds %= 86400;
					string szText = String.Format("{0:00}:{1:00} ", nSeconds / 3600, nSeconds / 60 % 60) + FixPointToString(nPrice);
					DrawHint(g, szText, x + nX + 4, y + nTop + 4);
				}
				else if (nMessageType == 3 && szShowingMessage != null && szShowingMessage.Length > 0)
				{
					// The bubble sits just below and right of the pointer.
					DrawHint(g, szShowingMessage, nMouseX + 10, nMouseY + 12);
				}
			}
			catch (Exception e)
			{
				EventLogs.WriteLine("WaveControl DrawMessageAndPaint() : " + e.Message);
			}
		}

		private void DrawHint(Graphics g, string szText, int x, int y)
		{
			SizeF size = g.MeasureString(szText, fontPlain);
			int w = (int)size.Width + 4, h = (int)size.Height + 2;
			// The bubble is pulled back inside the control; one wider than the control is placed
			// at 0.
			if (x + w > Width) x = Math.Max(Width - w - 1, 0);
			if (y + h > Height) y = Math.Max(Height - h - 1, 0);
			g.FillRectangle(new SolidBrush(colorRowBackground), x, y, w, h);
			g.DrawRectangle(new Pen(colorFrame), x, y, w, h);
			g.DrawString(szText, fontPlain, new SolidBrush(colorForeground), x + 2, y + 1);
		}
		#endregion

		#region drawing helpers
		/// <summary>Colour of a price against the reference price.</summary>
		internal Color PriceColor(int nPrice)
		{
			// Empty prices, a zero reference and prices equal to the reference all use the par
			// colour.
			if (nPrice == CommodityNullValue || nRefPrice == 0 || nPrice == nRefPrice)
				return colorPar;
			return nPrice > nRefPrice ? colorRise : colorFall;
		}

		internal void DrawPrice(Graphics g, int nPrice, Font font, int x, int y)
		{
			// An empty price is drawn as -- in the par colour.
			if (nPrice == CommodityNullValue)
				g.DrawString("--", font, new SolidBrush(colorPar), x, y);
			else
				g.DrawString(FixPointToString(nPrice), font, new SolidBrush(PriceColor(nPrice)), x, y);
		}

		internal void DrawPriceRight(Graphics g, int nPrice, Font font, int x, int y)
		{
			if (nPrice == CommodityNullValue)
				g.DrawString("--", font, new SolidBrush(colorPar), x, y, sfRightAlignment);
			else
				g.DrawString(FixPointToString(nPrice), font, new SolidBrush(PriceColor(nPrice)), x, y, sfRightAlignment);
		}

		/// <summary>Change of nPrice against the reference price, in percent, on the mirror.</summary>
		internal void DrawPercent(int nPrice, Font font, int x, int y)
		{
			if (nRefPrice == 0 || nPrice == CommodityNullValue)
				return;
			// Example: reference 10000 and price 10250 give 2.50%. Math.Abs keeps the sign of the
			// change when the reference is negative.
			double dRate = (double)(nPrice - nRefPrice) * 100 / Math.Abs(nRefPrice);
			gMirror.DrawString(dRate.ToString("0.00") + "%", font, new SolidBrush(PriceColor(nPrice)), x, y);
		}

		/// <summary>
		/// Change (on row nRow - 1) and change rate (on row nRow) of nNow against nRef.
		/// </summary>
		internal void DrawChangeRate(int nNow, int nRef, Font font, int x, int nRow, int nRowHeight)
		{
			// Both rows show -- for an empty price or a zero reference. Row nRow sits at
			// nRowHeight * nRow + 1, and the change goes one row above it.
			if (nNow == CommodityNullValue || nRef == 0)
			{
				gMirror.DrawString("--", font, new SolidBrush(colorPar), x, nRowHeight * (nRow - 1) + 1);
				gMirror.DrawString("--", font, new SolidBrush(colorPar), x, nRowHeight * nRow + 1);
				return;
			}
			Color color = PriceColor(nNow);
			// The arrow gives the direction, and the amount is drawn as an absolute value.
			string szSign = nNow > nRef ? "▲" : (nNow < nRef ? "▼" : "");
			gMirror.DrawString(szSign + FixPointToString(Math.Abs(nNow - nRef)), font, new SolidBrush(color), x, nRowHeight * (nRow - 1) + 1);
			double dRate = (double)(nNow - nRef) * 100 / Math.Abs(nRef);
			gMirror.DrawString(dRate.ToString("0.00") + "%", font, new SolidBrush(color), x, nRowHeight * nRow + 1);
		}

		/// <summary>
		/// Name of the commodity above the box, framed when the exchange warns or disposes of it,
		/// with the hold-trend arrow; sets the name box and the top deal position.
		/// </summary>
		internal void DrawNameCode()
		{
			string szName = szFutureName;
			// A missing or placeholder name falls back to qbMain.Name, then to szStockCode.
			if (szName == null || szName == "" || szName == "undefined")
				szName = (qbMain != null && qbMain.Name != null && qbMain.Name != "") ? qbMain.Name : szStockCode;
			if (fTIMAbnormal)
				szName = szName + "(" + szTIMAbnormalMessage + ")";
			SizeF size = gMirror.MeasureString(szName, fontBold);
			nStockNameBoxLeft = nBoxLeft;
			nStockNameBoxTop = 1;
			nStockNameWidth = (int)size.Width;
			nStockNameBoxWidth = nStockNameWidth + 4;
			nStockNameBoxHeight = (int)size.Height + 2;
			gMirror.DrawString(szName, fontBold, new SolidBrush(colorForeground), nStockNameBoxLeft + 2, nStockNameBoxTop);
			// A frame is drawn when either flag is set: the rise colour when fTake is set, the
			// label colour for a warning only.
			if (UWAddition.fWarning || UWAddition.fTake)
				gMirror.DrawRectangle(new Pen(UWAddition.fTake ? colorRise : colorLabel2), nStockNameBoxLeft, nStockNameBoxTop, nStockNameBoxWidth, nStockNameBoxHeight);
			int x = nStockNameBoxLeft + nStockNameBoxWidth + 4;
			if (UWAddition.bHoldTrend == UWAddition.HOLD_TREND_RISE)
				gMirror.DrawString("↑", fontBold, new SolidBrush(colorRise), x, nStockNameBoxTop);
			else if (UWAddition.bHoldTrend == UWAddition.HOLD_TREND_FALL)
				gMirror.DrawString("↓", fontBold, new SolidBrush(colorFall), x, nStockNameBoxTop);
			// nTopDealX leaves room for the arrow whether or not one was drawn.
			nTopDealX = x + nBoldSize + 2;
			nTopDealY = nStockNameBoxTop;
		}

		/// <summary>Data time (HH:MM:SS) at the top right of the box.</summary>
		internal void DrawDataTime()
		{
			string szTime = String.Format("{0:00}:{1:00}:{2:00}", nDataHour, nDataMinute, nDataSecond);
			// The date is prefixed only when the data year is known.
			if (nDataYear > 0)
				szTime = String.Format("{0:0000}/{1:00}/{2:00} ", nDataYear, nDataMonth, nDataDay) + szTime;
			// Right-aligned at the right edge of the price box.
			gMirror.DrawString(szTime, fontSmall_0, new SolidBrush(colorLabel), nBoxLeft + nBoxWidth, 2, sfRightAlignment);
		}

		/// <summary>The square at the top right that shows or hides the right side.</summary>
		internal void DrawRightSideSwitch()
		{
			int x = nAppletWidth - nSmallSize;
			gMirror.FillRectangle(new SolidBrush(colorRowBackground), x, 0, nSmallSize - 1, nSmallSize - 1);
			gMirror.DrawRectangle(new Pen(colorFrame), x, 0, nSmallSize - 1, nSmallSize - 1);
			// The glyph shows which way the right side is currently set.
			gMirror.DrawString(fWidthRightSide ? "›" : "‹", fontSmall_0, new SolidBrush(colorLabel), x + 1, -1);
		}

		/// <summary>The two squares (精/全) for the simplified or the full wave, the active one filled.</summary>
		internal void DrawSimplifySwitch()
		{
			nSimplifySwitchLeft = nBoxLeft + nBoxWidth + 3;
			// The pair sits right of the box, five pixels below the top of the volume area.
			nSimplifySwitchTop = nBoxTop + nBoxHeight - nVolumeHeight + 5;
			int nSize = nSmallSize + 4;
			for (int i = 0; i < 2; i++)
			{
				int x = nSimplifySwitchLeft + nSize * i;
				// Square 0 is filled when fSimplifyDeal is set; otherwise square 1 is filled.
				bool fOn = (i == 0) == fSimplifyDeal;
				if (fOn)
					gMirror.FillRectangle(new SolidBrush(colorFrame2), x, nSimplifySwitchTop, nSize - 1, nSize - 1);
				gMirror.DrawRectangle(new Pen(colorFrame), x, nSimplifySwitchTop, nSize - 1, nSize - 1);
				gMirror.DrawString(i == 0 ? "精" : "全", fontSmall_0_caption, new SolidBrush(colorLabel), x + 1, nSimplifySwitchTop + 1);
			}
		}

		/// <summary>A framed button with a caption on the mirror.</summary>
		internal void DrawButton(int x, int y, Size size, string szText, Font font)
		{
			// One pixel is taken off so the outline fits inside the given size.
			gMirror.FillRectangle(new SolidBrush(colorRowBackground), x, y, size.Width - 1, size.Height - 1);
			gMirror.DrawRectangle(new Pen(colorFrame), x, y, size.Width - 1, size.Height - 1);
			gMirror.DrawString(szText, font, new SolidBrush(colorLabel), x + 1, y + 1);
		}

		/// <summary>
		/// Best-five level under the mouse: 1..5 for bids, -1..-5 for asks, 0 for none. Asks stand
		/// on rows 4..0 and bids from row nBest5BidRow of the best-five column.
		/// </summary>
		internal int GetBest5Priority(int x, int y)
		{
			// A point left of the column, or past its right edge, maps to no level.
			if (nPrice5RowHeight <= 0 || x < nPrice5XStart || x > nAppletWidth + (fPrice5Mode ? nPrice5XStart : 0))
				return (int)mouseOnBest5.NoBest5Price;
			int nTop = (panelTop != null && panelTop.Visible) ? panelTop.Height : 0;
			// Rows start 9 pixels below the top of the chart area.
			int nRowY = y - nTop - 9;
			if (nRowY < 0)
				return (int)mouseOnBest5.NoBest5Price;
			// Example: with 16-pixel rows, nRowY 35 is row 2, giving -3 (third ask). Row 8 with
			// nBest5BidRow 7 gives 2 (second bid). Rows 5 and 6 give 0.
			int nRow = nRowY / nPrice5RowHeight;
			if (nRow >= 0 && nRow <= 4)
				return -(5 - nRow);
			if (nRow >= nBest5BidRow && nRow < nBest5BidRow + 5)
				return nRow - nBest5BidRow + 1;
			return (int)mouseOnBest5.NoBest5Price;
		}

		/// <summary>One price tick below nPrice; the mirror of GetUpperPrice.</summary>
		internal int GetLowerPrice(int nPrice)
		{
			// A positive nJumpPrice (1 by default) is always the step. The bands below apply only
			// when it is 0 or less.
			if (this.nJumpPrice > 0)
				return nPrice - this.nJumpPrice;
			// Bands are inclusive at the top. For example, 1000 steps to 999 and 2500 steps to
			// 2490.
			if (nPrice <= 1000) return nPrice - 1;
			if (nPrice <= 10000) return nPrice - 10;
			if (nPrice <= 100000) return nPrice - 100;
			if (nPrice <= 500000) return nPrice - 500;
			if (nPrice <= 1000000) return nPrice - 1000;
			if (nPrice <= 5000000) return nPrice - 5000;
			if (nPrice <= 10000000) return nPrice - 10000;
			if (nPrice <= 50000000) return nPrice - 50000;
			if (nPrice <= 100000000) return nPrice - 100000;
			return nPrice - 500000;
		}

		/// <summary>Halfway from color to the target colour.</summary>
		internal Color NearColor(Color color, Color target)
		{
			return BlendColor(color, target, 1, 2);
		}

		/// <summary>Three quarters of the way from color to the target colour.</summary>
		internal Color MoreNearColor(Color color, Color target)
		{
			return BlendColor(color, target, 3, 4);
		}

		/// <summary>A sixteenth of the way from color to the target colour.</summary>
		internal Color LittleNearColor(Color color, Color target)
		{
			return BlendColor(color, target, 1, 16);
		}

		private static Color BlendColor(Color color, Color target, int nNum, int nDen)
		{
			// Integer arithmetic truncates toward zero and keeps the source alpha. Example: red 0
			// toward 255 at one half gives 127, and 255 toward 0 gives 128.
			return Color.FromArgb(color.A,
				color.R + (target.R - color.R) * nNum / nDen,
				color.G + (target.G - color.G) * nNum / nDen,
				color.B + (target.B - color.B) * nNum / nDen);
		}
		#endregion
	}
}
