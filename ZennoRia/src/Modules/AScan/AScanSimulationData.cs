/*
 * Defines the data types that carry A-scan simulation and imported NDT data through the module.
 * These are per-beam trace results, a context of probe, velocity, gate and focal-law tasks, the
 * grouped results, and nested chart settings. UTAscanValues, NDTDataValues and the pulse and build
 * settings expose get-only properties and change through With methods. Each With builds a new
 * instance and copies from the current one every argument left null, so one setting can change
 * while the others carry over. AScanChartSettings nests the pulse and build settings and derives
 * the beamset velocity mode from the build's display mode. Reflection is a plain mutable holder of
 * reflection and transmission factors and angles.
 */
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using MiraRa._3D;
using MiraRa.Utilities;
using MathUtils;
using NDTLib;
using System;
using System.Collections.Generic;
using AScanVisualizer = TelmeTra;

using static ZennoRia.Modules.NDTDataImport.NDTDataImportHelper;

namespace ZennoRia.Modules.AScan
{
    /// <summary>
    /// One traced beam of the simulation. Arrays of these are keyed by int in
    /// AScanSimulationDataResults.Results and in the context's AScanBeamTracing task, so each key
    /// maps to all beams recorded under it.
    /// </summary>
    public class AscanSimBeamResult
    {
        public double AngleOffset;
        public int TXChannelIndex;
        public double ElementOffsetMinusHalfToHalf;
        public UTBeam3D UTBeam;
        public BeamTree3D BeamTree;
        public List<UTBeam3D.CatchResult> CatchResults;
        public IPATransducerFace3D txFace;
        /// <summary>
        /// Defaults to 1, not 0, so a result whose attenuation is never assigned holds 1.
        /// </summary>
        public double Attenuation = 1;
    }

	/// <summary>
	/// A mutable bag of public fields with no validation, filled by whatever prepares a simulation.
	/// UTAscanValues and NDTDataValues hold it by reference, and With copies that reference, so a
	/// field changed on it is seen through every value object that shares it.
	/// </summary>
	public class AScanSimulationContext
	{
		public int BeamIndex;
		public int NumBeams;
		public AScanChartSettings Settings;
		public string Title;
		public double ProbeSidePosition;
		public int[] TXElementIndices;
		public int[] RXElementIndices;
		public float Frequency_mhz;
		public float WedgeVelocity_mm_us;
		public float PieceVelocity_mm_us;
		public float TXElementCenterIndex;
		public float RXElementCenterIndex;
		public TransducerFaceElementMapping ElementMapping;
		public Tuple<float, float> GateDistanceStartEnd_mm;
		public double OneWayTimeInWedge_us;


		/// <summary>
		/// Work held in task wrappers finishes apart from the context that holds it, so a reader
		/// must go through the wrapper rather than expect a ready value.
		/// </summary>
		public ITaskWrapper<Dictionary<int, AscanSimBeamResult[]>> AScanBeamTracing;
		/// <summary>
		/// Both focal-law arrays are arrays of task wrappers, one wrapper per slot, and the array
		/// position is the beam index.
		/// </summary>
		public ITaskWrapper<PABeamsetFocalLawFinder3DResults>[] FocalLawsByBeamIndex3D;
		public ITaskWrapper<FocalLaw.FocalLawDelays>[] FocalLawsByBeamIndex2D;
		public PABeamsetRenderResult PARenderResult;
	}

	/// <summary>
	/// Pairs display gain and scan position with the simulation task, settings and context. The
	/// parameterless constructor leaves UIGain and ProbeScanPosition at 0, AscanData and
	/// AscanContext null, and AScanSettings as a fresh default AScanChartSettings.
	/// </summary>
	public class UTAscanValues
	{
		public float UIGain { get; }
		public AScanSimulationContext AscanContext { get; }
		public AScanChartSettings AScanSettings { get; } = new AScanChartSettings();
		public ITaskWrapper<AScanSimulationDataResults> AscanData { get; }
		public double ProbeScanPosition { get; }

		public UTAscanValues() { }

		public UTAscanValues(float UIGain,
			ITaskWrapper<AScanSimulationDataResults> AscanData,
			AScanChartSettings AScanSettings,
			AScanSimulationContext AscanContext,
			double ProbeScanPosition)
		{
			this.UIGain = UIGain;
			this.AscanData = AscanData;
			this.AScanSettings = AScanSettings;
			this.AscanContext = AscanContext;
			this.ProbeScanPosition = ProbeScanPosition;
		}

		/// <summary>
		/// A null argument means "keep the current value". For example, With(UIGain: 6) copies the
		/// other four members unchanged. Because of this, With cannot set AscanData or AscanContext
		/// back to null. The numeric parameters are nullable so that an explicit 0 still replaces
		/// the old value.
		/// </summary>
		public UTAscanValues With(float? UIGain = null,
			ITaskWrapper<AScanSimulationDataResults> AscanData = null,
			AScanChartSettings AScanSettings = null,
			AScanSimulationContext AscanContext = null,
			double? ProbeScanPosition = null) => new UTAscanValues(
				 UIGain: UIGain ?? this.UIGain,
				 AscanData: AscanData ?? this.AscanData,
				 AScanSettings: AScanSettings ?? this.AScanSettings,
				 AscanContext: AscanContext ?? this.AscanContext,
				 ProbeScanPosition: ProbeScanPosition ?? this.ProbeScanPosition);
	}

	/// <summary>
	/// Holds imported NDT data along with its display options, the fold choice, the simulation flag
	/// and the same A-scan settings and context as UTAscanValues.
	/// </summary>
	public class NDTDataValues
	{
		public float UIGain { get; }
		public NDTImportResult NDTData { get; }
		public bool DoFold { get; }
		public Percent AlphaThreshold { get; }
		public string Filename { get; }
		public bool IsSimulated { get; }
		public bool ShowOnCAD { get; }
		public AScanSimulationContext AscanContext { get; }
		public double ProbeScanPosition { get; }

    public AScanChartSettings AScanSettings { get; } = new AScanChartSettings();

        public NDTDataValues() { }
        public NDTDataValues(float UIGain,
			NDTImportResult NDTData,
			bool DoFold,
			Percent AlphaThreshold,
			string Filename,
			bool IsSimulated,
			bool ShowOnCAD,
			AScanChartSettings AScanSettings,
			AScanSimulationContext AscanContext,
			double ProbeScanPosition)
		{
			this.UIGain = UIGain;
			this.NDTData = NDTData;
			this.DoFold = DoFold;
			this.AlphaThreshold = AlphaThreshold;
			this.Filename = Filename;
			this.IsSimulated = IsSimulated;
			this.ShowOnCAD = ShowOnCAD;
			this.AScanSettings = AScanSettings;
            this.AscanContext = AscanContext;
            this.ProbeScanPosition = ProbeScanPosition;
        }

		/// <summary>
		/// Works like UTAscanValues.With: null keeps each member, so NDTData, Filename,
		/// AScanSettings and AscanContext cannot be cleared through it.
		/// </summary>
		public NDTDataValues With(float? UIGain = null,
			NDTImportResult NDTData = null,
			bool? DoFold = null,
			Percent? AlphaThreshold = null,
			string Filename = null,
			bool? IsSimulated = null,
			bool? ShowOnCAD = null,
			AScanChartSettings AScanSettings = null,
            AScanSimulationContext AscanContext = null,
            double? ProbeScanPosition = null) => new NDTDataValues(
                UIGain: UIGain ?? this.UIGain,
				NDTData: NDTData ?? this.NDTData,
				DoFold: DoFold ?? this.DoFold,
				AlphaThreshold: AlphaThreshold ?? this.AlphaThreshold,
				Filename: Filename ?? this.Filename,
				IsSimulated: IsSimulated ?? this.IsSimulated,
				ShowOnCAD: ShowOnCAD ?? this.ShowOnCAD,
				AScanSettings: AScanSettings ?? this.AScanSettings,
                AscanContext: AscanContext ?? this.AscanContext,
                ProbeScanPosition: ProbeScanPosition ?? this.ProbeScanPosition);

		/// <summary>
		/// Unlike With, this replaces NDTData with the argument as given, so passing null does
		/// clear the data. After that, HasData turns false and both Active members return null.
		/// </summary>
		public NDTDataValues WithNDTData(NDTImportResult NDTData) => new NDTDataValues(
                UIGain: UIGain,
				NDTData: NDTData,
				DoFold: DoFold,
				AlphaThreshold: AlphaThreshold,
				Filename: Filename,
				IsSimulated: IsSimulated,
				ShowOnCAD: ShowOnCAD,
				AScanSettings: AScanSettings,
                AscanContext: AscanContext,
                ProbeScanPosition: ProbeScanPosition);

        /// <summary>
        /// True only when NDTData is set. It says nothing about whether the folded or unfolded task
        /// has finished.
        /// </summary>
        public bool HasData => NDTData != null;
        /// <summary>
        /// DoFold picks the folded or unfolded bounding box. The null-conditional means a missing
        /// NDTData gives null rather than an exception.
        /// </summary>
        public MathUtils.BoundingBox3D ActiveBoundingBox => DoFold ? NDTData?.bboxFolded : NDTData?.bboxUnfolded;
        /// <summary>
        /// Both flags must be true. Imported data that is simulated but hidden from the CAD view
        /// needs no A-scan simulation.
        /// </summary>
        public bool RequiresAscanSim => IsSimulated && ShowOnCAD;
        /// <summary>
        /// Chosen by DoFold in the same way as ActiveBoundingBox, so the result and its bounding
        /// box always come from the same fold choice.
        /// </summary>
        public ITaskWrapper<NDTImportData> ActiveResult => DoFold ? NDTData?.Folded : NDTData?.Unfolded;

    }

    /// <summary>
    /// Groups the traced beams and the transmit and receive delays. All three dictionaries use int
    /// keys, so a caller matches a beam array to its delays by key.
    /// </summary>
    public class AScanSimulationDataResults
    {
        public Dictionary<int, AscanSimBeamResult[]> Results;
        public Dictionary<int, double> TXDelays;
        public Dictionary<int, double> RXDelays;
    }

    /// <summary>
    /// Describes the excitation pulse: polarity, number of rings, width and charge percent.
    /// </summary>
    public class AScanChartPulseSettings
    {
        public AScanChartPulseSettings() { }

        /// <summary>
        /// All four values are taken as given, with no range check on width, rings or charge
        /// percent.
        /// </summary>
        public AScanChartPulseSettings(bool PulsePolarityPositive,
            int PulseNumberOfRings, double PulseWidth, int PulseChargePercent)
        {
            this.PulsePolarityPositive = PulsePolarityPositive;
            this.PulseWidth = PulseWidth;
            this.PulseNumberOfRings = PulseNumberOfRings;
            this.PulseChargePercent = PulseChargePercent;
        }

		public AScanChartPulseSettings With(bool? PulsePolarityPositive = null,
			int? PulseNumberOfRings = null,
			double? PulseWidth = null,
			int? PulseChargePercent = null)
			=> new AScanChartPulseSettings(
				PulsePolarityPositive: PulsePolarityPositive ?? this.PulsePolarityPositive,
				PulseNumberOfRings: PulseNumberOfRings ?? this.PulseNumberOfRings,
				PulseWidth: PulseWidth ?? this.PulseWidth,
				PulseChargePercent: PulseChargePercent ?? this.PulseChargePercent);

		/// <summary>
		/// These initial values survive only through the parameterless constructor, because the
		/// full constructor overwrites all four. A default pulse is positive, has 3 rings, width
		/// 100 and 25 percent charge.
		/// </summary>
		public bool PulsePolarityPositive { get; } = true;
		public int PulseNumberOfRings { get; } = 3;
		public double PulseWidth { get; } = 100;
		public int PulseChargePercent { get; } = 25;
    }

	/// <summary>
	/// Switches and limits that control how the A-scan is built.
	/// </summary>
	public class AScanBuildSettings
	{
        public AScanBuildSettings() { }

        /// <summary>
        /// Assigns all ten values without checks, including a zero or negative beam count or
        /// timebase.
        /// </summary>
        public AScanBuildSettings(bool UseParallelBeams,
			bool UseMaterialAttenuation, 
			bool UseDirectivity,
			bool UseTRCoefficients,
			double MaterialAttenuation_db_per_mm,
			int NumSimulationBeams, 
			int TwoWayTimebaseMax_ns,
			int BeamNumber,
			SoundModes VelocityChoice,
			AScanVisualizer.AScanDisplayModes AScanDisplayMode)
        {
            this.UseParallelBeams = UseParallelBeams;
            this.UseMaterialAttenuation = UseMaterialAttenuation;
            this.UseDirectivity = UseDirectivity;
            this.UseTRCoefficients = UseTRCoefficients;
            this.MaterialAttenuation_db_per_mm = MaterialAttenuation_db_per_mm;
            this.NumSimulationBeams = NumSimulationBeams;
            this.TwoWayTimebaseMax_ns = TwoWayTimebaseMax_ns;
            this.BeamNumber = BeamNumber;
            this.VelocityChoice = VelocityChoice;
            this.AScanDisplayMode = AScanDisplayMode;
        }

        public AScanBuildSettings With(bool? UseParallelBeams = null,
			bool ? UseMaterialAttenuation = null,
			bool? UseDirectivity = null,
			bool? UseTRCoefficients = null,
			double? MaterialAttenuation_db_per_mm = null,
			int? NumSimulationBeams = null,
			int? TwoWayTimebaseMax_ns = null,
			int? BeamNumber = null,
			SoundModes? VelocityChoice = null,
			AScanVisualizer.AScanDisplayModes? AScanDisplayMode = null)
			=> new AScanBuildSettings(UseParallelBeams: UseParallelBeams ?? this.UseParallelBeams,
				UseMaterialAttenuation: UseMaterialAttenuation ?? this.UseMaterialAttenuation,
				UseDirectivity: UseDirectivity ?? this.UseDirectivity,
				UseTRCoefficients: UseTRCoefficients ?? this.UseTRCoefficients,
				MaterialAttenuation_db_per_mm: MaterialAttenuation_db_per_mm ?? this.MaterialAttenuation_db_per_mm,
				NumSimulationBeams: NumSimulationBeams ?? this.NumSimulationBeams,
				TwoWayTimebaseMax_ns: TwoWayTimebaseMax_ns ?? this.TwoWayTimebaseMax_ns,
				BeamNumber: BeamNumber ?? this.BeamNumber,
				VelocityChoice: VelocityChoice ?? this.VelocityChoice,
				AScanDisplayMode: AScanDisplayMode ?? this.AScanDisplayMode);

		public bool UseParallelBeams { get; } = true;
		public bool UseMaterialAttenuation { get; } = true;
		public bool UseDirectivity { get; } = true;
		public bool UseTRCoefficients { get; } = true;
		/// <summary>
		/// A public field, not a get-only property like its siblings, so it can be changed after
		/// construction. The change is then seen by every AScanChartSettings that shares this
		/// instance. The default is converted from nepers by Attenuation.NepersToDb.
		/// </summary>
		public double MaterialAttenuation_db_per_mm = Attenuation.NepersToDb(0.004940000000000001);

		/// <summary>
		/// Default build: 500 simulation beams, a two-way timebase capped at 60_000 ns (60 µs) and
		/// beam number 1.
		/// </summary>
		public int NumSimulationBeams { get; } = 500;
		public int TwoWayTimebaseMax_ns { get; } = 60_000;
		public int BeamNumber { get; } = 1;

		/// <summary>
		/// The default display mode, Waterfall, makes EffectiveBeamsetVelocityMode return Both.
		/// </summary>
		public SoundModes VelocityChoice { get; } = SoundModes.Beam;
		public AScanVisualizer.AScanDisplayModes AScanDisplayMode { get; } = AScanVisualizer.AScanDisplayModes.Waterfall;
	}

    /// <summary>
    /// Unlike the classes above, its members are public fields, so an instance can be changed in
    /// place. With copies them shallowly: the new instance shares the VisualizerProperties,
    /// PulseProprties and AScanBuild objects with the original.
    /// </summary>
    public class AScanChartSettings
    {
        public AScanChartSettings() { }
        public AScanChartSettings(AScanVisualizer.AScanVisualizerSettings VisualizerProperties, 
            AScanChartPulseSettings PulseProprties, 
            AScanBuildSettings AScanBuild, 
            bool UseGate
            , bool LockZeroOffset
            , bool AutoRefresh)
        {
            this.VisualizerProperties = VisualizerProperties;
            this.PulseProprties = PulseProprties;
            this.AScanBuild = AScanBuild;
            this.UseGate = UseGate;
            this.LockZeroOffset = LockZeroOffset;
            this.AutoRefresh = AutoRefresh;
        }

		public AScanChartSettings With(
			AScanVisualizer.AScanVisualizerSettings VisualizerProperties = null,
			AScanChartPulseSettings PulseProprties = null,
			AScanBuildSettings AScanBuild = null,
			bool? UseGate = null,
			bool? LockZeroOffset = null,
			bool? AutoRefresh = null,
			VelocityModes? BeamVelocityMode = null
			) => new AScanChartSettings(
				VisualizerProperties: VisualizerProperties ?? this.VisualizerProperties,
				PulseProprties: PulseProprties ?? this.PulseProprties,
				AScanBuild: AScanBuild ?? this.AScanBuild,
				UseGate: UseGate ?? this.UseGate,
				LockZeroOffset: LockZeroOffset ?? this.LockZeroOffset,
				AutoRefresh: AutoRefresh ?? this.AutoRefresh);

        /// <summary>
        /// Each field starts with its own new default object, so two default-built chart settings
        /// do not share nested instances until With or assignment makes them share.
        /// </summary>
        public AScanVisualizer.AScanVisualizerSettings VisualizerProperties = new AScanVisualizer.AScanVisualizerSettings();
		public AScanChartPulseSettings PulseProprties = new AScanChartPulseSettings();
        public AScanBuildSettings AScanBuild = new AScanBuildSettings();
        /// <summary>
        /// Default chart: gate off, zero offset locked and auto refresh on.
        /// </summary>
        public bool UseGate = false;
		public bool LockZeroOffset = true;
        public bool AutoRefresh = true;

        /// <summary>
        /// The effective velocity mode follows the display mode alone, as the probe and beamset
        /// pair them: Scaled (shear pulse-echo) gives Shear, Rectified (pitch-catch, longitudinal)
        /// gives Compression, and Waterfall (combined) gives Both. Any display mode not listed also
        /// falls back to Both, so adding a new display mode never throws here.
        /// </summary>
        public VelocityModes EffectiveBeamsetVelocityMode
        {
            get
            {
                // Reads AScanBuild on every access. Because AScanBuild is a public field, it must
                // be non-null here or the getter throws.
                switch (AScanBuild.AScanDisplayMode)
                {
                    case AScanVisualizer.AScanDisplayModes.Scaled:
                        return VelocityModes.Shear;

                    case AScanVisualizer.AScanDisplayModes.Rectified:
                        return VelocityModes.Compression;

					case AScanVisualizer.AScanDisplayModes.Waterfall:
                        return VelocityModes.Both;

					default:
						return VelocityModes.Both;
                }
            }
        }

    }

    /// <summary>
    /// Reflection and transmission results for longitudinal and transverse waves, with a factor and
    /// an angle for each of the four. Every property reads and writes its backing field directly,
    /// so values start at 0 and are never range-checked.
    /// </summary>
    public class Reflection
    {
        private double _reflectedLongitudinalFactor;
        private double _reflectedTransverseFactor;
        private double _transmittedLongitudinalFactor;
        private double _transmittedTransverseFactor;
        private double _reflectedLongitudinalAngle;
        private double _reflectedTransverseAngle;
        private double _transmittedLongitudinalAngle;
        private double _transmittedTransverseAngle;

        public double ReflectedLongitudinalFactor
        {
            get { return _reflectedLongitudinalFactor; }
            set { _reflectedLongitudinalFactor = value; }
        }
        public double ReflectedTransverseFactor
        {
            get { return _reflectedTransverseFactor; }
            set { _reflectedTransverseFactor = value; }
        }
        public double TransmittedLongitudinalFactor
        {
            get { return _transmittedLongitudinalFactor; }
            set { _transmittedLongitudinalFactor = value; }
        }
        public double TransmittedTransverseFactor
        {
            get { return _transmittedTransverseFactor; }
            set { _transmittedTransverseFactor = value; }
        }
        public double ReflectedLongitudinalAngle
        {
            get { return _reflectedLongitudinalAngle; }
            set { _reflectedLongitudinalAngle = value;}
        }
        public double ReflectedTransverseAngle
        {
            get { return _reflectedTransverseAngle; }
            set { _reflectedTransverseAngle = value;}
        }
        public double TransmittedLongitudinalAngle
        {
            get { return _transmittedLongitudinalAngle; }
            set { _transmittedLongitudinalAngle = value;}
        }
        public double TransmittedTranverseAngle
        {
            get { return _transmittedTransverseAngle; }
            set { _transmittedTransverseAngle = value;}
        }
	}
}
