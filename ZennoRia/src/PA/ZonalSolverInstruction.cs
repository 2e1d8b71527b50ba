using System;
using System.Xml;
using ZennoRia.UTObjects.Weld;
using SYTAREX.Services;

namespace ZennoRia.PA
{
    /// <summary>
    /// One rule of the zonal solver: for weld zones of ZoneType whose face angle (degrees from
    /// vertical, either side) lies in ZoneAngleRangeStart..ZoneAngleRangeEnd, solve a beam of the
    /// given aperture, path and receive mode near BeamAngleOptimal within BeamAngleMin..Max, and
    /// give it the gain, gate and sizing values. Without an optimal angle the beam is sought
    /// perpendicular to the zone face (BeamPerpendicular).
    /// </summary>
    public class ZonalSolverInstruction
    {
        private ZoneTypes _zoneType = ZoneTypes.Root;
        private double _zoneAngleRangeStart = 0;
        private double _zoneAngleRangeEnd = 90;
        private double? _beamAngleOptimal;
        private double _beamAngleMin = 45;
        private double _beamAngleMax = 135;
        private int _beamAperture = 16;
        private PathTypes _pathType = PathTypes.Direct;
        private PAReceiveModes _receiveMode = PAReceiveModes.PulseEcho;
        private double _gain = 30;
        private double _globalGain = 0;
        private double _gateThreshold = 20;
        private double _reflectorSize = 1;
        private double _sizingCorrectionFactor = 1;

        public ZonalSolverInstruction()
        {
        }

        /// <summary>
        /// A rule with a perpendicular beam (no optimal angle).
        /// </summary>
        public ZonalSolverInstruction(ZoneTypes zoneType, double zoneAngleRangeStart, double zoneAngleRangeEnd, int beamAperture,
            PathTypes pathType, PAReceiveModes receiveMode, double gain, double globalGain, double gateThreshold,
            double reflectorSize, double sizingCorrectionFactor)
        {
            _zoneType = zoneType;
            _zoneAngleRangeStart = zoneAngleRangeStart;
            _zoneAngleRangeEnd = zoneAngleRangeEnd;
            _beamAngleOptimal = null;
            _beamAperture = beamAperture;
            _pathType = pathType;
            _receiveMode = receiveMode;
            _gain = gain;
            _globalGain = globalGain;
            _gateThreshold = gateThreshold;
            _reflectorSize = reflectorSize;
            _sizingCorrectionFactor = sizingCorrectionFactor;
        }

        /// <summary>
        /// A rule with an optimal beam angle and the range it may be moved within.
        /// </summary>
        public ZonalSolverInstruction(ZoneTypes zoneType, double zoneAngleRangeStart, double zoneAngleRangeEnd,
            double beamAngleOptimal, double beamAngleMin, double beamAngleMax, int beamAperture,
            PathTypes pathType, PAReceiveModes receiveMode, double gain, double globalGain, double gateThreshold,
            double reflectorSize, double sizingCorrectionFactor)
            : this(zoneType, zoneAngleRangeStart, zoneAngleRangeEnd, beamAperture, pathType, receiveMode, gain, globalGain,
                  gateThreshold, reflectorSize, sizingCorrectionFactor)
        {
            _beamAngleOptimal = beamAngleOptimal;
            _beamAngleMin = beamAngleMin;
            _beamAngleMax = beamAngleMax;
        }

        public ZoneTypes ZoneType { get { return _zoneType; } set { _zoneType = value; } }

        /// <summary>
        /// ZoneType by name, for the instruction grid's combo column.
        /// </summary>
        public string ZoneTypeString
        {
            get { return _zoneType.ToString(); }
            set { _zoneType = (ZoneTypes)Enum.Parse(typeof(ZoneTypes), value); }
        }

        public double ZoneAngleRangeStart { get { return _zoneAngleRangeStart; } set { _zoneAngleRangeStart = value; } }
        public double ZoneAngleRangeEnd { get { return _zoneAngleRangeEnd; } set { _zoneAngleRangeEnd = value; } }

        /// <summary>
        /// True when the rule has no optimal angle and the beam is sought perpendicular to the zone
        /// face. Clearing it gives the rule an optimal angle in the middle of its range.
        /// </summary>
        public bool BeamPerpendicular
        {
            get { return !_beamAngleOptimal.HasValue; }
            set
            {
                if (value) _beamAngleOptimal = null;
                else if (!_beamAngleOptimal.HasValue) _beamAngleOptimal = (_beamAngleMin + _beamAngleMax) / 2;
            }
        }

        public double? BeamAngleOptimal { get { return _beamAngleOptimal; } set { _beamAngleOptimal = value; } }
        public double BeamAngleMin { get { return _beamAngleMin; } set { _beamAngleMin = value; } }
        public double BeamAngleMax { get { return _beamAngleMax; } set { _beamAngleMax = value; } }
        public int BeamAperture { get { return _beamAperture; } set { _beamAperture = value; } }
        public PathTypes PathType { get { return _pathType; } set { _pathType = value; } }

        public string PathTypeString
        {
            get { return _pathType.ToString(); }
            set { _pathType = (PathTypes)Enum.Parse(typeof(PathTypes), value); }
        }

        public PAReceiveModes ReceiveMode { get { return _receiveMode; } set { _receiveMode = value; } }

        public string ReceiveModeString
        {
            get { return _receiveMode.ToString(); }
            set { _receiveMode = (PAReceiveModes)Enum.Parse(typeof(PAReceiveModes), value); }
        }

        public double Gain { get { return _gain; } set { _gain = value; } }
        public double GlobalGain { get { return _globalGain; } set { _globalGain = value; } }
        public double GateThreshold { get { return _gateThreshold; } set { _gateThreshold = value; } }
        public double ReflectorSize { get { return _reflectorSize; } set { _reflectorSize = value; } }
        public double SizingCorrectionFactor { get { return _sizingCorrectionFactor; } set { _sizingCorrectionFactor = value; } }

        /// <summary>
        /// True when the zone is of this rule's type and its face angle, measured from vertical
        /// on either side and rounded to 2 decimals, lies within the rule's range (ends included).
        /// Volumetric zones are numbered bottom up within their band (V1, V2...); the first of a
        /// band (or the only one, left unnumbered) goes to the First... types, the rest to the
        /// plural ones.
        /// </summary>
        public bool HandlesZone(WeldZone zone)
        {
            if (!TypeMatches(zone)) return false;
            double angle = Math.Round(Math.Abs(zone.Angle), 2);
            return angle >= _zoneAngleRangeStart && angle <= _zoneAngleRangeEnd;
        }

        bool TypeMatches(WeldZone zone)
        {
            switch (_zoneType)
            {
                case ZoneTypes.Root: return zone.Type == WeldZone.ZoneTypes.Root;
                case ZoneTypes.HotPass: return zone.Type == WeldZone.ZoneTypes.HotPass;
                case ZoneTypes.Fills: return zone.Type == WeldZone.ZoneTypes.Fill || zone.Type == WeldZone.ZoneTypes.RootFill;
                case ZoneTypes.UpperFill: return zone.Type == WeldZone.ZoneTypes.UpperFill;
                case ZoneTypes.FirstVolumetricRoot: return zone.Type == WeldZone.ZoneTypes.VolumetricRoot && IsFirstOfBand(zone);
                case ZoneTypes.VolumetricRoots: return zone.Type == WeldZone.ZoneTypes.VolumetricRoot && !IsFirstOfBand(zone);
                case ZoneTypes.FirstVolumetric: return zone.Type == WeldZone.ZoneTypes.Volumetric && IsFirstOfBand(zone);
                case ZoneTypes.Volumetrics: return zone.Type == WeldZone.ZoneTypes.Volumetric && !IsFirstOfBand(zone);
                default: return false;
            }
        }

        static bool IsFirstOfBand(WeldZone zone)
        {
            string name = zone.Name ?? "";
            int i = name.Length;
            while (i > 0 && char.IsDigit(name[i - 1])) i--;
            if (i == name.Length) return true;
            return int.TryParse(name.Substring(i), out int number) && number == 1;
        }

        public ZonalSolverInstruction Clone()
        {
            return (ZonalSolverInstruction)MemberwiseClone();
        }

        public void XmlSave(XmlElement parentNode)
        {
            XmlElement node = parentNode.OwnerDocument.CreateElement("Instruction");
            node.AddAttribute("ZoneType", _zoneType.ToString());
            node.AddAttribute("ZoneAngleRangeStart", _zoneAngleRangeStart);
            node.AddAttribute("ZoneAngleRangeEnd", _zoneAngleRangeEnd);
            // An instruction without an optimal angle writes no BeamAngleOptimal attribute.
            if (_beamAngleOptimal.HasValue) node.AddAttribute("BeamAngleOptimal", _beamAngleOptimal.Value);
            node.AddAttribute("BeamAngleMin", _beamAngleMin);
            node.AddAttribute("BeamAngleMax", _beamAngleMax);
            node.AddAttribute("BeamAperture", _beamAperture);
            node.AddAttribute("PathType", _pathType.ToString());
            node.AddAttribute("ReceiveMode", _receiveMode.ToString());
            node.AddAttribute("Gain", _gain);
            node.AddAttribute("GlobalGain", _globalGain);
            node.AddAttribute("GateThreshold", _gateThreshold);
            node.AddAttribute("ReflectorSize", _reflectorSize);
            node.AddAttribute("SizingCorrectionFactor", _sizingCorrectionFactor);
            parentNode.AppendChild(node);
        }

        public static ZonalSolverInstruction XMLLoad(XmlElement node)
        {
            var i = new ZonalSolverInstruction();
            i._zoneType = node.GetAttributeEnum("ZoneType", i._zoneType);
            i._zoneAngleRangeStart = node.GetAttributeDouble("ZoneAngleRangeStart", i._zoneAngleRangeStart);
            i._zoneAngleRangeEnd = node.GetAttributeDouble("ZoneAngleRangeEnd", i._zoneAngleRangeEnd);
            i._beamAngleOptimal = node.HasAttribute("BeamAngleOptimal") ? node.GetAttributeDouble("BeamAngleOptimal") : (double?)null;
            i._beamAngleMin = node.GetAttributeDouble("BeamAngleMin", i._beamAngleMin);
            i._beamAngleMax = node.GetAttributeDouble("BeamAngleMax", i._beamAngleMax);
            i._beamAperture = node.GetAttributeInt("BeamAperture", i._beamAperture);
            i._pathType = node.GetAttributeEnum("PathType", i._pathType);
            i._receiveMode = node.GetAttributeEnum("ReceiveMode", i._receiveMode);
            i._gain = node.GetAttributeDouble("Gain", i._gain);
            i._globalGain = node.GetAttributeDouble("GlobalGain", i._globalGain);
            i._gateThreshold = node.GetAttributeDouble("GateThreshold", i._gateThreshold);
            i._reflectorSize = node.GetAttributeDouble("ReflectorSize", i._reflectorSize);
            i._sizingCorrectionFactor = node.GetAttributeDouble("SizingCorrectionFactor", i._sizingCorrectionFactor);
            return i;
        }
    }
}
