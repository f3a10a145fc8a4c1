/*
 * Builds a request of 3 plus FutureKey.Length bytes: ID 250, then Flag, then the key's bytes from
 * offset 2, with ID last. fKey must be assigned first.
 */
using System;
using Jalnotec.Stocks;

namespace Jalnotec.Messages
{
	public class ReqWave
	{
		public const byte MsgID = 250;
		public byte Flag;
		public FutureKey fKey;
		public byte ID;

		public ReqWave()
		{
		}
		public byte[] getMessgeBytes()
		{
			byte[] returnValue = new byte[3+FutureKey.Length];
			returnValue[0] = ReqWave.MsgID;
			returnValue[1] = Flag;
			fKey.getMessageBytes().CopyTo(returnValue,2);
			returnValue[returnValue.Length-1] = ID;

			return returnValue;
		}
	}
}
