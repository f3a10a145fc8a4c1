/*
 * Contract pairing an Encode over raw bytes with a Decode into a PacketBase.
 */
namespace PacketFormat.Define
{
    public interface IPacket_implement
    {
        void Encode(byte[] data);
        void Decode(byte[] packetdata, PacketBase packet);
    }
}
