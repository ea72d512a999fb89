/*
 * Peer link states; Connecting is 0 and therefore the default.
 */
namespace Common.Client
{
    public enum PeerStatus
    {
        Connecting,
        Connected
    }
}
