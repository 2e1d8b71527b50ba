/*
 * Gives access to A-scans stored per slice and beam: whole slices, every slice, one beam, or
 * single samples.
 */
namespace NDTLib.Imaging {
	public interface IPAScanProvider {
		float[][] GetSliceAScans (int sliceIndex);
		float[][][] GetAllAScans ();
		float[] GetSliceAscan (int sliceIndex, int beamIndex);
		float[][] GetAscansByBeamIndex (int ascanIndex);
		float DataAt (int sliceIndex, int ascanIndex, int sampleIndex);
		float DataAt (int sliceIndex, (int ix, int iy) indexes);
	}
}
