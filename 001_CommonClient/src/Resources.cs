namespace Common.Client
{
    /// <summary>
    /// Plain strings of the library: logger names, log and error texts, the session link schemes and
    /// role names, the password character sets and the upload notice resource keys.
    /// </summary>
    internal static class Resources
    {
        internal const string Space = " ";

        internal const string AdaptVideoQualityLoggerInstance = "AdaptVideoQuality";

        internal const string ConnectionInfoClassLogger = "ConnectionInfo";
        internal const string ConnectionInfoDefaultRelayHostname = "localhost";
        internal const string ConnectionInfoNewSessionProtocolHeader = "remotesupport://";
        internal const string ConnectionInfoMsRdProtocolHeader = "ms-rd:";
        internal const string ConnectionRoleSharer = "sharer";
        internal const string ConnectionRoleViewer = "viewer";
        internal const string ConnectionRoleUnattendedSharer = "unattendedsharer";
        internal const string ConnectionRoleCommandSender = "commandsender";
        internal const string ConnectionInfoException_01 = "The display name must not be empty.";
        internal const string ConnectionInfoException_02 = "The room id must not be empty.";
        internal const string ConnectionInfoException_03 = "The relay hostname must not be empty.";
        internal const string ConnectionInfoLogger_0 = "Room id: ";
        internal const string ConnectionInfoLogger_00 = "The session link could not be parsed.";
        internal const string ConnectionInfoLogger_01 = "Relay hostname: ";
        internal const string ConnectionInfoLogger_02 = "Role: ";
        internal const string ConnectionInfoLogger_03 = "The room id of the session link is empty.";
        internal const string ConnectionInfoLogger_04 = "The role of the session link is empty.";
        internal const string ConnectionInfoLogger_05 = "The relay host of the session link is empty.";
        internal const string ConnectionInfoLogger_06 = "Wrong number of session link parts: ";
        internal const string ConnectionInfoLogger_07 = "Session link: ";
        internal const string ConnectionInfoLogger_08 = "A remote desktop link is not a session link.";
        internal const string ConnectionInfoLogger_09 = "No arguments were given.";
        internal const string ConnectionInfoLogger_10 = "Arguments: ";
        internal const string ConnectionInfoLogger_11 = "Relay hostname set to ";
        internal const string ConnectionInfoLogger_12 = "Room id set to ";
        internal const string ConnectionInfoLogger_13 = "Display name set to ";
        internal const string ConnectionInfoLogger_14 = "Role set to ";
        internal const string ConnectionInfoLogger_15 = "Port set to ";
        internal const string ConnectionInfoLogger_16 = "User id set to ";

        internal const string ClientCommon_Password_GenMode = "RandomPassword";
        internal const string ClientCommon_SymbolConfigUpper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        internal const string ClientCommon_SymbolConfigLower = "abcdefghijklmnopqrstuvwxyz";
        internal const string ClientCommon_Symbols = "!@#$%^&*()-_+?.,:~";

        internal const string ClientCommon_Validator_Instance = "Validator";
        internal const string ClientCommon_Validator_Exception = "The connection settings could not be resolved.";
        internal const string ClientCommon_Validator_ConnectionSettingError = "These placeholders of the connection settings cannot be resolved:";
        internal const string ClientCommon_Validator_Invalidsetting = "The connection settings are not valid INI text.";
        internal const string ClientCommon_Validator_File = "The file ";
        internal const string ClientCommon_Validator_DoesnotExist = " does not exist.";
        internal const string ClientCommon_Validator_Parse = "Could not parse ";
        internal const string ClientCommon_Validator_undocode = " as UTF-16.";
        internal const string ClientCommon_Validator_as_utfl8 = " as UTF-8.";

        internal const string PasswordSettingsListLoggerInstant = "PasswordSettingsList";
        internal const string PasswordSettingItemLoggerInstance = "PasswordSettingItem";
        internal const string PasswordSettingsListException_00 = "The password settings could not be read.";

        internal const string UploadInfoResourceSet = "Common.Client.UploadInfo";
        internal const string UploadInfoTitle = "UploadTitle";
        internal const string UploadInfoStarted = "UploadStarted";
        internal const string UploadInfoCancelled = "UploadCancelled";
        internal const string UploadInfoCompleted = "UploadCompleted";
        internal const string UploadInfoError1 = "The file to upload does not exist: ";
        internal const string UploadInfoException11 = "The upload of {0} failed: {1}";
        internal const string UploadInfoLogger = "The file ";
        internal const string UploadInfoLogger_07 = " makes the upload larger than ";
        internal const string UploadInfoLogger_08 = " is too large by ";
        internal const string UploadInfoLogger_09 = ".";
    }
}
