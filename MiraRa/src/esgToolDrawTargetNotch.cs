namespace MiraRa
{
    /// <summary>
    /// Tool that places a notch target the way the flat-bottom hole tool places its hole: by two
    /// clicks or typed start, distance and angle.
    /// </summary>
    class esgToolDrawTargetNotch : esgToolDrawTargetFlatHole
    {
        protected override esgTargetLine NewTarget()
        {
            return new esgTargetNotch();
        }
    }
}
