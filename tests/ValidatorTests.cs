using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Common.Client;
using IniParser.Model;
using Xunit;

namespace CommonClient.Tests
{
    [Collection("Static state")]
    public class ValidatorTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("validator-").FullName;
        private readonly string variable = "VALIDATOR_TEST_" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(variable, null);
            PasswordSetting.MyPassword = null;
            Directory.Delete(folder, true);
        }

        private string Write(string name, string text, Encoding encoding)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text, encoding);
            return path;
        }

        [Fact]
        public void NestedPlaceholdersAreResolved()
        {
            Environment.SetEnvironmentVariable(variable, Write("lines.txt", "first\nsecond\n", Encoding.UTF8));
            PasswordSetting.MyPassword = "session-pw";

            bool ok = Validator.ValidateConnectionSettings($"user={{FileLine|{{Environment|{variable}}}|2}};pw={{RandomPassword}}", out string resolved, out var unresolvable);

            Assert.True(ok);
            Assert.Equal("user=second;pw=session-pw", resolved);
            Assert.Empty(unresolvable);
        }

        [Fact]
        public void IniAndFileVersionAndProviderPlaceholdersAreResolved()
        {
            string ini = Write("values.ini", "[Sec]\nkey=from-ini\n", Encoding.Unicode);
            Assembly library = typeof(Validator).Assembly;
            string version = library.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;

            Assert.True(Validator.ValidateConnectionSettings($"{{Ini|{ini}|Sec|key}};{{FileVersion|{library.Location}}};{{RandomPassword}}", out string resolved, out _, () => "given-pw"));
            Assert.Equal($"from-ini;{version};given-pw", resolved);
        }

        [Theory]
        [InlineData("{Unknown|x}")]
        [InlineData("{Environment|VALIDATOR_TEST_MISSING}")]
        [InlineData("{FileLine|FOLDER/lines.txt|5}")]
        [InlineData("{FileVersion|FOLDER/none.dll}")]
        [InlineData("{Ini|FOLDER/values.ini|Sec|nokey}")]
        [InlineData("{Ini|FOLDER/values.ini|NoSec|key}")]
        [InlineData("{Ini|FOLDER/none.ini|Sec|key}")]
        [InlineData(@"{Registry|HKEY_CURRENT_USER\Software|Value}")]
        public void UnresolvablePlaceholdersAreListedAndDropped(string template)
        {
            Write("lines.txt", "one\ntwo\n", Encoding.UTF8);
            Write("values.ini", "[Sec]\nkey=v\n", Encoding.Unicode);
            string placeholder = template.Replace("FOLDER", folder);

            bool ok = Validator.ValidateConnectionSettings($"a={placeholder};b={{RandomPassword}}", out string resolved, out var unresolvable, () => "p");

            Assert.False(ok);
            Assert.Equal("a=;b=p", resolved);
            Assert.Equal(new[] { placeholder }, unresolvable);
        }

        [Theory]
        [InlineData("[Sec]\nuser={RandomPassword}\n", true)]
        [InlineData("[Sec]\nuser={Unknown}\n", false)]
        [InlineData("[Sec]\nthis line is no key\n", false)]
        [InlineData("[Sec]\nuser=a}b\n", false)]
        public void SyntaxCheckRefusesUnresolvableOrBrokenText(string setting, bool expected)
        {
            bool ok = Validator.IsSyntaxValidatedSetting(setting, out string errmsg, () => "p");

            Assert.Equal(expected, ok);
            Assert.Equal(expected, errmsg == string.Empty);
            Assert.Equal(setting.Contains("{Unknown}"), errmsg.Contains("{Unknown}"));
        }

        [Fact]
        public void SettingsTextIsCheckedEvenWhenTheWorkingFolderIsReadOnly()
        {
            string workingFolder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory("/proc");
            try
            {
                Assert.True(Validator.IsSyntaxValidatedSetting("[Sec]\nuser=x\n", out _));
                Assert.Single(new PasswordSettingsList("[Sec]\nuser=x\n").SettingList);
            }
            finally
            {
                Directory.SetCurrentDirectory(workingFolder);
            }
        }

        [Fact]
        public void ReadSettingFileReadsUtf16AndRefusesMissingFile()
        {
            Assert.True(Validator.ReadSettingFile(Write("settings.ini", "[Sec]\nname=Ünïcode\n", Encoding.Unicode), out IniData data));
            Assert.Equal("Ünïcode", data["Sec"]["name"]);
            Assert.False(Validator.ReadSettingFile(Path.Combine(folder, "missing.ini"), out _));
        }

        [Fact]
        public void PasswordSettingsListMakesOneItemPerSectionWithResolvedValues()
        {
            Environment.SetEnvironmentVariable(variable, "alice");

            var list = new PasswordSettingsList($"[First]\nuser={{Environment|{variable}}}\npw={{RandomPassword}}\n[Second]\nbad={{Unknown}}x\n", () => "given-pw");

            var items = list.SettingList.Select(i => i.Name + ":" + string.Join(",", i.SharerInfoSectionParam.Select(p => p.Key + "=" + p.Value)));
            Assert.Equal(new[] { "First:user=alice,pw=given-pw", "Second:bad=x" }, items);
            Assert.False(File.Exists(list.TempFile));
        }
    }
}
