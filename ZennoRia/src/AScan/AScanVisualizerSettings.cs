namespace TelmeTra
{
    /// <summary>
    /// How an A-scan is shown: gain (over the gain already in the data), grass cut-off (percent of
    /// screen height), axis mode, grids, amplitude range, rectification, zoom, velocity and zero
    /// offset for the distance axis, and units. Immutable; With gives a changed copy.
    /// </summary>
    public class AScanVisualizerSettings
    {
        public float Gain { get; } = 20f;
        public float GrassCutOff { get; } = 5f;
        public AScanTimeDistanceModes AScanTimeDistanceMode { get; } = AScanTimeDistanceModes.Time;
        public bool ShowGridX { get; } = true;
        public bool ShowGridY { get; } = true;
        /// <summary>
        /// Gain already applied by the data source, dB; the shown gain is Gain minus this.
        /// </summary>
        public float DataSourceGain { get; } = 0;
        public double DataSourceBlankingDB { get; } = 0;
        public float Min { get; } = 0f;
        public float Max { get; } = 1f;
        public bool Rectified { get; } = false;
        public float ScaleX { get; } = 1f;
        public float ScaleY { get; } = 1f;
        public double Velocity_mm_per_us { get; } = 5.9;
        public double ZeroOffset_ns { get; } = 0;
        public bool UseInches { get; } = false;

        public AScanVisualizerSettings() { }

        public AScanVisualizerSettings(float Gain, float GrassCutOff, AScanTimeDistanceModes AScanTimeDistanceMode, bool ShowGridX, bool ShowGridY,
            float DataSourceGain, double DataSourceBlankingDB, float Min, float Max, bool Rectified, float ScaleX, float ScaleY,
            double Velocity_mm_per_us, double ZeroOffset_ns, bool UseInches)
        {
            this.Gain = Gain;
            this.GrassCutOff = GrassCutOff;
            this.AScanTimeDistanceMode = AScanTimeDistanceMode;
            this.ShowGridX = ShowGridX;
            this.ShowGridY = ShowGridY;
            this.DataSourceGain = DataSourceGain;
            this.DataSourceBlankingDB = DataSourceBlankingDB;
            this.Min = Min;
            this.Max = Max;
            this.Rectified = Rectified;
            this.ScaleX = ScaleX;
            this.ScaleY = ScaleY;
            this.Velocity_mm_per_us = Velocity_mm_per_us;
            this.ZeroOffset_ns = ZeroOffset_ns;
            this.UseInches = UseInches;
        }

        /// <summary>
        /// The zero offset is given in microseconds.
        /// </summary>
        public AScanVisualizerSettings With(float? Gain = null, float? GrassCutOff = null, AScanTimeDistanceModes? AScanTimeDistanceMode = null,
            bool? ShowGridX = null, bool? ShowGridY = null, float? DataSourceGain = null, double? DataSourceBlankingDB = null,
            float? Min = null, float? Max = null, bool? Rectified = null, float? ScaleX = null, float? ScaleY = null,
            double? Velocity_mm_per_us = null, double? zeroOffset_us = null, bool? UseInches = null)
            => new AScanVisualizerSettings(
                Gain ?? this.Gain,
                GrassCutOff ?? this.GrassCutOff,
                AScanTimeDistanceMode ?? this.AScanTimeDistanceMode,
                ShowGridX ?? this.ShowGridX,
                ShowGridY ?? this.ShowGridY,
                DataSourceGain ?? this.DataSourceGain,
                DataSourceBlankingDB ?? this.DataSourceBlankingDB,
                Min ?? this.Min,
                Max ?? this.Max,
                Rectified ?? this.Rectified,
                ScaleX ?? this.ScaleX,
                ScaleY ?? this.ScaleY,
                Velocity_mm_per_us ?? this.Velocity_mm_per_us,
                zeroOffset_us.HasValue ? zeroOffset_us.Value * 1000.0 : this.ZeroOffset_ns,
                UseInches ?? this.UseInches);
    }
}
