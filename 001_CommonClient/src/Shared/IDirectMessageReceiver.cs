/*
 * Exposes only whether direct messages are being received.
 */
namespace Common.Client.Shared
{
    public interface IDirectMessageReceiver
    {
        bool IsReceivingDirectMessages { get; }
    }
}
