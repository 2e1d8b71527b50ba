/*
 * Helpers for regression tests that turn dictionaries of points, numbers or strings into
 * Newtonsoft JObjects and back, and compare recorded values with new ones, either within a
 * tolerance or exactly. Every comparison returns a CompareResult: either Success, or a result that
 * carries error messages. Point lists go through ListCompare, which can try every cyclic rotation
 * of the second list and, if asked, the same list reversed. GetComparePoint or
 * GetL2DistanceCompare supply the check for each pair of elements. Dictionary comparisons match
 * values by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Numerics;
using System.Windows;
using System.Collections.Immutable;
using System.Xml.Linq;
using SYTAREX.Services.Extensions;
using MoreLinq;

namespace ZennoRia.RegressionTesting
{
	public static class Helpers
	{

		public static Point3D SwapYZ(this Point3D point)
		{
			// Returns a new point with Y and Z exchanged, so (1, 2, 3) becomes (1, 3, 2).
			return new Point3D(point.X, point.Z, point.Y);
		}

		#region JSON

		public static JObject ToJSON(Dictionary<string, Point2D[]> vals) => JObject.FromObject(vals);
		public static JObject ToJSON(Dictionary<string, double[]> vals) => JObject.FromObject(vals);
		public static JObject ToJSON(Dictionary<string, string> vals) => JObject.FromObject(vals);

		/// <summary>
		/// Wraps a single string under the key "item1", which StringFromJSON reads back.
		/// </summary>
		public static JObject ToJSON(string val) => ToJSON(new Dictionary<string, string> { { "item1", val } });

		public static JObject EmptyObject() => JObject.FromObject(new { EmptyObject = true });

		/// <summary>
		/// Each property is expected to hold a JArray, whose elements are converted to T.
		/// </summary>
		public static Dictionary<string, T[]> ArraysFromJSON<T>(JObject obj) => obj.Properties().ToDictionary(prop => prop.Name, prop => ((prop.Value as JArray)!).Values<T>().ToArray());
		public static Dictionary<string, string> StringsFromJSON(JObject obj) => obj.Properties().ToDictionary(prop => prop.Name, prop => prop.Value?.ToString() ?? "");

		/// <summary>
		/// Throws KeyNotFoundException when the object has no "item1" property.
		/// </summary>
		public static string StringFromJSON(JObject obj) => StringsFromJSON(obj)["item1"];
		#endregion

		#region Comparison


		/// <summary>
		/// Euclidean distance between two arrays of equal length: [0,0] and [3,4] give 5.
		/// </summary>
		public static double Distance(this double[] a, double[] b)
		{
			if (a.Length != b.Length) throw new ArgumentException("length mismatch");
			double ds = 0;
			for (var i = 0; i < a.Length; i++)
			{
				var d = a[i] - b[i];
				ds += d * d;
			}
			return Math.Sqrt(ds);
		}

		public static Func<double[], double[], bool> GetL2DistanceCompare(double tolerance)
		{
			return ((o, n) =>
			{
				if (o.Length != n.Length) return false;
				var len = o.Length;
				// Each slot must agree on being +infinity, -infinity or NaN. If both arrays hold
				// NaN in the same slot, the distance below is NaN, and NaN > tolerance is false,
				// so the pair passes.
				var testers = new Func<double, bool>[] { double.IsPositiveInfinity, double.IsNegativeInfinity, double.IsNaN };
				foreach (var tester in testers)
				{
					for (int i = 0; i < len; i++) if (tester(o[i]) != tester(n[i])) return false;
				}


				var l2dist = o.Distance(n);
				// The tolerance is inclusive here, whereas GetComparePoint requires a strictly
				// smaller distance.
				if (l2dist > tolerance) return false;
				return true;
			});
		}

		public static Func<Point2D, Point2D, CompareResult> GetComparePoint(double tolerance)
		{
			return ((a, b) =>
			{
				if (a == null && b == null) return CompareResult.Success;
				if (a == null || b == null) return new CompareResult("ComparePoint: a or b null");
				var dist = a.DistanceTo(b);
				// The check is strict, so a tolerance of 0 rejects every pair of non-null points,
				// even identical ones.
				if (dist < tolerance) return CompareResult.Success;
				return new CompareResult($"ComparePoint: {a}, {b}  dst: {dist}");
			});
		}
		public static CompareResult PointListCompare(Dictionary<string, double[]> vals, Dictionary<string, double[]> otherVals, bool allowOffset, bool allowBackwards, double tolerance)
		{
			var unmatched = vals.FuzzyEqual_L2Norm(otherVals, tolerance);
			// Both dictionaries become lists of values sorted by key, so values pair up by their
			// rank in key order and not by key name. For example, keys {a, b} against {c, d} pair
			// a with c.
			var otValsArr = otherVals.OrderBy(x => x.Key).Select(x => x.Value).ToList();
			var valsArr = vals.OrderBy(x => x.Key).Select(x => x.Value).ToList();
			// The otherVals list is passed first, so rotation and reversal are applied to the vals
			// list.
			return ListCompare<double[]>((v, w) => GetL2DistanceCompare(tolerance)(v, w) ? CompareResult.Success : new CompareResult("PointListCompare dst"), otValsArr, valsArr, allowOffset, allowBackwards);
		}
		public static CompareResult oldPointListCompare(JObject other, Dictionary<string, double[]> vals, bool allowOffset, bool allowBackwards, double tolerance)
		{
			// Parses the stored JSON into arrays, then compares the same way as the dictionary
			// overload.
			var otherVals = ArraysFromJSON<double>(other);
			var unmatched = vals.FuzzyEqual_L2Norm(otherVals, tolerance);
			var otValsArr = otherVals.OrderBy(x => x.Key).Select(x => x.Value).ToList();
			var valsArr = vals.OrderBy(x => x.Key).Select(x => x.Value).ToList();
			return ListCompare<double[]>((v, w) => GetL2DistanceCompare(tolerance)(v, w) ? CompareResult.Success : new CompareResult("PointListCompare dst"), otValsArr, valsArr, allowOffset, allowBackwards);
		}
		public static CompareResult PointListCompare(IEnumerable<Point2D> a, IEnumerable<Point2D> b, bool allowOffset, bool allowBackwards, double tolerance)
		{
			return ListCompare<Point2D>(GetComparePoint(tolerance), a, b, allowOffset, allowBackwards);
		}

		/// <summary>
		/// Both lists must have the same count. Two empty lists match.
		/// </summary>
		public static CompareResult ListCompare<T>(Func<T, T, CompareResult> compare, IEnumerable<T> a, IEnumerable<T> b, bool allowOffset, bool allowBackwards)
		{
			var alst = a.ToList();
			var blst = b.ToList();
			if (alst.Count != blst.Count) return new CompareResult($"PointListCompare : {alst.Count} != {blst.Count}");
			var n = alst.Count;
			if (n == 0) return CompareResult.Success;
			// Walks both lists in step, starting a at ia and b at ib and wrapping modulo n. It
			// returns the result of the first pair that fails.
			CompareResult ace(int ia, int ib)
			{
				for (int i = 0; i < alst.Count; i++)
				{
					var a = alst[(ia + i) % n];
					var b = blst[(ib + i) % n];
					var cmpp = compare(a, b);
					if (cmpp.HasErrors) return cmpp;
				}
				return CompareResult.Success;
			}


			if (allowOffset)
			{
				CompareResult last = null;
				// Tries each rotation of b. For example, a=[p,q,r] and b=[r,p,q] match at i=1,
				// because a[0]=p meets b[1]=p.
				for (int i = 0; i < n; i++)
				{
					last = ace(0, i);
					if (!last.HasErrors) return last;
				}
				// Retries the reversed b with offsets allowed, but passes allowBackwards as false,
				// so the recursion goes only one level deep. Without that retry, the error from
				// the last rotation is returned.
				if (allowBackwards) return ListCompare<T>(compare, a, blst.AsEnumerable().Reverse(), true, false);
				return last;
			}
			else
			{
				var firstTry = ace(0, 0);
				// Without offsets, the reversed retry pairs a[0] with b's last element, and so on.
				if (firstTry.HasErrors && allowBackwards) return ListCompare<T>(compare, a, blst.AsEnumerable().Reverse(), false, false);
				return firstTry;
			}
		}

		public static CompareResult ObjCompareExact(JObject other, JObject me)
		{
			// Compares the serialized text, so property order and formatting both affect the
			// result.
			if (other.ToString() == me.ToString()) return CompareResult.Success;
			return new CompareResult(new string[] { "CompareExact: " + me.ToString() + " != " + other.ToString() });
		}

		public static CompareResult ObjCompare_L2(Dictionary<string, double[]> vals, Dictionary<string, double[]> otherVals, double tolerance)
		{
			var unmatched = vals.FuzzyEqual_L2Norm(otherVals, tolerance);
			if (unmatched.Length > 0) return new CompareResult(unmatched);
			return CompareResult.Success;
		}

		public static CompareResult ObjCompare_Exact(JObject other, string val)
		{
			var otherVal = StringFromJSON(other);
			if (otherVal == val) return CompareResult.Success;
			return new CompareResult(new string[] { "CompareExact: " + val + " != " + other.ToString() });

		}

		public static CompareResult ObjCompare_Exact(Dictionary<string, double[]> vals, Dictionary<string, double[]> otherVals, bool allowMissing)
		{
			// Without allowMissing, a key on only one side makes the union larger than at least
			// one of the two dictionaries, and that is reported as a key mismatch.
			var keys = Enumerable.ToHashSet(vals.Keys.Union(otherVals.Keys));
			if (!allowMissing)
				if (keys.Count != otherVals.Count || keys.Count != vals.Count)
					return new CompareResult($"CompareExact,double[]: key mismatch, {vals.Count} != {otherVals.Count} , {String.Join(",", vals.Keys)}  ;  {String.Join(",", otherVals.Keys)}");
			var ls = new List<string>();
			foreach (var key in keys)
			{
				// With allowMissing, keys that exist on only one side are skipped silently.
				if (vals.ContainsKey(key) && otherVals.ContainsKey(key))
				{
					var arr1 = vals[key];
					var arr2 = otherVals[key];

					// Arrays of different length under the same key are reported as a mismatch.
					if (arr1.Length != arr2.Length)
					{
						ls.Add($"CompareExact,double[]: {key} length {arr1.Length} != {arr2.Length}");
						continue;
					}


					bool nequal = false;
					// Uses exact equality, so a NaN entry never equals itself and is always
					// reported.
					for (int i = 0; i < arr1.Length; i++) if (arr1[i] != arr2[i]) nequal = true;

					// Collects every key that differs instead of stopping at the first one.
					if (nequal) ls.Add($"CompareExact,double[]: {key} , {String.Join(",", arr1)}  ;  {String.Join(",", arr2)}");
				}
			}

			if (ls.Count == 0) return CompareResult.Success;
			return new CompareResult(ls.ToArray());

		}

		public static CompareResult ObjCompare_Exact(Dictionary<string, string> vals, Dictionary<string, string> otherVals, bool allowMissing)
		{
			var keys = Enumerable.ToHashSet(vals.Keys.Union(otherVals.Keys));

			if (!allowMissing)
				if (keys.Count != otherVals.Count || keys.Count != vals.Count)
					return new CompareResult($"CompareExact,string[]: key mismatch, {vals.Count} != {otherVals.Count} , {String.Join(",", vals.Keys)}  ;  {String.Join(",", otherVals.Keys)}");
			var ls = new List<string>();
			foreach (var key in keys)
			{
				if (vals.ContainsKey(key) && otherVals.ContainsKey(key))
				{
					// Plain string equality, which is ordinal and case-sensitive.
					if (vals[key] != otherVals[key]) ls.Add($"CompareExact,string[]: {key} , {vals[key]} != {otherVals[key]}");
				}
			}

			if (ls.Count == 0) return CompareResult.Success;
			return new CompareResult(ls.ToArray());
		}
		#endregion






	}





}
