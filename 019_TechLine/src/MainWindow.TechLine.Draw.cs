/*
 * Draws the price chart into m_rectWave, assuming PowPoint is indexed oldest to newest. First it
 * scans the ShowDataRecord bars that end at m_nDataShowIndex to find the price range, covering
 * bars plus any enabled average, Ichimoku and Bollinger series. From that range it picks a rounded
 * grid step and sets MinPrice and Pixels, which later PriceToPos calls rely on, so this scan must
 * finish before any drawing. It then draws, in order, the grid and labels, the Ichimoku lines and
 * cloud, the bars, the average lines and the Bollinger lines. Bar 0 (index m_nDataShowIndex) sits
 * at the right edge and older bars step left by TechBarWidth.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Client;

using System.Runtime.InteropServices;

namespace TechLine
{
	public partial class MainWindow 
	{
		/// <summary>
		/// 繪K線圖
		/// </summary>
		private void DrawKLine(Graphics g)
		{
			// Any exception not caught further in is written to the error log, and the frame stays
			// as far as it got.
			try
			{
				// With no bars there is no range to scan, so nothing is drawn.
				if(PowPoint.Count<=0)
				{
					return;
				}

                // When high/low price text is shown, two font heights are reserved at the top and
                // at the bottom (bottom +2); otherwise a 5 px margin is kept on both sides.
                if (TechLineControl.TechLinePriceHighLowVisible)
                {
                    TopSpace = (int)TechLineControl.TextFont.GetHeight() * 2;
                    BottomSpace = (int)TechLineControl.TextFont.GetHeight() * 2 + 2;
                }
                else
                {
                    TopSpace = 5;
                    BottomSpace = 5;
                }
                // Usable plot height, e.g. rect height 300 with a 12 px font: 300 - 24 - 26 = 250.
                int Height = m_rectWave.Height - TopSpace - BottomSpace;
				// The range starts from the newest shown bar, so later comparisons always have a
				// real value to beat.
				float max =PowPoint[m_nDataShowIndex].high;
				float min =PowPoint[m_nDataShowIndex].low;

				try
				{
					// i counts back from the newest shown bar, and the walk stops at index 0 even
					// when fewer than ShowDataRecord bars exist.
					for	(int i = 0; i < ShowDataRecord && (m_nDataShowIndex - i) >= 0; i++)
					{
						// Guards against a show index that lies past the end of PowPoint.
						if(PowPoint.Count>(m_nDataShowIndex-i))
						{
							if(max < PowPoint[m_nDataShowIndex-i].high)
								max =PowPoint[m_nDataShowIndex-i].high;
							if(min > PowPoint[m_nDataShowIndex-i].low)
								min =PowPoint[m_nDataShowIndex-i].low;
							// An average series counts only when its period is nonzero, its first
							// valid value (at index period-1) is at or before this bar, and its
							// array reaches this bar. For example, period 5 is first counted at
							// index 4.
							for (int j = 0; AvgLineDraw && j < m_Parent.techLineParameter.m_TechLineParameterAvgPrice.Length ; j++)
							{
								if (m_Parent.techLineParameter.m_TechLineParameterAvgPrice[j] != 0 && 
									m_Parent.techLineParameter.m_TechLineParameterAvgPrice[j] - 1 <= (m_nDataShowIndex-i)
									&& data[j] != null && data[j].Length > (m_nDataShowIndex-i)
									)
								{
									// Max and min are updated in separate try blocks, so a failure
									// on one is logged to the console without skipping the other.
									try
									{
										if(max <data[j][m_nDataShowIndex-i])
											max = data[j][m_nDataShowIndex-i];
									}
									catch(Exception ex)
									{
										Console.WriteLine("DrawKLine() max : " + "data[].length="+data.Length+"\tdata[][].length="+data[j].Length
											+"\tmax="+max+"\tj="+j
											+"\ti="+i+"\tm_nDataShowIndex="+m_nDataShowIndex+"\n"+ex.Message);
									}
									try
									{
										if(min >data[j][m_nDataShowIndex-i])
											min = data[j][m_nDataShowIndex-i];
									}
									catch(Exception ex)
									{
										Console.WriteLine("DrawKLine() min : " + "data[].length="+data.Length+"\tdata[][].length="+data[j].Length
											+"\tmin="+min+"\tj="+j
											+"\ti="+i+"\tm_nDataShowIndex="+m_nDataShowIndex+"\n"+ex.Message);
									}
								}
							}

							//IchimokuKinko start
							
							int kinkoIndex = 0;
							// Five Ichimoku series are scanned. Series 0 and 1 are gated by their
							// own parameter, and series 4 by parameter 2. Series 3 and 4 read
							// parameter[1] bars earlier and series 2 reads parameter[1] bars
							// later. For example, with parameter[1]=26 at bar 100, series 3 reads
							// index 74 and series 2 reads index 126.
							for (int j = 0; IchimokuKinkoHyoDraw && j < 5 ; j++)
							{
								try
								{
									if (IchimokuKinkoData[j] == null)
										continue;

									if (j == 0 || j == 1)
									{
										if ( m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[j] == 0 
											|| m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[j] - 1 > (m_nDataShowIndex-i))
										{
											continue;							
										}
									}

									if(j == 4)
									{
										if ( m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2] == 0 
											|| m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2] - 1 > (m_nDataShowIndex-i))
										{
											continue;
										}
									}
							
									if (j == 0 || j == 1)
									{
										kinkoIndex = m_nDataShowIndex - i;
									}
									else if(j == 3 || j == 4)
									{
										kinkoIndex = m_nDataShowIndex-i - m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[1]; 
									}
									else if(j == 2)
									{
										kinkoIndex = m_nDataShowIndex - i + m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[1];
									}

									// An offset index outside the array, or a zero value (treated
									// as no data), leaves that series out for this bar.
									if(kinkoIndex < 0 || kinkoIndex >= IchimokuKinkoData[j].Length)
										continue;

									if(IchimokuKinkoData[j][kinkoIndex] == 0)
										continue;
								
									if(IchimokuKinkoData[j][kinkoIndex] == 0)
										continue;
								}
								catch (Exception ex)
								{
									Console.WriteLine("DrawKLine() IchimokuKinko max /min step1 : " + "IchimokuKinkoData[].length="+IchimokuKinkoData.Length+"\tdata[][].length="+IchimokuKinkoData[j].Length
										+"\tmax="+max+"\tj="+j
										+"\ti="+i+"\tm_nDataShowIndex="+m_nDataShowIndex+"\n"+ex.Message);
								}

								// Folds the Ichimoku value at the offset index into the range.
								try
								{
									if(max < IchimokuKinkoData[j][kinkoIndex])
										max = IchimokuKinkoData[j][kinkoIndex];
								}
								catch(Exception ex)
								{
									Console.WriteLine("DrawKLine() max : " + "IchimokuKinkoData[].length="+IchimokuKinkoData.Length+"\tdata[][].length="+IchimokuKinkoData[j].Length
										+"\tmax="+max+"\tj="+j
										+"\ti="+i+"\tm_nDataShowIndex="+m_nDataShowIndex+"\n"+ex.Message);
								}
								try
								{
									if(min >IchimokuKinkoData[j][kinkoIndex])
										min = IchimokuKinkoData[j][kinkoIndex];
								}
								catch(Exception ex)
								{
									Console.WriteLine("DrawKLine() min : " + "data[].length="+IchimokuKinkoData.Length+"\tdata[][].length="+IchimokuKinkoData[j].Length
										+"\tmin="+min+"\tj="+j
										+"\ti="+i+"\tm_nDataShowIndex="+m_nDataShowIndex+"\n"+ex.Message);
								}
							}	
							//IchimokuKinko end


							for (int j = 0; BollingerBandsDraw && j < m_Parent.techLineParameter.m_TechLineParameterBollingerBands.Length ; j++)
							{
								// Bollinger series follow the same period and bounds rule as the
								// averages, and zero values are also excluded.
								if (m_Parent.techLineParameter.m_TechLineParameterBollingerBands[j] != 0 && 
									m_Parent.techLineParameter.m_TechLineParameterBollingerBands[j] - 1 <= (m_nDataShowIndex-i)
									&& BollingerBandsData[j] != null && BollingerBandsData[j].Length > (m_nDataShowIndex-i)
									&& BollingerBandsData[j][m_nDataShowIndex-i] != 0
									)
								{
									try
									{
										if(max <BollingerBandsData[j][m_nDataShowIndex-i])
											max = BollingerBandsData[j][m_nDataShowIndex-i];
									}
									catch(Exception ex)
									{
										Console.WriteLine("DrawKLine() max : " + "BollingerBandsData[].length="+BollingerBandsData.Length+"\tBollingerBandsData[][].length="+BollingerBandsData[j].Length
											+"\tmax="+max+"\tj="+j
											+"\ti="+i+"\tm_nDataShowIndex="+m_nDataShowIndex+"\n"+ex.Message);
									}
									try
									{
										if(min >BollingerBandsData[j][m_nDataShowIndex-i])
											min = BollingerBandsData[j][m_nDataShowIndex-i];
									}
									catch(Exception ex)
									{
										Console.WriteLine("DrawKLine() min : " + "BollingerBandsData[].length="+BollingerBandsData.Length+"\tBollingerBandsData[][].length="+BollingerBandsData[j].Length
											+"\tmin="+min+"\tj="+j
											+"\ti="+i+"\tm_nDataShowIndex="+m_nDataShowIndex+"\n"+ex.Message);
									}
								}
							}
						}
					}	//	for
				}
				catch (IndexOutOfRangeException ex)
				{
					// An index error during the range scan abandons the whole frame.
					Console.Error.WriteLine(ex + " On DrawKLine In MainWindow");
					return;
				}
				// A non-positive maximum means there are no usable prices, so nothing further is
				// drawn.
				if(max <= 0)
				{
					return;
				}
				//处理平价走势
				if(max-min<UserDefine.MinJumpPrice(PowPoint.Head.bDenominator))
				{	
					// A range narrower than one minimum tick is widened by one tick on each side,
					// so max-min is never zero when Pixels is computed. For example, a flat 100
					// with a 0.5 tick becomes 99.5 to 100.5.
					max += (float)UserDefine.MinJumpPrice(PowPoint.Head.bDenominator);
					min -= (float)UserDefine.MinJumpPrice(PowPoint.Head.bDenominator);
				}
				//高低值数据存储
				MinPrice = min;
				//标准线
				int nLineCount = (int)(Height/(int)TechLineControl.TextFont.GetHeight())-1;

				// Raw step fits one grid line per font height. For example, Height 250 with a 12
				// px font gives 250/12 - 1 = 19 lines, and a range of 10 gives 10/19 ≈ 0.526.
				double nStep = (max-min)/nLineCount;    //(max-min)/nLineCount
				
				float nSecondUin = (float)nStep;

				// nFirst is the decade of the step and nSecond its mantissa rounded up. For 0.526:
				// floor(log10 0.526) = -1 and ceil(0.526/0.1) = 6.
				int nFirst= (int)Math.Floor(Math.Log(nStep)/Math.Log(10));
				int nSecond = (int)Math.Ceiling(nStep/Math.Pow(10,nFirst));

				// Snaps the mantissa to 1, 2 or 5. A mantissa above 5 becomes 1 in the next
				// decade, so 6 at decade -1 becomes a step of 1.0; 3 to 5 becomes 5 and 2 stays 2.
				if(nSecond>5)
				{
					nSecond=1;
					nFirst++;
				}
				else if(nSecond>2)
				{
					nSecond=5;
				}
				else if(nSecond>1)
				{
					nSecond=2;
				}

				//步長
				nStep = nSecond*Math.Pow(10,nFirst);
				//最小判斷
				if(nStep<UserDefine.MinJumpPrice(PowPoint.Head.bDenominator))
				{
					// The grid step is never finer than one price tick.
					nStep=UserDefine.MinJumpPrice(PowPoint.Head.bDenominator);
				}
				//標值計算
				//標準線起點
				double begLine = Math.Pow(10,(int)(Math.Log(min)/Math.Log(10)));
				// The first grid line starts at 10 raised to the truncated log10 of min and steps
				// up to the first value at or above min. For example, min 95.3 with step 1 starts
				// at 10 and ends at 96.
				while(begLine<min)
				{
					begLine += nStep;
				}
				//防止0顯示為NaN
				if(min==0)
				{
					// In log mode a zero minimum becomes 0.001 so that log10 is defined.
					if (m_Parent.TechTypeLogMode)
						min=0.001f; // 10の-3乗
				}
				// In log mode the range is converted to log10 before the scale is computed, while
				// MinPrice keeps the linear minimum. Pixels is pixels per unit over Height-2.
				if(m_Parent.TechTypeLogMode)
				{
					max=(float)(Math.Log(max)/Math.Log(10));
					min=(float)(Math.Log(min)/Math.Log(10));
					Pixels = (Height-2)/(max-min);
				}
				else
				{
					Pixels = (Height-2)/(max-min);
				}
				// size holds the y of the last drawn label; it starts at the bottom of the rect so
				// that labels climb upward without overlapping.
				int size = m_rectWave.Y + m_rectWave.Height;

				// Grid lines are drawn upward while the price position lies below the top margin.
				for (int i=0;(PriceToPos((float)(begLine+(i*nStep)))>m_rectWave.Y+TopSpace);i++)
				{
					int pos = PriceToPos((float)(begLine+(i*nStep)));
					// Lines within 2 px of the bottom edge are skipped, but their labels are still
					// considered.
					if (pos < m_rectWave.Y+m_rectWave.Height - 2)
						g.DrawLine(new Pen(ColorSettings.ColorPriceMarkLine),m_rectWave.X + 1,pos,m_rectWave.X + m_rectWave.Width-2,pos);
					
					string markTitle;
					// When is_didx is 1 the labels use zero decimal places; otherwise they use the
					// header denominator.
					if(PowPoint.is_didx==1)
						markTitle =UserDefine.FloatSeatToString((float)(begLine+(i*nStep)),0);
					else
						markTitle =UserDefine.FloatSeatToString((float)(begLine+(i*nStep)),PowPoint.Head.bDenominator);
					
					// A label is drawn only if it is at least 0.8 font heights above the previous
					// one, and drawing stops once a label would cross the top of the rect.
					if(size>pos+(int)TechLineControl.TextFont.GetHeight()*0.8)
					{	
						size = pos + (int)TechLineControl.TextFont.GetHeight() / 2 -3;
						if(size - (int)TechLineControl.TextFont.GetHeight() < m_rectWave.Y)
						{
							break;
						}
						// The label is right-aligned 2 px left of the chart when it fits.
						// Otherwise it is drawn at x=1 over a background-coloured rectangle that
						// hides whatever is beneath it.
						if (m_rectWave.X - 2 - (int)g.MeasureString(markTitle,TechLineControl.TextFont).Width > 0)
						{
							g.DrawString(markTitle,TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorPriceMarkText),m_rectWave.X-2-(int)g.MeasureString(markTitle,TechLineControl.TextFont).Width,size - TechLineControl.TextFont.GetHeight());
						}
						else
						{
							g.FillRectangle(new SolidBrush(ColorSettings.ColorBackground)
								,1,pos-(int)TechLineControl.TextFont.GetHeight()/2,(int)g.MeasureString(markTitle,TechLineControl.TextFont).Width,(int)TechLineControl.TextFont.GetHeight()-4);
							g.DrawString(markTitle,TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorPriceMarkText),1,size - TechLineControl.TextFont.GetHeight());
						}
					}
				}

				//　一目均衡表用カウント
				
				int i_arr0, j_arr1;	
				// The l_1 values are the current point of a segment and the l_0 values are the
				// previous (older) point.
				int l_1x = 0, l_0x = 0, l_1y = 0, l_0y = 0;
				if (IchimokuKinkoHyoDraw)
				{
					try
					{
						// pt[j] collects each drawn Ichimoku point newest first; pt[3] and pt[4]
						// later outline the cloud.
						ArrayList[] pt = new ArrayList[5];

						for (int j = 0; j < 5 ; j++)
						{
							try
							{
								if (j == 0 || j == 1)
								{
									// Series 0 and 1 are skipped when their period is zero or
									// their array is shorter than the period; series 4 uses
									// parameter 2 for the same test.
									if ( m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[j] == 0 ||IchimokuKinkoData[j].Length<m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[j])
									{
										continue;							
									}
								}
							
								if (j == 4)
								{
									if ( m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2] == 0 ||IchimokuKinkoData[2].Length<m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2])
									{
										continue;							
									}
								}

								if (IchimokuKinkoData[j] == null )
									continue;
							
								pt[j] = new ArrayList();
								i_arr0 = 0;
								j_arr1 =0;

								// Uses the same per-series index offsets as the range scan, with
								// j_arr1 as the bar before.
								for	(int i = 0; i < ShowDataRecord; i++)
								{
									try
									{
										if (j == 0 || j == 1)
											i_arr0 = m_nDataShowIndex - i;
										else if(j == 3 || j == 4)
											i_arr0 = m_nDataShowIndex - i - m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[1];
										else if(j == 2)
											i_arr0 = m_nDataShowIndex - i + m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[1];
									
										j_arr1 = i_arr0 - 1;

										if(i_arr0 < 0 || i_arr0 >= IchimokuKinkoData[j].Length)
											continue;
									
										if(IchimokuKinkoData[j][i_arr0] == 0)
											continue;								

										// When the show index lies past the series end, the y
										// values come from the tail of the array and the x values
										// keep what earlier iterations set.
										if (m_nDataShowIndex >= IchimokuKinkoData[j].Length && IchimokuKinkoData[j].Length - i - 1 - 1 >= 0)
										{
											l_1y = PriceToPos(IchimokuKinkoData[j][IchimokuKinkoData[j].Length - i - 1]) - 1;
											l_0y = PriceToPos(IchimokuKinkoData[j][IchimokuKinkoData[j].Length - i - 1 - 1]) - 1;
										}
										else
										{
											// Bar centre x, e.g. X 0, Width 600, bar width 10, i
											// 2: 600 - 20 - 5 - 5 - 1 = 569.
											l_1x = m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * i - (int)m_Parent.TechBarWidth / 2 - 5 - 1; 
											l_1y = PriceToPos(IchimokuKinkoData[j][i_arr0]) - 1;

											// When the previous value is missing or zero, the
											// segment collapses to a point, so a series starts
											// without a line from a false value.
											if (j_arr1 < 0 || j_arr1 >= IchimokuKinkoData[j].Length || IchimokuKinkoData[j][j_arr1] == 0)
											{
												l_0x =l_1x;
												l_0y =l_1y;
											}
											else
											{
												l_0x = m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * (i+1) -(int)m_Parent.TechBarWidth / 2 - 5 -1; 
												l_0y = PriceToPos(IchimokuKinkoData[j][j_arr1]) - 1;
											}
										}


										Pen pen = new Pen(ColorSettings.ColorTechLine[j]);
										if (j == 3 || j == 4)
											pen = new Pen(ColorSettings.ColorTechLine[j],1);
										
										g.DrawLine(pen
											,l_1x
											,l_1y
											,l_0x
											,l_0y);									

											Point p1 = new Point(l_1x
												,l_1y);
											// Only the current point is stored, which gives one
											// point per drawn bar for the cloud.
											pt[j].Add(p1);
									}
									catch (Exception ex)
									{
										Jalnotec.Common.EventLogs.WriteLine("DrawKLine() DrawIchimokuKinko i=" + i + "\n" + ex.ToString()) ;
										Jalnotec.Common.EventLogs.WriteLine(	TechLineControl.DebugHead + 
											"\ti=" + i.ToString()
											+ "\t m_nDataShowIndex=" + m_nDataShowIndex.ToString() 
											+ "\t(m_nDataShowIndex - i)=" + (m_nDataShowIndex - i)
											+ "\tIchimokuKinkoData[j].Length=" + IchimokuKinkoData[j].Length.ToString()  
											+ "\t (IchimokuKinkoData[j].Length - i - 1-1)=" + (IchimokuKinkoData[j].Length - i - 1-1)
											) ;
										// After any error the rest of this series is abandoned;
										// the other series still draw.
										break;
									}
								}
							}
							catch (Exception ex)
							{
								// A failure for one series is logged and the loop moves on to the
								// next series.
								Jalnotec.Common.EventLogs.WriteLine("DrawKLine() DrawIchimokuKinko Exception j = " + j + ex.ToString()) ;
							}
						}

						
						//雲
						ArrayList pz = new ArrayList();
						ArrayList pzz = new ArrayList();
						ArrayList pzzz = new ArrayList();

						Point tmpp1 = new Point();
						Point tmpp2 = new Point();
						Point tmpp3 = new Point();
						Point tmpp4 = new Point();
						Point pp1 = new Point();
						Point pp2 = new Point();

						SolidBrush sb1 =null;
						SolidBrush sb0 =null;

						SolidBrush sb_tmp_0_1 = null;
						SolidBrush sb_tmp_2_3 = null;

						int center_dst = 0;

						// Translucent fills are used: cyan (alpha 30) where series 3 lies above
						// series 4 on screen (smaller y), gray (alpha 50) otherwise.
						Color cl_01 = Color.FromArgb(30, Color.Cyan.R, Color.Cyan.G, Color.Cyan.B);
						Color cl_23 = Color.FromArgb(50, Color.Gray.R, Color.Gray.G, Color.Gray.B);

						sb_tmp_0_1 = new SolidBrush(cl_01);
						sb_tmp_2_3 = new SolidBrush(cl_23);

						pp1 = Point.Empty;
						pp2 = Point.Empty;

						int cloudIndex=0;
						// Walks pt[4] from its last (oldest) point to its first (newest). pt[3]
						// must hold at least as many points; otherwise the cast or index throws,
						// the catch at the end logs it, and the cloud stops there.
						for (cloudIndex = pt[4].Count-1 ; cloudIndex >= 0 ; cloudIndex--)
						{			
							tmpp1= (Point)pt[3][cloudIndex];
							tmpp3= (Point)pt[4][cloudIndex];
						
							// The oldest pair only seeds the previous points and the starting
							// colour.
							if (cloudIndex == pt[4].Count-1)
							{
								tmpp2 = tmpp1; 
								tmpp4= tmpp3; 
							
								if (tmpp1.Y < tmpp3.Y)
									sb1 = sb_tmp_0_1;
								else
									sb1 = sb_tmp_2_3;

								sb0 = sb1;

							}
							else
							{
								// Without a crossing, the quadrilateral between the two segments
								// is filled in the current colour. With a crossing, pp1 (equal to
								// pp2) approximates the crossing, and the part before it takes the
								// previous colour while the part after takes the current one.
								CrossDirect crs = isCross(tmpp2,tmpp1,tmpp4,tmpp3);
								switch(crs) {
								case CrossDirect.NoCross:
									pp1 = Point.Empty;
									pp2 = Point.Empty;
									break;
								case CrossDirect.Up:
									// The crossing is placed near the end with the smaller gap.
									// For example, a previous gap of 20 and a current gap of 6 put
									// it half a bar left of the current series 3 point and 3 px
									// above it.
									if(Math.Abs(tmpp2.Y-tmpp4.Y)>Math.Abs(tmpp1.Y-tmpp3.Y))
									{
										center_dst = Math.Abs(tmpp1.Y-tmpp3.Y)/2;
										pp1.X = tmpp1.X - (int)m_Parent.TechBarWidth/2;
										pp1.Y = tmpp1.Y - center_dst;
									}
									else
									{
										center_dst = Math.Abs(tmpp2.Y-tmpp4.Y)/2;
										pp1.X = tmpp4.X + (int)m_Parent.TechBarWidth/2;
										pp1.Y = tmpp4.Y - center_dst;
									}
									pp2 = pp1;
									break;

								case CrossDirect.Down:
									// Same choice as the upward case, but anchored on the series 4
									// current point or the series 3 previous point.
									if(Math.Abs(tmpp2.Y-tmpp4.Y)>Math.Abs(tmpp1.Y-tmpp3.Y))
									{
										center_dst = Math.Abs(tmpp1.Y-tmpp3.Y)/2;
										pp1.X = tmpp3.X - (int)m_Parent.TechBarWidth/2;
										pp1.Y = tmpp3.Y -center_dst;
									}
									else
									{
										center_dst = Math.Abs(tmpp2.Y-tmpp4.Y)/2;
										pp1.X = tmpp2.X + (int)m_Parent.TechBarWidth/2;
										pp1.Y = tmpp2.Y -center_dst;
									}
									pp2 = pp1;
									break;
								}

								if (tmpp1.Y < tmpp3.Y)
									sb1 = sb_tmp_0_1;
								else
									sb1 = sb_tmp_2_3;

								Pen p6 = new Pen(sb1,3);


								// Point.Empty marks no crossing in this segment.
								if (pp1 == Point.Empty)
								{
									pz.Clear();
									pz.Add(tmpp2);
									pz.Add(tmpp1);
									pz.Add(tmpp3);
									pz.Add(tmpp4);
									g.FillPolygon(sb1 , (Point[])pz.ToArray(typeof(Point)), System.Drawing.Drawing2D.FillMode.Winding);
								}
								else
								{
									pz.Clear();
									pz.Add(tmpp2);
									pz.Add(pp1);
									pz.Add(pp2);
									pz.Add(tmpp4);
									g.FillPolygon(sb0 , (Point[])pz.ToArray(typeof(Point)), System.Drawing.Drawing2D.FillMode.Winding);

									pz.Clear();
									pz.Add(pp1);
									pz.Add(tmpp1);
									pz.Add(tmpp3);
									pz.Add(pp2);
									g.FillPolygon(sb1 , (Point[])pz.ToArray(typeof(Point)), System.Drawing.Drawing2D.FillMode.Winding);
								}
							
								// The current points and colour become the previous ones for the
								// next segment.
								sb0 = sb1;
								tmpp2 = tmpp1;
								tmpp4= tmpp3;

							}
														
						}
						
					}
					catch (Exception ex)
					{
						Jalnotec.Common.EventLogs.WriteLine("DrawKLine() DrawIchimokuKinko Exception : " + ex.ToString()) ;
					}
				}

				// Bars are drawn from the newest at the right edge toward older bars on the left.
				for	(int i = 0; i < ShowDataRecord && (m_nDataShowIndex - i) >= 0; i++)
				{
					if((m_nDataShowIndex - i) < PowPoint.Count )
					{
						// The line-chart type joins each close to the previous close and stops at
						// index 0, which has no earlier close; continue skips the candle drawing.
						if ((int)m_Parent.m_TechLineBar == (int)BarTypes.Sine) //時価線
						{
							if ((m_nDataShowIndex-i)<=0)
								break;
							int SinePos1 = PriceToPos(PowPoint[m_nDataShowIndex-i].close) - 1;
							int SinePos2 = PriceToPos(PowPoint[(m_nDataShowIndex-i)-1].close) - 1;

							g.DrawLine(new Pen(ColorSettings.ColorSineLine)
								,m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * i
									- m_Parent.TechBarWidth/2 - 5
								,SinePos1
								,m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth* (i + 1) 
									- m_Parent.TechBarWidth / 2 -5+ 1
								,SinePos2);
							continue;
						}
					

						// The colour comes from open versus close: up, down, or equal when they
						// match.
						Color clColor = ColorSettings.ColorPriceEqual;
						if (PowPoint[m_nDataShowIndex-i].open < PowPoint[m_nDataShowIndex-i].close)
							clColor = ColorSettings.ColorPriceUp;
						else if (PowPoint[m_nDataShowIndex-i].open > PowPoint[m_nDataShowIndex-i].close)
							clColor = ColorSettings.ColorPriceDown;
					

						// The high-low line sits at the bar centre, e.g. bar width 10 and i 0:
						// right edge - 5 - 6.
						int nLine1 = PriceToPos(PowPoint[m_nDataShowIndex-i].high) - 1;
						int nLine2 = PriceToPos(PowPoint[m_nDataShowIndex-i].low) - 1;

						Pen pen1 = new Pen(clColor);

						g.DrawLine(pen1
							,m_rectWave.X + m_rectWave.Width - (int)(m_Parent.TechBarWidth * (i+0.5))-6
							,nLine1
							,m_rectWave.X + m_rectWave.Width - (int)(m_Parent.TechBarWidth * (i+0.5))-6
							,nLine2);

						// Bar-chart mode draws an open tick left of the centre line and a close
						// tick right of it.
						if ((int)m_Parent.m_TechLineBar == (int)BarTypes.BarChart)
						{
							int BarChartPos1 = PriceToPos(PowPoint[m_nDataShowIndex-i].open) - 1;
							int BarChartPos2 = PriceToPos(PowPoint[m_nDataShowIndex-i].close) - 1;
						
							g.DrawLine(pen1, m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * (i + 1) - 5, BarChartPos1, m_rectWave.X + m_rectWave.Width - (int)(m_Parent.TechBarWidth * (i + 0.5)) - 1 - 5, BarChartPos1);
							g.DrawLine(pen1, m_rectWave.X + m_rectWave.Width - (int)(m_Parent.TechBarWidth * (i + 0.5)) - 5, BarChartPos2, m_rectWave.X + m_rectWave.Width - (m_Parent.TechBarWidth * i + 1) - 5, BarChartPos2);
						}

						else
						{
							// The candle body runs from the higher of open and close down to the
							// lower. The +2 height keeps a body visible when open equals close,
							// and width -1 leaves a 1 px gap between bars.
							int TechBarPos1;
							int TechBarPos2;

							if (PowPoint[m_nDataShowIndex-i].open < PowPoint[m_nDataShowIndex-i].close)
							{
								TechBarPos1 = PriceToPos(PowPoint[m_nDataShowIndex-i].close) - 1;
								TechBarPos2 = PriceToPos(PowPoint[m_nDataShowIndex-i].open) - 1;
							}
							else
							{
								TechBarPos1 = PriceToPos(PowPoint[m_nDataShowIndex-i].open) - 1;
								TechBarPos2 =PriceToPos(PowPoint[m_nDataShowIndex-i].close) - 1;
							}
							g.FillRectangle(new SolidBrush(clColor),
								m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * (i + 1) - 5
								,TechBarPos1
								,m_Parent.TechBarWidth-1
								,TechBarPos2-TechBarPos1+2);
						}
					}
				}//for

				//均価線の描画
				for (int i = 0; AvgLineDraw && i < m_Parent.techLineParameter.m_TechLineParameterAvgPrice.Length ; i++)
				{
					{
						// An average line is drawn only when its period is nonzero and its array
						// holds at least one full period.
						if (m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] != 0 && data[i] != null && data[i].Length >= m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i])
						{

							// Each step joins a bar to the bar before it, so the loop stops before
							// index 0.
							for	(int cnt = 0; cnt < ShowDataRecord && (m_nDataShowIndex - cnt) > 0; cnt++)
							{
								try
								{
									// Bars before index period-1 have no average, and older bars
									// have none either, so the loop breaks. For example, period 5
									// draws down to the segment from 5 to 4.
									if(m_nDataShowIndex - cnt > m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] - 1)
									{
										int nLine1, nLine2;
										// Same tail fallback as the Ichimoku lines when the show
										// index lies past the array end.
										if (m_nDataShowIndex >= data[i].Length && data[i].Length - cnt - 1 - 1>=0)
										{
											nLine1 =PriceToPos(data[i][data[i].Length - cnt - 1]) - 1;
											nLine2 = PriceToPos(data[i][data[i].Length - cnt - 1-1]) - 1; 
										}
										else
										{                              
											nLine1 =PriceToPos(data[i][m_nDataShowIndex - cnt]) - 1;
											nLine2 = PriceToPos(data[i][(m_nDataShowIndex - cnt - 1)]) - 1;
										}

										g.DrawLine(new Pen(ColorSettings.ColorTechLine[i])
											,m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * cnt - (int)m_Parent.TechBarWidth / 2 - 5-1
											,nLine1
											,m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * (cnt + 1) - (int)m_Parent.TechBarWidth / 2 - 5
											,nLine2);


										// Marks with "v" the bar whose index is Count - period,
										// the first bar of the newest average window. For example,
										// with 200 bars and period 25 that is index 175.
										if(PowPoint.Count - (m_nDataShowIndex - cnt) == 
											m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i])
										{
											// The marker is centred on the bar using the measured
											// glyph width and placed near the top of the rect.
											int c_xxxLen = (int)g.MeasureString("v",TechLineControl.TextFont).Width;

											int c_xxxHei = (int)TechLineControl.TextFont.GetHeight();
									
											g.DrawString("v",TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorTechLine[i]),
												m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * cnt - (int)m_Parent.TechBarWidth / 2 - 7 - c_xxxLen /2,
												m_rectWave.Y + c_xxxHei -4 - TechLineControl.TextFont.GetHeight());

										}
							
									}
									else break;
								}
								catch (Exception ex)
								{
									Jalnotec.Common.EventLogs.WriteLine("畫均價線出現錯誤" + ex.ToString()) ;
									Jalnotec.Common.EventLogs.WriteLine(	TechLineControl.DebugHead + 
										"\ti=" + cnt.ToString()
										+ "\t m_nDataShowIndex=" + m_nDataShowIndex.ToString() 
										+ "\t(m_nDataShowIndex - i)=" + (m_nDataShowIndex - cnt)
										+ "\tdata[j].Length=" + data[i].Length.ToString()  
										+ "\t (data[j].Length - i - 1-1)=" + (data[i].Length - cnt - 1-1)
										) ;
									// After an error this average line stops, and the other lines
									// still draw.
									break;
								}
							}
						}

						
					}
				}
			
				try
				{
					for (int i = 0; BollingerBandsDraw && i < m_Parent.techLineParameter.m_TechLineParameterBollingerBands.Length ; i++)
					{
						{
							if (m_Parent.techLineParameter.m_TechLineParameterBollingerBands[i] != 0 && BollingerBandsData[i] != null && BollingerBandsData[i].Length >= m_Parent.techLineParameter.m_TechLineParameterBollingerBands[i])
							{
								Pen p;
								// Lines are 2 px thick once bars are wider than 10 px.
								if (m_Parent.TechBarWidth <= 10)
								{
									p = new Pen(ColorSettings.ColorTechLine[i],1);
								}
								else
								{
									p = new Pen(ColorSettings.ColorTechLine[i],2);
								}
								for	(int cnt = 0; cnt < ShowDataRecord && (m_nDataShowIndex - cnt) > 0; cnt++)
								{
									try
									{
										// Same period rule as the averages: bars too early for a
										// full period end the line.
										if(m_nDataShowIndex - cnt > m_Parent.techLineParameter.m_TechLineParameterBollingerBands[i] - 1)
									{                            
										// t reads from the array tail when the show index lies
										// past the array end; otherwise it is the bar index. A
										// zero at t or t-1 skips only that segment.
										int t = BollingerBandsData[i].Length - cnt - 1;
										if (m_nDataShowIndex < BollingerBandsData[i].Length || t-1<0)
											t = m_nDataShowIndex - cnt;
										if(BollingerBandsData[i][t] == 0)
											continue;						
										if(BollingerBandsData[i][t - 1] == 0)
											continue;

										int nLine1 =PriceToPos(BollingerBandsData[i][t]) - 1;
										int nLine2 = PriceToPos(BollingerBandsData[i][t - 1]) - 1; 
															
										// Segment x values are bar centres: right edge minus cnt
										// bar widths minus half a width.
										int x1 = m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * cnt - (int)m_Parent.TechBarWidth / 2;
										int x2 = m_rectWave.X + m_rectWave.Width - m_Parent.TechBarWidth * (cnt + 1) - (int)m_Parent.TechBarWidth / 2;

										g.DrawLine(p, x1, nLine1, x2, nLine2);


									}
									else break;

									}
									catch (Exception ex)
									{
										// A failure ends this band's line but not the other bands.
										Jalnotec.Common.EventLogs.WriteLine("畫BollingerBands for 出現錯誤" + ex.ToString()) ;
										break;
									}

								}	//for
							}
						}
					}
				}
				catch (Exception ex)
				{
					// A failure outside a band's line loop is logged and ends the Bollinger
					// drawing.
					Jalnotec.Common.EventLogs.WriteLine("畫BollingerBands出現錯誤:" + ex.ToString()) ;
				}
			}
			catch (Exception ex) 
			{
				// Any other failure in the whole method is written to the error log.
				Jalnotec.Common.EventLogs.WriteErrorLog("DrawKLine() Exception : " + ex.ToString()) ;
			}
		}
	}
}
