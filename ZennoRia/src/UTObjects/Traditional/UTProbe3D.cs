/*
 * Places a conventional single-element probe in the 3D scene by wrapping a UTProbe with one wedge
 * model and one transducer that holds a single face. The face and the transducer are built in the
 * constructor. Every pose, frame and plane comes from WorldTransform, which is recomputed on each
 * read from the probe, its wedge and the document's subject piece, so they follow later edits.
 */
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using devDept.Eyeshot.Entities;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MathUtils;
using devDept.Eyeshot;
using devDept.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace ZennoRia.UTObjects.Traditional
{
    public class UTProbe3D : IProbe3D
    {
        public UTProbe UTProbe { get; private set; }

        UTWedge3D _wedge3D;
        readonly UTTransducer3D _transducer;

        public UTProbe3D(UTProbe probe)
        {
            UTProbe = probe;
            _wedge3D = new UTWedge3D(probe, () => new Identity());
            _transducer = new UTTransducer3D(this, "Main");
            // The transform lambda is evaluated when the face asks for it, so it follows HasWedge
            // at that moment: with a wedge it gives the wedge-to-transducer transform, and without
            // one it gives the identity.
            UTTransducerFace3D face = new UTTransducerFace3D(_transducer, _wedge3D, () => HasWedge ? _wedge3D.WedgeTransducerTransformation : new Identity(), "Center");
            _transducer.SetFaces(new[] { face });
        }

        public IEnumerable<ITransducerFace3D> AllFaces => Transducers.SelectMany(tr => tr.Faces);

        public Plane CenterPlane => new Plane(Vector3D.AxisY).Transformed(WorldTransform);
        public bool HasWedge => UTProbe.HasWedge;

        public CoordinateFrame DefaultFrontCenterCoordinates => CoordinateFrame.OriginFrame().Transformed(WorldTransform);

        public CoordinateFrame GetFrontCenterCoordinates(ITransducerFace3D face) =>
            DefaultFrontCenterCoordinates;

        /// <summary>
        /// This is the default frame shifted by -FrontY along Z; for example, a FrontY of 12 moves
        /// it 12 units toward negative Z.
        /// </summary>
        public CoordinateFrame GetFrontCenterCoordinatesNoY(ITransducerFace3D face) =>
            DefaultFrontCenterCoordinates.Transformed(new Translation(0, 0, -UTProbe.FrontY));

        public ProbeBase Probe => UTProbe;
        public IEnumerable<ITransducer3D> Transducers => new[] { _transducer };
        public WedgeBase Wedge => Probe.Wedge;
        public UTWedge UTWedge => Wedge as UTWedge;
        public IEnumerable<IWedge3D> Wedges3D => new[] { _wedge3D };
        /// <summary>
        /// The wedge exit point is passed only when a wedge is present; otherwise 0 is used.
        /// </summary>
        public Transformation WorldTransform => Probe3DHelpers.CalcProbeTransform(UTProbe, UTProbe.HasWedge ? ((UTWedge)Wedge).Length : ((UTWedge)Wedge).Length, UTProbe.HasWedge ? UTProbe.Wedge.ExitPoint : 0,
            Controller.Document.SubjectPiece, false, false, false);

        public IDictionary<Entity, esgGraphic> GetEntities(SceneBuilder3D builder)
        {
            Dictionary<Entity, esgGraphic> dic = new Dictionary<Entity, esgGraphic>();
            foreach (ITransducer3D tr in Transducers)
                foreach (var kv in tr.GetEntities(builder)) dic[kv.Key] = kv.Value;

            // Wedge entries are added after the transducer's, so if both return the same Entity
            // the wedge's graphic replaces the transducer's.
            if (HasWedge)
            {
                foreach (var kv in _wedge3D.GetDrawEntities(builder))
                    dic[kv.Key] = kv.Value;
            }

            return dic;
        }

        public IEnumerable<IRayTraceable> RayTracable => Enumerable.Empty<IRayTraceable>();
    }
}
