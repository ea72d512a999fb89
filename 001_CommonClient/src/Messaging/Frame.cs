namespace Common.Client.Messaging
{
    /// <summary>
    /// An encoded screen frame, handed between the remote-control interfaces.
    /// </summary>
    public class Frame
    {
    }
}
