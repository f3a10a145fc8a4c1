/*
 * Draws one list of DEAL_NODE ticks onto gMirror as a price curve, or, for stock boards on
 * exchange "TIM" with fCurve off, as per-tick high-low bars with a short price tick. Each tick's
 * time becomes seconds since the open and is scaled across the box width, while prices are scaled
 * between nMeshUpBound and nMeshDownBound. Bubbles can be added at the session high and low, and
 * volume bars are drawn along the box bottom. After the loop the last deal is labelled and the
 * line is carried to the right edge. IsOuterDeal classifies each tick from its bid/ask, and its
 * result picks the colour of each volume bar.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Jalnotec.UI;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Client;

namespace WaveControl
{
	public partial class WaveControl : WaveChartBase
	{
		/// <summary>
		/// Draws ticks in list order, carrying nPriceLastX/nPriceLastY and nLastPrice from one
		/// drawn tick to the next, so every segment and colour depends on the tick drawn before it.
		/// clrRise and clrFall colour the line and the volume bars, and fPeak turns on the high and
		/// low bubbles.
		/// </summary>
		private void DrawCurve(ArrayList aList, Color clrRise, Color clrFall, bool fPeak)
		{
			// Each bubble is drawn at most once per call, at the first drawn tick that matches the
			// session high or low.
			bool fHighMarked = false;
            bool fLowMarked = false;

            
			string sPrice, sDiff;

			int nPriceX = 0;
			int nPriceY = 0;
			int nPriceLastX = 0;
			int nPriceLastY = 0;
			int nTime;
			int nVolumeY;

			int nIndex;
            int nLastPrice = nRefPrice; // To decide which color price curve should be.
			int nUpPrice = 0;
			int nDownPrice = 0;
			Color colorCurve = clrRise;
            Color colorCurveSharp = clrRise;

			// 當前FB上下文上下限相等，防除零例外
			if (nMeshUpBound == nMeshDownBound)
			{
				// Returning here also skips the last-deal label and the close-price extension
				// further down.
				return;
			}

			for (nIndex = 0; nIndex < aList.Count; nIndex++)
			{
				DEAL_NODE deal = ((DEAL_NODE)aList[nIndex]);
				int nWorkPrice;

				try
				{
					if (deal == null)
						continue;
				}
				catch(Exception ex)
				{
					System.Console.WriteLine("走勢圖畫出價量江波圖發生例外錯誤: {0}",ex.ToString());
				}

				// Thins the ticks on narrow boxes. Below 90 px only indices 0, 3, 6… and the last
				// index are drawn: with 10 ticks that is 0, 3, 6, 9. From 90 to 134 px every
				// second tick is dropped, but only on Taiwan index or sort boards. Skipped ticks
				// never reach the update at the end of the loop, so nLastPrice compares drawn
				// ticks only.
				if (nBoxWidth < 90)	
				{
					if (nIndex % 3 != 0 && nIndex != aList.Count - 1)
					{
						continue;
					}
				}
				else if (nBoxWidth < 135)
				{
					if ((fTaiwanIndex || fTaiwanSort) && (nIndex % 2 != 0 && nIndex != aList.Count - 1))
					{
						continue;
					}
				}

				// Splits nTime into hours, minutes and seconds, ignoring its last two digits. For
				// example 9301520 gives 9*3600 + 30*60 + 15 = 34215 seconds, minus
				// nBeforeOpenSeconds.
				nTime = deal.nTime / 1000000 * 60 * 60
					+ deal.nTime / 10000 % 100 * 60
					+ deal.nTime / 100 % 100
					- nBeforeOpenSeconds;

                nTime = SubRestTime(nTime);
				
				// Linear time scale. With nBoxLeft 50, nBoxWidth 300, nTotalMinutes 270 (16200 s)
				// and nTime 8100, the x is 50 + 300*8100/16200 = 200.
				nPriceX = nBoxLeft + nBoxWidth * nTime / (nTotalMinutes * 60);

				//===============================================================================
				if (aList == alIndexList && this.bOption == (byte)'C') //權證指數
                {
                    //權證指數價計算
                    nWorkPrice = deal.nPrice - this.nStrikePrice;
                }
                else if (aList == alIndexList && this.bOption == (byte)'P')
                {
                    // For the index list with option type 'P' the plotted value is strike minus
                    // index, which mirrors the 'C' case of index minus strike. Every other list
                    // plots the raw deal price.
                    nWorkPrice = this.nStrikePrice - deal.nPrice;
                }
				else
				{
					nWorkPrice = deal.nPrice;
				}
                // The upper mesh bound maps to nBoxTop and the lower one to nBoxTop +
                // nPriceHeight, and +0.5 rounds to the nearest pixel. With bounds 110/90, height
                // 200 and price 100, the result is nBoxTop + 100.
                float fYCategory = (float)nPriceHeight * (nMeshUpBound - nWorkPrice) / (nMeshUpBound - nMeshDownBound);
                nPriceY = nBoxTop + (int)(fYCategory + 0.5);
                

				float fYOpenCategory = (float)nPriceHeight * (nMeshUpBound - deal.nOpenPrice) / (nMeshUpBound - nMeshDownBound);
				// The bar's high and low y are used by the bar mode and to place the high and low
				// bubbles when fCurve is off.
				float fYHighCategory = (float)nPriceHeight * (nMeshUpBound - deal.nHighPrice) / (nMeshUpBound - nMeshDownBound);
				nUpPrice = nBoxTop + (int)(fYHighCategory + 0.5);
                float fYLowCategory = (float)nPriceHeight * (nMeshUpBound - deal.nLowPrice) / (nMeshUpBound - nMeshDownBound);
                nDownPrice = nBoxTop + (int)(fYLowCategory + 0.5);
			
				//=============================================================================
				if (nPriceY > 16000)//異常
				{
					nPriceY = 4000;
				}

				// nPriceLastX stays 0 until the first tick has been drawn in this call, so the
				// first drawn tick takes the else branch. An unchanged price keeps the previous
				// colour.
				if (nPriceLastX > 0)
				{
					if(nWorkPrice > nLastPrice)
						colorCurve = clrRise;
					else if(nWorkPrice < nLastPrice)
						colorCurve = clrFall;

					// Clipping keeps the segment inside the box, and each SetClip is paired with a
					// ResetClip so later drawing is not clipped.
					if (fClipCurve)
					{
						gMirror.SetClip(new Rectangle(nBoxLeft, nBoxTop, nBoxWidth, nBoxHeight));
					}

                    //====================== 一般連線或是打線 ==================
                    if (fCurve ||
						qbMain.CommodityType != QuotationBoard.enumCommodityType.fSTOCK ||
						qbMain.fKey.StringExchangeID != "TIM")
                    {
                        // Plain mode joins the previous point to this one.
                        gMirror.DrawLine(new Pen(colorCurve), nPriceLastX, nPriceLastY, nPriceX, nPriceY);
                    }
                    else
                    {
                        // Bar mode: a vertical line from the node's high y to its low y in the
                        // curve colour, plus a horizontal tick at the price coloured by
                        // close-versus-open of the node itself.
                        if (deal.nPrice >= deal.nOpenPrice)
                        {
                            colorCurveSharp = colorRise;
                        }
                        else
                        {
                            colorCurveSharp = colorFall;
                        }
                        gMirror.DrawLine(new Pen(colorCurve, 1), nPriceX, nUpPrice, nPriceX, nDownPrice);
						try
						{
							int nSharp_Point1 = 1;
							int nSharp_Point2 = 1;

							// The last tick gets a 3 px thick, 6 px long mark so the latest price
							// stands out. Earlier ticks get 1 px by 2 px.
							if (nIndex == aList.Count - 1)
							{
								nSharp_Point1 = 3;
								nSharp_Point2 = 6;
							}
							else
							{
								nSharp_Point1 = 1;
								nSharp_Point2 = 2;
							}
							gMirror.DrawLine(new Pen(colorCurveSharp, nSharp_Point1), nPriceX, nPriceY, nPriceX + nSharp_Point2, nPriceY);
						}
						catch (Exception ex)
						{
							EventLogs.WriteLine("DrawCurve() 開畫到收 Exception : " + ex.ToString());
						}
                    }
                    if (fClipCurve)
                    {
                        gMirror.ResetClip();
                    }
                }
				else
				{//無成交價,以上日收價為成交價
					// On the first drawn tick a flat stub runs from just left of the box to the
					// point. Here a tie with nRefPrice counts as a rise, unlike the strict
					// comparison used for later ticks. The clip is widened 2 px to the left so the
					// stub starting at nBoxLeft - 1 stays visible.
					if(nWorkPrice >= nLastPrice)
						colorCurve = clrRise;
					else
						colorCurve = clrFall;

					if (fClipCurve)
					{
						gMirror.SetClip(new Rectangle(nBoxLeft - 2, nBoxTop, nBoxWidth, nBoxHeight));
					}
					gMirror.DrawLine(new Pen(colorCurve), nBoxLeft - 1, nPriceY, nPriceX, nPriceY);
					if (fClipCurve)
					{
						gMirror.ResetClip();
					}
				}
				// Saved so the next drawn tick, or the close extension after the loop, starts from
				// this point.
				nPriceLastX = nPriceX;
				nPriceLastY = nPriceY;

				if (fPeak && !fHighMarked)
				{
					// The tick matches if either its plotted price or its bar high equals the
					// session high. The bubble is then drawn only if that high lies within the
					// upper mesh bound and is not below nExgHighPrice.
					if (nWorkPrice == this.nHighPrice || deal.nHighPrice == this.nHighPrice)
					{
						if (nHighPrice <= nMeshUpBound && nHighPrice >= nExgHighPrice)
						{
                            Color colorMarked, colorNow;
							// With nSmallSize 10, nMarkedSize is 35 and the bubble top sits 27 px
							// above the point, or above the bar high in bar mode. A top below 0 is
							// clamped so the bubble stays on the surface.
							int nMarkedSize = (nSmallSize + 1) * 3 + 2;
							int nMarkedTop = nPriceY - nMarkedSize + 8;

                            if (!fCurve)
                                nMarkedTop = nUpPrice - nMarkedSize + 8;


                            fHighMarked = true;
							if (nMarkedTop < 0)
								nMarkedTop = 0;

							// Clears an area 1 px larger on each side than the bubble before
							// drawing it.
							gMirror.FillEllipse(
								new SolidBrush(this.colorBackground),
								nPriceX - 1, nMarkedTop - 6 - 1, nSmallSize * 5 + 8 + 2, nMarkedSize + 2);

							// The bubble's base colour is colorLabel when the box and the control
							// share one background, otherwise colorBackground, so the bubble
							// differs from the box.
							if (this.colorCurveBoxBackground.ToArgb() == this.colorBackground.ToArgb())
							{
								colorNow = this.colorLabel;
							}
							else
							{
								colorNow = this.colorBackground;
							}
							colorMarked = this.colorFrame;

							// A leader line runs from the bubble down toward the point. The loop
							// continues it in 4 px segments until 10 px above the point, and each
							// segment's colour is passed again through NearColor with the box
							// background.
							gMirror.DrawLine(
								new Pen(colorMarked),
								nPriceX, nMarkedTop + nMarkedSize / 2 - 7, nPriceX, nMarkedTop + nMarkedSize / 2 + 10);

							for (int nWorkY = nMarkedTop + nMarkedSize / 2 + 10; nWorkY < nPriceY - 10; nWorkY += 4)
							{
								colorMarked = NearColor(colorMarked, this.colorCurveBoxBackground);
								gMirror.DrawLine(new Pen(colorMarked), nPriceX, nWorkY, nPriceX, nWorkY + 4);
							}

							int nExpand = 0;
							colorNow = MoreNearColor(colorNow, this.colorCurveBoxBackground);
							// Stacks nMarkedSize/2 ellipses, each 1 px narrower, 2 px shorter and
							// 1 px lower than the last. Each takes the colour of the one before,
							// passed through LittleNearColor after an initial MoreNearColor step.
							for (nExpand = 0; nExpand < nMarkedSize / 2; nExpand++)
							{
								colorNow = LittleNearColor(colorNow, this.colorCurveBoxBackground);
								gMirror.FillEllipse(
									new SolidBrush(colorNow),
									nPriceX, nMarkedTop - 6 + nExpand, 
									nSmallSize * 5 + 8 - nExpand, nMarkedSize - nExpand  *  2);
							}

							int nPrice;
							// The label shows the larger of the exchange high and the session
							// high.
							if (nExgHighPrice > nHighPrice)
							{
								nPrice = nExgHighPrice;
							}
							else
							{
								nPrice = nHighPrice;
							}

                            sPrice = FixPointToString(nPrice);

							// The signed difference from nRefPrice, written with "+" when the
							// price equals the reference.
							if (nPrice >= nRefPrice)
							{
                                sDiff = "+" + FixPointToString(nPrice - nRefPrice);
							}
							else
							{
                                sDiff = "-" + FixPointToString(nRefPrice - nPrice);
							}

							// Price and difference are drawn four times in the box background
							// colour, shifted one pixel down, right, up and left, to outline the
							// text. The price itself is then drawn by DrawPriceRight, and the
							// difference is drawn last in its final colour.
							gMirror.DrawString(sPrice, fontSmall_0,
								new SolidBrush(this.colorCurveBoxBackground),
								nPriceX + nSmallSize * 9 / 2,
								nMarkedTop + 4 + 1,
								sfRightAlignment);
							gMirror.DrawString(sDiff, fontSmall_0,
								new SolidBrush(this.colorCurveBoxBackground),
								nPriceX + nSmallSize * 9 / 2,
								nMarkedTop + 4 + (nSmallSize + 1) + 1,
								sfRightAlignment);
							gMirror.DrawString(sPrice, fontSmall_0,
								new SolidBrush(this.colorCurveBoxBackground),
								nPriceX + nSmallSize * 9 / 2 + 1,
								nMarkedTop + 4,
								sfRightAlignment);
							gMirror.DrawString(sDiff, fontSmall_0,
								new SolidBrush(this.colorCurveBoxBackground),
								nPriceX + nSmallSize * 9 / 2 + 1,
								nMarkedTop + 4 + (nSmallSize + 1),
								sfRightAlignment);
							gMirror.DrawString(sPrice, fontSmall_0,
								new SolidBrush(this.colorCurveBoxBackground),
								nPriceX + nSmallSize * 9 / 2,
								nMarkedTop + 4 - 1,
								sfRightAlignment);
							gMirror.DrawString(sDiff, fontSmall_0,
								new SolidBrush(this.colorCurveBoxBackground),
								nPriceX + nSmallSize * 9 / 2,
								nMarkedTop + 4 + (nSmallSize + 1) - 1,
								sfRightAlignment);
							gMirror.DrawString(sPrice, fontSmall_0,
								new SolidBrush(this.colorCurveBoxBackground),
								nPriceX + nSmallSize * 9 / 2 - 1,
								nMarkedTop + 4,
								sfRightAlignment);
							gMirror.DrawString(sDiff, fontSmall_0,
								new SolidBrush(this.colorCurveBoxBackground),
								nPriceX + nSmallSize * 9 / 2 - 1,
								nMarkedTop + 4 + (nSmallSize + 1),
								sfRightAlignment);

							DrawPriceRight(gMirror, nPrice, fontSmall_0,
								nPriceX + nSmallSize * 9 / 2 - 1,
								nMarkedTop + 4);

							// The difference is coloured rise above the reference, fall below it
							// and par when equal.
							if (nPrice > nRefPrice)
							{
								colorNow = this.colorRise;
							}
							else if (nPrice < nRefPrice)
							{
								colorNow = this.colorFall;
							}
							else
							{
								colorNow = this.colorPar;
							}
							gMirror.DrawString(sDiff, fontSmall_0,
								new SolidBrush(colorNow),
								nPriceX + nSmallSize * 9 / 2,
								nMarkedTop + 4 + (nSmallSize + 1),
								sfRightAlignment);
						}
					}
				}

				if (fPeak && !fLowMarked)
				{
                    // The low bubble needs all of these: a session low that is set, an exchange
                    // low that is unset or not below the session low, a tick whose plotted price
                    // or bar low equals the session low, and a low not under nDownBound.
                    if (nLowPrice > CommodityNullValue)
                    {
                        if (nExgLowPrice == CommodityNullValue || nLowPrice <= nExgLowPrice)
                        {
                            if (nWorkPrice == this.nLowPrice || deal.nLowPrice == this.nLowPrice)
                            {
                                if (nLowPrice >= nDownBound)
                                {
                                    Color colorMarked, colorNow;
                                    int nMarkedSize = (nSmallSize + 1) * 3 + 2;

                                    // The low bubble sits below the point: offset by
                                    // SECOND_TO_RETRY in curve mode, or 10 px below the bar low in
                                    // bar mode. Unlike the high bubble, its top is not clamped.
                                    int nMarkedTop = nPriceY + SECOND_TO_RETRY;

                                    if (!fCurve)
                                        nMarkedTop = nDownPrice + 10;


                                    fLowMarked = true;
                                    gMirror.FillEllipse(
                                        new SolidBrush(this.colorBackground),
                                        nPriceX - 1, nMarkedTop - 6 - 1, nSmallSize * 5 + 8 + 2, nMarkedSize + 2);

                                    if (this.colorCurveBoxBackground.ToArgb() == this.colorBackground.ToArgb())
                                    {
                                        colorNow = this.colorLabel;
                                    }
                                    else
                                    {
                                        colorNow = this.colorBackground;
                                    }
                                    colorMarked = this.colorFrame;

                                    // The leader line here goes upward from the bubble, and the
                                    // loop continues it in 4 px steps until 10 px below the point.
                                    gMirror.DrawLine(
                                        new Pen(colorMarked),
                                        nPriceX, nMarkedTop + nMarkedSize / 2 - 7, nPriceX, nMarkedTop + nMarkedSize / 2 - 25);

                                    for (int nWorkY = nMarkedTop + nMarkedSize / 2 - 25; nWorkY > nPriceY + 10; nWorkY -= 4)
                                    {
                                        colorMarked = NearColor(colorMarked, this.colorCurveBoxBackground);
                                        gMirror.DrawLine(new Pen(colorMarked), nPriceX, nWorkY, nPriceX, nWorkY - 4);
                                    }

                                    int nExpand = 0;
                                    colorNow = MoreNearColor(colorNow, this.colorCurveBoxBackground);
                                    for (nExpand = 0; nExpand < nMarkedSize / 2; nExpand++)
                                    {
                                        colorNow = LittleNearColor(colorNow, this.colorCurveBoxBackground);
                                        gMirror.FillEllipse(
                                            new SolidBrush(colorNow),
                                            nPriceX, nMarkedTop - 6 + nExpand,
                                            nSmallSize * 5 + 8 - nExpand, nMarkedSize - nExpand * 2);
                                    }

                                    int nPrice;
                                    // The exchange low is shown when it is set and lower than the
                                    // session low, or when the session low is unset. Otherwise the
                                    // session low is shown, and "--" appears if that is the null
                                    // value.
                                    if (nExgLowPrice > CommodityNullValue)
                                    {
                                        if (nLowPrice == CommodityNullValue || nExgLowPrice < nLowPrice)
                                        {
                                            nPrice = nExgLowPrice;

                                        }
                                        else
                                            nPrice = nLowPrice;
                                    }
                                    else
                                        nPrice = nLowPrice;

                                    if (nPrice != CommodityNullValue)
                                    {
                                        sPrice = FixPointToString(nPrice);
                                    }
                                    else
                                    {
                                        sPrice = "--";
                                    }

                                    if (nPrice >= nRefPrice)
                                    {
                                        sDiff = "+" + FixPointToString(nPrice - nRefPrice);
                                    }
                                    else
                                    {
                                        sDiff = "-" + FixPointToString(nRefPrice - nPrice);
                                    }

                                    gMirror.DrawString(sPrice, fontSmall_0,
                                        new SolidBrush(this.colorCurveBoxBackground),
                                        nPriceX + nSmallSize * 9 / 2,
                                        nMarkedTop + 4 + 1,
                                        sfRightAlignment);
                                    gMirror.DrawString(sDiff, fontSmall_0,
                                        new SolidBrush(this.colorCurveBoxBackground),
                                        nPriceX + nSmallSize * 9 / 2,
                                        nMarkedTop + 4 + (nSmallSize + 1) + 1,
                                        sfRightAlignment);
                                    gMirror.DrawString(sPrice, fontSmall_0,
                                        new SolidBrush(this.colorCurveBoxBackground),
                                        nPriceX + nSmallSize * 9 / 2 + 1,
                                        nMarkedTop + 4,
                                        sfRightAlignment);
                                    gMirror.DrawString(sDiff, fontSmall_0,
                                        new SolidBrush(this.colorCurveBoxBackground),
                                        nPriceX + nSmallSize * 9 / 2 + 1,
                                        nMarkedTop + 4 + (nSmallSize + 1),
                                        sfRightAlignment);
                                    gMirror.DrawString(sPrice, fontSmall_0,
                                        new SolidBrush(this.colorCurveBoxBackground),
                                        nPriceX + nSmallSize * 9 / 2,
                                        nMarkedTop + 4 - 1,
                                        sfRightAlignment);
                                    gMirror.DrawString(sDiff, fontSmall_0,
                                        new SolidBrush(this.colorCurveBoxBackground),
                                        nPriceX + nSmallSize * 9 / 2,
                                        nMarkedTop + 4 + (nSmallSize + 1) - 1,
                                        sfRightAlignment);
                                    gMirror.DrawString(sPrice, fontSmall_0,
                                        new SolidBrush(this.colorCurveBoxBackground),
                                        nPriceX + nSmallSize * 9 / 2 - 1,
                                        nMarkedTop + 4,
                                        sfRightAlignment);
                                    gMirror.DrawString(sDiff, fontSmall_0,
                                        new SolidBrush(this.colorCurveBoxBackground),
                                        nPriceX + nSmallSize * 9 / 2 - 1,
                                        nMarkedTop + 4 + (nSmallSize + 1),
                                        sfRightAlignment);

                                    DrawPriceRight(gMirror, nPrice, fontSmall_0,
                                        nPriceX + nSmallSize * 9 / 2 - 1,
                                        nMarkedTop + 4);

                                    if (nPrice > nRefPrice)
                                    {
                                        colorNow = this.colorRise;
                                    }
                                    else if (nPrice < nRefPrice)
                                    {
                                        colorNow = this.colorFall;
                                    }
                                    else
                                    {
                                        colorNow = this.colorPar;
                                    }
                                    gMirror.DrawString(sDiff, fontSmall_0,
                                        new SolidBrush(colorNow),
                                        nPriceX + nSmallSize * 9 / 2,
                                        nMarkedTop + 4 + (nSmallSize + 1),
                                        sfRightAlignment);
                                }
                            }
                        }
                    }
				}
				
				// Volume bars rise from the box bottom at the tick's x and are drawn only for
				// positive quantities when fWithVolume is set.
				if (deal.nQuantity > 0 && this.fWithVolume)
				{
					int nIndexVol = 0, nIndexSmallVol = 0;
					double dLogQ = 0;

                    if (fTaiwanIndex || fTaiwanSort) //台灣上市股指與報價排行
                    {
                        nIndexVol = 0;
                        // Finds the smallest unit 50*2^k that exceeds nMinSingleVol. For example
                        // 120 gives 50, 100, 200, so the unit is 200.
                        for (nIndexVol = 0; ; nIndexVol++)
                        {
                            nIndexSmallVol = 50 * (int)Math.Pow((double)2, (double)nIndexVol);
                            if (nIndexSmallVol > nMinSingleVol)
                            {
                                break;
                            }
                        }
                        // Split scale: when the day's largest volume is over four units and this
                        // quantity over three, the lower three quarters of the volume area hold
                        // three units and the top quarter scales the excess up to nMaxSingleVol.
                        // Otherwise each unit takes a quarter of the area: with unit 200 and
                        // height 80, a quantity of 300 gives 300*80/4/200 = 30 px.
                        if (nMaxSingleVol > nIndexSmallVol * 4 && deal.nQuantity > nIndexSmallVol * 3)
                        {
                            nVolumeY = nBoxTop + nBoxHeight
                                - nVolumeHeight * 3 / 4
                                - (deal.nQuantity - nIndexSmallVol * 3) * nVolumeHeight / 4 / (nMaxSingleVol - nIndexSmallVol * 3);
                        }
                        else
                        {
                            nVolumeY = nBoxTop + nBoxHeight
                                - deal.nQuantity * nVolumeHeight / 4 / nIndexSmallVol;
                        }
                    }
                    else
                    {//個股成交量
                        // Log scale: each factor of ten in quantity*100 adds a quarter of
                        // nVolumeHeight. With height 80 and quantity 10, log10(1000) = 3 gives 60
                        // - 19 = 41 px.
                        dLogQ = Math.Log10(deal.nQuantity*100);

                        nVolumeY = nBoxTop + nBoxHeight
                            - (int)(dLogQ * nVolumeHeight / 4 - (nVolumeHeight / 4 - 1));

                        // Lowers every bar by one more quarter of the height each time
                        // nMaxSingleVol passes 9000, 90000, 900000 and 9000000. This keeps busier
                        // days' bars within the area. Bars pushed below the box bottom are pulled
                        // back just inside it.
                        if (nMaxSingleVol > 9000000)
                        {
                            nVolumeY += nVolumeHeight;
                        }
                        else if (nMaxSingleVol > 900000)
                        {
                            nVolumeY += nVolumeHeight * 3 / 4;
                        }
                        else if (nMaxSingleVol > 90000)
                        {
                            nVolumeY += nVolumeHeight / 2;
                        }
                        else if (nMaxSingleVol > 9000)
                        {
                            nVolumeY += nVolumeHeight / 4;
                        }
                        if (nVolumeY > nBoxTop + nBoxHeight)
                        {
                            nVolumeY = nBoxTop + nBoxHeight - 1;
                        }
                    }

                    // The top is kept at least 2 px above the bottom, so every positive quantity
                    // shows a visible bar.
                    if (nVolumeY >= nBoxTop + nBoxHeight)
                        nVolumeY = nBoxTop + nBoxHeight - 2;

					// When the price is unchanged, the comparison price is moved one step toward
					// the current curve colour. The price-versus-last fallback in IsOuterDeal then
					// agrees with the line: for a rise colour, price >= price - 1 is true.
					int nVolumeColor = nLastPrice;
					if (nLastPrice == nWorkPrice)
					{
						if (colorCurve == clrRise)
							nVolumeColor = nWorkPrice - 1;
						else if (colorCurve == clrFall)
							nVolumeColor = nWorkPrice + 1;
					}
					Color colorVolume;
					if (IsOuterDeal(aList, nIndex , nVolumeColor))
					{
						colorVolume = clrRise;
					}
					else
					{
						colorVolume = clrFall;
					}

                    gMirror.DrawLine(
                        new Pen(colorVolume),
                        nPriceX, nBoxTop + nBoxHeight, nPriceX, nVolumeY);
				}
				// Only ticks that reach this point update the price used for the next colour
				// decision.
				nLastPrice = nWorkPrice;
			}

            // For the deal and KLine2 lists the label always reads the last element of alDealList,
            // even when aList is alKLine2List. It is placed at the last plotted point.
            if (aList == alDealList || aList == alKLine2List)
            {
                if (alDealList.Count > 0)
                {
                    DEAL_NODE Kline2 = null;
                    Kline2 = (DEAL_NODE)alDealList[alDealList.Count - 1];

                   

                    int nLastPrice2, nLastQuantity2;
                    nLastPrice2 = Kline2.nPrice;
                    nLastQuantity2 = Kline2.nQuantity;


                    sPrice = FixPointToString(nLastPrice2);

                    int nWordMove;
                    int nWordShift;

                    StringFormat sfString;

                    // Puts the text to the right of the point when at least five font sizes remain
                    // before the box edge. Otherwise it is right-aligned and raised 45 px.
                    if (nPriceX < nBoxLeft + nBoxWidth - fontSmall_0.SizeInPoints * 5)
                    {
                        sfString = this.sfLeftAlignment;
                        nWordMove = 5; nWordShift = 0;
                    }
                    else
                    {
                        sfString = this.sfRightAlignment;
                        nWordMove = 0; nWordShift = -45;
                    }

                    gMirror.DrawString(sPrice, fontSmall_0,
                        new SolidBrush(colorCurve),
                         nPriceX + nWordMove, nPriceY + nWordShift - fontSmall_0.Height / 2,
                        sfString);
                    // The quantity goes one font height below the price.
                    gMirror.DrawString(nLastQuantity2.ToString(), fontSmall_0,
                        new SolidBrush(colorCurve),
                        nPriceX + nWordMove, (int)(nPriceY + nWordShift + fontSmall_0.Height * 1 - fontSmall_0.Height / 2),
                        sfString);
                }
            }

			// There is no right-edge extension when the close price is zero or the null value.
			if (nClosePrice == 0)
			{
                return;
			}
			else if (nClosePrice == CommodityNullValue)
			{
				return;
			}
			else if (aList == alDealList || aList == alKLine2List)
			{
				// Joins the last point to the right edge at the close-price y. If nothing was
				// drawn, this becomes a flat line from the box left, and the colour stays as it
				// was because the close is compared with itself.
				nPriceX = nBoxLeft + nBoxWidth - 1;

				float fYCategory = (float)nPriceHeight * (nMeshUpBound - nClosePrice) / (nMeshUpBound - nMeshDownBound);
				nPriceY = nBoxTop + (int)(fYCategory + 0.5);

				if (nPriceLastX == 0)
				{
					nPriceLastX = nBoxLeft;
					nPriceLastY = nPriceY;
					nLastPrice = nClosePrice;
				}
				if (nClosePrice > nLastPrice)
				{
					colorCurve = clrRise;
				}
				else if (nClosePrice < nLastPrice)
				{
					colorCurve = clrFall;
				}
				if (fClipCurve)
				{
					gMirror.SetClip(new Rectangle(nBoxLeft, nBoxTop, nBoxWidth, nBoxHeight));
				}

				gMirror.DrawLine(new Pen(colorCurve), nPriceLastX, nPriceLastY, nPriceX, nPriceY);
				if (fClipCurve)
				{
					gMirror.ResetClip();
				}
			}
			else
			{//無成交價,以上日收價為成交價
				// Other lists just extend the last y flat to the right edge, and draw nothing if
				// no tick was drawn.
				if (nPriceLastX == 0)
				{
					return;
				}
				nPriceX = nBoxLeft + nBoxWidth - 1;
				if (fClipCurve)
				{
					gMirror.SetClip(new Rectangle(nBoxLeft, nBoxTop, nBoxWidth, nBoxHeight));
				}
				gMirror.DrawLine(new Pen(colorCurve), nPriceLastX, nPriceLastY, nPriceX, nPriceLastY);
				if (fClipCurve)
				{
					gMirror.ResetClip();
				}
			}

			return;
		}

	}

	// IsOuterDeal is shared: WaveChartBase.CountTotalSellBuy calls it for both builds.
	public partial class WaveChartBase
	{
        /// <summary>
        /// Returns whether tick iNode is an outer deal; true results are shown in the rise colour.
        /// A deal at its bid is not outer, and one at its ask is outer. Any other price is outer
        /// when it is at or above nLastDeal. A negative or too-large index returns true.
        /// </summary>
        internal bool IsOuterDeal(ArrayList aList, int iNode, int nLastDeal)
        {
			bool fOuter = true;

			if (iNode < 0 || iNode > aList.Count)
			{
                return fOuter;
			}

			try
			{
				DEAL_NODE dealI, dealLast;

				dealI =	 (DEAL_NODE)aList[iNode];
				// A trade at the bid normally counts as inner. If the ask is 0, it counts as outer
				// unless the bid quantity fell from the previous node. For example, bid 100, ask
				// 0, price 100 and a bid quantity going from 50 to 30 gives false.
				if (dealI.nPrice == dealI.nBuyPrice)
				{
					fOuter = false;
					if (dealI.nSellPrice == 0)
					{
						fOuter = true;
						if (iNode > 0)
						{
							// 表示此筆成交價原為委買成交
							dealLast = (DEAL_NODE)aList[iNode - 1];
							if (dealI.nBuyQuantity < dealLast.nBuyQuantity)
							{
								fOuter = false;
							}
						}
					}
				}
				else if (dealI.nPrice == dealI.nSellPrice)
				{
					fOuter = true;
					// This mirrors the bid case: a trade at the ask is outer. If the bid is 0, it
					// counts as inner unless the ask quantity fell from the previous node.
					if (dealI.nBuyPrice == 0)
					{
						fOuter = false;
						if (iNode > 0)
						{
							// 表示此筆成交價原為委賣成交
							dealLast = (DEAL_NODE)aList[iNode - 1];
							if (dealI.nSellQuantity < dealLast.nSellQuantity)
							{
								fOuter = true;
							}
						}
					}
				}
				else if (dealI.nPrice >= nLastDeal)
				{
					// With no bid/ask match, the tick is outer when its price is at or above the
					// caller's comparison price.
					fOuter = true;
				}
				else {
					fOuter = false;
				}
			}
			catch(Exception ex) {
				// A failure is logged with the index, comparison price and list size, and the
				// value set so far is returned; that is true if the failure came before any branch
				// ran.
				EventLogs.WriteLine("WaveControl() , IsOuterDeal(aList, " + iNode + "," + nLastDeal + ") aList.Count=" + aList.Count + "\t" + ex.Message);
			}

			return fOuter;
        }
	}
}
