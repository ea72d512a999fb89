/*
 * Names remote commands by explicit byte code, in groups with unused numbers left between them.
 */
namespace Common.Client
{
    public enum CommandName : byte
    {
        TaskManager = 1,
        AltTab = 2,
        CtrlAltDel = 3,
        Win = 4,
        CtrlWin = 5,
        /// <summary>
        /// Codes 6 and 7 are unassigned, so BlockInput starts at 8.
        /// </summary>
        BlockInput = 8,
        UnblockInput = 9,

        Services = 14,
        ControlPanel = 15,
        SystemConf = 16,
        Registry = 17,

        Command = 18,
        PowerShell = 19,

        Reboot = 20,

        Terminal = 101,

        Back = 201,
        Home = 202,
        Recents = 203
    }
}
