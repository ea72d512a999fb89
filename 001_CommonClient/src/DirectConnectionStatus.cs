/*
 * States of a direct connection, valued 0 to 3 in declaration order.
 */
namespace Common.Client
{
    public enum DirectConnectionStatus
    {
        Connecting,
        Reconnecting,
        Connected,
        Aborted
    }
}
