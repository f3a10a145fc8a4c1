/*
 * Decodes an F9 minute-bar packet into product id, time, price and quantity; byte 0 is not read.
 */
using System;

namespace PacketFormat.Define.Response
{
    /*********************即時分線封包***********************/
    public class User_K_Line : PacketBase
    {
        const byte bTransCode = (byte)0xf9;   //這封包的交易代碼
        private byte bid;                     //商品代碼
        private int time;                     //時間
        private int price;                    //價格
        private int quantity;                 //成交量
        private byte bserial;                  //流水號

        //收到資料後轉換屬性使用
        public User_K_Line()
        {

        }

        // 建構子
        public User_K_Line(byte[] data)
        {
            // Any exception, including a short or null array, is swallowed and leaves unread
            // fields at 0.
            try
            {
                bid = data[1];
                // Time is first built from bytes 2–4 with 0 as the fourth part, then rebuilt with
                // byte 13 when the packet has a 14th byte.
                time = ByteToTime(data[2], data[3], data[4],0);
                // Price and quantity are 4-byte values at 5–8 and 9–12, so 13 bytes are needed for
                // all four fields.
                price = ByteToInt(data[5], data[6], data[7], data[8]);
                quantity = ByteToInt(data[9], data[10], data[11], data[12]);

                if (data.Length > 13)
                {
                    time = ByteToTime(data[2], data[3], data[4], data[13]);
                }
            }catch(IndexOutOfRangeException){
                // ignore
            }catch(Exception){
                // ignore
            }            
            
        }

        //以下為添加用屬性
        public byte bID
        {
            get{ return bid;}
        }
        
        public int Time
        {
            get { return time; }
            set { time = value; }
        }

        public int Price
        {
            get { return price; }
        }

        public int Quantity
        {
            get { return quantity; }
        }

        public byte Bserial
        {
            get { return bserial; }
        }
    }
}
