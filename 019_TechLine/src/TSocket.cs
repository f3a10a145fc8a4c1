/*
 * Builds fixed-layout request packets and sends them over the inherited socket connection,
 * discarding any exception the send throws. There are four requests: a one-byte time request, a
 * service request, a 105-byte user record, and a commodity registration whose bytes come from
 * PowClass. Text fields are encoded with Encoding.Default into fixed offsets, and the user record
 * pads its fields with spaces.
 */
using System;
using System.Net;
using Jalnotec.Client;
using TechLine;

namespace TechLine
{
	/// <summary>
	/// 技術線發展於相關Present中負責與AP的連線，
	/// 繼承SocketClient改寫部分sendstring
	/// </summary>
	internal class TSocket : SocketClient
	{
        private const byte REQ_SERVICE = 0xEF;
        private const byte MSG_TIME = 0x40;
        private const byte REQ_TIME = 0x50;

        public TSocket(string ServerIP, int ServerPort)
            : base(ServerIP, ServerPort)
        {

        }

        public void RequestTime()
        {
            byte[] sendData;
            try
            {
                // The literal has the same value as REQ_TIME.
                sendData = new byte[1] { 0x50 };
                this.Send(sendData);
            }
            catch (Exception)
            {
            }
        }

        private const byte REP_USER = 0x60;
		public void RequestService( string ServiceName )
        {
            // 5 header bytes plus room for a 32-byte name; bytes after the name stay zero.
            byte[] sendData = new byte[37];
			try
			{
                sendData[0] = 0xEF; //主機主要呼叫代號[MessageSort]
                sendData[1] = 0x00; //辨識符[MessageID]第1byte
                sendData[2] = 0x00; //辨識符[MessageID]第2byte
                sendData[3] = 0x00; //辨識符[MessageID]第3byte
                sendData[4] = 0x00; //辨識符[MessageID]第4byte
                System.Text.Encoding.Default.GetBytes(ServiceName, 0, ServiceName.Length, sendData, 5);
                this.Send(sendData);
            }
			catch( Exception )
			{
			}
		}

		public void SendUKXX( string UK )
		{
			string SystemID = "K_LINE";
			string Port = "1";
			string MachineIP = "127.0.0.1";
			string ClientVersion = "1.0.5.6";

			// The first address that the local host name resolves to is sent as the machine IP.
			System.Net.IPHostEntry IPEntry = System.Net.Dns.Resolve(System.Net.Dns.GetHostName());
			MachineIP = IPEntry.AddressList[0].ToString();

			// Layout: 0x60 at 0, 20-byte fields at 1, 21 and 41, 2-byte fields at 61 and 63,
			// version at 65 and IP at 85, 105 bytes in total; longer strings are cut to their
			// field width.
			byte[] data = new byte[105] ;
			data[0] = REP_USER;
			System.Text.Encoding.Default.GetBytes( SystemID.PadRight(20,' '), 0, 20, data, 1);
			System.Text.Encoding.Default.GetBytes( UK.PadRight(20,' '), 0, 20, data, 21);
			System.Text.Encoding.Default.GetBytes( SystemID.PadRight(20,' '), 0, 20, data, 41);
			System.Text.Encoding.Default.GetBytes( Port.PadRight(2,' '), 0, 2, data, 61);
			System.Text.Encoding.Default.GetBytes( Port.PadRight(2,' '), 0, 2, data, 63);
			System.Text.Encoding.Default.GetBytes( ClientVersion.PadRight(20,' '), 0, 20, data, 65);
			System.Text.Encoding.Default.GetBytes( MachineIP.PadRight(16,' '), 0, 16, data, 85);
			try
			{
				this.Send( data );
			}
			catch( Exception )
			{
			}
		}
		public void RequestStock( PowClass PowPoint )
		{
            // Nothing is logged or sent for a null PowClass.
            if (PowPoint == null) return;
			System.Console.Out.WriteLine( TechLineControl.DebugHead + "送出註冊資訊" );
			byte[] data = PowPoint.GetCommodityRegisterData();
			System.Console.Out.WriteLine( TechLineControl.DebugHead + UserDefine.PrintByteArray( data ) );
			try
			{
				this.Send( data );
			}
			catch( Exception )
			{
			}
        }

	}
}
