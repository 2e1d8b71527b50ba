using AssistedAnalysis;
using MathUtils;

namespace NDTLib.Imaging {
	/// <summary>
	/// Generic interface for image data sources
	/// </summary>
	public interface IImageBuilder {
		/// <summary>
		/// Region null means the whole data set. dims gives the output size as nX by nY.
		/// </summary>
		float[,] BuildImage ((int nX, int nY) dims, DataRegion region = null);
	}
	//=================
}
