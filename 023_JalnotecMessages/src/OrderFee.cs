/*
 * Holds one fee record: five identifying strings, a fee, a tax rate, and whether tax is included,
 * which defaults to true.
 */
using System;

namespace Jalnotec.Messages
{
	/// <summary>
	/// 手續費/稅率資料, one record of OrderFeeList.
	/// </summary>
	public class OrderFee
	{
		public string company = "";
		public string actno = "";
		public string exh = "";
		public string comno = "";
		public string options = "";
		public double fee = 0;
		public double taxrate = 0;
		public bool tax_include = true;

		public OrderFee()
		{
		}
	}
}
