/*
 * Public fields with no behaviour, grouping A-scan settings: beam count, title, frequency,
 * velocities, beam trees, gate range and wedge time.
 */
using MiraRa;
using System;
using System.Collections.Generic;

namespace ZennoRia.Modules.AScan
{
    public class AScanDataProperties
    {
        public int NumBeams;
        public string Title;
        public float Frequency;
        public float WedgeVelocity;
        public float PieceVelocity;
        public VelocityModes BeamVelocityMode;
        public List<BeamTree> BeamTrees;
        public float FirstBeamLength;
        /// <summary>
        /// Item1 holds the gate start, Item2 the end.
        /// </summary>
        public Tuple<float, float> GateDistanceStartEnd_mm;
        public double TimeInWedge_us;

    }
}
