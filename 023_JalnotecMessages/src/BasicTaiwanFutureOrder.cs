using System;

namespace Jalnotec.Messages
{
	/// <summary>
	/// 台灣期貨/選擇權下單訊息的基底: the members of BasicGLFutureOrder plus spread
	/// (0:期貨 1:買高月 2:買低月 3:賣高月 4:賣低月 5:雙開 6:組合下單 7:Box Spread).
	/// </summary>
	public abstract class BasicTaiwanFutureOrder : BasicGLFutureOrder
	{
		public string spread = "";

		public BasicTaiwanFutureOrder()
		{
		}
	}
}
