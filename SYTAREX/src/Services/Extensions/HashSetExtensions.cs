using System;
using System.Collections.Generic;

namespace SYTAREX.Services.Extensions
{
    public static class HashSetExtensions
    {
        /// <summary>
        /// Returns a copy of the HashSet with oldObj removed and newObj added. 
        /// Throws if ensureOldExists and oldObj isn't there.
        /// Throws if ensureNewDoesntExist and newObj is there.
        /// </summary>
        public static HashSet<T> WithReplaced<T>(
            this HashSet<T> h,
            T oldObj,
            T newObj,
            bool ensureOldExists = false,
            bool ensureNewDoesntExist = false)
        {
            if (ensureOldExists && !h.Contains(oldObj)) throw new ArgumentException();
            if (ensureNewDoesntExist && h.Contains(newObj)) throw new ArgumentException();
            // The input set is never changed. The copy uses the default comparer, not the comparer
            // of h.
            HashSet<T> ret = new HashSet<T>(h);
            // If oldObj and newObj are equal, the item stays in the set after the remove and add.
            ret.Remove(oldObj);
            ret.Add(newObj);
            return ret;
        }
    }
}
