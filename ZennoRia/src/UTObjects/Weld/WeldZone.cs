/*
 * Models one weld zone as a face line anchored to a target point, where the target, zone type,
 * angle and length together decide where the face lies. The setters for target, angle, length and
 * type each call UpdateFaceFromTarget, which rebuilds the face ends from the target so the face
 * follows its anchor; name, side and manual are stored without moving anything. Read-only
 * properties derive height, depth and inch values from the face, and the label properties format
 * them to two decimals in the preferred units. BuildXMLNode writes the zone as attributes and
 * XMLNodeLoad restores it, while Transformed and Mirrored produce moved copies.
 */
using System;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using MathUtils;


namespace ZennoRia.UTObjects.Weld
{
    public class WeldZone
    {
        private string _name;
        private esgLine _face;
        private esgPoint _target;
        private ZoneTypes _type;
        private ZoneSides _side;
        private bool _manual;

        /// <summary>
        /// The default zone is a symmetric Fill with an empty name and a default-constructed face
        /// and target, which gives XMLNodeLoad objects to write into.
        /// </summary>
        public WeldZone()
        {
            this._name = "";
            this._face = new esgLine();
            this._target = new esgPoint();
            this._type = ZoneTypes.Fill;
            this._side = ZoneSides.Symmetric;
        }

        public WeldZone(string name, esgLine face, ZoneTypes type, esgPoint target, ZoneSides side)
        {
            this._name = name;
            this._face = face;
            this._type = type;
            this._target = target;
            this._side = side;
        }

        public WeldZone(string name, esgLine face, ZoneTypes type, esgPoint target, ZoneSides side, bool manual)
        {
            this._name = name;
            this._face = face;
            this._type = type;
            this._target = target;
            this._side = side;
            this._manual = manual;
        }

        /// <summary>
        /// Points count as equal when they are closer than 0.00001.
        /// </summary>
        static bool PointsEqual(esgPoint p1, esgPoint p2, double tol = 0.00001)
        {
            return p1.Distance(p2) < tol;
        }

        public bool ValuesEqual(WeldZone other)
        {
            return ValuesEqual(this, other);
        }

        /// <summary>
        /// Checks type and name before the geometry, then side and Manual. Two nulls count as
        /// unequal.
        /// </summary>
        static bool ValuesEqual(WeldZone a, WeldZone b)
        {
            if (a == null || b == null) return false;
            if (a._type != b._type) return false;
            if (a._name != b._name) return false;
            if (!PointsEqual(a._face.Start, b._face.Start)) return false;
            if (!PointsEqual(a._face.End, b._face.End)) return false;
            if (!PointsEqual(a._target, b._target)) return false;
            if (a._side != b._side) return false;
            if (a._manual != b._manual) return false;
            return true;
        }

        /// <summary>
        /// Builds a new face line from the transformed endpoints, so the copy never shares its face
        /// with the original. The constructor stores values directly, so UpdateFaceFromTarget is
        /// not run.
        /// </summary>
        public WeldZone Transformed(Func<esgPoint, esgPoint> pointTransform, Func<ZoneSides, ZoneSides> sideTransform)
        {
            var z = new WeldZone(
                this._name,
                new esgLine(
                    pointTransform(this._face.Start),
                    pointTransform(this._face.End)),
                this._type,
                pointTransform(this._target),
                sideTransform(this._side),
                this._manual
                );
            return z;
        }

        public WeldZone Mirrored()
        {
            // Mirroring around the Y axis turns a left-side zone into a right-side one, so the
            // sides are swapped along with the points.
            return this.Transformed(p => p.MirroredAroundY(), MirrorSidesTransform);
        }

        /// <summary>
        /// Symmetric is its own mirror image and is returned unchanged.
        /// </summary>
        public static ZoneSides MirrorSidesTransform(ZoneSides side)
        {
            if (side == ZoneSides.Left)
                return ZoneSides.Right;
            else if (side == ZoneSides.Right)
                return ZoneSides.Left;
            else
                return side;
        }


        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public esgLine Face
        {
            get { return this._face; }
            set { this._face = value; }
        }

        public esgPoint Target
        {
            get { return this._target; }
            set
            {
                // Moving the target moves the whole face with it and keeps the current angle and
                // length.
                this._target = value;
                this.UpdateFaceFromTarget();
            }
        }

        public double TargetX
        {
            get { return this._target.X; }
            set
            {
                // Changes the stored point in place, then rebuilds the face around it.
                this._target.X = value;
                this.UpdateFaceFromTarget();
            }
        }

        public double TargetY
        {
            get { return this._target.Y; }
            set
            {
                this._target.Y = value;
                this.UpdateFaceFromTarget();
            }
        }

        public double Angle
        {
            // Reports the face angle minus 90: a face at 120 degrees reads as 30.
            get { return this._face.Angle - 90; }
            set
            {
                // Rotates by the difference from the current angle. Going from 30 to 45 gives an
                // angleChange of -15, which is passed as a clockwise rotation about the target.
                // The face is then rebuilt so its ends are placed again from the target.
                var angleChange = this.Angle - value;
                this._face.Rotate(this._target, angleChange, ArcDirections.Clockwise);
                this.UpdateFaceFromTarget();
            }
        }


        public double Length
        {
            get { return this._face.Length; }
            set
            {
                // The face length is set first because UpdateFaceFromTarget reads Length to place
                // the ends.
                this._face.Length = value;
                this.UpdateFaceFromTarget();
            }
        }

        public double LengthIN
        {
            get
            {
                // Divides by 25.4, so a length of 50.8 gives 2.
                return this.Length / 25.4f;
            }
        }

        public float Height
        {
            get
            {
                // Vertical extent of the face, End.Y minus Start.Y, so it is negative when the end
                // lies below the start.
                return (float)(this._face.End.Y - this._face.Start.Y);
            }
        }

        public float HeightIN
        {
            get
            {
                return this.Height / 25.4f;
            }
        }

        public float Depth
        {
            get
            {
                // Taken from the start point only, as its distance from Y = 0.
                return (float)Math.Abs(this._face.Start.Y);
            }
        }

        public float DepthIN
        {
            get
            {
                return this.Depth / 25.4f;
            }
        }

        public string AngleLabel
        {
            get
            {
                // Shows the angle without its sign, so angles of -30 and 30 both read 30.00.
                return $"{Math.Abs(this.Angle):F2}";
            }
        }

        public string LengthLabel
        {
            get
            {
                var l = this.Length;
                // Options are read on every call, so labels follow a change of preferred units
                // without any change to the zone.
                if (Controller.Options.PreferedUnits() == ValueScaleUnit.IN)
                    l = this.LengthIN;
                return $"{l:F2}";
            }
        }

        public string HeightLabel
        {
            get
            {
                var h = this.Height;
                if (Controller.Options.PreferedUnits() == ValueScaleUnit.IN)
                    h = this.HeightIN;
                return $"{ h:F2}";
            }
        }

        public string DepthLabel
        {
            get
            {
                var d = this.Depth;
                if (Controller.Options.PreferedUnits() == ValueScaleUnit.IN)
                    d = this.DepthIN;
                return $"{ d:F2}";
            }
        }

        public string TargetXLabel
        {
            get
            {
                // X is shown without its sign, so targets at X -3 and 3 both read 3.00.
                return $"{ Math.Abs(this._target.X):F2}";
            }
        }

        public string TargetYLabel
        {
            get
            {
                return $"{this._target.Y:F2}";
            }
        }
        public bool Manual
        {
            get { return this._manual; }
            set { this._manual = value; }
        }

        public ZoneTypes Type
        {
            get { return this._type; }
            set
            {
                // The type decides where the target sits on the face, so changing it moves the
                // face ends.
                this._type = value;
                this.UpdateFaceFromTarget();
            }
        }

        public ZoneSides Side
        {
            get { return this._side; }
            // Side is stored only; the face is not rebuilt.
            set { this._side = value; }
        }

        private void UpdateFaceFromTarget()
        {
            // Angle and length are read from the current face before its ends are overwritten,
            // because both are derived from the face.
            double rot = this.Angle;
            var l = this.Length;

            // UpperFill: the face ends at the target, and its start is placed a full length away
            // along rot - 90.
            if (this._type == ZoneTypes.UpperFill)
            {
                this._face.Start = this._target.Project(l, rot - 90);
                this._face.End = this._target;
            }
            else if (this._type == ZoneTypes.Root)
            {
                // Root: the face starts at the target and reaches a full length along rot + 90.
                this._face.Start = this._target;
                this._face.End = this._target.Project(l, rot + 90);
            }
            else
            {
                // All other types centre the face on the target: with length 10, each end is
                // placed 5 away, one along rot - 90 and one along rot + 90.
                this._face.Start = this._target.Project(l / 2, rot - 90);
                this._face.End = this._target.Project(l / 2, rot + 90);
            }
        }

        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            var child = doc.CreateElement("Zone");
            sytarexXML.AddAttribute(child, "Name", this._name);
            sytarexXML.AddAttribute(child, "Face", this._face.XMLString);
            sytarexXML.AddAttribute(child, "Target", this._target.XMLString);
            sytarexXML.AddAttribute(child, "Type", this._type.ToString());
            sytarexXML.AddAttribute(child, "Side", this._side.ToString());
            sytarexXML.AddAttribute(child, "Manual", this._manual);
            // Angle, length, height and depth are written as derived values; XMLNodeLoad does not
            // read them back, since the face and target already hold the geometry.
            sytarexXML.AddAttribute(child, "Angle", this.Angle);
            sytarexXML.AddAttribute(child, "Length", this.Length);
            sytarexXML.AddAttribute(child, "Height", this.Height);
            sytarexXML.AddAttribute(child, "Depth", this.Depth);
            return child;
        }

        public void XMLNodeLoad(XmlElement Node)
        {
            _name = Node.GetAttribute("Name");
            _manual = Node.GetAttributeBool("Manual");
            // The face and target are filled in place, so they must already exist, as the default
            // constructor ensures.
            _face.XMLString = Node.GetAttribute("Face");
            _target.XMLString = Node.GetAttribute("Target");
            // If the attribute is missing or unknown, TryParse stores the enum default, Root for
            // the type and Left for the side, rather than keeping the previous value.
            Enum.TryParse(Node.GetAttribute("Type"), out _type);
            Enum.TryParse(Node.GetAttribute("Side"), out _side);           

        }


        public enum ZoneSides
        {
            Left,
            Right,
            Symmetric
        }

        public enum ZoneTypes
        {
            Root,
            HotPass,
            Fill,
            RootFill,
            UpperFill,
            Volumetric,
            VolumetricRoot,
        }
    }
}
