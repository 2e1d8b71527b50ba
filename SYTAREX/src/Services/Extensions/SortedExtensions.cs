using System;
using System.Collections.Generic;

namespace SYTAREX.Services.Extensions
{
    public static class SortedExtensions
    {
        /// <summary>
        /// Assuming a sorted list, searches for a value by having T have a method to convert
        /// to U, which is the type of value. Returns the two items around the result as two
        /// T's, as well as the transformed two U values.
        /// </summary>
        public static (T, T, U, U) Sorted_FindClosest<T, U>(
            this IList<T> items,
            U value,
            Func<T, U> map)
        {
            return items.Sorted_FindClosest(value, map, Comparer<U>.Default);
        }

        /// <summary>
        /// Assuming a sorted list, searches for a value by having T have a method to convert
        /// to U, which is the type of value. Returns the two items around the result as two
        /// T's, as well as the transformed two U values.
        /// </summary>
        public static (T, T, U, U) Sorted_FindClosest<T, U>(
            this IList<T> items,
            U value,
            Func<T, U> map,
            Comparer<U> comparer)
        {
            // An empty list throws on items[0]. The list must be sorted by map in ascending order
            // under the comparer.
            int a = 0;
            U aMap = map(items[a]);
            int b = items.Count - 1;
            U bMap = map(items[b]);
            // Values at or beyond either end return that end item twice, with no interpolation
            // pair.
            if (comparer.Compare(value, aMap) <= 0)
                return (items[0], items[0], aMap, aMap);
            else if (comparer.Compare(value, bMap) >= 0)
                return (items[b], items[b], bMap, bMap);

            // Binary search
            while (b - a > 1)
            {
                int mid = (b + a) / 2;
                U vMap = map(items[mid]);
                int i = comparer.Compare(value, vMap);
                if (i == 0)
                    return (items[mid], items[mid], vMap, vMap);
                else if (i < 0) { b = mid; bMap = vMap; }
                else { a = mid; aMap = vMap; }
            }

            // Return answer if you didn't early-exit
            return (items[a], items[b], aMap, bMap);
        }
    }
}
