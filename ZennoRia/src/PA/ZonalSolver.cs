/*
 * Builds phased-array beams for the weld zones of the current document's advanced weld bevel, with
 * a beam for each solving rule in the document's ZonalSolverOptions that accepts a zone.
 * SolveBeams first runs GetAllowedState, then picks the left or right zones from the probe offset
 * and mirroring. For each zone and rule, SolveBeam sweeps inspection angles outward from the
 * rule's optimum, renders a beam at each angle, and keeps the first whose transmit path (and, for
 * pitch-catch, receive path) lands within TargetThreshold of the zone target. Each kept beam gets
 * a receive gate traced from its transmit focus point. Results collect in _solvedBeams by zone
 * name and are then added to the beamset in zone order, while Cancel and the two progress events
 * let a caller follow or stop the run.
 */
using System;
using System.Collections.Generic;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Weld;
using MiraRa;

namespace ZennoRia.PA
{
    public class ZonalSolver
    {
        /// <summary>
        /// Beamset that supplies the piece and probe for each new beam and receives the solved
        /// beams; its probe's offset and mirroring decide which weld side is solved.
        /// </summary>
        private PABeamsetZonal _beamset;
        /// <summary>
        /// Solved beams keyed by zone name, one entry per parameter set tried for that zone. The
        /// full SolveBeams clears it, but the single-zone overload only replaces its own zone's
        /// entry, so entries from an earlier full solve remain and still count toward beamset
        /// progress.
        /// </summary>
        private Dictionary<string, List<PABeamZonal>> _solvedBeams = new Dictionary<string, List<PABeamZonal>>();
        /// <summary>
        /// Number of zones in the current run, used as the denominator of beamset progress; the
        /// single-zone overload sets it to 1.
        /// </summary>
        private int _progressTotal;
        /// <summary>
        /// Set by Cancel and reset at the start of each SolveBeams; read before each zone and
        /// before each candidate angle, so a render already under way finishes first.
        /// </summary>
        private bool _cancel;

        /// <summary>
        /// Raised after each parameter set of a zone, with a percentage from the count of zones
        /// recorded so far, capped at 100.
        /// </summary>
        public event ProgressChangedHandler BeamsetProgressChanged;
        /// <summary>
        /// Raised before each candidate angle is rendered, with the percentage of candidates
        /// already tried.
        /// </summary>
        public event ProgressChangedHandler BeamProgressChanged;

        public ZonalSolver(PABeamsetZonal beamset)
        {
            _beamset = beamset;
        }
        
        /// <summary>
        /// Check to make sure the weld parameters and probe position are consistent so
        /// that the beamset zones are well defined.
        /// </summary>
        /// <returns></returns>
        public ZonalSolverAllowedState GetAllowedState()
        {
            // Checks run in this order and the first failure is returned, so a simple weld is
            // reported even when the probe position is also wrong.
            if (!Controller.Document.SubjectPiece.HasAdvancedWeld)
                return ZonalSolverAllowedState.SimpleWeldError;
            // A zero front offset fails one of these two tests whatever the mirroring, so OK needs
            // a negative offset with an unmirrored probe or a positive offset with a mirrored one.
            if (_beamset.Probe.FrontPositionWithOffset >= 0 && !_beamset.Probe.Mirrored)
                return ZonalSolverAllowedState.ProbePositionError;
            if (_beamset.Probe.FrontPositionWithOffset <= 0 && _beamset.Probe.Mirrored)
                return ZonalSolverAllowedState.ProbePositionError;
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Custom)
                return ZonalSolverAllowedState.CustomPiece;
            return ZonalSolverAllowedState.OK;
        }

        public ZonalSolverAllowedState SolveBeams()
        {
            // Reset
            _cancel = false;
            // Clearing here drops results from any earlier run so only this run's beams are added
            // below.
            _solvedBeams.Clear();

            // Check to make sure everything is hunky dory
            ZonalSolverAllowedState state = GetAllowedState();
            // On a failed check nothing is solved or added, and the results just cleared stay
            // empty.
            if (state != ZonalSolverAllowedState.OK)
                return state;

            // Init
            esgAdvancedWeldBevel adv = Controller.Document.SubjectPiece.AdvancedWeldBevel;

            // Get the weld zones we will be solving. If the probe is mounted in front, list the left side zones else list the right side zones.
            List<WeldZone> zones = new List<WeldZone>();
            // These tests match the probe checks in GetAllowedState, so after an OK state one of
            // them holds: a negative unmirrored offset solves the left zones, a positive mirrored
            // one the right zones.
            if (_beamset.Probe.FrontPositionWithOffset < 0 && !_beamset.Probe.Mirrored)
            {
                zones.AddRange(adv.LeftZones);
            }
            else if (_beamset.Probe.FrontPositionWithOffset > 0 && _beamset.Probe.Mirrored)
            {
                zones.AddRange(adv.RightZones);
            }
            else
            {
                // Invalid probe positioning.
            }

            //
            // For each zone, determine the best set up parameters that will produce an aim that intersects the target
            // With a mimimum number of skips
            //
            _progressTotal = zones.Count;
            // Zones are solved one at a time; a cancel stops before the next zone, but beams
            // already solved are still added and the method still returns OK.
            foreach (WeldZone zone in zones)
            {
                if (_cancel) break;
                SolveBeam(zone);
            }

            //
            // Now Add beams to the beamset so they appear in the tree and can be rendered
            //
            foreach (WeldZone zone in zones)
                if (_solvedBeams.ContainsKey(zone.Name))
                {
                    // Iterating zones rather than the dictionary adds beams in the bevel's zone
                    // order, and within a zone in the order of the options' rules.
                    foreach (PABeamZonal b in _solvedBeams[zone.Name])
                    {
                        _beamset.AddBeam(b);
                    }
                }

            // Runs over every beam in the beamset, including ones present before this run, so a
            // new beam whose label repeats an existing one causes both to be renumbered.
            IndexBeamNames(_beamset.Beams);
            return ZonalSolverAllowedState.OK;
        }
        
        /// <summary>
        /// Re-solves the zone of one existing beam and inserts the results at idx. Earlier results
        /// for that zone are dropped first, so only the new ones are added.
        /// </summary>
        public ZonalSolverAllowedState SolveBeams(PABeamZonal oldBeam, int idx)
        {
            // Reset
            _cancel = false;

            // Check to make sure everything is hunky dory
            ZonalSolverAllowedState state = GetAllowedState();
            if (state != ZonalSolverAllowedState.OK)
                return state;

            // Init
            esgAdvancedWeldBevel adv = Controller.Document.SubjectPiece.AdvancedWeldBevel;

            // Get the weld zone the old beam was solved for.
            WeldZone zone = adv.GetZoneByName(oldBeam.ZoneName);

            //
            // Determine the best set up parameters that will produce an aim that intersects the target
            // With a mimimum number of skips
            //
            _progressTotal = 1;

            // Removing only this zone's entry lets SolveBeam start a fresh list for it; other
            // zones' entries are kept.
            _solvedBeams.Remove(zone.Name);
            SolveBeam(zone);

            //
            // Now Add beams to the beamset so they appear in the tree and can be rendered
            //
            if (_solvedBeams.ContainsKey(zone.Name))
            {
                foreach (PABeamZonal b in _solvedBeams[zone.Name])
                {
                    // Each new beam takes the old beam's label instead of the zone name, and
                    // IndexBeamNames is not run on this path, so the copied labels stay as they
                    // are.
                    b.Label = oldBeam.Label;
                    _beamset.AddBeam(b, idx);
                }
            }

            return ZonalSolverAllowedState.OK;
        }

        /// <summary>
        /// Solves one zone once per SolveBeamParameters the options return for it; every parameter
        /// set is tried, not just the first that succeeds, and the result is true when any of them
        /// returned true.
        /// </summary>
        private bool SolveBeam(WeldZone zone)
        {
            bool solved = false;
            List<SolveBeamParameters> solveParameters = Controller.Document.ZonalSolverOptions.GetSolveBeamParameters(zone);
            foreach (SolveBeamParameters p in solveParameters)
            {
                solved |= SolveBeam(zone, p);
            }
            return solved;
        }

        /// <summary>
        /// Builds a list of candidate inputs, renders a beam for each in turn and keeps the first
        /// that reaches the target; if none does, the beam from the first candidate is kept
        /// instead. Returns false on cancel or when the kept beam has no path, and true otherwise,
        /// even for that fallback beam.
        /// </summary>
        private bool SolveBeam(WeldZone zone, SolveBeamParameters parameters)
        {
            // One solution will first be sought after with direct paths. If no beam can be found then apertures will be reduced
            // until one is found.
            List<Inputs> inputs = new List<Inputs>();
            // Two cursors start at the optimum angle: angle1 walks down and angle2 walks up by
            // AngleIncrement each step, so candidates are ordered by distance from the optimum,
            // lower side first. AngleIncrement must be positive or the while loop never ends.
            double angle1 = parameters.AngleToSolveFor;
            double angle2 = parameters.AngleToSolveFor;
            for (int i = 1; i <= Controller.Document.ZonalSolverOptions.MaxSkips; i++)
            {
                while (angle1 >= parameters.AngleMin || angle2 <= parameters.AngleMax)
                {
                    if (angle1 >= parameters.AngleMin)
                        inputs.Add(new Inputs(angle1, parameters.Aperature, parameters.ReceiveMode, parameters.PathType, i));
                    // The lower bound is inclusive and the upper bound exclusive: for optimum 55,
                    // range 50 to 60 and step 0.25, the list runs 55, 55, 54.75, 55.25, ...,
                    // 50.25, 59.75, 50, and 60 itself is never queued.
                    if (angle2 < parameters.AngleMax)
                        inputs.Add(new Inputs(angle2, parameters.Aperature, parameters.ReceiveMode, parameters.PathType, i));
                    angle1 -= Controller.Document.ZonalSolverOptions.AngleIncrement;
                    angle2 += Controller.Document.ZonalSolverOptions.AngleIncrement;
                }
            }
                       

            PABeamZonal solution = null;
            foreach (Inputs inp in inputs)
            {
                // A cancel here discards this parameter set entirely; nothing is recorded for it
                // in _solvedBeams.
                if (_cancel) return false;

                if (BeamProgressChanged != null)
                {
                    // Integer division of the candidate index: with 10 candidates, index 4 gives
                    // 801 / 20 = 40 and the last index gives 1801 / 20 = 90, so this event does
                    // not reach 100.
                    int progress = (int)(200 * inputs.IndexOf(inp) + 1) / (inputs.Count * 2);
                    BeamProgressChanged(progress);
                }

                // Create a new beam and set parameters
                PABeamZonal beam = new PABeamZonal(_beamset.SubjectPiece, _beamset.Probe);
                beam.Target = zone.Target;
                beam.TargetAngle = zone.Angle;
                beam.TargetSide = zone.Side;
                beam.ZoneName = zone.Name;
                beam.Label = zone.Name;
                // Only Volumetric and VolumetricRoot zones are volumetric and all other zone types
                // become fusion beams; the same test picks the gate method below and the
                // presentation list in the options.
                beam.Usage = (zone.Type == WeldZone.ZoneTypes.Volumetric || zone.Type == WeldZone.ZoneTypes.VolumetricRoot) ? Usages.Volumetric : Usages.Fusion;
                beam.Gain = parameters.Gain;
                beam.GlobalGain = parameters.GlobalGain;
                beam.GateThreshold = parameters.GateThreshold;
                beam.ReflectorSize = parameters.ReflectorSize;
                beam.SizingCorrectionFactor = parameters.SizingCorrectionFactor;
                beam.Presentations = parameters.Presentations;
                // Set beam, rx and tx parameters
                beam.ReceiveMode = inp.ReceiveMode;
                // The mode-converted mode is stored on the beam as plain PitchCatchAuto; its
                // difference survives only as the compression velocity given to the receiver
                // further down.
                if (inp.ReceiveMode == PAReceiveModes.PitchCatchAutoModeConverted)
                    beam.ReceiveMode = PAReceiveModes.PitchCatchAuto;
                beam.VelocityMode = VelocityModes.Shear;
                beam.TxInspectionAngle = inp.Angle;
                beam.ApertureElements = inp.Aperture;
                // Any pitch-catch mode shows the catch path, and only pulse-echo ignores the weld.
                beam.ShowCatch = inp.ReceiveMode != PAReceiveModes.PulseEcho;
                beam.IgnoreWeld = inp.ReceiveMode == PAReceiveModes.PulseEcho;
                beam.TxMaxSkips = Controller.Document.ZonalSolverOptions.MaxSkips;
                beam.RxMaxSkips = Controller.Document.ZonalSolverOptions.MaxSkips;
                beam.Rx.ApertureElements = inp.Aperture;
                beam.Rx.VelocityMode = inp.ReceiveMode == PAReceiveModes.PitchCatchAutoModeConverted ? VelocityModes.Compression : VelocityModes.Shear;

                if (inp.PathType == PathTypes.Skipped)
                    beam.TxSkipped = true;
                else if (inp.PathType == PathTypes.Direct)
                    beam.TxSkipped = false;
                else
                {
                    // For any other path type, such as SkipsMinimized, a zone angle below zero is
                    // reached directly, and zero or above by a skipped path.
                    if (zone.Angle < 0)
                        beam.TxSkipped = false;
                    else
                        beam.TxSkipped = true;
                }

                // Render the beam
                beam.RenderToLayer();
                // The first rendered candidate is held as a fallback, so the zone still gets a
                // beam when no angle reaches the target.
                if (solution == null)
                    solution = beam;

                if (!beam.Valid)
                {
                    // Beam cannot be constructed
                    continue;
                }

                // Check to make sure transmit beam intersects target zone
                if (beam.TxTargetIntersection.Distance(zone.Target) > Controller.Document.ZonalSolverOptions.TargetThreshold)
                {
                    // Transmitted beam does not intersect target
                    continue;
                }

                // Check to make sure the receive beam intersects target zone if in a Pitch/Catch mode
                if (beam.ReceiveMode != PAReceiveModes.PulseEcho && beam.RxTargetIntersection.Distance(zone.Target) > Controller.Document.ZonalSolverOptions.TargetThreshold)
                {
                    // Receive beam does not intersect target
                    continue;
                }

                // The first candidate that passes the validity check and both target checks wins,
                // and later candidates are not rendered.
                solution = beam;
                break;
            }

            // The chosen beam is recorded even if it is only the fallback, giving one entry per
            // parameter set.
            if (!_solvedBeams.ContainsKey(zone.Name))
                _solvedBeams[zone.Name] = new List<PABeamZonal>();
            _solvedBeams[zone.Name].Add(solution);

            if (BeamsetProgressChanged != null)
            {
                // _solvedBeams.Count counts zones, not beams, so in a 3-zone run the first zone
                // reports 201 / 6 = 33 after each of its parameter sets. The cap matters in the
                // single-zone overload, where _progressTotal is 1 but older zones may remain: 4
                // entries give 801 / 2 = 400, reported as 100.
                int progress = (int) (200 * _solvedBeams.Count + 1) / (_progressTotal * 2);
                if (progress > 100) progress = 100;
                BeamsetProgressChanged(progress);
            }

            // Now set the receive gate
            // Calculate backwall return path.
            if (solution == null || solution.BeamPath == null) return false;
            if (!solution.TxValid) return true;
            esgPoint p = solution.TxFocusPoint;
            double dist, frac;
            esgLine seg;
            // Locates the transmit focus point on the beam path; the segment returned there
            // supplies the direction of both rays traced below. If the point is not found, no gate
            // values are set.
            if (solution.BeamPath.DistanceAlongPath(ref p, out dist, out frac, out seg, true, false))
            {
                // Found point along beam path
                // Set the beam's UT properties to reflect this state;
                solution.GateType = GateTypes.HalfPath;
                solution.GateReflect = false;
                // Reverses the segment direction: 30 becomes 210 and 225 becomes 45.
                double angle = seg.Angle > 180 ? seg.Angle - 180 : seg.Angle + 180;
                UTBeam reflectBeam = new UTBeam();
                reflectBeam.Origin = p;
                reflectBeam.ProjectionAngle = angle;
                reflectBeam.VelocityProbe = _beamset.Probe.Velocity;
                reflectBeam.VelocityPiece = _beamset.SubjectPiece.Velocity;
                reflectBeam.Skips = 2;
                double tangentAngle = _beamset.Probe.Transducer.TransducerBaseline().TangentAngle;
                // refBeam is traced from the focus point in the reversed direction and gateBeam in
                // the segment's own direction; both use the beamset's velocity mode and the probe
                // baseline's tangent angle, and only the shear path of each trace is kept.
                BeamTree tree = reflectBeam.ProjectBeam(_beamset.VelocityMode, tangentAngle, null, false, null);
                esgPolyline refBeam = tree.GetShearBeamPath();
                reflectBeam.ProjectionAngle = seg.Angle;
                tree = reflectBeam.ProjectBeam(_beamset.VelocityMode, tangentAngle, null, false, null);
                esgPolyline gateBeam = tree.GetShearBeamPath();
                var inter = esgPoint.EmptyPoint;
                esgLine seg2;

                esgCompositPolyline left = _beamset.SubjectPiece.WeldGeometry.ProfileLeft();
                esgCompositPolyline right = _beamset.SubjectPiece.WeldGeometry.ProfileRight();
                if (zone.Type == WeldZone.ZoneTypes.Volumetric || zone.Type == WeldZone.ZoneTypes.VolumetricRoot)
                {
                    double distFromWeldBevel = Controller.Document.ZonalSolverOptions.DistanceBeforeWeldVol;
                    double distAfterWeld = Controller.Document.ZonalSolverOptions.DistanceAfterWeldVol;
                    double d2;
                    double if2;

                    double d1 = 0;
                    double if1 = 0;
                    var intersect = left;
                    // refBeam is tested against the bevel profile on the solved side (left for a
                    // negative offset, right for a positive one), and gateBeam against the other
                    // side. This gives d1 and d2 as the traced distances from the focus point to
                    // each bevel; with no crossing the distance stays 0.
                    if (_beamset.Probe.FrontPositionWithOffset > 0)
                        intersect = right;
                    if (Controller.srvRayTrace.FindIntersection(refBeam, intersect, out inter, out seg2))
                        refBeam.DistanceAlongPath(ref inter, out d1, out if1);

                    // With the default 5 before and 2 after, d1 = 3 and d2 = 4 give an offset of 8
                    // and a length of 5 + 3 + 4 + 2 = 14.
                    solution.GateOffset = d1 + distFromWeldBevel;

                    d2 = 0;
                    if2 = 0;
                    intersect = right;
                    if (_beamset.Probe.FrontPositionWithOffset > 0)
                        intersect = left;
                    if (Controller.srvRayTrace.FindIntersection(gateBeam, intersect, out inter, out seg2))
                        gateBeam.DistanceAlongPath(ref inter, out d2, out if2);

                    solution.GateLength = (float)(distFromWeldBevel + d1 + d2 + distAfterWeld);
                }
                else
                {
                    // For non volumetric zones, the position doesn't matter as much. We just want to look for base material indications above the bevel.
                    // Set gate to start just after origin
                    double distFromOrigin = Controller.Document.ZonalSolverOptions.DistanceBeforeWeldFill;
                    double distAfterWeld = Controller.Document.ZonalSolverOptions.DistanceAfterWeldFill;
                    // For non-volumetric zones the gate starts at DistanceBeforeWeldFill whatever
                    // the focus point's position.
                    solution.GateOffset = distFromOrigin;

                    double dist2 = 0;
                    double if2 = 0;
                    // gateBeam is tested against this fixed line and dist2 is the distance to the
                    // crossing, 0 if none, so with the defaults 5 and 2 and dist2 = 6 the gate
                    // length is 13.
                    esgLine top = new esgLine(0, 100, 0, -100);
                    if (Controller.srvRayTrace.FindIntersection(gateBeam, top, out inter, out seg2))
                        gateBeam.DistanceAlongPath(ref inter, out dist2, out if2);

                    solution.GateLength = (float)(distFromOrigin + dist2 + distAfterWeld);
                }
            }
            return true;
        }

        public void Cancel()
        {
            // Only raises the flag; the running solve stops at its next check and keeps what was
            // already solved.
            _cancel = true;
        }

        /// <summary>
        /// Groups beams by label and, for each label held by more than one beam, appends 1, 2, ...
        /// in list order; a label containing any digit gets a dot first, since the pattern is not
        /// anchored. Two Fill beams become Fill1 and Fill2, two Root2 beams become Root2.1 and
        /// Root2.2, and unique labels are left unchanged.
        /// </summary>
        private void IndexBeamNames(List<PABeamZonal> beams)
        {
            // Check to make sure there are not duplicate beam names in the beamset already, and fix its if it does.
            Dictionary<string, List<PABeamZonal>> dict = new Dictionary<string, List<PABeamZonal>>();
            foreach (PABeamZonal b in beams)
            {
                if (!dict.ContainsKey(b.Label))
                    dict[b.Label] = new List<PABeamZonal>();
                dict[b.Label].Add(b);
            }
            foreach (KeyValuePair<string, List<PABeamZonal>> kVal in dict)
            {
                int i = 1;
                if (kVal.Value.Count > 1)
                {
                    foreach (var b in kVal.Value)
                    {
                        string dot = "";
                        if (System.Text.RegularExpressions.Regex.IsMatch(b.Label, ".*\\d+")) dot = ".";
                        b.Label = string.Format("{0}{1}{2}", b.Label, dot, i);
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Values for one solve attempt, built from a rule by
        /// ZonalSolverOptions.GetSolveBeamParameters; SolveBeam turns the angle range into
        /// candidates and copies the remaining values onto each beam.
        /// </summary>
        public class SolveBeamParameters
        {
            private PAReceiveModes _receiveMode;
            private double _angleToSolveFor;
            private double _angleMin;
            private double _angleMax;
            private int _aperature;
            private PathTypes _pathType;
            private double _gain;
            private double _globalGain;
            private double _gateThreshold;
            private double _reflectorSize;
            double _sizingCorrectionFactor;
            List<Presentations> _presentations;

            public SolveBeamParameters(PAReceiveModes receiveMode, double angleToSolveFor, double angleMin, double angleMax, int aperature, PathTypes pathType, double gain, double globalGain, double gateThreshold, double reflectorSize, double sizingCorrectionFactor, List<Presentations> presentations)
            {
                _receiveMode = receiveMode;
                _angleToSolveFor = angleToSolveFor;
                _angleMin = angleMin;
                _angleMax = angleMax;
                _aperature = aperature;
                _pathType = pathType;
                _gain = gain;
                _globalGain = globalGain;
                _gateThreshold = gateThreshold;
                _reflectorSize = reflectorSize;
                _sizingCorrectionFactor = sizingCorrectionFactor;
                _presentations = presentations;
            }

            public PAReceiveModes ReceiveMode { get { return _receiveMode; } set { _receiveMode = value; } }
            public double AngleToSolveFor { get { return _angleToSolveFor; } set { _angleToSolveFor = value; } }
            public double AngleMin { get { return _angleMin; } set { _angleMin = value; } }
            public double AngleMax { get { return _angleMax; } set { _angleMax = value; } }
            public int Aperature { get { return _aperature; } set { _aperature = value; } }
            public double Gain { get { return _gain; } set { _gain = value; } }
            public double GlobalGain { get { return _globalGain; } set { _globalGain = value; } }
            public double GateThreshold { get { return _gateThreshold; } set { _gateThreshold = value; } }
            public double ReflectorSize { get { return _reflectorSize; } set { _reflectorSize = value; } }
            public double SizingCorrectionFactor { get { return _sizingCorrectionFactor; } set { _sizingCorrectionFactor = value; } }
            /// <summary>
            /// Derived from the receive mode, so every mode other than PulseEcho counts as
            /// pitch-catch.
            /// </summary>
            public bool PitchCatch { get { return _receiveMode != PAReceiveModes.PulseEcho; } }
            public PathTypes PathType { get { return _pathType; } set { _pathType = value; } }
            public List<Presentations> Presentations { get { return _presentations; } set { _presentations = value; } }
        }

        /// <summary>
        /// One candidate in the sweep: the angle to try, plus values copied from its parameter set
        /// and the skip index of the loop that queued it.
        /// </summary>
        private class Inputs
        {
            private double _angle;
            private int _aperture;
            private PAReceiveModes _receiveMode;
            private PathTypes _pathType;
            private int _numSkips;

            public Inputs(double angle, int aperture, PAReceiveModes receiveMode, PathTypes pathType, int numSkips)
            {
                _angle = angle;
                _aperture = aperture;
                _receiveMode = receiveMode;
                _pathType = pathType;
                _numSkips = numSkips;
            }

            public double Angle { get { return _angle; } set { _angle = value; } }
            public int Aperture { get { return _aperture; } set { _aperture = value; } }
            public PAReceiveModes ReceiveMode { get { return _receiveMode; } set { _receiveMode = value; } }
            public PathTypes PathType { get { return _pathType; } set { _pathType = value; } }
            public int NumSkips { get { return _numSkips; } set { _numSkips = value; } }
        }

    }
}
