/*
 * Builds the cross-section of a plate with an angled second plate standing on it, with optional
 * bevels, a weld gap and an optional clad layer, and packages it for drawing and ray tracing. The
 * constructor computes every line in a fixed order, because later lines are projected from or
 * clipped against earlier ones. It then styles the results through ApplyProperties and traces them
 * into a filled outline with CreateOuterPolygon. From these it builds a 2D ray-trace scene and a
 * 3D scene extruded along Piece.Length, and exposes everything through Scene. Optional parts such
 * as arcs, bevels and clad lines stay null when absent, and every group property filters out those
 * nulls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using OneOf;
using devDept.Geometry;
using MathUtils;
using System.Collections.Immutable;
using devDept.Eyeshot.Entities;

namespace ZennoRia.UTObjects.Piece
{
	/// <summary>
	/// Summary description for TGeometry.
	/// </summary>
	public class TGeometry : IPieceBuilder
	{
		SubjectPiece Piece;
		public esgLine lineTop;
		public esgLine lineTopWithGap;
		public esgLine lineCenter;
		public esgPoint ptLeftCross;
		public esgPoint ptRightCross;
		public esgLine lineBottom;
		public esgLine lnCap;
		public esgLine lnLeft;
		public esgLine leftBevel;
		public esgLine lnTopLeft;
		public esgArc3pt arcLeftBevel;
		public esgLine lnRight;
		public esgLine rightBevel;
		public esgLine lnTopRight;
		public esgArc3pt arcRightBevel;
		public esgLine bevelLine;
		public esgLine endCapLeft;
		public esgLine endCapRight;

		public esgRectangle cladRectangle;
		public esgLine cladTop;
		public esgLine cladBottom;

		public esgLayer backgroundLayer = new esgLayer();

		public PieceSceneGeometries Scene { get; }

		/// <summary>
		/// Clad geometry is built only when it is both shown and has positive thickness; a zero or
		/// negative ThicknessClad means no clad.
		/// </summary>
		public bool UseClad => Piece.CladShow && Piece.ThicknessClad > 0;

		/// <summary>
		/// Drops null entries, so optional graphics that were never created, or were nulled as
		/// degenerate, disappear from every group below.
		/// </summary>
		private IEnumerable<esgGraphic> MakeEnumerable(params esgGraphic[] graphics)
		{
			foreach (var g in graphics)
				if (g != null)
					yield return g;
		}

		public IEnumerable<esgGraphic> EndCaps => MakeEnumerable(endCapLeft, endCapRight);

		/// <summary>
		/// Listed in walking order around the outline: cap, right side, right bevel, right top,
		/// bottom, left side, left bevel, left top.
		/// </summary>
		public IEnumerable<esgGraphic> PieceOutline => MakeEnumerable(lnCap, lnRight, arcRightBevel, lnTopRight, lineBottom, lnLeft, arcLeftBevel, lnTopLeft);

		public IEnumerable<esgGraphic> CladGraphics => MakeEnumerable(cladTop, cladBottom);

		public IEnumerable<esgGraphic> InternalWeldGraphics => MakeEnumerable(leftBevel, rightBevel, bevelLine);

		public IEnumerable<esgGraphic> AllGraphics => PieceOutline.Concat(EndCaps).Concat(CladGraphics).Concat(InternalWeldGraphics);

		RayTraceScene2D RayTraceScene2D { get; set; }

		private RayTraceScene3D RayTraceScene3D { get; set; }

		private IEnumerable<IRayTraceable> RayTraceObjects3D { get; set; }

		IEnumerable<esgGraphic> ForegroundLayer => Enumerable.Empty<esgGraphic>();

		IEnumerable<esgGraphic> BackgroundLayer => backgroundLayer;

		IEnumerable<esgGraphic> DrawGraphics => AllGraphics;
		
		
		IEnumerable<esgGraphic> OverlayLayer { get; set; }

		/// <summary>
		/// Enumerates the finished fields, so it must run only after all geometry, including the
		/// nulling of degenerate bevels, is settled. The lower clad line is made non-refractive,
		/// and each weld bevel line is tagged "WeldBevel".
		/// </summary>
		void ApplyProperties()
		{
			foreach (var g in PieceOutline)
				Piece.SetPieceAttributes(g);

			foreach (var g in CladGraphics)
				Piece.SetPieceAttributesClad(g);

			if (cladBottom is not null)
				cladBottom.Refractive = false;

			foreach (var g in InternalWeldGraphics)
			{
				g.Tag = "WeldBevel";
				Piece.SetPieceAttributesWeld(g);
			}
			foreach (var g in EndCaps)
				Piece.SetPieceAttributesAbsorb(g);
		}

		public TGeometry(SubjectPiece piece)
		{
			var builder = piece.GetSceneBuilder(forRayTrace: true);

			// Piece must be assigned before UseClad is read on the next lines, because UseClad
			// dereferences it.
			Piece = piece;
			// Half-width of the base: the top line spans from -fWidthOfTop to +fWidthOfTop. For
			// example, Width 100 and PieceWidth 40 give max(50, 40) = 50.
			float fWidthOfTop = Math.Max(piece.Width / 2, piece.PieceWidth);

			// Base top sits at y = 0 and everything else hangs below it. For example, Thickness 20
			// with clad 3 gives a bottom at y = -23.
			var totalHeight = UseClad ? (piece.Thickness + piece.ThicknessClad) : piece.Thickness;
			lineTop = new esgLine(-fWidthOfTop, (double)0, fWidthOfTop, (double)0);
			// Bevel lines are clipped to this line, raised by TGap above the base top, rather than
			// to lineTop.
			lineTopWithGap = new esgLine(-fWidthOfTop, (double)piece.TGap, fWidthOfTop, (double)piece.TGap);
			lineTop.Name = "LineTop";
			var pen = new Pen(Color.Gray, 1);
			pen.DashStyle = DashStyle.Dash;
			
			// The bottom is a copy of the top line shifted down, so both lines always share the
			// same x extent.
			lineBottom = new esgLine(lineTop);
			lineBottom.Move(0, -totalHeight);
			lineBottom.Name = "LineBottom";

			if (piece.TPlateSide == TPlateSides.Left)
			{
				// The centre line's foot is moved in by half the plate thickness divided by
				// sin(angle), which is the horizontal half-width of a tilted plate. At 90° a
				// TThickness of 10 gives 5; at 30° it gives 10.
				lineCenter = esgLine.ProjectLine(-fWidthOfTop + (piece.TThickness / 2) / Math.Sin(Angles.Radians(piece.TAngle)), 0, piece.THeight, piece.TAngle);
			}
			else if (piece.TPlateSide == TPlateSides.Right)
			{
				lineCenter = esgLine.ProjectLine(fWidthOfTop - (piece.TThickness / 2) / Math.Sin(Angles.Radians(piece.TAngle)), 0, piece.THeight, piece.TAngle);
			}
			else
			{
				lineCenter = esgLine.ProjectLine(0, 0, piece.THeight, piece.TAngle);
			}

			lineCenter.Name = "LineCenter";

			// Cap across the upper end of the centre line, perpendicular to it.
			lnCap = esgLine.ProjectLine(lineCenter.End, piece.TThickness / 2, (float)lineCenter.Angle + 90);
			lnCap.Extend(piece.TThickness / 2, LineExtensions.Start | LineExtensions.End);
			lnCap.Name = "LineCap";

			// Projected backwards at twice THeight so it is long enough to cross the base top,
			// then trimmed to that crossing point.
			lnLeft = esgLine.ProjectLine(lnCap.End, piece.THeight * 2, piece.TAngle + 180);
			lnLeft.Name = "LineLeft";
			lnLeft.Intersect(lineTop, out ptLeftCross, false);
			lnLeft.End = ptLeftCross;

			lnTopLeft = new esgLine(lineTop.Start, ptLeftCross);
			// With a bevel, the side line is pulled back by the bevel height. The top segment is
			// pulled back too, unless the upright sits at this end of the base.
			if (piece.TBevelLeftHeight > 0)
			{
				if (piece.TPlateSide != TPlateSides.Left)
					lnTopLeft.Extend(-piece.TBevelLeftHeight);

				lnLeft.Extend(-piece.TBevelLeftHeight);


				//temporary new arc
				arcLeftBevel = new esgArc3pt(lnTopLeft.End, lnLeft.End, piece.TBevelLeftCap);
				arcLeftBevel.Name = "ArcLeftBevel";

				leftBevel = new esgLine(lnLeft.End, lnLeft.End.Project(500, lnLeft.Angle + piece.TBevelLeftAngle));
				leftBevel.Intersect(lineTopWithGap, out ptLeftCross, false);
				leftBevel.End = ptLeftCross;
				leftBevel.LineStyle = pen;
				leftBevel.Color = Color.Red;
				leftBevel.Name = "LeftBevel";

				// When both ends of the arc coincide, the bevel is degenerate, so both the arc and
				// its bevel line are dropped.
				if (arcLeftBevel.Start == arcLeftBevel.End)
				{
					arcLeftBevel = null;
					leftBevel = null;
				}
			}

			lnRight = esgLine.ProjectLine(lnCap.Start, piece.THeight * 2, piece.TAngle + 180);
			lnRight.Name = "LineRight";
			lnRight.Intersect(lineTop, out ptRightCross, false);
			lnRight.End = ptRightCross;
			// The right side is pulled back by the bevel height here, before the height check.
			lnRight.Extend((double)(-piece.TBevelRightHeight));


			lnTopRight = new esgLine(lineTop.End, ptRightCross);
			if (piece.TBevelRightHeight > 0)
			{
				if (piece.TPlateSide != TPlateSides.Right)
					lnTopRight.Extend(-piece.TBevelRightHeight);

				//temporary new arc
				arcRightBevel = new esgArc3pt(lnRight.End, lnTopRight.End, piece.TBevelRightCap);
				arcRightBevel.Name = "ArcRightBevel";

				// The angle is subtracted here to mirror the left bevel. ptLeftCross is simply
				// reused to receive the crossing point.
				rightBevel = new esgLine(lnRight.End, lnRight.End.Project(500, lnRight.Angle - piece.TBevelRightAngle));
				rightBevel.Intersect(lineTopWithGap, out ptLeftCross, false);
				rightBevel.End = ptLeftCross;
				rightBevel.LineStyle = pen;
				rightBevel.Name = "RightBevel";

				if (arcRightBevel.Start == arcRightBevel.End)
				{
					arcRightBevel = null;
					rightBevel = null;
				}
			}

			// The vertical ends of the base absorb rays instead of reflecting them.
			endCapLeft = new esgLine(lineTop.Start, lineBottom.Start);
			endCapLeft.AbsorbRay = true;
			endCapLeft.Name = "EndCapLeft";

			endCapRight = new esgLine(lineTop.End, lineBottom.End);
			endCapRight.AbsorbRay = true;
			endCapRight.Name = "EndCapRight";

			// If both bevels cross each other on rightBevel, they are cut to meet in a V. If they
			// do not intersect, a green line joins their ends along the gap line. With only one
			// bevel, a dashed line runs from its end to the other side's end.
			if (leftBevel != null && rightBevel != null)
			{
				if (rightBevel.Intersect(leftBevel, out ptLeftCross, true))
				{
					if (rightBevel.OnLine(ref ptLeftCross))
					{
						rightBevel.End = ptLeftCross;
						leftBevel.End = ptLeftCross;
					}
				}
				else
				{
					bevelLine = new esgLine(leftBevel.End, rightBevel.End);
					bevelLine.Color = Color.Green;
				}
			}
			else if (leftBevel != null && rightBevel == null)
			{
				bevelLine = new esgLine(leftBevel.End, lnRight.End);
				bevelLine.LineStyle = pen;
			}
			else if (leftBevel == null && rightBevel != null)
			{
				bevelLine = new esgLine(lnLeft.End, rightBevel.End);
				bevelLine.LineStyle = pen;
			}

			if (bevelLine != null)
				bevelLine.Name = "BevelLine";

			if (UseClad)
			{
				// The clad layer lies directly under the base, from y = -Thickness down by
				// ThicknessClad, and spans the same width as the top line.
				cladRectangle = new esgRectangle(-fWidthOfTop, -piece.Thickness, fWidthOfTop, -piece.Thickness - piece.ThicknessClad);
				cladTop = new esgLine(cladRectangle.TopLeft, cladRectangle.TopRight);
				cladBottom = new esgLine(cladRectangle.BottomLeft, cladRectangle.BottomRight);


				cladRectangle.Name = "CladRectangle";

				cladTop.Name = "CladTop";
				cladBottom.Name = "CladBottom";

				cladRectangle.Name = "CladRectangle";
			}

			ApplyProperties();

            // The outline becomes a filled background shape with an invisible edge.
            var (backgroundPolygon, backgroundLineTop, backgroundLineBottom) = CreateOuterPolygon();

			backgroundPolygon.Tag = "PieceOutline";
			backgroundPolygon.FillStyle = new SolidBrush(Controller.Options.PieceColorWithAlpha);
			backgroundPolygon.LineStyle = new Pen(new SolidBrush(Color.Transparent));

			backgroundLayer.Add(backgroundPolygon);
			piece.SetPieceAttributes(backgroundPolygon);

			var sceneObjects = new List<ISceneSolidObject2D>();

            var rayTraceObjects = new List<IRayTraceable>();

			RayTraceObjects3D = rayTraceObjects;

			// The background polygon gets a lower ray-trace priority (-100) than the clad
			// rectangle (-50).
			backgroundPolygon.RayTracePriority = -100;


			// Make the polygon first so it is processed first.
			{
				// The end caps are passed in alongside the polygon.
				var scene = SceneSolidObject2D.FromCompositPolygon(backgroundPolygon, null, endCapLeft, endCapRight);
				sceneObjects.Add(scene);
				rayTraceObjects.Add(CommonEsgWrapper.BuildFrom_CompositePolygonHack(builder, scene));
			}

			if (cladRectangle is not null)
            {
				cladRectangle.RayTracePriority = -50;
                sceneObjects.Add(SceneSolidObject2D.FromRectangle(cladRectangle));
				rayTraceObjects.Add(CommonEsgWrapper.BuildFrom(builder, cladRectangle));
			}

			RayTraceScene2D = new RayTraceScene2D(
                sceneObjects.ToImmutableArray(),
                InternalWeldGraphics.ToImmutableArray());
			
			// Weld bevel graphics join the 3D object list only after the 2D scene has captured
			// them separately.
			rayTraceObjects.AddRange(builder.GetRayTraceObjects(InternalWeldGraphics));

			// The 3D scene is closed by two flat faces made from the bounding box of all graphics.
			// Its corners are mapped onto XZ at depth 0 and at Piece.Length, and both faces absorb
			// rays.
			var pieceLayer = new esgLayer();
			pieceLayer.AddRange(AllGraphics);
			var extents = pieceLayer.RefreshExtents();
			esgPoint[] extentPoints = { extents.TopLeft, extents.TopRight, extents.BottomRight, extents.BottomLeft };
			var frontPoints = extentPoints.Select(p => p.ToPoint3DXZ(0));
			var backPoints = extentPoints.Select(p => p.ToPoint3DXZ(this.Piece.Length));

			var frontMesh = new Mesh();
			var backMesh = new Mesh();

			frontMesh.FromPlanarPolygon(frontPoints);
			backMesh.FromPlanarPolygon(backPoints);

			var front = FastFlatMeshWrapperFace.CreateFromOrderedPoints(frontMesh, new esgGraphic { AbsorbRay = true, Name = "T Front" }, frontPoints);
			var back = FastFlatMeshWrapperFace.CreateFromOrderedPoints(backMesh, new esgGraphic { AbsorbRay = true, Name = "T Back" }, backPoints);

			rayTraceObjects.Add(front);
			rayTraceObjects.Add(back);

			RayTraceScene3D = Piece.BuildBasicRayTraceScene3D(rayTraceObjects);

			OverlayLayer = piece.RenderSideViewDimensions();

			PieceGraphics pieceGraphics = new PieceGraphics(
				BackgroundLayer.ToImmutableList(),
				DrawGraphics.ToImmutableList(),
				ForegroundLayer.ToImmutableList());
			
			PieceGraphics overlayGraphics = PieceGraphics.Empty.With(Foreground: OverlayLayer.ToImmutableList());

			// Keeps the top and bottom outlines apart from the closed polygon, together with the
			// material.
			PieceGeometry2D pieceGeometry2D = new PieceGeometry2D(
				piece.Material, 
				backgroundLineTop.GetCompositePolyline2D(), 
				backgroundLineBottom.GetCompositePolyline2D(), 
				backgroundPolygon.GetCompositePolygon2D(), 
				backgroundPolygon
				);
			
			Scene = new PieceSceneGeometries(pieceGeometry2D, pieceGraphics, overlayGraphics, DrawGraphics.ToImmutableList(), RayTraceScene2D, RayTraceScene3D, builder);
		}

		/// <summary>
		/// Handles conversion of the piece outline to a polygon.
		/// Also builds the top and bottom outlines to conveniently support flipping.
		/// </summary>
		/// <returns>Tuple of the outline polygon, the line segments that make up the top of the outline, and the line segments that make up the bottom of the outline.</returns>
		public (esgCompositPolygon outline, esgCompositPolyline topOutline, esgCompositPolyline bottomOutline) CreateOuterPolygon()
		{
			// Each helper picks the endpoint with the larger or smaller coordinate; on a tie it
			// returns End.
			Func<esgLine, esgPoint> yMax = l => l.Start.Y > l.End.Y ? l.Start : l.End;
			Func<esgLine, esgPoint> yMin = l => l.Start.Y < l.End.Y ? l.Start : l.End;
			Func<esgLine, esgPoint> xMin = l => l.Start.X < l.End.X ? l.Start : l.End;
			Func<esgLine, esgPoint> xMax = l => l.Start.X > l.End.X ? l.Start : l.End;

			// The polygon runs from the cap down the right side, then out along the right top,
			// back along the bottom, in along the left top and up the left side. Each bevel arc
			// contributes a single point, its CenterArc, and only when the arc exists.
			esgCompositPolygon poly = new esgCompositPolygon() { Name = "Outline" };
			poly.AddPoint(xMin(lnCap));
			poly.AddPoint(xMax(lnCap));
			poly.AddPoint(yMin(lnRight));
			if (arcRightBevel is not null) poly.AddPoint(arcRightBevel.CenterArc);
			poly.AddPoint(xMin(lnTopRight));
			poly.AddPoint(xMax(lnTopRight));
			poly.AddPoint(xMax(lineBottom));
			poly.AddPoint(xMin(lineBottom));
			poly.AddPoint(xMin(lnTopLeft));
			poly.AddPoint(xMax(lnTopLeft));
			if (arcLeftBevel is not null) poly.AddPoint(arcLeftBevel.CenterArc);
			// yMin picks the lower end of the left side, which is where it meets the base top or
			// the bevel.
			poly.AddPoint(yMin(lnLeft));
			poly.ClosePolygon();
			poly.Hide3D = true;


			// Traces the same upper points from left to right, skipping the bottom line, which
			// becomes a separate two-point polyline from right to left.
			esgCompositPolyline polyLineTop = new esgCompositPolyline();
			polyLineTop.AddPoint(xMin(lnTopLeft));
			polyLineTop.AddPoint(xMax(lnTopLeft));
			if (arcLeftBevel is not null) polyLineTop.AddPoint(arcLeftBevel.CenterArc);
			polyLineTop.AddPoint(yMin(lnLeft));
			polyLineTop.AddPoint(xMin(lnCap));
			polyLineTop.AddPoint(xMax(lnCap));
			polyLineTop.AddPoint(yMin(lnRight));
			if (arcRightBevel is not null) polyLineTop.AddPoint(arcRightBevel.CenterArc);
			polyLineTop.AddPoint(xMin(lnTopRight));
			polyLineTop.AddPoint(xMax(lnTopRight));

			esgCompositPolyline polyLineBottom = new esgCompositPolyline();
			polyLineBottom.AddPoint(xMax(lineBottom));
			polyLineBottom.AddPoint(xMin(lineBottom));

			return (poly, polyLineTop, polyLineBottom);
		}
	}
}
