using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace TelmeTra
{
    /// <summary>
    /// Draws A-scan traces: amplitude (percent of screen height) against time of flight in µs,
    /// or against distance when TimeDistanceMode is Distance (half the two-way time past the zero
    /// offset, times the velocity, in mm or inches). Each trace is amplified by Gain less the gain
    /// already in its data, optionally rectified, cut to zero below the grass level, zoomed by
    /// ScaleX and ScaleY and clipped to Min..Max. A trace's gate is drawn as a bar.
    /// </summary>
    public class AScanVisualizer : UserControl
    {
        private Dictionary<AScanData, Color> _traces = new Dictionary<AScanData, Color>();
        private readonly Timer _refreshTimer = new Timer();

        public AScanVisualizer()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            _refreshTimer.Interval = 100;
            _refreshTimer.Tick += (s, e) => Invalidate();
        }

        [DefaultValue(20f)]
        public float Gain { get; set; } = 20f;
        /// <summary>
        /// Grass cut-off, percent of screen height: lower amplitudes are drawn as 0.
        /// </summary>
        [DefaultValue(5f)]
        public float Grass { get; set; } = 5f;
        public double DataSourceGain { get; set; } = 0;
        public bool Rectified { get; set; } = false;
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Min { get; set; } = 0f;
        public float Max { get; set; } = 1f;
        public bool ShowGridX { get; set; } = true;
        public bool ShowGridY { get; set; } = true;
        public SmoothingMode SmoothingMode { get; set; } = SmoothingMode.AntiAlias;
        public AScanTimeDistanceModes TimeDistanceMode { get; set; } = AScanTimeDistanceModes.Time;
        public bool UseInches { get; set; } = false;
        /// <summary>
        /// Sound velocity for the distance axis, mm/µs.
        /// </summary>
        public double Velocity { get; set; } = 0;
        public double ZeroOffset_ns { get; set; } = 0;
        public Padding ChartMargin { get; set; } = new Padding(40, 20, 15, 40);

        /// <summary>
        /// Repaints every AutoRefreshInterval milliseconds while set.
        /// </summary>
        public bool AutoRefresh
        {
            get { return _refreshTimer.Enabled; }
            set { _refreshTimer.Enabled = value; }
        }

        public int AutoRefreshInterval
        {
            get { return _refreshTimer.Interval; }
            set { _refreshTimer.Interval = Math.Max(1, value); }
        }

        public void SetProperties(AScanVisualizerSettings settings)
        {
            Gain = settings.Gain;
            Grass = settings.GrassCutOff;
            TimeDistanceMode = settings.AScanTimeDistanceMode;
            ShowGridX = settings.ShowGridX;
            ShowGridY = settings.ShowGridY;
            DataSourceGain = settings.DataSourceGain;
            Min = settings.Min;
            Max = settings.Max;
            Rectified = settings.Rectified;
            ScaleX = settings.ScaleX;
            ScaleY = settings.ScaleY;
            Velocity = settings.Velocity_mm_per_us;
            ZeroOffset_ns = settings.ZeroOffset_ns;
            UseInches = settings.UseInches;
            Invalidate();
        }

        public void Render(AScanData data, Color color)
        {
            Render(new Dictionary<AScanData, Color> { { data, color } });
        }

        public void Render(Dictionary<AScanData, Color> traces)
        {
            _traces = new Dictionary<AScanData, Color>(traces);
            Invalidate();
        }

        /// <summary>
        /// Zooms the amplitude so the highest shown peak reaches the top, and resets the time zoom.
        /// </summary>
        public void FitSignal()
        {
            ScaleY = 1f;
            float peak = _traces.Keys.SelectMany(t => t.Samples).Select(v => Math.Abs(Amplitude(v))).DefaultIfEmpty(0f).Max();
            if (peak > 0) ScaleY = Max / peak;
            ScaleX = 1f;
            Invalidate();
        }

        /// <summary>
        /// A sample as shown, before the zoom: amplified, rectified if set, zero below the grass.
        /// </summary>
        float Amplitude(float sample)
        {
            double a = sample * Math.Pow(10, (Gain - DataSourceGain) / 20.0);
            if (Rectified) a = Math.Abs(a);
            if (Math.Abs(a) * 100 < Grass) a = 0;
            return (float)a;
        }

        /// <summary>
        /// Horizontal axis value of a two-way time in ns: µs, or the one-way distance in mm (or
        /// inches).
        /// </summary>
        double AxisValue(double time_ns)
        {
            double t_us = (time_ns - ZeroOffset_ns) / 1000.0;
            if (TimeDistanceMode == AScanTimeDistanceModes.Time) return t_us;
            double mm = t_us * Velocity / 2.0;
            return UseInches ? mm / 25.4 : mm;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode;
            var plot = new Rectangle(ChartMargin.Left, ChartMargin.Top,
                Math.Max(1, ClientSize.Width - ChartMargin.Horizontal), Math.Max(1, ClientSize.Height - ChartMargin.Vertical));
            g.FillRectangle(Brushes.White, plot);

            int length = _traces.Keys.Select(t => t.Samples.Length).DefaultIfEmpty(0).Max();
            double start_ns = ZeroOffset_ns;
            double end_ns = ZeroOffset_ns + Math.Max(1, (length - ZeroOffset_ns) / Math.Max(ScaleX, 1e-6f));
            float range = Max - Min == 0 ? 1 : Max - Min;

            float X(double time_ns) => (float)(plot.Left + (time_ns - start_ns) / (end_ns - start_ns) * plot.Width);
            float Y(float amplitude) => plot.Bottom - (Math.Max(Min, Math.Min(Max, amplitude)) - Min) / range * plot.Height;

            using (var gridPen = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot })
            using (var font = new Font(Font.FontFamily, 7f))
            {
                for (int i = 0; i <= 10; i++)
                {
                    float x = plot.Left + plot.Width * i / 10f;
                    float y = plot.Bottom - plot.Height * i / 10f;
                    if (ShowGridX) g.DrawLine(gridPen, x, plot.Top, x, plot.Bottom);
                    if (ShowGridY) g.DrawLine(gridPen, plot.Left, y, plot.Right, y);
                    double axis = AxisValue(start_ns + (end_ns - start_ns) * i / 10.0);
                    g.DrawString(axis.ToString("0.#"), font, Brushes.Black, x - 8, plot.Bottom + 3);
                    g.DrawString(((Min + range * i / 10f) * 100).ToString("0"), font, Brushes.Black, 2, y - 6);
                }
                string unit = TimeDistanceMode == AScanTimeDistanceModes.Time ? "µs" : UseInches ? "in" : "mm";
                g.DrawString(unit, font, Brushes.Black, plot.Right - 12, plot.Bottom + 15);
            }
            g.DrawRectangle(Pens.Black, plot);

            g.SetClip(plot);
            foreach (var trace in _traces)
            {
                var samples = trace.Key.Samples;
                if (samples.Length < 2) continue;
                // At most about two points per pixel are drawn; each keeps the largest amplitude
                // of the samples it stands for, so short peaks are not lost.
                int step = Math.Max(1, (int)((end_ns - start_ns) / Math.Max(1, plot.Width * 2)));
                var points = new List<PointF>();
                for (int i = Math.Max(0, (int)start_ns); i < samples.Length && i <= end_ns; i += step)
                {
                    float a = 0;
                    for (int j = i; j < Math.Min(samples.Length, i + step); j++)
                    {
                        float v = Amplitude(samples[j]) * ScaleY;
                        if (Math.Abs(v) > Math.Abs(a)) a = v;
                    }
                    points.Add(new PointF(X(i), Y(a)));
                }
                if (points.Count > 1)
                    using (var pen = new Pen(trace.Value))
                        g.DrawLines(pen, points.ToArray());

                var gate = trace.Key.GateTimes_ns;
                if (gate != null)
                    using (var gatePen = new Pen(Color.Red, 2))
                    {
                        float gy = Y(Min + range * 0.8f);
                        g.DrawLine(gatePen, X(gate.Item1), gy, X(gate.Item2), gy);
                    }
            }
            g.ResetClip();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _refreshTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
