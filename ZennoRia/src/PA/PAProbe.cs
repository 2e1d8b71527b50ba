/*
 * Models a phased-array probe (a wedge, a transducer and a list of beamsets) and turns it into 2D
 * drawing entities, transform matrices, XML and config objects. The constructor builds the wedge
 * and transducer and fits the wedge shape to the subject piece. It then picks a 3D model from the
 * dual-mode wedge flag and builds default channel mappings from that model's faces. Most geometric
 * members read pose state inherited from the base probe (FrontPositionWithOffset, FrontY, Flip,
 * PinMode, OffsetAngle) plus the document's subject piece through Controller. Lifecycle and update
 * calls fan out to every beamset, and several render methods zero the pose, draw, then restore it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;
using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.UTObjects.Base3D;

namespace ZennoRia.PA
{
    /// <summary>
    /// Narrows the base wedge and transducer to PAWedge and PATransducer, and keeps the beamsets
    /// that Delete and Dispose tear down.
    /// </summary>
    public class PAProbe : UTObjects.ProbeBase
    {
        /// <summary>
        /// Delete and Dispose delete each beamset here and clear the list. Cloning adds copies
        /// whose Probe points at the clone. XML parsing appends to the list without clearing it.
        /// </summary>
        public List<PABeamset> Beamsets = new List<PABeamset>();

        /// <summary>
        /// Assigned only in the constructor, to one of two 3D models chosen by whether the wedge is
        /// dual-mode; Probe3D exposes it read-only.
        /// </summary>
        private IProbe3D _probe3D = null;

        public override IProbe3D Probe3D
        {
            get { return _probe3D; }
        }
        /// <summary>
        /// Each call builds a new config from the first item of the base probe config tuple plus
        /// the wedge and transducer configs.
        /// </summary>
        public UTObjects.PAProbeConfig GetConfig()
        {
            var config = new UTObjects.PAProbeConfig()
            {
                Probe = GetProbeBaseConfig().Item1,
                Wedge = Wedge.GetPAWedgeConfig(),
                TransducerConfig = Transducer.GetPATransducerConfig()                
            };
            return config;
        }
        /// <summary>
        /// Gathers the 3D model's default front-center frame, one frame per face keyed by
        /// TransducerFaceIdentifier, and the front-bottom matrix with its inverse. ToDictionary
        /// throws if two faces share an identifier.
        /// </summary>
        public UTObjects.PAProbeRenderResult GetRenderResult()
        {
            var renderResult = new UTObjects.PAProbeRenderResult() 
            {
                DefaultFrontCenterCoordinateFrame = Probe3D.DefaultFrontCenterCoordinates,
                AllFrontCenterCoordinateFrames = Probe3D.AllFaces.ToDictionary(
                    f => f.TransducerFaceIdentifier,
                    f => Probe3D.GetFrontCenterCoordinates(f)),

                    FrontBottomTransformMatrix = GetFrontBottomTransformMatrix(),
                FrontBottomTransformMatrixInverse = GetFrontBottomTransformMatrixInverse()
            };
            return renderResult;
        }
        

        /// <summary>
        /// Order matters here. Wedge and Transducer must exist before any later line reads them.
        /// WedgeType must be set before Name and the 3D model are chosen from Wedge.DualModeWedge.
        /// The channel mappings can only be built once _probe3D holds the model whose faces they
        /// list.
        /// </summary>
        public PAProbe(WedgeTypes wedgeType=WedgeTypes.Standard)
        {
            Wedge = new PAWedge(this);
            Transducer = new PATransducer(this);
            Wedge.WedgeType = wedgeType;
            // The localized name picks the dual or single PA key from the wedge type set just
            // above.
            Name = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString(Wedge.DualModeWedge ? "$2249 Dual PA Probe" : "$1708 PA Probe");
            Wedge.FillColor = Color.FromArgb(50, Color.Blue);
            Transducer.FillColor = Color.FromArgb(50, Color.Blue);
            // Needs Controller.Document.SubjectPiece. For an axial piece this also pins the probe
            // to the OD and sets the wedge radius to OD/2.
            SetAODCODMatchToPiece();

            

            // Dual-mode wedges get the dual 3D model and Chop for both AOD and COD modes; all
            // others get the simple model and Extend for both.
            if (Wedge != null && Wedge.DualModeWedge)
            {
                _probe3D = new PAProbeMinozaDMA(this);
                Wedge.ProbeAODMode = ProbeAODCODModes.Chop;
                Wedge.ProbeCODMode = ProbeAODCODModes.Chop;
            }
            else
            {
                _probe3D = new SimplePAProbe3D(this);
                Wedge.ProbeAODMode = ProbeAODCODModes.Extend;
                Wedge.ProbeCODMode = ProbeAODCODModes.Extend;
            }
            // Mappings come only from the chosen model's faces that implement IPATransducerFace3D,
            // because OfType filters out every other face type.
            Transducer.ChannelMappings = TransducerAndFaceChannelMappings.Default(Probe3D.AllFaces.OfType<IPATransducerFace3D>());
        }

        /// <summary>
        /// True only when beamsets are in 2D mode and the wedge has a high-temp object flagged for
        /// back-tracing. Is2DModeForBeamsets is false for dual-mode wedges, so those never qualify.
        /// </summary>
        public bool SupportsHighTemp
        {
            get 
            {
                return 
                    Is2DModeForBeamsets && 
                    Wedge.HighTempWedgeObject != null &&
                    Wedge.HighTempWedgeObject.useForBackTrace;
            }
        }
        /// <summary>
        /// Adds the user's RenderHighTemp switch on top of SupportsHighTemp.
        /// </summary>
        public bool IsInHighTempMode
        {
            get { return SupportsHighTemp && RenderHighTemp; }
        }

        /// <summary>
        /// Skips the 2D beamset check that IsInHighTempMode has. So a dual-mode wedge with a
        /// back-trace high-temp object and RenderHighTemp on still reports true here.
        /// </summary>
        public bool WedgeIsInHighTempMode
        {
            get { return Wedge.HighTempWedgeObject != null && Wedge.HighTempWedgeObject.useForBackTrace && RenderHighTemp; }
        }
        public bool DualModeWedge
        {
            get { return HasWedge && Wedge.DualModeWedge; }
        }
        /// <summary>
        /// DMA and DLA split dual-mode probes by the second-axis element count. More than one
        /// element is DMA and exactly one is DLA; zero or fewer is neither.
        /// </summary>
        public bool IsDMAProbe
        {
            get { return DualModeWedge && Transducer.Axis2TotalElements>1; }
        }
        public bool IsDLAProbe
        {
            get { return DualModeWedge && Transducer.Axis2TotalElements == 1;  }
        }
        /// <summary>
        /// For each beamset, fitting to the transducer runs before the bounds update, so the bounds
        /// are computed from the fitted values.
        /// </summary>
        public void MakeBeamsetsFitTransducer()
        {
            foreach (var beamset in Beamsets)
            {
                beamset.FitToTransducer();
                beamset.UpdateParameterBounds();
            }
        }

        #region Clone

        /// <summary>
        /// Runs the base first and then deletes the beamsets, while Delete below deletes the
        /// beamsets before the base. Both leave Beamsets empty.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var beamset in Beamsets)
            {
                beamset.Delete();
            }
            Beamsets.Clear();
        }
        public override void Delete()
        {
            foreach (var beamset in Beamsets)
            {
                beamset.Delete();
            }
            Beamsets.Clear();
            base.Delete();
        }
        /// <summary>
        /// Assigning each beamset's DisplayOnDrawing to itself re-runs that property's setter, so
        /// its change handling fires again after this probe's own display flag changes.
        /// </summary>
        protected override void OnAfterDisplayOnDrawingChanged()
        {
            foreach (var beamset in Beamsets)
                beamset.DisplayOnDrawing = beamset.DisplayOnDrawing;
        }

        /// <summary>
        /// The base-typed clone always copies beamsets.
        /// </summary>
        public override UTObjects.ProbeBase Clone()
        {
            return ClonePAProbe(true);
        }
        /// <summary>
        /// The fresh probe's wedge and transducer are replaced by clones of this probe's. Their
        /// back-references point at the new probe before Copy runs, so base properties and copied
        /// beamsets attach to the clone's own parts rather than this probe's.
        /// </summary>
        public virtual PAProbe ClonePAProbe(bool copyBeamsets = true)
        {
            PAProbe clone = new PAProbe(Wedge.WedgeType);
            clone.Wedge = Wedge.Clone();
            clone.Wedge.Probe = clone;
            clone.Transducer = Transducer.Clone();
            clone.Transducer._Probe = clone;
            clone.Copy(this, copyBeamsets);
            return clone;
        }
        /// <summary>
        /// Copies base properties first, then appends clones of the source's beamsets. Beamsets
        /// already on this probe are kept, not replaced.
        /// </summary>
        public virtual void Copy(PAProbe Source, bool copyBeamsets = true)
        {
            base.Copy(Source);

            //clone the beamsets
            if (copyBeamsets)
                CloneBeamsets(Source);
        }

        /// <summary>
        /// Each cloned beamset is re-parented to this probe, so it renders and updates against this
        /// probe's wedge and transducer instead of the source's.
        /// </summary>
        private void CloneBeamsets(PAProbe Source)
        {
            foreach (PABeamset source in Source.Beamsets)
            {
                PABeamset clone = (PABeamset)source.Clone();
                clone.Probe = this;
                Beamsets.Add(clone);
            }
        }
        #endregion

        #region XML
        /// <summary>
        /// Returns a new "Probe" element filled by PopulateXMLNode; the caller is responsible for
        /// appending it.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            //create the node
            XmlElement node = doc.CreateElement("Probe");
            PopulateXMLNode(node);
            return node;
        }
        /// <summary>
        /// Writes the Type attribute that ParseXMLNode checks, then base data, then wedge and
        /// transducer child elements. It then adds the two derived transducer-center offsets and
        /// one child per beamset in list order.
        /// </summary>
        protected override void PopulateXMLNode(XmlElement node)
        {
            node.AddAttribute("Type",DualModeWedge ? "DUALPA" : "PA");

            base.PopulateXMLNode(node);            
            //wedge
            node.AppendChild(Wedge.BuildXMLNode(node.OwnerDocument));
            //transducer
            node.AppendChild(Transducer.BuildXMLNode(node.OwnerDocument));
            // Both offsets are computed from the current transducer baseline at save time.
            node.AddAttribute("TransducerCenterXFromProbeFront", this.TransducerCenterXFromProbeFront);
            node.AddAttribute("TransducerCenterYFromProbeBottom", this.TransducerCenterYFromProbeBottom);
            //beamsets
            foreach (PABeamset beamset in Beamsets)
            {
                XmlElement beamsetNode = beamset.BuildXMLNode(node.OwnerDocument);
                node.AppendChild(beamsetNode);
            }
        }

        /// <summary>
        /// Exceptions from the base parse are caught and dropped, so a base failure still lets the
        /// wedge, transducer and beamsets load.
        /// </summary>
        public override void ParseXMLNode(XmlElement node)
        {
            try
            {
                base.ParseXMLNode(node);
            }
            catch
            {
            }

            // A missing Type attribute is read as a PA probe. A value other than PA or DUALPA
            // returns right after the base parse, leaving wedge, transducer and beamsets
            // unchanged.
            if(node.AttributeExists("Type"))
            {
                if(!new string[] { "PA","DUALPA"}.Contains(node.Attributes["Type"].Value))
                    return;
            }

            //wedge
            Wedge.ParseXMLNode(sytarexXML.FindNode(node, "Wedge", false));
            //transducer
            Transducer.ParseXMLNode(sytarexXML.FindNode(node, "Transducer", false));
            //beamsets
            foreach (XmlElement childNode in node.ChildNodes)
            {
                // Element names match "Beamset" ignoring case, but the BeamsetType attribute below
                // is compared case-sensitively. An unrecognized type is skipped without error.
                // Each recognized beamset is built against the document's subject piece, parsed
                // from its node, then appended.
                if (string.Compare(childNode.Name, "Beamset", true) == 0)
                {
                    if (string.Compare(sytarexXML.GetAttribute(childNode, "BeamsetType"), "utBeamsetLinear") == 0)
                    {
                        PABeamsetLinear beamset = new PABeamsetLinear(Controller.Document.SubjectPiece, this);
                        beamset.ParseXMLNode(childNode);
                        Beamsets.Add(beamset);
                    }
                    else if (string.Compare(sytarexXML.GetAttribute(childNode, "BeamsetType"), "utBeamsetSpread") == 0)
                    {
                        PABeamsetSpread beamset = new PABeamsetSpread(Controller.Document.SubjectPiece, this);
                        beamset.ParseXMLNode(childNode);
                        this.Beamsets.Add(beamset);
                    }
                    else if (string.Compare(sytarexXML.GetAttribute(childNode, "BeamsetType"), "utBeamsetSectorial") == 0)
                    {
                        PABeamsetSectorial beamset = new PABeamsetSectorial(Controller.Document.SubjectPiece, this);
                        beamset.ParseXMLNode(childNode);
                        this.Beamsets.Add(beamset);
                    }
                    else if (string.Compare(sytarexXML.GetAttribute(childNode, "BeamsetType"), "utBeamsetReference") == 0)
                    {
                        PABeamsetReference beamset = new PABeamsetReference(Controller.Document.SubjectPiece, this);
                        beamset.ParseXMLNode(childNode);
                        this.Beamsets.Add(beamset);
                    }
                    else if (string.Compare(sytarexXML.GetAttribute(childNode, "BeamsetType"), "utBeamsetSingle") == 0)
                    {
                        PABeamsetSingle beamset = new PABeamsetSingle(Controller.Document.SubjectPiece, this);
                        beamset.ParseXMLNode(childNode);
                        this.Beamsets.Add(beamset);
                    }                    
                    else if (string.Compare(sytarexXML.GetAttribute(childNode, "BeamsetType"), "utBeamsetFMC") == 0)
                    {
                        PABeamsetFMC beamset = new PABeamsetFMC(Controller.Document.SubjectPiece, this);
                        beamset.ParseXMLNode(childNode);
                        this.Beamsets.Add(beamset);
                    }
                    else if (string.Compare(sytarexXML.GetAttribute(childNode, "BeamsetType"), "utBeamsetZonal") == 0)
                    {
                        // Zonal beamsets are left out of the load entirely when the zonal module
                        // is not enabled.
                        if (!Controller.MODULE_Zonal)
                            continue;
                        PABeamsetZonal beamset = new PABeamsetZonal(Controller.Document.SubjectPiece, this);
                        beamset.ParseXMLNode(childNode);
                        this.Beamsets.Add(beamset);
                    }
                }
            }
        }
        #endregion

        #region Rendering

        /// <summary>
        /// Draws the wedge side and front views, baseline and measurements at a neutral pose.
        /// Offset angle, front Y, front position, pin mode and mirroring are saved, zeroed and
        /// restored afterwards, with DisableUpdates set across the change. Without a wedge nothing
        /// is drawn.
        /// </summary>
        public override void RenderPreview(MiraRa.esgLayer Layer)
        {
            if (HasWedge)
            {
                this.DisableUpdates = true;
                float offsetAngle = this.OffsetAngle;
                float frontY = this.FrontY;
                float frontPosition = this.FrontPosition;
                ProbePinModes pinMode = this.PinMode;
                bool mirrored = this.Mirrored;
                this.OffsetAngle = 0f;
                this.FrontY = 0f;
                this.FrontPosition = 0f;
                this.PinMode = ProbePinModes.PinNone;
                this.Mirrored = false;
                this.Wedge.RenderSideView(Layer);
                this.Wedge.RenderFrontView(Layer, 10f);
                this.Transducer.AddTransducerBaseLineToLayer(Layer, Layer, true);
                this.Wedge.AddWedgeDimensionsToLayer(Layer, PAWedge.WedgeLabelEnum.Measurents);
                this.OffsetAngle = offsetAngle;
                this.FrontY = frontY;
                this.FrontPosition = frontPosition;
                this.PinMode = pinMode;
                this.Mirrored = mirrored;
                this.DisableUpdates = false;
            }
        }
        /// <summary>
        /// Recomputed from the helper on every read against the current subject piece. It feeds
        /// GetFrontBottomTransformMatrix and its NoY variant.
        /// </summary>
        public override MiraRa.Matrix2 LocalProbeTransform
        {
            get 
            {
                return UTObjects.PhasedArray3D.Probe3DHelpers.CalcLocalProbeTransform(this,Controller.Document.SubjectPiece);
            }
        }
        /// <summary>
        /// Hidden probes draw nothing unless the controller ignores visibility. Wedge, baseline and
        /// labels go into a scratch layer, which is transformed for the transverse angle and then
        /// copied into Layer. Position dimensions go straight into Layer, using a point transform
        /// when not in 2D side-view mode. Simple skips dimensions and labels.
        /// </summary>
        public override void RenderSideView(MiraRa.esgLayer Layer, bool Simple = false)
        {
            if (!DisplayOnDrawing && !Controller.IgnoreRenderVisibility) return;
            MiraRa.esgLayer layer = new MiraRa.esgLayer("");
            if (this.HasWedge)
            {
                this.Wedge.RenderSideView(layer);
                if (!Simple)
                {
                    if (this.ShowDimsWedge)
                        this.Wedge.AddWedgeDimensionsToLayer(layer, PAWedge.WedgeLabelEnum.Measurents);
                    if (this.ShowWedgePartNumber)
                        this.Wedge.AddPartNumberToLayer(layer);
                }
            }
            // The baseline is drawn even without a wedge; the target Layer is passed alongside the
            // scratch layer.
            this.Transducer.AddTransducerBaseLineToLayer(layer, Layer, false);
            if (!Simple)
            {
                if (this.ShowProbeLabel)
                    this.AddProbeLabelToLayer(layer);
                if (this.ShowTransducerPartNumber)
                    this.Transducer.AddPartNumberToLayer(layer);
            }

            
            Layer.AddRange(TransformSideViewLayerForTransverse(layer));
            
            if (Is2DModeForSideView)
            {
                if (this.ShowDimPosition)
                    this.AddFrontPositionDimensionsToLayer(Layer);
            }else
            {
                var pointTransform = TransformSideViewProbePointForTransverse();
                if (this.ShowDimPosition)
                    this.AddFrontPositionDimensionsToLayer(Layer, pointTransform);
            }

            // 3D entities are appended last, after the transformed 2D entities and the dimensions.
            Layer.AddRange(GetProbe3DEntities());
        }

        /// <summary>
        /// Uses the same visibility rule as the side view. If transverse, wedge-front or offset
        /// angle is nonzero, each scratch entity is transformed into Layer and the position
        /// dimension is drawn there through the point transform. Otherwise the dimension goes into
        /// the scratch layer and everything is copied over untransformed.
        /// </summary>
        public override void RenderTopView(MiraRa.esgLayer Layer)
        {
            if (!DisplayOnDrawing && !Controller.IgnoreRenderVisibility) return;
            MiraRa.esgLayer layer = new MiraRa.esgLayer("");
            if (this.HasWedge)
            {
                this.Wedge.RenderTopView(layer);
                if (this.ShowDimsWedge)
                    this.Wedge.AddWedgeDimensionsTopView(layer, PAWedge.WedgeLabelEnum.Measurents);
            }
            this.Transducer.RenderTopView(layer);
            if (this.ShowProbeLabel)
                this.AddProbeLabelTopView(layer);
            if (this.TransverseAngle != 0 || this.WedgeFrontAngle != 0 || this.OffsetAngle!=0)
            {
                var transform = TransformForTopViewTransverse();
                var angleTransform = TransformTopViewProbePointForTransverse();
                foreach (var entity in layer)
                    Layer.Add(transform(entity));
                if (this.ShowDimPosition)
                    this.AddFrontPositionDimensionsTopView(Layer, angleTransform);
            }
            else
            {
                if (this.ShowDimPosition)
                    this.AddFrontPositionDimensionsTopView(layer);
                Layer.AddRange(layer);
            }
        }
        /// <summary>
        /// With a wedge, the label sits at the wedge's lengthwise midpoint: x =
        /// FrontPositionWithOffset - Length/2 * flip, with flip negated when ID-pinned. E.g. front
        /// 50, length 30 and Flip 1 give x = 35, or 65 when ID-pinned. Without a wedge it is
        /// centered on the transducer's top-view outline.
        /// </summary>
        public void AddProbeLabelTopView(MiraRa.esgLayer Layer)
        {
            if (HasWedge)
            {
                int flip = this.Flip;
                if (this.IsIDPinned)
                    flip = -flip;

                MiraRa.esgText text = new MiraRa.esgText(Controller.Options.LabelTextColor, (this.FrontPositionWithOffset - (float)((double)this.Wedge.Length / 2.0 * (double)flip)), this.SidePosition, this.Name, MiraRa.TextAlignmentEnum.aeCenterCenter);
                Layer.Add(text);
            }
            else
            {
                MiraRa.esgGraphic boundBox = this.Transducer.TopViewOutline();
                MiraRa.esgPoint center = boundBox.Center;
                MiraRa.esgText text = new MiraRa.esgText(Controller.Options.LabelTextColor, center.X, center.Y, this.Name, MiraRa.TextAlignmentEnum.aeCenterCenter);
                Layer.Add(text);
            }
        }
        /// <summary>
        /// Draws the angle dimension only when transverse or wedge-front angle is nonzero, a wedge
        /// exists and a point transform is supplied. Any other case returns without drawing.
        /// </summary>
        public void RenderTopViewAngleDimension(MiraRa.esgLayer Layer, Func<MiraRa.esgPoint, MiraRa.esgPoint> pointTransform = null)
        {
            if (this.TransverseAngle != 0 || this.WedgeFrontAngle != 0)
            {
                if (!HasWedge)
                    return;
                if (pointTransform == null)
                    return;
                Common.AddAngleDimensionForRectangle(Layer, Wedge.TopViewOutline(), WedgeMirrored, pointTransform);
            }
        }
        /// <summary>
        /// The end point is the probe front at its side position, passed through the optional
        /// transform. The dimension starts at the piece index x with that same y. NegativeValue is
        /// set whenever the probe is not mirrored, and the angle dimension is then added with the
        /// same transform.
        /// </summary>
        public void AddFrontPositionDimensionsTopView(MiraRa.esgLayer Layer, Func<MiraRa.esgPoint, MiraRa.esgPoint> pointTransform=null)
        {
            MiraRa.esgPoint end = new MiraRa.esgPoint(this.FrontPositionWithOffset, this.SidePosition);
            if (pointTransform != null)
                end = pointTransform(end);
            MiraRa.esgDimension dimension = Common.AddStandardDimension(Layer, new MiraRa.esgPoint((double)Controller.Document.SubjectPiece.Index, end.Y), end, 0.0, 0.5f, "");
            dimension.NegativeValue = !Mirrored;
            RenderTopViewAngleDimension(Layer, pointTransform);
        }
        

        /// <summary>
        /// The label angle follows BaseAngle * Flip. With a wedge the label anchors at the wedge's
        /// front-top point and, in high-temp mode, appends air and piece temperatures. Without a
        /// wedge it sits 15 units off the baseline center, perpendicular to the label angle.
        /// </summary>
        public void AddProbeLabelToLayer(MiraRa.esgLayer Layer)
        {
            string text = Name;

            MiraRa.esgPoint labelPoint = new MiraRa.esgPoint();
            MiraRa.TextAlignmentEnum alignment = MiraRa.TextAlignmentEnum.aeBottomRight;
            float angle = this.BaseAngle * this.Flip;

            if (this.HasWedge)
            {
                labelPoint = this.Wedge.PointFrontTop;
                if (this.WedgeMirrored)
                    alignment = MiraRa.TextAlignmentEnum.aeBottomLeft;
                if (this.SupportsHighTemp && this.Wedge.HighTempWedgeObject.useForBackTrace && this.RenderHighTemp)
                    text += string.Format("(Air: {0}C, Piece: {1}C)", this.Wedge.HighTempWedgeObject.HighTempProperties.AirTemperature, this.Wedge.HighTempWedgeObject.HighTempProperties.PieceTemperature);
            }
            else
            {
                labelPoint = this.Transducer.TransducerBaseline().Center.Project(15, angle + 90, MiraRa.PointTypes.ptDefined);
                alignment = MiraRa.TextAlignmentEnum.aeBottomCenter;
            }

            // ID pinning turns the text 180 degrees and swaps to the top-aligned variants: left,
            // right when the wedge is mirrored, or centered without a wedge.
            if (IsIDPinned)
            {
                angle -= 180;
                alignment = MiraRa.TextAlignmentEnum.aeTopLeft;
                if (this.HasWedge && this.WedgeMirrored)
                    alignment = MiraRa.TextAlignmentEnum.aeTopRight;
                else if (!this.HasWedge)
                    alignment = MiraRa.TextAlignmentEnum.aeTopCenter;
            }
            var text1 = new MiraRa.esgText(Controller.Options.LabelTextColor, labelPoint.X, labelPoint.Y, text, alignment, angle);
            text1.Parent = this;
            Layer.Add(text1);
        }
        /// <summary>
        /// Axial pieces pinned to OD or ID get an arc dimension about the piece center, between
        /// that surface's index point and the wedge front bottom. The points are ordered so the arc
        /// runs forward, with NegativeValue when the front is at or before the index. ID arcs use a
        /// negative offset and top alignment. All other cases draw a straight dimension along y =
        /// 0, transforming only the front point.
        /// </summary>
        public void AddFrontPositionDimensionsToLayer(MiraRa.esgLayer Layer, Func<MiraRa.esgPoint,MiraRa.esgPoint> pointTransform=null)
        {
            MiraRa.esgPoint Center = Controller.Document.SubjectPiece.IDODCenter;
            MiraRa.esgPoint odIndexPoint = Controller.Document.SubjectPiece.PointODIndex;
            MiraRa.esgPoint idIndexPoint = Controller.Document.SubjectPiece.PointIDIndex;
            MiraRa.esgPoint frontBottom = this.Wedge.PointFrontBottom;
            
            float index = (float)Controller.Document.SubjectPiece.Index;

            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && this.PinMode == ProbePinModes.PinOD)
            {
                if (this.FrontPositionWithOffset > (double)index)
                {
                    MiraRa.esgArcDimension esgArcDimension = Common.AddArcDimension(Layer, Center, odIndexPoint, frontBottom, 7.0, 0.800000011920929);
                    esgArcDimension.Parent = this;
                    esgArcDimension.Alignment = MiraRa.TextAlignmentEnum.aeBottomCenter;
                    esgArcDimension.FillStyle = (Brush)null;
                }
                else
                {
                    MiraRa.esgArcDimension esgArcDimension = Common.AddArcDimension(Layer, Center, frontBottom, odIndexPoint, 7.0, 0.800000011920929);
                    esgArcDimension.Parent = this;
                    esgArcDimension.NegativeValue = true;
                    esgArcDimension.Alignment = MiraRa.TextAlignmentEnum.aeBottomCenter;
                    esgArcDimension.FillStyle = (Brush)null;
                }
            }
            else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && this.PinMode == ProbePinModes.PinID)
            {
                if (this.FrontPositionWithOffset > (double)index)
                {
                    MiraRa.esgArcDimension esgArcDimension = Common.AddArcDimension(Layer, Center, idIndexPoint, frontBottom, -7.0, 0.800000011920929);
                    esgArcDimension.Parent = this;
                    esgArcDimension.Alignment = MiraRa.TextAlignmentEnum.aeTopCenter;
                    esgArcDimension.FillStyle = (Brush)null;
                }
                else
                {
                    MiraRa.esgArcDimension esgArcDimension = Common.AddArcDimension(Layer, Center, frontBottom, idIndexPoint, -7.0, 0.800000011920929);
                    esgArcDimension.Parent = this;
                    esgArcDimension.NegativeValue = true;
                    esgArcDimension.Alignment = MiraRa.TextAlignmentEnum.aeTopCenter;
                    esgArcDimension.FillStyle = (Brush)null;
                }
            }
            else
            {
                MiraRa.esgPoint endPoint = new MiraRa.esgPoint(index, 0);
                MiraRa.esgPoint startPoint = new MiraRa.esgPoint(this.FrontPositionWithOffset, 0);
                if (pointTransform != null)
                    startPoint = pointTransform(startPoint);
                if (this.FrontPositionWithOffset > (double)index)
                {
                    MiraRa.esgDimension esgDimension = Common.AddStandardDimension(Layer, endPoint, startPoint, 7.0, 0.8f, "");
                    esgDimension.Parent = this;
                }
                else
                {
                    MiraRa.esgDimension esgDimension = Common.AddStandardDimension(Layer, startPoint, endPoint, 7.0, 0.8f, "");
                    esgDimension.Parent = this;
                    esgDimension.NegativeValue = true;
                }
            }
        }
        #endregion
        #region Publics
        /// <summary>
        /// get or set the transducer
        /// </summary>
        public PATransducer Transducer
        {
            get
            {
                // Casts the base field, so an object of another type stored there makes this
                // getter throw InvalidCastException; the Wedge getter below works the same way.
                return (PATransducer)this._Transducer;
            }
            set
            {
                this._Transducer = value;
            }
        }
        /// <summary>
        /// get or set the wedge
        /// </summary>
        public PAWedge Wedge
        {
            get
            {
                return (PAWedge)this._Wedge;
            }
            set
            {
                this._Wedge = value;
            }
        }
        /// <summary>
        /// get the transducer angle
        /// </summary>
        public float TransducerAngle
        {
            // The offset angle only counts when the probe is unpinned. E.g. PinNone, OffsetAngle 5
            // and wedge angle 36 give 31, while a pinned probe with the same wedge gives 36. A
            // pinned probe without a wedge gives 0.
            get
            {
                float result = 0f;
                if (this.PinMode == ProbePinModes.PinNone)
                {
                    result -= this.OffsetAngle;
                }
                if (this.HasWedge)
                {
                    result += this.Wedge.Angle;
                }
                return result;
            }
        }
        /// <summary>
        /// get the transducer height
        /// </summary>
        public float TransducerHeight
        {
            // FrontY plus the wedge's Z, or just FrontY without a wedge.
            get
            {
                float result = this.FrontY;
                if (this.HasWedge)
                {
                    result += this.Wedge.Z;
                }
                return result;
            }
        }
        /// <summary>
        /// get the total transducer angle
        /// </summary>
        public float TotalTransducerAngle
        {
            // BaseAngle plus the wedge angle when a wedge exists. E.g. BaseAngle 0.08 and wedge
            // angle 36 give 36.08.
            get
            {
                float result = this.BaseAngle;
                if (this.HasWedge)
                {
                    result += this.Wedge.Angle;
                }
                return result;
            }
        }
        /// <summary>
        /// gets the baseangle
        /// 
        /// Base angle is the angle between the probe face and the face of the piece touching the probe
        /// </summary>
        public override float BaseAngle
        {
            // The wedge length, or the transducer length without a wedge, is treated as a chord on
            // the pinned surface. chordAngle is the chord's angle to the tangent at its end, and
            // arcAngle is the angle swept by FrontPositionWithOffset around the circumference (arc
            // over 2*pi*r, in degrees). E.g. OD 100, length 20: acos(10/50) = 78.46, so chordAngle
            // = 11.54. Front 10 gives arcAngle 360*10/314.16 = 11.46, so Flip 1 yields 0.08.
            get
            {
                float result = 0f;
                float length = 0f;
                if (this.HasWedge)
                {
                    length = this.Wedge.Length;
                }
                else
                {
                    length = this.Transducer.Length;
                }

                if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && this.PinMode == ProbePinModes.PinOD)
                {
                    float odRadius = Controller.Document.SubjectPiece.OD / 2f;
                    float chordAngle = (float)(90.0 - MathUtils.Angles.Degrees(Math.Acos((double)(length / 2f / odRadius))));
                    // Without a wedge, the chord angle is negated unless the transducer is
                    // reversed.
                    if (!this.HasWedge && !this.Transducer.TransducerReversed)
                    {
                        chordAngle = -chordAngle;
                    }
                    float arcAngle = (float)(360.0 * (double)this.FrontPositionWithOffset / (6.2831853071795862 * (double)odRadius));

                    // With a wedge, the pinned result is returned directly without subtracting
                    // OffsetAngle. NaN becomes 0; Acos yields NaN when half the length exceeds the
                    // radius.
                    result = chordAngle - arcAngle * (float)this.Flip;
                    if (this.HasWedge)
                        return float.IsNaN(result) ? 0 : result;
                }
                if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && this.PinMode == ProbePinModes.PinID)
                {
                    float idRadius = Controller.Document.SubjectPiece.ID / 2f;
                    // The ID case adds 90 instead of subtracting. E.g. ID 80 and length 20 give
                    // acos(10/40) = 75.52, so chordAngle = 165.52.
                    float chordAngle = (float)(90.0 + MathUtils.Angles.Degrees(Math.Acos((double)(length / 2f / idRadius))));
                    if (!this.HasWedge && !this.Transducer.TransducerReversed)
                    {
                        chordAngle = -chordAngle;
                    }
                    float arcAngle = (float)(360.0 * (double)this.FrontPositionWithOffset / (6.2831853071795862 * (double)idRadius));

                    result = chordAngle - arcAngle * (float)this.Flip;
                    if (this.HasWedge)
                        return float.IsNaN(result) ? 0 : result;
                }
                // An unpinned probe reaches here with result still 0, giving -OffsetAngle. Pinned
                // probes without a wedge also subtract OffsetAngle here.
                return result - this.OffsetAngle;
            }
        }
        /// <summary>
        /// gets the first element point in drawing coordinates.
        /// </summary>
        public MiraRa.esgPoint FirstElementPoint
        {
            // With a wedge this is the wedge's Z-top point. Without one, on an axial pinned piece,
            // it is projected from the piece center at OD radius plus FrontY, or ID radius minus
            // FrontY. The projection angle is 90 minus the arc angle of FrontPositionWithOffset on
            // that radius, e.g. OD 100 and front 10 give 90 - 11.46 = 78.54. Otherwise it is
            // (FrontPositionWithOffset, FrontY).
            get
            {
                if (this.HasWedge)
                {
                    return this.Wedge.PointZTop;
                }
                else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && (this.PinMode == ProbePinModes.PinOD || this.PinMode == ProbePinModes.PinID))
                {
                    MiraRa.esgPoint IDODCenter = Controller.Document.SubjectPiece.IDODCenter;
                    float radius = Controller.Document.SubjectPiece.OD / 2f;
                    float distance = (float)((double)radius + (double)this.FrontY);
                    if (!(this.PinMode == ProbePinModes.PinOD))
                    {
                        radius = Controller.Document.SubjectPiece.ID / 2f;
                        distance = (float)((double)radius - (double)this.FrontY);
                    }
                    return IDODCenter.Project((double)distance, (double)((float)(90.0 - 360.0 * (double)this.FrontPositionWithOffset / (6.2831853071795862 * (double)radius))), MiraRa.PointTypes.ptDefined);
                }
                else
                    return new MiraRa.esgPoint((double)this.FrontPositionWithOffset, (double)this.FrontY, MiraRa.PointTypes.ptDefined);
            }
        }
        /// <summary>
        /// gets the inset of the transducer into the wedge
        /// </summary>
        public float TransducerInset
        {
            get
            {
                if (this.HasWedge)
                    return this.Wedge.TransducerInset;
                return 0f;
            }
        }
        /// <summary>
        /// gets the wedge velocity
        /// </summary>
        public float Velocity
        {
            get
            {
                return this.Wedge.Velocity;
            }
        }
        /// <summary>
        /// gets the wedge damper
        /// </summary>
        public MiraRa.esgPolygon Damper
        {
            // Each read builds a new damper polygon; null without a wedge.
            get
            {
                if (this.HasWedge)
                    return this.Wedge.ConstructDamper();
                return null;
            }
        }
        /// <summary>
        /// A convenience function to get the transducer center x coordinate from the probe front coordinate.
        /// </summary>
        public float TransducerCenterXFromProbeFront => this.TransducerCenterX - this.FrontPositionWithOffset;
        /// <summary>
        /// A convenience function to get the transducer center x coordinate.
        /// </summary>
        public float TransducerCenterX
        {
            get
            {
                // Midpoint of the transducer baseline, reached by walking half its length from the
                // start. TransducerCenterXFromProbeFront subtracts FrontPositionWithOffset from
                // this and is written to XML.
                MiraRa.esgLine transducerBaseline = this.Transducer.TransducerBaseline();
                return (float)transducerBaseline.PointAlongLine(transducerBaseline.Length / 2).X;
            }
        }
        /// <summary>
        /// A convenience function to get the transducer center y coordinate from the probe bottom coordinate.
        /// </summary>
        public float TransducerCenterYFromProbeBottom => TransducerCenterY - FrontY;
        /// <summary>
        /// A convenience function to get the transducer center y coordinate.
        /// </summary>
        public float TransducerCenterY
        {
            get
            {
                // Same midpoint, y component. The FromProbeBottom variant subtracts FrontY.
                MiraRa.esgLine transducerBaseline = this.Transducer.TransducerBaseline();
                return (float)transducerBaseline.PointAlongLine(transducerBaseline.Length / 2).Y;
            }
        }
        /// <summary>
        /// loads the probe properites form for the probe
        /// </summary>
        protected override void LoadProbePropertiesForm()
        {
            // The form is created and subscribed once, then reused, so the value-changed handler
            // is attached only once per probe.
            if (this._propertiesForm == null)
            {
                this._propertiesForm = new PAProbePropertiesForm();
                this._propertiesForm.Probe = this;
                this._propertiesForm.ProbeValueChanged += new BasicEventHandler(this._propertiesForm_ProbeValueChanged);
                this._propertiesForm.CopyModelToUI();
            }
        }
        public override void UpdatePropertyBounds()
        {
            // Base bounds are updated first, then each beamset's. Every list element is cast to
            // PABeamset, which throws if another beamset type is present.
            base.UpdatePropertyBounds();
            foreach (UTObjects.BeamsetBase curBeamset in Beamsets)
            {
                ((PABeamset)curBeamset).UpdateParameterBounds();
            }
        }
        public override void UpdateCalculatedBeams()
        {
            // Same base-then-beamsets order and cast as UpdatePropertyBounds.
            base.UpdateCalculatedBeams();
            foreach (UTObjects.BeamsetBase curBeamset in Beamsets)
            {
                ((PABeamset)curBeamset).UpdateCalculatedBeams();
            }
        }
        public override void UpdateCalculatedProperties()
        {
            // Same base-then-beamsets order and cast as UpdatePropertyBounds.
            base.UpdateCalculatedProperties();
            foreach (UTObjects.BeamsetBase curBeamset in this.Beamsets)
            {
                ((PABeamset)curBeamset).UpdateCalculatedProperties();
            }
        }
        #endregion
        /// <summary>
        /// gets the wedge damper entity for rendering
        /// </summary>
        public MiraRa.esgGraphic WedgeDamper
        {
            get
            {
                // Each read builds a fresh damper and marks it both ray-absorbing and reflective.
                // Returns null when there is no wedge or the wedge builds no damper.
                if (this.HasWedge)
                {
                    MiraRa.esgPolygon esgPolygon = this.Wedge.ConstructDamper();
                    if (esgPolygon != null)
                    {
                        esgPolygon.AbsorbRay = true;
                        esgPolygon.Reflective = true;
                        return esgPolygon;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// constructs a reference to set focusing
        /// </summary>
        /// <param name="FocusType"></param>
        /// <returns></returns>
        public MiraRa.esgPoint ConstructFocusReferencePoint(FocusTypes FocusType)
        {
            // Depth and Projection give the same point: the wedge's center front bottom, or the
            // transducer baseline's end point without a wedge. Any other focus type gets a
            // default-constructed point.
            if (FocusType == FocusTypes.Depth)
            {
                if (this.HasWedge)
                    return this.Wedge.CenterPointFrontBottom;
                else
                    return this.Transducer.TransducerBaseline().EndPoint;
            }
            else if (FocusType == FocusTypes.Projection)
            {
                if (this.HasWedge)
                    return this.Wedge.CenterPointFrontBottom;
                else
                    return this.Transducer.TransducerBaseline().EndPoint;
            }
            else
                return new MiraRa.esgPoint();
        }
        /// <summary>
        /// constructs a reference to set focusing
        /// </summary>
        /// <param name="FocusType"></param>
        /// <returns>Returns the reference line from which the focus length is measured.</returns>
        public MiraRa.esgLine ConstructFocusReferenceLine(FocusTypes FocusType, float FocusLength)
        {
            // Stays null for focus types other than Depth and Projection.
            MiraRa.esgLine line = null;

            // Depth takes the line along the wedge bottom from front center to back center, or the
            // reversed baseline without a wedge. It moves the line by -FocusLength * Flip and
            // extends it 100 units both ways. E.g. FocusLength 25 with Flip -1 shifts it by +25.
            if (FocusType == FocusTypes.Depth)
            {
                if (this.HasWedge)
                    line = new MiraRa.esgLine(this.Wedge.CenterPointFrontBottom, this.Wedge.CenterPointBackBottom);
                else
                    line = this.Transducer.TransducerBaseline().Invert();
                line = line.ParallelLine((double)(-FocusLength * this.Flip));
                line.Extend(100.0, MiraRa.LineExtensions.Both);
            }
            else if (FocusType == FocusTypes.Projection)
            {
                // Projection takes a line up the wedge front toward its focusing point. Without a
                // wedge it uses a 10-unit line from the baseline start at the baseline angle *
                // Flip + 90. The line moves by +FocusLength * Flip, opposite in sign to the depth
                // case.
                if (this.HasWedge)
                {
                    line = new MiraRa.esgLine(this.Wedge.CenterPointFrontBottom, this.Wedge.PointFrontForFocusing);
                }
                else
                {
                    MiraRa.esgLine currentLine = Transducer.TransducerBaseline();
                    line = new MiraRa.esgLine(currentLine.Start, currentLine.Start.Project(10, currentLine.Angle * this.Flip + 90));
                }
                line = line.ParallelLine((double)(FocusLength * this.Flip));
                line.Extend(100.0, MiraRa.LineExtensions.Both);
            }
            return line;
        }
        public override MiraRa.esgLine TransducerBaseLine()
        {
            // Tags the returned baseline with the wedge velocity.
            MiraRa.esgLine line = this.Transducer.TransducerBaseline();
            line.Velocity = this.Wedge.Velocity;
            return line;
        }
        public override MiraRa.esgPoint TransducerBaseNormalVector()
        {
            return Transducer.TransducerBaseLineNormalVector();
        }
        /// <summary>
        /// add the associated beamsets to the drawing, use this to refresh the beamsets
        /// </summary>
        public override BeamsetRenderResult AddBeamsetsToDrawing()
        {
            // Starts from an empty result and merges each beamset's render into it. A beamset that
            // throws is reported through HandleException and skipped, so the others still render.
            BeamsetRenderResult retVal = BeamsetRenderResult.Empty;
            foreach (PABeamset beamset in this.Beamsets)
            {
                try
                {
                    retVal = retVal.MergeWith(beamset.RenderToLayer());
                }
                catch (Exception ex)
                {
                    Controller.HandleException("Error rendering beamset.", ex);
                }
            }
            return retVal;
        }
        /// <summary>
        /// Beam numbers are 1-based: beam 1 starts at the baseline start and beam n at (n-1) *
        /// ElementPitch along it. Fractional numbers land between elements. E.g. beam 3 with pitch
        /// 0.6 starts 1.2 along.
        /// </summary>
        public MiraRa.esgPoint BeamOrigin(double BeamNum)
        {
            MiraRa.esgLine line = this.Transducer.TransducerBaseline();
            return line.PointAlongLine((BeamNum - 1.0) * this.Transducer.ElementPitch);
        }
        public MiraRa.esgLine BeamOrigin(double BeamNum, float Angle, double Length = 1000)
        {
            MiraRa.esgLine TransducerBaseline = this.Transducer.TransducerBaseline();
            MiraRa.esgPoint point1 = TransducerBaseline.PointAlongLine((BeamNum - 1.0) * this.Transducer.ElementPitch);
            // The beam angle plus TransducerAngle is mirrored by Flip around 270. E.g. Angle 10
            // and TransducerAngle 31 give 311 with Flip 1 and 229 with Flip -1.
            double direction = 270.0 + (double)((Angle + this.TransducerAngle) * (float)this.Flip);
            return new MiraRa.esgLine(point1, point1.Project(Length, direction));
        }
        #region Section Commands
        /// <summary>
        /// triggers beamsets to update their readout units
        /// </summary>
        public override void UpdateReadoutUnits()
        {
            // Base first, then each beamset.
            base.UpdateReadoutUnits();
            foreach (PABeamset beamset in this.Beamsets)
            {
                beamset.UpdateReadoutUnits();
            }
        }
        /// <summary>
        /// resets the selection of all show elements for the contained beamsets
        /// </summary>
        public void ResetShowElementsSelection()
        {
            foreach (UTObjects.BeamsetBase CurBeamset in this.Beamsets)
            {
                ((PABeamset)CurBeamset).ResetShowElementsSelection();
            }
        }
        /// <summary>
        /// sets the AOD CDO to match the piece.
        /// </summary>
        public void SetAODCODMatchToPiece()
        {
            // Axial pieces pin the probe to the OD and give the wedge a COD bottom at the OD
            // radius. Circumferential pieces get an AOD bottom at the same radius and keep their
            // pin mode. Any other piece mode changes nothing.
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial)
            {
                this.PinMode = ProbePinModes.PinOD;
                this.Wedge.Radius = Controller.Document.SubjectPiece.OD / 2f;
                this.Wedge.BottomFaceShape = "COD";
            }
            else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Circumferential)
            {
                this.Wedge.Radius = Controller.Document.SubjectPiece.OD / 2f;
                this.Wedge.BottomFaceShape = "AOD";
            }
        }
        #endregion
        #region EventHandlers
        /// <summary>
        /// raises the PropertyChanged event.
        /// </summary>
        private void _propertiesForm_ProbeValueChanged()
        {
            // Raises the change first, then updates bounds before recomputing calculated
            // properties.
            this.OnValueChanged();
            this.UpdatePropertyBounds();
            this.UpdateCalculatedProperties();
        }
        #endregion

        #region Probe Drawing

        /// <summary>
        /// constructs thew supplied layer with the drawing for the upper wedge and transducer
        /// </summary>
        /// <param name="Layer"></param>
        public void ConstructProbeDrawing(MiraRa.esgLayer Layer)
        {
            // Offset angle and mirroring are cleared while the drawing is built and restored at
            // the end. Wedge outline point 1 is shifted to the origin before dimensions are added.
            // Bottom, front, top and back views are then placed around the resulting extents.
            float angle = this.OffsetAngle;
            this.OffsetAngle = 0f;
            bool mirrored = this.Mirrored;
            this.Mirrored = false;

            MiraRa.esgText text;
            //add the wedge to the layer
            MiraRa.esgPolygon wedge = this.Wedge.ConstructWedgeDrawing(Layer);
            //add the transducer to the layer
            this.Transducer.ConstructTransducerDrawing(Layer);
            //add the middle testo the piece.
            this.Transducer.AddPartNumberToLayer(Layer);
            //cacluate the offset to get the mouse dot on the front corner of the wedge
            MiraRa.esgPoint offset = wedge.Points[1];
            //move the entities to the drawing center.
            Layer.Move(-offset.X, -offset.Y);            
            //move the enities into place
            MiraRa.esgLine baseline = this.Transducer.TransducerBaseline();
            // The baseline is fetched after the layer move and is not part of Layer, so it is
            // shifted by the same offset here.
            baseline.Move(-offset.X, -offset.Y);
            //construct the transducer center point
            MiraRa.esgPoint point = baseline.Center;
            //add a dimension from 0,0 to the forwardbottom - wedge front/bottom
            var dim = Common.AddStandardDimension(Layer,
                wedge.Points[1],
                wedge.Points[2],
                3.0,
                0.8f,
                "");            
            //add in the transducer dimension.
            MiraRa.esgLine perpendicularLine = new MiraRa.esgLine(point, baseline.Center.Project(MiraRa.esgTrig.Length_a_Bc_deg(baseline.Angle, point.Y), baseline.Angle - 90.0));
            Layer.Add(perpendicularLine);
            //add the first x axus dimension
            Common.AddStandardDimension(Layer,
                wedge.Points[1],
                perpendicularLine.End,
                3.0,
                0.8f,
                "");
            //add the label
            text = new MiraRa.esgText(this.Wedge.PointFrontBottom.Project((double)this.Wedge.Height / 2.0, 90.0), "side", System.Drawing.Color.Green, MiraRa.TextAlignmentEnum.aeCenterRight);
            Layer.Add(text);
            //add the z axus position indicator.
            MiraRa.esgAngle angle1 = Common.AddStandleAngleDimenstion(perpendicularLine.End, perpendicularLine.Start, new MiraRa.esgPoint(perpendicularLine.End.X, perpendicularLine.Start.Y), 0.8f, Layer);
            angle1.FillStyle = null;
            //add the z axus dimension
            Common.AddStandardDimension(Layer, perpendicularLine.Start, perpendicularLine.End, angle1.End.Distance(angle1.Start), 0.8f, "");
            //add the wedge angle
            if ((double)this.Wedge.FrontSlope > 0.0)
                angle1 = Common.AddStandleAngleDimenstion(this.Wedge.PointFrontBottom, this.Wedge.PointFrontBottom.Project(wedge.LastSegment().Length + 5.0, (double)(90f - this.Wedge.FrontSlope)), this.Wedge.PointFrontBottom.Project((double)this.Wedge.Height, 90.0), 0.8f, Layer);
            //add the height axis dimension
            if (wedge.Points.Count > 6)
            {
                Common.AddStandardDimension(Layer, wedge.Points[6], wedge.Points[7], 3.0, 0.8f, "");
                Common.AddStandardDimension(Layer, wedge.Points[6], wedge.Points[5], 3.0, 0.8f, "");
            }

            // Extents taken after the side-view dimensions anchor the extra views: bottom 10
            // below, front 5 to the right, top 10 above, back 10 to the left.
            MiraRa.esgRegion bounds = Layer.RefreshExtents();

            // Built only for dual-mode wedges and used only inside the DualModeWedge branches
            // below.
            var wedgePoints = DualModeWedge ? new UTObjects.PhasedArray3D.Probe3DHelpers.WedgePoints(Wedge) : null;


            //add the bottom views view.
            MiraRa.esgGroup group = new MiraRa.esgGroup("Bottom");
            MiraRa.esgPoint point1 = new MiraRa.esgPoint(wedge.Points[1].X, bounds.Bottom - 10.0);
            MiraRa.esgRectangle esgRectangle = new MiraRa.esgRectangle(point1, point1.Offset((double)this.Wedge.Length, (double)-this.Wedge.Width));
            esgRectangle.LineStyle = wedge.LineStyle;
            esgRectangle.FillStyle = wedge.FillStyle;
            group.Add(esgRectangle);
            text = new MiraRa.esgText(((MiraRa.esgGraphic)esgRectangle).Center, "bottom", Color.Green, MiraRa.TextAlignmentEnum.aeCenterCenter);
            group.Add(text);
            group.Add(new MiraRa.esgDimension(esgRectangle.TopRight, esgRectangle.BottomRight, 3.0, 0.8f, "W="));
            group.Add(new MiraRa.esgDimension(esgRectangle.BottomLeft, esgRectangle.BottomRight, -3.0, 0.8f, "L="));
            Layer.Add(group);
            //add the front view.
            group = new MiraRa.esgGroup("Front");
            point1 = new MiraRa.esgPoint(bounds.Right + 5.0, this.Wedge.PointFrontBottom.Y);
            esgRectangle = new MiraRa.esgRectangle(point1, point1.Offset((double)this.Wedge.Width, (double)this.Wedge.Height));
            esgRectangle.LineStyle = wedge.LineStyle;
            esgRectangle.FillStyle = wedge.FillStyle;

            if (DualModeWedge)
            {
                var esgFrontFace = wedgePoints.FrontFaceFrontView(point1);
                esgFrontFace.LineStyle = wedge.LineStyle;
                esgFrontFace.FillStyle = wedge.FillStyle;
                group.Add(esgFrontFace);
                // A zero roof angle gets a plain height dimension. A nonzero roof angle gets an
                // angle dimension from the house-shape outline's top-left toward its peak point,
                // plus a height dimension on that outline.
                if(Wedge.RoofAngle==0)
                {
                    group.Add(new MiraRa.esgDimension(esgRectangle.TopRight, esgRectangle.BottomRight, 3.0, 0.8f, "H="));
                }
                else
                {
                    var houseShape = wedgePoints.FrontFaceFrontHouseShapeView(point1);
                    var maxPoint = houseShape.Item1.TopLeft.Offset(houseShape.Item2.X-houseShape.Item1.Left,0);
                    group.Add(Common.AddStandleAngleDimenstion(houseShape.Item1.TopLeft,
                                                             maxPoint,
                                                             houseShape.Item2,
                                                             0.8f));
                    group.Add(new MiraRa.esgDimension(houseShape.Item1.TopRight, 
                                                houseShape.Item1.BottomRight, 
                                                3.0, 0.8f, "H="));
                }
            }
            else
            {
                group.Add(esgRectangle);
                group.Add(new MiraRa.esgDimension(esgRectangle.TopRight, esgRectangle.BottomRight, 3.0, 0.8f, "H="));
            }
            text = new MiraRa.esgText(((MiraRa.esgGraphic)esgRectangle).Center, "front", Color.Green, MiraRa.TextAlignmentEnum.aeCenterCenter);
            group.Add(text);
            group.Add(new MiraRa.esgDimension(esgRectangle.BottomLeft, esgRectangle.BottomRight, -3.0, 0.8f, "W="));
            Layer.Add(group);
            //add the top view.

            group = new MiraRa.esgGroup("Top");
            // Holds the wedge outline's distinct x values; min and max bound the top-view
            // rectangle. Single wedges get a gray line at each interior value, marking an outline
            // vertex. Dual wedges get one line at half the width instead.
            var yList = wedge.Points.UniqueXList();
            double min = yList.Min();
            double max = yList.Max();
            esgRectangle = new MiraRa.esgRectangle(new MiraRa.esgPoint(min, bounds.Top + 10.0), new MiraRa.esgPoint(max, bounds.Top + this.Wedge.Width + 10.0));
            esgRectangle.LineStyle = wedge.LineStyle;
            esgRectangle.FillStyle = wedge.FillStyle;
            group.Add(esgRectangle);
            group.Add(new MiraRa.esgDimension(esgRectangle.TopRight, esgRectangle.BottomRight, 3.0, 0.8f, "W="));
            group.Add(new MiraRa.esgDimension(esgRectangle.TopLeft, esgRectangle.TopRight, 3.0, 0.8f, ""));
            if (DualModeWedge)
            {
                group.Add(new MiraRa.esgLine(Color.DarkGray, 1f, min, bounds.Top + (double)this.Wedge.Width / 2.0 + 10, max, bounds.Top + (double)this.Wedge.Width / 2.0 + 10));
            }
            else
            {
                foreach (double value in yList)
                {
                    if (value != min && value != max)
                        group.Add(new MiraRa.esgLine(Color.DarkGray, 1f, value, bounds.Top + 10.0, value, bounds.Top + (double)this.Wedge.Width + 10.0));
                }
            }

            text = new MiraRa.esgText(((MiraRa.esgGraphic)esgRectangle).Center, "top", Color.Green, MiraRa.TextAlignmentEnum.aeCenterCenter);
            group.Add(text);
            Layer.Add(group);
            //add the back view.
            group = new MiraRa.esgGroup("Back");
            // The outline's distinct y values set the back-view extent; for single wedges each
            // interior value becomes a gray line across the width.
            var xList = wedge.Points.UniqueYList();
            min = xList.Min();
            max = xList.Max();
            esgRectangle = new MiraRa.esgRectangle(new MiraRa.esgPoint(bounds.Left - 10.0, min), new MiraRa.esgPoint(bounds.Left - 10.0 - (double)this.Wedge.Width, max));
            esgRectangle.LineStyle = wedge.LineStyle;
            esgRectangle.FillStyle = wedge.FillStyle;

            // The dual-mode back view draws the helper's front-face shape and top line in place of
            // the plain rectangle, with dimensions measured against that line.
            if (DualModeWedge)
            {
                var rightFaceLine = wedgePoints.BackFaceTopLine(esgRectangle.BottomLeft);
                rightFaceLine.Color = Color.DarkGray;
                rightFaceLine.Weight = 1;
                var esgFrontFace = wedgePoints.FrontFaceFrontView(esgRectangle.BottomLeft);
                esgFrontFace.LineStyle = wedge.LineStyle;
                esgFrontFace.FillStyle = wedge.FillStyle;
                group.Add(esgFrontFace);
                group.Add(rightFaceLine);
                group.Add(new MiraRa.esgDimension(new MiraRa.esgPoint(esgRectangle.Right, rightFaceLine.BoundingRectangle().Bottom), esgRectangle.BottomRight, 3.0, 0.8f, ""));
                group.Add(new MiraRa.esgDimension(new MiraRa.esgPoint(esgRectangle.Center.X, rightFaceLine.BoundingRectangle().Top), esgRectangle.BottomCenter, 0, 0.8f, ""));
            }
            else
            {
                group.Add(esgRectangle);
                foreach (double value in xList)
                {
                    if (value != min && value != max)
                        group.Add(new MiraRa.esgLine(Color.DarkGray, 1f, bounds.Left - 10.0, value, bounds.Left - 10.0 - (double)this.Wedge.Width, value));
                }
                group.Add(new MiraRa.esgDimension(esgRectangle.BottomLeft, esgRectangle.BottomRight, -3.0, 0.8f, "W="));
            }
            group.Add(new MiraRa.esgDimension(esgRectangle.TopLeft, esgRectangle.BottomLeft, -3.0, 0.8f, ""));
            group.Add(new MiraRa.esgText(((MiraRa.esgGraphic)esgRectangle).Center, "back", Color.Green, MiraRa.TextAlignmentEnum.aeCenterCenter));
            Layer.Add(group);
            //add the probe or part number
            Layer.Add(new MiraRa.esgText(Layer.RefreshExtents().TopCenter.Project(10, 90), Wedge.PartNumber, MiraRa.TextAlignmentEnum.aeCenterCenter));
            //restore the angle
            this.OffsetAngle = angle;
            this.Mirrored = mirrored;
        }

        /// <summary>
        /// Adds frequency, total elements, pitch, transducer part number and wedge part number, in
        /// that order.
        /// </summary>
        public override void BuildInfoTip(SYTAREX.UI.Popups.InfoTip sender)
        {
            sender.AddItem(SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1186 Frequency"), Transducer.Frequency, SYTAREX.UI.UnitModes.Frequency, SYTAREX.UI.Services.StaticLocalization.UnitSystem);
            sender.AddItem(SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1070 Total Elements"), (float)Transducer.TotalElements, SYTAREX.UI.UnitModes.Integer, SYTAREX.UI.Services.StaticLocalization.UnitSystem);
            sender.AddItem(SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("Element Pitch"), Transducer.ElementPitch, SYTAREX.UI.UnitModes.Inches, SYTAREX.UI.Services.StaticLocalization.UnitSystem);
            sender.AddItem(SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$2041 Transducer Part #"), Transducer.PartNumber);
            sender.AddItem(SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$2040 Wedge Part #"), Wedge.PartNumber);
        }


        /// <summary>
        /// deprecated
        /// </summary>
        /// <returns></returns>
        public MiraRa.Matrix2 GetBackBottomTransformMatrixOld()
        {
            MiraRa.Matrix2 result = new MiraRa.Matrix2();
            // Append order applies these in sequence: shift back by the wedge length, rotate by
            // BaseAngle, mirror x by Flip, then move to the front position and FrontY.
            result.Translate(-Wedge.Length, 0, System.Drawing.Drawing2D.MatrixOrder.Append);
            result.Rotate(BaseAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
            result.Scale(Flip, 1, System.Drawing.Drawing2D.MatrixOrder.Append);
            result.Translate(FrontPositionWithOffset, FrontY, System.Drawing.Drawing2D.MatrixOrder.Append);
            return result;
        }
        /// <summary>
        /// Inverts the matrix from GetBackBottomTransformMatrix, so each call also clones the
        /// probe.
        /// </summary>
        public MiraRa.Matrix2 GetBackBottomTransformMatrixInverse()
        {
            var mat = GetBackBottomTransformMatrix();
            mat.Invert();
            return mat;
        }

        /// <summary>
        /// Property setters run first, then the backing fields are overwritten directly. The result
        /// is zero offset, no pin, no mirroring and wedge mode, with front Y and side position 0
        /// and front position -20.
        /// </summary>
        private void ResetPosition()
        {
            this.OffsetAngle = 0f;
            this.PinMode = ProbePinModes.PinNone;
            _offsetAngle = 0;
            _frontPosition = -20;
            _frontY = 0;
            _sidePosition = 0;
            _mirrored = false;
            _pinMode = ProbePinModes.PinNone;
            _wedgeMode = ProbeWedgeModes.Wedge;
        }
        /// <summary>
        /// Fits a matrix mapping three side-outline points of a beamset-free clone, reset to the
        /// default pose, onto the same three points of this probe's outline.
        /// </summary>
        public MiraRa.Matrix2 GetBackBottomTransformMatrix()
        {
            PAProbe simpleProbe = ClonePAProbe(false);
            simpleProbe.ResetPosition();
            
            var simpleWedge = simpleProbe.Wedge.SideViewOutline(false);
            var tot = Wedge.SideViewOutline(false);
            var lineToMatch = TransducerBaseLine();
            var origPT1 = simpleWedge.Points[1];
            var origPT0 = simpleWedge.Points[0];
            var origPT2 = simpleWedge.Points[2];

            var nexPT1 = tot.Points[1];
            var nexPT0 = tot.Points[0];
            var nexPT2 = tot.Points[2];

            var lineResult = MiraRa.Matrix2.BuildMatrixFromTransformActions(origPT1, origPT0, origPT2,
                nexPT1, nexPT0, nexPT2);
            // The two prepended translations act before the fitted mapping. Input is shifted first
            // by the reset clone's FrontPositionWithOffset, then by -Wedge.Length.
            lineResult.Translate((-Wedge.Length), 0, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            lineResult.Translate(simpleProbe.FrontPositionWithOffset, 0, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            return lineResult;
        }


        /// <summary>
        /// indicates if the probe is in 2d mode, this is true in side view dimensions and if the probe has no wedge.
        /// </summary>
        public override bool Is2DModeForBeamsets
        {
            get
            {
                // Dual-mode wedges always report false, which also makes SupportsHighTemp false
                // for them.
                if (Wedge != null && Wedge.DualModeWedge)
                    return false;
                return base.Is2DModeForBeamsets;
            }
        }

        public void LoadDefaultDMADLAProbeValues()
        {
            // Fixed defaults for a dual-mode probe. Two second-axis elements make IsDMAProbe true
            // once the wedge is dual-mode.
            this.Wedge.Velocity = 2.33f;
            this.Wedge.X = 27.32f;
            this.Wedge.Xt = 8.44f;
            this.Wedge.Z = 8.81f;
            this.Wedge.Height = 17.25f;
            this.Wedge.Width = 26.17f;
            this.Wedge.Angle = 18;
            this.Wedge.RoofAngle = 2;
            this.Wedge.YPos = 8.14f;
            this.Wedge.Yt = 6.33f;
            this.Wedge.FillColor = System.Drawing.Color.LightBlue;
            this.Transducer.Frequency = 2;
            this.Transducer.TotalElements = 16;
            this.Transducer.ElementPitch = 1.2f;
            this.Transducer.ElementWidth = 0.5f;
            this.Transducer.Axis2TotalElements = 2;
            this.Transducer.Axis2ElementPitch = 2.5f;
            this.Transducer.ElementPassiveWidth = 2.5f;
        }

        public override BeamsetRenderResult AddBeamsetsToDrawingTopView()
        {
            // Renders every beamset into one shared layer. Unlike AddBeamsetsToDrawing, an
            // exception from a beamset is not caught here.
            var layer = new MiraRa.esgLayer("");
            foreach (PABeamset beamset in this.Beamsets)
            {
                beamset.RenderToLayerTopView(layer);
            }
            return BeamsetRenderResult.From(layer);
        }
        public override MiraRa.Matrix2 GetFrontBottomTransformMatrix()
        {
            // Append order applies, in sequence: the local probe transform, rotation by BaseAngle,
            // x mirroring by Flip, and a move to the wedge's center front bottom.
            MiraRa.esgPoint a = Wedge.CenterPointFrontBottom;
            MiraRa.Matrix2 temp = new MiraRa.Matrix2();
            temp.Multiply(LocalProbeTransform, System.Drawing.Drawing2D.MatrixOrder.Append);
            temp.Rotate(BaseAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
            temp.Scale(Flip, 1, System.Drawing.Drawing2D.MatrixOrder.Append);
            temp.Translate(a.X, a.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
            return temp;
        }
        public override MiraRa.Matrix2 GetFrontBottomTransformMatrixNoY()
        {
            MiraRa.esgPoint a = Wedge.CenterPointFrontBottom;
            MiraRa.Matrix2 temp = new MiraRa.Matrix2();
            // Unpinned probes use the same chain as GetFrontBottomTransformMatrix, but the final
            // move keeps y at 0. Pinned probes take the full matrix with the inverse local
            // transform prepended. That cancels the local transform and keeps the full
            // front-bottom point, y included.
            if (this.PinMode == ProbePinModes.PinNone)
            {
                temp.Multiply(LocalProbeTransform, System.Drawing.Drawing2D.MatrixOrder.Append);
                temp.Rotate(BaseAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
                temp.Scale(Flip, 1, System.Drawing.Drawing2D.MatrixOrder.Append);
                temp.Translate(a.X, 0, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            else
            {
                var temp1 = this.GetFrontBottomTransformMatrix();
                var invert = LocalProbeTransform.CloneInverse();
                temp1.Multiply(invert, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                return temp1;
            }
            return temp;
        }
        public override void MinorBeamsetUpdateHack()
        {
            // Forwards to each beamset in list order.
            foreach (var b in this.Beamsets)
                b.MinorBeamsetUpdateHack();
        }

        public override bool VisualizationsAllowed 
        {
            get
            {
                // Visualizations need zero transverse and wedge-front angles and a wedge that is
                // not dual-mode.
                return TransverseAngle == 0 && WedgeFrontAngle == 0 && !DualModeWedge;
            }
        }
        #endregion
    }
}
