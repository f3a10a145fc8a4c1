/*
 * Reassembles framed messages from a byte stream and sends each payload to a typed event. Encode
 * appends each incoming chunk to the buffer in its StateObject. It then scans that buffer for
 * frames: a 0x1C marker, a two-byte length sent low byte first, the payload, and a trailing
 * checksum. Each payload whose checksum matches goes to CheckService, which reads the payload's
 * first byte (and, for user-defined packets, its second), builds the matching Response object and
 * raises its event when there is a subscriber. A partial frame at the end of a chunk moves to the
 * start of the buffer and is completed by the next Encode call, so the chunks of one stream must
 * be fed to one instance in order.
 */
using System;
using System.Text;
using Jalnotec.Common;
// using Jalnotec.Common.Misc;  (no such namespace; nothing in this file needs it)
using Response = PacketFormat.Define.Response;
using Request = PacketFormat.Define.Request;

namespace PacketFormat.Define
{
    public sealed class CheckPacketType
    {
        /// <summary>
        /// Payload type codes; CheckService compares the first byte of each decoded payload against
        /// these.
        /// </summary>
        private const Byte User_K_Head = 0xf8;
        private const Byte USR_K_LINE = 0xf9;
        private const Byte User_Wave_Head = 0xfb;
        private const Byte USR_WAVE_NOW = 0xfc;
        private const Byte USR_WAVE_NOW2 = 0xfe;
        private const Byte USR_K_LINE2 = 0xfd;

        private const Byte User_List_Head = 0xf3;

        private const Byte TimePacket = 0x40;

        private const Byte USR_MARKET_STATISTIC = 0xf6;

        #region User define packets

        /// <summary>
        /// USER_DEFINE payloads carry a subtype in their second byte, which is matched against the
        /// UDEF_ codes below.
        /// </summary>
        private const Byte USER_DEFINE				= 0xf0;	 // user define packet type root type
        private const Byte UDEF_WAVE_INDEX			= 0x01;	// user define packet wave index request and response
        private const Byte UDEF_WAVE_ADDITION		= 0x02;	// user define packet wave addition
        private const Byte UDEF_WAVE_SMALL			= 0x03;	// user define packet wave small

        #endregion
 
        /// <summary>
        /// Holds the most recent TimePacket built by CheckService; no other case assigns it.
        /// </summary>
        private PacketBase packet;

        public delegate void User_Wave_NowHandler(Response.User_Wave_Now data);
        public delegate void User_Wave_Now2Handler(Response.User_Wave_Now2 data);
        public delegate void User_Wave_HeadHandler(Response.User_Wave_Head data);
        public delegate void User_K_LineDataHandler(Response.User_K_Line k_linedata);
        public delegate void User_K_Line2DataHandler(Response.User_K_Line2 k_line2data);
        public delegate void User_k_HeadHandler(Response.User_K_Head k_head);
        public delegate void USR_MARKET_STATISTIC_Handler(Response.USR_MARKET_STATISTIC data);
        public delegate void UDEF_WAVE_INDEX_Handler(Response.UDEF_WAVE_INDEX data);
        public delegate void UDEF_WAVE_ADDITION_Handler(Response.UDEF_WAVE_ADDITION data);


        // receive handle
        public event User_Wave_NowHandler User_Wave_NowEvent;
        public event User_Wave_Now2Handler User_Wave_Now2Event;
        public event User_Wave_HeadHandler User_Wave_HeadEvent;
        public event User_K_LineDataHandler User_K_LineEvent;
        public event User_K_Line2DataHandler User_K_Line2Event;
        public event User_k_HeadHandler User_K_HeadEvent;
        public event USR_MARKET_STATISTIC_Handler USR_MARKET_STATISTIC_Event;
        public event UDEF_WAVE_INDEX_Handler UDEF_WAVE_INDEX_Event;
        public event UDEF_WAVE_ADDITION_Handler UDEF_WAVE_ADDITION_Event;
        
        /// <summary>
        /// Per-instance reassembly state; Encode keeps the leftover bytes of an unfinished frame
        /// here between calls.
        /// </summary>
        private StateObject Pstate;
        public CheckPacketType()
        {
            this.Pstate = new StateObject();
        }

        /// <summary>
        /// Takes one payload with the frame header and checksum already removed, so tdata[0] is the
        /// type code. A Response object is built even when its event has no subscribers, and codes
        /// that match no case are dropped without notice.
        /// </summary>
        public void CheckService(byte[] tdata)
        {

            switch (tdata[0])
            {
                case User_K_Head:
                    Response.User_K_Head k_head = new Response.User_K_Head(tdata);
                    if (User_K_HeadEvent != null)
                        User_K_HeadEvent(k_head);
                    break;
                case USR_K_LINE:
                    Response.User_K_Line user_k_line = new Response.User_K_Line(tdata);
                    if (User_K_LineEvent != null)
                        User_K_LineEvent(user_k_line);
                    break;
                case User_Wave_Head:
                    Response.User_Wave_Head user_wave_head = new Response.User_Wave_Head(tdata);
                    if (User_Wave_HeadEvent != null)
                        User_Wave_HeadEvent(user_wave_head);
                    break;
                case USR_WAVE_NOW:
                    Response.User_Wave_Now user_wave_now = new Response.User_Wave_Now(tdata);
                    if (User_Wave_NowEvent != null)
                        User_Wave_NowEvent(user_wave_now);
                    break;
                case USR_WAVE_NOW2:
                    Response.User_Wave_Now2 user_wave_now2 = new Response.User_Wave_Now2(tdata);
                    if (User_Wave_Now2Event != null)
                        User_Wave_Now2Event(user_wave_now2);
                    break;	
                case USR_K_LINE2:
                    Response.User_K_Line2 user_k_line2 = new Response.User_K_Line2(tdata);
                    if (User_K_Line2Event != null)
                        User_K_Line2Event(user_k_line2);
                    break;	
                case USR_MARKET_STATISTIC:
                    Response.USR_MARKET_STATISTIC statistic = new Response.USR_MARKET_STATISTIC(tdata);
                    if (USR_MARKET_STATISTIC_Event != null)
                        USR_MARKET_STATISTIC_Event(statistic);
                    break;
                case TimePacket:
                    packet = new Response.TimePacket(tdata);
                    break;
                // Needs at least two payload bytes, because the subtype byte chooses the response;
                // UDEF_WAVE_SMALL and unknown subtypes produce nothing.
                case USER_DEFINE:
                    switch(tdata[1])
                    {
                        case UDEF_WAVE_INDEX:	// index wave response
                            Response.UDEF_WAVE_INDEX index_wave = new Response.UDEF_WAVE_INDEX(tdata);
                            if (UDEF_WAVE_INDEX_Event != null)
                                UDEF_WAVE_INDEX_Event(index_wave);
                            break;
                        case UDEF_WAVE_ADDITION:	// addition wave response
                            Response.UDEF_WAVE_ADDITION add_wave = new Response.UDEF_WAVE_ADDITION(tdata);
                            if (UDEF_WAVE_ADDITION_Event != null)
                                UDEF_WAVE_ADDITION_Event(add_wave);
                            break;
                        case UDEF_WAVE_SMALL:	// Small wave response
                            break;
                    }            
                    break;
            }


           
        }
       
        /// <summary>
        /// Marker byte that starts every frame on the wire.
        /// </summary>
        private static byte mLeadingCode = 0x1C;
        /// <summary>
        /// Frame layout is 0x1C, length low byte, length high byte, payload, checksum, where the
        /// length field counts the payload plus the checksum byte. Nothing here locks the shared
        /// buffer, so calls on one instance must not overlap.
        /// </summary>
        public void Encode(byte[] networkdata)
        {
            int head = 0;
            int length = 0;
            // Leftover bytes from the previous call sit at the start of the buffer, so new data
            // goes right after them and the total covers both.
            int networkdatalen = networkdata.Length + Pstate.unpack_bytes;
            // The buffer grows when a large chunk plus its leftovers exceeds it, and it never
            // shrinks.
            if (networkdatalen > Pstate.buffer.Length)
                Array.Resize(ref Pstate.buffer, networkdatalen);
            Array.Copy(networkdata, 0, Pstate.buffer, Pstate.unpack_bytes, networkdata.Length);
            // Reset before parsing; only the carry-over branches below set it again, so a chunk
            // that ends on a frame boundary leaves nothing behind.
            Pstate.unpack_bytes = 0;

            // Any exception, including one thrown by a subscriber or a Response constructor, ends
            // the scan and is swallowed, and the rest of the chunk is dropped.
            try
            {
                int checksum_error = 0;
                int trash_bytes = 0;
                head = 0;
                length = 0;
                for (int i = 0; i < networkdatalen; i++)
                {

                    if (Pstate.buffer[i] == mLeadingCode)
                    {
                        // Fewer than three bytes remain from the marker, so the length field is
                        // incomplete and the tail is saved for the next call.
                        if (i + 2 >= networkdatalen)
                        {
                            head = networkdatalen - i;
                            Array.Copy(Pstate.buffer, i, Pstate.buffer, 0, head);
                            Pstate.unpack_bytes = head;

                            break;
                        }
                        else
                        {
                            // The length field minus one gives the payload size; for example,
                            // bytes 0x05 0x00 give 5 + 0 * 256 - 1 = 4 payload bytes, which makes
                            // an 8-byte frame whose checksum sits at i + 7.
                            length = Pstate.buffer[i + 1] + Pstate.buffer[i + 2] * 256 - 1;

                            // A zero length field gives -1, so the marker is counted as trash and
                            // the scan resumes one byte later. A frame whose checksum index would
                            // lie at or past the end of the data is carried over whole.
                            if (length < 0)
                            {
                                trash_bytes++;
                            }
                            else if (i + 2 + length + 1 >= networkdatalen)
                            {
                                head = networkdatalen - i;
                                Array.Copy(Pstate.buffer, i, Pstate.buffer, 0, head);
                                Pstate.unpack_bytes = head;
                                break;

                            }
                            else
                            {
                                // checksum check
                                byte[] tdata = new byte[length];
                                // Byte arithmetic wraps, so the checksum is the sum of the payload
                                // and both length bytes modulo 256, the same sum that
                                // AlivePacket.CompletePacket writes.
                                byte checksum = new byte();
                                for (int k = 0; k < length; k++)
                                {
                                    tdata[k] = Pstate.buffer[i + k + 3];
                                    checksum += (Byte)tdata[k];
                                }
                                checksum += Pstate.buffer[i + 1];
                                checksum += Pstate.buffer[i + 2];
                                // A bad checksum still skips the whole frame, not just the marker,
                                // because the index jump below runs either way.
                                if (checksum == Pstate.buffer[i + length + 3])
                                {
                                    CheckService(tdata);
                                }
                                else
                                {
                                    checksum_error++;
                                }
                                // Moves i to the checksum byte; the loop's i++ then lands on the
                                // first byte after the frame.
                                i = i + length + 3;
                            }


                        }
                    }
                    else
                    {
                        trash_bytes++;

                    }
                }

                // Counts are per call; trash_bytes includes every non-marker byte scanned outside
                // a frame.
                if (trash_bytes > 0)
                    EventLogs.WriteLine("CheckPacketType, EnCode() LeadingCode Error!! trash_bytes=" + trash_bytes);
                if (checksum_error > 0)
                    EventLogs.WriteLine("CheckPacketType, EnCode() checksum error :" + checksum_error);

            }
            catch (Exception)
            {
            }
            if (head < 0)
            {
                head = 0;
                Pstate.unpack_bytes = 0;

            }
        }

    }

    /// <summary>
    /// Reassembly buffer, plus the count of carried-over bytes kept at its start.
    /// </summary>
    public class StateObject
    {
        // Size of receive buffer.
        public const int BufferSize = 86016;
        // Receive buffer.
        public byte[] buffer = new byte[BufferSize];
        /// <summary>
        /// Number of bytes at the start of buffer that belong to an incomplete frame waiting for
        /// more data.
        /// </summary>
        public int unpack_bytes = 0;
        public StringBuilder sb = new StringBuilder();
    }


}
