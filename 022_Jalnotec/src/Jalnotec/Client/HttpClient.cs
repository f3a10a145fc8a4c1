using System;
using System.IO;
using System.Net;
using System.Threading;
using Wealth.Sockets;

namespace Jalnotec.Client
{
	/// <summary>
	/// 台股行情 HTTP 客戶端, used instead of the TCP link when quotes go through a proxy. It asks
	/// http://url:port/?Stocks=2330,2317, (GET, through mWproxy when useProxy) every
	/// poll_intervalMilliseconds and at once after Send(); the answer body holds the same framed
	/// packets as the TCP link (1C lenLo lenHi payload sum), de-framed by 026 WealthSocket and
	/// handed one payload at a time to DataArrivalEvent.
	/// </summary>
	public class HttpClient
	{
		public delegate void DataArrivalHandler(byte[] ReadData, int ReadBytes);
		public delegate void LoseConnectionHandler(Exception ex);
		public delegate void ConnectedSuccessHandler();

		public event DataArrivalHandler DataArrivalEvent;
		public event LoseConnectionHandler LoseConnectionEvent;
		public event ConnectedSuccessHandler ConnectedSuccessEvent;

		public WebProxy mWproxy = null;
		/// <summary> 訂閱的股票代號, "2330,2317," </summary>
		public string Stocks = "";
		public int poll_intervalMilliseconds = 1000;

		private string mUrl;
		private int mPort;
		private bool mUseProxy;
		private bool mRunning = false;
		private bool mConnected = false;
		private bool mLoseReported = false;
		private Thread mThread = null;
		private AutoResetEvent mWake = new AutoResetEvent(false);
		private WealthSocket mDeframer;

		public HttpClient(string url, int port, bool useProxy)
		{
			mUrl = url;
			mPort = port;
			mUseProxy = useProxy;
			mDeframer = new WealthSocket(url, port, false);
			mDeframer.DataReceiveEvent += new WealthSocket.DataReceive(Deframer_DataReceiveEvent);
		}

		/// <summary> Proxy 位址 ("host:port" or a URI) </summary>
		public string ProxyAddress
		{
			get { return mWproxy == null || mWproxy.Address == null ? "" : mWproxy.Address.ToString(); }
			set { mWproxy = (value == null || value == "") ? null : new WebProxy(value); }
		}

		public void StartClient()
		{
			if (mRunning) return;
			mRunning = true;
			mThread = new Thread(new ThreadStart(PollLoop));
			mThread.IsBackground = true;
			mThread.Start();
		}

		/// <summary> 送出訂閱 (Stocks) now </summary>
		public void Send()
		{
			mWake.Set();
		}

		public void CloseConnect()
		{
			mRunning = false;
			mConnected = false;
			mWake.Set();
		}

		private string RequestUrl()
		{
			string baseUrl = mUrl.StartsWith("http://") || mUrl.StartsWith("https://") ? mUrl : "http://" + mUrl;
			return baseUrl.TrimEnd('/') + ":" + mPort + "/?Stocks=" + Uri.EscapeDataString(Stocks == null ? "" : Stocks);
		}

		private void PollLoop()
		{
			while (mRunning)
			{
				try
				{
					HttpWebRequest req = (HttpWebRequest)WebRequest.Create(RequestUrl());
					req.Proxy = (mUseProxy && mWproxy != null) ? (IWebProxy)mWproxy : null;
					req.Method = "GET";
					byte[] body;
					using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
					using (Stream rs = resp.GetResponseStream())
					using (MemoryStream ms = new MemoryStream())
					{
						rs.CopyTo(ms);
						body = ms.ToArray();
					}
					if (!mConnected)
					{
						mConnected = true;
						mLoseReported = false;
						if (ConnectedSuccessEvent != null) ConnectedSuccessEvent();
					}
					if (body.Length > 0)
						mDeframer.WealthSocket_SocketReceivedEvent(null, body);
				}
				catch (Exception ex)
				{
					if (mConnected || !mLoseReported)
					{
						mConnected = false;
						mLoseReported = true;
						if (LoseConnectionEvent != null) LoseConnectionEvent(ex);
					}
				}
				mWake.WaitOne(poll_intervalMilliseconds);
			}
		}

		private void Deframer_DataReceiveEvent(byte[] data)
		{
			if (DataArrivalEvent != null)
				DataArrivalEvent(data, data.Length);
		}
	}
}
