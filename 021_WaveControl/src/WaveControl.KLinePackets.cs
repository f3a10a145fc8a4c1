/*
 * Takes one binary trade frame, checks it, and folds it into the chart's state. It reads the trade
 * time and turns it into seconds from the open, then reads price, quantity and, in longer frames,
 * the best bid and ask. Each trade updates a per-minute bar list, either alKLine2List or
 * alKLine2_indexList. It then goes on one of two paths: the commodity path uses alDealList and
 * alPriceList, and the index path uses alIndexList. Each path refreshes open, last, high, low and
 * single-volume figures. Last, unless fWithBound is set, it recomputes nUpBound and nDownBound.
 * Every input and output is a field of the partial class shared with the drawing code.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.UI;


namespace	WaveControl
{
    public partial class WaveControl : WaveChartBase
    {
        #region -- GotKLine --
        //商品成交
        private void GotKLine(byte[] bMessageFrame)
        {
            // tDealNode is a new object on every call, and it is later put into alDealList or
            // alIndexList itself, so all of its fields must be filled in before that insert.
            // fIndex sends the trade down the index path instead of the commodity path.
            DEAL_NODE tDealNode = new DEAL_NODE();
            bool fIndex = false;

            // Any exception is caught and logged at the end. Fields that were changed before the
            // exception keep their new values.
            try
            {
                #region 防錯

                // Bytes 0 to 12 are read without further length checks: the time at 2–4, the price
                // at 5–8 and the quantity at 9–12. Frames shorter than 13 bytes are therefore
                // dropped.
                if (bMessageFrame.Length < 13)
                {
                    return;
                }

                // Byte 1 must match the current request. A frame carrying bRequestID XOR 0x66 is
                // taken as index data, except for US equities, where it is ignored. Any other
                // value is logged and the frame is dropped.
                if (bMessageFrame[1] != bRequestID)
                {
                    if (bMessageFrame[1] != (bRequestID ^ 0x66))
                    {
                        EventLogs.WriteLog("bMessageFrame[1] != bRequestID :\t" + bMessageFrame[1].ToString("N") + "\t" + bRequestID.ToString(), "TWFuture");
                        return;
                    }

                    if (qbMain.CommodityType == QuotationBoard.enumCommodityType.USEquity)
                    {
                        return;
                    }

                    fIndex = true;
                }

                // With no settlement month and none of the three Taiwan flags set, every trade is
                // also handled as index data.
                if (nSettlementMonth == 0 && !(fTaiwanStock || fTaiwanIndex || fTaiwanSort))
                {
                    fIndex = true;
                }

                // Frames are accepted only with hour 0–24, minute 0–59 and second 0–59.
                if (bMessageFrame[2] > 24 || bMessageFrame[2] < 0)
                {
                    return;
                }
                if (bMessageFrame[3] > 59 || bMessageFrame[3] < 0)
                {
                    return;
                }
                if (bMessageFrame[4] > 59 || bMessageFrame[4] < 0)
                {
                    return;
                }
                #endregion

                #region 成交時間
                // In this length range, the low 7 bits of byte 13 (mod 100) give hundredths and
                // byte 14 gives the serial. The serial separates trades that share a time.
                // Example: bytes 9, 30, 15 and byte 13 = 0x85 give 9000000 + 300000 + 1500 + 5 =
                // 9301505.
                if (bMessageFrame.Length > 14 && bMessageFrame.Length < SECOND_TO_RETRY)
                {
                    tDealNode.nTime = ((bMessageFrame[2] & 0xFF) * 1000000)
                                    + ((bMessageFrame[3] & 0xFF) * 10000)
                                    + ((bMessageFrame[4] & 0xFF) * 100)
                                    + (bMessageFrame[13] & 0x7F) % 100;
                    tDealNode.bSerial = bMessageFrame[14];
                }
                else
                {
                    // In other frames the hundredths are 0 and bSerial keeps its default value.
                    tDealNode.nTime = ((bMessageFrame[2] & 0xFF) * 1000000)
                                    + ((bMessageFrame[3] & 0xFF) * 10000)
                                    + ((bMessageFrame[4] & 0xFF) * 100);
                }

                // For a session that crosses midnight (open hour ≥ close hour), a time earlier
                // than the open is moved up by 24 hours so it sorts after the evening trades.
                // Example: open at 15:00 and a trade at 01:10:00.00 (1100000) becomes 25100000.
                if ((nOpenHour >= nCloseHour) && (tDealNode.nTime < (nOpenHour * 1000000 + nOpenMinute * 10000)))
                {
                    tDealNode.nTime = tDealNode.nTime + 24000000;
                }
                // nTime/100 is HHMMSS. It is compared with the exact opening second (HHMM00) and
                // with midnight. For Taiwan index or sort data, such trades are dropped.
                if ((tDealNode.nTime / 100) == (nOpenHour * 10000 + nOpenMinute * 100) || (tDealNode.nTime / 100) == 0) // For OE Zero o'Clock price
                {
                    if (fTaiwanIndex || fTaiwanSort)
                    {
                        return;  //必須排除盤前的資料，因為OE的秤零試探是有問題的。
                    }
                }
                // The time is turned into seconds from the session's reference point, then passed
                // through SubRestTime. Example: 09:01:30 is 32490 seconds; if nBeforeOpenSeconds
                // were 32400, 90 would go into SubRestTime.
                int nSec = tDealNode.nTime / 1000000 * 60 * 60 +
                            tDealNode.nTime / 10000 % 100 * 60 + tDealNode.nTime / 100 % 100 -
                            nBeforeOpenSeconds;
                nSec = SubRestTime(nSec);

                // Trades beyond the session length (nTotalMinutes*60) or before its start are
                // dropped. nWrongDataCount is one counter shared by every rejection below, so once
                // it passes 30 or 50 logging stops but dropping goes on. The price in this log is
                // still 0 because it has not been parsed yet.
                if (nSec > nTotalMinutes * 60)
                {
                    nWrongDataCount++;
                    if (nWrongDataCount < 30)
                    {
                        EventLogs.WriteErrorLog("WaveControl 收到問題成交時間( nSec > nTotalMinutes * 60) : " + tDealNode.nTime + "\t" + tDealNode.nPrice + "\t\t" + nSec + " , " + (nTotalMinutes * 60));
                    }
                    return;
                }
                if (nSec < 0)
                {
                    nWrongDataCount++;
                    if (nWrongDataCount < 50)
                    {
                        EventLogs.WriteErrorLog("WaveControl 收到問題成交時間 (nSec < 0) : " + tDealNode.nTime + "\t" + tDealNode.nPrice + "\t\t" + nSec);
                    }
                    return;
                }
                #endregion

                // The price is a 32-bit little-endian value from bytes 5 to 8. Example: bytes
                // 0x10, 0x27, 0x00, 0x00 give 10000.
                tDealNode.nPrice = ((bMessageFrame[8] & 0xFF) << 24)
                    | ((bMessageFrame[7] & 0xFF) << 16)
                    | ((bMessageFrame[6] & 0xFF) << 8)
                    | (bMessageFrame[5] & 0xFF);

                // In debug mode the quantity is parsed early just for the log line. Each such
                // trade also uses up the shared nWrongDataCount log budget.
                if (fDebugPrices)
                {
                    tDealNode.nQuantity = ((bMessageFrame[12] & 0xFF) << 24)
                                        | ((bMessageFrame[11] & 0xFF) << 16)
                                        | ((bMessageFrame[10] & 0xFF) << 8)
                                        | (bMessageFrame[9] & 0xFF);
                    nWrongDataCount++;
                    if (nWrongDataCount < 50)
                    {
                        EventLogs.WriteErrorLog("WaveControl 收到成交價=" + tDealNode.nPrice + ", 單量=" + tDealNode.nQuantity + ", 時間=" +
                                                tDealNode.nTime);
                    }
                }

                #region 防錯
                // Prices at or below CommodityNullValue are dropped. The log key is the board ID
                // for Taiwan equities and the key's ID otherwise.
                if (tDealNode.nPrice <= CommodityNullValue)
                {
                    nWrongDataCount++;
                    if (nWrongDataCount < 50)
                    {
                        string szDebugKey;
                        if (qbMain.CommodityType == QuotationBoard.enumCommodityType.TWEquity)
                        {
                            szDebugKey = qbMain.ID;
                        }
                        else
                        {
                            szDebugKey = qbMain.fKey.GetID();
                        }
                        EventLogs.WriteErrorLog(
                            "WaveControl 收到問題成交價: " + szDebugKey + " : "
                            + tDealNode.nPrice + "\t" + tDealNode.nTime);
                    }
                    return;
                }

                //台股值不合法 修正上下價落後時,畫面會跳動
                if (nRefPrice > 0)
                {
                    // The ratio band applies only when bOption is 'N', the code is three
                    // characters or fewer or does not start with '0', and the integer
                    // nUpBound/nRefPrice is at most 5. Both tests use integer division. With ref
                    // 1000: 6000 gives 6 and is rejected, 5999 gives 5 and passes, 166 gives
                    // 1000/166 = 6 and is rejected, 167 passes.
                    if (bOption == (byte)'N' && tDealNode.nPrice > CommodityNullValue)
                    {
                        if ((szStockCode.Length <= 3) || (szStockCode[0] != '0'))
                        {
                            if (nRefPrice == 0 || nUpBound / nRefPrice <= 5)
                            {
                                if (nRefPrice == 0 || Math.Abs(tDealNode.nPrice / nRefPrice) <= 5)
                                {
                                }
                                else
                                {
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        EventLogs.WriteErrorLog("WaveControl 收到不合理成交價: " + tDealNode.nPrice);
                                    }
                                    return;
                                }

                                if (Math.Abs(nRefPrice / tDealNode.nPrice) <= 5)
                                {
                                }
                                else
                                {
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        EventLogs.WriteErrorLog("WaveControl 收到不合理成交價: " + tDealNode.nPrice);
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
                #endregion

                // The quantity uses the same byte order from bytes 9 to 12. A value with the top
                // bit set is negative and is rejected below.
                tDealNode.nQuantity = ((bMessageFrame[12] & 0xFF) << 24)
                                        | ((bMessageFrame[11] & 0xFF) << 16)
                                        | ((bMessageFrame[10] & 0xFF) << 8)
                                        | (bMessageFrame[9] & 0xFF);

                #region 防錯
                if (tDealNode.nQuantity < 0)
                {
                    nWrongDataCount++;
                    if (nWrongDataCount < 50)
                    {
                        EventLogs.WriteErrorLog("WaveControl 收到不合理成交量: " + tDealNode.nQuantity);
                    }
                    return;
                }
                #endregion

                // The best bid and ask stay 0 unless the frame has at least 29 bytes. Bytes 13–16
                // are the bid price, 17–20 the bid quantity, 21–24 the ask price and 25–28 the ask
                // quantity, all little-endian.
                tDealNode.nBuyPrice = 0;
                tDealNode.nBuyQuantity = 0;
                tDealNode.nSellPrice = 0;
                tDealNode.nSellQuantity = 0;
                if (bMessageFrame.Length >= 29)
                {
                    tDealNode.nBuyPrice = ((bMessageFrame[16] & 0xFF) << 24)
                                        | ((bMessageFrame[15] & 0xFF) << 16)
                                        | ((bMessageFrame[14] & 0xFF) << 8)
                                        | (bMessageFrame[13] & 0xFF);

                    tDealNode.nBuyQuantity = ((bMessageFrame[0x14] & 0xFF) << 24)
                                        | ((bMessageFrame[0x13] & 0xFF) << 16)
                                        | ((bMessageFrame[0x12] & 0xFF) << 8)
                                        | (bMessageFrame[0x11] & 0xFF);

                    tDealNode.nSellPrice = ((bMessageFrame[0x18] & 0xFF) << 24)
                                        | ((bMessageFrame[0x17] & 0xFF) << 16)
                                        | ((bMessageFrame[0x16] & 0xFF) << 8)
                                        | (bMessageFrame[0x15] & 0xFF);

                    tDealNode.nSellQuantity = ((bMessageFrame[0x1c] & 0xFF) << 24)
                                        | ((bMessageFrame[0x1b] & 0xFF) << 16)
                                        | ((bMessageFrame[0x1a] & 0xFF) << 8)
                                        | (bMessageFrame[0x19] & 0xFF);
                }

                // nDealTime only moves forward. A late trade with an older time changes neither it
                // nor the time fields derived from it.
                if (tDealNode.nTime > nDealTime)
                {
                    nDealTime = tDealNode.nTime;
                    dataTime = DateTime.Now;
                }

                // The displayed hour, minute, second and hundredths are split out of the newest
                // time. Hours shifted past midnight are folded back, so 25100000 shows as hour 1.
                if (nDealTime > nDataTime)
                {
                    nDataHour = nDealTime / 1000000;
                    nDataMinute = nDealTime / 10000 % 100;
                    nDataSecond = nDealTime / 100 % 100;
                    nDataCentSec = nDealTime % 100;
                    nDataTime = nDealTime;
                    if (nDataHour >= 24)
                        nDataHour -= 24;
                    dataTime = DateTime.Now;

                }

                // dataTime is set to now for every trade that gets this far, whether or not its
                // time was the newest.
                dataTime = System.DateTime.Now;

                #region alKLine2.Insert
                // add or replace
                int i = 0;
                bool fAfterDeal;
                ArrayList alKLine2;
                DEAL_NODE New_DEAL_NODE;
                int nInsertIndex;
                int n;
                int k5;
                int i8;

                // The time is cut down to its minute bucket: 9301505 / 10000 = 930, times 10000 =
                // 9300000.
                i = (tDealNode.nTime / 10000);
                i = (i * 10000);

                // Index trades and commodity trades keep separate minute-bar lists.
                if (fIndex)
                {
                    alKLine2 = alKLine2_indexList;
                }
                else
                {
                    alKLine2 = alKLine2List;
                }
                New_DEAL_NODE = null;
                nInsertIndex = -1;

                fAfterDeal = false;

                // The scan runs backwards from the newest bar, and the list stays in ascending
                // minute order. A bar for the same minute takes the trade as its close, adds its
                // volume and widens its high and low. An older bar stops the scan. A newer bar is
                // remembered as a possible insert point and the scan goes on.
                for (n = alKLine2.Count - 1; n >= 0; n--)
                {
                    DEAL_NODE nnKTemp = null;
                    nnKTemp = (DEAL_NODE)alKLine2[n];
                    if (nnKTemp.nTime == i)
                    {
                        nnKTemp.nPrice = tDealNode.nPrice;
                        nnKTemp.nQuantity += tDealNode.nQuantity;
                        if (nnKTemp.nPrice >= nnKTemp.nHighPrice)
                        {
                            nnKTemp.nHighPrice = nnKTemp.nPrice;
                        }
                        if (nnKTemp.nPrice <= nnKTemp.nLowPrice)
                        {
                            nnKTemp.nLowPrice = nnKTemp.nPrice;
                        }
                        New_DEAL_NODE = nnKTemp;
                        nInsertIndex = -1;
                        fAfterDeal = true;
                        break;
                    }
                    else if (nnKTemp.nTime < i)
                    {
                        nInsertIndex = -1;
                        fAfterDeal = false;
                        break;
                    }
                    else if (nnKTemp.nTime > i)
                    {
                        nInsertIndex = n;
                        fAfterDeal = false;
                    }
                }
                // A new bar opens with open, high, low and close all equal to the trade price. It
                // goes before the earliest later bar if one was found; at Count if the list was
                // empty; otherwise just after the older bar where the scan stopped.
                if (fAfterDeal == false)
                {
                    New_DEAL_NODE = new DEAL_NODE();
                    New_DEAL_NODE.nTime = i;
                    New_DEAL_NODE.nPrice = tDealNode.nPrice;
                    New_DEAL_NODE.nOpenPrice = New_DEAL_NODE.nPrice;
                    New_DEAL_NODE.nHighPrice = New_DEAL_NODE.nPrice;
                    New_DEAL_NODE.nLowPrice = New_DEAL_NODE.nPrice;
                    New_DEAL_NODE.nQuantity = tDealNode.nQuantity;
                    if (nInsertIndex >= 0)
                    {
                        alKLine2.Insert(nInsertIndex, New_DEAL_NODE);
                    }
                    else if (n < 0)
                    {
                        alKLine2.Insert(alKLine2.Count, New_DEAL_NODE);
                    }
                    else
                    {
                        alKLine2.Insert(n + 1, New_DEAL_NODE);
                    }
                }
                #endregion
                #region 如果是商品
                // Commodity path: the trade list, open, last, extremes, volume statistics and
                // price-volume ladder.
                if (!fIndex)
                {
                    #region alDealList.Insert
                    // alDealList is kept sorted by (nTime, bSerial). An exact repeat of time,
                    // serial, price and quantity is removed, and k5 is decremented so that the
                    // insert at k5+1 puts the new node back in the removed slot. Otherwise the
                    // scan stops at the first node that sorts at or before the trade.
                    for (k5 = alDealList.Count - 1; k5 >= 0; k5--)
                    {
                        DEAL_NODE tRemoveNode = null;
                        tRemoveNode = (DEAL_NODE)alDealList[k5];
                        if (tRemoveNode.nTime == tDealNode.nTime
                            && tRemoveNode.bSerial == tDealNode.bSerial
                            && tRemoveNode.nPrice == tDealNode.nPrice
                            && tRemoveNode.nQuantity == tDealNode.nQuantity)
                        {
                            alDealList.RemoveAt(k5);
                            k5--;
                            break;
                        }
                        else if (tRemoveNode.nTime < tDealNode.nTime || (tRemoveNode.nTime == tDealNode.nTime && tRemoveNode.bSerial <= tDealNode.bSerial))
                        {
                            break;
                        }
                    }
                    // After the loop, k5+1 is where the trade sits. The checks below use that
                    // position to tell whether the trade is the first or the newest.
                    alDealList.Insert(k5 + 1, tDealNode);
                    #endregion

                    #region 找開盤價
                    // The exchange's open price wins when it is set. Otherwise a valid trade at
                    // position 0 becomes the open. If the first node has a null price, the first
                    // later valid price is used. If the first node is valid and is not this trade,
                    // nOpenPrice is left unchanged.
                    if (nExgOpenPrice != CommodityNullValue)
                    {
                        nOpenPrice = nExgOpenPrice;
                    }
                    else
                    {
                        if (k5 + 1 == 0 && tDealNode.nPrice > CommodityNullValue)
                        {
                            nOpenPrice = tDealNode.nPrice;
                        }
                        else
                        {
                            DEAL_NODE atOpenDeal = (DEAL_NODE)alDealList[0];
                            if (atOpenDeal.nPrice == CommodityNullValue)
                            {
                                for (int j = 1; j < alDealList.Count; j++)
                                {
                                    atOpenDeal = (DEAL_NODE)alDealList[j];
                                    if (atOpenDeal.nPrice > CommodityNullValue)
                                    {
                                        nOpenPrice = atOpenDeal.nPrice;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region 存 nLastDeal, nLastSingleVol
                    // When the trade is now the newest, nLastSingleVol takes its quantity.
                    // nLastDeal takes its price only while nClosePrice is null or 0. If the newest
                    // node instead has a null price, the values are taken from the latest valid
                    // node found by scanning backwards.
                    if ((k5 + 1 == alDealList.Count - 1) && tDealNode.nPrice > CommodityNullValue)
                    {
                        if (nClosePrice == CommodityNullValue || nClosePrice == 0)
                        {
                            nLastDeal = tDealNode.nPrice;
                        }
                        nLastSingleVol = tDealNode.nQuantity;
                    }
                    else
                    {
                        DEAL_NODE atLastDeal = (DEAL_NODE)alDealList[alDealList.Count - 1];
                        if (atLastDeal.nPrice == CommodityNullValue)
                        {
                            for (int j = alDealList.Count - 2; j >= 0; j--)
                            {
                                atLastDeal = (DEAL_NODE)alDealList[j];
                                if (atLastDeal.nPrice > CommodityNullValue)
                                {
                                    nLastDeal = atLastDeal.nPrice;
                                    nLastSingleVol = atLastDeal.nQuantity;
                                    break;
                                }
                            }
                        }
                    }
                    #endregion

                    #region 存 nHighPrice, nLowPrice, nMaxSingleVol, nMinSingleVol
                    // The session high and low widen with each trade, and the low ignores null
                    // prices. nMaxSingleVol keeps the largest single quantity.
                    if (nHighPrice < tDealNode.nPrice)
                    {
                        nHighPrice = tDealNode.nPrice;
                    }

                    if (nLowPrice > tDealNode.nPrice || nLowPrice == CommodityNullValue)
                    {
                        if (tDealNode.nPrice > CommodityNullValue)
                        {
                            nLowPrice = tDealNode.nPrice;
                        }
                    }
                    if (nMaxSingleVol < tDealNode.nQuantity)
                    {
                        nMaxSingleVol = tDealNode.nQuantity;
                    }

                    // With five or more trades, nMinSingleVol is a third of the average positive
                    // quantity from position 2 up to the last trade or SECOND_TO_RETRY−1,
                    // whichever comes first. Example: quantities 3, 6, 0 at positions 2–4 give 9/2
                    // = 4, then 4/3 = 1. With fewer trades it is the smallest positive quantity
                    // seen so far.
                    if (alDealList.Count >= 5)
                    {
                        int nValue = 0;
                        int nSum = 0;
                        for (int i5 = 2; i5 < SECOND_TO_RETRY; i5++)
                        {
                            DEAL_NODE tTempNode = (DEAL_NODE)alDealList[i5];
                            if (tTempNode.nQuantity > 0)
                            {
                                nSum += tTempNode.nQuantity;
                                nValue++;
                            }

                            if (i5 == alDealList.Count - 1)
                            {
                                break;
                            }
                        }
                        if (nValue > 0)
                        {
                            nMinSingleVol = nSum / nValue / 3;
                        }
                    }
                    else if (nMinSingleVol > tDealNode.nQuantity || nMinSingleVol == 0)
                    {
                        if (tDealNode.nQuantity > 0)
                        {
                            nMinSingleVol = tDealNode.nQuantity;
                        }
                    }
                    #endregion

                    #region 存 alPriceList
                    // alPriceList is a price-volume ladder in ascending price order. A matching
                    // level gets the quantity added. Otherwise a new level is inserted before the
                    // first higher price.
                    for (i8 = 0; i8 < alPriceList.Count; i8++)
                    {
                        PRICE_NODE tPriceNode = (PRICE_NODE)alPriceList[i8];
                        if (tPriceNode.nPrice == tDealNode.nPrice)
                        {
                            tPriceNode.nVolume += tDealNode.nQuantity;
                            break;
                        }
                        else if (tPriceNode.nPrice > tDealNode.nPrice)
                        {
                            PRICE_NODE tTempPriceNode = new PRICE_NODE();
                            tTempPriceNode.nPrice = tDealNode.nPrice;
                            tTempPriceNode.nVolume = tDealNode.nQuantity;
                            alPriceList.Insert(i8, tTempPriceNode);
                            break;
                        }
                    }
                    // When the loop ran past every level without a break, the price is above all
                    // existing levels and is appended at the top.
                    if (i8 == alPriceList.Count) // 最高
                    {
                        PRICE_NODE tTempPriceNode = new PRICE_NODE();
                        tTempPriceNode.nPrice = tDealNode.nPrice;
                        tTempPriceNode.nVolume = tDealNode.nQuantity;
                        alPriceList.Insert(i8, tTempPriceNode);
                    }
                    #endregion
                }
                #endregion
                #region 如果是加權指數
                else
                {
                    #region alIndexList.Insert
                    // Index path: alIndexList is sorted by time only. A node with the same time is
                    // replaced in place, with no serial or price check.
                    for (k5 = alIndexList.Count - 1; k5 >= 0; k5--)
                    {
                        DEAL_NODE tRemoveNode = null;
                        tRemoveNode = (DEAL_NODE)alIndexList[k5];
                        if (tRemoveNode.nTime == tDealNode.nTime)
                        {
                            alIndexList.RemoveAt(k5);
                            k5--;
                            break;
                        }
                        else if (tRemoveNode.nTime < tDealNode.nTime)
                        {
                            break;
                        }
                    }
                    alIndexList.Insert(k5 + 1, tDealNode);
                    #endregion

                    #region 存 nLastIndex, SpotHigh, Spot Low
                    // nLastIndex follows every trade, except for exchange "TIM", where only a
                    // trade landing at the newest position updates it.
                    if (!(szExchangeID.Equals("TIM")) || (k5 + 1 == alIndexList.Count - 1))
                    {
                        nLastIndex = tDealNode.nPrice;
                    }

                    // With a settlement month, the spot high and low restart from the first index
                    // trade and then only widen.
                    if (nSettlementMonth > 0) //直達現貨幕由獨立計算最高價及最低價才會正確 
                    {
                        if (alIndexList.Count == 1)
                            nSpotHigh = tDealNode.nPrice;
                        else if (nSpotHigh < tDealNode.nPrice)
                            nSpotHigh = tDealNode.nPrice;

                        if (alIndexList.Count == 1)
                            nSpotLow = tDealNode.nPrice;
                        else if (nSpotLow > tDealNode.nPrice)
                            nSpotLow = tDealNode.nPrice;
                    }
                    #endregion

                    #region 存 nOpenPrice
                    // Because && binds tighter than ||, this block runs when (no settlement month
                    // and not a Taiwan stock) or for Taiwan index or sort data.
                    if (nSettlementMonth == 0 && !fTaiwanStock || fTaiwanIndex || fTaiwanSort)
                    {
                        #region 找開盤價
                        // Here a non-zero exchange open wins. With one trade, its price becomes
                        // the open only if it is later than nIndexOpenTime. With two or more, the
                        // first node is used if it is later than nIndexOpenTime, otherwise the
                        // second node.
                        if (nExgOpenPrice != 0)
                        {
                            nOpenPrice = nExgOpenPrice;
                        }
                        else if (alIndexList.Count == 1)
                        {
                            if (tDealNode.nTime > nIndexOpenTime)
                            {
                                nOpenPrice = tDealNode.nPrice;
                            }
                        }
                        else if (alIndexList.Count >= 2)
                        {
                            DEAL_NODE tIndexTemp = (DEAL_NODE)alIndexList[0];
                            if (tIndexTemp.nTime > nIndexOpenTime)
                            {
                                nOpenPrice = tIndexTemp.nPrice;
                            }
                            else
                            {
                                tIndexTemp = (DEAL_NODE)alIndexList[1];
                                nOpenPrice = tIndexTemp.nPrice;
                            }
                        }
                        #endregion
                        #region 存 nLastDeal, nLastSingleVol
                        // The last price and last volume move only when this trade landed at the
                        // newest position.
                        if ((k5 + 1 == alIndexList.Count - 1))
                        {
                            nLastDeal = tDealNode.nPrice;
                            nLastSingleVol = tDealNode.nQuantity;
                        }
                        #endregion

                        #region 存 nHighPrice, nLowPrice, nMaxSingleVol, nMinSingleVol
                        //總合指數開盤時，最高價計算，為避免亂跳及不理會開盤競價的和下午(盤後)競價撮合的最高價。
                        if (!(tDealNode.nTime == nOpenHour * 1000000 + nOpenMinute * 10000 && (fTaiwanIndex || fTaiwanSort)))
                        {
                            // For Taiwan index or sort data, a trade at exactly the opening minute
                            // is left out of the high and low. For exchange "TIM", trades before
                            // 9005900 (09:00:59.00 in the time encoding) are also left out.
                            if (!(szExchangeID.Equals("TIM")) || (tDealNode.nTime >= 9005900)) //開盤試撮時生成的最高價會導致後面的開盤價取錯
                            {
                                if (nHighPrice < tDealNode.nPrice)
                                {
                                    nHighPrice = tDealNode.nPrice;
                                }
                                if (nLowPrice > tDealNode.nPrice || nLowPrice == CommodityNullValue)
                                {
                                    nLowPrice = tDealNode.nPrice;
                                }
                            }
                        }

                        if (nMaxSingleVol < tDealNode.nQuantity)
                        {
                            nMaxSingleVol = tDealNode.nQuantity;
                        }
                        // With five or more index trades, nMinSingleVol is the sum of the
                        // quantities at positions 2, 3 and 4 divided by 9. Example: 30 + 60 + 90 =
                        // 180, so 20. With fewer trades it is the smallest positive quantity seen
                        // so far.
                        if (alIndexList.Count >= 5)
                        {
                            DEAL_NODE tIndexTemp;
                            tIndexTemp = (DEAL_NODE)alIndexList[0x2];
                            DEAL_NODE tIndexTemp2;
                            tIndexTemp2 = (DEAL_NODE)alIndexList[0x3];
                            DEAL_NODE tIndexTemp3;
                            tIndexTemp3 = (DEAL_NODE)alIndexList[0x4];

                            nMinSingleVol = tIndexTemp.nQuantity + tIndexTemp2.nQuantity + tIndexTemp3.nQuantity;

                            nMinSingleVol = nMinSingleVol / 3 / 3;
                        }
                        else if (nMinSingleVol > tDealNode.nQuantity || nMinSingleVol == 0)
                        {
                            if (tDealNode.nQuantity > 0)
                            {
                                nMinSingleVol = tDealNode.nQuantity;
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
                #region 計算上下限
                // Unless fWithBound is set, the vertical range is rebuilt. The high and low come
                // from the session values, then the exchange's values, then the five best bid and
                // ask levels, each used only when the one before it is null.
                if (!fWithBound)
                {
                    int nHigh = nHighPrice;
                    int nLow = nLowPrice;
                    if (nHigh == CommodityNullValue)
                    {
                        nHigh = nExgHighPrice;
                    }
                    if (nLow == CommodityNullValue)
                    {
                        nLow = nExgLowPrice;
                    }
                    if (nHigh == CommodityNullValue)
                    {
                        // Starting from the null value, nHigh takes the largest non-null price on
                        // either side of the book.
                        for (int nLevel = 0; nLevel < 5; nLevel++)
                        {
                            if ((nHigh < nBuyPriceBest[nLevel]) && (nBuyPriceBest[nLevel] != CommodityNullValue))
                            {
                                nHigh = nBuyPriceBest[nLevel];
                            }
                            if ((nHigh < nSellPriceBest[nLevel]) && (nSellPriceBest[nLevel] != CommodityNullValue))
                            {
                                nHigh = nSellPriceBest[nLevel];
                            }
                        }
                    }
                    if (nLow == CommodityNullValue)
                    {
                        // nLow takes the first non-null level, then anything lower. A null level
                        // can still pass the first test if it is below the current low.
                        for (int nLevel = 0; nLevel < 5; nLevel++)
                        {
                            if ((nLow > nBuyPriceBest[nLevel]) || ((nLow == CommodityNullValue) && (nBuyPriceBest[nLevel] != CommodityNullValue)))
                            {
                                nLow = nBuyPriceBest[nLevel];
                            }
                            if ((nLow > nSellPriceBest[nLevel]) || ((nLow == CommodityNullValue) && (nSellPriceBest[nLevel] != CommodityNullValue)))
                            {
                                nLow = nSellPriceBest[nLevel];
                            }
                        }
                    }

                    // nLRange is how far the high sits above the reference as a fraction, and
                    // nHRange is how far the low sits below it. Both default to 50.0 when there is
                    // no reference price.
                    double nLRange;
                    if (nRefPrice != 0)
                    {
                        nLRange = ((double)nHigh / (double)nRefPrice) - 1.0;
                    }
                    else
                    {
                        nLRange = 50.0;
                    }

                    double nHRange;
                    if (nRefPrice != 0)
                    {
                        nHRange = (1.0 - (double)nLow / (double)nRefPrice);
                    }
                    else
                    {
                        nHRange = 50.0;
                    }

                    // A missing high or low sets its range to 0, so it has no effect on which
                    // branch is chosen below.
                    if (nHigh == CommodityNullValue)
                    {
                        nLRange = 0;
                    }
                    if (nLow == CommodityNullValue)
                    {
                        nHRange = 0;
                    }

                    // Taiwan index and sort data always get an upward range of at least 0.017.
                    if (fTaiwanIndex || fTaiwanSort)
                    {
                        if (nLRange < 0.018)
                        {
                            nLRange = 0.017;
                        }
                    }

                    // The bounds sit symmetrically around the reference, using the larger range
                    // times 1.5, with ±0.5 added before the int cast truncates. Example: ref 100,
                    // high 110 and low 96 give ranges of about 0.1 and 0.04, so up = 115 and down
                    // = 84. When both ranges are 0, the result is up = ref and down = ref − 1.
                    if (nRefPrice > 0)
                    {
                        if (nLRange >= nHRange && (nLRange != 0 || nHRange != 0))
                        {
                            nUpBound = (int)(nRefPrice * (1 + nLRange * 1.5) + 0.5);
                            nDownBound = (int)(nRefPrice * (1 - nLRange * 1.5) - 0.5);
                        }
                        else if (nLRange < nHRange && (nLRange != 0 || nHRange != 0))
                        {
                            nUpBound = (int)(nRefPrice * (1 + nHRange * 1.5) + 0.5);
                            nDownBound = (int)(nRefPrice * (1 - nHRange * 1.5) - 0.5);
                        }
                        else
                        {
                            nUpBound = (int)(nRefPrice * (1 + nLRange * 1.5) + 0.5);
                            nDownBound = (int)(nRefPrice * (1 - nHRange * 1.5) - 0.5);
                        }
                    }
                    else
                    {
                        // Without a reference price, the raw high and low become the bounds, each
                        // only when it is not null.
                        if (nHigh != CommodityNullValue)
                        {
                            nUpBound = nHigh;
                        }
                        if (nLow != CommodityNullValue)
                        {
                            nDownBound = nLow;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is only logged. The frame is abandoned, with no retry and no
                // rollback.
                EventLogs.WriteLine(" GotKLine() : " + ex.ToString());
            }
        }
        #endregion
    }
}
