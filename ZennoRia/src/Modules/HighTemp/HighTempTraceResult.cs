/*
 * Records one ray's path through a high-temperature object as three parallel lists of points,
 * velocities and angles in radians, added step by step until Complete is called, after which the
 * lists can no longer change. Points and angles are stored as recorded and only mapped through the
 * accumulated transform matrix when read, while the outline is transformed in place, so both come
 * out in the same frame. Segment, start and exit accessors are built on the indexed getters, which
 * accept negative indices counted from the end. Path length and travel time are worked out on
 * first read and cached.
 */
using MiraRa;
using MiraRa._3D;
using MathUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZennoRia.Modules.HighTemp
{
    public class HighTempTraceResult
    {
        /// <summary>
        /// Set by Complete; once true, AddIteration and RemoveIteration throw.
        /// </summary>
        bool _traceSuccess;
        /// <summary>
        /// Set by Fail; makes Success false even after Complete, but does not stop further
        /// iterations being added.
        /// </summary>
        bool _failedFlag = false;
        /// <summary>
        /// Points, velocities and angles are kept at matching indices; every add and remove touches
        /// all three so the lists stay the same length.
        /// </summary>
        List<esgPoint> _unt_pointsTravelled = new List<esgPoint>(capacity: 3000);
        List<double> _unt_pointsTravelled_Velocities = new List<double>(capacity: 3000);
        List<double> _unt_pointsTravelled_AnglesRadians = new List<double>(capacity: 3000);
        /// <summary>
        /// Product of every matrix passed to Transform, applied to points and angles only when they
        /// are read.
        /// </summary>
        Matrix2 _transformMatrix = new Matrix2();
        /// <summary>
        /// Filled by PathLength and TravelTime on first read; adding or removing iterations
        /// afterwards does not clear them.
        /// </summary>
        double? _pathLength = null;
        double? _travelTime = null;

        public esgPolygon Outline;
        public double StraightLineTime;

        /// <summary>
        /// Works on its own clone of the outline, so Transform does not move the caller's polygon;
        /// the lock is held on the passed instance while it is cloned.
        /// </summary>
        public HighTempTraceResult(esgPolygon outline)
        {
            _traceSuccess = false;
            lock (outline)
            {
                Outline = (esgPolygon)outline.Clone();
            }
        }

        /// <summary>
        /// The outline and transform matrix are cloned, so Transform on the copy leaves the
        /// original alone, but the three lists are the same instances, so iterations added or
        /// removed through either object appear in both.
        /// </summary>
        public HighTempTraceResult Clone()
        {
            var newResult = new HighTempTraceResult(Outline);
            newResult._traceSuccess = _traceSuccess;
            newResult._failedFlag = _failedFlag;
            newResult._transformMatrix = _transformMatrix.Clone();
            newResult._unt_pointsTravelled = _unt_pointsTravelled;
            newResult._unt_pointsTravelled_AnglesRadians = _unt_pointsTravelled_AnglesRadians;
            newResult._unt_pointsTravelled_Velocities = _unt_pointsTravelled_Velocities;
            newResult.StraightLineTime = StraightLineTime;
            newResult._pathLength = _pathLength;
            newResult._travelTime = _travelTime;
            return newResult;
        }

        public void Transform(Matrix2 m)
        {
            _transformMatrix.Multiply(m, System.Drawing.Drawing2D.MatrixOrder.Append);
            Outline.Transform(m);
        }

        /// <summary>
        /// Appends one step to all three lists; throws once Complete has been called.
        /// </summary>
        public void AddIteration(ref esgPoint point, double velocity, double angleRadians)
        {
            if (_traceSuccess) throw new ApplicationException("can't add iteration after completion");
            _unt_pointsTravelled.Add(point);
            _unt_pointsTravelled_Velocities.Add(velocity);
            _unt_pointsTravelled_AnglesRadians.Add(angleRadians);
        }

        /// <summary>
        /// The default -1 removes the last step; e.g. with 5 points, -1 becomes index 4. An index
        /// below -Count stays negative and RemoveAt throws.
        /// </summary>
        public void RemoveIteration(int index = -1)
        {
            if (_traceSuccess) throw new ApplicationException("can't remove iteration after completion");
            if (index < 0) index += _unt_pointsTravelled.Count;
            _unt_pointsTravelled.RemoveAt(index);
            _unt_pointsTravelled_Velocities.RemoveAt(index);
            _unt_pointsTravelled_AnglesRadians.RemoveAt(index);
        }

        public void Complete() { _traceSuccess = true; }
        public void Fail() { _failedFlag = true; }

        /// <summary>
        /// Reads the stored point through CloneAndTransform with the accumulated matrix; negative
        /// indices count from the end.
        /// </summary>
        public esgPoint getPoint(int index)
        {
            if (index < 0) index += _unt_pointsTravelled.Count;
            return _unt_pointsTravelled[index].CloneAndTransform(_transformMatrix);
        }

        /// <summary>
        /// Stored angles are radians; the value is converted to degrees before the matrix turns it,
        /// so callers get degrees in the transformed frame.
        /// </summary>
        public double getAngle(int index)
        {
            if (index < 0) index += _unt_pointsTravelled.Count;
            var angle = _unt_pointsTravelled_AnglesRadians[index];
            var res = MathUtils.Angles.Degrees(angle);
            _transformMatrix.TransformAngle(ref res);
            return res;
        }

        /// <summary>
        /// Velocities are returned as stored; the transform matrix does not affect them.
        /// </summary>
        public double getVelocity(int index)
        {
            if (index < 0) index += _unt_pointsTravelled.Count;
            return _unt_pointsTravelled_Velocities[index];
        }

        public int IterationCount
        {
            get
            {
                return _unt_pointsTravelled.Count;
            }
        }

        public double PathLength
        {
            get
            {
                if (_pathLength != null)
                    return (double)_pathLength;
                else
                {
                    // Sums the distances between consecutive stored points; a trace with zero or
                    // one point gives 0.
                    _pathLength = 0.0;
                    for (int i = 1; i < _unt_pointsTravelled.Count; i++)
                    {
                        _pathLength = _pathLength + esgMath.Distance(_unt_pointsTravelled[i - 1], _unt_pointsTravelled[i]);
                    }
                    return (double)_pathLength;
                }
            }
        }

        public double TravelTime
        {
            get
            {
                if (_travelTime != null)
                    return (double)_travelTime;
                else
                {
                    // Each segment's time is its length over the mean of its end velocities, d /
                    // ((v1 + v2) / 2); e.g. d = 10, v1 = 2, v2 = 3 gives 10 / 5 * 2 = 4. Index 0
                    // is read first, so an empty trace throws, and a single point gives 0.
                    _travelTime = 0.0;

                    var lastPoint = _unt_pointsTravelled[0];
                    var lastVelocity = _unt_pointsTravelled_Velocities[0];
                    for (int i = 1; i < _unt_pointsTravelled.Count; i++)
                    {
                        var thisPoint = _unt_pointsTravelled[i];
                        var pathLength = esgMath.Distance(lastPoint, thisPoint);
                        var thisVelocity = _unt_pointsTravelled_Velocities[i];
                        _travelTime = _travelTime + pathLength / (lastVelocity + thisVelocity) * 2.0;
                        lastPoint = thisPoint;
                        lastVelocity = thisVelocity;
                    }

                    return (double)_travelTime;
                }
            }
        }

        public bool Success
        {
            get
            {
                // Needs both a Complete call and no Fail call.
                return _traceSuccess && !_failedFlag;
            }
        }

        /// <summary>
        /// One transformed point per iteration, read through getPoint.
        /// </summary>
        public esgPolyline GetPolyline(int maxSegments = 0)
        {
            var res = new esgPolyline();
            for (int i = 0; i < IterationCount; i++)
                res.Points.Add(getPoint(i));

            return res;
        }

        /// <summary>
        /// Negative segments count back from SegmentsTravelled; e.g. 5 points give 4 segments, and
        /// -1 becomes 3, the segment from point 3 to point 4.
        /// </summary>
        private int CalcSegmentIndex(int segment)
        {
            if (segment < 0)
            {
                return this.SegmentsTravelled + segment;
            }

            return segment;
        }

        public esgLine GetSegment(int segment)
        {
            segment = CalcSegmentIndex(segment);

            var res = new esgLine(
                getPoint(segment), getPoint(segment + 1));

            return res;
        }

        public double GetSegmentVelocity(int segment)
        {
            segment = CalcSegmentIndex(segment);
            // Mean of the velocities at the segment's two end points.
            var res = 0.5 * (getVelocity(segment) + getVelocity(segment + 1));
            return res;
        }

        /// <summary>
        /// Pairs the straight line from the source with the last traced segment to build the
        /// correction.
        /// </summary>
        public MiraRa.BeamCorrection BuildBeamCorrection()
        {
            var straightLine = BuildStraightLineFromSource();
            var finalBeamSegment = GetSegment(-1);

            var res = MiraRa.BeamCorrection.MakeCorrection(straightLine, finalBeamSegment);
            return res;
        }



        public esgLine BuildStraightLineFromSource()
        {
            esgLine res;
            // Without success the line comes from the start point and start angle alone with
            // length 1, needing only one point; with success the first traced segment is used.
            // Either way it is then passed to StraddlePolygon on the outline, which is already in
            // the transformed frame.
            if (!Success)
            {
                var angle = getAngle(0);
                res = new esgLine(getPoint(0), distance: 1, angle: angle);
            }
            else
            {
                res = new esgLine(GetSegment(0));
            }
            Outline.StraddlePolygon(res);
            return res;
        }

        public esgLine BuildStraightLineFromEnd()
        {
            var res = new esgLine(GetSegment(-1));
            Outline.StraddlePolygon(res);
            return res;
        }

        /// <summary>
        /// One fewer than the point count; an empty trace gives -1.
        /// </summary>
        public int SegmentsTravelled
        {
            get
            {
                return IterationCount - 1;
            }
        }

        public esgPoint SecondLastPoint
        {
            get
            {
                return getPoint(-2);
            }
        }

        public esgPoint ExitPoint
        {
            get
            {
                return getPoint(-1);
            }
        }

        /// <summary>
        /// Difference between the last two transformed points, not normalised.
        /// </summary>
        public esgPoint ExitVector
        {
            get
            {
                return new esgPoint(
                    ExitPoint.X - SecondLastPoint.X,
                    ExitPoint.Y - SecondLastPoint.Y);
            }
        }

        public double ExitAngle
        {
            get
            {
                return getAngle(-1);
            }
        }

        public double ExitVelocity
        {
            get
            {
                return getVelocity(-1);
            }
        }

        public esgLine ExitLine
        {
            get
            {
                return new esgLine(SecondLastPoint, ExitPoint);
            }
        }

        public esgPoint StartPoint
        {
            get
            {
                return getPoint(0);
            }
        }

        public double StartAngle
        {
            get
            {
                return getAngle(0);
            }
        }

        public double StartVelocity
        {
            get
            {
                return getVelocity(0);
            }
        }

        public PolyLineTravelPath ToTravelPath(double extrudePosition)
        {
            var points = this.GetPolyline().Points.Select(p => p.ToPoint3DXZ(extrudePosition));
            // One velocity per segment, taken at the segment's starting point; e.g. 4 points give
            // velocities at indices 0, 1 and 2, and the last point's velocity is left out. Points
            // are extruded into 3D at extrudePosition through ToPoint3DXZ.
            var velocities = Enumerable.Range(0, IterationCount - 1).Select(i => _unt_pointsTravelled_Velocities[i]);
            var res = new PolyLineTravelPath(points, velocities);
            return res;
        }
    }
}
