/*
 * Models a 2D shell bounded by an outer and an inner solid. A point is inside only when the outer
 * contains it and the inner does not, and the predicate decides per point which solid supplies the
 * surface normal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiraRa._3D.RayTracing
{
	public class TwoFaceShell2D : ISceneSolidObject2D
	{
		Func<esgPoint, bool> useInnerForSurfNorm;
		ISceneSolidObject2D outer, inner;

		public int RayTracePriority => UnderlyingEsg.RayTracePriority;
		/// <summary>
		/// Outer boundaries come first, followed by inner ones.
		/// </summary>
		public IEnumerable<esgGraphic> Boundaries => outer.Boundaries.Concat(inner.Boundaries);

		public esgGraphic UnderlyingEsg { get; }

		public bool ContainsPoint(esgPoint p)
		{
			if (inner.ContainsPoint(p))    // point inside the inner surface
			{
				return false;
			}
			return outer.ContainsPoint(p);
		}

		public esgRay2D SurfaceNormal(esgPoint p)
		{
			if (useInnerForSurfNorm(p))
			{
				return inner.SurfaceNormal(p);
			}

			return outer.SurfaceNormal(p);
		}

		public TwoFaceShell2D(ISceneSolidObject2D outer, ISceneSolidObject2D inner, esgGraphic underlyingEsg, Func<esgPoint, bool> useInnerForSurfNorm)
		{
			this.outer = outer;
			this.inner = inner;
			this.UnderlyingEsg = underlyingEsg;
			this.useInnerForSurfNorm = useInnerForSurfNorm;
		}
	}
}
