using System;
using System.Collections.Generic;
using System.Drawing;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.UTObjects;
using MiraRa;
using SYTAREX.Services;
using System.Xml;
using ZennoRia.Properties;
using System.Linq;
using ZennoRia.UTObjects.Base;

namespace ZennoRia.PA
{
    /// <summary>
    /// A beamset for probes that have dedicated transmit and receive elements.
    /// Example: most conventional dual element probes
    /// </summary>
    public class PABeamsetDual : PABeamsetSingle
    {
        /// <summary>
        /// The properties of the receive beamset.
        /// </summary>
        protected PABeamsetSingle _rx;
        protected esgPolyline _rxBeamPath;
        private int _txMaxSkips = 10;
        private int _rxMaxSkips = 10;

        /// <summary>
        /// Sets how the _tx and _rx beams will be rendered.  For pitch-catch, _rx can obey the 
        /// transmit mode, or a catch-specific mode.
        /// </summary>
        //_receiveMode and _rx.VelocityMode need to be _usually_ kept similar, as this class is used 
        //for beamsets from a single probe.
        protected PAReceiveModesExtended _receiveMode = PAReceiveModesExtended.PulseEcho;

        /// <summary>
        /// Constructor
        /// </summary>
        public PABeamsetDual()
        {
            // Only subclasses may be constructed; creating this exact type throws, so Clone() on a
            // plain PABeamsetDual would throw as well.
            if (GetType() == typeof(PABeamsetDual))
                throw new NotImplementedException("BeamsetDual");
            // The receive beamset is created here so _rx is non-null in the parameterless path;
            // later members dereference it without checks.
            _rx = new PABeamsetSingle();
            // assign default colors
            _rx.BeamLineColor = Color.Green;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theSubjectPiece">The subject piece</param>
        /// <param name="theProbe">The PAProbe it will use</param>
        public PABeamsetDual(SubjectPiece theSubjectPiece, PAProbe theProbe)
            : base(theSubjectPiece, theProbe)
        {
            // Same guard as the parameterless constructor: this class is only usable through a
            // derived type.
            if (GetType() == typeof(PABeamsetDual))
                throw new NotImplementedException("BeamsetDual");
            // The receive beamset shares the subject piece and probe with the transmit side.
            _rx = new PABeamsetSingle(theSubjectPiece, theProbe);
            // assign default colors
            _rx.BeamLineColor = Color.Green;
        }


        /// <summary>
        /// Supports 3D mode?
        /// </summary>
        public override bool Supports3DMode { get { return false; } }


        /// <summary>
        /// Returns a 16x16 icon representing this beamset.
        /// </summary>
        public override System.Drawing.Bitmap Glyph
        {
            get
            {
                return Resources.beamSingle;
            }
        }

        /// <summary>
        /// Clones the beamset. This uses the constructor linked to this derived class.
        /// </summary>
        /// <returns>Beamset</returns>
        public override PABeamset Clone()
        {
            // This calls the constructor of the actual derived type.
            PABeamsetDual clone = (PABeamsetDual)Activator.CreateInstance(GetType(), SubjectPiece, Probe);
            clone.Copy(this);
            return clone;
        }

        /// <summary>
        /// Copies the specified source to this instance.
        /// Copies the transmit and receive beamsets
        /// </summary>
        /// <param name="source">The source.</param>
        public void Copy(PABeamsetDual source)
        {
            // Transmit settings are copied first, then the receive mode and the receive beamset,
            // so the clone ends up with both halves.
            base.Copy(source);
            _receiveMode = source._receiveMode;
            _rx.Copy(source._rx);
        }

        /// <summary>
        /// Is it valid?
        /// </summary>
        /// <returns>True when both the transmit and receive beamsets are valid</returns>
        public override bool IsValid()
        {
            return base.IsValid() && _rx.IsValid();
        }

        /// <summary>
        /// Fits beams to transducer.
        /// </summary>
        public override void FitToTransducer()
        {
            // The transmit side is refit first, then the receive beamset.
            base.FitToTransducer();
            if (_rx == null) return;
            _rx.FitToTransducer();
        }

        private void RenderRx(esgLayer Layer, BeamTree rxBeamTree, esgPoint catchTransducerPoint, esgPoint catchWedgePoint)
        {
            // The receive beam is drawn only in pitch-catch modes, and only after a receive beam
            // path has been set.
            if (ReceiveMode != PAReceiveModesExtended.PulseEcho && rxBeamTree != null && _rxBeamPath != null)
            {
                _rx.RenderFocus(rxBeamTree);
                // Target distances need the focus rendered first; elements and the beam path are
                // drawn afterwards so they sit on top.
                _rx.UpdateTargetDistances(rxBeamTree, _rxBeamPath, catchTransducerPoint, catchWedgePoint);
                _rx.RenderElementsWithDelays(Layer, Layer, 0);
                _rx.RenderBeam(Layer, rxBeamTree, _rx.BeamLineColor);
            }
        }

        private void RenderTx(esgLayer Layer, BeamTree txBeamTree, esgPoint catchTransducerPoint, esgPoint catchWedgePoint)
        {
            // In PitchCatchSimple only the receive beam is drawn, so the whole transmit render is
            // skipped.
            if (ReceiveMode != PAReceiveModesExtended.PitchCatchSimple && txBeamTree != null)
            {
                // draw an approx representation of the beam spread on a flat plane
                RenderBeamSpread(Layer, RefractedAngle, RefractedAngle);

                // near field region
                RenderNearField(txBeamTree, RefractedAngle, ref _nearField);

                // gates
                List<esgGraphic> graphics;
                // RenderGates returns its graphics instead of adding them, so they have to be
                // added to the layer explicitly.
                RenderGates(txBeamTree, _beamPath, out graphics);
                Layer.AddRange(graphics);

                // focus marker
                RenderFocus(txBeamTree);

                // update the target distances
                UpdateTargetDistances(txBeamTree, _beamPath, catchTransducerPoint, catchWedgePoint);

                // misc dimensions
                RenderDimensions(Layer, _beamPath);

                // transducer elements - after everything else - so they are not obscured
                this.RenderElementsWithDelays(Layer, Layer, 0);

                // ascans
                RenderAScanCharts(Layer);

                // lastly, the path is rendered so that it is not obscured by anything else
                RenderBeam(Layer, txBeamTree, BeamLineColor);
            }
        }


        /// <summary>
        /// The element usage from the receive beam
        /// </summary>
        public override bool[] RxElementUsage
        {
            get
            {
                // In pulse-echo the transmit elements also receive, so an empty array is returned
                // instead of the receive usage.
                if (_receiveMode == PAReceiveModesExtended.PulseEcho)
                    return new bool[0];
                else
                    return _rx.TxElementUsage;
            }
        }

        /// <summary>
        /// The receive PABeamset containing beam info
        /// </summary>
        public PABeamsetSingle Rx
        {
            get { return _rx; }
        }

        /// <summary>
        /// The mode that receiving beams will use for time and refraction calculations.
        /// </summary>
        public PAReceiveModesExtended ReceiveMode
        {
            get { return _receiveMode; }
            set { _receiveMode = value; }
        }

        /// <summary>
        /// Whether or not the Rx beamset is in use
        /// </summary>
        public bool Receiving
        {
            // Element numbers start at 1, so 0 in either catch element means no receive aperture
            // has been assigned.
            get { return CatchElementStart != 0 && CatchElementEnd != 0; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ignore weld].
        /// </summary>
        /// <value><c>true</c> if [ignore weld]; otherwise, <c>false</c>.</value>
        public bool IgnoreWeld
        {
            // Reads true only when both transmit and receive ignore the weld; setting it updates
            // both so they stay in step.
            get { return base.IgnoreWeld && _rx.IgnoreWeld; }
            set
            {
                base.IgnoreWeld = value;
                _rx.IgnoreWeld = value;
            }
        }

        /// <summary>
        /// Hides the base member rather than overriding it, so calls through a base-typed reference
        /// bypass the receive beamset.
        /// </summary>
        public bool Ghosted
        {
            // Reads true only when both halves are ghosted; setting it ghosts or unghosts both.
            get { return base.Ghosted && _rx.Ghosted; }
            set
            {
                base.Ghosted = value;
                _rx.Ghosted = value;
            }
        }

        public int TxMaxSkips { get { return _txMaxSkips; } set { _txMaxSkips = value; } }
        public int RxMaxSkips { get { return _rxMaxSkips; } set { _rxMaxSkips = value; } }

        /// <summary>
        /// Gets the aperture elements contained within the Rx PABeamset
        /// </summary>
        public int RxApertureElements
        {
            get
            {
                return _rx.ApertureElements;
            }
        }

        /// <summary>
        /// Gets the start element contained within the Rx PABeamset
        /// </summary>
        public float RxStartElement
        {
            get
            {
                return _rx.StartElement;
            }
        }

        /// <summary>
        /// Gets the last element used contained within the Rx PABeamset
        /// </summary>
        public int RxLastElementUsed
        {
            get
            {
                return _rx.LastElementUsed;
            }
        }

        /// <summary>
        /// Gets the refracted angle contained within the Rx PABeamset
        /// </summary>
        public double RxRefractedAngle
        {
            get
            {
                return _rx.RefractedAngle;
            }
        }

        /// <summary>
        /// Gets the focus information contained within the Rx PABeamset
        /// </summary>
        public string RxFocusInfo
        {
            get
            {
                return _rx.FocusInfo;
            }
        }

        /// <summary>
        /// Gets the velocity mode contained within the Rx PABeamset
        /// </summary>
        public VelocityModes RxVelocityMode
        {
            get
            {
                return _rx.VelocityMode;
            }
        }

        /// <summary>
        /// Builds the XML node, adding the Rx PABeamset
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>a beamset</returns>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            // ShowCatch is forced on before the base serializer runs so the catch attributes get
            // written; for the auto and manual modes it is cleared again below.
            if (_receiveMode != PAReceiveModesExtended.PulseEcho)
                ShowCatch = true;

			// The catch fields are copied from the receive beamset so base.BuildXMLNode writes the
			// current receive geometry. Example: start 5 and aperture 8 give end 5 + 8 - 1 = 12.
			CatchAngle = _rx.RefractedAngle;
			// StartElement is a float; the cast truncates it, so 5.7 is saved as 5.
			CatchElementStart = (int)_rx.StartElement;
			CatchApertureElements = _rx.ApertureElements;
			CatchElementEnd = (int)_rx.StartElement + _rx.ApertureElements - 1;
			CatchProbeID = _rx.CatchProbeID;
			CatchVelocityMode = _rx.VelocityMode;

            XmlElement ret = base.BuildXMLNode(doc);

            // The base writes its own type name; it is overwritten so ParseXMLNode takes the dual
            // branch when loading.
            ret.Attributes["BeamsetType"].Value = "utBeamsetDual";
            ret.AddAttribute("ReceiveMode", (int)_receiveMode);            
            ret.AddAttribute("CatchVelocityMode", (int)_rx.VelocityMode);      
            ret.AddAttribute("CatchFocusLength", _rx.FocusLength);
            // The receive beamset is nested as a child element; ParseXMLNode reads it back through
            // FindNode("Beamset").
            ret.AppendChild(_rx.BuildXMLNode(doc));

            // In these modes ShowCatch was turned on only for saving, so it is cleared again. In
            // PitchCatchSimple it stays set, because the single-beamset load path relies on it.
            if (_receiveMode == PAReceiveModesExtended.PitchCatchManual || _receiveMode == PAReceiveModesExtended.PitchCatchAuto || _receiveMode == PAReceiveModesExtended.PitchCatchAutoModeConverted)
                ShowCatch = false;

            return ret;
        }

        public override void ParseXMLNode(XmlElement node)
        {
            string beamsetType = node.GetAttribute("BeamsetType");

            switch (beamsetType)
            {
                // Older single-beamset files keep catch data on the same node, so both halves are
                // parsed from that one element. A saved ShowCatch flag is treated as simple
                // pitch-catch.
                case "utBeamsetSingle":
                    // recursively load any beamsets/beams contained here
                    base.ParseXMLNode(node);
                    _rx.ParseXMLNode(node);
                    // assign default colors   

                    _rx.BeamLineColor = Color.Green;

                    if (ShowCatch)
                        _receiveMode = PAReceiveModesExtended.PitchCatchSimple;

                    break;

                case "utBeamsetDual":
                    // Dual nodes are read field by field, not through base.ParseXMLNode.
                    // VelocityMode defaults to 1 and ReceiveMode defaults to 0 when the attribute
                    // is absent.
                    ParseXMLBaseNode(node);
                    VelocityMode = (VelocityModes)node.GetAttributeInt("VelocityMode", 1);
                    RefractedAngle = node.GetAttributeFloat("RefractedAngle", 0);
                    TxTargetDistance = node.GetAttributeDouble("TxTargetDistance", 0);
                    RxTargetDistance = node.GetAttributeDouble("RxTargetDistance", 0);
                    _receiveMode = (PAReceiveModesExtended)node.GetAttributeInt("ReceiveMode", 0);

                    var beamsetNode = node.FindNode("Beamset");
                    // With no nested receive beamset, the existing _rx is kept unchanged.
                    if (beamsetNode == null)
                        return;

                    // The receive beamset is rebuilt against the controller document's subject
                    // piece, not the one given to the constructor.
                    _rx = new PABeamsetSingle(Controller.Document.SubjectPiece, Probe);
                    _rx.ParseXMLNode(beamsetNode);
                    break;
            }
        }

    }
}
