/*
 * Turns a phased-array probe's wedge into 3D geometry for ray tracing and drawing. Shapes are
 * built in the probe's local frame: the wedge outline is mapped through the inverse front-bottom
 * matrix, its 2D Y becomes 3D Z, and the wedge width spans Y symmetrically about zero. The results
 * are then moved to world space with Probe3D.WorldTransform. The damper becomes an absorbing mesh
 * face, the outline yields edge segments and a solid (cut by the bottom-face chop geometry when
 * one exists), and the bottom-face test returns a closure over faces computed once.
 */
#nullable enable 

using System;
using System.Collections.Generic;
using System.Linq;

using devDept.Eyeshot.Entities;
using devDept.Geometry;

using ZennoRia.PA;
using ZennoRia.UTObjects.Base3D;

using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;

using MathUtils;

using Point2D = devDept.Geometry.Point2D;

namespace ZennoRia.UTObjects.PhasedArray3D
{
  /// <summary>
  /// Wedge adapter with no state of its own beyond the probe; every member reads the probe's
  /// current wedge when it is called.
  /// </summary>
  public class SimplePAWedge3D :  IWedge3D
  {
    private readonly PAProbe _probe;

    public SimplePAWedge3D(PAProbe probe)
    {
      _probe = probe;
    }

    #region Implementation of ITransducer3D

    public Transformation TransducerTransformation {
      get {
        var wedge = this.PAWedge;
        // Combines a rotation by the negated wedge angle about the Y axis with a translation by
        // (-X, 0, Z) taken from the wedge.
        return new Translation(-wedge.X, 0, wedge.Z) * new Rotation(-Angles.Radians(PAWedge.Angle), Vector3D.AxisY);
      }
    }

    public Transformation ProbeToWedgeTransform => new Identity();

    /// <summary>
    /// Recomputed on every access; BottomFaceFlat passes true to the same helper to get the flat
    /// variant.
    /// </summary>
    public IRayTraceableFace BottomFace => Probe3DHelpers.CalcBottomFace(this.PAWedge);

    public IRayTraceableFace BottomFaceFlat => Probe3DHelpers.CalcBottomFace(this.PAWedge, true);

    public PAWedge PAWedge => _probe.Wedge;
    public WedgeBase Wedge => _probe.Wedge;


    public IProbe3D Probe3D => _probe.Probe3D;

    #endregion

    public IRayTraceable GetDamper()
    {
      var wedge = PAWedge;      
      // The two side planes sit at ±Width/2, so a width of 10 puts them at y = -5 and y = 5.
      float back_width = -wedge.Width / 2, forw_width = wedge.Width / 2;
      
      var poly = wedge.ConstructDamper();
      var mat = wedge.Probe.GetFrontBottomTransformMatrixInverse();
      var poly2 = poly.CloneAndTransform(mat) as esgPolygon;
      poly2.ClosePolygon();

      Mesh? m;
      // A polygon with area is extruded from y = -Width/2 by the full width. A degenerate one,
      // such as a line, instead gets one width-spanning quad per consecutive point pair.
      if (poly2.HasArea())
      {
        var lp = new LinearPath(poly2.Points.Select(p => p.ToPoint3DXZ(y: back_width)).ToArray());
        m = lp.ExtrudeAsMesh(0, wedge.Width, 0, 0.01, Mesh.natureType.ColorSmooth);
      }
      else
      {
        m = new Mesh();
        for (int i = 0; i < poly2.Points.Count-1; i++)
        {
          var p1 = poly2.Points[i];
          var p2 = poly2.Points[i + 1];
          var q = new Quad(p1.ToPoint3DXZ(back_width), 
            p1.ToPoint3DXZ(forw_width), 
            p2.ToPoint3DXZ(forw_width), 
            p2.ToPoint3DXZ(back_width));
          m.MergeWith(q, true);
        }
      }

      // The mesh is built locally, so it must be moved to world space before it is wrapped.
      m.TransformBy(Probe3D.WorldTransform);

      // The flag is set on the untransformed damper polygon, which is what the wrapper face
      // carries alongside the world mesh.
      poly.AbsorbRay = true;
      var faceYZ = new MeshWrapperFace(m, poly);
      return faceYZ;
    }


    /// <summary>
    /// returns the outline segments in 3D, transformed into world coordinates
    /// </summary>
    public IEnumerable<Segment3D> SegmentOutline
    {
      get
      {
        // Each side loop is closed with the modulo, so 4 points give edges 0-1, 1-2, 2-3 and 3-0.
        // Zip then links matching points across the width, giving 3n segments for n points.
        var (side1,side2) = GetSidePolygonPointsLocal();
        var t = Probe3D.WorldTransform;
        foreach (var side in new[] { side1, side2 })
        {
          var pts = side.ToList();
          for (int i = 0; i < pts.Count; i++)
            yield return new Segment3D(pts[i], pts[(i + 1) % pts.Count]).Transformed(t);
        }

        foreach (var s in side1.Zip(side2, (a, b) => new Segment3D(a, b).Transformed(t)))
          yield return s;
      }
    }

    private (List<Point3D>, List<Point3D>) GetSidePolygonPointsLocal()
    {
      // Both side lists keep the outline's point order, so index i on one side faces index i on
      // the other, which the face and segment builders rely on.
      var outline = PAWedge.RawWedgeOutlineInPlace(true);
      outline.Transform(PAWedge.Probe.GetFrontBottomTransformMatrixInverse());

      var wy1 = PAWedge.Width / 2f;
      var wy2 = -wy1;
      var s1 = outline.Points.Select(p => new Point3D(p.X, wy1, p.Y));
      var s2 = outline.Points.Select(p => new Point3D(p.X, wy2, p.Y));
      return (s1.ToList(), s2.ToList());
    }

    public IDictionary<Entity, esgGraphic?> GetDrawEntities(SceneBuilder3D builder)
    {          
      var dict = new Dictionary<Entity, esgGraphic?>();
      var t = Probe3D.WorldTransform;
      foreach (var e in GetDrawEntitiesLocal())
      {
        // Every returned entity is colored here, including the solids from GetDrawEntitiesLocal,
        // before it is moved to world space.
        PAWedge.ApplyColor(e);
        e.TransformBy(t);        
        dict[e] = null; // the color is applied already
      }
      return dict;
    }


    /// <summary>
    /// Returns a box lying along the edge p1-p2 on the side of outsidePoint, for subtracting from
    /// the wedge. It is 100 times the wedge width deep and 100 times its height tall. When extend
    /// is set, it overhangs each end of the edge by 100, so d = 20 spans -100 to 120 along the
    /// edge.
    /// </summary>
    private Solid makeChopBox(PAWedge wedge, Point3D p1, Point3D p2, Point3D outsidePoint, bool extend)
    {
      var d = p1.DistanceTo(p2);
      Solid b;
      if (extend)
      {
        var ext = 100;
        b = Solid.CreateBox(d + ext * 2, wedge.Width * 100, wedge.Height * 100);
        b.Translate(-ext,0,0);
      }
      else
      {
        b = Solid.CreateBox(d, wedge.Width * 100, wedge.Height * 100);
      }
      // The probe ray starts mid-edge and points along -Z, away from the box body, which fills z ≥
      // 0 before alignment.
      var ray = new ImmutableRay3D(new Point3D(d / 2, 0, 0), MathUtils.DevDeptStuff.Reversed(Vector3D.AxisZ));
      var vec = new Vector3D(p1, p2);
      vec.Normalize();
      var frame = new CoordinateFrame(p1, vec, Vector3D.AxisY);
      var t = frame.AlignFromOrigin() * new Translation(0, -wedge.Width * 50, 0);
      b.TransformBy(t);
      ray = ray.Transformed(t);

      var v = new Vector3D(ray.Point, outsidePoint);
      var dot = Vector3D.Dot(v, ray.Direction);
      // A positive dot means outsidePoint lies opposite the box, so the box is turned 180° about
      // the edge to cover the outside.
      if (dot > 0)
      {
        var rot = new Rotation(Math.PI, p1, p2);
        b.TransformBy(rot);
      }
      return b;
    }


    /// <summary>
    /// Carves an oversized box down to the wedge. It first removes the chop geometry, then each
    /// outline edge from index 1 to Count-2 is cut away with an outside chop box. The chop solid is
    /// appended to the result.
    /// </summary>
    private Solid[] GetWedgeSolidCreatedByBoxes()
    {
      var wedge = this.PAWedge;
      var rawWedge = Solid.CreateBox(wedge.Length*3, wedge.Width, wedge.Height*3);      
      rawWedge.Translate(-wedge.Length*2, -wedge.Width / 2, -1);
      var keeper = new[] { rawWedge };
      
      var wp = new Probe3DHelpers.WedgePoints(wedge);
      var chop = Probe3DHelpers.GetBottomFaceChopGeometry(wedge, wp);
      if (chop != null)
        keeper = Solid.Difference(rawWedge, chop) ?? Array.Empty<Solid>();

      
      var outline = wedge.RawWedgeOutlineInPlace(false);
      outline.Transform(wedge.Probe.GetFrontBottomTransformMatrixInverse());

      var clockwise = outline.Points.IsClockWise();

      for (var i = 1; i < outline.Points.Count - 1; i++)
      {
        var p1 = new Point3D(outline.Points[i].X, 0, outline.Points[i].Y);
        var p2 = new Point3D(outline.Points[i + 1].X, 0, outline.Points[i + 1].Y);
        // Crossing the edge with the Y axis gives its in-plane normal. The winding decides whether
        // adding or subtracting it points outward.
        var v_dir = Vector3D.Cross(p2 - p1, Vector3D.AxisY);
        var p_mid = new Point3D(p1.X + p2.X, p1.Y + p2.Y, p1.Z + p2.Z) / 2;
        var outside = clockwise ? p_mid + v_dir : p_mid - v_dir;

        var chopbox3 = makeChopBox(wedge, p1, p2, outside, true);

        var list = new List<Solid>();
        foreach (var b in keeper)
        {          
          var foo = Solid.Difference(b, chopbox3)??Array.Empty<Solid>();
          foreach (var f in foo)
            list.Add(f);
        }
        keeper = list.ToArray();
      }

      if (chop == null) return keeper;
      var ret = new List<Solid>(keeper);
      ret.Add(chop);
      return ret.ToArray();
    }

    public IEnumerable<Entity> GetDrawEntitiesLocal()
    {
      var wedge = this.PAWedge;

      var (side1, side2) = this.GetSidePolygonPointsLocal();
      var faces = new List<Mesh>();

      // Each pair of consecutive outline points forms one side quad spanning the width, including
      // the closing quad back to index 0.
      for(int i = 0; i < side1.Count; i++)
      {

        var i1 = i;
        var i2 = (i + 1) % side1.Count;

        var m = new Mesh();
        m.FromPlanarPolygon(new List<Point3D>() { side1[i1], side2[i1], side2[i2], side1[i2] }, false);
        faces.Add(m);
      }

      foreach(var side in new[] { side1, side2 })
      {        
        var m = new Mesh();
        m.FromPlanarPolygon(side, false);
        // Only the two end caps are colored here; the merged result is colored again in
        // GetDrawEntities.
        wedge.ApplyColor(m);
        faces.Add(m);
      }

      var mesh = faces.MergeMeshes();

      Solid[] wedgeSolids =  { mesh.ConvertToSolid() };
                      
      var wp = new Probe3DHelpers.WedgePoints(wedge);
      var chop = Probe3DHelpers.GetBottomFaceChopGeometry(wedge, wp);
      if (chop != null)
      {
        var finalResult = wedgeSolids.SelectMany(solid =>
        {
          var r = Solid.Difference(solid, chop);
          return r ?? Enumerable.Empty<Entity>();
        }).ToArray();

        // An empty difference result falls back to the uncut solid below, so some geometry is
        // always returned.
        if (finalResult.Any())
        {
          foreach (var res in finalResult)
            yield return res;
          yield break;
        }
      }


      foreach(var s in wedgeSolids)
        yield return s;     
    }

    public Func<ITravelPath, bool> GetIntersectsBottomFace(ITransducerFace3D face)
    {
      // The faces are computed once, and the returned closure reuses them for every path.
      var bottomFace = Probe3DHelpers.CalcBottomFace(this.PAWedge);
      var bottomFaceFlat = Probe3DHelpers.CalcBottomFace(this.PAWedge, true);
      var ut = CoordinateFrame.Global();
      var wp = new Probe3DHelpers.WedgePoints(this.PAWedge);
      var t = this.Probe3D.WorldTransform;

      bool IntersectsBottomFace(ITravelPath path)
      {            
        switch (path.PathCurve)
        {
          case Line line:
            var ray = MathUtils.DevDeptStuff.ToRay(line);
            // The ray is backed off by 50 so hits near the line's start are not missed. A hit then
            // counts up to Length + 50, so a 30-long line accepts distances up to 80.
            var ray2 = ray.AddedDistance(-50);


            {
              var resultsFlat = bottomFaceFlat.RayIntersect_NormalRays(ray2);
              var hits_flat = resultsFlat.Any(res =>
              {
                if (res.Distance > line.Length() + 50) return false;
                return true;
              });
              if (hits_flat) return true;
            }

            {
              // For these two shape names, the curved bottom face is also tested, but a hit counts
              // only if its point lies within the flat face.
              if (this.PAWedge.BottomFaceShape == "AOD" || this.PAWedge.BottomFaceShape == "COD")
              {
                var results = bottomFace.RayIntersect_NormalRays(ray2);
                var hits = results.Any(res =>
                {
                  // Distances are measured from the shifted origin, so the margin matches the
                  // 50-unit backoff.
                  if (res.Distance > line.Length() + 50) return false;
                  if (bottomFaceFlat.ContainsPoint(res.NormalRay.Point))
                    return true;
                  return false;
                });
                if (hits) return true;
              }
            }
            return false;

          default:
            // Only straight-line paths are handled; any other curve type throws.
            throw new NotImplementedException();
        }



      }
      return IntersectsBottomFace;
    }
  }

}
