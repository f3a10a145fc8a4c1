/*
 * Paints one complete stock quotation board onto the off-screen graphics `gMirror` in a single
 * pass. It first sizes a row height to fit the control's height, then fills a left summary column
 * with labels and values: prices, volumes, turnover, high/low/open and previous close. Next come
 * the best-five ask and bid ladder with a buy/sell ratio wedge, and an odd-lot block beside the
 * chart. Along the way it stores layout bounds (`nDeal*`, `nBuy*`, `nSell*`, `nPrice5*`,
 * `nBSTrend*`) in fields for other members to use. Last, it narrows the chart's price range into
 * `nMeshUpBound`/`nMeshDownBound` before calling `DrawMesh` and `DrawCurve`, so those two calls
 * must stay after that step.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.Client;
using TPriceReport;
using Jalnotec.Messages;
using Jalnotec.UI;

namespace QuoteWave
{
    /// <summary>
    ///
    /// Stock quotation board
    /// </summary>
    public partial class QuoteWave : WaveControl.WaveChartBase
    {
        /// <summary>
        /// Reads the quote fields (last deal, best-five arrays, volumes, limit prices, `UWAddition`
        /// extras) and writes only to `gMirror` plus the layout and mesh fields noted above.
        /// </summary>
        protected void DrawStock()
        {
            // Value column x for price rows; moved half a bold character further left below when
            // the limit-price text is long.
            int nChangeRateLeft = nSummaryLeft + nBoldSize / 2;
            int nLabelLeft = nSummaryLeft - (nPlainSize * 3 + nBoldSize / 2) + 1;

            int i, rowHeight, k;
            int x5StartX;

            Color colorVertex;
            colorVertex = NearColor(colorVolume, colorBackground);
            colorVertex = MoreNearColor(colorVertex, colorVolume);

            // Rows start one pixel taller than the plain font; the loop then grows them to the
            // largest height that lets 18 rows fit in `nAppletHeight - 10`, with at most 50 steps.
            // Example: `nPlainSize` 12 and height 300 give a start of 13; growth stops at 16,
            // because 17*18 = 306 >= 290.
            rowHeight = nPlainSize + 1;	// 每個資料的高度
            for (i = 0; i < 50; i++)
            {
                if ((rowHeight + 1) * 18 >= nAppletHeight - 10)
                    break;

                rowHeight++;
            }
            // Price-5 mode sizes for 13 rows instead, so rows get taller. With the same 300-pixel
            // height, the growth continues to 22, because 23*13 = 299 >= 290.
            if (fPrice5Mode)
            {
                for (i = 0; i < 100; i++)
                {
                    if ((rowHeight + 1) * 13 >= nAppletHeight - 10)
                        break;

                    rowHeight++;
                }
            }

            // The best-five column goes just right of the chart box only if more than five plain
            // characters of width remain there; otherwise its x is set past the right edge, so it
            // is drawn off-screen.
            if (nAppletWidth - (nBoxLeft + nBoxWidth) > nPlainSize * 5)
                x5StartX = nBoxLeft + nBoxWidth + nSmallSize * 7 / 2 + 8;
            else
                x5StartX = nAppletWidth + 100;
            // Shades every second row (2, 4, 6, ...) over the summary area left of the chart,
            // centred vertically on the text by half the extra row height.
            for (i = 2; i * rowHeight < nAppletHeight; i += 2)
            {
                gMirror.FillRectangle(new SolidBrush(colorRowBackground), 0, rowHeight * i - (rowHeight - nPlainSize) / 2, nBoxLeft - nSmallSize * 5, rowHeight);
            }

            // 0
            gMirror.DrawString("成　交", fontPlain, new SolidBrush(colorLabel), nLabelLeft, 1);
            // 1
            gMirror.DrawString("漲　跌", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight + 1);
            // 2
            gMirror.DrawString("漲跌幅", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 2 + 1);
            // 3
            gMirror.DrawString("委買價", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight * 3 + 1);
            // 4
            gMirror.DrawString("委賣價", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight * 4 + 1);
            // The bid/ask volume rows 5 and 6 switch to the alternate labels whenever either of
            // the `nFixBuyVolume`/`nFixSellVolume` values is non-zero; the value rows further down
            // use the same test.
            if (((T_UDEF_WAVE_ADDITION)UWAddition).nFixBuyVolume == 0 &&
                ((T_UDEF_WAVE_ADDITION)UWAddition).nFixSellVolume == 0)
            {
                gMirror.DrawString("委買張", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 5 + 1);
                gMirror.DrawString("委賣張", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 6 + 1);
            }
            else
            {
                // 5
                gMirror.DrawString("後買張", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 5 + 1);
                // 6
                gMirror.DrawString("後賣張", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 6 + 1);
            }
            // 7
            gMirror.DrawString("外　盤", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight * 7 + 1);
            // 8
            gMirror.DrawString("內　盤", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight * 8 + 1);
            // 9
            gMirror.DrawString("單　量", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 9 + 1);
            // 10
            gMirror.DrawString("總　量", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 10 + 1);
            // 11
            gMirror.DrawString("昨　量", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 11 + 1);
            // Rows 12 to 17 are optional: each group is drawn only when its last row still fits
            // above `nAppletHeight - 2`. The matching value rows below repeat the same height
            // tests.
            if (rowHeight * 14 < nAppletHeight - 2)
            {
                // 12
                gMirror.DrawString("總金額", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight * 12 + 1);
                // 13
                gMirror.DrawString("資料筆", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight * 13 + 1);
            }
            if (rowHeight * 16 < nAppletHeight - 2)
            {
                // 14
                gMirror.DrawString("最　高", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 14 + 1);
                // 15
                gMirror.DrawString("最　低", fontPlain, new SolidBrush(colorLabel), nLabelLeft, rowHeight * 15 + 1);
            }
            if (rowHeight * 17 < nAppletHeight - 2)
            {
                // 16
                gMirror.DrawString("開　盤", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight * 16 + 1);
            }
            if (rowHeight * 18 < nAppletHeight - 2)
            {
                // Row 17 shows previous close unless `nFixDealVolume` is positive, in which case
                // it is labelled for that volume instead.
                if (((T_UDEF_WAVE_ADDITION)UWAddition).nFixDealVolume <= 0)
                {
                    // 17
                    gMirror.DrawString("昨　收", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight * 17 + 1);
                }
                else
                {
                    // 17
                    gMirror.DrawString("盤後量", fontPlain, new SolidBrush(colorLabel2), nLabelLeft, rowHeight * 17 + 1);
                }
            }
            gMirror.DrawString("成交", fontPlain, new SolidBrush(colorLabel), 1, nBoxTop + nBoxHeight + nPlainSize * 3 / 2);


            // Pixel bounds of the deal row (row 0) and of the bid and ask rows (rows 3 and 4),
            // kept in fields for use outside this method.
            nDealLeft = 0;
            nDealTop = 0;
            nDealRight = nBoxLeft - nSmallSize * 5;
            nDealBottom = nDealTop + nPlainSize + 1;

            nBuyTop = nDealTop + rowHeight * 3;
            nBuyBottom = nBuyTop + nPlainSize + 1;

            nSellTop = nBuyTop + rowHeight;
            nSellBottom = nSellTop + nPlainSize + 1;

            // Text forms of the key prices, kept in fields; the length of `szUpBound` and of
            // `szSellPrice` decides alignment tweaks later in this method.
            szBidPrice = FixPointToString(nBuyPriceBest[0]);
            szAskPrice = FixPointToString(nSellPriceBest[0]);
            szSellPrice = FixPointToString(nLastDeal);
            szPreviousClose = FixPointToString(nRefPrice);
            szUpBound = FixPointToString(nUpBound);
            szDownBound = FixPointToString(nDownBound);
            szTotalVolume = nTotalQuantity + "";

            // 美國個股: 昨收＝現價＝開盤時，不該只有最新成交價有值
            if (qbMain.CommodityType != QuotationBoard.enumCommodityType.STOCK && nLastDeal == 0)
            {
                // The previous close also stands in for a missing last price when the last deal is
                // 0 and the commodity is not a plain stock.
                szSellPrice = szPreviousClose;
            }

            // A limit price of 7 or more characters would run into the labels, so the value column
            // shifts a further half bold character left.
            if (szUpBound.Length >= 7)
            {
                nChangeRateLeft -= nBoldSize / 2;
            }

            // The last deal is drawn twice: once in row 0 of the summary and once at the separate
            // top position `nTopDealX`/`nTopDealY`.
            DrawPrice(gMirror, nLastDeal, fontBold, nChangeRateLeft, 1);
            DrawPrice(gMirror, nLastDeal, fontBold, nTopDealX, nTopDealY);
            DrawChangeRate(nLastDeal, nRefPrice, fontBold, nChangeRateLeft, 2, rowHeight);
            // When the hold trend is rising, an up arrow replaces the best bid in row 3; likewise,
            // a falling trend puts a down arrow in place of the best ask in row 4.
            if (((T_UDEF_WAVE_ADDITION)UWAddition).bHoldTrend == UWAddition.HOLD_TREND_RISE)
            {
                gMirror.DrawString("↑", fontBold, new SolidBrush(colorRise), nChangeRateLeft, rowHeight * 3 + 1);
            }
            else
            {
                DrawPrice(gMirror, nBuyPriceBest[0], fontBold, nChangeRateLeft, rowHeight * 3 + 1);
            }
            if (((T_UDEF_WAVE_ADDITION)UWAddition).bHoldTrend == UWAddition.HOLD_TREND_FALL)
            {
                gMirror.DrawString("↓", fontBold, new SolidBrush(colorFall), nChangeRateLeft, rowHeight * 4 + 1);
            }
            else
            {
                DrawPrice(gMirror, nSellPriceBest[0], fontBold, nChangeRateLeft, rowHeight * 4 + 1);
            }
            if (rowHeight * 16 < nAppletHeight - 2)
            {
                // High shows the exchange high if it is above the local high; low shows the
                // exchange low only if it is lower and above `CommodityNullValue`, so an unset
                // exchange low is never displayed.
                if (nExgHighPrice > nHighPrice)
                {
                    DrawPrice(gMirror, nExgHighPrice, fontBold, nChangeRateLeft, rowHeight * 14 + 1);
                }
                else
                {
                    DrawPrice(gMirror, nHighPrice, fontBold, nChangeRateLeft, rowHeight * 14 + 1);
                }
                if (nExgLowPrice < nLowPrice && nExgLowPrice > CommodityNullValue)
                {
                    DrawPrice(gMirror, nExgLowPrice, fontBold, nChangeRateLeft, rowHeight * 15 + 1);
                }
                else
                {
                    DrawPrice(gMirror, nLowPrice, fontBold, nChangeRateLeft, rowHeight * 15 + 1);
                }
            }
            if (rowHeight * 17 < nAppletHeight - 2)
            {
                DrawPrice(gMirror, nOpenPrice, fontBold, nChangeRateLeft, rowHeight * 16 + 1);
            }
            // Previous close is drawn only when the reference price is positive and row 17 is not
            // being used for `nFixDealVolume`, which matches the label choice above.
            if (rowHeight * 18 < nAppletHeight - 2 && nRefPrice > 0 &&
                ((T_UDEF_WAVE_ADDITION)UWAddition).nFixDealVolume <= 0)
            {
                DrawPrice(gMirror, nRefPrice, fontBold, nChangeRateLeft, rowHeight * 17 + 1);
            }

            CountTotalSellBuy();

            int nSummaryRight, nVolume, nMin;
            int nDealSum = 0;
            // Turnover text. Below 1E+9 it is `dDealSum / 100000` rounded half up, for example
            // 123,456,789 gives 1234.57, which rounds to 1235 and the unit 萬. At 1E+9 or more it
            // is hundredths of `dDealSum / 1E+9`, for example 2,345,678,901 gives 2.3457, plus
            // 0.005 is 2.3507, so 235 hundredths, shown as 2.35 with the unit 億.
            if (dDealSum < 1E+9)
            {
                double temp = dDealSum / 100000;
                nDealSum = (int)(temp + 0.5);
                szDealSum = nDealSum + "萬";
            }
            else
            {
                double temp = dDealSum / 1E+9;
                temp = temp + 0.005;
                nDealSum = (int)(temp * 100);
                szDealSum = nDealSum / 100f + "億";
            }

            // `nVolume` is the largest of: total quantity, previous volume, best bid quantity,
            // best ask quantity, and `nDealSum * 10`. It is used only to measure how wide the
            // right-aligned volume column must be.
            nVolume = nTotalQuantity;
            if (nVolume < UWAddition.nPrevVolume)
            {
                nVolume = UWAddition.nPrevVolume;
            }
            if (nVolume < nBuyQtyBest[0])
            {
                nVolume = nBuyQtyBest[0];
            }
            if (nVolume < nSellQtyBest[0])
            {
                nVolume = nSellQtyBest[0];
            }
            if (nVolume < nDealSum * 10)
            {
                nVolume = nDealSum * 10;
            }

            // The right edge of the volume column is at least as wide as "8888", so the column
            // does not shift while values stay under 1000.
            if (nVolume >= 1000)
                nSummaryRight = nSummaryLeft + gMirror.MeasureString(nVolume + "", fontBold).ToSize().Width;
            else
                nSummaryRight = nSummaryLeft + gMirror.MeasureString("8888", fontBold).ToSize().Width;
            if (((T_UDEF_WAVE_ADDITION)UWAddition).nFixBuyVolume == 0 &&
                ((T_UDEF_WAVE_ADDITION)UWAddition).nFixSellVolume == 0)
            {
                // 6)
                gMirror.DrawString(nBuyQtyBest[0] + "", fontBold, new SolidBrush(colorVolume), nSummaryRight, rowHeight * 5 + 1,
                                   sfRightAlignment);
                // 7
                gMirror.DrawString(nSellQtyBest[0] + "", fontBold, new SolidBrush(colorVolume), nSummaryRight, rowHeight * 6 + 1,
                                   sfRightAlignment);
            }
            else
            {
                // 6)
                gMirror.DrawString(((T_UDEF_WAVE_ADDITION)UWAddition).nFixBuyVolume + "", fontBold, new SolidBrush(colorVolume),
                                   nSummaryRight, rowHeight * 5 + 1, sfRightAlignment);
                // 7
                gMirror.DrawString(((T_UDEF_WAVE_ADDITION)UWAddition).nFixSellVolume + "", fontBold, new SolidBrush(colorVolume),
                                   nSummaryRight, rowHeight * 6 + 1, sfRightAlignment);
            }
            // 8
            gMirror.DrawString(nOuterVolume + "", fontBold, new SolidBrush(colorVolume), nSummaryRight, rowHeight * 7 + 1,
                               sfRightAlignment);
            // 9
            gMirror.DrawString(nInnerVolume + "", fontBold, new SolidBrush(colorVolume), nSummaryRight, rowHeight * 8 + 1,
                               sfRightAlignment);
            // 10
            int volume = 0;
            // Single-deal volume and colour: the list is scanned from newest to oldest for the
            // latest deal with positive quantity. The price of the positive-quantity deal before
            // it (or the reference price if there is none) is passed to `IsOuterDeal`. An outer
            // deal gets the rise colour, otherwise the fall colour, and both branches stop the
            // scan. With no positive deal, 0 is shown in `colorVolume`.
            Color color = colorVolume;
            if (alDealList.Count > 0)
            {
                for (i = alDealList.Count - 1; i >= 0; i--)
                {
                    DEAL_NODE d = (DEAL_NODE)alDealList[i];
                    if (d.nQuantity > 0)
                    {
                        volume = d.nQuantity;
                        int quoted = nRefPrice;
                        for (int j = i - 1; j >= 0; j--)
                        {
                            d = (DEAL_NODE)alDealList[j];
                            if (d.nQuantity > 0)
                            {
                                quoted = d.nPrice;
                                break;
                            }
                        }
                        if (IsOuterDeal(alDealList, i, quoted))
                        {
                            color = colorRiseCurve;
                            break;
                        }
                        else
                        {
                            color = colorFallCurve;
                            break;
                        }
                    }
                }
            }
            gMirror.DrawString(volume + "", fontBold, new SolidBrush(color), nSummaryRight, rowHeight * 9 + 1,
                               sfRightAlignment);
            // 11
            gMirror.DrawString(nTotalQuantity + "", fontBold, new SolidBrush(colorVolume), nSummaryRight,
                               rowHeight * 10 + 1,
                               sfRightAlignment);
            // The total quantity is also drawn right-aligned at the top-deal row when the control
            // is wider than 100 and the top deal sits in the left third. The unit 張 is appended
            // only when the width exceeds `displaySpanMS`.
            if (nAppletWidth > 100 && nTopDealX < nAppletWidth / 3)
            {
                if (nAppletWidth > displaySpanMS)
                {
                    gMirror.DrawString(nTotalQuantity + "張", fontBold, new SolidBrush(colorVolume), nAppletWidth - 1, nTopDealY,
                                       sfRightAlignment);
                }
                else
                {
                    gMirror.DrawString(nTotalQuantity + "", fontBold, new SolidBrush(colorVolume), nAppletWidth - 1, nTopDealY,
                                       sfRightAlignment);
                }
            }
            // 12
            gMirror.DrawString(((T_UDEF_WAVE_ADDITION)UWAddition).nPrevVolume + "", fontBold, new SolidBrush(colorVolume), nSummaryRight,
                               rowHeight * 11 + 1, sfRightAlignment);
            // Row 12 (turnover) is offset right by one plain character relative to the other
            // right-aligned values; row 13 is `nDealCount`.
            if (rowHeight * 14 < nAppletHeight - 2)
            {
                // 13
                gMirror.DrawString(szDealSum, fontBold, new SolidBrush(colorVolume), nSummaryRight + nPlainSize, rowHeight * 12 + 1,
                                   sfRightAlignment);
                gMirror.DrawString(nDealCount + "", fontBold, new SolidBrush(colorVolume), nSummaryRight, rowHeight * 13 + 1,
                                   sfRightAlignment);
            }
            // `nFixDealVolume` goes into row 17, the row whose label was switched above. The guard
            // here tests the 14-row height, not the 18-row one.
            if (rowHeight * 14 < nAppletHeight - 2 && ((T_UDEF_WAVE_ADDITION)UWAddition).nFixDealVolume > 0)
            {
                // 18
                gMirror.DrawString(((T_UDEF_WAVE_ADDITION)UWAddition).nFixDealVolume + "", fontBold, new SolidBrush(colorVolume),
                                   nSummaryRight, rowHeight * 17 + 1, sfRightAlignment);
            }

            // draw best 5
            int best5StartX, k2StartX;
            // `best5StartX` keeps the left x of the ladder's prices. `x5StartX` is reused as the
            // right edge that quantities are right-aligned to: the control width, or beyond it
            // when the ladder does not fit.
            best5StartX = x5StartX;
            if (nAppletWidth - (nBoxLeft + nBoxWidth) > nPlainSize * 5)
            {
                x5StartX = nAppletWidth;
            }
            else
            {
                x5StartX = nAppletWidth + nPlainSize * 5;		// 價量欄超出邊界
            }

            k = rowHeight;
            // Ladder row height and left x are published in fields. In non-price-5 mode the text
            // form is clamped to the control width.
            nPrice5RowHeight = k;


            nPrice5XStart = best5StartX;
            if (!fPrice5Mode)
            {
                if (nPrice5XStart < nAppletWidth)
                {
                    szPrice5XStart = nPrice5XStart + "";
                }
                else
                {
                    szPrice5XStart = nAppletWidth + "";
                }
            }
            // Asks are stacked upward: the best ask (i = 0) sits in row 4, and the fifth ask in
            // row 0. A non-positive quantity is shown as "--".
            for (i = 0; i < 5; i++)
            {
                k2StartX = 4 - i;
                DrawPrice(gMirror, nSellPriceBest[i], fontBold, best5StartX, k * k2StartX + 9);
                if (nSellQtyBest[i] > 0)
                {
                    gMirror.DrawString(nSellQtyBest[i] + "", fontBold, new SolidBrush(colorVolume), x5StartX - 1, k * k2StartX + 10,
                                       sfRightAlignment);
                }
                else
                {
                    gMirror.DrawString("--", fontBold, new SolidBrush(colorVolume), x5StartX - 1, k * k2StartX + 10,
                                       sfRightAlignment);
                }
            }
            // Bids run downward from row 8 (best bid) to row 12, leaving rows 5 to 7 for the ratio
            // wedge between the two sides.
            for (i = 0; i < 5; i++)
            {
                DrawPrice(gMirror, nBuyPriceBest[i], fontBold, best5StartX, k * (8 + i) + 6);
                if (nBuyQtyBest[i] > 0)
                {
                    gMirror.DrawString(nBuyQtyBest[i] + "", fontBold, new SolidBrush(colorVolume), x5StartX - 1, k * (8 + i) + 6,
                                       sfRightAlignment);
                }
                else
                {
                    gMirror.DrawString("--", fontBold, new SolidBrush(colorVolume), x5StartX - 1, k * (8 + i) + 6,
                                       sfRightAlignment);
                }
            }

            // 五檔買進賣出比
            int nBuyQty = 0, nSellQty = 0, nBuy = 500, left, widthSell, vertexHeight;

            left = best5StartX;
            widthSell = nAppletWidth - best5StartX - 4;
            // Baseline y of the buy/sell wedge, half a row below row 7; the stored `nBSTrend*`
            // bounds add `panelTop.Height` to it.
            vertexHeight = k * 7 + k / 2 - 4;

            this.nBSTrendLeft = best5StartX;
            this.nBSTrendRight = best5StartX + widthSell;
            this.nBSTrendTop = vertexHeight - (k - 6) + panelTop.Height;
            this.nBSTrendBottom = vertexHeight + panelTop.Height;


            // Keeps a zero or negative wedge width at 1 for the drawing loop below.
            if (widthSell <= 0)
                widthSell = 1;
            for (i = 0; i < 5; i++)
            {
                nBuyQty = nBuyQty + nBuyQtyBest[i];
                nSellQty = nSellQty + nSellQtyBest[i];
            }
            // Buy share of the five-level quantities in tenths of a percent; it defaults to 500
            // (50.0%) when both sides are empty. Example: buy 300 and sell 200 give 300*1000/500 =
            // 600, shown as "60.0%".
            if (nBuyQty + nSellQty > 0)
                nBuy = nBuyQty * 1000 / (nBuyQty + nSellQty);
            this.szBest5Rate = nBuy / 10 + "." + nBuy % 10 + "%";
            Color colorBuyTop, colorBuyBottom, colorSellTop, colorSellBottom;
            int y_scale;
            colorBuyTop = colorRise;
            colorSellTop = colorFall;

            // Draws `k - 6` lines from each end of the baseline to a common split point at
            // `widthSell * nBuy / 1000`, each line one pixel higher than the last. This makes a
            // rise-coloured wedge on the left and a fall-coloured wedge on the right that meet at
            // the buy share, fading toward the background colour as they rise.
            y_scale = k - 6;
            for (i = 0; i < y_scale; i++)
            {
                gMirror.DrawLine(new Pen(colorBuyTop), best5StartX, vertexHeight, best5StartX + widthSell * nBuy / 1000,
                                 vertexHeight - i);
                gMirror.DrawLine(new Pen(colorSellTop), best5StartX + widthSell, vertexHeight,
                                 best5StartX + widthSell * nBuy / 1000, vertexHeight - i);
                colorBuyTop = LittleNearColor(colorBuyTop, colorBackground);
                colorSellTop = LittleNearColor(colorSellTop, colorBackground);
            }

            // The odd-lot block (buy, sell, deal prices and share volume) is drawn right of the
            // chart box, near its lower part, only if there is room on the right and below and
            // price-5 mode is off. Taller volume areas get half a small character more top margin
            // and 2 more pixels between lines.
            if (nBoxLeft + nBoxWidth < nAppletWidth - 40 &&
                nBoxTop + nBoxHeight - nVolumeHeight < nAppletHeight - 64 && !fPrice5Mode)
            {

                int iLeft, iTop, iAdd;
                iLeft = nBoxLeft + nBoxWidth + 4;
                iTop = nBoxTop + nBoxHeight - nVolumeHeight + nSmallSize / 2;
                iAdd = nSmallSize + 1;
                if (nVolumeHeight > 90)
                {
                    iTop = iTop + nSmallSize / 2;
                    iAdd = iAdd + 2;
                }

                gMirror.DrawString("零股", fontSmall_0_caption, new SolidBrush(colorLabel), iLeft, iTop);
                gMirror.DrawString("買", fontSmall_0_caption, new SolidBrush(colorLabel), iLeft, iTop + iAdd);
                gMirror.DrawString("賣", fontSmall_0_caption, new SolidBrush(colorLabel), iLeft, iTop + iAdd * 2);
                gMirror.DrawString("成", fontSmall_0_caption, new SolidBrush(colorLabel), iLeft, iTop + iAdd * 3);
                gMirror.DrawString("量", fontSmall_0_caption, new SolidBrush(colorLabel), iLeft, iTop + iAdd * 4);

                iLeft = iLeft + nSmallSize;
                // When the last-price text is shorter than the limit-price text, the prices shift
                // left by half a small character plus 1. The offset is undone afterwards, so the
                // volume line keeps the original x.
                if (szSellPrice.Length < szUpBound.Length)
                {
                    iLeft = iLeft - nSmallSize / 2 - 1;
                }
                DrawPrice(gMirror, UWAddition.nRemnantBuy, fontSmall_0, iLeft, iTop + iAdd);
                DrawPrice(gMirror, UWAddition.nRemnantSell, fontSmall_0, iLeft, iTop + iAdd * 2);
                DrawPrice(gMirror, UWAddition.nRemnantDeal, fontSmall_0, iLeft, iTop + iAdd * 3);
                if (szSellPrice.Length < szUpBound.Length)
                {
                    iLeft = iLeft + nSmallSize / 2 + 1;
                }

                string remnant;
                // Odd-lot shares are shown raw up to 99,999, in thousands with "K" up to 9,999,999
                // (1,234,567 gives 1234.567K), and in millions with "M" above that.
                if (UWAddition.nRemnantDealShare <= 99999)
                    remnant = UWAddition.nRemnantDealShare + "";
                else if (UWAddition.nRemnantDealShare <= 9999999)
                    remnant = UWAddition.nRemnantDealShare / 1000f + "K";
                else
                    remnant = UWAddition.nRemnantDealShare / 1000000f + "M";
                gMirror.DrawString(remnant, fontSmall_0, new SolidBrush(colorVolume), iLeft, iTop + iAdd * 4);
            }

            // The chart's price range defaults to the limit prices. It is narrowed below only when
            // the up limit is more than 30% above the reference price.
            nMeshUpBound = nUpBound;
            nMeshDownBound = nDownBound;

            if (nRefPrice > 0)
            {
                int nPercent = 0;
                if (nRefPrice != 0)
                {
                    // Below 21,474,836, multiplying the difference by 100 stays under
                    // `int.MaxValue`; above it, dividing first avoids overflow at the cost of
                    // integer truncation.
                    if ((nUpBound - nRefPrice) < 21474836)
                    {
                        nPercent = (nUpBound - nRefPrice) * 100 / nRefPrice;
                    }
                    else
                    {
                        nPercent = ((nUpBound - nRefPrice) / nRefPrice) * 100;
                    }
                }
                if (nPercent > 30)
                {
                    // `absolute` is the day's largest move from the reference price, counting the
                    // high and low only when they are above `CommodityNullValue`.
                    int absolute = 0;
                    if (nHighPrice > CommodityNullValue)
                        absolute = Math.Abs(nHighPrice - nRefPrice);
                    if (nLowPrice > CommodityNullValue && absolute < Math.Abs(nRefPrice - nLowPrice))
                        absolute = Math.Abs(nRefPrice - nLowPrice);
                    // Candidate ranges grow by about 10% per step: 7, 8, 9, 10, 12, 14, 16, 18,
                    // 20, 23, 26, 29, 32 and so on, up to `nPercent`. The first one whose price
                    // delta exceeds 110% of `absolute` is used.
                    for (i = 7; i < nPercent; i += i / 10 + 1)
                    {
                        int delta;

                        if (i < 1000)
                        {
                            // Multiplies before dividing below 1000% for precision, and divides
                            // first from 1000% upward to keep the product in range.
                            delta = nRefPrice * i / 100;
                        }
                        else
                        {
                            delta = nRefPrice * (i / 100);
                        }
                        if (bDenominator > 0 && bDenominator < bFixPoint)

                        { // 除1以1位作，除10以2位作
                            // Truncates `delta` to a multiple of 10^(`bFixPoint` -
                            // `bDenominator`). For example, `bFixPoint` 2 and `bDenominator` 1
                            // make `delta` a multiple of 10.
                            delta = delta / (int)Math.Pow(10.0, bFixPoint - bDenominator) *
                                            (int)Math.Pow(10.0, bFixPoint - bDenominator);
                        }
                        if (delta > absolute * 11 / 10)
                        {
                            // The top is narrowed only if the candidate is inside the up limit.
                            // The bottom stays at the down limit when that limit already lies
                            // within the candidate range.
                            if (nUpBound > nRefPrice + delta)
                            {
                                nMeshUpBound = nRefPrice + delta;
                            }
                            if (nDownBound >= nRefPrice - delta)
                                break;
                            nMeshDownBound = nRefPrice - delta;
                            break;
                        }
                    }
                }
            }
            DrawMesh();

            // Peaks are shown only when the chart box is wider than 270 pixels and `fShowPeak` is
            // set.
            if (nBoxWidth > 270)
            {
                DrawCurve(alDealList, colorRiseCurve, colorFallCurve, fShowPeak);
            }
            else
            {
                DrawCurve(alDealList, colorRiseCurve, colorFallCurve, false);
            }
        }
    }
}
