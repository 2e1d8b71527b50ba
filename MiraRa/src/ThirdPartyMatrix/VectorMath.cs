/*
 * Adds a size-checked dot product, element-wise addition and subtraction, and a squared length and
 * squared distance to a double vector built on Vector<double>. Each two-vector operation throws
 * ArgumentException when the counts differ.
 */
using System;

namespace ThirdPartyMatrix {
    public class VectorD: Vector<double> {
        public VectorD(System.Collections.Generic.IEnumerable<double> items) : base(items) {
        }

        public VectorD(int n, double defaultValue = 0.0) : base(n, defaultValue) {
        }

        /// <summary>
        /// Two empty vectors give a dot product of 0.
        /// </summary>
        public static double Dot(VectorD a, VectorD b) {
            if (a.Count != b.Count){
                throw new System.ArgumentException("a.Count!=b.Count");
            }
            double sum = 0.0d;
            for (int i = 0; i < a.Count; i++) {
                sum += a[i] * b[i];
            }
            return sum;
        }

        public static VectorD operator +(VectorD a, VectorD b) {
            if (a.Count != b.Count) {
                throw new System.ArgumentException("a.Count!=b.Count");
            }
            // Writes only into a new vector, leaving a and b unchanged.
            VectorD result = new VectorD(a.Count, 0.0);
            for (int i = 0; i < a.Count; i++) {
                result[i] = a[i] + b[i];
            }
            return result;
        }

        public static VectorD operator -(VectorD a, VectorD b) {
            if (a.Count != b.Count) {
                throw new System.ArgumentException("a.Count!=b.Count");
            }
            VectorD result = new VectorD(a.Count, 0.0);
            for (int i = 0; i < a.Count; i++) {
                result[i] = a[i] - b[i];
            }
            return result;
        }


        /// <summary>
        /// Returns the sum of squared components with no square root, so (3,4) gives 25, not 5.
        /// </summary>
        public double Magnitude() {
            double sum = 0;
            for (int i = 0; i < Count; i++) {
                sum += _items[i]*_items[i];
            }
            return sum;
        }


        /// <summary>
        /// Computes distance between two points.
        /// </summary>
        /// <param name="a">First Point</param>
        /// <param name="b">Second point</param>
        /// <returns>Squared distance value.</returns>
        public static double Distance(VectorD a, VectorD b) {
            // The count check runs here, before the subtraction operator repeats the same check.
            if (a.Count != b.Count) {
                throw new System.ArgumentException("a.Count!=b.Count");
            }
            // Through Magnitude the result is squared: a (1,2) and b (4,6) differ by (-3,-4),
            // giving 25.
            return (a - b).Magnitude();
        }
    }
    
}
