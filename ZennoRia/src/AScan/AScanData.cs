using System;

namespace TelmeTra
{
    /// <summary>
    /// One A-scan trace: one amplitude sample per nanosecond of two-way time (1 = full screen
    /// height), and the gate's start and end in nanoseconds when a gate is shown.
    /// </summary>
    public class AScanData
    {
        public float[] Samples { get; }
        public Tuple<double, double> GateTimes_ns { get; }

        public AScanData(float[] samples, Tuple<double, double> gateTimes_ns = null)
        {
            Samples = samples ?? new float[0];
            GateTimes_ns = gateTimes_ns;
        }
    }
}
