/*
 * Holds a regular 2D grid of doubles that callers fill by nearest-point or index writes and read
 * back by bilinear interpolation at any position. _New sizes every array, pads the bounds by whole
 * cells and builds the matrix chain that maps a caller's position into grid units, where one unit
 * is one cell and integer coordinates are grid points. Each public position-based method applies
 * that map and then calls a private grid-space routine. SetUnknownValues fills unset points from
 * neighbour averages and then computes the per-point slopes that CalcGradient and CalcAll
 * interpolate, so slope reads are zero until it has run. Known and calculated flags plus the
 * running min and max drive CanInterpolatePoint and the two bitmap builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using MathUtils;

namespace MiraRa.Utilities
{    
    public class InterpolationGrid
    {
        /// <summary>
        /// Values indexed [x, y]; index (0,0) is the point at Bounds.Xmin, Bounds.Ymin. Writing
        /// here directly skips the known flag and the min/max tracking that SetValueByIndex keeps.
        /// </summary>
        public double[,] _gridValues;

        /// <summary>
        /// Forward-difference slopes per point, in value per cartesian unit along each axis; only
        /// dodcdx fills them, so they are all zero before that.
        /// </summary>
        private double[,] _gridValuesdcdx;
        private double[,] _gridValuesdcdy;

        /// <summary>
        /// _gridValueKnown marks every point holding a value, whether set by a caller or filled in;
        /// _gridValueCalculated marks only the points SetUnknownValues filled, so a point can be
        /// known and calculated at once.
        /// </summary>
        private bool[,] _gridValueKnown;
        private bool[,] _gridValueCalculated;

        /// <summary>
        /// Distance between neighbouring grid points in the space the bounds are given in, also the
        /// divisor in the grid transform and in dodcdx.
        /// </summary>
        private double _spacingX;
        private double _spacingY;
        /// <summary>
        /// Point counts after padding by expandBorderByCells; they size every array.
        /// </summary>
        private int _numPointsX;
        private int _numPointsY;
        private double _oneOverSpacingXY;

        // .. Represents the coordinates of the grid.
        // .. Matrix transformations are needed to move between cartesian space into grid space.
        private GridBounds _gridBounds;
        /// <summary>
        /// Optional outline; in this class only the bitmap builders consult it, leaving pixels
        /// outside it transparent.
        /// </summary>
        private esgPolygon _border = null;

        /// <summary>
        /// Yields points along y = Ymin from Xmin in StepX increments while x stays below Xmax, so
        /// Xmax itself is left out; x grows by repeated addition, so rounding may shift the count
        /// by one.
        /// </summary>
        public IEnumerable<esgPoint> BottomRowPoints
        {
            get
            {
                double y = Bounds.Ymin;   
                for (double x = Bounds.Xmin; x < Bounds.Xmax; x += Bounds.StepX)
                {
                    yield return new esgPoint(x, y);
                }
            }
        }

        /// <summary>
        /// Walks y up from Ymin in StepY steps until it reaches Ymax, then backs off one step,
        /// giving the highest step strictly below Ymax: with Ymin 0, Ymax 2 and StepY 0.5 it climbs
        /// to 2 and returns to 1.5.
        /// </summary>
        public IEnumerable<esgPoint> TopRowPoints
        {
            get
            {        
                double y = Bounds.Ymin;
                while (y < Bounds.Ymax)
                {
                    y += Bounds.StepY;
                }
                y -= Bounds.StepY;

                for (double x = Bounds.Xmin; x < Bounds.Xmax; x += Bounds.StepX)
                {
                    yield return new esgPoint(x, y);
                }
            }
        }

        /// <summary>
        /// Starts from the same top row as TopRowPoints and moves down one StepY per row, so row 0
        /// is the top and row 2 lies two steps below it; nothing keeps y from dropping under Ymin.
        /// </summary>
        public IEnumerable<esgPoint> RowPoints(int row)
        {
            double y = Bounds.Ymin;
            while (y < Bounds.Ymax)
            {
                y += Bounds.StepY;
            }
            y -= Bounds.StepY;

            for (int a = 0; a < row; a++)
                y -= Bounds.StepY;

            for (double x = Bounds.Xmin; x < Bounds.Xmax; x += Bounds.StepX)
            {
                yield return new esgPoint(x, y);
            }
        }

        /// <summary>
        /// Every grid point in bounds coordinates, x outer and y inner, so all of column 0 comes
        /// first; positions come from multiplication, not the repeated sums the row properties use.
        /// </summary>
        public IEnumerable<esgPoint> AllPoints
        {
            get
            {
                for (int xi = 0; xi < Bounds.PointsX; xi++)
                    for (int yi = 0; yi < Bounds.PointsY; yi++)
                    {
                        yield return new esgPoint(Bounds.Xmin + xi * Bounds.StepX, Bounds.Ymin + yi * Bounds.StepY);
                    }
            }
        }


        /// <summary>
        /// Same x-outer, y-inner order as AllPoints, but yields array indices instead of positions.
        /// </summary>
        public IEnumerable<Point> AllGridIndices
        {
            get
            {
                for (int x = 0; x < _numPointsX; x++)
                    for (int y = 0; y < _numPointsY; y++)
                    {
                        yield return new Point(x, y);
                    }
            }
        }
        public GridBounds Bounds
        {
            get { return _gridBounds; }
        }

        public esgPolygon Border
        {
            get { return _border; }
        }
        


        /// <summary>
        /// Measured in grid units, so 0.05 is five percent of a cell; nearest-point writes and
        /// lookups farther than this from a grid point fail.
        /// </summary>
        private double _tolerance = 0.05; // .. max distance to grid point

        /// <summary>
        /// NaN until the first value is set; afterwards both only widen, since overwriting a point
        /// never lowers the max or raises the min.
        /// </summary>
        private double _maxValue = double.NaN;
        private double _minValue = double.NaN;
        /// <summary>
        /// _transToCartesian is a clone of the matrix given at construction; _transToGrid applies
        /// that matrix, shifts by the bounds bottom-left and divides by the spacing; _transFromGrid
        /// is its inverse.
        /// </summary>
        private Matrix2 _transToGrid = new Matrix2();
        private Matrix2 _transToCartesian = new Matrix2();
        private Matrix2 _transFromGrid = new Matrix2();
        public double MaxValue
        {
            get { return _maxValue; }
        }
        public double MinValue
        {
            get { return _minValue; }
        }

        /// <summary>
        /// With copyData false this builds an empty grid with the same spacing, counts, bounds,
        /// matrix and border as grid; the expand count is 0 because grid's counts and bounds
        /// already include its padding. No values or flags carry over.
        /// </summary>
        public InterpolationGrid(InterpolationGrid grid, bool copyData = false)
        {
            if (copyData)
            {
                // .. will be a hard work as data is interleaved.
                throw new NotSupportedException();
            }
            else
            {
                // .. minimal data copy, just need to get access to all the transforms and grid points.

                this._New(grid._spacingX, grid._spacingY, grid._numPointsX, grid._numPointsY, grid.Bounds.Xmin, grid.Bounds.Ymin, grid.Bounds.Xmax, grid.Bounds.Ymax, grid._transToCartesian, grid._border, 0);
            }
        }

        /// <summary>
        /// Creates an interpolation grid that spans the boundingRectangle.
        /// </summary>
        public InterpolationGrid(esgRectangle boundingRectangle, int numPointsX, int numPointsY, Matrix2 transformToCartesian, esgPolygon border = null, int expandBorderByCells = 1)
        {
            // Point counts fix the spacing: Left 0, Right 10 and 6 points give a spacing of 10 / 5
            // = 2. A count of one divides by zero.
            double xmin = boundingRectangle.Left;
            double ymin = boundingRectangle.Bottom;
            double xmax = boundingRectangle.Right;
            double ymax = boundingRectangle.Top;
            double spacingX = (xmax - xmin) / (numPointsX - 1);
            double spacingY = (ymax - ymin) / (numPointsY - 1);
            this._New(spacingX, spacingY, numPointsX, numPointsY, xmin, ymin, xmax, ymax, transformToCartesian, border, expandBorderByCells);
        }

        /// <summary>
        /// Creates an interpolation grid with the provided spacing that spans the boundingRectangle.
        /// </summary>
        public InterpolationGrid(double spacingX, double spacingY, esgRectangle boundingRectangle, Matrix2 transformToCartesian, esgPolygon border = null, int expandBorderByCells = 1)
        {
            double xmin = boundingRectangle.Left;
            double ymin = boundingRectangle.Bottom;
            double xmax = boundingRectangle.Right;
            double ymax = boundingRectangle.Top;
            // Spacing fixes the counts by truncation: Left 0, Right 10 and spacing 3 give
            // (int)3.33 + 1 = 4 points at 0, 3, 6 and 9, while xmax stays 10, so the last point
            // can fall short of the right edge.
            int numPointsX = (int)((xmax - xmin) / spacingX) + 1;
            int numPointsY = (int)((ymax - ymin) / spacingY) + 1;
            this._New(spacingX, spacingY, numPointsX, numPointsY, xmin, ymin, xmax, ymax, transformToCartesian, border, expandBorderByCells);
        }

        /// <summary>
        /// Same rule as the rectangle form: spacing = range / (count - 1).
        /// </summary>
        public InterpolationGrid(int numPointsX, int numPointsY, double xMin, double yMin, double xMax, double yMax, Matrix2 transformToCartesian, esgPolygon border = null, int expandBorderByCells = 1)
        {
            double spacingX = (xMax - xMin) / (numPointsX - 1);
            double spacingY = (yMax - yMin) / (numPointsY - 1);

            this._New(spacingX, spacingY, numPointsX, numPointsY, xMin, yMin, xMax, yMax, transformToCartesian, border, expandBorderByCells);
        }


        /// <summary>
        /// Counts come from spacing by truncation, as in the rectangle form.
        /// </summary>
        public InterpolationGrid(double spacingX, double spacingY, double xMin, double yMin, double xMax, double yMax, Matrix2 transformToCartesian, esgPolygon border = null, int expandBorderByCells = 1)
        {
            int numPointsX = (int)((xMax - xMin) / spacingX) + 1;
            int numPointsY = (int)((yMax - yMin) / spacingY) + 1;

            this._New(spacingX, spacingY, numPointsX, numPointsY, xMin, yMin, xMax, yMax, transformToCartesian, border, expandBorderByCells);
        }

        /// <summary>
        /// Spacing and counts are taken as given, with no check that they agree with the bounds.
        /// </summary>
        public InterpolationGrid(double spacingX, double spacingY, int numPointsX, int numPointsY, double xMin, double yMin, double xMax, double yMax, Matrix2 transformToCartesian, esgPolygon border = null, int expandBorderByCells = 1)
        {
            this._New(spacingX, spacingY, numPointsX, numPointsY, xMin, yMin, xMax, yMax, transformToCartesian, border, expandBorderByCells);
        }


        /// <summary>
        /// Shared setup for every constructor; it replaces all arrays, so calling it again on a
        /// live grid clears every value and flag, though MinValue and MaxValue keep their old
        /// values.
        /// </summary>
        public void _New(double spacingX, double spacingY, int numPointsX, int numPointsY, double xMin, double yMin, double xMax, double yMax, Matrix2 transformToCartesian, esgPolygon border, int expandBorderByCells)
        {
            // Pads by whole cells on every side: 6 points over 0..10 at spacing 2 with one cell
            // become 8 points over -2..12. A zero or negative count leaves the bounds as given.
            if (expandBorderByCells > 0)
            {
                numPointsX += expandBorderByCells * 2;
                numPointsY += expandBorderByCells * 2;
                xMin -= spacingX * expandBorderByCells;
                yMin -= spacingY * expandBorderByCells;
                xMax += spacingX * expandBorderByCells;
                yMax += spacingY * expandBorderByCells;
            }

            this._spacingX = spacingX;
            this._spacingY = spacingY;
            this._oneOverSpacingXY = 1.0 / (_spacingX * _spacingY);
            this._gridValues = new double[numPointsX, numPointsY];
            this._gridValueKnown = new bool[numPointsX, numPointsY];
            this._gridValueCalculated = new bool[numPointsX, numPointsY];
            this._gridValuesdcdx = new double[numPointsX, numPointsY];
            this._gridValuesdcdy = new double[numPointsX, numPointsY];
            this._numPointsX = numPointsX;
            this._numPointsY = numPointsY;
            this._border = border;

            // GridBounds reads counts and spacing from this grid on demand, and its translation
            // matrix feeds the transform chain built just below.
            this._gridBounds = new GridBounds(this, xMin, yMin, xMax, yMax);

            // Cloned so the grid's copy stays apart from the matrix object the caller passed in.
            _transToCartesian = transformToCartesian.Clone();

            // With Append, the chain acts in order: the given matrix, then subtracting the padded
            // bottom-left, then dividing by spacing. With an identity matrix, xMin -2 and spacing
            // 2, x = 3 maps to (3 + 2) / 2 = 2.5 grid units.
            this._transToGrid = transformToCartesian.Clone();
            this._transToGrid.Multiply(this._gridBounds.TransBoundsBLToOrigin, System.Drawing.Drawing2D.MatrixOrder.Append);    // .. translate
            this._transToGrid.Scale(1.0 / _spacingX, 1.0 / _spacingY, System.Drawing.Drawing2D.MatrixOrder.Append);  // .. scale

            // Inverse of the whole chain, turning integer indices back into positions in the
            // caller's space.
            this._transFromGrid = _transToGrid.Clone();
            _transFromGrid.Invert();
        }

        /// <param name="x">Param value modified in place.</param>
        /// <param name="y">Param value modified in place.</param>
        public void TransformToGrid(ref double x, ref double y)
        {
            // Results are in grid units: integers are grid points, and 0 to count - 1 is the
            // covered range on each axis.
            MatExtensions.TransformXY(_transToGrid, ref x, ref y);
        }

        public Matrix2 GetTransformToGrid()
        {
            // Returns a Clone, so a caller changing the matrix leaves the grid's own matrix
            // unchanged.
            return _transToGrid.Clone();
        }

        public void TransformFromGrid(ref double x, ref double y)
        {
            MatExtensions.TransformXY(_transFromGrid, ref x, ref y);
        }

        public Matrix2 GetTransformFromGrid()
        {
            return _transFromGrid.Clone();
        }

        /// <summary>
        /// Maps array indices straight to a position, with no tolerance or range check.
        /// </summary>
        public esgPoint TransformFromGrid(Point p)
        {
            double x = p.X;
            double y = p.Y;
            MatExtensions.TransformXY(_transFromGrid, ref x, ref y);
            return new esgPoint(x, y);
        }

        #region interpolation calc methods - .. cleaned up from previous code

        /// <summary>
        /// Finds the cell whose bottom-left corner holds a grid-unit position by casting to int,
        /// and returns false when either index is negative or past the last point. A position
        /// exactly on the last column or row moves to the cell before it so xi + 1 and yi + 1 stay
        /// inside the arrays: with 5 points, x = 4.0 gives xi = 3.
        /// </summary>
        private bool CalcBottomLeftGridIndexes(double x, double y, out int xi, out int yi)
        {
            xi = (int)x; // .. floor as casting to int rounds towards 0.
            yi = (int)y; // .. floor as casting to int rounds towards 0.

            if (xi < 0 || yi < 0)
                return false;
            if (xi > _numPointsX - 1 || yi > _numPointsY - 1)
                return false;

            if (xi == _numPointsX - 1)
                xi = xi - 1;
            if (yi == _numPointsY - 1)
                yi = yi - 1;
            return true;
        }

        // .. old method - used tolerance values.
        private bool CalcClosestGridIndexes(double x, double y, out int xi, out int yi, double? toleranceX = null, double? toleranceY = null)
        {
            // Rounds each grid-unit coordinate to the nearest index and accepts it only within the
            // tolerance: with 0.05, 3.04 gives 3, while 3.2 fails and sets both outputs to 0.
            // There is no range check, so an index just past the grid edge is still returned. Null
            // tolerances fall back to _tolerance.
            toleranceX = toleranceX ?? _tolerance;
            toleranceY = toleranceY ?? _tolerance;

            // truncate to indexes
            var xI = x;
            var yI = y;
            var newXi = (int)Math.Round(xI);
            var newYi = (int)Math.Round(yI);

            // fail if beyond tolerance
            var dx = Math.Abs(xI - newXi);
            if (dx > toleranceX && toleranceX.HasValue)
            {
                xi = new int();
                yi = new int();
                return false;
            }
            var dy = Math.Abs(yI - newYi);
            if (dy > toleranceY && toleranceY.HasValue)
            {
                xi = new int();
                yi = new int();
                return false;
            }

            // set output parameters
            xi = newXi;
            yi = newYi;
            return true;
        }
        #endregion

        #region methods to handle values of grid points (as I have had to deal with this 3-4 times already...)

        /// <summary>
        /// Raw array reads with no known-flag check; an unset point reads as 0.
        /// </summary>
        public double GetValueByIndex(Point p)
        {
            return this._gridValues[p.X, p.Y];
        }

        public double GetValueByIndex(int xi, int yi)
        {
            return this._gridValues[xi, yi];
        }

        public void SetValueByIndex(Point p, double val)
        {
            this.SetValueByIndex(p.X, p.Y, val);
        }

        /// <summary>
        /// Marks the point known but does not clear a calculated flag set on it earlier.
        /// </summary>
        public void SetValueByIndex(int xi, int yi, double val)
        {
            this._gridValues[xi, yi] = val;
            this._gridValueKnown[xi, yi] = true;

            // The NaN checks seed min and max with the first value. A NaN val makes Math.Min and
            // Math.Max return NaN, so the next write restarts the range from its own value.
            if (double.IsNaN(_minValue))
                _minValue = val;
            _minValue = Math.Min(_minValue, val);

            if (double.IsNaN(_maxValue))
                _maxValue = val;
            _maxValue = Math.Max(_maxValue, val);
        }

        /// <summary>
        /// Assigns a value to a grid point identified by a non-transformed point
        /// </summary>
        private void _SetValueLocal(double x, double y, double val)
        {
            // Expects grid units; throws ApplicationException unless the position is within
            // tolerance of a grid point, and otherwise updates value, flag and range as
            // SetValueByIndex does.
            int xi, yi;
            if (!this.CalcClosestGridIndexes(x, y, out xi, out yi))
                throw new System.ApplicationException("bad x,y");

            this._gridValues[xi, yi] = val;
            this._gridValueKnown[xi, yi] = true;

            if (double.IsNaN(_minValue))
                _minValue = val;
            _minValue = Math.Min(_minValue, val);

            if (double.IsNaN(_maxValue))
                _maxValue = val;
            _maxValue = Math.Max(_maxValue, val);
        }

        /// <summary>
        /// Checks to see if we know a value in a grid location identified by a non-transformed point
        /// </summary>
        private bool HasValue(int xi, int yi, out double val)
        {
            // Out-of-range indices count as unknown instead of throwing, so neighbour checks at
            // the grid edge see fewer neighbours; val is 0 whenever false is returned.
            val = 0;

            if (xi < 0 || xi >= this._numPointsX)
                return false;
            if (yi < 0 || yi >= this._numPointsY)
                return false;

            if (!this._gridValueKnown[xi, yi])
                return false;

            // .. grid point already set to some value.
            val = this._gridValues[xi, yi];

            return true;
        }

        /// <summary>
        /// Checks to see if we know the closest value to a non-transformed point
        /// </summary>
        private bool _ValueKnownLocal(double x, double y)
        {
            // Throws instead of returning false when the position is not within tolerance of a
            // grid point.
            int xi, yi;
            if (!this.CalcClosestGridIndexes(x, y, out xi, out yi))
                throw new System.ApplicationException("bad x,y");
            return this._gridValueKnown[xi, yi];
        }


        /// <summary>
        /// Gets the closest grid indices to a non-transformed point
        /// </summary>
        private Point _GetIndex(double x, double y)
        {
            // Nearest index within tolerance, or ApplicationException.
            int xi, yi;
            if (!this.CalcClosestGridIndexes(x, y, out xi, out yi))
                throw new System.ApplicationException("bad x,y");
            return new Point(xi, yi);
        }


        /// <summary>
        /// Returns the number of neighbouring grid points with known values x in [0,4]
        /// </summary>
        private int NumNeighbours(int xi, int yi)
        {
            // Counts only the four edge-sharing neighbours, not diagonals, so a corner point has
            // at most two.
            int numNeighbours = 0;
            double val;
            if (this.HasValue(xi - 1, yi, out val))
                numNeighbours++;
            if (this.HasValue(xi, yi - 1, out val))
                numNeighbours++;
            if (this.HasValue(xi + 1, yi, out val))
                numNeighbours++;
            if (this.HasValue(xi, yi + 1, out val))
                numNeighbours++;
            return numNeighbours;
        }

        /// <summary>
        /// Returns the average value of neighbouring grid points
        /// </summary>
        private double GetNeighbourAverage(int xi, int yi)
        {
            // Plain mean of the known edge neighbours: with left = 2 and below = 4 known and the
            // others not, the result is 3. Throws when none is known, so SetUnknownValues checks
            // NumNeighbours first.
            double sum = 0;
            double val = 0;
            int count = 0;

            if (this.HasValue(xi - 1, yi, out val))
            {
                count++;
                sum += val;
            }
            if (this.HasValue(xi, yi - 1, out val))
            {
                count++;
                sum += val;
            }
            if (this.HasValue(xi + 1, yi, out val))
            {
                count++;
                sum += val;
            }
            if (this.HasValue(xi, yi + 1, out val))
            {
                count++;
                sum += val;
            }

            if (count == 0)
                throw new ApplicationException("no neighbours found");

            return sum / count;
        }
        #endregion

        #region public drawing methods and private calculation methods
        // .. This forces all methods to take care of dx,dy transforms.
        
        private void _CalcClosestGridPointLocal(double x, double y, ref int xi, ref int yi)
        {
            // Rounds each coordinate to the nearer corner of its cell, with exactly 0.5 going
            // down: x = 2.5 gives 2 and 2.51 gives 3. Throws ArgumentException outside the grid.
            int xblComponent, yblComponent;
            if (!this.CalcBottomLeftGridIndexes(x, y, out xblComponent, out yblComponent))
                throw new System.ArgumentException("outside of grid");

            if (x - xblComponent > 0.5)
                xi = xblComponent + 1;
            else
                xi = xblComponent;

            if (y - yblComponent > 0.5)
                yi = yblComponent + 1;
            else
                yi = yblComponent;
        }

        /// <summary>
        /// Bilinear interpolation in the cell holding the point; cells are one unit wide, so the
        /// four weights sum to 1. At x = 2.25, y = 1.5 the corners (2,1), (2,2), (3,2) and (3,1)
        /// get 0.375, 0.375, 0.125 and 0.125.
        /// </summary>
        private double _CalcValueLocal(double x, double y)
        {
            int xblComponent, yblComponent;
            if (!this.CalcBottomLeftGridIndexes(x, y, out xblComponent, out yblComponent))
                throw new System.ArgumentException("outside of grid");

            int xtrComponent = xblComponent + 1;
            int ytrComponent = yblComponent + 1;

            double xbl = xblComponent;
            double xtr = xtrComponent;
            double ybl = yblComponent;
            double ytr = ytrComponent;

            // Unset corners read as 0 and pull the result toward zero; CanInterpolatePoint reports
            // whether all four corners are known.
            var temp1 = this._gridValues[xblComponent, yblComponent] * (xtr - x) * (ytr - y);
            var temp2 = this._gridValues[xblComponent, ytrComponent] * (xtr - x) * (y - ybl);
            var temp3 = this._gridValues[xtrComponent, ytrComponent] * (x - xbl) * (y - ybl);
            var temp4 = this._gridValues[xtrComponent, yblComponent] * (x - xbl) * (ytr - y);
            return temp1 + temp2 + temp3 + temp4;
        }

        // .. note that Tbl = -Ttl 
        //       and  Tbr = -Ttr

        private PointD _CalcGradientLocaldc(double x, double y)
        {
            // Interpolates the stored slopes with the same bilinear weights as _CalcValueLocal, X
            // from the x slopes and Y from the y slopes. Those slopes come from dodcdx, so both
            // parts are 0 until SetUnknownValues finishes.
            int xblComponent, yblComponent;
            if (!this.CalcBottomLeftGridIndexes(x, y, out xblComponent, out yblComponent))
                throw new System.ArgumentException("outside of grid");

            int xtrComponent = xblComponent + 1;
            int ytrComponent = yblComponent + 1;

            double xbl = xblComponent;
            double xtr = xtrComponent;
            double ybl = yblComponent;
            double ytr = ytrComponent;

            var dvalbl_dx1 = this._gridValuesdcdx[xblComponent, yblComponent] * (xtr - x) * (ytr - y);
            var dvalbl_dx2 = this._gridValuesdcdx[xblComponent, ytrComponent] * (xtr - x) * (y - ybl);
            var dvalbr_dx2 = this._gridValuesdcdx[xtrComponent, ytrComponent] * (x - xbl) * (y - ybl);
            var dvalbr_dx1 = this._gridValuesdcdx[xtrComponent, yblComponent] * (x - xbl) * (ytr - y);

            var dvalbl_dy1 = this._gridValuesdcdy[xblComponent, yblComponent] * (xtr - x) * (ytr - y);
            var dvalbl_dy2 = this._gridValuesdcdy[xblComponent, ytrComponent] * (xtr - x) * (y - ybl);
            var dvalbr_dy2 = this._gridValuesdcdy[xtrComponent, ytrComponent] * (x - xbl) * (y - ybl);
            var dvalbr_dy1 = this._gridValuesdcdy[xtrComponent, yblComponent] * (x - xbl) * (ytr - y);

            return new PointD() { X = dvalbl_dx1 + dvalbl_dx2 + dvalbr_dx2 + dvalbr_dx1, Y = dvalbl_dy1 + dvalbl_dy2 + dvalbr_dy2 + dvalbr_dy1 };
        }

        /// <summary>
        /// Value and slopes in one pass with the same weights as the two separate routines, but
        /// returns false outside the grid instead of throwing, leaving the ref outputs as they
        /// were.
        /// </summary>
        private bool _CalcAll(double x, double y, ref double val, ref double dx, ref double dy)
        {
            int xblComponent, yblComponent;
            if (!this.CalcBottomLeftGridIndexes(x, y, out xblComponent, out yblComponent))
                return false;

            int xtrComponent = xblComponent + 1;
            int ytrComponent = yblComponent + 1;

            double xbl = xblComponent;
            double xtr = xtrComponent;
            double ybl = yblComponent;
            double ytr = ytrComponent;

            // .. Calculate Gradient at point inputed.
            var dvalbl_dx1 = this._gridValuesdcdx[xblComponent, yblComponent] * (xtr - x) * (ytr - y);
            var dvalbl_dx2 = this._gridValuesdcdx[xblComponent, ytrComponent] * (xtr - x) * (y - ybl);
            var dvalbr_dx2 = this._gridValuesdcdx[xtrComponent, ytrComponent] * (x - xbl) * (y - ybl);
            var dvalbr_dx1 = this._gridValuesdcdx[xtrComponent, yblComponent] * (x - xbl) * (ytr - y);

            var dvalbl_dy1 = this._gridValuesdcdy[xblComponent, yblComponent] * (xtr - x) * (ytr - y);
            var dvalbl_dy2 = this._gridValuesdcdy[xblComponent, ytrComponent] * (xtr - x) * (y - ybl);
            var dvalbr_dy2 = this._gridValuesdcdy[xtrComponent, ytrComponent] * (x - xbl) * (y - ybl);
            var dvalbr_dy1 = this._gridValuesdcdy[xtrComponent, yblComponent] * (x - xbl) * (ytr - y);

            dx = dvalbl_dx1 + dvalbl_dx2 + dvalbr_dx2 + dvalbr_dx1;
            dy = dvalbl_dy1 + dvalbl_dy2 + dvalbr_dy2 + dvalbr_dy1;


            // .. Calculate Value at point inputed.
            var temp1 = this._gridValues[xblComponent, yblComponent] * (xtr - x) * (ytr - y);
            var temp2 = this._gridValues[xblComponent, ytrComponent] * (xtr - x) * (y - ybl);
            var temp3 = this._gridValues[xtrComponent, ytrComponent] * (x - xbl) * (y - ybl);
            var temp4 = this._gridValues[xtrComponent, yblComponent] * (x - xbl) * (ytr - y);
            val = temp1 + temp2 + temp3 + temp4;

            return true;
        }

        /// <summary>
        /// Analytic partial derivatives of the bilinear patch in grid units, that is, change per
        /// cell; unlike the stored slopes, nothing is divided by the spacing.
        /// </summary>
        private PointD _CalcGradientLocal(double x, double y)
        {
            int xblComponent, yblComponent;
            if (!this.CalcBottomLeftGridIndexes(x, y, out xblComponent, out yblComponent))
                throw new System.ArgumentException("outside of grid");

            int xtrComponent = xblComponent + 1;
            int ytrComponent = yblComponent + 1;

            double xbl = xblComponent;
            double xtr = xtrComponent;
            double ybl = yblComponent;
            double ytr = ytrComponent;

            // d/dx of the bilinear form: the two left corners enter negated, each weighted by its
            // share in y.
            var dvalbl_dx1 = -this._gridValues[xblComponent, yblComponent] * (ytr - y);
            var dvalbl_dx2 = -this._gridValues[xblComponent, ytrComponent] * (y - ybl);
            var dvalbr_dx2 = this._gridValues[xtrComponent, ytrComponent] * (y - ybl);
            var dvalbr_dx1 = this._gridValues[xtrComponent, yblComponent] * (ytr - y);

            // .. gradient in grid space.
            var xG = dvalbl_dx1 + dvalbl_dx2 + dvalbr_dx2 + dvalbr_dx1;

            // d/dy likewise: the two bottom corners enter negated, each weighted by its share in
            // x.
            var dval_dy1 = -this._gridValues[xblComponent, yblComponent] * (xtr - x);
            var dvalbl_dy2 = this._gridValues[xblComponent, ytrComponent] * (xtr - x);
            var dvalbr_dy2 = this._gridValues[xtrComponent, ytrComponent] * (x - xbl);
            var dvalbr_dy1 = -this._gridValues[xtrComponent, yblComponent] * (x - xbl);

            var yG = dval_dy1 + dvalbl_dy2 + dvalbr_dy2 + dvalbr_dy1;

            // .. gradient in world space.
            double ggX = 0, ggY = 1;
            // Maps the unit vector (0, 1) through the cartesian matrix and uses its components to
            // blend xG and yG into p.Y, while p.X stays xG.
            MatExtensions.TransformXY(this._transToCartesian, ref ggX, ref ggY);
            PointD gg = new PointD(ggX, ggY);

            PointD p = new PointD();
            p.X = xG;
            p.Y = gg.X * xG + gg.Y * yG;

            return p;
        }

        /// <summary>
        /// The range is checked here on the doubles because the int cast in
        /// CalcBottomLeftGridIndexes turns, say, -0.3 into index 0.
        /// </summary>
        private bool _CanInterpolateGridPoint(double x, double y, bool allowCalculatedValues = false, bool allowUnknownValues = false)
        {
            // .. Checks to see if the point in grid coordinates has surrounds all set to actual known values: no interp/calc values.

            // .. Check to see if inside grid.
            if (x < 0 || y < 0)
                return false;
            if (x > _numPointsX - 1 || y > _numPointsY - 1)
                return false;

            // Takes the cell's four corners; a point on the last row or column uses the cell below
            // or to its left.
            int xbl, ybl;
            if (!this.CalcBottomLeftGridIndexes(x, y, out xbl, out ybl))
                return false;

            int xtr = xbl + 1;
            int ytr = ybl + 1;

            // .. Were the surrounding values calculated, if we disallow calc values, return false.
            if (!allowCalculatedValues)
            {
                // allowCalculatedValues false rejects a cell with any neighbour-filled corner, and
                // allowUnknownValues false rejects one with any unset corner; with both true every
                // in-range point passes.
                if (this._gridValueCalculated[xbl, ybl])
                    return false;
                if (this._gridValueCalculated[xbl, ytr])
                    return false;
                if (this._gridValueCalculated[xtr, ybl])
                    return false;
                if (this._gridValueCalculated[xtr, ytr])
                    return false;
            }

            // .. If we disallow unknow values, return false.
            if (!allowUnknownValues)
            {
                if (!this._gridValueKnown[xbl, ybl])
                    return false;
                if (!this._gridValueKnown[xbl, ytr])
                    return false;
                if (!this._gridValueKnown[xtr, ybl])
                    return false;
                if (!this._gridValueKnown[xtr, ytr])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Assigns a value to a grid point identified by a non-transformed point
        /// </summary>
        public void SetValue(double x, double y, double val)
        {
            // Takes a position in the caller's space; throws ApplicationException unless it lands
            // within tolerance, 0.05 cell by default, of a grid point.
            this.TransformToGrid(ref x, ref y);
            this._SetValueLocal(x, y, val);
        }

        /// <summary>
        /// Forward differences divided by spacing, so slopes are per cartesian unit: values 3 and 5
        /// at x indices 0 and 1 with spacing 0.5 give 4. The last column and row have no forward
        /// neighbour and copy the one before; needs at least two points per axis.
        /// </summary>
        void dodcdx()
        {
            for (int x = 0; x < _numPointsX - 1; x++)
                for (int y = 0; y < _numPointsY - 1; y++)
                {
                    _gridValuesdcdx[x, y] = (_gridValues[x + 1, y] - _gridValues[x, y]) / _spacingX;
                    _gridValuesdcdy[x, y] = (_gridValues[x, y + 1] - _gridValues[x, y]) / _spacingY;
                }

            // The last column copies column count - 2 on every row but the top; the next loop
            // fills the whole top row, that corner included, from the row below it.
            for (int y = 0; y < _numPointsY - 1; y++)
            {
                _gridValuesdcdx[_numPointsX - 1, y] = _gridValuesdcdx[_numPointsX - 2, y];
                _gridValuesdcdy[_numPointsX - 1, y] = _gridValuesdcdy[_numPointsX - 2, y];
            }
            for (int i = 0; i < _numPointsX; i++)
            {
                _gridValuesdcdx[i, _numPointsY - 1] = _gridValuesdcdx[i, _numPointsY - 2];
                _gridValuesdcdy[i, _numPointsY - 1] = _gridValuesdcdy[i, _numPointsY - 2];
            }


        }

        /// <summary>
        /// Fills unset points in passes: each pass gives every candidate with a known edge
        /// neighbour the mean of those neighbours, flags it calculated, and recurses on the rest.
        /// Points filled earlier in a pass already count as known for later ones, so HashSet order
        /// can change the results.
        /// </summary>
        public void SetUnknownValues(HashSet<Point> cand = null)
        {
            if (cand == null)
            {
                cand = new HashSet<Point>();
                for (int x = 0; x < _numPointsX; x++)
                {
                    for (int y = 0; y < _numPointsY; y++)
                    {
                        if (!_gridValueKnown[x, y])
                        {
                            cand.Add(new Point(x, y));
                        }
                    }
                }
            }

            // A candidate set as large as the grid means no point holds a value, so no pass could
            // fill anything; this throws ApplicationException instead.
            if (cand.Count == (_numPointsX * _numPointsY))
                throw new ApplicationException("no values set");

            // Slopes are computed only on this path, so they reflect the values when filling ends;
            // later writes do not update them.
            if (!cand.Any()) // .. None left to validate.
            {
                // .. do the dx, dy.
                dodcdx();

                return;
            }
            else
            {
                // Removals are gathered and applied after the loop because a HashSet cannot be
                // changed while it is being enumerated.
                HashSet<Point> remove = new HashSet<Point>();
                foreach (Point p in cand)
                {
                    if (NumNeighbours(p.X, p.Y) > 0)
                    {
                        double neighbourAvg = GetNeighbourAverage(p.X, p.Y);
                        // Candidates are integer indices, so _SetValueLocal's rounding is exact;
                        // it marks the point known, and the mean lies within its neighbours'
                        // values, so min and max do not move.
                        this._SetValueLocal(p.X, p.Y, neighbourAvg);
                        _gridValueCalculated[p.X, p.Y] = true;
                        remove.Add(p);
                    }
                }
                foreach (Point p in remove)
                {
                    cand.Remove(p);
                }
                this.SetUnknownValues(cand);
            }
        }
        #endregion


        #region public cartesian space API for calulation methods - implicit conversion

        // .. For all methods that take in grid points (instead of esgPoints)
        // .. the method will convert the point from cartesian domain to grid domain while
        // .. leaving all other methods unchanged.

        /// <summary>
        /// Calculates the value of the grid function at some point clearly defined in cartesian space.
        /// </summary>
        /// <param name="point">Point in cartesian domain</param>
        /// <returns>Value of point in cartesian domain</returns>
        public double CalcValue(esgPoint point)
        {
            return this.CalcValue(point.X, point.Y);
        }

        /// <summary>
        /// Calculates the index of the grid point that is closest to the translated point (that lies in cartesian space)
        /// </summary>
        /// <param name="point">Point in cartesian space to be translated</param>
        public void CalcClosestGridPoint(esgPoint point, out esgPoint closest, out Point indices)
        {
            // .. move point to grid
            double x = point.X;
            double y = point.Y;
            this.TransformToGrid(ref x, ref y);

            // Snaps in grid units and maps the integer indices back, so closest is the exact
            // grid-point position; throws ArgumentException for points outside the grid.
            int xi = 0;
            int yi = 0;
            this._CalcClosestGridPointLocal(x, y, ref xi, ref yi);

            // .. move point back from grid
            x = xi;
            y = yi;
            this.TransformFromGrid(ref x, ref y);

            closest = new esgPoint(x, y);
            indices = new Point(xi, yi);
        }

        /// <summary>
        /// Params move so the points match with the closest point on grid - as well as the ref point
        /// </summary>
        public Point CalcClosestGridPoint(ref double x, ref double y)
        {
            // Moves x and y into grid space, snaps them to the closest index and moves them back.
            this.TransformToGrid(ref x, ref y);

            int xi = 0;
            int yi = 0;
            this._CalcClosestGridPointLocal(x, y, ref xi, ref yi);

            x = xi;
            y = yi;
            this.TransformFromGrid(ref x, ref y);

            // Both refs now hold the snapped position instead of the input.
            return new Point(xi, yi);
        }

        /// <summary>
        /// Direct array read; indices outside the grid throw IndexOutOfRangeException.
        /// </summary>
        public bool ValueKnownAtIndex(Point point) // Big Hack as did not change point.ValueKnown() to ValueKnown(Point) - solution: use parameter count to no break callers.
        {
            return this._gridValueKnown[point.X, point.Y];
        }

        /// <summary>
        /// Unlike CalcClosestGridPoint, a position farther than the tolerance from every grid point
        /// throws ApplicationException here.
        /// </summary>
        public Point GetIndex(esgPoint point)
        {
            double x = point.X;
            double y = point.Y;
            this.TransformToGrid(ref x, ref y);
            return this._GetIndex(x, y);
        }

        public bool ValueKnown(esgPoint point)
        {
            return this.ValueKnown(point.X, point.Y);
        }

        /// <summary>
        /// Same tolerance rule; also true for points that SetUnknownValues filled.
        /// </summary>
        public bool ValueKnown(double x, double y)
        {
            this.TransformToGrid(ref x, ref y);
            return this._ValueKnownLocal(x, y);
        }

        public double CalcValue(PointD point)
        {
            return this.CalcValue(point.X, point.Y);
        }

        /// <summary>
        /// Throws ArgumentException outside the grid and does not check whether the corners are
        /// known.
        /// </summary>
        public double CalcValue(double x, double y)
        {
            this.TransformToGrid(ref x, ref y);
            return this._CalcValueLocal(x, y);
        }


        public PointD CalcGradient(esgPoint point)
        {
            return this.CalcGradient(point.X, point.Y);
        }

        public PointD CalcGradient(PointD point)
        {
            return this.CalcGradient(point.X, point.Y);
        }

        /// <summary>
        /// Interpolates the stored slopes, not the derivative of the values, so the result is zero
        /// until SetUnknownValues has finished.
        /// </summary>
        public PointD CalcGradient(double x, double y)
        {
            this.TransformToGrid(ref x, ref y);
            return this._CalcGradientLocaldc(x, y);
        }

        /// <summary>
        /// Same transform, but returns false instead of throwing when outside the grid.
        /// </summary>
        public bool CalcAll(double x, double y, ref double val, ref double dx, ref double dy)
        {
            this.TransformToGrid(ref x, ref y);
            return this._CalcAll(x, y, ref val, ref dx, ref dy);
        }

        /// <summary>
        /// The defaults require four known corners, none of them filled in by SetUnknownValues.
        /// </summary>
        public bool CanInterpolatePoint(double x, double y, bool allowCalculatedValues = false, bool allowUnknownValues = false)
        {
            this.TransformToGrid(ref x, ref y);
            return this._CanInterpolateGridPoint(x, y, allowCalculatedValues, allowUnknownValues);
        }

        public bool CanInterpolatePoint(esgPoint point, bool allowCalculatedValues = false, bool allowUnknownValues = false)
        {
            double x = point.X;
            double y = point.Y;
            this.TransformToGrid(ref x, ref y);
            return this._CanInterpolateGridPoint(x, y, allowCalculatedValues, allowUnknownValues);
        }

        #region Bitmap Methods

        public Bitmap BuildImage0To1Range(int width, int height, Func<double,Color> colorFunc, out Matrix2 transMatrix, bool useBorder = true)
        {
            // Rescales by the running range, read when each pixel is coloured, so the minimum maps
            // to 0 and the maximum to 1: with min 10 and max 30, 25 becomes 0.75. When all set
            // values are equal the denominator is 0 and the callback gets non-finite values.
            Func<double,Color> normFunc = v => colorFunc.Invoke((v - _minValue) / (_maxValue - _minValue));
            return BuildImage(width, height, normFunc, out transMatrix, useBorder);
        }
        public Bitmap BuildImage0To1RangeDirect(Func<double,Color > colorFunc, out Matrix2 transMatrix, bool useBorder = true)
        {
            Func<double,Color> normFunc = v => colorFunc.Invoke((v - _minValue) / (_maxValue - _minValue));
            return BuildImageDirect(normFunc, out transMatrix, useBorder);
        }


        /// <summary>
        /// Samples width by height evenly spaced positions across Bounds, corner pixels landing on
        /// the bounds corners, so it needs at least two pixels each way. A pixel is coloured only
        /// when its four corners are known (filled ones allowed) and, with useBorder and a border,
        /// the point lies inside it. transMatrix is the shift from the origin to the bounds
        /// bottom-left.
        /// </summary>
        public Bitmap BuildImage(int width, int height, Func<double, Color> colorFunc, out Matrix2 transMatrix, bool useBorder = true)
        {
            // .. transform from catesian to 0->1 image scale x and y

            transMatrix = this.Bounds.TransOriginToBoundsBL;       
            BitmapHelper bujHelper = new BitmapHelper(width, height);

            for (int xIndex = 0; xIndex < width; xIndex++)
            {
                for (int yIndex = height - 1; yIndex >= 0; yIndex--)
                {
                    // .. percentage of range for both i and j.
                    double xPerc = xIndex / (double)(width - 1);
                    // Image row 0 is the top, so yIndex 0 gives yPerc 1 and samples at Ymax; with
                    // width 101, xIndex 50 gives xPerc 0.5.
                    double yPerc = 1 - yIndex / (double)(height - 1); // .. need to flip y

                    // An offset from the origin, moved to bounds coordinates by transMatrix; this
                    // position then goes through the grid transform in CanInterpolatePoint and
                    // CalcValue.
                    esgPoint pixelUnitPosition = new esgPoint(xPerc * this.Bounds.Width, yPerc * this.Bounds.Height);
                    pixelUnitPosition.Transform(transMatrix);

                    // Set first so every rejected sample is left transparent.
                    bujHelper.SetPixel(xIndex, yIndex, Color.Transparent);

                    if (this.CanInterpolatePoint(pixelUnitPosition, true, false))
                    {
                        if (!useBorder || this._border == null || this._border.ContainsPoint(pixelUnitPosition))
                        {
                            bujHelper.SetPixel(xIndex, yIndex, colorFunc.Invoke(this.CalcValue(pixelUnitPosition)));
                        }
                    }
                }
            }

            return bujHelper.ToBitmap();
        }

        // .. new method - returns Grid Image - not same as rest of them - no need to call translation matrix to do manual calcs.
        public Bitmap BuildImageDirect(Func<double, Color> colorFunc, out Matrix2 transMatrix, bool useBorder = true)
        {
            // .. transform from catesian to 0->1 image scale x and y

            transMatrix = this.Bounds.TransOriginToBoundsBL;
            // One pixel per grid point, with no interpolation; grid point (xi, yi) maps to pixel
            // (xi, count - 1 - yi), so the top grid row is image row 0, and only points marked
            // known are coloured.
            BitmapHelper bujHelper = new BitmapHelper(this._numPointsX, this._numPointsY);

            foreach(Point a in AllGridIndices)
            {
                int xIndex = a.X;
                int yIndex = _numPointsY - 1 - a.Y;
                bujHelper.SetPixel(xIndex, yIndex, Color.Transparent);

                if(_gridValueKnown[a.X, a.Y])
                {
                    if (useBorder && Border != null)
                    {
                        // The border test runs in the caller's space, and a point on the outline
                        // within 0.1 passes too, so grid points lying on the edge are kept.
                        esgPoint pointInside = TransformFromGrid(a);
                        if (Border.ContainsPoint(pointInside) || Border.IsPointOnPolygonOutline(pointInside, 0.1))
                            bujHelper.SetPixel(xIndex, yIndex, colorFunc.Invoke(this._gridValues[a.X, a.Y]));
                    }
                    else
                        bujHelper.SetPixel(xIndex, yIndex, colorFunc.Invoke(this._gridValues[a.X, a.Y]));
                }

            }

            return bujHelper.ToBitmap();
        }
        #endregion

        #endregion



        #region nested type
        /// <summary>
        /// Stores the padded rectangle in the space the grid transform shifts from, with a
        /// translation to and from its bottom-left; counts and steps are read from the owning grid
        /// each time, so they always match it.
        /// </summary>
        public class GridBounds
        {
            double _xMin;
            double _yMin;
            double _xMax;
            double _yMax;
            InterpolationGrid _parent;

            Matrix2 _transToOrigin = new Matrix2();
            Matrix2 _transFromOrigin = new Matrix2();

            public GridBounds(InterpolationGrid parent, esgRectangle rect)
            {
                this._parent = parent;
                this._xMin = rect.BottomLeft.X;
                this._yMin = rect.BottomLeft.Y;
                this._xMax = rect.TopRight.X;
                this._yMax = rect.TopRight.Y;

                // _transToOrigin moves the bottom-left to (0,0); _transFromOrigin undoes that
                // shift and is what the bitmap builders hand back.
                this._transToOrigin.Translate((float)-this._xMin, (float)-this._yMin, System.Drawing.Drawing2D.MatrixOrder.Append);
                this._transFromOrigin = _transToOrigin.CloneInverse();
            }

            public GridBounds(InterpolationGrid parent, double xMin, double yMin, double xMax, double yMax)
            {
                this._parent = parent;
                this._xMin = xMin;
                this._yMin = yMin;
                this._xMax = xMax;
                this._yMax = yMax;

                this._transToOrigin.Translate((float)-this._xMin, (float)-this._yMin, System.Drawing.Drawing2D.MatrixOrder.Append);
                this._transFromOrigin = _transToOrigin.CloneInverse();
            }

            public int TotalPoints { get { return this.PointsX * this.PointsY; } }
            public int PointsX { get { return _parent._numPointsX; } }
            public int PointsY { get { return _parent._numPointsY; } }
            public double StepX { get { return _parent._spacingX; } }
            public double StepY { get { return _parent._spacingY; } }

            public double Width { get { return _xMax - _xMin; } }
            public double Height { get { return _yMax - _yMin; } }
            public double Xmin { get { return this._xMin; } }
            public double Ymin { get { return this._yMin; } }
            /// <summary>
            /// Rebuilt as Xmin + Width, which equals the stored maximum up to rounding.
            /// </summary>
            public double Xmax { get { return this._xMin + this.Width; } }
            public double Ymax { get { return this._yMin + this.Height; } }
            public esgPoint BottomLeft { get {return new esgPoint(this.Xmin,this.Ymin); } }
            public esgPoint TopRight { get { return new esgPoint(this._xMax, this._yMax); } }

            /// <summary>
            /// Both return clones, so the _transToGrid chain built from them cannot alter the
            /// stored matrices.
            /// </summary>
            public Matrix2 TransBoundsBLToOrigin { get { return this._transToOrigin.Clone(); } }
            public Matrix2 TransOriginToBoundsBL { get { return this._transFromOrigin.Clone(); } }
        }
        #endregion
    }
}
