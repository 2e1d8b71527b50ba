using System;
using System.Collections.Generic;
using System.Linq;
using ZennoRia.Utility;
using MiraRa;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using NDTLib.Shapes;
using OnScaleConsole;

namespace ZennoRia.CalBlock
{
    public partial class ZonalCalBlock
    {
        private double _thickness;
        private double _overlapWidth;
        private bool _zBlock;

        public double Width { get; set; }
        public double OverlapWidth { get; set; }
        public double BracketOffsetBottom { get; set; }
        public double BracketOffsetTop { get; set; }
        public List<ZoneTarget> SymmetricTargets { get; }
        public bool NotchesVisible { get; set; }
        public bool NotchesDimsVisible { get; set; }
        public bool FillsVisible { get; set; }
        public bool FillsDimsVisible { get; set; }
        public bool VolumetricsVisible { get; set; }
        public bool VolumetricsDimsVisible { get; set; }
        public bool TOFDVisible { get; set; }
        public bool TOFDDimsVisible { get; set; }
        public bool TransverseVisible { get; set; }
        public bool TransverseDimsVisible { get; set; }
        public bool MiscVisible { get; set; }
        public bool MiscDimsVisible { get; set; }
        public bool SlotVisible { get; set; }
        public bool SlotDimsVisible { get; set; }
        public bool BracketEnabled { get; set; }

        /// <summary>
        /// Renders every symmetric target with its dimensions into the current layer. The include
        /// flags filter per call on top of the visibility properties: an excluded category loses
        /// both its graphic and its dimensions. A target whose dimension flag is off is drawn but
        /// not dimensioned.
        /// </summary>
        public void RenderSide(RenderSurface surface, bool clToStartDims, bool surfaceToStartDims, bool angleDims, bool widthDims, bool includeNotches = true, bool includeFills = true, bool includeVolumetrics = true, bool includeTOFD = true, bool includeTransverse = true, bool includeMisc = true, bool includeSlot = true)
        {
            esgLayer layer = surface.CurrentLayer;
            List<esgDimension> dims = new List<esgDimension>();
            // Each map is keyed by one coordinate (X for centre-line maps, Y for surface maps).
            // Two targets with the same key keep only the last dimension written, so coincident
            // targets get one dimension, not a stack.
            SortedDictionary<double, esgDimension> ctopDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> ctoeDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> etosDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> stoeDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> etocDims = new SortedDictionary<double, esgDimension>();
            SortedDictionary<double, esgDimension> stocDims = new SortedDictionary<double, esgDimension>();

            foreach (ZoneTarget _target in SymmetricTargets)
            {
                #region Add Targets to Block

                esgGraphic target = null;
                if (ZoneTargetBuilder.IsTargetNotchHPCLCP(_target.Type))
                {
                    // Excluded categories skip the target entirely, before any graphic or
                    // dimension is made.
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
                
                if (ZoneTargetBuilder.IsTargetMisc(_target.Type))
                {
                    if (!includeMisc)
                        continue;
                    if (MiscVisible)
                        layer.Add(_target.SideTarget);

                    if (MiscDimsVisible)
                    {
                        // A WT strip gets only a depth dimension, placed at -OverlapWidth down to
                        // the top surface. It then skips every other dimension step.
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

                target = _target.SideTarget;

                if (target is esgTargetNotch)
                {
                    esgTargetNotch notch = (esgTargetNotch)target;

                    double startX = notch.Start.X;
                    double startY = notch.Start.Y;
                    double endX = notch.End.X;
                    double endY = notch.End.Y;

                    #region Create Location and Angle Dimensions

                    // ID targets take their depth to the bottom surface (-_thickness) and fill the
                    // ctoe and stoe maps. All other targets measure to the top surface (Y = 0) and
                    // fill ctop and etos.
                    if (ZoneTargetBuilder.IsTargetID(_target.Type, _target.Angle))
                    {
                        // The points are ordered so that, when start and end lie on the same side
                        // of the centre line, the dimension runs from smaller to larger X. This
                        // keeps the bar-height sign meaning the same side for both halves.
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
                        if (angleDims)
                        {
                            // Angles that are whole multiples of 90, including 0, are square to a
                            // surface and get no angle dimension.
                            if ((_target.Angle % 90) != 0)
                            {
                                esgAngle angleDim = new esgAngle();
                                angleDim.Center = new esgPoint(startX, startY, PointTypes.Global);
                                // For ID targets the angle is measured from straight up (90),
                                // because they rise from the bottom surface.
                                angleDim.Start = angleDim.Center.Project(2, 90, PointTypes.Global);
                                angleDim.End = angleDim.Center.Project(2, notch.Angle + 180, PointTypes.Global);
                                angleDim.TextScale = 0.25f;
                                angleDim.LineScale = 0.25f;
                                layer.Add(angleDim);
                            }

                            // The included angle is drawn from the notch axis and swept by
                            // NotchAngle. The sweep is mirrored relative to the ID case.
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

                        if (angleDims)
                        {
                            if ((_target.Angle % 90) != 0)
                            {
                                esgAngle angleDim = new esgAngle();
                                angleDim.Center = new esgPoint(startX, startY, PointTypes.Global);
                                // For other targets the angle is measured from straight down
                                // (270), because they hang from the top surface.
                                angleDim.Start = angleDim.Center.Project(2, 270, PointTypes.Global);
                                angleDim.End = angleDim.Center.Project(2, notch.Angle + 180, PointTypes.Global);
                                angleDim.TextScale = 0.25f;
                                angleDim.LineScale = 0.25f;
                                layer.Add(angleDim);
                            }

                            if (_target.NotchAngle > 0)
                            {
                                esgAngle notchAngleDim = new esgAngle();
                                notchAngleDim.Center = new esgPoint(startX, startY, PointTypes.Global);
                                // The sweep starts at -Angle and adds NotchAngle, mirroring the ID
                                // form 180 - Angle - NotchAngle.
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

                    if (widthDims)
                    {    
                        esgDimension wd = new esgDimension();
                        esgLine s1l = notch.Side1Line;
                        esgLine s2l = notch.Side2Line;

                        // The width dimension is anchored on the shorter side line, 0.5 beyond its
                        // end along the notch axis, and spans Width at right angles to it. The bar
                        // is pushed out by the length difference plus 2 so it clears the longer
                        // side. For example, sides of 10 and 7 give a bar height of 5.
                        if (s1l.Length > s2l.Length)
                        {
                            wd = new esgDimension(s2l.End.Project(0.5, notch.Angle, PointTypes.Global), s2l.End.Project(0.5, notch.Angle, PointTypes.Global).Project(_target.Width, notch.Angle + 90, PointTypes.Global), 0, 0.8f, "");
                            // The perpendicular here is +90, the opposite of the other branch, so
                            // the bar height is negated to stay on the outer side.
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
                if (target is esgTargetFlatHole)
                {
                    esgTargetFlatHole flatHole = (esgTargetFlatHole)target;

                    double startX = flatHole.Start.X;
                    double startY = flatHole.Start.Y;
                    double endX = flatHole.End.X;
                    double endY = flatHole.End.Y;

                    // Flat holes always measure depth to the top surface, whether or not they are
                    // ID. Only the reference direction of the angle depends on IsTargetID.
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
                    esgTargetSideHole sideHole = (esgTargetSideHole)target;

                    // A side-drilled hole is dimensioned to its centre, so start and end are the
                    // same point.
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
                }
                #endregion
            }

            // The edges must be in the layer before extents are refreshed, so that cl and
            // surfaceLine follow the block outline.
            RenderEdges(layer);

            layer.RefreshExtents();

            // Extents are read before any collected dimension is added, so they cover only the
            // targets, the angle and width dimensions and the edges. For example, Left = -30 with
            // an overlap of 5 gives cl = 25.
            double cl = -(layer.Extents.Left + _overlapWidth);
            double surfaceLine = layer.Extents.Right - _overlapWidth;
            double offset = 0;
            // Reverse walks keys from largest to smallest, so the largest X gets the innermost bar
            // and each smaller X is pushed one step further out.
            foreach (esgDimension ctop in ctopDims.Values.Reverse())
            {
                // A target on the centre line or on the measured surface gives a zero-length
                // dimension, which is skipped. Rounding to three places keeps floating-point
                // residue from counting as length. Skipped entries do not consume an offset step.
                if (Math.Round(ctop.Length, 3) == 0)
                    continue;
                // Bars stack one unit apart. Subtracting Start.Y puts each bar at a common height
                // rather than relative to its own target. For example, targets at Y = -10 and Y =
                // -5 get BarHeight 11 and 7, so their bars sit at 1 and 2.
                ctop.BarHeight = (++offset) - ctop.Start.Y;
                dims.Add(ctop);
            }

            // _overlapWidth + cl equals -Extents.Left, so these bars start one unit past the left
            // extent of the drawing. Adding Start.X cancels each target's own X.
            offset = _overlapWidth + cl;
            foreach (esgDimension etos in etosDims.Values.Reverse())
            {
                if (Math.Round(etos.Length, 3) == 0)
                    continue;
                etos.BarHeight = (++offset) + etos.Start.X;
                dims.Add(etos);
            }

            offset = -surfaceLine;

            foreach (esgDimension etoc in etocDims.Values.Reverse())
            {
                if (Math.Round(etoc.Length, 3) == 0)
                    continue;

                etoc.BarHeight = (--offset);
                dims.Add(etoc);
            }

            offset = 0;
            foreach (esgDimension ctoe in ctoeDims.Values.Reverse())
            {
                if (Math.Round(ctoe.Length, 3) == 0)
                    continue;
                // These bars stack below the bottom surface. For example, thickness 20 and Start.Y
                // = -15 give -1 + 15 - 20 = -6 for the first bar, which puts it one unit under Y =
                // -20.
                ctoe.BarHeight = (--offset) - ctoe.Start.Y - _thickness;
                dims.Add(ctoe);
            }

            offset = -_overlapWidth - cl;
            // There is no Reverse here, so keys run in ascending Y and the deepest start point
            // takes the first bar. The offset starts at Extents.Left.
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

            if (BracketEnabled)
            {
                // The bracket spans from BracketOffsetBottom above the bottom surface up to
                // BracketOffsetTop, drawn at the overlap line with the bar 5 units out.
                esgDimension bracketDim = new esgDimension(new esgPoint(_overlapWidth, -_thickness + BracketOffsetBottom, PointTypes.Global), new esgPoint(_overlapWidth, BracketOffsetTop, PointTypes.Global), 0, 0.8f, "");
                bracketDim.BarHeight = -5;
                dims.Add(bracketDim);
                if (BracketOffsetBottom != 0)
                {
                    double b = -_thickness + BracketOffsetBottom;
                    double x = -_thickness;
                    // Min and Max order the ends so that a negative offset still runs bottom to
                    // top. For example, thickness 25 with an offset of 3 gives a dimension from
                    // -25 to -22.
                    esgDimension bracketToSurfaceDim = new esgDimension(new esgPoint(_overlapWidth, Math.Min(b, x), PointTypes.Global), new esgPoint(_overlapWidth, Math.Max(b, x), PointTypes.Global), 0, 0.8f, "");
                    bracketToSurfaceDim.BarHeight = -5;
                    dims.Add(bracketToSurfaceDim);
                }
            }

            // Collected dimensions are added only here, after extents and bar heights are fixed.
            // Every one gets the same text and line scale.
            foreach (var item in dims)
            {
                item.TextScale = 0.25f;
                item.LineScale = 0.25f;
                layer.Add(item);
            }

            // Mirroring about the origin flips the centre line onto itself. It runs last so that
            // targets, edges and all dimensions are mirrored together.
            if (!_zBlock)
                surface.CurrentLayer.FlipH(new esgPoint(0, 0, PointTypes.Global));
        }
    }
}
