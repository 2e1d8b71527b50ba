/*
 * Builds the outline, caps and inspection zones of a weld bevel, using one of three shapes: a
 * standard stack of regions (root fills, root hot pass, root, hot pass, fills, upper fill), a
 * K-fill, or an offset fill. BuildWeldBevel uses the standard stack unless a K-fill or offset fill
 * is set. For the standard stack, BuildWeldLeftSide calls one builder per region from the bottom
 * up, and each returns a RegionBuildResult of outline points and faces that is stacked on the
 * previous one. The right side is either the mirror of the left or a separately built side when
 * any region is asymmetric. The points go into the base polygon counter-clockwise through
 * AddWeldPointCCW, which also fills the side point lists and corner indices that caps, bounds and
 * GetWeldPolygonWithCaps read later, so BuildWeldBevel must run first. Zones are then cut from the
 * faces, either by length or by count, numbered by name, and saved and loaded with all settings
 * through XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using MiraRa;
using MathUtils;
using SYTAREX.UI.Services;
using System.Windows.Forms;
using MoreLinq;
using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using MiraRa.Utilities;
using ZennoRia.UTObjects.Weld.Regions;

namespace ZennoRia.UTObjects.Weld
{
    /// <summary>
    /// Holds the regions, caps and zone settings of one bevel. It rebuilds its outline and zones
    /// for a given piece each time BuildWeldBevel is called.
    /// </summary>
    public class esgAdvancedWeldBevel : esgWeldBevel
    {
        /// <summary>
        /// Regions of the standard shape. Its lists can be swapped for caller-owned lists through
        /// the Fills and RootFills setters.
        /// </summary>
        StandardWeld _standardWeld = new StandardWeld();

        /// <summary>
        /// A non-null K-fill or offset fill makes BuildWeldBevel ignore the standard regions.
        /// IsSymmetric and HasRegions are both false while either one is set.
        /// </summary>
        WeldBevelRegionKFill _kFill;
        WeldBevelRegionOffsetFill _offsetFill;
        /// <summary>
        /// Created by the parameterless constructor. The constructors and presets that take caps
        /// can set them to null, which turns the cap off (HasTopCap and HasBottomCap become false).
        /// </summary>
        WeldBevelRegionCap _topCap;
        WeldBevelRegionCap _bottomCap;
        /// <summary>
        /// Filled only by AddWeldPointCCW, in the order the outline is walked. The left side is
        /// stored top down and the right side bottom up, which lets GetWeldPolygonWithCaps splice
        /// the caps between them.
        /// </summary>
        List<MiraRa.esgPoint> _leftPointsCCW = new List<MiraRa.esgPoint>();
        List<MiraRa.esgPoint> _rightPointsCCW = new List<MiraRa.esgPoint>();
        /// <summary>
        /// Indices into the base Points list. addPointsToWeldCCW sets them to the first left point,
        /// the last left point, the first right point and the last right point.
        /// </summary>
        int _topLeftIndex;
        int _bottomLeftIndex;
        int _bottomRightIndex;
        int _topRightIndex;
        /// <summary>
        /// Holds both generated zones and manual ones. A zone marked Symmetric stands for a left
        /// and a right zone, and LeftZones and RightZones expand it.
        /// </summary>
        List<WeldZone> _zones = new List<WeldZone>();

        bool _dissimilarWeld = false;
        bool _showZones = true;
        bool _autoGenerate = true;

        /// <summary>
        /// 1 generates zones by length and 2 by count. Any other value keeps the manual zones and
        /// adds no new ones.
        /// </summary>
        int _zoneGenerationMode = 1;
        ZoneGenerationSettingsByLength _settingsByLength = new ZoneGenerationSettingsByLength();
        ZoneGenerationSettingsByCount _settingsByCount = new ZoneGenerationSettingsByCount();

        /// <summary>
        /// These hold the values set by the last BuildWeldBevel and are 0 before it runs.
        /// </summary>
        protected override int TopLeftIndex => _topLeftIndex;
        protected override int BottomLeftIndex => _bottomLeftIndex;
        protected override int BottomRightIndex => _bottomRightIndex;
        protected override int TopRightIndex => _topRightIndex;

        /// <summary>
        /// Settings for by-length generation. The max lengths decide how many equal zones a face is
        /// cut into, and the flags switch overlapping faces, volumetric snapping and cap notch fill
        /// zones.
        /// </summary>
        public class ZoneGenerationSettingsByLength
        {
            public double _ufZoneMaxLength = 1.2;
            public double _fillZoneMaxLength = 3.5;
            public double _hotPassZoneMaxLength = 3.5;
            public double _rootZoneMaxLength = 1.2;
            public double _volumetricZoneMaxHeight = 8;
            public bool _ufOverlap = false;
            public bool _rootOverlap = false;
            public bool _vrOverlap = false;
            public bool _vrWeldBevelSnap = false;
            public bool _vrSeperateFillAndHP = false;
            public bool _capNotchFillEnabled = false;
            public double _capNotchFillOffset = 2;
        }

        /// <summary>
        /// Settings for by-count generation. This mode places a fixed number of volumetric and fill
        /// zones with set depths rather than cutting faces by length.
        /// </summary>
        public class ZoneGenerationSettingsByCount
        {
            public int _numFillZones = 5;
            public int _numVolZones = 5;
            public double _hotPassOverlap = 0;
            public double _hotPassAngle = 50;
            public double _rootHotPassOverlap = 0;
            public double _rootHotPassAngle = 50;
            public double _topVolDepth = 3;
            public double _bottomVolDepth = 3;
            public double _capZoneDepth = 2;
            public double _rootZoneDepth = 2;
        }

        /// <summary>
        /// The regions of one side of a standard bevel. Any region can be null and any list can be
        /// empty, and every builder must handle both cases.
        /// </summary>
        public class StandardWeld
        {
            public WeldBevelRegionUpperFill _upperFill;
            public List<WeldBevelRegionFill> _fills = new List<WeldBevelRegionFill>();
            public WeldBevelRegionHotPass _hotPass;
            public WeldBevelRegionRoot _root;
            public WeldBevelRegionRootHotPass _rootHotPass;
            public List<WeldBevelRegionRootFill> _rootFills = new List<WeldBevelRegionRootFill>();

            /// <summary>
            /// For each region it returns OtherSide. A region that is not asymmetric first copies
            /// its own values across, so its OtherSide matches it. This changes those OtherSide
            /// objects as a side effect. Null regions stay null and the list order is kept.
            /// </summary>
            public StandardWeld GetWeldRightSide()
            {
                Func<WeldBevelRegion, WeldBevelRegion> transform = (bv) =>
                {
                    if (bv == null) return null;
                    if (!bv.Asymmetric) bv.CopyValuesToOtherSide();
                    return bv.OtherSide;
                };
                var weld = new StandardWeld();
                weld._upperFill = transform(_upperFill) as WeldBevelRegionUpperFill;
                { foreach (var f in _fills) weld._fills.Add(transform(f) as WeldBevelRegionFill); }
                weld._hotPass = transform(_hotPass) as WeldBevelRegionHotPass;
                weld._root = transform(_root) as WeldBevelRegionRoot;
                weld._rootHotPass = transform(_rootHotPass) as WeldBevelRegionRootHotPass;
                { foreach (var f in _rootFills) weld._rootFills.Add(transform(f) as WeldBevelRegionRootFill); }
                return weld;
            }

            /// <summary>
            /// Yields root fills in reverse list order, then root hot pass, root, hot pass, fills
            /// in list order, then upper fill. Null regions are skipped.
            /// </summary>
            public IEnumerable<WeldBevelRegion> AllRegionsBottomUp
            {
                get
                {
                    { foreach (var r in Enumerable.Reverse(_rootFills)) yield return r; }
                    if (_rootHotPass != null) yield return _rootHotPass;
                    if (_root != null) yield return _root;
                    if (_hotPass != null) yield return _hotPass;
                    { foreach (var f in _fills) yield return f; }
                    if (_upperFill != null) yield return _upperFill;
                }
            }

            /// <summary>
            /// When true, BuildWeldBevel builds the right side on its own and forces face sides,
            /// and the region backgrounds are drawn as two half-width sets.
            /// </summary>
            public bool AnyAsymmetric => AllRegionsBottomUp.Any(r => r.Asymmetric);

            /// <summary>
            /// BuildFills walks the list backwards, so the last fill in the list sits directly
            /// above the hot pass. That is why its angle is used for the J hot pass tangency. The
            /// upper fill angle is used when there are no fills, and 0 when there is nothing.
            /// </summary>
            public float GetLastFillAngle()
            {
                if (_fills != null && _fills.Any()) return _fills.Last().Angle;
                else if (_upperFill != null) return _upperFill.Angle;
                else return 0;
            }

            /// <summary>
            /// BuildRootFills also walks backwards, so the first root fill in the list is the top
            /// one, directly below the root hot pass. With no root fills the result is 0, which
            /// gives a quarter arc.
            /// </summary>
            public float GetFirstRootFillAngle()
            {
                if (_rootFills != null && _rootFills.Any()) return _rootFills.First().Angle;
                else return 0;
            }

            /// <summary>
            /// Fresh lists are assigned instead of clearing the old ones, so lists that a caller
            /// passed in keep their contents.
            /// </summary>
            public void ClearRegions()
            {
                _upperFill = null;
                _fills = new List<WeldBevelRegionFill>();
                _hotPass = null;
                _root = null;
                _rootHotPass = null;
                _rootFills = new List<WeldBevelRegionRootFill>();
            }

            /// <summary>
            /// Sums the region heights without building any geometry. Upper fill height is not
            /// counted. A J hot pass with auto height adds Radius × (1 − sin(angle)): for example,
            /// radius 2.4 with a last fill angle of 5 gives 2.4 × (1 − 0.087) ≈ 2.19.
            /// </summary>
            public float MinHeight
            {
                get
                {
                    float height = 0;
                    if (_fills != null)
                    {
                        foreach (var f in _fills)
                        {
                            height += f.Height;
                        }
                    }
                    if (_hotPass != null)
                    {
                        if (_hotPass is WeldBevelRegionHotPassJType)
                        {
                            var hp = (WeldBevelRegionHotPassJType)_hotPass;
                            if (hp.AutoHeight)
                            {
                                float lastFillAngle = GetLastFillAngle();
                                // Auto height ends the arc where it meets the fill slope, so the
                                // rise is the radius minus the height at which the tangent point
                                // sits.
                                height += hp.Radius * (float)(1 - Math.Sin(Angles.Radians(lastFillAngle)));
                            }
                            else height += hp.Height;
                        }
                        else if (_hotPass is WeldBevelRegionHotPassVType)
                        {
                            var vHp = (WeldBevelRegionHotPassVType)_hotPass;
                            height += vHp.Height;
                        }
                    }
                    if (_root != null) height += _root.Height;
                    if (_rootHotPass != null)
                    {
                        if (_rootHotPass is WeldBevelRegionRootHotPassJType)
                        {
                            var hp = (WeldBevelRegionRootHotPassJType)_rootHotPass;
                            if (hp.AutoHeight)
                            {
                                float firstRootFillAngle = GetFirstRootFillAngle();
                                // Uses the same relation as the upper hot pass, but against the
                                // first root fill. A root fill angle of 0 gives the full radius.
                                height += hp.Radius * (float)(1 - Math.Sin(Angles.Radians(firstRootFillAngle)));
                            }
                            else height += hp.Height;
                        }
                        else if (_rootHotPass is WeldBevelRegionRootHotPassVType)
                        {
                            var vHp = (WeldBevelRegionRootHotPassVType)_rootHotPass;
                            height += vHp.Height;
                        }
                    }
                    if (_rootFills != null)
                    {
                        foreach (var f in _rootFills)
                        {
                            height += f.Height;
                        }
                    }
                    return height;
                }
            }
        }
        /// <summary>
        /// What one region builder produces: the outline points from bottom to top, the faces that
        /// zones are cut from, and the top and bottom point of each region it placed.
        /// </summary>
        public class RegionBuildResult
        {
            /// <summary>
            /// PieceBottom is only a starting marker at the bottom of the piece. The K-fill and
            /// offset fill types are used only by their own builders.
            /// </summary>
            public enum RegionTypes { UpperFill, Fill, HotPass, Root, RootHotPass, RootFill, PieceBottom, KFillFlat, KFillK, OffsetFillUpper, OffsetFillLower }
            /// <summary>
            /// Nullable and copied through the transforms. No builder here sets it.
            /// </summary>
            public WeldZone.ZoneTypes? ZoneType;
            public RegionTypes RegionType;
            public List<WeldFace> Faces = new List<WeldFace>();
            public List<esgPoint> Points = new List<esgPoint>();
            /// <summary>
            /// Keyed by the region object itself. CopyTopBottomPointsToWeld writes these values
            /// back onto the regions, where the background drawing reads them.
            /// </summary>
            public Dictionary<WeldBevelRegion, esgPoint> TopPointsByRegion = new Dictionary<WeldBevelRegion, esgPoint>();
            public Dictionary<WeldBevelRegion, esgPoint> BottomPointsByRegion = new Dictionary<WeldBevelRegion, esgPoint>();

            /// <summary>
            /// Seeding Points with the bottom point means BottomPoint and TopPoint always exist. A
            /// builder that returns early leaves one point, so TopPoint equals BottomPoint and the
            /// next region starts at the same place.
            /// </summary>
            public RegionBuildResult(RegionTypes regionType, esgPoint bottomPoint)
            {
                RegionType = regionType;
                Points.Add(bottomPoint);
            }

            /// <summary>
            /// Used only by Transformed, which fills every member itself.
            /// </summary>
            RegionBuildResult() { }

            /// <summary>
            /// Both use First and Last, so they depend on Points being non-empty. The public
            /// constructor guarantees this, and BuildRootHotPass refills the list before either is
            /// read.
            /// </summary>
            public esgPoint BottomPoint => Points.First();
            public esgPoint TopPoint => Points.Last();

            /// <summary>
            /// Applies MirroredAroundY to every point and WeldZone.MirrorSidesTransform to every
            /// face side. The result is a new object, and this one is left unchanged.
            /// </summary>
            public RegionBuildResult Mirrored() => Transformed((p) => p.MirroredAroundY(), WeldZone.MirrorSidesTransform);

            /// <summary>
            /// Returns a new result with transformed points, faces and dictionary values. The
            /// dictionary keys are the same region objects, so two results can write to the same
            /// regions.
            /// </summary>
            public RegionBuildResult Transformed(Func<esgPoint, esgPoint> pointTransform, Func<WeldZone.ZoneSides, WeldZone.ZoneSides> sideTransform)
            {
                var results = new RegionBuildResult();
                results.RegionType = RegionType;
                results.ZoneType = ZoneType;
                foreach (var p in Points) results.Points.Add(pointTransform(p));
                foreach (var f in Faces) results.Faces.Add(f.Transformed(pointTransform, sideTransform));
                results.TopPointsByRegion = TopPointsByRegion.ToDictionary(kv => kv.Key, kv => pointTransform(kv.Value));
                results.BottomPointsByRegion = BottomPointsByRegion.ToDictionary(kv => kv.Key, kv => pointTransform(kv.Value));
                return results;
            }

            /// <summary>
            /// The in-place form. It replaces each list and dictionary with a new one rather than
            /// changing items, so references to the old collections are left as they were.
            /// </summary>
            public void Transform(Func<esgPoint, esgPoint> pointTransform, Func<WeldZone.ZoneSides, WeldZone.ZoneSides> sideTransform)
            {
                Points = Points.ToList().Select((p) => pointTransform(p)).ToList();
                Faces = Faces.ToList().Select((f) => f.Transformed(pointTransform, sideTransform)).ToList();
                TopPointsByRegion = TopPointsByRegion.ToList().ToDictionary(kv => kv.Key, kv => pointTransform(kv.Value));
                BottomPointsByRegion = BottomPointsByRegion.ToList().ToDictionary(kv => kv.Key, kv => pointTransform(kv.Value));
            }

            /// <summary>
            /// Used by the stacking step and by the final shift that lines up the root.
            /// </summary>
            public void Move(double dx, double dy) => Transform((p) => p.Offset(dx, dy), (s) => s);

            /// <summary>
            /// Example: with maxY 0, a point at (3, 1.5) becomes (3, 0) and keeps its PointType,
            /// while a point at (3, −2) is unchanged.
            /// </summary>
            public void SquishFromTop(double maxY)
            {
                Transform((p) => new esgPoint(p.X, Math.Min(p.Y, maxY), p.PointType), (s) => s);
            }

            public RegionBuildResult Moved(double dx, double dy) => Transformed((p) => p.Offset(dx, dy), (s) => s);
        }

        /// <summary>
        /// Region results in stacking order from the bottom up. For a standard weld the list starts
        /// with the PieceBottom marker.
        /// </summary>
        public class StandardWeldResult
        {
            /// <summary>
            /// Each accessor uses First, so it throws when no result of that type exists.
            /// BuildWeldLeftSide pushes one of each standard type, so these always resolve for its
            /// output.
            /// </summary>
            public RegionBuildResult UpperFillResult => ResultsBottomUp.First(r => r.RegionType == RegionBuildResult.RegionTypes.UpperFill);
            public RegionBuildResult FillResult => ResultsBottomUp.First(r => r.RegionType == RegionBuildResult.RegionTypes.Fill);
            public RegionBuildResult HotPassResult => ResultsBottomUp.First(r => r.RegionType == RegionBuildResult.RegionTypes.HotPass);
            public RegionBuildResult RootResult => ResultsBottomUp.First(r => r.RegionType == RegionBuildResult.RegionTypes.Root);
            public RegionBuildResult RootHotPassResult => ResultsBottomUp.First(r => r.RegionType == RegionBuildResult.RegionTypes.RootHotPass);
            public RegionBuildResult RootFillResult => ResultsBottomUp.First(r => r.RegionType == RegionBuildResult.RegionTypes.RootFill);

            public List<RegionBuildResult> BottomUpResults => ResultsBottomUp;

            public List<RegionBuildResult> ResultsBottomUp = new List<RegionBuildResult>();

            /// <summary>
            /// A point equal to the one just yielded is skipped. The joins between stacked regions,
            /// where one region's bottom equals the previous top, therefore appear once. So do the
            /// doubled bottom points that the root and root fill builders add.
            /// </summary>
            public IEnumerable<esgPoint> GetBottomUpPoints(bool removeDuplicates)
            {
                // The sentinel starts the comparison, so the very first point is always yielded.
                var lastP = esgPoint.EmptyPoint;
                { foreach (var r in BottomUpResults) foreach (var p in r.Points) { if (p != lastP) yield return p; lastP = p; } }
            }

            /// <summary>
            /// Reverse buffers the whole sequence, so the left side is walked from the surface
            /// down.
            /// </summary>
            public IEnumerable<esgPoint> GetTopDownPoints(bool removeDuplicates)
            {
                return GetBottomUpPoints(removeDuplicates).Reverse();
            }

            /// <summary>
            /// Mirrors each region result on its own and keeps the bottom-up order, so the mirrored
            /// side lines up with the original region by region.
            /// </summary>
            public StandardWeldResult Mirrored()
            {
                var results = new StandardWeldResult();
                foreach (var r in ResultsBottomUp) results.ResultsBottomUp.Add(r.Mirrored());
                return results;
            }

            /// <summary>
            /// Faces in region order and then face order. BuildFillZones needs this order to merge
            /// neighbouring faces.
            /// </summary>
            public IEnumerable<WeldFace> AllFacesBottomUp
            {
                get
                {
                    { foreach (var r in BottomUpResults) { foreach (var f in r.Faces) { yield return f; } } }
                }
            }

            /// <summary>
            /// Writes the final positions onto the region objects. It must run after every move, or
            /// the stored points lag behind the outline.
            /// </summary>
            public void CopyTopBottomPointsToWeld()
            {
                foreach (var r in ResultsBottomUp)
                {
                    foreach (var kv in r.TopPointsByRegion) kv.Key.PointTop = kv.Value;
                    foreach (var kv in r.BottomPointsByRegion) kv.Key.PointBottom = kv.Value;
                }
            }
        }

        /// <summary>
        /// The zonal check in the ShowZones setter only blocks turning zones on, so false is always
        /// stored. Both caps start present, with the defaults of their own class.
        /// </summary>
        public esgAdvancedWeldBevel()
        {
            ShowZones = false;
            _Category = GeometryCategories.Specialty;
            _topCap = new WeldBevelRegionCap(WeldBevelRegionCap.CapTypes.Top);
            _bottomCap = new WeldBevelRegionCap(WeldBevelRegionCap.CapTypes.Bottom);
        }

        /// <summary>
        /// Any of the three regions can be null. Each builder then returns just the point it
        /// started from.
        /// </summary>
        public esgAdvancedWeldBevel(WeldBevelRegionUpperFill upperFill, WeldBevelRegionHotPass hotPass, WeldBevelRegionRoot root) : this()
        {
            _standardWeld._upperFill = upperFill;
            _standardWeld._hotPass = hotPass;
            _standardWeld._root = root;
        }

        public esgAdvancedWeldBevel(WeldBevelRegionUpperFill upperFill, WeldBevelRegionHotPass hotPass, WeldBevelRegionRoot root, WeldBevelRegionRootHotPass rootHotPass) : this()
        {
            _standardWeld._upperFill = upperFill;
            _standardWeld._hotPass = hotPass;
            _standardWeld._root = root;
            _standardWeld._rootHotPass = rootHotPass;
        }

        /// <summary>
        /// The lists are stored as given, not copied, so later changes by the caller show up in the
        /// bevel.
        /// </summary>
        public esgAdvancedWeldBevel(WeldBevelRegionUpperFill upperFill, WeldBevelRegionHotPass hotPass, WeldBevelRegionRoot root, List<WeldBevelRegionFill> fills, List<WeldBevelRegionRootFill> rootFills) : this(upperFill, hotPass, root)
        {
            _standardWeld._fills = fills;
            _standardWeld._rootFills = rootFills;
        }

        /// <summary>
        /// Passing null for a cap turns that cap off, because HasTopCap and HasBottomCap only test
        /// for null.
        /// </summary>
        public esgAdvancedWeldBevel(WeldBevelRegionUpperFill upperFill, WeldBevelRegionHotPass hotPass, WeldBevelRegionRoot root, List<WeldBevelRegionFill> fills, List<WeldBevelRegionRootFill> rootFills, WeldBevelRegionCap topCap, WeldBevelRegionCap bottomCap) : this(upperFill, hotPass, root, fills, rootFills)
        {
            _topCap = topCap;
            _bottomCap = bottomCap;
        }

        /// <summary>
        /// The standard regions stay empty. BuildWeldBevel takes the K-fill branch because
        /// HasRegions is false.
        /// </summary>
        public esgAdvancedWeldBevel(WeldBevelRegionKFill kFill) : this()
        {
            _kFill = kFill;
        }

        public esgAdvancedWeldBevel(WeldBevelRegionKFill kFill, WeldBevelRegionCap topCap, WeldBevelRegionCap bottomCap) : this(kFill)
        {
            _topCap = topCap;
            _bottomCap = bottomCap;
        }

        public esgAdvancedWeldBevel(WeldBevelRegionOffsetFill offsetFill) : this()
        {
            _offsetFill = offsetFill;
        }

        public esgAdvancedWeldBevel(WeldBevelRegionOffsetFill offsetFill, WeldBevelRegionCap topCap, WeldBevelRegionCap bottomCap) : this(offsetFill)
        {
            _topCap = topCap;
            _bottomCap = bottomCap;
        }

        /// <summary>
        /// A preset with no hot pass. The root fill added here becomes the whole root-fill stack
        /// under the root.
        /// </summary>
        public static esgAdvancedWeldBevel HourGlass1()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(37), null, new WeldBevelRegionRoot(6.6f, 10));
            weld.AddRootFill(new WeldBevelRegionRootFill(37, 6.7f));
            return weld;
        }

        /// <summary>
        /// No hot pass and no root, so the gap width is 0 and the upper fill sits directly on top
        /// of the single root fill.
        /// </summary>
        public static esgAdvancedWeldBevel HourGlass2()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(45), null, null);
            weld.AddRootFill(new WeldBevelRegionRootFill(45, 10));
            return weld;
        }

        public static esgAdvancedWeldBevel Flair1()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(30), null, new WeldBevelRegionRoot(10, 10));
            return weld;
        }

        public static esgAdvancedWeldBevel Flair2()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(0), null, new WeldBevelRegionRoot(5, 10));
            weld.AddRootFill(new WeldBevelRegionRootFill(30, 10));
            return weld;
        }

        /// <summary>
        /// A J preset. It sets the by-length limits, the cap sizes and volumetric overlap, so the
        /// volumetric band starts at the piece bottom.
        /// </summary>
        public static esgAdvancedWeldBevel JTypeStandard()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(5), new WeldBevelRegionHotPassJType(2.4f, 0), new WeldBevelRegionRoot(1.5f, 0));
            weld._settingsByLength._ufZoneMaxLength = 2;
            weld._settingsByLength._fillZoneMaxLength = 3.5;
            weld._settingsByLength._hotPassZoneMaxLength = 3.5;
            weld._settingsByLength._rootZoneMaxLength = 2;
            weld._settingsByLength._volumetricZoneMaxHeight = 6.5;
            weld._topCap.Height = 2;
            weld._topCap.Overlap = 3;
            weld._bottomCap.Height = 1;
            weld._bottomCap.Overlap = 2;
            weld._settingsByLength._vrOverlap = true;
            return weld;
        }

        /// <summary>
        /// Like the J preset, but with a root hot pass and one root fill below it. The root hot
        /// pass uses the first root fill angle for its auto height.
        /// </summary>
        public static esgAdvancedWeldBevel DoubleJTypeStandard()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(5), new WeldBevelRegionHotPassJType(2.4f, 0), new WeldBevelRegionRoot(1.5f, 0), new WeldBevelRegionRootHotPassJType(2.4f,0));
            weld.AddRootFill(new WeldBevelRegionRootFill(5, 7));
            weld._settingsByLength._ufZoneMaxLength = 2;
            weld._settingsByLength._fillZoneMaxLength = 3.5;
            weld._settingsByLength._hotPassZoneMaxLength = 3.5;
            weld._settingsByLength._rootZoneMaxLength = 2;
            weld._settingsByLength._volumetricZoneMaxHeight = 6.5;
            weld._topCap.Height = 2;
            weld._topCap.Overlap = 3;
            weld._bottomCap.Height = 2;
            weld._bottomCap.Overlap = 3;
            weld._settingsByLength._vrOverlap = true;
            return weld;
        }

        /// <summary>
        /// The second fill added ends at the bottom of the fill stack, so its angle of 5 sets the J
        /// hot pass tangency.
        /// </summary>
        public static esgAdvancedWeldBevel JTypeComplex()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(5), new WeldBevelRegionHotPassJType(3.2f, 0), new WeldBevelRegionRoot(1.15f, 0));
            weld.AddFill(new WeldBevelRegionFill(30, 2));
            weld.AddFill(new WeldBevelRegionFill(5, 5));
            weld.AddRootFill(new WeldBevelRegionRootFill(45, 2));
            weld._topCap.Overlap = 4;
            weld._bottomCap.Overlap = 4;
            return weld;
        }

        /// <summary>
        /// A V hot pass at 30 degrees with an upper fill also at 30. In by-count mode,
        /// BuildZonesByCount then treats the hot pass as having no notch.
        /// </summary>
        public static esgAdvancedWeldBevel VTypeStandard()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(30), new WeldBevelRegionHotPassVType(30, 2.12f), new WeldBevelRegionRoot(2, 2));
            weld._settingsByLength._ufZoneMaxLength = 1.2;
            weld._settingsByLength._fillZoneMaxLength = 2.5;
            weld._settingsByLength._hotPassZoneMaxLength = 3.5;
            weld._settingsByLength._rootZoneMaxLength = 2.2;
            weld._settingsByLength._volumetricZoneMaxHeight = 8;
            weld._topCap.Overlap = 5;
            weld._bottomCap.Overlap = 5;
            return weld;
        }

        public static esgAdvancedWeldBevel VTypeComplex()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(15), new WeldBevelRegionHotPassVType(45, 3), new WeldBevelRegionRoot(3, 3));
            weld.AddFill(new WeldBevelRegionFill(30, 7));
            weld._topCap.Overlap = 5;
            weld._bottomCap.Overlap = 5;
            return weld;
        }

        /// <summary>
        /// The root region is renamed and given a new prefix, and the extra root fill is renamed.
        /// The zones take their names from these prefixes.
        /// </summary>
        public static esgAdvancedWeldBevel CrcTypeStandard()
        {
            var extraRoot = new WeldBevelRegionRootFill(37.5f, 1.27f);
            extraRoot.Name = StaticLocalization.GetLocalizedString("Root");
            var root = new WeldBevelRegionRoot(1.27f, 0);
            root.Name = StaticLocalization.GetLocalizedString("LCP");
            root.Prefix = "LCP";

            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(5), new WeldBevelRegionHotPassVType(45, 3.3f), root);
            weld.AddRootFill(extraRoot);            
            weld._settingsByLength._ufZoneMaxLength = 1.2;
            weld._settingsByLength._fillZoneMaxLength = 2.5;
            weld._settingsByLength._hotPassZoneMaxLength = 3.5;
            weld._settingsByLength._rootZoneMaxLength = 2.2;
            weld._settingsByLength._volumetricZoneMaxHeight = 8;
            weld._topCap.Overlap = 4;
            weld._bottomCap.Overlap = 4;
            return weld;
        }
        /// <summary>
        /// Root fills 45 then 15. BuildRootFills starts at the end of the list, so the 15-degree
        /// fill is at the bottom.
        /// </summary>
        public static esgAdvancedWeldBevel CrcTypeComplex()
        {
            var weldFill = new WeldBevelRegionFill(5, 6);
            var lcpRoot = new WeldBevelRegionRoot(2, 0);
            lcpRoot.Name = StaticLocalization.GetLocalizedString("LCP");
            lcpRoot.Prefix = "LCP";
            var rootFill = new WeldBevelRegionRootFill(45, 2);
            rootFill.Name = StaticLocalization.GetLocalizedString("Root");
            var rootFill2 = new WeldBevelRegionRootFill(15, 2);
            rootFill2.Name = StaticLocalization.GetLocalizedString("Root");

            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionUpperFill(15), new WeldBevelRegionHotPassVType(40, 3), lcpRoot);
            weld.AddFill(weldFill);
            weld.AddRootFill(rootFill);
            weld.AddRootFill(rootFill2);
            weld._topCap.Overlap = 4;
            weld._bottomCap.Overlap = 4;
            return weld;
        }
        /// <summary>
        /// Both angles are 60, both heights 7, and mirror is off, so the K profile is on the right.
        /// Zones stay hidden.
        /// </summary>
        public static esgAdvancedWeldBevel KType1()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionKFill(60, 7, 60, 7, false));
            weld.ShowZones = false;
            return weld;
        }

        /// <summary>
        /// Fill angle and contact angle are both 45 and fill height is 7, with no mirroring.
        /// </summary>
        public static esgAdvancedWeldBevel OffsetType1()
        {
            var weld = new esgAdvancedWeldBevel(new WeldBevelRegionOffsetFill(45, 45, 7, false));
            weld.ShowZones = false;
            return weld;
        }

        /// <summary>
        /// Stored and saved to XML only. Nothing else here reads it.
        /// </summary>
        public bool DissimilarWeld { get => _dissimilarWeld; set => _dissimilarWeld = value; }
        public StandardWeld StandardWeldRegions => _standardWeld;
        /// <summary>
        /// These forward to the standard weld. Setting a region to null removes it from the next
        /// build.
        /// </summary>
        public WeldBevelRegionUpperFill UpperFill { get => _standardWeld._upperFill; set => _standardWeld._upperFill = value; }
        public List<WeldBevelRegionFill> Fills { get => _standardWeld._fills; set => _standardWeld._fills = value; }
        public WeldBevelRegionHotPass HotPass { get => _standardWeld._hotPass; set => _standardWeld._hotPass = value; }
        public WeldBevelRegionRoot Root { get => _standardWeld._root; set => _standardWeld._root = value; }
        public WeldBevelRegionRootHotPass RootHotPass { get => _standardWeld._rootHotPass; set => _standardWeld._rootHotPass = value; }
        public List<WeldBevelRegionRootFill> RootFills { get => _standardWeld._rootFills; set => _standardWeld._rootFills = value; }
        public WeldBevelRegionKFill KFill { get => _kFill; set => _kFill = value; }
        public WeldBevelRegionOffsetFill OffsetFill { get => _offsetFill; set => _offsetFill = value; }
        public WeldBevelRegionCap TopCap { get => _topCap; set => _topCap = value; }
        public WeldBevelRegionCap BottomCap { get => _bottomCap; set => _bottomCap = value; }

        /// <summary>
        /// True while a cap object is present. The cap's height and overlap are not checked.
        /// </summary>
        public bool HasTopCap => _topCap != null;
        public bool HasBottomCap => _bottomCap != null;

        /// <summary>
        /// Builds a new list on each read. Left zones are returned by reference, so changing them
        /// changes _zones. Symmetric zones come back as new Left copies with the same face and
        /// target.
        /// </summary>
        public List<WeldZone> LeftZones
        {
            get
            {
                var zones = new List<WeldZone>();
                foreach (var z in _zones)
                {
                    if (z.Side == WeldZone.ZoneSides.Left) zones.Add(z);
                    if (z.Side == WeldZone.ZoneSides.Symmetric)
                    {
                        var zoneCopy = new WeldZone(z.Name, z.Face, z.Type, z.Target, WeldZone.ZoneSides.Left, z.Manual);
                        zones.Add(zoneCopy);
                    }
                }
                return zones;
            }
        }

        /// <summary>
        /// Symmetric zones are mirrored across x = 0 into new Right zones. Zones already marked
        /// Right are returned by reference.
        /// </summary>
        public List<WeldZone> RightZones
        {
            get
            {
                var zones = new List<WeldZone>();
                foreach (var z in _zones)
                {
                    if (z.Side == WeldZone.ZoneSides.Right) zones.Add(z);
                    if (z.Side == WeldZone.ZoneSides.Symmetric)
                    {
                        // The target's X is negated and its Y kept. Example: a target at (−3, −5)
                        // becomes (3, −5).
                        var target = new esgPoint(-z.TargetX, z.TargetY);
                        var face = new esgLine(z.Face.Start.X, z.Face.Start.Y, z.Face.End.X, z.Face.End.Y);
                        // The face is copied first, so flipping it does not move the stored face
                        // of the symmetric zone.
                        face.FlipH(new esgPoint(0, 0));
                        var zoneCopy = new WeldZone(z.Name, face, z.Type, target, WeldZone.ZoneSides.Right, z.Manual);
                        zones.Add(zoneCopy);
                    }
                }
                return zones;
            }
        }

        /// <summary>
        /// Both lists are valid only after BuildWeldBevel and are cleared at its start.
        /// </summary>
        public List<MiraRa.esgPoint> LeftPointsCCW { get { return _leftPointsCCW; } }
        public List<MiraRa.esgPoint> RightPointsCCW { get { return _rightPointsCCW; } }
        public List<WeldZone> Zones { get { return _zones; } set { _zones = value; } }

        //Zone settings
        public int ZoneGenerationMode { get => _zoneGenerationMode; set => _zoneGenerationMode = value; }

        public double UfZoneMaxLength { get => _settingsByLength._ufZoneMaxLength; set => _settingsByLength._ufZoneMaxLength = value; }
        public double FillZoneMaxLength { get => _settingsByLength._fillZoneMaxLength; set => _settingsByLength._fillZoneMaxLength = value; }
        public double HotPassZoneMaxLength { get => _settingsByLength._hotPassZoneMaxLength; set => _settingsByLength._hotPassZoneMaxLength = value; }
        public double RootZoneMaxLength { get => _settingsByLength._rootZoneMaxLength; set => _settingsByLength._rootZoneMaxLength = value; }
        public double VolumetricZoneMaxHeight { get => _settingsByLength._volumetricZoneMaxHeight; set => _settingsByLength._volumetricZoneMaxHeight = value; }
        public bool UfOverlap { get => _settingsByLength._ufOverlap; set => _settingsByLength._ufOverlap = value; }
        public bool RootOverlap { get => _settingsByLength._rootOverlap; set => _settingsByLength._rootOverlap = value; }
        public bool VrOverlap { get => _settingsByLength._vrOverlap; set => _settingsByLength._vrOverlap = value; }
        public bool VrWeldBevelSnap { get => _settingsByLength._vrWeldBevelSnap; set => _settingsByLength._vrWeldBevelSnap = value; }
        public bool VrSeperateFillAndHP { get => _settingsByLength._vrSeperateFillAndHP; set => _settingsByLength._vrSeperateFillAndHP = value; }
        public bool CapNotchFillEnabled { get => _settingsByLength._capNotchFillEnabled; set => _settingsByLength._capNotchFillEnabled = value; }
        public double CapNotchFillOffset { get => _settingsByLength._capNotchFillOffset; set => _settingsByLength._capNotchFillOffset = value; }

        //Zone settings
        public int NumFillZones { get => _settingsByCount._numFillZones; set => _settingsByCount._numFillZones = value; }
        public int NumVolZones { get => _settingsByCount._numVolZones; set => _settingsByCount._numVolZones = value; }
        public double HotPassOverlap { get => _settingsByCount._hotPassOverlap; set => _settingsByCount._hotPassOverlap = value; }
        public double RootHotPassOverlap { get => _settingsByCount._rootHotPassOverlap; set => _settingsByCount._rootHotPassOverlap = value; }
        public double TopVolDepth { get => _settingsByCount._topVolDepth; set => _settingsByCount._topVolDepth = value; }
        public double BottomVolDepth { get => _settingsByCount._bottomVolDepth; set => _settingsByCount._bottomVolDepth = value; }

        /// <summary>
        /// Shows or hides zones. It cannot be turned on without the zonal module.
        /// </summary>
        public bool ShowZones
        {
            get { return _showZones; }
            set
            {
                // Without the zonal module, setting true does nothing and the stored value stays
                // as it was.
                if (value && !Controller.MODULE_Zonal) return;
                _showZones = value;
            }
        }
        public bool AutoGenerate { get => _autoGenerate; set => _autoGenerate = value; }

        /// <summary>
        /// True exactly when neither special shape is set. Asymmetric standard regions do not
        /// affect it.
        /// </summary>
        public bool IsSymmetric { get => _kFill == null && _offsetFill == null; }
        public bool HasRegions { get => _kFill == null && _offsetFill == null; }

        /// <summary>
        /// For the special shapes it is the sum of their fixed heights. Otherwise
        /// StandardWeld.MinHeight sums the stack.
        /// </summary>
        public float MinHeight
        {
            get
            {
                if (_kFill != null)
                    return _kFill.LowerHeight + _kFill.UpperHeight;
                else if (_offsetFill != null)
                    return _offsetFill.FillHeight;
                else
                    return _standardWeld.MinHeight;
            }
        }

        public double CapZoneDepth { get => _settingsByCount._capZoneDepth; set => _settingsByCount._capZoneDepth = value; }
        public double RootZoneDepth { get => _settingsByCount._rootZoneDepth; set => _settingsByCount._rootZoneDepth = value; }
        public double HotPassAngle { get => _settingsByCount._hotPassAngle; set => _settingsByCount._hotPassAngle = value; }
        public double RootHotPassAngle { get => _settingsByCount._rootHotPassAngle; set => _settingsByCount._rootHotPassAngle = value; }

        /// <summary>
        /// The new fill goes at the end of the list, and BuildFills places that at the bottom of
        /// the fill stack, just above the hot pass.
        /// </summary>
        public void AddFill(WeldBevelRegionFill fill)
        {
            if (_standardWeld._fills == null) _standardWeld._fills = new List<WeldBevelRegionFill>();
            _standardWeld._fills.Add(fill);
        }

        /// <summary>
        /// The new root fill goes at the end of the list, which BuildRootFills builds first, at the
        /// very bottom of the piece.
        /// </summary>
        public void AddRootFill(WeldBevelRegionRootFill RootFill)
        {
            if (_standardWeld._rootFills == null) _standardWeld._rootFills = new List<WeldBevelRegionRootFill>();
            _standardWeld._rootFills.Add(RootFill);
        }

        /// <summary>
        /// Empties every shape, standard and special. Only the XML loader uses it, just before it
        /// sets a special shape.
        /// </summary>
        private void ClearRegions()
        {
            _standardWeld.ClearRegions();
            _offsetFill = null;
            _kFill = null;
        }

        /// <summary>
        /// Builds one side of the standard stack in the left half. It returns results in final
        /// coordinates and has already written region top and bottom points. Thickness is passed in
        /// as a negative Y.
        /// </summary>
        private static StandardWeldResult BuildWeldLeftSide(StandardWeld weld, double pieceBottomY, ZoneGenerationSettingsByLength settings)
        {
            var resultsLeftSide = new StandardWeldResult();
            // With no root region the gap is 0, so the left side starts at x = 0.
            var gapWidth = weld._root == null ? 0 : weld._root.GapWidth;
            // The piece bottom is at y = −thickness and the top surface at y = 0.
            var pointPieceBottom = new esgPoint(-gapWidth / 2, pieceBottomY);

            RegionBuildResult lastResult = null;
            // Each region is built from the previous region's top point, then shifted so its
            // bottom point sits exactly on that top point. This stacking lets each builder work in
            // its own local coordinates.
            Action<RegionBuildResult> pushResult = (result) =>
               {
                   if (lastResult != null)
                   {
                       // This is the offset between the new region's bottom and the top of the one
                       // below. Moving by its negative makes them touch.
                       var lastResultDelta = result.BottomPoint - lastResult.TopPoint;
                       result.Move(-lastResultDelta.X, -lastResultDelta.Y);
                   }
                   // Any point above y = 0 is clamped down to 0, so no region pokes out above the
                   // top surface of the piece.
                   result.SquishFromTop(0);

                   // It is added after the move, so the next builder reads the placed top point
                   // through previous.Last().
                   resultsLeftSide.ResultsBottomUp.Add(result);
                   lastResult = result;
               };

            // Order matters here: each builder reads previous.Last().TopPoint. The stack runs root
            // fills, root hot pass, root, hot pass, fills, then upper fill, going bottom up.
            pushResult(new RegionBuildResult(RegionBuildResult.RegionTypes.PieceBottom, pointPieceBottom));
            pushResult(BuildRootFills(resultsLeftSide.BottomUpResults, weld, settings));
            pushResult(BuildRootHotPass(resultsLeftSide.BottomUpResults, weld, settings));
            pushResult(BuildRoot(resultsLeftSide.BottomUpResults, weld, settings));
            pushResult(BuildHotPass(resultsLeftSide.BottomUpResults, weld, settings));
            pushResult(BuildFills(resultsLeftSide.BottomUpResults, weld, settings));
            pushResult(BuildUpperFill(resultsLeftSide.BottomUpResults, weld, settings));

            // BuildRoot starts 55 units to the right. This shift then moves the whole left side so
            // the root's rightmost X lands on -gapWidth/2. Example: with gap 2 and root max X at
            // 53, every point moves by -1 - 53 = -54.
            var rootExcessMoveX = -gapWidth / 2 - resultsLeftSide.RootResult.Points.Max(p => p.X);
            // Every region moves, including those below the root. This keeps the stack joined
            // while it is pulled left.
            foreach (var r in resultsLeftSide.BottomUpResults) r.Move(rootExcessMoveX, 0);

            // This runs only after the final shift, so each region's PointTop and PointBottom
            // match the placed geometry.
            resultsLeftSide.CopyTopBottomPointsToWeld();
            return resultsLeftSide;
        }

        /// <summary>
        /// Shown as a blocking dialog, and no zones are added for the call that shows it.
        /// </summary>
        void ShowNoZoneByCountMessage()
        {
            MessageBox.Show("Zones By Count zone generation cannot be used for complex bevels (Fill, Root Fill, Root Hot Pass, K-Fill and Offset Fill regions not accepted)");
        }

        /// <summary>
        /// Clears and rebuilds the outline points, side lists and corner indices every time. Zones
        /// are rebuilt only when regenerating. Each branch fills the outline by calling
        /// addPointsToWeldCCW exactly once.
        /// </summary>
        public void BuildWeldBevel(SubjectPiece theSubjectPiece, bool forceRegenerateZones = false)
        {
            // Setting forceRegenerateZones regenerates zones even when auto-generation is off.
            // Manual zones are always kept and auto zones are rebuilt.
            var regenerateZones = _autoGenerate | forceRegenerateZones;
            // When not regenerating, every existing zone, manual or not, is kept unchanged.
            if (regenerateZones) _zones = _zones.Where(z => z.Manual).ToList(); ;
            _leftPointsCCW.Clear();
            _rightPointsCCW.Clear();
            // The base point list is cleared together with the side lists, so their counts match
            // the indices set below.
            Points.Clear();
            //Bottom up start

            Action<IEnumerable<esgPoint>, IEnumerable<esgPoint>> addPointsToWeldCCW = (left, right) =>
            {
                // The left side is added first, from top down, so the first point is the top-left
                // corner.
                _topLeftIndex = 0;
                foreach (var p in left) { AddWeldPointCCW(p, false); }
                // The last left point added is the bottom-left corner, and the next index is the
                // first right point.
                _bottomLeftIndex = Points.Count - 1;
                _bottomRightIndex = Points.Count;
                foreach (var p in right) { AddWeldPointCCW(p, true); }
                _topRightIndex = Points.Count - 1;
                // Closes the base polygon after the right side ends at the top-right corner.
                ClosePolygon();
            };

            if (HasRegions)
            {
                // The piece thickness is passed as a negative Y, which is where the piece bottom
                // sits.
                var leftResultsInside = BuildWeldLeftSide(_standardWeld, -theSubjectPiece.Thickness, _settingsByLength);
                // An asymmetric weld builds its right side separately from the other-side region
                // values and then mirrors it. A symmetric weld just mirrors the left result.
                var rightResultsInside = _standardWeld.AnyAsymmetric ? BuildWeldLeftSide(_standardWeld.GetWeldRightSide(), -theSubjectPiece.Thickness, _settingsByLength).Mirrored() : leftResultsInside.Mirrored(); //If symmetric no need to calculate all the mirrored points
                // Left top down, then right bottom up: this walks the outline counter-clockwise
                // from the top-left corner.
                addPointsToWeldCCW(leftResultsInside.GetTopDownPoints(true), rightResultsInside.GetBottomUpPoints(true));

                // Faces get explicit sides only when the sides differ. Otherwise they keep
                // whatever side they were built with.
                if (_standardWeld.AnyAsymmetric)
                {
                    foreach (var f in leftResultsInside.AllFacesBottomUp) f.Side = WeldZone.ZoneSides.Left;
                    foreach (var f in rightResultsInside.AllFacesBottomUp) f.Side = WeldZone.ZoneSides.Right;
                }

                if (regenerateZones)
                {
                    // Left and right zones are built separately, from each side's own faces.
                    if (_zoneGenerationMode == 1) //by length
                    {
                        var newLeftZones = BuildZonesByLength(leftResultsInside, theSubjectPiece, _settingsByLength, WeldZone.ZoneSides.Left);
                        var newRightZones = BuildZonesByLength(rightResultsInside, theSubjectPiece, _settingsByLength, WeldZone.ZoneSides.Right);
                        _zones.AddRange(newLeftZones);
                        // A right zone that matches a left zone once mirrored is not added. The
                        // left one becomes Symmetric instead, and RightZones expands it back out
                        // when read.
                        foreach (var z in newRightZones)
                        {
                            var mirrored = z.Mirrored();
                            // Only the first equal left zone becomes Symmetric. A second right
                            // zone equal to the same left zone also finds it, and is dropped too.
                            var found = newLeftZones.FirstOrDefault(q => q.ValuesEqual(mirrored));
                            if (found == null) _zones.Add(z);
                            else found.Side = WeldZone.ZoneSides.Symmetric;
                        }
                    }
                    else if (_zoneGenerationMode == 2) //by count
                    {
                        // By-count generation supports only the plain upper fill, hot pass and
                        // root layout. Any fill, root fill or root hot pass causes a message
                        // instead of zones.
                        if (_standardWeld._rootFills.Any() || _standardWeld._fills.Any() || _standardWeld._rootHotPass != null) ShowNoZoneByCountMessage();
                        else _zones.AddRange(BuildZonesByCount(_standardWeld, leftResultsInside, _settingsByCount));
                    }

                    // Names are indexed before the reverse, so numbering follows generation order.
                    IndexZoneNames(_zones);
                    // Reversed after numbering, so the stored and saved list ends with the zones
                    // generated first.
                    _zones.Reverse();
                }
            }
            else if (_kFill != null)
            {
                // K-fill and offset fill return ready-made left and right results. They are not
                // mirrored, because these shapes differ from side to side.
                var kResults = BuildKFillLeftRight(theSubjectPiece, _kFill, _settingsByLength);
                var leftResultsInside = kResults.Item1;
                var rightResultsInside = kResults.Item2;
                // The left points are reversed so the left side is walked top down, as the CCW
                // outline requires.
                addPointsToWeldCCW(leftResultsInside.Points.Reverse<esgPoint>(), rightResultsInside.Points);
                // By-length zones come only from the faces. K-fill and offset fill generate no
                // volumetric or cap notch zones. The by-count message appears whenever the mode is
                // 2, even when zones are not being regenerated.
                if (regenerateZones && _zoneGenerationMode == 1) //by length
                {
                    _zones.AddRange(BuildFillZones(leftResultsInside.Faces));
                    _zones.AddRange(BuildFillZones(rightResultsInside.Faces));
                    IndexZoneNames(_zones);
                    _zones.Reverse();
                }
                else if (_zoneGenerationMode == 2) ShowNoZoneByCountMessage();
            }
            else if (_offsetFill != null)
            {
                // Handled the same way as the K-fill: prebuilt left and right results, with the
                // left reversed into top-down order.
                var offsetResults = AddOffsetFillLeftRight(theSubjectPiece, _offsetFill, _settingsByLength);
                var leftResultsInside = offsetResults.Item1;
                var rightResultsInside = offsetResults.Item2;
                addPointsToWeldCCW(leftResultsInside.Points.Reverse<esgPoint>(), rightResultsInside.Points);
                if (regenerateZones && _zoneGenerationMode == 1) //by length
                {
                    _zones.AddRange(BuildFillZones(leftResultsInside.Faces));
                    _zones.AddRange(BuildFillZones(rightResultsInside.Faces));
                    IndexZoneNames(_zones);
                    _zones.Reverse();
                }
                else if (_zoneGenerationMode == 2) ShowNoZoneByCountMessage();
            }
        }
        /// <summary>
        /// This builds a fixed-length, non-combinable root face measured from the bottom point. If
        /// the root line is shorter than the max length, the face covers the whole line and
        /// extraFills is false, so no fill face is added above it.
        /// </summary>
        static WeldFace BuildRootNotchFace(esgPoint pointRootBottom, esgPoint pointRootTop, double angle, string prefix, double _rootZoneMaxLength, out bool extraFills, out esgPoint extraFillsBottom)
        {
            // The default is true, and only a root line shorter than the max length turns it off.
            extraFills = true;
            var rootFaceLength = _rootZoneMaxLength;
            var rootLine = new esgLine(pointRootBottom, pointRootTop);
            if (rootLine.Length < rootFaceLength)
            {
                rootFaceLength = rootLine.Length;
                extraFills = false;
            }
            // The notch end is projected along the given angle, not along the line. For the root
            // the angle is 90, so it runs straight up.
            var pointRootNotch = pointRootBottom.Project(rootFaceLength, angle);
            // The target is the bottom point. Because the face is Manual, BuildZonesFromRegionFace
            // turns it into one zone at that target.
            var rootFace = new WeldFace(pointRootBottom, pointRootNotch, prefix, _rootZoneMaxLength, pointRootBottom, WeldZone.ZoneTypes.Root);
            rootFace.Combinable = false;
            rootFace.Manual = true; 
            extraFillsBottom = pointRootNotch;
            return rootFace;
        }

        /// <summary>
        /// Builds the upper fill from the previous top point up to the surface at y = 0. It returns
        /// one outline point above the start: the crossing with the surface.
        /// </summary>
        static RegionBuildResult BuildUpperFill(List<RegionBuildResult> previous, StandardWeld weld, ZoneGenerationSettingsByLength settings)
        {
            var pointStart = previous.Last().TopPoint;
            var result = new RegionBuildResult( RegionBuildResult.RegionTypes.UpperFill, pointStart);
            var upperFill = weld._upperFill;
            // With no upper fill, the result has only the start point, and the outline stops below
            // the surface.
            if (upperFill == null) return result;
            // Region angles are measured from vertical. Adding 90 turns them into a drawing
            // direction where 90 points straight up.
            var upperFillAngle = upperFill.Angle + 90;
            //calculate cap zones
            var pointTop = pointStart.Project(999, upperFillAngle);
            var capLine = new esgLine(pointStart, pointTop);
            var lineCapTop = new esgLine(-999, 0, 999, 0);
            // The crossing with the horizontal line y = 0 is the point where the fill meets the
            // top surface.
            capLine.Intersect(lineCapTop, out esgPoint pointCapIntersect);
            result.Points.Add(pointCapIntersect);
            var ufZoneMaxLength = settings._ufZoneMaxLength;
            var addFills = true;
            //Make the notch face first
            var ufLine = new esgLine(pointStart, pointCapIntersect);
            // An upper fill shorter than the notch length becomes a single notch face with no fill
            // face below it.
            if (ufLine.Length < ufZoneMaxLength)
            {
                ufZoneMaxLength = ufLine.Length;
                addFills = false;
            }
            // Goes back down the slope from the surface by the notch length. Example: notch length
            // 1.2 on a slope gives the notch bottom 1.2 units below the surface point along that
            // slope.
            var pointCapNotchBottom = pointCapIntersect.Project(ufZoneMaxLength, upperFillAngle + 180);
            if (addFills)
            {
                // With overlap on, the fill face runs the full length up to the surface and
                // overlaps the notch. Without it, the fill face stops at the bottom of the notch.
                if (settings._ufOverlap) result.Faces.Add(new WeldFace(pointStart, pointCapIntersect, upperFill.Prefix, settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill));
                else result.Faces.Add(new WeldFace(pointStart, pointCapNotchBottom, upperFill.Prefix, settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill));
            }
            // The target is the surface point, and Combinable is false, so it is never merged with
            // the fill face below.
            var ufNotchFace = new WeldFace(pointCapNotchBottom, pointCapIntersect, upperFill.Prefix, settings._ufZoneMaxLength, pointCapIntersect, WeldZone.ZoneTypes.UpperFill);
            ufNotchFace.Combinable = false;
            ufNotchFace.Manual = true;
            result.Faces.Add(ufNotchFace);

            // Both are set after the points are complete, so top is the surface crossing and
            // bottom is the start.
            result.TopPointsByRegion[upperFill] = result.TopPoint;
            result.BottomPointsByRegion[upperFill] = result.BottomPoint;
            return result;
        }

        /// <summary>
        /// Adds one point and one Fill face per fill, each starting at the previous fill's top. It
        /// also records each fill's top and bottom.
        /// </summary>
        static RegionBuildResult BuildFills(List<RegionBuildResult> previous, StandardWeld weld, ZoneGenerationSettingsByLength settings)
        {
            var fills = weld._fills;
            var result = new RegionBuildResult(RegionBuildResult.RegionTypes.Fill, previous.Last().TopPoint);
            // With no fills, the single start point passes straight through to the hot pass top.
            if (fills == null || fills.Count < 1) return result;
            var bottomFillPoint = result.BottomPoint;
            // Fills are walked from last to first, so the last fill in the list sits at the bottom
            // of the stack.
            for (int i = fills.Count - 1; i >= 0; i--)
            {
                var bv = fills[i];
                float orientation = bv.Angle + 90;
                float height = bv.Height;
                // The slant length is height / sin(orientation), so each fill rises by exactly its
                // Height. Example: angle 30 gives orientation 120, and height 2 gives 2 / 0.866 ≈
                // 2.31.
                double hypotenuse = height / Math.Sin(Angles.Radians(orientation));
                // Each point is one fill higher. The face runs from the previous point to this
                // one.
                var bvPoint = bottomFillPoint.Project(hypotenuse, orientation);
                result.Points.Add(bvPoint);
                result.TopPointsByRegion[bv] = bvPoint;
                result.BottomPointsByRegion[bv] = bottomFillPoint;
                // Fill faces are Combinable by default. BuildFillZones can therefore merge
                // neighbours that share an angle into one face.
                result.Faces.Add(new WeldFace(bottomFillPoint, bvPoint, bv.Prefix, settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill));
                bottomFillPoint = bvPoint;
            }
            return result;
        }

        /// <summary>
        /// Builds the hot pass above the root: a J-type as an arc through a stored middle point, or
        /// a V-type as one slanted segment. Other subtypes add no points.
        /// </summary>
        static RegionBuildResult BuildHotPass(List<RegionBuildResult> previous, StandardWeld weld, ZoneGenerationSettingsByLength settings)
        {
            var hotPass = weld._hotPass;
            var result = new RegionBuildResult(RegionBuildResult.RegionTypes.HotPass, previous.Last().TopPoint);
            if (hotPass == null) return result;
            var pointBottom = result.BottomPoint;
            var pointHpBottom = pointBottom;
            if (hotPass is WeldBevelRegionHotPassJType)
            {
                var jHP = (WeldBevelRegionHotPassJType)hotPass;
                bool autoHeight = jHP.AutoHeight;
                float height = jHP.Height;
                float landingWidth = jHP.LandingWidth;
                float radius = jHP.Radius;
                float landingAngleOffset = 0;
                // The arc circle starts centred straight above the bottom point, so the arc begins
                // at the bottom of the circle.
                var pointCenter = new esgPoint(pointBottom.X, pointBottom.Y + radius);
                // A positive landing adds a flat step out to the left before the arc starts.
                if (landingWidth > 0)
                {
                    // Projecting at 180 moves left by the landing width, and the arc then starts
                    // from the end of the landing.
                    var landingEnd = pointBottom.Project(landingWidth, 180);
                    result.Points.Add(landingEnd);
                    pointBottom = landingEnd;
                    pointCenter = new esgPoint(pointBottom.X, pointBottom.Y + radius);
                }
                else if (landingWidth < 0)
                {
                    // A negative landing moves the arc center so the arc meets the bottom point at
                    // an angle instead. The asin needs |landingWidth| <= radius.
                    var landingAngle = Math.Asin(-landingWidth / radius);
                    // Example: a landing of −1 with radius 2.4 gives asin(1/2.4) ≈ 24.6°, a rise
                    // of 2.4 × cos ≈ 2.18, and a centre 1 to the right of the bottom point.
                    var landingRise = Math.Cos(landingAngle) * radius;
                    landingAngleOffset = (float)Angles.Degrees(landingAngle);
                    pointCenter = new esgPoint(pointBottom.X - landingWidth, pointBottom.Y + landingRise);
                }

                // The stored center and radius point are X-mirrored, so they describe the right
                // side's geometry.
                jHP.PointCenter = new esgPoint(-pointCenter.X, pointCenter.Y);

                // With auto height, the arc ends where it is tangent to the last fill angle. With
                // a fixed height, the end angle comes from the height, which is capped at the
                // radius.
                double lastFillAngle = 180 + weld.GetLastFillAngle();
                if (!autoHeight)
                {
                    if (height > radius) height = radius;
                    lastFillAngle = 180 + Angles.Degrees(Math.Asin((radius - height) / radius));
                }
                var x = pointCenter.X + radius * Math.Cos(Angles.Radians(lastFillAngle));
                var y = pointCenter.Y + radius * Math.Sin(Angles.Radians(lastFillAngle));
                pointHpBottom = new esgPoint(x, y);

                // This is the middle of the arc between its end angle and the bottom of the circle
                // (270°), less the landing offset. It is stored as an ArcMiddle point.
                var arcEndAngle = ((270 - lastFillAngle - landingAngleOffset) / 2) + lastFillAngle;
                var pointMid = pointCenter.Project(radius, arcEndAngle, PointTypes.ArcMiddle);
                jHP.PointRadius = new esgPoint(-pointMid.X, pointMid.Y);

                result.Points.Add(pointMid);
                result.Points.Add(pointHpBottom);

                // The chord from the arc start to its end, used only for its length and angle.
                var line = new esgLine(pointBottom, pointHpBottom);
                // The zone face is a chord-length segment centred on the arc middle and parallel
                // to the chord.
                var zoneLine = new esgLine(pointMid.Project(line.Length / 2, line.Angle), pointMid.Project(line.Length / 2, line.Angle - 180));

                // The face runs End to Start of the zone line, is Manual, and is targeted at the
                // arc middle, so it gives a single hot pass zone.
                var face = new WeldFace(zoneLine.End, zoneLine.Start, jHP.Prefix, settings._hotPassZoneMaxLength, pointMid, WeldZone.ZoneTypes.HotPass);
                face.Combinable = false;
                face.Manual = true;
                result.Faces.Add(face);
            }
            else if (hotPass is WeldBevelRegionHotPassVType)
            {
                var vHP = (WeldBevelRegionHotPassVType)hotPass;
                // Uses the same slope rule as a fill, so the hot pass rises by exactly Height.
                float orientation = vHP.Angle + 90;
                float height = vHP.Height;
                double hypotenuse = height / Math.Sin(Angles.Radians(orientation));
                pointHpBottom = pointBottom.Project(hypotenuse, orientation);
                result.Points.Add(pointHpBottom);
                result.Faces.Add(new WeldFace(pointBottom, pointHpBottom, vHP.Prefix, settings._hotPassZoneMaxLength, WeldZone.ZoneTypes.HotPass));
            }
            // Set after the type branch, so a J hot pass records its arc end as top, or its
            // landing start as bottom when there is a landing.
            result.TopPointsByRegion[hotPass] = result.TopPoint;
            result.BottomPointsByRegion[hotPass] = result.BottomPoint;
            return result;
        }

        /// <summary>
        /// Builds a vertical root of Height above the stack, plus its faces: a notch face when
        /// nothing below has faces, and a RootFill face unless the notch covers the whole root.
        /// </summary>
        static RegionBuildResult BuildRoot(List<RegionBuildResult> previous, StandardWeld weld, ZoneGenerationSettingsByLength settings)
        {
            var root = weld._root;
            // The root starts 55 units to the right as a temporary offset. BuildWeldLeftSide
            // removes it later with rootExcessMoveX.
            var pointRootBottom = previous.Last().TopPoint.Offset(55, 0);
            var result = new RegionBuildResult( RegionBuildResult.RegionTypes.Root, pointRootBottom);
            // The bottom point is added twice, so BottomPoint and the first outline point
            // coincide.
            result.Points.Add(pointRootBottom);
            if (root == null) return result;
            var rootHeight = root.Height;
            // Projecting at 90 goes straight up, so the root side is vertical.
            var pointRootTop = pointRootBottom.Project(rootHeight, 90);
            result.Points.Add(pointRootTop);
            var addRootNotch = true;
            // Without a notch, the fill face starts at the root bottom, so the face covers the
            // whole root.
            var pointRootFillEnd = pointRootBottom;
            // The root gets a notch face only when nothing below it has faces. In practice that
            // means no root fills and no root hot pass face.
            if (!previous.Any(r => r.Faces.Any()))
            {
                var rootNotch = BuildRootNotchFace(pointRootBottom, pointRootTop, 90, root.Prefix, settings._rootZoneMaxLength, out addRootNotch, out pointRootFillEnd);
                result.Faces.Add(rootNotch);
            }
            // Still true when no notch was built. It is false only when the notch covered the
            // whole root.
            if (addRootNotch)
            {
                if (settings._rootOverlap)  result.Faces.Add(new WeldFace(pointRootBottom, pointRootTop, root.Prefix, settings._fillZoneMaxLength, WeldZone.ZoneTypes.RootFill));
                else result.Faces.Add(new WeldFace(pointRootFillEnd, pointRootTop, root.Prefix, settings._fillZoneMaxLength, WeldZone.ZoneTypes.RootFill));
            }
            result.TopPointsByRegion[root] = result.TopPoint;
            result.BottomPointsByRegion[root] = result.BottomPoint;
            return result;
        }

        /// <summary>
        /// Builds the hot pass that sits below the root, as a J arc with an optional landing or as
        /// a V segment. It records its own top and bottom.
        /// </summary>
        static RegionBuildResult BuildRootHotPass(List<RegionBuildResult> previous, StandardWeld weld, ZoneGenerationSettingsByLength settings)
        {
            var hotPass = weld._rootHotPass;
            var result = new RegionBuildResult(RegionBuildResult.RegionTypes.RootHotPass, previous.Last().TopPoint);
            if (hotPass == null) return result;
            if (hotPass is WeldBevelRegionRootHotPassJType)
            {
                var HP = hotPass as WeldBevelRegionRootHotPassJType;
                // The hot pass arc is computed around the origin. The stacking shift then places
                // it on the previous top point.
                Func<double, esgPoint> getXYFromAngle = (radians) => new esgPoint(-(HP.Radius * Math.Sin(radians)), (HP.Radius * Math.Cos(radians)));
                // angle1 is the bottom end of the arc, found either from the first root fill angle
                // or from a fixed height. angle2 is 0 unless a negative landing tilts the top end.
                double angle1 = HP.AutoHeight ? Angles.Radians(90) - Angles.Radians(weld.GetFirstRootFillAngle()) : Angles.Radians(90) - Math.Asin((HP.Radius - HP.Height) / HP.Radius);
                double angle2 = HP.LandingWidth < 0 ? Math.Asin(-HP.LandingWidth / HP.Radius) : 0;
                // The seeded start point is removed because the arc is built around the origin.
                // Stacking then moves its first point onto the previous top.
                result.Points.Clear();
                result.Points.Add(getXYFromAngle(angle1));
                var np = getXYFromAngle((angle1 + angle2) / 2);
                np.PointType = PointTypes.ArcMiddle;
                result.Points.Add(np);
                result.Points.Add(getXYFromAngle(angle2));
                var line = new esgLine(result.BottomPoint, result.TopPoint);
                var zoneLine = new esgLine(np.Project(line.Length / 2, line.Angle), np.Project(line.Length / 2, line.Angle - 180));
                // A positive landing adds a flat step after the arc, so TopPoint is then the end
                // of the landing.
                if (HP.LandingWidth > 0) result.Points.Add(result.Points.Last().Offset(HP.LandingWidth, 0));
                // Manual and not combinable, so it becomes one HotPass zone targeted at the arc
                // middle.
                result.Faces.Add(new WeldFace(zoneLine.End, zoneLine.Start, HP.Prefix, settings._hotPassZoneMaxLength, np, WeldZone.ZoneTypes.HotPass) { Combinable = false, Manual = true });
            }
            else if (hotPass is WeldBevelRegionRootHotPassVType)
            {
                var vHP = hotPass as WeldBevelRegionRootHotPassVType;
                // The horizontal run is tan(angle) × height, added to the right. Example: 45
                // degrees with height 2 moves the top by (2, 2).
                double opposite = Math.Tan(Angles.Radians(vHP.Angle)) * vHP.Height;
                float adjacent = vHP.Height;
                result.Points.Add(result.TopPoint.Offset(opposite, adjacent));
                result.Faces.Add(new WeldFace(result.BottomPoint, result.TopPoint, vHP.Prefix, settings._hotPassZoneMaxLength, WeldZone.ZoneTypes.HotPass));
            }

            result.TopPointsByRegion[hotPass] = result.TopPoint;
            result.BottomPointsByRegion[hotPass] = result.BottomPoint;
            return result;
        }

        /// <summary>
        /// Builds the root fills from the bottom of the piece upward, one point and face per fill.
        /// Only the lowest fill gets a root notch face.
        /// </summary>
        static RegionBuildResult BuildRootFills(List<RegionBuildResult> previous, StandardWeld weld, ZoneGenerationSettingsByLength settings)
        {
            var fills = weld._rootFills;
            var pointTop = previous.Last().TopPoint;
            var result = new RegionBuildResult(RegionBuildResult.RegionTypes.RootFill, pointTop);
            // The start point is added twice, like the root, and GetBottomUpPoints drops the
            // duplicate.
            result.Points.Add(pointTop);
            var bottomFillPoint = pointTop;
            if (fills == null || fills.Count <= 0) return result;
            for (int i = fills.Count - 1; i >= 0; i--)
            {
                var bv = fills[i];
                float height = bv.Height;
                // The orientation is 270 - angle, so root fills run downward. Because sin is
                // negative there, hypotenuse is negative, and the projection then goes upward by
                // Height.
                float orientation = 270 - bv.Angle;
                double hypotenuse = height / Math.Sin(Angles.Radians(orientation));
                var bvPoint = bottomFillPoint.Project(hypotenuse, orientation);
                result.Points.Add(bvPoint);
                result.TopPointsByRegion[bv] = bvPoint;
                result.BottomPointsByRegion[bv] = bottomFillPoint;
                var addRootNotch = true;
                var pointRootFillEnd = bottomFillPoint;
                // Only the first root fill built, the bottom one, gets the notch face.
                if (result.Faces.Count == 0)
                {
                    // The notch runs along the direction from the region's start point to this
                    // fill's top.
                    var rootNotch = BuildRootNotchFace(bottomFillPoint, bvPoint, pointTop.Angle(bvPoint), bv.Prefix, settings._rootZoneMaxLength, out addRootNotch, out pointRootFillEnd);
                    result.Faces.Add(rootNotch);
                }
                if (addRootNotch)
                {
                    if (settings._rootOverlap) result.Faces.Add(new WeldFace(bottomFillPoint, bvPoint, bv.Prefix, settings._fillZoneMaxLength, WeldZone.ZoneTypes.RootFill));
                    else  result.Faces.Add(new WeldFace(pointRootFillEnd, bvPoint, bv.Prefix, settings._fillZoneMaxLength, WeldZone.ZoneTypes.RootFill));
                }
                bottomFillPoint = bvPoint;
            }
            return result;
        }

        /// <summary>
        /// Builds a K-fill as two prebuilt sides: a vertical flat side at x = 0 and a K-shaped side
        /// with a lower slope, a vertical break and an upper slope to the surface. It returns left
        /// first.
        /// </summary>
        static Tuple<RegionBuildResult, RegionBuildResult> BuildKFillLeftRight(SubjectPiece theSubjectPiece, WeldBevelRegionKFill _kFill, ZoneGenerationSettingsByLength settings)
        {
            // y = 0 is the top surface and −thickness is the bottom. The upper slope reaches down
            // to −UpperHeight, and the lower slope rises LowerHeight from the bottom.
            double y0 = 0;
            float projectPieceYTop = -theSubjectPiece.Thickness;
            float projectUpperYTop = -_kFill.UpperHeight;
            float projectLowerYTop = _kFill.LowerHeight + projectPieceYTop;
            var mirrorRowBottom = _kFill.Mirror ? -1 : 1;
            // The root gap is given a small positive minimum, so the K side never collapses onto
            // the flat side at x = 0.
            double rowRootBottomX = mirrorRowBottom * (_kFill.RootGap > 0 ? _kFill.RootGap : 0.01);
            // The horizontal run of each slope is tan(angle) × height. Example: 60 degrees and
            // height 7 give about 12.12.
            var rowUpperTopX = mirrorRowBottom * Math.Tan(Angles.Radians(_kFill.UpperAngle)) * _kFill.UpperHeight;
            var rowLowerTopX = mirrorRowBottom * Math.Tan(Angles.Radians(_kFill.LowerAngle)) * _kFill.LowerHeight;
            // With the mirror setting, all X offsets flip sign, so the K profile sits on the other
            // side of the centre line.
            var rowCenter = mirrorRowBottom * 0;
            var y0Point = new esgPoint(rowCenter, y0);
            var upperPointTop = new esgPoint(rowCenter, projectUpperYTop);
            var lowerPointTop = new esgPoint(rowCenter, projectLowerYTop);
            var pointBottom = new esgPoint(rowCenter, -theSubjectPiece.Thickness);
            // The surface end of the K side is the gap plus the upper run. Example: gap 0 (raised
            // to 0.01) with the 12.12 run gives x ≈ 12.13.
            var bottomRootPoint = new esgPoint(rowRootBottomX + rowUpperTopX, y0);
            var upperPoint = new esgPoint(rowRootBottomX, projectUpperYTop);
            var upperKPoint = new esgPoint(rowRootBottomX, projectLowerYTop);
            var lowerKPoint = new esgPoint(rowRootBottomX + rowLowerTopX, projectPieceYTop);
            // The K profile goes right by default, and mirroring puts it on the left. These sides
            // go onto every face.
            var kSide = _kFill.Mirror ? WeldZone.ZoneSides.Left : WeldZone.ZoneSides.Right;
            var flatSide = _kFill.Mirror ? WeldZone.ZoneSides.Right : WeldZone.ZoneSides.Left;
            // The K-side outline runs bottom up: lower K point, K break, upper point, then
            // surface.
            var resultK = new RegionBuildResult(RegionBuildResult.RegionTypes.KFillK, lowerKPoint);
            resultK.Points.Add(upperKPoint);
            resultK.Points.Add(upperPoint);
            resultK.Points.Add(bottomRootPoint);
            resultK.Faces.Add(new WeldFace(lowerKPoint, upperKPoint, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.RootFill, kSide));
            resultK.Faces.Add(new WeldFace(upperKPoint, upperPoint, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill, kSide));
            resultK.Faces.Add(new WeldFace(upperPoint, bottomRootPoint, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill, kSide));

            // The flat side lists its four points bottom up, but has a single face covering the
            // whole thickness.
            var resultLeftFlat = new RegionBuildResult(RegionBuildResult.RegionTypes.KFillFlat, pointBottom);
            resultLeftFlat.Points.Add(lowerPointTop);
            resultLeftFlat.Points.Add(upperPointTop);
            resultLeftFlat.Points.Add(y0Point);
            // One vertical face covers the whole flat side, so BuildFillZones cuts it into equal
            // pieces by the max length.
            resultLeftFlat.Faces.Add(new WeldFace(pointBottom, y0Point, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill, flatSide));

            var facesModified = resultK.Faces.Concat(resultLeftFlat.Faces);
            // K-fill faces are never merged in BuildFillZones.
            foreach (var f in facesModified) f.Combinable = false;
            // Left goes first in the tuple. Under mirroring the K profile is the left side.
            if (_kFill.Mirror) return Tuple.Create(resultK, resultLeftFlat);
            return Tuple.Create(resultLeftFlat, resultK);
        }

        /// <summary>
        /// Builds an offset fill as two slanted halves that cross the mid-thickness point, each
        /// ending in a fill slope to one surface. It returns left first.
        /// </summary>
        static Tuple<RegionBuildResult, RegionBuildResult> AddOffsetFillLeftRight(SubjectPiece theSubjectPiece, WeldBevelRegionOffsetFill _offsetFill, ZoneGenerationSettingsByLength settings)
        {
            // Offset-fill geometry is built around the mid-thickness point. The contact line
            // passes through it, at ±90 + ContactAngle.
            var t2 = theSubjectPiece.Thickness / 2;
            // The mid-thickness point on the centre line, which every other point is projected
            // from.
            var point0 = new esgPoint(0, -t2);
            var angle1 = 90 + _offsetFill.ContactAngle;
            // Dividing by sin(90 + ContactAngle) makes the rise exactly half the thickness.
            // Example: thickness 20 and contact 45 give 10/0.707 ≈ 14.14, so point1 lands at (−10,
            // 0) and point2 at (10, −20).
            var hypotenuse1 = t2 / Math.Sin(Angles.Radians(angle1));
            var point1 = point0.Project(hypotenuse1, angle1);
            var angle2 = 270 + _offsetFill.ContactAngle;
            var point2 = point0.Project(hypotenuse1, angle2);

            // point3 and point4 are where the fill region meets the contact line, FillHeight short
            // of each surface.
            var opposite2 = t2 - _offsetFill.FillHeight;
            var hypotenuse2 = opposite2 / Math.Sin(Angles.Radians(angle1));
            var point3 = point0.Project(hypotenuse2, angle1);
            var point4 = point0.Project(hypotenuse2, angle2);

            // The fill slope rises by FillHeight. Example: fill angle 45 gives 7/0.707 ≈ 9.9, so
            // the top end is (4, 0) and the bottom end is (−4, −20).
            var filleAngle1 = 90 - _offsetFill.FillAngle;
            var filleHypotenuse1 = _offsetFill.FillHeight / Math.Sin(Angles.Radians(filleAngle1));
            var pointOFFightTop = point3.Project(filleHypotenuse1, filleAngle1);
            var filleAngle2 = 270 - _offsetFill.FillAngle;
            var pointOFFightBottom = point4.Project(filleHypotenuse1, filleAngle2);
            // The mirrored case negates X on every point and swaps which half is upper and which
            // is lower.
            if (_offsetFill.Mirror)
            {
                var pointOFLeftTopM = new esgPoint(-pointOFFightTop.X, pointOFFightTop.Y);
                var pointOFRightTopM = new esgPoint(-point3.X, point3.Y);
                var point2M = new esgPoint(-point2.X, point2.Y);
                var pointOFLeftBottomM = new esgPoint(-pointOFFightBottom.X, pointOFFightBottom.Y);
                var point4M = new esgPoint(-point4.X, point4.Y);
                var point1M = new esgPoint(-point1.X, point1.Y);
                var sideLeftM = WeldZone.ZoneSides.Left;
                var sideRightM = WeldZone.ZoneSides.Right;
                var resultLeftM = new RegionBuildResult(RegionBuildResult.RegionTypes.OffsetFillUpper, point2M);
                resultLeftM.Points.Add(pointOFRightTopM);
                resultLeftM.Points.Add(pointOFLeftTopM);
                var resultRightM = new RegionBuildResult(RegionBuildResult.RegionTypes.OffsetFillLower, pointOFLeftBottomM);
                resultRightM.Points.Add(point4M);
                resultRightM.Points.Add(point1M);
                resultLeftM.Faces.Add(new WeldFace(point2M, pointOFRightTopM, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.RootFill, sideLeftM));
                resultLeftM.Faces.Add(new WeldFace(pointOFRightTopM, pointOFLeftTopM, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill, sideLeftM));
                resultRightM.Faces.Add(new WeldFace(pointOFLeftBottomM, point4M, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.RootFill, sideRightM));
                resultRightM.Faces.Add(new WeldFace(point4M, point1M, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill, sideRightM));
                var facesModifiedM = resultLeftM.Faces.Concat(resultRightM.Faces);
                foreach (var f in facesModifiedM) f.Combinable = false;
                return Tuple.Create(resultLeftM, resultRightM);
            }
            else
            {
                var sideLeft = WeldZone.ZoneSides.Left;
                var sideRight = WeldZone.ZoneSides.Right;
                // Unmirrored, the left result walks the lower half (−4, −20) → (3, −13) → (−10, 0)
                // in the worked example, and the right walks the upper half.
                var resultLeft = new RegionBuildResult(RegionBuildResult.RegionTypes.OffsetFillLower, pointOFFightBottom);
                resultLeft.Points.Add(point4);
                resultLeft.Points.Add(point1);
                var resultRight = new RegionBuildResult(RegionBuildResult.RegionTypes.OffsetFillUpper, point2);
                resultRight.Points.Add(point3);
                resultRight.Points.Add(pointOFFightTop);
                resultLeft.Faces.Add(new WeldFace(pointOFFightBottom, point4, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.RootFill, sideLeft));
                resultLeft.Faces.Add(new WeldFace(point4, point1, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill, sideLeft));
                resultRight.Faces.Add(new WeldFace(point2, point3, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.RootFill, sideRight));
                resultRight.Faces.Add(new WeldFace(point3, pointOFFightTop, "F", settings._fillZoneMaxLength, WeldZone.ZoneTypes.Fill, sideRight));
                var facesModified = resultLeft.Faces.Concat(resultRight.Faces);
                foreach (var f in facesModified) f.Combinable = false;
                return Tuple.Create(resultLeft, resultRight);
            }
        }

        /// <summary>
        /// Joins the stored side points and the caps into one closed outline: left top down, bottom
        /// cap left to right, right bottom up, top cap right to left. It needs BuildWeldBevel to
        /// have run first.
        /// </summary>
        public esgCompositPolygon GetWeldPolygonWithCaps(SubjectPiece piece, bool allowTopCap, bool allowBottomCap)
        {
            var pointsCCWWelidngFlat = new List<esgPoint>();
            pointsCCWWelidngFlat.AddRange(LeftPointsCCW);
            if (allowBottomCap && HasBottomCap)
            {
                // The CCW form guarantees the bottom cap runs left to right between the left and
                // right lists.
                var bottomCapGeometry = BuildBottomCapGeometryCCW(piece);
                pointsCCWWelidngFlat.AddRange(bottomCapGeometry.Points);
            }
            pointsCCWWelidngFlat.AddRange(RightPointsCCW);
            if (allowTopCap && HasTopCap)
            {
                var topCapGeometry = BuildTopCapGeometryCCW(piece);
                pointsCCWWelidngFlat.AddRange(topCapGeometry.Points);
            }
            var polygon = new esgCompositPolygon();
            // Cap points join the side lists, so repeated neighbouring points are removed before
            // the polygon is closed.
            polygon.Points.AddRange(pointsCCWWelidngFlat.DistinctSequentially());
            polygon.ClosePolygon();
            // The polygon is handed to the piece, then returned.
            piece.SetPieceAttributesWeld(polygon);
            return polygon;
        }
        /// <summary>
        /// Wraps the top cap arc in a closed polygon and copies this bevel's fill and line colours
        /// when showColor is set. Returns an empty closed polygon path only if AddArc accepts null,
        /// since the arc is null without a cap.
        /// </summary>
        public esgCompositPolygon BuildTopCapGeometryAsCompositPolygon(SubjectPiece subjectPiece, bool showColor = true)
        {
            var arc = BuildTopCapGeometry(subjectPiece, showColor);
            var polygon = new esgCompositPolygon();
            polygon.AddArc(arc);
            polygon.ClosePolygon();
            if (showColor) { polygon.FillStyle = FillStyle; polygon.LineColor = LineColor; }
            return polygon;
        }

        public esgCompositPolygon BuildBottomCapGeometryAsCompositPolygon(SubjectPiece subjectPiece, bool showColor = true)
        {
            var arc = BuildBottomCapGeometry(subjectPiece, showColor);
            var polygon = new esgCompositPolygon();
            polygon.AddArc(arc);
            polygon.ClosePolygon();
            if (showColor) { polygon.FillStyle = FillStyle; polygon.LineColor = LineColor; }
            return polygon;
        }

        /// <summary>
        /// Returns null without a top cap. Otherwise it returns an arc over the cap line whose
        /// bulge is the cap Height.
        /// </summary>
        public esgArc3pt BuildTopCapGeometry(SubjectPiece subjectPiece, bool showColor = true)
        {
            if (!HasTopCap) return null;
            var capLine = BuildTopCapLine(subjectPiece);
            var cap = new esgArc3pt(capLine.Start, capLine.End, _topCap.Height);
            cap.Reflective = true;
            if (showColor) { cap.FillStyle = FillStyle; cap.LineColor = LineColor; }
            return cap;
        }

        /// <summary>
        /// The default distance below which two points or lengths count as equal when chopping
        /// caps.
        /// </summary>
        public const double DefaultChopTol = 1e-7;

        /// <summary>
        /// The cap line is trimmed to the nearest crossings on each side of its centre. Crossings
        /// at the end points of a cutting line, within tol, are ignored.
        /// </summary>
        public static void ChopCapGeometryLine(esgLine capLine, IEnumerable<esgLine> lines, double tol = DefaultChopTol)
        {
            // Right-to-left lines are flipped, chopped, and then have their ends restored in the
            // original direction.
            if (capLine.Start.X > capLine.End.X)
            {
                var flipped = new esgLine(capLine.End, capLine.Start);
                ChopCapGeometryLine(flipped, lines, DefaultChopTol);
                capLine.Start = flipped.End;
                capLine.End = flipped.Start;
                return;
            }
            // The centre comes from the original line, so moving the ends does not shift which
            // side a later crossing belongs to.
            var center = capLine.Center;
            foreach (var l in lines)
            {
                if (capLine.IntersectInclusive(l, out esgPoint ip))
                {
                    // Touching a cutting line at its own end point does not trim the cap, so lines
                    // that only meet the cap at a corner leave it whole.
                    if (ip.Distance(l.Start) < tol || ip.Distance(l.End) < tol) continue;
                    if (ip.X < center.X) capLine.Start = ip;
                    else if (ip.X > center.X) capLine.End = ip;
                    else
                    {
                        // A crossing exactly at the centre goes to whichever side the cutting line
                        // leaves towards.
                        if (ip == l.Start) { if (l.End.X < center.X) capLine.Start = ip; else capLine.End = ip; }
                        else if (ip == l.End) { if (l.Start.X < center.X) capLine.Start = ip; else capLine.End = ip; }
                    }
                }
            }
        }

        public static void ChopCapGeometryArc(esgArc3pt cap, IEnumerable<esgLine> lines, double tol = DefaultChopTol)
        {
            // Of the split pieces, the one whose middle lies closest to the original arc middle is
            // kept.
            var arc = cap.SplitArc(lines, true).MinBy(a => a.CenterArc.Distance(cap.CenterArc)).First();
            // Each value changes only when it differs by more than tol, so float noise leaves the
            // arc untouched.
            if (cap.Start.Distance(arc.Start) > tol) cap.Start = arc.Start;
            if (cap.End.Distance(arc.End) > tol) cap.End = arc.End;
            if (Math.Abs(cap.Height - arc.Height) > tol) cap.Height = arc.Height;
        }

        /// <summary>
        /// Chops every cap graphic in place against the same cutting lines, dispatching on the
        /// graphic's type.
        /// </summary>
        public static void ChopCapGeometries(IEnumerable<esgGraphic> graphics, IEnumerable<esgLine> lines)
        {
            foreach (var g in graphics)
            {
                // No else sits between the polygon check and the arc check. A polygon that is not
                // an arc or line falls through both of the later checks.
                if (g is esgCompositPolygon) ChopCapGeometryCompositPolygon(g as esgCompositPolygon, lines, DefaultChopTol);
                if (g is esgArc3pt) ChopCapGeometryArc(g as esgArc3pt, lines, DefaultChopTol);
                else if (g is esgLine) ChopCapGeometryLine(g as esgLine, lines, DefaultChopTol);
            }
        }

        public static void ChopCapGeometryCompositPolygon(esgCompositPolygon cap, IEnumerable<esgLine> lines, double tol = DefaultChopTol)
        {
            if (!cap.Closed) return;
            // Only a closed four-point cap with exactly one arc-middle point is chopped. Anything
            // else is left unchanged.
            if (cap.Points.Count != 4) return;
            if (cap.Points.Count(p => p.PointType == PointTypes.ArcMiddle) != 1) return;

            var index = cap.Points.FindIndex(p => p.PointType == PointTypes.ArcMiddle);
            // This assumes the arc middle is neither the first nor the last point. If it were,
            // index ± 1 would go out of range.
            var capPoints = new[] { cap.Points[index - 1], cap.Points[index], cap.Points[index + 1] };
            // The three points are the arc start, end and middle, taken around the arc-middle
            // point.
            var arc = new esgArc3pt(capPoints[0], capPoints[2], capPoints[1]);
            ChopCapGeometryArc(arc, lines, DefaultChopTol);

            // The chord between the same two ends, chopped on its own so the flat side of the cap
            // is trimmed too.
            var line = new esgLine(capPoints[0], capPoints[2]);
            ChopCapGeometryLine(line, lines, DefaultChopTol);

            // The new order runs along the arc and back along the chord, end to start, so the
            // polygon stays a single loop.
            var newPoints = new List<esgPoint>();
            newPoints.Add(arc.Start);
            newPoints.Add(arc.CenterArc);
            newPoints.Add(arc.End);
            newPoints.Add(line.End);
            newPoints.Add(line.Start);

            cap.Points.Clear();

            cap.Points.Add(newPoints.First());
            foreach (var p in newPoints.Skip(1))
            {
                // Points closer than tol to the previous point are dropped after chopping, so a
                // fully chopped cap does not leave zero-length edges.
                if (p.Distance(cap.Points.Last()) > tol) cap.Points.Add(p);
            }
            // Closed only when the first and last points are apart, which avoids a zero-length
            // closing edge.
            if (cap.Points.First().Distance(cap.Points.Last()) > tol) cap.ClosePolygon();
        }

        /// <summary>
        /// Returns the bottom cap arc running left to right, reversing it when needed. Like
        /// BuildBottomCapGeometry, it needs a bottom cap to be present.
        /// </summary>
        public esgArc3pt BuildBottomCapGeometryCCW(SubjectPiece subjectPiece, bool showColor = true)
        {
            var cap = BuildBottomCapGeometry(subjectPiece, showColor);
            // The bottom cap must run left to right and the top cap right to left to fit the CCW
            // outline.
            if (cap.Start.X < cap.End.X) return cap;
            else return cap.Reversed();
        }

        /// <summary>
        /// Returns the top cap arc running right to left, reversing it when needed.
        /// </summary>
        public esgArc3pt BuildTopCapGeometryCCW(SubjectPiece subjectPiece, bool showColor = true)
        {
            var cap = BuildTopCapGeometry(subjectPiece, showColor);
            if (cap.Start.X > cap.End.X) return cap;
            else return cap.Reversed();
        }

        /// <summary>
        /// Returns null without a bottom cap. Its line colour is fixed to dim grey instead of the
        /// bevel line colour.
        /// </summary>
        public esgArc3pt BuildBottomCapGeometry(SubjectPiece subjectPiece, bool showColor = true)
        {
            if (!HasBottomCap) return null;
            var capLine = BuildBottomCapLine(subjectPiece);
            var cap = new esgArc3pt(capLine.Start, capLine.End, _bottomCap.Height);
            cap.Reflective = true;
            if (showColor) { cap.FillStyle = FillStyle; cap.LineColor = System.Drawing.Color.DimGray; }
            return cap;
        }
        /// <summary>
        /// The cap line reaches past the top weld corners by the overlap. Without a cap it is a
        /// reflective corner-to-corner line.
        /// </summary>
        public esgLine BuildTopCapLine(SubjectPiece subjectPiece)
        {
            if (HasTopCap)
            {
                
                float capWidth = _topCap.Overlap;
                // With auto width, the cap overhangs each weld corner by a quarter of the HAZ
                // width instead of by Overlap.
                if (_topCap.AutoWidth) capWidth = subjectPiece.HAZWidth / 4;
                // Example: overlap 3 with the top-left corner at (−5, 0) gives (−8, 0). The right
                // end moves 3 the other way.
                var topLeftNotchEnd = TopLeftPoint.Project(capWidth, 180);
                var topRightNotchEnd = TopRightPoint.Project(capWidth, 0);
                return new esgLine(topLeftNotchEnd, topRightNotchEnd);
            }
            else
            {
                var capLine = new esgLine(TopLeftPoint, TopRightPoint);
                capLine.Reflective = true;
                return capLine;
            }
        }
        /// <summary>
        /// Passing false returns the plain corner-to-corner line even when a cap is present.
        /// </summary>
        public esgLine BuildBottomCapLine(SubjectPiece subjectPiece, bool includeBottomCapOverlap = true)
        {
            if (HasBottomCap && includeBottomCapOverlap)
            {
                float capWidth = _bottomCap.Overlap;
                if (_bottomCap.AutoWidth) capWidth = subjectPiece.HAZWidth / 4;
                var bottomLeftNotchEnd = BottomLeftPoint.Project(capWidth, 180);
                var bottomRightNotchEnd = BottomRightPoint.Project(capWidth, 0);
                // The bottom cap line runs right to left, the reverse of the top cap line.
                return new esgLine(bottomRightNotchEnd, bottomLeftNotchEnd);
            }
            else
            {
                var capLine = new esgLine(BottomRightPoint, BottomLeftPoint);
                capLine.Reflective = true;
                return capLine;
            }
        }

        /// <summary>
        /// Walks the faces in order, merges neighbouring combinable faces that share an angle, and
        /// cuts each resulting face into zones.
        /// </summary>
        static IEnumerable<WeldZone> BuildFillZones(IEnumerable<WeldFace> allFacesBottomUp)
        {
            // The full list is also passed to each cut as the region faces, so every zone can find
            // the region it lies in.
            var faces = allFacesBottomUp.ToList();
            var results = new List<WeldZone>();
            WeldFace lastFace = null;
            foreach (var face in faces)
            {
                // Neighbouring faces with the same angle where both are combinable merge into one
                // face, which is then split evenly by max length.
                if (lastFace == null) lastFace = face;
                else if (face.Angle == lastFace.Angle && face.Combinable && lastFace.Combinable)
                {
                    // The merged face keeps the name and max length of the later face and drops
                    // any manual target.
                    lastFace = new WeldFace(lastFace.Start, face.End, face.Name, face.MaxZoneLength, face.Type, face.Side);
                }
                else
                {
                    results.AddRange(BuildZonesFromRegionFace(lastFace, faces));
                    lastFace = face;
                }
            }
            // The last face or merged run is held back by the loop and cut here. An empty input
            // gives no zones.
            if (lastFace != null) results.AddRange(BuildZonesFromRegionFace(lastFace, faces));
            return results;     
        }

        /// <summary>
        /// Builds volumetric zones along x = 0: a root band cut by the volumetric max height, then
        /// a fill and hot pass band, which is optionally split at the hot pass top and optionally
        /// snapped to the bevel faces.
        /// </summary>
        static IEnumerable<WeldZone> BuildVolumetricZones(StandardWeldResult results, SubjectPiece theSubjectPiece, ZoneGenerationSettingsByLength settings, WeldZone.ZoneSides side)
        {
            // The volumetric zones lie on the x = 0 centre line, in height bands: root bottom to
            // root top, then up to the surface.
            var rootTop = results.RootResult.TopPoint;
            var hpTop = results.HotPassResult.TopPoint;
            var upperFillTop = results.UpperFillResult.TopPoint;
            var vResults = new List<WeldZone>();
            //Root Layer
            vResults.AddRange(BuildZonesFromRegionFace(results.AllFacesBottomUp, new esgPoint(0, -theSubjectPiece.Thickness), new esgPoint(0, rootTop.Y), settings._volumetricZoneMaxHeight, WeldZone.ZoneTypes.VolumetricRoot, side, "VR"));
            //Hot pass layer
            var fillBottomPoint = new esgPoint(0, 0);
            // With VR overlap, the fill/hot-pass volumetric band starts at the piece bottom
            // instead of at the root top.
            var fillHotPassBottomPoint = settings._vrOverlap ? new esgPoint(0, -theSubjectPiece.Thickness) : new esgPoint(0, rootTop.Y);

            // The bands are given an explicit name, so every zone in them takes that name and the
            // band's type instead of a region's name.
            IEnumerable<WeldZone> fillHpZones;
            if (settings._vrSeperateFillAndHP)
            {
                // With the split, fill volumes run from the hot pass top to the surface, and hot
                // pass volumes run from the band bottom to the hot pass top.
                var vFills = BuildZonesFromRegionFace(results.AllFacesBottomUp, new esgPoint(0, hpTop.Y), new esgPoint(0, fillBottomPoint.Y), settings._volumetricZoneMaxHeight, WeldZone.ZoneTypes.Volumetric, side, "V");
                var vfHps = BuildZonesFromRegionFace(results.AllFacesBottomUp, fillHotPassBottomPoint, new esgPoint(0, hpTop.Y), settings._volumetricZoneMaxHeight, WeldZone.ZoneTypes.Volumetric, side, "VHP");
                fillHpZones = vFills.Concat(vfHps);
            }
            else fillHpZones = BuildZonesFromRegionFace(results.AllFacesBottomUp, fillHotPassBottomPoint, fillBottomPoint, settings._volumetricZoneMaxHeight, WeldZone.ZoneTypes.Volumetric, side, "V");

            // Snapping moves each volumetric target's X to the nearest bevel face crossing at that
            // height, measured from far left.
            if (settings._vrWeldBevelSnap)
            {
                foreach (var z in fillHpZones)
                {
                    // A long horizontal line at the target's height, crossing every face that
                    // reaches that height.
                    var line = new esgLine(-10000, z.TargetY, 10000, z.TargetY);
                    var p = new esgPoint(0, z.TargetY);
                    var points = new List<esgPoint>();
                    // Only faces whose vertical range includes the target height are tried.
                    foreach (var f in results.AllFacesBottomUp.Where(fc => z.TargetY >= fc.Bottom && z.TargetY <= fc.Top))
                        if (f.Intersect(line, out p, true)) points.Add(p);
                    // The crossing nearest x = −10000 is the leftmost one.
                    z.TargetX = points.Any() ? points.MinBy(pn => pn.Distance(line.Start)).First().X : p.X; //Using last point found if no point found (this should not happen)
                }
            }

            vResults.AddRange(fillHpZones);
            return vResults;
        }

        /// <summary>
        /// Adds one Fill zone per upper fill notch face, named "CNF", with its target placed back
        /// along the notch.
        /// </summary>
        static IEnumerable<WeldZone> BuildCapNotchFill(StandardWeldResult results, ZoneGenerationSettingsByLength settings)
        {
            List<WeldZone> foundZones = new List<WeldZone>();
            foreach (var ufn in results.AllFacesBottomUp.Where(f => f.Type == WeldZone.ZoneTypes.UpperFill))
            {
                // The target is placed CapNotchFillOffset back along the notch face from its top
                // end.
                var pointHorz = ufn.End.Project(settings._capNotchFillOffset, ufn.Angle + 180);
                // The zone keeps the whole notch face as its face and only the target moves.
                var z = new WeldZone("CNF", ufn, WeldZone.ZoneTypes.Fill, pointHorz, ufn.Side);
                foundZones.Add(z);
            }
            return foundZones;
        }

        /// <summary>
        /// Returns volumetric zones, then optional cap notch fill zones, then face zones, all for
        /// one side.
        /// </summary>
        static IEnumerable<WeldZone> BuildZonesByLength(StandardWeldResult results, SubjectPiece theSubjectPiece, ZoneGenerationSettingsByLength settings, WeldZone.ZoneSides side)
        {
            var zonesResult = new List<WeldZone>();
            zonesResult.AddRange(BuildVolumetricZones(results, theSubjectPiece, settings, side));
            if (settings._capNotchFillEnabled) 
            {
                zonesResult.AddRange(BuildCapNotchFill(results, settings));
            }
            zonesResult.AddRange(BuildFillZones(results.AllFacesBottomUp));
            return zonesResult;
        }

        /// <summary>
        /// Places a set number of Symmetric zones: volumetric on the centre line, one root, one hot
        /// pass, equal fill bands along the upper fill slope, and a cap zone. It reads thickness
        /// from the current document's piece.
        /// </summary>
        static IEnumerable<WeldZone> BuildZonesByCount(StandardWeld weld, StandardWeldResult results, ZoneGenerationSettingsByCount settings)
        {
            var rootTop = results.RootResult.TopPoint;
            var hpTop = results.HotPassResult.TopPoint;
            var upperFillTop = results.UpperFillResult.TopPoint;
            var zonesResult = new List<WeldZone>();
            //Volumetric zones
            esgPoint pointHorz;
            esgLine lineHorz;
            // The volume zone spacing divides the inner height into numVolZones - 1 gaps, so zones
            // sit at both inner limits. Example: thickness 20 with depths 3 and 3 gives 14 / 4 =
            // 3.5. A count of 1 uses the whole inner height as its spacing.
            var totalVolHeight = Controller.Document.SubjectPiece.Thickness - settings._topVolDepth - settings._bottomVolDepth;
            var eachVolHeight = totalVolHeight / Math.Max(settings._numVolZones - 1, 1); 
            for (int i = 0; i < settings._numVolZones; i++)
            {
                // Example: thickness 20, bottom depth 3 and spacing 3.5 put targets at −17, −13.5,
                // −10, −6.5 and −3.
                var vertOffset = -Controller.Document.SubjectPiece.Thickness + settings._bottomVolDepth + (eachVolHeight * i);
                pointHorz = new esgPoint(0, vertOffset);
                // The zone face is vertical and one spacing long, centred on the target.
                lineHorz = new esgLine(new esgPoint(0, vertOffset - eachVolHeight / 2), new esgPoint(0, vertOffset + eachVolHeight / 2));
                zonesResult.Add(new WeldZone("V", lineHorz, WeldZone.ZoneTypes.Volumetric, pointHorz, WeldZone.ZoneSides.Symmetric));
            }

            //Root
            if (weld._root != null)
            {
                // The target is at the bottom corner of the gap, and the face rises RootZoneDepth
                // from there.
                pointHorz = new esgPoint(-weld._root.GapWidth / 2, -Controller.Document.SubjectPiece.Thickness);
                lineHorz = new esgLine(pointHorz, new esgPoint(-weld._root.GapWidth / 2, -Controller.Document.SubjectPiece.Thickness + settings._rootZoneDepth));
                zonesResult.Add(new WeldZone("R", lineHorz, WeldZone.ZoneTypes.Root, pointHorz, WeldZone.ZoneSides.Symmetric));
            }

            //Hot pass
            var pointHpBottom = hpTop;
            if (weld._hotPass is WeldBevelRegionHotPassJType)
            {
                // The hot pass overlap moves the start of the fill band down along the upper fill
                // slope.
                pointHpBottom = hpTop.Project(settings._hotPassOverlap, -90 + weld._upperFill.Angle);
                var jHP = (WeldBevelRegionHotPassJType)weld._hotPass;
                var angle = settings._hotPassAngle;
                // The target lies on the J arc at HotPassAngle. PointCenter is stored mirrored, so
                // its X is negated back here.
                var px = -jHP.PointCenter.X - jHP.Radius * Math.Cos(Angles.Radians(angle));
                var py = jHP.PointCenter.Y - jHP.Radius * Math.Sin(Angles.Radians(angle));
                pointHorz = new esgPoint(px, py);
                // The face is one calculated hot pass height long, centred on the target and
                // turned to match the angle.
                lineHorz = new esgLine(pointHorz.Project(weld._hotPass.CalculatedHeight / 2, -90 + angle), pointHorz.Project(weld._hotPass.CalculatedHeight / 2, 90 + angle));
                zonesResult.Add(new WeldZone("HP", lineHorz, WeldZone.ZoneTypes.HotPass, pointHorz, WeldZone.ZoneSides.Symmetric));
            }
            else if (weld._hotPass is WeldBevelRegionHotPassVType)
            {
                var vHP = (WeldBevelRegionHotPassVType)weld._hotPass;
                // When the V hot pass angle matches the upper fill angle, there is no notch. The
                // fills then start at the root top and no HP zone is added.
                if (vHP.Angle == weld._upperFill.Angle) { pointHpBottom = rootTop; } //no notch fill
                else
                {
                    pointHpBottom = hpTop.Project(settings._hotPassOverlap, -90 + weld._upperFill.Angle);
                    lineHorz = new esgLine(rootTop, hpTop);
                    pointHorz = lineHorz.Center;
                    zonesResult.Add(new WeldZone("HP", lineHorz, WeldZone.ZoneTypes.HotPass, pointHorz, WeldZone.ZoneSides.Symmetric));
                }
            }

            //Fills
            var pointCapBottom = upperFillTop.Project(settings._capZoneDepth / (Math.Cos(Angles.Radians(weld._upperFill.Angle))), -90 + weld._upperFill.Angle);
            // The span from the hot pass top to the cap bottom is split into equal fill zones,
            // with each target at the middle of its band.
            var fillWidth = (pointHpBottom.Distance(pointCapBottom)) / settings._numFillZones;
            for (int i = 0; i < settings._numFillZones; i++)
            {
                var pointFillCenter = pointHpBottom.Project(fillWidth / 2 + (fillWidth * i), 90 + weld._upperFill.Angle);
                pointHorz = pointFillCenter;
                lineHorz = new esgLine(pointFillCenter.Project(fillWidth / 2, -90 + weld._upperFill.Angle), pointFillCenter.Project(fillWidth / 2, 90 + weld._upperFill.Angle));
                zonesResult.Add(new WeldZone("F", lineHorz, WeldZone.ZoneTypes.Fill, pointHorz, WeldZone.ZoneSides.Symmetric));
            }

            //Upper fill
            pointHorz = upperFillTop;
            lineHorz = new esgLine(pointHorz.Project(settings._capZoneDepth / (Math.Cos(Angles.Radians(weld._upperFill.Angle))), -90 + weld._upperFill.Angle), pointHorz);
            zonesResult.Add(new WeldZone("C", lineHorz, WeldZone.ZoneTypes.UpperFill, upperFillTop, WeldZone.ZoneSides.Symmetric));

            return zonesResult;
        }

        /// <summary>
        /// Wraps a bottom-to-top segment in an unmanual face so it can be cut like any other face
        /// with the given name and type.
        /// </summary>
        static List<WeldZone> BuildZonesFromRegionFace(IEnumerable<WeldFace> faces, esgPoint pointBottom, esgPoint pointTop, double maxLength, WeldZone.ZoneTypes type, WeldZone.ZoneSides side, string name = "")
        {
            var weldFace = new WeldFace(pointBottom, pointTop, name, maxLength, type, side);
            return BuildZonesFromRegionFace(weldFace, faces, name);
        }

        /// <summary>
        /// Turns one face into zones: a manual face into one zone, and any other face into equal
        /// pieces no longer than the max length, each named after the region it lies in.
        /// </summary>
        static List<WeldZone> BuildZonesFromRegionFace(WeldFace face, IEnumerable<WeldFace> regionFaces, string name = "")
        {
            var zones = new List<WeldZone>();
            // A manual face becomes exactly one zone, with its own target.
            if (face.Manual)
            {
                var zoneName = "";
                // An explicit name takes priority over the face's own name.
                if (name != "") zoneName = name;
                else zoneName = face.Name;
                var zone = new WeldZone(zoneName, face, face.Type, face.Target, face.Side);
                zones.Add(zone);
            }
            else
            {
                // Rounding to 4 places keeps a length that equals the max, apart from float noise,
                // from giving an extra zone. Example: 7 / 3.5 gives 2, while 7.1 / 3.5 gives 3
                // zones of about 2.37.
                int numZones = (int)Math.Ceiling(Math.Round(face.Length, 4) / Math.Round(face.MaxZoneLength, 4));
                // A zero-length face rounds to 0 zones and the loop adds nothing.
                double zoneLength = face.Length / numZones;
                esgPoint pointZoneStart = face.Start;
                for (int i = 0; i < numZones; i++)
                {
                    // Each piece continues along the face angle from the end of the previous one,
                    // so the pieces tile the face exactly.
                    var pointZoneEnd = pointZoneStart.Project(zoneLength, face.Angle);
                    var lineZone = new esgLine(pointZoneStart, pointZoneEnd);
                    var zoneName = "";
                    var zoneType = WeldZone.ZoneTypes.Fill;
                    if (name != "")
                    {
                        zoneName = name;
                        zoneType = face.Type;
                    }
                    else
                    {
                        foreach (var reg in regionFaces)
                        {
                            // A zone takes the name and type of the first region face whose Y
                            // range holds the zone's top end, compared to 2 decimals. If none
                            // matches, the name stays empty and the type stays Fill.
                            if (Math.Round(lineZone.End.Y, 2) > Math.Round(reg.Start.Y, 2) && Math.Round(lineZone.End.Y, 2) <= Math.Round(reg.End.Y, 2))
                            {
                                // The first matching region wins, so for faces that overlap in
                                // height the earlier face in bottom-up order names the zone.
                                zoneName = reg.Name;
                                zoneType = reg.Type;
                                break;
                            }
                        }
                    }
                    // The target is the middle of the piece, not a manual point.
                    var zone = new WeldZone(zoneName, lineZone, zoneType, lineZone.Center, face.Side);
                    zones.Add(zone);
                    pointZoneStart = pointZoneEnd;
                }
            }
            return zones;
        }

        /// <summary>
        /// Groups zones by exact name and, in place, adds 1, 2, 3 in list order to each name that
        /// repeats. Example: three "F" and one "C" become F1, F2, F3 and C.
        /// </summary>
        static void IndexZoneNames(List<WeldZone> zones)
        {
            Dictionary<string, List<WeldZone>> namesMatched = new Dictionary<string, List<WeldZone>>();
            foreach (var z in zones)
            {
                if (!namesMatched.ContainsKey(z.Name)) namesMatched[z.Name] = new List<WeldZone>();
                namesMatched[z.Name].Add(z);
            }

            foreach(var pair in namesMatched)
            {
                int count = 1;
                // A name is numbered only when it appears more than once, as in F1, F2. A unique
                // name is left as it is.
                if (pair.Value.Count > 1)
                {
                    foreach (var z in pair.Value)
                    {
                        z.Name = $"{z.Name}{count}";
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Computes a drawing box from the outline points, the HAZ width, the top cap line, the
        /// bottom cap height and the backer bar of the current document's piece.
        /// </summary>
        public void GetWeldBounds(out esgPoint topLeft, out esgPoint bottomRight)
        {
            // The bounds start at the origin, so the box always includes x = 0 and y = 0. It then
            // widens by the HAZ width on each side, and by the cap and backer bar.
            double dctBottomRight = 0;
            double dctBottomLeft = 0;
            double dctTopRight = 0;
            foreach (esgPoint pt in this.Points)
            {
                if (pt.X < dctBottomLeft) dctBottomLeft = pt.X;
                if (pt.X > dctTopRight) dctTopRight = pt.X;
                // This tracks the lowest Y. It starts at 0, so the box always reaches the top
                // surface.
                if (pt.Y < dctBottomRight) dctBottomRight = pt.Y;
            }
            dctBottomLeft -= Controller.Document.SubjectPiece.HAZWidth;
            dctTopRight += Controller.Document.SubjectPiece.HAZWidth;
            if (HasTopCap)
            {
                var capLine = BuildTopCapLine(Controller.Document.SubjectPiece);
                if (capLine.Start.X < dctBottomLeft) dctBottomLeft = capLine.Start.X;
                if (capLine.End.X > dctTopRight) dctTopRight = capLine.End.X;
            }
            // Only the bottom cap height is subtracted, not its bulge shape, so the box stays a
            // simple rectangle.
            if (HasBottomCap) dctBottomRight -= BottomCap.Height;
            if (Controller.Document.SubjectPiece.BackerBarShow)
            {
                // The backer bar only widens the box and never narrows it.
                dctBottomLeft = Math.Min(dctBottomLeft, -Controller.Document.SubjectPiece.BackerBarWidth / 2);
                dctTopRight = Math.Max(dctTopRight, Controller.Document.SubjectPiece.BackerBarWidth / 2);
            }
            // The top edge is the top cap height above the surface, or the surface itself without
            // a cap.
            var topCapZoneHeight = HasTopCap ? TopCap.Height : 0;
            topLeft = new esgPoint(dctBottomLeft, topCapZoneHeight);
            bottomRight = new esgPoint(dctTopRight, dctBottomRight);
        }

        /// <summary>
        /// Draws a translucent band for each region across the bevel, from its stored top Y to its
        /// bottom Y. The regions' points must have been set by a build.
        /// </summary>
        public void AddWeldRegionBackgroundsToLayer(esgLayer Layer)
        {
            esgPoint topLeft, bottomRight;
            GetWeldBounds(out topLeft, out bottomRight);
            var regionL = topLeft.X - 2;
            var regionR = bottomRight.X + 2;

            Action<esgRectangle, WeldBevelRegion> addRectRegionToLayer = (rect, region) =>
            {
                // Alpha 200 keeps the band translucent, and the outline uses the same colour at
                // full opacity.
                rect.FillStyle = new SolidBrush(Color.FromArgb(200, region.GetColor()));
                rect.LineColor = Color.FromArgb(255, region.GetColor());
                Layer.Add(rect);
            };

            if (_standardWeld.AnyAsymmetric)
            {
                // Asymmetric bands split at x = 0. The right half uses the right-side regions' own
                // stored points, and GetWeldRightSide first copies values onto the symmetric
                // regions.
                foreach (var r in _standardWeld.AllRegionsBottomUp) addRectRegionToLayer(new esgRectangle(regionL, r.PointTop.Y, 0, r.PointBottom.Y), r);
                foreach (var r in _standardWeld.GetWeldRightSide().AllRegionsBottomUp) addRectRegionToLayer(new esgRectangle(0, r.PointTop.Y, regionR, r.PointBottom.Y), r);
            }
            else
            {
                var regionR2 = bottomRight.X + 2;
                // Symmetric bands span the whole width, since both sides share the same heights.
                foreach (var r in _standardWeld.AllRegionsBottomUp) addRectRegionToLayer(new esgRectangle(regionL, r.PointTop.Y, regionR, r.PointBottom.Y), r);
            }
        }

        /// <summary>
        /// Draws every zone with the options' dimension colour, using LeftZones and RightZones so
        /// Symmetric zones appear once on each side.
        /// </summary>
        public void AddWeldZonesToLayer(esgLayer Layer, bool alternateStyle = false)
        {
            var color = Controller.Options.DimensionLineColor;
            foreach (var z in LeftZones) AddWeldZoneToLayer(Layer, z, WeldZone.ZoneSides.Left, color);
            foreach (var z in RightZones) AddWeldZoneToLayer(Layer, z, WeldZone.ZoneSides.Right, color);
        }

        private void AddWeldZoneToLayer(esgLayer Layer, WeldZone zone, WeldZone.ZoneSides side, Color color)
        {
            // Right-side faces are reversed before drawing, so both sides run the same way
            // relative to the centre line.
            var line = side == WeldZone.ZoneSides.Right ? zone.Face.Reversed() : zone.Face;
            var gZone = new esgZone(line, zone.Target, zone.Name);
            gZone.LineColor = color;
            Layer.Add(gZone);
        }

        /// <summary>
        /// Returns the first zone whose name matches exactly, or null. It searches only stored
        /// zones, not the side copies.
        /// </summary>
        public WeldZone GetZoneByName(string zoneName)
        {
            foreach (WeldZone z in _zones)
                if (z.Name == zoneName) return z;
            return null;
        }

        //Results tables
        public string RegionsTable => WeldReportHelper.GetRegionsTable(this, Controller.Options.PreferedUnits() == ValueScaleUnit.IN);
        /// <summary>
        /// Always in inches, whatever the preferred units.
        /// </summary>
        public string RegionsTableIN => WeldReportHelper.GetRegionsTable(this, true);
        public string ZonesTable => WeldReportHelper.GetZonesTable(this);

        //Node Writer
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            // The base class writes its own attributes first, and this adds the bevel type,
            // settings, regions, caps and zones.
            var node = base.BuildXMLNode(doc) as XmlElement;
            // Marks the node as this bevel kind, so readers can tell it from other bevels.
            sytarexXML.AddAttribute(node, "Type", "Advanced");

            sytarexXML.AddAttribute(node, "ZoneGenerationMode", _zoneGenerationMode);

            sytarexXML.AddAttribute(node, "UfMax", _settingsByLength._ufZoneMaxLength);
            sytarexXML.AddAttribute(node, "FillMax", _settingsByLength._fillZoneMaxLength);
            sytarexXML.AddAttribute(node, "HotPassMax", _settingsByLength._hotPassZoneMaxLength);
            sytarexXML.AddAttribute(node, "RootMax", _settingsByLength._rootZoneMaxLength);
            sytarexXML.AddAttribute(node, "VolumetricMax", _settingsByLength._volumetricZoneMaxHeight);
            sytarexXML.AddAttribute(node, "UfOverlap", _settingsByLength._ufOverlap);
            sytarexXML.AddAttribute(node, "RootOverlap", _settingsByLength._rootOverlap);
            sytarexXML.AddAttribute(node, "VrOverlap", _settingsByLength._vrOverlap);
            sytarexXML.AddAttribute(node, "VrWeldBevelSnap", _settingsByLength._vrWeldBevelSnap);
            sytarexXML.AddAttribute(node, "VrSeperateFillAndHP", _settingsByLength._vrSeperateFillAndHP);

            sytarexXML.AddAttribute(node, "NumFillZones", _settingsByCount._numFillZones);
            sytarexXML.AddAttribute(node, "NumVolZones", _settingsByCount._numVolZones);
            sytarexXML.AddAttribute(node, "HotPassOverlap", _settingsByCount._hotPassOverlap);
            sytarexXML.AddAttribute(node, "HotPassAngle", _settingsByCount._hotPassAngle);
            sytarexXML.AddAttribute(node, "RootHotPassOverlap", _settingsByCount._rootHotPassOverlap);
            sytarexXML.AddAttribute(node, "RootHotPassAngle", _settingsByCount._rootHotPassAngle);
            sytarexXML.AddAttribute(node, "TopVolDepth", _settingsByCount._topVolDepth);
            // Written under this exact name, which XMLNodeLoad reads back.
            sytarexXML.AddAttribute(node, "BottonVolDepth", _settingsByCount._bottomVolDepth);
            sytarexXML.AddAttribute(node, "CapZoneDepth", _settingsByCount._capZoneDepth);
            sytarexXML.AddAttribute(node, "RootZoneDepth", _settingsByCount._rootZoneDepth);


            sytarexXML.AddAttribute(node, "DissimilarWeld", _dissimilarWeld);

            //Components

            if (_standardWeld._upperFill != null) node.AppendChild(_standardWeld._upperFill.BuildXMLNode(doc));
            // Each present region writes its own child node. The loader finds them by their
            // element names.
            if (_standardWeld._hotPass != null) node.AppendChild(_standardWeld._hotPass.BuildXMLNode(doc));
            if (_standardWeld._root != null) node.AppendChild(_standardWeld._root.BuildXMLNode(doc));
            if (_standardWeld._rootHotPass != null) node.AppendChild(_standardWeld._rootHotPass.BuildXMLNode(doc));
            // The container is written even for an empty list, so loading gives an empty list
            // rather than keeping old fills.
            if (_standardWeld._fills != null)
            {
                XmlElement fills = doc.CreateElement("Fills");
                foreach (var f in _standardWeld._fills)
                {
                    fills.AppendChild(f.BuildXMLNode(doc));
                }
                node.AppendChild(fills);
            }
            if (_standardWeld._rootFills != null)
            {
                XmlElement rootFills = doc.CreateElement("RootFills");
                foreach (var rf in _standardWeld._rootFills)
                {
                    rootFills.AppendChild(rf.BuildXMLNode(doc));
                }
                node.AppendChild(rootFills);
            }

            //K Fill
            if (_kFill != null) node.AppendChild(_kFill.BuildXMLNode(doc));

            //Offset Fill
            if (_offsetFill != null) node.AppendChild(_offsetFill.BuildXMLNode(doc));

            //Caps
            if (_topCap != null) node.AppendChild(_topCap.BuildXMLNode(doc, "TopCap"));
            // A missing cap writes no node, and the loader then sets that cap to null.
            if (_bottomCap != null) node.AppendChild(_bottomCap.BuildXMLNode(doc, "BottomCap"));

            sytarexXML.AddAttribute(node, "ShowZones", _showZones);
            sytarexXML.AddAttribute(node, "AutoGenerate", _autoGenerate);

            // Zones are written in stored order, which is the reversed generation order.
            var zonesNode = doc.CreateElement("Zones");
            node.AppendChild(zonesNode);
            foreach (var z in _zones) zonesNode.AppendChild(z.BuildXMLNode(doc));

            return node;
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            // Reads the base attributes first, then settings, regions, caps and zones, in an order
            // the special shapes depend on.
            base.XMLNodeLoad(Node);
            // The defaults here match the field initialisers, so older files missing these
            // attributes load the same as a new bevel.
            _zoneGenerationMode = Node.GetAttributeInt("ZoneGenerationMode", 1);

            // Each value falls back to its field default when the attribute is missing.
            _settingsByLength._ufZoneMaxLength = Node.GetAttributeDouble("UfMax", 1.2);
            _settingsByLength._fillZoneMaxLength = Node.GetAttributeDouble("FillMax", 3.5);
            _settingsByLength._hotPassZoneMaxLength = Node.GetAttributeDouble("HotPassMax", 3.5);
            _settingsByLength._rootZoneMaxLength = Node.GetAttributeDouble("RootMax", 1.2);
            _settingsByLength._volumetricZoneMaxHeight = Node.GetAttributeDouble("VolumetricMax", 8);
            _settingsByLength._ufOverlap = Node.GetAttributeBool("UfOverlap", false);
            _settingsByLength._rootOverlap = Node.GetAttributeBool("RootOverlap", false);
            _settingsByLength._vrOverlap = Node.GetAttributeBool("VrOverlap", false);
            _settingsByLength._vrWeldBevelSnap = Node.GetAttributeBool("VrWeldBevelSnap", false);
            _settingsByLength._vrSeperateFillAndHP = Node.GetAttributeBool("VrSeperateFillAndHP", false);

            _settingsByCount._numFillZones = Node.GetAttributeInt("NumFillZones", 5);
            _settingsByCount._numVolZones = Node.GetAttributeInt("NumVolZones", 5);
            // These count settings are stored as doubles and read back as doubles.
            _settingsByCount._hotPassOverlap = Node.GetAttributeDouble("HotPassOverlap", 0);
            _settingsByCount._hotPassAngle = Node.GetAttributeDouble("HotPassAngle", 50);
            _settingsByCount._rootHotPassOverlap = Node.GetAttributeDouble("RootHotPassOverlap", 0);
            _settingsByCount._rootHotPassAngle = Node.GetAttributeDouble("RootHotPassAngle", 50);
            _settingsByCount._topVolDepth = Node.GetAttributeDouble("TopVolDepth", 3);
            // The attribute name must match the one the writer uses exactly, spelling included.
            _settingsByCount._bottomVolDepth = Node.GetAttributeDouble("BottonVolDepth", 3);
            _settingsByCount._capZoneDepth = Node.GetAttributeDouble("CapZoneDepth", 2);
            _settingsByCount._rootZoneDepth = Node.GetAttributeDouble("RootZoneDepth", 2);

            _dissimilarWeld = Node.GetAttributeBool("DissimilarWeld", false);

            // Files holding TargetSize use the older attribute names, and these override the newer
            // values read above.
            if (sytarexXML.AttributeExists(Node, "TargetSize"))
            {
                // Only these three limits come from the older names. The other settings keep the
                // values read above.
                _settingsByLength._fillZoneMaxLength = Node.GetAttributeDouble("TargetSize", 3.5);
                _settingsByLength._ufZoneMaxLength = Node.GetAttributeDouble("NotchSize", 1.2);
                _settingsByLength._volumetricZoneMaxHeight = Node.GetAttributeDouble("VolumetricSize", 8);
            }

            // When a region node is absent, the field keeps its current value rather than being
            // cleared.
            var ufNode = sytarexXML.FindNode(Node, "UpperFill");
            if (ufNode != null)
            {
                // A new instance is created before loading, so a region object the caller held is
                // not changed.
                _standardWeld._upperFill = new WeldBevelRegionUpperFill();
                _standardWeld._upperFill.XMLNodeLoad(ufNode);
            }

            var rootNode = sytarexXML.FindNode(Node, "Root");
            if (rootNode != null)
            {
                _standardWeld._root = new WeldBevelRegionRoot();
                _standardWeld._root.XMLNodeLoad(rootNode);
            }

            //Load Hot Pass
            var hotPassNode = sytarexXML.FindNode(Node, "HotPass");
            if (hotPassNode != null)
            {
                // A missing Type attribute is read as J.
                string hpType = sytarexXML.GetAttribute(hotPassNode, "Type", "J");
                // An unknown hot pass type leaves the field null, or holding its earlier value,
                // before XMLNodeLoad is called.
                if (hpType == "J") _standardWeld._hotPass = new WeldBevelRegionHotPassJType();
                else if (hpType == "V" || hpType == "CRC") _standardWeld._hotPass = new WeldBevelRegionHotPassVType();
                _standardWeld._hotPass.XMLNodeLoad(hotPassNode);
            }

            //Load Root Hot Pass
            var rootHotPassNode = sytarexXML.FindNode(Node, "RootHotPass");
            if (rootHotPassNode != null)
            {
                string rhpType = sytarexXML.GetAttribute(rootHotPassNode, "Type", "J");
                if (rhpType == "J") _standardWeld._rootHotPass = new WeldBevelRegionRootHotPassJType();
                else if (rhpType == "V" || rhpType == "CRC") _standardWeld._rootHotPass = new WeldBevelRegionRootHotPassVType();
                _standardWeld._rootHotPass.XMLNodeLoad(rootHotPassNode);
            }

            //Load fills
            var fillsNode = sytarexXML.FindNode(Node, "Fills");
            if (fillsNode != null)
            {
                // The list is replaced before filling, so loading twice does not double the fills.
                _standardWeld._fills = new List<WeldBevelRegionFill>();
                foreach (XmlElement fNode in fillsNode.ChildNodes)
                {
                    var f = new WeldBevelRegionFill();
                    f.XMLNodeLoad(fNode);
                    _standardWeld._fills.Add(f);
                }
            }

            //Load rooot fills
            var rootFillsNode = sytarexXML.FindNode(Node, "RootFills");
            if (rootFillsNode != null)
            {
                _standardWeld._rootFills = new List<WeldBevelRegionRootFill>();
                foreach (XmlElement rfNode in rootFillsNode.ChildNodes)
                {
                    var rf = new WeldBevelRegionRootFill();
                    rf.XMLNodeLoad(rfNode);
                    _standardWeld._rootFills.Add(rf);
                }
            }

            // Load K Fill
            var kFillNode = sytarexXML.FindNode(Node, "KFill", false);
            // Read after the standard regions so that ClearRegions can drop them.
            if (kFillNode != null)
            {
                // A K-fill or offset fill replaces every region loaded before it, including the
                // other special shape if it loaded first.
                ClearRegions();
                // Created after ClearRegions, so it survives the clear that it causes.
                _kFill = new WeldBevelRegionKFill();
                _kFill.XMLNodeLoad(kFillNode);
            }

            // Load Offset Fill
            var offsetFillNode = sytarexXML.FindNode(Node, "OffsetFill", false);
            if (offsetFillNode != null)
            {
                ClearRegions();
                _offsetFill = new WeldBevelRegionOffsetFill();
                _offsetFill.XMLNodeLoad(offsetFillNode);
            }

            //Load Caps
            var topCapNode = sytarexXML.FindNode(Node, "TopCap", false);
            // Unlike the regions, a missing cap node clears the cap.
            if (topCapNode != null)
            {
                _topCap = new WeldBevelRegionCap(WeldBevelRegionCap.CapTypes.Top);
                _topCap.XMLNodeLoad(topCapNode);
            }
            else _topCap = null;

            var bottomCapNode = sytarexXML.FindNode(Node, "BottomCap", false);
            if (bottomCapNode != null)
            {
                _bottomCap = new WeldBevelRegionCap(WeldBevelRegionCap.CapTypes.Bottom);
                _bottomCap.XMLNodeLoad(bottomCapNode);
            }
            else _bottomCap = null;

            var generateZones = Node.GetAttributeBool("ShowZones", false);
            // Zones are shown only when the zonal module is available, whatever the file says,
            // matching the ShowZones setter.
            _showZones = generateZones && Controller.MODULE_Zonal;
            // A missing attribute means auto-generation stays on.
            _autoGenerate = Node.GetAttributeBool("AutoGenerate", true);

            //Load Zones
            _zones = new List<WeldZone>();
            // A failure while parsing zones is reported but not rethrown. Zones parsed before the
            // failure stay in the list.
            try
            {
                // The list was emptied just above, so the loaded zones replace any earlier ones.
                var zonesNode = sytarexXML.FindNode(Node, "Zones");
                if (zonesNode != null)
                {
                    foreach (XmlElement zNode in zonesNode.ChildNodes)
                    {
                        // Each zone reads its own node and is added only after it loads without
                        // error.
                        var z = new WeldZone();
                        z.XMLNodeLoad(zNode);
                        _zones.Add(z);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message names the zone step, so other load steps are not blamed for the
                // failure.
                Controller.HandleException("Failure parsing weld zones.", ex, false);
            }
        }

        /// <summary>
        /// Serialises this bevel through BuildXMLNode into one XML string.
        /// </summary>
        public string XMLString()
        {
            return Helpers.GetXMLString(BuildXMLNode);
        }

        /// <summary>
        /// Lets callers pass a value straight from an enumeration.
        /// </summary>
        private void AddWeldPointCCW(esgPoint thePoint, bool right)
        {
            AddWeldPointCCW(ref thePoint, right);
        }

        private void AddWeldPointCCW(ref esgPoint thePoint, bool right)
        {
            // Outline points are clamped to y ≤ 0. A left point at x = 0 is nudged just left, so
            // left and right points at the centre stay distinct.
            if (thePoint.Y > 0) thePoint.Y = 0;
            if (thePoint.X == 0 && !right) thePoint.X = -0.00001;
            // Each point goes into both the base outline and the side list, so their orders match
            // and the corner indices point at the same points.
            AddPoint(thePoint);
            if (right) _rightPointsCCW.Add(thePoint);
            else _leftPointsCCW.Add(thePoint);
        }
    }
}
