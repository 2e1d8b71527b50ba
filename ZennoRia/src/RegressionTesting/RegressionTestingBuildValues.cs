/*
 * Collects a flat, ordered sequence of named WorkspaceValue comparisons from the open document for
 * regression testing. BuildWorkspaceValues is the entry point. It requests a render, then walks
 * the visible PA probes with their visible beamsets and beams, then the visible UT probes, then
 * the subject piece boundary and material, and finally the weld. All helpers read the shared
 * Controller.Document. Every method returning IEnumerable is an iterator, so nothing runs,
 * including the render request, until the sequence is enumerated.
 */
using ZennoRia.Modules.FocalLaw;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.Base;
using MiraRa;
using MiraRa._3D;
using MathUtils;
using NDTLib;
using System.Collections.Generic;
using System.Linq;
using ZennoRia.UTObjects.Weld;
using ZennoRia.UTObjects.Weld.Regions;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using ZennoRia.UTObjects.PhasedArray3D;

namespace ZennoRia.RegressionTesting {
    /// <summary>
    /// A static holder; the comparison helpers live in the nested BuildWorkspace class.
    /// </summary>
    public static class RegressionTestingBuildValues {
        public static class BuildWorkspace
        {
            /// <summary>
            /// This tolerance is passed to every L2Compare and ClosedCurvePointsCompare call here.
            /// ExactCompare values get no tolerance.
            /// </summary>
            public const double DefaultTolerance = 0.0001;
            /// <summary>
            /// Static and writable. It is read on every GetWorkspaceValues(id, context) call, so
            /// reassigning it changes the view point of all later scalar collection.
            /// </summary>
            public static BeamTreeViewPoints SideViewPoint = BeamTreeViewPoints.Side;

            /// <summary>
            /// Builds BeamTreeProperties from the context, the given view point and the current
            /// subject piece config, then stores eleven scalars under fixed string keys. Writing
            /// the same key twice would overwrite rather than add. The last entry is keyed
            /// GetWedgeFrontX_XYPlane although its value comes from GetWedgeFrontX_XZPlane, and
            /// only the key string reaches the comparison names.
            /// </summary>
            public static IDictionary<string, double> GetBeamTreeContextScalars(IBeamTreeContext context, BeamTreeViewPoints viewPoint) {
                var beamProps = new BeamTreeProperties(context, viewPoint, Controller.Document.SubjectPiece.GetConfig());
                Dictionary<string, double> result = new Dictionary<string, double>();
                result["BeamSpreadDegrees"] = beamProps.BeamSpreadDegrees();
                result["GetAlphaAngle"] = beamProps.GetAlphaAngle();
                result["GetBeamExitToWedge"] = beamProps.GetBeamExitToWedge();
                result["GetBeamExitToWeld"] = beamProps.GetBeamExitToWeld();
                result["GetNearField"] = beamProps.GetNearField();
                result["GetRefractedAngle"] = beamProps.GetRefractedAngle();
                result["GetRXAngle"] = beamProps.GetRXAngle();
                result["GetSurfaceDistance"] = beamProps.GetSurfaceDistance();
                result["GetTXAngle"] = beamProps.GetTXAngle();
                result["GetVPathDistance"] = beamProps.GetVPathDistance();
                result["GetWedgeFrontX_XYPlane"] = beamProps.GetWedgeFrontX_XZPlane();
                return result;
            }
            /// <summary>
            /// Yields one tolerance comparison per scalar and names each by plain concatenation
            /// with no separator. For example, id "P1 S1 0" and key "GetNearField" give "P1 S1
            /// 0GetNearField".
            /// </summary>
            public static IEnumerable<WorkspaceValue> GetWorkspaceValues(string id, IBeamTreeContext context){
                foreach (var kv in GetBeamTreeContextScalars(context, SideViewPoint))
                    yield return Comparisons.L2Compare(id + kv.Key, kv.Value, DefaultTolerance, false);
            }
            /// <summary>
            /// A null tree still yields a value: an exact match against the string "null" under its
            /// own name. Each call therefore produces exactly one entry, whether or not the tree
            /// exists.
            /// </summary>
            public static WorkspaceValue GetWorkspaceValues(string id, BeamTree bt){
                if (bt == null) return Comparisons.ExactCompare(id + " nullBeamTree", "null", false);
                else return Comparisons.BeamTreeCompare(id + " BeamTree2D", bt, false);
            }
            /// <summary>
            /// Follows the 2D overload, but the name suffixes contain 3D, so a 2D and a 3D entry
            /// for the same id never share a name.
            /// </summary>
            public static WorkspaceValue GetWorkspaceValues(string id, BeamTree3D bt){
                if (bt == null) return Comparisons.ExactCompare(id + " nullBeamTree3D", "null", false);
                else return Comparisons.BeamTreeCompare(id + " BeamTree3D", bt, false);
            }
            /// <summary>
            /// Yields between zero and four delay comparisons, depending on which delay results the
            /// beam holds.
            /// </summary>
            public static IEnumerable<WorkspaceValue> GetWorkspaceDelays(string beamId, PABeam beam){
                // 2D delays are recorded only when the last rendered tree has no 3D builder source
                // and 2D delays exist. The first condition also holds when there is no rendered
                // tree at all. Catch delays are only considered inside this branch.
                if (beam.LastRenderedBeamTree?.sourceBeamTree3dBuilderResult == null && beam.LastCalculatedDelays != null)
                {
                    // Element indices become string keys and each delay is wrapped in a
                    // one-element array. This gives the string-to-double[] shape handed to
                    // L2Compare. Only indices in the aperture are included.
                    var delays2d = beam.LastCalculatedDelays.GetZeroedDelays_us(beam.ApertureElementIndices).ToDictionary(kv => kv.Key.ToString(), kv => new double[] { kv.Value });
                    yield return Comparisons.L2Compare(beamId + " delays2d", delays2d, DefaultTolerance, false);
                    var catchResult = beam?.LastCatchCalculatedDelays;
                    if (catchResult != null){
                        var catchDelays2d = catchResult.GetZeroedDelays_us(beam.CatchApertureElementIndices).ToDictionary(kv => kv.Key.ToString(), kv => new double[] { kv.Value });
                        yield return Comparisons.L2Compare(beamId + " catch delays2d", catchDelays2d, DefaultTolerance, false);
                    }
                }
                // Checked independently of the 2D branch, so a beam can yield 2D delays, 3D
                // delays, both or neither.
                if (beam?.Beam3D?.LastCalculatedDelays3D != null){
                    var result3d = beam.Beam3D.LastCalculatedDelays3D;
                    // Keys are the ToString form of each 3D position index.
                    var delays3d = result3d.GetZeroedDelays(beam.Beam3D.ApertureElementIndices3D).ToDictionary(kv => kv.Key.ToString(), kv => new double[] { kv.Value });
                    yield return Comparisons.L2Compare(beamId + " delays3d", delays3d, DefaultTolerance, false);
                    if (beam.Beam3D.LastCatchCalculatedDelays3D != null){
                        var catchDelays2d = beam.Beam3D.LastCatchCalculatedDelays3D.GetZeroedDelays(beam.Beam3D.CatchApertureElementIndices3D).ToDictionary(kv => kv.Key.ToString(), kv => new double[] { kv.Value });
                        yield return Comparisons.L2Compare(beamId + " catch delays3d", catchDelays2d, DefaultTolerance, false);
                    }
                }
            }
            /// <summary>
            /// Expands a scene material into its ray-trace and true materials, giving three values
            /// each. The literal labels are appended to the prefix.
            /// </summary>
            public static IEnumerable<WorkspaceValue> GetMaterialValues(string prefix, SceneMaterial material){
                foreach (var val in GetMaterialValues(prefix + "RayTraceMatera", material.RayTraceMaterial)) yield return val;
                foreach (var val in GetMaterialValues(prefix + "TrueMaterial", material.TrueMaterial)) yield return val;
            }
            public static IEnumerable<WorkspaceValue> GetMaterialValues(string prefix, NDTMaterial material){
                // Velocities are cast to double and compared exactly, without DefaultTolerance.
                yield return Comparisons.ExactCompare(prefix + "VelocityLong", (double)material.VelocityLong, false);
                yield return Comparisons.ExactCompare(prefix + "VelocityShear", (double)material.VelocityShear, false);
                yield return Comparisons.ExactCompare(prefix + "Name", material.Name, false);
            }
            public static IEnumerable<WorkspaceValue> GetWeldValues(esgAdvancedWeldBevel weld) {
                // Only the weld's ray-trace material is recorded, reached by casting the bevel to
                // esgGraphic.
                foreach (var val in GetMaterialValues("Main weld material ", ((esgGraphic)weld).Material.RayTraceMaterial)) yield return val;
                // Keyed by zone name. ToDictionary throws ArgumentException if two zones share a
                // name, and that ends the enumeration.
                yield return Comparisons.L2Compare("Main weld Zone Targets", weld.Zones.ToDictionary(x => x.Name, x => x.Target.ToPoint2D().ToArray()), DefaultTolerance, false);
                // Yields either two region point comparisons, keyed by region name, or one marker.
                // A bevel without regions is still recorded.
                if (weld.HasRegions){
                    yield return Comparisons.L2Compare(
                        "Main weld regions PointTop",
                        weld.StandardWeldRegions.AllRegionsBottomUp.ToDictionary(x => x.Name, x => x.PointTop.ToPoint2D().ToArray()),
                        DefaultTolerance, false);
                    yield return Comparisons.L2Compare(
                        "Main weld regions PointBottom",
                        weld.StandardWeldRegions.AllRegionsBottomUp.ToDictionary(x => x.Name, x => x.PointBottom.ToPoint2D().ToArray()),
                        DefaultTolerance, false);
                }else{
                    yield return Comparisons.ExactCompare("Main weld no regions", "no regions", false);
                }
            }
            public static IEnumerable<WorkspaceValue> GetWeldValues() {
                // Without an advanced weld, returns a single marker comparison. With one, returns
                // the lazy sequence of the overload above.
                if (Controller.Document.SubjectPiece.HasAdvancedWeld) return GetWeldValues(Controller.Document.SubjectPiece.AdvancedWeldBevel);
                else return new[] { Comparisons.ExactCompare("Weld main not advanced", "not advanced", false) };
            }
            public static IEnumerable<WorkspaceValue> SubjectPieceValues() {
                // Renders the piece scene at enumeration time and uses its basic material geometry
                // for both the boundary and the material values.
                PieceSceneGeometries scene = Controller.Document.SubjectPiece.RenderScene();
                PieceGeometry2D geom = scene.BasicPieceMaterialGeometry;
                var totBound = geom.TotalBoundary;
                // Only Polygon2D and CompositePolygon2D boundaries have their points compared, as
                // a closed curve within DefaultTolerance. Any other boundary type is recorded as
                // the fixed string "other", so its shape is not checked.
                switch (totBound) {
                    case Polygon2D pg:
                        yield return Comparisons.ClosedCurvePointsCompare("TotalBoundary", pg.Points.ToArray(), DefaultTolerance, false);
                        break;
                    case CompositePolygon2D cpg:
                        yield return Comparisons.ClosedCurvePointsCompare("TotalBoundary", cpg.Points.ToArray(), DefaultTolerance, false);
                        break;
                    default:
                        yield return Comparisons.ExactCompare("TotalBoundary", "other", false);
                        break;
                }

                // The subject piece contributes only its true material, under the SubjectPiece-
                // prefix.
                foreach (var val in GetMaterialValues("SubjectPiece-", geom.Material.TrueMaterial)) yield return val;
            }
            /// <summary> The list of all values from this workspace that we want to track. </summary>
            public static IEnumerable<WorkspaceValue> BuildWorkspaceValues() {
                // Runs at the first MoveNext, not when the method is called, because the method is
                // an iterator.
                Controller.RequestRender();
                // Probes, beamsets and beams are visited in the document's own order. Hidden
                // probes and beamsets are skipped along with all their beams.
                foreach (var probe in Controller.Document.PAProbes) {
					if (!probe.DisplayOnDrawing) continue;
                    foreach (var beamset in probe.Beamsets) {
						if (!beamset.DisplayOnDrawing) continue;
						foreach (var beam in beamset.Beams){
							// Builds a space-separated id. For example, probe "P1", beamset "S2"
							// and beam index 3 give "P1 S2 3", which prefixes every name for this
							// beam.
							string beamId = probe.Name + " " + beamset.Label + " " + beam.BeamIndex;
							// Each beam always yields both tree entries, even when one or both
							// trees are null.
							yield return GetWorkspaceValues(beamId, beam.LastRenderedBeamTree);
							yield return GetWorkspaceValues(beamId, beam?.Beam3D?.LastRenderedBeamTree3D);
							// Aperture and catch element indices are compared exactly, as arrays.
							yield return Comparisons.ExactCompare(beamId + " apertureElements", beam.ApertureElementIndices.ToArray(), false);
							yield return Comparisons.ExactCompare(beamId + " catchElements", beam.CatchApertureElementIndices.ToArray(), false);
							// Resolves to the IBeamTreeContext overload, the only one returning a
							// sequence, which adds the eleven side-view scalars.
							foreach (var val in GetWorkspaceValues(beamId, beam))
                                yield return val;
							foreach (var val in GetWorkspaceDelays(beamId, beam))
                                yield return val;
						}
                    }
                }
                foreach (var probe in Controller.Document.UTProbes)
                {
					if (!probe.DisplayOnDrawing) continue;
                    // No separator is used here. For example, name "UT" and ID 7 give "UT7", and
                    // scalar keys are appended directly, as in "UT7NearField".
                    string beamId = probe.Name + probe.ID;
                    var beamTree = probe._lastRenderedBeamTree;
                    yield return GetWorkspaceValues(beamId, beamTree);
                    // The source 3D tree is read only when the 2D tree was built from a 3D builder
                    // result; otherwise a null marker is recorded. A missing beamTree also
                    // records the null marker.
                    yield return GetWorkspaceValues(beamId, (beamTree?.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult)?.SourceTree);
                    // Ten probe properties, each cast to double and compared within
                    // DefaultTolerance.
                    Dictionary<string, double> utScalars = new Dictionary<string, double>();
                    utScalars["BaseAngle"] = (double)probe.BaseAngle;
                    utScalars["BeamAngle"] = (double)probe.BeamAngle;
                    utScalars["BeamSpreadProbe"] = (double)probe.BeamSpreadProbe;
                    utScalars["BeamSpreadPieceCompress"] = (double)probe.BeamSpreadPieceCompress;
                    utScalars["BeamSpreadPieceShear"] = (double)probe.BeamSpreadPieceShear;
                    utScalars["NearField"] = (double)probe.NearField;
                    utScalars["OffsetAngle"] = (double)probe.OffsetAngle;
                    utScalars["TotalTransducerAngle"] = (double)probe.TotalTransducerAngle;
                    utScalars["TransducerAngle"] = (double)probe.TransducerAngle;
                    utScalars["TransverseAngle"] = (double)probe.TransverseAngle;
                    foreach (var kv in utScalars) yield return Comparisons.L2Compare(beamId + kv.Key, kv.Value, DefaultTolerance, false);
                }
                // Piece and weld values come last, after every probe.
                foreach (var x in SubjectPieceValues())
                    yield return x;
                foreach (var x in GetWeldValues())
                    yield return x;

            }

        }
    }
}
