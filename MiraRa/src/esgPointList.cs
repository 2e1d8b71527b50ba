/*
 * Wraps a List of esgPoint as an IList and adds polyline helpers on top of it. Segments, total
 * length and the closed test are derived from consecutive points. The string properties turn the
 * points into semicolon-separated XML text, space-separated SVG text or semicolon-separated SVG
 * text, and PointsString also rebuilds the list from that XML text. Every IList member forwards
 * directly to the private list, so this class keeps no state beyond the point order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MiraRa
{
    public class esgPointList : IList<esgPoint>
    {
        public void Reverse()
        {
            _points.Reverse();
        }
        List<esgPoint> _points = new List<esgPoint>();

        #region List Interface
        public esgPointList(Action onAfterChanged)
        {
            
        }

        [Category("Geometry")]
        public virtual esgPoint FirstPoint
        {
          // The list must have at least one point: on an empty list the List indexer throws,
          // unlike LastPoint's getter.
          get { return this[0]; }
          set { this[0] = value; }
        }

        [Category("Geometry")]
        public esgPoint LastPoint
        {
            // Returns EmptyPoint when the list is empty. The setter has no such check and writes
            // at Count - 1.
            get { return Count == 0 ? esgPoint.EmptyPoint : this[Count - 1]; }
            set { this[Count - 1] = value; }
        }

        [Category("Geometry")]
        public bool Closed
        {
          // Uses esgPoint's own equality on the first and last points. Because it goes through
          // FirstPoint, it throws on an empty list.
          get { return FirstPoint == LastPoint; }
        }

        [Category("Geometry")]
        public int NumSegments
        {
          // This is one less than the point count, so it is 0 for a single point and -1 for an
          // empty list.
          get { return Count - 1; }
        }
        [Category("Geometry")]
        public double Length
        {
            get
            {
                double Result = 0;
                for(int I = 1;I < Count;I++)
                {
                  // Adds up the straight distances between neighbours. For the points (0,0), (3,4)
                  // and (3,10) the total is 5 + 6 = 11.
                  Result += Math.Sqrt(Math.Pow(this[I].X - this[I - 1].X, 2) + Math.Pow(this[I].Y - this[I - 1].Y, 2));
                }
                return Result;
            }
        }

        public string PointsString
        {
          get
          {
            System.Text.StringBuilder Result = new System.Text.StringBuilder();
            for (int I = 0; I < Count; I++)
            {
              if (I > 0) Result.Append(';');
              Result.Append(this[I].XMLString);
            }
            return Result.ToString();
          }
          set
          {
            // Replaces the whole list: the old points are cleared, then each semicolon-separated
            // piece is parsed through XMLString into a new point, in order.
            string[] values = value.Split(new char[] { ';' });
            Clear();
            esgPoint P;
            foreach (string val in values)
            {
              P = new esgPoint();
              P.XMLString = val;
              Add(P);
            }
          }
        }
        
        /// <summary>
        /// Returns points in SVG Format (comma delimited)
        /// </summary>
        public string PointsStringSVG
        {
          get
          {
            System.Text.StringBuilder Results = new System.Text.StringBuilder();
            for (int I = 0; I < Count; I++)
            {
              if(I>0)
                Results.Append(' ');
              // Points are separated by spaces here, while PointsStringSimple joins the same
              // SVGString values with semicolons.
              Results.Append(this[I].SVGString);
            }
            return Results.ToString();
          }
        }
        public string PointsStringSimple
        {
          get
          {
            System.Text.StringBuilder Result = new System.Text.StringBuilder();
            for (int I = 0; I < Count; I++)
            {
              if (I > 0) Result.Append(';');
              Result.Append(this[I].SVGString);
            }
            return Result.ToString();
          }
        }

        public esgLine FirstSegment()
        {
            return Segment(0);
        }

        public esgLine LastSegment()
        {
            return Segment(NumSegments - 1);
        }

        public esgLine Segment(int Index)
        {
            if (Count < 2)
              return null;
            
            // An index at or past the last segment is clamped to the last one. With 4 points,
            // Segment(5) returns the line from point 2 to point 3. A negative index throws from
            // the indexer.
            if (Index >= Count - 1)
              return LastSegment();
            return new esgLine(this[Index], this[Index + 1], GeometryCategories.None);
        }

        public IEnumerable<esgGraphic> Segments
        {
            get
            {
                // Yields NumSegments lines, one per pair of neighbouring points, each built fresh
                // by Segment.
                for (int i = 0; i < NumSegments; i++)
                    yield return Segment(i);
            }
        }
        #endregion
        #region List Interface
        public int Count { get { return _points.Count(); } }
        public bool IsReadOnly { get { return false; } }
        public esgPoint this[int index]
        {
            get { return _points[index]; }
            set { _points[index] = value; }
        }

        #endregion
        #region List Interface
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
            var Result = new List<double>();
            foreach (var X in this)
            {
                // Keeps the first occurrence of each X, in list order, and uses exact double
                // equality, so values that differ only by rounding both stay.
                if (!Result.Contains(X.X))
                    Result.Add(X.X);
            }
            return Result;
        }

        public List<double> UniqueYList()
        {
            var Result = new List<double>();
            foreach (var X in this)
            {
                if (!Result.Contains(X.Y))
                    Result.Add(X.Y);
            }
            return Result;
        }
        #endregion
        #region List Interface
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
        public System.Collections.Generic.IEnumerator<esgPoint> GetEnumerator()
        {
            // The List enumerator struct is boxed and cast to the generic interface it already
            // implements.
            return (IEnumerator<esgPoint>)_points.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _points.GetEnumerator();
        }
        #endregion
    }
}
