/*
 * Models one target on a zonal calibration block as a set of stored numbers plus a side-view
 * graphic, and keeps the two in step. Geometry setters ignore unchanged values. Otherwise they
 * write the new value into the side graphic when it is a matching line, hole or notch type, then
 * call CompleteTarget. CompleteTarget derives the top-view graphic and, for notches and flat
 * holes, a 3D primitive placed at the target's position along the block. RenderSideDims reads the
 * side graphic's corners through GetSideTargetGeo and lays out dimension and angle annotations on
 * a layer, with a separate layout for each target type and face. XmlSave and XMLLoad write the
 * target as attributes of a ZoneTarget element and rebuild it from them; XMLLoad hands
 * construction to ZoneTargetBuilder and applies the position last.
 */
using MiraRa;
using MiraRa.Primitives;
using SYTAREX.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// The constructors only store numbers. The side graphic is supplied later through SideTarget,
    /// and every geometry setter works on whatever graphic is stored at that moment, leaving it
    /// untouched when it is not of the matching type.
    /// </summary>
    public class ZoneTarget
    {
        /// <summary>
        /// The owning block. Its PositionFrom, TotalLength, Thickness and OverlapWidth are read
        /// when converting positions and when placing dimensions.
        /// </summary>
        ZonalCalBlock _calBlock;
        bool _manual;
        bool _symmetricCopy;
        String _name;

        String _zoneName;
        CalBlockTargetTypes _type;

        double _x;
        double _y;
        double _angle;
        double _width;
        double _length;
        double _depth;

        Double _notchAngle;
        bool _radiused;

        /// <summary>
        /// Distance along the block's length. CompleteTarget uses it as the Z of the flat-hole
        /// cylinder and as the centre of the notch prism.
        /// </summary>
        double _position;
        CalBlockSides _stream;
        CalBlockSides _section;

        /// <summary>
        /// Side-view graphic. Its concrete type (notch, flat hole, side hole or line) selects the
        /// branch taken in every setter, in CompleteTarget and in GetSideTargetGeo.
        /// </summary>
        esgGraphic _sideTarget;
        /// <summary>
        /// Top-view graphic. CompleteTarget replaces it with a new object on each rebuild rather
        /// than updating it.
        /// </summary>
        esgGraphic _topTarget;

        /// <summary>
        /// Stores every argument as given, with no range checks and no graphic built. _position
        /// starts at zero; Manual, ZoneName and SymmetricCopy start at their defaults.
        /// </summary>
        public ZoneTarget(ZonalCalBlock calBlock, String name, CalBlockTargetTypes type, CalBlockSides stream, CalBlockSides section, double x, double y, double angle, double width, double length, double depth, double notchAngle = 0.0, bool radiused = false)
        {
            _calBlock = calBlock;
            _name = name;
            _type = type;
            _stream = stream;
            _section = section;
            _x = x;
            _y = y;
            _angle = angle;
            _width = width;
            _length = length;
            _depth = depth;
            _notchAngle = notchAngle;
            _radiused = radiused;
        }

        /// <summary>
        /// Same as the coordinate overload, but X and Y are taken from the point.
        /// </summary>
        public ZoneTarget(ZonalCalBlock calBlock, String name, CalBlockTargetTypes type, CalBlockSides stream, CalBlockSides section, esgPoint point, double angle, double width, double length, double depth, double notchAngle = 0.0, bool radiused = false)
        {
            _calBlock = calBlock;
            _name = name;
            _type = type;
            _stream = stream;
            _section = section;
            _x = point.X;
            _y = point.Y;
            _angle = angle;
            _width = width;
            _length = length;
            _depth = depth;
            _notchAngle = notchAngle;
            _radiused = radiused;
        }
        /// <summary>
        /// Manual, Name, ZoneName and Type are plain stored values that are saved and loaded;
        /// setting them rebuilds nothing.
        /// </summary>
        public bool Manual
        {
            get { return _manual; }
            set
            {
                _manual = value;
            }
        }

        public String Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        public String ZoneName
        {
            get { return _zoneName; }
            set
            {
                _zoneName = value;
            }
        }

        public CalBlockTargetTypes Type
        {
            get { return _type; }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Returns early when the value is unchanged, so no rebuild happens. Otherwise it moves the
        /// line's start or the side hole's centre, then rebuilds the derived graphics; any other
        /// graphic type keeps its old coordinates but still goes through CompleteTarget.
        /// </summary>
        public double X
        {
            get { return _x; }
            set
            {
                if (value == _x)
                    return;

                _x = value;

                if (_sideTarget is esgTargetLine)
                {
                    esgTargetLine targetLine = (esgTargetLine)_sideTarget;
                    targetLine.Start.X = value;
                }
                else if (_sideTarget is esgTargetSideHole)
                {
                    esgTargetSideHole targetHole = (esgTargetSideHole)_sideTarget;
                    targetHole._Center.X = value;
                }

                this.CompleteTarget();
            }
        }

        /// <summary>
        /// Mirrors X for the vertical coordinate.
        /// </summary>
        public double Y
        {
            get { return _y; }
            set
            {
                if (value == _y)
                    return;

                _y = value;

                if (_sideTarget is esgTargetLine)
                {
                    esgTargetLine targetLine = (esgTargetLine)_sideTarget;
                    targetLine.Start.Y = value;


                }
                else if (_sideTarget is esgTargetSideHole)
                {
                    esgTargetSideHole targetHole = (esgTargetSideHole)_sideTarget;
                    targetHole._Center.Y = value;
                }

                this.CompleteTarget();
            }
        }

        /// <summary>
        /// Only a line graphic takes the new angle; hole graphics ignore it, but CompleteTarget
        /// still runs.
        /// </summary>
        public double Angle
        {
            get { return _angle; }
            set
            {
                if (value == _angle)
                    return;

                _angle = value;

                if (_sideTarget is esgTargetLine)
                {
                    esgTargetLine targetLine = (esgTargetLine)_sideTarget;
                    targetLine.Angle = value;
                }

                CompleteTarget();
            }
        }

        /// <summary>
        /// Folds the angle below 90 for display while keeping exactly 90 as 90. For example, 135
        /// gives 45, 180 and 270 give 0, and because C# % keeps the sign, -30 stays -30.
        /// </summary>
        public double AngleReadable
        {
            get
            {
                if (_angle == 90)
                    return 90;
                else
                    return _angle % 90;
            }
        }

        /// <summary>
        /// Width sets the bore size on both line and side-hole graphics. Through CompleteTarget it
        /// also sets the flat-hole cylinder radius to Width/2.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                if (value == _width)
                    return;

                _width = value;

                if (_sideTarget is esgTargetLine)
                {
                    esgTargetLine targetLine = (esgTargetLine)_sideTarget;

                    targetLine.BoreSize = value;
                }
                else if (_sideTarget is esgTargetSideHole)
                {
                    esgTargetSideHole targetHole = (esgTargetSideHole)_sideTarget;

                    targetHole.BoreSize = value;
                }

                this.CompleteTarget();
            }
        }

        public double Depth
        {
            get
            {
                // The test reduces to this: notch types, WTStrip and SideDrilledHole return the
                // stored _depth. Every other type reads its depth back from a line graphic's
                // Length, and gets 0 when the graphic is not a line.
                if (!(!ZoneTargetBuilder.IsTargetNotch(_type) && _type != CalBlockTargetTypes.WTStrip) || _type == CalBlockTargetTypes.SideDrilledHole)
                    return _depth;
                else if(_sideTarget is esgTargetLine)
                {
                    esgTargetLine targetLine = (esgTargetLine)_sideTarget;
                    return targetLine.Length;
                }
                return 0;
            }
            // Only stores the value and rebuilds; the graphic is not touched. For types outside
            // the group above, the getter therefore keeps returning the line length.
            set
            {
                if (value == _depth)
                    return;

                _depth = value;

                CompleteTarget();
            }
        }

        public double Length
        {
            get
            {
                // Flat-bottom hole types report their width as their length, so the stored _length
                // is not visible through this getter for them.
                if (ZoneTargetBuilder.IsTargetFBH(_type))
                    return _width;
                else
                    return _length;
            }
            set 
            {
                // The comparison uses the stored _length, not what the getter returns. For FBH
                // types, assigning the value the getter reported can therefore still change
                // _length.
                if (value == _length)
                    return;

                _length = value;

                // A line graphic takes the value as its Length; a side hole takes it as its
                // ZLength.
                if (_sideTarget is esgTargetLine)
                {
                    esgTargetLine targetLine = (esgTargetLine)_sideTarget;
                    targetLine.Length = value;
                }
                else if (_sideTarget is esgTargetSideHole)
                {
                    esgTargetSideHole targetHole = (esgTargetSideHole)_sideTarget;
                    targetHole.ZLength = value;
                }

                CompleteTarget();
            }
        }

        public double Position
        {
            get { return _position; }
            set
            {
                if (value == _position)
                    return;

                _position = value;

                // Both the graphic's position and its extrusion start follow the new position.
                if (_sideTarget is esgTargetLine)
                {
                    esgTargetLine targetLine = (esgTargetLine)_sideTarget;
                    targetLine.Position = value;

                    targetLine.ExtrudeZ = value;
                }
                else if (_sideTarget is esgTargetSideHole)
                {
                    esgTargetSideHole targetHole = (esgTargetSideHole)_sideTarget;
                    targetHole.Position = value;

                    targetHole.ExtrudeZ = value;
                }


                CompleteTarget();
            }
        }

        /// <summary>
        /// Converts between the stored position and a position measured from the DS end. With
        /// TotalLength 500, a stored 120 reads as 380 when PositionFrom is DS, and setting 380
        /// stores 120.
        /// </summary>
        public double PositionRelative
        {
            get 
            {
                double position = _position;

                if (_calBlock.PositionFrom == PositionFrom.DS)
                    position = _calBlock.TotalLength - position;
                return position;
            }
            set 
            {
                double positionRelative = value;
                if (_calBlock.PositionFrom == PositionFrom.DS)
                    positionRelative = _calBlock.TotalLength - positionRelative;
                // Goes through Position so that the graphic update and rebuild still happen.
                this.Position = positionRelative;
            }
        }

        /// <summary>
        /// Only a notch graphic carries the notch angle. The value also sets the span of the TOFD
        /// angle arc in RenderSideDims.
        /// </summary>
        public double NotchAngle
        {
            get { return _notchAngle; }
            set
            {
                if (value == _notchAngle)
                    return;

                _notchAngle = value;

                if (_sideTarget is esgTargetNotch)
                    ((esgTargetNotch)_sideTarget).NotchAngle = value;

                CompleteTarget();
            }
        }

        /// <summary>
        /// Like NotchAngle, it is applied only to notch graphics before the rebuild.
        /// </summary>
        public bool Radiused
        {
            get { return _radiused; }
            set
            {
                if (value == _radiused)
                    return;

                _radiused = value;

                if (_sideTarget is esgTargetNotch)
                    ((esgTargetNotch)_sideTarget).Radiused = value;

                CompleteTarget();
            }
        }

        /// <summary>
        /// Stream and Section are only stored and saved; changing them rebuilds nothing.
        /// </summary>
        public CalBlockSides Stream
        {
            get { return _stream; }
            set
            {
                _stream = value;
            }
        }

        public CalBlockSides Section
        {
            get { return _section; }
            set
            {
                _section = value;
            }
        }

        /// <summary>
        /// The getter returns the result of Clone() rather than the stored instance. The setter
        /// stores the graphic as given and does not call CompleteTarget, so the top view reflects
        /// the old graphic until a rebuild runs.
        /// </summary>
        public esgGraphic SideTarget
        {
            get { return _sideTarget.Clone(); }
            set
            {
                _sideTarget = value;
            }
        }

        public esgGraphic TopTarget
        {
            // Needs CompleteTarget or this setter to have run first, because the getter clones the
            // stored field.
            get { return _topTarget.Clone(); }
            set
            {
                _topTarget = value;
            }
        }

        public bool SymmetricCopy
        {
            get { return _symmetricCopy; }
            set
            {
                _symmetricCopy = value;
            }
        }

        /// <summary>
        /// Closes an outline so that it has a square corner. When the first and last points already
        /// share an X or a Y, the outline is simply closed. Otherwise one corner of the bounding
        /// box of those two points is appended before closing.
        /// </summary>
        private esgPolyline SquareClosedPolygon(esgPolyline poly, double angle)
        {
            esgPolyline converted = poly.Clone() as esgPolyline;

            esgPoint lastSlot = converted.FirstPoint;
            esgPoint lastSlotTop = converted.LastPoint;

            if (lastSlot.X == lastSlotTop.X || lastSlot.Y == lastSlotTop.Y)
            {
                converted.ClosePolygon();
                return converted;
            }

            // Bounding box of only the two end points; its corners are the candidates for the
            // added point.
            esgPolyline orgPoly = new esgPolyline(new esgPoint[] { poly.Start, poly.LastPoint });
            esgRectangle box = orgPoly.BoundingRectangle();

            esgLine polyLine = new esgLine(converted.Start, converted.LastPoint);

            // Orders the chord left to right so that its angle picks which diagonal pair of box
            // corners is used.
            if(polyLine.Start.X > polyLine.End.X)
                polyLine = new esgLine(polyLine.End, polyLine.Start);

            // A chord angle over 180 switches to the TopRight/BottomLeft pair instead of
            // TopLeft/BottomRight.
            esgPoint topLeft = polyLine.Angle > 180 ? box.TopRight : box.TopLeft;
            esgPoint bottomRight = polyLine.Angle > 180 ? box.BottomLeft : box.BottomRight;

            // An angle argument under 180 takes the upper corner of the chosen pair; otherwise the
            // lower corner is used.
            esgPoint outCorner = angle < 180 ? topLeft : bottomRight;

            converted.Points.Add(outCorner);

            converted.ClosePolygon();

            return converted;
        }
        /// <summary>
        /// Boundaries with fewer than five points are squared off through SquareClosedPolygon;
        /// longer ones are used as a closed copy of the boundary.
        /// </summary>
        private esgPolyline GetNotch3DPolyOutline(esgTargetNotch notch)
        {
            esgPolyline result = notch.Boundary.Clone() as esgPolyline;
            result.ClosePolygon();


            if (notch.Boundary.Points.Count < 5)
            {
                return SquareClosedPolygon(notch.Boundary, notch.Angle);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the derived geometry from the current side graphic. Only notches and flat holes
        /// get a 3D primitive, side holes get only a top view, and any other graphic type leaves
        /// _topTarget as it was.
        /// </summary>
        public void CompleteTarget()
        {
            if (_sideTarget is esgTargetNotch)
            {
                esgTargetNotch notch = (esgTargetNotch)_sideTarget;
                // The top view is a new object copied from the side graphic at this call, so later
                // changes to the side graphic need another CompleteTarget.
                esgTargetNotchTop notchTop = new esgTargetNotchTop();
                notchTop.Copy(notch);
                _topTarget = notchTop;

                esgPolyline topOutline3D = notch.Boundary.Clone() as esgPolyline;
                topOutline3D.ClosePolygon();

                topOutline3D = GetNotch3DPolyOutline(notch);
                // Centres the extrusion on the position. For example, position 100 and length 20
                // extrude from Z 90 over a depth of 20, reaching 110.
                topOutline3D.ExtrudeZ = _position - _length/2;
                topOutline3D.ExtrudeDepth = _length;
                notch.Primative = new esg3DPolygon(topOutline3D);
            }
            else if (_sideTarget is esgTargetFlatHole)
            {
                esgTargetFlatHole flatHole = (esgTargetFlatHole)_sideTarget;

                esgTargetFlatHoleTop flatHoleTop = new esgTargetFlatHoleTop();
                flatHoleTop.Copy(flatHole);
                _topTarget = flatHoleTop;

                // The cylinder axis runs from the hole's start to its end at Z equal to the
                // position, with radius half the width.
                flatHole.Primative = new esg3DCylinder(new esgPoint(flatHole.Start.X, flatHole.Start.Y, _position), new esgPoint(flatHole.End.X, flatHole.End.Y, _position), _width/2, 36);
            }
            else if (_sideTarget is esgTargetSideHole)
            {
                // Side holes get only a top view here; the Position setter sets their extrusion Z
                // directly.
                esgTargetSideHole sideHole = (esgTargetSideHole)_sideTarget;

                esgTargetSideHoleTop flatHoleTop = new esgTargetSideHoleTop();
                flatHoleTop.Copy(sideHole);
                _topTarget = flatHoleTop;
            }
        }

        /// <summary>
        /// Draws the side-view dimensions. Geometry comes from GetSideTargetGeo, and a branch for
        /// each target type builds linear dimensions into a list while adding angle arcs straight
        /// to the layer. A final pass drops zero-length dimensions and applies shared scaling.
        /// </summary>
        public void RenderSideDims(esgLayer layer)
        {
            List<esgDimension> dims = new List<esgDimension>();

            double startX;
            double startY;
            double endX;
            double endY;
            double angle;
            double endInsideX;
            double endOutsideX;
            double endTopY;
            double endBottomY;
            double startInsideX;
            double startOutsideX;
            double startTopY;
            double startBottomY;
            double locationX;
            double locationY;
            double depth;
            GetSideTargetGeo(out startX, out startY, out endX, out endY, out angle, out endInsideX, out endOutsideX, out endTopY, out endBottomY, out startInsideX, out startOutsideX, out startTopY, out startBottomY, out locationX, out locationY, out depth);

            // Center targets get three dimensions: full width, half width to the centre, and depth
            // at the left edge X = -Width/2, all on the Y = 0 face with distinct bar heights.
            if (Type == CalBlockTargetTypes.Center)
            {
                esgDimension dim = new esgDimension();
                dim.Line.Start = new esgPoint(-Width / 2, 0);
                dim.Line.End = new esgPoint(Width / 2, 0);
                dim.BarHeight = 2;

                dims.Add(dim);

                dim = new esgDimension();
                dim.Line.Start = new esgPoint(-Width / 2, 0);
                dim.Line.End = new esgPoint(0, 0);
                dim.BarHeight = 4;

                dims.Add(dim);

                dim = new esgDimension();
                dim.Line.Start = new esgPoint(-Width / 2, 0);
                dim.Line.End = new esgPoint(-Width / 2, -Depth);
                dim.BarHeight = -2;

                dims.Add(dim);
            }
            else if (Type == CalBlockTargetTypes.TOFD)
            {
                // An end point at Y = 0 means the target is on the Y = 0 face. Otherwise the same
                // dimensions are drawn on the opposite face at Y = -Thickness, with the bar
                // offsets' signs flipped.
                if (endY == 0)
                {
                    esgDimension dimension = new esgDimension();
                    dimension.Line.Start = new esgPoint(0, 0);
                    dimension.Line.End = new esgPoint(endInsideX, 0);
                    dimension.BarHeight = -4;

                    dims.Add(dimension);

                    dimension = new esgDimension();
                    dimension.Line.Start = new esgPoint(-endInsideX, 0);
                    dimension.Line.End = new esgPoint(endInsideX, 0);
                    dimension.BarHeight = -2;

                    dims.Add(dimension);

                    dimension = new esgDimension();
                    dimension.Line.Start = new esgPoint(-Width / 2, 0);
                    dimension.Line.End = new esgPoint(-Width / 2, -Depth);
                    dimension.BarHeight = -2;

                    dims.Add(dimension);

                    // Arc of radius 5 at the location point, running from -Angle to NotchAngle -
                    // Angle, so it spans the notch angle.
                    esgAngle angleDim = new esgAngle();
                    angleDim.Center = new esgPoint(locationX, locationY);
                    angleDim.Start = angleDim.Center.Project(5, -_angle);
                    angleDim.End = angleDim.Center.Project(5, _notchAngle - _angle);
                    angleDim.TextScale = .5F;
                    angleDim.LineScale = .5F;

                    layer.Add(angleDim);
                }
                else
                {
                    esgDimension dimension = new esgDimension();
                    dimension.Line.Start = new esgPoint(0, -_calBlock.Thickness);
                    dimension.Line.End = new esgPoint(endInsideX, -_calBlock.Thickness);
                    dimension.BarHeight = 4;

                    dims.Add(dimension);

                    dimension = new esgDimension();
                    dimension.Line.Start = new esgPoint(-endInsideX, -_calBlock.Thickness);
                    dimension.Line.End = new esgPoint(endInsideX, -_calBlock.Thickness);
                    dimension.BarHeight = 2;

                    dims.Add(dimension);

                    dimension = new esgDimension();
                    dimension.Line.End = new esgPoint(-Width / 2, Depth - _calBlock.Thickness);
                    dimension.Line.Start = new esgPoint(-Width / 2, -_calBlock.Thickness);
                    dimension.BarHeight = 2;

                    dims.Add(dimension);

                    esgAngle angleDim = new esgAngle();
                    angleDim.Center = new esgPoint(locationX, locationY);
                    // On the far face the arc is mirrored by measuring from 180 - Angle.
                    angleDim.Start = angleDim.Center.Project(5, 180 - _angle);
                    angleDim.End = angleDim.Center.Project(5, -_notchAngle + 180 - _angle);
                    angleDim.TextScale = .5F;
                    angleDim.LineScale = .5F;

                    layer.Add(angleDim);

                }


            }
            else if (Type == CalBlockTargetTypes.Transverse)
            {
                // Transverse uses the Center layout on the Y = 0 face, and a mirrored copy rising
                // from Y = -Thickness otherwise.
                if (endY == 0)
                {
                    esgDimension dim = new esgDimension();
                    dim.Line.Start = new esgPoint(-Width / 2, 0);
                    dim.Line.End = new esgPoint(0, 0);
                    dim.BarHeight = 4;

                    dims.Add(dim);

                    dim = new esgDimension();
                    dim.Line.Start = new esgPoint(-Width / 2, 0);
                    dim.Line.End = new esgPoint(Width / 2, 0);
                    dim.BarHeight = 2;

                    dims.Add(dim);

                    dim = new esgDimension();
                    dim.Line.Start = new esgPoint(-Width / 2, 0);
                    dim.Line.End = new esgPoint(-Width / 2, -Depth);
                    dim.BarHeight = -2;

                    dims.Add(dim);
                }
                else
                {
                    esgDimension dim = new esgDimension();
                    dim.Line.Start = new esgPoint(-Width / 2, -_calBlock.Thickness);
                    dim.Line.End = new esgPoint(0, -_calBlock.Thickness);
                    dim.BarHeight = -4;

                    dims.Add(dim);

                    dim = new esgDimension();
                    dim.Line.Start = new esgPoint(-Width / 2, -_calBlock.Thickness);
                    dim.Line.End = new esgPoint(Width / 2, -_calBlock.Thickness);
                    dim.BarHeight = -2;

                    dims.Add(dim);

                    dim = new esgDimension();
                    dim.Line.Start = new esgPoint(-Width / 2, -_calBlock.Thickness);
                    dim.Line.End = new esgPoint(-Width / 2, Depth - _calBlock.Thickness);
                    dim.BarHeight = 2;

                    dims.Add(dim);
                }


            }
            else if (Type == CalBlockTargetTypes.WTStrip)
            {
                // Two vertical dimensions at the overlap line: the strip depth from the surface,
                // and the remaining material down to the far face. With thickness 20 and depth 5
                // they read 5 and 15.
                esgDimension dim = new esgDimension();

                dim = new esgDimension();
                dim.Line.Start = new esgPoint(_calBlock.OverlapWidth, -Depth);
                dim.Line.End = new esgPoint(_calBlock.OverlapWidth, 0);
                dim.BarHeight = -2;

                dims.Add(dim);

                dim = new esgDimension();
                dim.Line.Start = new esgPoint(_calBlock.OverlapWidth, -Depth);
                dim.Line.End = new esgPoint(_calBlock.OverlapWidth, -_calBlock.Thickness);
                dim.BarHeight = 2;

                dims.Add(dim);
            }
            else if (ZoneTargetBuilder.IsTargetNotch(Type))
            {

                // ID notches are dimensioned along Y = -Thickness and other notches along Y = 0.
                // Min and Max with 0 make each horizontal dimension run left to right to the
                // origin, whichever side the X lies on; for example, -3 gives a line from -3 to 0.
                if (ZoneTargetBuilder.IsTargetID(Type, Angle))
                {
                    esgDimension dimension = new esgDimension();

                    dimension = new esgDimension();
                    dimension.Line.Start = new esgPoint(Math.Min(0, startInsideX), -_calBlock.Thickness);
                    dimension.Line.End = new esgPoint(Math.Max(0, startInsideX), -_calBlock.Thickness);
                    dimension.BarHeight = -2;

                    dims.Add(dimension);

                    dimension = new esgDimension();
                    dimension.Line.Start = new esgPoint(Math.Min(0, endInsideX), -_calBlock.Thickness);
                    dimension.Line.End = new esgPoint(Math.Max(0, endInsideX), -_calBlock.Thickness);
                    dimension.BarHeight = -4;

                    dims.Add(dimension);

                    dimension = new esgDimension();
                    dimension.Line.Start = new esgPoint(Math.Min(0, locationX), -_calBlock.Thickness);
                    dimension.Line.End = new esgPoint(Math.Max(0, locationX), -_calBlock.Thickness);
                    dimension.BarHeight = -6;

                    dims.Add(dimension);

                    // A slanted notch gets a dimension along its side plus an angle arc measured
                    // from vertical. A notch at a multiple of 90 gets only a vertical depth
                    // dimension at startX.
                    if (angle % 90 != 0)
                    {
                        dimension = new esgDimension();
                        dimension.Line.Start = new esgPoint(locationX, endTopY);
                        dimension.Line.End = new esgPoint(endX, endY);
                        dimension.BarHeight = 5;

                        dims.Add(dimension);

                        esgAngle angleDim = new esgAngle();
                        angleDim.Center = new esgPoint(startX, startY);
                        angleDim.Start = angleDim.Center.Project(5, 90);
                        angleDim.End = angleDim.Center.Project(5, angle + 180);
                        angleDim.TextScale = .5F;
                        angleDim.LineScale = .5F;

                        layer.Add(angleDim);
                    }
                    else
                    {
                        dimension = new esgDimension();
                        dimension.Line.Start = new esgPoint(startX, -_calBlock.Thickness);
                        dimension.Line.End = new esgPoint(startX, startY);
                        dimension.BarHeight = 2;

                        dims.Add(dimension);
                    }


                }
                else
                {
                    esgDimension dimension = new esgDimension();

                    dimension = new esgDimension();
                    dimension.Line.Start = new esgPoint(startInsideX, 0);
                    dimension.Line.End = new esgPoint(0, 0);
                    dimension.BarHeight = 2;

                    dims.Add(dimension);

                    dimension = new esgDimension();
                    dimension.Line.End = new esgPoint(0, 0);
                    dimension.Line.Start = new esgPoint(endInsideX, 0);
                    dimension.BarHeight = 4;

                    dims.Add(dimension);

                    dimension = new esgDimension();
                    dimension.Line.End = new esgPoint(0, 0);
                    dimension.Line.Start = new esgPoint(locationX, 0);
                    dimension.BarHeight = 6;

                    dims.Add(dimension);

                    if (angle % 90 != 0)
                    {
                        dimension = new esgDimension();
                        dimension.Line.Start = new esgPoint(locationX, startTopY);
                        dimension.Line.End = new esgPoint(endX, endY);
                        dimension.BarHeight = -5;

                        dims.Add(dimension);

                        esgAngle angleDim = new esgAngle();
                        angleDim.Center = new esgPoint(startX, startY);
                        angleDim.Start = angleDim.Center.Project(5, 270);
                        angleDim.End = angleDim.Center.Project(5, angle + 180);
                        angleDim.TextScale = .5F;
                        angleDim.LineScale = .5F;

                        layer.Add(angleDim);
                    }
                    else
                    {
                        dimension = new esgDimension();
                        dimension.Line.Start = new esgPoint(startX, 0);
                        dimension.Line.End = new esgPoint(startX, startY);
                        dimension.BarHeight = -2;

                        dims.Add(dimension);
                    }
                }

            }
            else
            {
                // Remaining types, such as flat holes: each of three reference points is tested. A
                // point on the dimensioned face gives a horizontal dimension to the origin; a
                // point off that face gives a vertical dimension at OverlapWidth.
                if (ZoneTargetBuilder.IsTargetID(Type, Angle))
                {
                    esgDimension dim = new esgDimension();

                    SortedDictionary<double, esgDimension> orderedDims = new SortedDictionary<double, esgDimension>();

                    SortedDictionary<double, esgDimension> outsideDims = new SortedDictionary<double, esgDimension>();


                    // The face test compares Y values rounded to two decimals against the
                    // document's subject-piece thickness, while the lines themselves are drawn at
                    // the block's Thickness.
                    if (Math.Round(startTopY, 2) == Math.Round(-Controller.Document.SubjectPiece.Thickness, 2))
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(startOutsideX, -_calBlock.Thickness);
                        dim.Line.End = new esgPoint(0, -_calBlock.Thickness);

                        // Face dimensions are split by side of the origin and keyed by their X.
                        // Two points with the same X therefore keep only the later dimension.
                        if (startOutsideX > 0)
                            outsideDims[startOutsideX] = dim;
                        else
                            orderedDims[startOutsideX] = dim;

                    }
                    else
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(_calBlock.OverlapWidth, startTopY);
                        dim.Line.End = new esgPoint(_calBlock.OverlapWidth, 0);
                        dim.BarHeight = -2;
                        dim.TextOnBar = false;
                        dims.Add(dim);
                    }

                    if (Math.Round(endTopY, 2) == Math.Round(-Controller.Document.SubjectPiece.Thickness, 2))
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(startInsideX, -_calBlock.Thickness);
                        dim.Line.End = new esgPoint(0, -_calBlock.Thickness);

                        if (startInsideX > 0)
                            outsideDims[startInsideX] = dim;
                        else
                            orderedDims[startInsideX] = dim;
                    }
                    else
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(_calBlock.OverlapWidth, endTopY);
                        dim.Line.End = new esgPoint(_calBlock.OverlapWidth, 0);
                        dim.BarHeight = -4;
                        dim.TextOnBar = false;
                        dims.Add(dim);

                    }

                    if (Math.Round(locationY, 2) == Math.Round(-Controller.Document.SubjectPiece.Thickness, 2))
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(endInsideX, -_calBlock.Thickness);
                        dim.Line.End = new esgPoint(0, -_calBlock.Thickness);

                        if (endInsideX > 0)
                            outsideDims[endInsideX] = dim;
                        else
                            orderedDims[endInsideX] = dim;
                    }
                    else
                    {

                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(_calBlock.OverlapWidth, locationY);
                        dim.Line.End = new esgPoint(_calBlock.OverlapWidth, 0);
                        dim.BarHeight = -6;
                        dim.TextOnBar = false;

                        dims.Add(dim);
                    }

                    // Stacks the face dimensions outward. Left-side ones, nearest the origin
                    // first, get -2, -4 and so on; right-side ones then continue in ascending X
                    // from the negated total. With left keys -5 and -2 and right keys 3 and 7, the
                    // bars are -2, -4, 6 and 8.
                    int barHeight = 0;
                    foreach (esgDimension lower in orderedDims.Values.Reverse())
                    {
                        lower.BarHeight = barHeight -= 2;
                        dims.Add(lower);
                    }

                    barHeight = -barHeight;
                    foreach (esgDimension higher in outsideDims.Values)
                    {
                        higher.BarHeight = barHeight += 2;
                        dims.Add(higher);
                    }

                    // Vertical dimension from the start point to the Y = 0 face, at a fixed bar of
                    // -10.
                    dim = new esgDimension();
                    dim.Line.End = new esgPoint(startX, startY);
                    dim.Line.Start = new esgPoint(startX, 0);
                    dim.BarHeight = -10;

                    dims.Add(dim);


                    // Dimension across the hole end; its bar offset grows with half the width.
                    dim = new esgDimension();
                    dim.Line.Start = new esgPoint(startInsideX, locationY);
                    dim.Line.End = new esgPoint(endOutsideX, endBottomY);
                    dim.BarHeight = -6 - Width/2;

                    dims.Add(dim);

                    // Only tilted flat holes, whose angle rounded to two decimals is not a
                    // multiple of 90, get the two extra slant dimensions.
                    if (_sideTarget is esgTargetFlatHole && (Math.Round(angle, 2) % 90) != 0)
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(endInsideX, endTopY);
                        dim.Line.End = new esgPoint(startX, startY);
                        dim.BarHeight = -8;

                        dims.Add(dim);

                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(locationX, locationY);
                        dim.Line.End = new esgPoint(startOutsideX, startTopY);
                        dim.BarHeight = -10 + Width / 2;

                        dims.Add(dim);
                    }

                    // Angle arc of radius 5 at the start point, from straight up (90) to Angle +
                    // 180.
                    esgAngle angleDimOutside = new esgAngle();
                    angleDimOutside.Center = new esgPoint(startX, startY);
                    angleDimOutside.Start = angleDimOutside.Center.Project(5, 90);
                    angleDimOutside.End = angleDimOutside.Center.Project(5, angle + 180);
                    angleDimOutside.TextScale = .5F;
                    angleDimOutside.LineScale = .5F;

                    layer.Add(angleDimOutside);
                }
                else
                {
                    esgDimension dim = new esgDimension();

                    SortedDictionary<double, esgDimension> orderedDims = new SortedDictionary<double, esgDimension>();
                    SortedDictionary<double, esgDimension> outsideDims = new SortedDictionary<double, esgDimension>();

                    // In the non-ID case, an exact comparison with 0 decides whether a point lies
                    // on the Y = 0 face.
                    if (startTopY == 0)
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(startOutsideX, 0);
                        dim.Line.End = new esgPoint(0, 0);

                        if (startOutsideX > 0)
                            outsideDims[startOutsideX] = dim;
                        else
                            orderedDims[startOutsideX] = dim;

                    }
                    else
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(_calBlock.OverlapWidth, startTopY);
                        dim.Line.End = new esgPoint(_calBlock.OverlapWidth, 0);
                        dim.BarHeight = -2;
                        dims.Add(dim);
                    }

                    if (endTopY == 0)
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(startInsideX, 0);
                        dim.Line.End = new esgPoint(0, 0);

                        if (startInsideX > 0)
                            outsideDims[startInsideX] = dim;
                        else
                            orderedDims[startInsideX] = dim;
                    }
                    else
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(_calBlock.OverlapWidth, endTopY);
                        dim.Line.End = new esgPoint(_calBlock.OverlapWidth, 0);
                        dim.BarHeight = -4;
                        dims.Add(dim);

                    }

                    if (locationY == 0)
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(endInsideX, 0);
                        dim.Line.End = new esgPoint(0, 0);

                        if (endInsideX > 0)
                            outsideDims[endInsideX] = dim;
                        else
                            orderedDims[endInsideX] = dim;
                    }
                    else
                    {

                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(_calBlock.OverlapWidth, locationY);
                        dim.Line.End = new esgPoint(_calBlock.OverlapWidth, 0);
                        dim.BarHeight = -6;

                        dims.Add(dim);
                    }

                    // Same stacking as the ID case with the signs reversed: left-side face
                    // dimensions get +2, +4 and so on, and right-side ones continue downward from
                    // the negated total.
                    int barHeight = 0;

                    foreach (esgDimension higher in orderedDims.Values.Reverse())
                    {
                        higher.BarHeight = barHeight += 2;
                        dims.Add(higher);
                    }

                    barHeight = -barHeight;
                    foreach (esgDimension lower in outsideDims.Values)
                    {
                        lower.BarHeight = barHeight -= 2;
                        dims.Add(lower);
                    }

                    dim = new esgDimension();
                    dim.Line.Start = new esgPoint(startX, 0);
                    dim.Line.End = new esgPoint(startX, startY);
                    dim.BarHeight = -10;

                    dims.Add(dim);

                    dim = new esgDimension();
                    dim.Line.Start = new esgPoint(startInsideX, startTopY);
                    dim.Line.End = new esgPoint(endOutsideX, endBottomY);
                    dim.BarHeight = 6 + Width / 2;

                    dims.Add(dim);

                    if (_sideTarget is esgTargetFlatHole && (Math.Round(angle, 2) % 90) != 0)
                    {
                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(endInsideX, endTopY);
                        dim.Line.End = new esgPoint(startX, startY);
                        dim.BarHeight = 8;

                        dims.Add(dim);

                        dim = new esgDimension();
                        dim.Line.Start = new esgPoint(locationX, locationY);
                        dim.Line.End = new esgPoint(startOutsideX, startBottomY);
                        dim.BarHeight = 10 - Width / 2;

                        dims.Add(dim);
                    }

                    esgAngle angleDimOutside = new esgAngle();
                    angleDimOutside.Center = new esgPoint(startX, startY);
                    // The non-ID arc starts from straight down (270) instead of straight up.
                    angleDimOutside.Start = angleDimOutside.Center.Project(5, 270);
                    angleDimOutside.End = angleDimOutside.Center.Project(5, angle + 180);
                    angleDimOutside.TextScale = .5F;
                    angleDimOutside.LineScale = .5F;

                    layer.Add(angleDimOutside);
                }

            }

            // Skips dimensions whose length rounds to zero at two decimals. The angle arcs were
            // added to the layer earlier and are not filtered here.
            foreach (esgDimension dim in dims)
            {
                if (Math.Round(dim.Line.Length, 2) == 0)
                    continue;

                dim.TextScale = 0.5f;
                dim.LineScale = 0.5f;
                dim.SuppressUnit = true;

                layer.Add(dim);
            }
        }

        /// <summary>
        /// Extracts what RenderSideDims needs from the side graphic. This is the start and end of
        /// its axis, its angle, and the X extent and Y range of its top line (end values) and
        /// bottom line (start values). It also yields a location corner and a depth.
        /// </summary>
        public void GetSideTargetGeo(out double startX, out double startY, out double endX, out double endY, out double angle, out double endInsideX, out double endOutsideX, out double endTopY, out double endBottomY, out double startInsideX, out double startOutsideX, out double startTopY, out double startBottomY, out double locationX, out double locationY, out double depth)
        {
            // Every output starts at zero, which out parameters require; that is also what callers
            // get for side holes and any other graphic type.
            startX = 0;
            startY = 0;
            endX = 0;
            endY = 0;
            angle = 0;
            endInsideX = 0;
            endOutsideX = 0;
            endTopY = 0;
            endBottomY = 0;
            startInsideX = 0;
            startOutsideX = 0;
            startTopY = 0;
            startBottomY = 0;
            locationX = 0;
            locationY = 0;
            depth = 0;

            if (_sideTarget is esgTargetNotch)
            {
                esgTargetNotch targetNotch = (esgTargetNotch)_sideTarget;

                startX = targetNotch.Start.X;
                startY = targetNotch.Start.Y;
                endX = targetNotch.End.X;
                endY = targetNotch.End.Y;
                angle = targetNotch.Angle;

                // Inside and outside are the smaller and larger X of each line. For the top line,
                // top is the larger Y; for the bottom line, startTopY takes the smaller Y.
                endInsideX = Math.Min(targetNotch.TopLine.Start.X, targetNotch.TopLine.End.X);
                endOutsideX = Math.Max(targetNotch.TopLine.Start.X, targetNotch.TopLine.End.X);
                endTopY = Math.Max(targetNotch.TopLine.Start.Y, targetNotch.TopLine.End.Y);
                endBottomY = Math.Min(targetNotch.TopLine.Start.Y, targetNotch.TopLine.End.Y);

                startInsideX = Math.Min(targetNotch.BottomLine.Start.X, targetNotch.BottomLine.End.X);
                startOutsideX = Math.Max(targetNotch.BottomLine.Start.X, targetNotch.BottomLine.End.X);
                startTopY = Math.Min(targetNotch.BottomLine.Start.Y, targetNotch.BottomLine.End.Y);
                startBottomY = Math.Max(targetNotch.BottomLine.Start.Y, targetNotch.BottomLine.End.Y);

                esgLine left = new esgLine(targetNotch.BottomLine.Start, targetNotch.TopLine.Start);
                esgLine right = new esgLine(targetNotch.BottomLine.End, targetNotch.TopLine.End);


                // The location is the top-line end of the longer of the two side edges that join
                // the bottom line to the top line.
                if (left.Length > right.Length)
                {
                    locationX = left.End.X;
                    locationY = left.End.Y;
                }
                else
                {
                    locationX = right.End.X;
                    locationY = right.End.Y;
                }

                // Depth comes from the Depth property, so it follows that property's type rules
                // rather than the graphic's edge lengths.
                depth = this.Depth;

            }
            else if (_sideTarget is esgTargetFlatHole)
            {
                esgTargetFlatHole flatHole = (esgTargetFlatHole)_sideTarget;

                startX = flatHole.Start.X;
                startY = flatHole.Start.Y;
                endX = flatHole.End.X;
                endY = flatHole.End.Y;
                angle = flatHole.Angle;

                endInsideX = Math.Min(flatHole.TopLine.Start.X, flatHole.TopLine.End.X);
                endOutsideX = Math.Max(flatHole.TopLine.Start.X, flatHole.TopLine.End.X);
                endTopY = Math.Max(flatHole.TopLine.Start.Y, flatHole.TopLine.End.Y);
                endBottomY = Math.Min(flatHole.TopLine.Start.Y, flatHole.TopLine.End.Y);

                startInsideX = Math.Min(flatHole.BottomLine.Start.X, flatHole.BottomLine.End.X);
                startOutsideX = Math.Max(flatHole.BottomLine.Start.X, flatHole.BottomLine.End.X);
                // For hole angles strictly between 90 and 270, the bottom line's top and bottom Y
                // are swapped compared with other angles.
                if (angle > 90 && angle < 270)
                {
                    startTopY = Math.Min(flatHole.BottomLine.Start.Y, flatHole.BottomLine.End.Y);
                    startBottomY = Math.Max(flatHole.BottomLine.Start.Y, flatHole.BottomLine.End.Y);
                }
                else
                {
                    startTopY = Math.Max(flatHole.BottomLine.Start.Y, flatHole.BottomLine.End.Y);
                    startBottomY = Math.Min(flatHole.BottomLine.Start.Y, flatHole.BottomLine.End.Y);
                }

                esgLine left = new esgLine(flatHole.BottomLine.Start, flatHole.TopLine.Start);
                esgLine right = new esgLine(flatHole.BottomLine.End, flatHole.TopLine.End);


                // Flat holes use the shorter side edge as the depth. The location mixes the two
                // edges: X comes from the shorter edge's end and Y from the other edge's end. For
                // example, a left edge of 4 and a right edge of 6 give X from left.End, Y from
                // right.End, and depth 4.
                if (left.Length < right.Length)
                {
                    locationX = left.End.X;
                    locationY = right.End.Y;

                    depth = left.Length;
                }
                else
                {
                    locationX = right.End.X;
                    locationY = left.End.Y;
                    // When that Y is exactly 0, X falls back to the left edge's end.
                    if (locationY == 0)
                        locationX = left.End.X;

                    depth = right.Length;
                }
            }
            else if (_sideTarget is esgTargetSideHole)
            {
                startX = 0;
                startY = 0;
                endX = 0;
                endY = 0;
                angle = 0;
                endInsideX = 0;
                endOutsideX = 0;
                endTopY = 0;
                endBottomY = 0;
                startInsideX = 0;
                startOutsideX = 0;
                startTopY = 0;
                startBottomY = 0;
                locationX = 0;
                locationY = 0;
                depth = 0;
            }
        }

        /// <summary>
        /// Appends one ZoneTarget child element holding every stored value as an attribute. Enums
        /// are written by name so XMLLoad can parse them back with Enum.Parse.
        /// </summary>
        public void XmlSave(XmlElement nodeRoot)
        {
            XmlElement nodeTarget = nodeRoot.OwnerDocument.CreateElement("ZoneTarget");
            nodeRoot.AppendChild(nodeTarget);

            nodeTarget.AddAttribute("Name", _name);
            nodeTarget.AddAttribute("ZoneName", _zoneName);
            nodeTarget.AddAttribute("Type", _type.ToString());
            nodeTarget.AddAttribute("Stream", _stream.ToString());
            nodeTarget.AddAttribute("Section", _section.ToString());
            nodeTarget.AddAttribute("X", _x);
            nodeTarget.AddAttribute("Y", _y);
            nodeTarget.AddAttribute("Angle", _angle);
            nodeTarget.AddAttribute("Width", _width);
            nodeTarget.AddAttribute("Length", _length);
            // Depth is saved through the property. For line-based types outside the notch, WTStrip
            // and side-drilled group, the saved value is therefore the line length, or 0 without a
            // line graphic.
            nodeTarget.AddAttribute("Depth", this.Depth);
            nodeTarget.AddAttribute("NotchAngle", _notchAngle);
            nodeTarget.AddAttribute("Radiused", _radiused);
            nodeTarget.AddAttribute("Manual", _manual);
            nodeTarget.AddAttribute("SymmetricCopy", _symmetricCopy);
            nodeTarget.AddAttribute("Position", _position);
        }

        /// <summary>
        /// Rebuilds a target through ZoneTargetBuilder. A missing Type or Stream falls back to
        /// Notch and Upstream, while an unrecognised name makes Enum.Parse throw.
        /// </summary>
        public static ZoneTarget XMLLoad(XmlElement nodeTarget)
        {
            // Values are passed as X, Y, Width, Length, Depth, Angle, NotchAngle, Radiused. This
            // order differs from the constructors' (angle before width), so it must match
            // BuildTarget's parameters.
            ZoneTarget target = ZoneTargetBuilder.BuildTarget((CalBlockTargetTypes)Enum.Parse(typeof(CalBlockTargetTypes), sytarexXML.GetAttribute(nodeTarget, "Type", "Notch")),
                (CalBlockSides)Enum.Parse(typeof(CalBlockSides), sytarexXML.GetAttribute(nodeTarget, "Stream", "Upstream")),
                sytarexXML.GetAttribute(nodeTarget, "Name"),
                sytarexXML.GetAttributeDouble(nodeTarget, "X"),
                sytarexXML.GetAttributeDouble(nodeTarget, "Y"),
                sytarexXML.GetAttributeDouble(nodeTarget, "Width"),
                sytarexXML.GetAttributeDouble(nodeTarget, "Length"),
                sytarexXML.GetAttributeDouble(nodeTarget, "Depth"),
                sytarexXML.GetAttributeDouble(nodeTarget, "Angle"),
                sytarexXML.GetAttributeDouble(nodeTarget, "NotchAngle"),
                sytarexXML.GetAttributeBool(nodeTarget, "Radiused"));

            target.ZoneName = sytarexXML.GetAttribute(nodeTarget, "ZoneName");
            target.Manual = sytarexXML.GetAttributeBool(nodeTarget, "Manual");
            target.SymmetricCopy = sytarexXML.GetAttributeBool(nodeTarget, "SymmetricCopy");
            // Section is applied only when the attribute is present; otherwise the value
            // BuildTarget set is kept.
            if (nodeTarget.HasAttribute("Section"))
                target.Section = (CalBlockSides)Enum.Parse(typeof(CalBlockSides), nodeTarget.GetAttribute("Section"));
            // Position is applied last through its setter, so the graphic's position and extrusion
            // are updated and the derived graphics rebuilt. If the loaded value equals the current
            // one, the setter returns without doing either.
            target.Position = sytarexXML.GetAttributeDouble(nodeTarget, "Position");

            return target;
        }
    }
}
