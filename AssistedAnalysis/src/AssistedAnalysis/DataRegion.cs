using MathUtils;
using MathUtils.Geometry.Primitives;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace AssistedAnalysis
{
    /// <summary>
    /// Region of interest made of a 3D box plus XY polygons, minus XY blocker polygons. Any of the
    /// three members may be null, and each test treats a null member as imposing no restriction.
    /// </summary>
    public class DataRegion
    {
        public MathUtils.BoundingBox3D Box { get; protected set; }
        public ImmutableHashSet<Polygon2D> XYPolygons { get; protected set; }
        public ImmutableHashSet<Polygon2D> XYBlockers { get; protected set; }

        public DataRegion() { }

        public DataRegion(MathUtils.BoundingBox3D Box, ImmutableHashSet<Polygon2D> XYPolygons, ImmutableHashSet<Polygon2D> XYBlockers)
        {
            this.Box = Box;
            this.XYPolygons = XYPolygons;
            this.XYBlockers = XYBlockers;
        }

        /// <summary>
        /// Null arguments keep the current value, so With cannot be used to clear a member back to
        /// null.
        /// </summary>
        public DataRegion With(MathUtils.BoundingBox3D Box = null, ImmutableHashSet<Polygon2D> XYPolygons = null, ImmutableHashSet<Polygon2D> XYBlockers = null)
        {
            return new DataRegion(Box ?? this.Box, XYPolygons ?? this.XYPolygons, XYBlockers ?? this.XYBlockers);
        }

        /// <summary>
        /// Compares with != on the members, so two regions with equal contents but separate
        /// instances can still be reported as different.
        /// </summary>
        public bool BoxAndPolygonsEqual(DataRegion b)
        {
            if (b == null) return false;
            if (Box != b.Box) return false;
            if (XYPolygons != b.XYPolygons) return false;
            if (XYBlockers != b.XYBlockers) return false;
            return true;
        }

        /// <summary>
        /// Shared instance built with empty polygon sets. Its Box is BoundingBox3D.Empty rather
        /// than null, so the box check still applies.
        /// </summary>
        public static readonly DataRegion Empty = new DataRegion(MathUtils.BoundingBox3D.Empty, ImmutableHashSet.Create<Polygon2D>(), ImmutableHashSet.Create<Polygon2D>());

        public Func<double, double, bool> GetRegionsContainsPointXY()
        {
            //make a deep copy, so it doesnt cause problems with CachedIDataSources where we start in one thread, and then lose the reference by serialization process 
            List<Polygon2D> blockerPgs = XYBlockers?.Select(pg => new Polygon2D(pg.Points.ToImmutableArray()))?.ToList() ?? new List<Polygon2D>();

            // With no polygons, XY membership falls back to the box rectangle. A null box accepts
            // every point.
            if (XYPolygons == null || XYPolygons.Count == 0)
            {
                if (Box == null) return (x, y) => true;

                // The tuple (0, 1) selects the X and Y axes of the box.
                var boxRect = Box.GetRect((0, 1));
                if (blockerPgs.Count == 0) return (x, y) => boxRect.ContainsPoint(x, y);
                return (x, y) => boxRect.ContainsPoint(x, y) && !blockerPgs.Any(pg => pg.ContainsPoint(new VPoint2D(x, y)));
            }
            else
            {
                //make a deep copy, so it doesnt cause problems with CachedIDataSources where we start in one thread, and then lose the reference by serialization process  
                List<Polygon2D> pgs = XYPolygons.Select(pg => new Polygon2D(pg.Points.ToImmutableArray())).ToList();

                if (Box == null)
                {
                    return (x, y) => pgs.Any(pg => pg.ContainsPoint(new VPoint2D(x, y))) && !blockerPgs.Any(pg => pg.ContainsPoint(new VPoint2D(x, y)));
                }
                else
                {
                    // Once polygons exist, only the polygons and blockers decide XY membership,
                    // and the box XY extent is not tested here.
                    if (blockerPgs.Count == 0) return (x, y) => pgs.Any(pg => pg.ContainsPoint(new VPoint2D(x, y)));
                    return (x, y) => pgs.Any(pg => pg.ContainsPoint(new VPoint2D(x, y))) && !blockerPgs.Any(pg => pg.ContainsPoint(new VPoint2D(x, y)));
                }
            }
        }

        /// <summary>
        /// Inclusive at both ends, so a z lying exactly on the box faces counts as inside.
        /// </summary>
        public Func<double, bool> GetRegionsContainsPointZ()
        {
            if (Box == null) return (z) => true;

            var zmin = Box.MinCorner.Z;
            var zmax = Box.MaxCorner.Z;
            return (z) => z >= zmin && z <= zmax;
        }

        public Func<double, double, double, bool> GetRegionsContainsPoint()
        {
            Func<double, double, bool> xy = GetRegionsContainsPointXY();

            // With no box there is no Z limit, so only the XY test applies.
            if (Box == null) return (x, y, z) => xy(x, y);

            Func<double, bool> checkZ = GetRegionsContainsPointZ();
            return (x, y, z) => checkZ(z) && xy(x, y);
        }

        /// <summary>
        /// Conservative overlap test. A box counts as overlapping if either XY bounding box
        /// contains the other, or if any box edge crosses any polygon segment, using a 1e-05
        /// tolerance.
        /// </summary>
        public Func<MathUtils.BoundingBox3D, bool> GetRegionsIntersectBox()
        {
            if (Box == null)
            {
                if (XYPolygons == null || XYPolygons.Count == 0) return b => true;

                // Precomputed once so that each call of the returned test reuses the polygon
                // bounds and segments.
                var bbox2d = new BoundingBox2D(XYPolygons.SelectMany(x => x.Points));

                var lines = XYPolygons.SelectMany(x => x.Segments).ToList();

                return (b) =>
                {
                    var c = b.GetBoundingBoxXY();
                    if (bbox2d.CompletelyContains(c) || c.CompletelyContains(bbox2d)) return true;
                    var rLines = c.GetRectangleLines();
                    if (lines.Any(l => rLines.Any(rl =>
                    {
                        VPoint2D intersection = default;
                        return MathUtils.Geometry.Intersect2D.LineSegment_LineSegment(rl, l, out intersection, 1e-05);
                    })))
                    {
                        return true;
                    }
                    return false;
                };
            }

            var Box2D = Box.GetBoundingBoxXY();

            if (XYPolygons == null || XYPolygons.Count == 0)
            {
                return (b) =>
                {
                    // The closure reads Box on every call rather than a captured copy, so a later
                    // change to Box through the protected setter is seen by the test.
                    if (!Range.RangesIntersect(b.RangeZ, Box.RangeZ)) return false;
                    if (!b.GetBoundingBoxXY().Intersects(Box2D)) return false;
                    return true;
                };
            }

            var bbox2d2 = new BoundingBox2D(XYPolygons.SelectMany(x => x.Points));

            var lines2 = XYPolygons.SelectMany(x => x.Segments).ToList();

            return (b) =>
            {
                //first check Z
                if (!Range.RangesIntersect(b.RangeZ, Box.RangeZ)) return false;

                //then check boxes
                var c = b.GetBoundingBoxXY();
                // The cheap Z and box-rectangle rejections run before the segment-crossing loop,
                // which costs polygon segments times four rectangle edges.
                if (!c.Intersects(Box2D)) return false;
                if (bbox2d2.CompletelyContains(c) || c.CompletelyContains(bbox2d2)) return true;

                //if not then check polygons
                var rLines = c.GetRectangleLines();
                if (lines2.Any(l => rLines.Any(rl =>
                {
                    VPoint2D intersection = default;
                    return MathUtils.Geometry.Intersect2D.LineSegment_LineSegment(l, rl, out intersection, 1e-05);
                })))
                {
                    return true;
                }
                return false;
            };
        }

        /// <summary>
        /// Gets the bounding box of this DataRegion, factoring in the possibility that the XYPolygons 
        /// might extend beyond an infinite Box. In that case, it constructs a BoundingBox3D that conforms 
        /// to the Z heights of Box, but to the XY limits of the XYPolygon bounding box. If the XYPolygon is 
        /// null, then this function returns Box
        /// </summary>
        /// <returns></returns>
        public MathUtils.BoundingBox3D GetBoundingBox3D()
        {
            // Returns Box unchanged, which may be null, when there are no polygons.
            if (XYPolygons == null || XYPolygons.Count == 0)
            {
                return Box;
            }
            else
            {
                // XY comes from the polygon vertices while Z comes from Box; a null Box puts no
                // limit on Z.
                BoundingBox2D bbox2d = new BoundingBox2D(XYPolygons.SelectMany(x => x.Points));
                return new MathUtils.BoundingBox3D(bbox2d.X1, bbox2d.Y1, Box?.MinCorner.Z ?? double.NegativeInfinity, bbox2d.X2, bbox2d.Y2, Box?.MaxCorner.Z ?? double.PositiveInfinity);
            }
        }
    }
}
