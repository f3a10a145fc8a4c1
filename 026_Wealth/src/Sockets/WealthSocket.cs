/*
 * Splits a TCP byte stream into framed messages. Each chunk from the base receive loop is appended
 * to a pending buffer, and Unpacking is called repeatedly to cut complete frames off its front,
 * raising DataReceiveEvent with each payload. As decoded here, a frame is the leading byte, then a
 * little-endian 16-bit length equal to the payload length plus one, then the payload, then a
 * checksum byte. The checksum is the byte sum, modulo 256, of the two length bytes and the
 * payload. Bad frames are skipped one byte at a time until the next leading byte.
 */
using System;
using System.Net.Sockets;

namespace Wealth.Sockets
{
    //====================================================================================
    // 以前導字及長度分割封包的 Socket 服務或連線物件
    //====================================================================================
    public class WealthSocket : MySocket
    {
        /// <summary>
        /// Number of received bytes not yet turned into frames.
        /// </summary>
        public int UnpackingBuffer
        {
            get
            {
                if (m_ReceBuffer == null)
                    return 0;
                else
                    return m_ReceBuffer.Length;
            } //get
        }
        public delegate void DataReceive(byte[] data);
        public event DataReceive DataReceiveEvent;

        private byte m_LeadingByte = 0x1C;
        /// <summary>
        /// Separate from the base class's private buffer of the same name. It holds bytes waiting
        /// for a complete frame, or null when none are pending.
        /// </summary>
        private byte[] m_ReceBuffer;
        //================================================================================
        // 建構服務或連線類別, 不同的連線名稱
        //================================================================================
        public WealthSocket(string RemoteSite, int Port, bool ActiveNow)
            : base(RemoteSite, Port, ActiveNow)
        {
            SocketReceivedEvent += new SocketReceived(WealthSocket_SocketReceivedEvent);
        } //New
        public WealthSocket(int Port, bool ActiveNow)
            : base(Port, ActiveNow)
        {
            SocketReceivedEvent += new SocketReceived(WealthSocket_SocketReceivedEvent);
        } //New
        /// <summary>
        /// Wrapper for an accepted socket; unlike the other constructors, it does not attach the
        /// frame decoder to SocketReceivedEvent.
        /// </summary>
        protected WealthSocket(Socket so)
            : base(so)
        {

        } //New

        /// <summary>
        /// Runs on the base class's receive callback thread. Concatenation copies both arrays, so a
        /// pending backlog is recopied on every chunk.
        /// </summary>
        internal void WealthSocket_SocketReceivedEvent(MySocket so, byte[] ReceiveBuffer)
        {
            // 將收到訊息搬到 MyBuffer
            if (m_ReceBuffer == null || m_ReceBuffer.Length == 0)
                m_ReceBuffer = ReceiveBuffer;
            else
            {
                byte[] Buffer = new byte[m_ReceBuffer.Length + ReceiveBuffer.Length];
                Array.Copy(m_ReceBuffer, 0, Buffer, 0, m_ReceBuffer.Length);
                Array.Copy(ReceiveBuffer, 0, Buffer, m_ReceBuffer.Length, ReceiveBuffer.Length);
                m_ReceBuffer = Buffer;
            } //else

            // One chunk may hold several frames, so decoding repeats until Unpacking returns null.
            while (true)
            {
                byte[] DataBuffer = Unpacking();
                if (DataBuffer == null)
                    break;

                if (DataReceiveEvent != null)
                    DataReceiveEvent(DataBuffer);
            } //while
        } //WealthSocket_SocketReceivedEvent

        //----------------------------------------------------------------------------------
        // 檢查是否為一個完整封包, 並將不需要部份從 MyBuffer 移除
        //----------------------------------------------------------------------------------
        private int DecodeErrorTimes = 0;
        /// <summary>
        /// Returns one payload and trims its frame from the buffer, or returns null when no
        /// complete valid frame is there yet. DecodeErrorTimes counts incomplete attempts since the
        /// last good frame; once it passes 100, the pending bytes are discarded.
        /// </summary>
        private byte[] Unpacking()
        {
            bool Synced = false;
            byte MyLameValue = 0;
            int length = 0;
            int Pointer = 0;
            byte[] DataBuffer = null;

            while (m_ReceBuffer != null)
            {
                // The buffer is too short for a frame worth decoding. The bytes are kept for the
                // next chunk unless the retry count has been exceeded.
                if (m_ReceBuffer.Length <= 4)
                {
                    DecodeErrorTimes++;
                    if (DecodeErrorTimes > 100)
                        m_ReceBuffer = null;
                    break;
                } //if

                //找尋封包前導字
                for (int i = 0; i < m_ReceBuffer.Length; i++)
                    if (m_ReceBuffer[i] == m_LeadingByte)
                    {
                        Pointer = i;
                        Synced = true;
                        break;
                    } //if

                // With no leading byte, nothing in the buffer can start a frame, so all of it is
                // dropped.
                if (!Synced)
                {
                    m_ReceBuffer = null;
                    break;
                } //if


                //捨棄不正確的資料
                if (Pointer > 0)
                {
                    byte[] Buffer = new byte[m_ReceBuffer.Length - Pointer];
                    Array.Copy(m_ReceBuffer, Pointer, Buffer, 0, m_ReceBuffer.Length - Pointer);
                    m_ReceBuffer = Buffer;
                    Pointer = 0;
                } //if

                //取出封包長度 Low byte, Hi byte
                Pointer++;
                if (Pointer < m_ReceBuffer.Length)
                {
                    // MyLameValue starts the checksum with the low length byte; byte addition
                    // wraps at 256.
                    MyLameValue = m_ReceBuffer[Pointer];
                    length = (int)(m_ReceBuffer[Pointer] & 0xFF);
                } //if
                else
                    break;

                Pointer++;
                if (Pointer < m_ReceBuffer.Length)
                {
                    MyLameValue += m_ReceBuffer[Pointer];
                    // The length is little-endian, low byte first. The stored value is one more
                    // than the payload length, so it is decremented next.
                    length |= (m_ReceBuffer[Pointer] << 8) & 0xFF00;
                    length--;
                    // A stored length of 0 or 1 describes no payload, so only the leading byte is
                    // dropped and the search restarts from the next byte.
                    if (length <= 0)
                    {
                        if (m_ReceBuffer.Length > 1)
                        {
                            byte[] Buffer = new byte[m_ReceBuffer.Length - 1];
                            Array.Copy(m_ReceBuffer, 1, Buffer, 0, m_ReceBuffer.Length - 1);
                            m_ReceBuffer = Buffer;
                            Pointer = 0;
                            Synced = false;
                        } //if
                        else
                            m_ReceBuffer = null;
                        continue;
                    } //if
                    // Waits for more data when the buffer is shorter than the payload plus three.
                    // Payload or checksum bytes still missing after this check are caught by the
                    // checks below, which also break and wait.
                    if (m_ReceBuffer.Length < length + 3)
                    {
                        if (DecodeErrorTimes > 100)
                            m_ReceBuffer = null;
                        else
                            DecodeErrorTimes++;
                        break;
                    } //if
                    DataBuffer = new byte[length];
                } //if
                else
                    break;

                Pointer++;
                //取出所有封包
                int Count = 0;
                // Copies the payload while adding each byte to the checksum.
                for (; Count < length; Count++)
                {
                    if (Pointer >= m_ReceBuffer.Length)
                        break;

                    MyLameValue += m_ReceBuffer[Pointer];
                    DataBuffer[Count] = m_ReceBuffer[Pointer];

                    Pointer++;
                } //for

                if (Count < length)
                    break;

                //CheckSum驗證
                if (Pointer >= m_ReceBuffer.Length)
                    break;

                // Example: the bytes lead, 04, 00, 0A, 0B, 0C, 25 hold stored length 4 and payload
                // 0A 0B 0C, with checksum 04+00+0A+0B+0C = 0x25 (37). The frame matches, and its
                // seven bytes are cut off.
                if (MyLameValue == m_ReceBuffer[Pointer])
                {
                    Pointer++;

                    if (Pointer < m_ReceBuffer.Length)
                    {
                        byte[] Buffer = new byte[m_ReceBuffer.Length - Pointer];
                        Array.Copy(m_ReceBuffer, Pointer, Buffer, 0, m_ReceBuffer.Length - Pointer);
                        m_ReceBuffer = Buffer;
                    } //if
                    else
                        m_ReceBuffer = null;

                    // A good frame resets the retry count.
                    DecodeErrorTimes = 0;
                    return DataBuffer;
                } //if
                else
                {
                    // On a checksum mismatch, only the leading byte is dropped, so a real frame
                    // starting inside the bad one can still be found.
                    DataBuffer = null;
                    if (m_ReceBuffer.Length > 1)
                    {
                        byte[] Buffer = new byte[m_ReceBuffer.Length - 1];
                        Array.Copy(m_ReceBuffer, 1, Buffer, 0, m_ReceBuffer.Length - 1);
                        m_ReceBuffer = Buffer;
                    } //if
                    else
                        m_ReceBuffer = null;
                    Pointer = 0;
                    Synced = false;
                } //else
            } //while
            // Reached when the buffer has been cleared to null.
            return null;
        } //Unpacking

    } //class WealthSocket
}
