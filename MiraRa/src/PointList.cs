/*
 * Holds an ordered list of esgPoint vertices that form a polyline, with every IList member
 * forwarding to one private List. Geometry properties are worked out from that list on each read:
 * closure compares the first and last points, the segment count is Count minus one, and the length
 * sums the planar distances between neighbouring points. Segment builds an esgLine from two
 * consecutive points on demand, and Segments yields those lines lazily. The string properties
 * write out each point with the point's own formatter, and the semicolon form can be parsed back
 * into points, replacing the current contents.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using devDept.Eyeshot.Entities;
using System.Linq;
using devDept.Geometry;

namespace MiraRa
{              
    public class PointList : IList<esgPoint>
    {
        private List<esgPoint> _points = new List<esgPoint>();

        #region Properties

        [Category("Geometry")]
        public virtual esgPoint FirstPoint
        {
            get
            {
                // There is no empty check here, so reading FirstPoint on an empty list throws.
                return this[0];
            }
            set
            {
                this[0] = value;
            }
        }

        [Category("Geometry")]
        public esgPoint LastPoint
        {
            get
            {
                // Unlike FirstPoint, an empty list gives EmptyPoint instead of throwing; the
                // setter below still throws on an empty list because it writes to index -1.
                if (Count == 0)
                    return esgPoint.EmptyPoint;
                return this[Count - 1];
            }
            set
            {
                this[Count - 1] = value;
            }
        }

        [Category("Geometry")]
        public bool Closed
        {
            get
            {
                // A single-point list compares its only point with itself.
                return this.FirstPoint == this.LastPoint;
            }
        }

        [Category("Geometry")]
        public int NumSegments
        {
            get
            {
                // An empty list gives -1 and a single point gives 0.
                return this.Count - 1;
            }
        }

        [Category("Geometry")]
        public double Length
        {
            get
            {
                double dist = 0;
                // Only X and Y are used; for (0,0), (3,4), (3,0) the sum is 5 + 4 = 9. Fewer than
                // two points give 0.
                for (int i = 1; i < this.Count; i++)
                {
                    dist += Math.Sqrt(Math.Pow(this[i].X - this[i - 1].X, 2) + Math.Pow(this[i].Y - this[i - 1].Y, 2));
                }

                return dist;
            }
        }

        public string PointsString
        {
            get
            {
                var s = new System.Text.StringBuilder();
                for (var i = 0; i < Count; i++)
                {
                    // The separator goes before every point after the first, so there is no
                    // trailing semicolon.
                    if (i > 0)
                        s.Append(';');
                    s.Append(this[i].XMLString);
                }
                return s.ToString();
            }

            set
            {
                var arr = value.Split(';');

                // Clearing first makes the setter replace the points instead of appending to them;
                // each piece between semicolons becomes one new point through its XMLString
                // setter.
                Clear();
                foreach (var s in arr)
                {
                    esgPoint p = new esgPoint();
                    p.XMLString = s;
                    Add(p);
                }
            }
        }

        public string PointsStringSVG
        {
            get
            {
                var s = new System.Text.StringBuilder();
                for (var i = 0; i < Count; i++)
                {
                    if (i > 0)
                        s.Append(' ');
                    // Points are separated by spaces, matching the SVG point-list format.
                    s.Append(this[i].SVGString);
                }
                return s.ToString();
            }
        }

        public string PointsStringSimple
        {
            get
            {
                var s = new System.Text.StringBuilder();
                for (var i = 0; i < Count; i++)
                {
                    if (i > 0)
                        s.Append(';');
                    // This is the same SVGString text per point as above, but joined with
                    // semicolons.
                    s.Append(this[i].SVGString);
                }
                return s.ToString();
            }
        }

       #endregion

        #region Return Segments

        public esgLine FirstSegment()
        {
            return Segment(0);
        }

        public esgLine LastSegment()
        {
            // With fewer than two points the index here is negative, but Segment returns null
            // before it uses the index.
            return Segment(this.NumSegments - 1);
        }

        public esgLine Segment(int Index)
        {
            // With fewer than two points there is no segment, so the caller gets null.
            if (Count < 2)
                return null;
            // Indexes past the end are clamped: with 4 points, Segment(7) becomes Segment(2), the
            // line from point 2 to point 3. Negative indexes are not clamped and throw when the
            // list is read.
            if (Index >= Count - 1)
                return LastSegment();
            
            return new esgLine(this[Index], this[Index + 1], GeometryCategories.None);
        }

        public IEnumerable<esgGraphic> Segments
        {
            get
            {
                // Yields nothing when the list has fewer than two points, because NumSegments is
                // then 0 or less.
                for (int i = 0; i < this.NumSegments; i++)
                {
                    yield return this.Segment(i);
                }
            }
        }

        #endregion

        #region IList implementations

        public int Count => _points.Count;

        public bool IsReadOnly => false;

        public esgPoint this[int index] { get => _points[index]; set => _points[index] = value; }

        public void AddRange(IEnumerable<esgPoint> points)
        {
            _points.AddRange(points);
        }

        public int FindIndex(Predicate<esgPoint> point)
        {
            return _points.FindIndex(point);
        }

        public List<double> UniqueXList()
        {
            List<double> ret = new List<double>();
            foreach (var p in this)
            {
                // Keeps first-seen order and uses exact double equality; each Contains call scans
                // the list, so the cost grows with the square of the point count.
                if (!ret.Contains(p.X))
                    ret.Add(p.X);
            }
            return ret;
        }

        public List<double> UniqueYList()
        {
            List<double> ret = new List<double>();
            foreach (var p in this)
            {
                if (!ret.Contains(p.Y))
                    ret.Add(p.Y);
            }
            return ret;
        }

        public int IndexOf(esgPoint item)
        {
            return _points.IndexOf(item);
        }

        public void Insert(int index, esgPoint item)
        {
            _points.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _points.RemoveAt(index);
        }

        public void Add(esgPoint item)
        {
            _points.Add(item);
        }

        public void Clear()
        {
            _points.Clear();
        }

        public bool Contains(esgPoint item)
        {
            return _points.Contains(item);
        }

        public void CopyTo(esgPoint[] array, int arrayIndex)
        {
            _points.CopyTo(array, arrayIndex);
        }

        public bool Remove(esgPoint item)
        {
            return _points.Remove(item);
        }

        public IEnumerator<esgPoint> GetEnumerator()
        {
            return _points.GetEnumerator();
        }

      
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

}
