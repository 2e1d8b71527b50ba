using MiraRa;
using MiraRa.Utilities;
using TelmeTra;
using MiraRa._3D;
using SYTAREX.Services.Extensions;
using MathUtils;
using MathUtils.Geometry;
using MoreLinq;
using NDTLib;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZennoRia.Modules.Visualizations
{
	
	public class NumericalAperture
	{
		/// <summary>
		/// Calculates simple polar beam path geometry from <paramref name="p0"/> to <paramref name="grid"/>
		/// </summary>
		/// <param name="reportProgress">Instance to report calculation progress for user feedback.  Can NOT be null.</param>
		/// <param name="setup">Calculation setup information</param>
		/// <param name="grid">Grid geometry and parameters</param>
		/// <param name="p0">Starting point for the beam path</param>
		/// <returns>2D array containing global parameters for each point in the <paramref name="grid"/></returns>
		public static double[,][] CalculateSimpleBeamPaths2D (IProgressReportProducer reportProgress, GridSolveSetup setup, TransformedGridArea grid, VPoint2D p0)
		{
			var result = new double[grid.NX, grid.NY][];
			if (reportProgress.CancelToken.IsCancellationRequested) return result;

			var start = p0;

			// start with the path vars
			int N = result.Length;
			int finished = 0;
			// Rows are split across threads; each cell is written by exactly one iteration, so the
			// array needs no lock, while the shared counter uses Interlocked.
			Parallel.For(0, grid.NX, new ParallelOptions { TaskScheduler = TaskWrapperStuff.MyScheduler }, ix =>
			{
				for (int a=0; a<grid.NY; a++)
				{						
					// On cancellation the partly filled result is still returned, with unfilled
					// cells left null.
					if (reportProgress.CancelToken.IsCancellationRequested) return;

					result[ix, a] = setup.SolveShortestPath(start, grid.PixelToWorld(ix, a));
					reportProgress.ReportPercentChanged(new MathUtils.Percent(Interlocked.Increment(ref finished), N));
				}
			}
			);
			return result;
		}

		/// <summary>
		/// Calculates simple polar beam path and time arrays from <paramref name="p0"/> to <paramref name="grid"/>
		/// </summary>
		/// <param name="reportProgress">Instance to report calculation progress for user feedback.  Can NOT be null.</param>
		/// <param name="setup">Calculation setup information</param>
		/// <param name="grid">Grid geometry and parameters</param>
		/// <param name="p0">Starting point for the beam path</param>
		/// <returns>0th element has path vars (2D array containing global parameters for each point in the <paramref name="grid"/>),
		/// 1st element has time array (array that contains time from <paramref name="p0"/> to each grid point in <paramref name="grid"/>
		/// </returns>
		public static (double[,][] Paths, double[,] Time) CalculateSimpleBeamPaths2DWithTime(IProgressReportProducer reportProgress, GridSolveSetup setup, TransformedGridArea grid, VPoint2D p0)
		{
			var result = new double[grid.NX, grid.NY][]; // result = path vars
			var times = new double[grid.NX, grid.NY]; // result = time vars

			if (reportProgress.CancelToken.IsCancellationRequested) return (result, times);

			// start with the path vars
			int N = result.Length;
			int finished = 0;
			Parallel.For(0, grid.NX, new ParallelOptions { TaskScheduler = TaskWrapperStuff.MyScheduler }, ix =>
			{
				// Unlike the paths-only version, this loop does not check for cancellation once
				// started.
				for (int a = 0; a < grid.NY; a++)
				{
					var end = grid.PixelToWorld(ix, a);
					result[ix, a] = setup.SolveShortestPath(p0, end);
					times[ix, a] = setup.CalcTime(p0, result[ix, a], end);
					reportProgress.ReportPercentChanged(new MathUtils.Percent(Interlocked.Increment(ref finished), N));
				}
			}
			);
			return (result, times);
		}

		/// <summary>
		/// Calculates a numerical aperture from simple 2D beam paths using the angle between rays.
		/// </summary>
		/// <param name="reportProgress"></param>
		/// <param name="curveIntersections">The 2nd curve (Beam Exit Surface).  Assumed to be in the beampath order</param>
		/// <param name="paths1">Array containing global path parameters from a single point to all points in the target area</param>
		/// <param name="paths2">Array containing global path parameters from a second point to all points in the target area</param>
		/// <param name="grid">Grid geometry and setup</param>
		/// <param name="start1">Starting point for array 1</param>
		/// <param name="start2">Starting point for array 2</param>
		/// <param name="indexOfRefraction"><seealso cref="CalcResult.NARelFactor"/></param>
		/// <returns>A 2D array holding the calculated numerical aperture values from each element to each point</returns>
		public static double[,] CalculateNumericalApertureFromPoints2D(IProgressReportProducer reportProgress, IList<ICurve2D> curveIntersections, double[,][] paths1, double[,][] paths2, TransformedGridArea grid, VPoint2D start1, VPoint2D start2, double indexOfRefraction = 1)
		{
			var result = new double[paths1.GetLength(0), paths1.GetLength(1)];
			if (reportProgress.CancelToken.IsCancellationRequested) return result;

			int N = result.Length;
			int finished = 0;
			// Maps a path's parameter for interface i to its point on that curve; only the first
			// interface is used below, giving the exit point of each ray.
			var getPoint = new Func<double[], int, VPoint2D>((ts, i) => curveIntersections[i].PointAtLength(ts[i]));
			Parallel.For(0, grid.NX, new ParallelOptions { TaskScheduler = TaskWrapperStuff.MyScheduler }, ix =>
			{
				for (int a = 0; a < grid.NY; a++)
				{
					if (reportProgress.CancelToken.IsCancellationRequested)	return;

					var ray1 = new VRay2D(start1, getPoint(paths1[ix, a], 0));
					var ray2 = new VRay2D(start2, getPoint(paths2[ix, a], 0));
					// The two rays from the element centres through their exit points meet near
					// the grid point; without an intersection the aperture is undefined and set to
					// NaN.
					bool inters = Intersect2D.Ray_Ray(ray1, ray2, out var pi);
					if(inters)
						result[ix, a] = Math.Abs(indexOfRefraction * Angles.Sin(VVector2D.AngleBetween(ray1.Point - pi, ray2.Point - pi)));
					else
					{
						result[ix, a] = double.NaN;
					}
					reportProgress.ReportPercentChanged(new MathUtils.Percent(Interlocked.Increment(ref finished), N));
				}
			}
			);
			return result;
		}

		public static double[,] CalculateNumericalAperture2D(IProgressReportProducer reportProgress, ZennoRia.PA.PATransducer transducer, (double Start, double Ending) apertureElements, PieceGeometry2D geoms, bool startOnBottomFace, BeamPathDescriptor piecePath, TransformedGridArea grid, double indexOfRefraction = 1)
		{
			var solverSetup = BuildSolverSetupForTopLineAndBottomLineBounces(transducer, geoms, startOnBottomFace, piecePath);
			// Null setup means one of the piece faces is missing; the caller gets null instead of
			// an array.
			if (solverSetup == null) return null;

// - Create starting points for the paths: center of the aperture elements
			var baseLine = transducer.Probe.TransducerBaseLine();
			// Element indices are scaled by the pitch to give positions along the probe base line;
			// fractional indices land between elements.
			var p1 = baseLine.PointAlongLine(apertureElements.Start * transducer.ElementPitch).ToVPoint2D();
			var p2 = baseLine.PointAlongLine(apertureElements.Ending * transducer.ElementPitch).ToVPoint2D();

// - Calculate the path vars from the path from each point to the target grid
			var solved1 = reportProgress.UseSubCalculation((repProg) => CalculateSimpleBeamPaths2D(repProg, solverSetup, grid, p1), Percent.Fifty).Item2.Result;
			var solved2 = reportProgress.UseSubCalculation((repProg) => CalculateSimpleBeamPaths2D(repProg, solverSetup, grid, p2), Percent.Fifty).Item2.Result;

			// calculate the aperture for each point in the target grid
			var aperture = CalculateNumericalApertureFromPoints2D(reportProgress, solverSetup.Curves, solved1, solved2, grid, p1, p2, indexOfRefraction);

			return aperture;
		}

		public static GridSolveSetup BuildSolverSetupForTopLineAndBottomLineBounces(ZennoRia.PA.PATransducer transducer, PieceGeometry2D geoms, bool startOnBottomFace, BeamPathDescriptor piecePath)
		{
			// Both faces are needed for the alternating bounce curves; null tells the caller no
			// setup could be built.
			if(geoms.TopLine_cw == null || geoms.BottomLine_cw == null) return null;

			// The prepended node is the segment inside the probe or wedge, so the first material
			// below is the probe's and every later one is the piece's.
			var path = piecePath.Prepend(BeamNodeDescriptor.RefractComp);
			var lines = startOnBottomFace ? new IOpenCurve2D[] { geoms.BottomLine_cw, geoms.TopLine_cw } : new IOpenCurve2D[] { geoms.TopLine_cw, geoms.BottomLine_cw };
			// One curve per interface, so path.Count - 1 of them, alternating between the two
			// faces to model bounces; e.g. four nodes starting on the top face give Top, Bottom,
			// Top.
			var curves = Enumerable.Range(0, path.Count - 1).Select(i => (ICurve2D)lines[i % 2]).ToImmutableList();

			var probeMat = transducer.Probe.Wedge?.Material?.RayTraceMaterial ?? transducer.Probe.Material?.RayTraceMaterial;
			if (probeMat == null || probeMat.VelocityLong==0) probeMat = new NDTMaterial("something", transducer.Probe.Velocity, transducer.Probe.Velocity, 1, 1, MaterialStates.Solid);

			var mats = Enumerable.Range(0, path.Count).Select(i => i==0 ? probeMat : geoms.Material.RayTraceMaterial).ToImmutableList();

			var setup = new GridSolveSetup(path, curves, mats);
			return setup;
		}

		public static List<esgGraphic> stuff = new List<esgGraphic>();

		/// <summary>
		/// Defines the problem that the fermat solver elements need to solve.  Responsible for setting up the child solvers (<see cref="PolarBeamSolver"/> and <see cref="SnellsLawSolver"/>)
		/// </summary>
		public class GridSolveSetup
		{		
			double[] Velocities;
			(double, double)[] Domains;
			Func<double, (double, double)>[] CurveFuncs;
			public BeamPathDescriptor Path { get; }
			public ImmutableList<ICurve2D> Curves { get; }
			public ImmutableList<NDTMaterial> Materials { get; }

			public GridSolveSetup(BeamPathDescriptor Path, ImmutableList<ICurve2D> Curves, ImmutableList<NDTMaterial> Materials)
			{
				// A path of N segments crosses N - 1 interfaces and needs one material per
				// segment; only shear and longitudinal modes map to a velocity.
				if (Curves.Count != Path.Count - 1) throw new ArgumentException();
				if (Path.Any(nd => nd.SoundMode != SoundModes.Shear && nd.SoundMode != SoundModes.Compression)) throw new ArgumentException();
				if (Materials.Count != Path.Count) throw new ArgumentException();
				this.Path = Path;
				this.Curves = Curves;
				this.Materials = Materials;

				// Velocity of each segment is chosen by that segment's sound mode, shear or
				// longitudinal, from the matching material.
				Velocities = Path.Select((nd, i) => nd.SoundMode == SoundModes.Shear ? (double)Materials[i].VelocityShear : Materials[i].VelocityLong).ToArray();
				Domains = Curves.Select(c => (c.DomainStart, c.DomainEnd)).ToArray();
				CurveFuncs = Curves.Select(c => new Func<double, (double, double)>(u => c.PointAt(u).ToValueTuple())).ToArray();
			}

			public IEnumerable<VPoint2D> CalcPoints(VPoint2D start, double[] ts, VPoint2D end) => new[] { start }.Concat(CalcPoints(ts)).Concat(new[] { end });

			public IEnumerable<VPoint2D> CalcPoints(double[] ts)
			{
				for (int i=0; i< ts.Length; i++)
				{
					var point = Curves[i].PointAt(ts[i]);
					yield return point;
				}
			}

			public double CalcTime(VPoint2D start, double[] ts, VPoint2D end)
			{
				double time = 0;
				var previous = start;
				int i = 0;
				// i is declared outside the loop so the last leg below can reuse its final value.
				for (; i < ts.Length; i++)
				{
					var point = Curves[i].PointAt(ts[i]);
					time += previous.Distance(point) / Velocities[i];
					previous = point;
				}
				// After the loop i equals ts.Length, so this uses the last segment's velocity for
				// the leg from the final interface point to the end point.
				time += previous.Distance(end) / Velocities[i];
				return time;
			}

			public double[] SolveShortestPath(VPoint2D p0, VPoint2D pn)
			{
				// Returns one curve parameter per interface for the least-time path, solved to a
				// tolerance of 1e-8 within at most 10000 iterations.
				return FermatSolvers.FermatSolveCurves((p0.X, p0.Y), (pn.X, pn.Y), Velocities, Domains, CurveFuncs, null, 1e-8, 10000);
			}
		}

		public static MiraRa.esgImage2 BuildImage(BoundingBox2D box, double[,] values, ESPalette palette)
		{
			// One pixel per grid value; SetPixels_YUp flips rows so a larger j is drawn higher.
			var bmp = new System.Drawing.Bitmap(values.GetLength(0), values.GetLength(1));
			bmp.SetPixels_YUp((i, j) => palette.ValueColor((float)values[i, j]));
			var g = new esgImage2(box.X1, box.Center.Y, box.X2, box.Center.Y, box.LengthY, bmp);
			return g;
		}
		public static MiraRa.esgImage2 BuildImage(MathUtils.Geometry.TransformedGridArea area, double[,] values, ESPalette palette)
		{
			var bmp = new System.Drawing.Bitmap(values.GetLength(0), values.GetLength(1));
			var mask = area.GridArea.OptionalMask;
			if (mask == null) bmp.SetPixels_YUp((i, j) => palette.ValueColor((float)values[i, j]));
			else bmp.SetPixels_YUp((i, j) => mask.Value[i, j] ? palette.ValueColor((float)values[i, j]) : System.Drawing.Color.Transparent);
			var box = area.GridArea.BoundingBox;
			var g = new esgImage2(box.X1, box.Center.Y, box.X2, box.Center.Y, box.LengthY, bmp);
			// The image is built in grid coordinates and then moved into world space.
			g.Transform(area.Transform2D);
			return g;
		}
	}
}
