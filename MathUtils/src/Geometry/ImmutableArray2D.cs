/*
 * Read-only two-dimensional view over a flat ImmutableArray in which element (i, j) sits at i *
 * Dim1 + j. One constructor adopts a flat array as given, so the caller must supply Dim0 * Dim1
 * elements in that order; the other builds it by calling f for each (i, j), with j varying
 * fastest.
 */
using System;
using System.Collections.Immutable;

namespace MathUtils.Geometry
{
    public struct ImmutableArray2D<T>
    {
        private readonly int dim0;
        private readonly int dim1;
        private readonly ImmutableArray<T> data1D;

        public readonly int Dim0 { get { return dim0; } }
        public readonly int Dim1 { get { return dim1; } }
        public readonly ImmutableArray<T> Data1D { get { return data1D; } }

        /// <summary>
        /// For Dim1 = 3, [2, 1] reads flat element 7.
        /// </summary>
        public T this[int i, int j]
        {
            get { return Data1D[i * this.Dim1 + j]; }
        }

        public ImmutableArray2D(int Dim0, int Dim1, ImmutableArray<T> Data1D)
        {
            this.dim0 = Dim0;
            this.dim1 = Dim1;
            this.data1D = Data1D;
        }

        public ImmutableArray2D(int Dim0, int Dim1, Func<int, int, T> f)
        {
            data1D = default(ImmutableArray<T>);
            this.dim0 = Dim0;
            this.dim1 = Dim1;
            var builder = ImmutableArray.CreateBuilder<T>(Dim0 * Dim1);
            for (int i = 0; i < Dim0; i++)
            {
                for (int j = 0; j < Dim1; j++)
                {
                    builder.Add(f(i, j));
                }
            }
            data1D = builder.ToImmutable();
        }
    }
}
