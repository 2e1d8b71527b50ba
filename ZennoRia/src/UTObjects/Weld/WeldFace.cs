/*
 * Describes one face of a weld bevel as a line segment that carries the settings a weld zone is
 * made from: a name prefix, a maximum zone length, a target point, a zone type, a side, and manual
 * and combinable flags. Transformed produces a moved or mirrored copy by passing every point
 * through one delegate and the side through another. ValuesEqual compares two faces field by
 * field, using a small distance tolerance for points.
 */
using System;
using MiraRa;

namespace ZennoRia.UTObjects.Weld
{
    public class WeldFace : esgLine
    {
        private string _name;
        private double _maxZoneLength;
        private esgPoint _target;
        private bool _manual;
        private WeldZone.ZoneTypes _type;
        private WeldZone.ZoneSides _side;
        /// <summary>
        /// Starts true, while Manual starts false; both keep these defaults unless a setter or
        /// Transformed changes them.
        /// </summary>
        private bool _combinable = true;


        /// <summary>
        /// Takes the target explicitly, for example a point already computed for a transformed
        /// face; Manual and Combinable keep their defaults.
        /// </summary>
        public WeldFace(esgPoint start, esgPoint end, string prefix, double maxZoneLength, esgPoint target, WeldZone.ZoneTypes type, WeldZone.ZoneSides side = WeldZone.ZoneSides.Left) : base(start, end)
        {
            this._name = prefix;
            this._maxZoneLength = maxZoneLength;
            this._target = target;
            this._type = type;
            this._side = side;
        }

        /// <summary>
        /// With no target supplied, the target defaults to the centre of the face. Faces are built
        /// for the left side; BuildWeldBevel sets the side of each face afterwards.
        /// </summary>
        public WeldFace(esgPoint start, esgPoint end, string prefix, double maxZoneLength, WeldZone.ZoneTypes type, WeldZone.ZoneSides side = WeldZone.ZoneSides.Left) : base(start, end)
        {
            this._name = prefix;
            this._maxZoneLength = maxZoneLength;
            this._type = type;
            this._side = side;
            // A separate line is built only to read its Center, and that point becomes the target.
            var temp = new esgLine(start, end);
            this._target = temp.Center;
        }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public esgPoint Target
        {
            get { return this._target; }
            set { this._target = value; }
        }

        public double MaxZoneLength
        {
            get { return this._maxZoneLength; }
            set { this._maxZoneLength = value; }
        }

        public bool Combinable
        {
            get { return this._combinable; }
            set { this._combinable = value; }
        }

        public bool Manual
        {
            get { return this._manual; }
            set { this._manual = value; }
        }

        public WeldZone.ZoneTypes Type
        {
            get { return this._type; }
            set { this._type = value; }
        }

        public WeldZone.ZoneSides Side
        {
            get { return _side; }
            set { _side = value; }
        }

        public WeldFace Transformed(Func<esgPoint, esgPoint> pointTransform, Func<WeldZone.ZoneSides, WeldZone.ZoneSides> sideTransform)
        {
            // The target goes through the same delegate as the endpoints, so it keeps its place
            // relative to the face; the name, length limit and type are copied unchanged.
            var f = new WeldFace(
                pointTransform(this.StartPoint),
                pointTransform(this.EndPoint),
                this._name,
                this.MaxZoneLength,
                pointTransform(this._target),
                this.Type,
                sideTransform(this._side)
                );
            // The constructor takes neither flag, so both are copied after construction; without
            // this the copy would lose Manual and fall back to combinable.
            f._manual = this._manual;
            f._combinable = this._combinable;
            return f;
        }

        /// <summary>
        /// Points count as equal when they are closer than 0.00001, so small rounding from
        /// transforms does not make otherwise identical faces differ.
        /// </summary>
        static bool PointsEqual(esgPoint p1, esgPoint p2, double tol = 0.00001)
        {
            return p1.Distance(p2) < tol;
        }

        public bool ValuesEqual(WeldFace other)
        {
            return ValuesEqual(this, other);
        }

        /// <summary>
        /// A null on either side gives false, so two nulls are not equal. Points use the tolerance,
        /// while the maximum zone length uses exact floating-point equality.
        /// </summary>
        static bool ValuesEqual(WeldFace a, WeldFace b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            if (!PointsEqual(a.Start, b.Start)) return false;
            if (!PointsEqual(a.End, b.End)) return false;
            if (a._name != b._name) return false;
            if (a._type != b._type) return false;
            if (a._side != b._side) return false;
            if (a._manual != b._manual) return false;
            if (a._combinable != b._combinable) return false;
            if (!PointsEqual(a._target, b._target)) return false;
            if (a._maxZoneLength != b._maxZoneLength) return false;
            return true;
        }

    }
}
