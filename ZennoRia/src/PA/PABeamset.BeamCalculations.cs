/*
 * Computes phased-array beam paths for a beamset, prepares them for display and then works out the
 * receive (catch) side. CalculateBeam2D picks the launch angle and ray-traces a 2D tree, or hands
 * off to the 3D path. The launch angle comes from AlphaAngle, or, for axial pieces, from a numeric
 * search for the wanted refracted angle at a circular OD or ID surface. GenerateBeam crops that
 * tree, attaches a 3D view built now or on demand, and adds colours, near field, gates, focus and
 * ghosting. CatchBeams and CatchBeams3D find where each beam returns to a probe, derive the
 * receiving element range and render a CatchBeamset to get the catch tree and delays. The set-wide
 * Catch* fields are shared state: they are reset or overwritten per pass and widened beam by beam,
 * so the element calculation must run before the delay calculation.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using ZennoRia;
using MiraRa;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Base3D;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using ZennoRia.Modules.FocalLaw;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using MiraRa._3D;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.UTObjects.PhasedArray.Beamsets;
using MathNet.Numerics;
using devDept.Graphics;
using MiraRa.Utilities;

namespace ZennoRia.PA
{
	public abstract partial class PABeamset : IBeamTreeProviderContext
	{
		#region Beam Calculations/DBDrop

		/// <summary>
		/// Builds a one-off beam at element center BeamNum (index 0), using a default ray trace
		/// when none is given. In 3D mode the 3D tree is flattened onto the XZ plane, so callers
		/// always get a 2D BeamTree.
		/// </summary>
		internal BeamTree CalculateBeam(double BeamNum, int Skips, double RefractedAngle, double Z, BeamCorrection Correction = null, esgRayTrace rayTrace = null)
		{
			var beam = new PABeam(this)
			{
				ElementCenter = (float)BeamNum,
				RefractedAngle = RefractedAngle,
				BeamIndex = 0
			};
			var options = new GenerateBeamOptions(this, beam, rayTrace ?? DefaultRayTrace(), Skips, Z, Correction, BeamLineColor);
			if (Is3DMode)
			{
				var result = CalculateBeam3D(options);
				var tree3d = result.BeamTree3D;
				var pieceConfig = this.SubjectPiece.GetConfig();
				var tree2d = ZennoRia.UTObjects.PhasedArray3D.BeamTreeProperties.GetBeamTree2D(pieceConfig, tree3d, BeamTreeViewPoints.XZPlane);
				return tree2d;
			}
			else
			{
				var result = CalculateBeam2D(options);
				return result.BeamTree2D;
			}
		}

		/// <summary>
		/// For a probe pinned to the outer surface of an axial piece, finds the world direction in
		/// degrees to launch from worldOrigin so the beam refracts at the circular OD surface at
		/// desiredRefracted. The circle has radius OD/2 and center (0, -OD/2), so its top touches y
		/// = 0. The geometry is rotated about the center so the origin lies on the +x axis, a
		/// one-variable search over the incidence offset is run, and the winner is rotated back.
		/// </summary>
		public double doAngleAxialOD(VPoint2D worldOrigin, Angle desiredRefracted)
		{
			Circle2D circ = new Circle2D(new VPoint2D(0, -Controller.Document.SubjectPiece.OD / 2), Controller.Document.SubjectPiece.OD / 2);
			esgCircle esgCirc = new esgCircle(new esgPoint(0, -Controller.Document.SubjectPiece.OD / 2, PointTypes.Interface),
			Controller.Document.SubjectPiece.OD / 2);

			// A zero refracted angle needs normal incidence, so the answer is simply the direction
			// from the origin toward the circle center.
			if (Math.Abs(desiredRefracted.DegreesPlusMinus180) < 1e-5)
			{
				return (circ.Center - worldOrigin).Angle.DegreesPlusMinus180;
			}

			desiredRefracted = desiredRefracted * Probe.Flip;

			// Example: origin (0, 10) with OD 100 gives center (0, -50) and rotation 90°. Rotating
			// by -90° about the center moves the origin to (60, -50), 60 from the center on its +x
			// side.
			Angle rotation = (worldOrigin - circ.Center).Angle;
			Transformation2D rtra = Transformation2D.Rotation_deg(-rotation.Degrees, circ.Center);
			VPoint2D rotOriginVpoint = worldOrigin.Transformed(rtra);
			esgPoint esgOrigin = rotOriginVpoint.ToEsgPoint();

			// Scores a candidate offset in degrees by |refracted − |desired||. The ray leaves the
			// origin along 180° + angl in the rotated frame, that is, back toward the center.
			Func<double, double> f = (angl) =>
			{
				Angle res = Angle.FromRadians(Math.Asin(0) + Angle.FromDegrees(angl).Radians).ToPlusMinus180;
				// Zero offset is normal incidence, whose refracted angle is 0, so the error equals
				// |desired|.
				if (Math.Abs(res.DegreesPlusMinus180) < 1e-5)
				{
					return Math.Abs(desiredRefracted.Degrees);
				}
				esgLine inc = new esgLine(esgOrigin, esgOrigin - new esgPoint(MathUtils.Angles.Cos(res), MathUtils.Angles.Sin(res)));
				// A line that misses the circle (the tangent bounds can, by rounding) or meets it
				// past the critical angle (no refracted beam, NaN) scores 180, worse than any
				// refracted angle: the search then keeps to the beams that refract.
				if (!esgCirc.LineIntersections(inc, out List<esgPoint> sect))
					return 180;
				// The second crossing returned is used. The normal there points outward from the
				// center, and its angle to the ray minus 90 is fed to CalculateRefractedAngle as
				// the incidence angle.
				esgPoint inter = sect[1];
				esgLine seg = new esgLine(inter, inter + new esgPoint(inter - esgCirc.Center, true));
				// find angle inc->seg
				double ang = seg.RelativeAngle(inc);
				// refract
				Angle rang = Angle.FromDegrees(CalculateRefractedAngle(ang - 90));
				double diff = rang.Degrees - Math.Abs(desiredRefracted.Degrees);
				return double.IsNaN(diff) ? 180 : Math.Abs(diff);
			};

			// The search stays inside the tangent cone: max = asin(R / dist). In the example that
			// is asin(50/60) ≈ 56.4°, so offsets run over about [-56.4°, 56.4°].
			double dist = rotOriginVpoint.Distance(circ.Center);
			Angle max = Angle.FromRadians(Math.Asin(Controller.Document.SubjectPiece.OD / 2 / dist));
			Angle min = Angle.Degrees0;
			var kmin = (-max - min).DegreesPlusMinus180;
			var kmax = (max + min).DegreesPlusMinus180;
			// FindMinimum returns the minimizing offset, not the minimum score.
			var result = FindMinimum.OfScalarFunctionConstrained(f, kmin, kmax);
			var res = f(result);
			var deg = Angle.FromDegrees(result);
			// The incident ray points along 180° + the found offset in the rotated frame. That
			// direction is rotated back with the inverse transform, and its angle is returned.
			var nang = Angle.Degrees180 + deg;
			var vect = nang.ToUnitVector().Transformed(rtra.Inverse());
			var val = vect.Angle.Degrees;
			return val;
		}

		/// <summary>
		/// Same search as doAngleAxialOD for a probe pinned to the inner surface. Here the circle
		/// has radius ID/2 and center (0, -ID/2 - Thickness), so its top sits at y = -Thickness.
		/// </summary>
		public double doAngleAxialID(VPoint2D worldOrigin, Angle desiredRefracted)
		{
			Circle2D circ = new Circle2D(
				new VPoint2D(0, -Controller.Document.SubjectPiece.ID / 2 - Controller.Document.SubjectPiece.Thickness),
				Controller.Document.SubjectPiece.ID / 2);
			esgCircle esgCirc = new esgCircle(new esgPoint(0, -Controller.Document.SubjectPiece.ID / 2 - Controller.Document.SubjectPiece.Thickness, PointTypes.Interface),
			Controller.Document.SubjectPiece.ID / 2);

			// For zero refraction the answer is the radial direction pointing away from the
			// center, the reverse of the OD case.
			if (Math.Abs(desiredRefracted.DegreesPlusMinus180) < 1E-5)
			{
				return ((circ.Center - worldOrigin).Angle + Angle.Degrees180).DegreesPlusMinus180;
			}

			desiredRefracted = desiredRefracted * Probe.Flip;

			Angle rotation = (worldOrigin - circ.Center).Angle;
			Transformation2D rtra = Transformation2D.Rotation_deg(-rotation.Degrees, circ.Center);
			VPoint2D rotOriginVpoint = worldOrigin.Transformed(rtra);
			esgPoint esgOrigin = rotOriginVpoint.ToEsgPoint();

			Func<double, double> f = (angl) =>
			{
				Angle res = Angle.FromRadians(Math.Asin(0) + Angle.FromDegrees(angl).Radians).ToPlusMinus180;
				if (Math.Abs(res.DegreesPlusMinus180) < 1E-5)
				{
					return Math.Abs(desiredRefracted.Degrees);
				}
				esgLine inc = new esgLine(esgOrigin, esgOrigin - new esgPoint((float)MathUtils.Angles.Cos(res), (float)MathUtils.Angles.Sin(res)));
				// Unlike the OD scorer, the intersection result is not tested, and the first
				// crossing is used.
				esgCirc.LineIntersections(inc, out List<esgPoint> sect);
				esgPoint inter = sect[0];
				esgLine seg = new esgLine(inter, inter + new esgPoint(inter - esgCirc.Center, true));
				// find angle inc->seg
				double ang = seg.RelativeAngle(inc);
				// refract
				Angle rang = Angle.FromDegrees(CalculateRefractedAngle(ang - 90));
				double diff = rang.Degrees - Math.Abs(desiredRefracted.Degrees);
				// Past the critical angle there is no refracted beam (NaN), scored as in the OD solver.
				return double.IsNaN(diff) ? 180 : Math.Abs(diff);
			};

			double dist = rotOriginVpoint.Distance(circ.Center);
			Angle max = Angle.FromRadians(Math.Asin(Controller.Document.SubjectPiece.ID / 2 / dist));
			Angle min = Angle.Degrees0;
			// The search spans a fixed -90° to 90°.
			int kmin = -90;
			int kmax = 90;
			var result = FindMinimum.OfScalarFunctionConstrained(f, kmin, kmax);
			var res = f(result);
			var deg = Angle.FromDegrees(result);
			// The found offset itself, not 180° plus it, is rotated back to world coordinates
			// here.
			var nang = deg;
			var vect = nang.ToUnitVector().Transformed(rtra.Inverse());
			var val = vect.Angle;
			return val.Degrees;
		}

		/// <summary>
		/// Ray-traces a 2D beam tree for options.Beam. In 3D mode it returns CalculateBeam3D's
		/// result instead, so callers check both BeamTree2D and BeamTree3D.
		/// </summary>
		protected GenerateBeamResult CalculateBeam2D(GenerateBeamOptions options)
		{
			if (Is3DMode)
				return CalculateBeam3D(options);

			// Default launch angle through the wedge. For example, AlphaAngle 20 with BaseAngle 0
			// gives 290 when Flip is 1 and 250 when Flip is -1.
			double newWedgeAngle = 270 + (AlphaAngle(options.Beam.RefractedAngle) + Probe.BaseAngle) * Probe.Flip;

			if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial)
			{
				// inputs: Get the desired refracted Angle and position
				esgPoint b = BeamOrigin(options.Beam.ElementCenter);
				// On axial pieces with the newer calculation, a probe pinned to OD or ID replaces
				// that angle with the curved-surface solver's answer. Other pin modes keep the
				// wedge formula.
				if (!Controller.Options.LegacyAxialCalculations)
				{
					if (Probe.PinMode == ProbePinModes.PinOD)
					{
						newWedgeAngle = doAngleAxialOD(b.ToVPoint2D(), Angle.FromDegrees(options.Beam.RefractedAngle));
					}
					else if (Probe.PinMode == ProbePinModes.PinID)
					{
						newWedgeAngle = doAngleAxialID(b.ToVPoint2D(), Angle.FromDegrees(options.Beam.RefractedAngle));
					}
				}
			}

			// A NaN angle yields a result carrying only the options and no tree, which
			// GenerateBeam passes straight back.
			if (double.IsNaN(newWedgeAngle))
			{
				return new GenerateBeamResult()
				{
					Options = options,
				};
			}

			// Setup the Beam Calculator
			var beam = new ZennoRia.UTObjects.Base.UTBeam();
			beam.srvRayTrace = options.RayTrace;
			beam.Z = options.Z;
			// The origin is recomputed from the element center, and ProjectionAngle takes the
			// launch angle chosen above.
			beam.Origin = BeamOrigin(options.Beam.ElementCenter);
			beam.ProjectionAngle = (float)newWedgeAngle;
			beam.VelocityProbe = Probe.Velocity;
			beam.VelocityPiece = PieceVelocity;
			beam.CurrentWedge = Probe.Wedge;
			beam.Skips = options.Skips;
			beam.Correction = options.Correction;

			// Shim
			var tangentAngle = GetTransducerTangentAngleHack();

			// Get the Tree
			var beamTree = beam.ProjectBeam(VelocityMode, tangentAngle, beam.srvRayTrace._layerScene);
			// ExtrudeZ records the Z the beam was traced at.
			beamTree.ExtrudeZ = options.Z;
			return new GenerateBeamResult()
			{
				BeamTree2D = beamTree,
				Options = options,
			};
		}

		/// <summary>
		/// Produces a display-ready beam. It traces the beam, makes sure a 3D counterpart exists or
		/// can be built on demand, crops it, and applies colour, visibility, near field, gates,
		/// focus, DLADMARX catch and highlight settings.
		/// </summary>
		protected GenerateBeamResult GenerateBeam(GenerateBeamOptions options)
		{
			var result = CalculateBeam2D(options);
			var pieceConfig = SubjectPiece.GetConfig();
			// Wraps a 3D tree for the beam, crops it, and replaces result.BeamTree2D with its XZ
			// projection, using the root node's Y as ExtrudeZ. Because it writes to the captured
			// result, the deferred call below also overwrites that result's 2D tree when it runs.
			Func<BeamTree3D, PABeam3DProperties> BuildBeam3D = (beamTree3D) =>
			{
				var pabeam3D = new PABeam3DProperties(options.Beam);
				pabeam3D.LastRenderedBeamTree3D = beamTree3D;
				CropBeam3D(beamTree3D);
				result.BeamTree2D = ZennoRia.UTObjects.PhasedArray3D.BeamTreeProperties.GetBeamTree2D(pieceConfig, beamTree3D, BeamTreeViewPoints.XZPlane);
				result.BeamTree2D.ExtrudeZ = beamTree3D.RootNode.Point.Y;
				return pabeam3D;
			};
			if (result?.BeamTree3D != null)
			{
				options.Beam.Beam3D = BuildBeam3D(result.BeamTree3D);
			}
			else if (result?.BeamTree2D != null)
			{
				// For a 2D trace the 3D tree is not computed now; the beam's BuildBeam3D runs
				// CalculateBeam3D only when asked.
				options.Beam.BuildBeam3D = () => BuildBeam3D(CalculateBeam3D(options).BeamTree3D);
				CropBeam(result.BeamTree2D);
				result.BeamTree2D.ExtrudeZ = (double)Probe.SidePosition;
			}
			else
			{
				// With neither tree, for example after a NaN launch angle, the bare result is
				// returned with no rendering.
				return result ?? new GenerateBeamResult()
				{
					Options = options,
				};
			}
			// Rendering below works on result.BeamTree2D, which the 3D branch has just replaced
			// with the projected tree.
			options.Beam.LastRenderedBeamTree = result.BeamTree2D;
			result.BeamTree2D.BeamTreeProperties = new ZennoRia.UTObjects.PhasedArray3D.BeamTreeProperties(options.Beam, BeamTreeViewPoint, pieceConfig);

			var gTree = result.BeamTree2D;
			gTree.Color = options.Color;
			// Custom velocity mode hides paths matched by TreeViewHideNodes, and BySoundMode
			// colours each path by its last leg.
			if (VelocityModeCustom) gTree.CustomBeamVisibility = GetBeamVisibility;
			if (RenderStyle == BeamRenderStyle.ColorList) gTree.EnableColorList(_colorArray);
			else if (RenderStyle == BeamRenderStyle.BySoundMode) gTree.CustomBeamColors = GetBeamColor;

			RenderNearField(gTree, options.Beam.RefractedAngle);
			// Gates are placed along the beam path for the current velocity mode, and any extra
			// graphics they produce are carried on the result.
			esgPolyline aBeamPath = gTree.GetBeamPath(VelocityMode);

			RenderGates(gTree, aBeamPath, out var extraGraphics);
			result.ExtraGraphics.AddRange(extraGraphics);
			RenderFocus(gTree);
			gTree.IgnoreFirstBeam = true;
			// Dual-mode wedges get their receiving side traced here only when catch display is
			// off; with ShowCatch on, the catch is left to CatchBeams.
			if (Probe.Wedge.DualModeWedge && !ShowCatch)
			{
				GenerateDLADMARXBeam(options, result);
			}
			if (Ghosted)
				gTree.EnableGhosting();
			// HighlightedBeamNumber counts from 1 while BeamIndex counts from 0, so number 3
			// highlights index 2.
			if (ShowHighlightedBeam && options.Beam.BeamIndex == HighlightedBeamNumber - 1)
				gTree.Hilighted = true;
			return result;
		}

		// This is a dirty way to get the receiiver side of a DLADMARX
		// see beamtree3d.getbeamnodepatfromwedgeeditor.
		private void GenerateDLADMARXBeam(GenerateBeamOptions txOptions, GenerateBeamResult result)
		{
			// Traces the receive side by re-running the transmit options from the probe's first
			// transducer face that is not the transmit face. It reads txOptions.Beam.Beam3D, so
			// that must already be set, and a catch tree comes back only when the trace yields a
			// 3D tree.
			var catchOptions = txOptions.Clone();
			catchOptions.TXTransducerFace = Probe.Probe3D.AllFaces.OfType<IPATransducerFace3D>().First(f => f != txOptions.Beam.Beam3D.TXTransducerFace);
			catchOptions.Solver3DScene = new PABeamsetSolver3D.SceneProperties(this, catchOptions.TXTransducerFace, txOptions.Solver3DScene?.PieceOrWedgeBottom);
			result.DLADMARXBeam = CalculateBeam2D(catchOptions).BeamTree3D;
			if (result.DLADMARXBeam != null)
			{
				txOptions.Beam.Beam3D.LastRenderedCatchBeamTree3D = result.DLADMARXBeam;
				// A single element row on axis 2, or no focus, crops at the center plane;
				// otherwise the catch tree is cut at the focus point.
				if (catchOptions.TXTransducerFace.Axis2NumElements == 1 || FocusType == FocusTypes.None)
					CropBeam3DAtCenterPlane(result.DLADMARXBeam);
				else
					CropBeam3DAtFocusPoint(result.DLADMARXBeam);

				// [Workaround] CatchBeams* expects these values to be set from here
				txOptions.Beam.CatchElementStart = txOptions.Beam.StartElement;
				// Catch element range and angle are copied from the transmit side.
				txOptions.Beam.CatchElementEnd = txOptions.Beam.EndElement;
				txOptions.Beam.CatchProbeID = Probe.ID;
				txOptions.Beam.CatchAngle = txOptions.Beam.RefractedAngle;

				CatchProbeID = Probe.ID;
			}
		}

		/// <summary>
		/// A path is hidden when any hide entry matches it or is a sub-path of it. An empty hide
		/// list shows every path.
		/// </summary>
		protected bool GetBeamVisibility(BeamPathDescriptor desc)
		{
			foreach (var hide in TreeViewHideNodes)
			{
				if (hide.Matches(desc) || hide.IsSubPathOf(desc)) return false;
			}
			return true;
		}

		protected Color GetBeamColor(BeamPathDescriptor desc)
		{
			if (RenderStyle == BeamRenderStyle.BySoundMode)
			{
				// Colours by the sound mode of the path's final leg: compression gets
				// ColorCompress, and any other mode gets ColorShear.
				if (desc.Last().SoundMode == SoundModes.Compression) return ColorCompress;
				else return ColorShear;
			}
			else return Color.Black;
		}

		/// <summary>
		/// Finds where each 2D beam returns to a probe and fills in the beam's catch data; in 3D
		/// mode the work goes to CatchBeams3D.
		/// </summary>
		protected void CatchBeams(esgLayer layer, IEnumerable<GenerateBeamResult> results, bool Ghosted)
		{
			if (!ShowCatch) return;
			if (Is3DMode)
			{
				CatchBeams3D(layer, results, Ghosted);
				return;
			}

			// The set-wide catch range is cleared because CalculateCatchElements treats 0 as unset
			// and widens the range from each beam.
			CatchProbeID = null;
			CatchElementStart = 0;
			CatchElementEnd = 0;

			// The beam service's piece velocity is set first so its CatchBeams runs with this
			// set's piece velocity.
			Controller.srvBeam.VelocityPiece = PieceVelocity;

			foreach (var result in results)
			{
				// Determine CatchBeamNum for catch beam calculation
				var beam = result.Options.Beam;
				BeamTree bt = result.BeamTree2D;
				var catchResults = Controller.srvBeam.CatchBeams(Probe, bt, CatchModes.All);
				bool first = true;

				// Every catch is drawn, but only the first catch on a phased-array probe sets the
				// beam's catch angle, points, nodes, elements and delays. Catches on other probe
				// types do not clear the first flag.
				foreach (var catchResult in catchResults)
				{
					if (catchResult.Probe is PAProbe && first)
					{
						beam.CatchAngle = catchResult.Angle;
						beam.CatchTransducerPoint = catchResult.TransducerPoint;
						beam.CatchWedgePoint = catchResult.PieceExitPoint;
						beam.LastRenderedBeamTreeCatchNode = catchResult.TransducerIntersectNode;
						beam.LastRenderedBeamTreeCatchPieceIntersectNode = catchResult.PieceIntersectNode;
						// Elements are worked out before delays because
						// CalculateCatchBeamAndDelays reads beam.CatchElementStart and
						// CatchApertureElements.
						CalculateCatchElements(beam, (PAProbe)catchResult.Probe, beam.CatchTransducerPoint);
						CalculateCatchBeamAndDelays(beam, layer, (PAProbe)catchResult.Probe, beam.LastRenderedBeamTree.GetBeamNodePathFromBeamset(VelocityMode), beam.CatchTransducerPoint, beam.CatchWedgePoint);
					}

					IEnumerable<esgGraphic> catchTree = UTBeam.DrawCatchBeam(beam.LastRenderedBeamTree, Ghosted, new esgLine(catchResult.PieceExitPoint, catchResult.TransducerPoint));
					layer.AddRange(catchTree);
					if (catchResult.Probe is PAProbe) first = false;
				}
			}
		}

		/// <summary>
		/// 3D counterpart of CatchBeams: compression-mode catches are found on each 3D tree, and
		/// the first one fills the beam's catch data.
		/// </summary>
		protected void CatchBeams3D(esgLayer layer, IEnumerable<GenerateBeamResult> results, bool Ghosted)
		{
			foreach (var result in results)
			{
				// Determine CatchBeamNum for catch beam calculation
				var beam = result.Options.Beam;
				// The builder maps 3D points into the 2D view of result.BeamTree2D.
				var builder = (result.BeamTree2D.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult).Builder;

				// HACK! These transducer face should be passed in as the TXRX configuration
				var catchResults = UTBeam3D.CatchAll(result.BeamTree3D, SoundModes.Compression, result.Options.Correction, null, false).ToList();
				bool first = true;

				foreach (var catchResult in catchResults)
				{
					BeamsetHelpers.AddCatchGraphics3D(layer, result.BeamTree2D, catchResult, Ghosted);
					if (first)
					{
						var path = catchResult.NewNode.Parent.Incoming.TravelPath;
						// Only straight travel paths are handled; other kinds throw
						// NotImplementedException.
						if (!(path is ConstantTravelPath))
							throw new NotImplementedException();
						var transPathCurve = new Line(path.PathCurve.StartPoint, path.PathCurve.EndPoint);
						var transRay = new esgLine(builder.GetPoint2D(transPathCurve.StartPoint), builder.GetPoint2D(transPathCurve.EndPoint));

						var relAngle = transRay.Angle;
						// Folds the 2D ray's angle into a catch angle. Above 90, subtract 90 until
						// at most 90, so 130 gives 40 and 200 gives 20; otherwise take 90 minus
						// it, so 60 gives 30.
						if (relAngle > 90)
						{
							while (relAngle > 90) relAngle -= 90;
						}
						else
						{
							relAngle = 90 - relAngle;
						}
						beam.CatchAngle = relAngle;
						beam.CatchTransducerPoint = builder.GetPoint2D(catchResult.TransducerHitNormalRay.Point);
						beam.CatchWedgePoint = builder.GetPoint2D(catchResult.StartNode.Point);
						beam.Beam3D.LastRenderedBeamTree3DCatchNode = catchResult.NewNode;
						beam.Beam3D.LastRenderedBeamTree3DCatchPieceIntersectNode = catchResult.StartNode;
						// Runs before the delay calculation, which reads the set-wide
						// CatchElementStart and CatchApertureElements this call writes.
						CalculateCatchElements3D(beam, catchResult.TransducerFace as IPATransducerFace3D, catchResult.TransducerHitNormalRay.Point);
						CalculateCatchBeamAndDelays3D(beam, layer, catchResult, this, result.BeamTree3D.GetBeamNodePathFromBeamset(VelocityMode));
					}
					first = false;
				}
			}
			// The set-wide range spans all beams, from the lowest start to the highest end.
			// Results must be non-empty, since Min and Max throw on an empty sequence.
			CatchElementStart = results.Min(r => r.Options.Beam.CatchElementStart);
			CatchElementEnd = results.Max(r => r.Options.Beam.CatchElementEnd);
		}

		#region Catch Beam Calculations
		/// <summary>
		/// Works out a beam's receiving element range from where its catch hits the transducer
		/// baseline. An ApertureElements-wide window is centred on the hit, clamped to
		/// 1..TotalElements, and the set-wide catch range is widened to include it.
		/// </summary>
		internal void CalculateCatchElements(PABeam beam, PAProbe catchProbe, esgPoint catchIntersectPoint)
		{
			if (!ShowCatch || null == catchProbe) return;

			int element1 = 0, element2 = 0;

			// An invalid point leaves both at 0, which the clamps below turn into start 1 and end
			// 0.
			if (catchIntersectPoint.IsValid)
			{
				// Figure out which element it hit and setup the ending appropriately
				PATransducer trans = catchProbe.Transducer;
				esgLine baseline = trans.TransducerBaseline();
				// A hit more than 0.1 off the baseline leaves the beam's and the set's catch data
				// unchanged.
				if (!baseline.OnLine(ref catchIntersectPoint, 1e-01f))
					return;
				// For a reversed transducer the distance is measured from the other end.
				if (trans.TransducerReversed)
					baseline.Invert();
				// This reduces to distance / pitch: pitch 0.6 and distance 3.3 give (3.3 + 0.3) /
				// 0.6 − 0.5 = 5.5.
				double totalDistance = (catchIntersectPoint.Distance(baseline.Start) + trans.ElementPitch / 2) / trans.ElementPitch;
				totalDistance -= 0.5;
				// Even aperture 4: round(6.0) − 0.5 = 5.5 and floor(5.5 − 1.5) + 1 = 5, so
				// elements 5..8. Odd aperture 5, with integer 5/2 = 2: floor(5.5 − 2 + 1) = 4, so
				// 4..8.
				if (ApertureElements % 2 == 0)
				{
					double centerOffset = Math.Round(totalDistance + 0.5) - 0.5;
					element1 = (int)Math.Floor(centerOffset - ((ApertureElements - 1) / 2.0)) + 1;
				}
				else
					element1 = (int)Math.Floor((totalDistance - (ApertureElements / 2)) + 1);
				element2 = element1 + ApertureElements - 1;
			}

			// Always at least the one we hit
			element1 = Math.Max(1, element1);
			element2 = Math.Min(catchProbe.Transducer.TotalElements, element2);

			beam.CatchProbeID = catchProbe.ID;
			beam.CatchElementStart = element1;
			beam.CatchElementEnd = element2;

			CatchProbeID = catchProbe.ID;
			// 0 means no beam has set the range yet; after that the range only widens.
			if (CatchElementStart == 0) CatchElementStart = element1;
			else CatchElementStart = Math.Min(CatchElementStart, element1);

			if (CatchElementEnd == 0) CatchElementEnd = element2;
			else CatchElementEnd = Math.Max(CatchElementEnd, element2);

			CatchApertureElements = beam.CatchApertureElements;
		}

		/// <summary>
		/// 3D version: the face supplies the index along axis 1 and the same window arithmetic
		/// applies. The set-wide catch fields are overwritten with this beam's values rather than
		/// widened, and CatchBeams3D widens them afterwards.
		/// </summary>
		internal void CalculateCatchElements3D(PABeam beam, IPATransducerFace3D rxTransducerFace, Point3D catchIntersectPoint)
		{
			if (!ShowCatch || null == rxTransducerFace) return;
			var totalDistanceAxis1 = rxTransducerFace.GetElementIndexAxis1(catchIntersectPoint);
			if (ApertureElements % 2 == 0)
			{
				double centerOffset = Math.Round(totalDistanceAxis1 + 0.5) - 0.5;
				beam.CatchElementStart = (int)Math.Floor(centerOffset - ((ApertureElements - 1) / 2.0)) + 1;
			}
			else
				beam.CatchElementStart = (int)Math.Floor((totalDistanceAxis1 - (ApertureElements / 2)) + 1);
			beam.CatchElementEnd = beam.CatchElementStart + ApertureElements - 1;
			// Always at least one
			beam.CatchElementStart = Math.Max(1, beam.CatchElementStart);
			beam.CatchElementEnd = Math.Min(rxTransducerFace.Axis1NumElements, beam.CatchElementEnd);
			beam.CatchProbeID = rxTransducerFace.Transducer3D.Probe3D.Probe.ID;
			CatchProbeID = beam.CatchProbeID;
			CatchApertureElements = beam.CatchApertureElements;
			CatchElementEnd = beam.CatchElementEnd;
			CatchElementStart = beam.CatchElementStart;
		}

		/// <summary>
		/// Renders a one-beam CatchBeamset on the receiving probe to get the catch tree and delays.
		/// Without focus, the path's last two nodes form the catch path and the focus distance is
		/// 0.5; with focus, the path is trimmed at the focus point and its end part is used. A
		/// failed trim or beam-center search returns and leaves the beam's catch tree and delays as
		/// they were.
		/// </summary>
		public void CalculateCatchBeamAndDelays(PABeam beam, esgLayer layer, PAProbe probe, BeamNodePath path, esgPoint transducerPoint, esgPoint wedgePoint)
		{
			double focusDistInWedge;
			BeamNodePath path2;
			if (FocusType == FocusTypes.None)
			{
				path2 = new BeamNodePath(path.Tree);
				path2.Add(path.SecondLast());
				path2.Add(path.Last());
				focusDistInWedge = 0.5;
			}
			else
			{
				var path1 = path.Clone();
				var success = FocalLawFinder.GetFocusPointAndTrimPath(path1, this, out esgPoint dummy, out focusDistInWedge, false);
				if (!success) return;
				path2 = FocalLawFinder.GetFocusPointAndTrimPathEndPath(path, path1);
			}
			var beamset2 = new CatchBeamset(SubjectPiece, probe, this);

			// Find the beam angle from 90 to get the refracted angle
			if (!CalculateCatchBeamCenter(probe, transducerPoint, out beamset2._beamCenter))
				return;
			// The beam center is divided by the element pitch and then shifted by half an element
			// width.
			beamset2._beamCenter = beamset2._beamCenter / probe.Transducer.ElementPitch;
			beamset2._beamCenter = (float)(beamset2._beamCenter + (probe.Transducer.ElementWidth * 0.5));
			var pathRay = path2.getSegmentLine(-1);
			var wedgeBottom = new esgLine(probe.Wedge.PointBackBottom, probe.Wedge.PointFrontBottom);
			// The refracted angle is the last segment's angle to the wedge bottom minus 90, so 135
			// gives 45.
			var rAngle = pathRay.RelativeAngle(wedgeBottom);
			beamset2.NumSkips = path2.Count;
			beamset2.StartElement = beam.CatchElementStart;
			beamset2.ApertureElements = beam.CatchApertureElements;
			beamset2.RefractedAngle = rAngle - 90;
			beamset2.ShowElements = ShowElements;
			if (FocusType == FocusTypes.None)
			{
				beamset2.FocusType = FocusTypes.None;
			}
			else
			{
				// Half-path focusing at the travel length along the catch path computed from
				// focusDistInWedge.
				beamset2.FocusLength = (float)path2.CalcTravelLength(focusDistInWedge, 1.0);
				beamset2.FocusType = FocusTypes.HalfPath;
			}
			// Rendering computes the catch beam; only its first beam's tree and delays are kept.
			beamset2.RenderToLayer();
			var firstBeam = beamset2.Beams.First();
			beam.LastRenderedCatchBeamTree = firstBeam.LastRenderedBeamTree;
			beam.LastCatchCalculatedDelays = firstBeam.LastCalculatedDelays;
		}

		/// <summary>
		/// 3D version of CalculateCatchBeamAndDelays: the catch beamset's first beam is forced onto
		/// the arriving ray instead of being solved from an angle.
		/// </summary>
		public void CalculateCatchBeamAndDelays3D(PABeam beam, esgLayer layer,
			UTBeam3D.CatchResult catchResult, PABeamset sourceBeamset, BeamNodePath3D path)
		{
			double focusDistInWedge;
			BeamNodePath3D path2;
			if (FocusType == FocusTypes.None)
			{
				path2 = new BeamNodePath3D(path.Tree);
				path2.Add(path.SecondLast());
				path2.Add(path.Last());
				focusDistInWedge = 0.5;
			}
			else
			{
				var pathClone = path.Clone();
				var success = FocalLawFinder3D.GetFocuRayAndTrimPath(pathClone, GetCurrRenderResult(), out var _, out focusDistInWedge, false);
				if (!success) return;
				path2 = FocalLawFinder3D.GetFocusPointAndTrimPathEndPath(path, pathClone);
			}
			var beamset2 = new CatchBeamset(SubjectPiece, catchResult.TransducerFace.Transducer3D.Probe3D.Probe as PAProbe, this);
			// Goal: Set the correct CatchBeamTreeNode
			var overrideCalculatedRay = new ImmutableRay3D(catchResult.NewNode.Point, catchResult.NewNode.Incoming.EndVector.Reversed());
			beamset2.OverrideCalculatedRay[0] = Tuple.Create(catchResult.TransducerFace as IPATransducerFace3D, overrideCalculatedRay);
			beamset2.NumSkips = path2.Count;
			// Uses the set-wide catch fields, which CalculateCatchElements3D has just set for this
			// beam.
			beamset2.StartElement = CatchElementStart;
			beamset2.ApertureElements = CatchApertureElements;
			beamset2.ShowElements = ShowElements;
			if (FocusType == FocusTypes.None)
			{
				beamset2.FocusType = FocusTypes.None;
			}
			else
			{
				beamset2.FocusType = FocusTypes.HalfPath;
				beamset2.FocusLength = (float)path2.CalcTravelLength(focusDistInWedge, 1.0);
			}
			beamset2.RenderToLayer();
			var firstBeam = beamset2.Beams.First();
			// These stay null when the catch beamset produced no 3D beam.
			beam.Beam3D.LastRenderedCatchBeamTree3D = firstBeam.Beam3D?.LastRenderedBeamTree3D;
			beam.Beam3D.LastCatchCalculatedDelays3D = firstBeam.Beam3D?.LastCalculatedDelays3D;
		}
		#endregion

		/// <summary>
		/// Full spread angle in degrees for shear in the piece: 2 × asin(k × wavelength /
		/// UsedAperture), with k looked up for DBDrop. For example, k 1, wavelength 0.6 and
		/// aperture 6 give 2 × asin(0.1) ≈ 11.5°; a ratio above 1 yields NaN.
		/// </summary>
		public double BeamSpreadPieceShear(double RefractedAngle)
		{
			float kfact = Controller.srvTableLookup.GetKFactor(DBDrop);
			double usedApp = UsedAperture;
			double spreadAngle = utMath.Degrees(Math.Asin(kfact * WavelengthPieceShear / usedApp)) * 2;

			return spreadAngle;
		}

		/// <summary>
		/// Same formula, using the piece compression wavelength.
		/// </summary>
		public double BeamSpreadPieceCompress(double RefractedAngle)
		{
			float kfact = Controller.srvTableLookup.GetKFactor(DBDrop);
			double usedApp = UsedAperture;
			double spreadAngle = utMath.Degrees(Math.Asin(kfact * WavelengthPieceCompress / usedApp)) * 2;
			return spreadAngle;
		}

		/// <summary>
		/// Static form of the spread formula with wavelength = velocity / transducer frequency, for
		/// example 3.0 / 5.0 = 0.6.
		/// </summary>
		public static float CalcBeamSpread(double velocity, double dbDrop, double usedAperture, PATransducer transducer)
		{
			// Depends on UsedAperture, DBDrop (via kfact), and Velocity (via waveLength)
			double kfact = Controller.srvTableLookup.GetKFactor((float)dbDrop);
			double uaperture = usedAperture;
			double wavelength = velocity / transducer.Frequency;
			double spread = (float)(utMath.Degrees(Math.Asin(kfact * wavelength / uaperture)) * 2f);
			return (float)spread;
		}
		#endregion
		/// <summary>
		/// Draws a filled dot of the given size and colour with no visible outline.
		/// </summary>
		private esgGraphic ConstructMarker(esgPoint Center, Color Color, float Size)
		{
			esgEllipse ellipse = new esgEllipse(Center, Size);
			ellipse.FillStyle = new System.Drawing.SolidBrush(Color);
			ellipse.Color = Color.Transparent;
			return ellipse;
		}


		/// <summary>
		/// Prototype - Get the 3D Transducer face from the beam context without modifying PABeamset.    
		/// </summary>
		public IPATransducerFace3D GetTransducerFace(BeamTree beamtree)
		{
			// A tree projected from a 3D tree carries its builder, whose source beam gives the
			// transmit face. Otherwise, or when that beam has none, the probe's default face is
			// used.
			var builder = beamtree.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult;
			if (builder != null)
				return builder.SourceTree.Beam.GetPATXTransducerFace() ?? GetDefaultTransducerFace();
			else
				return GetDefaultTransducerFace();
		}

		public IPATransducerFace3D GetDefaultTransducerFace() => GetDefaultTransducerFace(this.Probe);
	}
}
