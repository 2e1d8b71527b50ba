using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using NDTLib;
using NDTLib.TransmissionReflectionCoefficients;
using ThirdPartyMatrix;
using Xunit;

namespace ZennoRia.Tests
{
    public class MathUtilsTests
    {
        // Focal-law fitting (PolynomialFitter, LeastSquares) rests on ThirdPartyMatrix: a solve
        // must give the exact solution even when the first pivot is zero, an inverse times the
        // matrix must be the identity, and a singular matrix must fail rather than give numbers.
        [Fact]
        public void MatrixSolveInvertAndLeastSquaresFit()
        {
            var m = new Matrix(3, 3);
            double[,] a = { { 0, 2, 1 }, { 1, 1, 1 }, { 2, 1, 3 } };
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) m[i, j] = a[i, j];
            // x = (1, 2, 3): rhs = a * x.
            var x = m.SolveWith(MatrixExtensions.MakeVector(new[] { 7.0, 6.0, 13.0 })).GetColumn(0);
            Assert.Equal(1.0, x[0], 10);
            Assert.Equal(2.0, x[1], 10);
            Assert.Equal(3.0, x[2], 10);
            Assert.Equal(new[] { 7.0, 6.0, 13.0 }, m.MultVec(x), new DoubleTolerance(1e-10));

            var id = m.Invert() * m;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Assert.Equal(i == j ? 1.0 : 0.0, id[i, j], 10);
            // The solve leaves the matrix as it was.
            Assert.Equal(0.0, m[0, 0]);

            var singular = new Matrix(2, 2);
            singular[0, 0] = 1; singular[0, 1] = 2; singular[1, 0] = 2; singular[1, 1] = 4;
            Assert.Throws<MException>(() => singular.Invert());
            Assert.Throws<MException>(() => new Matrix(2, 3) * new Matrix(2, 3));

            // y = 1 - 2x + 0.5x^2 sampled exactly: the fit gives the coefficients in ascending
            // powers and no residual; noise gives a positive mean square error.
            var pts = new List<PointD>();
            for (int i = 0; i < 6; i++) pts.Add(new PointD(i, 1 - 2 * i + 0.5 * i * i));
            var c = LeastSquares.PolynomialFit(pts, 2);
            Assert.Equal(1.0, c[0], 8);
            Assert.Equal(-2.0, c[1], 8);
            Assert.Equal(0.5, c[2], 8);
            Assert.Equal(3.5, LeastSquares.CalcPolynomialResult(5, c), 8);
            Assert.Equal(0.0, new LeastSquaresResult(pts, 2).MSE(), 8);
            pts[2] = new PointD(pts[2].X, pts[2].Y + 1);
            Assert.True(new LeastSquaresResult(pts, 2).MSE() > 0.01);
        }

        // Beams are placed in world space by chains of 2-D transforms (probe -> wedge -> world)
        // and mapped back by their inverses: the right-hand transform acts first, vectors ignore
        // the translation, an inverse undoes the chain, and a transform built from three point
        // pairs maps every other point the same way. Focus points saved in workspaces must read
        // back as written.
        [Fact]
        public void TransformChainsInvertAndPointsRoundTrip()
        {
            var t = Transformation2D.Translation(10, 0) * Transformation2D.Rotation_deg(90);
            var p = new VPoint2D(1, 0).Transformed(t);
            Assert.Equal(10.0, p.X, 5);
            Assert.Equal(1.0, p.Y, 5);
            var v = new VVector2D(1, 0).Transformed(t);
            Assert.Equal(0.0, v.X, 5);
            Assert.Equal(1.0, v.Y, 5);
            Assert.Equal(90.0, t.GetTransformedAngle(0), 4);

            var back = p.Transformed(t.Inverse());
            Assert.Equal(1.0, back.X, 4);
            Assert.Equal(0.0, back.Y, 4);
            var c = new VPoint2D(10, 0).Transformed(Transformation2D.Rotation_deg(90, new VPoint2D(10, 0)));
            Assert.Equal(10.0, c.X, 4);
            Assert.Equal(0.0, c.Y, 4);

            var fit = Transformation2D.BuildMatrixFromTransformActions(
                0, 0, 1, 0, 0, 1,
                10, 0, 10, 1, 9, 0);
            var q = new VPoint2D(2, 3);
            Assert.Equal(q.Transformed(t).X, q.Transformed(fit).X, 6);
            Assert.Equal(q.Transformed(t).Y, q.Transformed(fit).Y, 6);

            var saved = new VPoint2D(-1.25, 1.0 / 3);
            var read = VPoint2D.Origin;
            Assert.True(VPoint2D.TryParse(saved.ToString(), ref read));
            Assert.Equal(saved, read);
            Assert.False(VPoint2D.TryParse("1;2", ref read));
            Assert.False(VPoint2D.TryParse("", ref read));
            Assert.Equal(saved, read);
            Assert.False(VPoint2D.Invalid.IsValid);
        }

        // Points on elliptical pieces are addressed by distance along the curve: the length to a
        // point and the point at a length must agree, a quarter turn is a quarter of the
        // perimeter, and half the perimeter reaches the opposite end of the major axis.
        [Fact]
        public void EllipseLengthAndPointAgree()
        {
            var ellipse = new Ellipse2D(new Rectangle2D(VPoint2D.Origin, VVector2D.XHat, 4, 2));
            var start = ellipse.PointAtLength(0);
            Assert.Equal(4.0, start.X, 6);
            Assert.Equal(1.0, start.Y, 6);
            Assert.Equal(ellipse.Length / 4, ellipse.DistanceFromStart(new VPoint2D(2, 2)), 3);
            var half = ellipse.PointAtLength(ellipse.Length / 2);
            Assert.Equal(0.0, half.X, 3);
            Assert.Equal(1.0, half.Y, 3);
            var p = ellipse.PointAt(1.0);
            var back = ellipse.PointAtLength(ellipse.DistanceFromStart(p));
            Assert.Equal(p.X, back.X, 4);
            Assert.Equal(p.Y, back.Y, 4);
        }

        // Piece outlines with arcs give the ray tracer its surface normals and OnScale its model
        // outline: an arc through three points with a vertical chord has a finite centre (it
        // became a straight line), a clockwise arc measures from its start, so the outward normal
        // of a half disc at 80 degrees points at 80 degrees, and an approximation keeps the spacing
        // asked for (each arc was given the whole point budget).
        [Fact]
        public void ArcOutlinesHaveTheirCentreNormalsAndSpacing()
        {
            var arc = new ArcSegment2D(new VPoint2D(0, 0), new VPoint2D(0, 2), new VPoint2D(2, 2));
            Assert.Equal(1.0, arc.Circle.Center.X, 9);
            Assert.Equal(1.0, arc.Circle.Center.Y, 9);
            var halfDisc = new CompositePolygon2D(new[] { new VPoint2D(-1, 0), new VPoint2D(0, 1), new VPoint2D(1, 0) }.ToImmutableArray(),
                new[] { false, true, false }.ToImmutableArray());
            double a = 80 * Math.PI / 180;
            Assert.Equal(80, halfDisc.OutwardNormalAt(new VPoint2D(Math.Cos(a), Math.Sin(a))).Angle.Degrees, 6);
            Assert.Equal(8, halfDisc.ApproximatePolygon(0.5, 1000).Count());
        }

        // The A-scan amplitude of each beam leg is the transmission/reflection coefficient at the
        // interface. At normal incidence no mode conversion happens and the compression
        // reflection is (Z2 - Z1) / (Z2 + Z1); at any angle, for compression or shear incidence,
        // the four energy ratios add up to one.
        [Fact]
        public void TransmissionReflectionCoefficientsConserveEnergy()
        {
            var m1 = new NDTMaterial("wedge", 2.7f, 1.1f, 1.2f, 0f, MaterialStates.Solid);
            var m2 = new NDTMaterial("steel", 5.9f, 3.2f, 7.8f, 0f, MaterialStates.Solid);
            double z1 = 2.7 * 1.2, z2 = 5.9 * 7.8;
            var (amplitude, energy) = TRCalculator.Calculate(true, 0, m1, m2);
            Assert.Equal((z2 - z1) / (z2 + z1), amplitude.ReflectCompress, 5);
            Assert.Equal(((z2 - z1) / (z2 + z1)) * ((z2 - z1) / (z2 + z1)), energy.ReflectCompress, 5);
            Assert.Equal(4 * z1 * z2 / ((z1 + z2) * (z1 + z2)), energy.TransmitCompress, 5);
            Assert.Equal(0.0, energy.ReflectShear, 6);
            Assert.Equal(0.0, energy.TransmitShear, 6);
            Assert.Equal(1.0, energy.ReflectCompress + energy.TransmitCompress, 5);
            // The result's names say which is which (powerCoeffs held the amplitudes).
            Assert.Equal(energy.ReflectCompress, TRCalculator.Calculate(true, 0, m1, m2).powerCoeffs.ReflectCompress, 9);

            foreach (var incidentCompression in new[] { true, false })
                foreach (var degrees in new[] { 10.0, 20.0, 40.0 })
                {
                    var e = TRCalculator.Calculate(incidentCompression, degrees, m1, m2).Item2;
                    Assert.Equal(1.0, e.ReflectCompress + e.ReflectShear + e.TransmitCompress + e.TransmitShear, 5);
                }
        }

        // A data region with polygons but no box takes its XY extent from the polygons and has no
        // Z limit (it threw); a grid area moved into world space has the moved grid box as its
        // bounding box (it had none).
        [Fact]
        public void RegionAndGridAreaBoundingBoxes()
        {
            var triangle = new Polygon2D(new[] { new VPoint2D(0, 0), new VPoint2D(4, 0), new VPoint2D(4, 3) }.ToImmutableArray());
            var region = new AssistedAnalysis.DataRegion(null, ImmutableHashSet.Create(triangle), null).GetBoundingBox3D();
            Assert.Equal(new VPoint2D(4, 3), new VPoint2D(region.MaxCorner.X, region.MaxCorner.Y));
            Assert.Equal((double.NegativeInfinity, double.PositiveInfinity), region.RangeZ);

            var grid = new TransformedGridArea(new GridArea(new BoundingBox2D(0, 0, 10, 4), 1, 1), Transformation2D.Translation(100, 0) * Transformation2D.Rotation_deg(90));
            Assert.Equal(96.0, grid.BoundingBox.X1, 9);
            Assert.Equal(0.0, grid.BoundingBox.Y1, 9);
            Assert.Equal(100.0, grid.BoundingBox.X2, 9);
            Assert.Equal(10.0, grid.BoundingBox.Y2, 9);
        }

        // Two indications of slice 0 that one pixel of the last slice joins are labelled once
        // (the component merged away in the last slice was returned too and labelled again), and
        // each separate indication is labelled on its own, whatever the strength of the others.
        [Fact]
        public void SliceSweepLabelsMergedIndicationsOnce()
        {
            var thresholds = new AssistedAnalysis.ComponentLabelling.LabelThresholds { GlobalMinValue = 1, SeedThreshold = 1, DbDrop = -6 };
            var s0 = new float[3, 1]; s0[0, 0] = s0[2, 0] = 10;
            var s1 = new float[3, 1]; s1[1, 0] = 10;
            var merged = AssistedAnalysis.ComponentLabelling.LabelX(2, z => z == 0 ? s0 : s1, new AssistedAnalysis.IndexBoundingBox3((0, 2), (0, 0), (0, 1)), thresholds);
            Assert.Equal(3, merged.Single().Pixels.Length);

            // A pixel that touches only the absorbed indication, later in the same slice, joins
            // the merged one (it started a component of its own).
            var v0 = new float[5, 3]; v0[0, 0] = v0[4, 1] = 10;
            var v1 = new float[5, 3]; v1[0, 0] = v1[1, 0] = v1[2, 0] = v1[3, 0] = v1[4, 0] = v1[4, 2] = 10;
            var v = AssistedAnalysis.ComponentLabelling.LabelX(2, z => z == 0 ? v0 : v1, new AssistedAnalysis.IndexBoundingBox3((0, 4), (0, 2), (0, 1)), thresholds);
            Assert.Equal(8, v.Single().Pixels.Length);

            // A weaker indication swept after a stronger one is labelled too (the stronger one's
            // drop value, 5.01, was kept as the weaker one's limit, so its seed of 4 gave none).
            var w = new float[5, 1]; w[0, 0] = 10; w[4, 0] = 4;
            var both = AssistedAnalysis.ComponentLabelling.LabelX(1, z => w, new AssistedAnalysis.IndexBoundingBox3((0, 4), (0, 0), (0, 0)), thresholds);
            Assert.Equal(new[] { 0, 4 }, both.Select(c => c.Seed[0]));
        }

        class DoubleTolerance : IEqualityComparer<double>
        {
            readonly double tol;
            public DoubleTolerance(double tol) { this.tol = tol; }
            public bool Equals(double a, double b) => Math.Abs(a - b) <= tol;
            public int GetHashCode(double d) => 0;
        }
    }
}
