using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Common.Client;
using IniParser.Model;
using Xunit;
using VideoQuality = Common.Client.VideoStream.VideoQuality;

namespace CommonClient.Tests
{
    [Collection("Static state")]
    public class ClientSettingsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), $"clientsettings-{Guid.NewGuid():N}");
        private readonly string oldDirectory = ClientSettings.AppDataDirectory;
        private readonly string oldFile = ClientSettings.SettingsFilePath;
        private readonly bool oldUse = ClientSettings.UseSettingsFile;

        public ClientSettingsTests()
        {
            ClientSettings.UseSettingsFile = true;
            ClientSettings.AppDataDirectory = folder;
            ClientSettings.SettingsFilePath = Path.Combine(folder, "settings.ini");
            ClientSettings.Load();
        }

        public void Dispose()
        {
            ClientSettings.UseSettingsFile = oldUse;
            ClientSettings.AppDataDirectory = oldDirectory;
            ClientSettings.SettingsFilePath = oldFile;
            ClientSettings.Load();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void SettingsOfEveryKindAreWrittenToTheFileAndLoadedBack()
        {
            ClientSettings.Lang = "xx-test";
            ClientSettings.AutoUpdate = false;
            ClientSettings.ExpandedMenu = true;
            ClientSettings.LastViewerWidthRatio = 0.25f;
            ClientSettings.VideoQuality = VideoQuality.Low;
            ClientSettings.SharerPassword = "sharer-Secret1";
            ClientSettings.UnattendedAccess.Password = "unattended-Secret2";
            ClientSettings.UnattendedAccess.Enable = true;

            byte[] bytes = File.ReadAllBytes(ClientSettings.SettingsFilePath);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes[..2]);
            string text = Encoding.Unicode.GetString(bytes);
            Assert.Contains("xx-test", text);
            Assert.DoesNotContain("sharer-Secret1", text);
            Assert.DoesNotContain("unattended-Secret2", text);

            ClientSettings.Load();

            Assert.Equal("xx-test", ClientSettings.Lang);
            Assert.False(ClientSettings.AutoUpdate);
            Assert.True(ClientSettings.ExpandedMenu);
            Assert.Equal(0.25f, ClientSettings.LastViewerWidthRatio);
            Assert.Equal(VideoQuality.Low, ClientSettings.VideoQuality);
            Assert.Equal("sharer-Secret1", ClientSettings.SharerPassword);
            Assert.Equal("unattended-Secret2", ClientSettings.UnattendedAccess.Password);
            Assert.True(ClientSettings.UnattendedAccess.CheckPassword("unattended-Secret2"));
        }

        [Theory]
        [InlineData("stored-pw", true, "stored-pw", true)]
        [InlineData("stored-pw", true, "wrong", false)]
        [InlineData("stored-pw", true, "", false)]
        [InlineData("stored-pw", false, "stored-pw", false)]
        [InlineData("", true, "anything", false)]
        public void CheckPasswordAcceptsOnlyTheStoredPasswordWhileEnabled(string stored, bool enable, string given, bool expected)
        {
            ClientSettings.UnattendedAccess.Password = stored;
            ClientSettings.UnattendedAccess.Enable = enable;

            Assert.Equal(expected, ClientSettings.UnattendedAccess.CheckPassword(given));
        }

        [Fact]
        public void UnparsableFileLeavesTheDefaults()
        {
            VideoQuality defaultQuality = ClientSettings.VideoQuality;
            ClientSettings.VideoQuality = VideoQuality.VeryLow;
            File.WriteAllText(ClientSettings.SettingsFilePath, "this is no ini line\r\n", Encoding.Unicode);

            ClientSettings.Load();

            Assert.Equal(defaultQuality, ClientSettings.VideoQuality);
        }

        [Fact]
        public void WithoutSettingsFileNothingIsWrittenOrRead()
        {
            ClientSettings.UseSettingsFile = false;
            ClientSettings.Lang = "in-memory";
            Assert.False(File.Exists(ClientSettings.SettingsFilePath));

            ClientSettings.Load();
            Assert.NotEqual("in-memory", ClientSettings.Lang);
        }

        [Fact]
        public void ConcurrentSavesAndLoadsNeverSeeAHalfWrittenFile()
        {
            ClientSettings.Lang = "complete";
            IniData saved = ClientSettings.GetSettingsData();
            string expected = saved.ToString();

            Parallel.For(0, 1000, i =>
            {
                if (i % 2 == 0)
                {
                    ClientSettings.SaveAction(ClientSettings.SettingsFilePath, saved);
                    return;
                }
                var read = new IniData();
                ClientSettings.LoadAction(ClientSettings.SettingsFilePath, read);
                Assert.Equal(expected, read.ToString());
            });
        }
    }
}
