/*
 * Mouse and key input actions as implicit byte codes 0 to 28 in declaration order.
 */
namespace Common.Client.Models
{
    public enum MouseAction : byte
    {
        Unknown,
        Move,
        LeftClick,
        RightClick,
        DoubleClick,
        MiddleClick,
        WheelUp,
        WheelDown,

        LeftClickDown,
        LeftClickUp,
        RightClickDown,
        RightClickUp,
        MiddleClickDown,
        MiddleClickUp,

        KeyPress,

        /// <summary>
        /// Both down codes (15, 16) come before both up codes (17, 18), so the X buttons are not
        /// paired in order.
        /// </summary>
        XButton1ClickDown,
        XButton2ClickDown,
        XButton1ClickUp,
        XButton2ClickUp,

        CtrlLeftMouseDown,
        CtrlLeftMouseUp,
        ShiftLeftMouseDown,
        ShiftLeftMouseUp,
        CtrlWheelDown,
        CtrlWheelUp,
        ShiftWheelDown,
        ShiftWheelUp,
        CtrlShiftWheelDown,
        CtrlShiftWheelUp
    }
}
