/*
 * Decodes a 29-byte record: byte 1 is the id, bytes 2–3 a time via ByteToShortTime, six
 * little-endian four-byte values start at byte 4, and byte 28 is a serial. With no try/catch, a
 * shorter array throws IndexOutOfRangeException to the caller.
 */
namespace PacketFormat.Define.Response
{
    using PacketFormat.Define;

    public sealed class User_K_Line2 : PacketBase
    {
        /// <summary>
        /// Fixed at 0xFD; the constructor does not read byte 0 of the data.
        /// </summary>
        private const byte bTransCode = 0xFD;
        
        private byte bid;
        private int time;
        private int openprice;
        private int highprice;
        private int lowprice;
        private int closeprice;
        private int refprice;
        private int quantity;
        private byte bserial;

        public byte bID
        {
            get { return bid; }
        }

        public byte Bserial
        {
            get { return bserial; }

        }

        public User_K_Line2() { }

        public User_K_Line2(byte[] data)
        {
            bid = data[1];
            time = ByteToShortTime(data[2], data[3]);
            openprice = ByteToInt(data[4], data[5], data[6], data[7]);
            highprice = ByteToInt(data[8], data[9], data[10], data[11]);
            lowprice = ByteToInt(data[12], data[13], data[14], data[15]);
            closeprice = ByteToInt(data[16], data[17], data[18], data[19]);
            refprice = ByteToInt(data[20], data[21], data[22], data[23]);
            quantity = ByteToInt(data[24], data[25], data[26], data[27]);
            bserial = data[28];
        }
    }
}
