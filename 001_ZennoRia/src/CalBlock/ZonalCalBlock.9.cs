using System.Xml;
using System.Reflection;
using System.Collections.Generic;


using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot.Entities;


using ClusterTool.Service;
using ZennoRia.Service;
using ZennoRia.Field;

using SYTAREX.Services;


namespace ZennoRia.CalBlock
{
    public partial class ZonalCalBlock
    {

        /// <summary>
        /// Reads the whole block design from a ZonalCalBlock element. Every attribute and child is
        /// optional, and a missing attribute takes the default written beside it. The position
        /// tables, details, revision history and manual zone targets are rebuilt from scratch.
        /// Builders whose element is absent keep their current state.
        /// </summary>
        public void XMLNodeLoad(XmlElement nodeCalBlock)
        {
            // Block dimensions default to 0 when absent. AutoGenerate, AutoLength and ZBlock
            // default to true.
            _autoGenerate = nodeCalBlock.GetAttributeBool("AutoGenerate", true);
            _width = nodeCalBlock.GetAttributeDouble("Width", 0);
            _overlapWidth = nodeCalBlock.GetAttributeDouble("OverlapWidth", 0);
            _autoLength = nodeCalBlock.GetAttributeBool("AutoLength", true);
            _usWingLength = nodeCalBlock.GetAttributeDouble("USWingLength", 0);
            _usCenterLength = nodeCalBlock.GetAttributeDouble("USCenterLength", 0);
            _dsCenterLength = nodeCalBlock.GetAttributeDouble("DSCenterLength", 0);
            _dsWingLength = nodeCalBlock.GetAttributeDouble("DSWingLength", 0);
            _zBlock = nodeCalBlock.GetAttributeBool("ZBlock", true);
            // Each child is cast to XmlElement by the foreach, so this element should hold only
            // child elements. Unknown element names fall through the switch and are ignored.
            foreach (XmlElement nodeBuilder in nodeCalBlock)
            {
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
                    case "WTStripBuilder":
                        _wtStripBuilder.XMLNodeLoad(nodeBuilder);
                        break;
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
                    case "SDHODBuilder":
                        _sdhODBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                    case "SDHIDBuilder":
                        _sdhIDBuilder.XMLNodeLoad(nodeBuilder);
                        break;
                }
            }


            // Each target group has a visibility flag and a dimension-visibility flag. All of them
            // default to true.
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

            _miscVisible = nodeCalBlock.GetAttributeBool("MiscVisible", true);
            _miscDimsVisible = nodeCalBlock.GetAttributeBool("MiscDimsVisible", true);

            _slotVisible = nodeCalBlock.GetAttributeBool("SlotVisible", true);
            _slotDimsVisible = nodeCalBlock.GetAttributeBool("SlotDimsVisible", true);




            _autoPositioning = nodeCalBlock.GetAttributeBool("AutoPositioning", true);
            // Unlike the neighbouring flags, Symmetrical defaults to false when the attribute is
            // absent.
            _symmetrical = nodeCalBlock.GetAttributeBool("Symmetrical",false);


            _overlapNotches = nodeCalBlock.GetAttributeBool("OverlapNotches", true);
            _overlapFills = nodeCalBlock.GetAttributeBool("OverlapFills", false);
            // Both thresholds default to 5.0. They are read even when the matching overlap flag is
            // false, so they survive a load and save round trip.
            _overlapFillsThreshold = nodeCalBlock.GetAttributeDouble("OverlapFillsThreshold", 5.0);
            _overlapVolumetrics = nodeCalBlock.GetAttributeBool("OverlapVolumetrics", false);
            _overlapVolumetricsThreshold = nodeCalBlock.GetAttributeDouble("OverlapVolumetricsThreshold", 5.0);



            // DimensionFromCenter is read before PositionFrom, so PositionFrom wins when both
            // exist. True maps to Center and false to DS. With neither attribute, _positionFrom
            // keeps whatever value it had before this load.
            if(nodeCalBlock.AttributeExists("DimensionFromCenter")==true)
            { 
                bool dimensionfromcenter = nodeCalBlock.GetAttributeBool("DimensionFromCenter", true);
                _positionFrom = dimensionfromcenter ? PositionFrom.Center : PositionFrom.DS;
            }
            if (nodeCalBlock.AttributeExists("PositionFrom")==true)
            {
                string posFrom = nodeCalBlock.GetAttribute("PositionFrom");
                // Matching is exact and case-sensitive. Any other text leaves the value set by
                // DimensionFromCenter, or the previous one.
                if (posFrom == "US")
                    _positionFrom = PositionFrom.US;
                else if (posFrom == "DS")
                    _positionFrom = PositionFrom.DS;
                else if (posFrom == "Center")
                    _positionFrom = PositionFrom.Center;
            }

            // Both tables are emptied on every load, so with AutoPositioning on they stay empty
            // even if the file lists positions.
            _usTargetPositions = new Dictionary<string, double>();
            _dsTargetPositions = new Dictionary<string, double>();


            if (_autoPositioning == false)
            {
                XmlNode nodeUSTargetPositions = nodeCalBlock.SelectSingleNode("USTargetPositions");
                if (nodeUSTargetPositions != null)
                {
                    // Assignment through the indexer lets a repeated Name overwrite the earlier
                    // entry instead of throwing. A missing Position reads as 0.
                    foreach (XmlElement child in nodeUSTargetPositions.SelectNodes("TargetPosition"))
                        _usTargetPositions[child.GetAttribute("Name")] = child.GetAttributeDouble("Position", 0);
                }
                XmlNode nodeDSTargetPositions = nodeCalBlock.SelectSingleNode("DSTargetPositions");
                if (nodeDSTargetPositions != null)
                {
                    foreach (XmlElement child in nodeDSTargetPositions.SelectNodes("TargetPosition"))
                        _dsTargetPositions[child.GetAttribute("Name")] = child.GetAttributeDouble("Position", 0); ;
                }
            }



            _showWeld = nodeCalBlock.GetAttributeBool("ShowWeld", true);
            _showHAZ = nodeCalBlock.GetAttributeBool("ShowHAZ", false);
            // Only the OD position dimensions are shown by default. The ID ones default to off.
            _showUSODPositionDims = nodeCalBlock.GetAttributeBool("ShowUSODPositionDims", true);
            _showUSIDPositionDims = nodeCalBlock.GetAttributeBool("ShowUSIDPositionDims", false);
            _showDSODPositionDims = nodeCalBlock.GetAttributeBool("ShowDSODPositionDims", true);
            _showDSIDPositionDims = nodeCalBlock.GetAttributeBool("ShowDSIDPositionDims", false);
            _showNotchEdgeDims = nodeCalBlock.GetAttributeBool("ShowNotchEdgeDims", false);
            _separateWings = nodeCalBlock.GetAttributeBool("SeparateWings", false);
            _separateStreams = nodeCalBlock.GetAttributeBool("SeparateStreams", false);


            _showOnMainSurface = nodeCalBlock.GetAttributeBool("ShowOnMainSurface", false);
            _horizontalTopView = nodeCalBlock.GetAttributeBool("HorizontalTopView", false);

            // The stream labels default to Upstream and Downstream when absent.
            _upstreamLabel = nodeCalBlock.GetAttributeString("UpstreamLabel", "Upstream");
            _downstreamLabel = nodeCalBlock.GetAttributeString("DownstreamLabel", "Downstream");

            // Spacings form a directed table of [from][to] over seven target types: Edge,
            // WingEdge, WTStrip, Transverse, Center, FlatBottomHole and Notch. Each ordered pair
            // has its own attribute. For example, SpacingEdgeNotch and SpacingNotchEdge are stored
            // separately and may differ. Only the inner entries are written, so the outer level
            // must already exist for all seven types. Each missing attribute gives 0.0.
            _positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.Notch           ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.FlatBottomHole  ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.Center          ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.Transverse      ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.WTStrip         ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.WingEdge        ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Edge    ][CalBlockSimpleTargetTypes.Edge            ] = nodeCalBlock.GetAttributeDouble("SpacingEdgeEdge",    0.0);


			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Notch           ] = nodeCalBlock.GetAttributeDouble("SpacingWingNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.FlatBottomHole  ] = nodeCalBlock.GetAttributeDouble("SpacingWingFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Center          ] = nodeCalBlock.GetAttributeDouble("SpacingWingCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Transverse      ] = nodeCalBlock.GetAttributeDouble("SpacingWingTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WTStrip         ] = nodeCalBlock.GetAttributeDouble("SpacingWingWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WingEdge        ] = nodeCalBlock.GetAttributeDouble("SpacingWingWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Edge            ] = nodeCalBlock.GetAttributeDouble("SpacingWingEdge",    0.0);


			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.Notch           ] = nodeCalBlock.GetAttributeDouble("SpacingWTNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.FlatBottomHole  ] = nodeCalBlock.GetAttributeDouble("SpacingWTFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.Center          ] = nodeCalBlock.GetAttributeDouble("SpacingWTCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.Transverse      ] = nodeCalBlock.GetAttributeDouble("SpacingWTTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.WTStrip         ] = nodeCalBlock.GetAttributeDouble("SpacingWTWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.WingEdge        ] = nodeCalBlock.GetAttributeDouble("SpacingWTWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.WTStrip ][CalBlockSimpleTargetTypes.Edge            ] = nodeCalBlock.GetAttributeDouble("SpacingWTEdge",    0.0);


			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.Notch        ] = nodeCalBlock.GetAttributeDouble("SpacingTransNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.FlatBottomHole] = nodeCalBlock.GetAttributeDouble("SpacingTransFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.Center       ] = nodeCalBlock.GetAttributeDouble("SpacingTransCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.Transverse   ] = nodeCalBlock.GetAttributeDouble("SpacingTransTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.WTStrip      ] = nodeCalBlock.GetAttributeDouble("SpacingTransWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.WingEdge     ] = nodeCalBlock.GetAttributeDouble("SpacingTransWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Transverse ][CalBlockSimpleTargetTypes.Edge         ] = nodeCalBlock.GetAttributeDouble("SpacingTransEdge",    0.0);


            _positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.Notch          ] = nodeCalBlock.GetAttributeDouble("SpacingCenterNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.FlatBottomHole ] = nodeCalBlock.GetAttributeDouble("SpacingCenterFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.Center         ] = nodeCalBlock.GetAttributeDouble("SpacingCenterCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.Transverse     ] = nodeCalBlock.GetAttributeDouble("SpacingCenterTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.WTStrip        ] = nodeCalBlock.GetAttributeDouble("SpacingCenterWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.WingEdge       ] = nodeCalBlock.GetAttributeDouble("SpacingCenterWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Center            ][CalBlockSimpleTargetTypes.Edge           ] = nodeCalBlock.GetAttributeDouble("SpacingCenterEdge",    0.0);


			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.Notch        ] = nodeCalBlock.GetAttributeDouble("SpacingFBHNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.FlatBottomHole] = nodeCalBlock.GetAttributeDouble("SpacingFBHFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.Center       ] = nodeCalBlock.GetAttributeDouble("SpacingFBHCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.Transverse   ] = nodeCalBlock.GetAttributeDouble("SpacingFBHTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.WTStrip      ] = nodeCalBlock.GetAttributeDouble("SpacingFBHWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.WingEdge     ] = nodeCalBlock.GetAttributeDouble("SpacingFBHWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole ][CalBlockSimpleTargetTypes.Edge         ] = nodeCalBlock.GetAttributeDouble("SpacingFBHEdge",    0.0);


			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.Notch        ] = nodeCalBlock.GetAttributeDouble("SpacingNotchNotch",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.FlatBottomHole] = nodeCalBlock.GetAttributeDouble("SpacingNotchFBH",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.Center       ] = nodeCalBlock.GetAttributeDouble("SpacingNotchCenter",  0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.Transverse   ] = nodeCalBlock.GetAttributeDouble("SpacingNotchTrans",   0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.WTStrip      ] = nodeCalBlock.GetAttributeDouble("SpacingNotchWT",      0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.WingEdge     ] = nodeCalBlock.GetAttributeDouble("SpacingNotchWing",    0.0);
			_positionOffsets[CalBlockSimpleTargetTypes.Notch   ][CalBlockSimpleTargetTypes.Edge         ] = nodeCalBlock.GetAttributeDouble("SpacingNotchEdge",    0.0);







			// The bracket is off by default. Its sizes are still read, so a disabled bracket keeps
			// its last values.
			_bracketEnabled      = nodeCalBlock.GetAttributeBool  ("BracketEnabled",     false);
			_bracketLength       = nodeCalBlock.GetAttributeDouble("BracketLength",     30.0);
			_bracketOffsetTop    = nodeCalBlock.GetAttributeDouble("BracketOffsetTop",   0);
			_bracketOffsetBottom = nodeCalBlock.GetAttributeDouble("BracketOffsetBottom",0);
			_bracketHoleDiameter = nodeCalBlock.GetAttributeDouble("BracketHoleDiameter",15.0);
			_bracketWInnerInnerX = nodeCalBlock.GetAttributeDouble("BracketWInnerInnerX",15.0);
			_bracketWInnerInnerY = nodeCalBlock.GetAttributeDouble("BracketWInnerInnerY",15.0);
			_bracketWInnerOuterX = nodeCalBlock.GetAttributeDouble("BracketWInnerOuterX",15.0);
			_bracketWInnerOuterY = nodeCalBlock.GetAttributeDouble("BracketWInnerOuterY",15.0);
			_bracketWOuterInnerX = nodeCalBlock.GetAttributeDouble("BracketWOuterInnerX",15.0);
			_bracketWOuterInnerY = nodeCalBlock.GetAttributeDouble("BracketWOuterInnerY",15.0);
			_bracketWOuterOuterX = nodeCalBlock.GetAttributeDouble("BracketWOuterOuterX",15.0);
			_bracketWOuterOuterY = nodeCalBlock.GetAttributeDouble("BracketWOuterOuterY",15.0);


            _showReportZones        = nodeCalBlock.GetAttributeBool("ShowZones", true);
            _showReportColors       = nodeCalBlock.GetAttributeBool("ShowColors", true);
			// GetDefaultFrameTemplateFile is called on every load, even when the attribute exists
			// and its result is discarded.
			_reportFrameTemplate    = nodeCalBlock.GetAttributeString("ReportFrameTemplate", GetDefaultFrameTemplateFile());


			// Two layouts are accepted. Without a Details child, a fixed set of twelve keys is
			// read from attributes on the block element, and every key is added whether or not its
			// attribute exists. With a Details child, every attribute on it is copied, so the key
			// set is whatever the file holds.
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
				foreach (XmlAttribute attribute in nodeDetails.Attributes)
					_details[attribute.Name] = attribute.Value;
			}
			// A missing disclaimer gives an empty string rather than null.
			_reportDisclaimer = nodeCalBlock.GetAttributeString("ReportDisclaimer", "");


			// Each child of RevisionHistories becomes one entry, in document order. Missing
			// Description, Author or Date attributes fall back to the defaults given here.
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

            // Runs after the dimensions, flags, spacings and details above have been read, and
            // before the zone targets below are loaded.
            BuildEdges();



            _manualZoneTargets = new List<ZoneTarget>();
            // ManualZoneTargets takes precedence. ManualAutoTargets is read only when
            // ManualZoneTargets is absent.
            XmlNode nodeManualAutoTargets = nodeCalBlock.SelectSingleNode("ManualZoneTargets");
            if(nodeManualAutoTargets==null)
                nodeManualAutoTargets = nodeCalBlock.SelectSingleNode("ManualAutoTargets");
            if (nodeManualAutoTargets != null)
            {
                // All ZoneTarget children are added before any AutoTarget children. When both
                // kinds are mixed, the list order is therefore not document order.
                foreach (XmlElement child in nodeManualAutoTargets.SelectNodes("ZoneTarget"))
                    _manualZoneTargets.Add(ZoneTarget.XMLLoad(child));


                foreach (XmlElement child in nodeManualAutoTargets.SelectNodes("AutoTarget"))
                    _manualZoneTargets.Add(ZoneTarget.XMLLoad(child));
            }
            XmlNode nodeAutoZoneTargets = nodeCalBlock.SelectSingleNode("AutoZoneTargets");
            if (nodeAutoZoneTargets != null)
            {
                foreach (XmlElement child in nodeAutoZoneTargets.SelectNodes("ZoneTarget"))
                    _autoZoneTargets.Add(ZoneTarget.XMLLoad(child));
            }



        }

        /// <summary>
        /// Parses the file and hands the ZonalCalBlock element to XMLNodeLoad. A missing file or
        /// malformed XML throws from XmlDocument.Load before any field is touched.
        /// </summary>
        public void XMLFileLoad(string FileSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileSpec);
            XmlElement nodeCalBlock = sytarexXML.FindNode(doc, "ZonalCalBlock", false);
            XMLNodeLoad(nodeCalBlock);
        }

        /// <summary>
        /// Builds a fresh document whose root is the node from BuildXMLNode and writes it to
        /// FileSpec. XmlDocument.Save replaces any existing file at that path.
        /// </summary>
        public void XMLFileSave(string FileSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(BuildXMLNode(doc));
            doc.Save(FileSpec);
        }


    }

}
