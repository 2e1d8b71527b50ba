/*
 * Holds A-scan amplitudes as a jagged float array indexed by slice, beam, then sample, along with
 * the scan parameters. It also keeps a second copy scaled by a user gain given in decibels. The
 * constructor and ReadAscans both end by rebuilding that gained copy, so ScanParams and the gain
 * multiplier must already be set when either runs. Callers read gained data through DataAt and the
 * A-scan getters, and raw data through DataAtNoGain. Binary writing and reading work on the raw
 * data only. Static helpers turn beam-ordered data into this layout, choose a lower sampling
 * frequency and resample a beam's samples by linear interpolation.
 */
using AssistedAnalysis;
using MathUtils;
using MathUtils.Geometry;
using NDTLib.Imaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace AssistedAnalysis
{
    public class BasicPAScanData : IPAScanProvider      
    {

        /// <summary>
        /// Builds a copy that keeps only samples above hardMin that are at least as large as both
        /// neighbours; ties count as peaks, and every other sample becomes 0. The first and last
        /// samples are compared with their single neighbour, so each A-scan needs at least two
        /// samples. Example with hardMin 0: [1,3,3,2] becomes [0,3,3,0]. The copy keeps the same
        /// UserGain, so its gained data is rebuilt from the peaks.
        /// </summary>
        public BasicPAScanData MakeWithPeaksOnly(float hardMin)
        {
            int sliceCount = OriginalData.Length;
            int numBeams = OriginalData[0].Length;
            int numSamples = OriginalData[0][0].Length;

            float[][][] data = new float[OriginalData.Length][][];

            for (int s = 0; s < data.Length; s++)
            {
                data[s] = new float[numBeams][];

                for (int b = 0; b < numBeams; b++)
                {
                    float[] newAscan = data[s][b] = new float[numSamples];
                    float[] originalAscan = OriginalData[s][b];

                    // The first sample has no left neighbour, so it only has to reach its right
                    // neighbour.
                    if (originalAscan[0] >= originalAscan[1] && originalAscan[0] > hardMin)
                        newAscan[0] = originalAscan[0];

                    for (int i = 1; i < numSamples - 1; i++)
                    {
                        float val = originalAscan[i];

                        if (val > hardMin && val >= originalAscan[i - 1] && val >= originalAscan[i + 1])
                            newAscan[i] = val;
                    }

                    // The last sample is the mirror case and only has to reach its left neighbour.
                    if (originalAscan[numSamples - 1] >= originalAscan[numSamples - 2] && originalAscan[numSamples - 1] > hardMin)
                        newAscan[numSamples - 1] = originalAscan[numSamples - 1];
                }
            }

            return new BasicPAScanData(ScanParams, data, UserGain, ScaleToPercentScreenHeight, AScanDataType);

        }


        // State 
        public double ScaleToPercentScreenHeight { get; protected set; }
        /// <summary>
        /// Gain in dB relative to the raw data; the constructor turns it into _userGainMult.
        /// </summary>
        public double UserGain { get; protected set; }                	
        public object AScanDataType { get; protected set; }
        public PAScanParameters ScanParams { get; protected set; }
        [NonSerialized]
        protected float[][][] OriginalData;
        /// <summary>
        /// Amplitudes multiplied by _userGainMult; when UserGain is 0 this is the same array object
        /// as OriginalData.
        /// </summary>
        protected float[][][] DataWithUserGain;

        // Values that depend on other state
        protected float _userGainMult { get; set; }
        
        public BasicPAScanData()
        { }


        /// <summary>
        /// Sizes the gained copy from ScanParams (SliceCount, Beams.Length, first beam's
        /// SampleCount) rather than from OriginalData, so the two must agree. At 0 dB no copy is
        /// made and the raw arrays are shared.
        /// </summary>
        private void BuildDataWithReferenceGain()
        {
            if (UserGain == 0)
            {
                DataWithUserGain = OriginalData;
                return;
            }

            DataWithUserGain = new float[ScanParams.SliceCount][][];

            int numSamples = ScanParams.Beams[0].SampleCount;
            for (int slice = 0; slice < ScanParams.SliceCount; slice++)
            {
                DataWithUserGain[slice] = new float[ScanParams.Beams.Length][];
                for (int ascan = 0; ascan < ScanParams.Beams.Length; ascan++)
                {
                    DataWithUserGain[slice][ascan] = new float[numSamples];
                    for (int samp = 0; samp < numSamples; samp++)
                        DataWithUserGain[slice][ascan][samp] = OriginalData[slice][ascan][samp] * (float)_userGainMult;
                }
            }
        }    

        public BasicPAScanData(PAScanParameters Parameters, float[][][] OriginalData, double UserGain, double ScaleToPercentScreenHeight, object AScanDataType)
        {
            ScanParams = Parameters;
            this.OriginalData = OriginalData;

            this.UserGain = UserGain;
            this.AScanDataType = AScanDataType;

            this.ScaleToPercentScreenHeight = ScaleToPercentScreenHeight;
            // Must come before BuildDataWithReferenceGain, which reads this multiplier.
            this._userGainMult = (float)Math.Pow(10, UserGain / 20.0);

            BuildDataWithReferenceGain();
        }

        /// <summary>
        /// Each argument left null keeps the current value, so AScanDataType cannot be cleared this
        /// way. A UserGain of 0 passed explicitly is still applied because the parameter is
        /// nullable. The result is a new instance whose gained data is rebuilt.
        /// </summary>
        public BasicPAScanData With(PAScanParameters Parameters = null, float[][][] Original = null, double? UserGain = null, double? ScaleToPercentScreenHeight = null, object AScanDataType = null)
        {
            return new BasicPAScanData(Parameters ?? ScanParams, Original ?? OriginalData,
                UserGain ?? this.UserGain, ScaleToPercentScreenHeight ?? this.ScaleToPercentScreenHeight, AScanDataType ?? this.AScanDataType);
        }





        // The three dimensions of the data are ( layer, transducer, sample )
        public int[] DataDimensions { get { if (DataWithUserGain != null) return new int[] { DataWithUserGain.Length, DataWithUserGain[0].Length, DataWithUserGain[0][0].Length }; else return null; } }
        public float[] GetSliceAscan(int sliceIndex, int beamIndex) { return DataWithUserGain[sliceIndex][beamIndex]; }
        /// <summary>
        /// Collects one beam's A-scan from every slice, giving an array of SliceCount arrays that
        /// share storage with the gained data.
        /// </summary>
        public float[][] GetAscansByBeamIndex(int ascanIndex) {
            return Enumerable.Range(0, ScanParams.SliceCount).Select(k => DataWithUserGain[k][ascanIndex]).ToArray();
        }

        public float DataAt(int sliceIndex, int ascanIndex, int sampleIndex) {
            return DataWithUserGain[sliceIndex][ascanIndex][sampleIndex];
        }

        /// <summary>
        /// The tuple holds (beam index, sample index).
        /// </summary>
        public float DataAt(int sliceIndex, (int, int) indexes)
        {
            return DataWithUserGain[sliceIndex][indexes.Item1][indexes.Item2];
        }

        /// <summary>
        /// Same indexing as the tuple DataAt, but reads the raw data without user gain.
        /// </summary>
        public float DataAtNoGain(int sliceIndex, (int, int) indexes)
        {
            return OriginalData[sliceIndex][indexes.Item1][indexes.Item2];
        }

        public float DataAtNoGain(int sliceIndex, int ascanIndex, int sampleIndex)
        {
            return OriginalData[sliceIndex][ascanIndex][sampleIndex];
        }

        public float[][] GetSliceAScans(int sliceIndex) { return DataWithUserGain[sliceIndex]; }
        /// <summary>
        /// Returns the internal gained array itself, not a copy.
        /// </summary>
        public float[][][] GetAllAScans() { return DataWithUserGain; }


        /// <summary>
        /// Writes raw floats in slice, then beam, then sample order, with the sizes taken from
        /// ScanParams, which is the layout ReadAscans expects. Disposing the BinaryWriter also
        /// closes the stream.
        /// </summary>
        public void WriteAscans(System.IO.Stream stream)
        {
            int numSamples = ScanParams.Beams[0].SampleCount;
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
            {
                for (int s = 0; s < ScanParams.SliceCount; s++)
                    for (int a = 0; a < ScanParams.Beams.Length; a++)
                        for (int samp = 0; samp < numSamples; samp++)
                            writer.Write(OriginalData[s][a][samp]);
            }
        }


        /// <summary>
        /// Reads floats in the order WriteAscans writes them and replaces OriginalData. ScanParams
        /// must describe the stored sizes, because the stream holds no header. The gained copy is
        /// then rebuilt with the existing multiplier.
        /// </summary>
        public void ReadAscans(System.IO.Stream stream)
        {
            int numSamples = ScanParams.Beams[0].SampleCount;
            OriginalData = new float[ScanParams.SliceCount][][];
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
            {
                for (int s = 0; s < ScanParams.SliceCount; s++)
                {
                    OriginalData[s] = new float[ScanParams.Beams.Length][];
                    for (int a = 0; a < ScanParams.Beams.Length; a++)
                    {
                        OriginalData[s][a] = new float[numSamples];
                        for(int samp = 0; samp < numSamples; samp++)
                            OriginalData[s][a][samp] = reader.ReadSingle();
                    }
                }
            }

            BuildDataWithReferenceGain();
        }

        /// <summary>
        /// Turns a list of beams, each holding [slice][sample], into [slice][beam][sample]. The
        /// slice count comes from the first beam. Sample arrays are placed by reference, not
        /// copied.
        /// </summary>
        public static float[][][] BuildDataFromDataOrderedByBeam(List<float[][]> listOfBeams)
        {
            float[][][] ret = new float[listOfBeams[0].Length][][];
            for(int s = 0; s <ret.Length; s++)
            {
                ret[s] = new float[listOfBeams.Count][];
                for(int a = 0; a < listOfBeams.Count; a++)
                {
                    ret[s][a] = listOfBeams[a][s];
                }
            }
            return ret;
        }



        // This is a quick and dirty calc. It does not actually do the raytracing.             
        public static double Resample(IEnumerable<PAScanBeam2D> beams, int maxResolutionX, int maxResolutionY)
        {
            double res_mm = PAScanBuilderParams.GetGridRes_mm(beams);
            BoundingBox2D bb = PAScanBuilderParams.CalcBoundingBox(beams);

            // Number of grid cells that span the bounding box in each direction.
            double xSREs = bb.LengthX / res_mm, zSREs = bb.LengthY / res_mm;

            double resRatioX = maxResolutionX / xSREs;
            double resRatioZ = maxResolutionY / zSREs;

            // The smaller ratio decides the result, so neither axis goes over its maximum.
            // Example: a box 100 mm wide with a 0.1 mm grid gives 1000 cells; maxResolutionX 500
            // gives 0.5. If the Z ratio is 2, the result is half the lowest beam sampling
            // frequency.
            double resRatio = Math.Min(resRatioX, resRatioZ);

            // No need to lower the sampling frequency, it's pretty low already. 
            double minSampFreq = beams.Min(beam => beam.SamplingFrequency_hz);

            if (resRatio > 1)
                return minSampFreq;

            return minSampFreq * resRatio;
        }

        /// <summary>
        /// Scales the sample spacing and sample count by new frequency over old frequency. Example:
        /// going from 100 MHz to 50 MHz gives a scale of 0.5, which doubles SampleResolution_s and
        /// turns 1001 samples into ceil(500.5) = 501.
        /// </summary>
        public static PAScanBeam2D ResampleBeam(PAScanBeam2D beam, double samplingFrequency_hz)
        {
            double scale = samplingFrequency_hz / beam.SamplingFrequency_hz;


            double smplRes = beam.SampleResolution_s / scale;
            int numSamples = (int)Math.Ceiling(beam.SampleCount * scale);
            return beam.With(SampleResolution_s: smplRes, SampleCount: numSamples);
        }

        /// <summary>
        /// Returns a function that resamples one A-scan for the beam. It throws
        /// ApplicationException if the input length differs from the beam's original SampleCount.
        /// </summary>
        public static Func<float[], float[]> ResampleBeamData(PAScanBeam2D beam, double samplingFrequency_hz)
        {
            PAScanBeam2D newBeam = ResampleBeam(beam, samplingFrequency_hz);

            double scale = samplingFrequency_hz / beam.SamplingFrequency_hz;
            

            return data =>
            {
                if (data.Length != beam.SampleCount) throw new ApplicationException();

                // Use a linear interpolation to resample
                var interp = MathNet.Numerics.Interpolate.Linear(Enumerable.Range(0, data.Length).Select(x => (double)x), data.Select(x => (double)x));
                float[] ret = new float[newBeam.SampleCount]; 

                for (int i = 0; i < ret.Length; i++)                
                {
                    // Output sample i lies at old index i/scale. With a scale of 0.5, output
                    // sample 3 is read at old position 6.
                    ret[i] = (float)interp.Interpolate(i / scale) + 0.01f;       
                }

                return ret;
            };
        }
    }
}
