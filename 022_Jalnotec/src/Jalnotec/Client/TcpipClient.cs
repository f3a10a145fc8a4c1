using System;

namespace Jalnotec.Client
{
	/// <summary>
	/// 台股/國際選擇權行情 TCP 客戶端: the same framed link as SocketClient.
	/// </summary>
	public class TcpipClient : SocketClient
	{
		public TcpipClient()
		{
		}

		public TcpipClient(string HostName, int Port) : base(HostName, Port)
		{
		}
	}
}
