/*
 * Turns 2D drawing graphics into 3D Eyeshot entities for display, and into ray-traceable wrappers,
 * by placing each shape's outline in the XZ plane at its extrude start height and sweeping it
 * along the Y axis. GetEntities and GetRayTraceObjects are the entry points; they dispatch on the
 * graphic's runtime type to a LoadGraphic overload, and each overload builds a curve and hands it
 * to StandardRailSweep and DoSweep. SetupRevolve switches the instance into a revolve mode, read
 * by the extrude-range, translate and transform methods. In that mode, depth along Y is read as
 * arc length around the revolve axis, so shapes are rotated instead of extruded. Beam trees are
 * drawn separately as beam lines, focus boxes, gate discs and dashed near-field cylinders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using MiraRa._3D.RayTracing;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;

namespace MiraRa._3D {
	public class SceneBuilder3D {
		
		/// <summary>
		/// Full revolve angle used by StandardRailSweep when a graphic has no ExtrudeZ or no depth
		/// of its own.
		/// </summary>
		public double RevolveAngleDegrees { get; private set; }

		public esgPoint RevolveOriginEsg { get; private set; }

		/// <summary>
		/// 3D form of RevolveOriginEsg: the 2D X becomes 3D X and the 2D Y becomes 3D Z, with Y =
		/// 0.
		/// </summary>
		public Point3D RevolveOrigin { get; private set; }

		public Vector3D RevolveVector { get; private set; }

		/// <summary>
		/// Set by SetupRevolve and cleared by ClearRevolve; sweeps, translations, line wrappers and
		/// the 2D-to-3D transform all branch on it.
		/// </summary>
		public bool DoRevolve { get; private set; }

		public delegate void OnExceptionDelegate(Exception ex, esgGraphic grf);

		/// <summary>
		/// Static, so one handler receives failures from every SceneBuilder3D instance.
		/// </summary>
		public static event OnExceptionDelegate OnException;

		private static void HandleException(Exception ex, esgGraphic graphic) {
			OnException?.Invoke(ex, graphic);
		}

		/// <summary>
		/// Number of slices passed to RevolveAsMesh when a curve is revolved instead of swept.
		/// </summary>
		public int revolveAsMeshSlices = 100;

		public const double DEFAULTCHORDALERR = 0.01;

		public const Mesh.natureType DEFAULTNATURETYPE = Mesh.natureType.RichSmooth;
		public Mesh.natureType DefaultMeshNature = Mesh.natureType.RichSmooth;
		public const double DEFAULTTOL = 0.01;
		/// <summary>
		/// Depth used by GetExtrudeDepth whenever a graphic's own depth is 0 or NaN.
		/// </summary>
		public double DefaultExtrudeDepth;

		private double ArcSweepResolution = 0.1;

		/// <summary>
		/// When true, DoSweep returns the raw swept mesh and skips rebuilding the end caps.
		/// </summary>
		private bool _forRayTrace;

		public const int DEFAULTCYLINDERSLICES_FORDRAWING = 50;

		public SceneBuilder3D (bool forRayTrace = false) {
			this._forRayTrace = forRayTrace;
		}

		/// <summary>
		/// The graphic's colour overrides the entity's colour, and a solid fill brush on a fillable
		/// graphic overrides both.
		/// </summary>
		private void ApplyColours (Entity ent, esgGraphic grf) {
			// apply the colour and fill colour to the mesh

			var forecolour = ent.Color;

			if (grf != null) {
				forecolour = grf.Color;

				if (grf is IGeometryFill && grf.FillStyle != null) {
					var solid = grf.FillStyle as System.Drawing.SolidBrush;

					if (solid != null) {
						forecolour = solid.Color;
					}
				}

			}

			// With ApplyAlphaTo3D the colour gets a fixed alpha of 50 out of 255, so the shape is
			// drawn translucent.
			if (grf.ApplyAlphaTo3D) {
				ent.Color = System.Drawing.Color.FromArgb(DEFAULTCYLINDERSLICES_FORDRAWING, forecolour);
			} else {
				ent.Color = forecolour;
			}
		}

		/// <summary>
		/// Lazy iterator, so nothing runs until GetEntities materialises it. A graphic's own
		/// Get3DEntities delegate wins over all built-in handling, and its entities are yielded as
		/// returned.
		/// </summary>
		private IEnumerable<Entity> GetEntitiesInternal (esgGraphic grf) {
			
			if (grf.Get3DEntities != null) {
				var results = grf.Get3DEntities.Invoke(this);

				if (results != null) {
					foreach (var kv in results) {
						// Only pairs that name a graphic get its colours; entities paired with
						// null keep the colour they already have.
						if (kv.Value != null) {
							ApplyColours(kv.Key, kv.Value);
						}

						yield return kv.Key;
					}
				}

				yield break;
			}

			// One ancestor with Hide3DExtrusions is enough to suppress this graphic and everything
			// beneath it.
			if (grf.ParentChain.Any((g) => g.Hide3DExtrusions)) {
				yield break;
			}

			if (grf is esgImage || grf is esgImage2) {
				yield break;
			} else if (grf is esgArc3ptDimension) {
				// ignore 3d
				yield break;
			} else if (grf is esgArcDimension) {
				// ignore 3d
				yield break;
			}


			if (grf is BeamTree) {
				foreach (var e in LoadGraphic((BeamTree)grf)) {
					yield return e;
				}
				yield break;
			}

			Entity single = null;
			IEnumerable<Entity> multi = null;

			// The first matching test wins. If one of these types derives from another one further
			// down, it is handled by the earlier, more specific branch.
			if (grf is esgGroup) {
				multi = LoadGraphic((esgGroup)grf);
			} else if (grf is esgCompositPolygon) {
				single = LoadGraphic((esgCompositPolygon)grf);
			} else if (grf is esgCompositPolyline) {
				single = LoadGraphic((esgCompositPolyline)grf);
			} else if (grf is esgEllipse2) {
				single = LoadGraphic((esgEllipse2)grf);
			} else if (grf is esgRectangle2) {
				single = LoadGraphic((esgRectangle2)grf);
			} else if (grf is esgPolygon) {
				single = LoadGraphic((esgPolygon)grf);
			} else if (grf is esgPolyline) {
				single = LoadGraphic((esgPolyline)grf);
			} else if (grf is esgEllipse) {
				single = LoadGraphic((esgEllipse)grf);
			} else if (grf is esgCircle) {
				single = LoadGraphic((esgCircle)grf, DEFAULTCYLINDERSLICES_FORDRAWING);
			} else if (grf is esgOpenNURBSCurve) {
				single = LoadGraphic((esgOpenNURBSCurve)grf);
			} else if (grf is esgRectangle) {
				single = LoadGraphic((esgRectangle)grf);
			} else if (grf is IIsPolygon) {
				var poly = (grf as IIsPolygon).GetPolygon();
				
				// The polygon taken from the interface lacks the source's extrude settings, so
				// they are copied across before it is extruded.
				poly.CopyZDimensionFrom(grf);

				single = LoadGraphic(poly);
			} else if (grf is IIsPolyline) {
				var poly = (grf as IIsPolyline).GetPolyline();
				
				poly.CopyZDimensionFrom(grf);

				single = LoadGraphic(poly);
			} else if (grf is esgPolyVolume) {
				multi = LoadGraphic((esgPolyVolume)grf);
			} else if (grf is esgArc3pt) {
				multi = LoadGraphic((esgArc3pt)grf);
			} else if (grf is esgLine) {
				single = LoadGraphic((esgLine)grf);
			} else {
				// this particular 3D implementation is incomplete
				yield break;
			}

			if (multi != null) {
				foreach (var ent in multi) {
					ApplyColours(ent, grf);
					yield return ent;
				}
			}

			// Loaders return null for shapes with nothing to extrude, such as a zero-radius
			// circle; those yield nothing here.
			if (single != null) {
				ApplyColours(single, grf);
				yield return single;
			}
		}
		/// <summary>
		/// This returns the 3D extrusions of a 2D graphic (except a couple of 'incomplete' efforts such as image graphics which are not implemented)
		/// </summary>
		/// <param name="grf"></param>
		/// <returns></returns>
		public IEnumerable<Entity> GetEntities (esgGraphic grf) {
			try {
				// ToList forces the lazy iterator inside the try, so an exception from any loader
				// is caught here. It is reported through OnException and then yields an empty list
				// instead of propagating.
				return GetEntitiesInternal(grf).ToList();
			} catch (Exception ex) {
				HandleException(ex, grf);
			}
			return new List<Entity>();
		}

		/// <summary>
		/// Only Ellipse2D is supported: its bounding rectangle becomes an esgEllipse2 spanning
		/// centre-left to centre-right with the rectangle's height, carrying the styling of
		/// properties. Any other curve throws.
		/// </summary>
		public Mesh Curve2DToMesh(ICurve2D curve, esgGraphic properties) {
			if (curve is MathUtils.Geometry.Primitives.Ellipse2D) {
				var rect = (curve as Ellipse2D).RectangleRegion;

				var mimsEllipse = new esgEllipse2(rect.CenterLeft.ToEsgPoint(), rect.CenterRight.ToEsgPoint(), rect.Height);

				mimsEllipse.CopyEsgGraphicClassProperties(properties);

				return LoadGraphic(mimsEllipse);
			}

			throw new NotImplementedException();
		}
		/// <summary>
		/// This returns the raytraceable (not necessarily 'ray traceable') shapes of a 2D graphic by first performing a 3D extrusion and wrapping the results, unless the implementation has been sepcifically described (line or ellipse)
		/// </summary>
		/// <param name="graphics"></param>
		/// <returns></returns>
		public IEnumerable<IRayTraceable> GetRayTraceObjects(IEnumerable<esgGraphic> graphics) {
			foreach (var grf in graphics) {
				foreach (var item in GetRayTraceObjects(grf)) {
					yield return item;
				}
			}
		}

		/// <summary>
		/// GetEntities is not called until the result is enumerated, and non-mesh entities are
		/// silently dropped.
		/// </summary>
		IEnumerable<Mesh> GetEntitiesAsMesh (esgGraphic grf) {
			var ents = GetEntities(grf);

			foreach (var entity in ents) {
				if (entity is Mesh) {
					yield return entity as Mesh;
				}
			}
		}

		/// <summary>
		/// Gives a composite polyline for the composite, rectangle and polyline types, so their
		/// rays can be intersected in 2D. Ellipses return false because they get their own wrapper.
		/// </summary>
		private static bool GrfToCompositePolyline(esgGraphic grf, out esgCompositPolyline pl) {
			pl = null;

			if (grf is esgEllipse || grf is esgEllipse2) {
				// these have their own implementation
				return false;
			}

			if (grf is esgCompositPolyline) {
				pl = grf as esgCompositPolyline;
			} else if (grf is esgRectangle2) {
				pl = (grf as esgRectangle2).GetCompositePolygon();
			} else if (grf is esgRectangle) {
				pl = (grf as esgRectangle).GetCompositePolygon();
			} else if (grf is esgPolyline) {
				pl = (grf as esgPolyline).GetCompositePolyline();
			}
			return pl != null;
		}

		private IRayTraceable GetLineWrapper(esgLine line) {
			if (DoRevolve) {
				// In revolve mode the line's direction is measured in 3D XZ, which is the plane
				// the revolve axis (-X) lies in.
				var dir = new Vector3D(line.Start.ToPoint3DXZ(), line.End.ToPoint3DXZ()).Normalized();

				// A line parallel to the axis sweeps a cylinder, one perpendicular to it sweeps a
				// flat ring, and any other line sweeps a cone; each case gets its own wrapper.
				if (Vector3D.AreParallel(dir, RevolveVector)) {
					// doughnut types - a mesh will work better
					var extruded = LoadGraphic(line);

					// The cylinder's radius is the distance from the revolve origin to the nearest
					// point on the infinite line through the segment.
					var closestPoint = new ImmutableRay3D(line.Start.ToPoint3DXZ(), dir).ClosestPointTo(RevolveOrigin);
					var distanceToRevovleOrigin = closestPoint.DistanceTo(RevolveOrigin);
					
					var minX = Math.Min(line.Start.X, line.End.X);
					var maxX = Math.Max(line.Start.X, line.End.X);

					var xform = CylindricalMeshFace.CircleTransformByTopPoint(distanceToRevovleOrigin, Vector3D.AxisY, Vector3D.AxisZ, closestPoint);

					// The X range of the line limits which part of the cylindrical face counts as
					// a hit.
					return new CylindricalMeshFace(extruded, line, xform, null, new[] { new Tuple<double, double>(minX, maxX) });
				} else if (Vector3D.AreOrthogonal(dir, RevolveVector)) {
					return new MeshWrapperFace(LoadGraphic(line), line);
				} else {
					return new LineWrapperCone(line, line, GetExtrudeStart(line), GetExtrudeEnd(line), new ImmutableRay3D(RevolveOrigin, RevolveVector), Vector3D.AxisY);
				}
			} else {
				return new LineWrapper(line, line, GetExtrudeStart(line), GetExtrudeEnd(line));
			}
		}

		/// <summary>
		/// Lazy iterator used through GetRayTraceObjects. A graphic's GetRayTraceable delegate
		/// wins, and groups recurse through the public method so each child's failure is caught on
		/// its own.
		/// </summary>
		private IEnumerable<IRayTraceable> GetRayTraceObjectsInternal(esgGraphic grf) {
			
			if (grf.GetRayTraceable != null) {
				foreach (var gg in grf.GetRayTraceable.Invoke(this)) {
					yield return gg;
				}

				yield break;
			}

			if (grf is esgGroup) {
				var grp = grf as esgGroup;

				foreach (var g in grp.Graphics) {
					foreach (var item in GetRayTraceObjects(g)) {
						yield return item;
					}
				}

				yield break;
			}

			if (GrfToCompositePolyline(grf, out var pl)) {
				if (pl is esgCompositPolygon cpl) {
					// Closed composite polygons also pass their winding, so the wrapper can tell
					// inside from outside. Open polylines pass false for closed and null for the
					// winding.
					yield return new CommonEsgWrapper(this, GetEntitiesAsMesh(grf), cpl.IntersectRay, pl.Closed, cpl.IsClockwise(), GetExtrudeStart(grf), GetExtrudeEnd(grf), grf);
				} else {
					yield return new CommonEsgWrapper(this, GetEntitiesAsMesh(grf), pl.IntersectRay, false, null, GetExtrudeStart(grf), GetExtrudeEnd(grf), grf);
				}
			} else if (grf is esgEllipse2 ell2) {
				yield return CommonEsgWrapper.FromCurve2D(this, ell2.GetCurve2D(), ell2);
			} else if (grf is esgEllipse ell) {
				yield return CommonEsgWrapper.FromCurve2D(this, ell.GetCurve2D(), ell);
			} else if (grf is esgOpenNURBSCurve cu) {
				yield return CommonEsgWrapper.BuildFrom(this, cu);
			} else if (grf.GetType() == typeof(esgLine)) {
				yield return GetLineWrapper(grf as esgLine);
			} else if (grf.GetType() == typeof(esgCircle)) {
				yield return CommonEsgWrapper.BuildFrom(this, grf as esgCircle);
			} else {
				var gx = GetEntities(grf).ToList();

				// When every extruded entity is a mesh they are wrapped as mesh faces; otherwise
				// the mixed entity wrapper is used. An empty list counts as all meshes.
				if (gx.All((ent) => ent is Mesh)) {
					yield return new MeshWrapperFace(gx.Cast<Mesh>(), grf);
				} else {
					yield return new EntityWrapper(gx, grf);
				}
			}
		}

		public IEnumerable<IRayTraceable> GetRayTraceObjects(esgGraphic grf) {
			try {
				// As in GetEntities, ToList runs the lazy iterator inside the try so errors go to
				// OnException and give an empty list.
				return GetRayTraceObjectsInternal(grf).ToList();
			} catch (Exception ex) {
				HandleException(ex, grf);
				return new List<IRayTraceable>();
			}
		}


		public void SetupRevolve (esgPoint center, double angleDegrees) {
			RevolveAngleDegrees = angleDegrees;

			RevolveOriginEsg = center;
			// The 2D centre maps onto the XZ plane, and the axis is fixed along -X, so the
			// revolution turns about a line parallel to the X axis.
			RevolveOrigin = new Point3D(center.X, 0, center.Y);
			RevolveVector = Vector3D.AxisX.Reversed();

			DoRevolve = true;
		}

		/// <summary>
		/// Only the flag is cleared; the angle, origin and axis stay set for a later SetupRevolve.
		/// </summary>
		public void ClearRevolve () {
			DoRevolve = false;
		}

		/// <summary>
		/// A depth of 0 or NaN means the graphic has no depth of its own, so DefaultExtrudeDepth is
		/// used instead.
		/// </summary>
		public double GetExtrudeDepth (esgGraphic grf) {
			if (grf.ExtrudeDepth == 0 || double.IsNaN(grf.ExtrudeDepth)) {
				return DefaultExtrudeDepth;
			}

			return grf.ExtrudeDepth;
		}

		/// <summary>
		/// ExtrudeZ is the anchor and ExtrudeFrom says which part of the depth sits at it. Example:
		/// ExtrudeZ = 10 with depth 4 gives 10 for Start, 8 for Center and 6 for End. NaN gives 0.
		/// </summary>
		public double GetExtrudeStart (esgGraphic grf) {
			if (double.IsNaN(grf.ExtrudeZ)) {
				return 0;
			}

			if (DoRevolve) {
				// In revolve mode with TransformOnly the extrusion starts at 0, because the offset
				// is applied as a rotation instead of a height.
				if(grf.ExtrudeTransformMode == ExtrudeTransformMode.TransformOnly) {
					return 0;
				}
			}

			switch (grf.ExtrudeFrom) {
				case ExtrudeFromModes.Start:
					return grf.ExtrudeZ;
				case ExtrudeFromModes.Center:
					return grf.ExtrudeZ - GetExtrudeDepth(grf) / 2; ;
				case ExtrudeFromModes.End:
					return grf.ExtrudeZ - GetExtrudeDepth(grf);
			}

			// Reached only for an ExtrudeFrom value outside the three handled modes.
			return 0;
		}

		public double GetExtrudeEnd(esgGraphic grf) {
			return GetExtrudeStart(grf) + GetExtrudeDepth(grf);
		}

		public double GetExtrudeMiddle(esgGraphic grf) {
			return GetExtrudeStart(grf) + GetExtrudeDepth(grf) / 2;
		}

		/// <summary>
		/// Every ExtrudeFrom mode returns ExtrudeZ unchanged, and NaN returns 0; StandardRailSweep
		/// turns this distance into a revolve angle.
		/// </summary>
		public double GetTranslateDistance (esgGraphic grf) {
			if (!double.IsNaN(grf.ExtrudeZ)) {
				switch (grf.ExtrudeFrom) {
					case ExtrudeFromModes.Start:
						return grf.ExtrudeZ;
					case ExtrudeFromModes.Center:
						return grf.ExtrudeZ;
					case ExtrudeFromModes.End:
						return grf.ExtrudeZ;
				}
			}
			return 0;
		}

		public void PerformTranslate (Entity ent, Vector3D vector) {
			// In revolve mode the Y component, which is the extrude height, is not applied as a
			// shift. It becomes an arc length around the revolve axis: with radius 10 the
			// circumference is about 62.83, so Y = 15.71 rotates by about 90 degrees.
			if (DoRevolve) {
				var originalZ = vector.Y;
				vector.Y = 0;

				ent.Translate(vector);
				
				// The radius is the distance from the 2D origin to the revolve centre, not from
				// the entity itself.
				var radius = esgMath.Distance(new esgPoint(0, 0, PointTypes.Vertex), RevolveOriginEsg);
				var circumference = 2 * Math.PI * radius;

				var degreesOfRevolve = originalZ / circumference * 360;

				var xform = new Rotation(Angles.Radians(degreesOfRevolve), RevolveVector, RevolveOrigin);

				ent.TransformBy(xform);
			} else {
				ent.Translate(vector);
			}
		}
		/// <summary>
		/// This is doing some work to account for the fact that esgEyshot curve sweep function can fill the ends caps on closed sweeps incorrectly
		/// </summary>
		/// <param name="rail"></param>
		/// <param name="curve"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public Mesh DoSweep(Line rail, ICurve curve, double sweepValue, bool closed, Mesh.natureType type) {
			var originalmesh = curve.SweepAsMesh(rail, 0.001, sweepMethodType.RotationMinimizing, type);

			if (curve.IsClosed == false || _forRayTrace) {
				// no closed shape code executes, so return original mesh
				return originalmesh;
			}

			if (curve.IsPlanar(0.01, out var plane) == false || closed == false || (curve.IsClosed == false)) {
				return originalmesh;
			}

			var poly = curve as Entity;

			if (poly == null) {
				return originalmesh;
			}

			// A CompositeCurve may not have computed its vertices yet; Regen fills them in before
			// they are used for the caps.
			if (poly.Vertices == null) {
				if (poly is CompositeCurve c)
				{
					c.Regen(0.01);
				}
			}

			// replace both of the end caps with new ones that should fit properly
			var firstmesh = new Mesh(type);
			var otherend = new Mesh(type);

			var diff = new Vector3D(rail.StartPoint, rail.EndPoint);

			// The far cap uses the same outline moved by the full rail vector, so both caps lie at
			// the ends of the extrusion.
			var pms = poly.Vertices.Select((p) => p + diff).ToArray();

			// If either cap cannot be built as a planar polygon, the whole shape is swept as a
			// solid and converted to a mesh, and the caps built here are discarded.
			if (MiraRaExtensions3D.FromPlanarPolygon(firstmesh, poly.Vertices) == false || MiraRaExtensions3D.FromPlanarPolygon(otherend, pms) == false) {
				// this can happen if a polygon has a hole in it and the poly we are extruding must be flattened
				return curve.SweepAsSolid(rail, 0.001, sweepMethodType.RotationMinimizing).ConvertToMesh();
			}

			originalmesh.MergeWith(firstmesh, true, true);
			originalmesh.MergeWith(otherend, true, true);

			// now we have a mesh that has both ends flat filled
			return originalmesh;
		}

		/// <summary>
		/// Arcs use ArcSweepResolution and every other graphic uses 0.1; both values are currently
		/// the same.
		/// </summary>
		public double GetSweepValue (esgGraphic grf) {
			if (grf is esgArc3pt) {
				return ArcSweepResolution;
			}

			return 1.0 / 10.0;
		}

		/// <summary>
		/// The rail runs along Y from the extrude start to the extrude end at the reference point's
		/// X and Z. In revolve mode the shape is either swept and then rotated, or revolved
		/// directly.
		/// </summary>
		public Mesh StandardRailSweep (esgGraphic grf, ICurve curve, esgPoint referencePoint, bool closed) {
			double start = GetExtrudeStart(grf);
			double end = GetExtrudeEnd(grf);
			double translate = GetTranslateDistance(grf);

			Mesh mesh;

			var sv = GetSweepValue(grf);

			if (DoRevolve) {
				var radius = esgMath.Distance(new esgPoint(0, 0, PointTypes.Vertex), RevolveOriginEsg);
				var circumference = 2 * Math.PI * radius;

				if (grf.ExtrudeTransformMode == ExtrudeTransformMode.ExtrudeAndTransform) {					

					// ExtrudeAndTransform sweeps the full depth, re-centres the result on Y = 0 by
					// subtracting the middle height, then rotates it by the translate distance
					// read as arc length.
					var rail = new Line(referencePoint.X, start, referencePoint.Y, referencePoint.X, end, referencePoint.Y);

					mesh = this.DoSweep(rail, curve, sv, closed, DefaultMeshNature);
					var center = GetExtrudeMiddle(grf);

					mesh.Translate(0, -center, 0);

					var rotatebydegree = translate / circumference * 360;
					mesh.Rotate(Angles.Radians(rotatebydegree), RevolveVector, RevolveOrigin);
				} else {
					double a, r;

					// Without its own ExtrudeZ or depth, the graphic is revolved through
					// RevolveAngleDegrees centred on zero: for 90 degrees, from -45 to +45.
					// Otherwise ExtrudeZ gives the start angle and the depth gives the sweep, both
					// as arc length converted to degrees.
					if (double.IsNaN(grf.ExtrudeZ) || grf.ExtrudeDepth == 0) {
						r = Angles.Radians(RevolveAngleDegrees);
						a = -r / 2;
					} else {
						a = Angles.Radians(grf.ExtrudeZ / circumference * 360);
						r = Angles.Radians(grf.ExtrudeDepth / circumference * 360);
					}

					mesh = curve.RevolveAsMesh(a, r, RevolveVector, RevolveOrigin, revolveAsMeshSlices, DEFAULTCHORDALERR, DefaultMeshNature);
				}

				return mesh;
			}
			
			// A zero-length rail would give an empty sweep, so zero depth is widened to
			// DEFAULTTOL.
			if (end == start) {
				end += DEFAULTTOL;
			}

			var rail2 = new Line(referencePoint.X, start, referencePoint.Y, referencePoint.X, end, referencePoint.Y);

            mesh = DoSweep(rail2, curve, sv, closed, DefaultMeshNature);
			return mesh;
		}

		public IEnumerable<Entity> LoadGraphic (esgGroup import) {
			foreach (var gx in import.Graphics) {
				foreach (var next in GetEntities(gx)) {
					yield return next;
				}
			}
		}

		/// <summary>
		/// Lazy, and it writes the volume's fill, colour, extrude settings and 3D matrix onto each
		/// member polygon before extruding it. The member polygons stay changed afterwards.
		/// </summary>
		public IEnumerable<Entity> LoadGraphic (esgPolyVolume import) {
			foreach (var gx in import._Polygons) {
				gx.FillStyle = import.FillStyle;
				gx.Color = import.Color;

				gx.ExtrudeFrom = import.ExtrudeFrom;
				gx.ExtrudeDepth = import.ExtrudeDepth;
				gx.ExtrudeZ = import.ExtrudeZ;
				gx.ExtrudeTransformMode = import.ExtrudeTransformMode;

				gx.Matrix3DTransform = import.Matrix3DTransform;

				yield return LoadGraphic(gx);
			}
		}

		/// <summary>
		/// Approximates an ellipse or elliptic arc with straight segments in the XZ plane, then
		/// moves it to the graphic's centre at the extrude start height. When both angles are 0 it
		/// is a full turn; 400 segments then step by 2π/400 each.
		/// </summary>
		public CompositeCurve BuildEllipse (double width, double height, esgGraphic import, double startAngleRadians = 0, double endAngleRadians = 0, int segments = 400) {
			var start = GetExtrudeStart(import);

			double angleChange = 2 * Math.PI;

			// A non-zero start or end angle switches to the partial span end minus start, which
			// can be negative and then runs clockwise.
			if (startAngleRadians != 0 || endAngleRadians != 0) {
				angleChange = endAngleRadians - startAngleRadians;
			}

			double increment = angleChange / segments;

			double halfwidth = width / 2;
			double halfHeight = height / 2;


			var re = new ICurve[segments];

			double currentAngle = startAngleRadians;

			double curX = Math.Cos(currentAngle) * halfwidth;
			double curY = Math.Sin(currentAngle) * halfHeight;

			for (int i = 0; i < segments; i++) {
				currentAngle += increment;

				var nextX = Math.Cos(currentAngle) * halfwidth;
				var nextY = Math.Sin(currentAngle) * halfHeight;

				re[i] = new Line(curX, 0, curY, nextX, 0, nextY);
				curX = nextX;
				curY = nextY;
			}

			var cc = new CompositeCurve(re);
			cc.Translate(import.Center.X, start, import.Center.Y);
			return cc;
		}

		/// <summary>
		/// Angles come from Atan2 on the X and Y offsets of start and end from center. The arc is
		/// then the circular case of BuildEllipse, with diameter twice the start radius.
		/// </summary>
		public CompositeCurve BuildArcXZ (Point3D center, Point3D start, Point3D end, esgGraphic import) {
			var radius = center.DistanceTo(start);

			var a1 = Math.Atan2(start.Y - center.Y, start.X - center.X);
			var a2 = Math.Atan2(end.Y - center.Y, end.X - center.X);

			return BuildEllipse(radius * 2, radius * 2, import, a1, a2);
		}

		public Mesh LoadGraphic (esgCircle import, int segments = 50) {
			if (import.Radius == 0) {
				// nothing to extrude
				return null;
			}

			// Uses segments straight chords instead of a true circle; GetEntitiesInternal passes
			// 50.
			var cc = BuildEllipse(import.Diameter, import.Diameter, import, segments: segments);

			return StandardRailSweep(import, cc, import.TopLeft, true);
		}

		public Mesh LoadGraphic (esgOpenNURBSCurve import) {
			// A NURBS curve with no underlying Eyeshot curve yields null, which callers skip;
			// otherwise it is converted to a composite polyline and extruded as one.
			if (import.Curve?._eyeshotCurve == null) {
				return null;
			}

			var cpl = import.ToCompositPolyline();
			return LoadGraphic(cpl);
		}

		public Mesh LoadGraphic (esgEllipse import) {
			var start = GetExtrudeStart(import);

			// The ellipse lies on the ZX plane at the extrude start height, with half the height
			// and half the width as its two radii.
			var ellipse = new Ellipse(Plane.ZX, new Point3D(import.Center.X, start, import.Center.Y), import.Height / 2, import.Width / 2);
			return StandardRailSweep(import, ellipse, import.TopLeft, true);
		}

		public Mesh LoadGraphic (esgRectangle2 import) {
			var start = GetExtrudeStart(import);

			var pts = new List<Point3D>();

			// Corners go into 3D XZ at the extrude start height, and the first corner is repeated
			// so the path closes.
			pts.Add(new Point3D(import.TopLeft.X, start, import.TopLeft.Y));
			pts.Add(new Point3D(import.TopRight.X, start, import.TopRight.Y));
			pts.Add(new Point3D(import.BottomRight.X, start, import.BottomRight.Y));
			pts.Add(new Point3D(import.BottomLeft.X, start, import.BottomLeft.Y));
			pts.Add(new Point3D(import.TopLeft.X, start, import.TopLeft.Y));

			var lp = new LinearPath(pts);

			return StandardRailSweep(import, lp, import.TopLeft, true);
		}

		public Mesh LoadGraphic (esgEllipse2 import) {
			// esgEllipse2 builds its own mesh, calling back into this builder.
			return import.GetMesh(this);
		}

		/// <summary>
		/// Same construction as the esgRectangle2 overload: four corners on the XZ plane, with the
		/// first repeated to close the path.
		/// </summary>
		public Mesh LoadGraphic (esgRectangle import) {
			var start = GetExtrudeStart(import);

			var pts = new List<Point3D>();

			pts.Add(new Point3D(import.TopLeft.X, start, import.TopLeft.Y));
			pts.Add(new Point3D(import.TopRight.X, start, import.TopRight.Y));
			pts.Add(new Point3D(import.BottomRight.X, start, import.BottomRight.Y));
			pts.Add(new Point3D(import.BottomLeft.X, start, import.BottomLeft.Y));
			pts.Add(new Point3D(import.TopLeft.X, start, import.TopLeft.Y));

			var lp = new LinearPath(pts);

			return StandardRailSweep(import, lp, import.TopLeft, true);
		}

		public Mesh LoadGraphic (esgLine import) {
			var start = GetExtrudeStart(import);
			var line = new Line(import.Start.X, start, import.Start.Y, import.End.X, start, import.End.Y);
			// Swept as an open curve, so the result is a thin wall with no end caps; the graphic's
			// line width is copied onto it.
			var result =  StandardRailSweep(import, line, import.TopLeft, false);

			result.LineWeight = import.LineWidth;

			return result;
		}

		/// <summary>
		/// Draws each non-root node of the 3D tree as a segment from its incoming ray's start to
		/// the node. CustomBeamVisibility, when set, filters nodes by their path descriptor.
		/// </summary>
		public IEnumerable<Entity> LoadGraphic(BeamTree3D bt, BeamTree bt2d, BeamTree3D.BeamTree2DBuilderResult builder) {
			return bt.AllNodesButRoot
				.Where((nd) => bt2d.CustomBeamVisibility == null || bt2d.CustomBeamVisibility(nd.GetBeamPathDescriptor(false)))
				.Select((node) => new BeamLine(node.Incoming.StartRay.Point, node.Point) { Color = bt2d.GetNodeDrawColor(node.GetBeamPathDescriptor(false)) });
		}

		public IEnumerable<Entity> LoadFocusPoints (BeamTree bt2d, Transformation xform) {
			// A tree with no 3D source was built in 2D, so its positions need the 2D-to-3D
			// transform; a 3D-sourced tree is already in place.
			var beamtreeis2d = bt2d.sourceBeamTree3dBuilderResult == null;

			foreach (var fp in bt2d.FocusPoints) {
				var boxSize = 0.3;

				// The 3D source's end point is preferred when there is one.
				var pt = fp.Source3D?.EndRay.Point ?? fp.EndRay.Point;

				var box = Solid.CreateBox(boxSize, boxSize, boxSize);
				box.Color = System.Drawing.Color.Purple;
				// Each marker is a 0.3 cube turned about the (1,1,1) diagonal and shifted back by
				// half its size around the focus point.
				box.Rotate(Math.PI / 2, new Vector3D(1, 1, 1).Normalized());
				box.Translate(pt.ToVector() - new Vector3D(boxSize, boxSize, boxSize) / 2);

				if (beamtreeis2d) {
					box.TransformBy(xform);
				}

				yield return box;
			}
		}

		public IEnumerable<Entity> LoadGate (BeamTree bt2d, Transformation xform) {
			foreach(var kv in bt2d.Gates) {
				var gate = kv.Key;
				var color = kv.Value;

				var startRay = gate.Source3D == null ? gate.StartRay : gate.Source3D.StartRay;
				var endRay = gate.Source3D == null ? gate.EndRay : gate.Source3D.EndRay;

				// Each gate gets two small cylinders, radius 0.1 and height 0.01, placed on its
				// start and end rays so the Z axis lies along each ray.
				var cyl1 = Mesh.CreateCylinder(0.1, 0.01, 40);
				var cyl2 = Mesh.CreateCylinder(0.1, 0.01, 40);

				cyl1.TransformBy(startRay.AsZAxisTransformation());
				cyl2.TransformBy(endRay.AsZAxisTransformation());

				cyl1.Color = color;
				cyl2.Color = color;
				
				yield return cyl1;
				yield return cyl2;

				var b3d = gate.Source3D == null;

				// The travel paths come from the 3D source when present. Only paths drawn from a
				// 2D gate are moved by xform.
				var paths = b3d ? gate.TravelPaths() : gate.Source3D.TravelPaths();

				foreach (var p in paths) {
					if (p is ConstantTravelPath) {
						var cyl = Mesh.CreateCylinder(0.005, p.PathCurve.Length(), 10);

						cyl.TransformBy(new ImmutableRay3D(p.PathCurve.StartPoint, p.PathCurve.EndPoint).AsZAxisTransformation());

						if (b3d) {
							cyl.TransformBy(xform);
						}
						cyl.Color = color;
						yield return cyl;
					} else {
						// Only ConstantTravelPath is drawn; any other path type throws, and
						// GetEntities reports that through OnException.
						throw new NotImplementedException();
					}
				}
			}
		}

		public IEnumerable<Entity> LoadNearField(BeamTree bt2d, Transformation xform) {
			var color = bt2d.NearFieldColor;
			foreach (var p in bt2d.NearFieldPoints) {
				var b3d = p.Source3D == null;

				var paths = b3d ? p.TravelPaths() : p.Source3D.TravelPaths();
				// Zero-length paths are skipped, so they never reach the division below.
				foreach (var pp in paths.Where((pth) => pth.Length > 0)) {
					if (pp is ConstantTravelPath) {
						var sectionLen = 1.0;
						var emptyLen = 1.0;

						// Paths shorter than two sections and one gap are drawn as one solid
						// cylinder. This also keeps n at 1 or more in the division.
						if (pp.Length >= sectionLen * 2 + emptyLen) {
							var ray = new ImmutableRay3D(pp.PathCurve.StartPoint, pp.PathCurve.EndPoint);

							// n is the number of gaps; there are n + 1 sections and the gap widens
							// so the last section ends at the path end. Example: length 5.5 gives
							// n = floor(4.5 / 2) = 2 and a gap of (5.5 - 3) / 2 = 1.25, so
							// sections start at 0, 2.25 and 4.5.
							var n = Math.Floor((pp.Length - sectionLen) / (sectionLen + emptyLen));

							// just modify the empty len to cover wahtever the extra length is
							emptyLen = (pp.Length - (n + 1) * sectionLen) / n;
							
							for (int i = 0; i < n + 1; i++) {
								var cyl = Mesh.CreateCylinder(0.1, sectionLen, 10);

								cyl.TransformBy(ray.AsZAxisTransformation());

								if (b3d) {
									cyl.TransformBy(xform);
								}
								cyl.Color = color;
								yield return cyl;

								// Each step moves the ray's origin one section plus one gap along
								// its own direction.
								ray = new ImmutableRay3D(ray.PointAtDistance(sectionLen + emptyLen), ray.Direction);
							}
							
						} else {
							var cyl = Mesh.CreateCylinder(0.1, pp.PathCurve.Length(), 10);

							cyl.TransformBy(new ImmutableRay3D(pp.PathCurve.StartPoint, pp.PathCurve.EndPoint).AsZAxisTransformation());

							if (b3d) {
								cyl.TransformBy(xform);
							}
							cyl.Color = color;
							yield return cyl;
						}
					} else {
						throw new NotImplementedException();
					}
				}
			}
		}

		public IEnumerable<Entity> LoadGraphic (BeamTree bt2d) {
			// In revolve mode this transform rotates the tree by its extrude start read as arc
			// length; otherwise it is the identity.
			var xform = Get2DTo3DTransformation(bt2d);

			IEnumerable<Entity> beamlines;

			// A tree built from a 3D source draws that source's nodes directly; a purely 2D tree
			// draws each node lifted into 3D by CreateBeamLine.
			if (bt2d.sourceBeamTree3dBuilderResult is BeamTree3D.BeamTree2DBuilderResult) {
				var builder = (BeamTree3D.BeamTree2DBuilderResult)bt2d.sourceBeamTree3dBuilderResult;

				beamlines = LoadGraphic(builder.SourceTree, bt2d, builder);

			} else {

				beamlines = bt2d.AllNodes()
					.Where((nd) => bt2d.CustomBeamVisibility == null || bt2d.CustomBeamVisibility(nd.GetBeamPathDescriptor()))
					.Select((node) => {
						var line = CreateBeamLine(bt2d, node, xform);
						line.Color = bt2d.GetNodeDrawColor(node.GetBeamPathDescriptor());
						line.GroupIndex = 1;
						return line;
					});
			}

			var focus = LoadFocusPoints(bt2d, xform);
			var gates = LoadGate(bt2d, xform);
			var nearfield = LoadNearField(bt2d, xform);

			// All four parts are lazy, so the entities are only built when the concatenated result
			// is enumerated.
			return beamlines.Concat(focus).Concat(gates).Concat(nearfield);
		}

		/// <summary>
		/// In revolve mode it combines a shift of -start along Y with a rotation by start read as
		/// arc length around the revolve axis. The graphic's height is thus turned into an angle
		/// instead of an offset.
		/// </summary>
		public Transformation Get2DTo3DTransformation(esgGraphic graphic) {
			if (DoRevolve) {
				var start = GetExtrudeStart(graphic);

				var radius = esgMath.Distance(new esgPoint(0, 0, PointTypes.Vertex), RevolveOriginEsg);
				var circumference = 2 * Math.PI * radius;

				var xform = new Rotation(Angles.Radians(start / circumference * 360), RevolveVector, RevolveOrigin);
				var xform2 = new Translation(0, - start, 0);

				return xform * xform2;
			} else {
				return new Identity();
			}
		}

		public BeamLine CreateBeamLine(BeamTree bt2d, BeamNode node, Transformation xform) {

			// these are in 2d
			var p1 = node.StartPoint;
			var p2 = node.Point;

			// convert them all into 3D
			var start = GetExtrudeStart(bt2d);

			// The 2D segment is placed on the XZ plane at the tree's extrude start height, and
			// xform then moves it into the 3D scene.
			var line = new BeamLine(p1.X, start, p1.Y, p2.X, start, p2.Y);

			line.TransformBy(xform);
			line.ColorMethod = colorMethodType.byLayer;

			return line;
		}

		/// <summary>
		/// Walks the points after removing close duplicates. A Vertex point adds a straight line
		/// from the previous point, and an Arc point marks an arc's middle, with its end being the
		/// next point. An Arc point therefore must not be the last point.
		/// </summary>
		public CompositeCurve LoadCompositPolyGon (esgCompositPolygon importx, double YOffset) {
			var import = importx.ClosePointsRemoved();

			var pt1 = import.Points[0];

			var cc = new CompositeCurve();

			for (int i = 1; i < import.Points.Count; i++) {
				if (import.Points[i].PointType == PointTypes.Vertex) {
					cc.CurveList.Add(new Line(pt1.X, YOffset, pt1.Y, import.Points[i].X, YOffset, import.Points[i].Y));
				} else if (import.Points[i].PointType == PointTypes.Arc) {
					// 3 pt arc
					var arc = new esgArc3pt(pt1, import.Points[i + 1], import.Points[i]);


					// Eyeshot can only process arcs of 180 angle or less
					if (arc.Sweep > 180) {
						// Arcs over 180 degrees are split in two at their centre and each half is
						// added as a three-point arc.
						arc.SplitArcCenter(out var arc1, out var arc2);

						var i1 = new Arc(
							new Point3D(arc1.StartPoint.X, YOffset, arc1.Start.Y),
							new Point3D(arc1.CenterArc.X, YOffset, arc1.CenterArc.Y),
							new Point3D(arc1.End.X, YOffset, arc1.End.Y),
							false);

						cc.CurveList.Add(i1);

						i1 = new Arc(
							new Point3D(arc2.StartPoint.X, YOffset, arc2.Start.Y),
							new Point3D(arc2.CenterArc.X, YOffset, arc2.CenterArc.Y),
							new Point3D(arc2.End.X, YOffset, arc2.End.Y),
							false);

						cc.CurveList.Add(i1);
					} else {
						// build both as arcs

						var s = new Point3D(arc.StartPoint.X, YOffset, arc.Start.Y);
						var m = new Point3D(arc.CenterArc.X, YOffset, arc.CenterArc.Y);

						var e = new Point3D(arc.End.X, YOffset, arc.End.Y);

						// Three collinear points have no circle through them, so the span is drawn
						// as two lines through the middle point.
						if (esgPoint.ArePointsColinear(arc.StartPoint, arc.CenterArc, arc.End)) {
							// colinear points cannot form circle - draw them as lines
							cc.CurveList.Add(new Line(s, m));
							cc.CurveList.Add(new Line(m, e));
						} else {
							var i1 = new Arc(s, m, e, false);
							cc.CurveList.Add(i1);
						}
					}

					// move forward one more, skipping the center point of the arc
					i++;
				}

				// After an arc, i has moved onto the arc's end point, so the next segment starts
				// there.
				pt1 = import.Points[i];
			}

			return cc;
		}

		/// <summary>
		/// The outline is built at the extrude start height, then swept closed from the polygon's
		/// first point.
		/// </summary>
		public Mesh LoadGraphic (esgCompositPolygon import) {
			var start = GetExtrudeStart(import);

			var cc = LoadCompositPolyGon(import, start);

			return StandardRailSweep(import, cc, import.FirstPoint, true);
		}

		/// <summary>
		/// Same walk as LoadCompositPolyGon, but the oversized-arc halves are built from centre,
		/// start and end instead of three points on the arc. The result is swept open, so no caps
		/// are added.
		/// </summary>
		public Mesh LoadGraphic (esgCompositPolyline importx) {
			var import = importx.ClosePointsRemoved();

			var start = GetExtrudeStart(import);

			var pt1 = import.Points[0];

			var cc = new CompositeCurve();

			for (int i = 1; i < import.Points.Count; i++) {
				if (import.Points[i].PointType == PointTypes.Vertex) {
					cc.CurveList.Add(new Line(pt1.X, start, pt1.Y, import.Points[i].X, start, import.Points[i].Y));
				} else if (import.Points[i].PointType == PointTypes.Arc) {
					// 3 pt arc
					var arc = new esgArc3pt(pt1, import.Points[i + 1], import.Points[i]);


					// Eyeshot can only process arcs of 180 angle or less
					if (arc.Sweep > 180) {
						arc.SplitArcCenter(out var arc1, out var arc2);

						var i1 = new Arc(
							new Point3D(arc1.CenterCircle.X, start, arc1.CenterCircle.Y),
							new Point3D(arc1.StartPoint.X, start, arc1.Start.Y),
							new Point3D(arc1.End.X, start, arc1.End.Y));

						cc.CurveList.Add(i1);

						i1 = new Arc(
							new Point3D(arc2.CenterCircle.X, start, arc2.CenterCircle.Y),
							new Point3D(arc2.StartPoint.X, start, arc2.Start.Y),
							new Point3D(arc2.End.X, start, arc2.End.Y));

						cc.CurveList.Add(i1);
					} else {
						// build both as arcs

						var s = new Point3D(arc.StartPoint.X, start, arc.Start.Y);
						var m = new Point3D(arc.CenterArc.X, start, arc.CenterArc.Y);

						var e = new Point3D(arc.End.X, start, arc.End.Y);

						if (esgPoint.ArePointsColinear(arc.StartPoint, arc.CenterArc, arc.End)) {
							// colinear points cannot form circle - draw them as lines
							cc.CurveList.Add(new Line(s, m));
							cc.CurveList.Add(new Line(m, e));
						} else {
							var i1 = new Arc(s, m, e, false);

							cc.CurveList.Add(i1);
						}
					}

					// move forward one more, skipping the center point of the arc
					i++;
				}

				pt1 = import.Points[i];
			}
			
			return StandardRailSweep(import, cc, import.FirstPoint, false);
		}

		public Mesh LoadGraphic (esgPolygon import) {
			var YOffset = GetExtrudeStart(import);

			var verticies = import.Points.Select((pt) => new Point3D(pt.X, YOffset, pt.Y)).ToList();

			//closed polygon needs to modify the polylines list to add back in the first points by the end of the array
			var firstpoint = verticies.First();
			verticies.Add(new Point3D(firstpoint.X, firstpoint.Y, firstpoint.Z));

			// Indices of points equal to their predecessor are removed from the highest down, so
			// earlier indices stay valid. Example: A, A, B closed to A, A, B, A removes index 1,
			// giving A, B, A.
			var remove = Enumerable.Range(1, verticies.Count - 1).Where((i) => verticies[i - 1] == verticies[i]).Reverse().ToList();

			foreach (var removeindex in remove) {
				verticies.RemoveAt(removeindex);
			}

			var lp = new LinearPath(verticies);


			return StandardRailSweep(import, lp, import.FirstPoint, true);
		}

	 	public Mesh LoadGraphic (esgPolyline import) {
			var YOffset = GetExtrudeStart(import);

			// Open path: unlike the polygon overload, the first point is not repeated and
			// duplicate points are kept.
			var lp = new LinearPath(import.Points.Select((pt) => new Point3D(pt.X, YOffset, pt.Y)).ToList());

			return this.StandardRailSweep(import, lp, import.FirstPoint, false);
		}

		public IEnumerable<Mesh> LoadGraphic (esgArc3pt import) {
			// A zero-height arc yields nothing.
			if (import.Height == 0) {
				yield break;
			}

			// Arcs over 180 degrees are split at their centre and each half is loaded recursively,
			// so every arc reaching Eyeshot is 180 degrees or less.
			if (import.Sweep > 180) {
				import.SplitArcCenter(out var two, out var one);

				foreach (var next in LoadGraphic(two)) {
					yield return next;
				}
				foreach (var next in LoadGraphic(one)) {
					yield return next;
				}

				yield break;
			}

			//create mesh extrusion instead
			var start = GetExtrudeStart(import);

			var arc = new Arc(new Point3D(import.CenterCircle.X, start, import.CenterCircle.Y),
								new Point3D(import.StartPoint.X, start, import.Start.Y),
								new Point3D(import.End.X, start, import.End.Y));

			Mesh result;

			// A filled arc is closed with a chord from end back to start and swept as a closed
			// shape. An unfilled arc is swept open and takes the graphic's colour directly.
			if (import.FillStyle != null) {
				// close to filled shape
				var line = new Line(import.End.X, start, import.End.Y, import.StartPoint.X, start, import.Start.Y);

				var cc = new CompositeCurve(arc, line);

				result = StandardRailSweep(import, cc, import.StartPoint, true);
			} else {
				result = StandardRailSweep(import, arc, import.StartPoint, false);
				result.Color = import.Color;
			}

			yield return result;
		}
	}
}
