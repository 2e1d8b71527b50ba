/*
 * Builds the axial cross-section of a pipe piece as drawing graphics and ray-trace scenes. The
 * constructor turns the piece's diameters, sweep, weld, caps, backer bar and cladding into arcs,
 * circles, lines and composite polygons, and stores them in four holders (Circle, Arc, Weld,
 * Backer). It then styles them, assembles the outline polygons, builds the 2D and 3D ray-trace
 * scenes and packs everything into Scene. DrawProperties supplies the radii and angles, all offset
 * by 90 degrees, and BuildArcCCW adds the 90 back to turn them into points. Step order matters:
 * later steps read graphics built by earlier ones, and some slots are nulled along the way.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using MAngles = MathUtils.Angles;
using static MoreLinq.Extensions.MinByExtension;
using static MoreLinq.Extensions.MaxByExtension;

namespace ZennoRia.UTObjects.Piece
{
    public class AxialGeometry : IPieceBuilder
    {
        /// <summary>
        /// The piece being drawn. It is set once in the constructor and shared with Weld.Piece, and
        /// every radius and angle helper reads it.
        /// </summary>
        public SubjectPiece Piece;
        #region Subclasses
        /// <summary>
        /// Derived radii and angles for one piece, computed on demand from Piece. The exception is
        /// the top and bottom cap arcs, which are snapped once in the constructor. Angles are
        /// degrees less 90, so 0 is the 90-degree direction from IDODCenter, the side called left
        /// is positive and the right is negative.
        /// </summary>
        public class DrawProperties
        {
            /// <summary>
            /// Top and bottom cap arcs snapped to the OD and ID; their end points give the weld
            /// edge angles below.
            /// </summary>
            esgArc3pt topCapArc, bottomCapArc;
            SubjectPiece Piece;
            AxialGeometry parent;
            public DrawProperties(AxialGeometry parent, SubjectPiece piece)
            {
                this.parent = parent;
                Piece = piece;
                // The caps are snapped here, before any angle property is read, because
                // ODWeldLeft, ODWeldRight and the bottom-cap branches of IDWeldLeft and
                // IDWeldRight read these arcs.
                GetTopBottomArc(piece, out topCapArc, out bottomCapArc);
                var test = new esgCircle(piece.IDODCenter, BackerRadius);
            }
            /// <summary>
            /// Fixed at true, so SoundThroughBackerBarGap follows BackerBarShow alone.
            /// </summary>
            public bool BackerBarUseGap => true;
            public bool SoundThroughBackerBarGap => BackerBarUseGap && Piece.BackerBarShow;
            /// <summary>
            /// The bottom cap is hidden when a backer bar is shown or the weld is hidden;
            /// UseBottomCap and the ID weld angles depend on this.
            /// </summary>
            public bool HideBottomCap => Piece.BackerBarShow || !Piece.ShowWeld;
            /// <summary>
            /// Angle of p about IDODCenter less 90, so a point in the 90-degree direction gives 0,
            /// matching the offset that BuildArcCCW adds back.
            /// </summary>
            double getAngle(esgPoint p) => new esgPoint(p.X - Piece.IDODCenter.X, p.Y - Piece.IDODCenter.Y).AngleWithXAxis - 90d;
            public double ODRadius => Piece.OD / 2f;
            public double IDRadius => Piece.ID / 2f;
            /// <summary>
            /// The backer bar sits inside the bore: an ID of 80 and a thickness of 5 give 40 - 5 =
            /// 35.
            /// </summary>
            public double BackerRadius => IDRadius - Piece.BackerBarThickness;
            public double CladRadius => IDRadius + Piece.ThicknessClad;
            /// <summary>
            /// Point on each circle in the 90-degree direction from IDODCenter, which is angle 0 in
            /// the offset system.
            /// </summary>
            public esgPoint ODCenter => Piece.IDODCenter.Project(ODRadius, 90d);
            public esgPoint IDCenter => Piece.IDODCenter.Project(IDRadius, 90d);
            public esgPoint BackerCenter => Piece.IDODCenter.Project(BackerRadius, 90d);
            public esgPoint CladCenter => Piece.IDODCenter.Project(CladRadius, 90d);
            /// <summary>
            /// The OD weld edges are the snapped top cap arc's Start (left) and End (right). With
            /// the weld hidden both are 0, so the left and right OD arcs meet at 0.
            /// </summary>
            public double ODWeldLeft => Piece.ShowWeld ? getAngle(topCapArc.Start) : 0;
            public double ODWeldRight => Piece.ShowWeld ? getAngle(topCapArc.End) : 0;
            /// <summary>
            /// Three cases. With sound through the backer-bar gap the edges are the weld geometry's
            /// bottom points. With the bottom cap hidden they are 0. Otherwise they are the bottom
            /// cap arc's End for the left and Start for the right, the reverse of the top arc.
            /// </summary>
            public double IDWeldLeft => SoundThroughBackerBarGap ? getAngle(Piece.WeldGeometry.BottomLeftPoint) : HideBottomCap ? 0 : getAngle(bottomCapArc.End);
            public double IDWeldRight => SoundThroughBackerBarGap ? getAngle(Piece.WeldGeometry.BottomRightPoint) : HideBottomCap ? 0 : getAngle(bottomCapArc.Start);
            /// <summary>
            /// Half the sweep goes on each side: a sweep of 120 gives 60 and -60, which BuildArcCCW
            /// maps to bearings 150 and 30.
            /// </summary>
            public double SweepLeft => Piece.Sweep / 2f;
            public double SweepRight => -Piece.Sweep / 2f;
            /// <summary>
            /// The backer bar width is an arc length on the ID, turned into degrees and halved.
            /// Width 10 on IDRadius 50 is 0.2 rad, about 11.46 degrees, so each side is about 5.73.
            /// </summary>
            public double BackerLeft => MAngles.Degrees(Piece.BackerBarWidth / IDRadius) / 2d;
            public double BackerRight => -MAngles.Degrees(Piece.BackerBarWidth / IDRadius) / 2d;
            /// <summary>
            /// The inner backer edges are both 0, so the left and right backer arcs meet in the
            /// middle.
            /// </summary>
            public double BackerLeftInner => 0d;
            public double BackerRightInner => 0d;
            /// <summary>
            /// A backer bar is drawn only when it is shown and has non-zero thickness and positive
            /// width.
            /// </summary>
            public bool UseBackerBar => Piece.BackerBarShow && Piece.BackerBarThickness != 0 && Piece.BackerBarWidth > 0;
            public bool UseBottomCap => Piece.HasAdvancedWeld && Piece.AdvancedWeldBevel.HasBottomCap && !HideBottomCap;
            public bool UseTopCap => Piece.HasAdvancedWeld && Piece.AdvancedWeldBevel.HasTopCap;
            /// <summary>
            /// Sweep edges in unshifted degrees: a sweep of 120 gives 30 and 150.
            /// </summary>
            public double SweepAngle1 => 90f - Piece.Sweep / 2f;
            public double SweepAngle2 => 90f + Piece.Sweep / 2f;
            /// <summary>
            /// A sweep of 360 or more switches the builders from arcs to full circles.
            /// </summary>
            public bool IsFullCircle => Piece.Sweep >= 360f;
            public bool UseWeldOD => Piece.ShowWeld;
            public bool UseWeldID => Piece.ShowWeld;
            /// <summary>
            /// Clad is used only when it is shown and has positive thickness.
            /// </summary>
            public bool UseClad => Piece.CladShow && Piece.ThicknessClad > 0f;
            public bool HasReflectiveTopCap => Piece.ReflectCap && Piece.HasAdvancedWeld && Piece.AdvancedWeldBevel.HasTopCap;
            /// <summary>
            /// Unlike the top cap, a reflective bottom cap also needs no backer bar.
            /// </summary>
            public bool HasReflectiveBottomCap => Piece.ReflectCap && Piece.HasAdvancedWeld && Piece.AdvancedWeldBevel.HasBottomCap && !UseBackerBar;
        }
        /// <summary>
        /// Graphics used when the sweep is a full circle: the OD, ID and clad circles and the
        /// closed polygons built from them.
        /// </summary>
        public class CircleStyleProps
        {
            public esgCircle circleOD, circleID, circleClad;
            /// <summary>
            /// Outer and inner rings of the full-circle piece, both with the caps or backer bar
            /// worked into the outline and without the caps. The clad polygon is set only when the
            /// weld cuts the clad on both sides.
            /// </summary>
            public esgCompositPolygon
                PiecePolygonOuterWithCaps, // Full Circle Piece Polygon - Outer
                PiecePolygonOuterNoCaps,
                PiecePolygonInnerWithCaps, // Full Circle Piece Polygon - Inner
                PiecePolygonInnerNoCaps,
                CladPolygonWithoutWeld;
        }
        /// <summary>
        /// Graphics of the partial-sweep view, most of them also built for a full circle: the OD
        /// and ID arcs, the end lines, the clad arcs and the closed piece and clad polygons.
        /// </summary>
        public class ArcStyleProps
        {
            /// <summary>
            /// The _rl arcs run counterclockwise from their lower to their higher angle, as
            /// BuildSub180Arc orders them.
            /// </summary>
            public esgArc3pt arcODLeft_rl, arcIDLeft_rl, arcODRight_rl, arcIDRight_rl;
            public esgLine lineLeft, lineRight;
            public esgArc3pt CladLeftOuter_rl, CladRightOuter_rl;
            /// <summary>
            /// PiecePolygonNoCaps also feeds the background layer and the path polygon.
            /// PiecePolygonNoCapsNoClad stops at the clad radius and replaces it as the path
            /// polygon when clad is used.
            /// </summary>
            public esgCompositPolygon PiecePolygonWithCaps, // Polygon outline with caps
                PiecePolygonNoCaps,
                PiecePolygonNoCapsNoClad,
                CladPolygon;
            /// <summary>
            /// Closed clad outlines on each side of the weld, set only when both sides could be cut
            /// from the weld polygon.
            /// </summary>
            public esgCompositPolygon CladPolygonLeft_cw;
            public esgCompositPolygon CladPolygonRight_cw;
        }
        /// <summary>
        /// Weld polygon and cap graphics. Any slot may stay null, and the enumerable properties
        /// drop nulls through MakeEnumerable.
        /// </summary>
        public class WeldAndCapProps
        {
            public SubjectPiece Piece;
            public esgArc3pt TopCapLine = null, BottomCapLine = null;
            public esgArc3pt TopCapNoFill = null, BottomCapNoFill = null;
            public esgCompositPolygon TopCapFilled = null, BottomCapFilled = null;
            public esgCompositPolygon WeldPolygon_ccw, WeldPolygonNoCaps;
            /// <summary>
            /// Angular span of the snapped cap line from its start and end angles; 0 when the line
            /// was never built.
            /// </summary>
            public double TopCapAngle => TopCapLine == null ? 0 : Math.Abs(TopCapLine.EndAngle - TopCapLine.StartAngle);
            public double BottomCapAngle => BottomCapLine == null ? 0 : Math.Abs(BottomCapLine.EndAngle - BottomCapLine.StartAngle);
            /// <summary>
            /// Uses the unfilled cap arc when it exists and reflection is on, otherwise the cap
            /// line.
            /// </summary>
            public IEnumerable<esgGraphic> ActiveTopReflectiveCap => MakeEnumerable(TopCapNoFill != null && Piece.ReflectCap ? TopCapNoFill : TopCapLine);
            public IEnumerable<esgGraphic> ActiveBottomReflectiveCap => MakeEnumerable(BottomCapNoFill != null && Piece.ReflectCap? BottomCapNoFill : BottomCapLine);
            public IEnumerable<esgGraphic> WeldGraphics => MakeEnumerable(WeldPolygon_ccw);
            public IEnumerable<esgGraphic> CapsFilled => MakeEnumerable(TopCapFilled, BottomCapFilled);
            public IEnumerable<esgGraphic> CapsNoFill => MakeEnumerable(TopCapNoFill, BottomCapNoFill);
            public IEnumerable<esgGraphic> CapLines => MakeEnumerable(TopCapLine, BottomCapLine);
        }
        /// <summary>
        /// Backer bar graphics: arcs at BackerRadius, radial end lines out to the ID, and two ID
        /// arcs between the weld edges and the bar. All stay null unless UseBackerBar.
        /// </summary>
        public class BackerProps
        {
            public esgArc3pt BackerArc, BackerLeft, BackerRight;
            public esgLine BackerEndLeft, BackerEndRight;
            public esgArc3pt BackerTopLeftBlocker, BackerTopRightBlocker;
            public IEnumerable<esgGraphic> All => MakeEnumerable(BackerArc, BackerLeft, BackerRight, BackerEndLeft, BackerEndRight, BackerTopLeftBlocker, BackerTopRightBlocker);
        }
        #endregion

        /// <summary>
        /// The constructor fills this with the uncapped piece polygon and the polygon from
        /// BuildHAZPolygon; BackgroundLayer exposes it.
        /// </summary>
        public esgLayer backgroundLayer = new("");
        public List<esgGraphic> hack = new List<esgGraphic>();
        #region Private and internal properties
        /// <summary>
        /// Final result, set at the end of the constructor from the path geometry, the graphics
        /// layers and both ray-trace scenes.
        /// </summary>
        public PieceSceneGeometries Scene { get; }
        /// <summary>
        /// Both scenes are set by BuildScenes, which the constructor calls before it builds Scene.
        /// </summary>
        RayTraceScene2D RayTraceScene2D { get; set; }
        RayTraceScene3D RayTraceScene3D { get; set; }
        /// <summary>
        /// Dimension graphics from RenderSideViewDimensions, passed on as the overlay layer.
        /// </summary>
        IEnumerable<esgGraphic> OverlayLayer { get; set; }
        public SceneBuilder3D Builder { get; }
        #endregion
        #region Exposed Drawing graphics objects
        /// <summary>
        /// Nulls are dropped. In a full circle this holds the circle together with the arcs,
        /// because the constructor builds the arcs for every sweep.
        /// </summary>
        IEnumerable<esgGraphic> ODGeoms => MakeEnumerable(Circle.circleOD, Arc.arcODLeft_rl, Arc.arcODRight_rl);
        IEnumerable<esgGraphic> IDGeoms => MakeEnumerable(Circle.circleID, Arc.arcIDLeft_rl, Arc.arcIDRight_rl);
        /// <summary>
        /// Every clad graphic that may exist; slots that were never set are skipped by
        /// MakeEnumerable.
        /// </summary>
        IEnumerable<esgGraphic> CladGeoms => MakeEnumerable(Arc.CladLeftOuter_rl, Arc.CladRightOuter_rl, Arc.CladPolygon, Circle.circleClad, Circle.CladPolygonWithoutWeld, Arc.CladPolygonLeft_cw, Arc.CladPolygonRight_cw);
        public IEnumerable<esgGraphic> EndLines => MakeEnumerable(Arc.lineLeft, Arc.lineRight);
        public IEnumerable<esgGraphic> ForegroundLayer => Enumerable.Empty<esgGraphic>();
        public IEnumerable<esgGraphic> BackgroundLayer => backgroundLayer;
        /// <summary>
        /// Rebuilt on each read, and Union drops repeats by esgGraphic equality. The weld polygon
        /// appears only while it is non-null, which after construction means ShowWeld. Cap lines
        /// are added only when the weld is shown.
        /// </summary>
        public IEnumerable<esgGraphic> DrawGraphics
        {
            get
            {
                var a = Weld.WeldGraphics
                    .Union(ODGeoms)
                    .Union(IDGeoms).Union(MakeEnumerable(Arc.CladLeftOuter_rl, Arc.CladRightOuter_rl, Circle.circleClad))
                    .Union(Weld.CapsFilled)
                    .Union(Piece.ShowWeld ? Weld.CapLines : new esgGraphic[0]);
                // The backer graphics and the full-circle clad polygon are joined last; the null
                // check keeps null out of the array.
                return a
                    .Union(EndLines)
                    .Union(Backer.All)
                    .Union(hack)
                    .Union(Circle.CladPolygonWithoutWeld != null ? new esgGraphic[] { Circle.CladPolygonWithoutWeld } : new esgGraphic[0]);
            }
        }
        #endregion
        #region Internal Props
        /// <summary>
        /// Holders created empty with the object and filled by the constructor.
        /// </summary>
        public BackerProps Backer = new BackerProps();
        public CircleStyleProps Circle = new CircleStyleProps();
        public ArcStyleProps Arc = new ArcStyleProps();
        public WeldAndCapProps Weld = new WeldAndCapProps();
        #endregion
        #region Main CTor
        /// <summary>
        /// Builds every graphic in a fixed order: arcs and circles, end lines, backer bar, weld
        /// polygon and caps, clad outlines, styles, piece polygons, scenes, then Scene. Later steps
        /// read earlier results. For instance, CreatePiecePolygons reads the unfilled caps' middle
        /// points, and the clad cuts read the ID arcs and the weld polygon.
        /// </summary>
        public AxialGeometry(SubjectPiece piece)
        {
            // GetSceneBuilder(true) gives the 3D builder used by BuildScenes and stored in Scene.
            Builder = piece.GetSceneBuilder(true);
            Weld.Piece = Piece = piece;
            // angles and drawProps are the same object. drawProps is the field the other methods
            // read, so it must be set before any of them runs.
            var angles = drawProps = new DrawProperties(this, piece);
            //Outer Diameter circle or arcs
            Arc.arcODLeft_rl = BuildSub180Arc("ODLeft", angles.SweepLeft, angles.ODWeldLeft, angles.ODRadius);
            // The OD arcs, and the ID arcs below, are built for every sweep; the end lines, the
            // plain top cap line and the path arcs read their ends. With a sweep of 120 and weld
            // edges at 5 and -5, ODLeft covers 5 to 60 and ODRight -60 to -5.
            Arc.arcODRight_rl = BuildSub180Arc("ODRight", angles.ODWeldRight, angles.SweepRight, angles.ODRadius);
            //Inner Diameter circle or arcs
            Arc.arcIDLeft_rl = BuildSub180Arc("IDLeft", angles.SweepLeft, angles.IDWeldLeft, angles.IDRadius);
            Arc.arcIDRight_rl = BuildSub180Arc("IDRight", angles.IDWeldRight, angles.SweepRight, angles.IDRadius);
            if (drawProps.IsFullCircle)
            {
                Circle.circleOD = BuildCircle("OD", angles.ODRadius);
                Circle.circleID = BuildCircle("ID", angles.IDRadius);
            }
            else
            {
                // Build the 'end' lines that extend diagonally from the OD to the ID
                Arc.lineLeft = new esgLine(Arc.arcODLeft_rl.End, Arc.arcIDLeft_rl.End){ Name = "LineLeft" };
                // BuildSub180Arc puts the higher angle at End, so the left line joins the OD and
                // ID arcs at SweepLeft. On the right, Start holds the lower angle, SweepRight.
                // Both end lines absorb rays and are reflective.
                Arc.lineLeft.LineStyle = new System.Drawing.Pen(System.Drawing.Color.LightGray, 1f);
                Arc.lineLeft.AbsorbRay = true;
                Arc.lineLeft.Reflective = true;
                Arc.lineRight = new esgLine(Arc.arcODRight_rl.Start, Arc.arcIDRight_rl.Start){ Name = "LineRight" };
                Arc.lineRight.LineStyle = new System.Drawing.Pen(System.Drawing.Color.LightGray, 1f);
                Arc.lineRight.AbsorbRay = true;
                Arc.lineRight.Reflective = true;
            }

            if (drawProps.UseBackerBar)
            {
                // The two backer arcs meet at 0, and the end lines run radially from BackerRadius
                // out to the ID at plus and minus half the bar width.
                Backer.BackerLeft = BuildArcCCW("BackeBackerLeftrBar", angles.BackerLeftInner, angles.BackerLeft, angles.BackerRadius);
                Backer.BackerRight = BuildArcCCW("BackerRight", angles.BackerRight, angles.BackerRightInner, angles.BackerRadius);
                Backer.BackerEndLeft = BuildLine("BackerEndLeft", angles.BackerLeft, angles.BackerRadius, angles.IDRadius);
                Backer.BackerEndRight = BuildLine("BackerEndRight", angles.BackerRight, angles.BackerRadius, angles.IDRadius);
                // The blockers cover the ID between each weld edge and the end of the bar; they
                // are set reflective and not refractive.
                Backer.BackerTopLeftBlocker = BuildArcCCW("BackerTopLeftBlocker", angles.IDWeldLeft, angles.BackerLeft, angles.IDRadius);
                Backer.BackerTopRightBlocker = BuildArcCCW("BackerTopRightBlocker", angles.BackerRight, angles.IDWeldRight, angles.IDRadius);
                Backer.BackerTopLeftBlocker.Reflective = Backer.BackerTopRightBlocker.Reflective = true;
                Backer.BackerTopLeftBlocker.Refractive = Backer.BackerTopRightBlocker.Refractive = false;
            }

            //DO BEVEL COMPLEX 1.4 Build geometry
            Weld.WeldPolygon_ccw = piece.WeldGeometry.SnapWeldGeometryToIDOD(piece, out var topArc_cw, out var bottomArc_ccw);
            if (Weld.WeldPolygon_ccw.IsClockwise())
            {
                Weld.WeldPolygon_ccw.Points.Reverse();
            }
            Weld.WeldPolygon_ccw._Tag = Weld.WeldPolygon_ccw.Tag;
            Weld.WeldPolygon_ccw.FillStyle = Weld.WeldPolygon_ccw.FillStyle;
            Weld.WeldPolygon_ccw.Name = "WeldBevel";
            // The weld outline is kept out of snapping both by this flag and by its category.
            Weld.WeldPolygon_ccw.Snappable = false;


            Weld.WeldPolygon_ccw.LineColor = System.Drawing.Color.DarkGray;
            Weld.WeldPolygon_ccw._Category = GeometryCategories.DoNotToSnap;
            var abp = piece.AdvancedWeldBevel;
            // With an advanced weld, the cap lines come from the bevel and are snapped onto the
            // arcs returned above. Cap shapes are made only when the weld is shown and that cap is
            // used.
            if (Piece.HasAdvancedWeld)
            {
                var topNormal1 = abp.BuildTopCapLine(Piece);
                Weld.TopCapLine = abp.SnapLineToIDOD(Piece, topNormal1, ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionCap.CapTypes.Top, topArc_cw);
                Weld.TopCapLine.Name = "TopCapLine";
                var bottomNormal = abp.BuildBottomCapLine(Piece, true);
                Weld.BottomCapLine = abp.SnapLineToIDOD(Piece, bottomNormal, ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionCap.CapTypes.Bottom, bottomArc_ccw);
                Weld.BottomCapLine.Name = "BottomCapLine";
                if (Piece.ShowWeld)
                {
                    if (angles.UseTopCap)
                    {
                        //Do Not fill this esgArc3pt ... the shape will become too complicated to work with. Instead,
                        //if you overlap esgArc3pt objects at the top and bottom they will form a filled polygon
                        //where they overlap. This is useful if they veer away from the edge of the piece.
                        Weld.TopCapNoFill = abp.BuildTopCapGeometry(Piece, true);
                        // The filled cap is snapped from the unfilled arc, and then the unfilled
                        // arc's fill is cleared; CreatePiecePolygons later reads
                        // TopCapNoFill.CenterArc.
                        Weld.TopCapFilled = abp.SnapCapToIDOD(Piece, Weld.TopCapNoFill, ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionCap.CapTypes.Top, topArc_cw);
                        Weld.TopCapNoFill.FillStyle = null;
                        Weld.TopCapFilled.Name = Weld.TopCapNoFill.Name = "TopCap";
                    }
                    if (angles.UseBottomCap)
                    {
                        //Do Not fill this esgArc3pt ... the shape will become too complicated to work with. Instead,
                        //if you overlap esgArc3pt objects at the top and bottom they will form a filled polygon
                        //where they overlap. This is useful if they veer away from the edge of the piece.
                        Weld.BottomCapNoFill = abp.BuildBottomCapGeometry(Piece, true);
                        Weld.BottomCapFilled = abp.SnapCapToIDOD(Piece, Weld.BottomCapNoFill, ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionCap.CapTypes.Bottom, bottomArc_ccw);
                        Weld.BottomCapNoFill.FillStyle = null;
                        Weld.BottomCapFilled.Name = Weld.BottomCapNoFill.Name = "BottomCap";
                    }

                }
            }
            else
            {
                // Without an advanced weld, the top cap line is an OD-radius arc across the weld
                // gap, from the angle of the right OD arc's End to that of the left OD arc's
                // Start. The bottom cap line is a default arc.
                Weld.TopCapLine = new esgArc3pt(piece.IDODCenter, piece.OD / 2f, piece.IDODCenter.Angle(Arc.arcODRight_rl.End), piece.IDODCenter.Angle(Arc.arcODLeft_rl.Start));
                Weld.BottomCapLine = new esgArc3pt();
            }


            // If we have Cladding, we need to build the Steiner Polygons for it.
            if (drawProps.UseClad)
            {
                // ycheck lies CladRadius / 2 lower in Y than IDCenter; the right-side piece choice
                // below looks only at points above it.
                var ycheck = drawProps.IDCenter.Y - drawProps.CladRadius / 2d;
                // The clad outer arcs run from the middle (0) out to each sweep edge at
                // CladRadius, and are cut where the weld crosses them.
                var leftArc_rl = BuildArcCCW("CladLeft", 0, drawProps.SweepLeft, drawProps.CladRadius);
                var rightArc_rl = BuildArcCCW("CladRight", drawProps.SweepRight, 0, drawProps.CladRadius);

                esgCompositPolyline leftPolyLine = null;
                esgCompositPolyline rightPolyLine = null;

                if (Piece.ShowWeld)
                {
                    //build splitter arcs for polylines
                    var splitters = Weld.WeldPolygon_ccw.IntersectByArcAllWithSegmentIndexes(leftArc_rl).ToList();
                    if (splitters.Any())
                    {
                        var pts = splitters.SelectMany(x => leftArc_rl.SplitArc(x.Item1, true)).ToList();

                        // Each crossing of the weld with the left clad arc splits the arc. The
                        // piece with the smallest Right bound is kept, the one reaching least far
                        // toward larger X.
                        leftArc_rl = pts.MinBy(a => a.Right).First();

                        // The weld piece runs from the crossing with the smallest X on the clad
                        // arc to the crossing with the smallest X on the left ID arc. When the ID
                        // arc has no crossing, the weld point closest to that arc's Start is used
                        // instead.
                        var minyLeft = splitters.Select(v => v.Item1).MinBy(p => p.X).First();
                        var rightyCheck = Weld.WeldPolygon_ccw.IntersectByArcAllWithSegmentIndexes(Arc.arcIDLeft_rl).Select(v => v.Item1).ToList();
                        var rightPt = rightyCheck.Any()
                            ? rightyCheck.MinBy(p => p.X).First()
                            : Weld.WeldPolygon_ccw.ClosestPointTo(Arc.arcIDLeft_rl.Start);

                        esgCompositPolyline polyLeft = Weld.WeldPolygon_ccw.SubPolylines(minyLeft, rightPt).Item1
                            .WithSmallSegmentsRemoved();

                        // The three pieces are chained head to tail: the reversed clad arc, the
                        // weld piece, then the ID arc, giving the clad outline on the left of the
                        // weld.
                        leftPolyLine = CompositPolylineHelpers.BuildFromDirectedConsecutiveSegmentsWithChopping(new[]
                            {
                            ((esgLine) leftArc_rl.Reversed()).GetCompositePolyline(),
                            polyLeft,
                            ((esgLine) Arc.arcIDLeft_rl).GetCompositePolyline()
                        });
                    }
                    // Mirror of the left side: crossings are found on the right clad arc and the
                    // largest X values are kept.
                    var splitters2 = Weld.WeldPolygon_ccw.IntersectByArcAllWithSegmentIndexes(rightArc_rl).ToList();
                    if (splitters2.Any())
                    {
                        var pts = splitters2.SelectMany(x => rightArc_rl.SplitArc(x.Item1, true)).ToList();
                        // Keeps the split piece whose smallest X among points above ycheck is
                        // largest. Each piece needs at least one point above ycheck, or Min has no
                        // element to take and throws.
                        rightArc_rl = pts.MaxBy(a => a.Points.Where(p => p.Y > ycheck).Min(p => p.X)).First();

                        var minyLeft = splitters2.Select(v => v.Item1).MaxBy(p => p.X).First();
                        // The ID crossings are searched twice, once to test for any and once to
                        // take the one with the largest X. Without a crossing, the weld point
                        // closest to the right ID arc's End is used.
                        esgPoint rightPt = Weld.WeldPolygon_ccw.IntersectByArcAllWithSegmentIndexes(Arc.arcIDRight_rl).Select(v => v.Item1).Any() ? Weld.WeldPolygon_ccw.IntersectByArcAllWithSegmentIndexes(Arc.arcIDRight_rl).Select(v => v.Item1).MaxBy(p => p.X).First()
                            : Weld.WeldPolygon_ccw.ClosestPointTo(Arc.arcIDRight_rl.End);

                        esgCompositPolyline polyRight = Weld.WeldPolygon_ccw.SubPolylines(rightPt, minyLeft).Item1
                                .WithSmallSegmentsRemoved();

                        // Chained as ID arc, weld piece, reversed clad arc, the reverse of the
                        // left side's order.
                        rightPolyLine = CompositPolylineHelpers.BuildFromDirectedConsecutiveSegmentsWithChopping(new[]
                        {
                            ((esgLine) Arc.arcIDRight_rl).GetCompositePolyline(),
                            polyRight,
                            ((esgLine) rightArc_rl.Reversed()).GetCompositePolyline()
                        });
                    }
                }


                // A full circle always draws the clad as a circle. Only when both sides were cut
                // does it also get a polygon that goes round the weld.
                if (drawProps.IsFullCircle)
                {
                    Circle.circleClad = BuildCircle("circleClad", angles.CladRadius);
                    if (leftPolyLine != null && rightPolyLine != null)
                    {
                        Circle.CladPolygonWithoutWeld = new esgCompositPolygon { Name = "CladPolygonWithoutWeld" };
                        ((esgPolyline)Circle.CladPolygonWithoutWeld).Points.AddRange(leftPolyLine.Points);
                        // The left outline ends at the bottom of the ID where the right one begins, so
                        // that point is taken once; twice it made a side of zero length.
                        ((esgPolyline)Circle.CladPolygonWithoutWeld).Points.AddRange(rightPolyLine.Points.Skip(1));

                        ((esgCompositPolyline)Circle.CladPolygonWithoutWeld).ClosePolygon();
                    }
                }
                else
                {
                    // For a partial sweep, the outer clad arcs are kept whether or not they were
                    // cut. CladPolygon is the whole clad band: the clad arc from right to left,
                    // then the ID arc reversed, closed.
                    Arc.CladLeftOuter_rl = leftArc_rl;
                    Arc.CladRightOuter_rl = rightArc_rl;

                    Arc.CladPolygon = new esgCompositPolygon();
                    ((esgCompositPolyline)Arc.CladPolygon).AddArcCCW(BuildArcCCW("CladArc", angles.SweepRight, angles.SweepLeft, angles.CladRadius));
                    ((esgCompositPolyline)Arc.CladPolygon).AddArcCCW(BuildArcCCW("IDArc", angles.SweepRight, angles.SweepLeft, angles.IDRadius).Reversed());

                    ((esgCompositPolyline)Arc.CladPolygon).ClosePolygon();
                    if (leftPolyLine != null && rightPolyLine != null)
                    {
                        // The side polygons are made only when both cuts succeeded, and
                        // BuildScenes then uses them in place of CladPolygon.
                        Arc.CladPolygonLeft_cw = esgCompositPolygon.MakeClosed(leftPolyLine.Points);
                        Arc.CladPolygonLeft_cw.Name = "CladPolygonLeft_cw";

                        Arc.CladPolygonRight_cw = esgCompositPolygon.MakeClosed(rightPolyLine.Points);
                        Arc.CladPolygonRight_cw.Name = "CladPolygonRight_cw";
                    }
                }
            }

            // The clad cuts above still need the weld polygon, so it is cleared only now. With it
            // null, WeldGraphics is empty, so ApplyProperties and DrawGraphics leave it out.
            if (!piece.ShowWeld)
                Weld.WeldPolygon_ccw = null;

            // Recolours whichever weld and cap graphics exist at this point.
            foreach (var gr in Weld.WeldGraphics.Concat(Weld.CapLines).Concat(Weld.CapsFilled))
                gr.LineColor = System.Drawing.Color.DarkGray;



            // ApplyProperties reads the weld and cap slots as left above. CreatePiecePolygons must
            // run before the background layer and styling lines, which read Arc.PiecePolygonNoCaps
            // and Arc.PiecePolygonWithCaps.
            ApplyProperties(angles);
            CreatePiecePolygons();
            backgroundLayer.Add(Arc.PiecePolygonNoCaps);
            backgroundLayer.Add(piece.BuildHAZPolygon(true, true));
            //NON DEPENDENT ON ANGLE STYLE GRAPHICS
            Arc.PiecePolygonWithCaps.Tag = "PieceOutline";
            Arc.PiecePolygonWithCaps.FillStyle = new System.Drawing.SolidBrush(Controller.Options.PieceColorWithAlpha);
            Arc.PiecePolygonWithCaps.LineStyle = new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.Transparent));

            Arc.PiecePolygonNoCaps.Tag = "PieceOutlineNoCaps";
            Arc.PiecePolygonNoCaps.FillStyle = new System.Drawing.SolidBrush(Controller.Options.PieceColorWithAlpha);
            Arc.PiecePolygonNoCaps.LineStyle = new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.Transparent));

            // A full circle passes its ring polygons and circles to SetPieceAttributes, plus the
            // clad circle to the clad variant. A partial sweep passes the two Arc polygons.
            if (drawProps.IsFullCircle)
            {
                piece.SetPieceAttributes(Circle.PiecePolygonOuterNoCaps);
                piece.SetPieceAttributes(Circle.PiecePolygonInnerNoCaps);


                piece.SetPieceAttributes(Circle.PiecePolygonOuterWithCaps);
                piece.SetPieceAttributes(Circle.PiecePolygonInnerWithCaps);
                piece.SetPieceAttributes(Circle.circleOD);
                piece.SetPieceAttributes(Circle.circleID);
                if (drawProps.UseClad)
                    piece.SetPieceAttributesClad(Circle.circleClad);
            }
            else
            {
                piece.SetPieceAttributes(Arc.PiecePolygonWithCaps);

                piece.SetPieceAttributes(Arc.PiecePolygonNoCaps);
            }


            // BuildScenes sets both ray-trace scenes before Scene reads them below.
            BuildScenes(Builder);
            OverlayLayer = piece.RenderSideViewDimensions();


            // DrawGraphics is read here and again for Scene, giving two separate immutable lists.
            var pieceGraphics = new PieceGraphics(this.backgroundLayer.ToImmutableList(), DrawGraphics.ToImmutableList(), ForegroundLayer.ToImmutableList());
            // The overlay holds only the dimension graphics, in the third slot; the other two are
            // null.
            var overlayLayer = PieceGraphics.Empty.With(null, null, OverlayLayer.ToImmutableList());

            // For a partial sweep, the path arc runs from the left OD arc's End through (0, 0) to
            // the right OD arc's Start; a full circle gets no path.
            IOpenCurve2D pathArc = drawProps.IsFullCircle ? null : new ArcSegment2D(MiraRa.Utilities.Helpers.ToVPoint2D(Arc.arcODLeft_rl.End), new VPoint2D(0d, 0d), MiraRa.Utilities.Helpers.ToVPoint2D(Arc.arcODRight_rl.Start));
            var pathPoly = drawProps.IsFullCircle ? null : Arc.PiecePolygonNoCaps;
            IOpenCurve2D apath = null;
            if (drawProps.UseClad == true)
            {
                // The inner path's middle point is (0, IDRadius - ODRadius): an OD of 100 and an
                // ID of 80 give 0 - 50 + 40 = -10. With clad, the ends move to the outer clad arcs
                // but the middle point stays the same, and the path polygon leaves the clad out.
                apath = drawProps.IsFullCircle ? null : new ArcSegment2D(MiraRa.Utilities.Helpers.ToVPoint2D(Arc.CladRightOuter_rl.Start), new VPoint2D(0d, 0d - drawProps.ODRadius + drawProps.IDRadius), MiraRa.Utilities.Helpers.ToVPoint2D(Arc.CladLeftOuter_rl.End));
                pathPoly = drawProps.IsFullCircle ? null : Arc.PiecePolygonNoCapsNoClad;
            }
            else
            {
                apath = drawProps.IsFullCircle ? null : new ArcSegment2D(MiraRa.Utilities.Helpers.ToVPoint2D(Arc.arcIDRight_rl.Start), new VPoint2D(0d, 0d - drawProps.ODRadius + drawProps.IDRadius), MiraRa.Utilities.Helpers.ToVPoint2D(Arc.arcIDLeft_rl.End));
            }
            var pathPolyComp = pathPoly?.GetCompositePolygon2D();
            // Material, both paths and the path polygon, in composite and plain form, make up the
            // 2D piece geometry.
            var geo = new PieceGeometry2D(piece.Material, pathArc, apath, pathPolyComp, pathPoly);


            
            Scene = new PieceSceneGeometries(geo, pieceGraphics, 
                overlayLayer, DrawGraphics.ToImmutableList(), RayTraceScene2D, RayTraceScene3D, Builder);
        }


        /// <summary>
        /// Collects the solid objects for the 2D and 3D ray tracers. The piece body gets priority
        /// -100, the clad -50 and the weld -20. With reflective advanced caps, the capped outlines
        /// replace the plain ones. The backer graphics become the 2D secondary objects.
        /// </summary>
        private void BuildScenes(SceneBuilder3D builder)
        {
            var _2dSolidObjects = new List<ISceneSolidObject2D>();
            var _3dSolidObjects = new List<IRayTraceable>();

            if (drawProps.IsFullCircle)
            {
                // Marks points no farther from IDODCenter than the mean of the ID and OD radii.
                // With radii 40 and 50 the limit is 45, so an ID point at 40 counts and an OD
                // point at 50 does not.
                Func<esgPoint, bool> IsPartOfWeld = p => p.Distance(Piece.IDODCenter) <= (drawProps.IDRadius + drawProps.ODRadius) / 2d;
                if (Piece.HasAdvancedWeld && Piece.ReflectCap)
                {
                    Circle.PiecePolygonOuterWithCaps.RayTracePriority = -100;
                    Circle.PiecePolygonInnerWithCaps.RayTracePriority = -100;
                    Circle.circleOD.RayTracePriority = -100;
                    // Full circle with reflective advanced caps: the shell is built from the
                    // capped outer and inner rings, in both 2D and 3D.
                    var shell = new TwoFaceShell2D(SceneSolidObject2D.FromCompositPolygon(Circle.PiecePolygonOuterWithCaps),
                            SceneSolidObject2D.FromCompositPolygon(Circle.PiecePolygonInnerWithCaps), Circle.circleOD, IsPartOfWeld);
                    _2dSolidObjects.Add(shell);
                    var shell3 = new TwoFaceShell(CommonEsgWrapper.BuildFrom(builder, Circle.PiecePolygonOuterWithCaps), CommonEsgWrapper.BuildFrom(builder, Circle.PiecePolygonInnerWithCaps), Circle.circleOD);
                    _3dSolidObjects.Add(shell3);
                }
                else
                {
                    // Otherwise the plain OD and ID circles form the shell.
                    Circle.circleOD.RayTracePriority = -100;
                    Circle.circleID.RayTracePriority = -100;
                    var shell = new TwoFaceShell2D(SceneSolidObject2D.FromCircle(Circle.circleOD),
                            SceneSolidObject2D.FromCircle(Circle.circleID), Circle.circleOD, IsPartOfWeld);
                    _2dSolidObjects.Add(shell);
                    var shell3 = new TwoFaceShell(CommonEsgWrapper.BuildFrom(builder, Circle.circleOD), CommonEsgWrapper.BuildFrom(builder, Circle.circleID), Circle.circleOD);
                    _3dSolidObjects.Add(shell3);
                }
                // In a full circle the clad goes only into the 2D scene. It goes in as the cut
                // polygon when that exists, and otherwise as a shell between the clad and ID
                // circles.
                if (drawProps.UseClad)
                {
                    if (Circle.CladPolygonWithoutWeld != null)
                    {
                        Circle.CladPolygonWithoutWeld.RayTracePriority = -50;
                        _2dSolidObjects.Add(SceneSolidObject2D.FromCompositPolygon(Circle.CladPolygonWithoutWeld));
                    }
                    else
                    {
                        Circle.circleClad.RayTracePriority = -50;
                        // Like the piece, the clad is a shell round the bore: from the clad circle to
                        // the ID, with the inner face nearer the ID than the clad radius.
                        _2dSolidObjects.Add(new TwoFaceShell2D(SceneSolidObject2D.FromCircle(Circle.circleClad), SceneSolidObject2D.FromCircle(Circle.circleID),
                            Circle.circleClad, p => p.Distance(Piece.IDODCenter) <= (drawProps.IDRadius + drawProps.CladRadius) / 2d));
                    }
                }
            }
            else
            {
                // A partial sweep is one polygon, the capped one when the caps reflect.
                if (Piece.HasAdvancedWeld && Piece.ReflectCap)
                {
                    Arc.PiecePolygonWithCaps.RayTracePriority = -100;
                    _2dSolidObjects.Add(SceneSolidObject2D.FromCompositPolygon(Arc.PiecePolygonWithCaps));
                    _3dSolidObjects.Add(CommonEsgWrapper.BuildFrom(builder, Arc.PiecePolygonWithCaps));
                }
                else
                {
                    Arc.PiecePolygonNoCaps.RayTracePriority = -100;
                    _2dSolidObjects.Add(SceneSolidObject2D.FromCompositPolygon(Arc.PiecePolygonNoCaps));
                    _3dSolidObjects.Add(CommonEsgWrapper.BuildFrom(builder, Arc.PiecePolygonNoCaps));
                }
                if (drawProps.UseClad)
                {
                    // The cut side polygons replace the whole clad band when both exist.
                    if (Arc.CladPolygonLeft_cw != null && Arc.CladPolygonRight_cw != null)
                    {
                        Arc.CladPolygonLeft_cw.RayTracePriority = Arc.CladPolygonRight_cw.RayTracePriority = -50;
                        _2dSolidObjects.Add(SceneSolidObject2D.FromCompositPolygon(Arc.CladPolygonLeft_cw));
                        _2dSolidObjects.Add(SceneSolidObject2D.FromCompositPolygon(Arc.CladPolygonRight_cw));
                        _3dSolidObjects.Add(CommonEsgWrapper.BuildFrom(builder, Arc.CladPolygonLeft_cw));
                        _3dSolidObjects.Add(CommonEsgWrapper.BuildFrom(builder, Arc.CladPolygonRight_cw));
                    }
                    else
                    {
                        Arc.CladPolygon.RayTracePriority = -50;
                        _2dSolidObjects.Add(SceneSolidObject2D.FromCompositPolygon(Arc.CladPolygon));
                        _3dSolidObjects.Add(CommonEsgWrapper.BuildFrom(builder, Arc.CladPolygon));
                    }
                }
            }

            if (Piece.ShowWeld)
            {
                Weld.WeldPolygon_ccw.RayTracePriority = -20;
                if (Piece.HasAdvancedWeld && Piece.AdvancedWeldBevel.DissimilarWeld)
                {
                    _2dSolidObjects.Add(SceneSolidObject2D.FromCompositPolygon(Weld.WeldPolygon_ccw));
                    _3dSolidObjects.Add(CommonEsgWrapper.BuildFrom(builder, Weld.WeldPolygon_ccw));
                }
                else
                {
                    _2dSolidObjects.Add(SceneSolidObject2D.FromCompositPolygon(Weld.WeldPolygon_ccw));
                    _3dSolidObjects.Add(CommonEsgWrapper.BuildFrom(builder, Weld.WeldPolygon_ccw));
                }
            }

            // The backer graphics go in as 2D secondary objects; the 3D scene is built by the
            // piece from the solids alone.
            var _2dSecondaryObjects = Backer.All;
            RayTraceScene2D = new RayTraceScene2D(_2dSolidObjects.ToImmutableArray(), _2dSecondaryObjects.ToImmutableArray());
            RayTraceScene3D = Piece.BuildBasicRayTraceScene3D(_3dSolidObjects);
        }
        #endregion



        #region Support Methods
        /// <summary>
        /// Drops null entries so callers can pass optional slots directly. The array is filled at
        /// the call, so a sequence already returned does not see later changes to the slots.
        /// </summary>
        static IEnumerable<esgGraphic> MakeEnumerable(params esgGraphic[] graphics)
        {
            foreach (var g in graphics)
                if (g != null)
                    yield return g;
        }

        /// <summary>
        /// Appends an arc as three points (start, middle, end), running counterclockwise from
        /// startAngle to endAngle.
        /// </summary>
        void AddArcCCW(esgCompositPolygon pg, double startAngle, double endAngle, double radius)
        {
            var arc = BuildArcCCW("", startAngle, endAngle, radius);
            pg.Points.AddRange(new esgPoint[] { arc.Start, arc.CenterArc, arc.End });
        }
        /// <summary>
        /// The same arc walked the other way: builds the counterclockwise arc from endAngle to
        /// startAngle and appends it end first. AddArcCW(pg, 60, -60, R) builds bearings 30 to 150
        /// with its middle at 90 and appends 150, 90, 30.
        /// </summary>
        void AddArcCW(esgCompositPolygon pg, double startAngle, double endAngle, double radius)
        {
            var arc = BuildArcCCW("", endAngle, startAngle, radius);
            pg.Points.AddRange(new esgPoint[] { arc.End, arc.CenterArc, arc.Start });
        }

        /// <summary>
        /// Wall style for the piece arcs: black, weight 3, reflective, named.
        /// </summary>
        static void ApplyWallStyle(esgArc3pt grf, string name)
        {
            grf.Color = System.Drawing.Color.Black;
            grf.Weight = 3;
            grf.Reflective = true;
            grf.Name = name;
        }



        DrawProperties drawProps;
        /// <summary>
        /// Assigns material attributes. Weld graphics get weld attributes, and the caps join the
        /// weld for a dissimilar weld and the OD otherwise. Clad graphics get clad attributes, end
        /// lines absorb, and the caps are made non-refractive.
        /// </summary>
        void ApplyProperties(DrawProperties angles)
        {
            //WELD ALWAYS GOES IN ID LINES
            List<esgGraphic> idGeom = Weld.WeldGraphics.ToList();
            List<esgGraphic> idCaps = Weld.CapsFilled.Concat(Weld.CapsNoFill).Concat(Weld.CapLines).ToList();
            List<esgGraphic> odGeom = ODGeoms.ToList();
            if (Piece.HasAdvancedWeld && Piece.AdvancedWeldBevel.DissimilarWeld)
            {
                idGeom.AddRange(idCaps);
            }
            else
                odGeom.AddRange(idCaps);

            foreach (var cg in odGeom)
                Piece.SetPieceAttributes(cg);

            foreach (var cg in idGeom)
                Piece.SetPieceAttributesWeld(cg);

            // Set after the attribute calls above, so this is the value the caps keep.
            foreach (var gr in idCaps)
                gr.Refractive = false;

            foreach (var cg in CladGeoms)
                Piece.SetPieceAttributesClad(cg);

            if (Arc.CladPolygon != null)
                Piece.SetPieceAttributesClad(Arc.CladPolygon);

            foreach (var el in EndLines)
                Piece.SetPieceAttributesAbsorb(el);


            // When sound passes through the backer-bar gap, the cap lines stop reflecting.
            if (angles.SoundThroughBackerBarGap)
            {
                foreach (var gr in Weld.CapLines)
                    gr.Reflective = false;
            }
        }

        /// <summary>
        /// Snaps the weld to the ID and OD only for its boundary arcs and discards the polygon,
        /// then snaps the top and bottom normal lines onto those arcs. The lines join the weld
        /// geometry's corner points, or come from the advanced bevel when the piece has one.
        /// </summary>
        private static void GetTopBottomArc(SubjectPiece piece, out esgArc3pt topCapArc, out esgArc3pt bottomCapArc)
        {
            piece.WeldGeometry.SnapWeldGeometryToIDOD(piece, out var topArc_cw, out var bottomArc_ccw);
            var topNormalLine = new esgLine(piece.WeldGeometry.TopLeftPoint, piece.WeldGeometry.TopRightPoint);
            if (piece.HasAdvancedWeld)
                topNormalLine = piece.AdvancedWeldBevel.BuildTopCapLine(piece);
            var bottomNormalLine = new esgLine(piece.WeldGeometry.BottomLeftPoint, piece.WeldGeometry.BottomRightPoint);
            if (piece.HasAdvancedWeld)
                bottomNormalLine = piece.AdvancedWeldBevel.BuildBottomCapLine(piece, true);
            topCapArc = piece.WeldGeometry.SnapLineToIDOD(piece, topNormalLine, ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionCap.CapTypes.Top, topArc_cw);
            bottomCapArc = piece.WeldGeometry.SnapLineToIDOD(piece, bottomNormalLine, ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionCap.CapTypes.Bottom, bottomArc_ccw);
        }

        /// <summary>
        /// Passes the smaller angle first, so the arc runs counterclockwise from the lower to the
        /// higher angle: (5, 60) and (60, 5) give the same arc.
        /// </summary>
        public esgArc3pt BuildSub180Arc(string name, double angle1, double angle2, double radius) => angle2 > angle1 ? BuildArcCCW(name, angle1, angle2, radius) : BuildArcCCW(name, angle2, angle1, radius);
        /// <summary>
        /// Both angles are shifted by 90 to bearings and clamped to 360. The middle point sits half
        /// the counterclockwise turn back from the end, which picks the arc's side. For (-60, 60):
        /// bearings 30 and 150, turn 120, middle 90. For (60, -60): the turn clamps to 240 and the
        /// middle is 30 - 120 = -90, on the opposite side.
        /// </summary>
        public esgArc3pt BuildArcCCW(string name, double angle1, double angle2, double radius)
        {
            double angle1Bearing = MAngles.ClampDegreesTo360(angle1 + 90);
            double angle2Bearing = MAngles.ClampDegreesTo360(angle2 + 90);
            var pt1 = Piece.IDODCenter.Project(radius, angle1Bearing);
            var pt2 = Piece.IDODCenter.Project(radius, angle2Bearing);
            var rota = MAngles.ClampDegreesTo360(angle2Bearing - angle1Bearing);
            var ptm = rota <= 180 ? Piece.IDODCenter.Project(radius, angle2Bearing - (rota / 2d)) : Piece.IDODCenter.Project(radius, angle2Bearing - (rota / 2));
            var arc = new esgArc3pt(pt1, pt2, ptm);
            ApplyWallStyle(arc, name);
            return arc;
        }

        /// <summary>
        /// Black, width 1, centred on IDODCenter, reflective.
        /// </summary>
        public esgCircle BuildCircle(string name, double radius)
        {
            var circle = new esgCircle(System.Drawing.Color.Black, 1, Piece.IDODCenter, radius);
            circle.Reflective = true;
            circle.Name = name;
            return circle;
        }
        /// <summary>
        /// Radial line at the given offset angle, from radius1 to radius2 about IDODCenter.
        /// </summary>
        public esgLine BuildLine(string name, double angle, double radius1, double radius2)
        {
            var line = new esgLine(Piece.IDODCenter.Project(radius1, angle + 90), Piece.IDODCenter.Project(radius2, angle + 90));
            line.Name = name;
            line.Reflective = true;
            return line;
        }
        #endregion


        /// <summary>
        /// Builds closed outlines from three-point arcs: the outer edge is walked clockwise, then
        /// the inner edge counterclockwise back to the start. The full-circle rings are built only
        /// for a full circle, but the Arc polygons are built for every sweep because the
        /// constructor styles and adds them unconditionally. Caps enter through the unfilled cap
        /// arc's middle point, and a backer bar as a dip to BackerRadius.
        /// </summary>
        public void CreatePiecePolygons()
        {
            if (drawProps.IsFullCircle)
            {
                if (Piece.ShowWeld && drawProps.UseTopCap)
                {
                    Circle.PiecePolygonOuterWithCaps = new esgCompositPolygon();
                    // The ring starts at 180 and returns there. With ODWeldLeft at 5, the first
                    // arc goes from bearing 270 through 182.5 to 95. Then comes the cap's middle
                    // point, then an arc from ODWeldRight round the other side back to 270.
                    AddArcCW(Circle.PiecePolygonOuterWithCaps, 180, drawProps.ODWeldLeft, drawProps.ODRadius);
                    Circle.PiecePolygonOuterWithCaps.AddArcPoint(Weld.TopCapNoFill.CenterArc);
                    AddArcCW(Circle.PiecePolygonOuterWithCaps, drawProps.ODWeldRight, 180, drawProps.ODRadius);
                    Circle.PiecePolygonOuterWithCaps.ClosePolygon();
                }
                else
                {
                    Circle.PiecePolygonOuterWithCaps = Circle.circleOD.GetCompositePolygon();
                }
                Circle.PiecePolygonOuterWithCaps.Name = "PiecePolygonOuterWithCaps";
                Circle.PiecePolygonOuterWithCaps.ClosePolygon();
                if (drawProps.UseBottomCap)
                {
                    Circle.PiecePolygonInnerWithCaps = new esgCompositPolygon();
                    // The inner ring runs counterclockwise from 180 to the right ID weld edge,
                    // through the bottom cap's middle point, then from the left edge back to 180.
                    AddArcCCW(Circle.PiecePolygonInnerWithCaps, 180, drawProps.IDWeldRight, drawProps.IDRadius);
                    Circle.PiecePolygonInnerWithCaps.AddArcPoint(Weld.BottomCapNoFill.CenterArc);
                    AddArcCCW(Circle.PiecePolygonInnerWithCaps, drawProps.IDWeldLeft, 180, drawProps.IDRadius);
                }
                else if (drawProps.UseBackerBar)
                {
                    // The backer bar fills the gap: an ID arc to BackerRight, an arc at
                    // BackerRadius across to BackerLeft, then the ID back to 180.
                    Circle.PiecePolygonInnerWithCaps = new esgCompositPolygon();
                    AddArcCCW(Circle.PiecePolygonInnerWithCaps, 180, drawProps.BackerRight, drawProps.IDRadius);
                    AddArcCCW(Circle.PiecePolygonInnerWithCaps, drawProps.BackerRight, drawProps.BackerLeft, drawProps.BackerRadius);
                    AddArcCCW(Circle.PiecePolygonInnerWithCaps, drawProps.BackerLeft, 180, drawProps.IDRadius);
                }
                else
                {
                    Circle.PiecePolygonInnerWithCaps = Circle.circleID.GetCompositePolygon();
                }
                Circle.PiecePolygonInnerWithCaps.Name = "PiecePolygonInnerWithCaps";
                Circle.PiecePolygonInnerWithCaps.ClosePolygon();
                // The uncapped rings leave out the caps but still include the backer bar.
                Circle.PiecePolygonOuterNoCaps = Circle.circleOD.GetCompositePolygon();
                Circle.PiecePolygonOuterNoCaps.Name = "PiecePolygonOuterNoCaps";
                Circle.PiecePolygonOuterNoCaps.ClosePolygon();
                if (drawProps.UseBackerBar)
                {
                    Circle.PiecePolygonInnerNoCaps = new esgCompositPolygon();
                    AddArcCCW(Circle.PiecePolygonInnerNoCaps, 180, drawProps.BackerRight, drawProps.IDRadius);
                    AddArcCCW(Circle.PiecePolygonInnerNoCaps, drawProps.BackerRight, drawProps.BackerLeft, drawProps.BackerRadius);
                    AddArcCCW(Circle.PiecePolygonInnerNoCaps, drawProps.BackerLeft, 180, drawProps.IDRadius);

                }
                else
                {
                    Circle.PiecePolygonInnerNoCaps = Circle.circleID.GetCompositePolygon();
                }
                Circle.PiecePolygonInnerNoCaps.Name = "PiecePolygonInnerNoCaps";
                Circle.PiecePolygonInnerNoCaps.ClosePolygon();


            }

            // Partial-sweep outline: the OD runs clockwise from SweepLeft to SweepRight, through
            // the top cap point when that cap is shown, then the ID runs back from SweepRight to
            // SweepLeft.
            Arc.PiecePolygonWithCaps = new esgCompositPolygon();
            Arc.PiecePolygonWithCaps.Name = "PiecePolygonWithCaps";
            if (Piece.ShowWeld && drawProps.UseTopCap)
            {
                AddArcCW(Arc.PiecePolygonWithCaps, drawProps.SweepLeft, drawProps.ODWeldLeft, drawProps.ODRadius);
                Arc.PiecePolygonWithCaps.AddArcPoint(Weld.TopCapNoFill.CenterArc);
                AddArcCW(Arc.PiecePolygonWithCaps, drawProps.ODWeldRight, drawProps.SweepRight, drawProps.ODRadius);
            }
            else
            {
                AddArcCW(Arc.PiecePolygonWithCaps, drawProps.SweepLeft, drawProps.SweepRight, drawProps.ODRadius);
            }

            // Inner side: the bottom cap is used first, then the backer bar, else a plain ID arc.
            if (Piece.ShowWeld && drawProps.UseBottomCap)
            {
                AddArcCCW(Arc.PiecePolygonWithCaps, drawProps.SweepRight, drawProps.IDWeldRight, drawProps.IDRadius);
                Arc.PiecePolygonWithCaps.AddArcPoint(Weld.BottomCapNoFill.CenterArc);
                AddArcCCW(Arc.PiecePolygonWithCaps, drawProps.IDWeldLeft, drawProps.SweepLeft, drawProps.IDRadius);
            }
            else if (drawProps.UseBackerBar)
            {
                AddArcCCW(Arc.PiecePolygonWithCaps, drawProps.SweepRight, drawProps.BackerRight, drawProps.IDRadius);
                AddArcCCW(Arc.PiecePolygonWithCaps, drawProps.BackerRight, drawProps.BackerLeft, drawProps.BackerRadius);
                AddArcCCW(Arc.PiecePolygonWithCaps, drawProps.BackerLeft, drawProps.SweepLeft, drawProps.IDRadius);
            }
            else
            {
                AddArcCCW(Arc.PiecePolygonWithCaps, drawProps.SweepRight, drawProps.SweepLeft, drawProps.IDRadius);
            }
            Arc.PiecePolygonWithCaps.ClosePolygon();
            Arc.PiecePolygonWithCaps.Name = "PiecePolygonWithCaps";
            Arc.PiecePolygonNoCaps = new esgCompositPolygon();
            AddArcCW(Arc.PiecePolygonNoCaps, drawProps.SweepLeft, drawProps.SweepRight, drawProps.ODRadius);
            if (drawProps.UseBackerBar)
            {
                AddArcCCW(Arc.PiecePolygonNoCaps, drawProps.SweepRight, drawProps.BackerRight, drawProps.IDRadius);
                AddArcCCW(Arc.PiecePolygonNoCaps, drawProps.BackerRight, drawProps.BackerLeft, drawProps.BackerRadius);
                AddArcCCW(Arc.PiecePolygonNoCaps, drawProps.BackerLeft, drawProps.SweepLeft, drawProps.IDRadius);
            }
            else
            {
                AddArcCCW(Arc.PiecePolygonNoCaps, drawProps.SweepRight, drawProps.SweepLeft, drawProps.IDRadius);
            }
            Arc.PiecePolygonNoCaps.ClosePolygon();

            // Same outer edge, but the inner edge is at the clad radius, so the clad band is left
            // out.
            Arc.PiecePolygonNoCapsNoClad = new esgCompositPolygon();
            AddArcCW(Arc.PiecePolygonNoCapsNoClad, drawProps.SweepLeft, drawProps.SweepRight, drawProps.ODRadius);
            AddArcCCW(Arc.PiecePolygonNoCapsNoClad, drawProps.SweepRight, drawProps.SweepLeft, drawProps.CladRadius);
            Arc.PiecePolygonNoCapsNoClad.ClosePolygon();
        }
    }
}
