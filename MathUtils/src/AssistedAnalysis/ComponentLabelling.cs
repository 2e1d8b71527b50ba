/*
 * Splits gridded values into labelled regions by growing outward from bright seed points. Label
 * and LabelComponent share one breadth-first growth over a flat label array in row-major order.
 * Neighbours come from a function such as the one ConnectivityBuilder makes from Connectivity6 or
 * Connectivity18 offsets, and DbDropLabel wires Label to a 3-D jagged array. LabelX works in two
 * stages: Label3DBySlice_Conn18 groups voxels at or above a global minimum into coarse components
 * slice by slice, then each component is split into regions grown from its highest seeds down to a
 * drop value. The public labelling methods hand back LabelledComponent sequences that do their
 * work only when enumerated.
 */
using SYTAREX.Services.Extensions;
using MathUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using static SYTAREX.Services.Extensions.EnumerableExtensions;

namespace AssistedAnalysis
{
    public class ComponentLabelling
    {
        /// <summary>
        /// Settings for LabelX: GlobalMinValue bounds the coarse slice components, SeedThreshold is
        /// the lowest value a seed may have, and DbDrop, in decibels, sets how far growth may fall
        /// below its seed.
        /// </summary>
        public class LabelThresholds
        {
            public double GlobalMinValue;
            public double SeedThreshold;
            public double DbDrop;
            /// <summary>
            /// Converts the decibel drop to an amplitude ratio and scales the seed by it; DbDrop
            /// -20 gives a ratio of 0.1, so a seed of 50 yields 5.
            /// </summary>
            public double DropValue(double seedValue) => Math.Pow(10, DbDrop / 20) * seedValue;
        }

        /// <summary>
        /// Adds two equal-length integer vectors element by element into a new array, used to step
        /// a pixel by a connectivity offset; a length mismatch throws.
        /// </summary>
        private static int[] AddVecs(int[] a, int[] b)
        {
            if (a.Length != b.Length) throw new ArgumentException();
            var c = new int[a.Length];
            for (int i = 0; i < a.Length; ++i)
            {
                c[i] = a[i] + b[i];
            }
            return c;
        }

        /// <summary>
        /// Returns a neighbour function: each offset is added to the given pixel, and any result
        /// outside [0, dimensions[i]) on some axis is dropped, so border pixels get fewer
        /// neighbours. For dimensions {4,4,4} and pixel {0,2,3}, offset {-1,0,0} gives {-1,2,3},
        /// which is removed.
        /// </summary>
        public static Func<int[], IEnumerable<int[]>> ConnectivityBuilder(int[] dimensions, int[][] connectivity)
        {
            Func<int[], bool> validIndex = (X) => Enumerable.Range(0, dimensions.Length).All(i => X[i] >= 0 && X[i] < dimensions[i]);

            return (X) => connectivity.Select(c => AddVecs(X, c)).Where(p => validIndex(p));
        }


        /// <summary>
        /// Keeps offsets whose absolute components sum to 1 or 2, face and edge steps such as
        /// {1,0,0} and {1,-1,0}, and drops the zero offset and corner steps like {1,1,-1} whose sum
        /// is 3.
        /// </summary>
        public static int[][] Connectivity18() => new[] { new[] { 1, 0, -1 }, new[] { 1, 0, -1 }, new[] { 1, 0, -1 } }.CartesianProduct_Arrays().Where(t => 0 < t.Sum(v => Math.Abs(v)) && t.Sum(v => Math.Abs(v)) < 3).ToArray();
        /// <summary>
        /// Keeps only offsets with a single non-zero component, the face steps such as {0,0,-1}.
        /// </summary>
        public static int[][] Connectivity6() => new[] { new[] { 1, 0, -1 }, new[] { 1, 0, -1 }, new[] { 1, 0, -1 } }.CartesianProduct_Arrays().Where(t => t.Sum(v => Math.Abs(v)) == 1).ToArray();

        /// <summary>
        /// Decides whether a pixel reached during growth joins the current region; it receives the
        /// seed pixel, the seed's value and the pixels accepted so far.
        /// </summary>
        public delegate bool PixelMatchesDelegate(int[] pixel, int[] startPixel, float startPixelValue, IEnumerable<int[]> foundPixels);

        /// <summary>
        /// Seeds are pixels that pass validSeed and have no neighbour of strictly greater value,
        /// grown in descending value order so brighter regions claim shared pixels first. Each
        /// region is a breadth-first flood: an unlabelled pixel that matches accepts gets the
        /// region's label and queues its neighbours. Rejected pixels keep label 0, so a later seed
        /// may still claim them, and seeds already absorbed by an earlier region are skipped.
        /// </summary>
        public static IEnumerable<LabelledComponent> Label(int[] dimensions, Func<int[], float> getValue, Func<int[], IEnumerable<int[]>> neighbours, Func<int[], bool> validSeed, PixelMatchesDelegate matches)
        {
            bool isLocalMax(int[] p)
            {
                var val = getValue(p);
                foreach (var n in neighbours(p))
                {
                    if (getValue(n) > val) return false;
                }
                return true;
            }

            var localMaxes = dimensions.Select(d => Enumerable.Range(0, d)).CartesianProduct_Arrays()
                                       .Where(p => validSeed(p) && isLocalMax(p))
                                       .OrderByDescending(p => getValue(p))
                                       .ToList();

            var label = new int[dimensions.Aggregate(1, (acc, curr) => acc * curr)];
            // Row-major flat index: for dimensions {4,5,6} and X {1,2,3} the fold gives
            // (1*5+2)*6+3 = 45; with one dimension it is just X[0].
            Func<int[], int> calcIndex = (X) => Enumerable.Range(1, dimensions.Length - 1).Aggregate(X[0], (acc, curr) => acc * dimensions[curr] + X[curr]);

            var currLabel = 0;

            foreach (var vec in localMaxes)
            {
                if (label[calcIndex(vec)] > 0) continue;
                ++currLabel;
                var thisComp = new List<int[]>();
                var values = new List<float>();
                var queue = new Queue<int[]>(new[] { vec });
                while (queue.Any())
                {
                    var curr = queue.Dequeue();

                    var currInd = calcIndex(curr);
                    // A pixel may be queued several times through different neighbours; this check
                    // turns every copy after the first into a no-op, and pixels owned by earlier
                    // regions are never taken over.
                    if (label[currInd] == 0)
                    {
                        // The seed is the first pixel dequeued and is accepted unconditionally
                        // because values is still empty; values.First() is then the seed value
                        // passed to every later test.
                        if (values.Count == 0 || matches(curr, vec, values.First(), thisComp))
                        {
                            thisComp.Add(curr);
                            values.Add(getValue(curr));
                            label[currInd] = currLabel;
                            foreach (var n in neighbours(curr)) queue.Enqueue(n);
                        }
                    }
                }
                if (thisComp.Any())
                    yield return new LabelledComponent(currLabel, vec, thisComp.ToArray(), values.ToArray());
            }
        }

        /// <summary>
        /// Grows regions as Label does but from the given start points instead of searched local
        /// maxima, numbering them from startLabel. Start points are ordered by value, and only
        /// those that matches accepts against the brightest one become seeds; an empty input yields
        /// nothing.
        /// </summary>
        public static IEnumerable<LabelledComponent> LabelComponent(int[] dimensions, Func<int[], float> getValue, Func<int[], IEnumerable<int[]>> neighbours, PixelMatchesDelegate matches, IEnumerable<int[]> startPointValues, int startLabel)
        {
            var startPointList = startPointValues.Select(x => (x, getValue(x)))
                                                 .OrderByDescending(v => v.Item2)
                                                 .ToList();

            if (startPointList.Count == 0) yield break;

            var maxVal = startPointList.First();

            // Each candidate is tested as if grown from the brightest start point, with that point
            // as the only pixel found so far.
            var localMaxes = startPointList.Where(v => matches(v.Item1, maxVal.Item1, maxVal.Item2, new[] { maxVal.Item1 }))
                                           .ToList();

            var label = new int[dimensions.Aggregate(1, (acc, curr) => acc * curr)];
            Func<int[], int> calcIndex = (X) => Enumerable.Range(1, dimensions.Length - 1).Aggregate(X[0], (acc, curr) => acc * dimensions[curr] + X[curr]);

            // Starts one below startLabel because the counter is incremented before each region,
            // so the first region gets startLabel.
            var currLabel = startLabel - 1;

            foreach (var vec in localMaxes.Select(v => v.Item1))
            {
                if (label[calcIndex(vec)] > 0) continue;
                ++currLabel;
                var thisComp = new List<int[]>();
                var values = new List<float>();
                var queue = new Queue<int[]>(new[] { vec });
                while (queue.Any())
                {
                    var curr = queue.Dequeue();

                    var currInd = calcIndex(curr);
                    if (label[currInd] == 0)
                    {
                        if (values.Count == 0 || matches(curr, vec, values.First(), thisComp))
                        {
                            thisComp.Add(curr);
                            values.Add(getValue(curr));
                            label[currInd] = currLabel;
                            foreach (var n in neighbours(curr)) queue.Enqueue(n);
                        }
                    }
                }
                if (thisComp.Any())
                    yield return new LabelledComponent(currLabel, vec, thisComp.ToArray(), values.ToArray());
            }
        }

        /// <summary>
        /// Treats data as a rectangular volume indexed data[x][y][z], sized from its first row and
        /// column. Seeds are local maxima over 18 neighbours with a value of at least dbThreshold
        /// that validSeedIndex, when given, accepts; a pixel joins when its value is at least half
        /// the seed value, so a seed of 8 takes neighbours down to 4.
        /// </summary>
        public static IEnumerable<LabelledComponent> DbDropLabel(float[][][] data, double dbThreshold = -14, double dbDrop = -6, Func<int[], bool> validSeedIndex = null)
        {
            var threshold = dbThreshold;

            var dims = new[] { data.Length, data[0].Length, data[0][0].Length };
            Func<int[], float> getValue = (X) => data[X[0]][X[1]][X[2]];

            return Label(dims,
                         getValue,
                         ConnectivityBuilder(dims, Connectivity18()),
                         (X) => getValue(X) >= threshold && (validSeedIndex == null || validSeedIndex(X)),
                         (X, start, startVal, Xs) => getValue(X) >= (float)(startVal / 2));
        }

        /// <summary>
        /// Groups voxels at or above minValue into 18-connected components in one pass over the
        /// inclusive ranges. Per slice, each live component's reachable set joins the cells at and
        /// face-adjacent to its previous-slice pixels with the 8 in-plane neighbours of pixels it
        /// took in this slice. A voxel joins the first component whose set holds it, merges any
        /// other such component into that one, or else starts a new component.
        /// </summary>
        private static IEnumerable<CompBuilder> Label3DBySlice_Conn18(int slices, Func<int, float[,]> getSlice, float minValue, (int, int) xrange, (int, int) yrange, (int, int) zrange)
        {
            var currMaxValue = 0d;
            var currComps = new Dictionary<int, CompBuilder>();
            var currLabelCount = 0;
            for (var z = zrange.Item1; z <= zrange.Item2; ++z)
            {
                // Components absorbed during the previous slice are dropped here, after their
                // pixels were copied into the survivor.
                foreach (var c in currComps.Where(c => c.Value.Removed).ToList()) currComps.Remove(c.Key);

                var currPassablePixels = new Dictionary<int, HashSet<VPoint2I>>();
                foreach (var c in currComps)
                {
                    currPassablePixels[c.Key] = new HashSet<VPoint2I>();
                    // Every live component has an entry for z-1, because each one gets an entry
                    // for the current slice here or when it is created.
                    foreach (var px in c.Value.pixelsBySlice[z - 1].Keys) addNextSliceNeighbours(px, currPassablePixels[c.Key]);
                    //add dict for currSlicePixels
                    c.Value.pixelsBySlice[z] = new Dictionary<VPoint2I, float>();
                }

                var slice = getSlice(z);
                for (var x = xrange.Item1; x <= xrange.Item2; ++x)
                {
                    for (var y = yrange.Item1; y <= yrange.Item2; ++y)
                    {
                        var px = new VPoint2I(x, y);
                        var currValue = slice[x, y];
                        currMaxValue = Math.Max(currMaxValue, (double)currValue);
                        if (currValue < minValue) continue;

                        var currKey = -1;
                        foreach (var kvp in currComps)
                        {
                            if (kvp.Value.Removed) continue;
                            else if (currPassablePixels[kvp.Key].Contains(px))
                            {
                                // The pixel bridges two components. The later one is absorbed into
                                // the first (with the cells through which later pixels of this
                                // slice join it) and flagged, and it stays in the dictionary until
                                // the next slice.
                                if (currKey >= 0)
                                {
                                    currComps[currKey].AddCompBuilder(kvp.Value);
                                    currPassablePixels[currKey].UnionWith(currPassablePixels[kvp.Key]);
                                    kvp.Value.Removed = true;
                                }
                                else
                                {
                                    currKey = kvp.Key;
                                    kvp.Value.pixelsBySlice[z][px] = currValue;
                                    addCurrSliceNeighbours(px, currPassablePixels[currKey]);
                                }
                            }
                        }
                        // No component reaches this voxel, so it starts a new component keyed by
                        // the running count, whose reachable set begins with its in-plane
                        // neighbours.
                        if (currKey < 0)
                        {
                            var builder = new CompBuilder
                            {
                                MaxValue = currValue
                            };
                            builder.pixelsBySlice[z] = new Dictionary<VPoint2I, float>();

                            builder.pixelsBySlice[z][px] = currValue;
                            ++currLabelCount;
                            currComps[currLabelCount] = builder;
                            currPassablePixels[currLabelCount] = new HashSet<VPoint2I>();
                            addCurrSliceNeighbours(px, currPassablePixels[currLabelCount]);
                        }
                    }
                }
            }

            // Components merged during the final slice are still in the dictionary, so their flag
            // filters them out.
            return currComps.Values.Where(c => !c.Removed);

            // Previous-slice part of the 18-neighbourhood: the same (x,y) and its four face
            // neighbours.
            void addNextSliceNeighbours(VPoint2I px, HashSet<VPoint2I> lst)
            {
                lst.Add(new VPoint2I(px.X, px.Y));
                lst.Add(new VPoint2I(px.X - 1, px.Y));
                lst.Add(new VPoint2I(px.X + 1, px.Y));
                lst.Add(new VPoint2I(px.X, px.Y - 1));
                lst.Add(new VPoint2I(px.X, px.Y + 1));
            }
            // Same-slice part: all eight in-plane neighbours, face and diagonal, whose offsets sum
            // to at most 2.
            void addCurrSliceNeighbours(VPoint2I px, HashSet<VPoint2I> lst)
            {
                lst.Add(new VPoint2I(px.X - 1, px.Y));
                lst.Add(new VPoint2I(px.X + 1, px.Y));
                lst.Add(new VPoint2I(px.X, px.Y - 1));
                lst.Add(new VPoint2I(px.X, px.Y + 1));

                lst.Add(new VPoint2I(px.X - 1, px.Y - 1));
                lst.Add(new VPoint2I(px.X + 1, px.Y - 1));
                lst.Add(new VPoint2I(px.X - 1, px.Y + 1));
                lst.Add(new VPoint2I(px.X + 1, px.Y + 1));
            }
        }

        /// <summary>
        /// Element-wise equality of two integer vectors; differing lengths compare unequal.
        /// </summary>
        private bool ArraysEqual(int[] a, int[] b)
        {
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; ++i)
            {
                if (a[i] != b[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// One component under construction: pixelsBySlice maps a z index to the (x,y) pixels taken
        /// in that slice with their values, and Removed marks a component merged into another.
        /// </summary>
        class CompBuilder
        {
            public bool Removed;
            public float MaxValue;
            /// <summary>
            /// Keeps the larger MaxValue and copies the other component's pixels slice by slice; a
            /// pixel held by both takes the other's value.
            /// </summary>
            public void AddCompBuilder(CompBuilder b)
            {
                MaxValue = Math.Max(MaxValue, b.MaxValue);
                foreach (var k in b.pixelsBySlice.Keys)
                {
                    if (!pixelsBySlice.ContainsKey(k)) pixelsBySlice[k] = new Dictionary<VPoint2I, float>();
                    foreach (var kvp in b.pixelsBySlice[k]) pixelsBySlice[k][kvp.Key] = kvp.Value;
                }
            }
            public Dictionary<int, Dictionary<VPoint2I, float>> pixelsBySlice = new Dictionary<int, Dictionary<VPoint2I, float>>();
        }

        /// <summary>
        /// Converts a point to the {X, Y, Z} array form that LabelledComponent takes.
        /// </summary>
        internal static int[] di(Point3I p)
        {
            return new[] { p.X, p.Y, p.Z };
        }

        /// <summary>
        /// Splits each coarse component into regions. The brightest unlabelled pixel, restricted to
        /// local maxima among the component's own pixels when onlyLocalMax is set, becomes a seed,
        /// and growth over 18 neighbours stays inside the component down to DropValue of that seed.
        /// Labels keep counting across components, so each yielded region has its own number.
        /// </summary>
        public static IEnumerable<LabelledComponent> LabelX(int slices, Func<int, float[,]> getSlice, IndexBoundingBox3 bbox, LabelThresholds thresholds, bool exhaustive = false, bool onlyLocalMax = true)
        {
            var res = Label3DBySlice_Conn18(slices, getSlice, (float)thresholds.GlobalMinValue, bbox.xrange, bbox.yrange, bbox.zrange);

            int currLabel = 0;

            var conn18 = ComponentLabelling.Connectivity18();

            // Width and height come from slice 0 and depth from slices; the bounds test in the
            // growth loop relies on these.
            var slice = getSlice(0);
            var Nx = slice.GetLength(0);
            var Ny = slice.GetLength(1);
            var Nz = slices;

            // Marks the voxels of the component being processed, so during growth a true entry
            // means the neighbour belongs to this component and has an index in indexLookup.
            var usedSeed = new bool[Nx, Ny, Nz];

            foreach (var comp in res)
            {
                // Flattens the component to points with values; label holds each point's region
                // number, 0 meaning unclaimed.
                var all = comp.pixelsBySlice.Keys.SelectMany(z => comp.pixelsBySlice[z], (z, px) => new { pt = new Point3I(px.Key.X, px.Key.Y, z), val = px.Value }).ToArray();
                var label = new int[all.Count()];
                foreach (var pt in all) usedSeed[pt.pt.X, pt.pt.Y, pt.pt.Z] = true;
                var indexLookup = EnumerableExtensions.Range(all.Length).ToDictionary(i => all[i].pt, i => i);

                // Compares only with neighbours inside the component, whether labelled or not, so
                // a pixel next to a brighter claimed one never becomes a seed.
                bool isLocalMax(Point3I p)
                {
                    var val = all[indexLookup[p]].val;
                    foreach (var conn in conn18)
                    {
                        var n = new Point3I(p.X + conn[0], p.Y + conn[1], p.Z + conn[2]);
                        if (indexLookup.ContainsKey(n) && all[indexLookup[n]].val > val) return false;
                    }
                    return true;
                }

                var maxVal = 0d;
                bool isFirst = true;
                while (true)
                {
                    // The -1 default covers an empty candidate set. Each grown region labels at
                    // least its seed, so the pool shrinks and the loop ends.
                    var startInd = !onlyLocalMax ?
                                   EnumerableExtensions.Range(all.Length).Where(i => label[i] == 0).MaxByOrDefault(i => all[i].val, -1)
                                   :
                                   EnumerableExtensions.Range(all.Length).Where(i => label[i] == 0 && isLocalMax(all[i].pt)).MaxByOrDefault(i => all[i].val, -1);

                    // The remaining maximum never rises between passes, so once a seed falls below
                    // SeedThreshold no later one could pass.
                    if (startInd < 0 || all[startInd].val < thresholds.SeedThreshold) break;


                    // Without exhaustive, a seed is grown only if it reaches the drop value of the
                    // component's first seed. With DbDrop -6 and a first seed of 10, the limit is
                    // 5.01, so a seed of 4 ends the loop.
                    if (exhaustive || all[startInd].val >= maxVal)
                    {
                        var minVal = 0d;
                        // Growth floor for this seed: with DbDrop -20 and a seed of 30 it is 3.
                        minVal = thresholds.DropValue(all[startInd].val);
                        if (isFirst) maxVal = minVal;
                        isFirst = false;

                        ++currLabel;

                        var queue = new Queue<int>();
                        queue.Enqueue(startInd);
                        // Points are labelled when queued, so none is queued twice.
                        label[startInd] = currLabel;

                        var foundInds = new List<int>();
                        var foundValues = new List<float>();

                        while (queue.Any())
                        {
                            var curr = queue.Dequeue();
                            foundInds.Add(curr);
                            foundValues.Add(all[curr].val);
                            foreach (var conn in conn18)
                            {
                                var n = new Point3I(all[curr].pt.X + conn[0], all[curr].pt.Y + conn[1], all[curr].pt.Z + conn[2]);

                                // The bounds test guards the usedSeed read, and a set usedSeed
                                // entry guarantees indexLookup holds the neighbour.
                                if (n.X >= 0 && n.X < Nx && n.Y >= 0 && n.Y < Ny && n.Z >= 0 && n.Z < Nz && usedSeed[n.X, n.Y, n.Z])
                                {
                                    var nInd = indexLookup[n];
                                    if (label[nInd] == 0 && all[nInd].val >= minVal)
                                    {
                                        queue.Enqueue(nInd);
                                        label[nInd] = currLabel;
                                    }
                                }
                            }
                        }

                        // Collects the region's points by scanning for its label, giving the same
                        // set as foundInds.
                        var allFoundInds = EnumerableExtensions.Range(all.Length).Where(i => label[i] == currLabel).Select(i => di(all[i].pt)).ToArray();

                        var nextComp = new LabelledComponent(currLabel, di(all[startInd].pt), allFoundInds, foundValues.ToArray());
                        yield return nextComp;
                    }
                    else break;
                }

                // Clears the marks so growth in the next component never looks up these points,
                // which its own indexLookup lacks.
                foreach (var pt in all) usedSeed[pt.pt.X, pt.pt.Y, pt.pt.Z] = false;
            }
        }
    }
}
