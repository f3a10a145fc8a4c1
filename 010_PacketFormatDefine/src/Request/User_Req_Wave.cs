/*
 * Builds a fixed 25-byte request payload from a contract key, a flag byte and an id, then frames
 * it with CompletePacket. The finished bytes are exposed through SendUser_Req_Wave.
 */
namespace PacketFormat.Define.Request
{
    using System;

    using PacketFormat.Define;

    public class User_Req_Wave : PacketBase
    {
        /// <summary>
        /// complete is 0 and speed is 1; KLine and TickData are aliases with the same values, so
        /// comparisons cannot tell them apart.
        /// </summary>
        public enum Flag
        {
            complete,
            speed,
            KLine = complete,   // 013 Ticknow: every tick (complete data)
            TickData = speed
        }

        private byte btranscode = 0xfa;
        private byte bflag;
        private FutureKey fkey;
        private byte bid;
        private Flag type = Flag.speed; 
        
        private byte[] sendUser_Req_Wave;

        public byte bID
        {
            get { return bid; }
        }

        public byte[] SendUser_Req_Wave
        {
            get { return sendUser_Req_Wave; }
        }

        public User_Req_Wave(String exchangeid, String commodityid, char boption, int setyear, int setmonth, int strikeprice, byte bid
            , Flag flag)
        {
            // Any exception, whether from FutureKey or from Array.Copy when the key is shorter
            // than 22 bytes, is swallowed and leaves SendUser_Req_Wave null.
            try
            {
                fkey = new FutureKey(exchangeid, commodityid, boption, setyear, setmonth, strikeprice);

                // Payload layout: [0] 0xfa, [1] flag bits, [2..23] the first 22 bytes of
                // fkey.SendFutureKey, [24] bid. CompletePacket adds 4 bytes, giving a 29-byte
                // frame.
                int size = 25; // TransCode, Flag, FutureKey(22), bid
                byte[] temp = new byte[size];
                this.bid = bid;

                temp[0] = btranscode;
                temp[1] = 0x00;

                this.type = flag;

                // Bit 0x02 is set for speed (and TickData) and cleared for complete (and KLine);
                // other bits are left unchanged.
                if (this.type == Flag.complete)
                {
                    temp[1] &= 0xfd;
                }
                else
                {
                    temp[1] |= 0x02;
                }

                Array.Copy(fkey.SendFutureKey, 0, temp, 2, 22);

                temp[24] = this.bid;

                this.sendUser_Req_Wave = this.CompletePacket(temp);
            }
            catch (IndexOutOfRangeException e)
            {

            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// 주식 속도 수신일 때 사용하는 생성자.
        /// </summary>
        public User_Req_Wave(String exchangeid, String commodityid, char boption, int setyear, int setmonth, int strikeprice, byte bid
            , Flag flag, bool Spot)
        {
            try
            {
                fkey = new FutureKey(exchangeid, commodityid, boption, setyear, setmonth, strikeprice);

                int size = 25; // TransCode, Flag, FutureKey(22), bid
                byte[] temp = new byte[size];
                this.bid = bid;

                temp[0] = btranscode;
                temp[1] = 0x00;

                // This overload differs only in bit 0x01 of the flag byte, set when Spot is true;
                // it combines with bit 0x02, so both bits can be on.
                if (Spot)
                {
                    temp[1] |= 0x01; // 주식 호가 수신 확인
                }

                this.type = flag;

                if (this.type == Flag.complete)
                {
                    temp[1] &= 0xfd;
                }
                else
                {
                    temp[1] |= 0x02;
                }

                Array.Copy(fkey.SendFutureKey, 0, temp, 2, 22);

                temp[24] = this.bid;

                this.sendUser_Req_Wave = this.CompletePacket(temp);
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
