using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Common.Client;
using Xunit;
using 얼;

namespace CommonClient.Tests
{
    [Collection("Static state")]
    public class ServiceClientTests
    {
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Downloads path through 얽.엁 from a local server that serves `served` at the download
        // path of "files/x.bin" and 404 elsewhere; a null `served` means no server at all.
        static async Task<byte[]> Download(string path, byte[] served)
        {
            string oldBase = 엱.BaseUrl;
            엱.BaseUrl = $"http://127.0.0.1:{FreePort()}/";
            HttpListener listener = null;
            try
            {
                if (served != null)
                {
                    listener = new HttpListener();
                    listener.Prefixes.Add(엱.BaseUrl);
                    listener.Start();
                    _ = Task.Run(async () =>
                    {
                        while (true)
                        {
                            HttpListenerContext context;
                            try { context = await listener.GetContextAsync(); } catch { return; }
                            if (Uri.UnescapeDataString(context.Request.Url.AbsolutePath) == "/" + a.bc.얢엫() + "files/x.bin")
                                context.Response.OutputStream.Write(served);
                            else
                                context.Response.StatusCode = 404;
                            context.Response.Close();
                        }
                    });
                }
                return await 얽.엁(path);
            }
            finally
            {
                listener?.Close();
                엱.BaseUrl = oldBase;
            }
        }

        [Fact]
        public async Task DownloadReturnsTheServedBytes()
        {
            byte[] served = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            Assert.Equal(served, await Download("files/x.bin", served));
        }

        [Fact]
        public async Task DownloadAnswersNullOnNotFoundOrWithoutServer()
        {
            Assert.Null(await Download("files/missing.bin", new byte[] { 1 }));
            Assert.Null(await Download("files/x.bin", null));
        }

        [Fact]
        public void RegisteringSetsAMissingMachineIdKeepsAnExistingOneAndRecordsTheLimits()
        {
            string oldId = ClientSettings.MachineId;
            try
            {
                ClientSettings.MachineId = "";
                얽.얼("user", 30, 5);
                string id = ClientSettings.MachineId;
                Assert.Equal(64, id.Length);
                Assert.True(id.All(char.IsAsciiLetter), id);
                Assert.Equal((30, 5), (엦.Timeout, 엦.Inactivity));

                얽.얼("user", 60, 10);
                Assert.Equal(id, ClientSettings.MachineId);
                Assert.Equal((60, 10), (엦.Timeout, 엦.Inactivity));
            }
            finally
            {
                ClientSettings.MachineId = oldId;
            }
        }

        [Fact]
        public async Task ServerTimeFallsBackToTheLocalClockWhenTheCallFails()
        {
            DateTime before = DateTime.UtcNow;
            DateTime time = await 얽.gk();
            Assert.InRange(time, before, DateTime.UtcNow);
        }

        [Fact]
        public void LoginAndAdministrationModeWaitsFailWithoutAServer()
        {
            Assert.False(얽.얼(0));
            Assert.False(얽.얢(0));
        }

        [Fact]
        public void SigningWithoutAKeyGivesNoSignature()
        {
            string oldKey = ClientSettings.SignatureKey;
            try
            {
                ClientSettings.SignatureKey = "";
                Assert.False(얻.얼("POST", "http://127.0.0.1/api/login", out string signature, out string data, "{}"));
                Assert.Null(signature);
                Assert.Null(data);
            }
            finally
            {
                ClientSettings.SignatureKey = oldKey;
            }
        }

        [Fact]
        public void SigningWithAKeyCoversTheBody()
        {
            string oldKey = ClientSettings.SignatureKey;
            try
            {
                ClientSettings.SignatureKey = "test-key";
                string Expected(string body, string data) => Convert.ToBase64String(HMACSHA256.HashData(
                    Encoding.UTF8.GetBytes("test-key"), Encoding.UTF8.GetBytes("POST\nhttp://127.0.0.1/api/login\n" + body + "\n" + data)));

                Assert.True(얻.얼("POST", "http://127.0.0.1/api/login", out string signature, out string data, "{\"a\":1}"));
                Assert.Equal(Expected("{\"a\":1}", data), signature);
                Assert.NotEqual(Expected("{\"a\":2}", data), signature);
                Assert.Equal(DateTimeKind.Utc, DateTime.Parse(data, null, System.Globalization.DateTimeStyles.RoundtripKind).Kind);
            }
            finally
            {
                ClientSettings.SignatureKey = oldKey;
            }
        }
    }
}
