/*
 * Feeds PowClass hand-built binary frames and checks the bars it builds after ComputeData:
 * one-minute bars from a head frame followed by tick frames, and a day bar from list head and list
 * data frames. BinaryWriter writes multi-byte integers little-endian. A tick counts only when its
 * second byte repeats the head frame's code, and ComputeData must run before any bar is read.
 */
using System;
using System.IO;
using TechLine;
using Xunit;

namespace Tests
{
    // 019 TechLine: the minute bars a chart draws, built by PowClass from the K-line frames TSocket hands it.
    public class TechLineBarTests
    {
        /// <summary>
        /// Builds a head frame: a marker, the request code later ticks must repeat, fixed fields,
        /// and the date as a yyyymmdd int such as 20270105.
        /// </summary>
        private static byte[] Head(byte code, int date)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((byte)0xF8); w.Write(code);
            w.Write(17500); w.Write((sbyte)0); w.Write(date);
            w.Write(new byte[] { 8, 45, 13, 45, 0, 0, 0, 0 });
            w.Write(new byte[20]);
            w.Write((byte)0); w.Write((byte)1);
            return m.ToArray();
        }

        /// <summary>
        /// Builds a tick frame: a marker, the request code, the time as three single bytes, then
        /// price and quantity as 4-byte ints.
        /// </summary>
        private static byte[] Tick(byte code, int hh, int mm, int ss, int price, int qty)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((byte)0xF9); w.Write(code);
            w.Write((byte)hh); w.Write((byte)mm); w.Write((byte)ss);
            w.Write(price); w.Write(qty);
            return m.ToArray();
        }

        /// <summary>
        /// Linear search for the bar that starts at hhmm, so 9:01 gives 901; it returns null when
        /// no bar starts then, which the ignored-frame test relies on.
        /// </summary>
        private static UnitStruct Bar(PowClass pow, int hhmm)
        {
            for (int i = 0; i < pow.Count; i++)
                if (pow[i].Hour * 100 + pow[i].Minute == hhmm) return pow[i];
            return null;
        }

        [Fact]
        public void TicksOfOneMinuteMakeOneBar()
        {
            FutureKey key = new FutureKey("TIM", "FITX", 'N', 2027, 1, 0, false);
            PowClass pow = new PowClass(key, PowClass.TimeTypes.OneMinute, "FITX");
            byte code = (byte)'A';
            Assert.True(pow.ReceiveData(Head(code, 20270105)));
            // The 9:00:20 tick arrives after the 9:00:30 one: open stays 17510, high is 17530 and
            // low 17490, and close is 17530 from the latest time, not 17490 from the last frame;
            // volume is 3+2+1 = 6.
            pow.ReceiveData(Tick(code, 9, 0, 5, 17510, 3));
            pow.ReceiveData(Tick(code, 9, 0, 30, 17530, 2));
            pow.ReceiveData(Tick(code, 9, 0, 20, 17490, 1));
            pow.ReceiveData(Tick(code, 9, 1, 2, 17520, 4));
            pow.ComputeData();

            UnitStruct first = Bar(pow, 900);
            Assert.Equal(new float[] { 17510, 17530, 17490, 17530 }, new[] { first.open, first.high, first.low, first.close });
            Assert.Equal(6, first.volumn);
            UnitStruct next = Bar(pow, 901);
            Assert.Equal(17520, next.close);
            Assert.Equal(4, next.volumn);
        }

        [Fact]
        public void FramesOfAnotherRequestAreIgnored()
        {
            FutureKey key = new FutureKey("TIM", "FITX", 'N', 2027, 1, 0, false);
            PowClass pow = new PowClass(key, PowClass.TimeTypes.OneMinute, "FITX");
            pow.ReceiveData(Head((byte)'A', 20270105));
            // Code 'B' differs from the head's 'A', so the tick adds nothing and no 900 bar
            // exists.
            pow.ReceiveData(Tick((byte)'B', 9, 0, 5, 17510, 3));
            pow.ComputeData();
            Assert.Null(Bar(pow, 900));
        }

        // a day chart's live bar: the list head (0xF3) and list data (0xF6) of the quote link; the
        // data's total volume is scaled by its fixed-point byte (-3: thousands)
        [Fact]
        public void DayBarTakesTheScaledVolumeOfTheListData()
        {
            FutureKey key = new FutureKey("TIM", "FITX", 'N', 2027, 1, 0, false);
            PowClass pow = new PowClass(key, PowClass.TimeTypes.Day, "FITX");
            // a day history file without bars
            typeof(PowClass).GetField("m_dataListHistoryOrgDay", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(pow, new System.Collections.ArrayList());
            // Both frames carry the key's request list from byte 1; the data frame holds the close
            // 17530 and the raw volume 12, and its last byte is the scale, so 12 scaled by -3
            // gives 12000.
            byte[] head = new byte[82];
            head[0] = 0xF3;
            key.ExportRequestList().CopyTo(head, 1);
            BitConverter.GetBytes(17500).CopyTo(head, 44);
            BitConverter.GetBytes(20270105).CopyTo(head, 76);
            byte[] data = new byte[55];
            data[0] = 0xF6;
            key.ExportRequestList().CopyTo(data, 1);
            data[23] = 9; data[24] = 1;
            BitConverter.GetBytes(17530).CopyTo(data, 26);
            BitConverter.GetBytes(12).CopyTo(data, 34);
            data[54] = unchecked((byte)-3);
            Assert.True(pow.ReceiveData(head));
            Assert.True(pow.ReceiveData(data));
            pow.ComputeData();

            Assert.Equal(1, pow.Count);
            Assert.Equal(17530, pow[0].close);
            Assert.Equal(12000, pow[0].volumn);
        }
    }
}
