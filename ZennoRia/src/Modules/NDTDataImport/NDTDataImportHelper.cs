/*
 * Brings phased-array scan files into the application and reconciles them with a beamset.
 * LoadScans picks a reader by file extension. LoadNDT_DoBeamsetMatch moves the scan parameters
 * into the probe frame and builds BasicComparisonValues from a cloned probe and beamset. It then
 * asks the check for the beamset's type whether the two already line up, or offers to change the
 * beamset, change the parameters, or load as is. CalcBeamConfig traces each imported beam back to
 * the transducer to find its element and angles, which both the comparison and the beamset setters
 * use. LoadNDT splits the agreed parameters into straight or ray-traced folded segments, and
 * CreateNDTImportData wraps slicing of the original A-scans and on-demand slice images in task
 * wrappers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using System.Windows.Forms;
using AssistedAnalysis;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.Modules.OnScale;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using TelmeTra;
using SYTAREX.Services.Extensions;
using SYTAREX.UI;
using SYTAREX.UI.Services;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using MoreLinq;
using NDTDataAccess;
using NDTLib;
using NDTLib.Imaging;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace ZennoRia.Modules.NDTDataImport
{
    public class NDTDataImportHelper
    {
        /// <summary>
        /// Shows the given controls stacked in a modal form filled by a StackLayoutPanel;
        /// ShowDialog blocks, so the call returns only once the form is closed.
        /// </summary>
        public static void ShowStackLayoutMessage(params Control[] controls)
        {
            var f = new Form();
            var s = new StackLayoutPanel();
            f.Controls.Add(s);
            s.Dock = DockStyle.Fill;
            foreach (var c in controls)
                s.Controls.Add(c);
            var button = new Button();
            button.Click += (o, e) => {
                f.DialogResult = DialogResult.OK;
            };
            f.ShowDialog();
        }

        /// <summary>
        /// Pairs a loaded scan with whether its geometry came from the beamset passed to LoadScans;
        /// only the .onscale path sets IsBuiltFromCurrentBeamset to true.
        /// </summary>
        public class NDTImportScanResult
        {
            public BasicPAScanData ScanData;
            public bool IsBuiltFromCurrentBeamset;
        }

        /// <summary>
        /// Asks the user for a scan file and forwards it to the path overload; cancelling yields an
        /// empty sequence rather than null, so callers can enumerate the result directly.
        /// </summary>
        public static IEnumerable<NDTImportScanResult> LoadScans(PABeamset beamset)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = "Scan (*.opd, *.oud, *.rdt, *.asa, *.onscale) | *.opd; *.oud; *.rdt; *.asa; *.onscale";
            if (dialog.ShowDialog() != DialogResult.OK)
                return Enumerable.Empty<NDTImportScanResult>();
            return LoadScans(dialog.FileName, beamset);
        }


        /// <summary>
        /// Dispatches on the lowercased extension, so ".OPD" and ".opd" reach the same reader.
        /// Extensions listed by OmniPAScanProvider are tried first, then .asa and .onscale;
        /// anything else gives an empty sequence.
        /// </summary>
        public static IEnumerable<NDTImportScanResult> LoadScans(string filePath, PABeamset beamset)
        {
            var suffix = Path.GetExtension(filePath).ToLower();

            if (OmniPAScanProvider.FileExtensionsLowercase.Contains(suffix))
            {
                var result = OmniPAScanProvider.LoadFile(filePath);
                // Key and load failures are reported to the user here, but after the switch
                // result.Data is mapped for every outcome, so callers get whatever data the
                // provider returned.
                switch (result.Result)
                {
                    case OmniPAScanProvider.LoadFileResult.Results.Success:
                        break;
                    case OmniPAScanProvider.LoadFileResult.Results.Key_Not_Found:
                        MessageBox.Show("Minoza NDT Data Access key not found");
                        break;
                    case OmniPAScanProvider.LoadFileResult.Results.Error:
                        var f = new frmNDTImportMinozaError();
                        f.ShowDialog();
                        break;
                }
                return result.Data.Select(x => new NDTImportScanResult() {ScanData = x, IsBuiltFromCurrentBeamset = false});
            }
            else if (suffix == ".asa")
                return OpenLoadSave.LoadASAFile(filePath).Select(x => new NDTImportScanResult() {ScanData = x, IsBuiltFromCurrentBeamset = false});
            else if (suffix == ".onscale")
            {
                // The OnScale reader takes the beamset's current render result, so the beamset has
                // to be rendered with its focal laws before GetCurrRenderResult is read on the
                // next line.
                FocalLawHelper.RenderBeamsetWithFocalLaws(beamset, true);
                var data = OnScaleLoadNDTData.LoadFile(filePath, beamset.GetCurrRenderResult());
                return new NDTImportScanResult[] {new NDTImportScanResult {ScanData = data, IsBuiltFromCurrentBeamset = true}};
            }
            else
                return Enumerable.Empty<NDTImportScanResult>();
        }

        /// <summary>
        /// Builds one slice image using the scan's own beams and scan positions as the grid source,
        /// with null as the third builder argument.
        /// </summary>
        public static esgImage2 BuildImage(BasicPAScanData provider, int sliceIndex)
        {
            var builderParams = new PAScanBuilderParams(provider.ScanParams.Beams, provider.ScanParams.ScanPositions, null);
            return BuildImage(provider, builderParams, sliceIndex);
        }

        public static esgImage2 BuildImage(IPAScanProvider provider, PAScanBuilderParams scanBuilderParams, int sliceIndex)
        {
            // Colours are scaled against the largest sample in every A-scan of every beam, so each
            // slice shares one colour scale; LINQ Max throws if there are no A-scans or an A-scan
            // is empty.
            var maxAmplitude = provider.GetAllAScans().Max(beamAscans => beamAscans.Max(ascan => ascan.Max()));
            // The restriction allows every grid X index and, for each of them, the full set of Y
            // indices; all X entries share the same validYs array.
            var restriction = new XYRestrictionIndices();
            restriction.ValidXs = scanBuilderParams.Grid.XIndices.ToArray();
            var validYs = scanBuilderParams.Grid.YIndices.ToArray();
            restriction.ValidYsForEachX = scanBuilderParams.Grid.XIndices.Select(i => validYs).ToArray();
            var bitmap = scanBuilderParams.BuildXYBitmap(provider, sliceIndex, new ColorProvider(maxAmplitude), restriction);
            var box = scanBuilderParams.Grid.GetBoundingBox2D();
            // The image runs from X1 to X2 along the box's mid-height line and is given the box
            // height; for example Y1 = 10 and Y2 = 50 put that line at 30.
            var yCenter = (box.Y1 + box.Y2)/2;
            var img = new esgImage2(box.X1, yCenter, box.X2, yCenter, box.Height, bitmap);
            return img;
        }

        /// <summary>
        /// Result of tracing one imported beam back to the transducer: the element it lands on, the
        /// angle of the ray arriving at the face (alphaAngle), the beam's own angle
        /// (refractedAngle), both measured from the transducer's reversed Z axis, and the trace
        /// node where the ray meets the face.
        /// </summary>
        public class BeamConfig
        {
            public float elementIndex;
            public float alphaAngle;
            public float refractedAngle;
            public BeamNode3D towardsTransducerNode;
        }


        /// <summary>
        /// Traces an imported beam backwards to see where it reaches the transducer. The beam's
        /// origin ray is moved into the probe's 3D frame, extended by 10 and reversed, then traced
        /// through one large box of material carrying the beam velocity. Returns null when the
        /// trace does not refract into the box or its next segment does not reach the transducer
        /// face; callers treat null as a beam that cannot be matched.
        /// </summary>
        public static BeamConfig CalcBeamConfig(PAProbe probe, PAScanBeam2D beam)
        {
            var ogBeamRayMany = beam.OriginRay_mm.ToVRay3D();
            // SwapYZ moves the 2D beam plane into the 3D frame, and the translation by
            // SidePosition puts the ray at the probe's side offset.
            var ogBeamRay = ogBeamRayMany.SwapYZ().AddedDistance(10).Reversed().Transformed(new Translation(0, probe.SidePosition, 0));
            // Only the first face of the probe model is used as the transducer face; the as-cast
            // yields null if that face is not an IPATransducerFace3D.
            var origTransducerFace = probe.Probe3D.AllFaces.First() as IPATransducerFace3D;
            var origTransducerFrame = probe.Probe3D.GetFrontCenterCoordinatesNoY(origTransducerFace);

            // A 1000-unit cube is shifted to span -500..500 in X and Y and -1000..0 in Z, then
            // aligned to the transducer face's front-centre frame, so it fills the space on one
            // side of the face.
            var size = 1000;
            var mesh = Mesh.CreateBox(size, size, size);
            mesh.Translate(-size/2, -size/2, -size);
            mesh.TransformBy(origTransducerFrame.AlignFromOrigin());
            // The cube's shear velocity is the beam velocity divided by 1000, e.g. 3230 m/s
            // becomes 3.23.
            var matWrap = new esgGraphic { VelocityShear = (float)beam.Velocity_m_s / 1000};
            var wrapper = new EntityWrapper(mesh, matWrap);
            // The scene's surrounding medium is the cube's own material, and the cube is the only
            // traceable object.
            var scene = new RayTraceScene3D(null, matWrap.Material, ImmutableArray.Create<IRayTraceable>(wrapper), ImmutableDictionary<ValueTuple<IRayTraceable, IRayTraceable>, bool>.Empty);
            var beam3d = new UTBeam3D(ogBeamRay, origTransducerFace.GetNormal(ogBeamRay.Point).ToVVector3D().ReversedRelativeTo(ogBeamRay.Direction.ToVVector3D()), 2, SoundModes.Shear,
                        new BeamCorrection(0, 0), scene, new RayTraceOptions(), wrapper);

            BeamTree3D tree = RayTracer3D.TraceRay(beam3d);
            // The root node's shear refraction is the ray's path inside the cube; without it there
            // is nothing to follow to the transducer.
            if (tree.RootNode.RefractShear == null)
                return null;

            var transducerNode = tree.RootNode.RefractShear;

            // Checks, in compression mode, that this segment reaches the original transducer face
            // and returns the node at that hit; its point picks the element and its incoming
            // vector gives alphaAngle.
            if (!UTBeam3D.BeamSegmentRefractsToFace(transducerNode, origTransducerFace, SoundModes.Compression, out var refractSegment, out var intersectionNode))
                return null;

            TransducerPositionIndex elementIndex = origTransducerFace.ClosestElement(intersectionNode.Point);
            // Both angles are measured against the reversed Z axis of the transducer frame:
            // refractedAngle uses the beam direction as read from the scan, alphaAngle the
            // reversed direction of the ray arriving at the face.
            var canonicalTransducerDirectionVector = origTransducerFrame.AxisZ.Reversed();
            var beamAngle = Vector3D.AngleBetween(canonicalTransducerDirectionVector, beam.OriginRay_mm.Direction.ToVector3D());
            var beamAngleAlpha = Vector3D.AngleBetween(canonicalTransducerDirectionVector, intersectionNode.Incoming.EndVector.Reversed());

            var retVal = new BeamConfig { elementIndex = elementIndex.Axis1Index, alphaAngle = (float)beamAngleAlpha, refractedAngle = (float) beamAngle, towardsTransducerNode = intersectionNode};

            return retVal;
        }

        /// <summary>
        /// Geometry shared by the beamset checks: rendered beamset beams as segments from their
        /// start to the piece entry point, imported beams as segments from the transducer base line
        /// to the start of their traced incoming ray, each list sorted by end-point X, plus the X
        /// shift and gaps between them. The constructor fills fields in order and stops at the
        /// first failure, so later fields stay null and both distances stay NaN; the checks branch
        /// on those values.
        /// </summary>
        public class BasicComparisonValues
        {
            public PABeamset beamset;
            public PABeamsetRenderResult beamsetRenderResult;
            public PAProbe probe;
            public PABeam[] bsBeams;
            public esgLine[] bsSegments;
            public BeamNode[] InPieceBeamNodes;
            public VRay2D[] InPieceRays;
            public (int, esgLine)[] bsSegmentsOrdered;
            public PAScanParameters scanParams;
            public BeamConfig[] beamConfigs;
            public esgPoint?[] paramsIsectTransducerPoints;
            public esgLine[] paramSegsInfiniteLines;
            public esgLine[] paramSegments;
            public (int, esgLine)[] paramSegmentsOrdered;
            public (int, esgLine)[] paramSegmentsOrderedOffset;
            /// <summary>
            /// NaN marks a distance that was not computed; every comparison with NaN is false, so a
            /// test such as MaxSegmentEndDistance &lt; 0.1 cannot pass unless the constructor
            /// reached the distance step.
            /// </summary>
            public double MaxSegmentStartDistance = double.NaN;
            public double MaxSegmentEndDistance = double.NaN;
            public double xoffset;
            /// <summary>
            /// Index is a beamset beam, value is the imported beam at the same X rank; null when
            /// the constructor returned before the mapping step.
            /// </summary>
            public int[] BeamsetToParamBeamMapping;

            public BasicComparisonValues(PABeamset beamset, PAProbe probe, PAScanParameters scanParams)
            {
                beamsetRenderResult = beamset.GetCurrRenderResult();

                this.scanParams = scanParams;
                this.beamset = beamset;
                this.probe = probe;
                var transducerLine = probe.TransducerBaseLine();

                bsBeams = beamset.Beams.ToArray();
                // bsNodes is a deferred query, so the piece-intersection lookup runs again each
                // time it is enumerated below; beams never rendered give null.
                var bsNodes = bsBeams.Select(b => b.LastRenderedBeamTree == null ? null : beamset.GetPieceIntersectNode(b.LastRenderedBeamTree));
                // Every beamset beam needs a piece-entry node whose incoming path is a straight
                // line; otherwise the constructor stops and all later fields stay unset.
                if (bsNodes.Any(n => n == null || !n.IncomingBeamIsStraightLine))
                    return;
                InPieceBeamNodes = bsBeams.Select(b => b.LastRenderedBeamTree == null ? null : beamset.GetFirstInsidePieceNode(b.LastRenderedBeamTree)).ToArray();
                // Each in-piece ray starts at the piece entry point and points toward the first
                // node inside the piece, or toward VPoint2D.Invalid when there is none;
                // ChangeParams later gives these rays to the imported beams.
                InPieceRays = bsNodes.Select((nd, i) => new VRay2D(nd.Point.ToVPoint2D(),InPieceBeamNodes[i] == null ? VPoint2D.Invalid : InPieceBeamNodes[i].Point.ToVPoint2D())).ToArray();

                bsSegments = bsNodes.Select(n => new esgLine(n.StartPoint, n.Point)).ToArray();

                // Sorting by entry-point X gives each beam a left-to-right rank; the two beam
                // lists are paired by rank, not by original index.
                bsSegmentsOrdered = bsSegments.Select((seg, i) => (i, seg)).OrderBy(x => x.seg.EndPoint.X).ToArray();

                // One BeamConfig per imported beam; any beam that cannot be traced back to the
                // transducer stops the constructor, leaving paramSegments and the mapping null.
                beamConfigs = scanParams.Beams.Select(b => CalcBeamConfig(probe, b)).ToArray();

                if (beamConfigs.Any(c => c == null))
                    return;
                // The incoming ray at the transducer node is stretched to length 100000, flattened
                // to XZ and reversed, so its end is the ray's start and the segment is long enough
                // to cross the transducer base line.
                paramSegsInfiniteLines = beamConfigs.Select(c => c.towardsTransducerNode.Incoming.StartRay.ToSegment(100000).ToSegment2DXZ().ToEsgLine().Reversed()).ToArray();
                paramsIsectTransducerPoints = paramSegsInfiniteLines.Select(seg => seg.IntersectSegments(transducerLine)).ToArray();
                if (paramsIsectTransducerPoints.Any(x => x == null))
                    return;
                // Each imported beam becomes a segment from where its line crosses the transducer
                // base line to the start of its traced incoming ray.
                paramSegments = paramSegsInfiniteLines.Select((seg, i) => new esgLine(paramsIsectTransducerPoints[i].Value, seg.EndPoint)).ToArray();
                paramSegmentsOrdered = paramSegments.Select((seg, i) => (i, seg)).OrderBy(x => x.seg.EndPoint.X).ToArray();

                // xoffset aligns the leftmost ends: if the leftmost beamset segment ends at X =
                // 12.0 and the leftmost imported one at 10.5, xoffset is 1.5 and every imported
                // segment is shifted right by 1.5.
                xoffset = bsSegmentsOrdered.First().Item2.End.X - paramSegmentsOrdered.First().Item2.End.X;
                paramSegmentsOrderedOffset = paramSegmentsOrdered.Select(x => (x.Item1, new esgLine(x.Item2.Start.Offset(xoffset, 0), x.Item2.End.Offset(xoffset, 0)))).ToArray();

                // Differing beam counts leave the distances NaN and the mapping null, which sends
                // the checks into their count or no-mapping branches.
                if (paramSegments.Length != bsSegments.Length)
                    return;

                // The i-th beamset segment in original order is measured against the i-th entry of
                // the X-sorted, shifted imported segments; the largest end and start gaps are what
                // the checks compare with 0.1 or 0.5.
                MaxSegmentEndDistance = bsSegments.Select((seg, i) => new {seg, i}).Max(a => a.seg.End.Distance(paramSegmentsOrderedOffset[a.i].Item2.End));
                MaxSegmentStartDistance = bsSegments.Select((seg, i) => new {seg, i}).Max(a => a.seg.Start.Distance(paramSegmentsOrderedOffset[a.i].Item2.Start));
                // from bsbeam indices to parambeam indices
                var bsSegmentsOrderedList = bsSegmentsOrdered.ToList();
                // For beamset beam i, find its X rank among beamset segments and take the imported
                // beam of the same rank; if beamset beam 0 is third from the left, it maps to the
                // imported beam third from the left.
                BeamsetToParamBeamMapping = Enumerable.Range(0, beamset.NumBeams)
                                                      .Select(i =>
                                                      {
                                                          var index = bsSegmentsOrderedList.FindIndex(x => x.Item1 == i);
                                                          var item = paramSegmentsOrdered[index];
                                                          return item.Item1;
                                                      })
                                                      .ToArray();
            }


            public PAScanParameters ChangeParamsUsingBeamsetToParamMapping(PAScanParameters scanParamsToUpdate)
            {
                return ChangeParams(scanParamsToUpdate, BeamsetToParamBeamMapping);
            }

            /// <summary>
            /// Reorders and re-aims the given parameters to follow the beamset. Each mapping value
            /// k takes the imported beam of X rank k and gives it InPieceRays[k] as origin ray, so
            /// the identity mapping 0..n-1 lists beams left to right, each with the in-piece ray of
            /// the beamset beam of that index. Returns null if paramSegmentsOrdered was never set;
            /// it is set after InPieceRays, so non-null means both exist.
            /// </summary>
            public PAScanParameters ChangeParams(PAScanParameters scanParamsToUpdate, int[] beamsetToParamBeamMapping)
            {
                if (paramSegmentsOrdered == null)
                    return null;
                var beams = beamsetToParamBeamMapping.Select(i => scanParamsToUpdate.Beams[paramSegmentsOrdered[i].Item1]
                                                                                    .WithOriginRay(InPieceRays[i])).ToImmutableArray();
                // Beam skew follows the rendered probe: a mirrored probe gives Skew270_Right,
                // otherwise Skew90_Left.
                scanParamsToUpdate = scanParamsToUpdate.With(Beams: beams, 
                    BeamSkew: beamsetRenderResult.PAProbeConfig.Probe.Mirrored ? BeamSkews.Skew270_Right : BeamSkews.Skew90_Left);
                return scanParamsToUpdate;
            }
        }


        /// <summary>
        /// Outcome of a beamset check: valid means the imported parameters already line up,
        /// possibly after an index offset shift stored in scanParamsChangedToMatchBeamsset;
        /// otherwise the two optional fields offer a parameter rewrite and a beamset setter, either
        /// of which may be null.
        /// </summary>
        public class CheckBeamsetResult
        {
            public bool valid;
            public PAScanParameters scanParamsChangedToMatchBeamsset;
            public Action<PABeamset> setBeamsetToMatchParams;

            public CheckBeamsetResult()
            {
            }

            public CheckBeamsetResult(bool valid, PAScanParameters scanParamsChanged, Action<PABeamset> setBeamset)
            {
                this.valid = valid;
                this.scanParamsChangedToMatchBeamsset = scanParamsChanged;
                this.setBeamsetToMatchParams = setBeamset;
            }

            /// <summary>
            /// A new instance on every access, with valid false and both options null, so
            /// LoadNDT_DoBeamsetMatch has nothing to offer and loads the scan as is.
            /// </summary>
            public static CheckBeamsetResult Failed => new CheckBeamsetResult();
        }

        /// <summary>
        /// Checks an imported scan against a compound-S (spread) beamset. The setter it builds is
        /// tried on a rendered clone and kept only if each cloned beam's refracted angle is within
        /// 0.1 of its BeamConfig. The comparison values then choose between valid (starts and ends
        /// within 0.1), a rewrite with the identity mapping, or a rewrite with the rank mapping.
        /// </summary>
        public static CheckBeamsetResult CheckCompoundS(BasicComparisonValues vals)
        {
            if (!(vals.beamset is PABeamsetSpread spreadBs))
                return CheckBeamsetResult.Failed;

            if (vals.beamConfigs == null || vals.beamConfigs.Any(x => x == null))
                return CheckBeamsetResult.Failed;

            Action<PABeamset> setBeamset = null;
            if (vals.beamConfigs.All(x => x != null))
            {
                void MatchBeamsetToParams(PABeamset bmset)
                {
                    var spreadBsx = bmset as PABeamsetSpread;
                    spreadBsx.CompoundS_Spacing = true;
                    // With Skew270_Right and angles 40, 50, 60, the signed values are -40, -50,
                    // -60, so AngleMin = -60 and AngleMax = -40; the beams they come from also
                    // supply StartElement and EndElement.
                    var flip = vals.scanParams.BeamSkew == BeamSkews.Skew270_Right ? -1 : 1;
                    var min = (from b in vals.scanParams.Beams.Select((beam, i) => (beam, i)) orderby b.beam.Angle_deg * flip select b).First();
                    var max = (from b in vals.scanParams.Beams.Select((beam, i) => (beam, i)) orderby b.beam.Angle_deg * flip descending select b).First();
                    spreadBsx.AngleMin = (float)min.beam.Angle_deg * flip;
                    spreadBsx.AngleMax = (float)max.beam.Angle_deg * flip;
                    // Even spacing over n beams: AngleMin 40, AngleMax 70 and 31 beams give a step
                    // of 1; a single beam gives 0/0, which is NaN in float arithmetic.
                    spreadBsx.AngleStep = (spreadBsx.AngleMax - spreadBsx.AngleMin) / (vals.scanParams.Beams.Length - 1);
                    spreadBsx.ApertureElements = 1;
                    // BeamConfig element indices are rounded and shifted by one, so element index
                    // 0 becomes StartElement 1.
                    spreadBsx.StartElement = (int) Math.Round(vals.beamConfigs[min.i].elementIndex + 1);
                    spreadBsx.EndElement = (int) Math.Round(vals.beamConfigs[max.i].elementIndex + 1);
                }
                setBeamset = MatchBeamsetToParams;
            }

            // The setter runs on a rendered clone, so its beams can be compared with the
            // BeamConfigs while the beamset under test is not reconfigured.
            var bs = spreadBs.Clone();
            setBeamset.Invoke(bs);
            bs.RenderToLayer();

            var testBeams = bs.Beams.ToArray();
            // The i-th rendered beam is compared with the i-th BeamConfig; any gap above 0.1 drops
            // the setter, so CanBeCompoundS reports false and Modify Beamset is not offered.
            if (vals.beamConfigs.Select((b, i) => Math.Abs(b.refractedAngle - testBeams[i].RefractedAngle)).Any(x => x > .1))
                setBeamset = null;


            if (vals.BeamsetToParamBeamMapping == null) // if beams don't map, change beamset
            {
                // With no mapping the beam counts must match or nothing is offered; otherwise the
                // parameters are rewritten with the identity mapping and marked not valid.
                if (spreadBs.NumBeams != vals.scanParams.Beams.Length)
                    return CheckBeamsetResult.Failed;
                var scanParamsChanged = vals.ChangeParams(vals.scanParams, Enumerable.Range(0, vals.scanParams.Beams.Length).ToArray());
                return new CheckBeamsetResult(false, scanParamsChanged, setBeamset);
            }
            else if (vals.MaxSegmentEndDistance < 0.1 && vals.MaxSegmentStartDistance < 0.1)
            {
                // Once segments agree within 0.1 only the X shift remains; under 0.1 the
                // parameters are kept, otherwise it is added to IndexOffset_mm, e.g. 2.0 with
                // xoffset 1.5 becomes 3.5.
                var scanParamsToUse = Math.Abs(vals.xoffset) < 0.1 ? vals.scanParams : vals.scanParams.WithUpdateIndexOffset(vals.scanParams.IndexOffset_mm + vals.xoffset);
                return new CheckBeamsetResult(true, scanParamsToUse, setBeamset);
            }
            else
            {
                // indexOffset messes things up by translating everything over.
                var scanParamsChanged = vals.ChangeParamsUsingBeamsetToParamMapping(vals.scanParams);
                return new CheckBeamsetResult(false, scanParamsChanged, setBeamset);
            }
        }

        /// <summary>
        /// Builds a fresh sectorial beamset on the document's subject piece with the scan's beam
        /// count, renders and checks it, and reports only whether a setter exists; for sectorial
        /// that holds whenever every beam traced back to the transducer.
        /// </summary>
        public static bool CanBeSectorial(PAScanParameters scanParams, PAProbe probe)
        {
            var bsl = new PABeamsetSectorial(Controller.Document.SubjectPiece, probe);
            bsl.NumBeams = scanParams.Beams.Length;
            bsl.RenderToLayer();

            var vals = new BasicComparisonValues(bsl, probe, scanParams);

            var canBeValid = CheckSectorial(vals);

            return canBeValid.setBeamsetToMatchParams != null;
        }

        /// <summary>
        /// Same test for a linear beamset; CheckLinear builds a setter only when every imported
        /// beam has exactly the same Angle_deg.
        /// </summary>
        public static bool CanBeLinear(PAScanParameters scanParams, PAProbe probe)
        {
            var bsl = new PABeamsetLinear(Controller.Document.SubjectPiece, probe);
            bsl.NumBeams = scanParams.Beams.Length;
            bsl.RenderToLayer();

            var vals = new BasicComparisonValues(bsl, probe, scanParams);
            var canBeValid = CheckLinear(vals);

            return canBeValid.setBeamsetToMatchParams != null;
        }

        /// <summary>
        /// Same test for a compound-S beamset; the setter must also reproduce each refracted angle
        /// within 0.1 after rendering.
        /// </summary>
        public static bool CanBeCompoundS(PAScanParameters scanParams, PAProbe probe)
        {
            var spreadBs = new PABeamsetSpread(Controller.Document.SubjectPiece, probe);
            spreadBs.NumBeams = scanParams.Beams.Length;
            spreadBs.RenderToLayer();

            var vals = new BasicComparisonValues(spreadBs, probe, scanParams);
            var canBeValid = CheckCompoundS(vals);

            return canBeValid.setBeamsetToMatchParams != null;
        }

        /// <summary>
        /// Checks against a sectorial beamset with a 0.5 tolerance instead of 0.1. Unlike
        /// CheckCompoundS, the setter is not tried on a clone, and a beam-count mismatch returns
        /// the setter alone with no parameter rewrite.
        /// </summary>
        public static CheckBeamsetResult CheckSectorial(BasicComparisonValues vals)
        {
            if (!(vals.beamset is PABeamsetSectorial spreadBs))
                return CheckBeamsetResult.Failed;

            if (vals.beamConfigs == null || vals.beamConfigs.Any(x => x == null))
                return CheckBeamsetResult.Failed;
            
            Action<PABeamset> setBeamset = null;
            if (vals.beamConfigs.All(x => x != null))
            {
                void MatchBeamsetToParams(PABeamset spreadBsx)
                {
                    var sectorialBsx = spreadBsx as PABeamsetSectorial;
                    if (sectorialBsx == null)
                        throw new ApplicationException();
                    // Same signed ordering as in CheckCompoundS; this setter fixes the beam count,
                    // both angle limits and the start element from the minimum-angle beam, and
                    // sets no angle step or end element.
                    var flip = vals.scanParams.BeamSkew == BeamSkews.Skew270_Right ? -1 : 1;
                    var angleTuples = vals.scanParams.Beams.Select((beam, i) => (beam: beam, i:i));
                    var min = (from b in angleTuples orderby b.beam.Angle_deg * flip select b).First();
                    var max = (from b in angleTuples orderby b.beam.Angle_deg * flip descending select b).First();

                    sectorialBsx.NumBeams = vals.scanParams.Beams.Length;
                    sectorialBsx.AngleMin = (float)min.beam.Angle_deg * flip;
                    sectorialBsx.AngleMax = (float)max.beam.Angle_deg * flip;
                    sectorialBsx.ApertureElements = 1;
                    sectorialBsx.StartElement = (int)Math.Round(vals.beamConfigs[min.i].elementIndex + 1);
                }
                setBeamset = MatchBeamsetToParams;
            }

            if (vals.scanParams.Beams.Length != spreadBs.NumBeams)
                return new CheckBeamsetResult(false, null, setBeamset);
            else if (vals.BeamsetToParamBeamMapping == null) // if beams don't map, change beamset
            {
                var scanParamsChanged = vals.ChangeParams(vals.scanParams, Enumerable.Range(0, vals.scanParams.Beams.Length).ToArray());
                return new CheckBeamsetResult(false, scanParamsChanged, setBeamset);
            }
            else if (vals.MaxSegmentEndDistance < 0.5 && vals.MaxSegmentStartDistance < 0.5)
            {
                var scanParamsToUse = Math.Abs(vals.xoffset) < 0.5 ? vals.scanParams : vals.scanParams.WithUpdateIndexOffset(vals.scanParams.IndexOffset_mm + vals.xoffset);
                return new CheckBeamsetResult(true, scanParamsToUse, setBeamset);
            }
            else
            {
                // indexOffset messes things up by translating everything over.
                var scanParamsChanged = vals.ChangeParamsUsingBeamsetToParamMapping(vals.scanParams);
                return new CheckBeamsetResult(false, scanParamsChanged, setBeamset);
            }
        }

        public static CheckBeamsetResult CheckLinear(BasicComparisonValues vals)
        {
            // Uses the same 0.5 tolerances as CheckSectorial; a setter is built only when all
            // imported beams share one Angle_deg, compared exactly, because the linear beamset
            // receives a single RefractedAngle.
            if (!(vals.beamset is PABeamsetLinear spreadBs))
                return CheckBeamsetResult.Failed;

            if (vals.beamConfigs == null || vals.beamConfigs.Any(x => x == null))
                return CheckBeamsetResult.Failed;
            
            var sameAngle = vals.scanParams.Beams.All(b => vals.scanParams.Beams[0].Angle_deg == b.Angle_deg);
            Action<PABeamset> setBeamset = null;
            if (sameAngle && vals.beamConfigs.All(x => x != null))
            {
                void MatchBeamsetToParams(PABeamset spreadBsx)
                {
                    var linearBsx = spreadBsx as PABeamsetLinear;
                    if (linearBsx == null)
                        throw new ApplicationException();

                    var flip = vals.scanParams.BeamSkew == BeamSkews.Skew270_Right ? -1 : 1;
                    // Beams are ranked by origin X times flip, so the start element comes from the
                    // leftmost origin, or the rightmost for Skew270_Right; that beam's re-signed
                    // angle becomes RefractedAngle.
                    var min = (from b in vals.scanParams.Beams.Select((beam, i) => (beam, i)) orderby b.beam.Origin_mm.X * flip select b).First();
                    var max = (from b in vals.scanParams.Beams.Select((beam, i) => (beam, i)) orderby b.beam.Origin_mm.X * flip descending select b).First();

                    linearBsx.NumBeams = vals.scanParams.Beams.Length;
                    linearBsx.RefractedAngle = (float)min.beam.Angle_deg * flip;
                    linearBsx.ApertureElements = 1;
                    linearBsx.StartElement = (int)Math.Round(vals.beamConfigs[min.i].elementIndex + 1);
                }
                setBeamset = MatchBeamsetToParams;
            }

            if (vals.scanParams.Beams.Length != spreadBs.NumBeams)
                return new CheckBeamsetResult(false, null, setBeamset);
            else if (vals.BeamsetToParamBeamMapping == null) // if beams don't map, change beamset
            {
                var scanParamsChanged = vals.ChangeParams(vals.scanParams, Enumerable.Range(0, vals.scanParams.Beams.Length).ToArray());
                return new CheckBeamsetResult(false, scanParamsChanged, setBeamset);
            }
            else if (vals.MaxSegmentEndDistance < 0.5 && vals.MaxSegmentStartDistance < 0.5)
            {
                var scanParamsToUse = Math.Abs(vals.xoffset) < 0.5 ? vals.scanParams : vals.scanParams.WithUpdateIndexOffset(vals.scanParams.IndexOffset_mm + vals.xoffset);
                return new CheckBeamsetResult(true, scanParamsToUse, setBeamset);
            }
            else
            {
                // indexOffset messes things up by translating everything over.
                var scanParamsChanged = vals.ChangeParamsUsingBeamsetToParamMapping(vals.scanParams);
                return new CheckBeamsetResult(false, scanParamsChanged, setBeamset);
            }
        }

        /// <summary>
        /// Reconciles one imported scan with a beamset and returns the parameters to load, or null
        /// when the scan is null, the beamset type has no check, or the choice dialog closes
        /// without a pick. Parameters are normalized, moved into the probe frame, compared on
        /// cloned probe and beamset, then accepted, offered as choices, or loaded as is. Modify
        /// Beamset changes the beamset passed in, not the clone.
        /// </summary>
        public static PAScanParameters LoadNDT_DoBeamsetMatch(PABeamset beamset, BasicPAScanData scan)
        {
            if (scan == null)
                return null;

            // Index offset is cleared and a right-skewed scan is mirrored about X = 0 before the
            // probe's front-bottom transform places it in the probe frame.
            var noOffsetParams = scan.ScanParams.WithUpdateIndexOffset(0);
            var unflippedParams = noOffsetParams.BeamSkew == BeamSkews.Skew270_Right ? noOffsetParams.Transformed(Transformation2D.FlipX(0)) : noOffsetParams;
            var probeTransform = new Transformation2D(beamset.Probe.GetFrontBottomTransformMatrix().CopyFromMe());
            var scanParams = unflippedParams.Transformed(probeTransform);

            // Probe and beamset are cloned and linked only to each other, so rendering for the
            // check is done on copies rather than on the beamset passed in.
            var probeCopy = beamset.Probe.Clone() as PAProbe;
            probeCopy.Beamsets.Clear();
            var beamsetCopy = beamset.Clone();
            beamsetCopy.Probe = probeCopy;
            probeCopy.Beamsets.Add(beamsetCopy);
            beamsetCopy.RenderToLayer();

            var vals = new BasicComparisonValues(beamsetCopy, probeCopy, scanParams);
            // Only linear, sectorial and spread beamsets have a check; any other type returns
            // null.
            var result = beamsetCopy is PABeamsetLinear ? CheckLinear(vals)
                       : beamsetCopy is PABeamsetSectorial ? CheckSectorial(vals)
                       : beamsetCopy is PABeamsetSpread ? CheckCompoundS(vals)
                       : null;
            if (result == null)
                return null;

            var chosen = false;
            if (result.valid)
            {
                scanParams = result.scanParamsChangedToMatchBeamsset;
                chosen = true;
            }
            else
            {
                // Each option carries a title, a description and the action run when picked; the
                // first tuple element is null in every entry.
                var options = new List<(NDTImportScanResult, string, string, Action)>();
                if (result.setBeamsetToMatchParams != null)
                    options.Add((null,
                                 StaticLocalization.GetLocalizedString("$2330 Modify Beamset"),
                                 StaticLocalization.GetLocalizedString("$2333 Modify the beamset to match the imported data"),
                                 () =>
                                 {
                                     // Applies the setter to the caller's beamset and leaves
                                     // scanParams as transformed above.
                                     result.setBeamsetToMatchParams(beamset);
                                     chosen = true;
                                 }));
                if (result.scanParamsChangedToMatchBeamsset != null)
                    options.Add((null,
                                 StaticLocalization.GetLocalizedString("$2331 Modify Scan Parameters"),
                                 StaticLocalization.GetLocalizedString("$2334 Modify the scan parameters to match the beamset"),
                                 () =>
                                 {
                                     // scanParams is captured by the lambda, so picking this
                                     // option changes the value returned below.
                                     scanParams = result.scanParamsChangedToMatchBeamsset;
                                     chosen = true;
                                 }));
                // Load As Is is added only when another choice exists; with none, the scan is
                // loaded as is without asking.
                if (options.Any())
                {
                    options.Add((null,
                                 StaticLocalization.GetLocalizedString("$2332 Load As Is"),
                                 StaticLocalization.GetLocalizedString("$2335 Load the data as is (the data will not match the beamset)"),
                                 () =>
                                 {
                                     chosen = true;
                                 }));
                    var frm = new frmNDTDataImport();
                    frm.LoadStuff(null, options, () => frm.Close());
                    frm.ShowDialog();
                }
                else
                    chosen = true;
            }

            // chosen stays false only when the dialog closed without any option action running,
            // which cancels the import.
            if (!chosen)
                return null;
            return scanParams;
        }


        /// <summary>
        /// Everything the viewer needs for one segment layout: grid volume and its 2D rectangle,
        /// beams, original scan, a slice-image builder taking slice index, maximum amplitude,
        /// dynamic range in dB and threshold, a side-position-to-slice converter, and the per-layer
        /// data the builder draws from.
        /// </summary>
        public class NDTImportData
        {
            public Rectangle2D ImageRectangle;
            public GridVolume GridVol;
            public PAScanBeam2D[] Beams;
            public Func<(int sliceIndex, float maxAmplitudeRegardless, float showingDynamicRange_dB, Percent showingThreshold), esgImage2> BuildImage;
            public BasicPAScanData ScanData;
            public Func<double, int> SidePositionToSliceIndex;
            public List<(BasicPAScanData ScanData, PAScanBuilderParams builderParams)> ByDepth;
        }

        /// <summary>
        /// Holds the unfolded and folded layouts as task wrappers, their bounding boxes, which are
        /// known before those tasks finish, and the original scan task both layouts wait on.
        /// </summary>
        public class NDTImportResult
        {
            public ITaskWrapper<NDTImportData> Unfolded { get; }
            public ITaskWrapper<NDTImportData> Folded { get; }

            public BoundingBox3D bboxUnfolded { get; }
            public BoundingBox3D bboxFolded { get; }

            public ITaskWrapper<BuildScanDataResult> buildScanResult { get; }

            public NDTImportResult(ITaskWrapper<NDTImportData> Unfolded, ITaskWrapper<NDTImportData> Folded, BoundingBox3D bboxUnfolded, BoundingBox3D bboxFolded, ITaskWrapper<BuildScanDataResult> buildScanResult)
            {
                this.Unfolded = Unfolded;
                this.Folded = Folded;
                this.bboxFolded = bboxFolded;
                this.bboxUnfolded = bboxUnfolded;
                this.buildScanResult = buildScanResult;
            }
        }

        public class BuildScanDataResult
        {
            public BasicPAScanData data;
            public IReadOnlyList<AScan.AScanHit>[] optionalHitsByBeamIndex;
            public PABeamsetRenderResult renderResult;
        }

        /// <summary>
        /// One time window of one beam to cut from the original A-scans: times are relative to the
        /// original beam's origin, originalBeamIndex picks the A-scans, and depth with
        /// sourceGraphic form the key grouping segments into one image layer.
        /// </summary>
        public class NDTBeamSegment
        {
            public PAScanBeam2D beam {get;}
            public int depth {get;}
            public int originalBeamIndex {get;}
            public double startTime_s {get;}
            public double length_s {get;}
            public double endTime_s => startTime_s + length_s;
            public Object sourceGraphic {get;}

            public NDTBeamSegment(PAScanBeam2D beam, int depth, int originalBeamIndex, double startTime_s, double length_s, Object sourceGraphic)
            {
                this.beam = beam;
                this.depth = depth;
                this.originalBeamIndex = originalBeamIndex;
                this.startTime_s = startTime_s;
                this.length_s = length_s;
                this.sourceGraphic = sourceGraphic;
            }
        }

        /// <summary>
        /// Prepares two views of one scan: unfolded, one segment per beam covering its gate from
        /// OriginToGate_s for GateLength_s, and folded, where FoldBeamData cuts each beam along its
        /// ray-traced bounces. Both use the beamset's current render result, cap the grid at 1200
        /// by 1200 and wait on the same originalScan task.
        /// </summary>
        public static NDTImportResult LoadNDT(PABeamset beamset, ITaskWrapper<BuildScanDataResult> originalScan, PAScanParameters scanParams)
        {
            var beamSegments = scanParams
                              .Beams.Select((b, i) => new NDTBeamSegment(b, 0, i, b.OriginToGate_s, b.GateLength_s, null))
                              .ToList();

            // The builder turns a 3D ray into a UT beam set up for receiving, since
            // isForTransducerTransmit is false; FoldBeamData traces it to find the bounces.
            var builder = beamset.GetBuildUTBeam3D(isForTransducerTransmit: false);

            var beamSegmentsFolded = scanParams
                                    .Beams
                                    .SelectMany((b, i) => FoldBeamData(b, i, builder))
                                    .ToList();

            var renderResult = beamset.GetCurrRenderResult();

            var unfolded = CreateNDTImportData(renderResult, scanParams, originalScan, beamSegments, maxResolution: (1200, 1200));
            var folds = CreateNDTImportData(renderResult, scanParams, originalScan, beamSegmentsFolded, maxResolution: (1200, 1200));

            return new NDTImportResult(unfolded.data, folds.data, unfolded.bbox, folds.bbox, originalScan);
        }

        /// <summary>
        /// Computes the bounding box at once from segment geometry and slice range, and wraps the
        /// heavy work in a TaskWrapper. Inside, it waits for the original scan, cuts each segment's
        /// window from its source beam's A-scans, groups segments by depth and source graphic into
        /// separate BasicPAScanData layers, and returns a BuildImage function that draws one slice
        /// by combining those layers.
        /// </summary>
        public static (ITaskWrapper<NDTImportData> data, BoundingBox3D bbox) CreateNDTImportData(
            PABeamsetRenderResult renderResult,
            PAScanParameters scanParams,
            ITaskWrapper<BuildScanDataResult> originalScan,
            IEnumerable<NDTBeamSegment> beamSegments,
            (int x, int y)? maxResolution = default)
        {
            var allBeams = beamSegments.Select(x => x.beam).ToImmutableArray();

            var unfoldedScan = new TaskWrapper<NDTImportData, object>(report =>
            {
                report.Report(Percent.Zero);

                // The original scan's progress fills the first 70% of this task's progress, and
                // the wait ensures its data exists before slicing.
                report.UseSubCalculation(originalScan, Percent.FromPercent(70));
                Task.WaitAll(originalScan.Task);

                var ogScan = originalScan.Task.Result?.data;

                // A finished original scan without data gives a null NDTImportData rather than an
                // exception.
                if (ogScan == null)
                    return null;
                // One grid volume covers every segment beam, so all layers render onto the same
                // pixel grid and can be combined element by element.
                var gridVol = PAScanBuilderParams.CalcGridVolume(allBeams, scanParams.ScanPositions, maxResolution);

                var allAscansByBeamIndex = ogScan.ScanParams.Beams.Select((b, i) => ogScan.GetAscansByBeamIndex(i)).ToArray();

                var byDepth = beamSegments
                             .GroupBy(seg => (seg.depth, seg.sourceGraphic))
                             .Select(beamGroup =>
                              {
                                  var groupBeams = beamGroup.ToList();
                                  var originalGroupBeams = groupBeams.Select(seg => seg.beam).ToImmutableArray();

                                  // if there aren't enough samples, can't do anything
                                  if (originalGroupBeams.Count(b => b.SampleCount > 1) < 2)
                                      return (null, null);

                                  // With maxResolution, each group picks a new sample frequency
                                  // from its beams and the grid size, and every scan beam and its
                                  // data are resampled to it. In both branches originalGroupBeams
                                  // is replaced by the full scan beam list, so it is indexed by
                                  // originalBeamIndex, not by position in the group.
                                  Func<float[], float[]>[] resampleOriginalBeams = null;
                                  ImmutableArray<PAScanBeam2D> groupBeamsToUse;
                                  if (maxResolution.HasValue)
                                  {
                                      var newFreq = BasicPAScanData.Resample(groupBeams.Select(seg => seg.beam), maxResolution.Value.x, maxResolution.Value.y);
                                      groupBeamsToUse = originalGroupBeams.Select(b => BasicPAScanData.ResampleBeam(b, newFreq)).ToImmutableArray();
                                      originalGroupBeams = scanParams.Beams.Select(b => BasicPAScanData.ResampleBeam(b, newFreq)).ToImmutableArray();
                                      resampleOriginalBeams = scanParams.Beams.Select(b => BasicPAScanData.ResampleBeamData(b, newFreq)).ToArray();
                                  }
                                  else
                                  {
                                      groupBeamsToUse = originalGroupBeams;
                                      originalGroupBeams = scanParams.Beams;
                                  }

                                  // Each layer keeps the scan's positions and settings but swaps
                                  // in the group's beams.
                                  var scanParamsForSegment = scanParams.With(Beams: groupBeamsToUse);
                                  var builderParams = new PAScanBuilderParams(gridVol, groupBeamsToUse, scanParams.ScanPositions);

                                  var newAscans = groupBeams.Select(vals =>
                                  {
                                      var beam = originalGroupBeams[vals.originalBeamIndex];
                                      var allAscans = allAscansByBeamIndex[vals.originalBeamIndex].Select((ascan) =>
                                      {
                                          if (resampleOriginalBeams != null)
                                              ascan = resampleOriginalBeams[vals.originalBeamIndex](ascan);
                                          // The window's times become sample indices on the
                                          // possibly resampled source beam and are clamped to the
                                          // A-scan; with 512 samples, a window mapping to -3..520
                                          // keeps samples 0..511, both ends inclusive.
                                          var startIndex = beam.SampleIndex_TimeFromOrigin(vals.startTime_s);
                                          var endIndex = beam.SampleIndex_TimeFromOrigin(vals.endTime_s);
                                          endIndex = Math.Min(ascan.Length - 1, endIndex);
                                          startIndex = Math.Max(0, startIndex);
                                          var newAscan = ascan.ArraySlice(startIndex, endIndex - startIndex + 1);
                                          // assume for now endTime_s >= beam.EndTime_s (othwerwise would be built in first scan)
                                          return newAscan;
                                      }).ToArray();
                                      return allAscans;
                                  }).ToList();

                                  // A-scans are listed per segment in the same order as
                                  // groupBeamsToUse, which the layer's builder parameters index.
                                  var newData = BasicPAScanData.BuildDataFromDataOrderedByBeam(newAscans);

                                  // The layer inherits gain, screen-height scale and data type
                                  // from the original scan.
                                  return (ScanData: new BasicPAScanData(scanParamsForSegment, newData, ogScan.UserGain, ogScan.ScaleToPercentScreenHeight, ogScan.AScanDataType), builderParams);
                              })
                             .Where(x => x.Item1 != null)
                             .ToList();

                var bbox = gridVol.GetBoundingBox3D();
                // The image is built in the grid's frame and then mapped with the inverse of the
                // rendered probe's front-bottom transform.
                var xform = renderResult.ProbeRenderResult.FrontBottomTransformMatrixInverse;
                Func<(int sliceIndex, float maxAmplitudeRegardless, float showingDynamicRange_dB, Percent showingThreshold), esgImage2> buildImage = vals =>
                {
                    var (sliceIndex, maxAmplitudeRegardless, showingDynamicRange_dB, showingThreshold) = vals;
                    // The slice index is clamped to the first layer's slice count, e.g. 250 with
                    // 200 slices becomes 199; First throws when there are no layers.
                    var xCount = byDepth.First().ScanData.ScanParams.SliceCount;
                    sliceIndex = Math.Max(0, Math.Min(xCount - 1, sliceIndex));
                    // The threshold is a fraction of the maximum amplitude: 20% of 100 makes
                    // values below 20 transparent.
                    var threshold = showingThreshold.AsUnitInterval * maxAmplitudeRegardless;
                    var pal = new ESPalette(StandardPalettes.BWR);
                    pal.MaxValue = maxAmplitudeRegardless;
                    pal.MinValue = 0;
                    pal.SetTransparentBeforeValue((float)threshold);

                    // Values are multiplied by the dynamic-range factor and the scan's
                    // percent-screen-height scale before colouring.
                    var mult = Decibels.GetDbMultiplierF(showingDynamicRange_dB) * (float)ogScan.ScaleToPercentScreenHeight;

                    MemoryStream stream;
                    // A single layer is drawn straight to a stream; several layers are reduced to
                    // their per-pixel maximum starting from 0, so overlapping folds show the
                    // strongest value, then coloured with the scaled value capped at
                    // maxAmplitudeRegardless and saved as PNG.
                    if (byDepth.Count == 1)
                    {
                        var pal2 = pal.Colors.ToArray();
                        var x = byDepth.First();
                        stream = x.builderParams.BuildXYBitmapNoRegMemoryStream(x.ScanData, sliceIndex, pal2, maxAmplitudeRegardless, mult);
                    }
                    else
                    {
                        var allSlices = byDepth.Select(group => group.builderParams.BuildSliceData(group.ScanData, sliceIndex)).ToList();
                        var img = allSlices.AggregateElementWise(() => 0f , Math.Max);
                        var newBitmap = new Bitmap(img.GetLength(0), img.GetLength(1));
                        newBitmap.SetPixels_YUp((i, j) => pal.ValueColor(Math.Min(img[i, j] * mult, maxAmplitudeRegardless)));
                        stream = new MemoryStream();
                        newBitmap.Save(stream, ImageFormat.Png);
                    }

                    var box = gridVol.GetBoundingBox2D();
                    // Placement matches BuildImage: X1 to X2 on the box's middle Y line with the
                    // box height.
                    var yCenter = (box.Y1 + box.Y2)/2;
                    var img2 = new esgImage2(box.X1, yCenter, box.X2, yCenter, box.Height, stream);
                    img2.Transform(xform);
                    return img2;
                };

                return new NDTImportData
                       {
                           BuildImage = buildImage,
                           Beams = allBeams.ToArray(),
                           GridVol = gridVol,
                           ImageRectangle = new Rectangle2D(gridVol.GetBoundingBox2D()),
                           ScanData = ogScan,
                           SidePositionToSliceIndex = sidePosition => gridVol.WorldToPixel_Z(sidePosition),
                           ByDepth = byDepth
                       };
            }, new object());
            // The box spans every segment beam's start and end points in 2D and SliceStart_mm to
            // LastSlicePosition in the third axis, and is available before the task has run.
            var beamsBox = new BoundingBox2D(allBeams.Select(x => x.BeamSegment()).SelectMany(x => new[] {x.StartPoint, x.EndPoint}));
            return (data: unfoldedScan, bbox: new BoundingBox3D(beamsBox, new[] {scanParams.SliceStart_mm, scanParams.LastSlicePosition}));
        }

        /// <summary>
        /// Cuts one beam's gate window into pieces following its ray-traced path. The gate ray is
        /// traced in shear mode; WalkTree gives each node the arrival time at its parent and passes
        /// the node's own arrival time to its children. Each leg overlapping the window becomes a
        /// sub-beam starting where that leg starts, tagged with the node's Skip and the geometry
        /// hit by the parent's incoming leg.
        /// </summary>
        public static IEnumerable<NDTBeamSegment> FoldBeamData(PAScanBeam2D beam, int beamIndex, Func<ImmutableRay3D, UTBeam3D> getUTBeam)
        {
            // Fixed to true: tracing starts at the gate ray and times count from the gate, so the
            // window runs from 0 to GateLength_s.
            var notFurtherThanGate = true;

            var plainRay = notFurtherThanGate ? beam.GateRay_mm : beam.OriginRay_mm;
            var ray1 = plainRay.ToVRay3D()
                               .SwapYZ();
            var utBeam = getUTBeam(ray1);
            var utBeam2 = utBeam.With(SoundMode: SoundModes.Shear);
            var tree = RayTracer3D.TraceRay(utBeam2);

            var result = new List<NDTBeamSegment>();

            var beamStartTime = notFurtherThanGate ? 0 : beam.OriginToGate_s;
            var beamEndTime = beamStartTime + beam.GateLength_s;

            tree.RootNode.WalkTree(
                (nd, startTime_s) =>
                {
                    // Travel length in mm becomes seconds: 30 mm at 3200 m/s gives 30 / 1000 /
                    // 3200 = 9.375e-6 s.
                    var durationInMat_s = nd.Incoming.TravelLength / 1000 / beam.Velocity_m_s;

                    var newStartTime = startTime_s + durationInMat_s;

                    var segmentEndTime_s = newStartTime;

                    // A leg is kept only if it overlaps the window; one ending exactly at the
                    // window start or starting exactly at its end is skipped.
                    if (startTime_s < beamEndTime && segmentEndTime_s > beamStartTime)
                    {
                        var ray2 = nd.Incoming.StartRay.SwapYZ();
                        // For a leg that began before the window, the ray start moves forward by
                        // the distance covered during the wait, converted to mm, and its start
                        // time becomes the window start.
                        if (startTime_s < beamStartTime)
                        {
                            var wait = beamStartTime - startTime_s;
                            var distanceToStartIgnoring = beam.Velocity_m_s * wait * 1000;
                            ray2 = ray2.AddedDistance(distanceToStartIgnoring);
                            startTime_s = beamStartTime;
                        }

                        if (segmentEndTime_s > beamEndTime)
                            segmentEndTime_s = beamEndTime;

                        // Sample count rounds up, so a 2.01e-6 s leg at 5e-8 s resolution gives 41
                        // samples.
                        var newSampleCount = (int) Math.Ceiling((segmentEndTime_s - startTime_s) / beam.SampleResolution_s);
                        // The sub-beam keeps resolution, velocity and gain, has zero time offset
                        // and an identifier built from the beam's identifier and the leg start
                        // time.
                        var beam2D = new PAScanBeam2D(ray2.ToVRay2DXY(), 0, beam.SampleResolution_s, newSampleCount, beam.Identifier + "subbeam " + startTime_s, 0, beam.Velocity_m_s, beam.Gain);
                        // The times are shifted back to origin-relative by adding OriginToGate_s.
                        // The length field is the segment duration, so endTime_s lands on the
                        // segment end.
                        result.Add(new NDTBeamSegment(beam2D, nd.Parameters.Skip, beamIndex, startTime_s + beam.OriginToGate_s, segmentEndTime_s - startTime_s, nd.Parent?.Incoming?.IntersectGeometry));
                    }

                    // Children get this node's arrival time whether or not the leg was kept, so
                    // later legs keep correct times.
                    return newStartTime;
                }, 0.0, includeStartNode: false);


            return result;
        }
    }
}
