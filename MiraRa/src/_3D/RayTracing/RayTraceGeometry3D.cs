/*
 * Supplies two ray-traceable volumes: a background that fills all space and yields no hits, and a
 * cylinder face whose hits are solved exactly instead of taken from its mesh. The cylinder keeps a
 * transform from a local unit circle in XY, extended along Z, to world space. Rays are moved into
 * local space and cut with x² + y² = 1 by a quadratic. The hits are filtered by optional angle and
 * length windows and moved back, with normals carried by the inverse transpose.
 */
using MathUtils;
using System;
using System.Collections.Generic;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Linq;
using NDTLib;
using System.Collections.Immutable;
using System.Drawing.Imaging;
using System.Drawing;

namespace MiraRa._3D.RayTracing
{
	/// <summary>
	/// Background medium: every point is inside, it reports no intersections or normals, and it can
	/// neither reflect nor refract; its material and name come from the wrapped esgGraphic.
	/// </summary>
	public class AmbientVolume : IRayTraceable
	{
		private esgGraphic _esg;
		public int RaytracePriority { get; set; } = -1000;

		public AmbientVolume(esgGraphic esg)
		{
			_esg = esg;
		}

		public bool CanReflect => false;

		public bool CanRefract => false;

		public bool HasVolume => true;

		public IEnumerable<Entity> DebugEntities
		{
			get
			{
				yield break;
			}
		}

		public string DebugName => _esg.DebugName;

		public esgGraphic UnderlyingEsg => _esg;

		public SceneMaterial GetMaterial(Point3D point) => _esg.Material;

		public bool ContainsPoint(Point3D point) => true;

		public ImmutableRay3D SurfaceNormal(Point3D point)
		{
			return null;
		}

		RayIntersectResult IRayTraceable.ClosestRayIntersect_NormalRay(ImmutableRay3D ray) => null;

		IEnumerable<RayIntersectResult> IRayTraceable.RayIntersect_NormalRays(ImmutableRay3D ray)
		{
			yield break;
		}

		public bool CanRefractAt(VPoint3D intersectPoint, VVector3D incomingDirection)
		{
			return false;
		}
		public bool CanReflectAt(VPoint3D intersectPoint, VVector3D incomingDirection)
		{
			return false;
		}
	}

	public class CylindricalMeshFace : MeshWrapperFace
	{
		/// <summary>
		/// Maps local unit-circle space, with Z along the axis, to world space; the next two fields
		/// are its inverse and the inverse's transpose, which carries normals so they stay
		/// perpendicular under non-uniform scaling.
		/// </summary>
		protected readonly Transformation _trans;
		protected readonly Transformation _invTrans;
		protected readonly Transformation _invTransTP;
		protected readonly bool _normalsPointInside;

		/// <summary>
		/// Angular windows in degrees, normalised at construction; an empty list here, like an
		/// empty length list below, sets no limit.
		/// </summary>
		protected readonly List<SweepRangeCCW> _sweepRanges;

		protected readonly List<LengthRange> _lengthRanges;

		public override IEnumerable<ICurve> IntersectWith(Plane plane)
		{
			return base.IntersectWith(plane);
		}

		public CylindricalMeshFace(Mesh mesh, esgGraphic g, Transformation unitXYCircleToEllipseTransform, IEnumerable<Tuple<double, double>> validSweepRanges = null, IEnumerable<Tuple<double, double>> validLengthRanges = null)
			: base(mesh, g)
		{
			_trans = unitXYCircleToEllipseTransform;
			_invTrans = _trans.Inverse();
			_invTransTP = _invTrans.Clone() as Transformation;
			_invTransTP.Transpose();
			_sweepRanges = validSweepRanges == null ? new List<SweepRangeCCW>() : validSweepRanges.Select(r => new SweepRangeCCW(r).ClampedTo360()).ToList();
			_lengthRanges = validLengthRanges == null ? new List<LengthRange>() : validLengthRanges.Select(r => new LengthRange(r)).ToList();
		}

		public class LengthRange
		{
			public readonly double StartPosition;
			public readonly double EndPosition;

			public LengthRange(double startPosition, double endPosition)
			{
				StartPosition = startPosition;
				EndPosition = endPosition;
			}

			public LengthRange(Tuple<double, double> range)
			{
				StartPosition = range.Item1;
				EndPosition = range.Item2;
			}

			/// <summary>
			/// Half-open: with Start 0 and End 10, position 0 counts and 10 does not.
			/// </summary>
			public bool ContainsPosition(double p)
			{
				return p >= StartPosition && p < EndPosition;
			}
		}

		public class SweepRangeCCW
		{
			public readonly double StartDegrees;
			public readonly double EndDegrees;

			public SweepRangeCCW(double startDegrees, double endDegrees)
			{
				StartDegrees = startDegrees;
				EndDegrees = endDegrees;
			}

			public SweepRangeCCW(Tuple<double, double> range)
			{
				StartDegrees = range.Item1;
				EndDegrees = range.Item2;
			}

			public SweepRangeCCW ClampedTo360()
			{
				return new SweepRangeCCW(Angles.ClampDegreesTo360(StartDegrees), Angles.ClampDegreesTo360(EndDegrees));
			}

			/// <summary>
			/// Equal ends mean the whole circle. If Start exceeds End the range wraps through 0:
			/// 350 to 10 contains 355 and 5 but not 180.
			/// </summary>
			public bool ContainsAngle(double angle)
			{
				if (StartDegrees == EndDegrees)
				{
					return true;
				}
				if (StartDegrees < EndDegrees)
				{
					return angle >= StartDegrees && angle <= EndDegrees;
				}
				return angle <= EndDegrees || angle >= StartDegrees;
			}
		}

		/// <summary>
		/// Helper that reads the parent's transforms and ranges; parent must be set before any
		/// method runs.
		/// </summary>
		private class FaceNormalProvider
		{
			public CylindricalMeshFace parent;

			/// <summary>
			/// On the local unit cylinder the outward normal is (x, y, 0); the transform changes
			/// its length, hence the Normalize.
			/// </summary>
			Vector3D WorldNormalAtPointLocal(Point3D p)
			{
				Vector3D normal = new Vector3D(p.X, p.Y, 0);
				normal.TransformBy(parent._invTransTP);
				normal.Normalize();

				if (parent._normalsPointInside)
				{
					normal.Negate();
				}

				return normal;
			}

			public Vector3D NormalAtClosestPointToCurve(Point3D point)
			{
				Point3D p = point.Transformed(parent._invTrans);
				return WorldNormalAtPointLocal(p);
			}

			/// <summary>
			/// Gives a world normal ray at local parameter t, or null when the hit lies outside all
			/// sweep windows or all length windows.
			/// </summary>
			ImmutableRay3D CheckRoot(ImmutableRay3D rayLocal, double t)
			{
				Point3D p = rayLocal.PointAtDistance(t);
				double angle = esgPoint.Origin00.Angle(p.ToEsgPointXY());

				bool inSweepRange = parent._sweepRanges.Count == 0 || parent._sweepRanges.Any(r => r.ContainsAngle(angle));
				bool inLengthRange = parent._lengthRanges.Count == 0 || parent._lengthRanges.Any(r => r.ContainsPosition(p.Z));

				if (inSweepRange && inLengthRange)
				{
					Vector3D normal = WorldNormalAtPointLocal(p);
					return new ImmutableRay3D(p.Transformed(parent._trans), normal);
				}

				return null;
			}

			public IEnumerable<ImmutableRay3D> NormalRaysAtPointThroughRay(ImmutableRay3D ray)
			{
				// Transform ray into ellipsoid space.
				ImmutableRay3D rayLocal = ray.Transformed(parent._invTrans);

				// Then quadratic to find roots of parametric line and unit circle
				double a = rayLocal.Direction.X * rayLocal.Direction.X + rayLocal.Direction.Y * rayLocal.Direction.Y;
				// Substituting P + tD into x² + y² = 1 gives these coefficients, passed to MathNet
				// constant first. Example: P = (-2, 0), D = (1, 0) gives a = 1, b = -4, c = 3,
				// roots 1 and 3, hits at x = -1 and 1.
				double b = 2 * rayLocal.Point.X * rayLocal.Direction.X + 2 * rayLocal.Point.Y * rayLocal.Direction.Y;
				double c = rayLocal.Point.X * rayLocal.Point.X + rayLocal.Point.Y * rayLocal.Point.Y - 1;
				var roots = MathNet.Numerics.FindRoots.Quadratic(c, b, a);

				// Only real roots at or ahead of the ray origin count, so a ray starting inside
				// the cylinder keeps one.
				bool valid1 = roots.Item1.Real >= 0 && roots.Item1.Imaginary == 0;
				bool valid2 = roots.Item2.Real >= 0 && roots.Item2.Imaginary == 0;

				if (valid1)
				{
					ImmutableRay3D res = CheckRoot(rayLocal, roots.Item1.Real);
					if (res != null)
					{
						yield return res;
					}
				}
				if (valid2)
				{
					ImmutableRay3D res = CheckRoot(rayLocal, roots.Item2.Real);
					if (res != null)
					{
						yield return res;
					}
				}
			}
		}


		/// <summary>
		/// Normals are oriented against the incoming ray, the distance is measured in world space
		/// from the ray origin, and the esgGraphic supplies the material.
		/// </summary>
		public override IEnumerable<RayIntersectResult> RayIntersect_NormalRays(ImmutableRay3D ray)
		{
			var provider = new FaceNormalProvider() { parent = this };
			foreach (ImmutableRay3D rayEnd in provider.NormalRaysAtPointThroughRay(ray))
			{
				ImmutableRay3D rayEndOrient = rayEnd.ReversedIfOppositeDirection(ray.Direction.Reversed());
				yield return new RayIntersectResult(rayEndOrient, rayEnd.Point.DistanceTo(ray.Point), UnderlyingEsg);
			}
		}

		public override bool HasVolume => true;

		/// <summary>
		/// Tests the infinite elliptic cylinder in local space, boundary included; sweep and length
		/// windows are ignored here.
		/// </summary>
		public override bool ContainsPoint(Point3D point)
		{
			var bestPoint = point.Transformed(_invTrans);
			if (bestPoint.X * bestPoint.X + bestPoint.Y * bestPoint.Y <= 1)
			{
				return true;
			}
			return false;
		}

		public override IEnumerable<Entity> DebugEntities
		{
			get
			{
				foreach (Mesh m in _meshes)
				{
					yield return m;
				}
				var unitCircleNormalRing = Mesh.CreateCylinder(1, new Point3D(0, 0, 1), new Point3D(0, 0, -1), 200);
				unitCircleNormalRing.TransformBy(_trans);
				unitCircleNormalRing.Color = Color.Aquamarine;
				yield return unitCircleNormalRing;
			}
		}

		/// <summary>
		/// The product applies d, then scale, then overlay: the circle's top point (0, 1, 0) moves
		/// to the origin, stays there when scaled, and ends where the overlay puts the origin.
		/// </summary>
		public static Transformation CircleTransformByTopPoint(double radius, Vector3D xAxis, Vector3D yAxis, Point3D TopPoint)
		{
			var a = new CoordinateFrame(TopPoint, xAxis, yAxis);
			// Overlay starting at origin
			var overlay = a.AlignFromOrigin();
			var d = new Translation(0, -1, 0);
			// Circle starting at origin
			var scale = new Scale(radius, radius, 1);
			return overlay * scale * d;
		}

		public Mesh DebugCircle()
		{
			Circle c = new Circle(Point3D.Origin, 1);
			c.TransformBy(_trans);
			return c.ExtrudeAsMesh(1, 1, Mesh.natureType.MulticolorSmooth);
		}

		public Mesh DebugSquare()
		{
			Mesh m = Mesh.CreateBox(0.5, 0.5, 0.5);
			m.Translate(0, 1, 0);
			m.TransformBy(_trans);
			return m;
		}

		public static CylindricalMeshFace Build(esgGraphic g, Point3D p1, Point3D p2, double radius)
		{
			var finalScale = new Scale(radius, radius, 1);

			var totalVector = (p2 - p1).ToVector();
			// Align3D turns the XY plane into the plane through p1 normal to the axis, so local Z
			// runs from p1 toward p2 and the window (0, axis length) limits hits to that span.
			var dVector = new Align3D(Plane.XY, new Plane(p1, totalVector));

			esgCircle circle = new esgCircle(esgPoint.Origin00, 1);
			circle.ExtrudeZ = 0;
			circle.ExtrudeDepth = totalVector.Length;

			Mesh m = Mesh.CreateCylinder(radius, p1, p2, 200);

			var finalTransform = dVector * finalScale;
			return new CylindricalMeshFace(m, g, finalTransform, validLengthRanges:new[] { new Tuple<double, double>(0, totalVector.Length) });
		}
	}
}
