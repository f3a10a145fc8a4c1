using System;
using System.Collections;
using Jalnotec.Stocks;

namespace Jalnotec.Messages
{
	/// <summary>
	/// 訂閱商品清單: 0xF2 followed by one 22-byte FutureKey per entry (as 010 User_Keep_List).
	/// Stocks are keyed by their ID in the commodity field.
	/// </summary>
	public class UsrKeepList
	{
		public const byte MsgID = 0xF2;
		public int Kind = 0;
		private ArrayList mKeys = new ArrayList();

		public UsrKeepList()
		{
		}

		public UsrKeepList(int kind)
		{
			Kind = kind;
		}

		public int Count
		{
			get{return mKeys.Count;}
		}

		public void Add(FutureKey fk)
		{
			mKeys.Add(fk);
		}

		public void Add(string eID, string cID, string option, string sYear, string sMonth, string sPrice)
		{
			mKeys.Add(new FutureKey(eID, cID, option, sYear, sMonth, sPrice));
		}

		public void Add(string stockID)
		{
			mKeys.Add(new FutureKey("", stockID, "", "0", "0", "0"));
		}

		public byte[] getMessageBytes()
		{
			byte[] bytes = new byte[1 + FutureKey.Length * mKeys.Count];
			bytes[0] = UsrKeepList.MsgID;
			for(int i=0; i<mKeys.Count; i++)
			{
				((FutureKey)mKeys[i]).getMessageBytes().CopyTo(bytes, 1 + i * FutureKey.Length);
			}
			return bytes;
		}
	}
}
