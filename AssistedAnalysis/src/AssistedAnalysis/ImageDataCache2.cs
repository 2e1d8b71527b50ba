using System;
using Newtonsoft.Json;

namespace AssistedAnalysis
{
    /// <summary>
    /// Keeps the values of a data volume as they are read, so building several images from the
    /// same volume reads each sample from the source only once. GetData folds the samples of a
    /// box with the operation along every axis that is not kept.
    /// The two delegates are not serialized; the owner sets them again after loading.
    /// </summary>
    public class ImageDataCache2<T> where T : struct
    {
        /// <summary>Number of samples along each axis.</summary>
        public int[] Dims;
        /// <summary>Number of axes of the volume; each index passed to _getDataValue has this many entries.</summary>
        public int Rank;
        /// <summary>Values read so far, flat in row-major order of Dims.</summary>
        public T[] Values;
        public bool[] Filled;

        [JsonIgnore, NonSerialized]
        public Func<int[], T> _getDataValue;
        [JsonIgnore, NonSerialized]
        public Func<T, T, T> _op;

        public ImageDataCache2() { }

        public ImageDataCache2(int[] dims, Func<int[], T> getDataValue, Func<T, T, T> op, int rank)
        {
            Dims = dims;
            Rank = rank;
            _getDataValue = getDataValue;
            _op = op;
            int n = 1;
            for (int i = 0; i < rank; i++) n *= dims[i];
            Values = new T[n];
            Filled = new bool[n];
        }

        int FlatIndex(int[] idx)
        {
            int f = idx[0];
            for (int i = 1; i < Rank; i++) f = f * Dims[i] + idx[i];
            return f;
        }

        /// <summary>
        /// The value at idx, read from the source the first time and from the cache after.
        /// </summary>
        public T GetValue(int[] idx)
        {
            int f = FlatIndex(idx);
            if (!Filled[f])
            {
                Values[f] = _getDataValue(idx);
                Filled[f] = true;
            }
            return Values[f];
        }

        /// <summary>
        /// An array over the kept axes (in the order of keptDims), sized to the whole volume along
        /// those axes and addressed by absolute indices. Each cell inside start..end (inclusive)
        /// holds the fold with the operation of the samples start..end along the other axes; the
        /// cells outside stay default.
        /// </summary>
        public Array GetData(int[] start, int[] end, int[] keptDims)
        {
            var lengths = new int[keptDims.Length];
            for (int k = 0; k < keptDims.Length; k++) lengths[k] = Dims[keptDims[k]];
            var result = Array.CreateInstance(typeof(T), lengths);
            var hasValue = Array.CreateInstance(typeof(bool), lengths);

            var idx = (int[])start.Clone();
            var outIdx = new int[keptDims.Length];
            while (true)
            {
                for (int k = 0; k < keptDims.Length; k++) outIdx[k] = idx[keptDims[k]];
                var v = GetValue(idx);
                if ((bool)hasValue.GetValue(outIdx))
                {
                    result.SetValue(_op((T)result.GetValue(outIdx), v), outIdx);
                }
                else
                {
                    result.SetValue(v, outIdx);
                    hasValue.SetValue(true, outIdx);
                }

                // Next index of the box, last axis fastest.
                int a = Rank - 1;
                while (a >= 0)
                {
                    if (idx[a] < end[a]) { idx[a]++; break; }
                    idx[a] = start[a];
                    a--;
                }
                if (a < 0) break;
            }
            return result;
        }
    }
}
