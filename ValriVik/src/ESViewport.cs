/*
 * Hosts a 3D viewer control that turns layered drawing graphics into viewer entities and handles
 * camera, render mode and file exchange. LoadLayers filters visible layers and graphics, then
 * LoadGraphicBase picks a converter for each graphic by type, recursing into groups; cylinders and
 * ellipsoids get their Y and Z swapped and a translucent fill. ImportAutodesk works the other way:
 * it reads a DWG/DXF file, converts each entity to drawing graphics with ImportEntity, and files
 * them by layer through GetLayer, which depends on the importLayers field set during that import.
 * Toolbar handlers change the view, then call UpdateToolbarState so the button check marks follow
 * the view state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using MiraRa;
using MiraRa._3D;
using MiraRa.Primitives;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Properties;
using SYTAREX.UI.Services;
using devDept.Geometry;
using MathUtils;
using MathUtils.Geometry.Primitives;
using devDept.Graphics;

namespace ValriVik
{
    public partial class ESViewport : UserControl
    {
        #region Private Members

        /// <summary>
        /// Layers of the most recently imported file, indexed by entity LayerIndex; GetLayer reads
        /// it. Starting empty means any index above 0 is out of range before an import, so such
        /// lookups fall back to the first layer.
        /// </summary>
        private devDept.Eyeshot.Layer[] importLayers = new devDept.Eyeshot.Layer[0];

        /// <summary>
        /// Interaction tools a caller can request. SetActiveTool acts only on Pan, Window and
        /// Rotate; passing Arrow or Move leaves the view's current action mode unchanged.
        /// </summary>
        public enum VPTools
        {
            /// <summary>Normal Selection</summary>
            Arrow = 0,
            /// <summary>Camera Pan</summary>
            Pan = 1,
            /// <summary>Camera Window</summary>
            Window = 2,
            /// <summary>Camera Rotate</summary>
            Rotate = 3,
            /// <summary>Object Move</summary>
            Move = 4
        }

        #endregion

        #region Public

        /// <summary>
        /// Passes straight through to the coordinate system icon's visibility, so reading it
        /// reflects changes made through the view too.
        /// </summary>
        public bool ShowAxisLabels { get => view.CoordinateSystemIcon.Visible; set => view.CoordinateSystemIcon.Visible = value; }

        public void HandleException(Exception ex)
        {
            // The ?. invoke means that with no subscriber the exception goes nowhere. This
            // overload raises OnHandleException only, so a handler on OnHandleException2 never
            // sees it.
            OnHandleException?.Invoke(this, ex);
        }

        public void HandleException(string message, Exception ex, bool showToUser = false, string debugData = "")
        {
            // Packs the arguments into one tuple for OnHandleException2. With no subscriber the
            // call does nothing, and handlers on OnHandleException are not called.
            OnHandleException2?.Invoke(this, (message, ex, showToUser, debugData));
        }

        /// <summary>
        /// Builds a boundary solid from 6 vertices, 10 edges and 6 faces. At z = 0 the outline is a
        /// slot: two straight sides at y = ±radius joined by half-circles around x = 0 and x =
        /// centreToCentre. At z = height only the half-circles around x = 0 remain, and diagonal
        /// edges join the far end up to them. For example, radius 5, height 10 and centreToCentre
        /// 20 give pts[1] = (20,-5,0) and pts[4] = (0,-5,10).
        /// </summary>
        public static Solid3D BuildSolid3D(double radius, double height, double centreToCentre)
        {
            // Indices here are referenced by the edges below, and edge indices by the face loops,
            // so reordering any entry breaks the topology.
            Point3D[] pts = new Point3D[6];

            pts[0] = new Solid3D.Vertex(0, -radius, 0);
            pts[1] = new Solid3D.Vertex(centreToCentre, -radius, 0);
            pts[2] = new Solid3D.Vertex(centreToCentre,  radius, 0);
            pts[3] = new Solid3D.Vertex(0,  radius, 0);
            pts[4] = new Solid3D.Vertex(0, -radius, height);
            pts[5] = new Solid3D.Vertex(0,  radius, height);

            Solid3D.Edge[] edges = new Solid3D.Edge[10];

            // EDGES
            edges[0] = new Solid3D.Edge(new Line(pts[0].Clone() as Point3D, pts[1].Clone() as Point3D), 0, 1);
            // 270° to 450° is a half-turn through 0°, so this arc bulges toward +X around
            // (centreToCentre, 0) and runs from pts[1] to pts[2].
            edges[1] = new Solid3D.Edge(new Arc(new Point3D(centreToCentre, 0), radius, devDept.Geometry.Utility.DegToRad(270), devDept.Geometry.Utility.DegToRad(450)) , 1, 2);
            edges[2] = new Solid3D.Edge(new Line(pts[2].Clone() as Point3D, pts[3].Clone() as Point3D), 2, 3);
            // 90° to 270° bulges toward -X around the origin, closing the bottom slot from pts[3]
            // back to pts[0].
            edges[3] = new Solid3D.Edge(new Arc(new Point3D(0, 0), radius, devDept.Geometry.Utility.DegToRad(90), devDept.Geometry.Utility.DegToRad(270)), 3, 0);
            edges[4] = new Solid3D.Edge(new Line(pts[0].Clone() as Point3D, pts[4].Clone() as Point3D), 0, 4);
            // Edges 5 and 6 run diagonally from the far end at z = 0 to the near end at z =
            // height. With the numbers above, edge 5 goes from (20,-5,0) to (0,-5,10).
            edges[5] = new Solid3D.Edge(new Line(pts[1].Clone() as Point3D, pts[4].Clone() as Point3D), 1, 4);
            edges[6] = new Solid3D.Edge(new Line(pts[2].Clone() as Point3D, pts[5].Clone() as Point3D), 2, 5);
            edges[7] = new Solid3D.Edge(new Line(pts[3].Clone() as Point3D, pts[5].Clone() as Point3D), 3, 5);
            // Edges 8 and 9 are the two halves of a full circle at z = height, so domainflatbot2
            // below closes with just these two edges.
            edges[8] = new Solid3D.Edge(new Arc(new Point3D(0, 0, height), radius, devDept.Geometry.Utility.DegToRad(90), devDept.Geometry.Utility.DegToRad(270)), 5, 4);
            edges[9] = new Solid3D.Edge(new Arc(new Point3D(0, 0, height), radius, devDept.Geometry.Utility.DegToRad(270), devDept.Geometry.Utility.DegToRad(450)), 4, 5);

            // faces 

            Solid3D.OrientedEdge[] domaintop = new Solid3D.OrientedEdge[]
            {
                new Solid3D.OrientedEdge(0, true),
                new Solid3D.OrientedEdge(1, true),
                new Solid3D.OrientedEdge(2, true),
                new Solid3D.OrientedEdge(3, true)
            };

            // Each loop lists edge indices with a flag for direction. A false flag walks the edge
            // from its end vertex back to its start so that the loop stays continuous.
            Solid3D.OrientedEdge[] domainflat1 = new Solid3D.OrientedEdge[]
            {
                new Solid3D.OrientedEdge(1, true),
                new Solid3D.OrientedEdge(6, true),
                new Solid3D.OrientedEdge(9, false),
                new Solid3D.OrientedEdge(5, false),
            };

            Solid3D.OrientedEdge[] domainflat2 = new Solid3D.OrientedEdge[]
            {
                new Solid3D.OrientedEdge(2, false),
                new Solid3D.OrientedEdge(6, true),
                new Solid3D.OrientedEdge(7, false)
            };

            Solid3D.OrientedEdge[] domainwall = new Solid3D.OrientedEdge[]
            {
                new Solid3D.OrientedEdge(3, true),
                new Solid3D.OrientedEdge(4, true),
                new Solid3D.OrientedEdge(8, false),
                new Solid3D.OrientedEdge(7, false)
            };

            Solid3D.OrientedEdge[] domainflatbot2 = new Solid3D.OrientedEdge[]
            {
                new Solid3D.OrientedEdge(9, true),
                new Solid3D.OrientedEdge(8, true)
            };

            Solid3D.OrientedEdge[] domainflatbot1 = new Solid3D.OrientedEdge[]
            {
                new Solid3D.OrientedEdge(0, true),
                new Solid3D.OrientedEdge(5, true),
                new Solid3D.OrientedEdge(4, false),
            };

            // Each surface must hold the edges of its face's loop. flatSurface1 sweeps a copy of
            // arc edge 1 along edge 5's direction, so the swept face meets edges 1, 5, 6 and 9.
            var topSurface = new PlanarSurf(pts[0], Vector3D.AxisZ, Vector3D.AxisX);
            var flatSurface1 = new TabulatedSurf(((Arc)((Arc)edges[1].Curve).Clone()), new Vector3D(((Line)edges[5].Curve).StartPoint, ((Line)edges[5].Curve).EndPoint));
            var flatSurface2 = new PlanarSurf(pts[3], Vector3D.AxisY, Vector3D.AxisX);
            // A cylinder of the given radius about the Z axis through the origin, which holds arcs
            // 3 and 8.
            var wallSurface = new CylindricalSurf(Point3D.Origin, Vector3D.AxisZ, Vector3D.AxisX, radius);
            var botSurface1 = new PlanarSurf(pts[0], Vector3D.AxisY, Vector3D.AxisX);
            var botSurface2 = new PlanarSurf(pts[4], Vector3D.AxisZ, Vector3D.AxisX);

            // The third Face argument varies per face and lines up with the surface normals chosen
            // above; changing a surface's axes without changing its flag would turn that face
            // inside out.
            Solid3D.Face[] faces = new Solid3D.Face[]
            {
                new Solid3D.Face(topSurface, new Solid3D.Loop(domaintop, false), false),
                new Solid3D.Face(flatSurface1, new Solid3D.Loop(domainflat1), true),
                new Solid3D.Face(flatSurface2, new Solid3D.Loop(domainflat2, false), true),
                new Solid3D.Face(wallSurface, new Solid3D.Loop(domainwall), true),
                new Solid3D.Face(botSurface1, new Solid3D.Loop(domainflatbot1), false),
                new Solid3D.Face(botSurface2, new Solid3D.Loop(domainflatbot2), true)
            };
            // SOLID
            Solid3D solid = new Solid3D(pts, edges, faces);

            return solid;
        }

        /// <summary>
        /// SceneBuilder is created before InitializeComponent because the loaders use it.
        /// </summary>
        public ESViewport()
        {
            SceneBuilder = new SceneBuilder3D(false);

            InitializeComponent();
            // Called after InitializeComponent because the view does not exist before it.
            view.Unlock("YOUR-EYESHOT-LICENSE-KEY");
            view.ViewCubeIcon.Visible = true;
            // The viewer's built-in toolbar is hidden; the control's own side toolbar supplies the
            // view buttons.
            view.ToolBar.Visible = false;
            SetActiveTool(VPTools.Pan);
            view.DisplayMode = displayType.Rendered;
        }

        public void Clear()
        {
            // Removes every entity but leaves the camera, display mode and grid as they were.
            view.Entities.Clear();
        }

        public void ViewTrimetric()
        {
            view.SetView(viewType.Trimetric);
            // ZoomFit also invalidates, so the view redraws after this call.
            ZoomFit();
        }

        public void RefreshView()
        {
            // Only requests a repaint; it neither reloads entities nor refits the camera.
            view.Invalidate();
        }

        /// <param name="Layers"></param>
        public void LoadLayers(IEnumerable<esgLayer> Layers)
        {
            // LoadLayers adds to the existing entities without clearing first, so loading the same
            // layers twice shows them twice. Call Clear before reloading.
            var Graphics = new List<esgGraphic>();
            foreach (var Layer in Layers)
            {
                // A hidden layer is skipped along with all its graphics, and a graphic flagged
                // Hide3D is skipped even on a visible layer.
                if (Layer.Visible)
                    foreach (var grf in Layer)
                        if (!grf.Hide3D)
                            Graphics.Add(grf);
            }
            // ToList forces the lazy loaders to run here, so conversion errors surface at this
            // point rather than later.
            var ents = Graphics.SelectMany((g) => LoadGraphicBase(g)).ToList();

            view.Entities.AddRange(ents);
        }

        private IEnumerable<Entity> FitEntities()
        {
            // Only entities with GroupIndex -1 count when fitting the camera, so grouped entities
            // may lie outside the fitted area.
            foreach (Entity ent in view.Entities)
                if (ent.GroupIndex == -1)
                    yield return ent;
        }

        public void SetDefaults(bool setPanActive)
        {
            // The toolbar state is refreshed even when the tool is left unchanged.
            if (setPanActive)
                SetActiveTool(VPTools.Pan);

            UpdateToolbarState();
        }

        public void LoadLayer(esgLayer layer)
        {
            LoadLayers(new esgLayer[] { layer });
        }

        public void AddEntities(IEnumerable<Entity> ents)
        {
            // Entities added here skip the Y/Z swap, transparency and transforms that the graphic
            // loaders apply.
            view.Entities.AddRange(ents);
        }

        private IEnumerable<Entity> LoadEsgGraphic(esgGraphic grf)
        {
            // An iterator: the steps below run only as the result is enumerated, and they run
            // again on each new enumeration.
            var allEntities = SceneBuilder.GetEntities(grf);

            foreach (var ent in allEntities)
            {
                // Each entity receives the graphic's own 3D transform; a null transform leaves the
                // entity where SceneBuilder placed it.
                if (grf.Matrix3DTransform != null)
                    ent.TransformBy(grf.Matrix3DTransform);

                ent.ColorMethod = colorMethodType.byEntity;

                if (!grf.ContributesToExtents)
                {
                    // Graphics that do not contribute to extents are drawn with line weight 10
                    // instead of the default.
                    ent.LineWeight = 10;
                }

                yield return ent;
            }
        }

        /// <summary>
        /// The order of checks decides the converter: groups recurse first, then an attached
        /// Primative, then a graphic that is itself a 3D primitive, then extruded, reflective or
        /// BeamTree graphics. Anything else gives no entities. Imported graphics pass
        /// SetVisualAttributes, which sets Reflective, so they take the LoadEsgGraphic path here.
        /// </summary>
        private IEnumerable<Entity> LoadGraphicBase(esgGraphic grf)
        {
            if (grf is esgGroup)
                return (grf as esgGroup).Graphics.SelectMany((g) => LoadGraphicBase(g));
            else if (grf.Primative != null)
                return LoadPrimitiveBase(grf.Primative);
            else if (grf is esg3DPrimitive)
                return LoadPrimitiveBase((esg3DPrimitive)grf);
            else if (grf.ExtrudeDepth > 0 || grf.Reflective || grf is BeamTree)
                return LoadEsgGraphic(grf);

            return Enumerable.Empty<Entity>();
        }



        /// <summary>
        /// Only cylinders, ellipsoids and polygons are converted; any other primitive type yields
        /// nothing.
        /// </summary>
        private IEnumerable<Entity> LoadPrimitiveBase(esg3DPrimitive Primitive)
        {
            if (Primitive is esg3DCylinder)
                return LoadPrimitive((esg3DCylinder)Primitive);
            else if (Primitive is esg3DEllipsoid)
                return LoadPrimitive((esg3DEllipsoid)Primitive);
            else if (Primitive is esg3DPolygon)
                return LoadPrimitive((esg3DPolygon)Primitive);

            return Enumerable.Empty<Entity>();
        }

        /// <summary>
        /// The drawing's Y and Z are swapped into viewer coordinates. The mesh is built centred on
        /// the origin and then moved to the segment's midpoint. For Start (0,0,0) and End (10,4,2):
        /// dx = 10, dy = 2, dz = 4, the mesh runs from (-5,-1,-2) to (5,1,2), and the translation
        /// is (5,1,2).
        /// </summary>
        private IEnumerable<Entity> LoadPrimitive(esg3DCylinder Primitive)
        {
            double dx = Primitive.End.X - Primitive.Start.X;
            double dy = Primitive.End.Z - Primitive.Start.Z;
            double dz = Primitive.End.Y - Primitive.Start.Y;

            Point3D p1 = new Point3D(-dx / 2, -dy / 2, -dz / 2);
            Point3D p2 = new Point3D(dx / 2, dy / 2, dz / 2);
            Mesh mesh = Mesh.CreateCylinder(Primitive.Radius, p1, p2, Primitive.Slices, Mesh.natureType.MulticolorSmooth);

            Vector3D translate = new Vector3D(Primitive.Start.X + (dx / 2), Primitive.Start.Z + (dy / 2), Primitive.Start.Y + (dz / 2));

            SceneBuilder.PerformTranslate(mesh, translate);

            // Alpha 50 of 255 makes the fill translucent. A solid fill brush overrides the
            // graphic's color; any other brush type keeps Color.
            Color clrFill = Color.FromArgb(50, ((esgGraphic)Primitive).Color);

            if (((esgGraphic)Primitive).FillStyle != null)
                if (((esgGraphic)Primitive).FillStyle is SolidBrush)
                    clrFill = Color.FromArgb(50, (((esgGraphic)Primitive).FillStyle as SolidBrush).Color);

            mesh.ColorMethod = colorMethodType.byEntity;
            mesh.Color = clrFill;

            yield return mesh;
        }


        private IEnumerable<Entity> LoadPrimitive(esg3DEllipsoid Primitive)
        {
            // A unit sphere scaled by half of each size gives semi-axes. Width 10, Length 6 and
            // Height 4 give 5, 3 and 2. The centre's Y and Z are swapped, as for cylinders.
            Mesh mesh = Mesh.CreateSphere(1, 16, 16);
            mesh.Scale(Primitive.Width / 2, Primitive.Length / 2, Primitive.Height / 2);
            Vector3D translate = new Vector3D(Primitive.Center.X, Primitive.Center.Z, Primitive.Center.Y);

            SceneBuilder.PerformTranslate(mesh, translate);

            Color clrFill = Color.FromArgb(50, Primitive.Color);

            // The is test is false for a null FillStyle, so no separate null check is needed.
            if (Primitive.FillStyle is SolidBrush)
                clrFill = Color.FromArgb(50, (Primitive.FillStyle as SolidBrush).Color);

            mesh.ColorMethod = colorMethodType.byEntity;
            mesh.Color = clrFill;

            yield return mesh;
        }

        private IEnumerable<Entity> LoadPrimitive(esg3DPolygon Primitive)
        {
            // The polygon is handed to SceneBuilder as is, with no axis swap and no translucent
            // fill here.
            yield return SceneBuilder.LoadGraphic(Primitive.Polygon);
        }

        /// <summary>
        /// Yields parameter values spread over the interval, with count passed on unchanged.
        /// ImportEntity uses it to sample curves.
        /// </summary>
        public static IEnumerable<double> SplitDomain(Interval interval, int count) => Range.RegularIntervals_StartAndEnd(interval.Min, interval.Max, count);

        /// <param name="Layers"></param>
        /// <param name="FileName"></param>
        public void ImportAutodesk(esgLayers Layers, string FileName)
        {
            // Defaults to 1 (no scaling). Choosing inches in the dialog sets 25.4, which turns
            // inch coordinates into millimetres.
            var scale = 1d;

            // Errors are collected rather than rethrown, so one bad entity does not stop the rest
            // from importing. The user sees one summary message at the end.
            List<Exception> exceptions = new List<Exception>();

            try
            {
                using (frmImportAutodesk frmScale = new frmImportAutodesk())
                {
                    frmScale.ShowDialog();

                    if (frmScale.Scale == UnitsScales.IN)
                        scale = 25.4;
                }

                // Read results are taken from import.Entities, import.Layers and import.Blocks
                // after DoWork has run the reader.
                ReadAutodesk import = new ReadAutodesk(FileName, "", true, true, true);

                view.DoWork(import);
                var entities = import.Entities;

                if (entities == null)
                {
                    // The message is chosen by file extension, ignoring case, and is shown only
                    // when no entity list came back.
                    string message = FileName.ToLower().EndsWith(".dwg") ?
                        StaticLocalization.GetLocalizedString("$2238 Entities failed to load. Try converting your drawing into the .dxf format. ") :
                        StaticLocalization.GetLocalizedString("$2153 Entities failed to load");

                    MessageBox.Show(message, StaticLocalization.GetLocalizedString("$2152 Import Autodesk"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }



                // Stored before the loop because GetLayer reads importLayers to name layers.
                importLayers = import.Layers.ToArray();
                foreach (var entity in entities)
                {
                    try
                    {
                        // The layer is resolved once per entity, and every graphic made from that
                        // entity goes to it.
                        var layer = GetLayer(Layers, entity.LayerIndex);

                        foreach (var grf in ImportEntity(entity, scale, import.Blocks))
                        {
                            SetVisualAttributes(entity, grf);

                            layer.Add(grf);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure inside one entity is kept, and the loop moves on to the next
                        // entity.
                        exceptions.Add(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
                // Only the outer failure goes to HandleException; per-entity failures lead to the
                // summary message alone.
                HandleException("", ex);
            }
            if (exceptions.Count > 0)
            {
                MessageBox.Show("There was an error loading all or part of the drawing");
            }
        }

        /// <summary>
        /// Converts one entity into drawing graphics, scaling X and Y and dropping Z. The first
        /// matching type wins; a type that matches no branch yields nothing. The method is static
        /// and recursive, so it runs without a viewer.
        /// </summary>
        public static IEnumerable<esgGraphic> ImportEntity(Entity entity, double scale, System.Collections.Generic.Dictionary<string, Block> blocks)
        {
            if (entity is Line)
            {
                Line importLine = (Line)entity;

                // Lines keep their color and weight here; ImportAutodesk then overwrites both from
                // the entity in SetVisualAttributes.
                esgLine newLine =
                    new esgLine(
                       importLine.Color,
                       importLine.LineWeight,
                       importLine.StartPoint.X * scale, importLine.StartPoint.Y * scale,
                       importLine.EndPoint.X * scale, importLine.EndPoint.Y * scale);

                yield return newLine;
            }
            else if (entity is Arc)
            {
                Arc importArc = (Arc)entity;

                // The temporary line only supplies scaled start and end points; with the scaled
                // midpoint they define a three-point arc.
                esgLine lnTemp =
                    new esgLine(
                       importArc.StartPoint.X * scale, importArc.StartPoint.Y * scale,
                       importArc.EndPoint.X * scale, importArc.EndPoint.Y * scale);

                esgArc3pt newArc =
                    new esgArc3pt(lnTemp.Start, lnTemp.End,
                        new esgPoint(importArc.MidPoint.X * scale, importArc.MidPoint.Y * scale));

                yield return newArc;
            }
            else if (entity is CompositeCurve)
            {
                CompositeCurve import = (CompositeCurve)entity;

                // Only arc and line segments of a composite curve are converted; other segment
                // types are skipped.
                foreach (var curve in import.CurveList)
                {
                    Entity compEntity = (Entity)curve;

                    if (compEntity is Arc)
                    {
                        Arc curve2 = (Arc)compEntity;

                        esgLine lnTemp =
                            new esgLine(
                               curve2.StartPoint.X * scale, curve2.StartPoint.Y * scale,
                               curve2.EndPoint.X * scale, curve2.EndPoint.Y * scale);

                        esgArc3pt newArc =
                            new esgArc3pt(lnTemp.Start, lnTemp.End,
                                new esgPoint(curve2.MidPoint.X * scale, curve2.MidPoint.Y * scale));

                        yield return newArc;
                    }
                    else if (compEntity is Line)
                    {
                        Line importLine = (Line)compEntity;

                        esgLine newLine =
                            new esgLine(
                               importLine.Color,
                               importLine.LineWeight,
                               importLine.StartPoint.X * scale, importLine.StartPoint.Y * scale,
                               importLine.EndPoint.X * scale, importLine.EndPoint.Y * scale);

                        yield return newLine;
                    }
                }
            }
            else if (entity is Circle)
            {
                Circle import = (Circle)entity;

                esgCircle newCircle =
                    new esgCircle(
                       new esgPoint(import.Center.X * scale, import.Center.Y * scale),
                        (float)import.Radius * scale);

                yield return newCircle;
            }

            else if (entity is LinearPath)
            {
                LinearPath import = (LinearPath)entity;

                esgPolyline pl = new esgPolyline();

                // Points are read from entity.Vertices in order, and each becomes one polyline
                // vertex.
                foreach (Point3D pt in entity.Vertices)
                {
                    pl.AddPoint(pt.X * scale, pt.Y * scale);
                }

                yield return pl;
            }

            else if (entity is EllipticalArc)
            {
                EllipticalArc import = (EllipticalArc)entity;

                esgGraphic esg;

                try
                {
                    // The NURBS form is tried first. If that fails, the catch samples the arc into
                    // a polyline instead.
                    var curve = import.GetNurbsForm();
                    MathUtils.Transformation2D xform = MathUtils.Transformation2D.Scale(scale, scale);

                    esg = new esgOpenNURBSCurve(new MathUtils.Geometry.Primitives.NURBSCurve(curve));
                    esg.Transform(xform);
                }
                catch (Exception ex)
                {
                    import.Regen(.1);

                    esgPolyline pl = new esgPolyline();
                    // 200 parameter values over the domain give the polyline points, each scaled
                    // in X and Y.
                    var points = SplitDomain(import.Domain, 200).Select(t=> import.PointAt(t));

                    foreach (Point3D pt in points)
                        pl.AddPoint(new esgPoint(pt.X * scale, pt.Y * scale), false);

                    esg = pl;
                }

                yield return esg;
            }
            else
                if (entity is Curve curve)
            {
                // Any other curve is converted through its NURBS form and then scaled as a whole
                // by the 2D transform.
                MathUtils.Transformation2D xform = MathUtils.Transformation2D.Scale(scale, scale);

                var esg = new esgOpenNURBSCurve(new NURBSCurve(curve));
                esg.Transform(xform);
                yield return esg;
            }
            else if (entity is BlockReference)
            {
                BlockReference block = entity as BlockReference;

                // Block references are expanded through the file's block table, and each contained
                // entity is converted recursively with the same scale.
                foreach (Entity ent in block.GetEntities(blocks))
                    foreach (var grf in ImportEntity(ent, scale, blocks))
                        yield return grf;
            }
        }


        /// <param name="entity"></param>
        /// <param name="graphic"></param>
        private void SetVisualAttributes(Entity entity, esgGraphic graphic)
        {
            // Color and width come from the source entity, replacing whatever ImportEntity set.
            graphic.Color = entity.Color;
            graphic.LineWidth = entity.LineWeight;

            // Near-white entities become black. (255,255,255) turns black, while (250,250,230) is
            // kept because blue is not above 240.
            if ((graphic.Color.R > 240) && (graphic.Color.G > 240) && (graphic.Color.B > 240))
                graphic.Color = System.Drawing.Color.Black;

            // Reflective makes LoadGraphicBase route these graphics through LoadEsgGraphic when
            // they are later shown in 3D.
            graphic.Reflective = true;
        }

        /// <param name="Layers"></param>
        /// <param name="LayerIndex"></param>
        private esgLayer GetLayer(esgLayers Layers, int LayerIndex)
        {
            // Layers[0] is returned as the fallback below, so an empty collection gets a layer
            // first.
            if (Layers.Count() == 0)
                Layers.Add(new esgLayer(""));   // there should always be a base layer

            if (LayerIndex == 0)
                return Layers[0];

            // Layer index 0, or an index past the imported file's layer list, falls back to the first
            // layer.
            if (LayerIndex > importLayers.Length - 1)
                return Layers[0];

            // Safe to index here because the checks above rule out index 0 and indices past the
            // end.
            devDept.Eyeshot.Layer eyeLayer = importLayers[LayerIndex];

            // Layers are matched to imported layer names ignoring case. A name with no match adds
            // a new layer, so repeated imports reuse layers instead of duplicating them.
            foreach (var layer in Layers)
            {
                if (String.Compare(layer.Name, eyeLayer.Name, StringComparison.OrdinalIgnoreCase) == 0)
                    return layer;
            }

            esgLayer lay = new esgLayer(eyeLayer.Name);

            Layers.Add(lay);

            return lay;
        }

        public void ExportAutodesk(esgLayers Layers, string FileName = "")
        {
            // An empty file name asks the user for one; cancelling the dialog returns without
            // exporting.
            if (FileName.Length == 0)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.DefaultExt = "dwg";
                    dialog.Filter = "DXF (*.dxf)|*.dxf| DWG (*.dwg)|*.dwg";
                    // FilterIndex is 1-based, so 2 selects DWG.
                    dialog.FilterIndex = 2;
                    dialog.Tag = "";
                    dialog.Title = "Export AutoCAD";
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    FileName = dialog.FileName;
                }
            }

            // The writer is given the view, so the layers are loaded into it first. Entities
            // already in the view are included too, since LoadLayers does not clear.
            LoadLayers(Layers);

            // Lengths and line weights are written in millimetres, which matches ImportAutodesk
            // converting inch files to millimetres.
            WriteAutodesk export = new WriteAutodesk(view, FileName, linearUnitsType.Millimeters, true, false, lineWeightUnitsType.Millimeters);

            export.DoWork();
        }

        public void ExportSTEP(string FileName = "")
        {
            // As with the DWG/DXF export, an empty name opens a save dialog, and cancelling skips
            // the export.
            if (FileName.Length == 0)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.DefaultExt = "STEP";
                    dialog.Filter = "STEP (*.STEP)|*.STEP";
                    dialog.FilterIndex = 2;
                    dialog.Tag = "";
                    dialog.Title = "Export STEP";
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    FileName = dialog.FileName;
                }
            }

            // Writes whatever is currently in the view; unlike ExportAutodesk, no layers are
            // loaded first.
            var export = new WriteSTEP(view, FileName, linearUnitsType.Millimeters, false);

            export.DoWork();
        }

        /// <param name="tool"></param>
        public void SetActiveTool(VPTools tool)
        {
            // Cases not listed here have no branch, so the action mode stays as it was.
            switch (tool)
            {
                case VPTools.Pan:
                    view.ActionMode = actionType.Pan;
                    break;

                case VPTools.Window:
                    view.ActionMode = actionType.ZoomWindow;
                    break;

                case VPTools.Rotate:
                    view.ActionMode = actionType.Rotate;
                    break;
            }
        }

        public void ZoomFit()
        {
            // Fits to ungrouped entities. If there are none, it fits the whole scene instead.
            List<Entity> fitEnts = new List<Entity>(FitEntities());

            if (fitEnts.Count > 0)
                view.ZoomFit(fitEnts);
            else
                view.ZoomFit();

            view.Invalidate();
        }

        public void ZoomIn()
        {
            // The zoom amount passed here is fixed, and both methods invalidate so the change
            // shows at once.
            view.ZoomIn(100);
            view.Invalidate();
        }

        public void ZoomOut()
        {
            view.ZoomOut(100);
            view.Invalidate();
        }

        public void CopyToClipboardRaster()
        {
            view.CopyToClipboardRaster();
        }

        public void CopyToClipboardVector()
        {
            // Vector copy, as opposed to the bitmap copy above; the true argument is passed to the
            // view unchanged.
            view.CopyToClipboardVector(true);
        }

        private void UpdateToolbarState()
        {
            // Check marks follow the view state rather than the clicked button. At most one render
            // button is checked: Rendered checks Shaded, and HiddenLines checks Hidden Line or
            // Dashed Line depending on DashedHiddenLines.
            cmdRenderModeShaded.Checked = view.DisplayMode == displayType.Rendered;
            cmdRenderModeHiddenLine.Checked = (view.DisplayMode == displayType.HiddenLines) && (!view.HiddenLines.DashedHiddenLines);
            cmdRenderModeDashedLine.Checked = (view.DisplayMode == displayType.HiddenLines) && (view.HiddenLines.DashedHiddenLines);
            cmdViewGrid.Checked = view.Grid.Visible;
        }

        private void cmdViewFront_Click(object sender, EventArgs e)
        {
            // Each standard-view handler sets the camera direction first and then refits, so the
            // model fills the new view.
            view.SetView(viewType.Front);
            ZoomFit();
            view.Invalidate();
        }

        private void cmdViewBack_Click(object sender, EventArgs e)
        {
            view.SetView(viewType.Back);
            ZoomFit();
            view.Invalidate();
        }

        private void cmdViewTop_Click(object sender, EventArgs e)
        {
            view.SetView(viewType.Top);
            ZoomFit();
            view.Invalidate();
        }

        private void cmdViewBottom_Click(object sender, EventArgs e)
        {
            view.SetView(viewType.Bottom);
            ZoomFit();
            view.Invalidate();
        }

        private void cmdViewLeft_Click(object sender, EventArgs e)
        {
            view.SetView(viewType.Left);
            ZoomFit();
            view.Invalidate();
        }

        private void cmdViewRight_Click(object sender, EventArgs e)
        {
            view.SetView(viewType.Right);
            ZoomFit();
            view.Invalidate();
        }

        private void cmdView3D_Click(object sender, EventArgs e)
        {
            view.SetView(viewType.Trimetric);
            ZoomFit();
            view.Invalidate();
        }

        private void cmdRenderModeShaded_Click(object sender, EventArgs e)
        {
            // UpdateToolbarState must run after the mode is set, because it reads the mode to set
            // the check marks.
            view.DisplayMode = displayType.Rendered;
            view.Invalidate();
            UpdateToolbarState();
        }

        private void cmdRenderModeHiddenLine_Click(object sender, EventArgs e)
        {
            view.DisplayMode = displayType.HiddenLines;
            // The mode and the dashed flag are both set before the toolbar refresh, which needs
            // both to choose between the two hidden-line buttons.
            view.HiddenLines.DashedHiddenLines = false;
            view.Invalidate();
            UpdateToolbarState();
        }

        private void cmdRenderModeDashedLine_Click(object sender, EventArgs e)
        {
            view.DisplayMode = displayType.HiddenLines;
            view.HiddenLines.DashedHiddenLines = true;
            view.Invalidate();
            UpdateToolbarState();
        }

        private void cmdViewGrid_Click(object sender, EventArgs e)
        {
            // Toggles the grid; the toolbar refresh then copies the new visibility to the grid
            // button.
            view.Grid.Visible = !view.Grid.Visible;
            view.Invalidate();
            UpdateToolbarState();
        }

        private void cmdViewPerspective_Click(object sender, EventArgs e)
        {
            // The view is refitted after the projection changes, so the model is framed again for
            // the new projection.
            view.Camera.ProjectionMode = projectionType.Perspective;
            ZoomFit();
            view.Invalidate();
            UpdateToolbarState();
        }

        private void cmdViewISO_Click(object sender, EventArgs e)
        {
            // Sets a parallel projection and refits, just as the perspective handler does for
            // perspective.
            view.Camera.ProjectionMode = projectionType.Parallel;
            ZoomFit();
            view.Invalidate();
            UpdateToolbarState();
        }
        #endregion
    }
}
