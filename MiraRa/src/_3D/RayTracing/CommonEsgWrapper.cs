/*
 * Wraps a 2D esg profile as a 3D ray-traceable face. The profile lies in the XZ plane and spans Y
 * from _yMin to _yMax, and it is unrolled around an axis when the builder revolves. Each 3D ray is
 * mapped into that frame by XformForBuilder and flattened to an XZ origin and angle for the stored
 * intersectRay delegate. Each 2D hit is then lifted back to 3D, filtered by Y and mapped back with
 * the inverse transform. The static factories differ only in where the delegate, display meshes,
 * closedness and winding come from, while material and the refract and reflect flags come from
 * baseEsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using MathUtils;
using MathUtils.Geometry;
using NDTLib;
using SYTAREX.Services.Extensions;
using static SYTAREX.Services.Extensions.DictionaryExtensions;
using MiraRa.Utilities;

namespace MiraRa._3D.RayTracing
{
	public class CommonEsgWrapper : IRayTraceableFace
	{
		public const double LONG_LINE_LENGTH = 1000;

		/// <summary>
		/// Given a 2D origin and a direction angle in degrees, this returns each hit as three
		/// items. These are its 2D normal ray, an angle that ForBuilderRayIntersect_NormalRays
		/// turns into the entry direction by adding or subtracting 90, and the graphic that was
		/// hit.
		/// </summary>
		Func<esgPoint, double, IEnumerable<ValueTuple<esgRay2D, double, esgGraphic>>> intersectRay;
		Func<esgPoint, bool> _canRefractAt;

		private double _yMin;
		private double _yMax;
		private bool _isClosed;
		private bool? _isClockwiseIfClosed;

		SceneBuilder3D builder;
		esgGraphic baseEsg;
		List<Mesh> meshes;
		ICurve2D curve;
		/// <summary>
		/// When true, each hit keeps the graphic returned by intersectRay for its material; when
		/// false, every hit reports baseEsg.
		/// </summary>
		private readonly bool useIntersectRayResultEsgForInterationHack;

		public CommonEsgWrapper(SceneBuilder3D builder, IEnumerable<Mesh> meshes, Func<esgPoint, double, IEnumerable<ValueTuple<esgRay2D, double, esgGraphic>>> intersectRay, bool isClosed, bool? isClockwiseIfClosed, double y1, double y2, esgGraphic baseEsg, Func<esgPoint, bool> canRefractAtPoint = null, bool useIntersectRayResultEsgForInterationHack = false)
		{
			this.baseEsg = baseEsg;
			curve = baseEsg.GetCurve2D();
			this.meshes = meshes.ToList();
			this.builder = builder;
			this.intersectRay = intersectRay;
			// The Y bounds are stored in order, so callers may pass the extrude start and end
			// either way round.
			_yMin = Math.Min(y1, y2);
			_yMax = Math.Max(y1, y2);
			_isClosed = isClosed;
			_isClockwiseIfClosed = isClockwiseIfClosed;
			_canRefractAt = canRefractAtPoint;
			this.useIntersectRayResultEsgForInterationHack = useIntersectRayResultEsgForInterationHack;
		}

		/// <summary>
		/// Unlike the constructor above, this one does not set curve, so ContainsPoint on such a
		/// wrapper always goes through baseEsg.ContainsPoint.
		/// </summary>
		public CommonEsgWrapper(SceneBuilder3D builder, Mesh mesh, Func<esgPoint, double, IEnumerable<ValueTuple<esgRay2D, double, esgGraphic>>> intersectRay, bool isClosed, bool? isClockwiseIfClosed, double y1, double y2, esgGraphic baseEsg, Func<esgPoint, bool> canRefractAtPoint = null, bool useIntersectRayResultEsgForInterationHack = false)
		{
			this.baseEsg = baseEsg;
			this.meshes = new List<Mesh> { mesh };
			this.builder = builder;
			this.intersectRay = intersectRay;
			_yMin = Math.Min(y1, y2);
			_yMax = Math.Max(y1, y2);
			_isClosed = isClosed;
			_isClockwiseIfClosed = isClockwiseIfClosed;
			_canRefractAt = canRefractAtPoint;
			this.useIntersectRayResultEsgForInterationHack = useIntersectRayResultEsgForInterationHack;
		}

		public bool HasVolume => _isClosed;

		public bool CanRefract => baseEsg.Refractive;
		public bool CanReflect => baseEsg.Reflective;

		public IEnumerable<Entity> DebugEntities => meshes;
		public esgGraphic UnderlyingEsg => baseEsg;
		public int RaytracePriority => baseEsg.RayTracePriority;
		public string DebugName => baseEsg.DebugName;

		public IEnumerable<RayIntersectResult> RayIntersect_NormalRays(ImmutableRay3D ray)
		{
			if (useIntersectRayResultEsgForInterationHack)
			{
				return ForBuilderRayIntersect_NormalRays(builder, ray, _yMin, _yMax, intersectRay, _isClosed, _isClockwiseIfClosed);
			}
			return ForBuilderRayIntersect_NormalRays(builder, ray, _yMin, _yMax, intersectRay, _isClosed, _isClockwiseIfClosed, overrideResultEsgForMaterial: baseEsg);
		}

		public RayIntersectResult ClosestRayIntersect_NormalRay(ImmutableRay3D ray)
		{
			// Sorts all hits by distance from the ray origin to the hit point and returns the
			// default value when there are none.
			return RayIntersect_NormalRays(ray).OrderBy(r => r.NormalRay.Point.DistanceTo(ray.Point)).FirstOrDefault();
		}

		/// <summary>
		/// Maps the point into the same unrolled XZ frame used for rays. It then tests the 2D point
		/// against the closed curve when one is stored, else against baseEsg. The Y coordinate is
		/// not checked against the extrusion range.
		/// </summary>
		public bool ContainsPoint(Point3D point) // is potentially rather slow
		{
			Transformation xform = CommonEsgWrapper.XformForBuilder(builder, point);
			esgPoint point2d = MathUtils.DevDeptStuff.Transformed(point, xform).ToEsgPointXZ();
			if (curve is IClosedCurve2D crv)
			{
				return crv.ContainsPoint(point2d.ToVPoint2D());
			}
			return baseEsg.ContainsPoint(point2d);
		}

		public SceneMaterial GetMaterial(Point3D point)
		{
			return baseEsg.Material;
		}

		public bool CanRefractAt(VPoint3D intersectPoint, VVector3D incomingDirection)
		{
			return baseEsg.Refractive;
		}

		public bool CanReflectAt(VPoint3D intersectPoint, VVector3D incomingDirection)
		{
			return baseEsg.Reflective;
		}

		/// <summary>
		/// Returns identity unless the builder revolves. For a revolved scene it aligns a frame
		/// built on the point's radial direction with one built on +Z, both sharing the X axis. It
		/// then shifts along Y by angle times radius, unrolling the revolved surface so the flat XZ
		/// profile test applies; for example, radius 2 and angle 0.5 give a Y shift of 1. A point
		/// on the axis has no radial direction and throws.
		/// </summary>
		public static Transformation XformForBuilder(SceneBuilder3D builder, Point3D transformPoint)
		{
			if (builder.DoRevolve)
			{
				// upcoming hack for eyeshot circles
				Vector3D xZDir = new Vector3D(0, 0, 1);
				Point3D p = transformPoint.Clone() as Point3D;
				p.X = builder.RevolveOriginEsg.X;
				Vector3D pDir = (p - builder.RevolveOrigin).ToVector();

				double radius = pDir.Length;
				if (pDir.Length == 0)
				{
					throw new InvalidOperationException("Cannot revolve a point lying on the revolve axis.");
				}
				CoordinateFrame c1 = new CoordinateFrame(builder.RevolveOrigin, new Vector3D(1, 0, 0), new Vector3D(0, 0, 1));
				CoordinateFrame c2 = new CoordinateFrame(builder.RevolveOrigin, new Vector3D(1, 0, 0), pDir.Normalized());

				double dAng = Vector3D.AngleBetween(xZDir, pDir.Normalized()) * radius;

				return new Translation(0, dAng, 0) * CoordinateFrame.Align(c2, c1);
			}

			return new Identity();
		}

		/// <summary>
		/// The transform is chosen from the ray origin alone, so every hit of one ray is unrolled
		/// with that same frame.
		/// </summary>
		public static IEnumerable<RayIntersectResult> ForBuilderRayIntersect_NormalRays(SceneBuilder3D builder, ImmutableRay3D ray, double yMin, double yMax, Func<esgPoint, double, IEnumerable<ValueTuple<esgRay2D, double, esgGraphic>>> intersectRay, bool isClosedGeometry, bool? isClosedGeometryClockwise, esgGraphic overrideResultEsgForMaterial = null)
		{
			Transformation xform = CommonEsgWrapper.XformForBuilder(builder, ray.Point);
			Transformation xformInv = MathUtils.DevDeptStuff.Inverse(xform);
			ray = ray.Transformed(xform);

			// The direction is flattened to a 2D point only for its angle; the delegate receives
			// an origin and an angle, never a length.
			esgPoint origin = ray.Point.ToEsgPointXZ();
			esgPoint end = ray.Direction.ToEsgPointXZ();
			var line = new esgLine(origin, origin.Project(LONG_LINE_LENGTH, end.AngleWithXAxis, PointTypes.Vertex), Category: GeometryCategories.None);

			var intersects = intersectRay.Invoke(origin, end.AngleWithXAxis);
			foreach (var intersect in intersects)
			{
				// A 2D distance covers only the XZ part of the ray, so dividing by the XZ length
				// of the direction gives the parameter along the full 3D ray. For example, an XZ
				// length of 0.6 and a 2D distance of 3 give t = 5, and PointAtDistance(t) then
				// supplies the hit's Y.
				double yCorrX = Math.Sqrt(ray.Direction.X * ray.Direction.X + ray.Direction.Z * ray.Direction.Z);
				double t = origin.Distance(intersect.Item1.Point) / yCorrX;
				Point3D p = ray.PointAtDistance(t);

				// A crossing of the 2D profile outside the extrusion's Y range misses the finite
				// face; both bounds are inclusive.
				if (p.Y <= yMax && p.Y >= yMin)
				{
					// The 2D normal ray is lifted into 3D at the hit's height, then mapped back
					// out of the unrolled frame.
					ImmutableRay3D r = intersect.Item1.ToRay3DXZ(p.Y);
					r = r.Transformed(xformInv);

					esgGraphic resultEsgForMaterial = overrideResultEsgForMaterial ?? intersect.Item3;

					// Only closed geometry with a known winding gets a direction. Open curves, and
					// NURBS whose winding is passed as null, report Unknown.
					if (isClosedGeometry && isClosedGeometryClockwise.HasValue)
					{
						// The winding picks which side of the reported angle is the entry
						// direction: with Item2 = 30, clockwise gives 120 and counterclockwise
						// gives -60.
						double entryAngle = intersect.Item2 + (isClosedGeometryClockwise.Value ? 90 : -90);
						var esgRay = new esgRay2D(intersect.Item1.Point, entryAngle);

						double dot = esgRay.ToRay3DXZ(p.Y).Direction.Dot(r.Direction);
						// A ray along the entry direction is entering (Outward, as RayTracer3D
						// reads it), an opposed one leaving (Inward), a perpendicular one Unknown.
						var surfNormDir = dot == 0 ? SurfaceNormalDirection.Unknown : dot > 0 ? SurfaceNormalDirection.Outward : SurfaceNormalDirection.Inward;
						yield return new RayIntersectResult(r, t, resultEsgForMaterial, surfNormDir);
					}
					else
					{
						yield return new RayIntersectResult(r, t, resultEsgForMaterial, SurfaceNormalDirection.Unknown);
					}
				}
			}
		}

		private static double GetZ1(SceneBuilder3D builder, esgGraphic g)
		{
			return builder.GetExtrudeStart(g);
		}
		private static double GetZ2(SceneBuilder3D builder, esgGraphic g)
		{
			return builder.GetExtrudeEnd(g);
		}

		/// <summary>
		/// Hits here are exact ray-curve solutions from Intersect2D; the mesh serves only
		/// DebugEntities and IntersectWith. The second tuple item is the hit's normal angle plus
		/// 90.
		/// </summary>
		public static CommonEsgWrapper FromCurve2D(SceneBuilder3D builder, ICurve2D curve, esgGraphic graphic, Func<esgPoint, bool> canRefractAtPoint = null)
		{
			var output = new CommonEsgWrapper(builder, builder.Curve2DToMesh(curve, graphic), (esgPoint point, double angle) =>
			{
				// The incoming angle is in degrees and is converted before the unit direction is
				// built.
				var res = MathUtils.Geometry.Intersect2D.RayIntersection(new MathUtils.Geometry.VRay2D(point.ToVPoint2D(), MathUtils.VVector2D.UnitVectorAtAngle(Angle.FromDegrees(angle))), curve);
				return res.Select(x =>
				{
					esgRay2D e = new esgRay2D(x.Point.ToEsgPoint(), x.ReflectionNormalVector.Value.Angle.Degrees);
					return (e, e.Direction.AngleWithXAxis + 90, graphic);
				});
			}, curve is IClosedCurve2D, (curve as IClosedCurve2D)?.Clockwise, GetZ1(builder, graphic), GetZ2(builder, graphic), graphic, canRefractAtPoint, useIntersectRayResultEsgForInterationHack: false);
			return output;
		}

		public static CommonEsgWrapper BuildFrom(SceneBuilder3D builder, esgRectangle rect, Func<esgPoint, bool> canRefractAtPoint = null)
		{
			return CommonEsgWrapper.BuildFrom(builder, builder.LoadGraphic(rect), rect, rect.GetCompositePolygon(), canRefractAtPoint);
		}

		public static CommonEsgWrapper BuildFrom(SceneBuilder3D builder, esgCompositPolygon pg, Func<esgPoint, bool> canRefractAtPoint = null)
		{
			return CommonEsgWrapper.BuildFrom(builder, builder.LoadGraphic(pg), pg, pg, canRefractAtPoint);
		}

		public static CommonEsgWrapper BuildFrom(SceneBuilder3D builder, esgCircle c, Func<esgPoint, bool> canRefractAtPoint = null)
		{
			// The 50-segment tessellation affects only the display mesh; intersections use the
			// exact circle polygon.
			return CommonEsgWrapper.BuildFrom(builder, builder.LoadGraphic(c, segments: 50), c, c.ToCompositePolygon(), canRefractAtPoint);
		}

		public static CommonEsgWrapper BuildFrom(SceneBuilder3D builder, esgPolygon pg, Func<esgPoint, bool> canRefractAtPoint = null)
		{
			return CommonEsgWrapper.BuildFrom(builder, builder.LoadGraphic(pg), pg, pg.ToCompositePolygon(), canRefractAtPoint);
		}

		/// <summary>
		/// Every polygon overload ends here. The shape is treated as closed, its winding is read
		/// from the composite polygon, and its Y range is the builder's extrude start and end for
		/// the graphic.
		/// </summary>
		public static CommonEsgWrapper BuildFrom(SceneBuilder3D builder, Mesh mesh, esgGraphic graphic, esgCompositPolygon asCompositPolygon, Func<esgPoint, bool> canRefractAtPoint)
		{
			return new CommonEsgWrapper(builder, mesh, asCompositPolygon.IntersectRay, true, asCompositPolygon.IsClockwise(), GetZ1(builder, graphic), GetZ2(builder, graphic), graphic, canRefractAtPoint, useIntersectRayResultEsgForInterationHack: false);
		}

		/// <summary>
		/// Closedness comes from the underlying Eyeshot curve, but the winding is null, so hits
		/// never get an entry or exit direction.
		/// </summary>
		public static CommonEsgWrapper BuildFrom(SceneBuilder3D builder, esgOpenNURBSCurve c)
		{
			return new CommonEsgWrapper(builder, builder.LoadGraphic(c), c.IntersectRay, c.Curve?._eyeshotCurve?.IsClosed == true, null, GetZ1(builder, c), GetZ2(builder, c), c, null, useIntersectRayResultEsgForInterationHack: false);
		}

		/// <summary>
		/// Gathers the meshes of every boundary and intersects rays with all boundaries together.
		/// The flag set here lets each hit keep the boundary graphic it struck for material, while
		/// winding and Y range come from the underlying composite polygon.
		/// </summary>
		public static CommonEsgWrapper BuildFrom_CompositePolygonHack(SceneBuilder3D builder, SceneSolidObject2D obj, Func<esgPoint, bool> canRefractAtPoint = null)
		{
			var cPoly = obj.UnderlyingEsg as esgCompositPolygon;
			var meshes = obj.Boundaries.SelectMany(x => builder.GetEntities(x)).OfType<Mesh>();
			return new CommonEsgWrapper(builder, meshes, (esgPoint p, double angle) => esgCompositPolyline.IntersectRay(obj.Boundaries, p, angle), true, cPoly.IsClockwise(), GetZ1(builder, cPoly), GetZ2(builder, cPoly), cPoly, canRefractAtPoint, useIntersectRayResultEsgForInterationHack: true);
		}

		/// <summary>
		/// Picks the section curve whose nearest point lies closest to point, or the default when
		/// the plane misses every mesh.
		/// </summary>
		public ICurve IntersectWithClosest(Plane plane, Point3D point)
		{
			return IntersectWith(plane).MinByOrDefault(c => c.ClosestPointTo(point).DistanceTo(point));
		}

		/// <summary>
		/// Sections come from the meshes, so the result follows their tessellation rather than the
		/// exact profile.
		/// </summary>
		public IEnumerable<ICurve> IntersectWith(Plane plane)
		{
			return meshes.SelectMany(mesh => mesh.Section(plane.Equation));
		}
	}
}
