/*
 * A chart control that parses de-framed wave-server packets into shared lists and redraws them
 * onto an off-screen bitmap. Constructors chain so a default future key is added before an
 * optional quotation board replaces it and a size is applied. DispatchFrame routes control packets
 * directly and data packets under a lock on alDealList, then flags a redraw. DrawMirror takes the
 * same lock, paints the common frame and one of three wave styles, and clears that flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Common;
using Jalnotec.Stocks;

namespace WaveControl
{
	/// <summary>
	/// WaveControl's own core: controls, constructors, the frame dispatcher and DrawMirror. The
	/// shared fields and helpers are in WaveChartBase.
	/// </summary>
	public partial class WaveControl : WaveChartBase
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Starts as ForceDraw so the first paint redraws; DispatchFrame only upgrades NotNeedDraw,
		/// so a pending ForceDraw is never downgraded.
		/// </summary>
		private needDrawMirror fNeedDrawMirror = needDrawMirror.ForceDraw;
		private System.Windows.Forms.CheckBox checkBox_curve;

		public event ChangeFormTitle ChangeTitle;
		public event BestFiveOrderHandler OrderEvent;

		public WaveControl()
		{
			InitializeComponent();
			qbMain.AddFutureKey("TIM", "FITX", "N", "0", "0", "0");
			// The theme colours, once Robot has read them (Colors.ReadInformations).
			if (Jalnotec.UI.Colors.wave_colorBackground != Color.Empty)
				SetupColor();
		}

		public WaveControl(QuotationBoard qb) : this()
		{
			// A null board keeps the default future key added in the parameterless constructor; a
			// non-null one replaces qbMain with its clone, dropping that key.
			if (qb != null)
				qbMain = qb.Clone();
		}

		public WaveControl(QuotationBoard qb, Size size) : this(qb)
		{
			this.Size = size;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelTop = new System.Windows.Forms.Panel();
			this.checkBox_Link = new System.Windows.Forms.CheckBox();
			this.checkBox_curve = new System.Windows.Forms.CheckBox();
			this.timerHeart = new System.Timers.Timer();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// panelTop
			this.panelTop.Controls.Add(this.checkBox_curve);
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
			// checkBox_curve
			this.checkBox_curve.Name = "checkBox_curve";
			this.checkBox_curve.Text = "近月";
			this.checkBox_curve.Location = new System.Drawing.Point(60, 2);
			this.checkBox_curve.Size = new System.Drawing.Size(56, 18);
			this.checkBox_curve.CheckedChanged += new System.EventHandler(this.checkBox_curve_CheckedChanged);
			// timerHeart
			this.timerHeart.Interval = 250;
			this.timerHeart.SynchronizingObject = this;
			this.timerHeart.Elapsed += new System.Timers.ElapsedEventHandler(this.timerHeart_Elapsed);
			// WaveControl
			this.Controls.Add(this.panelTop);
			this.Name = "WaveControl";
			this.Size = new System.Drawing.Size(560, 360);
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
			this.ResumeLayout(false);
		}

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
				if (gMirror != null)
					gMirror.Dispose();
				if (gThis != null)
					gThis.Dispose();
			}
			base.Dispose(disposing);
		}

		internal override void ForceDrawMirror()
		{
			fNeedDrawMirror = needDrawMirror.ForceDraw;
		}

		/// <summary>
		/// One de-framed packet from the wave server (byte 0 is its code) to its parser.
		/// </summary>
		public override void DispatchFrame(byte[] bMessageFrame)
		{
			// A frame needs its code byte plus at least one payload byte.
			if (bMessageFrame == null || bMessageFrame.Length < 2)
				return;
			switch (bMessageFrame[0])
			{
				case MSG_REP_USER: GotRepUser(bMessageFrame); return;
				case MSG_STRING: GotMsgString(bMessageFrame); return;
				case MSG_DISCONNECT: GotMsgDisconnect(bMessageFrame); return;
				case MSG_CHANGE_CODE: SuggestedChangeCode(bMessageFrame); return;
			}
			// Locks the list DrawMirror also locks, so drawing never sees half-parsed data;
			// unknown codes return without requesting a redraw.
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
					default: return;
				}
			}
			if (fNeedDrawMirror == needDrawMirror.NotNeedDraw)
				fNeedDrawMirror = needDrawMirror.NeedDraw;
		}

		/// <summary>
		/// Redraws the off-screen image: background and frames, then the index, stock or future wave.
		/// </summary>
		private void DrawMirror()
		{
			if (bmMirror == null)
				AdjustControlSize();
			// AdjustControlSize may still leave no bitmap, so drawing is skipped.
			if (bmMirror == null)
				return;
			fDrawingMirror = true;
			try
			{
				lock (alDealList)
				{
					lock (bmMirror)
					{
						gMirror.Clear(colorBackground);
						DrawCommon();
						if (fTaiwanIndex)
							DrawSpot();
						else if (fTaiwanStock || fTaiwanSort)
							DrawStock();
						else
							DrawFuture();
					}
				}
			}
			catch (Exception e)
			{
				EventLogs.WriteLine("WaveControl DrawMirror() : " + e.Message);
			}
			finally
			{
				fDrawingMirror = false;
			}
			// Also runs after a logged exception, so no redraw is retried until the next packet or
			// ForceDrawMirror.
			fNeedDrawMirror = needDrawMirror.NotNeedDraw;
			ReloadColor = false;
		}
	}
}
