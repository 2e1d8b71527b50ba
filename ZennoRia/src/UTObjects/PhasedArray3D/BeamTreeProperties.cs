using MiraRa;
using MiraRa._3D;
using System.Linq;
using System;
using System.Runtime.CompilerServices;
using devDept.Geometry;
using SYTAREX.UI.Services;
using System.Collections.Immutable;
using static MiraRa._3D.BeamTree3D;

namespace ZennoRia.UTObjects.PhasedArray3D
{
	/// <summary>
	/// Ties a <see cref="MiraRa.BeamTreeViewPoints"/> to property accessors
	/// that get that property for the given view point.
	/// </summary>
	public class BeamTreeProperties : MiraRa.IBeamTreeProperties
	{
		/// <summary>
		/// Maps a view point to its localization key; the "$nnnn" prefix is part of the key passed
		/// to the localizer. Any value other than the four planes throws.
		/// </summary>
		public static string ViewPointUserString(MiraRa.BeamTreeViewPoints viewPoint)
		{
			string userStr = "";

			switch (viewPoint)
			{
				case BeamTreeViewPoints.BeamPlane:	userStr = "$2271 Beam Plane"; break;
				case BeamTreeViewPoints.XZPlane:	userStr = "$2268 XZ Plane"; break;
				case BeamTreeViewPoints.XYPlane:	userStr = "$2269 XY Plane";	break;
				case BeamTreeViewPoints.YZPlane:	userStr = "$2270 YZ Plane"; break;
				default: throw new ArgumentOutOfRangeException(nameof(viewPoint));
			}

			var localized = StaticLocalization.GetLocalizedString(userStr);
			return localized;
		}

		private class BT3DVals
		{
			public BeamTree3D bt;
			public BeamNode3D isectNode, inPieceNode;
			public BeamNodePath3D path;
			public BeamNode3D catchPieceIntersectNode;
		}
		private class BT2DVals
		{
			public BeamTree bt;
			public BeamNode isectNode, inPieceNode;
			public BeamNodePath path;
			public BeamNode catchPieceIntersectNode;
		}
		private BT3DVals bt3DVals = null;
		private BT2DVals bt2DVals = null;
		private SubjectPieceConfig pieceConfig;
		private IBeamTreeContext context;
		private BeamTree ogBeamTree;
		private BeamTree2DBuilderResult ogBuilder;
		
		/// <summary>
		/// Projects a 3D tree onto the plane for the view point. Circumferential XY and axial YZ
		/// project about a point half the OD below the origin; the other cases use a frame at the
		/// origin. BeamPlane is not handled here and throws.
		/// </summary>
		public static BeamTree GetBeamTree2D(SubjectPieceConfig piece, BeamTree3D bt3d, BeamTreeViewPoints viewPoint)
		{
			switch (viewPoint)
			{
				case BeamTreeViewPoints.XYPlane:
					if (piece.PieceMode == PieceTypeEnum.Circumferential)
						return bt3d.GetBeamTree2D(new Point3D(0, 0, -piece.OD / 2), Vector3D.AxisX);// front view, front is back
					else
						return bt3d.GetBeamTree2D(new CoordinateFrame(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisY));// front is front

				case BeamTreeViewPoints.YZPlane:	
					if(piece.PieceMode == PieceTypeEnum.Axial)
						return bt3d.GetBeamTree2D(new Point3D(0, 0, -piece.OD / 2), Vector3D.AxisY);// back view, back is back
					else	
						return bt3d.GetBeamTree2D(new CoordinateFrame(Point3D.Origin, Vector3D.AxisY, Vector3D.AxisX));// front is front

				case BeamTreeViewPoints.XZPlane:	return bt3d.GetBeamTree2D(new CoordinateFrame(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisZ));
				default: throw new ArgumentOutOfRangeException(nameof(viewPoint));
			}
		}

		/// <summary>
		/// Folds the relative angle into 0..90 and returns its complement, giving the angle to the
		/// interface normal. For example, a relative angle of 240 becomes 60 after the first fold,
		/// and 90 - 60 = 30.
		/// </summary>
		public static double GetBeamAngleWithInterfaceNorm(esgLine interfaceLine, esgLine beamLine)
		{
			double interfaceAngle = interfaceLine.RelativeAngle(beamLine);
			// Range check.
			if (interfaceAngle >= 180) interfaceAngle -= 180;
			interfaceAngle = Math.Abs(interfaceAngle);
			if (interfaceAngle > 90) interfaceAngle = 180 - interfaceAngle;
			// Return angle with normal line
			return 90 - interfaceAngle;
		}

		/// <summary>
		/// If the beam tree has a beam inside the piece.
		/// </summary>
		bool HasBeamInsidePiece => bt3DVals?.inPieceNode != null || bt2DVals?.inPieceNode != null;
		/// <summary>
		/// If the current instance is of 3D beam trees or
		/// 2d beam trees.
		/// </summary>
		bool Is3D => bt3DVals != null;
		/// <summary>
		/// If this instance is of 3D, this will be a 2D beam tree that is the corresponding
		/// results at the given <see cref="viewPoint"/>.
		/// </summary>
		public BeamTree BeamTreeFromViewPoint => bt2DVals?.bt;
		/// <summary>
		/// A 2D tree is read directly. A 3D-built tree fills bt3DVals, and for any view other than
		/// BeamPlane it also fills bt2DVals with the projected tree. So in 3D BeamPlane mode
		/// bt2DVals stays null, and 2D-only accessors must not be reached there.
		/// </summary>
		public BeamTreeProperties(IBeamTreeContext context, BeamTreeViewPoints viewPoint, SubjectPieceConfig subjectPieceConfig)
		{
			pieceConfig = subjectPieceConfig;
			this.context = context;
			ogBeamTree = context.BeamTree;
			
			this.viewPoint = viewPoint;
			// With no beam tree, both value sets stay null, so HasBeamInsidePiece is false and
			// Is3D is false.
			if (ogBeamTree == null) return;
			
			if(!(ogBeamTree.sourceBeamTree3dBuilderResult is BeamTree3D.BeamTree2DBuilderResult))
			{
				// 2D Read
				bt2DVals = new BT2DVals()
				{
					bt = context.BeamTree,
					isectNode = context.GetPieceIntersectNode(ogBeamTree),
					inPieceNode = context.GetFirstInsidePieceNode(ogBeamTree),
					path = ogBeamTree.GetBeamNodePathFromBeamset(context.VelocityMode),
					catchPieceIntersectNode = context.GetCatchPieceIntersectNode2D()
				};
			}
			else
			{
				ogBuilder = ogBeamTree.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult;
				var bt3d = ogBuilder.SourceTree;
				var bt3dCatch = (context.CatchBeamTree?.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult)?.SourceTree;

				bt3DVals = new BT3DVals()
				{ bt = ogBuilder.SourceTree, 
					isectNode = context.GetPieceIntersectNode(bt3d),
					inPieceNode = context.GetFirstInsidePieceNode(bt3d), 
					path = bt3d.GetBeamNodePathFromBeamset(context.VelocityMode),
					catchPieceIntersectNode = context.GetCatchPieceIntersectNode3D()
				};
				// BeamPlane reads the 3D nodes directly, so no projection is built and buildResult
				// stays null.
				if (viewPoint == BeamTreeViewPoints.BeamPlane) return;

				var bt2d = GetBeamTree2D(pieceConfig, bt3d, viewPoint);
				var bt2dCatch = bt3dCatch == null ? null : GetBeamTree2D(pieceConfig, bt3dCatch, viewPoint);
				// buildResult has to be set before the mappings below, which translate 3D nodes
				// into their projected 2D counterparts.
				buildResult = bt2d.sourceBeamTree3dBuilderResult as BeamTree2DBuilderResult;

				bt2DVals = new BT2DVals()
				{
					bt = bt2d, 
					isectNode = bt3DVals.isectNode == null ? null : buildResult.SourceMappings[bt3DVals.isectNode],
					inPieceNode = bt3DVals.inPieceNode == null ? null : buildResult.SourceMappings[bt3DVals.inPieceNode], 
					path = bt2d.GetBeamNodePathFromBeamset(context.VelocityMode),
				};

				// The catch node is mapped only when it exists, because indexing SourceMappings
				// with a null key is not possible.
				if (bt3DVals.catchPieceIntersectNode != null)
					bt2DVals.catchPieceIntersectNode = buildResult.SourceMappings[bt3DVals.catchPieceIntersectNode];
			}
		}


		BeamTreeViewPoints viewPoint;
		BeamTree2DBuilderResult buildResult;
		/// <summary>
		/// The view point this instance reads
		/// </summary>
		public BeamTreeViewPoints ViewPoint => viewPoint;



		#region Refracted Angle

		double GetRefractedAngleBeamPlane()
		{
			if (bt3DVals?.inPieceNode == null) return double.NaN;

			return bt3DVals.inPieceNode.Incoming.StartRefractedAngle.Degrees;
		}
		double GetRefractedAngle2D()
		{

			var inPieceRay = new esgLine(bt2DVals.inPieceNode.StartPoint, bt2DVals.inPieceNode.Point, GeometryCategories.None);
			return GetBeamAngleWithInterfaceNorm(bt2DVals.isectNode.IntersectRefLine, inPieceRay);
		}

		public double GetRefractedAngle()
		{
			if (!HasBeamInsidePiece) return double.NaN;

			// For a 2D tree, the YZ and XZ views report 0 instead of a measured angle.
			if (!Is3D) switch (viewPoint)
				{
					case BeamTreeViewPoints.BeamPlane:
					case BeamTreeViewPoints.XYPlane:
						return GetRefractedAngle2D();
					case BeamTreeViewPoints.YZPlane:
					case BeamTreeViewPoints.XZPlane:
						return 0;
					default: throw new ArgumentOutOfRangeException(nameof(viewPoint));
				}

			if (viewPoint == BeamTreeViewPoints.BeamPlane) return GetRefractedAngleBeamPlane();
			else return GetRefractedAngle2D();
		}


		#endregion Refracted Angle


		#region Distance to Exit

		double GetNearFieldBeamPlane()
		{
			/* Here:
			 * isectNode has the beam path on the wedge.
			 * inPieceBeamNode gives the total length on the wedge + drilled hole size.
			 * You need to correct the distance such that we are measuring on the surface.
			 * In TomView, we compute the value until the intersection node.
			 * If TomView's ToneBurst setting is on the edge, look at ButtEndToneBurst1 for example, (and zoom about 15x)
			 * you can see that the ToneBurst dis crosses the line.
			 * In 2d we compute the error (using 2^-13ish line positioning)
			 * In 3d we compute the error when we project from 3d to 2d (using 2^-13ish line positioning)
			 * If the ToneBurst dis doesn't hit the line at all we consider it error. We don't 'extend' the lines.
			 */
			var nearField = context.NearFieldCorrected(bt3DVals.isectNode.Incoming.TravelLength, 
				bt3DVals.inPieceNode.Incoming.StartRefractedAngle.Degrees, bt3DVals.isectNode.Incoming.EndAlphaAngle.Degrees);
			return nearField;
		}
		public double GetNearField()
		{
			if (!HasBeamInsidePiece) return double.NaN;
			
			if(!Is3D)
			{
				return context.NearFieldCorrected(bt2DVals.bt.FirstLine().Length, context.RefractedAngle, context.AlphaAngle(context.RefractedAngle));
				
			}
			else
			{
				if (viewPoint == BeamTreeViewPoints.BeamPlane) return GetNearFieldBeamPlane();


				double nearFieldSp = GetNearFieldBeamPlane();
				
				// This is the path length from the source to the wedge exit, summed over every
				// node up to and including isectNode.
				double isectNodeCumulativeDistFromSpThrough3dPath = bt3DVals.isectNode.ParentChainInclusive.Sum((nd) => nd.Incoming.TravelLength);
				// If the near field reaches past the exit, the point is placed along the in-piece
				// ray using the remaining length. Otherwise it lies on the wedge segment.
				Point3D nearfield2dPoint = (nearFieldSp > isectNodeCumulativeDistFromSpThrough3dPath) ?
						bt3DVals.inPieceNode.Incoming.StartRay.PointAtDistance(nearFieldSp - isectNodeCumulativeDistFromSpThrough3dPath) :
						bt3DVals.isectNode.Incoming.StartRay.PointAtDistance(nearFieldSp);

				// The 3D near-field point is projected into the 2D view, and its 2D path length is
				// taken as the exit length plus the distance from the exit to that point.
				esgPoint exactNearfield2dPoint = buildResult.Builder.GetPoint2D(nearfield2dPoint);

				double isectNodelength2d = bt2DVals.bt.GetPathLengthToPoint(bt2DVals.isectNode.Point);
				double exactIsectNodelength2d = isectNodelength2d + bt2DVals.isectNode.Point.Distance(exactNearfield2dPoint);

				return exactIsectNodelength2d;
			}
		}
		#endregion Distance to Exit


		#region RXAngle
		double GetRXAngleBeamPlane()
		{
			if (bt3DVals.catchPieceIntersectNode == null) return double.NaN;
			return bt3DVals.catchPieceIntersectNode.Incoming.EndAlphaAngle.Degrees;
		}
		double GetRXAngle2d()
		{
			if (bt2DVals?.catchPieceIntersectNode == null) return double.NaN;
			return bt2DVals.catchPieceIntersectNode.AngleIntersect;
		}
		public double GetRXAngle()
		{
			// When there is no catch intersection, RX angle returns NaN in every mode.
			if (!Is3D) return GetRXAngle2d();
			if (viewPoint == BeamTreeViewPoints.BeamPlane) return GetRXAngleBeamPlane();
			else return GetRXAngle2d();
		}
		#endregion
		#region TXAngle
		/// <summary>
		/// This is always 0.
		/// </summary>
		public double GetTXAngle()
		{
			return 0;
		}
		#endregion TXAngle


		#region Alpha Angle


		double GetAlphaAngleFrom2dVals()
		{
			if (bt2DVals?.isectNode == null) return double.NaN;

			// The result is built from the 2D node in the context of its tree to get the end alpha
			// angle.
			var hmm = bt2DVals.isectNode.AsRayTraceResult(bt2DVals.bt);
			return hmm.EndAlphaAngle.Degrees;
		}

		public double GetAlphaAngle()
		{
			if(Is3D)
			{
				if(viewPoint == BeamTreeViewPoints.BeamPlane)
				{
					if (bt3DVals?.isectNode == null) return double.NaN;
					return bt3DVals.isectNode.Incoming.EndAlphaAngle.Degrees;
				}
				else return GetAlphaAngleFrom2dVals();
			}

			switch (viewPoint)
			{
				case BeamTreeViewPoints.BeamPlane:
				case BeamTreeViewPoints.XYPlane:
					return GetAlphaAngleFrom2dVals();
				case BeamTreeViewPoints.YZPlane:
				case BeamTreeViewPoints.XZPlane:
					return 0;
				default: throw new ArgumentOutOfRangeException(nameof(viewPoint));
			}
		}

		#endregion

		#region Surface Distance


		double GetSurfaceDistance3D()
		{
			// The distance runs from path point 1 to point 3, or to point 2 when the path has only
			// three points. Paths shorter than 3 give NaN.
			if (bt3DVals.path.Count < 3) return double.NaN;
			var idx = bt3DVals.path.Count < 4 ? 2 : 3;
			return bt3DVals.path[1].Point.DistanceTo(bt3DVals.path[idx].Point);
		}
		public double GetSurfaceDistance()
		{
			if (viewPoint == BeamTreeViewPoints.BeamPlane && Is3D) return GetSurfaceDistance3D();

			if (bt2DVals == null) return double.NaN;
			var polyLine = bt2DVals.bt.GetBeamPath(context.VelocityMode); // If 2D, the 2D view point is the tree's view point. viewPoint cannot be Beamplane

			// At least three points are needed, so that index 2 exists.
			if (polyLine.Points.Count < 3) return double.NaN;
			int idx = polyLine.Points.Count < 4 ? 2 : 3;
			return polyLine.Points[1].Distance(polyLine.Points[idx]);
		}

		#endregion

		#region VPath


		double GetVPathDistance3D()
		{
			// beams always: 0:Source, 1:Wedge, 2:Block, 3:Weld, 4:Flaw, ...
			// if the path doesn't cross all of those, say 0:Source, 1:Wedge, 2:Outside Weld
			// then we can't compute the vPath
			if (bt3DVals.path.Count < 4) return double.NaN;

			// vpath is beams 2&3 
			double vpathLength = bt3DVals.path[2].Incoming.TravelPath.Length + bt3DVals.path[3].Incoming.TravelPath.Length;
			return vpathLength;

		}
		public double GetVPathDistance()
		{
			if (viewPoint == BeamTreeViewPoints.BeamPlane && Is3D) return GetVPathDistance3D();

			// beams always: 0:Source, 1:Wedge, 2:Block, 3:Weld, 4:Flaw, ...
			// if the path doesn't cross all of those, say 0:Source, 1:Wedge, 2:Outside Weld
			// then we can't compute the vPath
			if (bt2DVals == null || bt2DVals.path.Count < 4) return double.NaN;

			double vpathLength = bt2DVals.path[2].TravelPath(bt2DVals.bt).Length + bt2DVals.path[3].TravelPath(bt2DVals.bt).Length;
			return vpathLength;
		}

		#endregion

		#region Beam Exit Distance To Weld
		/// <summary>
		/// This always returns NaN; the null check does not change the result.
		/// </summary>
		double GetBeamExitToWeld3D()
		{
			if (bt3DVals.isectNode == null) return double.NaN;
			return double.NaN;
		}

		public double GetBeamExitToWeld()
		{
			if (viewPoint == BeamTreeViewPoints.BeamPlane && Is3D) return GetBeamExitToWeld3D();
			// Distance from exit point on wedge (isectNode) to weld center (00)
			if (bt2DVals?.isectNode == null) return double.NaN;
			// The weld center is taken as the 2D origin.
			return bt2DVals.isectNode.Point.Distance(esgPoint.Origin00);
		}
		#endregion Beam Exit Distance To Weld


		#region Beam Exit Distance To Wedge Center



		double GetBeamExitToWedge3D()
		{
			if (bt3DVals.isectNode == null) return double.NaN;
			return bt3DVals.isectNode.Point.DistanceTo(context.GetFrontCenterCoordinateFrame(bt3DVals.bt).Origin);
		}

		public double GetBeamExitToWedge()
		{
			if (viewPoint == BeamTreeViewPoints.BeamPlane && Is3D) return GetBeamExitToWedge3D();

			if (bt2DVals?.isectNode == null) return double.NaN;

			// In 3D, the wedge front center is projected into the current view. In 2D, the
			// requested probe front values are used.
			esgPoint wedgeFront = Is3D ?
				buildResult.Builder.Project.getesgPoint(context.GetFrontCenterCoordinateFrame(bt3DVals.bt).Origin) :
				context.ProbeBottomFrontRequestedValues;
			return bt2DVals.isectNode.Point.Distance(wedgeFront);
		}
		/// <summary>
		/// Wedge Probe X coordinate value.
		/// </summary>
		public double GetWedgeFrontX_XZPlane()
		{
			if(!Is3D)
			{
				return context.ProbeBottomFrontRequestedValues.X;
			}
			Point3D v = context.GetFrontCenterCoordinateFrame(bt3DVals.bt).Origin;
			return v.X;
		}
		#endregion Beam Exit Distane To Wedge Center



		#region Beam Spreadng


		
		/// <summary>
		/// Total beam spread that includes the probe angle
		/// </summary>
		public double BeamSpreadDegrees()
		{
			// Outside projected 3D views, the spread comes straight from the context.
			if (Is3D == false) return context.BeamSpreadAngle;
			if (viewPoint == BeamTreeViewPoints.BeamPlane) return context.BeamSpreadAngle;

			var piecing = context.GetFirstInsidePieceNode(context.BeamTree);
			BeamPathDescriptor descr = piecing?.GetBeamPathDescriptor();

			if (descr == null || context.BeamSpreadBeam1 == null || context.BeamSpreadBeam2 == null) return double.NaN;

			// Both spread beams are projected into this view, and the node that matches the first
			// in-piece node's path descriptor is followed. The spread is the absolute difference
			// of their world angles.
			var bt1 = GetBeamTree2D(pieceConfig, context.BeamSpreadBeam1, ViewPoint);
			var bt2 = GetBeamTree2D(pieceConfig, context.BeamSpreadBeam2, ViewPoint);
			var path1 = bt1?.GetBeamNodePath(descr, false);
			var path2 = bt2?.GetBeamNodePath(descr, false);
			if (path1 == null || path2 == null) return double.NaN;

			double ang1 = path1.Last().IncomingBeamStartWorldAngle;
			double ang2 = path2.Last().IncomingBeamStartWorldAngle;
			return Math.Abs(ang1 - ang2);
		}

		#endregion
	}
}
