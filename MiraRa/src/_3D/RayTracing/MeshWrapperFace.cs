/*
 * Presents one or more Eyeshot meshes as a ray-traceable face that can be cut by planes: each mesh
 * is sectioned with the plane's equation and the resulting curves are pooled.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using SYTAREX.Services.Extensions;
using MathUtils;
using NDTLib;
using System.Collections.Generic;
using System.Linq;

namespace MiraRa._3D.RayTracing
{
	public class MeshWrapperFace : EntityWrapper, IRayTraceableFace
	{
		protected readonly Mesh[] _meshes;

		public MeshWrapperFace(Mesh mesh, esgGraphic g) : base(new[] { mesh }, g)
		{
			_meshes = new[] { mesh };
		}

		public MeshWrapperFace(IEnumerable<Mesh> meshes, esgGraphic g) : base(meshes, g)
		{
			_meshes = meshes.ToArray();
		}

		public ICurve IntersectWithClosest(Plane plane, Point3D point)
		{
			// Ranks curves by the distance from the point to each curve's nearest point, passing
			// null as the fallback.
			return IntersectWith(plane).MinByOrDefault(c => c.ClosestPointTo(point).DistanceTo(point), null);
		}

		public virtual IEnumerable<devDept.Eyeshot.Entities.ICurve> IntersectWith(Plane plane)
		{
			return _meshes.SelectMany(mesh => mesh.Section(plane.Equation));
		}
	}
}
