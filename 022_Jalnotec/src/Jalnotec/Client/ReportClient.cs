/*
 * Keeps a socket connection to a report server, logs in with the credentials held in a
 * ClientLogin, and turns the server's binary packets into callRequestEvent notifications. The
 * constructor parses a comma-separated port list and builds the SocketClient. Start then connects,
 * and the connected callback sends the login once the login data is complete. Incoming packets are
 * dispatched on their first byte: order and fill records arrive in batches bracketed by begin and
 * end packets, are counted, and are acknowledged when the count matches. On a lost connection the
 * client raises Disconnected and switches the socket to the next port for the automatic reconnect.
 */
using System;
using System.Collections;
using Jalnotec.Common;
using System.Text;
using Jalnotec.Messages;

namespace Jalnotec.Client
{
	/// <summary>
	/// Owns one SocketClient and the per-batch counters that its data callback updates, so all
	/// packet handling depends on the order in which packets arrive on that socket.
	/// </summary>
	public class ReportClient : IDisposable
	{
		/// <summary>
		/// Clears the ready flag before stopping the socket, then drops the reference so a later
		/// Start or Stop does nothing; any failure is only logged.
		/// </summary>
		public void Dispose()
		{
			try 
			{
				isReportServerReady = false;

                if (clientReportServer != null)
                {
                    try 
					{
                        clientReportServer.StopClient();
                        clientReportServer = null;
                    }
                    catch(Exception ex) 
					{
						EventLogs.WriteLine("ReportClient.Dispose"+ex.ToString());
					}
                }
			}
			catch (Exception ex) 
			{
				EventLogs.WriteErrorLog("ReportClient Dispose事件 : "+ex.ToString());
			}
		}

		/// <summary>
		/// The order matters: ReportServerURI is set first so the port setter's error log can
		/// include the host, and the port list must be parsed before InitializeComponent reads its
		/// first entry; InitializeComponent runs even if this block threw.
		/// </summary>
		public ReportClient(string serverip,string serverportList,ClientLogin cl)
		{
            try
            {
                ReportServerURI = serverip;
                // Goes through the property setter, which fills aReportServerPort.
                sReportServerPort_List_P = serverportList;
                CL = cl;
                //initilization data queue
                socketDataQueue = new Queue();
                // Start, Stop and pushQueue lock this wrapper's SyncRoot, so clearing and
                // enqueuing never interleave.
                SynSocketDataQueue = Queue.Synchronized(socketDataQueue);
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("ReportClient(string serverip, string serverportList) 錯誤: " + serverip + ":" + serverportList + "\t" + ex.ToString());
            }
			
			InitializeComponent();
		}


		#region Event宣告
		/// <summary>
		/// Subscribers receive these values; the aliases below share their targets' numbers, so a
		/// handler cannot tell SendAction from SendReportMessage, Report or ReportRead from
		/// SendReportMessage_Alarm, or Disconnect from Disconnected.
		/// </summary>
		public new enum RequestType:int
		{
			Logout = 0,
			SendReportMessage,
			tbOI,
			SendReportMessage_Alarm,
			Connected,
			Disconnected,
			Message,
			OMS_Message,
			Facility,
			SyncTime,
			// Names the other parts use: begin/end of a batch, one order/fill record, a lost link.
			SendAction = SendReportMessage,
			ReportRead = SendReportMessage_Alarm,
			Report = SendReportMessage_Alarm,
			Disconnect = Disconnected
		}

        /// <summary>
        /// Pairs an event type with its payload so both travel through the synchronized queue as
        /// one item.
        /// </summary>
        private class dataQueue
        {
            public RequestType type;
            public object data;
            public dataQueue(RequestType type, object data)
            {
                this.type = type;
                this.data = data;
            }
        }

		/// <summary>
		/// 成交回報、OMS回報要求事件, 包含連線成功Connected、斷線Disconnected、主動登出(強迫登出)、收到成交回報等處理
		/// </summary>
		public delegate void callRequest_Event_Type(RequestType requsetType, object data);
		/// <summary>
		/// Raised with Connected after the login is sent, Disconnected on a lost link, Logout or
		/// Message with a reason text, SendReportMessage with a decoded begin or end packet, and
		/// SendReportMessage_Alarm with each decoded order or fill record.
		/// </summary>
		public  event callRequest_Event_Type callRequestEvent;

		/// <summary>
        /// 成交回報、OMS回報要求檢視登入資訊是否已完整事件, 如登入帳號, 密碼, 
		/// </summary>
        public delegate bool checkRequest_Event_Type(ClientLogin cl);
		public  event checkRequest_Event_Type checkRequestEvent;

		#endregion


		#region ReportServer 監發伺服器
		/// <summary>
		/// Null when InitializeComponent rejected the host or port, in which case Start and Stop do
		/// nothing.
		/// </summary>
		public SocketClient clientReportServer = null;
		private bool isReportServerReady = false;//客戶端是否已可送資料給ReportServer
		private bool CanSendLogin_clientReportServer = false;//是否允許送出登入指令

		/// <summary>
		/// Copied onto the socket by Start, which is how a proxy assigned after construction
		/// reaches the connection.
		/// </summary>
		public System.Net.WebProxy proxy = null;
		/// <summary>
		/// Cast to a byte and sent as the user type in the login packet.
		/// </summary>
		public int ConnectionType = 2;
		private string ReportServerURI = "";
		string sReportServerPort_List="";
		/// <summary>
		/// Assigning an empty string falls back to "80". Each entry is trimmed, prefixed with "0"
		/// and reparsed, so " 443" becomes "443" and an empty entry becomes "0". A non-numeric
		/// entry throws, and the exception is caught and logged.
		/// </summary>
		private string sReportServerPort_List_P
		{
			get
			{
				return (sReportServerPort_List);
			}
			set
			{
				try
				{
					sReportServerPort_List=value;
					aReportServerPort=null;
					if(sReportServerPort_List=="")
					{
						sReportServerPort_List="80";
					}
					aReportServerPort = sReportServerPort_List.Split(',');
					if(aReportServerPort!=null && aReportServerPort.Length>0)
					{
						for(int i=0;i<aReportServerPort.Length;i++)
						{
							aReportServerPort[i]=int.Parse("0"+aReportServerPort[i].Trim()).ToString();
						}
					}

				}
				catch(Exception ex)
				{
					EventLogs.WriteLine("解析成交回報伺服器Port設定值錯誤 : "+ReportServerURI+":"+sReportServerPort_List+"\t"+ex.ToString());
				}
			}
		}
		private int maxContinuousReconnectCounts=50;
		private int ContinuousReconnectCounts = 0;

		//登入資訊
		ClientLogin CL;

		/// <summary>
		/// Reset to DateTime(0) on each connect and set to the local time whenever an exist or
		/// heartbeat packet is decoded.
		/// </summary>
		private DateTime lasttime_ReportServer_ExistTime = new DateTime(0);

		/// <summary>
		/// Holds the server time carried by the latest exist or heartbeat packet.
		/// </summary>
		DateTime serverTime = new DateTime();
		private string[] aReportServerPort;
		/// <summary>
		/// Port on which data last arrived. nextReportServerPort returns it once, then resets it to
		/// zero.
		/// </summary>
		private int ReportServer_preWorkPort = 0;

		
		public Queue socketDataQueue;
        private Queue SynSocketDataQueue;

        /// <summary>
        /// Record count announced by the last fill begin packet; rec_strikeID_counter counts the
        /// records actually received since then.
        /// </summary>
        private int strikeID_counter = 0;
        /// <summary>
        /// Record count announced by the last order begin packet; rec_trustID_counter counts the
        /// records actually received since then.
        /// </summary>
        private int trustID_counter = 0;
        private int rec_trustID_counter = 0;
        private int rec_strikeID_counter = 0;
        /// <summary>
        /// Key text sent back in the order-batch acknowledgement: the first record's fields, plus
        /// ";" and the last record's fields once the announced count is reached.
        /// </summary>
        private string trustID_ok_key_string = "";
        private string strikeID_ok_key_string = "";
		

		/// <summary>
		/// 連結成交回報伺服器
		/// </summary>
		public void Start()
		{
			// Flags and the queue are reset before connecting, so nothing left over from a
			// previous session is treated as current.
			if(clientReportServer!=null)
			{
                isReportServerReady = false;
                CanSendLogin_clientReportServer = false;
                if (SynSocketDataQueue != null)
                {
                    lock (SynSocketDataQueue.SyncRoot)
                    {
                        SynSocketDataQueue.Clear();
                    }
                }
                if(proxy!=null)
				{
					clientReportServer.mWproxy=proxy;
				}
				EventLogs.WriteLine("開始連結成交回報伺服器:"+clientReportServer.mHostName+":"+clientReportServer.mPort+"...");
				// The login is not sent here; it follows from the ConnectedSuccessEvent callback
				// once the socket is up.
				clientReportServer.StartClient();

            }
        }
        private int process_counter;

		/// <summary>
		/// 中斷成交回報伺服器連線
		/// </summary>
		public void Stop()
		{
			if(clientReportServer!=null)
			{
				isReportServerReady = false;
				CanSendLogin_clientReportServer = false;
				// Turning off keepAlive before Close keeps the socket from reconnecting on its
				// own.
				clientReportServer.keepAlive=false;
                if (SynSocketDataQueue != null)
                {
                    lock (SynSocketDataQueue.SyncRoot)
                    {
                        SynSocketDataQueue.Clear();
                    }
                }

				EventLogs.WriteLine("中斷成交回報伺服器連線:"+clientReportServer.mHostName+":"+clientReportServer.mPort+"...");
				clientReportServer.Close();
			}
		}

		/// <summary>
		/// Creates the socket on the first configured port and wires its four callbacks. It enables
		/// the server heartbeat check and auto-reconnect, and sets the client heartbeat interval to
		/// 60000 ms. With a port list of ",443", the first entry parses to 0, so no socket is
		/// created and only an error is logged.
		/// </summary>
		private void InitializeComponent()
		{
			int port=0;
			try 
			{
				port=nextReportServerPort(0);
				if(ReportServerURI=="")
				{
					EventLogs.WriteLine("ReportClient() : 錯誤 : 主機位址空白");
					return;
				}
				if(port==0)
				{
					EventLogs.WriteLine("ReportClient() : 錯誤 : 主機port==0");
					return;
				}
				clientReportServer = new SocketClient(ReportServerURI, port );
				clientReportServer.DataArrivalEvent+=new SocketClient.DataArrivalHandler(clientReportServer_DataArrivalEvent);
				clientReportServer.LoseConnectionEvent+=new SocketClient.LoseConnectionHandler(clientReportServer_LoseConnectionEvent);
				clientReportServer.ConnectedSuccessEvent+=new SocketClient.ConnectedSuccessHandler(clientReportServer_ConnectedSuccessEvent);
				clientReportServer.sendHeartBeatEvent+=new SocketClient.sendHeartBeatHandler(clientReportServer_sendHeartBeatEvent);
				clientReportServer.checkServerHeartBeat = true;
				
				clientReportServer.keepAlive = true;//自動重連
				//60秒
				clientReportServer.heartbeat_intervalMilliseconds = 1*60*1000;
				if(proxy!=null)
				{
					clientReportServer.mWproxy=proxy;
				}
				isReportServerReady=false;
				CanSendLogin_clientReportServer = false;
			}
			catch(Exception ex) 
			{
				EventLogs.WriteLine("連結成交回報伺服器socket錯誤: "+ReportServerURI+":"+port+"\t"+ex.ToString());
			}
		}

		/// <summary>
		/// 可發送ReportClient登入程序
		/// </summary>
		public void InitializeReportServer()
		{
			// Public so a caller can retry the login after the ClientLogin data becomes complete.
			// Once the ready flag is set, further calls return at once.
			try 
			{
				if(isReportServerReady)
				{
					return;
				}
				// Without a zero result code and a non-empty key, no login is sent and the ready
				// flag stays false.
				if(!CanSendLogin())
				{
					return;
				}
				CanSendLogin_clientReportServer = true;
				clientReportServer_login();
			
				isReportServerReady = true;
			}
			catch(Exception ex) 
			{
				EventLogs.WriteErrorLog("開始送登入, 並開始收回報錯誤 : "+ex.ToString());
			}
		}

		private void clientReportServer_login()
		{
			try
			{
				EventLogs.WriteLine("傳送註冊資訊給成交回報主機");

				// The login carries the key as ASCII bytes, the user type from ConnectionType and
				// the socket's local IP address.
				MsgReport msgLoginRequest = new MsgReport();
				msgLoginRequest.key=System.Text.Encoding.ASCII.GetBytes(CL.xmlUK);
				msgLoginRequest.usertype=(byte)ConnectionType;
				msgLoginRequest.laddr=System.Text.Encoding.ASCII.GetBytes(clientReportServer.IPAddress);
				clientReportServer.Send(msgLoginRequest.getLoginMessage());
				isReportServerReady=true;
				// Connected is raised as soon as the login bytes are sent; the server's login
				// response (type 238) is only logged.
				Trigger_callRequestEvent(RequestType.Connected,null);
			}
			catch(Exception ex) 
			{
				EventLogs.WriteLine("傳送註冊資訊給成交回報主機錯誤 : "+ex.ToString());
			}
		} 

		#region 成交回報Server動作事件
		/// <summary>
		/// 送出委託要求，並回傳送出委託流水號
		/// </summary>
        public string clientReportServer_sendOrder(string order)
        {
            // Filled by getOrderMessage through ref. The caller gets that serial number on success
            // and "-1" when sending throws.
            string sSerialNo = "";
            try
            {
                EventLogs.WriteLine("傳送委託單需求給成交回報主機");
                MsgReport orderRequest = new MsgReport();
                byte[] orderMsg = orderRequest.getOrderMessage(order, ref sSerialNo);
                // On a build failure the method returns whatever getOrderMessage left in
                // sSerialNo, which is still "" if the builder never set it.
                if (orderMsg == null || sSerialNo == "-1")
                {
                    EventLogs.WriteLine("傳送委託單需求給成交回報主機,取得封包錯誤 : sSerialNo=" + sSerialNo + "\t" + (orderMsg == null));
                    return sSerialNo;
                }
                try
                {
                    clientReportServer.Send(orderMsg);
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("傳送委託單需求給成交回報主機 clientReportServer.Send() Exception : sSerialNo=" + sSerialNo + "\t" + order + "\n" + ex.ToString());
                    return "-1";
                }
        
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("傳送委託單需求給成交回報主機 Exception : nSerialNo=" + sSerialNo.ToString() + "\t" + order + "\n" + ex.ToString());
                sSerialNo = "-1";
            }
            return sSerialNo;
        }

		#endregion

		/// <summary>
		/// With port 0, the method returns the first configured port. Otherwise it first returns
		/// the port that last delivered data, if there is one. Failing that, it moves to the entry
		/// after the current port, wrapping around, or to the first entry if the current port is
		/// not in the list. Example with "8080,443": current 443 with no recorded port gives i=1,
		/// j=(1+1)%2=0, so 8080 is returned.
		/// </summary>
		private int nextReportServerPort(int port)
		{
			
			int rtnPort = 0;
			int i=0;
			int j=0 ;
			bool ifInList=false;

			if(port==0)
			{
				if(aReportServerPort.Length>0)
				{
					rtnPort=int.Parse(aReportServerPort[0]);
				}
				else
				{
					rtnPort=80;
				}
				return (rtnPort);
			}
			// Reconnecting first on the port that last delivered data keeps a working port.
			// Because the value is cleared here, a second failure without new data moves on
			// through the list.
			if(ReportServer_preWorkPort!=0)
			{
				rtnPort=ReportServer_preWorkPort;
				ReportServer_preWorkPort=0;
				return (rtnPort);
			}
			try 
			{
				for(i=0;i<aReportServerPort.Length;i++)
				{
					if(port==int.Parse(aReportServerPort[i]))
					{
						ifInList=true;
						break;
					}
				}
				if(ifInList)
				{
					j=(i+1)%aReportServerPort.Length;
				}
				else
				{
					j=0;
				}
				if(j>=0 && j<aReportServerPort.Length)
					rtnPort=int.Parse(aReportServerPort[j]);
			}
			catch(Exception ex)
			{
				// An entry that no longer parses ends the search, and 80 is used instead.
				rtnPort=80;
				EventLogs.WriteLine("找不到成交回報主機可用port, return 80 : \t"+ex.ToString()) ;
			}
			ReportServer_preWorkPort=0;
			return(rtnPort);
		}
		

		/// <summary>
		/// Clearing the exist time marks that no exist or heartbeat packet has been seen on this
		/// connection yet.
		/// </summary>
		private void clientReportServer_ConnectedSuccessEvent()
		{
			EventLogs.WriteLine("成交回報socket連線成功 ");
			lasttime_ReportServer_ExistTime = new DateTime(0);
			
			if(CanSendLogin())
			{
				InitializeReportServer();
			}
		}

		/// <summary>
		/// Both conditions must hold: the ClientLogin result text must be exactly "0" and its key
		/// must be non-empty. CL must not be null here.
		/// </summary>
		private bool CanSendLogin()
		{
			if(CL.xmlResult!="0")
			{
				return (false);
			}
			if(CL.xmlUK == null || CL.xmlUK=="")
			{
				return (false) ;
			}
            return (true) ;
		}


		/// <summary>
		/// Runs on every lost connection while keepAlive lets the socket reconnect by itself.
		/// </summary>
		private void clientReportServer_LoseConnectionEvent(Exception ex)
		{
			isReportServerReady = false;
			CanSendLogin_clientReportServer = false;
			string sLogInfo="成交回報斷線 : "+clientReportServer.mHostName+","+clientReportServer.mPort;
			sLogInfo+="\t"+ex.ToString();
			EventLogs.WriteLine(sLogInfo);
			try
			{
                // Handler errors are caught so that the port switch below still runs.
                Trigger_callRequestEvent(RequestType.Disconnected, null);
			}
			catch(Exception ex2)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("clientReportServer_LoseConnectionEvent Trigger_callRequestEvent() Exception :" + ex2.ToString());
			}
            isReportServerReady = false;
			
            CanSendLogin_clientReportServer = true;

				// Only the socket's port is changed; the socket's reconnect uses it, and the
				// connected callback then sends the login again.
				int port=nextReportServerPort(clientReportServer.mPort);
				clientReportServer.mPort=port;

		}

		/// <summary>
		/// Each call handles one packet whose first byte is its type. Several branches send
		/// acknowledgements or replies on the same socket from inside this callback.
		/// </summary>
		private void clientReportServer_DataArrivalEvent(byte[] ReadData, int ReadBytes)
		{
            string ss = "";
            string logContext = "";
            string t_time = "";
			MsgReport msgResult=null;
			
				if (ReadData.Length<=0) return;
       
				process_counter = process_counter + 1;
			
                t_time = DateTime.Now.ToString("ss.fff");
				logContext = ss + t_time + "\t" + process_counter + "\t";
				// Records the current port as the one that works, so the next disconnect retries
				// it before moving on.
				if(ReportServer_preWorkPort==0 || ReportServer_preWorkPort!=clientReportServer.mPort)
				{
					ReportServer_preWorkPort=clientReportServer.mPort;
				}
				
				// Any packet at all counts as proof that the server is alive for the socket's
				// heartbeat check.
				clientReportServer.Lasttime_Heartbeat_server = DateTime.Now;
				byte msgType=ReadData[0];
				switch(msgType)
				{
					// A begin packet announces a batch: byte 1 is the record type (244 fills, 245
					// orders), and bytes 2 to 7 hold the record count as six ASCII digits, e.g.
					// "000003" gives 3.
					case 248: //BEGIN
						try
						{
							msgResult=new MsgReport();
							msgResult.DecodeBeginEndMessages(ReadData);

							Trigger_callRequestEvent(RequestType.SendReportMessage,msgResult);

							switch(ReadData[1])
							{
								case 244: //期貨成交是244 台指
                                    strikeID_counter = int.Parse(System.Text.Encoding.ASCII.GetString(ReadData, 2, 6));
                                    rec_strikeID_counter = 0;
                                    strikeID_ok_key_string = "";
                                    logContext += "MATCH BEGIN:" + strikeID_counter;
									break;
								case 245://期貨委託是245
                                    trustID_counter = int.Parse(System.Text.Encoding.ASCII.GetString(ReadData, 2, 6));
                                    rec_trustID_counter = 0;
                                    trustID_ok_key_string = "";
                                    logContext += "TRUST BEGIN:" + trustID_counter;
									break;
								default:
									logContext+="Other BEGIN:"+System.Text.Encoding.ASCII.GetString(ReadData,1,1);
									break;	
							}
							EventLogs.WriteReportLog(logContext);
						}
						catch(Exception ex)
						{
							EventLogs.WriteReportLog("MsgReport.beginID : "+ex.ToString());
						}
						break;
					// The acknowledgement is sent only if exactly the announced number of records
					// arrived. The received count is reset afterwards either way, so a short batch
					// is simply not acknowledged.
					case 249: //END
						try
						{
							msgResult=new MsgReport();
							msgResult.DecodeBeginEndMessages(ReadData);
							Trigger_callRequestEvent(RequestType.SendReportMessage,msgResult);

							switch(ReadData[1])
							{
                                case 244: //期貨成交是244 台指
                                    if (rec_strikeID_counter == strikeID_counter)
                                    {
                                        clientReportServer.Send(MsgReport.getOKMessage(244, rec_strikeID_counter, strikeID_ok_key_string));
                                    }
									logContext+="MATCH END:"+strikeID_counter;

                                    rec_strikeID_counter = 0;
									break;
                                case 245: //期貨委託是245
                                    if (rec_trustID_counter == trustID_counter)
                                    {
                                        clientReportServer.Send(MsgReport.getOKMessage(245, rec_trustID_counter, trustID_ok_key_string));
                                    }
									logContext+="TRUST END:"+trustID_counter;
                                    rec_trustID_counter = 0;
									break;
								default:
									logContext+="Other END:"+System.Text.Encoding.ASCII.GetString(ReadData,1,1);
									break;	
							}
							EventLogs.WriteReportLog(logContext);
						}
						catch(Exception ex)
						{
							EventLogs.WriteReportLog("MsgReport.endID : "+ex.ToString());
						}
						break;

					// Example with 3 announced records A, B, C: A starts the key as "A" and the
					// count becomes 1; B gives 2; C gives 3, which equals the announced count, so
					// the key becomes "A;C". The end packet then acknowledges 3 with "A;C". A
					// one-record batch yields "A;A".
					case 244: //成交
                        try
                        {
                            msgResult = new MsgReport();
                            msgResult.DecodeMessages(ReadData);
                            // A record that fails to decode throws before the count is raised,
                            // which leaves the batch short and suppresses its acknowledgement.
                            if (rec_strikeID_counter == 0)
                            {
                                strikeID_ok_key_string = msgResult.ordno + "," + msgResult.ordtype + "," + msgResult.code + "," + msgResult.closeTRD;
                            }

                            rec_strikeID_counter = rec_strikeID_counter + 1;
                            if (strikeID_counter == rec_strikeID_counter)
                            {
                                strikeID_ok_key_string += ";" + msgResult.ordno + "," + msgResult.ordtype + "," + msgResult.code + "," + msgResult.closeTRD;
                            }
                            Trigger_callRequestEvent(RequestType.SendReportMessage_Alarm, msgResult);
                            logContext += "MATCH: " + rec_strikeID_counter + "\t";
                            logContext = logContext + msgResult.code + "\t" + msgResult.qty + "\t" + msgResult.TRDTimes + "\t" + msgResult.TRDqty + "\t" + msgResult.closeTRD + "\t" + msgResult.ordno + "\t" + msgResult.ordtype + "\t" + msgResult.comno + "\t" + msgResult.comYM + "\t" + msgResult.ps + "\t" + msgResult.qty + "\t" + msgResult.trdprc + "\t" + msgResult.TRDqty + "\t" + msgResult.TRDTimes + "\t" + msgResult.userid + "\t" + msgResult.timenow + "\t" + msgResult.odrdt + "\t" + msgResult.Company + "\t" + msgResult.REMARK;
                            EventLogs.WriteReportLog(logContext);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("MsgReport.strikeID:" + ex.ToString());
                        }
                        break;
					// Same counting and key building as for fills, using the order counters. Here
					// the event is raised after the log text is built.
					case 245: //委託

                        try
                        {
                            msgResult = new MsgReport();
                            msgResult.DecodeMessages(ReadData);
                            if (rec_trustID_counter == 0)
                            {
                                trustID_ok_key_string = msgResult.ordno + "," + msgResult.ordtype + "," + msgResult.code + "," + msgResult.closeTRD;
                            }
                            rec_trustID_counter = rec_trustID_counter + 1;
                            if (trustID_counter == rec_trustID_counter)
                            {
                                trustID_ok_key_string += ";" + msgResult.ordno + "," + msgResult.ordtype + "," + msgResult.code + "," + msgResult.closeTRD;
                            }
                            logContext += "TRUST: " + rec_trustID_counter + "\t";

                            logContext = logContext + msgResult.code + "\t" + msgResult.qty + "\t" + msgResult.TRDTimes + "\t" + msgResult.TRDqty + "\t" + msgResult.closeTRD + "\t" + msgResult.ordno + "\t" + msgResult.ordtype + "\t" + msgResult.comno + "\t" + msgResult.comYM + "\t" + msgResult.ps + "\t" + msgResult.qty + "\t" + msgResult.trdprc + "\t" + msgResult.TRDqty + "\t" + msgResult.TRDTimes + "\t" + msgResult.userid + "\t" + msgResult.timenow + "\t" + msgResult.odrdt + "\t" + msgResult.Company + "\t" + msgResult.REMARK;

                            Trigger_callRequestEvent(RequestType.SendReportMessage_Alarm, msgResult);
                            EventLogs.WriteReportLog(logContext);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("MsgReport.trustID:" + ex.ToString());
                        }
						break;

					
					// Byte 1 is the reason code. Codes 1 to 4 and any unknown code stop
					// auto-reconnect, close the socket and raise Logout with the reason text. Code
					// 5 leaves keepAlive on and raises only Message.
					case 242: //強迫登出封包
						try
						{

							logContext += "kickID="+ReadData[1].ToString("X2");
							switch(ReadData[1])
							{
								case 1:
                                    ss = "不合法登入資訊";
                                    logContext += "\t" + ss;
									clientReportServer.keepAlive =false;
									clientReportServer.Close();
									Trigger_callRequestEvent(RequestType.Logout,ss);
									break;
								case 2:
                                    ss = "重覆登入，有另一個工具或電腦使用相同帳號登入";
                                    logContext += "\t" + ss;
									clientReportServer.keepAlive =false;
									clientReportServer.Close();
									Trigger_callRequestEvent(RequestType.Logout,ss);
									break;
								case 3:
                                    ss = "成交回報主機即將斷線，請您重新登入";
                                    logContext += "\t" + ss;
									clientReportServer.keepAlive =false;
									clientReportServer.Close();
									Trigger_callRequestEvent(RequestType.Logout,ss);
									break;
								case 4:
                                    ss = "回報主機已達連線上限, \n若您繼續使用可能收不到委託、成交回報資訊";
                                    logContext += "\t" + ss;
									clientReportServer.keepAlive =false;
									clientReportServer.Close();
									Trigger_callRequestEvent(RequestType.Logout,ss);
									break;
								case 5:
                                    ss = "與成交回報主機即將斷線, , 準備自動重連";
                                    logContext += "\t" + ss;
									clientReportServer.keepAlive =true;
									Trigger_callRequestEvent(RequestType.Message,ss);
                                    break;
								default:
                                    ss = "強迫登出:不明錯誤";
                                    logContext += "\t" + ss;
									clientReportServer.keepAlive =false;
									clientReportServer.Close();
									Trigger_callRequestEvent(RequestType.Logout,ss);
									break;
							}
							Jalnotec.Common.EventLogs.WriteLine(logContext);
							// Returns right after logging, so the branch's own break runs only
							// after an exception.
							return;
						}
						catch(Exception ex)
						{
							EventLogs.WriteReportLog(logContext+" Exception : "+ex.ToString());
						}
    					break;
					// If ID1 is 1 the server is asking for a reply, and an exist response is sent
					// back at once.
					case 240: //存在封包
						logContext+="存在封包";
						try
						{
							clientReportServer.Lasttime_Heartbeat_server = DateTime.Now;
							msgResult=new MsgReport();
							msgResult.DecodeExistMessages(ReadData);
							serverTime = msgResult.serverTime;

						
							lasttime_ReportServer_ExistTime = DateTime.Now;
							if(msgResult.ID1==1)//是送給主機/代理人回應來的電信心跳封包
							{
								clientReportServer_sendHeartBeatEvent(MsgReport.USR_EXIST_FIELD2.USR_EXIST_RESPONSE);
							}
						}
						catch(Exception ex)
						{
							EventLogs.WriteLine("MsgReport.existID : "+ex.ToString());
						}
						break;		
					
					
					// Same handling as the exist packet, but the reply uses the heartbeat message
					// format and echoes the server's own time.
					case 1: //HeartBeat封包
						logContext+="HeartBeat封包";
						try
						{
							clientReportServer.Lasttime_Heartbeat_server = DateTime.Now;
							msgResult=new MsgReport();
							msgResult.DecodeExistMessages(ReadData);
							serverTime = msgResult.serverTime;

							lasttime_ReportServer_ExistTime = DateTime.Now;
							if(msgResult.ID1==1)//是送給主機/代理人回應來的電信心跳封包
							{
								clientReportServer_sendHeartBeatEvent_New(MsgReport.HEARTBEAT_FIELD2.HEARTBEAT_RESPONSE, msgResult.serverTime);
								System.Console.WriteLine(System.DateTime.Now + "\t\tMsgReport.HEARTBEAT_FIELD2.HEARTBEAT_REQUEST");
							}
						}
						catch(Exception ex)
						{
							EventLogs.WriteLine("MsgReport.existID : "+ex.ToString());
						}
						break;		
					

					
					// The text runs from byte 1 to the end and is decoded with the system default
					// encoding. A packet shorter than four bytes makes the three-byte read throw,
					// so it is only logged and no Message is raised.
					case 243: //訊息封包
						string Msg="";
                        string MsgPRE = "";
						
						try
						{
							MsgPRE = Encoding.Default.GetString(ReadData,1,3);
                            Msg = Encoding.Default.GetString(ReadData, 1, ReadData.Length - 1);

							logContext+="訊息:length="+ReadData.Length+"\t"+Msg;
							EventLogs.WriteLine(logContext);
							// An empty text is logged but not forwarded.
							if(Msg!="") 
							{
								Trigger_callRequestEvent(RequestType.Message,Msg);
							}
							return;
						}
						catch(Exception ex)
						{
							EventLogs.WriteReportLog(logContext+" Exception : "+ex.ToString());
						}

						break;	

					// Always acknowledged with type 247, count 0 and the text "reset" once the
					// reset fields decode.
					case 247: //清除封包
						try
						{
						
							msgResult=new MsgReport();
							msgResult.resetMessages(ReadData);
							clientReportServer.Send(MsgReport.getOKMessage(247,0,"reset"));
							EventLogs.WriteLine("Report 清除封包 : "+msgResult.reset_exh+"\t"+msgResult.reset_date);
						}
						catch(Exception ex)
						{
							EventLogs.WriteLine("MsgReport.resetID : "+ex.ToString());
						}
						break;

					// Only logged; LoginStatus 1 means success. Connected was already raised when
					// the login was sent.
					case 238: //登入回應封包
						try
						{

							msgResult=new MsgReport();
							msgResult.DecodeLoginResponseMessages(ReadData);
							logContext="登入回應封包 :\n";
            				logContext+="登入狀態=\t"+(msgResult.LoginStatus==1?"成功":"失敗");
							logContext+=",server=\t"+msgResult.ServerIP;
							logContext+=",logintime=\t"+msgResult.LoginServerTime;
							
							EventLogs.WriteReportLog(logContext);

						}
						catch(Exception ex)
						{
							EventLogs.WriteLine("MsgReport.LoginResponseID:"+ex.ToString());
						}

						break;

					default:
						try
						{
							// Logs the first two bytes in hex and as numbers. A one-byte packet
							// throws on ReadData[1] and is only logged by the catch.
							EventLogs.WriteLine("MsgReport 其他封包 : ReadData[0] = "+ReadData[0].ToString("X2")+"\t ReadData[1] = "+ReadData[1].ToString("X2")+"\t\t"+
								ReadData[0].ToString("N3")+"\t ReadData[1] = "+ReadData[1].ToString("N3")) ;
						}
						catch(Exception ex)
						{
							EventLogs.WriteLine("MsgReport.default : "+ex.ToString());
						}
						break;	
				}

		} 
		

		#region ClientReportServer HB		

		/// <summary>
		/// Called by the socket through sendHeartBeatEvent; sends an exist request, and the
		/// server's exist reply is then handled in the data callback.
		/// </summary>
		private void clientReportServer_sendHeartBeatEvent()
		{
			if(clientReportServer!=null)
			{
				clientReportServer.Send(MsgReport.getExitsMessage(MsgReport.USR_EXIST_FIELD2.USR_EXIST_REQUEST));
			}
		}
		/// <summary>
		/// Used for the exist reply, with the command chosen by the data callback.
		/// </summary>
		private void clientReportServer_sendHeartBeatEvent(MsgReport.USR_EXIST_FIELD2 command)
		{
			if(clientReportServer!=null)
			{
				clientReportServer.Send(MsgReport.getExitsMessage(command));
			}
		}

        /// <summary>
        /// Sends a heartbeat request stamped with the local time.
        /// </summary>
        private void clientReportServer_sendHeartBeatEvent_New()
        {
            if (clientReportServer != null)
            {
                clientReportServer.Send(MsgReport.getHeartbeatMessage(MsgReport.HEARTBEAT_FIELD2.HEARTBEAT_REQUEST, System.DateTime.Now));
            }
        }

        /// <summary>
        /// Sends a heartbeat packet carrying the given time; the data callback passes the server's
        /// own time so the server gets it echoed back.
        /// </summary>
        private void clientReportServer_sendHeartBeatEvent_New(MsgReport.HEARTBEAT_FIELD2 command, System.DateTime sourceTime)
        {
            if (clientReportServer != null)
            {
                clientReportServer.Send(MsgReport.getHeartbeatMessage(command, sourceTime));
            }
        }

		#endregion

        /// <summary>
        /// 推入上下行事件的佇列
        /// </summary>
        private void pushQueue(dataQueue node)
        {
            try
            {
                // Locks the same SyncRoot that Start and Stop lock while clearing.
                lock (SynSocketDataQueue.SyncRoot)
                {
                    SynSocketDataQueue.Enqueue(node);
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("pushQueue() Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// 觸發上下行事件, 代表接收成交回報, OMS主機訊息處理
        /// </summary>
		private void Trigger_callRequestEvent(RequestType type,object data)
		{
			if(callRequestEvent!=null)
			{
				try
				{
					// A handler exception is caught and logged so it never escapes into the
					// socket's callback. In a multicast event, handlers after the failing one are
					// not called.
					callRequestEvent(type,data);
				}
				catch(Exception ex)
				{
					EventLogs.WriteLine("ReportClient, Trigger_callRequestEvent() \n"+ex.ToString());
				}
			}
		}
		#endregion


	}
}
