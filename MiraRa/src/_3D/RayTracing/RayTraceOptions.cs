/*
 * Holds the settings for tracing a beam: delegates that pick the geometry a trace may hit and
 * decide, at each hit, whether a reflected or refracted branch continues, plus optional forced
 * travel geometry, a parameter rewriter and flags. Two factory methods build stricter continuation
 * rules from a velocity mode. Clone is shallow, so copies share delegates and referenced geometry.
 */
using MathUtils;
using NDTLib;
using System;
using System.Collections.Generic;

namespace MiraRa._3D.RayTracing
{
	/// <summary>
	///   Configure the parameters for the tracing of the beam.
	/// </summary>
	public class RayTraceOptions
	{
		public delegate IEnumerable<IRayTraceable> GetUsableGeometryDelegate(RayTraceParameters pm);
		public delegate bool ShouldRayTraceDelegate(RayTraceParameters pm, RayTraceResult res, ReflectRefract reflectRefract, SoundModes soundMode, IRayTraceable intersectGeometry);
		

		public IRayTraceable ForceRefractTravelGeometry = null;
		public IRayTraceable ForceReflectTravelGeometry = null;

		public Func<RayTraceParameters, RayTraceParameters> ModifyRayTraceParameters = null;

		/// <summary>
		/// By default a branch continues only when a geometry was hit and that geometry can
		/// reflect, for a reflection, or refract, for a refraction.
		/// </summary>
		public ShouldRayTraceDelegate ShouldBeamRayTraceContinue = (a, b, reflectRefract, d, geom) => {
			
			return geom != null && (reflectRefract == ReflectRefract.Reflect ? geom.CanReflect : geom.CanRefract);
		};

		/// <summary>
		/// By default every geometry in the beam's scene is usable.
		/// </summary>
		public GetUsableGeometryDelegate GetUsableGeometry = (a) =>
		{
			return a.Beam.Scene.Geometry;
		};

		public bool AllowInfiniteBeams = true;
		public bool AllowRefractOutOfPiece = false;

		/// <summary>
		/// When Skip is 1, only refraction continues and the geometry is not checked: Shear and
		/// Compression also demand the matching sound mode, while Both and Custom accept either. On
		/// later legs a branch stops with no geometry, an absorbing one, or geometry or material
		/// unable to do the requested reflect or refract.
		/// </summary>
		public static ShouldRayTraceDelegate StandardShouldBeamTraceContinue(VelocityModes velocityMode) => (pm, res, reflectRefract, soundMode, geom) => {
			if (pm.Skip == 1)
			{
				if (velocityMode == VelocityModes.Shear)
				{
					return soundMode == SoundModes.Shear && reflectRefract == ReflectRefract.Refract;
				}
				else if (velocityMode == VelocityModes.Compression)
				{
					return soundMode == SoundModes.Compression && reflectRefract == ReflectRefract.Refract;
				}
				else if (velocityMode == VelocityModes.Both)
				{
					return reflectRefract == ReflectRefract.Refract;
				}
                else if (velocityMode == VelocityModes.Custom)
                {
                    return reflectRefract == ReflectRefract.Refract;
                }
			}
			else
			{
				if (geom == null || geom.UnderlyingEsg.AbsorbRay)
				{
					return false;
				}

				if (!geom.CanReflect && reflectRefract == ReflectRefract.Reflect)
				{
					return false;
				}

				if (!geom.CanRefract && reflectRefract == ReflectRefract.Refract)
				{
					return false;
				}

				if (!res.RayIntersectResult.MaterialInteraction.CanReflect && reflectRefract == ReflectRefract.Reflect)
				{
					return false;
				}
				if (!res.RayIntersectResult.MaterialInteraction.CanRefract && reflectRefract == ReflectRefract.Refract)
				{
					return false;
				}

				// Shear then needs Shear, Both or Custom, and compression needs Compression, Both
				// or Custom; for example, Shear mode at Skip 3 rejects a compression reflection
				// here.
				if (soundMode == SoundModes.Shear)
				{
					return velocityMode == VelocityModes.Shear || velocityMode == VelocityModes.Both || velocityMode == VelocityModes.Custom;
				}
				else if (soundMode == SoundModes.Compression)
				{
					return velocityMode == VelocityModes.Compression || velocityMode == VelocityModes.Both || velocityMode == VelocityModes.Custom;
				}
			}
			return false;
		};

		/// <summary>
		/// Same rules as the later-leg branch above, applied at every Skip, so the first leg is
		/// checked too and may reflect.
		/// </summary>
		public static ShouldRayTraceDelegate NoFirstRefractionStandardShouldBeamTraceContinue(VelocityModes velocityMode) => (pm, res, reflectRefract, soundMode, geom) => {
			if (geom == null || geom.UnderlyingEsg.AbsorbRay)
			{
				return false;
			}

			if (!geom.CanReflect && reflectRefract == ReflectRefract.Reflect)
			{
				return false;
			}

			if (!geom.CanRefract && reflectRefract == ReflectRefract.Refract)
			{
				return false;
			}

			if (!res.RayIntersectResult.MaterialInteraction.CanReflect && reflectRefract == ReflectRefract.Reflect)
			{
				return false;
			}
			if (!res.RayIntersectResult.MaterialInteraction.CanRefract && reflectRefract == ReflectRefract.Refract)
			{
				return false;
			}

			if (soundMode == SoundModes.Shear)
			{
				return velocityMode == VelocityModes.Shear || velocityMode == VelocityModes.Both || velocityMode == VelocityModes.Custom;
			}
			else if (soundMode == SoundModes.Compression)
			{
				return velocityMode == VelocityModes.Compression || velocityMode == VelocityModes.Both || velocityMode == VelocityModes.Custom;
			}
			return false;
		};

		public RayTraceOptions Clone() => MemberwiseClone() as RayTraceOptions;
	}
}
