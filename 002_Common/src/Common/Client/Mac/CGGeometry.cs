/*
 * Managed copies of Core Graphics event constants (modifier flag bits, event source state IDs and
 * event tap locations), holding the numeric values the native API expects.
 */
using Foundation;
using CoreGraphics;

namespace Common.Client.Mac
{
    public enum CGEventFlags : int
    {
        AlphaShift = 0x00010000,
        Alternate = 0x00080000,
        Command = 0x00100000,
        Control = 0x00040000,
        Help = 0x00400000,
        NonCoalesced = 0x00000100,
        NumericPad = 0x00200000,
        SecondaryFn = 0x00800000,
        Shift = 0x00020000,
    }

    public enum CGEventSourceStateID
    {
        kCGEventSourceStatePrivate = -1,
        kCGEventSourceStateCombinedSessionState = 0,
        kCGEventSourceStateHIDSystemState = 1
    };

    /// <summary>
    /// Backed by uint with implicit values 0, 1 and 2, in the same order as the native constants.
    /// </summary>
    public enum CGEventTapLocation : uint
    {
        kCGHIDEventTap,
        kCGSessionEventTap,
        kCGAnnotatedSessionEventTap
    }

 
}
#pragma warning restore 1591
