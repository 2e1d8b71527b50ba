/*
 * Treats a flat face as an analytic plane, where a ray hits wherever it crosses the plane. That
 * hit can be narrowed by one predicate on the point projected into plane coordinates or by one on
 * the 3D point. The inherited mesh and graphic supply material and display, while hits are
 * computed from _plane alone. CreateFromOrderedPoints fits the plane through three of the points
 * and uses their projected polygon as the 2D predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathUtils;
using MathUtils.Geometry;
using NDTLib;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using MiraRa.Utilities;

namespace MiraRa._3D.RayTracing
{
	public class FastFlatMeshWrapperFace : MeshWrapperFace
	{
		private readonly Plane _plane;
		private readonly Vector3D _planeVector;
		private Func<Point2D, bool> _isOnFaceProjection;
		private Func<Point3D, bool> _isOnFace3D;

		public Plane Plane => _plane;
		public Vector3D PlaneVec => _planeVector;
		public Point3D PlanePoint => _plane.Origin;

		public FastFlatMeshWrapperFace(Plane plane, Mesh mesh, esgGraphic graphic) : base(mesh, graphic)
		{
			_plane = plane;
			_planeVector = new Vector3D(_plane.Equation.X, _plane.Equation.Y, _plane.Equation.Z);
		}

		/// <summary>
		/// The private constructors chain to the public one so _planeVector is always set, and each
		/// sets only one predicate. With neither predicate set, every plane hit counts.
		/// </summary>
		private FastFlatMeshWrapperFace(Plane plane, Mesh mesh, esgGraphic graphic, Func<Point2D, bool> isOnFaceUV) : this(plane, mesh, graphic)
		{
			this._isOnFaceProjection = isOnFaceUV;
		}

		private FastFlatMeshWrapperFace(Plane plane, Mesh mesh, esgGraphic graphic, Func<Point3D, bool> isOnFace3D) : this(plane, mesh, graphic)
		{
			this._isOnFace3D = isOnFace3D;
		}

		public override IEnumerable<RayIntersectResult> RayIntersect_NormalRays(ImmutableRay3D ray)
		{
			if(_plane.IntersectRay(ray, out var intersect))
			{
				if(_isOnFaceProjection != null)
				{
					var point2d = _plane.Project(intersect);
					if(!_isOnFaceProjection(point2d))
					{
						return Enumerable.Empty<RayIntersectResult>();
					}
				}
				else if(_isOnFace3D != null)
				{
					if(!_isOnFace3D(intersect))
					{
						return Enumerable.Empty<RayIntersectResult>();
					}
				}

				// The normal is flipped to point against the incoming ray, so it faces the side
				// the ray came from; the reported distance is the straight-line distance from the
				// ray origin.
				ImmutableRay3D normalRay = ray.Direction.Dot(_planeVector) > 0 ? new ImmutableRay3D(intersect, _planeVector.Reversed()) : new ImmutableRay3D(intersect, _planeVector.Clone() as Vector3D);
				return new[] { new RayIntersectResult(normalRay, ray.Point.DistanceTo(normalRay.Point), UnderlyingEsg, direction: SurfaceNormalDirection.Unknown) };
			}
			return Enumerable.Empty<RayIntersectResult>();
		}

		public static FastFlatMeshWrapperFace CreateWithUVRestriction(Plane plane, Mesh mesh, esgGraphic graphic, Func<Point2D, bool> isOnFaceUV)
		{
			var res = new FastFlatMeshWrapperFace(plane, mesh, graphic, isOnFaceUV);
			return res;
		}

		public static FastFlatMeshWrapperFace CreateWithPoint3DRestriction(Plane plane, Mesh mesh, esgGraphic graphic, Func<Point3D, bool> isOnFace3D)
		{
			var res = new FastFlatMeshWrapperFace(plane, mesh, graphic, isOnFace3D);
			return res;
		}

		public static FastFlatMeshWrapperFace CreateFromOrderedPoints(Mesh mesh, esgGraphic esg, IEnumerable<Point3D> points)
		{
			List<Point3D> pointsList = points.ToList();
			// The plane passes through the first point and the points a third and two thirds along
			// the list; for 9 points those are indices 0, 3 and 6.
			var plane = new Plane(pointsList[0], pointsList[pointsList.Count / 3], pointsList[pointsList.Count * 2 / 3]);

			esgPolygon pg = new esgPolygon();
			pg.Points.AddRange(points.Select(p => plane.Project(p).ToEsgPoint()));
			pg.ClosePolygon();

			var res = FastFlatMeshWrapperFace.CreateWithUVRestriction(plane, mesh, esg, p => pg.ContainsPoint(p.ToEsgPoint()));
			return res;
		}
	}
}
