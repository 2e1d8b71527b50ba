using System;
using System.Drawing;
using System.Xml;
using MathUtils;
using System.Drawing.Drawing2D;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// Flat-bottom hole target. Start is the middle of the flat bottom and the hole runs along
    /// Angle. UpdateDynamics builds the outline: the bottom is BoreSize wide across the axis and
    /// both sides are traced along Angle to the first reflective surface of the layer. When a side
    /// or the axis finds nothing, a short stub is used and the boundary is flagged incomplete.
    /// </summary>
    public class esgTargetFlatHole : esgTargetLine, IDynamicGeometry
    {
        private esgLine _lnBottom;
        private esgLine _lnTop;
        private esgLine _lnSide1;
        private esgLine _lnSide2;
        private bool _boundaryIncomplete;
        private esgLayer _snapshotLayer;

        public override esgGraphic Clone()
        {
            esgTargetFlatHole newHole = new esgTargetFlatHole();
            newHole.Copy(this);
            return newHole;
        }

        /// <summary>
        /// The four edge lines are shared by reference with Source, not duplicated.
        /// </summary>
        public void Copy(esgTargetFlatHole Source)
        {
            this._lnBottom = Source.BottomLine;
            this._lnTop = Source.TopLine;
            this._lnSide1 = Source.Side1Line;
            this._lnSide2 = Source.Side2Line;
            this._boundaryIncomplete = Source._boundaryIncomplete;
            this._snapshotLayer = Source._snapshotLayer;
            base.Copy(Source);
        }

        public override esgGraphic AlternativeRayTraceGraphic()
        {
            return this.Boundary;
        }

        public override string GeometryTypeName
        {
            get
            {
                return "TargetFlatHole";
            }
        }

        public override System.Drawing.Bitmap GeometryGlyph
        {
            get
            {
                return MiraRa.Properties.Resources.ToolDrawFlatHole;
            }
        }

        public esgLine BottomLine
        {
            get
            {
                return this._lnBottom;
            }
        }

        public esgLine TopLine
        {
            get
            {
                return this._lnTop;
            }
        }

        public esgLine Side1Line
        {
            get
            {
                return this._lnSide1;
            }
            set
            {
                this._lnSide1 = value;
            }
        }

        public esgLine Side2Line
        {
            get
            {
                return this._lnSide2;
            }
            set
            {
                this._lnSide2 = value;
            }
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // Nothing is drawn while a new hole still has Start equal to End during edit.
            if (this.InEdit && this.Start == this.End) { return; }

            esgPoint p1 = (esgPoint)Surface.TransWorldToView(this.Start);
            esgPoint p2 = (esgPoint)Surface.TransWorldToView(this.End);
            this.LineStyle.DashStyle = DashStyle.Dot;
            this.LineStyle.Color = Color.Gray;
            // An incomplete boundary draws the axis red and dash-dot so the user sees that a side
            // found no surface.
            if (_boundaryIncomplete)
            {
                LineStyle.DashStyle = DashStyle.DashDot;
                LineStyle.Color = Color.Red;
            }
            if (this._Hilighted)
            {
                dc.DrawLine(this.HilightPen, (Point)p1, (Point)p2);
            }
            dc.DrawLine(this.LineStyle, (Point)p1, (Point)p2);
            if (this.Boundary == null) { return; }

            this.Boundary.Color = Color.Black;
            this.Boundary.LineStyle.DashStyle = DashStyle.Solid;
            this.Boundary._Hilighted = this._Hilighted;
            if (_boundaryIncomplete)
            {
                this.Boundary.LineStyle.DashStyle = DashStyle.Dash;
                this.Boundary.LineStyle.Color = Color.Red;
            }
            this.Boundary.Draw(Surface, dc);

            // Dimensions show the axis length and the bore across the bottom.
            if (this.Selected || this.ShowDims || Surface._blnShowDynamicDimensions)
            {
                esgDimension d = new esgDimension(this.Start, this.End, 0.0, 0.8f, "");
                d.Draw(Surface, dc);
                d.Start = this._lnBottom.Start;
                d.End = this._lnBottom.End;
                d.Draw(Surface, dc);
            }
        }

        public void UpdateDynamics(RenderSurface Surface)
        {
            // With no layer cached, a temporary layer holding both the graphics and the system
            // geometry is used, and it becomes the cached layer. Such a temporary layer is rebuilt
            // from the surface on every call.
            if (this._primaryRenderLayer != null && this._primaryRenderLayer != this._snapshotLayer)
            {
                UpdateDynamics(this._primaryRenderLayer);
            }
            else
            {
                esgLayer layer = new esgLayer("");
                layer.AddRange(Surface.Layers.Graphics);
                layer.AddRange(Surface.Layers.SystemLayer);
                this._snapshotLayer = layer;
                UpdateDynamics(layer);
            }
        }

        /// <summary>
        /// Only reflective geometry that joins dynamic intersection and is not a weld is used as a
        /// surface for the rays.
        /// </summary>
        public void UpdateDynamics(esgLayer layer)
        {
            this._primaryRenderLayer = layer;
            esgLayer staticLayer = new esgLayer("");
            foreach (esgGraphic grNew in layer)
            {
                if (grNew.Reflective && grNew.IntersectDynamics && (grNew._Category & GeometryCategories.Weld) != GeometryCategories.Weld)
                {
                    staticLayer.Add(grNew);
                }
            }
            esgPoint newPoint;
            this._boundaryIncomplete = false;

            // The bottom corners lie half the bore away from Start, across the axis.
            esgPoint bottomLeft = this.Start.Project(this.BoreSize / 2.0, this.Angle + 90.0);
            esgPoint bottomRight = this.Start.Project(this.BoreSize / 2.0, this.Angle - 90.0);
            this._lnBottom = new esgLine(bottomLeft, bottomRight, GeometryCategories.None);

            // Each side is traced along the axis for up to 999 units. With no hit it is cut to 1
            // unit and the boundary is flagged.
            esgLine sideLineLeft = new esgLine(bottomLeft, bottomLeft.Project(999.0, this.Angle), GeometryCategories.None);
            if (sideLineLeft.IntersectClosest(staticLayer, bottomLeft, out newPoint))
            {
                sideLineLeft.End = newPoint;
            }
            else
            {
                sideLineLeft.Length = 1.0;
                this._boundaryIncomplete = true;
            }
            esgLine sideLineRight = new esgLine(bottomRight, bottomRight.Project(999.0, this.Angle), GeometryCategories.None);
            if (sideLineRight.IntersectClosest(staticLayer, bottomRight, out newPoint))
            {
                sideLineRight.End = newPoint;
            }
            else
            {
                sideLineRight.Length = 1.0;
                this._boundaryIncomplete = true;
            }

            // The axis ray sets End to the first surface above Start, or to a 2-unit stub when
            // nothing is hit.
            esgLine lnMid = new esgLine(this.Start, this.Start.Project(999, this.Angle), GeometryCategories.None);
            if (lnMid.IntersectClosest(staticLayer, lnMid.Start, out newPoint))
            {
                lnMid.End = newPoint;
            }
            else
            {
                lnMid.Length = 2.0;
                this._boundaryIncomplete = true;
            }
            this.End = lnMid.End;

            esgPoint topLeft = sideLineLeft.End;
            esgPoint topRight = sideLineRight.End;
            this._lnTop = new esgLine(topLeft, topRight, GeometryCategories.None);
            this._lnSide1 = new esgLine(bottomLeft, topLeft, GeometryCategories.None);
            this._lnSide2 = new esgLine(bottomRight, topRight, GeometryCategories.None);
            // Point order is top left, bottom left, Start, bottom right, top right, as for the
            // notch, so Points[1] and Points[3] are the bottom corners.
            this._plBoundary = new esgPolyline(new esgPoint[] { topLeft, bottomLeft, this.Start, bottomRight, topRight });
        }
    }
}
