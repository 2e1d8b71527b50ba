/*
 * Models a linear phased-array beamset, where one aperture of ApertureElements elements is shifted
 * ElementStep elements per shot for NumBeams shots, all at the same refracted angle. Element usage
 * arrays, wedge beam lines and per-beam render parameters are all derived from StartElement,
 * ElementStep, ApertureElements and NumBeams, so changing any of them moves every output.
 * FitToTransducer shrinks those values until the last used element fits the transducer. The XML
 * methods add this class's two fields to the base node.
 */
using devDept.Geometry;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.UTObjects.PhasedArray;
using MiraRa;
using SYTAREX.Services;
using MoreLinq.Extensions;
using System;
using System.Drawing;
using System.Xml;
using System.Collections.Concurrent;
using System.Runtime;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZennoRia.PA
{
    public class PABeamsetLinear : PABeamset
    {
        /// <summary>
        /// Number of elements the aperture shifts between consecutive shots; LastElementUsed,
        /// TxElementUsage and each beam's start all scale by it.
        /// </summary>
        public int ElementStep = 1; // Offset de tiro
        /// <summary>
        /// Shared by every shot; drives AlphaAngle, beam spread and each rendered beam's
        /// RefractedAngle.
        /// </summary>
        public double RefractedAngle = 60;

        public PABeamsetLinear() { }

        public PABeamsetLinear(SubjectPiece theSubjectPiece, PAProbe theProbe) : base(theSubjectPiece, theProbe)
        {
            // Defaults
            ApertureElements = 16;
            NumBeams = 4;
        }

        public override bool Supports3DMode => true;

        public override PABeamset Clone()
        {
            PABeamsetLinear clone = new PABeamsetLinear(SubjectPiece, Probe);
            // The two fields declared in this class are assigned after Copy so the clone carries
            // them as well.
            clone.Copy(this);
            clone.RefractedAngle = RefractedAngle;
            clone.ElementStep = ElementStep;
            return clone;
        }

        public override string AutoLabel() => string.Format("Linear {0}° {1}", RefractedAngle, this.ModeLabel);

        public override Bitmap Glyph => Properties.Resources.beamLinear;

        public override bool IsValid()
        {
            // Only the upper bound is checked here.
            if (this.LastElementUsed > Probe.Transducer.TotalElements)
                return false;
            return true;
        }

        /// <summary>
        /// Shrinks in a fixed order (beam count, then aperture, then start element) and returns as
        /// soon as the beamset fits. For example, with 32 elements, start 1, aperture 16, step 8
        /// and 4 beams, the last element is 40, and dropping to 3 beams gives 32, which fits. None
        /// of the three is lowered below 1; if it still overflows, the method ends without
        /// signalling it.
        /// </summary>
        public override void FitToTransducer()
        {
            int totalTxElements = Probe.Transducer.TotalElements;

            // Fit qty of beams
            if (this.LastElementUsed > totalTxElements)
            {
                while (this.NumBeams > 1) { this.NumBeams--; if (this.LastElementUsed <= totalTxElements) return; }
            }

            // Fit aperture elements
            if (this.LastElementUsed > totalTxElements)
            {
                while (this.ApertureElements > 1) { this.ApertureElements--; if (this.LastElementUsed <= totalTxElements) return; }
            }

            // Fit start element
            if (this.LastElementUsed > totalTxElements)
            {
                while (this.StartElement > 1) { this.StartElement--; if (this.LastElementUsed <= totalTxElements) return; }
            }
        }

        public double AlphaAngle => base.AlphaAngle(RefractedAngle);

        public double BeamSweep => this.AlphaAngle - Probe.TransducerAngle;

        /// <summary>
        /// 1-based number of the last element of the last shot, e.g. start 1, 4 beams, step 1,
        /// aperture 16 gives 1+3+15 = 19.
        /// </summary>
        public override int LastElementUsed => (int)(StartElement + (NumBeams - 1) * ElementStep + ApertureElements - 1);

        /// <summary>
        /// Centers are 1-based element positions and fractional for even apertures: aperture 16
        /// puts the first center at StartElement+7.5.
        /// </summary>
        public double FirstBeamCenter => StartElement + ((ApertureElements - 1) / 2.0);
        public double LasttBeamCenter => StartElement + ((NumBeams - 1) * ElementStep) + ((ApertureElements - 1) / 2.0);

        public override double BeamSpreadPiece
        {
            get
            {
                if (this.VelocityMode == VelocityModes.Shear)
                    return BeamSpreadPieceShear(RefractedAngle);
                else
                    return BeamSpreadPieceCompress(RefractedAngle);
            }
        }

        public override bool[] TxElementUsage
        {
            get
            {
                int totalTxElements = Probe.Transducer.TotalElements;
                bool[] array = new bool[totalTxElements];

                for (int shot = 0; shot < NumBeams; shot++)
                    for (int element = 0; element < ApertureElements; element++)
                    {
                        // Converts to a 0-based index: shot offset plus position inside the
                        // aperture.
                        int theIndex = (int)(StartElement - 1 + shot * ElementStep + element);
                        // Elements past the transducer end are skipped, so an oversized beamset
                        // gives a truncated map instead of an exception.
                        if (theIndex < array.Length)
                            array[theIndex] = true;
                    }
                return array;
            }
        }

        public override bool[] RxElementUsage
        {
            get
            {
                if (this.ShowCatch == false) return new bool[0];
                // Both bounds at zero means no catch range is set, giving an empty array just as a
                // hidden catch does.
                if (this.CatchElementStart == 0 && this.CatchElementEnd == 0) return new bool[0];

                int totalTxElements = Probe.Transducer.TotalElements;
                bool[] array = new bool[totalTxElements];

                for (int element = 1; element <= totalTxElements; element++)
                {
                    // Inclusive 1-based range mapped onto the 0-based array.
                    array[element - 1] = element >= CatchElementStart && element <= CatchElementEnd;
                }

                return array;
            }
        }

        internal override IBeamForm NewBeamsetPropertiesForm()
        {
            return new frmBSLinear2();
        }

        public override esgLayer RenderWedgeBeams(bool RenderBounds = false)
        {
            esgLayer theLayer = new esgLayer("");
            for (int shot = 0; shot < NumBeams; shot++)
            {
                // With RenderBounds only the first and last shots are drawn, outlining the scanned
                // region.
                if (RenderBounds == false || shot == 0 || shot == NumBeams - 1)
                {
                    float theBeamCenter = StartElement + (shot * ElementStep) + ((ApertureElements - 1) / 2.0f);
                    // Every shot shares this angle; only the origin moves. Flip multiplies the
                    // tilt to mirror it.
                    double angle = 270 + (base.AlphaAngle(RefractedAngle) + Probe.BaseAngle) * Probe.Flip;

                    esgPoint startPoint = BeamOrigin(theBeamCenter);
                    var beamLine = new esgLine(startPoint, startPoint.Project(1000, angle), GeometryCategories.Beams);
                    // Tag holds the 1-based shot number.
                    beamLine.TagObject = (shot + 1);
                    theLayer.Add(beamLine);
                }
            }
            return theLayer;
        }

        public override BeamsetRenderResult RenderToLayer2(BeamCorrection correction, FocalLawFinderSettings finderSettings, int Alpha = 255)
        {
            var graphics = new esgLayer("");
            Dictionary<Task<esgGraphic>, GraphicInsertionRule> insertionRules = new Dictionary<Task<esgGraphic>, GraphicInsertionRule>();

            // The callback fills beam i's geometry before the shared multi-beam rendering uses it;
            // insertionRules stays empty for this beamset.
            GenericRenderToLayer2MultiBeamset(graphics, correction, finderSettings, Alpha, i =>
            {
                // Element center parameters
                PABeam beam = _beams[i];
                beam.ElementCenter = StartElement + (i * ElementStep) + ((ApertureElements - 1) / 2.0f);
                // Aperture start for beam i, moved i steps along the probe and truncated to a
                // whole element.
                beam.StartElement = (int)(StartElement + (i * ElementStep));
                beam.ApertureElements = ApertureElements;

                beam.RefractedAngle = RefractedAngle;
            });

            var buffer = BeamsetRenderResult.From(graphics, new Dictionary<esgGraphic, Action<esgGraphic>>(), insertionRules);
            return buffer;
        }

        public override System.Xml.XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = BuildXMLBaseNode(doc);
            // ParseXMLNode checks this type tag before reading anything.
            node.AddFirstAttribute("BeamsetType", "utBeamsetLinear");
            node.AddAttribute("RefractedAngle", RefractedAngle);
            node.AddAttribute("ElementStep", ElementStep);
            return node;
        }

        public override void ParseXMLNode(XmlElement node)
        {
            // A node of another beamset type is ignored and leaves this object unchanged.
            if (string.Compare(node.GetAttribute("BeamsetType"), "utBeamsetLinear") != 0) return;
            this.ParseXMLBaseNode(node);

            this.RefractedAngle = node.GetAttributeFloat("RefractedAngle");
            this.ElementStep = node.GetAttributeInt("ElementStep");
        }
    }
}
