/*
 * Decodes a received wave-addition frame into public fields. The frame must be at least 27 bytes,
 * with hour, minute and second in bytes 3–5 no greater than 24, 59 and 59; otherwise the
 * constructor returns with every field at its default. Multi-byte values are little-endian 32-bit
 * integers, and byte 26 is a bit field split into separate flags and a trend value. The four
 * remnant fields are read only from frames of 43 bytes or more, and a null frame is absorbed by
 * the catch, again leaving defaults.
 */
namespace PacketFormat.Define.Response
{
    using System;

    public sealed class UDEF_WAVE_ADDITION : PacketBase
    {

        /* 為了新增功能，再將封包資訊加入以下幾個參數以供未來更新使用 */
        private byte btranscode = (byte)0x02;   //交易代碼
        private byte bid;             //商品代碼，為1byte
        public int nTime;             //時間共3byte，由第3個byte到第5個byte，共占3byte		
        public int nPrevVolume;       //累計成交量，由第6個byte到第9個byte，總計占四個byte 
        public int nFixDeal;          //前一內外盤價差，共四byte，為第10個byte到第13個byte
        public int nFixDealVolume;    //，共四Byte，為第14個byte到第17個byte
        public int nFixBuyVolume;     //，共四Byte，為第18個byte到第21個byte
        public int nFixSellVolume;    //，共四Byte，為第22個byte到第25個byte
        public bool fWarning;             //第26個byte的第1個bit是警示號碼，顯示0表示未註明, 1表示註明
        /// <summary>
        /// These values form the mask for bHoldTrend: 2 | 4 = 0x06 selects bits 1 and 2 of byte 26,
        /// so they must stay single bits in that range.
        /// </summary>
        public byte HOLD_TREND_NONE = 0;  //Hold 趨勢，屬於第26個byte的第2個bit與第3個bit
        public byte HOLD_TREND_FALL = 2;  //Hold 趨勢，定義該值
        public byte HOLD_TREND_RISE = 4;  //Hold 趨勢，定義該值
        public bool fTake;               //第26個byte的第4個bit，註明代碼accept，從0表示開始Hold 到 1 表示內外盤淨量變化逐筆件數連續累加達件數設定值，這是該變數參考值。
        public bool fTakeAgain;          //第26個byte的第5個bit，註明代碼Again，註明10 筆內外淨量變化;該變數參考值。
        public bool fTakeFlexible;       //第26個byte的第6個bit，Flexible，0 - 顯示開始hold ; 1 - 內外盤淨量累加變化達件數設定值，這是該變數參考值。
        /// <summary>
        /// Holds byte 26 masked by 0x06, so it is 0, 2, 4 or 6; the first three equal the
        /// HOLD_TREND values.
        /// </summary>
        public byte bHoldTrend;          //屬於第26個byte的第2個bit與第3個bit，Hold 趨勢相關位元值
        public int nRemnantDeal;          //累積內外盤差，在bytes No. 27~30須轉成32位元的整數給這個參數使用
        public int nRemnantDealShare;     //保留備用，在bytes No. 31~34須轉成32位元的整數給這個參數使用
        public int nRemnantBuy;           //尚未達成交的累積委買，在bytes No. 35~38須轉成32位元的整數給這個參數使用
        public int nRemnantSell;          //尚未達成交的累積委賣，在bytes No. 39~42須轉成32位元的整數給這個參數使用
        public int nWarningFlags;         //第26個byte的全部旗標

        //收到資料後轉換屬性使用
        public UDEF_WAVE_ADDITION()
        {

        }

        public UDEF_WAVE_ADDITION(byte[] bMessageFrame)
        {
            try
            {
                // 27 bytes are needed because the flag byte at index 26 is the last one read
                // before the optional remnant block.
                if (bMessageFrame.Length < 27)
                {
                    return;
                }

                if (bMessageFrame[3] > 24 || bMessageFrame[3] < 0)
                {
                    return;
                }

                if (bMessageFrame[4] > 59 || bMessageFrame[4] < 0)
                {
                    return;
                }

                if (bMessageFrame[5] > 59 || bMessageFrame[5] < 0)
                {
                    return;
                }

                btranscode = bMessageFrame[1];
                bid = bMessageFrame[2];
                // Time is packed as hhmmss00: bytes 13, 45, 30 give 13·1000000 + 45·10000 + 30·100
                // = 13453000.
                nTime = (int)((bMessageFrame[3] & 0xff) * 1000000 + (bMessageFrame[4] & 0xff) * 10000 + (bMessageFrame[5] & 0xff) * 100);
                // Least significant byte first: bytes 6–9 of 10 27 00 00 (hex) give 0x00002710 =
                // 10000. A top byte of 0x80 or more yields a negative int.
                nPrevVolume = (int)(((bMessageFrame[9] & 0xff) << 24) |
                                ((bMessageFrame[8] & 0xff) << 16) |
                                ((bMessageFrame[7] & 0xff) << 8) |
                                (bMessageFrame[6] & 0xff));
                nFixDeal = (int)(((bMessageFrame[13] & 0xff) << 24) |
                                ((bMessageFrame[12] & 0xff) << 16) |
                                ((bMessageFrame[11] & 0xff) << 8) |
                                (bMessageFrame[10] & 0xff));
                nFixDealVolume = (int)(((bMessageFrame[17] & 0xff) << 24) |
                                ((bMessageFrame[16] & 0xff) << 16) |
                                ((bMessageFrame[15] & 0xff) << 8) |
                                (bMessageFrame[14] & 0xff));
                nFixBuyVolume = (int)(((bMessageFrame[21] & 0xff) << 24) |
                                ((bMessageFrame[20] & 0xff) << 16) |
                                ((bMessageFrame[19] & 0xff) << 8) |
                                (bMessageFrame[18] & 0xff));
                nFixSellVolume = (int)(((bMessageFrame[25] & 0xff) << 24) |
                                ((bMessageFrame[24] & 0xff) << 16) |
                                ((bMessageFrame[23] & 0xff) << 8) |
                                (bMessageFrame[22] & 0xff));

                // Byte 26 bits: 0x01 warning, 0x06 hold trend, 0x08 take, 0x10 take again, 0x20
                // flexible. For 0x0D, fWarning and fTake are true, fTakeAgain and fTakeFlexible
                // are false, and bHoldTrend is 0x04.
                if ((bMessageFrame[26] & 0x01) == 0x01)
                {
                    fWarning = true;
                }
                else
                {
                    fWarning = false;
                }

                //
                // fTake= 0 begin hold;
                //        1: fTake= 0 and accumulate twice;
                // fTake= 1 and fTakeFlexible = 1, when buy and sell is neutrality, start to count FlexibleRange.
                //        
                if ((bMessageFrame[26] & 0x08) == 0x08)
                {
                    fTake = true;
                }
                else
                {
                    fTake = false;
                }

                //
                // fTakeAgain= 0 start to count 10.
                //             1 count end or start hold at first time.
                //
                if ((bMessageFrame[26] & 0x10) == 0x10)
                {
                    fTakeAgain = true;
                }
                else
                {
                    fTakeAgain = false;
                }

                if ((bMessageFrame[26] & 0x20) == 0x20)
                {
                    fTakeFlexible = true;
                }
                else
                {
                    fTakeFlexible = false;
                }

                // Bits 1 and 2 stay in place rather than being shifted down, which is why the
                // trend constants are 2 and 4.
                bHoldTrend = (byte)(bMessageFrame[26] & (HOLD_TREND_FALL | HOLD_TREND_RISE));
                // The whole flag byte, 0–255, stays available here, including bits 6 and 7, which
                // no separate field decodes.
                nWarningFlags = (int)((bMessageFrame[26]) & 0xff);

                // Frames of 27–42 bytes stop here with the four remnant fields left at 0; 43 bytes
                // cover indexes 27 through 42.
                if (bMessageFrame.Length < 43)
                {
                    return;
                }

                // Same little-endian assembly as above, for four consecutive 4-byte blocks
                // starting at 27, 31, 35 and 39.
                nRemnantDeal = (int)(((bMessageFrame[30] & 0xff) << 24) |
                                    ((bMessageFrame[29] & 0xff) << 16) |
                                    ((bMessageFrame[28] & 0xff) << 8) |
                                    (bMessageFrame[27] & 0xff));                //從bytes No. 27~30須轉成32位元的整數給這個參數使用

                nRemnantDealShare = (int)(((bMessageFrame[34] & 0xff) << 24) |
                                    ((bMessageFrame[33] & 0xff) << 16) |
                                    ((bMessageFrame[32] & 0xff) << 8) |
                                    (bMessageFrame[31] & 0xff));                //從bytes No. 31~34須轉成32位元的整數給這個參數使用

                nRemnantBuy = (int)(((bMessageFrame[38] & 0xff) << 24) |
                                    ((bMessageFrame[37] & 0xff) << 16) |
                                    ((bMessageFrame[36] & 0xff) << 8) |
                                    (bMessageFrame[35] & 0xff));                //從bytes No. 35~38須轉成32位元的整數給這個參數使用

                nRemnantSell = (int)(((bMessageFrame[42] & 0xff) << 24) |
                                    ((bMessageFrame[41] & 0xff) << 16) |
                                    ((bMessageFrame[40] & 0xff) << 8) |
                                    (bMessageFrame[39] & 0xff));                //從bytes No. 39~42須轉成32位元的整數給這個參數使用
            }catch(Exception){
                // ignore
            }
        }
    }
}
