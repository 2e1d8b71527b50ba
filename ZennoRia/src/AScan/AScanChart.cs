/*
 * Draws an A-scan trace in a Windows Forms control, from either measured NDT data or simulated
 * ray-trace results. SetAScanSource stores one of two data kinds with its simulation results and
 * settings, copies the settings into local fields through SetProperties, then calls Render. Render
 * picks a branch by the display mode in the stored settings: an attenuation curve, a normalized
 * pulse, or a measured or simulated trace. Each branch passes the finished traces with their
 * colors to the base visualizer. A timer repaints the control on every tick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AssistedAnalysis;
using TelmeTra;
using ZennoRia.Modules.AScan;
using NDTLib;
using System.Threading;
using System.Collections.Immutable;
using ZennoRia.Modules.NDTDataImport;
using MathUtils;
using ValriVik;
using MathNet.Numerics;
using MathNet.Numerics.Interpolation;
using MathNet.Numerics.Distributions;
using MiraRa;
using System.Drawing.Drawing2D;
using OneOf;

namespace ZennoRia.AScan;

public class AScanChart : AScanVisualizer
{
    private const int TIMELINEMAXINDEX = 100000;
    private const float PULSERESOLUTION = 2.5f;
    private const int DISTANCEMAX = 400;

    /// <summary>
    /// Holds one of the two data kinds; it stays null until SetAScanSource is called, and Render
    /// draws nothing while it is null.
    /// </summary>
    private OneOf<NDTDataValues, UTAscanValues>? _dataProperties = null;
    private AScanChartSettings _settings = new AScanChartSettings();
    private AScanSimulationDataResults? _dataResults = null;
    
    public AScanChart()
    {
        // Double buffering with all painting in WM_PAINT avoids flicker, and ResizeRedraw repaints
        // the whole control when it changes size.
        SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

        InitializeComponent();
    }

    #region Timer

    private void timerRefresh_Tick(object sender, EventArgs e)
    {
        // Only marks the control for repaint; traces are rebuilt by Render, not here.
        Invalidate();
    }

    #endregion

    #region Properties

    private AScanDisplayModes _AScanDisplayMode = AScanDisplayModes.Rectified;
    public AScanDisplayModes AScanDisplayMode { get => _AScanDisplayMode; set { _AScanDisplayMode = value; Render(); } }

    private bool _pulsePolarityPositive = true;
    public bool PulsePolarityPositive { get => _pulsePolarityPositive; set { _pulsePolarityPositive = value; Render(); } }

    private int _pulseNumberOfRings = 3;
    public int PulseNumberOfRings { get => _pulseNumberOfRings; set { _pulseNumberOfRings = value; Render(); } }

    private int _pulseChargePercent = 25;
    /// <summary>
    /// Unlike the other setters, this one stores the value without calling Render.
    /// </summary>
    public int PulseChargePercent { get => _pulseChargePercent; set { _pulseChargePercent = value;} }

    private int _pulseWidth = 100;
    public int PulseWidth { get => _pulseWidth; set { _pulseWidth = value; Render(); } }

    protected esgRayTrace srvRayTrace = Controller.srvRayTrace;

    private bool _useMaterialAttenuation = true;
    public bool UseMaterialAttenuation { get => _useMaterialAttenuation; set { _useMaterialAttenuation = value; Render(); } }

    private bool _shapeSpread = false;
    public bool ShapeSpread { get => _shapeSpread; set { _shapeSpread = value; Render(); } }
    private int _MaterialAttenuationPercent = 5;

    private int _beamsPerElement = 50;
    public int BeamsPerElement { get => _beamsPerElement; set { _beamsPerElement = value; Render(); } }

    private int _twoWayTimebaseMax_ns = 40000;
    public int TimebaseMax_ns { get => _twoWayTimebaseMax_ns; set { _twoWayTimebaseMax_ns = value; Render(); } }

    private bool _useGate = false;
    public bool UseGate { get => _useGate; set { _useGate = value; Render(); } }


    private double _parallelSpreadWidth = 0;
    private bool _showParallelBeams = false;
    #endregion

    public void SetAScanSource(NDTDataValues data, AScanSimulationDataResults results)
    {
        _dataProperties = data;
        _dataResults = results;

        // The settings are kept as passed; the unit flag added in SetProperties reaches only the
        // base visualizer.
        _settings = data.AScanSettings;

        SetProperties(data.AScanSettings);
        Render();
    }

    public void SetAScanSource(UTAscanValues data, AScanSimulationDataResults results)
    {
        _dataProperties = data;
        _dataResults = results;

        _settings = data.AScanSettings;

        SetProperties(data.AScanSettings);
        Render();
    }

    public void SetProperties(AScanChartSettings vals)
    {
        var isInches = Controller.Options.PreferedUnits() == ValueScaleUnit.IN;

        // Rebuilds the visualizer properties with the inch flag taken from the preferred units,
        // and passes them on with null for the remaining arguments.
        vals = vals.With(
            vals.VisualizerProperties.With(null, null, null, null, null, null, null, null, null, null, null, null, null, null, isInches),
            null, null, null, null, null, null);


        base.SetProperties(vals.VisualizerProperties);

        // Fields are written directly rather than through the setters, so no Render runs per
        // field; the caller renders once afterwards.
        _beamsPerElement = vals.AScanBuild.NumSimulationBeams;
        _twoWayTimebaseMax_ns = vals.AScanBuild.TwoWayTimebaseMax_ns;
        _useGate = vals.UseGate;
        _useMaterialAttenuation = vals.AScanBuild.UseMaterialAttenuation;
        _pulseChargePercent = vals.PulseProprties.PulseChargePercent;
        _pulseNumberOfRings = vals.PulseProprties.PulseNumberOfRings;
        _pulsePolarityPositive = vals.PulseProprties.PulsePolarityPositive;
        _pulseWidth = (int)vals.PulseProprties.PulseWidth;
    }

    #region Render

    public void Render()
    {
        if (!_dataProperties.HasValue)
            return;

        // Both data kinds expose an AscanContext, which supplies frequency, beam index, wedge time
        // and probe position.
        var ctx = _dataProperties.Value.Match(
            x => x.AscanContext,
            x => x.AscanContext
            );

        // The mode comes from the stored settings, not from the AScanDisplayMode property's field.
        switch (_settings.AScanBuild.AScanDisplayMode)
        {
            case AScanDisplayModes.Grass:
                {
                    Grass = 0.0f;

                    // Half the timebase, converted from ns to µs, times velocity in mm per µs
                    // gives the one-way distance: 40000 ns gives 20 µs, and at 5.9 mm/µs that is
                    // 118 mm.
                    double twoWayTime_sec = 0.5*_twoWayTimebaseMax_ns / 1000.0;
                    var twoWay_um = twoWayTime_sec * _settings.VisualizerProperties.Velocity_mm_per_us;
                    // The curve gets one sample per ns of the timebase.
                    float[] attenVals = BuildAttenuationCurve2(_settings.AScanBuild.MaterialAttenuation_db_per_mm, twoWay_um, _twoWayTimebaseMax_ns);


                    Render(new AScanData(attenVals), Color.Black);

                    break;
                }
               

            case AScanDisplayModes.Pulse_RF:
                {
                    // The pulse is sampled at 1e9 per second, one sample per ns, with PulseWidth
                    // passed as a fraction of 100.
                    var (pulseVals, _) = AScanSimHelpers.BuildPulseSymmetric(ctx.Frequency_mhz, 4000, 1e9,  (_settings.PulseProprties.PulseWidth / 100.0));
                    float[] pulse = pulseVals.ToArray();

                    // Shifts the minimum to zero, then divides by the new maximum so the pulse
                    // spans 0 to 1; a range of -0.8 to 1 becomes 0 to 1.8, then 0 to 1.
                    float min = pulse.Min();
                    pulse = pulse.Select(x => x - min).ToArray();
                    float max = pulse.Max();
                    pulse = pulse.Select(x => x / max).ToArray();

                    Render(new AScanData(pulse), Color.Black);

                    break;
                }

            default:
                {
                    Dictionary<AScanData, Color> renders = new(); // AScanData with unique color for each rendered object

                    // The gate is computed only when gating is on; otherwise the traces carry null
                    // gate times.
                    var gateTimes_ns = _settings.UseGate ? new Tuple<double, double>(AScanSimHelpers.GateStartEnd_ns(ctx, Velocity).Item1, AScanSimHelpers.GateStartEnd_ns(ctx, Velocity).Item2) : null;

                    // Only non-simulated NDT data takes this branch; simulated NDT data and UT
                    // A-scan values use the simulation results below.
                    if (_dataProperties.Value.TryPickT0(out var ndtData, out _) && !ndtData.IsSimulated)
                    {
                        //this is real data
                        var results = ndtData.NDTData;
                        // Until the unfold task has completed successfully, nothing is added, and
                        // an empty set of traces is rendered.
                        if (results?.Unfolded != null && results.Unfolded.Task.Status == TaskStatus.RanToCompletion)
                        {
                            var dta = results.Unfolded.Task.Result;

                        
                            // Reads the beam at the context's beam index for its gate length.
                            var beam = dta.Beams[ctx.BeamIndex];

                            //2x longer pad, necessary for matching Matlab TTFR timebase
                            var beamTime_ns = beam.GateLength_s * 1e9 * 2.0;
                            // Pad and trace are two-way times in ns: a 5 µs wedge time gives a
                            // 10000 ns pad, a 20 µs gate gives 40000 ns, so timeBase and the array
                            // length are 50000.
                            var pad_ns = ctx.OneWayTimeInWedge_us * 1000.0 * 2;
                            

                            var timeBase = ctx.OneWayTimeInWedge_us*2e3 + beamTime_ns;



                            int dataLength = (int)Math.Ceiling(timeBase);

                            var radial = dta.SidePositionToSliceIndex(ctx.ProbeSidePosition);
                            // BeamNumber in the settings is one-based, hence the minus one.
                            var vals  = dta.ScanData.GetSliceAscan(radial, _settings.AScanBuild.BeamNumber-1);
                            // Each stored sample is placed at pad plus its fractional position
                            // times the beam time, so the interpolant is indexed in ns.
                            var interp = Interpolate.Linear(vals.SelectWithPercent((val,idx,pct)=> pad_ns +(pct.AsUnitInterval* beamTime_ns)), vals.Select(x => (double)x));

                            float[] asData = new float[dataLength];
                            var percNorm = (float)dta.ScanData.ScaleToPercentScreenHeight / 100.0f;
                            // Samples before the pad stay zero; each later ns is interpolated and
                            // scaled by the screen-height percentage divided by 100.
                            for (int i = (int)Math.Floor(pad_ns)  ; i < dataLength; i++)
                            {
                                asData[i] = (float)interp.Interpolate(i)* percNorm;
                            }
 



                            // The dictionary holds one trace per source; each trace is keyed by
                            // its data with the color used to draw it.
                            renders[new AScanData(asData, gateTimes_ns)] = Color.Green;
                        }
                    }
                    else
                    {
                        if (_dataResults?.Results != null)
                        {
                            var ascanBeams = AScanSimHelpers.GetBuildAscanHits(_dataResults, _settings);

                            // A spread of 0.25 is used for parallel beams, 1.0 otherwise.
                            var parallelSpreadN = _settings.AScanBuild.UseParallelBeams ? 0.25 : 1.0; // 0.25 => FWHM
                            var (pulse, pulseLength) = AScanSimHelpers.BuildPulseSymmetric(ctx.Frequency_mhz, 4000,  1e9, _settings.PulseProprties.PulseWidth / 100.0,spreadN: parallelSpreadN);
                            // The timebase is passed both in µs as the end time and in ns as the
                            // sample count, giving one sample per ns.
                            var simData = AScanSimHelpers.BuildAscan(_dataResults, ascanBeams, 0, _twoWayTimebaseMax_ns / 1000.0
                                , _twoWayTimebaseMax_ns
                                , pulse, pulseLength, false);

                            // Rectifies the simulated trace in place before it is drawn.
                            AScanSimHelpers.Rectify(simData);


                           
                            renders[new AScanData(simData,gateTimes_ns)] = Color.Blue;
                        }
                    }



                    // With no finished unfold or simulation results, the dictionary is empty and
                    // no traces are drawn.
                    Render(renders);

                    break;
                }
        }  
        // Reached after every branch, but not after the early return for missing data.
        AutoRefresh = true;
        
    }

    

    public static float[] BuildAttenuationCurve2(double attenuation_db_per_mm, double mmEnd, int n)
    {
        return Enumerable.Range(0, n).Select(i =>
        {
            // Spreads the n samples evenly from 0 to 1 inclusive; n = 5 gives 0, 0.25, 0.5, 0.75,
            // 1.
            double normIdx = (double)i / ((double)n - 1);
            double mm = normIdx * mmEnd;


            return (float)NDTLib.Attenuation.AttenuateByDB(attenuation_db_per_mm, mm);
        }).ToArray();
    }

    public static float[] BuildAttenuationCurve(double materialAttenuationPercent, int length)
    {
        // The percentage becomes the factor the curve approaches: 5 gives 0.05.
        double yMin = materialAttenuationPercent / 100.0;



        // Decays from 1 toward yMin without reaching it; with 5 percent and length 4 the values
        // are 1, about 0.473, 0.224 and 0.106.
        return Enumerable.Range(0, length).Select(i => (float)Math.Pow(yMin, i / (double)length)).ToArray();
    }

    #endregion


    #region Designer

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // The container owns the refresh timer, so disposing it also disposes the timer.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Timer timerRefresh;

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        timerRefresh = new System.Windows.Forms.Timer(components);
        SuspendLayout();
        // 
        // timerRefresh
        // 
        timerRefresh.Tick += timerRefresh_Tick;
        // 
        // AScanChart
        // 
        Size = new Size(636, 324);
        ResumeLayout(false);
    }

    #endregion
}
