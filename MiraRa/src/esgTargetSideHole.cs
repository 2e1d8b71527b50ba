/*
 * Models a side-drilled hole as a circle of diameter BoreSize around a center point, and that
 * circle is what is drawn, hit-tested, bounded and handed to ray tracing. Each such use builds a
 * fresh circle from the current center and bore through the Circle property, so the stored center
 * and numbers are all that has to be kept. Moving, rotating, mirroring and transforming change the
 * center alone and never the bore size. Position and ZLength travel through copies and XML
 * alongside the bore.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using MathUtils;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// Side-drilled hole target. In the side view it is the circle of diameter BoreSize around
    /// Center; the hole runs across the view from Position for ZLength (the top view draws that).
    /// Ray tracing sees it as the circle.
    /// </summary>
    public class esgTargetSideHole : esgGraphic
    {
        public esgPoint _Center = new esgPoint(0.0, 0.0, PointTypes.Vertex);
        /// <summary>
        /// Diameter, not radius; each radius here is half of it. New holes start at 3.
        /// </summary>
        private double _dblBoreSize = 3d;
        private double _position;
        private double _zLength;

        public esgTargetSideHole()
        {
        }

        public override esgGraphic Clone()
        {
            esgTargetSideHole clone = new esgTargetSideHole();
            clone.Copy(this);
            return clone;
        }

        /// <summary>
        /// Fields are copied before the base data, which is how Clone gets an equal hole.
        /// </summary>
        public void Copy(esgTargetSideHole Source)
        {
            this._Center = Source._Center;
            this._dblBoreSize = Source._dblBoreSize;
            this._position = Source._position;
            this._zLength = Source._zLength;
            base.Copy(Source);
        }

        public override string GeometryTypeName
        {
            get
            {
                return "TargetSideHole";
            }
        }

        public override Bitmap GeometryGlyph
        {
            get
            {
                return Properties.Resources.DrawSideHole;
            }
        }

        public override esgPoint Center
        {
            get { return _Center; }
            set { _Center = value; }
        }

        [System.ComponentModel.Category("Appearance")]
        public double BoreSize
        {
            get { return _dblBoreSize; }
            set { _dblBoreSize = value; }
        }

        public double Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public double ZLength
        {
            get { return _zLength; }
            set { _zLength = value; }
        }

        /// <summary>
        /// The hole's circle in the side view.
        /// </summary>
        public esgCircle Circle
        {
            get
            {
                // Radius is half the bore, so a bore of 3 gives a radius of 1.5. The base
                // graphic's class properties are copied onto the circle.
                esgCircle circle = new esgCircle(_Center, _dblBoreSize / 2.0);
                circle.CopyEsgGraphicClassProperties(this);
                return circle;
            }
        }

        public override esgGraphic AlternativeRayTraceGraphic()
        {
            return Circle;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // Color and highlight are set on every call because the circle is new each time.
            esgCircle circle = Circle;
            circle.Color = Color;
            circle._Hilighted = _Hilighted;
            circle.Draw(Surface, dc);
        }

        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            esgCircle circle = Circle;
            // The hit area is the ellipse within the circle's view rectangle, rebuilt from the
            // current center and bore on each call.
            AreaPath = new GraphicsPath();
            AreaPath.AddEllipse(circle.ViewRectangle(Surface));
            AreaRegion = new Region(AreaPath);
        }

        public override esgPoint[] BoundingPoints()
        {
            return Circle.BoundingPoints();
        }

        public override esgPoint[] SnapPoints()
        {
            return new esgPoint[] { _Center };
        }

        public override bool ContainsPoint(esgPoint p)
        {
            // Inclusive at the rim: with bore 3, a point exactly 1.5 from the center counts as
            // inside.
            return esgMath.Distance(_Center, p) <= _dblBoreSize / 2.0;
        }

        public override int HandleCount
        {
            get { return 1; }
        }

        /// <summary>
        /// The single handle is the center whatever handleNumber is passed, and dragging it moves
        /// the whole hole.
        /// </summary>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            return _Center;
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;
        }

        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
        {
            _Center = point;
            this.DoUpdateDynamics(Surface);
            this.Invalidate();
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
        {
            // Shifts the center in place, then calls DoUpdateDynamics with the given surface,
            // which may be left null as its default shows, and Invalidate.
            _Center.X += deltaX;
            _Center.Y += deltaY;
            this.DoUpdateDynamics(surface);
            this.Invalidate();
        }

        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            // Clockwise means the angles shrink, as in the counterclockwise angle convention.
            double sign = Direction == ArcDirections.Clockwise ? -1 : 1;
            // Keeps the distance from RefPoint and turns the direction: a center at (10, 0) turned
            // 90 degrees counter-clockwise about (0, 0) lands at (0, 10).
            _Center = RefPoint.Project(RefPoint.Distance(_Center), Angles.FixAngle(RefPoint.Angle(_Center) + sign * Degrees));
        }

        public override void FlipH(esgPoint Center)
        {
            // Mirrors across the vertical line through Center.X: with Center.X 2, a hole at X 5
            // moves to X -1.
            _Center.X = Center.X + (Center.X - _Center.X);
            base.FlipH(Center);
        }

        public override void FlipV(esgPoint Center)
        {
            _Center.Y = Center.Y + (Center.Y - _Center.Y);
            base.FlipV(Center);
        }

        public override void Transform(Matrix2 m)
        {
            // Only the center is transformed; a scaling matrix leaves the bore size as it was.
            _Center.Transform(m);
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("PointCenter", _Center.XMLString);
            Node.AddAttribute("BoreSize", _dblBoreSize);
            Node.AddAttribute("Position", _position);
            Node.AddAttribute("ZLength", _zLength);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // The center is read from the PointCenter string written by XMLNodeSave.
            _Center.XMLString = Node.GetAttribute("PointCenter");
            // Missing attributes fall back to bore 3, position 0 and length 0.
            _dblBoreSize = Node.GetAttributeDouble("BoreSize", 3);
            _position = Node.GetAttributeDouble("Position", 0d);
            _zLength = Node.GetAttributeDouble("ZLength", 0d);
        }
    }
}
