/*
 * Turns binary broadcast frames into the state the intraday wave chart draws from, and also
 * handles commodity changes, volume tallies, break-time axis mapping and price text. Each frame
 * parser checks the frame and then decodes little-endian integers into UWIndex, UWAddition or the
 * market statistic records; all but the market statistic parser first require byte 2 to equal
 * bRequestID. Every parser packs the frame time as HHMMSS00 and moves the shared
 * nDataHour/Minute/Second/nDataTime clock only forward. ChangeFuture bumps bRequestID so the
 * parsers skip frames still tagged with the old id. FixPointToString and MakeNumerator render
 * scaled integers as decimals or fractions.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Messages;
namespace WaveControl
{
	public partial class WaveControl : WaveChartBase
	{
		//此為大盤走勢圖經由封包傳回直 轉為顯示用資料
        private void GotMarketStatistic(byte[] bMessageFrame)
		{
			// =======================================================
			//                    市場統計資訊 Data Frame
			//
			//     Code |  Len  | Data Part
			//   -------+-------+--------------------------------------
			//                   | 1 Bytes type                       type: 0 = 今日內盤指標
			//          |       |                                          1 = 昨日內盤指標
			//          |       |                                          2 = 今日外盤指標
			//          |       |                                          3 = 昨日外盤指標
			//          |       | 3 Bytes Time
			//          |       | 2 Bytes Par
			//          |       | 2 Bytes Up
			//          |       | 2 Bytes Down
			//          |       | 2 Bytes UpBound
			//          |       | 2 Bytes DownBound
			//   00010| Len-2 | 2 Bytes Buy
			//          |       | 2 Bytes Sell
			//          |       | 2 Bytes Inner
			//          |       | 2 Bytes Outer
			//   -------+-------+--------------------------------------
			//
			// ========================================================
			T_USR_MARKET_STATISTIC MS = UMStatisticNow;

			// Any failed read lands in the catch below, which logs the message; fields decoded
			// before the failure keep their new values.
			try
			{
				// 防呆
				if(szStockCode == null) return;
				// A null or empty code returns before any state changes, because the type checks
				// below index its first character.
				if(szStockCode.Length < 1) return;

				// Market statistics apply only while the chart shows a Taiwan index, that is,
				// while fTaiwanIndex is set.
				if(!fTaiwanIndex) return;
                
                
                // dataTime records local receipt time as soon as the guards pass, even when the
                // type check below then returns.
                dataTime = DateTime.Now;
				
				switch (bMessageFrame[1])	//Type
				{
					case 0:		// 0 = 今日內盤指標狀態
						if(szStockCode.ToUpper()[0] != 'I') return;
						MS = UMStatisticNow;
						break;
					case 1:		// 1 = 昨日內盤指標
						if(szStockCode.ToUpper()[0] != 'I') return;
						MS = UMStatisticPrev;
						break;
					case 2:		// 2 = 今日外盤指標
						if(szStockCode.ToUpper()[0] != 'O') return;
						MS = UMStatisticNow;
						break;
					case 3:	    // 3 = 昨日外盤指標
						if(szStockCode.ToUpper()[0] != 'O') return;
						MS = UMStatisticPrev;
						break;
				}
				// Hour, minute and second bytes pack as HHMMSS00; for 9, 5 and 30 that is 9000000
				// + 50000 + 3000 = 9053000. This frame's time is not range-checked.
				MS.nTime = (((int)bMessageFrame[2]	& 0xFF) * 1000000) +
						   (((int)bMessageFrame[3] & 0xFF) * 10000) +
						   (((int)bMessageFrame[4] & 0xFF) * 100);

				// 判斷封包內時間如果>nDataTime則拿取為該封包時間，
				// 如果時間相同則nDataTime為本機時間，不拿取封包時間。
				if( MS.nTime > nDataTime ) 
				{
					// Unpacking 9053000: 9053000 / 1000000 = 9 hours, 905 % 100 = 5 minutes, 90530
					// % 100 = 30 seconds. Centiseconds reset to 0 because the frame carries none.
					nDataHour    = MS.nTime / 1000000;
					nDataMinute  = (MS.nTime / 10000) % 100;
					nDataSecond  = (MS.nTime / 100) % 100;
					nDataCentSec = 0;
					nDataTime    = MS.nTime;
				}
                // Each value is a 16-bit little-endian pair, low byte first, so 0x34 at byte 5 and
                // 0x12 at byte 6 give 0x1234 = 4660. Results range from 0 to 65535 and are never
                // negative.
                MS.nPar       = ((int)bMessageFrame[ 6] & 0xFF) << 8 | (int)bMessageFrame[ 5] & 0xFF;	// Par
				MS.nUp        = ((int)bMessageFrame[ 8] & 0xFF) << 8 | (int)bMessageFrame[ 7] & 0xFF;	// Up
				MS.nDown      = ((int)bMessageFrame[10] & 0xFF) << 8 | (int)bMessageFrame[ 9] & 0xFF;	// Down
				MS.nUpBound   = ((int)bMessageFrame[12] & 0xFF) << 8 | (int)bMessageFrame[11] & 0xFF;	// UpBound
				MS.nDownBound = ((int)bMessageFrame[14] & 0xFF) << 8 | (int)bMessageFrame[13] & 0xFF;	// DownBound
				MS.nBuy       = ((int)bMessageFrame[16] & 0xFF) << 8 | (int)bMessageFrame[15] & 0xFF;	// Buy
				MS.nSell      = ((int)bMessageFrame[18] & 0xFF) << 8 | (int)bMessageFrame[17] & 0xFF;	// Sell
				MS.nInner     = ((int)bMessageFrame[20] & 0xFF) << 8 | (int)bMessageFrame[19] & 0xFF;	// Inner
				MS.nOuter     = ((int)bMessageFrame[22] & 0xFF) << 8 | (int)bMessageFrame[21] & 0xFF;	// Outer
			}
			catch(Exception e) 
			{
				// Errors are logged and do not propagate to the caller.
				EventLogs.WriteLine(" GotMarketStatistic() : " + e.Message);
			}
		}

        /// <summary>
        /// Routes user-defined frames by the subcode in byte 1: 1 goes to the index parser, 2 to
        /// the addition parser and 3 to the small parser, and other subcodes are ignored. The catch
        /// here covers reading byte 1 itself, for example on a frame with fewer than two bytes.
        /// </summary>
        private void GotUserDefine(byte[] bMessageFrame)
        {
            // ============================================================
            //              使用者自訂(User Define) Data Frame
            //
            //  Code  |  Len  | Data Part
            //  ------+--------+------------------------------------
            //        |       | 1 Byte Read Only (1 : ReadOnly)
            //        |       | 1 Byte Subcode   (1 : 加權指數)
            //                                    (2 : 副資訊)
            //                                    (3 : OI-Large Small)
            //  ------+-------+-------------------------------------
            //  00009 | 4~45  |  群播 UserDefine 內容一 (加權指數)
            //        | 4~16  |  群播 UserDefine 內容二 (副資訊)
            //
            // ==============================================================
            try
            {
                switch (bMessageFrame[1])
                {
                    case 1: // Index
                        GotUdefWaveIndex(bMessageFrame);
                        break;
                    case 2: // Addition
                        GotUdefWaveAddition(bMessageFrame);
                        break;
                    case 3: // Small OI
                        GotUdefWaveSmall(bMessageFrame);
                        break;
                }
            }
            catch (Exception e)
            {
                EventLogs.WriteLine(" GotUserDefine() : " + e.Message);
            }
        }

        /// <summary>
        /// Fills UWIndex from a subcode-1 frame in stages. The time and bytes 6-9 need 10 bytes,
        /// bytes 10-33 need 14, and the fields from byte 34 through 105 need 38. A frame that
        /// passes a stage check but ends before a field's last byte raises an exception that the
        /// catch logs, and the fields already written stay.
        /// </summary>
        private void GotUdefWaveIndex(byte[] bMessageFrame)
        {

            try
            {
                if (bMessageFrame.Length < 10) return;
                // Frames whose byte 2 differs from bRequestID are dropped. ChangeFuture increments
                // bRequestID on every commodity change, so frames still carrying the previous
                // value are skipped.
                if (bMessageFrame[2] != bRequestID) return;
                // Only hours 0-24 and minutes and seconds 0-59 are accepted. Anything outside
                // leaves every field untouched, including dataTime.
                if (bMessageFrame[3] < 0 || 24 < bMessageFrame[3]) return;
                if (bMessageFrame[4] < 0 || 59 < bMessageFrame[4]) return;
                if (bMessageFrame[5] < 0 || 59 < bMessageFrame[5]) return;
                dataTime = DateTime.Now;
                UWIndex.nTime = (((int)bMessageFrame[3] & 0xFF) * 1000000) +
                        (((int)bMessageFrame[4] & 0xFF) * 10000) +
                        (((int)bMessageFrame[5] & 0xFF) * 100);
                // The shared clock advances only when this time is later than nDataTime. An equal
                // or earlier time keeps the current clock, so out-of-order frames never move it
                // backward.
                if (UWIndex.nTime > nDataTime)
                {
                    nDataHour = UWIndex.nTime / 1000000;
                    nDataMinute = (UWIndex.nTime / 10000) % 100;
                    nDataSecond = (UWIndex.nTime / 100) % 100;
                    nDataCentSec = 0;
                    nDataTime = UWIndex.nTime;
                }

                // Four bytes, little-endian, byte 6 lowest: 0x10, 0x27, 0, 0 gives 10000. A top
                // byte of 0x80 or more sets bit 31 and yields a negative int.
                UWIndex.nDealSum = ((int)bMessageFrame[9] & 0xFF) << 24 | ((int)bMessageFrame[8] & 0xFF) << 16 |
                                   ((int)bMessageFrame[7] & 0xFF) << 8 | (int)bMessageFrame[6] & 0xFF;
                // Frames of 10 to 13 bytes update only the time and nDealSum.
                if (bMessageFrame.Length < 14) return;
                UWIndex.nDealQuantity = ((int)bMessageFrame[13] & 0xFF) << 24 | ((int)bMessageFrame[12] & 0xFF) << 16 |
                                        ((int)bMessageFrame[11] & 0xFF) << 8 | (int)bMessageFrame[10] & 0xFF;
                UWIndex.nDealCount = ((int)bMessageFrame[17] & 0xFF) << 24 | ((int)bMessageFrame[16] & 0xFF) << 16 |
                                     ((int)bMessageFrame[15] & 0xFF) << 8 | (int)bMessageFrame[14] & 0xFF;
                UWIndex.nNoFinance = ((int)bMessageFrame[21] & 0xFF) << 24 | ((int)bMessageFrame[20] & 0xFF) << 16 |
                                     ((int)bMessageFrame[19] & 0xFF) << 8 | (int)bMessageFrame[18] & 0xFF;
                UWIndex.nNoFinanceRef = ((int)bMessageFrame[25] & 0xFF) << 24 | ((int)bMessageFrame[24] & 0xFF) << 16 |
                                        ((int)bMessageFrame[23] & 0xFF) << 8 | (int)bMessageFrame[22] & 0xFF;
                UWIndex.nNoElectric = ((int)bMessageFrame[29] & 0xFF) << 24 | ((int)bMessageFrame[28] & 0xFF) << 16 |
                                      ((int)bMessageFrame[27] & 0xFF) << 8 | (int)bMessageFrame[26] & 0xFF;
                UWIndex.nNoElectricRef = ((int)bMessageFrame[33] & 0xFF) << 24 | ((int)bMessageFrame[32] & 0xFF) << 16 |
                                         ((int)bMessageFrame[31] & 0xFF) << 8 | (int)bMessageFrame[30] & 0xFF;
                // Frames of 14 to 37 bytes stop here, with the deal and reference counters set.
                if (bMessageFrame.Length < 38) return;
                UWIndex.nTrustBuyCount = ((int)bMessageFrame[37] & 0xFF) << 24 | ((int)bMessageFrame[36] & 0xFF) << 16 |
                                         ((int)bMessageFrame[35] & 0xFF) << 8 | (int)bMessageFrame[34] & 0xFF;
                UWIndex.nTrustSellCount = ((int)bMessageFrame[41] & 0xFF) << 24 | ((int)bMessageFrame[40] & 0xFF) << 16 |
                                          ((int)bMessageFrame[39] & 0xFF) << 8 | (int)bMessageFrame[38] & 0xFF;
                UWIndex.nTrustBuyQuantity = ((int)bMessageFrame[45] & 0xFF) << 24 | ((int)bMessageFrame[44] & 0xFF) << 16 |
                                            ((int)bMessageFrame[43] & 0xFF) << 8 | (int)bMessageFrame[42] & 0xFF;
                UWIndex.nTrustSellQuantity = ((int)bMessageFrame[49] & 0xFF) << 24 | ((int)bMessageFrame[48] & 0xFF) << 16 |
                                             ((int)bMessageFrame[47] & 0xFF) << 8 | (int)bMessageFrame[46] & 0xFF;
                UWIndex.nFundTrustBuyCount = ((int)bMessageFrame[53] & 0xFF) << 24 | ((int)bMessageFrame[52] & 0xFF) << 16 |
                                             ((int)bMessageFrame[51] & 0xFF) << 8 | (int)bMessageFrame[50] & 0xFF;
                UWIndex.nFundTrustSellCount = ((int)bMessageFrame[57] & 0xFF) << 24 | ((int)bMessageFrame[56] & 0xFF) << 16 |
                                              ((int)bMessageFrame[55] & 0xFF) << 8 | (int)bMessageFrame[54] & 0xFF;
                UWIndex.nFundTrustBuyQuantity = ((int)bMessageFrame[61] & 0xFF) << 24 | ((int)bMessageFrame[60] & 0xFF) << 16 |
                                                ((int)bMessageFrame[59] & 0xFF) << 8 | (int)bMessageFrame[58] & 0xFF;
                UWIndex.nFundTrustSellQuantity = ((int)bMessageFrame[65] & 0xFF) << 24 | ((int)bMessageFrame[64] & 0xFF) << 16 |
                                                 ((int)bMessageFrame[63] & 0xFF) << 8 | (int)bMessageFrame[62] & 0xFF;
                UWIndex.nUpTrustBuyQuantity = ((int)bMessageFrame[69] & 0xFF) << 24 | ((int)bMessageFrame[68] & 0xFF) << 16 |
                                              ((int)bMessageFrame[67] & 0xFF) << 8 | (int)bMessageFrame[66] & 0xFF;
                UWIndex.nUpTrustSellQuantity = ((int)bMessageFrame[73] & 0xFF) << 24 | ((int)bMessageFrame[72] & 0xFF) << 16 |
                                               ((int)bMessageFrame[71] & 0xFF) << 8 | (int)bMessageFrame[70] & 0xFF;
                UWIndex.nDownTrustBuyQuantity = ((int)bMessageFrame[77] & 0xFF) << 24 | ((int)bMessageFrame[76] & 0xFF) << 16 |
                                                ((int)bMessageFrame[75] & 0xFF) << 8 | (int)bMessageFrame[74] & 0xFF;
                UWIndex.nDownTrustSellQuantity = ((int)bMessageFrame[81] & 0xFF) << 24 | ((int)bMessageFrame[80] & 0xFF) << 16 |
                                                 ((int)bMessageFrame[79] & 0xFF) << 8 | (int)bMessageFrame[78] & 0xFF;
                UWIndex.nFixDealSum = ((int)bMessageFrame[85] & 0xFF) << 24 | ((int)bMessageFrame[84] & 0xFF) << 16 |
                                      ((int)bMessageFrame[83] & 0xFF) << 8 | (int)bMessageFrame[82] & 0xFF;
                UWIndex.nFixBuyCount = ((int)bMessageFrame[89] & 0xFF) << 24 | ((int)bMessageFrame[88] & 0xFF) << 16 |
                                       ((int)bMessageFrame[87] & 0xFF) << 8 | (int)bMessageFrame[86] & 0xFF;
                UWIndex.nFixSellCount = ((int)bMessageFrame[93] & 0xFF) << 24 | ((int)bMessageFrame[92] & 0xFF) << 16 |
                                        ((int)bMessageFrame[91] & 0xFF) << 8 | (int)bMessageFrame[90] & 0xFF;
                UWIndex.nFixBuyQuantity = ((int)bMessageFrame[97] & 0xFF) << 24 | ((int)bMessageFrame[96] & 0xFF) << 16 |
                                          ((int)bMessageFrame[95] & 0xFF) << 8 | (int)bMessageFrame[94] & 0xFF;
                UWIndex.nFixSellQuantity = ((int)bMessageFrame[101] & 0xFF) << 24 | ((int)bMessageFrame[100] & 0xFF) << 16 |
                                           ((int)bMessageFrame[99] & 0xFF) << 8 | (int)bMessageFrame[98] & 0xFF;
                // nPrevVolume is the last field and ends at byte 105, so every field is filled
                // only by frames of at least 106 bytes.
                UWIndex.nPrevVolume = ((int)bMessageFrame[105] & 0xFF) << 24 | ((int)bMessageFrame[104] & 0xFF) << 16 |
                                      ((int)bMessageFrame[103] & 0xFF) << 8 | (int)bMessageFrame[102] & 0xFF;
            }
            catch (Exception e)
            {
                EventLogs.WriteLine(" GotUdefWaveIndex() : " + e.Message);
            }
        }

	}

	/// <summary>
	/// The part of the intraday wave chart that WaveControl and QuoteWave.QuoteWave share: the
	/// parsers, the commodity change and the number formatting below, the fields and the drawing
	/// helpers of WaveChartBase.cs.
	/// </summary>
	public partial class WaveChartBase : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Parses the subcode-2 frame into UWAddition and nWarningFlags. At least 27 bytes are
        /// needed for the time, the four volume fields and status byte 26, and the four remnant
        /// fields need 43. dataTime is stamped only at the very end, so a frame of 27 to 42 bytes
        /// updates the fields but leaves dataTime unchanged.
        /// </summary>
        internal void GotUdefWaveAddition(byte[] bMessageFrame)
        {
            try
            {
                if (bMessageFrame.Length < 27) return;
                if (bMessageFrame[2] != bRequestID) return;
                if (bMessageFrame[3] < 0 || 24 < bMessageFrame[3]) return;
                if (bMessageFrame[4] < 0 || 59 < bMessageFrame[4]) return;
                if (bMessageFrame[5] < 0 || 59 < bMessageFrame[5]) return;
                UWAddition.nTime = (((int)bMessageFrame[3] & 0xFF) * 1000000) +
                                    (((int)bMessageFrame[4] & 0xFF) * 10000) +
                                    (((int)bMessageFrame[5] & 0xFF) * 100);
                // Same forward-only clock rule as in the index parser: an equal or earlier time
                // leaves the clock alone.
                if (UWAddition.nTime > nDataTime)
                {
                    nDataHour = UWAddition.nTime / 1000000;
                    nDataMinute = (UWAddition.nTime / 10000) % 100;
                    nDataSecond = (UWAddition.nTime / 100) % 100;
                    nDataCentSec = 0;
                    nDataTime = UWAddition.nTime;
                }

                // The volumes are little-endian 32-bit values at bytes 6-25, four bytes each,
                // lowest byte first.
                UWAddition.nPrevVolume = ((int)bMessageFrame[9] & 0xFF) << 24 | ((int)bMessageFrame[8] & 0xFF) << 16 |
                                         ((int)bMessageFrame[7] & 0xFF) << 8 | (int)bMessageFrame[6] & 0xFF;
                UWAddition.nFixDeal = ((int)bMessageFrame[13] & 0xFF) << 24 | ((int)bMessageFrame[12] & 0xFF) << 16 |
                                      ((int)bMessageFrame[11] & 0xFF) << 8 | (int)bMessageFrame[10] & 0xFF;
                UWAddition.nFixDealVolume = ((int)bMessageFrame[17] & 0xFF) << 24 | ((int)bMessageFrame[16] & 0xFF) << 16 |
                                            ((int)bMessageFrame[15] & 0xFF) << 8 | (int)bMessageFrame[14] & 0xFF;
                UWAddition.nFixBuyVolume = ((int)bMessageFrame[21] & 0xFF) << 24 | ((int)bMessageFrame[20] & 0xFF) << 16 |
                                           ((int)bMessageFrame[19] & 0xFF) << 8 | (int)bMessageFrame[18] & 0xFF;
                UWAddition.nFixSellVolume = ((int)bMessageFrame[25] & 0xFF) << 24 | ((int)bMessageFrame[24] & 0xFF) << 16 |
                                            ((int)bMessageFrame[23] & 0xFF) << 8 | (int)bMessageFrame[22] & 0xFF;
                // Status byte 26 is bit-mapped: bit 0 (0x01) sets fWarning, bit 3 (0x08) fTake,
                // bit 4 (0x10) fTakeAgain and bit 5 (0x20) fTakeFlexible. Each flag is cleared
                // when its bit is off, so no value survives from an earlier frame.
                if ((bMessageFrame[26] & 0x01) == 0x01) { UWAddition.fWarning = true; }
                else { UWAddition.fWarning = false; }		//警示
                if ((bMessageFrame[26] & 0x08) == 0x08) { UWAddition.fTake = true; }
                else { UWAddition.fTake = false; }		//跳價
                if ((bMessageFrame[26] & 0x10) == 0x10) { UWAddition.fTakeAgain = true; }
                else { UWAddition.fTakeAgain = false; }	//再次跳價制度
                if ((bMessageFrame[26] & 0x20) == 0x20) { UWAddition.fTakeFlexible = true; }
                else { UWAddition.fTakeFlexible = false; }	//熔斷參考價指標

                // Bits 1 and 2 are kept in place, not shifted, so bHoldTrend is 0, 2, 4 or 6; for
                // a status byte of 0x0B it is 0x02.
                UWAddition.bHoldTrend = (byte)(bMessageFrame[26] & 0x06);
                // The whole status byte is also kept in nWarningFlags, which ClearData resets to
                // 0.
                nWarningFlags = (bMessageFrame[26] & 0xFF);

                if (bMessageFrame.Length < 43) return;
                UWAddition.nRemnantDeal = ((int)bMessageFrame[30] & 0xFF) << 24 | ((int)bMessageFrame[29] & 0xFF) << 16 |
                                          ((int)bMessageFrame[28] & 0xFF) << 8 | (int)bMessageFrame[27] & 0xFF;
                UWAddition.nRemnantDealShare = ((int)bMessageFrame[34] & 0xFF) << 24 | ((int)bMessageFrame[33] & 0xFF) << 16 |
                                               ((int)bMessageFrame[32] & 0xFF) << 8 | (int)bMessageFrame[31] & 0xFF;
                UWAddition.nRemnantBuy = ((int)bMessageFrame[38] & 0xFF) << 24 | ((int)bMessageFrame[37] & 0xFF) << 16 |
                                         ((int)bMessageFrame[36] & 0xFF) << 8 | (int)bMessageFrame[35] & 0xFF;
                UWAddition.nRemnantSell = ((int)bMessageFrame[42] & 0xFF) << 24 | ((int)bMessageFrame[41] & 0xFF) << 16 |
                                          ((int)bMessageFrame[40] & 0xFF) << 8 | (int)bMessageFrame[39] & 0xFF;
                dataTime = DateTime.Now;
            }
            catch (Exception e)
            {
                EventLogs.WriteLine(" GotUdefWaveAddition() : " + e.Message);
            }
        }

        /// <summary>
        /// Handles subcode 3. It reads a time and one 32-bit total from bytes 6-9 (10 bytes
        /// minimum) and stores both where the current mode keeps them: UWIndex for a Taiwan index,
        /// nQuoteTime and nTotalQuantity for a Taiwan stock. When neither flag is set, only
        /// dataTime and the shared clock change.
        /// </summary>
        internal void GotUdefWaveSmall(byte[] bMessageFrame)
        {
            try
            {
                if (bMessageFrame.Length < 10) return;
                if (bMessageFrame[2] != bRequestID) return;
                if (bMessageFrame[3] < 0 || 24 < bMessageFrame[3]) return;
                if (bMessageFrame[4] < 0 || 59 < bMessageFrame[4]) return;
                if (bMessageFrame[5] < 0 || 59 < bMessageFrame[5]) return;
                dataTime = DateTime.Now;

                int nTmpTime = (((int)bMessageFrame[3] & 0xFF) * 1000000) +
                        (((int)bMessageFrame[4] & 0xFF) * 10000) +
                        (((int)bMessageFrame[5] & 0xFF) * 100);
                // fTaiwanIndex is tested first, so if both flags are set the index fields are
                // written.
                if (fTaiwanIndex) UWIndex.nTime = nTmpTime;
                else if (fTaiwanStock) nQuoteTime = nTmpTime;

                // Forward-only clock update, unpacked the same way as in the other parsers.
                if (nTmpTime > nDataTime)
                {
                    nDataHour = nTmpTime / 1000000;
                    nDataMinute = (nTmpTime / 10000) % 100;
                    nDataSecond = (nTmpTime / 100) % 100;
                    nDataCentSec = 0;
                    nDataTime = nTmpTime;
                }

                // Little-endian 32-bit total from bytes 6-9, held in a local until the mode
                // decides where it goes.
                int nTmpTotalQuantity = ((int)bMessageFrame[9] & 0xFF) << 24 | ((int)bMessageFrame[8] & 0xFF) << 16 |
                                   ((int)bMessageFrame[7] & 0xFF) << 8 | (int)bMessageFrame[6] & 0xFF;



                if (fTaiwanIndex) UWIndex.nDealSum = nTmpTotalQuantity;
                else if (fTaiwanStock) nTotalQuantity = nTmpTotalQuantity;
            }
            catch (Exception e)
            {
                EventLogs.WriteLine(" GotUdefWaveSmall() : " + e.Message);
            }
        }

		//統計內外盤成交量
		//
		//------------------------------------------------------------
		//傳入成交序列
		//紀錄內外盤總量與總成交量
		//內外盤總量
		//總成交量
		internal void CountTotalSellBuy()
		{
			// Recomputes the inner/outer split from scratch over alDealList. All totals are zeroed
			// first, so calling it again does not double count.
			int		i;
			int		nRefPart;
			DEAL_NODE thisDeal;

			// The first deal is classified against nRefPrice, and each counted deal then becomes
			// the reference for the next one.
			nRefPart = nRefPrice;		//由參考價起算
			nOuterVolume = 0;
			nInnerVolume = 0;
			nDealCount   = 0;
			dDealSum     = 0;

			try
			{
				for (i=0;i<alDealList.Count;i++)		//取出每一筆成交
				{
					thisDeal = (DEAL_NODE)alDealList[i];
					// Deals with zero or negative quantity are skipped entirely: they add to no
					// total and do not move the reference price.
					if (thisDeal.nQuantity <= 0) continue;
					// IsOuterDeal gets the whole list, the index and the running reference. True
					// counts the quantity as outer volume, and false counts it as inner.
					if (IsOuterDeal(alDealList,i,nRefPart))	//判斷內外盤
					{
						nOuterVolume += thisDeal.nQuantity;
					}
					else
					{
						nInnerVolume += thisDeal.nQuantity;
					}	

					nDealCount++;
					// Quantity is cast to double before multiplying, so the turnover is not
					// computed in int. For example, 2000 * 1500000 = 3000000000 exceeds int range
					// but fits a double.
					dDealSum    += (double)thisDeal.nQuantity * thisDeal.nPrice;
					nRefPart     = thisDeal.nPrice;
				}
			}
			catch (System.NullReferenceException wme) 
			{
				// A failure mid-loop leaves the totals covering only the deals before it.
				// Null-reference errors and other errors are logged under separate texts.
				EventLogs.WriteErrorLog("統計內外盤成交量(Null錯誤)," + wme.ToString());
			}
			catch (Exception e) 
			{
				EventLogs.WriteErrorLog("統計內外盤成交量," + e.ToString());
			}
		}

        
		//算出沒有交易時間的坐標
		internal int SubRestTime(int nPointSeconds)
		{
			// Maps a time of day in seconds to an axis position with two trading breaks removed.
			// With nRestStartSec 100, nSkipSec 30, nRestStartSec2 200 and nSkipSec2 20: 110 falls
			// in the first break and becomes 100, 150 shifts to 120, 205 falls in the second break
			// and becomes 170, 250 becomes 200, and 90 stays 90.
			int		nAdjustedSeconds;

			nAdjustedSeconds = nPointSeconds;

			// The left test is strict, so exactly nRestStartSec passes through unchanged.
			if ((nAdjustedSeconds > this.nRestStartSec) && (nAdjustedSeconds < (this.nRestStartSec + this.nSkipSec)))
			{
				nAdjustedSeconds = this.nRestStartSec;
			}
			else if ((nAdjustedSeconds >= (this.nRestStartSec + this.nSkipSec)) && (nAdjustedSeconds < this.nRestStartSec2))
			{
				nAdjustedSeconds -= nSkipSec;
			}
			else if ((nAdjustedSeconds >= this.nRestStartSec2) && ((nAdjustedSeconds < this.nRestStartSec2 + this.nSkipSec2)))
			{
				// Inside the second break the point is pinned to the break start less the first
				// skip, which is where the segment before it ends.
				nAdjustedSeconds = this.nRestStartSec2 - this.nSkipSec;
			}
			else if (nAdjustedSeconds >= (this.nRestStartSec2 + this.nSkipSec2))
			{
				// After both breaks the two skips add up, keeping the axis continuous past the
				// second break.
				nAdjustedSeconds -= this.nSkipSec2 + this.nSkipSec;
			}

			return nAdjustedSeconds;
		}


        /// <summary>
        /// Handles a server suggestion to switch code. Bytes 1-6 name the code the suggestion is
        /// for, and only when that matches szStockCode is the new code in bytes 7-12 passed to
        /// ChangeStock with an empty name. Frames under 13 bytes are ignored.
        /// </summary>
        internal void SuggestedChangeCode(byte[] bMessageFrame)
        {
            if (bMessageFrame.Length < 13)
                return;

            string strUserId = "";
            // First reading: six single-byte characters, trimmed and compared with szStockCode
            // case-insensitively.
            for (int i = 1; i < 7; i++)
            {
                strUserId = strUserId + (char)bMessageFrame[i];
            }
            strUserId = strUserId.Trim();
            if (szStockCode.ToUpper() != strUserId.ToUpper())
            {
                // Second reading of the same six bytes as three little-endian 16-bit characters,
                // low byte at 1 + 2i. Zero and 8224 become spaces before trimming, and this
                // comparison is case-sensitive. A mismatch here ends the method.
                char[] chCode = new char[3];
				for(int i=0;i<3;i++) 
				{
					chCode[i]=(char)(((int)bMessageFrame[1+i*2] & 0xFF) | ((((int)bMessageFrame[1+i*2+1] & 0xFF)) << 8));
					if( (chCode[i] == 0) || (chCode[i] == 8224) ) chCode[i]=' ';
				}
				strUserId= new string(chCode) ;
                strUserId = strUserId.Trim();

                if (szStockCode != strUserId)
                    return;
            }

            strUserId = "";
            // The new code is bytes 7-12, read one byte per character and trimmed.
            for (int i = 7; i < 13; i++)
            {
                strUserId = strUserId + (char)bMessageFrame[i];
            }
            strUserId = strUserId.Trim();
            ChangeStock(strUserId, "");
        }

		/// <summary>
		/// Shows or records a text message from the server. The text starts at byte 5 and is
		/// decoded with code page 950 (Big5, Traditional Chinese); bytes 0-4 are skipped.
		/// </summary>
		internal void GotMsgString(byte[] bMessageFrame) 
		{
			//Build a StringBuilder with some text.
			string szMsgString;
			szMsgString= System.Text.Encoding.GetEncoding(950).GetString(bMessageFrame, 5, (bMessageFrame.Length-5));

			// Two-character backslash-n sequences in the payload become real line breaks.
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(szMsgString);
			// '\n' 替換成字元
			stringBuilder.Replace("\\n", "\n");

			szMsgString = stringBuilder.ToString();

			// Messages starting with **[ feed the abnormal-status fields instead of a dialog.
			// LastIndexOf > 0 holds for any match, since the prefix takes the first three
			// characters.
			if (szMsgString.StartsWith("**["))
			{
				//交易所添加的廣播訊息
				if (szMsgString.LastIndexOf("異常狀況解除") > 0)
				{
					//解除
					fTIMAbnormal = false;						
					szTIMAbnormalMessage = "正常";
				}
				else if (szMsgString.LastIndexOf("異常狀況結束") > 0)
				{
					//解除
					fTIMAbnormal = false;						
					szTIMAbnormalMessage = "正常";
				}
				else if (szMsgString.LastIndexOf("交易所發佈") > 0)
				{
					//解除
					fTIMAbnormal = false;						
					szTIMAbnormalMessage = "正常";
				}
				else
				{
					// A bracketed message without one of the three release phrases marks the
					// market abnormal and keeps its full text for display.
					fTIMAbnormal = true;						
					szTIMAbnormalMessage = szMsgString;
				}
			}
			else
			{
				// Everything else is shown in a modal MessageBox, which blocks the calling thread
				// until the user closes it.
				MessageBox.Show(szMsgString);
			}
		}

		/// <summary>
		/// Handles a server request to disconnect. It needs at least 13 bytes, reads a 32-bit
		/// little-endian retry delay from bytes 9-12 into nSecondToRetry, logs the server address
		/// and port, then asks sktClient to reconnect.
		/// </summary>
		internal void GotMsgDisconnect(byte[] bMessageFrame)
        {
            // ==================================================
            //                    主機要求斷線
            //
            // Code | Len | +0 Data Area
            // -----+-----+--------------------------------------
            // 00026| 9   | 4 bytes 
            // =========================================================
            //
            if (bMessageFrame.Length < 13)
                return;
            
                nSecondToRetry = ((int)bMessageFrame[12] & 0xFF) << 24 |
                                ((int)bMessageFrame[11] & 0xFF) << 16 |
                                ((int)bMessageFrame[10] & 0xFF) << 8 |
                                (int)bMessageFrame[9] & 0xFF;

            EventLogs.WriteLine("走勢圖, 收到主機要求斷線:" + PARAM_Server_IP + ":" + PARAM_Port);
            
            sktClient.Reconnect();
        }

		// 檢查輸入資料的正確性
		public void ChangeStock(string szCode, string szName)
		{
			if (szCode == null) szCode = "";
			if (szName == null) szName = "";
		}

        
		/// <summary>
		/// Switches the chart to a new commodity. It bumps bRequestID so the parsers skip frames
		/// tagged with the old id, copies the board's key into fields, and reconnects unless the
		/// same stock is already well connected. Last, it stages normalised key strings in the
		/// szChanging fields and sets bChangingFuture.
		/// </summary>
		public void ChangeFuture(QuotationBoard qb_NewStock)
		{
            //因換商品後(類股部份),可能會有換IP的情形,
            //所以只要換商品就重新加入群播....			
			bRequestID++;
			qbMain = qb_NewStock.Clone();
			setCommodityNullValue();
			
			NewStock = DetermineStock(qbMain);//此方法會檢查台股
			setCommodityNullValue();
			string szExchangeID = qbMain.fKey.StringExchangeID.Trim();
			string szCommodityID = qbMain.fKey.StringCommodityID.Trim(); 
			string szOption = qbMain.fKey.StringOption;
			string szSettlementYear = qbMain.fKey.bSettlementYear.ToString();
			string szSettlementMonth = qbMain.fKey.bSettlementMonth.ToString();
			string szStrikePrice = qbMain.fKey.StrikePrice.ToString();
			string szDisplayCode = qbMain.Name;
			string szFutureName = qbMain.Name;
			// A board with a null or empty name gets a built label: the name, MandateKind, and the
			// strike price divided by 10000, so a strike of 125000 adds 12.5.
			if( (qbMain.Name == "")||(qbMain.Name == null) ) 
			{
				szDisplayCode = qbMain.Name + qbMain.MandateKind + Convert.ToString((float)qbMain.fKey.StrikePrice/10000);
				szFutureName = qbMain.Name + qbMain.MandateKind + Convert.ToString((float)qbMain.fKey.StrikePrice/10000);
			}
			else
			{
				szDisplayCode = qbMain.Name;
				szFutureName = qbMain.Name;
			}
			//為了傳送及換碼
			this.szExchangeID = qbMain.fKey.StringExchangeID;
			this.szCommodityID = qbMain.fKey.StringCommodityID;
			this.bOption = qbMain.fKey.bOption;
			// The settlement year and month bytes are converted to int through their string form.
			this.nSettlementYear = Int32.Parse(qbMain.fKey.bSettlementYear.ToString());
			this.nSettlementMonth= Int32.Parse(qbMain.fKey.bSettlementMonth.ToString());
			this.nStrikePrice = qbMain.fKey.StrikePrice;

			// Only a different stock or a lost connection restarts networking; the same stock on a
			// good connection just keeps CurrentStock.
			if(CurrentStock.Equals(NewStock) && bWellConnected) 
			{
				CurrentStock = NewStock;
			}
			else 
			{
				if( null != sktClient ) sktClient.StopClient();	//先中斷舊群體
				CurrentStock = NewStock;
				setNetwork(CurrentStock);
				if( null != sktClient ) 
				{
					// After setNetwork the thread pauses 10 ms before the restart. bWellConnected
					// is cleared first, so until it is set again another change to the same stock
					// also restarts the client.
					System.Threading.Thread.Sleep(10);			//為確保正確的中斷前一次群體
					bWellConnected = false;
					sktClient.StartClient(PARAM_Server_IP, PARAM_Port);
				}
			}
			// Each key string falls back to the field copied from the same key when it is null or
			// blank after trimming. For the option, the fallback is the option byte turned into a
			// one-character string.
			if(szExchangeID == null) szExchangeID = this.szExchangeID;
			szExchangeID = szExchangeID.Trim();
			if(szExchangeID.Length == 0) szExchangeID = this.szExchangeID;

			if(szCommodityID == null) szCommodityID = this.szCommodityID;
			szCommodityID = szCommodityID.Trim();
			if(szCommodityID.Length == 0) szCommodityID = this.szCommodityID;

			if(szOption == null) szOption = String.Concat((char)this.bOption);
			szOption = szOption.Trim();
			if(szOption.Length == 0) szOption = String.Concat((char)this.bOption);

			if(szSettlementYear == null) szSettlementYear = String.Concat(this.nSettlementYear);
			szSettlementYear = szSettlementYear.Trim();
			if(szSettlementYear.Length == 0) szSettlementYear = String.Concat(this.nSettlementYear);

			if(szSettlementMonth == null) szSettlementMonth = String.Concat(this.nSettlementMonth);
			szSettlementMonth = szSettlementMonth.Trim();
			if(szSettlementMonth.Length == 0) szSettlementMonth = String.Concat(this.nSettlementMonth);

			if(szStrikePrice == null) szStrikePrice = String.Concat(this.nStrikePrice);
			szStrikePrice = szStrikePrice.Trim();
			if(szStrikePrice.Length == 0) szStrikePrice = String.Concat(this.nStrikePrice);

			// The display code is emptied here, so it always resolves to undefined and only
			// szFutureName carries the commodity name.
			szDisplayCode = "";//修改成只存取期貨名稱
			if(szDisplayCode == null) szDisplayCode = "undefined";
			szDisplayCode = szDisplayCode.Trim();
			if(szDisplayCode.Length == 0) szDisplayCode = "undefined";

			if(szFutureName == null) szFutureName = "undefined";
			szFutureName = szFutureName.Trim();
			if(szFutureName.Length == 0) szFutureName = "undefined";


			// Every value is staged into the szChanging fields before bChangingFuture is raised,
			// which is the last step.
			szChangingExchangeID = szExchangeID;
			szChangingCommodityID = szCommodityID;
			szChangingOption = szOption;
			szChangingSettlementYear = szSettlementYear;
			szChangingSettlementMonth = szSettlementMonth;
			szChangingStrikePrice = szStrikePrice;
			szChangingDisplayCode = szDisplayCode;
			szChangingFutureName = szFutureName;
			bChangingFuture = true;
		}

		/// <summary>
		/// Reads a user reply frame of at least 92 bytes. Bytes 41-60 become the server software
		/// name. The text from byte 85 on is then scanned for USERIP=, and the characters after it
		/// are copied up to the next semicolon or the end. Without that key, szServerUSERIP keeps
		/// its previous value.
		/// </summary>
		internal void GotRepUser(Byte[] bMessageFrame) 
		{
            if (bMessageFrame.Length < 92) return;
            szServerSoftware = "";
            for( int i=41; i<61; i++) 
            {
                szServerSoftware += (char)bMessageFrame[i];
            }
            szServerSoftware = szServerSoftware.Trim();
            string szTemp = "";
            // Each byte is cast straight to the char of the same value.
            for( int i=85; i<bMessageFrame.Length; i++) 
            {
                szTemp += (char)bMessageFrame[i];
            }
            int nIndex;
            nIndex = szTemp.IndexOf("USERIP=");
            if(nIndex >= 0) 
            {
                szServerUSERIP = "";
                nIndex += 7;
                for(;nIndex < szTemp.Length; nIndex++)	
                {
                    if(szTemp[nIndex] == ';') break;
                    szServerUSERIP += szTemp[nIndex];
                }
                szServerUSERIP = szServerUSERIP.Trim();
            }
		}

		//啟動HTTP連線
		internal void StartHTTPConnection()
		{
		}


        //資料重置,呼叫此函數同時要:
        //1.關閉線程,s--top sub thread
        //2.關閉連線,s--close connection
        //4.重置資料,s--reset data
        //3.重啟線程,s--re-start sub thread
        internal void ClearData()
        {
            // 台灣指數專用的 Clean 呼叫方式
            try
            {
                //最高/最低成交價
                nHighPrice = CommodityNullValue;
                nLowPrice = CommodityNullValue;
                nOpenPrice = CommodityNullValue;
                nLastDeal = CommodityNullValue;
                nLastSingleVol = CommodityNullValue;
                nLastIndex = CommodityNullValue;
                nSpotHigh = CommodityNullValue;
                nSpotLow = CommodityNullValue;
                nMaxSingleVol = 0;
                nMinSingleVol = 0;
                // Every intraday list is emptied here, so CountTotalSellBuy run afterwards gives
                // zero totals.
                alDealList.Clear();
                alIndexList.Clear();

                alPriceList.Clear();
                alKLine2List.Clear();
                alKLine2_indexList.Clear();

                //內外盤
                nInnerVolume = 0;
                nOuterVolume = 0;
                nDealCount = 0;
                dDealSum = 0;
                szDealSum = "0";

                // The parsed records are cleared through their own ClearData. Any exception in
                // this method is swallowed silently, leaving the fields after the failing step at
                // their old values.
                UWIndex.ClearData();
                UWAddition.ClearData();
                UMStatisticNow.ClearData();
                UMStatisticPrev.ClearData();

                //台股數據
                nRefPrice = 0;
                // Taiwan defaults: the session runs 8:45 to 13:45, and both rest periods start and
                // end at 13:45, so they have zero length.
                bTimeZone = 0x30;    //8:45~13:45
                nQuoteDate = 0;
                nIndexDate = 0;
                nOpenHour = 8;            //8:45
                nOpenMinute = 45;
                nCloseHour = 13;        //13:45
                nCloseMinute = 45;
                nRestHour = 13;         // no rest time in Taiwan Stock
                nRestMinute = 45;       // 13:45
                nGoOnHour = 13;
                nGoOnMinute = 45;
                nRestHour2 = 13;        // no rest time in Taiwan Stock (2)
                nRestMinute2 = 45;      // 13:45
                nGoOnHour2 = 13;
                nGoOnMinute2 = 45;
                nUpBound = CommodityNullValue;    // Upper price limit
                nDownBound = CommodityNullValue;  // Lower price limit
                fWithBound = true;                // Commodity/Contract with bound
                nSettlementPrice = CommodityNullValue;
                nOpenIntrest = 0;
                nClosePrice = CommodityNullValue;
                nJumpPrice = 0;

                nExgOpenPrice = CommodityNullValue;
                nExgHighPrice = CommodityNullValue;
                nExgLowPrice = CommodityNullValue;

                // Default scaling for FixPointToString is four implied decimals shown with two
                // digits. For example, 123456 is 12.3456; adding 0.005 gives 12.3506, which prints
                // as 12.35.
                bFixPoint = 4;           // 小數點後位數
                bDenominator = 2;        // 幾分之一
                nQuoteTime = 0;          // 資料時間

                for (int i = 0; i < 5; i++)
                {           // Best 5 buy/sell price & quantities
                    nBuyPriceBest[i] = CommodityNullValue;
                    nBuyQtyBest[i] = 0;
                    nSellPriceBest[i] = CommodityNullValue;
                    nSellQtyBest[i] = 0;
                }

                nTotalQuantity = 0;      // 總量
                szTotalVolume = "0";     // 總量
                nTotalBuyCount = 0;      // 總買進筆數 Bid Page
                nTotalSellCount = 0;     // 總賣出筆數 Offer Page

                nBuyOrder = 0;           // 內盤筆數
                nBuyQuantity = 0;        // 內盤量
                nSellOrder = 0;          // 外盤筆數
                nSellQuantity = 0;       // 外盤量

                nTQFixPoint = 0;	     // 試撮價成交量(反推法成交量)

                fTIMAbnormal = false;
                szTIMAbnormalMessage = "正常";
                nWarningFlags = 0;
                nTotalBuyQuantity = 0;
                nTotalSellQuantity = 0;
                nInnerVolume = 0;
                nOuterVolume = 0;
                szBest5Rate = "";
                szInOutRate = "";

                nDerivedBuyPrice = CommodityNullValue;
                nDerivedBuyQuantity = 0;
                nDerivedSellPrice = CommodityNullValue;
                nDerivedSellQuantity = 0;

                nMeshUpBound = 0;
                nMeshDownBound = 0;

                //廣播序號
                lastSeqNum = 0;
                seqNum = 0;
                //廣播時間
                sendTime = TimeSpan.MinValue;
                serverRecTime = TimeSpan.MinValue;


            }
            catch (Exception)
            {
            }
        }
 
		/// <summary>
		/// Renders a scaled integer as text, using bFixPoint implied decimals and the bDenominator
		/// display code. Codes 10-35 give fractions through MakeNumerator: 10 eighths, 15 16ths, 20
		/// 32nds, 21 and 22 32nds with halves or quarters, 25 64ths, 26 64ths with halves, 30
		/// 128ths and 35 256ths. Other codes print that many decimals. The sign is stripped first
		/// and put back at the end.
		/// </summary>
		internal string FixPointToString(int nFixValue)
		{
			int	i;
			int nRemainder;
			double dFloat;
			int nDenom;
			bool bIsMinus = false;
			string szResult = "0.0";

			// Zero returns "0" whatever the format, not for example "0.00".
			if (nFixValue == 0) return "0";
			if (nFixValue < 0)
			{
				bIsMinus = true;
				nFixValue = Math.Abs(nFixValue);
			}

			dFloat = nFixValue;
			dFloat = dFloat / Math.Pow(10, bFixPoint);

			// A zero or negative bFixPoint means whole units with trailing zeros and ignores
			// bDenominator; bFixPoint -2 turns 7 into 700.
			if(bFixPoint <= 0) 
			{
				szResult = String.Concat(nFixValue * (int)Math.Pow(10,-bFixPoint));
			}
			else 
			{
				switch(bDenominator) 
				{
					case 10:
						szResult = MakeNumerator(8,0,dFloat);
						break;
					case 15:
						szResult = MakeNumerator(16,0,dFloat);
						break;
					case 20:
						szResult = MakeNumerator(32,0,dFloat);
						break;
					case 21:
						szResult = MakeNumerator(32,2,dFloat);
						break;
					case 22:
						szResult = MakeNumerator(32,4,dFloat);
						break;
					case 25:
						szResult = MakeNumerator(64,0,dFloat);
						break;
					case 26:
						szResult = MakeNumerator(64,2,dFloat);
						break;
					case 30:
						szResult = MakeNumerator(128,0,dFloat);
						break;
					case 35:
						szResult = MakeNumerator(256,0,dFloat);
						break;
					default:
						// An out-of-range code is replaced by 4 in the field itself, so later
						// calls also print four decimals.
						if ((bDenominator < 0) || (bDenominator > 9)) bDenominator = 4;

						// Half of the last shown digit is added for rounding. With 0 decimals, 0.5
						// is added, the value rounds to a whole number and no point is printed.
						if (bDenominator > 0)
						{
							dFloat = dFloat + 0.5 / Math.Pow(10, bDenominator);
						}
						else
						{
							dFloat = dFloat + 0.5;
						}

						szResult = String.Concat((int)dFloat);

						if (bDenominator > 0)
						{
							dFloat = dFloat - (int)dFloat;

							szResult += ".";
							// Worked with bDenominator 2 on 123.45, which is 123.455 after the
							// rounding step: the fraction 0.455 gives 45 and nDenom starts at 10.
							// The loop then emits 4, then 5, giving 123.45; the modulo keeps only
							// bDenominator digits.
							nRemainder = (int)(dFloat * Math.Pow(10,bDenominator));
							nDenom = (int)(Math.Pow(10,bDenominator-1) + 0.5);
							nRemainder = nRemainder % (nDenom * 10);
					
							for(i=0; i<this.bDenominator; i++)
							{
								szResult += (nRemainder / nDenom);
								nRemainder = nRemainder - (nRemainder / nDenom) * nDenom;
								nDenom = nDenom / 10;
							}
						}
						break;
				}
			}

			if (bIsMinus)
			{
				// A negative input such as -12345 with two implied decimals and two shown comes
				// out as -123.45.
				szResult = "-" + szResult;
			}
			return szResult;
		}

		/// <summary>
		/// Writes a value as the whole part, an apostrophe, then the numerator over nDenominator
		/// padded to the denominator's digit count, with an optional .sub-fraction. For 101.5 in
		/// 32nds the remainder 0.5 × 32 = 16 gives 101'16; in 128ths, 0.5 gives 64, printed
		/// 101'064.
		/// </summary>
		private string MakeNumerator(int nDenominator,int nMoreDenom,double dFloat)
		{
			int nIntPart,nRemainder;
			int nDenom,nBase;
			string szResult;
			nIntPart = (int)dFloat;
			double dRemain = dFloat - nIntPart;
			int nMoreRemain = 0;

			// Out-of-range parameters return an error text in place of a number.
			if(nDenominator <= 0) return "Error: 分母 <= 0";
			if(nMoreDenom > 100) return "Error: 次分母 > 100";

			//計算次分母的數值
			if(nMoreDenom > 0) 
			{
				// The sub-fraction is the remainder in hundredths of one step, snapped to
				// multiples of 100 / nMoreDenom. For 101.515625 in 32nds with halves: 0.515625 ×
				// 32 × 100 = 1650, and 1650 % 100 = 50. The gap of 50 keeps 50, and 50 / 100 / 32
				// = 0.015625 is removed, leaving 0.5.
				nMoreRemain = (int)(dRemain*nDenominator*100+0.01)%100;
				int nGap = 100 / nMoreDenom;
				nMoreRemain = (int)((double)nMoreRemain/(double)nGap+0.5)*nGap;
				if(nMoreRemain >= 100) nMoreRemain = 0;
				dRemain = dRemain - (double)nMoreRemain/(double)100/(double)nDenominator;
			}

			nRemainder = (int)(dRemain * nDenominator + 0.5);
			// A numerator that rounds up to the full denominator carries into the whole part. For
			// 0.99 in 32nds, (int)(31.68 + 0.5) = 32, so the result is 1'00.
			if(nRemainder >= nDenominator) 
			{
				nRemainder = 0;
				nIntPart++;
			}

			// nBase becomes the power of ten of the denominator's leading digit, so 8 prints one
			// digit, 16 to 64 print two, and 128 or 256 print three.
			nBase = 1;
			nDenom = nDenominator;
			while(nDenom > 10) 
			{					
				nBase *= 10;
				nDenom /= 10;
			}
			szResult = String.Concat(nIntPart,"\'");
			while(nBase > 0) 
			{
				szResult += (nRemainder / nBase);
				nRemainder -= (nRemainder / nBase) * nBase;
				nBase /= 10;
			}
			if(nMoreDenom > 0) 
			{
				string szTemp = nMoreRemain.ToString();
				// Halves print the tens digit of 0 or 50, that is 0 or 5, so 101.515625 gives
				// 101'16.5. Quarters print 0, 25, 50 or 75, with a lone 0 padded to 00.
				if(nMoreDenom==2) 
				{
					nMoreRemain = nMoreRemain/10%10;	//10為一單位
					szTemp = nMoreRemain.ToString();
				}
				else if(nMoreDenom==4) 
				{
					nMoreRemain = nMoreRemain%100;	//50為一單位
					szTemp = nMoreRemain.ToString();
					if(szTemp.Length==1) szTemp += "0";
				}
				szResult += "." + szTemp;
			}
			return szResult;
		}

	}
}
