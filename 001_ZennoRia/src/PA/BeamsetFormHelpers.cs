using System.Windows.Forms;
using MiraRa;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.PA
{
    public static class BeamsetFormHelpers
    {
        /// <summary>
        /// The beam set is updated and the slider is reconfigured in the same call.
        /// </summary>
        public static void CropTypeChangesHelper(PABeamset _beamset, SpinSlider valCrop)
        {
            // The slider value is written into the beam set before the slider is relabelled or
            // given a new maximum, so the stored figure is whatever the slider held under its
            // previous settings. Crop types with no case here change neither the beam set nor the
            // slider.
            switch (_beamset.BeamCropType)
            {
                // This case and the signal case never assign Key, so the slider keeps the
                // reference point left by the previous crop type.
                case BeamCropTypes.Skips:                    
                    // The cast truncates toward zero, so a slider value of 2.9 stores 2 skips.
                    _beamset.NumSkips = (int)valCrop.Value;
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1990 Skips"));
                    valCrop.UnitMode = UnitModes.Integer;
                    valCrop.Max = 10f;
                    break;
                case BeamCropTypes.Distance:                    
                    _beamset.BeamCropDistance = valCrop.Value;
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1991 Distance"));
                    valCrop.UnitMode = UnitModes.LengthInSteelMM;
                    valCrop.Max = 300f;
                    valCrop.Key = "Transducer";
                    break;
                // This case shares its label, units and 300 maximum with Distance; only the Key
                // differs, "Wedge" instead of "Transducer".
                case BeamCropTypes.DistanceFromWedge:                    
                    _beamset.BeamCropDistance = valCrop.Value;
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1991 Distance"));
                    valCrop.UnitMode = UnitModes.LengthInSteelMM;
                    valCrop.Max = 300f;
                    valCrop.Key = "Wedge";
                    break;
                // This writes to BeamCropDistance like the distance cases, but the label reads
                // Depth and the Key is "Wedge - Depth".
                case BeamCropTypes.DepthDistanceFromWedge:                    
                    _beamset.BeamCropDistance = valCrop.Value;
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$2303 Depth"));
                    valCrop.UnitMode = UnitModes.LengthInSteelMM;
                    valCrop.Max = 300f;
                    valCrop.Key = "Wedge - Depth";
                    break;
                case BeamCropTypes.Time:                    
                    _beamset.BeamCropTime = valCrop.Value;
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1992 Time"));
                    valCrop.UnitMode = UnitModes.TimeMS;
                    valCrop.Max = 100f;
                    valCrop.Key = "Transducer";
                    break;
                // Only the Key separates this from the plain Time case.
                case BeamCropTypes.TimeFromWedge:                    
                    _beamset.BeamCropTime = valCrop.Value;
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1992 Time"));
                    valCrop.UnitMode = UnitModes.TimeMS;
                    valCrop.Max = 100f;
                    valCrop.Key = "Wedge";
                    break;
                case BeamCropTypes.Signal:                    
                    _beamset.BeamCropSignal = valCrop.Value;
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1993 Signal"));
                    valCrop.UnitMode = UnitModes.AmplitudeDigitizerCounts;
                    valCrop.Max = 100f;
                    break;
            }
        }
    }
}
