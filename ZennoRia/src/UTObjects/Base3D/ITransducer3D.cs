/*
 * Describes one transducer of a 3D probe. It links back to its owning probe and base transducer,
 * and exposes its faces both as a sequence and by index. It also maps the Eyeshot entities built
 * by a SceneBuilder3D to their graphics.
 */
using ZennoRia.UTObjects.Base3D;
using MathUtils;
using System.Collections.Generic;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MathUtils.Geometry;
using devDept.Geometry;
using MathNet.Numerics.LinearAlgebra.Double;

namespace ZennoRia.UTObjects.Base3D{
    public interface ITransducer3D {
        IProbe3D Probe3D { get; }
        string FriendlyName { get; }
        TransducerBase Transducer { get; }
        IEnumerable<ITransducerFace3D> Faces { get; }
        ITransducerFace3D GetFace(int index);
        System.Collections.Generic.IDictionary<devDept.Eyeshot.Entities.Entity, esgGraphic> GetEntities(SceneBuilder3D builder);
    }
}
