/*
 * Marks sharer info messages as a request (1) or an answer (2).
 */
namespace Common.Client
{
    public enum SharerInfoMessageType : byte
    {
        Request = 1,
        Answer = 2
    }
}
