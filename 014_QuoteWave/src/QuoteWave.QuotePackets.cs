/*
 * Decodes little-endian binary quote frames into this chart control's quote fields. GotWaveHead
 * reads the session header: trading date, reference price, open, close and two break times,
 * bounds, settlement and exchange prices. From these it derives the trading length and the break
 * offsets. GotWaveNow reads server timestamps, a sequence number, the quote time, five bid and ask
 * levels and the totals, while GotMarketStatistic and the GotUserDefine dispatcher handle
 * statistics and user-defined index frames. The handlers share nDataTime as an hhmmsscc high-water
 * mark, so within one trading date the displayed hour, minute and second only move forward.
 * Optional trailing fields are read only when the frame is long enough, and each handler catches
 * and logs its own exceptions.
 */
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.Client;
using TPriceReport;
using System.Data.SqlClient;
using System.Data;
using System;
using System.Windows.Forms;
using System.Text;
using System.Net.Sockets;

namespace QuoteWave
{
    /// <summary>
    /// 期货类型控件  
    /// </summary>
    public partial class QuoteWave : WaveControl.WaveChartBase
    {
        #region GotWaveHead
        //处理旧款五档行情，收到WaveHead时的动作
        private void GotWaveHead(byte[] bMessageFrame)
        {
            // All reads sit inside this try, so a frame shorter than an offset it reads is logged,
            // not thrown, and the fields assigned before that point keep their new values.
            try
            {
                // A frame is accepted when byte 1 equals the current request id or that id XORed
                // with 0x66; any other frame is dropped before a field changes.
                if ((bMessageFrame[1] != this.bRequestID) && (bMessageFrame[1] != (this.bRequestID ^ 0x66)))
                {
                    return;
                }
                dataTime = DateTime.Now;
                // Bytes 7–10 hold the trading date as a little-endian int, split below as
                // yyyymmdd: /10000 gives the year, (%10000)/100 the month and %100 the day.
                int nTemp = (int)((bMessageFrame[10] & 0xFF) << 24 | (bMessageFrame[9] & 0xFF) << 16 | (bMessageFrame[8] & 0xFF) << 8 | bMessageFrame[7] & 0xFF);
                if (this.nQuoteDate != nTemp)
                {
                    // A change of date clears the accumulated data, except on the first header
                    // while nQuoteDate is still 0, so the first frame does not wipe a fresh
                    // control.
                    if (this.nQuoteDate != 0)
                    {
                        this.ClearData();
                    }
                    this.nQuoteDate = nTemp;
                    this.nDataYear = this.nQuoteDate / 10000;
                    this.nDataMonth = (this.nQuoteDate % 10000) / 100;
                    this.nDataDay = this.nQuoteDate % 100;

                    // The time fields are zeroed so the nDataTime high-water mark restarts, and
                    // the new day's first GotWaveNow time is accepted even if it is earlier than
                    // the previous day's last one.
                    this.nQuoteTime = 0;
                    this.nDealTime = 0;
                    this.nDataHour = 0;
                    this.nDataMinute = 0;
                    this.nDataSecond = 0; ;
                    this.nDataCentSec = 0;
                    this.nDataTime = 0;
                }
                // Bytes 2–5 hold the reference price. The null marker is mapped to 0, which the
                // bound fallback below and the GotWaveNow ratio check treat as no reference.
                this.nRefPrice = (int)((bMessageFrame[5] & 0xFF) << 24 | (bMessageFrame[4] & 0xFF) << 16 | (bMessageFrame[3] & 0xFF) << 8 | bMessageFrame[2] & 0xFF);
                if (this.nRefPrice == this.CommodityNullValue) // null
                {
                    this.nRefPrice = 0;
                }
                this.bTimeZone = bMessageFrame[6];

                // Bytes 11–18 give the open, the close, the first break's start and the first
                // break's end, each as a one-byte hour followed by a one-byte minute.
                this.nOpenHour = bMessageFrame[11] & 0xFF;
                this.nOpenMinute = bMessageFrame[12] & 0xFF;
                this.nCloseHour = bMessageFrame[13] & 0xFF;
                this.nCloseMinute = bMessageFrame[14] & 0xFF;

                this.nRestHour = bMessageFrame[15] & 0xFF;
                this.nRestMinute = bMessageFrame[16] & 0xFF;
                this.nGoOnHour = bMessageFrame[17] & 0xFF;
                this.nGoOnMinute = bMessageFrame[18] & 0xFF;
                // Only frames longer than 80 bytes carry the second break, at bytes 77–80.
                if (bMessageFrame.Length > 80) //V2
                {
                    this.nRestHour2 = bMessageFrame[77] & 0xFF;
                    this.nRestMinute2 = bMessageFrame[78] & 0xFF;
                    this.nGoOnHour2 = bMessageFrame[79] & 0xFF;
                    this.nGoOnMinute2 = bMessageFrame[80] & 0xFF;
                }
                else  //保留原设定，都用第一个休息时间
                {
                    // Setting both ends of the second break to the close time makes nSkipSec2 zero
                    // and puts nRestStartSec2 at the close. Shorter frames therefore behave as
                    // having a single break.
                    this.nRestHour2 = this.nCloseHour;
                    this.nRestMinute2 = this.nCloseMinute;
                    this.nGoOnHour2 = this.nCloseHour;
                    this.nGoOnMinute2 = this.nCloseMinute;
                }

                //计算交易所开始交易到结束交易之间的分钟数
                this.nTotalMinutes = (this.nCloseHour - this.nOpenHour) * 60 + this.nCloseMinute - this.nOpenMinute +
                    EXTRA_MINUTES;
                // A close at or before the open means the session runs past midnight. For example,
                // open 21:00 and close 02:30 give (2-21)*60+30 = -1110, plus 1440 = 330 minutes
                // before EXTRA_MINUTES.
                if ((this.nOpenHour * 60 + this.nOpenMinute) >= (this.nCloseHour * 60 + this.nCloseMinute)) // 跨日
                {
                    nTotalMinutes += 24 * 60;
                }
                this.nBeforeOpenSeconds = this.nOpenHour * 60 * 60 + this.nOpenMinute * 60;
                // The first break's length in seconds. For example, rest 11:30 and resume 13:30
                // give ((13-11)*60+30-30)*60 = 7200. A resume earlier than the rest start wraps by
                // a day, and equal times give zero, meaning no break.
                this.nSkipSec = ((this.nGoOnHour - this.nRestHour) * 60 + this.nGoOnMinute - this.nRestMinute) * 60;
                if ((this.nGoOnHour * 60 + this.nGoOnMinute) < (this.nRestHour * 60 + this.nRestMinute)) // 跨日
                {
                    nSkipSec += 24 * 60 * 60;
                }

                // 第二个休市时间
                this.nSkipSec2 = ((this.nGoOnHour2 - this.nRestHour2) * 60 + this.nGoOnMinute2 - this.nRestMinute2) * 60;
                if ((this.nGoOnHour2 * 60 + this.nGoOnMinute2) < (this.nRestHour2 * 60 + this.nRestMinute2)) // 跨日
                {
                    nSkipSec2 += 24 * 60 * 60;
                }
                // The first break's offset from the open, in seconds. For example, open 09:00 and
                // rest 11:30 give 150*60 = 9000. The offset wraps by a day when the rest falls
                // after midnight.
                this.nRestStartSec = ((this.nRestHour - this.nOpenHour) * 60 + this.nRestMinute - this.nOpenMinute) * 60;
                if ((this.nRestHour * 60 + this.nRestMinute) < (this.nOpenHour * 60 + this.nOpenMinute))  // 跨日
                {
                    nRestStartSec += 24 * 60 * 60;
                }
                // The same offset for the second break. After this, both break lengths are taken
                // off nTotalMinutes in whole minutes, so 09:00–15:00 with a single 120-minute
                // break leaves 360-120 = 240 plus EXTRA_MINUTES.
                this.nRestStartSec2 = ((this.nRestHour2 - this.nOpenHour) * 60 + this.nRestMinute2 - this.nOpenMinute) * 60;
                if ((this.nRestHour2 * 60 + this.nRestMinute2) < (this.nOpenHour * 60 + this.nOpenMinute))  // 跨日
                {
                    nRestStartSec2 += 24 * 60 * 60;
                }


                // 重新计算交易时间总长度
                this.nTotalMinutes = this.nTotalMinutes - this.nSkipSec / 60 - this.nSkipSec2 / 60;
                // The same overnight test, in hhmm form. For an overnight session dtLastDate is
                // the calendar day before the trading date; otherwise DateTime.MinValue marks that
                // no previous day applies.
                if (this.nCloseHour * 100 + this.nCloseMinute <= this.nOpenHour * 100 + this.nOpenMinute) // 跨日
                {
                    //  上一个交易日
                    try
                    {
                        // A year, month or day outside DateTime's range throws. The error is
                        // logged and dtLastDate falls back to MinValue rather than aborting the
                        // rest of the header.
                        dtLastDate = new DateTime(this.nDataYear, this.nDataMonth, this.nDataDay);
                        dtLastDate = dtLastDate.AddDays(-1);
                    }
                    catch (Exception e)
                    {
                        // Invalid Year etc.,
                        EventLogs.WriteLine("WaveControl : \t"
                            + this.nDataYear + "/" + this.nDataMonth + "/" + this.nDataDay
                            + "\t" + e.ToString());
                        dtLastDate = DateTime.MinValue;
                    }
                }
                else
                {
                    dtLastDate = DateTime.MinValue;
                }

                // Bytes 19–38 hold the name as 10 UTF-16LE characters. It replaces only a name
                // that is empty or still "undefined", so a name already set on the control is
                // kept.
                if (this.szFutureName.Equals("undefined") || this.szFutureName == "") //如果是默认值则用行情取的
                {
                    this.szFutureName = Encoding.Unicode.GetString(bMessageFrame, 20 - 1, 20).Trim();
                }

                // Bytes 39–42 and 43–46 hold the upper and lower bounds.
                int upBound = (int)((bMessageFrame[42] & 0xFF) << 24 | (bMessageFrame[41] & 0xFF) << 16 | (bMessageFrame[40] & 0xFF) << 8 | bMessageFrame[39] & 0xFF);
                int downBound = (int)((bMessageFrame[46] & 0xFF) << 24 | (bMessageFrame[45] & 0xFF) << 16 | (bMessageFrame[44] & 0xFF) << 8 | bMessageFrame[43] & 0xFF);

                // 上下限为null
                if ((upBound == this.CommodityNullValue) || (downBound == this.CommodityNullValue))
                {
                    // If either bound is null, fWithBound is cleared and each stored bound is
                    // filled only while it is itself still null, so a bound set by an earlier
                    // frame is kept.
                    this.fWithBound = false;
                    if (this.nRefPrice != 0)
                    {
                        // With a reference price, a missing bound becomes ±1% rounded outward. For
                        // example, ref 10000 gives an upper bound of (int)(10100+0.5) = 10100 and
                        // a lower bound of (int)(9900-0.5) = 9899.
                        if (this.nUpBound == this.CommodityNullValue) //指数行情传回来的上下限是2000000000，会误认为有数值
                        {
                            this.nUpBound = (int)(this.nRefPrice * 1.01 + 0.5);
                        }
                        if (this.nDownBound == this.CommodityNullValue) //指数行情传回来的上下限是2000000000，会误认为有数值
                        {
                            this.nDownBound = (int)(this.nRefPrice * 0.99 - 0.5);
                        }
                    }
                    else
                    {
                        if (this.nUpBound == this.CommodityNullValue) //指数行情传回来的上下限是2000000000，会误认为有数值
                        {
                            // Without a reference price, the upper bound falls back to this
                            // frame's upper bound, then nExgHighPrice, then a fixed 10000.
                            // nExgHighPrice is parsed further down, so the value used here comes
                            // from an earlier header.
                            if (upBound == this.CommodityNullValue)
                            {
                                if (this.nExgHighPrice == this.CommodityNullValue)
                                {
                                    this.nUpBound = 10000;
                                }
                                else
                                {
                                    this.nUpBound = this.nExgHighPrice;
                                }
                            }
                            else
                            {
                                this.nUpBound = upBound;
                            }
                        }
                        if (this.nDownBound == this.CommodityNullValue) //指数行情传回来的上下限是2000000000，会误认为有数值
                        {
                            // This mirrors the upper case: this frame's lower bound, then the
                            // earlier nExgLowPrice, then a fixed -10000.
                            if (downBound == this.CommodityNullValue)
                            {
                                if (this.nExgLowPrice == this.CommodityNullValue)
                                {
                                    this.nDownBound = -10000;
                                }
                                else
                                {
                                    this.nDownBound = this.nExgLowPrice;
                                }
                            }
                            else
                            {
                                this.nDownBound = downBound;
                            }
                        }
                    }
                }
                else
                {
                    // When both bounds are present they overwrite any stored or derived bounds,
                    // and fWithBound is set.
                    this.nUpBound = upBound;
                    this.nDownBound = downBound;
                    this.fWithBound = true;
                }

                // Bytes 47–58 hold the settlement price, the open interest and the close price,
                // each as a four-byte little-endian int.
                this.nSettlementPrice = (int)((bMessageFrame[50] & 0xFF) << 24 | (bMessageFrame[49] & 0xFF) << 16 | (bMessageFrame[48] & 0xFF) << 8 | bMessageFrame[47] & 0xFF);
                this.nOpenIntrest = (int)((bMessageFrame[54] & 0xFF) << 24 | (bMessageFrame[53] & 0xFF) << 16 | (bMessageFrame[52] & 0xFF) << 8 | bMessageFrame[51] & 0xFF);
                this.nClosePrice = (int)((bMessageFrame[58] & 0xFF) << 24 | (bMessageFrame[57] & 0xFF) << 16 | (bMessageFrame[56] & 0xFF) << 8 | bMessageFrame[55] & 0xFF);
                // Prices not above CommodityNullValue count as absent, so only a close above the
                // marker seeds nLastDeal.
                if (this.nClosePrice > this.CommodityNullValue)
                {
                    this.nLastDeal = this.nClosePrice;
                }
                // Bytes 59–62; a zero is replaced by 1, so after a header this field never holds
                // zero.
                this.nJumpPrice = (int)((bMessageFrame[62] & 0xFF) << 24 | (bMessageFrame[61] & 0xFF) << 16 | (bMessageFrame[60] & 0xFF) << 8 | bMessageFrame[59] & 0xFF);
                if (this.nJumpPrice == 0)
                {
                    this.nJumpPrice = 1;
                }
                // Bytes 63–70 hold the exchange high and low, which the bound fallback above reads
                // on a later header.
                this.nExgHighPrice = (int)((bMessageFrame[66] & 0xFF) << 24 | (bMessageFrame[65] & 0xFF) << 16 | (bMessageFrame[64] & 0xFF) << 8 | bMessageFrame[63] & 0xFF);
                this.nExgLowPrice = (int)((bMessageFrame[70] & 0xFF) << 24 | (bMessageFrame[69] & 0xFF) << 16 | (bMessageFrame[68] & 0xFF) << 8 | bMessageFrame[67] & 0xFF);

                //请求帧自定义字节
                if (bMessageFrame.Length <= (int)72)
                {
                    // Frames of 72 bytes or fewer stop here. The fields below are read only from
                    // longer frames and otherwise keep their previous values.
                    return;
                }

                //五檔行情（旧款）visual 协议 V2请求
                this.bFixPoint = (sbyte)bMessageFrame[71];
                // Byte 71 is read as a signed bFixPoint and byte 72 as an unsigned bDenominator.
                this.bDenominator = bMessageFrame[72];

                // The frame must reach byte 76 before the exchange open price at bytes 73–76 is
                // read.
                if (bMessageFrame.Length <= (int)76)
                {
                    return;
                }
                this.nExgOpenPrice = (int)((bMessageFrame[76] & 0xFF) << 24 | (bMessageFrame[75] & 0xFF) << 16 | (bMessageFrame[74] & 0xFF) << 8 | bMessageFrame[73] & 0xFF);

                // 类股指数
                if (this.qbMain.CommodityType == QuotationBoard.enumCommodityType.StockClassification)
                {
                    // For StockClassification commodities the open is tested against spreadNull
                    // instead of CommodityNullValue, so any value other than spreadNull is taken
                    // as nOpenPrice.
                    if (this.nExgOpenPrice != spreadNull)
                    {
                        this.nOpenPrice = this.nExgOpenPrice;
                    }
                }
                else // 非类股指数
                    if (this.nExgOpenPrice > this.CommodityNullValue)
                    {
                        // Other commodities take the exchange open only when it is above the null
                        // marker, so nOpenPrice otherwise keeps its earlier value.
                        this.nOpenPrice = this.nExgOpenPrice;
                    }
            }
            catch (Exception e)
            {
                // Logs the full exception text, including the stack trace; GotWaveNow logs only
                // the message.
                EventLogs.WriteLine(" GotWaveHead() : " + e.ToString());
            }
        }
        #endregion GotWaveHead

        #region GotWaveNow

        /// <summary>
        /// Parses a live quote frame in a fixed order: server timestamps and sequence number, quote
        /// time, the five bid and ask levels, then totals whose presence depends on frame length.
        /// Every early return leaves the fields assigned so far in place and skips the rest.
        /// </summary>
        private void GotWaveNow(byte[] bMessageFrame)
        {
            // 放行1小节试试，先把买卖总量先至0，若有再处理
            this.nTotalBuyQuantity = 0;
            // Both totals are zeroed before any check, so they read 0 after every frame. This
            // includes frames for another request and frames too short for bytes 115–122.
            this.nTotalSellQuantity = 0;

            try
            {
                // Unlike GotWaveHead, only the exact request id is accepted here.
                if (bMessageFrame[1] != this.bRequestID)
                {
                    return;

                }
                #region 服务器发送行情的时间
                try
                {
                    // Bytes 159–170 carry the server send time: 16-bit hour, minute and second,
                    // and a three-byte millisecond value cast to short. Any exception in this
                    // block is swallowed, so parsing of the frame continues.
                    if (bMessageFrame.Length > 159)
                    {
                        s_hour = (short)((bMessageFrame[160] & 0xFF) << 8 | bMessageFrame[159] & 0xFF);
                        s_minute = (short)((bMessageFrame[163] & 0xFF) << 8 | bMessageFrame[162] & 0xFF);
                        s_second = (short)((bMessageFrame[166] & 0xFF) << 8 | bMessageFrame[165] & 0xFF);
                        s_ms = (short)((bMessageFrame[170] & 0xFF) << 16 | (bMessageFrame[169] & 0xFF) << 8 | bMessageFrame[168] & 0xFF);
                        this.sendTime = new TimeSpan(0, s_hour, s_minute, s_second, s_ms);
                    }

                }
                catch (Exception e1)
                {
                }
                #endregion 服务器发送行情的时间

                #region 服务器发送行情的序列号
                //服务器发送行情的序列号
                try
                {
                    int seqNum = 0;
                    if (bMessageFrame.Length > 171)
                    {
                        seqNum =
                            ((bMessageFrame[174] & 0xFF) << 24 | (bMessageFrame[173] & 0xFF) << 16 | (bMessageFrame[172] & 0xFF) << 8 | bMessageFrame[171] & 0xFF);
                        // Sequence numbers at bytes 171–174 may not go backwards. Once one is
                        // stored, a 0 or a smaller value drops the frame, while an equal value
                        // passes; for example, after 120, 119 is dropped and 120 and 121 are kept.
                        // This return leaves the whole method.
                        if (lastSeqNum != 0)
                        {
                            if (seqNum == 0 || seqNum < lastSeqNum)
                            {
                                return;
                            }
                        }
                        this.seqNum = seqNum;
                        lastSeqNum = this.seqNum;
                    }
                }
                catch (Exception e1)
                {
                }
                #endregion 服务器发送行情的序列号

                #region 服务器收到行情的时间
                //服务器收到行情的时间
                try
                {
                    // The server receive time at bytes 175–186 has the same layout as the send
                    // time. It is stored only when the 16-bit hour is non-zero; otherwise
                    // serverRecTime keeps its previous value.
                    if (bMessageFrame.Length > 175)
                    {
                        //只有当传来的时候，不为0的时候才记录
                        if (bMessageFrame[175] != 0 || bMessageFrame[176] != 0)
                        {
                            rs_hour = (short)((bMessageFrame[176] & 0xFF) << 8 | bMessageFrame[175] & 0xFF);
                            rs_minute = (short)((bMessageFrame[179] & 0xFF) << 8 | bMessageFrame[178] & 0xFF);
                            rs_second = (short)((bMessageFrame[182] & 0xFF) << 8 | bMessageFrame[181] & 0xFF);
                            rs_ms = (short)((bMessageFrame[186] & 0xFF) << 16 | (bMessageFrame[185] & 0xFF) << 8 | bMessageFrame[184] & 0xFF);
                            this.serverRecTime = new TimeSpan(0, rs_hour, rs_minute, rs_second, rs_ms);
                        }

                    }

                }
                catch (Exception e1)
                {
                }
                #endregion 服务器收到行情的时间

                //营业时间计算
                int udwTemp = (bMessageFrame[2] & 0xFF) * 1000000 + (bMessageFrame[3] & 0xFF) * 10000 + (bMessageFrame[4] & 0xFF) * 100 + (bMessageFrame[5] & 0xFF);
                // 开始时间晚于CommCenter会造整点跳动不会
                if (this.nOpenHour >= this.nCloseHour && udwTemp < this.nOpenHour * 1000000 + this.nOpenMinute * 10000)
                {
                    // Bytes 2–5 are hour, minute, second and hundredths packed as decimal
                    // hhmmsscc, so 09:15:30.25 gives 9153025. When the open hour is not before the
                    // close hour, times before the open get 24 hours added, so 01:00:00.00 becomes
                    // 25000000 and sorts after the evening.
                    udwTemp += 24000000;
                }
                this.nQuoteTime = udwTemp;
                dataTime = DateTime.Now;

                // The display fields advance only for a time later than nDataTime. An out-of-order
                // frame still updates prices below, but not the clock.
                if (this.nQuoteTime > this.nDataTime)
                {
                    this.nDataHour = this.nQuoteTime / 1000000;
                    this.nDataMinute = (this.nQuoteTime) / 10000 % 100;
                    this.nDataSecond = (this.nQuoteTime) / 100 % 100;
                    this.nDataCentSec = this.nQuoteTime % 100;
                    this.nDataTime = this.nQuoteTime;

                    // FOR中立国电子盘 修正23点过了变成24点
                    if (this.nDataHour >= 24)
                    {
                        // nDataTime keeps the +24 form so ordering holds; only the displayed hour
                        // is folded back, so 25 becomes 1.
                        this.nDataHour = this.nDataHour - 24;
                    }
                }

                //買一至五
                for (int i = 0; i < 5; i++)
                {
                    // Level i reads four little-endian ints: bid price at 6+4i, bid size at 26+4i,
                    // ask price at 46+4i and ask size at 66+4i. Level 0 therefore uses offsets 6,
                    // 26, 46 and 66, and level 4 uses 22, 42, 62 and 82.
                    udwTemp = (int)((bMessageFrame[9 + i * 4] & 0xFF) << 24 | (bMessageFrame[8 + i * 4] & 0xFF) << 16 | (bMessageFrame[7 + i * 4] & 0xFF) << 8 | bMessageFrame[6 + i * 4] & 0xFF);
                    // 异常行情判定 如沪股用户自定义9001是999999.99买一价，在实时上升，幅度很疯狂
                    if (nRefPrice > 0 && udwTemp > CommodityNullValue && this.bOption == (byte)'N')
                    {
                        // 期货 涨跌停机制为 5%，但大宗商品是 10% 沪股也是10%
                        if (this.szStockCode.Length < 4 || this.szStockCode[0] != '0')
                        {
                            // The ratio check runs only with a positive reference, a price above
                            // the null marker, bOption 'N', a code shorter than 4 or not starting
                            // with '0', and nUpBound/nRefPrice at most 5. It uses integer
                            // division: with ref 1000, prices of 6000 (ratio 6) and 166 (1000/166
                            // = 6) are rejected, while 5999 passes.
                            if ((this.nRefPrice == 0 || this.nUpBound / this.nRefPrice <= 5))
                            {
                                //       买价  >   现价 × 1.05, 则不处理
                                if ((this.nRefPrice != 0 && (udwTemp / this.nRefPrice) > 5))
                                {
                                    // Logging stops once the counter reaches 50. The return
                                    // abandons the rest of the frame, so levels already parsed
                                    // stay updated and the totals are not read.
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        EventLogs.WriteErrorLog("WaveContorl 收到不合理五檔買價: " + udwTemp);
                                    }
                                    return;
                                }
                                //      现价   >   买价 × 1.05
                                else if ((this.nRefPrice / udwTemp) > 5)
                                {
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        EventLogs.WriteErrorLog("WaveContorl 收到不合理五檔買價: " + udwTemp);
                                    }
                                    return;
                                }
                            }
                        }
                    }

                    // A bid price below the null marker ends parsing of the book and the totals; a
                    // price equal to the marker is stored.
                    if (udwTemp < this.CommodityNullValue)//若价格为空
                    {
                        return;
                    }
                    this.nBuyPriceBest[i] = udwTemp;
                    udwTemp = (int)((bMessageFrame[29 + i * 4] & 0xFF) << 24 | (bMessageFrame[28 + i * 4] & 0xFF) << 16 | (bMessageFrame[27 + i * 4] & 0xFF) << 8 | bMessageFrame[26 + i * 4] & 0xFF);
                    // A negative size likewise ends parsing of the book and the totals.
                    if (udwTemp < 0)
                    {
                        return;
                    }
                    this.nBuyQtyBest[i] = udwTemp;
                    udwTemp = (int)((bMessageFrame[49 + i * 4] & 0xFF) << 24 | (bMessageFrame[48 + i * 4] & 0xFF) << 16 | (bMessageFrame[47 + i * 4] & 0xFF) << 8 | bMessageFrame[46 + i * 4] & 0xFF);

                    // 异常行情判定 如沪股用户自定义9001是999999.99买一价，在实时上升，幅度很疯狂
                    if (nRefPrice > 0 && udwTemp > CommodityNullValue && this.bOption == (byte)'N')
                    {
                        // 期货 涨跌停机制为 5%，但大宗商品是 10% 沪股也是10%
                        if (this.szStockCode.Length < 4 || this.szStockCode[0] != '0')
                        {
                            // The same ratio check applied to the ask price at this level, logged
                            // as an ask.
                            if ((this.nRefPrice == 0 || this.nUpBound / this.nRefPrice <= 5))
                            {
                                //       买价  >   现价 × 1.05, 则不处理
                                if ((this.nRefPrice != 0 && (udwTemp / this.nRefPrice) > 5))
                                {
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        EventLogs.WriteErrorLog("WaveContorl 收到不合理五檔賣價: " + udwTemp);
                                    }
                                    return;
                                }
                                //      现价   >   买价 × 1.05
                                else if ((this.nRefPrice / udwTemp) > 5)
                                {
                                    nWrongDataCount++;
                                    if (nWrongDataCount < 50)
                                    {
                                        EventLogs.WriteErrorLog("WaveContorl 收到不合理五檔賣價: " + udwTemp);
                                    }
                                    return;
                                }
                            }
                        }
                    }

                    // An ask price below the null marker stops parsing in the same way as a bid.
                    if (udwTemp < this.CommodityNullValue)//若价格为空
                    {
                        return;
                    }
                    this.nSellPriceBest[i] = udwTemp;
                    udwTemp = (int)((bMessageFrame[69 + i * 4] & 0xFF) << 24 | (bMessageFrame[68 + i * 4] & 0xFF) << 16 | (bMessageFrame[67 + i * 4] & 0xFF) << 8 | bMessageFrame[66 + i * 4] & 0xFF);
                    if (udwTemp < 0)
                    {
                        return;
                    }
                    this.nSellQtyBest[i] = udwTemp;
                }

                //五檔行情瀏覽（旧款）visual result frame
                this.nTotalQuantity = ((int)(bMessageFrame[89] & 0xFF) << 24 | (int)(bMessageFrame[88] & 0xFF) << 16 | (int)(bMessageFrame[87] & 0xFF) << 8 | (int)bMessageFrame[86] & 0xFF);
                // Along with nTotalQuantity at bytes 86–89, bytes 90–113 hold the buy and sell
                // counts, then the buy order and quantity, then the sell order and quantity.
                this.nTotalBuyCount = ((int)(bMessageFrame[93] & 0xFF) << 24 | (int)(bMessageFrame[92] & 0xFF) << 16 | (int)(bMessageFrame[91] & 0xFF) << 8 | (int)bMessageFrame[90] & 0xFF);
                this.nTotalSellCount = ((int)(bMessageFrame[97] & 0xFF) << 24 | (int)(bMessageFrame[96] & 0xFF) << 16 | (int)(bMessageFrame[95] & 0xFF) << 8 | (int)bMessageFrame[94] & 0xFF);
                this.nBuyOrder = ((int)(bMessageFrame[101] & 0xFF) << 24 | (int)(bMessageFrame[100] & 0xFF) << 16 | (int)(bMessageFrame[99] & 0xFF) << 8 | (int)bMessageFrame[98] & 0xFF);
                this.nBuyQuantity = ((int)(bMessageFrame[105] & 0xFF) << 24 | (int)(bMessageFrame[104] & 0xFF) << 16 | (int)(bMessageFrame[103] & 0xFF) << 8 | (int)bMessageFrame[102] & 0xFF);
                this.nSellOrder = ((int)(bMessageFrame[109] & 0xFF) << 24 | (int)(bMessageFrame[108] & 0xFF) << 16 | (int)(bMessageFrame[107] & 0xFF) << 8 | (int)bMessageFrame[106] & 0xFF);
                this.nSellQuantity = ((int)(bMessageFrame[113] & 0xFF) << 24 | (int)(bMessageFrame[112] & 0xFF) << 16 | (int)(bMessageFrame[111] & 0xFF) << 8 | (int)bMessageFrame[110] & 0xFF);
                //如果长度不够既不饱和v3请求
                if (bMessageFrame.Length <= (int)114)
                {
                    // Frames of 114 bytes or fewer stop here; longer ones also supply nTQFixPoint
                    // from byte 114 as a signed value.
                    return;
                }
                //五檔行情瀏覽（旧款）visual 协议V3请求
                this.nTQFixPoint = (sbyte)bMessageFrame[114];

                //如果长度不够既不饱和v4请求
                if (bMessageFrame.Length > (int)115)
                {
                    // Total bid and ask quantities sit at bytes 115–122. Without them, both stay
                    // at the 0 set on entry.
                    this.nTotalBuyQuantity = ((int)(bMessageFrame[118] & 0xFF) << 24 | (int)(bMessageFrame[117] & 0xFF) << 16 | (int)(bMessageFrame[116] & 0xFF) << 8 | (int)bMessageFrame[115] & 0xFF);
                    this.nTotalSellQuantity = ((int)(bMessageFrame[122] & 0xFF) << 24 | (int)(bMessageFrame[121] & 0xFF) << 16 | (int)(bMessageFrame[120] & 0xFF) << 8 | (int)bMessageFrame[119] & 0xFF);
                }
                //如果长度不够既不饱和v5请求
                if ((bMessageFrame.Length > (int)123) && (bMessageFrame.Length <= (int)188))
                {
                    // The combined and derived order fields at bytes 123–158 are read only for
                    // frame lengths 124 through 188. Longer frames, whose bytes from 159 on carry
                    // the server timestamps, leave these fields unchanged.
                    this.nCombineBuyOrder = ((int)(bMessageFrame[126] & 0xFF) << 24 | (int)(bMessageFrame[125] & 0xFF) << 16 | (int)(bMessageFrame[124] & 0xFF) << 8 | (int)bMessageFrame[123] & 0xFF);
                    this.nCombineBuyQuantity = ((int)(bMessageFrame[130] & 0xFF) << 24 | (int)(bMessageFrame[129] & 0xFF) << 16 | (int)(bMessageFrame[128] & 0xFF) << 8 | (int)bMessageFrame[127] & 0xFF);
                    this.nCombineSellOrder = ((int)(bMessageFrame[134] & 0xFF) << 24 | (int)(bMessageFrame[133] & 0xFF) << 16 | (int)(bMessageFrame[132] & 0xFF) << 8 | (int)bMessageFrame[131] & 0xFF);
                    this.nCombineSellQuantity = ((int)(bMessageFrame[138] & 0xFF) << 24 | (int)(bMessageFrame[137] & 0xFF) << 16 | (int)(bMessageFrame[136] & 0xFF) << 8 | (int)bMessageFrame[135] & 0xFF);
                    this.nCombineTotalQty = ((int)(bMessageFrame[142] & 0xFF) << 24 | (int)(bMessageFrame[141] & 0xFF) << 16 | (int)(bMessageFrame[140] & 0xFF) << 8 | (int)bMessageFrame[139] & 0xFF);
                    this.nDerivedBuyPrice = ((int)(bMessageFrame[146] & 0xFF) << 24 | (int)(bMessageFrame[145] & 0xFF) << 16 | (int)(bMessageFrame[144] & 0xFF) << 8 | (int)bMessageFrame[143] & 0xFF);
                    this.nDerivedBuyQuantity = ((int)(bMessageFrame[displaySpanMS] & 0xFF) << 24 | (int)(bMessageFrame[149] & 0xFF) << 16 | (int)(bMessageFrame[148] & 0xFF) << 8 | (int)bMessageFrame[147] & 0xFF);
                    this.nDerivedSellPrice = ((int)(bMessageFrame[154] & 0xFF) << 24 | (int)(bMessageFrame[153] & 0xFF) << 16 | (int)(bMessageFrame[152] & 0xFF) << 8 | (int)bMessageFrame[151] & 0xFF);
                    this.nDerivedSellQuantity = ((int)(bMessageFrame[158] & 0xFF) << 24 | (int)(bMessageFrame[157] & 0xFF) << 16 | (int)(bMessageFrame[156] & 0xFF) << 8 | (int)bMessageFrame[155] & 0xFF);
                }
            }
            catch (Exception e)
            {
                EventLogs.WriteLine(" GotWaveNow() : " + e.Message);
            }
        }
        #endregion GotWaveNow

        #region GotMarketStatistic
        /// <summary>
        /// Fills a market statistic record from a frame whose byte 1 selects current or previous
        /// data for codes starting with 'I' or with 'O'. It runs only when fTaiwanIndex is set and
        /// szStockCode is non-empty.
        /// </summary>
        private void GotMarketStatistic(byte[] bMessageFrame)
        {
            // The record starts as UMStatisticNow, which is also what a byte-1 value outside 0–3
            // ends up using.
            T_USR_MARKET_STATISTIC stimp = UMStatisticNow;
            try
            {
                if (this.szStockCode == null)
                {
                    return;
                }
                if (this.szStockCode.Length < 1)
                {
                    return;
                }
                // 没设定值
                if (!this.fTaiwanIndex)
                {
                    return;
                }
                // dataTime is stamped before the code check below, so a frame that the switch
                // rejects still refreshes it.
                dataTime = DateTime.Now;
                // Values 0 and 1 need a code whose first letter is 'I', and 2 and 3 one whose
                // first letter is 'O', compared after ToUpper. Even values select UMStatisticNow
                // and odd values UMStatisticPrev; a code of the wrong family ends the method.
                switch (bMessageFrame[1])
                {
                    case 0x0:
                        {    
                            if (this.szStockCode.ToUpper()[0] != 'I')
                            {
                                return;
                            }
                            stimp = UMStatisticNow;
                            break;
                        }
                    case 0x1:
                        {
                            if (this.szStockCode.ToUpper()[0] != 'I')
                            {
                                return;
                            }
                            stimp = UMStatisticPrev;
                            break;
                        }
                    case 0x2:
                        {
                            if (this.szStockCode.ToUpper()[0] != 'O')
                            {
                                return;
                            }
                            stimp = UMStatisticNow;
                            break;
                        }
                    case 0x3:
                        {
                            if (this.szStockCode.ToUpper()[0] != 'O')
                            {
                                return;
                            }
                            stimp = UMStatisticPrev;
                            break;
                        }
                }
                // Bytes 2–4 are packed as hhmmss00 with hundredths fixed at 0. The shared clock
                // moves only when this time is later than nDataTime.
                stimp.nTime = (int)((bMessageFrame[2] & 0xFF) * 1000000 + (bMessageFrame[3] & 0xFF) * 10000 + (bMessageFrame[4] & 0xFF) * 100);
                if (stimp.nTime > nDataTime)
                {
                    this.nDataHour = stimp.nTime / 1000000;
                    this.nDataMinute = (stimp.nTime) / 10000 % 100;
                    this.nDataSecond = (stimp.nTime) / 100 % 100;
                    this.nDataCentSec = 0;
                    this.nDataTime = stimp.nTime;
                }
                // Bytes 5–22 hold nine unsigned 16-bit little-endian counts read in pairs, from
                // nPar through nOuter. Decimal 20 is the same offset as 0x14.
                stimp.nPar = (int)((bMessageFrame[6] & 0xFF) << 8 | bMessageFrame[5] & 0xFF);
                stimp.nUp = (int)((bMessageFrame[8] & 0xFF) << 8 | bMessageFrame[7] & 0xFF);
                stimp.nDown = (int)((bMessageFrame[0xA] & 0xFF) << 8 | bMessageFrame[9] & 0xFF);
                stimp.nUpBound = (int)((bMessageFrame[0xC] & 0xFF) << 8 | bMessageFrame[0xB] & 0xFF);
                stimp.nDownBound = (int)((bMessageFrame[0xE] & 0xFF) << 8 | bMessageFrame[0xD] & 0xFF);
                stimp.nBuy = (int)((bMessageFrame[0x10] & 0xFF) << 8 | bMessageFrame[0xF] & 0xFF);
                stimp.nSell = (int)((bMessageFrame[0x12] & 0xFF) << 8 | bMessageFrame[0x11] & 0xFF);
                stimp.nInner = (int)((bMessageFrame[20] & 0xFF) << 8 | bMessageFrame[0x13] & 0xFF);
                stimp.nOuter = (int)((bMessageFrame[0x16] & 0xFF) << 8 | bMessageFrame[0x15] & 0xFF);
            }
            catch (Exception e)
            {
                EventLogs.WriteLine(" GotMarketStatistic() : " + e.Message);
            }
        }
        #endregion GotMarketStatistic

        #region GotUserDefine
        /// <summary>
        /// Routes user-defined frames by the subtype in byte 1: 1 goes to GotUdefWaveIndex, 2 to
        /// GotUdefWaveAddition and 3 to GotUdefWaveSmall; other values are ignored. Each handler
        /// receives the whole frame, so its offsets count from the frame start.
        /// </summary>
        private void GotUserDefine(byte[] bMessageFrame)
        {
            try
            {
                switch (bMessageFrame[1])
                {
                    case 1:
                        GotUdefWaveIndex(bMessageFrame);
                        break;
                    case 2:
                        GotUdefWaveAddition(bMessageFrame);
                        break;
                    case 3:
                        GotUdefWaveSmall(bMessageFrame);
                        break;
                }
            }
            catch (Exception e)
            {
                EventLogs.WriteLine(" GotUserDefine() : " + e.Message);
            }
        }
        #endregion GotUserDefine

        #region GotUdefWaveIndex
        /// <summary>
        /// Fills UWIndex from a user-defined index frame in three tiers, gated at lengths 10, 14
        /// and 38. A frame shorter than a gate keeps the earlier tiers' new values and leaves the
        /// later fields unchanged.
        /// </summary>
        private void GotUdefWaveIndex(byte[] bMessageFrame)
        {
            try
            {
                if (bMessageFrame.Length < 10)
                {
                    return;
                }
                // Here the request id sits at byte 2, after the subtype in byte 1.
                if (bMessageFrame[2] != this.bRequestID)
                {
                    return;
                } 
                // An hour above 24, or a minute or second above 59, drops the frame before
                // dataTime or any UWIndex field changes.
                if (bMessageFrame[3] > 24 || bMessageFrame[2] < 0)
                {
                    return;
                }
                if (bMessageFrame[4] > 59 || bMessageFrame[3] < 0)
                {
                    return;
                }
                if (bMessageFrame[5] > 59 || bMessageFrame[4] < 0)
                {
                    return;
                }
                dataTime = DateTime.Now;

                // Packed as hhmmss00, so 10:05:30 gives 10053000. As in the other handlers, the
                // displayed clock only moves forward.
                this.UWIndex.nTime = (bMessageFrame[3] & 0xFF) * 1000000 + (bMessageFrame[4] & 0xFF) * 10000 + (bMessageFrame[5] & 0xFF) * 100;
                if (this.UWIndex.nTime > this.nDataTime)
                {
                    this.nDataHour = this.UWIndex.nTime / 1000000;
                    this.nDataMinute = (this.UWIndex.nTime) / 10000 % 100;
                    this.nDataSecond = (this.UWIndex.nTime) / 100 % 100;
                    this.nDataCentSec = 0;
                    this.nDataTime = this.UWIndex.nTime;
                }
                // Bytes 6–9 hold the deal sum.
                this.UWIndex.nDealSum = (bMessageFrame[9] & 0xFF) << 24 | (bMessageFrame[8] & 0xFF) << 16 | (bMessageFrame[7] & 0xFF) << 8 | bMessageFrame[6] & 0xFF;
                if (bMessageFrame.Length < 14)
                {
                    return;
                }
                // Bytes 10–33 hold six consecutive ints, from nDealQuantity to nNoElectricRef. The
                // decimal 30 is simply offset 0x1E in that run.
                this.UWIndex.nDealQuantity = ((bMessageFrame[0xD] & 0xFF) << 24 | (bMessageFrame[0xC] & 0xFF) << 16 | (bMessageFrame[0xB] & 0xFF) << 8 | bMessageFrame[0xA] & 0xFF);
                this.UWIndex.nDealCount = ((bMessageFrame[0x11] & 0xFF) << 24 | (bMessageFrame[0x10] & 0xFF) << 16 | (bMessageFrame[0xF] & 0xFF) << 8 | bMessageFrame[0xE] & 0xFF);
                this.UWIndex.nNoFinance = ((bMessageFrame[0x15] & 0xFF) << 24 | (bMessageFrame[0x14] & 0xFF) << 16 | (bMessageFrame[0x13] & 0xFF) << 8 | bMessageFrame[0x12] & 0xFF);
                this.UWIndex.nNoFinanceRef = ((bMessageFrame[0x19] & 0xFF) << 24 | (bMessageFrame[0x18] & 0xFF) << 16 | (bMessageFrame[0x17] & 0xFF) << 8 | bMessageFrame[0x16] & 0xFF);
                this.UWIndex.nNoElectric = ((bMessageFrame[0x1D] & 0xFF) << 24 | (bMessageFrame[0x1C] & 0xFF) << 16 | (bMessageFrame[0x1B] & 0xFF) << 8 | bMessageFrame[0x1A] & 0xFF);
                this.UWIndex.nNoElectricRef = ((bMessageFrame[0x21] & 0xFF) << 24 | (bMessageFrame[0x20] & 0xFF) << 16 | (bMessageFrame[0x1F] & 0xFF) << 8 | bMessageFrame[30] & 0xFF);
                if (bMessageFrame.Length < 38)
                {
                    return;
                }
                // From byte 34, eighteen consecutive ints run to byte 105: trust counts and
                // quantities, fund trust, up and down trust quantities, the fix fields and the
                // previous volume. Decimal literals such as 40, 50 and 60 are the same offsets as
                // 0x28, 0x32 and 0x3C.
                this.UWIndex.nTrustBuyCount = (int)((bMessageFrame[0x25] & 0xFF) << 24 | (bMessageFrame[0x24] & 0xFF) << 16 | (bMessageFrame[0x23] & 0xFF) << 8 | bMessageFrame[0x22] & 0xFF);
                this.UWIndex.nTrustSellCount = (int)((bMessageFrame[0x29] & 0xFF) << 24 | (bMessageFrame[40] & 0xFF) << 16 | (bMessageFrame[0x27] & 0xFF) << 8 | bMessageFrame[0x26] & 0xFF);
                this.UWIndex.nTrustBuyQuantity = (int)((bMessageFrame[0x2D] & 0xFF) << 24 | (bMessageFrame[0x2C] & 0xFF) << 16 | (bMessageFrame[0x2B] & 0xFF) << 8 | bMessageFrame[0x2A] & 0xFF);
                this.UWIndex.nTrustSellQuantity = (int)((bMessageFrame[0x31] & 0xFF) << 24 | (bMessageFrame[0x30] & 0xFF) << 16 | (bMessageFrame[0x2F] & 0xFF) << 8 | bMessageFrame[0x2E] & 0xFF);
                this.UWIndex.nFundTrustBuyCount = ((bMessageFrame[0x35] & 0xFF) << 24 | (bMessageFrame[0x34] & 0xFF) << 16 | (bMessageFrame[0x33] & 0xFF) << 8 | bMessageFrame[50] & 0xFF);
                this.UWIndex.nFundTrustSellCount = ((bMessageFrame[0x39] & 0xFF) << 24 | (bMessageFrame[0x38] & 0xFF) << 16 | (bMessageFrame[0x37] & 0xFF) << 8 | bMessageFrame[0x36] & 0xFF);
                this.UWIndex.nFundTrustBuyQuantity = ((bMessageFrame[0x3D] & 0xFF) << 24 | (bMessageFrame[60] & 0xFF) << 16 | (bMessageFrame[0x3B] & 0xFF) << 8 | bMessageFrame[0x3A] & 0xFF);
                this.UWIndex.nFundTrustSellQuantity = (int)((bMessageFrame[0x41] & 0xFF) << 24 | (bMessageFrame[0x40] & 0xFF) << 16 | (bMessageFrame[0x3F] & 0xFF) << 8 | bMessageFrame[0x3E] & 0xFF);
                this.UWIndex.nUpTrustBuyQuantity = ((bMessageFrame[0x45] & 0xFF) << 24 | (bMessageFrame[0x44] & 0xFF) << 16 | (bMessageFrame[0x43] & 0xFF) << 8 | bMessageFrame[0x42] & 0xFF);
                this.UWIndex.nUpTrustSellQuantity = ((bMessageFrame[0x49] & 0xFF) << 24 | (bMessageFrame[0x48] & 0xFF) << 16 | (bMessageFrame[0x47] & 0xFF) << 8 | bMessageFrame[70] & 0xFF);
                this.UWIndex.nDownTrustBuyQuantity = ((bMessageFrame[0x4D] & 0xFF) << 24 | (bMessageFrame[0x4C] & 0xFF) << 16 | (bMessageFrame[0x4B] & 0xFF) << 8 | bMessageFrame[0x4A] & 0xFF);
                this.UWIndex.nDownTrustSellQuantity = ((bMessageFrame[0x51] & 0xFF) << 24 | (bMessageFrame[80] & 0xFF) << 16 | (bMessageFrame[0x4F] & 0xFF) << 8 | bMessageFrame[0x4E] & 0xFF);
                this.UWIndex.nFixDealSum = (int)((bMessageFrame[0x55] & 0xFF) << 24 | (bMessageFrame[0x54] & 0xFF) << 16 | (bMessageFrame[0x53] & 0xFF) << 8 | bMessageFrame[0x52] & 0xFF);
                this.UWIndex.nFixBuyCount = (int)((bMessageFrame[0x59] & 0xFF) << 24 | (bMessageFrame[0x58] & 0xFF) << 16 | (bMessageFrame[0x57] & 0xFF) << 8 | bMessageFrame[0x56] & 0xFF);
                this.UWIndex.nFixSellCount = (int)((bMessageFrame[0x5D] & 0xFF) << 24 | (bMessageFrame[0x5C] & 0xFF) << 16 | (bMessageFrame[0x5B] & 0xFF) << 8 | bMessageFrame[90] & 0xFF);
                this.UWIndex.nFixBuyQuantity = (int)((bMessageFrame[0x61] & 0xFF) << 24 | (bMessageFrame[0x60] & 0xFF) << 16 | (bMessageFrame[0x5F] & 0xFF) << 8 | bMessageFrame[0x5E] & 0xFF);
                this.UWIndex.nFixSellQuantity = (int)((bMessageFrame[0x65] & 0xFF) << 24 | (bMessageFrame[100] & 0xFF) << 16 | (bMessageFrame[0x63] & 0xFF) << 8 | bMessageFrame[0x62] & 0xFF);
                this.UWIndex.nPrevVolume = ((bMessageFrame[0x69] & 0xFF) << 24 | (bMessageFrame[0x68] & 0xFF) << 16 | (bMessageFrame[0x67] & 0xFF) << 8 | bMessageFrame[0x66] & 0xFF);
            }
            catch (Exception e)
            {
                // Fields are assigned in order, so a frame that ends partway through a tier leaves
                // the earlier fields updated, and the error is logged here.
                EventLogs.WriteLine(" GotUdefWaveIndex() : " + e.Message);
            }
        }
        #endregion GotUdefWaveIndex
    }
}
