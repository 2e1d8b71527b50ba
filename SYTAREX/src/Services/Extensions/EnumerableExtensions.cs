using System;
using System.Collections.Generic;
using System.Linq;

namespace SYTAREX.Services.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Like ForEach, but we also get the index.
        /// </summary>
        public static void ForEach<T>(
            this IEnumerable<T> elems,
            Action<int, T> action)
        {
            // The index counts from zero and goes up by one per element, so it matches the
            // element's position in the sequence.
            int i = 0;
            foreach (T obj in elems)
            {
                action(i, obj);
                i++;
            }
        }

        // From https://stackoverflow.com/a/3735738

        /// <summary>
        /// Gets the min element of an IEnumerable based on a selector and comparer (though comparer is usually not needed). Handles
        /// an empty input by returning a defaultValue.
        /// </summary>
        public static T MinByOrDefault<T, R>(
            this IEnumerable<T> elems,
            Func<T, R> selector,
            T defaultValue = default,
            Comparer<R> comparer = null)
        {
            if (elems == null) throw new ArgumentNullException(nameof(elems));
            if (selector == null) throw new ArgumentNullException(nameof(selector));
            comparer = comparer ?? Comparer<R>.Default;

            // The enumerator is walked by hand so the sequence is enumerated once, and the first
            // element seeds the running minimum without a sentinel key.
            using (var e = elems.GetEnumerator())
            {
                if (!e.MoveNext()) return defaultValue;
                var minElem = e.Current;
                var minKey = selector(minElem);
                while (e.MoveNext())
                {
                    var currElem = e.Current;
                    var currKey = selector(currElem);
                    // Only a strictly smaller key replaces the minimum, so on ties the earliest
                    // element wins.
                    if (comparer.Compare(currKey, minKey) < 0)
                    {
                        minElem = currElem;
                        minKey = currKey;
                    }
                }
                return minElem;
            }
        }

        /// <summary>
        /// Gets the max element of an IEnumerable based on a selector and comparer (though comparer is usually not needed). Handles
        /// an empty input by returning a defaultValue.
        /// </summary>
        public static T MaxByOrDefault<T, R>(
            this IEnumerable<T> elems,
            Func<T, R> selector,
            T defaultValue = default,
            Comparer<R> comparer = null)
        {
            if (elems == null) throw new ArgumentNullException(nameof(elems));
            if (selector == null) throw new ArgumentNullException(nameof(selector));
            comparer = comparer ?? Comparer<R>.Default;

            using (var e = elems.GetEnumerator())
            {
                if (!e.MoveNext()) return defaultValue;
                var maxElem = e.Current;
                var maxKey = selector(maxElem);
                while (e.MoveNext())
                {
                    var currElem = e.Current;
                    var currKey = selector(currElem);
                    // Only a strictly larger key replaces the maximum, so on ties the earliest
                    // element wins.
                    if (comparer.Compare(currKey, maxKey) > 0)
                    {
                        maxElem = currElem;
                        maxKey = currKey;
                    }
                }
                return maxElem;
            }
        }

        /// <summary>
        /// Like MinBy, but returns the index of the min element, not the element itself.
        /// (Needed since we don't coalesce ICollections to IList).
        /// </summary>
        public static int MinIndex<T>(
            this IEnumerable<T> objs)
        {
            return objs.MinIndex(x => x);
        }

        public static int MinIndex<T, T2>(
            this IEnumerable<T> objs,
            Func<T, T2> func)
        {
            return objs.MinIndex(func, Comparer<T2>.Default);
        }

        public static int MinIndex<T, T2>(
            this IEnumerable<T> objs,
            Func<T, T2> func,
            IComparer<T2> comparer)
        {
            return MinMaxIndex(objs, func, comparer, 1);
        }

        /// <summary>
        /// Like MaxBy, but returns the index of the max element, not the element itself.
        /// (Needed since we don't coalesce ICollections to IList).
        /// </summary>
        public static int MaxIndex<T>(
            this IEnumerable<T> objs)
        {
            return objs.MaxIndex(x => x);
        }

        public static int MaxIndex<T, T2>(
            this IEnumerable<T> objs,
            Func<T, T2> func)
        {
            return objs.MaxIndex(func, Comparer<T2>.Default);
        }

        public static int MaxIndex<T, T2>(
            this IEnumerable<T> objs,
            Func<T, T2> func,
            IComparer<T2> comparer)
        {
            return MinMaxIndex(objs, func, comparer, -1);
        }

        private static int MinMaxIndex<T, T2>(
            IEnumerable<T> objs,
            Func<T, T2> func,
            IComparer<T2> comparer,
            int minMaxFlip = 1)
        {
            int argMinMax = -1;
            using (IEnumerator<T> e = objs.GetEnumerator())
            {
                int i = -1;
                // An empty sequence yields -1, so callers must check for it before indexing.
                if (!e.MoveNext())
                    return -1;
                T2 minMax = func(e.Current);
                argMinMax = 0;
                i = 0;
                while (e.MoveNext())
                {
                    i++;
                    T2 item = func(e.Current);
                    // Multiplying by -1 flips the comparison, so one loop finds either the minimum
                    // or the maximum. Ties keep the earliest index because the test is strict.
                    if (comparer.Compare(item, minMax) * minMaxFlip < 0)
                    {
                        argMinMax = i;
                        minMax = item;
                    }
                }
            }
            return argMinMax;
        }

        /// <summary>
        /// see https://stackoverflow.com/questions/22033638/optimizing-cartesian-product-linq
        /// </summary>
        public static IEnumerable<(T, U, V)> Combinations<T, U, V>(
            IEnumerable<T> ts,
            IEnumerable<U> us,
            IEnumerable<V> vs)
        {
            // The inner sequences are enumerated again for every outer element, so they must be
            // safe to read more than once.
            foreach (T t in ts)
                foreach (U u in us)
                    foreach (V v in vs)
                        yield return (t, u, v);
        }

        /// <summary>
        /// computes the cartesian product of a set of sequences as an enumerable of enumerables
        /// </summary>
        public static IEnumerable<IEnumerable<T>> CartesianProduct<T>(
            this IEnumerable<IEnumerable<T>> input)
        {
            // Seeding with one empty sequence makes the product of zero inputs a single empty
            // tuple. An empty input sequence makes the whole product empty.
            IEnumerable<IEnumerable<T>> emptyProduct = new List<IEnumerable<T>>() { Enumerable.Empty<T>() };
            return input.Aggregate(emptyProduct, (acc, n) => acc.SelectMany(z => n, (lst, x) => lst.Concat(new[] { x })));
        }

        // Cast to arrays because I only cared about performance!
        public static IEnumerable<T[]> CartesianProduct_Arrays<T>(
            this IEnumerable<IEnumerable<T>> input)
        {
            IEnumerable<IEnumerable<T>> emptyProduct = new List<IEnumerable<T>>() { Enumerable.Empty<T>() };
            // Each tuple is copied to an array once, so it is not rebuilt through a chain of
            // Concat calls every time it is read.
            return input.Aggregate(emptyProduct, (acc, n) => acc.SelectMany(z => n, (lst, x) => lst.Concat(new[] { x }))).Select(x => x.ToArray());
        }


        public static IEnumerable<T> With<T>(this IEnumerable<T> lst, T obj)
        {
            return lst.Concat(new[] { obj });
        }

        public static IEnumerable<T> With<T>(this IEnumerable<T> lst, params T[] obj)
        {
            return lst.Concat(obj);
        }

        /// <summary>
        /// Taken from here - https://stackoverflow.com/a/909544
        /// </summary>
        public static IEnumerable<IEnumerable<T>> PowerSet<T>(
            this IEnumerable<T> l,
            bool includeEmpty = false)
        {
            T[] lst = l.ToArray();
            // pows[k] is 2^k. Subset i holds lst[k] exactly when bit k of i is set. For example, i
            // = 5 selects items 0 and 2.
            int[] pows = Enumerable.Range(0, lst.Length + 1).Select(x => (int)Math.Pow(2, x)).ToArray();
            int start = includeEmpty ? 0 : 1;
            // This is 2^Length, which overflows int at 31 or more items.
            int max = pows[lst.Length];

            return Enumerable.Range(start, max - start)
                   .Select(i => Enumerable.Range(0, lst.Length)
                       .Where(k => (pows[k] & i) == pows[k])
                       .Select(k => lst[k]));
        }


        /// <summary>
        /// see https://stackoverflow.com/a/7916436
        /// </summary>
        public static IEnumerable<IEnumerable<T>> CombinationsWithoutRepetition<T>(
            this IEnumerable<T> l,
            int n)
        {
            int m = l.Count();
            // Each of the n positions pairs every item with its index. The index keeps chosen
            // positions strictly increasing, so equal values at different positions still count as
            // separate items.
            IEnumerable<IEnumerable<Tuple<T, int>>> elements = Enumerable.Range(0, n).Select(i => l.Zip(Enumerable.Range(0, m), (a, b) => Tuple.Create(a, b)));

            IEnumerable<IEnumerable<Tuple<T,int>>> emptyProduct = new List<IEnumerable<Tuple<T, int>>>() { Enumerable.Empty<Tuple<T,int>>() };
            // The next item must have a higher index than the last one chosen. This gives each
            // subset once, in source order. For example, 3 items with n = 2 give (0,1), (0,2) and
            // (1,2).
            return elements.Aggregate(emptyProduct, (acc, y) => acc.SelectMany(z => y.Where(yy => !z.Any() || yy.Item2 > z.Last().Item2), (lst, x) => lst.Concat(new[] { x }))).Select(x => x.Select(y => y.Item1));
        }

        /// <summary>
        /// Returns each pair once, or, unless noDuplicates, each pair and the pair in reverse order.
        /// </summary>
        public static IEnumerable<Tuple<T,T>> Pairs<T>(
            this IEnumerable<T> l,
            bool noDuplicates = true)
        {
            foreach ( IEnumerable<T> combination in l.CombinationsWithoutRepetition(2))
            {
                // A combination holds exactly two items, so First and Last are the two members of
                // the pair.
                yield return Tuple.Create(combination.First(), combination.Last());
                if (!noDuplicates)
                    yield return Tuple.Create(combination.Last(), combination.First());
            }
        }

        /// <summary>
        /// Returns pairs in an IEnumerable, optionally wrapping around to the beginning of the list.
        /// </summary>
        public static IEnumerable<Tuple<T,T>> ConsecutivePairs<T>(
            this IEnumerable<T> l,
            bool wrapAround = false)
        {
            using (IEnumerator<T> iter = l.GetEnumerator())
            {
                if (!iter.MoveNext()) 
                    yield break;
                int count = 1;
                T first = iter.Current;
                T previous = first;
                while (iter.MoveNext()) 
                {
                    yield return new Tuple<T, T>(previous, iter.Current);
                    previous = iter.Current;
                    count++;
                }
                // The closing pair is only added when there are at least two items, so a single
                // item is never paired with itself.
                if (wrapAround && count > 1)
                    yield return new Tuple<T, T>(previous, first);
            }
        }

        public static IEnumerable<IEnumerable<T>> CartesianProductNoDups<T>(
            this IEnumerable<IEnumerable<T>> input)
        {
            IEnumerable<IEnumerable<T>> emptyProduct = new List<IEnumerable<T>>() { Enumerable.Empty<T>() };
            // Items equal to one already in the tuple are skipped by value, so duplicate values in
            // the input are never paired together.
            return input.Aggregate(emptyProduct, (acc, n) => acc.SelectMany(z => n.Where(nn=>!z.Contains(nn)), (lst, x) => lst.Concat(new[] { x })));
        }

        public static IEnumerable<IEnumerable<T>> OrderedTuples<T>(
            this IEnumerable<T> l,
            int n,
            bool noDuplicates = true)
        {
            IEnumerable<IEnumerable<T>> a = Enumerable.Range(0, n).Select(i => l);
            if (noDuplicates)
                return a.CartesianProductNoDups();
            return a.CartesianProduct();
        }

        /// <summary>
        /// Implements a Python-like integer Range function.
        /// E.g. 6.Range() goes from 0 to 5, 6.Range(4) goes from 4 to 5.
        /// </summary>
        public static IEnumerable<int> Range(
            this int x,
            int start = 0)
        {
            // If start is greater than x, the count is negative and Enumerable.Range throws.
            return Enumerable.Range(start, x - start);
        }

        /// <summary>
        /// Range, but with the start as the first parameter and the count as the second.
        /// </summary>
        public static IEnumerable<int> RangeFrom(
            this int x,
            int count)
        {
            return Enumerable.Range(x, count);
        }

        /// <summary>
        /// Calls the function for each element in the IEnumerable, passing the index.
        /// </summary>
        public static IEnumerable<V> SelectIndices<T, V>(
            this IEnumerable<T> l,
            Func<int, V> action)
        {
            int i = 0;
            foreach (T x in l)
            {
                yield return action(i++);
            }
        }

        /// <summary>
        /// Calls the function for each element in the IEnumerable, passing both the index and the value.
        /// </summary>
        public static IEnumerable<V> SelectIndices<T, V>(
            this IEnumerable<T> l,
            Func<int, T, V> action)
        {
            int i = 0;
            foreach (T x in l)
            {
                yield return action(i++, x);
            }
        }

        /// <summary>
        /// Returns the indexes of the elements in the IEnumerable that match.
        /// </summary>
        public static IEnumerable<int> IndicesWhere<T>(
            this IEnumerable<T> objs,
            Func<T, bool> where)
        {
            return 
                objs
                .Select((x, i) => new { x, i })
                .Where(v => where(v.x))
                .Select(v => v.i);
        }

        /// <summary>
        /// Counts how often each value occurs.
        /// </summary>
        public static Dictionary<T, int> ToHistogramDictionary<T>(
            this IEnumerable<T> values)
        {
            // The dictionary needs non-null keys. A null value throws when the dictionary is
            // built.
            return
                values
                .GroupBy(k => k, (k, elems) => new { k, n = elems.Count() })
                .ToDictionary(v => v.k, v => v.n);
        }

        /// <summary>
        /// Groups the values by key and maps each group to a result, keyed by the group key.
        /// </summary>
        public static Dictionary<TKey, TResult> ToGroupByDictionary<T, TKey, TElement, TResult>(
            this IEnumerable<T> values,
            Func<T, TKey> keySelector,
            Func<T, TElement> elementSelector,
            Func<TKey, IEnumerable<TElement>, TResult> resultSelector)
        {
            return
                values
                .GroupBy(k => keySelector(k), k => elementSelector(k), (k, elems) => new { k, r = resultSelector(k, elems) })
                .ToDictionary(k => k.k, k => k.r);
        }

        /// <summary>
        /// Drops elements that equal the element directly before them.
        /// </summary>
        public static IEnumerable<T> DistinctSequentially<T>(
            this IEnumerable<T> values)
        {
            return values.DistinctSequentially(EqualityComparer<T>.Default);
        }

        /// <summary>
        /// Drops elements that equal the element directly before them.
        /// </summary>
        public static IEnumerable<T> DistinctSequentially<T>(
            this IEnumerable<T> values,
            IEqualityComparer<T> comparer)
        {
            // The enumerator is never disposed here.
            IEnumerator<T> en = values.GetEnumerator();
            if (!en.MoveNext())
                yield break;
            T last = en.Current;
            yield return last;
            while (en.MoveNext())
            {
                if (!comparer.Equals(en.Current, last))
                    yield return en.Current;
                // Each element is compared with the one directly before it, not with the last one
                // kept.
                last = en.Current;
            }
        }

        /// <summary>
        /// Returns all elements but the last one.
        /// </summary>
        public static IEnumerable<T> SkipLast<T>(
            this IEnumerable<T> lst)
        {
            IEnumerator<T> en = lst.GetEnumerator();
            if (!en.MoveNext())
                yield break;
            T previous = en.Current;
            while (en.MoveNext())
            {
                // Each element is emitted only after the next one is seen, so the final element is
                // held back and never emitted.
                yield return previous;
                previous = en.Current;
            }
        }

        /// <summary>
        /// Returns the elements followed by the first n elements again.
        /// </summary>
        public static IEnumerable<T> Repeat<T>(
            this IEnumerable<T> lst,
            int n)
        {
            List<T> head = lst.Take(n).ToList();
            // lst is enumerated twice, by Take and by Skip, and head is appended again at the end.
            // For example, [1,2,3] with n = 2 gives [1,2,3,1,2].
            return head.Concat(lst.Skip(n)).Concat(head);
        }
    }
}
