/*
 * Upload instruction codes: 1 sends, 2 cancels, and 0 is unnamed.
 */
namespace Common.Client
{
    public enum UploadAction : byte
    {
        Send = 1,
        Cancel = 2
    }
}
