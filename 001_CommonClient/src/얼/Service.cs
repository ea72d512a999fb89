using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Common.Client;
using Common.Models;

namespace 얼
{
    /// <summary>
    /// The local service's base address; the default points at this machine.
    /// </summary>
    public static class 엱
    {
        public static string BaseUrl = "http://localhost:5080/";
    }

    /// <summary>
    /// The sections hidden from the user (null hides none) and this library's user agent.
    /// </summary>
    public static class 얋
    {
        public static Dictionary<HideableSection, bool> fw;

        public static readonly string UserAgent = typeof(얋).Assembly.GetName().Name + "/" + typeof(얋).Assembly.GetName().Version;
    }

    /// <summary>
    /// Signs a request with ClientSettings.SignatureKey: an HMAC-SHA256 over method, path, body and
    /// the signature data, a UTC timestamp. Without a key there is no signature.
    /// </summary>
    internal static class 얻
    {
        internal static bool 얼(string method, string path, out string signature, out string signatureData, string content)
        {
            signature = null;
            signatureData = null;
            string key = ClientSettings.SignatureKey;
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            signatureData = DateTime.UtcNow.ToString("o");
            byte[] message = Encoding.UTF8.GetBytes(method + "\n" + path + "\n" + content + "\n" + signatureData);
            signature = Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), message));
            return true;
        }
    }

    /// <summary>
    /// The session's timeout and inactivity limits, as registration set them up.
    /// </summary>
    public static class 엦
    {
        public static int Timeout { get; private set; }
        public static int Inactivity { get; private set; }

        public static void 얼(int timeout, int inactivity)
        {
            Timeout = timeout;
            Inactivity = inactivity;
        }
    }

    /// <summary>
    /// The local service's paths and the errors logged when a call to it fails.
    /// </summary>
    internal static class HttpStrings
    {
        internal const string StopPath = "api/service/stop";
        internal const string WhitelistPath = "api/sessions/whitelist";
        internal const string LoginPath = "api/login";
        internal const string PublicKeyPath = "api/trust-zone/public-key";
        internal const string AdministrationModePath = "{0}api/administration-mode/{1}";
        internal const string BlacklistPath = "{0}api/sessions/{1}/blacklist";
        internal const string FailStop = "The authentication service could not be stopped.";
        internal const string FailAdministrationMode = "The administration mode could not be set to ";
        internal const string FailBlacklist = "The session could not be blacklisted.";
        internal const string FailWhitelist = "The session could not be whitelisted.";
        internal const string FailLogin = "The login failed.";
        internal const string FailPublicKey = "The public key could not be sent.";
    }

    /// <summary>
    /// The body of the whitelist call.
    /// </summary>
    public class CreateSessionRequest
    {
        public string UserName { get; }
        public string PublicKey { get; }

        public CreateSessionRequest(string userName, string publicKey)
        {
            UserName = userName;
            PublicKey = publicKey;
        }
    }
}
