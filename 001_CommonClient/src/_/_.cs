using a;
using 얼;
using System;
using System.Net;
using System.Net.Http;
using Common;
using Common.Client;
using log4net;
using Newtonsoft.Json;
using Common.Models;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Net.Http.Headers;
using System.Linq;
using System.IO;
using System.Web;

namespace 얼
{
    public static partial class 얽
    {
        public delegate void p();
        public class q
        {
            public bool isSuccess { get; set; }
        }

        public static p gj;

        /// <summary>
        /// Gets a value indicating whether someone is logged in to the proxy. Doesn’t indicate availability.
        /// </summary>
        /// <value><c>true</c> if is logged in; otherwise, <c>false</c>.</value>
        public static bool IsLoggedIn { get; private set; } = false;
        /// <summary>
        /// Gets a value indicating whether this instance is administration mode.
        /// </summary>
        /// <value><c>true</c> if this instance is administration mode; otherwise, <c>false</c>.</value>
        public static bool IsAdministrationMode { get; private set; } = false;
        /// <summary>
        /// Gets the display name of the currently logged in user, or the Windows username if no valid profile was found.
        /// </summary>
        /// <value>A displayable <see langword="string"/> that defines the username of the logged in user.</value>
        /// <exception cref="ApplicationException">Thrown if no user is logged in, or the application terminated during the wait.</exception>
        public static string DisplayName
        {
            get
            {
                // Blocks for up to 5 seconds waiting for login. On timeout it throws instead of
                // returning a placeholder name.
                if (얼(5) == false)
                    throw new ApplicationException(bc.엾());
                // If no name was found, return the username of the Windows profile.
                if (string.IsNullOrEmpty(얽.gd.DisplayName) == false)
                    return $"{얽.gd.DisplayName} <{얽.gd.Email}>";
                return $"{Environment.UserName} <{얽.gd.Email}>";
            }

        }

        /// <summary>
        /// A null section map means no section is hidden, so only the login, mode and admin checks
        /// apply.
        /// </summary>
        public static bool HasAccessToAdministrationConsole => IsLoggedIn && IsAdministrationMode && 얽.gd != null && 얽.gd.IsAdmin && (global::얼.얋.fw == null || global::얼.얋.fw[HideableSection.AdministrationTab]);

        readonly static ILog log = log4net.LogManager.GetLogger(bc.엥());

        static readonly HttpClient httpClient;
        readonly static string signatureHeader = bc.얾();
        readonly static string signatureIdHeader = bc.엂();
        readonly static string signatureDataHeader = bc.엗();

        static readonly ManualResetEvent loginCompleted = new ManualResetEvent(false);
        static readonly ManualResetEvent administrationModeReceived = new ManualResetEvent(false);

        static 얽()
        {
            // A single HttpClient is shared by every call in this class for the lifetime of the
            // process.
            httpClient = new HttpClient(new HttpClientHandler());
        }

        /// <summary>
        /// Waits until the the user has been logged in. After <paramref name="timeout"/>, the function returns.
        /// </summary>
        /// <param name="timeout">The time to wait before failing, in seconds.</param>
        /// <returns><c>true</c> if the login has happened, <c>false</c> if the timeout was exceeded.</returns>
        public static bool 얼(int timeout)
        {
            log.Debug($"Waiting for login for {timeout} seconds...");
            // The wait takes seconds and converts them to milliseconds, so 5 becomes 5000 ms. A
            // value of 0 polls without blocking. Any negative value gives a negative millisecond
            // count other than -1, which WaitOne rejects. Values above about 2,147,483 seconds
            // overflow the int. Once the event is signaled and not reset, every later wait returns
            // true at once.
            bool val = loginCompleted.WaitOne(timeout * 1000);
            log.Debug(val ? "Login wait done." : "Login wait timed out.");
            return val;
        }
        /// <summary>
        /// Waits until the calling thread receives an administration mode state.
        /// </summary>
        /// <param name="timeout">The time to wait before failing, in seconds.</param>
        /// <returns><c>true</c> if the login has happened, <c>false</c> if the timeout was exceeded.</returns>
        public static bool 얢(int timeout)
        {
            log.Debug($"Waiting {timeout} seconds for administration mode state update...");
            // Uses the same seconds-to-milliseconds rule and limits as the login wait.
            bool val = administrationModeReceived.WaitOne(timeout * 1000);
            log.Debug(val ? "Administration mode state update received." : "Administration mode state update wait timed out.");
            return val;
        }

        internal static HttpRequestMessage 얼(HttpMethod method, string path, string content = null)
        {
            // A signing failure is only logged. The request is still built and sent, just without
            // the signature headers, because those are added only when a signature string was
            // produced.
            if (! 얻.얼(method.Method, path, out string signature, out string signatureData, content))
            {
                log.Error(bc.얤());
            }
            var request = new HttpRequestMessage
            {
                Method = method, RequestUri = new Uri(path),
                Headers = 
                {
                    { HttpRequestHeader.Accept.ToString(), bc.여() },
                    { bc.양(), global::얼.얋.UserAgent }
                }
            };
            // The id, signature and signature data headers are added together, so a request
            // carries either all three or none.
            if (string.IsNullOrEmpty(signature) == false)
            {
                request.Headers.Add(signatureIdHeader, ClientSettings.SignatureGuid.ToString());
                request.Headers.Add(signatureHeader, signature);
                request.Headers.Add(signatureDataHeader, signatureData);
            }
            // A null or empty body yields a request with no content at all, not an empty JSON
            // body.
            if (string.IsNullOrEmpty(content) != true)
            {
                request.Content = new StringContent(content);
                request.Content.Headers.ContentType = new MediaTypeHeaderValue(bc.여());
            }
            return request;
        }

        public static async Task<q> 얢(string username, string password, string code = null, string question = null)
        {
            // The bool result is wrapped in q so callers receive an object with an isSuccess flag.
            var result = new q() { isSuccess = await 얳(username, password, code, question) };
            return result;
        }
        /// <summary>
        /// Stops the authentication service.
        /// </summary>
        /// <returns><c>true</c> if the service stop succeeded; otherwise, <c>false</c>.</returns>
        public static async Task<bool> 얢()
        {
            try
            {
                string url = global::얼.엱.BaseUrl + HttpStrings.StopPath;
                var response = await httpClient.SendAsync(얼(HttpMethod.Get, url));
                // Any non-success status throws here and is reported as false, the same as a
                // network failure.
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                log.Error(HttpStrings.FailStop, e);
                return false;
            }
            return true;
        }
        public static async Task<bool> 엱()
        {
            try
            {
                string path = global::얼.엱.BaseUrl + bc.엁엚();
                var response = await httpClient.SendAsync(얼(HttpMethod.Get, path));
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                log.Error(bc.엁옅(), e);
                return false;
            }
            return true;
        }
        public static async Task<bool> 엁()
        {
            try
            {
                string path = global::얼.엱.BaseUrl + bc.엁얚() + ClientSettings.MachineId + bc.엁얳();
                var response = await httpClient.SendAsync(얼(HttpMethod.Get, path));
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                log.Error(bc.엁엃(), e);
                return false;
            }
            return true;
        }

        public static async Task<bool> 얼(string target, bool force)
        {
            try
            {
                // The bool is inserted through string.Format, so it appears in the URL as "True"
                // or "False".
                string surl = string.Format(bc.엁얥(), global::얼.엱.BaseUrl, target, force);
                var response = await httpClient.SendAsync(얼(HttpMethod.Get, surl));
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                log.Error(bc.엁엖(), e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the administration mode.
        /// </summary>
        /// <returns><c>true</c> if the server could be reached; otherwise, <c>false</c>.</returns>
        /// <param name="status"><c>true</c> to put the server in administration mode (limited access), <c>false</c> for all-access mode.</param>
        public static async Task<bool> 얼(bool status)
        {
            try
            {
                // The status appears in the URL as "True" or "False". The request is a POST with
                // no body.
                var format = string.Format(HttpStrings.AdministrationModePath, global::얼.엱.BaseUrl, status);
                var response = await httpClient.SendAsync(얼(HttpMethod.Post, format));
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                log.Error(HttpStrings.FailAdministrationMode + status, e);
                return false;
            }
            return true;
        }
        public static async Task<bool> 엀()
        {
            try
            {
                string url = global::얼.엱.BaseUrl + bc.엁엎();
                var response = await httpClient.SendAsync(얼(HttpMethod.Delete, url));
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                log.Error(bc.엁엣(), e);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletes the session with the given <paramref name="sessionID"/>.
        /// </summary>
        /// <returns><c>true</c> if the call succeeded.</returns>
        /// <param name="sessionID">An ID of the session to disconnect.</param>
        public static async Task<bool> 엱(int sessionID)
        {
            try
            {
                var format = string.Format(bc.엁에(), global::얼.엱.BaseUrl, sessionID);
                // In administration mode the session is deleted through a different path format,
                // with the same base URL and id.
                if (IsAdministrationMode)
                    format = string.Format(bc.엁옉(), global::얼.엱.BaseUrl, sessionID);
                var response = await httpClient.SendAsync(얼(HttpMethod.Delete, format));
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                log.Error(bc.엁엮(), e);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sends a POST request to the server to add a session to the whitelist.
        /// </summary>
        public static async Task 엯()
        {
            try
            {
                var publicKey = "";
                // When automatic key transfer is off, the request carries an empty public key, not
                // a null one.
                if (enableAutomaticPublicKeyTransfer)
                    publicKey = PublicKeyExport();

                string path = global::얼.엱.BaseUrl + HttpStrings.WhitelistPath;
                var jsonRequestSuccess = JsonConvert.SerializeObject(new CreateSessionRequest(Environment.UserName, publicKey));
                var response = await httpClient.SendAsync(얼(HttpMethod.Post, path, jsonRequestSuccess));
                response.EnsureSuccessStatusCode();

                // Transfer own public key to trustable sessions for trust zone creation.
                await нычать();
                var value = await response.Content.ReadAsStringAsync();
                OnWhitelistChecked(value);
                // The session counts as validated only when the response body matches that display
                // name exactly, by ordinal comparison.
                if (value == EncodingSettings.DisplayName)
                    OnValidatedSession();
            }
            catch (Exception e)
            {
                log.Error(HttpStrings.FailWhitelist, e);
            }
        }

        public static async Task<bool> 얼(int sessionId, string message = "")
        {
            try
            {
                // The message is serialized as a JSON string, so even the default "" becomes the
                // two-character body "\"\"" and a body is always sent.
                var payload = JsonConvert.SerializeObject(message);
                var response = await httpClient.SendAsync(얼(HttpMethod.Post, string.Format(HttpStrings.BlacklistPath, global::얼.엱.BaseUrl, sessionId), payload));
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                log.Error(HttpStrings.FailBlacklist, e);
                return false;
            }
            return true;
        }

        public static async Task<byte[]> 엁(string path)
        {
            try
            {
                string url = global::얼.엱.BaseUrl + bc.얢엫() + path;
                // This uses GetAsync directly, so the request carries no signature, Accept or
                // user-agent headers.
                var response = await httpClient.GetAsync(url);
                response.EnsureSuccessStatusCode();
                using (var compressed = await response.Content.ReadAsStreamAsync())
                using (var memStrm = new MemoryStream())
                {
                    // The whole response is buffered in memory before the bytes are returned.
                    compressed.CopyTo(memStrm);
                    var data = memStrm.ToArray();
                    return data;
                }
            }
            catch (Exception e)
            {
                log.Error(bc.엁엛(), e);
            }
            // Null means the download failed, and the cause has already been logged.
            return null;
        }

        /// <summary>
        /// Returns the IP address reported by the server. Returns <c>null</c> if an error occured or the server could not be reached.
        /// </summary>
        /// <returns>The address.</returns>
        public static async Task<IPAddress> 얋()
        {
            IPAddress addr = null;
            try
            {
                string url = global::얼.엱.BaseUrl + bc.엁얓();
                var response = await httpClient.SendAsync(얼(HttpMethod.Get, url));
                response.EnsureSuccessStatusCode();
                if (response.Headers.TryGetValues(bc.엁엄(), out var values))
                {
                    // Only the first value of the header is used. An unparsable value leaves the
                    // address null without logging an error.
                    if (IPAddress.TryParse(values.First(), out addr))
                        log.Debug("Got address: " + addr);
                }
            }
            catch (Exception e)
            {
                log.Error(bc.엁얷(), e);
            }
            return addr;
        }

        /// <summary>
        /// Resolves the current time on the server.
        /// </summary>
        public static async Task<DateTime> gk()
        {
            // Local clock time is the fallback, returned when the request fails or the header is
            // missing.
            DateTime start = DateTime.UtcNow;
            try
            {
                string url = global::얼.엱.BaseUrl + bc.엁엤();
                // ConfigureAwait(false) lets the rest of the method run off the caller's context.
                var response = await httpClient.SendAsync(얼(HttpMethod.Get, url)).ConfigureAwait(false);
                response.EnsureSuccessStatusCode();
                if (response.Headers.TryGetValues(bc.엁얰(), out var values))
                {
                    // Parsing uses the current culture. ToUniversalTime shifts a Local or
                    // Unspecified value to UTC and leaves a value already marked Utc unchanged.
                    start = DateTime.Parse(values.First());
                    start = start.ToUniversalTime();
                    log.Debug("Got start time: " + start);
                }
            }
            catch (Exception e)
            {
                log.Error(bc.엁엕(), e);
            }
            return start;
        }

        public static void 얼(string user, int timeout, int inactivity)
        {
            async Task RegisterSession()
            {
                await 얽.엯().ContinueWith(async _ =>
                {
                });
            }

            // A machine id is generated only when none is set, so an existing id is kept across
            // calls.
            if (string.IsNullOrEmpty(ClientSettings.MachineId))
            {
                ClientSettings.MachineId = PasswordHelper.GenerateRandomPassword(64, false, true, true, false, false, false, false, false);
            }
            // Registration is fire-and-forget. The whitelist call logs its own exceptions, and the
            // timeout setup below does not wait for it.
            Task.Run(RegisterSession);
            엦.얼(timeout, inactivity);
        }

        /// <summary>
        /// Gets the authentication URL for a given operating system.
        /// </summary>
        /// <returns>The content.</returns>
        /// <param name="operatingSystemName">A member from the <see cref="OperatingSystemName"/> enumeration.</param>
        /// <param name="username">An optional username the user should enter, or an empty string.</param>
        /// <param name="question">An optional security question.</param>
        public static string 얼(OperatingSystemName operatingSystemName, string username = "", string question = "", Guid? input = null)
        {
            // The enum member name is lowercased for the URL; a member named Windows becomes
            // "windows".
            string os = Enum.GetName(typeof(OperatingSystemName), operatingSystemName).ToLowerInvariant();
            // Both values are URL-encoded, so a space becomes "+" and reserved characters become
            // percent escapes.
            var question_final = HttpUtility.UrlEncode(question);
            var username_final = HttpUtility.UrlEncode(username);
            // A missing input id is sent as the all-zero Guid.
            var _input = !input.HasValue ? Guid.Empty : input.Value;
            return string.Format(bc.였(), global::얼.엱.BaseUrl, os, question_final, username_final, _input);
        }
        /// <summary>
        /// Gets an authentication interface consisting of an HTML document and static files for service authentication from the server.
        /// </summary>
        /// <returns>The content.</returns>
        /// <param name="operatingSystemName">A member from the <see cref="OperatingSystemName"/> enumeration.</param>
        /// <param name="username">An optional username the user should enter, or an empty string.</param>
        /// <param name="question">An optional security question.</param>
        public static async Task<byte[]> 얢(OperatingSystemName operatingSystemName, string username = "", string question = "", Guid? input = null)
        {
            try
            {
                string url = 얼(operatingSystemName, username, question, input);
                // This uses GetAsync, so the page request carries no signature or custom headers.
                var response = await 얽.httpClient.GetAsync(url);
                response.EnsureSuccessStatusCode();
                using (var compressed = await response.Content.ReadAsStreamAsync())
                using (var memStrm = new MemoryStream())
                {
                    compressed.CopyTo(memStrm);
                    var data = memStrm.ToArray();
                    return data;
                }
            }
            catch (Exception e)
            {
                 얽.log.Error(bc.엁엑(), e);
            }
            // Null means the page could not be fetched, and the error has already been logged.
            return null;
        }
    }
}
