/*
 * Decides whether a beamset type may be added to a probe: every type passes unless the probe's
 * DualModeWedge flag is set, and then only four types pass while the rest fail and can show a
 * localized message box.
 */
using ZennoRia.PA;
using SYTAREX.UI.Services;
using System.Windows.Forms;

namespace ZennoRia.UTObjects.PhasedArray.Beamsets
{
    public static class PABeamset3DAllowed
    {
        public static bool AllowAddBeamset(PAProbe probe, string beamsetType, bool showMessage = true)
        {
            // Parsing is case-sensitive, and a name that fails to parse returns false without
            // showing any message.
            if (System.Enum.TryParse<BeamsetTypes>(beamsetType, out var type))
                return AllowAddBeamset(probe, type, showMessage);
            return false;
        }

        public static bool AllowAddBeamset(PAProbe probe, BeamsetTypes beamsetType, bool showMessage = true)
        {
            // A null probe allows every type.
            if (probe == null || !probe.DualModeWedge)
                return true;

            switch (beamsetType)
            {
                case BeamsetTypes.Single:
                case BeamsetTypes.Linear:
                case BeamsetTypes.Sectorial:
                case BeamsetTypes.Spread:
                    return true;
                default:
                    if (showMessage)
                        MessageBox.Show(StaticLocalization.GetLocalizedString("$2301 This beamset is not supported on the current probe."));
                    return false;
            }
        }
    }
}
