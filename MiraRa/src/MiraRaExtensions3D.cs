/*
 * Supplies geometry helpers for Eyeshot entities: triangulating planar polygons into a Mesh, a
 * winding test, cloning and transforming points, lines and segments, merging meshes, and a sliding
 * window over sequences. FromPlanarPolygon handles triangles and quads directly and passes larger
 * polygons to the ear-clipping method. The ear-clipping method flattens the points to 2D, forces
 * clockwise order with IsClockWise, and uses PointInTriangle to reject candidate ears. Other
 * members convert between 3D points and the 2D esgPoint by choosing two axes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

using MathUtils;

using MiraRa._3D;


namespace MiraRa
{
    public static partial class MiraRaExtensions3D
    {
        /// <summary>
        /// Yields a fresh array of the last windowLength items after each item once the buffer is
        /// full. For 1,2,3,4 with length 3 it yields [1,2,3] and then [2,3,4]. A sequence shorter
        /// than windowLength yields nothing.
        /// </summary>
        public static IEnumerable<T[]> MovingWindow<T>(this IEnumerable<T> l, int windowLength)
        {
            List<T> curr = new List<T>();
            foreach(var o in l)
            {
                curr.Add(o);
                if (curr.Count > windowLength)
                {
                    curr.RemoveAt(0);

                }
                if (curr.Count == windowLength)
                {
                    yield return curr.ToArray();
                }

            }
        }

        public static esgLine ToEsgLine(this Segment2D seg)
        {
            return new esgLine(seg.P0.ToEsgPoint(), seg.P1.ToEsgPoint());
        }    

        /// <summary>
        /// Fewer than 3 points throws. A triangle or quad is meshed directly, and a quad is split
        /// along the 0–2 diagonal. Five or more points go to FromPlanarPolygonEarMethod, whose
        /// false result is returned unchanged.
        /// </summary>
        public static bool FromPlanarPolygon(this Mesh mesh, IEnumerable<Point3D> points, bool clonePoints = true)
        {        

            // r either clones the triangle point array or passes it through, so clonePoints
            // decides whether the mesh shares the caller's Point3D objects.
            Func<Point3D[], Point3D[]> r = clonePoints ? new Func<Point3D[], Point3D[]>((pts) => pts.ClonePointArray()) : new Func<Point3D[], Point3D[]>((pts) => pts);

            Point3D[] pts = points.ToArray();
            if (pts.Length < 3)
            {
                throw new ArgumentException("points.count=" + pts.Length);
            }
            else if (pts.Length == 3)
            { mesh.FromTriangles(r(new Point3D[] { pts[0], pts[1], pts[2] })); }
            else if (pts.Length == 4)
            { mesh.FromTriangles(r(new Point3D[] { pts[0], pts[1], pts[2], pts[0], pts[2], pts[3] })); }
            else
            { return mesh.FromPlanarPolygonEarMethod(points, clonePoints); }
            return true;
        }

        /// <summary>
        /// Unlike FromPlanarPolygon, fewer than 3 points returns false instead of throwing. It also
        /// returns false, leaving the mesh untouched, when no ear can be found.
        /// </summary>
        public static bool FromPlanarPolygonEarMethod(this Mesh mesh, IEnumerable<Point3D> points, bool clonePoints = true)
        {
            List<Point3D> cpy = points.ToList();
            


            if (cpy.Count() < 3)
            {
                return false;
            }

            //remove collinear points, then get a 2d equivalent of point positions
            for (int i = 0; i < cpy.Count; i++)
            {
                int ind1 = (i + 1) % cpy.Count;
                int ind2 = (i + 2) % cpy.Count;


                // An exact zero cross product also catches repeated consecutive points. The middle
                // point is removed, and i is stepped back so the new triple at the same start is
                // tested again.
                if (Vector3D.Cross(cpy[i] - cpy[ind1],cpy[i]-cpy[ind2]).LengthSquared == 0)
                {
                    cpy.RemoveAt(ind1);
                    i -= 1;
                }
            }

            // The plane is fitted through three points spread around the list; for 6 points these
            // are indices 0, 2 and 4. Aligning that plane to XY turns the points into 2D
            // esgPoints.
            Plane p = new Plane(cpy[0], cpy[cpy.Count / 3], cpy[2 * cpy.Count / 3]);
            Align3D al = new Align3D(p, Plane.XY);

            var l = cpy.Select(pt => pt.Transformed(al).ToEsgPointXY()).ToList();

            if (!l.IsClockWise()) //should be clockwise
            {
                // Both lists are reversed together so that index k still refers to the same vertex
                // in cpy and in l.
                cpy.Reverse();
                l.Reverse();
            }
            // A simple polygon with n vertices gives n-2 triangles of 3 points each.
            Point3D[] newPts = new Point3D[(cpy.Count - 2) * 3];
            int newptIndx = 0;
            var indexes = Enumerable.Range(0, l.Count).ToList();
            while (indexes.Count > 3) //find and remove ears
            {
                bool earFound = false;
                for (int i = 0; i < indexes.Count; i++)
                {
                    int indYesterday = indexes[(i + 0)];
                    int indToday = indexes[(i + 1) % indexes.Count];
                    int indTomm = indexes[(i + 2) % indexes.Count];
                    
                    // A vertex counts as an ear when it and its neighbours wind clockwise like the
                    // polygon and no other remaining vertex lies inside or on the triangle.
                    if(new esgPoint[] { l[indYesterday], l[indToday] ,l[indTomm] }.IsClockWise()
                        && !indexes.Any(k => k != indYesterday && k != indToday && k != indTomm
                            && PointInTriangle(l[k], l[indYesterday], l[indToday], l[indTomm])))
                    {
                        earFound = true;
                        newPts[newptIndx] = cpy[indYesterday]; //save the triangle to the newpoint array
                        newPts[newptIndx + 1] = cpy[indToday];
                        newPts[newptIndx + 2] = cpy[indTomm];
                        newptIndx += 3;
                        // Only the middle vertex is dropped. The break restarts the scan from
                        // index 0, so each pass of the while loop clips exactly one ear.
                        indexes.RemoveAt((i + 1) % indexes.Count); //remove the ear from consideration
                        break; //restart the loop to get the next ear

                    }
                    
                }

                if (!earFound) //we have failed
                {
                    return false;  //return without making a mesh
                }
            }
            //last triangle
            newPts[newptIndx] = cpy[indexes[0]]; //save the triangle to the newpoint array
            newPts[newptIndx + 1] = cpy[indexes[1]];
            newPts[newptIndx + 2] = cpy[indexes[2]];

            if (clonePoints)
            {
                newPts = newPts.ClonePointArray();
            }

            mesh.FromTriangles(newPts);
            return true;
        }
        
        /// <summary>
        /// Sums (x2−x1)(y2+y1) over every edge, including the closing edge, and reports clockwise
        /// when the sum is positive with Y pointing up. For (0,0),(0,1),(1,1),(1,0) the sum is 2,
        /// so the result is true. Zero-area input returns false, and an empty sequence throws at
        /// First.
        /// </summary>
        public static bool IsClockWise(this IEnumerable<esgPoint> points)
        {
            esgPoint first = points.First();
            esgPoint composite = first;
            double EdgeTest= 0;

            foreach(esgPoint p in points.Skip(1))
            {
                EdgeTest += (p.X - composite.X) * (p.Y + composite.Y);
                composite = p;
            }

            EdgeTest += (first.X - composite.X) * (first.Y + composite.Y);

            return EdgeTest > 0;

        }
        /// <summary>
        /// Lazy: each point is cloned only as the sequence is enumerated.
        /// </summary>
        public static IEnumerable<Point3D> ClonePoints(this IEnumerable<Point3D> points)
        {
            foreach (var pt in points)
            {
                yield return pt.Clone() as Point3D;
            }
        }

        /// <summary>
        /// The first mesh is cloned and the others are merged into that clone. An empty sequence
        /// throws at First.
        /// </summary>
        public static Mesh MergeMeshes(this IEnumerable<Mesh> meshes)
        {
            Mesh ret = meshes.First().Clone() as Mesh;
            foreach (Mesh m in meshes.Skip(1))
            {
                ret.MergeWith(m, true, true);
            }
            return ret;

        }

        public static esgPoint ToEsgPointXY(this Point3D point) {return new esgPoint(point.X, point.Y); }
        public static esgPoint ToEsgPointXZ(this Point3D point) { return new esgPoint(point.X, point.Z); }
        public static esgPoint ToEsgPointYZ(this Point3D point) { return new esgPoint(point.Y, point.Z); }
        /// <summary>
        /// Aligns the ray's plane to a default Plane and transforms both vectors with that
        /// alignment. It then takes the difference of the angles of their normalized XY components
        /// and passes it through MathUtils.Angles.Radians.
        /// </summary>
        public static double AngleTo(this Vector3D v1,Vector3D v2, MathUtils.ImmutableRay3D rotateAround)
        {
            Align3D al =new Align3D(rotateAround.ToPlane(),new Plane());
            Vector3D vRotate = v1.Transformed(al).Normalized();
            Vector3D vStationary = v2.Transformed(al).Normalized();

            rotateAround.Transformed(al);

            esgLine l = new esgLine(esgPoint.Origin00, vRotate.ToEsgPointXY());
            return MathUtils.Angles.Radians(new esgLine(esgPoint.Origin00, vStationary.ToEsgPointXY()).Angle - l.Angle);

        }

        /// <summary>
        /// Returns a new array and leaves the input array unchanged.
        /// </summary>
        public static Point3D[] Transformed(this Point3D[] points, Transformation t)
        {
            var ret = new Point3D[points.Length];

            for (int i = 0; i < points.Length; i++)
            {
                ret[i] = points[i].Transformed(t);
            }
            return ret;
        }

        public static Line Transformed(this Line line, Transformation t)
        {
            Line ret = line.Clone() as Line;
            ret.TransformBy(t);
            return ret;
        }
        /// <summary>
        /// The clone's endpoints are replaced by transformed copies taken from the original
        /// segment.
        /// </summary>
        public static Segment3D Transformed(this Segment3D line, Transformation t)
        {
            Segment3D ret = line.Clone() as Segment3D;
            ret.P0 = line.P0.Transformed(t);
            ret.P1 = line.P1.Transformed(t);
            return ret;
        }

        /// <summary>
        /// Inverse of ToEsgPointXZ: 2D Y becomes 3D Z, and the y argument fills the 3D Y.
        /// </summary>
        public static Point3D ToPoint3DXZ(this esgPoint p,double y = 0)
        {
            return new Point3D(p.X, y, p.Y);
        }
        public static Point3D ToPoint3DXY(this esgPoint p, double z = 0)
        {
            return new Point3D(p.X, p.Y, z);
        }

        /// <summary>
        /// Converts the point to the plane's own coordinates and maps those back onto the plane.
        /// </summary>
        public static Point3D ClosestPointOnPlane(this Plane plane, Point3D p)
        {
            double x, y;
            plane.Project(p, out x, out y);
            return plane.PointAt(x, y);  

        }

        /// <summary>
        /// The text is built on a default Plane and then moved into the frame with the frame's
        /// AlignFromOrigin transformation.
        /// </summary>
        public static Text CreateText_cfXY(this CoordinateFrame cf, string text, double height, Text.alignmentType alignment = Text.alignmentType.MiddleCenter)
        {
            Text ret = new Text(new Plane(), text, height, alignment);
            Transformation align = cf.AlignFromOrigin();
            ret.TransformBy(align);
            return ret;

        }


        public static double DEFAULT_TOLERANCE= 0.0001;

        /// <summary>
        /// Computes the edge cross product for each of the three edges. The point counts as inside
        /// whenever the signs do not mix, so the triangle may wind either way. A zero, meaning a
        /// point on an edge or vertex, also counts as inside.
        /// </summary>
        private static bool PointInTriangle(esgPoint p, esgPoint a, esgPoint b, esgPoint c)
        {
            double d1 = (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X);
            double d2 = (c.X - b.X) * (p.Y - b.Y) - (c.Y - b.Y) * (p.X - b.X);
            double d3 = (a.X - c.X) * (p.Y - c.Y) - (a.Y - c.Y) * (p.X - c.X);
            bool hasNeg = d1 < 0 || d2 < 0 || d3 < 0;
            bool hasPos = d1 > 0 || d2 > 0 || d3 > 0;
            return !(hasNeg && hasPos);
        }


    }
}
