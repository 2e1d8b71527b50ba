/*
 * Describes a probe in the 3D scene. It exposes the base probe, its transducers and all their
 * faces, wedge data, the world transform and center plane, and per-face front-center coordinate
 * frames. It also provides scene entities built with a given SceneBuilder3D and the parts that
 * take part in ray tracing.
 */
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using System.Collections.Generic;

namespace ZennoRia.UTObjects.Base3D {
    public interface IProbe3D {
        ProbeBase Probe { get; }
        IEnumerable<ITransducer3D> Transducers { get; }
        IEnumerable<ITransducerFace3D> AllFaces { get; }
        WedgeBase Wedge { get; }
        bool HasWedge { get; }
        /// <summary>
        /// Maps each Eyeshot entity produced with the given builder to its esgGraphic.
        /// </summary>
        IDictionary<devDept.Eyeshot.Entities.Entity, esgGraphic> GetEntities(SceneBuilder3D builder);
        devDept.Geometry.Transformation WorldTransform { get; }
        IEnumerable<IWedge3D> Wedges3D { get; }
        devDept.Geometry.Plane CenterPlane { get; }
        CoordinateFrame GetFrontCenterCoordinates(ITransducerFace3D face);
        CoordinateFrame GetFrontCenterCoordinatesNoY(ITransducerFace3D face);
        CoordinateFrame DefaultFrontCenterCoordinates { get; }
        IEnumerable<IRayTraceable> RayTracable { get; }
    }
}
