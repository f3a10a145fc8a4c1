/*
 * Draws one or more data series as coloured polylines with dot markers over a value grid, with X
 * labels, a title, a legend and an optional horizontal spot-price line. It shows a point's value
 * when the mouse is over it. InputData rebuilds all layout lists from the series, picks pens and
 * calls DrawGraph, which renders into the cached bitmap and copies it to the screen. OnPaint and
 * the hover code redraw from that same bitmap. ComputDrawArea, run on every size change, sets the
 * plot rectangle and replaces the bitmap with a blank one. The control must therefore be sized
 * before InputData runs, and a resize leaves a blank image until InputData runs again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Jalnotec.UI
{
	public class CurveChart : System.Windows.Forms.Control
	{
		/// <summary>
		/// A label drawn at a fixed position, used for X labels and Y tick labels.
		/// </summary>
		private struct ChartText
		{
			public string Text;
			public System.Drawing.Point Location;
		}
		/// <summary>
		/// A data point's value text with its hit rectangle, used for mouse hover.
		/// </summary>
		private struct PointText
		{
			public string Text;
			public System.Drawing.Rectangle Rect;
		}
		/// <summary>
		/// Legend entries are 80 by 20 pixel boxes stacked down from the top-right corner.
		/// </summary>
		const int LineHelpTextAreaWidth=80;
		const int LineHelpTextAreaHeight=20;
		const int LineHelpRectangleWidth=8;
		/// <summary>
		/// Side in pixels of each dot marker and of its hover hit square.
		/// </summary>
		const int PointSize=10;
		/// <summary>
		/// One Point[] per series, in the same order as PenLines and ArrayListLineText; DrawGraph
		/// pairs them by index.
		/// </summary>
		private System.Collections.ArrayList ArrayListLines;
		private System.Collections.ArrayList ArrayListYText;
		private System.Collections.ArrayList ArrayListXText;
		private System.Collections.ArrayList ArrayListLineText;
		/// <summary>
		/// Points of all series in one flat list, series by series; hover takes the first one whose
		/// square contains the mouse.
		/// </summary>
		private System.Collections.ArrayList ArrayListPoint;
		private float[] mRowData;
		private float[] mColData;
		private string mTitleText;
		private System.Drawing.Bitmap LastImage;
		/// <summary>
		/// Last point whose value was shown; its default empty rectangle never equals a 10-pixel
		/// hit square.
		/// </summary>
		private PointText LastPointText;
		private float maxRowValue;
		private float minRowValue;
		/// <summary>
		/// Pixels between neighbouring points on the X axis.
		/// </summary>
		private float colGap;
		/// <summary>
		/// Pixels per unit of value on the Y axis.
		/// </summary>
		private float rowGap;
		private int DrawAreaTop;
		private int DrawAreaLeft;
		private int DrawAreaWidth;
		private int DrawAreaHeight;
		private int LeftRowHelpTextWidth;
		private int BottomColumnHelpTextHeight;
		private int TopChartHelpTextHeight;
		private System.Drawing.Pen[] PenLines;
		private System.Drawing.Font FontTitle;
		private System.Drawing.Font TextFont;
		private System.Drawing.Font TextFont8;
		private System.Drawing.SolidBrush TextFontBrush;
		private System.Drawing.Pen PenRowGap;
		private System.Drawing.Color ColorHelpText;
		private System.Drawing.Pen PenBorder;
		private System.Drawing.Pen PenSpot;
		private System.Drawing.SolidBrush BackgroundBrush;
		private System.ComponentModel.IContainer components;

		public CurveChart()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitializeParameter();
			InitializeColor();
		}

		private void InitializeParameter()
		{
			ArrayListLines = new System.Collections.ArrayList(10);
			ArrayListXText = new System.Collections.ArrayList(10);
			ArrayListYText = new System.Collections.ArrayList(10);
			ArrayListLineText = new System.Collections.ArrayList(10);
			ArrayListPoint = new System.Collections.ArrayList(10);
			// Margins around the plot: 45 pixels for Y labels on the left, 30 for the title above
			// and 30 for X labels below.
			LeftRowHelpTextWidth = 45;
			BottomColumnHelpTextHeight = 30;
			TopChartHelpTextHeight = 30;
			LastPointText = new PointText();
			FontTitle = new System.Drawing.Font("新細明體",14);
			TextFont = new System.Drawing.Font("新細明體",9);
			TextFont8 = new System.Drawing.Font("新細明體",8);
			PenRowGap = new System.Drawing.Pen (Color.Gray, .5f);
			TextFontBrush = new SolidBrush (Color.White);
			BackgroundBrush = new SolidBrush (System.Drawing.Color.Black);
		}

		private void InitializeColor()
		{
			PenBorder = new System.Drawing.Pen (System.Drawing.Color.White, 1);
			PenSpot = new System.Drawing.Pen (System.Drawing.Color.Yellow, 1.5F);
			ColorHelpText = System.Drawing.Color.BlueViolet;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}
		#endregion
		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);
			ComputDrawArea();
		}

		private void ComputDrawArea()
		{
			DrawAreaLeft = LeftRowHelpTextWidth;
			DrawAreaWidth = Width - LeftRowHelpTextWidth;
			DrawAreaTop = TopChartHelpTextHeight;
			DrawAreaHeight = Height - TopChartHelpTextHeight - BottomColumnHelpTextHeight;
			// Bitmap needs positive dimensions, so a zero size still yields a 1x1 image; the new
			// image is blank.
			LastImage = new Bitmap (Math.Max (1, Width), Math.Max (1, Height));
		}
		public float[] RowsData
		{
			get
			{
				return this.mRowData;
			}
			set
			{
				mRowData = value;
			}
		}
		public float[] ColumnsData
		{
			get
			{
				return this.mColData;
			}
			set
			{
				mColData = value;
			}
		}
		public string TitleText
		{
			get
			{
                return this.mTitleText;
			}
			set
			{
				mTitleText = value;
			}
		}

		/// <summary>
		/// Null or empty input returns before anything is cleared, so the previous chart stays.
		/// Each series needs non-null RowValues, and the first series needs non-null ColumnValues.
		/// </summary>
		public void InputData (CurveChartData[] datas, float spotPrice)
		{
			if (datas == null)
			{
				return;
			}
			if (datas.Length <= 0)
			{
				return;
			}
			ArrayListLines.Clear();
			ArrayListXText.Clear();
			ArrayListYText.Clear();
			ArrayListLineText.Clear();
			ArrayListPoint.Clear();
			int CountOfLines = datas.Length;
			int CountOfPoints = 0;
			// The range is taken over every value of every series, so all lines share one Y scale.
			maxRowValue = float.MinValue;
			minRowValue = float.MaxValue;
			foreach (CurveChartData d in datas)
			{
				ArrayListLineText.Add (d.Name);
				if (d.RowValues.Length > CountOfPoints)
				{
					CountOfPoints = d.RowValues.Length;
				}
				for (int i = 0; i < d.RowValues.Length; i++)
				{
					if (d.RowValues[i] > maxRowValue)
					{
						maxRowValue = d.RowValues[i];
					}
					if (d.RowValues[i] < minRowValue)
					{
						minRowValue = d.RowValues[i];
					}
				}
			}
			// Slots are sized by the largest number of points in any series plus one. For
			// example, DrawAreaWidth 400 with 3 points gives colGap 100, so every point stays
			// inside the plot area. The
			// division is integer, done before the result is stored in the float.
			colGap = DrawAreaWidth/(CountOfPoints+1);
			// Widens the range outward to round steps. Example: values from 23.4 to 47.1 become 22
			// and 48, a span of 26; with DrawAreaHeight 260 that gives a rowGap of 10.
			maxRowValue = FindMaxValue (maxRowValue);
			minRowValue = FindMinValue (minRowValue);
			rowGap = DrawAreaHeight/(maxRowValue-minRowValue);
			foreach (CurveChartData d in datas)
			{
				System.Drawing.Point[] Points = new System.Drawing.Point [d.RowValues.Length];
				for (int i = 0; i < d.RowValues.Length; i++)
				{
					// Y is measured up from the bottom of the plot. Continuing the example, 47.1
					// maps to DrawAreaTop+260-25.1*10, which truncates to DrawAreaTop+8.
					Points[i] = new Point ((int)(DrawAreaLeft+(i+1)*colGap), (int)(DrawAreaTop+DrawAreaHeight-(d.RowValues[i]-minRowValue)*rowGap));
					PointText pp = new PointText();
					pp.Text = d.RowValues[i].ToString();
					// The hit square is centred on the point, matching the dot that DrawGraph
					// paints.
					pp.Rect = new Rectangle (Points[i].X-PointSize/2,Points[i].Y-PointSize/2,PointSize,PointSize);
					ArrayListPoint.Add (pp);
				}
				ArrayListLines.Add (Points);
			}
			// A new Random is made on each call, so colours of series after the third can change
			// every time InputData runs.
			Random rnd = new Random();
			PenLines = new Pen [datas.Length];
			for (int i = 0; i < PenLines.Length; i++)
			{
				switch (i)
				{
					case 0:
					{
						PenLines[i] = new Pen (Color.Red, 2);
						break;
					}
					case 1:
					{
						PenLines[i] = new Pen (Color.Green, 2);
						break;
					}
					case 2:
					{
						PenLines[i] = new Pen (Color.Blue, 2);
						break;
					}
					// Series after the third get a random colour, all drawn from one Random
					// instance.
					default:
					{
						PenLines[i] = new Pen (Color.FromArgb(rnd.Next(255), rnd.Next(255), rnd.Next(255)), 2);
						break;
					}
				}
			}
			// X labels come only from the first series' ColumnValues and are placed under the
			// point positions with the same spacing.
			for (int i = 0; i < datas[0].ColumnValues.Length; i++)
			{
				ChartText ct = new ChartText();
				ct.Location = new Point ((int)(DrawAreaLeft+(i+1)*colGap), DrawAreaTop+DrawAreaHeight+5);
				ct.Text = datas[0].ColumnValues[i];
				ArrayListXText.Add (ct);
			}
			// Eleven Y ticks split the rounded range into tenths, from minRowValue at the bottom
			// to maxRowValue at the top.
			float gap = (maxRowValue-minRowValue)/10;
			for (int i = 0; i <= 10; i++)
			{
				ChartText ct = new ChartText();
				ct.Location = new Point (5, (int)(DrawAreaTop+DrawAreaHeight-gap*i*rowGap));
				ct.Text = ((float)(minRowValue+gap*i)).ToString();
				ArrayListYText.Add (ct);
			}
			// Renders and shows the new chart immediately instead of waiting for a paint.
			DrawGraph (Graphics.FromImage (LastImage), spotPrice);
		}

		/// <summary>
		/// Rounds up to the next multiple of a step that grows with the magnitude, and always adds
		/// one step even when val is already a multiple: 47.1 gives 48, and 48 gives 50. Any value
		/// below 1 uses the 0.1 step; values of 15000 and above are returned unchanged.
		/// </summary>
		private float FindMaxValue (float val)
		{
			if (val < 1)
			{
				return (float)(val-val%.1+.1);
			}
			else if (val < 10)
			{
				return (float)(val-val%1+1);
			}
			else if (val < 50)
			{
				return (float)(val-val%2+2);
			}
			else if (val < 100)
			{
				return (float)(val-val%10+10);
			}
			else if (val < 500)
			{
				return (float)(val-val%20+20);
			}
			else if (val < 1000)
			{
				return (float)(val-val%100+100);
			}
			else if (val < 5000)
			{
				return (float)(val-val%200+200);
			}
			else if (val < 10000)
			{
				return (float)(val-val%500+500);
			}
			else if (val < 15000)
			{
				return (float)(val-val%1000+1000);
			}
			else 
			{
				return val;
			}
		}
		/// <summary>
		/// Uses the same steps as FindMaxValue but drops the remainder instead of adding a step:
		/// 23.4 gives 22.
		/// </summary>
		private float FindMinValue (float val)
		{
			if (val < 1)
			{
				return (float)(val-val%.1);
			}
			else if (val < 10)
			{
				return (float)(val-val%1);
			}
			else if (val < 50)
			{
				return (float)(val-val%2);
			}
			else if (val < 100)
			{
				return (float)(val-val%10);
			}
			else if (val < 500)
			{
				return (float)(val-val%20);
			}
			else if (val < 1000)
			{
				return (float)(val-val%100);
			}
			else if (val < 5000)
			{
				return (float)(val-val%200);
			}
			else if (val < 10000)
			{
				return (float)(val-val%500);
			}
			else if (val < 15000)
			{
				return (float)(val-val%1000);
			}
			else 
			{
				return val;
			}
		}
		/// <summary>
		/// Draws in layers: axes, title, X labels, Y labels with gridlines, series lines and dots,
		/// legend, then the spot line, and finally copies the finished image to the screen.
		/// </summary>
		private void DrawGraph (System.Drawing.Graphics g, float spotPrice)
		{
			g.Clear (BackColor);
			g.DrawLine (PenBorder, DrawAreaLeft, DrawAreaTop, DrawAreaLeft, DrawAreaTop+DrawAreaHeight);
			g.DrawLine (PenBorder, DrawAreaLeft, DrawAreaTop+DrawAreaHeight, DrawAreaLeft+DrawAreaWidth, DrawAreaTop+DrawAreaHeight);
			if (mTitleText != null)
			{
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				g.DrawString (this.mTitleText, this.FontTitle, TextFontBrush, new RectangleF (DrawAreaLeft, 0, Width-DrawAreaLeft, TopChartHelpTextHeight),sf);
			}
			foreach (ChartText ct in ArrayListXText)
			{
				g.DrawString (ct.Text, TextFont, TextFontBrush, ct.Location.X, ct.Location.Y);
			}
			foreach (ChartText ct in ArrayListYText)
			{
				// The text is lifted 5 pixels so it sits roughly centred on its gridline.
				g.DrawString (ct.Text, TextFont, TextFontBrush, ct.Location.X, ct.Location.Y-5);
				g.DrawLine (this.PenRowGap, DrawAreaLeft, ct.Location.Y, DrawAreaLeft+DrawAreaWidth, ct.Location.Y);
			}
			for (int i = 0; i < ArrayListLines.Count; i++)
			{
				Point[] pts = (Point[])ArrayListLines[i];
				g.DrawLines(PenLines[i], pts);
				foreach (Point p in pts)
				{
					// Dots use the brush behind the series pen so they match the line colour.
					g.FillEllipse (PenLines[i].Brush, (p.X - PointSize/2), (p.Y-PointSize/2), PointSize, PointSize);
				}
			}
			for (int i = 0; i < ArrayListLineText.Count; i++)
			{
				// The black box is filled first so the legend stays readable over lines passing
				// beneath it; the swatch starts 2 pixels left of the box and the name is shifted
				// right past the swatch.
				System.Drawing.RectangleF r = new RectangleF (this.Width-LineHelpTextAreaWidth, i*LineHelpTextAreaHeight, LineHelpTextAreaWidth, LineHelpTextAreaHeight);
				g.FillRectangle (BackgroundBrush, r);
				g.FillRectangle (PenLines[i].Brush, Width-LineHelpTextAreaWidth-2, i*LineHelpTextAreaHeight+2, LineHelpRectangleWidth, LineHelpTextAreaHeight-4);
				r.X = r.X + LineHelpRectangleWidth + 2;
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Far;
				g.DrawString (ArrayListLineText[i].ToString(), TextFont, TextFontBrush, r, sf);
			}
			// Zero or negative disables the spot line; otherwise it uses the same value-to-pixel
			// mapping as the data points, so a price outside the rounded range lands outside the
			// plot.
			if (spotPrice > 0)
			{
				int y = (int)(DrawAreaTop+DrawAreaHeight-(spotPrice-minRowValue)*rowGap);
				g.DrawLine (this.PenSpot, DrawAreaLeft, y, DrawAreaLeft+DrawAreaWidth, y);
				// The label is a fixed prefix plus the price, placed 70 pixels in from the plot's
				// right edge and 15 above the line.
				g.DrawString ("現貨:"+spotPrice, TextFont, this.TextFontBrush, DrawAreaLeft+DrawAreaWidth-70, y-15);
			}
			this.CreateGraphics().DrawImageUnscaled (LastImage, 0, 0);
		}
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			// Only copies the cached image; the chart itself is rebuilt only by InputData.
			e.Graphics.DrawImageUnscaled (LastImage, 0, 0);
		}
		private void ShowPointText (PointText pt)
		{
			Graphics g = this.CreateGraphics();
			// Repainting the cached image first erases the previously shown value.
			g.DrawImageUnscaled (this.LastImage, new Point (0));
			g.DrawString (pt.Text, TextFont, TextFontBrush, (pt.Rect.X+pt.Rect.Width), pt.Rect.Y);
		}
		protected override void OnMouseMove (MouseEventArgs e)
		{
			base.OnMouseMove (e);
			try
			{
				// Moving onto the point already shown does nothing; moving off every point leaves
				// the last value on screen.
				foreach (PointText ptt in ArrayListPoint)
				{
					Rectangle r = ptt.Rect;
					if (r.Contains (e.X, e.Y))
					{
						if (LastPointText.Rect == ptt.Rect)
						{
							return;
						}
						this.ShowPointText (ptt);
						LastPointText = ptt;
						return;
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
    /// <summary>
    /// Holds one series: Name feeds the legend, RowValues the Y values, and ColumnValues the X
    /// labels, which are read only from the first series. The arrays are kept by reference, so
    /// later changes to them appear at the next InputData.
    /// </summary>
    public class CurveChartData
    {
        private string mName;
        private float[] mRowValues;
        private string[] mColValues;

        public CurveChartData (string name, string[] colValues, float[] rowValues)
        {
            mName = name;
            mColValues = colValues;
            mRowValues = rowValues;
        }
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        public float[] RowValues
        {
            get
            {
                return mRowValues;
            }
            set
            {
                mRowValues = value;
            }
        }

        public string[] ColumnValues
        {
            get
            {
                return this.mColValues;
            }
            set
            {
                mColValues = value;
            }
        }
    }
}
