/*
 * Event handlers that turn control changes into new settings through NewSetting, NewBuildSetting,
 * NewVizSetting or NewRender, each given a lambda that returns a modified copy built with With.
 * Some handlers also pass a RecomputeOptions value that decides whether the A-scan simulation is
 * rebuilt. A few handlers only mirror a menu choice onto a toolbar button or collapse a group box.
 * The static BuildSingleAScanSimData builds simulation results for one NDT or UT state. It waits
 * on sub-calculation tasks weighted for progress and returns null when work is cancelled, data is
 * missing or a wait fails.
 */
using ZennoRia.Modules.AScan;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using MiraRa;
using MiraRa.Controls;
using MiraRa.Utilities;
using TelmeTra;
using MathNet.Numerics.Statistics;
using MathUtils;
using MoreLinq;
using OneOf;
using OneOf.Types;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.AScan
{
    public partial class frmAScan : Form
    {

        /// <summary>
        /// The control value is divided by 1000 before it is stored as attenuation in dB per mm, so
        /// a value of 5 becomes 0.005.
        /// </summary>
        private void valAttenuation_Changed(object sender, EventArgs e) =>
            NewBuildSetting(s => s.With(MaterialAttenuation_db_per_mm: valAttenuation.Value / 1000));

        /// <summary>
        /// The zero offset only affects visualization settings, so it goes through NewVizSetting
        /// rather than the build settings.
        /// </summary>
        private void spinSliderZeroOffset_Changed(object sender, EventArgs e) =>
            NewVizSetting(s => s.With(zeroOffset_us: spinZeroOffset.Value));

        /// <summary>
        /// The time base in microseconds is turned into a sample count at 1000 samples per
        /// microsecond, rounded to the nearest sample, so 2.7 gives 2700 samples.
        /// </summary>
        private void spinTimeBase_Changed(object sender, EventArgs e) =>
            NewBuildSetting(s => s.With(TwoWayTimebaseMax_ns: Convert.ToInt32(spinTimeBase.Value * 1000)));
        /// <summary>
        /// A one-way range in mm becomes a two-way time in ns: range times 2 for the round trip,
        /// times 1000 for us to ns, divided by the current velocity in mm/us. For example, 50 mm at
        /// 5.9 mm/us gives 100000 / 5.9 = 16949.15, which rounds to 16949 ns. NewSetting is used
        /// because the velocity is read from the visualizer properties in the same settings object.
        /// </summary>
        private void spinRange_Changed(object sender, EventArgs e) =>
            NewSetting(s => s.With(AScanBuild: s.AScanBuild.With(TwoWayTimebaseMax_ns: Convert.ToInt32((spinRange.Value * 2 * 1000) / s.VisualizerProperties.Velocity_mm_per_us))));
        /// <summary>
        /// This is the same conversion for inches, scaled by 25.4 after the division. For example,
        /// 1 inch at 5.9 mm/us gives 2000 / 5.9 * 25.4 = 8610.2, which rounds to 8610 ns.
        /// </summary>
        private void spinRangeInches_Changed(object sender, EventArgs e) => 
            NewSetting(s => s.With(AScanBuild: s.AScanBuild.With(TwoWayTimebaseMax_ns: Convert.ToInt32(((spinRangeInches.Value * 2 * 1000) / s.VisualizerProperties.Velocity_mm_per_us) * 25.4))));



        #region Display

        private void cmdShearVelocity_Click(object sender, EventArgs e)
        {
            // Switching the velocity mode is a build setting, because the time and distance
            // conversions above depend on the chosen velocity.
            NewBuildSetting(s => s.With(VelocityChoice: SoundModes.Shear));
        }

        private void cmdCompressionVelocity_Click(object sender, EventArgs e)
        {
            NewBuildSetting(s => s.With(VelocityChoice: SoundModes.Compression));
        }

        private void mnuTimeAxisTime_Click(object sender, EventArgs e)
        {
            // The time and distance axis choice is visual only and does not touch the build
            // settings.
            NewVizSetting(s => s.With(AScanTimeDistanceMode: AScanTimeDistanceModes.Time));
        }

        private void mnuTimeAxisDistance_Click(object sender, EventArgs e)
        {
            NewVizSetting(s => s.With(AScanTimeDistanceMode: AScanTimeDistanceModes.Distance));
        }

        private void valBeamNumber_Changed(object sender, EventArgs e)
        {
            //it will only change if there is an existing focalLaw with the new beamNumber, which needs to be regenerated. No need to recompute range based on it changing. 
            NewBuildSetting(s => s.With(BeamNumber: valBeamNumber.ValueInt), recomputeSimulation: RecomputeOptions.Always);
        }

        private void chkApplyGate_Changed(object sender, EventArgs e)
        {
            NewSetting(s => s.With(UseGate: chkApplyGate.Checked));
        }



        private void chkLockZeroOffset_Changed(object sender, EventArgs e)
        {
            // When locked, the zero offset is set to twice the one-way wedge time, which is the
            // round trip through the wedge. For example, 3.2 us gives 6.4 us, and with no current
            // A-scan context it falls back to 0.
            if (chkLockZeroOffset.Checked)
                NewSetting(s =>
                    s.With(
                        VisualizerProperties: s.VisualizerProperties.With(zeroOffset_us: (float)(CurrAScanContext?.OneWayTimeInWedge_us ?? 0) * 2),
                        LockZeroOffset: true
                    ));
            else
                NewSetting(s => s.With(LockZeroOffset: false));
        }

        private void cmdSScan_Click(object sender, EventArgs e)
        {
            // The button's checked state is toggled by hand here, and everything below reads the
            // new state.
            cmdSScan.Checked = !cmdSScan.Checked;

            bool increaseSim = false;

            // The prompt appears only when the S-scan is being turned on and the simulation beam
            // count is below 15000. Turning it off never prompts.
            if (cmdSScan.Checked && CurrSettings.AScanBuild.NumSimulationBeams < 15000)
            {
                var dr = MessageBox.Show("It is recommended to have a spread density of atleast 15,000 when regenerating an S-Scan, would you increase the spread density?", "", MessageBoxButtons.YesNo);

                if (dr == DialogResult.Yes)
                    increaseSim = true;
            }

            // On Yes, the beam count is raised to 15000 and IfNewAscanSimSettings is used so the
            // changed count can trigger a rebuild. Otherwise IfMissingAscanSim is used. ShowOnCAD
            // always follows the new checked state.
            NewRender(
                updateSettings: s => increaseSim ?
                s.With(
                    AScanBuild: s.AScanBuild.With(NumSimulationBeams: 15000)
                ) :
                s,
                updateNDTValues: s => s.With(ShowOnCAD: cmdSScan.Checked),
                recomputeSimulation: increaseSim ? RecomputeOptions.IfNewAscanSimSettings : RecomputeOptions.IfMissingAscanSim
                );
        }


        /// <summary>
        /// Always forces the simulation to be recomputed even when no setting changed.
        /// </summary>
        private void cmdRegenerate_Click(object sender, EventArgs e) =>
            NewRender(recomputeSimulation: RecomputeOptions.Always);

        private void chkAutoRegenerate_Changed(object sender, EventArgs e) =>
            NewSetting(s => s.With(AutoRefresh: chkAutoRegenerate.Checked));

        #endregion

        // Display Mode
        /// <summary>
        /// Changes the Sim Display button's text and image based on the chosen display mode.
        /// </summary>
        /// <param name="sender">Contains the ToolButton that was interacted with.</param>
        /// <param name="e"></param>
        private void SetDisplayMode(object sender, EventArgs e)
        {
            // This handler is shared by several menu items. The sender must be a
            // ToolStripMenuItem, or the cast throws.
            ToolStripMenuItem mode = (ToolStripMenuItem)sender;
            cmdDisplayMode.Text = mode.Text;
            cmdDisplayMode.Image = (Bitmap)mode.Image;
        }

        // Time Axis
        /// <summary>
        /// Changes the Sim Time Axis button's text and image based on the chosen time axis mode.
        /// </summary>
        /// <param name="sender">Contains the ToolButton that was interacted with.</param>
        /// <param name="e"></param>

        private void SetTimeAxisMode(object sender, EventArgs e)
        {
            ToolStripMenuItem mode = (ToolStripMenuItem)sender;
            cmdTimeAxis.Text = mode.Text;
            cmdTimeAxis.Image = (Bitmap)mode.Image;
        }

        /// <summary>
        /// Changes the Sim Grid button's text and image based on the chosen grid mode.
        /// </summary>
        /// <param name="sender">Contains the ToolButton that was interacted with.</param>
        /// <param name="e"></param>
        
        private void SetGridMode(object sender, EventArgs e)
        {
            ToolStripMenuItem mode = (ToolStripMenuItem)sender;
            cmdShowGrid.Text = mode.Text;
            cmdShowGrid.Image = (Bitmap)mode.Image;
        }

        /// <summary>
        /// Re-wraps the independent description label to the first panel's width whenever the splitter moves.
        /// </summary>
        private void split_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // A MaximumSize height of 0 leaves the height unbounded, so the auto-sized label wraps
            // at the panel width and grows downward.
            lblIndependentDescription.AutoSize = true;
            lblIndependentDescription.MaximumSize = new Size(split.Panel1.Width, 0);
        }

        #region Simulation


        private void cmdSimulationParameters_Click(object sender, EventArgs e)
        {
            // The icon is picked from the state before the toggle, so a collapsed group gets the
            // expanded icon and is then expanded on the next line.
            if (groupBoxSimulation.Collapsed)
                cmdSimulationParameters.Image = Properties.Resources.GroupExpanded;
            else
                cmdSimulationParameters.Image = Properties.Resources.GroupCollapsed;

            groupBoxSimulation.Collapsed = !groupBoxSimulation.Collapsed;
        }

        private void cmdDisplay_Click(object sender, EventArgs e)
        {
            if (groupDisplay.Collapsed)
                cmdDisplay.Image = Properties.Resources.GroupExpanded;
            else
                cmdDisplay.Image = Properties.Resources.GroupCollapsed;

            groupDisplay.Collapsed = !groupDisplay.Collapsed;
        }


        /// <summary>
        /// The NDT branch splits progress into 25% for the focal laws and 70% for the beam
        /// simulation. The UT branch gives its single task 100%. A null result means nothing usable
        /// was produced. An empty result means the display mode needs no per-beam data.
        /// </summary>
        private static AScanSimulationDataResults BuildSingleAScanSimData(IProgressReportProducer reportProgress, (string Id, OneOf<NDTDataValues, UTAscanValues> Data) state) =>
            state.Data.Match(
                ndt =>
                {
                    //check for cancel before running anything
                    var ascanContext = ndt.AscanContext;

                    // Cancellation is checked once up front. Later waits report failure through
                    // WaitTasksAndCheckNull instead.
                    if (ascanContext == null || reportProgress.CancelToken.IsCancellationRequested)
                        return null;

                    var settings = ascanContext.Settings;
                    // The display mode and beam number come from the NDT values' own
                    // AScanSettings. The parallel-beam flag below comes from the context's
                    // Settings.
                    var ascanBuildSettings = state.Data.AsT0.AScanSettings;

                    // skip everything if we don't need it
                    if (ascanBuildSettings.AScanBuild.AScanDisplayMode is AScanDisplayModes.Composite or AScanDisplayModes.LookAhead)
                        return new();

                    var result = new AScanSimulationDataResults();

                    // This check guards the indexing below, which would otherwise throw on a null
                    // table.
                    if (ascanContext.FocalLawsByBeamIndex2D is null)
                        return null;

                    // BeamNumber is one-based, so beam 1 reads index 0. Item2 of the returned pair
                    // is the task to wait on.
                    var focalLawTask = reportProgress.UseSubCalculation(
                            ascanContext.FocalLawsByBeamIndex2D[ascanBuildSettings.AScanBuild.BeamNumber - 1],
                            Percent.FromPercent(25)
                        )
                        .Item2;

                    // If the focal-law wait fails, the method returns null before any delays are
                    // computed.
                    if (!PABeamset.LongRunningCalcs.WaitTasksAndCheckNull(focalLawTask))
                        return null;

                    var focalLaws = focalLawTask.Result;

                    result.TXDelays =
                        focalLaws.GetZeroedDelays_us(
                            ascanContext.TXElementIndices,
                            ascanContext.TXElementCenterIndex
                        );
                    // Receive delays are given the same zeroed transmit delays, so both sides use
                    // one delay set.
                    result.RXDelays = result.TXDelays;

                    // run computationally heavy calc(s)
                    if (settings.AScanBuild.UseParallelBeams)
                    {
                        // The parallel path picks the beam by the context's BeamIndex, not by
                        // BeamNumber.
                        var index = ndt.AscanContext.BeamIndex;
                        var renderResult = ndt.AscanContext.PARenderResult;

                        var beam = renderResult.Beams[index];
                        var txFace =
                            PABeamset.GetTXTransducerFace(
                                    //get any beam from primary components to grab the face if one is in a non default location
                                    renderResult.Beams.FirstOrDefault()?.LastRenderedBeamTree
                                )
                                //if somehow it doesnt, just set it to the default tx face
                                ?? renderResult.DefaultTXFace;

                        // The aperture's elements, the transmit face and the context settings feed
                        // a fresh PA render of the beam.
                        var simTask = reportProgress.UseSubCalculation(
                                AScanSimHelpers.GetRenderAscanBeamsWithCatchPA(
                                    renderResult,
                                    beam.ApertureElementIndices,
                                    txFace,
                                    ascanContext.Settings
                                ),
                                Percent.FromPercent(70)
                            )
                            .Item2;

                        if (!PABeamset.LongRunningCalcs.WaitTasksAndCheckNull(simTask))
                            return null;

                        result.Results = simTask.Result;

                        return result;
                    }
                    else
                    {
                        // The non-parallel path waits on the beam-tracing task the context already
                        // holds, with the same 70% weight.
                        var simTask = reportProgress.UseSubCalculation(
                                ascanContext.AScanBeamTracing,
                                Percent.FromPercent(70)
                            )
                            .Item2;

                        if (!PABeamset.LongRunningCalcs.WaitTasksAndCheckNull(simTask))
                            return null;

                        result.Results = simTask.Result;

                        return result;
                    }

                },
                ut =>
                {
                    // check for null before doing anything
                    if (ut.AscanData == null)
                        return null;

                    // sub calc
                    var (utCalcMaterial, utCalcTask) =
                        reportProgress.UseSubCalculation(ut.AscanData, Percent.OneHundred);

                    // A failed wait returns null. Otherwise the finished task's result is returned
                    // as is.
                    if (!PABeamset.LongRunningCalcs.WaitTasksAndCheckNull(utCalcTask))
                        return null;

                    // return results
                    return ut.AscanData.Task.Result;
                });

        private void button1_Click(object sender, EventArgs e)
        {
            // This starts a custom click tool on the CAD render surface, with the click method as
            // its callback.
            Controller.View.CadSurface.RenderSurface.StartTool(new esgToolCustomClick(click), "");
        }
    }
    #endregion
}
