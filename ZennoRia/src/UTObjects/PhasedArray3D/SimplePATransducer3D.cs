/*
 * Holds the faces of a phased-array transducer and exposes its probe's transducer model and 3D
 * probe. Faces are supplied after construction through SetFaces, which copies them into an array.
 * Until SetFaces is called, Faces returns null and GetFace and GetEntities fail on the null array.
 */
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using ZennoRia.PA;
using ZennoRia.UTObjects.Base3D;

namespace ZennoRia.UTObjects.PhasedArray3D
{
    public class SimplePATransducer3D : IPATransducer3D
    {
        private IPATransducerFace3D[] _faces;
        private PAProbe _probe;
        private string _friendlyName;

        public SimplePATransducer3D(PAProbe probe, string friendlyName)
        {
            _probe = probe;
            _friendlyName = friendlyName;
        }

        public void SetFaces(IEnumerable<IPATransducerFace3D> faces)
        {
            _faces = faces.ToArray();
        }

        public IEnumerable<ITransducerFace3D> Faces => _faces;

        public IProbe3D Probe3D => _probe.Probe3D;

        public TransducerBase Transducer => _probe.Transducer;
        public ZennoRia.PA.PATransducer PATransducer => _probe.Transducer;
        public IEnumerable<IPATransducerFace3D> PAFaces => _faces;

        public string FriendlyName => _friendlyName;

        public ITransducerFace3D GetFace(int index) => _faces[index];





        /// <summary>
        /// Flattens every face's entities into one dictionary; if two faces return the same entity,
        /// ToDictionary throws.
        /// </summary>
        public IDictionary<Entity, esgGraphic> GetEntities(SceneBuilder3D builder) =>
            _faces.SelectMany(f => f.GetEntities(builder))
                .ToDictionary(kv => kv.Key, kv => kv.Value);
    }
}
