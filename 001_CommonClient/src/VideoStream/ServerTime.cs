using System;
using 얼;

namespace Common.Client
{
    /// <summary>
    /// The server's clock as this client knows it: the local UTC clock corrected by the offset to the
    /// server's time, measured once.
    /// </summary>
    public static class ServerTime
    {
        private static readonly Lazy<TimeSpan> Offset = new Lazy<TimeSpan>(() => 얽.gk().GetAwaiter().GetResult() - DateTime.UtcNow);

        public static DateTime UtcNow
        {
            get { return DateTime.UtcNow + Offset.Value; }
        }
    }
}
