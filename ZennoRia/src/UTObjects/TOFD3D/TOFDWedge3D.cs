/*
 * Adapts the traditional wedge model to TOFD by handing wedge lookup and transducer placement to
 * the probe's TOFDProbe3D, which must be the probe's Probe3D.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using ZennoRia.TOFD;
using ZennoRia.UTObjects.Traditional;
using System;

namespace ZennoRia.UTObjects.TOFD3D
{
	public class TOFDWedge3D : UTWedge3D
	{
		private readonly TOFDProbe _probe;

		public TOFDWedge3D(TOFDProbe probe, Func<Transformation> getProbeToWedgeTransform)
			: base(probe, getProbeToWedgeTransform)
		{
			_probe = probe;
		}

		protected override UTWedge GetUTWedgeHack()
		{
			return (_probe.Probe3D as TOFDProbe3D).GetUTWedgeHack();
		}

		public override Transformation WedgeTransducerTransformation => (_probe.Probe3D as TOFDProbe3D).GetTransducerTransform();
	}
}
