/*
 * Decodes an FB product header packet. Bytes 0–38 follow the same layout as the F8 header in
 * User_K_Head. After the name come eight 4-byte values at 39–70 (limits, settlement, open
 * interest, close, tick, high, low), the decimal-position and denominator bytes at 71–72, the open
 * price at 73–76 and a second break period at 77–80. The constructor has no exception handling, so
 * an array under 81 bytes throws IndexOutOfRangeException to the caller.
 */
namespace PacketFormat.Define.Response
{
    using System;
    using System.Text;

    public sealed class User_Wave_Head : PacketBase
    {
        private byte btranscode = (byte)0xfb;   //交易代碼FBH
        private byte bid;                       //商品ID
        public int refprice;                    //參考價
        /// <summary>
        /// Kept as the raw byte here, while User_K_Head turns the same byte into a char.
        /// </summary>
        public byte difftime;                   //時間差
        public int date;                        //日期
        public int opentime;                    //開盤時間
        public int closetime;                   //收盤時間
        public int resttime;                    //休息時間
        public int goontime;                    //繼續時間
        public String futurename;               //商品名稱
        public int upbound;                     //漲停價
        public int downbound;                   //跌停價
        public int setprice;                    //結算價
        public int openinterest;                //未平倉量
        public int closeprice;                  //收盤價
        public int jumpprice;                   //跳動價
        public int high;                        //最高價
        public int low;                         //最低價
        public char nfixpoint;                  //固定小數位置
        private byte denominato;                //分母
        public int open;                        //開盤價
        public int rsettime2;                   //休息時間二
        public int goontime2;                   //繼續時間二

        public byte bID
        {
            get { return bid; }
        }
        public int RefPrice
        {
            get { return refprice; }
        }
        public int Date
        {
            get { return date; }
        }
        /// <summary>
        /// OpenTime and CloseTime are the only properties with setters, so callers may replace the
        /// decoded session times.
        /// </summary>
        public int OpenTime
        {
            get { return opentime; }
            set { opentime = value; }
        }
        public int CloseTime
        {
            get { return closetime; }
            set { closetime = value; }
        }
        public int ClosePrice
        {
            get { return closeprice; }
        }
        public int High
        {
            get { return high; }
        }
        public int Low
        {
            get { return low; }
        }
        public char NfixPoint
        {
            get { return nfixpoint; }
        }
        public byte Denominato
        {
            get { return denominato; }
        }
        public int Open
        {
            get { return open; }
        }

        /// <summary>
        /// Leaves every field at its default, with btranscode at 0xFB.
        /// </summary>
        public User_Wave_Head()
        {

        }

        //建構子取得資料
        public User_Wave_Head(byte[] data)
        {
            // The initial 0xFB is replaced by byte 0 as received.
            btranscode = data[0];
            bid = data[1];                                                              //商品ID
            refprice = ByteToInt(data[2], data[3], data[4], data[5]);                   //參考價
            difftime = data[6];                                                         //時間差
            date = ByteToDate(data[7], data[8], data[9], data[10]);                     //日期
            opentime = ByteToShortTime(data[11], data[12]);                             //開盤時間
            closetime = ByteToShortTime(data[13], data[14]);                            //收盤時間
            resttime = ByteToShortTime(data[15], data[16]);                             //休息開始時間
            goontime = ByteToShortTime(data[17], data[18]);                             //休息結束時間
            // UTF-16 little-endian over bytes 19–38, giving 10 characters.
            futurename = Encoding.Unicode.GetString(data, 19, 20);                      //商品名稱
            // Each 4-byte value starts where the previous one ends: 39, 43, 47, 51, 55, 59, 63,
            // 67, with the last ending at 70.
            upbound = ByteToInt(data[39], data[40], data[41], data[42]);                //漲停價
            downbound = ByteToInt(data[43], data[44], data[45], data[46]);              //跌停價
            setprice = ByteToInt(data[47], data[48], data[49], data[50]);               //結算價
            openinterest = ByteToInt(data[51], data[52], data[53], data[54]);           //未平倉量
            closeprice = ByteToInt(data[55], data[56], data[57], data[58]);             //收盤價
            jumpprice = ByteToInt(data[59], data[60], data[61], data[62]);              //跳動價
            high = ByteToInt(data[63], data[64], data[65], data[66]);                   //最高價
            low = ByteToInt(data[67], data[68], data[69], data[70]);                    //最低價
            // Decimal position and denominator sit between low and open, so open starts at 73.
            nfixpoint = Convert.ToChar(data[71]);                                       //固定小數位置
            denominato = data[72];                                                      //分母
            open = ByteToInt(data[73], data[74], data[75], data[76]);                   //開盤價
            // The last read is index 80, which sets the 81-byte minimum.
            rsettime2 = ByteToShortTime(data[77], data[78]);                            //休息開始時間2
            goontime2 = ByteToShortTime(data[79], data[80]);                            //休息結束時間2
        }
    }
}
