/*
 * Adds display labels to a targeted beamset for one weld zone and, when it is loaded from XML with
 * no presentations, picks a default presentation from that zone's type. Cloning, copying and XML
 * writing pass straight to the base class, since this class adds no fields of its own.
 */
using System.Xml;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Weld;
using SYTAREX.UI.Services;

namespace ZennoRia.PA
{
    public class PABeamZonal : PABeamsetTargetted
    {
        public PABeamZonal(SubjectPiece theSubjectPiece, PAProbe theProbe) : base(theSubjectPiece, theProbe)
        {
        }

        public string StartElementLabel
        {
            get { return StartElement.ToString(); }
        }

        public string ApertureElementsLabel
        {
            get { return ApertureElements.ToString(); }
        }

        public string RefractedAngleLabel
        {
            // Precision is two decimals plus the localization's extra places; with one extra place
            // the format is "F3", so 45 shows as "45.000".
            get { return string.Format("{0:F" + (2 + StaticLocalization.ExtraDecimalPoints) + "}", RefractedAngle); }
        }

        public string AlphaAngleLabel
        {
            get { return string.Format("{0:F" + (2 + StaticLocalization.ExtraDecimalPoints) + "}", AlphaAngle); }
        }

        public string ModeLabel
        {
            get { return VelocityMode.ToString(); }
        }

        public bool CatchLabel
        {
            // True for any receive mode other than pulse-echo.
            get { return ReceiveMode != PAReceiveModes.PulseEcho; }
        }

        public override PABeamset Clone()
        {
            // Built with the same piece and probe, then Copy brings over the remaining base
            // settings.
            var result = new PABeamZonal(SubjectPiece, Probe);
            result.Copy(this);
            return result;
        }

        public void Copy(PABeamZonal source)
        {
            base.Copy(source);
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement resultNode = base.BuildXMLNode(doc);
            return resultNode;
        }

        public override void ParseXMLNode(XmlElement node)
        {
            base.ParseXMLNode(node);

            // A default is set only when the XML supplied no presentations, so saved choices are
            // kept.
            if (Presentations.Count == 0)
            {
                // The zone is found by ZoneName in the controller document's bevel, not through
                // this beamset's own SubjectPiece.
                var weldZone = Controller.Document.SubjectPiece.AdvancedWeldBevel.GetZoneByName(ZoneName);
                // Fill, hot-pass, root-fill and upper-fill zones default to a weld plot; every
                // other zone type gets a B-scan.
                if (weldZone.Type == WeldZone.ZoneTypes.Fill ||
                    weldZone.Type == WeldZone.ZoneTypes.HotPass ||
                    weldZone.Type == WeldZone.ZoneTypes.Fill ||
                    weldZone.Type == WeldZone.ZoneTypes.RootFill ||
                    weldZone.Type == WeldZone.ZoneTypes.UpperFill)
                    PresentationsLabel = "WeldPlot";
                else
                    PresentationsLabel = "BScan";
            }
        }
    }
}
