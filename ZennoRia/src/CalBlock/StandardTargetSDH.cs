/*
 * Models a cylindrical side drilled hole in a calibration block, and draws it in the side and top
 * views and as reflective geometry. The hole's X, Y and depth each come from a factor times the
 * block's Thickness or D, or from a fixed value, picked by a per-axis mode and read from the block
 * each time they are used. The shared helpers work out the hole centre from the anchor corner and
 * the hole's start and end from the target face; the render and geometry methods all build on
 * them. Rectangular blocks use the block region, and circumferential blocks use the block's circ
 * piece.
 */
using MiraRa;
using ZennoRia.Controls;
using System.Xml;
using System.Drawing.Drawing2D;
using SYTAREX.Services;
using TargetAnchorCorners = ZennoRia.Controls.Misc_IU.TargetAnchorCorners;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Adds side-drilled-hole sizing, XML persistence and drawing to the base target, whose anchor,
    /// face, visibility and highlight state it reads.
    /// </summary>
    class StandardTargetSDH : StandardTarget
    {
        /// <summary>
        /// Each axis keeps both an absolute value and a factor, so that switching the mode keeps
        /// the other setting for later.
        /// </summary>
        private float _Xabs = 10f;
        private float _Xfactor = 0.5f;
        private FactorModes _Xmode = FactorModes.T;
        private float _Yabs = 10f;
        private float _Yfactor = 0.5f;
        private FactorModes _Ymode = FactorModes.T;
        private float _DepthAbs = 20f;
        private float _DepthFactor = 0.5f;
        private FactorModes _Depthmode = FactorModes.T;
        /// <summary>
        /// Holds the full width of the hole; the circles drawn from it use half of this as their
        /// radius.
        /// </summary>
        private float _diameter = 2f;

        public float Xabs
        {
            get { return _Xabs; }
            set { _Xabs = value; }
        }

        public float Yabs
        {
            get { return _Yabs; }
            set { _Yabs = value; }
        }

        public float DepthAbs
        {
            get { return _DepthAbs; }
            set { _DepthAbs = value; }
        }

        public float Diameter
        {
            get { return _diameter; }
            set { _diameter = value; }
        }

        public FactorModes XMode
        {
            get { return _Xmode; }
            set { _Xmode = value; }
        }

        public FactorModes YMode
        {
            get { return _Ymode; }
            set { _Ymode = value; }
        }

        public FactorModes DepthMode
        {
            get { return _Depthmode; }
            set { _Depthmode = value; }
        }

        /// <summary>
        /// Resolved on every read, so a change to the block's Thickness or D moves the hole without
        /// any extra update. For example, mode T, factor 0.5 and a Thickness of 40 give 20. Any
        /// mode other than T or D returns the absolute value.
        /// </summary>
        public float X
        {
            get
            {
                if (_Xmode == FactorModes.T)
                    return _Xfactor * Controller.Document.CalBlock.Thickness;
                else if (_Xmode == FactorModes.D)
                    return _Xfactor * Controller.Document.CalBlock.D;
                else
                    return _Xabs;
            }
        }

        public float Y
        {
            get
            {
                if (_Ymode == FactorModes.T)
                    return _Yfactor * Controller.Document.CalBlock.Thickness;
                else if (_Ymode == FactorModes.D)
                    return _Yfactor * Controller.Document.CalBlock.D;
                else
                    return _Yabs;
            }
        }

        /// <summary>
        /// Resolved like X; the top view and the extrusion use this value as the drilled length
        /// from the target face.
        /// </summary>
        public float Depth
        {
            get
            {
                if (_Depthmode == FactorModes.T)
                    return _DepthFactor * Controller.Document.CalBlock.Thickness;
                else if (_Depthmode == FactorModes.D)
                    return _DepthFactor * Controller.Document.CalBlock.D;
                else
                    return _DepthAbs;
            }
        }

        public float Xfactor
        {
            get { return _Xfactor; }
            set { _Xfactor = value; }
        }

        public float Yfactor
        {
            get { return _Yfactor; }
            set { _Yfactor = value; }
        }

        public float DepthFactor
        {
            get { return _DepthFactor; }
            set { _DepthFactor = value; }
        }

        /// <summary>
        /// Builds a blank instance and then overwrites all of its state through Copy, so the clone
        /// does not depend on the constructor's defaults.
        /// </summary>
        public override StandardTarget Clone()
        {
            StandardTargetSDH newTarget = new StandardTargetSDH();
            newTarget.Copy(this);
            return newTarget;
        }

        /// <summary>
        /// The base copy runs first, and then the hole-specific fields are copied as they are
        /// stored rather than as resolved values, so the clone still follows the block's
        /// dimensions.
        /// </summary>
        public virtual void Copy(StandardTargetSDH Source)
        {
            base.Copy(Source);
            _Xabs = Source._Xabs;
            _Xfactor = Source._Xfactor;
            _Xmode = Source._Xmode;
            _Yabs = Source._Yabs;
            _Yfactor = Source._Yfactor;
            _Ymode = Source._Ymode;
            _DepthAbs = Source._DepthAbs;
            _DepthFactor = Source._DepthFactor;
            _Depthmode = Source._Depthmode;
            _diameter = Source._diameter;
        }

        /// <summary>
        /// The element name marks the node as this target type; the base attributes and the hole
        /// attributes go through PopulateXMLNode.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("StandardTargetSDH");
            PopulateXMLNode(node);
            return node;
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);

            // Both the absolute values and the factors are written no matter what the mode is, so
            // every setting survives a save and reload.
            node.AddAttribute("XAbs", _Xabs);
            node.AddAttribute("YAbs", _Yabs);
            node.AddAttribute("DepthAbs", _DepthAbs);
            node.AddAttribute("XFactor", _Xfactor);
            node.AddAttribute("YFactor", _Yfactor);
            node.AddAttribute("DepthFactor", _DepthFactor);
            // The diameter is stored under this attribute name, and ParseXMLNode reads it back
            // from the same name, so a round trip keeps the value.
            node.AddAttribute("Radius", _diameter);
            // Modes are saved as their integer values, and ParseXMLNode casts them back.
            node.AddAttribute("XMode", (int)_Xmode);
            node.AddAttribute("YMode", (int)_Ymode);
            node.AddAttribute("DepthMode", (int)_Depthmode);
        }

        public override void ParseXMLNode(XmlElement node)
        {
            base.ParseXMLNode(node);
            // A node with no Name attribute gets this default label in place of what the base
            // parse set.
            _name = node.GetAttributeString("Name", "Side Drilled Hole");
            // A missing attribute reads as 0 here and not as the field defaults, so an older node
            // can load with a zero size or offset.
            _Xabs = node.GetAttributeFloat("XAbs", 0);
            _Yabs = node.GetAttributeFloat("YAbs", 0);
            _DepthAbs = node.GetAttributeFloat("DepthAbs", 0);
            _Xfactor = node.GetAttributeFloat("XFactor", 0);
            _Yfactor = node.GetAttributeFloat("YFactor", 0);
            _DepthFactor = node.GetAttributeFloat("DepthFactor", 0);
            // The integer is cast straight to the enum, so any value is taken without a range
            // check.
            _Xmode = (FactorModes)node.GetAttributeInt("XMode", 0);
            _Ymode = (FactorModes)node.GetAttributeInt("YMode", 0);
            _Depthmode = (FactorModes)node.GetAttributeInt("DepthMode", 0);
            _diameter = node.GetAttributeFloat("Radius", 0);
        }

        /// <summary>
        /// Draws a hole placed on a circumferential block through the circ piece's angle and point
        /// helpers, and adds arc and linear dimension graphics beside the hole.
        /// </summary>
        public void RenderSideViewCirc(esgLayer Layer, CalBlockPieceCirc circ)
        {
            esgGraphic target;

            // Dimensions appear when the block shows all dimensions, or just for this target while
            // it is highlighted.
            if (Controller.Document.CalBlock.ShowDimensions || _hilight)
            {
                esgArcDimension dim = circ.BuildLeftRightDimension(_anchor, X, Y);
                esgArcDimension dim2 = circ.BuildBaseLeftRightDimension(_anchor, X);
                
                // Only the base dimension gets the factor label; its text is the factor string
                // followed by the mode's enum name.
                if (Controller.Document.CalBlock.ShowDimFactors && XMode != FactorModes.Absolute)
                    dim2.Text = string.Format("{0}{1}\n", FactorString(Xfactor), XMode);

                Layer.Add(dim, dim2);
                Layer.Add(circ.BuildXDimension(_anchor, X, Diameter, Y, false));
                Layer.Add(circ.BuildYDimensionCirc(_anchor, X, Diameter, Y, Diameter / 2));
            }

            // The geometry is rebuilt here from the current X, Y and Depth, so it matches the
            // dimensions added above.
            target = TargetGeometryCirc();
            if (target != null)
            {
                target.Hilighted = _hilight;
                Layer.Add(target);
            }

            // place a 10x10 rectangle at the origin of the block, this ensures that the sideview 
            // will show an entire drawing with a standard target (a normal rectangular review is done)
            Layer.Add(new esgRectangle2(0, 0, 10, 10, 20));
        }

        /// <summary>
        /// Nothing is drawn when the target is hidden. Circumferential blocks are handed to
        /// RenderSideViewCirc, and every other shape is placed in the block's side region.
        /// </summary>
        public override void RenderSideView(esgLayer Layer)
        {
            if (!_visible)
                return;
            
            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Circumferential)
            {
                RenderSideViewCirc(Layer, Controller.Document.CalBlock.GetCalBlockCirc());
            }
            else
            {
                // The circle is named and highlighted before the dimensions are built, because the
                // dimensions measure from its centre and edges.
                esgRegion rectBlock = Controller.Document.CalBlock.BlockSideRegion;
                esgCircle target = TargetGeometryRect(rectBlock);
                target.Name = "_SDH";
                target.Hilighted = _hilight;

                if (Controller.Document.CalBlock.ShowDimensions || _hilight)
                {
                    esgDimension dim1 = null, dim2 = null, dim3 = null;

                    // For each anchor, dim1 runs across from the hole centre to the nearest
                    // vertical edge, dim2 runs from the centre to the nearest horizontal edge, and
                    // dim3 spans the hole's diameter. With an anchor that matches no branch, all
                    // three stay null and only the circle is added.
                    if (_anchor == TargetAnchorCorners.BL)
                    {
                        dim1 = new esgDimension(target.X, target.Y, rectBlock.Left, target.Y, 0.8f, "");
                        dim2 = new esgDimension(target.X, target.Y, target.X, rectBlock.Bottom, 0.8f, "");
                        dim3 = new esgDimension(target.X, target.Top, target.X, target.Bottom, 0.8f, "");
                    }
                    else if (_anchor == TargetAnchorCorners.BR)
                    {
                        dim1 = new esgDimension(target.X, target.Y, rectBlock.Right, target.Y, 0.8f, "");
                        dim2 = new esgDimension(target.X, target.Y, target.X, rectBlock.Bottom, 0.8f, "");
                        dim3 = new esgDimension(target.X, target.Bottom, target.X, target.Top, 0.8f, "");
                    }
                    else if (_anchor == TargetAnchorCorners.TL)
                    {
                        dim1 = new esgDimension(target.X, target.Y, rectBlock.Left, target.Y, 0.8f, "");
                        dim2 = new esgDimension(target.X, target.Y, target.X, rectBlock.Top, 0.8f, "");
                        dim3 = new esgDimension(target.X, target.Top, target.X, target.Bottom, 0.8f, "");
                    }
                    if (_anchor == TargetAnchorCorners.TR)
                    {
                        dim1 = new esgDimension(target.X, target.Y, rectBlock.Right, target.Y, 0.8f, "");
                        dim2 = new esgDimension(target.X, target.Y, target.X, rectBlock.Top, 0.8f, "");
                        dim3 = new esgDimension(target.X, target.Bottom, target.X, target.Top, 0.8f, "");
                    }
                    // Every branch sets all three dimensions together, so checking dim1 is enough
                    // before dim2 and dim3 are used.
                    if (dim1 != null)
                    {
                        // The offset dimensions get a zero bar height and no start handle, so they
                        // start right at the hole centre.
                        dim1.BarHeight = 0.0;
                        dim1.ShowStartHandle = false;
                        dim2.BarHeight = 0;
                        dim2.ShowStartHandle = false;

                        // The factor labels are shown only for axes that are not in absolute mode;
                        // the diameter dimension never gets one.
                        if (Controller.Document.CalBlock.ShowDimFactors)
                        {
                            if (XMode != FactorModes.Absolute)
                                dim1.Text = string.Format("{0}{1}\n", FactorString(Xfactor), XMode);
                            if (YMode != FactorModes.Absolute)
                                dim2.Text = string.Format("{0}{1}\n", FactorString(Yfactor), YMode);
                        }

                        // The diameter dimension is offset by a bar and has its text before the
                        // line, which keeps it apart from the two offset dimensions.
                        dim3.BarHeight = 5;
                        dim3.TextPosition = esgDimension.TextPositions.Before;

                        Layer.Add(dim1, dim2, dim3);
                    }
                }
                // The circle is added after its dimensions.
                Layer.Add(target);
            }
        }

        /// <summary>
        /// On a circumferential block, the top view shows the bore as a dashed rectangle one
        /// diameter wide. It is centred on the X of the point found from the anchor angle and Y,
        /// and it spans from the entry surface to the hole's depth.
        /// </summary>
        public void RenderTopViewCirc(esgLayer Layer, CalBlockPieceCirc circ, esgRegion rectBlockTopView)
        {
            double angle = circ.CalcAngle(_anchor, X);
            float radius = Diameter / 2;

            double pnt = circ.CalcPointFromAngle(_anchor, angle, Y).X;
            double y1 = GetStartYValue(rectBlockTopView);
            double y2 = GetYValue(rectBlockTopView);

            esgRectangle line = new esgRectangle(pnt - radius, y1, pnt + radius, y2);
            line.LineDashStyle = DashStyle.Dash;
            Layer.Add(line);
        }

        /// <summary>
        /// The rectangular case draws a dashed centreline at the hole's X from the entry face down
        /// to the depth. It adds a rectangle widened by half the diameter on each side, then a
        /// depth dimension and an X offset dimension.
        /// </summary>
        public override void RenderTopView(esgLayer Layer)
        {
            if (!_visible)
                return;

            esgRegion rectBlockTopView = Controller.Document.CalBlock.BlockTopRegion;
            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Circumferential)
            {
                RenderTopViewCirc(Layer, Controller.Document.CalBlock.GetCalBlockCirc(), rectBlockTopView);
            }
            else
            {
                // Only the X of the side-view centre is used, because the top view shares the side
                // view's horizontal axis.
                esgPoint point = TargetPoint(Controller.Document.CalBlock.BlockSideRegion);
                esgLine line = new esgLine(point.X, GetStartYValue(rectBlockTopView), point.X, GetYValue(rectBlockTopView));
                line.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                Layer.Add(line);

                // The rectangle is built from the line's ends, so it covers the same start and end
                // Y; for example, a line at x=20 with a diameter of 2 gives a rectangle from 19 to
                // 21.
                esgRectangle rect = new esgRectangle(line.Start.X - Diameter / 2,
                    line.Start.Y, line.End.X + Diameter / 2, line.End.Y);
                Layer.Add(rect);
                rect.Hilighted = _hilight;

                if (Controller.Document.CalBlock.ShowDimensions || _hilight)
                {
                    // This dimension runs along the rectangle's right edge and measures the
                    // drilled depth.
                    esgDimension dim = new esgDimension(rect.TopRight, rect.BottomRight, 5, 0.8f, "");
                    if (Controller.Document.CalBlock.ShowDimFactors && DepthMode != FactorModes.Absolute)
                    {
                        dim.Text = string.Format("{0}{1}\n", FactorString(DepthFactor), DepthMode);
                    }
                    Layer.Add(dim);

                    // The X offset is measured from the block corner on the entry face: the bottom
                    // corners for the front face and the top corners otherwise. The left or right
                    // side follows the anchor, and the order of the points is swapped so the
                    // dimension reads from left to right.
                    if (_TargetFace == CalTargetFaces.Front)
                    {
                        if (_anchor == TargetAnchorCorners.BL || _anchor == TargetAnchorCorners.TL)
                        {
                            dim = new esgDimension(line.Start, rectBlockTopView.BottomLeft, 5, 0.8f, "");
                        }
                        else
                        {
                            dim = new esgDimension(rectBlockTopView.BottomRight, line.Start, 5, 0.8f, "");
                        }
                    }
                    else
                    {
                        if (_anchor == TargetAnchorCorners.BL || _anchor == TargetAnchorCorners.TL)
                        {
                            dim = new esgDimension(rectBlockTopView.TopLeft, line.Start, 5, 0.8f, "");
                        }
                        else
                        {
                            dim = new esgDimension(line.Start, rectBlockTopView.TopRight, 5, 0.8f, "");
                        }
                    }
                    if (Controller.Document.CalBlock.ShowDimFactors && XMode != FactorModes.Absolute)
                    {
                        dim.Text = string.Format("{0}{1}\n", FactorString(Xfactor), XMode);
                    }
                    Layer.Add(dim);
                }
            }
        }

        /// <summary>
        /// Picks the rectangular or circumferential form through TargetGeometry, so reflection
        /// matches the block's current shape.
        /// </summary>
        public override void AppendReflectiveGeometry(esgLayer Layer, esgRegion Block)
        {
            Layer.Add(TargetGeometry(Block));
        }

        #region helper methods
        private double GetStartYValue(esgRegion rectBlock)
        {
            // Start at the surface of the emitting block
            if (_TargetFace == CalTargetFaces.Front)
                return rectBlock.Bottom;
            else
                return rectBlock.Top;
        }

        /// <summary>
        /// For example, with Bottom=0, Top=50 and Depth=20, a front-face hole ends at 20 and a
        /// back-face hole ends at 30.
        /// </summary>
        private double GetYValue(esgRegion rectBlock)
        {
            // End at the depth of the emitting block
            if (_TargetFace == CalTargetFaces.Front)
                return rectBlock.Bottom + Depth;
            else
                return rectBlock.Top - Depth;
        }

        /// <summary>
        /// X is measured in from the anchor's left or right edge, and Y in from its bottom or top
        /// edge. For example, a block from 0 to 100 with X=20 and Y=10 gives (20,10) for BL and
        /// (80,10) for BR. An unknown anchor returns the empty point.
        /// </summary>
        private esgPoint TargetPoint(esgRegion rectBlock)
        {
            if (_anchor == TargetAnchorCorners.BL)
            {
                return new esgPoint(rectBlock.Left + X, rectBlock.Bottom + Y);
            }
            else if (_anchor == TargetAnchorCorners.BR)
            {
                return new esgPoint(rectBlock.Right - X, rectBlock.Bottom + Y);
            }
            else if (_anchor == TargetAnchorCorners.TL)
            {
                return new esgPoint(rectBlock.Left + X, rectBlock.Top - Y);
            }
            else if (_anchor == TargetAnchorCorners.TR)
            {
                return new esgPoint(rectBlock.Right - X, rectBlock.Top - Y);
            }
            else
                return esgPoint.EmptyPoint;
        }
        #endregion

        /// <summary>
        /// Only the Regular shape uses the rectangular region; any other shape falls back to the
        /// circumferential geometry.
        /// </summary>
        private esgGraphic TargetGeometry(esgRegion rectBlock)
        {
            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Regular)
                return TargetGeometryRect(rectBlock);
            else
                return TargetGeometryCirc();
        }

        /// <summary>
        /// The hole is a reflective circle extruded along the block's length for Depth units, and
        /// ExtrudeZ sets where that extrusion starts.
        /// </summary>
        private esgCircle TargetGeometryRect(esgRegion rectBlock)
        {
            esgCircle target = new esgCircle(TargetPoint(rectBlock), _diameter / 2);

            // Target always faces down
            if (_TargetFace == CalTargetFaces.Front)
            {
                target.ExtrudeZ = 0;
            }
            else
            {
                // A back-face hole is pushed to the far end; for example, a Length of 100 and a
                // Depth of 20 start the extrusion at 80, so it ends at 100.
                target.ExtrudeZ = Controller.Document.CalBlock.Length - Depth;
            }
            
            target.ExtrudeDepth = Depth;
            target.Reflective = true;
            return target;
        }

        /// <summary>
        /// Places the circle with the same angle and point calls as the circumferential render
        /// methods, then extrudes it like the rectangular case and also copies the highlight state.
        /// </summary>
        private esgGraphic TargetGeometryCirc()
        {
            CalBlockPieceCirc circ = Controller.Document.CalBlock.GetCalBlockCirc();
            double angle = circ.CalcAngle(_anchor, X);
            esgCircle target = new esgCircle(circ.CalcPointFromAngle(_anchor, angle, Y), Diameter / 2);
            if (target != null)
            {
                // Target always faces down
                if (_TargetFace == CalTargetFaces.Front)
                {
                    target.ExtrudeZ = 0;
                }
                else
                {
                    target.ExtrudeZ = Controller.Document.CalBlock.Length - Depth;
                }

                target.ExtrudeDepth = Depth;
                target.Reflective = true;
                target.Hilighted = _hilight;
            }
            return target;
        }
    }
}
