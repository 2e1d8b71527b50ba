using System.Collections.Generic;
using System.Xml;

using SYTAREX.Services;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Settings for a zoned calibration block: block dimensions, one target builder per reflector
    /// kind, visibility, positioning, overlap rules, bracket and report details. BuildXMLNode
    /// writes all of it, along with the target lists, into a single element.
    /// </summary>
    public class ZonalCalBlock
    {
        #region Fields

        //measurement zonal builders
        private ZoneTargetBuilder _centerNotchBuilder;
        /// <summary>
        /// One builder per reflector kind. Any of them may be left null, and a null builder is
        /// simply not saved.
        /// </summary>
        private ZoneTargetBuilder _capNotch10Builder;
        private ZoneTargetBuilder _capNotch05Builder;
        private ZoneTargetBuilder _capNotchHAZBuilder;
        private ZoneTargetBuilder _rootNotch10Builder;
        private ZoneTargetBuilder _rootNotch05Builder;
        private ZoneTargetBuilder _rootNotchHAZBuilder;
        private ZoneTargetBuilder _rootNotch15Builder;
        private ZoneTargetBuilder _fillsBuilder;
        private ZoneTargetBuilder _volumetricsBuilder;
        private ZoneTargetBuilder _volumetricRootsBuilder;
        private ZoneTargetBuilder _hotPassBuilder;
        private ZoneTargetBuilder _rootFillsBuilder;
        private ZoneTargetBuilder _TOFDIDBuilder;
        private ZoneTargetBuilder _TOFDODBuilder;
        private ZoneTargetBuilder _TOFDOD2Builder;
        private ZoneTargetBuilder _transIDBuilder;
        private ZoneTargetBuilder _transODBuilder;
        private ZoneTargetBuilder _wtStripBuilder;
        private ZoneTargetBuilder _sdhIDBuilder;
        private ZoneTargetBuilder _sdhODBuilder;

        //cal block specifics
        private double _width;
        /// <summary>
        /// Block dimensions. They are saved as plain attributes, with no range checks in this
        /// class.
        /// </summary>
        private double _overlapWidth;
        private bool _autoLength;
        private double _usWingLength;
        private double _usCenterLength;
        private double _dsCenterLength;
        private double _dsWingLength;
        private bool _zBlock;

        //visibility
        private bool _notchesVisible;
        private bool _notchesDimsVisible;
        private bool _fillsVisible;
        private bool _fillsDimsVisible;
        private bool _volumetricsVisible;
        private bool _volumetricsDimsVisible;
        private bool _TOFDVisible;
        private bool _TOFDDimsVisible;
        private bool _transverseVisible;
        private bool _transverseDimsVisible;
        private bool _miscVisible;
        private bool _miscDimsVisible;
        private bool _slotVisible;
        private bool _slotDimsVisible;

        //positioning
        private bool _autoPositioning;
        private bool _symmetrical;

        //notching logic
        private bool _overlapNotches;
        private bool _overlapFills;
        private bool _overlapVolumetrics;
        private double _overlapFillsThreshold;
        private double _overlapVolumetricsThreshold;

        //display settings
        private bool _showWeld;
        private bool _showHAZ;
        private bool _showUSODPositionDims;
        private bool _showUSIDPositionDims;
        private bool _showDSODPositionDims;
        private bool _showDSIDPositionDims;
        private bool _showNotchEdgeDims;
        private bool _separateWings;
        private bool _separateStreams;
        private bool _horizontalTopView;
        private string _upstreamLabel;
        private string _downstreamLabel;
        private bool _showOnMainSurface;

        //report stuff
        private string _reportFrameTemplate;
        /// <summary>
        /// Written to XML as ShowZones and ShowColors. No property reads or sets these fields.
        /// </summary>
        private bool _showReportZones;
        private bool _showReportColors;
        /// <summary>
        /// Must be non-null before BuildXMLNode runs, because each entry is iterated when saving.
        /// </summary>
        private List<RevisionHistory> _revisionHistories;
        private string _reportDisclaimer;

        //autogenerate flag
        private bool _autoGenerate;

        //target list
        private List<ZoneTarget> _manualZoneTargets;

        //position stuff
        private Dictionary<CalBlockSimpleTargetTypes, Dictionary<CalBlockSimpleTargetTypes, double>> _positionOffsets;
        /// <summary>
        /// Used as a full square table keyed by target type on both levels. BuildXMLNode reads all
        /// 49 pairs, so a missing entry fails the save.
        /// </summary>
        private PositionFrom _positionFrom;
        /// <summary>
        /// These map a target name to its position along the upstream and downstream side. They are
        /// saved only when AutoPositioning is false.
        /// </summary>
        private Dictionary<string, double> _usTargetPositions;
        private Dictionary<string, double> _dsTargetPositions;


        //details
        private Dictionary<string, string> _details;

        //bracket
        private bool _bracketEnabled;
        /// <summary>
        /// Bracket geometry. It is saved whether or not the bracket is enabled.
        /// </summary>
        private double _bracketLength;
        private double _bracketOffsetTop;
        private double _bracketOffsetBottom;
        private double _bracketHoleDiameter;
        private double _bracketWOuterOuterX;
        private double _bracketWOuterOuterY;
        private double _bracketWOuterInnerX;
        private double _bracketWOuterInnerY;
        private double _bracketWInnerOuterX;
        private double _bracketWInnerOuterY;
        private double _bracketWInnerInnerX;
        private double _bracketWInnerInnerY;



        #endregion

        #region Properties


        /// <summary>
        /// Every property here wraps its field directly, with no validation or change notification.
        /// Values are checked only where they are used.
        /// </summary>
        public double Width { get => _width; set => _width = value; }
        public double OverlapWidth { get => _overlapWidth; set => _overlapWidth = value; }
        public bool ZBlock { get => _zBlock; set => _zBlock = value; }
        public bool AutoLength { get => _autoLength; set => _autoLength = value; }
        public double USWingLength { get => _usWingLength; set => _usWingLength = value; }
        public double USCenterLength { get => _usCenterLength; set => _usCenterLength = value; }
        public double DSWingLength { get => _dsWingLength; set => _dsWingLength = value; }
        public double DSCenterLength { get => _dsCenterLength; set => _dsCenterLength = value; }
        public double BracketLength { get => _bracketLength; set => _bracketLength = value; }
        public double BracketOffsetBottom { get => _bracketOffsetBottom; set => _bracketOffsetBottom = value; }
        public double BracketOffsetTop { get => _bracketOffsetTop; set => _bracketOffsetTop = value; }

        /// <summary>
        /// Replaces the list itself rather than its contents. A null value makes AllTargets and
        /// BuildXMLNode throw.
        /// </summary>
        public List<ZoneTarget> ManualZoneTargets { get => _manualZoneTargets; set => _manualZoneTargets = value; }

        //for automatically generated list
        public List<ZoneTarget> AutoZoneTargets { get; set; }

        /// <summary>
        /// Builds a new list on each call, with manual targets first and then auto targets. Adding
        /// to or removing from the result never changes either source list. Both lists must be
        /// non-null, because AddRange throws ArgumentNullException on null.
        /// </summary>
        public List<ZoneTarget> AllTargets
        {
            get
            {
                // A fresh list, so callers may modify it freely.
                var retVal = new List<ZoneTarget>();

                retVal.AddRange(ManualZoneTargets);
                retVal.AddRange(AutoZoneTargets);

                return retVal;
            }
        }

        public ZoneTargetBuilder CenterNotchBuilder { get => _centerNotchBuilder; set => _centerNotchBuilder = value; }
        public ZoneTargetBuilder CapNotch10Builder { get => _capNotch10Builder; set => _capNotch10Builder = value; }
        public ZoneTargetBuilder CapNotch05Builder { get => _capNotch05Builder; set => _capNotch05Builder = value; }
        public ZoneTargetBuilder CapNotchHazBuilder { get => _capNotchHAZBuilder; set => _capNotchHAZBuilder = value; }
        public ZoneTargetBuilder RootNotch10Builder { get => _rootNotch10Builder; set => _rootNotch10Builder = value; }
        public ZoneTargetBuilder RootNotch05Builder { get => _rootNotch05Builder; set => _rootNotch05Builder = value; }
        public ZoneTargetBuilder RootNotchHazBuilder { get => _rootNotchHAZBuilder; set => _rootNotchHAZBuilder = value; }
        public ZoneTargetBuilder RootNotch15Builder { get => _rootNotch15Builder; set => _rootNotch15Builder = value; }
        public ZoneTargetBuilder FillsBuilder { get => _fillsBuilder; set => _fillsBuilder = value; }
        public ZoneTargetBuilder VolumetricsBuilder { get => _volumetricsBuilder; set => _volumetricsBuilder = value; }
        public ZoneTargetBuilder VolumetricRootsBuilder { get => _volumetricRootsBuilder; set => _volumetricRootsBuilder = value; }
        public ZoneTargetBuilder HotPassBuilder { get => _hotPassBuilder; set => _hotPassBuilder = value; }
        public ZoneTargetBuilder RootFillsBuilder { get => _rootFillsBuilder; set => _rootFillsBuilder = value; }
        public ZoneTargetBuilder TOFDIDBuilder { get => _TOFDIDBuilder; set => _TOFDIDBuilder = value; }
        public ZoneTargetBuilder TOFDODBuilder { get => _TOFDODBuilder; set => _TOFDODBuilder = value; }
        public ZoneTargetBuilder TOFDOD2Builder { get => _TOFDOD2Builder; set => _TOFDOD2Builder = value; }
        public ZoneTargetBuilder TransIDBuilder { get => _transIDBuilder; set => _transIDBuilder = value; }
        public ZoneTargetBuilder TransODBuilder { get => _transODBuilder; set => _transODBuilder = value; }
        public ZoneTargetBuilder SDHIDBuilder { get => _sdhIDBuilder; set => _sdhIDBuilder = value; }
        public ZoneTargetBuilder SDHODBuilder { get => _sdhODBuilder; set => _sdhODBuilder = value; }
        public ZoneTargetBuilder WTStripBuilder { get => _wtStripBuilder; set => _wtStripBuilder = value; }

        public bool NotchesVisible { get => _notchesVisible; set => _notchesVisible = value; }
        public bool NotchesDimsVisible { get => _notchesDimsVisible; set => _notchesDimsVisible = value; }
        public bool FillsVisible { get => _fillsVisible; set => _fillsVisible = value; }
        public bool FillsDimsVisible { get => _fillsDimsVisible; set => _fillsDimsVisible = value; }
        public bool VolumetricsVisible { get => _volumetricsVisible; set => _volumetricsVisible = value; }
        public bool VolumetricsDimsVisible { get => _volumetricsDimsVisible; set => _volumetricsDimsVisible = value; }
        public bool TOFDVisible { get => _TOFDVisible; set => _TOFDVisible = value; }
        public bool TOFDDimsVisible { get => _TOFDDimsVisible; set => _TOFDDimsVisible = value; }
        public bool TransverseVisible { get => _transverseVisible; set => _transverseVisible = value; }
        public bool TransverseDimsVisible { get => _transverseDimsVisible; set => _transverseDimsVisible = value; }
        public bool MiscVisible { get => _miscVisible; set => _miscVisible = value; }
        public bool MiscDimsVisible { get => _miscDimsVisible; set => _miscDimsVisible = value; }
        public bool SlotVisible { get => _slotVisible; set => _slotVisible = value; }
        public bool SlotDimsVisible { get => _slotDimsVisible; set => _slotDimsVisible = value; }

        /// <summary>
        /// Saved by enum member name through ToString.
        /// </summary>
        public PositionFrom PositionFrom { get => _positionFrom; set => _positionFrom = value; }
        /// <summary>
        /// When true, the per-name US and DS target positions are left out of the saved element.
        /// </summary>
        public bool AutoPositioning { get => _autoPositioning; set => _autoPositioning = value; }
        public bool Symmetrical { get => _symmetrical; set => _symmetrical = value; }

        public bool OverlapNotches { get => _overlapNotches; set => _overlapNotches = value; }
        public bool OverlapFills { get => _overlapFills; set => _overlapFills = value; }
        /// <summary>
        /// Saved alongside OverlapFills. Nothing in this class checks one against the other.
        /// </summary>
        public double OverlapFillsThreshold { get => _overlapFillsThreshold; set => _overlapFillsThreshold = value; }
        public bool OverlapVolumetrics { get => _overlapVolumetrics; set => _overlapVolumetrics = value; }
        /// <summary>
        /// Saved alongside OverlapVolumetrics. Nothing in this class checks one against the other.
        /// </summary>
        public double OverlapVolumetricsThreshold { get => _overlapVolumetricsThreshold; set => _overlapVolumetricsThreshold = value; }

        public bool ShowWeld { get => _showWeld; set => _showWeld = value; }
        public bool ShowHAZ { get => _showHAZ; set => _showHAZ = value; }
        public bool SeparateWings { get => _separateWings; set => _separateWings = value; }
        public bool SeparateStreams { get => _separateStreams; set => _separateStreams = value; }

        public bool ShowOnMainSurface { get => _showOnMainSurface; set => _showOnMainSurface = value; }

        public bool ShowUSODPositionDims { get => _showUSODPositionDims; set => _showUSODPositionDims = value; }
        public bool ShowUSIDPositionDims { get => _showUSIDPositionDims; set => _showUSIDPositionDims = value; }
        public bool ShowDSODPositionDims { get => _showDSODPositionDims; set => _showDSODPositionDims = value; }
        public bool ShowDSIDPositionDims { get => _showDSIDPositionDims; set => _showDSIDPositionDims = value; }
        public bool ShowNotchEdgeDims { get => _showNotchEdgeDims; set => _showNotchEdgeDims = value; }
        public bool HorizontalTopView { get => _horizontalTopView; set => _horizontalTopView = value; }

        public string UpstreamLabel { get => _upstreamLabel; set => _upstreamLabel = value; }
        public string DownstreamLabel { get => _downstreamLabel; set => _downstreamLabel = value; }



        /// <summary>
        /// Replaces the whole dictionary. Keys become attribute names when saving, and null or
        /// empty keys are skipped.
        /// </summary>
        public Dictionary<string, string> Details { get => _details; set => _details = value; }

        //report stuff

        //disclaimer and review stuff
        public string ReportFrameTemplate { get => _reportFrameTemplate; set => _reportFrameTemplate = value; }

        //autogenerate
        public bool AutoGenerate { get => _autoGenerate; set => _autoGenerate = value; }

        //rev histories
        public List<RevisionHistory> RevisionHistories { get => _revisionHistories; set => _revisionHistories = value; }

        public string ReportDisclaimer { get => _reportDisclaimer; set => _reportDisclaimer = value; }


        public double BracketHoleDiameter { get => _bracketHoleDiameter; set => _bracketHoleDiameter = value; }


        public bool BracketEnabled { get => _bracketEnabled; set => _bracketEnabled = value; }
        public double BracketWOuterOuterX { get => _bracketWOuterOuterX; set => _bracketWOuterOuterX = value; }
        public double BracketWOuterOuterY { get => _bracketWOuterOuterY; set => _bracketWOuterOuterY = value; }
        public double BracketWOuterInnerX { get => _bracketWOuterInnerX; set => _bracketWOuterInnerX = value; }
        public double BracketWOuterInnerY { get => _bracketWOuterInnerY; set => _bracketWOuterInnerY = value; }
        public double BracketWInnerOuterX { get => _bracketWInnerOuterX; set => _bracketWInnerOuterX = value; }
        public double BracketWInnerOuterY { get => _bracketWInnerOuterY; set => _bracketWInnerOuterY = value; }
        public double BracketWInnerInnerX { get => _bracketWInnerInnerX; set => _bracketWInnerInnerX = value; }
        public double BracketWInnerInnerY { get => _bracketWInnerInnerY; set => _bracketWInnerInnerY = value; }




        #endregion

        /// <summary>
        /// Writes the whole block into one "ZonalCalBlock" element created in doc. The element is
        /// returned but not appended, so the caller decides where it goes. The attribute and
        /// element names below are what a saved file holds, so renaming any of them changes the
        /// saved format. Several collections are read without a null check and must be set first:
        /// the two target position dictionaries when auto positioning is off, _positionOffsets,
        /// _details, _revisionHistories and _manualZoneTargets. A null one throws partway through,
        /// and retVal is never returned.
        /// </summary>
        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            var retVal = doc.CreateElement("ZonalCalBlock");

            //autogenerate
            sytarexXML.AddAttribute(retVal, "AutoGenerate", _autoGenerate);

            // The block dimensions and the AutoLength flag are always written. The US and DS
            // lengths are saved as set, even when AutoLength is on.
            sytarexXML.AddAttribute(retVal, "Width", _width);
            sytarexXML.AddAttribute(retVal, "OverlapWidth", _overlapWidth);
            sytarexXML.AddAttribute(retVal, "AutoLength", _autoLength);
            sytarexXML.AddAttribute(retVal, "USWingLength", _usWingLength);
            sytarexXML.AddAttribute(retVal, "USCenterLength", _usCenterLength);
            sytarexXML.AddAttribute(retVal, "DSCenterLength", _dsCenterLength);
            sytarexXML.AddAttribute(retVal, "DSWingLength", _dsWingLength);
            sytarexXML.AddAttribute(retVal, "ZBlock", _zBlock);

            //save the measzone builders

            //notches
            if (_centerNotchBuilder != null)
                retVal.AppendChild(_centerNotchBuilder.BuildXMLNode(doc, "CenterNotchBuilder"));
            // Each builder, including the center notch builder above, is written as its own child
            // element only when it is set. A null builder leaves no element at all, so a saved
            // file may lack any of these. The element name passed in, not the field name, is what
            // identifies the builder in the file.
            if (_capNotch05Builder != null)
                retVal.AppendChild(_capNotch05Builder.BuildXMLNode(doc, "CapNotch05Builder"));
            if (_capNotch10Builder != null)
                retVal.AppendChild(_capNotch10Builder.BuildXMLNode(doc, "CapNotch10Builder"));
            if (_capNotchHAZBuilder != null)
                retVal.AppendChild(_capNotchHAZBuilder.BuildXMLNode(doc, "CapNotchHazBuilder"));
            if (_rootNotch05Builder != null)
                retVal.AppendChild(_rootNotch05Builder.BuildXMLNode(doc, "RootNotch05Builder"));
            if (_rootNotch10Builder != null)
                retVal.AppendChild(_rootNotch10Builder.BuildXMLNode(doc, "RootNotch10Builder"));
            if (_rootNotch15Builder != null)
                retVal.AppendChild(_rootNotch15Builder.BuildXMLNode(doc, "RootNotch15Builder"));
            if (_rootNotchHAZBuilder != null)
                retVal.AppendChild(_rootNotchHAZBuilder.BuildXMLNode(doc, "RootNotchHazBuilder"));
            if (_fillsBuilder != null)
                retVal.AppendChild(_fillsBuilder.BuildXMLNode(doc, "FillsBuilder"));
            if (_volumetricsBuilder != null)
                retVal.AppendChild(_volumetricsBuilder.BuildXMLNode(doc, "VolumetricsBuilder"));
            if (_volumetricRootsBuilder != null)
                retVal.AppendChild(_volumetricRootsBuilder.BuildXMLNode(doc, "VolumetricRootsBuilder"));
            if (_hotPassBuilder != null)
                retVal.AppendChild(_hotPassBuilder.BuildXMLNode(doc, "HotPassBuilder"));
            if (_rootFillsBuilder != null)
                retVal.AppendChild(_rootFillsBuilder.BuildXMLNode(doc, "RootFillsBuilder"));

            //tof
            if (_TOFDODBuilder != null)
                retVal.AppendChild(_TOFDODBuilder.BuildXMLNode(doc, "TOFDODBuilder"));
            if (_TOFDOD2Builder != null)
                retVal.AppendChild(_TOFDOD2Builder.BuildXMLNode(doc, "TOFDOD2Builder"));
            if (_TOFDIDBuilder != null)
                retVal.AppendChild(_TOFDIDBuilder.BuildXMLNode(doc, "TOFDIDBuilder"));

            //trans
            if (_transODBuilder != null)
                retVal.AppendChild(_transODBuilder.BuildXMLNode(doc, "TransODBuilder"));
            if (_transIDBuilder != null)
                retVal.AppendChild(_transIDBuilder.BuildXMLNode(doc, "TransIDBuilder"));

            //misc
            if (_wtStripBuilder != null)
                retVal.AppendChild(_wtStripBuilder.BuildXMLNode(doc, "WTStripBuilder"));
            if (_sdhODBuilder != null)
                retVal.AppendChild(_sdhODBuilder.BuildXMLNode(doc, "SDHODBuilder"));
            if (_sdhIDBuilder != null)
                retVal.AppendChild(_sdhIDBuilder.BuildXMLNode(doc, "SDHIDBuilder"));

            // The visibility flags are written as a pair for each group: the targets, then their
            // dimensions. Each flag is stored independently, so a group can be hidden while its
            // dimensions stay flagged visible.
            sytarexXML.AddAttribute(retVal, "NotchesVisible", _notchesVisible);
            sytarexXML.AddAttribute(retVal, "NotchesDimsVisible", _notchesDimsVisible);
            sytarexXML.AddAttribute(retVal, "FillsVisible", _fillsVisible);
            sytarexXML.AddAttribute(retVal, "FillsDimsVisible", _fillsDimsVisible);
            sytarexXML.AddAttribute(retVal, "VolumetricsVisible", _volumetricsVisible);
            sytarexXML.AddAttribute(retVal, "VolumetricsDimsVisible", _volumetricsDimsVisible);
            sytarexXML.AddAttribute(retVal, "TOFDVisible", _TOFDVisible);
            sytarexXML.AddAttribute(retVal, "TOFDDimsVisible", _TOFDDimsVisible);
            sytarexXML.AddAttribute(retVal, "TransverseVisible", _transverseVisible);
            sytarexXML.AddAttribute(retVal, "TransverseDimsVisible", _transverseDimsVisible);
            sytarexXML.AddAttribute(retVal, "MiscVisible", _miscVisible);
            sytarexXML.AddAttribute(retVal, "MiscDimsVisible", _miscDimsVisible);
            sytarexXML.AddAttribute(retVal, "SlotVisible", _slotVisible);
            sytarexXML.AddAttribute(retVal, "SlotDimsVisible", _slotDimsVisible);

            // The enum is stored by member name, not by number. Renaming a PositionFrom member
            // changes the text written here.
            sytarexXML.AddAttribute(retVal, "PositionFrom", _positionFrom.ToString());
            sytarexXML.AddAttribute(retVal, "AutoPositioning", _autoPositioning);
            sytarexXML.AddAttribute(retVal, "Symmetrical", _symmetrical);

            // Each overlap flag is saved with its threshold, where one exists. Both values are
            // written whether the flag is on or off.
            sytarexXML.AddAttribute(retVal, "OverlapNotches", _overlapNotches);
            sytarexXML.AddAttribute(retVal, "OverlapFills", _overlapFills);
            sytarexXML.AddAttribute(retVal, "OverlapFillsThreshold", _overlapFillsThreshold);
            sytarexXML.AddAttribute(retVal, "OverlapVolumetrics", _overlapVolumetrics);
            sytarexXML.AddAttribute(retVal, "OverlapVolumetricsThreshold", _overlapVolumetricsThreshold);

            //auto vs manual target stuff
            if (!_autoPositioning)
            {
                //save us/ds TargetPositions
                var xmlUS = sytarexXML.AddElement(retVal, "USTargetPositions");
                // The US and DS target positions are saved only when auto positioning is off. With
                // it on, neither the USTargetPositions nor the DSTargetPositions element is
                // written. Each entry becomes a TargetPosition child whose Name is the dictionary
                // key and whose Position is the value. Dictionary keys are unique, so the same
                // name never appears twice within one stream.
                foreach (var kvp in _usTargetPositions)
                {
                    var xmlPos = sytarexXML.AddElement(xmlUS, "TargetPosition");
                    sytarexXML.AddAttribute(xmlPos, "Name", kvp.Key);
                    sytarexXML.AddAttribute(xmlPos, "Position", kvp.Value);
                }
                var xmlDS = sytarexXML.AddElement(retVal, "DSTargetPositions");
                foreach (var kvp in _dsTargetPositions)
                {
                    var xmlPos = sytarexXML.AddElement(xmlDS, "TargetPosition");
                    sytarexXML.AddAttribute(xmlPos, "Name", kvp.Key);
                    sytarexXML.AddAttribute(xmlPos, "Position", kvp.Value);
                }
            }

            sytarexXML.AddAttribute(retVal, "ShowWeld", _showWeld);
            sytarexXML.AddAttribute(retVal, "ShowHAZ", _showHAZ);
            sytarexXML.AddAttribute(retVal, "ShowUSODPositionDims", _showUSODPositionDims);
            sytarexXML.AddAttribute(retVal, "ShowUSIDPositionDims", _showUSIDPositionDims);
            sytarexXML.AddAttribute(retVal, "ShowDSODPositionDims", _showDSODPositionDims);
            sytarexXML.AddAttribute(retVal, "ShowDSIDPositionDims", _showDSIDPositionDims);
            sytarexXML.AddAttribute(retVal, "ShowNotchEdgeDims", _showNotchEdgeDims);
            sytarexXML.AddAttribute(retVal, "SeparateWings", _separateWings);
            sytarexXML.AddAttribute(retVal, "SeparateStreams", _separateStreams);
            sytarexXML.AddAttribute(retVal, "ShowOnMainSurface", _showOnMainSurface);
            sytarexXML.AddAttribute(retVal, "HorizontalTopView", _horizontalTopView);

            // The stream labels are written as attributes. What the helper does with a null label
            // is decided there, not here.
            sytarexXML.AddAttribute(retVal, "UpstreamLabel", _upstreamLabel);
            sytarexXML.AddAttribute(retVal, "DownstreamLabel", _downstreamLabel);

            //spacing data
            sytarexXML.AddAttribute(retVal, "SpacingEdgeNotch", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Notch]);
            // The spacing table is written as one attribute per (from, to) pair, starting with
            // SpacingEdgeNotch above. Seven target types by seven gives 49 attributes. Every outer
            // key and every inner key used here must exist in _positionOffsets, or the indexer
            // throws KeyNotFoundException. Adding a type to the table therefore means adding its
            // seven new attributes to each row and a new row of seven.
            sytarexXML.AddAttribute(retVal, "SpacingEdgeFBH", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeCenter", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeTrans", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeWT", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeWing", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeEdge", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Edge]);

            sytarexXML.AddAttribute(retVal, "SpacingWingNotch", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingWingFBH", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingWingCenter", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingWingTrans", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingWingWT", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingWingWing", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingWingEdge", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Edge]);

            sytarexXML.AddAttribute(retVal, "SpacingWTNotch", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingWTFBH", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingWTCenter", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingWTTrans", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingWTWT", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingWTWing", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingWTEdge", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Edge]);

            sytarexXML.AddAttribute(retVal, "SpacingTransNotch", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingTransFBH", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingTransCenter", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingTransTrans", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingTransWT", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingTransWing", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingTransEdge", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Edge]);

            sytarexXML.AddAttribute(retVal, "SpacingCenterNotch", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterFBH", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterCenter", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterTrans", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterWT", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterWing", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterEdge", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Edge]);

            sytarexXML.AddAttribute(retVal, "SpacingFBHNotch", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHFBH", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHCenter", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHTrans", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHWT", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHWing", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHEdge", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Edge]);

            sytarexXML.AddAttribute(retVal, "SpacingNotchNotch", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchFBH", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchCenter", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchTrans", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchWT", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchWing", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchEdge", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Edge]);

            //bracket
            sytarexXML.AddAttribute(retVal, "BracketEnabled", _bracketEnabled);
            sytarexXML.AddAttribute(retVal, "BracketLength", _bracketLength);
            sytarexXML.AddAttribute(retVal, "BracketOffsetTop", _bracketOffsetTop);
            sytarexXML.AddAttribute(retVal, "BracketOffsetBottom", _bracketOffsetBottom);
            sytarexXML.AddAttribute(retVal, "BracketHoleDiameter", _bracketHoleDiameter);
            // The four bracket corner pairs are written in inner-inner, inner-outer, outer-inner,
            // outer-outer order. This is the reverse of their field order, and it changes only
            // attribute order, not values.
            sytarexXML.AddAttribute(retVal, "BracketWInnerInnerX", _bracketWInnerInnerX);
            sytarexXML.AddAttribute(retVal, "BracketWInnerInnerY", _bracketWInnerInnerY);
            sytarexXML.AddAttribute(retVal, "BracketWInnerOuterX", _bracketWInnerOuterX);
            sytarexXML.AddAttribute(retVal, "BracketWInnerOuterY", _bracketWInnerOuterY);
            sytarexXML.AddAttribute(retVal, "BracketWOuterInnerX", _bracketWOuterInnerX);
            sytarexXML.AddAttribute(retVal, "BracketWOuterInnerY", _bracketWOuterInnerY);
            sytarexXML.AddAttribute(retVal, "BracketWOuterOuterX", _bracketWOuterOuterX);
            sytarexXML.AddAttribute(retVal, "BracketWOuterOuterY", _bracketWOuterOuterY);

            //report info
            sytarexXML.AddAttribute(retVal, "ShowZones", _showReportZones);
            // The two report flags are saved as ShowZones and ShowColors, which are not the names
            // of their fields.
            sytarexXML.AddAttribute(retVal, "ShowColors", _showReportColors);
            sytarexXML.AddAttribute(retVal, "ReportFrameTemplate", _reportFrameTemplate);
            // The element is always created, so a file with no details still has an empty Details
            // element.
            var xmlDetails = sytarexXML.AddElement(retVal, "Details");
            foreach (var kvp in _details)
            {
                // Details keys become attribute names on the Details element, so an entry with a
                // null or empty key is dropped instead of written. Keys are still used as XML
                // names, so they have to be valid names.
                if (!string.IsNullOrEmpty(kvp.Key))
                    sytarexXML.AddAttribute(xmlDetails, kvp.Key, kvp.Value);
            }
            // The element is always created, even for an empty history.
            var xmlRevs = sytarexXML.AddElement(retVal, "RevisionHistories");
            // One RevisionHistory child is written per entry, in list order. The list must be
            // non-null even when it is empty.
            foreach (var item in _revisionHistories)
            {
                var xmlRev = sytarexXML.AddElement(xmlRevs, "RevisionHistory");
                sytarexXML.AddAttribute(xmlRev, "Description", item.Description);
                sytarexXML.AddAttribute(xmlRev, "Author", item.Author);
                sytarexXML.AddAttribute(xmlRev, "Date", item.Date);
            }
            sytarexXML.AddAttribute(retVal, "ReportDisclaimer", _reportDisclaimer);

            //save manual
            var manTargets = sytarexXML.AddElement(retVal, "ManualZoneTargets");
            // Each target writes itself under ManualZoneTargets through its own XmlSave. The
            // element is added even when the list is empty.
            foreach (var target in _manualZoneTargets)
                target.XmlSave(manTargets);
            //save auto
            var autoTargets = sytarexXML.AddElement(retVal, "AutoZoneTargets");
            foreach (var target in AllTargets)
                target.XmlSave(autoTargets);

            // The element is returned unattached, so appending it to the document is left to the
            // caller.
            return retVal;
        }






    }
}
