/*
 * Describes the layout of a phased-array scan: beams, gate, gain, velocity, offsets, skew and a
 * slice axis. Slice positions on that axis are SliceStart_mm plus index times SliceResolution_mm.
 * Properties have protected setters, and each update method returns a new instance built through
 * With. Other methods convert between scan positions in mm and slice indexes, and derive angle
 * limits from the beams. PAScanPartInfo holds the part thickness, radius and weld outline.
 */
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace AssistedAnalysis
{
    public class PAScanParameters
    {
        public ScanGain Gain { get; protected set; }
        public ImmutableArray<PAScanBeam2D> Beams { get; protected set; }
        public PAScanGate Gate { get; protected set; }
        public PAScanLawIdentifier Identifier { get; protected set; }
        public double MaterialVelocity_m_s { get; protected set; }
        public double SliceResolution_mm { get; protected set; }
        public int SliceCount { get; protected set; }                
        public double SliceStart_mm { get; protected set; }
        public PAScanPartInfo PartInfo { get; protected set; }
        public double IndexOffset_mm { get; protected set; }
        public double ScanOffset_mm { get; protected set; }
        public BeamSkews BeamSkew { get; protected set; }


        public PAScanParameters()
        {
        }

        public PAScanParameters(ImmutableArray<PAScanBeam2D> Beams,PAScanGate Gate, double MaterialVelocity_m_s, double SliceResolution_mm, int SliceCount, double SliceStart_mm,
            PAScanPartInfo PartInfo, PAScanLawIdentifier Identifier, double IndexOffset_mm, double ScanOffset_mm, BeamSkews BeamSkew, ScanGain Gain)
        {
            this.Beams = Beams;            
            this.Gate = Gate;
            this.MaterialVelocity_m_s = MaterialVelocity_m_s;
            this.SliceResolution_mm = SliceResolution_mm;
            this.SliceCount = SliceCount;
            this.Identifier = Identifier;
            this.SliceStart_mm = SliceStart_mm;
            this.PartInfo = PartInfo;
            this.IndexOffset_mm = IndexOffset_mm;
            this.ScanOffset_mm = ScanOffset_mm;
            this.BeamSkew = BeamSkew;
            this.Gain = Gain;
        }	


        /// <summary>
        /// Each argument left null keeps the current value. Nullable value types let 0 or an empty
        /// array be passed on purpose.
        /// </summary>
        public PAScanParameters With(ImmutableArray<PAScanBeam2D>? Beams = null, PAScanGate Gates = null, double? MaterialVelocity_m_s = null, double? SliceResolution_mm = null, int? SliceCount = null, double? SliceStart_mm = null, 
            PAScanPartInfo PartInfo = null, PAScanLawIdentifier Identifier = null, double? IndexOffset_mm = null, double? ScanOffset_mm = null, BeamSkews? BeamSkew = null, ScanGain Gain = null)
        {
            return new PAScanParameters(
                Beams ?? this.Beams,
                Gates ?? this.Gate,
                MaterialVelocity_m_s ?? this.MaterialVelocity_m_s,
                SliceResolution_mm ?? this.SliceResolution_mm,
                SliceCount ?? this.SliceCount,
                SliceStart_mm ?? this.SliceStart_mm, PartInfo ??  this.PartInfo, 
                Identifier ?? this.Identifier, IndexOffset_mm ?? this.IndexOffset_mm, 
                ScanOffset_mm ?? this.ScanOffset_mm, 
                BeamSkew ?? this.BeamSkew, 
                Gain ?? this.Gain);
        }

        public PAScanParameters WithUpdateVelocity(double newVelocity_m_s)
        {
            // Sets the velocity on every beam and on the scan, so the two stay consistent.
            ImmutableArray<PAScanBeam2D> newBeams = Beams.Select(b => b.With(Velocity_m_s: newVelocity_m_s)).ToImmutableArray();
            return With(Beams: newBeams, MaterialVelocity_m_s: newVelocity_m_s);
        }

        public PAScanParameters WithUpdateIndexOffset(double newIndexOffset)
        {
            // Moves each beam by the difference between the new and current offset, not by the new
            // offset itself. Example: going from 5 to 8 moves each beam by +3.
            ImmutableArray<PAScanBeam2D> newBeams = Beams.Select(b => b.WithOffsetX(newIndexOffset - IndexOffset_mm)).ToImmutableArray();
            return With(Beams: newBeams, IndexOffset_mm: newIndexOffset);
        }

        public PAScanParameters WithUpdateBeams(Func<PAScanBeam2D,PAScanBeam2D> f)
        {            
            return With(Beams: Beams.Select(f).ToImmutableArray());
        }

        public PAScanParameters Mirrored()
        {
            ImmutableArray<PAScanBeam2D> newBeams = Beams.Select(b => b.Mirrored()).ToImmutableArray();
            // Unknown stays Unknown, Skew90_Left becomes Skew270_Right, and any other value
            // becomes Skew90_Left.
            BeamSkews newSkew = BeamSkew == BeamSkews.Unknown ? BeamSkews.Unknown : (BeamSkew == BeamSkews.Skew90_Left ? BeamSkews.Skew270_Right : BeamSkews.Skew90_Left);
            return With(Beams: newBeams, BeamSkew: newSkew);
        }

        public PAScanParameters Transformed(Transformation2D xform)
        {
            BeamSkews skew = BeamSkew;
            // The skew flips only when the transform contains a horizontal flip; the beams are
            // transformed in every case.
            if (xform.ContainsHFlip())
            {
                skew = BeamSkew == BeamSkews.Unknown ? BeamSkews.Unknown : (BeamSkew == BeamSkews.Skew90_Left ? BeamSkews.Skew270_Right : BeamSkews.Skew90_Left);
            }
            return With(Beams: Beams.Select(b => b.Transformed(xform)).ToImmutableArray(), BeamSkew: skew);
        }


        /// <summary>
        /// The slice start with the current scan offset taken out, so a new offset replaces the old
        /// one instead of adding to it. Example: a start of 12 with offset 2 gives 10; a new offset
        /// of 5 then gives a start of 15.
        /// </summary>
        public double OriginalSliceStart_mm { get { return SliceStart_mm - ScanOffset_mm; } }
        public PAScanParameters WithUpdateScanOffset(double newScanOffset)
        {
            return With(SliceStart_mm: OriginalSliceStart_mm + newScanOffset, ScanOffset_mm: newScanOffset);            
        }

        /// <summary>
        /// Math.Round rounds halves to the nearest even number. Example: start 10, resolution 0.5
        /// and position 11.3 give 2.6, so index 3. With forceValidValue the index is clamped to
        /// 0..SliceCount-1; without it, the result can fall outside that range.
        /// </summary>
        public int ClosestSliceIndex(double scanPosition_mm,bool forceValidValue = true)
        {
            int i = (int)Math.Round((scanPosition_mm - SliceStart_mm) / SliceResolution_mm);
            if (forceValidValue && i < 0) return 0;
            if (forceValidValue && i >= SliceCount) return SliceCount - 1;
            return i;
        }

        public double SlicePosition(int sliceIndex)
        {
            return sliceIndex * SliceResolution_mm + SliceStart_mm;
        }

        public bool SliceIndexInsideBounds(double pos1_mm, double pos2_mm, int sliceIndex)
        {
            double start = Math.Min(pos1_mm, pos2_mm);
            double end = Math.Max(pos1_mm,pos2_mm);

            // The start is floored and the end is ceiled, and both ends are inclusive, so the
            // range can grow outward. Example: start 0, resolution 1, positions 4.2 and 2.4 give
            // indexes 2 to 5.
            int r1 = (int)Math.Floor((start - SliceStart_mm) / SliceResolution_mm);
            int r2 = (int)Math.Ceiling((end - SliceStart_mm) / SliceResolution_mm);

            if (sliceIndex >= r1 && sliceIndex <= r2) return true;
            return false;
        }

        public bool SliceInsideBounds(double pos1_mm, double pos2_mm, double slicePos_mm)
        {            
            // Uses the clamped index, so a position beyond either end counts as the first or last
            // slice.
            int testSliceIndex = ClosestSliceIndex(slicePos_mm);
            return SliceIndexInsideBounds(pos1_mm, pos2_mm, testSliceIndex);
        }


        public double LastSlicePosition { get { return SlicePosition(SliceCount - 1); } }
        public IEnumerable<double> ScanPositions { get { return Enumerable.Range(0, SliceCount).Select(x => SlicePosition(x)); } }

        /// <summary>
        /// Both angle properties return Angle.NaN when there are no beams.
        /// </summary>
        public Angle MinRefractedAngle { get { if (Beams.Length > 0) return Angle.FromDegrees(Beams.Min(b => b.Angle_deg)); else return Angle.NaN; } }
        public Angle MaxRefractedAngle { get { if (Beams.Length > 0) return Angle.FromDegrees(Beams.Max(b => b.Angle_deg)); else return Angle.NaN; } }

        /// <summary>
        /// False when there are no beams. Angles are compared for exact equality with the first
        /// beam's angle.
        /// </summary>
        public bool BeamsAllSameAngle { get { return Beams.Length > 0 && Beams.All(b => b.Angle_deg == Beams[0].Angle_deg); } }
        
    }



    public class PAScanPartInfo
    {
        public double PartThickness { get; protected set; }
        public double Radius { get; protected set; }        
        public Polygon2D Weld { get; protected set; }


        /// <summary>
        /// The protected parameterless constructor leaves all values at their defaults.
        /// </summary>
        protected PAScanPartInfo() { }
        public PAScanPartInfo(double PartThickness, double Radius, Polygon2D Weld) {
            this.PartThickness = PartThickness;
            this.Weld = Weld;
            this.Radius = Radius;
        }
    }

}
