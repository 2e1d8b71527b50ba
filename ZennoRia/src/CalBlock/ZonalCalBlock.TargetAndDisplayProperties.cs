/*
 * Merges the calibration block's automatic and manual zone targets into lists grouped by stream
 * side and target type, and exposes builders, visibility flags, overlap settings, report options
 * and bracket values as plain field access. Each grouped list is rebuilt on every read. Automatic
 * targets go into a SortedDictionary keyed by Name first, then manual ones, so a manual target
 * whose Name matches an automatic one replaces it. The values come back in key order as a new
 * list. Some groups order their names with SortPrefixedInts and others with the default string
 * comparer, and two static helpers build the default report frame template location.
 */
using TelmeTra;
using NDTLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZennoRia.CalBlock
{
  public partial class ZonalCalBlock
  {
    #region Properties

    /// <summary>
    /// Rebuilt on each read and kept nowhere between calls. Keeps only upstream CrossPenetration
    /// targets, keyed by Name. The result is ordered by SortPrefixedInts, and it is an empty list
    /// when neither collection has a match.
    /// </summary>
    public List<ZoneTarget> UpstreamCrossPenetrations
    {
      get
      {
        // The comparer sets the output order and also decides which names count as duplicates,
        // since SortedDictionary treats keys its comparer calls equal as one key.
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        // Automatic targets are added first so the manual loop below can overwrite them by Name;
        // swapping the two loops would let automatic targets win instead.
        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.CrossPenetration)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.CrossPenetration)
            resortedDict[zt.Name] = zt;

        // ToList copies the values into a fresh list, so adding or removing items in the result
        // leaves _autoZoneTargets and _manualZoneTargets unchanged.
        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Same auto-then-manual merge as UpstreamCrossPenetrations, filtered to upstream Volumetric
    /// targets and ordered by SortPrefixedInts.
    /// </summary>
    public List<ZoneTarget> UpstreamVolumetrics
    {
      get
      {
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.Volumetric)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.Volumetric)
            resortedDict[zt.Name] = zt;

        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Same merge for upstream VolumetricRoot targets; because Type is tested for equality, a
    /// VolumetricRoot target never appears in UpstreamVolumetrics or the reverse.
    /// </summary>
    public List<ZoneTarget> UpstreamVolumetricRoots
    {
      get
      {
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.VolumetricRoot)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.VolumetricRoot)
            resortedDict[zt.Name] = zt;

        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Same merge for upstream TOFD targets, but no comparer is passed, so names follow default
    /// string ordering: "TOFD10" sorts before "TOFD2" because keys are compared character by
    /// character rather than by numeric value.
    /// </summary>
    public List<ZoneTarget> UpstreamTOFDs
    {
      get
      {
        // A null Name on any matching target makes the indexer assignment throw
        // ArgumentNullException, since SortedDictionary rejects null keys; the same holds in every
        // grouped getter here.
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.TOFD)
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.TOFD)
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Upstream Slot targets, merged auto-then-manual and ordered by default string comparison.
    /// </summary>
    public List<ZoneTarget> UpstreamSlots
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.Slot)
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.Slot)
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Upstream Transverse targets, merged auto-then-manual and ordered by default string
    /// comparison.
    /// </summary>
    public List<ZoneTarget> UpstreamTransverses
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.Transverse)
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.Transverse)
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Upstream SideDrilledHole targets, merged auto-then-manual and ordered by default string
    /// comparison.
    /// </summary>
    public List<ZoneTarget> UpstreamSDHs
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.SideDrilledHole)
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && zt.Type == CalBlockTargetTypes.SideDrilledHole)
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Combines two types, CapNotch and CapHAZ, in one dictionary, so both kinds interleave by Name
    /// rather than forming separate runs. A CapHAZ and a CapNotch that share a Name collapse into a
    /// single entry, and the later one added wins.
    /// </summary>
    public List<ZoneTarget> UpstreamCapNotches
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && (zt.Type == CalBlockTargetTypes.CapNotch || zt.Type == CalBlockTargetTypes.CapHAZ))
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && (zt.Type == CalBlockTargetTypes.CapNotch || zt.Type == CalBlockTargetTypes.CapHAZ))
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Upstream RootNotch and RootHAZ targets pooled into one name-ordered list, with the same
    /// collapsing of shared names as UpstreamCapNotches.
    /// </summary>
    public List<ZoneTarget> UpstreamRootNotches
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && (zt.Type == CalBlockTargetTypes.RootNotch || zt.Type == CalBlockTargetTypes.RootHAZ))
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Upstream && (zt.Type == CalBlockTargetTypes.RootNotch || zt.Type == CalBlockTargetTypes.RootHAZ))
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// From here down the getters test CalBlockSides.Downstream instead of Upstream. This one keeps
    /// Fill targets, merged auto-then-manual and ordered by SortPrefixedInts.
    /// </summary>
    public List<ZoneTarget> DownstreamFills
    {
      get
      {
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.Fill)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.Fill)
            resortedDict[zt.Name] = zt;

        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream HotPass targets, merged auto-then-manual and ordered by SortPrefixedInts.
    /// </summary>
    public List<ZoneTarget> DownstreamHotPasses
    {
      get
      {
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.HotPass)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.HotPass)
            resortedDict[zt.Name] = zt;

        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream RootFill targets; RootFill is tested separately from Fill, so the two lists never
    /// share a target.
    /// </summary>
    public List<ZoneTarget> DownstreamRootFills
    {
      get
      {
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.RootFill)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.RootFill)
            resortedDict[zt.Name] = zt;

        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream CenterLine targets, merged auto-then-manual and ordered by SortPrefixedInts.
    /// </summary>
    public List<ZoneTarget> DownstreamCenterLines
    {
      get
      {
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.CenterLine)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.CenterLine)
            resortedDict[zt.Name] = zt;

        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream CrossPenetration targets; mirrors UpstreamCrossPenetrations apart from the side
    /// tested.
    /// </summary>
    public List<ZoneTarget> DownstreamCrossPenetrations
    {
      get
      {
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.CrossPenetration)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.CrossPenetration)
            resortedDict[zt.Name] = zt;

        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream Volumetric targets, merged auto-then-manual and ordered by SortPrefixedInts.
    /// </summary>
    public List<ZoneTarget> DownstreamVolumetrics
    {
      get
      {
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.Volumetric)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.Volumetric)
            resortedDict[zt.Name] = zt;

        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream VolumetricRoot targets, kept apart from DownstreamVolumetrics by the exact Type
    /// test.
    /// </summary>
    public List<ZoneTarget> DownstreamVolumetricRoots
    {
      get
      {
        var comparer = new SortPrefixedInts();
        var resortedDict = new SortedDictionary<string, ZoneTarget>(comparer);

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.VolumetricRoot)
            resortedDict[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.VolumetricRoot)
            resortedDict[zt.Name] = zt;

        return resortedDict.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream TOFD targets, ordered by the default string comparer rather than
    /// SortPrefixedInts.
    /// </summary>
    public List<ZoneTarget> DownstreamTOFDs
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.TOFD)
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.TOFD)
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream Slot targets, ordered by the default string comparer.
    /// </summary>
    public List<ZoneTarget> DownstreamSlots
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.Slot)
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.Slot)
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream Transverse targets, ordered by the default string comparer.
    /// </summary>
    public List<ZoneTarget> DownstreamTransverses
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.Transverse)
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.Transverse)
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream SideDrilledHole targets, ordered by the default string comparer.
    /// </summary>
    public List<ZoneTarget> DownstreamSDHs
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.SideDrilledHole)
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && zt.Type == CalBlockTargetTypes.SideDrilledHole)
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream CapNotch and CapHAZ targets pooled in one name-ordered list; a shared Name keeps
    /// only the last target added.
    /// </summary>
    public List<ZoneTarget> DownstreamCapNotches
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && (zt.Type == CalBlockTargetTypes.CapNotch || zt.Type == CalBlockTargetTypes.CapHAZ))
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && (zt.Type == CalBlockTargetTypes.CapNotch || zt.Type == CalBlockTargetTypes.CapHAZ))
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// Downstream RootNotch and RootHAZ targets pooled the same way as DownstreamCapNotches.
    /// </summary>
    public List<ZoneTarget> DownstreamRootNotches
    {
      get
      {
        var sr = new SortedDictionary<string, ZoneTarget>();

        foreach (var zt in _autoZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && (zt.Type == CalBlockTargetTypes.RootNotch || zt.Type == CalBlockTargetTypes.RootHAZ))
            sr[zt.Name] = zt;

        foreach (var zt in _manualZoneTargets)
          if (zt.Stream == CalBlockSides.Downstream && (zt.Type == CalBlockTargetTypes.RootNotch || zt.Type == CalBlockTargetTypes.RootHAZ))
            sr[zt.Name] = zt;

        return sr.Values.ToList();
      }
    }

    /// <summary>
    /// This and the builder properties that follow only read and replace a field. Nothing is
    /// checked or copied, and null is stored as given.
    /// </summary>
    public ZoneTargetBuilder CenterNotchBuilder
    {
      get { return _centerNotchBuilder; }
      set { _centerNotchBuilder = value; }
    }

    public ZoneTargetBuilder CapNotch10Builder
    {
      get { return _capNotch10Builder; }
      set { _capNotch10Builder = value; }
    }

    public ZoneTargetBuilder CapNotch05Builder
    {
      get { return _capNotch05Builder; }
      set { _capNotch05Builder = value; }
    }

    public ZoneTargetBuilder CapNotchHazBuilder
    {
      get { return _capNotchHAZBuilder; }
      set { _capNotchHAZBuilder = value; }
    }

    public ZoneTargetBuilder RootNotch10Builder
    {
      get { return _rootNotch10Builder; }
      set { _rootNotch10Builder = value; }
    }

    public ZoneTargetBuilder RootNotch05Builder
    {
      get { return _rootNotch05Builder; }
      set { _rootNotch05Builder = value; }
    }

    public ZoneTargetBuilder RootNotchHazBuilder
    {
      get { return _rootNotchHAZBuilder; }
      set { _rootNotchHAZBuilder = value; }
    }

    public ZoneTargetBuilder RootNotch15Builder
    {
      get { return _rootNotch15Builder; }
      set { _rootNotch15Builder = value; }
    }

    public ZoneTargetBuilder FillsBuilder
    {
      get { return _fillsBuilder; }
      set { _fillsBuilder = value; }
    }

    public ZoneTargetBuilder VolumetricsBuilder
    {
      get { return _volumetricsBuilder; }
      set { _volumetricsBuilder = value; }
    }

    public ZoneTargetBuilder VolumetricRootsBuilder
    {
      get { return _volumetricRootsBuilder; }
      set { _volumetricRootsBuilder = value; }
    }

    public ZoneTargetBuilder HotPassBuilder
    {
      get { return _hotPassBuilder; }
      set { _hotPassBuilder = value; }
    }

    public ZoneTargetBuilder RootFillsBuilder
    {
      get { return _rootFillsBuilder; }
      set { _rootFillsBuilder = value; }
    }

    /// <summary>
    /// TOFDIDBuilder, TOFDODBuilder and TOFDOD2Builder each wrap their own field, so replacing one
    /// leaves the other two in place.
    /// </summary>
    public ZoneTargetBuilder TOFDIDBuilder
    {
      get { return _TOFDIDBuilder; }
      set { _TOFDIDBuilder = value; }
    }

    public ZoneTargetBuilder TOFDODBuilder
    {
      get { return _TOFDODBuilder; }
      set { _TOFDODBuilder = value; }
    }

    public ZoneTargetBuilder TOFDOD2Builder
    {
      get { return _TOFDOD2Builder; }
      set { _TOFDOD2Builder = value; }
    }

    public ZoneTargetBuilder TransIDBuilder
    {
      get { return _transIDBuilder; }
      set { _transIDBuilder = value; }
    }

    public ZoneTargetBuilder TransODBuilder
    {
      get { return _transODBuilder; }
      set { _transODBuilder = value; }
    }

    public ZoneTargetBuilder SDHIDBuilder
    {
      get { return _sdhIDBuilder; }
      set { _sdhIDBuilder = value; }
    }

    public ZoneTargetBuilder SDHODBuilder
    {
      get { return _sdhODBuilder; }
      set { _sdhODBuilder = value; }
    }

    public ZoneTargetBuilder WTStripBuilder
    {
      get { return _wtStripBuilder; }
      set { _wtStripBuilder = value; }
    }

    /// <summary>
    /// The visibility setters below only store the value. They raise no event and redraw nothing
    /// themselves, so a change has effect only where the flag is read.
    /// </summary>
    public bool NotchesVisible
    {
      get { return _notchesVisible; }
      set
      {
        _notchesVisible = value;
      }
    }

    /// <summary>
    /// Each Dims flag lives in its own field apart from its matching visibility flag; setting
    /// NotchesVisible to false leaves NotchesDimsVisible as it was.
    /// </summary>
    public bool NotchesDimsVisible
    {
      get => _notchesDimsVisible;
      set
      {
        _notchesDimsVisible = value;
      }
    }

    public bool FillsVisible
    {
      get => _fillsVisible;
      set
      {
        _fillsVisible = value;
      }
    }

    public bool FillsDimsVisible
    {
      get => _fillsDimsVisible;
      set
      {
        _fillsDimsVisible = value;
      }
    }

    public bool VolumetricsVisible
    {
      get => _volumetricsVisible;
      set
      {
        _volumetricsVisible = value;
      }
    }

    public bool VolumetricsDimsVisible
    {
      get => _volumetricsDimsVisible;
      set
      {
        _volumetricsDimsVisible = value;
      }
    }

    public bool TOFDVisible
    {
      get => _TOFDVisible;
      set
      {
        _TOFDVisible = value;
      }
    }

    public bool TOFDDimsVisible
    {
      get => _TOFDDimsVisible;
      set
      {
        _TOFDDimsVisible = value;
      }
    }

    public bool TransverseVisible
    {
      get => _transverseVisible;
      set
      {
        _transverseVisible = value;
      }
    }

    public bool TransverseDimsVisible
    {
      get => _transverseDimsVisible;
      set
      {
        _transverseDimsVisible = value;
      }
    }

    public bool MiscVisible
    {
      get => _miscVisible;
      set
      {
        _miscVisible = value;
      }
    }

    public bool MiscDimsVisible
    {
      get => _miscDimsVisible;
      set
      {
        _miscDimsVisible = value;
      }
    }

    public bool SlotVisible
    {
      get => _slotVisible;
      set
      {
        _slotVisible = value;
      }
    }

    public bool SlotDimsVisible
    {
      get => _slotDimsVisible;
      set
      {
        _slotDimsVisible = value;
      }
    }

    /// <summary>
    /// CenterPosition below reads _positionFrom on every get, so changing this property changes
    /// CenterPosition at once.
    /// </summary>
    public PositionFrom PositionFrom
    {
      get { return _positionFrom; }
      set { _positionFrom = value; }
    }

    public bool AutoPositioning
    {
      get => _autoPositioning;
      set => _autoPositioning = value;
    }

    public bool Symmetrical
    {
      get => _symmetrical;
      set
      {
        _symmetrical = value;
      }
    }

    public bool OverlapNotches
    {
      get => _overlapNotches;
      set
      {
        _overlapNotches = value;
      }
    }

    /// <summary>
    /// OverlapFills and OverlapFillsThreshold are independent fields. The threshold is kept even
    /// while OverlapFills is false, and no range is enforced, so negative values are stored too.
    /// </summary>
    public bool OverlapFills
    {
      get => _overlapFills;
      set
      {
        _overlapFills = value;
      }
    }

    public double OverlapFillsThreshold
    {
      get => _overlapFillsThreshold;
      set
      {
        _overlapFillsThreshold = value;
      }
    }

    public bool OverlapVolumetrics
    {
      get => _overlapVolumetrics;
      set
      {
        _overlapVolumetrics = value;
      }
    }

    /// <summary>
    /// Stored without range checks and independent of OverlapVolumetrics, like
    /// OverlapFillsThreshold.
    /// </summary>
    public double OverlapVolumetricsThreshold
    {
      get => _overlapVolumetricsThreshold;
      set
      {
        _overlapVolumetricsThreshold = value;
      }
    }

    /// <summary>
    /// The getter returns the live nested dictionary, so callers that edit entries edit the block's
    /// offsets. The setter keeps the caller's instance without copying and accepts null.
    /// </summary>
    public Dictionary<CalBlockSimpleTargetTypes, Dictionary<CalBlockSimpleTargetTypes, double>> PositionOffsets
    {
      get { return _positionOffsets; }
      set { _positionOffsets = value; }
    }

    /// <summary>
    /// Read-only and computed on each get. It returns 0 when _positionFrom is PositionFrom.Center,
    /// and otherwise the sum of _usWingLength and _usCenterLength. For example, with 40 and 12 and
    /// any other PositionFrom value, it returns 52.
    /// </summary>
    public double CenterPosition
    {
      get { return _positionFrom == PositionFrom.Center ? 0 : _usWingLength + _usCenterLength; }
    }

    public bool ShowWeld
    {
      get => _showWeld;
      set
      {
        _showWeld = value;
      }
    }

    public bool ShowHAZ
    {
      get => _showHAZ;
      set
      {
        _showHAZ = value;
      }
    }

    /// <summary>
    /// SeparateWings and SeparateStreams are stored in separate fields; setting one does not change
    /// the other.
    /// </summary>
    public bool SeparateWings
    {
      get => _separateWings;
      set
      {
        _separateWings = value;
      }
    }

    public bool SeparateStreams
    {
      get => _separateStreams;
      set
      {
        _separateStreams = value;
      }
    }

    public bool ShowOnMainSurface
    {
      get => _showOnMainSurface;
      set
      {
        _showOnMainSurface = value;
      }
    }

    /// <summary>
    /// The four position-dimension flags that start here are independent fields, so turning one on
    /// or off leaves the other three unchanged.
    /// </summary>
    public bool ShowUSODPositionDims
    {
      get => _showUSODPositionDims;
      set
      {
        _showUSODPositionDims = value;
      }
    }

    public bool ShowUSIDPositionDims
    {
      get => _showUSIDPositionDims;
      set
      {
        _showUSIDPositionDims = value;
      }
    }

    public bool ShowDSODPositionDims
    {
      get => _showDSODPositionDims;
      set
      {
        _showDSODPositionDims = value;
      }
    }

    public bool ShowDSIDPositionDims
    {
      get => _showDSIDPositionDims;
      set
      {
        _showDSIDPositionDims = value;
      }
    }

    public bool ShowNotchEdgeDims
    {
      get => _showNotchEdgeDims;
      set
      {
        _showNotchEdgeDims = value;
      }
    }

    public bool HorizontalTopView
    {
      get => _horizontalTopView;
      set
      {
        _horizontalTopView = value;
      }
    }

    /// <summary>
    /// Labels are stored exactly as given; null or empty strings are not replaced with a default
    /// here.
    /// </summary>
    public string UpstreamLabel
    {
      get => _upstreamLabel;
      set
      {
        _upstreamLabel = value;
      }
    }

    public string DownstreamLabel
    {
      get => _downstreamLabel;
      set
      {
        _downstreamLabel = value;
      }
    }

    public bool ShowReportZones
    {
      get => _showReportZones;
      set
      {
        _showReportZones = value;
      }
    }

    public bool ShowReportColors
    {
      get => _showReportColors;
      set
      {
        _showReportColors = value;
      }
    }

    /// <summary>
    /// Returns the stored dictionary itself, so edits through the getter change the block's
    /// details. Assigning keeps the caller's instance rather than a copy.
    /// </summary>
    public Dictionary<string, string> Details
    {
      get => _details;
      set
      {
        _details = value;
      }
    }

    /// <summary>
    /// Holds whatever string is assigned and is not filled in from GetDefaultFrameTemplateFile by
    /// this property.
    /// </summary>
    public string ReportFrameTemplate
    {
      get => _reportFrameTemplate;
      set
      {
        _reportFrameTemplate = value;
      }
    }

    public bool AutoGenerate
    {
      get { return _autoGenerate; }
      set { _autoGenerate = value; }
    }

    /// <summary>
    /// Hands out the stored list itself; adding a revision through the getter changes the block's
    /// history directly.
    /// </summary>
    public List<RevisionHistory> RevisionHistories
    {
      get => _revisionHistories;
      set
      {
        _revisionHistories = value;
      }
    }

    public string ReportDisclaimer
    {
      get => _reportDisclaimer;
      set
      {
        _reportDisclaimer = value;
      }
    }

    /// <summary>
    /// Stored without validation; zero or negative diameters are kept as given.
    /// </summary>
    public double BracketHoleDiameter
    {
      get => _bracketHoleDiameter;
      set
      {
        _bracketHoleDiameter = value;
      }
    }

    /// <summary>
    /// BracketEnabled is a separate flag. The bracket values below keep their stored values whether
    /// it is true or false.
    /// </summary>
    public bool BracketEnabled
    {
      get => _bracketEnabled;
      set
      {
        _bracketEnabled = value;
      }
    }

    /// <summary>
    /// The eight BracketW X and Y values are each held in their own field with no checks against
    /// one another.
    /// </summary>
    public double BracketWOuterOuterX
    {
      get => _bracketWOuterOuterX;
      set
      {
        _bracketWOuterOuterX = value;
      }
    }

    public double BracketWOuterOuterY
    {
      get => _bracketWOuterOuterY;
      set
      {
        _bracketWOuterOuterY = value;
      }
    }

    public double BracketWOuterInnerX
    {
      get => _bracketWOuterInnerX;
      set
      {
        _bracketWOuterInnerX = value;
      }
    }

    public double BracketWOuterInnerY
    {
      get => _bracketWOuterInnerY;
      set
      {
        _bracketWOuterInnerY = value;
      }
    }

    public double BracketWInnerOuterX
    {
      get => _bracketWInnerOuterX;
      set
      {
        _bracketWInnerOuterX = value;
      }
    }

    public double BracketWInnerOuterY
    {
      get => _bracketWInnerOuterY;
      set
      {
        _bracketWInnerOuterY = value;
      }
    }

    public double BracketWInnerInnerX
    {
      get => _bracketWInnerInnerX;
      set
      {
        _bracketWInnerInnerX = value;
      }
    }

    public double BracketWInnerInnerY
    {
      get => _bracketWInnerInnerY;
      set
      {
        _bracketWInnerInnerY = value;
      }
    }
    #endregion Properties

    #region Static Functions
    /// <summary>
    /// Builds the full template file location by plain string concatenation. This works only
    /// because GetDefaultFrameTemplatePath returns a path ending in a backslash. No check is made
    /// that the file exists.
    /// </summary>
    public static string GetDefaultFrameTemplateFile()
    {
      string path = GetDefaultFrameTemplatePath();
      string file = path + "ZonalCalBlockReportFrame.btrl";

      return file;
    }

    public static string GetDefaultFrameTemplatePath()
    {
      // StartupPath is read on every call, so the result follows its current value rather than a
      // cached one.
      var exePath = SYTAREX.Services.sytarexRegistry.StartupPath;
      // The trailing backslash lets GetDefaultFrameTemplateFile append the file name directly.
      var path = $"{exePath}\\Drawing Templates\\";

      return path;
    }
    #endregion
  }
}
