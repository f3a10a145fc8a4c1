/*
 * Decodes a 55-byte record into a contract description (exchange, commodity, option, year, month,
 * strike) and quote values, all exposed through read-only properties. There is no try/catch, so
 * shorter input throws IndexOutOfRangeException to the caller.
 */
namespace PacketFormat.Define.Response
{
    using System;
    using System.Text;

    using PacketFormat.Define;
    using PacketFormat.Define.Request;

    public sealed class User_List_Data : PacketBase
    {
        //-tranCode
        private byte btranscode = 0xf6;
        
        //-configdata
        private FutureKey fkey;
        private int time;
        private int price;
        private int quantity;
        private int totalquantity;
        private int buy;
        private int sell;
        private int buyquantity;
        private int sellquantity;
        private char tqfixpoint;
        
        private String exchange;
        private String commodity;
        private char option;
        private int setyear;
        private int setmonth;
        private int strikeprice;
        
        public int Buy
        {
            get { return buy; }
        }

        public int Sell
        {
            get { return sell; }
        }

        public String Commodity
        {
            get { return commodity; }
        }

        public int Quantity
        {
            get { return quantity; }
        }

        public int Time
        {
            get { return time; }
        }

        public int Price
        {
            get { return price; }
        }

        public int TotalQuantity
        {
            get { return totalquantity; }
        }

        public int BuyQuantity
        {
            get { return buyquantity; }
        }

        public int SellQuantity
        {
            get { return sellquantity; }
        }

        public char FixPoint
        {
            get { return tqfixpoint; }
        }

        public String ExchangeID
        {
            get { return exchange; }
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

        public User_List_Data(byte[] data)
        {
            btranscode = data[0];

            // Fixed-width ASCII fields: exchange from bytes 1–5 and commodity from bytes 6–15.
            // Padding characters are kept in the strings, and bytes above 0x7F decode as '?'.
            this.exchange = Encoding.ASCII.GetString(data, 1, 5);
            this.commodity = Encoding.ASCII.GetString(data, 6, 10);
            this.option = Convert.ToChar(data[16]);
            // Year and month are the raw byte values (0–255), with no further decoding.
            this.setyear = data[17];
            this.setmonth = data[18];
            // The strike and the four-byte values below are little-endian through ByteToInt; e.g.
            // (0x10, 0x27, 0, 0) gives 10000.
            this.strikeprice = ByteToInt(data[19], data[20], data[21], data[22]);

            // Bytes 23–25 pack as b0 * 10000 + b1 * 100 + b2, so (9, 5, 30) gives 90530.
            time = ByteToShortTime3(data[23], data[24], data[25]);

            price = ByteToInt(data[26], data[27], data[28], data[29]);
            quantity = ByteToInt(data[30], data[31], data[32], data[33]);
            totalquantity = ByteToInt(data[34], data[35], data[36], data[37]);
            buy = ByteToInt(data[38], data[39], data[40], data[41]);
            sell = ByteToInt(data[42], data[43], data[44], data[45]);
            buyquantity = ByteToInt(data[46], data[47], data[48], data[49]);
            sellquantity = ByteToInt(data[50], data[51], data[52], data[53]);
            // Byte 54 is read as a character code; it is the last byte used, which makes the
            // minimum length 55.
            tqfixpoint = Convert.ToChar(data[54]);
        }
    }
}
