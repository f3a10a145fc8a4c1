// Stands in for the quote servers' packet layer: the 0x1C frame (1C lenLo lenHi payload sum) of every TCP
// link and the packets the client decodes (010 PacketFormat, 023 TaiwanFutureData/MsgTime, 019 TranHead).
using System;
using System.IO;
using System.Text;

namespace Broker
{
    public static class Frames
    {
        public const byte Leader = 0x1C;

        /// <summary>1C, length (payload + 1) low and high, payload, sum of the length bytes and the payload.</summary>
        public static byte[] Frame(byte[] payload)
        {
            int len = payload.Length + 1;
            byte[] f = new byte[payload.Length + 4];
            f[0] = Leader;
            f[1] = (byte)(len & 0xFF);
            f[2] = (byte)(len >> 8);
            byte sum = (byte)(f[1] + f[2]);
            Array.Copy(payload, 0, f, 3, payload.Length);
            foreach (byte b in payload) sum += b;
            f[f.Length - 1] = sum;
            return f;
        }

        /// <summary>Reads one frame and returns its payload; null when the link closed. Bytes before a 1C are skipped.</summary>
        public static byte[] Read(Stream s)
        {
            int b;
            do { b = s.ReadByte(); if (b < 0) return null; } while (b != Leader);
            byte[] lh = ReadExact(s, 2);
            if (lh == null) return null;
            int len = lh[0] + lh[1] * 256;
            if (len < 1) return new byte[0];
            byte[] rest = ReadExact(s, len);
            if (rest == null) return null;
            byte sum = (byte)(lh[0] + lh[1]);
            for (int i = 0; i < len - 1; i++) sum += rest[i];
            if (sum != rest[len - 1]) Log.Write("frame", "checksum differs (" + sum + " != " + rest[len - 1] + ")");
            byte[] payload = new byte[len - 1];
            Array.Copy(rest, payload, len - 1);
            return payload;
        }

        public static byte[] ReadExact(Stream s, int n)
        {
            byte[] buf = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r = s.Read(buf, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return buf;
        }

        public static void PutAscii(byte[] buf, int offset, string text, int width)
        {
            for (int i = 0; i < width; i++)
                buf[offset + i] = (byte)(text != null && i < text.Length ? text[i] : ' ');
        }

        public static string GetAscii(byte[] buf, int offset, int width)
        {
            return Encoding.ASCII.GetString(buf, offset, width).Replace('\0', ' ').Trim();
        }

        /// <summary>Text field of a report record: left-aligned, space padded, cut to width.</summary>
        public static void PutText(byte[] buf, int offset, string text, int width)
        {
            byte[] b = Encoding.Default.GetBytes(text ?? "");
            for (int i = 0; i < width; i++) buf[offset + i] = i < b.Length ? b[i] : (byte)' ';
        }

        public static void PutInt(byte[] buf, int offset, int v)
        {
            buf[offset] = (byte)v;
            buf[offset + 1] = (byte)(v >> 8);
            buf[offset + 2] = (byte)(v >> 16);
            buf[offset + 3] = (byte)(v >> 24);
        }

        public static void PutName(byte[] buf, int offset, string name, int bytes)
        {
            byte[] n = Encoding.Unicode.GetBytes(name ?? "");
            Array.Copy(n, 0, buf, offset, Math.Min(n.Length, bytes));
        }

        public static int DateInt(DateTime d)
        {
            return d.Year * 10000 + d.Month * 100 + d.Day;
        }

        /// <summary>0x40 time: server year, month, day, hour, minute, second, then the data date, each u16 LE (023 MsgTime).</summary>
        public static byte[] Time(DateTime now, DateTime dataDate)
        {
            byte[] p = new byte[19];
            p[0] = 0x40;
            int[] v = { now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, dataDate.Year, dataDate.Month, dataDate.Day };
            for (int i = 0; i < v.Length; i++) { p[1 + i * 2] = (byte)(v[i] & 0xFF); p[2 + i * 2] = (byte)(v[i] >> 8); }
            return p;
        }

        /// <summary>0xF3 list head, 82 bytes (010 User_List_Head).</summary>
        public static byte[] ListHead(Instrument i, DateTime date)
        {
            byte[] p = new byte[82];
            p[0] = 0xF3;
            Array.Copy(i.Key(), 0, p, 1, 22);
            PutName(p, 23, i.HeadName, 20);
            p[43] = 0;
            PutInt(p, 44, i.Ref);
            PutInt(p, 48, i.LimitUp);
            PutInt(p, 52, i.LimitDown);
            PutInt(p, 56, i.Open);
            PutInt(p, 60, i.High);
            PutInt(p, 64, i.Low);
            PutInt(p, 68, i.Ref);
            PutInt(p, 72, i.OpenInterest);
            PutInt(p, 76, DateInt(date));
            p[80] = (byte)i.FixPoint;
            p[81] = (byte)i.Denominator;
            return p;
        }

        /// <summary>0xF6 list data, 55 bytes (010 User_List_Data, 023 TaiwanFutureData.DeCodeMessage).</summary>
        public static byte[] ListData(Instrument i, DateTime time)
        {
            byte[] p = new byte[55];
            p[0] = 0xF6;
            Array.Copy(i.Key(), 0, p, 1, 22);
            p[23] = (byte)time.Hour; p[24] = (byte)time.Minute; p[25] = (byte)time.Second;
            PutInt(p, 26, i.Last);
            PutInt(p, 30, i.LastQty);
            PutInt(p, 34, i.TotalQty);
            PutInt(p, 38, i.Bid);
            PutInt(p, 42, i.Ask);
            PutInt(p, 46, i.BidQty);
            PutInt(p, 50, i.AskQty);
            p[54] = 0;
            return p;
        }

        /// <summary>
        /// Stock quote on the stock link for 22-byte key lists (023 TaiwanStockData), 113 bytes: the 82-byte head with the
        /// stock id as commodity, then h m s, price, volume, total volume, bid, ask, bid volume, ask volume (i32 LE).
        /// </summary>
        public static byte[] StockQuote(Instrument i, DateTime date, DateTime time)
        {
            byte[] p = new byte[113];
            Array.Copy(ListHead(i, date), p, 82);
            p[82] = (byte)time.Hour; p[83] = (byte)time.Minute; p[84] = (byte)time.Second;
            PutInt(p, 85, i.Last);
            PutInt(p, 89, i.LastQty);
            PutInt(p, 93, i.TotalQty);
            PutInt(p, 97, i.Bid);
            PutInt(p, 101, i.Ask);
            PutInt(p, 105, i.BidQty);
            PutInt(p, 109, i.AskQty);
            return p;
        }

        /// <summary>
        /// Stock and index list packet (0xF3 head or 0xF6 data), 83 bytes, as 019 TranHead.DecodePacket_LISThead and
        /// PowClass.DecodeTransLLine_DWM read it: type, kind, code(6), name(8, UTF-16), h m s, reference, limit up, limit
        /// down, open, high, low, last price, last volume, total volume, total value, bid, ask, bid volume, ask volume,
        /// odd-lot volume (all i32 LE, prices with 2 decimals).
        /// </summary>
        public static byte[] StockList(byte type, Instrument i)
        {
            byte[] p = new byte[83];
            DateTime now = i.Ticks.Count > 0 ? i.Ticks[i.Ticks.Count - 1].Time : DateTime.Now;
            p[0] = type;
            p[1] = (byte)(i.Market == "StockIndex" ? 1 : 0);
            PutAscii(p, 2, i.ID, 6);
            PutName(p, 8, i.Name, 8);
            p[16] = (byte)now.Hour; p[17] = (byte)now.Minute; p[18] = (byte)now.Second;
            PutInt(p, 19, i.Ref);
            PutInt(p, 23, i.LimitUp);
            PutInt(p, 27, i.LimitDown);
            PutInt(p, 31, i.Open);
            PutInt(p, 35, i.High);
            PutInt(p, 39, i.Low);
            PutInt(p, 43, i.Last);
            PutInt(p, 47, i.LastQty);
            PutInt(p, 51, i.TotalQty);
            PutInt(p, 55, (int)Math.Min(int.MaxValue, (long)i.TotalQty * i.Last / 100));
            PutInt(p, 59, 0);
            PutInt(p, 63, i.Bid);
            PutInt(p, 67, i.Ask);
            PutInt(p, 71, i.BidQty);
            PutInt(p, 75, i.AskQty);
            PutInt(p, 79, 0);
            return p;
        }

        private static void PutSession(byte[] p, int offset, Instrument i)
        {
            p[offset] = (byte)(i.OpenHHMM / 100); p[offset + 1] = (byte)(i.OpenHHMM % 100);
            p[offset + 2] = (byte)(i.CloseHHMM / 100); p[offset + 3] = (byte)(i.CloseHHMM % 100);
            // no break in the session: break start and end at the close
            p[offset + 4] = p[offset + 2]; p[offset + 5] = p[offset + 3];
            p[offset + 6] = p[offset + 2]; p[offset + 7] = p[offset + 3];
        }

        /// <summary>0xF8 K-line head, 45 bytes (010 User_K_Head, 019 TranHead.DecodePacket_Khead).</summary>
        public static byte[] KHead(Instrument i, byte bid, DateTime date)
        {
            byte[] p = new byte[45];
            p[0] = 0xF8;
            p[1] = bid;
            PutInt(p, 2, i.Ref);
            p[6] = 0;
            PutInt(p, 7, DateInt(date));
            PutSession(p, 11, i);
            PutName(p, 19, i.Name, 20);
            p[39] = (byte)i.FixPoint;
            p[40] = (byte)i.Denominator;
            p[41] = p[13]; p[42] = p[14]; p[43] = p[13]; p[44] = p[14];
            return p;
        }

        /// <summary>0xF9 K line (one trade), 13 bytes: bid, h, m, s, price, volume (010 User_K_Line).</summary>
        public static byte[] KLine(byte bid, Tick t)
        {
            byte[] p = new byte[13];
            p[0] = 0xF9;
            p[1] = bid;
            p[2] = (byte)t.Time.Hour; p[3] = (byte)t.Time.Minute; p[4] = (byte)t.Time.Second;
            PutInt(p, 5, t.Price);
            PutInt(p, 9, t.Qty);
            return p;
        }

        /// <summary>0xFB wave head, 81 bytes (010 User_Wave_Head).</summary>
        public static byte[] WaveHead(Instrument i, byte bid, DateTime date)
        {
            byte[] p = new byte[81];
            p[0] = 0xFB;
            p[1] = bid;
            PutInt(p, 2, i.Ref);
            p[6] = 0;
            PutInt(p, 7, DateInt(date));
            PutSession(p, 11, i);
            PutName(p, 19, i.Name, 20);
            PutInt(p, 39, i.LimitUp);
            PutInt(p, 43, i.LimitDown);
            PutInt(p, 47, i.Ref);
            PutInt(p, 51, i.OpenInterest);
            PutInt(p, 55, 0);   // close: none while the session is open (the charts then take each new deal as the last)
            PutInt(p, 59, i.TickSize);
            PutInt(p, 63, i.High);
            PutInt(p, 67, i.Low);
            p[71] = (byte)i.FixPoint;
            p[72] = (byte)i.Denominator;
            PutInt(p, 73, i.Open);
            p[77] = p[13]; p[78] = p[14]; p[79] = p[13]; p[80] = p[14];
            return p;
        }

        /// <summary>0xFC wave now (best five and totals), 123 bytes (010 User_Wave_Now).</summary>
        public static byte[] WaveNow(Instrument i, byte bid, DateTime time)
        {
            byte[] p = new byte[123];
            p[0] = 0xFC;
            p[1] = bid;
            p[2] = (byte)time.Hour; p[3] = (byte)time.Minute; p[4] = (byte)time.Second; p[5] = (byte)(time.Millisecond / 10);
            for (int n = 0; n < 5; n++)
            {
                PutInt(p, 6 + n * 4, Math.Max(0, i.Bid - n * i.TickSize));
                PutInt(p, 26 + n * 4, i.BidQty + n * 3);
                PutInt(p, 46 + n * 4, i.Ask + n * i.TickSize);
                PutInt(p, 66 + n * 4, i.AskQty + n * 2);
            }
            PutInt(p, 86, i.TotalQty);
            PutInt(p, 90, i.TradeCount);
            PutInt(p, 94, i.TradeCount);
            PutInt(p, 98, i.TradeCount);
            PutInt(p, 102, i.TotalQty / 2);
            PutInt(p, 106, i.TradeCount);
            PutInt(p, 110, i.TotalQty - i.TotalQty / 2);
            p[114] = (byte)i.FixPoint;
            PutInt(p, 115, i.TotalQty / 2);
            PutInt(p, 119, i.TotalQty - i.TotalQty / 2);
            return p;
        }
    }
}
