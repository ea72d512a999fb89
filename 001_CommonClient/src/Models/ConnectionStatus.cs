/*
 * Outcome of a connection: Connected is 0 and Error is 1.
 */
namespace Common.Client.Models
{
    public enum ConnectionStatus
    {
        Connected,
        Error
    }
}
