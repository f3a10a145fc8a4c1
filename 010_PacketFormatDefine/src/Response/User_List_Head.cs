/*
 * Parses a fixed-layout record with ASCII exchange and commodity codes, an option, a year, a month
 * and a strike price, and a 20-byte UTF-16 name. It then reads price fields and open interest as
 * 4-byte integers, followed by a date, a fix point and a denominator.
 */
using System;
using System.Text;

namespace PacketFormat.Define.Response
{
    public sealed class User_List_Head : PacketBase
    {
        private byte btranscode = 0xf3;
        private Request.FutureKey fkey;
        private String futurename, exchange, commodity;
        private char bdifftime, nfixpoint, option;
        private byte bdenominator;
        private int refprice, upbound, downbound, open, high, low, setprice, openintrest, date, setyear, setmonth, strikeprice;
        public String FutureName
        {
            get { return futurename; }
        } 
        public int RefPrice
        {
            get { return refprice; }
        } 
        public int UpBound
        {
            get { return upbound; }
        }
        public int DownBound
        {
            get { return downbound; }
        }
        public int Open
        {
            get { return open; }
        }
        public int High
        {
            get { return high; }
        }
        public int Low
        {
            get { return low; }
        }
        public int SetPrice
        {
            get { return setprice; }
        }
        public int OpenIntrest
        {
            get { return openintrest; }
        }
        public char FixPoint
        {
            get { return nfixpoint; }
        }
        public char Option
        {
            get { return option; }
        }
        public int SetYear
        {
            get { return setyear; }
        }
        public int SetMonth
        {
            get { return setmonth; }
        }
        public int StrikePrice
        {
            get { return strikeprice; }
        }
        public String Commodity
        {
            get { return commodity; }
        }
        public String ExchangeID
        {
            get { return exchange; }
        }


        /// <summary>
        /// Needs at least 82 bytes, and shorter input throws. Strings are read at fixed widths and
        /// not trimmed, so any padding bytes stay in them. data[0] replaces the default type code
        /// without being checked against 0xf3.
        /// </summary>
        public User_List_Head(byte[] data)
        {
            btranscode = data[0];

            exchange = Encoding.ASCII.GetString(data, 1, 5);
            commodity = Encoding.ASCII.GetString(data, 6, 10);
            // Convert.ToChar maps the byte value directly to a character code.
            option = Convert.ToChar(data[16]);
            setyear = (Int32)data[17];
            setmonth = (Int32)data[18];
            // ByteToInt from PacketBase assembles each 4-byte integer, and every price field from
            // index 44 to index 75 follows the same 4-byte step.
            strikeprice = ByteToInt(data[19], data[20], data[21], data[22]);

            // Twenty bytes of UTF-16 give a name of 10 characters.
            futurename = Encoding.Unicode.GetString(data, 23, 20);
            bdifftime = Convert.ToChar(data[43]);
            refprice = ByteToInt(data[44], data[45], data[46], data[47]);
            upbound = ByteToInt(data[48], data[49], data[50], data[51]);
            downbound = ByteToInt(data[52], data[53], data[54], data[55]);
            open = ByteToInt(data[56], data[57], data[58], data[59]);
            high = ByteToInt(data[60], data[61], data[62], data[63]);
            low = ByteToInt(data[64], data[65], data[66], data[67]);
            setprice = ByteToInt(data[68], data[69], data[70], data[71]);
            openintrest = ByteToInt(data[72], data[73], data[74], data[75]);
            // date, bdifftime and bdenominator are stored, but no property exposes them.
            date = ByteToDate(data[76], data[77], data[78], data[79]);
            nfixpoint = Convert.ToChar(data[80]);
            bdenominator = data[81];
        }
    }
}
