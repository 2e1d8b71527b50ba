/*
 * Describes a beamset in which each beam has its own aperture position and angle, worked out by
 * CalculateBeamProps in one of two modes chosen by CompoundS_Spacing. In compound mode, the beam
 * count comes from AngleStep, beams are spaced evenly between an aperture starting at StartElement
 * and one ending at EndElement, and the angle moves linearly from AngleMin to AngleMax. In uniform
 * mode, the stored NumBeams is used, and each beam moves ElementStep elements further while adding
 * BeamDeviation to the angle. TxElementUsage, LastElementUsed and both render methods go through
 * CalculateBeamProps, so changing either calculation changes rendering, element usage and validity
 * together.
 */
using ZennoRia.PA;
using ZennoRia.UTObjects.PhasedArray;
using MiraRa;
using MiraRa.Geometry;
using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using SYTAREX.Services;

namespace ZennoRia.PA
{
    public class PABeamsetSpread : PABeamset
    {
        public float AngleMax = 65f;
        public float AngleMin = 55f;
        public int ElementStep = 1;

        /// <summary>
        /// Selects the compound path in NumBeams, IsValid, FitToTransducer, LastElementUsed and
        /// CalculateBeamProps.
        /// </summary>
        public bool CompoundS_Spacing = true;
        public int EndElement = 16;
        public float AngleStep = 1;

        #region Constructors

        public PABeamsetSpread()
        {
            NumBeams = 10;
        }

        /// <summary>
        /// Spans the whole transducer, with the aperture capped at the instrument's law channel
        /// count.
        /// </summary>
        public PABeamsetSpread(SubjectPiece theSubjectPiece, PAProbe theProbe)
            : base(theSubjectPiece, theProbe)
        {
            StartElement = 1;
            EndElement = theProbe.Transducer.TotalElements;
            ApertureElements = Math.Min(EndElement, Controller.Document.DrawingInfo.InstrumentLawChannels);
            NumBeams = 10;
        }
        #endregion

        public override bool Supports3DMode { get => true; }
        public override string AutoLabel()
        {
            return String.Format("Spread {0}° to {1}° {2}", AngleMin, AngleMax, ModeLabel);
        }

        public override Bitmap Glyph
        {
            get { return Properties.Resources.beamLinearSpread; }
        }

        /// <summary>
        /// Compound mode needs a positive AngleStep, an aperture no wider than the
        /// StartElement..EndElement span, and EndElement within the transducer. Uniform mode only
        /// checks the last element reached by the final beam.
        /// </summary>
        public override bool IsValid()
        {
            if (CompoundS_Spacing)
            {
                if (AngleStep <= 0) return false;
                if (ApertureElements > EndElement - StartElement + 1) return false;
                if (EndElement > Probe.Transducer.TotalElements) return false;
                return true;
            }
            else
            {
                return (LastElementUsed <= Probe.Transducer.TotalElements);
            }
        }

        /// <summary>
        /// Compound mode clamps EndElement to the transducer and narrows the aperture to the
        /// remaining span. Uniform mode drops beams first, then aperture elements, then moves
        /// StartElement toward 1, stopping as soon as the last element fits.
        /// </summary>
        public override void FitToTransducer()
        {
            if (CompoundS_Spacing)
            {
                EndElement = Math.Min(Probe.Transducer.TotalElements, EndElement);
                var ok = EndElement - (int)StartElement + 1;
                ApertureElements = Math.Min(ok, ApertureElements);
                return;
            }
            var maxElement = Probe.Transducer.TotalElements;
            if (LastElementUsed <= maxElement) return;

            while (NumBeams > 1)
            {
                NumBeams--;
                if (LastElementUsed <= maxElement) return;
            }
            while (ApertureElements > 1)
            {
                ApertureElements--;
                if (LastElementUsed <= maxElement) return;
            }
            while (StartElement > 1)
            {
                StartElement--;
                if (LastElementUsed <= maxElement) return;
            }
        }
        public override int LastElementUsed
        {
            // In uniform mode, start 1, 10 beams, step 1 and aperture 16 end at 1 + 9 + 15 = 25.
            get
            {
                if (CompoundS_Spacing)
                {
                    // Returns the array index of the last true entry in TxElementUsage, or 0 when
                    // none is set.
                    int last = Enumerable.Range(0, TxElementUsage.Length).LastOrDefault(i => TxElementUsage[i]);
                    return last >= 1 ? last : 0;
                }
                else return (int)(StartElement + ((NumBeams - 1) * ElementStep) + ApertureElements - 1);
            }
        }

        /// <summary>
        /// Used only on the uniform path; 55° to 65° over 10 beams gives 10/9 ≈ 1.11° per beam.
        /// </summary>
        public float BeamDeviation
        {
            get
            {
                return NumBeams < 2 ? 0f : (AngleMax - AngleMin) / (NumBeams - 1);
            }
        }
        internal override IBeamForm NewBeamsetPropertiesForm()
        {
            return new frmBSSpread2();
        }
        /// <summary>
        /// Each beam's axis line starts from the center and uses the angle given by
        /// CalculateBeamProps, drawn 1000 units long and tagged with its 1-based number.
        /// </summary>
        public override esgLayer RenderWedgeBeams(bool RenderBounds = false)
        {
            var temp = new esgLayer("");
            for (int k = 0; k < NumBeams; k++)
            {
                if (RenderBounds && k != 0 && k != NumBeams - 1)
                    continue;

                CalculateBeamProps(k, out var ce, out var angle, out var _);

                var anglepoint = 270 + (AlphaAngle(angle) + Probe.BaseAngle) * Probe.Flip;
                var firstAp = BeamOrigin(ce);
                var ln = new esgLine(firstAp, firstAp.Project(1000, anglepoint), GeometryCategories.BeamAxisLine);
                ln.TagObject = k + 1;

                temp.Add(ln);
            }
            return temp;
        }

        public double BeamSpreadPieceMin
        {
            get
            {
                if (VelocityMode == VelocityModes.Shear) return BeamSpreadPieceShear(AngleMin);
                else return BeamSpreadPieceCompress(AngleMin);
            }
        }
        public double BeamSpreadPieceMax
        {
            get
            {
                if (VelocityMode == VelocityModes.Shear) return BeamSpreadPieceShear(AngleMax);
                else return BeamSpreadPieceCompress(AngleMax);
            }
        }
        /// <summary>
        /// Unions the apertures of all beams. Slots outside the transducer are skipped, so an
        /// aperture that runs past either end marks only the elements that exist.
        /// </summary>
        public override bool[] TxElementUsage
        {
            get
            {
                int x = Probe.Transducer.TotalElements;
                bool[] result = new bool[x];
                for (int j = 0; j < NumBeams; j++)
                {
                    CalculateBeamProps(j, out _, out _, out var element);
                    for (int i = 0; i < ApertureElements; i++)
                    {
                        if (((element - 1) + i) < result.Length && ((element - 1) + i) >= 0) result[(element - 1) + i] = true;
                    }
                }
                return result;
            }
        }



        public override BeamsetRenderResult RenderToLayer2(BeamCorrection correction, Modules.FocalLaw.FocalLawFinderSettings finderSettings, int Alpha = 255)
        {
            esgLayer layer = new esgLayer("");
            // Each beam index gets its own center, first element and angle from
            // CalculateBeamProps.
            GenericRenderToLayer2MultiBeamset(layer, correction, finderSettings, Alpha, i =>
            {
                CalculateBeamProps(i, out var ce, out var angle, out var startElement);
                var n = _beams[i];

                n.ElementCenter = ce;
                n.StartElement = startElement;
                n.ApertureElements = this.ApertureElements;
                n.RefractedAngle = angle;
            });

            return BeamsetRenderResult.From(layer);
        }

        /// <summary>
        /// In compound mode, the count follows the angle range: 55° to 65° with a 1° step gives
        /// floor(10) + 1 = 11 beams, and a step below 0.0001 gives one beam. The setter always
        /// stores to the base value, which only the uniform path reads.
        /// </summary>
        public override int NumBeams
        {
            get
            {
                if (CompoundS_Spacing)
                {
                    if (AngleStep < 0.0001) return 1;
                    else
                        return (int)Math.Floor(Math.Abs((AngleMax - AngleMin) / AngleStep)) + 1;
                }
                else
                {
                    return base.NumBeams;
                }
            }
            set
            {
                base.NumBeams = value;
            }
        }
        /// <summary>
        /// The 'index' parameter is the zero-based beam number index (i.e. Beam Number 1 would be index 0).
        /// </summary>
        private void CalcCompoundSBeam(int index, out float element, out float angle, out int startElement)
        {
            //use normalized value; see Element Selection window calculations.
            float indexNormalized = (NumBeams > 1) ? index / ((float)NumBeams - 1) : 0;
            // A reversed transducer reverses the angle order only; the element position below
            // still uses the unreversed index.
            float inNorm2 = Probe.Transducer.TransducerReversed ? (1 - indexNormalized) : (indexNormalized);

            angle = ((AngleMax - AngleMin) * (inNorm2)) + AngleMin; 

            // Beam centers run from the aperture that starts at StartElement to the one that ends
            // at EndElement.
            float firstBeamCenterEl = StartElement + (ApertureElements - 1) / 2f;
            float lastBeamCenterEl = EndElement - (ApertureElements - 1) / 2f;
            float totalElementDistance = lastBeamCenterEl - firstBeamCenterEl;

            element = firstBeamCenterEl + totalElementDistance * indexNormalized;
            // Snaps the center to the aperture's parity. For example, start 1, end 16 and aperture
            // 4 give centers from 2.5 to 14.5; at index 1 of 11 the center is 3.7, which rounds to
            // 3.5, so the aperture starts at floor(3.5 - 2 + 1) = 2 and covers elements 2 to 5.
            if (ApertureElements%2 == 0)
            {
                //Even aperture; we want -.5, +.5, +1.5, etc. center elements
                element = (float)Math.Round(element+0.5f) - 0.5f;
                startElement = (int)Math.Floor(element - ApertureElements / 2 + 1);
            }
            else
            {
                //Odd aperture; we want center to be |'s element position.
                element = (float)Math.Round(element);
                // With aperture 5 and center 8, the first element is 8 - 2 = 6. Math.Round rounds
                // halves to even by default, so a computed 8.5 becomes 8.
                startElement = (int)(element - ((ApertureElements - 1) / 2));
            }
        }

        private void CalculateUniformBeam(int index, out float centerElement, out float angle, out int startElement)
        {
            // Each index moves the aperture by ElementStep elements; start 1, step 2 and aperture
            // 16 put beam index 3 at 1 + 6 + 7.5 = 14.5.
            centerElement = (StartElement + index * ElementStep) + (ApertureElements - 1) / 2f;
            // A single beam takes the middle of the angle range.
            if (NumBeams == 1)
            {
                angle = (AngleMax + AngleMin) / 2f;
            }
            else
            {
                // Reversed transducers sweep downward from AngleMax.
                if(!Probe.Transducer.TransducerReversed)
                    angle = AngleMin + (float)BeamDeviation * index;
                else
                    angle = AngleMax - (float)BeamDeviation * index;
            }
            startElement = (int)(StartElement + index * ElementStep);

        }

        private void CalculateBeamProps(int index, out float element, out float angle, out int startElement)
        {
            if(CompoundS_Spacing)
                CalcCompoundSBeam( index, out element, out angle, out startElement);
            else
                CalculateUniformBeam( index, out element, out angle, out startElement);
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement result = this.BuildXMLBaseNode(doc);

            result.AddFirstAttribute("BeamsetType", "utBeamsetSpread");
            result.AddAttribute("AngleMin", AngleMin);
            result.AddAttribute("AngleMax", AngleMax);
            result.AddAttribute("ElementStep", ElementStep);
            result.AddAttribute("CompoundS_Spacing", this.CompoundS_Spacing);
            result.AddAttribute("EndElement", this.EndElement);
            result.AddAttribute("AngleStep", this.AngleStep);

            return result;

        }
        public override void ParseXMLNode(XmlElement node)
        {
            // Nodes of other types are ignored. Missing attributes read as 0 or false, so a node
            // without CompoundS_Spacing loads in uniform mode, and one without AngleStep gets
            // AngleStep 0.
            if (String.Compare(node.GetAttribute("BeamsetType"), "utBeamsetSpread") != 0)
                return;

            ParseXMLBaseNode(node);
            AngleMin = node.GetAttributeFloat("AngleMin", 0);
            AngleMax = node.GetAttributeFloat("AngleMax", 0);
            ElementStep = node.GetAttributeInt("ElementStep", 0);
            CompoundS_Spacing = node.GetAttributeBool("CompoundS_Spacing", false);
            EndElement = node.GetAttributeInt("EndElement", 0);
            AngleStep = node.GetAttributeFloat("AngleStep", 0);
        }
        /// <summary>
        /// EndElement and the other spread fields are assigned after Copy, so they take this set's
        /// values rather than those the constructor derived from the probe.
        /// </summary>
        public override PABeamset Clone()
        {
            PABeamsetSpread result = new PABeamsetSpread(this.SubjectPiece, Probe);
            result.Copy(this);

            result.AngleMin = this.AngleMin;
            result.AngleMax = this.AngleMax;
            result.ElementStep = this.ElementStep;
            result.CompoundS_Spacing = this.CompoundS_Spacing;
            result.EndElement = this.EndElement;
            result.AngleStep = this.AngleStep;

            return result;
        }
    }
}
