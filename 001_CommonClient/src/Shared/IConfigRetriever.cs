namespace Common.Client.Shared
{
    public interface IConfigRetriever
    {
        /// <summary>
        /// value is optional and null by default.
        /// </summary>
        void Retrieve(string serverName, ServerConfig? value = null);
    }

    /// <summary>
    /// Contains constants which are keys into a key/value store.
    /// </summary>
    internal static class ConfigSections
    {
        /// <summary>
        /// Key names only; changing a string loses access to values stored under the old key.
        /// </summary>
        internal const string Global = "Global";

        internal const string Unattended = "Unattended",
            Beta = "Beta";
    }
}
