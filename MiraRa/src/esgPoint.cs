/*
 * A mutable 2D point that can also be used as a vector, with an optional Z. It provides
 * arithmetic, projection by a distance and an angle in degrees, direction angles, scaling and
 * affine transforms, and conversion to and from System.Drawing points and text. NaN in X and Y
 * marks an empty point. Validate, which most constructors call, turns NaN X or Y into 0, so
 * esgPoint(bool), Invalidate, the X and Y setters and the string setters are the ways a point can
 * hold NaN. Equality and hashing use only X and Y. The text form "x,y!type" uses the neutral
 * number format and is read back by the XMLString setter and by TryParse.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

using MiraRa.ExpressionEvaluator;

namespace MiraRa
{
    [DebuggerDisplay("{X},{Y}")]
    public struct esgPoint : IEquatable<esgPoint>
    {
        #region Private variables
        private double _X;
        private double _Y;
        /// <summary>
        /// Z is NaN for points built from X and Y alone. The + and - operators and the projections
        /// build new points without it.
        /// </summary>
        private double _Z;
        /// <summary>
        /// Not compared by Equals or ==, and not passed on by + and -.
        /// </summary>
        public PointTypes PointType;
        #endregion

        #region Constructors
        /// <summary>
        /// Z starts as NaN, and Validate turns a NaN X or Y into 0, so new esgPoint(double.NaN, 1)
        /// is (0,1).
        /// </summary>
        public esgPoint(double X, double Y, PointTypes PointType = PointTypes.Vertex)
        {
            _X = X;
            _Y = Y;
            _Z = double.NaN;
            this.PointType = PointType;
            Validate();
        }

        public esgPoint(double X, double Y, double Z, PointTypes PointType = PointTypes.Vertex)
        {
            _X = X;
            _Y = Y;
            _Z = Z;
            this.PointType = PointType;
            Validate();
        }

        /// <summary>
        /// Because this calls Validate, copying an empty point gives (0,0) and not another empty
        /// point. CloneAndTransform and MirroredAroundY inherit this.
        /// </summary>
        public esgPoint(esgPoint copy)
        {
            _X = copy.X;
            _Y = copy.Y;
            _Z = copy.Z;
            PointType = copy.PointType;
            Validate();
        }

        /// <summary>
        /// The vector v, turned a quarter turn anticlockwise when perpendicular is set: (x, y)
        /// gives (-y, x).
        /// </summary>
        public esgPoint(esgPoint v, bool perpendicular)
            : this(perpendicular ? -v.Y : v.X, perpendicular ? v.X : v.Y)
        {
        }

        /// <summary>
        /// This is the only constructor that skips Validate, so true is the way to get a NaN
        /// (empty) point. False gives (0,0) with a NaN Z.
        /// </summary>
        public esgPoint(Boolean Empty)
        {
            PointType = PointTypes.Vertex;
            if (Empty)
            {
                _X = Double.NaN;
                _Y = Double.NaN;
                _Z = Double.NaN;
            }
            else
            {
                _X = 0;
                _Y = 0;
                _Z = Double.NaN;
            }
        }
        #endregion

        #region Static members
        public static esgPoint EmptyPoint
        {
            get { return (new esgPoint(true)); }
        }

        public static esgPoint Origin00
        {
            get { return (new esgPoint(0, 0)); }
        }

        /// <summary>
        /// Both X and Y must be NaN, while IsValid needs both to be non-NaN, so a point with only
        /// one NaN coordinate is neither empty nor valid.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return (Double.IsNaN(_X) && Double.IsNaN(_Y));
            }
        }
        #endregion

        #region Public properties

		[System.ComponentModel.Description("The horizontal location of the point.")]
		public double X
		{
			get
			{
				return _X;
			}
			set
			{
				_X = value;
			}
		}

        [System.ComponentModel.Description("The depth location of the point.")]
        public double Z
        {
            get
            {
                return _Z;
            }
            set
            {
                _Z = value;
            }
        }

		[System.ComponentModel.Description("The vertical location of the point.")]
		public double Y
		{
			get
			{
				return _Y;
			}
			set
			{
				_Y = value;
			}
		}

        [System.ComponentModel.Browsable(false)]
        public bool IsValid
        {
            get
            {
                return (!Double.IsNaN(_X) && !Double.IsNaN(_Y));
            }
        }

        #endregion

        #region IEquatable

        /// <summary>
        /// Plain double comparison on X and Y, so two empty points compare unequal because NaN
        /// never equals NaN.
        /// </summary>
        public bool Equals(esgPoint esgPoint)
        {
            return (this._X == esgPoint._X && this._Y == esgPoint._Y);
        }

        public static implicit operator esgPoint(PointF Value)
        {
            return (new esgPoint(Value.X, Value.Y, PointTypes.Vertex));

        }
        public static implicit operator PointF(esgPoint Value)
        {
            // The cast to float can lose precision on large or fine coordinates.
            return (new PointF((float)Value.X, (float)Value.Y));
        }

        public static implicit operator esgPoint(Point Value)
        {
            return (new esgPoint(Value.X, Value.Y, PointTypes.Vertex));
        }

        public static implicit operator Point(esgPoint Value)
        {
            // The int cast truncates toward zero: (2.7, -2.7) becomes (2, -2).
            return (new Point((int)Value.X, (int)Value.Y));
        }

        public static Boolean operator ==(esgPoint left, esgPoint right)
        {
            return (left.X == right.X && left.Y == right.Y);
        }

        public static Boolean operator !=(esgPoint left, esgPoint right)
        {
            return (!(left == right));
        }

        /// <summary>
        /// The result is always a Vertex with a NaN Z, whatever the operands carry.
        /// </summary>
        public static esgPoint operator -(esgPoint left, esgPoint right)
        {
            return (new esgPoint(left.X - right.X, left.Y - right.Y, PointTypes.Vertex));
        }

        public static esgPoint operator +(esgPoint left, esgPoint right)
        {
            return (new esgPoint(left.X + right.X, left.Y + right.Y, PointTypes.Vertex));
        }

        public override bool Equals(Object obj)
        {
            // A null or a value of another type gives false.
            if (!(obj is esgPoint))
                return (false);
            return (this.Equals((esgPoint)obj));
        }

        public override int GetHashCode()
        {
            // Uses the same X and Y that Equals compares, so equal points get equal hashes.
            return (_X.GetHashCode() + 29 * _Y.GetHashCode());
        }

        public override string ToString()
        {
            // Two decimals in the current culture, for display only; XMLString is the form that
            // can be read back.
            return String.Format("({0},{1})", _X.ToString("0.00"), _Y.ToString("0.00"));
        }
        #endregion

        #region Sposta

        /// <summary>
        /// Offset returns a new point and keeps this point's PointType. Move, below, changes this
        /// value in place, so calling it on a copy, such as a list element read through an indexer,
        /// leaves the stored point unchanged.
        /// </summary>
        public esgPoint Offset(esgPoint Point)
        {

            return new esgPoint(X + Point.X, Y + Point.Y, PointType);
        }

        public esgPoint Offset(double X,double Y)
        {
            return new esgPoint(_X + X, _Y + Y, PointType);
        }

        public void Move(esgPoint Point)
        {
            _X += Point.X;
            _Y += Point.Y;
        }

        public void Move(double DeltaX,double DeltaY)
        {
            _X += DeltaX; _Y += DeltaY;
        }

        /// <summary>
        /// Call this once per candidate point with the same ref variables. Each axis keeps the
        /// coordinate of the candidate closest to PointRef, and the tolerance shrinks to that
        /// distance. For example, with PointRef.X 10 and XTollerance 5, a point at X 12 sets XAlign
        /// to 12 and the tolerance to 2, and a later point at X 13 (distance 3) is ignored.
        /// </summary>
        public void AlignHelper(esgPoint PointRef, ref double XTollerance, ref double YTollerance, ref double XAlign, ref double YAlign)
        {
            double Tol = Math.Abs(PointRef.X - X);
            if (Tol < XTollerance)
            {
                XAlign = X;
                XTollerance = Tol;
            }
            Tol = Math.Abs(PointRef.Y - Y);
            if (Tol < YTollerance)
            {
                YAlign = Y;
                YTollerance = Tol;
            }
        }

        /// <summary>
        /// An optional "!n" suffix sets PointType. Each part around the comma goes through
        /// CalculatorService.Evaluate, so X and Y may be expressions, but the expressions cannot
        /// contain commas. Input without a comma fails on data[1].
        /// </summary>
        public static esgPoint Evaluate(string value)
        {
            var result = esgPoint.EmptyPoint;
            string[] data;
            if (value.Contains("!"))
            {
                data = value.Split('!');
                result.PointType = (PointTypes)int.Parse(data[1]);
                value = data[0];
            }
            data = value.Split(',');
            result.X = CalculatorService.Evaluate(data[0]);
            result.Y = CalculatorService.Evaluate(data[1]);
            return (result);
        } 

        /// <summary>
        /// The angle is in degrees, anticlockwise from +X with Y up. It is first brought into
        /// [0,360): -90 becomes 270 and 450 becomes 90. The four axis angles are then computed
        /// exactly instead of through cos and sin, so (1,1) projected 5 at 90 gives exactly (1,6).
        /// Those axis cases return Vertex, and only the general case uses the PointType argument.
        /// </summary>
        public esgPoint Project(double Distance, double Angle, PointTypes PointType = PointTypes.Vertex)
        {
            while (Angle >= 360) Angle -= 360;
            while (Angle < 0) Angle += 360;

            if (Angle == 0) return new esgPoint(this._X + Distance, this._Y, PointTypes.Vertex);
            if (Angle == 270) return new esgPoint(this._X, this._Y - Distance, PointTypes.Vertex);
            if (Angle == 180) return new esgPoint(this._X - Distance, this._Y, PointTypes.Vertex);
            if (Angle == 90) return new esgPoint(this._X, this._Y + Distance, PointTypes.Vertex);

            return (new esgPoint(_X + Distance * Math.Cos(Angle * Math.PI / 180),
                _Y + Distance * Math.Sin(Angle * Math.PI / 180), PointType));
        }

        public esgPoint Project(double Distance, esgPoint Towards, PointTypes PointType = PointTypes.Vertex)
        {
            // Angle(Towards) gives 360 when Towards lies straight along +X, and the loop below
            // turns that into 0 so the exact branch is taken. For example, from (0,0) towards
            // (3,4) at distance 5 the result is about (3,4).
            double angle = Angle(Towards);
            while (angle >= 360) angle -= 360;
            while (angle < 0) angle += 360;

            if (angle == 0) return new esgPoint(this._X + Distance, this._Y, PointTypes.Vertex);
            if (angle == 270) return new esgPoint(this._X, this._Y - Distance, PointTypes.Vertex);
            if (angle == 180) return new esgPoint(this._X - Distance, this._Y, PointTypes.Vertex);
            if (angle == 90) return new esgPoint(this._X, this._Y + Distance, PointTypes.Vertex);

            return (new esgPoint(_X + Distance * Math.Cos(angle * Math.PI / 180),
                _Y + Distance * Math.Sin(angle * Math.PI / 180), PointType));
        }

        /// <summary>
        /// Moves this point in place using the same normalization and exact axis cases, and leaves
        /// PointType unchanged.
        /// </summary>
        public void ProjectThis(double Distance, double Angle)
        {
            while (Angle >= 360) Angle -= 360;
            while (Angle < 0) Angle += 360;

            if (Angle == 0)
            {
                _X += Distance;
            }
            else if (Angle == 270)
            {
                _Y -= Distance;
            }
            else if (Angle == 180)
            {
                _X -= Distance;
            }
            else if (Angle == 90)
            {
                _Y += Distance;
            }
            else
            {
                _X += Distance * Math.Cos(Angle * Math.PI / 180);
                _Y += Distance * Math.Sin(Angle * Math.PI / 180);
            }
        }

        /// <summary>
        /// Unlike the instance overloads, there is no normalization here, so only exactly 0, 90,
        /// 180 and 270 take the exact path. An angle such as -90 or 450 goes through cos and sin
        /// and differs from the exact result only by rounding.
        /// </summary>
        public static esgPoint Project(double X, double Y, double Distance, double Angle, PointTypes PointType = PointTypes.Vertex)
        {
            if (Angle == 0) return new esgPoint(X + Distance, Y, PointTypes.Vertex);
            if (Angle == 180) return new esgPoint(X - Distance, Y, PointTypes.Vertex);
            if (Angle == 90) return new esgPoint(X, Y + Distance, PointTypes.Vertex);
            if (Angle == 270) return new esgPoint(X, Y - Distance, PointTypes.Vertex);
            return (new esgPoint(X + Distance * Math.Cos(Angle * Math.PI / 180),
                Y + Distance * Math.Sin(Angle * Math.PI / 180),PointType));
        }

        public static esgPoint Project(   esgPoint Point,double Distance, double Angle, PointTypes PointType = PointTypes.Vertex)
        {
            if (Angle == 0) return new esgPoint(Point.X + Distance, Point.Y, PointTypes.Vertex);
            if (Angle == 180) return new esgPoint(Point.X - Distance, Point.Y, PointTypes.Vertex);
            if (Angle == 90) return new esgPoint(Point.X, Point.Y + Distance, PointTypes.Vertex);
            if (Angle == 270) return new esgPoint(Point.X, Point.Y - Distance, PointTypes.Vertex);
            return (new esgPoint(Point.X + Distance * Math.Cos(Angle * Math.PI / 180),
                Point.Y + Distance * Math.Sin(Angle * Math.PI / 180),PointType));
        }

        public double Distance(esgPoint RefPoint)
        {
            return esgMath.Distance(this, RefPoint);
        }

        public double Distance(ref esgPoint RefPoint)
        {
            return esgMath.Distance(this, RefPoint);
        }

        /// <summary>
        /// The length of the point taken as a vector: (3,4) gives 5.
        /// </summary>
        public double DistanceFromOrigin()
        {
            return Math.Sqrt(X * X + Y * Y);
        }

        /// <summary>
        /// Angolo da RefPoint a this (rispetto all'orizzontale)
        /// </summary>
        /// <param name="RefPoint"></param>
        /// <returns></returns>
        public double Angle(ref esgPoint RefPoint)
        {
            // Returns the direction from this point towards RefPoint in [0,360]. Atan2 of the
            // absolute differences gives 0–90, and the quadrant tests then map it. For example,
            // with this at (0,0) and RefPoint at (-1,1), 45 becomes 180-45=135. A RefPoint
            // straight along +X gives 360 rather than 0, and a RefPoint equal to this gives 180.
            double angle;
            double dx = Math.Abs(_X - RefPoint.X);
            double dy = Math.Abs(_Y - RefPoint.Y);
            angle = 180 / Math.PI * Math.Atan2(dy, dx);
            if (RefPoint.X <= _X && RefPoint.Y >= _Y) angle = 180 - angle;
            else if (RefPoint.X <= _X && RefPoint.Y <= _Y) angle = 180 + angle;
            else if (RefPoint.X >= _X && RefPoint.Y <= _Y) angle = 360 - angle;

            return (angle);
        }

        public double Angle(esgPoint RefPoint)
        {
            double angle;
            double dx = Math.Abs(_X - RefPoint.X);
            double dy = Math.Abs(_Y - RefPoint.Y);
            angle = 180 / Math.PI * Math.Atan2(dy, dx);
            if (RefPoint.X <= _X && RefPoint.Y >= _Y) angle = 180 - angle;
            else if (RefPoint.X <= _X && RefPoint.Y <= _Y) angle = 180 + angle;
            else if (RefPoint.X >= _X && RefPoint.Y <= _Y) angle = 360 - angle;

            return (angle);
        }

        /// <summary>
        /// Angolo rispetto all'asse X
        /// </summary>
        public MathUtils.Angle AngleWithXAxisAngle => MathUtils.Angle.FromRadians(Math.Atan2(Y, X));

        /// <summary>
        /// Angolo rispetto all'asse X in gradi
        /// </summary>
        public double AngleWithXAxis => MathUtils.Angles.Degrees(Math.Atan2(Y, X));            

        /// <summary>
        /// This is the direction from this point to the origin, so (1,0) gives 180. AngleWithXAxis
        /// instead uses Atan2(Y, X), measured from the origin to the point.
        /// </summary>
        public double Angle()
        {
            return (Angle(new esgPoint(0, 0, PointTypes.Vertex)));
        }

        /// <summary>
        /// Validate point and if invalid sets 0
        /// </summary>
        public void Validate()
        {
            // Only X and Y are repaired, so Z may stay NaN.
            if (Double.IsNaN(_X))
                _X = 0;
            if (Double.IsNaN(_Y))
                _Y = 0;
        }

        public void Invalidate()
        {
            _X = Double.NaN;
            _Y = Double.NaN;
        }

        /// <summary>
        /// Edges count as inside. An empty point is never inside, because comparisons with NaN are
        /// false.
        /// </summary>
        public bool InRectangle(RectangleF rect)
        {
            return (_X >= rect.Left && _X <= rect.Right && _Y >= rect.Top && _Y <= rect.Bottom);
        }

        /// <summary>
        /// Scale point from reference point
        /// </summary>
        /// <param name="RefPoint"></param>
        /// <param name="ScaleX"></param>
        /// <param name="ScaleY"></param>
        public void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            // Each coordinate's distance from RefPoint is multiplied by its own factor. With
            // RefPoint (0,0), the point (2,3) and scales 2 and 0.5, the result is (4,1.5).
            if (_X != RefPoint.X) _X = RefPoint.X + (X - RefPoint.X) * ScaleX;
            if (_Y != RefPoint.Y) _Y = RefPoint.Y + (Y - RefPoint.Y) * ScaleY;
        }

        public void Transform(Matrix2 m)
        {
            // The elements are read as the affine matrix [a,b,c,d,e,f]: x' = a·x + c·y + e and y'
            // = b·x + d·y + f.
            double[] me = m._elements;
            // x' is held in a local because computing the new _Y still needs the old _X.
            var x = me[0] * _X + me[2] * _Y + me[4];
            _Y = me[1] * _X + me[3] * _Y + me[5];
            _X = x;
        }

        public esgPoint CloneAndTransform(Matrix2 m)
        {
            var c = new esgPoint(this);
            c.Transform(m);
            return c;
        }

        /// <summary>
        /// Reflects the point across the Y axis, so (2,3) becomes (-2,3).
        /// </summary>
        public esgPoint MirroredAroundY()
        {
            var c = new esgPoint(this);
            c.X = -c.X;
            return c;
        }

        public static bool ArePointsColinear(esgPoint a, esgPoint b, esgPoint c, double minArea = 0.001)
        {
            // calculate area of triangle
            if(Math.Abs((a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y)) / 2.0)  < minArea)
            {
                return (true);
            }

            return (false);
        }

        public double Dot(esgPoint p)
        {
            // (1,2)·(3,4) = 3+8 = 11.
            return (this.X * p.X + this.Y * p.Y);
        }

        #endregion        

        #region XML
        public string XMLString
        {
            get
            {
                // Always written with the "!type" suffix, holding PointType's integer value. Z is
                // not written.
                return $"{_X.ToString(esgMath.NeutralNumberFormat)},{_Y.ToString(esgMath.NeutralNumberFormat)}"
                    + $"!{(int)this.PointType}";
            }
            set
            {
                string[] data;
                if (value.Contains("!"))
                {
                    data = value.Split('!');
                    PointType = (PointTypes)int.Parse(data[1]);
                    // Any type value above 1 is read as Vertex, while a type that is not a number
                    // throws from int.Parse.
                    if ((int)PointType > 1) PointType = PointTypes.Vertex;
                    value = data[0];
                }
                data = value.Split(',');
                // Input that does not split into exactly two parts leaves X and Y unchanged. A
                // part that fails TryParse sets that coordinate to 0.
                if (data.Length == 2) //2D
                {
                    double.TryParse(data[0], System.Globalization.NumberStyles.Any, esgMath.NeutralNumberFormat, out _X);
                    double.TryParse(data[1], System.Globalization.NumberStyles.Any, esgMath.NeutralNumberFormat, out _Y);
                }
            }
        }

        internal string SVGString
        {
            get
            {
                // Unlike XMLString, this has no type suffix. The setter uses Parse, so bad numbers
                // throw, and it does not limit the type value.
                return String.Format("{0},{1}", _X.ToString(esgMath.NeutralNumberFormat), _Y.ToString(esgMath.NeutralNumberFormat));
            }
            set
            {
                string[] data;
                if (value.Contains("!"))
                {
                    data = value.Split('!');
                    PointType = (PointTypes)int.Parse(data[1]);
                    value = data[0];
                }
                data = value.Split(',');
                _X = Double.Parse(data[0], esgMath.NeutralNumberFormat);
                _Y = Double.Parse(data[1], esgMath.NeutralNumberFormat);
            }
        }

        public static esgPoint TryParse(string str)
        {
            // Starting from EmptyPoint means a string that is not "x,y", or whose type number
            // throws, comes back with NaN X and Y. Callers can detect this with IsEmpty.
            var result = EmptyPoint;
            try
            {
                result.XMLString = str;
            }
            catch
            {
            }
            return (result);
        }
        #endregion

        #region Conversioni
        public PointF ToPointF()
        {
            return (new PointF((float)X, (float)Y));
        }

        public static string BuildPointsString(IEnumerable<esgPoint> Points)
        {
            // Gives each point's XMLString, joined by ";".
            return (string.Join(";", Points.Select(p => p.XMLString)));
        }
        #endregion
    }
}
