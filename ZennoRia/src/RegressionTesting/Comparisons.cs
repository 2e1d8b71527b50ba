/*
 * Wraps values computed from a workspace into serializable WorkspaceValue objects and compares
 * them with values of the same kind from another run. The static helpers turn arrays, scalars,
 * point lists, strings and beam trees into keyed dictionaries and pick a comparison class: L2 for
 * tolerance-based numeric checks, the Exact classes for strict equality, and ClosedCurvePoints for
 * point loops. Each class's CompareTo checks the runtime type of the other value first; a mismatch
 * gives NotEvaluated when this value is optional and Missing otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ZennoRia.UTObjects;
using ZennoRia.RegressionTesting;
using MiraRa;
using MiraRa._3D;

namespace ZennoRia.RegressionTesting
{
    public static class Comparisons
    {
        /// <summary>
        /// Tolerance used by every tolerance-taking helper and constructor here when none is
        /// passed.
        /// </summary>
        public const double DefaultTolerance = 0.0001;

        /// <summary>
        /// Keys each point by its index formatted to at least four digits, so index 7 becomes
        /// "0007" and index 12345 stays "12345"; keys stay unique, and each value is the point's
        /// coordinate array.
        /// </summary>
        public static Dictionary<string, double[]> ToDict(this MathUtils.VPoint2D[] points) => points
            .Select((p, i) => (point: p, Idx: i))
            .ToDictionary(x => x.Idx.ToString("0000"), x => x.point.ToPoint2D().ToArray());

        /// <summary>
        /// Keeps the raw points; they become index-keyed dictionaries only when CompareTo runs.
        /// </summary>
        public static ClosedCurvePoints ClosedCurvePointsCompare(string id, MathUtils.VPoint2D[] vals, double tolerance = DefaultTolerance, bool optional = false) => new ClosedCurvePoints(id, vals, tolerance, optional);

        public static WorkspaceValue L2Compare(string id, Dictionary<string, double[]> vals, double tolerance = DefaultTolerance, bool optional = false) => new L2(id, vals, tolerance, optional);
        /// <summary>
        /// Wraps the array under the fixed key "single" so it goes through the same dictionary
        /// comparison as keyed data; the scalar overload below does the same with a one-element
        /// array.
        /// </summary>
        public static WorkspaceValue L2Compare(string id, double[] array, double tolerance = DefaultTolerance, bool optional = false) => L2Compare(id, new Dictionary<string, double[]>() { { "single", array } }, tolerance, optional);
        public static WorkspaceValue L2Compare(string id, double val, double tolerance = DefaultTolerance, bool optional = false) => L2Compare(id, new Dictionary<string, double[]>() { { "single", new double[] { val } } }, tolerance, optional);

        /// <summary>
        /// Passes allowMissingValues false explicitly; the scalar and int overloads get the same
        /// false from the constructor default. The int overload widens each element to double, so
        /// [1, 2] is stored as [1.0, 2.0].
        /// </summary>
        public static WorkspaceValue ExactCompare(string id, double[] array, bool optional = false) => new ExactDictDoubleArrays(id, new Dictionary<string, double[]>() { { "single", array } }, allowMissingValues: false, optional: optional);
        public static WorkspaceValue ExactCompare(string id, double val, bool optional = false) => new ExactDictDoubleArrays(id, new Dictionary<string, double[]>() { { "single", new double[] { val } } }, optional: optional);
        public static WorkspaceValue ExactCompare(string id, int[] array, bool optional = false) => new ExactDictDoubleArrays(id, new Dictionary<string, double[]>() { { "single", array.Select(x => (double)x).ToArray() } }, optional: optional);

        /// <summary>
        /// Keys every node returned by AllNodes(true) by its beam path descriptor text and compares
        /// node positions as 2D points with the default tolerance; ToDictionary throws if two nodes
        /// give the same descriptor text.
        /// </summary>
        public static WorkspaceValue BeamTreeCompare(string id, MiraRa.BeamTree bt, bool optional = false)
        {
            var dict = bt.AllNodes(true).ToDictionary(n => n.GetBeamPathDescriptor().ToString(), n => n.Point.ToPoint2D().ToArray());

            return L2Compare(id, dict, optional: optional);
        }
        public static WorkspaceValue BeamTreeCompare(string id, MiraRa._3D.BeamTree3D bt, bool optional = false)
        {
            // Points of the 3D tree go through Helpers.SwapYZ and a cast to devDept Point2D before
            // becoming arrays, and descriptors come from GetBeamPathDescriptor(false); duplicate
            // descriptors throw here as in the 2D overload.
            var dict = bt.AllNodes.ToDictionary(n => n.GetBeamPathDescriptor(false).ToString(), n => ((devDept.Geometry.Point2D)Helpers.SwapYZ(n.Point)).ToArray());

            return L2Compare(id, dict, optional: optional);
        }

        public static WorkspaceValue ExactCompare(string id, Dictionary<string, string> vals, bool allowMissingValues = false, bool optional = false) => new ExactDictString(id, vals, allowMissingValues, optional: optional);
        public static WorkspaceValue ExactCompare(string id, Dictionary<string, double[]> vals, bool allowMissingValues = false, bool optional = false) => new ExactDictDoubleArrays(id, vals, allowMissingValues, optional: optional);
        public static WorkspaceValue ExactCompare(string id, string val, bool optional = false) => new ExactString(id, val, optional: optional);

        /// <summary>
        /// Point-list value whose comparison is handed to Helpers.PointListCompare on index-keyed
        /// dictionaries from both sides, with two fixed true flags and this value's tolerance.
        /// </summary>
        public class ClosedCurvePoints : WorkspaceValue
        {
            public MathUtils.VPoint2D[] vals;

            /// <summary>
            /// The parameterless constructor lets Newtonsoft.Json create the object when reading
            /// type-tagged output; its fields are then filled from the JSON.
            /// </summary>
            public ClosedCurvePoints() { }

            public ClosedCurvePoints(string id, MathUtils.VPoint2D[] vals, double tolerance = DefaultTolerance, bool optional = false)
            {
                this.id = id;
                this.vals = vals;
                this.Tolerance = tolerance;
                this.IsOptional = optional;
            }

            public override CompareResult CompareTo(WorkspaceValue other)
            {
                // As with the other types, a mismatched or absent other value gives a Missing
                // result unless this value was marked optional.
                if (other is ClosedCurvePoints otherCurve)
                {
                    // This side's Tolerance is used; the tolerance stored in the other value is
                    // not consulted.
                    return Helpers.PointListCompare((vals as MathUtils.VPoint2D[]).ToDict(), otherCurve.vals.ToDict(), true, true, Tolerance);
                }
                else if (IsOptional) return CompareResult.NotEvaluated;
                else return CompareResult.Missing(this);
            }

        }

        /// <summary>
        /// Numeric dictionary value compared through Helpers.ObjCompare_L2 with the receiving
        /// object's Tolerance; in RegressionTesting.CompareTo the locally built value is the
        /// receiver, so its tolerance decides.
        /// </summary>
        public class L2 : WorkspaceValue
        {
            public Dictionary<string, double[]> vals;

            public L2() { }

            public L2(string id, Dictionary<string, double[]> vals, double tolerance = DefaultTolerance, bool optional = false)
            {
                this.id = id;
                this.vals = vals;
                this.Tolerance = tolerance;
                this.IsOptional = optional;
            }

            public override CompareResult CompareTo(WorkspaceValue other)
            {
                if (other is L2 otherL2)
                { 
                    return Helpers.ObjCompare_L2(this.vals, otherL2.vals, Tolerance);
                }
                else if (IsOptional) return CompareResult.NotEvaluated;
                else return CompareResult.Missing(this);
            }

        }

        public class ExactDictString : WorkspaceValue
        {
            public Dictionary<string, string> vals;
            /// <summary>
            /// Serialized with the value, but only the receiver's flag is forwarded to
            /// Helpers.ObjCompare_Exact in CompareTo.
            /// </summary>
            public bool AllowMissingValues = false;

            public ExactDictString() { }

            public ExactDictString(string id, Dictionary<string, string> vals, bool allowMissingValues = false, bool optional = false)
            {
                this.id = id;
                this.vals = vals;
                this.AllowMissingValues = allowMissingValues;
                this.IsOptional = optional;
            }

            public override CompareResult CompareTo(WorkspaceValue other)
            {
                if (other is ExactDictString otherL2)
                { 
                    return Helpers.ObjCompare_Exact(this.vals, otherL2.vals, AllowMissingValues);
                }
                else if (IsOptional) return CompareResult.NotEvaluated;
                else return CompareResult.Missing(this);
            }

        }

        /// <summary>
        /// Same flow as ExactDictString but for numeric arrays, still checked by exact equality
        /// through Helpers.ObjCompare_Exact rather than with a tolerance.
        /// </summary>
        public class ExactDictDoubleArrays : WorkspaceValue
        {
            public Dictionary<string, double[]> vals;
            public bool AllowMissingValues = false;

            public ExactDictDoubleArrays() { }

            public ExactDictDoubleArrays(string id, Dictionary<string, double[]> vals, bool allowMissingValues = false, bool optional = false)
            {
                this.id = id;
                this.vals = vals;
                this.AllowMissingValues = allowMissingValues;
                this.IsOptional = optional;
            }

            public override CompareResult CompareTo(WorkspaceValue other)
            {
                if (other is ExactDictDoubleArrays otherL2)
                { 
                    return Helpers.ObjCompare_Exact(this.vals, otherL2.vals, AllowMissingValues);
                }
                else if (IsOptional) return CompareResult.NotEvaluated;
                else return CompareResult.Missing(this);
            }

        }

        /// <summary>
        /// Single string compared with ==, so two nulls match; a difference yields one message
        /// holding both values, such as "CompareExact: a != b".
        /// </summary>
        public class ExactString : WorkspaceValue
        {
            public string val;

            public ExactString() { }

            public ExactString(string id, string val, bool optional = false)
            {
                this.id = id;
                this.val = val;
                this.IsOptional = optional;
            }

            public override CompareResult CompareTo(WorkspaceValue other)
            {
                if (other is ExactString otherL2)
                { 
                    if (otherL2.val == val) return CompareResult.Success;
                    else return new CompareResult(new string[] { $"CompareExact: {val} != {otherL2.val}"} );
                }
                else if (IsOptional) return CompareResult.NotEvaluated;
                else return CompareResult.Missing(this);
            }

        }


    }

}
