/*
 * Static helpers: converting between MathUtils geometry types and esg types, building XML strings,
 * creating objects by type name, and editing or scanning collections. Most converters map one
 * shape's points or bounds onto another type's constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using System.Xml;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;

namespace MiraRa.Utilities
{
    public static class Helpers
    {
        /// <summary>
        /// f must build its element from the passed document; the element becomes the root, and the
        /// whole document is returned as XML text.
        /// </summary>
        public static string GetXMLString(Func<XmlDocument, XmlElement> f)
        {
            var doc = new XmlDocument();
            var e = f(doc);
            doc.AppendChild(e);
            return doc.OuterXml;
        } 


        public static BoundingBox2D ToBoundingBox2D(this esgRegion region)
        {
            return new BoundingBox2D(region.Left,region.Bottom,region.Right,region.Top);
        }

        public static VPoint2D ToVPoint2D(this esgPoint p)
        {
            return new VPoint2D(p.X,p.Y);
        }

        public static esgRectangle ToEsgRectangleXZ(this BoundingBox3D box)
        {
            // Only the X and Y of each corner are used; Z is dropped.
            return new esgRectangle(box.MinCorner.X, box.MinCorner.Y, box.MaxCorner.X, box.MaxCorner.Y);
        }

        public static esgRectangle2 ToEsgRectangle2XZ(this BoundingBox2D box)
        {
            // Passes a segment from X1 to X2 at the box's vertical center, with LengthY as the
            // last argument.
            return  new esgRectangle2(box.X1, box.Center.Y, box.X2, box.Center.Y, box.LengthY);
        }
      

        /// <summary>
        /// Each element is replaced in place by func's result; a foreach loop could not assign back
        /// into the list.
        /// </summary>
        public static void ModifyValues_ForValueType<T>(this List<T> list,Func<T,T> func)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i] = func(list[i]);
            }
        }



        public static Matrix2 ToMatrix2(this Transformation2D xform)
        {
            return Matrix2.From6ColumnElements(xform.Elements.ToArray());
        }


        public static object CreateInstance(string fullTypeName)
        {
            // Scans every type in every loaded assembly for an exact FullName match; if none is
            // found, it returns null. Activator needs a public parameterless constructor,
            // otherwise it throws.
            var type = AppDomain.CurrentDomain.GetAssemblies()
               .SelectMany(a => a.GetTypes()).DefaultIfEmpty(null)
               .FirstOrDefault(t => t.FullName == fullTypeName);
            if (type == null)
            {
                return null;
            }
            return Activator.CreateInstance(type);
        }

        public static void GetMinMax(this IEnumerable<esgPoint> points,out double xMin, out double xMax, out double yMin, out double yMax)
        {
            // All four outputs stay 0 when points is null or empty.
            xMin = xMax = yMin = yMax = 0;
            if (points == null)
                return;
            var first = true;
            foreach (var point in points)
            {
                // The first point seeds all bounds, so they never start from 0. Example: (1,5)
                // then (3,2) gives xMin 1, xMax 3, yMin 2, yMax 5.
                if (first)
                {
                    first = false;
                    xMin = xMax = point.X;
                    yMin = yMax = point.Y;
                }
                else
                {
                    xMin = Math.Min(xMin, point.X);
                    xMax = Math.Max(xMax, point.X);
                    yMin = Math.Min(yMin, point.Y);
                    yMax = Math.Max(yMax, point.Y);
                }
            }
        }
        public static esgRectangle2 ToEsgRectangle2(this Rectangle2D rect)
        {
            // Builds the rectangle from the midpoints of its left and right edges plus its height.
            return new esgRectangle2(rect.CenterLeft.ToEsgPoint(), rect.CenterRight.ToEsgPoint(), rect.Height);
        }

        public static esgPolyline ToEsgPolyline(this MathUtils.Geometry.Primitives.Polyline2D pl)
        {
            return new esgPolyline(pl.Points.Select(x => x.ToEsgPoint()).ToArray());
        }

        public static esgCompositPolyline ToEsgCompositPolyline(this MathUtils.Geometry.Primitives.CompositePolyline2D pl)
        {
            return new esgCompositPolyline(pl.Points.Select(x => x.ToEsgPoint()).ToArray());
        }
        public static esgPolygon ToEsgPolygon(this Polygon2D pl)
        {
            return new esgPolygon(pl.Points.Select(x => x.ToEsgPoint()).ToArray());
        }

        public static esgCompositPolygon ToEsgCompositPolygon(this CompositePolygon2D pl)
        {
            // The cast makes the argument's static type IEnumerable<esgPoint>, so overload
            // resolution uses that type instead of the array type.
            return new esgCompositPolygon((IEnumerable<esgPoint>)pl.Points.Select(x => x.ToEsgPoint()).ToArray());
        }

        public static esgRay2D ToEsgRay2D( this VRay2D ray)
        {
            // The direction is passed as an angle in degrees.
            return new esgRay2D(ray.Point.ToEsgPoint(), ray.Direction.Angle.Degrees);
        }

    }
}
