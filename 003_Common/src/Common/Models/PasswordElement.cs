/*
 * Byte-backed enum of four character classes, valued 0 through 3 in declaration order.
 */
namespace Common.Models
{
    public enum PasswordElement : byte
    {
        Lowercase,
        Uppercase,
        NumericChar,
        SpecialChar
    }
}
