/*
 * Decodes an F8 header packet for one product. It reads the reference price, time offset, date,
 * session open, close and break times, a product name, the decimal-position and denominator bytes,
 * and a second break period. Reading runs by fixed index up to byte 44 with no exception handling,
 * so an array shorter than 45 bytes throws IndexOutOfRangeException to the caller, and a null
 * array throws as well.
 */
namespace PacketFormat.Define.Response
{
    using System;
    using System.Text;
    using PacketFormat.Define.Request;
    using PacketFormat.Define.Response;
   

    public sealed class User_K_Head : PacketBase
    {
        private byte btranscode = (byte)0xf8;   //交易代碼F8H
        private byte bid;                       //商品ID
        public int refprice;                    //參考價
        public char difftime;                   //與美國時間差
        public int date;                        //日期
        public int opentime;                    //開盤時間
        public int closetime;                   //收盤時間
        public int resttime;                    //休息時間
        public int goontime;                    //繼續時間
        public String futurename;               //商品名稱
        public char fixpoint;                   //固定小數位置
        public byte denominator;                //分母
        public int resettime2;                  //休息時間二
        public int goontime2;                   //繼續時間二


        public byte bID
        {
            get { return bid; }
        }
        public char FixPoint
        {
            get { return fixpoint; }
        }

        public byte Denominator
        {
            get { return denominator; }
        }

        public User_K_Head()
        {

        }

        //建構子取得資料
        public User_K_Head(byte[] data)
        {
            btranscode = data[0];
            bid = data[1];                                                              //商品ID
            refprice = ByteToInt(data[2], data[3], data[4], data[5]);                   //參考價
            difftime = Convert.ToChar(data[6]);                                         //時間差
            date = ByteToDate(data[7], data[8], data[9], data[10]);                     //日期
            opentime = ByteToShortTime(data[11], data[12]);                             //開盤時間
            closetime = ByteToShortTime(data[13], data[14]);                            //收盤時間        
            resttime = ByteToShortTime(data[15], data[16]);                             //休息開始時間
            goontime = ByteToShortTime(data[17], data[18]);                             //休息結束時間
            // Encoding.Unicode reads the 20 bytes at 19–38 as UTF-16 little-endian, giving a
            // 10-character string.
            futurename = Encoding.Unicode.GetString(data, 19, 20);                       //商品名稱
            fixpoint = Convert.ToChar(data[39]);                                        //固定小數位置
            denominator = data[40];                                                     //分母
            // The decimal-position and denominator bytes at 39 and 40 sit between the two break
            // periods, so the second pair starts at 41.
            resettime2 = ByteToShortTime(data[41], data[42]);                           //休息開始時間2
            goontime2 = ByteToShortTime(data[43], data[44]);                            //休息結束時間2
        }
    }
}
