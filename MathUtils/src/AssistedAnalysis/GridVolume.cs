using System;
using System.Linq;
using System.Collections.Immutable;
using System.Collections.Generic;
using devDept.Graphics;
using devDept.Geometry;
using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using MathNet.Numerics;
using MoreLinq;
using System.Runtime.CompilerServices;

using MathUtils;
using static MathUtils.Extensions;

namespace AssistedAnalysis {
	/// <summary>
	/// A grid of points (regularly spaced in a rectangular prism). Each position has an x, y, and z position.
	/// </summary>
	public class GridVolume {
		public ImmutableArray<double> XPositions { get; protected set; }
		public ImmutableArray<double> YPositions { get; protected set; }
		public ImmutableArray<double> ZPositions { get; protected set; }

		public ImmutableArray<int> XIndices { get; protected set; }
		public ImmutableArray<int> YIndices { get; protected set; }
		public ImmutableArray<int> ZIndices { get; protected set; }

		public double XSpacing { get; protected set; }
		public double YSpacing { get; protected set; }
		public double ZSpacing { get; protected set; }
		public BoundingBox3D IntersectionViewBoundingBox { get; protected set; }
		public GridVolume() { }

		public static GridVolume FromNumSamples(BoundingBox3D box, int numPositionsX, int numPositionsY, int numPositionsZ){
			// Integer counts are divided into the box lengths, so a count of zero gives an
			// infinite spacing.
			return new GridVolume(box, box.LengthX / numPositionsX, box.LengthY / numPositionsY, box.LengthZ / numPositionsZ);
		}
		public GridVolume(BoundingBox3D box,
		double XSpacing, double YSpacing, double ZSpacing)
		:this(box, XSpacing, YSpacing, ZSpacing, 0, 0, 0, 0){
		}

		public GridVolume(BoundingBox3D box,
		double XSpacing, double YSpacing, double ZSpacing,
		int minXoffset, int maxXoffset, int minYoffset, int maxYoffset)
		:this(
			box.MinCorner.X, box.MaxCorner.X,
			box.MinCorner.Y, box.MaxCorner.Y,
			XSpacing, YSpacing, ZSpacing,
			(int)Math.Max(Math.Round(box.LengthZ / ZSpacing), 1),
			box.MinCorner.Z,
			minXoffset, maxXoffset, minYoffset, maxYoffset
		){}
		static IEnumerable<double> CalcZPositions(double ZSpacing, int ZCount, double ZMin){
			return Enumerable.Range(0, ZCount).Select(i => ZMin + i * ZSpacing);
		}
		/// <summary>
		/// Create a new grid volume over the given X/Y range, with ZCount slices starting at ZMin.
		/// </summary>
		public GridVolume(double xmin, double xmax, double ymin, double ymax,
		double XSpacing, double YSpacing, double ZSpacing,
		int ZCount, double ZMin,
		int minXoffset, int maxXoffset, int minYoffset, int maxYoffset)
		:this(
			xmin, xmax,
			ymin, ymax,
			XSpacing, YSpacing,
			CalcZPositions(ZSpacing, ZCount, ZMin),
			minXoffset, maxXoffset, minYoffset, maxYoffset){}

		public GridVolume(double xmin, double xmax,
		double ymin, double ymax,
		double XSpacing, double YSpacing,
		IEnumerable<double> ZPositions,
		int minXoffset, int maxXoffset, int minYoffset, int maxYoffset){
			this.ZPositions = ZPositions.ToImmutableArray();
			// With fewer than two slices the spacing falls back to 1 so WorldToPixel_Z never
			// divides by zero; otherwise the first gap is taken as the spacing for every slice.
			ZSpacing = (this.ZPositions.Length < 2) ? 1 : (this.ZPositions[1] - this.ZPositions[0]);
			this.XSpacing = XSpacing;
			this.YSpacing = YSpacing;
			ZIndices = Enumerable.Range(0, this.ZPositions.Length).ToImmutableArray();
			// Offsets are counted in whole cells, so minXoffset -2 with spacing 0.5 starts the
			// grid 1.0 below xmin.
			double fullxmin = xmin + minXoffset * XSpacing;
			double fullymin = ymin + minYoffset * YSpacing;
			double fullxmax = xmax + maxXoffset * XSpacing;
			double fullymax = ymax + maxYoffset * YSpacing;
			// Ceiling keeps a partial last cell, e.g. a span of 10 with spacing 3 gives 4 columns
			// at 0, 3, 6 and 9; a span of zero or less gives no columns.
			XIndices = Enumerable.Range(0, (int)Math.Ceiling((fullxmax - fullxmin)/XSpacing)).ToImmutableArray();
			YIndices = Enumerable.Range(0, (int)Math.Ceiling((fullymax - fullymin)/YSpacing)).ToImmutableArray();
			XPositions = XIndices.Select(v => fullxmin + v * XSpacing).ToImmutableArray();
			YPositions = YIndices.Select(v => fullymin + v * YSpacing).ToImmutableArray();
			// The max offsets move the min corner and the min offsets move the max corner, so
			// negative min and positive max offsets shrink this box back to the inner region;
			// ZPositions.First throws when there are no slices.
			IntersectionViewBoundingBox = new BoundingBox3D(
				xmin + maxXoffset * XSpacing, ymin + maxYoffset * YSpacing, ZPositions.First(),
				xmax + minXoffset * XSpacing, ymax + minYoffset * YSpacing, ZPositions.Last()
			);
		}

		/// <summary>
		/// Convert a 2D world position to the closest pixel 2D position.
		/// </summary>
		public VPoint2I WorldToPixel2D(VPoint2D p) {
			return WorldToPixel2D(p.X, p.Y);
		}
		/// <summary>
		/// Convert a 2D world position to the closest pixel 2D position.
		/// </summary>
		public VPoint2I WorldToPixel2D(Point2D p) {
			return WorldToPixel2D(p.X, p.Y);
		}
		/// <summary>
		/// Convert a 2D world position to the closest pixel 2D position.
		/// </summary>
		public VPoint2I WorldToPixel2D(Point3D p) {
			return WorldToPixel2D(p.X, p.Y);
		}
		/// <summary>
		/// Convert a 2D world position to the closest pixel 2D position.
		/// </summary>
		public VPoint2I WorldToPixel2D(VPoint3D p) {
			return WorldToPixel2D(p.X, p.Y);
		}
		/// <summary>
		/// Convert a 2D world position to the closest pixel 2D position.
		/// </summary>
		public VPoint2I WorldToPixel2D(double x, double y) {
			// This is a linear scan over every column; on a tie MinBy keeps the lower index.
			int xIndex = XIndices.MinBy(i => Math.Abs(x - XPositions[i])).First();
			int yIndex = YIndices.MinBy(i => Math.Abs(y - YPositions[i])).First();
			return new VPoint2I(xIndex, yIndex);
		}
		/// <summary>
		/// Convert a 3D world position to the closest pixel 3D position.
		/// </summary>
		public Point3I WorldToPixel3D(Point3D p) {
			return WorldToPixel3D(p.X, p.Y, p.Z);
		}
		/// <summary>
		/// Convert a 3D world position to the closest pixel 3D position.
		/// </summary>
		public Point3I WorldToPixel3D(VPoint3D p) {
			return WorldToPixel3D(p.X, p.Y, p.Z);
		}
		/// <summary>
		/// Convert a 3D world position to the closest pixel 3D position.
		/// </summary>
		public Point3I WorldToPixel3D(double x, double y, double z) {
			int xIndex = XIndices.MinBy(i => Math.Abs(x - XPositions[i])).First();
			int yIndex = YIndices.MinBy(i => Math.Abs(y - YPositions[i])).First();
			int zIndex = WorldToPixel_Z(z, true);
			return new Point3I(xIndex, yIndex, zIndex);
		}
		/// <summary>
		/// Convert an X world position to the closest pixel X index.
		/// </summary>
		public int WorldToPixel_X(double x){
			// Sorted_FindClosest relies on XPositions rising with index, which the constructor
			// guarantees for a positive spacing.
			var closest = XIndices.Sorted_FindClosest(x, i => XPositions[i]);
			int under = closest.Item1, over = closest.Item2;
			double dunder = closest.Item3, dover = closest.Item4;
			// On an exact tie between the two neighbours the upper index is returned.
			if(Math.Abs(dunder - x) < Math.Abs(dover - x)){
				return under;
			}
			return over;
		}
		/// <summary>
		/// Convert a Y world position to the closest pixel Y index.
		/// </summary>
		public int WorldToPixel_Y(double y){
			var closest = YIndices.Sorted_FindClosest(y, i => YPositions[i]);
			int under = closest.Item1, over = closest.Item2;
			double dunder = closest.Item3, dover = closest.Item4;
			if(Math.Abs(dunder - y) < Math.Abs(dover - y)){
				return under;
			}
			return over;
		}
		/// <summary>
		/// Convert a Z world position to the closest pixel Z index.
		/// </summary>
		public int WorldToPixel_Z(double z, bool forceValidValue = true){
			// Z is found arithmetically from the first slice and the spacing, so it assumes evenly
			// spaced slices.
			int sliceIndex = (int)Math.Round((z - ZPositions[0]) / ZSpacing);
			// Without forceValidValue the result may fall outside the slice range and must be
			// checked by the caller.
			if(forceValidValue && sliceIndex < 0){
				return 0;
			}
			if(forceValidValue && sliceIndex >= ZPositions.Length){
				return ZPositions.Length - 1;
			}
			return sliceIndex;
		}
		/// <summary>
		///	Convert a 3D pixel position to a 3D world/global coordinate.
		/// </summary>
		/// <param name="xIndex">The zero-indexed X pixel location</param>
		/// <param name="yIndex">The zero-indexed Y pixel location</param>
		/// <param name="sliceIndex">The zero-indexed Z pixel (a.k.a. slice) location</param>
		/// <returns></returns>
		public Point3D PixelToWorld3D(int xIndex, int yIndex, int sliceIndex){
			// Only X and Y are range checked here; a bad slice index surfaces as the array's own
			// exception.
			if(xIndex < 0 || yIndex < 0 || xIndex >= XPositions.Length || yIndex >= YPositions.Length){
				throw new ArgumentOutOfRangeException();
			}
			return new Point3D(XPositions[xIndex], YPositions[yIndex], ZPositions[sliceIndex]);
		}
		/// <summary>
		///	Convert a 2D pixel position to a 2D world/global coordinate.
		/// </summary>
		/// <param name="xIndex">The zero-indexed X pixel location</param>
		/// <param name="yIndex">The zero-indexed Y pixel location</param>
		/// <returns></returns>
		public VPoint2D PixelToWorld2D(int xIndex, int yIndex){
			if(xIndex < 0 || yIndex < 0 || xIndex >= XPositions.Length || yIndex >= YPositions.Length){
				throw new ArgumentOutOfRangeException();
			}
			return new VPoint2D(XPositions[xIndex], YPositions[yIndex]);
		}

		/// <summary>
		/// Finds the first index whose position is at or after the given position.
		/// Returns -1 if it cannot be done.
		/// </summary>
		private static int FindFirstPos(ImmutableArray<int> indices, ImmutableArray<double> positions, double position){
			var c = indices.Sorted_FindClosest(position, i => positions[i]);
			int under = c.Item1, over = c.Item2;
			double underpos = c.Item3, overpos = c.Item4;
			// A position before the first sample yields under; one past the last sample yields -1.
			if(underpos < position){
				if(overpos < position)
					return -1;
				return over;
			}
			return under;
		}
		/// <summary>
		/// Finds the last index whose position is at or before the given position.
		/// Returns -1 if it cannot be done.
		/// </summary>
		private static int FindLastPos(ImmutableArray<int> indices, ImmutableArray<double> positions, double position){
			var c = indices.Sorted_FindClosest(position, i => positions[i]);
			int under = c.Item1, over = c.Item2;
			double underpos = c.Item3, overpos = c.Item4;
			// A position past the last sample yields over; one before the first sample yields -1.
			if(overpos > position){
				if(underpos > position)
					return -1;
				return under;
			}
			return over;
		}

		/// <summary>
		/// Returns the indices of the positions between the max and min z coordinates.
		/// </summary>
		public IEnumerable<int> IndicesInBoxZ(BoundingBox3D box, bool returnClosestIfNoneFound = false){
			int zfirst = FindFirstPos(ZIndices, ZPositions, box.MinCorner.Z);
			int zlast = FindLastPos(ZIndices, ZPositions, box.MaxCorner.Z);
			// An empty or inverted range means the box lies between slices or outside the grid.
			if(zfirst >= 0 && zlast >= 0 && zfirst <= zlast)
				return Enumerable.Range(zfirst, (zlast-zfirst)+1);
			if(!returnClosestIfNoneFound)
				return Enumerable.Empty<int>();
			// The fallback is clamped to a valid slice, so this branch always returns exactly one
			// index.
			return new int[]{WorldToPixel_Z(box.Center.Z)};
		}
		/// <summary>
		/// Converts a world space bounding box to an index bounding box.
		/// </summary>
		public IndexBoundingBox3 BoundingBoxToIndexBoundingBox(BoundingBox3D box){
			// A last bound may be -1 and a range may come out inverted, which IndexBoundingBox3 does not check.
			int xfirst = FindFirstPos(XIndices, XPositions, box.MinCorner.X),
				xlast = FindLastPos(XIndices, XPositions, box.MaxCorner.X),
				yfirst = FindFirstPos(YIndices, YPositions, box.MinCorner.Y),
				ylast = FindLastPos(YIndices, YPositions, box.MaxCorner.Y),
				zfirst = FindFirstPos(ZIndices, ZPositions, box.MinCorner.Z),
				zlast = FindLastPos(ZIndices, ZPositions, box.MaxCorner.Z);
			if(xfirst < 0) xfirst = XIndices.Length;
			if(yfirst < 0) yfirst = YIndices.Length;
			if(zfirst < 0) zfirst = ZIndices.Length;
			return new IndexBoundingBox3((xfirst, xlast), (yfirst, ylast), (zfirst, zlast));
		}

		/// <summary>
		/// Creates a BoundingBox3D that represents this grid volume.
		/// </summary>
		public BoundingBox3D GetBoundingBox3D(){
			var xdims = BoundingDimMinMax(0); var ydims = BoundingDimMinMax(1); var zdims =  BoundingDimMinMax(2);
			return new BoundingBox3D(
				new Point3D(xdims.min, ydims.min, zdims.min),
				new Point3D(xdims.max, ydims.max, zdims.max)
			);
			
		}

		/// <summary>
		/// Returns (min, max) for a given dimension.
		/// </summary>
		(double min, double max) BoundingDimMinMax(int dim){
			// Each sample is treated as the centre of a cell, so the box reaches half a spacing
			// past the outer samples.
			double xdif = XSpacing / 2.0;
			double ydif = YSpacing / 2.0;
			double zdif = ZSpacing / 2.0;
			if(dim == 0){
				return (XPositions.First() - xdif, XPositions.Last() + xdif);
			}
			if(dim == 1){
				return (YPositions.First() - ydif, YPositions.Last() + ydif);
			}
			if(dim == 2){
				return (ZPositions.First() - zdif, ZPositions.Last() + zdif);
			}
			// Only 0, 1 and 2 (X, Y, Z) are accepted.
			throw new ArgumentException();
		}
		/// <summary>
		/// The XY box (dimensions 0 and 1), the plane of the beams.
		/// </summary>
		public BoundingBox2D GetBoundingBox2D() => GetBoundingBox2D((0, 1));
		/// <summary>
		/// Returns a BoundingBox2D for a given set of 2 dimensions.
		/// </summary>
		public BoundingBox2D GetBoundingBox2D((int dim1, int dim2) dims){
			var xdims = BoundingDimMinMax(dims.dim1); var ydims = BoundingDimMinMax(dims.dim2);
			return new BoundingBox2D(xdims.min, ydims.min, xdims.max, ydims.max);
		}

		/// <summary>
		/// If no box is given, returns the first and last indices of the FULL matrix. Otherwise returns
		/// the pixel positions of the box's minimum and maximum corners.
		/// </summary>
		public (Point3I starting, Point3I ending) GetBoundingStartEnd(BoundingBox3D box = null){
			var starting = new Point3I(XIndices.First(), YIndices.First(), ZIndices.First());
			var ending = new Point3I(XIndices.Last(), YIndices.Last(), ZIndices.Last());
			if(box != null){
				// Corners are snapped to their nearest samples, and Z is clamped into range.
				starting = WorldToPixel3D(box.MinCorner);
				ending = WorldToPixel3D(box.MaxCorner);
			}
			return (starting, ending);
		}

		/// <summary>
		/// Creates a vector of grid spacings.
		/// </summary>
		public VVector3D GridSpacings => new VVector3D(XSpacing, YSpacing, ZSpacing);
	}

	/// <summary>
	/// Used to make a grid inside of a grid really quickly.
	/// </summary>
	public class IndexBoundingBox3 {
		/// <summary>
		/// Represents the starting and ending indeces for a GridVolume.
		/// </summary>
		public readonly (int, int) xrange, yrange, zrange;
		public readonly int[] XValues, YValues, ZValues;
		protected IndexBoundingBox3() { }
		public IndexBoundingBox3((int, int) xrange, (int, int) yrange, (int, int) zrange){
			this.xrange = xrange;
			this.yrange = yrange;
			this.zrange = zrange;
			// Ranges are inclusive, e.g. (2, 5) gives 2, 3, 4, 5; if the end is more than one
			// below the start, Enumerable.Range throws.
			XValues = Enumerable.Range(xrange.Item1, xrange.Item2 - xrange.Item1 + 1).ToArray();
			YValues = Enumerable.Range(yrange.Item1, yrange.Item2 - yrange.Item1 + 1).ToArray();
			ZValues = Enumerable.Range(zrange.Item1, zrange.Item2 - zrange.Item1 + 1).ToArray();
		}
		/// <summary>
		/// Produces a projection of points in the matrix on the X-Y plane (Z is ignored, all points on the 2d plane are produced).
		/// </summary>
		public IEnumerable<VPoint2I> XYPoints(){
			// Points come X-major: every Y for the first X, then the next X.
			return XValues.SelectMany(x => YValues, (a, b) => new VPoint2I(a, b));
		}
		/// <summary>
		/// Creates an IEnumerable of all of the points in the bounding box represented by this index.
		/// </summary>
		public IEnumerable<Point3I> AllPoints(){
			// Points are produced lazily, Z fastest, then Y, then X.
			foreach(int x in XValues){
				foreach(int y in YValues){
					foreach(int j in ZValues){
						yield return new Point3I(x, y, j);
					}
				}
			}
		}
	}
}
