/*
 * Wraps a TCP socket in one of three modes and reports its life through events. A client object
 * resolves its host and connects asynchronously in Open, and SocketConnect then starts the receive
 * loop. A server object binds to any address, listens, and keeps an accept loop running in
 * SocketAccept, handing each accepted raw Socket to SocketAcceptedEvent; that socket can be
 * wrapped with the Socket constructor as a Connection object. Receiving runs as a chain of
 * BeginReceive calls, where each completion in SocketReceive counts bytes, raises
 * SocketReceivedEvent with a copy and re-arms. The callbacks run on thread-pool threads, so
 * handlers, and the status, counters and buffer fields they touch, are reached from those threads.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;

namespace Wealth.Sockets
{
	//====================================================================================
	// 一般的 Socket 服務或連線物件
	//====================================================================================
	public class MySocket
	{
		//---------------------------------------------
		// 傳送通行方法
		//---------------------------------------------
		public enum SendMethodType
		{
			Threading,						// 傳送時使用 BeginSend
			NoThread						// 傳送時使用 Send
		};
		
		//---------------------------------------------
		// Socket 的模式
		//---------------------------------------------
		public enum SocketModeType
		{
			Server,										// 服務端
			Client,										// 用戶端
			Connection									// 服務端, 呼叫 Accept(), BeginReceive() 後
		}; //SocketModeType

		//---------------------------------------------
		// Socket 的狀態
		//---------------------------------------------
		public enum SocketStatusType
		{
			Unconnect,									// 沒有連線
			Servicing,									// 已啟動服務
			Connecting,									// 正在連線,由 client 端呼叫 Connect()
			Connected,									// 完成連線, Accept(), Connect() 之後
			Disconnecting,								// 正在中斷
			Disconnected,								// 完成中斷
			StopService,								// 停止服務
			Error										// 發生錯誤
		}; //SocketStatusType

		//---------------------------------------------
		// 發生錯誤時在那個方法
		//---------------------------------------------
		public enum SocketExceptionType
		{
			BeginAccept,
			Accept,
			BeginConnect,
			Connect,
			Disconnect,
			BeginSend,
			Send,
			BeginReceive,
			Receive
		}; //SocketExceptionType

		//---------------------------------------------
		// 事件的宣告
		//---------------------------------------------
		public delegate void SocketAccepted( Socket so );
		/// <summary>
		/// SocketAccepted alone passes the raw accepted Socket; every other delegate passes the
		/// MySocket raising the event.
		/// </summary>
		public delegate void SocketConnected( MySocket so );
		public delegate void SocketReceived( MySocket so, Byte[] ReceiveBuffer );
		public delegate void SocketSent( MySocket so, UInt64 SendByte );
		public delegate void SocketDisconnected( MySocket so );
		/// <summary>
		/// Tells where a failure happened through the SocketExceptionType value; the same exception
		/// is also kept in Error.
		/// </summary>
		public delegate void SocketException( MySocket so, Exception e, SocketExceptionType type );


		//---------------------------------------------
		// 事件
		//---------------------------------------------
        public event SocketAccepted SocketAcceptedEvent;
        public event SocketConnected SocketConnectedEvent;
        public event SocketReceived SocketReceivedEvent;
        public event SocketSent SocketSentEvent;
        public event SocketDisconnected SocketDisconnectedEvent;
        public event SocketException SocketExceptionEvent;

		//---------------------------------------------
		// 屬性
		//---------------------------------------------
		public SocketModeType SocketMode
		{ get { return m_SocketMode; } }

        /// <summary>
        /// Clamped to at least 128 bytes. It sets the size of the next receive buffer, and
        /// SocketReceive also doubles the field directly, bypassing this clamp.
        /// </summary>
        public UInt64 ReceBufferLength
        {
            get { return m_ReceBufferLength; }
            set 
            {
                if ( value < 128 )
                    m_ReceBufferLength = 128;
                else
                    m_ReceBufferLength = value; 
            } //set
        } //ReceBufferLength

        /// <summary>
        /// Running totals, updated in the receive and send completion paths and in the synchronous
        /// send.
        /// </summary>
        public UInt64 ReceBytes
        { get { return m_ReceBytes; } }

        public UInt64 SendBytes
        { get { return m_SendBytes; } }

        public SocketStatusType SocketStatus
        { get { return m_SocketStatus; } }

		public Socket so
		{ get { return m_so; } }

		public string IP
		{ get { return m_IP; } set { m_IP = value; } }

		public int Port
		{ get { return m_Port; } set { m_Port = value; } }

		public DateTime AliveTime
		{ get { return m_AliveTime; } }

		/// <summary>
		/// Holds the last exception recorded by a failing call or callback; later success never
		/// clears it.
		/// </summary>
		public Exception Error
		{ get { return m_Error; } }


        /// <summary>
        /// True while a connection is up or a server is listening; Connecting and Error both count
        /// as inactive.
        /// </summary>
        public bool Active
        {
            get
            {
                if (m_SocketStatus == SocketStatusType.Connected || m_SocketStatus == SocketStatusType.Servicing )
                    return true;
                else
                    return false;
            } //get
        } //Active

        //---------------------------------------------
		// 其他變數
		//---------------------------------------------
		private SocketModeType m_SocketMode = SocketModeType.Client;
		public SendMethodType SendMethod = SendMethodType.Threading;
		protected string m_Name = string.Empty;
        private UInt64 m_ReceBufferLength = 1024;
        private UInt64 m_ReceByte = 0;		// BeginReceive() 實際收到資料長度
        private UInt64 m_ReceBytes = 0;   // 接收的資料資料總長度
        private UInt64 m_SendBytes = 0;    // 傳送的資料資料總長度
        private SocketStatusType m_SocketStatus = SocketStatusType.Unconnect;
        
        private string m_IP;
		private int m_Port;

        private Byte[] m_ReceBuffer;
        private Socket m_so;
		private IPEndPoint m_ep;
        private Exception m_Error;
        /// <summary>
        /// Set at creation, on connect, and on every non-empty receive, so it tells when data last
        /// arrived.
        /// </summary>
        private DateTime m_AliveTime = DateTime.Now;

		//================================================================================
		// 建構服務或連線類別, 不同的連線名稱
		//================================================================================
		public MySocket(string RemoteSite, int Port, bool ActiveNow)
		{
			Debug.WriteLine("建立連線物件 RemoteSite=" + RemoteSite + " Port=" + Port );
			m_SocketMode = SocketModeType.Client;
	
			m_IP = RemoteSite;
			m_Port = Port;

			if ( ActiveNow )
				Open();
		} //New

		public MySocket(int Port, bool ActiveNow)
		{
			Debug.WriteLine("建立服務埠物件 Port=" + Port );
			m_Name = "Service";
			m_SocketMode = SocketModeType.Server;
			
			m_Port = Port;
			
			if ( ActiveNow )
				Open();
		} //New

		/// <summary>
		/// Wraps a socket already returned by an accept. It starts as Connected, with the remote
		/// address and port read from the socket, but no receive is started here.
		/// </summary>
		public MySocket(Socket so) 
		{
			Debug.WriteLine("接收一個連線物件 " + so.RemoteEndPoint.ToString() );
			m_AliveTime = DateTime.Now;
			m_SocketMode = SocketModeType.Connection;
			m_SocketStatus = SocketStatusType.Connected;
			m_so = so;
		
            m_ep = (IPEndPoint)m_so.RemoteEndPoint;
			m_IP = m_ep.Address.ToString();
			m_Port = m_ep.Port;
		} //New
		
		//----------------------------------------------------------------------------------
		// m_so 為一個新連線, 開始等待訊息的到來，並在呼叫 Connect() 後呼叫
		//----------------------------------------------------------------------------------
        protected void BeginReceive()
		{
			try 
			{
                // Allocates a fresh buffer at the current ReceBufferLength and starts the receive
                // chain. For a Connection object, the constructor does not start receiving, so
                // this protected method is how a subclass does.
                m_ReceBuffer = new Byte[m_ReceBufferLength];
				m_so.BeginReceive(m_ReceBuffer, 0, m_ReceBuffer.Length, 0, new AsyncCallback(SocketReceive), this );
			}
			catch( Exception e )
			{
				Debug.WriteLine("BeginReceive Exception " + e.ToString() );
				m_SocketStatus = SocketStatusType.Error;
				m_Error = e;
				if ( SocketExceptionEvent != null )
					SocketExceptionEvent(this, e, SocketExceptionType.BeginReceive);
			} //catch
        } //BeginReceive()

		//----------------------------------------------------------------------------------
		// 啟動服務或連線 Client 端
		//----------------------------------------------------------------------------------
		public void Open()
		{
			// A client opens only from Unconnect or Disconnected, so calling Open while connecting
			// or connected does nothing. A Connection object matches neither branch.
			if ( SocketMode == SocketModeType.Client )
				if ( m_SocketStatus == SocketStatusType.Unconnect || m_SocketStatus == SocketStatusType.Disconnected )
				{
                    Debug.WriteLine("啟動連線");
					m_SocketStatus = SocketStatusType.Connecting;
					// Uses the first address the DNS lookup returns. Errors from the lookup,
					// socket creation or BeginConnect are not caught here; they reach the caller
					// with the status already set to Connecting.
					m_ep = new IPEndPoint(Dns.Resolve(m_IP).AddressList[0], m_Port);
                    m_so = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // Completion continues in SocketConnect, with this object passed as the async
                    // state.
                    m_so.BeginConnect(m_ep, new AsyncCallback(SocketConnect), this);
					return;
				} //if

			// A server restarts only from Unconnect or StopService.
			if ( SocketMode == SocketModeType.Server )
				if ( m_SocketStatus == SocketStatusType.Unconnect || m_SocketStatus == SocketStatusType.StopService )
				{
					Debug.WriteLine("啟動服務");
					m_SocketStatus = SocketStatusType.Servicing;
					m_ep = new IPEndPoint(IPAddress.Any, m_Port);
                    m_so = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    m_so.Bind(m_ep);
					// Allows a backlog of 128 pending connections. Bind and Listen failures
					// propagate to the caller.
					m_so.Listen(128);
					try 
					{
						// Starts the accept loop; SocketAccept re-arms it after each connection.
						m_so.BeginAccept(new AsyncCallback(SocketAccept), this);
					}
					catch( Exception e )
					{
						Debug.WriteLine("BeginAccept Exception " + e.ToString() );
						m_SocketStatus = SocketStatusType.Error;
						m_Error = e;
						if ( SocketExceptionEvent != null )
							SocketExceptionEvent(this, e, SocketExceptionType.BeginAccept);
					} //catch
				} //if
		} //Open

		//----------------------------------------------------------------------------------
		// 關閉服務或連線
		//----------------------------------------------------------------------------------
		public void Close()
		{
			Debug.WriteLine( m_Name + " 關閉物件服務或連線");
			try
			{
				// Returns early when the socket is already down or going down, which makes
				// repeated Close calls harmless. A socket in Error status still goes on to close.
				if ( SocketStatus == SocketStatusType.Unconnect || SocketStatus == SocketStatusType.Disconnecting ||
                        SocketStatus == SocketStatusType.Disconnected || SocketStatus == SocketStatusType.StopService )
					return;

				// A server socket only listens, so Shutdown is applied only to client and
				// connection sockets. A Shutdown failure is logged and closing still goes on.
				if ( SocketMode != SocketModeType.Server )
				{
					m_SocketStatus = SocketStatusType.Disconnecting;
					try
					{
						m_so.Shutdown(SocketShutdown.Both);
					}
					catch( Exception e )
					{
						Debug.WriteLine("Socket Shutdown Exception " + e.ToString() );
					} //catch
				} //if

				// Closing ends any pending accept or receive. SocketAccept stops on
				// ObjectDisposedException, and SocketReceive treats that, or a SocketException, as
				// a disconnect.
				if ( m_so != null )
					m_so.Close();

				if ( SocketMode == SocketModeType.Server )
					m_SocketStatus = SocketStatusType.StopService;
				else
					m_SocketStatus = SocketStatusType.Disconnected;
			} //try
			catch( Exception e )
			{
				Debug.WriteLine("Socket Close Exception " + e.ToString() );
			} //catch
		} //Close

		//----------------------------------------------------------------------------------
		// 傳送資料
		//----------------------------------------------------------------------------------
		public void Send(Byte[] SendBuffer)
		{
			// An unconnected socket or a null buffer is only logged; the call returns with no
			// exception and no event.
			if ( m_so == null || !m_so.Connected )
				Debug.WriteLine("Socket物件未建立，無法傳送資訊。");
			else if ( SendBuffer == null )
				Debug.WriteLine("資料為Null，無法傳送資料");
			else if ( SendMethod == SendMethodType.Threading )
				m_so.BeginSend(SendBuffer, 0, SendBuffer.Length, SocketFlags.None, new AsyncCallback(SocketSend), this);
			else if ( SendMethod == SendMethodType.NoThread )
			{
                // Synchronous path: blocks until Socket.Send returns, then counts and reports the
                // bytes on the caller's thread. A zero result throws to the caller.
                UInt64 len = (UInt64)m_so.Send(SendBuffer);
				if ( len > 0 )
				{
					m_SendBytes += len;
					if ( SocketSentEvent != null )
						SocketSentEvent(this, len);
				} //if
				else
					throw new Exception("傳送資料失敗");
			} //if
        } //Send(Byte[] SendBuffer)
        

		//----------------------------------------------------------------------------------
		// 偵聽已啟動的服務送回的訊息等 BeginAccept 使用
		//----------------------------------------------------------------------------------
		private void SocketAccept(IAsyncResult ar)
		{
			// AsyncState carries the server object that began the accept.
			MySocket Service = (MySocket)ar.AsyncState;

			try // 偵測是否有新的連線到來
			{
				// EndAccept yields the new connection socket. Nothing here keeps a reference to it
				// once the event has been raised.
				Socket AcceptSo = Service.m_so.EndAccept(ar);
				Debug.WriteLine("接收連線");
				if ( Service.SocketAcceptedEvent != null )
					Service.SocketAcceptedEvent(AcceptSo);
			} //try
			catch( ObjectDisposedException )
			{
				// 通常是 Close() 引起的
				Debug.WriteLine("ObjectDisposedException");
				// A disposed listening socket means Close ran, so the loop ends without re-arming.
				return;
			} //catch
			catch( Exception e )
			{
				Debug.WriteLine("EndAccept Exception " + e.ToString() );
				Service.m_Error = e;
				if ( Service.SocketExceptionEvent != null )
					Service.SocketExceptionEvent(Service, e, SocketExceptionType.Accept );
			} //catch

			// The accept is re-armed even after a failed EndAccept, so one bad accept does not
			// stop the server. Only a failure here moves the status to Error.
			try
			{
				Service.m_so.BeginAccept(new AsyncCallback(SocketAccept), Service);
			}
			catch( ObjectDisposedException )
			{
				// 通常是 Close() 引起的
				Debug.WriteLine("ObjectDisposedException");
			} //catch
			catch( Exception e )
			{
				Debug.WriteLine("BeginAccept Exception " + e.ToString() );
				Service.m_SocketStatus = SocketStatusType.Error;
				Service.m_Error = e;
				if ( Service.SocketExceptionEvent != null )
					Service.SocketExceptionEvent(Service, e, SocketExceptionType.BeginAccept);
			} //catch
        } //SocketAccept

		//----------------------------------------------------------------------------------
		// client 端與服務建立通訊
		//----------------------------------------------------------------------------------
		private void SocketConnect(IAsyncResult ar)
		{
			MySocket Connection = (MySocket)ar.AsyncState;

			try
			{
                // On failure the status returns to Unconnect, so Open may be called again to
                // retry.
                Connection.m_so.EndConnect(ar);
				Debug.WriteLine("連線已建立");
			} //try
			catch( Exception e )
			{
				Debug.WriteLine("EndConnect Exception " + e.ToString() );
				Connection.m_SocketStatus = SocketStatusType.Unconnect;
				Connection.m_Error = e;
				if ( Connection.SocketExceptionEvent != null )
					Connection.SocketExceptionEvent(Connection, e, SocketExceptionType.Connect);
				return;
			} //catch

			Connection.m_SocketStatus = SocketStatusType.Connected;
			Connection.m_AliveTime = DateTime.Now;
			// The receive chain starts before SocketConnectedEvent is raised, so
			// SocketReceivedEvent can fire while connected handlers are still running.
			try
			{
				Connection.m_ReceBuffer = new Byte[Connection.m_ReceBufferLength];
				Connection.m_so.BeginReceive(Connection.m_ReceBuffer, 0, Connection.m_ReceBuffer.Length, 
					SocketFlags.None, new AsyncCallback(SocketReceive), Connection);
			}
			catch( Exception e )
			{
				Debug.WriteLine("BeginReceive Exception " + e.ToString() );
				Connection.m_SocketStatus = SocketStatusType.Error;
				Connection.m_Error = e;
				if ( Connection.SocketExceptionEvent != null )
					Connection.SocketExceptionEvent(Connection, e, SocketExceptionType.BeginReceive);
			} //catch

			// Raised even when BeginReceive failed above; in that case SocketStatus is Error.
			if ( Connection.SocketConnectedEvent != null )
				Connection.SocketConnectedEvent(Connection);
        } //SocketConnect()

        //----------------------------------------------------------------------------------
        // 連線取得資訊
		//----------------------------------------------------------------------------------
		private void SocketReceive(IAsyncResult ar)
		{
			MySocket Connection = (MySocket)ar.AsyncState;

			try
			{
                // EndReceive returns how many bytes this read placed at the start of m_ReceBuffer.
                // Zero means the remote side closed the connection in an orderly way.
                Connection.m_ReceByte = (UInt64)Connection.m_so.EndReceive(ar);
                if (Connection.m_ReceByte > 0)
                {
                    Connection.m_AliveTime = DateTime.Now;
                    Connection.m_ReceBytes += Connection.m_ReceByte;
                    Debug.WriteLine("EndReceive ReceByte=" + Connection.m_ReceByte + " ReceBytes=" + Connection.m_ReceBytes );
                    if ( Connection.SocketReceivedEvent != null )
					{
						// Only the bytes read are copied into a new array, because m_ReceBuffer is
						// reused or replaced for the next read. With no handler attached, the
						// bytes are counted and dropped.
						Byte[] MyBuffer = new Byte[Connection.m_ReceByte];
						Array.Copy(Connection.m_ReceBuffer, 0, MyBuffer, 0, (int)Connection.m_ReceByte);
                        Connection.SocketReceivedEvent(Connection, MyBuffer);

                        // A handler may have closed the socket. In that case the disconnect event
                        // is raised here, and the status is left as it was.
                        if (Connection.so.Connected == false)
                        {
                            if (Connection.SocketDisconnectedEvent != null)
                                Connection.SocketDisconnectedEvent(Connection);
                        } //if
                    } //if
				} //if
                else
                {
                    Debug.WriteLine("連線中斷");
                    Connection.m_SocketStatus = SocketStatusType.Disconnected;
                    if (Connection.SocketDisconnectedEvent != null)
                        Connection.SocketDisconnectedEvent(Connection);
                    return;
                }
			} //try
            catch (ObjectDisposedException) // 連線中斷
            {
                Debug.WriteLine("連線中斷");
                Connection.m_SocketStatus = SocketStatusType.Disconnected;
                if (Connection.SocketDisconnectedEvent != null)
                    Connection.SocketDisconnectedEvent(Connection);
                return;
            } //catch
            catch (System.Net.Sockets.SocketException) // 當某端沒有Close, 卻突然中斷連線時
            {
                // A reset or abort by the peer lands here and is treated as a disconnect, not as
                // an error.
                Debug.WriteLine("Disconnect by Remote Side");
                Connection.m_SocketStatus = SocketStatusType.Disconnected;
                if (Connection.SocketDisconnectedEvent != null)
                    Connection.SocketDisconnectedEvent(Connection);
                return;
            } //catch
			catch( Exception e )
			{
				Debug.WriteLine("EndReceive Exception " + e.ToString() );
				Connection.m_SocketStatus = SocketStatusType.Error;
				Connection.m_Error = e;
				if ( Connection.SocketExceptionEvent != null )
					Connection.SocketExceptionEvent(Connection, e, SocketExceptionType.Receive);
				return;
			} //catch

			// Grows the buffer when a read fills at least half of it. With 1024 bytes, a 512-byte
			// read makes the next buffer 2048, while a 511-byte read keeps 1024. There is no upper
			// limit.
			if ( Connection.m_ReceByte >= Connection.m_ReceBufferLength / 2 )
			{
				Connection.m_ReceBufferLength *= 2;
				Connection.m_ReceBuffer = new Byte[Connection.m_ReceBufferLength];
			} //if

			try
			{
				// Re-arms only while the socket is still connected; otherwise the receive chain
				// ends here.
				if ( Connection.m_so.Connected )
				    Connection.m_so.BeginReceive(Connection.m_ReceBuffer, 0, Connection.m_ReceBuffer.Length, 
					    SocketFlags.None, new AsyncCallback(SocketReceive), Connection);
			}
			catch( Exception e )
			{
				Debug.WriteLine("BeginReceive Exception " + e.ToString() );
				Connection.m_SocketStatus = SocketStatusType.Error;
				Connection.m_Error = e;
				if ( Connection.SocketExceptionEvent != null )
					Connection.SocketExceptionEvent(Connection, e, SocketExceptionType.BeginReceive);
			} //catch
        } //SocketReceive()


		private void SocketSend(IAsyncResult ar)
		{
			MySocket Connection = (MySocket)ar.AsyncState;

			try
			{
                // EndSend reports the bytes sent; a zero count is neither added to the total nor
                // reported.
                UInt64 len = (UInt64)Connection.m_so.EndSend(ar);
				if ( len > 0 )
				{
					Connection.m_SendBytes += len;
					if ( Connection.SocketSentEvent != null )
						Connection.SocketSentEvent(Connection, len);
				} //if
			} //try
			catch( Exception e )
			{
				Debug.WriteLine("EndSend Exception " + e.ToString() );
				Connection.m_SocketStatus = SocketStatusType.Error;
				Connection.m_Error = e;
				if ( Connection.SocketExceptionEvent != null )
					Connection.SocketExceptionEvent(Connection, e, SocketExceptionType.Send);
			} //catch
		} //SocketSend

		
	} //class MySocket
}
