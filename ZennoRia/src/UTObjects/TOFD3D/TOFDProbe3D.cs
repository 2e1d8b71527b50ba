/*
 * Builds the 3D model of a TOFD probe as four wedge, transducer and face triples, one per wedge
 * position, all placed from the single wedge of the underlying TOFDProbe. Each wedge works out its
 * placement on demand through a callback into GetProbeToWedgeTransform. Each face takes its
 * transducer transform from its wedge, or from a plain exit-point shift when the probe has no
 * wedge. Every position reuses the same wedge object, so several methods first reset its side,
 * mirroring, exit position and FrontY. Only the active types (Left, Right and at most one tandem
 * side) are drawn or listed in Wedges3D.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using ZennoRia.TOFD;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.UTObjects.Traditional;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MiraRa;
using MathUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static ZennoRia.TOFD.TOFDProbe;

namespace ZennoRia.UTObjects.TOFD3D
{
	public class TOFDProbe3D : IProbe3D
	{
		public enum TOFDWedgeIDs
		{
			/// <summary>
			/// The left side wedge.
			/// </summary>
			Left,
			/// <summary>
			/// The right side wedge.
			/// </summary>
			Right,
			/// <summary>
			/// The tandem left wedge.
			/// </summary>
			TandemLeft,
			/// <summary>
			/// The tandem right wedge.
			/// </summary>
			TandemRight
		}

		public TOFDProbe TOFDProbe { get; private set; }
		/// <summary>
		/// All three dictionaries get an entry for every TOFDWedgeIDs value in the constructor,
		/// even when a tandem side is inactive.
		/// </summary>
		private Dictionary<TOFDWedgeIDs, UTTransducer3D> _transducers = new Dictionary<TOFDWedgeIDs, UTTransducer3D>();
		private Dictionary<TOFDWedgeIDs, UTTransducerFace3D> _faces = new Dictionary<TOFDWedgeIDs, UTTransducerFace3D>();
		private Dictionary<TOFDWedgeIDs, TOFDWedge3D> _wedges = new Dictionary<TOFDWedgeIDs, TOFDWedge3D>();

		public TOFDProbe3D(TOFDProbe probe)
		{
			TOFDProbe = probe;

			foreach (var wedgeType in new TOFDWedgeIDs[] { 
					TOFDWedgeIDs.Left, 
					TOFDWedgeIDs.Right,
					TOFDWedgeIDs.TandemLeft, 
					TOFDWedgeIDs.TandemRight
				})
			{
				// The callback runs whenever the wedge placement is needed and puts the shared
				// wedge back in its left position first, because other methods here change that
				// same object.
				_wedges[wedgeType] = new TOFDWedge3D(probe, () =>
				{
					TOFDProbe.SetLeftWedgePosition(TOFDProbe.Wedge);
					return GetProbeToWedgeTransform(wedgeType);
				});

				_transducers[wedgeType] = new UTTransducer3D(this, wedgeType.ToString());

				// Without a wedge, the face is only shifted back along X by the exit point.
				_faces[wedgeType] = new UTTransducerFace3D(_transducers[wedgeType], _wedges[wedgeType], () =>
					HasWedge
					? _wedges[wedgeType].WedgeTransducerTransformation
					: new Translation(-UTWedge.ExitPoint, 0, 0),
					wedgeType.ToString());

				_transducers[wedgeType].SetFaces(new UTTransducerFace3D[] { _faces[wedgeType] });

			}
		}

		/// <summary>
		/// This includes the faces of inactive tandem transducers, unlike Wedges3D.
		/// </summary>
		public IEnumerable<ITransducerFace3D> AllFaces => Transducers.SelectMany(tr => tr.Faces);

		public IReadOnlyDictionary<TOFDWedgeIDs, UTTransducerFace3D> FaceDictionary => _faces;
		public IReadOnlyDictionary<TOFDWedgeIDs, TOFDWedge3D> WedgeDictionary => _wedges;


		public Plane CenterPlane => new Plane(Vector3D.AxisY).Transformed(WorldTransform);
		
		/// <summary>
		/// Gets a transform to move from the center plane to the wedge position.
		/// </summary>
		private Transformation GetProbeToWedgeTransform(TOFDWedgeIDs wedgeID)
		{
			bool isLeft = (wedgeID == TOFDWedgeIDs.Left || wedgeID == TOFDWedgeIDs.TandemLeft);
			float tandemOffset = (wedgeID == TOFDWedgeIDs.TandemLeft || wedgeID == TOFDWedgeIDs.TandemRight)
				? TOFDProbe.TandemOffset : 0f;
			
			// Both axial branches are identical. The side offset is the crossover arc length minus
			// the exit point plus any tandem offset, negated for left wedges. The result is made
			// relative to WorldTransform by multiplying by its inverse.
			if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && TOFDProbe.PinMode == ProbePinModes.PinOD)
			{
				double arcLen = Math.Abs(TOFDProbe.ComputeArcLength(TOFDProbe.CrossoverDepth));
				double sideOffset = arcLen - TOFDProbe.Wedge.ExitPoint + tandemOffset;
				if (isLeft)
					sideOffset *= -1;

				return WorldTransform.Inverse() * Probe3DHelpers.CalcProbeTransform(TOFDProbe, TOFDProbe.Wedge.Length, sideOffset, Controller.Document.SubjectPiece, false, false, !isLeft);
			}
			else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && TOFDProbe.PinMode == ProbePinModes.PinID)
			{
				double arcLen = Math.Abs(TOFDProbe.ComputeArcLength(TOFDProbe.CrossoverDepth));
				double sideOffset = arcLen - TOFDProbe.Wedge.ExitPoint + tandemOffset;
				if (isLeft)
					sideOffset *= -1;

				return WorldTransform.Inverse() * Probe3DHelpers.CalcProbeTransform(TOFDProbe, TOFDProbe.Wedge.Length, sideOffset, Controller.Document.SubjectPiece, false, false, !isLeft);
			}

			else
			{
				// For other pieces the shared wedge's mirroring, exit position and FrontY are
				// cleared here, so computing a placement also changes the wedge seen by every
				// other position.
				TOFDProbe.Wedge.Mirror = false;
				TOFDProbe.Wedge.ExitPosition = 0;
				TOFDProbe.Wedge.FrontY = 0;
				var angle = utMath.RefractedAngle(UTWedge.Angle, UTWedge.Velocity, TOFDProbe.PieceVelocity);
				double tanAngle = Math.Tan(utMath.Radians(angle));
				// A NaN tangent falls back to 1, the tangent of 45 degrees.
				if (double.IsNaN(tanAngle))
					tanAngle = 1;
				// Only the side that WedgeElevation points to is raised. A negative value lifts
				// the left wedges and a positive value the right ones; the other side gets 0.
				double elevation = isLeft
					? TOFDProbe.WedgeElevation < 0 ? -TOFDProbe.WedgeElevation : 0
					: TOFDProbe.WedgeElevation > 0 ? TOFDProbe.WedgeElevation : 0;
				int offsetSideSign = isLeft ? 1 : -1;
				// Example: crossover depth 10, no elevation or tandem offset and tanAngle 1 give
				// -10 for left and +10 for right, so beams refracted at 45 degrees meet 10 deep on
				// the center plane.
				double posSideOffset = offsetSideSign * (-((TOFDProbe.CrossoverDepth + elevation) * tanAngle) - tandemOffset); // to create crossover
				double posSurfacOffset = elevation;
				// Right wedges are turned 180 degrees about Z so they face the left ones; the
				// exit-point translations around the turn set its pivot.
				Transformation rotMirror = isLeft ? (Transformation)new Identity() : new Rotation(Math.PI, Vector3D.AxisZ);
				Transformation move = new Translation(posSideOffset, 0, posSurfacOffset);
				return new Translation(-TOFDProbe.Wedge.ExitPoint, 0, 0) * move * rotMirror
					* new Translation(TOFDProbe.Wedge.ExitPoint, 0, 0);
			}
		}

		public Transformation GetTransducerTransform()
		{
			var wedg = GetUTWedgeHack();
			// The wedge angle is negated and converted to radians before rotating about Y.
			return new Translation(-wedg.X, -wedg.YPos, wedg.Z) * new Rotation(MathUtils.Angles.Radians(-(double)wedg.Angle), Vector3D.AxisY);
		}

		public UTWedge GetUTWedgeHack()
		{
			// The wedge is reset to the left position with mirroring, exit position and FrontY
			// cleared, and that same instance is returned.
			TOFDProbe.SetLeftWedgePosition(TOFDProbe.Wedge);
			TOFDProbe.Wedge.Mirror = false;
			TOFDProbe.Wedge.ExitPosition = 0;
			TOFDProbe.Wedge.FrontY = 0;
			return TOFDProbe.Wedge;
		}

		public bool HasWedge => TOFDProbe.HasWedge;


		public CoordinateFrame DefaultFrontCenterCoordinates => GetFrontCenterCoordinates(_faces[TOFDWedgeIDs.Left]);
		public CoordinateFrame GetFrontCenterCoordinates(ITransducerFace3D face)
		{
			// Enumerable.First throws if the face is not one of this probe's faces.
			TOFDWedgeIDs wedgeID = _faces.First(kv => kv.Value == face).Key;
			var transform = GetProbeToWedgeTransform(wedgeID);

			return CoordinateFrame.OriginFrame().Transformed(WorldTransform * transform);
		}

		/// <summary>
		/// The face's front-centre frame moved back down by the probe's FrontY, as for the other
		/// probes.
		/// </summary>
		public CoordinateFrame GetFrontCenterCoordinatesNoY(ITransducerFace3D face) =>
			GetFrontCenterCoordinates(face).Transformed(new Translation(0, 0, -TOFDProbe.FrontY));

		public ProbeBase Probe => TOFDProbe;

		public IEnumerable<ITransducer3D> Transducers => _transducers.Values;


		public WedgeBase Wedge => Probe.Wedge;
		public UTWedge UTWedge => Wedge as UTWedge;

		public IEnumerable<IWedge3D> Wedges3D
		{
			get
			{
				List<TOFDWedgeIDs> wedgeTypes = ActiveWedgeTypes.ToList();
				return _wedges.Where(kv => wedgeTypes.Contains(kv.Key)).Select(kv => kv.Value);
			}
		}

		/// <summary>
		/// This builds a placement from side position, transverse angle about Z, index offset and
		/// exit point, while WorldTransform uses the shared helper instead.
		/// </summary>
		public Transformation WorldTransform2 =>
			new Translation(0, TOFDProbe.SidePosition, 0) *
			new Rotation(Angles.Radians(TOFDProbe.TransverseAngle), Vector3D.AxisZ) *
			new Translation(TOFDProbe.IndexOffsetWithOffset, 0, 0) *
			new Translation(TOFDProbe.Wedge.ExitPoint, 0, 0);

		public Transformation WorldTransform => Probe3DHelpers.CalcProbeTransform(TOFDProbe, UTWedge.Length, TOFDProbe.Wedge.ExitPoint, Controller.Document.SubjectPiece, false, false, false);

		/// <summary>
		/// The first two values are Left and Right; a third value appears only when TandemType is
		/// Left or Right.
		/// </summary>
		public IEnumerable<TOFDWedgeIDs> ActiveWedgeTypes
		{
			get
			{
				yield return TOFDWedgeIDs.Left;
				yield return TOFDWedgeIDs.Right;
				if (TOFDProbe.TandemType == TOFDProbeTandemType.Left)
					yield return TOFDWedgeIDs.TandemLeft;
				else if (TOFDProbe.TandemType == TOFDProbeTandemType.Right)
					yield return TOFDWedgeIDs.TandemRight;
			}
		}

		public IDictionary<Entity, esgGraphic> GetEntities(SceneBuilder3D builder)
		{
			// When two wedge types yield the same entity, the later one overwrites the earlier
			// entry.
			Dictionary<Entity, esgGraphic> d = new Dictionary<Entity, esgGraphic>();
			foreach (var wedgeType in ActiveWedgeTypes)
			{
				foreach (var kv in _transducers[wedgeType].GetEntities(builder))
					d[kv.Key] = kv.Value;
				foreach (var kv in _wedges[wedgeType].GetDrawEntities(builder))
					d[kv.Key] = kv.Value;
			}
			return d;
		}

		public IEnumerable<IRayTraceable> RayTracable => Enumerable.Empty<IRayTraceable>();
	}
}
