namespace Common.Client.Shared
{
    /// <summary>
    /// The result is a string, not a key code.
    /// </summary>
    public interface IKeyboardMatcher
    {
        /// <summary>
        /// Makes keyboard matching between windows and the OS our program is running.
        /// </summary>
        string MatchKey(WindowsKeys windowsKey);
    }
}
