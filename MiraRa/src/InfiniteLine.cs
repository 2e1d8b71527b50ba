namespace MiraRa
{
    /// <summary>
    /// A line through Start and End that runs on past the ends named by Extensions: past both for
    /// Both, past End only for StraightLineRay (a ray from Start through End). Points beyond an
    /// extended end count as on the segment, so intersections with it find them.
    /// </summary>
    public class InfiniteLine : esgLine
    {
        public LineExtensions Extensions;

        public InfiniteLine(esgLine line, LineExtensions Extensions) : base(line.Start, line.End, line.Category)
        {
            this.Extensions = Extensions;
        }

        /// <summary>
        /// The X axis, infinite both ways.
        /// </summary>
        public static InfiniteLine XAxis()
        {
            return new InfiniteLine(new esgLine(0, 0, 1, 0), LineExtensions.Both);
        }

        public override bool OnSegment(ref esgPoint ThePoint, double Tolerance = (double)0.1f)
        {
            if (!OnLine(ref ThePoint, Tolerance)) { return false; }

            // Position along the line: 0 at Start, 1 at End.
            double dx = End.X - Start.X;
            double dy = End.Y - Start.Y;
            double lengthSquared = dx * dx + dy * dy;
            if (lengthSquared == 0) { return base.OnSegment(ref ThePoint, Tolerance); }
            double t = ((ThePoint.X - Start.X) * dx + (ThePoint.Y - Start.Y) * dy) / lengthSquared;

            if (t < 0 && (Extensions & LineExtensions.Start) != LineExtensions.Start) { return base.OnSegment(ref ThePoint, Tolerance); }
            if (t > 1 && (Extensions & LineExtensions.End) != LineExtensions.End) { return base.OnSegment(ref ThePoint, Tolerance); }
            return true;
        }
    }
}
