/*
 * Builds and lays out a weld calibration block's targets from the subject piece's advanced weld
 * bevel. BuildTargets is the entry point: it either regenerates automatic targets from the bevel
 * zones and enabled builders or clones the existing ones, clones the manual targets, and then
 * positions them. Positions are either computed by PositionTargets or restored by target name. It
 * then assigns each target to the upstream, center or downstream section, rebuilds the edge
 * outlines and refreshes each target's side graphic against its section's edge layer.
 * PositionTargets lays out the downstream side and then the upstream side, walking outward from
 * zero with shared running totals passed by ref into the Position* helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Linq;

using ZennoRia.UTObjects.Weld;

using MiraRa;
using TelmeTra;

using MoreLinq;

namespace ZennoRia.CalBlock
{
    public partial class ZonalCalBlock
    {
        /// <summary>
        /// Rebuilds four closed, reflective outlines, each running from the top surface (y = 0)
        /// down to -_thickness. With width 100, overlap width 5 and thickness 20, the upstream
        /// outline spans x from -50 to 5, the downstream outline from -5 to 50, the center outline
        /// from -50 to 50 and the overlap outline from -5 to 5. The upstream and downstream
        /// outlines therefore share the overlap band.
        /// </summary>
        private void BuildEdges ()
        {
            // Overlap Edge Target
            _overlapEdges = new esgPolygon ();
            _overlapEdges.AddPoint (-_overlapWidth, 0);
            _overlapEdges.AddPoint (_overlapWidth, 0);
            _overlapEdges.AddPoint (_overlapWidth, -_thickness);
            _overlapEdges.AddPoint (-_overlapWidth, -_thickness);
            _overlapEdges.ClosePolygon ();
            _overlapEdges.Reflective = true;
            
            // US Edge Target
            _upstreamEdges = new esgPolygon ();
            _upstreamEdges.AddPoint (-_width / 2, 0);
            _upstreamEdges.AddPoint (_overlapWidth, 0);
            _upstreamEdges.AddPoint (_overlapWidth, -_thickness);
            _upstreamEdges.AddPoint (-_width / 2, -_thickness);
            _upstreamEdges.ClosePolygon ();
            _upstreamEdges.Reflective = true;

            // Center Edge Target
            _centerEdges = new esgPolygon ();
            _centerEdges.AddPoint (-_width / 2, 0);
            _centerEdges.AddPoint (_width / 2, 0);
            _centerEdges.AddPoint (_width / 2, -_thickness);
            _centerEdges.AddPoint (-_width / 2, -_thickness);
            _centerEdges.ClosePolygon ();
            _centerEdges.Reflective = true;

            // DS Edge Target
            _downstreamEdges = new esgPolygon ();
            _downstreamEdges.AddPoint (-_overlapWidth, 0);
            _downstreamEdges.AddPoint (_width / 2, 0);
            _downstreamEdges.AddPoint (_width / 2, -_thickness);
            _downstreamEdges.AddPoint (-_overlapWidth, -_thickness);
            _downstreamEdges.ClosePolygon ();
            _downstreamEdges.Reflective = true;
        }

        /// <summary>
        /// Drops every automatically built target so BuildTargets can regenerate them: a new auto
        /// list, new upstream and downstream containers, and null references for each special
        /// target. _manualZoneTargets is not touched.
        /// </summary>
        private void ResetTargets()
        {
            _autoZoneTargets = new List<ZoneTarget>();

            _upstream = new ZoneTargets();
            _downstream = new ZoneTargets();

            _centerNotch = null;

            _TOFDID = null;
            _TOFDOD = null;
            _TOFDOD2 = null;

            _transID = null;
            _transOD = null;

            _wtStrip = null;

            _sdhID = null;
            _sdhOD = null;
        }

        /// <summary>
        /// Passing true regenerates automatic targets even when _autoGenerate is off. Sections are
        /// assigned after positioning, and BuildEdges and UpdateTargetsDynamics run last because
        /// the dynamics step chooses each target's layer from the section set just before.
        /// </summary>
        public void BuildTargets(bool forceGenerate = false)
        {
            // Without an advanced weld the call returns at once, so Thickness, targets and
            // positions keep their previous values.
            if (!Controller.Document.SubjectPiece.HasAdvancedWeld)
                return;
            Thickness = Controller.Document.SubjectPiece.Thickness;
            // With manual positioning, the current position of every non-manual target is saved by
            // name before targets are rebuilt or cloned, so the new objects can take the same
            // positions back further down.
            if (!_autoPositioning)
            {
                foreach(ZoneTarget target in AllTargets)
                {
                    if (target.Manual) continue;
                    // Any stream other than Upstream, including Center, is stored in the
                    // downstream dictionary. Targets sharing a name on one side overwrite each
                    // other, and the last one wins.
                    if (target.Stream == CalBlockSides.Upstream) _usTargetPositions[target.Name] = target.Position;
                    else _dsTargetPositions[target.Name] = target.Position;
                }
            }

            if (_autoGenerate || forceGenerate)
            {
                // Regeneration starts from an empty state. Left bevel zones feed the upstream
                // targets and right zones feed the downstream targets. Dictionary.Add throws
                // ArgumentException if two zones on one side share a name.
                ResetTargets();
                Dictionary<string, WeldZone> leftZones = new Dictionary<string, WeldZone>();
                foreach (WeldZone usZone in Controller.Document.SubjectPiece.AdvancedWeldBevel.LeftZones) leftZones.Add(usZone.Name, usZone);
                BuildZoneTargets(_upstream, leftZones, CalBlockSides.Upstream);
                Dictionary<string, WeldZone> rightZones = new Dictionary<string, WeldZone>();
                foreach (WeldZone dsZone in Controller.Document.SubjectPiece.AdvancedWeldBevel.RightZones) rightZones.Add(dsZone.Name, dsZone);
                BuildZoneTargets(_downstream, rightZones, CalBlockSides.Downstream);

                if (_centerNotchBuilder.Enabled)
                {
                    // The notch takes its depth from Thickness, set from the piece above.
                    _centerNotch = _centerNotchBuilder.BuildCenter(this);
                    _centerNotchBuilder.Depth = Controller.Document.SubjectPiece.Thickness;
                    _autoZoneTargets.Add(_centerNotch);
                }
                if (_TOFDODBuilder.Enabled)
                {
                    // OD targets are anchored at y = 0, the top surface of the edge outlines. The
                    // ID targets below use y = -_thickness, the bottom surface.
                    _TOFDOD = _TOFDODBuilder.BuildTOFD(this, "TOFD OD", new esgPoint(0, 0));
                    _autoZoneTargets.Add(_TOFDOD);
                }
                if (_TOFDOD2Builder.Enabled)
                {
                    _TOFDOD2 = _TOFDOD2Builder.BuildTOFD(this, "TOFD OD 2", new esgPoint(0, 0));
                    _autoZoneTargets.Add(_TOFDOD2);
                }
                if (_TOFDIDBuilder.Enabled)
                {
                    _TOFDID = _TOFDIDBuilder.BuildTOFD(this, "TOFD ID", new esgPoint(0, -_thickness));
                    _autoZoneTargets.Add(_TOFDID);
                }
                if (_transODBuilder.Enabled)
                {
                    _transOD = _transODBuilder.BuildTransverse(this, "Trans OD", new esgPoint(0, 0));
                    _autoZoneTargets.Add(_transOD);
                }
                if (_transIDBuilder.Enabled)
                {
                    _transID = _transIDBuilder.BuildTransverse(this, "Trans ID", new esgPoint(0, -_thickness));
                    _autoZoneTargets.Add(_transID);
                }
                if (_sdhODBuilder.Enabled)
                {
                    // The OD SDH builder produces the upstream SDH named "SDH US", and the ID SDH
                    // builder produces the downstream one named "SDH DS".
                    _sdhOD = _sdhODBuilder.BuildSDH(this, "SDH US", CalBlockSides.Upstream);
                    _autoZoneTargets.Add(_sdhOD);
                }
                if (_sdhIDBuilder.Enabled)
                {
                    _sdhID = _sdhIDBuilder.BuildSDH(this, "SDH DS", CalBlockSides.Downstream);
                    _autoZoneTargets.Add(_sdhID);
                }
                if (_wtStripBuilder.Enabled)
                {
                    // Each special target is created only when its builder is enabled. Its field
                    // stays null otherwise, which PositionTargets relies on for _wtStrip.
                    _wtStrip = _wtStripBuilder.BuildWTStrip(this);
                    _autoZoneTargets.Add(_wtStrip);
                }
            }
            else
            {
                // Without regeneration, the existing automatic targets are kept but replaced by
                // clones built against this block. A target whose zone name is no longer among the
                // bevel's zones has its zone name cleared rather than being dropped.
                List<ZoneTarget> autoZoneTargets = new List<ZoneTarget>();
                List<string> weldZoneNames = new List<string>();
                List<WeldZone> rightAndLeftZones = Controller.Document.SubjectPiece.AdvancedWeldBevel.Zones;
                foreach (WeldZone zone in rightAndLeftZones)
                    weldZoneNames.Add(zone.Name);
                    
                foreach (ZoneTarget autoZoneTarget in _autoZoneTargets)
                {
                    // Check if target's zone no longer exists in list of weld zones
                    if (!weldZoneNames.Contains(autoZoneTarget.ZoneName))
                        autoZoneTarget.ZoneName = "";

                    // Instanciate a clone of the target so we don't modify the original
                    // and add it to the list of existing targets
                    ZoneTarget targetClone = ZoneTargetBuilder.CloneTarget(autoZoneTarget, this);
                    autoZoneTargets.Add(targetClone);
                }

                _autoZoneTargets = autoZoneTargets;
            }

            // Manual targets are cloned on every call whether or not automatic targets were
            // regenerated, so later position and section changes apply to fresh objects.
            List<ZoneTarget> manualZoneTargets = new List<ZoneTarget>();
            foreach (ZoneTarget manualZoneTarget in _manualZoneTargets)
            {
                // Instanciate a clone of the target so we don't modify the original
                // and add it to the list of existing targets
                ZoneTarget targetClone = ZoneTargetBuilder.CloneTarget(manualZoneTarget, this);
                manualZoneTargets.Add(targetClone);
            }
            _manualZoneTargets = manualZoneTargets;

            // Auto-positioning recomputes every position. Otherwise the positions saved at the top
            // are written back by name. Non-manual targets with no saved entry keep whatever
            // position they already have.
            if (_autoPositioning)
            {
                PositionTargets();
            } else
            {
                foreach (ZoneTarget target in AllTargets)
                {
                    if (target.Manual) continue;
                    if (target.Stream == CalBlockSides.Upstream && _usTargetPositions.ContainsKey(target.Name)) target.Position = _usTargetPositions[target.Name];
                    else if (_dsTargetPositions.ContainsKey(target.Name)) target.Position = _dsTargetPositions[target.Name];
                }
                _usTargetPositions = new Dictionary<string, double>();
                _dsTargetPositions = new Dictionary<string, double>();
                foreach (ZoneTarget target in AllTargets)
                {
                    if (target.Manual) continue;
                    if (target.Stream == CalBlockSides.Upstream) _usTargetPositions[target.Name] = target.Position;
                    else _dsTargetPositions[target.Name] = target.Position;
                }
            }

            // Center-section bounds are measured from the center. The upstream center length is
            // negated, so with lengths 20 and 30 the center section runs from -20 to 30.
            double pointOfDivergenceStart = -_usCenterLength;
            double pointOfDivergenceEnd = _dsCenterLength;

            // When positions are not measured from the center, both bounds are shifted by
            // CenterPosition to match the target positions. PositionTargets shifts those positions
            // the same way.
            if (_positionFrom != PositionFrom.Center)
            {
                pointOfDivergenceStart += CenterPosition;
                pointOfDivergenceEnd += CenterPosition;
            }

            // With CenterPosition 0 and bounds -20 and 30: a target at -25 is upstream, one at -10
            // or 30 is center, and one at 35 is downstream. Bounds are inclusive, and a target
            // exactly at CenterPosition is always center.
            foreach (ZoneTarget target in AllTargets)
            {
                if (target.Position < CenterPosition)
                {
                    if (target.Position >= pointOfDivergenceStart) target.Section = CalBlockSides.Center;
                    else target.Section = CalBlockSides.Upstream;
                } else if (target.Position > CenterPosition)
                {
                    if (target.Position <= pointOfDivergenceEnd) target.Section = CalBlockSides.Center;
                    else target.Section = CalBlockSides.Downstream;
                } else
                {
                    target.Section = CalBlockSides.Center;
                }
            }

            // This only ever turns _separateWings on. It happens when auto-positioning places SDHs
            // on either side, and nothing here turns it back off.
            if (_autoPositioning && (UpstreamSDHs.Count > 0 || DownstreamSDHs.Count > 0))
            {
                _separateWings = true;
            }

            BuildEdges();
            UpdateTargetsDynamics ();
        }

        /// <summary>
        /// Computes positions outward from zero: downstream targets get positive positions and
        /// upstream targets negative ones. The order is center-section targets, then the SDH or
        /// wing edge, then wing targets, the WT strip and the gap to the block edge. Each helper
        /// advances the section length and current position it is given, and the previous target
        /// type carries the spacing rule between helpers. With _autoLength the totals become the
        /// section lengths.
        /// </summary>
        private void PositionTargets()
        {
            List<ZoneTarget> unfilteredUsFillTargets = UpstreamFills;
            List<ZoneTarget> unfilteredUsHotPassTargets = UpstreamHotPasses;
            List<ZoneTarget> unfilteredUsRootFillTargets = UpstreamRootFills;
            List<ZoneTarget> unfilteredUsCenterLineTargets = UpstreamCenterLines;
            List<ZoneTarget> unfilteredUsCrossPenetrationTargets = UpstreamCrossPenetrations;
            List<ZoneTarget> usSDHTargets = UpstreamSDHs;
            List<ZoneTarget> unfilteredUsVolumetricTargets = UpstreamVolumetrics;
            List<ZoneTarget> unfilteredUsVolumetricRootTargets = UpstreamVolumetricRoots;
            List<ZoneTarget> usTOFDTargets = UpstreamTOFDs;
            List<ZoneTarget> usTransverseTargets = UpstreamTransverses;
            List<ZoneTarget> unfilteredUsCapNotchTargets = UpstreamCapNotches;
            List<ZoneTarget> unfilteredUsRootNotchTargets = UpstreamRootNotches;
            // Slots are split by the Section they carry into this call. Sections are reassigned
            // only after positioning, so this reflects the previous layout or how the target was
            // built.
            List<ZoneTarget> usCenterSlotTargets = UpstreamSlots.Where(t => t.Section == CalBlockSides.Center).ToList();
            List<ZoneTarget> usStreamSlotTargets = UpstreamSlots.Where(t => t.Section != CalBlockSides.Center).ToList();

            List<ZoneTarget> unfilteredDsFillTargets = DownstreamFills;
            List<ZoneTarget> unfilteredDsHotPassTargets = DownstreamHotPasses;
            List<ZoneTarget> unfilteredDsRootFillTargets = DownstreamRootFills;
            List<ZoneTarget> unfilteredDsCenterLineTargets = DownstreamCenterLines;
            List<ZoneTarget> unfilteredDsCrossPenetrationTargets = DownstreamCrossPenetrations;
            List<ZoneTarget> dsSDHTargets = DownstreamSDHs;
            List<ZoneTarget> unfilteredDsVolumetricTargets = DownstreamVolumetrics;
            List<ZoneTarget> unfilteredDsVolumetricRootTargets = DownstreamVolumetricRoots;
            List<ZoneTarget> dsTOFDTargets = DownstreamTOFDs;
            List<ZoneTarget> dsTransverseTargets = DownstreamTransverses;
            List<ZoneTarget> unfilteredDsCapNotchTargets = DownstreamCapNotches;
            List<ZoneTarget> unfilteredDsRootNotchTargets = DownstreamRootNotches;
            List<ZoneTarget> dsCenterSlotTargets = DownstreamSlots.Where(t => t.Section == CalBlockSides.Center).ToList();
            List<ZoneTarget> dsStreamSlotTargets = DownstreamSlots.Where(t => t.Section != CalBlockSides.Center).ToList();

            // Targets of one kind are grouped so that each group can share one position.
            // Overlapping for fills and volumetrics is controlled by its flag and threshold. Slots
            // are never overlapped.
            List<List<ZoneTarget>> usFillGroups = CreateOverlappedTargetGroups(unfilteredUsFillTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> usHotPassGroups = CreateOverlappedTargetGroups(unfilteredUsHotPassTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> usRootfillGroups = CreateOverlappedTargetGroups(unfilteredUsRootFillTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> usCenterLineGroups = CreateOverlappedTargetGroups(unfilteredUsCenterLineTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> usCrossPenetrationGroups = CreateOverlappedTargetGroups(unfilteredUsCrossPenetrationTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> usVolumetricGroups = CreateOverlappedTargetGroups(unfilteredUsVolumetricTargets, OverlapVolumetrics, OverlapVolumetricsThreshold);
            List<List<ZoneTarget>> usVolumetricRootGroups = CreateOverlappedTargetGroups(unfilteredUsVolumetricRootTargets, OverlapVolumetrics, OverlapVolumetricsThreshold);
            List<List<ZoneTarget>> usCenterSlotGroups = CreateOverlappedTargetGroups(usCenterSlotTargets, false, 0.0);
            List<List<ZoneTarget>> usNotchGroups = CreateOverlappedTargetGroups(usStreamSlotTargets, false, 0.0);

            List<List<ZoneTarget>> dsFillGroups = CreateOverlappedTargetGroups(unfilteredDsFillTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> dsHotPassGroups = CreateOverlappedTargetGroups(unfilteredDsHotPassTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> dsRootfillGroups = CreateOverlappedTargetGroups(unfilteredDsRootFillTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> dsCenterLineGroups = CreateOverlappedTargetGroups(unfilteredDsCenterLineTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> dsCrossPenetrationGroups = CreateOverlappedTargetGroups(unfilteredDsCrossPenetrationTargets, OverlapFills, OverlapFillsThreshold);
            List<List<ZoneTarget>> dsVolumetricGroups = CreateOverlappedTargetGroups(unfilteredDsVolumetricTargets, OverlapVolumetrics, OverlapVolumetricsThreshold);
            List<List<ZoneTarget>> dsVolumetricRootGroups = CreateOverlappedTargetGroups(unfilteredDsVolumetricRootTargets, OverlapVolumetrics, OverlapVolumetricsThreshold);
            List<List<ZoneTarget>> dsCenterSlotGroups = CreateOverlappedTargetGroups(dsCenterSlotTargets, false, 0.0);
            List<List<ZoneTarget>> dsNotchGroups = CreateOverlappedTargetGroups(dsStreamSlotTargets, false, 0.0);

            // Each slot count is the larger of the two sides' counts. With Symmetrical set, both
            // sides then reserve the same number of spacing steps and their layouts mirror each
            // other even when one side has fewer targets.
            int maxFillGroups = Math.Max(usFillGroups.Count, dsFillGroups.Count);
            int maxHotPassesGroups = Math.Max(usHotPassGroups.Count, dsHotPassGroups.Count);
            int maxRootfillGroups = Math.Max(usRootfillGroups.Count, dsRootfillGroups.Count);
            int maxCenterLinesGroups = Math.Max(usCenterLineGroups.Count, dsCenterLineGroups.Count);
            int maxcrossPenetrationGroups = Math.Max(usCrossPenetrationGroups.Count, dsCrossPenetrationGroups.Count);
            int maxVolumetricGroups = Math.Max(usVolumetricGroups.Count, dsVolumetricGroups.Count);
            int maxVolumetricRootGroups = Math.Max(usVolumetricRootGroups.Count, dsVolumetricRootGroups.Count);
            // TOFD and transverse targets are counted individually, not in groups, because
            // PositionSimpleTargets places one target per step.
            int maxTOFDGroups = Math.Max(usTOFDTargets.Count, dsTOFDTargets.Count);
            int maxTransverseGroups = Math.Max(usTransverseTargets.Count, dsTransverseTargets.Count);
            int maxNotchPairGroups = Math.Max(unfilteredUsCapNotchTargets.Count, unfilteredDsCapNotchTargets.Count);
            int maxRootNotchPairGroups = Math.Max(unfilteredUsRootNotchTargets.Count, unfilteredDsRootNotchTargets.Count);
            // One count drives both cap and root notches, since PositionNotches places the i-th
            // cap and the i-th root notch in the same step.
            int maxNotchPair = Math.Max(maxNotchPairGroups, maxRootNotchPairGroups);
            int maxNotchGroups = Math.Max(usCenterSlotTargets.Count, dsCenterSlotTargets.Count);
            int maxNotchStreamGroups = Math.Max(usStreamSlotTargets.Count, dsStreamSlotTargets.Count);

            // The longest SDH on each side is found, with 0 when a side has none. The overall
            // maximum is used for symmetrical layouts and each side's own maximum otherwise.
            double maxSDHLength = 0;
            foreach (ZoneTarget sdhTarget in usSDHTargets)
                if (sdhTarget.Length > maxSDHLength) maxSDHLength = sdhTarget.Length;
            double maxDsSDHLength = 0;
            foreach (ZoneTarget sdhTarget in dsSDHTargets)
                if (sdhTarget.Length > maxDsSDHLength) maxDsSDHLength = sdhTarget.Length;
            double maxStreamSDHLength = Math.Max(maxSDHLength, maxDsSDHLength);

            double usWingLength = 0;
            double usCenterLength = 0;
            double dsWingLength = 0;
            double dsCenterLength = 0;
            double lengthOffset = 0;
            double currentPosition = 0;
            CalBlockSimpleTargetTypes previousTargetType;

            previousTargetType = CalBlockSimpleTargetTypes.Center;

            // The center notch always sits at 0, and the layout starts with Center as the previous
            // type so the first spacing is measured from it.
            CenterNotch.Position = currentPosition;
            CenterNotch.CompleteTarget();

            PositionNotches(maxNotchPair, unfilteredDsCapNotchTargets, unfilteredDsRootNotchTargets, ref previousTargetType, ref dsCenterLength, ref currentPosition, false);
            PositionSimpleTargets(maxTransverseGroups, dsTransverseTargets, CalBlockSimpleTargetTypes.Transverse, ref previousTargetType, ref dsCenterLength, ref currentPosition, false);
            // TOFD targets are spaced using the Notch type's offsets.
            PositionSimpleTargets(maxTOFDGroups, dsTOFDTargets, CalBlockSimpleTargetTypes.Notch, ref previousTargetType, ref dsCenterLength, ref currentPosition, false);
            PositionTargetGroups(maxVolumetricRootGroups, dsVolumetricRootGroups, ref previousTargetType, ref dsCenterLength, ref currentPosition, false);
            PositionTargetGroups(maxVolumetricGroups, dsVolumetricGroups, ref previousTargetType, ref dsCenterLength, ref currentPosition, false);
            PositionTargetGroups(maxNotchGroups, dsCenterSlotGroups, ref previousTargetType, ref dsCenterLength, ref currentPosition, false);
            PositionTargetSDHOrWing(maxStreamSDHLength, maxDsSDHLength, dsSDHTargets, ref previousTargetType, ref dsCenterLength, ref currentPosition, false);
            // Start the downstream wing from the downstream center length
            // if we are not autocalculating the lengths.
            if (!_autoLength) currentPosition = _dsCenterLength;
            // Wing targets accumulate into dsWingLength while currentPosition keeps running from
            // the center-section distance, so positions stay measured from zero.
            PositionTargetGroups(maxCenterLinesGroups, dsCenterLineGroups, ref previousTargetType, ref dsWingLength, ref currentPosition, false);
            PositionTargetGroups(maxcrossPenetrationGroups, dsCrossPenetrationGroups, ref previousTargetType, ref dsWingLength, ref currentPosition, false);
            PositionTargetGroups(maxRootfillGroups, dsRootfillGroups, ref previousTargetType, ref dsWingLength, ref currentPosition, false);
            PositionTargetGroups(maxHotPassesGroups, dsHotPassGroups, ref previousTargetType, ref dsWingLength, ref currentPosition, false);
            PositionTargetGroups(maxFillGroups, dsFillGroups, ref previousTargetType, ref dsWingLength, ref currentPosition, false);
            PositionTargetGroups(maxNotchStreamGroups, dsNotchGroups, ref previousTargetType, ref dsWingLength, ref currentPosition, false);

            // The downstream pass places the WT strip after the last downstream wing target. The
            // upstream pass below runs later and sets the strip's position again, so its value is
            // the one kept.
            if (_wtStrip != null){ 
                lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.WTStrip);
                previousTargetType = CalBlockSimpleTargetTypes.WTStrip;
                dsWingLength += lengthOffset;
                dsWingLength += _wtStrip.Length;
                currentPosition += lengthOffset;
                _wtStrip.Position = currentPosition;
            }

            // The gap to the block edge lengthens the wing but moves no target, so currentPosition
            // is not advanced.
            lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.Edge);
            dsWingLength += lengthOffset;
            // Reset section while we gather upstream data
            previousTargetType = CalBlockSimpleTargetTypes.Center;

            // The upstream pass starts again from zero with Center as the previous type. Helpers
            // given true store negated positions.
            currentPosition = 0;

            PositionNotches(maxNotchPair, unfilteredUsCapNotchTargets, unfilteredUsRootNotchTargets, ref previousTargetType, ref usCenterLength, ref currentPosition, true);
            PositionSimpleTargets(maxTransverseGroups, usTransverseTargets, CalBlockSimpleTargetTypes.Transverse, ref previousTargetType, ref usCenterLength, ref currentPosition, true);
            PositionSimpleTargets(maxTOFDGroups, usTOFDTargets, CalBlockSimpleTargetTypes.Notch, ref previousTargetType, ref usCenterLength, ref currentPosition, true);
            PositionTargetGroups(maxVolumetricRootGroups, usVolumetricRootGroups, ref previousTargetType, ref usCenterLength, ref currentPosition, true);
            PositionTargetGroups(maxVolumetricGroups, usVolumetricGroups, ref previousTargetType, ref usCenterLength, ref currentPosition, true);
            PositionTargetGroups(maxNotchGroups, usCenterSlotGroups, ref previousTargetType, ref usCenterLength, ref currentPosition, true);
            PositionTargetSDHOrWing(maxStreamSDHLength, maxSDHLength, usSDHTargets, ref previousTargetType, ref usCenterLength, ref currentPosition, true);
            // Start the upstream wing from the upstream center length
            // if we are not autocalculating the lengths.
            if (!_autoLength) currentPosition = _usCenterLength;

            PositionTargetGroups(maxCenterLinesGroups, usCenterLineGroups, ref previousTargetType, ref usWingLength, ref currentPosition, true);
            PositionTargetGroups(maxcrossPenetrationGroups, usCrossPenetrationGroups, ref previousTargetType, ref usWingLength, ref currentPosition, true);
            PositionTargetGroups(maxRootfillGroups, usRootfillGroups, ref previousTargetType, ref usWingLength, ref currentPosition, true);
            PositionTargetGroups(maxHotPassesGroups, usHotPassGroups, ref previousTargetType, ref usWingLength, ref currentPosition, true);
            PositionTargetGroups(maxFillGroups, usFillGroups, ref previousTargetType, ref usWingLength, ref currentPosition, true);
            PositionTargetGroups(maxNotchStreamGroups, usNotchGroups, ref previousTargetType, ref usWingLength, ref currentPosition, true);

            if (_wtStrip != null)
            {
                lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.WTStrip);
                previousTargetType = CalBlockSimpleTargetTypes.WTStrip;
                usWingLength += lengthOffset;
                usWingLength += _wtStrip.Length;
                currentPosition += lengthOffset;
                _wtStrip.Position = currentPosition;
            }

            lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.Edge);
            usWingLength += lengthOffset;

            // Set the section lengths if we are autocalculating them
            if (_autoLength)
            {
                _usWingLength = usWingLength;
                _usCenterLength = usCenterLength;
                _dsWingLength = dsWingLength;
                _dsCenterLength = dsCenterLength;
            }

            // Positions are rebased so zero is the upstream end of the block. With upstream wing
            // 60 and upstream center 40, a target at -40 moves to 60 and the center notch moves to
            // 100.
            if (_positionFrom != PositionFrom.Center)
            {
                foreach (ZoneTarget target in AllTargets) target.Position += _usWingLength + _usCenterLength;
            }
        }

        /// <summary>
        /// Places the i-th cap and root notches on each step. The first offset spaces the notch
        /// from the previous type. When the step is used, a second offset spaces notch from notch.
        /// Without OverlapNotches that second offset separates the cap notch from the root notch,
        /// which is placed one step further out. With OverlapNotches both share one position.
        /// </summary>
        private void PositionNotches(int maxNotches, List<ZoneTarget> capNotches, List<ZoneTarget> rootNotches, ref CalBlockSimpleTargetTypes previousTargetType, ref double sectionLength, ref double currentPosition, bool upstream)
        {
            // Notches
            for (int i = 0; i < maxNotches; i++)
            {
                // The previous type is updated even when this side has no notch for the step, so
                // the next helper's spacing is measured as if a notch were there.
                double lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.Notch);
                previousTargetType = CalBlockSimpleTargetTypes.Notch;

                // A step advances the position when Symmetrical is set, even on a side with no
                // notch for that index, so both sides stay aligned.
                if (Symmetrical || capNotches.Count > i || rootNotches.Count > i)
                {
                    sectionLength += lengthOffset;
                    currentPosition += lengthOffset;
                    lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.Notch);
                    previousTargetType = CalBlockSimpleTargetTypes.Notch;
                }

                if (capNotches.Count > i)
                {
                    var notchTarget = capNotches[i];
                    notchTarget.Position = upstream ? -currentPosition : currentPosition;

                    if (!OverlapNotches)
                    {
                        sectionLength += lengthOffset;
                        currentPosition += lengthOffset;
                    }
                }

                if (rootNotches.Count > i)
                {
                    var notchTarget = rootNotches[i];
                    notchTarget.Position = upstream ? -currentPosition : currentPosition;
                }
            }
        }

        /// <summary>
        /// Places one target per step using the spacing between the previous type and targetType.
        /// With offset 10, three targets on the other side and one here, a symmetrical layout still
        /// advances 30 while placing only the first target, at 10.
        /// </summary>
        private void PositionSimpleTargets(int maxTargets, List<ZoneTarget> targets, CalBlockSimpleTargetTypes targetType, ref CalBlockSimpleTargetTypes previousTargetType, ref double sectionLength, ref double currentPosition, bool upstream)
        {
            for (int i = 0; i < maxTargets; i++)
            {
                double lengthOffset = GetLengthOffset(previousTargetType, targetType);
                previousTargetType = targetType;
                if (Symmetrical || targets.Count > i)
                {
                    sectionLength += lengthOffset;
                    currentPosition += lengthOffset;
                }

                if (targets.Count > i)
                {
                    var target = targets[i];
                    target.Position = upstream ? -currentPosition : currentPosition;
                }
            }
        }

        /// <summary>
        /// Works like PositionSimpleTargets but with flat-bottom-hole spacing. Every target in a
        /// group gets the same position, which is how overlapped groups end up stacked at one
        /// point.
        /// </summary>
        private void PositionTargetGroups(int maxTargets, List<List<ZoneTarget>> targetGroups, ref CalBlockSimpleTargetTypes previousTargetType, ref double sectionLength, ref double currentPosition, bool upstream)
        {
            for (int i = 0; i < maxTargets; i++)
            {
                double lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.FlatBottomHole);
                previousTargetType = CalBlockSimpleTargetTypes.FlatBottomHole;

                if (Symmetrical || targetGroups.Count > i)
                {
                    sectionLength += lengthOffset;
                    currentPosition += lengthOffset;
                }

                if (targetGroups.Count > i)
                {
                    var targets = targetGroups[i];
                    foreach (ZoneTarget target in targets)
                        target.Position = upstream ? -currentPosition : currentPosition;
                }
            }
        }

        /// <summary>
        /// Closes the center section. When Symmetrical is set or this side has SDHs, the length
        /// grows by a spacing offset plus the SDH length: the first argument for symmetrical
        /// layouts, the second otherwise. All of this side's SDHs share the resulting position.
        /// Otherwise only the wing edge gap is added.
        /// </summary>
        private void PositionTargetSDHOrWing(double maxSDHLength, double maxStreamSDHLength, List<ZoneTarget> targets, ref CalBlockSimpleTargetTypes previousTargetType, ref double sectionLength, ref double currentPosition, bool upstream)
        {
            if (Symmetrical || targets.Count > 0)
            {
                double lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.WingEdge);
                previousTargetType = CalBlockSimpleTargetTypes.WingEdge;

                // Once an SDH length exists, the spacing used is from the wing edge to a
                // flat-bottom hole instead of from the previous type.
                if (maxSDHLength > 0)
                {
                    lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.FlatBottomHole);
                    previousTargetType = CalBlockSimpleTargetTypes.WingEdge;
                }

                if (Symmetrical) sectionLength += lengthOffset + maxSDHLength;
                else sectionLength += lengthOffset + maxStreamSDHLength;

                // Here the position jumps to the accumulated section length rather than being
                // incremented. The two agree only when this section's running length and position
                // started from the same point.
                currentPosition = sectionLength;
                foreach (ZoneTarget target in targets)
                    target.Position = upstream ? -currentPosition : currentPosition;
            } else
            {
                double lengthOffset = GetLengthOffset(previousTargetType, CalBlockSimpleTargetTypes.WingEdge);
                previousTargetType = CalBlockSimpleTargetTypes.WingEdge;
                sectionLength += lengthOffset;
                currentPosition += lengthOffset;
            }
        }

        /// <summary>
        /// Gives each target's side graphic the edge layer of its section, so Section must already
        /// be assigned. Only flat-hole and notch graphics are updated. A target whose section
        /// matches no case skips the update, but CompleteTarget is still called on every target.
        /// </summary>
        private void UpdateTargetsDynamics ()
        {
            // Upstream side layer.
            esgLayer usLayer = new esgLayer ("");
            // Each layer holds one section's edge outline, built freshly by BuildEdges earlier in
            // the same call.
            usLayer.Add (UpstreamEdges);

            esgLayer dsLayer = new esgLayer ("");
            dsLayer.Add (DownstreamEdges);

            esgLayer centerLayer = new esgLayer ("");
            centerLayer.Add (CenterEdges);

            foreach(ZoneTarget target in AllTargets)
            {
                esgGraphic targetCircle = target.SideTarget;
                if (targetCircle is esgTargetFlatHole targetAsFlatHole)
                {
                    switch (target.Section)
                    {
                        case CalBlockSides.Upstream:
                            targetAsFlatHole.UpdateDynamics(usLayer);
                            break;
                        case CalBlockSides.Downstream:
                            targetAsFlatHole.UpdateDynamics(dsLayer);
                            break;
                        case CalBlockSides.Center:
                            targetAsFlatHole.UpdateDynamics(centerLayer);
                            break;
                    }
                    // The updated graphic is written back through the SideTarget property after
                    // its dynamics change.
                    target.SideTarget = targetAsFlatHole;
                } else if (targetCircle is esgTargetNotch targetAsNotch)
                {
                    switch (target.Section)
                    {
                        case CalBlockSides.Upstream:
                            targetAsNotch.UpdateDynamics(usLayer);
                            break;
                        case CalBlockSides.Downstream:
                            targetAsNotch.UpdateDynamics(dsLayer);
                            break;
                        case CalBlockSides.Center:
                            targetAsNotch.UpdateDynamics(centerLayer);
                            break;
                    }
                    target.SideTarget = targetAsNotch;
                }
                // CompleteTarget runs for every target, including ones whose side graphic is
                // neither a flat hole nor a notch.
                target.CompleteTarget();
            }
        }
    }
}
