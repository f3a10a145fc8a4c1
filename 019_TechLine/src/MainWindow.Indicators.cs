/*
 * Builds indicator series over the PowPoint bar list: moving averages, a five-line Ichimoku set
 * and Bollinger bands. It also handles the mouse for the chart: hit-testing drawn lines, tracking
 * the crosshair bar index, and building new drawn lines over several clicks. Each compute method
 * rebuilds its arrays when the bar count, PowPoint.UpdateTime or m_bCommodityChanged says so.
 * Otherwise it recalculates only the newest bar, and only while the view is on that bar. Every
 * compute method clears m_bCommodityChanged at its end, so a method run later sees the flag
 * already cleared. It then detects a rebuild only through its own update-time field and the length
 * check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Collections;

namespace TechLine
{
	//	主绘制窗口
	public partial class MainWindow
	{
		#region 计算数据
		/// <summary>
		/// Keeps one series per entry of the period array; data[i] belongs to period i. Periods
		/// that are 0, or longer than the number of bars, leave their series untouched.
		/// </summary>
		private void ComputeAvgPrice()
		{
			for (int i = 0; i<m_Parent.techLineParameter.m_TechLineParameterAvgPrice.Length ;i++)
			{
				if((m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] != 0) && (PowPoint.Count >= m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i]))
				{
					float num=0;
					// Full rebuild path: a missing or wrong-sized array, a new update time or a
					// commodity change throws away the cached series.
					if(data[i] == null || (data[i].Length != PowPoint.Count) || (avg_UpdateTime != PowPoint.UpdateTime)|| m_bCommodityChanged)
					{
						data[i]=new float[PowPoint.Count];
						// Running-sum average: each bar is added to num, and once j reaches N-1
						// the average is stored. The oldest bar of the window (j-N+1) is then
						// subtracted, so num holds the newest N-1 bars for the next step. Example
						// with N=3 and closes 10,11,12,13: num reaches 33 at j=2, storing 11 and
						// dropping to 23; j=3 gives 36 and stores 12. Entries before N-1 stay 0.
						for(int j=0; j<data[i].Length; j++)
						{
							// AveLineRefType picks the price field: 1 open, 2 high, 3 low, and
							// anything else (4, or the 0 that the click handler can set) uses
							// close.
							switch(this.AveLineRefType)
							{
								case 1:num+=PowPoint[j].open;
									break;
								case 2:num+=PowPoint[j].high;
									break;
								case 3:num+=PowPoint[j].low;
									break;
								default:
								case 4:num+=PowPoint[j].close;
									break;
							}
							if(j>=m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] - 1)
							{
								data[i][j]=num/m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i];
								switch(this.AveLineRefType)
								{
									case 1:num-=PowPoint[j - m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] + 1].open;
										break;
									case 2:num-=PowPoint[j - m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] + 1].high;
										break;
									case 3:num-=PowPoint[j - m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] + 1].low;
										break;
									case 4:
									default:num-=PowPoint[j - m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i] + 1].close;
										break;
								}

							}
						}
					}
					else
						if(m_nDataShowIndex >= (PowPoint.Count-1))
					{
						// Tail path: only when the newest bar is on screen, the last N bars are
						// summed from scratch and only the final entry is overwritten. Earlier
						// entries keep their cached values.
						for(int j=0; j<m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i]; j++)
						{
							switch(this.AveLineRefType)
							{
								case 1:num+=PowPoint[PowPoint.Count - 1 - j].open;
									break;
								case 2:num+=PowPoint[PowPoint.Count - 1 - j].high;
									break;
								case 3:num+=PowPoint[PowPoint.Count - 1 - j].low;
									break;
								case 4:
								default:num+=PowPoint[PowPoint.Count - 1 - j].close;
									break;
							}
						}
						data[i][PowPoint.Count-1]=num/m_Parent.techLineParameter.m_TechLineParameterAvgPrice[i];
					}
				}
			}
			// Stamping the update time makes the next call take the tail path unless the bar count
			// or data changes.
			avg_UpdateTime = PowPoint.UpdateTime;
			m_bCommodityChanged = false;
		}

		/// <summary>
		/// 一目均衡
		/// </summary>
		private void ComputeIchimokuKinko()
		{
			float max;
			float min ;
			int index; 
			int ComputeCnt = 0;
			int LastDataCnt = 0;
			// reComputeCnt and lastComputeCnt count how often the full and tail paths are chosen;
			// str collects the same figures.
			ComputeCnt = PowPoint.Count;
			if(IchimokuKinkoData[0] != null)
				LastDataCnt = IchimokuKinkoData[0].Length;
			string str = ComputeCnt +","+ (ComputeCnt-LastDataCnt) +","+ (IchimokuKinkoData[0] == null) +
				","+ (IchimokuKinkoHyo_UpdateTime!=PowPoint.UpdateTime) + "," + m_bCommodityChanged;
			if(IchimokuKinkoData[0] == null || (IchimokuKinkoData[0].Length != PowPoint.Count) || IchimokuKinkoHyo_UpdateTime!=PowPoint.UpdateTime || m_bCommodityChanged)
				reComputeCnt ++;
			else
				lastComputeCnt ++;
			str +="\t," + reComputeCnt +"," + lastComputeCnt;
			// Five series, indexed as the labels below describe. Series 0 and 1 depend on their
			// own period parameter, series 4 on parameter 2. Series 2 uses parameter 1 only as a
			// cut-off, and series 3 is derived from series 0 and 1. The loop order matters because
			// series 3 and the array lengths read series 0.
			for(int i=0; i<5; i++)
			{
				try{
					// A period of 0 or too few bars skips series 0 or 1, leaving any previous
					// array in place.
					if(i == 0 || i == 1)
						if(m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[i] == 0 ||
							PowPoint.Count < m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[i])
						continue;

					if(i == 4)
						if(m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2] == 0 ||
							PowPoint.Count < m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2])
						continue;

					if(IchimokuKinkoData[i] == null || (IchimokuKinkoData[i].Length != PowPoint.Count)
						||IchimokuKinkoHyo_UpdateTime!=PowPoint.UpdateTime || m_bCommodityChanged)
					{
						// Only series 0 is sized from the bar count. The others copy its length,
						// so they get an empty array when series 0 is still null because its
						// parameter is 0.
						int Length = 0;
						if(i == 0)
							Length = PowPoint.Count;
						else if(IchimokuKinkoData[0] != null)
							Length = IchimokuKinkoData[0].Length;
						IchimokuKinkoData[i] = new float[Length];
						// i==0 天轴
						// i==1 地轴
						//	i==2 延滞线
						// i==3 基准线       
						//	i==4 雲

						// i 代表tech line的类别
						// j timeaxis index
						max = -100000000;
						min = 100000000;

						for(int j=0; j<IchimokuKinkoData[i].Length ; j++)
						{
							// k is declared outside the try so the catch block can log how far the
							// window loop got.
							int k = 0;
							try{
							// Series 2 copies the close of the same bar, but leaves 0 for bars
							// whose index is below parameter 1.
							if(i == 2)
							{
								index = j;
								if(index >= IchimokuKinkoData[i].Length)
									continue;
								float tmp = 0;
								if(index < m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[1])
									tmp = 0;
								else
									tmp = PowPoint[index].close;
								IchimokuKinkoData[i][j] = tmp;
							}
							else if(i == 0 || i == 1)
							{
								// Bars without a full window stay 0. From then on the value is the
								// midpoint of the highest high and lowest low over the last N
								// bars. Example with N=3, highs 10,12,11 and lows 8,9,7: (12+7)/2
								// = 9.5.
								if(j < m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[i] - 1)
									continue;
								max = - Int32.MaxValue;
								min =  Int32.MaxValue;
								for(k=0 ; k<m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[i] ; k++)
								{
									if(PowPoint[j - k] == null)
										Jalnotec.Common.EventLogs.WriteErrorLog(" i==0 || i==1   (PowPoint[j - k] == null)  j - k="+ (j-k) + "\tPowPoint.Count="+ PowPoint.Count + "\tIchimokuKinkoData["+i +"].Length="+IchimokuKinkoData[i].Length);
									if(max < PowPoint[j - k].high) max = PowPoint[j - k].high;
									if(min > PowPoint[j - k].low) min = PowPoint[j - k].low;
								}
								index = j;
								if(index < 0 || index >= IchimokuKinkoData[i].Length)
									continue;
								IchimokuKinkoData[i][index] = (max + min)/2;
							}
							else if(i == 3)
							{
								index = j;
								if(index < 0 || index >= IchimokuKinkoData[i].Length)
									continue;
								if(IchimokuKinkoData[0] == null || IchimokuKinkoData[1] == null ||
									j >= IchimokuKinkoData[0].Length || j >= IchimokuKinkoData[1].Length)
									continue;
								float max2 = IchimokuKinkoData[0][j];
								float min2 = IchimokuKinkoData[1][j];
								// A zero in series 0 or 1 means that bar has no value yet, so
								// series 3 also stays 0 there rather than averaging with zero.
								if(max2 == 0 || min2 == 0) continue;
								IchimokuKinkoData[i][index] = (max2 + min2)/2;
							}
							else if(i == 4)
							{
								// Series 4 uses the same high/low midpoint as series 0 and 1, but
								// over the period in parameter 2.
								if(j < m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2] - 1)
									continue;
								max = -Int32.MaxValue;
								min = Int32.MaxValue;
								for(k=0 ; k<m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2] ; k++)
								{
									if(PowPoint[j - k] == null)
										Jalnotec.Common.EventLogs.WriteErrorLog(" i==4  (PowPoint[j - k] == null)  j - k="+ (j-k) + "\tPowPoint.Count="+ PowPoint.Count + "\tIchimokuKinkoData["+i +"].Length="+IchimokuKinkoData[i].Length);
									if(max < PowPoint[j - k].high) max = PowPoint[j - k].high;
									if(min > PowPoint[j - k].low) min = PowPoint[j - k].low;
								}
								index = j;
								if(index < 0 || index >= IchimokuKinkoData[i].Length)
									continue;
								IchimokuKinkoData[i][index] = (max+min)/2;
							}
							}catch(Exception e)
							{
								// Errors inside one bar are counted and logged, and the loop moves
								// on to the next bar, leaving that entry at 0.
								reExceptionCnt ++;
								Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception \t i= " + i.ToString() + ",j=" + j.ToString() + "\t" + e.ToString());
								try{
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \t =" + k.ToString()+ "\tj-k="+ (j-k));
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \t =" + k.ToString()+ "\tj-k="+ (j-k) + "\tPowPoint.Count=" + PowPoint.Count.ToString());
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \tm_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[1]="+ m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[1]);
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \tm_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2]="+ m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2]);
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \tmax="+ max);
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \tmin="+ min);
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \tPowPoint[j - k].close=\t"+  PowPoint[j - k].close);
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \tPowPoint[j].close =\t"+  PowPoint[j].close);
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \tm_dataListRealtimeHandled.Count = \t"+  PowPoint.m_dataListRealtimeHandled_public.Count);
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception  \tm_dataListHistoryHandled.Count  = \t"+  PowPoint.m_dataListHistoryHandled_public.Count);
								}catch(Exception e2)
								{
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() recompute Exception 2 \t k=" + k.ToString()+ "\tj-k="+ (j-k) + "\n"+ e2.ToString());
								}
							}
						}
					}
					else
						if(m_nDataShowIndex >= (PowPoint.Count-1))
					{
						// Tail path for the newest bar only; each series repeats its full-path
						// rule for index Count-1.
						if(i == 2)
						{
							index = PowPoint.Count - 1;
							if(index < 0) continue;
							IchimokuKinkoData[i][index] = PowPoint[PowPoint.Count - 1].close;
						}
						else if(i == 3)
						{
							index = PowPoint.Count - 1;
							if(index < 0 || index >= PowPoint.Count)
								continue;
							// Series 0 and 1 were refreshed earlier in this same loop, so this
							// average uses their newest values.
							float max2 = IchimokuKinkoData[0][index];
							float min2 = IchimokuKinkoData[1][index];
							if(max2 == 0 || min2 == 0) continue;
							IchimokuKinkoData[i][index] = (max2 + min2)/2;
						}
						else if(i == 0 || i == 1 || i == 4)
						{
							max = -Int32.MaxValue;
							min = Int32.MaxValue;
							int loopCnt=0;
							if(i == 0 || i == 1)
								loopCnt = m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[i];
							else if(i == 4)
								loopCnt = m_Parent.techLineParameter.m_TechLineParameterIchimokuKinko[2];
							// Walks back from the newest bar (index Count-1-k) across the period
							// window to find the highest high and lowest low.
							for(int k=0 ; k<loopCnt ; k++)
							{
								try{
									index = PowPoint.Count - k - 1;
									if(PowPoint[index] == null)
										Jalnotec.Common.EventLogs.WriteErrorLog(" (PowPoint[index].close == null)  index="+ index + "\tPowPoint.Count="+ PowPoint.Count );
									if(max < PowPoint[index].high) max = PowPoint[index].high;
									if(min > PowPoint[index].low) min = PowPoint[index].low;
								}catch(Exception e)
								{
									lastExceptionCnt ++;
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() compute last Exception \t i= " + i.ToString() + ",j=" + k.ToString() + "\t" + e.ToString());
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() compute last Exception  \tm_dataListRealtimeHandled.Count = \t"+  PowPoint.m_dataListRealtimeHandled_public.Count);
									Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() compute last Exception  \tm_dataListHistoryHandled.Count  = \t"+  PowPoint.m_dataListHistoryHandled_public.Count);
								}
							}
							if(i == 0 || i == 1)
							{
								index = PowPoint.Count - 1;
								if(index < 0 || index >= PowPoint.Count)
									continue;
								IchimokuKinkoData[i][index] = (max + min)/2;
							}
							else if(i == 4)
							{
								index = PowPoint.Count - 1;
								if(index < 0 || index >= PowPoint.Count)
									continue;
								IchimokuKinkoData[i][index] = (max + min)/2;
							}
						}
					}
				}catch(Exception e)
				{
					ExceptionCnt ++;
					Jalnotec.Common.EventLogs.WriteLine("ComputeIchimokuKinko() Exception \t i= " + i.ToString() +  e.ToString());
				}
			}
			// Stamped after all five series so the next call can take the tail path.
			IchimokuKinkoHyo_UpdateTime = PowPoint.UpdateTime;
			m_bCommodityChanged=false;
		}

		/// <summary>
		/// 布林带
		/// </summary>
		private void ComputeBollingerBands()
		{
			try{
				// Parameter 0 is the window length N; parameters 1 and 2 are the multipliers for
				// the upper and lower bands. With N of 0, or fewer bars than N, the method returns
				// before stamping the update time.
				int N = m_Parent.techLineParameter.m_TechLineParameterBollingerBands[0];
				if(N == 0 || (PowPoint.Count < N))
					return;
	
				float sum=0;
				float Mean=0;
				float dif = 0;
				float dif2 = 0;
				float sum2 = 0;
				// Like the other indicators, a changed count or update time forces a full rebuild;
				// otherwise only the last entry is refreshed.
				if(BollingerBandsData == null || BollingerBandsData[0] == null ||
					(BollingerBandsData[0].Length != PowPoint.Count) || BollingerBands_UpdateTime != PowPoint.UpdateTime || m_bCommodityChanged)
				{
					// Index 0 holds the moving average, 1 the upper band and 2 the lower band;
					// entries before N-1 stay 0.
					BollingerBandsData[0]=new float[PowPoint.Count];
					BollingerBandsData[1]=new float[PowPoint.Count];
					BollingerBandsData[2]=new float[PowPoint.Count];
					sum=0;
					// Same running-sum moving average as ComputeAvgPrice, always over closes.
					for(int i=0; i< BollingerBandsData[0].Length; i++)
					{
						sum+=PowPoint[i].close;
						if(i>=N - 1)
						{
							BollingerBandsData[0][i] = sum/N;
							sum-= (float)PowPoint[i-N+1].close;
						}
					}

					// For each full window, the population standard deviation is the square root
					// of the mean squared deviation from that window's average, dividing by N.
					// Example with N=3 and closes 10,11,12: mean 11, squared deviations 1,0,1,
					// variance 2/3, SD about 0.816. A multiplier of 2 gives bands near 12.63 and
					// 9.37.
					for(int i=N-1; i<BollingerBandsData[0].Length ; i++)
					{
						Mean = BollingerBandsData[0][i];
						sum2 = 0;
						sum = 0;
						for(int j=0;j<N;j++)
						{
							int index = i + (- N + 1) + j;
							try{
								UnitStruct data = PowPoint[index];
								dif = data.close - Mean;
							}
							catch(Exception e)
							{
								Jalnotec.Common.EventLogs.WriteLine("exception 1 : " + index +"\t"+ PowPoint.Count +"\t"+ PowPoint.m_dataListHistoryHandled_public.Count+"\t"+ PowPoint.m_dataListRealtimeHandled_public.Count+"\t"+e.ToString());
								try{
									dif = PowPoint[index].close - Mean;
								}
								catch(Exception e2)
								{
									Jalnotec.Common.EventLogs.WriteLine("exception 2 : " + index +"\t"+ PowPoint.Count +"\t"+e2.ToString());
								}
							}
							dif2 = (float)Math.Pow(dif, 2);
							sum2 += dif2;
						}
						sum = sum2/N;
						float SD = (float)Math.Sqrt(sum);
						BollingerBandsData[1][i] = Mean + m_Parent.techLineParameter.m_TechLineParameterBollingerBands[1] * SD;	//upper band
						BollingerBandsData[2][i] = Mean - m_Parent.techLineParameter.m_TechLineParameterBollingerBands[2] * SD;	//lower band

					}
				}

				else
					if(m_nDataShowIndex >= (PowPoint.Count-1))
				{
					// Tail path: recomputes the mean and SD for the last N bars only and
					// overwrites the final entry of all three arrays.
					sum=0;
					for(int i=0; i<m_Parent.techLineParameter.m_TechLineParameterBollingerBands[0]; i++)
					{
						{
							sum+=PowPoint[PowPoint.Count - 1 - i].close;
						}
					}
					BollingerBandsData[0][PowPoint.Count-1]=sum/m_Parent.techLineParameter.m_TechLineParameterBollingerBands[0];
					Mean = BollingerBandsData[0][PowPoint.Count-1];
					sum2 = 0;
					sum = 0;
					for(int j=0;j<N;j++)
					{
						int index = PowPoint.Count - 1 + (- N + 1) + j;
						{
							dif = PowPoint[index].close - Mean;
							dif2 = (float)Math.Pow(dif, 2);
							sum2 += dif2;
						}
					}
					sum = sum2/N;
					float SD = (float)Math.Sqrt(sum);
					BollingerBandsData[1][PowPoint.Count - 1] = Mean + m_Parent.techLineParameter.m_TechLineParameterBollingerBands[1] * SD;	//upper band
					BollingerBandsData[2][PowPoint.Count - 1] = Mean - m_Parent.techLineParameter.m_TechLineParameterBollingerBands[2] * SD;	//lower band

				}
				BollingerBands_UpdateTime = PowPoint.UpdateTime;
				m_bCommodityChanged = false;
			}catch(Exception e)
			{
				Jalnotec.Common.EventLogs.WriteLine("ComputeBollingerBands() Exception : " + e.ToString());
			}
		}
		#endregion
		
		// 判断是否选择技术线
		private bool TechLineSelected(int X,int Y)
		{
			// Without the Moving flag, hit-testing also updates each line's Selected state.
			return  TechLineSelected(X,Y,false);
		}
		
		// 判断是否选择技术线
		private bool TechLineSelected(int X,int Y, bool Moving)
		{
			// Lines are tested newest-first, since the list is walked from the end. The first hit
			// sets ret and stops further tests, but the loop keeps running so that, unless Moving,
			// every other line gets deselected.
			int X1,Y1,X2,Y2;
			double A,B,C,len;
			bool ret = false;

			ArrayList list = this.GetTechList();

			for (int i=list.Count - 1 ;i >=0;i--)
			{
				LPoint pt = (LPoint)list[i];
				if (!Moving)
					pt.Selected = false;	// 取消以前的选择

				if (!ret)
				{
					// Each endpoint's stored time is turned into a bar index with SeekByDateTime.
					// The x position is measured back from m_nDataShowIndex. The stored price is
					// multiplied by that bar's Rate before conversion to a y pixel, which undoes
					// the division done when the line was drawn.
					X2 = IndexToPosXfromR(m_nDataShowIndex - PowPoint.SeekByDateTime(pt.StartTime));
					Y2 = PriceToPos((float)(pt.StartPrice * PowPoint.Rate(PowPoint.SeekByDateTime(pt.StartTime)))) - 1;
					X1 = IndexToPosXfromR(m_nDataShowIndex - PowPoint.SeekByDateTime(pt.EndTime));
					Y1 = PriceToPos((float)(pt.EndPrice * PowPoint.Rate(PowPoint.SeekByDateTime(pt.EndTime)))) - 1;
				
					if (pt.Type == LPoint.LineTypes.Horizontal )
					{	//水平线
						// A horizontal line is hit within 3 pixels vertically, anywhere across the
						// chart.
						if (Math.Abs(Y2 - Y) < 3)
						{
							if (!Moving)
								pt.Selected = true;
							ret = true;
						}
					}
					else
						if (pt.Type == LPoint.LineTypes.FreeLine || pt.Type == LPoint.LineTypes.PricedLine)
					{	//线
						// Perpendicular distance from (X,Y) to the infinite line through both
						// endpoints, |A*X+B*Y+C|/sqrt(A²+B²). Example with ends (0,0) and (10,0):
						// A=0, B=10, C=0, and the point (5,2) gives 20/10 = 2, a hit. If both ends
						// map to the same pixel, A and B are 0, the result is NaN or infinity, and
						// there is no hit.
						A = (Y2 - Y1);
						B = (X1 - X2);
						C = Y2 * (X2 - X1) - X2 * (Y2 - Y1);
						len = Math.Abs((A * X + B * Y + C)  / Math.Pow(Math.Pow(A,2) + Math.Pow(B,2),0.5));
						if (len < 3)
						{
							if (!Moving)
								pt.Selected = true;
							ret = true;
						}
					}
					else
						if (pt.Type == LPoint.LineTypes.Rail || pt.Type == LPoint.LineTypes.GoldenSection || 
						pt.Type == LPoint.LineTypes.GoldenWave || pt.Type == LPoint.LineTypes.GoldenArc)
					{
						// These shapes are only tested inside the box spanned by their two
						// endpoints. The +1 keeps the box non-empty for purely vertical or
						// horizontal pairs, then the same 3-pixel distance rule applies.
						Rectangle rect = new Rectangle(Math.Min(X2,X1),Math.Min(Y2,Y1),Math.Abs(X1-X2) + 1,Math.Abs(Y1 - Y2) + 1);
				
						if (rect.Contains(X,Y))
						{
							A = (Y2 - Y1);
							B = (X1 - X2);
							C = Y2 * (X2 - X1) - X2 * (Y2 - Y1);
							len = Math.Abs((A * X + B * Y + C)  / Math.Pow(Math.Pow(A,2) + Math.Pow(B,2),0.5));
							if (len < 3)
							{
								if (!Moving)
									pt.Selected = true;
								ret = true;
							}
						}
					}
				}
			}
			return ret;
		}

		#region 鼠标事件
		public bool OnMouseMove(int X,int Y)
		{
			// m_bWindowActive stays true only while the pointer is over the wave area.
			m_bWindowActive = false;

			if (!m_rectMain.Contains(X,Y))
			{
				// A locked crosshair keeps its bar index when the pointer wanders; otherwise the
				// index is cleared and recomputed below.
				if (!m_bMouseLocked)
					nCurrentDataIndex = -1;

				return false;
			}

			if (!m_bMouseLocked)
				nCurrentDataIndex = -1;

			if (m_rectLogo.Contains(X,Y) && p != null)
			{
				this.m_Parent.Cursor = System.Windows.Forms.Cursors.Hand;
			}
			else
			if (m_rectTimeType.Contains(X,Y))
			{
				this.m_Parent.Cursor = System.Windows.Forms.Cursors.Hand;
			}
			else
			if (m_rectAveLineRefTypeInfo.Contains(X,Y))
			{
				this.m_Parent.Cursor = System.Windows.Forms.Cursors.Hand;
			}
			else
				if (m_rectWave.Contains(X,Y))
			{
				m_bWindowActive = true;
				if (!m_bMouseLocked)
				{
					MouseX = X;
					MouseY = Y;
					// Converts the pixel distance from the right edge of the wave area, less 8
					// pixels, into a count of bars back from m_nDataShowIndex. It is clamped to
					// the visible records. Example: area X=0, width 500, pointer at 400 and bar
					// width 6 gives floor(92/6) = 15 bars back.
					int nStep =(int)Math.Floor((float) (m_rectWave.X + m_rectWave.Width - X - 8) / this.m_Parent.TechBarWidth);
					if(nStep>ShowDataRecord-1) nStep=ShowDataRecord-1;
					if(nStep<0) nStep=0;
					nCurrentDataIndex =m_nDataShowIndex - nStep;
				}
				// The hand cursor appears while a drawing mode is active or the pointer is over an
				// existing line. Moving mode keeps the hover test from changing selection.
				if (m_TechMode != LPoint.LineTypes.None || TechLineSelected(X,Y,true))
					this.m_Parent.Cursor = System.Windows.Forms.Cursors.Hand;
				else
					this.m_Parent.Cursor = System.Windows.Forms.Cursors.Arrow;
			}
			else
				this.m_Parent.Cursor = System.Windows.Forms.Cursors.Default;

			return true;
		}

		public bool OnMouseClick(MouseEventArgs e)
		{
			if (!m_rectMain.Contains(e.X,e.Y))
				return false;

			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				if (m_rectLogo.Contains(e.X,e.Y))
				{
					if(p != null)
					{
						p();
						return true;
					}
				}
				else
				if (m_rectTimeType.Contains(e.X,e.Y))
				{
					this.m_Parent.popupMenuTimeType.Show(this.m_Parent,new Point(e.X,e.Y));
					return true;
				}
				else
				if (m_rectAveLineRefTypeInfo.Contains(e.X,e.Y))
				{
					// Cycles 0,1,2,3 and back to 0; 0 falls into the close-price default in
					// ComputeAvgPrice.
					this.AveLineRefType = (this.AveLineRefType + 1)%4;
					// Nulling every cached average forces ComputeAvgPrice to rebuild them all with
					// the new price field.
					for (int i = 0; i < this.data.Length ; i++)
					{
						this.data[i] = null;
					}
					this.m_Parent.m_bMirrorModify=true;
					return true;
				}
				else
				if(OnMouseClickL(e.X,e.Y))
				{
					return true;
				}
				else
					m_bMouseLocked = false;
			}
			else if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				return OnMouseClickR(e.X,e.Y);
			}

			return false;
		}

		/// <summary>
		/// Turns clicks into drawn lines according to m_TechMode, keeping the line in progress in
		/// NowLPoint between clicks. It uses nCurrentDataIndex from the preceding OnMouseMove as
		/// the bar under the pointer, so that index must be a valid bar.
		/// </summary>
		private bool OnMouseClickL(int X,int Y)
		{	//	绘图模式
			bool ret = false;

			if (!m_rectWave.Contains(X,Y))
			{
				return false;
			}	
	
			ArrayList list = this.GetTechList();

			//自由线模式
			if (m_TechMode == LPoint.LineTypes.FreeLine)
			{	
			//自由線 ; 線段 
				// J8修改，对价格进行了复权处理

				float Price = (float)(PosToPrice(Y) * (1f/PowPoint.Rate(nCurrentDataIndex)));

				if (NowLPoint == null)
				{	// 设置起始点
					// The first click only records the start point; the line joins the list on the
					// second click.
					NowLPoint = new LPoint(m_TechMode  ,PowPoint[nCurrentDataIndex].DateTime,Price);
				}
				else
				{	//设置终止点
					NowLPoint.SetEndPoint(PowPoint[nCurrentDataIndex].DateTime,Price);

					list.Add(NowLPoint);
					// 制作完毕，恢复到无操作状态
					m_TechMode = LPoint.LineTypes.None;

					// Hit-testing an off-chart point is used here to deselect every existing line
					// before the new one is marked selected.
					TechLineSelected(-1,-1);	// 系统将自动调用选中命令

					// 实际上，调用此函数后，系统会将制作好的技术线设置为封闭状态
					NowLPoint.Selected = true;
					NowLPoint = null;
					ret = true;
				}
			}
			else
				//平行模式
				if (m_TechMode == LPoint.LineTypes.PricedLine)
			{	//平行線
				if (NowLPoint == null)
				{	// 设置起始点
					// Unlike the other modes, this one takes its price from MousePrice rather than
					// converting the click's Y position.
					NowLPoint = new LPoint(m_TechMode  ,PowPoint[nCurrentDataIndex].DateTime, MousePrice * (1f/PowPoint.Rate(nCurrentDataIndex)));
				}
				else
				{	//设置终止点
					NowLPoint.SetEndPoint(PowPoint[nCurrentDataIndex].DateTime,  MousePrice * (1f/PowPoint.Rate(nCurrentDataIndex)));
	
					list.Add(NowLPoint);
					// 制作完毕，恢复到无操作状态
					m_TechMode = LPoint.LineTypes.None;

					TechLineSelected(-1,-1);	// 系统将自动调用选中命令

					// 实际上，调用此函数后，系统会将制作好的技术线设置为封闭状态
					NowLPoint.Selected = true;
					NowLPoint = null;
					ret = true;
				}
			}
			else
				//水平模式
				if (m_TechMode == LPoint.LineTypes.Horizontal)
			{	
				//水平線
				float Price = (float)(PosToPrice(Y) * (1f/PowPoint.Rate(nCurrentDataIndex)));
				// A horizontal line is complete after one click, with both ends at the same bar
				// and price.
				NowLPoint = new  LPoint(m_TechMode,PowPoint[nCurrentDataIndex].DateTime,Price);
				NowLPoint.SetEndPoint(PowPoint[nCurrentDataIndex].DateTime,Price);
	
				list.Add(NowLPoint);
				// 制作完毕，恢复到无操作状态
				m_TechMode = LPoint.LineTypes.None;

				TechLineSelected(-1,-1);	// 系统将自动调用选中命令

				// 实际上，调用此函数后，系统会将制作好的技术线设置为封闭状态
				NowLPoint.Selected = true;
				NowLPoint = null;
				ret = true;
			}
			else
				//轨道线模式
				if (m_TechMode == LPoint.LineTypes.Rail || m_TechMode == LPoint.LineTypes.Rail2)
			{	//軌道線
				// Rails take three clicks: start, second point (mode becomes Rail2), then the
				// outer point.
				float Price = (float)(PosToPrice(Y) * (1f/PowPoint.Rate(nCurrentDataIndex)));
				if (NowLPoint == null)
				{	// 设置起始点
					NowLPoint = new LPoint(m_TechMode  ,PowPoint[nCurrentDataIndex].DateTime, Price);
				}
				else
				if (this.m_TechMode == LPoint.LineTypes.Rail)
				{	// 设置第二点位置
					// A second click on the same bar as the first abandons the rail instead of
					// adding a zero-width line.
					if (PowPoint.SeekByDateTime(NowLPoint.StartTime) != nCurrentDataIndex)
					{
						NowLPoint.SetEndPoint(PowPoint[nCurrentDataIndex].DateTime,Price);
	
						// The line joins the list now, and NowLPoint still refers to that same
						// object, so the third click updates the listed line in place.
						list.Add(NowLPoint);
						// 轨道线输入还没有完成
						m_TechMode = LPoint.LineTypes.Rail2;
						TechLineSelected(-1,-1);	// 系统将自动调用选中命令
						ret =true;
					}
					else
					{	// 放弃制作
						m_TechMode = LPoint.LineTypes.None;
						NowLPoint = null;
					}
				}
				else
				{	// 设置第三点位置（轨道外线）
					// Third click: sets the outer point and ends the rail. The line was already
					// deselected-then-added on the second click, so no further selection call is
					// made here.
					NowLPoint.SetOutPoint(PowPoint[nCurrentDataIndex].DateTime,Price);
					ret =true;
					m_TechMode = LPoint.LineTypes.None;
					NowLPoint = null;
				}
			}
			else
				//黃金分割線
				if (this.m_TechMode == LPoint.LineTypes.GoldenSection || this.m_TechMode == LPoint.LineTypes.GoldenWave || this.m_TechMode == LPoint.LineTypes.GoldenArc)
			{
				float Price = (float)(PosToPrice(Y) * (1f/PowPoint.Rate(nCurrentDataIndex)));

				if (NowLPoint == null)
				{	// 设置起始点
					NowLPoint = new LPoint(m_TechMode,PowPoint[nCurrentDataIndex].DateTime,Price);
				}
				else
				{	//设置终止点
					NowLPoint.SetEndPoint(PowPoint[nCurrentDataIndex].DateTime,Price);

					list.Add(NowLPoint);
					// 制作完毕，恢复到无操作状态
					m_TechMode = LPoint.LineTypes.None;

					TechLineSelected(-1,-1);	// 系统将自动调用选中命令

					// 实际上，调用此函数后，系统会将制作好的技术线设置为封闭状态
					NowLPoint.Selected = true;
					NowLPoint = null;
					ret = true;
				}
			}
			else
				//光标（十字线）模式
				if (m_TechMode == LPoint.LineTypes.None)
			{
					// With no drawing mode, clicking a line selects it. Clicking empty space
					// instead locks the crosshair at that bar, using the same step calculation as
					// OnMouseMove.
					if (!TechLineSelected(X,Y))
					{
						this.m_bMouseLocked = true;
						MouseX = X;
						MouseY = Y;
						int nStep =(int)Math.Floor((float) (m_rectWave.X + m_rectWave.Width - X - 8) / this.m_Parent.TechBarWidth);
						if(nStep>ShowDataRecord-1) nStep=ShowDataRecord-1;
						if(nStep<0) nStep=0;
						nCurrentDataIndex =m_nDataShowIndex - nStep;
					}
					ret = true;
			}

			// The parent is marked modified only when a click changed something. The method still
			// reports the click as handled in every case inside the wave area.
			if (ret)
				m_Parent.m_bMirrorModify=true;

			return true;
		}
		
		private bool OnMouseClickR(int X,int Y)
		{	//右键弹出菜单
			// Right clicks outside the wave area are left for the caller to handle.
			if (!m_rectWave.Contains(X,Y))
				return false;

			this.m_Parent.popupMenuK.Show(this.m_Parent,new Point(X,Y));
			return true;
		}
		
		#endregion
	}
}
