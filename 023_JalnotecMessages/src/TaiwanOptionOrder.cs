using System;

namespace Jalnotec.Messages
{
	/// <summary>
	/// 台灣選擇權下單訊息: TaiwanFutureOrder with the call/put field written after stkprice.
	/// </summary>
	public class TaiwanOptionOrder : TaiwanFutureOrder
	{
		public TaiwanOptionOrder() : base()
		{
		}

		public override string GetXml()
		{
			string xmldata = base.GetXml();
			int at = xmldata.IndexOf("</stkprice>");
			if (at < 0) return xmldata;
			at += "</stkprice>".Length;
			return xmldata.Insert(at, FormatXML("cp", cp));
		}
	}
}
