using System;
using System.Text;
using Jalnotec.Stocks;

namespace Jalnotec.Messages
{
	/// <summary>
	/// 商品外框 (0xF3), layout as 010 User_List_Head: key 1-22, name UTF-16 23-42, difftime 43,
	/// refer/up/down/open/high/low/settle/OI int32 LE from 44, date 76, fixpoint 80, denominator 81.
	/// Prices are scaled by 10^FixPoint here.
	/// </summary>
	public class TaiwanFutureHead
	{
		public const byte MsgID = 0xF3;
		public static int Length = 82;

		public QuotationBoard DeCodeMessage(byte[] data)
		{
			QuotationBoard aQuotationBoard = new QuotationBoard();
			byte[] bufferKey = new byte[22];
			Array.Copy(data, 1, bufferKey, 0, bufferKey.Length);
			aQuotationBoard.AddFutureKey(bufferKey);

			aQuotationBoard.Name = Encoding.Unicode.GetString(data, 23, 20).TrimEnd('\0', ' ');
			aQuotationBoard.DiffTime = ((sbyte)data[43]).ToString();
			aQuotationBoard.FixPoint = data[80];
			aQuotationBoard.Denominator = data[81];
			float scale = (float)Math.Pow(10, aQuotationBoard.FixPoint);
			aQuotationBoard.ReferPrice = BitConverter.ToInt32(data, 44) / scale;
			aQuotationBoard.LimitHighPrice = BitConverter.ToInt32(data, 48) / scale;
			aQuotationBoard.LimitLowPrice = BitConverter.ToInt32(data, 52) / scale;
			aQuotationBoard.OpeningPrice = BitConverter.ToInt32(data, 56) / scale;
			aQuotationBoard.TodayMaxPrice = BitConverter.ToInt32(data, 60) / scale;
			aQuotationBoard.TodayMinPrice = BitConverter.ToInt32(data, 64) / scale;
			aQuotationBoard.SettlementPrice = BitConverter.ToInt32(data, 68) / scale;
			aQuotationBoard.OpenInterest = BitConverter.ToInt32(data, 72).ToString();
			aQuotationBoard.DataDate = BitConverter.ToInt32(data, 76).ToString();
			aQuotationBoard.StrikePrice = aQuotationBoard.fKey.StrikePrice / 10000f;
			string option = aQuotationBoard.fKey.StringOption.Trim();
			// 買權/賣權: InformationTableClient.GetName adds it and the strike to an option's name
			// once, as long as the name holds no 買/賣 yet.
			aQuotationBoard.MandateKind = option == "C" ? "買權" : option == "P" ? "賣權" : "";
			return aQuotationBoard;
		}
	}

	/// <summary>
	/// 國際商品外框 (0xF3): the same layout as the Taiwan head.
	/// </summary>
	public class WorldFutureHead : TaiwanFutureHead
	{
	}
}
