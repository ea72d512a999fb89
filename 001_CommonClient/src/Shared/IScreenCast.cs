/*
 * Carries one captured image with its RGB bytes, size, timestamp, cursor and mouse position, and
 * every field is settable.
 */
using Common.Client;

namespace Common.Client.Shared
{
    public interface IScreenCast<T>
    {
        T Image { get; set; }
        byte[] RGBArray { get; set; }

        int Width { get; set; }
        int Height { get; set; }
        System.DateTime Timestamp { get; set; }
        nint Cursor { get; set; }
        float MousePercentageX { get; set; }
        float MousePercentageY { get; set; }
    }
}
