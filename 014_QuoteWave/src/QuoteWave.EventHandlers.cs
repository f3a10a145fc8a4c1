/*
 * Drives the wave chart control's timer tick, painting, mouse hover and click input, colour reload
 * and a few diagnostic buttons, all through fields shared across the partial class. Each tick
 * refreshes market data and redraws the offscreen mirror image on throttled intervals. It also
 * counts wall-clock seconds into nSecondCount and applies a commodity change that a click queued
 * through bChangingFuture. Mouse movement hit-tests screen regions to set a hint text, cursor,
 * message type and an expiry measured in nSecondCount. Clicks on the same regions raise
 * BestFiveOrder requests, toggle display modes, or set fNeedDrawMirror so a later tick redraws.
 * Load draws, selects qbMain, starts the timer and derives nUnitTimerSec, which the tick relies
 * on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Common;
using Jalnotec.Client;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.UI;
using System.Collections;

namespace QuoteWave
{
	/// <summary>
	/// 描述 WaveControl 的摘要。
	/// </summary>
	public partial class QuoteWave : WaveControl.WaveChartBase
    {
        static int EXTRA_MINUTES = 10;

        /// <summary>
        /// Server endpoints start as an empty host and port 0 until assigned; being static, one
        /// value is shared by every instance of the control.
        /// </summary>
        public static string StockServer_IP = "";
        public static int StockServer_PORT = 0;
        public static string WorldFutureServer_IP = "";
        public static int WorldFutureServer_PORT = 0;
        public static string WorldOptionServer_IP = "";
        public static int WorldOptionServer_PORT = 0;
        public static string TaiwanFutureServer_IP = "";
        public static int TaiwanFutureServer_PORT = 0;

        /// <summary>
        /// Signature used by BestFiveOrder: qb is the commodity board whose OrderPrice has been
        /// set, Name carries the side text "B" or "S", and every caller in this class passes 0 as
        /// index.
        /// </summary>
        public delegate void BestFiveOrderHandler(object qb, string Name, int index);
        public delegate void ChangeFormTitle(string title, object tag);
        public delegate void DataArrivalHandler(byte bTYPE1, byte bTYPE2);


        #region property

        /// <summary>
        /// Pairs a timestamp with a numeric value; the constructor only stores both.
        /// </summary>
        class CapitalAccount
        {
            public DateTime time;
            public double value;
            public CapitalAccount(DateTime Time, double Value)
            {
                this.time = Time;
                this.value = Value;
            }
        }
        #endregion

        #region private data
        
        private void _flex2_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Only the header row gets a named style; any row above 0 returns at once and keeps
            // the grid's normal style.
            if (e.Row > 0)
            {
                return;
            }
            // Columns 0 to 4 each map to their own named style in _flex2.Styles; a column outside
            // that range leaves e.Style unchanged.
            if (e.Col == 0)
            {
                e.Style = this._flex2.Styles["時間"];
            }
            if (e.Col == 1)
            {
                e.Style = this._flex2.Styles["買"];
            }
            if (e.Col == 2)
            {
                e.Style = this._flex2.Styles["賣"];
            }
            if (e.Col == 3)
            {
                e.Style = this._flex2.Styles["成交"];
            }
            if (e.Col == 4)
            {
                e.Style = this._flex2.Styles["量"];
            }
        }

		/// <summary>
		/// Runs on each heartbeat tick; it is the only place that calls MarketData, DrawMirror and
		/// ChangeCurrentFuture, so changes made by the mouse handlers take effect here.
		/// </summary>
		private void timerHeart_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
            bool fNeedDrawRightInfo = false;

            // A tick that arrives while the previous one is still running is dropped, so
            // MarketData and DrawMirror never run for two ticks at once.
            if (timerRunning == true)
                return;
            timerRunning = true;

			nTimerCount++;
			// Resize handlers only set fResizeEvent, and the layout work happens here on the next
			// tick.
			if(fResizeEvent == true)
			{
				AdjustControlSize();
            }

            TimeSpan ts = dataTime.Subtract(displayTime);
            TimeSpan ts1;
            ts1 = DateTime.Now.Subtract(displayTime);

            // ts is how far dataTime is ahead of the last refresh, and ts1 is how long ago that
            // refresh happened. Example: data 100 ms newer and the last refresh 200 ms ago gives
            // ts = 100 and ts1 = 200 > 150, so the tick refreshes. A negative ts, meaning no data
            // since the refresh, never qualifies. A ts of exactly 0 always qualifies.
            if (ts.TotalMilliseconds == 0 || ts.TotalMilliseconds > 150 || (ts.TotalMilliseconds > 0 && ts1.TotalMilliseconds > 150))
            {
                displayTime = DateTime.Now;
                MarketData();
            }


            if (fNeedDrawMirror != needDrawMirror.NotNeedDraw)
            {
                ts = dataTime.Subtract(displayGraphicTime);

                ts1 = DateTime.Now.Subtract(displayGraphicTime);

                // Same throttle as above but with a 300 ms window against displayGraphicTime.
                // ForceDraw skips the timing test. A redraw also marks the right-hand info for
                // repainting on this tick.
                if (fNeedDrawMirror == needDrawMirror.ForceDraw || ts.TotalMilliseconds == 0 || ts.TotalMilliseconds > 300 || (ts.TotalMilliseconds > 0 && ts1.TotalMilliseconds > 300))
                {
                    displayGraphicTime = DateTime.Now;
                    DrawMirror();
                    fNeedDrawRightInfo = true;
                }
            }

			// nSecondCount advances once for each change of the clock second that a tick observes,
			// so it counts only seconds seen by ticks. Every hint expiry (nMessageEndSecond) is
			// measured against this counter.
			if(nLastSecond != DateTime.Now.Second)
			{
				nLastSecond = DateTime.Now.Second;
				nSecondCount++;
			}

            if (bChangingFuture)
            {
                // The flag is cleared before the change is applied, so a click during
                // ChangeCurrentFuture can queue another change for a later tick.
                bChangingFuture = false;
                // When nSnapShutSec is positive, the second count at the moment of the change is
                // recorded in nLastSecondConnected.
                if (nSnapShutSec > 0)
                    nLastSecondConnected = nSecondCount;
                ChangeCurrentFuture();
                CallChangeTitle();
            }

            // Skipped while WaveControl_Paint is drawing, so the two never draw at the same time.
            if (fPainting == false)
            {
                if (fNeedDrawRightInfo)
                {
                    DrawMessageAndPaint(gThis);
                }
                else if (nTimerCount % nUnitTimerSec == 0)
                {
                    // Without a fresh mirror, a full repaint happens only every nUnitTimerSec
                    // ticks. Example: a 250 ms interval gives nUnitTimerSec = 4, so there is one
                    // repaint per four ticks, about once a second.
                    DrawMessageAndPaint(gThis);
                }
            }

            fNeedDrawRightInfo = false;

            timerRunning = false;
        }

        private void WaveControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            // While the mirror image is being rebuilt the paint request is ignored. fPainting
            // tells the timer tick not to draw during this call.
            if (fDrawingMirror == true)
                return;
            fPainting = true;
            DrawMessageAndPaint(e.Graphics);
            fPainting = false;
        }

        void WaveControl_Resize(object sender, System.EventArgs e)
        {
            // fControlResized asks for a relayout, and fResizeEvent makes the next timer tick call
            // AdjustControlSize.
            fControlResized = true;
            fResizeEvent = true;
        }

        /// <summary>
        /// Hit-tests the pointer against chart regions in a fixed priority order. The first region
        /// hit sets the cursor, stores the pointer position and, with nMessageType 3, shows a hint
        /// that expires 10 counted seconds later. Inside the chart box it switches to crosshair
        /// mode, nMessageType 2.
        /// </summary>
        private void WaveControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int mouseX = e.X;
            int mouseY = e.Y;

            Cursor = Cursors.Default;

            // In price-five mode the drawing is shifted by nPrice5XStart, so the pointer X is
            // moved into the same coordinate space before any region test.
            if (fPrice5Mode)
            {
                mouseX += nPrice5XStart;
            }

            // Any hint showing is expired first (end = now - 1). A region hit below sets a fresh
            // expiry, so the hint disappears as soon as the pointer leaves every region.
            if (nMessageType == 3)
            {
                nMessageEndSecond = nSecondCount - 1;
            }

            // Box edges are inclusive; a point exactly on nBoxLeft + nBoxWidth counts as inside.
            if (mouseX < nBoxLeft || mouseX > nBoxLeft + nBoxWidth ||
                    mouseY < nBoxTop || mouseY > nBoxTop + nBoxHeight)
            {
                if (fMouseInsideBox)
                {
                    // Leaving the box cancels any pending mirror redraw; entering it forces one
                    // (see the else branch).
                    fMouseInsideBox = false;
                    fNeedDrawMirror = needDrawMirror.NotNeedDraw;
                }

                #region 在波浪裡, 但是沒有在圖形上

                if (nSettlementMonth > 0 || fTaiwanStock)
                {
                    // The deal, bid and ask rows exist only for contracts with a settlement month
                    // or for stock mode. Their stored Y bounds are relative to the area under
                    // panelTop, hence the added panelTop.Height.
                    if (mouseX >= nDealLeft && mouseX <= nDealRight && mouseY >= nDealTop + panelTop.Height && mouseY <= nDealBottom + panelTop.Height)
                    {
                        Cursor = Cursors.Hand;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        szShowingMessage = szDealHintMessage;
                        nMessageEndSecond = nSecondCount + 10;
                        goto L0;
                    }
                }
                if (nSettlementMonth > 0 || fTaiwanStock)
                {
                    // Same test as the deal row, against the bid row's vertical bounds.
                    if (mouseX >= nDealLeft && mouseX <= nDealRight && mouseY >= nBuyTop + panelTop.Height && mouseY <= nBuyBottom + panelTop.Height)
                    {
                        Cursor = Cursors.Hand;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        szShowingMessage = szBuyHintMessage;
                        nMessageEndSecond = nSecondCount + 10;
                        goto L0;
                    }
                }
                if (nSettlementMonth > 0 || fTaiwanStock)
                {
                    // Same test as the deal row, against the ask row's vertical bounds.
                    if (mouseX >= nDealLeft && mouseX <= nDealRight && mouseY >= nSellTop + panelTop.Height && mouseY <= nSellBottom + panelTop.Height)
                    {
                        Cursor = Cursors.Hand;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        szShowingMessage = szSellHintMessage;
                        nMessageEndSecond = nSecondCount + 10;
                        goto L0;
                    }
                }
                //現貨指數logo
                if (nSettlementMonth != 0 || nSettlementYear != 0)
                {
                    // Logo hints apply whenever a settlement month or year is set. The spot logo
                    // hint offers the background line, and the futures logo hint below offers to
                    // close it. This matches the fBoundWithSpot toggles in MouseDown.
                    if(mouseX >= nSpotLogoX1 && mouseX <= nSpotLogoX2 && mouseY >= nSpotLogoY1 + panelTop.Height && mouseY <= nSpotLogoY2 + panelTop.Height)
                    {
                        Cursor = Cursors.Hand;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        szShowingMessage = "顯示背景折線";
                        nMessageEndSecond = nSecondCount + 10;
                        goto L0;
                    }
                }

                //期貨logo
                if (nSettlementMonth != 0 || nSettlementYear != 0)
                {
                    if (mouseX >= nFutureLogoX1 && mouseX <= nFutureLogoX2 && mouseY >= nFutureLogoY1 + panelTop.Height && mouseY <= nFutureLogoY2 + panelTop.Height)
                    {
                        Cursor = Cursors.Hand;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        szShowingMessage = "關閉背景折線";
                        nMessageEndSecond = nSecondCount + 10;
                        goto L0;
                    }
                }
                
                #endregion
                //五檔(提示下單)(調整成買賣分開輸入)
                if (GetBest5Priority(mouseX, mouseY) != 0)
                {
                    // A positive priority is a bid level and a negative one an ask level, each
                    // counted from 1. Example: 2 reads nBuyPriceBest[1] and -3 reads
                    // nSellPriceBest[2]. Zero means no level, which the enclosing test already
                    // rules out.
                    int Priority = GetBest5Priority(mouseX, mouseY);
                    int price;
                    if (Priority > 0)
                    {
                        price = nBuyPriceBest[Priority - 1];
                    }
                    else if (Priority < 0)
                    {
                        price = nSellPriceBest[-Priority - 1];
                    }
                    else
                    {
                        return;
                    }

                    // An empty level leaves the previous message, cursor and type as they were and
                    // returns before L0.
                    if (price == CommodityNullValue)
                        return;

                    // iLanguage 1 selects English text; any other value uses the Chinese text.
                    if (iLanguage == 1)
                    {
                        szShowingMessage = "Order : " + FixPointToString(price);
                    }
                    else
                    {
                        szShowingMessage = "以 " + FixPointToString(price) + " 下單";
                    }
                    Cursor = Cursors.Hand;
                    nMouseX = mouseX;
                    nMouseY = mouseY;
                    nMessageType = 3;
                    nMessageEndSecond = nSecondCount + 10;
                }

                //瞬間趨勢
                else if (UWAddition.bHoldTrend != UWAddition.HOLD_TREND_NONE &&
                    mouseX > nStockNameBoxLeft && mouseX < nStockNameBoxLeft + nStockNameWidth &&
                    mouseY > nStockNameBoxTop && mouseY < nStockNameBoxTop + nStockNameBoxHeight)
                {
                    // The hold-trend hint tests its width against nStockNameWidth, while the
                    // warning and abnormal hints below use nStockNameBoxWidth. Its edges are
                    // exclusive.
                    Cursor = Cursors.Default;
                    nMouseX = mouseX;
                    nMouseY = mouseY;
                    nMessageType = 3;
                    if (UWAddition.bHoldTrend == UWAddition.HOLD_TREND_FALL)
                        szShowingMessage = "瞬間趨跌暫緩撮合";
                    if (UWAddition.bHoldTrend == UWAddition.HOLD_TREND_RISE)
                        szShowingMessage = "瞬間趨漲暫緩撮合";
                    nMessageEndSecond = nSecondCount + 10;
                }
                //處置警示(台指)
                else
                {
                    // The warning and disposal flags pick one of several texts. Warning combined
                    // with disposal, disposal alone, and warning alone each have their own
                    // wording, and fTakeAgain takes precedence over fTakeFlexible. With neither
                    // flag set no text is assigned and the old szShowingMessage is kept.
                    if (UWAddition.fWarning || UWAddition.fTake)
                    {
                        if (mouseX > nStockNameBoxLeft && mouseX < nStockNameBoxLeft + nStockNameBoxWidth &&
                            mouseY > nStockNameBoxTop && mouseY < nStockNameBoxTop + nStockNameBoxHeight)
                        {
                            Cursor = Cursors.Default;
                            nMouseX = mouseX;
                            nMouseY = mouseY;
                            nMessageType = 3;
                            if (UWAddition.fWarning)
                            {
                                if (UWAddition.fTake)
                                {
                                    if (UWAddition.fTakeAgain)
                                    {
                                        szShowingMessage = "外框表示交易所注意(警示)並再次處置(延長分盤)";
                                    }
                                    else if (UWAddition.fTakeFlexible)
                                    {
                                        szShowingMessage = "外框表示交易所注意(警示)並彈性處置(督導會報)";
                                    }
                                    else
                                    {
                                        szShowingMessage = "外框表示交易所注意(警示)並處置(分盤)";
                                    }
                                }
                                else
                                {
                                    szShowingMessage = "外框表示交易所通知注意(警示)";
                                }
                            }
                            else
                            {
                                if (UWAddition.fTake)
                                {
                                    if (UWAddition.fTakeAgain)
                                    {
                                        szShowingMessage = "外框表示交易所再次處置(延長分盤)";
                                    }
                                    else if (UWAddition.fTakeFlexible)
                                    {
                                        szShowingMessage = "外框表示交易所彈性處置(督導會報)";
                                    }
                                    else
                                    {
                                        szShowingMessage = "外框表示交易所處置(分盤交易)";
                                    }
                                }
                            }
                            nMessageEndSecond = nSecondCount + 10;
                            goto L0;
                        }
                    }

                    // Reached only when the warning hint did not apply. The abnormal-status hint
                    // uses the same name-box area.
                    if (fTIMAbnormal && mouseX > nStockNameBoxLeft && mouseX < nStockNameBoxLeft + nStockNameBoxWidth &&
                        mouseY > nStockNameBoxTop && mouseY < nStockNameBoxTop + nStockNameBoxHeight)
                    {
                        Cursor = Cursors.Default;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        szShowingMessage = szTIMAbnormalMessage;
                        nMessageEndSecond = nSecondCount + 10;
                    }
                    else if (fRightSideSwitch && !fPrice5Mode && mouseX >= nAppletWidth - nSmallSize && mouseY <= nSmallSize)
                    {
                        // The right-side toggle is the nSmallSize square in the top-right corner
                        // of the applet. The hint states what a click would do, based on the
                        // current fWidthRightSide.
                        Cursor = Cursors.Hand;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        if (fWidthRightSide)
                        {
                            if (iLanguage == 1)
                            {
                                szShowingMessage = "Hide the right side";
                            }
                            else
                            {
                                szShowingMessage = "收起右側資訊";
                            }
                        }
                        else
                        {
                            if (iLanguage == 1)
                            {
                                szShowingMessage = "Show the right side";
                            }
                            else
                            {
                                szShowingMessage = "展開右側資訊";
                            }
                        }
                        nMessageEndSecond = nSecondCount + 10;
                    }
                    else if (fSimplifySwitch && !fTaiwanStock && !fTaiwanIndex && !fTaiwanSort &&
                        mouseX >= nSimplifySwitchLeft && mouseX <= nSimplifySwitchLeft + (nSmallSize + 4) * 2 &&
                        mouseY >= panelTop.Height + nSimplifySwitchTop && mouseY <= panelTop.Height + nSimplifySwitchTop + nSmallSize + 4)
                    {
                        // The simplify switch is two adjacent buttons, each nSmallSize + 4 wide.
                        // Example: nSmallSize 12 gives 16-pixel buttons, where left..left+16 is
                        // the simplified button and the next 16 pixels are the full one. The hint
                        // names the button under the pointer.
                        Cursor = Cursors.Hand;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;

                        if (mouseX <= nSimplifySwitchLeft + (nSmallSize + 4))
                        {
                            if (iLanguage == 1)
                            {
                                szShowingMessage = "Simplified wave";
                            }
                            else
                            {
                                szShowingMessage = "快速補送精簡的先前成交走勢";
                            }
                        }
                        else
                        {
                            if (iLanguage == 1)
                            {
                                szShowingMessage = "Full wave";
                            }
                            else
                            {
                                szShowingMessage = "補送齊全的先前成交走勢";
                            }
                        }
                        nMessageEndSecond = nSecondCount + 10;
                    }
                    //委買賣比
                    else if(mouseX >= nBSTrendLeft && mouseX <= nBSTrendRight && mouseY >= nBSTrendTop && mouseY <= nBSTrendBottom)
                    {
                        // With no ratio text yet, the handler returns before L0, leaving any
                        // crosshair message running.
                        if (szBest5Rate == "")
                            return;

                        Cursor = Cursors.Default;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        // Wording is chosen in order: English first, then price-five mode, then
                        // stock units, then contract units.
                        if (iLanguage == 1)
                        {
                            szShowingMessage = "Bid quantities : Ask quantities";
                        }
                        else if (fPrice5Mode)
                        {
                            szShowingMessage = "委買佔: " + szBest5Rate;
                        }
                        else if (fTaiwanStock)
                        {
                            szShowingMessage = "委買/賣張數比: " + szBest5Rate;
                        }
                        else
                        {
                            szShowingMessage = "委買/賣口數比: " + szBest5Rate;
                        }
                        nMessageEndSecond = nSecondCount + 10;
                    }
                    //內外盤比
                    else if (mouseX >= nBSInOutLeft && mouseX <= nBSInOutRight && mouseY >= nBSInOutTop && mouseY <= nBSInOutBottom)
                    {
                        // Same early return as the bid/ask ratio when no in/out ratio text exists.
                        if (szInOutRate == "")
                            return;

                        Cursor = Cursors.Default;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        if (iLanguage == 1)
                        {
                            szShowingMessage = "In/Out: " + szInOutRate;
                        }
                        else if (fPrice5Mode)
                        {
                            szShowingMessage = "內盤佔: " + szInOutRate;
                        }
                        else if (fTaiwanStock)
                        {
                            szShowingMessage = "內/外盤比: " + szInOutRate;
                        }
                        else
                        {
                            szShowingMessage = "內/外盤比: " + szInOutRate;
                        }
                        nMessageEndSecond = nSecondCount + 10;
                    }
                    //查詢 衍生價(日)
                    else if (qbMain.CommodityType == QuotationBoard.enumCommodityType.Future
                        && mouseX >= nBS_QueryDayDerived_Left && mouseX <= nBS_QueryDayDerived_Right
                        && mouseY >= nBS_QueryDayDerived_Top && mouseY <= nBS_QueryDayDerived_Bottom
                    )
                    {
                        // This region is active only when the main board's commodity type is
                        // Future. The click handler opens the derived-price query from here.
                        Cursor = Cursors.Hand;
                        nMouseX = mouseX;
                        nMouseY = mouseY;
                        nMessageType = 3;
                        if (iLanguage == 1)
                        {
                            szShowingMessage = "Query Derived BidAsk(Day)";
                        }
                        else
                        {
                            szShowingMessage = "查詢當日衍生價 ";
                        }
                        nMessageEndSecond = nSecondCount + 10;
                    }
                    else
                    {
                        // No region matched, so the hint set by an earlier move is expired
                        // immediately.
                        Cursor = Cursors.Default;
                        if (nMessageType == 3)
                        {
                            nMessageEndSecond = nSecondCount - 1;
                        }
                    }
                }
            // Every region hit arrives here. A crosshair message (type 2) still running from
            // inside the box is ended, since the pointer is now outside the box.
            L0:
                if (nMessageType == 2)
                {
                    nMessageEndSecond = nSecondCount - 1;
                }

            }
            else
            {
                // Only the first move into the box forces a mirror redraw, so moves within the box
                // do not request one each time.
                if (fMouseInsideBox == false)
                {
                    fMouseInsideBox = true;
                    fNeedDrawMirror = needDrawMirror.ForceDraw;
                }
                Cursor = Cursors.Cross;
                nMouseX = mouseX;
                nMouseY = mouseY;
                nMessageType = 2;
                // Crosshair mode lasts 10800 counted seconds; the exit paths (leaving the box,
                // MouseLeave) end it explicitly.
                nMessageEndSecond = nSecondCount + 10800;
            }
        }
        
        private void WaveControl_MouseLeave(object sender, System.EventArgs e)
        {
            Cursor = Cursors.Default;
            // Only the crosshair message is ended here; a hint of type 3 runs until its own
            // expiry.
            if (nMessageType == 2)
            {
                nMessageEndSecond = nSecondCount - 1;
            }
        }
        
        private void panelTop_MouseEnter(object sender, System.EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void panelRight_MouseEnter(object sender, System.EventArgs e)
        {
            Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// Uses the same regions as MouseMove but acts on them. Price rows and five-level prices
        /// raise BestFiveOrder with a side and price, switches flip display flags, and the
        /// derived-price region opens a query. L0 then handles the message state.
        /// </summary>
        private void WaveControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int mouseX = e.X;
            int mouseY = e.Y;
            float curPrice = (float)0;
            if (fPrice5Mode)
            {
                mouseX += nPrice5XStart;
            }
            #region 在波浪裡, 但是沒有在圖形上
            // Clicking the deal row orders on the buy side at the last deal price, nLastDeal.
            if (nSettlementMonth > 0 || fTaiwanStock)
            {
                if (mouseX >= nDealLeft && mouseX <= nDealRight && mouseY >= nDealTop + panelTop.Height && mouseY <= nDealBottom + panelTop.Height)
                {
                    int price;
                    string BS = "B";
                    //掛外面價格
                    price = nLastDeal;

                    QuotationBoard tqb = qbMain.Clone();
                    // Stored prices are scaled integers. Example: price 1234500 with bFixPoint 2
                    // gives 12345.00, which FixPointToStringPrice formats with bDenominator into
                    // OrderPrice on the cloned board passed to the event.
                    curPrice = (float)(price / Math.Pow(10, bFixPoint));
                    tqb.OrderPrice = Display.FixPointToStringPrice(curPrice, bFixPoint, bDenominator);
                    BestFiveUI1_OrderEvent(tqb, BS, 0);
                    goto L0;
                }
            }
            #endregion
            if (nSettlementMonth > 0 || fTaiwanStock)
            {
                // Clicking the bid row sells at the best bid, level 0.
                if (mouseX >= nDealLeft && mouseX <= nDealRight && mouseY >= nBuyTop + panelTop.Height && mouseY <= nBuyBottom + panelTop.Height)
                {
                    int price;
                    string BS = "S";
                    price = nBuyPriceBest[0];
                    QuotationBoard tqb = qbMain.Clone();
                    curPrice = (float)(price / Math.Pow(10, bFixPoint));
                    tqb.OrderPrice = Display.FixPointToStringPrice(curPrice, bFixPoint, bDenominator);
                    BestFiveUI1_OrderEvent(tqb, BS, 0);
                    goto L0;
                }
            }
            if (nSettlementMonth > 0 || fTaiwanStock)
            {
                // Clicking the ask row buys at the best ask, level 0.
                if (mouseX >= nDealLeft && mouseX <= nDealRight && mouseY >= nSellTop + panelTop.Height && mouseY <= nSellBottom + panelTop.Height)
                {
                    int price;
                    string BS = "B";
                    price = nSellPriceBest[0];
                    QuotationBoard tqb = qbMain.Clone();
                    curPrice = (float)(price / Math.Pow(10, bFixPoint));
                    tqb.OrderPrice = Display.FixPointToStringPrice(curPrice, bFixPoint, bDenominator);
                    BestFiveUI1_OrderEvent(tqb, BS, 0);
                    goto L0;
                }
            }
            //五檔
            if (GetBest5Priority(mouseX, mouseY) != 0)
            {
                // Side follows from the level clicked. The best bid (1) sells into it and the best
                // ask (-1) buys into it. Deeper bid levels buy and deeper ask levels sell, since
                // those would rest in the book at that price.
                int Priority = GetBest5Priority(mouseX, mouseY);
                int price;
                string BS = "";
                if (Priority > 0)
                {
                    if (Priority == 1)
                    {
                        BS = "S";
                    }
                    else
                    {
                        BS = "B";
                    }
                    price = nBuyPriceBest[Priority - 1];
                }
                else
                {
                    if (Priority == -1)
                    {
                        BS = "B";
                    }
                    else
                    {
                        BS = "S";
                    }
                    Priority = -Priority;
                    price = nSellPriceBest[Priority - 1];
                }

                QuotationBoard tqb = qbMain.Clone();
                curPrice = (float)(price / Math.Pow(10, bFixPoint));
                tqb.OrderPrice = Display.FixPointToStringPrice(curPrice, bFixPoint, bDenominator);
                BestFiveUI1_OrderEvent(tqb, BS, 0);
            }
            else if (fRightSideSwitch && !fPrice5Mode && mouseX >= nAppletWidth - nSmallSize && mouseY <= nSmallSize)
            {
                // Flips the right-side panel and forces a redraw; the resulting layout is handled
                // by the drawing code.
                fWidthRightSide = !fWidthRightSide;
                fNeedDrawMirror = needDrawMirror.ForceDraw;
            }
            else if (fSimplifySwitch && !fTaiwanStock && !fTaiwanIndex && !fTaiwanSort &&
                mouseX >= nSimplifySwitchLeft && mouseX <= nSimplifySwitchLeft + (nSmallSize + 4) * 2 &&
                mouseY >= panelTop.Height + nSimplifySwitchTop && mouseY <= panelTop.Height + nSimplifySwitchTop + nSmallSize + 4)
            {
                // The left button turns simplify on and the right one turns it off. Clicking the
                // button that is already active changes nothing and queues no reload.
                bool fPreSimplifyDeal = fSimplifyDeal;
                if (fSimplifyDeal == false && mouseX <= nSimplifySwitchLeft + (nSmallSize + 4))
                {
                    fSimplifyDeal = true;
                }
                else if (fSimplifyDeal == true && mouseX > nSimplifySwitchLeft + (nSmallSize + 4))
                {
                    fSimplifyDeal = false;
                }

                if (fPreSimplifyDeal != fSimplifyDeal)
                {
                    // A real change snapshots the current commodity identity into the szChanging
                    // fields and sets bChangingFuture. The next timer tick reloads the same
                    // commodity with the new simplify setting.
                    szChangingExchangeID = szExchangeID;
                    szChangingCommodityID = szCommodityID;
                    szChangingOption = szOption;
                    szChangingSettlementYear = "" + nSettlementYear;
                    szChangingSettlementMonth = "" + nSettlementMonth;
                    // nStrikePrice stays stored times 10000, as ChangeFuture hands it on.
                    szChangingStrikePrice = "" + nStrikePrice;
                    szChangingDisplayCode = szDisplayCode;
                    szChangingFutureName = szFutureName;
                    bChangingFuture = true;
                    fNeedDrawMirror = needDrawMirror.ForceDraw;
                }
            }
            else if (qbMain.CommodityType == QuotationBoard.enumCommodityType.Future
                && mouseX >= nBS_QueryDayDerived_Left && mouseX <= nBS_QueryDayDerived_Right 
                && mouseY >= nBS_QueryDayDerived_Top && mouseY <= nBS_QueryDayDerived_Bottom
            )
            {

                // Builds the derived-price query: the login key, query type, then the escaped
                // exchange, commodity and option codes, plus settlement year and month. Null codes
                // become empty strings before escaping.
                string status_url = "http://" + DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_DOMAIN;
                status_url += ("/futurequote/stock/QueryDerivedPrice.asp?");

                status_url += "UK=" + ClientLogin.CurrentClientLogin.xmlUK;
                status_url += ("&queryType=D");    // "D" = 系統將帶出 「當日衍生價（一次5筆）」
                status_url += ("&ExchangeID=" + Uri.EscapeDataString(szExchangeID ?? ""));
                status_url += ("&CommodityID=" + Uri.EscapeDataString(szCommodityID ?? ""));
                status_url += "&SettlementY=" + nSettlementYear;
                status_url += "&SettlementM=" + nSettlementMonth;
                // Scales the stored strike back down. Example: 185000000 / 10000 sends 18500.
                status_url += "&StrikePrice=" + (nStrikePrice / 10000f);
                status_url += ("&Options=" + Uri.EscapeDataString(szOption ?? ""));
                // Opens the query in an external browser process rather than inside the control.
                System.Diagnostics.Process.Start("IEXPLORE.EXE", status_url);
            }
            else
            {
                #region 在波浪裡, 但是沒有在圖形上
                //現貨指數 台股加權指數 !fBoundWithSpot時要開啟現貨指數
                if (nSettlementMonth != 0 || nSettlementYear != 0)
                {
                    // Clicking the spot logo binds the background line to the spot index. Clicking
                    // the futures logo below unbinds it. Both force a redraw.
                    if (mouseX >= nSpotLogoX1 && mouseX <= nSpotLogoX2 && mouseY >= nSpotLogoY1 + panelTop.Height && mouseY <= nSpotLogoY2 + panelTop.Height)
                    {
                        fBoundWithSpot = true;
                        fNeedDrawMirror = needDrawMirror.ForceDraw;
                        goto L0;
                    }
                }

                //期貨logo
                if (nSettlementMonth != 0 || nSettlementYear != 0)
                {
                    if (mouseX >= nFutureLogoX1 && mouseX <= nFutureLogoX2 && mouseY >= nFutureLogoY1 + panelTop.Height && mouseY <= nFutureLogoY2 + panelTop.Height)
                    {
                        fBoundWithSpot = false;
                        fNeedDrawMirror = needDrawMirror.ForceDraw;
                        goto L0;
                    }
                }
                #endregion
            }

        L0:
            if (nMessageEndSecond > nSecondCount)
            {
                // A click while a hint or crosshair message is still running only dismisses it,
                // with end set to 0. No new crosshair starts on that click.
                nMessageEndSecond = 0;
                return;
            }

            // With no message running, a click inside the chart box shows a crosshair message for
            // 10 counted seconds.
            if (mouseX >= nBoxLeft && mouseX <= nBoxLeft + nBoxWidth &&
                mouseY >= nBoxTop && mouseY <= nBoxTop + nBoxHeight)
            {
                nMessageType = 2;
                nMessageEndSecond = nSecondCount + 10;
            }
        }
        #endregion
        
        
        #region DEBUG
            
        /// <summary>
        /// Forces the right-side panel open and lays the control out again immediately.
        /// </summary>
        private void DefaultPrice5(object sender, System.EventArgs e)
        {
            fWidthRightSide = true;
            fControlResized = true;
            AdjustControlSize();
        }
        
        private void panelRight_Paint(object sender, PaintEventArgs e)
        {
            // Fills a fixed 200 x 80 black area and draws the current time in 12-hour "hh:mm:ss"
            // form in yellow.
            e.Graphics.FillRectangle(Brushes.Black, new Rectangle(0, 0, 200, 80));
            e.Graphics.DrawString(DateTime.Now.ToString("hh:mm:ss"), fontPlain, Brushes.Yellow, 10, 10);
        }
        private void buttonPrice5_Click(object sender, System.EventArgs e)
        {
            // Layout is suspended while the right-side flag flips and sizes are adjusted, so the
            // layout runs once at ResumeLayout.
            this.SuspendLayout();
            fWidthRightSide = !fWidthRightSide;
            fControlResized = true;
            AdjustControlSize();
            this.ResumeLayout();
        }
        /// <summary>
        /// 更改了顏色之後，要讓這個Control重載顏色
        /// </summary>
        public void SetupColor()
        {
            //有更換顏色
            if (ReloadColor == false)
            {
                // The first call sets ReloadColor and forces a mirror redraw, while later calls
                // only recopy the palette. Colors are copied into fields, and where a field is
                // assigned twice the later assignment stands: colorFall ends as DownText and
                // colorRise as UpText.
                ReloadColor = true;
                fNeedDrawMirror = needDrawMirror.ForceDraw;
            }

            try
            {
                colorForeground = Colors.wave_colorForeground;
                colorBackground = Colors.wave_colorBackground;
                colorGradient = Colors.wave_colorGradient;
                colorLabel = Colors.wave_colorLabel;
                colorLabel2 = Colors.wave_colorLabel2;
                colorFrame = Colors.wave_colorFrame;
                colorFrame2 = Colors.wave_colorFrame2;
                colorFrame3 = Colors.wave_colorFrame3;
                colorParLine = Colors.wave_colorParLine;
                colorRiseCurve = Colors.wave_colorRiseCurve;
                colorFallCurve = Colors.wave_colorFallCurve;
                colorRise = Colors.wave_colorRise;
                colorFall = Colors.wave_colorParLine;
                colorVolume = Colors.wave_colorVolume;
                colorFall = Colors.DownText;
                colorRise = Colors.UpText;
                colorPar = Colors.EqualText;
                colorCompany = Colors.wave_colorcompany;
                colorRowBackground = Colors.wave_colorRowBackground;
                colorCurveBoxBackground = Colors.wave_colorCurveBoxBackground;
                colorVolBarBoxBackground = Colors.wave_colorVolBarBoxBackground;
                colorSpotCurve = Colors.wave_colorParLine;

                //控制條
                ControlTitleComboBoxFore = Colors.ControlTitleComboBoxFore;
                // The control-bar checkboxes take the combo-box background colour as their text
                // colour, over the wave background.
                ControlTitleComboBoxBack = Colors.ControlTitleComboBoxBack;
                checkBox_Link.ForeColor = ControlTitleComboBoxBack;
                checkBox_Link.BackColor = Colors.wave_colorBackground;
                checkBox1.ForeColor = ControlTitleComboBoxBack;
                checkBox1.BackColor = Colors.wave_colorBackground;
                panelTop.BackColor = Colors.wave_colorBackground;
                button_selectCommodity.ForeColor = Colors.ControlTitleLabelFore;
                button_selectCommodity.BackColor = ControlTitleComboBoxBack;

                // FGColorSet runs after every colour field is set, so it sees the new palette.
                FGColorSet();

                // Set after FGColorSet, so colorFrame3 ends equal to the background rather than
                // wave_colorFrame3.
                colorFrame3 = colorBackground;
            } // try
            catch (Exception e)
            {
                // Any exception is logged and not rethrown, which leaves the fields assigned
                // before the failure in place.
                EventLogs.WriteErrorLog("重新載入顏色 : " + e.ToString());
            }

        }
        private void LoadColorDefine()
        {
        }
        private void button1_Click(object sender, System.EventArgs e)
        {
            Debugs fb = new Debugs();
            // Restores a debug log through the Debugs helper.
            fb.RestoreLog();
        }

        #endregion
        #region 載入，則重繪
        private void WaveControl_Load(object sender, System.EventArgs e)
        {
            // Draws the mirror once, selects qbMain through ChangeFuture, and only then starts the
            // heartbeat timer.
            DrawMirror();
            ChangeFuture(qbMain);
            timerHeart.Enabled = true;
            // Ticks per second. Example: a 100 ms interval gives 10, so the timer repaints every
            // 10 ticks when no mirror redraw occurs.
            nUnitTimerSec = (int)(1000 / timerHeart.Interval);
        }
        #endregion
        private void button2_Click(object sender, System.EventArgs e)
        {
            System.Collections.ArrayList al = new System.Collections.ArrayList();

            // Writes each deal as "time,price,quantity" using the raw stored integers, one line
            // per node, through the Debugs log writer.
            foreach (DEAL_NODE dn in alDealList)
            {
                string sdeal;
                sdeal = (dn.nTime).ToString()
                    + "," + (dn.nPrice).ToString()
                    + "," + (dn.nQuantity).ToString()
                    ;
                al.Add(sdeal);
            }
            Debugs fb = new Debugs();
            fb.WriteLog(al);

        }
        private void Query_DerivedPriceDay_Click()
        {
        }

        private void CallChangeTitle()
        {
            // Raises ChangeTitle with the main board's name and this control's Tag, and only when
            // a handler is attached.
            if (this.ChangeTitle != null)
            {
                ChangeTitle(this.qbMain.Name, this.Tag);
            }
        }

        private void splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Unlike the resize handlers, a splitter move relays out immediately instead of
            // waiting for a timer tick.
            this.fControlResized = true;
            AdjustControlSize();
        }

        /// <summary>
        /// 五檔，處理下單
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="index"></param>
        private void BestFiveUI1_OrderEvent(Object qb, string Name, int index)
        {
            // Forwards the order request to BestFiveOrder subscribers; with none attached, the
            // click has no effect.
            if (BestFiveOrder != null)
                BestFiveOrder(qb, Name, index);
        }

        private void WaveControl_SizeChanged(object sender, System.EventArgs e)
        {
            // Same deferral as WaveControl_Resize: flags only, with the layout done on the next
            // tick.
            this.fControlResized = true;
            this.fResizeEvent = true;
        }

        private void WaveControl_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void toolTipHint_Popup(object sender, System.Windows.Forms.PopupEventArgs e)
        {

        }
        private static byte mLeadingCode = 0x1c;

        private void button4_Click(object sender, EventArgs e)
        {
            FutureKey fkey;
            QuotationBoard qb = new QuotationBoard();
            // Starts the picker from the current board's key when one exists, otherwise from a
            // fixed default key.
            if (qbMain != null && qbMain.fKey != null)
                fkey = (FutureKey)qbMain.fKey;
            else
                fkey = new FutureKey("TIM", "FITX", "N", "9", "5", "0");
            this.prod.SetID("2");
            this.prod.ChangKey(fkey);
            this.prod.ShowDialog();
            // On OK, the chosen key goes into a new QuotationBoard, which ChangeFuture then
            // selects. On any other result nothing changes.
            if (prod.DiaResult == DialogResult.OK)
            {
                //資料暫存庫,新增主機未有之資料
                qb.AddFutureKey((FutureKey)prod.fkey);
                ChangeFuture(qb);
            }

        }

        private void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {
           
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Checked hides the three side grids and the bid and ask columns of _flex2, and docks
            // panel1 to fill the space. Unchecked restores them and docks panel1 to the right.
            if ( checkBox1.Checked == true)
            {
                _flex.Visible = false;
                _flex1.Visible = false;
                _flex3.Visible = false;
                _flex2.Cols[1].Visible = false;
                _flex2.Cols[2].Visible = false;

                panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            else if (checkBox1.Checked == false)
            {
                _flex.Visible = true;
                _flex1.Visible = true;
                _flex3.Visible = true;
                _flex2.Cols[1].Visible = true;
                _flex2.Cols[2].Visible = true;

                panel1.Dock = System.Windows.Forms.DockStyle.Right;
            }
            // Both the control and the right-hand info area are laid out again after either
            // visibility change.
            AdjustControlSize();
            AdjustRightInfoSize();
        }

    }

}
/// <summary>
/// Holds one price level with its volume, both as plain integers.
/// </summary>
class PRICE_NODE
{
    public int nPrice;
    public int nVolume;
}
/// <summary>
/// Holds one deal record with bid, ask and open/high/low prices. button2_Click reads nTime, nPrice
/// and nQuantity from each node in alDealList.
/// </summary>
public class DEAL_NODE
{
    public int nTime;
    public int nPrice;
    public int nQuantity;
    public int nBuyPrice;
    public int nBuyQuantity;
    public int nSellPrice;
    public int nSellQuantity;
    public byte bSerial;
    public int nOpenPrice;
    public int nHighPrice;
    public int nLowPrice;
}
