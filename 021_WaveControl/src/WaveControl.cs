/*
 * Paints the quote screen onto gMirror and stores the resulting layout in fields. It first sizes
 * the row pitches from nAppletHeight. It then draws the caption column and summary values on the
 * left, and the best-five bid/ask ladder with two ratio bars on the right. For the "TIM" exchange
 * outside price5 mode it adds rows for index, basis or intrinsic/time value. Last, it works out
 * the vertical mesh bounds and calls DrawMesh and DrawCurve. Captions are English when iLanguage
 * is 1 and Chinese otherwise, and any exception is written to the error log.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WaveControl
{
    public partial class WaveControl : WaveChartBase
    {
	    private void DrawFuture()
	    {	    	
		    try
		    {		
			    // x is reused: first as a loop counter, then as the caption row index, then as an
			    // x coordinate. j likewise serves as a y coordinate, a right edge and a price
			    // step.
			    int x, i, j;
			    // smallx is the left edge of the summary value column. caption_x sits left of
			    // nSummaryLeft by about three plain characters plus half a bold one.
			    int smallx = nSummaryLeft + nSmallSize;
			    int caption_x = nSummaryLeft - (nPlainSize * 3 + nBoldSize / 2) - 1 + 2;
			    Color italic_color = NearColor(colorVolume, colorBackground);
			    italic_color = MoreNearColor(italic_color, colorVolume);
			    // fix_height is the row pitch of the left summary column and fix_height2 that of
			    // the right best-five column. Both start one pixel taller than the plain font and
			    // are grown below.
			    int fix_height = nPlainSize + 1;
			
			    int fix_height2 = nPlainSize + 1;
			    int end_id;
			    int price2_end_id;
			    int tmp_int = 18;
			    int tmp_int2 = 13;
			
				end_id = 0;
				// tmp_int is the number of summary rows the left pitch must fit: 23 when combined
				// quantities exist, 18 otherwise.
				if(nCombineTotalQty>0)
				{
					tmp_int = 18+5;
				}
				else
				{
				    tmp_int = 18;
				}
				
				// tmp_int2 is the row count for the right column: 18 for Index commodities, 15
				// otherwise.
				if(qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.Index)
				{
				    tmp_int2 = 13 + 5;
				}
				else
				{
				    tmp_int2 = 13 + 2;
				}
				
				// Grows the pitch until (fix_height + 1) * tmp_int reaches nAppletHeight - 10, by
				// at most 50 steps. Example: nPlainSize 12, tmp_int 18, height 400 stops at
				// fix_height 21, since 22 * 18 = 396 >= 390.
				for(x=0; x<50; x++)
			    {
				    if ((fix_height + 1) * tmp_int >= nAppletHeight - 10)
				    {
					    break;
				    }
				    fix_height++;
			    }
    			
			    // In price5 mode the left pitch keeps growing against tmp_int2, which is never
			    // larger than tmp_int, so the summary rows spread further apart. With the numbers
			    // above and tmp_int2 15 it ends at 25, since 26 * 15 = 390.
			    if(fPrice5Mode)
			    {
				    for(x=0;x<100; x++)
				    {
					    if ((fix_height + 1) * tmp_int2 >= nAppletHeight - 10)
					    {
						    break;
					    }
					    
					    fix_height++;
				    }
			    }
    			
			    // fix_height2 follows the same rule, using tmp_int2 only.
			    for(x=0; x<50; x++)
			    {
				    if ((fix_height2 + 1) * tmp_int2 >= nAppletHeight - 10)
				    {
					    break;
				    }
    				
				    fix_height2++;
			    }
    			
			    // Uses the same condition as the loop above, so it only adds rows when that loop
			    // stopped at its 50-step cap.
			    if(fPrice5Mode)
			    {
				    for(x=0; x<100; x++)
				    {
					    if ((fix_height2 + 1) * tmp_int2 >= nAppletHeight - 10)
					    {
						    break;
					    }
    					
					    fix_height2++;
				    }
			    }
    			
			    // price2_end_id is the left edge of the best-five column. When the strip right of
			    // the box is no wider than five plain characters, the column is placed 500 px past
			    // the control width so it draws outside. Example: width 800, box ending at 600,
			    // nPlainSize 12 gives 200 > 60, so the column starts at 600 + nSmallSize * 7 / 2 +
			    // 8.
			    if (nAppletWidth - (nBoxLeft + nBoxWidth) > nPlainSize * 5)
			    {
				    price2_end_id = nBoxLeft + nBoxWidth + (nSmallSize * 7 / 2) + 8;
			    }
			    else
			    {
				    price2_end_id = nAppletWidth+ 500;
			    }

				// Caption row x sits at y = x * fix_height + 1, the same pitch the values use
				// below, so each caption lines up with its value. Rows 0-11 are always drawn.
				// Later groups appear only when fix_height * N < nAppletHeight - 2, where N is the
				// row after the group, so one more full row must fit below.
				if (iLanguage == 1)
				{
					x = -1;

					x++; gMirror.DrawString("Trade ", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);
					

					x++; gMirror.DrawString("Bid   ", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("Ask   ", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("Change", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("Chg.% ", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("Prev. ", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("Settle", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("Open  ", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("High  ", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("Low   ", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++;
					{
						gMirror.DrawString("TotVol", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);
					}

					x++; gMirror.DrawString("OpenI.", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

					// N = 14 covers rows 12 and 13; the later tests extend this to rows 14-22 in
					// the same way.
					if (fix_height * 14 < nAppletHeight - 2)
					{
						x++; gMirror.DrawString("BidTrd", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("AskTrd", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}
					if (fix_height * 16 < nAppletHeight - 2)
					{
						x++; gMirror.DrawString("BidVol", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("AskVol", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);
					}
					if (fix_height * 18 < nAppletHeight - 2)
					{
						x++; gMirror.DrawString("BidOrd", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("AskOrd", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}
					if (fix_height * 19 < nAppletHeight - 2)
					{
						x++; gMirror.DrawString("CTotalVol", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}
					if (fix_height * 21 < nAppletHeight - 2)
					{
						x++; gMirror.DrawString("CBidVol", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("CAskVol", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}
					if (fix_height * 23 < nAppletHeight - 2)
					{
						x++; gMirror.DrawString("CBidOrd", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("CAskOrd", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}
				}
				else
				{
					x = -1;

					x++; gMirror.DrawString("成　交", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);
					

					x++; gMirror.DrawString("委買價", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("委賣價", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("漲　跌", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("漲跌幅", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("參考價", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("結算價", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("開　盤", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("最　高", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++; gMirror.DrawString("最　低", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

					x++;
					{
						gMirror.DrawString("總　量", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);
					}

					// The open interest caption switches to the second label only when the
					// upper-cased exchange id is "TIM" and nSettlementPrice is not positive; the
					// English branch always draws one label.
					if (nSettlementPrice > 0 || !szExchangeID.ToUpper().Equals("TIM"))
					{
						x++; gMirror.DrawString("未平倉", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);
					}
					else
					{
						x++; gMirror.DrawString("昨　倉", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);
					}
					if (fix_height * 14 < nAppletHeight - 2)
					{
						x++; gMirror.DrawString("買成筆", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("賣成筆", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}
					if (fix_height * 16 < nAppletHeight - 2)
					{
						x++; gMirror.DrawString("委買口", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("委賣口", fontPlain, new SolidBrush(colorLabel), caption_x, x * fix_height + 1);
					}
					if (fix_height * 18 < nAppletHeight - 2)
					{
						x++; gMirror.DrawString("委買筆", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("委賣筆", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}
					// In this branch the combined rows also require nCombineTotalQty > 0, as the
					// value rows further down do.
					if (fix_height * 19 < nAppletHeight - 2 && nCombineTotalQty > 0)
					{
						x++; gMirror.DrawString("合總量", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}
					if (fix_height * 21 < nAppletHeight - 2 && nCombineTotalQty > 0)
					{
						x++; gMirror.DrawString("合買口", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("合賣口", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}
					if (fix_height * 23 < nAppletHeight - 2 && nCombineTotalQty > 0)
					{
						x++; gMirror.DrawString("合買筆", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);

						x++; gMirror.DrawString("合賣筆", fontPlain, new SolidBrush(colorLabel2), caption_x, x * fix_height + 1);
					}					
				}
				
				// The best-ask and best-bid markers sit on rows 5 and 6 of the fix_height2 grid.
				// They fall between the ask ladder on rows 0-4 and the bid ladder on rows 7-11,
				// with the same +9 offset.
				if (iLanguage == 1)
				{
					gMirror.DrawString("↑Best Ask", fontPlain, new SolidBrush(colorLabel), price2_end_id, fix_height2 * 5 + 9);
				}
				else
				{
					gMirror.DrawString("↑最佳賣價", fontPlain, new SolidBrush(colorLabel), price2_end_id, fix_height2 * 5 + 9);
				}

				if (iLanguage == 1)
				{
					gMirror.DrawString("↓Best Bid", fontPlain, new SolidBrush(colorLabel), price2_end_id, fix_height2 * 6 + 9);
				}
				else
				{
					gMirror.DrawString("↓最佳買價", fontPlain, new SolidBrush(colorLabel), price2_end_id, fix_height2 * 6 + 9);
				}	
				
				// Captions for the extra right-column rows are drawn only for "TIM" outside price5
				// mode. end_id counts fix_height2 rows, and the value code further down rebuilds
				// end_id from 11 in a matching order.
				if (szExchangeID.Equals("TIM") && !fPrice5Mode)
				{
					// Starting at 14 leaves rows 12-14 free for the derived-price button and the
					// two derived rows drawn further down.
					if (bOption == 0x4E && qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.Index)
					{
						end_id = 14;
					}
					else
					{
						end_id = 11;
					}

					// The cash row caption is skipped for TWFutureOption; the nLastIndex value
					// drawn below uses the same exclusion.
					if (qbMain.CommodityType != Jalnotec.Stocks.QuotationBoard.enumCommodityType.TWFutureOption)
					{
						end_id++;
						if (iLanguage == 1)
						{
							gMirror.DrawString("  Cash", fontPlain, new SolidBrush(colorLabel2), price2_end_id - nPlainSize, fix_height2 * end_id + 4);
						}
						else
						{
							gMirror.DrawString("　現貨", fontPlain, new SolidBrush(colorLabel2), price2_end_id - nPlainSize, fix_height2 * end_id + 4);
						}
					}
					
					// For 0x4E only Index commodities get a basis caption, which is szBasisName in
					// the Chinese branch. Every other bOption gets two caption rows, shifted three
					// plain characters left in English.
					if (bOption == 0x4E)
					{
						if(qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.Index)
						{
							end_id++;
							if (iLanguage == 1)
							{
								gMirror.DrawString(" Basis", fontPlain, new SolidBrush(colorLabel2), price2_end_id - nPlainSize, fix_height2 * end_id + 4);
							}
							else
							{
								gMirror.DrawString(szBasisName, fontPlain, new SolidBrush(colorLabel2), price2_end_id - nPlainSize, fix_height2 * end_id + 4);
							}
						}
					}
					else
					{
						if (iLanguage == 1)
						{
							end_id++;
							gMirror.DrawString(" Intrinsic", fontPlain, new SolidBrush(colorLabel2), price2_end_id - nPlainSize * 3, fix_height2 * end_id + 4);
							end_id++;
							gMirror.DrawString(" TimeValue", fontPlain, new SolidBrush(colorLabel2), price2_end_id - nPlainSize * 3, fix_height2 * end_id + 4);
						}
						else
						{
							end_id++;
							gMirror.DrawString("內含價", fontPlain, new SolidBrush(colorLabel2), price2_end_id - nPlainSize, fix_height2 * end_id + 4);
							end_id++;
							gMirror.DrawString("時間價", fontPlain, new SolidBrush(colorLabel2), price2_end_id - nPlainSize, fix_height2 * end_id + 4);
						}
					}

				    // The legend appears only when there are 40 px to the right of the box and 64
				    // px below the volume area, and never for TWFutureOption.
				    if (nBoxLeft + nBoxWidth < nAppletWidth - 40 && nBoxTop + nBoxHeight - nVolumeHeight < nAppletHeight - 64
				        && qbMain.CommodityType != Jalnotec.Stocks.QuotationBoard.enumCommodityType.TWFutureOption)
				    {
					    // The nSpotLogo and nFutureLogo fields keep these positions after this
					    // call. The *1 fields hold the text positions and the *2 fields the point
					    // just below each sample line.
					    nSpotLogoX1 = nBoxLeft + nBoxWidth + 4;
					    nSpotLogoY1 = nBoxTop + nBoxHeight - nVolumeHeight + 24 + 3;
					    nFutureLogoX1 = nBoxLeft + nBoxWidth + 4;
					    nFutureLogoY1 = nBoxTop + nBoxHeight - nVolumeHeight + nSmallSize + 26 + 3;

					    if (iLanguage == 1)
					    {
						    gMirror.DrawString("Cash", fontSmall_0, new SolidBrush(colorLabel), nSpotLogoX1, nSpotLogoY1);
    					    
						    gMirror.DrawString("fut.", fontSmall_0, new SolidBrush(colorLabel), nFutureLogoX1, nFutureLogoY1);
					    }
					    else
					    {
						    gMirror.DrawString("現貨", fontSmall_0_caption, new SolidBrush(colorLabel), nSpotLogoX1, nSpotLogoY1);
    					    
						    gMirror.DrawString("期貨", fontSmall_0_caption, new SolidBrush(colorLabel), nFutureLogoX1, nFutureLogoY1);
					    }

					    // Each sample line is five 3 px diagonal segments forming a 15 px zigzag.
					    // The spot row uses one colour; the future row, nSmallSize + 2 lower,
					    // alternates the rise and fall colours.
					    x = nBoxLeft + nBoxWidth + nSmallSize * 2 + 5;
					    j = nBoxTop + nBoxHeight - nVolumeHeight + (nSmallSize / 2) + 24 + 3;
					    gMirror.DrawLine(new Pen(colorSpotCurve), x, j, x + 3, j - 3);
					    gMirror.DrawLine(new Pen(colorSpotCurve), x + 3, j - 3, x + 6, j);
					    gMirror.DrawLine(new Pen(colorSpotCurve), x + 6, j, x + 9, j - 3);
					    gMirror.DrawLine(new Pen(colorSpotCurve), x + 9, j - 3, x + 12, j);
					    gMirror.DrawLine(new Pen(colorSpotCurve), x + 12, j, x + 15, j - 3);
					    nSpotLogoX2 = x;
					    nSpotLogoY2 = j + 4;
					    j = j + nSmallSize + 2;
					    gMirror.DrawLine(new Pen(colorRiseCurve), x, j, x + 3, j - 3);
					    gMirror.DrawLine(new Pen(colorFallCurve), x + 3, j - 3, x + 6, j);
					    gMirror.DrawLine(new Pen(colorRiseCurve), x + 6, j, x + 9, j - 3);
					    gMirror.DrawLine(new Pen(colorFallCurve), x + 9, j - 3, x + 12, j);
					    gMirror.DrawLine(new Pen(colorRiseCurve), x + 12, j, x + 15, j - 3);
					    nFutureLogoX2 = x;
					    nFutureLogoY2 = j + 4;
				    }
			    }	
				
			    // Sets the deal, buy and sell bands for summary rows 0-2, from the left edge to
			    // nSmallSize * 5 left of the box, each nPlainSize + 1 tall at fix_height pitch.
			    // When the condition fails, the earlier values stay.
			    if(nSettlementMonth > 0 && nSummaryLeft > 0)
			    {
				    nDealLeft = 0;
				    nDealTop = 0;
				    nDealRight = nBoxLeft - (nSmallSize * 5);
				    nDealBottom = nDealTop + nPlainSize + 1;
				    nBuyTop = nDealTop + fix_height;
				    nBuyBottom = nBuyTop + nPlainSize + 1;
				    nSellTop = nBuyTop + fix_height;
				    nSellBottom = nSellTop + nPlainSize + 1;
			    }
    			
			    // Stores text copies of the key prices through FixPointToString. With no last deal
			    // (0) the sell-price text falls back to the previous-close text.
			    szBidPrice = FixPointToString(nBuyPriceBest[0]);
			    szAskPrice = FixPointToString(nSellPriceBest[0]);
			    szSellPrice = FixPointToString(nLastDeal);
			    szPreviousClose = FixPointToString(nRefPrice);
			    szUpBound = FixPointToString(nUpBound);
			    szDownBound = FixPointToString(nDownBound);
			    szTotalVolume = ""+nTotalQuantity;
    			
			    if (nLastDeal == 0)
			    {
				    szSellPrice = szPreviousClose;
			    }

			    // When the up-limit text has 8 or more characters, the value column moves half a
			    // bold character left so wider prices fit.
			    if (szUpBound.Length >= 8)
			    {
				    smallx = smallx - (nBoldSize / 2);
			    }

			    // The last deal is drawn twice: on summary row 0 and at nTopDealX/nTopDealY. The
			    // best bid goes on row 1 and the best ask on row 2.
			    DrawPrice(gMirror, nLastDeal, fontBold, smallx, 1);
			    DrawPrice(gMirror, nLastDeal, fontBold, nTopDealX, nTopDealY);
			    DrawPrice(gMirror, nBuyPriceBest[0], fontBold, smallx, fix_height + 1);
			    DrawPrice(gMirror, nSellPriceBest[0], fontBold, smallx, fix_height * 2 + 1);
			    DrawChangeRate(nLastDeal, nRefPrice, fontBold, smallx, 4, fix_height);
    		
			    // A zero reference price is drawn as CommodityNullValue.
			    if (nRefPrice != 0)
			    {
				    DrawPrice(gMirror, nRefPrice, fontBold, smallx, fix_height * 5 + 1);
			    }
			    else
			    {
				    DrawPrice(gMirror, CommodityNullValue, fontBold, smallx, fix_height * 5 + 1);
			    }

			    DrawPrice(gMirror, nSettlementPrice, fontBold, smallx, fix_height * 6 + 1);
			    DrawPrice(gMirror, nOpenPrice, fontBold, smallx, fix_height * 7 + 1);

				// The High row shows the larger of the exchange high and nHighPrice.
				if (nExgHighPrice > nHighPrice)
				{
					DrawPrice(gMirror, nExgHighPrice, fontBold, smallx, fix_height * 8 + 1);
				}
				else
				{
					DrawPrice(gMirror, nHighPrice, fontBold, smallx, fix_height * 8 + 1);
				}

				// The exchange low is used only when it is above CommodityNullValue and either
				// nLowPrice is unset or the exchange low is lower.
				if (nExgLowPrice > CommodityNullValue && (nLowPrice == CommodityNullValue || nExgLowPrice < nLowPrice))
				{
					DrawPrice(gMirror, nExgLowPrice, fontBold, smallx, fix_height * 9 + 1);
				}
				else
				{
					DrawPrice(gMirror, nLowPrice, fontBold, smallx, fix_height * 9 + 1);
				}

			    // temp_i becomes the right edge for the right-aligned volume values, taken from
			    // the largest of five counts. Example: a maximum of 12345 gives nSummaryLeft +
			    // width("12345"); a maximum of 300 measures "8888", so the column is never
			    // narrower than four digits.
			    int temp_i;
			    tmp_int = nTotalQuantity;
			    if (tmp_int < nOpenIntrest)
			    {
				    tmp_int = nOpenIntrest;
			    }
			    if (tmp_int < nBuyQuantity)
			    {
				    tmp_int = nBuyQuantity;
			    }
			    if (tmp_int < nSellQuantity)
			    {
				    tmp_int = nSellQuantity;
			    }
			    if (tmp_int < nCombineTotalQty)
			    {
				    tmp_int = nCombineTotalQty;
			    }
			    if (tmp_int >= 1000)
			    {
				    temp_i = nSummaryLeft + gMirror.MeasureString("" + tmp_int, fontBold).ToSize().Width;
			    }
			    else
			    {
				    temp_i = nSummaryLeft + gMirror.MeasureString("8888", fontBold).ToSize().Width;
			    }

			    // Total volume (row 10) and open interest (row 11) are drawn only when a twelfth
			    // row fits.
			    if (fix_height * 12 < nAppletHeight - 2)
			    {
				    // nTQFixPoint values 0, -3, -4, -6 and -8 each pick a unit suffix, or none for
				    // 0, and any other value draws the bare number. The number itself is not
				    // scaled here.
				    if (nTQFixPoint == 0)
				    {
					    gMirror.DrawString("" + nTotalQuantity, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 10 + 1, sfRightAlignment);
				    }
				    else if (nTQFixPoint == -3)
				    {
					    gMirror.DrawString("" + nTotalQuantity + "K", fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 10 + 1, sfRightAlignment);
				    }
				    else if (nTQFixPoint == -4)
				    {
					    gMirror.DrawString("" + nTotalQuantity + "萬", fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 10 + 1, sfRightAlignment);
				    }
				    else if (nTQFixPoint == -6)
				    {
					    gMirror.DrawString("" + nTotalQuantity + "M", fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 10 + 1, sfRightAlignment);
				    }
				    else if (nTQFixPoint == -8)
				    {
					    gMirror.DrawString("" + nTotalQuantity + "億", fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 10 + 1, sfRightAlignment);
				    }
				    else
				    {
					    gMirror.DrawString("" + nTotalQuantity, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 10 + 1, sfRightAlignment);
				    }

				    // plot codes for open interest
				    if (nOpenIntrest > 0)
				    {
					    // Zero or negative open interest shows "--".
					    gMirror.DrawString("" + nOpenIntrest, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 11 + 1, sfRightAlignment);
				    }
				    else
				    {
					    gMirror.DrawString("--", fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 11 + 1, sfRightAlignment);
				    }
			    }

			    // The total quantity is also drawn right-aligned at the control's right edge on
			    // the top line when the control is wider than 100 and nTopDealX is in the left
			    // third.
			    if (nAppletWidth > 100 && nTopDealX < nAppletWidth / 3)
			    {
				    gMirror.DrawString("" + nTotalQuantity, fontBold, new SolidBrush(colorVolume), nAppletWidth - 1, nTopDealY, sfRightAlignment);
			    }

			    // Value rows 12-22 use the same height tests as their captions, so a value appears
			    // only with its caption. The combined rows also need nCombineTotalQty > 0.
			    if (fix_height * 14 < nAppletHeight - 2)	
			    {
				    gMirror.DrawString("" + nTotalBuyCount, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 12 + 1, sfRightAlignment);
				    gMirror.DrawString("" + nTotalSellCount, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 13 + 1, sfRightAlignment);
			    }
			    if (fix_height * 16 < nAppletHeight - 2)
			    {
				    gMirror.DrawString("" + nBuyQuantity, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 14 + 1, sfRightAlignment);
				    gMirror.DrawString("" + nSellQuantity, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 15 + 1, sfRightAlignment);
			    }
			    if (fix_height * 18 < nAppletHeight - 2)
			    {
				    gMirror.DrawString("" + nBuyOrder, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 16 + 1, sfRightAlignment);
				    gMirror.DrawString("" + nSellOrder, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 17 + 1, sfRightAlignment);
			    }
			    if (fix_height * 19 < nAppletHeight - 2 && nCombineTotalQty > 0)
			    {
				    gMirror.DrawString("" + nCombineTotalQty, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 18 + 1, sfRightAlignment);
			    }
			    if (fix_height * 21 < nAppletHeight - 2 && nCombineTotalQty > 0)
			    {
				    gMirror.DrawString("" + nCombineBuyQuantity, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 19 + 1, sfRightAlignment);
				    gMirror.DrawString("" + nCombineSellQuantity, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 20 + 1, sfRightAlignment);
			    }
			    if (fix_height * 23 < nAppletHeight - 2 && nCombineTotalQty > 0)
			    {
				    gMirror.DrawString("" + nCombineBuyOrder, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 21 + 1, sfRightAlignment);
				    gMirror.DrawString("" + nCombineSellOrder, fontBold, new SolidBrush(colorVolume), temp_i, fix_height * 22 + 1, sfRightAlignment);
			    }
    			
			    // x is the column's left edge and j its right edge. j is the control width when
			    // there is room, otherwise nPlainSize * 50 beyond it, matching the off-screen
			    // placement of price2_end_id.
			    x = price2_end_id;
			    
				if (nAppletWidth - (nBoxLeft + nBoxWidth) > nPlainSize * 5)
				{
					j = nAppletWidth;
				}
				else
				{
					j = nAppletWidth + nPlainSize * 50;
				}
			
			    // szPrice5XStart is updated only outside price5 mode. It is clamped to
			    // nAppletWidth when the column was pushed past the edge.
			    nPrice5RowHeight = fix_height2;
			    nPrice5XStart = x;

			    if (!fPrice5Mode)
			    {
				    if (nPrice5XStart < nAppletWidth)
				    {
					    szPrice5XStart = "" + nPrice5XStart;
				    }
				    else
				    {
					    szPrice5XStart = "" + nAppletWidth;
				    }
			    }

			    // Called before the in/out ratio below reads nTotalBuyQuantity and
			    // nTotalSellQuantity.
			    CountTotalSellBuy();

			    int tmp_x;
			    // temp_x places the quantity column three fifths of the way from x to j, plus 5.
			    // Example: x 500 and j 700 give 500 + 594 / 5 + 5 = 623.
			    int	temp_x = x + 3 * (j - x - 2) / 5 + 5;

			    // Asks are drawn upward, with the best (i = 0) on row 4 next to its marker and the
			    // fifth on row 0. Non-positive quantities show "--" while the price is still
			    // drawn.
			    for (i = 0; i < 5; i++)
			    {
				    tmp_x = 4 - i;

				    DrawPrice(gMirror, nSellPriceBest[i], fontBold, x, fix_height2 * tmp_x + 9);
				    if (nSellQtyBest[i] > 0)
				    {
					    gMirror.DrawString("" + nSellQtyBest[i], fontPlain, new SolidBrush(colorVolume), temp_x, fix_height2 * tmp_x + 9);
				    }
				    else
				    {
					    gMirror.DrawString("--", fontPlain, new SolidBrush(colorVolume), temp_x, fix_height2 * tmp_x + 9);
				    }
			    }

			    // Bids run downward from the best on row 7 to the fifth on row 11.
			    for (i = 0; i < 5; i++)
			    {
				    DrawPrice(gMirror, nBuyPriceBest[i], fontBold, x, fix_height2 * (7 + i) + 9);
				    if (nBuyQtyBest[i] > 0)
				    {
					    gMirror.DrawString("" + nBuyQtyBest[i], fontPlain, new SolidBrush(colorVolume), temp_x, fix_height2 * (7 + i) + 9);
				    }
				    else
				    {
					    gMirror.DrawString("--", fontPlain, new SolidBrush(colorVolume), temp_x, fix_height2 * (7 + i) + 9);
				    }
			    }

			    // The ratio bars cover marker rows 5-6. start_y lifts row 5's text top by half the
			    // gap between pitch and font height, and height spans two rows.
			    int iTmpBuyVol = 0, iTmpSellVol = 0;
			    int average_rate = 500;
			    int start_x = price2_end_id + 2;
			    int start_y = fix_height2 * 5 + 9 - (fix_height2 - nPlainSize) / 2;
			    int width = nAppletWidth - price2_end_id - 6;
			    int height = fix_height2 * 2;

			    // The bar areas are stored shifted down by panelTop.Height, the left half for the
			    // best-five ratio and the right half for the in/out ratio. They are computed from
			    // the width before it is clamped and halved.
			    nBSTrendLeft = start_x;
			    nBSTrendRight = start_x + width / 2;
			    nBSTrendTop = start_y + panelTop.Height;
			    nBSTrendBottom = start_y + fix_height2 * 2 + panelTop.Height;
			    nBSInOutLeft = start_x + width / 2;
			    nBSInOutRight = start_x + width;
			    nBSInOutTop = start_y + panelTop.Height;
			    nBSInOutBottom = start_y + fix_height2 * 2 + panelTop.Height;

			    // Keeps the width positive when the column starts at or beyond the right edge.
			    if (width <= 0)
			    {
				    width = 1;
			    }

			    // The best-five ratio weights the best level 5 down to the fifth at 1 and gives
			    // the bid share in per-mille. It is -1 with empty text when both sides are empty.
			    // Example: bids 10 at best and asks 30 at fifth give 50 and 30, so 50 * 1000 / 80
			    // = 625, "62.5%".
			    average_rate = -1;
			    szBest5Rate = "";
			    for (i = 0; i < 5; i++)
			    {
				    iTmpBuyVol += (5 - i) * nBuyQtyBest[i];
				    iTmpSellVol += (5 - i) * nSellQtyBest[i];
			    }
			    if (iTmpBuyVol + iTmpSellVol > 0)
			    {
				    average_rate = iTmpBuyVol * 1000 / (iTmpBuyVol + iTmpSellVol);				    
				    szBest5Rate = "" +  (average_rate / 10) + "." + (average_rate % 10) + "%";
			    }

			    // The in/out ratio is the buy share in per-mille of nTotalBuyQuantity and
			    // nTotalSellQuantity, falling back to nInnerVolume and nOuterVolume when the first
			    // pair sums to zero. It is -1 when both pairs do.
			    int inout_rate = -1;
			    szInOutRate = "";
			    if (nTotalBuyQuantity + nTotalSellQuantity > 0)
			    {
				    inout_rate = nTotalBuyQuantity * 1000 / (nTotalBuyQuantity + nTotalSellQuantity);
			    }
				
			    else if (nInnerVolume + nOuterVolume > 0)
			    {
				    inout_rate = nInnerVolume * 1000 / (nInnerVolume + nOuterVolume);
			    }				
			    if (inout_rate >= 0)
                {
                    szInOutRate = "" + (inout_rate / 10) + "." + (inout_rate % 10) + "%";
                }
			    Color up_color, down_color;
			    up_color = colorRise;
			    down_color = colorFall;
			    // Alpha 100 makes the bar fills semi-transparent, so the markers already drawn on
			    // these rows stay visible.
			    up_color = Color.FromArgb(100, up_color);
			    down_color = Color.FromArgb(100, down_color);

			    // Draws the midline across the whole bar area when either ratio exists.
			    if (average_rate >= 0 || inout_rate >= 0)
			    {
				    gMirror.DrawLine(new Pen(colorParLine), start_x, start_y + height / 2, start_x + width - 1, start_y + height / 2);
			    }

			    width = width / 2;

			    if (average_rate >= 0)
			    {
				    // Fall colour fills the top (1000 - rate) / 1000 of the height and rise colour
				    // the rest. Example: rate 625 and height 40 give 15 px on top and 25 px below;
				    // rate 500 meets at the midline.
				    gMirror.FillRectangle(new SolidBrush(down_color), start_x, start_y, width, height * ((float)(1000 - average_rate)) / 1000);
				    gMirror.FillRectangle(new SolidBrush(up_color), start_x, start_y + height * ((float)(1000 - average_rate)) / 1000, width, height * ((float)(average_rate)) / 1000);
			    }

			    if (inout_rate >= 0)
			    {
				    // The right half is one pixel wider than the left, so when the total width is
				    // odd the two halves still reach its end.
				    start_x = start_x + width;

				    gMirror.FillRectangle(new SolidBrush(down_color), start_x, start_y, width + 1, height * ((float)(1000 - inout_rate)) / 1000);
				    gMirror.FillRectangle(new SolidBrush(up_color), start_x, start_y + height * ((float)(1000 - inout_rate)) / 1000, width + 1, height * ((float)(inout_rate)) / 1000);
			    }

			    Color temp_color;

				// end_id restarts at 11 to walk the same rows as the captions. For 0x4E Index, row
				// 12 holds the button, whose bounds are stored with the panelTop offset; rows 13
				// and 14 hold the derived sell and buy values with a side caption at j - 2.
				end_id = 11;
				if (bOption == 0x4E && qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.Index)
				{
					end_id++;

					Size daySize = new Size(nPlainSize * 3 + 10 + 2, nPlainSize + 4 + 2);
					Point dayPoint = new Point(x, fix_height2 * end_id + 5);
					DrawButton(dayPoint.X, dayPoint.Y, daySize, "衍生價", fontPlain);
                     
						nBS_QueryDayDerived_Left = dayPoint.X;
						nBS_QueryDayDerived_Right = dayPoint.X + daySize.Width - 1;
						nBS_QueryDayDerived_Top = dayPoint.Y + panelTop.Height;
						nBS_QueryDayDerived_Bottom = dayPoint.Y + daySize.Height - 1 + panelTop.Height;
                     
					
					end_id++;
					DrawPrice(gMirror, nDerivedSellPrice, fontBold, x, fix_height2 * end_id + 5);
					gMirror.DrawString("" + nDerivedSellQuantity, fontBold, new SolidBrush(colorVolume), temp_x, fix_height2 * end_id + 5);
					gMirror.DrawString("賣", fontSmall_0_caption, new SolidBrush(colorLabel), j - 2, fix_height2 * end_id + 5, sfRightAlignment);

					end_id++;
					DrawPrice(gMirror, nDerivedBuyPrice, fontBold, x, fix_height2 * end_id + 5);
					gMirror.DrawString("" + nDerivedBuyQuantity, fontBold, new SolidBrush(colorVolume), temp_x, fix_height2 * end_id + 5);
					gMirror.DrawString("買", fontSmall_0_caption, new SolidBrush(colorLabel), j - 2, fix_height2 * end_id + 5, sfRightAlignment);
				}

			    // The index colour is rise above nIndexRefPrice, par when equal and fall below. A
			    // zero index shows "--" in par.
			    if (nLastIndex > nIndexRefPrice)
			    {
				    temp_color = colorRise;
			    }
			    else if (nLastIndex == nIndexRefPrice)
			    {
				    temp_color = colorPar;
			    }
			    else
			    {
				    temp_color = colorFall;
			    }

			    string temp_s = FixPointToString(nLastIndex);

			    if (nLastIndex == 0)
			    {
				    temp_color = colorPar;
				    temp_s = "--";
			    }

			    // Drawn on the next row under the same exchange, mode and type test as its cash
			    // caption.
			    if (szExchangeID.Equals("TIM") && !fPrice5Mode && qbMain.CommodityType != Jalnotec.Stocks.QuotationBoard.enumCommodityType.TWFutureOption)
				{
					end_id++;
					gMirror.DrawString(temp_s, fontBold, new SolidBrush(temp_color), j - 2, fix_height2 * end_id + 5, sfRightAlignment);
				}

			    // last_price is nLastDeal when that is above CommodityNullValue. Otherwise a
			    // non-TWFutureOption uses nRefPrice only when nLastDeal is 0, and a TWFutureOption
			    // only when it equals CommodityNullValue; any other case leaves 0.
			    temp_i = 0;
			    int last_price = 0;
			    if (nLastDeal > CommodityNullValue)
			    {
				    last_price = nLastDeal;
			    }
			    else if (qbMain.CommodityType != Jalnotec.Stocks.QuotationBoard.enumCommodityType.TWFutureOption)
			    {
				    if (nLastDeal == 0)
				    {
					    last_price = nRefPrice;
				    }
			    }
			    else if (nLastDeal == CommodityNullValue)
			    {
				    last_price = nRefPrice;
			    }

			    // For 0x4E temp_i is the index minus last_price, negated when szBasisName contains
			    // "價差". For 0x43 it is the index minus the strike, and for 0x50 the strike minus
			    // the index. Other bOption values leave 0.
			    if (bOption == 0x4E)
			    {
				    temp_i = nLastIndex - last_price;
				    if(szBasisName.IndexOf("價差")>=0)
				    {
					    temp_i = 0- temp_i;
				    }
			    }
			    else if (bOption == 0x43)
			    {
				    temp_i = nLastIndex - nStrikePrice;
			    }
			    else if (bOption == 0x50)
			    {
				    temp_i = nStrikePrice - nLastIndex;
			    }
			    
			    // Negative values are kept only for 0x4E and floored at zero otherwise. Example:
			    // 0x50 with strike 10000 and index 10200 gives -200, which becomes 0.
			    if (temp_i < 0)
			    {
					if( bOption != 0x4E )
					{
						temp_i = 0;
					}
			    }
			
			    if (temp_i > 0)
			    {
				    temp_color = colorRise;
			    }
			    else if (temp_i == 0)
			    {
				    temp_color = colorPar;
			    }
			    else
			    {
				    temp_color = colorFall;
			    }

			    string temp_theory;

			    // A negative value is written as "-" plus the text of its absolute value.
			    if (temp_i >= 0)
			    {
				    temp_theory = FixPointToString(temp_i);
			    }
			    else
			    {
				    temp_theory = "-" + FixPointToString(-temp_i);
			    }

			    // When the index reaches 100000000 the last character is dropped; an exception
			    // from trimming is swallowed, keeping the untrimmed text.
			    try
			    {
				    if (nLastIndex >= 100000000)
				    {
					    temp_theory = temp_theory.Substring(0, temp_theory.Length - 1);
				    }
			    }
			    catch (Exception)
			    {
			    }

			    // Shows "--" in par colour when the index or its reference is zero, or for 0x4E
			    // when there is no last price.
			    if (nLastIndex == 0 || nIndexRefPrice == 0 || (last_price == 0 && bOption == 0x4E))
			    {
				    temp_color = colorPar;
				    temp_theory = "--";
			    }
			    
			    // Drawn on the next row under the same test as the index row.
			    if (szExchangeID.Equals("TIM") && !fPrice5Mode && qbMain.CommodityType != Jalnotec.Stocks.QuotationBoard.enumCommodityType.TWFutureOption)
			    {
					end_id++;
					gMirror.DrawString(temp_theory, fontBold, new SolidBrush(temp_color), j - 2, fix_height2 * end_id + 5, sfRightAlignment);
			    }

			    // For bOption other than 0x4E, the new value is last_price minus the value above,
			    // or 0 without a positive last price. Example: 0x43, index 10500, strike 10000
			    // gives 500, and a last price of 650 gives 150. It uses the same colour and sign
			    // rules.
			    if (bOption != 0x4E)
			    {
					if (last_price > 0)
					{
						temp_i = last_price - temp_i;
					}
					else
					{
						temp_i = 0;
					}

				    if (temp_i > 0)
				    {
					    temp_color = colorRise;
				    }
				    else if (temp_i == 0)
				    {
					    temp_color = colorPar;
				    }
				    else
				    {
					    temp_color = colorFall;
				    }

				    if (temp_i >= 0)
				    {
					    temp_theory = FixPointToString(temp_i);
				    }
				    else
				    {
					    temp_theory = "-" + FixPointToString(-temp_i);
				    }

				    if (nLastIndex >= 100000000)
				    {
					    temp_theory = temp_theory.Substring(0, temp_theory.Length - 1);
				    }
				
				    // A TWFutureOption skipped the index and theory rows, so end_id steps twice
				    // and lands on row 13. Other types land on the next row.
				    if (szExchangeID.Equals("TIM") && !fPrice5Mode)
				    {
					    if (qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.TWFutureOption)
					    {
						    end_id++;
					    }
					    end_id++;
						gMirror.DrawString(temp_theory, fontBold, new SolidBrush(temp_color), j - 1, fix_height2 * end_id + 5, sfRightAlignment);
				    }
			    }
				
				// The mesh bounds default to the limit bounds, and the branches below may narrow
				// or replace them before DrawMesh is called.
				nMeshUpBound = nUpBound;
				nMeshDownBound = nDownBound;

                // For Index commodities the bounds become the session high and low, falling back
                // to the limits when zero, widened by positive spot extremes if fBoundWithSpot. A
                // TWFutureOption whose bounds coincide is extended on one side to reach nRefPrice.
                // Exceptions here are ignored.
                if (fBoundWithHL)
                {
                    try
                    {
                        tmp_int = 0;

                        tmp_int = 0;

                        if (qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.Index)
                        {
                            int i_h = nHighPrice == 0 ? nUpBound : nHighPrice;
                            int i_l = nLowPrice == 0 ? nDownBound : nLowPrice;

                            if (fBoundWithSpot)
                            {
                                if (nSpotHigh > 0 && nSpotHigh > i_h)
                                {
                                    i_h = nSpotHigh;
                                }

                                if (nSpotLow > 0 && nSpotLow < i_l)
                                {
                                    i_l = nSpotLow;
                                }
                            }
                            nMeshUpBound = i_h + tmp_int;
                            nMeshDownBound = i_l - tmp_int;
                        }
                        else if ((qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.TWFutureOption) && nMeshUpBound == nMeshDownBound)
                        {
                            if (nMeshUpBound < nRefPrice)
                            {
                                nMeshUpBound = nRefPrice;
                            }
                            else if (nMeshDownBound > nRefPrice)
                            {
                                nMeshDownBound = nRefPrice;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }                    
				
                // temp_i is the largest distance of the high or low from nRefPrice, also counting
                // the spot extremes when fBoundWithSpot is set and nSpotLow is positive.
                if (bOption == 0x4E && fWithBound && !fBoundWithHL)
				{
					temp_i = Math.Abs(nHighPrice - nRefPrice);
					if (temp_i < Math.Abs(nRefPrice - nLowPrice))
					{
						temp_i = Math.Abs(nRefPrice - nLowPrice);
					}

					if (fBoundWithSpot && nSpotLow > 0)
					{
						if (temp_i < Math.Abs(nSpotHigh - nRefPrice))
						{
							temp_i = Math.Abs(nSpotHigh - nRefPrice);
						}

						if (temp_i < Math.Abs(nRefPrice - nSpotLow))
						{
							temp_i = Math.Abs(nRefPrice - nSpotLow);
						}
					}

					// Tries price steps in per-mille of nRefPrice: 1-10 by 1, 12-20 by 2, 25-50 by
					// 5, then by 10, because each adjustment plus i-- combines with the loop's
					// i++. The first step above 110% of temp_i moves each side only if inside its
					// limit, then clamps. Example: ref 10000 and temp_i 150 pick 18 (180 > 165),
					// giving 9820-10180.
					for (i = 1; i < 1000; i++)
					{
						// When nRefPrice * i is not positive, it divides first, which gives a
						// coarser step.
						if (nRefPrice * i > 0)
						{
							j = nRefPrice * i / 1000;
						}
						else
						{
							j = nRefPrice / 1000 * i;
						}

						// Rounds the step down to a multiple of 10^(bFixPoint - bDenominator) when
						// bDenominator is between 0 and bFixPoint. Example: a gap of 1 turns 187
						// into 180.
						if (bDenominator > 0 && bDenominator < bFixPoint)
						{
							j = j / (int)Math.Pow(10, (bFixPoint - bDenominator)) * (int)Math.Pow(10, (bFixPoint - bDenominator));
						}

						if (j > temp_i * 11 / 10)
						{
							if (nUpBound > nRefPrice + j)
							{
								nMeshUpBound = nRefPrice + j;
							}
							if (nDownBound < nRefPrice - j)
							{
								nMeshDownBound = nRefPrice - j;
							}

							if (nMeshUpBound > nUpBound)
							{
								nMeshUpBound = nUpBound;
							}
							if (nMeshDownBound < nDownBound)
							{
								nMeshDownBound = nDownBound;
							}

							break;
						}

						if (i >= 50)
						{
							i = i + 10;
							i--;
						}
						else if (i >= 20)
						{
							i = i + 5;
							i--;
						}
						else if (i >= 10)
						{
							i = i + 2;
							i--;
						}
					}
				}
				else if (nRefPrice >= 0 && !fBoundWithHL)
				{
					temp_i = 0;
					j = 0;

					// j is the up limit's distance as a percent of nRefPrice. The 21474836 test
					// keeps the multiply by 100 within int range, and larger gaps divide first. A
					// zero reference sets 9.
					if (nRefPrice != 0 && nUpBound - nRefPrice < 21474836)
					{
						j = (nUpBound - nRefPrice) * 100 / nRefPrice;
					}
					else if (nRefPrice != 0)
					{
						j = (nUpBound - nRefPrice) / nRefPrice * 100;
					}
					else
					{
						j = 9;
					}

					if (nHighPrice != CommodityNullValue && temp_i < Math.Abs(nHighPrice - nRefPrice))
					{
						temp_i = Math.Abs(nHighPrice - nRefPrice);
					}
					if (nLowPrice != CommodityNullValue && temp_i < Math.Abs(nRefPrice - nLowPrice))
					{
						temp_i = Math.Abs(nRefPrice - nLowPrice);
					}

					// A limit under 10% (j < 10) breaks at once and keeps the limits. Otherwise
					// the search mirrors the one above, ignoring unset high and low and using
					// steps of 10000 * i when the reference is 0. Example: ref 10000, up 11000,
					// high 10100, low 9950 give temp_i 100, so x = 120 at i = 12 and the mesh is
					// 9880-10120.
					for (i = 1; i < 10000; i++)
					{
						if (j < 10)
						{
							break;
						}

						if (nRefPrice * i > 0)
						{
							x = nRefPrice * i / 1000;
						}
						else if (nRefPrice > 0)
						{
							x = nRefPrice / 1000 * i;
						}
						else
						{
							x = 10000 * i;
						}

						if (bDenominator > 0 && bDenominator < bFixPoint)
						{
							x = x / (int)Math.Pow(10, (bFixPoint - bDenominator)) * (int)Math.Pow(10, (bFixPoint - bDenominator));
						}

						if (x > temp_i * 11 / 10)
						{
							if (nUpBound > nRefPrice + x)
							{
								nMeshUpBound = nRefPrice + x;
							}
							if (nDownBound < nRefPrice - x)
							{
								nMeshDownBound = nRefPrice - x;
							}
                            
							if (nMeshUpBound > nUpBound)
							{
								nMeshUpBound = nUpBound;
							}
							if (nMeshDownBound < nDownBound)
							{
								nMeshDownBound = nDownBound;
							}
							break;
						}

						if (i >= 50)
						{
							i = i + 10;
							i--;
						}
						else if (i >= 20)
						{
							i = i + 5;
							i--;
						}
						else if (i >= 10)
						{
							i = i + 2;
							i--;
						}
					}
				}

			    // The simplify switch is placed just right of the box, 5 px below the top of the
			    // volume area.
			    nSimplifySwitchLeft = nBoxLeft + nBoxWidth + 3;
			    nSimplifySwitchTop = nBoxTop + nBoxHeight - nVolumeHeight + 5;

                DrawMesh();

				// The spot index curve is drawn before the main curve only for Index commodities
				// on "TIM" with fBoundWithSpot.
				if (qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.Index && 
				    qbMain.fKey.StringExchangeID == "TIM" && fBoundWithSpot)
                {
                    DrawCurve(alIndexList, colorSpotCurve, colorSpotCurve, false);
                }

                // The main curve uses alDealList unless the commodity is an Index on "TIM" with
                // fCurve off, which uses alKLine2List. fShowPeak is passed only when the box is
                // wider than 270.
                if (fCurve || qbMain.CommodityType != Jalnotec.Stocks.QuotationBoard.enumCommodityType.Index 
                    || qbMain.fKey.StringExchangeID != "TIM")
                {
                    if (nBoxWidth > 270)
                    {
                        DrawCurve(alDealList, colorRiseCurve, colorFallCurve, fShowPeak);
                    }
                    else
                    {
                        DrawCurve(alDealList, colorRiseCurve, colorFallCurve, false);
                    }
                }
                else
                {
                    if (nBoxWidth > 270)
                    {
                        DrawCurve(alKLine2List, colorRiseCurve, colorFallCurve, fShowPeak);
                    }
                    else
                    {
                        DrawCurve(alKLine2List, colorRiseCurve, colorFallCurve, false);
                    }
                }
		    }
		    catch (Exception e)
		    {
			    // Any exception ends the painting at the failing step and is logged; whatever was
			    // drawn before it stays.
			    Jalnotec.Common.EventLogs.WriteErrorLog(e.ToString());
		    }	    
        }
    }
}
