/*
 * Builds the 3D scene model of a phased-array probe with one simple wedge, one transducer and one
 * flat transducer face. The constructor creates the wedge, then the transducer, then the face, and
 * only then hands the face to the transducer. The face reads its placement inside the wedge
 * through the GetWedgeToTransducer callback instead of a stored value. World placement, the center
 * plane and the front-center frames are recomputed from the probe and the document's subject piece
 * on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using ZennoRia.UTObjects.Base3D;
using MathUtils;
using OneOf;

namespace ZennoRia.UTObjects.PhasedArray3D
{
	public class SimplePAProbe3D : IProbe3D
	{
		private readonly PA.PAProbe _probe;
		private readonly SimplePATransducer3D Transducer3D;
		public readonly SimplePAWedge3D _wedge3D;


		/// <summary>
		/// The face needs both the transducer and the wedge, so they must exist first. SetFaces
		/// comes last because the transducer has no faces until then.
		/// </summary>
		public SimplePAProbe3D(PA.PAProbe probe)
		{
			// Only simple (single, not dual-mode) wedges are accepted; any other kind throws.
			if (probe.Wedge.DualModeWedge) throw new ArgumentException();

			_probe = probe;
			_wedge3D = new SimplePAWedge3D(_probe);
			Transducer3D = new SimplePATransducer3D(probe, "Transducer");
			var face = new PAFlatTransducerFace3D(Transducer3D, GetWedgeToTransducer, "TransducerFace", _wedge3D);
			Transducer3D.SetFaces(new[] { face });
		}
		
		public bool HasWedge => _probe.HasWedge;
		public WedgeBase Wedge => _probe.Wedge;


		public IEnumerable<IWedge3D> Wedges3D => new[] { _wedge3D };
		public IEnumerable<ITransducer3D> Transducers => new[] { Transducer3D };

		/// <summary>
		/// A probe without a wedge passes a wedge length of 0. With a wedge, Wedge must be a
		/// PA.PAWedge or the cast throws.
		/// </summary>
		public Transformation WorldTransform => Probe3DHelpers.CalcProbeTransform(_probe, _probe.HasWedge ? ((PA.PAWedge)Wedge).Length : 0, 0, Controller.Document.SubjectPiece);

		public ProbeBase Probe => _probe;


		public Plane CenterPlane => new Plane(Point3D.Origin, Vector3D.AxisY).Transformed(WorldTransform); // Y is the direction normal to the center plane.

		public CoordinateFrame DefaultFrontCenterCoordinates => new CoordinateFrame(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisY).Transformed(WorldTransform);
		/// <summary>
		/// The face argument is ignored, so every face gets the same frame.
		/// </summary>
		public CoordinateFrame GetFrontCenterCoordinates(ITransducerFace3D face) => DefaultFrontCenterCoordinates;

		/// <summary>
		/// Ignores face and moves the default frame by -FrontY along Z.
		/// </summary>
		public CoordinateFrame GetFrontCenterCoordinatesNoY(ITransducerFace3D face) =>
			DefaultFrontCenterCoordinates.Transformed(new Translation(0, 0, -_probe.FrontY)); // a hack to remove the Y component from the front center coordinates

		public IEnumerable<ITransducerFace3D> AllFaces => Transducers.SelectMany(tr => tr.Faces);

		/// <summary>
		/// Only the wedge's damper takes part in ray tracing.
		/// </summary>
		public IEnumerable<IRayTraceable> RayTracable => new IRayTraceable[] { _wedge3D.GetDamper() };


		/// <summary>
		/// With a wedge, the face sits at the wedge's transducer transformation; without one it
		/// gets a zero translation, so there is no offset. Alignment is Right in both cases.
		/// </summary>
		private PAFlatTransducerFace3D.TransducerTransform GetWedgeToTransducer()
		{
			if (HasWedge)
			{
				return new PAFlatTransducerFace3D.TransducerTransform()
				{
					Transform = _wedge3D.TransducerTransformation,
					Alignment = PAFlatTransducerFace3D.TransducerAlignment.Right
				};
			}
			else
			{
				return new PAFlatTransducerFace3D.TransducerTransform()
				{
					Transform = new Translation(0, 0, 0),
					Alignment = PAFlatTransducerFace3D.TransducerAlignment.Right
				};
			}
		}



		/// <summary>
		/// Transducer entities go in first and wedge entities are added through the indexer, so a
		/// wedge entity with the same key replaces the transducer's entry instead of throwing.
		/// </summary>
		public IDictionary<Entity, esgGraphic> GetEntities(SceneBuilder3D builder)
		{
			var result = new Dictionary<Entity, esgGraphic>();

			foreach (ITransducer3D transducer in Transducers)
			{
				foreach (var kv in transducer.GetEntities(builder)) result[kv.Key] = kv.Value;
			}

			if (HasWedge)
			{
				foreach (var kv in _wedge3D.GetDrawEntities(builder)) result[kv.Key] = kv.Value;
			}

			return result;
		}
	}
}
