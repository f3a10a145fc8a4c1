using System;

namespace Jalnotec.Messages
{
	/// <summary>
    /// 時間
	/// </summary>
	public class MsgTime
	{
		public const byte MsgID = 64;
		/// <summary>
		/// 伺服器年
		/// </summary>
		private int mServerYear;
		/// <summary>
		/// 伺服器月
		/// </summary>
		private int mServerMonth;
		/// <summary>
		/// 伺服器日
		/// </summary>
		private int mServerDay;
		/// <summary>
		/// 伺服器時
		/// </summary>
		private int mServerHour;
		/// <summary>
		/// 伺服器分
		/// </summary>
		private int mServerMin;
		/// <summary>
		/// 伺服器秒
		/// </summary>
		private int mServerSec;
		/// <summary>
		/// 行情年
		/// </summary>
		private int mDataYear;
		/// <summary>
		/// 行情月
		/// </summary>
		private int mDataMonth;
		/// <summary>
		/// 行情日
		/// </summary>
		private int mDataDay;
		/// <summary>
		/// 訊息長度
		/// </summary>
		private static int mMsgLength=19;
		/// <summary>
		/// 建構式
		/// </summary>
		public MsgTime()
		{}
		/// <summary>
		/// 建構式
		/// </summary>
		/// <param name="Msg">訊息</param>
		public MsgTime(byte []Msg)
		{
			// Messages shorter than 19 bytes throw. A wrong id leaves every field 0, and then the
			// DateTime properties throw ArgumentOutOfRangeException.
			if(Msg.Length<mMsgLength)
			{
				throw(new Exception("Message format has error."));
			}
			if(Msg[0]==MsgTime.MsgID)
			{
				// Each field is a 2-byte little-endian value; for example, 0xE8,0x07 gives 2024.
				mServerYear=Msg[1]+Msg[2]*256;
				mServerMonth=Msg[3]+Msg[4]*256;
				mServerDay=Msg[5]+Msg[6]*256;
				mServerHour=Msg[7]+Msg[8]*256;
				mServerMin=Msg[9]+Msg[10]*256;
				mServerSec=Msg[11]+Msg[12]*256;

				mDataYear=Msg[13]+Msg[14]*256;
				mDataMonth=Msg[15]+Msg[16]*256;
				mDataDay=Msg[17]+Msg[18]*256;
			}
		}
		/// <summary>
		/// 伺服器時間
		/// </summary>
		public DateTime ServerDateTime
		{
			get
			{
				DateTime Value=new DateTime(mServerYear,mServerMonth,mServerDay,mServerHour,mServerMin,mServerSec);
				return Value;
			}
		}
		/// <summary>
		/// 行情時間
		/// </summary>
		public DateTime DataDateTime
		{
			get
			{
				DateTime Value=new DateTime(mDataYear,mDataMonth,mDataDay);
				return Value;
			}
		}
	}
}
