// Stand-in for NDde (NDde.Server.DdeServer, DdeConversation, NDde.Client.DdeClient), written from the
// calls of 015 RobotDDEServer and RobotDDEclient. DDE is a Windows host service; this stand-in keeps
// the registered services in process: a DdeClient of this process connects to a registered DdeServer
// by service name, and its requests, pokes, executes and advise links are handed to the server's
// overrides; Advise(topic, item) pushes fresh data to the clients linked to that item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;

namespace NDde
{
    /// <summary>Raised when a DDE operation fails.</summary>
    public class DdeException : Exception
    {
        public DdeException(string message) : base(message) { }
    }

    /// <summary>Runs delegates for DDE objects. There is no DDE message loop here, so calls run on the
    /// caller's thread.</summary>
    public class DdeContext : ISynchronizeInvoke
    {
        private sealed class DoneResult : IAsyncResult
        {
            internal object Value;
            public object AsyncState { get { return null; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        public bool InvokeRequired { get { return false; } }
        public IAsyncResult BeginInvoke(Delegate method, object[] args) { return new DoneResult { Value = method.DynamicInvoke(args) }; }
        public object EndInvoke(IAsyncResult result) { return ((DoneResult)result).Value; }
        public object Invoke(Delegate method, object[] args) { return method.DynamicInvoke(args); }
    }
}

namespace NDde.Server
{
    using NDde;
    using NDde.Client;

    /// <summary>One client's link to a topic of a server.</summary>
    public sealed class DdeConversation
    {
        private static int _nextHandle = 1;
        private readonly string _service, _topic;
        private readonly IntPtr _handle;
        internal readonly DdeClient Client;
        internal readonly Dictionary<string, int> AdviseItems = new Dictionary<string, int>();

        internal DdeConversation(string service, string topic, DdeClient client)
        {
            _service = service; _topic = topic; Client = client;
            _handle = new IntPtr(Interlocked.Increment(ref _nextHandle));
        }

        public string Service { get { return _service; } }
        public string Topic { get { return _topic; } }
        public IntPtr Handle { get { return _handle; } }
        public bool IsPaused { get; internal set; }
        public object Tag { get; set; }

        public override string ToString() { return "Service='" + _service + "' Topic='" + _topic + "' Handle=" + _handle; }
    }

    /// <summary>A DDE server: register it under a service name; clients connect to its topics.</summary>
    public abstract class DdeServer : IDisposable
    {
        private static readonly Dictionary<string, DdeServer> Registered = new Dictionary<string, DdeServer>(StringComparer.OrdinalIgnoreCase);
        private readonly string _service;
        private readonly DdeContext _context;
        private readonly List<DdeConversation> _conversations = new List<DdeConversation>();
        private bool _registered;

        public struct ExecuteResult
        {
            private readonly int _code;
            private ExecuteResult(int code) { _code = code; }
            public static readonly ExecuteResult Processed = new ExecuteResult(1);
            public static readonly ExecuteResult NotProcessed = new ExecuteResult(0);
            public static readonly ExecuteResult TooBusy = new ExecuteResult(2);
            /// <summary>
            /// Returning PauseConversation from OnExecute, or the matching value from OnPoke or
            /// OnRequest, makes the client call throw DdeException in this stub and pauses nothing;
            /// NDde instead pauses the conversation and completes the transaction after Resume.
            /// </summary>
            public static readonly ExecuteResult PauseConversation = new ExecuteResult(3);
            public override bool Equals(object o) { return o is ExecuteResult && ((ExecuteResult)o)._code == _code; }
            public override int GetHashCode() { return _code; }
            public static bool operator ==(ExecuteResult a, ExecuteResult b) { return a._code == b._code; }
            public static bool operator !=(ExecuteResult a, ExecuteResult b) { return a._code != b._code; }
        }

        public struct PokeResult
        {
            private readonly int _code;
            private PokeResult(int code) { _code = code; }
            public static readonly PokeResult Processed = new PokeResult(1);
            public static readonly PokeResult NotProcessed = new PokeResult(0);
            public static readonly PokeResult TooBusy = new PokeResult(2);
            public static readonly PokeResult PauseConversation = new PokeResult(3);
            public override bool Equals(object o) { return o is PokeResult && ((PokeResult)o)._code == _code; }
            public override int GetHashCode() { return _code; }
            public static bool operator ==(PokeResult a, PokeResult b) { return a._code == b._code; }
            public static bool operator !=(PokeResult a, PokeResult b) { return a._code != b._code; }
        }

        public struct RequestResult
        {
            private readonly bool _processed;
            private readonly byte[] _data;
            public RequestResult(byte[] data) { _processed = true; _data = data; }
            private RequestResult(bool processed) { _processed = processed; _data = null; }
            public static readonly RequestResult NotProcessed = new RequestResult(false);
            public static readonly RequestResult PauseConversation = new RequestResult(false);
            public byte[] Data { get { return _data; } }
            internal bool IsProcessed { get { return _processed; } }
        }

        protected DdeServer(string service) : this(service, new DdeContext()) { }

        protected DdeServer(string service, DdeContext context)
        {
            _service = service;
            _context = context;
        }

        public string Service { get { return _service; } }
        public DdeContext Context { get { return _context; } }
        public bool IsRegistered { get { return _registered; } }

        /// <summary>Offers the service to clients.</summary>
        public virtual void Register()
        {
            lock (Registered)
            {
                DdeServer other;
                if (Registered.TryGetValue(_service, out other) && other != this)
                    throw new DdeException("The service " + _service + " is already registered.");
                Registered[_service] = this;
                _registered = true;
            }
        }

        /// <summary>Withdraws the service; every conversation is closed.</summary>
        public virtual void Unregister()
        {
            lock (Registered)
            {
                DdeServer other;
                if (Registered.TryGetValue(_service, out other) && other == this) Registered.Remove(_service);
                _registered = false;
            }
            DdeConversation[] all;
            lock (_conversations) all = _conversations.ToArray();
            foreach (DdeConversation c in all) Disconnect(c);
        }

        /// <summary>Tells the clients linked to topic/item that new data is ready; each gets it from OnAdvise.</summary>
        public void Advise(string topic, string item)
        {
            if (!_registered) throw new InvalidOperationException("The server is not registered.");
            DdeConversation[] all;
            lock (_conversations) all = _conversations.ToArray();
            foreach (DdeConversation c in all)
            {
                int format;
                lock (c.AdviseItems) { if (c.Topic != topic || !c.AdviseItems.TryGetValue(item, out format)) continue; }
                if (c.IsPaused) continue;
                byte[] data = OnAdvise(topic, item, format);
                if (data != null) c.Client.RaiseAdvise(item, format, data);
            }
        }

        public void Disconnect(DdeConversation conversation)
        {
            bool removed;
            lock (_conversations) removed = _conversations.Remove(conversation);
            if (!removed) return;
            OnDisconnect(conversation);
            conversation.Client.ServerDisconnected();
        }

        public void Disconnect()
        {
            DdeConversation[] all;
            lock (_conversations) all = _conversations.ToArray();
            foreach (DdeConversation c in all) Disconnect(c);
        }

        public void Pause(DdeConversation conversation) { conversation.IsPaused = true; }
        public void Resume(DdeConversation conversation) { conversation.IsPaused = false; }

        protected virtual bool OnBeforeConnect(string topic) { return true; }
        protected virtual void OnAfterConnect(DdeConversation conversation) { }
        protected virtual void OnDisconnect(DdeConversation conversation) { }
        protected virtual bool OnStartAdvise(DdeConversation conversation, string item, int format) { return false; }
        protected virtual void OnStopAdvise(DdeConversation conversation, string item) { }
        protected virtual ExecuteResult OnExecute(DdeConversation conversation, string command) { return ExecuteResult.NotProcessed; }
        protected virtual PokeResult OnPoke(DdeConversation conversation, string item, byte[] data, int format) { return PokeResult.NotProcessed; }
        protected virtual RequestResult OnRequest(DdeConversation conversation, string item, int format) { return RequestResult.NotProcessed; }
        protected virtual byte[] OnAdvise(string topic, string item, int format) { return null; }

        public void Dispose() { if (_registered) Unregister(); }

        // ---- entry points used by the in-process client ----
        internal static DdeServer Find(string service)
        {
            lock (Registered) { DdeServer s; return Registered.TryGetValue(service, out s) ? s : null; }
        }

        internal DdeConversation Connect(string topic, DdeClient client)
        {
            if (!OnBeforeConnect(topic)) return null;
            DdeConversation c = new DdeConversation(_service, topic, client);
            lock (_conversations) _conversations.Add(c);
            OnAfterConnect(c);
            return c;
        }

        internal void ClientDisconnect(DdeConversation c)
        {
            bool removed;
            lock (_conversations) removed = _conversations.Remove(c);
            if (removed) OnDisconnect(c);
        }

        internal byte[] ClientRequest(DdeConversation c, string item, int format)
        {
            RequestResult r = OnRequest(c, item, format);
            if (!r.IsProcessed) throw new DdeException("The server did not process the request for " + item + ".");
            return r.Data;
        }

        internal void ClientPoke(DdeConversation c, string item, byte[] data, int format)
        {
            if (OnPoke(c, item, data, format) != PokeResult.Processed) throw new DdeException("The server did not process the poke of " + item + ".");
        }

        internal void ClientExecute(DdeConversation c, string command)
        {
            if (OnExecute(c, command) != ExecuteResult.Processed) throw new DdeException("The server did not process the command.");
        }

        internal void ClientStartAdvise(DdeConversation c, string item, int format)
        {
            if (!OnStartAdvise(c, item, format)) throw new DdeException("The server refused the advise link for " + item + ".");
            lock (c.AdviseItems) c.AdviseItems[item] = format;
        }

        internal void ClientStopAdvise(DdeConversation c, string item)
        {
            bool had;
            lock (c.AdviseItems) had = c.AdviseItems.Remove(item);
            if (had) OnStopAdvise(c, item);
        }
    }
}

namespace NDde.Client
{
    using NDde;
    using NDde.Server;

    public class DdeAdviseEventArgs : EventArgs
    {
        private readonly string _item;
        private readonly int _format;
        private readonly byte[] _data;
        internal DdeAdviseEventArgs(string item, int format, byte[] data) { _item = item; _format = format; _data = data; }
        public string Item { get { return _item; } }
        public int Format { get { return _format; } }
        public byte[] Data { get { return _data; } }
        public string Text { get { return _data == null ? null : Encoding.Default.GetString(_data).TrimEnd('\0'); } }
    }

    public class DdeDisconnectedEventArgs : EventArgs
    {
        internal DdeDisconnectedEventArgs(bool server) { IsServerInitiated = server; }
        public bool IsServerInitiated { get; private set; }
        /// <summary>
        /// Always false in this stub; in NDde it tells whether the object tied to the event was
        /// disposed.
        /// </summary>
        public bool IsDisposed { get { return false; } }
    }

    /// <summary>A DDE client for one service and topic of a server registered in this process.</summary>
    public class DdeClient : IDisposable
    {
        private readonly string _service, _topic;
        private DdeServer _server;
        private DdeConversation _conversation;

        public DdeClient(string service, string topic) { _service = service; _topic = topic; }
        /// <summary>
        /// The synchronizingObject is ignored here, so Advise and Disconnected are raised on
        /// whichever thread triggers them; NDde marshals those events through it.
        /// </summary>
        public DdeClient(string service, string topic, ISynchronizeInvoke synchronizingObject) : this(service, topic) { }

        public string Service { get { return _service; } }
        public string Topic { get { return _topic; } }
        public bool IsConnected { get { return _conversation != null; } }
        public IntPtr Handle { get { return _conversation == null ? IntPtr.Zero : _conversation.Handle; } }

        public event EventHandler<DdeAdviseEventArgs> Advise;
        public event EventHandler<DdeDisconnectedEventArgs> Disconnected;

        public void Connect()
        {
            if (_conversation != null) throw new InvalidOperationException("The client is already connected.");
            DdeServer s = DdeServer.Find(_service);
            if (s == null) throw new DdeException("The client failed to connect: no server offers " + _service + ".");
            DdeConversation c = s.Connect(_topic, this);
            if (c == null) throw new DdeException("The server refused the topic " + _topic + ".");
            _server = s; _conversation = c;
        }

        public int TryConnect()
        {
            try { Connect(); return 0; } catch (DdeException) { return -1; }
        }

        public void Disconnect()
        {
            DdeConversation c = Check();
            _conversation = null;
            _server.ClientDisconnect(c);
            _server = null;
            if (Disconnected != null) Disconnected(this, new DdeDisconnectedEventArgs(false));
        }

        private DdeConversation Check()
        {
            if (_conversation == null) throw new InvalidOperationException("The client is not connected.");
            return _conversation;
        }

        /// <summary>
        /// The timeout is ignored here and in the Poke, Execute, StartAdvise and StopAdvise calls
        /// below, so the call lasts as long as the server override takes; NDde throws a
        /// DdeException once the timeout passes.
        /// </summary>
        public byte[] Request(string item, int format, int timeout) { return _server_(Check()).ClientRequest(_conversation, item, format); }
        public string Request(string item, int timeout)
        {
            byte[] d = Request(item, 1, timeout);
            return d == null ? null : Encoding.Default.GetString(d).TrimEnd('\0');
        }

        public void Poke(string item, byte[] data, int format, int timeout) { _server_(Check()).ClientPoke(_conversation, item, data, format); }
        public void Poke(string item, string data, int timeout) { Poke(item, Encoding.Default.GetBytes(data + "\0"), 1, timeout); }
        public void Execute(string command, int timeout) { _server_(Check()).ClientExecute(_conversation, command); }
        /// <summary>
        /// The hot flag is ignored: every link is handed its data with each Advise, whereas in NDde
        /// a warm link (hot false) raises Advise without the data.
        /// </summary>
        public void StartAdvise(string item, int format, bool hot, int timeout) { _server_(Check()).ClientStartAdvise(_conversation, item, format); }
        public void StopAdvise(string item, int timeout) { _server_(Check()).ClientStopAdvise(_conversation, item); }

        private DdeServer _server_(DdeConversation c) { return _server; }

        internal void RaiseAdvise(string item, int format, byte[] data)
        {
            if (Advise != null) Advise(this, new DdeAdviseEventArgs(item, format, data));
        }

        internal void ServerDisconnected()
        {
            _conversation = null; _server = null;
            if (Disconnected != null) Disconnected(this, new DdeDisconnectedEventArgs(true));
        }

        public void Dispose() { if (_conversation != null) Disconnect(); }
    }
}
