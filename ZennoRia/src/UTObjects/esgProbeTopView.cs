/*
 * Shows a probe's top view as a draggable graphic with one move handle. The probe supplies the
 * transducer and wedge outlines, and a probe graphic transform maps them into view coordinates.
 * The handle is the probe's front position with offset and side position, mapped by the point
 * transform and cached. A drag adds the view delta directly to the probe's front and side
 * positions. OverlayVisible then rebuilds the outlines and the cached handle from the probe, and
 * readouts are broadcast.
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
    /// Generic class representing a top view of a probe. Top view for Cylind, wedge, skew, but not sides; e.g., axial.
    /// </summary>
    public class esgProbeTopView : esgGraphic
    {
        private ProbeBase _probe;

        /// <summary>
        /// The transducer is kept as a general graphic because the graphic transform returns
        /// esgGraphic; the wedge is cast to esgPolygon and refreshed only in wedge mode.
        /// </summary>
        private esgGraphic _transducer;
        private esgPolygon _wedge;

        private Func<esgPoint, esgPoint> _pointTransform;
        private Func<esgPoint, esgPoint> _pointTransformInverse;


        /// <summary>
        /// Cached view position of the move handle, recomputed on each rebuild from the probe's
        /// current front and side position.
        /// </summary>
        private esgPoint _moveHandle;

        private void TransformPoly(esgPolygon poly, Func<esgPoint, esgPoint> pointTransform) {
            esgPoint[] points = poly.Points.ToArray();

            poly.Points.Clear();

            foreach (esgPoint p in points)
                poly.Points.Add(pointTransform(p));
        }

        private void UpdatePolygonsAndTransforms() {
            //Set up point transformation
            _pointTransform = _probe.TransformTopViewProbePointForTransverse();
            _pointTransformInverse = _probe.TransformTopViewProbePointForTransverseInverse();

            // Outlines use this whole-graphic transform, while the point transform places only the
            // handle.
            Func<esgGraphic, esgGraphic> transform = _probe.TransformForTopViewTransverse();

            _transducer = _probe.Transducer.TopViewOutline();
            _transducer = transform(_transducer);

            _moveHandle = _pointTransform(MoveHandleLocal);

            if (_probe.WedgeMode == ProbeWedgeModes.Wedge) {
                // The as cast leaves _wedge null if the transformed outline is not an esgPolygon.
                _wedge =  transform(_probe.Wedge.TopViewOutline()) as esgPolygon;
            }
        }

        public esgProbeTopView(ProbeBase probe)
            : base() {
            //Basic setup
            _probe = probe;
            // Builds outlines and the handle before OverlayVisible styles them.
            UpdatePolygonsAndTransforms();
            Snappable = false;
            OverlayVisible = false;
        }

        public override esgGraphic Clone() {
            esgProbeTopView temp = new esgProbeTopView(_probe);
            temp.Copy(this);
            return temp;
        }

        public void Copy(esgProbeTopView Source) {
            base.Copy(Source);
        }

        /// <summary>
        /// Move handle in local coordinates.
        /// </summary>
        private esgPoint MoveHandleLocal { get { return new esgPoint(_probe.FrontPositionWithOffset, _probe.SidePosition); } }

        public esgPoint MoveHandle {
            get {
                return _moveHandle;
            }
            set {
                // Delta from the cached handle in view coordinates, passed to Move unchanged.
                float deltaX = (float)(value.X - MoveHandle.X);
                float deltaY = (float)(value.Y - MoveHandle.Y);

                Move(deltaX, deltaY, null);
            }
        }

        //Draws probe transparently, making overlay regions visible
        private bool OverlayVisible {
            set {
                // Both branches rebuild first, so hiding the overlay also refreshes the outlines
                // and the handle.
                UpdatePolygonsAndTransforms();
                if (value) {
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
                    // Alpha 0 hides the outline, while dash style and width match the visible
                    // state.
                    _transducer.FillStyle = new SolidBrush(Color.FromArgb(0, Color.White));
                    _transducer.LineStyle = new Pen(Color.FromArgb(0, Color.White));
                    _transducer.LineStyle.DashStyle = DashStyle.Dash;
                    _transducer.LineWidth = 2F;

                    if (_probe.WedgeMode == ProbeWedgeModes.Wedge) {
                        _wedge.FillStyle = new SolidBrush(Color.FromArgb(0, Color.White));
                        _wedge.LineStyle = new Pen(Color.FromArgb(0, Color.White));
                        _wedge.LineStyle.DashStyle = DashStyle.Dash;
                        _wedge.LineWidth = 2F;
                    }
                }
            }
        }

        public ProbeBase Probe { get { return _probe; } set { _probe = value; } }

        public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc) {
            _transducer.Draw(Surface, dc);
            if (_probe.WedgeMode == ProbeWedgeModes.Wedge)
                _wedge.Draw(Surface, dc);
        }

        /// <summary>
        /// One handle; other handle numbers return Center and, like every handle here, get the
        /// SizeAll cursor.
        /// </summary>
        public override int HandleCount { get { return 1; } }

        #region Location editing
        public override esgPoint GetHandle(int handleNumber, double Scale) {
            switch (handleNumber) {
                case 1:
               
                    return MoveHandle;
                default:
                    return this.Center;
            }
        }

        public override Cursor GetHandleCursor(int handleNumber) {
            switch (handleNumber) {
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
        
            switch (handleNumber) {
                case 1:
                    MoveHandle = point;
                    break;
            }
        }

        public override void Move(double deltaX, double deltaY, RenderSurface Surface) {          
            // A zero delta returns early, skipping the rebuild and readout broadcast.
            if (deltaX == 0 && deltaY == 0) return;
            // Deltas are applied as given, with no inverse mapping, so a view step of (2,1) adds 2
            // to FrontPosition and 1 to SidePosition.
            _probe.FrontPosition += (float) deltaX;
            _probe.SidePosition += (float) deltaY;

            // For UTProbe, the wedge exit position shifts by the same front delta so it moves with
            // the probe front.
            if (_probe is ZennoRia.UTObjects.Traditional.UTProbe) {
                (_probe as ZennoRia.UTObjects.Traditional.UTProbe).Wedge.ExitPosition += (float) deltaX;
            }

                // The rebuild recomputes _moveHandle, so the next drag is measured from the new
                // position.
                OverlayVisible = true;
            Controller.BroadcastUpdateReadouts(_probe);
        }

    
        #endregion

        #region Calculations
        public override esgPoint[] BoundingPoints() {
            // Covers the transducer and, in wedge mode, the wedge; the bottom-left and top-right
            // corners are returned.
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
