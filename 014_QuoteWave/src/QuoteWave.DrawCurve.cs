/*
 * Draws an intraday price curve with per-trade volume bars, and the time and volume grid under it,
 * into the off-screen graphics `gMirror`. DrawCurve walks a list of `DEAL_NODE` entries and maps
 * each trade time to x and each price to y against the mesh bounds. It draws the price segments,
 * optional high/low bubbles and volume bars coloured by IsOuterDeal, then a label for the last
 * trade and a segment out to the close price. DrawTimeVolumeFrame draws grid lines, rest-break
 * separators, hour labels and volume scale lines, using the same SubRestTime-based x mapping so
 * the grid lines up with the curve. Both methods use the same doubling loop over `nMinSingleVol`
 * in Taiwan mode, which keeps bar heights and scale lines in agreement. GetUpperPrice returns the
 * next price above a given price on a fixed or tiered step.
 */
namespace QuoteWave
{
    using C1.Win.C1FlexGrid;
    using Jalnotec.Common;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public partial class QuoteWave : WaveControl.WaveChartBase
    {
        /// <summary>
        /// Draws one series from `aList` on top of whatever `gMirror` already holds, so it is meant
        /// to be called after the frame. Nodes are processed in list order and each drawn point is
        /// joined to the previously drawn one. `fPeak` enables the high/low bubbles, which also
        /// need `fMouseInsideBox`. `clrRise` and `clrFall` colour both the segments and the volume
        /// bars.
        /// </summary>
        private void DrawCurve(ArrayList aList, Color clrRise, Color clrFall, bool fPeak)
        {
            // `flag` and `flag2` record that the high bubble and the low bubble have been drawn,
            // so each appears at most once per call even if several nodes hit the extreme price.
            bool flag = false;
            bool flag2 = false;
            string str;
            string str2;
            int num = 0;
            int num2 = 0;
            int y;
            // `num5`/`num6` hold the previous drawn point. `num5` == 0 means no point has been
            // drawn yet, which selects the first-point branch below and the fallback at the
            // close-price step.
            int num5 = 0;
            int num6 = 0;
            int num7 = 0;
            // `num8` is the price of the previously drawn node and starts at the reference price.
            // Segment colours, the first-point colour and the IsOuterDeal threshold are all judged
            // against it.
            int num8 = this.nRefPrice;
            // Equal mesh bounds would make the price-to-y division below divide by zero, so in
            // that case nothing at all is drawn.
            if (this.nMeshUpBound != this.nMeshDownBound)
            {
                int num10;
                Color white;
                Color color3 = clrRise;
                for (num10 = 0; num10 < aList.Count; num10++)
                {
                    DEAL_NODE deal_node = (DEAL_NODE) aList[num10];
                    int num11;
                    try
                    {
                        // Null entries are skipped without touching the previous point, so the
                        // curve joins straight across them.
                        if (deal_node == null)
                        {
                            continue;
                        }
                    }
                    catch (Exception exception2)
                    {
                        Console.WriteLine("走勢圖畫出價量江波圖發生例外錯誤: {0}", exception2.ToString());
                    }
                    // Thinning for narrow boxes: under 90 px only every third node plus the last
                    // is drawn. Under 135 px in Taiwan index/sort mode, every second node plus the
                    // last is drawn. Skipped nodes also lose their volume bars, and `num8` is not
                    // updated for them.
                    if (this.nBoxWidth < 90)
                    {
                        if ((num10 % 3 != 0) && (num10 != (aList.Count - 1)))
                        {
                            continue;
                        }
                    }
                    else if ((((this.nBoxWidth < 0x87) && (this.fTaiwanIndex || this.fTaiwanSort)) && (num10 % 2 != 0)) && (num10 != (aList.Count - 1)))
                    {
                        continue;
                    }
                    // Reads `nTime` as digit groups of hours, minutes and seconds followed by two
                    // lower digits. For example, 9301500 gives 9*3600 + 30*60 + 15 = 34215
                    // seconds, from which `nBeforeOpenSeconds` is subtracted.
                    num7 = (((((deal_node.nTime / 0xf4240) * 60) * 60) + (((deal_node.nTime / 0x2710) % 100) * 60)) + ((deal_node.nTime / 100) % 100)) - this.nBeforeOpenSeconds;
                    num7 = this.SubRestTime(num7);
                    // Scales elapsed seconds, after SubRestTime, across the box width. With
                    // `nBoxWidth` 600, `nTotalMinutes` 300 and 9000 seconds, x = `nBoxLeft` +
                    // 600*9000/18000 = `nBoxLeft` + 300. The multiplication comes before the
                    // integer division so precision is kept.
                    num = this.nBoxLeft + ((this.nBoxWidth * num7) / (this.nTotalMinutes * 60));
                    // Only for the index list with `bOption` 0x43 or 0x50, the plotted value is
                    // the distance between the node price and `nStrikePrice`, taken in opposite
                    // directions for the two options. Every other list plots the raw price.
                    if (((aList == this.alIndexList) && (this.bOption == 0x43)) || ((aList == this.alIndexList) && (this.bOption == 0x50)))
                    {
                        if (this.bOption == 0x43)
                        {
                            num11 = deal_node.nPrice - this.nStrikePrice;
                        }
                        else
                        {
                            num11 = this.nStrikePrice - deal_node.nPrice;
                        }
                    }
                    else
                    {
                        num11 = deal_node.nPrice;
                    }
                    // Linear map from the mesh bounds to the price area: `nMeshUpBound` lands on
                    // `nBoxTop` and `nMeshDownBound` on `nBoxTop` + `nPriceHeight`. For bounds
                    // 1100/900, height 200 and price 1000, the result is 100, rounded by adding
                    // 0.5.
                    float num12 = (((float) this.nPriceHeight) * (this.nMeshUpBound - num11)) / ((float) (this.nMeshUpBound - this.nMeshDownBound));
                    num2 = this.nBoxTop + ((int) (num12 + 0.5));
                    // Only very large positive y values are limited, to 4000. Prices far above the
                    // mesh give negative y, which is passed through unchanged.
                    if (num2 > 0x3e80)
                    {
                        num2 = 0xfa0;
                    }
                    // With a previous point, a segment runs from it to this point. It takes the
                    // rise colour if the value went up and the fall colour if it went down, and
                    // keeps the last colour if the value is unchanged.
                    if (num5 > 0)
                    {
                        if (num11 > num8)
                        {
                            color3 = clrRise;
                        }
                        else if (num11 < num8)
                        {
                            color3 = clrFall;
                        }
                        // Clipping is set and reset around each single line, so the later bubbles
                        // and labels are never clipped to the box.
                        if (this.fClipCurve)
                        {
                            this.gMirror.SetClip(new Rectangle(this.nBoxLeft, this.nBoxTop, this.nBoxWidth, this.nBoxHeight));
                        }
                        // The pen is 1 px wide on controls narrower than 650 px and 3 px
                        // otherwise; the same rule is repeated for every curve segment.
                        if (base.Width < 650)
                        {
                            this.gMirror.DrawLine(new Pen(color3, 1f), num5, num6, num, num2);
                        }
                        else
                        {
                            this.gMirror.DrawLine(new Pen(color3, 3f), num5, num6, num, num2);
                        }
                        if (this.fClipCurve)
                        {
                            this.gMirror.ResetClip();
                        }
                    }
                    else
                    {
                        // The first drawn point gets a horizontal line from the box's left edge to
                        // it. It uses the rise colour when the value is at or above the reference
                        // price, including equal, and the fall colour otherwise.
                        if (num11 >= num8)
                        {
                            color3 = clrRise;
                        }
                        else
                        {
                            color3 = clrFall;
                        }
                        if (this.fClipCurve)
                        {
                            this.gMirror.SetClip(new Rectangle(this.nBoxLeft, this.nBoxTop, this.nBoxWidth, this.nBoxHeight));
                        }
                        if (base.Width < 650)
                        {
                            this.gMirror.DrawLine(new Pen(color3, 1f), this.nBoxLeft, num2, num, num2);
                        }
                        else
                        {
                            this.gMirror.DrawLine(new Pen(color3, 3f), this.nBoxLeft, num2, num, num2);
                        }
                        if (this.fClipCurve)
                        {
                            this.gMirror.ResetClip();
                        }
                    }
                    // Saves this point as the start of the next segment. This must happen before
                    // the volume code, which reads `num8` but not these.
                    num5 = num;
                    num6 = num2;
                    // The high bubble needs the plotted value to equal `nHighPrice`, the high to
                    // be inside the upper mesh bound, and the high to be at least `nExgHighPrice`.
                    if ((((fPeak && !flag) && ((num11 == this.nHighPrice) && this.fMouseInsideBox)) && (this.nHighPrice <= this.nMeshUpBound)) && (this.nHighPrice >= this.nExgHighPrice))
                    {
                        Color color;
                        // Bubble height is 3*(`nSmallSize`+1)+2; for example, `nSmallSize` 12
                        // gives 41. It sits 15 px plus its height above the point and is held at y
                        // >= 0 so it stays on the bitmap.
                        int width = (3 * (this.nSmallSize + 1)) + 2;
                        int num14 = (num2 - width) - 15;
                        flag = true;
                        if (num14 < 0)
                        {
                            num14 = 0;
                        }
                        // Paints a background-coloured ellipse 1 px larger than the bubble first,
                        // so the curve under it does not show through the gradient.
                        this.gMirror.FillEllipse(new SolidBrush(this.colorBackground), (num - 1), (num14 - 6) - 1, ((this.nSmallSize * 5) + 8) + 2, width + 2);
                        // The bubble's starting colour is `colorLabel` when the curve box shares
                        // the control background, and otherwise the control background, so it
                        // contrasts with the box.
                        if (this.colorCurveBoxBackground.ToArgb() == this.colorBackground.ToArgb())
                        {
                            color = this.colorLabel;
                        }
                        else
                        {
                            color = this.colorBackground;
                        }
                        white = this.colorFrame;
                        // The leader starts as a short solid segment around the bubble's middle.
                        // It then continues downward toward the point in 4 px steps, each step's
                        // colour moved closer to the box background by NearColor so the line fades
                        // out.
                        this.gMirror.DrawLine(new Pen(white), num, ((num14 + (width / 2)) - 7), num, ((num14 + (width / 2)) + 10));
                        for (int i = (num14 + (width / 2)) + 10; i < (num2 - 10); i += 4)
                        {
                            white = this.NearColor(white, this.colorCurveBoxBackground);
                            this.gMirror.DrawLine(new Pen(white), num, i, num, i + 4);
                        }
                        int num15 = 0;
                        color = this.MoreNearColor(color, this.colorCurveBoxBackground);
                        // The bubble is filled as a stack of shrinking ellipses, one per pixel up
                        // to half its height, each a little nearer the box background. This gives
                        // a soft gradient.
                        for (num15 = 0; num15 < (width / 2); num15++)
                        {
                            color = this.LittleNearColor(color, this.colorCurveBoxBackground);
                            this.gMirror.FillEllipse(new SolidBrush(color), num, (num14 - 6) + num15, ((this.nSmallSize * 5) + 8) - num15, width - (num15 * 2));
                        }
                        string str3 = "";
                        int nShowPrice = this.nHighPrice;
                        if (this.nExgHighPrice > this.nHighPrice)
                        {
                            nShowPrice = this.nExgHighPrice;
                        }
                        // The change text carries an explicit sign against `nRefPrice`. For
                        // example, with a reference of 1000 and a shown price of 1030, the text is
                        // "+" followed by the formatted 30.
                        if (nShowPrice < this.nRefPrice)
                        {
                            str3 = "-" + this.FixPointToString(this.nRefPrice - nShowPrice);
                        }
                        else
                        {
                            str3 = "+" + this.FixPointToString(nShowPrice - this.nRefPrice);
                        }
                        // The price and change strings are drawn several times, shifted by 1 px in
                        // each direction, in the box background colour. This forms a halo so the
                        // final text stays legible over the bubble and leader.
                        this.gMirror.DrawString(this.FixPointToString(nShowPrice), this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + ((this.nSmallSize * 9) / 2)), (float) ((num14 + 4) + 1), this.sfRightAlignment);
                        this.gMirror.DrawString(str3, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + ((this.nSmallSize * 9) / 2)), (float) (((num14 + 4) + this.nSmallSize) + 2), this.sfRightAlignment);
                        this.gMirror.DrawString(this.FixPointToString(nShowPrice), this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) ((num + ((this.nSmallSize * 9) / 2)) + 1), (float) (num14 + 4), this.sfRightAlignment);
                        this.gMirror.DrawString(str3, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) ((num + ((this.nSmallSize * 9) / 2)) + 1), (float) ((num14 + 4) + (this.nSmallSize + 1)), this.sfRightAlignment);
                        this.gMirror.DrawString(this.FixPointToString(nShowPrice), this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + ((this.nSmallSize * 9) / 2)), (float) ((num14 + 4) - 1), this.sfRightAlignment);
                        this.gMirror.DrawString(str3, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + ((this.nSmallSize * 9) / 2)), (float) ((num14 + 4) + this.nSmallSize), this.sfRightAlignment);
                        this.gMirror.DrawString(this.FixPointToString(nShowPrice), this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + (((this.nSmallSize * 9) / 2) - 1)), (float) (num14 + 4), this.sfRightAlignment);
                        this.gMirror.DrawString(str3, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + (((this.nSmallSize * 9) / 2) - 1)), (float) ((num14 + 4) + (this.nSmallSize + 1)), this.sfRightAlignment);
                        // The price itself is drawn last through DrawPriceRight at the same anchor
                        // as the halo. The change line is then redrawn in the rise, fall or par
                        // colour according to its side of the reference price.
                        this.DrawPriceRight(this.gMirror, nShowPrice, this.fontSmall_0, (num + (((this.nSmallSize * 9) / 2) - 1)), (num14 + 4));
                        Color colorPar = this.colorPar;
                        if (nShowPrice > this.nRefPrice)
                        {
                            colorPar = this.colorRise;
                        }
                        else if (nShowPrice < this.nRefPrice)
                        {
                            colorPar = this.colorFall;
                        }
                        this.gMirror.DrawString(str3, this.fontSmall_0, new SolidBrush(colorPar), (float) (num + ((this.nSmallSize * 9) / 2)), (float) ((num14 + 4) + (this.nSmallSize + 1)), this.sfRightAlignment);
                    }
                    // The low bubble mirrors the high one but needs the low to be above
                    // `CommodityNullValue`, at least `nDownBound`, and not above `nExgLowPrice`
                    // unless that value is the null marker.
                    if (((fPeak && !flag2) && ((num11 == this.nLowPrice) && (this.nLowPrice >= this.nDownBound))) && (this.fMouseInsideBox && (this.nLowPrice > this.CommodityNullValue)))
                    {
                        if ((this.nExgLowPrice == this.CommodityNullValue) || (this.nLowPrice <= this.nExgLowPrice))
                        {
                            Color color2;
                            int num16 = (3 * (this.nSmallSize + 1)) + 2;
                            // The low bubble sits 30 px below the point, so its leader is drawn
                            // upward from the bubble toward the curve, again fading in 4 px steps.
                            int num17 = num2 + 30;
                            flag2 = true;
                            this.gMirror.FillEllipse(new SolidBrush(this.colorBackground), (num - 1), (num17 - 6) - 1, ((this.nSmallSize * 5) + 8) + 2, num16 + 2);
                            if (this.colorCurveBoxBackground.ToArgb() == this.colorBackground.ToArgb())
                            {
                                color2 = this.colorLabel;
                            }
                            else
                            {
                                color2 = this.colorBackground;
                            }
                            white = this.colorFrame;
                            this.gMirror.DrawLine(new Pen(white), num, ((num17 + (num16 / 2)) - 7), num, ((num17 + (num16 / 2)) - 0x19));
                            for (int j = (num17 + (num16 / 2)) - 0x19; j > (num2 + 10); j -= 4)
                            {
                                white = this.NearColor(white, this.colorCurveBoxBackground);
                                this.gMirror.DrawLine(new Pen(white), num, j, num, j - 4);
                            }
                            int num18 = 0;
                            color2 = this.MoreNearColor(color2, this.colorCurveBoxBackground);
                            for (num18 = 0; num18 < (num16 / 2); num18++)
                            {
                                color2 = this.LittleNearColor(color2, this.colorCurveBoxBackground);
                                this.gMirror.FillEllipse(new SolidBrush(color2), num, (num17 - 6) + num18, ((this.nSmallSize * 5) + 8) - num18, num16 - (num18 * 2));
                            }
                            int num19 = 0;
                            // Chooses which low to print: `nLowPrice` when the exchange low is at
                            // or below the null marker or not below `nLowPrice`, otherwise
                            // `nExgLowPrice`. A null result prints "--".
                            if ((this.nExgLowPrice <= this.CommodityNullValue) || ((this.nLowPrice != this.CommodityNullValue) && (this.nExgLowPrice >= this.nLowPrice)))
                            {
                                num19 = this.nLowPrice;
                            }
                            else
                            {
                                num19 = this.nExgLowPrice;
                            }
                            if (num19 != this.CommodityNullValue)
                            {
                                str = this.FixPointToString(num19);
                            }
                            else
                            {
                                str = "--";
                            }
                            if (num19 < this.nRefPrice)
                            {
                                str2 = "-" + this.FixPointToString(this.nRefPrice - num19);
                            }
                            else
                            {
                                str2 = "+" + this.FixPointToString(num19 - this.nRefPrice);
                            }
                            this.gMirror.DrawString(str, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + ((this.nSmallSize * 9) / 2)), (float) ((num17 + 4) + 1), this.sfRightAlignment);
                            this.gMirror.DrawString(str2, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + ((this.nSmallSize * 9) / 2)), (float) (((num17 + 4) + this.nSmallSize) + 2), this.sfRightAlignment);
                            this.gMirror.DrawString(str, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) ((num + ((this.nSmallSize * 9) / 2)) + 1), (float) (num17 + 4), this.sfRightAlignment);
                            this.gMirror.DrawString(str2, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) ((num + ((this.nSmallSize * 9) / 2)) + 1), (float) ((num17 + 4) + (this.nSmallSize + 1)), this.sfRightAlignment);
                            this.gMirror.DrawString(str, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + ((this.nSmallSize * 9) / 2)), (float) ((num17 + 4) - 1), this.sfRightAlignment);
                            this.gMirror.DrawString(str2, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + ((this.nSmallSize * 9) / 2)), (float) ((num17 + 4) + this.nSmallSize), this.sfRightAlignment);
                            this.gMirror.DrawString(str, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + (((this.nSmallSize * 9) / 2) - 1)), (float) (num17 + 4), this.sfRightAlignment);
                            this.gMirror.DrawString(str2, this.fontSmall_0, new SolidBrush(this.colorCurveBoxBackground), (float) (num + (((this.nSmallSize * 9) / 2) - 1)), (float) ((num17 + 4) + (this.nSmallSize + 1)), this.sfRightAlignment);
                            this.DrawPriceRight(this.gMirror, num19, this.fontSmall_0, (num + (((this.nSmallSize * 9) / 2) - 1)), (num17 + 4));
                            Color color4 = this.colorPar;
                            if (num19 > this.nRefPrice)
                            {
                                color4 = this.colorRise;
                            }
                            else if (num19 < this.nRefPrice)
                            {
                                color4 = this.colorFall;
                            }
                            this.gMirror.DrawString(str2, this.fontSmall_0, new SolidBrush(color4), (float) (num + ((this.nSmallSize * 9) / 2)), (float) ((num17 + 4) + (this.nSmallSize + 1)), this.sfRightAlignment);
                        }
                    }
                    // Without volume, or for a node with zero or negative quantity, only the
                    // previous price is advanced. This keeps the next segment's colour and the
                    // outer/inner threshold in step.
                    if ((deal_node.nQuantity <= 0) || !this.fWithVolume)
                    {
                        num8 = num11;
                    }
                    else
                    {
                        if (this.fTaiwanIndex || this.fTaiwanSort)
                        {
                            int num20 = 0;
                            // Finds the smallest unit 50*2^n that exceeds `nMinSingleVol`. For
                            // example, 120 gives 50, 100, then 200, so the unit is 200; a minimum
                            // of 0 gives a unit of 50. One unit of volume is a quarter of the
                            // volume area.
                            for (num20 = 0; 50 * ((int) Math.Pow(2.0, (double) num20)) <= this.nMinSingleVol; num20++)
                            {
                            }
                            int num21 = (50 * ((int) Math.Pow(2.0, (double) num20))) * 4;
                            int num22 = (50 * ((int) Math.Pow(2.0, (double) num20))) * 3;
                            // When the largest trade exceeds four units and this trade exceeds
                            // three, the bar's top quarter is rescaled between three units and
                            // `nMaxSingleVol`. With unit 200, `nVolumeHeight` 80, quantity 700 and
                            // max 1000: 60 + (100*80/4)/400 = 65 px.
                            if ((this.nMaxSingleVol > num21) && (deal_node.nQuantity > num22))
                            {
                                y = ((this.nBoxTop + this.nBoxHeight) - ((this.nVolumeHeight * 3) / 4)) - (((deal_node.nQuantity - num22) * this.nVolumeHeight) / 4) / (this.nMaxSingleVol - num22);
                            }
                            else
                            {
                                // Otherwise the bar is linear: quantity 300 with unit 200 and a
                                // volume height of 80 gives 300*80/4/200 = 30 px.
                                y = (this.nBoxTop + this.nBoxHeight) - ((deal_node.nQuantity * this.nVolumeHeight) / 4) / (50 * ((int) Math.Pow(2.0, (double) num20)));
                            }
                        }
                        else
                        {
                            // Outside Taiwan mode, bar height is logarithmic, a quarter of the
                            // volume area per decade. With height 80 and quantity 10, log10(1000)
                            // = 3, so 3*20 − 19 = 41 px before the shift below.
                            double num23 = Math.Log10((double) (deal_node.nQuantity * 100));
                            y = (this.nBoxTop + this.nBoxHeight) - ((int) (((num23 * this.nVolumeHeight) / 4.0) - ((this.nVolumeHeight / 4) - 1)));
                            // The larger the day's biggest trade, above 9,000 / 90,000 / 900,000 /
                            // 9,000,000, the further every bar is pushed down: by a quarter, half,
                            // three quarters or the whole volume height. This keeps the tallest
                            // bars inside the area.
                            if (this.nMaxSingleVol > 0x895440)
                            {
                                y += this.nVolumeHeight;
                            }
                            else if (this.nMaxSingleVol > 0xdbba0)
                            {
                                y += (this.nVolumeHeight * 3) / 4;
                            }
                            else if (this.nMaxSingleVol > 0x15f90)
                            {
                                y += this.nVolumeHeight / 2;
                            }
                            else if (this.nMaxSingleVol > 0x2328)
                            {
                                y += this.nVolumeHeight / 4;
                            }
                            if (y > (this.nBoxTop + this.nBoxHeight))
                            {
                                y = (this.nBoxTop + this.nBoxHeight) - 1;
                            }
                        }
                        // A bar that would be empty or below the baseline is forced to 2 px tall
                        // so every traded node stays visible.
                        if (y >= (this.nBoxTop + this.nBoxHeight))
                        {
                            y = this.nBoxTop + (this.nBoxHeight - 2);
                        }
                        // Bars taller than the volume area are cut at its top. The first time this
                        // happens, the quantity is written at the left edge; `oo` is never cleared
                        // in this method, so this happens only once.
                        if (y < ((this.nBoxTop + this.nBoxHeight) - this.nVolumeHeight))
                        {
                            y = (this.nBoxTop + this.nBoxHeight) - this.nVolumeHeight;
                            if (!this.oo)
                            {
                                this.gMirror.DrawString(deal_node.nQuantity.ToString(), this.fontSmall_0, new SolidBrush(this.colorVolume), 10f, (float) y);
                                this.oo = true;
                            }
                        }
                        // When the price did not change, the threshold for IsOuterDeal is moved 1
                        // tick against the current trend. A rising colour then makes the trade
                        // count as outer, and a falling colour as inner.
                        int num24 = num8;
                        if (num8 == num11)
                        {
                            if (color3 == clrRise)
                            {
                                num24 = num11 - 1;
                            }
                            else if (color3 == clrFall)
                            {
                                num24 = num11 + 1;
                            }
                        }
                        Color color5 = clrRise;
                        // Outer trades get the rise colour and the rest the fall colour; this is
                        // independent of the segment colour.
                        if (this.IsOuterDeal(aList, num10, num24))
                        {
                            color5 = clrRise;
                        }
                        else
                        {
                            color5 = clrFall;
                        }
                        this.gMirror.DrawLine(new Pen(color5), num, this.nBoxTop + this.nBoxHeight, num, y);
                        num8 = num11;
                    }
                }
                // The last trade's price and quantity come from `alDealList` even when drawing
                // `alKLine2List`. They are placed at the last drawn point in the last segment
                // colour.
                if ((aList == this.alDealList) || (aList == this.alKLine2List))
                {
                    if (this.alDealList.Count > 0)
                    {
                        DEAL_NODE deal22 = (DEAL_NODE) this.alDealList[this.alDealList.Count - 1];
                        int nPrice = deal22.nPrice;
                        int nQuantity = deal22.nQuantity;
                        str = this.FixPointToString(nPrice);
                        int num26 = 1;
                        int num27 = 0;
                        StringFormat format = this.sfLeftAlignment;
                        // If the point is at least five font sizes from the right edge, the text
                        // goes 5 px to its right, left-aligned. Otherwise it is right-aligned and
                        // raised 55 px so it stays inside the box.
                        if (num < (((this.nBoxLeft + this.nBoxWidth) - (this.fontSmall_0.SizeInPoints * 5f))))
                        {
                            num26 = 5;
                            num27 = 0;
                            format = this.sfLeftAlignment;
                        }
                        else
                        {
                            num26 = 0;
                            num27 = -55;
                            format = this.sfRightAlignment;
                        }
                        this.gMirror.DrawString(str, this.fontSmall_0, new SolidBrush(color3), (float) (num + num26), (float) ((num2 + num27) - (this.fontSmall_0.Height / 2)), format);
                        this.gMirror.DrawString(nQuantity.ToString(), this.fontSmall_0, new SolidBrush(color3), (float) (num + num26), (float) (((num2 + num27) + (this.fontSmall_0.Height * 1f)) - (this.fontSmall_0.Height / 2)), format);
                    }
                }
                // A close price other than 0 and the null marker extends the curve to the box's
                // right edge.
                if (this.nClosePrice != 0)
                {
                    if (this.nClosePrice != this.CommodityNullValue)
                    {
                        num = (this.nBoxLeft + this.nBoxWidth) - 1;
                        if ((aList == this.alDealList) || (aList == this.alKLine2List))
                        {
                            float num12 = (((float) this.nPriceHeight) * (this.nMeshUpBound - this.nClosePrice)) / ((float) (this.nMeshUpBound - this.nMeshDownBound));
                            num2 = this.nBoxTop + ((int) (num12 + 0.5));
                            // If no node was drawn, the close segment starts at the left edge at
                            // the close level and `num8` becomes the close. The line is then flat
                            // and keeps its colour.
                            if (num5 == 0)
                            {
                                num5 = this.nBoxLeft;
                                num6 = num2;
                                num8 = this.nClosePrice;
                            }
                            // The close segment is coloured against the last drawn value, the same
                            // way as the segments in the loop.
                            if (this.nClosePrice > num8)
                            {
                                color3 = clrRise;
                            }
                            else if (this.nClosePrice < num8)
                            {
                                color3 = clrFall;
                            }
                            if (this.fClipCurve)
                            {
                                this.gMirror.SetClip(new Rectangle(this.nBoxLeft, this.nBoxTop, this.nBoxWidth, this.nBoxHeight));
                            }
                            if (base.Width < 650)
                            {
                                this.gMirror.DrawLine(new Pen(color3, 1f), num5, num6, num, num2);
                            }
                            else
                            {
                                this.gMirror.DrawLine(new Pen(color3, 3f), num5, num6, num, num2);
                            }
                            if (this.fClipCurve)
                            {
                                this.gMirror.ResetClip();
                            }
                        }
                        else if (num5 != 0)
                        {
                            // Lists other than deals and the second K-line list only extend their
                            // last point horizontally to the right edge, and only if a point was
                            // drawn.
                            if (this.fClipCurve)
                            {
                                this.gMirror.SetClip(new Rectangle(this.nBoxLeft, this.nBoxTop, this.nBoxWidth, this.nBoxHeight));
                            }
                            if (base.Width < 650)
                            {
                                this.gMirror.DrawLine(new Pen(color3, 1f), num5, num6, num, num6);
                            }
                            else
                            {
                                this.gMirror.DrawLine(new Pen(color3, 3f), num5, num6, num, num6);
                            }
                            if (this.fClipCurve)
                            {
                                this.gMirror.ResetClip();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the trade at `iNode` counts as outer, returning true, or inner,
        /// returning false. The answer starts at true and is returned unchanged if the index check
        /// fails. A failed read is logged and returns the value set so far.
        /// </summary>
        private bool IsOuterDeal(ArrayList aList, int iNode, int nLastDeal)
        {
            bool flag = true;
            if ((iNode >= 0) && (iNode <= aList.Count))
            {
                try
                {
                    DEAL_NODE deal_node = (DEAL_NODE) aList[iNode];
                    // A trade at `nBuyPrice` is inner, unless `nSellPrice` is 0. In that case it
                    // is outer unless `nBuyQuantity` fell compared with the previous node. This
                    // test comes first, so it wins when both prices equal the trade.
                    if (deal_node.nPrice == deal_node.nBuyPrice)
                    {
                        flag = false;
                        if (deal_node.nSellPrice == 0)
                        {
                            flag = true;
                            if (iNode > 0)
                            {
                                DEAL_NODE deal_node2 = (DEAL_NODE) aList[iNode - 1];
                                if (deal_node.nBuyQuantity < deal_node2.nBuyQuantity)
                                {
                                    flag = false;
                                }
                            }
                        }
                        return flag;
                    }
                    // A trade at `nSellPrice` is outer, unless `nBuyPrice` is 0. In that case it
                    // is inner unless `nSellQuantity` fell compared with the previous node.
                    if (deal_node.nPrice == deal_node.nSellPrice)
                    {
                        flag = true;
                        if (deal_node.nBuyPrice == 0)
                        {
                            flag = false;
                            if (iNode > 0)
                            {
                                DEAL_NODE deal_node3 = (DEAL_NODE) aList[iNode - 1];
                                if (deal_node.nSellQuantity < deal_node3.nSellQuantity)
                                {
                                    flag = true;
                                }
                            }
                        }
                        return flag;
                    }
                    // Trades at neither quoted price are outer when at or above `nLastDeal`. The
                    // caller nudges `nLastDeal` by one tick for unchanged prices.
                    if (deal_node.nPrice >= nLastDeal)
                    {
                        flag = true;
                        return flag;
                    }
                    flag = false;
                    return flag;
                }
                catch (Exception exception)
                {
                    // The message includes the index, the threshold and the list size so a failing
                    // index can be traced.
                    EventLogs.WriteLine("WaveControl() , IsOuterDeal(aList, " + iNode + "," + nLastDeal + ") aList.Count=" + aList.Count + "\t" + exception.Message);
                    return flag;
                }
            }
            return flag;
        }

    }
}

namespace WaveControl
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using Jalnotec.Common;

    // The time/volume frame and the price step above, shared by QuoteWave and WaveControl.
    public partial class WaveChartBase
    {
        /// <summary>
        /// Draws the vertical time grid in both the price and volume areas, the double separators
        /// at rest breaks, and the close line. It also draws hour and open/close labels below the
        /// box and the horizontal volume scale lines. Minutes are counted from the start of the
        /// opening hour, so `nOpenMinute` is the first session minute. Nothing is drawn unless
        /// `nTotalMinutes` is positive.
        /// </summary>
        internal void DrawTimeVolumeFrame()
        {
            int nBoxLeft = this.nBoxLeft;
            int num2 = this.nBoxLeft;
            // `num3` and `num4` are the two skipped spans in minutes; `num5` and `num6` are where
            // they start on that minute scale.
            int num3 = this.nSkipSec / 60;
            int num4 = this.nSkipSec2 / 60;
            int num5 = (this.nRestStartSec / 60) + this.nOpenMinute;
            int num6 = (this.nRestStartSec2 / 60) + this.nOpenMinute;
            Color colorBackground = this.colorBackground;
            if (this.nTotalMinutes > 0)
            {
                int num7;
                // The heaviest grid colour marks every 180 minutes on sessions of 480 minutes or
                // more, and every 60 otherwise.
                if (this.nTotalMinutes >= 480)
                {
                    num7 = 180;
                }
                else
                {
                    num7 = 60;
                }
                // Grid minutes start at `nOpenMinute` rounded to the nearest ten, ties upward: 43
                // gives 40 and 45 gives 50. They run through the skipped spans as well as the
                // session.
                for (int i = ((this.nOpenMinute + 5) / 10) * 10; i < (((this.nOpenMinute + num3) + num4) + this.nTotalMinutes); i += 10)
                {
                    int num10;
                    // Minutes strictly inside either rest span get no line; the span's start and
                    // end minutes still do.
                    if ((i <= num5) || (i >= (num5 + num3)))
                    {
                        if ((i <= num6) || (i >= (num6 + num4)))
                        {
                            // `num10` is the minute measured from an hour mark. For the open,
                            // `nOpenMinute` is rounded up to the hour when it is 5 or more: with
                            // an open minute of 45, minute 50 gives −10 and minute 120 gives 60.
                            // Later segments add the skipped spans before rounding.
                            if (i < (num5 + num3))
                            {
                                num10 = i - (((this.nOpenMinute + 55) / 60) * 60);
                            }
                            else if (i < (num6 + num4))
                            {
                                num10 = i - (((this.nOpenMinute + num3) + 55) / 60) * 60;
                            }
                            else
                            {
                                num10 = i - ((((this.nOpenMinute + num3) + num4) + 55) / 60) * 60;
                            }
                            // Multiples of the major step use `colorFrame`, multiples of 30 use
                            // `colorFrame2`, and other multiples of 10 use `colorFrame3`.
                            // `colorBackground` is reused here as the chosen line colour.
                            if ((num10 % num7) == 0)
                            {
                                colorBackground = this.colorFrame;
                            }
                            else if (((num10 % 30) * 60) == 0)
                            {
                                colorBackground = this.colorFrame2;
                            }
                            else
                            {
                                if (((num10 % 10) * 60) != 0)
                                {
                                    continue;
                                }
                                colorBackground = this.colorFrame3;
                            }
                            // A frame colour equal to the control background hides that grid level
                            // completely.
                            if (colorBackground.ToArgb() != this.colorBackground.ToArgb())
                            {
                                // Uses the same SubRestTime mapping as DrawCurve, so grid lines
                                // fall on the same x as trades at that minute.
                                int num11 = this.SubRestTime((i - this.nOpenMinute) * 60);
                                nBoxLeft = this.nBoxLeft + ((this.nBoxWidth * num11) / (this.nTotalMinutes * 60));
                                // A finest-level line within 10 px of the previous grid position
                                // is dropped. `num2` moves on either way, so the gap is measured
                                // between neighbouring positions, not from the last drawn line.
                                if (((nBoxLeft - num2) < 10) && (colorBackground.ToArgb() == this.colorFrame3.ToArgb()))
                                {
                                    num2 = nBoxLeft;
                                }
                                else
                                {
                                    // Each grid line is drawn twice: over the price area, and over
                                    // the volume area from 2 px below its top down to the box
                                    // bottom.
                                    this.gMirror.DrawLine(new Pen(colorBackground), nBoxLeft, this.nBoxTop, nBoxLeft, this.nBoxTop + this.nPriceHeight);
                                    this.gMirror.DrawLine(new Pen(colorBackground), nBoxLeft, ((this.nBoxTop + this.nBoxHeight) - this.nVolumeHeight) + 2, nBoxLeft, this.nBoxTop + this.nBoxHeight);
                                    num2 = nBoxLeft;
                                }
                            }
                        }
                    }
                }
                // Each rest break is marked by two adjacent `colorFrame` lines, 2 px wide, placed
                // by plain minute scaling without SubRestTime.
                if (num3 > 0)
                {
                    nBoxLeft = this.nBoxLeft + ((this.nBoxWidth * (num5 - this.nOpenMinute)) / this.nTotalMinutes);
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, this.nBoxTop, nBoxLeft, this.nBoxTop + this.nPriceHeight);
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, ((this.nBoxTop + this.nBoxHeight) - this.nVolumeHeight) + 2, nBoxLeft, this.nBoxTop + this.nBoxHeight);
                    nBoxLeft++;
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, this.nBoxTop, nBoxLeft, this.nBoxTop + this.nPriceHeight);
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, ((this.nBoxTop + this.nBoxHeight) - this.nVolumeHeight) + 2, nBoxLeft, this.nBoxTop + this.nBoxHeight);
                }
                if (num4 > 0)
                {
                    // The second break's position subtracts the first skipped span, which is not
                    // shown on the axis.
                    nBoxLeft = this.nBoxLeft + ((this.nBoxWidth * ((num6 - this.nOpenMinute) - num3)) / this.nTotalMinutes);
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, this.nBoxTop, nBoxLeft, this.nBoxTop + this.nPriceHeight);
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, ((this.nBoxTop + this.nBoxHeight) - this.nVolumeHeight) + 2, nBoxLeft, this.nBoxTop + this.nBoxHeight);
                    nBoxLeft++;
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, this.nBoxTop, nBoxLeft, this.nBoxTop + this.nPriceHeight);
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, ((this.nBoxTop + this.nBoxHeight) - this.nVolumeHeight) + 2, nBoxLeft, this.nBoxTop + this.nBoxHeight);
                }
                // A nonzero close minute gets a line at `nTotalMinutes` − `EXTRA_MINUTES`, the
                // same x where the close label is drawn.
                if (this.nCloseMinute != 0)
                {
                    nBoxLeft = this.nBoxLeft + ((this.nBoxWidth * (this.nTotalMinutes - EXTRA_MINUTES)) / this.nTotalMinutes);
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, this.nBoxTop, nBoxLeft, this.nBoxTop + this.nPriceHeight);
                    this.gMirror.DrawLine(new Pen(this.colorFrame), nBoxLeft, ((this.nBoxTop + this.nBoxHeight) - this.nVolumeHeight) + 2, nBoxLeft, this.nBoxTop + this.nBoxHeight);
                }
                if (this.nBoxWidth > 90)
                {
                    bool flag = false;
                    string text1;
                    // `num12` is the width one "88:88 " label needs per hour across the session.
                    // For example, a 30 px text with an open minute of 30 and 270 total minutes
                    // gives 30*300/60 = 150 px.
                    int num12 = this.gMirror.MeasureString("88:88 ", this.fontSmall_0).ToSize().Width;
                    num12 = (num12 * (this.nOpenMinute + this.nTotalMinutes)) / 60;
                    // One candidate label per hour mark from the opening hour, skipping hours
                    // inside rest spans.
                    for (int num13 = 0; num13 <= ((((this.nOpenMinute + num3) + num4) + this.nTotalMinutes) / 60); num13++)
                    {
                        int num19 = num13 * 60;
                        if ((num19 <= num5) || (num19 >= (num5 + num3)))
                        {
                            if ((num19 <= num6) || (num19 >= (num6 + num4)))
                            {
                                // If the box is narrower than `num12`, alternate hours are
                                // dropped; if narrower than half, only every fourth hour is kept.
                                // When the session opens mid-hour, hour 0 is always dropped
                                // because it lies before the open.
                                if (this.nOpenMinute <= 0)
                                {
                                    if ((((num13 % 2) == 1) && (this.nBoxWidth < num12)) || (((num13 % 4) == 2) && (this.nBoxWidth < (num12 / 2))))
                                    {
                                        continue;
                                    }
                                }
                                else if ((num13 == 0) || (((num13 % 2) == 0) && (this.nBoxWidth < num12)))
                                {
                                    continue;
                                }
                                else if (((num13 % 4) == 1) && (this.nBoxWidth < (num12 / 2)))
                                {
                                    continue;
                                }
                                // The label hour wraps at 24, and single-digit hours get a leading
                                // space to keep label widths even.
                                int num14 = (this.nOpenHour + num13) % 0x18;
                                // Once an hour label lands on a whole-hour close, `flag` stays
                                // set. This suppresses the separate close label and gives this and
                                // later labels `colorLabel2`.
                                if ((num14 == this.nCloseHour) && (this.nCloseMinute == 0))
                                {
                                    flag = true;
                                }
                                if (num14 < 10)
                                {
                                    text1 = " " + num14 + ":00";
                                }
                                else
                                {
                                    text1 = num14 + ":00";
                                }
                                int num15 = this.SubRestTime((num19 - this.nOpenMinute) * 60);
                                nBoxLeft = this.nBoxLeft + ((this.nBoxWidth * num15) / (this.nTotalMinutes * 60));
                                if ((num14 == this.nOpenHour) && (this.nOpenMinute == 0))
                                {
                                    colorBackground = this.colorLabel2;
                                }
                                else if (flag)
                                {
                                    colorBackground = this.colorLabel2;
                                }
                                else
                                {
                                    colorBackground = this.colorLabel;
                                }
                                // Labels start 14 px left of their hour's x and 6 px below the
                                // box.
                                this.gMirror.DrawString(text1, this.fontSmall_1, new SolidBrush(colorBackground), (float) (nBoxLeft - 14), (float) ((this.nBoxTop + this.nBoxHeight) + 6));
                            }
                        }
                    }
                    // A mid-hour open is labelled with two-digit minutes, for example " 8:45", to
                    // the left of the box, but only on boxes wider than 280 px.
                    if ((this.nOpenMinute != 0) && (this.nBoxWidth > 280))
                    {
                        if (this.nOpenHour < 10)
                        {
                            text1 = " " + this.nOpenHour + ":" + (this.nOpenMinute / 10) + (this.nOpenMinute % 10);
                        }
                        else
                        {
                            text1 = this.nOpenHour + ":" + (this.nOpenMinute / 10) + (this.nOpenMinute % 10);
                        }
                        this.gMirror.DrawString(text1, this.fontSmall_1, new SolidBrush(this.colorLabel), (float) (this.nBoxLeft - (this.nSmallSize * 4)), (float) ((this.nBoxTop + this.nBoxHeight) + 6));
                    }
                    // The close time is labelled at the close line unless an hour label already
                    // covered it.
                    if (!flag && (this.nBoxWidth > 280))
                    {
                        if (this.nCloseHour < 10)
                        {
                            text1 = " " + this.nCloseHour + ":" + (this.nCloseMinute / 10) + (this.nCloseMinute % 10);
                        }
                        else
                        {
                            text1 = this.nCloseHour + ":" + (this.nCloseMinute / 10) + (this.nCloseMinute % 10);
                        }
                        this.gMirror.DrawString(text1, this.fontSmall_1, new SolidBrush(this.colorLabel2), (float) (this.nBoxLeft + ((this.nBoxWidth * (this.nTotalMinutes - EXTRA_MINUTES)) / this.nTotalMinutes)), (float) ((this.nBoxTop + this.nBoxHeight) + 6));
                    }
                }
                // Volume scale lines are drawn only if `colorFrame2` differs from both backgrounds
                // and the volume area has height.
                if (((this.colorFrame2.ToArgb() != this.colorBackground.ToArgb()) && (this.colorFrame2.ToArgb() != this.colorVolBarBoxBackground.ToArgb())) && (this.nVolumeHeight > 0))
                {
                    float num1;
                    if (this.fTaiwanIndex || this.fTaiwanSort)
                    {
                        int num16 = 0;
                        // Same unit search as DrawCurve's Taiwan branch, so the lines mark exactly
                        // one, two and three units of bar height.
                        for (num16 = 0; 50 * ((int) Math.Pow(2.0, (double) num16)) <= this.nMinSingleVol; num16++)
                        {
                        }
                        num1 = 50 * ((int) Math.Pow(2.0, (double) num16));
                        // Normal trace: j = 2, 3, 4 draw lines at a quarter, half and three
                        // quarters of the volume height, labelled 1, 2 and 3 units. `num1`
                        // advances only after a label is drawn.
                        for (int j = 2; j <= 4; j++)
                        {
                            int y = (this.nBoxTop + this.nBoxHeight) - ((int) (((num1 * this.nVolumeHeight) / 4f) / (50 * ((int) Math.Pow(2.0, (double) num16)))));
                            this.gMirror.DrawLine(new Pen(this.colorFrame2), this.nBoxLeft, y, this.nBoxLeft + this.nBoxWidth, y);
                            // The middle line is labelled when the volume area is at least
                            // 2*(`nSmallSize`−2) tall; the other two need 4*(`nSmallSize`−2).
                            if ((j == 3) || (this.nVolumeHeight >= ((this.nSmallSize - 2) * 4)))
                            {
                                if ((j != 3) || (this.nVolumeHeight >= ((this.nSmallSize - 2) * 2)))
                                {
                                    string text2 = "" + num1;
                                    // For the Taiwan index the value is shown divided by 100 with
                                    // one decimal digit: 250 prints "2.5".
                                    if (this.fTaiwanIndex)
                                    {
                                        text2 = (((int) num1) / 100) + "." + ((((int) num1) % 100) / 10);
                                    }
                                    this.gMirror.DrawString(text2, this.fontSmall_0, new SolidBrush(this.colorVolume), (float) (this.nBoxLeft - 2), (float) (y - (this.nSmallSize / 2)), this.sfRightAlignment);
                                    num1 = (50 * ((int) Math.Pow(2.0, (double) num16))) * j;
                                }
                            }
                        }
                    }
                    else
                    {
                        // These lines use the unshifted log formula from DrawCurve. With height 80
                        // they sit 21, 41 and 61 px above the bottom, where quantities of 1, 10
                        // and 100 would reach before any max-volume shift.
                        for (int k = 2; k <= 4; k++)
                        {
                            int num18 = (this.nBoxTop + this.nBoxHeight) - (((k * this.nVolumeHeight) / 4) - ((this.nVolumeHeight / 4) - 1));
                            this.gMirror.DrawLine(new Pen(this.colorFrame2), this.nBoxLeft, num18, this.nBoxLeft + this.nBoxWidth, num18);
                        }
                    }
                }
                // The Taiwan index caption is drawn beside the volume axis only when the volume
                // area is more than four text heights tall.
                if (this.fTaiwanIndex && (this.nVolumeHeight > (this.nSmallSize * 4)))
                {
                    this.gMirror.DrawString("(億元)", this.fontSmall_0_caption, new SolidBrush(this.colorVolume), (float) (this.nBoxLeft - 2), (float) (((this.nBoxTop + this.nBoxHeight) - this.nSmallSize) + 1), this.sfRightAlignment);
                }
            }
        }

        /// <summary>
        /// Returns the price one step above `nPrice`. A positive `nJumpPrice` overrides the tiers;
        /// otherwise the step grows with the price: 1 below 1000, then 10, 100, 500, 1000, 5000,
        /// 10000, 50000, 100000, and 500000 from 100,000,000 up.
        /// </summary>
        internal int GetUpperPrice(int nPrice)
        {
            if (this.nJumpPrice > 0)
            {
                return nPrice + this.nJumpPrice;
            }
            // Tier bounds are exclusive. For example, 999 becomes 1000, 1000 becomes 1010, 2500
            // becomes 2510, and 450000 becomes 450500.
            if (nPrice < 0x3e8)
            {
                return (nPrice + 1);
            }
            if (nPrice < 0x2710)
            {
                return (nPrice + 10);
            }
            if (nPrice < 0x186a0)
            {
                return (nPrice + 100);
            }
            if (nPrice < 0x7a120)
            {
                return (nPrice + 500);
            }
            if (nPrice < 0xf4240)
            {
                return (nPrice + 0x3e8);
            }
            if (nPrice < 0x4c4b40)
            {
                return (nPrice + 0x1388);
            }
            if (nPrice < 0x989680)
            {
                return (nPrice + 0x2710);
            }
            if (nPrice < 0x2faf080)
            {
                return (nPrice + 0xc350);
            }
            if (nPrice < 0x5f5e100)
            {
                return (nPrice + 0x186a0);
            }
            return (nPrice + 0x7a120);
        }
    }
}
