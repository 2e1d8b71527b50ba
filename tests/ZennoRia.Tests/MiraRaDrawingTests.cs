using System;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using MiraRa;
using MiraRa.Utilities;
using Xunit;

namespace ZennoRia.Tests
{
    public class MiraRaDrawingTests
    {
        // A moved or turned arc keeps its bulge (its winding was reversed for every matrix, not
        // only a mirroring one): its midpoint goes where the matrix takes it.
        [Fact]
        public void ArcCarriedByAMatrixKeepsItsShape()
        {
            var turn = Matrix2.CreateTranslate(10, 0);
            turn.Rotate(90, MatrixOrder.Append);
            var mirror = new Matrix2();
            mirror.Scale(-1, 1);
            foreach (Matrix2 t in new[] { turn, mirror })
            {
                var arc = new esgArc3pt(new esgPoint(100, 0), new esgPoint(100, 45), new esgPoint(122.5, 22.5));
                esgPoint mid = arc.CenterArc.CloneAndTransform(t);
                arc.Transform(t);
                Assert.Equal(mid.X, arc.CenterArc.X, 9);
                Assert.Equal(mid.Y, arc.CenterArc.Y, 9);
            }
        }

        // Two arcs on one chord with different heights meet at the chord's ends (the
        // intersection compared the chord midpoints, not the circle centres, and found none).
        [Fact]
        public void ArcsOnOneChordMeetAtItsEnds()
        {
            var low = new esgArc3pt(new esgPoint(0, 0), new esgPoint(10, 0), 2.0);
            var high = new esgArc3pt(new esgPoint(0, 0), new esgPoint(10, 0), 4.0);
            esgPoint[] hits = esgArc3pt.IntersectArcsMax2Intersects(low, high).OrderBy(p => p.X).ToArray();
            Assert.Equal(2, hits.Length);
            Assert.True(hits[0].Distance(low.Start) < 1e-9 && hits[1].Distance(low.End) < 1e-9);
        }

        // An arc whose sweep crosses 0 degrees, either way round, is walked from its start in its
        // own direction (the raw start and end angles sent the step the other way, off the arc):
        // its middle, its split parts and the distance to its break point lie on it.
        [Fact]
        public void ArcAcrossZeroDegreesIsWalkedAlongItself()
        {
            var c = new esgPoint(0, 0);
            foreach (var arc in new[] { new esgArc3pt(c.Project(10, 30), c.Project(10, 300), c.Project(10, 345)), new esgArc3pt(c.Project(10, 300), c.Project(10, 30), c.Project(10, 345)) })
            {
                Assert.True(arc.PointAlongArc(arc.ArcLength / 2).Distance(c.Project(10, 345)) < 1e-9);
                arc.BreakAtDistance(arc.ArcLength / 3, out esgArc3pt first, out esgArc3pt second);
                Assert.True(arc.OnArc(first.End, 1e-9) && arc.OnArc(first.CenterArc, 1e-9) && arc.OnArc(second.CenterArc, 1e-9));
                Assert.Equal(arc.ArcLength / 3, arc.Distance(first.End), 9);
            }
        }

        // A turned rectangle arc gives its polygon turned like its polyline (the polygon was left
        // unturned).
        [Fact]
        public void TurnedRectangleArcGivesItsPolygonTurned()
        {
            var arc = new esgRectangleArc(System.Drawing.Color.Black, 1, new esgRectangle(0, 10, 20, 0), 0, 90, 90);
            Assert.Equal(arc.GetPolyline().Points, arc.GetPolygon().Points);
        }

        // A dynamic dimension whose end is not in world coordinates draws the same whether or not
        // another one was drawn before it (all drew through one shared dimension, so it took the
        // other's end).
        [Fact]
        public void DynamicDimensionDrawsOnlyItsOwnEnds()
        {
            using (var surface = new RenderSurface { Width = 200, Height = 200 })
            using (var scrap = new System.Drawing.Bitmap(200, 200))
            using (var scrapDc = System.Drawing.Graphics.FromImage(scrap))
            {
                surface.Zoom(new esgRegion(new[] { new esgPoint(-20, -20), new esgPoint(120, 120) }));
                Func<System.Drawing.Bitmap> picture = () =>
                {
                    var dim = new DynamicDimension { StartProjection = DymanicDimensionPointProjections.WorldCoordinates, Start = new esgPoint(0, 50) };
                    var bitmap = new System.Drawing.Bitmap(200, 200);
                    using (var dc = System.Drawing.Graphics.FromImage(bitmap)) { dim.Draw(surface, dc); }
                    return bitmap;
                };
                var other = new DynamicDimension { StartProjection = DymanicDimensionPointProjections.WorldCoordinates, EndProjection = DymanicDimensionPointProjections.WorldCoordinates, Start = new esgPoint(0, 0), End = new esgPoint(100, 0) };
                using (System.Drawing.Bitmap alone = picture())
                {
                    other.Draw(surface, scrapDc);
                    using (System.Drawing.Bitmap after = picture())
                    {
                        Assert.True(Ui.Colours(alone) > 1);
                        Assert.True(Enumerable.Range(0, 200 * 200).All(i => alone.GetPixel(i % 200, i / 200) == after.GetPixel(i % 200, i / 200)));
                    }
                }
            }
        }

        // A run whose factory is reset (its token cancelled) answers false to a caller waiting
        // on it, instead of throwing: while it still works (Wait threw an
        // OperationCanceledException) and before it started (the cancelled task's Result threw).
        [Fact]
        public void TaskWrapperOfAResetRunAnswersFalseToItsWaiter()
        {
            var started = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            var factory = new TaskWrapperFactory<string, int>("calc", () => (ITaskWrapper w) => { started.Set(); release.Wait(); return "done"; }, () => 1, (a, b) => a == b);
            ITaskWrapper<string> running = factory.RunAsync();
            started.Wait();
            factory.OnExternalStateChange(true);
            Assert.False(running.Wait());
            Assert.False(running.WaitAndCheckNull());
            release.Set();

            ITaskWrapper<string> notStarted = factory.CreateTask();
            factory.OnExternalStateChange(true);
            Assert.False(notStarted.WaitAndCheckNull());
        }

        private static esgLayers Drawing()
        {
            var piece = new esgLayer("Piece");
            piece.Add(new esgLine(new esgPoint(0, 0), new esgPoint(100, 0)) { Reflective = true });
            piece.Add(new esgArc3pt(new esgPoint(100, 0), new esgPoint(100, 45), new esgPoint(122.5, 22.5)));
            piece.Add(new esgPolyline(new esgPoint(0, 0), new esgPoint(0, 40), new esgPoint(100.25, 40)));
            var notes = new esgLayer("Notes") { Visible = false, Locked = true };
            notes.Add(new esgDimension(new esgPoint(0, 0), new esgPoint(100, 0), -12.5, 0.8f, "L"));
            notes.Add(new esgCompositPolyline(new[] { new esgPoint(0, 0), new esgPoint(5, 5, PointTypes.Arc), new esgPoint(10, 0) }));
            return new esgLayers(piece, notes);
        }

        // Layers exported to .btrl import back after the layers there, with their flags
        // and every graphic with its type and geometry (composite polylines keep their arc points).
        [Fact]
        public void LayersExportedToBtrlImportBackWithTheSameGeometry()
        {
            string file = Ui.TempFile("layers.btrl");
            esgLayers saved = Drawing();
            saved.Export(file);
            var read = new esgLayers(new esgLayer("Existing"));
            Assert.True(read.Import(file, true));

            Assert.Equal(new[] { "Existing", "Piece", "Notes" }, read.Select(l => l.Name));
            Assert.True(read[1].Visible && !read[2].Visible && read[2].Locked);
            Assert.Equal(saved.SelectMany(l => l).Select(g => g.GetType()), read.Skip(1).SelectMany(l => l).Select(g => g.GetType()));
            Assert.Equal(saved.SelectMany(l => l).SelectMany(g => g.BoundingPoints()), read.Skip(1).SelectMany(l => l).SelectMany(g => g.BoundingPoints()));
            Assert.True(((esgLine)read[1][0]).Reflective);
            Assert.Equal(22.5, ((esgArc3pt)read[1][1]).CenterCircle.Y, 9);
            Assert.Equal("L", ((esgDimension)read[2][0]).Text);
            Assert.Equal(new[] { PointTypes.Vertex, PointTypes.Arc, PointTypes.Vertex }, ((esgCompositPolyline)read[2][1]).Points.Select(q => q.PointType).ToArray());
        }

        // A legacy file whose Redlines root holds its shapes without layers imports them
        // into one new layer, once (they were also added again to the first layer).
        [Fact]
        public void LegacyRedlinesFileImportsEachShapeOnce()
        {
            string file = Ui.TempFile("redlines.btrl");
            var xml = new XmlDocument();
            xml.AppendChild(xml.CreateElement("Redlines"));
            new esgLayers().XMLSaveGraphics(xml.DocumentElement, Drawing()[0].Cast<esgGraphic>().Take(1));
            xml.Save(file);
            var read = new esgLayers(new esgLayer("Existing"));
            Assert.True(read.Import(file, true));

            Assert.Equal(new[] { "Existing", "Layer 1" }, read.Select(l => l.Name));
            Assert.Empty(read[0]);
            Assert.Equal(new esgPoint(100, 0), Assert.IsType<esgLine>(Assert.Single(read[1])).End);
        }

        // The surface's layers become one SVG group per layer holding an element per
        // graphic at its world coordinates.
        [Fact]
        public void SvgDocumentOfTheSurfaceHoldsAnElementPerGraphic()
        {
            using (var surface = new RenderSurface())
            {
                surface.Layers.Add(Drawing());
                var svg = new XmlDocument();
                svg.LoadXml(surface.Layers.SVGDocument().OuterXml);
                var ns = new XmlNamespaceManager(svg.NameTable);
                ns.AddNamespace("s", "http://www.w3.org/2000/svg");
                var groups = svg.SelectNodes("/s:svg/s:g", ns).Cast<XmlElement>().ToArray();
                Assert.Equal(new[] { "Piece", "Notes" }, groups.Select(g => g.GetAttribute("id")));
                Assert.Equal(new[] { 3, 2 }, groups.Select(g => g.ChildNodes.Count));
                Assert.Equal("100", ((XmlElement)groups[0].SelectSingleNode("s:line", ns)).GetAttribute("x2"));
                Assert.Equal("0,0 0,40 100.25,40", ((XmlElement)groups[0].SelectSingleNode("s:polyline", ns)).GetAttribute("points"));
            }
        }

        // The surface writes the chosen layers as DXF lines, arcs and circles with '.'
        // decimals in any culture (they had the user's); a 3-point arc sweeps, reads back and is
        // traced through its middle point (a clockwise one was mirrored across its chord);
        // simplified, everything becomes LINEs.
        [Fact]
        public void DxfExportWritesEntitiesOfTheChosenLayers()
        {
            string file = Ui.TempFile("drawing.dxf");
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            using (var surface = new RenderSurface())
            {
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    var layers = Drawing().Take(1).ToList();
                    layers[0].Add(new esgEllipse(new esgPoint(50, 20), 7.5f));
                    var arc3 = new esgArc3pt(new esgPoint(40, 60), new esgPoint(0, 60), new esgPoint(20, 70));
                    layers[0].Add(arc3);
                    Assert.Equal(106.26, arc3.Sweep, 2);
                    using (var path = new GraphicsPath())
                    {
                        esgArc3pt.AddArcToAreaPath(path, arc3);
                        path.Flatten();
                        Assert.InRange(path.PathPoints.Max(p => p.Y), 69.5, 70.01);
                        Assert.InRange(path.PathPoints.Min(p => p.Y), 59.99, 60.01);
                    }
                    Assert.InRange(arc3.Lines().Max(l => l.End.Y), 69.99, 70.01);

                    surface.ExportDXF(file, layers, false, false);
                    string[] dxf = File.ReadAllLines(file);
                    Assert.Equal(new[] { "0", "SECTION", "2", "ENTITIES" }, dxf.Take(4));
                    Assert.Equal(3, dxf.Count(l => l == "LINE"));
                    Assert.Equal(2, dxf.Count(l => l == "ARC"));
                    Assert.Equal("22.5", dxf[Array.IndexOf(dxf, "40", Array.IndexOf(dxf, "ARC")) + 1]);
                    Assert.Equal("7.5", dxf[Array.IndexOf(dxf, "40", Array.IndexOf(dxf, "CIRCLE")) + 1]);
                    var back = new esgLayer("Back");
                    new MiraRa.Utilities.KXL().Import(back, file);
                    esgArc3pt read = back.OfType<esgArc3pt>().Last();
                    Assert.Equal(25, read.Radius, 6);
                    Assert.Equal(20, read.CenterArc.X, 6);
                    Assert.Equal(70, read.CenterArc.Y, 6);

                    surface.ExportDXF(file, layers, false, true);
                    dxf = File.ReadAllLines(file);
                    Assert.DoesNotContain("ARC", dxf);
                    Assert.True(dxf.Count(l => l == "LINE") > 4);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = saved;
                    DXF.SimpleExport = false;
                }
            }
        }
    }
}
