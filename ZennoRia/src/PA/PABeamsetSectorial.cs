/*
 * Describes a phased-array beamset that keeps one aperture fixed at StartElement and sweeps the
 * refracted angle from AngleMin to AngleMax in NumBeams equal steps. BeamDeviation sets the step,
 * and both RenderWedgeBeams and RenderToLayer2 give beam k the angle AngleMin plus k steps, while
 * every beam shares the same aperture center. IsValid, FitToTransducer and TxElementUsage all
 * check the range from StartElement to LastElementUsed against the probe's element count. The XML
 * and Clone members carry the two angle limits on top of the base settings.
 */
using ZennoRia.PA;
using ZennoRia.UTObjects.PhasedArray;
using MiraRa;
using MiraRa.Geometry;
using System;
using System.Drawing;
using System.Xml;
using SYTAREX.Services;

namespace ZennoRia.PA
{
    public class PABeamsetSectorial : PABeamset
    {
        public float AngleMax = 75f;
        public float AngleMin = 45f;

        #region Constructors

        /// <summary>
        /// These defaults give 31 beams over 45° to 75°, one degree apart.
        /// </summary>
        public PABeamsetSectorial()
        {
            NumBeams = 31;
        }

        public PABeamsetSectorial(SubjectPiece theSubjectPiece, PAProbe theProbe)
            : base(theSubjectPiece, theProbe)
        {
            NumBeams = 31;
        }
        #endregion

        public override bool Supports3DMode { get => true; }
        public override Bitmap Glyph
        {
            get { return Properties.Resources.beamSectorial; }
        }
        public override bool IsValid()
        {
            return LastElementUsed <= Probe.Transducer.TotalElements;
        }
        /// <summary>
        /// Shrinks the aperture one element at a time down to 1, then moves StartElement toward 1,
        /// and returns as soon as the last element fits. For example, with 64 elements, start 50
        /// and aperture 20, the last element is 69; five aperture steps bring the aperture to 15
        /// and the last element to 64.
        /// </summary>
        public override void FitToTransducer()
        {
            var maxElement = Probe.Transducer.TotalElements;
            if (LastElementUsed <= maxElement) return;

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

        public override string AutoLabel()
        {
            return String.Format("Sectorial {0}° to {1}° {2}", AngleMin, AngleMax, ModeLabel);
        }

        /// <summary>
        /// Element numbers are 1-based, so start 1 with aperture 16 ends at element 16.
        /// </summary>
        public override int LastElementUsed
        {
            get
            {
                return (int)(StartElement + ApertureElements - 1);
            }
        }
        /// <summary>
        /// The aperture center in element units; start 1 and aperture 16 give 8.5, which falls
        /// between two elements whenever the aperture is even.
        /// </summary>
        public float FirstBeamCenter
        {
            get
            {
                return StartElement + (ApertureElements - 1) / 2f;
            }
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
        /// The angle step between neighbouring beams; 45° to 75° over 31 beams gives 30/30 = 1°. A
        /// single beam gives 0, so that beam sits at AngleMin.
        /// </summary>
        public double BeamDeviation
        {
            get
            {
                return NumBeams < 2 ? 0f : (AngleMax - AngleMin) / (NumBeams - 1);
            }
        }
        internal override IBeamForm NewBeamsetPropertiesForm()
        {
            return new frmBSSectorial2();
        }
        /// <summary>
        /// Builds one 1000-unit axis line per beam from the shared aperture center, each tagged
        /// with its 1-based beam number. With RenderBounds set, only the first and last beams are
        /// drawn.
        /// </summary>
        public override esgLayer RenderWedgeBeams(bool RenderBounds = false)
        {
            var temp = new esgLayer("");
            for (int k = 0; k < NumBeams; k++)
            {
                if (RenderBounds && k != 0 && k != NumBeams - 1)
                    continue;
                var ce = StartElement + (ApertureElements - 1) / 2f;
                var angle = 270 + (AlphaAngle(AngleMin + BeamDeviation * k) + Probe.BaseAngle) * Probe.Flip;
                var firstAp = BeamOrigin(ce);
                var ln = new esgLine(firstAp, firstAp.Project(1000, angle), GeometryCategories.BeamAxisLine);
                ln.TagObject = k + 1;

                temp.Add(ln);
            }
            return temp;
        }
        public override bool[] TxElementUsage
        {
            get
            {
                // Element i (1-based) maps to slot i-1 and is marked when it lies inside the
                // aperture.
                int x = Probe.Transducer.TotalElements;
                bool[] result = new bool[x];
                for (int i = 1; i <= x; i++)
                {
                    result[i - 1] =
                      i >= StartElement && i <= StartElement + ApertureElements - 1;
                }
                return result;
            }
        }



        public override BeamsetRenderResult RenderToLayer2(BeamCorrection correction, Modules.FocalLaw.FocalLawFinderSettings finderSettings, int Alpha = 255)
        {
            esgLayer layer = new esgLayer("");
            var inserts = new System.Collections.Generic.Dictionary<System.Threading.Tasks.Task<esgGraphic>, GraphicInsertionRule>();

            // The lambda receives a beam index and sets that beam's aperture, which is the same
            // for every index, and its angle.
            GenericRenderToLayer2MultiBeamset(layer, correction, finderSettings, Alpha, i =>
            {
                var bm = _beams[i];
                bm.ElementCenter = StartElement + (ApertureElements - 1) / 2f;
                bm.StartElement = (int)StartElement;
                bm.ApertureElements = ApertureElements;
                bm.RefractedAngle = AngleMin + BeamDeviation * i; //renderer needs me to set this for the wedge.
            });

            return BeamsetRenderResult.From(layer, new System.Collections.Generic.Dictionary<esgGraphic, Action<esgGraphic>>(), inserts);
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement result = this.BuildXMLBaseNode(doc);

            result.AddFirstAttribute("BeamsetType", "utBeamsetSectorial");
            result.AddAttribute("AngleMin", AngleMin);
            result.AddAttribute("AngleMax", AngleMax);

            return result;

        }
        /// <summary>
        /// Nodes of other beamset types are ignored. A missing angle attribute reads as 0, and any
        /// exception leaves the remaining fields as they were.
        /// </summary>
        public override void ParseXMLNode(XmlElement node)
        {
            try
            {
                if (String.Compare(node.GetAttribute("BeamsetType"), "utBeamsetSectorial") != 0)
                    return;

                ParseXMLBaseNode(node);
                AngleMin = node.GetAttributeFloat("AngleMin", 0);
                AngleMax = node.GetAttributeFloat("AngleMax", 0);
            }
            catch
            { }
        }
        /// <summary>
        /// The angle limits are assigned after Copy so the clone keeps this set's sweep.
        /// </summary>
        public override PABeamset Clone()
        {
            PABeamsetSectorial result = new PABeamsetSectorial(this.SubjectPiece, Probe);
            result.Copy(this);

            result.AngleMin = this.AngleMin;
            result.AngleMax = this.AngleMax;

            return result;
        }
    }
}
