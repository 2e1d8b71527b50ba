/*
 * Maps the crop type chosen in a beam set onto a single SpinSlider, so one control can edit
 * whichever crop figure applies. The one method reads BeamCropType, then sets the slider's
 * caption, unit mode and maximum, and for most types its Key, before loading the matching stored
 * figure. Because one slider is reused across types, any setting a case does not write stays as an
 * earlier call left it.
 */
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
        /// The slider is reconfigured and loaded from the beam set in the same call.
        /// </summary>
        public static void CropTypeChangesHelper(PABeamset _beamset, SpinSlider valCrop)
        {
            // The slider is relabelled and given new units and a new maximum, then loaded with the
            // figure stored in the beam set for the new crop type. Crop types with no case here
            // change neither the beam set nor the
            // slider.
            switch (_beamset.BeamCropType)
            {
                case BeamCropTypes.Skips:                    
                    // The stored skip count is shown as a whole number.
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1990 Skips"));
                    valCrop.UnitMode = UnitModes.Integer;
                    // No Key is written in this case, so Key keeps whatever a previous crop type
                    // set, such as "Wedge".
                    valCrop.Max = 10f;
                    valCrop.Value = _beamset.NumSkips;
                    break;
                case BeamCropTypes.Distance:                    
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1991 Distance"));
                    valCrop.UnitMode = UnitModes.LengthInSteelMM;
                    // Max is assigned before Value in every case. For example, switching from Time
                    // (maximum 100) to Distance with 250 stored gives the slider its 300 maximum
                    // before 250 is loaded.
                    valCrop.Max = 300f;
                    // Distance and DistanceFromWedge both read BeamCropDistance. Only the Key,
                    // "Transducer" or "Wedge", separates them on the slider.
                    valCrop.Key = "Transducer";
                    valCrop.Value = _beamset.BeamCropDistance;
                    break;
                case BeamCropTypes.DistanceFromWedge:                    
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1991 Distance"));
                    valCrop.UnitMode = UnitModes.LengthInSteelMM;
                    valCrop.Max = 300f;
                    valCrop.Key = "Wedge";
                    valCrop.Value = _beamset.BeamCropDistance;
                    break;
                case BeamCropTypes.DepthDistanceFromWedge:                    
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$2303 Depth"));
                    valCrop.UnitMode = UnitModes.LengthInSteelMM;
                    valCrop.Max = 300f;
                    // Depth also reads BeamCropDistance, so all three length-based types show one
                    // stored number under a different caption or Key.
                    valCrop.Key = "Wedge - Depth";
                    valCrop.Value = _beamset.BeamCropDistance;
                    break;
                case BeamCropTypes.Time:                    
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1992 Time"));
                    valCrop.UnitMode = UnitModes.TimeMS;
                    valCrop.Max = 100f;
                    valCrop.Key = "Transducer";
                    // Both time cases read BeamCropTime and share the TimeMS units and the maximum
                    // of 100. Only the Key differs between them.
                    valCrop.Value = _beamset.BeamCropTime;
                    break;
                case BeamCropTypes.TimeFromWedge:                    
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1992 Time"));
                    valCrop.UnitMode = UnitModes.TimeMS;
                    valCrop.Max = 100f;
                    valCrop.Key = "Wedge";
                    valCrop.Value = _beamset.BeamCropTime;
                    break;
                case BeamCropTypes.Signal:                    
                    valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1993 Signal"));
                    valCrop.UnitMode = UnitModes.AmplitudeDigitizerCounts;
                    valCrop.Max = 100f;
                    // Signal uses digitizer-count units and, like Skips, leaves Key as it was.
                    valCrop.Value = _beamset.BeamCropSignal;
                    break;
            }
        }
    }
}
