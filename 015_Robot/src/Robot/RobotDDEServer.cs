/*
 * Serves quote fields from a shared Hashtable of QuotationBoard objects to DDE clients on the
 * Stock and Quote topics, through NDde. item2Futurekey splits each client item into a key and a
 * field name, and ProcessMessage formats that field as null-terminated text. Advise registrations
 * are counted in ddeTable by topic|item and grouped by key in DataLinkTable. OnNewDataArrival
 * queues quotes only for linked keys. A 10 ms timer then drains the queue and calls Advise for
 * each watching pair, so NDde asks OnAdvise for fresh data. StartFlag and PauseFlag gate these
 * paths, so Start must run first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using NDde.Server;
using Jalnotec.Common;
using Jalnotec.Stocks;

namespace Robot
{
	/// <summary>
	/// Summary description for RobotDdeServer.
	/// </summary>
	public sealed class RobotDdeServer:NDde.Server.DdeServer 
	{
		/// <summary>
		/// 主機行情接收Table (Collections.SortedList)
		/// </summary>
		private System.Collections.SortedList ddeTable;
		/// <summary>
		/// 行情存放Table (Collections.Hashtable)
		/// </summary>
		private System.Collections.Hashtable keepTable;
		/// <summary>
		/// Maps a key from item2Futurekey to the DDEitem listing each advised topic|item for it; a
		/// key's presence here is what lets OnNewDataArrival queue its quotes.
		/// </summary>
		private System.Collections.Hashtable DataLinkTable;
		/// <summary>
		/// StartFlag false halts all timer work and data intake; PauseFlag true keeps the service
		/// registered but refuses new quotes and stops draining the queue.
		/// </summary>
		private bool StartFlag;
		private bool PauseFlag;
		/// <summary>
		/// Code in this class reaches the queue through SynMarketDataQueue, the synchronized
		/// wrapper built over it, and also locks the wrapper's SyncRoot.
		/// </summary>
		public System.Collections.Queue MarketDataQueue;
		private System.Collections.Queue SynMarketDataQueue;

		/// <summary>
		/// RegisterDataRequest raises this event with a key that keepTable lacks, so subscribers
		/// can start supplying that key's quotes.
		/// </summary>
		public delegate void RegisterStockHandler(string sFutureKey);
		[field : System.NonSerialized]
		public  event RegisterStockHandler RegisterStockEvent; 
		public delegate void unRegisterStockHandler(string sFutureKey);
		[field : System.NonSerialized]
		public  event unRegisterStockHandler unRegisterStockEvent; 

		/// <summary>
		/// One ddeTable row, keyed by topic|item. Count counts advise starts on that pair, and the
		/// row leaves ddeTable only when UnRegisterDDEclientRequest brings Count to zero.
		/// ForeignKey links the row to its DataLinkTable entry.
		/// </summary>
		private class RequestDDEitem
		{
			internal enum REQUESTMODE {OnAdvise=1,OnRequest=2};
			internal NDde.Server.DdeConversation Conversation;
			internal string Item;
			internal int Count;
			internal REQUESTMODE requestMode;
			internal string ForeignKey;

			/// <summary>
			/// Built in the same topic|item form as ItemDetial.PKey and the keys made in
			/// addRequestDDEitem and OnStopAdvise; lookups across the tables depend on these
			/// strings matching.
			/// </summary>
			internal string PKey
			{
				get 
				{
					return Conversation.Topic + "|" + Item;
				}
			}
			
			internal	RequestDDEitem(NDde.Server.DdeConversation pConversation,string pItem,string pFK, REQUESTMODE pRequestMode)
			{
				Conversation = pConversation;
				Item = pItem;
				ForeignKey = pFK;
				Count = 1;
				requestMode = pRequestMode;
			}
		}
		/// <summary>
		/// Groups the topic|item pairs that watch one key; itemList maps topic|item to an
		/// ItemDetial that carries its own reference count.
		/// </summary>
		private class DDEitem
		{
			/// <summary>
			/// <para>Key : 商品的 CommodityKey</para>
			/// <para>value : ItemDetial()</para>
			/// </summary>
			internal string CommodityKey;
			internal Hashtable itemList;

			internal string PKey
			{
				get {return this.CommodityKey;}
			}

			public DDEitem(string pCommodityKey)
			{
				this.CommodityKey =  pCommodityKey;
				this.itemList = new Hashtable(10);
			}

			/// <summary>
			/// A repeated pair only raises its count, and a new pair is added under a lock.
			/// Example: adding topic Stock, item X twice leaves one ItemDetial with Count 2.
			/// </summary>
			public void addItem(string Ptopic, string PItem, string pFieldname)
			{
				string PK = Ptopic+"|"+PItem;
				if(this.itemList.Contains(PK))
				{
					ItemDetial di0 = (ItemDetial)itemList[PK];
					di0.Count++;
					return;
				}
				ItemDetial di = new ItemDetial(Ptopic, PItem, pFieldname);
				lock(itemList.SyncRoot)
				{
					this.itemList.Add(di.PKey, di);
				}
			}

			/// <summary>
			/// An unknown key is ignored; otherwise the count drops and the entry is removed once
			/// it reaches zero or below.
			/// </summary>
			public void delItem(string PK)
			{
				ItemDetial di = (ItemDetial)this.itemList[PK];
				if(di == null)
					return;
				di.Count--;
				if(di.Count <= 0)
				{
					lock(this.itemList.SyncRoot)
					{
						this.itemList.Remove(PK);
					}
				}
				
			}

			internal class ItemDetial
			{
				internal string Topic;
				internal string Item;
				internal string Fieldname;
				internal	int Count;

				internal string PKey
				{
					get{return Topic + "|" + Item;}
				}

				internal ItemDetial(string Ptopic,string PItem, string pFieldname)
				{
					Topic = Ptopic;
					Item = PItem;
					Fieldname = pFieldname;
					Count = 1;
				}
			}
		}
		/// <summary>
		/// 主機連線時通知
		/// </summary>
		/// <param name="Service"></param>
		/// <param name="table"></param>
		/// ch2
		public RobotDdeServer(string Service,Hashtable table) : base(Service) 
		{
			this.service = Service;
			this.keepTable = table;//會多個 DDE 公用
			this.ddeTable = new SortedList(250);
			this.DataLinkTable = new Hashtable(100);//by FutureKey
			this.MarketDataQueue = new Queue(500);
			// OnNewDataArrival enqueues and OnTimerElapsed dequeues; the synchronized wrapper and
			// the SyncRoot locks keep the two from corrupting the queue if they run on different
			// threads.
			this.SynMarketDataQueue = Queue.Synchronized(this.MarketDataQueue);//20051001_540

			//連線後會指定新的Context(為該client的Thread)
			//所以把_Timer.SynchronizingObject更換為新的Context.
			this._Timer.Elapsed +=   new System.Timers.ElapsedEventHandler(OnTimerElapsed);
			// At most 50 quotes are taken per tick, so with a 10 ms interval draining peaks near
			// 5000 quotes per second, before processing time is counted.
			this._Timer.Interval = 10;   //毫秒錶 
			this._Timer.Enabled = false; 
			this._Timer.SynchronizingObject = (ISynchronizeInvoke)this.Context;
		}
		public override void Register()
		{
			base.Register ();
		}

		public override void Unregister()
		{
			base.Unregister ();
		}

		/// <summary>
		/// Both tables are cleared before the service registers, so no rows from an earlier run
		/// survive. The flags are set before the timer starts, so the first tick already does work.
		/// </summary>
		public void Start()
		{
			//清空DDE連線
			this.ActionLog("START",service,"","","","");
			lock(ddeTable.SyncRoot)
			{
				ddeTable.Clear();
			}
			lock(DataLinkTable.SyncRoot)
			{
				DataLinkTable.Clear();
			}
			this.Register ();//開始 DDE Server-對外服務
			this.StartFlag = true;
			this.PauseFlag = false;
			this._Timer.Start();
		}

		/// <summary>
		/// The timer stops first, so no tick pushes data from tables while they are being cleared;
		/// the service is unregistered last.
		/// </summary>
		public void Stop()
		{
			_Timer.Stop();
			this.StartFlag = false;
			this.PauseFlag = true;
			lock(ddeTable.SyncRoot)
			{
				ddeTable.Clear();
			}
			lock(DataLinkTable.SyncRoot)
			{
				DataLinkTable.Clear();
			}
			this.Unregister ();
			ActionLog("STOP",service,"","","","");
		}

		public void _Resume()
		{
			this.PauseFlag = false;
			ActionLog("RESUME",service,"","","","");
		}

		/// <summary>
		/// Drops all queued quotes. OnNewDataArrival also refuses data while paused, so a resume
		/// starts only from quotes that arrive afterwards.
		/// </summary>
		public void _Pause()
		{
			this.PauseFlag = true;
			lock(this.SynMarketDataQueue.SyncRoot)
			{
				this.SynMarketDataQueue.Clear();
			}
			ActionLog("PAUSE",service,"","","","");
		}

		/// <summary>
		/// Calls Advise for every ddeTable row, with the timer stopped during the pass. A pause
		/// part way through restarts the timer and returns, while a stop returns without restarting
		/// it.
		/// </summary>
		private void OnTimerElapsed_loop(object sender, System.Timers.ElapsedEventArgs args)
		{
			if(this.StartFlag == false)
			{
				return;
			}
			if(this.PauseFlag == true)
			{
				return;
			}
			this._Timer.Stop();
			try
			{
				for(int i=0;i<ddeTable.Count;i++)
				{
					if(this.StartFlag == false)
					{
						return;
					}
					if(PauseFlag == true)
					{
						_Timer.Start();
						return;
					}
					try
					{
						RequestDDEitem item = (RequestDDEitem)ddeTable.GetByIndex(i);
						string Topic=item.Conversation.Topic;
						string Item=item.Item;
						this.Advise(Topic, Item);
					}
					catch(Exception ex)
					{
						try
						{
							Jalnotec.Common.EventLogs.WriteErrorLog("DDETimer OnTimerElapsed() Advise() Exception : " + ex.ToString());
						}
						catch(Exception ex2)
						{
							Jalnotec.Common.EventLogs.WriteErrorLog("DDETimer OnTimerElapsed() Advise()  Exception : " + ex2.Message);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("DDETimer OnTimerElapsed() " + ex.Message);
			}
			_Timer.Start();
		}

	#region define
		private string service = "";
		//處理DDE訊息的間隙	
		private System.Timers.Timer _Timer = new System.Timers.Timer(); 
		private string ActionLogFileName = "DDEServer.log";
		private bool isTimerRunning = false;
		#endregion
		/// <summary>
		/// isTimerRunning makes a tick that overlaps a running one return at once. The queue count
		/// is read once, and the loop takes at most min(count, 50) quotes: with 120 queued, this
		/// tick pushes 50 and the other 70 wait for later ticks.
		/// </summary>
		private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs args)
		{
			int QueueCount=0;
			if(isTimerRunning)
				return;
			//20051005-0500 for do 完整停 再啟動
			if(this.StartFlag == false)
			{
				return;
			}
			if(this.PauseFlag == true)
			{
				return;
			}
			QueueCount = this.SynMarketDataQueue.Count;
			if(QueueCount <= 0)
				return ;
			this.isTimerRunning = true;
			try
			{
				for(int i=0; i<QueueCount && i<50; i++)
				{
					try
					{
						if(!this.StartFlag)
							break;
						if(this.PauseFlag)
							break;
						QuotationBoard qb=null;
						lock(this.SynMarketDataQueue.SyncRoot)
						{
							// A null entry taken from the queue ends this tick early.
							qb = (QuotationBoard)SynMarketDataQueue.Dequeue();
							if(qb == null)
							{
								break;
							}
						}
						this.pushQB2client(qb.fKey.GetID(),qb);
					}
					catch(Exception ex)
					{
						EventLogs.WriteLine("OnTimerElapsed() get&push exception : "+ex.ToString());
					}
				}
			}
			catch(Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("DDETimer OnTimerElapsed() " + ex.Message);
			}
			// All exceptions are caught above, so this reset is reached and later ticks are not
			// left blocked.
			this.isTimerRunning = false;
		}
		//There's a new data arrives!
		//當有新的行情到達，透過 event done by BX950 TCP connection
		public void OnNewDataArrival(QuotationBoard qb)
		{
			string FutureKeyString = "";

			// Quotes with a zero reference price are dropped here, and ProcessMessage returns null
			// for such quotes as well.
			if(qb.ReferPrice == 0)
				return;
			//20051005-0500 for do 完整停 再啟動
			if(!this.StartFlag)
			{
				return;
			}
			if(this.PauseFlag == true)
			{
				return;
			}
			FutureKeyString = qb.fKey.GetID();
			// Only keys that some client advises on are queued, and the result of qb.Clone() is
			// queued rather than qb itself.
			if(!DataLinkTable.Contains(FutureKeyString))
				return;
			lock(this.SynMarketDataQueue.SyncRoot)
			{
				this.SynMarketDataQueue.Enqueue(qb.Clone());
			}
		}
		// push QB to client
		private void pushQB2client(string FK,QuotationBoard qb)
		{
			/// 有新資料需要去判斷是否有client於收看
			/// 若是: 則回拋新資料

			if(qb==null)
				return;
			if(this.DataLinkTable.Count<=0)
				return;
			if(ddeTable.Count <= 0)
				return;
			// FK is set again from qb, so in practice the argument matters only in the log text.
			FK = qb.fKey.GetID();
			string Topic;
			string Item;
			DDEitem detailDi = ((DDEitem)this.DataLinkTable[FK]);
			if(detailDi == null)
				return;
			// For each topic|item linked to this key, Advise is called only when the pair's
			// ddeTable row was made in advise mode, and NDde then calls OnAdvise to build the
			// data. A missing row throws here, and the error is logged for that pair only.
			lock(detailDi.itemList.SyncRoot)
			{
				try
				{
					foreach(DDEitem.ItemDetial di in detailDi.itemList.Values)
					{
						try
						{
							Topic = di.Topic;
							Item = di.Item;
							RequestDDEitem item = (RequestDDEitem)ddeTable[di.PKey];
							if(item.requestMode!=RequestDDEitem.REQUESTMODE.OnAdvise)
								continue;
							this.Advise(Topic,Item);
						}
						catch(Exception ex)
						{
							Jalnotec.Common.EventLogs.WriteLine("pushQB2client("+FK+","+qb.fKey.GetID()+") for exception : " + ex.ToString());
						}
					}
				}
				catch(Exception ex)
				{
					Jalnotec.Common.EventLogs.WriteLine("pushQB2client("+FK+","+qb.fKey.GetID()+") foreach exception : " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// DDE進入
		/// </summary>
		/// <param name="topic">
		/// DDE Client　請求進入的主題</param>
		/// <returns>
		/// 可否進入</returns>
		/// ch3
		protected override bool OnBeforeConnect(string topic)
		{
			// Every topic is accepted at connect time; topics other than Stock and Quote are
			// refused later, in RegisterDDEclientRequest and OnAdvise.
			return true;
		}

		/// <summary>
		/// 進入之後
		/// </summary>
		/// <param name="conversation"></param>
		/// ch4
		protected override void OnAfterConnect(DdeConversation conversation)
		{
			ActionLog("CONNECT", conversation.Service, conversation.Topic, "","","");
		}

		#region RegisterDataRequest
		/// <summary>
		/// Keys already held in keepTable are not requested again, and with no subscribers nothing
		/// happens.
		/// </summary>
		private void RegisterDataRequest(string key)
		{
			if (keepTable.ContainsKey(key))
			{
				return;
			}	
			if (this.RegisterStockEvent != null)
			{
				this.RegisterStockEvent (key);
			}
		}
		private void unRegisterDataRequest(string key)
		{
		}
		/// <summary>
		/// For a new topic|item, this creates the ddeTable row and links it to the key's DDEitem,
		/// creating that DDEitem on first use. For an existing pair, only an advise raises the
		/// count, so each later advise needs its own release.
		/// </summary>
		private void addRequestDDEitem(DdeConversation conversation,string pItem,
			string pFutureKeyString, string pField,
			RequestDDEitem.REQUESTMODE reqMode)
		{
			RequestDDEitem item;
			DDEitem di;
			string PK = conversation.Topic + "|" + pItem;

			if(ddeTable.ContainsKey(PK))
			{
				item = (RequestDDEitem)ddeTable[PK];
				if(reqMode == RequestDDEitem.REQUESTMODE.OnAdvise)
				{
					item.Count++;
				}
				return;
			}
			try
			{
				item = new RequestDDEitem(conversation,pItem,pFutureKeyString,reqMode);
				
				if(DataLinkTable.Contains(item.ForeignKey))
				{
					di = (DDEitem)DataLinkTable[item.ForeignKey];
					di.addItem(conversation.Topic,pItem,pField);
				}
				else
				{
					di = new DDEitem(item.ForeignKey);
					di.addItem(conversation.Topic,pItem,pField);
					lock(DataLinkTable.SyncRoot)
					{
						DataLinkTable.Add(item.ForeignKey,di);
					}
				}

				if(!ddeTable.Contains(item.PKey))
				{
					lock(ddeTable.SyncRoot)
					{
						//20050920-1411
						ddeTable.Add(item.PKey,item);
					}
				}
			}
			catch(Exception Ex)
			{
				Jalnotec.Common.EventLogs.WriteLine(" addRequestDDEitem("+conversation.Topic+","+pItem+","+reqMode.ToString()+") Exception : " + Ex.ToString());			
			}
		}
		#endregion

		/// <summary>
		/// DDE 中斷
		/// </summary>
		/// <param name="conversation"></param>
		/// ch5
		protected override void OnDisconnect(DdeConversation conversation)
		{
			// Walks ddeTable from the end because UnRegisterDDEclientRequest can remove the
			// current row, which would shift later indexes in a forward walk. The Count > 0 test
			// ends the loop once the table is empty.
			int i=0;
			RequestDDEitem item;
			try
			{
				//20051005-0500 for du跑 完整 停 再啟動
				for(i=ddeTable.Count-1;ddeTable.Count > 0 && i>=0;i--)
				{
					try
					{
						item = (RequestDDEitem)ddeTable.GetByIndex(i);
						// Conversations are matched by handle, so only entries registered by this
						// conversation are released.
						if(item.Conversation.Handle == conversation.Handle)
						{
							UnRegisterDDEclientRequest(item);
						}
					}
					catch(Exception Ex)
					{
						object[] objs = new object[8];
						objs[0]="DDETimer  OnDisconnect() topic=";
						objs[1]=conversation.Topic;
						objs[2]="  remove(";
						objs[3]=i;
						objs[4]="), this.ddeTable.Count=";
						objs[5]=ddeTable.Count;objs[6]=" : ";
						objs[7]=Ex.Message;
						Jalnotec.Common.EventLogs.WriteErrorLog(string.Concat(objs));
					}
				}
			}
			catch(Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("DDETimer OnDisconnect() topic=" + conversation.Topic +" : "+ ex.Message);
			}
			Jalnotec.Common.EventLogs.WriteLine("DDE OnDisconnect :  "
				+"Service='" + conversation.Service
				+"' Topic='" + conversation.Topic
				+"' Handle=" + conversation.Handle
				+"\t"+this.isTimerRunning);
			this.ActionLog("DISCONNECT",conversation.Service,conversation.Topic,"","","");
		}

		/// <summary>
		/// 只有 VBA client 有請求此功能，OnRequest 是要求一次性
		/// </summary>
		/// <param name="conversation">Topic</param>
		/// <param name="item">say:mfe001</param>
		/// <param name="format"></param>
		/// <returns></returns>
		protected override bool OnStartAdvise(DdeConversation conversation, string item,int format)
		{
			bool result=false;
			// Only format 1 is served. The advise is also refused when registration fails, for
			// example for an unsupported topic or an item that item2Futurekey cannot parse.
			if(format != 1)//CF_TEXT: Text format.
			{
				return false;
			}
			this.ActionLog("REG",this.service,conversation.Topic,item,"OnStartAdvise","");
			if(!this.RegisterDDEclientRequest(conversation,item,RequestDDEitem.REQUESTMODE.OnAdvise))
			{
				return false;
			}
			result = true;
			return result;
		}
		/// <summary>
		/// 停止 advise 時取消該 client 的註冊
		/// </summary>
		/// <param name="conversation"></param>
		/// <param name="item"></param>
		protected override void OnStopAdvise(DdeConversation conversation,string item)
		{
			string PKey;
			try
			{
				PKey = conversation.Topic + "|" + item;
				// An unknown topic|item is ignored. Otherwise this stop lowers the pair's shared
				// count by one and leaves the row while other advises on it remain.
				RequestDDEitem reqItem =  (RequestDDEitem)ddeTable[PKey];
				if(reqItem == null)
					return;
				this.UnRegisterDDEclientRequest(reqItem); 
			}
			catch(Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("OnStopAdvise("+conversation.Topic+","+item+") Exception : " + ex.ToString());
			}
		}

		/// <summary>
		/// 處理 client 發出的 Execute 指令，僅記錄訊息
		/// </summary>
		/// <param name="conversation"></param>
		/// <param name="command">ex:kLoadFile</param>
		/// <returns></returns>
		protected override DdeServer.ExecuteResult OnExecute(DdeConversation conversation, string command)
		{
			Console.WriteLine(
				"OnExecute:".PadRight(16) + 
				" Service='" + conversation.Service +
				"' Topic='" + conversation.Topic + 
				"' Handle=" + conversation.Handle + 
				" Command='" + command+"'");

			return ExecuteResult.Processed;
		}

		/// <summary>
		/// dll的連線操作視為Poke,僅記錄訊息
		/// </summary>
		/// <param name="conversation">
		/// dll 客戶端代表</param>
		/// <param name="item">
		/// 商品代號</param>
		/// <param name="data">
		/// dll 傳來的資料</param>
		/// <param name="format">
		/// 格式,文字</param>
		/// <returns></returns>
		protected override DdeServer.PokeResult OnPoke(DdeConversation conversation, string item, byte[] data, int format)
		{
			Console.WriteLine(
				"OnPoke:".PadRight(16) +
				" Service='" + conversation.Service +
				"' Topic='" + conversation.Topic + 
				"' Handle=" + conversation.Handle +
				" Item='" + item + 
				"' Data=" + System.Text.Encoding.Default.GetString(data) + 
				" Format=" + format);

			return DdeServer.PokeResult.Processed;
		}
		/// <summary>
		/// dll的連線操作視為Request
		///	<para>dll會有兩個topic Stock and Quote</para>
		/// </summary>
		/// <param name="conversation">
		/// dll連線物件</param>
		/// <param name="item">
		/// 商品代號</param>
		/// <param name="format">
		/// 格式:文字</param>
		/// ch1
		/// <returns></returns>
		protected override DdeServer.RequestResult OnRequest(DdeConversation conversation, string item, int format)
		{
			//先 request 有資料回傳，再 advise
			//OnStartAdvise() 再呼叫此 function ，會出現相同的要求兩次
			// 而且二次都有資料回傳。
			// 20050817 解決方式，
			//status: OK

			if(format!=1)//CF_TEXT: Text format.
			{
				return DdeServer.RequestResult.NotProcessed;
			}
			// In request mode nothing is added to ddeTable: the item is only checked and its key's
			// data asked for, so a one-time request leaves nothing to release. ProcessMessage's
			// bytes, possibly null, are returned as they are.
			if(!this.RegisterDDEclientRequest(conversation,item,RequestDDEitem.REQUESTMODE.OnRequest))
			{
				return DdeServer.RequestResult.NotProcessed;
			}
			this.ActionLog("REG",this.service,conversation.Topic,item,"OnRequest","");
				
			DdeServer.RequestResult result;
			byte[] data = ProcessMessage(conversation.Topic, item);			
			result = new DdeServer.RequestResult(data);
			return result;
		}
		/// <summary>
		/// check the condition if the request client can register
		/// </summary>
		/// <param name="conversation"></param>
		/// <param name="item"></param>
		/// <returns></returns>
 		private bool ExistDDEclientRequest(DdeConversation conversation, string item)
		{
			return this.ddeTable.Contains(conversation.Topic+"|"+item);
		}
		private bool RegisterDDEclientRequest(DdeConversation conversation, string item,RequestDDEitem.REQUESTMODE requestMode)
		{
			bool result=false;
			// save to this.keepTable
			string fKey;
			string field = "";
			// Only the topics Stock and Quote are served; every other topic returns false before
			// any parsing.
			if(conversation.Topic != "Stock" && conversation.Topic != "Quote")
			{
				Console.WriteLine("RegisterDDEclientRequest: topic="+conversation.Topic+" not support");
				return false;
			}
			try
			{
				fKey = this.item2Futurekey(item, out field);
				// An empty key or field means the item could not be parsed, for example when it
				// holds no separator at all.
				if(fKey == null || fKey == "" || field == null ||field == "")
				{
					Jalnotec.Common.EventLogs.WriteLine("RegisterDDEclientRequest("+conversation.Topic+","+item+") cannot gen FutureKey/field");
					return false;
				}
				// Only advises are recorded in the tables, but both modes ask for the key's data
				// through RegisterDataRequest.
				if(requestMode == RequestDDEitem.REQUESTMODE.OnAdvise)
				{
					this.addRequestDDEitem(conversation,item,fKey,field,requestMode);
				}
				this.RegisterDataRequest(fKey);
				result = true;
			}
			catch(Exception Ex)
			{
				result = false;
				Jalnotec.Common.EventLogs.WriteLine("RegisterDDEclientRequest("+conversation.Topic+","+item+","+requestMode.ToString()+") Exception : " + Ex.ToString());			
			}

			return result;
		}
		private bool UnRegisterDDEclientRequest(RequestDDEitem requestItem)
		{
			// The entry is removed from ddeTable below only once its count reaches zero, so
			// each advise on that topic|item needs its own stop or disconnect.
			requestItem.Count --;
			// While the count stays above zero, the other registrations keep the row and its
			// DataLinkTable link in place.
			if(requestItem.Count > 0)
				return false;
			DDEitem delItem = (DDEitem)this.DataLinkTable[requestItem.ForeignKey];
			if(delItem!=null)
			{
				// addItem is reached only for pairs new to ddeTable, so this single call normally
				// brings the pair's count to zero and drops it from the key's DDEitem.
				delItem.delItem(requestItem.PKey);
				if(delItem.itemList.Count<=0)
				{
					lock(this.DataLinkTable.SyncRoot)
					{
						this.DataLinkTable.Remove(requestItem.ForeignKey);
					}
				}
			}
			lock(this.ddeTable.SyncRoot)
			{
				this.ddeTable.Remove(requestItem.PKey);
			}
			// unRegisterDataRequest is reached once no pair watches the key any more, or when the
			// key had no DDEitem.
			if(delItem == null || delItem.itemList.Count<=0)
			{
				this.unRegisterDataRequest(requestItem.ForeignKey);
			}
			this.ActionLog("UNREG",this.service,
				requestItem.Conversation.Topic,requestItem.Item,
				requestItem.ForeignKey,"");
			return false;
		}

		protected override byte[] OnAdvise(string topic, string item, int format)
		{
			
			// Called by NDde after Advise; it serves the same formats and topics as OnRequest but
			// registers nothing.
			if(format == 1)//CF_TEXT: Text format.
			{
				if(topic != "Stock" && topic != "Quote")
				{
					Console.WriteLine("OnRequest: topic="+topic+" not support");
					return null;
				}
				return ProcessMessage(topic, item);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// item=期指.F－.SIMEX.S&P.0310 OR item=期指.F－SIMEX.S&P.200003
		/// </summary>
		/// <param name="item"></param>
		/// <param name="field"></param>
		/// <returns></returns>
		private string item2Futurekey(string item,out string field)
		{
			/*
			期指.F－.HKFE.HSI.0310分鐘,1	最後個位元字母序號遺失(分鐘)
			期指.F－.HKFE.MINI.0311分鐘,1	遺失某一位數字(分鐘)
			期指.F－.日經.H.1-月ON		OK
			期指.F－.日經.H.1-月		OK
			期指.F－.成交量		OK
			期指.F－.SIMEX.S&P.0310	item=期指.F－.SIMEX.S&P.0310	期指.F－.TW.MXF.03102005	CommodityKey=TW.MXF.03102005	 compareIndex=0
			期指.F－.SIMEX.S&P.200003	item=期指.F－.SIMEX.S&P.200003	期指.F－.TW.MXF.03102005	CommodityKey=TW.MXF.03102005	 compareIndex=0
			*/
			int iPos1=-1, iPos2=-1;
			int CodeLength=0;
			// The text after the last separator is the field, up to the next comma if one follows.
			// '@' is the separator when present, else '.'. Example: "K1.Price" gives commodity
			// "K1" and field "Price". "K1@Price,1" gives iPos1 2 and iPos2 8, so length 8-2-1 = 5
			// and field "Price".
			char tradeDateSeperator='@';
			if(item.IndexOf(tradeDateSeperator)<0)
				tradeDateSeperator='.';
			iPos1 = item.LastIndexOf(tradeDateSeperator); //取得商品代號最後一碼的位置
			if(iPos1 < 0)
			{
				field = null;
				return null;
			}
			iPos2 = item.IndexOf(',',iPos1+1);   //取得商品代號第二個 "," 符號的位置

			FutureKey key;
			string commodityKey="";
			commodityKey = item.Substring(0, iPos1);
			try
			{
				if(iPos2 <= 0)
				{//format the string
					field = item.Substring(iPos1+1);
				}
				else
				{
					CodeLength = iPos2 - iPos1 -1;  //取得商品代號的長度以便取出商品代號
					field = item.Substring(iPos1+1,CodeLength);
				}
			}
			catch(Exception Ex)
			{
				field = null;
				Jalnotec.Common.EventLogs.WriteLine("item2Futurekey( " + item + " ..."+" ) Exception : " + Ex.Message);
				return null;
			}
			
			// A commodity part with commas needs at least six fields, which go to FutureKey in the
			// order 0, 1, 4, 2, 3, 5; fewer gives null. Without a comma, the whole part is the
			// second argument and the others are empty.
			if(commodityKey.IndexOf(',') > 0)
			{
				string[] keyList = commodityKey.Split(new char[]{','});
				if(keyList.Length < 6)
					return null;
				key = new FutureKey(keyList[0],keyList[1],keyList[4],keyList[2],keyList[3],keyList[5]);
			}
			else
			{
				key = new FutureKey("",commodityKey,"","","","");
			}
			if(key != null)
				return key.GetID();
			else
				return null;
		}
		/// <summary>
		/// Parses the item, finds its quote in keepTable and formats the requested field. It
		/// returns null for an unparsable item, an absent quote, a zero reference price, an unknown
		/// field or any exception.
		/// </summary>
		private byte[] ProcessMessage(string topic, string item)
		{
			byte[] data=null;
			string field;
			try
			{
				// split by HOST1|F8U3@HKFE.F8U3  ***<TV6.0 他用此字眼
				// HOST1|CPU12 下單管理會使用到
				#region for topic= "Stock"
				// case 1:HOST1|F8U3@HKFE.F8U3
				// case 2:Stock.HOST3|F3Q3@SGX.NK.H.200409.2分鐘,1
				// 			期指.F－.SIMEX.S&P.200003.2分鐘,1(分鐘主力)
				// 			期指.F－.日經.3-月.2分鐘,1  (海大非客戶)
				// 			期指.F－.SIMEX.H&F.成交量.2分鐘,1
				// 			期指.F－.成交量.2分鐘,1
				// 			期指.F－.三菱UFJ.2-月.2分鐘,2
				// case 3:Stock.Wealth|F06N@TFETFs.2800@SGX,成交量
				// case 4:Stock.HOST1|0A00@SGX.A.現量(個股期貨)
				//			 Stock.HOST1|1B00@SGX.NK.H.次遠月.現量(考慮股票報價出 DDE已寫死不可串接其他DDE報價)
				//			 Stock.HOST1|F30N@INE.L.近月.現量(商品期貨)
				// case 5:Stock.HOST2|F3Q3
				// case 6:Stock.HOST2|HK.0005.0737.昨收(股票)
				// case 7:Stock.HOST2|HK.0005.0741.現量(股票)
				// case 8:Stock.HOST2|USD.JPY.4107.昨收(外匯)
				// case 9:Stock.HOST2|USD.JPY.4104.BID  (外匯)
				#endregion
				field = "";
				string key;
				key = this.item2Futurekey(item,out field);
				if(key == null || key == "" || field == null ||field == "")
				{
					return null;
				}
				//20051003-1415 + 20051005-0335	
				QuotationBoard qb = (QuotationBoard)this.keepTable[key];
				
				if(qb == null)
				{
					return null;
				}
				if(qb.ReferPrice == 0)
				{
					return null;
				}

				// Price fields go through FixPointToString using the quote's FixPoint and
				// Denominator, and other fields go through whichever GetBytes overload fits their
				// type. "Reference" is accepted but leaves data null.
				switch (field)
				{
						//<---Qksh0006.4000 現量 fix bug
					case "Name":
						data = GetBytes(qb.Name);
						break;
					case "Price":
						data = GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.FillPrice, (int)(qb.FixPoint), (int)(qb.Denominator)));
						break;
					case "Change":
						data = GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.UpDownPrice,(int)(qb.FixPoint),(int)(qb.Denominator)));
						break;
					case "ChangePercent":
						data =GetBytes(qb.UpDownRange);
						break;
					case "Open":
						data =GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.OpeningPrice,(int)(qb.FixPoint),(int)(qb.Denominator)));
						break;
					case "High":
						data = GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.TodayMaxPrice,(int)(qb.FixPoint),(int)(qb.Denominator)));
						break;
					case "Low":
						data = GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.TodayMinPrice,(int)(qb.FixPoint),(int)(qb.Denominator)));
						break;
					case "Ceil":
						data = GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.LimitHighPrice,(int)(qb.FixPoint),(int)(qb.Denominator)));
						break;
					case "Floor":
						data = GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.LimitLowPrice,(int)(qb.FixPoint),(int)(qb.Denominator)));
						break;
					case "Volume":
						data = GetBytes(qb.UnitQuantity);
						break;
					case "CumulativeVolume":
						data = GetBytes(qb.TotalQuantity);
						break;
					case "BidPrice":
						data = GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.BailBuyPrice,(int)(qb.FixPoint),(int)(qb.Denominator)));
						break;
					case "AskPrice":
						data = GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.BailSellPrice,(int)(qb.FixPoint),(int)(qb.Denominator)));
						break;
					case "BidVolume":
						data = GetBytes(qb.BailBuyQuantity);
						break;
					case "AskVolume":
						data = GetBytes(qb.BailSellQuantity);
						break;
					case "PreviousPrice":
						data = GetBytes(Jalnotec.Messages.Display.FixPointToString(qb.ReferPrice,(int)(qb.FixPoint),(int)(qb.Denominator)));
						break;
					case "ProfitLossPoint":
						data = GetBytes(qb.ProfitLossPoint);
						break;
					case "Time":
						data = GetBytes(qb.ProcessTime);
						break;
					case "Reference":
						break;
					default:
						data = null;
						Jalnotec.Common.EventLogs.WriteLine("ProcessMessage() not support "+ topic+"\t,"+item);
						break;
				}
			}
			catch(Exception Ex)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("ProcessMessage(" + topic +"\t," + item+") exception :"+ Ex.Message);
			}
			return data;
		}
		private byte[] GetBytes(string str)
		{
			if(str==null)
				return null;
			// The trailing NUL ends the text for CF_TEXT clients, and the bytes use the system's
			// default code page. Example: "12.5" becomes 5 bytes.
			return System.Text.Encoding.Default.GetBytes(str+"\0");
		}
		private byte[] GetBytes(float num)
		{
			// ToString() follows the current culture, so the decimal separator depends on machine
			// settings.
			return System.Text.Encoding.Default.GetBytes(num.ToString()+"\0");
		}
		/// <summary>
		/// 若有外盤資料進入這此一 Function
		/// </summary>
		/// <param name="qb">
		/// 數據</param>
		public void ProcessMessage(QuotationBoard qb)
		{
			return;
		}
		#region ActionLog
		/// <summary>
		/// Writes one tab-separated line to DDEServer.log. Callers pass empty strings for unused
		/// columns, and the fifth column holds either a key or a mode name.
		/// </summary>
		private void ActionLog(string Action, string Service, string Topic, string Item, string commodityKey, string field)
		{
			EventLogs.WriteLog("DDE "+
				Service +"\t: " +
				Action +"\t: " +
				Topic +"\t\t|" +
				Item + "\t|" +
				commodityKey +"\t|" +
				field, 
				this.ActionLogFileName);
		}
		#endregion
	}
}
