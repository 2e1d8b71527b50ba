/*
 * Builds the 2D cross-section of a plate piece from the settings of a SubjectPiece, along with the
 * ray-trace scenes derived from it. The PlateGeometry constructor wraps the piece in
 * DrawProperties and builds TopAndBottomLines first, because CladLines, BackerLines and
 * WeldAndCapLines all read its lines and points. The outer polygon, attribute settings, dimension
 * overlay and ray-trace scenes are then made from those parts. The top surface lies at Y = 0 and
 * the bottom at Y = -Thickness, centered on X = 0, with the left half at negative X. The suffixes
 * _lr, _rl and _cw give the direction each line runs, so that chaining top-left, top-right,
 * bottom-right and bottom-left end to end traces the outline clockwise.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

using devDept.Eyeshot.Entities;

using ZennoRia.UTObjects.Weld;

using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;

using SYTAREX.Services.Extensions;

using MoreLinq;

#endregion

namespace ZennoRia.UTObjects.Piece
{
    #region Types
    #region PlateGeometry
    /// <summary>
    /// Keeps every part of the plate outline in public fields, set in constructor order. Most later
    /// members read TopBottom, Clad, Backer and WeldAndCap, so they assume the constructor has
    /// finished.
    /// </summary>
    public class PlateGeometry : IPieceBuilder
    {
        #region DrawProperties
        /// <summary>
        /// Bundles the piece with the two allow flags and derives the switches that every builder
        /// class consults, so each slope, clad, backer and cap decision is made in one place.
        /// </summary>
        public class DrawProperties
        {
            #region Fields
            public SubjectPiece Piece;
            public bool AllowSlopes;
            public bool AllowBacker;

            /// <summary>
            /// Half-extent of the drawn plate along X; the outer end points sit at -theWidth and
            /// +theWidth.
            /// </summary>
            public double theWidth;
            #endregion

            #region ctor()
            public DrawProperties(SubjectPiece piece, bool allowSlopes, bool allowBacker)
            {
                AllowBacker = allowBacker;
                AllowSlopes = allowSlopes;

                Piece = piece;
                // Takes the larger of half of Width and PieceWidth. Width 100 with PieceWidth 30
                // gives 50, while PieceWidth 80 gives 80.
                theWidth = piece.Width / 2;
                if (piece.PieceWidth > theWidth)
                    theWidth = piece.PieceWidth;

            }
            #endregion

            #region Properties

            /// <summary>
            /// Always true, so soundThroughBacker reduces to Piece.BackerBarShow.
            /// </summary>
            public bool BackerBarUseGap => true;

            public bool ShowSlopes => AllowSlopes && Piece.SlopesShow;
            public bool IsFullCircle => Piece.Sweep >= 360f;

            public bool UseClad => Piece.CladShow && Piece.ThicknessClad > 0;

            /// <summary>
            /// Caps take part in reflection only when the weld is shown, ReflectCap is set and an
            /// advanced bevel exists. The top and bottom variants also need that cap, and the
            /// bottom one drops out whenever the backer bar is shown.
            /// </summary>
            public bool UseCapsForReflection => Piece.ShowWeld && Piece.ReflectCap && Piece.HasAdvancedWeld;
            public bool UseTopCapForReflection => UseCapsForReflection && Piece.AdvancedWeldBevel.HasTopCap;
            public bool UseBottomCapForReflection => UseCapsForReflection && Piece.AdvancedWeldBevel.HasBottomCap && !Piece.BackerBarShow;

            /// <summary>
            /// The backer is built only when the caller allows it, it is shown, and both its
            /// thickness and width are positive; a zero in either turns it off.
            /// </summary>
            public bool UseBacker => AllowBacker && Piece.BackerBarShow && Piece.BackerBarThickness > 0 && Piece.BackerBarWidth > 0;

            public bool UseTopCap => Piece.HasAdvancedWeld && Piece.AdvancedWeldBevel.HasTopCap;
            /// <summary>
            /// Requires !UseBacker, so at most one of backer and bottom cap bridges the bottom of
            /// the outline. It tests UseBacker rather than BackerBarShow, so a shown backer of zero
            /// size still lets the bottom cap be built, although UseBottomCapForReflection stays
            /// false.
            /// </summary>
            public bool UseBottomCap => Piece.HasAdvancedWeld && Piece.AdvancedWeldBevel.HasBottomCap && !UseBacker;

            public esgWeldBevel WeldBevel => Piece.WeldGeometry;
            public esgAdvancedWeldBevel AdvancedWeldBevel => Piece.AdvancedWeldBevel;
            public bool HasAdvancedWeld => Piece.HasAdvancedWeld;

            public bool soundThroughBacker => Piece.BackerBarShow && BackerBarUseGap;
            #endregion
        }
        #endregion

        #region TopAndBottomLines
        /// <summary>
        /// Builds one surface polyline per corner around the weld zone, the two end lines, and a
        /// closed polygon of the piece without caps. Each inner point starts at X = 0, is moved to
        /// the weld bevel edge when the weld is shown, and may then be pulled toward the center to
        /// a slope's offset when that slope is drawn.
        /// </summary>
        public class TopAndBottomLines
        {
            public DrawProperties DrawProps;

            #region Fields
            public esgPolyline lineTopLeft_lr
                ;

            public esgPolyline lineTopRight_lr
                ;

            public esgPolyline lineBottomLeft_rl
                ;

            public esgPolyline lineBottomRight_rl
                ;

            public esgLine lineEndLeft;
            public esgLine lineEndRight;

            /// <summary>
            /// Inner points touch the weld zone and outer points lie at plus or minus theWidth.
            /// Offset and Slope points stay EmptyPoint unless that corner's slope is drawn, and
            /// DrawAux reads them only under a test that includes the same condition.
            /// </summary>
            public esgPoint topLeftInner = new esgPoint();
            public esgPoint topLeftOuter = new esgPoint();
            public esgPoint topLeftOffset = esgPoint.EmptyPoint;
            public esgPoint topLeftSlope = esgPoint.EmptyPoint;

            public esgPoint topRightInner = new esgPoint();
            public esgPoint topRightOuter = new esgPoint();
            public esgPoint topRightOffset = esgPoint.EmptyPoint;
            public esgPoint topRightSlope = esgPoint.EmptyPoint;

            public esgPoint bottomLeftInner = new esgPoint();
            public esgPoint bottomLeftOuter = new esgPoint();
            public esgPoint bottomLeftOffset = esgPoint.EmptyPoint;
            public esgPoint bottomLeftSlope = esgPoint.EmptyPoint;

            public esgPoint bottomRightInner = new esgPoint();
            public esgPoint bottomRightOuter = new esgPoint();
            public esgPoint bottomRightOffset = esgPoint.EmptyPoint;
            public esgPoint bottomRightSlope = esgPoint.EmptyPoint;

            public esgPolygon PiecePolygonNoCap;

            /// <summary>
            /// X spans of the top surface. With top-cap reflection the cap span is cut out: outer
            /// ends at -50 and 50 with cap ends at -4 and 4 give (-50, -4) and (4, 50). Otherwise
            /// there is one span, (-50, 50).
            /// </summary>
            public IEnumerable<Tuple<double, double>> LengthRangesOD
                => DrawProps.UseTopCapForReflection
                       ? new[] { Tuple.Create(topLeftOuter.X, topLeftInner.X), Tuple.Create(topRightInner.X, topRightOuter.X) }
                       : new[] { Tuple.Create(topLeftOuter.X, topRightOuter.X) };

            /// <summary>
            /// Same as the top spans, but for the bottom surface; it is split only when
            /// UseBottomCapForReflection holds.
            /// </summary>
            public IEnumerable<Tuple<double, double>> LengthRangesID
                => DrawProps.UseBottomCapForReflection
                       ? new[] { Tuple.Create(bottomLeftOuter.X, bottomLeftInner.X), Tuple.Create(bottomRightInner.X, bottomRightOuter.X) }
                       : new[] { Tuple.Create(bottomLeftOuter.X, bottomRightOuter.X) };

            /// <summary>
            /// The clad span always covers the whole bottom with no gap, whatever the caps.
            /// </summary>
            public IEnumerable<Tuple<double, double>> LengthRangesClad
                => new[] { Tuple.Create(bottomLeftOuter.X, bottomRightOuter.X) };

            // should not be drawn as a choppable ray, as it draws a regular line for the piece width
            // use TopBottomLines to draw
            public IEnumerable<esgGraphic> TopBottomLines => MakeEnumerable(lineTopLeft_lr, lineTopRight_lr, lineBottomLeft_rl, lineBottomRight_rl, PiecePolygonNoCap);

            #endregion

            #region ctor()
            public TopAndBottomLines(DrawProperties drawProps)
            {
                DrawProps = drawProps;

                SubjectPiece piece = drawProps.Piece;
                var bevel = drawProps.WeldBevel;
                var hasAdvancedWeld = drawProps.HasAdvancedWeld;

                double width = drawProps.theWidth;

                topLeftInner = new esgPoint();

                // Without a shown weld the inner X stays 0, so both top halves meet at the center.
                // An advanced bevel with a top cap replaces the bevel's top-left X with the start
                // of the cap line.
                if (piece.ShowWeld)
                {
                    topLeftInner.X = bevel.TopLeftPoint.X;

                    if (hasAdvancedWeld && drawProps.AdvancedWeldBevel.HasTopCap)
                        topLeftInner.X = drawProps.AdvancedWeldBevel.BuildTopCapLine(piece).Start.X;
                }

                topLeftOuter = new esgPoint(-width, 0);

                // The default is a straight line from outer to inner; the slope branch below
                // rebuilds it.
                lineTopLeft_lr = new esgPolyline(topLeftOuter, topLeftInner);

                // Example with SlopeTopLeftOffset 10, width 5, height 3 and inner X = -4: Max
                // keeps -4, the offset point lands at (-10, 0), the slope point at (-15, 3), and
                // the outer point becomes (-width, 3). Past the slope the surface therefore sits
                // raised by the slope height.
                if (drawProps.ShowSlopes && piece.SlopeTopLeftHeight > 0 && piece.SlopeTopLeftWidth > 0)
                {
                    // Clamps the inner point toward the center. A bevel edge at -12 with offset 10
                    // is pulled in to -10, which makes the offset point coincide with it.
                    topLeftInner.X = Math.Max(topLeftInner.X, -piece.SlopeTopLeftOffset);

                    topLeftOffset = topLeftInner.Offset(-piece.SlopeTopLeftOffset - topLeftInner.X, 0);

                    topLeftSlope = topLeftOffset.Offset(-piece.SlopeTopLeftWidth, piece.SlopeTopLeftHeight);

                    topLeftOuter = new esgPoint(-width, topLeftSlope.Y);

                    lineTopLeft_lr = new esgPolyline(topLeftOuter, topLeftSlope, topLeftOffset, topLeftInner);

                    // Drops the repeated vertex that the clamp above can create when the inner and
                    // offset points coincide.
                    lineTopLeft_lr.RemoveConsecutiveDuplicatePoints(0.0);
                }

                topRightInner = new esgPoint();

                if (piece.ShowWeld)
                {
                    topRightInner.X = bevel.TopRightPoint.X;

                    if (hasAdvancedWeld && drawProps.AdvancedWeldBevel.HasTopCap)
                        topRightInner.X = drawProps.AdvancedWeldBevel.BuildTopCapLine(piece).End.X;
                }

                topRightOuter = new esgPoint(width, 0);

                lineTopRight_lr = new esgPolyline(topRightInner, topRightOuter);

                // Mirrors the top-left case with the X signs flipped: Min replaces Max, and offset
                // and slope width are added.
                if (drawProps.ShowSlopes && piece.SlopeTopRightHeight > 0 && piece.SlopeTopRightWidth > 0)
                {
                    topRightInner.X = Math.Min(topRightInner.X, piece.SlopeTopRightOffset);

                    topRightOffset = topRightInner.Offset(piece.SlopeTopRightOffset - topRightInner.X, 0);

                    topRightSlope = topRightOffset.Offset(piece.SlopeTopRightWidth, piece.SlopeTopRightHeight);

                    topRightOuter = new esgPoint(width, topRightSlope.Y);

                    lineTopRight_lr = new esgPolyline(topRightInner, topRightOffset, topRightSlope, topRightOuter);

                    lineTopRight_lr.RemoveConsecutiveDuplicatePoints(0.0);
                }

                // Bottom inner points start at Y = -Thickness. BuildBottomCapLine gets
                // !soundThroughBacker, which is false whenever the backer bar is shown. The cap
                // line's End gives the left X and its Start the right X, the reverse of the top
                // cap.
                bottomLeftInner = new esgPoint(0, -drawProps.Piece.Thickness);

                if (piece.ShowWeld)
                {
                    bottomLeftInner.X = bevel.BottomLeftPoint.X;

                    if (hasAdvancedWeld && drawProps.AdvancedWeldBevel.HasBottomCap)
                        bottomLeftInner.X = drawProps.AdvancedWeldBevel.BuildBottomCapLine(piece, !drawProps.soundThroughBacker).End.X;
                }

                bottomLeftOuter = new esgPoint(-width, -drawProps.Piece.Thickness);

                lineBottomLeft_rl = new esgPolyline(bottomLeftInner, bottomLeftOuter);

                // Bottom slopes step downward, so the outer bottom point drops by the slope height
                // below -Thickness.
                if (drawProps.ShowSlopes && piece.SlopeBottomLeftHeight > 0 && piece.SlopeBottomLeftWidth > 0)
                {
                    bottomLeftInner.X = Math.Max(bottomLeftInner.X, -piece.SlopeBottomLeftOffset);

                    bottomLeftOffset = bottomLeftInner.Offset(-piece.SlopeBottomLeftOffset - bottomLeftInner.X, 0);

                    bottomLeftSlope = bottomLeftOffset.Offset(-piece.SlopeBottomLeftWidth, -piece.SlopeBottomLeftHeight);

                    bottomLeftOuter = new esgPoint(-width, bottomLeftSlope.Y);

                    lineBottomLeft_rl = new esgPolyline(bottomLeftInner, bottomLeftOffset, bottomLeftSlope, bottomLeftOuter);
                }

                bottomRightInner = new esgPoint(0, -drawProps.Piece.Thickness);

                if (piece.ShowWeld)
                {
                    bottomRightInner.X = bevel.BottomRightPoint.X;

                    if (hasAdvancedWeld && drawProps.AdvancedWeldBevel.HasBottomCap)
                        bottomRightInner.X = drawProps.AdvancedWeldBevel.BuildBottomCapLine(piece, !drawProps.soundThroughBacker).Start.X;
                }

                bottomRightOuter = new esgPoint(width, -drawProps.Piece.Thickness);

                // Runs from the outer end to the inner point, right to left, which keeps the
                // clockwise chain order used by the polygon below and by CreateOuterPolygon.
                lineBottomRight_rl = new esgPolyline(bottomRightOuter, bottomRightInner);

                if (drawProps.ShowSlopes && piece.SlopeBottomRightHeight > 0 && piece.SlopeBottomRightWidth > 0)
                {
                    bottomRightInner.X = Math.Min(bottomRightInner.X, piece.SlopeBottomRightOffset);

                    bottomRightOffset = bottomRightInner.Offset(piece.SlopeBottomRightOffset - bottomRightInner.X, 0);

                    bottomRightSlope = bottomRightOffset.Offset(piece.SlopeBottomRightWidth, -piece.SlopeBottomRightHeight);

                    bottomRightOuter = new esgPoint(width, bottomRightSlope.Y);

                    lineBottomRight_rl = new esgPolyline(bottomRightOuter, bottomRightSlope, bottomRightOffset, bottomRightInner);
                }

                lineTopLeft_lr.Name = "LineTopLeft";
                lineTopRight_lr.Name = "LineTopRight";
                lineBottomLeft_rl.Name = "LineBottomLeft";
                lineBottomRight_rl.Name = "LineBottomRight";

                // Each end line joins its side's outer top and bottom points, so a slope makes it
                // longer than Thickness. Both end lines reflect and absorb rays and share the same
                // dashed pen object.
                lineEndLeft = new esgLine(topLeftOuter, bottomLeftOuter);
                lineEndLeft.LineStyle = new Pen(Color.SlateGray);
                lineEndLeft.LineStyle.DashStyle = DashStyle.Dash;
                lineEndLeft.Reflective = true;
                lineEndLeft.AbsorbRay = true;
                lineEndLeft.Name = "LineEndLeft";

                lineEndRight = new esgLine(topRightOuter, bottomRightOuter);
                lineEndRight.LineStyle = lineEndLeft.LineStyle;
                lineEndRight.Reflective = true;
                lineEndRight.AbsorbRay = true;
                lineEndRight.Name = "LineEndRight";

                // Concatenates the four polylines in clockwise order. Distinct keeps the first of
                // any points it treats as equal, so a shared vertex, such as the two inner top
                // points at (0, 0) when no weld is shown, appears once before ClosePolygon.
                var points = new[] { lineTopLeft_lr.Points, lineTopRight_lr.Points, lineBottomRight_rl.Points, lineBottomLeft_rl.Points }.SelectMany(x => x).Distinct();

                PiecePolygonNoCap = new esgPolygon { Name = nameof(PiecePolygonNoCap) };
                PiecePolygonNoCap.Points.AddRange(points);
                PiecePolygonNoCap.ClosePolygon();
            }
            #endregion

            #region DrawAux()
            /// <summary>
            /// Returns a layer of dimension graphics for each drawn slope and for the end
            /// thicknesses. The points come from the constructor, while the display tests use the
            /// drawProps passed here.
            /// </summary>
            public IEnumerable<esgGraphic> DrawAux(DrawProperties drawProps)
            {
                var aux = new esgLayer("");

                var piece = drawProps.Piece;

                if (piece.ShowSlopeDims)
                {
                    // A corner's dimensions are drawn only for a slope that is drawn, with all
                    // three of its values positive.
                    if (drawProps.ShowSlopes && piece.SlopeTopLeftHeight > 0 && piece.SlopeTopLeftWidth > 0 && piece.SlopeTopLeftOffset > 0)
                    {
                        // vertical slope lines

                        Common.AddStandardDimension(aux, topLeftOffset.X, topLeftOffset.Y, 0, topLeftInner.Y, 5, "");

                        // startX begins at the slope point's X and moves to the end of the angle
                        // dimension when one is drawn, so the slope-height dimension sits beside
                        // the angle marker.
                        var startX = topLeftSlope.X;

                        if (piece.SlopeTopLeftWidth > 0)
                        {
                            // angle line

                            Common.AddStandardDimension(aux, topLeftSlope.X, topLeftSlope.Y, topLeftOffset.X, topLeftSlope.Y, 5, "");

                            var angle = Common.AddStandleAngleDimenstion(topLeftOffset.X, topLeftOffset.Y, topLeftSlope.X, topLeftSlope.Y, topLeftSlope.X, topLeftOffset.Y, 0.5f, aux);

                            startX = angle.End.X;
                        }

                        Common.AddStandardDimension(aux, startX, topLeftInner.Y, startX, topLeftSlope.Y, 3, "");
                    }

                    // The other three corners add the same three dimensions, with each point pair
                    // ordered for that corner's side and direction.
                    if (drawProps.ShowSlopes && piece.SlopeTopRightHeight > 0 && piece.SlopeTopRightWidth > 0 && piece.SlopeTopRightOffset > 0)
                    {
                        // vertical slope lines

                        Common.AddStandardDimension(aux, 0, topRightInner.Y, topRightOffset.X, topRightOffset.Y, 5, "");

                        var startX = topRightSlope.X;

                        if (piece.SlopeTopRightWidth > 0)
                        {
                            // angle line

                            Common.AddStandardDimension(aux, topRightOffset.X, topRightSlope.Y, topRightSlope.X, topRightSlope.Y, 5, "");

                            var angle = Common.AddStandleAngleDimenstion(topRightOffset.X, topRightOffset.Y, topRightSlope.X, topRightSlope.Y, topRightSlope.X, topRightOffset.Y, 0.5f, aux);

                            startX = angle.End.X;
                        }

                        Common.AddStandardDimension(aux, startX, topRightSlope.Y, startX, topRightInner.Y, 3, "");
                    }

                    if (drawProps.ShowSlopes && piece.SlopeBottomLeftHeight > 0 && piece.SlopeBottomLeftWidth > 0 && piece.SlopeBottomLeftOffset > 0)
                    {
                        // vertical slope lines

                        Common.AddStandardDimension(aux, 0, bottomLeftInner.Y, bottomLeftOffset.X, bottomLeftOffset.Y, 5, "");

                        var startX = bottomLeftSlope.X;

                        if (piece.SlopeBottomLeftWidth > 0)
                        {
                            // angle line

                            Common.AddStandardDimension(aux, bottomLeftOffset.X, bottomLeftSlope.Y, bottomLeftSlope.X, bottomLeftSlope.Y, 5, "");

                            var angle = Common.AddStandleAngleDimenstion(bottomLeftOffset.X, bottomLeftOffset.Y, bottomLeftSlope.X, bottomLeftSlope.Y, bottomLeftSlope.X, bottomLeftOffset.Y, 0.5f, aux);

                            startX = angle.End.X;
                        }

                        Common.AddStandardDimension(aux, startX, bottomLeftSlope.Y, startX, bottomLeftInner.Y, 3, "");
                    }

                    if (drawProps.ShowSlopes && piece.SlopeBottomRightHeight > 0 && piece.SlopeBottomRightWidth > 0 && piece.SlopeBottomRightOffset > 0)
                    {
                        // vertical slope lines

                        Common.AddStandardDimension(aux, bottomRightOffset.X, bottomRightOffset.Y, 0, bottomRightInner.Y, 5, "");

                        var startX = bottomRightSlope.X;

                        if (piece.SlopeBottomRightWidth > 0)
                        {
                            // angle line

                            Common.AddStandardDimension(aux, bottomRightSlope.X, bottomRightSlope.Y, bottomRightOffset.X, bottomRightSlope.Y, 5, "");

                            var angle = Common.AddStandleAngleDimenstion(bottomRightOffset.X, bottomRightOffset.Y, bottomRightSlope.X, bottomRightSlope.Y, bottomRightSlope.X, bottomRightOffset.Y, 0.5f, aux);

                            startX = angle.End.X;
                        }

                        Common.AddStandardDimension(aux, startX, bottomRightInner.Y, startX, bottomRightSlope.Y, 3, "");
                    }
                }

                if (piece.ShowPieceThickness)
                {
                    // ensure left is from top to bottom and right is from bottom to top

                    Common.AddStandardDimension(aux, lineEndLeft.Start, lineEndLeft.End, 0, 0.8f, "");
                    Common.AddStandardDimension(aux, lineEndRight.Start, lineEndRight.End, 0, 0.8f, "");

                    // A slope on that side makes the end line longer than Thickness. With
                    // Thickness 10 and a 3-high top slope the end line is 13, so the nominal 10
                    // gets its own dimension from Y = -Thickness to 0 at the same X.
                    if (piece.Thickness != lineEndLeft.Length)
                    {
                        Common.AddStandardDimension(aux, lineEndLeft.Start.X, -piece.Thickness, lineEndLeft.Start.X, 0, 5, "");
                    }

                    if (piece.Thickness != lineEndRight.Length)
                    {
                        Common.AddStandardDimension(aux, lineEndRight.Start.X, 0, lineEndRight.Start.X, -piece.Thickness, 5, "");
                    }
                }

                return aux;
            }
            #endregion
        }
        #endregion

        #region BackerLines
        /// <summary>
        /// Builds the backer bar below the plate when UseBacker holds. Otherwise every field except
        /// DrawProps stays null.
        /// </summary>
        public class BackerLines
        {
            public DrawProperties DrawProps;

            #region Fields
            public esgLine BackerSideLeft = null;
            public esgLine BackerSideRight = null;
            public esgLine BackerLine = null;
            public esgRectangle BackerRectangle = null;
            public esgLine BackerLeft;
            public esgLine BackerRight;

            public esgCompositPolyline BackerTopLeftBlocker = null;
            public esgCompositPolyline BackerTopRightBlocker = null;

            public esgCompositPolyline FullBackerPolylineCW;
            public esgCompositPolyline ChoppedBackerPolylineCW;

            public esgPolygon PiecePolygonNoCapWithBacker = null;
            #endregion

            #region ctor()
            public BackerLines(DrawProperties drawProps, TopAndBottomLines topBottom)
            {
                DrawProps = drawProps;

                SubjectPiece piece = DrawProps.Piece;
                var thickness = drawProps.Piece.Thickness;
                if (drawProps.UseBacker)
                {
                    // The rectangle spans X from -W/2 to W/2 and Y from -Thickness down to
                    // -Thickness - BackerBarThickness. For thickness 10, width 20 and bar
                    // thickness 4 that is X -10..10 and Y -10..-14.
                    BackerRectangle = new esgRectangle(-piece.BackerBarWidth / 2, -thickness, piece.BackerBarWidth / 2, -piece.BackerBarThickness - thickness);

                    BackerSideLeft = new esgLine(BackerRectangle.BottomLeft, BackerRectangle.TopLeft);
                    BackerSideRight = new esgLine(BackerRectangle.BottomRight, BackerRectangle.TopRight);

                    BackerLine = new esgLine(BackerRectangle.BottomLeft, BackerRectangle.BottomRight);

                    // Where the weld geometry crosses the bar's bottom edge, that edge is replaced
                    // by two pieces, each running from its end to the outermost crossing on its
                    // side (smallest or largest X), and BackerLine becomes null. MinBy can return
                    // ties, and First picks one of them.
                    var intersections = piece.WeldGeometry.IntersectAll(BackerLine).ToList();

                    if (intersections.Any())
                    {
                        BackerLeft = new esgLine(BackerLine.Start, intersections.MinBy(p => p.X).First());
                        BackerRight = new esgLine(BackerLine.End, intersections.MaxBy(p => p.X).First());
                        BackerLine = null;
                    }


                    if (BackerRectangle != null) BackerRectangle.Name = "BackerRectangle";
                    if (BackerSideLeft != null) BackerSideLeft.Name = "BackerSideLeft";
                    if (BackerSideRight != null) BackerSideRight.Name = "BackerSideRight";
                    if (BackerLine != null) BackerLine.Name = "BackerLine";

                    // Composite copies of the bottom surface lines, set reflective and
                    // non-refracting; BackerGeom adds them to the drawn and ray-traced graphics.
                    BackerTopRightBlocker = topBottom.lineBottomRight_rl.GetCompositePolyline();
                    BackerTopRightBlocker.Name = nameof(BackerTopRightBlocker);
                    BackerTopRightBlocker.Reflective = true;
                    BackerTopRightBlocker.Refractive = false;

                    BackerTopLeftBlocker = topBottom.lineBottomLeft_rl.GetCompositePolyline();
                    BackerTopLeftBlocker.Name = nameof(BackerTopLeftBlocker);
                    BackerTopLeftBlocker.Reflective = true;
                    BackerTopLeftBlocker.Refractive = false;

                    // An open chain from TopRight through BottomRight and BottomLeft to TopLeft,
                    // omitting the TopLeft–TopRight edge. CreateOuterPolygon splices it between
                    // the bottom-right and bottom-left surface lines.
                    FullBackerPolylineCW = new esgCompositPolyline(new[] { BackerRectangle.TopRight, BackerRectangle.BottomRight, BackerRectangle.BottomLeft, BackerRectangle.TopLeft });

                    ChoppedBackerPolylineCW = FullBackerPolylineCW.Clone() as esgCompositPolyline;

                    // Cuts the clone at the crossing with the bottom-right line that lies farthest
                    // along its path, and keeps the piece whose bounds reach farthest left. With
                    // no crossing, MinByOrDefault and MaxByOrDefault give null and that side is
                    // left uncut.
                    var rightPl = ChoppedBackerPolylineCW
                        .IntersectAllPolyline(topBottom.lineBottomRight_rl)
                        .Select(p => Tuple.Create(p, ChoppedBackerPolylineCW.DistanceAlongPath(p)))
                        .MaxByOrDefault(x => x.Item2);

                    if (rightPl != null)
                    {
                        ChoppedBackerPolylineCW.BreakAtDistance(rightPl.Item2, out esgCompositPolyline polyline1, out esgCompositPolyline polyline2);

                        // Either half from BreakAtDistance may be null and is skipped before
                        // choosing.
                        ChoppedBackerPolylineCW = new[] { polyline1, polyline2 }
                            .Where(x => x != null)
                            .MinBy(x => x.BoundingRectangle().Left).First();
                    }

                    // The left cut searches the already-cut polyline, taking the crossing nearest
                    // its start and keeping the piece that reaches farthest right. Swapping the
                    // two steps would change the distances it measures.
                    var leftPl = ChoppedBackerPolylineCW
                        .IntersectAllPolyline(topBottom.lineBottomLeft_rl)
                        .Select(p => Tuple.Create(p, ChoppedBackerPolylineCW.DistanceAlongPath(p)))
                        .MinByOrDefault(x => x.Item2);

                    if (leftPl != null)
                    {
                        ChoppedBackerPolylineCW.BreakAtDistance(leftPl.Item2, out esgCompositPolyline polyline1, out esgCompositPolyline polyline2);

                        ChoppedBackerPolylineCW = new[] { polyline1, polyline2 }
                            .Where(x => x != null)
                            .MaxBy(x => x.BoundingRectangle().Right).First();
                    }
                }
            }
            #endregion

            /// <summary>
            /// Adds bar width and thickness dimensions only when the backer is used and its
            /// dimensions are requested. BackerRectangle is non-null exactly then, because the
            /// constructor builds it under the same UseBacker test.
            /// </summary>
            public IEnumerable<esgGraphic> DrawAux(DrawProperties drawProps)
            {
                esgLayer aux = new esgLayer("");

                if (drawProps.UseBacker && drawProps.Piece.ShowBackingDims)
                {
                    var dimension = new esgDimension(BackerRectangle.BottomRight, BackerRectangle.BottomLeft, 0, 0.8f, "");
                    dimension.BarHeight = 3;
                    aux.Add(dimension);

                    dimension = new esgDimension(BackerRectangle.TopRight, BackerRectangle.BottomRight, 0, 0.8f, "");
                    dimension.BarHeight = 3;
                    dimension.TextPosition = esgDimension.TextPositions.Outside;
                    aux.Add(dimension);
                }

                return aux;
            }
        }
        #endregion

        #region CladLines
        /// <summary>
        /// Builds a clad layer of ThicknessClad on the bottom surface when UseClad holds. It makes
        /// a full band and, when the weld is shown and crosses the clad top lines, separate left
        /// and right polygons bounded by the weld bevel.
        /// </summary>
        public class CladLines
        {
            public DrawProperties DrawProps;

            #region Fields
            public esgPolyline CladTopLineLeft_rl;
            public esgPolyline CladTopLineRight_rl;
            public esgPolyline CladBottomLine;

            public esgPolygon CladPolygon;

            public esgCompositPolygon CladPolygonLeft_cw;
            public esgCompositPolygon CladPolygonRight_cw;
            #endregion

            #region DrawGraphics
            public IEnumerable<esgGraphic> DrawGraphics => MakeEnumerable(CladTopLineLeft_rl, CladTopLineRight_rl, CladBottomLine);
            #endregion

            public CladLines(DrawProperties drawProps, TopAndBottomLines topBottom)
            {
                DrawProps = drawProps;

                if (drawProps.UseClad)
                {
                    #region Clad Top Line in Reverse For Polygon

                    // Translates upward by ThicknessClad: with Thickness 10 and clad 2, the bottom
                    // at Y = -10 maps to a clad top at Y = -8.
                    var xform_moveUp = new Matrix2();
                    xform_moveUp.Translate(0, drawProps.Piece.ThicknessClad, MatrixOrder.Append);

                    var bottomLeft = (esgPolyline)topBottom.lineBottomLeft_rl.Clone();
                    var bottomRight = (esgPolyline)topBottom.lineBottomRight_rl.Clone();

                    // Both inner bottom points get X = 0, so the cloned halves meet at the center
                    // instead of at the weld edges, and the full band runs unbroken under the
                    // weld.
                    var xl = topBottom.bottomLeftInner;
                    xl.X = 0;

                    var xr = topBottom.bottomRightInner;
                    xr.X = 0;

                    bottomLeft.Points[0] = xl;
                    bottomRight.Points[bottomRight.Points.Count - 1] = xr;

                    // bottomRight runs from its outer end to the center and bottomLeft from the
                    // center outward, so together they trace the whole bottom right to left.
                    // DistinctSequentially collapses the shared center point, and reversing the
                    // raised copy makes it run left to right.
                    var allPoints = bottomRight.Points.Concat(bottomLeft.Points).DistinctSequentially().ToArray();

                    var movedUpPoints = allPoints
                        .Select(x => x.CloneAndTransform(xform_moveUp))
                        .Reverse()
                        .ToArray();

                    // The clad top lines are the raised, point-adjusted halves and keep the
                    // right-to-left direction of the bottom lines.
                    CladTopLineLeft_rl = new esgCompositPolyline(bottomLeft.Points.ToArray());
                    CladTopLineRight_rl = new esgCompositPolyline(bottomRight.Points.ToArray());

                    CladTopLineLeft_rl.Transform(xform_moveUp);
                    CladTopLineRight_rl.Transform(xform_moveUp);


                    if (drawProps.Piece.ShowWeld)
                    {
                        //clip the clad top line on the left to the weld bevel
                        var hits1 = drawProps.Piece.WeldGeometry.IntersectAllPolyline(CladTopLineLeft_rl).ToList();
                        var hits2 = drawProps.Piece.WeldGeometry.IntersectAllPolyline(CladTopLineRight_rl).ToList();

                        // Takes the leftmost crossing, keeps the left piece of the clad top line,
                        // then chains the reversed clad top line, the bevel from the crossing to
                        // BottomLeftPoint, and the bottom-left surface line into a closed polygon.
                        if (hits1.Any())
                        {
                            var lBevel = hits1.MinBy(p => p.X).First();
                            //polyline is a copy of the clad top line, so we can break it here, but the destination polylines won't be copies
                            CladTopLineLeft_rl.BreakAtPoint(lBevel, out esgPolyline polyline1, out esgPolyline polyline2);

                            CladTopLineLeft_rl = new[] { polyline1, polyline2 }.MinBy(x => x.BoundingRectangle().Left).First();

                            var toPoint = DrawProps.WeldBevel.BottomLeftPoint;
                            var fromPoint = lBevel;

                            var bevelPl = DrawProps.WeldBevel.SubPolyline(fromPoint, toPoint);
                            // The sub-polyline is reversed if its start is nearer toPoint, so it
                            // begins at the crossing and continues the reversed clad top line end
                            // to end.
                            if (bevelPl.Start.Distance(fromPoint) > bevelPl.Start.Distance(toPoint)) bevelPl = bevelPl.Reversed() as esgCompositPolyline;

                            var pl = CompositPolylineHelpers.BuildFromDirectedConsecutiveSegmentsWithChopping(new[] { CladTopLineLeft_rl.Reversed().GetCompositePolyline(), bevelPl, topBottom.lineBottomLeft_rl.GetCompositePolyline() });
                            CladPolygonLeft_cw = esgCompositPolygon.MakeClosed(pl.Points);

                            CladPolygonLeft_cw.Color = Color.Green;
                        }

                        if (hits2.Any())
                        {
                            var rBevel = hits2.MaxBy(p => p.X).First();
                            CladTopLineRight_rl.BreakAtPoint(rBevel, out esgPolyline polyline, out esgPolyline polyline2);

                            CladTopLineRight_rl = new[] { polyline, polyline2 }.MaxBy(x => x.BoundingRectangle().Right).First();

                            var toPoint = DrawProps.WeldBevel.BottomRightPoint;
                            var fromPoint = rBevel;

                            var bevelPl = DrawProps.WeldBevel.SubPolyline(fromPoint, toPoint);
                            // This test is the opposite of the left side's: here the bevel must
                            // run from BottomRightPoint to the crossing, because it follows the
                            // bottom-right line and comes before the reversed clad top line.
                            if (bevelPl.Start.Distance(fromPoint) < bevelPl.Start.Distance(toPoint)) bevelPl = bevelPl.Reversed() as esgCompositPolyline;

                            var pl = CompositPolylineHelpers.BuildFromDirectedConsecutiveSegmentsWithChopping(new[] { topBottom.lineBottomRight_rl.GetCompositePolyline(), bevelPl, CladTopLineRight_rl.Reversed().GetCompositePolyline() });
                            CladPolygonRight_cw = esgCompositPolygon.MakeClosed(pl.Points);

                            CladPolygonRight_cw.Color = Color.Red;
                        }

                    }

                    #endregion
                    // The raised points, left to right, followed by the bottom points, right to
                    // left, close the band. It is built even when the split polygons exist, and
                    // BuildScenes chooses between them.
                    CladPolygon = new esgPolygon(movedUpPoints.Concat(allPoints).ToArray()) {Name = nameof(CladPolygon)};
                }
            }
        }
        #endregion

        #region WeldAndCapLines
        /// <summary>
        /// Builds the weld polygon, the cap lines and, for an advanced bevel, the cap shapes, then
        /// trims the caps to the surface lines. Nothing is built unless ShowWeld holds.
        /// </summary>
        public class WeldAndCapLines
        {
            public DrawProperties DrawProps;

            #region Fields
            public esgCompositPolygon WeldPolygon;
            public esgCompositPolygon WeldPolygonWithCaps;

            public esgLine TopCapLine_cw = null;
            public esgLine BottomCapLine_cw = null;
            public esgCompositPolygon TopCap = null;
            public esgCompositPolygon BottomCap = null;
            public esgArc3pt TopCapNoFill_cw = null;
            public esgArc3pt BottomCapNoFill_cw = null;

            public esgArc3pt TopCapNoFillUnChopped_cw = null;
            public esgArc3pt BottomCapNoFillUnChopped_cw = null;
            #endregion

            public WeldAndCapLines(DrawProperties drawProps, TopAndBottomLines topBottom)
            {
                DrawProps = drawProps;

                SubjectPiece piece = drawProps.Piece;

                var bevel = drawProps.Piece.WeldGeometry;
                var advbevel = drawProps.AdvancedWeldBevel;

                #region Top/Bottom Cap Lines (and Fully Closed Weldbevel)

                if (piece.ShowWeld)
                {


                    #region Weld Cap Lines

                    // Without an advanced bevel each cap is the straight segment between the inner
                    // points, top left to right and bottom right to left, matching the _cw chain
                    // order.
                    if (!drawProps.HasAdvancedWeld)
                    {
                        TopCapLine_cw = new esgLine(topBottom.topLeftInner, topBottom.topRightInner);
                        TopCapLine_cw.Reflective = true;
                        BottomCapLine_cw = new esgLine(topBottom.bottomRightInner, topBottom.bottomLeftInner);
                        BottomCapLine_cw.Reflective = true;
                    }

                    // With an advanced bevel the bevel supplies the cap lines. Their direction is
                    // forced to match, because CreateOuterPolygon chains them end to end with the
                    // surface lines.
                    if (drawProps.HasAdvancedWeld)
                    {
                        TopCapLine_cw = advbevel.BuildTopCapLine(piece);
                        TopCapLine_cw.LineColor = Color.DarkGray;

                        TopCapLine_cw.Name = "TopCapLine";
                        TopCapLine_cw = EnsureLineLeftToRight(TopCapLine_cw);

                        BottomCapLine_cw = advbevel.BuildBottomCapLine(piece, !drawProps.soundThroughBacker);
                        BottomCapLine_cw.LineColor = Color.DarkGray;

                        BottomCapLine_cw.Name = "BottomCapLine";
                        BottomCapLine_cw = EnsureLineRightToLeft(BottomCapLine_cw);
                    }

                    #endregion

                    #region Bevel/Merged Polygon

                    WeldPolygon = bevel.Clone() as esgCompositPolygon;
                    WeldPolygon._Tag = bevel.Tag;
                    WeldPolygon.FillStyle = bevel.FillStyle;
                    WeldPolygon.Name = "WeldBevel";
                    WeldPolygon.Snappable = false;
                    WeldPolygon.LineColor = Color.DarkGray;
                    WeldPolygon._Category = GeometryCategories.Property;

                    if (!DrawProps.UseTopCap && !DrawProps.UseBottomCap)
                        WeldPolygonWithCaps = WeldPolygon.Clone() as esgCompositPolygon;
                    // With an advanced bevel this polygon includes the caps that UseTopCap and
                    // UseBottomCap allow; without one it is the bevel's plain composite polygon.
                    WeldPolygonWithCaps = drawProps.HasAdvancedWeld ? advbevel.GetWeldPolygonWithCaps(piece, DrawProps.UseTopCap, DrawProps.UseBottomCap) : bevel.GetCompositePolygon();
                    WeldPolygonWithCaps._Tag = bevel.Tag;
                    WeldPolygonWithCaps.FillStyle = bevel.FillStyle;
                    WeldPolygonWithCaps.Name = "WeldBevel";
                    WeldPolygonWithCaps.Snappable = false;
                    WeldPolygonWithCaps.LineColor = Color.DarkGray;
                    WeldPolygonWithCaps._Category = GeometryCategories.Property;

                    #endregion

                    #region Cap Geometry Cop Lines

                    if (drawProps.HasAdvancedWeld)
                    {
                        if (advbevel.HasTopCap)
                        {
                            // Each cap yields a filled polygon, an unfilled arc that is chopped
                            // below, and a second unfilled arc from a separate build call that is
                            // kept out of ChopCapGeometries. CreateOuterPolygon uses that
                            // unchopped arc.
                            TopCap = advbevel.BuildTopCapGeometryAsCompositPolygon(piece, true);
                            TopCap.LineColor = Color.DarkGray;

                            TopCapNoFill_cw = EnsureArcLeftToRight(advbevel.BuildTopCapGeometry(piece, true));
                            TopCapNoFill_cw.FillStyle = null;

                            TopCapNoFillUnChopped_cw = EnsureArcLeftToRight(advbevel.BuildTopCapGeometry(piece, true));
                            TopCapNoFillUnChopped_cw.FillStyle = null;

                            TopCapNoFill_cw.Name = TopCap.Name = nameof(TopCap);
                            TopCapNoFillUnChopped_cw.Name = "TopCapUnchopped";
                        }
                        // The bottom cap shapes also require UseBottomCap, so none are built while
                        // a backer is used.
                        if (advbevel.HasBottomCap && drawProps.UseBottomCap)
                        {
                            BottomCap = advbevel.BuildBottomCapGeometryAsCompositPolygon(piece, true);
                            BottomCap.LineColor = Color.DarkGray;

                            BottomCapNoFill_cw = EnsureArcRightToLeft(advbevel.BuildBottomCapGeometry(piece, true));
                            BottomCapNoFill_cw.FillStyle = null;

                            BottomCapNoFillUnChopped_cw = EnsureArcRightToLeft(advbevel.BuildBottomCapGeometry(piece, true));
                            BottomCapNoFillUnChopped_cw.FillStyle = null;

                            BottomCapNoFill_cw.Name = BottomCap.Name = nameof(TopCap);
                            BottomCapNoFillUnChopped_cw.Name = "TopCapUnchopped";
                        }
                    }

                    #endregion


                } //end if showweld

                #endregion

                #region Cap Chopped from Boundary Lines

                // The trim bounds are every segment of the surface lines. The array may hold nulls
                // for caps that were not built, including all six entries when the weld is hidden.
                if (drawProps.HasAdvancedWeld)
                {
                    var bounds = new List<esgLine>();

                    foreach (var line in topBottom.TopBottomLines)
                    {
                        if (line is esgPolyline polyline)
                        {
                            bounds.AddRange(polyline.Lines());
                        }
                        else if (line is esgLine lline)
                        {
                            bounds.Add(lline);
                        }
                    }

                    esgAdvancedWeldBevel.ChopCapGeometries(new esgGraphic[] { TopCapLine_cw, TopCap, TopCapNoFill_cw, BottomCapLine_cw, BottomCap, BottomCapNoFill_cw }, bounds);
                }

                #endregion
            }
        }
        #endregion

        #region Properties

        #region ForegroundLayer
        public IEnumerable<esgGraphic> ForegroundLayer => foregroundLayer;
        #endregion

        #region BackgroundLayer
        public IEnumerable<esgGraphic> BackgroundLayer => backgroundLayer;
        #endregion

        #region DrawGraphics
        // Draw graphics to display to the real world user
        public IEnumerable<esgGraphic> DrawGraphics
        {
            // Chains surface lines, end lines, backer, clad lines, weld polygon, filled caps and
            // cap lines; Union also drops any graphic that appears twice. Each access rebuilds the
            // sequence from the current fields.
            get
            {
                return TopBottom.TopBottomLines.Union(EndLines).Union(BackerGeom)
                    .Union(Clad.DrawGraphics)
                    .Union(WeldGraphics).Union(CapsFilled).Union(CapLines);
            }
        }
        #endregion

        #endregion

        #region Fields

        #region Local
        /// <summary>
        /// backgroundLayer receives the outer polygon in the constructor and the HAZ polygon in
        /// DrawAux.
        /// </summary>
        public esgLayer backgroundLayer = new esgLayer("");
        public esgLayer foregroundLayer = new esgLayer("");
        #endregion

        #region from IPieceBuilder, in order that they are set
        /// <summary>
        /// Set by the constructor in the order listed; each builder reads the ones before it.
        /// </summary>
        public SubjectPiece Piece;
        public DrawProperties DrawProps;

        public TopAndBottomLines TopBottom;
        public BackerLines Backer;
        public CladLines Clad;
        public WeldAndCapLines WeldAndCap;

        public esgCompositPolyline TopPolylineWithCap;
        public esgCompositPolyline BottomPolylineWithCap;
        public esgCompositPolygon OuterPolygon;

        /// <summary>
        /// Boundaries of the base material, which PieceGeometry2D receives;
        /// CreateBasicPieceVelocityPolygon sets them.
        /// </summary>
        public esgCompositPolyline BasicPieceVelocityTop_cw,
            BasicPieceVelocityBottom_cw;

        public esgCompositPolygon BasicPieceVelocityPolygon_cw;

        /// <summary>
        /// Assigned inside BuildScenes and passed on into Scene.
        /// </summary>
        private RayTraceScene2D RayTraceScene2D { get; set; }
        private RayTraceScene3D RayTraceScene3D { get; set; }

        #endregion

        private SceneBuilder3D Builder { get; }
        public IEnumerable<esgGraphic> OverlayLayer { get; private set; }
        #endregion

        public PieceSceneGeometries Scene { get; }

        #region Methods

        #region EnsureLineLeftToRight()
        /// <summary>
        /// A line whose start and end X are equal fails the test and comes back reversed, so (5,
        /// 0)–(5, -10) becomes (5, -10)–(5, 0). The same holds for the sibling methods below.
        /// </summary>
        public static esgLine EnsureLineLeftToRight(esgLine l)
        {
            return l.Start.X < l.End.X ? l : l.Reversed();
        }
        #endregion

        #region EnsureLineRightToLeft()
        public static esgLine EnsureLineRightToLeft(esgLine l)
        {
            return l.Start.X > l.End.X ? l : l.Reversed();
        }
        #endregion

        #region EnsureArcLeftToRight()
        public static esgArc3pt EnsureArcLeftToRight(esgArc3pt a)
        {
            return a.Start.X < a.End.X ? a : a.Reversed();
        }
        #endregion

        #region EnsureArcRightToLeft()
        public static esgArc3pt EnsureArcRightToLeft(esgArc3pt a)
        {
            return a.Start.X > a.End.X ? a : a.Reversed();
        }
        #endregion

        #region EnsurePlLeftToRight() / EnsurePlRightToLeft()
        public static esgPolyline EnsurePlLeftToRight(esgPolyline a) => a.Start.X < a.LastPoint.X ? a : a.Reversed() as esgPolyline;
        public static esgPolyline EnsurePlRightToLeft(esgPolyline a) => a.Start.X > a.LastPoint.X ? a : a.Reversed() as esgPolyline;
        #endregion

        #region SweepRanges
        /// <summary>
        /// A single angle range centered on 90: Sweep 60 gives (60, 120), and 360 gives (-90, 270).
        /// </summary>
        public IEnumerable<Tuple<double, double>> SweepRanges => new[] { new Tuple<double, double>(90 - Piece.Sweep / 2, 90 + Piece.Sweep / 2) };
        #endregion

        #region MakeEnumerable()
        /// <summary>
        /// Skips null arguments lazily at each enumeration, so optional parts such as caps, backer
        /// or clad can be passed without checks.
        /// </summary>
        public static IEnumerable<esgGraphic> MakeEnumerable(params esgGraphic[] graphics)
        {
            foreach (var g in graphics)
                if (g != null)
                    yield return g;
        }
        #endregion

        #region CreateOuterPolygon()
        /// <summary>
        /// Chains the surface lines clockwise, with a top cap between the two top lines and, at the
        /// bottom, either the full backer under UseBacker or the bottom cap under UseBottomCap;
        /// these two never both apply. The allow flags pick the unchopped cap arc over the straight
        /// cap line when the arc exists. MakeEnumerable drops any absent part before the chain is
        /// built.
        /// </summary>
        public esgCompositPolygon CreateOuterPolygon(string name, bool allowTopCap, bool allowBottomCap, bool allowBacker)
        {
            // only the left/right outer lines, along with the backer, form the overall top and bottom lines

            var topCap = allowTopCap && WeldAndCap.TopCapNoFillUnChopped_cw != null ? WeldAndCap.TopCapNoFillUnChopped_cw?.GetCompositePolyline() : WeldAndCap.TopCapLine_cw?.GetCompositePolyline();
            var bottomCap = allowBottomCap && WeldAndCap.BottomCapNoFillUnChopped_cw != null ? WeldAndCap.BottomCapNoFillUnChopped_cw?.GetCompositePolyline() : WeldAndCap.BottomCapLine_cw?.GetCompositePolyline();

            var pl = CompositPolylineHelpers.BuildFromDirectedConsecutiveSegmentsWithChopping(MakeEnumerable(
                TopBottom.lineTopLeft_lr.GetCompositePolyline(), topCap,
                TopBottom.lineTopRight_lr.GetCompositePolyline(),
                TopBottom.lineBottomRight_rl.GetCompositePolyline(),
                DrawProps.UseBacker ? Backer.FullBackerPolylineCW : null, DrawProps.UseBottomCap ? bottomCap : null,
                TopBottom.lineBottomLeft_rl.GetCompositePolyline()
            ).Cast<esgCompositPolyline>());

            var comp = new esgCompositPolygon(pl.Points) { Name = name };
            comp.ClosePolygon();
            return comp;
        }
        #endregion

        #region CreateBasicPieceVelocityPolygon()
        /// <summary>
        /// Builds the base-material outline from the two top lines and, at the bottom, the raised
        /// clad top lines when clad is used, otherwise the bottom surface lines. Both chains follow
        /// the _cw order, so top points followed by bottom points close a loop. It reads Clad and
        /// TopBottom, so it must run after both exist.
        /// </summary>
        public void CreateBasicPieceVelocityPolygon()
        {
            BasicPieceVelocityTop_cw = CompositPolylineHelpers.BuildFromDirectedConsecutiveSegmentsWithChopping(
                MakeEnumerable(TopBottom.lineTopLeft_lr.GetCompositePolyline(),
                    TopBottom.lineTopRight_lr.GetCompositePolyline()).Cast<esgCompositPolyline>());

            if (DrawProps.UseClad)
            {
                // Right half first, because both clad top lines run right to left.
                BasicPieceVelocityBottom_cw = CompositPolylineHelpers.BuildFromDirectedConsecutiveSegmentsWithChopping(
                    MakeEnumerable(Clad.CladTopLineRight_rl.GetCompositePolyline(),
                        Clad.CladTopLineLeft_rl.GetCompositePolyline()).Cast<esgCompositPolyline>());
            }
            else
            {
                BasicPieceVelocityBottom_cw = CompositPolylineHelpers.BuildFromDirectedConsecutiveSegmentsWithChopping(
                    MakeEnumerable(TopBottom.lineBottomRight_rl.GetCompositePolyline(),
                        TopBottom.lineBottomLeft_rl.GetCompositePolyline()).Cast<esgCompositPolyline>());
            }


            BasicPieceVelocityPolygon_cw =
                esgCompositPolygon.MakeClosed(BasicPieceVelocityTop_cw.Points.Concat(BasicPieceVelocityBottom_cw.Points));
            BasicPieceVelocityPolygon_cw.ClosePolygon();
        }
        #endregion

        #region CladGeom
        public IEnumerable<esgGraphic> CladGeom => MakeEnumerable(Clad.CladTopLineLeft_rl, Clad.CladTopLineRight_rl, Clad.CladBottomLine, Clad.CladPolygon, Clad.CladPolygonLeft_cw, Clad.CladPolygonRight_cw);
        #endregion

        #region BackerGeom
        public IEnumerable<esgGraphic> BackerGeom => MakeEnumerable(Backer.ChoppedBackerPolylineCW, Backer.BackerTopLeftBlocker, Backer.BackerTopRightBlocker);
        #endregion

        #region EndLines
        public IEnumerable<esgGraphic> EndLines => MakeEnumerable(TopBottom.lineEndLeft, TopBottom.lineEndRight);
        #endregion

        #region WeldGraphics
        public IEnumerable<esgGraphic> WeldGraphics => MakeEnumerable(WeldAndCap.WeldPolygon);
        #endregion

        #region CapLines
        private IEnumerable<esgGraphic> CapLines => MakeEnumerable(WeldAndCap.TopCapLine_cw, WeldAndCap.BottomCapLine_cw);
        #endregion

        #region CapsFilled
        private IEnumerable<esgGraphic> CapsFilled => MakeEnumerable(WeldAndCap.TopCap, WeldAndCap.BottomCap);
        #endregion

        #region CapsNoFill
        private IEnumerable<esgGraphic> CapsNoFill => MakeEnumerable(WeldAndCap.TopCapNoFill_cw, WeldAndCap.BottomCapNoFill_cw);
        #endregion

        #region TopCapArcOrLine
        /// <summary>
        /// Prefers the chopped cap arc when ReflectCap is set and the arc exists, otherwise the cap
        /// line, which is null when the weld is hidden.
        /// </summary>
        public esgGraphic TopCapArcOrLine => (Piece.ReflectCap && WeldAndCap.TopCapNoFill_cw != null) ? WeldAndCap.TopCapNoFill_cw : WeldAndCap.TopCapLine_cw;
        #endregion

        #region ActiveReflectCaps
        /// <summary>
        /// Yields only the chopped cap arcs that exist while ReflectCap is set, and nothing
        /// otherwise.
        /// </summary>
        public IEnumerable<esgGraphic> ActiveReflectCaps => MakeEnumerable((Piece.ReflectCap && WeldAndCap.TopCapNoFill_cw != null) ? WeldAndCap.TopCapNoFill_cw : null, (Piece.ReflectCap && WeldAndCap.BottomCapNoFill_cw != null) ? WeldAndCap.BottomCapNoFill_cw : null);
        #endregion

        #region ApplyProperties()
        /// <summary>
        /// Sorts graphics into groups and applies the piece's attribute setters. Caps join the weld
        /// group for a dissimilar advanced weld and the solid group otherwise. Backer graphics are
        /// also in the solid list, so SetPieceAttributes runs on them before
        /// SetPieceAttributesBacker.
        /// </summary>
        private void ApplyProperties()
        {
            // OuterPolygon must already exist; the constructor creates it before calling this
            // method.
            var solidPieces = (TopBottom.TopBottomLines.Concat(BackerGeom).Concat(new esgGraphic[] { OuterPolygon, TopBottom.PiecePolygonNoCap })).ToList();

            var weldAttrs = WeldGraphics.ToList();
            var capAttrs = CapsFilled.Concat(CapsNoFill).Concat(CapLines);
            if (Piece.HasAdvancedWeld && Piece.AdvancedWeldBevel.DissimilarWeld)
                weldAttrs.AddRange(capAttrs);
            else
                solidPieces.AddRange(capAttrs);
            foreach (var graphic in solidPieces)
            {
                Piece.SetPieceAttributes(graphic);
            }

            foreach (var graphic in weldAttrs)
            {
                Piece.SetPieceAttributesWeld(graphic);
            }

            foreach (var graphic in CladGeom)
            {
                Piece.SetPieceAttributesClad(graphic);
            }

            foreach (var graphic in EndLines)
            {
                Piece.SetPieceAttributesAbsorb(graphic);
            }

            foreach (var graphic in BackerGeom)
            {
                Piece.SetPieceAttributesBacker(graphic);
            }

            // Runs after every setter, so Refractive = false holds at the end on the clad bottom
            // line, the active reflect caps and all solid pieces.
            foreach (var g in MakeEnumerable(Clad.CladBottomLine)
                                .Concat(ActiveReflectCaps)
                                .Concat(solidPieces))
            {
                g.Refractive = false;
            }
        }
        #endregion

        #region ctor()
        public PlateGeometry(SubjectPiece piece, bool allowSlopes = true, bool allowBacker = true)
        {
            // BuildScenes uses Builder later, so it is taken before anything else.
            Builder = piece.GetSceneBuilder(true);
            Piece = piece;

            var drawProps = DrawProps = new DrawProperties(piece, allowSlopes, allowBacker);

            // TopBottom comes first because Clad, Backer and WeldAndCap read its lines, and
            // CreateOuterPolygon below needs Backer and WeldAndCap.
            TopBottom = new TopAndBottomLines(drawProps);
            Clad = new CladLines(drawProps, TopBottom);
            Backer = new BackerLines(drawProps, TopBottom);
            WeldAndCap = new WeldAndCapLines(drawProps, TopBottom);

            // Both cap flags use the same three conditions as UseCapsForReflection. This
            // background copy is filled with the options color and given a transparent outline.
            OuterPolygon = CreateOuterPolygon(nameof(OuterPolygon), piece.ReflectCap && piece.ShowWeld && piece.HasAdvancedWeld, piece.ReflectCap && piece.ShowWeld && piece.HasAdvancedWeld, true);
            OuterPolygon.FillStyle = new SolidBrush(Controller.Options.PieceColorWithAlpha);
            OuterPolygon.LineStyle = new Pen(new SolidBrush(Color.Transparent));

            backgroundLayer.Add(OuterPolygon);

            ApplyProperties();

            // Draw auxilary dimensions like slopes, piece thickness and backing

            DrawAux(drawProps);

            // Sets RayTraceScene2D and RayTraceScene3D, which Scene reads below. It returns the
            // base-material solid, whose UnderlyingEsg goes into the 2D geometry.
            var path3D = BuildScenes(Builder);

            var pgs = new PieceGraphics(backgroundLayer.ToImmutableList(), DrawGraphics.ToImmutableList(), ForegroundLayer.ToImmutableList());
            // OverlayLayer was set by DrawAux above. With on Empty fills only the third slot,
            // passing null for the other two.
            var ved = PieceGraphics.Empty.With(null, null, OverlayLayer.ToImmutableList());

            // Must run before g1 is built, because g1 reads its three outputs.
            CreateBasicPieceVelocityPolygon();

            var g1 = new PieceGeometry2D(
                piece.Material,
                BasicPieceVelocityTop_cw.GetCompositePolyline2D(),
                BasicPieceVelocityBottom_cw.GetCompositePolyline2D(),
                BasicPieceVelocityPolygon_cw.GetCompositePolygon2D(),
                path3D.UnderlyingEsg);

            Scene = new PieceSceneGeometries(g1, pgs, ved, DrawGraphics.ToImmutableList(), RayTraceScene2D, RayTraceScene3D, Builder);
        }
        #endregion

        #region BuildScenes
        /// <summary>
        /// Fills parallel 2D and 3D object lists: base material, clad and weld with priorities
        /// -100, -50 and -20; then the reflecting or absorbing backer and cap graphics; then front
        /// and back faces that close the 3D extrusion.
        /// </summary>
        protected SceneSolidObject2D BuildScenes(SceneBuilder3D builder)
        {
            var path2d = new List<ISceneSolidObject2D>();
            var path3d = new List<IRayTraceable>();

            #region Build RayTrace2D and RayTrace 3D scenes

            // Caps enter the ray-trace outline only when UseCapsForReflection holds; otherwise the
            // straight cap lines close the top and bottom. A backer in use is included either way.
            var outerPolygon = this.DrawProps.UseCapsForReflection ?
                CreateOuterPolygon("OuterPolygonRaytrace", true, true, true) :
                CreateOuterPolygon("OuterPolygonRaytrace", false, false, true);
            Piece.SetPieceAttributes(outerPolygon);
            outerPolygon.RayTracePriority = -100;

            // the piece material, it's ok to do some funny stuff with it since it's the last one that gets tested
            var solidObject = SceneSolidObject2D.FromCompositPolygon(
                outerPolygon,
                null,
                TopBottom.lineEndLeft, TopBottom.lineEndRight
            );
            path2d.Add(solidObject);

            path3d.Add(CommonEsgWrapper.BuildFrom_CompositePolygonHack(builder, solidObject, null));

            if (DrawProps.UseClad)
            {
                if (Clad.CladPolygonLeft_cw != null && Clad.CladPolygonRight_cw != null)
                {
                    // two pieces -by throwing out the full clad polygon- that are guaranteed non-overlapping
                    Clad.CladPolygonLeft_cw.RayTracePriority = Clad.CladPolygonRight_cw.RayTracePriority = -50;
                    path2d.Add(SceneSolidObject2D.FromCompositPolygon(Clad.CladPolygonLeft_cw));
                    path2d.Add(SceneSolidObject2D.FromCompositPolygon(Clad.CladPolygonRight_cw));

                    path3d.Add(CommonEsgWrapper.BuildFrom(builder, Clad.CladPolygonLeft_cw));
                    path3d.Add(CommonEsgWrapper.BuildFrom(builder, Clad.CladPolygonRight_cw));
                }
                else
                {
                    // Falls back to the full clad band when the weld split produced fewer than two
                    // side polygons.
                    Clad.CladPolygon.RayTracePriority = -50;
                    path2d.Add(SceneSolidObject2D.FromPolygon(Clad.CladPolygon));
                    path3d.Add(CommonEsgWrapper.BuildFrom(builder, Clad.CladPolygon));
                }
            }

            if (Piece.ShowWeld)
            {
                // Both branches choose the same polygon and priority; only the second renames and
                // retags it WeldBevel.
                if (DrawProps.HasAdvancedWeld &&
                    DrawProps.AdvancedWeldBevel.DissimilarWeld)
                {
                    var dissimilarPolygon = DrawProps.UseCapsForReflection ? WeldAndCap.WeldPolygonWithCaps : WeldAndCap.WeldPolygon;
                    dissimilarPolygon.RayTracePriority = -20;
                    path2d.Add(SceneSolidObject2D.FromCompositPolygon(dissimilarPolygon));

                    var dissimliarWeldGraphics = CommonEsgWrapper.BuildFrom(builder, dissimilarPolygon);
                    path3d.Add(dissimliarWeldGraphics);
                }
                else
                {
                    // The weld and the cap line shouldn't overlap
                    var weldPolygon = DrawProps.UseCapsForReflection ? WeldAndCap.WeldPolygonWithCaps : WeldAndCap.WeldPolygon;

                    weldPolygon.Name = "WeldBevel";
                    weldPolygon.Tag = "WeldBevel";
                    weldPolygon.RayTracePriority = -20;
                    path2d.Add(SceneSolidObject2D.FromCompositPolygon(weldPolygon));
                    var weldPolygonGraphics = CommonEsgWrapper.BuildFrom(builder, weldPolygon);
                    path3d.Add(weldPolygonGraphics);
                }
            }

            // Only backer and active reflect-cap graphics carrying AbsorbRay, Reflective or
            // Refractive enter the scenes as surfaces, and the same list goes to both scenes.
            var allReflectiveAndAbsorbing = BackerGeom.Concat(ActiveReflectCaps).Where(g => g.AbsorbRay || g.Reflective || g.Refractive).ToList();

            RayTraceScene2D = new RayTraceScene2D(
                path2d.ToImmutableArray(), allReflectiveAndAbsorbing.ToImmutableArray());

            path3d.AddRange(builder.GetRayTraceObjects(allReflectiveAndAbsorbing));

            // The extents of every 2D scene graphic give a bounding rectangle. Its corners are
            // placed at the front with ToPoint3DXZ and copied at Piece.Length for the back, and
            // each set is meshed into a flat absorbing face.
            var layer = new esgLayer("");
            layer.AddRange(RayTraceScene2D.AllGraphics());
            var stuff = layer.RefreshExtents();


            var solidDimensions = new[] { stuff.TopLeft, stuff.TopRight, stuff.BottomRight, stuff.BottomLeft };
            var frontPanel = solidDimensions.Select(p => p.ToPoint3DXZ());
            var backPanel = solidDimensions.Select(p => p.ToPoint3DXZ(Piece.Length));

            var frontMesh = new Mesh();
            var backMesh = new Mesh();

            frontMesh.FromPlanarPolygon(frontPanel, true);
            backMesh.FromPlanarPolygon(backPanel, true);

            var solid1 = FastFlatMeshWrapperFace.CreateFromOrderedPoints(frontMesh, new esgGraphic { AbsorbRay = true, Name = "Front" }, frontPanel);
            var solid2 = FastFlatMeshWrapperFace.CreateFromOrderedPoints(backMesh, new esgGraphic { AbsorbRay = true, Name = "Back" }, backPanel);

            path3d.Add(solid1);
            path3d.Add(solid2);

            RayTraceScene3D = Piece.BuildBasicRayTraceScene3D(path3d);

            #endregion

            // This base-material solid is the first object added to both lists.
            return solidObject;
        }
        #endregion

        #region DrawAux()
        /// <summary>
        /// Adds the HAZ polygon to the background and collects the overlay: side-view dimensions,
        /// slope and thickness dimensions, and backer dimensions. The constructor calls it before
        /// reading OverlayLayer.
        /// </summary>
        private void DrawAux(DrawProperties drawProps)
        {
            var piece = drawProps.Piece;

            backgroundLayer.Add(piece.BuildHAZPolygon(true, true));

            var aux = new esgLayer("");
            aux.AddRange(piece.RenderSideViewDimensions());

            aux.AddRange(TopBottom.DrawAux(drawProps));
            aux.AddRange(Backer.DrawAux(drawProps));

            OverlayLayer = aux;
        }
        #endregion

        #endregion
    }
    #endregion
    #endregion
}
