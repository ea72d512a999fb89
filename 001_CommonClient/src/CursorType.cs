/*
 * Maps cursor shapes to byte codes that run without gaps from 0 to 27.
 */
namespace Common.Client
{
    /// <summary>
    /// Default is 0, so an unset or zero-initialised CursorType reads as Default, and any value
    /// above 27 has no name.
    /// </summary>
    public enum CursorType : byte
    {
        Default = 0,
        AppStarting = 1,
        Cross = 2,
        IBeam = 3,
        No = 4,
        SizeAll = 5,
        SizeNESW = 6,
        SizeNS = 7,
        SizeNWSE = 8,
        SizeWE = 9,
        UpArrow = 10,
        WaitCursor = 11,
        Help = 12,
        HSplit = 13,
        VSplit = 14,
        NoMove2D = 15,
        NoMoveHoriz = 16,
        NoMoveVert = 17,
        PanEast = 18,
        PanNE = 19,
        PanNorth = 20,
        PanNW = 21,
        PanSE = 22,
        PanSouth = 23,
        PanSW = 24,
        PanWest = 25,
        Hand = 26,
        Arrow = 27
    }
}
