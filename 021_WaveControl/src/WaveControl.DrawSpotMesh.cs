/*
 * Draws the quote summary panel and the price grid of the intraday chart onto the offscreen
 * Graphics gMirror, sharing all positions, sizes, colors and prices through fields. DrawSpot
 * writes the row labels in English or Traditional Chinese, formats the summary strings and values,
 * then copies nUpBound/nDownBound into nMeshUpBound/nMeshDownBound before calling DrawMesh and
 * then DrawCurve. DrawCommon paints the gradient background, name, time, optional switches and the
 * fills and frames of the chart box. DrawMesh needs the mesh bounds set first; it widens a flat
 * range, labels the top and bottom prices, picks a grid step nUnit and draws grid lines above and
 * below the reference price.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WaveControl
{
	public partial class WaveControl : WaveChartBase
	{
		//=====================================
		#region Equip Code

		private void DrawSpot()
		{
			int nPos;

			// 必要數據
			int nSummaryX = nSummaryLeft + nBoldSize / 2;
			// nSummaryX is the value column and nSummaryX2 the label column, three plain-font
			// widths plus half a bold width further left; with nSummaryLeft 200, nPlainSize 12 and
			// nBoldSize 14 they are 207 and 158.
			int nSummaryX2 = nSummaryLeft - (nPlainSize * 3 + nBoldSize / 2) + 1;

			
			Color color = this.NearColor(colorVolume, colorBackground);
			color = this.MoreNearColor(color, colorVolume);

			// Y 值和 Y 間距
			int nSummaryY = nPlainSize + 1;
			// The row pitch starts at font height plus one and grows a pixel per step while rows
			// 0..7 still fit above nAppletHeight - 10, for at most SECOND_TO_RETRY steps; with
			// font 12 and height 120 it goes 13, 14, 15 and stops because 16 * 7 = 112 reaches
			// 110.
			for(nPos = 0; nPos < SECOND_TO_RETRY; nPos ++)
			{
				if ((nSummaryY + 1) * 7 >= nAppletHeight - 10)
					break;
				nSummaryY ++;
			}

			// 套表
			if (iLanguage == 1)
			{
				// English
				gMirror.DrawString("Last  ", fontPlain, new SolidBrush(colorLabel), nSummaryX2, 0);
				// Each label row sits at a multiple of the pitch, the first row at y = 0.
				gMirror.DrawString("Change", fontPlain, new SolidBrush(colorLabel), nSummaryX2, nSummaryY);
				gMirror.DrawString("C.Rate", fontPlain, new SolidBrush(colorLabel), nSummaryX2, nSummaryY * 2);
				gMirror.DrawString("Prev. ", fontPlain, new SolidBrush(colorLabel2), nSummaryX2, nSummaryY * 3);
				gMirror.DrawString("Open  ", fontPlain, new SolidBrush(colorLabel2), nSummaryX2, nSummaryY * 4);
				gMirror.DrawString("High  ", fontPlain, new SolidBrush(colorLabel), nSummaryX2, nSummaryY * 5);
				gMirror.DrawString("Low   ", fontPlain, new SolidBrush(colorLabel), nSummaryX2, nSummaryY * 6);
				// The total volume row appears only for a positive quantity, matching the value
				// drawn further down.
				if (nTotalQuantity > 0)
					gMirror.DrawString("TotVol", fontPlain, new SolidBrush(colorLabel2), nSummaryX2, nSummaryY * 7);
				// Only the English layout adds this label at the left edge, below the chart box.
				gMirror.DrawString("Last", fontPlain, new SolidBrush(colorLabel), 1, nBoxTop + nBoxHeight + nPlainSize * 3 / 2);
			}
			else
			{
				// Traditional Chinese
				string szTemp;
				szTemp = "指　數";
				// The first row's label depends on the market: under fTaiwanSort a stock code
				// starting with 'V' in either case changes it, otherwise the futures name is
				// searched for two substrings.
				if (fTaiwanSort == true)
				{
					// The length check keeps the [0] index from throwing on an empty code.
					if (this.szStockCode.Length > 0 && (this.szStockCode.ToUpper())[0] == 'V')
						szTemp = "淨　值";
				}
				else
				{
					if (this.szFutureName.IndexOf("幣") >= 0 || this.szFutureName.IndexOf("現貨") >= 0)
						szTemp = "現　貨";
				}
				gMirror.DrawString(szTemp, fontPlain, new SolidBrush(colorLabel), nSummaryX2, 0);
				gMirror.DrawString("漲　跌", fontPlain, new SolidBrush(colorLabel), nSummaryX2, nSummaryY);
				gMirror.DrawString("漲跌幅", fontPlain, new SolidBrush(colorLabel), nSummaryX2, nSummaryY * 2);
				gMirror.DrawString("昨　收", fontPlain, new SolidBrush(colorLabel2), nSummaryX2, nSummaryY * 3);
				gMirror.DrawString("開　盤", fontPlain, new SolidBrush(colorLabel2), nSummaryX2, nSummaryY * 4);
				gMirror.DrawString("最　高", fontPlain, new SolidBrush(colorLabel), nSummaryX2, nSummaryY * 5);
				gMirror.DrawString("最　低", fontPlain, new SolidBrush(colorLabel), nSummaryX2, nSummaryY * 6);
				if (nTotalQuantity > 0)
					gMirror.DrawString("總　量", fontPlain, new SolidBrush(colorLabel2), nSummaryX2, nSummaryY * 7);
			}
			// Bid and ask strings are reset to "0"; the others are converted from the fixed-point
			// price fields.
			szBidPrice = "0";
			szAskPrice = "0";
			szSellPrice = this.FixPointToString(nLastDeal);
			szPreviousClose = this.FixPointToString(nRefPrice);
			szUpBound = this.FixPointToString(nUpBound);
			szDownBound = this.FixPointToString(nDownBound);
			szTotalVolume = nTotalQuantity.ToString();

			// With no trade yet, the last price string falls back to the previous close.
			if (nLastDeal == 0)
				szSellPrice = szPreviousClose;

			// 值, 位置偏移
			if (this.szUpBound.Length >= 7)
				nSummaryX -= nBoldSize / 2;

			// 價量統計數值
			DrawPrice(gMirror, nLastDeal, fontBold, nSummaryX, 1);
			// The last price is drawn twice, once in the summary and once at nTopDealX/nTopDealY.
			DrawPrice(gMirror, nLastDeal, fontBold, nTopDealX, nTopDealY);
			DrawChangeRate(nLastDeal, nRefPrice, fontBold, nSummaryX, 2, nSummaryY);
			// Values sit one pixel lower than their labels.
			DrawPrice(gMirror, nRefPrice, fontBold, nSummaryX, nSummaryY * 3 + 1);
			DrawPrice(gMirror, nOpenPrice, fontBold, nSummaryX, nSummaryY * 4 + 1);
			DrawPrice(gMirror, nHighPrice, fontBold, nSummaryX, nSummaryY * 5 + 1);
			DrawPrice(gMirror, nLowPrice, fontBold, nSummaryX, nSummaryY * 6 + 1);
			if (nTotalQuantity > 0)
			{
				// nTQFixPoint only chooses a suffix appended to the unchanged quantity, with -3,
				// -4, -6 and -8 matching K, 萬, M and 億; any other value prints the bare number, so
				// 1234 with -3 shows "1234K".
				if (nTQFixPoint == 0)
					gMirror.DrawString(nTotalQuantity.ToString(), fontBold, new SolidBrush(colorVolume), nSummaryX, nSummaryY * 7 + 1);
				else if (nTQFixPoint == -3)
					gMirror.DrawString(nTotalQuantity.ToString() + "K", fontBold, new SolidBrush(colorVolume), nSummaryX, nSummaryY * 7 + 1);
				else if (nTQFixPoint == -4)
					gMirror.DrawString(nTotalQuantity.ToString() + "萬", fontBold, new SolidBrush(colorVolume), nSummaryX, nSummaryY * 7 + 1);
				else if (nTQFixPoint == -6)
					gMirror.DrawString(nTotalQuantity.ToString() + "M", fontBold, new SolidBrush(colorVolume), nSummaryX, nSummaryY * 7 + 1);
				else if (nTQFixPoint == -8)
					gMirror.DrawString(nTotalQuantity.ToString() + "億", fontBold, new SolidBrush(colorVolume), nSummaryX, nSummaryY * 7 + 1);
				else
					gMirror.DrawString(nTotalQuantity.ToString(), fontBold, new SolidBrush(colorVolume), nSummaryX, nSummaryY * 7 + 1);
			}

			// 走勢圖
			nMeshUpBound = nUpBound;
			// DrawMesh works on these copies and may widen them, while nUpBound/nDownBound stay as
			// they are for the label checks.
			nMeshDownBound = nDownBound;

			// The grid is drawn before the curve so the curve is painted over it.
			this.DrawMesh();
			// Peak markers are allowed only when the box is wider than 270 pixels; narrower boxes
			// pass false whatever fShowPeak holds.
			if (nBoxWidth > 270)
				this.DrawCurve(alIndexList, colorRiseCurve, colorFallCurve, this.fShowPeak);
			else
				this.DrawCurve(alIndexList, colorRiseCurve, colorFallCurve, false);
		}

		// For OnPaint and paint
		private void DrawCommon()
		{
			// Drawing background
			if (this.colorGradient != this.colorBackground)
			{
				// Lines are drawn from the top and bottom edges toward the middle, so the gradient
				// is symmetric; the color steps toward the background every nAppletHeight / 100 +
				// 1 rows, so a 250 pixel tall control changes it every third row.
				int nPos;
				Color color = this.colorGradient;
				for(nPos = 0; nPos <= nAppletHeight / 2 + 1; nPos ++)
				{
					if (nPos % (nAppletHeight / 100 + 1) == 0)
						color = LittleNearColor(color, colorBackground);
					gMirror.DrawLine(new Pen(color), 0, nPos, nAppletWidth, nPos);
					gMirror.DrawLine(new Pen(color), 0, nAppletHeight - nPos, nAppletWidth, nAppletHeight - nPos);
				}
			}

			// 股名
			this.DrawNameCode();

			// 時間
			this.DrawDataTime();

			// 真右買賣報價切換開關
			if (fRightSideSwitch && fPrice5Mode == false)
				DrawRightSideSwitch();

			// 一般及簡要切換之開關
			if (fSimplifySwitch && fTaiwanStock == false &&
				fTaiwanIndex == false && fTaiwanSort == false)
				DrawSimplifySwitch();

			// ToArgb compares only channel values, so a named color and an equal ARGB color count
			// as the same and no fill is drawn.
			if (colorCurveBoxBackground.ToArgb() != colorBackground.ToArgb())
				gMirror.FillRectangle(new SolidBrush(colorCurveBoxBackground), nBoxLeft, nBoxTop, 
					nBoxWidth, nPriceHeight);

			// The volume area fills the bottom nVolumeHeight pixels of the box.
			if (colorVolBarBoxBackground.ToArgb() != colorBackground.ToArgb())
				gMirror.FillRectangle(new SolidBrush(colorVolBarBoxBackground), nBoxLeft, nBoxTop + nBoxHeight - nVolumeHeight, 
					nBoxWidth, nVolumeHeight);
			
		// The light outer frame is drawn only when its color can be told apart from both the
		// background and the price area fill.
		if (colorFrame3.ToArgb() != colorBackground.ToArgb() &&
			colorFrame3.ToArgb() != colorCurveBoxBackground.ToArgb())
			{
				gMirror.DrawRectangle(new Pen(colorFrame3), nBoxLeft, nBoxTop, nBoxWidth + 2, nBoxHeight + 2);
			}

			// Frame of box
			gMirror.DrawRectangle(new Pen(colorFrame), nBoxLeft - 1, nBoxTop - 1, nBoxWidth + 2, nBoxHeight + 2);
			// This line separates the price area from the volume area.
			gMirror.DrawLine(new Pen(colorFrame), nBoxLeft - 1, nBoxTop + nPriceHeight + 1, 
				nBoxLeft + nBoxWidth + 1, nBoxTop + nPriceHeight + 1);
			
			
			if (colorFrame3.ToArgb() != colorBackground.ToArgb() &&
				colorFrame3.ToArgb() != colorCurveBoxBackground.ToArgb())
			{
				gMirror.DrawLine(new Pen(colorFrame3), nBoxLeft - 1, nBoxTop + nPriceHeight + 2, 
					nBoxLeft + nBoxWidth + 2, nBoxTop + nPriceHeight + 2);
			}

			// Paint last line
			gMirror.DrawLine(new Pen(this.colorBackground), nBoxLeft - 1, nBoxTop + nPriceHeight + 3, 
				nBoxLeft + nBoxWidth + 3, nBoxTop + nPriceHeight + 3);
			// Rows three and four below the separator are painted in the background color after
			// the frame lines.
			gMirror.DrawLine(new Pen(this.colorBackground), nBoxLeft - 1, nBoxTop + nPriceHeight + 4, 
				nBoxLeft + nBoxWidth + 4, nBoxTop + nPriceHeight + 4);
		}

		// From PaintCurve
		protected void DrawMesh()
		{
			// First, Collecting data and caculate values relative to flush
			if (nMeshUpBound == nMeshDownBound)
			{
				// A flat range would make every Y mapping below divide by zero. With no prices at
				// all, it is widened to ±10000; otherwise it is stretched to reach nRefPrice. When
				// nRefPrice equals the flat bound, it is widened by 10000 on each side.
				if (nMeshUpBound == 0 && nMeshDownBound == 0)
				{
					nMeshUpBound  =  10000;
					nMeshDownBound = -10000;
				}
				else if (nMeshUpBound > nRefPrice)
					nMeshDownBound = nRefPrice;
				else if (nMeshUpBound < nRefPrice)
					nMeshUpBound = nRefPrice;
				else
				{
					nMeshUpBound += 10000;
					nMeshDownBound -= 10000;
				}
			}
			// With a zero-height price area the bounds are still fixed up but nothing is drawn.
			if (nPriceHeight == 0)
				return;

			// Every left-side price label is given this x, two pixels left of the box.
			int x = nBoxLeft - 2;

			// Draw highest price
			if (this.nSettlementMonth > 0 || this.fTaiwanStock == true)
			{
				// For settlement-month or Taiwan stocks, a mesh top equal to the exchange high
				// with fWithBound set is labelled as is; every other case labels nMeshUpBound - 1.
				// Applets under 55 pixels tall place the label at nBoxTop - 1 rather than raising
				// it by the font height.
				if (nMeshUpBound == this.nExgHighPrice && this.fWithBound == true)
				{
					if (nAppletHeight < 55)
						DrawPriceRight(gMirror, nMeshUpBound, fontSmall_0, x, nBoxTop - 1);
					else
						DrawPriceRight(gMirror, nMeshUpBound, fontSmall_0, x, nBoxTop - nSmallSize + 4);
				}
				else
				{
					if (nAppletHeight < 55)
						DrawPriceRight(gMirror, nMeshUpBound - 1, fontSmall_0, x, nBoxTop - 1);
					else
						DrawPriceRight(gMirror, nMeshUpBound - 1, fontSmall_0, x, nBoxTop - nSmallSize + 4);
					// nUpBound gets its own label one more row up only when the mesh top lies
					// below it, bounds are enabled, the box starts past 100 pixels, nUpBound is
					// not 99950000 and the name box starts right of nBoxLeft - 4.
					if (nMeshUpBound < nUpBound && this.fWithBound == true &&
						nBoxLeft > 100 && nUpBound != 99950000 && nStockNameBoxLeft > (nBoxLeft - 4))
					{
						DrawPriceRight(gMirror, nUpBound, fontSmall_0, x, nBoxTop + 4 - nSmallSize * 2);
					}
				}
			}
			else
			{
				if (nAppletHeight < 55)
					DrawPriceRight(gMirror, nMeshUpBound - 1, fontSmall_0, x, nBoxTop - 1);
				else
					DrawPriceRight(gMirror, nMeshUpBound - 1, fontSmall_0, x, nBoxTop - nSmallSize + 4);
				if (nMeshUpBound < nUpBound && this.fWithBound == true &&
					nBoxLeft > 100 && nUpBound != 99950000 && nStockNameBoxLeft > (nBoxLeft - 4))
				{
					DrawPriceRight(gMirror, nUpBound, fontSmall_0, x, nBoxTop + 4 - nSmallSize * 2);
				}
			}
			DrawPercent(nMeshUpBound, fontSmall_0, nBoxLeft + nBoxWidth + 4, nBoxTop - nSmallSize / 2);

			// Draw lowest price
			if (this.nSettlementMonth > 0 || this.fTaiwanStock == true)
			{
				// Mirrors the top label; in the matching case it prints nDownBound, otherwise
				// nMeshDownBound + 1.
				if (nMeshDownBound == this.nExgLowPrice && this.fWithBound == true)
				{
					if (nAppletHeight < 55)
						DrawPriceRight(gMirror, nDownBound, fontSmall_0, x, nBoxTop + nPriceHeight - nSmallSize + 1);
					else
						DrawPriceRight(gMirror, nDownBound, fontSmall_0, x, nBoxTop + nPriceHeight - nSmallSize / 2);
				}
				else
				{
					if (nAppletHeight < 55)
						DrawPriceRight(gMirror, nMeshDownBound + 1, fontSmall_0, x, nBoxTop + nPriceHeight - nSmallSize + 1);
					else
						DrawPriceRight(gMirror, nMeshDownBound + 1, fontSmall_0, x, nBoxTop + nPriceHeight - nSmallSize / 2);
					// Unlike the upper bound, no special value excludes the extra lower bound
					// label.
					if (nMeshDownBound > nDownBound && this.fWithBound == true &&
						nBoxLeft > 100 && nStockNameBoxLeft > (nBoxLeft - 4))
					{
						DrawPriceRight(gMirror, nDownBound, fontSmall_0, x, nBoxTop + nPriceHeight + nSmallSize / 2 + 1);
					}
				}
			}
			else
			{
				if (nAppletHeight < 55)
					DrawPriceRight(gMirror, nMeshDownBound + 1, fontSmall_0, x, nBoxTop + nPriceHeight - nSmallSize + 1);
				else
					DrawPriceRight(gMirror, nMeshDownBound + 1, fontSmall_0, x, nBoxTop + nPriceHeight - nSmallSize / 2);
				if (nMeshDownBound > nDownBound && this.fWithBound == true &&
					nBoxLeft > 100 && nStockNameBoxLeft > (nBoxLeft - 4))
				{
					DrawPriceRight(gMirror, nDownBound, fontSmall_0, x, nBoxTop + nPriceHeight + nSmallSize / 2 + 1);
				}
			}
			DrawPercent(nMeshDownBound, fontSmall_0, nBoxLeft + nBoxWidth + 4, nBoxTop + nPriceHeight - nSmallSize / 2);

			// Draw mesh of box
			int nRefY;
			// Prices map to y = nBoxTop + nPriceHeight * (up - price) / (up - down); for spans of
			// 100000 or more both differences are divided by 100 first to shrink the product. With
			// up 110000, down 90000, reference 100000 and height 200, nRefY is nBoxTop + 100.
			if (nMeshUpBound - nMeshDownBound < 100000)
				nRefY = nBoxTop + nPriceHeight * (nMeshUpBound - nRefPrice) / (nMeshUpBound - nMeshDownBound);
			else										// 100; // 大於1M之分析運算
				nRefY = nBoxTop + nPriceHeight * ((nMeshUpBound - nRefPrice) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);
			// nRefY2 tracks the y of the last grid line drawn, which sets the spacing for the next
			// one.
			int nRefY2 = nRefY;
			int nUnit, nPos, nPriceY2, nPriceTemp;
			// nFontGap is a fourteenth of the price height, but never less than the small font
			// height plus two.
			int nFontGap = nPriceHeight / 14;					// 14 等分
			if (nFontGap < nSmallSize + 2)					// 如果字和分割線可能距離太近
				nFontGap = nSmallSize + 2;

			int nTemp;
			// nMaxHeightTemp is the pixel spacing the step search aims to exceed.
			int nMaxHeightTemp = nSmallSize + 1;		// 如果字和分割線可能距離太遠
			if(nRefPrice > 0)
			{
				// The starting step is a power of ten, log10 of the reference price minus 0.5 and
				// truncated: 100000 and 250000 both give 10000; a non-positive reference uses
				// 1000.
				nUnit = (int)Math.Pow(10 ,(int)(Math.Log10(this.nRefPrice) - 0.5));
			}
			else
			{
				nUnit = 1000;
			}

			// nTemp is the pixel height of one nUnit; the following ladder divides nUnit by the
			// largest listed factor for which that height is still more than factor times
			// nFontGap.
			if (nMeshUpBound - nMeshDownBound < 100000)
				nTemp = nPriceHeight * nUnit / (nMeshUpBound - nMeshDownBound);
			else											// 100; // 大於1M之分析運算
				nTemp = nPriceHeight * (nUnit / 100) / ((nMeshUpBound - nMeshDownBound) / 100);

			// 單位可以替換為整數(跨單位跳躍數)
			// 二種計算方式快速向上逼近，逼近大於nFontGap到nMaxHeightTemp之間長度;
			// 底部向上至少要高兩行，上方突出之文字不算(跨單位如2d 或 2T跳躍數)
			if (nTemp > nFontGap * 10000)
				nUnit /= 10000;
			else if (nTemp > nFontGap * 5000)
				nUnit /= 5000;
			else if (nTemp > nFontGap * 2000)
				nUnit /= 2000;
			else if (nTemp > nFontGap * 1000)
				nUnit /= 1000;
			else if (nTemp > nFontGap * 500)
				nUnit /= 500;
			else if (nTemp > nFontGap * this.displayGraphicSpanMS)
				nUnit /= this.displayGraphicSpanMS;
			else if (nTemp > nFontGap * 100)
				nUnit /= 100;
			else if (nTemp > nFontGap * 50)
				nUnit /= 50;
			else if (nTemp > nFontGap * SECOND_TO_RETRY)
				nUnit /= SECOND_TO_RETRY;
			else if (nTemp > nFontGap * 10)
				nUnit /= 10;
			else if (nTemp > nFontGap * 5)
				nUnit /= 5;
			else if (nTemp > nFontGap * 2)
				nUnit /= 2;

			if (nMeshUpBound - nMeshDownBound < 100000)
				nTemp = nPriceHeight * nUnit / (nMeshUpBound - nMeshDownBound);
			else											// 100; // 大於1M之分析運算
				nTemp = nPriceHeight * (nUnit / 100) / ((nMeshUpBound - nMeshDownBound) / 100);
			// For up to ten rounds the step grows until its height exceeds nMaxHeightTemp,
			// alternating multiples of 5 and 2 sized from the shortfall; with target 13 and height
			// 3 the factor is (13 / 3 / 5 + 1) * 5 = 5, giving 15 pixels.
			for (nPos = 0; nPos < 10; nPos ++)
			{
				if (nTemp > nMaxHeightTemp)	// 底線至少要高兩行
					break;
				// A zero height would divide by zero in the factor, so it is taken as 1.
				if (nTemp == 0)				// 分數太小則 = 1;
					nTemp = 1;
				if (nPos % 2 == 0)
					nUnit *= (nMaxHeightTemp / nTemp / 5 + 1) * 5;		// 觀圖視需求短線最大500跳，中線視需求最大1000跳(不應再大)
				else
					nUnit *= (nMaxHeightTemp / nTemp / 2 + 1) * 2;
				if (nMeshUpBound - nMeshDownBound < 100000)
					nTemp = nPriceHeight * nUnit / (nMeshUpBound - nMeshDownBound);
				else									// 100; // 大於1M之分析運算
					nTemp = nPriceHeight * (nUnit / 100) / ((nMeshUpBound - nMeshDownBound) / 100);
			}
			// If ten rounds were not enough, the step is set directly to the price span covering
			// nMaxHeightTemp pixels.
			if (nTemp < nMaxHeightTemp)
				nUnit = nMaxHeightTemp * (nMeshUpBound - nMeshDownBound) / nPriceHeight;

			// 不足1個跳動點
			if(nUnit <= 0)
				nUnit = 1;

			// 分母非10000時格線須調整(只能為整數跳動)
			if (this.bDenominator == 0 && nUnit % 10000 != 0)
			{
				// With bDenominator at 0 the step is truncated to a whole multiple of 10000, so
				// 25000 becomes 20000 and anything below 10000 ends at 1.
				nUnit /= 10000;
				nUnit *= 10000;
				if(nUnit <= 0)
					nUnit = 1;
			}
			// (1)沒有成交時起始由漲停板價格開始; (2)有成交由平盤上方一個nUnit
			if (nRefPrice == 0 && nUnit < 10000)	// 分母非10000時格線
				nUnit = 10000;
			// The upward pass starts one step above the reference; a zero result or a reference
			// under the mesh moves the start to one step above the mesh bottom.
			nPriceTemp = nRefPrice + nUnit;
			if (nRefPrice == 0 && nPriceTemp == 0)
				nPriceTemp = nMeshDownBound + nUnit;
			// nPriceY2 holds the price of the last dark line; a candidate less than one step above
			// it gets only a light line.
			nPriceY2 = nPriceTemp;
			if (nRefPrice < nMeshDownBound)
			{
				nPriceTemp = nMeshDownBound + nUnit;
				nPriceY2 = nPriceTemp;
			}
			if (nPriceTemp < nMeshDownBound)
			{
				nPriceTemp = nMeshDownBound + nUnit;
				nPriceY2 = nPriceTemp;
			}
			if (nMeshUpBound - nMeshDownBound < 100000)
				nRefY2 = nBoxTop + nPriceHeight * (nMeshUpBound - nPriceTemp) / (nMeshUpBound - nMeshDownBound);
			else											// 100; // 大於1M之分析運算
				nRefY2 = nBoxTop + nPriceHeight * ((nMeshUpBound - nPriceTemp) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);

			// 是否畫格線(有少許格線與邊有衝突問題都要一行以上的空間才畫格線)
			bool fHavePrint2 = colorFrame2.ToArgb() != colorBackground.ToArgb() && 
				!(colorFrame2.ToArgb() == colorCurveBoxBackground.ToArgb());
			// Each line color is used only when it can be seen against both the background and the
			// price area fill.
			bool fHavePrint3 = colorFrame3.ToArgb() != colorBackground.ToArgb() && 
				!(colorFrame3.ToArgb() == colorCurveBoxBackground.ToArgb());

			// 大於參考價位部分
			for (; nPriceTemp < nMeshUpBound && nPriceTemp > nMeshDownBound; 
				nPriceTemp = this.GetUpperPrice(nPriceTemp))
			{
				// Get mesh's Y
				if (nMeshUpBound - nMeshDownBound < 100000)
					nTemp = nBoxTop + nPriceHeight * (nMeshUpBound - nPriceTemp) / (nMeshUpBound - nMeshDownBound);
				else											// 100; // 大於1M之分析運算
					nTemp = nBoxTop + nPriceHeight * ((nMeshUpBound - nPriceTemp) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);

				// Paint mesh and text
				if (nPriceTemp - nPriceY2 < nUnit)					// 小於1個跳動點則只畫色較淡之格線
				{
					// Either line kind is drawn only at least 15 pixels above the last drawn line;
					// skipped candidates leave nRefY2 unchanged.
					if (fHavePrint3 == true && nRefY2 - nTemp >= 15)
					{
						gMirror.DrawLine(new Pen(colorFrame3), nBoxLeft, nTemp, nBoxLeft + nBoxWidth, nTemp);
						nRefY2 = nTemp;
					}
				}
				else												// 需繪出價碼文字與較深色之格線
				{
					if (fHavePrint2 == true && nRefY2 - nTemp >= 15)
					{
						// nPriceY2 moves only when a dark line is actually drawn, so the next
						// candidate is again measured from the last drawn one.
						nPriceY2 = nPriceTemp;
						gMirror.DrawLine(new Pen(colorFrame2), nBoxLeft, nTemp, nBoxLeft + nBoxWidth, nTemp);
						nRefY2 = nTemp;
					}
				}
				// A label is written only at a dark line whose price differs from the reference
				// rounded down to the step, that is more than a font height from the reference
				// line and has room for the text below the box top.
				if (nPriceY2 == nPriceTemp && nPriceY2 != nRefPrice / nUnit * nUnit)
				{					// 分母非 10000 時格線須調整(須為整數跳動)
					if (nRefY - nTemp > nSmallSize || nRefY - nTemp < -nSmallSize)
					{
						if(nTemp - this.nBoxTop >= nSmallSize + 5)		// 占連續高空間必須有字的一半，字佔一行
						{
							// For a price that is not a multiple of 10000, bDenominator is set to
							// 2 only around the two label calls and put back to 0, so later code
							// still sees 0.
							byte retemp = 0;
							if (this.bDenominator == 0 && nPriceTemp % 10000 != 0)
							{
								retemp = 2;
								if (retemp > 0)
								this.bDenominator = retemp;
							}
							DrawPriceRight(gMirror, nPriceTemp, fontSmall_0, x, nTemp - nSmallSize / 2);
							DrawPercent(nPriceTemp, fontSmall_0, nBoxLeft + nBoxWidth + 4, nTemp - nSmallSize / 2);
							if (retemp > 0)
							{
								this.bDenominator = 0;
								retemp = 0;
							}
						}
					}
				}
			}

			// 小於參考價位部分
			if (nRefPrice != 0)
				nPriceTemp = nRefPrice - nUnit;
			else
				nPriceTemp = nRefPrice;

			// The downward pass starts one step below the reference, measuring from one step above
			// it; a reference above the mesh starts it one step below the top.
			if (nRefPrice != 0)
				nPriceY2 = nRefPrice + nUnit;
			else
				nPriceY2 = nRefPrice;

			if (nRefPrice > nMeshUpBound)
			{
				nPriceTemp = nMeshUpBound - nUnit;
				nPriceY2 = nMeshUpBound;
			}

			if (nMeshUpBound - nMeshDownBound < 100000)
				nRefY2 = nBoxTop + nPriceHeight * (nMeshUpBound - nPriceY2) / (nMeshUpBound - nMeshDownBound);
			else											// 100; // 大於1M之分析運算
				nRefY2 = nBoxTop + nPriceHeight * ((nMeshUpBound - nPriceY2) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);

			// Mirrors the upward loop, stepping with GetLowerPrice and measuring gaps downward;
			// here labels skip the rounded-reference test and need room above the price area's
			// bottom.
			while (nPriceTemp > nMeshDownBound && nPriceTemp < nMeshUpBound)
			{
				if (nMeshUpBound - nMeshDownBound < 100000)
					nTemp = nBoxTop + nPriceHeight * (nMeshUpBound - nPriceTemp) / (nMeshUpBound - nMeshDownBound);
				else											// 100; // 大於1M之分析運算
					nTemp = nBoxTop + nPriceHeight * ((nMeshUpBound - nPriceTemp) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);
				if (nPriceY2 - nPriceTemp < nUnit)					// 小於1個跳動點則只畫色較淡之格線
				{
					if (fHavePrint3 == true && nTemp - nRefY2 >= 15)
					{
						gMirror.DrawLine(new Pen(colorFrame3), nBoxLeft, nTemp, nBoxLeft + nBoxWidth, nTemp);
						nRefY2 = nTemp;
					}
				}
				else
				{
					if (fHavePrint2 == true && nTemp - nRefY2 >= 15)
					{
						nPriceY2 = nPriceTemp;
						gMirror.DrawLine(new Pen(colorFrame2), nBoxLeft, nTemp, nBoxLeft + nBoxWidth, nTemp);
						nRefY2 = nTemp;
					}
				}
				if (nPriceY2 == nPriceTemp)
				{					// 分母非 10000 時格線須調整(須為整數跳動)
					if (nRefY - nTemp > nSmallSize || nRefY - nTemp < -nSmallSize)
					{
						if (nBoxTop + nPriceHeight - nTemp >= nSmallSize + 5)		// 占連續高空間必須有字的一半，字佔一行
						{
							byte retemp = 0;
							if (this.bDenominator == 0 && nPriceTemp % 10000 != 0)
							{
								retemp = 2;
								if (retemp > 0)
									this.bDenominator = retemp;
							}
							DrawPriceRight(gMirror, nPriceTemp, fontSmall_0, x, nTemp - nSmallSize / 2);
							DrawPercent(nPriceTemp, fontSmall_0, nBoxLeft + nBoxWidth + 4, nTemp - nSmallSize / 2);
							if (retemp > 0)
							{
								this.bDenominator = 0;
								retemp = 0;
							}
						}
					}
				}
				nPriceTemp = this.GetLowerPrice(nPriceTemp);
			}

			// Draw refence price
			if (nMeshUpBound >= nRefPrice && nMeshDownBound <= nRefPrice)
			{
				gMirror.DrawLine(new Pen(this.colorParLine), nBoxLeft, nRefY, nBoxLeft + nBoxWidth, nRefY);
				DrawPriceRight(gMirror, nRefPrice, fontSmall_0, x, nRefY - nSmallSize / 2);
				gMirror.DrawString("+0.00%", fontSmall_0, new SolidBrush(this.colorParLine), nBoxLeft + nBoxWidth + 4, nRefY - nSmallSize / 2);
			}
			// The time and volume frame is drawn after all price grid lines.
			DrawTimeVolumeFrame();
		}
		#endregion
	}
}
