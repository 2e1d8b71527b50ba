/*
 * Models a calibration block piece whose side profile is either a regular rectangle with optional
 * rounded bottom corners or a circumferential curve, and holds its sizes, shape and list of
 * targets. Width and Length are resolved on every read, either from an absolute value or from a
 * factor times the document CalBlock's thickness or D. Thickness can instead follow the document's
 * subject piece. The side, top and printer views, the reflective layer and the XML save and load
 * all read the same fields, and each target is handled after the block itself. Side-view rendering
 * switches on CalBlockShape and throws NotImplementedException for any shape other than Regular or
 * Circumferential.
 */
using MiraRa;
using SYTAREX.Services;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using MathUtils;
using System.Linq;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Piece;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Serializable, and also saved and restored field by field through BuildXMLNode and
    /// ParseXMLNode.
    /// </summary>
    [Serializable]
    internal class CalBlockPiece : PieceBase
    {
        public CalBlockShapes CalBlockShape
        {
            get { return _calBlockShape; }
            set { _calBlockShape = value; }
        }

        /// <summary>
        /// Free text that is written to the file as CalBlockID and drawn as the label in the
        /// regular and circular side views.
        /// </summary>
        public string BlockID
        {
            get { return _BlockID; }
            set { _BlockID = value; }
        }

        public float Thickness
        {
            get
            {
                // With auto thickness on, the stored _thickness is ignored on read and the subject
                // piece's thickness is returned, so the block tracks the document's subject piece.
                if (_autoThickness)
                    return Controller.Document.SubjectPiece.Thickness;
                else
                    return _thickness;
            }
            set
            {
                // Setting the thickness re-clamps both corner radii. For example, with RadiusRight
                // at 30, setting Thickness to 20 lowers RadiusRight to 20.
                _thickness = value;
                VerifyLimits();
            }
        }

        public float OD
        {
            // OD is not stored but derived from _radius. Setting OD to 100 stores a radius of 50,
            // and reading OD gives 100 back.
            get => _radius * 2;
            set => _radius = value / 2;
        }
        public float Radius
        {
            get { return _radius; }
            set
            {
                _radius = value;
            }
        }

        public float WidthAbs
        {
            get { return _widthAbs; }
            set
            {
                _widthAbs = value;
            }
        }

        public float WidthFactor
        {
            get { return _widthFactor; }
            set
            {
                _widthFactor = value;
            }
        }

        public FactorModes WidthMode
        {
            get { return _widthMode; }
            set
            {
                _widthMode = value;
            }
        }

        public float Width
        {
            get
            {
                // Mode T multiplies the factor by the document CalBlock's Thickness, mode D
                // multiplies it by that CalBlock's D, and any other mode returns the absolute
                // width. With the defaults (factor 5, mode T) and a thickness of 50, the result is
                // 250. The values come from Controller.Document.CalBlock, not from this object's
                // own fields.
                if (_widthMode == FactorModes.T)
                    return _widthFactor * Controller.Document.CalBlock.Thickness;
                else if (_widthMode == FactorModes.D)
                    return _widthFactor * Controller.Document.CalBlock.D;
                else
                    return _widthAbs;
            }
        }

        public float LengthAbs
        {
            get { return _lengthAbs; }
            set
            {
                _lengthAbs = value;
            }
        }

        public float LengthFactor
        {
            get { return _lengthFactor; }
            set
            {
                _lengthFactor = value;
            }
        }

        public FactorModes LengthMode
        {
            get { return _lengthMode; }
            set
            {
                _lengthMode = value;
            }
        }

        public float Length
        {
            get
            {
                // Resolved the same way as Width, using the length values. The defaults (factor 2,
                // mode T) with a thickness of 50 give 100.
                if (_lengthMode == FactorModes.T)
                    return _lengthFactor * Controller.Document.CalBlock.Thickness;
                else if (_lengthMode == FactorModes.D)
                    return _lengthFactor * Controller.Document.CalBlock.D;
                else
                    return _lengthAbs;
            }
        }

        public float D
        {
            get { return _d; }
            set
            {
                _d = value;
            }
        }

        public bool AutoThickness
        {
            get { return _autoThickness; }
            set
            {
                // After the mode changes, the Thickness getter's current result is copied into
                // _thickness. Turning auto on snapshots the subject piece's thickness into the
                // stored field, which VerifyLimits and the saved Thickness attribute read. Turning
                // it off leaves the stored value as it was.
                _autoThickness = value;
                _thickness = Thickness;
            }
        }

        public bool ShowDimensions
        {
            get { return _showDimensions; }
            set { _showDimensions = value; }
        }

        public float RadiusLeft
        {
            get { return _radiusLeft; }
            set
            {
                _radiusLeft = value;
                // Each radius setter runs the same clamp, so a radius larger than the stored
                // thickness is cut back at once.
                VerifyLimits();
            }
        }

        public float RadiusRight
        {
            get { return _radiusRight; }
            set
            {
                _radiusRight = value;
                VerifyLimits();
            }
        }

        /// <summary>
        /// Clamps each corner radius to the stored _thickness, so a rounded corner never exceeds
        /// the block height. For example, with a thickness of 50, setting RadiusLeft to 80 leaves
        /// it at 50. It uses the field, not the property, so with auto thickness on the limit is
        /// whatever was last copied into _thickness.
        /// </summary>
        private void VerifyLimits()
        {
            if (_radiusRight > _thickness)
            {
                _radiusRight = _thickness;
            }

            if (_radiusLeft > _thickness)
            {
                _radiusLeft = _thickness;
            }
        }

        /// <summary>
        /// Sweep angle of the block in degrees; 90 for a regular block, otherwise derived from width and radius
        /// </summary>
        public double Sweep
        {
            // Non-regular shapes treat Width as an arc length on Radius, so Width / Radius is the
            // angle in radians before conversion. For example, a width of 100 and a radius of 50
            // give 2 radians, about 114.6 degrees.
            get => CalBlockShape == CalBlockShapes.Regular ? 90 : MathUtils.Angles.Degrees((double)(Width / Radius));
        }

        /// <summary>
        /// If the CalBlockShape is set to Circular, this function converts the block into a CalBlockPieceCirc
        /// internally for rendering, otherwise the sweep will be 90
        /// </summary>
        public CalBlockPieceCirc GetCalBlockCirc()
        {
            // Thickness is passed through its getter, so auto thickness applies to the circular
            // profile too.
            return new CalBlockPieceCirc(Radius, Sweep, Thickness);
        }

        /// <summary>
        /// used by the file saving mechanism to translate a calblockpiece to a xml node
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            // The element's attributes and child target elements are filled in by PopulateXMLNode.
            var node = doc.CreateElement("CalBlockPiece");
            PopulateXMLNode(node);
            return node;
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            // Writes the stored fields rather than the resolved properties. Thickness is saved as
            // _thickness even in auto mode, and Width and Length are saved as their absolute,
            // factor and mode parts. Enums are written as integers and read back by casting in
            // ParseXMLNode.
            node.AddAttribute("CalBlockID", _BlockID);
            node.AddAttribute("Thickness", _thickness);
            node.AddAttribute("AutoThickness", _autoThickness);
            node.AddAttribute("WidthAbs", _widthAbs);
            node.AddAttribute("WidthFactor", _widthFactor);
            node.AddAttribute("WidthMode", (int)_widthMode);
            node.AddAttribute("LengthAbs", _lengthAbs);
            node.AddAttribute("LengthFactor", _lengthFactor);
            node.AddAttribute("LengthMode", (int)_lengthMode);
            node.AddAttribute("D", _d);
            node.AddAttribute("RadiusLeft", _radiusLeft);
            node.AddAttribute("RadiusRight", _radiusRight);
            node.AddAttribute("ShowDimensions", _showDimensions);
            node.AddAttribute("ShowDimFactors", _showDimFactors);
            node.AddAttribute("CalBlockShape", (int)_calBlockShape);
            node.AddAttribute("Radius", _radius);

            // Each target serializes itself into a child element created from this node's owner
            // document.
            foreach (var t in _targets)
            {
                node.AppendChild(t.BuildXMLNode(node.OwnerDocument));
            }
        }

        /// <summary>
        /// Takes an XML node and translates it into a calblock piece
        /// </summary>
        public override void ParseXMLNode(XmlElement node)
        {
            // A missing attribute takes the default given in its call, and these defaults do not
            // all match the field initializers. For example, WidthFactor falls back to 2 here but
            // starts at 5 on a new piece.
            _BlockID = node.GetAttributeString("CalBlockID", "CalBlock ID");
            _thickness = node.GetAttributeFloat("Thickness", 0);
            _autoThickness = node.GetAttributeBool("AutoThickness", true);
            _widthAbs = node.GetAttributeFloat("WidthAbs", 0);
            _widthFactor = node.GetAttributeFloat("WidthFactor", 2);
            // The stored integer is cast straight to the enum.
            _widthMode = (FactorModes)node.GetAttributeInt("WidthMode", (int)FactorModes.T);
            _lengthAbs = node.GetAttributeFloat("LengthAbs", 0);
            _lengthFactor = node.GetAttributeFloat("LengthFactor", 5);
            _lengthMode = (FactorModes)node.GetAttributeInt("LengthMode", (int)FactorModes.T);
            _d = node.GetAttributeFloat("D", 0);
            _showDimensions = node.GetAttributeBool("ShowDimensions", false);
            _showDimFactors = node.GetAttributeBool("ShowDimFactors", false);
            _radiusLeft = node.GetAttributeFloat("RadiusLeft", 0);
            _radiusRight = node.GetAttributeFloat("RadiusRight", 0);
            _radius = node.GetAttributeFloat("Radius", 0);
            _calBlockShape = (CalBlockShapes)node.GetAttributeInt("CalBlockShape", (int)CalBlockShapes.Regular);

            // Clearing first makes a parse replace the target list instead of adding to it.
            _targets.Clear();
            // Only the three known element names become targets, and children with any other name
            // are passed over.
            foreach (XmlElement n in node.ChildNodes)
            {
                if (n.Name == "StandardTargetSDH")
                {
                    var sdh = new StandardTargetSDH();
                    sdh.ParseXMLNode(n);
                    _targets.Add(sdh);
                }
                else if (n.Name == "StandardTargetNotch")
                {
                    var notch = new StandardTargetNotch();
                    notch.ParseXMLNode(n);
                    _targets.Add(notch);
                }
                else if (n.Name == "StandardTargetVHole")
                {
                    var v = new StandardTargetVerticalHole();
                    v.ParseXMLNode(n);
                    _targets.Add(v);
                }
            }
        }

        /// <summary>
        /// This block's targets. They are saved as child elements, rebuilt by element name on load,
        /// and drawn or given reflective geometry after the block.
        /// </summary>
        internal CalTargetList _targets = new CalTargetList();
        /// <summary>
        /// Defaults for a newly created piece; loading from XML overwrites all of them with the
        /// file values or the parse defaults.
        /// </summary>
        private bool _autoThickness = true;
        private float _thickness = 50;
        private bool _showDimensions = true;
        private bool _showDimFactors = true;
        private float _widthAbs = 200;
        private float _widthFactor = 5;
        private FactorModes _widthMode = FactorModes.T;
        private float _lengthAbs = 100;
        private float _lengthFactor = 2;
        private FactorModes _lengthMode = FactorModes.T;
        private float _d = 13;
        private float _radiusLeft = 0;
        private float _radiusRight = 0;
        private float _radius = 50;
        private string _BlockID = "CalBlock ID";
        private CalBlockShapes _calBlockShape = CalBlockShapes.Regular;

        /// <summary>
        /// Copies the subject piece's longitudinal and shear velocities to the graphic object
        /// </summary>
        /// <param name="graphic"></param>
        private void ApplyPieceProperties(MiraRa.esgGraphic graphic)
        {
            //Set the remaining properties in calblock
            graphic.VelocityLong = Controller.Document.SubjectPiece.VelocityLong;
            graphic.VelocityShear = Controller.Document.SubjectPiece.VelocityShear;
        }

        /// <summary>
        /// Geometry building is delegated to a CalBlockGeometry wrapping this piece, and
        /// RenderScene returns its Scene.
        /// </summary>
        public IPieceBuilder BuildPieceGeometry() => new CalBlockGeometry(this);

        public override MiraRa._3D.SceneBuilder3D GetSceneBuilder(bool forRayTrace)
        {
            var result = new MiraRa._3D.SceneBuilder3D(forRayTrace);
            result.ClearRevolve();
            // The scene's default extrude depth is this piece's resolved Length, which follows the
            // length mode and factor.
            result.DefaultExtrudeDepth = Length;
            return result;
        }

        internal esgLayer ReflectiveGeometry(bool for3DRayTrace = false)
        {
            var result = new esgLayer("");

            // The plain rectangular region, without corner rounding, is what each target receives
            // to place its reflective geometry against.
            esgRegion block = BlockSideRegion;

            var bottom = RenderSideOutline();
            // The shape-specific outline is extruded by the document CalBlock's Length, marked
            // reflective, and given the subject piece's velocities through ApplyPieceProperties.
            bottom.ExtrudeDepth = Controller.Document.CalBlock.Length;
            bottom.Reflective = true;
            result.Add(bottom);
            ApplyPieceProperties(bottom);

            foreach (var t in _targets)
                t.AppendReflectiveGeometry(result, block);

            return result;
        }

        public override void RenderSideView(esgLayer Layer, bool simple = false)
        {
            if (CalBlockShape == CalBlockShapes.Regular)
                RenderSideViewRegular(Layer);
            else if (CalBlockShape == CalBlockShapes.Circumferential)
                RenderSideViewCirc(Layer);
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Scene rendering builds a fresh CalBlockGeometry on every call.
        /// </summary>
        public override PieceSceneGeometries RenderScene() => BuildPieceGeometry().Scene;

        public void RenderSideViewRegular(esgLayer Layer)
        {

            var block = BlockSideRegion;
            var b = RenderSideOutline();
            b.LineStyle = Pens.Black;
            b.ExtrudeDepth = Controller.Document.CalBlock.Length;

            // When either corner is rounded, a dashed light-grey rectangle of the full unrounded
            // block is added before the outline, so the square corners show behind the rounded
            // ones.
            if (_radiusLeft > 0 || _radiusRight > 0)
            {
                var rr = new esgRectangle(block, Color.Empty);
                rr.LineStyle = new Pen(Color.LightGray);
                rr.LineStyle.DashStyle = DashStyle.Dash;
                Layer.Add(rr);
            }
            Layer.Add(b);

            // The block ID label is anchored at the block's top-left corner, offset by (1, -1).
            var Label1 = new esgText(block.TopLeft.Offset(1, -1), _BlockID, TextAlignmentEnum.BottomLeft, 0, 1);
            Label1.FontName = "Courier New";
            Layer.Add(Label1);

            // The margin moves the two overall dimensions. It becomes 2 only when a right radius
            // exists, which shifts the height dimension 2 units along x and the width dimension 2
            // units along -y, away from the right callout.
            int margin = 0;

            if (ShowDimensions)
            {
                esgCallOut radiusLeftCatOut, radiusRightCallOut;
                if (_radiusLeft > 0)
                {
                    // Each radius callout points at its arc's CenterArc point and puts its text
                    // near the corner. The format receives the radius and the radius times
                    // 0.0393700787, the millimetre-to-inch factor.
                    radiusLeftCatOut = new esgCallOut(
                        ArcLeftRadius(block).CenterArc,
                        block.BottomLeft.Offset(-5, 0),
                        string.Format("Radius\r\n" + RenderPreferences.DimensionFormat, _radiusLeft, _radiusLeft * 0.0393700787));
                    radiusLeftCatOut.LineColor = Controller.Options.DimensionLineColor;
                    radiusLeftCatOut.TextColor = Controller.Options.DimensionTextColor;
                    radiusLeftCatOut.TextScale = 1;
                    Layer.Add(radiusLeftCatOut);
                }
                if (_radiusRight > 0)
                {
                    var center = ArcRightRadius(block).CenterArc;
                    radiusRightCallOut = new esgCallOut(
                        center,
                        block.BottomRight.Offset(7, -7),
                        string.Format("Radius\r\n" + RenderPreferences.DimensionFormat, _radiusRight, _radiusRight * 0.0393700787));
                    radiusRightCallOut.LineColor = Controller.Options.DimensionLineColor;
                    radiusRightCallOut.TextColor = Controller.Options.DimensionTextColor;
                    radiusRightCallOut.TextScale = 1;
                    Layer.Add(radiusRightCallOut);
                    margin = 2;
                }

                // The first dimension spans the right edge (the block height) and the second spans
                // the bottom edge (the block width). Both use a handle of 15 and a scale of 0.8.
                var d1 = new esgDimension(block.TopRight.Offset(margin, 0), block.BottomRight.Offset(margin, 0), 15, 0.8f, "");
                Layer.Add(d1);
                d1 = new esgDimension(block.BottomRight.Offset(0, -margin), block.BottomLeft.Offset(0, -margin), 15, 0.8f, "");
                Layer.Add(d1);
            }

            // Targets are added after the outline, label and dimensions.
            foreach (var t in _targets)
                t.RenderSideView(Layer);
        }

        public void RenderSideViewCirc(esgLayer Layer)
        {
            var block = BlockSideRegion;
            // The circular side view takes its outline polygon from CalBlockPieceCirc, applies the
            // subject piece's attributes to it, and uses the document CalBlock's ExtrudeDepth.
            var circ = GetCalBlockCirc();
            var polygon = circ.BuildPolygon();
            polygon.LineStyle = Pens.Black;
            Controller.Document.SubjectPiece.SetPieceAttributes(polygon);
            polygon.ExtrudeDepth = Controller.Document.CalBlock.ExtrudeDepth;
            Layer.Add(polygon);

            var Label1 = new esgText(circ.BottomCenter.Offset(1, -1), _BlockID, TextAlignmentEnum.BottomRight, 0, 1);
            Label1.FontName = "Courier New";
            Layer.Add(Label1);

            int margin = 0;

            if (ShowDimensions)
            {
                var d1 = new esgDimension(circ.TopRight.Offset(margin, 0), circ.BottomRight.Offset(margin, 0), 15, 0.8f, "")
                {
                    LineColor = Controller.Options.DimensionLineColor
                };
                // The arc dimensions measure the top and bottom curved edges about the circle
                // center. Their HandleHeight values of 15 and -15 point the handles in opposite
                // directions.
                var radiusTopDim = new esgArcDimension(circ.CircleCenter, circ.TopLeft, circ.TopRight) { HandleHeight = 15, LineColor = Controller.Options.DimensionLineColor };
                var radiusBottomDim = new esgArcDimension(circ.CircleCenter, circ.BottomLeft, circ.BottomRight) { HandleHeight = -15, LineColor = Controller.Options.DimensionLineColor };

                Layer.Add(d1, radiusTopDim, radiusBottomDim);
            }

            foreach (var t in _targets)
                t.RenderSideView(Layer);
        }

        /// <summary>
        /// Handles the rendering outline of the CalBlock on the side of view
        /// </summary>
        private esgCompositPolygon RenderSideOutline()
        {
            // Both the side view and the reflective layer use this outline, so a change here
            // affects both.
            if (CalBlockShape == CalBlockShapes.Regular)
                return RenderSideOutlineRegular();
            else if (CalBlockShape == CalBlockShapes.Circumferential)
                return GetCalBlockCirc().BuildPolygon();
            else
                throw new NotImplementedException();
        }

        private esgCompositPolygon RenderSideOutlineRegular()
        {
            esgRegion block = BlockSideRegion;

            // The outline is traced from TopLeft to TopRight, then round the right corner, then
            // the left corner, then closed. A rounded corner contributes its arc's start, center
            // (as PointTypes.Center) and end in place of the square corner point.
            esgCompositPolygon bottom = new esgCompositPolygon(block.TopLeft);
            bottom.AddPoint(block.TopRight);
            if (_radiusRight > 0)
            {
                var r = ArcRightRadius(block);
                bottom.AddPoint(r.Start);
                bottom.AddPoint(r.CenterArc, PointTypes.Center);
                bottom.AddPoint(r.End);
            }
            else
            {
                bottom.AddPoint(block.BottomRight);
            }
            if (_radiusLeft > 0)
            {
                var r = ArcLeftRadius(block);
                bottom.AddPoint(r.Start);
                bottom.AddPoint(r.CenterArc, PointTypes.Center);
                bottom.AddPoint(r.End);
            }
            else
            {
                bottom.AddPoint(block.BottomLeft);
            }
            bottom.ClosePolygon();

            return bottom;
        }

        private esgArc3pt ArcRightRadius(esgRegion BlockRegion)
        {
            // The right arc starts on the right edge, _radiusRight from the bottom-right corner,
            // and ends on the bottom edge, _radiusRight to the left of it. This matches the
            // outline's travel from the right side onto the bottom.
            var result = new esgArc3pt(BlockRegion.BottomRight.Offset(0, _radiusRight), BlockRegion.BottomRight.Offset(-_radiusRight, 0), 1);
            result.Radius = _radiusRight;
            return result;
        }

        private esgArc3pt ArcLeftRadius(esgRegion BlockRegion)
        {
            // The left arc starts on the bottom edge, _radiusLeft from the bottom-left corner, and
            // ends on the left edge, so the path continues from the bottom onto the left side.
            var result = new esgArc3pt(BlockRegion.BottomLeft.Offset(_radiusLeft, 0), BlockRegion.BottomLeft.Offset(0, _radiusLeft), 1);
            result.Radius = _radiusLeft;
            return result;
        }

        public void RenderTopViewCirc(esgLayer Layer)
        {
            var circ = GetCalBlockCirc();
            // The circular top view is a rectangle whose x span is the circular profile's top edge
            // (TopLeft.X to TopRight.X) and whose y span runs from 0 to Length.
            var rect = new esgRectangle(circ.TopLeft.X, 0, circ.TopRight.X, Length);
            Layer.Add(rect);


            if (ShowDimensions)
            {
                var d1 = new esgDimension(rect.TopRight, rect.BottomRight, 5, 0.8f, "");
                Layer.Add(d1);
                d1 = new esgDimension(rect.BottomRight, rect.BottomLeft, 15, 0.8f, "");
                Layer.Add(d1);
            }

            foreach (var t in _targets)
                t.RenderTopView(Layer);
        }

        public override void RenderTopView(esgLayer Layer, bool minimizeSize)
        {
            // Circumferential shapes are drawn by RenderTopViewCirc and return early. Every other
            // shape gets the rectangular BlockTopRegion.
            if (CalBlockShape == CalBlockShapes.Circumferential)
            {
                RenderTopViewCirc(Layer);
                return;
            }

            var block = BlockTopRegion;

            var rect = new esgRectangle(block.TopLeft, block.BottomRight);
            Layer.Add(rect);


            if (ShowDimensions)
            {
                var d1 = new esgDimension(block.TopRight, block.BottomRight, 5, 0.8f, "");
                Layer.Add(d1);
                d1 = new esgDimension(block.BottomRight, block.BottomLeft, 15, 0.8f, "");
                Layer.Add(d1);
            }
            
            foreach (var t in _targets)
                t.RenderTopView(Layer);
        }

        public override void RenderPrinterOutput(esgLayer Layer, bool ShowFront = true, bool ShowTop = true)
        {
            if (ShowFront)
            {
                RenderSideView(Layer);
            }

            if (ShowTop)
            {
                esgLayer layer2 = new esgLayer("");
                RenderTopView(layer2, false);
                // The top view is built in its own layer so it can be shifted along y by its own
                // extent height plus 50 before being appended. This keeps it apart from the side
                // view.
                layer2.Move(0, layer2.Extents.Height + 50, null);
                Layer.Append(layer2);
            }
        }

        #region Helper Methods
        /// <summary>
        /// Based on CalBlock and CalBlockPiece sizes, generates an esgRegion representing the block side area (instead of top)
        /// </summary>
        internal esgRegion BlockSideRegion
        {
            // The side region is centered on x = 0 and runs from y = 0 to y = -Thickness. For
            // example, a width of 250 and a thickness of 50 span x from -125 to 125 and y from 0
            // to -50. It uses the resolved Width and Thickness, so it follows the factor modes and
            // auto thickness.
            get { return new esgRegion(new esgLine(-Width / 2, 0, (Width / 2), -Thickness)); }
        }

        internal esgRegion BlockTopRegion
        {
            // The top region has the same x span but runs from y = 0 to y = Length, so the side
            // and top regions lie on opposite sides of y = 0.
            get { return new esgRegion(new esgLine(-Width / 2, 0, (Width / 2), Length)); }
        }
        #endregion

        public bool ShowDimFactors
        {
            get { return _showDimFactors; }
            set { _showDimFactors = value; }
        }
    }
}
