using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using MiraRa;
using MiraRa.Utilities;
using SYTAREX.Services;
using MathUtils;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray3D;

namespace ZennoRia.PA
{
    /// <summary>
    /// The wedge of a phased-array probe. In its own (local) coordinates the front-bottom corner is
    /// at the origin, the wedge runs back along -X for Length and up along +Y (Z in 3D). The
    /// transducer sits on the sloped top: its first element is at (-X, Z), and the slope rises
    /// toward the front at Angle, so the front top is Z + tan(Angle)·X high and the back top
    /// Z − tan(Angle)·Xt. Length = X + Xt. Probe.GetFrontBottomTransformMatrix places the local
    /// coordinates in the drawing. RoofAngle, SquintAngle, Yt and YPos shape the dual (DLA/DMA)
    /// wedges in 3D.
    /// </summary>
    public class PAWedge : WedgeBase, IRayTrackBlackBoxProvider
    {
        /// <summary>
        /// What the dimension labels show.
        /// </summary>
        public enum WedgeLabelEnum
        {
            Measurents
        }

        public float Angle { get; set; } = 36f;
        public float Height { get; set; } = 43f;
        /// <summary>
        /// Distance from the wedge front to the first element, along the bottom.
        /// </summary>
        public float X { get; set; } = 58.6f;
        /// <summary>
        /// Distance from the first element to the wedge back, along the bottom.
        /// </summary>
        public float Xt { get; set; } = 10f;
        /// <summary>
        /// Height of the first element above the wedge bottom.
        /// </summary>
        public float Z { get; set; } = 11f;
        public float InsetBuffer { get; set; } = 1f;
        public WedgeInsetBufferSides InsetBufferSide { get; set; } = WedgeInsetBufferSides.Both;
        /// <summary>
        /// Radius of a curved (AOD or COD) bottom; 0 for flat.
        /// </summary>
        public float Radius { get; set; } = 0;
        public WedgeTypes WedgeType { get; set; } = WedgeTypes.Standard;
        /// <summary>
        /// "AOD" (curved across the width), "COD" (curved along the length) or empty for flat.
        /// </summary>
        public string BottomFaceShape { get; set; } = "";
        public ProbeAODCODModes ProbeAODMode { get; set; } = Probe3DHelpers.DefaultAODProbeMode;
        public ProbeAODCODModes ProbeCODMode { get; set; } = Probe3DHelpers.DefaultCODProbeMode;
        public float RoofAngle { get; set; }
        public float Yt { get; set; }
        public float YPos { get; set; }
        public float SquintAngle { get; set; }

        public PAWedge(PAProbe probe)
        {
            Probe = probe;
        }

        public new PAProbe Probe
        {
            get { return (PAProbe)base.Probe; }
            set { base.Probe = value; }
        }

        /// <summary>
        /// Length of the bottom, X + Xt. Setting it keeps Xt and moves the front (X).
        /// </summary>
        public float Length
        {
            get { return X + Xt; }
            set { X = value - Xt; }
        }

        /// <summary>
        /// Dual linear and dual matrix wedges carry two transducers, one on each roof side.
        /// </summary>
        public bool DualModeWedge => WedgeType == WedgeTypes.DLA || WedgeType == WedgeTypes.DMA;

        double TanAngle => Math.Tan(Angles.Radians(Angle));

        /// <summary>
        /// Height of the front top, where the slope meets the front face.
        /// </summary>
        public double FrontTopHeight => Z + TanAngle * X;

        /// <summary>
        /// Height of the back top, where the slope meets the back face.
        /// </summary>
        public double BackTopHeight => Z - TanAngle * Xt;

        #region Points

        /// <summary>
        /// Local to drawing coordinates, without the seat offset of a curved bottom: rotated by the
        /// base angle, flipped for a mirrored wedge, placed at the front-bottom point.
        /// </summary>
        Matrix2 CenterTransform()
        {
            var m = new Matrix2();
            m.Rotate(Probe.BaseAngle, MatrixOrder.Append);
            m.Scale(Probe.Flip, 1, MatrixOrder.Append);
            var a = CenterPointFrontBottom;
            m.Translate(a.X, a.Y, MatrixOrder.Append);
            return m;
        }

        esgPoint ToDrawing(double localX, double localY)
        {
            var p = new esgPoint(localX, localY);
            p.Transform(Probe.GetFrontBottomTransformMatrix());
            return p;
        }

        esgPoint ToDrawingCenter(double localX, double localY)
        {
            var p = new esgPoint(localX, localY);
            p.Transform(CenterTransform());
            return p;
        }

        /// <summary>
        /// Where the wedge front meets the piece on its centre plane: on the OD or ID circle for a
        /// probe pinned to an axial piece, else at the probe's front position and height.
        /// </summary>
        public esgPoint CenterPointFrontBottom
        {
            get
            {
                var piece = Controller.Document.SubjectPiece;
                if (piece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode == ProbePinModes.PinOD)
                {
                    float r = piece.OD / 2;
                    // The front position is an arc length on the circle, measured from the top.
                    return piece.IDODCenter.Project(r, 90 - 360 * Probe.FrontPositionWithOffset / (2 * Math.PI * r));
                }
                if (piece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode == ProbePinModes.PinID)
                {
                    float r = piece.ID / 2;
                    return piece.IDODCenter.Project(r, 90 - 360 * Probe.FrontPositionWithOffset / (2 * Math.PI * r));
                }
                return new esgPoint(Probe.FrontPositionWithOffset, Probe.FrontY);
            }
        }

        public esgPoint CenterPointBackBottom => ToDrawingCenter(-Length, 0);

        /// <summary>
        /// A point straight above the centre front bottom (perpendicular to the wedge bottom), the
        /// direction that projection focusing is measured across.
        /// </summary>
        public esgPoint PointFrontForFocusing => ToDrawingCenter(0, Math.Max(Height, 1));

        public esgPoint PointFrontBottom => ToDrawing(0, 0);
        public esgPoint PointBackBottom => ToDrawing(-Length, 0);
        public esgPoint PointFrontTop => ToDrawing(FrontTopX, FrontTopHeight);
        public esgPoint PointBackTop => ToDrawing(-Length, BackTopHeight);

        /// <summary>
        /// The first element, where the transducer sits on the slope.
        /// </summary>
        public esgPoint PointZTop => ToDrawing(-X, Z);

        /// <summary>
        /// Local X of the front top: a front face leaning forward by FrontSlope degrees.
        /// </summary>
        double FrontTopX => FrontSlope > 0 ? FrontTopHeight * Math.Tan(Angles.Radians(FrontSlope)) : 0;

        /// <summary>
        /// Where the inset buffer under the first element meets the slope: the first element
        /// point moved down into the wedge by the transducer inset.
        /// </summary>
        public esgPoint GetInsetBufferBottomPointHACK()
        {
            double a = Angles.Radians(Angle);
            return ToDrawing(-X + Math.Sin(a) * TransducerInset, Z - Math.Cos(a) * TransducerInset);
        }

        #endregion

        #region Outlines

        /// <summary>
        /// The side outline in local coordinates: front bottom, back bottom, back top, front top,
        /// closed. With includeBackside the bottom of a COD (curved along the length) wedge is
        /// extended down by the bottom's arc height, so the outline also covers the gap to a
        /// curved surface below it.
        /// </summary>
        esgPolygon LocalOutline(bool includeBackside)
        {
            double bottom = 0;
            if (includeBackside && BottomFaceShape == "COD")
                bottom = -Probe3DHelpers.WedgeAODCODCutoutHeight(this);
            var outline = new esgPolygon(new esgPoint(0, bottom));
            outline.AddPoint(new esgPoint(-Length, bottom));
            outline.AddPoint(new esgPoint(-Length, BackTopHeight));
            outline.AddPoint(new esgPoint(FrontTopX, FrontTopHeight));
            outline.ClosePolygon();
            return outline;
        }

        /// <summary>
        /// The side outline in drawing coordinates (see LocalOutline for the point order).
        /// </summary>
        public esgPolygon RawWedgeOutlineInPlace(bool includeBackside)
        {
            var outline = LocalOutline(includeBackside);
            outline.Transform(Probe.GetFrontBottomTransformMatrix());
            outline.Parent = this;
            return outline;
        }

        public esgPolygon RawWedgeOutline()
        {
            return RawWedgeOutlineInPlace(false);
        }

        public override esgPolygon SideViewOutline(bool includeBackside = false)
        {
            var outline = RawWedgeOutlineInPlace(includeBackside);
            outline.LineStyle = new Pen(LineColor);
            outline.FillStyle = new SolidBrush(FillColor);
            outline.Name = "WedgeOutline";
            outline.ExtrudeDepth = Width;
            outline.ExtrudeZ = Probe.SidePosition;
            outline.ExtrudeFrom = ExtrudeFromModes.FromZ;
            outline.ExtrudeTransformMode = ExtrudeTransformMode.FromZ;
            outline.Snappable = false;
            return outline;
        }

        public override esgRectangle TopViewOutline()
        {
            int flip = Probe.Flip;
            float front = Probe.FrontPositionWithOffset;
            var outline = new esgRectangle(front - Length * flip, Probe.SidePosition + Width / 2, front, Probe.SidePosition - Width / 2);
            outline.LineStyle = new Pen(LineColor);
            outline.FillStyle = new SolidBrush(FillColor);
            outline.Snappable = false;
            return outline;
        }

        /// <summary>
        /// The damping groove: a strip DampingGrooveDepth deep along the inside of the back face,
        /// where echoes inside the wedge are absorbed.
        /// </summary>
        public esgPolygon ConstructDamper()
        {
            double depth = Math.Min(DampingGrooveDepth, Length);
            double topAtDepth = BackTopHeight + TanAngle * depth;
            var damper = new esgPolygon(new esgPoint(-Length, 0));
            damper.AddPoint(new esgPoint(-Length + depth, 0));
            damper.AddPoint(new esgPoint(-Length + depth, topAtDepth));
            damper.AddPoint(new esgPoint(-Length, BackTopHeight));
            damper.ClosePolygon();
            damper.Transform(Probe.GetFrontBottomTransformMatrix());
            damper.LineStyle = new Pen(LineColor);
            damper.FillStyle = new HatchBrush(HatchStyle.BackwardDiagonal, LineColor, FillColor);
            damper.Snappable = false;
            return damper;
        }

        #endregion

        #region Rendering

        public void RenderSideView(esgLayer Layer)
        {
            Layer.Add(SideViewOutline(false));
        }

        public void RenderTopView(esgLayer Layer)
        {
            esgRectangle outline = TopViewOutline();
            Layer.Add(outline);
            // The first element line across the width.
            float x = Probe.FrontPositionWithOffset - X * Probe.Flip;
            var elementLine = new esgLine(x, Probe.SidePosition + Width / 2, x, Probe.SidePosition - Width / 2);
            elementLine.LineStyle = outline.LineStyle;
            elementLine.Snappable = false;
            Layer.Add(elementLine);
        }

        /// <summary>
        /// The wedge seen from the front, Offset to the right of the wedge front, standing on the
        /// wedge bottom.
        /// </summary>
        public void RenderFrontView(esgLayer Layer, float Offset)
        {
            esgPoint bottom = PointFrontBottom;
            var rectangle = new esgRectangle(LineColor, 1, bottom.X + Offset, bottom.Y + Height, bottom.X + Offset + Width, bottom.Y);
            rectangle.FillStyle = new SolidBrush(FillColor);
            Layer.Add(rectangle);
            Common.AddStandardDimension(Layer, rectangle.BottomRight, rectangle.BottomLeft, 3);
        }

        /// <summary>
        /// Dimensions of the side view: length along the bottom, front and back heights, and the
        /// first element's distance from the front (X) and height (Z).
        /// </summary>
        public void AddWedgeDimensionsToLayer(esgLayer Layer, WedgeLabelEnum Label)
        {
            int factor = Probe.Flip;
            Common.AddStandardDimension(Layer, PointBackBottom, PointFrontBottom, -8 * factor);
            Common.AddStandardDimension(Layer, PointFrontBottom, PointFrontTop, -3 * factor);
            Common.AddStandardDimension(Layer, PointBackTop, PointBackBottom, -3 * factor);
            Common.AddStandardDimension(Layer, ToDrawing(-X, 0), PointFrontBottom, -3 * factor);
            Common.AddStandardDimension(Layer, ToDrawing(-X, 0), PointZTop, 3 * factor);
        }

        /// <summary>
        /// Dimensions of the top view: length and width.
        /// </summary>
        public void AddWedgeDimensionsTopView(esgLayer Layer, WedgeLabelEnum Label)
        {
            esgRectangle outline = TopViewOutline();
            int factor = Probe.Flip;
            Common.AddStandardDimension(Layer, outline.Start, new esgPoint(outline.End.X, outline.Start.Y), 8 * factor);
            Common.AddStandardDimension(Layer, outline.TopLeft, outline.BottomLeft, 3 * factor);
        }

        public void AddPartNumberToLayer(esgLayer Layer)
        {
            esgPoint pnt = PointFrontTop;
            Layer.Add(new esgText(Controller.Options.LabelTextColor, pnt.X, pnt.Y, PartNumber,
                Probe.WedgeMirrored ? TextAlignmentEnum.BottomRight : TextAlignmentEnum.BottomLeft,
                Probe.BaseAngle * Probe.Flip - 90, 0.6f));
        }

        /// <summary>
        /// The wedge alone, unrotated and unmirrored at its own origin, for the wedge drawing:
        /// back bottom, front bottom, front top, back top, closed. Adds it to Layer and returns it.
        /// </summary>
        public esgPolygon ConstructWedgeDrawing(esgLayer Layer)
        {
            var drawing = new esgPolygon(new esgPoint(-Length, 0));
            drawing.AddPoint(new esgPoint(0, 0));
            drawing.AddPoint(new esgPoint(FrontTopX, FrontTopHeight));
            drawing.AddPoint(new esgPoint(-Length, BackTopHeight));
            drawing.ClosePolygon();
            drawing.LineStyle = new Pen(LineColor);
            drawing.FillStyle = new SolidBrush(FillColor);
            drawing.Snappable = false;
            Layer.Add(drawing);
            return drawing;
        }

        public void ApplyColor(devDept.Eyeshot.Entities.Entity ent)
        {
            ent.Color = FillColor;
        }

        #endregion

        /// <summary>
        /// True when a high-temperature wedge is attached and the correction does not switch its
        /// black-box tracing off for this wedge.
        /// </summary>
        public bool UseBlackBox(BeamCorrection correction)
        {
            if (HighTempWedgeObject == null) return false;
            if (correction != null && correction.HasSetting<RayTraceBlackBoxSettings>(this))
                return ((RayTraceBlackBoxSettings)correction.ObjectSettings[this]).Enabled;
            return true;
        }

        /// <summary>
        /// The high-temperature wedge traces the beam through its own velocity field.
        /// </summary>
        public IRayTraceRefractBlackBox GetBlackBox() => HighTempWedgeObject;

        #region Config, copy, catalog

        public PAWedgeConfig GetPAWedgeConfig()
        {
            return new PAWedgeConfig()
            {
                Angle = Angle,
                Height = Height,
                X = X,
                Xt = Xt,
                Z = Z,
                InsetBuffer = InsetBuffer,
                Radius = Radius,
                WedgeType = WedgeType,
                BottomFaceShape = BottomFaceShape,
                ProbeAODMode = ProbeAODMode,
                ProbeCODMode = ProbeCODMode,
                InsetBufferSide = InsetBufferSide,
                ActualVelocity = ActualVelocity,
                Width = Width,
                DampingGrooveDepth = DampingGrooveDepth,
                MaterialName = MaterialName,
                CarbideInsetSide = CarbideInsetSide,
                CarbideInsetFront = CarbideInsetFront,
                CarbideInsetBack = CarbideInsetBack,
                RoofAngle = RoofAngle,
                Yt = Yt,
                YPos = YPos,
                SquintAngle = SquintAngle,
                FrontSlope = FrontSlope,
                TransducerInset = TransducerInset
            };
        }

        public new PAWedge Clone()
        {
            var clone = new PAWedge(Probe);
            clone.Copy(this);
            return clone;
        }

        /// <summary>
        /// Copies the geometry and the base fields; Probe and the high-temperature object keep the
        /// target's own.
        /// </summary>
        public void Copy(PAWedge Source)
        {
            base.Copy(Source);
            Angle = Source.Angle;
            Height = Source.Height;
            X = Source.X;
            Xt = Source.Xt;
            Z = Source.Z;
            InsetBuffer = Source.InsetBuffer;
            InsetBufferSide = Source.InsetBufferSide;
            Radius = Source.Radius;
            WedgeType = Source.WedgeType;
            BottomFaceShape = Source.BottomFaceShape;
            ProbeAODMode = Source.ProbeAODMode;
            ProbeCODMode = Source.ProbeCODMode;
            RoofAngle = Source.RoofAngle;
            Yt = Source.Yt;
            YPos = Source.YPos;
            SquintAngle = Source.SquintAngle;
            CarbideInsetSide = Source.CarbideInsetSide;
            CarbideInsetFront = Source.CarbideInsetFront;
            CarbideInsetBack = Source.CarbideInsetBack;
            CarbideShow = Source.CarbideShow;
        }

        /// <summary>
        /// Takes the wedge from a row of the catalog's PAWedges table. Columns are named like the
        /// properties (PartNo for the part number); a column the table lacks leaves the value as
        /// it is.
        /// </summary>
        public void LoadCatalog(DataRowView row)
        {
            PartNumber = CatalogString(row, "PartNo", PartNumber);
            MaterialName = CatalogString(row, "MaterialName", MaterialName);
            BottomFaceShape = CatalogString(row, "BottomFaceShape", BottomFaceShape);
            Angle = CatalogFloat(row, "Angle", Angle);
            Height = CatalogFloat(row, "Height", Height);
            Xt = CatalogFloat(row, "Xt", Xt);
            X = CatalogFloat(row, "X", X);
            // A catalog row may give the length instead of X.
            if (!HasValue(row, "X") && HasValue(row, "Length")) Length = CatalogFloat(row, "Length", Length);
            Z = CatalogFloat(row, "Z", Z);
            Width = CatalogFloat(row, "Width", Width);
            Velocity = CatalogFloat(row, "Velocity", Velocity);
            Radius = CatalogFloat(row, "Radius", Radius);
            RoofAngle = CatalogFloat(row, "RoofAngle", RoofAngle);
            SquintAngle = CatalogFloat(row, "SquintAngle", SquintAngle);
            Yt = CatalogFloat(row, "Yt", Yt);
            YPos = CatalogFloat(row, "YPos", YPos);
            FrontSlope = CatalogFloat(row, "FrontSlope", FrontSlope);
            TransducerInset = CatalogFloat(row, "TransducerInset", TransducerInset);
            DampingGrooveDepth = CatalogFloat(row, "DampingGrooveDepth", DampingGrooveDepth);
            InsetBuffer = CatalogFloat(row, "InsetBuffer", InsetBuffer);
        }

        static bool HasValue(DataRowView row, string column)
        {
            return row.DataView.Table.Columns.Contains(column) && !(row[column] is DBNull);
        }

        static string CatalogString(DataRowView row, string column, string current)
        {
            return HasValue(row, column) ? Convert.ToString(row[column]).Trim() : current;
        }

        static float CatalogFloat(DataRowView row, string column, float current)
        {
            if (!HasValue(row, column)) return current;
            return float.TryParse(Convert.ToString(row[column], System.Globalization.CultureInfo.InvariantCulture),
                System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value) ? value : current;
        }

        #endregion

        #region XML

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("Wedge");
            PopulateXMLNode(node);
            return node;
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);
            node.AddAttribute("Angle", Angle);
            node.AddAttribute("Height", Height);
            node.AddAttribute("X", X);
            node.AddAttribute("Xt", Xt);
            node.AddAttribute("Z", Z);
            node.AddAttribute("InsetBuffer", InsetBuffer);
            node.AddAttribute("InsetBufferSide", InsetBufferSide.ToString());
            node.AddAttribute("Radius", Radius);
            node.AddAttribute("WedgeType", WedgeType.ToString());
            node.AddAttribute("BottomFaceShape", BottomFaceShape ?? "");
            node.AddAttribute("ProbeAODMode", ProbeAODMode.ToString());
            node.AddAttribute("ProbeCODMode", ProbeCODMode.ToString());
            node.AddAttribute("RoofAngle", RoofAngle);
            node.AddAttribute("Yt", Yt);
            node.AddAttribute("YPos", YPos);
            node.AddAttribute("SquintAngle", SquintAngle);
            node.AddAttribute("CarbideInsetSide", CarbideInsetSide);
            node.AddAttribute("CarbideInsetFront", CarbideInsetFront);
            node.AddAttribute("CarbideInsetBack", CarbideInsetBack);
            node.AddAttribute("CarbideShow", CarbideShow);
        }

        /// <summary>
        /// Missing attributes keep the current values.
        /// </summary>
        public override void ParseXMLNode(XmlElement node)
        {
            if (node == null) return;
            base.ParseXMLNode(node);
            Angle = node.GetAttributeFloat("Angle", Angle);
            Height = node.GetAttributeFloat("Height", Height);
            X = node.GetAttributeFloat("X", X);
            Xt = node.GetAttributeFloat("Xt", Xt);
            Z = node.GetAttributeFloat("Z", Z);
            InsetBuffer = node.GetAttributeFloat("InsetBuffer", InsetBuffer);
            InsetBufferSide = node.GetAttributeEnum("InsetBufferSide", InsetBufferSide);
            Radius = node.GetAttributeFloat("Radius", Radius);
            WedgeType = node.GetAttributeEnum("WedgeType", WedgeType);
            BottomFaceShape = node.GetAttributeString("BottomFaceShape", BottomFaceShape ?? "");
            ProbeAODMode = node.GetAttributeEnum("ProbeAODMode", ProbeAODMode);
            ProbeCODMode = node.GetAttributeEnum("ProbeCODMode", ProbeCODMode);
            RoofAngle = node.GetAttributeFloat("RoofAngle", RoofAngle);
            Yt = node.GetAttributeFloat("Yt", Yt);
            YPos = node.GetAttributeFloat("YPos", YPos);
            SquintAngle = node.GetAttributeFloat("SquintAngle", SquintAngle);
            CarbideInsetSide = node.GetAttributeFloat("CarbideInsetSide", CarbideInsetSide);
            CarbideInsetFront = node.GetAttributeFloat("CarbideInsetFront", CarbideInsetFront);
            CarbideInsetBack = node.GetAttributeFloat("CarbideInsetBack", CarbideInsetBack);
            CarbideShow = node.GetAttributeBool("CarbideShow", CarbideShow);
        }

        #endregion
    }
}
