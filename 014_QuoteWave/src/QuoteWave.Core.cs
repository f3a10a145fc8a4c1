/*
 * A quote-wave chart control. It builds a top bar, a right-docked panel of four C1FlexGrids and a
 * 250 ms heart timer, then takes server packets through DispatchFrame. Control packets are handled
 * at once. Data packets are parsed under a lock on alDealList, after which fNeedDrawMirror is
 * raised to NeedDraw. DrawMirror later repaints the off-screen bitmap under the same lock and
 * clears the flag. MarketData copies the locked quote fields into the grids, and
 * AdjustRightInfoSize lays the grids out whenever panel1 resizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;

namespace QuoteWave
{
	/// <summary>
	/// QuoteWave's own core: controls, constructors, the frame dispatcher, DrawMirror and the four
	/// side grids. The shared fields and helpers are in WaveControl.WaveChartBase.
	/// </summary>
	public partial class QuoteWave : WaveControl.WaveChartBase
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Starts at ForceDraw so the first draw always repaints; only ForceDrawMirror sets it back
		/// to ForceDraw.
		/// </summary>
		private needDrawMirror fNeedDrawMirror = needDrawMirror.ForceDraw;
		private C1FlexGrid _flex;
		private C1FlexGrid _flex1;
		private C1FlexGrid _flex2;
		private C1FlexGrid _flex3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button button_selectCommodity;
		/// <summary>
		/// Built at the end of InitializeComponent for the same default TIM/FITX key the
		/// constructor gives qbMain, and released in Dispose.
		/// </summary>
		private TPriceReport.TPrice prod;
		private bool oo = false;

		public event ChangeFormTitle ChangeTitle;
		/// <summary>
		/// Backing delegate for BestFiveOrderEvent; the custom add and remove accessors below only
		/// combine into it and remove from it.
		/// </summary>
		private BestFiveOrderHandler BestFiveOrder;
		public event BestFiveOrderHandler BestFiveOrderEvent
		{
			add { BestFiveOrder += value; }
			remove { BestFiveOrder -= value; }
		}

		public QuoteWave()
		{
			nBest5BidRow = 8;
			InitializeComponent();
			// Default commodity key, used when no board is passed; it matches the key prod is
			// built with.
			qbMain.AddFutureKey("TIM", "FITX", "N", "0", "0", "0");
			// The theme colours, once Robot has read them (Colors.ReadInformations).
			if (Jalnotec.UI.Colors.wave_colorBackground != Color.Empty)
				SetupColor();
		}

		/// <summary>
		/// Runs the parameterless constructor first, so a null qb keeps the default FITX key.
		/// </summary>
		public QuoteWave(QuotationBoard qb) : this()
		{
			if (qb != null)
				qbMain = qb.Clone();
		}

		/// <summary>
		/// The size is applied after the chain and replaces the 640x360 set in InitializeComponent.
		/// </summary>
		public QuoteWave(QuotationBoard qb, Size size) : this(qb)
		{
			this.Size = size;
		}

		/// <summary>
		/// WinForms docks controls from the last one added, so panelTop (added last) spans the full
		/// top and panel1 docks right beneath it. Inside panel1, _flex, _flex1 and _flex3 stack at
		/// the top in that order, and _flex2 fills the rest. Header texts go in after layout
		/// resumes, in rows 0 and 2 of _flex, row 0 of _flex1 and _flex2, and the even columns of
		/// _flex3.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelTop = new System.Windows.Forms.Panel();
			this.checkBox_Link = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.button_selectCommodity = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this._flex = new C1FlexGrid();
			this._flex1 = new C1FlexGrid();
			this._flex2 = new C1FlexGrid();
			this._flex3 = new C1FlexGrid();
			this.timerHeart = new System.Timers.Timer();
			this.panelTop.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// panelTop
			this.panelTop.Controls.Add(this.button_selectCommodity);
			this.panelTop.Controls.Add(this.checkBox1);
			this.panelTop.Controls.Add(this.checkBox_Link);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Name = "panelTop";
			this.panelTop.Height = 22;
			this.panelTop.MouseEnter += new System.EventHandler(this.panelTop_MouseEnter);
			// checkBox_Link
			this.checkBox_Link.Name = "checkBox_Link";
			this.checkBox_Link.Text = "鎖定";
			this.checkBox_Link.Location = new System.Drawing.Point(2, 2);
			this.checkBox_Link.Size = new System.Drawing.Size(56, 18);
			// checkBox1
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Text = "明細";
			this.checkBox1.Location = new System.Drawing.Point(60, 2);
			this.checkBox1.Size = new System.Drawing.Size(56, 18);
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			this.checkBox1.CheckStateChanged += new System.EventHandler(this.checkBox1_CheckStateChanged);
			// button_selectCommodity
			this.button_selectCommodity.Name = "button_selectCommodity";
			this.button_selectCommodity.Text = "商品";
			this.button_selectCommodity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_selectCommodity.Location = new System.Drawing.Point(118, 1);
			this.button_selectCommodity.Size = new System.Drawing.Size(48, 20);
			this.button_selectCommodity.Click += new System.EventHandler(this.button4_Click);
			// panel1: the side grids
			this.panel1.Controls.Add(this._flex2);
			this.panel1.Controls.Add(this._flex3);
			this.panel1.Controls.Add(this._flex1);
			this.panel1.Controls.Add(this._flex);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Name = "panel1";
			this.panel1.Width = 300;
			this.panel1.MouseEnter += new System.EventHandler(this.panelRight_MouseEnter);
			this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
			// _flex: limits, high/low, volume and reference
			this._flex.Name = "_flex";
			this._flex.Dock = System.Windows.Forms.DockStyle.Top;
			this._flex.Rows.Count = 4;
			this._flex.Rows.Fixed = 0;
			this._flex.Cols.Count = 4;
			this._flex.Cols.Fixed = 0;
			this._flex.OwnerDrawCell += new OwnerDrawCellEventHandler(this._flex_OwnerDrawCell);
			// _flex1: best five
			this._flex1.Name = "_flex1";
			this._flex1.Dock = System.Windows.Forms.DockStyle.Top;
			this._flex1.Rows.Count = 6;
			this._flex1.Rows.Fixed = 1;
			this._flex1.Cols.Count = 4;
			this._flex1.Cols.Fixed = 0;
			this._flex1.OwnerDrawCell += new OwnerDrawCellEventHandler(this._flex1_OwnerDrawCell);
			// _flex3: bid/ask totals and open interest
			this._flex3.Name = "_flex3";
			this._flex3.Dock = System.Windows.Forms.DockStyle.Top;
			this._flex3.Rows.Count = 1;
			this._flex3.Rows.Fixed = 0;
			this._flex3.Cols.Count = 6;
			this._flex3.Cols.Fixed = 0;
			this._flex3.OwnerDrawCell += new OwnerDrawCellEventHandler(this._flex3_OwnerDrawCell);
			// _flex2: the deals
			this._flex2.Name = "_flex2";
			this._flex2.Dock = System.Windows.Forms.DockStyle.Fill;
			this._flex2.Rows.Count = 1;
			this._flex2.Rows.Fixed = 1;
			this._flex2.Cols.Count = 5;
			this._flex2.Cols.Fixed = 0;
			this._flex2.OwnerDrawCell += new OwnerDrawCellEventHandler(this._flex2_OwnerDrawCell);
			// timerHeart
			this.timerHeart.Interval = 250;
			this.timerHeart.SynchronizingObject = this;
			this.timerHeart.Elapsed += new System.Timers.ElapsedEventHandler(this.timerHeart_Elapsed);
			// QuoteWave
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelTop);
			this.Name = "QuoteWave";
			this.Size = new System.Drawing.Size(640, 360);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.WaveControl_Paint);
			this.Resize += new System.EventHandler(this.WaveControl_Resize);
			this.SizeChanged += new System.EventHandler(this.WaveControl_SizeChanged);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WaveControl_MouseMove);
			this.MouseLeave += new System.EventHandler(this.WaveControl_MouseLeave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WaveControl_MouseDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WaveControl_KeyUp);
			this.Load += new System.EventHandler(this.WaveControl_Load);
			this.panelTop.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

			string[] szHead = new string[] {"漲停價", "跌停價", "最高價", "最低價"};
			string[] szHead2 = new string[] {"總量", "參考價", "開盤價", "成交價"};
			for (int i = 0; i < 4; i++)
			{
				this._flex[0, i] = szHead[i];
				this._flex[2, i] = szHead2[i];
			}
			string[] szHead1 = new string[] {"量", "五檔買", "五檔賣", "量"};
			for (int i = 0; i < 4; i++)
				this._flex1[0, i] = szHead1[i];
			this._flex3[0, 0] = "買";
			this._flex3[0, 2] = "賣";
			this._flex3[0, 4] = "未";
			string[] szHead3 = new string[] {"時間", "買", "賣", "成交", "量"};
			for (int i = 0; i < 5; i++)
				this._flex2[0, i] = szHead3[i];

			this.prod = new TPriceReport.TPrice(DALREBEX.GALDELOR.GlobalVInfo.ReferenceData.dtTaiwanFuture, new FutureKey("TIM", "FITX", "N", "0", "0", "0"));
		}

		/// <summary>
		/// Close runs first, then the container, timer, socket client, prod and both Graphics
		/// objects are released; each is null-checked because construction may have stopped early.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
				if (components != null)
					components.Dispose();
				if (timerHeart != null)
					timerHeart.Dispose();
				if (sktClient != null)
					sktClient.Dispose();
				if (prod != null)
					prod.Dispose();
				if (gMirror != null)
					gMirror.Dispose();
				if (gThis != null)
					gThis.Dispose();
			}
			// Always called, including the finalizer path where disposing is false.
			base.Dispose(disposing);
		}

		/// <summary>
		/// The servers Robot sets in the statics (RobotForm.FormLoad.cs), else the login's network settings.
		/// </summary>
		internal override void setNetwork(global::WaveControl.StockStyle style)
		{
			// The base call sets the login's address first, and a non-empty static server for the
			// style then overrides it.
			base.setNetwork(style);
			switch (style)
			{
				case global::WaveControl.StockStyle.Stock:
					if (StockServer_IP != "") { PARAM_Server_IP = StockServer_IP; PARAM_Port = StockServer_PORT; }
					break;
				case global::WaveControl.StockStyle.WorldFuture:
					if (WorldFutureServer_IP != "") { PARAM_Server_IP = WorldFutureServer_IP; PARAM_Port = WorldFutureServer_PORT; }
					break;
				case global::WaveControl.StockStyle.WorldOption:
					if (WorldOptionServer_IP != "") { PARAM_Server_IP = WorldOptionServer_IP; PARAM_Port = WorldOptionServer_PORT; }
					break;
				// Taiwan futures, and any style not listed above, use the Taiwan-future server.
				default:
					if (TaiwanFutureServer_IP != "") { PARAM_Server_IP = TaiwanFutureServer_IP; PARAM_Port = TaiwanFutureServer_PORT; }
					break;
			}
		}

		internal override void ForceDrawMirror()
		{
			fNeedDrawMirror = needDrawMirror.ForceDraw;
		}

		/// <summary>
		/// Subtracts the panel only while it is visible and docked right; for example, a 640 px
		/// client with the 300 px panel leaves 340 px for the chart.
		/// </summary>
		internal override int ChartWidth()
		{
			if (panel1 != null && panel1.Visible && panel1.Dock == System.Windows.Forms.DockStyle.Right)
				return ClientSize.Width - panel1.Width;
			return ClientSize.Width;
		}

		/// <summary>
		/// One de-framed packet from the wave server (byte 0 is its code) to its parser.
		/// </summary>
		public override void DispatchFrame(byte[] bMessageFrame)
		{
			// Every frame needs its code byte plus at least one more, so shorter frames are
			// dropped.
			if (bMessageFrame == null || bMessageFrame.Length < 2)
				return;
			switch (bMessageFrame[0])
			{
				// These control messages run without the alDealList lock and do not mark the
				// mirror for redrawing.
				case MSG_REP_USER: GotRepUser(bMessageFrame); return;
				case MSG_STRING: GotMsgString(bMessageFrame); return;
				case MSG_DISCONNECT: GotMsgDisconnect(bMessageFrame); return;
				case MSG_CHANGE_CODE: SuggestedChangeCode(bMessageFrame); return;
			}
			// Data parsers hold the same lock as DrawMirror and MarketData, so drawing never reads
			// a half-parsed quote.
			lock (alDealList)
			{
				switch (bMessageFrame[0])
				{
					case MSG_WAVE_HEAD: GotWaveHead(bMessageFrame); break;
					case MSG_WAVE_NOW: GotWaveNow(bMessageFrame); break;
					case MSG_K_LINE: GotKLine(bMessageFrame); break;
					case MSG_K_LINE2: GotKLine2(bMessageFrame); break;
					case MSG_MARKET_STATISTIC: GotMarketStatistic(bMessageFrame); break;
					case MSG_USER_DEFINE: GotUserDefine(bMessageFrame); break;
					// Unknown codes return here, before the redraw flag is touched.
					default: return;
				}
			}
			// Only NotNeedDraw is raised, so a pending ForceDraw is not lowered to NeedDraw.
			if (fNeedDrawMirror == needDrawMirror.NotNeedDraw)
				fNeedDrawMirror = needDrawMirror.NeedDraw;
		}

		/// <summary>
		/// Redraws the off-screen image: background and frames, then the stock/future or index wave.
		/// </summary>
		private void DrawMirror()
		{
			// AdjustControlSize may create the bitmap; if it is still null there is nothing to
			// draw into.
			if (bmMirror == null)
				AdjustControlSize();
			if (bmMirror == null)
				return;
			fDrawingMirror = true;
			try
			{
				// The lock order is alDealList, then bmMirror; other code that takes both must use
				// the same order to avoid deadlock.
				lock (alDealList)
				{
					lock (bmMirror)
					{
						gMirror.Clear(colorBackground);
						DrawCommon();
						// fTaiwanIndex chooses the index (spot) drawing instead of the
						// stock/future wave.
						if (fTaiwanIndex)
							DrawSpot();
						else
							DrawStock();
					}
				}
			}
			catch (Exception e)
			{
				EventLogs.WriteLine("QuoteWave DrawMirror() : " + e.Message);
			}
			finally
			{
				// Cleared in finally, so an exception in drawing does not leave the flag stuck.
				fDrawingMirror = false;
			}
			// Reset even after a caught exception, so a failed draw is not retried until new data
			// arrives or ForceDrawMirror is called.
			fNeedDrawMirror = needDrawMirror.NotNeedDraw;
			ReloadColor = false;
		}

		/// <summary>
		/// Fills the side grids from the quote of the moment.
		/// </summary>
		private void MarketData()
		{
			try
			{
				lock (alDealList)
				{
					// Values go in rows 1 and 3, under the header rows 0 and 2.
					_flex[1, 0] = PriceText(nUpBound);
					_flex[1, 1] = PriceText(nDownBound);
					_flex[1, 2] = PriceText(nHighPrice);
					_flex[1, 3] = PriceText(nLowPrice);
					_flex[3, 0] = "" + nTotalQuantity;
					_flex[3, 1] = PriceText(nRefPrice);
					_flex[3, 2] = PriceText(nOpenPrice);
					_flex[3, 3] = PriceText(nLastDeal);
					for (int i = 0; i < 5; i++)
					{
						// A zero or negative quantity shows as an empty cell instead of 0.
						_flex1[i + 1, 0] = nBuyQtyBest[i] > 0 ? "" + nBuyQtyBest[i] : "";
						_flex1[i + 1, 1] = PriceText(nBuyPriceBest[i]);
						_flex1[i + 1, 2] = PriceText(nSellPriceBest[i]);
						_flex1[i + 1, 3] = nSellQtyBest[i] > 0 ? "" + nSellQtyBest[i] : "";
					}
					_flex3[0, 1] = "" + nTotalBuyQuantity;
					_flex3[0, 3] = "" + nTotalSellQuantity;
					_flex3[0, 5] = "" + nOpenIntrest;
					// Shows at most the 200 newest deals; the row count is only reassigned when it
					// changes.
					int nRows = Math.Min(alDealList.Count, 200);
					if (_flex2.Rows.Count != nRows + 1)
						_flex2.Rows.Count = nRows + 1;
					for (int i = 0; i < nRows; i++)
					{
						// Reads from the end of the list, so the newest deal lands in row 1.
						DEAL_NODE dn = (DEAL_NODE)alDealList[alDealList.Count - 1 - i];
						// nTime holds HHMMSS plus two more digits; for example, 13452599 gives
						// 13452599/1000000 = 13, /10000%100 = 45 and /100%100 = 25, shown as
						// 13:45:25.
						_flex2[i + 1, 0] = String.Format("{0:00}:{1:00}:{2:00}", dn.nTime / 1000000, dn.nTime / 10000 % 100, dn.nTime / 100 % 100);
						_flex2[i + 1, 1] = PriceText(dn.nBuyPrice);
						_flex2[i + 1, 2] = PriceText(dn.nSellPrice);
						_flex2[i + 1, 3] = PriceText(dn.nPrice);
						_flex2[i + 1, 4] = "" + dn.nQuantity;
					}
				}
			}
			catch (Exception e)
			{
				EventLogs.WriteLine("QuoteWave MarketData() : " + e.Message);
			}
		}

		private string PriceText(int nPrice)
		{
			// The empty-value marker shows as "--" instead of a formatted number.
			if (nPrice == CommodityNullValue)
				return "--";
			return FixPointToString(nPrice);
		}

		/// <summary>
		/// Sizes the side grids to their rows and shares the panel width among the columns.
		/// </summary>
		private void AdjustRightInfoSize()
		{
			// Rows are 8 px taller than the plain font size.
			int nRowHeight = nPlainSize + 8;
			C1FlexGrid[] grids = new C1FlexGrid[] {_flex, _flex1, _flex3, _flex2};
			foreach (C1FlexGrid grid in grids)
			{
				grid.Rows.DefaultSize = nRowHeight;
				grid.ScrollBars = grid == _flex2 ? ScrollBars.Vertical : ScrollBars.None;
				// Columns split the panel width less a scroll bar and 2 px; for example, 300 - 17
				// - 2 = 281 split over 4 columns gives 70 each.
				int nWidth = (panel1.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 2) / Math.Max(grid.Cols.Count, 1);
				for (int i = 0; i < grid.Cols.Count; i++)
					grid.Cols[i].Width = nWidth;
			}
			// the deal list: narrow time and volume, wide prices
			int nUnit = (panel1.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 2) / 15;
			// The deal grid's widths come from 15 units split 3+3+3+4+2; with 281 px, a unit is
			// 18, giving 54, 54, 54, 72 and 36.
			_flex2.Cols[0].Width = nUnit * 3;
			_flex2.Cols[1].Width = _flex2.Cols[2].Width = nUnit * 3;
			_flex2.Cols[3].Width = nUnit * 4;
			_flex2.Cols[4].Width = nUnit * 2;
			// The top three grids are sized to show all their rows plus 2 px, and _flex2 fills
			// whatever height is left.
			_flex.Height = nRowHeight * _flex.Rows.Count + 2;
			_flex1.Height = nRowHeight * _flex1.Rows.Count + 2;
			_flex3.Height = nRowHeight * _flex3.Rows.Count + 2;
		}

		/// <summary>
		/// Relays every panel resize to the grid layout.
		/// </summary>
		private void panel1_Resize(object sender, System.EventArgs e)
		{
			AdjustRightInfoSize();
		}
	}
}
