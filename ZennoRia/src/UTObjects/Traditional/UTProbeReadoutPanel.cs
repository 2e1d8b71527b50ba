using ZennoRia.UTObjects.Base;

namespace ZennoRia.UTObjects.Traditional
{
    /// <summary>
    /// The compact probe-list panel of a conventional UT probe; its pop-over is the common probe
    /// properties popup.
    /// </summary>
    public class UTProbeReadoutPanel : ProbeReadoutPanel
    {
        public UTProbeReadoutPanel()
        {
            Glyph = Properties.Resources.ProbeTypeUT;
        }

        protected override void LoadContents()
        {
            ProbePropertiesPopup popover = new ProbePropertiesPopup();
            // The probe is assigned before Content, whose setter loads the probe into the popup.
            popover.Probe = Probe;
            Content = popover;
        }
    }
}
