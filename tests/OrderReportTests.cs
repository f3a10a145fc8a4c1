/*
 * Drives orders and their reports end to end. A demo login is registered so OrderMessage can find
 * it, a TaiwanFutureOrder is posted, and the matching report is awaited from ReportClient's alarm
 * events. The later tests put a ReportLink where the report server would be. Connect starts the
 * client, accepts it and checks its login packet; Record, Mark and Stamp then build raw packets
 * whose answers are read back. ReportClient raises callRequestEvent on its own thread, so each
 * test queues the events in a BlockingCollection and waits on them from the test thread.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Xunit;

namespace Tests
{
    // Orders and their reports as Robot_Load joins them: the order message goes to the order endpoint,
    // ReportClient (logged in with the same key) gets the F8/F5/F9 batch and answers FB.
    [Collection("Session")]
    public class OrderReportTests
    {
        /// <summary>
        /// Fails the test at once if Login returns false, so no later step runs on a login that
        /// never got its key, account or IP.
        /// </summary>
        private static ClientLogin Login()
        {
            ClientLogin login = new ClientLogin(Broker.LoginServerURI, "demo", "demo1234", "F021000");
            Assert.True(login.Login());
            return login;
        }

        // As loginForm and RobotForm.ConnectReportSever_MultiAccoun join a login. The order messages
        // find their login in ClientLoginList by account number (OrderMessage.SendMessage), while
        // addList keys it by login name: the stand-in's login names are not account numbers, so the
        // test registers the login under its account as well.
        private static ClientLogin Join(ReportClient rc, ClientLogin login)
        {
            login.addList();
            ClientLogin.ClientLoginList[login.Actno] = login;
            // rc may be null: the refused-order test joins with null and sets its own unstarted
            // ReportClient afterwards.
            login.reportClient = rc;
            // Both static slots point at the test's login, so code that reads either one sees the
            // same account.
            ClientLogin.CurrentClientLogin = login;
            ClientLogin.RealClientLogin = login;
            return login;
        }

        // The order as the order box builds it (UCMandateRensaren.TaiwanFutureOrder.cs): TaiwanFutureOrder posted to
        // the order endpoint; the report client logged in with the same key gets it back.
        internal static TaiwanFutureOrder Order(ClientLogin login, string qty)
        {
            TaiwanFutureOrder o = new TaiwanFutureOrder();
            // The login's xmlUK goes out as the UK query value; Connect checks that the report
            // client's login packet carries the same 12 characters.
            o.sendURL = Broker.Config("OrderSendURL") + "/GLProject/processTIMOrderAll.aspx?&vip=" + login.UserIP + "&UK=" + login.xmlUK + "&ap=N&app=MyOption";
            o.actno = login.Actno; o.actname = login.xmlUserName; o.command = "0";
            // A limit buy ("B") of FITX at 17000 for month 202701. The report test checks that
            // these values come back as ps, trdprc and comYM. qty is left to the caller: "2" is
            // accepted and "0" is refused.
            o.ordtype = "2"; o.utprice = "17000"; o.comno = "FITX"; o.stkprice = ""; o.offset = "";
            o.comym = "202701"; o.qty = qty; o.ps = "B"; o.orddt = DateTime.Now.ToString("yyyy/MM/dd");
            o.company = login.xmlCOMPANY; o.actip = "0"; o.login = "bos"; o.Operator = "bos";
            o.T1 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"); o.neworder = "Y"; o.dtover = "N"; o.spread = "N"; o.opens = "0";
            return o;
        }

        [Fact]
        public void OrderSentFromTheOrderBoxComesBackInTheReport()
        {
            ClientLogin login = Login();
            BlockingCollection<MsgReport> records = new BlockingCollection<MsgReport>();
            // Reports come from the local host on the port taken from the global report server
            // port list.
            ReportClient rc = new ReportClient("127.0.0.1", DALREBEX.GALDELOR.GlobalVInfo.Network.ReportServer_PORT_LIST, login);
            rc.callRequestEvent += delegate(ReportClient.RequestType type, object data)
            {
                // Only alarm events carry a MsgReport; every other request type is dropped.
                if (type == ReportClient.RequestType.SendReportMessage_Alarm) records.Add((MsgReport)data);
            };
            Join(rc, login);
            rc.Start();
            try
            {
                TaiwanFutureOrder o = Order(login, "2");
                // SendMessage fills rtn and ordno from the order endpoint's answer; "1" with a
                // non-empty ordno marks an accepted order.
                o.SendMessage();
                Assert.Equal("1", o.rtn);
                Assert.NotEqual("", o.ordno);

                // Reports of other orders or kinds are skipped, all within Next's single 20-second
                // deadline.
                MsgReport order = Next(records, r => r.ID == MsgReport.trustID && r.ordno == o.ordno);
                Assert.Equal("委託成功", order.ReportMessage);
                Assert.Equal("B", order.ps);
                Assert.Equal("2", order.qty);
                Assert.Equal("17000", order.trdprc);
                Assert.Equal("202701", order.comYM);
                // Reference is fixed-width and space-padded, hence the Trim before comparing with
                // the account number.
                Assert.Equal(login.Actno, order.Reference.Trim());
            }
            finally
            {
                // Stop sits in finally, so a failed assertion still shuts the client down.
                rc.Stop();
            }
        }

        [Fact]
        public void OrderMessageRefusedByTheServerCarriesItsReason()
        {
            ClientLogin login = Join(null, Login());
            // An empty host and port: the refusal comes from the order endpoint alone, so this
            // client is never started.
            login.reportClient = new ReportClient("", "", login);
            TaiwanFutureOrder o = Order(login, "0");
            o.SendMessage();
            Assert.Equal("-1", o.rtn);
            // On refusal rtn is "-1" and status holds the server's reason, which names 口數 for a
            // zero quantity.
            Assert.Contains("口數", o.status);
        }

        // ---- the report link's own rules, against a server end played by the test ----

        private static MsgReport Next(BlockingCollection<MsgReport> q, Func<MsgReport, bool> match)
        {
            // There is one deadline for the whole search. Each TryTake waits only for the time
            // left, clamped to zero, because BlockingCollection rejects negative timeouts other
            // than -1 ms. Once 20 s have passed, TryTake(0) fails on an empty queue and the method
            // throws.
            DateTime end = DateTime.Now.AddSeconds(20);
            MsgReport r;
            while (q.TryTake(out r, end - DateTime.Now > TimeSpan.Zero ? end - DateTime.Now : TimeSpan.Zero))
                if (match(r)) return r;
            throw new TimeoutException("no matching report");
        }

        private static byte[] Record(byte kind, string ordno)
        {
            // A 214-byte record filled with spaces: the kind at byte 0, then fields at fixed
            // offsets. The acknowledgement is built from the ordno at 17, "0000" at 43, "LMT" at
            // 47 and "N" at 103, giving "A0001,LMT,0000,N".
            byte[] r = Encoding.ASCII.GetBytes(new string(' ', 214));
            r[0] = kind;
            // Writes in place over the spaces; a string longer than its field would run into the
            // next one.
            Action<int, string> put = (at, s) => Encoding.ASCII.GetBytes(s, 0, s.Length, r, at);
            put(1, "20270105 09:00:0");
            put(17, ordno);
            put(25, "1");
            put(31, "17000");
            put(43, "0000");
            put(47, "LMT");
            put(51, "B");
            put(55, "FITX");
            put(62, "202701");
            put(103, "N");
            return r;
        }

        private static byte[] Mark(byte id, byte kind, int count)
        {
            // Eight bytes: the mark's id, the kind of record the batch holds, then the count as
            // six zero-padded digits (2 becomes "000002").
            byte[] p = new byte[8];
            p[0] = id; p[1] = kind;
            Encoding.ASCII.GetBytes(count.ToString("D6"), 0, 6, p, 2);
            return p;
        }

        private static byte[] Stamp(byte id, byte field, DateTime t)
        {
            // Nineteen bytes: id, a field byte, then a 17-digit time. The tests send field 1 and
            // expect the client's answer to carry 2.
            byte[] p = new byte[19];
            p[0] = id; p[1] = field;
            Encoding.ASCII.GetBytes(t.ToString("yyyyMMddHHmmssfff"), 0, 17, p, 2);
            return p;
        }

        private static ReportClient Connect(ReportLink server, ClientLogin login, BlockingCollection<object[]> events)
        {
            ReportClient rc = new ReportClient("127.0.0.1", server.Port.ToString(), login);
            rc.callRequestEvent += delegate(ReportClient.RequestType type, object data) { events.Add(new object[] { type, data }); };
            // The client is started before Accept, and the first packet read must be its login:
            // loginID, then the key at bytes 1 to 12.
            rc.Start();
            server.Accept();
            byte[] loginPacket = server.Read();
            Assert.Equal(MsgReport.loginID, loginPacket[0]);
            Assert.Equal(login.xmlUK, Encoding.ASCII.GetString(loginPacket, 1, 12));
            return rc;
        }

        [Fact]
        public void BatchIsAcknowledgedOnlyWhenEveryRecordArrived()
        {
            ClientLogin login = Login();
            BlockingCollection<object[]> events = new BlockingCollection<object[]>();
            using (ReportLink server = new ReportLink())
            {
                ReportClient rc = Connect(server, login, events);
                try
                {
                    // Begin mark announcing two trust records, the two records, then an end mark
                    // with the same count; only then may FB come back.
                    server.Send(Mark(MsgReport.beginID, MsgReport.trustID, 2));
                    server.Send(Record(MsgReport.trustID, "A0001"));
                    server.Send(Record(MsgReport.trustID, "A0002"));
                    server.Send(Mark(MsgReport.endID, MsgReport.trustID, 2));
                    byte[] ok = server.Read();
                    Assert.Equal(MsgReport.okID, ok[0]);
                    Assert.Equal(MsgReport.trustID, ok[1]);
                    // The record list starting at byte 28 is a fixed-width field padded with NULs
                    // or spaces, so both are trimmed.
                    Assert.Equal("A0001,LMT,0000,N;A0002,LMT,0000,N", Encoding.ASCII.GetString(ok, 28, 100).Trim('\0', ' '));
                    // the count as six digits, and the time of day on the 24-hour clock
                    Assert.Equal("000002", Encoding.ASCII.GetString(ok, 22, 6));
                    // A 20-character time with separators, taken from the client's own clock,
                    // hence the one-minute window rather than an exact value.
                    DateTime sent = DateTime.ParseExact(Encoding.ASCII.GetString(ok, 2, 20), "yyyyMMddHH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    Assert.InRange((DateTime.Now - sent).TotalMinutes, -1, 1);

                    // one record short: no FB; the next answer is the echo of an exist request
                    server.Send(Mark(MsgReport.beginID, MsgReport.strikeID, 2));
                    server.Send(Record(MsgReport.strikeID, "A0001"));
                    server.Send(Mark(MsgReport.endID, MsgReport.strikeID, 2));
                    // The exist request makes the next read decisive: had the short batch drawn an
                    // FB, that packet would be read first and the header check would fail.
                    server.Send(Stamp(MsgReport.existID, 1, DateTime.Now));
                    Assert.Equal(new byte[] { MsgReport.existID, 2 }, Head(server.Read()));

                    int alarms = 0;
                    foreach (object[] e in events.ToArray())
                        if ((ReportClient.RequestType)e[0] == ReportClient.RequestType.SendReportMessage_Alarm) alarms++;
                    // Three alarm events are expected across both batches, which held three
                    // records in all.
                    Assert.Equal(3, alarms);
                }
                finally
                {
                    rc.Stop();
                }
            }
        }

        private static byte[] Head(byte[] p)
        {
            return new byte[] { p[0], p[1] };
        }

        [Fact]
        public void HeartbeatRequestIsAnsweredWithTheServersOwnTime()
        {
            ClientLogin login = Login();
            BlockingCollection<object[]> events = new BlockingCollection<object[]>();
            using (ReportLink server = new ReportLink())
            {
                ReportClient rc = Connect(server, login, events);
                try
                {
                    // A fixed time with 250 ms shows that the answer echoes the server's stamp
                    // digit for digit, milliseconds included, rather than the client's clock.
                    DateTime t = new DateTime(2027, 1, 5, 13, 45, 30, 250);
                    server.Send(Stamp(MsgReport.HeartbeatID, 1, t));
                    byte[] answer = server.Read();
                    Assert.Equal(new byte[] { MsgReport.HeartbeatID, 2 }, Head(answer));
                    Assert.Equal(t.ToString("yyyyMMddHHmmssfff"), Encoding.ASCII.GetString(answer, 2, 17));
                }
                finally
                {
                    rc.Stop();
                }
            }
        }

        [Fact]
        public void KickCodeFiveKeepsTheLinkAndOtherCodesLogOut()
        {
            ClientLogin login = Login();
            BlockingCollection<object[]> events = new BlockingCollection<object[]>();
            using (ReportLink server = new ReportLink())
            {
                ReportClient rc = Connect(server, login, events);
                try
                {
                    // After kick code 5 an exist request is still answered, which proves the link
                    // stayed open.
                    server.Send(new byte[] { MsgReport.kickID, 5 });
                    server.Send(Stamp(MsgReport.existID, 1, DateTime.Now));
                    Assert.Equal(new byte[] { MsgReport.existID, 2 }, Head(server.Read()));

                    server.Send(new byte[] { MsgReport.kickID, 2 });
                    // After code 2 the test expects Read to give null, the link having been
                    // dropped.
                    Assert.Null(server.Read());
                    object[] last = null;
                    DateTime end = DateTime.Now.AddSeconds(5);
                    // Drains events for up to five seconds, 500 ms per try, until a Logout
                    // arrives; its data is the message text that is checked next.
                    while (DateTime.Now < end && (last == null || (ReportClient.RequestType)last[0] != ReportClient.RequestType.Logout))
                        events.TryTake(out last, 500);
                    Assert.Equal(ReportClient.RequestType.Logout, (ReportClient.RequestType)last[0]);
                    Assert.Contains("重覆登入", (string)last[1]);
                }
                finally
                {
                    rc.Stop();
                }
            }
        }
    }
}
