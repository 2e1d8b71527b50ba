/*
 * Describes float data on a 3D grid: callers test or read single x, y, z points, get a reader
 * along z for a fixed x and y with a default value, or build XY slices, bitmaps and region images.
 */
using System;
using System.Drawing;
using AssistedAnalysis;
using MathUtils;

namespace NDTLib.Imaging {
	/// <summary>
	/// Generic interface for image data sources
	/// </summary>
	public interface IImageDataSource {
		float MaxValue { get; }
		GridVolume Grid { get; }
		bool HasDataAt (int ix, int iy, int iz);
		float GetDataAt (int ix, int iy, int iz);
		float GetDataAt (Point3I index);
		float GetDataAtOrZero (int ix, int iy, int iz);
		Func<int, float> GetGetDataAtZ (int ix, int iy, float defaultValue);
		Bitmap BuildXYBitmap (int sliceIndex, ColorProvider colorProvider, XYRestrictionIndices indices);
		ImageBuilder ImageBuilderMax { get; }
		ImageBuilder ImageBuilderAvg { get; }
		float[,] BuildSliceData (int sliceIndex, DataRegion region = null);
	}
	//=================
}
