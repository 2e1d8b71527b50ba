/*
 * Draws a calibration block's top view and side view into a render surface's current layer, as
 * outline, target shapes, name labels and dimension annotations. RenderTop lays out a stepped
 * outline from the block width, the overlap width and four section lengths. It sends each target
 * to AddNotch, AddFlatBottomHole or AddSideDrilledHole, which add top-view graphics and merge
 * names through AddLabel into a dictionary keyed by Y. AddTargetDimensions and
 * BuildTargetDimension then stack position dimensions. RenderSide walks SymmetricTargets, filters
 * them by category, collects dimensions in sorted dictionaries and gives them bar heights once the
 * layer extents are known. Both views are mirrored horizontally about the origin unless _zBlock is
 * set.
 */
using MiraRa;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.CalBlock
{
    public partial class ZonalCalBlock
    {
        /// <summary>
        /// Builds the whole top view in the surface's current layer, working in unrotated
        /// coordinates throughout. The rotation and flip come last so every earlier coordinate can
        /// assume the block runs along Y. `horizontal` forces the -90 degree rotation even when
        /// _horizontalTopView is false. `showColors` decides only whether the weld and HAZ
        /// rectangles get fills. The order is: WT strip, targets, brackets, outline, separators,
        /// weld and HAZ, centre lines, target dimensions, labels, overall dimensions. The outline
        /// is then sent to the back before any rotation or flip.
        /// </summary>
        public void RenderTop(MiraRa.RenderSurface surface, bool horizontal = false, bool showColors = true)
        {
            // Filled by stream in the target loop and handed to AddTargetDimensions. A target
            // whose Stream is neither Upstream nor Downstream is still drawn, but it gets no
            // position dimension.
            List<ZoneTarget> upstreamTargets = new List<ZoneTarget>();
            List<ZoneTarget> downstreamTargets = new List<ZoneTarget>();
            esgLayer layer = surface.Layers.CurrentLayer;

            // The upstream half spans from the left edge to +_overlapWidth, and the downstream
            // half spans from -_overlapWidth to the right edge. The two halves overlap in a centre
            // band 2 * _overlapWidth wide. Example: _width 100 and _overlapWidth 10 give upstream
            // -50..10 and downstream -10..50.
            double usOuterX = -_width / 2d;
            double usInnerX = _overlapWidth;
            double dsOuterX = _width / 2d;
            double dsInnerX = -_overlapWidth;

            // Default layout measures Y from the upstream end. Example: wings of 20 and centres of
            // 30 give startY 0, usWingEndY 20, dsWingStartY 80 and endY 100. Any PositionFrom
            // other than Center keeps this layout.
            double startY = 0d;
            double dsWingStartY = _usWingLength + _usCenterLength + _dsCenterLength;
            double usWingEndY = _usWingLength;
            double endY = _usWingLength + _usCenterLength + _dsCenterLength + _dsWingLength;

            // Center puts Y 0 between the two centre sections. Using the same example lengths,
            // startY becomes -50, usWingEndY -30, dsWingStartY 30 and endY 50. The section lengths
            // stay unchanged.
            if (_positionFrom == PositionFrom.Center)
            {
                startY = -(_usCenterLength + _usWingLength);
                dsWingStartY = _dsCenterLength;
                usWingEndY = -_usCenterLength;
                endY = _dsWingLength + _dsCenterLength;
            }

            esgDimension dim;
            // Keyed by exact label Y. AddLabel appends the names of targets at the same Y to one
            // text, so each Y gets a single label.
            Dictionary<double, esgText> positionLabels = new Dictionary<double, esgText>();

            // Draws one strip of _wtStrip.Length at each end: an upstream-half rectangle starting
            // at startY and a downstream-half rectangle ending at endY. Each strip gets a centred
            // caption. The fill is added only when _showReportColors is set.
            if (_wtStrip != null)
            {
                esgRectangle stripRect = new esgRectangle(usOuterX, startY, usInnerX, startY + _wtStrip.Length);
                if (_showReportColors)
                    stripRect.FillStyle = new SolidBrush(Color.WhiteSmoke);
                layer.Add(stripRect);

                esgText stripText = new esgText(new esgPoint((usOuterX + usInnerX) / 2d, startY + _wtStrip.Length / 2d, PointTypes.Normal), "WT Strip", Color.Black, TextAlignmentEnum.MiddleCenter, 0d, 1f);
                stripText.Scale = 3f;
                layer.Add(stripText);

                stripRect = new esgRectangle(dsInnerX, endY - _wtStrip.Length, dsOuterX, endY);
                if (_showReportColors)
                    stripRect.FillStyle = new SolidBrush(Color.WhiteSmoke);
                layer.Add(stripRect);

                stripText = new esgText(new esgPoint((dsOuterX + dsInnerX) / 2d, endY - _wtStrip.Length / 2d, PointTypes.Normal), "WT Strip", Color.Black, TextAlignmentEnum.MiddleCenter, 0d, 1f);
                stripText.Scale = 3f;
                layer.Add(stripText);
            }

            // Each target is drawn according to the runtime type of its SideTarget, but the
            // graphic that gets added is its TopTarget. A SideTarget of any other type adds
            // nothing to the top view, though the target can still receive a dimension through the
            // stream lists.
            foreach (ZoneTarget target in AllTargets)
            {
                if (target.Stream == CalBlockSides.Upstream)
                    upstreamTargets.Add(target);
                else if (target.Stream == CalBlockSides.Downstream)
                    downstreamTargets.Add(target);

                if (target.SideTarget is esgTargetNotch)
                    AddNotch(layer, target, ref positionLabels);
                else if (target.SideTarget is esgTargetFlatHole)
                    AddFlatBottomHole(layer, target, ref positionLabels);
                else if (target.SideTarget is esgTargetSideHole)
                    AddSideDrilledHole(layer, target, ref positionLabels);
            }

            // Four bracket rectangles, each BracketLength deep. The two outer ones extend past
            // startY and past endY. The two inner ones sit against the step edges at dsWingStartY
            // and usWingEndY. Each rectangle gets two holes and five dimensions.
            if (BracketEnabled)
            {
                // Each call returns a fresh dimension with the bracket scale, so the five
                // dimensions per bracket are separate objects.
                Func<esgDimension> newBracketDimension = () => new esgDimension { TextScale = 2f, LineScale = 2f };

                esgRectangle usInnerRect = new esgRectangle(usOuterX, dsWingStartY, dsInnerX, dsWingStartY + BracketLength);
                esgRectangle usOuterRect = new esgRectangle(usOuterX, startY, usInnerX, startY - BracketLength);
                esgRectangle dsOuterRect = new esgRectangle(dsOuterX, endY, dsInnerX, endY + BracketLength);
                esgRectangle dsInnerRect = new esgRectangle(dsOuterX, usWingEndY, usInnerX, usWingEndY - BracketLength);
                double holeRadius = BracketHoleDiameter / 2d;

                // Up picks the rectangle edge that hole Y offsets are measured from (Top when
                // true, otherwise Bottom). Right picks the side that the inner hole's X offset is
                // measured from, and the outer hole is measured from the opposite side. Outside
                // mirrors the dimension bars. Both inner brackets share the BracketWInner offsets,
                // and both outer brackets share the BracketWOuter offsets.
                var usInnerBracket = new { Rect = usInnerRect, Outside = false, Up = true, Right = false, innerX = BracketWInnerInnerX, innerY = BracketWInnerInnerY, outerX = BracketWInnerOuterX, outerY = BracketWInnerOuterY };
                var usOuterBracket = new { Rect = usOuterRect, Outside = true, Up = false, Right = false, innerX = BracketWOuterInnerX, innerY = BracketWOuterInnerY, outerX = BracketWOuterOuterX, outerY = BracketWOuterOuterY };
                var dsInnerBracket = new { Rect = dsInnerRect, Outside = false, Up = false, Right = true, innerX = BracketWInnerInnerX, innerY = BracketWInnerInnerY, outerX = BracketWInnerOuterX, outerY = BracketWInnerOuterY };
                var dsOuterBracket = new { Rect = dsOuterRect, Outside = true, Up = true, Right = true, innerX = BracketWOuterInnerX, innerY = BracketWOuterInnerY, outerX = BracketWOuterOuterX, outerY = BracketWOuterOuterY };

                foreach (var bracket in new[] { usInnerBracket, usOuterBracket, dsInnerBracket, dsOuterBracket })
                {
                    esgRectangle rect = bracket.Rect;
                    // Example for an Up bracket with Top 100 and innerY 5: innerHoleY is 95. For a
                    // bracket that is not Up, with Bottom 40, it would be 45.
                    double innerHoleY = bracket.Up ? rect.Top - bracket.innerY : rect.Bottom + bracket.innerY;
                    double outerHoleY = bracket.Up ? rect.Top - bracket.outerY : rect.Bottom + bracket.outerY;
                    // Example for a Right bracket with Left 10, Right 50, innerX 5 and outerX 8:
                    // innerHoleX is 15 and outerHoleX is 42. So the holes are measured from
                    // opposite sides.
                    double innerHoleX = bracket.Right ? rect.Left + bracket.innerX : rect.Right - bracket.innerX;
                    double outerHoleX = !bracket.Right ? rect.Left + bracket.outerX : rect.Right - bracket.outerX;

                    esgCircle innerHole = new esgCircle(new esgPoint(innerHoleX, innerHoleY, PointTypes.Normal), holeRadius);
                    esgCircle outerHole = new esgCircle(new esgPoint(outerHoleX, outerHoleY, PointTypes.Normal), holeRadius);

                    // Each Insert at index 0 goes ahead of everything already in the layer. After
                    // these three calls the order is outer hole, inner hole, rectangle, all placed
                    // before graphics added later with Add.
                    surface.Layers.CurrentLayer.Insert(0, rect);
                    surface.Layers.CurrentLayer.Insert(0, innerHole);
                    surface.Layers.CurrentLayer.Insert(0, outerHole);

                    // edgeY is the reference edge that the hole offsets were measured from. farY,
                    // nearX and farX give the opposite edge and the two sides. `side` is -1 for
                    // outside brackets, which flips every bar height below so the dimensions stay
                    // clear of the block.
                    double edgeY = bracket.Up ? rect.Top : rect.Bottom;
                    double farY = bracket.Up ? rect.Bottom : rect.Top;
                    double nearX = bracket.Right ? rect.Left : rect.Right;
                    double farX = bracket.Right ? rect.Right : rect.Left;
                    int side = bracket.Outside ? -1 : 1;

                    // Full bracket depth from the far edge to the reference edge, with the widest
                    // bar at 22.
                    dim = newBracketDimension();
                    dim.Start = new esgPoint(farX, farY, PointTypes.Normal);
                    dim.End = new esgPoint(farX, edgeY, PointTypes.Normal);
                    dim.BarHeight = 22 * side;
                    layer.Add(dim);

                    // Depth of the outer hole from the reference edge, drawn on the far side.
                    dim = newBracketDimension();
                    dim.Start = new esgPoint(farX, outerHoleY, PointTypes.Normal);
                    dim.End = new esgPoint(farX, edgeY, PointTypes.Normal);
                    dim.BarHeight = 11 * side;
                    layer.Add(dim);

                    // Depth of the inner hole from the reference edge, drawn on the near side with
                    // the bar mirrored (-11).
                    dim = newBracketDimension();
                    dim.Start = new esgPoint(nearX, innerHoleY, PointTypes.Normal);
                    dim.End = new esgPoint(nearX, edgeY, PointTypes.Normal);
                    dim.BarHeight = -11 * side;
                    layer.Add(dim);

                    // Along the reference edge: far side to the outer hole. The next dimension
                    // gives the inner hole to the near side, so both hole X offsets are shown.
                    dim = newBracketDimension();
                    dim.Start = new esgPoint(farX, edgeY, PointTypes.Normal);
                    dim.End = new esgPoint(outerHoleX, edgeY, PointTypes.Normal);
                    dim.BarHeight = 11 * side;
                    layer.Add(dim);

                    dim = newBracketDimension();
                    dim.Start = new esgPoint(innerHoleX, edgeY, PointTypes.Normal);
                    dim.End = new esgPoint(nearX, edgeY, PointTypes.Normal);
                    dim.BarHeight = 11 * side;
                    layer.Add(dim);
                }
            }

            // Traces the stepped block clockwise from the upstream start. The left side runs the
            // full length down to dsWingStartY and then narrows to the downstream half. The right
            // side returns from endY to usWingEndY and narrows to the upstream half. So each wing
            // covers only its own stream's half, and the centre sections cover the full width.
            esgPolyline outline = new esgPolyline();
            outline.AddPoint(usOuterX, startY);
            outline.AddPoint(usOuterX, dsWingStartY);
            outline.AddPoint(dsInnerX, dsWingStartY);
            outline.AddPoint(dsInnerX, endY);
            outline.AddPoint(dsOuterX, endY);
            outline.AddPoint(dsOuterX, usWingEndY);
            outline.AddPoint(usInnerX, usWingEndY);
            outline.AddPoint(usInnerX, startY);
            outline.ClosePolygon();
            // Inserted at the front here, and moved to the back again after all later additions.
            surface.Layers.CurrentLayer.Insert(0, outline);

            // Optional lines that mark where each wing meets the centre sections.
            if (_separateWings)
            {
                surface.Layers.CurrentLayer.Add(new esgLine(usOuterX, usWingEndY, usInnerX, usWingEndY));
                surface.Layers.CurrentLayer.Add(new esgLine(dsInnerX, dsWingStartY, dsOuterX, dsWingStartY));
            }

            if (_separateStreams)
            {
                // Splits the two streams at CenterPosition across the full block width.
                surface.Layers.CurrentLayer.Add(new esgLine(usOuterX, CenterPosition, dsOuterX, CenterPosition));
            }

            if (ShowWeld)
            {
                // The weld band uses the X span of the subject piece's weld top points and covers
                // the whole block length.
                esgRectangle weldRect = new esgRectangle(Controller.Document.SubjectPiece.WeldGeometry.TopLeftPoint.X, endY, Controller.Document.SubjectPiece.WeldGeometry.TopRightPoint.X, startY);
                if (showColors)
                    weldRect.FillStyle = Controller.Document.SubjectPiece.WeldGeometry.FillStyle;
                layer.Add(weldRect);
            }

            if (ShowHAZ)
            {
                // The HAZ band is the weld band widened by HAZWidth on each side. With colours it
                // takes the weld fill and a pen with zero alpha, so no outline is visible. Without
                // colours it gets only a light grey outline.
                esgRectangle hazRect = new esgRectangle(Controller.Document.SubjectPiece.WeldGeometry.TopLeftPoint.X - Controller.Document.SubjectPiece.HAZWidth, endY, Controller.Document.SubjectPiece.WeldGeometry.TopRightPoint.X + Controller.Document.SubjectPiece.HAZWidth, startY);
                if (showColors)
                {
                    hazRect.FillStyle = Controller.Document.SubjectPiece.WeldGeometry.FillStyle;
                    hazRect.LineStyle = new Pen(Color.FromArgb(0, 0, 0, 0));
                }
                else
                {
                    hazRect.LineColor = Color.LightGray;
                }
                layer.Add(hazRect);
            }

            // Both centre lines overshoot the block by 5 units at each end.
            esgLine verticalCenterLine = new esgLine(0d, startY - 5d, 0d, endY + 5d);
            verticalCenterLine.LineDashStyle = DashStyle.DashDotDot;
            layer.Add(verticalCenterLine);

            esgLine horizontalCenterLine = new esgLine(usOuterX - 5d, CenterPosition, dsOuterX + 5d, CenterPosition);
            horizontalCenterLine.LineDashStyle = DashStyle.DashDotDot;
            layer.Add(horizontalCenterLine);

            // Runs after the outline and shapes exist. AddStackedDimension sends each dimension to
            // the back, behind what has been added so far.
            AddTargetDimensions(upstreamTargets, downstreamTargets, layer);

            // Labels are added only now, after every target has had the chance to merge its name
            // into a shared Y.
            foreach (esgText label in positionLabels.Values)
                layer.Add(label);

            // The stream captions start 10 units inside each end. When a WT strip exists they are
            // pushed past it as well.
            double upstreamLabelY = startY + 10d;
            double downstreamLabelY = endY - 10d;

            if (_wtStrip != null)
            {
                // The upstream strip length is always dimensioned when a strip exists. The
                // downstream one is dimensioned only when ShowDSODPositionDims is set.
                dim = new esgDimension(_overlapWidth + 5d, startY, _overlapWidth + 5d, startY + _wtStrip.Length, 0.8f, "");
                dim.BarHeight = -5d;
                dim.TextScale = 2f;
                dim.LineScale = 2f;
                layer.Add(dim);

                if (ShowDSODPositionDims)
                {
                    dim = new esgDimension(-_overlapWidth - 5d, endY, -_overlapWidth - 5d, endY - _wtStrip.Length, 0.8f, "");
                    dim.BarHeight = -5d;
                    dim.TextScale = 2f;
                    dim.LineScale = 2f;
                    layer.Add(dim);
                }

                downstreamLabelY -= _wtStrip.Length;
                upstreamLabelY += _wtStrip.Length;
            }

            esgText upstreamText = new esgText(new esgPoint(usOuterX + 10d, upstreamLabelY, PointTypes.Normal), _upstreamLabel, TextAlignmentEnum.MiddleLeft, 0d, 1f);
            upstreamText.Angle = 90d;
            upstreamText.Scale = 4f;
            layer.Add(upstreamText);

            esgText downstreamText = new esgText(new esgPoint(dsOuterX - 10d, downstreamLabelY, PointTypes.Normal), _downstreamLabel, TextAlignmentEnum.MiddleRight, 0d, 1f);
            downstreamText.Angle = 90d;
            downstreamText.Scale = 4f;
            layer.Add(downstreamText);

            // Measures how far the content already drawn reaches left of -Width / 2, so the
            // overall length dimensions can be pushed past it. Example: Width 100 with
            // Extents.Left -70 gives leftExtent 70 and extraOffset 20, so the bars become 42 and
            // 35.
            double extraOffset = 0d;
            layer.RefreshExtents();
            double leftExtent = -layer.Extents.Left;
            if (leftExtent > Width / 2d)
                extraOffset = leftExtent - Width / 2d;

            // Overall length at bar 22, then four section segments at bar 15: start to upstream
            // wing end, wing end to centre, centre to downstream wing start, and downstream wing
            // start to end.
            dim = new esgDimension(usOuterX - 2d, startY, usOuterX - 2d, endY, 0.8f, "");
            dim.BarHeight = 22d + extraOffset;
            dim.TextScale = 2f;
            dim.LineScale = 2f;
            layer.Add(dim);

            dim = new esgDimension(usOuterX - 2d, startY, usOuterX - 2d, usWingEndY, 0.8f, "");
            dim.BarHeight = 15d + extraOffset;
            dim.TextScale = 2f;
            dim.LineScale = 2f;
            layer.Add(dim);

            dim = new esgDimension(usOuterX - 2d, usWingEndY, usOuterX - 2d, CenterPosition, 0.8f, "");
            dim.BarHeight = 15d + extraOffset;
            dim.TextScale = 2f;
            dim.LineScale = 2f;
            layer.Add(dim);

            dim = new esgDimension(usOuterX - 2d, CenterPosition, usOuterX - 2d, dsWingStartY, 0.8f, "");
            dim.BarHeight = 15d + extraOffset;
            dim.TextScale = 2f;
            dim.LineScale = 2f;
            layer.Add(dim);

            dim = new esgDimension(usOuterX - 2d, dsWingStartY, usOuterX - 2d, endY, 0.8f, "");
            dim.BarHeight = 15d + extraOffset;
            dim.TextScale = 2f;
            dim.LineScale = 2f;
            layer.Add(dim);

            // Below the downstream end: full width at bar 12, then the upstream half width and the
            // overlap band to the centreline, both at bar 5.
            dim = new esgDimension(usOuterX, endY + 2d, dsOuterX, endY + 2d, 0.8f, "");
            dim.BarHeight = 12d;
            dim.TextScale = 2f;
            dim.LineScale = 2f;
            layer.Add(dim);

            dim = new esgDimension(usOuterX, endY + 2d, dsInnerX, endY + 2d, 0.8f, "");
            dim.BarHeight = 5d;
            dim.TextScale = 2f;
            dim.LineScale = 2f;
            layer.Add(dim);

            dim = new esgDimension(dsInnerX, endY + 2d, 0d, endY + 2d, 0.8f, "");
            dim.BarHeight = 5d;
            dim.TextScale = 2f;
            dim.LineScale = 2f;
            layer.Add(dim);

            // The outline is marked selected only around MoveSelectionToBack, so that call moves
            // it behind everything added after its insertion. The flag is then cleared.
            outline.Selected = true;
            layer.MoveSelectionToBack();
            outline.Selected = false;

            // The rotation is applied before the horizontal flip, and both use the origin, so the
            // outline's placement depends on this order.
            if (_horizontalTopView || horizontal)
                layer.Rotate(new esgPoint(0d, 0d, PointTypes.Normal), -90d);
            if (!_zBlock)
                layer.FlipH(new esgPoint(0d, 0d, PointTypes.Normal));
        }

        /// <summary>
        /// Builds the side view. The include flags drop a target category entirely, with neither
        /// shape nor dimensions. Each category's Visible property controls its shape and its
        /// DimsVisible property controls its dimensions. The four bool parameters choose which
        /// dimension kinds are collected. Dimensions are gathered during the target loop and placed
        /// only after RenderEdges and an extents refresh.
        /// </summary>
        public void RenderSide(RenderSurface surface, bool clToStartDims, bool surfaceToStartDims, bool angleDims, bool widthDims, bool includeNotches = true, bool includeFills = true, bool includeVolumetrics = true, bool includeTOFD = true, bool includeTransverse = true, bool includeMisc = true, bool includeSlot = true)
        {
            esgLayer layer = surface.CurrentLayer;
            // Each sorted dictionary is keyed by a coordinate, so iteration runs in ascending key
            // order. A later target with the same key replaces an earlier dimension.
            List<esgDimension> dims = new List<esgDimension>();
            SortedDictionary<double, esgDimension> ctopDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> ctoeDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> etosDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> stoeDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> etocDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> stocDims = new SortedDictionary<double, esgDimension>();

            // The category checks run in sequence, and a `continue` in any of them ends all
            // processing of that target. A target that passes them all reaches the shape-specific
            // dimension code.
            foreach (ZoneTarget _target in SymmetricTargets)
            {
                #region Add Targets to Block

                esgGraphic target = null;
                if (ZoneTargetBuilder.IsTargetNotchHPCLCP(_target.Type))
                {
                    if (!includeNotches)
                        continue;
                    if (NotchesVisible) 
                        layer.Add(_target.SideTarget);
                    if (!NotchesDimsVisible)
                        continue;
                }

                if (ZoneTargetBuilder.IsTargetStrictlyFill(_target.Type))
                {
                    if (!includeFills)
                        continue;
                    if (FillsVisible)
                        layer.Add(_target.SideTarget);
                    if (!FillsDimsVisible)
                        continue;
                }

                if (ZoneTargetBuilder.IsTargetVolumetric(_target.Type))
                {
                    if (!includeVolumetrics)
                        continue;
                    if (VolumetricsVisible)
                        layer.Add(_target.SideTarget);
                    if (!VolumetricsDimsVisible)
                        continue;
                }

                if (ZoneTargetBuilder.IsTargetTOFD(_target.Type))
                {
                    if (!includeTOFD)
                        continue;
                    if (TOFDVisible)
                        layer.Add(_target.SideTarget);
                    if (!TOFDDimsVisible)
                        continue;
                }
                
                if (ZoneTargetBuilder.IsTargetTransverse(_target.Type))
                {
                    if (!includeTransverse)
                        continue;
                    if (TransverseVisible)
                        layer.Add(_target.SideTarget);
                    if (!TransverseDimsVisible)
                        continue;
                }
                
                // A Misc target adds its shape when MiscVisible is set and stops unless
                // MiscDimsVisible is set. WT strips then get only a surface dimension at
                // -OverlapWidth from their Y to 0, filed under etosDims. Other misc types fall
                // through to the shape dimensions.
                if (ZoneTargetBuilder.IsTargetMisc(_target.Type))
                {
                    if (!includeMisc)
                        continue;
                    if (MiscVisible)
                        layer.Add(_target.SideTarget);

                    if (MiscDimsVisible)
                    {
                        if (_target.Type == CalBlockTargetTypes.WTStrip)
                        {
                            if (surfaceToStartDims)
                            {
                                esgDimension stoe = new esgDimension();
                                stoe.Start = new esgPoint(-OverlapWidth, _target.Y, PointTypes.Global);
                                stoe.End = new esgPoint(-OverlapWidth, 0, PointTypes.Global);
                                etosDims[_target.Y] = stoe;
                            }

                            continue;
                        }
                    }         
                    else
                        continue;
                }

                if (ZoneTargetBuilder.IsTargetSlot(_target.Type))
                {
                    if (!includeSlot)
                        continue;
                    if (SlotVisible)
                        layer.Add(_target.SideTarget);
                    if (!SlotDimsVisible)
                        continue;
                }

                // Only notch, flat-hole and side-hole graphics produce dimensions below. Any other
                // SideTarget type ends here.
                target = _target.SideTarget;

                if (target is esgTargetNotch)
                {
                    esgTargetNotch notch = (esgTargetNotch)target;

                    double startX = notch.Start.X;
                    double startY = notch.Start.Y;
                    double endX = notch.End.X;
                    double endY = notch.End.Y;

                    #region Create Location and Angle Dimensions

                    // ID targets file their centreline dimension in ctoeDims and their surface
                    // dimension, measured to -_thickness, in stoeDims. Other notches use ctopDims
                    // and etosDims, and their surface dimensions run to Y 0. The sign of endX only
                    // decides whether Start is the centreline point or the target point. Both
                    // branches build the same surface dimension.
                    if (ZoneTargetBuilder.IsTargetID(_target.Type, _target.Angle))
                    {
                        if (endX > 0)
                        {
                            if (clToStartDims)
                            {
                                esgDimension ctod = new esgDimension();
                                ctod.Start = new esgPoint(0, startY, PointTypes.Global);
                                ctod.End = new esgPoint(startX, startY, PointTypes.Global);
                                ctoeDims[startX] = ctod;
                            }

                            if (surfaceToStartDims)
                            {
                                esgDimension stoc = new esgDimension();
                                stoc.Start = new esgPoint(startX, startY, PointTypes.Global);
                                stoc.End = new esgPoint(startX, -_thickness, PointTypes.Global);
                                stoeDims[startY] = stoc;
                            }
                        }
                        else
                        {
                            if (clToStartDims)
                            {
                                esgDimension ctod = new esgDimension();
                                ctod.Start = new esgPoint(startX, startY, PointTypes.Global);
                                ctod.End = new esgPoint(0, startY, PointTypes.Global);
                                ctoeDims[startX] = ctod;
                            }

                            if (surfaceToStartDims)
                            {
                                esgDimension stoc = new esgDimension();
                                stoc.Start = new esgPoint(startX, startY, PointTypes.Global);
                                stoc.End = new esgPoint(startX, -_thickness, PointTypes.Global);
                                stoeDims[startY] = stoc;
                            }
                        }
                        // An angle arc is drawn only when the target angle is not a multiple of
                        // 90. The arc runs at radius 2 from straight up (90 degrees) to
                        // notch.Angle + 180.
                        if (angleDims)
                        {
                            if ((_target.Angle % 90) != 0)
                            {
                                esgAngle angleDim = new esgAngle();
                                angleDim.Center = new esgPoint(startX, startY, PointTypes.Global);
                                angleDim.Start = angleDim.Center.Project(2, 90, PointTypes.Global);
                                angleDim.End = angleDim.Center.Project(2, notch.Angle + 180, PointTypes.Global);
                                angleDim.TextScale = 0.25f;
                                angleDim.LineScale = 0.25f;
                                layer.Add(angleDim);
                            }

                            // For a notch angle, the ID arc runs from 180 - Angle to 180 -
                            // NotchAngle - Angle. Example: Angle 30 and NotchAngle 60 give an arc
                            // from 150 to 90 degrees.
                            if (_target.NotchAngle > 0)
                            {
                                esgAngle notchAngleDim = new esgAngle();
                                notchAngleDim.Center = new esgPoint(startX, startY, PointTypes.Global);
                                notchAngleDim.Start = notchAngleDim.Center.Project(2, 180 - _target.Angle, PointTypes.Global);
                                notchAngleDim.End = notchAngleDim.Center.Project(2, 180 - _target.NotchAngle - _target.Angle, PointTypes.Global);
                                notchAngleDim.TextScale = 0.25f;
                                notchAngleDim.LineScale = 0.25f;
                                layer.Add(notchAngleDim);
                            }
                        }
                    }
                    else
                    {
                        if (endX > 0)
                        {
                            if (clToStartDims)
                            {
                                esgDimension ctod = new esgDimension();
                                ctod.Start = new esgPoint(0, startY, PointTypes.Global);
                                ctod.End = new esgPoint(startX, startY, PointTypes.Global);
                                ctopDims[startX] = ctod;
                            }

                            if (surfaceToStartDims)
                            {
                                esgDimension etos = new esgDimension();
                                etos.Start = new esgPoint(startX, startY, PointTypes.Global);
                                etos.End = new esgPoint(startX, 0, PointTypes.Global);
                                etosDims[startY] = etos;
                            }
                        }
                        else
                        {
                            if (clToStartDims)
                            {
                                esgDimension ctod = new esgDimension();
                                ctod.Start = new esgPoint(startX, startY, PointTypes.Global);
                                ctod.End = new esgPoint(0, startY, PointTypes.Global);
                                ctopDims[startX] = ctod;
                            }

                            if (surfaceToStartDims)
                            {
                                esgDimension stoe = new esgDimension();
                                stoe.Start = new esgPoint(startX, startY, PointTypes.Global);
                                stoe.End = new esgPoint(startX, 0, PointTypes.Global);
                                etosDims[startY] = stoe;
                            }
                        }

                        // Outside targets measure their angle from straight down (270 degrees)
                        // instead of up.
                        if (angleDims)
                        {
                            if ((_target.Angle % 90) != 0)
                            {
                                esgAngle angleDim = new esgAngle();
                                angleDim.Center = new esgPoint(startX, startY, PointTypes.Global);
                                angleDim.Start = angleDim.Center.Project(2, 270, PointTypes.Global);
                                angleDim.End = angleDim.Center.Project(2, notch.Angle + 180, PointTypes.Global);
                                angleDim.TextScale = 0.25f;
                                angleDim.LineScale = 0.25f;
                                layer.Add(angleDim);
                            }

                            // Example: Angle 30 and NotchAngle 60 give an OD arc from -30 to 30
                            // degrees.
                            if (_target.NotchAngle > 0)
                            {
                                esgAngle notchAngleDim = new esgAngle();
                                notchAngleDim.Center = new esgPoint(startX, startY, PointTypes.Global);
                                notchAngleDim.Start = notchAngleDim.Center.Project(2, -_target.Angle, PointTypes.Global);
                                notchAngleDim.End = notchAngleDim.Center.Project(2, _target.NotchAngle - _target.Angle, PointTypes.Global);
                                notchAngleDim.TextScale = 0.25f;
                                notchAngleDim.LineScale = 0.25f;
                                layer.Add(notchAngleDim);
                            }
                        }
                    }

                    #endregion

                    #region Create Width Dimension

                    // The width dimension starts 0.5 past the end of the shorter side line, along
                    // the notch angle. It runs _target.Width perpendicular to that angle, turning
                    // +90 from side 2 and -90 from side 1. The bar is offset by the side-length
                    // difference plus 2 so it clears the longer side. Example: sides 10 and 7
                    // start from side 2 with BarHeight -5.
                    if (widthDims)
                    {    
                        esgDimension wd = new esgDimension();
                        esgLine s1l = notch.Side1Line;
                        esgLine s2l = notch.Side2Line;

                        if (s1l.Length > s2l.Length)
                        {
                            wd = new esgDimension(s2l.End.Project(0.5, notch.Angle, PointTypes.Global), s2l.End.Project(0.5, notch.Angle, PointTypes.Global).Project(_target.Width, notch.Angle + 90, PointTypes.Global), 0, 0.8f, "");
                            wd.BarHeight = -(Math.Abs(s1l.Length - s2l.Length) + 2);
                        }
                        else
                        {
                            wd = new esgDimension(s1l.End.Project(0.5, notch.Angle, PointTypes.Global), s1l.End.Project(0.5, notch.Angle, PointTypes.Global).Project(_target.Width, notch.Angle - 90, PointTypes.Global), 0, 0.8f, "");
                            wd.BarHeight = Math.Abs(s1l.Length - s2l.Length) + 2;
                        }

                        wd.TextPosition = esgDimension.TextPositions.Right;
                        wd.TextScale = 0.25f;
                        wd.LineScale = 0.25f;
                        layer.Add(wd);
                    }
                    #endregion
                }
                // Flat holes always go to ctopDims and etosDims, measured to Y 0, whatever their
                // ID status. The branch uses the sign of startX rather than endX. Only the angle
                // reference (90 or 270 degrees) depends on IsTargetID.
                if (target is esgTargetFlatHole)
                {
                    esgTargetFlatHole flatHole = (esgTargetFlatHole)target;

                    double startX = flatHole.Start.X;
                    double startY = flatHole.Start.Y;
                    double endX = flatHole.End.X;
                    double endY = flatHole.End.Y;

                    if (startX > 0)
                    {
                        if(clToStartDims)
                        {
                            esgDimension ctod = new esgDimension();
                            ctod.Start = new esgPoint(0, startY, PointTypes.Global);
                            ctod.End = new esgPoint(startX, startY, PointTypes.Global);
                            ctopDims[startX] = ctod;
                        }
                        if(surfaceToStartDims)
                        {
                            esgDimension stoc = new esgDimension();
                            stoc.Start = new esgPoint(startX, startY, PointTypes.Global);
                            stoc.End = new esgPoint(startX, 0, PointTypes.Global);
                            etosDims[startY] = stoc;
                        }
                        
                    }
                    else
                    {
                        if (clToStartDims)
                        {
                            esgDimension ctod = new esgDimension();
                            ctod.Start = new esgPoint(startX, startY, PointTypes.Global);
                            ctod.End = new esgPoint(0, startY, PointTypes.Global);
                            ctopDims[startX] = ctod;
                        }

                        if(surfaceToStartDims)
                        {
                            esgDimension stoc = new esgDimension();
                            stoc.Start = new esgPoint(startX, startY, PointTypes.Global);
                            stoc.End = new esgPoint(startX, 0, PointTypes.Global);
                            etosDims[startY] = stoc;
                        }
                    }

                    if (ZoneTargetBuilder.IsTargetID(_target.Type, _target.Angle))
                    {
                        if(angleDims)
                        {
                            if ((_target.Angle % 90) != 0)
                            {
                                esgAngle angleDim = new esgAngle();
                                angleDim.Center = new esgPoint(startX, startY, PointTypes.Global);
                                angleDim.Start = angleDim.Center.Project(2, 90, PointTypes.Global);
                                angleDim.End = angleDim.Center.Project(2, flatHole.Angle + 180, PointTypes.Global);
                                angleDim.TextScale = 0.25f;
                                angleDim.LineScale = 0.25f;
                                layer.Add(angleDim);
                            }
                        }
                    }
                    else
                    {
                        if(angleDims)
                        {
                            if ((_target.Angle % 90) != 0)
                            {
                                esgAngle angleDim = new esgAngle();
                                angleDim.Center = new esgPoint(startX, startY, PointTypes.Global);
                                angleDim.Start = angleDim.Center.Project(2, 270, PointTypes.Global);
                                angleDim.End = angleDim.Center.Project(2, flatHole.Angle + 180, PointTypes.Global);
                                angleDim.TextScale = 0.25f;
                                angleDim.LineScale = 0.25f;
                                layer.Add(angleDim);
                            }
                        }
                    }

                    #region Create Width Dimension
                    // Uses the same shorter-side rule and bar offset as the notch width dimension.
                    if (widthDims)
                    {
                        esgDimension wd = new esgDimension();
                        esgLine s1l = flatHole.Side1Line;
                        esgLine s2l = flatHole.Side2Line;

                        if (s1l.Length > s2l.Length)
                        {
                            wd = new esgDimension(s2l.End.Project(0.5, flatHole.Angle, PointTypes.Global), s2l.End.Project(0.5, flatHole.Angle, PointTypes.Global).Project(_target.Width, flatHole.Angle + 90, PointTypes.Global), 0, 0.8f, "");
                            wd.BarHeight = -(Math.Abs(s1l.Length - s2l.Length) + 2);
                        }
                        else
                        {
                            wd = new esgDimension(s1l.End.Project(0.5, flatHole.Angle, PointTypes.Global), s1l.End.Project(0.5, flatHole.Angle, PointTypes.Global).Project(_target.Width, flatHole.Angle - 90, PointTypes.Global), 0, 0.8f, "");
                            wd.BarHeight = Math.Abs(s1l.Length - s2l.Length) + 2;
                        }

                        wd.TextPosition = esgDimension.TextPositions.Right;
                        wd.TextScale = 0.25f;
                        wd.LineScale = 0.25f;
                        layer.Add(wd);
                    }
                    #endregion
                }
                else if (target is esgTargetSideHole)
                {
                    // Side holes use their centre as both start and end, so the centreline
                    // dimension is keyed by the centre X and the surface dimension by the centre
                    // Y.
                    esgTargetSideHole sideHole = (esgTargetSideHole)target;

                    double startX = sideHole.Center.X;
                    double startY = sideHole.Center.Y;
                    double endX = sideHole.Center.X;
                    double endY = sideHole.Center.Y;

                    if (endX > 0)
                    {
                        if (clToStartDims)
                        {
                            esgDimension ctod = new esgDimension();
                            ctod.Start = new esgPoint(0, startY, PointTypes.Global);
                            ctod.End = new esgPoint(endX, startY, PointTypes.Global);
                            ctopDims[endX] = ctod;
                        }

                        if (surfaceToStartDims)
                        {
                            esgDimension stoc = new esgDimension();
                            stoc.Start = new esgPoint(startX, startY, PointTypes.Global);
                            stoc.End = new esgPoint(startX, 0, PointTypes.Global);
                            etosDims[startY] = stoc;
                        }
                    }
                    else
                    {
                        if (clToStartDims)
                        {
                            esgDimension ctod = new esgDimension();
                            ctod.Start = new esgPoint(endX, startY, PointTypes.Global);
                            ctod.End = new esgPoint(0, startY, PointTypes.Global);
                            ctopDims[endX] = ctod;
                        }

                        if (surfaceToStartDims)
                        {
                            esgDimension stoc = new esgDimension();
                            stoc.Start = new esgPoint(startX, startY, PointTypes.Global);
                            stoc.End = new esgPoint(startX, 0, PointTypes.Global);
                            etosDims[startY] = stoc;
                        }
                    }
                }
                #endregion
            }

            // Extents are refreshed after RenderEdges so that cl and surfaceLine reflect
            // everything now in the layer.
            RenderEdges(layer);

            layer.RefreshExtents();

            // cl is the distance from the layer's left extent to -_overlapWidth, and surfaceLine
            // is the distance from +_overlapWidth to the right extent. Example: Left -40, Right 35
            // and overlap 5 give cl 35 and surfaceLine 30.
            double cl = -(layer.Extents.Left + _overlapWidth);
            double surfaceLine = layer.Extents.Right - _overlapWidth;
            double offset = 0;
            // Visits dimensions from the largest X down and skips any that round to zero length at
            // three decimals. A counter gives each kept dimension the next step. Example: Start.Y
            // -3 then -6 gives BarHeights 1 + 3 = 4 and 2 + 6 = 8.
            foreach (esgDimension ctop in ctopDims.Values.Reverse())
            {
                if (Math.Round(ctop.Length, 3) == 0)
                    continue;
                ctop.BarHeight = (++offset) - ctop.Start.Y;
                dims.Add(ctop);
            }

            // _overlapWidth + cl equals the negated left extent, so these bars start just past the
            // leftmost content. Example: Left -40 with Start.X 10 gives 41 + 10 = 51 for the first
            // dimension.
            offset = _overlapWidth + cl;
            foreach (esgDimension etos in etosDims.Values.Reverse())
            {
                if (Math.Round(etos.Length, 3) == 0)
                    continue;
                etos.BarHeight = (++offset) + etos.Start.X;
                dims.Add(etos);
            }

            // These bars step outward by decrementing from the negated surfaceLine.
            offset = -surfaceLine;

            foreach (esgDimension etoc in etocDims.Values.Reverse())
            {
                if (Math.Round(etoc.Length, 3) == 0)
                    continue;

                etoc.BarHeight = (--offset);
                dims.Add(etoc);
            }

            // ID centreline bars step downward and also subtract Start.Y and _thickness, measured
            // from the far surface.
            offset = 0;
            foreach (esgDimension ctoe in ctoeDims.Values.Reverse())
            {
                if (Math.Round(ctoe.Length, 3) == 0)
                    continue;
                ctoe.BarHeight = (--offset) - ctoe.Start.Y - _thickness;
                dims.Add(ctoe);
            }

            // -_overlapWidth - cl equals the left extent itself. Unlike the loops above, these
            // dimensions are visited in ascending key order.
            offset = -_overlapWidth - cl;
            foreach (esgDimension stoe in stoeDims.Values)
            {
                if (Math.Round(stoe.Length, 3) == 0)
                    continue;
                stoe.BarHeight = (--offset) - stoe.Start.X;
                dims.Add(stoe);
            }

            offset = surfaceLine;
            foreach (esgDimension stoc in stocDims.Values)
            {
                if (Math.Round(stoc.Length, 3) == 0)
                    continue;
                stoc.BarHeight = ++offset;
                dims.Add(stoc);
            }

            // Spans the bracket from -_thickness + BracketOffsetBottom up to BracketOffsetTop at X
            // _overlapWidth.
            if (BracketEnabled)
            {
                esgDimension bracketDim = new esgDimension(new esgPoint(_overlapWidth, -_thickness + BracketOffsetBottom, PointTypes.Global), new esgPoint(_overlapWidth, BracketOffsetTop, PointTypes.Global), 0, 0.8f, "");
                bracketDim.BarHeight = -5;
                dims.Add(bracketDim);
                // A nonzero bottom offset adds the gap between the surface at -_thickness and the
                // bracket bottom. Min and Max keep Start below End whatever the sign of the
                // offset. Example: thickness 20 and offset 3 give -20 to -17.
                if (BracketOffsetBottom != 0)
                {
                    double b = -_thickness + BracketOffsetBottom;
                    double x = -_thickness;
                    esgDimension bracketToSurfaceDim = new esgDimension(new esgPoint(_overlapWidth, Math.Min(b, x), PointTypes.Global), new esgPoint(_overlapWidth, Math.Max(b, x), PointTypes.Global), 0, 0.8f, "");
                    bracketToSurfaceDim.BarHeight = -5;
                    dims.Add(bracketToSurfaceDim);
                }
            }

            // Collected dimensions join the layer only here, after their bar heights are fixed,
            // and all get the same 0.25 scale as the angle and width dimensions.
            foreach (var item in dims)
            {
                item.TextScale = 0.25f;
                item.LineScale = 0.25f;
                layer.Add(item);
            }

            // Mirrors the finished side view about the origin unless _zBlock is set, as the top
            // view does.
            if (!_zBlock)
                surface.CurrentLayer.FlipH(new esgPoint(0, 0, PointTypes.Global));
        }

        /// <summary>
        /// Upstream targets get a label to the left, and every other stream gets one to the right.
        /// A hidden fill or volumetric target adds neither shape nor label.
        /// </summary>
        private void AddFlatBottomHole(esgLayer layer, ZoneTarget target, ref Dictionary<double, esgText> positionLabels)
        {
            LeftRightAlignment align = target.Stream == CalBlockSides.Upstream ? LeftRightAlignment.Left : LeftRightAlignment.Right;
            if (ZoneTargetBuilder.IsTargetFill(target.Type) && !FillsVisible)
                return;
            if (ZoneTargetBuilder.IsTargetVolumetric(target.Type) && !VolumetricsVisible)
                return;

            layer.Add(target.TopTarget);
            AddLabel(target, target.Position, align, ref positionLabels);
        }

        /// <summary>
        /// The label goes at the hole's far end: Position + Length / 2 for upstream, otherwise
        /// Position - Length / 2. Example: Position 50 and Length 10 give 55 upstream and 45
        /// downstream.
        /// </summary>
        private void AddSideDrilledHole(esgLayer layer, ZoneTarget target, ref Dictionary<double, esgText> positionLabels)
        {
            LeftRightAlignment align = target.Stream == CalBlockSides.Upstream ? LeftRightAlignment.Left : LeftRightAlignment.Right;
            if (ZoneTargetBuilder.IsTargetMisc(target.Type) && !MiscVisible)
                return;

            layer.Add(target.TopTarget);
            double labelY = target.Position - target.Length / 2d;
            if (target.Stream == CalBlockSides.Upstream)
                labelY = target.Position + target.Length / 2d;
            AddLabel(target, labelY, align, ref positionLabels);
        }

        /// <summary>
        /// Returns without drawing when the target's notch, TOFD or transverse category is hidden,
        /// checked in that order.
        /// </summary>
        private void AddNotch(esgLayer layer, ZoneTarget target, ref Dictionary<double, esgText> positionLabels)
        {
            LeftRightAlignment align = target.Stream == CalBlockSides.Upstream ? LeftRightAlignment.Left : LeftRightAlignment.Right;
            if (ZoneTargetBuilder.IsTargetNotch(target.Type) && !NotchesVisible)
                return;
            if (ZoneTargetBuilder.IsTargetTOFD(target.Type) && !TOFDVisible)
                return;
            if (ZoneTargetBuilder.IsTargetTransverse(target.Type) && !TransverseVisible)
                return;

            layer.Add(target.TopTarget);
            // Targets of type Center are drawn without a name label.
            if (target.Type != CalBlockTargetTypes.Center)
                AddLabel(target, target.Position, align, ref positionLabels);
        }

        /// <summary>
        /// Upstream labels end at -OverlapWidth, right-aligned, and other labels start at
        /// +OverlapWidth, left-aligned, so names sit outside the overlap band. A label at a Y
        /// already in the dictionary is not added. Instead its name is appended to the existing
        /// text after ", ".
        /// </summary>
        private void AddLabel(ZoneTarget target, double locationY, LeftRightAlignment align, ref Dictionary<double, esgText> positionLabels)
        {
            esgText label;
            if (align == LeftRightAlignment.Left)
                label = new esgText(new esgPoint(-OverlapWidth, locationY, PointTypes.Normal), target.Name, Color.Black, TextAlignmentEnum.MiddleRight, 0d, 3f);
            else
                label = new esgText(new esgPoint(OverlapWidth, locationY, PointTypes.Normal), target.Name, Color.Black, TextAlignmentEnum.MiddleLeft, 0d, 3f);

            if (positionLabels.ContainsKey(locationY))
            {
                esgText existing = positionLabels[locationY];
                existing.Text = existing.Text + ", " + target.Name;
                // The merged label keeps its original alignment, but its X moves outward when the
                // new label lies further out on its side. Example: a downstream label at +10
                // followed by an upstream label at the same Y moves the text to -10. Y keys must
                // match exactly, so near-equal positions stay separate.
                if ((align == LeftRightAlignment.Left && label.Point.X < existing.Point.X) ||
                    (align == LeftRightAlignment.Right && label.Point.X > existing.Point.X))
                {
                    existing.Point.X = label.Point.X;
                }
            }
            else
            {
                positionLabels[locationY] = label;
            }
        }

        /// <summary>
        /// Collects position dimensions per stream and stacks them with growing offsets. Upstream
        /// offsets grow positive (start 2, step 6) for US and any value other than Center or DS,
        /// and negative for Center and DS. Downstream offsets grow negative unless PositionFrom is
        /// DS.
        /// </summary>
        private void AddTargetDimensions(List<ZoneTarget> upstreamTargets, List<ZoneTarget> downstreamTargets, esgLayer layer)
        {
            SortedDictionary<double, esgDimension> odDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> idDims = new SortedDictionary<double, esgDimension>();
            double offset = 2d;
            double step = 6d;

            if (_positionFrom == PositionFrom.Center)
            {
                offset = -2d;
                step = -6d;
            }
            else if (_positionFrom == PositionFrom.US)
            {
                offset = 2d;
                step = 6d;
            }
            else if (_positionFrom == PositionFrom.DS)
            {
                offset = -2d;
                step = -6d;
            }

            // Both dictionaries are keyed by the dimension's geometric length. An ID dimension
            // therefore shares its key with the OD dimension for the same target position, which
            // lets ContainsKey below place each ID dimension directly after its OD partner.
            foreach (ZoneTarget target in upstreamTargets)
                BuildTargetDimension(layer, target, true, odDims, idDims);

            if (ShowUSODPositionDims)
            {
                // Keys ascend, so shorter dimensions sit nearer the block. Example: three upstream
                // OD dimensions measured from US get offsets 8, 14 and 20, so their bars are -8,
                // -14 and -20.
                foreach (double key in odDims.Keys)
                {
                    offset += step;
                    AddStackedDimension(layer, odDims[key], offset);

                    if (ShowUSIDPositionDims && idDims.ContainsKey(key))
                    {
                        offset += step;
                        AddStackedDimension(layer, idDims[key], offset);
                    }
                }
            }
            else if (ShowUSIDPositionDims)
            {
                foreach (double key in idDims.Keys)
                {
                    offset += step;
                    AddStackedDimension(layer, idDims[key], offset);
                }
            }

            // Fresh dictionaries keep downstream keys apart from upstream ones, which were keyed
            // by the same kind of length.
            odDims = new SortedDictionary<double, esgDimension>();
            idDims = new SortedDictionary<double, esgDimension>();
            offset = -2d;
            step = -6d;
            if (_positionFrom == PositionFrom.DS)
            {
                offset = 2d;
                step = 6d;
            }

            foreach (ZoneTarget target in downstreamTargets)
                BuildTargetDimension(layer, target, false, odDims, idDims);

            if (ShowDSODPositionDims)
            {
                foreach (double key in odDims.Keys)
                {
                    offset += step;
                    AddStackedDimension(layer, odDims[key], offset);

                    if (ShowDSIDPositionDims && idDims.ContainsKey(key))
                    {
                        offset += step;
                        AddStackedDimension(layer, idDims[key], offset);
                    }
                }
            }
            else if (ShowDSIDPositionDims)
            {
                foreach (double key in idDims.Keys)
                {
                    offset += step;
                    AddStackedDimension(layer, idDims[key], offset);
                }
            }
        }

        /// <summary>
        /// Negates the offset into the bar height and sends the dimension behind everything already
        /// in the layer. It uses the same select, move and deselect steps as the top-view outline.
        /// </summary>
        private static void AddStackedDimension(esgLayer layer, esgDimension dim, double offset)
        {
            dim.TextScale = 2f;
            dim.LineScale = 2f;
            dim.BarHeight = -offset;
            layer.Add(dim);
            dim.Selected = true;
            layer.MoveSelectionToBack();
            dim.Selected = false;
        }

        /// <summary>
        /// Builds OD and ID position dimensions for one target into the given dictionaries. A
        /// target in a category whose dimensions are hidden gets none, and Center targets never get
        /// any. A dimension whose length matches an existing key replaces the earlier one. Upstream
        /// dimensions sit at X _overlapWidth + 1 and downstream ones at -_overlapWidth - 1.
        /// </summary>
        private void BuildTargetDimension(esgLayer layer, ZoneTarget targetBuilder, bool upstream, SortedDictionary<double, esgDimension> odDims, SortedDictionary<double, esgDimension> idDims)
        {
            if (ZoneTargetBuilder.IsTargetNotch(targetBuilder.Type) && !NotchesDimsVisible)
                return;
            if (ZoneTargetBuilder.IsTargetFill(targetBuilder.Type) && !FillsDimsVisible)
                return;
            if (ZoneTargetBuilder.IsTargetVolumetric(targetBuilder.Type) && !VolumetricsDimsVisible)
                return;
            if (ZoneTargetBuilder.IsTargetTOFD(targetBuilder.Type) && !TOFDDimsVisible)
                return;
            if (ZoneTargetBuilder.IsTargetTransverse(targetBuilder.Type) && !TransverseDimsVisible)
                return;
            if (ZoneTargetBuilder.IsTargetMisc(targetBuilder.Type) && !MiscDimsVisible)
                return;
            if (targetBuilder.Type == CalBlockTargetTypes.Center)
                return;

            esgDimension dim;
            double dimX = _overlapWidth + 1d;
            double originY = 0d;
            // The origin follows PositionFrom: CenterPosition, 0 for US, or TotalLength for DS.
            // Any other value stays at 0.
            if (_positionFrom == PositionFrom.Center)
                originY = CenterPosition;
            else if (_positionFrom == PositionFrom.US)
                originY = 0d;
            else if (_positionFrom == PositionFrom.DS)
                originY = TotalLength;

            double position = targetBuilder.Position;
            double length = targetBuilder.Length;
            double width = targetBuilder.Width;

            if (!upstream)
            {
                dimX = -_overlapWidth - 1d;
            }

            bool showOD = (upstream && ShowUSODPositionDims) || (!upstream && ShowDSODPositionDims);
            bool showID = (upstream && ShowUSIDPositionDims) || (!upstream && ShowDSIDPositionDims);

            if (showOD)
            {
                // An upstream WT strip is measured to its length, since it starts at the block's
                // upstream end, and the variable `position` is overwritten with that length. A
                // downstream strip is measured to its Position.
                if (targetBuilder.Type == CalBlockTargetTypes.WTStrip)
                {
                    if (upstream)
                    {
                        position = length;
                        dim = new esgDimension(dimX, originY, dimX, position, 0.8f, "");
                        odDims[dim.Length] = dim;
                    }
                    else
                    {
                        dim = new esgDimension(dimX, originY, dimX, position, 0.8f, "");
                        odDims[dim.Length] = dim;
                    }
                }
                else if (targetBuilder.Type == CalBlockTargetTypes.SideDrilledHole)
                {
                    if (upstream)
                    {
                        dim = new esgDimension(dimX, originY, dimX, position + length, 0.8f, "");
                        odDims[dim.Length] = dim;
                    }
                    else
                    {
                        dim = new esgDimension(dimX, originY, dimX, position - length, 0.8f, "");
                        odDims[dim.Length] = dim;
                    }
                }
                else if (ZoneTargetBuilder.IsTargetNotch(targetBuilder.Type) || ZoneTargetBuilder.IsTargetTOFD(targetBuilder.Type))
                {
                    // For notch and TOFD targets with edge dimensions enabled, both edges are
                    // added around the centre. Example: Position 40 and Length 10 give dimensions
                    // to 35, 40 and 45.
                    if (_showNotchEdgeDims)
                    {
                        dim = new esgDimension(dimX, originY, dimX, position - length / 2d, 0.8f, "");
                        odDims[dim.Length] = dim;
                    }

                    dim = new esgDimension(dimX, originY, dimX, position, 0.8f, "");
                    odDims[dim.Length] = dim;

                    if (_showNotchEdgeDims)
                    {
                        dim = new esgDimension(dimX, originY, dimX, position + length / 2d, 0.8f, "");
                        odDims[dim.Length] = dim;
                    }
                }
                else
                {
                    dim = new esgDimension(dimX, originY, dimX, position, 0.8f, "");
                    odDims[dim.Length] = dim;
                }
            }

            // The ID dimension spans the same points as the OD one, so it gets the same key. Its
            // displayed value is rescaled by the subject piece's ID/OD ratio. Example: length 40,
            // ID 200 and OD 250 display 32. Besides the IsTargetID check, targets named exactly
            // "TOFD ID" or "Trans ID" also qualify.
            if (showID && (ZoneTargetBuilder.IsTargetID(targetBuilder.Type, targetBuilder.Angle) || targetBuilder.Name == "TOFD ID" || targetBuilder.Name == "Trans ID"))
            {
                esgDimension idDim = new esgDimension(dimX, originY, dimX, position, 0.8f, "");
                idDim.Color = Color.Orange;
                idDim.TextColor = Color.Orange;
                idDim.Text = "ID: ";
                idDim.OverrideLength = (float)idDim.Length * Controller.Document.SubjectPiece.ID / Controller.Document.SubjectPiece.OD;
                idDims[idDim.Length] = idDim;
            }

            if (targetBuilder.Type == CalBlockTargetTypes.Transverse)
            {
                // Transverse targets also get a width dimension centred on X 0, drawn 2 units
                // before their position. It is added straight to the layer rather than stacked.
                if (_showNotchEdgeDims && showOD)
                {
                    dim = new esgDimension(-(width / 2d), position - 2d, width / 2d, position - 2d, 0.8f, "");
                    dim.BarHeight = -4d;
                    dim.TextScale = 2f;
                    layer.Add(dim);
                }
            }
        }
    }
}
