/*
 * Decodes an F6 market statistics packet. Byte 0 is the transaction code, byte 1 the statistic
 * type, bytes 2–4 the time, and then nine 16-bit counts follow, low byte first, at bytes 5–22. The
 * constructor needs 23 bytes; on a shorter array the catch ends decoding at the first missing
 * index, so earlier fields keep their values and later ones stay 0.
 */
namespace PacketFormat.Define.Response
{
    using System;

    /********************市場統計封包*********************/
    public sealed class USR_MARKET_STATISTIC : PacketBase
    {
        public enum USR_MARKET_STATISTIC_TYPE
        {
            I1001,           //內盤統計封包
            I1001_prev,      //上次通知的內盤統計封包
            O1001,           //外盤統計封包
            O1001_prev,      //上次通知的外盤統計封包
        };

        private byte btranscode = (byte)0xf6;       //交易代碼F6H

        public int nTime;        //時間
        public int nPar;          //平盤家數
        public int nUp;           //上漲家數
        public int nDown;         //下跌家數
        public int nUpBound;  //漲停家數
        public int nDownBound;   //跌停家數

        public int nBuy;       //買盤張數
        public int nSell;      //賣盤張數
        public int nInner;     //內盤張數
        public int nOuter;      //外盤張數

        public USR_MARKET_STATISTIC_TYPE mType;

        public USR_MARKET_STATISTIC()
        {

        }

        //收到資料後轉換使用
        public USR_MARKET_STATISTIC(byte[] data)
        {
            try
            {
                btranscode = data[0];                                                           //交易代碼
                // The cast does not check range: byte values 0–3 map to the named members, and any
                // other value is kept as an unnamed enum value.
                mType = (USR_MARKET_STATISTIC_TYPE)data[1];                                     //統計類型
                // Same hhmmss00 packing as the other packets: 9, 30, 0 gives 9·1000000 + 30·10000
                // + 0 = 9300000.
                nTime = ((data[2] & 0xff) * 1000000 + (data[3] & 0xff) * 10000 + (data[4] & 0xff) * 100);   //時間
                // Two bytes, high byte second: 0x2C at 5 and 0x01 at 6 give 0x012C = 300, and each
                // count is always 0–65535.
                nPar = (data[6] & 0xff) << 8 | (data[5] & 0xff);                                 //平盤家數
                nUp = (data[8] & 0xff) << 8 | (data[7] & 0xff);                                 //上漲家數
                nDown = (data[10] & 0xff) << 8 | (data[9] & 0xff);                                 //下跌家數
                nUpBound = (data[12] & 0xff) << 8 | (data[11] & 0xff);                                 //漲停家數
                nDownBound = (data[14] & 0xff) << 8 | (data[13] & 0xff);                                 //跌停家數
                // A 15-byte array fills fields through nDownBound (index 14) and leaves nBuy
                // onward at 0, since index 15 throws and the catch ends decoding.
                nBuy = (data[16] & 0xff) << 8 | (data[15] & 0xff);                                 //買盤張數
                nSell = (data[18] & 0xff) << 8 | (data[17] & 0xff);                                 //賣盤張數
                nInner = (data[20] & 0xff) << 8 | (data[19] & 0xff);                                 //內盤張數
                nOuter = (data[22] & 0xff) << 8 | (data[21] & 0xff);                                 //外盤張數
            }catch(Exception){
                // ignore
            }
        }
    }
}
