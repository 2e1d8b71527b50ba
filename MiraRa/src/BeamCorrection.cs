using System;
using System.Collections.Generic;

namespace MiraRa
{
    /// <summary>
    /// How a traced beam is corrected against the straight-line model of a wedge: ExitDelta is how
    /// far the real exit segment lies from the straight line (mm), ExitDeflection how much its angle
    /// differs (degrees). ObjectSettings holds per-graphic settings, such as whether a graphic's
    /// ray-trace black box is used.
    /// </summary>
    public class BeamCorrection
    {
        public double ExitDelta { get; }
        public double ExitDeflection { get; }

        /// <summary>
        /// Added to the angle of the third segment of a traced beam.
        /// </summary>
        public double Depth3AngleOffset { get; set; }

        public Dictionary<esgGraphic, object> ObjectSettings { get; } = new Dictionary<esgGraphic, object>();

        public BeamCorrection() : this(0, 0)
        {
        }

        public BeamCorrection(double exitDelta, double exitDeflection)
        {
            ExitDelta = exitDelta;
            ExitDeflection = exitDeflection;
        }

        public bool HasSetting<T>(esgGraphic graphic) =>
            graphic != null && ObjectSettings.TryGetValue(graphic, out var setting) && setting is T;

        /// <summary>
        /// Compares the real last segment of a beam with the straight line from its source:
        /// the deflection is the angle from the line to the segment (folded into -180..180) and the
        /// delta the distance of the segment's start from the line.
        /// </summary>
        public static BeamCorrection MakeCorrection(esgLine straightLine, esgLine finalBeamSegment)
        {
            var deflection = finalBeamSegment.Angle - straightLine.Angle;
            while (deflection > 180) deflection -= 360;
            while (deflection <= -180) deflection += 360;
            var start = finalBeamSegment.Start;
            var delta = straightLine.ClosestPointToLine(start).Distance(start);
            return new BeamCorrection(delta, deflection);
        }
    }
}
