/*
 * Plain holder for message 252 fields: codes, a millisecond-resolution time and best buy prices,
 * with no encoding logic.
 */
namespace Jalnotec.Messages
{
	/// <summary>
	/// WaveNow 的摘要描述。
	/// </summary>
	public class WaveNow
	{
		public const byte MsgID = 252;
		public byte TransCode;
		public byte ID;

		public byte Hour;
		public byte Minute;
		public byte Second;
		public byte MSec;

		public decimal[] BuyPriceBest;

		public WaveNow()
		{
		}
	}
}
