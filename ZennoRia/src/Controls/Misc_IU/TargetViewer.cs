/*
 * Declares target anchor kinds and anchor corners, both numbered implicitly from zero.
 */
namespace ZennoRia.Controls.Misc_IU {
    public enum TargetAnchorTypes{
        SDH,
        Notch
    }
    /// <summary>
    /// Corners run TL=0, TR=1, BR=2, BL=3, and None is last at 4.
    /// </summary>
    public enum TargetAnchorCorners
    {
        TL,
        TR,
        BR,
        BL,
        None
    }

}
