/*
 * Decodes a received frame into public Int32 fields. Byte 1 is the transaction code, byte 2 the id
 * and bytes 3–5 a time, followed by consecutive four-byte little-endian values from byte 6.
 * Parsing runs in stages guarded by frame length (10, 14 and 38 bytes), so a short frame fills
 * only its leading fields and leaves the rest at zero. Every exception is swallowed, so the only
 * way a caller can tell a partial parse from a full one is by inspecting the fields.
 */
namespace PacketFormat.Define.Response
{
    using System;
    using PacketFormat.Define;

    public sealed class UDEF_WAVE_INDEX : PacketBase
    {
        private byte btranscode = 0x01;
        private byte bid;
        /// <summary>
        /// Public mutable fields, set only by the byte-array constructor; the parameterless
        /// constructor leaves them all zero.
        /// </summary>
        public Int32 nTime;
        public Int32 nDealSum;
        public Int32 nDealQuantity;
        public Int32 nDealCount;
        public Int32 nNoFinance;
        public Int32 nNoFinanceRef;
        public Int32 nNoElectric;
        public Int32 nNoElectricRef;
        public Int32 nTrustBuyCount;
        public Int32 nTrustSellCount;
        public Int32 nTrustBuyQuantity;
        public Int32 nTrustSellQuantity;
        public Int32 nFundTrustBuyCount;
        public Int32 nFundTrustSellCount;
        public Int32 nFundTrustBuyQuantity;
        public Int32 nFundTrustSellQuantity;
        public Int32 nUpTrustBuyQuantity;
        public Int32 nUpTrustSellQuantity;
        public Int32 nDownTrustBuyQuantity;
        public Int32 nDownTrustSellQuantity;
        public Int32 nFixDealSum;
        public Int32 nFixBuyCount;
        public Int32 nFixSellCount;
        public Int32 nFixBuyQuantity;
        public Int32 nFixSellQuantity;
        public Int32 nPrevVolume;

        public UDEF_WAVE_INDEX()
        {
        }

        public UDEF_WAVE_INDEX(byte[] bMessageFrame)
        {
            try
            {
           
                // Under 10 bytes nothing is read, including the transaction code, which keeps its
                // 0x01 default.
                if (bMessageFrame.Length < 10)
                {
                    return;
                }

                // Frames whose byte 3 exceeds 24 or byte 5 exceeds 59 are rejected before any
                // field is assigned, so all fields stay zero.
                if (bMessageFrame[3] > 24 || bMessageFrame[2] < 0) return;
                if (bMessageFrame[5] > 59 || bMessageFrame[4] < 0) return;

                btranscode = bMessageFrame[1];

                bid = bMessageFrame[2];
                // Bytes 3–5 become decimal digit pairs with a zero last pair: (13, 30, 5) gives
                // 13300500. This is the ByteToTime scheme without a fourth byte.
                nTime = ((bMessageFrame[3] & 0xFF) * 1000000 + (bMessageFrame[4] & 0xFF) * 10000 + (bMessageFrame[5] & 0xFF) * 100);
                // Each four-byte field is little-endian; e.g. bytes 6..9 of {0x10, 0x27, 0, 0}
                // give 10000.
                nDealSum = ((bMessageFrame[9] & 0xFF) << 24 | (bMessageFrame[8] & 0xFF) << 16 | (bMessageFrame[7] & 0xFF) << 8 | (bMessageFrame[6] & 0xFF));
                
                // Frames of 14 to 33 bytes pass this check but throw at the first read past their
                // end. The catch below keeps every field set before that read and leaves the rest
                // zero.
                if (bMessageFrame.Length < 14)
                {
                    return;
                }

                nDealQuantity = ((bMessageFrame[13] & 0xFF) << 24 | (bMessageFrame[12] & 0xFF) << 16 | (bMessageFrame[11] & 0xFF) << 8 | (bMessageFrame[10] & 0xFF));

                nDealCount = ((bMessageFrame[17] & 0xFF) << 24 | (bMessageFrame[16] & 0xFF) << 16 | (bMessageFrame[15] & 0xFF) << 8 | (bMessageFrame[14] & 0xFF));
                nNoFinance = ((bMessageFrame[21] & 0xFF) << 24 | (bMessageFrame[20] & 0xFF) << 16 | (bMessageFrame[19] & 0xFF) << 8 | (bMessageFrame[18] & 0xFF));
                nNoFinanceRef = ((bMessageFrame[25] & 0xFF) << 24 | (bMessageFrame[24] & 0xFF) << 16 | (bMessageFrame[23] & 0xFF) << 8 | (bMessageFrame[22] & 0xFF));
                nNoElectric = ((bMessageFrame[29] & 0xFF) << 24 | (bMessageFrame[28] & 0xFF) << 16 | (bMessageFrame[27] & 0xFF) << 8 | (bMessageFrame[26] & 0xFF));
                nNoElectricRef = ((bMessageFrame[33] & 0xFF) << 24 | (bMessageFrame[32] & 0xFF) << 16 | (bMessageFrame[31] & 0xFF) << 8 | (bMessageFrame[30] & 0xFF));
                
                // Eighteen fields follow, from byte 34 to byte 105, so a complete frame is 106
                // bytes; a shorter one stops at its first out-of-range read in the same way.
                if (bMessageFrame.Length < 38)
                {
                    return;
                }

                nTrustBuyCount = ((bMessageFrame[37] & 0xFF) << 24 | (bMessageFrame[36] & 0xFF) << 16 | (bMessageFrame[35] & 0xFF) << 8 | (bMessageFrame[34] & 0xFF));
                nTrustSellCount = ((bMessageFrame[41] & 0xFF) << 24 | (bMessageFrame[40] & 0xFF) << 16 | (bMessageFrame[39] & 0xFF) << 8 | (bMessageFrame[38] & 0xFF));
                nTrustBuyQuantity = ((bMessageFrame[45] & 0xFF) << 24 | (bMessageFrame[44] & 0xFF) << 16 | (bMessageFrame[43] & 0xFF) << 8 | (bMessageFrame[42] & 0xFF));
                nTrustSellQuantity = ((bMessageFrame[49] & 0xFF) << 24 | (bMessageFrame[48] & 0xFF) << 16 | (bMessageFrame[47] & 0xFF) << 8 | (bMessageFrame[46] & 0xFF));
                nFundTrustBuyCount = ((bMessageFrame[53] & 0xFF) << 24 | (bMessageFrame[52] & 0xFF) << 16 | (bMessageFrame[51] & 0xFF) << 8 | (bMessageFrame[50] & 0xFF));
                nFundTrustSellCount = ((bMessageFrame[57] & 0xFF) << 24 | (bMessageFrame[56] & 0xFF) << 16 | (bMessageFrame[55] & 0xFF) << 8 | (bMessageFrame[54] & 0xFF));
                nFundTrustBuyQuantity = ((bMessageFrame[61] & 0xFF) << 24 | (bMessageFrame[60] & 0xFF) << 16 | (bMessageFrame[59] & 0xFF) << 8 | (bMessageFrame[58] & 0xFF));
                nFundTrustSellQuantity = ((bMessageFrame[65] & 0xFF) << 24 | (bMessageFrame[64] & 0xFF) << 16 | (bMessageFrame[63] & 0xFF) << 8 | (bMessageFrame[62] & 0xFF));
                nUpTrustBuyQuantity = ((bMessageFrame[69] & 0xFF) << 24 | (bMessageFrame[68] & 0xFF) << 16 | (bMessageFrame[67] & 0xFF) << 8 | (bMessageFrame[66] & 0xFF));
                nUpTrustSellQuantity = ((bMessageFrame[73] & 0xFF) << 24 | (bMessageFrame[72] & 0xFF) << 16 | (bMessageFrame[71] & 0xFF) << 8 | (bMessageFrame[70] & 0xFF));
                nDownTrustBuyQuantity = ((bMessageFrame[77] & 0xFF) << 24 | (bMessageFrame[76] & 0xFF) << 16 | (bMessageFrame[75] & 0xFF) << 8 | (bMessageFrame[74] & 0xFF));
                nDownTrustSellQuantity = ((bMessageFrame[81] & 0xFF) << 24 | (bMessageFrame[80] & 0xFF) << 16 | (bMessageFrame[79] & 0xFF) << 8 | (bMessageFrame[78] & 0xFF));
                nFixDealSum = ((bMessageFrame[85] & 0xFF) << 24 | (bMessageFrame[84] & 0xFF) << 16 | (bMessageFrame[83] & 0xFF) << 8 | (bMessageFrame[82] & 0xFF));
                nFixBuyCount = ((bMessageFrame[89] & 0xFF) << 24 | (bMessageFrame[88] & 0xFF) << 16 | (bMessageFrame[87] & 0xFF) << 8 | (bMessageFrame[86] & 0xFF));
                nFixSellCount = ((bMessageFrame[93] & 0xFF) << 24 | (bMessageFrame[92] & 0xFF) << 16 | (bMessageFrame[91] & 0xFF) << 8 | (bMessageFrame[90] & 0xFF));
                nFixBuyQuantity = ((bMessageFrame[97] & 0xFF) << 24 | (bMessageFrame[96] & 0xFF) << 16 | (bMessageFrame[95] & 0xFF) << 8 | (bMessageFrame[94] & 0xFF));
                nFixSellQuantity = ((bMessageFrame[101] & 0xFF) << 24 | (bMessageFrame[100] & 0xFF) << 16 | (bMessageFrame[99] & 0xFF) << 8 | (bMessageFrame[98] & 0xFF));
                nPrevVolume = ((bMessageFrame[105] & 0xFF) << 24 | (bMessageFrame[104] & 0xFF) << 16 | (bMessageFrame[103] & 0xFF) << 8 | (bMessageFrame[102] & 0xFF));
            }
            catch (Exception e)
            {

            }
        }
    }
}
