/*
 * Contract with one method that takes a Packet to handle.
 */
namespace Common.Client.Shared
{
    public interface IPacketHandler
    {
        void Handle(Packet packet);
    }
}
