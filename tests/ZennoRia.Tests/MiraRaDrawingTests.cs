using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Threading;
using MiraRa;
using Xunit;

namespace ZennoRia.Tests
{
    public class MiraRaDrawingTests
    {
        // Every graphic of a layer (.btrl export, workspace save) writes its points through
        // esgPoint.XMLString and lists of points joined with ';', and reads them back through the
        // same setter. The text must not depend on the user's culture, must keep the arc flag of
        // composite polylines, and a damaged point must come back empty rather than as (0,0).
        [Fact]
        public void PointsSavedAsXmlTextReadBackTheSameInAnyCulture()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var points = new[]
                {
                    new esgPoint(12.5, -3.25),
                    new esgPoint(-0.001, 1e6, PointTypes.Arc),
                    new esgPoint(1.0 / 3.0, 2.0 / 7.0),
                };

                string text = esgPoint.BuildPointsString(points);
                Assert.DoesNotContain(" ", text);
                var read = text.Split(';').Select(s => { var p = new esgPoint(); p.XMLString = s; return p; }).ToArray();

                Assert.Equal(points.Length, read.Length);
                for (int i = 0; i < points.Length; i++)
                {
                    // Numbers are written with the framework's default 15 significant digits.
                    Assert.Equal(points[i].X, read[i].X, 12);
                    Assert.Equal(points[i].Y, read[i].Y, 12);
                    Assert.Equal(points[i].PointType, read[i].PointType);
                }

                Assert.True(esgPoint.TryParse("1.5;2").IsEmpty);
                Assert.True(esgPoint.TryParse("1.5,2!x").IsEmpty);
                Assert.Equal(new esgPoint(1.5, 2), esgPoint.TryParse("1.5,2"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        // The command prompt and the move/scale boxes take coordinates as "x,y" expressions
        // (esgPoint.Evaluate through the CalculatorService), optionally with "!type".
        [Fact]
        public void TypedPointExpressionsAreEvaluated()
        {
            esgPoint p = esgPoint.Evaluate("25.4*2,(10-4)/4!1");
            Assert.Equal(50.8, p.X, 9);
            Assert.Equal(1.5, p.Y, 9);
            Assert.Equal(PointTypes.Arc, p.PointType);

            Assert.ThrowsAny<Exception>(() => esgPoint.Evaluate("12"));
            Assert.ThrowsAny<Exception>(() => esgPoint.Evaluate("1+,2"));
        }

        // Move, rotate, scale and mirror act on geometry through Matrix2: Prepend makes the new
        // step act first, the inverse undoes the whole chain, and the System.Drawing copy used to
        // paint maps points where the geometry itself goes.
        [Fact]
        public void Matrix2ChainsStepsInOrderAndItsInverseUndoesThem()
        {
            var m = Matrix2.CreateTranslate(10, 0);
            m.Rotate(90, MatrixOrder.Prepend);          // rotate first, then move
            var p = new esgPoint(1, 0);
            p.Transform(m);
            Assert.Equal(10, p.X, 9);
            Assert.Equal(1, p.Y, 9);

            var a = Matrix2.CreateTranslate(10, 0);
            a.Rotate(90, MatrixOrder.Append);           // move first, then rotate
            var q = new esgPoint(1, 0).CloneAndTransform(a);
            Assert.Equal(0, q.X, 9);
            Assert.Equal(11, q.Y, 9);

            // Rotation about a center keeps the center in place.
            var r = new Matrix2();
            r.Rotate(180, new esgPoint(5, 5));
            var c = new esgPoint(5, 5).CloneAndTransform(r);
            Assert.Equal(5, c.X, 9);
            Assert.Equal(5, c.Y, 9);
            var o = new esgPoint(4, 5).CloneAndTransform(r);
            Assert.Equal(6, o.X, 9);
            Assert.Equal(5, o.Y, 9);

            m.Scale(2, -3);
            Assert.True(m.ContainsFlip());
            var pts = new[] { new esgPoint(3, 4), new esgPoint(-7, 0.5) }.ToList();
            var moved = m.CloneAndTransform(pts);
            var back = m.CloneInverse().CloneAndTransform(moved);
            for (int i = 0; i < pts.Count; i++)
            {
                Assert.Equal(pts[i].X, back[i].X, 9);
                Assert.Equal(pts[i].Y, back[i].Y, 9);
            }

            using (Matrix g = m.CopyFromMe())
            {
                var gp = new[] { new PointF(3, 4) };
                g.TransformPoints(gp);
                Assert.Equal(moved[0].X, gp[0].X, 4);
                Assert.Equal(moved[0].Y, gp[0].Y, 4);
            }

            var singular = new Matrix2();
            singular.Scale(0, 1);
            Assert.Throws<InvalidOperationException>(() => singular.Invert());
        }

        // Snaps, handles and dimensions place points along directions and drop perpendiculars to
        // segments: Project folds angles so the axes come out exact, Angle points back along the
        // same direction, and a perpendicular foot outside the segment is refused.
        [Fact]
        public void ProjectionsAnglesAndPerpendicularsAgree()
        {
            var start = new esgPoint(1, 2);
            Assert.Equal(new esgPoint(1, -8), start.Project(10, -90));
            Assert.Equal(new esgPoint(11, 2), start.Project(10, 720));

            var to = new esgPoint(-2, 6);
            double angle = start.Angle(to);
            Assert.Equal(5, esgMath.Distance(start, to), 9);
            var reached = start.Project(5, angle);
            Assert.Equal(to.X, reached.X, 9);
            Assert.Equal(to.Y, reached.Y, 9);
            Assert.Equal(135, esgMath.BisectingAngle(new esgPoint(0, 0), new esgPoint(0, 1), new esgPoint(-1, 0)), 9);

            double distance = 0;
            esgPoint foot = esgPoint.EmptyPoint;
            Assert.Equal(1, esgMath.DistancePointLine(new esgPoint(3, 4), new esgPoint(0, 0), new esgPoint(10, 0), ref distance, ref foot));
            Assert.Equal(4, distance, 9);
            Assert.Equal(new esgPoint(3, 0), foot);
            Assert.Equal(0, esgMath.DistancePointLine(new esgPoint(12, 4), new esgPoint(0, 0), new esgPoint(10, 0), ref distance, ref foot));
            Assert.Equal(0, esgMath.DistancePointLine(new esgPoint(3, 4), new esgPoint(2, 2), new esgPoint(2, 2), ref distance, ref foot));
        }
    }
}
