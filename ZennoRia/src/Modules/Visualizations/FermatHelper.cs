/*
 * Computes, for each point of an interpolation grid, the travel time of a ray from the first node
 * of a beam path to that point, refracting at an interface when asked. Each result goes to a
 * callback, which by default stores the time in the grid. The constructor captures the first
 * segment and velocities and classifies the optional interface as a line or an arc's circle; for a
 * line it also builds a transform into a frame where p0 sits at non-negative Y. DoFermat then
 * picks one pass: straight rays, a circle crossed from outside or inside, that line, or a flat
 * interface at y = 0. Each pass walks the grid points in parallel through PLINQ, gets least-time
 * crossings from FermatSolvers, and reports progress and cancellation through the optional worker.
 */
using ZennoRia.Modules;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.PA;
using ZennoRia.Properties;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using MiraRa;
using MiraRa.Utilities;
using ValriVik;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;

using Polygon = System.Collections.Generic.List<MiraRa.esgPoint>;

namespace ZennoRia.Modules.Visualizations
{
    public class FermatHelper
    {
        /// <summary>
        /// Receives one grid result: pm is the interface crossing (an empty point for straight
        /// rays), and p and gridP are both the grid point except in the ray-trace pass.
        /// timeCenterLine is the time measured along the path's own segments, and angleRadians is
        /// the angle of the p0-to-crossing ray against the first segment.
        /// </summary>
        public delegate void OnCalculatedResult(BeamNodePath path, InterpolationGrid distGrid, esgPoint p0, esgPoint pm, esgPoint p, esgPoint gridP, double time, double timeCenterLine, double distance, double angleRadians);

        private BeamNodePath _path;
        private InterpolationGrid _grid;
        private OnCalculatedResult _action;
        /// <summary>
        /// Set inside DoFermat, either from the piece or from the interface circle, before the
        /// circle passes read them.
        /// </summary>
        private esgCircle IDCircle = null;
        private esgCircle ODCircle = null;

        private SubjectPiece _piece;
        private BackgroundWorkerHelper _worker;

        private esgPoint p0;
        private esgPoint transformedP0;
        /// <summary>
        /// Velocity of the first path segment; c2 belongs to the second segment and stays 0 unless
        /// the path has more than two nodes.
        /// </summary>
        private double c1;
        private double c2;
        private esgLine segment0;

        private esgLine _interfaceLine = null;
        private esgCircle _interfaceCircle = null;
        private esgGraphic _interfaceObject = null;
        /// <summary>
        /// Per-cell upper and lower bounds on the crossing X, seeded from one grid row and handed
        /// to the solver to narrow its root search in DoFermatRegular.
        /// </summary>
        private InterpolationGrid _maxVals;
        private InterpolationGrid _minVals;
        private Matrix2 _gridTransform;
        private Matrix2 _gridTransformInverse;

        /// <summary>
        /// One token shared by every parallel pass; WorkerUpdate cancels it, and the resulting
        /// OperationCanceledException is swallowed in DoFermat.
        /// </summary>
        private System.Threading.CancellationTokenSource cs = new System.Threading.CancellationTokenSource();

        private bool rootfindingtest = false;

        private bool _refract;
        public FermatHelper(bool refract, BeamNodePath path, InterpolationGrid distGridSize, OnCalculatedResult action, SubjectPiece piece = null, BackgroundWorkerHelper worker = null, esgGraphic interfaceObject = null)
        {
            _path = path;
            _grid = distGridSize;
            _action = action;
            _piece = piece;
            _worker = worker;
            _refract = refract;

            // An arc is reduced to its full circle here; DoFermat later tests the actual arc to
            // choose between the OD and ID passes. Any other non-null interface type is rejected.
            if (interfaceObject is esgArc3pt)
            {
                var arc = interfaceObject as esgArc3pt;
                _interfaceCircle = arc.GetCircle();
            }
            else if (interfaceObject is esgLine)
                _interfaceLine = interfaceObject as esgLine;
            else if (interfaceObject != null)
            {
                throw new NotImplementedException();
            }
            _interfaceObject = interfaceObject;

            // Default callback writes only the least travel time into the grid at the grid point.
            if (_action == null) _action = (path_, grid, p0, pm, p, gridp, time, timeCenterLine, distance, angleRadians) =>
            {
                grid.SetValue(gridp.X, gridp.Y, time);
            };

            this.p0 = _path[0].Point;

            segment0 = path.getSegmentLine(0);
            transformedP0 = this.p0;
            c1 = path.GetSegmentVelocity(0);
            // Count is taken as the node count, so a third node is needed before a second segment
            // and its velocity exist.
            if (_path.Count > 2)
            {
                c2 = path.GetSegmentVelocity(1);
            }

            if (_interfaceLine != null)
            {
                // The first segment must cross the interface line, otherwise the constructor
                // throws.
                if (!_interfaceLine.Intersect(segment0, out esgPoint intersect, false))
                    throw new Exception("parallel");
                var axis = new AxisRay(intersect, _interfaceLine);

                _gridTransformInverse = _interfaceLine.GetMyTransMatrix(true);
                _gridTransform = _gridTransformInverse.CloneInverse();

                var transformedP0_ = _path[0].Point.CloneAndTransform(_gridTransform);
                // If p0 maps below the line, the frame is turned 180 degrees so p0 lands at
                // non-negative Y; DoFermatRegularInterfaceLine relies on that side meaning the
                // first medium.
                if (transformedP0_.Y < 0)
                {
                    _gridTransformInverse.Rotate(180, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    _gridTransform = _gridTransformInverse.CloneInverse();
                }
                transformedP0 = this.p0.CloneAndTransform(_gridTransform);
            }
        }

        public void DoFermat()
        {
            try
            {
                if (_path.Count < 2) return;

                if (!_refract)
                {
                    DoFermatNoRefract();
                    return;
                }

                // Refraction needs a second segment for c2, so two-node paths stop here.
                if (_path.Count < 3) return;

                if (_piece != null && _piece.PieceMode == PieceTypeEnum.Axial)
                {
                    IDCircle = _piece.GetIDCircle();
                    ODCircle = _piece.GetODCircle();

                    // A p0 outside the OD is handled by the OD pass and a p0 inside the ID by the
                    // ID pass; a p0 between the two circles runs no pass.
                    if (!ODCircle.ContainsPoint(p0))
                        DoFermatCircleOD();
                    else if (IDCircle.ContainsPoint(p0))
                        DoFermatCircleID();

                }
                else if (_interfaceLine != null)
                {
                    DoFermatRegularInterfaceLine();
                }
                else if (_interfaceCircle != null)
                {
                    if (_interfaceCircle.ContainsPoint(p0))
                    {
                        IDCircle = _interfaceCircle;
                        DoFermatCircleID();
                    }
                    else
                    {
                        if (_interfaceObject is esgArc3pt)
                        {
                            var arc = _interfaceObject as esgArc3pt;
                            var line = _path.getSegmentLine(0);
                            esgPoint first = new esgPoint(), second = new esgPoint();
                            // first is the crossing nearer p0 along the first segment's line. If
                            // that crossing lies on the arc, the beam meets the arc from outside
                            // and the OD pass is used; otherwise the beam is treated as reaching
                            // the circle from its inside.
                            if (!_interfaceCircle.IntersectByDistance(line, _path[0].Point, out first, out second))
                                throw new NotImplementedException();
                            if (arc.OnArc(ref first, 0.0001))
                            {
                                ODCircle = _interfaceCircle;
                                DoFermatCircleOD();
                            }
                            else
                            {
                                IDCircle = _interfaceCircle;
                                DoFermatCircleID();
                            }
                        }
                        else
                        {
                            ODCircle = _interfaceCircle;
                            DoFermatCircleOD();
                        }
                    }
                }
                else
                {
                    DoFermatRegular();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }


        private void DoFermatNoRefract()
        {
            // Straight rays from p0 at c1 for every grid point, with no interface involved.
            var points = _grid.AllPoints.ToList();
            points.AsParallel().WithCancellation(cs.Token).ForAll(p =>
            {
                RunActionOnNoRefract(p);
                WorkerUpdate();
            });
        }

        /// <summary>
        /// Reports a refracted result. The centre-line time adds the first segment's length over c1
        /// to the distance along the second segment to the point's projection over c2; for example,
        /// 30 / 3 plus 40 / 4 gives 20.
        /// </summary>
        private void RunActionOnIntersect(esgPoint point, esgPoint intersect, double travelTime, double dst)
        {
            var seg1 = new esgLine(p0, intersect);
            var angle1 = segment0.RelativeAngle(seg1);
            var angleRadians = MathUtils.Angles.Radians(angle1);

            //calculate path2
            var seg2 = new esgLine(intersect, point);
            var length = segment0.Length;
            var centerLineTime = length / c1;

            var segment1 = _path.getSegmentLine(1);

            var closetPoint = segment1.ClosestPointToLine(point);
            var length2 = closetPoint.Distance(segment1.StartPoint);
            var centerLineTime2 = length2 / c2;
            var distance = centerLineTime + centerLineTime2;

            if (_action != null)
            {
                _action(_path, _grid, p0, intersect, point, point, travelTime, distance, dst, angleRadians);
            }
        }

        /// <summary>
        /// Reports a straight ray; time and centre-line time are both distance over c1, so 30 units
        /// at c1 = 3 gives 10.
        /// </summary>
        private void RunActionOnNoRefract(esgPoint originalPoint)
        {
            var distance = p0.Distance(originalPoint);
            var seg1 = new esgLine(p0, originalPoint);
            var angle1 = segment0.RelativeAngle(seg1);
            var angleRadians = MathUtils.Angles.Radians(angle1);

            if (_action != null)
            {
                _action(_path, _grid, p0, (esgPoint)System.Drawing.Point.Empty, originalPoint, originalPoint, distance / c1, distance / c1, distance, angleRadians);
            }
        }

        /// <summary>
        /// Runs on PLINQ worker threads once per point: a pending worker cancellation cancels the
        /// shared token, which stops the parallel loop, and each call counts one completed
        /// operation.
        /// </summary>
        private void WorkerUpdate()
        {
            if (_worker != null)
            {
                if (_worker.CancellationPending)
                    cs.Cancel();
                _worker.CompletedOperation();
            }
        }

        private void DoFermatCircleOD()
        {
            // DoFermat calls this only with _refract set, so every point goes to the circle
            // solver; points whose solve fails get no callback.
            var doPoint = new Action<esgPoint>((esgPoint p) =>
            {
                if (_refract || ODCircle.ContainsPoint(p))
                {
                    double travelTime;
                    if (FermatSolvers.TryCalculateDistanceCircle(p0, p, c1, c2,
                        ODCircle.Center,
                        ODCircle.Radius,
                        out double dst,
                        out esgPoint intersect,
                        out travelTime,
                        null))
                    {
                        RunActionOnIntersect(p, intersect, travelTime, dst);
                    }
                }
                else
                {
                    RunActionOnNoRefract(p);
                }
            });

            var points = _grid.AllPoints.ToList();
            points.AsParallel().WithCancellation(cs.Token).ForAll(p =>
            {
                doPoint(p);
                WorkerUpdate();
            });
        }
        private void DoFermatCircleID()
        {
            var doPoint = new Action<esgPoint>((esgPoint p) =>
            {
                // The ends and velocities are swapped relative to the OD pass, so the grid point
                // and c2 come first and p0 with c1 second. Travel time along a ray is the same in
                // either direction.
                if (_refract || !IDCircle.ContainsPoint(p))
                {
                    if (FermatSolvers.TryCalculateDistanceCircle(p, p0, c2, c1, IDCircle.Center, IDCircle.Radius, out double dst, out esgPoint intersect, out var travelTime, null))
                    {
                        RunActionOnIntersect(p, intersect, travelTime, dst);
                    }
                }
                else
                {
                    RunActionOnNoRefract(p);
                }
            });

            var points = _grid.AllPoints.ToList();
            points.AsParallel().WithCancellation(cs.Token).ForAll(p =>
            {
                doPoint(p);
                WorkerUpdate();
            });
        }

        private void DoFermatRegularInterfaceLine()
        {
            var points = _grid.AllPoints.ToList();

            points.AsParallel().WithCancellation(cs.Token).ForAll(p =>
            {
                double time;
                double dst;
                // Solving happens in the line's frame, where the interface is Y = 0 and p0 is at
                // non-negative Y. Points on p0's side take the straight ray, and the crossing is
                // mapped back to world coordinates before it is reported.
                var newP = p.CloneAndTransform(_gridTransform);
                if (newP.Y >= 0)
                {
                    RunActionOnNoRefract(p);
                    return;
                }
                dst = FermatSolvers.CalculateDistance(transformedP0, newP, c1, c2, out esgPoint intersection, out time, 0.0001, rootfindingtest);
                var intersectionTransformed = intersection.CloneAndTransform(_gridTransformInverse);
                RunActionOnIntersect(p, intersectionTransformed, time, dst);
                WorkerUpdate();
            });
        }

        private void DoFermatRegular()
        {
            // Bounds start as NaN. They are only seeded when the top row lies at or below y = 0;
            // otherwise they stay NaN for every solve.
            _minVals = new InterpolationGrid(_grid, false);
            _maxVals = new InterpolationGrid(_grid, false);
            foreach (var index in _grid.AllGridIndices)
            {
                _minVals._gridValues[index.X, index.Y] = double.NaN;
                _maxVals._gridValues[index.X, index.Y] = double.NaN;
            }
            // need to do top row of _grid in order to reduce root searching.  Search from first _grid point in each row and throughout
            if (_grid.TopRowPoints.First().Y <= 0)
            {
                foreach (var index in _grid.AllGridIndices)
                {
                    _minVals._gridValues[index.X, index.Y] = _maxVals._gridValues[index.X, index.Y] = double.NaN;
                }
                // The seeding pass solves row 1 sequentially and records bounds only. Because it
                // runs before the parallel pass, its writes are complete before any cell reads
                // them.
                foreach (var p in _grid.RowPoints(1)) DoPoint(p, true);

                // Gaps are filled along each row: a missing minimum copies its left neighbour and
                // a missing maximum copies its right neighbour, so a cell inherits the nearest
                // seeded bound on the matching side.
                for (int row = 0; row < _grid.Bounds.PointsY; row++)
                {
                    //fill null values just in case
                    for (int i = 1; i < _grid.Bounds.PointsX; i++)
                        if (double.IsNaN(_minVals._gridValues[i, row]))
                            _minVals._gridValues[i, row] = _minVals._gridValues[i - 1, row];
                    for (int i = _grid.Bounds.PointsX - 2; i >= 0; i--)
                        if (double.IsNaN(_maxVals._gridValues[i, row]))
                            _maxVals._gridValues[i, row] = _maxVals._gridValues[i + 1, row];
                }
            }

            var points = _grid.AllPoints.ToList();
            points.AsParallel().WithCancellation(cs.Token).ForAll(p =>
            {
                DoPoint(p, false);
                WorkerUpdate();
            });
        }
        /// <summary>
        /// Runs the same computation as DoFermatRegular.
        /// </summary>
        private void DoFermatCustom()
        {
            DoFermatRegular();
        }

        /// <summary>
        /// With topRow set, only bounds are recorded and nothing is reported. Otherwise the solve
        /// uses the bounds stored for the point's grid cell, with the grid coordinates truncated to
        /// integer indices.
        /// </summary>
        private void DoPoint(esgPoint p, bool topRow)
        {
            if (p.Y >= 0)
            {
                if (!topRow) RunActionOnNoRefract(p);
                return;
            }
            var x = p.X;
            var y = p.Y;
            _grid.TransformToGrid(ref x, ref y);
            var xi = (int)x;
            var yi = (int)y;
            double dist;
            double time;
            dist = FermatSolvers.CalculateDistanceTest(transformedP0, p, c1, c2, out esgPoint intersection, out time, 0.0001, rootfindingtest, _minVals._gridValues[xi, yi], _maxVals._gridValues[xi, yi]);
            if (topRow)
            {
                // X change per unit Y along the segment from the crossing to the point, which is
                // used to step the ray across grid rows.
                var slopeX = (p.X - intersection.X) / (p.Y - intersection.Y);
                var gridX = intersection.X;
                var gridY = intersection.Y;
                _grid.TransformToGrid(ref gridX, ref gridY);
                var yGridStep = (int)gridY;
                var yGridIndex = yGridStep;
                var xAtGrid = gridX;
                // Bounds are recorded only when the crossing maps to grid row PointsY - 2. The
                // walk moves up one row at a time, giving the column at or left of the ray this
                // crossing X as its maximum and the column at or right of it as its minimum. For
                // example, starting at grid X 4.5 with slopeX 0.5, the next row gives 4.0, so
                // column 4 gets both bounds; the row after gives 3.5, so column 3 gets the maximum
                // and column 4 the minimum.
                if (yGridIndex == _grid.Bounds.PointsY - 2) //last row always minimum
                {
                    while (yGridIndex > 0)
                    {
                        yGridIndex--;
                        xAtGrid -= slopeX;
                        var xFloor = (int)Math.Floor(xAtGrid);
                        var xCeil = (int)Math.Ceiling(xAtGrid);
                        if (xFloor < _grid.Bounds.PointsX && xFloor >= 0)
                            _maxVals._gridValues[xFloor, yGridIndex] = intersection.X;
                        if (xCeil < _grid.Bounds.PointsX && xCeil >= 0)
                            _minVals._gridValues[xCeil, yGridIndex] = intersection.X;
                    }
                }
            }
            else
            {
                RunActionOnIntersect(p, intersection, time, dist);
            }
        }

        /// <summary>
        /// Immersion probes return the angle unchanged. Otherwise Snell's law gives asin(probe
        /// velocity × sin(refracted) / piece shear velocity) in degrees; for a probe velocity of 2,
        /// a shear velocity of 4 and a refracted angle of 90, that is asin(0.5) = 30. A ratio above
        /// 1 makes Asin return NaN.
        /// </summary>
        public double AlphaAngle(double RefractedAngle, PAProbe Probe)
        {
            if (Probe.WedgeMode == ProbeWedgeModes.Immersion)
            {
                return RefractedAngle;
            }
            else
            {
                double AlphaAngle = 0.0;
                AlphaAngle = MathUtils.Angles.Degrees((float)Math.Asin((Probe.Velocity * (float)Math.Sin(MathUtils.Angles.Radians(RefractedAngle))) / Controller.Document.CurrentPiece.VelocityShear));
                return AlphaAngle;
            }
        }

        private void DoFermatRayTrace()
        {
            // Configures the shared beam service from the document's first probe and current
            // piece, so its settings are changed for other users of Controller.srvBeam.
            var pa = Controller.Document.Probes.First() as PAProbe;

            var beam = Controller.srvBeam;
            beam.Origin = p0;
            beam.VelocityProbe = Controller.Document.Probes.First().Velocity;
            beam.VelocityPiece = Controller.Document.CurrentPiece.VelocityShear;
            beam.CurrentWedge = Controller.Document.Probes.First().Wedge;
            beam.Skips = 1;
            beam.Correction = new BeamCorrection(0, 0);
            beam.Z = 0;

            int numTrans = 10000;
            double transAngle = pa.Transducer.TransducerBaseline().TangentAngle;
            for (int j = 0; j < numTrans; j++)
            {
                // Sweeps the projection angle from -130 up to just under 50 degrees in 10000
                // steps; j = 9999 gives about 49.98.
                double swl = ((double)j / (double)numTrans) * 180 - 130;
                Controller.srvBeam.ProjectionAngle = (float)swl;
                var tree = beam.ProjectBeam(VelocityModes.Shear, transAngle);
                var path = tree.GetShearBeamPath();

                if (path.NumSegments < 2) continue;

                // Only shear paths with at least two segments contribute. The second segment is
                // sampled at 1000 fractions from 0 to 0.999 of its length, and each sample writes
                // the first segment's length plus its distance along the second into the nearest
                // grid cell. Later samples overwrite that cell.
                var dst0 = path.Segment(0).Length;
                var seg = path.Segment(1);
                var length = seg.Length;
                for (int i = 0; i < 1000; i++)
                {
                    var dst1 = ((double)i / 1000) * length;
                    var pl = seg.PointAlongLine(dst1);
                    _grid.CalcClosestGridPoint(pl, out esgPoint cp, out System.Drawing.Point index);
                    _grid.SetValueByIndex(index, dst0 + dst1);

                    // The time covers the second segment only, at the piece's shear velocity, and
                    // the angle passed to the callback is fixed at 45 degrees.
                    var time = dst1 / Controller.Document.CurrentPiece.VelocityShear;
                    if (_action != null)
                    {
                        _action(_path, _grid, p0, seg.Start, pl, cp, time, time, dst1, Math.PI / 4);
                    }
                }
                WorkerUpdate();
            }
        }
    }
}
