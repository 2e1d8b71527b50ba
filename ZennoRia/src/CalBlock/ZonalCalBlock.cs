/*
 * Holds the settings of a zoned calibration block and answers queries about its targets. The
 * constructor seeds the geometry, a set of target builders with fixed defaults, the display and
 * report flags, and a table of spacings between pairs of target types, then calls BuildEdges.
 * Setting Thickness, Width or OverlapWidth to a new value calls BuildEdges again; the other
 * setters only store the value. Targets live in two lists, automatic and manual, and the query
 * properties merge them by stream and type, sorting by name. The aggregate properties combine
 * those per-group lists, and one of them groups the result by position.
 */
using ZennoRia;

using MiraRa;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace ZennoRia.CalBlock
{
    public partial class ZonalCalBlock
    {
        #region [Members]

        private bool _autoGenerate = true;
        /// <summary>
        /// The per-group query properties read this list first and _manualZoneTargets second, so a
        /// manual target whose name matches an automatic one replaces it in the query result.
        /// </summary>
        private List<ZoneTarget> _autoZoneTargets = new List<ZoneTarget>();
        private List<ZoneTarget> _manualZoneTargets = new List<ZoneTarget>();
        /// <summary>
        /// Created empty in the constructor and exposed through the read-only Upstream and
        /// Downstream properties; callers get the same instance and can change its contents.
        /// </summary>
        private ZoneTargets _upstream;
        private ZoneTargets _downstream;
        /// <summary>
        /// Filled by CenterNotch only when no automatic center target exists; that getter rebuilds
        /// it on each such read instead of returning the stored value.
        /// </summary>
        private ZoneTarget _centerNotch;
        private ZoneTarget _TOFDID;
        private ZoneTarget _TOFDOD;
        private ZoneTarget _TOFDOD2;
        private ZoneTarget _transID;
        private ZoneTarget _transOD;
        private ZoneTarget _wtStrip;
        private ZoneTarget _sdhOD;
        private ZoneTarget _sdhID;

        /// <summary>
        /// Each builder is created in the constructor with fixed default arguments; CenterNotch
        /// calls BuildCenter on the center builder, and AllTargets and SymmetricTargets check
        /// CenterNotchBuilder.Enabled.
        /// </summary>
        private ZoneTargetBuilder _centerNotchBuilder;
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

        /// <summary>
        /// Spacing table indexed [first type][second type]; the constructor fills every pair of the
        /// seven types it seeds. It is not symmetric: [Notch][FlatBottomHole] is 15 while
        /// [FlatBottomHole][Notch] is 20, and [WingEdge][Center] is 20 while [Center][WingEdge] is
        /// 15, so the order of the two keys matters.
        /// </summary>
        private Dictionary<CalBlockSimpleTargetTypes, Dictionary<CalBlockSimpleTargetTypes, double>> _positionOffsets = new Dictionary<CalBlockSimpleTargetTypes, Dictionary<CalBlockSimpleTargetTypes, double>>();

        /// <summary>
        /// Setting any of these three through its property calls BuildEdges when the value changes.
        /// </summary>
        private double _thickness;
        private double _width;
        private double _overlapWidth;

        /// <summary>
        /// The four lengths are summed by TotalLength; their setters do not call BuildEdges.
        /// </summary>
        private bool _autoLength;
        private double _usWingLength;
        private double _usCenterLength;
        private double _dsCenterLength;
        private double _dsWingLength;

        private bool _zBlock;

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
        /// <summary>
        /// These two flags are not assigned in the constructor, so they keep the bool default of
        /// false while the other visibility flags start true.
        /// </summary>
        private bool _slotVisible;
        private bool _slotDimsVisible;

        private PositionFrom _positionFrom = PositionFrom.US;
        private bool _autoPositioning;
        private bool _symmetrical;
        private bool _overlapNotches;
        private bool _overlapFills;
        private bool _overlapVolumetrics;
        /// <summary>
        /// Both thresholds start at 9.0 in the constructor; the matching overlap flags start false.
        /// </summary>
        private double _overlapFillsThreshold;
        private double _overlapVolumetricsThreshold;
        /// <summary>
        /// Positions keyed by a string, one dictionary per stream; both start empty.
        /// </summary>
        private Dictionary<String, double> _usTargetPositions = new Dictionary<String, double>();
        private Dictionary<String, double> _dsTargetPositions = new Dictionary<String, double>();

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
        private String _upstreamLabel;
        private String _downstreamLabel;

        private Dictionary<String, String> _details = new Dictionary<String, String>();

        // Drawing
        private MiraRa.esgPolygon _overlapEdges;
        private MiraRa.esgPolygon _upstreamEdges;
        private MiraRa.esgPolygon _centerEdges;
        private MiraRa.esgPolygon _downstreamEdges;


        private bool _showOnMainSurface;


        private string _reportFrameTemplate;
        private bool _showReportZones;
        private bool _showReportColors;
        private List<RevisionHistory> _revisionHistories;
        private string _reportDisclaimer;

        /// <summary>
        /// These defaults come only from the initializers, since the constructor does not reset
        /// them: disabled, length 30, both offsets 0, hole diameter 5 and every one of the eight W
        /// values 15.
        /// </summary>
        private bool _bracketEnabled = false;
        private double _bracketLength = 30;
        private double _bracketOffsetTop = 0;
        private double _bracketOffsetBottom = 0;
        private double _bracketHoleDiameter = 5;
        private double _bracketWOuterOuterX = 15;
        private double _bracketWOuterOuterY = 15;
        private double _bracketWOuterInnerX = 15;
        private double _bracketWOuterInnerY = 15;
        private double _bracketWInnerOuterX = 15;
        private double _bracketWInnerOuterY = 15;
        private double _bracketWInnerInnerX = 15;
        private double _bracketWInnerInnerY = 15;

        #endregion

        /// <summary>
        /// Reads Controller.Document.SubjectPiece.Thickness three times, so that object chain must
        /// be set before a block is constructed or the property access throws
        /// NullReferenceException.
        /// </summary>
        public ZonalCalBlock()
        {
            _autoGenerate = true;
            _manualZoneTargets = new List<ZoneTarget>();
            
            _upstream = new ZoneTargets();
            _downstream = new ZoneTargets();

            // The center builder takes the current subject piece thickness as one argument, so a
            // later thickness change is not passed to this builder.
            _centerNotchBuilder = new ZoneTargetBuilder( true, "Center", 1.0, Controller.Document.SubjectPiece.Thickness, 5.0, 90.0, 0.0, 0.0);
            _capNotch05Builder = new ZoneTargetBuilder( false, "CN 0.5", 2.0, 0.5, 10, 0.0, 0.0, 0.0);
            _capNotch10Builder = new ZoneTargetBuilder( true, "CN 1.0", 2.0, 1.0, 10, 0.0, 0.0, 0.0);
            _capNotchHAZBuilder = new ZoneTargetBuilder( false, "CN HAZ", 2.0, 1.0, 10, 0.0, 0.0, 0.0);
            _rootNotch05Builder = new ZoneTargetBuilder( false, "RT 0.5", 1.0, 0.5, 10, 0.0, 0.0, 0.0);
            _rootNotch10Builder = new ZoneTargetBuilder( true, "RT 1.0", 1.0, 1.0, 10, 0.0, 0.0, 0.0);
            _rootNotch15Builder = new ZoneTargetBuilder( false, "RT 1.5", 1.0, 1.5, 10, 0.0, 0.0, 0.0);
            _rootNotchHAZBuilder = new ZoneTargetBuilder( false, "RT HAZ", 1.0, 1.0, 10, 0.0, 0.0, 0.0);

            // The fill and volumetric builders pass -1 in the fourth and fifth arguments, where
            // the notch builders pass numeric values.
            _fillsBuilder = new ZoneTargetBuilder( true, "F", 3, -1, -1, 0.0, 0.0, 0.0);
            _rootFillsBuilder = new ZoneTargetBuilder( true, "R", 3, -1, -1, 0.0, 0.0, 0.0);
            _hotPassBuilder = new ZoneTargetBuilder( true, "HP", 2.0, -1, -1, 50.0, 0.0, 0.0);
            _volumetricsBuilder = new ZoneTargetBuilder( true, "V", 1.5, -1, -1, 45, 45, 45);
            _volumetricRootsBuilder = new ZoneTargetBuilder( true, "VR", 1.5, -1, -1, 45, 45, 45);

            _TOFDODBuilder = new ZoneTargetBuilder( true, "TOFD OD", 2.0, 5.0, 10, 0.0, 45.0, 0.0);
            _TOFDOD2Builder = new ZoneTargetBuilder(false, "TOFD OD 2", 2.0, 10.0, 10, 0.0, 45.0, 0.0);
            _TOFDIDBuilder = new ZoneTargetBuilder( false, "TOFD ID", 2.0, 2.0, 10, 180.0, 45.0, 0.0);
            _transODBuilder = new ZoneTargetBuilder(false, "Trans OD", 10, 1, 2, 0, 0.0, 0.0);
            _transIDBuilder = new ZoneTargetBuilder(false, "Trans ID", 10, 1, 2, 180.0, 0.0, 0.0);
            // Must come before the WT strip builder, which reads _width: with 300 it passes 300 /
            // 2 = 150. Without this line _width would still be the default 0 and the builder would
            // get 0. With a thickness of 20 the same call passes 20 / 4 = 5.
            _width = 300.0;
            _wtStripBuilder = new ZoneTargetBuilder(false, "WT Strip", _width / 2.0, Controller.Document.SubjectPiece.Thickness / 4, 25, 0.0, 0.0, 0.0);
            _sdhODBuilder = new ZoneTargetBuilder(false, "SDH US", 2.0, 10.0, 30, 0.0, 20.0, 0.0);
            _sdhIDBuilder = new ZoneTargetBuilder(false, "SDH DS", 2.0, 10.0, 30, 0.0, 20.0, 0.0);

            // The thickness is copied from the subject piece at construction; BuildTargets copies
            // it again, so later changes to the subject piece are followed there.
            _thickness = Controller.Document.SubjectPiece.Thickness;
            // Assigns the same 300 again; if a different default is needed, change both this line
            // and the earlier assignment, or the WT strip builder and the block width will differ.
            _width = 300.0;
            _overlapWidth = 15.0;
            _autoLength = true;
            _usWingLength = 300.0;
            _usCenterLength = 300.0;
            _dsCenterLength = 300.0;
            _dsWingLength = 300.0;
            _zBlock = true;

            _notchesVisible = true;
            _notchesDimsVisible = true;
            _fillsVisible = true;
            _fillsDimsVisible = true;
            _volumetricsVisible = true;
            _volumetricsDimsVisible = true;
            _TOFDVisible = true;
            _TOFDDimsVisible = true;
            _transverseVisible = true;
            _transverseDimsVisible = true;
            _miscVisible = true;
            _miscDimsVisible = true;

            // Repeats the field initializer value, so the default stays US whichever of the two is
            // read.
            _positionFrom = PositionFrom.US;
            _autoPositioning = true;
            _symmetrical = true;
            _overlapNotches = true;
            _overlapFills = false;
            _overlapVolumetrics = false;
            _overlapFillsThreshold = 9.0;
            _overlapVolumetricsThreshold = 9.0;
            _usTargetPositions = new Dictionary<String, double>();
            _dsTargetPositions = new Dictionary<String, double>();

            _showWeld = true;
            _showHAZ = false;
            _showUSODPositionDims = true;
            _showUSIDPositionDims = false;
            _showDSODPositionDims = true;
            _showDSIDPositionDims = false;
            _showNotchEdgeDims = false;
            _separateStreams = false;
            _separateWings = false;
            _horizontalTopView = true;
            _upstreamLabel = "Upstream";
            _downstreamLabel = "Downstream";

            _showReportZones = true;
            _showReportColors = true;
            // Called during construction, so whatever GetDefaultFrameTemplateFile depends on must
            // already be available when a block is created.
            _reportFrameTemplate = GetDefaultFrameTemplateFile();

            _details = new Dictionary<String, String>();
            _revisionHistories = new List<RevisionHistory>();

            _reportDisclaimer = "";

            // Each of the seven rows below gets one entry for each of the seven types. The
            // diagonal differs by type: [Edge][Edge] is 0, [FlatBottomHole][FlatBottomHole] is 15
            // and [Notch][Notch] is 20.
            _positionOffsets[CalBlockSimpleTargetTypes.Edge] = new Dictionary<CalBlockSimpleTargetTypes, double>();
            _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Notch] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.FlatBottomHole] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Center] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Transverse] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WTStrip] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WingEdge] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Edge] = 0.0;

            _positionOffsets[CalBlockSimpleTargetTypes.WingEdge] = new Dictionary<CalBlockSimpleTargetTypes, double>();
            _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Notch] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.FlatBottomHole] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Center] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Transverse] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WTStrip] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WingEdge] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Edge] = 20.0;

            _positionOffsets[CalBlockSimpleTargetTypes.WTStrip] = new Dictionary<CalBlockSimpleTargetTypes, double>();
            _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Notch] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.FlatBottomHole] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Center] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Transverse] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.WTStrip] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.WingEdge] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Edge] = 0.0;

            _positionOffsets[CalBlockSimpleTargetTypes.Transverse] = new Dictionary<CalBlockSimpleTargetTypes, double>();
            _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Notch] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.FlatBottomHole] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Center] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Transverse] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.WTStrip] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.WingEdge] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Edge] = 0.0;

            _positionOffsets[CalBlockSimpleTargetTypes.Center] = new Dictionary<CalBlockSimpleTargetTypes, double>();
            _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Notch] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.FlatBottomHole] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Center] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Transverse] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.WTStrip] = 0.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.WingEdge] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Edge] = 0.0;

            _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole] = new Dictionary<CalBlockSimpleTargetTypes, double>();
            _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Notch] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.FlatBottomHole] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Center] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Transverse] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.WTStrip] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.WingEdge] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Edge] = 15.0;

            _positionOffsets[CalBlockSimpleTargetTypes.Notch] = new Dictionary<CalBlockSimpleTargetTypes, double>();
            _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Notch] = 20.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.FlatBottomHole] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Center] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Transverse] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.WTStrip] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.WingEdge] = 15.0;
            _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Edge] = 15.0;

            // Runs last, after thickness, width and overlap width have their defaults, so the
            // first edge build uses those values.
            BuildEdges();
        }

        #region [Properties]

        /// <summary>
        /// The exact equality test means setting the same value does nothing and BuildEdges does
        /// not run; any different value, even one off by a tiny rounding difference, triggers a
        /// rebuild.
        /// </summary>
        public double Thickness
        {
            get { return _thickness; }
            set 
            {
                if (value == _thickness)
                    return;

                _thickness = value;
                BuildEdges();
            }
        }

        /// <summary>
        /// Same pattern as Thickness: BuildEdges runs only when the stored width actually changes.
        /// The WT strip builder keeps the width it was given at construction.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set 
            {
                if (value == _width)
                    return;

                _width = value;
                BuildEdges(); 
            }
        }

        /// <summary>
        /// Same pattern as Thickness: BuildEdges runs only when the overlap width changes.
        /// </summary>
        public double OverlapWidth
        {
            get { return _overlapWidth; }
            set 
            {
                if (value == _overlapWidth)
                    return;

                _overlapWidth = value;
                BuildEdges(); 
            }
        }

        /// <summary>
        /// Plain storage; changing this does not rebuild the edges.
        /// </summary>
        public bool ZBlock
        {
            get { return _zBlock; }
            set { _zBlock = value; }
        }

        public bool AutoLength
        {
            get { return _autoLength; }
            set { _autoLength = value; }
        }

        public double USWingLength
        {
            get { return _usWingLength; }
            set { _usWingLength = value; }
        }

        public double USCenterLength
        {
            get { return _usCenterLength; }
            set { _usCenterLength = value; }
        }

        public double DSWingLength
        {
            get { return _dsWingLength; }
            set { _dsWingLength = value; }
        }

        public double DSCenterLength
        {
            get { return _dsCenterLength; }
            set { _dsCenterLength = value; }
        }

        /// <summary>
        /// Computed on each read from the four stored lengths; with the constructor defaults it is
        /// 300 + 300 + 300 + 300 = 1200. AutoLength is not taken into account.
        /// </summary>
        public double TotalLength
        {
            get { return _usWingLength + _usCenterLength + _dsWingLength + _dsCenterLength; }
        }

        /// <summary>
        /// The bracket properties only store and return values; none of them triggers a rebuild.
        /// </summary>
        public double BracketLength
        {
            get { return _bracketLength; }
            set { _bracketLength = value; }
        }

        public double BracketOffsetBottom
        {
            get { return _bracketOffsetBottom; }
            set { _bracketOffsetBottom = value; }
        }

        public double BracketOffsetTop
        {
            get { return _bracketOffsetTop; }
            set { _bracketOffsetTop = value; }
        }

        public ZoneTargets Upstream
        {
            get { return _upstream; }
        }

        public ZoneTargets Downstream
        {
            get { return _downstream; }
        }

        public MiraRa.esgPolygon UpstreamEdges
        {
            get { return _upstreamEdges; }
        }

        public MiraRa.esgPolygon DownstreamEdges
        {
            get { return _downstreamEdges; }
        }

        public MiraRa.esgPolygon CenterEdges
        {
            get { return _centerEdges; }
        }

        /// <summary>
        /// The setter replaces the list reference. Assigning null makes the query properties and
        /// SymmetricTargets throw NullReferenceException when they enumerate it.
        /// </summary>
        public List<ZoneTarget> ManualZoneTargets
        {
            get { return _manualZoneTargets; }
            set { _manualZoneTargets = value;} 
        }

        public List<ZoneTarget> AutoZoneTargets
        {
            get { return _autoZoneTargets; }
            set { _autoZoneTargets = value;}
        }

        /// <summary>
        /// Builds a new list on every read. Order: the center target if its builder is enabled,
        /// then TOFDs, transverses and SDHs for both streams, then the upstream weld groups, the
        /// downstream weld groups and finally the slots. Manual targets enter only through the
        /// group properties, and nothing removes duplicates. _wtStrip is not added, unlike in
        /// SymmetricTargets.
        /// </summary>
        public List<ZoneTarget> AllTargets
        {
            get
            {
                List<ZoneTarget> all = new List<ZoneTarget>();               
                if (CenterNotchBuilder.Enabled) all.Add(CenterNotch);
                all.AddRange(UpstreamTOFDs);
                all.AddRange(DownstreamTOFDs);
                all.AddRange(UpstreamTransverses);
                all.AddRange(DownstreamTransverses);
                all.AddRange(UpstreamSDHs);
                all.AddRange(DownstreamSDHs);
                all.AddRange(UpstreamFills);
                all.AddRange(UpstreamHotPasses);
                all.AddRange(UpstreamRootFills);
                all.AddRange(UpstreamCenterLines);
                all.AddRange(UpstreamCrossPenetrations);
                all.AddRange(UpstreamVolumetrics);
                all.AddRange(UpstreamVolumetricRoots);
                all.AddRange(UpstreamCapNotches);
                all.AddRange(UpstreamRootNotches);
                all.AddRange(DownstreamFills);
                all.AddRange(DownstreamHotPasses);
                all.AddRange(DownstreamRootFills);
                all.AddRange(DownstreamCenterLines);
                all.AddRange(DownstreamCrossPenetrations);
                all.AddRange(DownstreamVolumetrics);
                all.AddRange(DownstreamVolumetricRoots);
                all.AddRange(DownstreamCapNotches);
                all.AddRange(DownstreamRootNotches);
                all.AddRange(UpstreamSlots);
                all.AddRange(DownstreamSlots);

                return all;
            }
        }

        /// <summary>
        /// Differs from AllTargets in two ways. It takes only the upstream side of the weld groups
        /// and slots, while TOFDs, transverses and SDHs are taken from both streams. It then
        /// appends extra manual targets and _wtStrip.
        /// </summary>
        public List<ZoneTarget> SymmetricTargets
        {
            get
            {
                List<ZoneTarget> all = new List<ZoneTarget>();
                if (CenterNotchBuilder.Enabled) all.Add(CenterNotch);                
                all.AddRange(UpstreamTOFDs);
                all.AddRange(DownstreamTOFDs);
                all.AddRange(UpstreamTransverses);
                all.AddRange(DownstreamTransverses);
                all.AddRange(UpstreamSDHs);
                all.AddRange(DownstreamSDHs);
                all.AddRange(UpstreamFills);
                all.AddRange(UpstreamHotPasses);
                all.AddRange(UpstreamRootFills);
                all.AddRange(UpstreamCenterLines);
                all.AddRange(UpstreamCrossPenetrations);
                all.AddRange(UpstreamVolumetrics);
                all.AddRange(UpstreamVolumetricRoots);
                all.AddRange(UpstreamCapNotches);
                all.AddRange(UpstreamRootNotches);
                all.AddRange(UpstreamSlots);

                // Adds any manual target that is not flagged SymmetricCopy and is not already in
                // the list. This brings in manual targets whose stream or type none of the group
                // properties above selects, without adding the ones they already returned.
                foreach (ZoneTarget temp in _manualZoneTargets)
                {
                    if (!temp.SymmetricCopy && !all.Contains(temp))
                        all.Add(temp);
                }

                // The null check means the strip is listed only once the field has been assigned.
                if (_wtStrip != null)
                    all.Add(_wtStrip);

                return all;
            }
        }

        /// <summary>
        /// Groups AllTargets by exact Position, with keys in ascending order. Example: targets A at
        /// 10, B at -5 and C at 10 give the keys -5 → [B] and 10 → [A, C]. Targets sharing a
        /// position keep their AllTargets order.
        /// </summary>
        public SortedDictionary<Double, List<ZoneTarget>> AllTargetsOrderedDictionary
        {
            get
            {
                SortedDictionary<Double, List<ZoneTarget>> all = new SortedDictionary<Double, List<ZoneTarget>>();

                foreach (ZoneTarget target in AllTargets)
                {
                    if (!all.ContainsKey(target.Position))
                        all[target.Position] = new List<ZoneTarget>();

                    all[target.Position].Add(target);
                }                

                return all;
            }
        }

        /// <summary>
        /// Flattens the grouped dictionary, so targets come out in ascending Position order, and
        /// ties keep the order they had in AllTargets.
        /// </summary>
        public List<ZoneTarget> AllTargetsOrdered
        {
            get
            {
                List<ZoneTarget> all = new List<ZoneTarget>();

                foreach (List<ZoneTarget> pos in AllTargetsOrderedDictionary.Values)
                    all.AddRange(pos);

                return all;
            }
        }

        /// <summary>
        /// Returns the first automatic target whose stream and type are both Center. If there is
        /// none, it builds a center target from the center builder, completes it, stores it in
        /// _centerNotch and returns it. This fallback repeats on every read while no automatic
        /// center target exists.
        /// </summary>
        public ZoneTarget CenterNotch
        {
            get
            {
                foreach(ZoneTarget target in _autoZoneTargets)
                {
                    if (target.Stream == CalBlockSides.Center && target.Type == CalBlockTargetTypes.Center)
                        return target;
                }

                _centerNotch = _centerNotchBuilder.BuildCenter(this);
                _centerNotch.CompleteTarget();
                return _centerNotch;
            }
        }

        /// <summary>
        /// Merges the automatic and manual upstream Fill targets into a dictionary keyed by Name
        /// and ordered by SortPrefixedInts. The manual loop runs second, so for duplicate names the
        /// manual target wins. Example: automatic F1 and F2 plus a manual F2 give [F1, manual F2].
        /// A null Name makes SortedDictionary throw ArgumentNullException.
        /// </summary>
        public List<ZoneTarget> UpstreamFills
        {
            get
            {
                IComparer<String> comparer = new SortPrefixedInts();
                SortedDictionary<String, ZoneTarget> fills = new SortedDictionary<String, ZoneTarget>(comparer);

                foreach (ZoneTarget target in _autoZoneTargets)
                {
                    if (target.Stream == CalBlockSides.Upstream && target.Type == CalBlockTargetTypes.Fill)
                        fills[target.Name] = target;
                }

                foreach (ZoneTarget target in _manualZoneTargets)
                {
                    if (target.Stream == CalBlockSides.Upstream && target.Type == CalBlockTargetTypes.Fill)
                        fills[target.Name] = target;
                }

                return fills.Values.ToList();
            }
        }

        /// <summary>
        /// Same merge as UpstreamFills, selecting HotPass targets; manual entries replace automatic
        /// ones with the same name.
        /// </summary>
        public List<ZoneTarget> UpstreamHotPasses
        {
            get
            {
                IComparer<String> comparer = new SortPrefixedInts();
                SortedDictionary<String, ZoneTarget> fills = new SortedDictionary<String, ZoneTarget>(comparer);

                foreach (ZoneTarget target in _autoZoneTargets)
                {
                    if (target.Stream == CalBlockSides.Upstream && target.Type == CalBlockTargetTypes.HotPass)
                        fills[target.Name] = target;
                }

                foreach (ZoneTarget target in _manualZoneTargets)
                {
                    if (target.Stream == CalBlockSides.Upstream && target.Type == CalBlockTargetTypes.HotPass)
                        fills[target.Name] = target;
                }

                return fills.Values.ToList();
            }
        }

        /// <summary>
        /// Same merge as UpstreamFills, selecting RootFill targets.
        /// </summary>
        public List<ZoneTarget> UpstreamRootFills
        {
            get
            {
                IComparer<String> comparer = new SortPrefixedInts();
                SortedDictionary<String, ZoneTarget> fills = new SortedDictionary<String, ZoneTarget>(comparer);

                foreach (ZoneTarget target in _autoZoneTargets)
                {
                    if (target.Stream == CalBlockSides.Upstream && target.Type == CalBlockTargetTypes.RootFill)
                        fills[target.Name] = target;
                }

                foreach (ZoneTarget target in _manualZoneTargets)
                {
                    if (target.Stream == CalBlockSides.Upstream && target.Type == CalBlockTargetTypes.RootFill)
                        fills[target.Name] = target;
                }

                return fills.Values.ToList();
            }
        }

        /// <summary>
        /// Same merge as UpstreamFills, selecting CenterLine targets. The result is a new list
        /// built on each read, so changing it does not change either source list.
        /// </summary>
        public List<ZoneTarget> UpstreamCenterLines
        {
            get
            {
                IComparer<String> comparer = new SortPrefixedInts();
                SortedDictionary<String, ZoneTarget> fills = new SortedDictionary<String, ZoneTarget>(comparer);

                foreach (ZoneTarget target in _autoZoneTargets)
                {
                    if (target.Stream == CalBlockSides.Upstream && target.Type == CalBlockTargetTypes.CenterLine)
                        fills[target.Name] = target;
                }

                foreach (ZoneTarget target in _manualZoneTargets)
                {
                    if (target.Stream == CalBlockSides.Upstream && target.Type == CalBlockTargetTypes.CenterLine)
                        fills[target.Name] = target;
                }

                return fills.Values.ToList();
            }
        }
        #endregion
    }
}
