/*
 * Decodes a received frame into five buy and five sell price/quantity levels plus totals. When the
 * frame is long enough, optional groups follow: two totals, nine combine/derived values, a send
 * time, a sequence number and a server receive time. The mandatory part runs from byte 1 to byte
 * 114, and each optional group is read only when the frame extends past its start offset.
 * Four-byte values are little-endian through ByteToInt, except the sequence number, which uses the
 * BitConverter overload. The time and sequence groups each have their own try/catch, so one
 * malformed group does not stop the next; any failure in the earlier part ends parsing through the
 * outer catch.
 */
namespace PacketFormat.Define.Response
{
    using System;
    using System.Text;

    using PacketFormat.Define;
    using PacketFormat.Define.Request;

    public class User_Wave_Now : PacketBase
    {
        //-Transaction code
        private byte btranscode = 0xfc;
        /// <summary>
        /// TimeSpan.MinValue marks a time that was absent or failed to parse; only a successful
        /// parse replaces it.
        /// </summary>
        private TimeSpan sendTime = TimeSpan.MinValue;
        private TimeSpan serverRecTime = TimeSpan.MinValue;

        //-configdata
        private byte bid;
        private int time;
        private int bestfivebuyprice1;
        private int bestfivebuyprice2;
        private int bestfivebuyprice3;
        private int bestfivebuyprice4;
        private int bestfivebuyprice5;
        private int bestbuyquantity1;
        private int bestbuyquantity2;
        private int bestbuyquantity3;
        private int bestbuyquantity4;
        private int bestbuyquantity5;
        private int bestfivesellprice1;
        private int bestfivesellprice2;
        private int bestfivesellprice3;
        private int bestfivesellprice4;
        private int bestfivesellprice5;
        private int bestsellquantity1;
        private int bestsellquantity2;
        private int bestsellquantity3;
        private int bestsellquantity4;
        private int bestsellquantity5;
        private int totalquantity;
        private int totalbuycount;
        private int totalsellcount;
        private int buyorder;
        private int buyquantity;
        private int sellorder;
        private int sellquantity;
        private char fixpoint;
        private int totalbuyquantity;
        private int totalsellquantity;

        /// <summary>
        /// Filled only when the frame is longer than 123 bytes; otherwise zero.
        /// </summary>
        private int nCombineBuyOrder;
        private int nCombineBuyQuantity;
        private int nCombineSellOrder;
        private int nCombineSellQuantity;
        private int nCombineTotalQty;
        private int nDerivedBuyPrice;
        private int nDerivedBuyQuantity;
        private int nDerivedSellPrice;
        private int nDerivedSellQuantity;

        /// <summary>
        /// Parts of the send time. If parsing fails partway, some may hold values while sendTime
        /// stays MinValue.
        /// </summary>
        private short s_hour;
        private short s_minute;
        private short s_second;
        private short s_ms;

        /// <summary>
        /// Zero unless the frame is longer than 171 bytes.
        /// </summary>
        private int seqNum;

        /// <summary>
        /// Parts of the server receive time, with the same partial-failure behaviour as the
        /// send-time parts.
        /// </summary>
        private short rs_hour;
        private short rs_minute;
        private short rs_second;
        private short rs_ms;

        public byte bID
        {
            get { return bid; }
        }

        public int Time
        {
            get { return time; }
        }

        /// <summary>
        /// BestFivePrice1–5 return the buy-side prices; the sell side is read through
        /// BestFiveSellPrice1–5.
        /// </summary>
        public int BestFivePrice1
        {
            get { return bestfivebuyprice1; }
        }

        public int BestFivePrice2
        {
            get { return bestfivebuyprice2; }
        }

        public int BestFivePrice3
        {
            get { return bestfivebuyprice3; }
        }

        public int BestFivePrice4
        {
            get { return bestfivebuyprice4; }
        }

        public int BestFivePrice5
        {
            get { return bestfivebuyprice5; }
        }

        public int BestBuyQuantity1
        {
            get { return bestbuyquantity1; }
        }

        public int BestBuyQuantity2
        {
            get { return bestbuyquantity2; }
        }

        public int BestBuyQuantity3
        {
            get { return bestbuyquantity3; }
        }

        public int BestBuyQuantity4
        {
            get { return bestbuyquantity4; }
        }

        public int BestBuyQuantity5
        {
            get { return bestbuyquantity5; }
        }

        public int BestFiveSellPrice1
        {
            get { return bestfivesellprice1; }
        }

        public int BestFiveSellPrice2
        {
            get { return bestfivesellprice2; }
        }

        public int BestFiveSellPrice3
        {
            get { return bestfivesellprice3; }
        }

        public int BestFiveSellPrice4
        {
            get { return bestfivesellprice4; }
        }

        public int BestFiveSellPrice5
        {
            get { return bestfivesellprice5; }
        }

        public int BestSellQuantity1
        {
            get { return bestsellquantity1; }
        }

        public int BestSellQuantity2
        {
            get { return bestsellquantity2; }
        }

        public int BestSellQuantity3
        {
            get { return bestsellquantity3; }
        }

        public int BestSellQuantity4
        {
            get { return bestsellquantity4; }
        }

        public int BestSellQuantity5
        {
            get { return bestsellquantity5; }
        }

        public int TotalQuantity
        {
            get { return totalquantity; }
        }

        public int TotalBuyCount
        {
            get { return totalbuycount; }
        }

        public int TotalSellCount
        {
            get { return totalsellcount; }
        }

        public int BuyOrder
        {
            get { return buyorder; }
        }

        public int BuyQuantity
        {
            get { return buyquantity; }
        }

        public int SellOrder
        {
            get { return sellorder; }
        }

        public int SellQuantity
        {
            get { return sellquantity; }
        }

        public char FixPoint
        {
            get { return fixpoint; }
        }

        public int TotalBuyQuantity
        {
            get { return totalbuyquantity; }
        }

        public int TotalSellQuantity
        {
            get { return totalsellquantity; }
        }

        public int CombineBuyOrder
        {
            get { return nCombineBuyOrder; }
        }

        public int CombineBuyQuantity
        {
            get { return nCombineBuyQuantity; }
        }

        public int CombineSellOrder
        {
            get { return nCombineSellOrder; }
        }

        public int CombineSellQuantity
        {
            get { return nCombineSellQuantity; }
        }
        public int CombineTotalQty
        {
            get { return nCombineTotalQty; }
        }

        public int DerivedBuyPrice
        {
            get { return nDerivedBuyPrice; }
        }

        public int DerivedBuyQuantity
        {
            get { return nDerivedBuyQuantity; }
        }

        public int DerivedSellPrice
        {
            get { return nDerivedSellPrice; }
        }

        public int DerivedSellQuantity
        {
            get { return nDerivedSellQuantity; }
        }

        /// <summary>
        /// Returns TimeSpan.MinValue when the frame carried no parseable send time.
        /// </summary>
        public TimeSpan SendTime
        {
            get { return this.sendTime; }
        }

        public int SeqNum
        {
            get { return this.seqNum; }
        }

        /// <summary>
        /// Returns TimeSpan.MinValue when the frame is too short, when bytes 175 and 176 are both
        /// zero, or when the digits fail to parse.
        /// </summary>
        public TimeSpan ServerRecTime
        {
            get { return this.serverRecTime; }
        }

        /// <summary>
        /// Leaves every field at its default, including both times at MinValue.
        /// </summary>
        public User_Wave_Now() { }
        public User_Wave_Now(byte[] data)
        {
            try
            {
                bid = data[1];
                // Bytes 2–5 are packed as decimal pairs by ByteToTime, e.g. (9, 30, 15, 7) gives
                // 9301507.
                time = ByteToTime(data[2], data[3], data[4], data[5]);
                // Offsets: buy prices 6–25, buy quantities 26–45, sell prices 46–65, sell
                // quantities 66–85, each four bytes little-endian.
                bestfivebuyprice1 = ByteToInt(data[6], data[7], data[8], data[9]);
                bestfivebuyprice2 = ByteToInt(data[10], data[11], data[12], data[13]);
                bestfivebuyprice3 = ByteToInt(data[14], data[15], data[16], data[17]);
                bestfivebuyprice4 = ByteToInt(data[18], data[19], data[20], data[21]);
                bestfivebuyprice5 = ByteToInt(data[22], data[23], data[24], data[25]);
                bestbuyquantity1 = ByteToInt(data[26], data[27], data[28], data[29]);
                bestbuyquantity2 = ByteToInt(data[30], data[31], data[32], data[33]);
                bestbuyquantity3 = ByteToInt(data[34], data[35], data[36], data[37]);
                bestbuyquantity4 = ByteToInt(data[38], data[39], data[40], data[41]);
                bestbuyquantity5 = ByteToInt(data[42], data[43], data[44], data[45]);
                bestfivesellprice1 = ByteToInt(data[46], data[47], data[48], data[49]);
                bestfivesellprice2 = ByteToInt(data[50], data[51], data[52], data[53]);
                bestfivesellprice3 = ByteToInt(data[54], data[55], data[56], data[57]);
                bestfivesellprice4 = ByteToInt(data[58], data[59], data[60], data[61]);
                bestfivesellprice5 = ByteToInt(data[62], data[63], data[64], data[65]);
                bestsellquantity1 = ByteToInt(data[66], data[67], data[68], data[69]);
                bestsellquantity2 = ByteToInt(data[70], data[71], data[72], data[73]);
                bestsellquantity3 = ByteToInt(data[74], data[75], data[76], data[77]);
                bestsellquantity4 = ByteToInt(data[78], data[79], data[80], data[81]);
                bestsellquantity5 = ByteToInt(data[82], data[83], data[84], data[85]);
                // Seven more four-byte values fill bytes 86–113.
                totalquantity = ByteToInt(data[86], data[87], data[88], data[89]);
                totalbuycount = ByteToInt(data[90], data[91], data[92], data[93]);
                totalsellcount = ByteToInt(data[94], data[95], data[96], data[97]);
                buyorder = ByteToInt(data[98], data[99], data[100], data[101]);
                buyquantity = ByteToInt(data[102], data[103], data[104], data[105]);
                sellorder = ByteToInt(data[106], data[107], data[108], data[109]);
                sellquantity = ByteToInt(data[110], data[111], data[112], data[113]);
                // Byte 114 ends the mandatory part, so a frame needs at least 115 bytes; a shorter
                // one throws into the outer catch, and later fields keep their defaults.
                fixpoint = Convert.ToChar(data[114]);

                // The test only checks that byte 115 exists, but the block reads up to byte 122. A
                // frame of 116 to 122 bytes therefore throws into the outer catch, which also
                // skips every later group.
                if (data.Length > 115)
                {
                    totalbuyquantity = ByteToInt(data[115], data[116], data[117], data[118]);
                    totalsellquantity = ByteToInt(data[119], data[120], data[121], data[122]);
                }

                // Nine values sit at bytes 123–158; likewise, a frame of 124 to 158 bytes throws
                // here and ends parsing.
                if (data.Length > 123)
                {
                    nCombineBuyOrder = ByteToInt(data[123], data[124], data[125], data[126]);
                    nCombineBuyQuantity = ByteToInt(data[127], data[128], data[129], data[130]);
                    nCombineSellOrder = ByteToInt(data[131], data[132], data[133], data[134]);
                    nCombineSellQuantity = ByteToInt(data[135], data[136], data[137], data[138]);
                    nCombineTotalQty = ByteToInt(data[139], data[140], data[141], data[142]);
                    nDerivedBuyPrice = ByteToInt(data[143], data[144], data[145], data[146]);
                    nDerivedBuyQuantity = ByteToInt(data[147], data[148], data[149], data[150]);
                    nDerivedSellPrice = ByteToInt(data[151], data[152], data[153], data[154]);
                    nDerivedSellQuantity = ByteToInt(data[155], data[156], data[157], data[158]);
                }

                try
                {
                    // The send time is read as decimal digit text: two characters each for hour
                    // (159–160), minute (162–163) and second (165–166), and three for milliseconds
                    // (168–170); bytes 161, 164 and 167 are skipped. E.g. "09", "30", "15", "250"
                    // give 09:30:15.250. A frame ending before byte 171 makes GetString throw, and
                    // the catch below handles it.
                    if (data.Length > 159)
                    {
                        this.s_hour = Convert.ToInt16(Encoding.Default.GetString(data, 159, 2));
                        this.s_minute = Convert.ToInt16(Encoding.Default.GetString(data, 162, 2));
                        this.s_second = Convert.ToInt16(Encoding.Default.GetString(data, 165, 2));
                        this.s_ms = Convert.ToInt16(Encoding.Default.GetString(data, 168, 3));

                        // TimeSpan takes days (0), hours, minutes, seconds and milliseconds and
                        // adds them up, so a value like 75 seconds carries over to 1:15 instead of
                        // throwing.
                        this.sendTime = new TimeSpan(0, this.s_hour, this.s_minute, this.s_second, this.s_ms);
                    }
                }
                catch (Exception exc)
                {
                    // A failure leaves sendTime at MinValue, and parsing continues with the
                    // sequence number.
                    ;
                }

                try
                {
                    if (data.Length > 171)
                    {
                        // Bytes 171–174 are read through BitConverter in the machine's byte order,
                        // which matches the little-endian reads above on little-endian hardware.
                        this.seqNum = ByteToInt(data, 171, 4);
                    }
                }
                catch (Exception exc)
                {
                    ;
                }

                try
                {
                    if (data.Length > 175)
                    {
                        // Two zero bytes at 175–176 mean there is no server receive time, so
                        // serverRecTime keeps MinValue.
                        if (data[175] != 0 || data[176] != 0)
                        {
                            // Same digit layout as the send time, starting at byte 175: hour
                            // 175–176, minute 178–179, second 181–182, milliseconds 184–186.
                            this.rs_hour = Convert.ToInt16(Encoding.Default.GetString(data, 175, 2));
                            this.rs_minute = Convert.ToInt16(Encoding.Default.GetString(data, 178, 2));
                            this.rs_second = Convert.ToInt16(Encoding.Default.GetString(data, 181, 2));
                            this.rs_ms = Convert.ToInt16(Encoding.Default.GetString(data, 184, 3));

                            this.serverRecTime = new TimeSpan(0, this.rs_hour, this.rs_minute, this.rs_second, this.rs_ms);
                        }
                    }
                }
                catch (Exception exc)
                {
                    ;
                }
            }
            catch (IndexOutOfRangeException e)
            {

            }
            catch (Exception e)
            {

            }
        }
    }
}
