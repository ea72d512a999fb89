using Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Common.Client
{
    public static partial class PasswordHelper
    {
        #region Private Fields

        private static readonly string DefaultPasswordElementGeneration = Resources.ClientCommon_Password_GenMode;

        private static readonly string UpperConjunctiveSymbolsConfg = Resources.ClientCommon_SymbolConfigUpper;

        private static readonly string LowerConjunctiveSymbolsConfg = Resources.ClientCommon_SymbolConfigLower;
        internal static readonly string SymbolsConfg = Resources.ClientCommon_Symbols;

        #endregion

        #region Public Methods

        public static string GenerateRandomPassword(int length, Dictionary<PasswordElement, bool> options, Dictionary<PasswordElement, bool> currentPasswordSettings)
        {
            if (options == null || currentPasswordSettings == null)
            {
                // Without settings the default allows uppercase and lowercase letters only and
                // requires nothing.
                return GenerateRandomPassword(length, false, true, true, false, false, false, false, false);
            }
            else
            {
                return GenerateRandomPassword(length, options[PasswordElement.NumericChar], options[PasswordElement.Uppercase], options[PasswordElement.Lowercase], options[PasswordElement.SpecialChar], currentPasswordSettings[PasswordElement.NumericChar], currentPasswordSettings[PasswordElement.Uppercase], currentPasswordSettings[PasswordElement.Lowercase], currentPasswordSettings[PasswordElement.SpecialChar]);
            }
        }
        static char GenerateCharacterFrom(List<char> characterSet, Random random)
        {
            // The random argument is unused; the index comes from the cryptographic generator.
            var randomPosition = NextRandomIndex(characterSet.Count);
            var symbol = characterSet.ElementAt(randomPosition);
            return symbol;
        }

        private static int NextRandomIndex(int maxExclusive)
        {
            // A set of one or an empty set returns 0; an empty set then fails in ElementAt.
            if (maxExclusive <= 1)
                return 0;

            // Rejection sampling: values at or above the largest multiple of maxExclusive below
            // 2^32 are redrawn so the modulo is unbiased. Example: for 10, limit is 4294967290.
            ulong range = 1UL << 32;
            ulong limit = range - (range % (ulong)maxExclusive);
            var bytes = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                ulong value;
                do
                {
                    rng.GetBytes(bytes);
                    value = BitConverter.ToUInt32(bytes, 0);
                } while (value >= limit);
                return (int)(value % (ulong)maxExclusive);
            }
        }
        #endregion Public Methods
    }
}
