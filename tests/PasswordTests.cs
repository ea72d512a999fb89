using System;
using System.Collections.Generic;
using System.Linq;
using Common.Client;
using Common.Models;
using Xunit;

namespace CommonClient.Tests
{
    [Collection("Static state")]
    public class PasswordTests : IDisposable
    {
        private static readonly string[] Classes = { "0123456789", "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz", PasswordHelper.SymbolsConfg };

        public PasswordTests() => PasswordSetting.MyPassword = null;

        public void Dispose()
        {
            PasswordSetting.PasswordCanContain = null;
            PasswordSetting.PasswordMustContainAtLeast = null;
            PasswordSetting.PasswordLength = 8;
            PasswordSetting.MyPassword = null;
        }

        private static bool Has(string password, int cls) => password.Any(Classes[cls].Contains);

        // Flags per class in the order digit, uppercase, lowercase, symbol.
        [Theory]
        [InlineData(true, true, true, true, false, false, false, false)]
        [InlineData(true, false, false, true, false, false, false, false)]
        [InlineData(false, false, true, false, false, false, false, true)]
        [InlineData(false, false, false, false, true, true, true, true)]
        [InlineData(true, true, true, true, true, false, false, true)]
        public void EveryCanAndMustFlagIsHonoured(bool can0, bool can1, bool can2, bool can3, bool must0, bool must1, bool must2, bool must3)
        {
            bool[] can = { can0, can1, can2, can3 }, must = { must0, must1, must2, must3 };
            var passwords = Enumerable.Range(0, 50).Select(_ => PasswordHelper.GenerateRandomPassword(16, can0, can1, can2, can3, must0, must1, must2, must3)).ToList();

            Assert.All(passwords, p => Assert.Equal(16, p.Length));
            for (int cls = 0; cls < 4; cls++)
            {
                Assert.All(passwords, p => Assert.True(!must[cls] || Has(p, cls), $"class {cls} required: {p}"));
                // Every allowed class turns up somewhere in 50 passwords; no other class ever does.
                Assert.Equal(can[cls] || must[cls], passwords.Any(p => Has(p, cls)));
            }
        }

        [Fact]
        public void RequiredCharactersAreNotAlwaysAtTheStart()
        {
            var firstIsDigit = Enumerable.Range(0, 100).Select(_ => char.IsDigit(PasswordHelper.GenerateRandomPassword(10, false, false, true, false, true, false, false, false)[0]));

            Assert.Contains(false, firstIsDigit);
        }

        [Fact]
        public void DictionaryOverloadMapsEachElementToItsClass()
        {
            var passwords = Enumerable.Range(0, 20).Select(_ => PasswordHelper.GenerateRandomPassword(10, Flags(false, false, true, false), Flags(true, false, false, true)));

            Assert.All(passwords, p => Assert.True(p.Length == 10 && Has(p, 0) && !Has(p, 1) && Has(p, 3), p));
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void MissingRulesGiveLettersOnly(bool haveCan, bool haveMust)
        {
            var all = Flags(true, true, true, true);
            string password = PasswordHelper.GenerateRandomPassword(40, haveCan ? all : null, haveMust ? all : null);

            Assert.Equal(40, password.Length);
            Assert.All(password, c => Assert.True(char.IsAsciiLetter(c), password));
        }

        [Fact]
        public void MyPasswordIsMadeOnceAndAnewAfterClearing()
        {
            PasswordSetting.PasswordLength = 30;

            string first = PasswordSetting.MyPassword;
            Assert.Equal(30, first.Length);
            Assert.Same(first, PasswordSetting.MyPassword);

            PasswordSetting.MyPassword = string.Empty;
            Assert.NotEqual(first, PasswordSetting.MyPassword);
        }

        [Fact]
        public void MyPasswordFollowsTheRulesOnlyWhenBothAreSet()
        {
            PasswordSetting.PasswordCanContain = Flags(true, false, false, false);
            PasswordSetting.PasswordMustContainAtLeast = Flags(false, false, false, false);
            Assert.All(PasswordSetting.MyPassword, c => Assert.True(char.IsAsciiDigit(c)));

            PasswordSetting.PasswordMustContainAtLeast = null;
            PasswordSetting.MyPassword = null;
            Assert.All(PasswordSetting.MyPassword, c => Assert.True(char.IsAsciiLetter(c)));
        }

        private static Dictionary<PasswordElement, bool> Flags(bool numeric, bool upper, bool lower, bool special) =>
            new() { [PasswordElement.NumericChar] = numeric, [PasswordElement.Uppercase] = upper, [PasswordElement.Lowercase] = lower, [PasswordElement.SpecialChar] = special };
    }
}
