/*
 * Draws a bar chart with one Y value per X value. Bars rise above or hang below a zero line, each
 * value is printed at the end of its bar, and each X value is printed along the bottom. Process
 * does the work: it scales the Y range to the control height, builds bar, label and zero-line
 * geometry into fields, renders them into the off-screen bitmap through PaintGraphics, and copies
 * that bitmap to the screen. OnPaint later repaints from the same bitmap. OnResize creates the
 * bitmap, so the control needs a positive size before Process can draw, and setting any property
 * changes nothing visible until Process runs again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Jalnotec.UI
{
    public class BarChart : System.Windows.Forms.Control
    {
        /// <summary>
        /// Bars and X labels start at twice this margin from the left edge, and the width shared by
        /// all bars is Width minus twice it.
        /// </summary>
        private int LeftBorder = 10;
        /// <summary>
        /// Kept free both above the highest bar end and below the lowest one when values are scaled
        /// to pixels.
        /// </summary>
        private int TopBorder = 15;
        /// <summary>
        /// Height of the X-label row at the bottom; Process also removes it from the height
        /// available for bars.
        /// </summary>
        private int BottomTextHeight = 15;

        private System.ComponentModel.Container components;

        private float [] mXValues;
        /// <summary>
        /// Read at the same index as XValues, so it needs at least as many entries; NaN entries are
        /// skipped when finding the range and drawn as a zero-height bar labelled NaN.
        /// </summary>
        private double [] mYValues;
        private System.Drawing.Pen BarPen;
        private System.Drawing.Point Origin;
        private System.Drawing.SolidBrush BarBrush;
        private System.Drawing.SolidBrush TextBrush;
        private System.Drawing.SolidBrush LoseTextBrush;
        private System.Drawing.SolidBrush HelpTextBrush;
        private System.Drawing.SolidBrush HorizontalBrush;
        /// <summary>
        /// Fixed height of every value-label rectangle, independent of the font size.
        /// </summary>
        private float mTextHeight;
        /// <summary>
        /// mRects, mTextRects, mTextStrings, mXTextRects and mXTextStrings are parallel arrays
        /// built by Process, one slot per bar; PaintGraphics treats a null mRects as nothing to
        /// draw.
        /// </summary>
        private System.Drawing.Rectangle [] mRects;
        private System.Drawing.RectangleF [] mTextRects;
        private string [] mTextStrings;
        private string [] mXTextStrings;
        private System.Drawing.RectangleF [] mXTextRects;
        private System.Drawing.Font mTextFont;
        private string mFormatString = "N3";
        /// <summary>
        /// Off-screen image the chart is rendered into; it exists only after OnResize has seen a
        /// positive size.
        /// </summary>
        private System.Drawing.Bitmap TempBmp;
        /// <summary>
        /// Four corners of a thin band along the zero line, filled rather than stroked so it can be
        /// 4 pixels tall and semi-transparent.
        /// </summary>
        private System.Drawing.Point [] HorizontalLinePoints;

        public BarChart()
        {
            InitializeComponent();

            BarPen = new System.Drawing.Pen (new System.Drawing.SolidBrush (System.Drawing.Color.SkyBlue),1);

            BarBrush = new System.Drawing.SolidBrush (System.Drawing.Color.SkyBlue);
            TextBrush = new System.Drawing.SolidBrush (System.Drawing.Color.FromArgb(0, 255, 255));
            LoseTextBrush = new System.Drawing.SolidBrush (System.Drawing.Color.Green);
            HelpTextBrush = new System.Drawing.SolidBrush (System.Drawing.Color.White);
            HorizontalBrush = new System.Drawing.SolidBrush (System.Drawing.Color.FromArgb(200, 255,0,0));
            mTextFont = new System.Drawing.Font ("新細明體", 8);
            mTextHeight = 12;

        }
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );             
        }

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint (pe);
            // Before the first positive-size resize there is no bitmap and nothing is painted; the
            // bitmap already matches the control size, so the scaled draw normally copies it 1:1.
            if (TempBmp != null)
            {
			    pe.Graphics.DrawImage (this.TempBmp, 0, 0, Width, Height);
            }
        }


        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize (e);
            // Bitmap rejects a zero dimension, so a collapsed control keeps its old bitmap. A new
            // bitmap starts blank and nothing here re-runs Process, so after a resize the chart
            // reappears only when Process is called.
            if (Width > 0 && Height > 0)
            {
                TempBmp = new System.Drawing.Bitmap (Width, Height, CreateGraphics());
            }
        }

        private void PaintGraphics (System.Drawing.Graphics g)
        {
            try
            {
                if (mRects == null)
                {
                    return;
                }
                // Order matters: clear, bars, labels, and the zero band last so it lies over the
                // bar bases.
                g.Clear (BackColor);
                g.FillRectangles (BarBrush, mRects); 
                if (mTextRects != null)
                {
                    for (int i = 0; i < mTextRects.Length; i++)
                    {
                        g.DrawString (mTextStrings[i], mTextFont, TextBrush, mTextRects[i]);
                    }
                }
                if (mXTextRects != null)
                {
                    for (int i = 0; i < mXTextRects.Length; i++)
                    {
                        g.DrawString (mXTextStrings[i], mTextFont, HelpTextBrush, mXTextRects[i]);
                    }
                }
                g.FillPolygon (HorizontalBrush, HorizontalLinePoints);
            }
            catch (Exception ex)
            {
                // Drawing errors are only written to the console; the bitmap keeps whatever was
                // drawn before the error.
                Console.WriteLine (ex.Message);
            }
        }
        /// <summary>
        /// Clears only the on-screen surface; the bitmap and layout are kept, so the next OnPaint
        /// brings the old chart back.
        /// </summary>
        public void ClearGraph()
        {
            System.Drawing.Graphics g = CreateGraphics();
            g.Clear (BackColor);
        }

        /// <summary>
        /// Setters only store the reference; Process must run afterwards to redraw.
        /// </summary>
        public float[] XValues
        {
            get
            {
                return mXValues;
            }
            set
            {
                mXValues = value;
            }
        }

        public double[] YValues
        {
            get
            {
                return mYValues;
            }
            set
            {
                mYValues = value;
            }
        }

        public string FormatString
        {
            get
            {
                return mFormatString;
            }
            set
            {
                mFormatString = value;
            }
        }

        public System.Drawing.Font TextFont
        {
            get
            {
                return mTextFont;
            }
            set
            {
                mTextFont = value;
            }
        }

        /// <summary>
        /// Returns without drawing when either array is null. An empty XValues (integer division by
        /// zero), a YValues shorter than XValues, or a missing bitmap also end the method through
        /// the empty catch.
        /// </summary>
        public void Process()
        {
            try
            {
                if (mXValues == null)
                {
                    return;
                }
                if (mYValues == null)
                {
                    return;
                }
                // Each bar slot gets an equal integer share of the width; the bar fills two thirds
                // of it and its label the whole slot. Example: Width 320 and 6 values give slots
                // of 50 and bars of 33 pixels.
                int width = (Width - LeftBorder*2)/mXValues.Length;
                int width0 = width*2/3;
                int width1 = width;
                //Compute the Origin and Gap.
                double maxv = float.MinValue;
                double minv = float.MaxValue;
                for (int i = 0; i < mYValues.Length; i++)
                {
                    if (!double.IsNaN(mYValues[i]))
                    {
                        if (mYValues[i] > maxv)
                        {
                            maxv = mYValues[i];
                        }
                        if (mYValues[i] < minv)
                        {
                            minv = mYValues[i];
                        }
                    }
                }
                double GapValue;
                // With no negatives the scale spans zero to the maximum, so the zero line sits at
                // the bottom of the plot.
                if (minv >= 0)
                {
                    GapValue = maxv;
                }
                else
                {
                    // With no positives the zero line sits at the top, so the span runs from min
                    // to zero.
                    if (maxv < 0)
                    {
                        maxv = 0;
                    }
                    GapValue = Math.Abs(maxv-minv);
                }
                float GapHeight;
                // A zero span leaves no scale: every bar gets height 0 and the zero line is placed
                // at mid-height.
                if (GapValue == 0)
                {
                    GapHeight = 0;
                }
                else
                {
                    // Pixels per unit. Example: Height 245 leaves 245-30-15 = 200 pixels, and a
                    // span of 50 (max 30, min -20) gives 4 pixels per unit.
                    GapHeight = (float)((Height - TopBorder*2 - BottomTextHeight)/GapValue);
                }
                // The zero line lies maxv units below the top margin. Continuing the example:
                // 4*30+15 = 135, so -20 reaches 135+80 = 215, leaving 30 pixels for the bottom
                // margin and label row.
                Origin = new Point (LeftBorder*2, GapHeight!=0 ? (int)(GapHeight*maxv+TopBorder) : Height/2);
                HorizontalLinePoints = new System.Drawing.Point[4];
                // A parallelogram 4 pixels tall, offset by 5 pixels at each end, spanning the full
                // control width.
                HorizontalLinePoints[0] = new Point (0, Origin.Y+ 2);
                HorizontalLinePoints[1] = new Point (5, Origin.Y - 2);
                HorizontalLinePoints[2] = new Point (Width, Origin.Y - 2);
                HorizontalLinePoints[3] = new Point (Width-5, Origin.Y + 2); 

                mRects = new System.Drawing.Rectangle[mXValues.Length];
                mTextRects = new System.Drawing.RectangleF[mXValues.Length];
                mTextStrings = new string [mXValues.Length];
                mXTextRects = new System.Drawing.RectangleF[mXValues.Length];
                mXTextStrings = new string [mXValues.Length];
                for (int i = 0; i < mRects.Length; i++)
                {
                    if (double.IsNaN(mYValues[i]))
                    {
                        mTextStrings[i] = "NaN";
                    }
                    else
                    {
                        mTextStrings[i] = mYValues[i].ToString(mFormatString);
                    }
                    mXTextStrings[i] = mXValues[i].ToString();
                    // X labels sit in the bottom row, one slot wide, aligned with the bar's left
                    // edge.
                    mXTextRects[i] = new System.Drawing.RectangleF (LeftBorder*2+width*i, Height-BottomTextHeight, width, BottomTextHeight);
                    if (double.IsNaN(mYValues[i]))
                    {
                        // NaN gives a zero-height bar at the zero line, with its label just above
                        // it.
                        mRects[i] = new System.Drawing.Rectangle (LeftBorder*2+width*i, Origin.Y, width0, 0);
                        mTextRects[i] = new System.Drawing.RectangleF (LeftBorder*2+width*i, Origin.Y-mTextHeight, width1, mTextHeight);
                    }
                    else if (mYValues[i] > 0)
                    {
                        // Positive bars grow up from the zero line. Example: value 10 at 4 pixels
                        // per unit with Origin.Y 135 gives a bar from 115 to 135 and a label
                        // starting at 103.
                        mRects[i] = new System.Drawing.Rectangle (LeftBorder*2+width*i, (int)(Origin.Y-GapHeight*mYValues[i]), width0, (int)(GapHeight*mYValues[i]));
                        mTextRects[i] = new System.Drawing.RectangleF (LeftBorder*2+width*i, (float)(Origin.Y-GapHeight*mYValues[i]-mTextHeight), width1, mTextHeight);
                    }
                    else
                    {
                        // Zero and negative bars hang down from the zero line by the scaled
                        // magnitude; the label goes just below the bar's end.
                        mRects[i] = new System.Drawing.Rectangle (LeftBorder*2+width*i, Origin.Y, width0, (int) (GapHeight*mYValues[i]*-1));
                        mTextRects[i] = new System.Drawing.RectangleF (LeftBorder*2+width*i, (float)(Origin.Y+ GapHeight*mYValues[i]*-1), width1, mTextHeight);
                    }
                }

                // Rendering into the bitmap first lets OnPaint repaint the same image later.
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage (TempBmp);
                PaintGraphics (g);

                CreateGraphics().DrawImage (TempBmp, 0, 0, Width, Height);
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds nothing to the base handler; size-driven work is done in OnResize.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged (e);
        }
    }
}
