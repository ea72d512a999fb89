/*
 * Declares a history lookup that takes a local-host flag, and holds the string keys for stored
 * user preferences.
 */
namespace Common.Client.Shared
{
    public interface IHistoryManager
    {
        string GetHistory(bool isLocalHost);
    }

    /// <summary>
    /// Key values for user preferences.
    /// </summary>
    internal static class SettingKeys
    {
        /// <summary>
        /// The key is the string value, not the constant name, so renaming a constant leaves the
        /// key unchanged but editing its text changes the key itself.
        /// </summary>
        internal const string Lang = "Lang",
            VideoQuality = "VideoQuality",
            AutoUpdate = "AutoUpdate",
            ExpandedMenu = "ExpandedMenu",
            MachineId = "MachineId",
            SignatureGuid = "SignatureGuid",
            SignatureKey = "SignatureKey",
            LastConnections = "LastConnections",
            Enable = "Enable",
            Password = "Password",
            StopService = "StopService";

        internal const string LastViewerWidthRatio = "LastViewerWidthRatio",
            LastViewerHeightRatio = "LastViewerHeightRatio",
            LastViewerLocationXRatio = "LastViewerLocationXRatio",
            LastViewerLocationYRatio = "LastViewerLocationYRatio",
            LastViewerMonitorName = "LastViewerMonitorName";

        /// <summary>
        /// Unlike the others, this value and the next contain spaces and differ from their constant
        /// names.
        /// </summary>
        internal const string RecordedSessions = "Recorded sessions";

        internal const string IsWakeOnLanEnabled = "Is Wakeonlan Enabled";

        internal const string SharerPassword = "SharerPassword";

        internal const string EnableP2P = "EnableP2P";

        internal const string EnableFreshdeskAutoLinking = "EnableFreshdeskAutoLinking";
    }
}
