/*
 * Extends a transducer face with a grid of phased-array elements addressed along two axes. It
 * gives per-axis element counts and index lists, coordinate frames and UV points at element
 * indices, and conversion from a point back to indices. It also offers nearest-element lookup and
 * element drawing.
 */
using MathUtils;
using ZennoRia.PA;
using ZennoRia.UTObjects.Base3D;
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using ZennoRia.UTObjects.PhasedArray;

namespace ZennoRia.UTObjects.PhasedArray3D
{
    /// <summary>
    /// Three modes with the values Flat = 0, Chop = 1 and Extend = 2, taken from their declaration
    /// order.
    /// </summary>
    public enum ProbeAODCODModes { Flat, Chop, Extend }
    public interface IPATransducerFace3D: ITransducerFace3D
    {
        CoordinateFrame GetElementCoordinateFrame(double axis1ElementIndex);
        CoordinateFrame GetElementCoordinateFrame(double axis1ElementIndex, double axis2ElementIndex);

        int Axis1NumElements { get; }
        int Axis2NumElements { get; }

        IEnumerable<int> Axis1ElementIndices { get; }
        IEnumerable<int> Axis2ElementIndices { get; }

        IEnumerable<TransducerPositionIndex> AllElementPositions { get; }

        TransducerFaceElementMapping GetElementMapping();

        /// <summary>
        /// These return doubles, so a point may map to a position between elements, while
        /// ClosestElement returns a whole element position.
        /// </summary>
        double GetElementIndexAxis1(Point3D point);
        double GetElementIndexAxis2(Point3D point);

        UVPoint GetElementUVPoint(double axis1ElementIndex, double axis2ElementIndex);

        /// <summary>
        /// elementHeights is optional and defaults to null; its values are keyed by element
        /// position.
        /// </summary>
        Dictionary<Entity,esgGraphic> DrawElements(Color color, Dictionary<TransducerPositionIndex, double> elementHeights = null);

        IEnumerable<Segment3D> SegmentOutline { get; }

        IEnumerable<esgGraphic> SideviewXZ();

        TransducerPositionIndex ClosestElement(Point3D point);
        TransducerPositionIndex ClosestElement(UVPoint point);
    }

}
