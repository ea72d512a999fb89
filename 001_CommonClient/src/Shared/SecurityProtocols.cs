/*
 * Re-exports the TLS 1.2 and 1.1 values of the .NET SslProtocols and SecurityProtocolType enums as
 * constants.
 */
using System.Net;
using System.Security.Authentication;

namespace Common.Client.Shared
{
    public static class SslProtocolVersions
    {
        public const SslProtocols Tls12 = SslProtocols.Tls12;
        public const SslProtocols Tls11 = SslProtocols.Tls11;
    }

    public static class SecurityProtocolVersions
    {
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;
        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;
        /// <summary>
        /// SystemDefault lets the operating system choose the protocol version.
        /// </summary>
        public const SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault;
    }
}
