/*
 * Builds a K-line request: a 24-byte body made of type byte 0xf7, the FutureKey bytes from index 1
 * and the caller's id at index 23. The inherited CompletePacket frames that body into
 * SendUser_Req_Kline.
 */
using System;

namespace PacketFormat.Define.Request
{
    public sealed class User_Req_Kline : PacketBase
    {
        private byte btranscode = 0xf7;
        private Request.FutureKey fkey;
        private byte bid;
        public byte bID
        {
            get
            {
                return bid;
            }
        }

        byte[] sendUser_Req_Kline;
        public byte[] SendUser_Req_Kline
        {
            get { return sendUser_Req_Kline; }
            set { sendUser_Req_Kline = value; }
        }

        public User_Req_Kline(String exchangeid, String commodityid, char boption, int setyear, int setmonth, int strikeprice, byte bid)
        {
            fkey = new FutureKey(exchangeid, commodityid, boption, setyear, setmonth, strikeprice);
            // One type byte, 22 bytes for the key and one id byte; the key must fit in indexes 1
            // to 22.
            int packetlen = 24;
            this.bid = bid;

            try
            {
                byte[] replyUser_Req_Kline = new byte[packetlen];
                replyUser_Req_Kline[0] = btranscode;
                Array.Copy(fkey.SendFutureKey, 0, replyUser_Req_Kline, 1, fkey.SendFutureKey.Length);
                // The id is also kept in bID so callers can read it back later.
                replyUser_Req_Kline[23] = this.bid;
                SendUser_Req_Kline = CompletePacket(replyUser_Req_Kline);
            }
            catch (IndexOutOfRangeException)
            {
            }
        }
    }
}
