/*
 * Read-only description of a ray-tracing scene: the ambient volume, default material, traceable
 * geometry and a lookup of which geometry pairs form one solid piece. Each change returns a new
 * scene through With, sharing the untouched parts.
 */
using devDept.Geometry;
using SYTAREX.Services.Extensions;
using NDTLib;
 using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace MiraRa._3D.RayTracing
{
	public class RayTraceScene3D
	{
		public IRayTraceable AmbientVolume { get; }

		public SceneMaterial DefaultMaterial { get; }

		public ImmutableArray<IRayTraceable> Geometry { get; }

		/// <summary>
		/// Keyed by ordered pairs of geometry, so (a, b) and (b, a) are separate entries; the flag
		/// says whether the two belong to one solid piece.
		/// </summary>
		public ImmutableDictionary<(IRayTraceable, IRayTraceable), bool> ObjectsArePartOfASolidPiece { get; }

		public RayTraceScene3D(IRayTraceable AmbientVolume, SceneMaterial DefaultMaterial, ImmutableArray<IRayTraceable> Geometry, ImmutableDictionary<(IRayTraceable, IRayTraceable), bool> ObjectsArePartOfASolidPiece)
		{
			this.AmbientVolume = AmbientVolume;
			this.DefaultMaterial = DefaultMaterial;
			this.Geometry = Geometry;
			this.ObjectsArePartOfASolidPiece = ObjectsArePartOfASolidPiece;
		}

		/// <summary>
		/// A null argument keeps the current value, so With can replace parts but never clear one
		/// to null.
		/// </summary>
		public RayTraceScene3D With(IRayTraceable AmbientVolume = null, SceneMaterial DefaultMaterial = null,
			float? DefaultVelocityCompress = null,
			ImmutableArray<IRayTraceable>? Geometry = null, ImmutableDictionary<(IRayTraceable, IRayTraceable), bool> ObjectsArePartOfASolidPiece = null)
		{
			return new RayTraceScene3D(AmbientVolume ?? this.AmbientVolume, DefaultMaterial ?? this.DefaultMaterial,
				Geometry ?? this.Geometry, ObjectsArePartOfASolidPiece ?? this.ObjectsArePartOfASolidPiece);
		}

		public RayTraceScene3D WithFilteredGeometry(Func<IRayTraceable, bool> useGeometry)
		{
			var g = Geometry.Where(useGeometry).ToImmutableArray();
			return With(Geometry: g);
		}

		public RayTraceScene3D WithGeometries(IEnumerable<IRayTraceable> geoms)
		{
			// Appends the new geometry after the existing entries.
			var g = Geometry.Concat(geoms).ToImmutableArray();
			return With(Geometry: g);
		}

		public RayTraceScene3D WithGeometries(IRayTraceable geom)
		{
			var g = Geometry.With(geom).ToImmutableArray();
			return With(Geometry: g);
		}

		public static RayTraceScene3D CreateEmpty(IRayTraceable AmbientVolume)
		{
			// The default material is the ambient volume's material at the origin; for
			// AmbientVolume that is its esgGraphic's material at any point.
			return new RayTraceScene3D(AmbientVolume, AmbientVolume.GetMaterial(Point3D.Origin), ImmutableArray<IRayTraceable>.Empty, ImmutableDictionary<(IRayTraceable, IRayTraceable), bool>.Empty);
		}
	}
}
