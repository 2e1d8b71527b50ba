/*
 * Groups the faces of one transducer of a 3D probe and merges their scene entities; the faces are
 * supplied after construction through SetFaces, which copies them into an array.
 */
using ZennoRia.UTObjects.Base3D;
using MiraRa;
using MiraRa._3D;
using devDept.Eyeshot.Entities;
using System.Collections.Generic;
using System.Linq;

namespace ZennoRia.UTObjects.Traditional
{
    public class UTTransducer3D : ITransducer3D
    {
        ITransducerFace3D[] _faces;
        IProbe3D _probe;
        string _friendlyName;

        public UTTransducer3D(IProbe3D probe, string friendlyName)
        {
            _probe = probe;
            _friendlyName = friendlyName;
        }

        public IEnumerable<ITransducerFace3D> Faces => _faces;
        public string FriendlyName => _friendlyName;
        public IProbe3D Probe3D => _probe;
        public TransducerBase Transducer => _probe.Probe.Transducer;
        /// <summary>
        /// Faces stays null until SetFaces is called, so this method and GetFace need that call
        /// first; ToDictionary throws if two faces return the same Entity.
        /// </summary>
        public IDictionary<Entity, esgGraphic> GetEntities(SceneBuilder3D builder) =>
            _faces.SelectMany(f => f.GetEntities(builder)).ToDictionary(kv => kv.Key, kv => kv.Value);

        public ITransducerFace3D GetFace(int index) => _faces[index];
        public void SetFaces(IEnumerable<ITransducerFace3D> faces) { _faces = faces.ToArray(); }
    }
}
