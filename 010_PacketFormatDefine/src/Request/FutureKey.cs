/*
 * Packs one product key into a fixed byte layout for request packets: exchange code at bytes 0–4,
 * commodity code at 5–14, option type at 15, year at 16, month at 17 and a 4-byte strike price at
 * 18–21. Both constructors first fill the separate field arrays and then copy them into
 * sendfuturekey. They differ only in how year, month and strike arrive: int values narrowed to
 * bytes, or bytes with a float strike. obtainFutureKeyInformation reads the separate fields rather
 * than sendfuturekey, so bytes written through the SendFutureKey setter never show up in its text.
 */
namespace PacketFormat.Define.Request
{
    using System;
    using System.Text;

    /// <summary>
    /// User_Keep_List copies exactly 22 bytes from each instance's SendFutureKey, so the layout
    /// built here must stay 22 bytes long.
    /// </summary>
    public sealed class FutureKey : PacketBase
    {
        private byte boption;                      //選擇權別
        private byte setyear;                      //商品年份
        private byte setmonth;                     //商品月份
        private byte[] sendfuturekey;              //傳送futurekey
        /// <summary>
        /// Lengths 5 and 10 are passed to StringgToBytes as target sizes, and the fixed copy
        /// offsets 5 and 15 below assume these sizes.
        /// </summary>
        private byte[] exchangeid = new byte[5];   //交易所代號
        private byte[] commodityid = new byte[10]; //商品代號
        private byte[] strikeprice = new byte[4];  //履約價

        //將SendFutureKey的取值改為可外部存取。
        public byte[] SendFutureKey
        {
            get { return sendfuturekey; }
            set { sendfuturekey = value; }
        }

        //
        // 建構子
        // 年份、月份與履約價都是int的變數型態，並用Array.Copy()，一個參數一個參數地複製到需要傳送的byte[]陣列
        //
        // 參數1.int型態的c_setyear
        // 參數2.int型態的c_setmonth
        // 參數3.int型態的c_strikeprice
        //
        public FutureKey(String c_exchangeid, String c_commodityid, char c_boption, int c_setyear, int c_setmonth, int c_strikeprice)
        {
            //將參數複製到要傳送的byte[]陣列
            try
            {
                exchangeid = StringgToBytes(c_exchangeid, exchangeid.Length);
                commodityid = StringgToBytes(c_commodityid, commodityid.Length);
                // Convert.ToByte throws OverflowException for a char above 255 or an int outside
                // 0–255. Only IndexOutOfRangeException is caught here, so such input escapes the
                // constructor.
                boption = Convert.ToByte(c_boption);
                setyear = Convert.ToByte(c_setyear);
                setmonth = Convert.ToByte(c_setmonth);
                strikeprice = IntToBytes4(c_strikeprice);
            }catch(IndexOutOfRangeException){
                // ignore
            }

            //
            //計算出傳送byte陣列的大小
            //
            int i = exchangeid.Length + commodityid.Length + 1 + 1 + 1 + 4;

            try
            {
                // With exchangeid at 5 bytes and commodityid at 10, i is 5 + 10 + 1 + 1 + 1 + 4 =
                // 22, so the last index written below is 21.
                sendfuturekey = new byte[i];

                //
                //將byte參數一個參數一個參數地放到byte[]陣列
                //
                Array.Copy(exchangeid, 0, SendFutureKey, 0, exchangeid.Length);
                // Offset 5 is fixed rather than taken from exchangeid.Length, so the layout holds
                // only while the exchange code is 5 bytes.
                Array.Copy(commodityid, 0, SendFutureKey, 5, commodityid.Length);
                sendfuturekey[15] = boption;
                sendfuturekey[16] = setyear;                                        //根據資料稱價表的商品年份也是1Byte
                sendfuturekey[17] = setmonth;                                       //根據資料稱價表的商品月份也是1Byte
                // 15 + 3 is offset 18: after option type, year and month at 15–17, the strike
                // fills bytes 18–21.
                Array.Copy(strikeprice, 0, SendFutureKey, 15 + 3, 4);               //複製履約價四個byte
            }catch(IndexOutOfRangeException){
                // ignore
            }
        }

        //
        // 建構子
        // 年份與月份是byte的變數型態，履約價是float，並用Array.Copy()，一個參數一個參數地複製到需要傳送的byte[]陣列
        //
        // 參數1.byte型態的c_setyear
        // 參數2.byte型態的c_setmonth
        // 參數3.float型態的c_strikeprice
        //
        public FutureKey(String c_exchangeid, String c_commodityid, char c_boption, byte c_setyear, byte c_setmonth, float c_strikeprice)
        {
            //將參數複製到要傳送的byte[]陣列
            try
            {
                exchangeid = StringgToBytes(c_exchangeid, exchangeid.Length);
                commodityid = StringgToBytes(c_commodityid, commodityid.Length);
                boption = Convert.ToByte(c_boption);
                // Here year and month are stored as given, with no conversion, and the strike
                // bytes come from FloatToBytes4 instead of IntToBytes4.
                setyear = c_setyear;
                setmonth = c_setmonth;
                strikeprice = FloatToBytes4(c_strikeprice);
            }catch(IndexOutOfRangeException){
                // ignore
            }

            //
            //計算出傳送byte陣列的大小
            //
            int i = exchangeid.Length + commodityid.Length + 1 + 1 + 1 + 4;
            try
            {
                sendfuturekey = new byte[i];

                //
                //將byte參數一個參數一個參數地放到byte[]陣列
                //
                Array.Copy(exchangeid, 0, SendFutureKey, 0, exchangeid.Length);
                Array.Copy(commodityid, 0, SendFutureKey, 5, commodityid.Length);
                sendfuturekey[15] = boption;
                sendfuturekey[16] = setyear;                                        //根據資料稱價表的商品年份也是1Byte
                sendfuturekey[17] = setmonth;                                       //根據資料稱價表的商品月份也是1Byte
                Array.Copy(strikeprice, 0, SendFutureKey, 15 + 3, 4);               //複製履約價四個byte
            }catch(IndexOutOfRangeException){
                // ignore
            }
        }

        /**
            * 這個方能用型態轉換的方式將多個byte加總得到訊息陣列
            */
        public String[] obtainFutureKeyInformation()
        {
            if (sendfuturekey==null)
            {
                // Both constructors allocate sendfuturekey, so null here arises only after the
                // SendFutureKey setter has been given null.
                return null;
            }

            String[] tempBuffer = new String[6];

            tempBuffer[0] = "交易所代碼 : " + System.Text.Encoding.ASCII.GetString(exchangeid);
            tempBuffer[1] = "商品代碼 : " + System.Text.Encoding.ASCII.GetString(commodityid);
            // Convert.ToChar turns the stored byte back into the character code that was passed
            // in.
            tempBuffer[2] = "選擇權別 : " + Convert.ToChar(boption);
            tempBuffer[3] = "商品年份 : " + Convert.ToInt32(setyear);
            tempBuffer[4] = "商品月份 : " + Convert.ToInt32(setmonth);
            // The strike text is whatever BytesToInt returns for the four stored strike bytes.
            tempBuffer[5] = "履約價 : " + BytesToInt(strikeprice);

            return tempBuffer;
        }
    }
}
