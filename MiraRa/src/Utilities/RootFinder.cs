/*
 * Finds a root of f by Newton's iteration from x0, accepting x when |f(x)| < tol and returning NaN
 * if maxIter steps do not reach that.
 */
using MathNet.Numerics;
using System;

namespace MiraRa.Utilities {
    public static class RootFinder {
        public static double NewtonsMethod(Func<double, double> f, Func<double, double> df,
            double x0, double tol = 0.00001, int maxIter = 100) {
            double minNegative = -1 * tol;
            for (int i = 0; i < maxIter; i++) {
                double fval = f(x0);
                if (fval < tol && fval > minNegative) return x0;
                x0 -= fval / df(x0);
            }
            return double.NaN;
        }
    }
}
