/*
 * Holds the settings that drive ZonalSolver: the ordered rules that describe how each weld zone
 * type is solved, the sweep's angle step and target threshold, the skip limit, the gate distances,
 * and the presentation lists for fill and volumetric zones. GetSolveBeamParameters turns every
 * rule that accepts a zone into a ZonalSolver.SolveBeamParameters, filling in a default angle
 * range when a rule has no optimum. The constructor loads the built-in rules, and Copy and Clone
 * copy every setting into new lists. XMLSave and XMLLoad write and read the same attribute names
 * and an Instructions element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZennoRia.UTObjects.Weld;
using SYTAREX.Services;

namespace ZennoRia.PA
{
    public class ZonalSolverOptions
    {
        /// <summary>
        /// Ordered rules; their order is the order in which a zone's parameter sets are solved and
        /// its beams added.
        /// </summary>
        private List<ZonalSolverInstruction> _instructions;
        /// <summary>
        /// Step between candidate angles in the solver's sweep, in the same units as the rule
        /// angles; it must stay positive for the sweep to end.
        /// </summary>
        private float _angleIncrement = 0.25f;
        /// <summary>
        /// Largest distance allowed between a traced beam's target intersection and the zone target
        /// for a candidate to be accepted.
        /// </summary>
        private float _targetThreshold = 0.25f;
        private int _maxCatchAngle = 78;
        /// <summary>
        /// Upper limit of the solver's skip loop, and the transmit and receive skip limit set on
        /// every beam the solver builds.
        /// </summary>
        private int _maxSkips = 6;
        /// <summary>
        /// Gate distances added before and after the weld: the Fill pair for non-volumetric zones,
        /// the Vol pair for volumetric ones.
        /// </summary>
        private float _distanceBeforeWeldFill = 5f;
        private float _distanceAfterWeldFill = 2f;
        private float _distanceBeforeWeldVol = 5f;
        private float _distanceAfterWeldVol = 2f;
        /// <summary>
        /// Presentation lists handed to beams; the constructor seeds each list with one entry.
        /// </summary>
        private List<Presentations> _presentationsFill = new List<Presentations>();
        private List<Presentations> _presentationsVol = new List<Presentations>();

        public ZonalSolverOptions()
        {
            InitInstructions();
            _presentationsFill.Add(Presentations.WeldPlot);
            _presentationsVol.Add(Presentations.BScan);
        }

        public List<ZonalSolverInstruction> Instructions { get { return _instructions; } set { _instructions = value; } }
        public float AngleIncrement { get { return _angleIncrement; } set { _angleIncrement = value; } }
        public float TargetThreshold { get { return _targetThreshold; } set { _targetThreshold = value; } }
        public int MaxCatchAngle { get { return _maxCatchAngle; } set { _maxCatchAngle = value; } }
        public float DistanceBeforeWeldFill { get { return _distanceBeforeWeldFill; } set { _distanceBeforeWeldFill = value; } }
        public float DistanceAfterWeldFill { get { return _distanceAfterWeldFill; } set { _distanceAfterWeldFill = value; } }
        public float DistanceBeforeWeldVol { get { return _distanceBeforeWeldVol; } set { _distanceBeforeWeldVol = value; } }
        public float DistanceAfterWeldVol { get { return _distanceAfterWeldVol; } set { _distanceAfterWeldVol = value; } }
        public int MaxSkips { get { return _maxSkips; } set { _maxSkips = value; } }
        public List<Presentations> PresentationsFill { get { return _presentationsFill; } set { _presentationsFill = value; } }
        public List<Presentations> PresentationsVol { get { return _presentationsVol; } set { _presentationsVol = value; } }
        /// <summary>
        /// Comma-space joined form used for XML. The setter splits on exactly ", ", parses each
        /// name case-insensitively, drops names that do not parse as Presentations values and
        /// removes duplicates, so "bscan, BScan, Foo" gives a single BScan; a null value throws at
        /// Split.
        /// </summary>
        public string PresentationsFillLabel
        {
            get
            {
                if (_presentationsFill.Count > 0)
                    return string.Join(", ", _presentationsFill);
                else
                    return "";
            }
            set
            {
                List<Presentations> pres = new List<Presentations>();
                string[] delim = {", "};
                string[] split = value.Split(delim, StringSplitOptions.None);
                foreach (string s in split)
                {
                    Presentations p;
                    if(Enum.TryParse(s, true, out p))
                        pres.Add(p);
                }

                _presentationsFill = pres.Distinct().ToList();
            }
        }
        /// <summary>
        /// Same rules as PresentationsFillLabel, applied to the volumetric list.
        /// </summary>
        public string PresentationsVolLabel
        {
            get
            {
                if (_presentationsVol.Count > 0)
                    return string.Join(", ", _presentationsVol);
                else
                    return "";
            }
            set
            {
                List<Presentations> pres = new List<Presentations>();
                string[] delim = { ", " };
                string[] split = value.Split(delim, StringSplitOptions.None);
                foreach (string s in split)
                {
                    Presentations p;
                    if (Enum.TryParse(s, true, out p))
                        pres.Add(p);
                }

                _presentationsVol = pres.Distinct().ToList();
            }
        }

        /// <summary>
        /// The new instance first gets the constructor's defaults, which Copy then overwrites
        /// entirely.
        /// </summary>
        public ZonalSolverOptions Clone()
        {
            ZonalSolverOptions clone = new ZonalSolverOptions();
            clone.Copy(this);
            return clone;
        }

        /// <summary>
        /// The copy gets its own rule list filled with each rule's Clone and its own presentation
        /// lists, so adding to or removing from these lists does not affect Source.
        /// </summary>
        public void Copy(ZonalSolverOptions Source)
        {
            _instructions = new List<ZonalSolverInstruction>();
            foreach (var inst in Source.Instructions)
            {
                _instructions.Add(inst.Clone());
            }

            _angleIncrement = Source.AngleIncrement;
            _targetThreshold = Source.TargetThreshold;
            _maxCatchAngle = Source.MaxCatchAngle;
            _maxSkips = Source.MaxSkips;
            _distanceBeforeWeldFill = Source.DistanceBeforeWeldFill;
            _distanceAfterWeldFill = Source.DistanceAfterWeldFill;
            _distanceBeforeWeldVol = Source.DistanceBeforeWeldVol;
            _distanceAfterWeldVol = Source.DistanceAfterWeldVol;
            _presentationsFill = new List<Presentations>(Source.PresentationsFill);
            _presentationsVol = new List<Presentations>(Source.PresentationsVol);
        }

        /// <summary>
        /// Replaces the rules with the built-in defaults. For a zone, GetSolveBeamParameters yields
        /// one parameter set per rule that accepts it, in the order added here, and ZonalSolver
        /// solves and adds a beam for each, so a zone accepted by several rules gets several beams.
        /// </summary>
        public void InitInstructions()
        {
            _instructions = new List<ZonalSolverInstruction>();

            // Root passes are directly below starting at 55 degree then walking out. Washes across the root.
            // If you can make anything from within the top 1/3 of the plate that works as well, don't bother going any closer.
            // Root will then be at around 60ish, or at max 65 degrees.
            // If this does not direct read, find another skip.

            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.Root, 0, 1, 55, 50, 60, 20, PathTypes.Direct,
                PAReceiveModes.PulseEcho, 30, 0, 20, 1, 1));

            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.Root, 0, 1, 65, 60, 70, 20, PathTypes.Direct,
                PAReceiveModes.PulseEcho, 30, 0, 20, 1, 1));

            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.Root, 1, 90, 20, PathTypes.Direct,
                PAReceiveModes.PulseEcho, 30, 0, 20, 1, 1));


            // On the hot pass, it is always front and back for almost everything.
            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.HotPass, 25, 65, 12, PathTypes.SkipsMinimized,
                PAReceiveModes.PulseEcho, 30, 0, 20, 3, 0.8));

          


            // FILLS - Quantity 1
            // Direct front and back works great. If we are in an odd spot, then skip at 55 and see if we can get everything inside 15 degrees
            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.Fills, 0, 1, 60, 50, 70, 12, PathTypes.Direct, PAReceiveModes.PitchCatchAuto,
                30, 0, 20, 3, 0.8));

            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.Fills, 1, 15, 55, 36, 78, 12, PathTypes.Skipped, PAReceiveModes.PitchCatchAuto,
                30, 0, 20, 3, 0.8));

            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.Fills, 15, 65, 12, PathTypes.SkipsMinimized, PAReceiveModes.PulseEcho, 30, 0, 20, 3, 0.8));


            // FILLS - UPPER

            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.UpperFill, 0, 90, 20, PathTypes.Skipped, PAReceiveModes.PulseEcho,
                30, 0, 20, 1, 1));


            // ROOTS
            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.FirstVolumetricRoot, 0, 0, 60, 50, 65, 12, PathTypes.Direct,
                PAReceiveModes.PulseEcho, 30, 4, 20, 1, 1));

            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.VolumetricRoots, 0, 0, 45, 40, 50, 12, PathTypes.Direct,
                PAReceiveModes.PulseEcho, 30, 8, 20, 1.5, 0.8));


            // VOLUMETRICS
            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.FirstVolumetric, 0, 0, 50, 45, 50, 12, PathTypes.Skipped,
                PAReceiveModes.PulseEcho, 30, 8, 20, 1.5, 0.8));
            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.Volumetrics, 0, 0, 45, 40, 50, 12, PathTypes.Skipped,
                PAReceiveModes.PulseEcho, 30, 8, 20, 1.5, 0.8));
            _instructions.Add(new ZonalSolverInstruction(ZoneTypes.Volumetrics, 1, 90, 12, PathTypes.SkipsMinimized,
                PAReceiveModes.PulseEcho, 30, 8, 20, 1.5, 0.8));
        }

        /// <summary>
        /// A rule with BeamAngleOptimal uses its own optimum, minimum and maximum. Otherwise the
        /// sweep starts at 90 within 45 to 135, narrowed to 45 to 90 for UpperFill rules and 90 to
        /// 135 for Root rules. Since the solver queues the lower bound but not the upper one, an
        /// UpperFill rule sweeps from 90 down to 45 and a Root rule from 90 up toward 135.
        /// </summary>
        public List<ZonalSolver.SolveBeamParameters> GetSolveBeamParameters(WeldZone zone)
        {
            var managers = new List<ZonalSolver.SolveBeamParameters>();
            foreach (ZonalSolverInstruction i in _instructions)
            {
                if (i.HandlesZone(zone))
                {
                    var rcvMode = i.ReceiveMode;
                    double angle = 90;
                    double min = angle - 45;
                    double max = angle + 45;
                    if (i.BeamAngleOptimal.HasValue)
                    {
                        angle = i.BeamAngleOptimal.Value;
                        min = i.BeamAngleMin;
                        max = i.BeamAngleMax;
                    }
                    else if (i.ZoneType == ZoneTypes.UpperFill)
                    {
                        max = angle;
                    }
                    else if(i.ZoneType == ZoneTypes.Root)
                    {
                        min = angle;
                    }

                    var aperature = i.BeamAperture;
                    var pathType = i.PathType;
                    var gain = i.Gain;
                    var globalGain = i.GlobalGain;
                    var gateThresh = i.GateThreshold;
                    var reflectorSize = i.ReflectorSize;
                    var sizeCorFact = i.SizingCorrectionFactor;
                    List<Presentations> pres = new List<Presentations>();
                    // Volumetric and VolumetricRoot zones get the volumetric list and all others
                    // the fill list; the parameter set holds the same list object as these
                    // options, not a copy.
                    if (zone.Type == WeldZone.ZoneTypes.Volumetric || zone.Type == WeldZone.ZoneTypes.VolumetricRoot)
                        pres = _presentationsVol;
                    else
                        pres = _presentationsFill;
                    managers.Add(new ZonalSolver.SolveBeamParameters(rcvMode, angle, min, max, aperature, pathType, gain, globalGain, gateThresh, reflectorSize, sizeCorFact, pres));
                }

            }

            return managers;
        }

        /// <summary>
        /// Writes the options as the root element of a new document, replacing any existing file at
        /// FileSpec.
        /// </summary>
        public void XMLFileSave(string FileSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(XMLSave(doc));
            doc.Save(FileSpec);
        }

        public void XMLFileLoad(string FileSpec)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as a referenced
            // DTD.
            doc.XmlResolver = null;
            doc.Load(FileSpec);
            // Finds the element that XMLSave writes, so a saved file loads through the same
            // XMLLoad.
            XmlElement node = sytarexXML.FindNode(doc, "ZonalSolverOptions");
            XMLLoad(node);
        }

        public void XMLLoad(XmlNode node)
        {
            // Absent AngleIncrement, TargetThreshold, MaxCatchAngle and MaxSkips keep their
            // current values; other attributes that are absent load as 0.
            _angleIncrement = sytarexXML.GetAttributeFloat(node, "AngleIncrement", _angleIncrement);
            _targetThreshold = sytarexXML.GetAttributeFloat(node, "TargetThreshold", _targetThreshold);
            _maxCatchAngle = sytarexXML.GetAttributeInt(node, "MaxCatchAngle", _maxCatchAngle);
            _maxSkips = sytarexXML.GetAttributeInt(node, "MaxSkips", _maxSkips);
            _distanceBeforeWeldFill = sytarexXML.GetAttributeFloat(node, "DistanceBeforeWeldFill", 0);
            _distanceAfterWeldFill = sytarexXML.GetAttributeFloat(node, "DistanceAfterWeldFill", 0);
            _distanceBeforeWeldVol = sytarexXML.GetAttributeFloat(node, "DistanceBeforeWeldVol", 0);
            _distanceAfterWeldVol = sytarexXML.GetAttributeFloat(node, "DistanceAfterWeldVol", 0);

            // A missing or empty attribute restores the single default entry, but an attribute
            // holding only unknown names goes through the setter and yields an empty list.
            string pFill = node.GetAttributeString("PresentationsFill", "");
            if (string.IsNullOrEmpty(pFill))
                PresentationsFillLabel = Presentations.WeldPlot.ToString();
            else
                PresentationsFillLabel = pFill;

            string pVol = node.GetAttributeString("PresentationsVol", "");
            if (string.IsNullOrEmpty(pVol))
                PresentationsVolLabel = Presentations.BScan.ToString();
            else
                PresentationsVolLabel = pVol;

            // Loaded instructions replace the current ones entirely. A file without an
            // Instructions element keeps the current ones.
            XmlNode nodeInstructions = node.SelectSingleNode("Instructions");
            if (nodeInstructions == null)
                return;
            _instructions.Clear();
            foreach (XmlElement instNode in nodeInstructions.SelectNodes("Instruction"))
            {
                _instructions.Add(ZonalSolverInstruction.XMLLoad(instNode));
            }
        }

        /// <summary>
        /// Writes every setting as an attribute, including MaxCatchAngle, and one child per rule
        /// under Instructions. An empty presentation list is written as an empty attribute, which
        /// XMLLoad reads back as the default entry rather than an empty list.
        /// </summary>
        public XmlElement XMLSave(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("ZonalSolverOptions");
            node.AddAttribute("AngleIncrement", _angleIncrement);
            node.AddAttribute("TargetThreshold", _targetThreshold);
            node.AddAttribute("MaxCatchAngle", _maxCatchAngle);
            node.AddAttribute("MaxSkips", _maxSkips);
            node.AddAttribute("DistanceBeforeWeldFill", _distanceBeforeWeldFill);
            node.AddAttribute("DistanceAfterWeldFill", _distanceAfterWeldFill);
            node.AddAttribute("DistanceBeforeWeldVol", _distanceBeforeWeldVol);
            node.AddAttribute("DistanceAfterWeldVol", _distanceAfterWeldVol);
            node.AddAttribute("PresentationsFill", PresentationsFillLabel);
            node.AddAttribute("PresentationsVol", PresentationsVolLabel);

            XmlElement nodeInstructions = doc.CreateElement("Instructions");
            node.AppendChild(nodeInstructions);
            foreach (var instr in _instructions)
            {
                // Each rule appends its own element to the Instructions node, in list order.
                instr.XmlSave(nodeInstructions);
            }

            return node;
        }
    }
}
