using System;

namespace Jalnotec.Messages
{
	/// <summary>
	/// 行情主機訊息代碼 (packet byte 0), values from the comments beside their users.
	/// </summary>
	public enum CodeType : byte
	{
		TimeData = 0x40,//Server時間
		RepCheckIn = 0x60,
		MsgSmmRandKey = 0xF0,
		TaiwanFutureHead = 0xF3,
		WorldFutureHead = 0xF3,
		TaiwanFutureData = 0xF6,
		WorldFutureData = 0xF6
	}

	public enum EnumMsgID : byte
	{
		MsgSmmRandKey = 0xF0
	}

	public enum EnumCodeType : byte
	{
		CodeTypeSmmSReport = 0xF3
	}

	/// <summary>
	/// FutureKey.bOption 買賣權: N=期貨(非選擇權), C=買權, P=賣權
	/// </summary>
	public enum Option : byte
	{
		N = (byte)'N',
		C = (byte)'C',
		P = (byte)'P'
	}
}

namespace Jalnotec.Messages.Message
{
	// Jalnotec.Messages.Message is a namespace, as Jalnotec.Client.Message is (015 RobotForm.PanelsAndMenus.cs);
	// 006 Flash5.LadderQuotes.cs only names it in a using alias.
}
