// Stand-in for Accord.Math.Optimization's NonlinearObjectiveFunction and NelderMead (Accord.NET), with
// the members ZennoRia UTObjects/PhasedArray/Beamsets/PABeamsetSolver3D.cs calls. The search itself is
// MathNet.Numerics' Nelder-Mead simplex.
using System;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Optimization;

namespace Accord.Math.Optimization
{
    /// <summary>A function of NumberOfVariables variables to be minimised.</summary>
    public class NonlinearObjectiveFunction
    {
        public NonlinearObjectiveFunction(int numberOfVariables, Func<double[], double> function)
        {
            NumberOfVariables = numberOfVariables;
            Function = function;
        }

        public int NumberOfVariables { get; }

        public Func<double[], double> Function { get; }
    }

    /// <summary>When the Nelder-Mead search stops.</summary>
    public class NelderMeadConvergence
    {
        /// <summary>Most evaluations of the function; 0 means no limit.</summary>
        public int MaximumEvaluations { get; set; }

        /// <summary>
        /// The search has converged when the function values at the simplex corners lie this close.
        /// MathNet.Numerics compares them relative to their size.
        /// </summary>
        public double AbsoluteFunctionTolerance { get; set; } = 1e-8;
    }

    /// <summary>
    /// Minimises a NonlinearObjectiveFunction with the Nelder-Mead simplex of MathNet.Numerics.
    /// </summary>
    public class NelderMead
    {
        readonly NonlinearObjectiveFunction function;

        public NelderMead(NonlinearObjectiveFunction function)
        {
            this.function = function;
            Solution = new double[function.NumberOfVariables];
        }

        public NelderMeadConvergence Convergence { get; } = new NelderMeadConvergence();

        /// <summary>The best point found by the last Minimize.</summary>
        public double[] Solution { get; private set; }

        /// <summary>
        /// Searches for a minimum starting from start. True when the search converged; when it
        /// ran out of evaluations the answer is false and Solution holds the best point evaluated.
        /// </summary>
        public bool Minimize(double[] start)
        {
            double[] best = (double[])start.Clone();
            double bestValue = double.PositiveInfinity;
            var objective = ObjectiveFunction.Value(v =>
            {
                double[] x = v.ToArray();
                double y = function.Function(x);
                if (y < bestValue)
                {
                    bestValue = y;
                    best = x;
                }
                return y;
            });
            int maxEvaluations = Convergence.MaximumEvaluations > 0 ? Convergence.MaximumEvaluations : int.MaxValue;
            var simplex = new NelderMeadSimplex(Convergence.AbsoluteFunctionTolerance, maxEvaluations);
            bool converged;
            try
            {
                var result = simplex.FindMinimum(objective, Vector<double>.Build.DenseOfArray(start));
                converged = result.ReasonForExit == ExitCondition.Converged;
            }
            catch (MaximumIterationsException)
            {
                converged = false;
            }
            Solution = best;
            return converged;
        }
    }
}
