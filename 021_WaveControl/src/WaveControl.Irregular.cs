/*
 * Decodes three kinds of binary quote frames for one commodity into the chart's shared fields: a
 * session header, a per-minute bar and a five-level order-book snapshot. Multi-byte integers are
 * read little-endian, and each handler ignores a frame whose second byte doesn't match bRequestID;
 * GotKLine2 and GotWaveHead also accept bRequestID XOR 102. GotWaveHead sets the reference price,
 * trading hours, rest breaks, price bounds and scale fields that GotKLine2 and GotWaveNow read, so
 * until a header arrives those handlers work with whatever the fields hold. GotWaveNow fills the
 * best bid and ask arrays that GotKLine2 falls back on when it widens the price bounds, and
 * GotKLine2 keeps the bar lists sorted by time while updating the running high, low, last deal and
 * volume extremes.
 */
using System;
namespace WaveControl
{
	public partial class WaveControl : WaveChartBase
    {
        /// <summary>
        /// Parses one bar frame into a DEAL_NODE: time at bytes 2-3, open, high, low and close
        /// prices at 4-19, and total quantity at 24-27. It drops frames with out-of-session times
        /// or implausible prices or volumes, files the bar in a sorted list, and updates the
        /// running statistics and, when the header gave no exchange limits, the chart's price
        /// bounds. Frames under 28 bytes are ignored. Any exception is logged and ends the call, so
        /// steps already done, such as the list insert, remain.
        /// </summary>
        private void GotKLine2(Byte[] bMessageFrame)
        {
            DEAL_NODE new_node = new DEAL_NODE();
            // Chooses the list the bar is filed in: true sends it to alKLine2_indexList instead of
            // alKLine2List.
            bool fIndex = false;
            Int32 nTotalSeconds;              // 開盤到成交的秒數
            short s_hour = 0;
            short s_minute = 0;
            Int32 nBarOpenPrice;
            Int32 nBarHighPrice;
            Int32 nBarLowPrice;
            Int32 nBarPrice;
            Int32 nBarTotalQuantity;
            try
            {
                if (bMessageFrame.Length < 28)
                    return;
                // A frame for another request is dropped unless its ID is bRequestID XOR 102,
                // which files the bar in the index list; group-ID commodities take no such bars.
                if (bMessageFrame[1] != bRequestID)
                {
                    if (bMessageFrame[1] != (bRequestID ^ 102))
                    {
                        return;
                    }
                    if (qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.ctGroupID)
                    {
                        return;
                    }
                    fIndex = true;
                }
                // A commodity with no settlement month that is not a Taiwan stock, index or sort
                // also files its bars in the index list.
                if (nSettlementMonth == 0 && !fTaiwanStock && !fTaiwanIndex && !fTaiwanSort)
                {
                    fIndex = true;
                }

                if (bMessageFrame[2] > 24 || bMessageFrame[2] < 0)
                    //  hour > 24
                    return;
                if (bMessageFrame[3] > 59 || bMessageFrame[3] < 0)
                    //  minute > 59
                    return;

                s_hour = (short)(bMessageFrame[2] & 0xff);
                s_minute = (short)(bMessageFrame[3] & 0xff);

                // Each price is four little-endian bytes with the lowest byte first, so bytes 01
                // 02 00 00 give 0x0201 = 513. Bytes 20-23 are not read.
                nBarOpenPrice = ((bMessageFrame[7] & 0xff) << 24) | ((bMessageFrame[6] & 0xff) << 16) | ((bMessageFrame[5] & 0xff) << 8) | (bMessageFrame[4] & 0xff);
                nBarHighPrice = ((bMessageFrame[11] & 0xff) << 24) | ((bMessageFrame[10] & 0xff) << 16) | ((bMessageFrame[9] & 0xff) << 8) | (bMessageFrame[8] & 0xff);
                nBarLowPrice = ((bMessageFrame[15] & 0xff) << 24) | ((bMessageFrame[14] & 0xff) << 16) | ((bMessageFrame[13] & 0xff) << 8) | (bMessageFrame[12] & 0xff);
                nBarPrice = ((bMessageFrame[19] & 0xff) << 24) | ((bMessageFrame[18] & 0xff) << 16) | ((bMessageFrame[17] & 0xff) << 8) | (bMessageFrame[16] & 0xff);

                nBarTotalQuantity = ((bMessageFrame[27] & 0xff) << 24) | ((bMessageFrame[26] & 0xff) << 16) | ((bMessageFrame[25] & 0xff) << 8) | (bMessageFrame[24] & 0xff);
                // Time is stored as HHMMSScc with seconds and hundredths at zero, so 09:05 becomes
                // 9050000. In an overnight session (open hour not below close hour), times before
                // the open belong to the next day and get 24 hours added: with a 15:00 open, 01:30
                // becomes 25300000 and sorts after 23:59.
                new_node.nTime = s_hour * 1000000 + s_minute * 10000;
                if (nOpenHour >= nCloseHour && new_node.nTime < nOpenHour * 1000000 + nOpenMinute * 10000)
                    new_node.nTime += 24000000;
                // nTime / 100 drops the hundredths and leaves HHMMSS; for Taiwan indexes and
                // sorts, a bar stamped exactly at the opening minute or at 00:00 is skipped.
                if (new_node.nTime / 100 == nOpenHour * 10000 + nOpenMinute * 100 || new_node.nTime / 100 == 0)
                {
                    if (fTaiwanIndex || fTaiwanSort)
                        return;
                }
                // Seconds since the open: the hours and minutes of nTime in seconds, minus the
                // opening time in seconds, then passed through SubRestTime. With a 09:00 open, a
                // 10:15 bar gives 36900 - 32400 = 4500 before SubRestTime.
                nTotalSeconds = new_node.nTime / 1000000 * 3600;
                nTotalSeconds += (new_node.nTime / 10000 % 100) * 60;
                nTotalSeconds -= nBeforeOpenSeconds;
                nTotalSeconds = SubRestTime(nTotalSeconds);

                // A bar past the session length, or before the open, can't be placed on the chart
                // and is dropped. nWrongDataCount is shared by every check in this file and only
                // limits logging: the first entries are written and later ones are silent.
                if (nTotalSeconds > nTotalMinutes * 60)
                {
                    //添加此判斷，以防該商品的資料尚未更新，而又收到其他商品的封包，
                    nWrongDataCount++;
                    if (nWrongDataCount < 30)
                    {
                        Jalnotec.Common.EventLogs.WriteErrorLog("QuoteWave Kline2 收到問題成交時間 3 (nSec > nTotalMinutes * 60) : " +
                            new_node.nTime + "\t" + new_node.nPrice + "\t\t" + nTotalSeconds + " , " + (nTotalMinutes * 60));
                    }
                    return;
                }
                if (nTotalSeconds < 0)
                {
                    nWrongDataCount++;
                    if (nWrongDataCount < 50)
                    {
                        Jalnotec.Common.EventLogs.WriteErrorLog("QuoteWave Kline2 收到問題成交時間 3 (nSec < 0): " +
                            new_node.nTime + "\t" + new_node.nPrice + "\t\t" + nTotalSeconds);
                    }
                    return;
                }
                new_node.nPrice = nBarPrice;
                new_node.nQuantity = nBarTotalQuantity;
                // With fDebugPrices set, every bar that gets this far is logged, using the same
                // capped counter as the error paths.
                if (fDebugPrices)
                {
                    nWrongDataCount++;
                    if (nWrongDataCount < 50)
                    {
                        Jalnotec.Common.EventLogs.WriteErrorLog("QuoteWave Kline2 收到成交價=" + new_node.nPrice + ", 單量=" + new_node.nQuantity + ", 時間=" + new_node.nTime);
                    }
                }
                // A close at or below CommodityNullValue means no trade in this minute, so no bar
                // is stored.
                if (new_node.nPrice <= CommodityNullValue)
                {
                    nWrongDataCount++;
                    if (nWrongDataCount < 50)
                    {
                        string szProdCode;
                        if (qbMain.CommodityType == Jalnotec.Stocks.QuotationBoard.enumCommodityType.ctCommodity)
                            szProdCode = qbMain.ID;
                        else
                            szProdCode = qbMain.fKey.GetID();
                        Jalnotec.Common.EventLogs.WriteErrorLog("QuoteWave Kline2 收到問題成交價: " + szProdCode + " : " + new_node.nPrice + "\t" + new_node.nTime);
                    }
                    return;	// 未成交
                }
                // Sanity check of the close against the reference price. It applies only when
                // bOption is 'N', the stock code is shorter than four characters or doesn't start
                // with '0', and the upper bound is under six times the reference. The divisions
                // are on integers: with nRefPrice 100, a price of 600 (quotient 6) or 16 (100 / 16
                // = 6) is rejected, while 599 and 17 (quotient 5) pass.
                if (nRefPrice > 0 && (byte)'N' == bOption && new_node.nPrice > CommodityNullValue)
                {
                    if ((szStockCode.Length < 4) || (szStockCode[0] != '0'))
                    {
                        if (nRefPrice == 0 || ((nUpBound / nRefPrice) <= 5))
                        {
                            if (nRefPrice != 0 && (Math.Abs(new_node.nPrice / nRefPrice) > 5))
                            {
                                nWrongDataCount++;
                                if (nWrongDataCount < 50)
                                    Jalnotec.Common.EventLogs.WriteErrorLog("QuoteWave Kline2 收到不合理成交價: " + new_node.nPrice);
                                return;	// 不合理成交價
                            }
                            if ((Math.Abs(nRefPrice / new_node.nPrice) > 5))
                            {
                                nWrongDataCount++;
                                if (nWrongDataCount < 50)
                                    Jalnotec.Common.EventLogs.WriteErrorLog("QuoteWave Kline2 收到不合理成交價: " + new_node.nPrice);
                                return;	// 不合理成交價
                            }
                        }
                    }
                }

                // A negative total quantity can't be real, so the bar is dropped.
                if (new_node.nQuantity < 0)
                {
                    nWrongDataCount++;
                    if (nWrongDataCount < 50)
                        Jalnotec.Common.EventLogs.WriteErrorLog("QuoteWave Kline2 收到不合理成交量: " + new_node.nQuantity);
                    return;	// 不合理成交量
                }

                // Bars carry no order-book data, so the bid and ask fields are zeroed.
                new_node.nBuyPrice = 0;
                new_node.nBuyQuantity = 0;
                new_node.nSellPrice = 0;
                new_node.nSellQuantity = 0;
                new_node.nOpenPrice = nBarOpenPrice;
                new_node.nHighPrice = nBarHighPrice;
                new_node.nLowPrice = nBarLowPrice;
                // dataTime records when data last arrived; GotWaveHead and GotWaveNow set it too.
                dataTime = System.DateTime.Now;

                System.Collections.ArrayList alList = null;
                if (fIndex)
                    alList = alKLine2_indexList;
                else
                    alList = alKLine2List;
                int low = -1;
                DEAL_NODE node;
                int i;
                // Walks from the newest bar backwards so the list stays sorted by nTime with one
                // bar per time. An equal time replaces the stored bar; the first earlier time gets
                // the new bar right after it; later times only record their index in low. If every
                // stored bar is later, low ends at 0 and the bar goes to the front, and an empty
                // list just receives it. Example: for stored times 09:00, 09:05 and 09:15 and a
                // new 09:10 bar, 09:15 sets low = 2, then 09:05 is earlier and the bar is inserted
                // at index 2.
                for (i = alList.Count - 1; i >= 0; i--)
                {
                    node = null;
                    node = (DEAL_NODE)alList[i];
                    if (node.nTime == new_node.nTime)
                    {
                        low = -1;
                        alList[i] = new_node;
                        break;
                    }
                    if (node.nTime < new_node.nTime)
                    {
                        low = -1;
                        alList.Insert(i + 1, new_node);
                        break;
                    }
                    if (node.nTime > new_node.nTime)
                    {
                        low = i;
                    }
                }
                //如果小於放到指定的位置
                if (low >= 0)
                    alList.Insert(low, new_node);
                else if (i < 0)
                    alList.Insert(alList.Count, new_node);

                // The exchange's opening price takes precedence; without one, the first bar stored
                // supplies the open.
                if (nExgOpenPrice != CommodityNullValue)
                    nOpenPrice = nExgOpenPrice;
                else if (alList.Count == 1 && new_node.nPrice > CommodityNullValue)  /*開盤價*/
                    nOpenPrice = nBarOpenPrice;
                // The new bar is the latest trade only when it ended up last in the list.
                if (object.ReferenceEquals(alList[alList.Count - 1], new_node) && new_node.nPrice > CommodityNullValue)	/*最近成交價*/
                {
                    // While the header's close price is empty or zero, the newest bar's close
                    // becomes nLastDeal; otherwise the value GotWaveHead took from the header
                    // stays. nLastSingleVol takes the bar's total quantity in both cases.
                    if (nClosePrice == CommodityNullValue || nClosePrice == 0)
                        nLastDeal = new_node.nPrice;
                    nLastSingleVol = new_node.nQuantity;	//因在KLine尚無法得到單量所以在此取得
                }
                else
                {
                    // The new bar landed earlier in time, so the existing last bar stays the
                    // latest. Only when that bar has no price does the loop look back for the
                    // newest bar that has one and take its price and quantity.
                    DEAL_NODE last_node = (DEAL_NODE)alList[alList.Count - 1];
                    if (last_node.nPrice == CommodityNullValue)
                    {
                        for (int j = alList.Count - 2; j >= 0; j--)
                        {
                            last_node = (DEAL_NODE)alList[j];
                            if (last_node.nPrice > CommodityNullValue)
                            {
                                nLastDeal = last_node.nPrice;
                                nLastSingleVol = last_node.nQuantity;
                                break;
                            }
                        }
                    }
                }
                // Running session extremes. nLowPrice at CommodityNullValue counts as unset.
                // nMinSingleVol at 0 counts as unset and only takes positive quantities.
                if (nHighPrice < new_node.nHighPrice)
                    nHighPrice = new_node.nHighPrice;
                if (nLowPrice > new_node.nLowPrice || nLowPrice == CommodityNullValue)
                {
                    if (new_node.nLowPrice > CommodityNullValue)
                        nLowPrice = new_node.nLowPrice;
                }
                if (nMaxSingleVol < new_node.nQuantity)	/*最近最大量*/
                    nMaxSingleVol = new_node.nQuantity;
                if (nMinSingleVol > new_node.nQuantity || nMinSingleVol == 0)
                {
                    if (new_node.nQuantity > 0)
                        nMinSingleVol = new_node.nQuantity;
                }

                // When the header gave no exchange limits (fWithBound false), the bounds are
                // widened from the observed range to 1.5 times the larger relative move from the
                // reference, applied to both sides.
                if (fWithBound == false)
                {
                    double unit_up;
                    double unit_down;
                    int tmpHigh;
                    int tmpLow;

                    // The high and low fall back first to the exchange's figures, then to the five
                    // best bid and ask prices that GotWaveNow stored.
                    tmpHigh = nHighPrice;		/*最近最高*/
                    tmpLow = nLowPrice; 		/*最近最低*/
                    if (tmpHigh == CommodityNullValue)
                        tmpHigh = nExgHighPrice;
                    if (tmpLow == CommodityNullValue)
                        tmpLow = nExgLowPrice;
                    if (tmpHigh == CommodityNullValue)
                    {
                        for (i = 0; i < 5; i++)
                        {
                            if (tmpHigh < nBuyPriceBest[i] && nBuyPriceBest[i] != CommodityNullValue)
                                tmpHigh = nBuyPriceBest[i];
                            if (tmpHigh < nSellPriceBest[i] && nSellPriceBest[i] != CommodityNullValue)
                                tmpHigh = nSellPriceBest[i];
                        }
                    }
                    if (tmpLow == CommodityNullValue)
                    {
                        for (i = 0; i < 5; i++)
                        {
                            if (tmpLow > nBuyPriceBest[i] || (tmpLow == CommodityNullValue && nBuyPriceBest[i] != CommodityNullValue))
                                tmpLow = nBuyPriceBest[i];
                            if (tmpLow > nSellPriceBest[i] || (tmpLow == CommodityNullValue && nSellPriceBest[i] != CommodityNullValue))
                                tmpLow = nSellPriceBest[i];
                        }
                    }

                    // Relative moves from the reference: a high of 110 and a low of 96 on a
                    // reference of 100 give unit_up 0.10 and unit_down 0.04. A zero reference sets
                    // both to 50, but that case only reaches the else branch below, which doesn't
                    // use them.
                    if ((nRefPrice) != 0)
                        unit_up = (double)tmpHigh / (double)nRefPrice - 1;
                    else
                        unit_up = 50;
                    if (nRefPrice != 0)
                        unit_down = 1 - (double)tmpLow / (double)nRefPrice;
                    else
                        unit_down = 50;
                    // An empty high or low contributes no move.
                    if (tmpHigh == CommodityNullValue)
                        unit_up = 0;
                    if (tmpLow == CommodityNullValue)
                        unit_down = 0;
                    // For Taiwan indexes and sorts, an upward move below 0.018 is replaced by
                    // 0.017.
                    if (fTaiwanIndex || fTaiwanSort)
                    {
                        if (unit_up < 0.018)
                            unit_up = 0.017;
                    }
                    // Example: with unit_up 0.10 above unit_down 0.04, nUpBound = (int)(100 * 1.15
                    // + 0.5) = 115 and nDownBound = (int)(100 * 0.85 - 0.5) = 84. The +0.5 rounds
                    // the upper bound to the nearest integer and the -0.5 pushes the lower bound
                    // down. When both moves are zero, the last branch gives 100 and 99.
                    if (nRefPrice > 0)
                    {
                        if (unit_up >= unit_down && (unit_up != 0 || unit_down != 0))
                        {
                            nUpBound = (int)(nRefPrice * (1 + unit_up * 1.5) + 0.5);
                            nDownBound = (int)(nRefPrice * (1 - unit_up * 1.5) - 0.5);
                        }
                        else if (unit_up < unit_down && (unit_up != 0 || unit_down != 0))
                        {
                            nUpBound = (int)(nRefPrice * (1 + unit_down * 1.5) + 0.5);
                            nDownBound = (int)(nRefPrice * (1 - unit_down * 1.5) - 0.5);
                        }
                        else
                        {
                            nUpBound = (int)(nRefPrice * (1 + unit_up * 1.5) + 0.5);
                            nDownBound = (int)(nRefPrice * (1 - unit_down * 1.5) - 0.5);
                        }
                    }
                    else
                    {
                        // Without a positive reference, the bounds are the raw high and low, and
                        // an empty one leaves its bound unchanged.
                        if (tmpHigh != CommodityNullValue)
                            nUpBound = tmpHigh;
                        if (tmpLow != CommodityNullValue)
                            nDownBound = tmpLow;
                    }
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() keeps the stack trace in the log.
                Jalnotec.Common.EventLogs.WriteLine(" GotKLine2() : " + ex.ToString());
            }
        }
        /// <summary>
        /// Reads the session header: trading date, reference price, time zone byte, open, close and
        /// rest times, price bounds, settlement, open interest, close, tick size and exchange high
        /// and low, plus scale bytes and the exchange opening price in longer frames. It derives
        /// the session length and rest offsets that GotKLine2 uses to place bars. A frame must
        /// reach byte 70; a shorter one throws partway through, and the exception is logged after
        /// the fields already read have been stored.
        /// </summary>
        private void GotWaveHead(Byte[] bMessageFrame)
        {
            try
            {
                // Accepts both the plain request ID and its XOR 102 variant, as GotKLine2 does.
                if (bMessageFrame[1] != bRequestID && bMessageFrame[1] != (bRequestID ^ 102))
                    return;
                dataTime = System.DateTime.Now;
                // The date is a little-endian yyyymmdd integer at bytes 7-10, split below into
                // year, month and day by division.
                int date = ((bMessageFrame[10] & 0xff) << 24) | ((bMessageFrame[9] & 0xff) << 16) |
                    ((bMessageFrame[8] & 0xff) << 8) | (bMessageFrame[7] & 0xff);
                // A new date clears the chart through ClearData and resets the clock fields. The
                // first header, when nQuoteDate is still 0, skips ClearData.
                if (nQuoteDate != date)
                {
                    if (nQuoteDate != 0)
                        ClearData();	// 日期改變，資料清除
                    nQuoteDate = date;
                    nDataYear = nQuoteDate / 10000;
                    nDataMonth = (nQuoteDate % 10000) / 100;
                    nDataDay = nQuoteDate % 100;
                    nQuoteTime = 0;
                    nDealTime = 0;
                    nDataHour = 0;
                    nDataMinute = 0;
                    nDataSecond = 0;
                    nDataCentSec = 0;
                    nDataTime = 0;
                }
                // An empty reference price is stored as 0. GotKLine2 and GotWaveNow then skip
                // their price sanity checks, and GotKLine2 derives its bounds from the raw high
                // and low.
                nRefPrice = ((bMessageFrame[5] & 0xff) << 24) | ((bMessageFrame[4] & 0xff) << 16) |
                    ((bMessageFrame[3] & 0xff) << 8) | (bMessageFrame[2] & 0xff);

                if (nRefPrice == CommodityNullValue)
                    nRefPrice = 0;
                bTimeZone = bMessageFrame[6];
                nOpenHour = bMessageFrame[11] & 0xff;
                nOpenMinute = bMessageFrame[12] & 0xff;
                nCloseHour = bMessageFrame[13] & 0xff;
                nCloseMinute = bMessageFrame[14] & 0xff;
                nRestHour = bMessageFrame[15] & 0xff;
                nRestMinute = bMessageFrame[16] & 0xff;
                nGoOnHour = bMessageFrame[17] & 0xff;
                nGoOnMinute = bMessageFrame[18] & 0xff;
                // A second rest period exists only in frames longer than 80 bytes. Otherwise both
                // of its ends are set to the close time, so its length works out to zero.
                if (bMessageFrame.Length > 80)
                {
                    nRestHour2 = bMessageFrame[77] & 0xff;
                    nRestMinute2 = bMessageFrame[78] & 0xff;
                    nGoOnHour2 = bMessageFrame[79] & 0xff;
                    nGoOnMinute2 = bMessageFrame[80] & 0xff;
                }
                else
                {
                    nRestHour2 = nCloseHour;
                    nRestMinute2 = nCloseMinute;
                    nGoOnHour2 = nCloseHour;
                    nGoOnMinute2 = nCloseMinute;
                }

                // Session minutes from open to close, plus EXTRA_MINUTES, with a day added when
                // the close is not after the open. Example: 15:00 to 05:00 gives (5 - 15) * 60 =
                // -600, plus 1440 = 840 before EXTRA_MINUTES.
                nTotalMinutes = ((nCloseHour - nOpenHour) * 60) + nCloseMinute - nOpenMinute + EXTRA_MINUTES;
                if (nOpenHour * 60 + nOpenMinute >= nCloseHour * 60 + nCloseMinute)
                    nTotalMinutes += 1440;

                // Opening time in seconds after midnight; GotKLine2 subtracts it from bar times.
                nBeforeOpenSeconds = (nOpenHour) * 3600 + (nOpenMinute) * 60;
                // Length of each rest period in seconds, with 86400 added when the rest runs past
                // midnight; a rest from 11:30 to 13:00 gives 90 * 60 = 5400.
                nSkipSec = ((nGoOnHour - nRestHour) * 60 + nGoOnMinute - nRestMinute) * 60;
                if (nGoOnHour * 60 + nGoOnMinute < nRestHour * 60 + nRestMinute)
                    nSkipSec += 86400;
                nSkipSec2 = ((nGoOnHour2 - nRestHour2) * 60 + nGoOnMinute2 - nRestMinute2) * 60;
                if (nGoOnHour2 * 60 + nGoOnMinute2 < nRestHour2 * 60 + nRestMinute2)
                    nSkipSec2 += 86400;

                // Offset of each rest start from the open in seconds, with a day added when the
                // rest starts earlier on the clock than the open.
                nRestStartSec = ((nRestHour - nOpenHour) * 60 + nRestMinute - nOpenMinute) * 60;
                if (nRestHour * 60 + nRestMinute < nOpenHour * 60 + nOpenMinute)
                    nRestStartSec += 86400;
                nRestStartSec2 = ((nRestHour2 - nOpenHour) * 60 + nRestMinute2 - nOpenMinute) * 60;
                if (nRestHour2 * 60 + nRestMinute2 < nOpenHour * 60 + nOpenMinute)
                    nRestStartSec2 += 86400;

                // Rest time is removed from the session length in whole minutes, so the session
                // length counts trading minutes only.
                nTotalMinutes = nTotalMinutes - (nSkipSec / 60 + nSkipSec2 / 60);
                // For a session that crosses midnight (close not after open), dtLastDate is the
                // day before the header's date. An invalid year, month or day makes the DateTime
                // constructor throw, which is logged and leaves MinValue. Other sessions get
                // MinValue.
                if (nCloseHour * 100 + nCloseMinute <=
                    nOpenHour * 100 + nOpenMinute)
                {
                    try
                    {
                        dtLastDate = new System.DateTime(nDataYear, nDataMonth, nDataDay);
                        dtLastDate = dtLastDate.AddDays(-1);
                    }
                    catch (Exception e)
                    {
                        Jalnotec.Common.EventLogs.WriteLine("WaveControl : \t" + nDataYear + "/" + nDataMonth + "/" + nDataDay + "\t" + e.ToString());
                        dtLastDate = DateTime.MinValue;
                    }
                }
                else
                {
                    dtLastDate=DateTime.MinValue;
                }

                // The name is decoded as UTF-16 from byte 19 only while it still reads
                // "undefined", so later headers don't replace it.
                if (szFutureName.Equals("undefined"))
                {
                    szFutureName = System.Text.Encoding.Unicode.GetString(bMessageFrame, 19, SECOND_TO_RETRY).Trim();
                }

                Int32 upBound;
                Int32 dnBound;
                upBound = ((bMessageFrame[42] & 0xff) << 24) | ((bMessageFrame[41] & 0xff) << 16) | ((bMessageFrame[40] & 0xff) << 8) | (bMessageFrame[39] & 0xff);
                dnBound = ((bMessageFrame[46] & 0xff) << 24) | ((bMessageFrame[45] & 0xff) << 16) | ((bMessageFrame[44] & 0xff) << 8) | (bMessageFrame[43] & 0xff);
                // Exchange limits come from bytes 39-46. If both are present they are used as they
                // are, and fWithBound tells GotKLine2 not to recompute them. If either is missing,
                // GotKLine2 derives the bounds from traded prices.
                if (upBound == CommodityNullValue || dnBound == CommodityNullValue)
                {
                    fWithBound = false;
                    // Bounds already set are kept, and unset ones start at 1% around the
                    // reference, so a reference of 1000 gives 1010 and 989.
                    if (nRefPrice != 0)
                    {
                        if (nUpBound == CommodityNullValue)				/*結合漲幅*/
                            nUpBound = (int)((double)nRefPrice * 1.01 + 0.5);		// 1%
                        if (nDownBound == CommodityNullValue)			/*結合跌幅*/
                            nDownBound = (int)((double)nRefPrice * 0.99 - 0.5);		// 1%
                    }
                    else
                    {
                        // With no reference, an unset bound takes the header limit if that one is
                        // present, else the exchange high or low, else 10000 or -10000.
                        if (nUpBound == CommodityNullValue)				/*結合漲幅*/
                        {
                            if (upBound == CommodityNullValue)
                            {
                                if (nExgHighPrice == CommodityNullValue)
                                    nUpBound = 10000;
                                else
                                    nUpBound = nExgHighPrice;
                            }
                            else
                                nUpBound = upBound;
                        }
                        if (nDownBound == CommodityNullValue)			/*結合跌幅*/
                        {
                            if (dnBound == CommodityNullValue)
                            {
                                if (nExgLowPrice == CommodityNullValue)
                                    nDownBound = -10000;
                                else
                                    nDownBound = nExgLowPrice;
                            }
                            else
                                nDownBound = dnBound;
                        }
                    }
                }
                else
                {
                    nUpBound = upBound;				/*結合漲幅*/
                    nDownBound = dnBound;			/*結合跌幅*/
                    fWithBound = true;
                }
                // Settlement, open interest and close price sit at bytes 47-58. A real close price
                // becomes nLastDeal, and the newest bar in GotKLine2 then doesn't replace it.
                nSettlementPrice = ((bMessageFrame[50] & 0xff) << 24) | ((bMessageFrame[49] & 0xff) << 16) | ((bMessageFrame[48] & 0xff) << 8) | (bMessageFrame[47] & 0xff);
                nOpenIntrest = ((bMessageFrame[54] & 0xff) << 24) | ((bMessageFrame[53] & 0xff) << 16) | ((bMessageFrame[52] & 0xff) << 8) | (bMessageFrame[51] & 0xff);
                nClosePrice = ((bMessageFrame[58] & 0xff) << 24) | ((bMessageFrame[57] & 0xff) << 16) | ((bMessageFrame[56] & 0xff) << 8) | (bMessageFrame[55] & 0xff);
                if (nClosePrice > CommodityNullValue)
                    nLastDeal = nClosePrice;
                nJumpPrice = ((bMessageFrame[62] & 0xff) << 24) | ((bMessageFrame[61] & 0xff) << 16) | ((bMessageFrame[60] & 0xff) << 8) | (bMessageFrame[59] & 0xff);
                if (nJumpPrice == 0)								/*最小跳動單位*/	//個股期的小數點位數及跳動點數目前都沒有
                    nJumpPrice = 1; /*個股期目前直接給0，先強制設為1*/

                // These are refreshed only here, so the bound fallbacks above read the exchange
                // high and low kept from the previous header.
                nExgHighPrice = ((bMessageFrame[66] & 0xff) << 24) | ((bMessageFrame[65] & 0xff) << 16) | ((bMessageFrame[64] & 0xff) << 8) | (bMessageFrame[63] & 0xff);
                nExgLowPrice = ((bMessageFrame[70] & 0xff) << 24) | ((bMessageFrame[69] & 0xff) << 16) | ((bMessageFrame[68] & 0xff) << 8) | (bMessageFrame[67] & 0xff);
                // The remaining fields are optional. A frame of at most 72 bytes stops after the
                // exchange high and low, and one of at most 76 bytes stops after the scale bytes;
                // neither case is an error.
                if (bMessageFrame.Length <= 72)
                    return;
                bFixPoint = (SByte)bMessageFrame[71];
                bDenominator = (Byte)bMessageFrame[72];

                if (bMessageFrame.Length <= 76)
                    return;
                nExgOpenPrice = ((bMessageFrame[76] & 0xff) << 24) | ((bMessageFrame[75] & 0xff) << 16) | ((bMessageFrame[74] & 0xff) << 8) | (bMessageFrame[73] & 0xff);
                // Group-ID commodities mark an empty open with spreadNull instead of
                // CommodityNullValue.
                if (qbMain.CommodityType != Jalnotec.Stocks.QuotationBoard.enumCommodityType.ctGroupID)
                {
                    if (nExgOpenPrice > CommodityNullValue)
                        nOpenPrice = nExgOpenPrice;
                }
                else
                {
                    if (nExgOpenPrice != spreadNull)
                        nOpenPrice = nExgOpenPrice;
                }
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteLine(" GotWaveHead() : " + ex.ToString());
            }
        }

        /// <summary>
        /// Reads an order-book snapshot: quote time, five bid and ask levels with quantities and
        /// session totals. Depending on frame length it also reads a fix point, total bid and ask
        /// quantities, combined and derived quotes, a send time, a sequence number and a server
        /// receive time. The trailing time and sequence fields are parsed first, each in its own
        /// try block whose exceptions are ignored, so a frame too short for one of them still has
        /// its main body read.
        /// </summary>
        private void GotWaveNow(Byte[] bMessageFrame)
        {
            // The total bid and ask quantities are cleared before any check, so a rejected frame,
            // or one of 115 bytes or fewer, leaves them at zero.
            nTotalBuyQuantity = 0;
            nTotalSellQuantity = 0;
            // Only the plain request ID is accepted here. An empty frame skips this check, then
            // throws in the main block, where the exception is logged.
            if (bMessageFrame.Length > 0)
                if (bMessageFrame[1] != bRequestID)
                    return;

            try
            {

                if (bMessageFrame.Length > 159)
                {
                    // Send time: hour, minute and second are 16-bit values at bytes 159, 162 and
                    // 165, and milliseconds a 24-bit value at 168. A frame of 160 to 170 bytes
                    // throws here and leaves sendTime unchanged.
                    s_hour = (short)(((bMessageFrame[160] & 0xff) << 8) | (bMessageFrame[159] & 0xff));
                    s_minute = (short)(((bMessageFrame[163] & 0xff) << 8) | (bMessageFrame[162] & 0xff));
                    s_second = (short)(((bMessageFrame[166] & 0xff) << 8) | (bMessageFrame[165] & 0xff));
                    s_ms = (short)(((bMessageFrame[170] & 0xff) << 16) | ((bMessageFrame[169] & 0xff) << 8) | (bMessageFrame[168] & 0xff));
                    sendTime = new TimeSpan(0, s_hour, s_minute, s_second, s_ms);
                }

            }
            catch (Exception)
            {
            }
            int i;
            try
            {
                if (bMessageFrame.Length > 171)
                {
                    // Sequence number at bytes 171-174. Once a non-zero number has been seen, a
                    // frame numbered 0 or lower than the last is stale and dropped whole; an equal
                    // number passes.
                    int tmpSeqNum = ((bMessageFrame[174] & 0xff) << 24) | ((bMessageFrame[173] & 0xff) << 16) | ((bMessageFrame[172] & 0xff) << 8) | (bMessageFrame[171] & 0xff);
                    if (lastSeqNum != 0)
                    {
                        if (tmpSeqNum == 0 || tmpSeqNum < lastSeqNum)
                        {
                            return;
                        }
                    }

                    seqNum = tmpSeqNum;
                    lastSeqNum = seqNum;
                }
            }
            catch (Exception)
            {
            }
            try
            {
                if (bMessageFrame.Length > 175)
                {
                    // The server receive time is read only when its hour bytes are non-zero, so an
                    // empty field keeps the previous serverRecTime.
                    if (bMessageFrame[175] != 0 || bMessageFrame[176] != 0)
                    {
                        rs_hour = (short)(((bMessageFrame[176] & 0xff) << 8) | (bMessageFrame[175] & 0xff));
                        rs_minute = (short)(((bMessageFrame[179] & 0xff) << 8) | (bMessageFrame[178] & 0xff));
                        rs_second = (short)(((bMessageFrame[182] & 0xff) << 8) | (bMessageFrame[181] & 0xff));
                        rs_ms = (short)(((bMessageFrame[186] & 0xff) << 16) | ((bMessageFrame[185] & 0xff) << 8) | (bMessageFrame[184] & 0xff));
                        serverRecTime = new TimeSpan(0, rs_hour, rs_minute, rs_second, rs_ms);
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {

                Int32 tmpTime;
                Int32 tmpPrice;

                // Quote time as HHMMSScc built from single bytes, so 13:30:05.25 gives 13300525;
                // overnight times get 24 hours added, as in GotKLine2.
                tmpTime = (((bMessageFrame[2] & 0xff) * 1000000) + ((bMessageFrame[3] & 0xff) * 10000)
                    + ((bMessageFrame[4] & 0xff) * 100) + ((bMessageFrame[5] & 0xff)));
                if (nOpenHour >= nCloseHour && tmpTime < nOpenHour * 1000000 + nOpenMinute * 10000)
                    tmpTime += 24000000;
                // For exchange TIM, a time earlier than the last quote drops the frame.
                if (szExchangeID.Equals("TIM") && tmpTime < nQuoteTime)			// 到了隔日的收盤前時段有問題
                {
                    return;
                }
                nQuoteTime = tmpTime;
                dataTime = System.DateTime.Now;
                // The displayed clock only moves forward, and the 24-hour shift is undone for
                // nDataHour, so 25300000 shows as hour 1.
                if (nQuoteTime > nDataTime)
                {
                    nDataHour = (nQuoteTime / 1000000);
                    nDataMinute = (nQuoteTime / 10000) % 100;
                    nDataSecond = (nQuoteTime / 100) % 100;
                    nDataCentSec = nQuoteTime % 100;
                    nDataTime = nQuoteTime;
                    if (nDataHour >= 24)
                        nDataHour -= 24;
                }
                // Level i's bid price, bid quantity, ask price and ask quantity start at bytes 6,
                // 26, 46 and 66 plus 4 * i; for i = 2 the bid price is bytes 14-17. A level that
                // fails a check ends the whole call: the levels before it stay updated and the
                // totals below are not read.
                for (i = 0; i < 5; i++)
                {
                    tmpPrice = ((bMessageFrame[9 + i * 4] & 0xff) << 24) | ((bMessageFrame[8 + i * 4] & 0xff) << 16) |
                        ((bMessageFrame[7 + i * 4] & 0xff) << 8) | (bMessageFrame[6 + i * 4] & 0xff);
                    // Same reference-price sanity test that GotKLine2 applies to bar closes, under
                    // the same conditions.
                    if (nRefPrice > 0 && tmpPrice > CommodityNullValue && (byte)'N' == bOption)
                    {
                        if ((szStockCode.Length < 4) || (szStockCode[0] != '0'))
                        {
                            if (nRefPrice == 0 || ((nUpBound / nRefPrice) <= 5))
                            {
                                if (nRefPrice != 0 && (tmpPrice / nRefPrice > 5))
                                {
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        Jalnotec.Common.EventLogs.WriteErrorLog("WaveContorl 收到不合理五檔買價: " + tmpPrice);
                                    }
                                    return;	// 不合理成交價
                                }
                                if ((nRefPrice / tmpPrice > 5))
                                {
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        Jalnotec.Common.EventLogs.WriteErrorLog("WaveContorl 收到不合理五檔買價: " + tmpPrice);
                                    }
                                    return;	// 不合理成交價
                                }
                            }
                        }
                    }
                    // A price below CommodityNullValue ends the call; the empty marker itself is
                    // stored.
                    if (tmpPrice < CommodityNullValue)
                        return;		// 不可能達到的數字
                    nBuyPriceBest[i] = tmpPrice;

                    tmpPrice = ((bMessageFrame[29 + i * 4] & 0xff) << 24) | ((bMessageFrame[28 + i * 4] & 0xff) << 16) |
                        ((bMessageFrame[27 + i * 4] & 0xff) << 8) | (bMessageFrame[26 + i * 4] & 0xff);
                    // A negative quantity ends the call.
                    if (tmpPrice < 0)
                        return;		// 不可能達到的數字
                    nBuyQtyBest[i] = tmpPrice;

                    tmpPrice = ((bMessageFrame[49 + i * 4] & 0xff) << 24) | ((bMessageFrame[48 + i * 4] & 0xff) << 16) |
                        ((bMessageFrame[47 + i * 4] & 0xff) << 8) | (bMessageFrame[46 + i * 4] & 0xff);
                    if (nRefPrice > 0 && tmpPrice > CommodityNullValue && (byte)'N' == bOption)
                    {
                        if ((szStockCode.Length < 4) || (szStockCode[0] != '0'))
                        {
                            if (nRefPrice == 0 || ((nUpBound / nRefPrice) <= 5))
                            {
                                if (nRefPrice != 0 && (tmpPrice / nRefPrice > 5))
                                {
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        Jalnotec.Common.EventLogs.WriteErrorLog("WaveContorl 收到不合理五檔賣價: " + tmpPrice);
                                    }
                                    return;	// 不合理成交價
                                }
                                if ((nRefPrice / tmpPrice > 5))
                                {
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        Jalnotec.Common.EventLogs.WriteErrorLog("WaveContorl 收到不合理五檔賣價: " + tmpPrice);
                                    }
                                    return;	// 不合理成交價
                                }
                            }
                        }
                    }
                    if (tmpPrice < CommodityNullValue)
                        return;		// 不可能達到的數字
                    nSellPriceBest[i] = tmpPrice;

                    tmpPrice = ((bMessageFrame[69 + i * 4] & 0xff) << 24) | ((bMessageFrame[68 + i * 4] & 0xff) << 16) |
                        ((bMessageFrame[67 + i * 4] & 0xff) << 8) | (bMessageFrame[66 + i * 4] & 0xff);
                    if (tmpPrice < 0)
                        return;		// 不可能達到的數字
                    nSellQtyBest[i] = tmpPrice;
                }
                // Session totals and order counts at bytes 86-113.
                nTotalQuantity = ((bMessageFrame[89] & 0xff) << 24) | ((bMessageFrame[88] & 0xff) << 16) |
                    ((bMessageFrame[87] & 0xff) << 8) | (bMessageFrame[86] & 0xff);
                nTotalBuyCount = ((bMessageFrame[93] & 0xff) << 24) | ((bMessageFrame[92] & 0xff) << 16) |
                    ((bMessageFrame[91] & 0xff) << 8) | (bMessageFrame[90] & 0xff);
                nTotalSellCount = ((bMessageFrame[97] & 0xff) << 24) | ((bMessageFrame[96] & 0xff) << 16) |
                    ((bMessageFrame[95] & 0xff) << 8) | (bMessageFrame[94] & 0xff);
                nBuyOrder = ((bMessageFrame[101] & 0xff) << 24) | ((bMessageFrame[100] & 0xff) << 16) |
                    ((bMessageFrame[99] & 0xff) << 8) | (bMessageFrame[98] & 0xff);
                nBuyQuantity = ((bMessageFrame[105] & 0xff) << 24) | ((bMessageFrame[104] & 0xff) << 16) |
                    ((bMessageFrame[103] & 0xff) << 8) | (bMessageFrame[102] & 0xff);
                nSellOrder = ((bMessageFrame[109] & 0xff) << 24) | ((bMessageFrame[108] & 0xff) << 16) |
                    ((bMessageFrame[107] & 0xff) << 8) | (bMessageFrame[106] & 0xff);
                nSellQuantity = ((bMessageFrame[113] & 0xff) << 24) | ((bMessageFrame[112] & 0xff) << 16) |
                    ((bMessageFrame[111] & 0xff) << 8) | (bMessageFrame[110] & 0xff);
                // Frames of 114 bytes or fewer end after the totals.
                if (bMessageFrame.Length <= 114)
                    return;
                nTQFixPoint = (SByte)bMessageFrame[114];
                // Totals are read when the packet is longer than 115 bytes.
                if (bMessageFrame.Length > 115)
                {
                    nTotalBuyQuantity = ((bMessageFrame[118] & 0xff) << 24) | ((bMessageFrame[117] & 0xff) << 16) |
                        ((bMessageFrame[116] & 0xff) << 8) | (bMessageFrame[115] & 0xff);
                    nTotalSellQuantity = ((bMessageFrame[122] & 0xff) << 24) | ((bMessageFrame[121] & 0xff) << 16) |
                        ((bMessageFrame[120] & 0xff) << 8) | (bMessageFrame[119] & 0xff);
                }

                // Combined and derived quotes at bytes 123-158 are read only from frames of 124 to
                // 188 bytes.
                if (bMessageFrame.Length > 123 && bMessageFrame.Length <= 188)
                {
                    nCombineBuyOrder = ((bMessageFrame[126] & 0xff) << 24) | ((bMessageFrame[125] & 0xff) << 16) |
                        ((bMessageFrame[124] & 0xff) << 8) | (bMessageFrame[123] & 0xff);
                    nCombineBuyQuantity = ((bMessageFrame[130] & 0xff) << 24) | ((bMessageFrame[129] & 0xff) << 16) |
                        ((bMessageFrame[128] & 0xff) << 8) | (bMessageFrame[127] & 0xff);
                    nCombineSellOrder = ((bMessageFrame[134] & 0xff) << 24) | ((bMessageFrame[133] & 0xff) << 16) |
                        ((bMessageFrame[132] & 0xff) << 8) | (bMessageFrame[131] & 0xff);
                    nCombineSellQuantity = ((bMessageFrame[138] & 0xff) << 24) | ((bMessageFrame[137] & 0xff) << 16) |
                        ((bMessageFrame[136] & 0xff) << 8) | (bMessageFrame[135] & 0xff);
                    nCombineTotalQty = ((bMessageFrame[142] & 0xff) << 24) | ((bMessageFrame[141] & 0xff) << 16) |
                        ((bMessageFrame[140] & 0xff) << 8) | (bMessageFrame[139] & 0xff);
                    nDerivedBuyPrice = ((bMessageFrame[146] & 0xff) << 24) | ((bMessageFrame[145] & 0xff) << 16) |
                        ((bMessageFrame[144] & 0xff) << 8) | (bMessageFrame[143] & 0xff);
                    nDerivedBuyQuantity = ((bMessageFrame[150] & 0xff) << 24) | ((bMessageFrame[149] & 0xff) << 16) |
                        ((bMessageFrame[148] & 0xff) << 8) | (bMessageFrame[147] & 0xff);
                    nDerivedSellPrice = ((bMessageFrame[154] & 0xff) << 24) | ((bMessageFrame[153] & 0xff) << 16) |
                        ((bMessageFrame[152] & 0xff) << 8) | (bMessageFrame[151] & 0xff);
                    nDerivedSellQuantity = ((bMessageFrame[158] & 0xff) << 24) | ((bMessageFrame[157] & 0xff) << 16) |
                        ((bMessageFrame[156] & 0xff) << 8) | (bMessageFrame[155] & 0xff);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here, without the stack trace.
                Jalnotec.Common.EventLogs.WriteLine(" GotWaveNow() : " + ex.Message);
            }
            return;

        }
    }
}
