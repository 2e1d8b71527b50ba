/*
 * Holds an axis-aligned bounding box as four doubles, where Top is the largest Y and Bottom the
 * smallest, so Y grows upward. Constructors seed all four edges from a point, points, line, size,
 * graphic or text, and the UpdateExtents overloads then widen the edges to take in more points,
 * graphics or regions, forming a running union. Setting all edges to NaN marks the region as
 * empty, and UpdateExtents treats that state as having nothing yet, copying the first valid input
 * instead of comparing against it. Other members read corners, centers and sizes off the edges,
 * move or grow the box, and convert it to rectangles or to a comma-separated text form that the
 * string constructor reads back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using SYTAREX.UI.Style;

namespace MiraRa
{
    public struct esgRegion
    {
        //============================================
        #region Constructors
        public esgRegion(esgRegion Region)
		{
            this._Top = Region._Top;
            this._Bottom = Region._Bottom;
            this._Left = Region._Left;
            this._Right = Region._Right;
		}

        //------------------------------------------------

        public esgRegion(string XMLString)
        {
            // Expects exactly the order written by XmlString: Top, Bottom, Left, Right. Fewer than
            // four comma-separated parts throws IndexOutOfRangeException, and a part that does not
            // parse throws FormatException.
            string[] xnumbers = XMLString.Split(',');

            this._Top = double.Parse(xnumbers[0], esgMath.NeutralNumberFormat);
            this._Bottom = double.Parse(xnumbers[1], esgMath.NeutralNumberFormat);
            this._Left = double.Parse(xnumbers[2], esgMath.NeutralNumberFormat);
            this._Right = double.Parse(xnumbers[3], esgMath.NeutralNumberFormat);
        }

        //------------------------------------------------

        public esgRegion(esgLine Line)
        {
            // All four fields must be assigned before a struct constructor may call an instance
            // method such as UpdateExtents, so the start point seeds a zero-size box first and the
            // end point then widens it.
            this._Top = Line.Start.Y;
            this._Bottom = Line.Start.Y;
            this._Left = Line.Start.X;
            this._Right = Line.Start.X;
            //------
            this.UpdateExtents(Line.End);
        }

        //------------------------------------------------

        public esgRegion(double Width, double Height)
        {
            // Anchors the box at the origin: a 10 by 4 size gives Left 0, Right 10, Bottom 0, Top
            // 4.
            this._Top = Height;
            this._Bottom = 0;
            this._Left = (double)0;
            this._Right = Width;
        }

        //------------------------------------------------

        public esgRegion(esgPoint Point)
        {
            this._Top = Point.Y;
            this._Bottom = Point.Y;
            this._Left = Point.X;
            this._Right = Point.X;
        }

        //------------------------------------------------

        public esgRegion(esgPoint[] Points)
        {
            // An empty array throws here, and a null one throws NullReferenceException; the region
            // is never left empty by this constructor.
            this._Top = Points[0].Y;
            this._Bottom = Points[0].Y;
            this._Left = Points[0].X;
            this._Right = Points[0].X;
            for (int i = 1; i < Points.Length; i++)
            {
                this.UpdateExtents(Points[i]);
            }
        }

        //------------------------------------------------

        public esgRegion(esgGraphic Graphic)
        {
            esgPoint[] BoundryPoints;
            BoundryPoints = Graphic.BoundingPoints();
            // A graphic with no bounding points or with FitIgnore set yields a zero-size box at
            // the origin, not Empty, so later UpdateExtents calls on it will stretch the box to
            // include the origin.
            if (BoundryPoints != null && !Graphic.FitIgnore)
            {
                this._Top = BoundryPoints[0].Y;
                this._Bottom = BoundryPoints[0].Y;
                this._Left = BoundryPoints[0].X;
                this._Right = BoundryPoints[0].X;
                for (int i = 1; i < BoundryPoints.Length; i++)
                {
                    this.UpdateExtents(BoundryPoints[i]);
                }
            }
            else
            {
                this._Top = 0;
                this._Bottom = 0;
                this._Left = (double)0;
                this._Right = (double)0;
            }
        }

        //------------------------------------------------

        public esgRegion(IList<esgPoint> Points)
        {
            this._Top = Points[0].Y;
            this._Bottom = Points[0].Y;
            this._Left = Points[0].X;
            this._Right = Points[0].X;

            // The loop starts again at the first point, which was already used as the seed;
            // applying it a second time leaves the edges unchanged.
            foreach (esgPoint point in Points)
            {
                this.UpdateExtents(point);
            }
        }
        #endregion

        //============================================
        #region Operators
        public static bool operator ==(esgRegion a, esgRegion b)
        {
            // Compares raw doubles, and NaN never equals NaN, so two empty regions compare as
            // unequal here.
            return a._Bottom == b._Bottom && a._Left == b._Left && a._Right == b._Right && a._Top == b._Top;
        }

        public static bool operator !=(esgRegion a, esgRegion b)
        {
            return !(a == b);
        }
        #endregion

        //============================================
        #region Declarations

        #region Members
        internal double _Bottom;

        internal double _Left;

        internal double _Right;

        internal double _Top;
        #endregion

        #endregion

        //============================================
        #region Properties
        public double Width
        {
            get
            {
                // Abs keeps the width non-negative even if Left has been set past Right.
                return Math.Abs(this.Left - this.Right);
            }
        }

        public double Height
        {
            get
            {
                return Math.Abs(this.Top - this.Bottom);
            }
        }

        public double CenterX
        {
            get
            {
                // Midpoint of the horizontal edges, e.g. Left 2 and Right 10 give 2 + 8 / 2 = 6.
                return this._Left + (this._Right - this.Left) / (double)2;
            }
        }

        public double CenterY
        {
            get
            {
                return this._Bottom + (this._Top - this.Bottom) / (double)2;
            }
        }

        public esgPoint TopLeft
        {
            get
            {
                // Each corner and edge point below is created as a Vertex from the current edges,
                // so it reflects the region at the time it is read.
                return new esgPoint(this._Left, this._Top, PointTypes.Vertex);
            }
        }

        public esgPoint TopCenter
        {
            get
            {
                return new esgPoint(this.CenterX, this._Top, PointTypes.Vertex);
            }
        }

        public esgPoint TopRight
        {
            get
            {
                return new esgPoint(this._Right, this._Top, PointTypes.Vertex);
            }
        }

        public esgPoint CenterLeft
        {
            get
            {
                return new esgPoint(this._Left, this.CenterY, PointTypes.Vertex);
            }
        }

        public esgPoint CenterRight
        {
            get
            {
                return new esgPoint(this._Right, this.CenterY, PointTypes.Vertex);
            }
        }

        public esgPoint BottomLeft
        {
            get
            {
                return new esgPoint(this._Left, this._Bottom, PointTypes.Vertex);
            }
        }

        public esgPoint BottomCenter
        {
            get
            {
                return new esgPoint(this.CenterX, this._Bottom, PointTypes.Vertex);
            }
        }

        public esgPoint BottomRight
        {
            get
            {
                return new esgPoint(this._Right, this._Bottom, PointTypes.Vertex);
            }
        }

        public esgPoint Center
        {
            get
            {
                return new esgPoint(this.CenterX, this.CenterY, PointTypes.Vertex);
            }
        }

        public SizeF Size
        {
            get
            {
                // Narrowing to float can lose precision for large or finely spaced coordinates.
                return new SizeF((float)this.Width, (float)this.Height);
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Any single NaN edge counts as empty, matching the all-NaN state that Clear sets.
                return double.IsNaN(this._Top) || double.IsNaN(this._Bottom) || double.IsNaN(this._Left) || double.IsNaN(this._Right);
            }
        }

        public double Top
        {
            get
            {
                return this._Top;
            }
            set
            {
                this._Top = value;
            }
        }

        public double Bottom
        {
            get
            {
                return this._Bottom;
            }
            set
            {
                this._Bottom = value;
            }
        }

        public double Left
        {
            get
            {
                return this._Left;
            }
            set
            {
                this._Left = value;
            }
        }

        public double Right
        {
            get
            {
                return this._Right;
            }
            set
            {
                this._Right = value;
            }
        }

        //------------------------------------------------

        public static esgRegion Empty
        {
            get
            {
                esgRegion tempRegion;
                // The default constructor zeroes all edges; Clear then replaces them with NaN so
                // IsEmpty returns true.
                tempRegion = new esgRegion();
                tempRegion.Clear();
                return tempRegion;
            }
        }
        #endregion

        //============================================
        #region Update Extents
        public void UpdateExtents(esgPoint Point)
        {
            // Invalid points are skipped entirely, so they never seed an empty region or widen an
            // existing one.
            if (!Point.IsValid) return;
            if (this.IsEmpty)
            {
                this._Top = Point.Y;
                this._Bottom = Point.Y;
                this._Left = Point.X;
                this._Right = Point.X;
            }
            else
            {
                // The else-if relies on Left being no greater than Right: a point left of Left
                // cannot also be right of Right, so only one horizontal edge needs to move.
                if (Point.X < this._Left)
                {
                    this._Left = Point.X;
                }
                else if (Point.X > this._Right)
                {
                    this._Right = Point.X;
                }

                // Y grows upward here, so a larger Y raises Top and a smaller one lowers Bottom.
                if (Point.Y > this._Top)
                {
                    this._Top = Point.Y;
                }
                else if (Point.Y < this._Bottom)
                {
                    this._Bottom = Point.Y;
                }
            }
        }

        //=================================

        public void UpdateExtents(esgPoint[] Points)
        {
            foreach (esgPoint point in Points)
            {
                this.UpdateExtents(point);
            }
        }

        public void UpdateExtents(esgGraphic Graphic)
        {
            if (!Graphic.FitIgnore)
            {
                esgPoint[] BoundryPoints;
                BoundryPoints = Graphic.BoundingPoints();
                if (BoundryPoints != null)
                {
                    foreach (esgPoint point in BoundryPoints)
                    {
                        this.UpdateExtents(point);
                    }
                }
            }
        }

        public void UpdateExtents(esgRegion Region)
        {
            // An empty region contributes nothing; otherwise an empty target takes the other
            // region as a whole, and a non-empty one takes the outer edge of each side, giving the
            // union of the two boxes.
            if (!Region.IsEmpty)
            {
                if (this.IsEmpty)
                {
                    this._Top = Region._Top;
                    this._Bottom = Region._Bottom;
                    this._Left = Region._Left;
                    this._Right = Region._Right;
                }
                else
                {
                    if (Region._Left < this._Left)
                    {
                        this._Left = Region._Left;
                    }
                    if (Region._Top > this._Top)
                    {
                        this._Top = Region._Top;
                    }
                    if (Region._Right > this._Right)
                    {
                        this._Right = Region._Right;
                    }
                    if (Region._Bottom < this._Bottom)
                    {
                        this._Bottom = Region._Bottom;
                    }
                }
            }
        }
        #endregion

        //============================================
        #region Methods
        public esgRegion Clone()
        {
            return new esgRegion(this);
        }

        public void CenterAt(ref esgRegion Reference)
        {
            // The ref parameter only avoids copying the struct; the reference region is read, not
            // changed.
            this.CenterAt(Reference.Center);
        }

        public void CenterAt(esgPoint Reference)
        {
            // Shifts by the gap between the two centers: a box from (0,0) to (4,2) has center
            // (2,1), so centering it at (10,10) offsets it by (8,9).
            this.Offset(Reference.X - this.CenterX, Reference.Y - this.CenterY);
        }

        public void Clear()
        {
            // NaN on every edge is the empty state recognised by IsEmpty and replaced by the first
            // valid point or region given to UpdateExtents.
            this._Left = double.NaN;
            this._Right = double.NaN;
            this._Top = double.NaN;
            this._Bottom = double.NaN;
        }

        public override string ToString()
        {
            // string.Format without a format provider uses the current culture, so unlike
            // XmlString this text can differ between machines.
            return string.Format("Left={0} ~ Right={1} ~ Top={2} ~ Bottom={3}", new object[]
            {
                this._Left,
                this._Right,
                this._Top,
                this._Bottom
            });
        }

        public void Offset(double X, double Y)
        {
            this._Left += X;
            this._Right += X;
            this._Top += Y;
            this._Bottom += Y;
        }

        public void Pad(double padding)
        {
            // Moves every edge outward by padding, so width and height each grow by twice the
            // amount: a 4-wide box padded by 1 becomes 6 wide. A negative value shrinks the box.
            this._Top += padding;
            this._Right += padding;
            this._Bottom -= padding;
            this._Left -= padding;
        }

        public esgPoint GetLocation(StyleAlignment.StyleAlignments Alignment)
        {
            switch (Alignment)
            {
                case StyleAlignment.StyleAlignments.TopLeft:
                    return this.TopLeft;
                case StyleAlignment.StyleAlignments.TopCenter:
                    return this.TopCenter;
                case StyleAlignment.StyleAlignments.TopRight:
                    return this.TopRight;
                case StyleAlignment.StyleAlignments.CenterLeft:
                    return this.CenterLeft;
                case StyleAlignment.StyleAlignments.CenterCenter:
                    return this.Center;
                case StyleAlignment.StyleAlignments.CenterRight:
                    return this.CenterRight;
                case StyleAlignment.StyleAlignments.BottomLeft:
                    return this.BottomLeft;
                case StyleAlignment.StyleAlignments.BottomCenter:
                    return this.BottomCenter;
                case StyleAlignment.StyleAlignments.BottomRight:
                    return this.BottomRight;
                // Any alignment not listed falls back to the top-left corner.
                default:
                    return this.TopLeft;
            }
        }

        //=========

        public static implicit operator esgRectangle(esgRegion Value)
        {
            // Pairs TopLeft with BottomRight, while ToRectangle pairs BottomLeft with TopRight.
            return new esgRectangle(Value.TopLeft, Value.BottomRight);
        }

        public static implicit operator RectangleF(esgRegion Value)
        {
            // The RectangleF origin is (Left, Top), with Top being the largest Y of this region.
            return new RectangleF((float)Value._Left, (float)Value._Top, (float)Value.Width, (float)Value.Height);
        }

        public string XmlString()
        {
            // Writes the edges in the order Top, Bottom, Left, Right that the string constructor
            // reads back.
            return string.Format("{0},{1},{2},{3}", this._Top.ToString(esgMath.NeutralNumberFormat), this._Bottom.ToString(esgMath.NeutralNumberFormat), this._Left.ToString(esgMath.NeutralNumberFormat), this._Right.ToString(esgMath.NeutralNumberFormat));
        }

        public void Move(double DeltaX, double DeltaY)
        {
            // Same shift as Offset, applied through the property setters instead of the fields.
            this.Left += DeltaX;
            this.Right += DeltaX;
            this.Top += DeltaY;
            this.Bottom += DeltaY;
        }

        //=================================		

        public esgPoint GetAllignmentPoint(AlignmentModes Mode)
        {
            // Each side mode maps to the midpoint of that side; any other mode gives the center of
            // the box.
            if (Mode == AlignmentModes.Top)
            {
                return this.TopCenter;
            }
            if (Mode == AlignmentModes.Bottom)
            {
                return this.BottomCenter;
            }
            if (Mode == AlignmentModes.Left)
            {
                return this.CenterLeft;
            }
            if (Mode == AlignmentModes.Right)
            {
                return this.CenterRight;
            }
            return this.Center;
        }

        public esgRectangle ToRectangle()
        {
            return new esgRectangle(this.BottomLeft, this.TopRight);
        }

        public esgRegion ExpandedByAmount(double amountPerDimensions)
        {
            // Assigning a struct copies it, so the edges are changed on the copy and this region
            // stays as it was.
            esgRegion region = this;
            // Half the amount goes to each side, so each dimension grows by the full amount: a
            // 10-wide box expanded by 2 becomes 12 wide.
            region.Left -= amountPerDimensions / 2;
            region.Bottom -= amountPerDimensions / 2;
            region.Right += amountPerDimensions / 2;
            region.Top += amountPerDimensions / 2;
            return region;
        }

        public esgRegion ExpandedByPercent(double percentToIncreaseBy)
        {
            esgRegion region = this;
            // The value is used as a fraction: width 10 with 0.2 moves each side by 10 / 2 * 0.2 =
            // 1, so the box becomes 12 wide, 20 percent larger. Height is handled the same way.
            double width = region.Width / 2 * percentToIncreaseBy;
            double height = region.Height / 2 * percentToIncreaseBy;
            region.Left -= width;
            region.Right += width;
            region.Bottom -= height;
            region.Top += height;
            return region;
        }


        #endregion
    }
}
