/*
 * Builds outgoing request bodies. Rep_User packs an account, a password, a software name, a
 * version and an edition into a fixed 86-byte body behind type byte 0x60. It hands that body to
 * the inherited CompletePacket and stores the result in RegeditUSer. AlivePacket frames a single
 * 0x50 byte itself, using the same marker, length and checksum layout that CheckPacketType.Encode
 * parses.
 */
using System;
using System.Reflection;
namespace PacketFormat.Define.Request
{
    public class Rep_User : PacketBase
    {
        public byte[] RegeditUSer
        {
            get { return regedituSer; }
            set { regedituSer = value; }
        }

        private byte btranscode = 0x60;

        byte[] account = new byte[20];
        byte[] password = new byte[20];
        byte[] software = new byte[20];
        byte[] versionmajor = new byte[2];
        byte[] versionminor = new byte[2];
        byte[] bedition = new byte[20];
        byte bremark = 0x20;
        byte[] regedituSer;
        private AssemblyName assemblyname;

        /// <summary>
        /// The version numbers go through IntToBytes2 into the two 2-byte fields, while software
        /// and edition are fixed strings. Any exception in the copy or framing step is swallowed
        /// and leaves RegeditUSer null.
        /// </summary>
        public Rep_User(string c_account, string c_password, int c_major, int c_minor)
        {
            try
            {
                account = StringgToBytes(c_account, account.Length);
                password = StringgToBytes(c_password, password.Length);

                software = StringgToBytes("robot", software.Length);

                versionmajor = IntToBytes2(c_major);

                versionminor = IntToBytes2(c_minor);


                bedition = StringgToBytes("1.1.1.2", bedition.Length);


            }
            catch (IndexOutOfRangeException)
            {
            }
            // The fixed copy offsets below assume each field kept its declared size: 1 + 20 + 20 +
            // 20 + 2 + 2 + 20 = 85, so the remark byte lands at index 85 in an 86-byte body.
            int packetlen = 1 + account.Length + password.Length + software.Length + versionmajor.Length + versionminor.Length + bedition.Length + 1;

            byte[] replyUser = new byte[packetlen];
            try
            {
                replyUser[0] = btranscode;
                Array.Copy(account, 0, replyUser, 1, account.Length);
                Array.Copy(password, 0, replyUser, 21, password.Length);
                Array.Copy(software, 0, replyUser, 41, software.Length);
                Array.Copy(versionmajor, 0, replyUser, 61, versionmajor.Length);
                Array.Copy(versionminor, 0, replyUser, 63, versionminor.Length);
                Array.Copy(bedition, 0, replyUser, 65, bedition.Length);

                replyUser[85] = bremark;
                RegeditUSer = CompletePacket(replyUser);
            }
            catch (Exception) { 
                
            }
             
        }
        /// <summary>
        /// Puts the version string into the software field instead; the two version fields stay the
        /// zeroed 2-byte arrays they were initialised to.
        /// </summary>
        public Rep_User(string c_account, string c_password, string version)
        {
            try
            {
                account = StringgToBytes(c_account, account.Length);
                password = StringgToBytes(c_password, password.Length);

                software = StringgToBytes(version, software.Length);

                bedition = StringgToBytes("1.1.1.2", bedition.Length);
            }
            catch (IndexOutOfRangeException)
            {
            }
            int packetlen = 1 + account.Length + password.Length + software.Length + versionmajor.Length + versionminor.Length + bedition.Length + 1;

            byte[] replyUser = new byte[packetlen];
            try
            {
                replyUser[0] = btranscode;
                Array.Copy(account, 0, replyUser, 1, account.Length);
                Array.Copy(password, 0, replyUser, 21, password.Length);
                Array.Copy(software, 0, replyUser, 41, software.Length);
                Array.Copy(versionmajor, 0, replyUser, 61, versionmajor.Length);
                Array.Copy(versionminor, 0, replyUser, 63, versionminor.Length);
                Array.Copy(bedition, 0, replyUser, 65, bedition.Length);

                replyUser[85] = bremark;
                RegeditUSer = CompletePacket(replyUser);
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Splits on '.' and keeps only the first two parts, as major and minor, each turned into 2
        /// bytes; a null version changes nothing.
        /// </summary>
        private void processVersion(string version)
        {
            if (version == null) return;
            string[] v = version.Split('.');
            for (int i = 0; i < v.Length; i++)
            {
                // 0 major, 1 minor, 2 check, 3 revision
                switch (i)
                {
                    case 0:
                        versionmajor = StringgToBytes(v[i], 2);
                        break;
                    case 1:
                        versionminor = StringgToBytes(v[i], 2);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Keep-alive request whose frame is built once, at construction, and can be resent as it is.
    /// </summary>
    public class AlivePacket
    {
        public byte[] alivedata;
        // for sending alive packet server don't response
        private const byte REQ_TIME = 0x50;
        public AlivePacket()
        {
            alivedata = CompletePacket(new byte[] { REQ_TIME });
        }

        /// <summary>
        /// The length field counts the payload plus the checksum byte. For payload {0x50}, length 2
        /// is written as 0x02 0x00, and the checksum 0x50 + 0x02 + 0x00 = 0x52 gives the frame 1C
        /// 02 00 50 52.
        /// </summary>
        private byte[] CompletePacket(byte[] packet)
        {
            byte checksum = 0x00;

            byte leading_code = 0x1c;
            // add length
            int tempdl = packet.Length + 1;

            byte[] tempd = new byte[packet.Length + 4];
            try
            {
                tempd[0] = leading_code;
                // High byte at index 2 and low byte at index 1, matching the low + high * 256 read
                // in CheckPacketType.Encode.
                tempd[2] = (byte)(tempdl / 256);
                tempd[1] = (byte)(tempdl % 256);

                for (int i = 0; i < packet.Length; i++)
                {
                    tempd[i + 3] = (byte)packet[i];
                    checksum += (byte)packet[i];
                }

                checksum += (byte)tempd[1];
                checksum += (byte)tempd[2];


                tempd[tempd.Length - 1] = (byte)checksum;
            }
            catch (IndexOutOfRangeException)
            {
            }
            catch (Exception)
            {

            }
            return tempd;
        }


    }

}
