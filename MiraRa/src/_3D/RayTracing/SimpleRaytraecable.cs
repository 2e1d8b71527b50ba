/*
 * Builds a ray-traceable object from delegates. Containment and ray hits are whatever the supplied
 * functions return, while priority, material, name and the refract and reflect flags come from the
 * graphic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using MiraRa.Utilities;
using MathUtils;
using NDTLib;
using devDept.Eyeshot.Entities;
using SYTAREX.Services.Extensions;

namespace MiraRa._3D.RayTracing
{
	public class SimpleRaytraecable : IRayTraceable
	{
		esgGraphic _baseEsg;
		bool hasVolume;
		Func<Point3D, bool> containsPoint;
		Func<ImmutableRay3D, IEnumerable<RayIntersectResult>> rayIntersect_NormalRays;
		IEnumerable<Entity> debugEntities;

		public SimpleRaytraecable(esgGraphic graphic, bool hasVolume, Func<Point3D, bool> containsPoint, Func<ImmutableRay3D, IEnumerable<RayIntersectResult>> rayIntersect_NormalRays, IEnumerable<Entity> debugEntities = null)
		{
			this._baseEsg = graphic;
			this.hasVolume = hasVolume;
			this.containsPoint = containsPoint;
			this.rayIntersect_NormalRays = rayIntersect_NormalRays;
			// A null debug list becomes an empty sequence, so DebugEntities never yields null.
			this.debugEntities = debugEntities ?? Enumerable.Empty<Entity>();
		}

		public int RaytracePriority => _baseEsg.RayTracePriority;

		public SceneMaterial GetMaterial(Point3D point)
		{
			return _baseEsg.Material;
		}

		public bool CanRefract => _baseEsg.Refractive;
		public bool CanReflect => _baseEsg.Reflective;
		public esgGraphic UnderlyingEsg => _baseEsg;

		public string DebugName => _baseEsg.DebugName;

		public RayIntersectResult ClosestRayIntersect_NormalRay(ImmutableRay3D ray)
		{
			// Returns the hit nearest the ray origin, or the default when the delegate returns
			// none.
			return RayIntersect_NormalRays(ray).MinByOrDefault(res => res.NormalRay.Point.DistanceTo(ray.Point));
		}

		public bool HasVolume => hasVolume;

		public IEnumerable<Entity> DebugEntities => debugEntities;

		public bool ContainsPoint(Point3D point)
		{
			return containsPoint(point);
		}

		public IEnumerable<RayIntersectResult> RayIntersect_NormalRays(ImmutableRay3D ray)
		{
			return rayIntersect_NormalRays(ray);
		}

		/// <summary>
		/// The point and direction are ignored; every hit gets the graphic's refractive flag.
		/// </summary>
		public bool CanRefractAt(VPoint3D intersectPoint, VVector3D incomingDirection)
		{
			return _baseEsg.Refractive;
		}

		public bool CanReflectAt(VPoint3D intersectPoint, VVector3D incomingDirection)
		{
			return _baseEsg.Reflective;
		}
	}
}
