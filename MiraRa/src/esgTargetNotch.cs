/*
 * Builds and draws a notch outline for a target line. Starting from the line's Start, it probes
 * along lines to find a bottom edge, two side walls and the far end against reflective scene
 * geometry. UpdateDynamics does the geometry work and caches the layer it used, which Clone and
 * the surface overload reuse. Draw only paints what the last update stored, and turns the outline
 * red when some probe found nothing. NotchType chooses between a flat bottom and a V tip shaped by
 * NotchAngle. Persistence keeps the settings but not the computed lines, which come back from the
 * next update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;

using SYTAREX;
using MathUtils;
using System.Drawing.Drawing2D;
using SYTAREX.Services;
using System.ComponentModel;

namespace MiraRa
{
    public class esgTargetNotch : esgTargetLine, IDynamicGeometry
    {

        private OrientationLockModes _orientationLock = OrientationLockModes.Vertical;
        private NotchTypes _notchType = NotchTypes.V;
        private double _notchAngle;
        private bool _radiused;
        private double _zLength;
        /// <summary>
        /// Edges from the last UpdateDynamics; they stay null until it runs.
        /// </summary>
        private esgLine _lnBottom;
        private esgLine _lnTop;
        private esgLine _lnSide1;
        private esgLine _lnSide2;
        /// <summary>
        /// Set by UpdateDynamics when a side or center probe hit nothing and fell back to a short
        /// stub; Draw shows this state in red.
        /// </summary>
        private bool _boundaryIncomplete;
        /// <summary>
        /// Layer built by the surface overload from the surface's graphics and system layer. It is
        /// compared with the cached layer to tell such snapshots apart from layers passed in
        /// directly.
        /// </summary>
        private esgLayer _snapshotLayer;

        /// <summary>
        /// Returns a copy, refreshed against the cached layer when one exists.
        /// </summary>
        public override esgGraphic Clone()
        {
            esgTargetNotch newNotch = new esgTargetNotch();
            newNotch.Copy(this);
            if (this._primaryRenderLayer != null)
            {
                newNotch.UpdateDynamics(this._primaryRenderLayer);
            }
            return newNotch;
        }

        public void Copy(esgTargetNotch Source)
        {
            this._notchType = Source.NotchType;
            this._notchAngle = Source.NotchAngle;
            // esgLine is a reference type, so these edges are shared with the source until the
            // next UpdateDynamics replaces them with new lines.
            this._lnBottom = Source.BottomLine;
            this._lnTop = Source.TopLine;
            this._lnSide1 = Source.Side1Line;
            this._lnSide2 = Source.Side2Line;
            this._zLength = Source.ZLength;
            this._radiused = Source.Radiused;
            this._orientationLock = Source.OrientationLock;
            this._boundaryIncomplete = Source._boundaryIncomplete;
            this._snapshotLayer = Source._snapshotLayer;
            base.Copy(Source);
        }

        public override esgGraphic AlternativeRayTraceGraphic()
        {
            // Ray tracing uses the Boundary graphic in place of this line.
            return this.Boundary;
        }

        // Properties
        [System.ComponentModel.Category("Appearance")]
        public OrientationLockModes OrientationLock
        {
            get
            {
                return this._orientationLock;
            }
            set
            {
                this._orientationLock = value;
            }
        }

        public override string GeometryTypeName
        {
            get
            {
                return "TargetNotch";
            }
        }

        public override System.Drawing.Bitmap GeometryGlyph
        {
            get
            {
                return MiraRa.Properties.Resources.ToolDrawNotchV;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public NotchTypes NotchType
        {
            get
            {
                return this._notchType;
            }
            set
            {
                this._notchType = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public double NotchAngle
        {
            get
            {
                return this._notchAngle;
            }
            set
            {
                // The angle is kept within 0 to 89 because UpdateDynamics divides by sin(90 -
                // NotchAngle), which would be zero at 90. For example, 120 becomes 89 and -5
                // becomes 0.
                if (value > 89.0)
                {
                    this._notchAngle = 89.0;
                }
                else if (value < 0.0)
                {
                    this._notchAngle = 0.0;
                }
                else
                {
                    this._notchAngle = value;
                }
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

        public double ZLength
        {
            get
            {
                return this._zLength;
            }
            set
            {
                this._zLength = value;
            }
        }

        public bool Radiused
        {
            get
            {
                return this._radiused;
            }
            set
            {
                this._radiused = value;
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
            // Nothing is drawn while the line is still being placed and Start equals End.
            if (!this.InEdit || !(this.Start == this.End))
            {
                esgPoint topLeft = (esgPoint)Surface.TransWorldToView(this.Start);
                esgPoint botRight = (esgPoint)Surface.TransWorldToView(this.End);
                // The centerline is dotted gray, or dash-dot red when the last update left the
                // boundary incomplete; these settings are written into LineStyle on every draw.
                this.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                this.LineStyle.Color = System.Drawing.Color.Gray;
                if (_boundaryIncomplete)
                {
                    LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    LineStyle.Color = System.Drawing.Color.Red;
                }
                if (this._Hilighted)
                {
                    // The highlight pen is drawn beneath the normal line.
                    dc.DrawLine(this.HilightPen, (System.Drawing.Point)topLeft, (System.Drawing.Point)botRight);
                }
                dc.DrawLine(this.LineStyle, (System.Drawing.Point)topLeft, (System.Drawing.Point)botRight);
                if (this.Boundary != null)
                {
                    // Boundary styling is reset on every draw, so a previous incomplete state does
                    // not stay red once a later update succeeds.
                    this.Boundary.Color = System.Drawing.Color.Black;
                    this.Boundary.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    this.Boundary._Hilighted = this._Hilighted;
                    if (_boundaryIncomplete)
                    {
                        this.Boundary.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        this.Boundary.LineStyle.Color = System.Drawing.Color.Red;
                    }
                    this.Boundary.Draw(Surface, dc);
                    if (this.Selected || this.ShowDims || Surface._blnShowDynamicDimensions)
                    {
                        // One dimension object is reused for up to three measurements. The first
                        // is the centerline from Start to End; the second is the boundary's first
                        // to last point, which is top left to top right as UpdateDynamics builds
                        // it.
                        esgDimension d = new esgDimension(this.Start, this.End, 0.0, (float)0.8, "");
                        d.Draw(Surface, dc);
                        d.Start = this.Boundary.FirstPoint;
                        d.End = this.Boundary.LastPoint;
                        d.Draw(Surface, dc);
                        double tempLength = System.Math.Round(d.Length, 2);
                        // Points[3] and Points[1] are the bottom-right and bottom-left corners.
                        // This width is drawn only if it differs from the top width after rounding
                        // to two places, so 10.004 against 10.001 shows a single width.
                        d.Start = this.Boundary.Points[3];
                        d.End = this.Boundary.Points[1];
                        if (tempLength != System.Math.Round(d.Length, 2))
                        {
                            d.Draw(Surface, dc);
                        }
                    }
                }
            }
        }




        // Public Methods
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

        public void UpdateDynamics(esgLayer layer)
        {
            // The layer is cached before anything else, so Clone and the surface overload reuse it
            // on later calls.
            this._primaryRenderLayer = layer;
            esgLayer staticLayer = new esgLayer("");
            foreach (esgGraphic grNew in layer)
            {
                // Only graphics that are reflective, take part in dynamic intersection and are not
                // in the Weld category can stop the probes.
                if (grNew.Reflective && grNew.IntersectDynamics && (grNew._Category & GeometryCategories.Weld) != GeometryCategories.Weld)
                {
                    staticLayer.Add(grNew);
                }
            }
            // Corners start empty; each is filled either from a bottom-probe hit or from a side
            // wall further down.
            esgPoint newPoint = esgPoint.EmptyPoint;
            esgPoint bottomLeft = esgPoint.EmptyPoint;
            esgPoint topLeft = esgPoint.EmptyPoint;
            esgPoint bottomRight = esgPoint.EmptyPoint;
            esgPoint topRight = esgPoint.EmptyPoint;
            // Vertical lock moves End onto Start's X; this happens before any geometry below reads
            // this.Angle.
            if (this._orientationLock == OrientationLockModes.Vertical)
            {
                this.End.X = this.Start.X;
            }
            // True means that side still needs a wall probed from its bottom corner. A hit on the
            // bottom probe clears it, and that hit then serves as both the bottom and top corner.
            bool blnVerLeft = true;
            bool blnVerRight = true;
            if (this._notchType == NotchTypes.Square)
            {
                // Square notch: the bottom corners sit BoreSize/2 out from Start, at right angles
                // to the line in both directions.
                esgLine lnDLeft = new esgLine(this.Start, this.Start.Project((this.BoreSize / 2.0), (this.Angle + 90.0)), GeometryCategories.None);
                esgLine lnDRight = new esgLine(this.Start, this.Start.Project((this.BoreSize / 2.0), (this.Angle - 90.0)), GeometryCategories.None);
                bottomLeft = lnDLeft.End;
                bottomRight = lnDRight.End;
                if (lnDLeft.IntersectClosest(staticLayer, lnDLeft.Start, out newPoint))
                {
                    lnDLeft.End = newPoint;
                    bottomLeft = newPoint;
                    topLeft = newPoint;
                    blnVerLeft = false;
                }
                if (lnDRight.IntersectClosest(staticLayer, lnDRight.Start, out newPoint))
                {
                    lnDRight.End = newPoint;
                    bottomRight = newPoint;
                    topRight = newPoint;
                    blnVerRight = false;
                }
            }
            else
            {
                // V notch: the corner rays leave Start at 90 - NotchAngle either side of the line,
                // long enough that each corner still sits BoreSize/2 off the line. BoreSize 10 and
                // NotchAngle 30 give ang 60 and radDistLeft 5 / 0.866 ≈ 5.77, placing the corner
                // about 2.89 along the line and 5 across. NotchAngle 0 gives the square layout.
                double ang = 90.0 - this._notchAngle;
                double radDistLeft = (this.BoreSize / 2.0) / System.Math.Sin(Angles.Radians(ang));
                esgLine lnDLeft = new esgLine(this.Start, this.Start.Project(radDistLeft, (this.Angle + ang)), GeometryCategories.None);
                // Both rays use radDistLeft because the V is symmetric about the line.
                esgLine lnDRight = new esgLine(this.Start, this.Start.Project(radDistLeft, (this.Angle - ang)), GeometryCategories.None);
                bottomLeft = lnDLeft.End;
                bottomRight = lnDRight.End;
                if (lnDLeft.IntersectClosest(staticLayer, lnDLeft.Start, out newPoint))
                {
                    lnDLeft.End = newPoint;
                    bottomLeft = newPoint;
                    topLeft = newPoint;
                    blnVerLeft = false;
                }
                if (lnDRight.IntersectClosest(staticLayer, lnDRight.Start, out newPoint))
                {
                    lnDRight.End = newPoint;
                    bottomRight = newPoint;
                    topRight = newPoint;
                    blnVerRight = false;
                }
            }
            // The bottom edge joins the two corners as they stand after the probes, whether they
            // came from a hit or from the full ray length.
            this._lnBottom = new esgLine(bottomLeft, bottomRight, GeometryCategories.None);
            esgLine sideLineLeft = null;
            esgLine sideLineRight = null;
            // Cleared here, then set again by any wall or center probe that finds nothing.
            this._boundaryIncomplete = false;
            if (blnVerLeft)
            {
                // Each wall is a 999-unit probe along the line direction, cut at the first hit.
                // With no hit, it is cut to length 1 and the boundary is marked incomplete.
                sideLineLeft = new esgLine(this._lnBottom.Start, this._lnBottom.Start.Project(999.0, this.Angle), GeometryCategories.None);
                if (sideLineLeft.IntersectClosest(staticLayer, this._lnBottom.Start, out newPoint))
                {
                    sideLineLeft.End = newPoint;
                }
                else
                {
                    sideLineLeft.Length = 1.0;
                    this._boundaryIncomplete = true;
                }
                bottomLeft = sideLineLeft.Start;
                topLeft = sideLineLeft.End;
            }
            if (blnVerRight)
            {
                sideLineRight = new esgLine(this._lnBottom.End, this._lnBottom.End.Project(999.0, this.Angle), GeometryCategories.None);
                if (sideLineRight.IntersectClosest(staticLayer, this._lnBottom.End, out newPoint))
                {
                    sideLineRight.End = newPoint;
                }
                else
                {
                    sideLineRight.Length = 1.0;
                    this._boundaryIncomplete = true;
                }
                bottomRight = sideLineRight.Start;
                topRight = sideLineRight.End;
            }
            // The center probe gives the new End: the hit along the line direction, or a 2-unit
            // stub when nothing is found.
            esgLine lnMid = new esgLine(this.Start, this.Start.Project(999, this.Angle), GeometryCategories.None);
            lnMid.LineDashStyle = DashStyle.Dash;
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
            this._lnTop = new esgLine(topLeft, topRight, GeometryCategories.None);
            this._lnSide1 = new esgLine(bottomLeft, topLeft, GeometryCategories.None);
            this._lnSide2 = new esgLine(bottomRight, topRight, GeometryCategories.None);
            // The boundary runs top left, bottom left, Start, bottom right, top right: an open
            // path down one wall, through Start and up the other. Draw relies on this order for
            // its dimensions.
            this._plBoundary = new esgPolyline(new esgPoint[] { topLeft, bottomLeft, this.Start, bottomRight, topRight });
        }



        // Overriden Methods
        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // Enums are stored as integers; the computed edges and boundary are not saved.
            Node.AddAttribute("OrientationLock", (int)this._orientationLock);
            Node.AddAttribute("NotchType", (int)this._notchType);
            Node.AddAttribute("NotchAngle", this._notchAngle);
            Node.AddAttribute("Radiused", this._radiused);
            Node.AddAttribute("ZLength", this._zLength);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            // A fresh black pen is set before the base load, so loading starts from it rather than
            // from whatever LineStyle held.
            this.LineStyle = new System.Drawing.Pen(System.Drawing.Color.Black);
            base.XMLNodeLoad(Node);
            // Missing attributes fall back to the integers 2 and 1.
            this._orientationLock = (OrientationLockModes)Node.GetAttributeInt("OrientationLock", 2);
            this._notchType = (NotchTypes)Node.GetAttributeInt("NotchType", 1);
            this._notchAngle = Node.GetAttributeDouble("NotchAngle");
            this._radiused = Node.GetAttributeBool("Radiused");
            this._zLength = Node.GetAttributeDouble("ZLength");
        }

    }
}
