/*
 * Keeps the A-scan form and its current data in step in both directions. Control handlers turn a
 * user edit into a transform over an immutable settings record, and NewRender applies such
 * transforms to whichever NDT or UT values CurrData holds, passes the result through an optional
 * processing hook, stores it with SetAScanData and then asks the controller to render. ModelToUI
 * goes the other way: it reads the settings out of either variant to enable, show, check and fill
 * the controls, then hands the same settings to the chart. Every step assigns the result of a With
 * call back rather than changing a record in place.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ZennoRia;
using TelmeTra;
using MiraRa;
using MathUtils;

using MoreLinq;
using ZennoRia.Modules.AScan;
using OneOf;

namespace ZennoRia.AScan
{
    public partial class frmAScan : Form
    {


        /// <summary>
        /// Each argument is optional and a null update leaves that part untouched, so a caller can
        /// change only settings, only values, or just pass recompute options. updateSettings
        /// applies to both variants, but only the values update that matches the active variant
        /// runs: updateNDTValues is ignored when CurrData holds UT values, and the reverse.
        /// </summary>
        private void NewRender(
        Func<AScanChartSettings, AScanChartSettings>? updateSettings = null,
        Func<NDTDataValues, NDTDataValues>? updateNDTValues = null,
        Func<UTAscanValues, UTAscanValues>? updateUTValues = null,
        RecomputeOptions? recomputeSimulation = null,
        RecomputeOptions? recomputeLocalAscan = null)
        {
            // A null recompute option is replaced by the type's default, so the .Value reads below
            // never see null.
            recomputeSimulation ??= default(RecomputeOptions);
            recomputeLocalAscan ??= default(RecomputeOptions);

            CurrData.Switch(ndt =>
            {

                var p = ndt;

                if (updateSettings is not null)
                    p = p.With(AScanSettings: updateSettings?.Invoke(p.AScanSettings));

                if (updateNDTValues is not null)
                    p = updateNDTValues(p);

                // Runs after both updates, so UIGain always ends equal to the visualizer gain and
                // overrides any UIGain set by updateNDTValues.
                p = p.With(UIGain: p.AScanSettings.VisualizerProperties.Gain);

                // With no ProcessValuesChangedNDT set, the null-conditional gives null and the
                // locally updated p is stored; otherwise the hook's returned values are stored
                // instead.
                var val = ProcessValuesChangedNDT?.Invoke((p, recomputeSimulation!.Value)) ?? p;
                SetAScanData(val, recomputeLocalAscan!.Value);
            }, ut =>
            {
                var p = ut;

                if (updateSettings is not null)
                    p = p.With(AScanSettings: updateSettings?.Invoke(p.AScanSettings));

                if (updateUTValues is not null)
                    p = updateUTValues(p);


                // Same ordering as the NDT branch: the visualizer gain wins over any UIGain set by
                // updateUTValues.
                p = p.With(UIGain: p.AScanSettings.VisualizerProperties.Gain);

                var val = ProcessValuesChangedUT?.Invoke((p, recomputeSimulation!.Value)) ?? p;
                SetAScanData(val, recomputeLocalAscan!.Value);

            });
            // Requested once, after SetAScanData, whichever variant was active.
            Controller.RequestRender();



        }
        void ModelToUI(OneOf<NDTDataValues, UTAscanValues> data)
        {
            var settings = data.Match(ndt => ndt.AScanSettings, ut => ut.AScanSettings);
            var isDistanceMode = settings.VisualizerProperties.AScanTimeDistanceMode == AScanTimeDistanceModes.Distance;

            // A display mode outside the five listed throws NotImplementedException here and in
            // the next two switches, so a new AScanDisplayModes member needs a case in all three.
            // In every current mode both velocity buttons end disabled.
            switch (settings.AScanBuild.AScanDisplayMode)
            {
                case AScanDisplayModes.Pulse:
                case AScanDisplayModes.Build:
                case AScanDisplayModes.AttenuationCurve:
                case AScanDisplayModes.InitialPulse:

                    cmdShearVelocity.Enabled = false; cmdCompressionVelocity.Enabled = false;
                    break;
                case AScanDisplayModes.Combined:

                    cmdShearVelocity.Enabled = false; cmdCompressionVelocity.Enabled = false;
                    break;
                default: throw new NotImplementedException();
            }


            // chkLockZeroOffset.Enabled set here is read again further down to decide whether
            // spinZeroOffset stays enabled, so this switch must run first.
            switch (settings.AScanBuild.AScanDisplayMode)
            {
                case AScanDisplayModes.InitialPulse:
                case AScanDisplayModes.AttenuationCurve:

                    spinZeroOffset.Enabled = false; chkLockZeroOffset.Enabled = false;
                    break;
                case AScanDisplayModes.Pulse:
                case AScanDisplayModes.Build:
                case AScanDisplayModes.Combined:

                    spinZeroOffset.Enabled = true; chkLockZeroOffset.Enabled = true;
                    break;
                default: throw new NotImplementedException();
            }

            // Pulse maps to the shear menu item and Build to the compression item, the same pairs
            // the display-mode click handlers below write.
            switch (settings.AScanBuild.AScanDisplayMode)
            {
                case AScanDisplayModes.Pulse:
                    SetDisplayMode(mnuDisplayModeShear, new EventArgs()); break;
                case AScanDisplayModes.Build:
                    SetDisplayMode(mnuDisplayModeCompession, new EventArgs()); break;
                case AScanDisplayModes.InitialPulse:
                    SetDisplayMode(mnuDisplayModeInitialPulse, new EventArgs()); break;
                case AScanDisplayModes.AttenuationCurve:
                    SetDisplayMode(mnuDisplayModeAttenuationCurve, new EventArgs()); break;
                case AScanDisplayModes.Combined:
                    SetDisplayMode(mnuDisplayModeCombined, new EventArgs()); break;
                default: throw new NotImplementedException();
            }


            // Distance mode hides the time base and shows the range in millimetres or inches by
            // the preferred unit; time mode shows the time base and hides the millimetre range.
            if(settings.VisualizerProperties.AScanTimeDistanceMode == AScanTimeDistanceModes.Distance)
            {
                SetTimeAxisMode(mnuTimeAxisDistance, new EventArgs());

                spinTimeBase.Visible = false;

                if (Controller.Options.PreferedUnits() == ValueScaleUnit.IN)
                {
                    spinRange.Visible = false;
                    spinRangeInches.Visible = true;
                }
                else
                {
                    spinRange.Visible = true;
                    spinRangeInches.Visible = false;
                }
            }
            else
            {
                SetTimeAxisMode(mnuTimeAxisTime, new EventArgs());
                spinTimeBase.Visible = true;
                spinRange.Visible = false;
            }


            // If neither grid flag is set, SetGridMode is not called and the grid menu keeps its
            // previous selection.
            if (settings.VisualizerProperties.ShowGridX && settings.VisualizerProperties.ShowGridY)
                SetGridMode(mnuShowGridBoth, new EventArgs());
            else if (settings.VisualizerProperties.ShowGridX)
                SetGridMode(mnuShowGridX, new EventArgs());
            else if (settings.VisualizerProperties.ShowGridY)
                SetGridMode(mnuShowGridY, new EventArgs());

            // Any velocity choice other than Shear or Compression unchecks both buttons.
            if (settings.AScanBuild.VelocityChoice == SoundModes.Shear)
            {
                cmdShearVelocity.Checked = true;
                cmdCompressionVelocity.Checked = false;
            }
            else if (settings.AScanBuild.VelocityChoice == SoundModes.Compression)
            {
                cmdShearVelocity.Checked = false;
                cmdCompressionVelocity.Checked = true;
            }
            else
            {
                cmdShearVelocity.Checked = false; cmdCompressionVelocity.Checked = false;
            }


            lblIndependentDescription.Visible = false;
            // Enabled only when the offset is not locked and the display-mode switch enabled the
            // lock box; the value is written only when enabled, so a locked or disabled spinner
            // keeps the value it last showed.
            spinZeroOffset.Enabled = !settings.LockZeroOffset && chkLockZeroOffset.Enabled;
            if (spinZeroOffset.Enabled)
                spinZeroOffset.Value = (float)settings.VisualizerProperties.ZeroOffset_ns;

            spinRange.Value = spinTimeBase.Value * (float)settings.VisualizerProperties.Velocity_mm_per_us * 0.5f;

            // The nanosecond timebase is shown in microseconds, for example 20000 ns gives 20.
            spinTimeBase.Value = ((float)settings.AScanBuild.TwoWayTimebaseMax_ns) / 1000.0f;
            // Range is the one-way depth: ns divided by 1000 gives microseconds, times mm per
            // microsecond gives the two-way path, halved. For 20000 ns at 5.9 mm/us: 20 × 5.9 / 2
            // = 59 mm.
            spinRange.Value = (float)(settings.AScanBuild.TwoWayTimebaseMax_ns * settings.VisualizerProperties.Velocity_mm_per_us / 2000.0);
            // Converts millimetres to inches, so 59 mm shows as about 2.32.
            spinRangeInches.Value = (float)spinRange.Value / 25.4f;


            valBeamNumber.Value = (float)settings.AScanBuild.BeamNumber;


            spinGain.Value = settings.VisualizerProperties.Gain;
            chkLockZeroOffset.Checked = settings.LockZeroOffset;

            spinSpreadDensity.Value = settings.AScanBuild.NumSimulationBeams;

            spinPulseWidth.Value = (float)settings.PulseProprties.PulseWidth;

            chkApplyGate.Checked = settings.UseGate;
            chkAutoRegenerate.Checked = settings.AutoRefresh;

            chkMaterialAttenuation.Checked = settings.AScanBuild.UseMaterialAttenuation;
            chkApplyDirectivity.Checked = settings.AScanBuild.UseDirectivity;
            chkApplyTRCoefficients.Checked = settings.AScanBuild.UseTRCoefficients;
            // Shows the attenuation per metre instead of per millimetre, so 0.002 dB/mm appears as
            // 2.
            valAttenuation.Value = (float)(settings.AScanBuild.MaterialAttenuation_db_per_mm * 1000);

            parallelBeamPicker.CurrValue = settings.AScanBuild.UseParallelBeams;


            // For NDT data the S-scan button follows ShowOnCAD, and regenerate controls are usable
            // only when the data is simulated; for UT data the S-scan button is hidden and
            // regeneration is always enabled.
            data.Switch
                (ndt =>
                {
                    cmdSScan.Checked = ndt.ShowOnCAD;
                    cmdRegenerate.Enabled = ndt.IsSimulated;
                    chkAutoRegenerate.Enabled = ndt.IsSimulated;
                },
                ut =>
                {
                    cmdSScan.Visible = false;
                    cmdRegenerate.Enabled = true;
                    chkAutoRegenerate.Enabled = true;
                });




            // The chart gets the settings only after every control has been filled.
            chart.SetProperties(settings);
        }

        private void mnuChartFitSignal_Click(object sender, EventArgs e)
        {
            chart.FitSignal();
        }



        void cmdShowSimAScans_Click(object sender, EventArgs e)
        {
        }

        void cmdShowNDTAScans_Click(object sender, EventArgs e)
        {
        }




        private void spinGain_Changed(object sender, EventArgs e)
        {
            // The lambda reads spinGain.Value when the transform is invoked, not when it is
            // created.
            NewVizSetting(s => s.With(Gain: spinGain.Value));

        }

        private void valGrass_Changed(object sender, EventArgs e)
        {
            NewVizSetting(s => s.With(GrassCutOff: valGrass.Value));
        }



        private void mnuDisplayModeShear_Click(object sender, EventArgs e)
        {
            // The shear menu item selects Pulse mode, the inverse of the mapping in ModelToUI.
            AScanBuildSettings newAscanBuildSettings(AScanBuildSettings s) => s.With(AScanDisplayMode: AScanDisplayModes.Pulse);
            NewBuildSetting(newAscanBuildSettings);
        }

        private void mnuDisplayModeCompession_Click(object sender, EventArgs e)
        {
          // The compression menu item selects Build mode.
          AScanBuildSettings newAscanBuildSettings(AScanBuildSettings s) => s.With(AScanDisplayMode: AScanDisplayModes.Build);
          NewBuildSetting(newAscanBuildSettings);
        }

        private void CombinedmnuDisplayMode_Click(object sender, EventArgs e)
        {
            AScanBuildSettings newAscanBuildSettings(AScanBuildSettings s) => s.With(AScanDisplayMode: AScanDisplayModes.Combined);
            NewBuildSetting(newAscanBuildSettings);
        }

        private void mnuDisplayModeIndependent_Click(object sender, EventArgs e)
        {
        }

        private void mnuDisplayModeInitialPulse_Click(object sender, EventArgs e)
        {
            // Forces the time axis together with the display mode in one transform, so both
            // changes land in a single update; ModelToUI then disables the zero-offset controls
            // for this mode.
            AScanChartSettings traferFunc(AScanChartSettings s) => s.With(VisualizerProperties: s.VisualizerProperties.With(AScanTimeDistanceMode: AScanTimeDistanceModes.Time), AScanBuild: s.AScanBuild.With(AScanDisplayMode: AScanDisplayModes.InitialPulse));
            NewSetting(traferFunc);
        }

        private void mnuDisplayModeAttenuationCurve_Click(object sender, EventArgs e)
        {
            // As for the initial pulse, the time axis and display mode change together in one
            // transform.
            AScanChartSettings traferFunc(AScanChartSettings s) => s.With(VisualizerProperties: s.VisualizerProperties.With(AScanTimeDistanceMode: AScanTimeDistanceModes.Time), AScanBuild: s.AScanBuild.With(AScanDisplayMode: AScanDisplayModes.AttenuationCurve));

            NewSetting(traferFunc);
        }


        private void spinNumberOfRings_Changed(object sender, EventArgs e)
        {
        }

        private void spinPulseWidth_Changed(object sender, EventArgs e)
        {

            // The width is taken as an integer through ValueInt, and the local A-scan is
            // recomputed with RecomputeOptions.Always.
            NewSetting
                ( s => s.With(PulseProprties: s.PulseProprties.With(PulseWidth: spinPulseWidth.ValueInt)),
                recomputeLocalAscan : RecomputeOptions.Always);
        }

        private void spinSpreadDensity_Changed(object sender, EventArgs e)
        {
            // Passes OnAutoRefresh only as the simulation recompute option and leaves the local
            // A-scan option unset.
            NewBuildSetting(s => s.With(NumSimulationBeams: spinSpreadDensity.ValueInt),
                recomputeSimulation: RecomputeOptions.OnAutoRefresh);

        }






        private void mnuShowGridX_Click(object sender, EventArgs e)
        {
            // Each grid item sets both flags at once, so it yields exactly one combination that
            // ModelToUI maps back to this same item.
            AScanVisualizerSettings mod(AScanVisualizerSettings s) => s.With(ShowGridX: true, ShowGridY: false);
            NewVizSetting(mod);
        }

        private void mnuShowGridY_Click(object sender, EventArgs e)
        {

            // Y only; the X flag is cleared in the same call.
            AScanVisualizerSettings mod(AScanVisualizerSettings s) => s.With(ShowGridX: false, ShowGridY: true);
            NewVizSetting(mod);
        }

        private void mnuShowGridBoth_Click(object sender, EventArgs e)
        {
            // Both flags set, which ModelToUI checks before the single-axis cases.
            AScanVisualizerSettings mod(AScanVisualizerSettings s) => s.With(ShowGridX: true, ShowGridY: true);
            NewVizSetting(mod);
        }




        private void chkMaterialAttenuation_CheckedChanged(object sender, EventArgs e)
        {
            // The check box state is read when the transform runs and copied into the build
            // settings.
            AScanBuildSettings newAscanBuildSettings(AScanBuildSettings s) => s.With(UseMaterialAttenuation: chkMaterialAttenuation.Checked);
            NewBuildSetting(newAscanBuildSettings);
        }

        private void chkApplyDirectivity_Changed(object sender, EventArgs e)
        {
          

            // Copies the directivity check box into UseDirectivity, read when the transform runs.
            AScanBuildSettings newAscanBuildSettings(AScanBuildSettings s) => s.With(UseDirectivity: chkApplyDirectivity.Checked);

            NewBuildSetting(newAscanBuildSettings);

        }




        private void chkApplyTRCoefficients_Changed(object sender, EventArgs e)
        {
            // Copies the transmission/reflection check box into UseTRCoefficients in the same way.
            AScanBuildSettings newAscanBuildSettings(AScanBuildSettings s) => s.With(UseTRCoefficients: chkApplyTRCoefficients.Checked);
            NewBuildSetting(newAscanBuildSettings);


        }


    }


}
