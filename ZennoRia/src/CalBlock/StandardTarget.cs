/*
 * Defines a base for target pieces placed on the document's CalBlock, plus a notch target whose
 * position, depth and length are either fixed values or factors of the block's Thickness or D.
 * Each piece writes itself to an XML element and reads itself back: the base handles the shared
 * attributes, and the notch adds its own after calling the base. Rendering reads the shared block
 * from Controller.Document.CalBlock on every call and branches on whether its shape is
 * circumferential. The anchor corner sets horizontal placement and the target face sets placement
 * along the block's length, so the side-view profile is extruded to the same spot the top view
 * draws.
 */
using System;
using MiraRa;
using System.Xml;
using SYTAREX.Services;
using ZennoRia.Controls;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Holds the settings common to every target piece; subclasses supply the drawing and their own
    /// XML attributes.
    /// </summary>
    public abstract class StandardTarget
    {
        protected string _name;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// Anchor is the block corner that X-style offsets are measured from; bottom anchors cut up
        /// from the block's bottom edge and top anchors cut down from its top.
        /// </summary>
        protected Controls.Misc_IU.TargetAnchorCorners _anchor = Controls.Misc_IU.TargetAnchorCorners.BL;
        public Controls.Misc_IU.TargetAnchorCorners Anchor { get { return _anchor; } set { _anchor = value; } }
        protected CalTargetFaces _TargetFace = CalTargetFaces.Front;
        public CalTargetFaces TargetFace { get { return _TargetFace; } set { _TargetFace = value; } }
        protected bool _visible = true;
        public bool Visible { get { return _visible; } set { _visible = value; } }
        /// <summary>
        /// When set, the piece is drawn highlighted and its dimensions are shown even if the
        /// block's ShowDimensions is off.
        /// </summary>
        internal bool _hilight = false;
        public abstract void RenderSideView(esgLayer Layer);
        public abstract void RenderTopView(esgLayer Layer);
        public abstract void AppendReflectiveGeometry(esgLayer Layer, esgRegion Block);
        /// <summary>
        /// Subclasses override this to use their own element name, so the element name tells which
        /// piece type to rebuild on load.
        /// </summary>
        public virtual XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("CalBlockPiece");
            PopulateXMLNode(node);
            return node;
        }
        protected virtual void PopulateXMLNode(XmlElement node)
        {
            node.AddAttribute("Name", _name);
            node.AddAttribute("Anchor", (int)_anchor);
            node.AddAttribute("TargetFace", (int)_TargetFace);
            node.AddAttribute("Visible", _visible);
        }
        /// <summary>
        /// Name is not read here; subclasses read it so each can choose its own default. A missing
        /// Visible attribute loads as false, so the piece is hidden, and a missing Anchor or
        /// TargetFace loads as enum value 0.
        /// </summary>
        public virtual void ParseXMLNode(XmlElement node)
        {
            _anchor = (Controls.Misc_IU.TargetAnchorCorners)node.GetAttributeInt("Anchor", 0);
            _TargetFace = (CalTargetFaces)node.GetAttributeInt("TargetFace", 0);
            _visible = node.GetAttributeBool("Visible", false);
        }
        /// <summary>
        /// The base returns null, so a caller cloning an arbitrary piece must handle a null result
        /// unless the subclass overrides this.
        /// </summary>
        public virtual StandardTarget Clone()
        {
            return null;
        }
        /// <summary>
        /// Copies name, anchor and face only; Visible and the highlight flag keep the target's
        /// current values.
        /// </summary>
        public virtual void Copy(StandardTarget Source)
        {
            _name = Source._name;
            _anchor = Source._anchor;
            _TargetFace = Source._TargetFace;
        }
        /// <summary>
        /// Turns common fractions into text for dimension labels, e.g. 0.5 gives "1/2"; any other
        /// value, such as 0.3, falls back to its plain number text.
        /// </summary>
        protected string FactorString(float Factor)
        {
            if (Factor == 0.5f) return "1/2";
            else if (Factor == 0.25f) return "1/4";
            else if (Factor == 0.75f) return "3/4";
            else return Factor.ToString();
        }
    };

    /// <summary>
    /// A rectangular notch cut into the block, sized by Width, Depth and Length and placed by X
    /// along the anchored edge and Y from the target face.
    /// </summary>
    class StandardTargetNotch: StandardTarget
    {
        /// <summary>
        /// Each measure is stored as an absolute value, a factor and a mode; only the value
        /// selected by the mode is used, so the other stays as stored.
        /// </summary>
        private float _Xabs = 10f;
        public float Xabs { get { return _Xabs; } set { _Xabs = value; } }
        private float _Xfactor = 0.5f;
        public float Xfactor { get { return _Xfactor; } set { _Xfactor = value; } }
        private FactorModes _Xmode = FactorModes.Absolute;
        public FactorModes XMode { get { return _Xmode; } set { _Xmode = value; } }
        private float _Zabs = 10f;
        public float Zabs { get { return _Zabs; } set { _Zabs = value; } }
        private float _Zfactor = 0.5f;
        public float Zfactor { get { return _Zfactor; } set { _Zfactor = value; } }
        /// <summary>
        /// The offset from the target face is held in the Z fields but exposed through YMode and Y.
        /// </summary>
        private FactorModes _Zmode = FactorModes.D;
        public FactorModes YMode { get { return _Zmode; } set { _Zmode = value; } }
        private float _LengthAbs = 10f;
        public float LengthAbs { get { return _LengthAbs; } set { _LengthAbs = value; } }
        private float _LengthFactor = 0.5f;
        public float LengthFactor { get { return _LengthFactor; } set { _LengthFactor = value; } }
        /// <summary>
        /// With XMode T, Xfactor 0.5 and a block Thickness of 40, X is 20; any mode other than T or
        /// D uses Xabs.
        /// </summary>
        public float X { get { if (_Xmode == FactorModes.T) return _Xfactor * Controller.Document.CalBlock.Thickness;
            else if (_Xmode == FactorModes.D) return _Xfactor * Controller.Document.CalBlock.D;
            else return _Xabs; } }
        /// <summary>
        /// A Middle face ignores the Z settings and returns half the block's Length; e.g. a Length
        /// of 60 gives 30.
        /// </summary>
        public float Y { get
            {
                if (TargetFace == CalTargetFaces.Middle)
                    return Controller.Document.CalBlock.Length / 2f;
                else if (_Zmode == FactorModes.T) return _Zfactor * Controller.Document.CalBlock.Thickness;
                else if (_Zmode == FactorModes.D) return _Zfactor * Controller.Document.CalBlock.D;
                else return _Zabs;
            } }
        private FactorModes _LengthMode = FactorModes.T;
        public FactorModes LengthMode { get { return _LengthMode; } set { _LengthMode = value; } }

        private float _DepthAbs = 5f;
        /// <summary>
        /// Same mode rule as X; with the default Absolute mode the depth is DepthAbs, 5.
        /// </summary>
        public float Depth
        {
            get
            {
                if (_DepthMode == FactorModes.T) return _DepthFactor * Controller.Document.CalBlock.Thickness;
                else if (_DepthMode == FactorModes.D) return _DepthFactor * Controller.Document.CalBlock.D;
                else return _DepthAbs;
            }
        }
        private float _DepthFactor = 0.5f;
        public float DepthAbs { get { return _DepthAbs; } set { _DepthAbs = value; } }
        public float DepthFactor { get { return _DepthFactor; } set { _DepthFactor = value; } }
        private FactorModes _DepthMode = FactorModes.Absolute;
        public FactorModes DepthMode { get { return _DepthMode; } set { _DepthMode = value; } }

        /// <summary>
        /// The computed length is capped at the block's Length: with LengthMode T, factor 0.5 and
        /// Thickness 30 it is 15, but a block Length of 12 caps it to 12.
        /// </summary>
        public float Length
        {
            get
            {
                float l = _LengthAbs;
                if (_LengthMode == FactorModes.T) l = _LengthFactor * Controller.Document.CalBlock.Thickness;
                else if (_LengthMode == FactorModes.D) l = _LengthFactor * Controller.Document.CalBlock.D;
                if (l > Controller.Document.CalBlock.Length) l = Controller.Document.CalBlock.Length;
                return l;
            }
        }

        /// <summary>
        /// Width has no factor mode and is always used as stored.
        /// </summary>
        private float _Width = 2f;
        public float Width { get { return _Width; } set { _Width = value; } }


        /// <summary>
        /// Because the argument is a StandardTargetNotch, this calls the notch overload of Copy,
        /// which copies the base settings as well.
        /// </summary>
        public override StandardTarget Clone()
        {
            StandardTargetNotch other = new StandardTargetNotch();
            other.Copy(this);
            return other;
        }
        /// <summary>
        /// Calls the base first for name, anchor and face, then copies every notch field, so the
        /// clone reproduces the stored settings rather than the computed sizes.
        /// </summary>
        public virtual void Copy(StandardTargetNotch Source)
        {
            base.Copy(Source);
            _Xabs = Source._Xabs;
            _Xfactor = Source._Xfactor;
            _Xmode = Source._Xmode;
            _Zabs = Source._Zabs;
            _Zfactor = Source._Zfactor;
            _Zmode = Source._Zmode;
            _LengthAbs = Source._LengthAbs;
            _LengthFactor = Source._LengthFactor;
            _LengthMode = Source._LengthMode;
            _DepthAbs = Source._DepthAbs;
            _DepthFactor = Source._DepthFactor;
            _DepthMode = Source._DepthMode;
            _Width = Source._Width;
        }
        /// <summary>
        /// The element name differs from the base one, so a reader can tell a notch apart from
        /// other pieces.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("StandardTargetNotch");
            PopulateXMLNode(node);
            return node;
        }
        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);
            node.AddAttribute("XAbs", _Xabs);
            node.AddAttribute("XFactor", _Xfactor);
            node.AddAttribute("XMode", (int)_Xmode);
            node.AddAttribute("ZAbs", _Zabs);
            node.AddAttribute("ZFactor", _Zfactor);
            node.AddAttribute("ZMode", (int)_Zmode);
            node.AddAttribute("LengthAbs", _LengthAbs);
            node.AddAttribute("LengthFactor", _LengthFactor);
            node.AddAttribute("LengthMode", (int)_LengthMode);
            node.AddAttribute("DepthAbs", _DepthAbs);
            node.AddAttribute("DepthFactor", _DepthFactor);
            node.AddAttribute("DepthMode", (int)_DepthMode);
            node.AddAttribute("Width", _Width);
        }
        /// <summary>
        /// Missing attributes load as 0, not as the field defaults, so a bare element gives a
        /// zero-size notch named "Notch".
        /// </summary>
        public override void ParseXMLNode(XmlElement node)
        {
            base.ParseXMLNode(node);
            _name = node.GetAttributeString("Name", "Notch");
            _Xabs = node.GetAttributeFloat("XAbs", 0f);
            _Xfactor = node.GetAttributeFloat("XFactor", 0f);
            _Xmode = (FactorModes)node.GetAttributeInt("XMode", 0);
            _Zabs = node.GetAttributeFloat("ZAbs", 0f);
            _Zfactor = node.GetAttributeFloat("ZFactor", 0f);
            _Zmode = (FactorModes)node.GetAttributeInt("ZMode", 0);
            _LengthAbs = node.GetAttributeFloat("LengthAbs", 0f);
            _LengthFactor = node.GetAttributeFloat("LengthFactor", 0f);
            _LengthMode = (FactorModes)node.GetAttributeInt("LengthMode", 0);
            _DepthAbs = node.GetAttributeFloat("DepthAbs", 0f);
            _DepthFactor = node.GetAttributeFloat("DepthFactor", 0f);
            _DepthMode = (FactorModes)node.GetAttributeInt("DepthMode", 0);
            _Width = node.GetAttributeFloat("Width", 0f);
        }

        /// <summary>
        /// Dimensions are added before the shape, and the shape is skipped when the clamped
        /// circular outline returns null.
        /// </summary>
        private void RenderSideViewCirc(esgLayer Layer, CalBlockPieceCirc circ)
        {
            if (Controller.Document.CalBlock.ShowDimensions || _hilight)
            {
                var leftRight = circ.BuildLeftRightDimension(_anchor, X, Depth);
                var baseLeftRight = circ.BuildBaseLeftRightDimension(_anchor, X);
                // With ShowDimFactors on, the base offset label shows the factor instead of the
                // value, e.g. Xfactor 0.5 in mode T gives "1/2T".
                if (Controller.Document.CalBlock.ShowDimFactors && XMode != FactorModes.Absolute)
                    baseLeftRight.Text = string.Format("{0}{1}\n", FactorString(Xfactor), XMode);
                Layer.Add(leftRight, baseLeftRight);
                Layer.Add(circ.BuildXDimension(_anchor, X, Width, Depth, false));
                Layer.Add(circ.BuildYDimensionRect(_anchor, X, Width, Depth, false));
            }
            var block = TargetGeometryCirc();
            if(block != null)
            {
                block.Hilighted = _hilight;
                Layer.Add(block);
            }
        }

        /// <summary>
        /// Hidden pieces draw nothing. A circumferential block uses its own geometry; any other
        /// shape draws in the block's rectangular side region.
        /// </summary>
        public override void RenderSideView(esgLayer Layer)
        {
            if (!_visible) return;
            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Circumferential)
            {
                RenderSideViewCirc(Layer, Controller.Document.CalBlock.GetCalBlockCirc());
            }
            else
            {
                esgRegion rectBlock = Controller.Document.CalBlock.BlockSideRegion;
                var block = TargetGeometryRect(rectBlock);
                block.Hilighted = _hilight;
                if (Controller.Document.CalBlock.ShowDimensions || _hilight)
                {
                    esgDimension d = null;
                    // For each anchor, d measures from the notch's centre to the anchored block
                    // edge along the notch's open side, and two more dimensions mark its depth and
                    // width. BarHeight signs flip between left and right anchors so the bars point
                    // away from the notch.
                    if (_anchor == Controls.Misc_IU.TargetAnchorCorners.BL)
                    {
                        d = new esgDimension(block.Center.X, block.Top, rectBlock.Left, block.Top)
                        { BarHeight = -1 };
                        Layer.Add(new esgDimension(block.TopRight, block.BottomRight) { BarHeight = 2 });
                        Layer.Add(new esgDimension(block.BottomRight, block.BottomLeft) { BarHeight = 2 });
                    }
                    else if (_anchor == Controls.Misc_IU.TargetAnchorCorners.BR)
                    {
                        d = new esgDimension(block.Center.X, block.Top, rectBlock.Right, block.Top)
                        { BarHeight = 1 };
                        Layer.Add(new esgDimension(block.TopLeft, block.BottomLeft) { BarHeight = -2 });
                        Layer.Add(new esgDimension(block.BottomLeft, block.BottomRight) { BarHeight = -2 });
                    }
                    else if (_anchor == Controls.Misc_IU.TargetAnchorCorners.TL)
                    {
                        d = new esgDimension(block.Center.X, block.Bottom, rectBlock.Left, block.Bottom)
                        { BarHeight = 1 };
                        Layer.Add(new esgDimension(block.BottomRight, block.TopRight) { BarHeight = -2 });
                        Layer.Add(new esgDimension(block.TopRight, block.TopLeft) { BarHeight = -2 });
                    }
                    else if (_anchor == Controls.Misc_IU.TargetAnchorCorners.TR)
                    {
                        d = new esgDimension(block.Center.X, block.Bottom, rectBlock.Right, block.Bottom)
                        { BarHeight = -1 };
                        Layer.Add(new esgDimension(block.BottomLeft, block.TopLeft) { BarHeight = 2 });
                        Layer.Add(new esgDimension(block.TopLeft, block.TopRight) { BarHeight = 2 });
                    }
                    // Anchor values other than the four corners would already have thrown in
                    // TargetGeometryRect, so d is set whenever this point is reached.
                    if (d != null)
                    {
                        if (Controller.Document.CalBlock.ShowDimFactors && XMode != FactorModes.Absolute)
                        {
                            d.Text = string.Format("{0}{1}\n", FactorString(Xfactor), XMode);
                        }
                        Layer.Add(d);
                    }
                }
                // The shape is added after its dimensions.
                Layer.Add(block);
            }
        }
        /// <summary>
        /// Draws only the outline: no highlight and no dimensions. Its left-right position comes
        /// from the circular block's point at the angle X maps to for this anchor.
        /// </summary>
        public void RenderTopViewCirc(esgLayer Layer, CalBlockPieceCirc circ, esgRegion rectBlockTopView)
        {
            double posZ = circ.CalcAngle(_anchor, X);
            float wid2 = Width / 2;

            var testpt = circ.CalcPointFromAngle(_anchor, posZ, 0);
            double xcent = testpt.X;

            // The notch spans Length centred on the same Y centre the rectangular view uses.
            double yBot = GetYCenter(rectBlockTopView) - Length / 2;
            double yTop = GetYCenter(rectBlockTopView) + Length / 2;

            var rct3d = new esgRectangle(xcent - wid2, yBot, xcent + wid2, yTop);
            // Bottom-anchored notches are drawn dashed and top-anchored ones solid.
            if (_anchor == Controls.Misc_IU.TargetAnchorCorners.BL || _anchor == Controls.Misc_IU.TargetAnchorCorners.BR)
                rct3d.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            Layer.Add(rct3d);
        }
        /// <summary>
        /// The rectangular top view places a Width by Length rectangle at the centre from
        /// GetXCenter and GetYCenter; Hilighted is set after Add, which still reaches the added
        /// shape since the layer holds the same object.
        /// </summary>
        public override void RenderTopView(esgLayer Layer)
        {
            if (!_visible) return;
            esgRegion rectBlock = Controller.Document.CalBlock.BlockTopRegion;
            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Circumferential)
            {
                RenderTopViewCirc(Layer, Controller.Document.CalBlock.GetCalBlockCirc(), rectBlock);
            }
            else {
                esgPoint ctr = new esgPoint(GetXCenter(rectBlock), GetYCenter(rectBlock));
                var block = new esgRectangle(ctr, Width, Length);
                Layer.Add(block);
                block.Hilighted = _hilight;
                if (Controller.Document.CalBlock.ShowDimensions || _hilight)
                {
                    // Length is dimensioned on the notch's right side, offset by 5, with its
                    // factor label when a factor mode is active.
                    esgDimension d = new esgDimension(block.TopRight, block.BottomRight, 5)
                    {  TextPosition = esgDimension.TextPositions.CenterRight };
                    if (Controller.Document.CalBlock.ShowDimFactors && LengthMode != FactorModes.Absolute)
                    {
                        d.Text = string.Format("{0}{1}\n", FactorString(LengthFactor), LengthMode);
                    }
                    Layer.Add(d);
                    // The face offset is dimensioned from the notch end nearest the face to that
                    // block edge; a Middle face gets no offset dimension.
                    if (_TargetFace == CalTargetFaces.Front)
                    {
                        var pt = block.BottomCenter;
                        d = new esgDimension(pt.X, pt.Y, pt.X, rectBlock.Bottom);
                        if (Controller.Document.CalBlock.ShowDimFactors && YMode != FactorModes.Absolute)
                        {
                            d.Text = string.Format("{0}{1}\n", FactorString(Zfactor), YMode);
                        }
                        d.BarHeight = 0;
                        Layer.Add(d);
                    }
                    else if (_TargetFace == CalTargetFaces.Back)
                    {
                        var pt = block.TopCenter;
                        d = new esgDimension(pt.X, pt.Y, pt.X, rectBlock.Top)
                        { BarHeight = 0 };
                        if (Controller.Document.CalBlock.ShowDimFactors && YMode != FactorModes.Absolute)
                        {
                            d.Text = string.Format("{0}{1}\n", FactorString(Zfactor), YMode);
                        }
                        Layer.Add(d);
                    }
                }
            }
        }
        /// <summary>
        /// Block is used only for a Regular block; other shapes build their outline from the
        /// circular block piece instead.
        /// </summary>
        public override void AppendReflectiveGeometry(esgLayer Layer, esgRegion Block)
        {
            Layer.Add(TargetGeometry(Block));
        }

        //Common methods
        private double GetXCenter(esgRegion rectBlock)
        {
            // Left anchors measure X in from the region's Left, right anchors in from its Right;
            // e.g. Right 100 and X 20 give 80. Any other anchor value throws.
            if (_anchor == Controls.Misc_IU.TargetAnchorCorners.BL || _anchor == Controls.Misc_IU.TargetAnchorCorners.TL)
                return rectBlock.Left + X;
            else if (_anchor == Controls.Misc_IU.TargetAnchorCorners.TR || _anchor == Controls.Misc_IU.TargetAnchorCorners.BR)
                return rectBlock.Right - X;
            else throw new NotImplementedException();
        }
        /// <summary>
        /// Front adds Y plus half the length from the Bottom: Bottom 0, Y 10, Length 20 gives 20.
        /// Back mirrors this from the Top. Middle uses Top minus Y, where Y is half the block's
        /// Length: Top 100 and block Length 60 give 70.
        /// </summary>
        private double GetYCenter(esgRegion rectBlock)
        {
            if (_TargetFace == CalTargetFaces.Front)
                return rectBlock.Bottom + Y + Length/2;
            else if (_TargetFace == CalTargetFaces.Back)
                return rectBlock.Top - Y - Length/2;
            else
                return rectBlock.Top - Y;
        }
        /// <summary>
        /// Regular blocks get a rectangle; every other shape gets the clamped circular outline,
        /// which can be null.
        /// </summary>
        private esgGraphic TargetGeometry(esgRegion rectBlock)
        {
            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Regular)
                return TargetGeometryRect(rectBlock);
            else return TargetGeometryCirc();
        }
        /// <summary>
        /// The side profile is Width wide and Depth deep, rising from the region's Bottom for
        /// bottom anchors or dropping from its Top for top anchors.
        /// </summary>
        private esgRectangle TargetGeometryRect(esgRegion rectBlock)
        {
            double xcenter = GetXCenter(rectBlock);
            esgRectangle block = null;
            if (_anchor == Controls.Misc_IU.TargetAnchorCorners.BL || _anchor == Controls.Misc_IU.TargetAnchorCorners.BR)
            {
                block = new esgRectangle(xcenter - Width / 2, rectBlock.Bottom, xcenter + Width / 2, rectBlock.Bottom + Depth);
            }
            else if (_anchor == Controls.Misc_IU.TargetAnchorCorners.TL || _anchor == Controls.Misc_IU.TargetAnchorCorners.TR)
            {
                block = new esgRectangle(xcenter - Width / 2, rectBlock.Top, xcenter + Width / 2, rectBlock.Top - Depth);
            }
            else throw new NotImplementedException();

            // The Y centre is always taken from the top-view region, so the extruded shape sits
            // where the top view draws the notch, extruded by Length about that centre and marked
            // reflective.
            double ycenter = GetYCenter(Controller.Document.CalBlock.BlockTopRegion);
            block.ExtrudeDepth = Length;
            block.ExtrudeZ = ycenter;
            block.ExtrudeFrom = ExtrudeFromModes.CenterOfTextOrPoint;
            block.Reflective = true;
            return block;
        }
        /// <summary>
        /// Uses the same extrusion settings as the rectangular case, but only when the clamped
        /// polygon exists; a null result passes straight to the caller.
        /// </summary>
        private esgGraphic TargetGeometryCirc()
        {
            CalBlockPieceCirc circ = Controller.Document.CalBlock.GetCalBlockCirc();

            var block = circ.ClampedSideViewRectTarget(_anchor, X, Width, Depth, true).Polygon_ccw;
            if (block != null)
            {
                double ycenter = GetYCenter(Controller.Document.CalBlock.BlockTopRegion);
                block.ExtrudeDepth = Length;
                block.ExtrudeZ = ycenter;
                block.ExtrudeFrom = ExtrudeFromModes.CenterOfTextOrPoint;
                block.Reflective = true;
                block.Hilighted = _hilight;
            }
            return block;
        }
    }
}
