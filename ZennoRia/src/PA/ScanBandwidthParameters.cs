using System.Collections.Generic;

namespace ZennoRia.PA
{
    /// <summary>
    /// Figures for estimating the data rate and sampling needs of a scan.
    /// </summary>
    public class ScanBandwidthParameters
    {
        /// <summary>
        /// Keyed by integer IDs, unlike the string keys used for channel mappings.
        /// </summary>
        public Dictionary<(int TransducerID, int FaceID), int> SamplePointsPerAscan; // Sampling points per AScan for a given Transducer/Face pair.
        public double BitsPerScanPosition; // In a DAQ, this is the number of bits needed for this faces on this transducer at this scan position
        public double BitsPerSecond;       // Data rate requirement -- bits per second in total.
        public int NumAscans;
        public int BitDepth;

        public double ScanPRF; // Scans per second
        public double AScanPRF; // Ascans per second
        public double SamplingFrequency_Mhz;
    }
}
