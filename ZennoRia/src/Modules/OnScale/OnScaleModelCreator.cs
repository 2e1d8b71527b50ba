/*
 * Turns a phased-array beamset, the piece geometry and its materials into a JSON simulation model,
 * built from the template Modules\OnScale\New.jfp, and a CSV of per-beam element delays and scale
 * factors. BuildCurrentModel renders the beamset and calls BuildJFPModel. BuildJFPModel calls
 * BuildModelObjects, which collects the element rectangles and the scene graphics, and gets its
 * setting estimates from EstimateValues; it then fills materials and polygons through
 * AddPolygonsAndMaterials and adds variables, time functions, loads and outputs for each element.
 * Element numbers are 1-based throughout. The string helpers and one shared sorted element list
 * link polygons, loads, outputs, variables and CSV columns. CheckModel and EstimateModel let
 * callers validate or size a model without writing files.
 */
using MiraRa;
using MiraRa.Utilities;
using SYTAREX;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using NDTLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using ZennoRia;
using ZennoRia.CalBlock;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.UTObjects.Weld;

namespace ZennoRia.Modules.OnScale
{
  
    /// <summary>
    /// Holds only static members and no state of its own, but reads shared scene geometry from
    /// Controller.AllGeometry, so results depend on the scene as it stands at call time.
    /// </summary>
    public class OnScaleModelCreator
    {
        public const bool OnlyUsedElements = true;
        /// <summary>
        /// Used as the point cap when AddPolygonsAndMaterials approximates a curved outline with a
        /// polygon.
        /// </summary>
        public const int PolygonMaxPoints = 240; // OnScale seems to allow at most 256 points per polygon, this leaves a tolerance
        

        /// <summary>
        /// Returns the elements-per-wavelength tier, a memory figure, core-hours per simulation and
        /// the slowest speed. Speeds are multiplied by 1000, the wavelength is the slowest speed
        /// over freq_hz, and a mesh cell is that wavelength over the element count. The cell count
        /// of bbox_mm, converted to metres, drives memory and time. Example: slowest speed 3.2
        /// gives 3200, 5e6 Hz gives a wavelength of 0.00064, 40 elements give a cell of 1.6e-5, and
        /// a 50 x 30 mm box holds 3125 x 1875, about 5.86 million cells.
        /// </summary>
        public static (int elementsPerWavelength, int estimatedMemoryMB, double estCoreHoursPerSim, double minVelocity_m_s)
            EstimateValues(IEnumerable<NDTMaterial> materials, double freq_hz, PABeamsetRenderResult renderResult, double simulationTime_s, BoundingBox2D bbox_mm, int? elementsPerWaveLength = null)
        {
            // the estimate is based on the middle beam, which is also enough to get us to the exit point
            var middleBeam = renderResult.Beams[renderResult.Beams.Count / 2];

            var tree = middleBeam.LastRenderedBeamTree;
            // The exit node's incoming travel time is in microseconds and is converted to seconds
            // below.
            var exitNode = middleBeam.GetPieceIntersectNode(tree);


            double outsideDist_s = simulationTime_s / 2.0;
            double pieceTravelTime_us = exitNode.IncomingBeamTravelTime;

            double pieceTravelTime_s = pieceTravelTime_us / 1e6;
            double totalTime_s = outsideDist_s  - pieceTravelTime_s ;

            // totalTime_s is half the simulation time minus the piece travel time, so the travel
            // time cancels in this sum and timeSteps equals simulationTime_s times freq_hz. For
            // 2e-5 s at 5e6 Hz that is 100, which falls in the 30 tier.
            double timeSteps = (pieceTravelTime_s + totalTime_s) * freq_hz * 2.0;

            // if provided, go with that...

            int elementsPerWavelength_;
            // An explicit value bypasses the tiers entirely, with no range check.
            if (elementsPerWaveLength != null)
            {
                elementsPerWavelength_ = (int)elementsPerWaveLength;
            }
            else
            {
                // Tiers: below 100 gives 25, below 200 gives 30, below 300 gives 35, and anything
                // from 300 up keeps 40.
                elementsPerWavelength_ = 40;
                if (timeSteps < 100) elementsPerWavelength_ = 25;
                else if (timeSteps < 200) elementsPerWavelength_ = 30;
                else if (timeSteps < 300) elementsPerWavelength_ = 35;
                else if (timeSteps < 400) elementsPerWavelength_ = 40;

            }

            // Both wave speeds of each material are pooled and zero speeds are dropped, so a
            // material without shear waves does not shrink the mesh. Min and Max throw if no
            // positive speed remains.
            var velList = materials.SelectMany(x => new[] { x.VelocityLong, x.VelocityShear }).Where(x => x > 0).Distinct().ToArray();
            var min = velList.Min() * 1000f;
            var max = velList.Max() * 1000f;

            var wavelength = min / freq_hz;

            var meshSize = wavelength / elementsPerWavelength_;
            var folderSizeX_m = bbox_mm.LengthX / 1000.0;
            var folderSizeY_m = bbox_mm.LengthY / 1000.0;
            var squaresPerFolder = folderSizeX_m / meshSize * (folderSizeY_m / meshSize);

            // 100 per million cells, truncated, then scaled by 1.5 and truncated again: 5.86
            // million cells give 585, then 877.
            int estimatedMemoryMB = (int)((squaresPerFolder / 1000000.0) * 100);
            estimatedMemoryMB = (int)(estimatedMemoryMB * 1.5);
            // 'estimatedMemoryMB' seems to be considered "memory per core" and each thread has a block of memory. It tends to crash if you overestimate

            // we need an estimate in core*hours
            // 1 core with 1 simulation tends to do around 150000 squared elements per core hour
            // CPU simply limits amount of cores simulating the code. Having more time steps means more cores can be running at the same time.

            var amountOfCoreHours = squaresPerFolder * 2;

            // shrink the time step by 10% because it usually crashes otherwise
            double dt = (meshSize / max) * 0.90;

            // Number of time steps in the simulation time. A finer mesh raises the cost twice: it
            // adds cells and it shortens the step.
            double dtRatio = simulationTime_s / dt;

            var amountOfCoreHoursTempVar = amountOfCoreHours * dtRatio;

            // Core-hours are cells times 2 times the step count, divided by 1.5e11.
            double estCoreHoursPerSim = amountOfCoreHoursTempVar / 150000000000;

            // min is returned already scaled by 1000, and BuildJFPModel writes it as the mesh
            // velocity.
            return (elementsPerWavelength_, estimatedMemoryMB, estCoreHoursPerSim, min);
        }

        /// <summary>
        /// Rejects a material only when it has a positive longitudinal speed and a zero density; a
        /// material with no longitudinal speed passes whatever its density.
        /// </summary>
        public static bool IsMaterialValid(SceneMaterial material)
        {
            if (material.RayTraceMaterial.VelocityLong > 0 && material.RayTraceMaterial.Density == 0) return false;

            return true;
        }
        /// <summary>
        /// Example: longitudinal 5.9 with shear 3.2 passes, since 3.84 does not exceed 5.9;
        /// longitudinal 3.0 with shear 2.6 fails, since 3.12 does. A zero shear speed passes
        /// whenever the longitudinal speed is not negative.
        /// </summary>
        public static bool IsMaterialValid2(SceneMaterial material)
        {
            // longitudinal velocity has to be at minimum this much faster than shear velocity

            if (material.RayTraceMaterial.VelocityShear * 1.2 > material.RayTraceMaterial.VelocityLong) return false;

            return true;
        }

        /// <summary>
        /// A graphic counts only if it takes part in ray tracing and also reflects or refracts.
        /// </summary>
        public static bool IsMaterialInteractive(esgGraphic g)
        {
            return g.CanRayTrace && (g.Reflective || g.Refractive);

        }

        /// <summary>
        /// Collects the graphics the model will contain: the interactive ray-trace graphics, the
        /// probe wedge even when it is not interactive itself, an optional damper per wedge, and
        /// weld bevels only when the piece calls for them. The result is a list, but each call
        /// builds new damper polygons.
        /// </summary>
        public static IEnumerable<esgGraphic> GetAllInteractiveGraphics(OnScaleSettings settings, PABeamset beamset, PieceBase piece)
        {
            IEnumerable<esgGraphic> graphics = Controller.AllGeometry.RayTraceScene2D.AllGraphics(true);

            graphics = graphics.Where(IsMaterialInteractive);

            var wdgs = beamset.Probe.HasWedge ? new PAWedge[] { beamset.Probe.Wedge } : Array.Empty<PAWedge>();

            // Contains uses the graphics' default equality, so the wedge is appended only if that
            // same object is not already present, which avoids a duplicate primitive.
            var unusedWedges = wdgs.Where(w => !graphics.Contains(w)).ToList();

            graphics = graphics.Concat(unusedWedges).ToList();

            // Bevels are captured before the damper is appended, so the damper's tag cannot affect
            // this set.
            var weldBevels = graphics.Where(g => g.Tag == "WeldBevel").ToArray();

            if (settings.UseDamper)
            {
                // add the damper. Because the wedge material isn't reflective, the damper has to be passed through the wedge,
                // so the damper gets a higher precedence than the wedge

                var damper = wdgs.Select((w) =>
                {
                    var poly = w.ConstructDamper();

                    // One above the wedge priority places the damper after the wedge in ascending
                    // priority order, and that priority becomes its precedence in the model.
                    poly.RayTracePriority = w.RayTracePriority + 1;
                    // AddPolygonsAndMaterials recognises this polygon by the tag: it gives it no
                    // material of its own and assigns the shared DAMPER material instead.
                    poly.Tag = "DAMPER";

                    return poly;

                });

                graphics = graphics.Concat(damper).ToList();
            }

            if (weldBevels.Any())
            {
                // Bevels are dropped unless the piece is a SubjectPiece whose advanced bevel is a
                // dissimilar weld or that reflects the cap; any other piece type drops them.
                if (MaybeWeldBevelFlaw())
                    graphics = graphics.Except(weldBevels).ToList(); // OnScale doesn't support these, so we just omit them
            }

            return graphics;

            // Returns true to drop the bevels; a SubjectPiece without an advanced bevel also drops
            // them.
            bool MaybeWeldBevelFlaw()
            {
                if (piece is ZennoRia.SubjectPiece sp)
                {
                    var bev = sp.AdvancedWeldBevel;
                    if (bev == null) return true;
                    if (bev.DissimilarWeld) return false; // if it creates a groove, add it
                    if (sp.ReflectCap) return false; // if it has a cap, add it.

                    return true; // don't add it
                }

                return true;
            }
        }

        /// <summary>
        /// Checks in a fixed order and returns on the first failure: beams not entering the piece,
        /// then the speed ratio, then open outlines, then missing densities. canSim is true only
        /// when every check passes; anyGraphics is false only for the first two failures.
        /// </summary>
        public static (bool canSim, bool anyGraphics, string message)
            CheckModel(OnScaleSettings settings, PABeamset beamset, ZennoRia.UTObjects.Base.PieceBase piece)
        {
            // A null first inside-piece node means that beam never entered the piece; a single
            // such beam blocks the simulation.
            if (beamset.Beams.Any(beam => beamset.GetFirstInsidePieceNode(beam.LastRenderedBeamTree) == null))
            {
                return (false, false, "All beams must enter the piece for a simulation to run.");
            }

            // Left lazy, so each of the three filters below runs the query again, including
            // GetAllInteractiveGraphics.
            var materialGraphicsOrdered = GetAllInteractiveGraphics(settings, beamset, piece)
                                          .OrderBy(g => g.RayTracePriority)
                                          .Select(g =>
                                           {
                                               ICurve2D curve;

                                               // Wedges are judged by their side-view outline
                                               // rather than their own curve; a missing curve
                                               // counts as not closed.
                                               if (g is WedgeBase wg) curve = wg.SideViewOutline(false).TryGetCurve2D();
                                               else curve = g.TryGetCurve2D();

                                               return (esg: g, curve: curve);
                                           });

            // Holds the graphics whose curve is not an IClosedCurve2D; GetGraphics likewise leaves
            // graphics without a closed curve out of the model.
            var geometriesClosed = materialGraphicsOrdered.Where(x => !(x.curve is IClosedCurve2D)).ToList();

            var badMaterialGraphics = materialGraphicsOrdered.Where(x => !IsMaterialValid(x.esg.Material)).ToList();
            var shearRequirementGraphics = materialGraphicsOrdered.Where(x => !IsMaterialValid2(x.esg.Material)).ToList();

            if (geometriesClosed.Count + badMaterialGraphics.Count + shearRequirementGraphics.Count == 0)
            {
                return (true, true, "");
            }
            else if (shearRequirementGraphics.Count > 0)
            {
                // A speed-ratio failure takes priority over open outlines and missing densities
                // and reports anyGraphics as false.
                return (false, false, "The longitudinal velocity of a material must be atleast 1.2 times the shear velocity.");
            }
            else
            {
                if (geometriesClosed.Count > 0)
                {
                    string backerShowStatement = "";
                    // The backer-bar note is added only for a SubjectPiece that shows its backer
                    // bar, and only together with the open-outline message.
                    if (piece is SubjectPiece sp && sp.BackerBarShow)
                    {
                        backerShowStatement = "The backer bar geometry is not currently supported in OnScale simulations.";
                    }

                    if (badMaterialGraphics.Count > 0)
                        return (false, true, $"There are {geometriesClosed.Count} objects that will be ignored because they are not a closed geometry, and {badMaterialGraphics.Count} objects that do not have their material set correctly. " + backerShowStatement);
                    else
                        return (false, true, $"There are {geometriesClosed.Count} objects that will be ignored because they are not a closed geometry. " + backerShowStatement);
                }
                else
                {
                    if (badMaterialGraphics.Count > 0)
                        return (false, true, $"There are {badMaterialGraphics.Count} objects that do not have their material set correctly");
                    else
                        return (true, true, "");
                }

                
            }
        }

        /// <summary>
        /// Writes the model file and the variable CSV into outputFolder and returns the adjusted
        /// settings from BuildModelObjects. Steps: read and check the template, render the beamset,
        /// snap a nearly flush probe to FrontY 0, build the model, then write the delays and
        /// factors for each beam. FrontY is restored in finally even if a step throws.
        /// </summary>
        public static OnScaleSettings BuildCurrentModel(PABeamset beamset, PieceBase piece, string outputFolder, string jfpFilename, string variableFilename,
                                                        OnScaleSettings settings)
        {
            // Saved before anything changes so the finally block can put it back, whatever the
            // flush check does.
            float originalProbeY = beamset.Probe.FrontY;

            try
            {
                Directory.CreateDirectory(outputFolder);

                // The template is resolved next to the executable, not under outputFolder; a
                // missing file throws from ReadAllText.
                var baseJFPFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Modules\OnScale\New.jfp");

                var jfpBaseText = File.ReadAllText(baseJFPFilename);

                var jfpBase = JsonConvert.DeserializeObject<JObject>(jfpBaseText); // will throw if something is broken

                var jfpBaseJson = JsonConvert.SerializeObject(jfpBase, Newtonsoft.Json.Formatting.Indented);

                // Relative path, so this indented copy of the template lands in the process
                // working directory and is overwritten on each call.
                File.WriteAllText("debug.json", jfpBaseJson);

                Controller.RequestRender();
                FocalLaw.FocalLawHelper.RenderBeamsetWithFocalLaws(beamset, true, 100, 10000);

                // Read after rendering, so the delays and apertures reflect the focal laws just
                // applied; the FrontY change below comes later and does not alter this result.
                var renderResult = beamset.GetCurrRenderResult();

                // IsProbeFlushToPiece accepts FrontY from 0 to 0.01 on a flat piece with zero
                // offset angle. Setting exactly 0 lets BuildModelObjects, which repeats the check,
                // treat the probe as flush.
                bool wasOriginalProbeFlushToPiece = IsProbeFlushToPiece(beamset.Probe, piece);
                if (wasOriginalProbeFlushToPiece)
                {
                    // just set the front y a little bit
                    beamset.Probe.FrontY = 0;
                }
                

                // BuildJFPModel works on a deep clone, so jfpBase stays as it was read.
                var jfp = BuildJFPModel(jfpBase, settings, beamset, piece, renderResult, variableFilename, out var settings2);

                var jfpfullJson = JsonConvert.SerializeObject(jfp, Newtonsoft.Json.Formatting.Indented);

                var fullJFPName = Path.Combine(outputFolder, jfpFilename);

                File.WriteAllText(fullJFPName, jfpfullJson);

                // the variable file holds the per-beam element delays followed by the element scale factors, as a .csv

                var elementNumbers = renderResult.Beams.SelectMany(b => b.ApertureElementIndices).Distinct().OrderBy(x => x).Select(x => x + 1).ToArray();

                var beamDelays = GetDelaysByElemNum(renderResult, elementNumbers);

                int timeCount = elementNumbers.Length;

                var fileVariableName = Path.GetFileName(variableFilename);

                
                // One row per beam and two blocks of columns: the first N hold delays in seconds,
                // the next N hold scale factors, in the element order used for the timeshift and
                // then the factor variables.
                var newFileData = new double[renderResult.Beams.Count, elementNumbers.Length * 2];

                for (int i = 0; i < renderResult.Beams.Count; i++)
                {
                    // When this list is present, it alone decides which elements get a nonzero
                    // factor, matched by 0-based index; otherwise an element is active when it has
                    // a delay.
                    var tempFiring = renderResult.Beams[i].CatchElementIndicesHack;

                    for (int j = 0; j < elementNumbers.Length; j++)
                    {
                        var element = elementNumbers[j];

                        var val = beamDelays[i][element]; // null means it's NA
                        // A non-firing element gets a delay of 100000 seconds. Example: elements
                        // 4, 5 and 6 with the beam firing 4 and 5 give the row d4, d5, 100000, 10,
                        // 10, 0.
                        newFileData[i, j] = val?? 100000;

                        if (tempFiring != null) newFileData[i, j + timeCount] = tempFiring.Contains(element - 1) ? 10 : 0;
                        else newFileData[i, j + timeCount] = val != null ? 10 : 0;
                    }
                }

                var csv = newFileData.ToCsvRowColumn();

                // Only the file name of variableFilename is kept, so any directory in it is
                // ignored and the CSV goes into outputFolder; the model refers to it by name
                // without extension.
                var fullVariableFilepath = Path.Combine(outputFolder, fileVariableName);

                File.WriteAllText(fullVariableFilepath, csv.ToString());


                return settings2;
            }
            finally
            {
                // restore our original value
                beamset.Probe.FrontY = originalProbeY;
            }
        }

        /// <summary>
        /// These four helpers are the only link between the polygon, load, time function, output
        /// and variables of one element. Element 7 yields tf_e7, Elem7, VARElem7 and VARElemFac7,
        /// so changing a format changes every reference to it.
        /// </summary>
        static string ElemNumToDrivingFunctionId(int elemNum) => $"tf_e{elemNum}";
        static string ElemNumToPolygonID(int elemNum) => $"Elem{elemNum}";
        static string ElemNumToTimeshiftVariable(int elemNum) => $"VARElem{elemNum}";
        static string ElemNumToFactorVariable(int elemNum) => $"VARElemFac{elemNum}";

        // if the element is not going to fire, it will return null in that spot
        static Dictionary<int, double?>[] GetDelaysByElemNum(PABeamsetRenderResult renderResult, IEnumerable<int> elementNumbers)
        {
            // Returns one dictionary per beam, in renderResult.Beams order, keyed by 1-based
            // element number.
            double? noFire = null;

            var delaysByBeam = renderResult.Beams.Select(beam => beam.LastCalculatedDelays.GetZeroedDelays_us(beam.ApertureElementIndices));

            // Looks each delay up by 0-based index (number minus 1), so 2.5 microseconds for index
            // 3 is stored under element 4 as 2.5e-6; elements missing from that beam's delays map
            // to null.
            var beamDelays = delaysByBeam.Select(delays => elementNumbers.ToDictionary(elemNum => elemNum, elemNum => delays.ContainsKey(elemNum - 1) ? delays[elemNum - 1] / 1e6 : noFire)).ToArray(); // have to convert from us to s

            return beamDelays;
        }

        /// <summary>
        /// Joins name=value pairs with single spaces in dictionary order, e.g. {A: 1.5, B: 2} gives
        /// "A=1.5 B=2"; values use the given format and the current culture.
        /// </summary>
        public static string MakeJobParamString(Dictionary<string, double> variableValues, string doubleFormat = "")
        {
            return string.Join(" ", variableValues.Select(kv => kv.Key + "=" + kv.Value.ToString(doubleFormat)));
        }

        /// <summary>
        /// Appends each argument in order; used here for three-value coordinate arrays.
        /// </summary>
        public static JArray MakeJArray(params object[] elements)
        {
            var array = new JArray();

            foreach (var element in elements) array.Add(element);

            return array;
        }

        /// <summary>
        /// Divides by 1000 to go from millimetres to metres and fixes z at 0, since the model is
        /// flat.
        /// </summary>
        public static JArray MakeXYZ_JArrayFromPoint2DInMM(VPoint2D p)
        {
            return MakeJArray(p.X / 1000, p.Y / 1000, 0.0);
        }

        /// <summary>
        /// Uses the same conversion as MakeXYZ_JArrayFromPoint2DInMM, with each vertex wrapped as a
        /// point entity for polygon vertex lists.
        /// </summary>
        static JArray MakeXYPoints(params VPoint2D[] points)
        {
            var array = new JArray();

            foreach (var point in points)
            {
                var obj = new JObject();

                obj["class"] = "PointEntity";
                obj["selectionMode"] = "SelectionMode::XYZ";
                obj["position"] = MakeJArray(point.X / 1000, point.Y / 1000, 0.0); // convert to meters

                array.Add(obj);
            }

            return array;
        }

        static JObject BuildSearchRegion(string id, BoundingBox2D bbox)
        {
            return BuildSearchRegion(id, bbox.X1, bbox.Y1, bbox.X2, bbox.Y2);
        }

        /// <summary>
        /// Writes the coordinates unchanged with z at 0, so callers must pass metres; BuildJFPModel
        /// divides its boxes by 1000 first.
        /// </summary>
        static JObject BuildSearchRegion(string id, double x1, double y1, double x2, double y2)
        {
            var obj = new JObject();

            obj["class"] = "VolumeEntity";
            obj["selectionMode"] = "SelectionMode::XYZ";
            obj["id"] = id;

                obj["begin"] = MakeJArray(x1, y1, 0.0);
                obj["end"] = MakeJArray(x2, y2, 0.0);

            return obj;
        }

        /// <summary>
        /// Binds a model property to a named parameter with a default value; the variable file
        /// supplies the value for each run.
        /// </summary>
        static JObject MakeVariable(string variableName, JValue defaultValue)
        {
            var obj = new JObject();

            obj["class"] = "FlexParameterProperty";
            obj["refParamName"] = variableName;
            obj["value"] = defaultValue;

            return obj;
        }

        /// <summary>
        /// Keeps only graphics with a closed outline, forces any PAWedge to priority -1000 and
        /// sorts ascending; OrderBy is stable, so equal priorities keep input order. Distinct
        /// removes repeated objects, which keeps ToDictionary in AddPolygonsAndMaterials from
        /// throwing on duplicate keys.
        /// </summary>
        static List<(MiraRa.esgGraphic esg, IClosedCurve2D curve, int priority)>
            GetGraphics(OnScaleSettings settings, IEnumerable<esgGraphic> graphics)
        {

            var priorityGraphics = graphics.Distinct().Select(g => 
            (
                g,
                g is WedgeBase wg ? wg.SideViewOutline(true).TryGetCurve2D() as IClosedCurve2D : g.TryGetCurve2D() as IClosedCurve2D,

                g is PAWedge ? -1000 : g.RayTracePriority

            )).Where(x => x.Item2 != null).OrderBy(x => x.Item3);

            return priorityGraphics.ToList();
        }

        /// <summary>
        /// Replaces the template's material table and primitive list. It writes one material per
        /// graphic except dampers, plus a shared DAMPER material and a zero-property element
        /// material, then the element polygons, then the graphic polygons. Returns a map from each
        /// graphic to its primitive id, which loads and outputs use to find the wedge or piece
        /// boundary.
        /// </summary>
        static Dictionary<esgGraphic, string> AddPolygonsAndMaterials(JObject obj, OnScaleSettings settings, OnScaleModelObjects modelObjects)
        {
            var elementsByNumGlobal = modelObjects.elementsByNum;

            var elementNumbersGlobal = elementsByNumGlobal.Keys.ToList().OrderBy(x => x).ToList();

            // Ids are positions in this sorted list. Curved outlines are approximated as polygons
            // at CurveSegmentSpacing, capped at PolygonMaxPoints.
            var priorityGraphics = GetGraphics(settings, modelObjects.graphics);

            // we have to give these id's as well, since all materials are in the same space
            var graphicsWithIds = priorityGraphics.Select((c, id) => (id: id, esg: c.esg, pg: c.curve is Polygon2D pgo ? pgo : new Polygon2D(c.curve.ApproximatePolygon(settings.CurveSegmentSpacing, PolygonMaxPoints).ToImmutableArray()), priority: c.priority)).ToList();


            // Materials are not shared: two graphics of the same material get two entries, such as
            // material0 and material1, each named by the graphic's index.
            var materials = graphicsWithIds.Where(p => p.esg.Tag != "DAMPER").Select(m => (material: m.esg.Material.RayTraceMaterial, id: "material" + m.id)).ToList();

            var materialDefinitions = new JObject();

            obj["modelDB"]["material"]["matr"] = materialDefinitions;

            // it needs a 'wvspOn': True with each

            foreach (var m in materials)
            {
                var material = m.material;
                var matD = new JObject();
                matD["class"] = "MaterialDefinition";
                matD["description"] = material.Name;
                matD["flexname"] = m.id;
                matD["matType"] = "elas";
                matD["materialCategory"] = "METAL";
                matD["wvspOn"] = true;


                var matProp = new JObject();
                // Density and speeds are multiplied by 1000 for the model's units, so a speed of
                // 5.9 becomes 5900.
                matProp["density"] = material.Density * 1000;
                matProp["name"] = m.id;
                matProp["vlong"] = material.VelocityLong * 1000;
                matProp["vshear"] = material.VelocityShear * 1000;



                matD["prop"] = matProp;

                materialDefinitions[m.id] = matD;
            }

            // Fixed properties with no shear, plus a damping block computed from the model
            // frequency in Hz and the damping setting.
            var matDamper = new JObject();
            matDamper["class"] = "MaterialDefinition";
            matDamper["description"] = "DAMPER";
            matDamper["flexname"] = "DAMPER";
            matDamper["matType"] = "elas";
            matDamper["materialCategory"] = "METAL";
            matDamper["wvspOn"] = true;

            var matPropDamper = new JObject();
            matPropDamper["density"] = 1050.0;
            matPropDamper["name"] = "DAMPER";
            matPropDamper["vlong"] = 2400.0;
            matPropDamper["vshear"] = 0.0;
            matDamper["prop"] = matPropDamper;

            var dampingScale = OnScaleDamper.GetMaterial_vdmp_Jobject(modelObjects.Frequency_mhz * 1e6, settings.Damping_db_per_cm, 0); // 0 is a blank density that is not used
            matDamper["vdmp"] = dampingScale;

            materialDefinitions["DAMPER"] = matDamper;


            // All properties are zero; below it is assigned only to the element polygons.
            var matElem = new JObject();
            matElem["class"] = "MaterialDefinition";
            matElem["description"] = "materialElem";
            matElem["flexname"] = "materialElem";
            matElem["matType"] = "elas";
            matElem["materialCategory"] = "METAL";
            matElem["wvspOn"] = true;

            var matPropElem = new JObject();
            matPropElem["density"] = 0.0;
            matPropElem["name"] = "materialElem";
            matPropElem["vlong"] = 0.0;
            matPropElem["vshear"] = 0.0;

            matElem["prop"] = matPropElem;

            materialDefinitions["materialElem"] = matElem;

            var polygonPrims = (JArray)obj["modelDB"]["site"]["primitives"];

            // Discards any primitives from the template, so the list holds only what this method
            // adds.
            polygonPrims.Clear();


            // Elements are added in ascending number and named Elem plus the number, matching the
            // ids that loads and outputs refer to.
            foreach (var elemNum in elementNumbersGlobal)
            {
                var priorityPoly = elementsByNumGlobal[elemNum];

                var poly = new JObject();

                poly["class"] = "PolyPrimitive";
                poly["pointCount"] = priorityPoly.poly.Points.Length;
                poly["polyZBegin"] = 0.0;
                poly["polyZEnd"] = 0.0;
                poly["xyPoints"] = MakeXYPoints(priorityPoly.poly.Points.ToArray());

                var polyDef = new JObject();
                polyDef["class"] = "PrimitiveDefinition";
                polyDef["color"] = "#ff0000";
                polyDef["data"] = poly;
                polyDef["id"] = priorityPoly.name.ToString();
                polyDef["materialId"] = "materialElem";
                polyDef["name"] = priorityPoly.name.ToString();
                polyDef["precedence"] = -1001; // this is the only way to guarantee elements aren't occluded
                polyDef["type"] = "PrimitiveType::POLY";
                polyDef["userDefinedColor"] = false;

                polygonPrims.Add(polyDef);
            }

            // Graphic polygons follow, each with its priority from GetGraphics as precedence; a
            // wedge therefore sits at -1000, just above the elements at -1001.
            foreach (var poly in graphicsWithIds)
            {
                var poly2 = new JObject();

                poly2["class"] = "PolyPrimitive";
                poly2["pointCount"] = poly.pg.Points.Length;
                poly2["polyZBegin"] = 0.0;
                poly2["polyZEnd"] = 0.0;
                poly2["xyPoints"] = MakeXYPoints(poly.pg.Points.ToArray());

                var polyDef = new JObject();
                polyDef["class"] = "PrimitiveDefinition";
                polyDef["color"] = "#ff0000";
                polyDef["data"] = poly2;
                polyDef["id"] = "primitive_" + poly.id;
                // DAMPER-tagged polygons use the shared material; the others use the material
                // whose id was built from the same index.
                if (poly.esg.Tag == "DAMPER") polyDef["materialId"] = "DAMPER";
                else polyDef["materialId"] = "material" + poly.id; // "materialId" is only used for the material

                // Falls back to the primitive id when the graphic has no name.
                polyDef["name"] = poly.esg.Name ?? "primitive_" + poly.id;
                polyDef["precedence"] = poly.priority;
                polyDef["type"] = "PrimitiveType::POLY";
                polyDef["userDefinedColor"] = false;

                polygonPrims.Add(polyDef);
            }

            // make mapping back to our original geometry
            var idDict = graphicsWithIds.ToDictionary(x => x.esg, x => "primitive_" + x.id);

            // Keys use the graphics' default equality, which lets callers look up
            // objects.wedgeGraphic or objects.outerPolygon directly.
            return idDict;
        }

        /// <summary>
        /// Turns on variable-file input and replaces the parameter list with one varying parameter
        /// per element for the time shift, then one per element for the scale factor. That order
        /// must match the CSV columns in BuildCurrentModel: all delays first, then all factors,
        /// element by element. Throws if the template has no parameters object.
        /// </summary>
        static void AddVariableDefinitionsDelaysThenLoads(JObject obj, IEnumerable<int> elementNumbers, string variableFileNameNoExtension)
        {
            var parmeters = obj["parameters"];

            // These settings are relatively important
            parmeters["useVariablesFile"] = true;
            parmeters["variableFileName"] = variableFileNameNoExtension; // can only be csv though
            parmeters["variableFileExt"] = "csv";

            obj["parameters"] = parmeters;

            var par = new JArray();

            // Replaces any parameters the template had.
            obj["parameters"]["parameters"] = par;


            foreach (var elemNum in elementNumbers)
            {
                var flexPar = new JObject();

                flexPar["class"] = "FlexParameter";
                flexPar["isVarying"] = true;
                flexPar["name"] = ElemNumToTimeshiftVariable(elemNum);
                flexPar["value"] = 0.0;

                par.Add(flexPar);
            }

            foreach (var elemNum in elementNumbers)
            {
                var flexPar = new JObject();

                flexPar["class"] = "FlexParameter";
                flexPar["isVarying"] = true;
                flexPar["name"] = ElemNumToFactorVariable(elemNum);
                flexPar["value"] = 0.0;

                par.Add(flexPar);
            }
        }

        /// <summary>
        /// Builds the same model objects that BuildJFPModel would use, without writing any file, so
        /// callers can read the estimated settings first.
        /// </summary>
        public static OnScaleModelObjects EstimateModel(PABeamset beamset, PieceBase piece, PABeamsetRenderResult renderResult, OnScaleSettings baseSettings)
        {
            var objects = BuildModelObjects(beamset, piece, renderResult, renderResult.DefaultTXFace, renderResult.ProbeConfig.TransducerConfig, baseSettings);

            return objects;
        }

        /// <summary>
        /// Working set passed from BuildModelObjects to the JSON builders; it carries both geometry
        /// and the adjusted settings.
        /// </summary>
        public class OnScaleModelObjects
        {
            /// <summary>
            /// Keyed by 1-based element number; the name in each value is the polygon id.
            /// </summary>
            public Dictionary<int, (string name, CompositePolygon2D poly)> elementsByNum = new Dictionary<int, (string name, CompositePolygon2D poly)>(); // first element has an offset of 1

            public bool ElementsUnderneathWedge;
            public int[] elementIndices;
            public int[] elementNumbers;

            /// <summary>
            /// When wedgeGraphic is null, loads and outputs attach to this piece boundary instead.
            /// </summary>
            public esgGraphic outerPolygon;
            /// <summary>
            /// The probe wedge, a generated coupling rectangle, or null when the probe sits flush
            /// on a flat piece.
            /// </summary>
            public esgGraphic wedgeGraphic;

            public List<esgGraphic> graphics;

            public OnScaleSettings newSettings;

            public double Frequency_mhz;
            public double minVelocity_m_s; // used for the mesh
        }




        // extracts the elements, materials and geometry from the piece and main probe
        static OnScaleModelObjects BuildModelObjects(PABeamset beamset, PieceBase piece, PABeamsetRenderResult renderResult, IPATransducerFace3D face, PATransducerConfig transducer, OnScaleSettings settings)
        {
            // Order matters: element rectangles, then graphics, then a box over both, then the
            // coupling choice, then the estimates that read the box.
            var objects = new OnScaleModelObjects();

            objects.ElementsUnderneathWedge = beamset.Probe.WedgeMode == ProbeWedgeModes.Wedge;

            // With a wedge, each element rectangle has its bottom centre 1 along the element ray
            // and a height of 2; without one, the bottom centre is the ray origin and the height
            // is 1.
            int extend = objects.ElementsUnderneathWedge ? 1 : 0;

            // only the elements used by the beams are simulated
            objects.elementIndices = renderResult.Beams.SelectMany(b => b.ApertureElementIndices).Distinct().OrderBy(x => x).ToArray();

            // element numbers start at 1
            objects.elementNumbers = objects.elementIndices.Select(x => x + 1).ToArray();

            objects.elementsByNum = new Dictionary<int, (string name, CompositePolygon2D poly)>();

            foreach (var elemNum in objects.elementNumbers)
            {
                // Element rays are indexed from 0, hence the number minus 1.
                var ray = ((ITransducerFace3D)face).GetElementRay(elemNum - 1);

                var y = ray.PointAtDistance(extend);

                var bounds1 = Rectangle2D.FromBottomCenterPoint_CCW( y.ToVPoint2DXZ(), ray.Direction.ToVVector3D().ToVVector2DXZ(), face.ElementWidth, 1 + extend);

                objects.elementsByNum[elemNum] = (ElemNumToPolygonID(elemNum), bounds1.CompositePolygon);
            }


            objects.graphics = GetAllInteractiveGraphics(settings, beamset, piece).ToList(); 

            objects.outerPolygon = Controller.AllGeometry.PieceScene.BasicPieceMaterialGeometry.BoundaryEsg;

            var d = objects.elementsByNum.Values.Select(x => x.poly.BoundingBox);

            // The box spans every graphic's curve bounds and every element rectangle; graphics
            // with no curve are skipped.
            var bbox = new BoundingBox2D(objects.graphics.Select(x => x.TryGetCurve2D()?.BoundingBox).Where(box => box != null).Concat(d));

            if (beamset.Probe.WedgeMode == ProbeWedgeModes.Wedge)
            {
                objects.wedgeGraphic = beamset.Probe.Wedge;
            }
            else if (IsProbeFlushToPiece(beamset.Probe, piece) && objects.graphics.Contains(objects.outerPolygon))
            {
                objects.graphics = objects.graphics.Where(g => !(g is PAWedge)).ToList();
                objects.wedgeGraphic = null;

            }
            else // we are going to create a coupling material for this case
            {
                // rectangle it to the front so we don't have to do math
                objects.wedgeGraphic = new esgRectangle(bbox.X1, bbox.Y1, bbox.X2, bbox.Y2);
                var mat = beamset.Probe.Wedge.Material.RayTraceMaterial;
                objects.wedgeGraphic.SetTrueMaterial(mat);
                objects.wedgeGraphic.Name = "WaterBackGround";
                // needs to be below the other graphics, so its value needs to be negative...
                objects.wedgeGraphic.RayTracePriority = -99999;
                objects.graphics = objects.graphics.Append(objects.wedgeGraphic).ToList();
            }

             

            if (settings.RestrictSimulationRegion)
            {
                // With the restriction on, the box shrinks to the used elements plus every beam
                // node and replaces the geometry-wide box; it feeds both the estimates and the
                // mesh extents.
                bbox =  CalculateRestrictedRegion(renderResult, objects);

            }

            var originalFrequency = renderResult.ProbeConfig.TransducerConfig.Frequency;
            float frequency = originalFrequency;

            // Preview divides the frequency in MHz by 5 but not below 1: 5 becomes 1 and 10
            // becomes 2, while 1 or less stays as it is.
            if (settings.PreviewMode && frequency > 1) frequency = Math.Max(1, frequency/5f);

            // only the materials of the simulation determine nodes per wavelength
            var materials = GetGraphics(settings, objects.graphics).Select(g => g.esg.Material.RayTraceMaterial);

            // Materials come through GetGraphics, so only closed outlines, the coupling rectangle
            // among them, count toward the slowest and fastest speeds.
            var settingsEstimates = EstimateValues(materials, frequency * 1e6, renderResult, settings.SimulationEndTime_s, bbox, settings.AdvancedMode ? settings.ElementsPerWavelength : (int?)null);

            int estimatedMemoryMB = settingsEstimates.estimatedMemoryMB;
            // double precision needs twice the memory
            if (settings.DoublePrecision) estimatedMemoryMB *= 2;

            objects.Frequency_mhz = frequency; 

            // The caller's settings stay unchanged; the estimates go only into this copy.
            objects.newSettings = settings.Clone(); // we go backwards to preserve the original values

            objects.newSettings.ElementsPerWavelength = settingsEstimates.elementsPerWavelength;
            // Memory below 1000 is raised to 1000, so an estimate of 877 becomes 1000, while a
            // doubled 1754 stays.
            objects.newSettings.EstimatedMemory_MB = Math.Max(estimatedMemoryMB, 1000); // don't allow it to go below ~1000 to avoid problems caused by that

            objects.newSettings.EstimatedCoreHoursPerSim = settingsEstimates.estCoreHoursPerSim;

            objects.minVelocity_m_s = settingsEstimates.minVelocity_m_s;

            // BuildJFPModel later uses RectangleRegion as the mesh extents.
            objects.newSettings.RectangleRegion = bbox;

            return objects;
        } 

        /// <summary>
        /// Fills a deep copy of the template with the analysis window and run time, mesh and
        /// frequency config, materials and polygons, boundary types, mesh extents, per-element
        /// variables, Ricker time functions, pressure loads, time-average outputs and one
        /// maximum-pressure field output. newSettings is assigned before any JSON is edited.
        /// </summary>
        public static JObject BuildJFPModel(JObject jfp, OnScaleSettings baseSettings, PABeamset beamset, PieceBase piece, PABeamsetRenderResult renderResult, string variableFilename, out OnScaleSettings newSettings)
        {
            var transducer = renderResult.ProbeConfig.TransducerConfig;

            var face = renderResult.DefaultTXFace;


            JObject copy = jfp.DeepClone() as JObject; // the template itself stays untouched

            // the actual model is built here

            var objects = BuildModelObjects(beamset, piece, renderResult, face, transducer, baseSettings);

            // baseSettings goes only to BuildModelObjects; everything below reads the adjusted
            // copy.
            var settings = newSettings = objects.newSettings;


            // edit the model

            var analysisObj = copy["modelDB"]["analysis"] as JObject;

            analysisObj["simulationRuntime"] = settings.SimulationEndTime_s;
            analysisObj["timestepFactor"] = settings.TimeStepFactor; // 1.0 by default
            analysisObj["saveFormat"] = "SaveFormat::AVI"; // .avi

             // The analysis window covers only the element polygons, scaled by Expanded(1.1), and
             // is converted to metres.
             var windowBounds = new BoundingBox2D(objects.elementsByNum.Values.SelectMany(x => x.poly.Points)).Expanded(1.1);

            var jobj3 = new JObject();

            jobj3["class"] = "NodeVolume";
            jobj3["definition"] = "NodeDefinition::XYZ";
            jobj3["begin"] = MakeXYZ_JArrayFromPoint2DInMM(windowBounds.MinCorner);
            jobj3["end"] = MakeXYZ_JArrayFromPoint2DInMM(windowBounds.MaxCorner);

            analysisObj["window"] = jobj3;

            var config = copy["modelDB"]["modelConfiguration"];

            config["elementsPerWavelength"] = newSettings.ElementsPerWavelength;
            config["memoryRequested"] = newSettings.EstimatedMemory_MB; // in MB

            config["cpuValue"] = newSettings.Cores;

            config["limitCPU"] = true;
            config["userDefinedMeshVelocity"] = true;
            // The slowest speed from EstimateValues, so the mesh here matches the memory and time
            // estimates.
            config["meshVelocity"] = objects.minVelocity_m_s;

            config["frequencyOfInterest"] = objects.Frequency_mhz * 1e6;
            config["userDefinedFrequencyOfInterest"] = true;

            var materialToId = AddPolygonsAndMaterials(copy, newSettings, objects);

            var matBoundaryOptions = copy["modelDB"]["boundary"];

            Func<bool, string> absrDisp = b => b ? "BoundaryType::absr" : "BoundaryType::free";

            // Item1 maps to xMin, Item2 to xMax, Item3 to yMax and Item4 to yMin; true gives an
            // absorbing boundary and false a free one.
            matBoundaryOptions["xMin"]["type"] = absrDisp(newSettings.AbsorbBoundaryConditions.Item1);
            matBoundaryOptions["xMax"]["type"] = absrDisp(newSettings.AbsorbBoundaryConditions.Item2);
            matBoundaryOptions["yMax"]["type"] = absrDisp(newSettings.AbsorbBoundaryConditions.Item3);
            matBoundaryOptions["yMin"]["type"] = absrDisp(newSettings.AbsorbBoundaryConditions.Item4);

            var meshOptions = copy["modelDB"]["mesh"];
            meshOptions["userDefinedExtents"] = true;


            // isolate the area we're doing the physics simulation on because it drastically reduces file sizes
            var minMesh = objects.newSettings.RectangleRegion;
            meshOptions["extents"]["begin"] = MakeXYZ_JArrayFromPoint2DInMM(minMesh.MinCorner);
            meshOptions["extents"]["end"] = MakeXYZ_JArrayFromPoint2DInMM(minMesh.MaxCorner);

            // Variables are named from the same elementNumbers that drive the loads, so every
            // timeShift and scaleFactor reference below resolves.
            AddVariableDefinitionsDelaysThenLoads(copy, objects.elementNumbers, Path.GetFileNameWithoutExtension(variableFilename));

            var functions = (JArray)copy["modelDB"]["timeFunction"]["timeFunctions"];

            functions.Clear();


            // Each element gets its own Ricker wavelet at the model frequency with zero delay;
            // delays for each beam come only from the timeShift variable on its load.
            foreach (var elemNum in objects.elementNumbers)
            {

                var func = new JObject();

                func["class"] = "TimeFunctionDefinition";

                var data = new JObject();
                data["amplitude"] = 1.0;
                data["class"] = "RickerWaveletFunction";
                data["driveFrequency"] = objects.Frequency_mhz * 1e6;
                data["phaseShift"] = 0.0;
                data["subwaveletCount"] = 4.0;
                data["timeDelay"] = 0;

                func["data"] = data;
                func["id"] = ElemNumToDrivingFunctionId(elemNum);
                func["name"] = ElemNumToDrivingFunctionId(elemNum);
                func["type"] = "TimeFunctionType::RickerWavelet";

                functions.Add(func);
            }

            var loads = (JArray)copy["modelDB"]["load"]["loads"];

            loads.Clear();

            foreach (var elemNum in objects.elementNumbers)
            {
                var obj = new JObject();

                var obj2 = new JObject();
                obj2["class"] = "LoadedInterface";

                // The load sits on the interface between the element polygon and the wedge, the
                // coupling primitive or, in the flush case, the piece boundary. If GetGraphics
                // left that graphic out for lacking a closed outline, this throws.
                if (objects.wedgeGraphic == null)
                {
                    if (objects.outerPolygon == null) throw new InvalidOperationException("The model has neither a wedge nor a piece boundary to load.");
                    obj2["interfaceId"] = materialToId[objects.outerPolygon];
                }
                else if (materialToId.ContainsKey(objects.wedgeGraphic)) obj2["interfaceId"] = materialToId[objects.wedgeGraphic];
                else throw new InvalidOperationException("The wedge is not part of the model.");

                obj2["interfaceOption"] = "InterfaceOption::Item";
                obj2["itemId"] = ElemNumToPolygonID(elemNum);

                var elemPoly2 = objects.elementsByNum[elemNum].poly;              
                // The element polygon's bounds, scaled by Expanded(1.2) and divided by 1000 into
                // the metres BuildSearchRegion expects.
                var elemPoly3 = new BoundingBox2D(elemPoly2.ApproximatePolygon(.01, int.MaxValue)).Expanded(1.2) / 1000;
                obj2["searchRegion"] = BuildSearchRegion("node_" + elemNum, elemPoly3);
                obj2["userDefinedSearchRegion"] = true;

                obj["application"] = obj2;

                var data = new JObject();
                data["class"] = "PressureLoad";
                data["forcingFunctionId"] = ElemNumToDrivingFunctionId(elemNum);
                // Both values default to 0 and are bound to the element's variables, so an element
                // drives a run only when its CSV row gives it a nonzero factor.
                data["scaleFactor"] = MakeVariable(ElemNumToFactorVariable(elemNum), new JValue(0.0));
                data["timeShift"] = MakeVariable(ElemNumToTimeshiftVariable(elemNum), new JValue(0.0));

                obj["data"] = data;

                obj["class"] = "LoadDefinition";
                obj["id"] = "load_" + elemNum;
                obj["internal"] = true;
                obj["name"] = "load_" + elemNum;
                obj["type"] = "LoadType::Pressure";

                loads.Add(obj);
            }

            copy["modelDB"]["output"]["exportMatlab"] = true;

            var outputs = (JArray)copy["modelDB"]["output"]["outputs"];

            outputs.Clear();

            // One time-average acoustic pressure output per element, over the same scaled box as
            // its load.
            foreach (var elemNum in objects.elementNumbers)
            {
                var output = new JObject();

                output["class"] = "OutputDefinition";

                var data = new JObject();
                
                data["arrayComponent"] = "ArrayComponent::APRS";
                data["arrayType"] = "ArrayType::AcousticPressure";
                data["class"] = "TimeAverageOutput";

                data["interfaceId"] = ElemNumToPolygonID(elemNum);
                if (objects.wedgeGraphic == null) data["itemId"] = materialToId[objects.outerPolygon];
                else if (materialToId.ContainsKey(objects.wedgeGraphic)) data["itemId"] = materialToId[objects.wedgeGraphic];
                else throw new InvalidOperationException("The wedge is not part of the model.");

                var elemPoly2 = objects.elementsByNum[elemNum].poly;

                var elemPoly3 = new BoundingBox2D(elemPoly2.ApproximatePolygon(.01, int.MaxValue)).Expanded(1.2) / 1000;

                data["regionBegin"] = MakeJArray(elemPoly3.X1, elemPoly3.Y1, 0.0);
                data["regionEnd"] = MakeJArray(elemPoly3.X2, elemPoly3.Y2, 0.0);
                data["regionType"] = "RegionType::Interface";

                output["data"] = data;

                output["id"] = "output" + elemNum;
                output["name"] = "output" + elemNum;
                output["type"] = "OutputType::TimeAverage";

                outputs.Add(output);
            }

            // also one for the whole domain
            {
                // Maximum acoustic pressure over the whole model, added after the per-element
                // outputs.
                var output2 = new JObject();

                var data2 = new JObject();

                data2["arrayComponent"] = "ArrayComponent::APRS";
                data2["arrayType"] = "ArrayType::AcousticPressure";
                data2["class"] = "FieldOutput";
                data2["fieldType"] = "FieldType::Maximum";

                output2["data"] = data2;
                output2["class"] = "OutputDefinition";
                output2["id"] = "fieldoutput";
                output2["name"] = "fieldoutput";
                output2["type"] = "OutputType::Field";

                outputs.Add(output2);
            }


            return copy;
        }


        /// <summary>
        /// Combines the bounds of each used element rectangle with every node of each beam's last
        /// rendered tree. The lookup adds 1 to each index and relies on elementsByNum having been
        /// filled from the same apertures.
        /// </summary>
        static BoundingBox2D CalculateRestrictedRegion(PABeamsetRenderResult renderResult, OnScaleModelObjects model)
        {

            // first get all of the elements
            var idx = renderResult.Beams.SelectMany(b => b.ApertureElementIndices).Distinct().ToList();

            // take the bounding box of them all
            var bboxElements = new BoundingBox2D(idx.Select(elem => model.elementsByNum[elem + 1].poly.BoundingBox));

            // get all points the beams pass through
            var beamPoints = renderResult.Beams.SelectMany(x => x.LastRenderedBeamTree.AllNodes(true).Select(node => node.Point.ToVPoint2D())); 

            var bboxBeams = new BoundingBox2D(beamPoints);

            var combinedBounds = new BoundingBox2D(new[] { bboxBeams, bboxElements });          

            return combinedBounds;
        }

        /// <summary>
        /// Plate and T subject pieces and regular calibration blocks count as flat; any other piece
        /// type does not.
        /// </summary>
        static bool IsFlatPiece(PieceBase piece)
        {
            if (piece is SubjectPiece subj)
            {
                return subj.PieceMode == PieceTypeEnum.Plate || subj.PieceMode == PieceTypeEnum.T;
            }
            else if (piece is CalBlockPiece calpiece)
            {
                return calpiece.CalBlockShape == CalBlockShapes.Regular;
            }
            else return false;
        }

        /// <summary>
        /// Flush requires a flat piece, a FrontY between 0 and 0.01 inclusive, and an offset angle
        /// of exactly 0. FrontY 0.005 qualifies; -0.001 and 0.02 do not.
        /// </summary>
        static bool IsProbeFlushToPiece(PAProbe probe, PieceBase piece)
        {
            if ((!IsFlatPiece(piece))) return false;
            if (probe.FrontY < 0 || probe.FrontY > 0.01f) return false; // end up with negative sometimes
            if (!(probe.OffsetAngle == 0)) return false;

            return true;
        }
    }
}
