/*
 * Platforms for key codes; Mac is 0 and so the default.
 */
namespace Common.Client.Helpers
{
    public enum KeyCodeEnvironment
    {
        Mac,
        Windows,
        Linux,
        Android
    }
}
