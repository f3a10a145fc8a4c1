/*
 * Builds 1C frames with User_K_Line.CompletePacket and feeds them to one CheckPacketType.Encode at
 * a time, collecting what its User_K_LineEvent raises. A whole frame must raise one bar with its
 * fields, a frame with a damaged last byte none, and a frame cut in two only once its second part
 * arrives. MsgReport.DecodeMessages is checked on space-filled records of 136 and 154 bytes,
 * shorter than the full layout.
 */
using System.Collections.Generic;
using System.Text;
using Jalnotec.Messages;
using PacketFormat.Define;
using PacketFormat.Define.Response;
using Xunit;

namespace Tests
{
    // 010: the 1C frame that PacketBase.CompletePacket builds and CheckPacketType.Encode takes apart
    // for TechLine, Ticknow and the wave charts.
    public class PacketFrameTests
    {
        /// <summary>
        /// The 13-byte payload is lead 0xF9, the bar id, then 9, 30 and 15, which the test below
        /// reads back as Time 9301500. After that come price and quantity as four-byte ints in the
        /// machine's byte order, at offsets 5 and 9.
        /// </summary>
        private static byte[] KLine(byte id, int price, int qty)
        {
            byte[] p = new byte[13];
            p[0] = 0xF9; p[1] = id; p[2] = 9; p[3] = 30; p[4] = 15;
            System.BitConverter.GetBytes(price).CopyTo(p, 5);
            System.BitConverter.GetBytes(qty).CopyTo(p, 9);
            return new User_K_Line().CompletePacket(p);
        }

        [Fact]
        public void FramedKLineIsDecodedIntoItsBar()
        {
            CheckPacketType decoder = new CheckPacketType();
            List<User_K_Line> bars = new List<User_K_Line>();
            decoder.User_K_LineEvent += delegate(User_K_Line k) { bars.Add(k); };
            decoder.Encode(KLine(3, 17512, 40));
            Assert.Single(bars);
            Assert.Equal(3, bars[0].bID);
            Assert.Equal(9301500, bars[0].Time);
            Assert.Equal(17512, bars[0].Price);
            Assert.Equal(40, bars[0].Quantity);
        }

        [Fact]
        public void BrokenChecksumIsDroppedAndASplitFrameIsJoined()
        {
            CheckPacketType decoder = new CheckPacketType();
            List<int> prices = new List<int>();
            decoder.User_K_LineEvent += delegate(User_K_Line k) { prices.Add(k.Price); };

            byte[] bad = KLine(1, 100, 1);
            // Raising the frame's last byte by one breaks its checksum, so Encode has to drop the
            // frame and raise no bar.
            bad[bad.Length - 1]++;
            decoder.Encode(bad);
            Assert.Empty(prices);

            // The same decoder that just dropped a frame is used again, so the dropped frame must
            // leave nothing behind that spoils the next one.
            byte[] good = KLine(1, 200, 1);
            // The first 7 bytes hold the lead, the length and only part of the payload. Encode
            // must keep them and raise nothing until the remaining good.Length - 7 bytes come in.
            byte[] a = new byte[7], b = new byte[good.Length - 7];
            System.Array.Copy(good, a, 7);
            System.Array.Copy(good, 7, b, 0, b.Length);
            decoder.Encode(a);
            Assert.Empty(prices);
            decoder.Encode(b);
            Assert.Equal(new[] { 200 }, prices.ToArray());
        }
    }

    // 023 MsgReport: report records of the older, shorter layouts (the full one comes back in OrderReportTests).
    public class ReportMessageTests
    {
        private static byte[] Record(int length, string code)
        {
            byte[] r = Encoding.ASCII.GetBytes(new string(' ', length));
            r[0] = MsgReport.strikeID;
            // The four-character code goes at offset 43. Only records longer than 136 bytes get
            // "F021000" at offset 147.
            Encoding.ASCII.GetBytes(code, 0, 4, r, 43);
            if (length > 136) Encoding.ASCII.GetBytes("F021000", 0, 7, r, 147);
            return r;
        }

        [Fact]
        public void ShortRecordsStopBeforeTheTailAndUnknownCodesReadAsFailures()
        {
            MsgReport old = new MsgReport();
            old.DecodeMessages(Record(136, "9A9A"));
            Assert.Null(old.Company);
            Assert.Equal("", old.SerialNo);
            Assert.Equal("失敗9A9A", old.ReportMessage);

            MsgReport mid = new MsgReport();
            // 147 + 7 = 154, so the company code exactly fills this record, and Company is read
            // while Reference stays empty.
            mid.DecodeMessages(Record(154, "0000"));
            Assert.Equal("F021000", mid.Company);
            Assert.Equal("", mid.Reference);
        }
    }
}
