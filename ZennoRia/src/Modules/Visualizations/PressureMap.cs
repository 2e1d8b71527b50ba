/*
 * Builds a frequency-weighted acoustic pressure map for a visualization. `_Run` first fills
 * `_samples` with a Gaussian weighting of frequencies around the probe frequency. It then runs a
 * `FermatHelper` for every solid geometry and beam path. Each solver callback adds weighted
 * `PolarBeamPressure` values into one interpolation-grid cell, so `_samples` must exist before any
 * solver runs. `PolarBeamPressure` scales the on-axis `PressureZ` result by a Bessel J1
 * directivity factor. After all paths are done, `_Run` adds the built graphics to the temp layer
 * and signals completion.
 */
using MiraRa;
using MiraRa.Utilities;
using TelmeTra;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using MathUtils;
using MathUtils.Geometry;
using NDTLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ZennoRia.Modules.Visualizations
{
	public class PressureMap : BeamPathVisualizationBase
	{
		protected List<BeamNodePath> _paths;
		Dictionary<double, double> _samples;
		esgLayer _debugdraw = new esgLayer("");

		/// <summary>
		/// Grid step shrinks as render quality rises: Low 2, Medium 1, High 0.5, UltraHigh 0.25.
		/// Any other quality value leaves `_gridSize` unchanged.
		/// </summary>
		public PressureMap()
		{
			switch (Controller.Options.RenderQuality)
			{
				case RenderQuality.Low:
					_gridSize = (2);
					break;

				case RenderQuality.Medium:
					_gridSize = (1);
					break;

				case RenderQuality.High:
					_gridSize = (.5);
					break;

				case RenderQuality.UltraHigh:
					_gridSize = (.25);
					break;
			}
		}

		public override XmlElement BuildXMLNode(XmlDocument doc)
		{
			XmlElement node = base.BuildXMLNode(doc);
			return node;
		}

		void debugdraw(esgGraphic gr) => _debugdraw.Add(gr);
		public override bool IsAnimation()
		{
			return false;
		}

		public override void _Run()
		{
			_paths = _pathsAndDelays.Select(x => x.Key).ToList();
			// Normal density centred on the probe frequency with a standard deviation of one
			// eighth of it; for a frequency of 5 the sigma is 0.625.
			Func<double, double> dist = x => Normal.PDF(_probeFrequency, _probeFrequency / 8, x);
			// 30 evenly spaced frequencies from half to one and a half times the probe frequency;
			// for 5 that is 2.5 to 7.5 in steps of 5/29.
			var freqs = Generate.LinearSpaced(30, _probeFrequency / 2, _probeFrequency * 3 / 2);
			_samples = freqs.ToDictionary(pos => pos, pos => dist(pos));
			// Progress total is the path count times the summed point count of every geometry's
			// base grid.
			_worker.Setup(_paths.Count * SolidGeometries.Values.Sum(x => x.grid0.Bounds.TotalPoints));

			foreach (var geom in SolidGeometries.Values)
			{
				var interpGrid = new InterpolationGrid(geom.grid0, false);
				geom.grids.Add(interpGrid);
				foreach (var path in _paths)
				{
					// The first segment's velocity is used for every pressure evaluation on this
					// path.
					var vel = path.GetSegmentVelocity(0);
					FermatHelper.OnCalculatedResult action = (path_, grid, p0, pm, p, gridp, time, timeCenterLine, distance, angleRadians) =>
					{
						// The new pressure is added to any value already stored in the cell, so
						// contributions from all paths accumulate; a cell with no known value
						// starts from 0.
						var index = grid.GetIndex(gridp);
						double val = 0;
						if (grid.ValueKnownAtIndex(index))
							val = grid.GetValueByIndex(index);
						foreach (var d in _samples.Keys)
						{
							// Each frequency's pressure is weighted by its Gaussian density,
							// giving a broadband sum rather than a single-frequency result.
							val += PolarBeamPressure(timeCenterLine, angleRadians, vel, d, _probeDiameter) * _samples[d];
						}
						grid.SetValueByIndex(index, val);
					};
					var fermat = new FermatHelper(geom.Refract, path, interpGrid, action, Controller.Document.SubjectPiece, _worker, geom.interfaceObject);
					fermat.DoFermat();
				}
			}

			var geoms = BuildGraphics();
			_myTempLayer.AddRange(geoms);
			_worker.ReportProgress(100);

			RenderComplete();
		}

		double PressureZ(double t, double velocity, double frequency = 2.25, double diameter = 24.5, double Initialpressure = 1)
		{
			// `arg1` is the square of half the diameter's transit time. `arg2 - t` is the extra
			// travel time from the disc edge compared with the centre, which drives the on-axis
			// interference term.
			var arg1 = diameter / velocity * (diameter / velocity) / 4;
			var arg2 = Math.Sqrt(arg1 + t * t);
			var arg3 = Math.PI * (frequency) * (arg2 - t);
			var callArg3 = Math.Sin(arg3);
			var ret1 = (double)(2 * Initialpressure * callArg3);
			return ret1;
		}

		//t = time
		//θ = angle //probe center wrt z
		double PolarBeamPressure(double t, double angleInRadians, double velocity, double frequency = 2.25, double diameter = 24.5, double initialpressure = 1)
		{
			// Wavelength in the same units as `velocity` divided by `frequency`.
			double wavelenght = velocity / frequency;
			double pressureZ = PressureZ(t, velocity, frequency, diameter, initialpressure);
			var sin1 = Math.PI * ((double)diameter / wavelenght) * Math.Sin(angleInRadians);
			// At zero angle the factor 2·J1(x)/x tends to 1, so the on-axis value is returned
			// directly instead of dividing by zero.
			if (sin1 == 0)
				return pressureZ;
			var b = MathUtils.SpecialFunctions.BesselJ1((double)sin1);
			double polarPressure = (double)(2 * pressureZ * b / sin1);
			return polarPressure;
		}

		List<esgGraphic> BuildGraphicsTest()
		{
			var geoms = new List<esgGraphic>();
			if (SolidGeometries == null || SolidGeometries.Count == 0) return geoms;

			var min = SolidGeometries.First().Value.grid0.MinValue;
			var max = SolidGeometries.First().Value.grid0.MaxValue;
			var prime = SolidGeometries[Controller.Document.SubjectPiece].grid0;
			var b = new ImgBackGround();
			b.BoundingRectangle = Controller.Document.SubjectPiece.BoundingRectangle();
			b.Border = b.BoundingRectangle.GetPolygon(1);
			b.grid0 = new InterpolationGrid((prime.Bounds.StepX), (prime.Bounds.StepY), b.BoundingRectangle, new Matrix2(), b.Border, 1);
			foreach (var point in prime.AllPoints)
			{
				var point2 = point;
				int n = 1;
				bool under = false;
				// Shifts the point up by the rectangle height until it falls inside the background
				// rectangle. Every other shift mirrors Y against the rectangle bottom. Only the
				// larger-magnitude value is kept.
				while (point2.Y > prime.Bounds.BottomLeft.Y && point2.Y < 0)
				{
					if (b.BoundingRectangle.ContainsPoint(point2))
					{
						if (under)
							point2.Y = (b.BoundingRectangle.Bottom - point2.Y);
						var oldpoint = b.grid0.CalcValue(point2);
						var oldVal = Math.Abs(oldpoint);
						var prime1 = prime.CalcValue(point) / n;
						var prime2 = Math.Abs(prime1);

						if (prime2 > oldVal)
							b.grid0.SetValue(point2.X, point2.Y, prime1);
						break;
					}
					point2.Y += b.BoundingRectangle.Height;
					under = !under;
				}
			}
			foreach (var geom in this.SolidGeometries.Values)
			{
				min = Math.Min(min, geom.grid0.MinValue);
				max = Math.Max(max, geom.grid0.MaxValue);
			}
			// A symmetric range of ±max magnitude centres zero pressure in the palette.
			var bound = Math.Max(Math.Abs(max), Math.Abs(min));
			TemperaturePaletteService.Palette = new ESPalette(StandardPalettes.Rainbow);
			TemperaturePaletteService.MinValue = -(float)bound;
			TemperaturePaletteService.MaxValue = (float)bound;
			Func<double, System.Drawing.Color> colorF = x => TemperaturePaletteService.ValueColor((float)x);
			SolidGeometries.Values.ToList().ForEach(geom =>
			{
				InterpolationGridGraphic graphic = new InterpolationGridGraphic(geom.grid0, colorF,300, 300, false, true);
				geoms.Add(graphic);
			});

			return geoms;
		}

		double oldPolarBeamPressure(double ZPosition, double Theta, double frequency = 2.25)
		{
			frequency = 5;
			double sp = 2.4;
			var WavelenghtSpecimen = sp / frequency;
			double DR = 25; //Transducer Diameter
			double Pr1;  //Relative pressure at angulo  [Pa]

			var pressureZ = oldPressureZ(ZPosition, 2.25);
			double km;
			km = (Math.PI * (DR / WavelenghtSpecimen) * Math.Sin(Theta));
			Pr1 = 2 * pressureZ * MathUtils.SpecialFunctions.BesselJ1(km) / km;
			return Pr1;
		}

		double oldPressureZ(double Zposition, double frequency = 2.25)
		{
			double amplitude;
			double kz;
			double DTr;
			double argX1, argX2, argX3;
			double tt;
			double Pr;
			double Plt = 2.4;

			amplitude = 1;
			DTr = 24.5;
			frequency = 5;
			kz = 3.14516 / (Plt / frequency);
			// `argX1` is the squared radius of the 24.5 disc. `argX2 - Zposition` is the path
			// difference between the disc edge and its centre to an axial point at `Zposition`.
			argX1 = DTr * DTr / 4;
			argX2 = Math.Sqrt((argX1) + (Zposition * Zposition));
			argX3 = kz * (argX2 - Zposition);
			tt = Math.Sin(argX3);
			Pr = 2 * amplitude * tt;
			return Pr;
		}
	}
}
