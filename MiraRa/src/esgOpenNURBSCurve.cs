/*
 * Wraps a NURBS curve as a drawable graphic and adds a tool that builds a cardinal polygon point
 * by point. The curve is held together with a cached polyline of sample points. Setting Curve
 * rebuilds that cache, and drawing, polyline conversion and graphics paths read the cached points.
 * Bounds, closest-point, tangent and intersection queries go to the curve itself. The tool keeps a
 * trailing rubber-band point at the end of its point list: mouse moves overwrite it, each click
 * appends a new one, and ending the draw drops it before deciding whether the shape is kept.
 */
using MiraRa;
using MiraRa.Properties;
using SYTAREX;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using T = MiraRa.Properties.Resources;
using SYTAREX.Services;

namespace MiraRa
{
    public class esgOpenNURBSCurve : esgGraphic2
    {
        /// <summary>
        /// Curve and its sampled points live in one object, so they are replaced together; null
        /// means no curve is set.
        /// </summary>
        private CurveVals _curve;

        public NURBSCurve Curve
        {
            get => _curve?.Curve;
            // Every assignment, even of the same curve, builds a new CurveVals and so re-samples
            // the curve; Transform, Copy and XMLNodeLoad all go through here to keep the drawn
            // points in step.
            set
            {
                if (value == null)
                    _curve = null;
                else
                    _curve = new CurveVals(value, approxSegments);
            }
        }

        /// <summary>
        /// Number of segments the curve is sampled into each time Curve is set.
        /// </summary>
        private int approxSegments = 200;

        public esgOpenNURBSCurve()
        {
        }

        public esgOpenNURBSCurve(NURBSCurve curve)
        {
            Curve = curve;
        }

        public override void Transform(MathUtils.Transformation2D xform)
        {
            // Replaces the curve with a transformed one through the setter, which re-samples the
            // cached points; a null curve stays null.
            Curve = Curve?.Transformed(xform);
        }

        public esgOpenNURBSCurve CloneGeometry() => Clone() as esgOpenNURBSCurve;
        public override esgGraphic Clone()
        {
            var clone = new esgOpenNURBSCurve();
            clone.Copy(this);
            return clone;
        }

        public void Copy(esgOpenNURBSCurve Source)
        {
            // Assigning through the property rebuilds this instance's own sampled points from the
            // source curve before the base properties are copied.
            Curve = Source.Curve;
            base.Copy(Source);
        }

        public override esgPoint[] BoundingPoints()
        {
            // Corners come from the curve's bounding box, in the order bottom-left, top-left,
            // top-right, bottom-right.
            esgRectangle BR = BoundingRectangle();
            return  new esgPoint[] { BR.BottomLeft, BR.TopLeft, BR.TopRight, BR.BottomRight };
        }

        public override esgRectangle BoundingRectangle()
        {
            // The curve's box is reduced to its XY rectangle; Curve is read without a null check
            // here, so a curve must be set.
            var BR = Curve.BoundingBox().RectXY();
            return new esgRectangle(BR.Left, BR.Bottom, BR.Right, BR.Top);
        }

        public override System.Drawing.Drawing2D.GraphicsPath GetWorldGraphicsPath()
        {
            // The path is built from the cached sample points, so with no curve it comes from an
            // empty composite polyline.
            return ToCompositPolyline().GetGraphicsPath();
        }

        public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
        {
            // The cached sample points are mapped to view pixels and drawn as connected lines;
            // nothing is drawn with no curve or with fewer than two pixels.
            var pts = _curve?.ApproxPoints;
            if (pts == null) return;
            var Pixels = Surface.TransWorldToView(pts);
            if(Pixels.Length > 1)
            {
                // The highlight pen draws first so that the normal line style is painted over it.
                if (_Hilighted)
                    dc.DrawLines(HilightPen, Pixels);
                dc.DrawLines(GetDrawLineStyle(Surface), Pixels);
            }
        }

        public override void XMLNodeSave(System.Xml.XmlElement Node)
        {
            base.XMLNodeSave(Node);
            if(Curve != null)
            {
                // Writes degree, control points joined with semicolons and the knot vector as CSV;
                // with no curve none of the three attributes is written, which XMLNodeLoad reads
                // back as no curve.
                Node.AddAttribute("Degree", Curve.Degree);
                Node.AddAttribute("ControlPoints", string.Join(";", Curve.ControlPoints));
                Node.AddAttribute("KnotVector", PointHelpers.ToCSVString(Curve.KnotVector.ToArray()));
            }
        }

        public override void XMLNodeLoad(System.Xml.XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // All three attributes must be present to rebuild the curve; if any is missing, the
            // curve is cleared rather than left as it was.
            if(Node.HasAttribute("Degree") && Node.HasAttribute("ControlPoints") && Node.HasAttribute("KnotVector"))
            {
                int degree = Node.GetAttributeInt("Degree");
                double[] knotVector = PointHelpers.FromCSVString(Node.GetAttribute("KnotVector"));
                // Each semicolon-separated piece is parsed as a 4D control point, matching the
                // join in XMLNodeSave.
                var controlPts = Node.GetAttribute("ControlPoints").Split(';').Select(s => VPoint4D.Parse(s));
                Curve = new NURBSCurve(degree, knotVector.ToImmutableArray(), controlPts.ToImmutableArray());
            }
            else
                Curve = null;
        }

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            esgOpenNURBSCurve c = Compare as esgOpenNURBSCurve;
            // Only another esgOpenNURBSCurve whose Curve compares equal with == counts; two
            // graphics that both have no curve also count as duplicates.
            return c != null && c.Curve == Curve;
        }

        public override esgPoint GetCenter() => BoundingRectangle().Center;

        public override bool ContainsPoint(esgPoint p)
        {
            // Always returns false, so a containment hit test never matches this curve.
            return false;
        }

        public esgCompositPolyline ToCompositPolyline()
        {
            // Uses the cached sample points and returns an empty composite polyline, not null,
            // when there is no curve.
            var pts = _curve?.ApproxPoints;
            if (pts == null)
                return new esgCompositPolyline();
            return new esgCompositPolyline(pts);
        }

        public esgPolyline ToPolyline()
        {
            // Same as ToCompositPolyline: cached points, or an empty polyline when there is no
            // curve.
            var pts = _curve?.ApproxPoints;
            if (pts == null)
                return new esgPolyline();
            return new esgPolyline(pts);
        }

        public double TangentAngleAtPoint_deg(esgPoint p) => TangentAngleAtPoint_deg(p, false);

        public double TangentAngleAtPoint_deg(esgPoint p, bool useZ)
        {
            if (Curve == null) return double.NaN;
            // With useZ, a NaN Z is read as 0; without it, the point is flattened to Z = 0 before
            // searching for the closest curve parameter.
            var t = useZ ? Curve.tAtClosestPointTo(new VPoint3D(p.X, p.Y, (!double.IsNaN(p.Z)) ? p.Z : 0d)) : Curve.tAtClosestPointTo(new VPoint3D(p.X, p.Y, 0d));
            return TangentAngleAtT_deg(t);
        }

        public double TangentAngleAtT_deg(double t)
        {
            if (Curve == null) return double.NaN;
            // The 3D tangent is reduced to a 2D vector and its angle is returned in degrees; the
            // result is NaN when there is no curve.
            return Curve.TangentAtT(t).ToVVector2D().Angle.Degrees;
        }

        public esgPoint ClosestPoint(esgPoint p) => ClosestPoint(p, false);

        public esgPoint ClosestPoint(esgPoint p, bool useZ)
        {
            if (Curve == null) return esgPoint.EmptyPoint;
            var cp = useZ ? Curve.ClosestPointTo(new VPoint3D(p.X, p.Y, (!double.IsNaN(p.Z)) ? p.Z : 0d)) : Curve.ClosestPointTo(new VPoint3D(p.X, p.Y, 0d));
            // The returned point keeps the curve's Z and is tagged as a vertex.
            return new esgPoint(cp.X, cp.Y, cp.Z, PointTypes.Vertex);
        }

        public System.Collections.Generic.IEnumerable<(esgPoint point, double t)> IntersectInfiniteLine(esgLine line)
        {
            if (Curve == null) return Enumerable.Empty<(esgPoint point, double t)>();
            // The 2D line is lifted to Z = 0 and turned into a vertical plane through its start,
            // with the line direction rotated 90° in XY as its normal. Each curve parameter where
            // the curve meets that plane, within 0.01, is a crossing of the infinite line.
            // Example: a line along +X gives normal (0, 1, 0), so the plane is y = start.Y.
            var lineRay = new ImmutableRay3D(new VPoint3D(line.Start.X, line.Start.Y, 0d), new VPoint3D(line.End.X, line.End.Y, 0d));
            devDept.Geometry.Plane lineXYPlane = new devDept.Geometry.Plane(lineRay.Point, new devDept.Geometry.Vector3D(-lineRay.Direction.Y, lineRay.Direction.X, 0d));
            return Curve.IntersectPlane(lineXYPlane, 0.01).Select(t =>
            {
                var p = Curve.PointAtT(t).ToPoint3D();
                // Evaluated lazily, and only X and Y of the curve point are kept.
                return (point: new esgPoint(p.X, p.Y, PointTypes.Vertex), t: t);
            });
        }

        public System.Collections.Generic.IEnumerable<(esgRay2D ray, double angle, esgGraphic graphic)> IntersectRay(esgPoint p, double angle)
        {
            // The ray is treated as a segment 1e6 long from p at the given angle, and only
            // crossings within 0.1 of that segment are kept.
            var ray3d = new esgRay2D(p, angle).ToRay3DXZ(0d, 0d);
            var line = new esgLine(p, 1e6, angle);
            foreach (var intPt in IntersectInfiniteLine(line))
            {
                if (line.OnSegment(intPt.point, .1f))
                {
                    var threatAngle = TangentAngleAtT_deg(intPt.t);
                    // The tangent angle plus 90° gives a normal at the hit. If that normal points
                    // the same way as the incoming ray (positive dot product), it is turned by
                    // 180°, so the returned ray heads back toward the side the ray came from.
                    // Example: a ray at 0° meeting a tangent at 90° gives 180°; the dot product is
                    // negative, so 180° stays.
                    var throughAngle = threatAngle + 90d;
                    var eyeRay3d = new esgRay2D(intPt.point, throughAngle).ToRay3DXZ(0d, 0d);
                    if(devDept.Geometry.Vector3D.Dot(ray3d.Direction, eyeRay3d.Direction) > 0d)
                    {
                        throughAngle += 180d;
                    }
                    yield return (ray: new esgRay2D(intPt.point, throughAngle), angle: threatAngle, graphic: this);
                }
            }
        }

        /// <summary>
        /// Immutable pairing of a curve with its sampled points, so the curve and the points drawn
        /// for it cannot drift apart.
        /// </summary>
        private class CurveVals
        {
            public readonly NURBSCurve Curve;
            public readonly int approxSegments;
            public readonly esgPoint[] ApproxPoints;

            public CurveVals(NURBSCurve Curve, int approxSegments)
            {
                this.Curve = Curve;
                this.approxSegments = approxSegments;
                // Sampling happens once per assignment of Curve and flattens the points to 2D
                // vertices, so drawing does not evaluate the curve.
                ApproxPoints = Curve.ApproximatePolyline(approxSegments).Select(p => new esgPoint(p.X, p.Y, PointTypes.Vertex)).ToArray();
            }
        }
    }


    public class esgToolDrawCardinalPolygon : esgTool
    {
        /// <summary>
        /// Shape under construction. Init adds it to the current layer so it draws while being
        /// edited, and its last point is the rubber-band point that follows the mouse.
        /// </summary>
        internal esgCardinalPolygon theLine;


        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawPolyline.cur");
        }


        public override void Init(string Command)
        {
            // The new polygon takes the default graphic properties and is marked in edit before it
            // is added to the layer. The PointStart tag sends the next typed value to the
            // start-point branch of OnCLICommand.
            base.Init(Command);
            this.Surface.ClearSelection();
            this.theLine = new esgCardinalPolygon();
            this.theLine.Copy(this.Surface.DefaultGraphicProperties);
            this.theLine.InEdit = true;
            this.Surface.Layers.CurrentLayer.Add(this.theLine);
            this.Surface.RaisePrompt("Select the first point of the cardinal polygon.");
            this.Surface.CLIPrompt("Starting Point", "PointStart");
        }


        public override void Stop()
        {
            // If the draw was not completed, the unfinished polygon is taken off the layer and
            // dropped; a completed one stays.
            if (!this._blnComplete)
            {
                this.Surface.Layers.CurrentLayer.Remove(this.theLine);
                this.theLine = null;
            }
        }


        public override void OnMouseMove(ToolEventArgs e)
        {
            // The mouse moves the last point only once a rubber-band point exists, that is, with
            // two or more points. With CTRL held, the point snaps ortho from the previous fixed
            // point, and the adjusted snap is written back to the event args.
            if (this.theLine.Points.Count > 1)
            {
                esgPoint snap = e.Snap;
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    snap = this.Surface.CalcSnapOrtho(this.theLine.Points[this.theLine.Points.Count - 2], e.World);
                }
                this.theLine.Points[this.theLine.Points.Count - 1] = (e.Snap = snap);
                this.Surface.ToolTipText(string.Format("{0}:   {1}   {2:0.0}°", this.theLine.NumSegments, ((IFormatReadout)this.Surface).FormatDistance(Math.Round(this.theLine.LastSegment().Length, 1)), Math.Round(this.theLine.LastSegment().Angle, 1)));
            }
        }


        protected override void ProcessToolClick(ToolEventArgs e)
        {
            // The first click adds its point twice, as the fixed start and as the rubber-band
            // point; each later click appends a new rubber-band point, fixing the previous one.
            // Example: click A gives [A, A], and moving to B and clicking gives [A, B, B].
            if (this.theLine.Points.Count == 0)
            {
                this.theLine.Points.Add(e.Snap);
                this.Surface.CLIPrompt("Next Point", "PointNext");
            }
            this.Surface.RaisePrompt("Select the next point of the spline.  Double click to end.  Hold CTRL for ortho.");
            this.theLine.Points.Add(e.Snap);
        }


        public override void OnKeyDown(KeyEventArgs e)
        {
            Keys keyCode = e.KeyCode;
            // Backspace removes the last fixed point, second to last in the list, and keeps the
            // rubber-band point. With fewer than three points it is turned into Escape and ends
            // the draw.
            if (keyCode == Keys.Back)
            {
                if (this.theLine.Points.Count < 3)
                {
                    keyCode = Keys.Escape;
                }
                else
                {
                    this.theLine.Points.RemoveAt(this.theLine.Points.Count - 2);
                }
                this.Surface.RefreshDrawing();
            }
            else if (keyCode == Keys.Return)
            {
                this.EndDraw();
            }
            // This is a separate if, not else-if, so a Backspace converted above also reaches
            // EndDraw.
            if (keyCode == Keys.Escape)
            {
                this.EndDraw();
            }
        }


        protected override void _OnDoubleClick(EventArgs e)
        {
            this.EndDraw();
        }


        public override void EndDraw()
        {
            // The trailing rubber-band point is dropped first. An empty list cancels with
            // Finalize(true); one point removes the shape and finalizes without cancel; two or
            // more keep it selected and raise a change. Example: [A, B, B] becomes [A, B] and is
            // kept.
            if (this.theLine.Points.Count > 0)
            {
                this.theLine.Points.RemoveAt(this.theLine.Points.Count - 1);
            }
            if (this.theLine.Points.Count <= 0)
            {
                this.Stop();
                this.Finalize(true);
                return;
            }
            if (this.theLine.Points.Count < 2)
            {
                this.Stop();
                this.Finalize(false);
                return;
            }
            this.theLine.Selected = true;
            this.theLine.InEdit = false;
            this.Surface.RaiseGeometriesChanged("Add Spline", true, null);
            this.Finalize(false);
        }


        public override esgPoint LastPoint()
        {
            if (this.theLine.Points.Count > 1)
            {
                // The last point in the list is the rubber-band point, so the previous fixed point
                // is second to last.
                return this.theLine.Points[this.theLine.Points.Count - 2];
            }
            return esgPoint.EmptyPoint;
        }


        public override void OnCLICommand(string Command, string Parameter = "")
        {
            if (Command == "cancel")
            {
                // A typed cancel removes an unfinished shape and finalizes as cancelled.
                this.Stop();
                this.Finalize(true);
                return;
            }
            try
            {
                if (Parameter == "PointStart")
                {
                    esgPoint esgPoint = base.CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                    if (!esgPoint.IsEmpty)
                    {
                        // A typed start is added twice, as a first click is, so there is a
                        // rubber-band point to overwrite.
                        this.theLine.Points.Add(esgPoint);
                        this.theLine.Points.Add(esgPoint);
                        this.Surface.CLIPrompt("Next Point", "PointNext");
                    }
                }
                else if (Parameter == "PointNext")
                {
                    // An empty entry at the next-point prompt ends the draw.
                    if (Command.Length == 0)
                    {
                        this.EndDraw();
                    }
                    else
                    {
                        esgPoint esgPoint2 = base.CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                        if (!esgPoint2.IsEmpty)
                        {
                            // A typed point fixes the current rubber-band point, then is added
                            // again as the new rubber-band point.
                            this.theLine.Points[this.theLine.Points.Count - 1] = esgPoint2;
                            this.theLine.Points.Add(esgPoint2);
                            this.Surface.RefreshDrawing();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
