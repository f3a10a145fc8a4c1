/*
 * Holds one sub-chart panel under a main price chart: it computes one selected technical indicator
 * from the shared price series and draws it, plus a value readout and a cursor line. The owner
 * sets Type, which clears cached series and allocates any running smoothing state, then calls
 * Resize to lay out the panel. On each paint, DrawBody copies the rightmost visible index from
 * MainWin and runs the matching Compute method, which fills the jagged data array. It then runs
 * the matching Draw method, which reads that array. DrawAlt and the mouse handlers rely on
 * ShowDataIndex, ShowDataRecord and RectTitle, which DrawBody sets, so DrawBody must run first for
 * them to give meaningful positions. The cursor bar index itself lives in
 * MainWin.nCurrentDataIndex and is shared with the main window.
 */
namespace TechLine
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// 副圖視窗類別,含技術分析線的所有功能及資料,即GTLine設定中的所有資料
	/// </summary>
	internal class SonWindow
	{
		/// <summary>
		/// 視窗大小與座標
		/// </summary>
		internal Rectangle RectMain;

		/// <summary>
		/// 後期大小與座標
		/// </summary>
		internal Rectangle RectDraw;

		/// <summary>
		/// 後期大小與座標
		/// </summary>
		internal Rectangle RectTitle;

		/// <summary>
		/// 視窗內左邊界
		/// </summary>
		internal int LSpace;
		/// <summary>
		/// 視窗右邊界
		/// </summary>
		internal int RSpace;

		/// <summary>
		/// 視窗內可繪圖區的長度
		/// </summary>
		internal int ShowDataRecord = 0;

		/// <summary>
		/// 主視窗最右邊一筆資料的記錄索引
		/// </summary>
		internal int ShowDataIndex = 0;

		/// <summary>
		/// Set by OnMouseMove while the pointer is inside RectDraw and cleared on every move;
		/// DrawAlt draws an extra inner frame while it is true.
		/// </summary>
		internal bool bWindowActive = false;
		/// <summary>
		/// Copy of PowPoint.UpdateTime taken after the last compute; each Compute method compares
		/// it with the series' current value to choose between a full rebuild and an update of the
		/// last bar only.
		/// </summary>
		private DateTime UpdateTime;			//資料更新時間的反應用變數

		/// <summary>
		/// Supplies the parameter arrays, TechBarWidth (pixels per bar, used in every x
		/// coordinate), the mouse cursor and the panel popup menu.
		/// </summary>
		private TechLineControl m_Parent;		//上層TechLineControl類別
		/// <summary>
		/// Series drawn last time; DrawBody compares the incoming reference with this one and drops
		/// all cached series when they differ.
		/// </summary>
		internal PowClass PowPoint;				//指向主視窗的股價資料
		/// <summary>
		/// Per-parameter smoothed gain average as it stood before the last bar, saved during a full
		/// ComputeRSI2 pass so a later update of only the last bar can resume from it.
		/// </summary>
		private float[] RSI2FinalUp;			//RSI平滑綫漲幅均值前一項指標
		private float[] RSI2FinalDown;			//RSI平滑綫跌幅均值前一項指標
		/// <summary>
		/// Slot 0 holds the fast average and slot 1 the slow average as they stood before the last
		/// bar; ComputeMACD saves them in its full pass and reads them in its last-bar update.
		/// </summary>
		private float[] EMAFinal;				//MACD 用到前一項EMA
		/// <summary>
		/// Up to five computed series, each one value per price bar; null means not yet computed.
		/// For most types, slot i belongs to period dataParame[i]; KD uses [0]=K and [1]=D; MACD
		/// uses [0]=DIF, [1]=signal, [2]=histogram; DMI uses [0]=+DI, [1]=-DI, [2]=ADX.
		/// </summary>
		private float[][] data = new float[5][];	//副圖的資料

		/// <summary>
		/// 副圖也窗的技術指標種類
		/// </summary>
		private TechTypes m_Type;

		/// <summary>
		/// 最小的視窗高度
		/// </summary>
		internal static int minHeight = 100;

		/// <summary>
		/// 最小的視窗寬度
		/// </summary>
		internal static int minWidth = 100;

		/// <summary>
		/// 主圖視窗類別
		/// </summary>
		private MainWindow MainWin;

		/// <summary>
		/// 取得技術指標的中文名稱
		/// </summary>
		/// <param name="type">指標</param>
		/// <returns>中文名稱</returns>
		internal static string GetTechTypeName(TechTypes type)
		{
			// Returns the bracketed display name that DrawBody passes through Language.Translate
			// for the title box.
			switch(type)
			{
					case TechTypes.AvgVolumn:return "【均量】";
					case TechTypes.RSI:	return "【ＲＳＩ】";
					case TechTypes.KD: return "【ＫＤ線】";
					case TechTypes.William: return "【威廉指標】";
					case TechTypes.PSY: return "【心理線】";
					case TechTypes.MACD: return "【ＭＡＣＤ】";
					case TechTypes.MTM: return "【動量指標】";
					case TechTypes.OBV: return "【ＯＢＶ】";
					case TechTypes.AR: return "【ＡＲ指標】";
					case TechTypes.BR: return "【ＢＲ指標】";
					case TechTypes.VR: return "【ＶＲ指標】";
					case TechTypes.Bias: return "【乖離率】";
					case TechTypes.Bias3_6: return "【3-6乖離率】";
					case TechTypes.RSI_2: return "【ＲＳＩ平滑】";
					case TechTypes.DMI: return "【趨向指標】";
					case TechTypes.Lon: return "【融資】";
					case TechTypes.Stock: return "【融券】";
					case TechTypes.Twf: return "【外資】";
					case TechTypes.Pt: return "【未平倉】";
					case TechTypes.RSV: return "【ＲＳＶ】";
					case TechTypes.BBP: return "【%BB】";
			}
			// A value not in the switch falls through to a fallback text followed by its number,
			// so (TechTypes)99 yields the fallback text with "99".
			return "未知指標"+((int)type).ToString();
		}

		/// <summary>
		/// 該副圖指標的引數陣列
		/// </summary>
		private short[] dataParame
		{
			get
			{
				// Maps the current type to its period array held by the parent; an entry of 0
				// switches that line off. Every Compute, Draw and Info method reads .Length and
				// elements of this array directly.
				switch (m_Type)
				{
					case TechTypes.AvgVolumn:
						return m_Parent.techLineParameter.m_TechLineParameterAvgVolumn;
					case TechTypes.RSI:
						return m_Parent.techLineParameter.m_TechLineParameterRSI;
					case TechTypes.RSI_2:
						return m_Parent.techLineParameter.m_TechLineParameterRSI2;
					case TechTypes.KD:
						return m_Parent.techLineParameter.m_TechLineParameterKD;
					case TechTypes.William:
						return m_Parent.techLineParameter.m_TechLineParameterWilliam;
					case TechTypes.PSY:
						return m_Parent.techLineParameter.m_TechLineParameterPSY;
					case TechTypes.MACD:
						return m_Parent.techLineParameter.m_TechLineParameterMACD;
					case TechTypes.MTM:
						return m_Parent.techLineParameter.m_TechLineParameterMTM;
					case TechTypes.OBV:
						return m_Parent.techLineParameter.m_TechLineParameterOBV;
					case TechTypes.AR:
						return m_Parent.techLineParameter.m_TechLineParameterAR;
					case TechTypes.BR:
						return m_Parent.techLineParameter.m_TechLineParameterBR;
					case TechTypes.VR:
						return m_Parent.techLineParameter.m_TechLineParameterVR;
					case TechTypes.Bias:
						return m_Parent.techLineParameter.m_TechLineParameterBias;
					case TechTypes.Bias3_6:
						return m_Parent.techLineParameter.m_TechLineParameterBias3_6;
					case TechTypes.DMI:
						return m_Parent.techLineParameter.m_TechLineParameterDMI;
					case TechTypes.Lon:
						return m_Parent.techLineParameter.m_TechLineParameterLon;
					case TechTypes.Stock:
						return m_Parent.techLineParameter.m_TechLineParameterStock;
					case TechTypes.Twf:
						return m_Parent.techLineParameter.m_TechLineParameterTwf;
					case TechTypes.Pt:
						return m_Parent.techLineParameter.m_TechLineParameterPt;
					case TechTypes.RSV:
						return m_Parent.techLineParameter.m_TechLineParameterRSV;
					case TechTypes.BBP:
						return m_Parent.techLineParameter.m_TechLineParameterBBPercent;
				}
				// Only reached for a type not listed above.
				return null;
			}
		}


		public TechTypes Type
		{
			get
			{
				return m_Type;
			}
			// The setter always goes through SetDataType, so assigning even the same type clears
			// every cached series and the running smoothing state.
			set
			{
				SetDataType(value);
			}
		}

		/// <summary>
		/// Starts with an empty rectangle and zero margins; a later Resize call gives the panel its
		/// real layout.
		/// </summary>
		public SonWindow(TechLineControl Parent, MainWindow MainWin) : this(Parent, new Rectangle(), 0, 0, MainWin)
		{
		}

		public SonWindow(TechLineControl Parent,Rectangle Rect, int L, int R, MainWindow MainWin)
		{
			// m_Parent must be stored before Resize runs, because Resize reads
			// m_Parent.TechBarWidth.
			m_Parent		= Parent;
			LSpace			= L;
			RSpace			= R;
			this.MainWin	= MainWin;
			// Rectangle is a struct, so this zeroes RectDraw; Resize then fills in each field.
			RectDraw		= new Rectangle();
			Resize(Rect);
		}

		/// <summary>
		/// 改變視窗大小與視窗內左右邊界
		/// </summary>
		/// <param name="Rect">新大小</param>
		/// <param name="L">新左邊界</param>
		/// <param name="R">新右邊界</param>
		public void Resize(Rectangle Rect, int L, int R)
		{
			RectMain	= Rect;
			LSpace		= L;
			RSpace		= R;
			// The drawing area is inset by LSpace on the left, RSpace on the right and 2 px at top
			// and bottom. For example, RectMain (0,100,600,150) with L=50 and R=80 gives RectDraw
			// (50,102,470,146).
			RectDraw.X		= RectMain.X + LSpace;
			RectDraw.Y		= RectMain.Y + 2;
			RectDraw.Width	= RectMain.Width - LSpace - RSpace;
			RectDraw.Height	= RectMain.Height - 4;
			// These limits are static, so they are shared by every panel and the last Resize call
			// sets them. The minimum width fits both margins plus two bars; with L=50, R=80 and
			// TechBarWidth=6 it is 142.
			minWidth		= LSpace + RSpace + m_Parent.TechBarWidth*2;
			// Minimum height is two text lines of the shared font.
			minHeight		= TechLineControl.TextFont.Height * 2;
		}
		/// <summary>
		/// 改變視窗大小
		/// </summary>
		/// <param name="Rect">新大小</param>
		public void Resize(Rectangle Rect)
		{
			// Keeps the current margins and changes only the rectangle.
			Resize(Rect, LSpace, RSpace);
		}

		/// <summary>
		/// 改變視窗內左右邊界
		/// </summary>
		/// <param name="L">新左邊界</param>
		/// <param name="R">新右邊界</param>
		public virtual void SetSpace(int L, int R)
		{
			// Keeps the current rectangle and changes only the margins.
			Resize(RectMain, L, R);
		}

		/// <summary>
		/// 把資料設為未計算
		/// </summary>
		private void Reset()
		{
			// Nulling each slot makes the next Compute call reallocate and rebuild it; UpdateTime
			// is left as it was.
			for(int i = 0; i < data.Length; i++)
			{
				data[i] = null;
			}
		}

		/// <summary>
		/// 依照視窗的技術分析指標初設資料及重設資料
		/// </summary>
		private void SetDataType(TechTypes type)
		{
			// m_Type is set first because dataParame reads m_Type when sizing the RSI_2 arrays
			// below.
			m_Type = type;
			Reset();
			//設定資料及重設資料
			RSI2FinalUp = null;
			RSI2FinalDown = null;
			EMAFinal = null;
			// Only RSI_2 and MACD carry state between a full pass and a last-bar update. RSI_2
			// needs one slot per period, and MACD needs the fast and slow averages.
			switch(m_Type)
			{
				case TechTypes.RSI_2:
					RSI2FinalUp = new float[dataParame.Length];
					RSI2FinalDown = new float[dataParame.Length];
					break;
				case TechTypes.MACD:
					EMAFinal = new float[2];
					break;
			}
		}

		/// <summary>
		/// 以指定股價資料繪出副圖
		/// </summary>
		/// <param name="PowPoint">股價資料</param>
		/// <param name="g">繪圖工具</param>
		public void DrawBody(PowClass PowPoint, Graphics g)
		{
			//繪出主圖視窗螢幕上右邊顯示的最後一個K棒資料在股價資料中的記錄序號
			this.ShowDataIndex = MainWin.DataShowIndex;
			//繪出螢幕上共可顯示幾根K棒
			this.ShowDataRecord = (RectDraw.Width - 10) / m_Parent.TechBarWidth;

			// ShowDataRecord is the number of bars that fit, counting 10 px of padding; a width of
			// 470 with 6 px bars gives 76. The comparison is by reference, so a different series
			// object drops all cached series.
			if(this.PowPoint != PowPoint)
			{
				Reset();
			}
			this.PowPoint = PowPoint;

			//以窗景底色填滿圖表顯示區
			g.FillRectangle(new SolidBrush(ColorSettings.ColorWaveBackground), RectDraw.X, RectDraw.Y, RectDraw.Width, RectDraw.Height);
			//繪出圖表顯示區的框線
			g.DrawRectangle(new Pen(ColorSettings.ColorWaveFrame), RectDraw.X, RectDraw.Y, RectDraw.Width, RectDraw.Height);
			// The background and frame are already painted, so an empty or invalid panel still
			// shows its box.
			if(PowPoint==null ||this.ShowDataIndex<0||this.ShowDataRecord<=0)
				return;

			// Last ends at the oldest index visited. DateTimeHead holds the period being compared
			// (year, month or hour), and a vertical separator is drawn whenever it changes.
			int Last = -1;
			bool bDateTimeLine = false;
			int DateTimeHead =-1;
			// Monthly bars are split at a change of year, weekly and daily bars at a change of
			// month, and intraday bars at a change of hour.
			if(PowPoint.TimeType == PowClass.TimeTypes.Month)
			{
				DateTimeHead = PowPoint[ShowDataIndex].Year;
			}
			else if(PowPoint.TimeType == PowClass.TimeTypes.Week ||
				PowPoint.TimeType == PowClass.TimeTypes.Day)
			{
				DateTimeHead = PowPoint[ShowDataIndex].Month;
			}
			else
			{
				DateTimeHead = PowPoint[ShowDataIndex].Hour;
			}
			// j=0 is the rightmost bar (ShowDataIndex); the walk moves left and stops at the first
			// record or when the panel is full.
			for(int j=0;j<ShowDataRecord && this.ShowDataIndex-j>=0;j++)
			{
				Last = this.ShowDataIndex-j;
				if(PowPoint.TimeType == PowClass.TimeTypes.Month)
				{
					if(DateTimeHead!=PowPoint[Last].Year)
					{
						DateTimeHead = PowPoint[Last].Year;
						bDateTimeLine = true;
					}
				}
				else if(PowPoint.TimeType == PowClass.TimeTypes.Week ||
					PowPoint.TimeType == PowClass.TimeTypes.Day)
				{
					// Also marks a change of year between neighbours, so a month number that
					// repeats across a year gap still gets a separator.
					if(DateTimeHead != PowPoint[Last].Month || (j>0&&PowPoint[Last].Year!=PowPoint[Last+1].Year))
					{
						DateTimeHead = PowPoint[Last].Month;
						bDateTimeLine = true;
					}
				}
				else if(PowPoint.TimeType == PowClass.TimeTypes.OneMinute ||
					PowPoint.TimeType == PowClass.TimeTypes.TenMinute)
				{
					// For intervals under an hour, a change of hour marks a boundary; for any
					// interval, a change of day between neighbours does too.
					if( (DateTimeHead!=PowPoint[Last].Hour&&PowPoint.Interval<60)
						|| (j>0&&PowPoint[Last].Day!=PowPoint[Last+1].Day))
					{
						DateTimeHead = PowPoint[Last].Hour;
						bDateTimeLine = true;
					}
					else if(j>0&&(PowPoint[Last].Hour*60+PowPoint[Last].Minute)/PowPoint.Interval!=
						(PowPoint[Last+1].Hour*60+PowPoint[Last+1].Minute)/PowPoint.Interval-1 )
					{
						bDateTimeLine = true;
					}
				}

				if(bDateTimeLine)
				{
					// Bar j fills from right-TechBarWidth*(j+1)-5 for TechBarWidth-1 pixels, so
					// x=right-TechBarWidth*j-5 is its right border: the line sits between bar j
					// and the newer bar beside it.
					g.DrawLine(new Pen(ColorSettings.ColorDateTimeLine),
						RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-5, RectDraw.Y+1,
						RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-5, RectDraw.Y+RectDraw.Height-1);
					bDateTimeLine = false;
				}

			}

			// When the walk reached record 0, ShowDataIndex-Last+1 equals j+1, which puts this
			// line at the left border of the very first bar.
			if(Last==0)
				g.DrawLine(new Pen(ColorSettings.ColorDateTimeLine),
					RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(ShowDataIndex-Last+1)-5, RectDraw.Y+1,
					RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(ShowDataIndex-Last+1)-5, RectDraw.Y+RectDraw.Height-1);

		    if(PowPoint == null)
			   return;
			//繪出副圖視窗左上角顯示的技術分析線名稱
			string m_TechLine = Language.Translate(GetTechTypeName(this.m_Type));
			// The title box is drawn in the right margin beside RectDraw, at the top of RectMain,
			// sized to the measured text.
			ControlPaint.DrawBorder3D(g, RectDraw.X + RectDraw.Width + 1, RectMain.Y-3, (int)g.MeasureString(m_TechLine, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight()+2, Border3DStyle.RaisedInner);
			g.DrawString(m_TechLine, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorSonTitleText), RectDraw.X + RectDraw.Width + 1, RectMain.Y+(int)TechLineControl.TextFont.GetHeight()-2-TechLineControl.TextFont.GetHeight());

			// RectTitle is only set here, so OnMouseMove and OnMouseClickL can hit-test the title
			// only after the first successful paint.
			RectTitle.X = RectDraw.X + RectDraw.Width + 1;
			RectTitle.Y = RectMain.Y;
			RectTitle.Width = (int)g.MeasureString(m_TechLine, TechLineControl.TextFont).Width;
			RectTitle.Height = (int)TechLineControl.TextFont.GetHeight();

			// Each case computes first and then draws, because the drawers only read data. The
			// RSI-like drawer uses a fixed 0–100 scale; DrawMTMLike, called with 0,0 in every case
			// here, finds its range from the data; DrawPtLike draws the single carried-forward
			// series.
			switch(m_Type)
			{
				case TechTypes.AvgVolumn:
					ComputeAvgVolumn();
					DrawAvgVolumn(g);
					break;
				case TechTypes.RSI:
					ComputeRSI();
					DrawRSILike(g);
					break;
				case TechTypes.RSI_2:
					ComputeRSI2();
					DrawRSILike(g);
					break;
				case TechTypes.KD:
					ComputeKD();
					DrawRSILike(g);
					break;
				case TechTypes.William:
					ComputeWilliam();
					DrawWilliam(g);
					break;
				case TechTypes.PSY:
					ComputePSY();
					DrawRSILike(g);
					break;
				case TechTypes.MACD:
					ComputeMACD();
					DrawMACD(g);
					break;
				case TechTypes.MTM:
					ComputeMTM();
					DrawMTMLike(g, 0, 0);
					break;
				case TechTypes.OBV:
					ComputeOBV();
					DrawMTMLike(g, 0, 0);
					break;
				case TechTypes.AR:
					ComputeAR();
					DrawMTMLike(g, 0, 0);
					break;
				case TechTypes.BR:
					ComputeBR();
					DrawMTMLike(g, 0, 0);
					break;
				case TechTypes.VR:
					ComputeVR();
					DrawMTMLike(g, 0, 0);
					break;
				case TechTypes.Bias:
					ComputeBias();
					DrawMTMLike(g, 0, 0);
					break;
				case TechTypes.Bias3_6:
					ComputeBias3_6();
					DrawMTMLike(g, 0, 0);
					break;
				case TechTypes.DMI:
					ComputeDMI();
					DrawDMI(g);
					break;
				case TechTypes.Lon:
					ComputeLon();
					DrawPtLike(g, 3);
					break;
				case TechTypes.Stock:
					ComputeStock();
					DrawPtLike(g, 1);
					break;
				case TechTypes.Twf:
					ComputeTwf();
					DrawPtLike(g, 1);
					break;
				case TechTypes.Pt:
					ComputePt();
					DrawPtLike(g, 3);
					break;
				case TechTypes.RSV:
					ComputeRSV();
					DrawRSILike(g);
					break;
				case TechTypes.BBP:
				{
						// For this type, DrawBBPInfo(Graphics) draws the full chart, not just a
						// readout.
						ComputeBBP();
						DrawBBPInfo(g);
						break;
				}
			}
		}

		/// <summary>
		/// 繪出均量
		/// </summary>
		/// <param name="g">繪圖零件</param>
		private void DrawAvgVolumn(Graphics g)
		{
			// An empty series returns before any index is read.
			if(PowPoint.Count<=0)
				return;
			//取得螢幕右邊第一根K線高度，爾後繪出所有線狀體須同比太調整
			double maxv;
			// When is_didx is 1, deal_money is charted; otherwise volumn is charted. Every loop
			// below makes the same choice.
			if(PowPoint.is_didx==1)
				maxv =  PowPoint[ShowDataIndex].deal_money;
			else
				maxv =  PowPoint[ShowDataIndex].volumn;
			// maxisum totals the visible raw values for the average used to pick a scale; maxv
			// collects the visible maximum, seeded from the rightmost bar.
			double maxisum = 0.0d;
			int i;
			int j;
			//找出可顯示區最大的交投均量
			for(j=0;j<ShowDataRecord && ShowDataIndex-j>=0;j++)
			{
				// Skips indexes beyond the series, which happens when the main window's index is
				// ahead of this series.
				if(PowPoint.Count>ShowDataIndex-j)
				{
					if(PowPoint.is_didx==1)
					{
						if(maxv < PowPoint[ShowDataIndex-j].deal_money)
							maxv = (double)PowPoint[ShowDataIndex-j].deal_money;
						maxisum+=PowPoint[ShowDataIndex-j].deal_money;
					}
					else
					{
						if(maxv < PowPoint[ShowDataIndex-j].volumn)
							maxv = (double)PowPoint[ShowDataIndex-j].volumn;
						maxisum+=PowPoint[ShowDataIndex-j].volumn;
					}
					// When this user option is on, the average lines also raise maxv, so they fit
					// inside the panel.
					if(UserDefine.bVolumnMaxWithAvgInfo)
					{
						for( i =0;i<dataParame.Length;i++)
						{
							if(dataParame[i]!=0 && data[i]!=null && data[i].Length>ShowDataIndex-j)
							{
								if(maxv < data[i][ShowDataIndex - j])
									maxv = data[i][ShowDataIndex - j];
							}
						}
					}
				}
			}
			// If every visible value is zero, nothing more is drawn.
			if(maxv <=0 )
				return;
			// Adds 5% headroom above the tallest value.
			maxv*=1.05;
			//依可繪圖區的高度為基準找出一個較恰當的價格分隔標示
			int W = (int)Math.Floor(this.RectDraw.Height/(double)((int)TechLineControl.TextFont.GetHeight()));
			int HeadPrice = (int)Math.Ceiling(maxv / W);
			int m = (int)(Math.Log(HeadPrice)/Math.Log(10));
			int k = (int)Math.Ceiling(HeadPrice / Math.Pow(10, m));
			HeadPrice = (int)(k * Math.Pow(10, m));
			//由於HeadPrice的的標價是由下往上列印,所以要找出一個比最高價小卻幾近的往上跳數
			//找出與一開始的跳檔價差的比率
			double ay = (this.RectDraw.Height-2)/maxv;
			// Chooses the vertical mapping. An average below a third of maxv uses the sine curve
			// (nT=1), which lifts small values; at x=0.5 of full scale the bar is 0.707 of the
			// height. Above two thirds, the cosine form (nT=2) gives 1-cos, so x=0.5 becomes 0.293
			// of the height, spreading the top range. Otherwise the mapping is linear.
			int nT=0;
			// Divides by the number of visible bars; with ShowDataRecord 76 and ShowDataIndex 30
			// that is 31.
			double avg=maxisum/(Math.Min(ShowDataRecord,ShowDataIndex+1));
			if(avg<maxv/3)
				nT=1;
			else
				if(avg>maxv/3*2)
					nT=2;
			if(nT==1)
			{
				// Gridlines fall at multiples of HeadPrice until they come within half a text line
				// of the top. They use the same sine mapping as the bars, so the labels line up
				// with bar heights.
				for(j=1;HeadPrice*ay*j<this.RectDraw.Height - (int)TechLineControl.TextFont.GetHeight()/2;j++)
				{
					int y = RectDraw.Y+RectDraw.Height - (int)(Math.Sin( 1.0*HeadPrice * j * ay/this.RectDraw.Height*Math.PI/2 ) * RectDraw.Height);
					g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
						RectDraw.X + 1, y,
						RectDraw.X + RectDraw.Width -2, y);
					string Price;
					// deal_money labels are divided by 100 with a unit suffix. Monthly or weekly
					// volume, when maxv is over 10000, is divided by 1000; so step 9000 with j=2
					// reads 18 with the suffix.
					if(PowPoint.is_didx==1)
					{
						int lPrice = (int)( HeadPrice*j/100);
						Price = lPrice.ToString()+Language.Translate("億");
					}
					else
					{
						if((PowPoint.TimeType==PowClass.TimeTypes.Month
							||PowPoint.TimeType==PowClass.TimeTypes.Week)&&maxv>10000)
						{
							long lPrice = (long)(HeadPrice*j/1000);
							Price = lPrice.ToString()+Language.Translate("仟");
						}
						else
						{
							long lPrice = (long)(HeadPrice*j);
							Price = lPrice.ToString();
						}
					}
					// The label goes in the left margin when it fits there. Otherwise a background
					// box is painted at x=1 and the label is drawn over the chart's left edge.
					if(RectDraw.X-2-g.MeasureString(Price, TechLineControl.TextFont).Width>0)
						g.DrawString(Price, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorPriceMarkText),
							RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
					else
					{
						g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
							1,y - (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(Price, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
						g.DrawString(Price, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorPriceMarkText),
							1, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
					}
				}
				// Each bar is coloured by comparing open with close: up, down or equal colour.
				for(j=0;j<ShowDataRecord && ShowDataIndex-j>=0;j++)
				{
					Color color;
					if(PowPoint.Count>ShowDataIndex-j)
					{
						color = ColorSettings.ColorPriceEqual;
						if(PowPoint[ShowDataIndex-j].open < PowPoint[ShowDataIndex-j].close)
							color = ColorSettings.ColorPriceUp;
						else if(PowPoint[ShowDataIndex-j].open > PowPoint[ShowDataIndex-j].close)
							color = ColorSettings.ColorPriceDown;
						int nY;
						if(PowPoint.is_didx==1)
							nY = RectDraw.Y + RectDraw.Height-1-(int)(Math.Sin(1.0*PowPoint[ShowDataIndex-j].deal_money*ay/this.RectDraw.Height*Math.PI/2)*RectDraw.Height);
						else
							nY = RectDraw.Y + RectDraw.Height-1-(int)(Math.Sin(1.0*PowPoint[ShowDataIndex-j].volumn*ay/this.RectDraw.Height*Math.PI/2)*RectDraw.Height);
						// One pixel of each slot is left empty to separate bars; the bar runs from
						// nY down to the bottom of the drawing area.
						g.FillRectangle(new SolidBrush(color),
							RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-5,
							nY, m_Parent.TechBarWidth-1,RectDraw.Y + RectDraw.Height - nY);
					}
				}
				//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
				Pen pen;
				// A line is drawn only when its period is non-zero and its series exists and is at
				// least as long as the period. The pen colour index matches the parameter slot.
				for(i = 0; i<dataParame.Length; i++)
				{
					if(dataParame[i]!=0 && data[i]!=null && data[i].Length>=dataParame[i])
					{
						pen = new Pen(ColorSettings.ColorTechLine[i]);
						// The loop stops before index 0 because each segment also reads the
						// previous index.
						for(j=0;j<ShowDataRecord-1 && ShowDataIndex-j>0;j++)
						{
							if(data[i].Length>ShowDataIndex-j)
							{
								// Entries before period-1 hold no average. With period 5 the last
								// segment drawn joins index 5 to index 4, the first averaged
								// entry.
								if(ShowDataIndex-j<=dataParame[i]-1)
									break;
								// Segment ends sit at the centres of bars j and j+1, using the
								// same sine mapping as the bars.
								int y1 = RectDraw.Y + RectDraw.Height-1-(int)(Math.Sin(1.0*data[i][ShowDataIndex-j]*ay/this.RectDraw.Height*Math.PI/2)*RectDraw.Height);
								int y2 = RectDraw.Y + RectDraw.Height-1-(int)(Math.Sin(1.0*data[i][ShowDataIndex-j-1]*ay/this.RectDraw.Height*Math.PI/2)*RectDraw.Height);
								//超過可繪圖區塊部織繪製
								if(data[i][ShowDataIndex-j]*ay <=this.RectDraw.Height && data[i][ShowDataIndex-j-1]*ay <=this.RectDraw.Height)
								g.DrawLine(pen,
									RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-5-1, y1,
									RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-m_Parent.TechBarWidth/2-5, y2);
							}
						}
					}
				}
				// Returns so the linear branch below does not draw over this one.
				return;
			}
			// Mirror of the branch above with the cosine mapping: y grows from the top by
			// cos(x·π/2)·height.
			if(nT==2)
			{
				for(j=1;HeadPrice*ay*j<this.RectDraw.Height - (int)TechLineControl.TextFont.GetHeight()/2;j++)
				{

					int y = RectDraw.Y+ (int)(Math.Cos( 1.0*HeadPrice * j * ay/this.RectDraw.Height*Math.PI/2 ) * RectDraw.Height);
					g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
						RectDraw.X + 1, y,
						RectDraw.X + RectDraw.Width -2, y);
					string Price;
					if(PowPoint.is_didx==1)
					{
						int lPrice = (int)( HeadPrice*j/100);
						Price = lPrice.ToString()+Language.Translate("億");
					}
					else
					{
						if((PowPoint.TimeType==PowClass.TimeTypes.Month
							||PowPoint.TimeType==PowClass.TimeTypes.Week)&&maxv>10000)
						{
							long lPrice = (long)(HeadPrice*j/1000);
							Price = lPrice.ToString()+Language.Translate("仟");
						}
						else
						{
							long lPrice = (long)(HeadPrice*j);
							Price = lPrice.ToString();
						}
					}
					if(RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width>0)
						g.DrawString(Price, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorPriceMarkText),
							RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
					else
					{
						g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
							1,y - (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(Price, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
						g.DrawString(Price, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorPriceMarkText),
							1, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
					}
				}
				for(j=0;j<ShowDataRecord && ShowDataIndex-j>=0;j++)
				{
					Color color;
					if(PowPoint.Count>ShowDataIndex-j)
					{
						color = ColorSettings.ColorPriceEqual;
						if(PowPoint[ShowDataIndex-j].open < PowPoint[ShowDataIndex-j].close)
							color = ColorSettings.ColorPriceUp;
						else if(PowPoint[ShowDataIndex-j].open > PowPoint[ShowDataIndex-j].close)
							color = ColorSettings.ColorPriceDown;
						int nY;
						if(PowPoint.is_didx==1)
							nY = RectDraw.Y-1+(int)(Math.Cos(1.0*PowPoint[ShowDataIndex-j].deal_money*ay/this.RectDraw.Height*Math.PI/2)*RectDraw.Height);
						else
							nY = RectDraw.Y-1+(int)(Math.Cos(1.0*PowPoint[ShowDataIndex-j].volumn*ay/this.RectDraw.Height*Math.PI/2)*RectDraw.Height);
						g.FillRectangle(
							new SolidBrush(color),
							RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-5,
							nY, m_Parent.TechBarWidth-1,RectDraw.Y + RectDraw.Height - nY);
					}
				}
				//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
				Pen pen;
				for(i = 0; i<dataParame.Length; i++)
				{
					if(dataParame[i]!=0 && data[i]!=null && data[i].Length>=dataParame[i])
					{
						pen = new Pen(ColorSettings.ColorTechLine[i]);
						for(j=0;j<ShowDataRecord-1 && ShowDataIndex-j>0;j++)
						{
							if(data[i].Length>ShowDataIndex-j)
							{
								if(ShowDataIndex-j<=dataParame[i]-1)
									break;
								int y1 = RectDraw.Y-1+(int)(Math.Cos(1.0*(data[i][ShowDataIndex-j])*ay/this.RectDraw.Height*Math.PI/2)*RectDraw.Height);
								int y2 = RectDraw.Y-1+(int)(Math.Cos(1.0*(data[i][ShowDataIndex-j-1])*ay/this.RectDraw.Height*Math.PI/2)*RectDraw.Height);
								//超過可繪圖區塊部織繪製
								if(data[i][ShowDataIndex-j]*ay <=this.RectDraw.Height && data[i][ShowDataIndex-j-1]*ay <=this.RectDraw.Height)
									g.DrawLine(pen,
									RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-5-1, y1,
									RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-m_Parent.TechBarWidth/2-5, y2);
							}
						}
					}
				}
				return;
			}

			// Linear mapping: a value v sits v*ay pixels above the bottom.
			for(j=1;HeadPrice*ay*j<this.RectDraw.Height - (int)TechLineControl.TextFont.GetHeight()/2;j++)
			{

				int y = RectDraw.Y+RectDraw.Height - (int)(HeadPrice*j*ay);
				g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
					RectDraw.X + 1, y,
					RectDraw.X + RectDraw.Width -2, y);
				string Price;
				if(PowPoint.is_didx==1)
					Price = (HeadPrice*j/100).ToString()+Language.Translate("億");
				else
				{
 					if((PowPoint.TimeType==PowClass.TimeTypes.Month
						||PowPoint.TimeType==PowClass.TimeTypes.Week)&&maxv>10000)
					{
						long lPrice = (long)(HeadPrice*j/1000);
						Price = lPrice.ToString()+Language.Translate("仟");
					}
					else
					{
						Price = ((long)(HeadPrice*j)).ToString();
					}
				}
				if(RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width>0)
					g.DrawString(Price, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				else
				{
					g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
						1,y - (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(Price, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
					g.DrawString(Price, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						1, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				}
			}
			for(j=0;j<ShowDataRecord && ShowDataIndex-j>=0;j++)
			{
				Color color;
				// Same colouring and bar layout as above, with height proportional to the value.
				if(PowPoint.Count>ShowDataIndex-j)
				{
					color = ColorSettings.ColorPriceEqual;
					if(PowPoint[ShowDataIndex-j].open < PowPoint[ShowDataIndex-j].close)
						color = ColorSettings.ColorPriceUp;
					else if(PowPoint[ShowDataIndex-j].open > PowPoint[ShowDataIndex-j].close)
						color = ColorSettings.ColorPriceDown;
					int nY;
					if(PowPoint.is_didx==1)
						nY = RectDraw.Y + RectDraw.Height-1-(int)(PowPoint[ShowDataIndex-j].deal_money*ay);
					else
						nY = RectDraw.Y + RectDraw.Height-1-(int)(PowPoint[ShowDataIndex-j].volumn*ay);

					g.FillRectangle(
						new SolidBrush(color),
						RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-5,
						nY, m_Parent.TechBarWidth-1,RectDraw.Y + RectDraw.Height - nY);
				}
			}
			//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
			for(i = 0; i<dataParame.Length; i++)
			{
				// The usable-series test matches the one used in the curved branches.
				if(dataParame[i]!=0 && data[i]!=null && data[i].Length>=dataParame[i])
				{
					Pen pen = new Pen(ColorSettings.ColorTechLine[i]);
					for(j=0;j<ShowDataRecord-1 && ShowDataIndex-j>0;j++)
					{
						// This branch requires the series to cover ShowDataIndex itself, not just
						// each index visited.
						if(data[i].Length>ShowDataIndex)
						{
							if(ShowDataIndex-j<=dataParame[i]-1)
								break;
							int y1 = RectDraw.Y + RectDraw.Height-1-(int)(data[i][ShowDataIndex-j]*ay);
							int y2 = RectDraw.Y + RectDraw.Height-1-(int)(data[i][ShowDataIndex-j-1]*ay);
							g.DrawLine(pen,
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-5-1, y1,
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-m_Parent.TechBarWidth/2-5, y2);
						}
					}
				}
			}
		}

		/// <summary>
		/// 繪出RSI類型的指標
		/// </summary>
		/// <param name="g">繪圖零件</param>
		private void DrawRSILike(Graphics g)
		{  //繪出最上方的價格標示及線
			// An empty series returns before any index is read.
			if(PowPoint.Count<=0)
				return;
			int Bottom = 0;
			int Top = 0;
			// Fixed 0–100 scale. With a height of 146, ay=1.44, so level 80 lands at 146-115 = 31
			// px below the top.
			double ay = (RectDraw.Height-2-Bottom-Top)/100.0;
			for(int j=0;j<3;j++)
			{
				// Reference lines are drawn at 20, 50 and 80.
				int[] h = {20, 50, 80};
				int y = RectDraw.Y+RectDraw.Height-Top -  (int)(h[j]*ay);
				if(y<RectDraw.Y+RectDraw.Height)
					g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
						RectDraw.X + 1, y,
						RectDraw.X + RectDraw.Width -2, y);
				string Price = h[j].ToString();
				if(RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width>0)
					g.DrawString(Price, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				else
				{
					g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
						1,y + (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(Price, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
					g.DrawString(Price, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						1, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				}
			}

			//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
			for(int i=0;i<dataParame.Length;i++)
			{
				// Same usable-series test as the other drawers.
				if(dataParame[i]!=0 && data[i]!=null && data[i].Length >= dataParame[i])
				{
					// The PowPoint.Count check stops drawing when the main window's index is past
					// the end of this series.
					for(int j=0;j<ShowDataRecord-1 && ShowDataIndex-j>0 && PowPoint.Count>ShowDataIndex;j++)
					{
						if(data[i].Length>ShowDataIndex-j)
						{
							// Entries before period-1 hold the default fill, so the line stops
							// there.
							if(ShowDataIndex-j<=dataParame[i]-1)
								break;
							int y1 = RectDraw.Y + RectDraw.Height-1-(int)(data[i][ShowDataIndex-j]*ay)-Top;
							int y2 = RectDraw.Y + RectDraw.Height-1-(int)(data[i][ShowDataIndex-j-1]*ay)-Top;
							g.DrawLine(new Pen(ColorSettings.ColorTechLine[i]),
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-5-1, y1,
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-m_Parent.TechBarWidth/2-5, y2);
						}
					}
				}
			}
		}
		/// <summary>
		/// 繪出WilliamLike類型的指標
		/// </summary>
		/// <param name="g">繪圖零件</param>
		private void DrawWilliam(Graphics g)
		{
			// An empty series returns before any index is read.
			if(PowPoint.Count<=0)
				return;
			//繪出最上方的價格標示及線
			int Bottom = 0;
			int Top = 0;
			double ay = (RectDraw.Height-2-Bottom-Top)/100.0;
			for(int j=0;j<3;j++)
			{
				int[] h = {20, 50, 80};
				// The axis is inverted: 0 sits at the top and 100 at the bottom, so level 20 is
				// drawn near the top.
				int y = RectDraw.Y+Top +  (int)(h[j]*ay);
				// Lines that would land on the frame are skipped.
				if(y<RectDraw.Y+RectDraw.Height && y>RectDraw.Y)
					g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
						RectDraw.X + 1, y,
						RectDraw.X + RectDraw.Width -2, y);
				string Price = h[j].ToString();
				if(RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width>0)
					g.DrawString(Price, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				else
				{
					g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
						1,y + (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(Price, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
					g.DrawString(Price, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						1, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				}
			}

			//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
			for(int i=0;i<dataParame.Length;i++)
			{
				// Same usable-series test as the other drawers.
				if(dataParame[i]!=0 && data[i]!=null && data[i].Length >= dataParame[i])
				{
					Pen pen = new Pen(ColorSettings.ColorTechLine[i]);
					for(int j=0;j<ShowDataRecord-1 && ShowDataIndex-j>0 && PowPoint.Count>ShowDataIndex;j++)
					{
						if(data[i].Length>ShowDataIndex-j)
						{
							if(ShowDataIndex-j<=dataParame[i]-1)
								break;
							// The value grows downward from the top, matching the inverted
							// reference lines.
							int y1 = RectDraw.Y + 1+(int)(data[i][ShowDataIndex-j]*ay)+Top;
							int y2 = RectDraw.Y + 1+(int)(data[i][ShowDataIndex-j-1]*ay)+Top;
							g.DrawLine(pen,
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-5-1, y1,
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-m_Parent.TechBarWidth/2-5, y2);
						}
					}
				}
			}
		}

		/// <summary>
		/// 繪出MACD的指標
		/// </summary>
		/// <param name="g">繪圖零件</param>
		private void DrawMACD(Graphics g)
		{
			// An empty series returns before any index is read.
			if(PowPoint.Count<=0)
				return;
			// The range defaults to -1..1 when DIF is not usable.
			float maxAY = 1;
			float minAY = -1;
			int ind1;
			int j;
			//找出可顯示此指標的區塊中的最大值與最小值
			if(dataParame[0]>0 && data[0]!=null && data[0].Length >= dataParame[1])
			{
				// The range is seeded from DIF at the rightmost bar, then widened over the visible
				// part of all three series.
				maxAY = data[0][ShowDataIndex];
				minAY = data[0][ShowDataIndex];
				for( ind1 =0;ind1<3;ind1++)
				{
					for(j=0;j<ShowDataRecord && ShowDataIndex-j>0;j++)
					{
						if(data[ind1].Length>ShowDataIndex-j)
						{
							// Each series stops at its own period-1, so the zero fill from before
							// each series starts does not stretch the range.
							if(ShowDataIndex-j<dataParame[ind1]-1)
								break;
							if(data[ind1][ShowDataIndex-j] > maxAY)
								maxAY = data[ind1][ShowDataIndex-j];
							if(data[ind1][ShowDataIndex-j] < minAY)
								minAY = data[ind1][ShowDataIndex-j];
						}
					}
				}
				// A flat range is widened by 1 on each side, so ay stays finite.
				if(maxAY==minAY)
				{
					minAY = maxAY-1;
					maxAY++;
				}
			}
			//依可繪圖區的高度為基準找出一個較恰當的價格分隔標示
			double ay = (RectDraw.Height-2)/(maxAY-minAY);
			int W = (int)Math.Ceiling((int)TechLineControl.TextFont.GetHeight()/ay);
			int m = (int)(Math.Log(maxAY-minAY-1)/Math.Log(10));
			int k = (int)Math.Ceiling(W / Math.Pow(10, m));
			W = (int)(k*Math.Pow(10, m));
			// Keeps the step at least 1, so the gridline loop advances.
			if (W <= 0)
				W = 1;
			//由於HeadPrice的的標價是由下往上列印,所以要找出一個比最高價小卻幾近的往上跳數
			int HeadPrice=0;
			// Finds the first gridline. For a negative minimum, it steps down while still above
			// minAY: with minAY=-1.5 and W=1 it starts at -1.
			if(minAY>=0)
			{
				while(HeadPrice+W < minAY)
					HeadPrice += W;
			}
			else
			{
				while(HeadPrice-W > minAY)
					HeadPrice -= W;
			}

			// Draws gridlines up the scale until they pass the top; from -1.5 with ay=36, labels
			// -1, 0, 1 and 2 are drawn and 3 would be off the top.
			for(j=0;(RectDraw.Height-(HeadPrice+j*W-minAY)*ay)>0;j++)
			{
				int y = RectDraw.Y+RectDraw.Height - (int)((HeadPrice+j*W-minAY)*ay);
				if(y<RectDraw.Y+RectDraw.Height)
					g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
						RectDraw.X + 1, y,
						RectDraw.X + RectDraw.Width -2, y);
				string Price = ((long)(HeadPrice+j*W)).ToString();
				if(RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width>0)
					g.DrawString(Price, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				else
				{
					g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
						1,y + (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(Price, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
					g.DrawString(Price, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						1, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				}
			}

			// y0 is the pixel row of value zero; histogram bars grow up or down from it.
			int y0 = this.RectDraw.Y+this.RectDraw.Height+1-(int)(ay*(0-minAY));
			// The histogram only exists after a full MACD compute has allocated slot 2.
			if(data[2]==null)
				return;
			// Runs only over indexes where the signal line is defined, from
			// dataParame[1]+dataParame[2]-2.
			for(ind1=0;ind1<ShowDataRecord && ShowDataIndex-ind1>=dataParame[1]+dataParame[2]-2;ind1++)
			{
				if(data[2].Length > (ShowDataIndex-ind1))
				{
					int y = RectDraw.Y+RectDraw.Height-1-(int)((data[2][ShowDataIndex-ind1]-minAY)*ay);
					// A positive bar is nudged up one pixel when it would have zero height; a
					// negative bar is forced at least one pixel tall.
					if(data[2][ShowDataIndex-ind1]>=0)
					{
						if(y==y0)
							--y;
						g.FillRectangle(
							new SolidBrush(ColorSettings.ColorPriceUp),
							RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(ind1+1)-5,
							y, m_Parent.TechBarWidth-1,y0 - y);
					}
					else
					{
						if(y<=y0)
							y=y0+1;
						g.FillRectangle(
							new SolidBrush(ColorSettings.ColorPriceDown),
							RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(ind1+1)-5,
							y0, m_Parent.TechBarWidth-1,y - y0);
					}
				}
			}
			//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
			Pen pen = new Pen(ColorSettings.ColorTechLine[1]);
			// The signal line (slot 1) is drawn before DIF, so DIF lies on top.
			for(ind1=0  ;ind1<ShowDataRecord-1 && ShowDataIndex-ind1>dataParame[1]+dataParame[2]-2;ind1++)
			{
				if(data[1].Length>ShowDataIndex-ind1)
				{
					int y1 = RectDraw.Y + RectDraw.Height-1-(int)((data[1][ShowDataIndex-ind1]-minAY)*ay);
					int y2 = RectDraw.Y + RectDraw.Height-1-(int)((data[1][ShowDataIndex-ind1-1]-minAY)*ay);

					g.DrawLine(pen,
						RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*ind1-m_Parent.TechBarWidth/2-5-1, y1,
						RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(ind1+1)-m_Parent.TechBarWidth/2-5, y2);
				}
			}
			pen = new Pen(ColorSettings.ColorTechLine[0]);
			// DIF is valid from index dataParame[1]-1, the first index where the slow average
			// exists.
			for(ind1=0  ;ind1<ShowDataRecord-1 && ShowDataIndex-ind1>dataParame[1]-1;ind1++)
			{
				if(data[0].Length>ShowDataIndex-ind1)
				{
					int y1 = RectDraw.Y + RectDraw.Height-1-(int)((data[0][ShowDataIndex-ind1]-minAY)*ay);
					int y2 = RectDraw.Y + RectDraw.Height-1-(int)((data[0][ShowDataIndex-ind1-1]-minAY)*ay);

					g.DrawLine(pen,
						RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*ind1-m_Parent.TechBarWidth/2-5-1, y1,
						RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(ind1+1)-m_Parent.TechBarWidth/2-5, y2);
				}
			}
		}

		/// <summary>
		/// 繪出MTMLike類型的指標
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="min">指標可能的最小值</param>
		/// <param name="max">指標可能的最大值</param>
		private void DrawMTMLike(Graphics g, float min, float max)
		{
			// An empty series returns before any index is read.
			if(PowPoint.Count<=0)
				return;
			//BottomPercent 該值代表在價格刻度下方要保留一定比例的空間
			//TopPercent 該值代表在價格刻度下上方要保留一定比例的空間
			//T為要列印的字串
			int BottomPercent = 0;
			int TopPercent=0;
			int ind1;
			int j;
			string T;
			// Equal bounds mean auto-range; every call in DrawBody passes 0,0.
			if(max == min)
			{
				for(ind1=0;ind1<dataParame.Length;ind1++)
				{
					// A series counts only when its period is non-zero and it covers
					// ShowDataIndex.
					if(dataParame[ind1]!=0 && data[ind1]!=null && data[ind1].Length >= dataParame[ind1] && data[ind1].Length > ShowDataIndex)
					{
						max = data[ind1][ShowDataIndex];
						min = data[ind1][ShowDataIndex];
						// Starts at j=1 because index ShowDataIndex seeded max and min; it stops
						// at each series' first defined value.
						for( j=1;j<ShowDataRecord && ShowDataIndex-j>0;j++)
						{
							if(ShowDataIndex-j<dataParame[ind1]-1)
								break;
							if(data[ind1][ShowDataIndex-j] > max)
								max = data[ind1][ShowDataIndex-j];
							if(data[ind1][ShowDataIndex-j] < min)
								min = data[ind1][ShowDataIndex-j];
						}
					}
				}
				// A flat range is widened by 1 on each side.
				if(max==min)
				{
					min = max-1;
					max++;
				}
				// Auto-ranged charts keep 5 px free at the top and at the bottom.
				BottomPercent = 5;
				TopPercent = 5;
			}
			//ay, 股價與畫面上長度的比例=可繪圖區過度比/(最大值-最小值)
			double ay = (this.RectDraw.Height-2-BottomPercent-TopPercent)/(max-min); //價格與畫面中長度的比例:距離螢幕底部的高度 = ((記錄高度-底部點) * ay)
			// The step is one text line's worth of value, rounded up by the range's power of ten.
			// For the range 0..100 with a height of 146: ay=1.34, ceil(12/1.34)=9, m=2, k=1, so
			// W=100.
			long W = (long)Math.Ceiling((int)TechLineControl.TextFont.GetHeight()/ay);
			long m = (long)(Math.Log(max-min)/Math.Log(10));
			long k = (long)Math.Ceiling(W / Math.Pow(10, m));
			W = (long)(k*Math.Pow(10, m));
			//由於HeadPrice的的標價是由下往上列印,所以要找出一個比最高價小卻幾近的往上跳數
			float HeadPrice=0;
			// Finds the first gridline at or just around min; with min=0 the else branch leaves it
			// at 0.
			if(min>0)
			{
				while(HeadPrice+W < min)
					HeadPrice += W;
			}
			else
			{
				while(HeadPrice-W > min)
					HeadPrice -= W;
			}
			for(j=0;this.RectDraw.Height-BottomPercent-(int)((HeadPrice+j*W-min)*ay)>TopPercent;j++)
			{
				int y = this.RectDraw.Y+this.RectDraw.Height-BottomPercent-(int)((HeadPrice+j*W-min)*ay);
				if(y<this.RectDraw.Y+this.RectDraw.Height)
					g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
						this.RectDraw.X + 1, y,
						this.RectDraw.X + this.RectDraw.Width -2, y);
				T = ((long)(HeadPrice+j*W)).ToString();
				if(RectDraw.X - 2-(int)g.MeasureString(T, TechLineControl.TextFont).Width>0)
					g.DrawString(T, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						RectDraw.X - 2-(int)g.MeasureString(T, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				else
				{
					g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
						1,y + (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(T, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
					g.DrawString(T, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						1, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				}
			}
			//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
			for(ind1 = 0; ind1<dataParame.Length; ind1++)
			{
				if(dataParame[ind1]!=0 && data[ind1]!=null && data[ind1].Length >= dataParame[ind1])
				{
					Pen pen = new Pen(ColorSettings.ColorTechLine[ind1]);
					// Same drawing rules as the RSI-like lines, offset by min and the bottom
					// margin.
					for(j=0;j<this.ShowDataRecord-1 && ShowDataIndex-j>0 && PowPoint.Count>ShowDataIndex;j++)
					{
						if(data[ind1].Length>ShowDataIndex-j)
						{
							if(ShowDataIndex-j<=dataParame[ind1]-1)
								break;
							int y1 = RectDraw.Y + RectDraw.Height-1-(int)((data[ind1][ShowDataIndex-j]-min)*ay)-BottomPercent;
							int y2 = RectDraw.Y + RectDraw.Height-1-(int)((data[ind1][ShowDataIndex-j-1]-min)*ay)-BottomPercent;
							g.DrawLine(pen,
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-5-1, y1,
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-m_Parent.TechBarWidth/2-5, y2);
						}
					}
				}
			}
		}

		/// <summary>
		/// 繪出DMI的指標
		/// </summary>
		/// <param name="g">繪圖零件</param>
		private void DrawDMI(Graphics g)
		{
			// An empty series returns before any index is read.
			if(PowPoint.Count<=0)
				return;
			//BottomPercent 該值代表在價格刻度下方要保留一定比例的空間
			//TopPercent 該值代表刻度的最大值
			//T為要列印的字串
			int TopPercent = 30;
			int ind3;
			int j;
			string T;
			double ay;
			int y1,y2;
			// Required length per series: +DI and -DI start at period-1, and ADX at 2*period-2
			// (stored as 2*period-1 so the break test below matches).
			int[] ary ={ dataParame[0],dataParame[0],dataParame[0]*2-1};
			for(ind3=0;ind3<ary.Length;ind3++)
			{
				if(ary[0]!=0 && data[ind3] !=null && data[ind3].Length >= ary[ind3])
				{
					for(j=0;j<this.ShowDataRecord-1 && ShowDataIndex-j>0 && PowPoint.Count>ShowDataIndex;j++)
					{
						if(data[ind3].Length>ShowDataIndex-j)
						{
							if(ShowDataIndex-j<=ary[ind3]-1)
								break;
							if(TopPercent < data[ind3][ShowDataIndex-j])
								TopPercent = (int)data[ind3][ShowDataIndex-j];
						}
					}
				}
			}
			// Rounds up to the next multiple of 10 strictly above: 30 becomes 40 and 47 becomes
			// 50.
			TopPercent = TopPercent/10+1;
			TopPercent *= 10;
			int BottomPercent = 0;
			//ay, 股價與畫面上長度的比例=可繪圖區過度比/最大值
			ay = (this.RectDraw.Height-2-BottomPercent)/(double)TopPercent; //價格與畫面中長度的比例:距離螢幕底部的高度 = ((記錄高度-底部點) * ay)
			// Fixed levels; drawing stops at the first level at or above the scale top, so a top
			// of 40 shows 10 and 30.
			int[] H ={10,30,50,70,90};
			for(j=0;j<H.Length;j++)
			{
				if(H[j]>=TopPercent)
					break;
				int y = this.RectDraw.Y  +this.RectDraw.Height-BottomPercent-(int)(H[j]*ay);
				if(y<this.RectDraw.Y+this.RectDraw.Height)
					g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
						this.RectDraw.X + 1, y,
						this.RectDraw.X + this.RectDraw.Width -2, y);
				T = H[j].ToString();
				if(RectDraw.X - 2-(int)g.MeasureString(T, TechLineControl.TextFont).Width>0)
					g.DrawString(T, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						RectDraw.X - 2-(int)g.MeasureString(T, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				else
				{
					g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
						1,y + (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(T, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
					g.DrawString(T, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorPriceMarkText),
						1, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
				}
			}
			//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
			for(ind3 = 0; ind3<ary.Length; ind3++)
			{
				// Same usable-series test as the scan above.
				if(ary[0]!=0 && data[ind3]!=null && data[ind3].Length >= ary[ind3])
				{
					Pen pen = new Pen(ColorSettings.ColorTechLine[ind3]);
					for(j=0;j<this.ShowDataRecord-1 && ShowDataIndex-j>0 && PowPoint.Count>ShowDataIndex;j++)
					{
						if(data[ind3].Length>ShowDataIndex-j)
						{
							if(ShowDataIndex-j<=ary[ind3]-1)
								break;
							y1 = RectDraw.Y + RectDraw.Height-1-(int)(data[ind3][ShowDataIndex-j]*ay)-BottomPercent;
							y2 = RectDraw.Y + RectDraw.Height-1-(int)(data[ind3][ShowDataIndex-j-1]*ay)-BottomPercent;
							g.DrawLine(pen,
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-5-1, y1,
								RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-m_Parent.TechBarWidth/2-5, y2);
						}
					}
				}
			}
		}

		/// <summary>
		/// 繪出未平倉、期貨、選擇權的指標
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="didx">資料頻率</param>
		private void DrawPtLike(Graphics g, int didx)
		{
			// An empty series returns before any index is read.
			if(PowPoint.Count<=0)
				return;
			//繪出最上方的價格標示及線
			int j;
			// Any exception here is printed to the console and ends the drawing for this paint.
			try
			{
				// Shows a no-data message centred in the panel. DrawBody passes didx 3 for Lon and
				// Pt and 1 for Stock and Twf, and a matching is_didx switches to a different
				// message text.
				if(data[0]==null || data[0].Length == 0 )
				{
					string T = Language.Translate("無")+Language.Translate("資料");
					if(PowPoint.is_didx==didx)
						T = Language.Translate("交易所不提供");
					if((int)g.MeasureString(T, TechLineControl.TextFont).Width <= RectDraw.Width)
						g.DrawString(T, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorInfoText),
							RectDraw.X+(RectDraw.Width-(int)g.MeasureString(T, TechLineControl.TextFont).Width)/2,
							RectDraw.Y+(int)((RectDraw.Height - TechLineControl.TextFont.GetHeight())/2));
					return;
				}
				// Values of -1 are treated as missing and skipped; max starts at 0 and min at the
				// rightmost value.
				float max = 0;
				float min = data[0][ShowDataIndex];
				for(j=0;j<ShowDataRecord && ShowDataIndex-j>=0;j++)
				{
					if(data[0][ShowDataIndex-j]!=-1)
					{
						if(data[0][ShowDataIndex-j] > max)
							max = data[0][ShowDataIndex-j];
						if(data[0][ShowDataIndex-j] < min)
							min = data[0][ShowDataIndex-j];
					}
				}

				// A flat range is widened: 500 and 500 become 499..501, while 0 and 0 become 0..1.
				if(max==min)
				{
					if(max>1)
						min = max-1;
					max++;
				}
				//ay, 股價與畫面上長度的比例=可繪圖區過度比/(最大值-最小值)
				double ay = (this.RectDraw.Height-2 )/(max-min); //價格與畫面中長度的比例:距離螢幕底部的高度 = ((記錄高度-底部點) * ay)
				// The step becomes 1, 2 or 5 times a power of ten. A raw step of 37 gives m=1 and
				// k=4, which becomes 5, so W=50; a raw step of 7 gives k=7, which rolls over to
				// W=10.
				int W = (int)Math.Ceiling((int)TechLineControl.TextFont.GetHeight()/ay);
				int m = (int)Math.Floor(Math.Log(W)/Math.Log(10));
				int k = (int)Math.Ceiling(W / Math.Pow(10, m));
				if(k>5)
				{
					k = 1;
					m++;
				}
				else if(k>2)
					k = 5;
				else if(k>1)
					k = 2;
				W = (int)(k*Math.Pow(10, m));
				// The step never drops below UserDefine.MinJumpPrice(0).
				if(W<UserDefine.MinJumpPrice(0))
					W = (int)UserDefine.MinJumpPrice(0);
				// The first gridline is the smallest positive multiple of W not below min: min
				// 1230 with W=50 starts at 1250.
				int HeadPrice = W;
				while(HeadPrice<min)
					HeadPrice+=W;

				for(j=0;(RectDraw.Height-(HeadPrice+j*W-min)*ay)>0;j++)
				{
					int y = this.RectDraw.Y+this.RectDraw.Height-(int)((HeadPrice+j*W-min)*ay);
					g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
						this.RectDraw.X + 1, y,
						this.RectDraw.X + this.RectDraw.Width -2, y);
					string Price ;

					// Unit and divisor are picked from the step size, not from each value; a
					// non-didx step of 10000 labels 350000 as 35 with the matching unit text.
					if(PowPoint.is_didx==1)
					{
						if(W>=100000)
							Price = ((HeadPrice+j*W)/100000).ToString()+Language.Translate("億");
						else if(W>=10)
							Price = ((HeadPrice+j*W)/10).ToString()+Language.Translate("萬");
						else
							Price = ((HeadPrice+j*W)).ToString()+"仟";
					}
					else
					{
						if(W>=10000000)
							Price = ((HeadPrice+j*W)/10000000).ToString()+Language.Translate("仟萬");
						else if(W>=10000)
							Price = ((HeadPrice+j*W)/10000).ToString()+Language.Translate("萬");
						else if(W>=1000)
							Price = ((HeadPrice+j*W)/1000).ToString()+Language.Translate("仟");
						else
							Price = ((HeadPrice+j*W)).ToString();
					}

					if(RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width>0)
						g.DrawString(Price, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorPriceMarkText),
							RectDraw.X - 2-(int)g.MeasureString(Price, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-TechLineControl.TextFont.GetHeight());
					else
					{
						g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
							1,y + (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(Price, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
						g.DrawString(Price, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorPriceMarkText),
							1, y + (int)TechLineControl.TextFont.GetHeight()/2-TechLineControl.TextFont.GetHeight());
					}
				}
				//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
				int y1;
				int y2;
				// Finds the date of the last auxiliary record; Lon and Stock both read LonData.
				System.DateTime dt = PowPoint[PowPoint.Count-1].DateTime;
				switch(m_Type)
				{
					case TechTypes.Lon:
						dt = PowPoint.LonData[PowPoint.LonData.Count-1].DateTime;
						break;
					case TechTypes.Stock:
						dt = PowPoint.LonData[PowPoint.LonData.Count-1].DateTime;
						break;
					case TechTypes.Twf:
						dt = PowPoint.TwfData[PowPoint.TwfData.Count-1].DateTime;
						break;
					case TechTypes.Pt:
						dt = PowPoint.PtData[PowPoint.PtData.Count-1].DateTime;
						break;
				}
				// Skips the bars to the right of that date. With ShowDataIndex 200 and a date
				// found at 195, the first 5 bars from the right are left empty; a negative result
				// is clamped to 0.
				int startIndex = ShowDataIndex - PowPoint.SeekByDateTime(dt);
				if(startIndex<0)
					startIndex = 0;
				// Stops before index 0 because each segment reads the previous index.
				for(j=startIndex;j<ShowDataRecord && (ShowDataIndex-j)>0;j++)
				{
					if(data[0].Length>ShowDataIndex-j)
					{
						y1 = RectDraw.Y + RectDraw.Height-1-(int)((data[0][ShowDataIndex-j]-min)*ay);
						y2 = RectDraw.Y + RectDraw.Height-1-(int)((data[0][ShowDataIndex-j-1]-min)*ay);
						g.DrawLine(new Pen(ColorSettings.ColorTechLine[0]),
							RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-5-1, y1,
							RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-m_Parent.TechBarWidth/2-5, y2);
					}
				}
			}
			catch(Exception ex)
			{
				// Logs and swallows the exception, so a failed paint leaves the panel partly
				// drawn.
				Console.WriteLine("DrawPtLike() Exception : "+ex.ToString());
			}
		}

		/// <summary>
		/// 在副圖視窗上放滑鼠,加繪供交談用的線
		/// </summary>
		/// <param name="g">繪圖零件</param>
		public virtual void DrawAlt(Graphics g)
		{
			// Cursor bar index shared with the main window; -1 means no cursor.
			int DataIndex =MainWin.nCurrentDataIndex;

			if(bWindowActive)
				g.DrawRectangle(new Pen(ColorSettings.ColorWaveFrame), RectDraw.X+1, RectDraw.Y+1, RectDraw.Width-2, RectDraw.Height-2);

			//判斷記錄是否存在了?
			if(PowPoint==null||PowPoint.Count == 0)
				return;
			//繪出交談線
			if(DataIndex>=0 && DataIndex<=this.ShowDataIndex)
			{
				// j is the distance from the right edge. A cursor left of the visible window is
				// pinned to the leftmost bar, and DataIndex follows so the readout matches the
				// line: index 200 with ShowDataIndex 300 and 76 bars becomes j=75 and DataIndex
				// 225.
				int j = this.ShowDataIndex-DataIndex;
				if(j>=ShowDataRecord)
				{
					j = ShowDataRecord-1;
					DataIndex = ShowDataIndex-j;
				}
				else if(j<0)
					j=0;
				// The cursor line sits one pixel left of the indicator lines' bar centre.
				g.DrawLine(new Pen(ColorSettings.ColorCrossCursor),
					RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-6, RectDraw.Y+1,
					RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-6, RectDraw.Y+RectDraw.Height-1);
			}
			else
			{
				// With no cursor, or one right of the view, the readout shows the rightmost bar.
				DataIndex = this.ShowDataIndex;
			}
			// Readout format per type: the pattern string puts each period in place of {0}, the
			// next argument is the unit suffix, and the last is the decimal count.
			switch(m_Type)
			{
				case TechTypes.AvgVolumn:
					DrawAvgVolumnInfo(g, DataIndex);
					break;
				case TechTypes.RSI:
					DrawRSILikeInfo(g, DataIndex, "{0}T:", "%", 2);
					break;
				case TechTypes.RSI_2:
					DrawRSILikeInfo(g, DataIndex, "{0}T:", "%", 2);
					break;
				case TechTypes.KD:
					DrawKDInfo(g, DataIndex, 2);
					break;
				case TechTypes.William:
					DrawRSILikeInfo(g, DataIndex, "{0}R:", "%", 2);
					break;
				case TechTypes.PSY:
					DrawRSILikeInfo(g, DataIndex, "{0}:", "%", 2);
					break;
				case TechTypes.MACD:
					DrawMACDInfo(g, DataIndex);
					break;
				case TechTypes.MTM:
					DrawRSILikeInfo(g, DataIndex, "{0}:", "", 2);
					break;
				case TechTypes.OBV:
					// An empty ExchangeID uses one of two units, chosen by is_didx; otherwise a
					// third unit with no decimals is used.
					if(PowPoint.Key.ExchangeID.CompareTo("")==0)
					{
						if(this.PowPoint.is_didx==1)
							DrawRSILikeInfo(g, DataIndex, "{0}:", Language.Translate("億"), 2);
						else
							DrawRSILikeInfo(g, DataIndex, "{0}:", Language.Translate("張"), 0);
					}
					else
						DrawRSILikeInfo(g, DataIndex, "{0}:", Language.Translate("口"), 0);
					break;
				case TechTypes.AR:
					DrawRSILikeInfo(g, DataIndex, "{0}:", "%", 2);
					break;
				case TechTypes.BR:
					DrawRSILikeInfo(g, DataIndex, "{0}:", "%", 2);
					break;
				case TechTypes.VR:
					DrawRSILikeInfo(g, DataIndex, "{0}:", "%", 2);
					break;
				case TechTypes.Bias:
					DrawRSILikeInfo(g, DataIndex, "{0}:", "%", 2);
					break;
				case TechTypes.Bias3_6:
					DrawRSILikeInfo(g, DataIndex, "3-6:", "%", 2);
					break;
				case TechTypes.DMI:
					DrawDMIInfo(g, DataIndex);
					break;
				case TechTypes.Lon:
					DrawLonInfo(g, DataIndex);
					break;
				case TechTypes.Stock:
					DrawStockInfo(g, DataIndex);
					break;
				case TechTypes.Twf:
					DrawTwfInfo(g, DataIndex);
					break;
				case TechTypes.Pt:
					DrawPtInfo(g, DataIndex);
					break;
				case TechTypes.RSV:
					DrawRSILikeInfo(g, DataIndex, "{0}T:", "%", 2);
					break;
				case TechTypes.BBP:
				{
					DrawRSILikeInfo(g, DataIndex, "{0}:", "", 2);
					break;
				}
			}
		}

		/// <summary>
		/// 繪出均量的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="index">資料記錄索引</param>
		private void DrawAvgVolumnInfo(Graphics g, int index)
		{
			// Counts the lines that have enough history at this index; nAdd starts at 1 so the
			// spacing below divides by the line count.
			int nAdd = 1,i;
			for(i = 0; i<dataParame.Length; i++)
			{
				if(dataParame[i]!=0 && index >= dataParame[i]-1)
					nAdd++;
			}
			int ay;
			ay = ay=(int)TechLineControl.TextFont.GetHeight();
			// Row spacing shares the height below one text line, capped at a text line: a height
			// of 146, a 12 px font and two lines give 67, capped to 12.
			if(nAdd > 1)
				ay =(RectDraw.Height -(int)TechLineControl.TextFont.GetHeight())/(nAdd-1);
			if(ay > TechLineControl.TextFont.GetHeight())
				ay = (int)TechLineControl.TextFont.GetHeight();
			nAdd = 0;
			for(i = 0; i<dataParame.Length; i++)
			{
				// Rows start below the title and move down one spacing per drawn line.
				if(dataParame[i]!=0 && index >= dataParame[i]-1 && data[i]!=null && data[i].Length >= dataParame[i])
				{
					string s1 = dataParame[i].ToString()+"T:";
					string s2;
					g.DrawString(s1, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorTechLine[i]),
						this.RectDraw.X+this.RectDraw.Width+5,
						this.RectMain.Y + ((int)(TechLineControl.TextFont.GetHeight())-2) * 2 + nAdd*ay-TechLineControl.TextFont.GetHeight());
					s2="";
					try
					{
						// When the index is beyond the series, continue leaves this label without
						// a value and does not advance to the next row.
						if(data[i].Length<=index)
							continue;
						// deal_money is shown divided by 100. Volume over 10000 on timeframes
						// other than day and the two minute types is divided by 1000 with a
						// thousands unit; on those timeframes only values over 1000000 are
						// divided.
						if(PowPoint.is_didx==1)
							s2 = ((int)(data[i][index]/100)).ToString()+Language.Translate("億");
						else
						{
							if(PowPoint.Key.ExchangeID=="")
							{
								if(PowPoint.TimeType!=PowClass.TimeTypes.Day &&
									PowPoint.TimeType != PowClass.TimeTypes.OneMinute &&
									PowPoint.TimeType != PowClass.TimeTypes.TenMinute &&
									data[i][index] > 10000)
									s2 = ((int)(data[i][index]/1000)).ToString()+Language.Translate("仟張");
								else
								{
									if(data[i][index] > 1000000)
										s2 = ((int)(data[i][index]/1000)).ToString()+Language.Translate("仟張");
									else
										s2 = ((int)(data[i][index])).ToString()+Language.Translate("張");
								}
							}
							else
							{
								// Entries with a non-empty ExchangeID use the contract unit with
								// the same thousands rule.
								if(PowPoint.TimeType!=PowClass.TimeTypes.Day &&
									PowPoint.TimeType != PowClass.TimeTypes.OneMinute &&
									PowPoint.TimeType != PowClass.TimeTypes.TenMinute &&
									data[i][index] > 10000)
									s2 = ((int)(data[i][index]/1000)).ToString()+Language.Translate("仟口");
								else
									s2 = ((int)(data[i][index])).ToString()+Language.Translate("口");
							}
						}
					}
					catch(Exception ex)
					{
						Console.WriteLine("DrawAvgVolumnInfo()"+ex.ToString());
					}
					g.DrawString(s2, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorInfoText),
						this.RectDraw.X+this.RectDraw.Width+(int)g.MeasureString(s1, TechLineControl.TextFont).Width+5,
						this.RectMain.Y + ((int)(TechLineControl.TextFont.GetHeight())-2) * 2 + nAdd*ay-TechLineControl.TextFont.GetHeight());
					nAdd++;
				}
			}
		}

		/// <summary>
		/// 繪出RSILike的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="index">資料記錄索引</param>
		/// <param name="HeadStrings">資料前的標頭文字</param>
		/// <param name="H2">資料後的單位文字</param>
		/// <param name="Decimal">小數點位數</param>
		private void DrawRSILikeInfo(Graphics g, int index, string HeadStrings, string H2, int Decimal)
		{
			// Splits the pattern into up to five labels; a line whose index is past the last label
			// reuses that last label.
			string[] HA = new string[5];
			int nCnt = UserDefine.SplitData_String(HeadStrings, HA, HA.Length);
			//計算在可繪圖區中可用來繪製資訊的長度
			int nAdd = 0;
			int i;
			for(i = 0; i<dataParame.Length; i++)
			{
				if(dataParame[i]!=0 && index >= dataParame[i]-1)
					nAdd++;
			}
			if(nAdd==0)
				return;
			// Row spacing is capped at a text line.
			int ay = (RectDraw.Height-(int)TechLineControl.TextFont.GetHeight())/nAdd;
			if(ay > TechLineControl.TextFont.GetHeight())
				ay = (int)TechLineControl.TextFont.GetHeight();
			//開始繪製資訊
			nAdd = 0;
			for(i = 0; i<dataParame.Length; i++)
			{
				if(dataParame[i]!=0 && index >= dataParame[i]-1 && data[i]!=null && data[i].Length >= dataParame[i])
				{
					string s1;
					nAdd++;

					if (i < nCnt)
						s1 = HA[i];
					else
						s1 = HA[nCnt - 1];

					// Replaces {0} with the period, so "{0}T:" with period 6 reads "6T:".
					int j = s1.IndexOf("{0}");
					if(j >= 0)
						s1 = s1.Substring(0, j)+dataParame[i].ToString()+s1.Substring(j+3);

					g.DrawString(s1, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorTechLine[i]),
						this.RectDraw.X+this.RectDraw.Width+5,
						this.RectMain.Y + (int)TechLineControl.TextFont.GetHeight()+nAdd*ay-TechLineControl.TextFont.GetHeight());
					string s2;
					try
					{
						// Negative values are formatted from their magnitude with a minus sign in
						// front, so the formatter always gets a non-negative number.
						if(data[i][index] < 0)
							s2 = "-"+UserDefine.FloatSeatToString(-data[i][index], Decimal)+H2;
						else
							s2 = UserDefine.FloatSeatToString(data[i][index], Decimal)+H2;
						g.DrawString(s2, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorInfoText),
							this.RectDraw.X+this.RectDraw.Width+(int)g.MeasureString(s1, TechLineControl.TextFont).Width+5,
							this.RectMain.Y + (int)TechLineControl.TextFont.GetHeight()+nAdd*ay-TechLineControl.TextFont.GetHeight());
					}
					catch(Exception ex)
					{
						// Logs the call arguments and series length, so the failing index can be
						// traced.
						string D;
						D = "DrawRSILikeInfo(g, "+index.ToString()+","+HeadStrings+","+H2+","+
							Decimal.ToString()+") data[i].length="+data[i].Length.ToString();
						Console.WriteLine(D+"\n"+ex.ToString());
					}
				}
			}
		}

		/// <summary>
		/// 繪出KD的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="index">資料記錄索引</param>
		/// <param name="Decimal">小數點位數</param>
		private void DrawKDInfo(Graphics g, int index, int Decimal)
		{//計算在可繪圖區中可用來繪製資訊的長度
			int nAdd = 0;
			int i;
			for(i = 0; i<dataParame.Length; i++)
			{
				if(dataParame[i]!=0 && index >= dataParame[i]-1)
					nAdd++;
			}
			if(nAdd==0)
				return;
			// Row spacing is capped at a text line.
			int ay = (RectDraw.Height-(int)TechLineControl.TextFont.GetHeight())/nAdd;
			if(ay > TechLineControl.TextFont.GetHeight())
				ay = (int)TechLineControl.TextFont.GetHeight();
			//開始繪製資訊
			string s1 = "";
			nAdd = 0;
			for(i = 0; i<dataParame.Length; i++)
			{
				if(dataParame[i]!=0 && index >= dataParame[i]-1 && data[i]!=null && data[i].Length >= dataParame[i])
				{
					nAdd++;
					// Slot 0 is labelled K and slot 1 D, each prefixed with the period from
					// dataParame.
					if(i == 0)
						s1 = dataParame[i].ToString()+"K:";
					else if(i == 1)
						s1 = dataParame[i].ToString()+"D:";

					g.DrawString(s1, TechLineControl.TextFont,
						new SolidBrush(ColorSettings.ColorTechLine[i]),
						this.RectDraw.X+this.RectDraw.Width+5,
						this.RectMain.Y + (int)TechLineControl.TextFont.GetHeight()+nAdd*ay-TechLineControl.TextFont.GetHeight());
					string s2;
					if(data[i][index] < 0)
						s2 = "-"+UserDefine.FloatSeatToString(-data[i][index], Decimal);
					else
						s2 = UserDefine.FloatSeatToString(data[i][index], Decimal);
					Color color = ColorSettings.ColorPriceEqual;
					// The arrow and colour compare with the previous bar, and only from index
					// period onward, where both values are computed.
					if(index >= dataParame[i])
					{
						if(data[i][index-1] >data[i][index])
						{
							s2+=Language.Translate("↓");
							color = ColorSettings.ColorPriceDown;
						}
						else if(data[i][index-1] <data[i][index])
						{
							s2+=Language.Translate("↑");
							color = ColorSettings.ColorPriceUp;
						}
					}
					g.DrawString(s2, TechLineControl.TextFont,
						new SolidBrush(color),
						this.RectDraw.X+this.RectDraw.Width+(int)g.MeasureString(s1, TechLineControl.TextFont).Width+5,
						this.RectMain.Y + (int)TechLineControl.TextFont.GetHeight()+nAdd*ay-TechLineControl.TextFont.GetHeight());
				}
			}
		}

		/// <summary>
		/// 繪出MACD的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="index">資料記錄索引</param>
		private void DrawMACDInfo(Graphics g, int index)
		{
			try
			{
				// Returns quietly when the panel has no usable data; the catch clauses below also
				// swallow missing or short series.
				if ((dataParame[0] == 0) || (index < dataParame[0] - 1) || (data[0] == null))
					return;
				//計算要使用的文字高度
				int ay =  RectDraw.Height/4;
				if(ay > TechLineControl.TextFont.GetHeight())
					ay = (int)TechLineControl.TextFont.GetHeight();
				//開始繪製資訊
				string s1, s2;
				Color color;
				int i;
				// DIF exists from dataParame[1]-1; before that, nothing is shown.
				if (index >= dataParame[1] - 1)
				{
					i=0;
					s1 = "DIF:";
					g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[i]), RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight() + (i + 1) * ay - TechLineControl.TextFont.GetHeight());
					if (data[i][index] < 0)
						s2 = "-" + UserDefine.FloatSeatToString(-data[i][index], 2);
					else
						s2 = UserDefine.FloatSeatToString(data[i][index], 2);
					color = ColorSettings.ColorPriceEqual;
					if (data[i][index - 1] > data[i][index])
					{
						s2 += Language.Translate("↓");
						color = ColorSettings.ColorPriceDown;
					}
					else if (data[i][index - 1] < data[i][index])
					{
						s2 += Language.Translate("↑");
						color = ColorSettings.ColorPriceUp;
					}
					g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(color),RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5, RectMain.Y + (int)TechLineControl.TextFont.GetHeight() + (i + 1) * ay - TechLineControl.TextFont.GetHeight());
				}
				else
					return;
				// The signal row needs index dataParame[1]+dataParame[2]-2, the first signal
				// value.
				if(index >= dataParame[1]+dataParame[2]-2)
				{
					i=1;
					s1 = "MACD:";
					g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[i]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight() + (i + 1) * ay - TechLineControl.TextFont.GetHeight());
					if (data[i][index] < 0)
						s2 = "-" + UserDefine.FloatSeatToString(-data[i][index], 2);
					else
						s2 = UserDefine.FloatSeatToString(data[i][index], 2);
					color = ColorSettings.ColorPriceEqual;
					if (data[i][index - 1] > data[i][index])
					{
						s2 += Language.Translate("↓");
						color = ColorSettings.ColorPriceDown;
					}
					else if (data[i][index - 1] < data[i][index])
					{
						s2 += Language.Translate("↑");
						color = ColorSettings.ColorPriceUp;
					}
					g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(color),RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5, RectMain.Y + (int)TechLineControl.TextFont.GetHeight() + (i + 1) * ay - TechLineControl.TextFont.GetHeight());
				}
				else
					return;
				// The histogram row needs one bar more than the signal, and its label is coloured
				// by sign.
				if(index >= dataParame[1]+dataParame[2]-1)
				{
					i=2;
					s1 = "DM:";
					color =ColorSettings.ColorPriceDown;
					if(data[i][index]>=0)
						color = ColorSettings.ColorPriceUp;
					g.DrawString(s1, TechLineControl.TextFont,new SolidBrush(color),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight() + (i + 1) * ay - TechLineControl.TextFont.GetHeight());
					if (data[i][index] < 0)
						s2 = "-" + UserDefine.FloatSeatToString(-data[i][index], 2);
					else
						s2 = UserDefine.FloatSeatToString(data[i][index], 2);
					color = ColorSettings.ColorPriceEqual;
					if (data[i][index - 1] > data[i][index])
					{
						s2 += Language.Translate("↓");
						color = ColorSettings.ColorPriceDown;
					}
					else if (data[i][index - 1] < data[i][index])
					{
						s2 += Language.Translate("↑");
						color = ColorSettings.ColorPriceUp;
					}
					g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(color),RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5, RectMain.Y + (int)TechLineControl.TextFont.GetHeight() + (i + 1) * ay - TechLineControl.TextFont.GetHeight());
				}
			}
			catch(NullReferenceException)
			{
			}
			catch(IndexOutOfRangeException)
			{
			}
		}

		/// <summary>
		/// 繪出DMI的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="index">資料記錄索引</param>
		private void DrawDMIInfo(Graphics g, int index)
		{
			// Returns quietly when the panel has no usable data.
			if ((dataParame[0] == 0) || (index < dataParame[0] - 1) || (data[0] == null))
				return;
			//計算要使用的文字高度
			int ay =  RectDraw.Height/4;
			if(ay > TechLineControl.TextFont.GetHeight())
				ay = (int)TechLineControl.TextFont.GetHeight();
			//開始繪製資訊
			string s1, s2;
			if (index >= (dataParame[0] - 1))
			{
				int i = 0;
				int x = RectDraw.X + RectDraw.Width + 5;
				int y = (int)(RectMain.Y + TechLineControl.TextFont.GetHeight() + (i + 1) * ay - TechLineControl.TextFont.GetHeight());
				s1 = "+DI:";
				g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[i]), x, y);
				x += (int)g.MeasureString(s1, TechLineControl.TextFont).Width;
				s2 = UserDefine.FloatSeatToString(data[i][index], 2) + "%";
				SolidBrush brush = new SolidBrush(ColorSettings.ColorInfoText);
				// Arrows need a previous computed value, so they start one bar after the first
				// valid index.
				if (index > (dataParame[0] - 1))
				{
					if (data[i][index] > data[i][index - 1])
					{
						s2 += Language.Translate("↑");
						brush = new SolidBrush(ColorSettings.ColorPriceUp);
					}
					else if (data[i][index] < data[i][index - 1])
					{
						s2 += Language.Translate("↓");
						brush = new SolidBrush(ColorSettings.ColorPriceDown);
					}
				}
				g.DrawString(s2, TechLineControl.TextFont, brush, x, y);

				i = 1;
				x = RectDraw.X + RectDraw.Width + 5;
				y =(int)( RectMain.Y + TechLineControl.TextFont.GetHeight() + (i + 1) * ay - TechLineControl.TextFont.GetHeight());
				s1 = "-DI:";
				g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[i]), x, y);
				x += (int)g.MeasureString(s1, TechLineControl.TextFont).Width;
				s2 = UserDefine.FloatSeatToString(data[i][index], 2) + "%";
				brush = new SolidBrush(ColorSettings.ColorInfoText);
				if (index > (dataParame[0] - 1))
				{
					if (data[i][index] > data[i][index - 1])
					{
						s2 += Language.Translate("↑");
						brush = new SolidBrush(ColorSettings.ColorPriceUp);
					}
					else if (data[i][index] < data[i][index - 1])
					{
						s2 += Language.Translate("↓");
						brush = new SolidBrush(ColorSettings.ColorPriceDown);
					}
				}
				g.DrawString(s2, TechLineControl.TextFont, brush, x, y);
				// ADX is first defined at 2*period-2.
				if (index >= (dataParame[0]*2 - 2))
				{
					i = 2;
					x = RectDraw.X + RectDraw.Width + 5;
					y = (int)(RectMain.Y + TechLineControl.TextFont.GetHeight() + (i + 1) * ay - TechLineControl.TextFont.GetHeight());
					s1 = "ADX:";
					g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[i]), x, y);
					x += (int)g.MeasureString(s1, TechLineControl.TextFont).Width;
					s2 = UserDefine.FloatSeatToString(data[i][index], 2) + "%";
					brush = new SolidBrush(ColorSettings.ColorInfoText);
					if (index > (dataParame[0] * 2 - 2))
					{
						if (data[i][index] > data[i][index - 1])
						{
							s2 += Language.Translate("↑");
							brush = new SolidBrush(ColorSettings.ColorPriceUp);
						}
						else if (data[i][index] < data[i][index - 1])
						{
							s2 += Language.Translate("↓");
							brush = new SolidBrush(ColorSettings.ColorPriceDown);
						}
					}
					g.DrawString(s2, TechLineControl.TextFont, brush, x, y);
				}
			}
		}

		/// <summary>
		/// 繪出未平倉的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="index">資料記錄索引</param>
		private void DrawPtInfo(Graphics g, int index)
		{
			// Negative values mark bars with no auxiliary data.
			if(dataParame[0]==0 || data[0] == null || data[0][index] < 0)
				return;
			if(PowPoint.PtData.Count == 0)
				return;
			// Bars after the last auxiliary date only hold carried-forward values, so no readout
			// is shown for them.
			if(index > PowPoint.SeekByDateTime(PowPoint.PtData[PowPoint.PtData.Count-1].DateTime) && PowPoint.PtData.Count>0)
				return;
			string s1, s2;
			s1 = Language.Translate("口數:");
			g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*2-TechLineControl.TextFont.GetHeight());
			// The position count is shown as a whole number with its unit.
			s2 = ((int)(data[0][index])).ToString()+Language.Translate("口");
			g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*2-TechLineControl.TextFont.GetHeight());
		}

		/// <summary>
		/// 繪出融資的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="index">資料記錄索引</param>
		private void DrawLonInfo(Graphics g, int index)
		{
			// Negative values mark bars with no auxiliary data.
			if(dataParame[0]==0 || data[0] == null || data[0][index] < 0)
				return;
			if(PowPoint.LonData.Count == 0)
				return;
			// Bars after the last auxiliary date only hold carried-forward values, so no readout
			// is shown for them.
			if(index > PowPoint.SeekByDateTime(PowPoint.LonData[PowPoint.LonData.Count-1].DateTime) && PowPoint.LonData.Count>0)
				return;
			string s1, s2;
			// Row i is drawn at (i-1) text heights below RectMain.Y, so i=2 is the second line,
			// below the title.
			int i = 2;
			s1 = Language.Translate("增減:");
			g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			if(this.PowPoint.is_didx==1)
			{
				float v;
				if(index>0)
				{
					// The change from the previous bar is divided by 100000 with two decimals: a
					// balance of 1250000 after 1000000 gives v=2.5 with a plus sign.
					v = (data[0][index]-data[0][index-1])/100000;
					if(v<0)
						s2 = "-"+UserDefine.FloatSeatToString(-v,2)+Language.Translate("億");
					else
						s2 = "+"+UserDefine.FloatSeatToString(v,2)+Language.Translate("億");
				}
				else
				{
					s2 = UserDefine.FloatSeatToString(data[0][index]/100000,2)+Language.Translate("億");
				}
				g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			}
			else
			{
				float v;
				if(index>0)
				{
					// Without is_didx, the change is shown as a whole number, with a plus sign
					// added for non-negative values.
					v = (data[0][index]-data[0][index-1]);
					if(v<0)
						s2 = ((int)(v)).ToString()+Language.Translate("張");
					else
						s2 = "+"+((int)(v)).ToString()+Language.Translate("張");
				}
				else
				{
					s2 = ((int)(data[0][index])).ToString()+Language.Translate("張");
				}
				g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			}

			i++;
			s1 = Language.Translate("餘額:");
			g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			if(this.PowPoint.is_didx==1)
			{
					s2 = UserDefine.FloatSeatToString(data[0][index]/100000,2)+Language.Translate("億");
				g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			}
			else
			{
				s2 = ((int)(data[0][index])).ToString()+Language.Translate("張");
				g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			}


			// The usage-rate row, read from slot 1, appears only when is_didx is 0.
			if(this.PowPoint.is_didx==0)
			{
				i++;
				s1 = Language.Translate("使用率:");
				g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
				s2 = UserDefine.FloatSeatToString(data[1][index],2)+"%";
				g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			}

			i++;
			// This row appears only for daily bars when the index equals the last LonData
			// position.
			if(PowPoint.TimeType==PowClass.TimeTypes.Day && index == PowPoint.LonData.Count-1)
			{
				s1 = Language.Translate("當沖數:");
				g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
				s2 = (PowPoint.LonData.margin_stock_balance).ToString()+Language.Translate("張");
				g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());

			}

		}

		/// <summary>
		/// 繪出融券的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="index">資料記錄索引</param>
		private void DrawStockInfo(Graphics g, int index)
		{
			// Negative values mark bars with no auxiliary data.
			if(dataParame[0]==0 || data[0] == null || data[0][index] < 0)
				return;
			if(PowPoint.LonData.Count == 0)
				return;
			if(index > PowPoint.SeekByDateTime(PowPoint.LonData[PowPoint.LonData.Count-1].DateTime) && PowPoint.LonData.Count>0)
				return;
			string s1, s2;
			int i = 2;
			s1 = Language.Translate("增減:");
			g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			// Change from the previous bar in whole units; the first bar shows its balance
			// instead.
			if(index>0)
			{
				float v = (data[0][index]-data[0][index-1]);
				if(v<0)
					s2 = ((int)(v)).ToString()+Language.Translate("張");
				else
					s2 = "+"+((int)(v)).ToString()+Language.Translate("張");
			}
			else
			{
				s2 = ((int)(data[0][index])).ToString()+Language.Translate("張");
			}
			g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			i++;
			s1 = Language.Translate("餘額:");
			g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			s2 = ((int)(data[0][index])).ToString()+Language.Translate("張");
			g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			i++;
			s1 = Language.Translate("使用率:");
			g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			// Usage rate comes from slot 1, filled by ComputeStock as a percentage.
			s2 = UserDefine.FloatSeatToString(data[1][index],2)+"%";
			g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
		}

		/// <summary>
		/// 繪出外資與期貨的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		/// <param name="index">資料記錄索引</param>
		private void DrawTwfInfo(Graphics g, int index)
		{
			if(dataParame[0]==0 || data[0] == null || data[0][index] < 0)
				return;
			// This readout is not shown when is_didx is 1.
			if(this.PowPoint.is_didx==1)
				return;
			if(PowPoint.TwfData.Count == 0)
				return;
			// Bars after the last auxiliary date only hold carried-forward values, so no readout
			// is shown for them.
			if(index > PowPoint.SeekByDateTime(PowPoint.TwfData[PowPoint.TwfData.Count-1].DateTime) && PowPoint.TwfData.Count>0)
				return;
			string s1, s2;
			int i = 2;
			s1 = Language.Translate("增減:");
			g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			if(index>0)
			{
				float v = (data[0][index]-data[0][index-1]);
				if(v<0)
					s2 = ((int)(v)).ToString()+Language.Translate("張");
				else
					s2 = "+"+((int)(v)).ToString()+Language.Translate("張");
			}
			else
			{
				s2 = ((int)(data[0][index])).ToString()+Language.Translate("張");
			}
			g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			i++;
			s1 = Language.Translate("餘額:");
			g.DrawString(s1, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[0]),RectDraw.X + RectDraw.Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
			s2 = ((int)(data[0][index])).ToString()+Language.Translate("張");
			g.DrawString(s2, TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText), RectDraw.X + RectDraw.Width + (int)g.MeasureString(s1, TechLineControl.TextFont).Width + 5,RectMain.Y + (int)TechLineControl.TextFont.GetHeight()*i-TechLineControl.TextFont.GetHeight());
		}

		/// <summary>
		/// 繪出布林指標的副圖資訊
		/// </summary>
		/// <param name="g">繪圖零件</param>
		private void DrawBBPInfo(Graphics g)
		{
			try
			{
				// The range is fixed to the period as a fraction on each side of 0..1: a parameter
				// of 20 gives -0.2..1.2.
				float min = (-1f)*dataParame[0]/100f;
				float max = 1f + dataParame[0]/100f;
				// Needs at least one full Bollinger period of bars.
				if(PowPoint.Count < m_Parent.techLineParameter.m_TechLineParameterBollingerBands[0])
					return;
				//BottomPercent 該值代表在價格刻度下方要保留一定比例的空間
				//TopPercent 該值代表在價格刻度下上方要保留一定比例的空間
				//T為要列印的字串
				int BottomPercent = 0;
				int TopPercent=0;
				//ay, 股價與畫面上長度的比例=可繪圖區過度比/(最大值-最小值)
				BottomPercent = 5;
				TopPercent = 5;
				double ay = (this.RectDraw.Height-2-BottomPercent-TopPercent)/(max-min); //價格與畫面中長度的比例:距離螢幕底部的高度 = ((記錄高度-底部點) * ay)
				// With -0.2..1.2 and a height of 146: ay is about 95.7, the raw step is 1, m=0 and
				// k=1, so W=1 and gridlines 0 and 1 are drawn.
				long W = (long)Math.Ceiling((int)TechLineControl.TextFont.GetHeight()/ay);
				long m = (long)(Math.Log(max-min)/Math.Log(10));
				long k = (long)Math.Ceiling(W / Math.Pow(10, m));
				W = (long)(k*Math.Pow(10, m));
				//由於HeadPrice的的標價是由下往上列印,所以要找出一個比最高價小卻幾近的往上跳數
				float HeadPrice=0;
				if(min>0)
				{
					while(HeadPrice+W < min)
						HeadPrice += W;
				}
				else
				{
					// With min=-0.2, the first step down (-1) is below min, so the first gridline
					// stays at 0.
					while(HeadPrice-W > min)
						HeadPrice -= W;
				}
				int j;
				for(j=0;this.RectDraw.Height-TopPercent-(int)((HeadPrice+j*W-min)*ay)>BottomPercent;j++)
				{
					int y = this.RectDraw.Y+this.RectDraw.Height-TopPercent-(int)((HeadPrice+j*W-min)*ay);
					if(y<this.RectDraw.Y+this.RectDraw.Height)
						g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),
							this.RectDraw.X + 1, y,
							this.RectDraw.X + this.RectDraw.Width -2, y);
					string T = ((long)(HeadPrice+j*W)).ToString();
					if(RectDraw.X - 2-(int)g.MeasureString(T, TechLineControl.TextFont).Width>0)
						g.DrawString(T, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorPriceMarkText),
							RectDraw.X - 2-(int)g.MeasureString(T, TechLineControl.TextFont).Width, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
					else
					{
						g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground),
							1,y + (int)TechLineControl.TextFont.GetHeight()/2-3,(int)g.MeasureString(T, TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight());
						g.DrawString(T, TechLineControl.TextFont,
							new SolidBrush(ColorSettings.ColorPriceMarkText),
							1, y + (int)TechLineControl.TextFont.GetHeight()/2-3-TechLineControl.TextFont.GetHeight());
					}
				}
				//繪出各指標的線,data已被存放屬性當中,故可以像屬性一直存取
				int ind1;
				for(ind1 = 0; ind1<dataParame.Length; ind1++)
				{
					// Same usable-series test and drawing rule as DrawMTMLike.
					if(dataParame[ind1]!=0 && data[ind1]!=null && data[ind1].Length >= dataParame[ind1])
					{
						Pen pen = new Pen(ColorSettings.ColorTechLine[ind1]);
						for(j=0;j<this.ShowDataRecord-1 && ShowDataIndex-j>0 && PowPoint.Count>ShowDataIndex;j++)
						{
							if(data[ind1].Length>ShowDataIndex-j)
							{
								if(ShowDataIndex-j<=dataParame[ind1]-1)
									break;
								// Values are shifted by min and the 5 px margin, so 0 and 1 line
								// up with their gridlines.
								int y1 = RectDraw.Y + RectDraw.Height-1-(int)((data[ind1][ShowDataIndex-j]-min)*ay)-TopPercent;
								int y2 = RectDraw.Y + RectDraw.Height-1-(int)((data[ind1][ShowDataIndex-j-1]-min)*ay)-TopPercent;
								g.DrawLine(pen,
									RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*j-m_Parent.TechBarWidth/2-5-1, y1,
									RectDraw.X + RectDraw.Width-m_Parent.TechBarWidth*(j+1)-m_Parent.TechBarWidth/2-5, y2);
							}
						}
					}
				}
			}
			catch(Exception)
			{
				
			}
		}

		private void DrawBBPInfo(Graphics g, int index)
		{
		}
		#region 計算技術線

		/// <summary>
		/// 計算交投均量
		/// </summary>
		private void ComputeAvgVolumn()
		{
			// Shared pattern: rebuild every series when it is missing, its length differs from
			// PowPoint.Count, or UpdateTime changed. Otherwise, when the view is on the last bar,
			// only the last entry is recomputed. UpdateTime is stored once after the loop, so
			// every series is rebuilt in the same call.
			try
			{
				double avg;
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						// A series with more period than bars is left as it was.
						if(PowPoint.Count>=dataParame[i])
						{
							avg = 0;
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								// Running sum: add bar j, store the average once the window is
								// full, then drop the oldest bar. With period 3 and volumes
								// 10,20,30,40, index 2 gets 20 and index 3 gets 30.
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									if(PowPoint.is_didx==1)
									{
										avg += PowPoint[j].deal_money;
									}
									else
									{
										avg += PowPoint[j].volumn;
									}
									if(j>=dataParame[i]-1)
									{
											data[i][j] =(float)(avg/dataParame[i]);
										if(PowPoint.is_didx==1)
										{
											avg -= PowPoint[j-dataParame[i]+1].deal_money;
										}
										else
										{
											avg -= PowPoint[j-dataParame[i]+1].volumn;
										}
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Last-bar update: re-sums the newest period values from scratch.
								for(int j=0;j<dataParame[i];j++)
								{
									if(PowPoint.is_didx==1)
									{
										avg += PowPoint[PowPoint.Count-1-j].deal_money;
									}
									else
									{
										avg += PowPoint[PowPoint.Count-1-j].volumn;
									}
								}
									data[i][PowPoint.Count-1] =(float)(avg/dataParame[i]);
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算相對強勢指標RSI
		/// </summary>
		private void ComputeRSI()
		{
			try
			{
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							// M1 totals gains and M2 totals losses within the window, measured
							// from ref_open to close.
							float M1 = 0;    //M的意思是 Σ(漲幅)/t
							float M2 = 0;
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									if(PowPoint[j].ref_open < PowPoint[j].close)
										M1 += (PowPoint[j].close - PowPoint[j].ref_open);
									else if(PowPoint[j].ref_open > PowPoint[j].close)
										M2 += (PowPoint[j].ref_open - PowPoint[j].close);
									// Entries default to 50, both before the window fills and when
									// there was no movement.
									data[i][j] = 50;
									if(j>=dataParame[i]-1)
									{
										// With gains 2+1 and a loss of 1 in the window, the result
										// is 3/4*100 = 75.
										if(M1+M2!=0)
											data[i][j] =(float)(M1/(M1+M2)*100);
										if(PowPoint[j-dataParame[i]+1].ref_open < PowPoint[j-dataParame[i]+1].close)
											M1 -= (PowPoint[j-dataParame[i]+1].close - PowPoint[j-dataParame[i]+1].ref_open);
										else if(PowPoint[j-dataParame[i]+1].ref_open > PowPoint[j-dataParame[i]+1].close)
											M2 -= (PowPoint[j-dataParame[i]+1].ref_open - PowPoint[j-dataParame[i]+1].close);
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Last-bar update: rebuilds both totals over the newest period
								// bars.
								data[i][PowPoint.Count - 1] = 50;
								for(int j=0;j<dataParame[i];j++)
								{
									if(PowPoint[PowPoint.Count-1-j].ref_open < PowPoint[PowPoint.Count-1-j].close)
										M1 += (PowPoint[PowPoint.Count-1-j].close - PowPoint[PowPoint.Count-1-j].ref_open);
									else if(PowPoint[PowPoint.Count-1-j].ref_open > PowPoint[PowPoint.Count-1-j].close)
										M2 += (PowPoint[PowPoint.Count-1-j].ref_open - PowPoint[PowPoint.Count-1-j].close);
								}
								if(M1+M2!=0)
									data[i][PowPoint.Count - 1] =(float)(M1/(M1+M2)*100);
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算RSI平滑線
		/// </summary>
		private void ComputeRSI2()
		{
			try
			{
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							float M1 = 0;    //M的意思是 Σ(漲幅)/t
							float M2 = 0;
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									// Saves the state before bar j is added, so after the loop
									// these hold the state before the last bar.
									this.RSI2FinalUp[i] = M1;
									this.RSI2FinalDown[i] = M2;
									// Each move is added as move/period, and after storing, the
									// total is decayed by (period-1)/period. With period 6, M1=3
									// and a gain of 1.2 become 3*5/6+0.2 = 2.7 on the next step.
									if(PowPoint[j].ref_open < PowPoint[j].close)
										M1 += (PowPoint[j].close - PowPoint[j].ref_open)/dataParame[i];
									else if(PowPoint[j].ref_open > PowPoint[j].close)
										M2 += (PowPoint[j].ref_open - PowPoint[j].close)/dataParame[i];
									data[i][j] = 50;
									if(j>=dataParame[i]-1)
									{
										if(M1+M2!=0)
											data[i][j] =(float)(M1/(M1+M2)*100);
										M1 = M1*(dataParame[i]-1)/dataParame[i];
										M2 = M2*(dataParame[i]-1)/dataParame[i];
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Resumes from the saved state and neither decays it nor saves it
								// back, so repeated updates of the same last bar do not compound.
								M1 = this.RSI2FinalUp[i];
								M2 = this.RSI2FinalDown[i];
								if(PowPoint[PowPoint.Count - 1].ref_open < PowPoint[PowPoint.Count - 1].close)
									M1 += (PowPoint[PowPoint.Count - 1].close - PowPoint[PowPoint.Count - 1].ref_open)/dataParame[i];
								else if(PowPoint[PowPoint.Count - 1].ref_open > PowPoint[PowPoint.Count - 1].close)
									M2 += (PowPoint[PowPoint.Count - 1].ref_open - PowPoint[PowPoint.Count - 1].close)/dataParame[i];
								if(M1+M2!=0)
									data[i][PowPoint.Count - 1] =(float)(M1/(M1+M2)*100);
								else
									data[i][PowPoint.Count - 1] = 50;
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算威廉指標
		/// </summary>
		private void ComputeWilliam()
		{
			try
			{
				float maxv;
				float minv;
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									data[i][j] = 50;
									if(j>=dataParame[i]-1)
									{
										// Highest high and lowest low over the window ending at j.
										maxv = PowPoint[j].high;
										minv = PowPoint[j].low;
										for(int k=1;k<dataParame[i];k++)
										{
											if(PowPoint[j-k].high > maxv)
												maxv = PowPoint[j-k].high;
											if(PowPoint[j-k].low < minv)
												minv = PowPoint[j-k].low;
										}
										// A high of 110, low of 100 and close of 108 give 20; a
										// flat range keeps 50.
										if(maxv!=minv)
											data[i][j] =(float)((maxv - PowPoint[j].close)/(maxv-minv)*100);
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Last-bar update: rescans the newest window.
								maxv = PowPoint[PowPoint.Count-1].high;
								minv = PowPoint[PowPoint.Count-1].low;
								for(int k=1;k<dataParame[i];k++)
								{
									if(PowPoint[PowPoint.Count-1-k].high > maxv)
										maxv = PowPoint[PowPoint.Count-1-k].high;
									if(PowPoint[PowPoint.Count-1-k].low < minv)
										minv = PowPoint[PowPoint.Count-1-k].low;
								}
								if(maxv!=minv)
									data[i][PowPoint.Count-1] =(float)((maxv - PowPoint[PowPoint.Count-1 ].close)/(maxv-minv)*100);
								else
									data[i][PowPoint.Count-1] = 50;
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算心理線
		/// </summary>
		private void ComputePSY()
		{
			try
			{
				int count;
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							// The counter is reset for each series, whichever branch runs.
							count=0;
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									// Counts up bars (close above ref_open) in the window; 9 of 12
									// gives 75. Entries before the window fills stay 0.
									if(PowPoint[j].close>PowPoint[j].ref_open)
										count++;
									data[i][j] = 0;
									if(j>=dataParame[i]-1)
									{
										data[i][j] =(float)count/dataParame[i]*100;
										if(PowPoint[j-dataParame[i]+1].close>PowPoint[j-dataParame[i]+1].ref_open)
											count--;
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Last-bar update: recounts the newest period bars.
								for(int j=0;j<dataParame[i];j++)
								{
									if(PowPoint[PowPoint.Count-1-j].close>PowPoint[PowPoint.Count-1-j].ref_open)
										count++;
								}
									data[i][PowPoint.Count-1] =(float)count/dataParame[i]*100;
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算KD線
		/// </summary>
		private void ComputeKD()
		{//K = 前一K * 2/3 + 今日RSV * 1/3;;;D = 前一D * 2/3 + 今日K * 1/3
			int i = 0;
			// Only slot 0's period is used, and it drives both K and D; without enough bars,
			// nothing is changed.
			if(dataParame[i]==0 ||PowPoint.Count<dataParame[i])
				return;
			float maxv;
			float minv;
			if(data[i] == null || data[i].Length != PowPoint.Count ||
				UpdateTime != PowPoint.UpdateTime)
			{
				data[i] = new float[PowPoint.Count];
				data[i+1] = new float[PowPoint.Count];
				for(int j=0;j<data[i].Length;j++)
				{
					// Both lines start at 50, which also seeds the smoothing.
					data[i][j] = 50;
					data[i+1][j] = 50;
					if(j>=dataParame[i]-1)
					{
						maxv = PowPoint[j].high;
						minv = PowPoint[j].low;
						for(int k=1;k<dataParame[i];k++)
						{
							if(PowPoint[j-k].high > maxv)
								maxv = PowPoint[j-k].high;
							if(PowPoint[j-k].low < minv)
								minv = PowPoint[j-k].low;
						}
						// RSV is the close's position in the window's range; a flat range uses 50.
						float RSV;
						if(minv!=maxv)
							RSV =(float)((PowPoint[j].close - minv)/(maxv-minv)*100);
						else
							RSV = 50;
						// With a previous K of 50 and RSV 80, K=60; with a previous D of 50,
						// D=53.33.
						data[i][j] = RSV/3+data[i][j-1]*2/3;
						data[i+1][j] = data[i][j]/3+data[i+1][j-1]*2/3;
					}
				}
			}
			else if(this.ShowDataIndex == PowPoint.Count-1)
			{
				maxv = PowPoint[PowPoint.Count-1].high;
				minv = PowPoint[PowPoint.Count-1].low;
				for(int k=1;k<dataParame[i];k++)
				{
					if(PowPoint[PowPoint.Count-1-k].high > maxv)
						maxv = PowPoint[PowPoint.Count-1-k].high;
					if(PowPoint[PowPoint.Count-1-k].low < minv)
						minv = PowPoint[PowPoint.Count-1-k].low;
				}
				// In the last-bar update, a flat range leaves K at its stored value, and D is then
				// recomputed from it.
				if(minv!=maxv)
					data[i][PowPoint.Count-1] =(float)((PowPoint[PowPoint.Count-1].close - minv)/(maxv-minv)*100/3+data[i][PowPoint.Count-1-1]*2/3);
				data[i+1][PowPoint.Count-1] = data[i][PowPoint.Count-1]/3+data[i+1][PowPoint.Count-1-1]*2/3;
			}
			// Stored even on the last-bar path, so the next call takes the same path until the
			// series changes.
			UpdateTime = PowPoint.UpdateTime;
		}

		/// <summary>
		/// 計算動量指標
		/// </summary>
		private void ComputeMTM()
		{
			try
			{
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									data[i][j] = 0;
									// Close minus the close period-1 bars earlier; with period 10,
									// close[j]-close[j-9].
									if(j>=dataParame[i]-1)
										data[i][j] = (float)(PowPoint[j].close-PowPoint[j-dataParame[i]+1].close);
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Same difference for the last bar only.
								data[i][PowPoint.Count-1] = (float)(PowPoint[PowPoint.Count-1].close
									-PowPoint[PowPoint.Count-1-dataParame[i]+1].close);
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.Source+"_"+ex.Message);
			}
		}

		/// <summary>
		/// 計算能量潮
		/// </summary>
		private void ComputeOBV()
		{
			try
			{
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							// A sliding window, not a running total: volume on up bars minus
							// volume on down bars over the last period bars. When is_didx is 1,
							// deal_money/100 is used instead.
							float AmountUp = 0;
							float AmountDown = 0;
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									data[i][j] = 0;
									if(PowPoint.is_didx==1)
									{
										if(PowPoint[j].ref_open < PowPoint[j].close)
											AmountUp += PowPoint[j].deal_money/100f;
										else if(PowPoint[j].ref_open > PowPoint[j].close)
											AmountDown += PowPoint[j].deal_money/100f;
										if(j>=dataParame[i]-1)
										{
											// Stores the window value, then removes the oldest bar
											// from whichever side it was added to.
											data[i][j] = AmountUp-AmountDown;
											if(PowPoint[j-dataParame[i]+1].ref_open < PowPoint[j-dataParame[i]+1].close)
												AmountUp -= PowPoint[j-dataParame[i]+1].deal_money/100f;
											else if(PowPoint[j-dataParame[i]+1].ref_open > PowPoint[j-dataParame[i]+1].close)
												AmountDown -= PowPoint[j-dataParame[i]+1].deal_money/100f;
										}
									}
									else
									{
										if(PowPoint[j].ref_open < PowPoint[j].close)
											AmountUp += PowPoint[j].volumn;
										else if(PowPoint[j].ref_open > PowPoint[j].close)
											AmountDown += PowPoint[j].volumn;
										if(j>=dataParame[i]-1)
										{
											data[i][j] = AmountUp-AmountDown;
											if(PowPoint[j-dataParame[i]+1].ref_open < PowPoint[j-dataParame[i]+1].close)
												AmountUp -= PowPoint[j-dataParame[i]+1].volumn;
											else if(PowPoint[j-dataParame[i]+1].ref_open > PowPoint[j-dataParame[i]+1].close)
												AmountDown -= PowPoint[j-dataParame[i]+1].volumn;
										}
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Last-bar update: re-sums the newest window from zero.
								if(PowPoint.is_didx==1)
								{
									for(int j=0;j<dataParame[i];j++)
									{
										if(PowPoint[PowPoint.Count-1-j].ref_open < PowPoint[PowPoint.Count-1-j].close)
											AmountUp += PowPoint[PowPoint.Count-1-j].deal_money/100f;
										else if(PowPoint[PowPoint.Count-1-j].ref_open > PowPoint[PowPoint.Count-1-j].close)
											AmountDown += PowPoint[PowPoint.Count-1-j].deal_money/100f;
									}
									data[i][PowPoint.Count-1] = AmountUp-AmountDown;
								}
								else
								{
									for(int j=0;j<dataParame[i];j++)
									{
										if(PowPoint[PowPoint.Count-1-j].ref_open < PowPoint[PowPoint.Count-1-j].close)
											AmountUp += PowPoint[PowPoint.Count-1-j].volumn;
										else if(PowPoint[PowPoint.Count-1-j].ref_open > PowPoint[PowPoint.Count-1-j].close)
											AmountDown += PowPoint[PowPoint.Count-1-j].volumn;
									}
									data[i][PowPoint.Count-1] = AmountUp-AmountDown;
								}
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算ARMLike
		/// </summary>
		private void ComputeAR()
		{
			try
			{
				float BuyPower;
				float SellPower;
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							BuyPower = 0;
							SellPower = 0;
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									data[i][j] = 0;
									// High-open sums and open-low sums over the window; 30 against
									// 20 gives 150. A zero denominator leaves 0.
									BuyPower += PowPoint[j].high-PowPoint[j].open;
									SellPower += PowPoint[j].open-PowPoint[j].low;
									if(j>=dataParame[i]-1)
									{
										if(SellPower!=0)
											data[i][j] = BuyPower/SellPower*100;
										BuyPower -=PowPoint[j-dataParame[i]+1].high-PowPoint[j-dataParame[i]+1].open;
										SellPower -=PowPoint[j-dataParame[i]+1].open-PowPoint[j-dataParame[i]+1].low;
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Last-bar update: re-sums the newest window.
								for(int j=0;j<dataParame[i];j++)
								{
									BuyPower += PowPoint[PowPoint.Count-1-j].high-PowPoint[PowPoint.Count-1-j].open;
									SellPower += PowPoint[PowPoint.Count-1-j].open-PowPoint[PowPoint.Count-1-j].low;
								}
								if(SellPower!=0)
									data[i][PowPoint.Count-1] = BuyPower/SellPower*100;
								else
									data[i][PowPoint.Count-1] = 0;
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算BRMLike
		/// </summary>
		private void ComputeBR()
		{
			try
			{
				float BuyPower;
				float SellPower;
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							BuyPower = 0;
							SellPower = 0;
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									data[i][j] = 0;
									// Buying side is high minus the previous close; the first bar
									// has no previous close and uses its ref_open.
									if(j>0)
										BuyPower += PowPoint[j].high-PowPoint[j-1].close;
									else
										BuyPower += PowPoint[j].high-PowPoint[j].ref_open;
									SellPower += PowPoint[j].ref_open-PowPoint[j].low;
									if(j>=dataParame[i]-1)
									{
										if(SellPower!=0)
											data[i][j] = BuyPower/SellPower*100;
										// Removal mirrors the addition: the oldest bar uses its
										// own previous close, or ref_open when it was index 0.
										if(j>=dataParame[i])
											BuyPower -= PowPoint[j-dataParame[i]+1].high-PowPoint[j-dataParame[i]+1-1].close;
										else
											BuyPower -= PowPoint[j-dataParame[i]+1].high-PowPoint[j-dataParame[i]+1].ref_open;
										SellPower -= PowPoint[j-dataParame[i]+1].ref_open-PowPoint[j-dataParame[i]+1].low;
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Last-bar update: re-sums the newest window, each bar against the
								// bar before it.
								for(int j=0;j<dataParame[i];j++)
								{
									BuyPower += PowPoint[PowPoint.Count-1-j].high-PowPoint[PowPoint.Count-1-j-1].close;
									SellPower += PowPoint[PowPoint.Count-1-j].ref_open-PowPoint[PowPoint.Count-1-j].low;
								}
								if(SellPower!=0)
									data[i][PowPoint.Count-1] = BuyPower/SellPower*100;
								else
									data[i][PowPoint.Count-1] = 0;
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算VRMLike
		/// </summary>
		private void ComputeVR()
		{
			try
			{
				float BuyPower;
				float SellPower;
				float nonUpDown;
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							BuyPower = 0;
							SellPower = 0;
							nonUpDown = 0;
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									data[i][j] = 0;
									// Volume is split by direction; flat bars count half to each
									// side. Up 600, down 300 and flat 200 give 700/400*100 = 175.
									if(PowPoint[j].ref_open < PowPoint[j].close)
										BuyPower += PowPoint[j].volumn;
									else if(PowPoint[j].ref_open > PowPoint[j].close)
										SellPower += PowPoint[j].volumn;
									else
										nonUpDown += PowPoint[j].volumn;
									if(j>=dataParame[i]-1)
									{
										if(SellPower+nonUpDown!=0)
											data[i][j] = (BuyPower+nonUpDown*0.5f)/(SellPower+nonUpDown*0.5f)*100;
										if(PowPoint[j-dataParame[i]+1].ref_open < PowPoint[j-dataParame[i]+1].close)
											BuyPower -= PowPoint[j-dataParame[i]+1].volumn;
										else if(PowPoint[j-dataParame[i]+1].ref_open > PowPoint[j-dataParame[i]+1].close)
											SellPower -= PowPoint[j-dataParame[i]+1].volumn;
										else
											nonUpDown -= PowPoint[j-dataParame[i]+1].volumn;
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Last-bar update: re-sums the newest window.
								for(int j=0;j<dataParame[i];j++)
								{
									if(PowPoint[PowPoint.Count-1-j].ref_open < PowPoint[PowPoint.Count-1-j].close)
										BuyPower += PowPoint[PowPoint.Count-1-j].volumn;
									else if(PowPoint[PowPoint.Count-1-j].ref_open > PowPoint[PowPoint.Count-1-j].close)
										SellPower += PowPoint[PowPoint.Count-1-j].volumn;
									else
										nonUpDown += PowPoint[PowPoint.Count-1-j].volumn;
								}
								if(SellPower+nonUpDown!=0)
									data[i][PowPoint.Count-1] = (BuyPower+nonUpDown*0.5f)/(SellPower+nonUpDown*0.5f)*100;
								else
									data[i][PowPoint.Count-1] = 0;
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算乖離率
		/// </summary>
		private void ComputeBias()
		{
			try
			{
				float sum;
				for(int i=0;i<this.dataParame.Length;i++)
				{
					if(dataParame[i]!=0)
					{
						if(PowPoint.Count>=dataParame[i])
						{
							sum = 0;
							if(data[i] == null || data[i].Length != PowPoint.Count ||
								UpdateTime != PowPoint.UpdateTime)
							{
								data[i] = new float[PowPoint.Count];
								for(int j=0;j<data[i].Length;j++)
								{
									data[i][j] = 0;
									// Running sum of closes; bias is the close's distance from the
									// window average in percent, so an average of 50 and a close
									// of 52 give 4.
									sum += PowPoint[j].close;
									if(j>=dataParame[i]-1)
									{
										if(sum!=0)
											data[i][j] = (float)((PowPoint[j].close - sum/dataParame[i])/(sum/dataParame[i])*100);
										sum -= PowPoint[j-dataParame[i]+1].close;
									}
								}
							}
							else if(this.ShowDataIndex == PowPoint.Count-1)
							{
								// Last-bar update: re-sums the newest window.
								for(int j=0;j<dataParame[i];j++)
								{
									sum += PowPoint[PowPoint.Count-1-j].close;
								}
								if(sum!=0)
									data[i][PowPoint.Count-1] = (float)((PowPoint[PowPoint.Count-1].close
										- sum/dataParame[i])/(sum/dataParame[i])*100);
								else
									data[i][PowPoint.Count-1] = 0;
							}
						}
					}
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(TechLineControl.DebugHead+ex.ToString());
			}
		}

		/// <summary>
		/// 計算乖離率的3-6
		/// </summary>
		private void ComputeBias3_6()
		{
			// Needs six bars for the 6-bar average; otherwise nothing is changed.
			if(PowPoint.Count<6)
				return;
			float sum3 = 0;
			float sum6 = 0;
			if(data[0] == null || data[0].Length != PowPoint.Count ||
				UpdateTime != PowPoint.UpdateTime)
			{
				data[0] = new float[PowPoint.Count];
				for(int j=0;j<data[0].Length;j++)
				{
					data[0][j] = 0;
					sum3 += PowPoint[j].close;
					sum6 += PowPoint[j].close;
					// From j=3, dropping close[j-3] keeps sum3 over j-2..j.
					if(j>=3)
						sum3 -= PowPoint[j-3].close;
					if(j>=5)
					{
						// 3-bar bias minus 6-bar bias; sum6 covers j-5..j here and drops its
						// oldest bar right after.
						data[0][j] = (float)(((PowPoint[j].close -sum3/3)/(sum3/3)
							- (PowPoint[j].close - sum6/6)/(sum6/6))*100);
						sum6 -= PowPoint[j-6+1].close;
					}
				}
			}
			else if(this.ShowDataIndex == PowPoint.Count-1)
			{
				// Last-bar update: re-sums the newest three and six closes.
				for(int j=0;j<6;j++)
				{
					if(j<3)
						sum3 += PowPoint[PowPoint.Count-1-j].close;
					sum6 += PowPoint[PowPoint.Count-1-j].close;
				}
				data[0][PowPoint.Count-1] = (float)(((PowPoint[PowPoint.Count-1].close - sum3/3)/(sum3/3)
					 - (PowPoint[PowPoint.Count-1].close - sum6/6)/(sum6/6))*100);
			}
			UpdateTime = PowPoint.UpdateTime;
		}

		/// <summary>
		/// 計算MACD
		/// </summary>
		private void ComputeMACD()
		{
			// Needs the fast period shorter than the slow one and at least a fast period of bars.
			if(PowPoint.Count<dataParame[0] || dataParame[0]>=dataParame[1] )
				return;
			float EMAF = 0;
			float EMAS = 0;
			float MD = 0;
			int j =0;
			try
			{
				if(data[0] == null || data[0].Length != PowPoint.Count ||
					UpdateTime != PowPoint.UpdateTime)
				{
					data[0] = new float[PowPoint.Count];
					data[1] = new float[PowPoint.Count];
					data[2] = new float[PowPoint.Count];
					for(j=0;j<data[0].Length;j++)
					{
						data[0][j] = 0;
						data[1][j] = 0;
						data[2][j] = 0;
						// Saves both averages before bar j is processed, so after the loop they
						// hold the state before the last bar.
						EMAFinal[0] = EMAF;
						EMAFinal[1] = EMAS;
						// Each average starts as a running sum, becomes the simple average at
						// period-1, and then updates with weights (p-1)/(p+1) and 2/(p+1); for
						// p=12 those are 11/13 and 2/13.
						if(j<dataParame[0])
							EMAF += PowPoint[j].close;
						if(j==dataParame[0]-1)
							EMAF /= dataParame[0];
						else if(j>=dataParame[0])
							EMAF = EMAF *(dataParame[0]-1)/(dataParame[0]+1) + PowPoint[j].close*2/(dataParame[0]+1);
						if(j<dataParame[1])
							EMAS += PowPoint[j].close;
						if(j==dataParame[1]-1)
							EMAS /= dataParame[1];
						else if(j>=dataParame[1])
							EMAS = EMAS * (dataParame[1]-1)/(dataParame[1]+1) + PowPoint[j].close*2/(dataParame[1]+1);
						// DIF starts once the slow average exists at dataParame[1]-1.
						if(j>=dataParame[1]-1)
						{
							data[0][j] = EMAF - EMAS;
							// MD sums the first dataParame[2] DIF values, indexes dataParame[1]-1
							// through dataParame[1]+dataParame[2]-2.
							if(j<dataParame[1]+dataParame[2]-1)
								MD += data[0][j];
							// The signal starts as that simple average, then updates with the same
							// weighting; the histogram begins one bar later.
							if(j==dataParame[1]+dataParame[2]-2)
								data[1][j] = MD/dataParame[2];
							else if(j>=dataParame[1]+dataParame[2]-1)
							{
								data[1][j] = data[1][j-1]*(dataParame[2]-1)/(dataParame[2]+1)+data[0][j]*2/(dataParame[2]+1);
								data[2][j] = data[0][j] - data[1][j];
							}
						}
					}
				}
				else if(this.ShowDataIndex == PowPoint.Count-1)
				{
					// Last-bar update: restarts from the saved averages and the previous signal,
					// so repeated updates of the same bar do not compound.
					EMAF = EMAFinal[0] *(dataParame[0]-1)/(dataParame[0]+1) + PowPoint[PowPoint.Count-1].close*2/(dataParame[0]+1);
					EMAS = EMAFinal[1] * (dataParame[1]-1)/(dataParame[1]+1) + PowPoint[PowPoint.Count-1].close*2/(dataParame[1]+1);
					data[0][PowPoint.Count-1] = EMAF - EMAS;
					data[1][PowPoint.Count-1] = data[1][PowPoint.Count-1-1]*(dataParame[2]-1)/(dataParame[2]+1)+data[0][PowPoint.Count-1]*2/(dataParame[2]+1);
					data[2][PowPoint.Count-1] = data[0][PowPoint.Count-1] - data[1][PowPoint.Count-1];
				}
				UpdateTime = PowPoint.UpdateTime;
			}
			catch(System.IndexOutOfRangeException ex)
			{
				Console.Out.WriteLine(ex.Source+ex.ToString());
				Console.Out.WriteLine(TechLineControl.DebugHead+"j:"+j.ToString()+"powpoint.count:"+PowPoint.Count.ToString()+"data[0]:"+data[0].Length.ToString());
			}
		}

		/// <summary>
		/// 計算DMI
		/// </summary>
		private void ComputeDMI()
		{
			// Needs 2*period-1 bars for the first ADX value; otherwise the old series is kept.
			if(PowPoint.Count<dataParame[0]*2-1 )
				return;
			float m_HighUp = 0;
			float m_LowDown = 0;
			float TR1, TR2, N=0;
			// Always rebuilt on each call, with no cache check.
			data[0] = new float[PowPoint.Count];
			data[1] = new float[PowPoint.Count];
			data[2] = new float[PowPoint.Count];
			for(int j=1;j<data[0].Length;j++)
			{
				data[0][j] = 0;
				data[1][j] = 0;
				data[2][j] = 0;
				// A high of 105 over a previous 102 with a low of 99 over a previous 98 gives +DM
				// 3 and -DM 0: negative moves are zeroed, only the larger move is kept, and a tie
				// keeps neither.
				m_HighUp = PowPoint[j].high-PowPoint[j-1].high;
				m_LowDown = PowPoint[j-1].low-PowPoint[j].low;
				if(m_HighUp<0)
					m_HighUp = 0;
				if(m_LowDown<0)
					m_LowDown = 0;
				if(m_HighUp>m_LowDown)
					m_LowDown = 0;
				else if(m_HighUp<m_LowDown)
					m_HighUp = 0;
				else
				{
					m_HighUp = 0;
					m_LowDown = 0;
				}
				// True range is the largest of high-low and the distances of high and low from the
				// previous close.
				N =PowPoint[j].high - PowPoint[j].low;
				TR1 =Math.Abs( PowPoint[j].high - PowPoint[j-1].close);
				TR2 =Math.Abs( PowPoint[j].low - PowPoint[j-1].close);
				// Slots [0][0], [1][0] and [2][0] hold the running +DM, -DM and range totals, and
				// [2][1] holds the DX total, so those cells are not indicator values. The first
				// period-1 bars are summed plainly.
				if(j<=dataParame[0]-1)
				{
					data[0][0]+=m_HighUp;
					data[1][0]+=m_LowDown;
					data[2][0]+=Math.Max(N, Math.Max(TR1, TR2));
					if(j==dataParame[0]-1)
					{
						if(data[2][0]!=0)
						{
							data[0][j] = data[0][0]/data[2][0]*100;
							data[1][j] = data[1][0]/data[2][0]*100;
							if(data[0][j]+data[1][j]!=0)
								data[2][1] = Math.Abs( data[0][j] - data[1][j])/(data[0][j]+data[1][j])*100;
						}
						else
						{
							data[0][j] = 0;
							data[1][j] = 0;
							data[2][j] = 0;
						}
					}
				}
				else
				{
					// After the first window, each total becomes total*(p-1)/p plus the new value.
					data[0][0] = data[0][0]*(dataParame[0]-1)/dataParame[0]+m_HighUp;
					data[1][0] = data[1][0]*(dataParame[0]-1)/dataParame[0]+m_LowDown;
					data[2][0] = data[2][0]*(dataParame[0]-1)/dataParame[0]+Math.Max(N, Math.Max(TR1, TR2));
					if(data[2][0]!=0)
					{
						data[0][j] = data[0][0]/data[2][0]*100;
						data[1][j] = data[1][0]/data[2][0]*100;
					}
					else
					{
						data[0][j] = 0;
						data[1][j] = 0;
					}
					// DX values from index p-1 through 2p-2 are summed, p in all, and their
					// average is the first ADX.
					if(j<=dataParame[0]*2-2)
					{
						if(data[0][j]+data[1][j]!=0)
							data[2][1] +=  Math.Abs( data[0][j] - data[1][j])/(data[0][j]+data[1][j])*100;
						if(j==dataParame[0]*2-2)
						{
							data[2][j] =(float)data[2][1]/dataParame[0];
						}
					}
					else
					{
						// After that, the DX total is smoothed the same way, and ADX is the total
						// divided by the period.
						if(data[0][j]+data[1][j]!=0)
							data[2][1] = data[2][1]*(dataParame[0]-1)/dataParame[0]
								+  Math.Abs( data[0][j] - data[1][j])/(data[0][j]+data[1][j])*100;
						else
							data[2][1] = data[2][1]*(dataParame[0]-1)/dataParame[0];
						data[2][j] =(float)data[2][1]/dataParame[0];
					}
				}
			}
			// Stored for consistency with the other Compute methods, although this method does not
			// read it.
			UpdateTime = PowPoint.UpdateTime;
		}

		/// <summary>
		/// 計算RSV-未成熟隨機指標
		/// </summary>
		private void ComputeRSV()
		{
            try
            {
                for (int i = 0; i < this.dataParame.Length; i++)
                {
                    if ((dataParame[i] != 0) && (PowPoint.Count >= dataParame[i]))
                    {
                        // Rebuilt only when missing or when UpdateTime changed; there is no
                        // last-bar update path.
                        if ((data[i] == null) || (UpdateTime != PowPoint.UpdateTime))
                        {
                            float maxv, minv;
                            data[i] = new float[PowPoint.Count];
                            // Entries before period-1 stay 0.
                            for (int j = dataParame[i] - 1; j < data[i].Length; j++)
                            {
                                maxv = PowPoint[j].high;
                                minv = PowPoint[j].low;
                                for (int k = 1; k < dataParame[i]; k++)
                                {
                                    if (PowPoint[j - k].high > maxv)
                                        maxv = PowPoint[j - k].high;
                                    if (PowPoint[j - k].low < minv)
                                        minv = PowPoint[j - k].low;
                                }
                                // Close position in the window's range in percent; a flat range
                                // gives 100, unlike the 50 used in ComputeKD.
                                if (maxv == minv)
                                    data[i][j] = 100;
                                else
                                    data[i][j] = (PowPoint[j].close - minv)/(maxv - minv)*100;
                            }
                        }
                    }
                }
                UpdateTime = PowPoint.UpdateTime;
            }
            catch (System.IndexOutOfRangeException ex)
            {
                Console.Out.WriteLine(TechLineControl.DebugHead + ex.ToString());
            }
		}

		/// <summary>
		/// 計算未平倉
		/// </summary>
		private void ComputePt()
		{
			// Skips work when there is no auxiliary data, or when nothing changed and the length
			// still matches.
			if(PowPoint.PtData == null || PowPoint.PtData.Count==0 ||
				(UpdateTime == PowPoint.UpdateTime && data[0]!=null && data[0].Length==PowPoint.Count) )
				return;
			// Stored before the rebuild, because this method returns early when it is unchanged.
			UpdateTime = PowPoint.UpdateTime;
			data[0] = new float[PowPoint.Count];
			int index;
			float last = 0;
			for(int i=0;i<data[0].Length;i++)
			{
				// Carries values forward. Each price bar looks up its date; when not found, it
				// keeps the last value, which starts at 0. With records on bars 3 and 7, bars 0–2
				// get 0 and bars 3–6 get bar 3's value.
				index = PowPoint.PtData.SeekByDateTime(PowPoint[i].DateTime);
				if(index>=0)
					last = PowPoint.PtData[index].twfHoldStock;
				data[0][i] = last;
			}
		}

		/// <summary>
		/// 計算融資
		/// </summary>
		private void ComputeLon()
		{
			// Skips work when there is no auxiliary data, or when nothing changed and the length
			// still matches.
			if(PowPoint.LonData == null || PowPoint.LonData.Count==0 ||
				(UpdateTime == PowPoint.UpdateTime && data[0]!=null && data[0].Length==PowPoint.Count) )
				return;
			UpdateTime = PowPoint.UpdateTime;
			data[0] = new float[PowPoint.Count];
			data[1] = new float[PowPoint.Count];
			int index;
			float lastBalance = 0;
			float lastRate = 0;
			for(int i=0;i<data[0].Length;i++)
			{
				// Slot 0 carries the balance forward, and slot 1 carries the rate times 100 as a
				// percent.
				index = PowPoint.LonData.SeekByDateTime(PowPoint[i].DateTime);
				if(index>=0)
				{
					lastBalance = PowPoint.LonData[index].margin_balance;
					lastRate = PowPoint.LonData[index].GetMarginRate()*100;
				}
				data[0][i] = lastBalance;
				data[1][i] = lastRate;
			}
		}

		/// <summary>
		/// 計算融券
		/// </summary>
		private void ComputeStock()
		{
			// Same cache test as ComputeLon; both read LonData.
			if(PowPoint.LonData == null || PowPoint.LonData.Count==0 ||
				(UpdateTime == PowPoint.UpdateTime && data[0]!=null && data[0].Length==PowPoint.Count) )
				return;
			UpdateTime = PowPoint.UpdateTime;
			data[0] = new float[PowPoint.Count];
			data[1] = new float[PowPoint.Count];
			int index;
			float lastBalance = 0;
			float lastRate = 0;
			for(int i=0;i<data[0].Length;i++)
			{
				// Slot 0 carries the stock balance forward, and slot 1 carries its rate times 100.
				index = PowPoint.LonData.SeekByDateTime(PowPoint[i].DateTime);
				if(index>=0)
				{
					lastBalance = PowPoint.LonData[index].stock_balance;
					lastRate = PowPoint.LonData[index].GetStockRate()*100;
				}
				data[0][i] = lastBalance;
				data[1][i] = lastRate;
			}
		}

		/// <summary>
		/// 計算外資
		/// </summary>
		private void ComputeTwf()
		{
			// Skips work when there is no auxiliary data, or when nothing changed and the length
			// still matches.
			if(PowPoint.TwfData == null || PowPoint.TwfData.Count==0 ||
				(UpdateTime == PowPoint.UpdateTime && data[0]!=null && data[0].Length==PowPoint.Count) )
				return;
			UpdateTime = PowPoint.UpdateTime;
			data[0] = new float[PowPoint.Count];
			int index;
			float last = 0;
			for(int i=0;i<data[0].Length;i++)
			{
				// Carries the holding value forward, starting from 0.
				index = PowPoint.TwfData.SeekByDateTime(PowPoint[i].DateTime);
				if(index>=0)
					last = PowPoint.TwfData[index].twfHoldStock;
				data[0][i] = last;
			}
		}

		/// <summary>
		/// 計算布林百分比
		/// </summary>
		private void ComputeBBP()
		{
			// Reads the band series through m_Parent.MainWin and needs at least one period of bars
			// and three band series covering every price bar.
			if(PowPoint.Count < m_Parent.techLineParameter.m_TechLineParameterBollingerBands[0])
				return;
			if((m_Parent.MainWin.BollingerBandsData == null)||(m_Parent.MainWin.BollingerBandsData.Length < 3))
				return;
			if((m_Parent.MainWin.BollingerBandsData[0] == null)||(m_Parent.MainWin.BollingerBandsData[0].Length <PowPoint.Count))
				return;
			UpdateTime = PowPoint.UpdateTime;
			// Rebuilt on each call; entries before the period start stay 0.
			data[0] = new float[PowPoint.Count];
			float UP;  //上軌
			float LOW;  //下軌
			float result;
			int Start = m_Parent.techLineParameter.m_TechLineParameterBollingerBands[0]; //開始參數
			for(int j = Start;j<PowPoint.Count;j++)
			{
				try
				{
					// Band [1] minus band [2] gives the width, and close minus band [2] the
					// distance: 110, 90 and a close of 105 give 15/20 = 0.75. A zero width gives
					// 0.
					UP = m_Parent.MainWin.BollingerBandsData[1][j] - m_Parent.MainWin.BollingerBandsData[2][j];
					LOW = PowPoint[j].close - m_Parent.MainWin.BollingerBandsData[2][j];
					if(UP == 0)
						result = 0;
					else
						result = LOW/UP;
					data[0][j] = result;
				}
				catch(Exception ex)
				{
					Console.WriteLine("ComputeBBP() all %BB Exception : "+j+ex.ToString());
				}
			}
		}

		#endregion

		#region 滑鼠互動事件

		/// <summary>
		/// 滑鼠在副圖視窗移動
		/// </summary>
		/// <param name="X">滑鼠的X座標</param>
		/// <param name="Y">滑鼠的Y座標</param>
		/// <returns>當滑鼠在圖表內時就傳回ture</returns>
		public bool OnMouseMove(int X, int Y)
		{
			// Clears the active flag and cursor on every move, so leaving the panel resets them.
			bWindowActive = false;
			m_Parent.Cursor = Cursors.Default;
			if(!RectMain.Contains(X,Y))
				return false;
			// Unless the cursor is locked, the shared index is cleared here and set again below
			// from the bar under the pointer.
			if(!MainWin.MouseLocked)
			{
				MainWin.nCurrentDataIndex = -1;
			}
			if( this.RectTitle.Contains(X,Y))
			{
				m_Parent.Cursor = Cursors.Hand;
			}
			else if (this.RectDraw.Contains(X,Y))
			{
				bWindowActive = true;
				if(!MainWin.MouseLocked)
				{
					// Bar offset from the right edge, with 8 px of padding: right edge 520, X=500
					// and 6 px bars give 2, so the index is ShowDataIndex-2. It is clamped to the
					// visible bars.
					int DataIndex = (int)Math.Floor((double)(RectDraw.X + RectDraw.Width - X-8)/ m_Parent.TechBarWidth);
					if(DataIndex>ShowDataRecord-1)
						DataIndex = ShowDataRecord-1;
					if(DataIndex<0)
						DataIndex = 0;
					//記錄交談點所存取在股價記錄的位置
					MainWin.nCurrentDataIndex = ShowDataIndex - DataIndex;
				}
				// A hand cursor shows while a drawing tool mode is active.
				if(MainWin.TechMode != LPoint.LineTypes.None)
				{
					m_Parent.Cursor = Cursors.Hand;
				}
			}
			return true;
		}

		/// <summary>
		/// 滑鼠在副圖視窗時點擊
		/// </summary>
		/// <param name="e">與滑鼠有關的參數</param>
		/// <returns>當滑鼠在圖表內時就傳回ture</returns>
		public bool OnMouseClick(MouseEventArgs e)
		{
			// Only clicks inside this panel are handled.
			if(!RectMain.Contains(e.X, e.Y))
				return false;
			if(e.Button == MouseButtons.Left)
			{
				// A left click the panel does not use releases the cursor lock.
				if(OnMouseClickL(e.X, e.Y))
					return true;
				else
					this.MainWin.MouseLocked = false;
			}
			else if(e.Button == MouseButtons.Right)
			{
				// The right-click handler returns false, so right clicks are not consumed.
				return OnMouseClickR(e.X, e.Y);
			}
			return false;
		}

		/// <summary>
		/// 滑鼠左鍵在副圖時點擊
		/// </summary>
		/// <param name="X">滑鼠的X座標</param>
		/// <param name="Y">滑鼠的Y座標</param>
		/// <returns></returns>
		private  bool OnMouseClickL(int X, int Y)
		{
			// While the cursor is locked, a click in the drawing area moves the locked cursor to
			// the clicked bar.
			if( RectDraw.Contains(X, Y))
			{
				if(MainWin.MouseLocked)
				{
					int DataIndex = (int)Math.Floor((double)(RectDraw.X + RectDraw.Width - X-8)/ m_Parent.TechBarWidth);
					if(DataIndex>ShowDataRecord-1)
						DataIndex = ShowDataRecord-1;
					if(DataIndex<0)
						DataIndex = 0;
					//記錄交談點所存取在股價記錄的位置
					MainWin.nCurrentDataIndex = ShowDataIndex - DataIndex;
					return true;
				}
			}
			else if(RectTitle.Contains(X,Y))
			{
				// Records which panel opened the popup before showing it, so the menu handlers act
				// on this panel.
				m_Parent.TargetSonWindow = this;
				m_Parent.popupMenuSon.Show(m_Parent, new Point(X,Y));
				return true;
			}
			// Returning false makes OnMouseClick release the lock.
			return false;
		}

		/// <summary>
		/// 滑鼠右鍵在副圖時點擊
		/// </summary>
		/// <param name="X">滑鼠的X座標</param>
		/// <param name="Y">滑鼠的Y座標</param>
		/// <returns></returns>
		private bool OnMouseClickR(int X, int Y)
		{
			return false;
		}
		#endregion

	}
}
