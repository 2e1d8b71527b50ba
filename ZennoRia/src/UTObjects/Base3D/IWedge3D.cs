/*
 * Describes a wedge in the 3D scene: the probe that owns it, its WedgeBase, and its bottom face in
 * a plain and a flat form for ray tracing. It also gives a probe-to-wedge transform, an outline
 * and drawing entities.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using devDept.Eyeshot.Entities;

namespace ZennoRia.UTObjects.Base3D
{
    public interface IWedge3D
    {
        IDictionary<Entity, esgGraphic> GetDrawEntities(SceneBuilder3D builder);
        
        IProbe3D Probe3D { get; }
        WedgeBase Wedge { get; }

        IRayTraceableFace BottomFace { get; }
        IRayTraceableFace BottomFaceFlat { get; }
        /// <summary>
        /// Returns a predicate over travel paths, built for the given transducer face.
        /// </summary>
        Func<ITravelPath, bool> GetIntersectsBottomFace(ITransducerFace3D face);

        Transformation ProbeToWedgeTransform { get; }

        IEnumerable<Segment3D> SegmentOutline { get; }

    }
}
