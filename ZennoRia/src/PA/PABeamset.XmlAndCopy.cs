/*
 * Writes a beamset's settings to XML and reads them back, copies settings from another beamset,
 * checks element use against the instrument, closes the beamset's windows, and prepares the shared
 * ray-trace service. BuildXMLBaseNode writes one attribute per setting plus optional hide-node and
 * beam child elements, and ParseXMLBaseNode reads the same attribute names back, using fixed
 * defaults or current values when an attribute is missing. The ray-trace helpers write into
 * Controller.srvBeam and Controller.srvRayTrace, which are shared, so their settings stay in place
 * until the next beamset sets them. DefaultRayTrace sets those options first and then clones the
 * service.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using devDept.Geometry;
using ZennoRia.AScan;
using devDept.Graphics;
using System.Xml;
using ZennoRia.Modules.Visualizations;
using System.Linq;
using MiraRa;
using ZennoRia.UTObjects.Base;
using MiraRa._3D;
using SYTAREX.Services;
using MiraRa.Utilities;

namespace ZennoRia.PA
{
    /// <summary>
    /// Defines a beam template that is used by a Phased Array virtual scan.
    /// </summary>
    public abstract partial class PABeamset : IBeamTreeProviderContext
    {
        #region XML Read/Write
        /// <summary>
        /// Builds a "Beamset" element from the current settings. Several values are read from
        /// backing fields (_intNumBeams, _gain, _filterType and others) rather than their
        /// properties. A TreeViewHideNodes child is added only when the list has entries, and a
        /// Beams child only when _beams is non-null and non-empty, so a beamset with neither
        /// produces an element with attributes only.
        /// </summary>
        internal XmlElement BuildXMLBaseNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("Beamset");
            node.AddAttribute("Label", Label);
            node.AddAttribute("StartElement", StartElement);
            node.AddAttribute("ApertureElements", ApertureElements);
            node.AddAttribute("NumBeams", _intNumBeams);
            node.AddAttribute("BeamCropType", (int)BeamCropType);
            node.AddAttribute("BeamCropTime", BeamCropTime);
            node.AddAttribute("BeamCropDistance", BeamCropDistance);
            node.AddAttribute("BeamCropSignal", BeamCropSignal);
            node.AddAttribute("NumSkips", NumSkips);
            node.AddAttribute("RenderStyle", (int)RenderStyle);
            node.AddAttribute("BeamColor", BeamLineColor);
            node.AddAttribute("BeamFillColor", BeamFillColor);
            node.AddAttribute("ColorShear", ColorShear);
            node.AddAttribute("ColorCompress", ColorCompress);
            node.AddAttribute("DisplayOnDrawing", DisplayOnDrawing);
            node.AddAttribute("VelocityMode", (int)VelocityMode);
            node.AddAttribute("FocusType", (int)FocusType);
            node.AddAttribute("FocusLength", FocusLength);
            node.AddAttribute("GateType", (int)GateType);
            // GateShow is derived from GateType and is true for any type other than None;
            // ParseXMLBaseNode never reads it back.
            node.AddAttribute("GateShow", (GateType != GateTypes.None));
            node.AddAttribute("GateStart", GateStart);
            node.AddAttribute("GateLength", GateLength);
            node.AddAttribute("Gate2Length", Gate2Length);
            node.AddAttribute("GateReflect", GateReflect);
            node.AddAttribute("ShowNearField", ShowNearField);
            node.AddAttribute("ShowBeamSpread", ShowBeamSpread);
            node.AddAttribute("ShowWeldRefAngle", ShowWeldRefAngle);
            node.AddAttribute("IgnoreWeld", IgnoreWeld);
            node.AddAttribute("DBDrop", DBDrop);
            node.AddAttribute("ShowCatch", ShowCatch);
            node.AddAttribute("CatchElementStart",CatchElementStart);
            node.AddAttribute("CatchApertureElements", CatchApertureElements);
            node.AddAttribute("CatchElementEnd", CatchElementEnd);
            node.AddAttribute("CatchProbeID", CatchProbeID);
            node.AddAttribute("CatchAngle", CatchAngle);
            node.AddAttribute("CatchVelocityMode", (int)CatchVelocityMode);
            node.AddAttribute("ShowElements", ShowElements);
            node.AddAttribute("ShowCenterBeams", ShowCenterBeams);
            // ParseXMLBaseNode switches on the enum name stored under this attribute name, not the
            // integer form written above.
            node.AddAttribute("BeamCropType", BeamCropType.ToString());
            node.AddAttribute("BeamCropValue", BeamCropValue);
            node.AddAttribute("Usage", UsageLabel);
            node.AddAttribute("Presentations", PresentationsLabel);
            node.AddAttribute("Category", CategoryLabel);
            node.AddAttribute("Gain", _gain);
            node.AddAttribute("GlobalGain", _globalGain);
            node.AddAttribute("GateThreshold", _gateThreshold);
            node.AddAttribute("RotaryPosition", _rotaryPosition);
            node.AddAttribute("ReflectorSize", _reflectorSize);
            node.AddAttribute("SizingCorrectionFactor", _sizingCorrectionFactor);
            node.AddAttribute("FilterType", _filterType);
            node.AddAttribute("FilterLow", _filterLow);
            node.AddAttribute("FilterHigh", _filterHigh);
            node.AddAttribute("ZoneName", ZoneName);
            node.AddAttribute("ShowHighlightedBeam", ShowHighlightedBeam);
            node.AddAttribute("HighlightedBeamNumber", HighlightedBeamNumber);
            if (TreeViewHideNodes.Any())
            {
                XmlElement hideNodes = doc.CreateElement("TreeViewHideNodes");
                node.AppendChild(hideNodes);

                foreach(BeamPathDescriptor path in TreeViewHideNodes)
                {
                    XmlElement hideNode = doc.CreateElement("TreeViewHideNode");
                    hideNodes.AppendChild(hideNode);

                    // Paths are joined with "," and ParseXMLBaseNode splits them with the same
                    // separator, so the two calls must keep matching separators.
                    hideNode.AddAttribute("PathDescriptor", path.ToPathString(","));
                }
            }
            if (_beams != null && _beams.Count > 0)
            {
                XmlElement beamsNode = doc.CreateElement("Beams");
                node.AppendChild(beamsNode);
                foreach (var beam in _beams)
                {
                    // Each beam builds its own element, which is appended in list order under
                    // Beams.
                    XmlElement beamNode = beam.BuildXMLNode(doc);
                    beamsNode.AppendChild(beamNode);
                }
            }

            return node;
        }

        /// <summary>
        /// Restores settings from an element in the layout written by BuildXMLBaseNode. A null node
        /// returns at once and changes nothing. Missing attributes fall back to the default passed
        /// to each getter. For ColorShear, ColorCompress and Label, that default is the current
        /// value, so an absent attribute leaves them unchanged.
        /// </summary>
        protected void ParseXMLBaseNode(XmlElement node)
        {
            if (node == null) return;

            StartElement = node.GetAttributeFloat("StartElement");
            ApertureElements = node.GetAttributeInt("ApertureElements");
            _intNumBeams = node.GetAttributeInt("NumBeams");
            // There is no default case, so a missing or unknown crop-type name leaves BeamCropType
            // as it was rather than resetting it.
            var cropTypeName = node.GetAttribute("BeamCropType");
            switch (cropTypeName)
            {
                case "Distance":
                    BeamCropType = BeamCropTypes.Distance;
                    break;
                case "Signal":
                    BeamCropType = BeamCropTypes.Signal;
                    break;
                case "Skips":
                    BeamCropType = BeamCropTypes.Skips;
                    break;
                case "Time":
                    BeamCropType = BeamCropTypes.Time;
                    break;
                case "DistanceFromWedge":
                    BeamCropType = BeamCropTypes.DistanceFromWedge;
                    break;
                case "DepthDistanceFromWedge":
                    BeamCropType = BeamCropTypes.DepthDistanceFromWedge;
                    break;
                case "TimeFromWedge":
                    BeamCropType = BeamCropTypes.TimeFromWedge;
                    break;
            }
            BeamCropDistance = node.GetAttributeFloat("BeamCropDistance");
            BeamCropTime = node.GetAttributeFloat("BeamCropTime");
            BeamCropSignal = node.GetAttributeFloat("BeamCropSignal");
            NumSkips = node.GetAttributeInt("NumSkips");
            BeamLineColor = node.GetAttributeColor("BeamColor");
            BeamFillColor = node.GetAttributeColor("BeamFillColor");
            ColorShear = node.GetAttributeColor("ColorShear", ColorShear);
            ColorCompress = node.GetAttributeColor("ColorCompress", ColorCompress);
            // -1 marks the attribute as absent. The probe transducer's frequency is overwritten
            // only when a Frequency attribute with a value above -1 exists; otherwise it is left
            // untouched.
            float frequency = node.GetAttributeFloat("Frequency", -1);
            if(frequency > -1)
                Probe.Transducer.Frequency = frequency;

            RenderStyle = (BeamRenderStyle)node.GetAttributeInt("RenderStyle");
            DisplayOnDrawing = node.GetAttributeBool("DisplayOnDrawing", true);
            Label = node.GetAttributeString("Label", Label);

            VelocityMode = (VelocityModes)node.GetAttributeInt("VelocityMode", 1);
            // A true VelocityModeCustom attribute overrides the mode just read. The override is
            // written to the _velocityMode field directly, not through the VelocityMode property.
            bool velocityModeCustom = node.GetAttributeBool("VelocityModeCustom", false);
            if (velocityModeCustom)
                _velocityMode = VelocityModes.Custom;
            FocusType = (FocusTypes)node.GetAttributeInt("FocusType");
            FocusLength = node.GetAttributeFloat("FocusLength", 5);
            GateType = (GateTypes)node.GetAttributeInt("GateType", 3);
            GateStart = node.GetAttributeFloat("GateStart", 5);
            GateLength = node.GetAttributeFloat("GateLength", 5);
            Gate2Length = node.GetAttributeFloat("Gate2Length", 5);
            GateReflect = node.GetAttributeBool("GateReflect", true);

            ShowNearField = node.GetAttributeBool("ShowNearField");
            ShowBeamSpread = node.GetAttributeBool("ShowBeamSpread");
            ShowWeldRefAngle = node.GetAttributeBool("ShowWeldRefAngle");
            IgnoreWeld = node.GetAttributeBool("IgnoreWeld", true);
            DBDrop = node.GetAttributeFloat("DBDrop", -6f);

            ShowCatch = node.GetAttributeBool("ShowCatch");
            CatchElementStart = node.GetAttributeInt("CatchElementStart");
            CatchApertureElements = node.GetAttributeInt("CatchApertureElements");
            CatchElementEnd = node.GetAttributeInt("CatchElementEnd");
            CatchProbeID = node.GetAttribute("CatchProbeID");
            CatchAngle = node.GetAttributeFloat("CatchAngle");
            CatchVelocityMode = (VelocityModes)node.GetAttributeInt("CatchVelocityMode", 1);

            ShowElements = node.GetAttributeBool("ShowElements");
            ShowCenterBeams = node.GetAttributeBool("ShowCenterBeams");

            // When BeamCropValue is absent, the skip count stands in for it; for example, NumSkips
            // 2 gives BeamCropValue 2.
            if (node.HasAttribute("BeamCropValue"))
                BeamCropValue = node.GetAttributeFloat("BeamCropValue");
            else
                BeamCropValue = NumSkips;

            Gain = node.GetAttributeDouble("Gain");
            GlobalGain = node.GetAttributeDouble("GlobalGain");
            GateThreshold = node.GetAttributeDouble("GateThreshold");
            RotaryPosition = node.GetAttributeDouble("RotaryPosition");
            ReflectorSize = node.GetAttributeDouble("ReflectorSize");
            SizingCorrectionFactor = node.GetAttributeDouble("SizingCorrectionFactor");
            FilterType = node.GetAttributeString("FilterType");
            FilterLow = node.GetAttributeDouble("FilterLow");
            FilterHigh = node.GetAttributeDouble("FilterHigh");
            ZoneName = node.GetAttributeString("ZoneName");

            UsageLabel = node.GetAttributeString("Usage");
            PresentationsLabel = node.GetAttributeString("Presentations");

            // Presentations is checked after the label is assigned. When it holds no entries, the
            // label is reset to "BScan", so a parsed beamset does not end up with an empty
            // presentation list from this step.
            if (Presentations.Count == 0)
                PresentationsLabel = "BScan";

            CategoryLabel = node.GetAttributeString("Category");
            ShowHighlightedBeam = node.GetAttributeBool("ShowHighlightedBeam", false);
            HighlightedBeamNumber = node.GetAttributeInt("HighlightedBeamNumber");

            // The ".//" path searches descendants at any depth. Parsed descriptors are appended to
            // TreeViewHideNodes without clearing it first, so parsing into a beamset that already
            // has entries adds to them.
            var hideNodes = node.SelectNodes(".//TreeViewHideNodes/TreeViewHideNode");
            foreach (XmlElement hideNode in hideNodes.OfType<XmlElement>())
                TreeViewHideNodes.Add(BeamPathDescriptor.FromPathString(hideNode.GetAttribute("PathDescriptor"), ","));
        }

        /// <summary>
        /// Returns the first direct element child whose name matches, ignoring case, or null when
        /// none matches; deeper descendants are not searched.
        /// </summary>
        private XmlElement GetFirstChildNodeByName(XmlElement node, string name)
        {
            foreach (XmlElement child in node.ChildNodes.OfType<XmlElement>())
            {
                if (string.Compare(child.Name, name, true) == 0)
                {
                    return child;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Copies settings from Source into this beamset, partly through property setters and
        /// partly straight into backing fields. The presentation list is copied into a new list.
        /// The subject piece, probe and reflector are shared references to the same objects Source
        /// holds.
        /// </summary>
        public void Copy(PABeamset Source)
        {
            StartElement = Source.StartElement;
            ApertureElements = Source.ApertureElements;
            _intNumBeams = Source._intNumBeams;
            NumSkips = Source.NumSkips;
            BeamCropType = Source.BeamCropType;
            BeamCropTime = Source.BeamCropTime;
            BeamCropDistance = Source.BeamCropDistance;
            BeamCropSignal = Source.BeamCropSignal;
            BeamLineColor = Source.BeamLineColor;
            BeamFillColor = Source.BeamFillColor;
            RenderStyle = Source.RenderStyle;
            Label = Source.Label;
            DisplayOnDrawing = Source.DisplayOnDrawing;
            VelocityMode = Source.VelocityMode;
            FocusType = Source.FocusType;
            FocusLength = Source.FocusLength;
            GateType = Source.GateType;
            GateStart = Source.GateStart;
            GateLength = Source.GateLength;
            Gate2Length = Source.Gate2Length;
            GateReflect = Source.GateReflect;
            ShowNearField = Source.ShowNearField;
            ShowBeamSpread = Source.ShowBeamSpread;
            ShowCatch = Source.ShowCatch;
            ShowWeldRefAngle = Source.ShowWeldRefAngle;
            

            IgnoreWeld = Source.IgnoreWeld;
            DBDrop = Source.DBDrop;
            // _usage is filled from Source's Usage property rather than its field.
            _usage = Source.Usage;
            // A new list is created, so adding to or removing from either beamset's presentations
            // does not change the other's list.
            _presentations = new List<Presentations>(Source.Presentations);
            _reflector = Source._reflector;
            
            _gain = Source._gain;
            _globalGain = Source._globalGain;
            _gateThreshold = Source._gateThreshold;
            _rotaryPosition = Source._rotaryPosition;
            _reflectorSize = Source._reflectorSize;
            _sizingCorrectionFactor = Source._sizingCorrectionFactor;
            _filterType = Source._filterType;
            _filterLow = Source._filterLow;
            _filterHigh = Source._filterHigh;

            _subjectPiece = Source._subjectPiece;
            _probe = Source._probe;

            ZoneName = Source.ZoneName;
        }

        public virtual void FitToTransducer() { }

        public virtual void ResetShowElementsSelection()
        {
            ShowElements = false;
        }

        /// <summary>
        /// Compares the highest element used with the instrument's phased-array channel count from
        /// the document. Equal passes; for example, with 64 channels, 64 returns true and 65
        /// returns false. With silent set, a failure returns false without showing the warning
        /// dialog.
        /// </summary>
        public bool ValidateElements(bool silent = false)
        {
            int pamax = Controller.Document.DrawingInfo.InstrumentPAChannels;
            if (LastElementUsed > pamax)
            {
                if (!silent)
                {
                    string error = $"The maximum number of elements that can be used by the instrument is {pamax}.";
                    MessageBox.Show(error, "Max Elements", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the wave visualization, the pressure map and the A-scan form, and disposes the
        /// beamset when it implements IDisposable. It then closes the property form and sets it to
        /// null, so later UpdateReadoutUnits calls do nothing.
        /// </summary>
        public void Delete()
        {
            if (_waveVisualization != null) _waveVisualization.Close();
            if (_pressureMap != null) _pressureMap.Close();
            AscanForm?.Close();
            if (this is IDisposable)
                (this as IDisposable).Dispose();
            if (_formProperties != null)
            {
                _formProperties.Close();
                _formProperties = null;
            }
        }

        /// <summary>
        /// Does nothing unless a property form is open.
        /// </summary>
        public void UpdateReadoutUnits()
        {
            if (_formProperties != null)
                _formProperties.UpdateReadoutUnits();
        }

        /// <summary>
        /// Reads the field, not the property. Compression maps to "Long", and every other mode,
        /// including Both and Custom, maps to "Shear".
        /// </summary>
        protected object ModeLabel
        {
            get
            {
                if (_velocityMode == VelocityModes.Compression)
                    return "Long";
                else
                    return "Shear";
            }
        }

        public IEnumerable<int> ActiveElements => ActiveElementNumbers;

        /// <summary>
        /// One-based element numbers starting at StartElement, with any fraction truncated;
        /// StartElement 3.0 with ApertureElements 4 gives 3, 4, 5, 6. A negative aperture count
        /// makes Enumerable.Range throw.
        /// </summary>
        public IEnumerable<int> ActiveElementNumbers
        {
            get
            {
                return Enumerable.Range((int)StartElement, ApertureElements);
            }
        }

        /// <summary>
        /// The same span as zero-based indices; StartElement 3.0 with ApertureElements 4 gives 2,
        /// 3, 4, 5.
        /// </summary>
        public IEnumerable<int> ActiveTXElementIndices
        {
            get
            {
                return Enumerable.Range((int)StartElement - 1, ApertureElements);
            }
        }

        /// <summary>
        /// Builds the XML in a temporary document and appends the document's focus mode and the
        /// probe's high-temperature flag. The string therefore changes when any serialized setting
        /// or either of those two values changes, which lets it serve as a comparison key.
        /// </summary>
        public string GetBeamsetUniqueSettingString()
        {
            var temp = new XmlDocument();
            var bsNode = this.BuildXMLNode(temp);

            string ret = bsNode.OuterXml
                        + Controller.Document.DrawingInfo.FocusMode.ToString()
                        + Probe.IsInHighTempMode.ToString();
            
            return ret;
        }

        /// <summary>
        /// Links the shared beam service to the shared ray-trace service. It loads the probe and
        /// piece velocities, the wedge, the effective skip count and the given correction, then
        /// sets the ray-trace options through srvRayTraceHack.
        /// </summary>
        protected void srvBeamAndsrvRayTraceHack(BeamCorrection correction)
        {
            var beam = Controller.srvBeam;
            beam.srvRayTrace = Controller.srvRayTrace;
            beam.VelocityProbe = Probe.Velocity;
            beam.VelocityPiece = PieceVelocity;
            beam.CurrentWedge = Probe.Wedge;
            beam.Skips = EffectiveSkips;
            beam.Correction = correction;
            this.srvRayTraceHack();
        }

        protected void srvRayTraceHack()
        {
            // Shear rendering is on for Shear, Both and Custom, and compression rendering for
            // Compression, Both and Custom, so Custom renders both modes.
            Controller.srvRayTrace.options.RenderShear = (VelocityMode == VelocityModes.Shear || VelocityMode == VelocityModes.Both) || VelocityMode == VelocityModes.Custom;
            Controller.srvRayTrace.options.RenderCompress = ((VelocityMode == VelocityModes.Compression || VelocityMode == VelocityModes.Both) || VelocityMode == VelocityModes.Custom);
            Controller.srvRayTrace.options.DefaultVelocityShear = this.SubjectPiece.VelocityShear;
            Controller.srvRayTrace.options.DefaultVelocityLong = this.SubjectPiece.VelocityLong;
            Controller.srvRayTrace.options.Z = Probe.SidePosition;

            // These options live on the shared service and stay set after this beamset finishes,
            // until another caller changes them.
            Controller.srvRayTrace.options.ForceRefraction = true;
            Controller.srvRayTrace._initialGeometry = Probe.Wedge;
        }

        /// <summary>
        /// Reduces a signal by splitting it into consecutive blocks of takeEveryN samples and
        /// keeping, from each block, the sample with the largest absolute value, with its sign
        /// kept. The result length is rounded up, so a short last block still yields a value. For
        /// example, [1, -5, 2, 3, 0] with N=2 gives three blocks and returns [-5, 3, 0]. An empty
        /// input returns an empty array.
        /// </summary>
        public static float[] Undersample(float[] vals, int takeEveryN)
        {
            int newCount = (int)Math.Ceiling((double)vals.Length / takeEveryN);
            var newVals = new float[newCount];
            int i = 0;

            for (int j = 0; j < newCount; j++)
            {
                // maxval starts at 0 and the index at the block start, and the test is strictly
                // greater. So a block of zeros returns its first sample, and on a tie the earlier
                // sample wins.
                float maxval = 0;
                int idxMaxVal = i;
                for (int k = 0; k < takeEveryN && i < vals.Length; k++)
                {
                    if (Math.Abs(vals[i]) > maxval)
                    {
                        maxval = Math.Abs(vals[i]);
                        idxMaxVal = i;
                    }
                    i++;
                }
                newVals[j] = vals[idxMaxVal];
            }
            return newVals;
        }
        /// <summary>
        /// Sets the shared ray-trace options for this beamset and returns a clone of the service
        /// for the caller's trace. Weld-bevel geometry is excluded when IgnoreWeld is set;
        /// otherwise the empty tag is used.
        /// </summary>
        public esgRayTrace DefaultRayTrace()
        {
            srvRayTraceHack();
            Controller.srvRayTrace.options.ExcludeGeometryTag = IgnoreWeld ? "WeldBevel" : "";
            Controller.srvRayTrace._initialGeometry = Probe.Wedge;
            var trace = Controller.srvRayTrace.CloneForParallelRayTrace();
            var wedgedamper = Probe.WedgeDamper;
            // The wedge damper, when the probe has one, is added to the clone's layer scene by
            // assigning a new scene to the clone's field only.
            if (wedgedamper != null)
                trace._layerScene = trace._layerScene.With(wedgedamper);
            return trace;
        }

    }
}
