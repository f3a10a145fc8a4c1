using System.Net;
using System;
using System.Net.Sockets;

namespace DALREBEX.ETCLibrary 
{
    #region 列舉NTP資料型態
    /// <summary>
    /// 列舉NTP的Mode欄位
    /// </summary>
    public enum _Mode : int
    {
        /// <summary>
        /// 這個值大多為套件的發送者
        /// </summary>
        SymmetricActive = 0,
        /// <summary>
        /// 這個值大多為套件的接收者
        /// </summary>
        SymmetricPassive = 1,
        /// <summary>
        /// 這個值大多為套件的發送者
        /// </summary>
        Client = 2,
        /// <summary>
        /// 這個值大多為套件的接收者
        /// </summary>
        Server = 3,
        /// <summary>
        /// 這個值大多為套件的發送者
        /// </summary>
        Broadcast = 4,
        /// <summary>
        /// 不明
        /// </summary>
        Unknown = 5
    }
    /// <summary>
    /// 列舉NTP的Stratum欄位
    /// </summary>
    public enum _Stratum : int
    {
        /// <summary>
        /// 未指定
        /// </summary>
        Unspecified = 0,
        /// <summary>
        /// 主要參考聽，(e.g., 無線電鐘)
        /// </summary>
        PrimaryReference = 1,
        /// <summary>
        /// 副要參考源，(e.g., NTP Server)
        /// </summary>
        SecondaryReference = 2,
        /// <summary>
        /// Reserved
        /// </summary>
        Reserved = 3
    }
    /// <summary>
    /// 列舉NTP的Leap Indicator欄位
    /// </summary>
    public enum _LeapIndicator : int
    {
        /// <summary>
        /// 無警告
        /// </summary>
        NoWarning = 0,
        /// <summary>
        /// 有最後一分鐘 61秒
        /// </summary>
        LastMinute61 = 1,
        /// <summary>
        /// 有最後一分鐘 59秒
        /// </summary>
        LastMinute59 = 2,
        /// <summary>
        /// 警示中
        /// </summary>
        Alarm = 3
    }
    #endregion

    /// <summary>
    /// SNTP 用戶端 (RFC 4330) over UDP 123: Connect picks a server that answers, RequestTime asks
    /// it once and gives the local clock offset in ms ((T2 - T1) + (T3 - T4)) / 2;
    /// TransmitTimestamp is the server's transmit time (T3) as local time.
    /// </summary>
    public class NTPClient
    {
        public const int NTPPort = 123;
        private const int NTPDataLength = 48;
        private static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private string mHost;
        private IPEndPoint mEndPoint = null;
        private byte[] mData = new byte[NTPDataLength];
        /// <summary> 等待回應的時間 (ms) </summary>
        public int TimeOut = 3000;
        public int Port = NTPPort;

        public NTPClient(string host)
        {
            mHost = host;
        }

        public _LeapIndicator LeapIndicator
        {
            get { return (_LeapIndicator)(mData[0] >> 6); }
        }

        public int VersionNumber
        {
            get { return (mData[0] & 0x38) >> 3; }
        }

        public _Mode Mode
        {
            get
            {
                int m = mData[0] & 0x07;
                if (m >= 1 && m <= 5) return (_Mode)(m - 1);
                return _Mode.Unknown;
            }
        }

        public _Stratum Stratum
        {
            get
            {
                if (mData[1] == 0) return _Stratum.Unspecified;
                if (mData[1] == 1) return _Stratum.PrimaryReference;
                if (mData[1] <= 15) return _Stratum.SecondaryReference;
                return _Stratum.Reserved;
            }
        }

        public DateTime OriginateTimestamp
        {
            get { return ReadTimestamp(24).ToLocalTime(); }
        }

        public DateTime ReceiveTimestamp
        {
            get { return ReadTimestamp(32).ToLocalTime(); }
        }

        public DateTime TransmitTimestamp
        {
            get { return ReadTimestamp(40).ToLocalTime(); }
        }

        /// <summary>
        /// Resolves host to the endpoint that RequestTime asks (UDP: nothing is sent yet).
        /// </summary>
        public bool Connect(string host)
        {
            mHost = host;
            mEndPoint = null;
            IPAddress ip;
            if (!IPAddress.TryParse(host, out ip))
            {
                ip = null;
                foreach (IPAddress a in Dns.GetHostAddresses(host))
                {
                    if (a.AddressFamily == AddressFamily.InterNetwork) { ip = a; break; }
                }
                if (ip == null) return false;
            }
            mEndPoint = new IPEndPoint(ip, Port);
            return true;
        }

        /// <summary>
        /// One SNTP exchange with the connected server; offsetMs is how far the local clock is
        /// behind the server (add it to local time to get server time).
        /// </summary>
        public bool RequestTime(out double offsetMs)
        {
            offsetMs = 0;
            if (mEndPoint == null) return false;
            byte[] request = new byte[NTPDataLength];
            request[0] = 0x1B; // LI 0, version 3, mode 3 (client)
            using (Socket so = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                so.ReceiveTimeout = TimeOut;
                so.SendTimeout = TimeOut;
                try
                {
                    so.Connect(mEndPoint);
                    DateTime t1 = DateTime.UtcNow;
                    WriteTimestamp(request, 40, t1);
                    so.Send(request);
                    byte[] reply = new byte[NTPDataLength];
                    int n = so.Receive(reply);
                    DateTime t4 = DateTime.UtcNow;
                    if (n < NTPDataLength) return false;
                    int mode = reply[0] & 0x07;
                    if (mode != 4 && mode != 5) return false; // server or broadcast
                    if ((reply[0] >> 6) == 3) return false;     // alarm: server not synchronised
                    mData = reply;
                    DateTime t2 = ReadTimestamp(32);
                    DateTime t3 = ReadTimestamp(40);
                    offsetMs = ((t2 - t1).TotalMilliseconds + (t3 - t4).TotalMilliseconds) / 2.0;
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        private DateTime ReadTimestamp(int offset)
        {
            ulong seconds = ((ulong)mData[offset] << 24) | ((ulong)mData[offset + 1] << 16) | ((ulong)mData[offset + 2] << 8) | mData[offset + 3];
            ulong fraction = ((ulong)mData[offset + 4] << 24) | ((ulong)mData[offset + 5] << 16) | ((ulong)mData[offset + 6] << 8) | mData[offset + 7];
            double ms = seconds * 1000.0 + fraction * 1000.0 / 4294967296.0;
            return Epoch.AddMilliseconds(ms);
        }

        private static void WriteTimestamp(byte[] data, int offset, DateTime utc)
        {
            double ms = (utc - Epoch).TotalMilliseconds;
            ulong seconds = (ulong)(ms / 1000.0);
            ulong fraction = (ulong)((ms % 1000.0) * 4294967296.0 / 1000.0);
            for (int i = 3; i >= 0; i--) { data[offset + i] = (byte)(seconds & 0xFF); seconds >>= 8; }
            for (int i = 7; i >= 4; i--) { data[offset + i] = (byte)(fraction & 0xFF); fraction >>= 8; }
        }
    }
}
