/*
 * Plays the server end of a report link for a test. The TCP listener sits on the loopback address
 * at a port it picks for itself. Calls go in a fixed order: construct, hand Port to the client,
 * Accept the one connection, then Read and Send frames on it. Frames are 0x1C, a two-byte length
 * low byte first that counts the payload plus the sum byte, the payload, and the sum. Dispose
 * closes the accepted peer and stops the listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    // A report server end on 127.0.0.1 driven by the test itself, to play the server's side of the
    // branches ReportClient rests on (batches, heartbeats, kicks). Frames are 1C lenLo lenHi payload sum.
    public sealed class ReportLink : IDisposable
    {
        private readonly TcpListener listener;
        private TcpClient peer;
        private NetworkStream stream;

        public ReportLink()
        {
            // Port 0 leaves the choice of a free port to the system, and Port reads back the one
            // it took.
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Accept()
        {
            IAsyncResult ar = listener.BeginAcceptTcpClient(null, null);
            if (!ar.AsyncWaitHandle.WaitOne(10000)) throw new TimeoutException("no connection");
            peer = listener.EndAcceptTcpClient(ar);
            stream = peer.GetStream();
            // A read that gets no data within 5 seconds throws instead of blocking the test.
            stream.ReadTimeout = 5000;
        }

        // The next payload, or null when the client closed the link.
        public byte[] Read()
        {
            int lead = stream.ReadByte();
            if (lead < 0) return null;
            if (lead != 0x1C) throw new InvalidDataException("lead " + lead);
            // The length includes the trailing sum byte: 03 00 means two payload bytes plus the
            // sum.
            int len = stream.ReadByte() + stream.ReadByte() * 256;
            byte[] body = new byte[len];
            int got = 0;
            while (got < len)
            {
                int n = stream.Read(body, got, len - got);
                if (n <= 0) return null;
                got += n;
            }
            // The sum byte is cut off and not compared.
            byte[] payload = new byte[len - 1];
            Array.Copy(body, payload, len - 1);
            return payload;
        }

        public void Send(byte[] payload)
        {
            int len = payload.Length + 1;
            byte[] frame = new byte[payload.Length + 4];
            frame[0] = 0x1C;
            frame[1] = (byte)(len % 256);
            frame[2] = (byte)(len / 256);
            // The sum starts with the two length bytes and adds each payload byte, wrapping in a
            // byte. For payload {1, 2} the length is 3 and the sum 3 + 0 + 1 + 2 = 6, so the frame
            // is 1C 03 00 01 02 06.
            byte sum = (byte)(frame[1] + frame[2]);
            for (int i = 0; i < payload.Length; i++) { frame[i + 3] = payload[i]; sum += payload[i]; }
            frame[frame.Length - 1] = sum;
            stream.Write(frame, 0, frame.Length);
        }

        public void Dispose()
        {
            try { if (peer != null) peer.Close(); } catch (Exception) { }
            listener.Stop();
        }
    }
}
