/*
 * Shows a probe's side view as an editable graphic and turns handle drags into changes on the
 * probe itself. Transducer and, in wedge mode, wedge outlines come from the probe and are mapped
 * into view coordinates by a probe-supplied transform. The matching inverse maps view positions
 * back to probe coordinates before the front position, FrontY or offset angle change. After each
 * applied edit, OverlayVisible rebuilds and restyles the outlines from probe state and readouts
 * are broadcast. The drawn shape is therefore re-derived from the probe rather than kept by moving
 * points.
 */
using System;
using System.Drawing;
using System.Linq;

using MiraRa;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MathUtils;

namespace ZennoRia.UTObjects
{
    /// <summary>
    /// Generic class representing a side view of a probe. Side view for axial probes, wedges.
    /// </summary>
    public class esgProbeSideView : esgGraphic
    {
        /// <summary>
        /// Held by reference; Clone passes the same probe to the new view, so edits through either
        /// view change one object.
        /// </summary>
        private ProbeBase _probe;

        /// <summary>
        /// View-space outlines, replaced on each rebuild; _wedge is refreshed only while the probe
        /// is in wedge mode.
        /// </summary>
        private esgPolygon _transducer;
        private esgPolygon _wedge;

        /// <summary>
        /// Probe-to-view point mapping and its inverse, which carries view positions and deltas
        /// back into probe coordinates.
        /// </summary>
        private Func<esgPoint, esgPoint> _pointTransform;
        private Func<esgPoint, esgPoint> _pointTransformInverse;

        /// <summary>
        /// Transforms a polygon in place; points are copied to an array first so the loop reads the
        /// old points while the list is cleared and refilled.
        /// </summary>
        private void TransformPoly(esgPolygon poly, Func<esgPoint, esgPoint> pointTransform) {
            esgPoint[] points = poly.Points.ToArray();

            poly.Points.Clear();

            foreach (esgPoint p in points)
                poly.Points.Add(pointTransform(p));
        }

        /// <summary>
        /// Must run before any styling, since the OverlayVisible setter writes to these polygons.
        /// </summary>
        private void UpdatePolygonsAndTransforms() {
            //Set up point transformation
            _pointTransform = _probe.TransformSideViewProbePointForTransverse();
            _pointTransformInverse = _probe.TransformSideViewProbePointForTransverseInverse();

            _transducer = _probe.Transducer.SideViewOutline();
            TransformPoly(_transducer, _pointTransform);

            if (_probe.WedgeMode == ProbeWedgeModes.Wedge) {
                _wedge = _probe.Wedge.SideViewOutline(false);
                TransformPoly(_wedge, _pointTransform);
            }
        }

        public esgProbeSideView(ProbeBase probe)
            : base() {
            //Basic setup
            _probe = probe;
            // Outlines already exist here, which the false branch of OverlayVisible needs because
            // it styles them without rebuilding.
            UpdatePolygonsAndTransforms();
            Snappable = false;
            OverlayVisible = false;
        }

        public override esgGraphic Clone() {
            esgProbeSideView temp = new esgProbeSideView(_probe);
            temp.Copy(this);
            return temp;
        }

        public void Copy(esgProbeSideView Source) {
            base.Copy(Source);
        }


        public esgPoint MoveHandle {
            get {
                // First match wins: the wedge's first vertex, then for UTProbe the midpoint of the
                // first transducer edge, then the first transducer vertex, else EmptyPoint.
                if (_probe.WedgeMode == ProbeWedgeModes.Wedge && _wedge.Points.Count > 0) return _wedge.Points[0];
                else {
                    if (_probe is ZennoRia.UTObjects.Traditional.UTProbe && _transducer != null) {
                        esgLine[] lines = _transducer.Lines();
                        if (lines.Length > 0) return lines[0].Center;
                    }
                    if (_transducer != null && _transducer.Points.Length > 0) return _transducer.Points[0];
                    return esgPoint.EmptyPoint;
                }
            }
            set {
                // Turns an absolute target into a view delta for Move; a handle at (10,4) dragged
                // to (13,4) gives deltaX 3 and deltaY 0.
                float deltaX = (float)(value.X - MoveHandle.X);
                float deltaY = (float)(value.Y - MoveHandle.Y);

                Move(deltaX, deltaY, null);
            }
        }

        public esgPoint RotateHandle {
            get {
                // Same fallback order as MoveHandle, using the wedge's second vertex, the third
                // transducer edge's midpoint, or the second-to-last transducer vertex.
                if (_probe.WedgeMode == ProbeWedgeModes.Wedge && _wedge.Points.Count > 1) return _wedge.Points[1];
                else {
                    if (_probe is ZennoRia.UTObjects.Traditional.UTProbe && _transducer != null) {
                        esgLine[] lines = _transducer.Lines();
                        if (lines.Length > 2) return lines[2].Center;
                    }
                    if (_transducer != null && _transducer.Points.Length > _transducer.Points.Count - 2) return _transducer.Points[_transducer.Points.Count - 2];
                    return esgPoint.EmptyPoint;
                }
            }
            set {
                esgPoint rotHandle = RotateHandle;
                esgPoint newLocation = value;

                // All three points go back to probe coordinates, where OffsetAngle is defined. The
                // swept angle about the move handle is the new bearing minus the old, so bearings
                // 30 and 10 give 20 degrees.
                rotHandle = _pointTransformInverse(rotHandle);
                newLocation = _pointTransformInverse(newLocation);
                esgPoint refPoint = _pointTransformInverse(MoveHandle);

                float degrees = (float)(refPoint.Angle(newLocation) - refPoint.Angle(rotHandle));
                Rotate(refPoint, degrees, ArcDirections.CounterClockwise);
            }
        }

        //Draws probe transparently, making overlay regions visible
        private bool OverlayVisible {
            set {
                if (value) {
                    // The probe renders into a throwaway layer, then outlines are refetched so
                    // they reflect current probe values.
                    _probe.RenderSideView(new esgLayer(""), false);    
                    //Just redo polygons, makes things easier
                    UpdatePolygonsAndTransforms();
                    _transducer.FillStyle = new SolidBrush(_probe.Transducer.FillColor);
                    _transducer.LineStyle = new Pen(_probe.Transducer.LineColor);
                    _transducer.LineStyle.DashStyle = DashStyle.Dash;
                    _transducer.LineWidth = 2F;

                    if (_probe.WedgeMode == ProbeWedgeModes.Wedge) {
                        _wedge.FillStyle = new SolidBrush(_probe.Wedge.FillColor);
                        _wedge.LineStyle = new Pen(_probe.Wedge.LineColor);
                        _wedge.LineStyle.DashStyle = DashStyle.Dash;
                        _wedge.LineWidth = 2F;
                    }
                }
                else {
                    // Alpha 0 hides the outlines while keeping them in place.
                    _transducer.FillStyle = new SolidBrush(Color.FromArgb(0, Color.White));
                    _transducer.LineStyle = new Pen(Color.FromArgb(0, Color.White));

                    if (_probe.WedgeMode == ProbeWedgeModes.Wedge) {
                        _wedge.FillStyle = new SolidBrush(Color.FromArgb(0, Color.White));
                        _wedge.LineStyle = new Pen(Color.FromArgb(0, Color.White));
                    }
                }
            }
        }

        public ProbeBase Probe { get { return _probe; } set { _probe = value; } }

        public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc) {
            // The wedge is drawn second, so it paints over the transducer where they overlap.
            _transducer.Draw(Surface, dc);
            if (_probe.WedgeMode == ProbeWedgeModes.Wedge)
                _wedge.Draw(Surface, dc);
        }

        public override int HandleCount { get { return 2; } }

        #region Location editing
        public override esgPoint GetHandle(int handleNumber, double Scale) {
            switch (handleNumber) {
                case 1:
                    return MoveHandle;
                case 2:
                    return RotateHandle;
                default:
                    return this.Center;
            }
        }

        public override Cursor GetHandleCursor(int handleNumber) {
            switch (handleNumber) {
                case 2: //rotation cursor
                    return new Cursor(typeof(Program), "Resources.currotate.cur");
                default:
                    return Cursors.SizeAll;
            }
        }

        public override esgPoint OrthoRefPoint(int Handle) { return esgPoint.EmptyPoint; }

        public override bool PointInInteractiveRegion(esgPoint PointView, RenderSurface Surface) {
            if (_probe.WedgeMode == ProbeWedgeModes.Wedge) {
                return _transducer.PointInInteractiveRegion(PointView, Surface) ||
                _wedge.PointInInteractiveRegion(PointView, Surface);
            }
            else 
                return _transducer.PointInInteractiveRegion(PointView, Surface);
        }

        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber) {
            // Rebuilding first means the handle getters read outlines that match the current
            // probe.
            OverlayVisible = true;
            switch (handleNumber) {
                case 1:             
                    MoveHandle = point;
                    break;
                case 2:
                    RotateHandle = point;
                    break;
            }
        }

        public override void Move(double deltaX, double deltaY, RenderSurface Surface) {
            // Both ends of the drag pass through the inverse transform and are subtracted, so any
            // rotation or mirroring in the view mapping is undone before the probe changes.
            esgPoint oldP = this.MoveHandle;
            esgPoint newP = new esgPoint(oldP.X + deltaX, oldP.Y + deltaY);
           
            oldP = _pointTransformInverse(oldP);
            newP = _pointTransformInverse(newP);

            deltaX = newP.X - oldP.X;
            deltaY = newP.Y - oldP.Y;

            _probe.FrontPosition += (float)deltaX;
            // The vertical shift only applies when the probe pin mode is none (free) or the piece is not
            // axial. A pinned probe on an axial piece keeps FrontY and moves only along its front
            // position.
            if (_probe.PinMode == ProbePinModes.PinNone || !(Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial))
            {
                _probe.FrontY += (float)deltaY;
            }

            // Surface is not used; the rebuild and broadcast keep the outlines and readouts in
            // step with the new position.
            OverlayVisible = true;
            Controller.BroadcastUpdateReadouts(_probe);
        }

        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction) {
            // A wedged probe pinned to ID or OD is not rotated, and no rebuild or readout follows.
            if (_probe.HasWedge && (_probe.IsIDPinned || _probe.IsODPinned))
                return;
            float val = _probe.OffsetAngle - (float)Degrees;

            // The sign flips when exactly one of Mirrored and IsIDPinned is set. With OffsetAngle
            // 10 and Degrees 5, neither or both set gives 5, and one set gives 15. RefPoint and
            // Direction are not used.
            if (_probe.Mirrored ^ _probe.IsIDPinned) val = _probe.OffsetAngle + (float)Degrees;

            _probe.OffsetAngle = val;
            OverlayVisible = true;
            Controller.BroadcastUpdateReadouts(_probe);
        }
        #endregion

        #region Calculations
        public override esgPoint[] BoundingPoints() {
            // Starts empty and grows over the transducer and, in wedge mode, the wedge; the two
            // opposite corners are returned.
            esgRegion r = esgRegion.Empty;

            r.UpdateExtents(_transducer);

            if (_probe.WedgeMode == ProbeWedgeModes.Wedge) {
                r.UpdateExtents(_wedge);
            }

            return new esgPoint[] { r.BottomLeft, r.TopRight };
        }
        #endregion Calculations
    }
}
