using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Wealth.Sockets;
using PacketFormat.Define;

namespace Jalnotec.Client
{
	/// <summary>
	/// 封包式 TCP 客戶端. Frame on the wire: 1C lenLo lenHi payload sum (len = payload + 1,
	/// sum = lenLo + lenHi + payload bytes). The receive side is 026 WealthSocket's de-framing,
	/// the send side 010 PacketBase.CompletePacket. DataArrivalEvent hands one de-framed payload
	/// (byte 0 = message type) from a dispatch thread. Every heartbeat interval sendHeartBeatEvent
	/// fires; with checkServerHeartBeat set, a Lasttime_Heartbeat_server older than two intervals
	/// ends the link. After a lost link the client reconnects to mHostName:mPort while keepAlive
	/// is set. mWproxy is kept for the callers; the link itself connects directly.
	/// </summary>
	public class SocketClient : IDisposable
	{
		public delegate void DataArrivalHandler(byte[] ReadData, int ReadBytes);
		public delegate void LoseConnectionHandler(Exception ex);
		public delegate void ConnectedSuccessHandler();
		public delegate void sendHeartBeatHandler();

		public event DataArrivalHandler DataArrivalEvent;
		public event LoseConnectionHandler LoseConnectionEvent;
		public event ConnectedSuccessHandler ConnectedSuccessEvent;
		public event sendHeartBeatHandler sendHeartBeatEvent;

		public string mHostName = "";
		public int mPort = 0;
		public WebProxy mWproxy = null;
		/// <summary> 斷線後自動重連 </summary>
		public bool keepAlive = false;
		public bool checkServerHeartBeat = false;
		public int heartbeat_intervalMilliseconds = 60000;
		public DateTime Lasttime_Heartbeat_server = DateTime.Now;
		/// <summary> 重連前的等待 (ms) </summary>
		public int reconnect_intervalMilliseconds = 3000;

		private WealthSocket mSocket = null;
		private bool mStarted = false;
		private readonly object mLock = new object();
		private Queue mPackets = new Queue();
		private Thread mDispatchThread = null;
		private System.Threading.Timer mHeartBeatTimer = null;
		private FramePacket mFrame = new FramePacket();

		private class FramePacket : PacketBase
		{
		}

		public SocketClient()
		{
		}

		public SocketClient(string HostName, int Port)
		{
			mHostName = HostName;
			mPort = Port;
		}

		/// <summary> 本機位址 (the local address of the link) </summary>
		public string IPAddress
		{
			get
			{
				try
				{
					WealthSocket s = mSocket;
					if (s != null && s.so != null && s.so.Connected)
						return ((IPEndPoint)s.so.LocalEndPoint).Address.ToString();
					foreach (System.Net.IPAddress a in Dns.GetHostAddresses(Dns.GetHostName()))
					{
						if (a.AddressFamily == AddressFamily.InterNetwork)
							return a.ToString();
					}
				}
				catch (Exception)
				{
				}
				return "127.0.0.1";
			}
		}

		public System.Net.IPAddress ServerIP
		{
			get
			{
				try
				{
					WealthSocket s = mSocket;
					if (s != null && s.so != null && s.so.Connected)
						return ((IPEndPoint)s.so.RemoteEndPoint).Address;
					System.Net.IPAddress ip;
					if (System.Net.IPAddress.TryParse(mHostName, out ip))
						return ip;
					return Dns.GetHostAddresses(mHostName)[0];
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		public int ServerPort
		{
			get { return mPort; }
		}

		public bool IsConnected
		{
			get
			{
				WealthSocket s = mSocket;
				return s != null && s.SocketStatus == MySocket.SocketStatusType.Connected && s.so != null && s.so.Connected;
			}
		}

		public bool StocketConnected
		{
			get { return IsConnected; }
		}

		/// <summary> 尚未處理的封包數 </summary>
		public int getAvailablePacketCount
		{
			get { lock (mPackets.SyncRoot) { return mPackets.Count; } }
		}

		public void StartClient(string ip, int port)
		{
			mHostName = ip;
			mPort = port;
			StartClient();
		}

		public void StartClient()
		{
			lock (mLock)
			{
				mStarted = true;
				if (mDispatchThread == null)
				{
					mDispatchThread = new Thread(new ThreadStart(DispatchLoop));
					mDispatchThread.IsBackground = true;
					mDispatchThread.Name = "SocketClient " + mHostName + ":" + mPort;
					mDispatchThread.Start();
				}
				if (mHeartBeatTimer == null)
				{
					int interval = heartbeat_intervalMilliseconds > 0 ? heartbeat_intervalMilliseconds : 60000;
					mHeartBeatTimer = new System.Threading.Timer(new TimerCallback(HeartBeatTick), null, interval, interval);
				}
			}
			Connect();
		}

		private void Connect()
		{
			WealthSocket s;
			lock (mLock)
			{
				if (!mStarted) return;
				CloseSocket();
				s = new WealthSocket(mHostName, mPort, false);
				s.DataReceiveEvent += delegate(byte[] data) { if (s == mSocket) Socket_DataReceiveEvent(data); };
				s.SocketConnectedEvent += new MySocket.SocketConnected(Socket_SocketConnectedEvent);
				s.SocketDisconnectedEvent += new MySocket.SocketDisconnected(Socket_SocketDisconnectedEvent);
				s.SocketExceptionEvent += new MySocket.SocketException(Socket_SocketExceptionEvent);
				mSocket = s;
			}
			try
			{
				s.Open();
			}
			catch (Exception ex)
			{
				LoseConnection(s, ex);
			}
		}

		private void Socket_SocketConnectedEvent(MySocket so)
		{
			if (so != mSocket) return;
			Lasttime_Heartbeat_server = DateTime.Now;
			if (ConnectedSuccessEvent != null)
				ConnectedSuccessEvent();
		}

		private void Socket_DataReceiveEvent(byte[] data)
		{
			lock (mPackets.SyncRoot)
			{
				mPackets.Enqueue(data);
				Monitor.Pulse(mPackets.SyncRoot);
			}
		}

		private void Socket_SocketDisconnectedEvent(MySocket so)
		{
			LoseConnection(so, new System.Net.Sockets.SocketException((int)SocketError.ConnectionReset));
		}

		private void Socket_SocketExceptionEvent(MySocket so, Exception e, MySocket.SocketExceptionType type)
		{
			LoseConnection(so, e);
		}

		/// <summary>
		/// Raised once per link: the link is dropped, LoseConnectionEvent fires, and while keepAlive
		/// is set a new connect to mHostName:mPort (which the handler may have changed) follows.
		/// </summary>
		private void LoseConnection(MySocket so, Exception ex)
		{
			lock (mLock)
			{
				if (so != mSocket || so == null) return;
				CloseSocket();
			}
			if (LoseConnectionEvent != null)
			{
				try
				{
					LoseConnectionEvent(ex);
				}
				catch (Exception)
				{
				}
			}
			if (keepAlive && mStarted)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(ReconnectLater));
			}
		}

		/// <summary>
		/// 重新連線: the link is dropped (no LoseConnectionEvent) and made again to mHostName:mPort
		/// after reconnect_intervalMilliseconds.
		/// </summary>
		public void Reconnect()
		{
			lock (mLock)
			{
				mStarted = true;
				CloseSocket();
			}
			ThreadPool.QueueUserWorkItem(new WaitCallback(ReconnectLater));
		}

		private void ReconnectLater(object state)
		{
			Thread.Sleep(reconnect_intervalMilliseconds);
			if (mStarted && mSocket == null)
				Connect();
		}

		private void HeartBeatTick(object state)
		{
			try
			{
				if (!mStarted) return;
				WealthSocket s = mSocket;
				if (s == null || !IsConnected) return;
				if (sendHeartBeatEvent != null)
					sendHeartBeatEvent();
				if (checkServerHeartBeat && (DateTime.Now - Lasttime_Heartbeat_server).TotalMilliseconds > 2.0 * heartbeat_intervalMilliseconds)
				{
					LoseConnection(s, new TimeoutException("Server heartbeat timeout: " + mHostName + ":" + mPort + " last " + Lasttime_Heartbeat_server.ToString("HH:mm:ss")));
				}
			}
			catch (Exception)
			{
			}
		}

		private void DispatchLoop()
		{
			while (true)
			{
				byte[] data;
				lock (mPackets.SyncRoot)
				{
					while (mPackets.Count == 0)
						Monitor.Wait(mPackets.SyncRoot);
					data = (byte[])mPackets.Dequeue();
				}
				try
				{
					if (DataArrivalEvent != null)
						DataArrivalEvent(data, data.Length);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary> 送出一個 payload (framed here) </summary>
		public void Send(byte[] payload)
		{
			SendData(mFrame.CompletePacket(payload));
		}

		/// <summary>
		/// 送出已封裝好的 bytes. Without a link the bytes are dropped, as MySocket.Send does; the
		/// callers send their lists again on ConnectedSuccessEvent.
		/// </summary>
		public void SendData(byte[] data)
		{
			WealthSocket s = mSocket;
			if (s == null || !IsConnected)
				return;
			s.Send(data);
		}

		private void CloseSocket()
		{
			WealthSocket s = mSocket;
			mSocket = null;
			if (s != null)
			{
				try
				{
					s.Close();
					if (s.so != null) s.so.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary> 停止連線 (no reconnect, no LoseConnectionEvent) </summary>
		public void StopClient()
		{
			lock (mLock)
			{
				mStarted = false;
				if (mHeartBeatTimer != null)
				{
					mHeartBeatTimer.Dispose();
					mHeartBeatTimer = null;
				}
				CloseSocket();
			}
			lock (mPackets.SyncRoot)
			{
				mPackets.Clear();
			}
		}

		public void Close()
		{
			StopClient();
		}

		public void Dispose()
		{
			StopClient();
		}
	}
}
