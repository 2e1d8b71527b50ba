/*
 * Returns modified copies of a dictionary, or reads from one and fills it with fallbacks.
 */
using System;
using System.Collections.Generic;

namespace SYTAREX.Services.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Leaves the source dictionary untouched; in the copy, an existing key is overwritten.
        /// </summary>
        public static Dictionary<TKey, TValue> WithKVPair<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            var newDict = new Dictionary<TKey, TValue>(dictionary) { [key] = value };
            return newDict;
        }

        public static Dictionary<TKey, TValue> WithKeyRemoved<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        {
            var newDict = new Dictionary<TKey, TValue>(dictionary);
            if (newDict.ContainsKey(key))
                newDict.Remove(key);
            return newDict;
        }

        /// <summary>
        /// getValue runs only on a miss, and its result is stored even when it is null or default.
        /// </summary>
        public static V GetOrAdd<T, V>(this Dictionary<T, V> dict, T key, Func<T, V> getValue)
        {
            if (dict.ContainsKey(key))
                return dict[key];

            dict[key] = getValue(key);
            return dict[key];
        }

        /// <summary>
        /// A null dictionary yields default instead of throwing.
        /// </summary>
        public static R GetValueOrDefault<T, R>(this Dictionary<T, R> dict, T key)
        {
            if (dict != null && dict.ContainsKey(key))
                return dict[key];

            return default;
        }

        /// <summary>
        /// Behaves like the overload above but returns the caller's fallback.
        /// </summary>
        public static R GetValueOrDefault<T, R>(this Dictionary<T, R> dict, T key, R defaultValue)
        {
            if (dict != null && dict.ContainsKey(key))
                return dict[key];

            return defaultValue;
        }
    }
}
