/*
 * Draws the cursor overlay on the chart's wave rectangle: an optional frame, a vertical line at
 * the current bar, a preview of the line tool being placed (chosen by m_TechMode), a horizontal
 * line snapped to the bar's open, high, low or close, and price and time labels. DrawAlt clips
 * drawing to the inside of m_rectWave for all of this, puts the clip back, then calls
 * DrawKLineInfo. While the scrollbar is pressed it also calls DrawMovingArea, which draws a small
 * overview of the whole series with the visible window marked. DrawAlt writes MousePrice as it
 * goes, and the floating info box later in the same call reads it.
 */
using System;
using System.Drawing;
using System.Security.Policy;

namespace TechLine
{
	public partial class MainWindow
	{
		/// <summary>
		/// ShowRealTimeFlag is only passed on to DrawKLineInfo, and bScrollbarMousePressed only
		/// decides whether DrawMovingArea runs. MousePrice is written only when the window is
		/// active and the index lies inside the shown range.
		/// </summary>
		public virtual void DrawAlt(Graphics g,bool ShowRealTimeFlag,bool bScrollbarMousePressed)
		{
			// A local copy, so clamping it below leaves nCurrentDataIndex alone. The date strings
			// built later read nCurrentDataIndex itself, not this copy.
			int TheDataIndex=nCurrentDataIndex;
			// 画窗口
			if (m_bWindowActive)
			{
				// Drawn before the data checks, so an active window gets its frame even when there
				// is no data.
				g.DrawRectangle(new Pen(ColorSettings.ColorWaveFrame),m_rectWave.X+1,m_rectWave.Y+1,m_rectWave.Width-2,m_rectWave.Height-2);
			}

			if (PowPoint==null || PowPoint.Count==0 ) return;
			// -1 passes this check on purpose: it means no bar is under the cursor, and it is
			// handled just below.
			if (TheDataIndex<-1 || TheDataIndex>=PowPoint.Count) return;

			Region   oldRegion   =   g.Clip;
			// The clip is inset by one pixel on each side, so the cursor lines and labels cannot
			// paint over the frame.
			g.SetClip(new Rectangle(m_rectWave.X+1,m_rectWave.Y+1,m_rectWave.Width-2,m_rectWave.Height-2));

			// With no cursor bar (negative) or a bar past the last shown one, no cursor is drawn.
			// The index moves to the last shown bar, so DrawKLineInfo still gets a valid bar.
			if (TheDataIndex<0 || TheDataIndex>m_nDataShowIndex)
			{
				TheDataIndex=m_nDataShowIndex;
			}
			else
			{
				// This is the distance from the rightmost shown bar. Example: m_nDataShowIndex=100
				// and TheDataIndex=95 give 5. With ShowDataRecord=60 and TheDataIndex=30 it would
				// be 70, so the code clamps it to 59 and moves TheDataIndex to 41, the leftmost
				// visible bar.
				int iRightIndex=m_nDataShowIndex-TheDataIndex;
				string MyString;
				int labelHeight = (int)TechLineControl.TextFont.GetHeight();

				// 垂直线
				if (iRightIndex>=ShowDataRecord)
				{
					iRightIndex=ShowDataRecord-1;
					TheDataIndex=m_nDataShowIndex-iRightIndex;
				}
				else if (iRightIndex<0)
				{
					iRightIndex=0;
				}
				g.DrawLine(new Pen(ColorSettings.ColorCrossCursor),IndexToPosXfromR(iRightIndex),m_rectWave.Y+1,IndexToPosXfromR(iRightIndex),m_rectWave.Y+m_rectWave.Height-1);	// 垂直线

				// All tool previews, the snapped horizontal line and the labels appear only in the
				// active window. An inactive window gets just the vertical line.
				if (m_bWindowActive)
				{
					// FreeLine preview: a band from the stored start point to the mouse. Its start
					// price is scaled by PowPoint.Rate at the start bar's index before it becomes
					// a pixel row.
					if(m_TechMode==LPoint.LineTypes.FreeLine)
					{
						int MyX=IndexToPosXfromR(iRightIndex);
						if (NowLPoint!=null)	
						{
							int iStartPointY=PriceToPos((float)(NowLPoint.StartPrice*PowPoint.Rate(PowPoint.SeekByDateTime(NowLPoint.StartTime))));
							int iStartPointX=IndexToPosXfromR(m_nDataShowIndex-PowPoint.SeekByDateTime(NowLPoint.StartTime));
							g.DrawLine(new Pen(LPoint.NowColor),iStartPointX,iStartPointY,MouseX,MouseY);
						}
						// Two rings, about 3 and 15 pixels across, centred on the vertical line's
						// X at the mouse height. The band itself ends at MouseX.
						g.DrawArc(new Pen(LPoint.NowColor),MyX-1,MouseY-1,3,3,0,360);
						g.DrawArc(new Pen(LPoint.NowColor),MyX-7,MouseY-7,15,15,0,360);

						string ShowDateTime;
						int Width,x,y;
						ShowDateTime=PowPoint.GetItemDateTimeString(nCurrentDataIndex);
						MyString=UserDefine.FloatSeatToString(PosToPrice(MouseY),PowPoint.Head.bDenominator);
						Width=(int)g.MeasureString(MyString,TechLineControl.TextFont).Width;
						// The label is centred on the vertical line. The date goes one font height
						// above the price line.
						x=MyX-Width/2;
						y=MouseY-5-(int)TechLineControl.TextFont.GetHeight();

						// If the label would reach the top edge, it moves below the cursor and to
						// its left, or to its right when the left side has no room. Otherwise it
						// is only pushed back inside the left and right edges.
						if (y-(int)TechLineControl.TextFont.GetHeight()<=m_rectWave.Y)	// 信息条超出窗口，则显示于下方
						{
							y=MouseY+(int)TechLineControl.TextFont.GetHeight()/2-3;
							if (y-(int)TechLineControl.TextFont.GetHeight()<=m_rectWave.Y)
							{
								y=m_rectWave.Y+(int)TechLineControl.TextFont.GetHeight();
							}
							x=MyX-Width-5;
							if (x<m_rectWave.X+2)
							{
								x=MyX+5;
							}
						}
						else
						{
							if (x<m_rectWave.X+2)
							{
								x=m_rectWave.X+2;
							}
							if (x+(int)g.MeasureString(MyString,TechLineControl.TextFont).Width>m_rectWave.X+m_rectWave.Width-2)
							{
								x=m_rectWave.X+m_rectWave.Width-2-(int)g.MeasureString(MyString,TechLineControl.TextFont).Width;
							}
						}
						g.DrawString(ShowDateTime,TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText),x,y+1-TechLineControl.TextFont.GetHeight());
						// Adding the int-cast height and then subtracting the float height leaves
						// the price line at about y+1, one line below the date.
						g.DrawString(MyString,TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText),x,y+1+(int)TechLineControl.TextFont.GetHeight()-TechLineControl.TextFont.GetHeight());
					}
					else if(m_TechMode==LPoint.LineTypes.Horizontal)
					{
						int MyStartX=m_rectWave.X+8,MyEndX=m_rectWave.X+m_rectWave.Width-8;
						g.DrawLine(new Pen(LPoint.NowColor),MyStartX,MouseY,MyEndX,MouseY);
						g.DrawArc(new Pen(LPoint.NowColor),MouseX-1,MouseY-1,3,3,0,-360);
						g.DrawArc(new Pen(LPoint.NowColor),MouseX-7,MouseY-7,15,15,0,-360);

						MyString=UserDefine.FloatSeatToString(PosToPrice(MouseY),PowPoint.Head.bDenominator);

						int Width,x,y;
						Width=(int)g.MeasureString(MyString,TechLineControl.TextFont).Width;
						x=MouseX-Width/2;
						y=MouseY-5;

						if (y-(int)TechLineControl.TextFont.GetHeight()<=m_rectWave.Y)	// 信息条超出窗口，则显示于下方
						{
							y=MouseY+(int)TechLineControl.TextFont.GetHeight()/2-3;
							if (y-(int)TechLineControl.TextFont.GetHeight()<=m_rectWave.Y)
							{
								y=m_rectWave.Y+(int)TechLineControl.TextFont.GetHeight();
							}
							x=MouseX-Width-5;
							if (x<m_rectWave.X+2)
							{
								x=MouseX+5;
							}
						}
						else
						{
							if (x<m_rectWave.X+2)
							{
								x=m_rectWave.X+2;
							}
							if (x+(int)g.MeasureString(MyString,TechLineControl.TextFont).Width>m_rectWave.X+m_rectWave.Width-2)
							{
								x=m_rectWave.X+m_rectWave.Width-2-(int)g.MeasureString(MyString,TechLineControl.TextFont).Width;
							}
						}
						g.DrawString(MyString,TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorInfoText),x,y+1-TechLineControl.TextFont.GetHeight());

					}
					else if (m_TechMode==LPoint.LineTypes.Rail || m_TechMode==LPoint.LineTypes.Rail2)
					{
						// Rail draws the same band and rings as FreeLine. Rail2 reads both
						// endpoints of NowLPoint, so it expects a line that already has its start
						// and end set.
						int MyStartX=IndexToPosXfromR(iRightIndex);

						if (m_TechMode==LPoint.LineTypes.Rail)
						{
							if (NowLPoint!=null)
							{
								int iStartPointY=PriceToPos((float)(NowLPoint.StartPrice*PowPoint.Rate(PowPoint.SeekByDateTime(NowLPoint.StartTime))));
								int iStartPointX=IndexToPosXfromR(m_nDataShowIndex-PowPoint.SeekByDateTime(NowLPoint.StartTime));
								g.DrawLine(new Pen(LPoint.NowColor),iStartPointX,iStartPointY,MouseX,MouseY);
							}
							g.DrawArc(new Pen(LPoint.NowColor),MyStartX-1,MouseY-1,3,3,0,-360);
							g.DrawArc(new Pen(LPoint.NowColor),MyStartX-7,MouseY-7,15,15,0,-360);
						}
						else
						{
							int sX=IndexToPosXfromR(m_nDataShowIndex-PowPoint.SeekByDateTime(NowLPoint.StartTime));
							int sY=PriceToPos((float)(NowLPoint.StartPrice*PowPoint.Rate(PowPoint.SeekByDateTime(NowLPoint.StartTime))));
							int eX=IndexToPosXfromR(m_nDataShowIndex-PowPoint.SeekByDateTime(NowLPoint.EndTime));
							int eY=PriceToPos((float)(NowLPoint.EndPrice*PowPoint.Rate(PowPoint.SeekByDateTime(NowLPoint.EndTime))));

							// BL is the on-screen slope of the first rail in pixels. This is
							// double division, so equal X values give Infinity or NaN rather than
							// an exception.
							double BL=(double)(eY-sY)/(double)(eX-sX);
							double t1X=MyStartX;	// 辅助
							double t1Y=sY;

							if (BL!=0)
							{
								// t1 is the foot of the perpendicular from the mouse point to the
								// first rail. Example: sX=0, sY=0, BL=1 and the mouse at (10,0)
								// give RctangleBL=-1, t1X=(-10)/(-2)=5 and t1Y=5. When BL is 0 the
								// foot is straight above or below, at (MyStartX, sY).
								double RctangleBL=-1/BL;
								t1X=((double)(sY-MouseY-BL*sX+RctangleBL*MyStartX))/(double)(RctangleBL-BL);
								t1Y=sY-(double)BL*(sX-t1X);
							}
							// The first call joins the foot to the mouse point. The second passes
							// the mouse point with slope BL, so the second rail keeps the first
							// rail's slope.
							DrawLine(g,LPoint.NowColor,(int)t1X,(int)t1Y,MyStartX,MouseY,true);			// (MyStartX,MouseY) 为鼠标点
							DrawLine(g,LPoint.NowColor,MyStartX,MouseY,BL,true);
						}
					}
					else if (m_TechMode==LPoint.LineTypes.GoldenSection || m_TechMode==LPoint.LineTypes.GoldenWave || m_TechMode==LPoint.LineTypes.GoldenArc)
					{
						// The golden modes end the band at the vertical line's X, not at MouseX.
						int MyStartX=IndexToPosXfromR(iRightIndex);
						if (NowLPoint!=null)
						{
							int iStartPointY=PriceToPos((float)(NowLPoint.StartPrice*PowPoint.Rate(PowPoint.SeekByDateTime(NowLPoint.StartTime))));
							int iStartPointX=IndexToPosXfromR(m_nDataShowIndex-PowPoint.SeekByDateTime(NowLPoint.StartTime));
							g.DrawLine(new Pen(LPoint.NowColor),iStartPointX,iStartPointY,MyStartX,MouseY);
						}

						g.DrawArc(new Pen(LPoint.NowColor),MyStartX-1,MouseY-1,3,3,0,-360);
						g.DrawArc(new Pen(LPoint.NowColor),MyStartX-7,MouseY-7,15,15,0,-360);
					}

					// These are the pixel rows of open, high, low and close. The cursor snaps to
					// whichever row's band it falls in, with band edges at the midpoints. Example:
					// y1=10, y0=20, y3=40, y2=50 and MouseY=32 fall past 15 and 30 but under 45,
					// so close is taken and CurY becomes 40.
					int y0=PriceToPos(PowPoint[TheDataIndex].open)-1;
					int y1=PriceToPos(PowPoint[TheDataIndex].high)-1;
					int y2=PriceToPos(PowPoint[TheDataIndex].low)-1;
					int y3=PriceToPos(PowPoint[TheDataIndex].close)-1;
					int CurY=MouseY;  // 按上下半区决定光标在开盘还是收盘
					// y0<y3 means the open is drawn above the close, so the order from top to
					// bottom is high, open, close, low. The other branch swaps open and close.
					if (y0<y3) //  按光标所在上下区取价格
					{
						if (CurY<(y1+y0)/2) {CurY=y1;MousePrice=PowPoint[TheDataIndex].high;}	// 光标落在红柱最高点区域，取最高点
						else if (CurY<(y3+y0)/2) {CurY=y0;MousePrice=PowPoint[TheDataIndex].open;}// 光标落在红柱上半部，取开盘价
						else if (CurY<(y3+y2)/2) {CurY=y3;MousePrice=PowPoint[TheDataIndex].close;}// 光标落在红柱下半部，取收盘价
						else {CurY=y2;MousePrice=PowPoint[TheDataIndex].low;}					// 光标落在红柱最低点区域，取最低点
					}
					else   // 按光标所在上下区取价格
					{
						if (CurY<(y1+y3)/2) {CurY=y1;MousePrice=PowPoint[TheDataIndex].high;}	// 光标落在阴线最高点区域，取最高点
						else if (CurY<(y3+y0)/2) {CurY=y3;MousePrice=PowPoint[TheDataIndex].close;}// 光标落在阴线上半部，取收盘价
						else if (CurY<(y0+y2)/2) {CurY=y0;MousePrice=PowPoint[TheDataIndex].open;}// 光标落在阴线下半部，取开盘价
						else {CurY=y2;MousePrice=PowPoint[TheDataIndex].low;}					// 光标落在阴线最低点区域，取最低点
					}

					// The horizontal line follows the snapped row, not MouseY, so it marks the
					// chosen price exactly.
					g.DrawLine(new Pen(ColorSettings.ColorCrossCursor),m_rectWave.X+1,CurY,m_rectWave.X+m_rectWave.Width-2,CurY);	// 水平线
					MyString=UserDefine.FloatSeatToString(MousePrice,PowPoint.Head.bDenominator);

					{
						int Width,x,y;
						Width=(int)g.MeasureString(MyString,TechLineControl.TextFont).Width;
						x=m_rectWave.X+5;
						// The label is centred on CurY and kept inside the wave's top and bottom.
						y=CurY-labelHeight/2;
						if (y<m_rectWave.Y+1)
						{
							y=m_rectWave.Y+1;
						}
						else if (y+labelHeight>m_rectWave.Y+m_rectWave.Height-1)
						{
							y=m_rectWave.Y+m_rectWave.Height-labelHeight-1;
						}
						// 左边价格
						if (MouseX>x+Width*3)
						{
							if (x+Width<m_rectWave.X+m_rectWave.Width)
							{
								// An alpha of 160 makes the box partly transparent, so the chart
								// shows through.
								g.FillRectangle(new SolidBrush(Color.FromArgb(160,ColorSettings.ColorWaveBackground)),x-2,y,Width+3,labelHeight);
								g.DrawRectangle(new Pen(Color.FromArgb(160,ColorSettings.ColorWaveFrame)),x-2,y,Width+3,labelHeight);
								g.DrawString(MyString,TechLineControl.TextFont,new SolidBrush(Color.FromArgb(160,ColorSettings.ColorInfoText)),x,y+labelHeight-TechLineControl.TextFont.GetHeight());
							}
						}
						else
						{
							x=m_rectWave.X+m_rectWave.Width-Width-6;	// 右边价格
							if (MouseX < (x-Width*0.5) && x>m_rectWave.X)
							{
								g.FillRectangle(new SolidBrush(Color.FromArgb(160,ColorSettings.ColorWaveBackground)),x-2,y,Width+3,labelHeight);
								g.DrawRectangle(new Pen(Color.FromArgb(160,ColorSettings.ColorWaveFrame)),x-2,y,Width+3,labelHeight);
								g.DrawString(MyString,TechLineControl.TextFont,new SolidBrush(Color.FromArgb(160,ColorSettings.ColorInfoText)),x,y+labelHeight-TechLineControl.TextFont.GetHeight());
							}
						}

						// Hour:minute is the default. Day, week and month data replace it with the
						// day, month/day or month, and any other time type keeps hour:minute.
						MyString=UserDefine.IntToTimeMode(PowPoint[TheDataIndex].Hour)+":"+UserDefine.IntToTimeMode(PowPoint[TheDataIndex].Minute);
						switch(PowPoint.TimeType)
						{
							case PowClass.TimeTypes.Day:
								MyString=PowPoint[TheDataIndex].Day.ToString();
								break;
							case PowClass.TimeTypes.Week:
								MyString=PowPoint[TheDataIndex].Month.ToString()+"/"+PowPoint[TheDataIndex].Day.ToString();
								break;
							case PowClass.TimeTypes.Month:
								MyString=PowPoint[TheDataIndex].Month.ToString();
								break;
						}

						Width=(int)g.MeasureString(MyString,TechLineControl.TextFont).Width;
						// The time label is centred on the vertical line and pulled 4 pixels
						// inside the left edge or 3 inside the right. It is drawn only if it then
						// fits.
						x=IndexToPosXfromR(iRightIndex)+1-Width/2;

						if (x<m_rectWave.X+4)
						{
							x=m_rectWave.X+4;
						}
						else if (x+Width+3>m_rectWave.X+m_rectWave.Width)
						{
							x=m_rectWave.X+m_rectWave.Width-Width-3;
						}
						if (x>m_rectWave.X && x+Width<m_rectWave.X+m_rectWave.Width)
						{
							y=m_rectWave.Y+m_rectWave.Height-5;
							
							// The label goes at the bottom if the mouse is more than three label
							// heights above that edge. If not, it goes at the top if the mouse is
							// below it. If neither holds, no time label is drawn.
							if (y-labelHeight*3>MouseY)
							{
								g.FillRectangle(new SolidBrush(Color.FromArgb(160,ColorSettings.ColorWaveBackground)),x-3,m_rectWave.Y+m_rectWave.Height-labelHeight-3,Width+5,labelHeight);
								g.DrawRectangle(new Pen(Color.FromArgb(160,ColorSettings.ColorWaveFrame)),x-3,m_rectWave.Y+m_rectWave.Height-labelHeight-3,Width+5,labelHeight);
								g.DrawString(MyString,TechLineControl.TextFont,new SolidBrush(Color.FromArgb(160,ColorSettings.ColorInfoText)),x,m_rectWave.Y+m_rectWave.Height-3-TechLineControl.TextFont.GetHeight());
							}
							else
							{
								y=m_rectWave.Y+labelHeight+1;
								if (y+labelHeight<MouseY)
								{
									g.FillRectangle(new SolidBrush(Color.FromArgb(160,ColorSettings.ColorWaveBackground)),x-3,m_rectWave.Y+3,Width+5,labelHeight);
									g.DrawRectangle(new Pen(Color.FromArgb(160,ColorSettings.ColorWaveFrame)),x-3,m_rectWave.Y+3,Width+5,labelHeight);
									g.DrawString(MyString,TechLineControl.TextFont,new SolidBrush(Color.FromArgb(160,ColorSettings.ColorInfoText)),x,m_rectWave.Y+labelHeight+3-TechLineControl.TextFont.GetHeight());
								}
							}
						}

						// 由于上层 MainWindow 的显示，信息条可能被覆盖， 挪到其它边
						if (TechLineControl.TechLineFloatInfoVisible && m_TechMode==default(LPoint.LineTypes))
						{
							int x2=MouseX;
							int InfoY=MouseY-(int)TechLineControl.TextFont.GetHeight()*2;
							if (x2<m_rectWave.X+2)
							{
								x2=m_rectWave.X+2;
							}
							// A fixed 80-pixel width is used for this first clamp, before the real
							// text width is measured.
							if (x2+80>m_rectWave.X+m_rectWave.Width-1)
							{
								x2=m_rectWave.X+m_rectWave.Width-81;
							}
							if (InfoY<m_rectWave.Y+2)
							{
								InfoY=m_rectWave.Y+2;
							}
							if (InfoY+10>m_rectWave.Y+m_rectWave.Height-1)
							{
								InfoY=m_rectWave.Y+m_rectWave.Height-11;
							}
							string ShowDateTime=PowPoint.GetItemDateTimeString(this.nCurrentDataIndex);
							Width=(int)g.MeasureString(ShowDateTime,TechLineControl.TextFont).Width;
							Width=Math.Max(Width,(int)g.MeasureString(UserDefine.FloatSeatToString(MousePrice,PowPoint.Head.bDenominator),TechLineControl.TextFont).Width);

							// The box goes 11 pixels right of the mouse if it fits, or else
							// Width+14 pixels to its left.
							if (x2+10+Width+4 < m_rectWave.X+m_rectWave.Width)
							{
								x2+=11;
							}
							else
							{
								x2-=Width+14;
							}

							SolidBrush TextBkBrush=new SolidBrush(ColorSettings.ColorWaveBackground);
							// Each string is drawn four times in the background colour, shifted
							// one pixel left, right, up and down. This gives it an outline before
							// the coloured text goes on top.
							g.DrawString(ShowDateTime,TechLineControl.TextFont,TextBkBrush,x2+1+1,InfoY+(int)TechLineControl.TextFont.GetHeight()-3-TechLineControl.TextFont.GetHeight());
							g.DrawString(ShowDateTime,TechLineControl.TextFont,TextBkBrush,x2+1-1,InfoY+(int)TechLineControl.TextFont.GetHeight()-3-TechLineControl.TextFont.GetHeight());
							g.DrawString(ShowDateTime,TechLineControl.TextFont,TextBkBrush,x2+1,InfoY+(int)TechLineControl.TextFont.GetHeight()-3+1-TechLineControl.TextFont.GetHeight());
							g.DrawString(ShowDateTime,TechLineControl.TextFont,TextBkBrush,x2+1,InfoY+(int)TechLineControl.TextFont.GetHeight()-3-1-TechLineControl.TextFont.GetHeight());
							g.DrawString(UserDefine.FloatSeatToString(MousePrice,PowPoint.Head.bDenominator),TechLineControl.TextFont,TextBkBrush,x2+1+1,InfoY+(int)TechLineControl.TextFont.GetHeight()*2-3-TechLineControl.TextFont.GetHeight());
							g.DrawString(UserDefine.FloatSeatToString(MousePrice,PowPoint.Head.bDenominator),TechLineControl.TextFont,TextBkBrush,x2+1-1,InfoY+(int)TechLineControl.TextFont.GetHeight()*2-3-TechLineControl.TextFont.GetHeight());
							g.DrawString(UserDefine.FloatSeatToString(MousePrice,PowPoint.Head.bDenominator),TechLineControl.TextFont,TextBkBrush,x2+1,InfoY+(int)TechLineControl.TextFont.GetHeight()*2-3+1-TechLineControl.TextFont.GetHeight());
							g.DrawString(UserDefine.FloatSeatToString(MousePrice,PowPoint.Head.bDenominator),TechLineControl.TextFont,TextBkBrush,x2+1,InfoY+(int)TechLineControl.TextFont.GetHeight()*2-3-1-TechLineControl.TextFont.GetHeight());
							g.DrawString(ShowDateTime,TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorPriceMarkText),x2+1,InfoY+(int)TechLineControl.TextFont.GetHeight()-3-TechLineControl.TextFont.GetHeight());
							g.DrawString(UserDefine.FloatSeatToString(MousePrice,PowPoint.Head.bDenominator),TechLineControl.TextFont,new SolidBrush(ColorSettings.ColorPriceMarkText),x2+1,InfoY+(int)TechLineControl.TextFont.GetHeight()*2-3-TechLineControl.TextFont.GetHeight());
						}
						// PricedLine ends its band and rings at the snapped row CurY, so the point
						// it places sits on an open, high, low or close.
						if (m_TechMode==LPoint.LineTypes.PricedLine)
						{
							int MyStartX=IndexToPosXfromR(iRightIndex);
							if (NowLPoint!=null)
							{
								int iStartPointY=PriceToPos((float)(NowLPoint.StartPrice*PowPoint.Rate(PowPoint.SeekByDateTime(NowLPoint.StartTime))));
								int iStartPointX=IndexToPosXfromR(m_nDataShowIndex-PowPoint.SeekByDateTime(NowLPoint.StartTime));
								g.DrawLine(new Pen(LPoint.NowColor),iStartPointX,iStartPointY,MyStartX,CurY);
							}
							g.DrawArc(new Pen(LPoint.NowColor),MyStartX-1,CurY-1,3,3,0,-360);
							g.DrawArc(new Pen(LPoint.NowColor),MyStartX-7,CurY-7,15,15,0,-360);
						}
						
					}
				}
			}

			// The clip is restored as the bounding rectangle of the old region. The bar info and
			// overview drawn next are therefore not held inside the wave.
			g.SetClip(oldRegion.GetBounds(g));
			DrawKLineInfo(g,TheDataIndex,ShowRealTimeFlag);
			if (bScrollbarMousePressed)
			{
				DrawMovingArea(g,TheDataIndex);
			}
			if (m_bMouseLocked)
			{
				// Locked mode adds a second frame 2 pixels inside. The icon is drawn at the bottom
				// left only if the wave is wider than twice the icon.
				g.DrawRectangle(new Pen(ColorSettings.ColorWaveFrame),m_rectWave.Left+2,m_rectWave.Top+2,m_rectWave.Width-4,m_rectWave.Height-4);
				if (LockModeIcon!=null && m_rectWave.Width>LockModeIcon.Width*2)
				{
					g.DrawImage(LockModeIcon,m_rectWave.Left+1,m_rectWave.Top+m_rectWave.Height-LockModeIcon.Height);
				}
			}
		}

		// =======================
		private void DrawMovingArea(Graphics g,int index)
		{
			// Skipped for waves under 150 pixels tall, or when every record already fits on
			// screen.
			if (m_rectWave.Height<150 || PowPoint.Count<=ShowDataRecord)	// 只有当窗口较大，且有多余的数据时，才显示滚动条
				return;
			int x=0, y=0,Width=0, Height=0;
			float MaxValue,MinValue;
			// detail1 is a strip a quarter of the wave's height, ending one font height above the
			// bottom. detail0 is the bottom quarter of that strip, used for volume bars.
			Rectangle detail1=new Rectangle(m_rectWave.X+17,m_rectWave.Y+m_rectWave.Height-(int)TechLineControl.TextFont.GetHeight()-m_rectWave.Height/4,m_rectMain.Width-m_iLeftSpace-m_iRightSpace-35,m_rectWave.Height/4);
			Rectangle detail0=new Rectangle(m_rectWave.X+17,m_rectWave.Y+m_rectWave.Height-(int)TechLineControl.TextFont.GetHeight()-detail1.Height/4,m_rectMain.Width-m_iLeftSpace-m_iRightSpace-35,detail1.Height/4);

			g.FillRectangle(new SolidBrush(Color.FromArgb(125,ColorSettings.ColorWaveFrame)),detail1.X,detail1.Y,detail1.Width,detail1.Height);
			// This shade marks the visible window. Example: Count=1000, ShowDataRecord=100 and
			// m_nDataShowIndex=999 start it at 900/1000 of the strip width, and it is one tenth of
			// the strip wide.
			x=(int)(detail1.X+2+(float)(m_nDataShowIndex-ShowDataRecord+1)/PowPoint.Count*detail1.Width)-2;
			y=detail1.Y+1;
			Width=(int)((float)ShowDataRecord/PowPoint.Count*detail1.Width);
			Height=detail1.Height-2;
			g.FillRectangle(new SolidBrush(Color.FromArgb(125,ColorSettings.ColorWaveBackground)),x,y,Width,Height);

			MaxValue=0;
			// The starting minimum of 9999999 only goes down, and MaxVolume starts at 1, so the
			// volume scale never divides by zero.
			MinValue=9999999;
			float MaxVolume=1;
			for (int i=0;i<PowPoint.Count;i++)
			{
				if (MaxValue<PowPoint[i].high)
				{
					MaxValue=PowPoint[i].high;
				}
				if (MinValue>PowPoint[i].low)
				{
					MinValue=PowPoint[i].low;
				}
				// is_didx==1 scales the bars by deal_money; any other value uses volumn.
				if (this.PowPoint.is_didx == 1) //成交额
				{
					if ( MaxVolume < this.PowPoint[i].deal_money )
					{
						MaxVolume = this.PowPoint[i].deal_money;
					}
				}
				else  //成交量
				{
					if ( MaxVolume < this.PowPoint[i].volumn ) 
					{
						MaxVolume = this.PowPoint[i].volumn;
					}
				}
			}
			// A polyline of each bar's high across the strip. x and y carry the previous point,
			// and the first point only seeds them. A segment is drawn in up colour when it rises
			// on screen (smaller Y), in down colour when it falls, and in the equal colour when it
			// is flat.
			for (int i=0;i<PowPoint.Count;i++)
			{
				Color MyPenColor=ColorSettings.ColorPriceEqual;
				// Width and Height are reused here as the point's X and Y.
				Width=(int)(detail1.X+(i+0.5)/PowPoint.Count*detail1.Width);
				Height=(int)(detail1.Y+detail1.Height-3-(PowPoint[i].high-MinValue)/(MaxValue-MinValue)*(detail1.Height-6));
				if (i>0)
				{
					if (Height<y)
					{
						MyPenColor=ColorSettings.ColorPriceUp;
					}
					else if (Height>y)
					{
						MyPenColor=ColorSettings.ColorPriceDown;
					}
					g.DrawLine(new Pen(MyPenColor),x,y,Width,Height);
				}
				// detail0 is about a sixteenth of the wave height, so bars need it to be at least
				// 13 pixels, which means a wave of roughly 208 pixels or more.
				if (detail0.Height>12)
				{
					if (this.PowPoint.is_didx == 1)	// 成交金额
					{
						// Each bar rises from 3 pixels above the strip bottom, in proportion to
						// the series maximum, and takes the colour of the high segment that ends
						// at that bar.
						g.DrawLine(new Pen(MyPenColor),Width,(int)(detail0.Y+detail0.Height-3-PowPoint[i].deal_money/MaxVolume*(detail0.Height-6)),Width,detail0.Y+detail0.Height-3 );
					}
					else
					{
						g.DrawLine(new Pen(MyPenColor),Width,(int)(detail0.Y+detail0.Height-3-PowPoint[i].volumn/MaxVolume*(detail0.Height-6)),Width,detail0.Y+detail0.Height-3 );
					}
				}
				x=Width;
				y=Height;
			}
			g.DrawRectangle(new Pen(ColorSettings.ColorWaveFrame),detail1.X,detail1.Y,detail1.Width-1,detail1.Height-1);	// 左右移动图边框
		}
	}
}
