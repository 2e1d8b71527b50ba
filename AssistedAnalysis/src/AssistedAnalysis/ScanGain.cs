/*
 * Represents a gain setting together with a type that records which of its total, reference and
 * scanning parts are known; unknown parts hold NaN. Instances come from the factory methods or the
 * Unknown instance, while Json.NET builds them through the private constructor.
 */
using MathUtils;
using Newtonsoft.Json;

namespace AssistedAnalysis
{
    public class ScanGain
    {
        public enum ScanGainTypes
        {
            Unknown, ReferenceGainAndScanningGain, ReferenceGainOnly, ScanningGainOnly, TotalGainOnly
        }

        public double TotalGain { get; }
        public double ReferenceGain { get; }
        public double ScanningGain { get; }
        /// <summary>
        /// Json.NET matches constructor parameters to JSON properties by name, case-insensitively,
        /// which is how the read-only properties are restored.
        /// </summary>
        [JsonConstructor]
        private ScanGain(double totalGain, double referenceGain, double scanningGain, ScanGainTypes ScanGainType)
        {
            TotalGain = totalGain;
            ReferenceGain = referenceGain;
            ScanningGain = scanningGain;
            this.ScanGainType = ScanGainType;
        }
        /// <summary>
        /// Check these flags instead of comparing values, since NaN never equals itself.
        /// </summary>
        public bool HasTotalGain => ScanGainType == ScanGainTypes.TotalGainOnly || ScanGainType == ScanGainTypes.ReferenceGainAndScanningGain;
        public bool HasScanningGain => ScanGainType == ScanGainTypes.ScanningGainOnly || ScanGainType == ScanGainTypes.ReferenceGainAndScanningGain;
        public bool HasReferenceGain => ScanGainType == ScanGainTypes.ReferenceGainOnly || ScanGainType == ScanGainTypes.ReferenceGainAndScanningGain;

        /// <summary>
        /// A public mutable field, so changing it changes what the Has flags report without
        /// touching the stored values.
        /// </summary>
        public ScanGainTypes ScanGainType;

        public static readonly ScanGain Unknown = new ScanGain(double.NaN, double.NaN, double.NaN, ScanGainTypes.Unknown);

        public static ScanGain FromTotalGain(double totalGain)
        {
            return new ScanGain(totalGain, double.NaN, double.NaN, ScanGainTypes.TotalGainOnly);
        }
        public static ScanGain FromRefAndScanGain(double referenceGain, double scanningGain)
        {
            // The total is the sum, so a reference gain of 40 and a scanning gain of 6 give a
            // total of 46.
            return new ScanGain(referenceGain + scanningGain, referenceGain, scanningGain, ScanGainTypes.ReferenceGainAndScanningGain);
        }

    }
}
