/*
 * Models a measured angle as a vertex point (Center) plus two leg endpoints, Start and End,
 * inherited from esgLine. It draws the angle as two legs, an arc at 75% of the shorter leg with
 * arrow caps, an optional filled wedge and a label showing the degrees or a legend. Draw picks the
 * shorter of the clockwise and counterclockwise sweeps and stores that direction in _arcDirection,
 * which IsGeometryDuplicate later compares. Editing goes through three handles, and moving any one
 * of them re-projects the legs around Center so both legs end up the same length. Center is a
 * field of this class, so the move, flip and rotate overrides update it as well as Start and End.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using MathUtils;
using SYTAREX.UI.Services;
using Newtonsoft.Json;
using SYTAREX.Services;

namespace MiraRa
{
    public class esgAngle : esgLine, IGeometryText, IDimensionCaption, IEditableText
    {
        /// <summary>
        /// The handle numbers: the vertex, the end of the Start leg, the end of the End leg.
        /// </summary>
        public enum AngleHandles
        {
            Handle1 = 1,
            Handle2 = 2,
            Handle3 = 3
        }

        /// <summary>
        /// Written by every Draw call and read by IsGeometryDuplicate; it stays Clockwise until the
        /// angle is first drawn, and Copy does not carry it over.
        /// </summary>
        private ArcDirections _arcDirection = ArcDirections.Clockwise;
        /// <summary>
        /// When true, Draw always places the label horizontally beside the Start leg instead of
        /// along the bisector.
        /// </summary>
        private bool _TextLevelled;
        public esgPoint Center;
        /// <summary>
        /// When set, AngleOverride replaces the sweep Draw uses for both the arc extent and the
        /// default label; Sweep, Length and Readout still measure the real geometry.
        /// </summary>
        public bool OverrideAngle;
        public float AngleOverride;
        protected Color _TextColor = Color.Green;
        protected float _TextScale = 3.0F;
        public TextAlignmentEnum Alignment = TextAlignmentEnum.CC;
        public string _Text = "";
        /// <summary>
        /// Multiplier for the arrow cap size in Draw.
        /// </summary>
        private float _LineScale = 1;
        /// <summary>
        /// When non-empty, Draw shows this text instead of the measured degrees.
        /// </summary>
        private string _strLegendId = "";

        public esgAngle()
        {
            LineColor = Color.Green;
            CanRayTrace = false;
        }

        public esgAngle(double StartX, double StartY, double CenterX, double CenterY, double EndX, double EndY) : base(StartX, StartY, EndX, EndY)
        {
            // The vertex is created as a Vertex-type point from the middle pair of coordinates;
            // the outer pairs become the base line's Start and End.
            Center = new esgPoint(CenterX, CenterY, PointTypes.Vertex);
            LineColor = Color.Green;
            CanRayTrace = false;
        }

        public esgAngle(esgPoint Start, esgPoint Center, esgPoint End) : base(Start, End, GeometryCategories.None)
        {
            this.Center = Center;
            LineColor = Color.Green;
            CanRayTrace = false;
        }

        public esgAngle(Color lineColor, Color textColor, esgPoint Start, esgPoint Center, esgPoint End) : base(Start, End, GeometryCategories.None)
        {
            this.Center = Center;
            LineColor = lineColor;
            TextColor = textColor;
            CanRayTrace = false;
        }
        public override esgGraphic Clone()
        {
            // Builds an empty angle and runs Copy, so the angle-specific fields come across along
            // with the base properties.
            esgAngle retVal = new esgAngle();
            retVal.Copy(this);
            return retVal;
        }

        internal void Copy(esgAngle Source)
        {
            // Copies the base properties, then the vertex, override, text and legend settings;
            // _arcDirection is left at its default until the clone is drawn.
            base.Copy(Source);
            Center = Source.Center;
            OverrideAngle = Source.OverrideAngle;
            AngleOverride = Source.AngleOverride;
            TextLevelled = Source.TextLevelled;
            _TextColor = Source._TextColor;
            Alignment = Source.Alignment;
            _TextScale = Source._TextScale;
            _Text = Source._Text;
            LineScale = Source.LineScale;
            LegendID = Source.LegendID;
        }

        public override void FlipH(esgPoint Center)
        {
            // The center is sort of relative to the vertex, we need to flip the relative
            // position
            this.Center.X = Center.X + (Center.X - this.Center.X);
            base.FlipH(Center);
        }

        public override void FlipV(esgPoint Center)
        {
            // The center is sort of relative to the vertex, we need to flip the relative
            // position
            this.Center.Y = Center.Y + (Center.Y - this.Center.Y);
            base.FlipV(Center);
        }

        public override esgLine[] Lines()
        {
            // Returns no segments, so code that collects lines from graphics gets nothing from an
            // angle even though it derives from esgLine.
            return new esgLine[0];
        }

        /// <summary>
        /// Lengthens the shorter leg to match the longer one while keeping its direction; e.g.
        /// Start 2 units from Center and End 5 units away moves Start out to 5. With equal legs the
        /// else branch re-projects End at its own distance, so it stays in place.
        /// </summary>
        public void BalanceHandles()
        {
            double lDist1 = Center.Distance(Start);
            double lDist2 = Center.Distance(End);

            // Set them equal
            if (lDist1 < lDist2)
            {
                Start = Center.Project(lDist2, Center.Angle(Start));
            }
            else
            {
                End = Center.Project(lDist1, Center.Angle(End));
            }
        }

        public override esgPoint[] BoundingPoints()
        {
            // We consider the center point because in this design, the sweep drawing
            // center can move independently of the sweep terminal points.
            return new esgPoint[] { Start, End, Center };
        }

        public override string GeometryTypeName
        {
            get
            {
                return "Angle";
            }
        }

        public override Bitmap GeometryGlyph
        {
            get
            {
                return Properties.Resources.GeometriesDrawAngle;
            }
        }

        /// <summary>
        /// Degrees swept going from the Start direction up to the End direction, wrapping through
        /// 360, so the result lies in [0, 360). For example, Start at 350 and End at 10 give 10 +
        /// (360 - 350) = 20, while Start at 30 and End at 90 give 60. Unlike Draw, it does not pick
        /// the shorter direction.
        /// </summary>
        public double Sweep
        {
            get
            {
                double lDegreeS = Center.Angle(Start);
                double lDegreeE = Center.Angle(End);
                double lRetVal = 0.0;
                if (lDegreeS > lDegreeE)
                {
                    lRetVal = lDegreeE + (360.0 - lDegreeS);
                }
                else
                {
                    lRetVal = lDegreeE - lDegreeS;
                }
                return lRetVal;
            }
        }

        /// <summary>
        /// Arc length at the Start leg's radius; e.g. a radius of 2 with Sweep 90 gives 2π·2·0.25 ≈
        /// 3.14.
        /// </summary>
        public override double Length
        {
            get
            {
                // Measure arc distance along the middle path
                return 2 * Math.PI * (Center.Distance(Start) * (Sweep / 360.0));
            }
        }

        /// <summary>
        /// Point on the Start-leg radius halfway through Sweep, measured back from the End
        /// direction; e.g. Start at 0 and End at 90 give a sweep of 90 and a point at 90 - 45 = 45
        /// degrees.
        /// </summary>
        public esgPoint ArcCenter
        {
            get
            {
                double StartRadian = Center.Angle(End);
                return Center.Project(Center.Distance(Start), StartRadian - Sweep / 2.0);
            }
        }

        /// <summary>
        /// Lays the figure out in world units and converts it to view pixels through Surface; each
        /// call also records the chosen arc direction in _arcDirection.
        /// </summary>
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // Scaled to relative view size
            float lScale = (float)Surface.ScaleFactor;
            float lTextScale = this._TextScale;

            float lDist = (float)esgMath.Distance(this.Center, this.Start);
            float lEnd = (float)esgMath.Distance(this.Center, this.End);

            // Use the shorter as the basis for the radius, so that we never extend past the end
            float lDimR = Math.Min(lDist, lEnd);

            double StartRadian = esgMath.Angle(this.Center, this.Start);
            double EndDegree = esgMath.Angle(this.Center, this.End);

            // Reduce the radius to 75%
            double lDimR2 = lDimR * 0.75;

            // Calculate the angle sweep
            double lSweep;
            double lArcStart;

            esgPoint ViewCenter = (esgPoint)Surface.TransWorldToView(Center);
            esgPoint ViewStart = (esgPoint)Surface.TransWorldToView(Start);
            esgPoint ViewEnd = (esgPoint)Surface.TransWorldToView(End);

            // Use esgLine for its functions to find the local angle of the text
            esgLine lnBase = new esgLine(Start, End);

            // Both directional sweeps between the leg directions are computed and the smaller one
            // wins. A counterclockwise choice starts the arc at the End direction, so the arc
            // always runs from lArcStart through lSweep.
            double sCW = Angles.Sweep(StartRadian, EndDegree, ArcDirections.Clockwise);
            double sCCW = Angles.Sweep(StartRadian, EndDegree, ArcDirections.CounterClockwise);

            if (sCW < sCCW)
            {
                lSweep = sCW;
                _arcDirection = ArcDirections.Clockwise;
                lArcStart = StartRadian;
            }
            else
            {
                lSweep = sCCW;
                _arcDirection = ArcDirections.CounterClockwise;
                lArcStart = EndDegree;
            }

            // A sweep this close to a full turn means the legs coincide, so no arc is drawn
            // instead of a full circle.
            if (lSweep > 359.9)
            {
                lSweep = 0.0;
            }

            // The override is applied after the direction is chosen, so it changes only the extent
            // and the label, not where the arc starts.
            if (OverrideAngle)
            {
                lSweep = this.AngleOverride;
            }

            if (_Hilighted)
            {
                dc.DrawLine(HilightPen, (Point)ViewStart, (Point)ViewCenter);
                dc.DrawLine(HilightPen, (Point)ViewCenter, (Point)ViewEnd);
            }

            // Draw lines to the start and end
            dc.DrawLine(this.LineStyle, (Point)ViewStart, (Point)ViewCenter);
            dc.DrawLine(this.LineStyle, (Point)ViewCenter, (Point)ViewEnd);

            // Draw the arc reference
            double lRadius = Surface.TransWorldToView(lDimR2);
            // Square in view pixels, centred on the vertex, that bounds the arc's circle.
            Rectangle ItemRectC = new Rectangle((int)(ViewCenter.X - lRadius), (int)(ViewCenter.Y - lRadius), (int)(lRadius * 2), (int)(lRadius * 2));

            // GDI+ DrawArc measures start angles clockwise from the x-axis, so the angle is
            // mirrored (30 becomes 330) and passed through FixAngle.
            lArcStart = (float)Angles.FixAngle(360 - lArcStart);

            // The clone gets arrow caps at both arc ends and is disposed here, so LineStyle itself
            // keeps plain ends for the legs.
            using (Pen thePen = (Pen)this.LineStyle.Clone())
            {
                float dLineScale = lScale * 0.8f * LineScale;
                // When Start and End are less than one world unit apart, the cap size is halved so
                // the arrows do not swamp a small angle.
                if (lnBase.Length < 1)
                {
                    dLineScale = dLineScale / 2;
                }
                thePen.CustomStartCap = new AdjustableArrowCap(dLineScale, dLineScale, false);
                thePen.CustomEndCap = thePen.CustomStartCap;

                if (_Hilighted)
                {
                    dc.DrawArc(HilightPen, ItemRectC, (float)lArcStart, (float)lSweep);
                }

                // Draw the angle arc.
                dc.DrawArc(thePen, ItemRectC, (float)lArcStart, (float)lSweep);
            }

            // The fill is a pie wedge: from the vertex to the arc radius on the Start leg, along
            // the arc, then from the End leg's arc point back to the vertex.
            if (FillStyle != null)
            {
                esgPoint LineStart = (esgPoint)Surface.TransWorldToView(this.Center.Project(lDimR2, Center.Angle(Start)));
                esgPoint LineEnd = (esgPoint)Surface.TransWorldToView(this.Center.Project(lDimR2, Center.Angle(End)));
                GraphicsPath GP = new GraphicsPath();
                GP.AddLine((Point)ViewCenter, (Point)LineStart);
                GP.AddArc(ItemRectC, (float)lArcStart, (float)lSweep);
                GP.AddLine((Point)LineEnd, (Point)ViewCenter);
                dc.FillPath(GetDrawFillStyle(Surface), GP);
            }

            string lDimText;
            if (this.LegendID.Length == 0)
            {
                // One decimal place plus whatever StaticLocalization.ExtraDecimalPointStringHash
                // adds to the format, followed by a degree sign; e.g. 42.56 shows as 42.6° when
                // nothing is added.
                lDimText = string.Format("{0:0.0" + StaticLocalization.ExtraDecimalPointStringHash + "}°", lSweep);
            }
            else
            {
                lDimText = LegendID;
            }

            bool lTextExterior = true;

            // The pixel size is the view scale times the angle's text scale times the surface text
            // scale; e.g. 2 × 3 × 1 gives 6 px.
            Font DimensionFont = new Font("Arial Unicode MS", lScale * lTextScale * Surface.TextScale, GraphicsUnit.Pixel);
            SizeF theSizeF = dc.MeasureString(lDimText, DimensionFont);

            // l1 is the view length of the Start-End chord and l2 is half a world unit in pixels.
            // When the label is taller than l1 - l2 it cannot sit outside the arc and falls back
            // to horizontal placement.
            double l1 = Surface.TransWorldToView(lnBase).Length;
            double l2 = Surface.TransWorldToView(0.5);

            if (theSizeF.Height > l1 - l2)
            {
                lTextExterior = false;
            }

            if (lTextExterior && (!TextLevelled))
            {
                // Figure out where to put the text
                esgLine lnText = new esgLine(this.Center, lnBase.Center);
                lnText.Length = lDimR2 + 0.25;

                esgText TheChild = new esgText(lnText.End, lDimText, _TextColor, TextAlignmentEnum.CL, lnText.Angle, lTextScale);
                // Between 90 and 270 degrees the text would read upside down, so it is turned 180
                // degrees and right-aligned to stay anchored at the same point; e.g. 120 becomes
                // 300.
                if ((lnText.Angle > 90) && (lnText.Angle < 270))
                {
                    TheChild.Alignment = TextAlignmentEnum.CR;
                    TheChild.Angle += 180;
                }

                TheChild.Draw(Surface, dc);
            }
            else
            {
                // Fallback placement: horizontal, left-aligned text 0.25 units to the right of
                // where the arc meets the Start leg.
                esgLine lnStart = new esgLine(this.Center, Start);
                lnStart.Length = lDimR2;

                esgText TheChild = new esgText(lnStart.End.Project(0.25, 0.0), lDimText, _TextColor, TextAlignmentEnum.CL, 0.0, lTextScale);
                TheChild.Alignment = TextAlignmentEnum.CL;
                TheChild.Draw(Surface, dc);
            }
        }

        public override int HandleCount
        {
            get
            {
                return 3;
            }
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface)
        {
            // Center belongs only to this class, so it is shifted here; Start and End are left to
            // the base call.
            Center.X += deltaX;
            Center.Y += deltaY;
            base.Move(deltaX, deltaY, surface);
        }

        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            // Handle numbers follow AngleHandles: 1 is the vertex, 2 is Start and 3 is End. Any
            // other number yields a new vertex-type point at Start's position.
            double x = Start.X;
            double y = Start.Y;
            switch (handleNumber)
            {
                case 1:
                    return Center;
                case 2:
                    return Start;
                case 3:
                    return End;
                default:
                    return new esgPoint(x, y, PointTypes.Vertex);
            }
        }

        public override System.Windows.Forms.Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;

        }

        public override esgPoint OrthoRefPoint(int Handle)
        {
            // Handles 2 and 3 are leg ends, so ortho snapping measures from the vertex; the vertex
            // handle has no reference and gets EmptyPoint.
            if ((Handle == 3) | (Handle == 2))
            {
                return Center;
            }
            else
            {
                return esgPoint.EmptyPoint;
            }
        }

        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
        {
            // Every branch leaves both legs the same length. Moving the vertex keeps each leg's
            // direction but gives both legs the old Start length; e.g. legs of 3 and 5 both become
            // 3 at the new vertex.
            switch (handleNumber)
            {
                case 1:
                    // Throw start and end around
                    double StartRadian = esgMath.Angle(this.Center, this.Start);
                    double EndDegree = esgMath.Angle(this.Center, this.End);
                    double Dist = esgMath.Distance(this.Center, this.Start);
                    // First, move the Center
                    Center = point;
                    // Now put the start and end back
                    Start = Center.Project(Dist, StartRadian);
                    End = Center.Project(Dist, EndDegree);
                    break;
                case 2:
                    // Move the start switching to the End as the Vertex
                    Start = point;
                    End = Center.Project(esgMath.Distance(Center, Start), esgMath.Angle(Center, End));
                    break;
                case 3:
                    // Move the end switching to the Start as the vertex
                    End = point;
                    Start = Center.Project(esgMath.Distance(Center, End), esgMath.Angle(Center, Start));
                    break;
                default:
                    break;
            }
            Invalidate();
        }

        // Find the location of the hit region
        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // Only the two legs form the hit region; the arc and the label are not selectable.
            esgPoint lStart = (esgPoint)Surface.TransWorldToView(this.Start);
            esgPoint lEnd = (esgPoint)Surface.TransWorldToView(this.End);
            esgPoint lCenter = (esgPoint)Surface.TransWorldToView(this.Center);


            this.AreaPath = new System.Drawing.Drawing2D.GraphicsPath();
            this.AreaPath.AddLine((float)lStart.X, (float)lStart.Y, (float)lCenter.X, (float)lCenter.Y);
            this.AreaPath.AddLine((float)lCenter.X, (float)lCenter.Y, (float)lEnd.X, (float)lEnd.Y);

            // Widen the path so that we can more easily select it
            try
            {
                // If widening throws, the region is built from the thin unwidened path.
                this.AreaPath.Widen(AreaPen);
            }
            catch
            { }

            this.AreaRegion = new Region(AreaPath);
        }

        public override string Readout(IFormatReadout Formatter)
        {
            // Reports both leg directions and the smaller directional sweep, the same choice Draw
            // makes, but without applying OverrideAngle.
            double a1 = esgMath.Angle(this.Center, this.Start);
            double a2 = esgMath.Angle(this.Center, this.End);
            double aS;
            double lSweep = Angles.Sweep(a1, a2, ArcDirections.Clockwise);
            double lSweep2 = Angles.Sweep(a1, a2, ArcDirections.CounterClockwise);
            if (lSweep < lSweep2)
            {
                aS = lSweep;
            }
            else
            {
                aS = lSweep2;
            }
            return string.Format("Start {0}  End {1}  Sweep {2}", Formatter.FormatAngle(a1), Formatter.FormatAngle(a2), Formatter.FormatAngle(aS));
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // Beyond the base attributes, only the vertex, text scale, text color and legend are
            // written; XMLNodeLoad reads back the same four.
            Node.AddAttribute("PointCenter", Center.XMLString);
            Node.AddAttribute("TextScale", _TextScale);
            Node.AddAttribute("TextColor", _TextColor);
            Node.AddAttribute("LegendID", LegendID);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // Center.XMLString is assigned in place, so Center must already exist before loading.
            Center.XMLString = Node.GetAttribute("PointCenter");
            LegendID = Node.GetAttribute("LegendID");
            _TextScale = Node.GetAttributeFloat("TextScale");
            _TextColor = Node.GetAttributeColor("TextColor");
        }

        public Color TextColor
        {
            get
            {
                return _TextColor;
            }
            set
            {
                _TextColor = value;
            }
        }

        public float TextScale
        {
            get
            {
                return _TextScale;
            }
            set
            {
                _TextScale = value;
            }
        }

        // Override the export
        public override void DxfExport(StringBuilder Buffer)
        { }

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            // Cannot duplicate if not the expected entity type
            if (!(Compare is esgAngle))
            {
                return false;
            }
            else
            {
                esgAngle a = (esgAngle)Compare;
                // It is unlikely that we would have a similar position to past vertex locations (at least once a location is established)
                if ((Start == a.Start) && (End == a.End) && (Center == a.Center) && (_arcDirection == a._arcDirection))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rotate the angle about a reference point
        /// </summary>
        /// <param name="RefPoint"></param>
        /// <param name="Degrees"></param>
        /// <param name="Direction"></param>
        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {

            // Each of the three points keeps its distance from RefPoint; clockwise subtracts
            // Degrees from its direction and counterclockwise adds them. For example, a point at
            // 30 degrees turned 10 degrees clockwise ends at 20.
            if (Direction == ArcDirections.Clockwise)
            {
                Start = RefPoint.Project(RefPoint.Distance(Start), Angles.FixAngle(RefPoint.Angle(Start) - Degrees));
                End = RefPoint.Project(RefPoint.Distance(End), Angles.FixAngle(RefPoint.Angle(End) - Degrees));
                Center = RefPoint.Project(RefPoint.Distance(Center), Angles.FixAngle(RefPoint.Angle(Center) - Degrees));
            }
            else
            {
                Start = RefPoint.Project(RefPoint.Distance(Start), Angles.FixAngle(RefPoint.Angle(Start) + Degrees));
                End = RefPoint.Project(RefPoint.Distance(End), Angles.FixAngle(RefPoint.Angle(End) + Degrees));
                Center = RefPoint.Project(RefPoint.Distance(Center), Angles.FixAngle(RefPoint.Angle(Center) + Degrees));
            }
        }

        public string LegendID
        {
            get
            {
                return _strLegendId;
            }
            set
            {
                _strLegendId = value;
            }
        }

        public string DimensionCaption(RenderSurface Surface)
        {
            // Uses Sweep, not the smaller directional sweep that Draw shows, and ignores the
            // override; e.g. Start at 90 and End at 0 give 0 + 270, shown here as 270.0°.
            return $"{Sweep:0.0}°";
        }

        /// <summary>
        /// Kept for IEditableText and copied by Copy; Draw builds its label from the sweep or
        /// LegendID instead.
        /// </summary>
        public string Text { get => _Text; set => _Text = value; }

        public float LineScale { get => _LineScale; set => _LineScale = value; }
        public bool TextLevelled { get => _TextLevelled; set => _TextLevelled = value; }
    }
}
