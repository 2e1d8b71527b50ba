/*
 * Declares one face of a transducer sitting on a wedge. It exposes the wedge and transducer the
 * face belongs to, transforms into the transducer's frame, rays cast from element positions, tests
 * for rays, curves and points meeting the face, a UV mapping of the face with its extents, and the
 * entities used to draw it. Only members are declared, so all geometry is left to the implementing
 * classes.
 */
using MathUtils;
using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MiraRa;
using MiraRa._3D;

namespace ZennoRia.UTObjects.Base3D
{
    public interface ITransducerFace3D
    {
        IWedge3D Wedge { get; }
        ITransducer3D Transducer3D { get; }

        string TransducerFaceIdentifier { get; }

        /// <summary>
        /// Two transforms are given: one relative to the wedge and one relative to world
        /// coordinates.
        /// </summary>
        Transformation WedgeToTransducerTransform { get; }
        Transformation WorldToTransducerTransform { get; }

        /// <summary>
        /// The overloads take none, one or two element indices. The indices are doubles, so a
        /// position between two elements can also be requested.
        /// </summary>
        ImmutableRay3D GetElementRay();
        ImmutableRay3D GetElementRay(double axis1ElementIndex);
        ImmutableRay3D GetElementRay(double axis1ElementIndex, double axis2ElementIndex);
        /// <summary>
        /// The bool result reports whether the ray hits the face, and the out parameter carries the
        /// hit point.
        /// </summary>
        bool RayIntersectsTransducerFace(ImmutableRay3D ray, out Point3D point);
        bool PointIsOnTransducerFace(Point3D point, double tol = 0.01);
        bool CurveIntersectsTransducerFace(ICurve curve, out Point3D point);
        Func<ICurve, Point3D> GetCurveIntersectsTransducerFace();
        IDictionary<Entity, esgGraphic> GetEntities(SceneBuilder3D builder);

        Vector3D GetNormal(Point3D point);

        UVPoint UVPointOnFace(Point3D point);
        Point3D UVPointToPoint(UVPoint point);

        UVPointExtents GetUVPointFaceExtents();
        UVPointExtents GetUVPointFaceExtents(UVPoint point);
        /// <summary>
        /// The tolerance defaults to 0.0, so the test is exact unless a caller widens it.
        /// </summary>
        bool IsInTransducerFaceExtents(UVPoint uv, double tol = 0.0);

        CoordinateFrame Element0CoordinateFrame { get; }
        ImmutableRay3D GetElementRayAngled(double axis1ElementIndex, double angleDegrees);
        ImmutableRay3D GetElementRayAngled(double axis1ElementIndex, double axis2ElementIndex, double angleDegrees);

        ITransducerFace3D Frozen();

        double Frequency { get; }
        double ElementWidth { get; }
        double ElementWidthAxis2 { get; }

    }
}
