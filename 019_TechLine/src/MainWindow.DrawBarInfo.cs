/*
 * Draws the text panel for one bar of the K-line chart. It shows a legend row for each overlay
 * that is switched on (moving averages, Ichimoku, Bollinger bands), stacked at the top left of the
 * wave area, and then a title block to the right of the wave area with the period, name, close,
 * change, volume, open/high/low and, for the live bar, a time. It reads PowPoint, the overlay
 * arrays data, IchimokuKinkoData and BollingerBandsData, and the layout rectangles m_rectMain and
 * m_rectWave, and it stores the reference-type label box in m_rectAveLineRefTypeInfo. Each legend
 * row lays out left to right by adding each string's measured width to a running x cursor. An
 * IndexOutOfRangeException inside one overlay row is logged to the console and ends that row, and
 * the drawing goes on with the next section.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Color=System.Drawing.Color;
using SolidBrush=System.Drawing.SolidBrush;
using Brushes=System.Drawing.Brushes;
using Rectangle=System.Drawing.Rectangle;

namespace TechLine
{
	public partial class MainWindow
	{



		/// <summary>
		/// index is a position in PowPoint. ShowRealTimeFlag lets the last bar be styled as the
		/// live bar. Every position is derived from the font height h, so each text row is h pixels
		/// tall.
		/// </summary>
		private void DrawKLineInfo(Graphics g, int index, bool ShowRealTimeFlag)
		{
			Color drawColor;
			string szOut;
			string szString;
			// yValue moves down one row per title line. xValue is the left edge of the right-hand
			// column, 3 pixels past the wave area.
			int yValue = m_rectMain.Y;
			int xValue = m_rectWave.X + m_rectWave.Width + 3;

			UnitStruct tmpSt = PowPoint[index];
			// With no bar at this index nothing is drawn, not even the overlay legends.
			if (tmpSt == null)
			{
				return;
			}

			int count=0;
			float yPoint=0;
			bool first;

			#region AvgLineDraw
			if (AvgLineDraw == true)
			{
				count = m_rectWave.X;
				// This works out to m_rectMain.Y + 2h - 1. With h = 12 that is Y + 23, which is
				// the baseline shared by every legend row before its row offset.
				yPoint = m_rectMain.Y + (TechLineControl.TextFont.GetHeight() * 3) - 1 - TechLineControl.TextFont.GetHeight();
				first = false;
                int i = 0;
                try
                {
                    for (i = 0; i < m_Parent.techLineParameter.m_TechLineParameterAvgPrice.Length; i++)
                    {

                        //first is the indicator for all labels
                        if (first == false)
                        {
                            // The header and the price-reference box are drawn once, before the
                            // first period's entry. Because of that, the header still shows when
                            // no period qualifies for display.
                            first = true;
                            szOut = Language.Translate("【均價】");
                            g.DrawString(szOut, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorSonTitleText), count, yPoint);
                            count += (int)(g.MeasureString(szOut, TechLineControl.TextFont).Width + 5);

                            // AveLineRefType 1, 2 and 3 pick the open, high and low labels. 4 and
                            // any other value fall through to the close label.
                            switch (AveLineRefType)
                            {
                                case 1:
                                    szString = Language.Translate("(開)"); break;
                                case 2:
                                    szString = Language.Translate("(高)"); break;
                                case 3:
                                    szString = Language.Translate("(低)"); break;
                                case 4:
                                default:
                                    szString = Language.Translate("(收)"); break;
                            }

                            // The rectangle is sized to the measured label plus 2 pixels each way.
                            // The height cast happens before the multiply, so the box sits at Y +
                            // 2h with h truncated. The rectangle is stored in a field so that code
                            // elsewhere can use the box after painting.
                            m_rectAveLineRefTypeInfo = new Rectangle(count, m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 2, (int)g.MeasureString(szString, TechLineControl.TextFont).Width + 2, (int)TechLineControl.TextFont.GetHeight() + 2);
                            ControlPaint.DrawBorder3D(g, m_rectAveLineRefTypeInfo, Border3DStyle.RaisedInner);
                            g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorSonTitleText), m_rectAveLineRefTypeInfo.X, m_rectAveLineRefTypeInfo.Y);
                            count += (int)(g.MeasureString(szString, TechLineControl.TextFont).Width + 3);
                        }

                        // An entry is drawn only when its period is nonzero, the bar has at least
                        // period-1 earlier bars (index >= period-1), and the series exists with at
                        // least period values. Periods that fail this are skipped without taking
                        // any horizontal space.
                        if (m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] != 0 && index >= (m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] - 1) && data[i] != null && data[i].Length >= m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i])
                        {

                            if (index >= data[i].Length)
                            {
                                // This clamp reassigns the method's index parameter itself. From
                                // here on, every later moving-average entry, both overlay sections
                                // and the live-bar test use the clamped value. tmpSt was read
                                // earlier and still refers to the original bar.
                                index = data[i].Length - 1;
                            }

                            szOut = m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] + "T:";
                            g.DrawString(szOut, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[i]), count, m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 3 - 1 - TechLineControl.TextFont.GetHeight());
                            count += (int)g.MeasureString(szOut, TechLineControl.TextFont).Width;

                            if (PowPoint.Head.bDenominator < 10)
                            {
                                // The value gets two more decimals than the price denominator,
                                // capped at 9. A denominator of 2 gives 4 places, and 8 gives 9
                                // instead of 10. A denominator of 10 or more is used unchanged.
                                szString = UserDefine.FloatSeatToString(data[i][index], (PowPoint.Head.bDenominator + 2) < 10 ? (PowPoint.Head.bDenominator + 2) : 9);
                            }
                            else
                            {
                                szString = UserDefine.FloatSeatToString(data[i][index], PowPoint.Head.bDenominator);
                            }
                      
                            drawColor = ColorSettings.ColorPriceEqual;
                            // The arrow is added only when index >= period. That means index-1 is
                            // itself at least period-1, so the previous average was computed too.
                            // For a 5-bar average, index 4 is shown without an arrow and index 5
                            // is compared with index 4.
                            if (index >= m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i])
                            {
                                // A falling average gets a down arrow and the down color, and a
                                // rising one gets an up arrow and the up color. An equal value
                                // gets a dash and keeps the neutral color.
                                if (data[i][index - 1] > data[i][index])
                                {
                                    szString = szString + Language.Translate("↓");
                                    drawColor = ColorSettings.ColorPriceDown;
                                }
                                else if (data[i][index - 1] < data[i][index])
                                {
                                    szString = szString + Language.Translate("↑");
                                    drawColor = ColorSettings.ColorPriceUp;
                                }
                                else
                                {
                                    szString = szString + Language.Translate("－");
                                }
                            }
                            g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(drawColor), count, m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 3 - 1 - TechLineControl.TextFont.GetHeight());
                            // A 10-pixel gap separates consecutive periods on the same row.
                            count += (int)g.MeasureString(szString, TechLineControl.TextFont).Width + 10;
                        }
                    }
                }
                catch (IndexOutOfRangeException excpt)
                {
                    
                    // The exception ends the loop, so the remaining periods on the row are not
                    // drawn. The log records the failing series index i and the bar index.
                    Console.Out.WriteLine(TechLineControl.DebugHead + excpt.Source + excpt.Message + excpt.ToString() + " i:" + i.ToString() + "---" + index.ToString());
                    Console.Out.WriteLine(TechLineControl.DebugHead + data[i].Length.ToString() + "_" + m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i]);

                }
			}
			#endregion

			#region IchimokuKinkoHyoDraw
			if (IchimokuKinkoHyoDraw)
			{
				// The row offset grows by h + 8 pixels for each earlier legend row that is
				// switched on, so the rows stack instead of overlapping.
				int plusYValue = 0;
			
				count = m_rectWave.X;
				yPoint = m_rectMain.Y + (TechLineControl.TextFont.GetHeight() * 3) - 1 - TechLineControl.TextFont.GetHeight();

				string[] strMovingAve = new string[] { "轉換",  "基準", "遲行" ,"先行A", "先行B" };
				int position = 0;

				if (AvgLineDraw)
				{
					plusYValue = (int)TechLineControl.TextFont.GetHeight() + 8;
				}

				int i = 0;

				try {
					szOut = Language.Translate("【一目】");
					g.DrawString(szOut, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorSonTitleText), count, yPoint + plusYValue);
					count += (int)g.MeasureString(szOut, TechLineControl.TextFont).Width + 5;


					// The loop runs over exactly five Ichimoku series, matching the five labels
					// and ColorTechLine[0..4].
					for (i = 0; i < 5; i++)
					{
						szOut = strMovingAve[i];
						yPoint = plusYValue + m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 3 - 1 - TechLineControl.TextFont.GetHeight();
						g.DrawString(szOut, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[i]), count, yPoint);
						count += (int)g.MeasureString(szOut, TechLineControl.TextFont).Width;
                        
						position = index;

                        // Series 0 and 1 are read at the bar itself. Series 3 and 4 are read
                        // m_TechLineParameterIchimokuKinko[1] bars back, and series 2 that many
                        // bars ahead.
                        if (i == 0 || i == 1)
                        {
                            position = index;
                        }
                        else if (i == 3 || i == 4)
                        {
                            position = index - m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[1];
                        }
                        else if (i == 2)
                        {
                            position = index + m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[1];
                        }

                        // Only the upper end is clamped. When index is smaller than the shift,
                        // position goes negative, the access throws IndexOutOfRangeException, and
                        // the catch below ends the row.
                        if (position >= IchimokuKinkoData[i].Length) position = IchimokuKinkoData[i].Length - 1;
					
						if (PowPoint.Head.bDenominator < 10)
						{
							szString = UserDefine.FloatSeatToString(IchimokuKinkoData[i][position], (PowPoint.Head.bDenominator + 2) < 10 ? (PowPoint.Head.bDenominator + 2) : 9);
						}
						else
						{
							szString = UserDefine.FloatSeatToString(IchimokuKinkoData[i][position], PowPoint.Head.bDenominator);
						}
						drawColor = ColorSettings.ColorPriceEqual;
						// The color compares the value with the one just before it at the same
						// shifted position. Position 0 has no earlier value and stays neutral.
						if (position-1>=0 )
						{
							if (IchimokuKinkoData[i][position - 1] > IchimokuKinkoData[i][position])
							{
								drawColor = ColorSettings.ColorPriceDown;
							}
							else if (IchimokuKinkoData[i][position - 1] < IchimokuKinkoData[i][position])
							{
								drawColor = ColorSettings.ColorPriceUp;
							}
						}
						
						yPoint = plusYValue + m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 3 - 1 - TechLineControl.TextFont.GetHeight();
						g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(drawColor), count, yPoint);
						count += (int)g.MeasureString(szString, TechLineControl.TextFont).Width + 5;

					}
				
				}
				catch (IndexOutOfRangeException excpt)
				{
					Console.Out.WriteLine("DrawKLineInfo() IchimokuKinkoHyoDraw : " + TechLineControl.DebugHead + excpt.Source + excpt.Message + excpt.ToString() + " i:" + i.ToString() + "---" + index.ToString());
					// The extra log line is written only for the first three series. It prints
					// data[i], the moving-average series, together with IchimokuKinko[i].
					if(i<3)
						Console.Out.WriteLine(TechLineControl.DebugHead + data[i].Length.ToString() + "_" + m_Parent.techLineParameter.IchimokuKinko[i]);

				}

			}
			#endregion

			#region BollingerBandsDraw
			if (BollingerBandsDraw)
			{
				int plusYValue = 0;
			
				count = m_rectWave.X;
				yPoint = m_rectMain.Y + (TechLineControl.TextFont.GetHeight() * 3) - 1 - TechLineControl.TextFont.GetHeight();

                string[] strMovingAve = new string[] { "MA", "上", "下" };
				int position = 0;

				if (AvgLineDraw)
				{
					plusYValue = (int)TechLineControl.TextFont.GetHeight() + 8;
				}

				// The Bollinger row sits below both earlier rows. With both switched on it is
				// offset 2(h + 8) pixels.
				if (IchimokuKinkoHyoDraw)
				{
					plusYValue += (int)TechLineControl.TextFont.GetHeight() + 8;
				}

				int i = 0;

				try
				{
					szOut = Language.Translate("【布林】");
					g.DrawString(szOut, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorSonTitleText), count, yPoint + plusYValue);
					count += (int)g.MeasureString(szOut, TechLineControl.TextFont).Width + 5;


					// Three band series are shown, all read at the bar itself with no shift.
					for (i = 0; i < 3; i++)
					{
						szOut = strMovingAve[i];
						yPoint = plusYValue + m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 3 - 1 - TechLineControl.TextFont.GetHeight();
						g.DrawString(szOut, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTechLine[i]), count, yPoint);
						count += (int)g.MeasureString(szOut, TechLineControl.TextFont).Width;

						position = index;

						if (PowPoint.Head.bDenominator < 10)
						{
                            szString = UserDefine.FloatSeatToString(BollingerBandsData[i][position], (PowPoint.Head.bDenominator + 2) < 10 ? (PowPoint.Head.bDenominator + 2) : 9);

						}
						else
						{
							szString = UserDefine.FloatSeatToString(BollingerBandsData[i][position], PowPoint.Head.bDenominator);
						}
						// Each band value takes its series color rather than an up/down color, so
						// this row has no trend coloring.
						drawColor = ColorSettings.ColorTechLine[i];
					
						yPoint = plusYValue + m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 3 - 1 - TechLineControl.TextFont.GetHeight();
						g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(drawColor), count, yPoint);
						count += (int)g.MeasureString(szString, TechLineControl.TextFont).Width + 5;

					}
				
				}
				catch (IndexOutOfRangeException excpt)
				{
					Console.Out.WriteLine("DrawKLineInfo() BollingerBandsDraw : " + TechLineControl.DebugHead + excpt.Source + excpt.Message + excpt.ToString() + " i:" + i.ToString() + "---" + index.ToString());
					if(i<3)
						Console.Out.WriteLine(TechLineControl.DebugHead + data[i].Length.ToString() + "_" + m_Parent.techLineParameter.BollingerBands[i]);

				}
			}
			#endregion

			szString = tmpSt.Date.ToString();
			// _Num counts the rows of the title background. It starts at two, adds one for minute
			// bars (their time-range line) and one for a price-recovered chart (its extra label).
			int _Num = 2;
			switch (PowPoint.TimeType)
			{
				case PowClass.TimeTypes.Day:
					szString += "日";
					break;
				case PowClass.TimeTypes.Week:
					szString = szString + "(" + tmpSt.Week + "週)";
					break;
				case PowClass.TimeTypes.Month:
					// Month bars replace the date entirely with the year and month.
					szString = tmpSt.Year.ToString() + " " + tmpSt.Month.ToString() + "月";
					break;
				case PowClass.TimeTypes.TenMinute:
				case PowClass.TimeTypes.OneMinute:
					szString += " 分時";
					_Num++;
					break;
			}

			bool bIsRealTime;
			bIsRealTime = false;
			if (ShowRealTimeFlag == true)
			{
				// The live look applies only when the caller allows it and index is the last bar.
				// index here may already have been clamped by the moving-average section.
				if(index == PowPoint.Count - 1)
				{
					bIsRealTime = true;
				}
			}

			Color titleColor = ColorSettings.ColorTitleBackground;
			if (bIsRealTime == true)
			{
				titleColor = ColorSettings.ColorTitleBackgroundRealTime;
			}
			else
			{
				titleColor = ColorSettings.ColorTitleBackground;
			}

			if (PowPoint.RecoverPrice)
			{
				_Num++;
			}
			// The fill starts one pixel right of the wave area at Y + 2h and spans m_iRightSpace -
			// 1 pixels wide. Its height is _Num rows plus 3 pixels.
			g.FillRectangle(new SolidBrush(titleColor), m_rectWave.X + m_rectWave.Width + 1, m_rectMain.Y + (int)TechLineControl.TextFont.GetHeight() * 2, m_iRightSpace - 1, (int)TechLineControl.TextFont.GetHeight() * _Num + 3);
			
			// Text is drawn at yValue - h, so the first title line lands at Y + 2h, the top of the
			// filled rectangle.
			yValue = yValue + (int)TechLineControl.TextFont.GetHeight()*3;

            if (PowPoint.TimeType == PowClass.TimeTypes.OneMinute || PowPoint.TimeType == PowClass.TimeTypes.TenMinute)
            {
                if (PowPoint.Head != null && PowPoint.Interval > 0)
                {
                    // end holds the bar's own minute. begin becomes the last minute of the
                    // Interval-sized bucket containing it. With Interval 5 and minute 10, begin =
                    // 5 * (10/5 + 1) - 1 = 14, which is shown as hh:10 ~hh:14:59.
                    string begin_end="";
                        //矩形範圍的結尾
                        int end = tmpSt.Minute;
                        //矩形範圍的開始
                        int begin = PowPoint.Interval * ((end / PowPoint.Interval) + 1) - 1;

                        // Buckets that cross the hour are cut at minute 59. With Interval 45 and
                        // minute 45, 45 * 2 - 1 = 89 becomes 59.
                        if (begin >= 60)
                        {
                            begin = 59;
                        }

                        // 收盤時間處理
                        if (tmpSt.Hour == PowPoint.Head.close_hour && begin == PowPoint.Head.close_min)
                        {
                            // A bucket that ends exactly at the closing minute in the closing hour
                            // keeps that end and skips the break handling.
                            begin = PowPoint.Head.close_min;
                        }
                        else
                        {
                            // Break handling runs only when a session defines a pause whose rest
                            // and resume hours and minutes both differ.
                            if ((PowPoint.Head.rest_hour != PowPoint.Head.goon_hour && PowPoint.Head.rest_min != PowPoint.Head.goon_min) || (PowPoint.Head.rest_hour2 != PowPoint.Head.goon_hour2 && PowPoint.Head.rest_min2 != PowPoint.Head.goon_min2))
                            {

                                // A bucket reaching into the first break is cut to the minute
                                // before the break starts.
                                if (tmpSt.Hour == PowPoint.Head.rest_hour && begin >= PowPoint.Head.rest_min)
                                {
                                    begin = PowPoint.Head.rest_min - 1;
                                }

                                // The second break is handled the same way, with its own pause
                                // condition checked again.
                                if ((tmpSt.Hour == PowPoint.Head.rest_hour2 && begin >= PowPoint.Head.rest_min2) && (PowPoint.Head.rest_hour2 != PowPoint.Head.goon_hour2 && PowPoint.Head.rest_min2 != PowPoint.Head.goon_min2))
                                {
                                    begin = PowPoint.Head.rest_min2 - 1;
                                }
                                else
                                {
                                    // A bar starting exactly at a resume time has its bucket end
                                    // recomputed with the same bucket formula.
                                    if ((tmpSt.Hour == PowPoint.Head.goon_hour && end == PowPoint.Head.goon_min) || (tmpSt.Hour == PowPoint.Head.goon_hour2 && end == PowPoint.Head.goon_min2))
                                    {
                                        begin = PowPoint.Interval * ((end / PowPoint.Interval) + 1) - 1;
                                    }
                                }

                            }
                        }

                        if (PowPoint.Head.close_hour == tmpSt.Hour && PowPoint.Head.close_min < begin)
                        {
                            // Comparing hour*100+minute decides whether the session closes after
                            // it opens. For a same-day session, a bucket running past close in the
                            // closing hour ends at close_min. Otherwise close_min applies only
                            // when it is not earlier than the bar's minute.
                            if (PowPoint.Head.close_hour * 100 + PowPoint.Head.close_min > (PowPoint.Head.open_hour * 100 + PowPoint.Head.open_min))
                            {
                                begin = PowPoint.Head.close_min;
                            }
                            else
                            {
                                if (PowPoint.Head.close_min >= tmpSt.Minute)
                                {
                                    begin = PowPoint.Head.close_min;
                                }
                            }
                        }

                        // The range never ends before it starts. After all the cuts, begin is
                        // raised to at least end.
                        if (begin < end)
                        {
                            begin = end;
                        }

                        begin_end = UserDefine.IntToTimeMode(tmpSt.Hour) + ":" + UserDefine.IntToTimeMode(end) + " ~" + UserDefine.IntToTimeMode(tmpSt.Hour) + ":" + UserDefine.IntToTimeMode(begin) + ":59";

                        // The period line goes first, and the range line is drawn one row below
                        // it.
                        g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTitleText), xValue, yValue - TechLineControl.TextFont.GetHeight());
                        yValue += (int)TechLineControl.TextFont.GetHeight();

                        #region 解決 轉換線為45 , 90,120和180時黑PAGE問題
                        if(PowPoint.Interval == 45 || PowPoint.Interval == 90 || PowPoint.Interval == 120  || PowPoint.Interval == 180)
                        {
                            // For these intervals the range is reduced to the bar's start time
                            // alone.
                            begin_end = UserDefine.IntToTimeMode(tmpSt.Hour) + ":" + UserDefine.IntToTimeMode(end);
                        }
                        #endregion

                        g.DrawString(begin_end, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTitleText), xValue, yValue - TechLineControl.TextFont.GetHeight());
  
                }
                else
                {
                    g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTitleText), xValue, yValue - TechLineControl.TextFont.GetHeight());
                }

            }
            else
            {
                g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTitleText), xValue, yValue - TechLineControl.TextFont.GetHeight());
            }

			
			yValue += (int)TechLineControl.TextFont.GetHeight();

            // When ExchangeID is empty and the language is Chinese, the commodity ID is added
            // after the name. In every other case only the name is shown.
            if (PowPoint.Key.ExchangeID.CompareTo("") == 0)
            {
                if (Language.Type == LanguageTypes.Chinese)
                {
                    g.DrawString(PowPoint.DefaultStockName+"("+PowPoint.Key.CommodityID+")", TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTitleText), xValue, yValue - TechLineControl.TextFont.GetHeight());
                }
                else
                {
                    g.DrawString(PowPoint.DefaultStockName, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTitleText), xValue, yValue - TechLineControl.TextFont.GetHeight());
                }
            }
            else
            {
                g.DrawString(PowPoint.DefaultStockName, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTitleText), xValue, yValue - TechLineControl.TextFont.GetHeight());
            }

			if (PowPoint.RecoverPrice)
			{
				yValue += (int)TechLineControl.TextFont.GetHeight();
				g.DrawString(Language.Translate("【還原權值圖】"), TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorTitleText), xValue, yValue - TechLineControl.TextFont.GetHeight());
			}

			// One extra pixel separates the title block from the price rows.
			yValue += (int)TechLineControl.TextFont.GetHeight() + 1;

			szString = Language.Translate("收盤:");

			// On the live bar, the close label is replaced by a current-price label when
			// ExchangeID is empty and by an index label otherwise.
			if (bIsRealTime)
			{
				if (PowPoint.Key.ExchangeID.CompareTo("") == 0)
				{
					szString = Language.Translate("市價:");
				}
				else
				{
					szString = Language.Translate("指數:");    
				}
			}

			g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());

			int tempXValue = xValue;
			// The close value is drawn right after its label, at the label's measured width.
			xValue = tempXValue + (int)g.MeasureString(szString, TechLineControl.TextFont).Width;
			drawColor = ColorSettings.ColorPriceEqual;
			szString = UserDefine.FloatSeatToString(tmpSt.close, PowPoint.Head.bDenominator);
			// Close is colored against ref_open: up when higher, down when lower, and neutral when
			// equal.
			if (tmpSt.close > tmpSt.ref_open)
			{
				drawColor = ColorSettings.ColorPriceUp;
			}
			else if (tmpSt.close < tmpSt.ref_open)
			{
				drawColor = ColorSettings.ColorPriceDown;
			}

			g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(drawColor), xValue, yValue - TechLineControl.TextFont.GetHeight());

			// The multi-line layout is used only when the height left in m_rectMain holds at least
			// five more rows, by integer division of pixels by h. Otherwise change and volume
			// share one line.
			if ((m_rectMain.Height - yValue) / (int)TechLineControl.TextFont.GetHeight() >= 5)
			{
				xValue = m_rectWave.X + m_rectWave.Width + 3;
				yValue += (int)TechLineControl.TextFont.GetHeight();
				szString = Language.Translate("漲跌:");
				g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());
				xValue = xValue + (int)g.MeasureString(szString, TechLineControl.TextFont).Width;

				drawColor = ColorSettings.ColorPriceEqual;
				// With no change, the value is zero formatted at the price precision, with a
				// leading space in place of a sign.
				szString = " " + UserDefine.FloatSeatToString(0, PowPoint.Head.bDenominator);

				if (tmpSt.close > tmpSt.ref_open)
				{
					drawColor = ColorSettings.ColorPriceUp;
					szString = "▲" + UserDefine.FloatSeatToString(tmpSt.close - tmpSt.ref_open, PowPoint.Head.bDenominator);
				}
				else if (tmpSt.close < tmpSt.ref_open)
				{
					drawColor = ColorSettings.ColorPriceDown;
					szString = "▼" + UserDefine.FloatSeatToString(tmpSt.ref_open - tmpSt.close, PowPoint.Head.bDenominator);
				}

				g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(drawColor), xValue, yValue - TechLineControl.TextFont.GetHeight());
			
				xValue = m_rectWave.X + m_rectWave.Width + 3;
                if (PowPoint.Key.ExchangeID.CompareTo("") == 0)
                {
                    yValue += (int)TechLineControl.TextFont.GetHeight();
					// When is_didx is 1, turnover is shown instead of volume. It is deal_money
					// divided by 100 with two decimals, so 12345 is shown as 123.45.
					if (PowPoint.is_didx == 1)
                    {
                        szString = Language.Translate("成交:") + UserDefine.FloatSeatToString(tmpSt.deal_money / 100f, 2) + Language.Translate("億");
                    }
                    else
                    {
                        szString = Language.Translate("成交:") + ((int)tmpSt.volumn).ToString() + Language.Translate("張");
                    }
                    g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());
                }
                else if (PowPoint.Key.Month != 0)
                {
                    // The volume line is drawn only when ExchangeID is set and Key.Month is
                    // nonzero. For bar types other than day, one-minute or ten-minute with volumn
                    // over 10000, the value is divided by 1000 and shown with the thousands unit.
                    yValue += (int)TechLineControl.TextFont.GetHeight();

                    if (PowPoint.TimeType != PowClass.TimeTypes.Day && PowPoint.TimeType != PowClass.TimeTypes.OneMinute && PowPoint.TimeType != PowClass.TimeTypes.TenMinute && tmpSt.volumn > 10000)
                    {
                        szString = Language.Translate("成交:") + (tmpSt.volumn / 1000) + Language.Translate("仟口");
                    }
                    else
                    {
                        szString = Language.Translate("成交:") + ((int)tmpSt.volumn).ToString() + Language.Translate("口");
                    }
                    g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());

                }

			}
			else
			{
				xValue = m_rectWave.X + m_rectWave.Width + 3;
				drawColor = ColorSettings.ColorPriceEqual;
				yValue += (int)TechLineControl.TextFont.GetHeight();
				// The compact layout uses plain + and - signs. The volume follows 10 pixels after
				// the change text.
				szString = " " + UserDefine.FloatSeatToString(0, PowPoint.Head.bDenominator);
				if (tmpSt.close > tmpSt.ref_open)
				{
					drawColor = ColorSettings.ColorPriceUp;
					szString = "+" + UserDefine.FloatSeatToString(tmpSt.close - tmpSt.ref_open, PowPoint.Head.bDenominator);
				}
				else if (tmpSt.close < tmpSt.ref_open)
				{
					drawColor = ColorSettings.ColorPriceDown;
					szString = "-" + UserDefine.FloatSeatToString(tmpSt.ref_open - tmpSt.close, PowPoint.Head.bDenominator);
				}

				g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(drawColor), xValue, yValue - TechLineControl.TextFont.GetHeight());
			
				xValue = xValue + (int)(g.MeasureString(szString, TechLineControl.TextFont).Width + 10);
				if (PowPoint.Key.ExchangeID.CompareTo("") == 0)
				{
					if (PowPoint.is_didx == 1)
					{
                        szString = UserDefine.FloatSeatToString(tmpSt.deal_money / 100f, 2) + Language.Translate("億");
					}
					else
					{
						// In the compact layout, volumn is printed as is, without the int cast
						// used in the full layout.
						szString = tmpSt.volumn.ToString() + Language.Translate("張");
					}
					g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());
				}
				else if (PowPoint.Key.Month != 0)
				{
                    if (PowPoint.TimeType != PowClass.TimeTypes.Day && PowPoint.TimeType != PowClass.TimeTypes.OneMinute && PowPoint.TimeType != PowClass.TimeTypes.TenMinute && tmpSt.volumn > 10000)
                    {
                        szString = (tmpSt.volumn / 1000) + Language.Translate("仟口");
                    }
                    else
                    {
                        szString = tmpSt.volumn.ToString() + Language.Translate("口");
                    }
					g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());

				}

				
			}

			// Open, high and low always go on their own rows, starting back at the column's left
			// edge.
			xValue = m_rectWave.X + m_rectWave.Width + 3;
			yValue += (int)TechLineControl.TextFont.GetHeight();
			szString = Language.Translate("開盤:") + UserDefine.FloatSeatToString(tmpSt.open, PowPoint.Head.bDenominator);
			g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());

			yValue += (int)TechLineControl.TextFont.GetHeight();
			szString = Language.Translate("最高:") + UserDefine.FloatSeatToString(tmpSt.high, PowPoint.Head.bDenominator);
			g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());
			
			yValue += (int)TechLineControl.TextFont.GetHeight();
			szString = Language.Translate("最低:") + UserDefine.FloatSeatToString(tmpSt.low, PowPoint.Head.bDenominator);			
			g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());
			
			// The clock time is shown only on the live bar of non-minute charts, since minute bars
			// already show their time range in the title.
			if (bIsRealTime == true && PowPoint.TimeType!= PowClass.TimeTypes.OneMinute && PowPoint.TimeType!= PowClass.TimeTypes.TenMinute)
			{
				yValue += (int)TechLineControl.TextFont.GetHeight();
				szString = Language.Translate("時間:") + UserDefine.IntToTimeMode(tmpSt.Hour) + ":" + UserDefine.IntToTimeMode(tmpSt.Minute) + ":" + UserDefine.IntToTimeMode(tmpSt.Second);
				g.DrawString(szString, TechLineControl.TextFont, new SolidBrush(ColorSettings.ColorInfoText), xValue, yValue - TechLineControl.TextFont.GetHeight());
			}

		}

	}
}
