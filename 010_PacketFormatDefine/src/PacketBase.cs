/*
 * Provides the byte-level helpers that the request and response packets share. Outgoing packets
 * build a payload with the fixed-width writers (ComposePacket, StringgToBytes, IntToBytes2/4 and
 * the like). They then pass it to CompletePacket, which wraps it in a frame of leader byte,
 * two-byte length and trailing checksum. Incoming packets hand single bytes to the ByteTo*
 * readers, which rebuild integers with the first byte least significant, or pack byte values into
 * decimal digit groups for times; the BitConverter-based overloads use the machine's byte order
 * instead. No state is kept between calls apart from the three frame properties, and only
 * LeaderByte is read by any method here.
 */
namespace PacketFormat.Define
{
    using System;

    public abstract class PacketBase
    {
        /// <summary>
        /// CompletePacket writes this as the first byte of every frame, so set LeaderByte before
        /// calling it to use a different leader.
        /// </summary>
        private byte leaderbyte = 0x1c;
        private byte[] framelength = new byte[2];
        private byte checksum;

        public byte LeaderByte
        {
            get { return leaderbyte; }
            set { leaderbyte = value; }
        }

        public byte[] FrameLength
        {
            get { return framelength; }
            set { framelength = value; }
        }

        public byte CheckSum
        {
            get { return checksum; }
            set { checksum = value; }
        }

        public PacketBase()
        {
        }

        /// <summary>
        /// Copies source into a buffer of exactly destlength bytes, cutting longer input and
        /// padding shorter input with 0x20 (space); e.g. 3 source bytes with destlength 5 give
        /// those 3 bytes followed by two spaces.
        /// </summary>
        public byte[] ComposePacket(byte[] source, int destlength)
        {
            byte[] dest = new byte[destlength];

            try
            {
                for (int i = 0; i < destlength; i++)
                {
                    if (i < source.Length)
                    {
                        dest[i] = source[i];
                    }
                    else
                    {
                        dest[i] = 0x20;
                    }
                }
            }
            catch (IndexOutOfRangeException e)
            {

            }

            return dest;
        }

        /// <summary>
        /// Converts given integer to 2 digit bytearray
        /// </summary>
        public byte[] IntToBytes2(int integer)
        {

            // Splits the value into base-256 digits, least significant first, and keeps only the
            // low two; e.g. 1000 gives {0xE8, 0x03}, and 70000 gives {0x70, 0x11}, dropping the
            // 65536 part. Once the remaining value reaches zero, the rest is written as 0.
            int mod = 256;
            int intrem = integer;
            byte[] buffer = new byte[2];
            try
            {
                int i = 0;
                do
                {
                    if (intrem != 0)
                    {
                        buffer[i] = (byte)(intrem % mod);
                        intrem = intrem / mod;
                    }
                    else
                    {
                        buffer[i] = 0;
                    }
                    i++;
                }
                while (i < 2);
            }
            catch (IndexOutOfRangeException e)
            {

            }
            catch (Exception e)
            {

            }
            return buffer;
        }

        /// <summary>
        /// Converts given integer to 4 digit bytearray
        /// </summary>
        public byte[] IntToBytes4(int integer)
        {

            // Same base-256 split as IntToBytes2 but over four bytes; e.g. 0x01020304 gives {4, 3,
            // 2, 1}.
            int mod = 256;
            int intrem = integer;
            byte[] buffer = new byte[4];
            try
            {
                int i = 0;
                do
                {
                    if (intrem != 0)
                    {
                        buffer[i] = (byte)(intrem % mod);
                        intrem = intrem / mod;
                    }
                    else
                    {
                        buffer[i] = 0;
                    }
                    i++;
                }
                while (i < 4);
            }
            catch (IndexOutOfRangeException e)
            {

            }
            catch (Exception e)
            {

            }
            return buffer;
        }


        /// <summary>
        /// Converts given float to 4 digits byte array
        /// </summary>
        public byte[] FloatToBytes4(float Float)
        {
            // Takes the float remainder modulo 256, truncates it to a byte, then divides by 256
            // (keeping the fraction) for the next byte. E.g. 300f gives 44, then 1.171875
            // truncates to 1, then the smaller quotients truncate to 0, so {44, 1, 0, 0}. The
            // result holds the whole-number part in base 256, not the IEEE 754 bit pattern.
            float mod = 256;
            float floatrem = Float;
            byte[] buffer = new byte[4];
            try
            {
                int i = 0;
                do
                {
                    if (floatrem != 0)
                    {
                        buffer[i] = (byte)(floatrem % mod);
                        floatrem = floatrem / mod;
                    }
                    else
                    {
                        buffer[i] = 0;
                    }
                    i++;
                }
                while (i < 4);
            }
            catch (IndexOutOfRangeException e)
            {

            }
            catch (Exception e)
            {

            }
            return buffer;
        }

        /// <summary>
        /// Completes the packet
        /// Adds necessary frame bytes to packet
        /// </summary>
        public byte[] CompletePacket(byte[] packet)
        {
            byte checksum = 0x00;
            // len counts the payload plus the checksum byte, but not the leader or the two length
            // bytes.
            int len = packet.Length + 1;
            // Frame layout: [0] leader, [1] length low byte, [2] length high byte, [3..] payload,
            // last byte checksum. E.g. a 25-byte payload gives len 26, bytes [1]=26 and [2]=0, and
            // a 29-byte frame.
            byte[] buffer = new byte[packet.Length + 4];
            try
            {
                buffer[0] = LeaderByte;

                buffer[2] = (byte)(len / 256);
                buffer[1] = (byte)(len % 256);
                for (int i = 0; i < packet.Length; i++)
                {
                    buffer[i + 3] = packet[i];
                    checksum += packet[i];
                }

                // The checksum is the sum of the payload bytes and both length bytes, wrapping
                // modulo 256 as the byte additions overflow; the leader byte is not included.
                checksum += buffer[1];
                checksum += buffer[2];
                buffer[buffer.Length - 1] = checksum;
            }
            catch (IndexOutOfRangeException e)
            {

            }
            catch (Exception e)
            {

            }
            return buffer;
        }

        /// <summary>
        /// Converts first charateres of the string parameter to the byte array
        /// </summary>
        public byte[] StringgToBytes(String str, int destlength)
        {
            // Each character is stored as its code value, and positions past the end of the string
            // are padded with 0x20; e.g. "AB" with destlength 4 gives 0x41 0x42 0x20 0x20.
            byte[] dest = new byte[destlength];

            try
            {
                for (int i = 0; i < destlength; i++)
                {
                    if (i < str.Length)
                    {
                        // Convert.ToByte throws for a character above 255; the catch below then
                        // returns the buffer with that position and every later one still 0.
                        dest[i] = System.Convert.ToByte(str[i]);
                    }
                    else
                    {
                        dest[i] = 0x20;
                    }
                }
            }
            catch (IndexOutOfRangeException e)
            {

            }
            catch (Exception e)
            {

            }
            return dest;
        }

        /// <summary>
        /// Converts given integer to 1 byte
        /// </summary>
        public byte[] ByteToBytes1(int integer)
        {

            // Keeps only the low byte of the value (e.g. 300 gives 44); a zero input writes 0x20
            // rather than 0, unlike the two- and four-byte writers.
            int mod = 256;
            int intrem = integer;
            byte[] buffer = new byte[1];
            try
            {
                int i = 0;
                do
                {
                    if (intrem != 0)
                    {
                        buffer[0] = (byte)(intrem % mod);
                        intrem = intrem / mod;
                    }
                    else
                    {
                        buffer[0] = 0x20;
                    }
                    i++;
                }
                while (i < 1);
            }
            catch (IndexOutOfRangeException e)
            {

            }
            catch (Exception e)
            {

            }
            return buffer;
        }

        public byte[] StringToByte(String charword)
        {
            byte[] buffer = new byte[1];

            // Byte.Parse reads decimal text, so "65" gives 65; non-numeric text or a value above
            // 255 throws to the caller.
            buffer[0] = Byte.Parse(charword);

            return buffer;
        }

        /// <summary>
        /// Converts first charateres of the string parameter to byte array
        /// </summary>
        public byte[] CharToByte(String charword)
        {
            byte[] buffer = new byte[1];
            char word;

            // Convert.ToChar(string) accepts only a one-character string and throws otherwise;
            // that character's code must also fit in a byte for the next step.
            word = System.Convert.ToChar(charword);

            buffer[0] = System.Convert.ToByte(word);

            return buffer;
        }

        /// <summary>
        /// Converts given byte array to integer
        /// </summary>
        public int BytesToInt(byte[] data)
        {
            // Sums data[i] * 256^i, so the bytes are little-endian: {0x10, 0x27} gives 10000. An
            // empty array throws, because the do-while reads data[0] before it tests the count.
            int n = data.Length;
            int i = 0;
            int val = 0;
            do
            {
                val += data[i] * (int)Math.Pow((double)256.0, (double)i);
                ++i;
            }
            while (i < n);

            return val;
        }

        public int ByteToInt(byte b0, byte b1, byte b2, byte b3)
        {
            // b0 is the least significant byte and b3 the most: (0x10, 0x27, 0, 0) gives 10000.
            int value0 = Convert.ToInt32(b0);
            int value1 = Convert.ToInt32(b1) * (int)Math.Pow((double)2.0, (double)8);
            int value2 = Convert.ToInt32(b2) * (int)Math.Pow((double)2.0, (double)16);
            int value3 = Convert.ToInt32(b3) * (int)Math.Pow((double)2.0, (double)24);

            return value0 + value1 + value2 + value3;
        }

        /// <summary>
        /// 4 바이트같은 숫자를 프로그램에서 읽기 쉽게 int형으로 바꾼다.
        /// </summary>
        public int ByteToInt(byte[] data, int startIndex, int count)
        {
            // Reads four bytes from startIndex with BitConverter, in the machine's byte order.
            return BitConverter.ToInt32(data, startIndex);
        }

        public int ByteToTime(byte b0, byte b1, byte b2, byte b3)
        {
            int value0 = 0;
            int value1 = 0;
            int value2 = 0;
            int value3 = 0;

            // Packs the four byte values as decimal pairs: (9, 30, 15, 7) gives 9301507. Only b3
            // is reduced modulo 100; the other bytes are used as they are.
            value0 = b0 * 1000000;
            value1 = b1 * 10000;
            value2 = b2 * 100;
            value3 = b3 % 100;

            return value0 + value1 + value2 + value3;
        }

        public int ByteToShortTime(byte b0, byte b1)
        {
            int value0 = 0;
            int value1 = 0;

            // b0 * 100 + b1, e.g. (13, 45) gives 1345.
            value0 = b0 * 100;
            value1 = b1;

            return value0 + value1;
        }

        public int ByteToShortTime3(byte b0, byte b1, byte b2)
        {
            int value0 = 0;
            int value1 = 0;
            int value2 = 0;

            // b0 * 10000 + b1 * 100 + b2, e.g. (9, 5, 30) gives 90530.
            value0 = b0*10000;
            value1 = b1*100;
            value2 = b2;

            return (value0 + value1 + value2);
        }

        public int ByteToInt16(byte b0, byte b1)
        {
            // Unsigned little-endian 16-bit value in an int, 0 to 65535. (0xFF, 0xFF) gives 65535,
            // whereas the array overload below returns -1 for the same bytes on a little-endian
            // machine, since it yields a signed Int16.
            int value0 = Convert.ToInt32(b0);
            int value1 = Convert.ToInt32(b1) * (int)Math.Pow((double)2.0, (double)8);
            
            return value0 + value1;
        }

        public Int16 ByteToInt16(byte[] data, int startIndex, int count)
        {
            return BitConverter.ToInt16(data, startIndex);
        }

        public int ByteToDate(byte b0, byte b1, byte b2, byte b3)
        {
            int result = 0;
            // Same little-endian assembly as ByteToInt(b0..b3), but with shifts; a b3 of 0x80 or
            // above sets the sign bit and gives a negative result.
            result = (((b3 & 0xFF) << 24) | ((b2 & 0xFF) << 16) | ((b1 & 0xFF) << 8) | (b0 & 0xFF));
            return result;
        }
    }
}
