/*
 * Draws the static parts of a quote chart onto gMirror, using the class's fields for layout,
 * colours, prices and flags. DrawCommon paints the background gradient, the header items, the box
 * fills and frames, and the line between the price and volume areas. DrawSpot writes the label and
 * value column, copies nUpBound/nDownBound into nMeshUpBound/nMeshDownBound, then calls DrawMesh
 * and DrawCurve. DrawMesh widens a zero-height range and labels the top and bottom prices. It then
 * picks a grid step and draws grid lines and price/percent labels upward and downward from the
 * reference price, ending with the reference line.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;

namespace QuoteWave
{
    public partial class QuoteWave : WaveControl.WaveChartBase
    {
        /// <summary>
        /// Draws the summary column of up to eight rows, one label and one value per row, then the
        /// price grid and the curve. Rows sit at multiples of nStep. Labels go at x = nLoc1 and
        /// values at x = nLoc2.
        /// </summary>
        private void DrawSpot()
        {
            int i;
            // The value column starts half a bold glyph right of nSummaryLeft. The label column
            // starts three plain glyphs plus half a bold glyph to its left.
            int nLoc2 = nSummaryLeft + nBoldSize / 2;
            int nLoc1 = nSummaryLeft - (nPlainSize * 3 + nBoldSize / 2) + 1;
            Color colorr = NearColor(colorVolume, colorBackground);
            colorr = MoreNearColor(colorr, colorVolume);
            // Row spacing grows from nPlainSize + 1 while seven rows of the next size still fit in
            // the height minus 10, for at most SECOND_TO_RETRY steps. Example: nPlainSize 12 and
            // height 150 give 13, 14, … and stop at 19, because 20 * 7 = 140 is not below 140.
            int nStep = nPlainSize + 1;
            for (i = 0; i < SECOND_TO_RETRY; i++)
            {
                if ((nStep + 1) * 7 < nAppletHeight - 10)
                {
                    nStep++;
                    continue;
                }
                break;
            }
            // iLanguage 1 selects the English labels. Any other value uses the Chinese set. In
            // both sets the eighth row (total volume) appears only when nTotalQuantity is
            // positive.
            if (iLanguage == 1)
            {
                gMirror.DrawString("Last  ", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)0);
                gMirror.DrawString("Change", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)nStep);
                gMirror.DrawString("C.Rate", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)(nStep * 2));
                gMirror.DrawString("Prev. ", fontPlain, new System.Drawing.SolidBrush(colorLabel2), (float)nLoc1, (float)(nStep * 3));
                gMirror.DrawString("Open  ", fontPlain, new System.Drawing.SolidBrush(colorLabel2), (float)nLoc1, (float)(nStep * 4));
                gMirror.DrawString("High  ", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)(nStep * 5));
                gMirror.DrawString("Low   ", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)(nStep * 6));
                if (nTotalQuantity > 0)
                    gMirror.DrawString("TotVol", fontPlain, new System.Drawing.SolidBrush(colorLabel2), (float)nLoc1, (float)(nStep * 7));
                // In English mode an extra "Last" label is drawn at the left edge, just below the
                // chart box.
                gMirror.DrawString("Last", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)1, (float)(nBoxTop + nBoxHeight + nPlainSize * 3 / 2));
            }
            else
            {
                // The first row's label depends on the data. In fTaiwanSort mode a stock code
                // starting with 'V' (either case) changes it. Otherwise, certain characters in
                // szFutureName change it.
                string szLabel = "指　數";
                if (fTaiwanSort)
                {
                    if (szStockCode.Length > 0 && szStockCode.ToUpper()[0] == 'V')
                        szLabel = "淨　值";
                }
                else if (szFutureName.IndexOf("幣") >= 0 || szFutureName.IndexOf("現貨") >= 0)
                {
                    szLabel = "現　貨";
                }

                gMirror.DrawString(szLabel, fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)0);
                gMirror.DrawString("漲　跌", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)nStep);
                gMirror.DrawString("漲跌幅", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)(nStep * 2));
                gMirror.DrawString("昨　收", fontPlain, new System.Drawing.SolidBrush(colorLabel2), (float)nLoc1, (float)(nStep * 3));
                gMirror.DrawString("開　盤", fontPlain, new System.Drawing.SolidBrush(colorLabel2), (float)nLoc1, (float)(nStep * 4));
                gMirror.DrawString("最　高", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)(nStep * 5));
                gMirror.DrawString("最　低", fontPlain, new System.Drawing.SolidBrush(colorLabel), (float)nLoc1, (float)(nStep * 6));
                if (nTotalQuantity > 0)
                    gMirror.DrawString("總　量", fontPlain, new System.Drawing.SolidBrush(colorLabel2), (float)nLoc1, (float)(nStep * 7));
            }


            // These string fields are set here for use elsewhere. When there has been no deal yet
            // (nLastDeal 0), the sell price string falls back to the previous close.
            szBidPrice = "0";
            szAskPrice = "0";
            szSellPrice = FixPointToString(nLastDeal);
            szPreviousClose = FixPointToString(nRefPrice);
            szUpBound = FixPointToString(nUpBound);
            szDownBound = FixPointToString(nDownBound);
            szTotalVolume = "" + nTotalQuantity;
            if (nLastDeal == 0)
                szSellPrice = szPreviousClose;

            {
                // A limit price of seven or more characters moves the value column half a bold
                // glyph left, so wider numbers still fit.
                if (szUpBound.Length >= 7)
                    nLoc2 -= nBoldSize / 2;
            }
            // The last price is drawn twice: in the summary column and at nTopDealX/nTopDealY.
            // Values sit one pixel below their label row.
            DrawPrice(gMirror, nLastDeal, fontBold, nLoc2, 1);
            DrawPrice(gMirror, nLastDeal, fontBold, nTopDealX, nTopDealY);
            DrawChangeRate(nLastDeal, nRefPrice, fontBold, nLoc2, 2, nStep);
            DrawPrice(gMirror, nRefPrice, fontBold, nLoc2, nStep * 3 + 1);
            DrawPrice(gMirror, nOpenPrice, fontBold, nLoc2, nStep * 4 + 1);
            DrawPrice(gMirror, nHighPrice, fontBold, nLoc2, nStep * 5 + 1);
            DrawPrice(gMirror, nLowPrice, fontBold, nLoc2, nStep * 6 + 1);
            if (nTotalQuantity > 0)
            {
                // nTQFixPoint selects the unit suffix for total volume: 0 gives none, -3 "K", -4
                // "萬", -6 "M" and -8 "億". Any other value prints the plain number, as 0 does.
                switch (nTQFixPoint)
                {
                    case 0:
                        gMirror.DrawString("" + nTotalQuantity, fontBold, new SolidBrush(colorVolume), (float)nLoc2, (float)(nStep * 7 + 1));
                        break;
                    case -3:
                        gMirror.DrawString("" + nTotalQuantity + "K", fontBold, new SolidBrush(colorVolume), (float)nLoc2, (float)(nStep * 7 + 1));
                        break;
                    case -4:
                        gMirror.DrawString("" + nTotalQuantity + "萬", fontBold, new SolidBrush(colorVolume), (float)nLoc2, (float)(nStep * 7 + 1));
                        break;
                    case -6:
                        gMirror.DrawString("" + nTotalQuantity + "M", fontBold, new SolidBrush(colorVolume), (float)nLoc2, (float)(nStep * 7 + 1));
                        break;
                    case -8:
                        gMirror.DrawString("" + nTotalQuantity + "億", fontBold, new SolidBrush(colorVolume), (float)nLoc2, (float)(nStep * 7 + 1));
                        break;
                    default:
                        gMirror.DrawString("" + nTotalQuantity, fontBold, new SolidBrush(colorVolume), (float)nLoc2, (float)(nStep * 7 + 1));
                        break;
                }
            }
            // DrawMesh works on the mesh copies and may rewrite them when the range has zero
            // height, while nUpBound/nDownBound stay unchanged.
            nMeshUpBound = nUpBound;
            nMeshDownBound = nDownBound;
            DrawMesh();
            // Peak marks are requested only when the chart box is wider than 270 pixels.
            if (nBoxWidth > 270)
                DrawCurve(alIndexList, colorRiseCurve, colorFallCurve, fShowPeak);
            else
                DrawCurve(alIndexList, colorRiseCurve, colorFallCurve, false);
        }

        /// <summary>
        /// Paints the parts shared by the chart layouts: the background gradient, the name, date
        /// and switch items, the box fills, the frames and the separator between the price and
        /// volume areas.
        /// </summary>
        private void DrawCommon()
        {
            if (colorGradient != colorBackground)
            {
                int i;
                Color colorr = colorGradient;
                // Lines are drawn in pairs from the top and bottom edges toward the middle. The
                // colour moves one step toward the background every nAppletHeight / 100 + 1 rows.
                // Example: a height of 300 steps the colour every 4 rows, for rows 0 to 151.
                for (i = 0; i <= nAppletHeight / 2 + 1; i++)
                {
                    if (i % (nAppletHeight / 100 + 1) == 0)
                        colorr = LittleNearColor(colorr, colorBackground);
                    gMirror.DrawLine(new System.Drawing.Pen(colorr), 0, i, nAppletWidth, i);
                    gMirror.DrawLine(new System.Drawing.Pen(colorr), 0, nAppletHeight - i, nAppletWidth, nAppletHeight - i);
                }
            }
            DrawNameCode();
            DrawDataTime();
            // The right-side switch is skipped in fPrice5Mode. The simplify switch is skipped when
            // any of the three Taiwan flags is set.
            if (fRightSideSwitch && !fPrice5Mode)
                DrawRightSideSwitch();

            if (fSimplifySwitch
                && !fTaiwanStock
                && !fTaiwanIndex
                && !fTaiwanSort)
                DrawSimplifySwitch();

            // Box fills are painted only when their colour differs from the background, compared
            // by ARGB value.
            if (colorCurveBoxBackground.ToArgb() != colorBackground.ToArgb())
                gMirror.FillRectangle(new System.Drawing.SolidBrush(colorCurveBoxBackground), nBoxLeft, nBoxTop, nBoxWidth, nPriceHeight);

            if (colorVolBarBoxBackground.ToArgb() != colorBackground.ToArgb())
                gMirror.FillRectangle(new System.Drawing.SolidBrush(colorVolBarBoxBackground), nBoxLeft, nBoxTop + nBoxHeight - nVolumeHeight, nBoxWidth, nVolumeHeight);

            // The colorFrame3 rectangle sits one pixel right of and below the main frame. It is
            // drawn only when its colour differs from both the background and the curve box fill,
            // which would otherwise hide it.
            if (colorFrame3.ToArgb() != colorBackground.ToArgb() && colorFrame3.ToArgb() != colorCurveBoxBackground.ToArgb())
                gMirror.DrawRectangle(new System.Drawing.Pen(colorFrame3), nBoxLeft, nBoxTop, nBoxWidth + 2, nBoxHeight + 2);
            gMirror.DrawRectangle(new System.Drawing.Pen(colorFrame), nBoxLeft - 1, nBoxTop - 1, nBoxWidth + 2, nBoxHeight + 2);

            // for Timeand volume
            gMirror.DrawLine(new System.Drawing.Pen(colorFrame), nBoxLeft - 1, nBoxTop + nPriceHeight + 1, nBoxLeft + nBoxWidth + 1, nBoxTop + nPriceHeight + 1);
            // Below the colorFrame line that splits the price area from the volume area, a
            // colorFrame3 line follows at +2 under the same colour test. Two background-coloured
            // lines at +3 and +4 then clear the pixels beneath.
            if (colorFrame3.ToArgb() != colorBackground.ToArgb() && colorFrame3.ToArgb() != colorCurveBoxBackground.ToArgb())
                gMirror.DrawLine(new System.Drawing.Pen(colorFrame3), nBoxLeft - 1, nBoxTop + nPriceHeight + 2, nBoxLeft + nBoxWidth + 2, nBoxTop + nPriceHeight + 2);
            gMirror.DrawLine(new System.Drawing.Pen(colorBackground), nBoxLeft - 1, nBoxTop + nPriceHeight + 3, nBoxLeft + nBoxWidth + 3, nBoxTop + nPriceHeight + 3);
            gMirror.DrawLine(new System.Drawing.Pen(colorBackground), nBoxLeft - 1, nBoxTop + nPriceHeight + 4, nBoxLeft + nBoxWidth + 4, nBoxTop + nPriceHeight + 4);
        }

        /// <summary>
        /// Lays out the price axis for the range nMeshDownBound..nMeshUpBound. It labels the top
        /// and bottom, picks a grid step nCM in price units, draws the lines and labels above and
        /// below the reference price, then draws the reference line. Prices map to y as nBoxTop +
        /// nPriceHeight * (nMeshUpBound - price) / range.
        /// </summary>
        protected void DrawMesh()
        {
            // A zero-height range cannot be scaled. Two zero bounds become ±10000, bounds equal to
            // the reference price open ±10000 around it; otherwise the range is opened toward the
            // reference price.
            if (nMeshUpBound == nMeshDownBound)
            {
                if (nMeshUpBound == 0 && nMeshDownBound == 0)
                {
                    nMeshUpBound = 10000;
                    nMeshDownBound = -10000;
                }
                else if (nMeshUpBound == nRefPrice)
                {
                    nMeshUpBound = nRefPrice + 10000;
                    nMeshDownBound = nRefPrice - 10000;
                }
                else if (nMeshUpBound > nRefPrice)
                {
                    nMeshDownBound = nRefPrice;
                }
                else
                {
                    nMeshUpBound = nRefPrice;
                }
            }
            // A price area of zero height returns before any drawing, but the range has already
            // been widened above.
            if (nPriceHeight == 0)
            {
                return;
            }

            int nLeft = nBoxLeft - 2;
            // With a settlement month or fTaiwanStock, a top bound equal to the exchange high is
            // printed as is when fWithBound is set. In every other case the label shows
            // nMeshUpBound - 1. Heights under 55 put the label at nBoxTop - 1 instead of lifting
            // it by the font size.
            if (nSettlementMonth > 0 || fTaiwanStock)
            {
                if (nMeshUpBound == nExgHighPrice && fWithBound)
                {
                    if (nAppletHeight < 55)
                        DrawPriceRight(gMirror, nMeshUpBound, fontSmall_1, nLeft, nBoxTop - 1);
                    else
                        DrawPriceRight(gMirror, nMeshUpBound, fontSmall_1, nLeft, nBoxTop - nSmallSize + 4);
                }
                else
                {
                    if (nAppletHeight < 55)
                        DrawPriceRight(gMirror, nMeshUpBound - 1, fontSmall_1, nLeft, nBoxTop - 1);
                    else
                    {
                        DrawPriceRight(gMirror, nMeshUpBound - 1, fontSmall_1, nLeft, nBoxTop - nSmallSize + 4);
                    }
                    // When the mesh top is below the limit, nUpBound is also printed one line
                    // higher. This needs fWithBound, a left margin over 100 pixels, nUpBound not
                    // equal to 99950000, and the name box not reaching into the label area.
                    if (nMeshUpBound < nUpBound && fWithBound && nBoxLeft > 100 && nUpBound != 99950000 && nStockNameBoxLeft > nBoxLeft - 4)
                        DrawPriceRight(gMirror, nUpBound, fontSmall_1, nLeft, nBoxTop + 4 - nSmallSize * 2);
                }

            }
            else
            {
                if (nAppletHeight < 55)
                    DrawPriceRight(gMirror, nMeshUpBound - 1, fontSmall_1, nLeft, nBoxTop - 1);
                else
                {

                    DrawPriceRight(gMirror, nMeshUpBound - 1, fontSmall_1, nLeft, nBoxTop - nSmallSize + 4);
                }
                if (nMeshUpBound < nUpBound && fWithBound && nBoxLeft > 100 && nUpBound != 99950000 && nStockNameBoxLeft > nBoxLeft - 4)
                    DrawPriceRight(gMirror, nUpBound, fontSmall_1, nLeft, nBoxTop + 4 - nSmallSize * 2);
            }
            // The right-hand edge gets the percent labels for the top and bottom of the range.
            DrawPercent(nMeshUpBound, fontSmall_0, nBoxLeft + nBoxWidth + 4, nBoxTop - nSmallSize / 2);
            if (nSettlementMonth > 0 || fTaiwanStock)
            {
                // In this exchange-low case the label prints nDownBound, not nMeshDownBound.
                if (nMeshDownBound == nExgLowPrice && fWithBound)
                {
                    if (nAppletHeight < 55)
                        DrawPriceRight(gMirror, nDownBound, fontSmall_1, nLeft, nBoxTop + nPriceHeight - nSmallSize + 1);
                    else
                        DrawPriceRight(gMirror, nDownBound, fontSmall_1, nLeft, nBoxTop + nPriceHeight - nSmallSize / 2);
                }
                else
                {
                    if (nAppletHeight < 55)
                        DrawPriceRight(gMirror, nMeshDownBound + 1, fontSmall_1, nLeft, nBoxTop + nPriceHeight - nSmallSize + 1);
                    else
                        DrawPriceRight(gMirror, nMeshDownBound + 1, fontSmall_1, nLeft, nBoxTop + nPriceHeight - nSmallSize / 2);
                    if (nMeshDownBound > nDownBound && fWithBound && nBoxLeft > 100 && nStockNameBoxLeft > nBoxLeft - 4)        //大於漲跌停也要畫
                        DrawPriceRight(gMirror, nDownBound, fontSmall_1, nLeft, nBoxTop + nPriceHeight + nSmallSize / 2 + 1);
                }
            }
            else
            {
                if (nAppletHeight < 55)
                    DrawPriceRight(gMirror, nMeshDownBound + 1, fontSmall_1, nLeft, nBoxTop + nPriceHeight - nSmallSize + 1);
                else
                    DrawPriceRight(gMirror, nMeshDownBound + 1, fontSmall_1, nLeft, nBoxTop + nPriceHeight - nSmallSize / 2);
                if (nMeshDownBound > nDownBound && fWithBound && nBoxLeft > 100 && nStockNameBoxLeft > nBoxLeft - 4)        //大於漲跌停也要畫
                    DrawPriceRight(gMirror, nDownBound, fontSmall_1, nLeft, nBoxTop + nPriceHeight + nSmallSize / 2 + 1);
            }
            DrawPercent(nMeshDownBound, fontSmall_1, nBoxLeft + nBoxWidth + 4, nBoxTop + nPriceHeight - nSmallSize / 2);

            int nZero;
            // The y position of the reference price. For ranges of 100000 or more, both factors
            // are divided by 100 first, which keeps the int product smaller at the cost of
            // precision. Example: height 200, range 900..1100 and reference 1000 give nBoxTop +
            // 200 * 100 / 200 = nBoxTop + 100.
            if (nMeshUpBound - nMeshDownBound < 100000)
                nZero = nBoxTop + nPriceHeight * (nMeshUpBound - nRefPrice) / (nMeshUpBound - nMeshDownBound);
            else
                nZero = nBoxTop + nPriceHeight * ((nMeshUpBound - nRefPrice) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);
            int nZeroY = nZero;
            int nPrice, nUpper, nLower = 0, nDiff, nCM;

            // Grid lines aim for about 14 per price area, but never closer than one small font
            // height plus 2.
            int nMinimumInterval = nPriceHeight / 14;
            if (nMinimumInterval < nSmallSize + 2)
                nMinimumInterval = nSmallSize + 2;
            int nIntvPixel = nSmallSize + 1;
            // The starting step is a power of ten about half a decade below the reference price.
            // Example: 1000000 gives log 6, minus 0.5 is 5.5, truncated to 5, so the step is
            // 100000; 300000 gives 10000. A reference price of zero or less starts at 1000.
            if (nRefPrice > 0)
                nCM = (int)Math.Pow(10, (int)(Math.Log10(nRefPrice) - 0.5));
            else
                nCM = 1000;
            int nCMPixel;
            if (nMeshUpBound - nMeshDownBound < 100000)
                nCMPixel = nPriceHeight * nCM / (nMeshUpBound - nMeshDownBound);
            else
                nCMPixel = nPriceHeight * (nCM / 100) / ((nMeshUpBound - nMeshDownBound) / 100);

            // The step is divided by the largest factor for which the lines stay more than
            // nMinimumInterval apart. Example: height 280 (minimum 20) and range 900000..1100000
            // give 140 pixels per 100000. That clears 20 * 5 but not 20 * 10, so the step becomes
            // 20000, which is 28 pixels.
            if (nCMPixel > nMinimumInterval * 10000)
                nCM /= 10000;
            else if (nCMPixel > nMinimumInterval * 5000)
                nCM /= 5000;
            else if (nCMPixel > nMinimumInterval * 2000)
                nCM /= 2000;
            else if (nCMPixel > nMinimumInterval * 1000)
                nCM /= 1000;
            else if (nCMPixel > nMinimumInterval * 500)
                nCM /= 500;
            else if (nCMPixel > nMinimumInterval * 200)
                nCM /= 200;
            else if (nCMPixel > nMinimumInterval * 100)
                nCM /= 100;
            else if (nCMPixel > nMinimumInterval * 50)
                nCM /= 50;
            else if (nCMPixel > nMinimumInterval * 20)
                nCM /= 20;
            else if (nCMPixel > nMinimumInterval * 10)
                nCM /= 10;
            else if (nCMPixel > nMinimumInterval * 5)
                nCM /= 5;
            else if (nCMPixel > nMinimumInterval * 2)
                nCM /= 2;

            if (nMeshUpBound - nMeshDownBound < 100000)
                nCMPixel = nPriceHeight * nCM / (nMeshUpBound - nMeshDownBound);
            else
                nCMPixel = nPriceHeight * (nCM / 100) / ((nMeshUpBound - nMeshDownBound) / 100);
            int nTrigger;
            // If the step is still too dense for a label, it grows in up to ten rounds,
            // alternating whole multiples of 5 and 2. A pixel size of zero is raised to 1 first so
            // the division cannot fail.
            for (nTrigger = 0; nTrigger < 10; nTrigger++)
            {
                if (nCMPixel > nIntvPixel)
                    break;
                if (nCMPixel == 0)
                    nCMPixel = 1;
                if (nTrigger % 2 == 0)
                    nCM = nCM * (nIntvPixel / nCMPixel / 5 + 1) * 5;
                else
                    nCM = nCM * (nIntvPixel / nCMPixel / 2 + 1) * 2;

                if (nMeshUpBound - nMeshDownBound < 100000)
                    nCMPixel = nPriceHeight * nCM / (nMeshUpBound - nMeshDownBound);
                else
                    nCMPixel = nPriceHeight * (nCM / 100) / ((nMeshUpBound - nMeshDownBound) / 100);
            }
            // If ten rounds were not enough, the step is set directly to the price span that
            // covers nIntvPixel pixels.
            if (nCMPixel < nIntvPixel)
                nCM = nIntvPixel * (nMeshUpBound - nMeshDownBound) / nPriceHeight;

            if (nCM <= 0)
                nCM = 1;

            // A zero reference price forces a step of at least 10000 and never lets the step fall
            // below 1.
            if (nRefPrice == 0 && nCM < 10000)
                nCM = 10000;
            // The upward pass starts one step above the reference price. If the reference price or
            // the start point lies below the range, it starts one step above the range bottom.
            nPrice = nRefPrice + nCM;
            if (nRefPrice == 0 && nPrice == 0)
                nPrice = nMeshDownBound + nCM;
            nLower = nPrice;

            if (nRefPrice < nMeshDownBound)
            {
                nPrice = nMeshDownBound + nCM;
                nLower = nPrice;
            }

            if (nPrice < nMeshDownBound)
            {
                nPrice = nMeshDownBound + nCM;
                nLower = nPrice;
            }

            int nX;
            // nX holds the y of the last line drawn. Lines are drawn only at least 15 pixels above
            // it.
            if (nMeshUpBound - nMeshDownBound < 100000)
                nX = nBoxTop + nPriceHeight * (nMeshUpBound - nPrice) / (nMeshUpBound - nMeshDownBound);
            else
                nX = nBoxTop + nPriceHeight * ((nMeshUpBound - nPrice) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);

            // Grid lines are drawn only in colours that would be visible against both the
            // background and the curve box fill.
            bool fDrawMesh = (colorFrame2.ToArgb() != colorBackground.ToArgb() && !(colorFrame2.ToArgb() == colorCurveBoxBackground.ToArgb()));
            bool fDrawMesh3 = (colorFrame3.ToArgb() != colorBackground.ToArgb() && !(colorFrame3.ToArgb() == colorCurveBoxBackground.ToArgb()));
            // Walks upward, exclusive of both bounds, using GetUpperPrice to get each next price.
            // nLower marks the last major line.
            while (nPrice < nMeshUpBound && nPrice > nMeshDownBound)
            {
                if (nMeshUpBound - nMeshDownBound < 100000)
                    nUpper = nBoxTop + nPriceHeight * (nMeshUpBound - nPrice) / (nMeshUpBound - nMeshDownBound);
                else
                    nUpper = nBoxTop + nPriceHeight * ((nMeshUpBound - nPrice) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);

                // Prices less than one step past the last major line get a minor colorFrame3 line.
                // Otherwise a major colorFrame2 line is drawn and nLower moves to this price, but
                // only when the 15-pixel spacing also holds. On the first pass nX equals nUpper,
                // so no line is drawn there.
                nDiff = nPrice - nLower;
                if (nDiff < nCM)
                {
                    if (fDrawMesh3 && nX - nUpper >= 15)
                    {
                        gMirror.DrawLine(new System.Drawing.Pen(colorFrame3), nBoxLeft, nUpper, nBoxLeft + nBoxWidth, nUpper);
                        nX = nUpper;
                    }
                }
                else
                {
                    if (fDrawMesh && nX - nUpper >= 15)
                    {
                        nLower = nPrice;
                        gMirror.DrawLine(new System.Drawing.Pen(colorFrame2), nBoxLeft, nUpper, nBoxLeft + nBoxWidth, nUpper);
                        nX = nUpper;
                    }
                }

                // Labels go only on major prices that are not the reference price rounded down to
                // the step. They must be more than one font height from the reference line and at
                // least nSmallSize + 5 below the box top.
                if (nLower == nPrice && nLower != nRefPrice / nCM * nCM)
                {
                    if (nZeroY - nUpper > nSmallSize || nZeroY - nUpper < -nSmallSize)
                    {
                        if (nUpper - nBoxTop >= nSmallSize + 5)
                        {
                            // While a price that is not a multiple of 10000 is labelled,
                            // bDenominator is set to 2 if it was 0. It is put back to 0
                            // afterwards.
                            byte b_Tmp = 0;
                            if (bDenominator == 0 && (nPrice % 10000) != 0)
                            {
                                b_Tmp = 2;
                                if (b_Tmp > 0)
                                    bDenominator = b_Tmp;
                            }

                            DrawPriceRight(gMirror, nPrice, fontSmall_1, nLeft, nUpper - nSmallSize / 2);
                            DrawPercent(nPrice, fontSmall_1, nBoxLeft + nBoxWidth + 4, nUpper - nSmallSize / 2);

                            if (b_Tmp > 0)
                            {
                                bDenominator = 0;
                                b_Tmp = 0;
                            }
                        }
                    }
                }
                nPrice = GetUpperPrice(nPrice);
            }
            // The downward pass starts one step below the reference price, with nLower one step
            // above. The first difference is therefore two steps, which makes a major line. A zero
            // reference price starts at 0 itself. A reference price above the range starts one
            // step below the top.
            if (nRefPrice != 0)
                nPrice = nRefPrice - nCM;
            else
                nPrice = nRefPrice;
            if (nRefPrice != 0)
                nLower = nRefPrice + nCM;
            else
                nLower = nRefPrice;
            if (nRefPrice > nMeshUpBound)
            {
                nPrice = nMeshUpBound - nCM;
                nLower = nMeshUpBound;
            }
            if (nMeshUpBound - nMeshDownBound < 100000)
                nX = nBoxTop + nPriceHeight * (nMeshUpBound - nLower) / (nMeshUpBound - nMeshDownBound);
            else
                nX = nBoxTop + nPriceHeight * ((nMeshUpBound - nLower) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);

            while (nPrice > nMeshDownBound && nPrice < nMeshUpBound)
            {
                if (nMeshUpBound - nMeshDownBound < 100000)
                    nUpper = nBoxTop + nPriceHeight * (nMeshUpBound - nPrice) / (nMeshUpBound - nMeshDownBound);
                else
                    nUpper = nBoxTop + nPriceHeight * ((nMeshUpBound - nPrice) / 100) / ((nMeshUpBound - nMeshDownBound) / 100);

                // This mirrors the upward pass with the differences reversed. Labels here need
                // only a major price, distance from the reference line and nSmallSize + 5 pixels
                // above the box bottom.
                nDiff = nLower - nPrice;
                if (nDiff < nCM)
                {
                    if (fDrawMesh3 && nUpper - nX >= 15)
                    {
                        gMirror.DrawLine(new System.Drawing.Pen(colorFrame3), nBoxLeft, nUpper, nBoxLeft + nBoxWidth, nUpper);
                        nX = nUpper;
                    }
                }
                else
                {
                    if (fDrawMesh && nUpper - nX >= 15)
                    {
                        nLower = nPrice;
                        gMirror.DrawLine(new System.Drawing.Pen(colorFrame2), nBoxLeft, nUpper, nBoxLeft + nBoxWidth, nUpper);
                        nX = nUpper;
                    }
                }

                if (nLower == nPrice)
                {
                    if (nZeroY - nUpper > nSmallSize || nZeroY - nUpper < -nSmallSize)
                    {
                        if (nBoxTop + nPriceHeight - nUpper >= nSmallSize + 5)
                        {
                            byte b_Tmp = 0;
                            if (bDenominator == 0 && (nPrice % 10000) != 0)
                            {
                                b_Tmp = 2;
                                if (b_Tmp > 0)
                                    bDenominator = b_Tmp;
                            }

                            DrawPriceRight(gMirror, nPrice, fontSmall_1, nLeft, nUpper - nSmallSize / 2);
                            DrawPercent(nPrice, fontSmall_0, nBoxLeft + nBoxWidth + 4, nUpper - nSmallSize / 2);

                            if (b_Tmp > 0)
                            {
                                bDenominator = 0;
                                b_Tmp = 0;
                            }
                        }
                    }
                }
                // Each next price comes from GetLowerPrice, not from subtracting nCM.
                nPrice = GetLowerPrice(nPrice);
            }
            // When the reference price lies inside the range, it gets the colorParLine line, its
            // price label and "+0.00%", drawn over the grid.
            if (nMeshUpBound >= nRefPrice && nMeshDownBound <= nRefPrice)
            {
                gMirror.DrawLine(new System.Drawing.Pen(colorParLine), nBoxLeft, nZero, nBoxLeft + nBoxWidth, nZero);
                DrawPriceRight(gMirror, nRefPrice, fontSmall_1, nLeft, nZero - nSmallSize / 2);
                gMirror.DrawString("+0.00%", fontSmall_0, new SolidBrush(colorParLine), (float)(nBoxLeft + nBoxWidth + 4), (float)(nZero - nSmallSize / 2));
            }
            DrawTimeVolumeFrame();
        }
    }
}
