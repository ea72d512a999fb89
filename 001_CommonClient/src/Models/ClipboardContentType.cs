/*
 * Clipboard payload kinds as bytes 0 to 3, with Text as the default.
 */
namespace Common.Client.Models
{
    public enum ClipboardContentType : byte
    {
        Text,
        Audio,
        Image,
        FileDropList
    }
}
