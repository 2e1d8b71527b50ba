/*
 * Read-only result of one ray hit, carrying the distance from the ray origin, the surface normal
 * ray there, the normal's side and the material interaction; the side defaults to Unknown.
 */
using MathUtils;
using NDTLib;

namespace MiraRa._3D.RayTracing
{
	public class RayIntersectResult
	{
		public double Distance { get; }
		public ImmutableRay3D NormalRay { get; }
		public SurfaceNormalDirection NormalDirection { get; }
		public IMaterialInterationProperties MaterialInteraction { get; }
		
		public RayIntersectResult(ImmutableRay3D normalRay, double distance,
			IMaterialInterationProperties material, SurfaceNormalDirection direction = SurfaceNormalDirection.Unknown)
		{
			Distance = distance;
			NormalRay = normalRay;
			MaterialInteraction = material;
			NormalDirection = direction;
		}
	}

}
