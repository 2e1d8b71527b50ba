/*
 * Models a cylindrical hole target whose position along the block (X), distance from a block face
 * (Y) and depth each come either from a stored absolute value or from a factor times the block's
 * Thickness or D, read live from Controller.Document.CalBlock. The settings are copied by
 * Clone/Copy and round-tripped through XML attributes. Side view, top view and reflective geometry
 * all branch on the block shape: Circumferential blocks go through CalBlockPieceCirc helpers, and
 * other shapes use the rectangular BlockSideRegion and BlockTopRegion. GetXCenter and GetYCenter
 * turn X and Y into coordinates on those regions. The reflective shapes also supply a 3D cylinder
 * mesh and a ray-traceable cylindrical face.
 */
using System;
using System.Collections.Generic;
using ZennoRia.Controls;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using System.Xml;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using ZennoRia.Controls.Misc_IU;
using SYTAREX.Services;

namespace ZennoRia.CalBlock
{
    internal class StandardTargetVerticalHole : StandardTarget
    {
        /// <summary>
        /// X position settings. _Xabs is used when _Xmode is neither T nor D, and _Xfactor is the
        /// multiplier otherwise.
        /// </summary>
        private float _Xabs = 10f;
        private float _Xfactor = 0.5f;
        private FactorModes _Xmode = FactorModes.Absolute;
        /// <summary>
        /// Face-distance settings that feed the Y property. By default the distance is 0.5 times
        /// the block's D.
        /// </summary>
        private float _Zabs = 10f;
        private float _Zfactor = 0.5f;
        private FactorModes _Zmode = FactorModes.D;
        /// <summary>
        /// Depth settings, resolved by the Depth property in the same way as X.
        /// </summary>
        private float _DepthAbs = 5f;
        private float _DepthFactor = 0.5f;
        private FactorModes _DepthMode = FactorModes.Absolute;
        /// <summary>
        /// Only the radius is stored, and Diameter is derived from it.
        /// </summary>
        private float _Radius = 2f;

        public float Xabs
        {
            get { return _Xabs; }
            set { _Xabs = value; }
        }

        public float Xfactor
        {
            get { return _Xfactor; }
            set { _Xfactor = value; }
        }

        public FactorModes XMode
        {
            get { return _Xmode; }
            set { _Xmode = value; }
        }

        public float Zabs
        {
            get { return _Zabs; }
            set { _Zabs = value; }
        }

        public float Zfactor
        {
            get { return _Zfactor; }
            set { _Zfactor = value; }
        }

        /// <summary>
        /// Exposes _Zmode, which selects how Y is computed and whether factor text appears on the
        /// top-view face dimension.
        /// </summary>
        public FactorModes YMode
        {
            get { return _Zmode; }
            set { _Zmode = value; }
        }

        /// <summary>
        /// Setting a diameter of 6 stores a radius of 3, and reading it back gives 6 again.
        /// </summary>
        public float Diameter
        {
            get => _Radius * 2;
            set => _Radius = value / 2;
        }

        public float Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }

        /// <summary>
        /// Resolved on every read, so changes to block Thickness or D move the hole without
        /// touching its fields. For example, T mode with factor 0.5 and thickness 20 gives 10. Any
        /// mode other than T or D falls back to _Xabs.
        /// </summary>
        public float X
        {
            get
            {
                if (_Xmode == FactorModes.T)
                    return _Xfactor * Controller.Document.CalBlock.Thickness;
                if (_Xmode == FactorModes.D)
                    return _Xfactor * Controller.Document.CalBlock.D;
                return _Xabs;
            }
        }

        /// <summary>
        /// A Middle face overrides the mode and returns half the block Length, ignoring the Z
        /// settings. Otherwise it resolves like X, e.g. D mode, factor 0.5 and D of 30 gives 15.
        /// </summary>
        public float Y
        {
            get
            {
                if (TargetFace == CalTargetFaces.Middle)
                    return Controller.Document.CalBlock.Length/2;
                if (_Zmode == FactorModes.T)
                    return _Zfactor * Controller.Document.CalBlock.Thickness;
                if (_Zmode == FactorModes.D)
                    return _Zfactor * Controller.Document.CalBlock.D;
                return _Zabs;
            }
        }

        /// <summary>
        /// Same resolution as X. Absolute mode with the default _DepthAbs gives a 5-unit deep hole
        /// regardless of block size.
        /// </summary>
        public float Depth
        {
            get
            {
                if (_DepthMode == FactorModes.T)
                    return _DepthFactor * Controller.Document.CalBlock.Thickness;
                if (_DepthMode == FactorModes.D)
                    return _DepthFactor * Controller.Document.CalBlock.D;
                return _DepthAbs;
            }
        }

        public float DepthAbs
        {
            get { return _DepthAbs; }
            set { _DepthAbs = value; }
        }

        public float DepthFactor
        {
            get { return _DepthFactor; }
            set { _DepthFactor = value; }
        }

        public FactorModes DepthMode
        {
            get { return _DepthMode; }
            set { _DepthMode = value; }
        }

        /// <summary>
        /// Creates a fresh instance and fills it through Copy, so base-class state and every hole
        /// field are carried over.
        /// </summary>
        public override StandardTarget Clone()
        {
            var newItem = new StandardTargetVerticalHole();
            newItem.Copy(this);
            return newItem;
        }

        /// <summary>
        /// Base state is copied first and then all ten hole fields, so any new field must be added
        /// here as well as to the XML methods.
        /// </summary>
        public virtual void Copy(StandardTargetVerticalHole Source)
        {
            base.Copy(Source);

            _Xabs = Source._Xabs;
            _Xfactor = Source._Xfactor;
            _Xmode = Source._Xmode;
            _Zabs = Source._Zabs;
            _Zfactor = Source._Zfactor;
            _Zmode = Source._Zmode;
            _DepthAbs = Source._DepthAbs;
            _DepthFactor = Source._DepthFactor;
            _DepthMode = Source._DepthMode;
            _Radius = Source._Radius;
        }



        /// <summary>
        /// The element name identifies this target type in the saved document, and ParseXMLNode
        /// reads the same attribute names back.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            var node = doc.CreateElement("StandardTargetVHole");
            PopulateXMLNode(node);
            return node;
        }

        /// <summary>
        /// Enum modes are written as integers, and ParseXMLNode casts them back, so reordering
        /// FactorModes would change the meaning of saved files.
        /// </summary>
        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);

            node.AddAttribute("XAbs", _Xabs);
            node.AddAttribute("XFactor", _Xfactor);
            node.AddAttribute("XMode", (int)_Xmode);
            node.AddAttribute("ZAbs", _Zabs);
            node.AddAttribute("ZFactor", _Zfactor);
            node.AddAttribute("ZMode", (int)_Zmode);
            node.AddAttribute("DepthAbs", _DepthAbs);
            node.AddAttribute("DepthFactor", _DepthFactor);
            node.AddAttribute("DepthMode", (int)_DepthMode);
            node.AddAttribute("Radius", _Radius);
        }

        /// <summary>
        /// Name is re-read after base parsing, with "Notch" as the fallback. Missing attributes
        /// load as 0 rather than the field initializers, so a node without Radius yields a
        /// zero-radius hole and a missing mode loads as enum value 0.
        /// </summary>
        public override void ParseXMLNode(XmlElement node)
        {
            base.ParseXMLNode(node);
            _name = node.GetAttributeString("Name", "Notch");
            _Xabs = node.GetAttributeFloat("XAbs", 0);
            _Xfactor = node.GetAttributeFloat("XFactor", 0);
            _Xmode = (FactorModes)node.GetAttributeInt("XMode", 0);
            _Zabs = node.GetAttributeFloat("ZAbs", 0);
            _Zfactor = node.GetAttributeFloat("ZFactor", 0);
            _Zmode = (FactorModes)node.GetAttributeInt("ZMode", 0);
            _DepthAbs = node.GetAttributeFloat("DepthAbs", 0);
            _DepthFactor = node.GetAttributeFloat("DepthFactor", 0);
            _DepthMode = (FactorModes)node.GetAttributeInt("DepthMode", 0);
            _Radius = node.GetAttributeFloat("Radius", 0);
        }


        /// <summary>
        /// Dimensions are drawn when the block shows dimensions or this target is highlighted. The
        /// base-relative label is replaced by FactorString(Xfactor) plus the mode name when factor
        /// display is on and X is not Absolute. The geometry is added even when dimensions are off.
        /// </summary>
        private void RenderSideViewCirc(esgLayer Layer, CalBlockPieceCirc circ)
        {
            if (Controller.Document.CalBlock.ShowDimensions || _hilight)
            {
                var dimString = circ.BuildLeftRightDimension(_anchor, X, Depth);
                var dimStringFromBase = circ.BuildBaseLeftRightDimension(_anchor, X);
                if (Controller.Document.CalBlock.ShowDimFactors && XMode != FactorModes.Absolute)
                    dimStringFromBase.Text =
                        $"{FactorString(Xfactor)}{XMode}\n";
                Layer.Add(dimString, dimStringFromBase);


                // x indicator from tip
                Layer.Add(circ.BuildXDimension(_anchor, X, Radius * 2, Depth, false));

                // y indicator from base
                Layer.Add(circ.BuildYDimensionRect(_anchor, X, Radius * 2, Depth, false));


            }

            var geom = TargetGeometryCirc();
            // Geometry comes from the clamped circumferential shape and is only added when one was
            // produced.
            if (geom != null)
            {
                geom.Hilighted = _hilight;
                Layer.Add(geom);
            }
        }

        /// <summary>
        /// Hidden targets draw nothing. Circumferential blocks delegate to RenderSideViewCirc and
        /// return, so the rectangular branch below only runs for other shapes.
        /// </summary>
        public override void RenderSideView(esgLayer Layer)
        {
            if (!_visible) return;
            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Circumferential)
            {
                var circ = Controller.Document.CalBlock.GetCalBlockCirc();
                RenderSideViewCirc(Layer, circ);
                return;
            }

            var rectBlock = Controller.Document.CalBlock.BlockSideRegion;
            // The target rectangle is built before the dimensions because every dimension endpoint
            // is read from it.
            var rectTarget = TargetGeometryRect(rectBlock);
            rectTarget.Hilighted = _hilight;
            if (Controller.Document.CalBlock.ShowDimensions || _hilight)
            {
                esgDimension dimString = null;
                // For each anchor corner there are three dimensions: hole centre to the near block
                // edge along the hole's inner end (X), the depth along one side, and the width
                // across the opening. The BarHeight signs mirror between corners.
                if (_anchor == TargetAnchorCorners.BL)
                {
                    dimString = new esgDimension(
                        rectTarget.Center.X, rectTarget.Top,
                        rectBlock.Left, rectTarget.Top, 0.8f, "")
                    {
                        BarHeight = -1
                    };
                    Layer.Add(new esgDimension(
                        rectTarget.TopRight, rectTarget.BottomRight, 0, 0.8f, "")
                    {
                        BarHeight = 2
                    });
                    Layer.Add(new esgDimension(
                        rectTarget.BottomRight, rectTarget.BottomLeft, 0, 0.8f, "")
                    {
                        BarHeight = 2
                    });
                }
                else if (_anchor == TargetAnchorCorners.BR)
                {
                    dimString = new esgDimension(
                        rectTarget.Center.X, rectTarget.Top,
                        rectBlock.Right, rectTarget.Top, 0.8f, "")
                    {
                        BarHeight = 1
                    };
                    Layer.Add(new esgDimension(
                        rectTarget.TopLeft, rectTarget.BottomLeft, 0, 0.8f, "")
                    {
                        BarHeight = -2
                    });
                    Layer.Add(new esgDimension(
                        rectTarget.BottomLeft, rectTarget.BottomRight, 0, 0.8f, "")
                    {
                        BarHeight = -2
                    });
                }
                else if (_anchor == TargetAnchorCorners.TL)
                {
                    dimString = new esgDimension(
                        rectTarget.Center.X, rectTarget.Bottom,
                        rectBlock.Left, rectTarget.Bottom, 0.8f, "")
                    {
                        BarHeight = 1
                    };
                    Layer.Add(new esgDimension(
                        rectTarget.BottomRight, rectTarget.TopRight, 0, 0.8f, "")
                    {
                        BarHeight = -2
                    });
                    Layer.Add(new esgDimension(
                        rectTarget.TopRight, rectTarget.TopLeft, 0, 0.8f, "")
                    {
                        BarHeight = -2
                    });
                }
                else if (_anchor == TargetAnchorCorners.TR)
                {
                    dimString = new esgDimension(
                        rectTarget.Center.X, rectTarget.Bottom,
                        rectBlock.Right, rectTarget.Bottom, 0.8f, "")
                    {
                        BarHeight = -1
                    };
                    Layer.Add(new esgDimension(
                        rectTarget.BottomLeft, rectTarget.TopLeft, 0, 0.8f, "")
                    {
                        BarHeight = 2
                    });
                    Layer.Add(new esgDimension(
                        rectTarget.TopLeft, rectTarget.TopRight, 0, 0.8f, "")
                    {
                        BarHeight = 2
                    });
                }

                // Stays null only when the anchor matches none of the four corners, in which case
                // no X dimension is drawn.
                if (dimString != null)
                {
                    if (Controller.Document.CalBlock.ShowDimFactors && XMode != FactorModes.Absolute)
                        dimString.Text =
                            $"{FactorString(Xfactor)}{XMode}\n";
                    Layer.Add(dimString);
                }
            }

            // Added last so the target is drawn whether or not dimensions were produced.
            Layer.Add(rectTarget);
        }

        /// <summary>
        /// The hole's X position is turned into an angle on the curved block, and the boundary
        /// point at that angle gives the ellipse's centre X. The horizontal half-width is Radius
        /// times CosDeg(angle − 90). For example, 90° gives a full circle of radius Radius and 30°
        /// gives half that width. The vertical half-height is always Radius.
        /// </summary>
        public void RenderTopViewCirc(esgLayer Layer, CalBlockPieceCirc circ, esgRegion rectBlockTopView)
        {
            double angleCenterToXinterceptDeg = circ.CalcAngle(_anchor, X);

            // get x coordinate of boundary intercept at X position
            var circleXinCircural = circ.CalcPointFromAngle(_anchor, angleCenterToXinterceptDeg, 0)
                .X;
            var centerCircleXinRectCS = circleXinCircural;
            var centerCircleYinRectCS = GetYCenter(rectBlockTopView);

            var franctionOfTargetWidthBehind = MathUtils.Angles.CosDeg(angleCenterToXinterceptDeg - 90);
            var targetWidth = Radius;

            var kreis = new esgEllipse(
                centerCircleXinRectCS - franctionOfTargetWidthBehind * targetWidth,
                centerCircleYinRectCS - targetWidth,
                centerCircleXinRectCS + franctionOfTargetWidthBehind * targetWidth,
                centerCircleYinRectCS + targetWidth);
            // Holes anchored at bottom corners are drawn dashed in this view.
            if (_anchor == TargetAnchorCorners.BL || _anchor == TargetAnchorCorners.BR)
                kreis.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            Layer.Add(kreis);
        }

        /// <summary>
        /// Circumferential blocks use the ellipse rendering and return early. Other shapes draw a
        /// circle centred by GetXCenter and GetYCenter on the top region.
        /// </summary>
        public override void RenderTopView(esgLayer Layer)
        {
            if (!_visible) return;
            var rectBlockTopView = Controller.Document.CalBlock.BlockTopRegion;

            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Circumferential)
            {
                var circ = Controller.Document.CalBlock.GetCalBlockCirc();
                RenderTopViewCirc(Layer, circ, rectBlockTopView);
                return;
            }

            var circCenter = new esgPoint(GetXCenter(rectBlockTopView),
                GetYCenter(rectBlockTopView));
            var kreis = new esgCircle(circCenter, (double)Radius);
            // A square of side 2×Radius around the centre supplies the endpoints for the diameter
            // and face-distance dimensions.
            var bounds = new esgRectangle(circCenter, (double)(Radius * 2), (double)(Radius * 2));
            Layer.Add(kreis);
            kreis.Hilighted = _hilight;

            // dimensions
            if (Controller.Document.CalBlock.ShowDimensions || _hilight)
            {
                // diameter
                esgDimension dimString = new esgDimension(
                    bounds.TopRight, bounds.BottomRight, 5, 0.8f, "");
                dimString.TextPosition = esgDimension.TextPositions.Right;
                Layer.Add(dimString);

                // distance to the block face
                esgPoint point1;
                // The face-distance dimension runs from the circle's edge to the matching block
                // edge. Only Front and Back faces get one, so a Middle hole shows only its
                // diameter.
                if (TargetFace == CalTargetFaces.Front)
                {
                    point1 = bounds.BottomCenter;
                    dimString =
                        new esgDimension(point1.X, point1.Y, point1.X, rectBlockTopView.Bottom, 0.8f, "");
                    if (Controller.Document.CalBlock.ShowDimFactors && YMode != FactorModes.Absolute)
                    {
                        dimString.Text =
                            $"{FactorString(Zfactor)}{YMode}\n";
                    }
                    dimString.BarHeight = 0;
                    Layer.Add(dimString);
                }
                else if (TargetFace == CalTargetFaces.Back)
                {
                    point1 = bounds.TopCenter;
                    dimString =
                        new esgDimension(point1.X, point1.Y, point1.X, rectBlockTopView.Top, 0.8f, "");
                    dimString.BarHeight = 0;
                    if (Controller.Document.CalBlock.ShowDimFactors && YMode != FactorModes.Absolute)
                    {
                        dimString.Text =
                            $"{FactorString(Zfactor)}{YMode}\n";
                    }
                    Layer.Add(dimString);
                }
            }
        }

        /// <summary>
        /// Uses the caller's block region rather than the document's side region, and chooses
        /// rectangular or circumferential geometry by block shape.
        /// </summary>
        public override void AppendReflectiveGeometry(esgLayer Layer, esgRegion Block)
        {
            Layer.Add(TargetGeometry(Block));
        }


        /// <summary>
        /// Left anchors measure X from the left edge and right anchors from the right edge. With
        /// Left 0, Right 100 and X 10, BL gives 10 and BR gives 90. Any other anchor value throws.
        /// </summary>
        private double GetXCenter(esgRegion rectBlock)
        {
            if (_anchor == TargetAnchorCorners.BL || _anchor == TargetAnchorCorners.TL)
            {
                return (rectBlock.Left + X);
            }

            if (_anchor == TargetAnchorCorners.TR || _anchor == TargetAnchorCorners.BR)
            {
                return (rectBlock.Right - X);
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Front measures up from the bottom edge, and every other face measures down from the top.
        /// With Bottom 0, Top 40 and Y 10, Front gives 10 and Back gives 30. A Middle face uses Y =
        /// Length/2 from the top.
        /// </summary>
        private double GetYCenter(esgRegion rectBlock)
        {
            if (TargetFace == CalTargetFaces.Front)
                return rectBlock.Bottom + Y;
            if (TargetFace == CalTargetFaces.Back)
                return rectBlock.Top - Y;
            return rectBlock.Top - Y;
        }

        /// <summary>
        /// Only the Regular shape gets the rectangle, and every other shape falls through to the
        /// circumferential geometry.
        /// </summary>
        private esgGraphic TargetGeometry(esgRegion rectBlock)
        {
            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Regular)
                return TargetGeometryRect(rectBlock);
            return TargetGeometryCirc();
        }

        /// <summary>
        /// The 2D profile is 2×Radius wide and spans Depth from the bottom edge for bottom anchors
        /// or from the top edge for top anchors. It is extruded 2×Radius starting at the
        /// face-derived Z centre.
        /// </summary>
        private esgRectangle TargetGeometryRect(esgRegion rectBlock)
        {
            var centX = GetXCenter(rectBlock);
            esgRectangle rect = null;
            if (_anchor == TargetAnchorCorners.BL || _anchor == TargetAnchorCorners.BR)
                rect = new esgRectangle(
                    centX - Radius, rectBlock.Bottom,
                    centX + Radius, rectBlock.Bottom + Depth);
            else if (_anchor == TargetAnchorCorners.TL || _anchor == TargetAnchorCorners.TR)
                rect = new esgRectangle(
                    centX - Radius, rectBlock.Top,
                    centX + Radius, rectBlock.Top - Depth);
            else throw new InvalidOperationException();
            // Taken from the top-view region so the hole's position across the block matches where
            // the top view draws it.
            var zCenter = GetYCenter(Controller.Document.CalBlock.BlockTopRegion);
            rect.ExtrudeDepth = Radius * 2;
            rect.ExtrudeZ = zCenter;
            rect.ExtrudeFrom = ExtrudeFromModes.MinExtreme;
            rect.Reflective = true;
            // The rectangle's vertical 2D coordinates become the Z of the cylinder axis, while
            // ExtrudeZ supplies the 3D Y.
            var center = new Point3D(rect.Center.X, rect.ExtrudeZ, rect.Bottom);
            var top = new Point3D(rect.Center.X, rect.ExtrudeZ, rect.Top);
            // The plain extrusion is hidden, and the mesh cylinder returned below represents the
            // hole in 3D instead.
            rect.Hide3DExtrusions = true;
            // The lambdas capture this instance, so Radius is read when they run, while center and
            // top are fixed at build time.
            rect.Get3DEntities =
                builder =>
                {
                    var cn = Mesh.CreateCylinder(Radius, center, top, 200);
                    return new Dictionary<Entity, esgGraphic> { { cn, rect } };
                };
            rect.GetRayTraceable = builder => new[]
                {CylindricalMeshFace.Build(rect, center, top, Radius)};
            return rect;
        }

        /// <summary>
        /// Uses the circumferential block's clamped side-view target, 2×Radius wide and Depth deep
        /// at X, and takes its counter-clockwise polygon as the reflective outline.
        /// </summary>
        private esgCompositPolygon TargetGeometryCirc()
        {
            var circ = Controller.Document.CalBlock.GetCalBlockCirc();
            var geom = circ.ClampedSideViewRectTarget(_anchor, X, Radius * 2, Depth, false);
            var pg = geom.Polygon_ccw;
            var zCenter = GetYCenter(Controller.Document.CalBlock.BlockTopRegion);
            pg.ExtrudeDepth = Radius * 2;
            pg.ExtrudeZ = zCenter;
            pg.ExtrudeFrom = ExtrudeFromModes.MinExtreme;
            pg.Reflective = true;

            // The cylinder axis runs from the base centre to the tip centre of the clamped shape,
            // lifted into 3D at the extrusion Z.
            var center = geom.BaseCenter.ToPoint3DXZ(pg.ExtrudeZ);
            var top = geom.TipCenter.ToPoint3DXZ(pg.ExtrudeZ);
            // As in the rectangular case, the extrusion is hidden and replaced by a cylinder mesh
            // and a matching ray-traceable face.
            pg.Hide3DExtrusions = true;
            pg.Get3DEntities =
                builder =>
                {
                    var cn = Mesh.CreateCylinder(Radius, center, top, 200);
                    return new Dictionary<Entity, esgGraphic> { { cn, pg } };
                };
            pg.GetRayTraceable = builder => new[]
                {CylindricalMeshFace.Build(pg, center, top, Radius)};
            return pg;
        }
    }
}
