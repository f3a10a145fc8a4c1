/*
 * Lays out and paints the main price-chart panel of a technical-analysis control. Resize splits
 * the panel rectangle into a framed plot ("wave") area with left and right text margins and places
 * the horizontal scrollbar under it. DrawBody runs on each paint and relies on those rectangles.
 * It fills the background, draws the logo and time axis, writes the interval caption, calls the
 * enabled indicator computations and line drawing, and then syncs the scrollbar. m_nDataShowIndex
 * is the record drawn at the right edge of the plot; bars are laid out leftward from it,
 * TechBarWidth pixels apart. Changing the shown index or the tech mode releases the mouse lock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
namespace TechLine
{
    public partial class MainWindow
    {
        public delegate void LogoClicked();

        /// <summary>
        /// Whole panel rectangle, as last passed to Resize; the accessors Top, Left, Width and
        /// Height read it.
        /// </summary>
        private System.Drawing.Rectangle m_rectMain;
        /// <summary>
        /// Plot area inside the panel, below three text rows and between the side margins; bars,
        /// separators and clipping are computed from it.
        /// </summary>
        private System.Drawing.Rectangle m_rectWave;
        /// <summary>
        /// Rectangle around the logo near the panel's bottom, rebuilt by every DrawLogo call.
        /// </summary>
        private System.Drawing.Rectangle m_rectLogo;
        /// <summary>
        /// Combined delegate list that the LogoClickedEvent add and remove accessors maintain.
        /// </summary>
        private LogoClicked p;

        /// <summary>
        /// Strip left of the plot area, starting two text rows down; DrawBody rebuilds and fills it
        /// on each paint.
        /// </summary>
        private System.Drawing.Rectangle m_rectTimeType;
        /// <summary>
        /// Margin widths in pixels: a count from UserDefine multiplied by the measured width of one
        /// space in the text font.
        /// </summary>
        private int m_iLeftSpace;
        private int m_iRightSpace;
        /// <summary>
        /// Number of bars that fit in the plot, recomputed at the start of each DrawBody;
        /// SetScrollBarPos uses it as the visible window size.
        /// </summary>
        internal int ShowDataRecord;
        internal int MouseX, MouseY;
        internal double Pixels;
        internal float MinPrice;
        System.DateTime avg_UpdateTime;
        System.DateTime IchimokuKinkoHyo_UpdateTime;
        System.DateTime BollingerBands_UpdateTime;
        internal PowClass PowPoint;
        private HScrollBar ScoBar;

        private bool m_bWindowActive;
        private bool m_bMouseLocked;
        private Image LockModeIcon;
        private Cursor m_CursorInWaveRect;
        private bool m_bCommodityChanged;
        public ArrayList TechListManager;
        private ArrayList InfoTextList;
        private LPoint NowLPoint;

        internal int TopSpace = 5;
        internal int BottomSpace = 5;
        private LPoint.LineTypes m_TechMode;
        /// <summary>
        /// Index of the rightmost shown record; -1 means nothing to show, and DrawBody then stops
        /// after the background and logo.
        /// </summary>
        private int m_nDataShowIndex = -1;
        internal int nCurrentDataIndex = -1;

        internal float MousePrice;
        public Image MagnetIcon;
        public Image DrawImage;
        private TechLineControl m_Parent;

        public bool AvgLineDraw;
        public bool IchimokuKinkoHyoDraw;
        public bool BollingerBandsDraw;
        private int AveLineRefType = 4;
        /// <summary>
        /// Cached indicator series; Reset nulls the first two arrays' entries but leaves
        /// BollingerBandsData as it is.
        /// </summary>
        private float[][] data = new float[5][];
        private float[][] IchimokuKinkoData = new float[5][];
        internal float[][] BollingerBandsData = new float[3][];

        private Rectangle m_rectAveLineRefTypeInfo;
        private int reComputeCnt;
        private int lastComputeCnt;
        private int reExceptionCnt;
        private int lastExceptionCnt;
        private int ExceptionCnt;
        /// <summary>
        /// Indicator visibility starts from the control-wide static flags, so each new window picks
        /// up the current settings.
        /// </summary>
        public MainWindow(TechLineControl Parent, HScrollBar sBar)
        {
            IchimokuKinkoHyoDraw = TechLineControl.IchimokuKinkoVisible;
            AvgLineDraw = TechLineControl.TechLineAvgPriceVisible;
            BollingerBandsDraw = TechLineControl.BollingerBandsVisible;
            TechListManager = new ArrayList();
            InfoTextList = new ArrayList();

            m_Parent = Parent;
            m_bWindowActive = false;
            // Uses a throwaway Graphics from the parent to measure a space. Example: a 7 px space
            // and a count of 8 give a 56 px margin.
            m_iLeftSpace = (int)(UserDefine.LeftInfoSpace * Parent.CreateGraphics().MeasureString(" ", TechLineControl.TextFont).Width);
            m_iRightSpace = (int)(UserDefine.RightInfoSpace * Parent.CreateGraphics().MeasureString(" ", TechLineControl.TextFont).Width);

            Rectangle t_rect = new Rectangle();
            m_rectWave = new Rectangle();
            // m_Parent must already be assigned because Resize reads TechBarWidth. ScoBar is still
            // null here, so the scrollbar layout branch is skipped on this first call.
            this.Resize(t_rect);

            ScoBar = sBar;
            ScoBar.Minimum = 0;

            // The icon and the plot-area cursor are loaded from resources embedded in this
            // assembly, by manifest name.
            LockModeIcon = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TechLine.locked.gif"));
            m_CursorInWaveRect = new Cursor(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TechLine.WaveRect.cur"));

            // With data already present, the view starts at the newest record, so the chart opens
            // scrolled fully right.
            if (m_Parent.PowPoint != null)
            {
                m_nDataShowIndex = m_Parent.PowPoint.Count - 1;
            }
        }
        /// <summary>
        /// Recomputes the plot rectangle from the new panel rectangle. Example: panel height 300,
        /// font height 12 and scrollbar height 17 give a plot Y of top+37, a height of
        /// 300-36-2-17=245, and a scrollbar top of Y+247.
        /// </summary>
        public virtual void Resize(System.Drawing.Rectangle Rect)
        {
            m_bWindowActive = false;

            m_rectMain = Rect;
            m_rectWave.Y = m_rectMain.Top + TechLineControl.TextFont.Height * 3 + 1;
            m_rectWave.X = m_rectMain.Left + m_iLeftSpace;
            m_rectWave.Width = m_rectMain.Width - m_iLeftSpace - m_iRightSpace;
            m_rectWave.Height = m_rectMain.Height - TechLineControl.TextFont.Height * 3 - 2;
            if (ScoBar != null)
            {
                m_rectWave.Height -= ScoBar.Height;
                ScoBar.Top = m_rectWave.Y + m_rectWave.Height + 2;
                ScoBar.Left = m_rectWave.X;
                ScoBar.Width = m_rectWave.Width;
            }

            // The minimum size keeps room for both margins plus two bars horizontally and eight
            // text rows vertically.
            minWidth = m_iLeftSpace + m_iRightSpace + m_Parent.TechBarWidth * 2;
            minHeight = TechLineControl.TextFont.Height * 8;
        }
        /// <summary>
        /// The scrollbar value is the index of the leftmost visible record, which is index -
        /// ShowDataRecord + 1. Example: ShowDataRecord 50 and index 120 give Value 71. LargeChange
        /// equals the visible bar count, so one page click moves a full screen.
        /// </summary>
        public void SetScrollBarPos(int index)
        {

            if (this.ScoBar == null)
                return;
            this.ScoBar.LargeChange = this.ShowDataRecord;
            if (this.PowPoint == null)
                this.ScoBar.Maximum = 0;
            else
                this.ScoBar.Maximum = this.PowPoint.Count;
            // When the window would begin before record 0, the bar is pinned to the start.
            if (index < this.ShowDataRecord)
                this.ScoBar.Value = 0;
            else if (index - this.ShowDataRecord + 1 > this.PowPoint.Count)
            {
                this.ScoBar.Value = this.ScoBar.Maximum;
            }
            else if (index - this.ShowDataRecord + 1 > this.ScoBar.Maximum)
            {
                // ScrollBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. The
                // catch writes the involved counts to the console and leaves the previous
                // position, so a paint is not aborted.
                try
                {
                    this.ScoBar.Maximum = this.PowPoint.Count;
                    this.ScoBar.Value = index - this.ShowDataRecord + 1;
                }
                catch (Exception e)
                {
                    Console.WriteLine("PowPoint.Count=" + this.PowPoint.Count
                        + "\tScoBar.Maximum=" + this.ScoBar.Maximum
                        + "\tindex=" + index
                        + "\tShowDataRecord=" + this.ShowDataRecord
                        + "\n" + e.Message);
                    Console.WriteLine("");
                }
            }
            else
            {
                try
                {
                    this.ScoBar.Value = index - this.ShowDataRecord + 1;
                }
                catch (Exception e)
                {
                    Console.WriteLine("PowPoint.Count=" + this.PowPoint.Count
                        + "\tScoBar.Maximum=" + this.ScoBar.Maximum
                        + "\tindex=" + index
                        + "\tShowDataRecord=" + this.ShowDataRecord
                        + "\n" + e.Message);
                    Console.WriteLine("");
                }
            }
        }

        /************************************************************************/
        /*                        參數設定                                       */
        private void Reset()
        {
            for (int i = 0; i < data.Length; i++)
                data[i] = null;
            for (int i = 0; i < IchimokuKinkoData.Length; i++)
                IchimokuKinkoData[i] = null;
        }
        public int Top
        {
            get { return m_rectMain.Y; }
        }
        public int Left
        {
            get { return m_rectMain.X; }
        }
        public int Height
        {
            get { return m_rectMain.Height; }
        }
        public int Width
        {
            get { return m_rectMain.Width; }
        }
        public int WaveTop
        {
            get { return m_rectWave.Top; }
        }
        public int WaveLeft
        {
            get { return m_rectWave.Left; }
        }
        public int WaveHeight
        {
            get { return m_rectWave.Height; }
        }
        public int WaveWidth
        {
            get { return m_rectWave.Width; }
        }
        public event LogoClicked LogoClickedEvent
        {
            add
            {
                p = (LogoClicked)System.Delegate.Combine(p, value);
            }
            remove
            {
                p = (LogoClicked)System.Delegate.Remove(p, value);
            }
        }
        public int LeftSpace
        {
            get { return m_iLeftSpace; }
        }
        public int RightSpace
        {
            get { return m_iRightSpace; }
        }
        public bool MouseLocked
        {
            get { return m_bMouseLocked; }
            set { m_bMouseLocked = value; }
        }
        public bool CommodityChanged
        {
            get { return m_bCommodityChanged; }
            set { m_bCommodityChanged = value; }
        }
        /// <summary>
        /// Select is not stored as a mode. It only clears the selected line and keeps both the
        /// current mode and the mouse lock. Any other mode replaces the mode and unlocks the mouse.
        /// </summary>
        internal LPoint.LineTypes TechMode
        {
            get { return m_TechMode; }
            set
            {
                if (value == LPoint.LineTypes.Select)
                {
                    this.ClearSelectedLine();
                    return;
                }
                m_TechMode = value;
                m_bMouseLocked = false;
            }
        }
        /// <summary>
        /// Any change of the shown index also releases the mouse lock, so the crosshair follows the
        /// mouse again.
        /// </summary>
        public int DataShowIndex
        {
            get { return m_nDataShowIndex; }
            set
            {
                m_nDataShowIndex = value;
                m_bMouseLocked = false;
            }
        }
        public virtual void SetDataParame()
        {
            this.Reset();
        }
        /************************************************************************/
        /*                         繪畫   使用函數                                   */
        public void DrawBody(PowClass PowPoint, Graphics g)
        {
            // Reserves 10 px of the plot width; bar j2 sits at right edge - TechBarWidth*j2 - 5.
            // Example: width 510 and bar width 5 give 100 bars.
            ShowDataRecord = (m_rectWave.Width - 10) / m_Parent.TechBarWidth;
            ShowDataRecord = (m_rectWave.Width - 10) / m_Parent.TechBarWidth;

            this.PowPoint = PowPoint;
            // 繪製連線區底色及框線
            g.FillRectangle(new SolidBrush(ColorSettings.ColorWaveBackground), m_rectWave.X, m_rectWave.Y, m_rectWave.Width, m_rectWave.Height);
            g.DrawRectangle(new Pen(ColorSettings.ColorWaveFrame), m_rectWave.X, m_rectWave.Y, m_rectWave.Width, m_rectWave.Height);

            // 左上方時距區
            m_rectTimeType = new Rectangle(
                m_rectMain.X,
                m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 2,
                m_rectWave.Left,
                m_rectWave.Top - (int)TechLineControl.TextFont.GetHeight() * 2);
            g.FillRectangle(new SolidBrush(ColorSettings.ColorTitleBackground), m_rectTimeType);
            this.DrawLogo(g);
            // An early return here also skips the caption and SetScrollBarPos, so only the
            // background, time-type strip and logo are painted.
            if (PowPoint == null || m_nDataShowIndex < 0 || ShowDataRecord <= 0)
                return;
            // 設定裁剪區
            Region rgnOld = g.Clip;
            // Clips to the plot interior so that separators and labels cannot overwrite the frame.
            g.SetClip(new Rectangle(m_rectWave.X + 1, m_rectWave.Y + 1, m_rectWave.Width - 2, m_rectWave.Height - 2));
            // 繪製時間軸
            int iTime, i = -1;
            bool LineDraw = false, bYearDisplay = false;
            int j = m_rectWave.X + m_rectWave.Width;
            string sTime = "";
            // iTime starts as the grouping unit of the rightmost record: year for monthly data,
            // month for daily or weekly data, and hour otherwise.
            if (PowPoint.TimeType == PowClass.TimeTypes.Month)    // 月資料以年為單位
                iTime = PowPoint[m_nDataShowIndex].Year;
            else if (PowPoint.TimeType == PowClass.TimeTypes.Week || PowPoint.TimeType == PowClass.TimeTypes.Day) // 週日資料已月為單位
                iTime = PowPoint[m_nDataShowIndex].Month;
            else  // 分線資料已時為單位
                iTime = PowPoint[m_nDataShowIndex].Hour;
            // Walks leftward from the shown index over at most ShowDataRecord bars. It stops while
            // i is still at least 1, so i+1 always names the already visited record to the right.
            for (int j2 = 0; j2 < ShowDataRecord && m_nDataShowIndex - j2 > 0; j2++)
            {
                i = m_nDataShowIndex - j2;
                // Monthly data gets a separator where the year changes, labelled with the year of
                // the bars to its right.
                if (PowPoint.TimeType == PowClass.TimeTypes.Month) // 月資料
                {
                    if (iTime != PowPoint[i].Year)    // 換年顯示直線
                    {
                        sTime = iTime.ToString().ToString();
                        iTime = PowPoint[i].Year;
                        LineDraw = true;
                        bYearDisplay = false;
                    }
                }
                else if (PowPoint.TimeType == PowClass.TimeTypes.Week || PowPoint.TimeType == PowClass.TimeTypes.Day)   // 週日資料
                {
                    // The year test catches two adjacent records that have the same month number
                    // in different years, which a month comparison alone would miss.
                    if (iTime != PowPoint[i].Month || (i < m_nDataShowIndex && PowPoint[i].Year != PowPoint[i + 1].Year))
                    {
                        // The right-hand month is smaller only after stepping back across a year,
                        // for example from 1 to 12. The label is then "year/month" of the
                        // right-hand side, shortened to the year alone when it would overlap the
                        // previous label.
                        if (iTime < PowPoint[i].Month)
                        {
                            sTime = (PowPoint[i + 1].Year) + "/" + (iTime);
                            if (j <= m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * j2 - 5 + g.MeasureString(sTime, TechLineControl.TextFont).Width / 2)
                            {
                                sTime = (PowPoint[i + 1].Year).ToString();
                            }
                        }
                        else
                        {
                            sTime = iTime.ToString().ToString();
                            if (j <= m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * j2 - 5 + g.MeasureString(sTime, TechLineControl.TextFont).Width / 2)
                            {
                                sTime = iTime.ToString().ToString();
                            }
                        }
                        iTime = PowPoint[i].Month;
                        LineDraw = true;
                        bYearDisplay = false;
                        // A year change marks the label as a year label. Year labels are drawn on
                        // the upper row even when they overlap.
                        if (PowPoint[i].Year != PowPoint[i + 1].Year)    // 換年顯示直線
                        {
                            bYearDisplay = true;
                        }
                    }
                }
                else if (PowPoint.TimeType == PowClass.TimeTypes.OneMinute ||      // 分線資料 1,15,60分都是以日為單位
                         PowPoint.TimeType == PowClass.TimeTypes.TenMinute)
                {
                    try
                    {
                        // For minute data, a day change between neighbours draws a separator
                        // labelled "month/day" of the right-hand day, or only the day when it
                        // would collide with the previous label, using an extra 10 px margin.
                        if (i < m_nDataShowIndex && PowPoint[i].Day != PowPoint[i + 1].Day)
                        {
                            sTime = (PowPoint[i + 1].Month) + "/" + (PowPoint[i + 1].Day);
                            if (j <= m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * j2 - 5 + (int)g.MeasureString(sTime, TechLineControl.TextFont).Width / 2 + 10)
                            {
                                sTime = PowPoint[i + 1].Day.ToString();
                            }
                            iTime = PowPoint[i].Hour;
                            bYearDisplay = true;
                            LineDraw = true;
                        }
                        else if (iTime != PowPoint[i].Hour && PowPoint.Interval < 60)    // 分距大於60分以後就不需要以小时顯示了
                        {
                            sTime = UserDefine.IntToTimeMode(iTime);
                            iTime = PowPoint[i].Hour;
                            bYearDisplay = false;
                            LineDraw = true;

                        }
                        else if (j2 > 0 && (PowPoint[i].Hour * 60 + PowPoint[i].Minute) / PowPoint.Interval != (PowPoint[i + 1].Hour * 60 + PowPoint[i + 1].Minute) / PowPoint.Interval - 1)
                        {
                            g.DrawLine(new Pen(ColorSettings.ColorDateTimeLine),
                                m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * j2 - 5,
                                m_rectWave.Y + 1,
                                m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * j2 - 5,
                                m_rectWave.Y + m_rectWave.Height - 1);

                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception while reading this bar is written to the console, and the
                        // loop goes on to the next bar.
                        Console.WriteLine("DrawBody() Exception : " + e.ToString());
                    }
                }
                if (LineDraw)
                {
                    // The separator is drawn at the bar's x. The label is centred one pixel right
                    // of it and clamped so it never starts left of the plot.
                    g.DrawLine(new Pen(ColorSettings.ColorDateTimeLine),
                        m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * j2 - 5,
                        m_rectWave.Y + 1,
                        m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * j2 - 5,
                        m_rectWave.Y + m_rectWave.Height - 1);

                    // Labels go on the bottom row, or one row higher for year labels. j moves to
                    // the new label's left edge for the next overlap test.
                    if (bYearDisplay || j >
                    m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * j2 - 5 + (int)g.MeasureString(sTime, TechLineControl.TextFont).Width / 2)
                    {
                        j = m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * j2 - 4 - (int)g.MeasureString(sTime, TechLineControl.TextFont).Width / 2;
                        if (j < m_rectWave.X)
                            j = m_rectWave.X;
                        if (bYearDisplay)
                            g.DrawString(sTime, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorDateTimeTextInner), j, m_rectMain.Y + m_rectMain.Height - TechLineControl.TextFont.Height + 2 - 2 * TechLineControl.TextFont.GetHeight());
                        else
                            g.DrawString(sTime, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorDateTimeText), j, m_rectMain.Y + m_rectMain.Height - TechLineControl.TextFont.Height + 2 - 1 * TechLineControl.TextFont.GetHeight());
                    }
                    // Cleared so that each later bar draws a separator only if it sets the flag
                    // again.
                    LineDraw = false;
                }
            }
            if (i >= 0)
            {
                if (i == 0)
                {
                    g.DrawLine(new Pen(ColorSettings.ColorDateTimeLine),
                        m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * (m_nDataShowIndex - i + 1) - 5,
                        m_rectWave.Y + 1,
                        m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * (m_nDataShowIndex - i + 1) - 5,
                        m_rectWave.Y + m_rectWave.Height - 1);

                    if (PowPoint.TimeType == PowClass.TimeTypes.Month)
                        sTime = (PowPoint[i].Year).ToString();
                    else if (PowPoint.TimeType == PowClass.TimeTypes.Day || PowPoint.TimeType == PowClass.TimeTypes.Week)
                        sTime = (PowPoint[i].Month).ToString();
                    else if (PowPoint.TimeType == PowClass.TimeTypes.OneMinute || PowPoint.TimeType == PowClass.TimeTypes.TenMinute)
                        sTime = UserDefine.IntToTimeMode(PowPoint[i].Hour);
                    j = m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * (m_nDataShowIndex - i + 1) - 4 - (int)g.MeasureString(sTime, TechLineControl.TextFont).Width / 2;
                    if (j < m_rectWave.X)
                        j = m_rectWave.X;
                    g.DrawString(sTime, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorDateTimeText), j, m_rectMain.Y + m_rectMain.Height - TechLineControl.TextFont.Height + 2 - 1 * TechLineControl.TextFont.GetHeight());
                }
                // If the leftmost boundary was not a year label, a context label is written on the
                // upper row at x=j. It shows the year for day or week data, the day for sub-hour
                // intervals, and "year month/" for longer intervals. It is drawn only when j is
                // more than the label width plus 10 px right of the plot's left edge.
                if (!bYearDisplay)
                {
                    if (PowPoint.TimeType == PowClass.TimeTypes.Month)
                        sTime = "";
                    else if (PowPoint.TimeType == PowClass.TimeTypes.Day || PowPoint.TimeType == PowClass.TimeTypes.Week)
                        sTime = (PowPoint[i].Year) + "/";
                    else
                    {
                        if (PowPoint.Interval < 60)
                        {
                            sTime = (PowPoint[i].Day).ToString();
                        }
                        else
                        {
                            sTime = PowPoint[i].Year + " " + PowPoint[i].Month + "/";
                        }
                    }
                    if (j > m_rectWave.X + (int)g.MeasureString(sTime, TechLineControl.TextFont).Width + 10)
                        g.DrawString(sTime, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorDateTimeTextOuter), j, m_rectMain.Y + m_rectMain.Height - 2 * TechLineControl.TextFont.Height + 2 - 1 * TechLineControl.TextFont.Height);
                }
            }
            // The old clip is restored before the caption, because the caption lies outside the
            // plot.
            g.Clip = rgnOld;
            // 繪製左上方說明及時距說明
            string sPowPointInterval = Language.Translate("時距不明");
            // Day, week and month data get fixed captions; every other time type shows its
            // interval followed by the translated minutes suffix.
            if (PowPoint.TimeType == PowClass.TimeTypes.Day)
                sPowPointInterval = Language.Translate("日線圖");
            else if (PowPoint.TimeType == PowClass.TimeTypes.Week)
                sPowPointInterval = Language.Translate("週線圖");
            else if (PowPoint.TimeType == PowClass.TimeTypes.Month)
                sPowPointInterval = Language.Translate("月線圖");
            else
                sPowPointInterval = PowPoint.Interval + Language.Translate("分鐘圖");
            // Centred horizontally in the left margin, two text rows below the panel top.
            g.DrawString(sPowPointInterval, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTitleText), m_rectMain.X + (m_iLeftSpace - (int)g.MeasureString(sPowPointInterval, TechLineControl.TextFont).Width) / 2, m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 2);
            if (PowPoint == null)
                return;

            // The info text list is emptied before the enabled indicator computations run, so each
            // paint starts it again from empty.
            InfoTextList.Clear();
            if (AvgLineDraw)
                ComputeAvgPrice();
            if (IchimokuKinkoHyoDraw)
                ComputeIchimokuKinko();
            if (BollingerBandsDraw)
                ComputeBollingerBands();

            DrawKLine(g);

            // Clipped again so that high/low marks and drawn line objects stay inside the frame;
            // the clip is restored afterwards.
            g.SetClip(new Rectangle(m_rectWave.X + 1, m_rectWave.Y + 1, m_rectWave.Width - 2, m_rectWave.Height - 2));
            if (TechLineControl.TechLinePriceHighLowVisible)
                DrawLocalHighLow(g);
            // 繪製連線區內之線
            DrawLPoint(g);

            g.Clip = rgnOld;
            SetScrollBarPos(m_nDataShowIndex);
        }
        /// <summary>
        /// Draws the translated "Logo" title in the right margin as an embossed smear. The title is
        /// drawn repeatedly, one pixel further right each time, with the colour moving away from
        /// the background. It is then outlined at four one-pixel offsets and overdrawn in the
        /// background colour. ScoBar must be set, since its height positions the text.
        /// </summary>
        private void DrawLogo(Graphics g)
        {
            // Average channel brightness picks the direction: above 170 the steps go darker,
            // otherwise lighter.
            int c = (ColorSettings.ColorBackground.R + ColorSettings.ColorBackground.G + ColorSettings.ColorBackground.B) / 3;
            Color basecolor = ColorSettings.ColorBackground;
            string title = Language.Translate("Logo");
            // The smear width is whatever margin the title leaves minus 20 px, capped at 40 px.
            int width = m_iRightSpace - 20 - (int)g.MeasureString(title, TechLineControl.LogoFont).Width;
            if (width > 40)
                width = 40;
            // Centres the smear plus the title inside the right margin.
            int start = m_rectWave.X + m_rectWave.Width + (m_iRightSpace - width - (int)g.MeasureString(title, TechLineControl.LogoFont).Width) / 2;
            int i;
            if (c > 170)
            {
                // Example: a background of 240,240,240 runs i from 0 to 40, giving 41 draws that
                // end at 199.
                for (i = 0; i <= width; i++)
                {
                    // On light backgrounds the average is above 170; each channel steps down by 1
                    // and stops at 0.
                    basecolor = Color.FromArgb(Math.Max(basecolor.R - 1, 0), Math.Max(basecolor.G - 1, 0), Math.Max(basecolor.B - 1, 0));
                    g.DrawString(title, TechLineControl.LogoFont, new SolidBrush(basecolor), start + i, m_rectWave.Y + m_rectWave.Height + this.ScoBar.Height - 2 - TechLineControl.LogoFont.GetHeight());
                }
                try
                {
                    // Color.FromArgb throws ArgumentException for a channel below 0. In that case
                    // the outline falls back to black.
                    basecolor = Color.FromArgb(basecolor.R - 50, basecolor.G - 50, basecolor.B - 50);
                }
                catch (Exception)
                {
                    basecolor = Color.Black;
                }
            }
            else
            {
                for (i = 0; i <= width; i++)
                {
                    // On dark backgrounds each step adds 2 per channel, capped at 255.
                    basecolor = Color.FromArgb(Math.Min(basecolor.R + 2, 255), Math.Min(basecolor.G + 2, 255), Math.Min(basecolor.B + 2, 255));
                    g.DrawString(title, TechLineControl.LogoFont, new SolidBrush(basecolor), start + i, m_rectWave.Y + m_rectWave.Height + this.ScoBar.Height - 2 - TechLineControl.LogoFont.GetHeight());
                }
                try
                {
                    // Same as above toward white.
                    basecolor = Color.FromArgb(basecolor.R + 50, basecolor.G + 50, basecolor.B + 50);
                }
                catch (Exception)
                {
                    // A channel pushed above 255 makes the outline fall back to white.
                    basecolor = Color.White;
                }
            }

            SolidBrush sb = new SolidBrush(basecolor);
            // After the loop i is width+1, so the outline and the final fill sit one pixel past
            // the last smear step.
            g.DrawString(title, TechLineControl.LogoFont, sb, start + i - 1, m_rectWave.Y + m_rectWave.Height + this.ScoBar.Height - 2 - TechLineControl.LogoFont.GetHeight());
            g.DrawString(title, TechLineControl.LogoFont, sb, start + i, m_rectWave.Y + m_rectWave.Height + this.ScoBar.Height - 2 - 1 - TechLineControl.LogoFont.GetHeight());
            g.DrawString(title, TechLineControl.LogoFont, sb, start + i + 1, m_rectWave.Y + m_rectWave.Height + this.ScoBar.Height - 2 - TechLineControl.LogoFont.GetHeight());
            g.DrawString(title, TechLineControl.LogoFont, sb, start + i, m_rectWave.Y + m_rectWave.Height + this.ScoBar.Height - 2 + 1 - TechLineControl.LogoFont.GetHeight());
            g.DrawString(title, TechLineControl.LogoFont, new SolidBrush(ColorSettings.ColorBackground), start + i, m_rectWave.Y + m_rectWave.Height + this.ScoBar.Height - 2 - TechLineControl.LogoFont.GetHeight());


            // The logo rectangle starts 10 px right of the smear start, is 30 px wider than the
            // title, and sits one logo-font height above the panel's bottom.
            m_rectLogo = new Rectangle(start + 10, m_rectMain.Y + m_rectMain.Height - (int)TechLineControl.LogoFont.GetHeight() + 2, (int)g.MeasureString(title, TechLineControl.LogoFont).Width + 30, (int)TechLineControl.LogoFont.GetHeight());

        }
    }
}
