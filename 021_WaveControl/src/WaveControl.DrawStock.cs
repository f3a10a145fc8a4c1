/*
 * Paints the quote summary onto the gMirror off-screen surface in one pass. It sizes rows to the
 * control height, then draws the label column, the price and volume values, the five-level order
 * book and a bid/ask ratio bar. While drawing it also stores hit regions, row geometry and
 * formatted strings in shared fields. Last, it sets nMeshUpBound and nMeshDownBound before calling
 * DrawMesh, then calls DrawCurve. CountTotalSellBuy runs before dDealSum is formatted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WaveControl
{
	public partial class WaveControl : WaveChartBase
	{
		#region 與看盤系統相關

		protected void DrawStock()
		{
			int i, nAS, nSummaryRight, nTempUpBound, nDealSumUnits, nVolumeX;
			int nDeltaPrice, nMaxDelta;
			double dTemp;
			DEAL_NODE deal;

			// Right edge of the value column, half a bold character past nSummaryLeft; values are
			// drawn at this x.
			nSummaryRight = nSummaryLeft + nBoldSize/2;
			int nLabelLeft = nSummaryLeft - (nPlainSize*3 + nBoldSize/2) + 1;
			Color rowColor = NearColor(colorVolume, colorBackground);
			rowColor = MoreNearColor(rowColor, colorVolume);
			int rowHeight = nPlainSize + 1;
			// Row height grows one pixel at a time, for at most 50 steps, while 18 rows still fit
			// in nAppletHeight-10. With nPlainSize 12 and height 300 it starts at 13 and stops at
			// 16, because 17*18=306 reaches 290.
			i = 0;
			while(i<50)
			{ 
				if ((rowHeight+1)*18 >= nAppletHeight-10)
					break;
				else
					rowHeight++;
				i++;
			}

			if(fPrice5Mode)
			{
				// Price-5 mode keeps growing rows until only 13 fit. With height 300 this stops at
				// 22, because 23*13=299 reaches 290.
				i = 0;
				while(i<100)
				{
					if( (rowHeight+1)*13 >= nAppletHeight-10 )
						break;
					else
						rowHeight++;
					i++;
				}
			}

			// The five-level column sits right of the chart box when more than five plain
			// characters of width remain there; otherwise nAS is pushed 100 pixels past the right
			// edge.
			if(nAppletWidth - (nBoxLeft+nBoxWidth) > nPlainSize*5)
				nAS = nBoxLeft+nBoxWidth + (nSmallSize*7/2)+8;
			else
				nAS = nAppletWidth+100;

			// Shades every second row from row 2 on, shifted up by half the spare space between
			// rowHeight and the font size.
			for(i=2;i*rowHeight < nAppletHeight; i+=2) //每兩行的背景不同
				gMirror.FillRectangle(new SolidBrush(colorRowBackground), 0, (rowHeight*i)-((rowHeight-nPlainSize)/2), nBoxLeft-nSmallSize*5, rowHeight);
			
			//<<AXIS
			gMirror.DrawString("成　交", fontPlain, new SolidBrush(colorLabel), nLabelLeft, 1);
			gMirror.DrawString("漲　跌", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight+1);
			gMirror.DrawString("漲跌幅", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*2+1);
			gMirror.DrawString("委買價", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight*3+1);
			gMirror.DrawString("委賣價", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight*4+1);

			// With a fixed buy or sell volume set, rows 5 and 6 are labelled as after-order
			// quantities instead of best bid/ask quantities.
			if(UWAddition.nFixBuyVolume == 0 && UWAddition.nFixSellVolume == 0)
			{
				gMirror.DrawString("委買張", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*5+1);
				gMirror.DrawString("委賣張", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*6+1);
			}
			else
			{
				gMirror.DrawString("後買張", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*5+1);
				gMirror.DrawString("後賣張", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*6+1);
			}
			
			gMirror.DrawString("外　盤", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight*7+1);
			gMirror.DrawString("內　盤", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight*8+1);
			gMirror.DrawString("單　量", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*9+1);
			gMirror.DrawString("總　量", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*10+1);
			gMirror.DrawString("昨　量", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*11+1);
			// Rows 12 to 17 are labelled only when 14, 16, 17 or 18 rows fit in nAppletHeight-2.
			// The values drawn below use the same tests.
			if(rowHeight*14 < nAppletHeight-2)
			{
				gMirror.DrawString("總金額", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight*12+1);
				gMirror.DrawString("資料筆", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight*13+1);
			}
			if(rowHeight*16 < nAppletHeight-2)
			{
				gMirror.DrawString("最　高", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*14+1);
				gMirror.DrawString("最　低", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight*15+1);
			}
			if(rowHeight*17 < nAppletHeight-2)
			{
				gMirror.DrawString("開　盤", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight*16+1);
			}
			if(rowHeight*18 < nAppletHeight-2)
			{
				if(UWAddition.nFixDealVolume<=0)
					gMirror.DrawString("昨　收", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight*17+1);
				else
					gMirror.DrawString("盤後量", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight*17+1);
			}
			gMirror.DrawString("成交", fontPlain, new SolidBrush(colorLabel), 1, nBoxTop+nBoxHeight+(nPlainSize*3/2));

			// Hit regions for the last-deal row (row 0), best bid (row 3) and best ask (row 4);
			// each is one plain line tall.
			nDealLeft = 0;
			nDealTop = 0;
			nDealRight = nBoxLeft-nSmallSize*5;
			nDealBottom = nDealTop + nPlainSize + 1;

			nBuyTop = nDealTop+rowHeight*3;
			nBuyBottom = nBuyTop+nPlainSize+1;

			nSellTop = nBuyTop + rowHeight;
			nSellBottom = nSellTop + nPlainSize+1;
			//<<end AXIS
      
			szBidPrice = FixPointToString(nBuyPriceBest[0]);
			szAskPrice = FixPointToString(nSellPriceBest[0]);
			szSellPrice = FixPointToString(nLastDeal);
			szPreviousClose = FixPointToString(nRefPrice);
			szUpBound = FixPointToString(nUpBound);
			szDownBound = FixPointToString(nDownBound);
			szTotalVolume = Convert.ToString(nTotalQuantity);
			// For anything but the TAIEX index, a last deal of 0 shows the previous close as the
			// sell price string.
			if(qbMain.CommodityType != Jalnotec.Stocks.QuotationBoard.enumCommodityType.IndexTaiex && nLastDeal == 0)
			    szSellPrice = szPreviousClose;

			// A 7-character upper limit string moves the value column left by half a bold
			// character.
			if(szUpBound.Length >= 7) // 自動調整成交價位置
				nSummaryRight -= nBoldSize/2;
			// The last deal is drawn twice: in summary row 0 and at the header position
			// nTopDealX/nTopDealY.
			DrawPrice(gMirror, nLastDeal, fontBold, nSummaryRight, 1);
			DrawPrice(gMirror, nLastDeal, fontBold, nTopDealX, nTopDealY);
			DrawChangeRate(nLastDeal,nRefPrice,fontBold, nSummaryRight, 2, rowHeight);
			// A rising hold trend replaces the best bid with an up arrow in the rise colour. A
			// falling one replaces the best ask with a down arrow.
			if(UWAddition.bHoldTrend == UWAddition.HOLD_TREND_RISE)
				gMirror.DrawString("↑", fontBold, new SolidBrush(colorRise), nSummaryRight,rowHeight*3+1); //以委買價區域表示持倉盈虧
			else
				DrawPrice(gMirror, nBuyPriceBest[0], fontBold, nSummaryRight, rowHeight*3+1);

			if(UWAddition.bHoldTrend == UWAddition.HOLD_TREND_FALL)
				gMirror.DrawString("↓", fontBold, new SolidBrush(colorFall), nSummaryRight,rowHeight*4+1); //以委賣價區域表示持倉盈虧
			else
				DrawPrice(gMirror, nSellPriceBest[0], fontBold, nSummaryRight, rowHeight*4+1);

			if(rowHeight*16 < nAppletHeight-2 )
			{
				// High shows the larger of the exchange and local highs. The exchange low is used
				// only when it is lower and above CommodityNullValue.
				if(nExgHighPrice> nHighPrice)
					DrawPrice(gMirror, nExgHighPrice, fontBold, nSummaryRight, rowHeight*14+1);
				else
					DrawPrice(gMirror, nHighPrice, fontBold, nSummaryRight, rowHeight*14+1);
				if(nExgLowPrice < nLowPrice && nExgLowPrice > CommodityNullValue)
					DrawPrice(gMirror, nExgLowPrice, fontBold, nSummaryRight, rowHeight*15+1);
				else
					DrawPrice(gMirror, nLowPrice, fontBold, nSummaryRight, rowHeight*15+1);
			}
			if(rowHeight*17 < nAppletHeight-2 )
				DrawPrice(gMirror, nOpenPrice, fontBold, nSummaryRight, rowHeight*16+1);
			// Row 17 shows the reference price only when no fixed deal volume is set; otherwise
			// that row holds the after-hours volume drawn further down.
			if(rowHeight*18 < nAppletHeight-2 && nRefPrice>0 && UWAddition.nFixDealVolume <=0)
				DrawPrice(gMirror, nRefPrice, fontBold, nSummaryRight, rowHeight*17+1);
			
			CountTotalSellBuy();

			// Below 1e9 the sum is divided by 100000 and rounded: 123456789 gives 1235萬. Above
			// that it is divided by 1e9 and truncated to hundredths after adding 0.005: 2345678901
			// gives 2.35億.
			if(dDealSum < 1000000000) 
			{
				dTemp = dDealSum/100000; 
				nDealSumUnits = (int)(dTemp + 0.5) ;
				szDealSum =	nDealSumUnits  + "萬";
			}
			else
			{
				dTemp = dDealSum/1000000000; 
				dTemp += 0.005;
				nDealSumUnits = (int)(dTemp*100) ;
				szDealSum =	(float)(nDealSumUnits/100f) + "億";
			}

			// nDivider is the largest of total volume, previous volume, best bid and ask
			// quantities and nDealSumUnits*10. Its printed width sets nVolumeX, the right edge of
			// the volume column. Below 1000 the width of "8888" is used, so the column never gets
			// narrower than four digits.
			int nDivider= nTotalQuantity;
			if(nDivider < UWAddition.nPrevVolume)
				nDivider = UWAddition.nPrevVolume;
			if(nDivider < nBuyQtyBest[0])
				nDivider = nBuyQtyBest[0];
			if(nDivider < nSellQtyBest[0])
				nDivider = nSellQtyBest[0];
			if(nDivider < nDealSumUnits*10)
				nDivider = nDealSumUnits*10;

			if(nDivider >= 1000) 
				nVolumeX = nSummaryLeft+Convert.ToInt32(gMirror.MeasureString(Convert.ToString(nDivider), fontBold).ToSize().Width);
			else
				nVolumeX = nSummaryLeft+Convert.ToInt32(gMirror.MeasureString("8888", fontBold).ToSize().Width);

			if(UWAddition.nFixBuyVolume == 0 && UWAddition.nFixSellVolume == 0)
			{
				gMirror.DrawString(Convert.ToString(nBuyQtyBest[0]), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*5+1, sfRightAlignment);
				gMirror.DrawString(Convert.ToString(nSellQtyBest[0]), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*6+1, sfRightAlignment);
			}
			else
			{
				gMirror.DrawString(Convert.ToString(UWAddition.nFixBuyVolume), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*5+1, sfRightAlignment);
				gMirror.DrawString(Convert.ToString(UWAddition.nFixSellVolume), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*6+1, sfRightAlignment);
			}
			gMirror.DrawString(Convert.ToString(nOuterVolume), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*7+1, sfRightAlignment);
			gMirror.DrawString(Convert.ToString(nInnerVolume), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*8+1, sfRightAlignment);

			// Scans back for the latest deal with a positive quantity, then for the one before it.
			// That earlier deal's price, or nRefPrice if there is none, goes to IsOuterDeal to
			// choose the rise or fall curve colour. With no such deal, 0 is shown in colorVolume.
			int nTailDealQuantity = 0;
			Color topColor = colorVolume;
			if(alDealList.Count > 0)
			{
				for(i=alDealList.Count-1; i >= 0; i--)
				{
					deal = (DEAL_NODE)alDealList[i];
					if(deal.nQuantity > 0)
					{
						nTailDealQuantity = deal.nQuantity; 
						int tempVal = nRefPrice;
						for(int j=i-1; j >= 0; j--)
						{
							deal = (DEAL_NODE)alDealList[j];
							if(deal.nQuantity > 0)
							{
								tempVal = deal.nPrice;
								break;
							}
						}
						if(IsOuterDeal(alDealList, i, tempVal))
							topColor = colorRiseCurve;
						else
							topColor = colorFallCurve;
						break;
					}
				}
			}
			gMirror.DrawString(Convert.ToString(nTailDealQuantity), fontBold, new SolidBrush(topColor), nVolumeX, rowHeight*9+1, sfRightAlignment);
			gMirror.DrawString(Convert.ToString(nTotalQuantity), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*10+1, sfRightAlignment);
			// Total volume is repeated at the top right only when the control is wider than 100
			// and the header deal sits in its left third. The 張 suffix is added only when the
			// width exceeds displaySpanMS.
			if(nAppletWidth > 100 && nTopDealX < nAppletWidth/3)
			{
				if(nAppletWidth > displaySpanMS)
					gMirror.DrawString(nTotalQuantity + "張", fontBold, new SolidBrush(colorVolume), nAppletWidth-1, nTopDealY, sfRightAlignment);
				else
					gMirror.DrawString(Convert.ToString(nTotalQuantity), fontBold, new SolidBrush(colorVolume), nAppletWidth-1, nTopDealY, sfRightAlignment);
			}
			gMirror.DrawString(Convert.ToString(UWAddition.nPrevVolume), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*11+1, sfRightAlignment);
			if(rowHeight*14 < nAppletHeight-2 )
			{
				gMirror.DrawString(szDealSum, fontBold, new SolidBrush(colorVolume), nVolumeX+nPlainSize, rowHeight*12+1, sfRightAlignment);
				gMirror.DrawString(Convert.ToString(nDealCount), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*13+1, sfRightAlignment);
			}
			if(rowHeight*14 < nAppletHeight-2 && UWAddition.nFixDealVolume>0 )
				gMirror.DrawString(Convert.ToString(UWAddition.nFixDealVolume), fontBold, new SolidBrush(colorVolume), nVolumeX, rowHeight*17+1, sfRightAlignment);

			// nTempUpBound is reused here as the right edge of the five-level quantity column.
			// When the side area is narrow, that edge lies five plain characters past the control
			// width.
			if(nAppletWidth - (nBoxLeft+nBoxWidth) > nPlainSize*5)
				nTempUpBound = nAppletWidth;
			else
				nTempUpBound = nAppletWidth + (nPlainSize*5);

			// Exports the row height and column x for price-5 mode. Outside that mode
			// szPrice5XStart is clamped to the control width.
			nPrice5RowHeight = rowHeight;
			nPrice5XStart = nAS;
			if(!fPrice5Mode)
			{
				if(nPrice5XStart < nAppletWidth)
					szPrice5XStart = Convert.ToString(nPrice5XStart);
				else
					szPrice5XStart = Convert.ToString(nAppletWidth);
			}

			// Asks fill rows 4 up to 0, so the best ask sits lowest, next to the bids. Bids fill
			// rows 8 to 12 with the best bid first. A zero quantity prints "--".
			for(i=0; i<5; i++)
			{
				int nRow = 4-i;
				DrawPrice(gMirror, nSellPriceBest[i], fontBold, nAS, rowHeight*nRow+9);
				if(nSellQtyBest[i] > 0)
					gMirror.DrawString(Convert.ToString(nSellQtyBest[i]), fontBold, new SolidBrush(colorVolume), nTempUpBound-1, rowHeight*nRow+10, sfRightAlignment);
				else
				{
					gMirror.DrawString("--", fontBold, new SolidBrush(colorVolume), nTempUpBound-1, rowHeight*nRow+10, sfRightAlignment);
				}
			}
			for(i=0; i<5; i++)
 			{
				DrawPrice(gMirror, nBuyPriceBest[i], fontBold, nAS, rowHeight*(8+i)+6);
				if(nBuyQtyBest[i] > 0)
					gMirror.DrawString(Convert.ToString(nBuyQtyBest[i]), fontBold, new SolidBrush(colorVolume), nTempUpBound-1, rowHeight*(8+i)+6, sfRightAlignment);
				else
					gMirror.DrawString("--", fontBold, new SolidBrush(colorVolume), nTempUpBound-1, rowHeight*(8+i)+6, sfRightAlignment);
			}
			// nBuyRate is the bid share of all five-level quantity in tenths of a percent,
			// defaulting to 500 (50.0%). Bids 300 and asks 100 give 750, shown as "75.0%".
			int nAllBuy=0, nAllSell=0, nBuyRate=500;
			int nTrendLeft = nAS;
			int nTrendWidth = nAppletWidth - nTrendLeft - 4;
			// The bar base lies halfway down row 7. The nBSTrend bounds are stored shifted down by
			// panelTop.Height.
			int nTrendBase = (rowHeight*7) + rowHeight/2 - 4;
			nBSTrendLeft = nTrendLeft;
			nBSTrendRight = nTrendLeft + nTrendWidth;
			nBSTrendTop = nTrendBase-(rowHeight-6)+ panelTop.Height;
			nBSTrendBottom = nTrendBase + panelTop.Height;

			// The width is clamped to 1 only after nBSTrendRight is stored, so the stored right
			// edge keeps the unclamped value.
			if(nTrendWidth <= 0) nTrendWidth = 1;
			for(i=0; i<5; i++)
			{
				nAllBuy += nBuyQtyBest[i];
				nAllSell += nSellQtyBest[i];
			}
			if(nAllBuy+nAllSell > 0)
				nBuyRate = nAllBuy*1000/(nAllBuy + nAllSell);
			szBest5Rate = nBuyRate/10 + "." + nBuyRate%10 +"%";
			Color riseColor = colorRise, fallColor = colorFall;
			// Each of rowHeight-6 passes draws two lines from the bar's ends to the split point,
			// raised by i pixels. The colours fade toward the background each pass, so two shaded
			// wedges meet at the bid/ask split.
			for(i=0; i<rowHeight-6; i++)
			{
				gMirror.DrawLine(new Pen(riseColor), nTrendLeft, nTrendBase, nTrendLeft + (nTrendWidth*nBuyRate/1000), nTrendBase - i);
				gMirror.DrawLine(new Pen(fallColor), nTrendLeft + nTrendWidth, nTrendBase, nTrendLeft + (nTrendWidth*nBuyRate/1000), nTrendBase - i);
				riseColor = LittleNearColor(riseColor, colorBackground);
				fallColor = LittleNearColor(fallColor, colorBackground);
			}

			//>>BOXX
			if((nBoxLeft + nBoxWidth < nAppletWidth-40) && (nBoxTop + nBoxHeight - nVolumeHeight < nAppletHeight-64) && false == fPrice5Mode )
			{
				// The odd-lot box goes right of the chart box when there is room and price-5 mode
				// is off. A volume panel taller than 90 spaces its lines further apart.
				int leftX = nBoxLeft + nBoxWidth + 4;
				int upY = nBoxTop + nBoxHeight - nVolumeHeight + (nSmallSize/2);
				int mY = nSmallSize + 1;
				if(nVolumeHeight > 90)
				{
					upY = upY + (nSmallSize/2);
					mY = mY + 2;
				}
				gMirror.DrawString("零股", fontSmall_0_caption, new SolidBrush(colorLabel), leftX, upY);
				gMirror.DrawString("買", fontSmall_0_caption, new SolidBrush(colorLabel), leftX, upY+mY);
				gMirror.DrawString("賣", fontSmall_0_caption, new SolidBrush(colorLabel), leftX, upY+(mY*2));
				gMirror.DrawString("成", fontSmall_0_caption, new SolidBrush(colorLabel), leftX, upY+(mY*3));
				gMirror.DrawString("量", fontSmall_0_caption, new SolidBrush(colorLabel), leftX, upY+(mY*4));

				leftX += nSmallSize;
				// When the last price string is shorter than the upper limit string, the three
				// odd-lot prices move half a small character left. The shift is undone before the
				// share count is drawn.
				if(szSellPrice.Length < szUpBound.Length) // 自動調整成交價位置
					leftX = leftX-(nSmallSize/2)-1;
				DrawPrice(gMirror, UWAddition.nRemnantBuy, fontSmall_0, leftX, upY+mY);
				DrawPrice(gMirror, UWAddition.nRemnantSell, fontSmall_0, leftX, upY+(mY*2));
				DrawPrice(gMirror, UWAddition.nRemnantDeal, fontSmall_0, leftX, upY+(mY*3));
				if(szSellPrice.Length < szUpBound.Length) // 自動調整成交價位置
					leftX = leftX+(nSmallSize/2)+1;
				string szRemnantDealShare;
				// Share counts up to 99999 print as is, up to 9999999 in thousands with K (1234567
				// gives 1234.567K), and otherwise in millions with M.
				if(UWAddition.nRemnantDealShare <= 99999)
					szRemnantDealShare = Convert.ToString(UWAddition.nRemnantDealShare);
				else if(UWAddition.nRemnantDealShare <= 9999999)
					szRemnantDealShare = UWAddition.nRemnantDealShare/1000f+"K";
				else
					szRemnantDealShare = UWAddition.nRemnantDealShare/1000000f+"M";

				gMirror.DrawString(szRemnantDealShare, fontSmall_0, new SolidBrush(colorVolume), leftX, upY+(mY*4));
			}
			//<<end BOXX

			nMeshUpBound = nUpBound;
			// The grid defaults to the full limit range and is narrowed only when the up limit is
			// more than 30% above a positive reference price.
			nMeshDownBound = nDownBound;
			if(nRefPrice > 0)
			{
				nTempUpBound = 0;
				if(nRefPrice != 0)
				{
					// The up limit is turned into a percent of nRefPrice. For differences of
					// 21474836 or more it divides first, because multiplying by 100 would pass
					// int.MaxValue.
					if( (nUpBound - nRefPrice) < 21474836 ) nTempUpBound = (nUpBound - nRefPrice) * 100/nRefPrice;
					else nTempUpBound = (nUpBound - nRefPrice)/nRefPrice * 100;
				}
				if(nTempUpBound > 30)
				{
					// nMaxDelta is the larger move of the high or low from the reference price;
					// sides equal to CommodityNullValue are ignored.
					nMaxDelta = 0;
					if(nHighPrice > CommodityNullValue)
						nMaxDelta = Math.Abs(nHighPrice - nRefPrice);
					if(nLowPrice > CommodityNullValue && nMaxDelta < Math.Abs(nRefPrice - nLowPrice))
						nMaxDelta = Math.Abs(nRefPrice - nLowPrice);
	
					nAS = 7;

					// Candidate percents step 7, 8, 9, 10, 12, 14, … (each step adds nAS/10+1).
					// From 1000 on, the price is divided by 100 before multiplying, to avoid
					// overflow.
					for(; nAS<nTempUpBound; nAS += nAS/10 + 1)
					{
						if(nAS < 1000)
							nDeltaPrice = nRefPrice*nAS/100;
						else
							nDeltaPrice = nRefPrice * (nAS/100);

						// When bDenominator is positive and below bFixPoint, the delta is
						// truncated to a multiple of 10^(bFixPoint-bDenominator). With a
						// difference of 2, 12345 becomes 12300.
						if(bDenominator > 0)
						if( bDenominator < bFixPoint)
							nDeltaPrice = nDeltaPrice/(int)Math.Pow(10, (int)(bFixPoint-bDenominator))*(int)Math.Pow(10, (int)(bFixPoint-bDenominator));

						// The first delta above 110% of nMaxDelta sets the bounds, each only if it
						// falls inside the limits. With reference 10000 and high 10500, 7% gives
						// 700 > 550, so the grid spans 9300 to 10700.
						if(nDeltaPrice > nMaxDelta*11/10)
						{
							if(nUpBound > nRefPrice + nDeltaPrice)
								nMeshUpBound = nRefPrice + nDeltaPrice;
							if(nDownBound < nRefPrice - nDeltaPrice)
								nMeshDownBound = nRefPrice - nDeltaPrice;
							break;
						}
					}
				}
			}

			//>>MESH
			DrawMesh();
			//<<end MESH
			//渲染內、外盤走勢圖
			if(nBoxWidth>270)
				DrawCurve(alDealList, colorRiseCurve, colorFallCurve, fShowPeak);
			else
				DrawCurve(alDealList, colorRiseCurve, colorFallCurve, false);
		}
		#endregion
	}
}
