/*
 * Edits the parameters of a side drilled hole calibration target through four sliders: X, Y, Depth
 * and Diameter. CopyModelToUI loads the StandardTargetSDH held in _target into the sliders. Each
 * slider's Changed handler writes back to that model, refreshes the derived readouts, records a
 * keyed undo snapshot and requests a render. Every method casts _target to StandardTargetSDH, so
 * _target must hold that type before any of them runs.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// The parent-control designer lets this panel be edited as a container of child controls in
    /// the forms designer.
    /// </summary>
    [System.ComponentModel.Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class StandardTargetParamsSideHole : StandardTargetParams
    {
        // Special properties
        private SYTAREX.UI.Graphite.SpinSlider valDiameter;
        /// <summary>
        /// X, Y and Depth use factor sliders and can be stored as an absolute value or as a factor.
        /// Diameter is a plain slider and is always absolute.
        /// </summary>
        private ZennoRia.Controls.FactorSpinSlider valX;
        private ZennoRia.Controls.FactorSpinSlider valY;
        private ZennoRia.Controls.FactorSpinSlider valDepth;

        public StandardTargetParamsSideHole() : base()
        {
            InitializeComponent();

            // Localization runs after InitializeComponent because the child controls and the
            // tooltip component it is given exist only from that point.
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, tooltip);
            this.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$2107 Side Drilled Hole");
            this.Image = ZennoRia.Properties.Resources.TargetTypeHole;
        }

        #region Designer generated
        private SYTAREX.UI.Popups.SuperTooltip tooltip;
        private System.ComponentModel.IContainer components;
#pragma warning disable 1591

        /// <summary>
        /// The three factor sliders start in Absolute mode with factor 0.5. All four sliders start
        /// at value 0, with a 0–100 range, hard limits of ±1E+07 and millimetre units.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.valX = new ZennoRia.Controls.FactorSpinSlider();
            this.valY = new ZennoRia.Controls.FactorSpinSlider();
            this.valDepth = new ZennoRia.Controls.FactorSpinSlider();
            this.valDiameter = new SYTAREX.UI.Graphite.SpinSlider();
            this.tooltip = new SYTAREX.UI.Popups.SuperTooltip(this.components); // must get created to give tooltips to embedded controls
            this.SuspendLayout();
            // 
            // Anchor
            // 
            this.Anchor.AnchorCorner = ZennoRia.Controls.Misc_IU.TargetAnchorCorners.TL;
            this.Anchor.Location = new System.Drawing.Point(0, 29);
            this.Anchor.MinimumSize = new System.Drawing.Size(63, 33);
            this.Anchor.Size = new System.Drawing.Size(63, 58);
            this.tooltip.SetToolTipImage(this.Anchor, null);
            // 
            // TargetFace
            // 
            this.TargetFace.Location = new System.Drawing.Point(0, 86);
            this.tooltip.SetToolTipImage(this.TargetFace, null);
            // 
            // valX
            // 
            this.valX.AllowMouseScrollWheel = true;
            this.valX.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.valX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valX.CaptionWidth = 100;
            this.valX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.FactorsOnly;
            this.valX.Factor = 0.5F;
            this.valX.FactorMode = FactorModes.Absolute;
            this.valX.FillVisible = true;
            this.valX.Format = "0.00";
            this.valX.HardMax = 1E+07F;
            this.valX.HardMin = -1E+07F;
            this.valX.HideDisabledText = false;
            this.valX.Image = null;
            this.valX.Increment = 1F;
            this.valX.Key = null;
            this.valX.Location = new System.Drawing.Point(100, 34);
            this.valX.Max = 100F;
            this.valX.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valX.Min = 0F;
            this.valX.MinimumSize = new System.Drawing.Size(80, 15);
            this.valX.Name = "valX";
            this.valX.OverrideMax = true;
            this.valX.ScaleValue = 0F;
            this.valX.ShowDisabledValue = true;
            this.valX.Size = new System.Drawing.Size(568, 15);
            this.valX.TabIndex = 4;
            this.valX.Text = "$1445 X";
            this.valX.TicSpace = 0F;
            this.tooltip.SetToolTipImage(this.valX, null);
            this.valX.UnitLabel = "mm";
            this.valX.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valX.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valX.UnitWidth = 25;
            this.valX.Value = 0F;
            this.valX.ValueCM = 0F;
            this.valX.ValueDM = 0F;
            this.valX.ValueFT = 0F;
            this.valX.ValueIN = 0F;
            this.valX.ValueM = 0F;
            this.valX.ValueMM = 0F;
            this.valX.Changed += new System.EventHandler(this.valX_Changed);
            // 
            // valY
            // 
            this.valY.AllowMouseScrollWheel = true;
            this.valY.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.valY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valY.CaptionWidth = 100;
            this.valY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.FactorsOnly;
            this.valY.Factor = 0.5F;
            this.valY.FactorMode = FactorModes.Absolute;
            this.valY.FillVisible = true;
            this.valY.Format = "0.00";
            this.valY.HardMax = 1E+07F;
            this.valY.HardMin = -1E+07F;
            this.valY.HideDisabledText = false;
            this.valY.Image = null;
            this.valY.Increment = 1F;
            this.valY.Key = null;
            this.valY.Location = new System.Drawing.Point(100, 53);
            this.valY.Max = 100F;
            this.valY.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valY.Min = 0F;
            this.valY.MinimumSize = new System.Drawing.Size(80, 15);
            this.valY.Name = "valY";
            this.valY.OverrideMax = true;
            this.valY.ScaleValue = 0F;
            this.valY.ShowDisabledValue = true;
            this.valY.Size = new System.Drawing.Size(568, 15);
            this.valY.TabIndex = 4;
            this.valY.Text = "$2106 Y";
            this.valY.TicSpace = 0F;
            this.tooltip.SetToolTipImage(this.valY, null);
            this.valY.UnitLabel = "mm";
            this.valY.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valY.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valY.UnitWidth = 25;
            this.valY.Value = 0F;
            this.valY.ValueCM = 0F;
            this.valY.ValueDM = 0F;
            this.valY.ValueFT = 0F;
            this.valY.ValueIN = 0F;
            this.valY.ValueM = 0F;
            this.valY.ValueMM = 0F;
            this.valY.Changed += new System.EventHandler(this.valY_Changed);
            // 
            // valDepth
            // 
            this.valDepth.AllowMouseScrollWheel = true;
            this.valDepth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.valDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valDepth.CaptionWidth = 100;
            this.valDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.FactorsOnly;
            this.valDepth.Factor = 0.5F;
            this.valDepth.FactorMode = FactorModes.Absolute;
            this.valDepth.FillVisible = true;
            this.valDepth.Format = "0.00";
            this.valDepth.HardMax = 1E+07F;
            this.valDepth.HardMin = -1E+07F;
            this.valDepth.HideDisabledText = false;
            this.valDepth.Image = null;
            this.valDepth.Increment = 1F;
            this.valDepth.Key = null;
            this.valDepth.Location = new System.Drawing.Point(100, 72);
            this.valDepth.Max = 100F;
            this.valDepth.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valDepth.Min = 0F;
            this.valDepth.MinimumSize = new System.Drawing.Size(80, 15);
            this.valDepth.Name = "valDepth";
            this.valDepth.OverrideMax = true;
            this.valDepth.ScaleValue = 0F;
            this.valDepth.ShowDisabledValue = true;
            this.valDepth.Size = new System.Drawing.Size(568, 15);
            this.valDepth.TabIndex = 4;
            this.valDepth.Text = "$1536 Depth";
            this.valDepth.TicSpace = 0F;
            this.tooltip.SetToolTipImage(this.valDepth, null);
            this.valDepth.UnitLabel = "mm";
            this.valDepth.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valDepth.UnitWidth = 25;
            this.valDepth.Value = 0F;
            this.valDepth.ValueCM = 0F;
            this.valDepth.ValueDM = 0F;
            this.valDepth.ValueFT = 0F;
            this.valDepth.ValueIN = 0F;
            this.valDepth.ValueM = 0F;
            this.valDepth.ValueMM = 0F;
            this.valDepth.Changed += new System.EventHandler(this.valDepth_Changed);
            // 
            // valDiameter
            // 
            this.valDiameter.AllowMouseScrollWheel = true;
            this.valDiameter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.valDiameter.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valDiameter.CaptionWidth = 100;
            this.valDiameter.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.FactorsOnly;
            this.valDiameter.FillVisible = true;
            this.valDiameter.Format = "0.00";
            this.valDiameter.HardMax = 1E+07F;
            this.valDiameter.HardMin = -1E+07F;
            this.valDiameter.HideDisabledText = false;
            this.valDiameter.Image = null;
            this.valDiameter.Increment = 1F;
            this.valDiameter.Key = null;
            this.valDiameter.Location = new System.Drawing.Point(100, 91);
            this.valDiameter.Max = 100F;
            this.valDiameter.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valDiameter.Min = 0F;
            this.valDiameter.MinimumSize = new System.Drawing.Size(80, 15);
            this.valDiameter.Name = "valDiameter";
            this.valDiameter.OverrideMax = true;
            this.valDiameter.ScaleValue = 0F;
            this.valDiameter.ShowDisabledValue = true;
            this.valDiameter.Size = new System.Drawing.Size(568, 15);
            this.valDiameter.TabIndex = 5;
            this.valDiameter.Text = "$1188 Diameter";
            this.valDiameter.TicSpace = 0F;
            this.tooltip.SetToolTipImage(this.valDiameter, null);
            this.valDiameter.UnitLabel = "mm";
            this.valDiameter.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valDiameter.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valDiameter.UnitWidth = 25;
            this.valDiameter.Value = 0F;
            this.valDiameter.ValueCM = 0F;
            this.valDiameter.ValueDM = 0F;
            this.valDiameter.ValueFT = 0F;
            this.valDiameter.ValueIN = 0F;
            this.valDiameter.ValueM = 0F;
            this.valDiameter.ValueMM = 0F;
            this.valDiameter.Changed += new System.EventHandler(this.valDiameter_Changed);
            // 
            // tooltip
            // 
            this.tooltip.InitialDelay = 1000;
            this.tooltip.ShowDelay = 10000;
            // 
            // StandardTargetParamsSideHole
            // 
            this.Controls.Add(this.valX);
            this.Controls.Add(this.valY);
            this.Controls.Add(this.valDepth);
            this.Controls.Add(this.valDiameter);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "StandardTargetParamsSideHole";
            this.Size = new System.Drawing.Size(672, 110);
            this.tooltip.SetToolTipImage(this, null);
            this.Controls.SetChildIndex(this.valDiameter, 0);
            this.Controls.SetChildIndex(this.valDepth, 0);
            this.Controls.SetChildIndex(this.TargetFace, 0);
            this.Controls.SetChildIndex(this.Anchor, 0);
            this.Controls.SetChildIndex(this.valY, 0);
            this.Controls.SetChildIndex(this.valX, 0);
            this.ResumeLayout(false);
        }
#pragma warning restore 1591
        #endregion


        protected internal override void CopyModelToUI()
        {
            // The base class fills its own controls first. This method then fills only the side
            // hole fields.
            base.CopyModelToUI();

            // Copy from this.target into the UI controls
            var t = (StandardTargetSDH)this._target;

            // The mode is set before the value and factor so that each control reads them in the
            // right mode.
            this.valX.FactorMode = t.XMode;
            this.valX.Value = t.Xabs;
            this.valX.Factor = t.Xfactor;

            this.valY.FactorMode = t.YMode;
            this.valY.Value = t.Yabs;
            this.valY.Factor = t.Yfactor;

            this.valDepth.FactorMode = t.DepthMode;
            this.valDepth.Value = t.DepthAbs;
            this.valDepth.Factor = t.DepthFactor;

            // Diameter has no mode or factor to restore, so only its value is set.
            this.valDiameter.Value = t.Diameter;

            // Runs last so that in factor modes the derived readouts replace the stored absolute
            // values written just above.
            this.UpdateReadouts();
        }

        private void valX_Changed(object sender, EventArgs e)
        {
            // Handlers are wired in InitializeComponent, so they can fire whenever a slider raises
            // Changed.
            var t = this._target as StandardTargetSDH;
            // The model is updated before the readouts are refreshed and the undo snapshot is
            // taken, so both see the new value.
            t.Xabs = this.valX.Value;
            t.Xfactor = this.valX.Factor;
            t.XMode = this.valX.FactorMode;
            this.UpdateReadouts();
            // Each field uses its own key, so changes to X, Y, Depth and Diameter are recorded as
            // separate undo steps.
            Controller.UndoSnapshot("Target changed", "CalBlockX");
            // Rendering comes last so the view draws the updated model.
            Controller.RequestRender();
        }
        private void valY_Changed(object sender, EventArgs e)
        {
            var t = this._target as StandardTargetSDH;
            t.Yabs = this.valY.Value;
            t.Yfactor = this.valY.Factor;
            t.YMode = this.valY.FactorMode;
            this.UpdateReadouts();
            // The key "CalBlockY" keeps Y edits separate from the other fields in the undo
            // history.
            Controller.UndoSnapshot("Target changed", "CalBlockY");
            Controller.RequestRender();
        }
        private void valDepth_Changed(object sender, EventArgs e)
        {
            var t = this._target as StandardTargetSDH;
            t.DepthAbs = this.valDepth.Value;
            t.DepthFactor = this.valDepth.Factor;
            t.DepthMode = this.valDepth.FactorMode;
            this.UpdateReadouts();
            Controller.UndoSnapshot("Target changed", "CalBlockDepth");
            Controller.RequestRender();
        }
        private void valDiameter_Changed(object sender, EventArgs e)
        {
            var t = this._target as StandardTargetSDH;
            // Diameter is always absolute, so only the value is copied.
            t.Diameter = this.valDiameter.Value;
            this.UpdateReadouts();
            Controller.UndoSnapshot("Target changed", "CalBlockDiameter");
            Controller.RequestRender();
        }

        /// <summary>
        /// In any mode other than Absolute, the slider shows the position the target derives from
        /// its factor, so the readout is refreshed from the model's computed X, Y and Depth.
        /// Diameter has no factor mode and is left alone.
        /// </summary>
        public override void UpdateReadouts()
        {
            var t = (StandardTargetSDH)this._target;
            // For example, when X is in a factor mode with a stored Xabs of 0, the slider is
            // overwritten with the model's computed X. In Absolute mode the stored value stays as
            // entered.
            if (t.XMode != FactorModes.Absolute) 
                this.valX.Value = t.X;
            if (t.YMode != FactorModes.Absolute)
                this.valY.Value = t.Y;
            if (t.DepthMode != FactorModes.Absolute)
                this.valDepth.Value = t.Depth;
        }
    }
}
