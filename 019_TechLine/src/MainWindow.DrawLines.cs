/*
 * Draws the chart's user-placed technical lines and local high/low labels, and converts between
 * prices, bar offsets and pixels inside m_rectWave. DrawLPoint maps each stored line's time and
 * price endpoints to pixels and sends them to the two DrawLine overloads. The slope overload clips
 * an endless line to the current clip bounds and hands the two edge points to the segment
 * overload, which draws solid or dashed lines. Several line types narrow the Graphics clip before
 * drawing and restore it afterwards, so the clip is shared state between steps. DrawLocalHighLow
 * scans bars leftward from m_nDataShowIndex, labels local extremes, and records each label's box
 * in InfoTextList.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TechLine
{
	public partial class MainWindow
	{
		#region 绘制画线
		/// <summary>
		/// Draws the segment (X1,Y1)-(X2,Y2). Solid lines, and dashes on sloped dotted lines, get a
		/// 1-pixel halo in the background colour: four copies shifted by one pixel left, right, up
		/// and down are drawn first, then the line in its own colour. Dotted lines use 5-pixel
		/// dashes with 5-pixel gaps.
		/// </summary>
		private void DrawLine(Graphics g, Color color, int X1, int Y1, int X2, int Y2, bool usedotted)
		{
			// Bounding box of the segment, used as the range for dash stepping and to reject
			// dashes that spill past the ends. Rectangle.Contains excludes the right and bottom
			// edges.
			Rectangle rectRegion = new Rectangle(Math.Min(X1, X2), Math.Min(Y1, Y2), Math.Abs(X1 - X2), Math.Abs(Y1 - Y2));

			if (usedotted)
			{
				#region 虚线画法
				// Vertical and horizontal dotted lines step in whole pixels with no halo. For
				// example, Y from 0 to 30 gives dashes 0-5, 10-15 and 20-25.
				if (X1 == X2)
				{
					int lenght = 5;
					for (int y = rectRegion.Y; y < rectRegion.Y + rectRegion.Height - 1; y += lenght * 2)
						g.DrawLine(new Pen(color), X1, y, X1, y + lenght);
				}
				else if (Y1 == Y2)
				{
					int lenght = 5;
					for (int x = rectRegion.X; x < rectRegion.X + rectRegion.Width - 1; x += lenght * 2)
						g.DrawLine(new Pen(color), x, Y1, x + lenght, Y1);
				}
				else
				{
					// Slope and intercept of y = kx + b. Here X1 != X2 because the vertical case
					// was handled above.
					double k = (double)(Y1 - Y2) / (double)(X1 - X2);
					// Averages the intercepts computed from both endpoints; in exact arithmetic
					// the two are equal.
					double b = (double)(Y1 + Y2 - k * (X1 + X2)) / 2;
					// X step that makes each dash 5 pixels long along the line: 5 / sqrt(1 + k²).
					// For k = 1 this is about 3.54.
					double lenghtx = 5 / Math.Pow(1 + Math.Pow(k, 2), 0.5);
					// Shallow lines step along x, and steep ones along y, so dashes stay evenly
					// spaced and never become a sparse run of points.
					if (Math.Abs(k) <= 1)
					{
						for (double x = rectRegion.X; x < rectRegion.X + rectRegion.Width - 1; x += lenghtx * 2)
						{
							double y1 = k * x + b;
							double y2 = k * (x + lenghtx) + b;
							// A dash is drawn only if both of its ends fall inside the bounding
							// box, so a partial dash at the far end is dropped.
							if (rectRegion.Contains((int)x, (int)y1) && rectRegion.Contains((int)(x + lenghtx), (int)y2))
							{
								Pen p = new Pen(Color.FromArgb(color.A, ColorSettings.ColorBackground));
								g.DrawLine(p, (int)x + 1, (int)y1, (int)(x + lenghtx) + 1, (int)y2);
								g.DrawLine(p, (int)x - 1, (int)y1, (int)(x + lenghtx) - 1, (int)y2);
								g.DrawLine(p, (int)x, (int)y1 + 1, (int)(x + lenghtx), (int)y2 + 1);
								g.DrawLine(p, (int)x, (int)y1 - 1, (int)(x + lenghtx), (int)y2 - 1);
								g.DrawLine(new Pen(color), (int)x, (int)y1, (int)(x + lenghtx), (int)y2);
							}
						}
					}
					else
					{
						// Y step for a 5-pixel dash on a steep line: 5·|k| / sqrt(1 + k²). For k =
						// 2 this is about 4.47.
						double lenghty = 5 / Math.Pow((1 + Math.Pow(k, 2)) / Math.Pow(k, 2), 0.5);
						for (double y = rectRegion.Y; y < rectRegion.Y + rectRegion.Height - 1; y += lenghty * 2)
						{
							double x1 = (y - b) / k;
							double x2 = (y + lenghty - b) / k;
							if (rectRegion.Contains((int)x1, (int)y) && rectRegion.Contains((int)x2, (int)(y + lenghty)))
							{
								Pen p = new Pen(Color.FromArgb(color.A, ColorSettings.ColorBackground));
								g.DrawLine(p, (int)x1 + 1, (int)y, (int)x2 + 1, (int)(y + lenghty));
								g.DrawLine(p, (int)x1 - 1, (int)y, (int)x2 - 1, (int)(y + lenghty));
								g.DrawLine(p, (int)x1, (int)y + 1, (int)x2, (int)(y + lenghty) + 1);
								g.DrawLine(p, (int)x1, (int)y - 1, (int)x2, (int)(y + lenghty) - 1);
								g.DrawLine(new Pen(color), (int)x1, (int)y, (int)x2, (int)(y + lenghty));
							}
						}
					}
				}
				#endregion
			}
			else
			{
				#region 实线画法
				// Pen with the line's alpha and the background's RGB. The four offset strokes
				// erase what is underneath, so the line stays readable over bars.
				Pen blurPen = new Pen(Color.FromArgb(color.A, ColorSettings.ColorBackground));
				g.DrawLine(blurPen, X1 + 1, Y1, X2 + 1, Y2);
				g.DrawLine(blurPen, X1 - 1, Y1, X2 - 1, Y2);
				g.DrawLine(blurPen, X1, Y1 + 1, X2, Y2 + 1);
				g.DrawLine(blurPen, X1, Y1 - 1, X2, Y2 - 1);
				g.DrawLine(new Pen(color), X1, Y1, X2, Y2);
				#endregion
			}
		}
        /// <summary>
        /// Draws the infinite line through (X1,Y1) with slope M1, cut to the bounds of g's current
        /// clip. It tests the left, right, top and bottom edges in that order and keeps up to two
        /// distinct hit points. It draws only when it finds exactly two. Example: clip
        /// (0,0,100,100), point (0,20), M1 = 0.5. Then B1 = 20, the left edge gives (0,20) and the
        /// right edge gives y = 70, so it draws (0,20)-(100,70).
        /// </summary>
        private void DrawLine(Graphics g, Color color, int X1, int Y1, double M1, bool useddotted)
		{
			// Callers narrow the clip first, and this overload uses its bounds as the drawing
			// window.
			RectangleF rectControlF = g.Clip.GetBounds(g);
			Rectangle rectControl = new Rectangle((int)rectControlF.X, (int)rectControlF.Y, (int)rectControlF.Width, (int)rectControlF.Height);
			// Zero slope skips the edge search and spans the full clip width. This also avoids the
			// division by M1 in the top and bottom tests.
			if (M1 == 0)
			{
				DrawLine(g, color, rectControl.X, Y1, rectControl.X + rectControl.Width - 1, Y1, useddotted);
				return;
			}
			double B1 = Y1 - M1 * X1;
			// p holds up to two edge points as [index, x or y], and n counts how many are kept.
			int[,] p = new int[2, 2];
			int n = 0;
			//边界 X1值上限
			int y = (int)(M1 * rectControl.X + B1);
			if(rectControl.Contains(rectControl.X, y) && n < 2)
			{
				p[n, 0] = rectControl.X;
				p[n, 1] = y;
				// A point equal to the previous one, such as a corner hit by two edges, is not
				// counted twice.
				if((n == 0) || ((p[n, 0] != p[n - 1, 0]) || (p[n, 1] != p[n - 1, 1])))
				{
					n++;
				}
			}
			//边界 X1值下限
			y = (int)(M1 * (rectControl.X + rectControl.Width) + B1);
			// The hit test uses the last pixel column, but the stored x is X + Width, one past it.
			// The bottom edge works the same way.
			if(rectControl.Contains(rectControl.X + rectControl.Width - 1, y) && n < 2)
			{
				p[n, 0] = rectControl.X + rectControl.Width;
				p[n, 1] = y;
				if((n == 0) || ((p[n, 0] != p[n - 1, 0]) || (p[n, 1] != p[n - 1, 1])))
				{
					n++;
				}
			}
			//边界 Y1值上限
			int x = (int)((rectControl.Y - B1) / M1);
			if(rectControl.Contains(x, rectControl.Y) && n < 2)
			{
				p[n, 0] = x;
				p[n, 1] = rectControl.Y;
				if((n == 0) || ((p[n, 0] != p[n - 1, 0]) || (p[n, 1] != p[n - 1, 1])))
				{
					n++;
				}
			}
			//边界 Y1值下限
			x = (int)((rectControl.Y + rectControl.Height - B1) / M1);
			if(rectControl.Contains(x, rectControl.Y + rectControl.Height - 1) && n < 2)
			{
				p[n, 0] = x;
				p[n, 1] = rectControl.Y + rectControl.Height;
				if((n == 0) || ((p[n, 0] != p[n - 1, 0]) || (p[n, 1] != p[n - 1, 1])))
				{
					n++;
				}
			}
			// With fewer than two distinct points the line misses the clip area, and nothing is
			// drawn.
			if(n == 2)
			{
				DrawLine(g, color, p[0, 0], p[0, 1], p[1, 0], p[1, 1], useddotted);
			}
		}
        /// <summary>
        /// Draws every stored technical line whose start, end and (if set) out times all fall in
        /// the loaded data. A selected line is drawn dotted. A time becomes a bar index through
        /// SeekByDateTime. Its x is taken from the offset to m_nDataShowIndex, and its y from the
        /// price multiplied by Rate at that bar.
        /// </summary>
        private void DrawLPoint(Graphics g)
		{
			// Plot area inset by 8 pixels on the left and top and 7 on the right and bottom.
			// Horizontal lines span this width.
			Rectangle rect = new Rectangle(m_rectWave.X + 8, m_rectWave.Y + 8, m_rectWave.Width - 8 - 7, m_rectWave.Height - 8 - 7);

			ArrayList alLineList = GetTechList();
			for(int i = 0; i < alLineList.Count; i++)
			{
				LPoint tlTechLine = (LPoint)alLineList[i];
				// DateTime.MinValue in OutTime means the line has no offset point, and then the
				// out time is not checked.
				if(!PowPoint.OutOfRange(tlTechLine.StartTime) && !PowPoint.OutOfRange(tlTechLine.EndTime) && (tlTechLine.OutTime == DateTime.MinValue || !PowPoint.OutOfRange(tlTechLine.OutTime)))
				{
					int startPosX = IndexToPosXfromR(m_nDataShowIndex - PowPoint.SeekByDateTime(tlTechLine.StartTime));
					int startPosY = PriceToPos((float)(tlTechLine.StartPrice * PowPoint.Rate(PowPoint.SeekByDateTime(tlTechLine.StartTime))));

					int endPosX = IndexToPosXfromR(m_nDataShowIndex - PowPoint.SeekByDateTime(tlTechLine.EndTime));
					int endPosY = PriceToPos((float)(tlTechLine.EndPrice * PowPoint.Rate(PowPoint.SeekByDateTime(tlTechLine.EndTime))));

					// Lines whose two ends map to the same column are skipped, except Horizontal,
					// which needs only a y value.
					if(startPosX != endPosX || tlTechLine.Type == LPoint.LineTypes.Horizontal)
					{
						if(tlTechLine.Type == LPoint.LineTypes.Horizontal)
						{
							// A Horizontal line is drawn only when both endpoints map to the same
							// pixel row.
							if(startPosY == endPosY)
							{
								DrawLine(g, tlTechLine.Color, rect.X, startPosY, rect.X + rect.Width - 1, startPosY, tlTechLine.Selected);
							}
						}
						else if(tlTechLine.Type == LPoint.LineTypes.FreeLine || tlTechLine.Type == LPoint.LineTypes.PricedLine)
						{
							if(endPosX == startPosX)
							{
								DrawLine(g, tlTechLine.Color, startPosX, m_rectWave.Y, startPosX, m_rectWave.Y + m_rectWave.Height - 1, tlTechLine.Selected);
							}
							else
							{
								// Free and priced lines extend across the whole clip area through
								// both points, using their pixel slope.
								DrawLine(g, tlTechLine.Color, startPosX, startPosY, (double)(endPosY - startPosY) / (endPosX - startPosX), tlTechLine.Selected);
							}
						}
						else if(tlTechLine.Type == LPoint.LineTypes.Rail)
						{
							// Saves the clip so it can be reset after each narrowed drawing step.
							Region oldRegion = g.Clip;
							// Limits the base line to the endpoints' bounding box widened by 30%
							// on every side (1.6 times the size). For example, x from 100 to 200
							// gives a strip from 70 wide 161.
							g.IntersectClip(new Rectangle((int)(Math.Min(startPosX, endPosX) - Math.Abs(endPosX - startPosX) * 0.3), (int)(Math.Min(startPosY, endPosY) - Math.Abs(endPosY - startPosY) * 0.3), (int)(Math.Abs(endPosX - startPosX) * 1.6) + 1, (int)(Math.Abs(endPosY - startPosY) * 1.6) + 1));
							DrawLine(g, tlTechLine.Color, startPosX, startPosY, (double)(endPosY - startPosY) / (endPosX - startPosX), tlTechLine.Selected);
							// Adds the parallel rail through the out point. It spans from the foot
							// opposite the start to the foot opposite the end.
							if(tlTechLine.OutTime != DateTime.MinValue)
							{
								int offsetPosX = IndexToPosXfromR(m_nDataShowIndex - PowPoint.SeekByDateTime(tlTechLine.OutTime));
								int offsetPosY = PriceToPos((float)(tlTechLine.OutPrice * PowPoint.Rate(PowPoint.SeekByDateTime(tlTechLine.OutTime))));
								double slopeValue = (double)(endPosY - startPosY) / (endPosX - startPosX);
								if(slopeValue != 0)
								{
									double slopeValueR = -1 / slopeValue;
									// x where the line through the out point with the base slope
									// meets the perpendicular (slope -1/slope) through the start
									// point. This comes from setting offY + s(x - offX) equal to
									// startY + r(x - startX).
									double interceptValue = (offsetPosY - startPosY - slopeValue * offsetPosX + slopeValueR * startPosX) / (slopeValueR - slopeValue);
									// Y on the parallel line at that x. The next two lines repeat
									// the same steps for the end point.
									double positionY1 = offsetPosY - slopeValue * (offsetPosX - interceptValue);
									double interceptValueR = (offsetPosY - endPosY - slopeValue * offsetPosX + slopeValueR * endPosX) / (slopeValueR - slopeValue);
									double positionY2 = offsetPosY - slopeValue * (offsetPosX - interceptValueR);
									// Resets to the saved clip's bounding rectangle before
									// narrowing around the parallel segment.
									g.SetClip(oldRegion.GetBounds(g));
									g.IntersectClip(new Rectangle((int)(Math.Min(interceptValue, interceptValueR) - Math.Abs(interceptValueR - interceptValue) * 0.3), (int)(Math.Min(positionY1, positionY2) - Math.Abs(positionY2 - positionY1) * 0.3), (int)(Math.Abs(interceptValueR - interceptValue) * 1.6) + 1, (int)(Math.Abs(positionY2 - positionY1) * 1.6) + 1));
									DrawLine(g, tlTechLine.Color, (int)interceptValue, (int)positionY1, (double)(positionY2 - positionY1) / (interceptValueR - interceptValue), tlTechLine.Selected);
								}
								else
								{
									// A flat base line has no finite perpendicular. The rail is
									// instead clipped to a 1-pixel strip at the out point's row,
									// with the base line's widened x span.
									g.SetClip(oldRegion.GetBounds(g));
									g.IntersectClip(new Rectangle((int)(Math.Min(startPosX, endPosX) - Math.Abs(endPosX - startPosX) * 0.3), offsetPosY, (int)(Math.Abs(endPosX - startPosX) * 1.6) + 1, 1));
									DrawLine(g, tlTechLine.Color, offsetPosX, offsetPosY, 0, tlTechLine.Selected);
								}
								// Resets the clip to the saved bounds after the rail is drawn.
								g.SetClip(oldRegion.GetBounds(g));
							}
						}
						else if(tlTechLine.Type == LPoint.LineTypes.GoldenSection)
						{
							Region oldRegion = g.Clip;
							// Clips to the segment's box plus a 1-pixel margin, so the slope
							// overload draws only the segment itself.
							g.IntersectClip(new Rectangle((int)Math.Min(startPosX, endPosX) - 1, (int)Math.Min(startPosY, endPosY) - 1, (int)Math.Abs(endPosX - startPosX) + 3, (int)Math.Abs(endPosY - startPosY) + 3));
							if(endPosX == startPosX)
							{
								DrawLine(g, tlTechLine.Color, startPosX, m_rectWave.Y, startPosX, m_rectWave.Y + m_rectWave.Height - 1, tlTechLine.Selected);
							}
							else
							{
								DrawLine(g, tlTechLine.Color, startPosX, startPosY, (double)(endPosY - startPosY) / (endPosX - startPosX), tlTechLine.Selected);
							}
							g.SetClip(oldRegion.GetBounds(g));

							// The outer check rules out equal x values, so the slope here is
							// finite.
							double slopeValue = (double)(endPosY - startPosY) / (endPosX - startPosX);
							if(slopeValue != 0)
							{
								double slopeValueR = -1 / slopeValue;
								// Perpendicular lines cross the segment at 0, 61.8% and 100% of
								// its length. For example, start (100,200) and end (200,100) give
								// points (100,200), (161,138) and (200,100).
								double[] dbLocation = new double[]{0, 0.618, 1};
								foreach(double db in dbLocation)
								{
									DrawLine(g, tlTechLine.Color, (int)(startPosX + (endPosX - startPosX) * db), (int)(startPosY + (endPosY - startPosY) * db), slopeValueR, tlTechLine.Selected);
								}
							}
							else
							{
								// A flat segment's perpendiculars are vertical, so the same
								// fractions become full-height vertical lines.
								double[] dbLocation = new double[]{0, 0.618, 1};
								foreach(double db in dbLocation)
								{
									DrawLine(g, tlTechLine.Color, (int)(startPosX + (endPosX - startPosX) * db), m_rectWave.Y, (int)(startPosX + (endPosX - startPosX) * db), m_rectWave.Y + m_rectWave.Height, tlTechLine.Selected);
								}
							}
						}
						else if(tlTechLine.Type == LPoint.LineTypes.GoldenWave)
						{
							Region oldRegion = g.Clip;
							g.IntersectClip(new Rectangle((int)Math.Min(startPosX, endPosX) - 1, (int)Math.Min(startPosY, endPosY) - 1, (int)Math.Abs(endPosX - startPosX) + 3, (int)Math.Abs(endPosY - startPosY) + 3));
							if(endPosX == startPosX)
							{
								DrawLine(g, tlTechLine.Color, startPosX, m_rectWave.Y, startPosX, m_rectWave.Y + m_rectWave.Height - 1, tlTechLine.Selected);
							}
							else
							{
								DrawLine(g, tlTechLine.Color, startPosX, startPosY, (double)(endPosY - startPosY) / (endPosX - startPosX), tlTechLine.Selected);
							}
							g.SetClip(oldRegion.GetBounds(g));

							double slopeValue = (double)(endPosY - startPosY) / (endPosX - startPosX);
							if(slopeValue != 0)
							{
								double slopeValueR = -1 / slopeValue;
								// Same construction as the golden section, with seven fractions
								// from 0 to 1.
								double[] dbLocation = new double[]{0, 0.191, 0.382, 0.5, 0.618, 0.809, 1};
								foreach(double db in dbLocation)
								{
									DrawLine(g, tlTechLine.Color, (int)(startPosX + (endPosX - startPosX) * db), (int)(startPosY + (endPosY - startPosY) * db), slopeValueR, tlTechLine.Selected);
								}
							}
							else
							{
								double[] dbLocation = new double[]{0, 0.191, 0.382, 0.5, 0.618, 0.809, 1};
								foreach(double db in dbLocation)
								{
									DrawLine(g, tlTechLine.Color, (int)(startPosX + (endPosX - startPosX) * db), m_rectWave.Y, (int)(startPosX + (endPosX - startPosX) * db), m_rectWave.Y + m_rectWave.Height, tlTechLine.Selected);
								}
							}

						}
						else if(tlTechLine.Type == LPoint.LineTypes.GoldenArc)
						{
							// This is the segment's angle in degrees, measured clockwise
							// because screen Y grows downward. Each arc sweeps 60 degrees, from
							// alpha - 30 going forward, so it stays centred on that direction.
							double alpha = (Math.Atan2((double)(endPosY - startPosY), (double)(endPosX - startPosX)) / Math.PI) * 180;
							// Marks the centre with a 3×3 circle.
							g.DrawEllipse(new Pen(tlTechLine.Color), startPosX - 1, startPosY - 1, 3, 3);
							// Twice the segment length, so the bounding square at fraction 1 has a
							// radius equal to the segment length.
							double d = Math.Sqrt(Math.Pow(endPosX - startPosX, 2) + Math.Pow(endPosY - startPosY, 2)) * 2;
							double[] dbLocation1 = new double[]{0, 0.191, 0.382, 0.5, 0.618, 0.809, 1};
							// Starts at 1 to skip fraction 0, a zero-radius arc. For a segment of
							// length 100, fraction 0.5 gives a square of 100 with radius 50.
							for(int j = 1; j < dbLocation1.Length; j++)
							{
								Pen p = new Pen(Color.FromArgb(tlTechLine.Color.A, ColorSettings.ColorBackground));
								// Background-coloured arcs 1 pixel outside and 1 pixel inside the
								// real arc act as its halo.
								g.DrawArc(p, (int)(startPosX - d * dbLocation1[j] / 2) - 1, (int)(startPosY - d * dbLocation1[j] / 2) - 1, (int)(d * dbLocation1[j]) + 2, (int)(d * dbLocation1[j]) + 2, (int)alpha - 30, 60);
								g.DrawArc(p, (int)(startPosX - d * dbLocation1[j] / 2) + 1, (int)(startPosY - d * dbLocation1[j] / 2) + 1, (int)(d * dbLocation1[j]) - 2, (int)(d * dbLocation1[j]) - 2, (int)alpha - 30, 60);
								g.DrawArc(new Pen(tlTechLine.Color), (int)(startPosX - d * dbLocation1[j] / 2), (int)(startPosY - d * dbLocation1[j] / 2), (int)(d * dbLocation1[j]), (int)(d * dbLocation1[j]), (int)alpha - 30, 60);
							}
						}
					}
				}
			}
		}
		#endregion
		#region 绘制最高价最低价
		/// <summary>
		/// Labels local highs and lows in the visible bars with price and date text, and records
		/// each label's rectangle in InfoTextList. It walks from bar m_nDataShowIndex - 1 leftward
		/// and stops before index 0.
		/// </summary>
		private void DrawLocalHighLow(Graphics g)
		{
			SizeF size = g.MeasureString("0000", TechLineControl.TextFont);
			// Half-window in bars: enough bars to cover a four-digit label plus 2. For example, a
			// text width of 28 and a bar width of 6 give (28 - 6) / 6 + 2 = 5.
			int nOffsetCount = ((int)size.Width - m_Parent.TechBarWidth) / m_Parent.TechBarWidth + 2;
			// The start value is nOffsetCount to the right, so the first bar examined always
			// passes the spacing test (n + i > n).
			int nLocalMaxIndex = m_nDataShowIndex + nOffsetCount;
			int nLocalMinIndex = m_nDataShowIndex + nOffsetCount;
			float fLocalMaxPrice = -1f;
			float fLocalMinPrice = -1f;

			for(int i = 1; i < ShowDataRecord; i++)
			{
				if(m_nDataShowIndex - i <= 0)
				{
					break;
				}

				UnitStruct tyCurrent = PowPoint[m_nDataShowIndex - i];

				#region 最大值处理
				// A new high is considered only when it lies more than nOffsetCount bars left of
				// the last labelled high. This keeps labels from overlapping.
				if(nLocalMaxIndex - (m_nDataShowIndex - i) > nOffsetCount)
				{
					float fCurrentMax = PowPoint[m_nDataShowIndex - i].high;
					// The window runs nOffsetCount bars on each side, and indices outside the data
					// are skipped.
					for(int j = m_nDataShowIndex - i - nOffsetCount; j <= m_nDataShowIndex - i + nOffsetCount; j++)
					{
						if(j >= 0 && j < PowPoint.Count)
						{
							UnitStruct tyTemp = PowPoint[j];
							if(fCurrentMax < tyTemp.high)
							{
								fCurrentMax = tyTemp.high;
							}
						}
					}

					// The bar counts as a local high when its own high is the window maximum. A
					// price equal to the last labelled one is not labelled again.
					if(fCurrentMax == PowPoint[m_nDataShowIndex - i].high && fLocalMaxPrice != fCurrentMax)
					{
						fLocalMaxPrice = fCurrentMax;
						nLocalMaxIndex = m_nDataShowIndex - i;
						Rectangle rectText = new Rectangle(0, 0, 0, 0);
						// The price text sits 8 pixels above the high's row, and its top is one
						// font height above that.
						int posy = PriceToPos(fCurrentMax) - 8;


						rectText.Height = posy;

						int posx = IndexToPosXfromR(m_nDataShowIndex - nLocalMaxIndex) + 2;

						Brush br = new SolidBrush(ColorSettings.ColorPriceHigh);
						string str = UserDefine.FloatSeatToString(PowPoint[nLocalMaxIndex].high, PowPoint.Head.bDenominator);
						// Centres the text on the bar, then clamps it between 2 pixels inside the
						// left edge and 4 inside the right edge.
						int posx1 = posx - (int)g.MeasureString(str, TechLineControl.TextFont).Width / 2;
						if(posx1 < m_rectWave.X + 2)
						{
							posx1 = m_rectWave.X + 2;
						}
						if(posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width > m_rectWave.X + m_rectWave.Width - 4)
						{
							posx1 = m_rectWave.X + m_rectWave.Width - 4 - (int)g.MeasureString(str, TechLineControl.TextFont).Width;
						}

						rectText.Y = posx1;
						rectText.Width = posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width;

						g.DrawString(str, TechLineControl.TextFont, br, posx1, posy - TechLineControl.TextFont.GetHeight());

						// Moves up by the font height less 4, so the date line sits just above the
						// price with a slight overlap.
						posy -= (int)TechLineControl.TextFont.GetHeight() - 4;

						str = PowPoint.GetItemDateTimeString(nLocalMaxIndex);
						posx1 = posx - (int)g.MeasureString(str, TechLineControl.TextFont).Width / 2;
						if(posx1 < m_rectWave.X + 2)
						{
							posx1 = m_rectWave.X + 2;
						}
						if(posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width > m_rectWave.X + m_rectWave.Width - 4)
						{
							posx1 = m_rectWave.X + m_rectWave.Width - 4 - (int)g.MeasureString(str, TechLineControl.TextFont).Width;
						}
						if(rectText.Y > posx1)
						{
							rectText.Y = posx1;
						}
						if(rectText.Width < posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width)
						{
							rectText.Width = posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width;
						}
						g.DrawString(str, TechLineControl.TextFont, br, posx1, posy - TechLineControl.TextFont.GetHeight());

						// Top edge of the date text, which closes the label's bounding box.
						rectText.X = posy - ((int)TechLineControl.TextFont.GetHeight() - 4);

						InfoTextList.Add(new Rectangle(rectText.Y, rectText.X, rectText.Width - rectText.Y, rectText.Height - rectText.X));
					}

				}
				#endregion

				#region 最小值处理
				if(nLocalMinIndex - (m_nDataShowIndex - i) > nOffsetCount)
				{
					float fCurrentMin = PowPoint[m_nDataShowIndex - i].low;
					for(int j = m_nDataShowIndex - i - nOffsetCount; j <= m_nDataShowIndex - i + nOffsetCount; j++)
					{
						if(j >= 0 && j < PowPoint.Count)
						{
							UnitStruct tyTemp = PowPoint[j];
							if(fCurrentMin > tyTemp.low)

							{
								fCurrentMin = tyTemp.low;
							}
						}
					}

					if(fCurrentMin == PowPoint[m_nDataShowIndex - i].low && fLocalMinPrice != fCurrentMin)
					{
						fLocalMinPrice = fCurrentMin;
						nLocalMinIndex = m_nDataShowIndex - i;
						Rectangle rectText = new Rectangle(0, 0, 0, 0);
						// For lows the date is written first, just below the bar, and the price
						// goes beneath it.
						int posy = PriceToPos(fCurrentMin) + 5;

						int posx = IndexToPosXfromR(m_nDataShowIndex - nLocalMinIndex) + 2;


						Brush br = new SolidBrush(ColorSettings.ColorPriceLow);
						// Gives the baseline for the date text, which is drawn at posy minus one
						// font height.
						posy = posy + (int)TechLineControl.TextFont.GetHeight() - 4 - 7;

						rectText.X = posy - (int)TechLineControl.TextFont.GetHeight();

						string str = PowPoint.GetItemDateTimeString(nLocalMinIndex);
						int posx1 = posx - (int)g.MeasureString(str, TechLineControl.TextFont).Width / 2;
						if(posx1 < m_rectWave.X + 2)
						{
							posx1 = m_rectWave.X + 2;
						}
						if(posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width > m_rectWave.X + m_rectWave.Width - 4)
						{
							posx1 = m_rectWave.X + m_rectWave.Width - 4 - (int)g.MeasureString(str, TechLineControl.TextFont).Width;
						}

						rectText.Y = posx1;
						rectText.Width = posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width;

						g.DrawString(str, TechLineControl.TextFont, br, posx1, posy - TechLineControl.TextFont.GetHeight());
						posy += (int)TechLineControl.TextFont.GetHeight() - 4;

						str = UserDefine.FloatSeatToString(PowPoint[nLocalMinIndex].low, PowPoint.Head.bDenominator);
						posx1 = posx - (int)g.MeasureString(str, TechLineControl.TextFont).Width / 2;
						if(posx1 < m_rectWave.X + 2)
						{
							posx1 = m_rectWave.X + 2;
						}
						if(posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width > m_rectWave.X + m_rectWave.Width - 4)
						{
							posx1 = m_rectWave.X + m_rectWave.Width - 4 - (int)g.MeasureString(str, TechLineControl.TextFont).Width;
						}
						if(rectText.Y > posx1)
						{
							rectText.Y = posx1;
						}
						if(rectText.Width < posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width)
						{
							rectText.Width = posx1 + (int)g.MeasureString(str, TechLineControl.TextFont).Width;
						}

						g.DrawString(str, TechLineControl.TextFont, br, posx1, posy - TechLineControl.TextFont.GetHeight());
						rectText.Height = posy;

						InfoTextList.Add(new Rectangle(rectText.Y, rectText.X, rectText.Width - rectText.Y, rectText.Height - rectText.X));
					}
				}
				#endregion
			}
		}
		#endregion

		#region 坐标转换
		/// <summary>
		/// Screen y for a price. In linear mode Pixels is pixels per price unit, and MinPrice sits
		/// BottomSpace above the bottom of the area. For example, with top 0, height 400,
		/// BottomSpace 20, MinPrice 10, Pixels 5 and price 20, the result is 380 - 50 = 330.
		/// </summary>
		private int PriceToPos(float price)
		{
			if(m_Parent.TechTypeLogMode)
			{
				double dbLogData = Math.Log(MinPrice);
				// Log mode: log10(price / MinPrice) · Pixels, so Pixels is pixels per tenfold
				// change in price.
				int chartpos = (int)(((float)(Math.Log(price) - dbLogData)) * Pixels / Math.Log(10));
				int yy = m_rectWave.Y + m_rectWave.Height - BottomSpace - chartpos;
				return yy;
			}
			else
			{
				return m_rectWave.Y + (m_rectWave.Height - BottomSpace) - (int)((price - MinPrice) * Pixels);
			}
		}
		/// <summary>
		/// Float form of the bar-centre formula, placed one bar further left than IndexToPosXfromR
		/// for the same offset.
		/// </summary>
		private float PosIndexToPixelX(float PosIndex)
		{
			return m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * (PosIndex + 1) - m_Parent.TechBarWidth / 2 - 5 - 1;
		}
		/// <summary>
		/// Inverse of PriceToPos for both modes.
		/// </summary>
		private float PosToPrice(int pos)
		{
			if(m_Parent.TechTypeLogMode)
			{
				double dbLogData = Math.Log(MinPrice);
				int chartpos = m_rectWave.Y + m_rectWave.Height - BottomSpace - pos;
				// Gives MinPrice · 10^(chartpos / Pixels).
				return (float)Math.Exp(chartpos * Math.Log(10) / Pixels + dbLogData);
			}
			return (float)((m_rectWave.Y + m_rectWave.Height - pos - BottomSpace) / Pixels) + MinPrice;
		}
		/// <summary>
		/// Centre x of the bar that is offset slots left of the rightmost one. With a right edge of
		/// 600 and bar width 6, offset 0 gives 591 and offset 1 gives 585.
		/// </summary>
		private int IndexToPosXfromR(int offset)
		{
			return m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * offset - m_Parent.TechBarWidth / 2 - 6;
		}
		/// <summary>
		/// Inverse of IndexToPosXfromR, with integer division truncating the result. For example,
		/// 588 maps to (600 - 3 - 6 - 588) / 6 = 0.
		/// </summary>
		private int PosToIndexfromR(int posX)
		{
			return (m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth / 2 - 6 - posX) / m_Parent.TechBarWidth;
		}
		#endregion
	}
}
