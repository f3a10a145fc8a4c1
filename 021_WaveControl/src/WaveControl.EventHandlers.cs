/*
 * Turns timer, paint, resize, mouse and button events into changes of shared state, and a periodic
 * heartbeat acts on that state. Most handlers only set flags such as fNeedDrawMirror,
 * fResizeEvent, fControlResized and bChangingFuture. timerHeart_Elapsed then rebuilds the
 * off-screen image, resizes the layout or reloads the contract. Hover hints and crosshair readouts
 * use nMessageType, szShowingMessage and nMessageEndSecond, and they expire against nSecondCount,
 * which the timer advances. Clicks on the same hit areas build an order from qbMain.Clone() and
 * raise OrderEvent, toggle display options, or open a query page. Load draws once, loads the
 * contract, then starts the timer.
 */
namespace WaveControl
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Resources;
    using System.Timers;
    using System.Windows.Forms;
    using Jalnotec.Client;
    using Jalnotec.Common;
    using Jalnotec.Messages;
    using Jalnotec.Stocks;
    using Jalnotec.UI;

    public partial class WaveControl : WaveChartBase
    {
        public delegate void ChangeFormTitle(string title, object tag);
        /// <summary>
        /// Shape of OrderEvent as raised by BestFiveUI1_OrderEvent: a board with OrderPrice set, a
        /// side string of "B" or "S", and an index that every call in this class passes as 0.
        /// </summary>
        public delegate void BestFiveOrderHandler(object qb, string Name, int index);
        public delegate void DataArrivalHandler(byte bTYPE1, byte bTYPE2);

        static int EXTRA_MINUTES = 10;
        static byte mLeadingCode = 28;

        /// <summary>
        /// Holds one time and value pair; it has no behaviour beyond the constructor.
        /// </summary>
        private class CapitalAccount
        {
            public DateTime time;
            public double value;

            public CapitalAccount(DateTime Time, double Value)
            {
                time = Time;
                value = Value;
            }
        }

        /// <summary>
        /// Runs on each heartbeat. If an earlier tick is still running, the timerRunning guard
        /// drops this tick instead of queuing it, so the steps below never overlap with themselves.
        /// </summary>
        private void timerHeart_Elapsed(object sender, ElapsedEventArgs e)
        {
            bool isPaint = false;
            if (timerRunning)
                return;

            // Set before the try block so the finally clause clears it even when a drawing or
            // resize step throws; otherwise every later tick would return at once.
            timerRunning = true;
            try
            {
            // Counts ticks; taken modulo nUnitTimerSec below, it produces the roughly
            // once-per-second repaint when nothing else asked for one.
            nTimerCount++;

            // Both the Resize and SizeChanged handlers raise this flag; this method does not clear
            // it.
            if (fResizeEvent)  // 因 AdjustControlSize() 中的 this.controlParent.Text 需要在主執行緒
                AdjustControlSize();

            // A value of zero means no redraw is wanted; NeedDraw is throttled below, and
            // ForceDraw always redraws.
            if (0 != (int)fNeedDrawMirror)
            {
                TimeSpan span = dataTime - displayGraphicTime;  // 有傳來的資料時，立即顯示圖形
                TimeSpan temp;
                temp = DateTime.Now - displayGraphicTime;   // 沒有資料時，固定時間顯示
                // 資料來到
                if (fNeedDrawMirror == needDrawMirror.ForceDraw || span.TotalMilliseconds == 0 || span.TotalMilliseconds > 200 ||
                    (span.TotalMilliseconds > 0 && temp.TotalMilliseconds > 200))
                {
                    // The stamp is taken before DrawMirror, so the next 200 ms window counts from
                    // the start of this draw.
                    displayGraphicTime = DateTime.Now;
                    DrawMirror();
                    isPaint = true;
                }
            }

            // nSecondCount rises once per change of the wall-clock second, not once per tick. If
            // ticks skip from :05 to :07, it still rises by only one, and message lifetimes
            // stretch to match.
            if (nLastSecond != DateTime.Now.Second)
            {
                nLastSecond = DateTime.Now.Second;
                nSecondCount++;
            }

            if (bChangingFuture)     // 所有要換期貨的地方，都要在此執行，不然畫圖不會統一
            {
                // The flag is cleared first; a new contract switch requested while
                // ChangeCurrentFuture runs is then kept for the next tick rather than lost.
                bChangingFuture = false;

                // 快照中斷時間重作
                if (nSnapShutSec > 0)
                    nLastSecondConnected = nSecondCount;

                ChangeCurrentFuture();
                CallChangeTitle();
            }

            if (!fPainting)  // 不是 WM_PAINT 造成的 OnPaint , 就要觸發 WM_PAINT 
            {
                // After a fresh mirror draw, the image is pushed at once; otherwise it is
                // refreshed every nUnitTimerSec ticks. With a 250 ms interval that is every 4
                // ticks.
                if (isPaint)
                    DrawMessageAndPaint(gThis);
                else if (0 == nTimerCount % nUnitTimerSec)
                    DrawMessageAndPaint(gThis);
            }
            isPaint = false;
            }
            finally
            {
                timerRunning = false;
            }
        }

        /// <summary>
        /// Skips painting while the mirror image is being built. fPainting tells the timer that a
        /// real paint is underway, so it does not paint a second time through gThis.
        /// </summary>
        private void WaveControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (fDrawingMirror) return;

            fPainting = true;
            DrawMessageAndPaint(e.Graphics);
            fPainting = false;
        }

        /// <summary>
        /// 蓋板面積改變事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaveControl_Resize(object sender, System.EventArgs e)
        {
            // Only flags are set here; the actual layout work waits for the next timer tick.
            fControlResized = true;
            fResizeEvent = true;
        }

        /// <summary>
        /// 滑鼠移動事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaveControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            // In five-price mode the view is scrolled, so x is shifted into layout coordinates;
            // MouseDown applies the same shift so hover and click agree.
            if (fPrice5Mode)
                x += nPrice5XStart;

            // Any move ends a showing hint right away by moving its end into the past; the
            // branches below revive it if the pointer is still over a hint area.
            if (nMessageType == 3)
                nMessageEndSecond = nSecondCount - 1;

            // 不在圖形範圍內
            if (x < nBoxLeft || x > nBoxLeft + nBoxWidth ||
                y < nBoxTop || y > nBoxTop + nBoxHeight)
            {
                // The crosshair is drawn only once when the pointer leaves the box: NeedDraw
                // requests a throttled redraw to erase it.
                if (fMouseInsideBox)
                {
                    fMouseInsideBox = false;
                    fNeedDrawMirror = needDrawMirror.NeedDraw;
                }

                int nPriority;
                // 渉及鈕提示訊息
                if ((nSettlementMonth > 0 || fTaiwanStock) &&
                    x >= nDealLeft && x <= nDealRight && y >= nDealTop + panelTop.Height && y <= nDealBottom + panelTop.Height)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    szShowingMessage = szDealHintMessage;
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 委買委賣鈕提示訊息
                else if ((nSettlementMonth > 0 || fTaiwanStock) &&
                    x >= nDealLeft && x <= nDealRight && y >= nBuyTop + panelTop.Height && y <= nBuyBottom + panelTop.Height)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    szShowingMessage = szBuyHintMessage;
                    nMessageEndSecond = nSecondCount + 10;
                }
                else if ((nSettlementMonth > 0 || fTaiwanStock) &&
                    x >= nDealLeft && x <= nDealRight && y >= nSellTop + panelTop.Height && y <= nSellBottom + panelTop.Height)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    szShowingMessage = szSellHintMessage;
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 指數背景折線 Logo，為了可以順利點下背景折線 Logo，所以放前面。
                else if ((nSettlementMonth != 0 || nSettlementYear != 0) &&
                    x >= nSpotLogoX1 && x <= nSpotLogoX2 && y >= nSpotLogoY1 + panelTop.Height && y <= nSpotLogoY2 + panelTop.Height)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    szShowingMessage = "顯示背景折線";
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 關 指數背景折線 Logo
                else if ((nSettlementMonth != 0 || nSettlementYear != 0) &&
                    x >= nFutureLogoX1 && x <= nFutureLogoX2 && y >= nFutureLogoY1 + panelTop.Height && y <= nFutureLogoY2 + panelTop.Height)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    szShowingMessage = "關閉背景折線";
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 五檔鈕提示訊息
                else if ((nPriority = GetBest5Priority(x, y)) != (int)mouseOnBest5.NoBest5Price)
                {
                    int nPrice;
                    if (nPriority > 0)            // 買價Mouse按在五檔買價上
                        nPrice = nBuyPriceBest[nPriority - 1];
                    else if (nPriority < 0)        // 賣價Mouse按在五檔買價上
                        nPrice = nSellPriceBest[-nPriority - 1];
                    else
                        return;

                    // An empty price level gets no hint, and the rest of the handler is skipped.
                    if (nPrice == CommodityNullValue)
                        return;

                    if (iLanguage == (int)CULTURE_ID.ENGLISH_US)
                    {
                        szShowingMessage = "Order : " + FixPointToString(nPrice);
                    }
                    else
                    {
                        szShowingMessage = "以 " + FixPointToString(nPrice) + " 下單";
                    }
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 瞬間趨跌暫緩撮合(暫緩撮合-盤中瞬間價格穩定措施)
                else if (UWAddition.bHoldTrend != UWAddition.HOLD_TREND_NONE &&
                         x > nStockNameBoxLeft && x < nStockNameBoxLeft + nStockNameWidth && y > nStockNameBoxTop && y < nStockNameBoxTop + nStockNameBoxHeight)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;

                    // Only the fall and rise values set text. Any other non-none value keeps
                    // whatever text was already in szShowingMessage.
                    if (UWAddition.bHoldTrend == UWAddition.HOLD_TREND_FALL)
                        szShowingMessage = "瞬間趨跌暫緩撮合";

                    if (UWAddition.bHoldTrend == UWAddition.HOLD_TREND_RISE)
                        szShowingMessage = "瞬間趨漲暫緩撮合";

                    nMessageEndSecond = nSecondCount + 10;
                }
                // 外框表示xxxx交易所處置
                else if ((UWAddition.fWarning || UWAddition.fTake) &&
                         x > nStockNameBoxLeft && x < nStockNameBoxLeft + nStockNameBoxWidth && y > nStockNameBoxTop && y < nStockNameBoxTop + nStockNameBoxHeight)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;

                    // The nesting picks one of six texts. With both fTakeAgain and fTakeFlexible
                    // set, the "again" text wins because it is tested first.
                    if (UWAddition.fWarning)
                        if (UWAddition.fTake)
                            if (UWAddition.fTakeAgain)
                                szShowingMessage = "外框表示交易所注意(警示)並再次處置(延長分盤)";
                            else if (UWAddition.fTakeFlexible)
                                szShowingMessage = "外框表示交易所注意(警示)並彈性處置(督導會報)";
                            else
                                szShowingMessage = "外框表示交易所注意(警示)並處置(分盤)";
                        else
                            szShowingMessage = "外框表示交易所通知注意(警示)";
                    else
                        if (UWAddition.fTake)
                            if (UWAddition.fTakeAgain)
                                szShowingMessage = "外框表示交易所再次處置(延長分盤)";
                            else if (UWAddition.fTakeFlexible)
                                szShowingMessage = "外框表示交易所彈性處置(督導會報)";
                            else
                                szShowingMessage = "外框表示交易所處置(分盤交易)";
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 印出揭示此商品於管制價格穩定措施之揭示期間中
                else if (fTIMAbnormal && x > nStockNameBoxLeft && x < nStockNameBoxLeft + nStockNameBoxWidth && y > nStockNameBoxTop && y < nStockNameBoxTop + nStockNameBoxHeight)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    szShowingMessage = szTIMAbnormalMessage;
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 開或關右側資訊鈕提示訊息
                else if (fRightSideSwitch && !fPrice5Mode && x >= nAppletWidth - nSmallSize && y <= nSmallSize)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    if (fWidthRightSide)
                        if (iLanguage == (int)CULTURE_ID.ENGLISH_US)
                            szShowingMessage = "Hide the right side";
                        else
                            szShowingMessage = "收起右側資訊";
                    else
                        if (iLanguage == (int)CULTURE_ID.ENGLISH_US)
                            szShowingMessage = "Show the right side";
                    else
                        szShowingMessage = "展開右側資訊";
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 開或關精簡模式鈕提示訊息(左上方)
                else if (fSimplifySwitch && !fTaiwanStock && !fTaiwanIndex && !fTaiwanSort &&
                         x >= nSimplifySwitchLeft && x <= nSimplifySwitchLeft + (nSmallSize + 4) * 2 && y >= panelTop.Height + nSimplifySwitchTop && y <= panelTop.Height + nSimplifySwitchTop + nSmallSize + 4)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    // The switch is two squares, each nSmallSize+4 wide. Example: left 100, size
                    // 12 gives x 100–116 for simplified and 117–132 for full.
                    if (x <= nSimplifySwitchLeft + (nSmallSize + 4))
                        if (iLanguage == (int)CULTURE_ID.ENGLISH_US)
                            szShowingMessage = "Simplified wave";
                        else
                            szShowingMessage = "快速補送精簡的先前成交走勢";
                    else
                        if (iLanguage == (int)CULTURE_ID.ENGLISH_US)
                            szShowingMessage = "Full wave";
                        else
                            szShowingMessage = "補送齊全的先前成交走勢";

                    nMessageEndSecond = nSecondCount + 10;
                }
                // 委買委賣比提示訊息
                else if (x >= nBSTrendLeft && x <= nBSTrendRight && y >= nBSTrendTop && y <= nBSTrendBottom)
                {
                    // With no ratio to show, the handler returns, leaving the hint ended by the
                    // earlier step and the cursor at its default.
                    if (szBest5Rate == "")
                        return;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    if (iLanguage == (int)CULTURE_ID.ENGLISH_US)
                        szShowingMessage = "Bid quantities : Ask quantities";
                    else
                        if (fPrice5Mode)      // 指數五檔
                            szShowingMessage = "委買佔: " + szBest5Rate;
                        else if (fTaiwanStock)
                            szShowingMessage = "委買/賣張數比: " + szBest5Rate;
                        else
                            szShowingMessage = "委買/賣口數比: " + szBest5Rate;
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 內外盤比提示訊息
                else if (x >= nBSInOutLeft && x <= nBSInOutRight && y >= nBSInOutTop && y <= nBSInOutBottom)
                {
                    if (szInOutRate == "")
                        return;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    if (iLanguage == (int)CULTURE_ID.ENGLISH_US)
                        szShowingMessage = "In/Out: " + szInOutRate;
                    else
                        if (fPrice5Mode)        // 指數五檔
                            szShowingMessage = "內盤佔: " + szInOutRate;
                        else if (fTaiwanStock)
                            szShowingMessage = "內/外盤比: " + szInOutRate;
                        else
                            szShowingMessage = "內/外盤比: " + szInOutRate;
                    nMessageEndSecond = nSecondCount + 10;
                }
                // 查詢當日衍生價
                else if (qbMain.CommodityType == QuotationBoard.enumCommodityType.CT_Option &&
                    x >= nBS_QueryDayDerived_Left && x <= nBS_QueryDayDerived_Right && y >= nBS_QueryDayDerived_Top && y <= nBS_QueryDayDerived_Bottom)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                    nMouseX = x;
                    nMouseY = y;
                    nMessageType = 3;
                    if (iLanguage == (int)CULTURE_ID.ENGLISH_US)
                        szShowingMessage = "Query Derived BidAsk(Day)";
                    else
                        szShowingMessage = "查詢當日衍生價 ";
                    nMessageEndSecond = nSecondCount + 10;
                }
                else
                {
                    // No area matched, so any hint still showing ends.
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    if (nMessageType == 3)
                        nMessageEndSecond = nSecondCount - 1;
                }

                // Outside the box, the crosshair readout always ends.
                if (nMessageType == 2)
                    nMessageEndSecond = nSecondCount - 1;
            }
            else    // 在圖形範圍內
            {
                if (!fMouseInsideBox)
                {
                    fMouseInsideBox = true;
                    // Entering the box forces an immediate redraw, so the crosshair appears
                    // without waiting for the throttle.
                    fNeedDrawMirror = needDrawMirror.ForceDraw;
                }
                this.Cursor = System.Windows.Forms.Cursors.Cross;
                nMouseX = x;
                nMouseY = y;
                nMessageType = 2;
                nMessageEndSecond = nSecondCount + 10800;
            }   // end of (x >= nBoxLeft && x <= nBoxLeft + nBoxWidth && y >= nBoxTop && y <= nBoxTop + nBoxHeight)
        }

        private void WaveControl_MouseLeave(object sender, System.EventArgs e)
        {
            // Only the crosshair readout ends here; a hint keeps running to its own expiry.
            this.Cursor = System.Windows.Forms.Cursors.Default;
            if (nMessageType == 2)
                nMessageEndSecond = nSecondCount - 1;
        }

        private void panelTop_MouseEnter(object sender, System.EventArgs e)
        {
            // Child panels get their own mouse events, so the control's hand or cross cursor is
            // reset when the pointer enters one.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void panelRight_MouseEnter(object sender, System.EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// 滑鼠按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaveControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y;
            float fPrice = 0;
            if (fPrice5Mode)
                x += nPrice5XStart;

            int nPriority;
            // 成交鈕
            if ((nSettlementMonth > 0 || fTaiwanStock) &&
                x >= nDealLeft && x <= nDealRight && y >= nDealTop + panelTop.Height && y <= nDealBottom + panelTop.Height)
            {
                string szBS = "B";
                // The deal button orders at the last deal price with side "B".
                int nPrice = nLastDeal;

                Jalnotec.Stocks.QuotationBoard qb = qbMain.Clone();
                // Prices are fixed-point integers. With bFixPoint 2, 12345 becomes 123.45, and
                // FixPointToStringPrice then formats it using bFixPoint and bDenominator.
                fPrice = (float)(nPrice / System.Math.Pow(10, (double)bFixPoint));
                qb.OrderPrice = Jalnotec.Messages.Display.FixPointToStringPrice(fPrice, bFixPoint, bDenominator);
                BestFiveUI1_OrderEvent(qb, szBS, 0);
            }
            // 委買
            else if ((nSettlementMonth > 0 || fTaiwanStock) &&
                x >= nDealLeft && x <= nDealRight && y >= nBuyTop + panelTop.Height && y <= nBuyBottom + panelTop.Height)
            {
                // The bid button sends side "S" at the best bid, nBuyPriceBest[0].
                string szBS = "S";
                int nPrice;
                nPrice = nBuyPriceBest[0];

                Jalnotec.Stocks.QuotationBoard qb = qbMain.Clone();
                fPrice = (float)(nPrice / System.Math.Pow(10, (double)bFixPoint));
                qb.OrderPrice = Jalnotec.Messages.Display.FixPointToStringPrice(fPrice, bFixPoint, bDenominator);
                BestFiveUI1_OrderEvent(qb, szBS, 0);
            }
            // 委賣
            else if ((nSettlementMonth > 0 || fTaiwanStock) &&
                x >= nDealLeft && x <= nDealRight && y >= nSellTop + panelTop.Height && y <= nSellBottom + panelTop.Height)
            {
                // The ask button sends side "B" at the best ask, nSellPriceBest[0].
                string szBS = "B";
                int nPrice;
                nPrice = nSellPriceBest[0];

                Jalnotec.Stocks.QuotationBoard qb = qbMain.Clone();
                fPrice = (float)(nPrice / System.Math.Pow(10, (double)bFixPoint));
                qb.OrderPrice = Jalnotec.Messages.Display.FixPointToStringPrice(fPrice, bFixPoint, bDenominator);
                BestFiveUI1_OrderEvent(qb, szBS, 0);
            }
            // 五檔委買委賣價
            else if ((nPriority = GetBest5Priority(x, y)) != (int)mouseOnBest5.NoBest5Price)
            {
                int nPrice;
                string szBS = "";

                // The first bid level sends "S" and deeper bid levels send "B"; the first ask
                // level sends "B" and deeper ask levels send "S". Example: priority -3 gives "S"
                // at nSellPriceBest[2].
                if (nPriority > 0)            // 買價Mouse按在五檔買價上
                {
                    if (nPriority == (int)mouseOnBest5.Best5BuyPrice1)
                        szBS = "S";
                    else
                        szBS = "B";
                    nPrice = nBuyPriceBest[nPriority - 1];
                }
                else        // 賣價Mouse按在五檔買價上
                {
                    if (nPriority == (int)mouseOnBest5.Best5SellPrice1)
                        szBS = "B";
                    else
                        szBS = "S";

                    // Negated into a 1-based index for the ask array.
                    nPriority = -nPriority;
                    nPrice = nSellPriceBest[nPriority - 1];
                }

                Jalnotec.Stocks.QuotationBoard qb = qbMain.Clone();
                fPrice = (float)(nPrice / System.Math.Pow(10, (double)bFixPoint));
                qb.OrderPrice = Jalnotec.Messages.Display.FixPointToStringPrice(fPrice, bFixPoint, bDenominator);
                // The board is built in every case, but the event is raised only for a real price.
                if (nPrice != CommodityNullValue)
                    BestFiveUI1_OrderEvent(qb, szBS, 0);
            }

                // 開或關右側資訊鈕
            else if (fRightSideSwitch && !fPrice5Mode && x >= nAppletWidth - nSmallSize && y <= nSmallSize)
            {
                // The new width takes effect when the forced redraw runs on the next tick.
                fWidthRightSide = !fWidthRightSide;
                fNeedDrawMirror = needDrawMirror.ForceDraw;
            }
            // 開或關精簡模式
            else if (fSimplifySwitch && !fTaiwanStock && !fTaiwanIndex && !fTaiwanSort &&
                     x >= nSimplifySwitchLeft && x <= nSimplifySwitchLeft + (nSmallSize + 4) * 2 && y >= panelTop.Height + nSimplifySwitchTop && y <= panelTop.Height + nSimplifySwitchTop + nSmallSize + 4)
            {
                // The old value is kept so that a reload happens only on a real change; clicking
                // the simplified half while already simplified does nothing.
                bool fSimplifyBackup = fSimplifyDeal;
                // 精簡
                if (!fSimplifyDeal && x <= nSimplifySwitchLeft + (nSmallSize + 4))
                {
                    fSimplifyDeal = true;
                }
                // 齊全
                else if (fSimplifyDeal && x > nSimplifySwitchLeft + (nSmallSize + 4))
                {
                    fSimplifyDeal = false;
                }
                if (fSimplifyBackup != fSimplifyDeal)
                {
                    szChangingExchangeID = szExchangeID;
                    szChangingCommodityID = szCommodityID;
                    szChangingOption = szOption;
                    szChangingSettlementYear = "" + nSettlementYear;
                    szChangingSettlementMonth = "" + nSettlementMonth;
                    // The strike stays scaled by 10000, as ChangeFuture hands it on; the other
                    // changing fields are copied so the next timer tick reloads the same contract
                    // with the new simplify setting.
                    szChangingStrikePrice = "" + nStrikePrice;
                    szChangingDisplayCode = szDisplayCode;
                    szChangingFutureName = szFutureName;
                    // The switch itself runs in timerHeart_Elapsed, so drawing stays on one path.
                    bChangingFuture = true;
                    fNeedDrawMirror = needDrawMirror.ForceDraw;
                }
            }
            // 查詢當日衍生價
            else if (qbMain.CommodityType == QuotationBoard.enumCommodityType.CT_Option &&
                    x >= nBS_QueryDayDerived_Left && x <= nBS_QueryDayDerived_Right && y >= nBS_QueryDayDerived_Top && y <= nBS_QueryDayDerived_Bottom)
            {
                // Builds the query address from the global server domain and the login key. Text
                // fields are escaped and numbers are appended as they are. The strike is unscaled,
                // so 85000000 becomes 8500.
                string szFilePath = "http://" + DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_DOMAIN;
                szFilePath += "/futurequote/stock/QueryDerivedPrice.asp?";
                szFilePath += "UK=" + Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK;
                szFilePath += "&queryType=D";
                szFilePath += "&ExchangeID=" + Uri.EscapeDataString(szExchangeID ?? "");
                szFilePath += "&CommodityID=" + Uri.EscapeDataString(szCommodityID ?? "");
                szFilePath += "&SettlementY=" + nSettlementYear;
                szFilePath += "&SettlementM=" + nSettlementMonth;
                szFilePath += "&StrikePrice=" + (nStrikePrice / 10000.0f);
                szFilePath += "&Options=" + Uri.EscapeDataString(szOption ?? "");
                // Starts the named executable with the address as its argument; the call does not
                // wait for it.
                Process.Start("IEXPLORE.EXE", szFilePath);
            }
            else
            {
                // 開啟背景折線
                if ((nSettlementMonth != 0 || nSettlementYear != 0) &&
                    x >= nSpotLogoX1 && x <= nSpotLogoX2 && y >= nSpotLogoY1 + panelTop.Height && y <= nSpotLogoY2 + panelTop.Height)
                {
                    fBoundWithSpot = true;
                    fNeedDrawMirror = needDrawMirror.ForceDraw;
                }
                // 關  指數背景折線
                else if ((nSettlementMonth != 0 || nSettlementYear != 0) &&
                    x >= nFutureLogoX1 && x <= nFutureLogoX2 && y >= nFutureLogoY1 + panelTop.Height && y <= nFutureLogoY2 + panelTop.Height)
                {
                    fBoundWithSpot = false;
                    fNeedDrawMirror = needDrawMirror.ForceDraw;
                }
            }

            // If a hint or readout is still live, the click clears it and stops. For example, the
            // readout set by hovering in the box lasts 10800 seconds, so a first click there
            // dismisses it.
            if (nMessageEndSecond > nSecondCount)
            {
                nMessageEndSecond = 0;
                return;
            }
            // Otherwise a click inside the box shows the readout for 10 seconds.
            if (x >= nBoxLeft && x <= nBoxLeft + nBoxWidth &&
               y >= nBoxTop && y <= nBoxTop + nBoxHeight)
            {
                nMessageType = 2;
                nMessageEndSecond = nSecondCount + 10;
            }
        }

        /// <summary>
        /// Opens the right side and re-lays the control out at once, not through the timer.
        /// </summary>
        private void DefaultPrice5(System.Object sender, System.EventArgs e)
        {
            fWidthRightSide = true;
            fControlResized = true;
            AdjustControlSize();
        }

        private void panelRight_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.Black, 0, 0, displayGraphicSpanMS, 80);
            // The "hh" format gives a 12-hour clock, so 14:05:09 shows as 02:05:09.
            e.Graphics.DrawString(DateTime.Now.ToString("hh:mm:ss"), fontPlain, Brushes.Yellow, 10, 10);
        }

        private void buttonPrice5_Click(object sender, System.EventArgs e)
        {
            // Layout is suspended around the toggle, so child controls re-lay once after
            // AdjustControlSize.
            this.SuspendLayout();
            if (fWidthRightSide)
                fWidthRightSide = false;
            else
                fWidthRightSide = true;

            fControlResized = true;
            AdjustControlSize();
            this.ResumeLayout();
        }

        /// <summary>
        /// The first call sets ReloadColor and forces a redraw; later calls reload colors without
        /// forcing one. Later assignments win: colorFall ends as DownText, colorRise as UpText, and
        /// colorFrame3 as the background. If a step throws, the error is logged and colors assigned
        /// before it stay.
        /// </summary>
        public void SetupColor()
        {
            if (ReloadColor == false)                // 如果不是Reload，就是新的顏色
            {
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

                ControlTitleComboBoxFore = Colors.ControlTitleComboBoxFore;
                ControlTitleComboBoxBack = Colors.ControlTitleComboBoxBack;
                checkBox_Link.ForeColor = ControlTitleComboBoxBack;
                checkBox_Link.BackColor = Colors.wave_colorBackground;
                checkBox_curve.ForeColor = ControlTitleComboBoxBack;
                checkBox_curve.BackColor = Colors.wave_colorBackground;
                panelTop.BackColor = Colors.wave_colorBackground;

                colorFrame3 = colorBackground;
            }
            catch (System.Exception e)
            {
                EventLogs.WriteErrorLog("重新載入顏色 : " + e.ToString());
            }
        }

        private void LoadColorDefine()
        {
        }
        /// <summary>
        /// 當離線回補後，要輸出一份最新的記錄資料：各交易歷史的成交口量、成交內容、瞬間趨勢差、警示注意及分盤交易，在「logs」目錄中輸出即可。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, System.EventArgs e)
        {
            Debugs db = new Debugs();
            db.RestoreLog();
        }
        /// <summary>
        /// The mirror is drawn first so painting has an image, then the contract loads, and only
        /// then does the timer start.
        /// </summary>
        private void WaveControl_Load(object sender, System.EventArgs e)
        {
            DrawMirror();
            ChangeFuture(qbMain);
            timerHeart.Enabled = true;
            // Ticks per second, truncated: a 200 ms interval gives 5 and a 300 ms interval gives
            // 3.
            nUnitTimerSec = (int)(1.0 * 1000 / timerHeart.Interval);
        }

        /// <summary>
        /// Writes deal nodes as time,price,quantity lines and K-line nodes with open, high and low
        /// added, one file per list. Each foreach casts its elements to DEAL_NODE, so any other
        /// element type throws.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            ArrayList DEAL_NODEs = new ArrayList();
            foreach (DEAL_NODE dn in alDealList)
            {
                string str = dn.nTime.ToString();
                str += "," + dn.nPrice.ToString();
                str += "," + dn.nQuantity.ToString();
                DEAL_NODEs.Add(str);
            }
            Debugs db = new Debugs();
            db.fileName = "alDealList.txt";
            db.WriteLog(DEAL_NODEs);

            // 清除
            DEAL_NODEs.Clear();
            foreach (DEAL_NODE dn in alKLine2List)
            {
                string str = dn.nTime.ToString();
                str += "," + dn.nPrice.ToString();
                str += "," + dn.nQuantity.ToString();
                str += "," + dn.nOpenPrice.ToString();
                str += "," + dn.nHighPrice.ToString();
                str += "," + dn.nLowPrice.ToString();
                DEAL_NODEs.Add(str);
            }
            db = new Debugs();
            db.fileName = "alKLine2List.txt";
            db.WriteLog(DEAL_NODEs);
        }

        // 查詢 衍生價(當日)
        private void Query_DerivedPriceDay_Click()
        {
        }

        /// <summary>
        /// Does nothing when no one subscribes; Tag is passed along unchanged.
        /// </summary>
        private void CallChangeTitle()
        {
            if (ChangeTitle != null)
                ChangeTitle(qbMain.Name, this.Tag);
        }

        private void splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // Re-lays out at once on the splitter's thread instead of deferring to the timer like
            // Resize.
            fControlResized = true;
            AdjustControlSize();
        }

        private void BestFiveUI1_OrderEvent(object qb, string Name, int index)
        {
            // With no subscriber, order clicks have no effect.
            if (OrderEvent != null)
                OrderEvent(qb, Name, index);
        }
        private void WaveControl_SizeChanged(object sender, EventArgs e)
        {
            // Same deferred handling as WaveControl_Resize.
            fControlResized = true;
            fResizeEvent = true;
        }
        private void WaveControl_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// 是否只看近月
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_curve_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the checkbox state and turns the background line on, then calls Send1 and
            // reloads qbMain through ChangeFuture.
            fCurve = checkBox_curve.Checked;
            fBoundWithSpot = true;
            Send1();
            ChangeFuture(qbMain);
        }
    }
}

