/*
 * Holds the error strings from one regression comparison, with two shared empty-error sentinels
 * that GetResults labels.
 */
namespace ZennoRia.RegressionTesting {
    public class CompareResult {
        /// <summary>
        /// Success and NotEvaluated hold equal empty arrays, so GetResults can tell them apart only
        /// by reference.
        /// </summary>
        public readonly static CompareResult Success = new CompareResult(new string[] { });
        public readonly static CompareResult NotEvaluated = new CompareResult(new string[] { });
        public string[] Errors;
        public CompareResult(string error) : this(new string[] { error }) { }
        public CompareResult(string[] errors) { Errors = errors; }
        public static CompareResult Missing(WorkspaceValue info) => new CompareResult(info.id + "  Missing");
        public string[] GetResults() { if (this == Success) return new string[] { "Success" }; else if (this == NotEvaluated) return new string[] { "Not Evaluated" }; else return Errors; }
        /// <summary>
        /// This is false for both sentinels.
        /// </summary>
        public bool HasErrors => Errors.Length != 0;
        public override string ToString() => base.ToString();
    }
}
