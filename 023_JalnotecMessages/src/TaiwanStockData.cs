using System;
using Jalnotec.Stocks;

namespace Jalnotec.Messages
{
	/// <summary>
	/// 台股行情 (0xF3 on the stock link): one packet carries the frame and the quote. Bytes 0-81
	/// are laid out as the futures head (TaiwanFutureHead, key with the stock ID as commodity),
	/// then from byte 82 the quote fields of 0xF6: time h,m,s, then price, qty, total, bid, ask,
	/// bidQty, askQty as int32 LE (113 bytes). Prices are scaled by 10^FixPoint.
	/// </summary>
	public class TaiwanStockData
	{
		public const byte MsgID = 0xF3;
		public static int Length = 113;

		public QuotationBoard DeCodeMessage(byte[] data)
		{
			QuotationBoard aQuotationBoard = new TaiwanFutureHead().DeCodeMessage(data);
			if (aQuotationBoard.ID == null || aQuotationBoard.ID == "")
				aQuotationBoard.ID = aQuotationBoard.fKey.StringCommodityID;
			if (data.Length < Length) return aQuotationBoard;

			float scale = (float)Math.Pow(10, aQuotationBoard.FixPoint);
			aQuotationBoard.ProcessTime = data[82].ToString().PadLeft(2, '0') + ":" + data[83].ToString().PadLeft(2, '0') + ":" + data[84].ToString().PadLeft(2, '0');
			aQuotationBoard.FillPrice = BitConverter.ToInt32(data, 85) / scale;
			aQuotationBoard.UnitQuantity = BitConverter.ToInt32(data, 89).ToString();
			aQuotationBoard.TotalQuantity = BitConverter.ToInt32(data, 93).ToString();
			aQuotationBoard.BailBuyPrice = BitConverter.ToInt32(data, 97) / scale;
			aQuotationBoard.BailSellPrice = BitConverter.ToInt32(data, 101) / scale;
			aQuotationBoard.BailBuyQuantity = BitConverter.ToInt32(data, 105);
			aQuotationBoard.BailSellQuantity = BitConverter.ToInt32(data, 109);

			if (aQuotationBoard.FillPrice == 0 || aQuotationBoard.ReferPrice == 0)
				aQuotationBoard.UpDownPrice = 0;
			else
				aQuotationBoard.UpDownPrice = aQuotationBoard.FillPrice - aQuotationBoard.ReferPrice;
			if (aQuotationBoard.ReferPrice != 0)
				aQuotationBoard.UpDownRange = aQuotationBoard.UpDownPrice / aQuotationBoard.ReferPrice * 100;
			return aQuotationBoard;
		}
	}
}
