/*
 * Response type for time payloads; its constructor ignores the bytes it is given.
 */
using System.Timers;
using System.Reflection;
namespace PacketFormat.Define.Response
{
    public sealed class TimePacket : PacketBase
    {
        private AssemblyName assemblyname;
        public TimePacket(byte[] data)
        {
        }
    }
}
