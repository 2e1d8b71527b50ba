/*
 * Compares dictionaries of numbers within a tolerance. The double and float overloads return a
 * bool, and the array overload returns one message per mismatching key. Each first compares key
 * counts, then looks up every dict1 key in dict2. It requires paired values to agree on being
 * positive infinity, negative infinity or NaN. Finally it tests the absolute difference, or the
 * Euclidean norm of element differences, against the tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SYTAREX.Services.Extensions
{
   public  static class ToleranceExtensions
    {

        public static bool FuzzyEqual<T>(this Dictionary<T, double> dict1 , Dictionary<T, double> dict2 , double tolerance)
        {
            // Keys are unique, so equal counts plus every dict1 key found in dict2 means both
            // dictionaries have the same key set.
            if (dict1.Keys.Count != dict2.Keys.Count)
            {
                return false;
            }

            // Two same-sign infinities or two NaNs pass these checks. Their difference is then
            // NaN, and NaN > tolerance is false, so such pairs count as equal.
            Func<double, bool>[] checkSame = new Func<double, bool>[]{
                        x => double.IsPositiveInfinity(x),
                        x => double.IsNegativeInfinity(x),
                        x => double.IsNaN(x)
                };

            foreach (var kv1 in dict1)
            {
                if (!dict2.ContainsKey(kv1.Key))
                {
                    return false;
                }

                var val_left = kv1.Value;
                var val_right = dict2[kv1.Key];

                foreach (var checker in checkSame)
                {
                    var left = checker(val_left);
                    var right = checker(val_right);
                    if (left != right) return false;

                }
                // A difference exactly equal to the tolerance passes. For example, 1.0 vs 1.05
                // with tolerance 0.1 gives 0.05, which passes.
                if (Math.Abs(val_left - val_right) > tolerance)
                {
                    return false;

                }


            }
            return true;

        }


        /// <summary>
        /// Same algorithm in single precision; Math.Abs(float) keeps the difference a float.
        /// </summary>
        public static bool FuzzyEqual<T>(this Dictionary<T, float> dict1, Dictionary<T, float> dict2, float tolerance)
        {
            if (dict1.Keys.Count != dict2.Keys.Count)
            {
                return false;
            }

            Func<float, bool>[] checkSame = new Func<float, bool>[]{
                x => float.IsPositiveInfinity(x),
                x => float.IsNegativeInfinity(x),
                x => float.IsNaN(x)
            };

            foreach (var kv1 in dict1)
            {
                if (!dict2.ContainsKey(kv1.Key))
                {
                    return false;
                }

                var val_left = kv1.Value;
                var val_right = dict2[kv1.Key];

                foreach (var checker in checkSame)
                {
                    var left = checker(val_left);
                    var right = checker(val_right);
                    if (left != right) return false;

                }

                if (Math.Abs(val_left - val_right) > tolerance)
                {
                    return false;

                }


            }
            return true;

        }



        /// <summary>
        /// Returns an empty array when every key passes. A count mismatch returns a single message,
        /// and no keys are checked.
        /// </summary>
        public static string[] FuzzyEqual_L2Norm<T>(this Dictionary<T, double[]> dict1, Dictionary<T, double[]> dict2, double tolerance)
        {
            if (dict1.Keys.Count != dict2.Keys.Count)
            {
                return new string[] { $"keys.count: {dict1.Keys.Count} != {dict2.Keys.Count}" };
            }

            Func<double, bool>[] checkSame = new Func<double, bool>[]{
                        x => double.IsPositiveInfinity(x),
                        x => double.IsNegativeInfinity(x),
                        x => double.IsNaN(x)
                };

            // Select maps each dict1 entry to "" on a pass or to a description on a failure, and
            // the trailing Where drops the empty strings.
            string[] pass = dict1.Select(kv =>
            {
                if (!dict2.ContainsKey(kv.Key))
                {
                    return "dict2 missing: " + kv.Key;
                }

                var array1 = kv.Value;
                var array2 = dict2[kv.Key];

                //note: semantically distinct:
                // (both null) and (more than empty, but not same).
                //  ==>  "" does not imply pass or fail
                if (array1 == null & array2 == null)
                {
                    return "";
                }

                if (array1 == null)
                {
                    return "array1== null";
                }

                if (array2 == null)
                {
                    return "array2== null";
                }

                if (array1.Length != array2.Length)
                {
                    return $"array.length: {array1.Length} != {array2.Length}";
                }

                // Equal-length empty arrays pass without any norm being computed.
                if (array1.Length == 0)
                {
                    return "";
                }

                var diffs = new double[array1.Length];
                for (int i = 0; i < array1.Length; i++)
                {
                    foreach (var checker in checkSame)
                    {
                        var left = checker(array1[i]);
                        var right = checker(array2[i]);
                        // One element whose infinity or NaN status differs fails the whole key,
                        // and the message shows both arrays.
                        if (left != right) return "limit mismatch: " + ed<T>(array1, array2);
                    }

                    diffs[i] = array1[i] - array2[i];
                }

                // Euclidean norm of the differences. For example, [1,2] vs [1.3,2.4] gives diffs
                // [-0.3,-0.4] and magnitude 0.5, which passes tolerance 0.5 but fails 0.4. Matched
                // NaNs make the magnitude NaN, and the key then passes.
                var magnitude = Math.Sqrt(diffs.Aggregate(0.0, (acc, x) => acc + x * x));

                if (magnitude > tolerance)
                {
                    return $"diff > tolerance: {magnitude} > {tolerance} " + ed<T>(array1, array2);

                }

                return "";


            }).Where(x => x != "").ToArray();

            return pass;
        }

        /// <summary>
        /// Formats both arrays for messages as comma-joined values with "  ;  " between them.
        /// </summary>
        internal static string ed<T>(double[] vals1, double[] vals2)
        {
            return string.Join(",", vals1) + "  ;  " + string.Join(",", vals2);
        }




    }
}
