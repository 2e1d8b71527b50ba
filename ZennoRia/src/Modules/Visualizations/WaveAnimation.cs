using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MiraRa;

namespace ZennoRia.Modules.Visualizations
{
    /// <summary>
    /// The wave leaving a phased array, frame by frame: each element fires after its delay, and
    /// at each moment the wave front is where every element's sound has got to along its beam
    /// path. The animation control plays it, from 0 to the time the last sound reaches the end of
    /// its path, in µs.
    /// </summary>
    public class WaveAnimation : BeamPathVisualizationBase, IAnimatedObject
    {
        const int Frames = 200;
        const double PlaySeconds = 4;
        const double PointRadius = 0.4;

        public override bool IsAnimation()
        {
            return true;
        }

        public override void _Run()
        {
            _worker.Setup(1);
            Controller.View.Invoke(new Action(() => Controller._AnimationControl.AnimatedObject = this));
            UpdatePosition(0, StartPosition, false);
            _worker.CompletedOperation();
        }

        public double StartPosition => 0;

        public double EndPosition => _pathsAndDelays.Count == 0 ? 0 : _pathsAndDelays.Max(kv => kv.Value + SegmentTimes(kv.Key).Sum());

        public int NumFrames => Frames;

        public string PositionUnits => "µs";

        /// <summary>
        /// Simulated time per second of play: the whole wave plays in PlaySeconds.
        /// </summary>
        public double Speed => (EndPosition - StartPosition) / PlaySeconds;

        public string SpeedUnits => "µs/s";

        /// <summary>
        /// Travel time of each segment: its length over its own velocity (kept on its end node), or
        /// the node's own time for a curved segment.
        /// </summary>
        static List<double> SegmentTimes(BeamNodePath path)
        {
            var times = new List<double>();
            for (int i = 0; i < path.NumSegments; i++)
                times.Add(path.CalcTravelTime(new[] { i }));
            return times;
        }

        /// <summary>
        /// Where the sound of one element is at the given time, or null before it fires or after
        /// it has left its path.
        /// </summary>
        static esgPoint? PointAtTime(BeamNodePath path, double delay, double time)
        {
            double elapsed = time - delay;
            if (elapsed < 0) return null;
            var times = SegmentTimes(path);
            for (int i = 0; i < times.Count; i++)
            {
                if (elapsed <= times[i] && times[i] > 0)
                {
                    esgLine segment = path.getSegmentLine(i);
                    return segment.PointAlongLine(segment.Length * elapsed / times[i]);
                }
                elapsed -= times[i];
            }
            return null;
        }

        /// <summary>
        /// Draws the wave front at the given time: a dot where each element's sound is, joined in
        /// element order.
        /// </summary>
        public void UpdatePosition(int frameIndex, double position, bool playing)
        {
            var front = _pathsAndDelays
                .Select(kv => PointAtTime(kv.Key, kv.Value, position))
                .Where(p => p.HasValue)
                .Select(p => p.Value)
                .ToList();

            _myTempLayer = new esgLayer("");
            if (front.Count > 1)
            {
                var line = new esgPolyline(front.First());
                foreach (var p in front.Skip(1)) line.AddPoint(p);
                line.LineStyle = new Pen(Color.Red, 2);
                line.Snappable = false;
                _myTempLayer.Add(line);
            }
            foreach (var p in front)
            {
                var dot = new esgCircle(p, PointRadius);
                dot.LineStyle = new Pen(Color.Red);
                dot.FillStyle = new SolidBrush(Color.Red);
                dot.Snappable = false;
                _myTempLayer.Add(dot);
            }
            RenderComplete();
        }
    }
}
