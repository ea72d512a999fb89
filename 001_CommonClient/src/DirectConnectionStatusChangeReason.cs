/*
 * Reasons a direct connection status changes; None is 0, so the default value means no reason.
 */
namespace Common.Client
{
    public enum DirectConnectionStatusChangeReason
    {
        None,
        InvalidIpAddress,
        InvalidPort,
        InvalidClientId,
        AlreadyAdded,
        NotInTheSameSubnet,
        Timeout,
        MaxRetryAttemptReached,
        FailedToLoadNetworkInfo,
        ListenerNotStarted,
        ValidRequest
    }
}
