/*
 * Fits a 2D polynomial surface to delay samples over the transducer face and answers per-element
 * delays by evaluating that surface at each element's UV point. The builders turn travel times
 * into delays relative to the longest one. They return null when there are fewer distinct sample
 * points than the fitter needs for the chosen degree. The path-based builder projects each path's
 * last node onto the face to get sample positions, then hands off to the point-based builder.
 * Results can be zeroed to the smallest delay or passed to MapTo1DDelays for channel-indexed
 * access.
 */
using MiraRa._3D;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.UTObjects;
using System;
using System.Collections.Generic;
using System.Linq;

using devDept.Geometry;

using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;

namespace ZennoRia.Modules.FocalLaw
{
    public class FocalLawDelays3D:IFocalLawDelays3D
    {
        public const int DefaultDegree = 3;
        private readonly PolynomialFitter2D.FitResult _fit;
        private readonly PABeamsetConfig _beamset;
        private readonly IPATransducerFace3D _face;

        public IPATransducerFace3D Face { get => _face; }

        private FocalLawDelays3D(PolynomialFitter2D.FitResult fit
            , PABeamsetConfig beamset
            , IPATransducerFace3D face
            )
        {
            _face = face;
            _beamset = beamset;
            _fit = fit;
        }

        public static FocalLawDelays3D BuildFocalLawDelays(
            IPATransducerFace3D tFace,
            IEnumerable<Tuple<Point2D, double>> fitPoints,
            PABeamsetConfig beamset,
            int degree = DefaultDegree
            )
        {
            // Only distinct UV positions count toward the minimum, so repeated samples at one
            // point do not make a fit possible.
            var points = fitPoints.Select(p => p.Item1).Distinct();
            if (points.Count() < PolynomialFitter2D.MinDataPoints(degree))
                return null;
            // Travel times 10 and 12 become delays 2 and 0, so the longest path gets zero delay,
            // matching the direct-delay construction.
            var maxTravelTime = fitPoints.Max(x => x.Item2);
            fitPoints = fitPoints.Select(p => Tuple.Create(p.Item1, Math.Abs(p.Item2 - maxTravelTime))).ToArray();
            var fit = PolynomialFitter2D.Fit(fitPoints, degree);
            return new FocalLawDelays3D(fit, beamset, tFace);
        }

        public static FocalLawDelays3D BuildFocalLawDelays(
          IEnumerable<BeamNodePath3D> paths, BeamNodePath3D path,
          PABeamsetConfig beamset,
          int degree = DefaultDegree
          )
        {
            var tFace = path.Tree.Beam.GetPATXTransducerFace();

            // Each sample pairs the UV projection of a path's final node with that path's
            // CalcTravelTime(0, 1) value. The list is materialised so the point builder can
            // enumerate it several times.
            var fitPoints = paths.Select(ph => new Tuple<Point2D, double>(
                       (Point2D)tFace.UVPointOnFace(ph.Last().Point), ph.CalcTravelTime(0, 1)))
                       .ToList();
            return BuildFocalLawDelays(tFace, fitPoints, beamset, degree);
        }

        //! Get element travel time compound to just one element
        /*!
        *  \param axis1ElementIndex
        *  \param axis2ElementIndex
        */
        public double GetDelay(int axis1ElementIndex, int axis2ElementIndex)
        {
            // The element index is first converted to its UV position on the face, because the fit
            // is a function of face position, not of element index.
            var p = _face.GetElementUVPoint(axis1ElementIndex, axis2ElementIndex);
            double delay = _fit.CalcPoint(p);
            return delay;
        }

        /// <summary>
        /// Fractional indices go to the face unrounded, so positions between elements are evaluated
        /// on the surface, unlike the direct-delay class, which rounds to the nearest element.
        /// </summary>
        public double GetDelay(double axis1ElementIndex, double axis2ElementIndex)
        {
            var p = _face.GetElementUVPoint(axis1ElementIndex, axis2ElementIndex);
            double delay = _fit.CalcPoint(p);
            return delay;
        }

        public double GetDelay(TransducerPositionIndex positionIndex)
        {
            return GetDelay(positionIndex.Axis1Index, positionIndex.Axis2Index);
        }

        public double GetDelayByPosition(UVPoint point)
        {
            // Evaluates the fitted surface directly at an arbitrary UV point, without going
            // through element indices.
            return _fit.CalcPoint(point);
        }

        public Dictionary<TransducerPositionIndex, double> GetZeroedDelays(IEnumerable<TransducerPositionIndex> elementIndices)
        {
            var delays = elementIndices.ToDictionary(i => i, i => GetDelay(i.Axis1Index, i.Axis2Index));
            var visDelays = delays.Where(kv => !double.IsNaN(kv.Value));
            // The smallest non-NaN fitted delay becomes zero and the rest shift by the same
            // amount. If every value is NaN, the shift is zero. Duplicate indices make
            // ToDictionary throw.
            var mindelay3d = visDelays.Any() ? visDelays.Min(kv => kv.Value) : 0d;
            var adjustedDelays = delays.ToDictionary(kv => kv.Key, kv => kv.Value - mindelay3d);
            return adjustedDelays;
        }

        public IFocalLawDelays Get1DDelays(TransducerFaceElementMapping mapping)
        {
            // The wrapper holds a reference to this instance and asks it for each delay, so its
            // answers follow this fit.
            var focallaw = new MapTo1DDelays()
            {
                face = _face,
                parent = this,
                mapping = mapping
            };
            return focallaw;
        }
    }
}
