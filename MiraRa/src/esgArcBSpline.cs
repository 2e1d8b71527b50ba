/*
 * Draws and edits a cubic Bezier curve defined by Start, End and two control points, CStart and
 * CEnd. Draw and CreateInteractiveRegion both map the same four points to view coordinates, once
 * to paint the curve and once to build the widened hit region. Handle moves change those points,
 * then DoUpdateDynamics and Invalidate run. The control points are saved and loaded as two XML
 * attributes, alongside whatever the base line writes.
 */
using SYTAREX.Services;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;

namespace MiraRa
{
    public class esgArcBSpline : esgLine
    {
        internal esgPoint CStart;
        internal esgPoint CEnd;

        #region Graphic Properties

        public override string GeometryTypeName => "ArcBSpline";

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // The highlight stroke is painted first so the normal line style draws on top of it.
            if (_Hilighted)
                dc.DrawBezier(HilightPen, Surface.TransWorldToView(Start), Surface.TransWorldToView(CStart), Surface.TransWorldToView(CEnd), Surface.TransWorldToView(End));
            dc.DrawBezier(GetDrawLineStyle(Surface), Surface.TransWorldToView(Start), Surface.TransWorldToView(CStart), Surface.TransWorldToView(CEnd), Surface.TransWorldToView(End));
            if (Selected)
                using (Pen p = new Pen(Color.Orange))
                {
                    p.DashStyle = DashStyle.Dash;
                    // When selected, dashed orange lines join each endpoint to its own control
                    // point.
                    dc.DrawLine(p, Surface.TransWorldToView(Start), Surface.TransWorldToView(CStart));
                    dc.DrawLine(p, Surface.TransWorldToView(End), Surface.TransWorldToView(CEnd));
                }
        }

        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            esgPoint VStart, VEnd, VcStart, VcEnd;
            VStart = Surface.TransWorldToView(Start);
            VEnd = Surface.TransWorldToView(End);
            VcStart = Surface.TransWorldToView(CStart);
            VcEnd = Surface.TransWorldToView(CEnd);

            AreaPath = new GraphicsPath();
            AreaPath.AddBezier(VStart, VcStart, VcEnd, VEnd);
            // If Widen throws, the exception is ignored and the region is built from the unwidened
            // Bezier path.
            try
            { AreaPath.Widen(AreaPen); }
            catch { }
            AreaRegion = new Region(AreaPath);
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
        {
            // The control points are shifted here by the same delta; the base Move handles the
            // rest.
            CStart.Move(deltaX, deltaY);
            CEnd.Move(deltaX, deltaY);

            base.Move(deltaX, deltaY, surface);
        }

        #endregion

        #region Handles

        public override int HandleCount => 4;

        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            // Handles are 1 Start, 2 End, 3 CStart and 4 CEnd; any other number falls through to
            // Start.
            switch (handleNumber)
            {
                case 2: return End;
                case 3: return CStart;
                case 4: return CEnd;
            }
            return Start;
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    return Cursors.SizeAll;
                default:
                    return Cursors.Default;
            }
        }
        public override Cursor GetHandleCursor(esgPoint HandlePoint) { return Cursors.Default; }

        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
        {
            if (handleNumber == 1) // moving Start
            {
                // Moving an endpoint drags its control point by the same offset, so that end's
                // tangent is unchanged. For example, with Start (0,0), CStart (5,0) and point
                // (2,3), CStart becomes (7,3). The offset must use the old Start, so this runs
                // before Start is reassigned.
                CStart.Move(point.X - Start.X, point.Y - Start.Y);
                Start = point;
            }
            else if (handleNumber == 2) // moving End
            {
                CEnd.Move(point.X - End.X, point.Y - End.Y);
                End = point;
            }
            else if (handleNumber == 3) // Control point Start
                CStart = point;
            else if (handleNumber == 4) // Control point End
                CEnd = point;

            DoUpdateDynamics(Surface);
            Invalidate();
        }

        public override esgPoint OrthoRefPoint(int Handle)
        {
            // Dragging handle 1 takes End as its reference point; every other handle uses Start.
            if (Handle == 1)
                return End;
            else
                return Start;
        }

        #endregion

        public override esgGraphic Clone()
        {
            esgArcBSpline L = new esgArcBSpline();
            L.Copy(this);
            return L;
        }
        public void Copy(esgArcBSpline Source)
        {
            CStart = Source.CStart;
            CEnd = Source.CEnd;
            base.Copy(Source);
        }

        #region XMLIO

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("PointCStart", CStart.XMLString);
            Node.AddAttribute("PointCEnd", CEnd.XMLString);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            LineStyle = new Pen(Color.Black);
            base.XMLNodeLoad(Node);
            // The attribute names must match those written in XMLNodeSave.
            CStart.XMLString = Node.GetAttribute("PointCStart");
            CEnd.XMLString = Node.GetAttribute("PointCEnd");
        }
        #endregion
    }
}
