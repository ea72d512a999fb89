namespace Common.Client.Shared
{
    /// <summary>
    /// A packet handed to an <see cref="IPacketHandler" />.
    /// </summary>
    public class Packet
    {
    }

    /// <summary>
    /// A key of a Windows keyboard, matched by an <see cref="IKeyboardMatcher" />.
    /// </summary>
    public enum WindowsKeys
    {
    }

    /// <summary>
    /// A server's configuration, read by an <see cref="IConfigRetriever" />.
    /// </summary>
    public class ServerConfig
    {
    }
}
