/*
 * Two byte codes, 1 and 2, that qualify a room username list.
 */
namespace Common.Client
{
    public enum GetRoomUsernamesReason : byte
    {
        UsernameAlreadyUsed = 1,
        UpdateRoomUserList = 2
    }
}
