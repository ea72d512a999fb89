using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace 얼
{
    public static partial class 얽
    {
        /// <summary>
        /// The profile of the user who is logged in.
        /// </summary>
        public class Profile
        {
            public string DisplayName { get; set; }
            public string Email { get; set; }
            public bool IsAdmin { get; set; }
        }

        class LoginAnswer
        {
            public Profile Profile { get; set; }
            public bool IsAdministrationMode { get; set; }
        }

        public static Profile gd;

        /// <summary>
        /// Whether the whitelist call and the trust zone get this client's public key.
        /// </summary>
        public static bool enableAutomaticPublicKeyTransfer;

        /// <summary>
        /// Raised with the service's answer to the whitelist call.
        /// </summary>
        public static event Action<string> WhitelistChecked;

        static readonly Lazy<RSA> rsa = new Lazy<RSA>(() => RSA.Create(2048));

        /// <summary>
        /// This client's RSA public key as PEM text; the key is made once.
        /// </summary>
        public static string PublicKeyExport()
        {
            return rsa.Value.ExportSubjectPublicKeyInfoPem();
        }

        static async Task<bool> 얳(string username, string password, string code, string question)
        {
            try
            {
                string body = JsonConvert.SerializeObject(new { username, password, code, question });
                var response = await httpClient.SendAsync(얼(HttpMethod.Post, global::얼.엱.BaseUrl + HttpStrings.LoginPath, body));
                response.EnsureSuccessStatusCode();
                var answer = JsonConvert.DeserializeObject<LoginAnswer>(await response.Content.ReadAsStringAsync());
                gd = answer.Profile;
                IsLoggedIn = true;
                IsAdministrationMode = answer.IsAdministrationMode;
                loginCompleted.Set();
                administrationModeReceived.Set();
                return true;
            }
            catch (Exception e)
            {
                log.Error(HttpStrings.FailLogin, e);
                return false;
            }
        }

        /// <summary>
        /// Sends this client's public key for the trust zone, when the transfer is enabled.
        /// </summary>
        static async Task нычать()
        {
            if (!enableAutomaticPublicKeyTransfer)
                return;
            try
            {
                var response = await httpClient.SendAsync(얼(HttpMethod.Post, global::얼.엱.BaseUrl + HttpStrings.PublicKeyPath, JsonConvert.SerializeObject(PublicKeyExport())));
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                log.Error(HttpStrings.FailPublicKey, e);
            }
        }

        static void OnWhitelistChecked(string value)
        {
            WhitelistChecked?.Invoke(value);
        }

        static void OnValidatedSession()
        {
            gj?.Invoke();
        }
    }
}
