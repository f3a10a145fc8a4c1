/*
 * Turns binary quote frames into chart data for this wave chart. GotKLine handles a single trade
 * tick and rolls it into per-minute bars, while GotKLine2 takes a minute bar that arrives already
 * built. Both check the request ID, the clock fields, the price and the quantity, and drop bad
 * frames after counting them in nWrongDataCount. They then update a shared bar list kept sorted by
 * time: alKLine2List, or alKLine2_indexList for index data. GotKLine also keeps the tick lists
 * alDealList or alIndexList and the price ladder alPriceList, and both methods refresh the session
 * open, last deal, high, low and volume extremes and, unless fWithBound is set, estimate nUpBound
 * and nDownBound.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Jalnotec.Client;

using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Jalnotec.Common;
using C1.Win.C1FlexGrid;

namespace QuoteWave
{
	public partial class QuoteWave : WaveControl.WaveChartBase
	{
		/// <summary>
		/// Parses one trade frame. Byte 1 is the request ID, bytes 2–4 are hour, minute and second,
		/// and bytes 5–8 and 9–12 hold price and quantity as little-endian ints. Bytes 13–14
		/// optionally hold centiseconds and a serial, and bytes 13–28 optionally hold best bid and
		/// ask. Times are packed as HHMMSScc integers throughout, and any exception is logged and
		/// ends the call, leaving whatever state was already changed.
		/// </summary>
		private void GotKLine( byte [] bMessageFrame )
		{
			// Holds the incoming tick at first; further down it is reassigned to the minute bar
			// the tick fell into.
			DEAL_NODE	dnTmp1 = new DEAL_NODE();
			bool		fIndex = false;

			try
			{
				// Frames shorter than 13 bytes cannot reach the quantity at bytes 9–12 and are
				// dropped without a log.
				if ( bMessageFrame.Length < 13 )
				{
					return;
				}
				// Only frames answering this chart's request ID are used; an ID of bRequestID XOR
				// 0x66 marks index data, which a board that is itself an index ignores.
				if ( bMessageFrame[1] == bRequestID )
				{
				}
				else if ( bMessageFrame[1] == ( bRequestID ^ 0x66 ) )
				{	// 個股也可以收到指數
					if ( qbMain.CommodityType == QuotationBoard.enumCommodityType.INDEX )
						return;
					fIndex = true;
				}
				else
				{
					return;
				}
				// With no settlement month and none of the Taiwan flags set, the tick is treated
				// as index data whatever its request ID.
				if ( ( nSettlementMonth == 0 ) && ( ! fTaiwanStock ) && ( ! fTaiwanIndex ) && ( ! fTaiwanSort ) )
				{	// 海期的指數
					fIndex = true;
				}
				// Hour may reach 24, while minute and second may reach 59; an out-of-range clock
				// byte drops the frame.
				if ( ( bMessageFrame[2] > 24 ) ||
					( bMessageFrame[2] < 0 ) )
				{
					return;
				}
				if ( ( bMessageFrame[3] > 59 ) ||
					( bMessageFrame[3] < 0 ) )
				{
					return;
				}
				if ( ( bMessageFrame[4] > 59 ) ||
					( bMessageFrame[4] < 0 ) )
				{
					return;
				}
				// Centiseconds are the low 7 bits of byte 13 taken mod 100, and byte 14 is the
				// serial later used to spot duplicates. Example: bytes 9, 5, 30 with byte 13 = 12
				// give 9053012.
				if ( ( bMessageFrame.Length > 14 ) && ( bMessageFrame.Length < SECOND_TO_RETRY ) )
				{
					dnTmp1.nTime = ( ( bMessageFrame[ 2 ] & 0x000000FF ) * 1000000 ) +
						( ( bMessageFrame[ 3 ] & 0x000000FF ) * 10000 ) +
						( ( bMessageFrame[ 4 ] & 0x000000FF ) * 100 ) + ( ( bMessageFrame[13] & 0x7F ) % 100 );
					dnTmp1.bSerial = bMessageFrame[14];
				}
				else
				{
					// Without those bytes the time has zero centiseconds and bSerial is not set
					// here.
					dnTmp1.nTime = ( ( bMessageFrame[ 2 ] & 0x000000FF ) * 1000000 ) +
						( ( bMessageFrame[ 3 ] & 0x000000FF ) * 10000 ) +
						( ( bMessageFrame[ 4 ] & 0x000000FF ) * 100 );
				}
				// For sessions that cross midnight (open hour not before close hour), times
				// earlier than the open are moved into the next day by adding 24 hours in HHMMSScc
				// form. With open hour 15 and close hour 5, a 02:10:00 tick becomes 26100000.
				if ( ( nOpenHour >= nCloseHour ) &&
					( dnTmp1.nTime < ( nOpenHour * 1000000 + nOpenMinute * 10000 ) ) )
				{	// 日出而作，日落而息，日落以前
					dnTmp1.nTime += 24000000;
				}
				// On Taiwan index or sort boards, a tick whose HHMMSS equals the open HHMM00, or
				// whose time is zero, is discarded; other markets keep it.
				if ( ( dnTmp1.nTime / 100 == nOpenHour * 10000 + nOpenMinute * 100 ) ||
					( dnTmp1.nTime / 100 == 0 ) )
				{	// 台灣開盤時, 不會發生在前一日之盤後, 丟棄開盤時間為 0 的成交
					if ( fTaiwanIndex || fTaiwanSort )
					{
						return;
					}
				}

				// Seconds from the chart start: 9053012 gives 9*3600 + 5*60 + 30 = 32730, less
				// nBeforeOpenSeconds. SubRestTime then adjusts the value before it is checked
				// against 0 and nTotalMinutes * 60.
				int	nTTimeInSeconds = ( ( dnTmp1.nTime / 1000000 ) * 3600 ) +
					( ( ( dnTmp1.nTime / 10000 ) % 100 ) * 60 ) +
					( ( dnTmp1.nTime / 100 ) % 100 ) - nBeforeOpenSeconds;
				nTTimeInSeconds = SubRestTime( nTTimeInSeconds );
				// Rejected ticks bump the shared nWrongDataCount, and a log line is written only
				// while the counter is below 30 here or 50 in the other checks, so a bad feed logs
				// a bounded number of lines.
				if ( nTTimeInSeconds > ( nTotalMinutes * 60 ) )
				{	// 不可大於收盤時間
					nWrongDataCount++;
					if ( nWrongDataCount < 30 )
					{
						EventLogs.WriteErrorLog( "WaveControl 收到問題成交時間 1: " + dnTmp1.nTime + "\t" + dnTmp1.nPrice );
					}
					return;
				}
				if ( nTTimeInSeconds < 0 )
				{	// 不可小於開盤時間
					nWrongDataCount++;
					if ( nWrongDataCount < 50 )
					{
						EventLogs.WriteErrorLog( "WaveControl 收到問題成交時間 2: " + dnTmp1.nTime + "\t" + dnTmp1.nPrice );
					}
					return;
				}

				// Price is a little-endian 32-bit int; when the top bit of byte 8 is set, the
				// value comes out negative.
				dnTmp1.nPrice = ( ( bMessageFrame[ 8] & 0x000000FF) << 24 ) +
					( ( bMessageFrame[ 7] & 0x000000FF) << 16 ) +
					( ( bMessageFrame[ 6] & 0x000000FF) << 8 ) +
					( bMessageFrame[ 5] & 0x000000FF);

				// Debug mode logs each tick that gets this far, but it shares nWrongDataCount and
				// so uses up the same log allowance as real errors.
				if ( fDebugPrices )
				{
					dnTmp1.nQuantity = ( ( bMessageFrame[12] & 0x000000FF ) << 24 ) +
						( ( bMessageFrame[11] & 0x000000FF ) << 16 ) +
						( ( bMessageFrame[10] & 0x000000FF ) << 8 ) +
						( bMessageFrame[9] & 0x000000FF );
					nWrongDataCount++;
					if ( nWrongDataCount < 50 )
					{
						EventLogs.WriteErrorLog( "WaveControl 收到成交價=" + dnTmp1.nPrice + ", 單量=" + dnTmp1.nQuantity + ", 時間=" + dnTmp1.nTime );
					}
				}
				// A price at or below CommodityNullValue means no trade. The log names the stock
				// ID for stock boards and the key ID for others.
				if ( dnTmp1.nPrice <= CommodityNullValue )
				{	// 垃圾資料
					nWrongDataCount++;
					if ( nWrongDataCount < 50 )
					{
						string	sCode;
						if ( qbMain.CommodityType == QuotationBoard.enumCommodityType.STOCK )
							sCode = qbMain.ID;
						else
							sCode = qbMain.fKey.GetID();
						EventLogs.WriteErrorLog( "WaveControl 收到問題成交價: " + sCode + " : " + dnTmp1.nPrice + "\t" + dnTmp1.nTime );
					}
					return;
				}
				// Plausibility check for non-option instruments with a positive reference price.
				// Codes of four or more characters starting with '0' skip it, as does any
				// instrument whose nUpBound is more than five times nRefPrice in integer division.
				// The ratios are integer: with nRefPrice 1000, a price of 6000 (ratio 6) or 166
				// (1000/166 = 6) is dropped, while 5999 passes.
				if ( nRefPrice > 0 && bOption == 'N' && dnTmp1.nPrice > CommodityNullValue )
				{	// 股票, 成交價>昇跌停價 5 倍 或 昇跌停價>成交價 5 倍 為錯誤
					if ( szStockCode.Length < 4 || szStockCode[0] != '0' )
					{	// 權證取消此檢查
						if ( nRefPrice == 0 || ( nUpBound / nRefPrice ) <= 5 )
						{	// 跳過原始為 1 分的 ETF
							if ( nRefPrice != 0 && Math.Abs( dnTmp1.nPrice / nRefPrice ) > 5 )
							{
								nWrongDataCount++;
								if ( nWrongDataCount < 50 )
								{
									EventLogs.WriteErrorLog( "WaveControl 收到不合理成交價: " + dnTmp1.nPrice );
								}
								return;
							}
							else if ( Math.Abs( nRefPrice / dnTmp1.nPrice ) > 5 )
							{
								nWrongDataCount++;
								if ( nWrongDataCount < 50 )
								{
									EventLogs.WriteErrorLog( "WaveControl 收到不合理成交價: " + dnTmp1.nPrice );
								}
								return;
							}
						}
					}
				}

				// Quantity is read here from bytes 9–12 (debug mode may already have read it); a
				// negative value, meaning the top bit is set, drops the frame.
				dnTmp1.nQuantity = ( ( bMessageFrame[12] & 0x000000FF ) << 24 ) +
					( ( bMessageFrame[11] & 0x000000FF ) << 16 ) +
					( ( bMessageFrame[10] & 0x000000FF ) << 8 ) +
					( bMessageFrame[9] & 0x000000FF );
				if ( dnTmp1.nQuantity < 0 )
				{
					nWrongDataCount++;
					if ( nWrongDataCount < 50 )
					{
						EventLogs.WriteErrorLog( "WaveControl 收到不合理成交量: " + dnTmp1.nQuantity );
					}
					return;
				}
				dnTmp1.nBuyPrice = 0;
				dnTmp1.nBuyQuantity = 0;
				dnTmp1.nSellPrice = 0;
				dnTmp1.nSellQuantity = 0;
				// A frame of 29 bytes or more carries its own best bid price and quantity in bytes
				// 13–20 and best ask in bytes 21–28; otherwise the tick copies level 0 of the
				// current best-quote arrays.
				if ( bMessageFrame.Length >= 29 )
				{
					dnTmp1.nBuyPrice = ( ( bMessageFrame[16] & 0x000000FF ) << 24 ) +
						( ( bMessageFrame[15] & 0x000000FF ) << 16 ) +
						( ( bMessageFrame[14] & 0x000000FF ) << 8 ) +
						( bMessageFrame[13] & 0x000000FF );
					dnTmp1.nBuyQuantity = ( ( bMessageFrame[20] & 0x000000FF ) << 24 ) +
						( ( bMessageFrame[19] & 0x000000FF ) << 16 ) +
						( ( bMessageFrame[18] & 0x000000FF ) << 8 ) +
						( bMessageFrame[17] & 0x000000FF );
					dnTmp1.nSellPrice = ( ( bMessageFrame[24] & 0x000000FF ) << 24 ) +
						( ( bMessageFrame[23] & 0x000000FF ) << 16 ) +
						( ( bMessageFrame[22] & 0x000000FF ) << 8 ) +
						( bMessageFrame[21] & 0x000000FF );
					dnTmp1.nSellQuantity = ( ( bMessageFrame[28] & 0x000000FF ) << 24 ) +
						( ( bMessageFrame[27] & 0x000000FF ) << 16 ) +
						( ( bMessageFrame[26] & 0x000000FF ) << 8 ) +
						( bMessageFrame[25] & 0x000000FF );
				}
				else
				{
					dnTmp1.nBuyPrice = nBuyPriceBest[0];
					dnTmp1.nBuyQuantity = nBuyQtyBest[0];
					dnTmp1.nSellPrice = nSellPriceBest[0];
					dnTmp1.nSellQuantity = nSellQtyBest[0];
				}

				// nDealTime only moves forward here, so an out-of-order tick does not rewind it.
				// nDataTime and its split hour, minute, second and centisecond fields follow it,
				// and an hour of 24 or more is folded back for overnight sessions.
				if ( dnTmp1.nTime > nDealTime )
				{
					nDealTime = dnTmp1.nTime;
					dataTime = System.DateTime.Now;
				}
				if ( nDealTime > nDataTime )
				{
					nDataHour = nDealTime / 1000000;
					nDataMinute = nDealTime / 10000 % 100;
					nDataSecond = nDealTime / 100 % 100;
					nDataCentSec = nDealTime % 100;
					nDataTime = nDealTime;
					if ( nDataHour >= 24 )
					{	// 台指 後延
						nDataHour -= 24;
					}
					dataTime = System.DateTime.Now;
				}
				// dataTime is stamped on every frame that gets this far, whatever the branches
				// above did.
				dataTime = System.DateTime.Now;
				int		i, nTmp1;
				int		nIndexInsertAt = -1, nTTime;
				bool	fSameTimeInserted = false;
				ArrayList	alTmp;
				nTmp1 = 0;

				// Truncates the time to its minute bucket: 9053012 becomes 9050000, the key of the
				// bar this tick belongs to.
				nTmp1 = dnTmp1.nTime / 10000;
				nTmp1 = nTmp1 * 10000;
				nTTime = nTmp1;

				if ( fIndex )
				{	// 來自指數成交
					alTmp = alKLine2_indexList;
				}
				else
				{
					alTmp = alKLine2List;
				}
				DEAL_NODE	dnTmp3 = null;

				nIndexInsertAt = -1;
				fSameTimeInserted = false;
				// Bars are kept in ascending time order, so the backward scan stops at the first
				// bar that is not later than the bucket. A matching bar takes the tick price as
				// its close, adds the quantity and widens its high and low; otherwise
				// nIndexInsertAt records the earliest later bar seen.
				for ( i = alTmp.Count - 1; i >= 0; i-- )
				{	// 由末尾往前搜尋相同時間之插入位置
					DEAL_NODE dnTmp2 = null;
					dnTmp2 = (DEAL_NODE)alTmp[i];
					if ( dnTmp2.nTime == nTTime )
					{	// 相同時間, 累加到時間之同一筆
						dnTmp2.nPrice = dnTmp1.nPrice;
						dnTmp2.nQuantity += dnTmp1.nQuantity;

						if ( dnTmp2.nPrice >= dnTmp2.nHighPrice )
						{
							dnTmp2.nHighPrice = dnTmp2.nPrice;
						}
						if ( dnTmp2.nPrice <= dnTmp2.nLowPrice )
						{
							dnTmp2.nLowPrice = dnTmp2.nPrice;
						}
						dnTmp3 = dnTmp2;
						nIndexInsertAt = -1;
						fSameTimeInserted = true;
						break;
					}
					if ( dnTmp2.nTime < nTTime )
					{	// 小於此時間, 往前而無相同時間
						nIndexInsertAt = -1;
						fSameTimeInserted = false;
						break;
					}
					if ( dnTmp2.nTime > nTTime )
					{	// 時間晚, 做備用插入時間點
						nIndexInsertAt = i;
						fSameTimeInserted = false;
					}
				}
				// A new bar starts with open, high, low and close all equal to the tick price. If
				// every existing bar is later, nIndexInsertAt is 0 and the new bar goes first. An
				// empty list (i = -1 and no candidate) appends it; otherwise it goes right after
				// the earlier bar at i.
				if ( ! fSameTimeInserted )
				{	// 無相同時間, 插入備用之插入時間，或者至最前
					dnTmp3 = new DEAL_NODE ();
					dnTmp3.nTime = nTTime;
					dnTmp3.nPrice = dnTmp1.nPrice;
					dnTmp3.nOpenPrice = dnTmp3.nPrice;
					dnTmp3.nHighPrice = dnTmp3.nPrice;
					dnTmp3.nLowPrice = dnTmp3.nPrice;
					dnTmp3.nQuantity = dnTmp1.nQuantity;
					if ( nIndexInsertAt >= 0 )
					{
						alTmp.Insert( nIndexInsertAt, dnTmp3 );
					}
					else if ( i < 0 )	// 至最前
					{
						alTmp.Insert( alTmp.Count, dnTmp3 );
					}
					else
					{
						alTmp.Insert( i + 1, dnTmp3 );
					}
				}

				if ( ! fIndex )
				{	// 相同時間 和 相同價格及成交序號, 刪除不插入, Hold, 不太可能發生 相同時間, 不同價格
					// alDealList is ordered by time, then serial. An identical tick (same time,
					// serial, price and quantity) is removed, and because i is decremented before
					// the insert at i + 1, the new tick lands at the same index. Any other tick
					// goes after the last entry that is earlier, or has the same time and a serial
					// not above its own, or at index 0 when there is none.
					for ( i = alDealList.Count - 1; i >= 0; i-- )
					{	// 由末尾往前搜尋相同時間之插入位置, 同時更新開盤、收盤價格
						DEAL_NODE dnTmp2 = null;
						dnTmp2 = (DEAL_NODE)alDealList[i];
						if ( dnTmp2.nTime == dnTmp1.nTime && dnTmp2.bSerial == dnTmp1.bSerial &&
							dnTmp2.nPrice == dnTmp1.nPrice &&  dnTmp2.nQuantity == dnTmp1.nQuantity )
						{	// 相同時間 和 相同價格及成交序號, 刪除不插入, Hold, 不太可能發生 相同時間, 不同價格
							alDealList.RemoveAt( i );
							i--;
							break;
						}
						// 試撮成交已經在 StockGo 更新開盤價格
						if ( dnTmp2.nTime < dnTmp1.nTime || ( dnTmp2.nTime == dnTmp1.nTime && dnTmp2.bSerial <= dnTmp1.bSerial ) )
						{	// 小於此時間, 本筆成交為最新成交
							break;
						}
					}	// for ( i = alDealList.Count - 1; i >= 0; i-- )
					alDealList.Insert( i + 1, dnTmp1 );

					// Open price: the exchange value wins when it is set. Otherwise a valid tick
					// that landed first sets it. Otherwise, if the first entry has a null price,
					// the first valid price in the list is used; a valid first entry leaves
					// nOpenPrice as it was.
					if ( nExgOpenPrice != CommodityNullValue )
					{
						nOpenPrice = nExgOpenPrice;
					}
					else if ( ( i + 1 == 0 ) && ( dnTmp1.nPrice > CommodityNullValue ) )
					{	// 本筆有資料
						nOpenPrice = dnTmp1.nPrice;
					}
					else
					{	// 新成交為零, 尋找正確成交價
						DEAL_NODE dnTmp6 = (DEAL_NODE)alDealList[0];
						if ( dnTmp6.nPrice == CommodityNullValue )
						{
							for ( int ii = 1; ii < alDealList.Count; ii ++ )
							{	// 找到第一筆成交
								dnTmp6 = (DEAL_NODE)alDealList[ii];
								if ( dnTmp6.nPrice > CommodityNullValue )
								{
									nOpenPrice = dnTmp6.nPrice;
									break;
								}
							}
						}
					}

					// A valid tick that landed last sets nLastSingleVol, and sets nLastDeal only
					// while nClosePrice is null or zero. Otherwise, if the last entry is
					// null-priced, the newest valid entry supplies nLastDeal and nLastSingleVol; a
					// valid last entry leaves both unchanged.
					if ( ( i + 1 == alDealList.Count - 1 )  && ( dnTmp1.nPrice > CommodityNullValue ) )
					{	// 本筆有資料
						if ( nClosePrice == CommodityNullValue || nClosePrice == 0 )
						{
							nLastDeal = dnTmp1.nPrice;
						}
						nLastSingleVol = dnTmp1.nQuantity;
					}
					else
					{	// 新成交為零, 尋找正確成交價, 要重新尋找, i 不一定是最後，也可能是為了防止相同時間插入 前面插入
						DEAL_NODE dnTmp7 = (DEAL_NODE)alDealList[alDealList.Count - 1];
						if ( dnTmp7.nPrice == CommodityNullValue )
						{
							for ( int ii = alDealList.Count - 2; ii >= 0; ii -- )
							{	// 找到第一筆成交
								dnTmp7 = (DEAL_NODE)alDealList[ii];
								if ( dnTmp7.nPrice > CommodityNullValue )
								{
									nLastDeal = dnTmp7.nPrice;
									nLastSingleVol = dnTmp7.nQuantity;
									break;
								}
							}
						}
					}

					// From here on dnTmp1 is the minute bar. High and low therefore use its close,
					// which is this tick's price, while the volume figures and the price ladder
					// use the bar's accumulated quantity.
					dnTmp1 = dnTmp3;
					if ( nHighPrice < dnTmp1.nPrice )
					{	// 重新設定最高價及最低價
						nHighPrice = dnTmp1.nPrice;
					}
					// nLowPrice is only lowered to a valid price, and a null nLowPrice is replaced
					// by the first valid one.
					if ( nLowPrice > dnTmp1.nPrice || nLowPrice == CommodityNullValue )
					{	// 重新設定最高價及最低價
						if ( dnTmp1.nPrice > CommodityNullValue )
						{
							nLowPrice = dnTmp1.nPrice;
						}
					}
					if ( nMaxSingleVol < dnTmp1.nQuantity )
					{
						nMaxSingleVol = dnTmp1.nQuantity;
					}
					// With five or more bars, nMinSingleVol becomes a third of the mean positive
					// bar volume, taken from index 2 up to index SECOND_TO_RETRY − 1 or the last
					// bar, whichever comes first. Example: bars 2–4 holding 300, 0 and 600 give
					// 900 / 2 / 3 = 150. With fewer bars it falls back to the smallest positive
					// bar quantity.
					if ( alKLine2List.Count >= 5 )
					{
						int		fTmp2;
						int		nHitTimes;
						nHitTimes = 0;
						fTmp2 = 0;
						for ( i = 2; i < SECOND_TO_RETRY; i++ )
						{	// for 判斷單量均值只依照最開始 5 分鐘成交張數之均值
							DEAL_NODE	dnTmp4;
							dnTmp4 = (DEAL_NODE)alKLine2List[ i ];
							if ( dnTmp4.nQuantity > 0 )
							{	// 要計算過去五分鐘成交張數
								fTmp2 += dnTmp4.nQuantity;
								nHitTimes++;
							}
							if ( i == alKLine2List.Count - 1 )
							{
								break;
							}
						}
						if ( nHitTimes > 0 )
						{
							nMinSingleVol = fTmp2 / nHitTimes / 3;	// 除以 3 是避免特殊狀況
						}
					}
					else if ( nMinSingleVol > dnTmp1.nQuantity || nMinSingleVol == 0 )
					{	// 重新設定最低單量
						if ( dnTmp1.nQuantity > 0 )
						{
							nMinSingleVol = dnTmp1.nQuantity;
						}
					}

					// 列入成交價格
					for ( i = 0; i < alPriceList.Count; i++ )
					{
						PRICE_NODE pnTmp1;
						pnTmp1 = (PRICE_NODE)alPriceList[ i ];
						// alPriceList stays sorted by ascending price. An equal price adds the
						// volume to that node, and the first higher price gets a new node inserted
						// before it.
						if ( pnTmp1.nPrice == dnTmp1.nPrice )
						{	// 相同價格, 累加, 本不會發生, 因 Lvl2::GotDeal() 已經累加
							pnTmp1.nVolume += dnTmp1.nQuantity;
							break;
						}
						else if ( pnTmp1.nPrice > dnTmp1.nPrice )
						{	// 插入內容
							PRICE_NODE pnTmp2 = new PRICE_NODE();
							pnTmp2.nPrice = dnTmp1.nPrice;
							pnTmp2.nVolume = dnTmp1.nQuantity;
							alPriceList.Insert( i, pnTmp2 );
							break;
						}
					}
					// i equals Count only when the loop ran out without a match or an insert,
					// which includes an empty list, so the price is appended at the end.
					if ( i == alPriceList.Count )
					{	// 至列尾
						PRICE_NODE pnTmp1 = new PRICE_NODE();
						pnTmp1.nPrice = dnTmp1.nPrice;
						pnTmp1.nVolume = dnTmp1.nQuantity;
						alPriceList.Insert( i, pnTmp1 );
					}
				}	// if ( ! fIndex )
				else
				{	// 指數
					// Index ticks are keyed by time alone. A tick with the same time replaces the
					// old entry in place, since i is decremented before the insert at i + 1; any
					// other tick goes after the last earlier entry.
					for ( i = alIndexList.Count - 1; i >= 0; i-- )
					{	// 由末尾往前搜尋相同時間之插入位置
						DEAL_NODE dnTmp2 = null;
						dnTmp2 = (DEAL_NODE)alIndexList[ i ];
						if ( dnTmp2.nTime == dnTmp1.nTime )
						{	// 相同時間, 刪除不插入, Hold, 不太可能發生
							alIndexList.RemoveAt( i );
							i--;
							break;
						}
						if ( dnTmp2.nTime < dnTmp1.nTime )
						{	// 小於此時間
							break;
						}
					}
					alIndexList.Insert( i + 1, dnTmp1 );

					// For exchange ID "TIM", nLastIndex follows only a tick that landed last;
					// every other exchange takes each tick's price.
					if ( ( ! szExchangeID.Equals( "TIM" ) ) || ( i + 1 == alIndexList.Count -1 ) )
						nLastIndex = dnTmp1.nPrice;

					// With a settlement month, nSpotHigh and nSpotLow track the extremes, and both
					// are reset when the list holds a single entry.
					if ( nSettlementMonth > 0 )
					{
						if ( alIndexList.Count == 1 )
						{	// 指數期貨首筆設為最高價
							nSpotHigh = dnTmp1.nPrice;
						}
						else if ( nSpotHigh < dnTmp1.nPrice )
						{	// 重新設定最高價
							nSpotHigh = dnTmp1.nPrice;
						}
						if ( alIndexList.Count == 1 )
						{	// 指數期貨首筆設為最低價
							nSpotLow = dnTmp1.nPrice;
						}
						else if ( nSpotLow > dnTmp1.nPrice )
						{	// 重新設定最低價
							nSpotLow = dnTmp1.nPrice;
						}
					}
					// 海外期貨指數忽略指數成交，因其為推演式。2009/01/12
					// 台股、台指、櫃檯一樣
					if ( ( nSettlementMonth == 0 && !fTaiwanStock ) || fTaiwanIndex || fTaiwanSort )
					{	// 指數
						// Here an exchange open counts when it is non-zero. Otherwise the open
						// comes from the first stored tick if it is later than nIndexOpenTime; if
						// the first tick is at or before nIndexOpenTime, the second tick's price
						// is used.
						if ( nExgOpenPrice != 0 )
						{
							nOpenPrice = nExgOpenPrice;
						}
						else if ( alIndexList.Count == 1 )
						{	// 本筆有資料
							if ( dnTmp1.nTime > nIndexOpenTime )
							{
								nOpenPrice = dnTmp1.nPrice;
							}
						}
						else if ( alIndexList.Count >= 2 )
						{
							DEAL_NODE dnTmp6 = (DEAL_NODE)alIndexList[ 0 ];
							if ( dnTmp6.nTime > nIndexOpenTime )
							{
								nOpenPrice = dnTmp6.nPrice;
							}
							else
							{	// 製作昨收價
								dnTmp6 = (DEAL_NODE)alIndexList[ 1 ];
								nOpenPrice = dnTmp6.nPrice;
							}
						}
						// Only a tick that landed at the end updates the last deal and its volume.
						if ( i + 1 == alIndexList.Count - 1 )
						{	// 本筆有資料
							nLastDeal = dnTmp1.nPrice;
							nLastSingleVol = dnTmp1.nQuantity;
						}
						// High and low skip the tick stamped at the open HHMM0000 on Taiwan index
						// or sort boards, and for "TIM" they count only ticks at or after 9005900.
						if ( dnTmp1.nTime != nOpenHour * 1000000 + nOpenMinute * 10000 || ( ( ! fTaiwanIndex ) && ( ! fTaiwanSort ) ) )
						{
							// 開盤時間上面已經吃此筆資料
							if ( ( ! szExchangeID.Equals( "TIM" ) ) || dnTmp1.nTime >= 9005900 )
							{
								if ( nHighPrice < dnTmp1.nPrice )
								{	// 重新設定最高價及最低價
									nHighPrice = dnTmp1.nPrice;
								}
								if ( nLowPrice > dnTmp1.nPrice || nLowPrice == CommodityNullValue )
								{	// 重新設定最高價及最低價
									nLowPrice = dnTmp1.nPrice;
								}
							}
						}
						if ( nMaxSingleVol < dnTmp1.nQuantity )
						{
							nMaxSingleVol = dnTmp1.nQuantity;
						}

						// With five or more ticks, nMinSingleVol is the sum of the quantities at
						// indexes 2–4, divided by 3 and by 3 again: 300, 600 and 900 give 1800 / 3
						// / 3 = 200.
						if ( alIndexList.Count >= 5 )
						{
							DEAL_NODE dnTmp4, dnTmp5, dnTmp6;
							dnTmp4 = (DEAL_NODE)alIndexList[ 2 ];
							dnTmp5 = (DEAL_NODE)alIndexList[ 3 ];
							dnTmp6 = (DEAL_NODE)alIndexList[ 4 ];
							nMinSingleVol = dnTmp4.nQuantity + dnTmp5.nQuantity + dnTmp6.nQuantity;
							nMinSingleVol = ( nMinSingleVol / 3 ) / 3;	// 除以 3 是怕戲劇化
						}
						else if ( nMinSingleVol > dnTmp1.nQuantity || nMinSingleVol == 0 )
						{	// 重新設定最低單量
							if ( dnTmp1.nQuantity > 0 )
							{
								nMinSingleVol = dnTmp1.nQuantity;
							}
						}
					}
				}

				// Without exchange price limits, the bounds are estimated. The method starts from
				// the session high and low, falls back to the exchange high and low, and then
				// falls back to the five best bid and ask levels.
				if ( ! fWithBound )
				{	// 處理漲跌停
					int		nTmpUpBound;
					int		nTmpDownBound;

					nTmpUpBound = nHighPrice;
					nTmpDownBound = nLowPrice;
					if ( nTmpUpBound == CommodityNullValue )
					{
						nTmpUpBound = nExgHighPrice;
					}
					if ( nTmpDownBound == CommodityNullValue )
					{
						nTmpDownBound = nExgLowPrice;
					}
					if ( nTmpUpBound == CommodityNullValue )
					{
						// Runs only while the upper bound is still null, and keeps the largest
						// non-null quote above the current value.
						for ( i = 0; i < 5; i++ )
						{
							if ( nTmpUpBound < nBuyPriceBest[ i ] && nBuyPriceBest[ i ] != CommodityNullValue )
							{
								nTmpUpBound = nBuyPriceBest[ i ];
							}
							if ( nTmpUpBound < nSellPriceBest[ i ] && nSellPriceBest[ i ] != CommodityNullValue )
							{
								nTmpUpBound = nSellPriceBest[ i ];
							}
						}
					}
					if ( nTmpDownBound == CommodityNullValue )
					{
						for ( i = 0; i < 5; i++ )
						{
							// The first non-null quote replaces the null start, and after that a
							// smaller quote replaces it.
							if ( nTmpDownBound > nBuyPriceBest[ i ] ||
								( nTmpDownBound == CommodityNullValue && nBuyPriceBest[ i ] != CommodityNullValue ) )
							{
								nTmpDownBound = nBuyPriceBest[ i ];
							}
							if ( nTmpDownBound > nSellPriceBest[ i ] ||
								( nTmpDownBound == CommodityNullValue && nSellPriceBest[ i ] != CommodityNullValue ) )
							{
								nTmpDownBound = nSellPriceBest[ i ];
							}
						}
					}
					double rTmpUpBnd;
					double rTmpDwnBnd;

					// The ratios measure the move from nRefPrice up to the high side and down to
					// the low side. A zero reference gives 50 and a null bound gives 0. Example:
					// ref 1000, high 1040 and low 980 give 0.04 and 0.02.
					if ( nRefPrice != 0 )
					{
						rTmpUpBnd = ( (double)nTmpUpBound ) / ( (double)nRefPrice ) - 1.0f;
					}
					else
					{
						rTmpUpBnd = 50.0f;
					}
					if ( nRefPrice != 0 )
					{
						rTmpDwnBnd = 1.0f - ( (double)nTmpDownBound ) / ( (double)nRefPrice );
					}
					else
					{
						rTmpDwnBnd = 50.0f;
					}
					if ( nTmpUpBound == CommodityNullValue )
					{
						rTmpUpBnd = 0;
					}
					if ( nTmpDownBound == CommodityNullValue )
					{
						rTmpDwnBnd = 0;
					}
					// On Taiwan index or sort boards, any up ratio under 0.018 is set to 0.017
					// (0.005 becomes 0.017), so the bounds below sit at least about 2.55% from the
					// reference.
					if ( fTaiwanIndex || fTaiwanSort )
					{
						// 台股大盤指數不會有 1.8% 漲跌限制
						if ( rTmpUpBnd < 0.018 )
						{
							rTmpUpBnd = 0.017;
						}
					}
					// Bounds are symmetric around nRefPrice at 1.5 times the larger ratio, pushed
					// outward by ±0.5 before truncation. With the ratios above, 1000 × 1.06 + 0.5
					// gives nUpBound 1060, and 1000 × 0.94 − 0.5 gives nDownBound 939. When both
					// ratios are zero, the last branch gives nRefPrice and nRefPrice − 1.
					if ( nRefPrice > 0 )
					{	// 設定以兩者大
						if ( ( rTmpUpBnd >= rTmpDwnBnd ) && ( rTmpUpBnd != 0 || rTmpDwnBnd != 0 ) )
						{
							nUpBound = (int)( ( (double)nRefPrice ) * ( 1 + rTmpUpBnd * 1.5 ) + 0.5 );
							nDownBound = (int)( ( (double)nRefPrice ) * ( 1 - rTmpUpBnd * 1.5 ) - 0.5 );
						}
						else if ( ( rTmpUpBnd < rTmpDwnBnd ) && ( rTmpUpBnd != 0 || rTmpDwnBnd != 0 ) )
						{
							nUpBound = (int)( ( (double)nRefPrice ) * ( 1 + rTmpDwnBnd * 1.5 ) + 0.5 );
							nDownBound = (int)( ( (double)nRefPrice ) * ( 1 - rTmpDwnBnd * 1.5 ) - 0.5 );
						}
						else
						{
							nUpBound = (int)( ( (double)nRefPrice ) * ( 1 + rTmpUpBnd * 1.5 ) + 0.5 );
							nDownBound = (int)( ( (double)nRefPrice ) * ( 1 - rTmpDwnBnd * 1.5 ) - 0.5 );
						}
					}
					else
					{	// 參考價為零
						// Without a positive reference the raw estimates are used, and a null
						// estimate leaves the old bound as it was.
						if ( nTmpUpBound != CommodityNullValue )
						{
							nUpBound = nTmpUpBound;
						}
						if ( nTmpDownBound != CommodityNullValue )
						{
							nDownBound = nTmpDownBound;
						}
					}
				}
			}
			catch ( Exception ee )
			{
				// Any exception, such as an index past the frame or past a list, is logged and
				// ends the call; changes already made stay.
				EventLogs.WriteLine( " GotKLine() : " + ee.ToString() );
			}
		}	// GotKLine()

		/// <summary>
		/// Parses a ready-made minute bar. Bytes 2–3 hold hour and minute, followed by
		/// little-endian 32-bit open (4–7), high (8–11), low (12–15), close (16–19) and volume
		/// (24–27); bytes 20–23 are not read. The bar goes into alKLine2List or alKLine2_indexList
		/// but not into the tick or price lists, and the session figures and the bound estimate are
		/// updated from its close and volume as in GotKLine.
		/// </summary>
		private void GotKLine2( byte [] bMessageFrame )
		{
			DEAL_NODE	dnTmp1 = new DEAL_NODE();
			bool		fIndex = false;

			int		i;
			int		nIndexInsertAt = -1;
			short	s1 = 0, s2 = 0;
			int		oo = 0;
			int		h = 0, l = 0;

			try
			{
				// 28 bytes are needed to reach the volume at bytes 24–27.
				if ( bMessageFrame.Length < 28 )
				{
					return;
				}
				if ( bMessageFrame[1] == bRequestID )
				{
				}
				else if ( bMessageFrame[1] == ( bRequestID ^ 0x66 ) )
				{	// 個股也可以收到指數
					if ( qbMain.CommodityType == QuotationBoard.enumCommodityType.INDEX )
						return;
					fIndex = true;
				}
				else
				{
					return;
				}
				if ( ( nSettlementMonth == 0 ) && ( ! fTaiwanStock ) && ( ! fTaiwanIndex ) && ( ! fTaiwanSort ) )
				{	// 歷史資料、海外期貨指數
					fIndex = true;
				}
				// Seconds are not carried, so only hour and minute are range-checked.
				if ( ( bMessageFrame[2] > 24 ) ||
					( bMessageFrame[2] < 0 ) )
				{
					return;
				}
				if ( ( bMessageFrame[3] > 59 ) ||
					( bMessageFrame[3] < 0 ) )
				{
					return;
				}
				s1 = (short)(bMessageFrame[2 ] & 0x000000FF);
				s2 = (short)(bMessageFrame[3 ] & 0x000000FF);
				oo = ( ( bMessageFrame[ 7] & 0x000000FF ) << 24 ) +
					( ( bMessageFrame[ 6] & 0x000000FF ) << 16 ) +
					( ( bMessageFrame[ 5] & 0x000000FF ) << 8 ) +
					( bMessageFrame[ 4] & 0x000000FF );
				h = ( ( bMessageFrame[ 11] & 0x000000FF ) << 24 ) +
					( ( bMessageFrame[ 10] & 0x000000FF ) << 16 ) +
					( ( bMessageFrame[ 9] & 0x000000FF ) << 8 ) +
					( bMessageFrame[ 8] & 0x000000FF );
				l = ( ( bMessageFrame[ 15] & 0x000000FF ) << 24 ) +
					( ( bMessageFrame[ 14] & 0x000000FF ) << 16 ) +
					( ( bMessageFrame[ 13] & 0x000000FF ) << 8 ) +
					( bMessageFrame[ 12] & 0x000000FF );
				int nDealPrice = ( ( bMessageFrame[ 19] & 0x000000FF ) << 24 ) +
					( ( bMessageFrame[ 18] & 0x000000FF ) << 16 ) +
					( ( bMessageFrame[ 17] & 0x000000FF ) << 8 ) +
					( bMessageFrame[ 16] & 0x000000FF );
				int 	nTmp2 = ( ( bMessageFrame[ 27] & 0x000000FF ) << 24 ) +
					( ( bMessageFrame[ 26] & 0x000000FF ) << 16 ) +
					( ( bMessageFrame[ 25] & 0x000000FF ) << 8 ) +
					( bMessageFrame[ 24] & 0x000000FF );
				// The bar key is HHMM0000, the same minute bucket GotKLine builds, so both methods
				// address the same bars; 9:05 gives 9050000.
				dnTmp1.nTime = s1 * 1000000 + s2 * 10000;
				if ( ( nOpenHour >= nCloseHour ) &&
					( dnTmp1.nTime < ( nOpenHour * 1000000 + nOpenMinute * 10000 ) ) )
				{	// 日出而作，日落而息，日落以前
					dnTmp1.nTime += 24000000;
				}
				if ( ( dnTmp1.nTime / 100 == nOpenHour * 10000 + nOpenMinute * 100 ) ||
					( dnTmp1.nTime / 100 == 0 ) )
				{	// 台灣開盤時, 不會發生在前一日之盤後, 丟棄開盤時間為 0 的成交
					if ( fTaiwanIndex || fTaiwanSort )
					{
						return;
					}
				}
				// Same offset as in GotKLine, without the seconds term.
				int	nTTimeInSeconds = ( ( dnTmp1.nTime / 1000000 ) * 3600 ) +
					( ( ( dnTmp1.nTime / 10000 ) % 100 ) * 60 ) -
					nBeforeOpenSeconds;
				nTTimeInSeconds = SubRestTime( nTTimeInSeconds );
				if ( nTTimeInSeconds > ( nTotalMinutes * 60 ) )
				{	// 不可大於收盤時間
					nWrongDataCount++;
					if ( nWrongDataCount < 30 )
					{
						EventLogs.WriteErrorLog( "QuoteWave Kline2 收到問題成交時間 3: " + dnTmp1.nTime + "\t" + dnTmp1.nPrice );
					}
					return;
				}
				if ( nTTimeInSeconds < 0 )
				{	// 不可小於開盤時間
					nWrongDataCount++;
					if ( nWrongDataCount < 50 )
					{
						EventLogs.WriteErrorLog( "QuoteWave Kline2 收到問題成交時間 4: " + dnTmp1.nTime + "\t" + dnTmp1.nPrice );
					}
					return;
				}

				dnTmp1.nPrice = nDealPrice;
				dnTmp1.nQuantity = nTmp2;
				if ( fDebugPrices )
				{
					nWrongDataCount++;
					if ( nWrongDataCount < 50 )
					{
						EventLogs.WriteErrorLog( "QuoteWave Kline2 收到成交價=" + dnTmp1.nPrice + ", 單量=" + dnTmp1.nQuantity + ", 時間=" + dnTmp1.nTime );
					}
				}

				if ( dnTmp1.nPrice <= CommodityNullValue )
				{	// 垃圾資料
					nWrongDataCount++;
					if ( nWrongDataCount < 50 )
					{
						string	sCode;
						if ( qbMain.CommodityType == QuotationBoard.enumCommodityType.STOCK )
							sCode = qbMain.ID;
						else
							sCode = qbMain.fKey.GetID();
						EventLogs.WriteErrorLog( "QuoteWave Kline2 收到問題成交價: " + sCode + " : " + dnTmp1.nPrice + "\t" + dnTmp1.nTime );
					}
					return;
				}
				// Same integer-ratio plausibility check as in GotKLine.
				if ( nRefPrice > 0 && bOption == 'N' && dnTmp1.nPrice > CommodityNullValue )
				{	// 股票, 成交價>昇跌停價 5 倍 或 昇跌停價>成交價 5 倍 為錯誤
					if ( szStockCode.Length < 4 || szStockCode[0] != '0' )
					{	// 權證取消此檢查
						if ( nRefPrice == 0 || ( nUpBound / nRefPrice ) <= 5 )
						{
							if ( nRefPrice != 0 && Math.Abs( dnTmp1.nPrice / nRefPrice ) > 5 )
							{
								nWrongDataCount++;
								if ( nWrongDataCount < 50 )
								{
									EventLogs.WriteErrorLog( "QuoteWave Kline2 收到不合理成交價: " + dnTmp1.nPrice );
								}
								return;
							}
							else if ( Math.Abs( nRefPrice / dnTmp1.nPrice ) > 5 )
							{
								nWrongDataCount++;
								if ( nWrongDataCount < 50 )
								{
									EventLogs.WriteErrorLog( "QuoteWave Kline2 收到不合理成交價: " + dnTmp1.nPrice );
								}
								return;
							}
						}
					}
				}
				if ( dnTmp1.nQuantity < 0 )
				{
					nWrongDataCount++;
					if ( nWrongDataCount < 50 )
					{
						EventLogs.WriteErrorLog( "QuoteWave Kline2 收到不合理成交量: " + dnTmp1.nQuantity );
					}
					return;
				}
				dnTmp1.nBuyPrice = 0;
				dnTmp1.nBuyQuantity = 0;

				dnTmp1.nSellPrice = 0;
				dnTmp1.nSellQuantity = 0;
		
				// The frame's open, high and low go onto the bar as given, and nPrice holds the
				// close.
				dnTmp1.nOpenPrice = oo;
				dnTmp1.nHighPrice = h;
				dnTmp1.nLowPrice = l;
				dataTime = System.DateTime.Now;

				ArrayList alKLine2Holder = null;
				if ( fIndex )
				{
					alKLine2Holder = alKLine2_indexList;
				}
				else
				{
					alKLine2Holder = alKLine2List;
				}
				nIndexInsertAt = -1;
				// Unlike GotKLine, a bar with the same minute is replaced whole rather than
				// merged. Reaching an earlier bar inserts the new one right after it, inside the
				// loop.
				for ( i = alKLine2Holder.Count - 1; i >= 0; i-- )
				{
					DEAL_NODE dnTmp2 = null;
					dnTmp2 = (DEAL_NODE)alKLine2Holder[ i ];
					if ( dnTmp2.nTime == dnTmp1.nTime )
					{
						nIndexInsertAt = -1;
						alKLine2Holder[ i ] = dnTmp1;
						break;
					}
					else if ( dnTmp2.nTime < dnTmp1.nTime )
					{	// 小於此時間
						nIndexInsertAt = -1;
						alKLine2Holder.Insert( i + 1, dnTmp1 );
						break;
					}
					else if ( dnTmp2.nTime > dnTmp1.nTime )
					{	// 做備用指出
						nIndexInsertAt = i;
					}
				}
				// After the loop, a candidate means every bar was later, so this bar goes at index
				// 0; i < 0 with no candidate means the list was empty.
				if ( nIndexInsertAt >= 0 )
				{
					alKLine2Holder.Insert( nIndexInsertAt, dnTmp1 );
				}
				else if ( i < 0 )	// 至最前
				{
					alKLine2Holder.Insert( alKLine2Holder.Count, dnTmp1 );
				}
				// 試撮成交已經在 StockGo 更新開盤價格, 現在是 Kline 2
				if ( nExgOpenPrice != CommodityNullValue )
				{
					nOpenPrice = nExgOpenPrice;
				}
				else if ( ( alKLine2Holder.Count == 1 ) && ( dnTmp1.nPrice > CommodityNullValue ) )
				{	// 本筆有資料
					// Without an exchange open, the first bar of an empty list supplies the open
					// from its own open field.
					nOpenPrice = oo;
				}

				// The first clause holds when the bar was inserted just after i as the new last
				// entry, and the second when it replaced the last entry. The bar then sets
				// nLastSingleVol, and sets nLastDeal only while nClosePrice is null or zero.
				if ( ( ( i + 1 == alKLine2Holder.Count - 1 ) || ( i == alKLine2Holder.Count - 1 ) )  && ( dnTmp1.nPrice > CommodityNullValue ) )
				{	// 本筆有資料
					if ( nClosePrice == CommodityNullValue || nClosePrice == 0 )
					{
						nLastDeal = dnTmp1.nPrice;
					}
					nLastSingleVol = dnTmp1.nQuantity;
				}
				else
				{	// 新成交為零, 尋找正確成交價
					// Otherwise a null-priced last bar is skipped, moving back to the newest valid
					// close.
					DEAL_NODE dnTmp7 = (DEAL_NODE)alKLine2Holder[ alKLine2Holder.Count - 1 ];
					if ( dnTmp7.nPrice == CommodityNullValue )
					{
						for ( int iii = alKLine2Holder.Count - 2; iii >= 0; iii -- )
						{	// 找到第一筆成交
							dnTmp7 = (DEAL_NODE)alKLine2Holder[ iii ];
							if ( dnTmp7.nPrice > CommodityNullValue )
							{
								nLastDeal = dnTmp7.nPrice;
								nLastSingleVol = dnTmp7.nQuantity;
								break;
							}
						}
					}
				}

				// Session high and low follow the bar's close, not its own high and low fields.
				if ( nHighPrice < dnTmp1.nPrice )
				{	// 重新設定最高價及最低價
					nHighPrice = dnTmp1.nPrice;
				}
				if ( nLowPrice > dnTmp1.nPrice || nLowPrice == CommodityNullValue )
				{	// 重新設定最高價及最低價
					if ( dnTmp1.nPrice > CommodityNullValue )
					{
						nLowPrice = dnTmp1.nPrice;
					}
				}

				if ( nMaxSingleVol < dnTmp1.nQuantity )
				{
					nMaxSingleVol = dnTmp1.nQuantity;
				}
				// Here nMinSingleVol is simply the smallest positive bar volume; the averaging
				// rule from GotKLine is not applied.
				if ( ( nMinSingleVol > dnTmp1.nQuantity ) || ( nMinSingleVol == 0 ) )
				{
					if ( dnTmp1.nQuantity > 0 )
					{
						nMinSingleVol = dnTmp1.nQuantity;
					}
				}

				// Same bound estimate as in GotKLine, using the session values just updated above.
				if ( ! fWithBound )
				{	// 處理漲跌停
					int		nTmpUpBound2;
					int		nTmpDownBound2;
					double rTmpUpBnd2;
					double rTmpDwnBnd2;

					nTmpUpBound2 = nHighPrice;
					nTmpDownBound2 = nLowPrice;
					if ( nTmpUpBound2 == CommodityNullValue )
					{
						nTmpUpBound2 = nExgHighPrice;
					}
					if ( nTmpDownBound2 == CommodityNullValue )
					{
						nTmpDownBound2 = nExgLowPrice;
					}
					if ( nTmpUpBound2 == CommodityNullValue )
					{
						for ( i = 0; i < 5; i++ )
						{
							if ( nTmpUpBound2 < nBuyPriceBest[ i ] && nBuyPriceBest[ i ] != CommodityNullValue )
							{
								nTmpUpBound2 = nBuyPriceBest[ i ];
							}
							if ( nTmpUpBound2 < nSellPriceBest[ i ] && nSellPriceBest[ i ] != CommodityNullValue )
							{
								nTmpUpBound2 = nSellPriceBest[ i ];
							}
						}
					}
					if ( nTmpDownBound2 == CommodityNullValue )
					{
						for ( i = 0; i < 5; i++ )
						{
							if ( nTmpDownBound2 > nBuyPriceBest[ i ] ||
								( nTmpDownBound2 == CommodityNullValue && nBuyPriceBest[ i ] != CommodityNullValue ) )
							{
								nTmpDownBound2 = nBuyPriceBest[ i ];
							}
							if ( nTmpDownBound2 > nSellPriceBest[ i ] ||
								( nTmpDownBound2 == CommodityNullValue && nSellPriceBest[ i ] != CommodityNullValue ) )
							{
								nTmpDownBound2 = nSellPriceBest[ i ];
							}
						}
					}

					if ( nRefPrice != 0 )
					{
						rTmpUpBnd2 = ( (double)nTmpUpBound2 ) / (double)nRefPrice - 1.0f;
					}
					else
					{
						rTmpUpBnd2 = 50.0f;
					}
					if ( nRefPrice != 0 )
					{
						rTmpDwnBnd2 = 1.0f - ( (double)nTmpDownBound2 ) / ( (double)nRefPrice );
					}
					else
					{
						rTmpDwnBnd2 = 50.0f;
					}
					if ( nTmpUpBound2 == CommodityNullValue )
					{
						rTmpUpBnd2 = 0;
					}
					if ( nTmpDownBound2 == CommodityNullValue )
					{
						rTmpDwnBnd2 = 0;
					}
					if ( fTaiwanIndex || fTaiwanSort )
					{
						// 台股大盤指數不會有 1.8% 漲跌限制
						if ( rTmpUpBnd2 < 0.018 )
						{
							rTmpUpBnd2 = 0.017;
						}
					}
					if ( nRefPrice > 0 )
					{	// 設定以兩者大
						if ( ( rTmpUpBnd2 >= rTmpDwnBnd2 ) && ( rTmpUpBnd2 != 0 || rTmpDwnBnd2 != 0 ) )
						{
							nUpBound = (int)( ( (double)nRefPrice ) * ( 1 + rTmpUpBnd2 * 1.5 ) + 0.5 );
							nDownBound = (int)( ( (double)nRefPrice ) * ( 1 - rTmpUpBnd2 * 1.5 ) - 0.5 );
						}
						else if ( ( rTmpUpBnd2 < rTmpDwnBnd2 ) && ( rTmpUpBnd2 != 0 || rTmpDwnBnd2 != 0 ) )
						{
							nUpBound = (int)( ( (double)nRefPrice ) * ( 1 + rTmpDwnBnd2 * 1.5 ) + 0.5 );
							nDownBound = (int)( ( (double)nRefPrice ) * ( 1 - rTmpDwnBnd2 * 1.5 ) - 0.5 );
						}
						else
						{
							nUpBound = (int)( ( (double)nRefPrice ) * ( 1 + rTmpUpBnd2 * 1.5 ) + 0.5 );
							nDownBound = (int)( ( (double)nRefPrice ) * ( 1 - rTmpDwnBnd2 * 1.5 ) - 0.5 );
						}
					}
					else
					{	// 參考價為零
						if ( nTmpUpBound2 != CommodityNullValue )
						{
							nUpBound = nTmpUpBound2;
						}
						if ( nTmpDownBound2 != CommodityNullValue )
						{
							nDownBound = nTmpDownBound2;
						}
					}
				}
			}
			catch ( Exception ee )
			{
				// Errors end the call as in GotKLine, and changes already made stay.
				EventLogs.WriteLine( " GotKLine2() : " + ee.ToString() );
			}
		}	// GotKLine2()
	}
}
