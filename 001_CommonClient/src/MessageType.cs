/*
 * Assigns each message kind a byte code, grouped by feature into numbered bands: connection and
 * chat up to 11, shared control and clipboard 12 to 42, unattended 64 to 71, typing 81,
 * peer-to-peer 100 to 104, and capture, helper, clipboard, touch and resolution messages from 150
 * up.
 */
namespace Common.Client
{
    /// <summary>
    /// No member is 0, so default(MessageType) matches no message; codes are explicit, so
    /// renumbering one changes its meaning wherever the number is stored or read.
    /// </summary>
    public enum MessageType : byte
    {
        // Connect
        SharerConnection = 1,
        ScreenFrame = 3,
        ScreenFrameRequest = 4,
        UploadCommand = 6,
        UploadFile = 7,
        Chat = 8,
        ChangeUsername = 9,
        CannotConnect = 10,

        // Chat
        GetRoomUsernames = 11,

        // Shared Control
        SharerInfo = 12,
        SharerMouse = 13,
        MouseInput = 15,
        KeyboardInput = 16,
        SharerHasLeft = 17,
        SharerSessionSwitch = 18,
        ChangeMonitor = 19,
        NoViewerLeft = 20,
        SendCommand = 21,
        CannotCaptureSession = 22,
        ViewerConnection = 23,
        LicenseIsTrial = 24,
        VideoQuality = 25,
        ValidatePassword = 26,
        RerunAsAdmin = 27,
        PeerInfo = 28,
        PeerUpdateStatus = 29,
        SwitchToDirectConnection = 30,
        Fragment = 31,

        // Security
        Encrypted = 32,

        ForceNextKeyFrameMessage = 33,
        StartSystemHelper = 34,
        TranslatedChat = 35,
        ChatTranslationStatusChanged = 36,
        ViewerCustomizationId = 37,
        CustomizationInfo = 38,
        ClipboardFragment = 39,
        UpdateClipboard = 40,
        AskForClipboard = 41,
        CancelClipboardRequest = 42,

        // Unattended
        UnattendedCloseSharer = 64,
        UnattendedInitialization = 65,
        UnattendedKeepAlive = 66,
        UnattendedIncomingSession = 67,
        UnattendedCommandEvent = 68,
        MemoryDump = 69,
        MemoryDumpResponse = 70,
        RelayIsUpdating = 71,

        // Typing notification
        ChatTyping = 81,

        // P2P
        P2PAck = 100,
        P2PKeepAlive = 101,
        P2PHolePunch = 102,
        P2PWillDisconnect = 103,
        P2PFragmentRequest = 104,

        /// <summary>
        /// Codes 2, 5, 14, 43 to 63, 72 to 80, 82 to 99 and 105 to 149 are unassigned, and any new
        /// code must stay at or below 255 to fit the byte base.
        /// </summary>
        ChangeCaptureState = 150,

        CaptureInitializationMessage = 151,

        SystemHelperAuthentication = 152,

        SystemHelperConnectedState = 153,

        // Short text clipboard
        ShortTextClipboard = 154,

        // Touch
        TouchInput = 155,

        // Disable Clipboard
        DisableClipboard = 156,

        MonitorResolution = 157
    }
}
