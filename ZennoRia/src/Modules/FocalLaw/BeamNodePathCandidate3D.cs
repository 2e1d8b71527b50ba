/*
 * Carries one 3D path search request: the original path, the beamset configuration, a new
 * direction vector and an XY offset, plus a parallel-wave flag and a slot for the resulting path.
 */
using devDept.Geometry;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using MiraRa;
using MiraRa._3D;

namespace ZennoRia.Modules.FocalLaw
{
	public class BeamNodePathCandidate3D
	{
		public BeamNodePath3D originalPath;
		public PABeamsetConfig beamsetConfig;
		public BeamNodePath3D foundPath;
		public Vector3D newVector;
		public Vector2D deltaxy;
		public bool ForceParallelWave;

		/// <summary>
		/// The constructor does not assign foundPath, so it stays at its default until set.
		/// </summary>
		public BeamNodePathCandidate3D(BeamNodePath3D originalPath, PABeamsetConfig beamsetConfig, Vector3D newVector, Vector2D deltaxy, bool forceParallelWave)
		{
			this.originalPath = originalPath;
			this.beamsetConfig = beamsetConfig;
			this.deltaxy = deltaxy;
			this.newVector = newVector;
			ForceParallelWave = forceParallelWave;
		}
	}
}
