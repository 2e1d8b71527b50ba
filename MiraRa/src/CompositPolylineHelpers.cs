/*
 * Joins open line-like graphics (lines, polylines, composite polylines) end to end into one
 * composite polyline or polygon, and builds paths by chopping crossing polylines or by appending
 * directed segments. BuildFromConnectedGraphics wraps each usable graphic as a LineLike and
 * records at most one neighbour per endpoint as a LineLikeConnection. It then walks from an open
 * end, or from anywhere on a closed loop, collecting points. BuildSingleFromAllConnectedGraphics
 * accepts that walk only when it used every usable graphic, and ChopAndJoinLines relies on it to
 * test subsets of split pieces.
 */
using SYTAREX.Services.Extensions;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiraRa
{
    public class CompositPolylineHelpers
    {
        /// <summary>
        /// Endpoint view of a graphic: A is its first point, B its last, and grf is the wrapped
        /// graphic whose points are copied.
        /// </summary>
        class LineLike
        {
            public esgPoint A, B;
            public esgGraphic grf;

            public static LineLike Make(esgGraphic g)
            {
                // Graphics with area are excluded, and so is any type not listed below; callers
                // drop the null results.
                if (g.HasArea()) return null;
                if (g is esgLine)
                    return new LineLike() { A = (g as esgLine).Start, B = (g as esgLine).End, grf = g };
                else if (g is esgPolyline)
                    return new LineLike() { A = (g as esgPolyline).Start, B = (g as esgPolyline).LastPoint, grf = g };
                else if (g is esgCompositPolyline)
                    return new LineLike() { A = (g as esgCompositPolyline).Start, B = (g as esgCompositPolyline).LastPoint, grf = g };
                else
                    return null;
            }

            /// <summary>
            /// Appends the points in B-to-A order. Unless includeStart is set, the first point is
            /// skipped because it is the shared joint already at the end of pl.
            /// </summary>
            public void AddToPolylineBA(esgCompositPolyline pl, bool includeStart = false)
            {
                var al = PointsAB();
                pl.AddPoints(Enumerable.Reverse(al).Skip(includeStart ? 0 : 1), false);
            }
            public void AddToPolylineAB(esgCompositPolyline pl, bool includeStart = false)
            {
                var al = PointsAB();
                pl.AddPoints(al.Skip(includeStart ? 0 : 1), false);
            }

            /// <summary>
            /// An arc yields start, CenterArc and end (three points); any other unlisted graphic
            /// type throws NotSupportedException.
            /// </summary>
            private esgPoint[] PointsAB()
            {
                if (grf is esgArc3pt)
                {
                    var arc = grf as esgArc3pt;
                    return new esgPoint[] { A, arc.CenterArc, B };
                }
                else if (grf is esgPolyline)
                    return ((grf as esgPolyline).Points).ToArray();
                else if (grf is esgCompositPolyline)
                    return ((grf as esgCompositPolyline).Points).ToArray();
                else if (grf is esgLine)
                    return new esgPoint[] { A, B };
                else
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// One endpoint of LineLike (A when PointingToA, else B) touching one endpoint of
        /// DstLineLike (A when DstPointingToA); a null DstLineLike marks an open end.
        /// </summary>
        class LineLikeConnection
        {
            public LineLike LineLike;
            public bool PointingToA;
            public LineLike DstLineLike;
            public bool DstPointingToA;

            public LineLikeConnection(LineLike lineLike1, bool pointingToA1, LineLike dstLineLike, bool dstPointingToA)
            {
                LineLike = lineLike1;
                PointingToA = pointingToA1;
                DstLineLike = dstLineLike;
                DstPointingToA = dstPointingToA;
            }
        }




        /// <summary>
        /// Returns null when the graphics branch, fall into several chains, or leave any usable
        /// graphic unused; graphics is enumerated more than once.
        /// </summary>
        public static esgCompositPolyline BuildSingleFromAllConnectedGraphics(IEnumerable<esgGraphic> graphics, double TOL = 1e-5)
        {
            var pls = BuildFromConnectedGraphics(graphics, TOL).ToList();
            // BuildFromConnectedGraphics yields at most one tuple, so Count != 1 means no usable
            // input or a branch; the count test catches graphics the walk never reached.
            if (pls.Count != 1 || pls[0].Item2.Count != graphics.Count(g => LineLike.Make(g) != null)) return null;
            else return pls[0].Item1;
        }
        /// <summary>
        /// Yields nothing when there is no usable graphic or some endpoint touches two or more
        /// other endpoints within TOL; otherwise yields one chain and the graphics it used, in walk
        /// order.
        /// </summary>
        public static IEnumerable<Tuple<esgCompositPolyline, List<esgGraphic>>> BuildFromConnectedGraphics(IEnumerable<esgGraphic> graphics, double TOL = 1e-5)
        {
            var list = graphics.Select(g => LineLike.Make(g)).Where(g => g != null).ToList();
            if (list.Count == 0) yield break;
            Dictionary<LineLike, LineLikeConnection> starts = new Dictionary<LineLike, LineLikeConnection>();
            Dictionary<LineLike, LineLikeConnection> ends = new Dictionary<LineLike, LineLikeConnection>();


            foreach (var l in list)
            {
                List<LineLikeConnection> sconnections = new List<LineLikeConnection>();
                List<LineLikeConnection> econnections = new List<LineLikeConnection>();

                foreach (var l2 in list)
                {
                    // Reference comparison, so a graphic never connects to itself even when its
                    // own ends coincide.
                    if (l == l2) continue;
                    if (l.A.Distance(l2.A) < TOL)
                        sconnections.Add(new LineLikeConnection(l, true, l2, true));
                    if (l.A.Distance(l2.B) < TOL)
                        sconnections.Add(new LineLikeConnection(l, true, l2, false));
                    if (l.B.Distance(l2.A) < TOL)
                        econnections.Add(new LineLikeConnection(l, false, l2, true));
                    if (l.B.Distance(l2.B) < TOL)
                        econnections.Add(new LineLikeConnection(l, false, l2, false));
                }
                // A junction of three or more ends cannot be followed as one path, so the whole
                // build is abandoned.
                if (sconnections.Count() > 1 || econnections.Count() > 1) yield break;

                if (sconnections.Count > 0) starts[l] = sconnections[0];
                else starts[l] = new LineLikeConnection(l, true, null, true);

                if (econnections.Count > 0) ends[l] = econnections[0];
                else ends[l] = new LineLikeConnection(l, false, null, true);
            }

            // Any open end means the chain is not closed; the walk then begins at the opposite end
            // of that same graphic.
            var start = starts.Concat(ends).Select(c => c.Value).Where(c => c.DstLineLike == null).FirstOrDefault();

            int N = list.Count;
            esgCompositPolyline pl;
            LineLikeConnection cur;
            // No open end means every endpoint is matched, so the result is a closed polygon
            // started from the first recorded connection.
            if (start == null)
            {
                pl = new esgCompositPolygon();
                cur = starts.Concat(ends).Select(c => c.Value).First();
            }
            else
            {
                pl = new esgCompositPolyline();
                cur = starts.Concat(ends).Select(c => c.Value).Where(c => c.LineLike == start.LineLike && c.PointingToA != start.PointingToA).First();
            }
            List<esgGraphic> alutilised = new List<esgGraphic>();

            // cur is the end the walk leaves a graphic from, so PointingToA means its points go in
            // B to A. The cap of N stops a closed loop once every piece is visited. Example: L1
            // (0,0)-(1,0) and L2 (2,0)-(1,0) meet B to B; from L1's open A, ends[L1] adds
            // (0,0),(1,0), then starts[L2] adds (2,0) and hits the null destination.
            for (int i = 0; i < N; i++)
            {
                alutilised.Add(cur.LineLike.grf);

                if (cur.PointingToA) cur.LineLike.AddToPolylineBA(pl, i == 0);
                else cur.LineLike.AddToPolylineAB(pl, i == 0);

                if (cur.DstLineLike == null) break;

                // Arriving at the destination's A means leaving from its B, hence ends[], and the
                // reverse for B.
                if (cur.DstPointingToA)
                    cur = ends[cur.DstLineLike];
                else
                    cur = starts[cur.DstLineLike];
            }
            yield return Tuple.Create(pl, alutilised);
        }

        /// <summary>
        /// Forces the result to run from startPoint to endPoint, reversing its points in place when
        /// it came out the other way; returns null if its ends match neither orientation.
        /// </summary>
        public static esgCompositPolyline ChopAndJoinLines(IEnumerable<esgCompositPolyline> lines, esgPoint startPoint, esgPoint endPoint, int numParts = -1)
        {
            var res = ChopAndJoinLines(lines, new[] { startPoint, endPoint }, numParts);
            if (res == null) return null;
            if (res.FirstPoint == endPoint && res.LastPoint == startPoint)
                res.Points.Reverse();
            if (res.FirstPoint == startPoint && res.LastPoint == endPoint)
                return res;
            return null;
        }

        /// <summary>
        /// Splits every line at its crossings with the others, then returns the longest single
        /// connected chain built from all pieces touched by a required point plus a subset of the
        /// remaining pieces.
        /// </summary>
        public static esgCompositPolyline ChopAndJoinLines(IEnumerable<esgCompositPolyline> lines, IEnumerable<esgPoint> requiredPoints, int numParts = -1)
        {
            Dictionary<esgCompositPolyline, List<esgCompositPolyline>> dict = lines.ToDictionary(l => l, l => new List<esgCompositPolyline>() { l });

            // Each pair is also applied swapped, so both lines of a pair get split by the other;
            // later splits act on the pieces already produced.
            foreach (var pair in dict.Keys.Pairs(true).ToList().Concat(dict.Keys.Pairs(true).ToList().Select(p => new Tuple<esgCompositPolyline, esgCompositPolyline>(p.Item2, p.Item1))))
                dict[pair.Item2] = dict[pair.Item2].SelectMany(oldLine => oldLine.SplitPolyline(pair.Item1)).ToList();

            var parts = Enumerable.ToHashSet(dict.SelectMany(x => x.Value));
            var requiredParts = Enumerable.ToHashSet(parts.Where(ln => requiredPoints != null && requiredPoints.Any(p => ln.OnSegment(ref p))));
            var optionalParts = Enumerable.ToHashSet(parts.Except(requiredParts));
            // With numParts set, only chains of exactly numParts pieces are tried; fewer parts
            // than the required ones gives null.
            if (numParts != -1)
            {
                if (numParts < requiredParts.Count) return null;
                return optionalParts.CombinationsWithoutRepetition(numParts-requiredParts.Count)
                    .Select(opt => BuildSingleFromAllConnectedGraphics(opt.Concat(requiredParts)))
                    .Where(pl => pl != null).MaxByOrDefault(pl => pl.Length);
            }
            // Otherwise every subset of optional pieces is tried, 2^k candidates for k optional
            // pieces (3 give 8); MaxByOrDefault returns null when none connects.
            return Enumerable.Range(0, optionalParts.Count + 1)
                .SelectMany(c => optionalParts.CombinationsWithoutRepetition(c))
                .Select(opt => BuildSingleFromAllConnectedGraphics(opt.Concat(requiredParts)))
                .Where(pl => pl != null).MaxByOrDefault(pl => pl.Length);
        }



        public static esgCompositPolyline BuildFromDirectedConsecutiveSegmentsWithChopping(IEnumerable<esgPolyline> segments, bool allowChoppingPreviousSegments = false, double samePointTolerance = 1e-5)
        {
            return BuildFromDirectedConsecutiveSegmentsWithChopping(segments.Select(x => x.GetCompositePolyline()), allowChoppingPreviousSegments, samePointTolerance);
        }
        /// <summary>
        /// Appends segments in order. A segment starting at the current end is joined directly;
        /// otherwise the path is cut at its first allowed crossing with the segment, and the
        /// segment's part after that crossing is appended. With no crossing, the segment's points
        /// are appended across the gap.
        /// </summary>
        public static esgCompositPolyline BuildFromDirectedConsecutiveSegmentsWithChopping(IEnumerable<esgCompositPolyline> segments, bool allowChoppingPreviousSegments = false, double samePointTolerance = 1e-5)
        {
            esgCompositPolyline pl = new esgCompositPolyline();
            var en = segments.GetEnumerator();
            
            if (!en.MoveNext()) return pl;

            pl.Points.AddRange(en.Current.Points);

            // distances[k] holds pl.Length when segment k arrived, so the second-last entry is
            // where the previous segment started.
            List<double> distances = new List<double>();
            distances.Add(0);

            while (en.MoveNext())
            {
                distances.Add(pl.Length);
                var seg = en.Current;
                if (seg.FirstPoint.Distance(pl.LastPoint) < samePointTolerance)
                {
                    // Skip(1) drops the segment's first point, which coincides with pl's end.
                    pl.Points.AddRange(seg.Points.Skip(1));
                    continue;
                }

                var intp = pl.IntersectAllCompositPolyline(seg).Select(p => new { p, segdst = seg.DistanceAlongPath(p), pldst = pl.DistanceAlongPath(p) }).ToList();

                if (intp.Any())
                {
                    // By default a cut may fall only on the previous or current segment;
                    // allowChoppingPreviousSegments allows any position. First() throws when every
                    // crossing lies before minDistance.
                    var minDistance = distances[distances.Count - 2];
                    if (allowChoppingPreviousSegments) minDistance = 0;
                    var cut = intp.Where(x => x.pldst >= minDistance).MinBy(x => x.pldst).First();
                    pl.BreakAtDistance(cut.pldst, out esgCompositPolyline tmp, out esgCompositPolyline _);
                    pl = tmp;
                    seg.BreakAtDistance(cut.segdst, out esgCompositPolyline _, out esgCompositPolyline segTail);
                    // segTail starts at the crossing, which is already pl's last point, so its
                    // first point is skipped.
                    if (segTail != null) pl.Points.AddRange(segTail.Points.Skip(1));
                }
                else
                {
                    pl.Points.AddRange(seg.Points);
                }
            }
            return pl;
        }
    }
}
