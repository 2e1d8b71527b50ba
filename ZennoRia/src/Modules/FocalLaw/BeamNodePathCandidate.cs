/*
 * Holds the inputs for one trial of a beam node path search: the starting path, a test path, the
 * beamset and a delta, plus a slot for the path that is found and a flag forcing a parallel wave.
 */
using ZennoRia.Modules.FocalLaw;
using ZennoRia.PA;
using MiraRa;

namespace ZennoRia.Modules.FocalLaw
{
	public class BeamNodePathCandidate
	{
		public BeamNodePath originalPath;
		public BeamNodePath testPath;
		public PABeamset beamset;
		public BeamNodePath foundPath;
		public double delta;
		public bool ForceParallelWave;

		public BeamNodePathCandidate(BeamNodePath originalPath, BeamNodePath testPath, PABeamset beamset, double delta, bool forceParallelWave)
		{
			this.originalPath = originalPath;
			this.testPath = testPath;
			this.beamset = beamset;
			this.delta = delta;
			ForceParallelWave = forceParallelWave;
		}
	}
}
