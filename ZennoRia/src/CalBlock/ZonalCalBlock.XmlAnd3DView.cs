/*
 * Saves and loads the zonal calibration block's settings as one XML element and draws the block as
 * extruded 3D geometry on a render surface. XMLNodeLoad reads attributes with a default for each.
 * It passes child elements to the matching builder by element name, calls BuildEdges, then
 * rebuilds the manual and auto target lists. BuildXMLNode writes the same attribute and element
 * names back, so a save then load restores the same settings; XMLFileLoad and XMLFileSave wrap the
 * two with a whole XmlDocument. Render3DView works out Z positions from the four segment lengths
 * and the PositionFrom setting, then adds weld, strip, bracket, block and target shapes to the
 * surface's layers.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Collections.Generic;


using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot.Entities;



using SYTAREX.Services;
using MiraRa;


namespace ZennoRia.CalBlock
{
    public partial class ZonalCalBlock
    {

        /// <summary>
        /// Overwrites this block's settings from the given element. Every attribute read here
        /// passes a default as its second argument, so an element that lacks newer attributes still
        /// loads and gets those defaults. Builders are loaded in place through their own
        /// XMLNodeLoad rather than replaced, so each builder field must already hold an object
        /// before this runs. BuildEdges is called only after all scalar settings are read and
        /// before the target lists are rebuilt.
        /// </summary>
        public void XMLNodeLoad(XmlElement nodeCalBlock)
        {
            // AutoGenerate and AutoLength both default to true when the attribute is missing.
            _autoGenerate = nodeCalBlock.GetAttributeBool("AutoGenerate", true);
            // Width and OverlapWidth set the X extent of the wings in Render3DView: the US wing
            // runs from -Width/2 to OverlapWidth and the DS wing from Width/2 to -OverlapWidth.
            _width = nodeCalBlock.GetAttributeDouble("Width", 0);
            _overlapWidth = nodeCalBlock.GetAttributeDouble("OverlapWidth", 0);
            _autoLength = nodeCalBlock.GetAttributeBool("AutoLength", true);
            // The four segment lengths lie end to end along Z in the order US wing, US center, DS
            // center, DS wing; Render3DView adds them up to place each segment.
            _usWingLength = nodeCalBlock.GetAttributeDouble("USWingLength", 0);
            _usCenterLength = nodeCalBlock.GetAttributeDouble("USCenterLength", 0);
            _dsCenterLength = nodeCalBlock.GetAttributeDouble("DSCenterLength", 0);
            _dsWingLength = nodeCalBlock.GetAttributeDouble("DSWingLength", 0);
            // When ZBlock is false, Render3DView mirrors the whole system layer horizontally at
            // the end of drawing.
            _zBlock = nodeCalBlock.GetAttributeBool("ZBlock", true);
            // Walks the direct children and casts each one to XmlElement, so the children are
            // expected to be elements; a comment or text node here would fail the cast and throw
            // InvalidCastException.
            foreach (XmlElement nodeBuilder in nodeCalBlock)
            {
                // Element names match exactly, with case, the names BuildXMLNode writes. Children
                // with other names, such as Details, USTargetPositions or ManualZoneTargets, fall
                // through this switch and are read further down.
                switch (nodeBuilder.Name)
                {
                    case "CenterNotchBuilder":
                        _centerNotchBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "CapNotch05Builder":
                        _capNotch05Builder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "CapNotch10Builder":
                        _capNotch10Builder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "CapNotchHazBuilder":
                        _capNotchHAZBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "RootNotch05Builder":
                        _rootNotch05Builder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "RootNotch10Builder":
                        _rootNotch10Builder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "RootNotch15Builder":
                        _rootNotch15Builder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "RootNotchHazBuilder":
                        _rootNotchHAZBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "FillsBuilder":
                        _fillsBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "VolumetricsBuilder":
                        _volumetricsBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "VolumetricRootsBuilder":
                        _volumetricRootsBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "HotPassBuilder":
                        _hotPassBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "RootFillsBuilder":
                        _rootFillsBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    // WTStripBuilder is listed here among the fill builders but saved in the misc
                    // group; the order of elements in the file does not matter because loading
                    // goes by name.
                    case "WTStripBuilder":
                        _wtStripBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    // There are three TOFD builders (OD, OD2, ID) and two transverse builders (OD,
                    // ID), each with its own element name.
                    case "TOFDODBuilder":
                        _TOFDODBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "TOFDOD2Builder":
                        _TOFDOD2Builder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "TOFDIDBuilder":
                        _TOFDIDBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "TransODBuilder":
                        _transODBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "TransIDBuilder":
                        _transIDBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    // The SDH builders are read here, but DisableAllBuilders does not reset them.
                    case "SDHODBuilder":
                        _sdhODBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "SDHIDBuilder":
                        _sdhIDBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                }
            }


            // Each target category has a pair of flags: one shows the targets and one shows their
            // dimensions. All of these pairs default to true.
            _notchesVisible = nodeCalBlock.GetAttributeBool("NotchesVisible", true);
            _notchesDimsVisible = nodeCalBlock.GetAttributeBool("NotchesDimsVisible", true);
           

            _fillsVisible = nodeCalBlock.GetAttributeBool("FillsVisible", true);
            _fillsDimsVisible = nodeCalBlock.GetAttributeBool("FillsDimsVisible", true);


            _volumetricsVisible = nodeCalBlock.GetAttributeBool("VolumetricsVisible", true);
            _volumetricsDimsVisible = nodeCalBlock.GetAttributeBool("VolumetricsDimsVisible", true);


            _TOFDVisible = nodeCalBlock.GetAttributeBool("TOFDVisible", true);
            _TOFDDimsVisible = nodeCalBlock.GetAttributeBool("TOFDDimsVisible", true);



            _transverseVisible = nodeCalBlock.GetAttributeBool("TransverseVisible", true);
            _transverseDimsVisible = nodeCalBlock.GetAttributeBool("TransverseDimsVisible", true);

            // Misc and slot visibility use the same pairing and the same true default as the
            // categories above.
            _miscVisible = nodeCalBlock.GetAttributeBool("MiscVisible", true);
            _miscDimsVisible = nodeCalBlock.GetAttributeBool("MiscDimsVisible", true);

            _slotVisible = nodeCalBlock.GetAttributeBool("SlotVisible", true);
            _slotDimsVisible = nodeCalBlock.GetAttributeBool("SlotDimsVisible", true);




            // AutoPositioning defaults to true. Further down it decides whether manual US/DS
            // target positions are read at all.
            _autoPositioning = nodeCalBlock.GetAttributeBool("AutoPositioning", true);
            _symmetrical = nodeCalBlock.GetAttributeBool("Symmetrical",false);


            // Notch overlap defaults to on. Fill and volumetric overlap default to off, each with
            // a threshold of 5.0 when the attribute is absent.
            _overlapNotches = nodeCalBlock.GetAttributeBool("OverlapNotches", true);
            _overlapFills = nodeCalBlock.GetAttributeBool("OverlapFills", false);
            _overlapFillsThreshold = nodeCalBlock.GetAttributeDouble("OverlapFillsThreshold", 5.0);
            _overlapVolumetrics = nodeCalBlock.GetAttributeBool("OverlapVolumetrics", false);
            _overlapVolumetricsThreshold = nodeCalBlock.GetAttributeDouble("OverlapVolumetricsThreshold", 5.0);



            // DimensionFromCenter is a boolean form of the setting: true maps to Center and false
            // to DS. It is read first so that a PositionFrom attribute, checked next, overrides it
            // when both are present. If neither attribute exists, _positionFrom keeps the value it
            // had before this call.
            if(nodeCalBlock.AttributeExists("DimensionFromCenter")==true)
            { 
                bool dimensionfromcenter = nodeCalBlock.GetAttributeBool("DimensionFromCenter", true);
                _positionFrom = dimensionfromcenter ? PositionFrom.Center : PositionFrom.DS;
            }
            if (nodeCalBlock.AttributeExists("PositionFrom")==true)
            {
                // The compare is exact and case-sensitive against the enum names that BuildXMLNode
                // writes with ToString. Any other string leaves _positionFrom unchanged.
                string posFrom = nodeCalBlock.GetAttribute("PositionFrom");
                if (posFrom == "US")
                    _positionFrom = PositionFrom.US;
                else if (posFrom == "DS")
                    _positionFrom = PositionFrom.DS;
                else if (posFrom == "Center")
                    _positionFrom = PositionFrom.Center;
            }

            // Both position maps are replaced on every load. With AutoPositioning on they stay
            // empty even if the file lists positions.
            _usTargetPositions = new Dictionary<string, double>();
            _dsTargetPositions = new Dictionary<string, double>();


            if (_autoPositioning == false)
            {
                XmlNode nodeUSTargetPositions = nodeCalBlock.SelectSingleNode("USTargetPositions");
                if (nodeUSTargetPositions != null)
                {
                    // Positions are keyed by the Name attribute. If a name repeats, the later
                    // Position wins; a missing Position reads as 0.
                    foreach (XmlElement child in nodeUSTargetPositions.SelectNodes("TargetPosition"))
                        _usTargetPositions[child.GetAttribute("Name")] = child.GetAttributeDouble("Position", 0);
                }
                XmlNode nodeDSTargetPositions = nodeCalBlock.SelectSingleNode("DSTargetPositions");
                if (nodeDSTargetPositions != null)
                {
                    // The DS map follows the same rules as the US map: keyed by Name, the last
                    // duplicate wins, and a missing Position reads as 0.
                    foreach (XmlElement child in nodeDSTargetPositions.SelectNodes("TargetPosition"))
                        _dsTargetPositions[child.GetAttribute("Name")] = child.GetAttributeDouble("Position", 0); ;
                }
            }



            // Weld drawing defaults to on and HAZ to off. For the position dimensions, only the OD
            // ones (US and DS) are on by default.
            _showWeld = nodeCalBlock.GetAttributeBool("ShowWeld", true);
            _showHAZ = nodeCalBlock.GetAttributeBool("ShowHAZ", false);
            _showUSODPositionDims = nodeCalBlock.GetAttributeBool("ShowUSODPositionDims", true);
            _showUSIDPositionDims = nodeCalBlock.GetAttributeBool("ShowUSIDPositionDims", false);
            _showDSODPositionDims = nodeCalBlock.GetAttributeBool("ShowDSODPositionDims", true);
            _showDSIDPositionDims = nodeCalBlock.GetAttributeBool("ShowDSIDPositionDims", false);
            _showNotchEdgeDims = nodeCalBlock.GetAttributeBool("ShowNotchEdgeDims", false);
            // SeparateStreams decides whether Render3DView draws the center as two polygons (US
            // and DS) or as one.
            _separateWings = nodeCalBlock.GetAttributeBool("SeparateWings", false);
            _separateStreams = nodeCalBlock.GetAttributeBool("SeparateStreams", false);


            // ShowOnMainSurface and HorizontalTopView both default to false.
            _showOnMainSurface = nodeCalBlock.GetAttributeBool("ShowOnMainSurface", false);
            _horizontalTopView = nodeCalBlock.GetAttributeBool("HorizontalTopView", false);

            // Free-text labels for the two sides, with "Upstream" and "Downstream" as defaults.
            _upstreamLabel = nodeCalBlock.GetAttributeString("UpstreamLabel", "Upstream");
            _downstreamLabel = nodeCalBlock.GetAttributeString("DownstreamLabel", "Downstream");

            // _positionOffsets is a two-level map keyed by a pair of target types. The outer key
            // must already exist for every type, or the indexer throws KeyNotFoundException; the
            // inner assignment adds or replaces. In the attribute names, FBH is FlatBottomHole,
            // Trans is Transverse, WT is WTStrip and Wing is WingEdge. Seven rows of seven give 49
            // spacing values, each defaulting to 0.0.
            _positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.Notch           ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.FlatBottomHole  ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.Center          ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.Transverse      ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.WTStrip         ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.WingEdge        ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.Edge            ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeEdge",    0.0);


			// This row holds spacings measured from a WingEdge to each target type, using the same
			// seven column keys as the Edge row.
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Notch           ] = nodeCalBlock.GetAttributeDouble("SpacingWingNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.FlatBottomHole  ] = nodeCalBlock.GetAttributeDouble("SpacingWingFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Center          ] = nodeCalBlock.GetAttributeDouble("SpacingWingCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Transverse      ] = nodeCalBlock.GetAttributeDouble("SpacingWingTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WTStrip         ] = nodeCalBlock.GetAttributeDouble("SpacingWingWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WingEdge        ] = nodeCalBlock.GetAttributeDouble("SpacingWingWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Edge            ] = nodeCalBlock.GetAttributeDouble("SpacingWingEdge",    0.0);


			// The WTStrip row uses the same seven columns.
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.Notch           ] = nodeCalBlock.GetAttributeDouble("SpacingWTNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.FlatBottomHole  ] = nodeCalBlock.GetAttributeDouble("SpacingWTFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.Center          ] = nodeCalBlock.GetAttributeDouble("SpacingWTCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.Transverse      ] = nodeCalBlock.GetAttributeDouble("SpacingWTTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.WTStrip         ] = nodeCalBlock.GetAttributeDouble("SpacingWTWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.WingEdge        ] = nodeCalBlock.GetAttributeDouble("SpacingWTWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.Edge            ] = nodeCalBlock.GetAttributeDouble("SpacingWTEdge",    0.0);


			// The Transverse row uses the same seven columns.
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.Notch        ] = nodeCalBlock.GetAttributeDouble("SpacingTransNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.FlatBottomHole] = nodeCalBlock.GetAttributeDouble("SpacingTransFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.Center       ] = nodeCalBlock.GetAttributeDouble("SpacingTransCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.Transverse   ] = nodeCalBlock.GetAttributeDouble("SpacingTransTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.WTStrip      ] = nodeCalBlock.GetAttributeDouble("SpacingTransWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.WingEdge     ] = nodeCalBlock.GetAttributeDouble("SpacingTransWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.Edge         ] = nodeCalBlock.GetAttributeDouble("SpacingTransEdge",    0.0);


            // The Center row uses the same seven columns.
            _positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.Notch          ] = nodeCalBlock.GetAttributeDouble("SpacingCenterNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.FlatBottomHole ] = nodeCalBlock.GetAttributeDouble("SpacingCenterFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.Center         ] = nodeCalBlock.GetAttributeDouble("SpacingCenterCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.Transverse     ] = nodeCalBlock.GetAttributeDouble("SpacingCenterTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.WTStrip        ] = nodeCalBlock.GetAttributeDouble("SpacingCenterWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.WingEdge       ] = nodeCalBlock.GetAttributeDouble("SpacingCenterWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.Edge           ] = nodeCalBlock.GetAttributeDouble("SpacingCenterEdge",    0.0);


			// The FlatBottomHole row uses the same seven columns.
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.Notch        ] = nodeCalBlock.GetAttributeDouble("SpacingFBHNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.FlatBottomHole] = nodeCalBlock.GetAttributeDouble("SpacingFBHFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.Center       ] = nodeCalBlock.GetAttributeDouble("SpacingFBHCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.Transverse   ] = nodeCalBlock.GetAttributeDouble("SpacingFBHTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.WTStrip      ] = nodeCalBlock.GetAttributeDouble("SpacingFBHWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.WingEdge     ] = nodeCalBlock.GetAttributeDouble("SpacingFBHWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.Edge         ] = nodeCalBlock.GetAttributeDouble("SpacingFBHEdge",    0.0);


			// The Notch row completes the matrix. BuildXMLNode writes all 49 names in the same row
			// order, so a round trip keeps every entry.
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.Notch        ] = nodeCalBlock.GetAttributeDouble("SpacingNotchNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.FlatBottomHole] = nodeCalBlock.GetAttributeDouble("SpacingNotchFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.Center       ] = nodeCalBlock.GetAttributeDouble("SpacingNotchCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.Transverse   ] = nodeCalBlock.GetAttributeDouble("SpacingNotchTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.WTStrip      ] = nodeCalBlock.GetAttributeDouble("SpacingNotchWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.WingEdge     ] = nodeCalBlock.GetAttributeDouble("SpacingNotchWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.Edge         ] = nodeCalBlock.GetAttributeDouble("SpacingNotchEdge",    0.0);







			// Brackets default to disabled, with length 30, both offsets 0, hole diameter 15, and
			// 15 for each of the eight hole placement values.
			_bracketEnabled      = nodeCalBlock.GetAttributeBool  ("BracketEnabled",     false);
			_bracketLength       = nodeCalBlock.GetAttributeDouble("BracketLength",     30.0);
			_bracketOffsetTop    = nodeCalBlock.GetAttributeDouble("BracketOffsetTop",   0);
			_bracketOffsetBottom = nodeCalBlock.GetAttributeDouble("BracketOffsetBottom",0);
			_bracketHoleDiameter = nodeCalBlock.GetAttributeDouble("BracketHoleDiameter",15.0);
			// In each of these names the first Inner/Outer picks which pair of bracket ends uses
			// the value in Render3DView, and the second picks the first or second hole of that
			// end. X measures along the rectangle's width and Y along its length.
			_bracketWInnerInnerX = nodeCalBlock.GetAttributeDouble("BracketWInnerInnerX",15.0);
			_bracketWInnerInnerY = nodeCalBlock.GetAttributeDouble("BracketWInnerInnerY",15.0);
			_bracketWInnerOuterX = nodeCalBlock.GetAttributeDouble("BracketWInnerOuterX",15.0);
			_bracketWInnerOuterY = nodeCalBlock.GetAttributeDouble("BracketWInnerOuterY",15.0);
			_bracketWOuterInnerX = nodeCalBlock.GetAttributeDouble("BracketWOuterInnerX",15.0);
			_bracketWOuterInnerY = nodeCalBlock.GetAttributeDouble("BracketWOuterInnerY",15.0);
			_bracketWOuterOuterX = nodeCalBlock.GetAttributeDouble("BracketWOuterOuterX",15.0);
			_bracketWOuterOuterY = nodeCalBlock.GetAttributeDouble("BracketWOuterOuterY",15.0);


            // The XML names ShowZones and ShowColors differ from the field names, and BuildXMLNode
            // uses the same XML names.
            _showReportZones        = nodeCalBlock.GetAttributeBool("ShowZones", true);
            _showReportColors       = nodeCalBlock.GetAttributeBool("ShowColors", true);
			// GetDefaultFrameTemplateFile is evaluated as an argument on every load, even when the
			// attribute is present.
			_reportFrameTemplate    = nodeCalBlock.GetAttributeString("ReportFrameTemplate", GetDefaultFrameTemplateFile());


			// Details is rebuilt on each load. If a Details child exists, every one of its
			// attributes is copied under its own name. Otherwise the twelve fixed keys below are
			// read from attributes on the block element itself, and each key is created even when
			// its attribute is absent.
			_details = new Dictionary<string, string>();
			XmlNode nodeDetails = nodeCalBlock.SelectSingleNode("Details");
			if (nodeDetails == null)
			{
				_details["Title"]    = nodeCalBlock.GetAttribute("Title"   );
				_details["Author"]   = nodeCalBlock.GetAttribute("Author"  );
				_details["Date"]     = nodeCalBlock.GetAttribute("Date"    );
				_details["Status"]   = nodeCalBlock.GetAttribute("Status"  );
				_details["Material"] = nodeCalBlock.GetAttribute("Material");
				_details["RevNo"]    = nodeCalBlock.GetAttribute("RevNo"   );
				_details["RevDate"]  = nodeCalBlock.GetAttribute("RevDate" );
				_details["RevIntl"]  = nodeCalBlock.GetAttribute("RevIntl" );
				_details["FileName"] = nodeCalBlock.GetAttribute("FileName");
				_details["Scale"]    = nodeCalBlock.GetAttribute("Scale"   );
				_details["PartNo"]   = nodeCalBlock.GetAttribute("PartNo"  );
				_details["Assembly"] = nodeCalBlock.GetAttribute("Assembly");
			}
			else
			{
				// Any attribute name on Details becomes a key, so report fields beyond the twelve
				// fixed ones survive a save and load.
				foreach (XmlAttribute attribute in nodeDetails.Attributes)
					_details[attribute.Name] = attribute.Value;
			}
			// The disclaimer defaults to an empty string.
			_reportDisclaimer = nodeCalBlock.GetAttributeString("ReportDisclaimer", "");


			// The list is replaced on each load. Every child node of RevisionHistories adds one
			// entry whatever its element name, with empty strings for missing attributes.
			_revisionHistories = new List<RevisionHistory>();
			XmlNode nodeRevisionHistories = nodeCalBlock.SelectSingleNode("RevisionHistories");
			if (nodeRevisionHistories != null)
			{
				foreach (XmlNode nodeRevision in nodeRevisionHistories.ChildNodes)
				{
					_revisionHistories.Add(new RevisionHistory(
						nodeRevision.GetAttribute("Description", ""),
						nodeRevision.GetAttribute("Author"     , ""),
						nodeRevision.GetAttribute("Date"       , "")
					));
				}
			}

            // Runs once all block settings above are in place and before the manual and auto
            // target lists are rebuilt.
            BuildEdges();



            // The manual list is replaced on each load. The ManualZoneTargets element is
            // preferred, and ManualAutoTargets is read only when it is absent.
            _manualZoneTargets = new List<ZoneTarget>();
            XmlNode nodeManualAutoTargets = nodeCalBlock.SelectSingleNode("ManualZoneTargets");
            if(nodeManualAutoTargets==null)
                nodeManualAutoTargets = nodeCalBlock.SelectSingleNode("ManualAutoTargets");
            if (nodeManualAutoTargets != null)
            {
                // ZoneTarget children are all added before AutoTarget children, so the list order
                // groups them by element name rather than following document order.
                foreach (XmlElement child in nodeManualAutoTargets.SelectNodes("ZoneTarget"))
                    _manualZoneTargets.Add(ZoneTarget.XMLLoad(child));


                foreach (XmlElement child in nodeManualAutoTargets.SelectNodes("AutoTarget"))
                    _manualZoneTargets.Add(ZoneTarget.XMLLoad(child));
            }
            // The auto list is cleared and refilled only when an AutoZoneTargets element exists;
            // otherwise the auto targets already held are kept. The list is cleared rather than
            // reassigned, so _autoZoneTargets must already be non-null.
            XmlNode nodeAutoZoneTargets = nodeCalBlock.SelectSingleNode("AutoZoneTargets");
            if (nodeAutoZoneTargets != null)
            {
                _autoZoneTargets.Clear();
                foreach (XmlElement child in nodeAutoZoneTargets.SelectNodes("ZoneTarget"))
                    _autoZoneTargets.Add(ZoneTarget.XMLLoad(child));
            }



        }

        /// <summary>
        /// Loads the whole file, finds the ZonalCalBlock element and passes it to XMLNodeLoad. A
        /// missing file or malformed XML throws from XmlDocument.Load before any field changes.
        /// </summary>
        public void XMLFileLoad(string FileSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileSpec);
            XmlElement nodeCalBlock = sytarexXML.FindNode(doc, "ZonalCalBlock", false);
            XMLNodeLoad(nodeCalBlock);
        }

        /// <summary>
        /// Creates the block element in the given document but does not attach it; the caller
        /// appends it, as XMLFileSave does. Attribute and element names mirror those XMLNodeLoad
        /// reads. A builder that is null is left out here, and loading then leaves that builder's
        /// settings as they were.
        /// </summary>
        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            var retVal = doc.CreateElement("ZonalCalBlock");

            //autogenerate
            sytarexXML.AddAttribute(retVal, "AutoGenerate", _autoGenerate);

            // Geometry and segment lengths are written first. Attribute order does not affect
            // loading.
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

            // Seven visibility pairs are written, one per category, matching the pairs read on
            // load.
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

            // PositionFrom is written as the enum member name. The loader accepts only "US", "DS"
            // and "Center", so renaming an enum member would stop that value loading back. The
            // older DimensionFromCenter attribute is never written.
            sytarexXML.AddAttribute(retVal, "PositionFrom", _positionFrom.ToString());
            sytarexXML.AddAttribute(retVal, "AutoPositioning", _autoPositioning);
            sytarexXML.AddAttribute(retVal, "Symmetrical", _symmetrical);

            // Overlap flags and their thresholds are written under the same names they are read
            // from.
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
                // These lists are written only when AutoPositioning is off, which matches the
                // loader reading them only in that case. Both container elements are written even
                // when a map is empty.
                foreach (var kvp in _usTargetPositions)
                {
                    var xmlPos = sytarexXML.AddElement(xmlUS, "TargetPosition");
                    sytarexXML.AddAttribute(xmlPos, "Name", kvp.Key);
                    sytarexXML.AddAttribute(xmlPos, "Position", kvp.Value);
                }
                var xmlDS = sytarexXML.AddElement(retVal, "DSTargetPositions");
                // DS positions are written the same way, one TargetPosition per map entry.
                foreach (var kvp in _dsTargetPositions)
                {
                    var xmlPos = sytarexXML.AddElement(xmlDS, "TargetPosition");
                    sytarexXML.AddAttribute(xmlPos, "Name", kvp.Key);
                    sytarexXML.AddAttribute(xmlPos, "Position", kvp.Value);
                }
            }

            // Display flags are written under the same names XMLNodeLoad reads, including
            // SeparateStreams, which decides how Render3DView splits the center.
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

            // Both side labels are written as plain strings.
            sytarexXML.AddAttribute(retVal, "UpstreamLabel", _upstreamLabel);
            sytarexXML.AddAttribute(retVal, "DownstreamLabel", _downstreamLabel);

            //spacing data
            sytarexXML.AddAttribute(retVal, "SpacingEdgeNotch", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Notch]);
            // The 49 spacing values are written as 7 rows, in the same row and column order as the
            // load.
            sytarexXML.AddAttribute(retVal, "SpacingEdgeFBH", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeCenter", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeTrans", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeWT", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeWing", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingEdgeEdge", _positionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Edge]);

            // The WingEdge row.
            sytarexXML.AddAttribute(retVal, "SpacingWingNotch", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingWingFBH", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingWingCenter", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingWingTrans", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingWingWT", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingWingWing", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingWingEdge", _positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Edge]);

            // The WTStrip row.
            sytarexXML.AddAttribute(retVal, "SpacingWTNotch", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingWTFBH", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingWTCenter", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingWTTrans", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingWTWT", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingWTWing", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingWTEdge", _positionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Edge]);

            // The Transverse row.
            sytarexXML.AddAttribute(retVal, "SpacingTransNotch", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingTransFBH", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingTransCenter", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingTransTrans", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingTransWT", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingTransWing", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingTransEdge", _positionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Edge]);

            // The Center row.
            sytarexXML.AddAttribute(retVal, "SpacingCenterNotch", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterFBH", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterCenter", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterTrans", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterWT", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterWing", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingCenterEdge", _positionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Edge]);

            // The FlatBottomHole row.
            sytarexXML.AddAttribute(retVal, "SpacingFBHNotch", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHFBH", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHCenter", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHTrans", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHWT", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHWing", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingFBHEdge", _positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Edge]);

            // The Notch row.
            sytarexXML.AddAttribute(retVal, "SpacingNotchNotch", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Notch]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchFBH", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.FlatBottomHole]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchCenter", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Center]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchTrans", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Transverse]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchWT", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.WTStrip]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchWing", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.WingEdge]);
            sytarexXML.AddAttribute(retVal, "SpacingNotchEdge", _positionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Edge]);

            //bracket
            sytarexXML.AddAttribute(retVal, "BracketEnabled", _bracketEnabled);
            // All bracket values are written even when the bracket is disabled, so they are kept
            // for when it is turned back on.
            sytarexXML.AddAttribute(retVal, "BracketLength", _bracketLength);
            sytarexXML.AddAttribute(retVal, "BracketOffsetTop", _bracketOffsetTop);
            sytarexXML.AddAttribute(retVal, "BracketOffsetBottom", _bracketOffsetBottom);
            sytarexXML.AddAttribute(retVal, "BracketHoleDiameter", _bracketHoleDiameter);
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
            // ShowColors and the frame template path are written under the names the loader reads.
            sytarexXML.AddAttribute(retVal, "ShowColors", _showReportColors);
            sytarexXML.AddAttribute(retVal, "ReportFrameTemplate", _reportFrameTemplate);
            // Details is always written as a child element, so a saved file always reloads through
            // the Details branch and never through the fixed block attributes. Entries with a null
            // or empty key are skipped because an XML attribute needs a name.
            var xmlDetails = sytarexXML.AddElement(retVal, "Details");
            foreach (var kvp in _details)
            {
                if (!string.IsNullOrEmpty(kvp.Key))
                    sytarexXML.AddAttribute(xmlDetails, kvp.Key, kvp.Value);
            }
            // The RevisionHistories element is always written, holding one RevisionHistory element
            // per entry in list order.
            var xmlRevs = sytarexXML.AddElement(retVal, "RevisionHistories");
            foreach (var item in _revisionHistories)
            {
                var xmlRev = sytarexXML.AddElement(xmlRevs, "RevisionHistory");
                sytarexXML.AddAttribute(xmlRev, "Description", item.Description);
                sytarexXML.AddAttribute(xmlRev, "Author", item.Author);
                sytarexXML.AddAttribute(xmlRev, "Date", item.Date);
            }
            // The disclaimer is written last among the report attributes.
            sytarexXML.AddAttribute(retVal, "ReportDisclaimer", _reportDisclaimer);

            //save manual
            var manTargets = sytarexXML.AddElement(retVal, "ManualZoneTargets");
            // Each manual target writes itself into the ManualZoneTargets element through its own
            // XmlSave.
            foreach (var target in _manualZoneTargets)
                target.XmlSave(manTargets);
            //save auto
            var autoTargets = sytarexXML.AddElement(retVal, "AutoZoneTargets");
            // The AutoZoneTargets element is filled from AllTargets rather than from
            // _autoZoneTargets. On load, that element's ZoneTarget children are read back into
            // _autoZoneTargets.
            foreach (var target in AllTargets)
                target.XmlSave(autoTargets);

            // The element is returned unattached; the caller decides where it goes in the
            // document.
            return retVal;
        }

        /// <summary>
        /// Draws the block on the surface. X runs across the width, Y is height with the top face
        /// at 0 and the material going down to -Thickness, and Z runs along the length through
        /// ExtrudeZ (start) and ExtrudeDepth (length). Shapes are added in a fixed order: weld,
        /// strips, brackets, wings and center, then targets. The last step may mirror everything.
        /// </summary>
        public void Render3DView(RenderSurface surface)
        {
            // X extents, for Width 100 and OverlapWidth 10: the US wing spans -50 to 10, the DS
            // wing spans -10 to 50, and the center spans -50 to 50.
            var usWingStart = -_width / 2.0;
            var usWingEnd = _overlapWidth;
            var dsWingStart = _width / 2.0;
            var dsWingEnd = -_overlapWidth;
            // With US or DS positioning, Z starts at 0 at the US end. For lengths 50, 30, 30, 50
            // this gives usWingZ 0, usCenterZ 50, dsWingZ 110 (start of the DS wing) and dsCenterZ
            // 160 (the far end of the block).
            var usWingZ = 0.0;
            var dsWingZ = _usWingLength + _usCenterLength + _dsCenterLength;
            var usCenterZ = _usWingLength;
            var dsCenterZ = _usWingLength + _usCenterLength + _dsCenterLength + _dsWingLength;

            // With Center positioning, Z = 0 sits at the US/DS center boundary. For the same 50,
            // 30, 30, 50 lengths: usWingZ -80, usCenterZ -30, dsWingZ 30 and dsCenterZ 80.
            if (_positionFrom == PositionFrom.Center)
            {
                usWingZ = -(_usCenterLength + _usWingLength);
                dsWingZ = _dsCenterLength;
                usCenterZ = -_usCenterLength;
                dsCenterZ = _dsWingLength + _dsCenterLength;
            }

            // stripLength stays 0 when there is no strip, so the weld and wing extrusions below
            // keep their full lengths.
            double stripLength = 0.0;
            if (_wtStrip != null)
                stripLength = _wtStrip.Length;

            // Weld geometry and HAZ shapes both go into the system layer, so the extrusion loop
            // below reaches them.
            if (ShowWeld)
                surface.Layers.SystemLayer.Add(Controller.Document.SubjectPiece.WeldGeometry);
            if (ShowHAZ)
                Controller.Document.SubjectPiece.RenderHAZToLayer(surface.Layers.SystemLayer, false, true);

            // Sets every item already in the system layer to span the block minus one strip length
            // at each end. With lengths 50, 30, 30, 50 and a strip length of 10, each item starts
            // at Z 10 with depth 140, ending at 150. This loop must run before the strips,
            // brackets and block polygons are added, or it would overwrite their extrusions too.
            foreach (var item in surface.Layers.SystemLayer)
            {
                item.ExtrudeZ = usWingZ + stripLength;
                item.ExtrudeDepth = USWingLength + USCenterLength + DSCenterLength + DSWingLength - (stripLength * 2);
            }

            // Strips are drawn at both ends, down to _wtStrip.Depth below the top face, with the
            // same X spans as the wings. In the example above the US strip covers Z 0 to 10 and
            // the DS strip covers 150 to 160, ending at the block's far end.
            if (_wtStrip != null)
            {
                var stripUS = new esgPolygon();
                stripUS.AddPoint(usWingStart, 0.0);
                stripUS.AddPoint(usWingEnd, 0.0);
                stripUS.AddPoint(usWingEnd, -_wtStrip.Depth);
                stripUS.AddPoint(usWingStart, -_wtStrip.Depth);
                stripUS.ClosePolygon();
                stripUS.ExtrudeZ = usWingZ;
                stripUS.ExtrudeDepth = _wtStrip.Length;
                surface.Layers.SystemLayer.Add(stripUS);

                var stripDS = new esgPolygon();
                stripDS.AddPoint(dsWingEnd, 0.0);
                stripDS.AddPoint(dsWingStart, 0.0);
                stripDS.AddPoint(dsWingStart, -_wtStrip.Depth);
                stripDS.AddPoint(dsWingEnd, -_wtStrip.Depth);
                stripDS.ClosePolygon();
                stripDS.ExtrudeZ = dsCenterZ - stripLength;
                stripDS.ExtrudeDepth = stripLength;
                surface.Layers.SystemLayer.Add(stripDS);
            }

            // Bracket blocks are drawn in the X–Y cross-section from BracketOffsetTop down to
            // -(Thickness - BracketOffsetBottom). Each is extruded BracketLength in Z at one of
            // four places: after dsWingZ, before usWingZ, after the block end, and before
            // usCenterZ.
            if (BracketEnabled)
            {
                var bracketMaterialY = BracketOffsetTop;
                var bracketMaterialHeight = Thickness - BracketOffsetBottom;

                // Create 4 ends
                var RectangleUSWingUpDS = new esgRectangle(usWingStart, bracketMaterialY, dsWingEnd, -bracketMaterialHeight);
                RectangleUSWingUpDS.ExtrudeZ = dsWingZ;
                RectangleUSWingUpDS.ExtrudeDepth = BracketLength;
                var RectangleUSWingUpUS = new esgRectangle(usWingStart, bracketMaterialY, usWingEnd, -bracketMaterialHeight);
                RectangleUSWingUpUS.ExtrudeZ = usWingZ - BracketLength;
                RectangleUSWingUpUS.ExtrudeDepth = BracketLength;

                var RectangleDSWingUpDS = new esgRectangle(dsWingStart, bracketMaterialY, dsWingEnd, -bracketMaterialHeight);
                RectangleDSWingUpDS.ExtrudeZ = dsCenterZ;
                RectangleDSWingUpDS.ExtrudeDepth = BracketLength;
                var RectangleDSWingUpUS = new esgRectangle(dsWingStart, bracketMaterialY, usWingEnd, -bracketMaterialHeight);
                RectangleDSWingUpUS.ExtrudeZ = usCenterZ - BracketLength;
                RectangleDSWingUpUS.ExtrudeDepth = BracketLength;

                #region Adding Rectangles as layers
                foreach (var rect in new[] { RectangleUSWingUpDS, RectangleUSWingUpUS, RectangleDSWingUpDS, RectangleDSWingUpUS })
                {
                    // Inserting at index 0 puts the brackets ahead of the items already in the
                    // layer. The extrusion loop has already run, so their Z values stay as set.
                    surface.Layers.SystemLayer.Insert(0, rect);
                }
                #endregion

                // These four rectangles use plan coordinates, X against Z, with Y holding the Z
                // range. They are never added to a layer and only serve to place the holes.
                var RectangleUSWingUpDSCoordinates = new esgRectangle(usWingStart, dsWingZ, dsWingEnd, dsWingZ + BracketLength);
                var RectangleUSWingUpUSCoordinates = new esgRectangle(usWingStart, usWingZ, usWingEnd, usWingZ - BracketLength);
                var RectangleDSWingUpDSCoordinates = new esgRectangle(dsWingStart, dsCenterZ, dsWingEnd, dsCenterZ + BracketLength);
                var RectangleDSWingUpUSCoordinates = new esgRectangle(dsWingStart, usCenterZ, usWingEnd, usCenterZ - BracketLength);

                // holeDiameter holds half of BracketHoleDiameter and is passed as the circle size;
                // 15 gives 7.5.
                var holeDiameter = BracketHoleDiameter / 2;

                // For each bracket end, Up measures hole Y positions down from Top rather than up
                // from Bottom, and Right measures the first hole's X from Left rather than from
                // Right. The first and third entries take the WInner values and the other two take
                // the WOuter values.
                var Coords = new[]{
                    new {Rect = RectangleUSWingUpDSCoordinates, Up = false, Right = true, Both = false, innerX = BracketWInnerInnerX, innerY = BracketWInnerInnerY, outerX = BracketWInnerOuterX, outerY = BracketWInnerOuterY},
                    new {Rect = RectangleUSWingUpUSCoordinates, Up = true, Right = false, Both = false, innerX = BracketWOuterInnerX, innerY = BracketWOuterInnerY, outerX = BracketWOuterOuterX, outerY = BracketWOuterOuterY},
                    new {Rect = RectangleDSWingUpUSCoordinates, Up = false, Right = false, Both = true, innerX = BracketWInnerInnerX, innerY = BracketWInnerInnerY, outerX = BracketWInnerOuterX, outerY = BracketWInnerOuterY},
                    new {Rect = RectangleDSWingUpDSCoordinates, Up = true, Right = true, Both = true, innerX = BracketWOuterInnerX, innerY = BracketWOuterInnerY, outerX = BracketWOuterOuterX, outerY = BracketWOuterOuterY}
                };
                // Two rotations, -90° about X and 180° about Y, are multiplied in this order and
                // the result is applied to every hole. Swapping the order gives a different
                // transform in general.
                var matrix = new Rotation(-Math.PI / 2, Vector3D.AxisX) * new Rotation(Math.PI, Vector3D.AxisY);
                // startingWidthZ is the full bracket height and becomes each hole's extrusion
                // depth. startingRectangleZ is then the bracket's lower face. With Thickness 20,
                // top 5 and bottom 2: height 23 and start 5 - 23 = -18, which equals -(20 - 2).
                var startingWidthZ = Thickness + BracketOffsetTop - BracketOffsetBottom;
                var startingRectangleZ = bracketMaterialY - startingWidthZ;

                foreach (var item in Coords)
                {
                    var rect = item.Rect;
                    // Example: with Up true, Top 0 and innerY 15, the first hole sits at y = -15.
                    // With Up false and Bottom 110, it sits at 125.
                    var y1 = item.Up ? (rect.Top - item.innerY) : rect.Bottom + item.innerY;
                    var y2 = item.Up ? (rect.Top - item.outerY) : rect.Bottom + item.outerY;

                    // The two holes are measured from opposite sides. When Right is true, the
                    // first hole is innerX in from Left and the second is outerX in from Right;
                    // when Right is false, the sides swap.
                    var x1Holes = item.Right ? (rect.Left + item.innerX) : (rect.Right - item.innerX);
                    var x2Holes = !item.Right ? (rect.Left + item.outerX) : (rect.Right - item.outerX);

                    // Right hole
                    var circleRight = new esgCircle(new esgPoint(x1Holes, y1), holeDiameter);
                    circleRight.ExtrudeZ = startingRectangleZ;
                    circleRight.ExtrudeDepth = startingWidthZ;
                    circleRight.Matrix3DTransform = matrix;

                    // Left hole
                    var circleLeft = new esgCircle(new esgPoint(x2Holes, y2), holeDiameter);
                    circleLeft.ExtrudeZ = startingRectangleZ;
                    circleLeft.ExtrudeDepth = startingWidthZ;
                    circleLeft.Matrix3DTransform = matrix;

                    // Holes go into CurrentLayer rather than SystemLayer, so the FlipH applied to
                    // SystemLayer at the end of this method does not move them.
                    surface.Layers.CurrentLayer.Insert(0, circleRight);
                    surface.Layers.CurrentLayer.Insert(0, circleLeft);
                }
            }

            // The US wing runs full thickness and starts after the strip. In the example it spans
            // Z 10 to 50 (start 10, depth 50 - 10).
            var usWingPolygon = new esgPolygon();
            usWingPolygon.AddPoint(usWingStart, 0.0);
            usWingPolygon.AddPoint(usWingEnd, 0.0);
            usWingPolygon.AddPoint(usWingEnd, -Thickness);
            usWingPolygon.AddPoint(usWingStart, -Thickness);
            usWingPolygon.ClosePolygon();
            usWingPolygon.ExtrudeZ = usWingZ + stripLength;
            usWingPolygon.ExtrudeDepth = USWingLength - stripLength;
            surface.Layers.SystemLayer.Add(usWingPolygon);


            // Both branches cover the same Z range, usCenterZ to usCenterZ + USCenterLength +
            // DSCenterLength (50 to 110 in the example). Separate streams just split it into two
            // polygons at the US/DS boundary.
            if (_separateStreams)
            {
                var usCenterPolygon = new esgPolygon();
                usCenterPolygon.AddPoint(usWingStart, 0.0);
                usCenterPolygon.AddPoint(dsWingStart, 0.0);
                usCenterPolygon.AddPoint(dsWingStart, -Thickness);
                usCenterPolygon.AddPoint(usWingStart, -Thickness);
                usCenterPolygon.ClosePolygon();
                usCenterPolygon.ExtrudeZ = usCenterZ;
                usCenterPolygon.ExtrudeDepth = USCenterLength;
                surface.Layers.SystemLayer.Add(usCenterPolygon);

                var dsCenterPolygon = new esgPolygon();
                dsCenterPolygon.AddPoint(usWingStart, 0.0);
                dsCenterPolygon.AddPoint(dsWingStart, 0.0);
                dsCenterPolygon.AddPoint(dsWingStart, -Thickness);
                dsCenterPolygon.AddPoint(usWingStart, -Thickness);
                dsCenterPolygon.ClosePolygon();
                dsCenterPolygon.ExtrudeZ = usCenterZ + USCenterLength;
                dsCenterPolygon.ExtrudeDepth = DSCenterLength;
                surface.Layers.SystemLayer.Add(dsCenterPolygon);
            }
            else
            {
                // A single polygon over both center lengths, used when streams are not separated.
                var fullCenterPolygon = new esgPolygon();
                fullCenterPolygon.AddPoint(usWingStart, 0.0);
                fullCenterPolygon.AddPoint(dsWingStart, 0.0);
                fullCenterPolygon.AddPoint(dsWingStart, -Thickness);
                fullCenterPolygon.AddPoint(usWingStart, -Thickness);
                fullCenterPolygon.ClosePolygon();
                fullCenterPolygon.ExtrudeZ = usCenterZ;
                fullCenterPolygon.ExtrudeDepth = USCenterLength + DSCenterLength;
                surface.Layers.SystemLayer.Add(fullCenterPolygon);
            }

            // The DS wing stops one strip length short of the block end, leaving that space to the
            // DS strip. In the example it spans 110 to 150.
            var dsWingPolygon = new esgPolygon();
            dsWingPolygon.AddPoint(dsWingEnd, 0.0);
            dsWingPolygon.AddPoint(dsWingStart, 0.0);
            dsWingPolygon.AddPoint(dsWingStart, -Thickness);
            dsWingPolygon.AddPoint(dsWingEnd, -Thickness);
            dsWingPolygon.ClosePolygon();
            dsWingPolygon.ExtrudeZ = dsWingZ;
            dsWingPolygon.ExtrudeDepth = DSWingLength - stripLength;
            surface.Layers.SystemLayer.Add(dsWingPolygon);

            // Each target's SideTarget is added. When it has a Primative, that shape is added
            // instead of the target object itself.
            foreach (var zone in AllTargets)
            {
                var g = zone.SideTarget;

                if (g.Primative != null)
                    surface.Layers.SystemLayer.Add(g.Primative);
                else surface.Layers.SystemLayer.Add(g);
            }

            // The mirror runs last so that it applies to every shape added to the system layer
            // above.
            if (!ZBlock)
                surface.Layers.SystemLayer.FlipH(new esgPoint(0.0, 0.0));
        }

        /// <summary>
        /// Sets Enabled to false on 18 builders. _centerNotchBuilder, _sdhODBuilder and
        /// _sdhIDBuilder are not in this list and keep their current state. Each listed builder
        /// must be non-null.
        /// </summary>
        public void DisableAllBuilders()
        {
            _capNotch05Builder.Enabled = false;
            _capNotch10Builder.Enabled = false;
            _capNotchHAZBuilder.Enabled = false;
            _rootNotch05Builder.Enabled = false;
            _rootNotch10Builder.Enabled = false;
            _rootNotch15Builder.Enabled = false;
            _rootNotchHAZBuilder.Enabled = false;
            _fillsBuilder.Enabled = false;
            _hotPassBuilder.Enabled = false;
            _rootFillsBuilder.Enabled = false;
            _volumetricsBuilder.Enabled = false;
            _volumetricRootsBuilder.Enabled = false;
            _TOFDIDBuilder.Enabled = false;
            _TOFDODBuilder.Enabled = false;
            _TOFDOD2Builder.Enabled = false;
            _transODBuilder.Enabled = false;
            _transIDBuilder.Enabled = false;
            _wtStripBuilder.Enabled = false;
        }

        /// <summary>
        /// Removes the target from whichever of the manual and auto lists holds it, or from both.
        /// List.Remove matches by Equals and removes only the first match, and a target in neither
        /// list leaves both lists unchanged.
        /// </summary>
        public void RemoveTarget(ZoneTarget target)
        {
            if (_manualZoneTargets.Contains(target))
                _manualZoneTargets.Remove(target);
            if (_autoZoneTargets.Contains(target))
                _autoZoneTargets.Remove(target);
        }

        /// <summary>
        /// Builds a new document whose root is the element from BuildXMLNode, which is the element
        /// XMLFileLoad looks for, and writes it to the path, overwriting any existing file.
        /// </summary>
        public void XMLFileSave(string FileSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(BuildXMLNode(doc));
            doc.Save(FileSpec);
        }


    }

}
