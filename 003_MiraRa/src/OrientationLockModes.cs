namespace MiraRa
{
    public enum OrientationLockModes
    {
        None,
        Vertical
    }
}
