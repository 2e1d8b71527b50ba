using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Threading;
using MiraRa;
using Xunit;

namespace ZennoRia.Tests
{
    public class MiraRaDrawingTests
    {
        // The command prompt takes points as "x,y" expressions, optionally with "!type"
        // (esgTool.CLIProcessPointComand reads them through esgPoint.Evaluate and the
        // CalculatorService); text that is not a point throws, which the prompt turns into no point.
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
        // step act first, the inverse undoes the whole chain, the System.Drawing copy used to
        // paint maps points where the geometry itself goes, and graphics keep their shape.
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

            // A graphic carried by a matrix keeps its shape: an arc's midpoint goes where the
            // matrix takes it, whether the matrix mirrors or not.
            var mirror = new Matrix2();
            mirror.Scale(-1, 1);
            foreach (Matrix2 t in new[] { a, mirror })
            {
                var arc = new esgArc3pt(new esgPoint(100, 0), new esgPoint(100, 45), new esgPoint(122.5, 22.5));
                esgPoint mid = arc.CenterArc.CloneAndTransform(t);
                arc.Transform(t);
                Assert.Equal(mid.X, arc.CenterArc.X, 9);
                Assert.Equal(mid.Y, arc.CenterArc.Y, 9);
                Assert.Equal(22.5, arc.Radius, 9);
            }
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

        private static void SameLine(esgLine expected, esgLine actual)
        {
            Assert.Equal(expected.Start.X, actual.Start.X, 9);
            Assert.Equal(expected.Start.Y, actual.Start.Y, 9);
            Assert.Equal(expected.End.X, actual.End.X, 9);
            Assert.Equal(expected.End.Y, actual.End.Y, 9);
        }

        // Job "Export/import layers (.btrl)": the layers written by Export and read by Import
        // give back every layer with its flags and every graphic with its type and geometry
        // (composite polylines keep their arc points), whatever the decimal separator of the
        // writer; Import adds to the layers already there, and a file that cannot be read is refused.
        [Fact]
        public void LayersExportedToBtrlImportBackWithTheSameGeometry()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".btrl");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Written on a machine with ',' decimals, read on one with '.' decimals.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                esgLayers saved = Drawing();
                saved.Export(file);
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

                var read = new esgLayers(new esgLayer("Existing"));
                Assert.True(read.Import(file, true));

                Assert.Equal(new[] { "Existing", "Piece", "Notes" }, read.Select(l => l.Name).ToArray());
                esgLayer piece = read[1], notes = read[2];
                Assert.True(piece.Visible);
                Assert.False(notes.Visible);
                Assert.True(notes.Locked);
                Assert.Equal(new[] { typeof(esgLine), typeof(esgArc3pt), typeof(esgPolyline) }, piece.Select(g => g.GetType()).ToArray());

                var line = (esgLine)piece[0];
                SameLine((esgLine)saved[0][0], line);
                Assert.True(line.Reflective);

                var arc = (esgArc3pt)piece[1];
                var arcSaved = (esgArc3pt)saved[0][1];
                SameLine(arcSaved, arc);
                Assert.Equal(arcSaved.ArcDirection, arc.ArcDirection);
                Assert.Equal(22.5, arc.Radius, 9);
                Assert.Equal(100, arc.CenterCircle.X, 9);
                Assert.Equal(22.5, arc.CenterCircle.Y, 9);

                var poly = (esgPolyline)piece[2];
                Assert.Equal(((esgPolyline)saved[0][2]).Points.ToArray(), poly.Points.ToArray());

                Assert.Equal(2, notes.Count);
                var dim = Assert.IsType<esgDimension>(notes[0]);
                SameLine((esgLine)saved[1][0], dim);
                Assert.Equal(-12.5, dim.BarHeight, 9);
                Assert.Equal("L", dim.Text);
                var composite = Assert.IsType<esgCompositPolyline>(notes[1]);
                Assert.Equal(new[] { PointTypes.Vertex, PointTypes.Arc, PointTypes.Vertex }, composite.Points.Select(q => q.PointType).ToArray());
                Assert.Equal(((esgPolyline)saved[1][1]).Points.ToArray(), composite.Points.ToArray());

                Assert.False(read.Import(file + ".missing", true));
                Assert.Equal(3, read.Count);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(file);
            }
        }

        // Job "Export SVG": the surface's layers become one SVG group per layer holding an element
        // per graphic at its world coordinates (arcs and dimensions as their chord line), and the
        // document saves to a file an SVG reader can load.
        [Fact]
        public void SvgDocumentOfTheSurfaceHoldsAnElementPerGraphic()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".svg");
            using (var surface = new RenderSurface())
            {
                try
                {
                    surface.Layers.Add(Drawing());
                    XmlDocument doc = surface.Layers.SVGDocument();
                    doc.Save(file);

                    var svg = new XmlDocument();
                    svg.Load(file);
                    var ns = new XmlNamespaceManager(svg.NameTable);
                    ns.AddNamespace("s", "http://www.w3.org/2000/svg");
                    Assert.Equal("svg", svg.DocumentElement.LocalName);
                    Assert.Equal("http://www.w3.org/2000/svg", svg.DocumentElement.NamespaceURI);
                    var groups = svg.SelectNodes("/s:svg/s:g", ns).Cast<XmlElement>().ToArray();
                    Assert.Equal(new[] { "Piece", "Notes" }, groups.Select(g => g.GetAttribute("id")).ToArray());
                    Assert.Equal(new[] { 3, 2 }, groups.Select(g => g.ChildNodes.Count).ToArray());

                    var line = (XmlElement)groups[0].SelectSingleNode("s:line", ns);
                    Assert.Equal("100", line.GetAttribute("x2"));
                    Assert.Equal("0", line.GetAttribute("y2"));
                    var poly = (XmlElement)groups[0].SelectSingleNode("s:polyline", ns);
                    Assert.Equal("0,0 0,40 100.25,40", poly.GetAttribute("points"));
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        // Job "Export simplified DXF": the surface writes each graphic of the chosen layers as DXF
        // entities (lines, arcs, circles) with '.' decimals whatever the user's culture; a 3-point
        // arc sweeps, reads back (KXL import) and is simplified through its middle point, not
        // round the rest of its circle; simplified, everything becomes straight LINEs; SwapXY
        // exchanges the axes.
        [Fact]
        public void DxfExportWritesEntitiesOfTheChosenLayers()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dxf");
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
                    Assert.Equal(new[] { "0", "SECTION", "2", "ENTITIES" }, dxf.Take(4).ToArray());
                    Assert.Equal(new[] { "0", "ENDSEC", "0", "EOF" }, dxf.Skip(dxf.Length - 4).ToArray());
                    Assert.Equal(3, dxf.Count(l => l == "LINE"));
                    Assert.Equal(2, dxf.Count(l => l == "ARC"));
                    int arc = Array.IndexOf(dxf, "ARC");
                    int radius = Array.IndexOf(dxf, "40", arc);
                    Assert.Equal(22.5, double.Parse(dxf[radius + 1], CultureInfo.InvariantCulture), 9);
                    int circle = Array.IndexOf(dxf, "CIRCLE");
                    Assert.Equal(7.5, double.Parse(dxf[Array.IndexOf(dxf, "40", circle) + 1], CultureInfo.InvariantCulture), 9);
                    int firstLine = Array.IndexOf(dxf, "LINE");
                    int x2 = Array.IndexOf(dxf, "11", firstLine);
                    Assert.Equal("100", dxf[x2 + 1]);
                    var back = new esgLayer("Back");
                    new MiraRa.Utilities.KXL().Import(back, file);
                    esgArc3pt read = back.OfType<esgArc3pt>().Last();
                    Assert.Equal(25, read.Radius, 6);
                    Assert.Equal(20, read.CenterArc.X, 6);
                    Assert.Equal(70, read.CenterArc.Y, 6);

                    surface.ExportDXF(file, layers, true, true);
                    dxf = File.ReadAllLines(file);
                    Assert.DoesNotContain("ARC", dxf);
                    Assert.True(dxf.Count(l => l == "LINE") > 4);
                    firstLine = Array.IndexOf(dxf, "LINE");
                    x2 = Array.IndexOf(dxf, "11", firstLine);
                    Assert.Equal("0", dxf[x2 + 1]);
                    int y2 = Array.IndexOf(dxf, "21", firstLine);
                    Assert.Equal("100", dxf[y2 + 1]);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = saved;
                    DXF.SwapXY = false;
                    DXF.SimpleExport = false;
                    File.Delete(file);
                }
            }
        }

        // Tools > Simplify Poly-Geometry: on the selected polylines a vertex lying on the chord of
        // its neighbours goes, corners and arc points stay, and unselected polylines are untouched.
        [Fact]
        public void SimplifyDropsStraightVerticesOfSelectedPolylinesOnly()
        {
            using (var surface = new RenderSurface())
            {
                var selected = new esgPolyline(new esgPoint(0, 0), new esgPoint(50, 0.2), new esgPoint(100, 0),
                    new esgPoint(100, 50), new esgPoint(110, 60, PointTypes.Arc), new esgPoint(120, 50));
                var other = new esgPolyline(new esgPoint(0, 0), new esgPoint(50, 0), new esgPoint(100, 0));
                selected.Selected = true;
                surface.Layers.Add(new esgLayer(selected, other));

                surface.SimplifySelectedPolylines();

                Assert.Equal(new[] { new esgPoint(0, 0), new esgPoint(100, 0), new esgPoint(100, 50), new esgPoint(110, 60), new esgPoint(120, 50) },
                    selected.Points.ToArray());
                Assert.Equal(3, other.Points.Count);
            }
        }

        // Flip and rotate tools of the CAD surface: the selection is mirrored about the centre of
        // its own extents (arcs keep their bulge on the mirrored side, flipping twice restores
        // the drawing, unselected graphics stay), and each graphic turns clockwise about the
        // rotation centre.
        [Fact]
        public void FlipAndRotateMoveSelectedGraphicsTogether()
        {
            esgLayers layers = Drawing();
            var line = (esgLine)layers[0][0];
            var arc = (esgArc3pt)layers[0][1];
            var poly = (esgPolyline)layers[0][2];
            line.Selected = arc.Selected = true;

            layers.FlipSelectedH();
            double c = line.Start.X / 2;                 // the line started at x 0
            Assert.Equal(2 * c - 100, line.End.X, 9);
            Assert.Equal(2 * c - 122.5, arc.CenterArc.X, 9);
            Assert.Equal(22.5, arc.CenterArc.Y, 9);
            Assert.Equal(22.5, arc.Radius, 9);
            Assert.Equal(new esgPoint(0, 40), poly.Points[1]);

            layers.FlipSelectedV();
            double cy = line.Start.Y / 2;                // the line lay on y 0
            Assert.Equal(2 * c - 122.5, arc.CenterArc.X, 9);
            Assert.Equal(2 * cy - 22.5, arc.CenterArc.Y, 9);

            layers.FlipSelectedV();
            layers.FlipSelectedH();
            Assert.Equal(0, line.Start.X, 9);
            Assert.Equal(100, line.End.X, 9);
            Assert.Equal(122.5, arc.CenterArc.X, 9);
            Assert.Equal(22.5, arc.CenterArc.Y, 9);

            var pivot = new esgPoint(100, 0);
            foreach (esgGraphic g in layers[0])
                g.Rotate(pivot, 90, MathUtils.ArcDirections.Clockwise);
            Assert.Equal(100, line.Start.X, 9);
            Assert.Equal(100, line.Start.Y, 9);
            Assert.Equal(122.5, arc.CenterArc.X, 9);
            Assert.Equal(-22.5, arc.CenterArc.Y, 9);
            Assert.Equal(140, poly.Points[1].X, 9);
            Assert.Equal(100, poly.Points[1].Y, 9);
        }
    }
}
