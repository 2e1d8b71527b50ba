using ZennoRia.UTObjects.Base;

namespace ZennoRia.UTObjects.Traditional
{
    /// <summary>
    /// The full probe-list panel of a conventional UT probe: the common edit panel under the UT
    /// glyph.
    /// </summary>
    public class UTProbeEditPanel : ProbeEditPanel
    {
        public UTProbeEditPanel()
        {
            Glyph = Properties.Resources.ProbeTypeUT;
        }
    }
}
