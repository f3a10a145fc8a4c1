/*
 * Decodes a binary futures quote into a QuotationBoard and then relates that board to a
 * per-commodity head board. DeCodeMessage reads little-endian four-byte integers at fixed offsets
 * and keeps prices as raw unscaled numbers. RelationHead must then be called once to copy
 * reference fields from the head, divide prices by 10^FixPoint, and update the head's running
 * limits, highs and lows. The head is shared, mutable state: each call can raise its limits and
 * extremes for later ticks.
 */
using System;
using Jalnotec.Stocks;

namespace Jalnotec.Messages
{
	/// <summary>
	/// TaiwanFutureData 的摘要描述。
	/// </summary>
	public class TaiwanFutureData
	{
		public const byte MsgID = 246;

		public byte Hour;
		public byte Minute;
		public byte Second;
		public float Price;//目前成交價
		public int Quantity;//目前成交量
		public int TotalQuantity;//累積成交量
		public float Buy;//買價
		public float Sell;//賣價
		public int BuyQuantity;//買量
		public int SellQuantity;//賣量
		/// <summary>
		/// Only stored by the byte-array constructor; DeCodeMessage takes its own array.
		/// </summary>
		public byte[] RawData = null;

		public FutureKey fKey = new FutureKey();
		public TaiwanFutureData()
		{
		}
		public TaiwanFutureData(byte[] data)
		{
			RawData = data;
		}


		//長度53
		public QuotationBoard DeCodeMessage(byte[] data)
		{
			QuotationBoard aQuotationBoard = new QuotationBoard();

            // Bytes 1 to 22 are the futures key; its last four bytes (19 to 22) are decoded again
            // below as the strike price.
            byte[] bufferKey = new byte[22];
			Array.Copy(data,1,bufferKey,0,bufferKey.Length);
			aQuotationBoard.AddFutureKey(bufferKey);

			aQuotationBoard.StrikePrice = DWORDtoFloat(data[19],data[20],data[21],data[22]);
			aQuotationBoard.ProcessTime = DWORDtoTime(data[23],data[24],data[25]);
			// Raw integer price; RelationHead divides it by 10^FixPoint, so raw 1234500 with
			// FixPoint 2 becomes 12345.
			aQuotationBoard.FillPrice = DWORDtoFloat(data[26],data[27],data[28],data[29]);

			aQuotationBoard.UnitQuantity = DWORDtoStr(data[30],data[31],data[32],data[33]);
			if(aQuotationBoard.UnitQuantity == "0")
			{
                if (aQuotationBoard.fKey.bSettlementYear != 0 || aQuotationBoard.fKey.bSettlementMonth != 0)
                    aQuotationBoard.FillPrice = 0;
				
			}
			// The message needs at least 54 bytes. Byte 54 exists only from 55 bytes and the
			// derived quotes at 55 to 70 only from 71 bytes; otherwise those board fields keep
			// their initial values.
			if(data.Length >= 55)
				aQuotationBoard.TotalQuantity = DWORDtoStr(data[34],data[35],data[36],data[37],data[54]);
			else
				aQuotationBoard.TotalQuantity = DWORDtoStr(data[34],data[35],data[36],data[37]);
			
			
			aQuotationBoard.BailBuyPrice = DWORDtoFloat(data[38],data[39],data[40],data[41]);
			aQuotationBoard.BailSellPrice = DWORDtoFloat(data[42],data[43],data[44],data[45]);
			aQuotationBoard.BailBuyQuantity = DWORDtoFloat(data[46],data[47],data[48],data[49]);
			aQuotationBoard.BailSellQuantity = DWORDtoFloat(data[50],data[51],data[52],data[53]);
			//80/03/18 newTotalQuantity fix point
			if(data.Length >= 55)
				aQuotationBoard.TQFixPoint = data[54];
			//merge
			if(data.Length >= 71)
			{
				aQuotationBoard.DerivedBuyPrice = DWORDtoFloat(data[55],data[56],data[57],data[58]);
				aQuotationBoard.DerivedBuyQuantity = DWORDtoFloat(data[59],data[60],data[61],data[62]);
				aQuotationBoard.DerivedSellPrice = DWORDtoFloat(data[63],data[64],data[65],data[66]);
				aQuotationBoard.DerivedSellQuantity = DWORDtoFloat(data[67],data[68],data[69],data[70]);
			}

			return aQuotationBoard;
		}

		//累計成交 = totalQuantity1 + totalQuantity2 * 256 + totalQuantity3 * 65536 + totalQuantity4 * 16777216;
		string DWORDtoStr(byte d1,byte d2,byte d3,byte d4)
		{			
			int value1=0;
			
			value1 = d1+d2 * 256 + d3 * 65536 + d4 * 16777216;
			
			return value1.ToString();
		}
		//func8 回補成交
		string DWORDtoStr(byte d1,byte d2,byte d3,byte d4,byte f1)
		{
			long value1=0;
			
			value1 = d1+d2 * 256 + d3 * 65536 + d4 * 16777216;
			
			string retValue = value1.ToString();
			return retValue;
		}
		private float DWORDtoFloat(byte d1,byte d2,byte d3,byte d4)
		{
			float value1=0;
			
			// Little-endian sum of four bytes; results above 16777216 are rounded to float
			// precision.
			value1 = d1+d2*256+d3*65536+d4*16777216;

			return value1;

		}

		private int DWORDtoInt(byte d1,byte d2,byte d3,byte d4)
		{
			int value1=0;
			
			value1 = d1+d2 * 256 + d3 * 65536 + d4 * 16777216;

			return value1;
		}

		string DWORDtoTime(byte d1,byte d2,byte d3)
		{
			string value1="";
			char c='0';
			// Zero-pads each part to two digits, so 9, 5, 3 gives "09:05:03".
			value1 = d1.ToString().PadLeft(2,c)+":"+d2.ToString().PadLeft(2,c)+":"+d3.ToString().PadLeft(2,c);
			return value1;
		}
		/// <summary>
		/// Inserts a decimal point fixPoint digits from the right, then trims to fixLength
		/// decimals. "12345", 3, 2 gives "12.345" then "12.34"; "5", 3, 2 gives "0.005" then
		/// "0.00". fixLength must not exceed fixPoint, or Remove gets a negative count and throws.
		/// </summary>
		private string FormatStr(string str,byte fixPoint,int fixLength)
		{
			if(str == null) return str;
			if(str == "") return str;
			if(fixPoint <= 0) return str;
			string strTmp = null;
			if(str.Length > fixPoint)
			{
				strTmp = str.Insert(str.Length - fixPoint,"."); 
			}
			else if(str.Length == fixPoint)
			{
				strTmp = "0." + str;
			}
			else
			{
				char c = char.Parse("0");
				strTmp = "0." + str.PadLeft(fixPoint,c);
			}
			strTmp = strTmp.Remove(strTmp.Length - (fixPoint-fixLength),(fixPoint-fixLength));
			return strTmp;
		}

		public void RelationHead(QuotationBoard head, QuotationBoard data)
		{
			data.Name = head.Name;
			data.DiffTime = head.DiffTime;
			data.ReferPrice = head.ReferPrice;
			data.LimitHighPrice = head.LimitHighPrice;
			data.LimitLowPrice = head.LimitLowPrice;
			data.OpeningPrice = head.OpeningPrice;
			data.SettingDate = head.SettingDate;
			data.MandateKind = head.MandateKind;
			data.SettlementPrice = head.SettlementPrice;
            data.StrikePrice = head.StrikePrice;
			data.OpenInterest = head.OpenInterest;
			data.DataDate = head.DataDate;
			data.FixPoint = head.FixPoint;
			data.Denominator = head.Denominator;

			// Scaling happens once per call, so relating the same board twice divides again.
			data.BailBuyPrice = (float)(data.BailBuyPrice / Math.Pow(10, head.FixPoint));
			data.BailSellPrice = (float)(data.BailSellPrice / Math.Pow(10, head.FixPoint));

			data.FillPrice = (float)(data.FillPrice / Math.Pow(10, head.FixPoint));

			// A scaled fill beyond a positive limit widens the limit on both boards, so later
			// ticks see the widened range.
			if((data.FillPrice > data.LimitHighPrice)&&(data.FillPrice>0)&&(data.LimitHighPrice>0))
			{
				data.LimitHighPrice = data.FillPrice;
				head.LimitHighPrice = data.FillPrice;
			}
			else if((data.FillPrice < data.LimitLowPrice)&&(data.FillPrice>0)&&(data.LimitLowPrice>0))
			{
				data.LimitLowPrice = data.FillPrice;
				head.LimitLowPrice = data.FillPrice;
			}
			
			// RecallBuy compares this fill with the head's bail prices, not with the board's own
			// freshly scaled ones.
			if(data.BailBuyPrice == 0 || data.BailSellPrice == 0 || data.FillPrice == 0)
				data.RecallBuy = 0;
			else if(data.FillPrice <= head.BailBuyPrice)
				data.RecallBuy = 1;//可補多
			else  if(data.FillPrice >= head.BailSellPrice)
				data.RecallBuy = 2;//可補空
			else
				data.RecallBuy = 0;

			if(data.FillPrice>head.TodayMaxPrice)
			{
				data.TodayMaxPrice = data.FillPrice;
				head.TodayMaxPrice = data.FillPrice;
			}
			else
				data.TodayMaxPrice = head.TodayMaxPrice;
			
			// The low only moves down from a positive head value; if head.TodayMinPrice is 0, no
			// fill is below it and the board copies 0.
			if((data.FillPrice>0)&&(data.FillPrice<head.TodayMinPrice))
			{
				head.TodayMinPrice = data.FillPrice;
				data.TodayMinPrice = data.FillPrice;
			}
			else
				data.TodayMinPrice = head.TodayMinPrice;

            if (data.CommodityType != QuotationBoard.enumCommodityType.OtherType)
			{
				if(data.FillPrice == 0 || data.ReferPrice == 0)
					data.UpDownPrice = 0;
				else
					data.UpDownPrice = (data.FillPrice - data.ReferPrice);

				// Example: fill 105 against reference 100 gives UpDownPrice 5 and UpDownRange 5
				// percent.
				if((data.ReferPrice != 0)&&(data.UpDownPrice != data.ReferPrice))
					data.UpDownRange = data.UpDownPrice/data.ReferPrice*100;
			}
			else
			{
				data.UpDownPrice = data.CommodityNullValue;
				data.UpDownRange = data.CommodityNullValue;

			}

			//merge
            data.DerivedBuyPrice = (float)(data.DerivedBuyPrice / Math.Pow(10, head.FixPoint));
            data.DerivedSellPrice = (float)(data.DerivedSellPrice / Math.Pow(10, head.FixPoint));
		}

		public static int Length = 53;
	}
}
