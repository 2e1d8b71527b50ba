/*
 * Handles a click on the scan view by drawing green debug lines along the ray paths of recorded
 * hits near the clicked point. It first checks that the current data holds the first case and that
 * the build-scan and unfolded tasks have finished. It then maps the click into the probe's
 * coordinate frame and picks the nearest beam and sample. Next it works out that sample's two-way
 * travel time and draws every hit whose time is close to it.
 */
using ZennoRia.Modules.NDTDataImport;
using MiraRa;
using MiraRa._3D;
using System;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;

namespace ZennoRia.AScan
{
    public partial class frmAScan : Form
    {
        private void click(esgPoint p)
        {
            if (!CurrData.IsT0) return;
            var optionalRenderResult = CurrData.AsT0?.NDTData;

            if (optionalRenderResult is not { buildScanResult: not null } buildScanResult) return;
            // Returning early here means Task.Result below never blocks the UI thread.
            if (!buildScanResult.buildScanResult.Task.IsCompleted) return;


            var buildScanResult1 = buildScanResult?.buildScanResult.Task.Result;
            var optionalHitsByBeamIndex = buildScanResult1?.optionalHitsByBeamIndex;
            if (optionalHitsByBeamIndex is not { Length: > 0 } || optionalHitsByBeamIndex[0] == null)
                return;


            // Only RanToCompletion passes, so Result is never read on a faulted or cancelled task.
            if (buildScanResult.Unfolded.Task.Status != System.Threading.Tasks.TaskStatus.RanToCompletion) return;
            var unfolded = buildScanResult.Unfolded.Task.Result;


            // Earlier lines are cleared even when this click finds no matching hit.
            Controller.TEMPDebugDrawGraphics.Clear();

            var pa1 = unfolded.ByDepth[0].Item2;
            var pa = unfolded.ByDepth[0].Item1;


            var renderResults1 = buildScanResult1.renderResult.ProbeRenderResult.DefaultFrontCenterCoordinateFrame
                .AlignToOrigin();
            var matrix2 = renderResults1.To2DTransformationXZ();
            var clone = p.CloneAndTransform(matrix2);

            var (index1, index2) = pa1.GetClosestIndicesToWorldPoint(clone.ToPoint3DXY());

            var hitBeam = pa1.Beams[index1];


            var sampleTimesFromGateS = hitBeam.SampleTimesFromGate_s(index2);

            var ascanHits = buildScanResult1.optionalHitsByBeamIndex[index1];

            var pabeam = buildScanResult1.renderResult.Beams[index1];


            var incomingTravelTimeS = pabeam.GetPieceIntersectNode(pabeam.LastRenderedBeamTree);

            var incomingTime = incomingTravelTimeS.IncomingBeamTravelTime / 1000000.0;
            // Doubles the one-way time and scales by a million, e.g. (10e-6 + 5 / 1e6) * 2 * 1e6 =
            // 30.
            var totalTime_us = (sampleTimesFromGateS + incomingTime) * 2 * 1000000.0;
            // Keeps hits whose travel time is within 2 of the computed total.
            var wherethehit =
                buildScanResult1.optionalHitsByBeamIndex[index1].Where(hit =>
                    Math.Abs(hit.twoWayTravelTime_us - totalTime_us) < 2).ToList();

            foreach (var hit in wherethehit)
            {
                foreach (var node in hit.nodesBackwards)
                {
                    Controller.TEMPDebugDrawGraphics.Add(new esgLine(node.Point.ToEsgPointXZ(),
                            node.Incoming.StartRay.Point.ToEsgPointXZ(), GeometryCategories.Unnamed)
                        { Color = Color.Green });
                }
            }

            Controller.RequestRender();
        }

        private void cmdMoreInfo_Click(object sender, EventArgs e)
        {
            var update = new ZennoRia.Modules.AScan.AscanSimulatorMoreInfo();
            // The dialog is modal and owned by this form.
            update.ShowDialog(this);
        }
    }
}
