/*
 * Holds a probe's wedge outline and transducer base line after moving them into the probe's
 * back-bottom frame. It exposes read-only angle, deflection and exit-delta values plus normal and
 * deflected beam paths, and can find the temperature cell that contains a point.
 */
using System;
using System.Linq;

using MiraRa;
using ZennoRia.PA;
using MathUtils;


namespace ZennoRia.Modules.HighTemp
{
	class HighTempRenderer
	{
		const string TAG_NORMAL_BEAM = "NORMAL_BEAM";
		const string TAG_CORRECTED_BEAM = "CORRECTED_BEAM";

		PAProbe _probe;
		esgPolygon pgWedgeOutline;
		esgLine lnTransducerBase;

		double _AngleIncident;
		public double IncidentAngle { get { return _AngleIncident; } }

		double _AngleDeflected;
		public double DeflectedAngle { get { return _AngleDeflected; } }


		double _Deflection;
		public double Deflection { get { return _Deflection; } }
		
		double _Delta;
		public double ExitDelta { get { return _Delta; } }

		esgRayTrace ray = new esgRayTrace();
		private esgLine _beamNormal;

		private BeamTree _beamDeflected;


		public esgLine BeamNormal { get { return _beamNormal;  } }
		/// <summary>
		/// Null until a deflected beam tree is set; otherwise the shear path taken from that tree.
		/// </summary>
		public esgPolyline BeamDeflected { get { return _beamDeflected == null ? null : _beamDeflected.GetShearBeamPath(); } }




		public void Init(PAProbe Probe)
		{
			_probe = Probe;

			// The same inverse matrix is applied to both the wedge outline and the base line, so
			// the two share one frame.
			Matrix2 BackBottomTransform = _probe.GetBackBottomTransformMatrixInverse();

			pgWedgeOutline = _probe.Wedge.SideViewOutline(false);
			pgWedgeOutline.Transform(BackBottomTransform);

			lnTransducerBase = _probe.TransducerBaseLine();
			lnTransducerBase.Transform(BackBottomTransform);

		}

		TemperatureCell FindCell(esgPoint center,esgLayer CellLayer)
		{
			// Returns the first TemperatureCell in layer order that contains the point; other
			// graphics are skipped, and null means no cell contains it.
			foreach (esgGraphic g in CellLayer)
			{
				if (g is TemperatureCell)
				{
					TemperatureCell tc = (TemperatureCell)g;
					if (tc.Contains(center)) return tc;
				}
			}
			return null;
		}
	}
}
