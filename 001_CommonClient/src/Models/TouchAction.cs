/*
 * Touch gestures as implicit byte codes, from Unknown at 0 through Scroll at 8.
 */
namespace Common.Client.Models
{
    public enum TouchAction : byte
    {
        Unknown,
        Move,
        Down,
        Up,
        Pointer2Down,
        Pointer2Up,
        Pointer3Down,
        Pointer3Up,
        Scroll
    }
}
