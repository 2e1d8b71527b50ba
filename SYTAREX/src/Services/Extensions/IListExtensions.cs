/*
 * Adds an IList extension that returns the element just before the last one.
 */
using System;
using System.Collections.Generic;

namespace SYTAREX.Services.Extensions
{
    public static class IListExtensions
    {
        public static T SecondLast<T>(
            this IList<T> items)
        {
            if (items.Count < 2)
                throw new ArgumentException("Less than 2 items in list :" + items.Count);
            // For five items, this reads index 3.
            return items[items.Count - 2];
        }
    }
}
