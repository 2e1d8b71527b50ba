using System;
using System.Collections.Generic;
using System.Xml;
using ZennoRia.UTObjects.Weld;
using MiraRa;
using SYTAREX.Services;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Contains a zone target's information so that zone targets can be generated quickly with minimal user input.
    /// </summary>
    public class ZoneTargetBuilder
    {
        private bool _enabled;
        private string _name;
        private double _width;
        private double _depth;
        private double _length;
        private double _angle;
        private double _angle2;
        private double _angle3;
        /// <summary>
        /// Initializes a set of target builder settings.
        /// </summary>
        /// <param name="enabled">Whether or not target clean-up and generation should occur when preparing zones</param>
        /// <param name="name">Name for the target</param>
        /// <param name="width">Width for the hole diameter or notch size</param>
        /// <param name="depth">Depth for the hole bottom or notch groove</param>
        /// <param name="length">Length of the hole or notch</param>
        /// <param name="angle">Angle settings</param>
        /// <param name="angle2">Second angle setting</param>
        /// <param name="angle3">Third angle setting</param>
        public ZoneTargetBuilder(bool enabled, string name, double width, double depth, double length, double angle = 0, double angle2 = 0, double angle3 = 0)
        {
            _enabled = enabled;
            _name = name;
            _depth = depth;
            _width = width;
            _length = length;
            _angle = angle;
            _angle2 = angle2;
            _angle3 = angle3;
        }
        /// <summary>
        /// Clone the settings for the builder.
        /// </summary>
        /// <param name="copy">Zone target builder to copy the settings from</param>
        public ZoneTargetBuilder(ZoneTargetBuilder copy)
        {
            _enabled = copy._enabled;
            _name = copy._name;
            _depth = copy._depth;
            _angle = copy._angle;
            _angle2 = copy._angle2;
            _angle3 = copy._angle3;
            _width = copy._width;
            _length = copy._length;
        }
        /// <summary>
        /// Flag indicating whether or not target clean-up and generation should occur when preparing zones.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        /// <summary>
        /// Name for the target.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Width for the hole diameter or notch size.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }
        /// <summary>
        /// Depth for the hole bottom or notch groove
        /// </summary>
        public double Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }
        /// <summary>
        /// Length of the hole or notch.
        /// </summary>
        public double Length
        {
            get { return _length; }
            set { _length = value; }
        }
        /// <summary>
        /// Target angle.
        /// </summary>
        public double Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }
        /// <summary>
        /// Second angle setting.
        /// </summary>
        public double Angle2
        {
            get { return _angle2; }
            set { _angle2 = value; }
        }
        /// <summary>
        /// Third angle setting.
        /// </summary>
        public double Angle3
        {
            get { return _angle3; }
            set { _angle3 = value; }
        }
        /// <summary>
        /// Create a zone target.
        /// </summary>
        /// <param name="type">Target type</param>
        /// <param name="stream">Target stream</param>
        /// <param name="name">Target name</param>
        /// <param name="x">X location of the target</param>
        /// <param name="y">Y location of the target</param>
        /// <param name="width">Width of the target</param>
        /// <param name="length">Length of the target</param>
        /// <param name="depth">Depth of the target from subject piece surface</param>
        /// <param name="angle">Target angle in degrees</param>
        /// <param name="notchAngle">Notch angle in degrees</param>
        /// <param name="radiused">Radius the edges of the target</param>
        /// <returns>Zone target for the given type, or null if the type is not supported</returns>
        public static ZoneTarget BuildTarget(CalBlockTargetTypes type, CalBlockSides stream, string name, double x, double y, double width, double length, double depth, double angle, double notchAngle, bool radiused)
        {
            ZoneTarget target = null;
            switch (type)
            {
                // Center, WTStrip and any type not listed leave the target as null. WTStrip is not
                // built from this switch, only through BuildWTStrip.
                case CalBlockTargetTypes.Center: target = BuildCenter(Controller.Document.ZonalCalBlock, width, length); break; 
                case CalBlockTargetTypes.HotPass:
                case CalBlockTargetTypes.Fill:
                case CalBlockTargetTypes.RootFill:
                case CalBlockTargetTypes.CenterLine:
                case CalBlockTargetTypes.CrossPenetration:
                    // Fill-type holes use the stream as their section, while volumetric holes
                    // below are always placed in the centre section.
                    target = BuildFBH(Controller.Document.ZonalCalBlock, stream, stream, type, name, new esgPoint(x, y), angle, width); break;
                case CalBlockTargetTypes.Volumetric:
                case CalBlockTargetTypes.VolumetricRoot:
                    target = BuildFBH(Controller.Document.ZonalCalBlock, stream, CalBlockSides.Center, type, name, new esgPoint(x, y),angle, width); break;
                case CalBlockTargetTypes.TOFD: target = BuildTOFD(Controller.Document.ZonalCalBlock, stream, name, new esgPoint(x, y), angle, width, length, notchAngle); break;
                case CalBlockTargetTypes.Transverse: target = BuildTransverse(Controller.Document.ZonalCalBlock, stream, name, new esgPoint(x, y), angle, width, length, radiused); break;
                case CalBlockTargetTypes.CapNotch: 
                case CalBlockTargetTypes.CapHAZ: target = BuildCapNotch(Controller.Document.ZonalCalBlock, stream, type, name, new esgPoint(x, y), angle, width, length, depth, radiused); break;
                case CalBlockTargetTypes.RootNotch:
                case CalBlockTargetTypes.RootHAZ: target = BuildRootNotch(Controller.Document.ZonalCalBlock, stream, type, name, new esgPoint(x, y), angle, width, length, depth, radiused); break;
                case CalBlockTargetTypes.SideDrilledHole: target = BuildSDH(Controller.Document.ZonalCalBlock, stream, name, new esgPoint(x, y), width, length, depth); break;
                case CalBlockTargetTypes.Slot: target = BuildSlot(Controller.Document.ZonalCalBlock, stream, type, name, new esgPoint(x, y), angle, width, length, depth, radiused, notchAngle); break;
            }
            return target;
        }
        /// <summary>
        /// Create a center line target using this builder's settings.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <returns>Zone target with settings from this builder</returns>
        public ZoneTarget BuildCenter(ZonalCalBlock zonalCalBlock)
        {
            return BuildCenter(zonalCalBlock, _width, _length);
        }

        /// <summary>
        /// Create a center line target.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="width">Width of the center line groove</param>
        /// <param name="length">Length of the center line</param>
        /// <returns>Zone target for center line</returns>
        public static ZoneTarget BuildCenter(ZonalCalBlock zonalCalBlock, double width, double length)
        {
            ZoneTarget target = new ZoneTarget(zonalCalBlock, "Center", CalBlockTargetTypes.Center, CalBlockSides.Center, CalBlockSides.Center, 0, 0, 0, width, length, zonalCalBlock.Thickness, 0, false);
            RenderSurface sideTargetSurface = new RenderSurface();
            sideTargetSurface.Layers.CurrentLayer.Add(zonalCalBlock.CenterEdges);
            esgTargetNotch sideTargetNotch = new esgTargetNotch();
            sideTargetNotch.NotchType = NotchTypes.Groove;
            // The centre groove starts at the bottom surface, Y = −thickness, and points straight
            // up. Its depth stored on the target is the full thickness.
            sideTargetNotch.StartPoint = new esgPoint(0d, -zonalCalBlock.Thickness, PointTypes.t2D);
            sideTargetNotch.Angle = 90d;
            sideTargetNotch.BoreSize = width;
            sideTargetNotch.ZLength = length;
            sideTargetNotch.Selectable = false;
            sideTargetNotch.Reflective = true;
            sideTargetNotch.ExtrudeFrom = ExtrudeFromModes.Base;
            sideTargetNotch.ExtrudeDepth = length;
            sideTargetNotch.UpdateDynamics(sideTargetSurface);
            target.SideTarget = sideTargetNotch;
            return target;
        }
        /// <summary>
        /// Create a cap notch target using this builder's settings.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Calibration block stream to build the target in (= Upstream or Downstream)</param>
        /// <param name="type">Target type (= CapNotch or CapHAZ)</param>
        /// <param name="zone">Weld zone to build the target off of</param>
        /// <param name="name">Name of the zone to build the target in</param>
        /// <returns>Zone target for a cap notch</returns>
        public ZoneTarget BuildCapNotch(ZonalCalBlock zonalCalBlock, CalBlockSides stream, CalBlockTargetTypes type, WeldZone zone, string name)
        {
            // The zone's angle is passed as an absolute value, so the sign comes only from the
            // stream when the static overload mirrors it. The notch is always radiused.
            return BuildCapNotch(zonalCalBlock, stream, type, name, zone.Target, Math.Abs(zone.Angle), _width, _length, _depth, true);
        }
        /// <summary>
        /// Create a cap notch target.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Stream for the zone's target</param>
        /// <param name="type">Target type (= CapNotch or CapHAZ)</param>
        /// <param name="name">Name of the target</param>
        /// <param name="point">Location of the target</param>
        /// <param name="angle">Angle of the target</param>
        /// <param name="width">Width of the target</param>
        /// <param name="length">Length of the target</param>
        /// <param name="depth">Depth of the target</param>
        /// <param name="radiused">Flag indicating whether or not to radius the target's corners</param>
        /// <returns>Zone target for a cap notch</returns>
        public static ZoneTarget BuildCapNotch(ZonalCalBlock zonalCalBlock, CalBlockSides stream, CalBlockTargetTypes type, string name, esgPoint point, double angle, double width, double length, double depth, bool radiused)
        {
            ZoneTarget target = new ZoneTarget(zonalCalBlock, name, type, stream, CalBlockSides.Center, point, angle, width, length, depth, 0, radiused);
            // The ZoneTarget above has already stored the unmirrored angle, so clones rebuild with
            // the same input. Only the rendered geometry uses the negated downstream angle.
            if (stream == CalBlockSides.Downstream)
                angle = -angle;
            double newWidth = width;
            // The far point lies one depth along the mirrored weld angle, turned 90 degrees. The
            // groove is then positioned sideways from this point.
            esgPoint farPoint = point.Project(depth, angle - 90d);
            esgPoint targetSurfPoint;
            RenderSurface tempSurface = new RenderSurface();
            tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.CenterEdges);
            if (stream == CalBlockSides.Downstream)
            {
                // Downstream mirrors the angle, so the half-width probe runs toward 180 + angle,
                // opposite to the upstream side, to find the centre edge on the correct side of
                // the weld.
                targetSurfPoint = farPoint.Project(width / 2, 180d + angle);
                // If the probe of half the width reaches a centre edge, the notch is shrunk so
                // that it meets that edge rather than cutting through it. The start point moves to
                // the midpoint between the far point and the edge, and the bore becomes twice that
                // distance. For example, an edge 1.0 away gives a start point 0.5 away and a width
                // of 0.99.
                if (new esgLine(farPoint, targetSurfPoint).IntersectClosest((IEnumerable<esgGraphic>)tempSurface.Layers.CurrentLayer, targetSurfPoint, out esgPoint ip))
                {
                    targetSurfPoint = new esgLine(farPoint, ip).Center;
                    // Subtracting 0.01 keeps the groove just short of the intersected edge. Root
                    // notches do not subtract this margin.
                    newWidth = farPoint.Distance(targetSurfPoint) * 2 - 0.01d;
                }
                // A HAZ notch is the same groove shifted by the subject piece's HAZ width away
                // from the weld. Downstream moves it toward +X and upstream toward −X. The shift
                // is applied after the clipping, so the clipped width is not re-checked against
                // the edges.
                if (type == CalBlockTargetTypes.CapHAZ) 
                    targetSurfPoint.X += Controller.Document.SubjectPiece.HAZWidth;
            }
            else
            {
                targetSurfPoint = farPoint.Project(width / 2, angle);
                if (new esgLine(farPoint, targetSurfPoint).IntersectClosest((IEnumerable<esgGraphic>)tempSurface.Layers.CurrentLayer, targetSurfPoint, out esgPoint ip))
                {
                    targetSurfPoint = new esgLine(farPoint, ip).Center;
                    newWidth = farPoint.Distance(targetSurfPoint) * 2 - 0.01d;
                }
                if (type == CalBlockTargetTypes.CapHAZ)
                    targetSurfPoint.X -= Controller.Document.SubjectPiece.HAZWidth;
            }
            esgTargetNotch sideTargetNotch = new esgTargetNotch();
            sideTargetNotch.OrientationLock = OrientationLockModes.None;
            sideTargetNotch.NotchType = NotchTypes.Groove;
            sideTargetNotch.StartPoint = targetSurfPoint;
            sideTargetNotch.Angle = angle + 90d;
            sideTargetNotch.BoreSize = newWidth;
            sideTargetNotch.ZLength = length;
            sideTargetNotch.Radiused = radiused;
            sideTargetNotch.Selectable = false;
            sideTargetNotch.Reflective = true;
            sideTargetNotch.ExtrudeFrom = ExtrudeFromModes.Base;
            sideTargetNotch.ExtrudeDepth = length;
            sideTargetNotch.UpdateDynamics(tempSurface);
            target.SideTarget = sideTargetNotch;
            return target;
        }
        /// <summary>
        /// Create a root notch target using this builder's settings.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Calibration block stream to build the target in (= Upstream or Downstream)</param>
        /// <param name="type">Target type (= RootNotch or RootHAZ)</param>
        /// <param name="zone">Weld zone to build the target off of</param>
        /// <param name="name">Name of the zone to build the target in</param>
        /// <returns>Zone target for a root notch</returns>
        public ZoneTarget BuildRootNotch(ZonalCalBlock zonalCalBlock, CalBlockSides stream, CalBlockTargetTypes type, WeldZone zone, string name)
        {
            return BuildRootNotch(zonalCalBlock, stream, type, name, zone.Target, Math.Abs(zone.Angle), _width, _length, _depth, true);
        }
        /// <summary>
        /// Create a root notch target.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Stream for the zone's target</param>
        /// <param name="type">Target type (= RootNotch or RootHAZ)</param>
        /// <param name="name">Name of the target</param>
        /// <param name="point">Location of the target</param>
        /// <param name="angle">Angle of the target</param>
        /// <param name="width">Width of the target</param>
        /// <param name="length">Length of the target</param>
        /// <param name="depth">Depth of the target</param>
        /// <param name="radiused">Flag indicating whether or not to radius the target's corners</param>
        /// <returns>Zone target for a root notch</returns>
        public static ZoneTarget BuildRootNotch(ZonalCalBlock zonalCalBlock, CalBlockSides stream, CalBlockTargetTypes type, string name, esgPoint point, double angle, double width, double length, double depth, bool radiused)
        {
            ZoneTarget target = new ZoneTarget(zonalCalBlock, name, type, stream, CalBlockSides.Center, point, angle, width, length, depth, 0, radiused);
            if (stream == CalBlockSides.Downstream)
                angle = -angle;
            double newWidth = width;
            // Root notches project from the opposite surface, at 90 − angle instead of angle − 90.
            // Their groove angle further down, −90 − angle, mirrors the cap notch's angle + 90.
            esgPoint farPoint = point.Project(depth, 90 - angle);
            esgPoint targetSurfPoint;
            RenderSurface tempSurface = new RenderSurface();
            tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.CenterEdges);
            if (stream == CalBlockSides.Downstream)
            {
                targetSurfPoint = farPoint.Project(width / 2, 180d - angle);
                // Same edge clipping as the cap notch, but with no 0.01 margin, so the groove
                // width reaches the intersected edge exactly.
                if (new esgLine(farPoint, targetSurfPoint).IntersectClosest((IEnumerable<esgGraphic>)tempSurface.Layers.CurrentLayer, targetSurfPoint, out esgPoint ip))
                {
                    targetSurfPoint = new esgLine(farPoint, ip).Center;
                    newWidth = farPoint.Distance(targetSurfPoint) * 2;
                }
                // The HAZ shift is applied after clipping, in the same direction convention as the
                // cap notch: downstream toward +X and upstream toward −X.
                if (type == CalBlockTargetTypes.RootHAZ) 
                    targetSurfPoint.X += Controller.Document.SubjectPiece.HAZWidth;
            }
            else
            {
                targetSurfPoint = farPoint.Project(width / 2, -angle);
                if (new esgLine(farPoint, targetSurfPoint).IntersectClosest((IEnumerable<esgGraphic>)tempSurface.Layers.CurrentLayer, targetSurfPoint, out esgPoint ip))
                {
                    targetSurfPoint = new esgLine(farPoint, ip).Center;
                    newWidth = farPoint.Distance(targetSurfPoint) * 2;
                }
                if (type == CalBlockTargetTypes.RootHAZ)
                    targetSurfPoint.X -= Controller.Document.SubjectPiece.HAZWidth;
            }

            esgTargetNotch sideTargetNotch = new esgTargetNotch();
            sideTargetNotch.OrientationLock = OrientationLockModes.None;
            sideTargetNotch.NotchType = NotchTypes.Groove;
            sideTargetNotch.StartPoint = targetSurfPoint;
            sideTargetNotch.Angle = -90d - angle;
            sideTargetNotch.BoreSize = newWidth;
            sideTargetNotch.ZLength = length;
            sideTargetNotch.Radiused = radiused;
            sideTargetNotch.Selectable = false;
            sideTargetNotch.Reflective = true;
            sideTargetNotch.ExtrudeFrom = ExtrudeFromModes.Base;
            sideTargetNotch.ExtrudeDepth = length;
            sideTargetNotch.UpdateDynamics(tempSurface);
            target.SideTarget = sideTargetNotch;
            return target;
        }
        /// <summary>
        /// Create a FBH target using this builder's settings.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Calibration block stream to build the target in (= Upstream, Downstream)</param>
        /// <param name="section">Section of the calibration block to build the target in (= Upstream, Downstream, Center)</param>
        /// <param name="type">Target type (= HotPass, Volumetric, VolumetricRoot, Fill, and RootFill)</param>
        /// <param name="zone">Weld zone to build the target off of</param>
        /// <param name="angle">Optional parameter for specific weld angle</param>
        /// <returns>Zone target for a FBH</returns>
        public ZoneTarget BuildFBH(ZonalCalBlock zonalCalBlock, CalBlockSides stream, CalBlockSides section, CalBlockTargetTypes type, WeldZone zone, double angle = double.NaN)
        {
            if (double.IsNaN(angle))
                angle = _angle;
            // A NaN angle means no angle was given, so the builder's own angle is used instead.
            return BuildFBH(zonalCalBlock, stream, section, type, zone.Name, zone.Target,angle, _width);
        }
        /// <summary>
        /// Create a FBH target.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Stream of the subject weld</param>
        /// <param name="section">Section of the calibration block to build the target in (= Upstream, Downstream, Center)</param>
        /// <param name="type">Target type (= HotPass, Volumetric, VolumetricRoot, Fill, and RootFill)</param>
        /// <param name="name">Name of the target</param>
        /// <param name="point">Location of the target</param>
        /// <param name="angle">Angle of the target</param>
        /// <param name="width">Diameter of the target</param>
        /// <returns>Zone target for a FBH</returns>
        public static ZoneTarget BuildFBH(ZonalCalBlock zonalCalBlock, CalBlockSides stream, CalBlockSides section, CalBlockTargetTypes type, string name, esgPoint point, double angle, double width)
        {
            // Both width and length are set to the hole diameter, and depth is zero. The flat hole
            // extrudes by its own diameter below.
            ZoneTarget target = new ZoneTarget(zonalCalBlock, name, type, stream, section, point, angle, width, width, 0, 0, false);
            RenderSurface tempSurface = new RenderSurface();

            // Setup the render surface and geometries that the esgSideTarget will use for rendering.
            if (section == CalBlockSides.Upstream)
                tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.UpstreamEdges);
            else if (section == CalBlockSides.Downstream)
                tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.DownstreamEdges);
            else
                tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.CenterEdges);

            // For fill-type and volumetric holes, the stored angle is turned into a drawing angle
            // offset by 90 degrees. The sign is flipped for upstream, so that both streams point
            // symmetrically away from the centre.
            if (type == CalBlockTargetTypes.Fill || type == CalBlockTargetTypes.HotPass ||
                type == CalBlockTargetTypes.Volumetric || type == CalBlockTargetTypes.CenterLine ||
                type == CalBlockTargetTypes.CrossPenetration)
            {
                if (stream == CalBlockSides.Upstream)
                    angle = -angle + 90;
                else
                    angle = angle + 90;

            }
            // Our Root Fill angles are relative to the sides when we expected them to be vertical.
            if (type == CalBlockTargetTypes.RootFill || type == CalBlockTargetTypes.VolumetricRoot)
            {
                // Root fill and volumetric root holes get the opposite offset of −90. Here the
                // downstream value is the negated one, the reverse of the case above.
                if (stream == CalBlockSides.Upstream)
                    angle = angle - 90;
                else
                    angle = -angle - 90;
            }

            // Create the FBH stored in a esgTargetFlatHole container.
            esgTargetFlatHole flatHoleTarget = new esgTargetFlatHole();
            flatHoleTarget.StartPoint = point;
            flatHoleTarget.Angle = angle;
            flatHoleTarget.BoreSize = width;
            flatHoleTarget.Selectable = false;
            flatHoleTarget.Reflective = true;
            flatHoleTarget.ExtrudeFrom = ExtrudeFromModes.Base;
            flatHoleTarget.ExtrudeDepth = width;
            flatHoleTarget.UpdateDynamics(tempSurface);

            // Set the side target to the flat hole.
            target.SideTarget = flatHoleTarget;

            return target;
        }
        /// <summary>
        /// Create a TOFD target using this builder's settings.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="name">Name of the target</param>
        /// <param name="endPoint">Location of the target</param>
        /// <returns>Zone target for a TOFD</returns>
        public ZoneTarget BuildTOFD(ZonalCalBlock zonalCalBlock, string name, esgPoint endPoint)
        {
            double angle;
            esgPoint location;
            CalBlockSides stream;
            // A Y of exactly 0 means the end point is on the top surface, giving an upstream notch
            // at the builder's depth below the top. Any other Y is treated as the bottom, placing
            // the notch at the same depth up from the subject piece thickness and turned 180
            // degrees. For example, with a thickness of 20 and a depth of 3, the notch sits at Y =
            // −17.
            if (endPoint.Y == 0d)
            {
                location = new esgPoint(0d, -_depth);
                angle = 0d;
                stream = CalBlockSides.Upstream;
            }
            else
            {
                location = new esgPoint(0d, -Controller.Document.SubjectPiece.Thickness + _depth);
                angle = 180d;
                stream = CalBlockSides.Downstream;
            }
            // The builder's second angle supplies the notch angle. The first angle is not used for
            // TOFD.
            return BuildTOFD(zonalCalBlock, stream, name, location, angle, _width, _length, _angle2);
        }
        /// <summary>
        /// Create a TOFD.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Stream for the target</param>
        /// <param name="name">Name of the target</param>
        /// <param name="point">Location of the target</param>
        /// <param name="angle">Angle of the target</param>
        /// <param name="width">Width of the target</param>
        /// <param name="length">Length of the target</param>
        /// <param name="notchAngle">Notch angle in degrees</param>
        /// <returns>Zone target for a TOFD</returns>
        public static ZoneTarget BuildTOFD(ZonalCalBlock zonalCalBlock, CalBlockSides stream, string name, esgPoint point, double angle, double width, double length, double notchAngle)
        {
            ZoneTarget target = new ZoneTarget(zonalCalBlock, name, CalBlockTargetTypes.TOFD, stream, CalBlockSides.Center, point, angle, width, length, 0, notchAngle, false);
            RenderSurface tempSurface = new RenderSurface();
            tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.CenterEdges);
            esgTargetNotch sideTargetNotch = new esgTargetNotch();
            sideTargetNotch.StartPoint = point;
            sideTargetNotch.Angle = 90d - angle;
            sideTargetNotch.NotchType = NotchTypes.CrownNotch;
            sideTargetNotch.NotchAngle = notchAngle;
            sideTargetNotch.BoreSize = width;
            sideTargetNotch.OrientationLock = OrientationLockModes.None;
            sideTargetNotch.ZLength = length;
            sideTargetNotch.Selectable = false;
            sideTargetNotch.Reflective = true;
            sideTargetNotch.ExtrudeFrom = ExtrudeFromModes.Base;
            sideTargetNotch.ExtrudeDepth = length;
            sideTargetNotch.UpdateDynamics(tempSurface);
            target.SideTarget = sideTargetNotch;
            return target;
        }
        /// <summary>
        /// Create a slot target.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Calibration block stream to build the target in (= Upstream, Downstream)</param>
        /// <param name="type">Slot target type</param>
        /// <param name="name">Name for the target</param>
        /// <param name="point">Location of the target</param>
        /// <param name="angle">Angle of the target in degrees</param>
        /// <param name="width">Width of the target</param>
        /// <param name="length">Length of the target</param>
        /// <param name="depth">Depth of the target</param>
        /// <param name="radiused">Flag indicating whether or not to radius the target</param>
        /// <param name="notchAngle">Notch angle in degrees</param>
        /// <returns>Zone target for a slot</returns>
        public static ZoneTarget BuildSlot(ZonalCalBlock zonalCalBlock, CalBlockSides stream, CalBlockTargetTypes type, string name, esgPoint point, double angle, double width, double length, double depth, bool radiused, double notchAngle)
        {
            // The stored type is always Slot, whatever type is passed in.
            ZoneTarget target = new ZoneTarget(zonalCalBlock, name, CalBlockTargetTypes.Slot, stream, CalBlockSides.Center, point, angle, width, length, depth, notchAngle, radiused);
            RenderSurface tempSurface = new RenderSurface();
            tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.CenterEdges);
            esgTargetNotch sideTargetNotch = new esgTargetNotch();
            sideTargetNotch.StartPoint = point;
            sideTargetNotch.Angle = 90d - angle;
            sideTargetNotch.NotchType = NotchTypes.CrownNotch;
            sideTargetNotch.NotchAngle = notchAngle;
            sideTargetNotch.BoreSize = width;
            sideTargetNotch.OrientationLock = OrientationLockModes.None;
            sideTargetNotch.ZLength = length;
            sideTargetNotch.Selectable = false;
            sideTargetNotch.Reflective = true;
            sideTargetNotch.ExtrudeFrom = ExtrudeFromModes.Base;
            sideTargetNotch.ExtrudeDepth = length;
            sideTargetNotch.Radiused = radiused;
            sideTargetNotch.UpdateDynamics(tempSurface);
            target.SideTarget = sideTargetNotch;
            return target;
        }
        /// <summary>
        /// Create a transverse target using this builder's settings.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="name">Name of the target</param>
        /// <param name="endPoint">Location of the target</param>
        /// <returns>Zone target for a Transverse</returns>
        public ZoneTarget BuildTransverse(ZonalCalBlock zonalCalBlock, string name, esgPoint endPoint)
        {
            esgPoint location;
            double angle;
            CalBlockSides stream;

            // The surface choice is the same as for BuildTOFD: Y == 0 means upstream from the top,
            // and otherwise downstream measured from the bottom at 180 degrees.
            if (endPoint.Y == 0d)
            {
                location = new esgPoint(0d, -_depth);
                angle = 0d;
                stream = CalBlockSides.Upstream;
            }
            else
            {
                location = new esgPoint(0d, -Controller.Document.SubjectPiece.Thickness + _depth);
                angle = 180d;
                stream = CalBlockSides.Downstream;
            }

            return BuildTransverse(zonalCalBlock, stream, name, location, angle, _width, _length, true);
        }
        /// <summary>
        /// Create a transverse.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Stream of the target</param>
        /// <param name="name">Name of the target</param>
        /// <param name="point">Location of the target</param>
        /// <param name="angle">Angle of the target in degrees</param>
        /// <param name="width">Width of the transverse</param>
        /// <param name="length">Length of the transverse</param>
        /// <param name="radiused">Flag stored with the zone target indicating whether or not the target is radiused</param>
        /// <returns>Zone target for a Transverse</returns>
        public static ZoneTarget BuildTransverse(ZonalCalBlock zonalCalBlock, CalBlockSides stream, string name, esgPoint point, double angle, double width, double length, bool radiused)
        {
            ZoneTarget target = new ZoneTarget(zonalCalBlock, name, CalBlockTargetTypes.Transverse, stream, CalBlockSides.Center, point, angle, width, length, 0, 0, radiused);
            RenderSurface tempSurface = new RenderSurface();
            tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.CenterEdges);
            esgTargetNotch sideTargetNotch = new esgTargetNotch();
            sideTargetNotch.StartPoint = point;
            sideTargetNotch.Angle = 90d - angle;
            sideTargetNotch.NotchType = NotchTypes.Groove;
            sideTargetNotch.BoreSize = width;
            sideTargetNotch.ZLength = length;
            // The rendered notch is always radiused, whatever flag is passed. The flag is only
            // stored on the ZoneTarget.
            sideTargetNotch.Radiused = true;
            sideTargetNotch.Selectable = false;
            sideTargetNotch.Reflective = true;
            sideTargetNotch.ExtrudeFrom = ExtrudeFromModes.Base;
            sideTargetNotch.ExtrudeDepth = length;
            sideTargetNotch.UpdateDynamics(tempSurface);
            target.SideTarget = sideTargetNotch;
            return target;
        }
        /// <summary>
        /// Create a WT strip using this builder's settings.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <returns>Zone target for a WT strip</returns>
        public ZoneTarget BuildWTStrip(ZonalCalBlock zonalCalBlock)
        {
            return BuildWTStrip(zonalCalBlock, _width, _length, _depth);
        }
        /// <summary>
        /// Create a WT strip target.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="width">Width of the strip target</param>
        /// <param name="length">Length of the strip target</param>
        /// <param name="depth">Depth of the strip target</param>
        /// <returns>Zone target for a WT strip</returns>
        public static ZoneTarget BuildWTStrip(ZonalCalBlock zonalCalBlock, double width, double length, double depth)
        {
            esgPoint location = new esgPoint(0d, -depth);
            // The strip is fixed at 270 degrees in the centre section, with its depth measured
            // down from the top surface.
            ZoneTarget target = new ZoneTarget(zonalCalBlock, "WT Strip", CalBlockTargetTypes.WTStrip, CalBlockSides.Center, CalBlockSides.Center, location, 270.0d, width, length, depth, 0, false);
            RenderSurface tempSurface = new RenderSurface();
            tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.CenterEdges);
            esgTargetNotch sideTargetNotch = new esgTargetNotch();
            sideTargetNotch.StartPoint = location;
            sideTargetNotch.NotchType = NotchTypes.Groove;
            // The rendered strip width comes from the block's overlap width, doubled, and not from
            // the width parameter. The width is only stored on the ZoneTarget.
            sideTargetNotch.BoreSize = zonalCalBlock.OverlapWidth * 2; 
            sideTargetNotch.Angle = 90d;
            sideTargetNotch.ZLength = length;
            sideTargetNotch.Selectable = false;
            sideTargetNotch.Reflective = true;
            sideTargetNotch.ExtrudeFrom = ExtrudeFromModes.Base;
            sideTargetNotch.ExtrudeDepth = length;
            sideTargetNotch.UpdateDynamics(tempSurface);
            target.SideTarget = sideTargetNotch;
            return target;
        }
        /// <summary>
        /// Create a side drilled hole target using this builder's settings.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="name">Name of the target</param>
        /// <param name="stream">Stream to create the target</param>
        /// <returns>Zone target for a side drilled hole</returns>
        public ZoneTarget BuildSDH(ZonalCalBlock zonalCalBlock, string name, CalBlockSides stream)
        {
            esgPoint location = new esgPoint(0d, -_depth);
            return BuildSDH(zonalCalBlock, stream, name, location, _width, _length, _depth);
        }
        /// <summary>
        /// Create a side drilled hole target.
        /// </summary>
        /// <param name="zonalCalBlock">Zonal calibration block to create the target in</param>
        /// <param name="stream">Stream of the target</param>
        /// <param name="name">Name of the target</param>
        /// <param name="point">Location of the target</param>
        /// <param name="width">Diameter of the target</param>
        /// <param name="length">Length of the target</param>
        /// <param name="depth">Depth of the target</param>
        /// <returns>Zone target for a side drilled hole</returns>
        public static ZoneTarget BuildSDH(ZonalCalBlock zonalCalBlock, CalBlockSides stream, string name, esgPoint point, double width, double length, double depth)
        {
            ZoneTarget target = new ZoneTarget(zonalCalBlock, name, CalBlockTargetTypes.SideDrilledHole, stream, CalBlockSides.Center, point, 0.0d, width, length, depth, 0, false);
            RenderSurface tempSurface = new RenderSurface();
            tempSurface.Layers.CurrentLayer.Add(zonalCalBlock.CenterEdges);
            // Downstream holes extrude in the negative Z direction. ExtrudeFrom Center and the
            // negated length make the hole grow to the opposite side. The ZoneTarget keeps the
            // positive length.
            if (stream == CalBlockSides.Downstream)
                length = -length;
            esgTargetSideHole sdh = new esgTargetSideHole();
            sdh.Center = point;
            sdh.BoreSize = width;
            sdh.ZLength = length;
            sdh.Reflective = true;
            sdh.ExtrudeFrom = ExtrudeFromModes.Center;
            sdh.ExtrudeDepth = length;
            target.SideTarget = sdh;
            return target;
        }
        /// <summary>
        /// Make a clone of a zone target for usage by a zone instead of the zonal calibration block directly.
        /// </summary>
        /// <param name="source">Zone target to copy from</param>
        /// <param name="zonalCalBlock">Zonal calibration block to clone into</param>
        /// <returns>New zone target</returns>
        public static ZoneTarget CloneTarget(ZoneTarget source, ZonalCalBlock zonalCalBlock)
        {
            // Types that match no branch return null, and in that case the block properties below
            // are not copied.
            ZoneTarget newTarget = null;
            if (source.Type == CalBlockTargetTypes.Center)
            {
                newTarget = BuildCenter(zonalCalBlock, source.Width, source.Length);
            }
            else if (IsTargetFBH(source.Type))
            {
                newTarget = BuildFBH(zonalCalBlock, source.Stream, source.Section, source.Type, source.Name, new esgPoint(source.X, source.Y), source.Angle, source.Width);
            }
            else if (source.Type == CalBlockTargetTypes.CapNotch || source.Type == CalBlockTargetTypes.CapHAZ)
            {
                newTarget = BuildCapNotch(zonalCalBlock, source.Stream, source.Type, source.Name, new esgPoint(source.X, source.Y), source.Angle, source.Width, source.Length, source.Depth, source.Radiused);
            }
            else if (source.Type == CalBlockTargetTypes.RootNotch || source.Type == CalBlockTargetTypes.RootHAZ)
            {
                newTarget = BuildRootNotch(zonalCalBlock, source.Stream, source.Type, source.Name, new esgPoint(source.X, source.Y), source.Angle, source.Width, source.Length, source.Depth, source.Radiused);
            }
            else if (IsTargetTOFD(source.Type))
            {
                newTarget = BuildTOFD(zonalCalBlock, source.Stream, source.Name, new esgPoint(source.X, source.Y), source.Angle, source.Width, source.Length, source.NotchAngle);
            }
            else if (IsTargetTransverse(source.Type))
            {
                newTarget = BuildTransverse(zonalCalBlock, source.Stream, source.Name, new esgPoint(source.X, source.Y), source.Angle, source.Width, source.Length, source.Radiused);
            }
            else if (IsTargetSDH(source.Type))
            {
                newTarget = BuildSDH(zonalCalBlock, source.Stream, source.Name, new esgPoint(source.X, source.Y), source.Width, source.Length, source.Depth);
            }
            else if (source.Type == CalBlockTargetTypes.WTStrip)
            {
                newTarget = BuildWTStrip(zonalCalBlock, source.Width, source.Length, source.Depth);
            }
            else if (IsTargetSlot(source.Type))
            {
                newTarget = BuildSlot(zonalCalBlock, source.Stream, source.Type, source.Name, new esgPoint(source.X, source.Y), source.Angle, source.Width, source.Length, source.Depth, source.Radiused, source.NotchAngle);
            }
            if (newTarget != null)
            {
                // These are set after building, because the builders take no arguments for them.
                // Section overrides the value that BuildFBH derived, and Radiused also overrides
                // the forced radius of the transverse notch.
                newTarget.Section = source.Section;
                newTarget.ZoneName = source.ZoneName;
                newTarget.Manual = source.Manual;
                newTarget.SymmetricCopy = source.SymmetricCopy;
                newTarget.Radiused = source.Radiused;
                newTarget.Position = source.Position;
            }
            return newTarget;
        }
        /// <summary>
        /// Return whether or not the target type is a notch.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetNotch(CalBlockTargetTypes type)
        {
            // Center counts as a notch here, although it has no cap or root form.
            return
                type == CalBlockTargetTypes.CapNotch ||
                type == CalBlockTargetTypes.RootNotch ||
                type == CalBlockTargetTypes.CapHAZ ||
                type == CalBlockTargetTypes.RootHAZ ||
                type == CalBlockTargetTypes.Center;
        }
        /// <summary>
        /// Return whether or not the target type is a FBH.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetFBH(CalBlockTargetTypes type)
        {
            return
                type == CalBlockTargetTypes.Fill ||
                type == CalBlockTargetTypes.HotPass ||
                type == CalBlockTargetTypes.Volumetric ||
                type == CalBlockTargetTypes.VolumetricRoot ||
                type == CalBlockTargetTypes.RootFill ||
                type == CalBlockTargetTypes.CenterLine ||
                type == CalBlockTargetTypes.CrossPenetration;
        }
        /// <summary>
        /// Return whether or not the target type is Fill.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetFill(CalBlockTargetTypes type)
        {
            return
                type == CalBlockTargetTypes.Fill ||
                type == CalBlockTargetTypes.RootFill ||
                type == CalBlockTargetTypes.HotPass ||
                type == CalBlockTargetTypes.CenterLine ||
                type == CalBlockTargetTypes.CrossPenetration;
        }
        /// <summary>
        /// Return whether or not the target type is a volumetric.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetVolumetric(CalBlockTargetTypes type)
        {
            return type == CalBlockTargetTypes.Volumetric || type == CalBlockTargetTypes.VolumetricRoot;
        }
        /// <summary>
        /// Return whether or not the target type is a slot.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetSlot(CalBlockTargetTypes type)
        {
            return type == CalBlockTargetTypes.Slot;
        }
        /// <summary>
        /// Return whether or not the target type is a TOFD.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetTOFD(CalBlockTargetTypes type)
        {
            return type == CalBlockTargetTypes.TOFD;
        }
        /// <summary>
        /// Return whether or not the target type is a Transverse.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetTransverse(CalBlockTargetTypes type)
        {
            return type == CalBlockTargetTypes.Transverse;
        }
        /// <summary>
        /// Return whether or not the target type is a miscellaneous target, which is neither notch, FBH, TOFD, nor Transverse.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetMisc(CalBlockTargetTypes type)
        {
            return type == CalBlockTargetTypes.WTStrip || type == CalBlockTargetTypes.SideDrilledHole;
        }
        /// <summary>
        /// Return whether or not the target type is a side drilled hole.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetSDH(CalBlockTargetTypes type)
        {
            return type == CalBlockTargetTypes.SideDrilledHole;
        }
        /// <summary>
        /// Return whether or not the target type is a hole (FBH or SDH).
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetHole(CalBlockTargetTypes type)
        {
            return IsTargetFBH(type) || IsTargetSDH(type);
        }
        /// <summary>
        /// Return whether or not the target type is Fill or RootFill.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetStrictlyFill(CalBlockTargetTypes type)
        {
            return type == CalBlockTargetTypes.Fill || type == CalBlockTargetTypes.RootFill;
        }
        /// <summary>
        /// Return whether or not the target type is a notch, HP, CL, or CP.
        /// </summary>
        /// <param name="type">The target type to check</param>
        public static bool IsTargetNotchHPCLCP(CalBlockTargetTypes type)
        {
            return
                type == CalBlockTargetTypes.CapNotch ||
                type == CalBlockTargetTypes.RootNotch ||
                type == CalBlockTargetTypes.CapHAZ ||
                type == CalBlockTargetTypes.RootHAZ ||
                type == CalBlockTargetTypes.Center ||
                type == CalBlockTargetTypes.HotPass ||
                type == CalBlockTargetTypes.CenterLine ||
                type == CalBlockTargetTypes.CrossPenetration;
        }
        /// <summary>
        /// Return whether or not the target is an ID target by looking at its angle.
        /// </summary>
        /// <param name="type">The target type to check</param>
        /// <param name="angle">The angle to check</param>
        public static bool IsTargetID(CalBlockTargetTypes type, double angle)
        {

            // ID targets are decided by angle. Fill, hot pass, volumetric, TOFD and transverse
            // count when the angle lies outside ±90, while root fill and volumetric root count
            // when it lies inside. Root notches, root HAZ, centre line and cross penetration
            // always count. An angle of exactly ±90 never qualifies for the angle-based types.
            return
                (type == CalBlockTargetTypes.Fill && (angle < -90 || angle > 90)) ||
                (type == CalBlockTargetTypes.HotPass && (angle < -90 || angle > 90)) ||
                (type == CalBlockTargetTypes.RootNotch) ||
                (type == CalBlockTargetTypes.RootFill && (angle > -90 && angle < 90)) ||
                (type == CalBlockTargetTypes.RootHAZ) ||
                (type == CalBlockTargetTypes.CenterLine) ||
                (type == CalBlockTargetTypes.CrossPenetration) ||
                (type == CalBlockTargetTypes.VolumetricRoot && (angle > -90 && angle < 90)) ||
                (type == CalBlockTargetTypes.Volumetric && (angle < -90 || angle > 90)) ||
                (type == CalBlockTargetTypes.TOFD && (angle < -90 || angle > 90)) ||
                (type == CalBlockTargetTypes.Transverse && (angle < -90 || angle > 90));
        }
        // XML
        /// <summary>
        /// Create an XML node to store the zone target builder's settings.
        /// </summary>
        /// <param name="doc">XML document to save the node into</param>
        /// <param name="nodeName">XML node name to use</param>
        /// <returns>XML node with settings</returns>
        public XmlElement BuildXMLNode(XmlDocument doc, string nodeName)
        {
            XmlElement node = doc.CreateElement(nodeName);
            sytarexXML.AddAttribute(node, "Enabled", _enabled);
            sytarexXML.AddAttribute(node, "Name", _name);
            sytarexXML.AddAttribute(node, "Width", _width);
            sytarexXML.AddAttribute(node, "Depth", _depth);
            sytarexXML.AddAttribute(node, "Length", _length);
            sytarexXML.AddAttribute(node, "Angle", _angle);
            sytarexXML.AddAttribute(node, "Angle2", _angle2);
            sytarexXML.AddAttribute(node, "Angle3", _angle3);
            return node;
        }
        /// <summary>
        /// Load the zone target builder settings using an XML node.
        /// </summary>
        /// <param name="node">XML node to load settings from</param>
        public void XMLNodeLoad(XmlElement node)
        {
            // Missing attributes load as disabled, with zero sizes and 45-degree angles. The
            // constructor defaults the angles to 0, so a node saved without angles reloads
            // differently from a newly constructed builder.
            _enabled = node.GetAttributeBool("Enabled", false);
            _name = node.GetAttribute("Name");
            _width = node.GetAttributeDouble("Width", 0);
            _depth = node.GetAttributeDouble("Depth", 0);
            _length = node.GetAttributeDouble("Length", 0);
            _angle = node.GetAttributeDouble("Angle", 45);
            _angle2 = node.GetAttributeDouble("Angle2", 45);
            _angle3 = node.GetAttributeDouble("Angle3", 45);
        }
    }
}
