/*
 * Extension helpers for rectangular arrays. They turn arrays into sequences or one-dimensional
 * copies, combine same-shaped 2-D arrays cell by cell, scan for maxima and minima, slice, reorder
 * axes and enumerate every index tuple of a shape. The index enumerators come in two kinds.
 * AllIndices returns a fresh array per tuple, while the AllIndices_SharedArray family yields one
 * array that it overwrites on every step, so a caller must copy any tuple it wants to keep. The
 * SwapAxes_Slow methods rely on the fresh-array kind. Methods that combine arrays check that every
 * input matches the first one's shape and throw ArgumentException otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SYTAREX.Services.Extensions
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Enumeration is deferred, so the array is read, and a null array fails, only when the
        /// sequence is first iterated.
        /// </summary>
        public static IEnumerable<T> AllValues<T>(this T[] array)
        {
            foreach (T item in array)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Visits cells in row-major order with the last index varying fastest, so a 2x2 array
        /// yields [0,0], [0,1], [1,0], [1,1]; the rank 3 to 5 overloads below follow the same
        /// order.
        /// </summary>
        public static IEnumerable<T> AllValues<T>(this T[,] array)
        {
            for (int i = 0; i < array.GetLength(0); i++)
            {
                for (int j = 0; j < array.GetLength(1); j++)
                {
                    yield return array[i, j];
                }
            }
        }

        public static IEnumerable<T> AllValues<T>(this T[,,] array)
        {
            for (int i = 0; i < array.GetLength(0); i++)
            {
                for (int j = 0; j < array.GetLength(1); j++)
                {
                    for (int k = 0; k < array.GetLength(2); k++)
                    {
                        yield return array[i, j, k];
                    }
                }
            }
        }

        public static IEnumerable<T> AllValues<T>(this T[,,,] array)
        {
            for (int i = 0; i < array.GetLength(0); i++)
            {
                for (int j = 0; j < array.GetLength(1); j++)
                {
                    for (int k = 0; k < array.GetLength(2); k++)
                    {
                        for (int l = 0; l < array.GetLength(3); l++)
                        {
                            yield return array[i, j, k, l];
                        }
                    }
                }
            }
        }

        public static IEnumerable<T> AllValues<T>(this T[,,,,] array)
        {
            for (int i = 0; i < array.GetLength(0); i++)
            {
                for (int j = 0; j < array.GetLength(1); j++)
                {
                    for (int k = 0; k < array.GetLength(2); k++)
                    {
                        for (int l = 0; l < array.GetLength(3); l++)
                        {
                            for (int m = 0; m < array.GetLength(4); m++)
                            {
                                yield return array[i, j, k, l, m];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Folds each array's value at a cell into one result cell: seed is called afresh for every
        /// cell, then acc runs over the arrays in sequence order. For [[1,2]] and [[3,4]] with seed
        /// 0 and addition, the result is [[4,6]]. The sequence must be non-empty, because list[0]
        /// fixes the shape.
        /// </summary>
        public static U[,] AggregateElementWise<T, U>(this IEnumerable<T[,]> arrays, Func<U> seed, Func<U, T, U> acc)
        {
            // Materialised once so that the input sequence is not enumerated again for every cell.
            var list = arrays.ToList();

            int dim0 = list[0].GetLength(0);
            int dim1 = list[0].GetLength(1);
            if (list.Any(a => (a.GetLength(0) != dim0) || (a.GetLength(1) != dim1)))
            {
                throw new ArgumentException();
            }

            var ret = new U[dim0, dim1];
            for (int i = 0; i < dim0; i++)
            {
                for (int j = 0; j < dim1; j++)
                {
                    U vacc = seed();
                    foreach (var a in list)
                    {
                        vacc = acc(vacc, a[i, j]);
                    }
                    ret[i, j] = vacc;
                }
            }
            return ret;
        }

        /// <summary>
        /// Copies count elements starting at startIndex; Array.Copy throws if that range runs past
        /// the end of array.
        /// </summary>
        public static T[] ArraySlice<T>(this T[] array, int startIndex, int count)
        {
            var ret = new T[count];
            Array.Copy(array, startIndex, ret, 0, count);
            return ret;
        }

        /// <summary>
        /// Returns padLeft default values, then count copied elements, then padRight default
        /// values; for int {1,2,3,4} with startIndex 1, count 2 and pads 1 and 2, the result is
        /// {0,2,3,0,0}.
        /// </summary>
        public static T[] ArraySliceWithPads<T>(this T[] array, int startIndex, int count, int padLeft, int padRight)
        {
            var ret = new T[count + padLeft + padRight];
            // With count zero no copy is made, so startIndex is never checked against the array
            // and the result is all padding.
            if (count > 0)
            {
                Array.Copy(array, startIndex, ret, padLeft, count);
            }
            return ret;
        }

        /// <summary>
        /// Given an array of dimensions sized N, returns a sequence of lengths N
        /// where the sequence denotes all the indices in the array. For instance, 
        /// for lengths { 2, 3 }, the enumeration would be:
        /// { 0, 0 } { 0, 1 } { 0, 2 } { 1, 0 } { 1, 1 } { 1, 2 }
        /// Implementation reuses an array for performance.
        /// </summary>
        /// <param name="arrayDimensions"></param>
        /// <returns></returns>
        public static IEnumerable<int[]> AllIndices_SharedArray2(this int[] arrayDimensions)
        {
            int[] res = new int[arrayDimensions.Length];

            int product = arrayDimensions.Aggregate(1, (acc, m) => m * acc);

            // Starts from all zeros and recurses one dimension per level, yielding the same res
            // array every time.
            return AllIndices_SharedArrayHelper(arrayDimensions, 0, res);
        }

        /// <summary>
        /// Sets idx[currDim], then either yields (last dimension) or descends into the next
        /// dimension, so outer dimensions change slowest. A zero length in any dimension yields
        /// nothing, and every yield passes up through one nested iterator per dimension.
        /// </summary>
        private static IEnumerable<int[]> AllIndices_SharedArrayHelper(int[] arrayDimensions, int currDim, int[] idx)
        {
            if (currDim == arrayDimensions.Length - 1)
            {
                for (int j = 0; j < arrayDimensions[currDim]; j++)
                {
                    idx[currDim] = j;
                    yield return idx;
                }
            }
            else
            {
                for (int j = 0; j < arrayDimensions[currDim]; j++)
                {
                    idx[currDim] = j;
                    foreach (var v in AllIndices_SharedArrayHelper(arrayDimensions, currDim + 1, idx))
                    {
                        yield return v;
                    }
                }
            }
        }

        /// <summary>
        /// Starts each counter at the value it finds in idx, and inner loops restart from zero once
        /// their first pass is done. With a start of {0,1,1}, the walk continues through {1,0,0}.
        /// </summary>
        private static IEnumerable<int[]> AllIndices_SharedArray_n3(int[] arrayDimensions, int[] idx)
        {
            int d0 = arrayDimensions[0];
            int d1 = arrayDimensions[1];
            int d2 = arrayDimensions[2];

            int i0 = idx[0];
            int i1 = idx[1];
            int i2 = idx[2];

            // The increment clause runs only after a full inner pass, so the current pass keeps
            // its start values; i++ then clears i1 and i2 for all later passes.
            for (int i = i0; i < d0; i++, i1 = 0, i2 = 0)
            {
                idx[0] = i;
                // j++ also clears i2, so the innermost loop restarts at zero on each later middle
                // pass.
                for (int j = i1; j < d1; j++, i2 = 0)
                {
                    idx[1] = j;
                    for (int k = i2; k < d2; k++)
                    {
                        idx[2] = k;
                        yield return idx;
                    }
                }
            }
        }
        /// <summary>
        /// Two-dimensional form of the same resumable walk: from {1,2} in dims {3,4} it yields
        /// {1,2}, {1,3}, then {2,0} through {2,3}, six tuples in all.
        /// </summary>
        private static IEnumerable<int[]> AllIndices_SharedArray_n2(int[] arrayDimensions, int[] idx)
        {
            int d0 = arrayDimensions[0];
            int d1 = arrayDimensions[1];

            int i0 = idx[0];
            int i1 = idx[1];

            for (int i = i0; i < d0; i++, i1 = 0)
            {
                idx[0] = i;

                for (int j = i1; j < d1; j++)
                {
                    idx[1] = j;
                    yield return idx;
                }
            }
        }

        /// <summary>
        /// Given an array of dimensions sized N, returns a sequence of lengths N
        /// where the sequence denotes all the indices in the array. For instance, 
        /// for lengths { 2, 3 }, the enumeration would be:
        /// { 0, 0 } { 0, 1 } { 0, 2 } { 1, 0 } { 1, 1 } { 1, 2 }
        /// Implementation reuses an array for performance. For N = 2 and N = 3, there is also
        /// special casing for performance.
        /// </summary>
        /// <param name="arrayDimensions">N-dimensional dimensions</param>
        /// <param name="startIndex">Optional index to start at.</param>
        /// <returns></returns>
        public static IEnumerable<int[]> AllIndices_SharedArray(this int[] arrayDimensions, int[] startIndex = null)
        {
            // A supplied startIndex becomes the shared array itself and is overwritten as the walk
            // proceeds; without one, a zeroed array starts at the first index.
            var idx = startIndex ?? new int[arrayDimensions.Length];
            // Ranks 2 and 3 go to unrolled loops, and every other rank, including 1, takes the
            // counter-based generic walk.
            if (arrayDimensions.Length == 3)
            {
                return AllIndices_SharedArray_n3(arrayDimensions, idx);
            }
            else if (arrayDimensions.Length == 2)
            {
                return AllIndices_SharedArray_n2(arrayDimensions, idx);
            }
            return AllIndices_SharedArray_generic(arrayDimensions, idx);
        }

        /// <summary>
        /// Treats idx as a mixed-radix counter whose last digit moves fastest. It yields the start,
        /// then max - 1 - offset further tuples, each made by incrementing the last digit and
        /// carrying into earlier digits on overflow.
        /// </summary>
        private static IEnumerable<int[]> AllIndices_SharedArray_generic(this int[] arrayDimensions, int[] idx)
        {
            int max = arrayDimensions.Aggregate(1, (acc, m) => m * acc);
            int numdims = arrayDimensions.Length;

            int nminus1 = numdims - 1;

            int lennminus1 = arrayDimensions[nminus1];

            // The first index is yielded before any increment, so a zero-sized dimension ends the
            // walk first, as in the n2 and n3 paths.
            if (max == 0)
            {
                yield break;
            }
            // Steps already covered by the start index are skipped.
            int offset = Enumerable.Range(0, numdims).Aggregate(0, (acc, d) => acc * arrayDimensions[d] + idx[d]);
            yield return idx;
            // The loop count bounds the walk, so the first digit never needs to carry past its
            // end.
            for (int i = offset; i < max - 1; i++)
            {
                idx[nminus1]++;

                // The last digit wraps to zero and the next digit up is incremented; the loop
                // below then walks leftwards, wrapping each digit that has reached its length. For
                // example, {0,2,3} in dims {2,3,4} becomes {1,0,0}.
                if (idx[nminus1] == lennminus1)
                {
                    idx[nminus1] = 0;
                    idx[nminus1 - 1]++;

                    for (int j = nminus1 - 1; j >= 0; j--)
                    {
                        if (idx[j] != arrayDimensions[j])
                        {
                            break;
                        }
                        idx[j] = 0;
                        idx[j - 1]++;
                    }
                }

                yield return idx;
            }
        }

        /// <summary>
        /// Unlike the shared-array enumerators, each tuple is copied into its own array by ToArray,
        /// so tuples can be kept or changed freely; each dimension ranges from 0 to length - 1.
        /// </summary>
        public static IEnumerable<int[]> AllIndices(this int[] arrayDimensions)
        {
            return Enumerable.Range(0, arrayDimensions.Length)
                .Select(i => Enumerable.Range(0, arrayDimensions[i]).ToArray())
                .ToArray()
                .CartesianProduct()
                .Select(v => v.ToArray());
        }

        /// <summary>
        /// Ranges run from each dimension's lower bound to its upper bound inclusive, so a
        /// dimension with bounds 1..3 contributes 1, 2, 3; each tuple is a new array.
        /// </summary>
        public static IEnumerable<int[]> AllIndices(this Array a)
        {
            return Enumerable.Range(0, a.Rank)
                .Select(i => Enumerable.Range(a.GetLowerBound(i), a.GetUpperBound(i) - a.GetLowerBound(i) + 1))
                .CartesianProduct()
                .Select(v => v.ToArray());
        }

        /// <summary>
        /// Dimensions named in setIndices are pinned to one value, and the others span their full
        /// bounds; for a 3x4 array and {0: 2}, dimension 0 contributes only 2 and dimension 1
        /// contributes 0 to 3.
        /// </summary>
        public static IEnumerable<int[]> AllIndices(this Array a, IDictionary<int, int> setIndices)
        {
            return Enumerable.Range(0, a.Rank)
                .Select(i => setIndices.ContainsKey(i) ? (IEnumerable<int>)new[] { setIndices[i] } : Enumerable.Range(a.GetLowerBound(i), a.GetUpperBound(i) - a.GetLowerBound(i) + 1))
                .CartesianProduct()
                .Select(v => v.ToArray());
        }

        /// <summary>
        /// Like the overload above, but a listed dimension contributes exactly the given values, in
        /// the given order; these values are not checked against the array's bounds.
        /// </summary>
        public static IEnumerable<int[]> AllIndices(this Array a, IDictionary<int, int[]> restrictIndices)
        {
            return Enumerable.Range(0, a.Rank)
                .Select(i => restrictIndices.ContainsKey(i) ? restrictIndices[i] : Enumerable.Range(a.GetLowerBound(i), a.GetUpperBound(i) - a.GetLowerBound(i) + 1))
                .CartesianProduct()
                .Select(v => v.ToArray());
        }

        /// <summary>
        /// Needs at least one cell, since a[0,0] seeds the scan; only strictly greater values
        /// replace max, so among ties the first in row-major order wins.
        /// </summary>
        public static T Max<T>(this T[,] a, IComparer<T> comparer)
        {
            T max = a[0, 0];
            int dim0 = a.GetLength(0);
            int dim1 = a.GetLength(1);
            for (int i = 0; i < dim0; i++)
            {
                for (int j = 0; j < dim1; j++)
                {
                    if (comparer.Compare(a[i, j], max) > 0)
                    {
                        max = a[i, j];
                    }
                }
            }
            return max;
        }

        /// <summary>
        /// Folds the non-NaN cells with f(cell, best so far), seeded by the first non-NaN cell. For
        /// cells {NaN, 3, 5} with Math.Max, res goes null, 3, then 5. Returns null when the array
        /// is empty or every cell is NaN.
        /// </summary>
        public static double? BestIgnoreNaN(this double[,] a, Func<double, double, double> f)
        {
            double? res = null;
            int dim0 = a.GetLength(0);
            int dim1 = a.GetLength(1);
            for (int i = 0; i < dim0; i++)
            {
                for (int j = 0; j < dim1; j++)
                {
                    if (double.IsNaN(a[i, j]))
                    {
                        continue;
                    }
                    if (res != null)
                    {
                        res = f(a[i, j], res.Value);
                    }
                    else
                    {
                        res = a[i, j];
                    }
                }
            }
            return res;
        }

        public static double? MaxIgnoreNaN(this double[,] a)
        {
            return a.BestIgnoreNaN(Math.Max);
        }

        public static double? MinIgnoreNaN(this double[,] a)
        {
            return a.BestIgnoreNaN(Math.Min);
        }

        /// <summary>
        /// Makes two separate passes over the same cells, so they return null together, and the
        /// result is null exactly when no cell is a number.
        /// </summary>
        public static (double min, double max)? MinMaxIgnoreNaN(this double[,] a)
        {
            var min = a.MinIgnoreNaN();
            var max = a.MaxIgnoreNaN();
            if (min != null && max != null)
            {
                return (min.Value, max.Value);
            }
            return null;
        }

        /// <summary>
        /// Math.Max returns NaN if either argument is NaN, so a single NaN cell makes the result
        /// NaN; an empty array throws at a[0,0].
        /// </summary>
        public static double Max(this double[,] a)
        {
            double max = a[0, 0];
            int dim0 = a.GetLength(0);
            int dim1 = a.GetLength(1);
            for (int i = 0; i < dim0; i++)
            {
                for (int j = 0; j < dim1; j++)
                {
                    max = Math.Max(a[i, j], max);
                }
            }
            return max;
        }

        /// <summary>
        /// Same scan as the double overload, for float cells.
        /// </summary>
        public static float Max(this float[,] a)
        {
            float max = a[0, 0];
            int dim0 = a.GetLength(0);
            int dim1 = a.GetLength(1);
            for (int i = 0; i < dim0; i++)
            {
                for (int j = 0; j < dim1; j++)
                {
                    max = Math.Max(a[i, j], max);
                }
            }
            return max;
        }

        /// <summary>
        /// Multiplies cell by cell, not as a matrix product; b must have a's shape or
        /// ArgumentException is thrown.
        /// </summary>
        public static double[,] ElementWiseMultiply(this double[,] a, double[,] b)
        {
            int dim0 = a.GetLength(0);
            int dim1 = a.GetLength(1);
            if (b.GetLength(0) != dim0 || b.GetLength(1) != dim1)
            {
                throw new ArgumentException();
            }
            var ret = new double[dim0, dim1];
            for (int i = 0; i < dim0; i++)
            {
                for (int j = 0; j < dim1; j++)
                {
                    ret[i, j] = a[i, j] * b[i, j];
                }
            }
            return ret;
        }

        public static double[,] ElementWiseAdd(this double[,] a, double[,] b)
        {
            int dim0 = a.GetLength(0);
            int dim1 = a.GetLength(1);
            if (b.GetLength(0) != dim0 || b.GetLength(1) != dim1)
            {
                throw new ArgumentException();
            }
            var ret = new double[dim0, dim1];
            for (int i = 0; i < dim0; i++)
            {
                for (int j = 0; j < dim1; j++)
                {
                    ret[i, j] = a[i, j] + b[i, j];
                }
            }
            return ret;
        }

        public static double[,] ElementWiseMin(this double[,] a, double[,] b)
        {
            return ElementWise(a, b, Math.Min);
        }

        /// <summary>
        /// General form of the cell-by-cell pairing, ret[i,j] = f(a[i,j], b[i,j]); ElementWiseMin
        /// passes Math.Min here.
        /// </summary>
        public static double[,] ElementWise(this double[,] a, double[,] b, Func<double, double, double> f)
        {
            int dim0 = a.GetLength(0);
            int dim1 = a.GetLength(1);
            if (b.GetLength(0) != dim0 || b.GetLength(1) != dim1)
            {
                throw new ArgumentException();
            }
            var ret = new double[dim0, dim1];
            for (int i = 0; i < dim0; i++)
            {
                for (int j = 0; j < dim1; j++)
                {
                    ret[i, j] = f(a[i, j], b[i, j]);
                }
            }
            return ret;
        }

        public static double[,] ElementWiseMin(this IEnumerable<double[,]> arrays)
        {
            return ElementWise(arrays, Math.Min);
        }

        /// <summary>
        /// Reduces the values at each cell from left to right with f, seeded by the first array's
        /// value; for three arrays it computes f(f(x0, x1), x2).
        /// </summary>
        public static T[,] ElementWise<T>(this IEnumerable<T[,]> arrays, Func<T, T, T> f)
        {
            return ElementWise(arrays, vals =>
            {
                var enumerator = vals.GetEnumerator();
                // The overload below throws on an empty list before ever calling this lambda, so
                // this first MoveNext always succeeds.
                enumerator.MoveNext();
                var current = enumerator.Current;
                while (enumerator.MoveNext())
                {
                    current = f(current, enumerator.Current);
                }
                return current;
            });
        }

        /// <summary>
        /// Calls f once per cell with the sequence of that cell's values across all arrays, in list
        /// order.
        /// </summary>
        public static U[,] ElementWise<T, U>(this IEnumerable<T[,]> arrays, Func<IEnumerable<T>, U> f)
        {
            var list = arrays.ToList();
            if (list.Count == 0)
            {
                throw new ArgumentException();
            }
            var firstElement = list[0];

            int dim0 = firstElement.GetLength(0);
            int dim1 = firstElement.GetLength(1);

            foreach (var array in list)
            {
                if (array.GetLength(0) != dim0 || array.GetLength(1) != dim1)
                {
                    throw new ArgumentException();
                }
            }

            var iIndex = Enumerable.Range(0, list.Count).ToArray();

            var ret = new U[dim0, dim1];
            for (int i = 0; i < dim0; i++)
            {
                for (int j = 0; j < dim1; j++)
                {
                    // The sequence is lazy and reads list[k][i, j] only when f enumerates it.
                    ret[i, j] = f(iIndex.Select(k => list[k][i, j]));
                }
            }
            return ret;
        }

        /// <summary>
        /// For a 2x3x4 array this returns {2, 3, 4}.
        /// </summary>
        public static int[] GetLengths(this Array a)
        {
            return Enumerable.Range(0, a.Rank).Select(i => a.GetLength(i)).ToArray();
        }

        public static Type ArrayElementType(this Array array)
        {
            return array.GetType().GetElementType();
        }

        /// <summary>
        /// New axis i takes old axis newAxisPositions[i]: for a 2x3x4 array and {2, 0, 1}, the
        /// result is 4x2x3 and the value at old [a, b, c] moves to [c, a, b]. target is reused
        /// because SetValue reads it at once.
        /// </summary>
        public static Array SwapAxes_Slow(this Array a, int[] newAxisPositions)
        {
            var lengths = a.GetLengths();
            var n = lengths.Length;
            int[] newLengths = Enumerable.Range(0, n).Select(i => lengths[newAxisPositions[i]]).ToArray();
            var result = Array.CreateInstance(a.ArrayElementType(), newLengths);
            var target = new int[n];
            foreach (var idx in a.AllIndices())
            {
                var v = a.GetValue(idx);
                for (int i = 0; i < n; i++)
                {
                    target[i] = idx[newAxisPositions[i]];
                }
                result.SetValue(v, target);
            }
            return result;
        }

        /// <summary>
        /// Exchanges two axes by swapping those two coordinates of each index; editing idx in place
        /// has no effect on later tuples, since AllIndices(Array) hands out a new array per tuple.
        /// </summary>
        public static Array SwapAxes_Slow(this Array a, int axis1, int axis2)
        {
            var lengths = a.GetLengths();
            int[] newLengths = lengths.Select((length, i) => i == axis1 ? lengths[axis2] : i == axis2 ? lengths[axis1] : length).ToArray();
            var result = Array.CreateInstance(a.ArrayElementType(), newLengths);
            foreach (var idx in a.AllIndices())
            {
                var v = a.GetValue(idx);
                var t = idx[axis1];
                idx[axis1] = idx[axis2];
                idx[axis2] = t;
                result.SetValue(v, idx);
            }
            return result;
        }

        /// <summary>
        /// Copies raw bytes, so the output follows the source's row-major order; a 2x3 double array
        /// gives 6 elements from 48 bytes. Non-value element types throw NotImplementedException.
        /// </summary>
        private static T[] FlattenHelper<T>(Array array)
        {
            if (typeof(ValueType).IsAssignableFrom(typeof(T)))
            {
                int products = array.GetLengths().Aggregate(1, (acc, i) => acc * i);
                int byteSize = Buffer.ByteLength(array);

                var res = new T[products];
                Buffer.BlockCopy(array, 0, res, 0, byteSize);
                return res;
            }
            throw new NotImplementedException();
        }

        public static T[] Flattened<T>(this T[,] array)
        {
            return FlattenHelper<T>(array);
        }

        public static T[] Flattened<T>(this T[,,] array)
        {
            return FlattenHelper<T>(array);
        }

        public static T[] Flattened<T>(this T[,,,] array)
        {
            return FlattenHelper<T>(array);
        }

        public static T[] Flattened<T>(this T[,,,,] array)
        {
            return FlattenHelper<T>(array);
        }
    }
}
