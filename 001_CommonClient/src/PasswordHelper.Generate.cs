using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Client
{
    public static partial class PasswordHelper
    {
        private const string Digits = "0123456789";

        /// <summary>
        /// Draws each character from the allowed classes; each class that must be contained appears
        /// at least once. A class that must be contained is allowed too.
        /// </summary>
        public static string GenerateRandomPassword(int length, bool canContainDigit, bool canContainUppercase, bool canContainLowercase, bool canContainSymbol, bool mustContainDigit, bool mustContainUppercase, bool mustContainLowercase, bool mustContainSymbol)
        {
            var classes = new[]
            {
                (Set: Digits.ToList(), Can: canContainDigit, Must: mustContainDigit),
                (Set: UpperConjunctiveSymbolsConfg.ToList(), Can: canContainUppercase, Must: mustContainUppercase),
                (Set: LowerConjunctiveSymbolsConfg.ToList(), Can: canContainLowercase, Must: mustContainLowercase),
                (Set: SymbolsConfg.ToList(), Can: canContainSymbol, Must: mustContainSymbol)
            };
            var random = new Random();
            var allowed = classes.Where(c => c.Can || c.Must).SelectMany(c => c.Set).ToList();
            var password = classes.Where(c => c.Must).Select(c => GenerateCharacterFrom(c.Set, random)).ToList();
            while (password.Count < length)
            {
                password.Add(GenerateCharacterFrom(allowed, random));
            }

            // The required characters stand first until this shuffle moves them to random places.
            for (int index = password.Count - 1; index > 0; index--)
            {
                int other = NextRandomIndex(index + 1);
                (password[index], password[other]) = (password[other], password[index]);
            }
            return new string(password.ToArray());
        }
    }
}
