using System;
using System.Collections.Generic;
using System.Linq;
using MiraRa;
using TelmeTra;
using devDept.Geometry;

namespace ZennoRia.CalBlock
{
    public class ZonalCalBlock
    {
        private ZoneTarget _wtStrip;
        private ZoneTargetBuilder _capNotch10Builder;
        private ZoneTargetBuilder _capNotch05Builder;
        private ZoneTargetBuilder _capNotchHAZBuilder;
        private ZoneTargetBuilder _rootNotch10Builder;
        private ZoneTargetBuilder _rootNotch05Builder;
        private ZoneTargetBuilder _rootNotchHAZBuilder;
        private ZoneTargetBuilder _rootNotch15Builder;
        private ZoneTargetBuilder _fillsBuilder;
        private ZoneTargetBuilder _volumetricsBuilder;
        private ZoneTargetBuilder _volumetricRootsBuilder;
        private ZoneTargetBuilder _hotPassBuilder;
        private ZoneTargetBuilder _rootFillsBuilder;
        private ZoneTargetBuilder _TOFDIDBuilder;
        private ZoneTargetBuilder _TOFDODBuilder;
        private ZoneTargetBuilder _TOFDOD2Builder;
        private ZoneTargetBuilder _transIDBuilder;
        private ZoneTargetBuilder _transODBuilder;
        private ZoneTargetBuilder _wtStripBuilder;

        private double _width;
        private double _overlapWidth;

        private double _usWingLength;
        private double _usCenterLength;
        private double _dsCenterLength;
        private double _dsWingLength;
        private bool _separateStreams;

        private List<ZoneTarget> _autoZoneTargets;
        private List<ZoneTarget> _manualZoneTargets;

        private PositionFrom _positionFrom;

        public double Thickness { get; set; }
        public bool ZBlock { get; set; }
        public double USWingLength { get; set; }
        public double USCenterLength { get; set; }
        public double DSWingLength { get; set; }
        public double DSCenterLength { get; set; }
        public double BracketLength { get; set; }
        public double BracketOffsetBottom { get; set; }
        public double BracketOffsetTop { get; set; }
        public List<ZoneTarget> AllTargets { get; }
        public PositionFrom PositionFrom { get; set; }
        public bool ShowWeld { get; set; }
        public bool ShowHAZ { get; set; }
        public double BracketHoleDiameter { get; set; }
        public bool BracketEnabled { get; set; }

        public double BracketWOuterOuterX { get; set; }
        public double BracketWOuterOuterY { get; set; }
        public double BracketWOuterInnerX { get; set; }
        public double BracketWOuterInnerY { get; set; }
        public double BracketWInnerOuterX { get; set; }
        public double BracketWInnerOuterY { get; set; }
        public double BracketWInnerInnerX { get; set; }
        public double BracketWInnerInnerY { get; set; }

        public void Render3DView(RenderSurface surface)
        {
            var usWingStart = -_width / 2.0;
            var usWingEnd = _overlapWidth;
            var dsWingStart = _width / 2.0;
            var dsWingEnd = -_overlapWidth;
            var usWingZ = 0.0;
            // Z runs US wing, US centre, DS centre, DS wing from 0. With wings of 100 and centres
            // of 50 each, dsWingZ is 200 and dsCenterZ is 300, the far end of the block.
            var dsWingZ = _usWingLength + _usCenterLength + _dsCenterLength;
            var usCenterZ = _usWingLength;
            var dsCenterZ = _usWingLength + _usCenterLength + _dsCenterLength + _dsWingLength;

            // Center mode puts Z = 0 at the join of the two centre sections. With the same
            // lengths, usWingZ is -150, usCenterZ is -50, dsWingZ is 50 and dsCenterZ is 150.
            if (_positionFrom == PositionFrom.Center)
            {
                usWingZ = -(_usCenterLength + _usWingLength);
                dsWingZ = _dsCenterLength;
                usCenterZ = -_usCenterLength;
                dsCenterZ = _dsWingLength + _dsCenterLength;
            }

            // Stays 0 when there is no wall-thickness strip, so every strip offset below collapses
            // to nothing.
            double stripLength = 0.0;
            if (_wtStrip != null)
                stripLength = _wtStrip.Length;

            // Weld and HAZ must be added before the loop below, because the loop re-extrudes
            // everything already on the system layer. Parts added afterwards set their own
            // extrusion and are left alone.
            if (ShowWeld)
                surface.Layers.SystemLayer.Add(Controller.Document.SubjectPiece.WeldGeometry);
            if (ShowHAZ)
                Controller.Document.SubjectPiece.RenderHAZToLayer(surface.Layers.SystemLayer, false, true);

            foreach (var item in surface.Layers.SystemLayer)
            {
                // Weld and HAZ run the full block length, less one strip length at each end.
                // Example: total 300 with strip 20 gives Z from usWingZ + 20, depth 260.
                item.ExtrudeZ = usWingZ + stripLength;
                item.ExtrudeDepth = USWingLength + USCenterLength + DSCenterLength + DSWingLength - (stripLength * 2);
            }

            // The strips sit in the first and last stripLength of Z. They cover only the wing
            // width and reach _wtStrip.Depth down from the top face.
            if (_wtStrip != null)
            {
                var stripUS = new esgPolygon();
                stripUS.AddPoint(usWingStart, 0.0);
                stripUS.AddPoint(usWingEnd, 0.0);
                stripUS.AddPoint(usWingEnd, -_wtStrip.Depth);
                stripUS.AddPoint(usWingStart, -_wtStrip.Depth);
                stripUS.ClosePolygon();
                stripUS.ExtrudeZ = usWingZ;
                stripUS.ExtrudeDepth = _wtStrip.Length;
                surface.Layers.SystemLayer.Add(stripUS);

                var stripDS = new esgPolygon();
                stripDS.AddPoint(dsWingEnd, 0.0);
                stripDS.AddPoint(dsWingStart, 0.0);
                stripDS.AddPoint(dsWingStart, -_wtStrip.Depth);
                stripDS.AddPoint(dsWingEnd, -_wtStrip.Depth);
                stripDS.ClosePolygon();
                stripDS.ExtrudeZ = dsCenterZ - stripLength;
                stripDS.ExtrudeDepth = stripLength;
                surface.Layers.SystemLayer.Add(stripDS);
            }

            if (BracketEnabled)
            {
                var bracketMaterialY = BracketOffsetTop;
                // Bracket material runs from BracketOffsetTop above the top face down to
                // -(Thickness - BracketOffsetBottom).
                var bracketMaterialHeight = Thickness - BracketOffsetBottom;

                // Create 4 ends
                var RectangleUSWingUpDS = new esgRectangle(usWingStart, bracketMaterialY, dsWingEnd, -bracketMaterialHeight);
                RectangleUSWingUpDS.ExtrudeZ = dsWingZ;
                RectangleUSWingUpDS.ExtrudeDepth = BracketLength;
                var RectangleUSWingUpUS = new esgRectangle(usWingStart, bracketMaterialY, usWingEnd, -bracketMaterialHeight);
                RectangleUSWingUpUS.ExtrudeZ = usWingZ - BracketLength;
                RectangleUSWingUpUS.ExtrudeDepth = BracketLength;

                var RectangleDSWingUpDS = new esgRectangle(dsWingStart, bracketMaterialY, dsWingEnd, -bracketMaterialHeight);
                RectangleDSWingUpDS.ExtrudeZ = dsCenterZ;
                RectangleDSWingUpDS.ExtrudeDepth = BracketLength;
                var RectangleDSWingUpUS = new esgRectangle(dsWingStart, bracketMaterialY, usWingEnd, -bracketMaterialHeight);
                RectangleDSWingUpUS.ExtrudeZ = usCenterZ - BracketLength;
                RectangleDSWingUpUS.ExtrudeDepth = BracketLength;

                #region Adding Rectangles as layers
                foreach (var rect in new[] { RectangleUSWingUpDS, RectangleUSWingUpUS, RectangleDSWingUpDS, RectangleDSWingUpUS })
                {
                    // Insert(0) puts each bracket end ahead of anything already on the layer.
                    surface.Layers.SystemLayer.Insert(0, rect);
                }
                #endregion

                var RectangleUSWingUpDSCoordinates = new esgRectangle(usWingStart, dsWingZ, dsWingEnd, dsWingZ + BracketLength);
                var RectangleUSWingUpUSCoordinates = new esgRectangle(usWingStart, usWingZ, usWingEnd, usWingZ - BracketLength);
                var RectangleDSWingUpDSCoordinates = new esgRectangle(dsWingStart, dsCenterZ, dsWingEnd, dsCenterZ + BracketLength);
                var RectangleDSWingUpUSCoordinates = new esgRectangle(dsWingStart, usCenterZ, usWingEnd, usCenterZ - BracketLength);

                // Holds half of BracketHoleDiameter and is passed as the circle's size.
                var holeDiameter = BracketHoleDiameter / 2;

                // Up chooses whether hole Y offsets are measured from the rectangle's top or
                // bottom. Right chooses the side the inner hole is measured from. The outer hole
                // is always measured from the opposite side.
                var Coords = new[]{
                    new {Rect = RectangleUSWingUpDSCoordinates, Up = false, Right = true, Both = false, innerX = BracketWInnerInnerX, innerY = BracketWInnerInnerY, outerX = BracketWInnerOuterX, outerY = BracketWInnerOuterY},
                    new {Rect = RectangleUSWingUpUSCoordinates, Up = true, Right = false, Both = false, innerX = BracketWOuterInnerX, innerY = BracketWOuterInnerY, outerX = BracketWOuterOuterX, outerY = BracketWOuterOuterY},
                    new {Rect = RectangleDSWingUpUSCoordinates, Up = false, Right = false, Both = true, innerX = BracketWInnerInnerX, innerY = BracketWInnerInnerY, outerX = BracketWInnerOuterX, outerY = BracketWInnerOuterY},
                    new {Rect = RectangleDSWingUpDSCoordinates, Up = true, Right = true, Both = true, innerX = BracketWOuterInnerX, innerY = BracketWOuterInnerY, outerX = BracketWOuterOuterX, outerY = BracketWOuterOuterY}
                };
                // Turns circles drawn in the XY plane so that their extrusion runs through the
                // bracket's height. It rotates -90° about X, combined with 180° about Y.
                var matrix = new Rotation(-Math.PI / 2, Vector3D.AxisX) * new Rotation(Math.PI, Vector3D.AxisY);
                // Equals the bracket's full height. Example: Thickness 20, top offset 5, bottom
                // offset 2 gives 23, so startingRectangleZ is 5 - 23 = -18 and each hole spans -18
                // to 5.
                var startingWidthZ = Thickness + BracketOffsetTop - BracketOffsetBottom;
                var startingRectangleZ = bracketMaterialY - startingWidthZ;

                foreach (var item in Coords)
                {
                    var rect = item.Rect;
                    var y1 = item.Up ? (rect.Top - item.innerY) : rect.Bottom + item.innerY;
                    var y2 = item.Up ? (rect.Top - item.outerY) : rect.Bottom + item.outerY;

                    var x1Holes = item.Right ? (rect.Left + item.innerX) : (rect.Right - item.innerX);
                    var x2Holes = !item.Right ? (rect.Left + item.outerX) : (rect.Right - item.outerX);

                    // Right hole
                    var circleRight = new esgCircle(new esgPoint(x1Holes, y1), holeDiameter);
                    circleRight.ExtrudeZ = startingRectangleZ;
                    circleRight.ExtrudeDepth = startingWidthZ;
                    circleRight.Matrix3DTransform = matrix;

                    // Left hole
                    var circleLeft = new esgCircle(new esgPoint(x2Holes, y2), holeDiameter);
                    circleLeft.ExtrudeZ = startingRectangleZ;
                    circleLeft.ExtrudeDepth = startingWidthZ;
                    circleLeft.Matrix3DTransform = matrix;

                    // Holes go on the current layer, not the system layer, so the FlipH at the end
                    // does not mirror them.
                    surface.Layers.CurrentLayer.Insert(0, circleRight);
                    surface.Layers.CurrentLayer.Insert(0, circleLeft);
                }
            }

            var usWingPolygon = new esgPolygon();
            usWingPolygon.AddPoint(usWingStart, 0.0);
            usWingPolygon.AddPoint(usWingEnd, 0.0);
            usWingPolygon.AddPoint(usWingEnd, -Thickness);
            usWingPolygon.AddPoint(usWingStart, -Thickness);
            usWingPolygon.ClosePolygon();
            usWingPolygon.ExtrudeZ = usWingZ + stripLength;
            // The US wing starts after the strip so the two do not overlap. Its length is
            // shortened by the same amount.
            usWingPolygon.ExtrudeDepth = USWingLength - stripLength;
            surface.Layers.SystemLayer.Add(usWingPolygon);


            // Separate streams draw two centre pieces that meet at usCenterZ + USCenterLength.
            // Otherwise one piece covers both centre lengths.
            if (_separateStreams)
            {
                var usCenterPolygon = new esgPolygon();
                usCenterPolygon.AddPoint(usWingStart, 0.0);
                usCenterPolygon.AddPoint(dsWingStart, 0.0);
                usCenterPolygon.AddPoint(dsWingStart, -Thickness);
                usCenterPolygon.AddPoint(usWingStart, -Thickness);
                usCenterPolygon.ClosePolygon();
                usCenterPolygon.ExtrudeZ = usCenterZ;
                usCenterPolygon.ExtrudeDepth = USCenterLength;
                surface.Layers.SystemLayer.Add(usCenterPolygon);

                var dsCenterPolygon = new esgPolygon();
                dsCenterPolygon.AddPoint(usWingStart, 0.0);
                dsCenterPolygon.AddPoint(dsWingStart, 0.0);
                dsCenterPolygon.AddPoint(dsWingStart, -Thickness);
                dsCenterPolygon.AddPoint(usWingStart, -Thickness);
                dsCenterPolygon.ClosePolygon();
                dsCenterPolygon.ExtrudeZ = usCenterZ + USCenterLength;
                dsCenterPolygon.ExtrudeDepth = DSCenterLength;
                surface.Layers.SystemLayer.Add(dsCenterPolygon);
            }
            else
            {
                var fullCenterPolygon = new esgPolygon();
                fullCenterPolygon.AddPoint(usWingStart, 0.0);
                fullCenterPolygon.AddPoint(dsWingStart, 0.0);
                fullCenterPolygon.AddPoint(dsWingStart, -Thickness);
                fullCenterPolygon.AddPoint(usWingStart, -Thickness);
                fullCenterPolygon.ClosePolygon();
                fullCenterPolygon.ExtrudeZ = usCenterZ;
                fullCenterPolygon.ExtrudeDepth = USCenterLength + DSCenterLength;
                surface.Layers.SystemLayer.Add(fullCenterPolygon);
            }

            var dsWingPolygon = new esgPolygon();
            dsWingPolygon.AddPoint(dsWingEnd, 0.0);
            dsWingPolygon.AddPoint(dsWingStart, 0.0);
            dsWingPolygon.AddPoint(dsWingStart, -Thickness);
            dsWingPolygon.AddPoint(dsWingEnd, -Thickness);
            dsWingPolygon.ClosePolygon();
            dsWingPolygon.ExtrudeZ = dsWingZ;
            // Only the wing length is reduced here. The matching strip is placed at the end, from
            // dsCenterZ - stripLength.
            dsWingPolygon.ExtrudeDepth = DSWingLength - stripLength;
            surface.Layers.SystemLayer.Add(dsWingPolygon);

            foreach (var zone in AllTargets)
            {
                var g = zone.SideTarget;

                // A target's primitive is drawn in its place when it has one.
                if (g.Primative != null)
                    surface.Layers.SystemLayer.Add(g.Primative);
                else surface.Layers.SystemLayer.Add(g);
            }

            // Blocks that are not Z blocks are mirrored horizontally about the origin. This
            // affects only the system layer.
            if (!ZBlock)
                surface.Layers.SystemLayer.FlipH(new esgPoint(0.0, 0.0));
        }

        /// <summary>
        /// Every builder field must be set first, or a NullReferenceException is thrown partway
        /// through and the remaining builders stay enabled.
        /// </summary>
        public void DisableAllBuilders()
        {
            _capNotch05Builder.Enabled = false;
            _capNotch10Builder.Enabled = false;
            _capNotchHAZBuilder.Enabled = false;
            _rootNotch05Builder.Enabled = false;
            _rootNotch10Builder.Enabled = false;
            _rootNotch15Builder.Enabled = false;
            _rootNotchHAZBuilder.Enabled = false;
            _fillsBuilder.Enabled = false;
            _hotPassBuilder.Enabled = false;
            _rootFillsBuilder.Enabled = false;
            _volumetricsBuilder.Enabled = false;
            _volumetricRootsBuilder.Enabled = false;
            _TOFDIDBuilder.Enabled = false;
            _TOFDODBuilder.Enabled = false;
            _TOFDOD2Builder.Enabled = false;
            _transODBuilder.Enabled = false;
            _transIDBuilder.Enabled = false;
            _wtStripBuilder.Enabled = false;
        }

        /// <summary>
        /// A target is taken out of whichever lists hold it, and out of both if it is in both. A
        /// target in neither list is ignored. Only the first occurrence in each list is removed.
        /// </summary>
        public void RemoveTarget(ZoneTarget target)
        {
            if (_manualZoneTargets.Contains(target))
                _manualZoneTargets.Remove(target);
            if (_autoZoneTargets.Contains(target))
                _autoZoneTargets.Remove(target);
        }
    }
}
