/*
 * Hosts an A-scan chart window that shows either simulated NDT data or UT A-scan values, both held
 * in the one CurrData union. Each SetAScanData overload folds the incoming gain, wedge timing and
 * velocity into the chart settings with UpdateOnNewData. It then stores the result and starts the
 * build that fills the chart. For NDT data the build is the local simulation or, for measured
 * data, the unfolded scan task. The form fills its controls with ModelToUI, shows itself under
 * Controller.View if hidden, and raises the matching ValuesChanged event. Picker and setting edits
 * go through the NewSetting helpers to NewRender.
 */
using ZennoRia.Modules.AScan;
using MiraRa.Utilities;
using TelmeTra;
using SYTAREX;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZennoRia.AScan
{
    /// <summary>
    /// Summary description for frmAScan.
    /// </summary>
    public partial class frmAScan : Form
    {
        public frmAScan()
        {
            
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The simulation builder reads its input lazily from CurrData, so each run uses
            // whatever was last stored there. The key is built from Environment.TickCount, so it
            // changes from run to run.
            buildAscan = new TaskWrapperFactory<AScanSimulationDataResults, (string key, OneOf.OneOf<NDTDataValues, UTAscanValues> ascanValueData)>(nameof(buildAscan),
                () => BuildSingleAScanSimData,
                () => (key: Environment.TickCount.ToString(), CurrData),
                (a, b) => false
                );

            progressBar1.Visible = false;
            // The progress bar is shown only while progress reports arrive; the other two
            // callbacks hide it again.
            buildAscan.BindToWinforms(this, (x) => progressBar1.Visible = false, (pct) =>
            {
                // Progress is clamped to 0–100 before use, so an out-of-range report cannot push
                // an invalid value into the ProgressBar.
                progressBar1.Value = pct.ForceTo0To100().AsWholeNumberPercent;
                progressBar1.Visible = true;
            },
            () => progressBar1.Visible = false);

            // The picker has two states: true selects parallel beams and false selects spread
            // beams. Each state has its own icon and label.
            parallelBeamPicker = new ToolStripGenericPicker<bool>(true, (handler) => GalleryConstructor.AscanParallelBeams(handler),
            new System.Collections.Generic.Dictionary<bool, Image>()
            {
                { true, Properties.Resources.ascanParallelBeamsSmall },
                { false, Properties.Resources.ascanMultiAngleBeamsSmall },
            },
            new System.Collections.Generic.Dictionary<bool, string>()
            {
                { true, "Parallel Beams" },
                { false, "Spread Beams" },
            });
            
            parallelBeamToolStrip.Items.Add(parallelBeamPicker);

            // Switching beam modes also keeps the simulation beam count in a range that suits the
            // new mode.
            parallelBeamPicker.BoundPropertyChanged += (e) =>
            {
                if (parallelBeamPicker.CurrValue)
                {
                    // Parallel mode caps the beam count at 2000, so 5000 beams become 2000 and
                    // 1200 stay 1200.
                    NewSetting(
                    s => s.With(AScanBuild: s.AScanBuild.With(true, null, null, null, null, Math.Min(s.AScanBuild.NumSimulationBeams, 2000))));

                }
                else
                {
                    // Spread mode raises the beam count to at least 500, so 200 beams become 500
                    // and 800 stay 800. No recompute options are passed here, unlike a forced
                    // rebuild.
                    NewBuildSetting(s => s.With(false, null, null, null, null, Math.Max(s.NumSimulationBeams, 500)));

                    //
                    //Do not force a recompute, so they can turn between spread beams and parallel beams without re-computing.
                    //
                }
            };


            //do not recompute anything, because we just want the messaging to happen.
            ModelToUI(CurrData);
            // Runs the splitter handler once with null arguments so its layout work happens before
            // the user ever drags the splitter.
            split_SplitterMoved(null, null);
        }


        //This data model does have functions that we want access to individually. But there does not currently exist a bindign that has a static registration object that is associated to another object.
        //So this can't quite be statically bound. Rather, I think there should get a notification for a new object, then bind to that.
        //Rather than most updates pulling directly.
        public MiraRa.Utilities.TaskWrapperFactory<AScanSimulationDataResults, (string key, OneOf.OneOf<NDTDataValues, UTAscanValues> ascanValueData)> buildAscan;

        /// <summary>
        /// Raised at the end of the NDT overload of SetAScanData, always with false as the second
        /// value.
        /// </summary>
        public event EventHandler<(NDTDataValues vals, bool recalculate)> ValuesChangedNDT;
        /// <summary>
        /// Raised at the end of the UT overload of SetAScanData, always with false as the second
        /// value.
        /// </summary>
        public event EventHandler<(UTAscanValues utValues, bool fromDependentEvent)> ValuesChangedUT;

        /// <summary>
        /// Allows the any relevant settings as needed to process things that always set ascan data together. 
        /// 
        /// Notably, compensation gain computations 
        /// </summary>
        public Func<(NDTDataValues vals, RecomputeOptions recalculate), NDTDataValues> ProcessValuesChangedNDT = null;
        public Func<(UTAscanValues utValues, RecomputeOptions recompute), UTAscanValues> ProcessValuesChangedUT = null;

        /// <summary>
        /// Starts as an empty NDTDataValues, so the Match-based properties below have a value
        /// before any data is set.
        /// </summary>
        public OneOf.OneOf<NDTDataValues, UTAscanValues> CurrData { get; private set; } = new NDTDataValues();

        public AScanSimulationContext CurrAScanContext => CurrData.Match(
            ndt => ndt.AscanContext,
            ut => ut.AscanContext);

        public AScanChartSettings CurrSettings => CurrData.Match(
            ndt => ndt.AScanSettings,
            ut => ut.AScanSettings);
        
        /// <summary>
        /// UT data offers no beam choice, so the beam slider is limited to 1 and disabled.
        /// </summary>
        public void SetAScanData(UTAscanValues data, RecomputeOptions recomputeLocalAscan = RecomputeOptions.Always)
        {
            data = data.With(null, null, UpdateOnNewData(data.AScanSettings, data.AscanContext, data.UIGain));

            CurrData = data;

            valBeamNumber.Max = 1;
            valBeamNumber.Enabled = false;

            // The builder is only marked as changed when recompute is Always, or when it is
            // OnAutoRefresh and the settings have AutoRefresh on. RunAsync below is still called
            // in every case.
            if (recomputeLocalAscan == RecomputeOptions.Always || (recomputeLocalAscan == RecomputeOptions.OnAutoRefresh && data.AScanSettings.AutoRefresh))
                buildAscan.OnExternalStateChange(true);

            var currTaskWrapper = buildAscan.RunAsync();
            
            

            // The continuation is marshalled back to the UI thread and takes the run's cancel
            // token. The chart only receives a result that completed and is not null.
            currTaskWrapper.Task.ContinueWith(task => this.TryBeginInvoke(() =>
            {
                if (task.IsCompleted && task.Result != null && task == currTaskWrapper?.Task)
                    chart.SetAScanSource(data, task.Result);
            }), currTaskWrapper.CancelToken);

            ModelToUI(CurrData);
            // Shows the form owned by the main view the first time data arrives while it is
            // hidden.
            if (!Visible)
                this.Show(Controller.View);

            ValuesChangedUT?.Invoke(this, (data, false));
        }

        public void SetAScanData(NDTDataValues data, RecomputeOptions recomputeLocalAscan = RecomputeOptions.Always)
        {
            var context = data.AscanContext;           
            // Without a simulation context nothing is stored, no task starts and no event is
            // raised.
            if (context == null)
                return;
            data = data.With(null, null, null, null, null, null, null, UpdateOnNewData(data.AScanSettings, data.AscanContext, data.UIGain));

            CurrData = data;
            // The beam slider's upper bound follows the context's beam count, for example 64 beams
            // gives a range ending at 64.
            valBeamNumber.Max = context.NumBeams;
            valBeamNumber.Enabled = true;

            if (recomputeLocalAscan == RecomputeOptions.Always || (recomputeLocalAscan == RecomputeOptions.OnAutoRefresh && data.AScanSettings.AutoRefresh))
                buildAscan.OnExternalStateChange(true);
            // Simulated data goes through the local simulation builder. Measured data waits on the
            // unfolded NDT task instead and never calls RunAsync.
            if (data.IsSimulated)
            {
                var currTaskWrapper = buildAscan.RunAsync();

                currTaskWrapper.Task.ContinueWith(task => this.TryBeginInvoke(()=>
                {
                    if (task.IsCompleted && task.Result != null && task == currTaskWrapper?.Task)
                        chart.SetAScanSource(data, task.Result);
                }), currTaskWrapper.CancelToken);
            }
            else
            {
                var currTaskWrapper = data.NDTData.Unfolded;currTaskWrapper.EnsureStarted();

                currTaskWrapper.Task.ContinueWith(task => this.TryBeginInvoke(() =>
                {
                    // The measured path needs a finished run with scan data. The chart is then
                    // given the data with a null simulation result.
                    if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && task.Result.ScanData != null && task == currTaskWrapper?.Task)

                        chart.SetAScanSource(data, null);
                }), currTaskWrapper.CancelToken);
            }

            ModelToUI(CurrData);
            if (!Visible)
                this.Show(Controller.View);

            ValuesChangedNDT?.Invoke(this, (data, false));
        }

        /// <summary>
        /// Applies the UI gain in every case. Wedge zero offset and piece velocity are applied only
        /// when a context exists.
        /// </summary>
        static AScanChartSettings UpdateOnNewData(AScanChartSettings settings, AScanSimulationContext context, float UIGain)
        {


            AScanVisualizerSettings visProps = settings.VisualizerProperties.With(UIGain);

            if (context != null)
            {
                // With the zero offset locked, the offset is the two-way wedge time. For example,
                // 3.5 µs one way gives 7 µs.
                if (settings.LockZeroOffset) visProps = visProps.With(null, null, null, null, null, null, null, null, null, null, null, null, null, (float)context.OneWayTimeInWedge_us * 2f);
                // Depends on enum order: it covers every mode from Combined onward except
                // Independent. Because it runs after the lock step, these modes end with a zero
                // offset even when the offset is locked.
                if (settings.AScanBuild.AScanDisplayMode is >= AScanDisplayModes.Combined and not AScanDisplayModes.Independent)
                    //Combined mode needs the zero position to start at the first reflection point to put peaks in the correct spot.
                    visProps = visProps.With(null, null, null, null, null, null, null, null, null, null, null, null, null, 0d);
                // The velocity always follows the context's piece velocity, overwriting any value
                // held in the settings.
                visProps = visProps.With(null, null, null, null, null, null, null, null, null, null, null, null, (double)context.PieceVelocity_mm_us);
            }


            return settings.With(VisualizerProperties: visProps);
        }

        private void frmAScan_Load(object sender, EventArgs e)
        {
            // Restores the saved form settings before the controls are localized.
            sytarexRegistry.FormSetting.Load(this);

            StaticLocalization.LocalizeControls(this, null);
            StaticLocalization.LocalizeComponents(components);
        }

        private void frmAScan_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the form settings so the next Load can restore them, then asks for a redraw
            // because the window is going away.
            sytarexRegistry.FormSetting.Save(this);
            chart.Invalidate();
            Controller.RequestRender(); //A windows form has been closed, we want to render changes.
        }

        /// <summary>
        /// All three helpers pass through to NewRender with null for its two middle arguments.
        /// Their recompute options default to null unless the caller passes them.
        /// </summary>
        private void NewBuildSetting(Func<AScanBuildSettings, AScanBuildSettings> update, RecomputeOptions? recomputeSimulation = null, RecomputeOptions? recomputeLocalAscan = null) 
            => NewRender(sett =>sett.With(AScanBuild: update(sett.AScanBuild)), null, null, recomputeSimulation, recomputeLocalAscan);
        /// <summary>
        /// Wraps an edit of the visualizer settings into a whole-chart settings update.
        /// </summary>
        private void NewVizSetting(Func<AScanVisualizerSettings, AScanVisualizerSettings> update, RecomputeOptions? recomputeSimulation = null, RecomputeOptions? recomputeLocalAscan = null)
            => NewRender(sett => sett.With(VisualizerProperties: update(sett.VisualizerProperties)), null, null, recomputeSimulation, recomputeLocalAscan);
        /// <summary>
        /// Takes an edit of the whole chart settings, as used by the parallel-beam handler.
        /// </summary>
        private void NewSetting(Func<AScanChartSettings, AScanChartSettings> update, RecomputeOptions? recomputeSimulation = null, RecomputeOptions? recomputeLocalAscan = null)
            => NewRender(update, null, null, recomputeSimulation, recomputeLocalAscan);

        /// <summary>
        /// Created in the constructor and placed on parallelBeamToolStrip. Its value change drives
        /// the beam-count limits.
        /// </summary>
        public ToolStripGenericPicker<bool> parallelBeamPicker;
        private SYTAREX.UI.Graphite.SpinSlider spinGain;
        private SYTAREX.UI.Graphite.GroupBox groupDisplay;
        private SYTAREX.UI.Graphite.SpinSlider valGrass;
        private System.Windows.Forms.SplitContainer split;
        private SYTAREX.UI.Graphite.SpinSlider spinPulseWidth;
        private SYTAREX.UI.Plastic.ToolButton cmdDisplayMode;
        private SYTAREX.UI.Plastic.PlasticContextMenuStrip mnuDisplayMode;
        private System.Windows.Forms.ToolStripMenuItem mnuDisplayModeShear;
        private System.Windows.Forms.ToolStripMenuItem mnuDisplayModeCompession;
        private System.Windows.Forms.ToolStripMenuItem mnuDisplayModeCombined;
        private System.Windows.Forms.Label label3;
        private SYTAREX.UI.Plastic.PlasticContextMenuStrip menuChart;
        private System.Windows.Forms.ToolStripMenuItem mnuChartFitSignal;
        private System.Windows.Forms.ToolStripMenuItem mnuDisplayModeInitialPulse;
        private System.Windows.Forms.ToolStripMenuItem mnuDisplayModeAttenuationCurve;
        private SYTAREX.UI.Plastic.PlasticContextMenuStrip mnuWaveType;
        private System.Windows.Forms.ToolStripMenuItem mnuWaveTypeSine;
        private System.Windows.Forms.ToolStripMenuItem mnuWaveTypeSquare;
        private SYTAREX.UI.Graphite.GroupBox groupBoxSimulation;
        private System.Windows.Forms.Label lblShowGrid;
        private SYTAREX.UI.Plastic.ToolButton cmdShowGrid;
        private SYTAREX.UI.Plastic.PlasticContextMenuStrip mnuShowGrid;
        private System.Windows.Forms.ToolStripMenuItem mnuShowGridX;
        private System.Windows.Forms.ToolStripMenuItem mnuShowGridY;
        private System.Windows.Forms.ToolStripMenuItem mnuShowGridBoth;
        private SYTAREX.UI.Graphite.SpinCheckbox chkMaterialAttenuation;
        private SYTAREX.UI.Graphite.SpinSlider spinSpreadDensity;
        private SYTAREX.UI.Graphite.SpinSlider spinZeroOffset;
        private SYTAREX.UI.Popups.SuperTooltip tooltipProvider;
        protected System.Windows.Forms.HelpProvider helpProvider;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip3;
        private System.Windows.Forms.ToolStripButton cmdDisplay;
        private System.Windows.Forms.ToolStripLabel lblDisplay;
        private SYTAREX.UI.Graphite.SpinSlider spinTimeBase;
        private System.Windows.Forms.Label lblXAxis;
        private SYTAREX.UI.Graphite.SpinSlider spinRange;
        private SYTAREX.UI.Plastic.ToolButton cmdCompressionVelocity;
        private SYTAREX.UI.Plastic.ToolButton cmdShearVelocity;
        private SYTAREX.UI.Plastic.ToolButton cmdTimeAxis;
        private SYTAREX.UI.Plastic.PlasticContextMenuStrip mnuTimeAxis;
        private System.Windows.Forms.ToolStripMenuItem mnuTimeAxisTime;
        private System.Windows.Forms.ToolStripMenuItem mnuTimeAxisDistance;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
        private System.Windows.Forms.ToolStripButton cmdSimulationParameters;
        public AScanChart chart;
        /// <summary>
        /// The range and enabled state are set by each SetAScanData overload rather than by the
        /// user.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valBeamNumber;
        private System.Windows.Forms.ToolStripMenuItem mnuDisplayModeIndependent;
        private SYTAREX.UI.Graphite.SpinCheckbox chkApplyGate;
        private System.Windows.Forms.Label lblIndependentDescription;
        private System.Windows.Forms.Panel panel1;
        private SYTAREX.UI.Graphite.SpinCheckbox chkLockZeroOffset;
        /// <summary>
        /// Hidden at construction. Its visibility and value come only from the buildAscan bindings.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar1;
        private SYTAREX.UI.Plastic.ToolButton cmdSScan;
        private SYTAREX.UI.Graphite.SpinCheckbox chkAutoRegenerate;
        private SYTAREX.UI.Plastic.ToolButton cmdRegenerate;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.Button button1;
        private SYTAREX.UI.Graphite.SpinSlider valAttenuation;
        private SYTAREX.UI.Graphite.SpinCheckbox chkApplyTRCoefficients;
        private SYTAREX.UI.Graphite.SpinCheckbox chkApplyDirectivity;
        private SYTAREX.UI.Graphite.SpinSlider spinRangeInches;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private SYTAREX.UI.Plastic.ToolButton cmdMoreInfo;
        /// <summary>
        /// Holds the parallel/spread beam picker, which the constructor adds after
        /// InitializeComponent.
        /// </summary>
        private SYTAREX.UI.Plastic.PlasticToolStrip parallelBeamToolStrip;
    }
}
