/*
 * Describes the geometry and sampling of one phased-array beam in a 2D plane. The beam is a ray
 * from an origin point, with a gate that starts a given time along it and SampleCount samples
 * spaced SampleResolution_s apart. Times turn into millimetre distances as time_s * Velocity_m_s *
 * 1000, with no halving, and every sample point, distance and segment is measured along the stored
 * ray _ray. The origin-and-angle constructor and deserialization build _ray from Origin_mm and
 * Angle_deg. The ray constructor, and the With, WithOriginRay, Transformed, Mirrored and
 * WithOffsetX copies built on it, take the ray as given and derive the angle from it.
 */
using System;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using Newtonsoft.Json;
using System.Linq;

namespace AssistedAnalysis
{
    // 2D verze skupiny paprsků
    public class PAScanBeam2D
    {
        public ScanGain Gain { get; protected set; }

        /// <summary>
        /// Angle measured from the downward direction (0, -1), positive when the beam leans toward
        /// +X, so 0 points straight down and 45 gives direction (1, -1).
        /// </summary>
        public double Angle_deg { get; protected set; }

        public double SampleResolution_s { get; protected set; }

        public int SampleCount { get; protected set; }

        public double Velocity_m_s { get; protected set; }

        public string Identifier { get; protected set; }

        public VPoint2D Origin_mm { get; protected set; }

        /// <summary>
        /// Vzdálenost od počátku paprsku po začátek vyhodnocované části měření
        /// </summary>
        public double OriginToGate_s { get; protected set; }

        public double Delay { get; protected set; }

        /// <summary>
        /// Holds the beam line used by all geometry; as a private field it is not written by
        /// Json.NET by default, which is why OnDeserializedMethod rebuilds it.
        /// </summary>
        private VRay2D _ray;

        public bool IsValid => OriginRay_mm.IsValid && SampleCount > 0;

        public PAScanBeam2D()
        {
        }

        public PAScanBeam2D(VPoint2D Origin_mm, double Angle_deg, double GateStart_s, double SampleResolution_s, int SampleCount, string Identifier, double Delay, double Velocity_m_s, ScanGain Gain = null)
        {
            this.Origin_mm = Origin_mm;
            this.Angle_deg = Angle_deg;
            this.OriginToGate_s = GateStart_s;
            this.SampleResolution_s = SampleResolution_s;
            this.SampleCount = SampleCount;
            this.Identifier = Identifier;
            this.Delay = Delay;
            this.Velocity_m_s = Velocity_m_s;
            // A null gain is stored as ScanGain.Unknown, so Gain is never null after this
            // constructor.
            this.Gain = Gain ?? ScanGain.Unknown;
            SetRay();
        }

        public PAScanBeam2D(VRay2D ray, double GateStart_s, double SampleResolution_s, int SampleCount, string Identifier, double Delay, double Velocity_m_s, ScanGain Gain = null)
        {
            this.Origin_mm = ray.Point;

            // The angle to (0, -1) is unsigned, so the sign comes from the X component: direction
            // (-1, -1) gives 45 * -1 = -45 degrees, the same value SetRay would turn back into
            // that direction.
            int xMult = ray.Direction.X < 0 ? -1 : 1;
            this.Angle_deg = VVector2D.AngleBetween(ray.Direction, new VVector2D(0, -1)).Degrees * xMult;

            this.OriginToGate_s = GateStart_s;
            this.SampleResolution_s = SampleResolution_s;
            this.SampleCount = SampleCount;
            this.Identifier = Identifier;
            this.Delay = Delay;
            this.Velocity_m_s = Velocity_m_s;
            this.Gain = Gain ?? ScanGain.Unknown;

            // The ray is kept exactly as given instead of being rebuilt by SetRay, so its
            // direction survives unchanged and Angle_deg is only a derived description of it.
            _ray = ray;
        }

        private void SetRay()
        {
            // Y is fixed at -1, so this ray always points toward negative Y, while X = tan(angle)
            // tilts it; for example, 30 degrees gives about (0.577, -1), and angles near ±90 make
            // X grow without bound.
            VVector2D dirvec = new VVector2D(Angles.TanDeg(Angle_deg), -1);
            _ray = new VRay2D(new VPoint2D(Origin_mm.X, Origin_mm.Y), dirvec);
        }

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            // Only the public properties carry state through JSON, so the ray is recomputed from
            // Origin_mm and Angle_deg once Json.NET has filled them in.
            SetRay();
        }

        /// <summary>
        /// Each argument left null keeps the current value, and the copy goes through the ray
        /// constructor, so Angle_deg is re-derived from the ray.
        /// </summary>
        public PAScanBeam2D With(VRay2D? OriginRay_mm = null, double? GateStart_s = null, double? SampleResolution_s = null, int? SampleCount = null, string Identifier = null, double? Delay = null, double? Velocity_m_s = null, ScanGain Gain = null)
            => new PAScanBeam2D(OriginRay_mm ?? this.OriginRay_mm, GateStart_s ?? OriginToGate_s, SampleResolution_s ?? this.SampleResolution_s, SampleCount ?? this.SampleCount, Identifier ?? this.Identifier, Delay ?? this.Delay, Velocity_m_s ?? this.Velocity_m_s, Gain ?? this.Gain);

        public PAScanBeam2D WithOriginRay(VRay2D ray)
            => new PAScanBeam2D(ray, OriginToGate_s, SampleResolution_s, SampleCount, Identifier, Delay, Velocity_m_s, Gain);

        public double Angle_rad => Angles.Radians(Angle_deg);

        public double GateLength_s => SampleCount * SampleResolution_s;

        /// <summary>
        /// For example, 10e-6 s at 5900 m/s gives 10e-6 * 5900 * 1000 = 59 mm.
        /// </summary>
        public double OriginToGate_mm => OriginToGate_s * Velocity_m_s * 1000;

        public double GateLength_mm => GateLength_s * Velocity_m_s * 1000;

        public VPoint2D[] SamplePoints_mm()
        {
            return SampleDistancesFromOrigin_mm().Select(d => OriginRay_mm.PointAtDistance(d)).ToArray();
        }

        public VRay2D OriginRay_mm => _ray;

        public VRay2D GateRay_mm => OriginRay_mm.RayAtDistance(Velocity_m_s * OriginToGate_s * 1000);

        /// <summary>
        /// Ends OriginToGate_mm + GateLength_mm from the origin, which is one sample step past the
        /// last sample, since sample i lies at the gate start plus i steps.
        /// </summary>
        public LineSegment2D BeamSegment() => new LineSegment2D(Origin_mm, OriginRay_mm.PointAtDistance(GateLength_mm + OriginToGate_mm));

        /// <summary>
        /// The end point is measured from the origin, so it lies OriginToGate_mm + GateLength_mm
        /// along the beam.
        /// </summary>
        public LineSegment2D GateSegment() => new LineSegment2D(GateRay_mm.Point, OriginRay_mm.PointAtDistance(OriginToGate_mm + GateLength_mm));

        public double DistanceToTime(double dst_mm)
        {
            return ((dst_mm / 1000) / Velocity_m_s);
        }

        public PAScanBeam2D WithOffsetX(double offset_mm)
        {
            // Only the origin moves along X; the direction is kept, so the angle stays the same.
            return With(OriginRay_mm: new VRay2D(new VPoint2D(Origin_mm.X + offset_mm, Origin_mm.Y), OriginRay_mm.Direction));
        }

        public PAScanBeam2D Mirrored()
        {
            // The flipped ray is passed positionally as OriginRay_mm, and the new angle is
            // re-derived from the flipped direction.
            return With(OriginRay_mm.Transformed(Transformation2D.FlipX(0)));
        }

        /// <summary>
        /// Equals 1 / SampleResolution_s whenever SampleCount is non-zero; with SampleCount 0 it is
        /// 0 / 0, which is NaN.
        /// </summary>
        public double SamplingFrequency_hz => SampleCount / GateLength_s;

        public double[] SampleDistancesFromOrigin_mm()
        {
            double res_mm = Velocity_m_s * SampleResolution_s * 1000;
            double start = OriginToGate_mm;
            // Sample i lies at OriginToGate_mm + i * res_mm, so the first sample sits exactly at
            // the gate start.
            return Enumerable.Range(0, SampleCount).Select(i => start + res_mm * i).ToArray();
        }

        public double[] SampleDistancesFromGateStart_mm()
        {
            double res_mm = Velocity_m_s * SampleResolution_s * 1000;
            return Enumerable.Range(0, SampleCount).Select(i => res_mm * i).ToArray();
        }

        public double[] SampleTimesFromOrigin_s()
        {
            return Enumerable.Range(0, SampleCount).Select(i => OriginToGate_s + SampleResolution_s * i).ToArray();
        }

        public double SampleTimesFromOrigin_s(int sampleIndex)
        {
            return OriginToGate_s + SampleResolution_s * sampleIndex;
        }

        public double SampleTimesFromGate_s(int sampleIndex)
        {
            return SampleResolution_s * sampleIndex;
        }

        public double SampleResolution_mm => SampleResolution_s * Velocity_m_s * 1000;

        public VPoint2D SamplePosition(int sampleIndex)
        {
            // Gives the same point as SamplePoints_mm()[sampleIndex], but measured from the gate
            // ray; indices outside 0..SampleCount-1 are not rejected.
            return GateRay_mm.PointAtDistance(SampleResolution_mm * sampleIndex);
        }

        public VPoint2D SamplePointAtTimeFromOrigin_mm(double time_s)
        {
            double dist_mm = Velocity_m_s * time_s * 1000;
            LineSegment2D beamSeg = BeamSegment();
            // The distance becomes a fraction of the BeamSegment length that is handed to PointAt,
            // so the point is placed by interpolation along that segment.
            return beamSeg.PointAt(dist_mm / beamSeg.Length);
        }

        public VPoint2D SamplePointAtDistanceFromOrigin_mm(double dst_mm)
        {
            LineSegment2D beamSeg = BeamSegment();
            return beamSeg.PointAt(dst_mm / beamSeg.Length);
        }

        /// <summary>
        /// Index vzorku, odpovídající dané vzdálenosti od počátku paprsku
        /// </summary>
        /// <param name="forceValid">Pokud true, automaticky bude činit výsledek valdní, nastavením na 0 nebo (SampleCount - 1)</param>
        public int SampleIndex_DistanceFromOrigin(double distance_mm, bool forceValid = false)
        {
            double t = (distance_mm / 1000) / Velocity_m_s;
            return SampleIndex_TimeFromOrigin(t, forceValid);
        }

        /// <summary>
        /// Index vzorku, odpovídající danému času, relativně k počátku paprsku (architektura UT)
        /// </summary>
        /// <param name="forceValid">Pokud true, automaticky bude činit výsledek valdní, nastavením na 0 nebo (SampleCount - 1)</param>
        public int SampleIndex_TimeFromOrigin(double time_s, bool forceValid = false)
        {
            return SampleIndex_TimeFromGate(time_s - OriginToGate_s, forceValid);
        }

        /// <summary>
        /// Index vzorku, odpovídající danému času od začátku vyhodnocované části paprsku.
        /// </summary>
        /// <param name="forceValid">Pokud true, automaticky bude činit výsledek valdní, nastavením na 0 nebo (SampleCount - 1)</param>
        public int SampleIndex_TimeFromGate(double time_s, bool forceValid = false)
        {
            // Rounds to the nearest sample: with a 1e-7 s resolution, 2.6e-7 s gives 2.6, which
            // becomes 3. Exact halves follow Math.Round's default to-even rule, so 2.5 gives 2,
            // and a time before the gate gives a negative index.
            int idx = (int)Math.Round(time_s / SampleResolution_s);
            if (forceValid)
            {
                // With SampleCount 0 the outer Min wins and the result is -1.
                return Math.Min(Math.Max(0, idx), SampleCount - 1);
            }
            return idx;
        }

        /// <summary>
        /// Spočte, jaký čas odpovídá čas pro danou hloubku.
        /// </summary>
        public double DepthToTimeFromOrigin_s(double depth0_mm, double depth_mm)
        {
            double shift = (depth_mm - depth0_mm);
            // The beam is modelled as a segment 10000 mm long from the origin, so a depth line it
            // does not cross within that length yields NaN.
            LineSegment2D beamSegment = new LineSegment2D(OriginRay_mm.Point, OriginRay_mm.PointAtDistance(10000));
            InfiniteLine2D dline = InfiniteLine2D.Horizontal(shift);
            if (!Intersect2D.LineSegment_InfiniteLine(beamSegment, dline, out VPoint2D pt) )
            {
                return double.NaN;
            }
            // The straight-line distance from the origin to the crossing is turned into a one-way
            // time by DistanceToTime.
            double dst = pt.Distance(Origin_mm);
            return DistanceToTime(dst);
        }

        public PAScanBeam2D Transformed(Transformation2D xform)
        {
            // All timing and sampling values are kept; only the ray is transformed, and Angle_deg
            // follows from the new direction.
            return new PAScanBeam2D(OriginRay_mm.Transformed(xform), OriginToGate_s, SampleResolution_s, SampleCount, Identifier, Delay, Velocity_m_s, Gain);
        }
    }
}
