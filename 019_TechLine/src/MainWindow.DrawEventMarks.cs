/*
 * Draws event labels over the price chart for each SpeData entry that falls inside the visible bar
 * window, stacking its div, pri and amt values as short text columns beside the matching bar. A
 * date range comes from the first and last visible bars, widened back to the week or month start
 * for those bar types, and each entry is matched to a visible bar by exact date, same week or same
 * month according to PowPoint.TimeType. The vertical band to keep clear is built from nearby
 * highs, lows and active average lines through PriceToPos, then nudged past label boxes already
 * held in InfoTextList. Each entry's finished box is appended to InfoTextList, so where a label
 * lands depends on the labels placed before it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace TechLine
{
    public partial class MainWindow
    {
        #region WavePicture
        /// <summary>
        /// Walks SpeData once per call; for a matched entry, each nonzero amount among div, pri and
        /// amt adds three text lines to one column at the bar, and the column's bounding box is
        /// stored for collision tests by later entries.
        /// </summary>
        private void DrawSpe(Graphics g)
        {
            // Nothing is drawn while RecoverPrice is set, when there is no event data or no bars,
            // or when the window shows no records.
            if (PowPoint.RecoverPrice || PowPoint.SpeData == null || PowPoint.SpeData.Count <= 0 || PowPoint.Count <= 0 || ShowDataRecord <= 0) return;
            // The first visible bar is m_nDataShowIndex - ShowDataRecord + 1, clamped to 0; with
            // m_nDataShowIndex 99 and ShowDataRecord 60 it is bar 40. Dates are packed YYYYMMDD
            // integers, as the split below shows.
            int tmpSpeStartDate = PowPoint[m_nDataShowIndex - ShowDataRecord + 1 >= 0 ? m_nDataShowIndex - ShowDataRecord + 1 : 0].Date;
            // m_nDataShowIndex is the rightmost visible bar, and its date is the inclusive upper
            // bound for entries.
            int tmpSpeEndDate = PowPoint[m_nDataShowIndex].Date;
            int nIndex;
            int tmpStart;
            int pos;
            System.Drawing.Rectangle tmpRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            System.Drawing.Rectangle tmpRectTemp;
            // Despite the name this is the font's line height; tmpFontWidthPix - 3 is the vertical
            // step between stacked label lines, e.g. 12 px for a 15 px font.
            int tmpFontWidthPix = (int)TechLineControl.TextFont.GetHeight();
            // The width of four digits serves as the label column width and sizes the neighbour
            // window.
            int tmpMeasureWidthPix = (int)g.MeasureString("0000", TechLineControl.TextFont).Width;
            // Number of bars on each side of the matched bar whose prices can push the label band;
            // with a 28 px column and 6 px bars, (28 - 3) / 6 = 4.
            int tmpBarWidFromXPos = (tmpMeasureWidthPix - m_Parent.TechBarWidth / 2) / m_Parent.TechBarWidth;
            PowClass.TimeTypes tmpTimeType;
            tmpTimeType = PowPoint.TimeType;

            #region 确定最早信息日期
            // For week and month bars, events in the same period can carry dates earlier than the
            // first bar's date, so the lower bound is pulled back to the period's start; day and
            // minute bars keep the exact first-bar date.
            switch (tmpTimeType)
            {
                case PowClass.TimeTypes.Day:
                case PowClass.TimeTypes.TenMinute:
                case PowClass.TimeTypes.OneMinute:
                break;
                case PowClass.TimeTypes.Week:
                    // Splits the YYYYMMDD value into year, month and day.
                    DateTime tmpDateTime = new DateTime((int)(tmpSpeStartDate / 10000), (int)(tmpSpeStartDate % 10000/100), (int)(tmpSpeStartDate % 100));
                    // DayOfWeek counts Sunday as 0, so this steps back to the Sunday that starts
                    // the week.
                    tmpDateTime = tmpDateTime.AddDays(-(int)tmpDateTime.DayOfWeek);
                    // If that Sunday lies in the previous month the bound becomes day 01 of the
                    // start month; a Wednesday the 3rd backs into the prior month and gives day
                    // 01, while a Wednesday the 10th gives Sunday the 7th.
                    if (tmpDateTime.Month != (int)(tmpSpeStartDate % 10000 / 100))
                    {
                        tmpSpeStartDate = (int)(tmpSpeStartDate / 100) * 100 + 1;
                    }
                    else
                    {
                        tmpSpeStartDate = (int)(tmpSpeStartDate / 100) * 100 + tmpDateTime.Day;
                    }
                break;
                case PowClass.TimeTypes.Month:
                    // Month bars: the bound becomes day 01 of the start month, keeping its YYYYMM
                    // part.
                    tmpSpeStartDate = (int)(tmpSpeStartDate / 100) * 100 + 1;
                break;
            }
            #endregion
            // Entries before the bound are skipped and the loop stops at the first entry past the
            // end date, so later entries are only reached when SpeData is in ascending date order.
            for (int i = 0; i < PowPoint.SpeData.Count; i++)
            {
                SpeStruct p=PowPoint.SpeData[i];
                if (p.Date < tmpSpeStartDate) continue;
                if (p.Date > tmpSpeEndDate) break;
                nIndex = -1;
                tmpStart = -1;
                // Seeded with the first visible bar; the inner loop overwrites it with every bar
                // it tests, so after a match it holds the matched bar.
                UnitStruct uStru = PowPoint[m_nDataShowIndex - ShowDataRecord + 1 >= 0 ? m_nDataShowIndex - ShowDataRecord + 1 : 0];
                // Scans visible bars left to right until one matches; tmpStart and uStru are set
                // before the test because j is incremented once more as the loop exits.
                for (int j = m_nDataShowIndex - ShowDataRecord + 1 > 0 ? m_nDataShowIndex - ShowDataRecord + 1 : 0; j <= m_nDataShowIndex && nIndex == -1; j++)
                {
                    uStru = PowPoint[j];
                    tmpStart = j;
                    switch (tmpTimeType)
                    {
                        case PowClass.TimeTypes.Day:
                        case PowClass.TimeTypes.TenMinute:
                        case PowClass.TimeTypes.OneMinute:
                            // Exact date equality; with minute bars many bars share one date, and
                            // the first visible one is taken.
                            if (uStru.Date == p.Date)
                                nIndex = m_nDataShowIndex - j;
                            break;
                        case PowClass.TimeTypes.Week:
                            // The week match is decided by SpeStruct.TheSameWeek against the bar's
                            // DateTime.
                            if (p.TheSameWeek(uStru.DateTime))
                                nIndex = m_nDataShowIndex - j;
                            break;
                        // Month bars match on the year-month value alone.
                        case PowClass.TimeTypes.Month:
                            if (p.YYYYMM == uStru.YYYYMM)
                                nIndex = m_nDataShowIndex - j;
                            break;
                        // Any other time type leaves the whole method, so no later entry is drawn
                        // either.
                        default:
                            return;
                    }
                }
                // Entries with no visible bar in their date, week or month draw nothing and add no
                // box.
                if (nIndex != -1)
                {
                    // nIndex counts bars back from the rightmost visible one, the form
                    // IndexToPosXfromR takes; pos is the bar's x and is later clamped for each
                    // value string.
                    pos = IndexToPosXfromR(nIndex);
                    // The band starts as the matched bar's high and low in pixels; on screen the
                    // high has the smaller value, so nHigh is the band top and nLow its bottom.
                    int nHigh = PriceToPos(uStru.high);
                    int nLow = PriceToPos(uStru.low);
                    // Widens the band over the neighbour window so labels also clear nearby
                    // candles; tmpStart 50 with a window of 4 covers bars 46 to 54.
                    for (int j = tmpStart - tmpBarWidFromXPos; j <= tmpStart + tmpBarWidFromXPos; j++)
                    {
                        // Indices before the first visible bar or outside PowPoint are skipped.
                        if (j >= 0 && j < PowPoint.Count && j >= m_nDataShowIndex - ShowDataRecord + 1)
                        {
                            UnitStruct tmpStruTemp = PowPoint[j];
                            if (nHigh > PriceToPos(tmpStruTemp.high))
                                nHigh = PriceToPos(tmpStruTemp.high);
                            if (nLow < PriceToPos(tmpStruTemp.low))
                                nLow = PriceToPos(tmpStruTemp.low);
                            // An average line counts only when its parameter is positive, its
                            // series exists and its value at this bar is above zero, so zero or
                            // negative values never stretch the band.
                            for (int k = 0; k < m_Parent.techLineParameter.m_TechLineParameterAvgPrice.Length; k++)
                            {
                                if (m_Parent.techLineParameter.m_TechLineParameterAvgPrice[k] > 0 && data[k] != null && !(data[k][j] <= 0f))
                                {
                                    if (nHigh > PriceToPos(data[k][j]))
                                        nHigh = PriceToPos(data[k][j]);
                                    if (nLow < PriceToPos(data[k][j]))
                                        nLow = PriceToPos(data[k][j]);
                                }
                            }
                        }
                    }//计算高低边界
                    // The fields are reused with other meanings: X holds the band top y, Y the
                    // column's left x, Width its right x and Height the band bottom y; all code
                    // below keeps this swap.
                    tmpRect = new Rectangle(nHigh, pos - tmpMeasureWidthPix / 2, pos + tmpMeasureWidthPix / 2, nLow);

                    // Stored boxes are in normal x, y, width, height form, because each is added
                    // with the fields swapped back.
                    for (int kk = 0; kk < InfoTextList.Count; kk++)
                    {
                        tmpRectTemp = (Rectangle)InfoTextList[kk];
                        // Probes both column edges at one, two and three line steps above the band
                        // top; if a stored label covers any probe, the top jumps to that label's
                        // top so the new stack starts above it. With top 200 and a 12 px step the
                        // probes sit at y 188, 176 and 164.
                        if (tmpRectTemp.Contains(tmpRect.Y, tmpRect.X - (tmpFontWidthPix - 3)) ||
                            tmpRectTemp.Contains(tmpRect.Width, tmpRect.X - (tmpFontWidthPix - 3)) ||
                            tmpRectTemp.Contains(tmpRect.Y, tmpRect.X - (tmpFontWidthPix - 3) * 2) ||
                            tmpRectTemp.Contains(tmpRect.Width, tmpRect.X - (tmpFontWidthPix - 3) * 2) ||
                            tmpRectTemp.Contains(tmpRect.Y, tmpRect.X - (tmpFontWidthPix - 3) * 3) ||
                            tmpRectTemp.Contains(tmpRect.Width, tmpRect.X - (tmpFontWidthPix - 3) * 3)
                            )
                        {
                            tmpRect.X = tmpRectTemp.Y;
                        }
                        // Same probes below the band bottom; a hit moves the bottom to the stored
                        // label's lower edge. Boxes are checked in list order and each move
                        // affects the checks against later boxes.
                        if (tmpRectTemp.Contains(tmpRect.Y, tmpRect.Height + (tmpFontWidthPix - 3)) ||
                            tmpRectTemp.Contains(tmpRect.Width, tmpRect.Height + (tmpFontWidthPix - 3)) ||
                            tmpRectTemp.Contains(tmpRect.Y, tmpRect.Height + (tmpFontWidthPix - 3) * 2) ||
                            tmpRectTemp.Contains(tmpRect.Width, tmpRect.Height + (tmpFontWidthPix - 3) * 2) ||
                            tmpRectTemp.Contains(tmpRect.Y, tmpRect.Height + (tmpFontWidthPix - 3) * 3) ||
                            tmpRectTemp.Contains(tmpRect.Width, tmpRect.Height + (tmpFontWidthPix - 3) * 3)
                            )
                        {
                            tmpRect.Height = tmpRectTemp.Y + tmpRectTemp.Height;
                        }
                    }
                    //为重画左端值摆放做准备,调整矩形坐标
                    System.Drawing.Rectangle rect = new Rectangle(0, 0, 0, 0);
                    // rect gathers this entry's label bounds in the same swapped layout: X top,
                    // Height bottom, Y left, Width right. It starts inverted, top at the wave's
                    // bottom and left at its right, so the first min and max updates take real
                    // values. If div, pri and amt are all zero it stays inverted, and the stored
                    // box gets negative width and height, which Rectangle.Contains never matches.
                    rect.X = m_rectWave.Y + m_rectWave.Height;
                    rect.Height = m_rectWave.Y;

                    rect.Y = m_rectWave.X + m_rectWave.Width;
                    rect.Width = m_rectWave.X;

                    // All event text is drawn in the ColorSPE color.
                    SolidBrush brush = new SolidBrush(ColorSettings.ColorSPE);
                    // Three placements are tried in order: above the band if at least three line
                    // steps fit between it and the wave's top edge, else below if three full font
                    // heights fit under it, else below nLow regardless of room. With band top 100,
                    // wave top 40 and a 12 px step, 60 / 12 = 5, so the label goes above.
                    if (p.div != 0)//送股
                    {
                        if ((tmpRect.X - m_rectWave.Y) / (tmpFontWidthPix - 3) >= 3)
                        {
                            // When stacking upward, the band top is the stack's lower edge, so it
                            // can extend rect's bottom.
                            if (rect.Height < tmpRect.X)
                                rect.Height = tmpRect.X;
                            string s = Language.Translate("▽");
                            // The text top is one font height above the current line so the glyph
                            // ends just at it; glyphs are centred on the bar's x plus 2, not on
                            // the clamped pos.
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            // Each step raises the line before the next string, so reading
                            // top-down the column shows value, unit, then marker.
                            tmpRect.X -= tmpFontWidthPix - 3;//位置调整
                            s = Language.Translate("元");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            tmpRect.X -= tmpFontWidthPix - 3;//位置调整
                            s = UserDefine.FloatToString(p.div);
                            // The number is wider than a glyph, so its centre pos is clamped
                            // inside the wave rectangle: with the wave from x 0 to 500, 30 px text
                            // and pos 495, 495 + 15 >= 500, so pos becomes 500 - 15 - 1 = 484.
                            if (pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 >= m_rectWave.X + m_rectWave.Width) pos = m_rectWave.X + m_rectWave.Width - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1;
                            if (pos <= m_rectWave.X + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2) pos = m_rectWave.X + 1 + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            // Only the number's edges set rect's left and right bounds; the
                            // centred glyphs do not update them. The clamped pos also carries into
                            // the pri and amt blocks of the same entry.
                            if (rect.Y > pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Y = pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Width < pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Width = pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            //为重画左端值摆放做准备,调整矩形坐标
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            // After the last line the current top is the stack's upper edge,
                            // recorded in rect.X; tmpRect.X stays raised, so a following pri or
                            // amt stack starts above this one.
                            tmpRect.X -= tmpFontWidthPix - 3;//位置调整
                            if (rect.X > tmpRect.X)
                                rect.X = tmpRect.X;

                        }
                        else if ((m_rectWave.Y + m_rectWave.Height - tmpRect.Height) / (tmpFontWidthPix) >= 3)
                        {
                            // Below the band, its bottom becomes rect's upper edge and each step
                            // lowers the line before drawing, so the column reads marker, value,
                            // unit from top to bottom.
                            if (rect.X > tmpRect.Height)
                                rect.X = tmpRect.Height;
                            tmpRect.Height += tmpFontWidthPix - 3;
                            string s = Language.Translate("△");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            tmpRect.Height += tmpFontWidthPix - 3;
                            s = UserDefine.FloatToString(p.div);
                            if (pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 >= m_rectWave.X + m_rectWave.Width) pos = m_rectWave.X + m_rectWave.Width - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1;
                            if (pos <= m_rectWave.X + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2) pos = m_rectWave.X + 1 + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Y > pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Y = pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Width < pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Width = pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            //为重画左端值摆放做准备,调整矩形坐标
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            tmpRect.Height += tmpFontWidthPix - 3;
                            s = Language.Translate("元");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            // The last line reached is the stack's lower edge.
                            if (rect.Height < tmpRect.Height)
                                rect.Height = tmpRect.Height;

                        }
                        else
                        {
                            // Fallback when neither side has room for three lines: stacks downward
                            // from nLow, the band bottom as it was before the collision moves,
                            // without checking InfoTextList or the wave's bottom edge.
                            if (rect.X > nLow)
                                rect.X = nLow;
                            // nLow itself advances, so a pri or amt stack placed by fallback
                            // continues below this one.
                            nLow += tmpFontWidthPix - 3;
                            string s = Language.Translate("△");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            nLow += tmpFontWidthPix - 3;//送股放下边
                            s = UserDefine.FloatToString(p.div);
                            if (pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 >= m_rectWave.X + m_rectWave.Width) pos = m_rectWave.X + m_rectWave.Width - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1;
                            if (pos <= m_rectWave.X + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2) pos = m_rectWave.X + 1 + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Y > pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Y = pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Width < pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Width = pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            //为重画左端值摆放做准备,调整矩形坐标
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            nLow += tmpFontWidthPix - 3;
                            s = Language.Translate("元");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            if (rect.Height < nLow)
                                rect.Height = nLow;


                        }
                    }
                    // Same three placements as div with other glyphs, except that the above test
                    // divides by the full font height rather than the line step. tmpRect and nLow
                    // still hold where a div stack ended, so this stack continues from there.
                    if (p.pri != 0) //配股
                    {
                        if ((tmpRect.X - m_rectWave.Y) / (tmpFontWidthPix) >= 3)
                        {
                            if (rect.Height < tmpRect.X)
                                rect.Height = tmpRect.X;
                            string s = Language.Translate("↓");
                            // Arrow glyphs sit one pixel further left than the other centred
                            // strings.
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            tmpRect.X -= tmpFontWidthPix - 3;//位置调整
                            s = Language.Translate("元");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            tmpRect.X -= tmpFontWidthPix - 3;//位置调整
                            s = UserDefine.FloatToString(p.pri);
                            if (pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 >= m_rectWave.X + m_rectWave.Width) pos = m_rectWave.X + m_rectWave.Width - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1;
                            if (pos <= m_rectWave.X + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2) pos = m_rectWave.X + 1 + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Y > pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Y = pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Width < pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Width = pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            //为重画左端值摆放做准备,调整矩形坐标
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            tmpRect.X -= tmpFontWidthPix - 3;//位置调整
                            if (rect.X > tmpRect.X)
                                rect.X = tmpRect.X;
                        }
                        else if ((m_rectWave.Y + m_rectWave.Height - tmpRect.Height) / (tmpFontWidthPix) >= 3)
                        {
                            // Below-band layout matches div's: marker, value, unit from top to
                            // bottom.
                            if (rect.X > tmpRect.Height)
                                rect.X = tmpRect.Height;
                            tmpRect.Height += tmpFontWidthPix - 3;
                            string s = Language.Translate("↑");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            tmpRect.Height += tmpFontWidthPix - 3;
                            s = UserDefine.FloatToString(p.pri);
                            if (pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 >= m_rectWave.X + m_rectWave.Width) pos = m_rectWave.X + m_rectWave.Width - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1;
                            if (pos <= m_rectWave.X + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2) pos = m_rectWave.X + 1 + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Y > pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Y = pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Width < pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Width = pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            //为重画左端值摆放做准备,调整矩形坐标
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            tmpRect.Height += tmpFontWidthPix - 3;
                            s = Language.Translate("元");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            if (rect.Height < tmpRect.Height)
                                rect.Height = tmpRect.Height;
                        }
                        else
                        {
                            // Fallback from nLow, continuing below any fallback stack already
                            // drawn for div.
                            if (rect.X > nLow)
                                rect.X = nLow;
                            nLow += tmpFontWidthPix - 3;
                            string s = Language.Translate("↑");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            nLow += tmpFontWidthPix - 3;//配股放下边
                            s = UserDefine.FloatToString(p.pri);
                            if (pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 >= m_rectWave.X + m_rectWave.Width) pos = m_rectWave.X + m_rectWave.Width - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1;
                            if (pos <= m_rectWave.X + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2) pos = m_rectWave.X + 1 + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Y > pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Y = pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            if (rect.Width < pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2)
                                rect.Width = pos + (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2;
                            //为重画左端值摆放做准备,调整矩形坐标
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(pos - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            nLow += tmpFontWidthPix - 3;
                            s = Language.Translate("元");
                            g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            if (rect.Height < nLow)
                                rect.Height = nLow;
                        }

                    }
                    // amt uses the same placements; its marker is ＋ when pri is nonzero, otherwise
                    // the arrow pri would use on that side, and its unit is ％ rather than 元.
                    if (p.amt != 0) // 分红
                    {
                        if ((tmpRect.X - m_rectWave.Y) / (tmpFontWidthPix) >= 3)
                        {
                            if (rect.Height < tmpRect.X)
                                rect.Height = tmpRect.X;
                            if (p.pri != 0)
                            {
                                string s = Language.Translate("＋");
                                g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            }
                            else
                            {
                                string s = Language.Translate("↓");
                                g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            }
                            tmpRect.X -= tmpFontWidthPix - 3;//位置调整
                            // In the upward stack the unit sits between marker and value, so
                            // top-down the column reads value, ％, marker.
                            string ss = Language.Translate("％");
                            g.DrawString(ss, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            tmpRect.X -= tmpFontWidthPix - 3;//位置调整
                            ss = UserDefine.FloatToString(p.amt);
                            if (pos + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2 >= m_rectWave.X + m_rectWave.Width) pos = m_rectWave.X + m_rectWave.Width - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2 - 1;
                            if (pos <= m_rectWave.X + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2) pos = m_rectWave.X + 1 + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2;
                            if (rect.Y > pos - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2)
                                rect.Y = pos - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2;
                            if (rect.Width < pos + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2)
                                rect.Width = pos + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2;
                            //为重画左端值摆放做准备,调整矩形坐标
                            g.DrawString(ss, TechLineControl.TextFont, brush, (float)(pos - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2), (float)(tmpRect.X - TechLineControl.TextFont.GetHeight()));
                            tmpRect.X -= tmpFontWidthPix - 3;//位置调整
                            if (rect.X > tmpRect.X)
                                rect.X = tmpRect.X;
                        }
                        else if ((m_rectWave.Y + m_rectWave.Height - tmpRect.Height) / (tmpFontWidthPix) >= 3)
                        {
                            // Below the band the order differs from the upward one: marker, value,
                            // then ％ from top to bottom.
                            if (rect.X > tmpRect.Height)
                                rect.X = tmpRect.Height;
                            tmpRect.Height += tmpFontWidthPix - 3;
                            if (p.pri != 0)
                            {
                                string s = Language.Translate("＋");
                                g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            }
                            else
                            {
                                string s = Language.Translate("↑");
                                g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            }
                            tmpRect.Height += tmpFontWidthPix - 3;//位置调整
                            string ss = UserDefine.FloatToString(p.amt);
                            if (pos + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2 >= m_rectWave.X + m_rectWave.Width) pos = m_rectWave.X + m_rectWave.Width - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2 - 1;
                            if (pos <= m_rectWave.X + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2) pos = m_rectWave.X + 1 + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2;
                            if (rect.Y > pos - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2)
                                rect.Y = pos - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2;
                            if (rect.Width < pos + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2)
                                rect.Width = pos + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2;
                            //为重画左端值摆放做准备,调整矩形坐标
                            g.DrawString(ss, TechLineControl.TextFont, brush, (float)(pos - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            tmpRect.Height += tmpFontWidthPix - 3;//位置调整
                            ss = Language.Translate("％");
                            g.DrawString(ss, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2), (float)(tmpRect.Height - TechLineControl.TextFont.GetHeight()));
                            if (rect.Height < tmpRect.Height)
                                rect.Height = tmpRect.Height;


                        }
                        else
                        {
                            // Fallback from nLow, continuing below any fallback stacks drawn for
                            // div or pri.
                            if (rect.X > nLow)
                                rect.X = nLow;
                            nLow += tmpFontWidthPix - 3;
                            if (p.pri != 0)
                            {
                                string s = Language.Translate("＋");
                                g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            }
                            else
                            {
                                string s = Language.Translate("↑");
                                g.DrawString(s, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(s, TechLineControl.TextFont).Width / 2 - 1), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            }
                            nLow += tmpFontWidthPix - 3;//分红放下边
                            string ss = UserDefine.FloatToString(p.amt);
                            if (pos + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2 >= m_rectWave.X + m_rectWave.Width) pos = m_rectWave.X + m_rectWave.Width - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2 - 1;
                            if (pos <= m_rectWave.X + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2) pos = m_rectWave.X + 1 + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2;
                            if (rect.Y > pos - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2)
                                rect.Y = pos - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2;
                            if (rect.Width < pos + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2)
                                rect.Width = pos + (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2;
                            //为重画左端值摆放做准备,调整矩形坐标
                            g.DrawString(ss, TechLineControl.TextFont, brush, (float)(pos - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            nLow += tmpFontWidthPix - 3;//位置调整
                            ss = Language.Translate("％");
                            g.DrawString(ss, TechLineControl.TextFont, brush, (float)(IndexToPosXfromR(nIndex) + 2 - (int)g.MeasureString(ss, TechLineControl.TextFont).Width / 2), (float)(nLow - TechLineControl.TextFont.GetHeight()));
                            // The stack's bottom becomes rect's lower edge; the entry's box is
                            // then stored with its fields swapped back to x, y, width, height.
                            if (rect.Height < nLow)
                                rect.Height = nLow;
                        }

                    }
                    //进行送配股时左端价格的对齐
                    InfoTextList.Add(new System.Drawing.Rectangle(rect.Y, rect.X, rect.Width - rect.Y, rect.Height - rect.X));
                }
            }
        }
        #endregion
    }
}
