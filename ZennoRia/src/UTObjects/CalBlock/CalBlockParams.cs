/*
 * Keeps the panel's controls and Controller.Document.CalBlock in step in both directions. Each
 * edit handler writes its control's value into the CalBlock, and most then rerun UpdateLimits and
 * UpdateReadouts and take an undo snapshot before calling UpdateAndRender. UpdateAndRender reloads
 * every control through CopyModelToUI and requests a render. UpdateLimits derives the radius caps,
 * the OD range and, for the circumferential shape, the width cap from the stored thickness and OD.
 */
using ZennoRia.Controls;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZennoRia.CalBlock;
using ZennoRia.Properties;
using static SYTAREX.UI.Graphite.SpinSlider;

namespace ZennoRia.UTObjects.CalBlock
{
    /// <summary>
    /// Every handler reads and writes Controller.Document.CalBlock directly, so a document must be
    /// loaded before any control fires.
    /// </summary>
    public class CalBlockParams : ParameterPanel
    {
        /// <summary>
        /// Its IsLocked state is stored as the CalBlock's AutoThickness. Its HardMin of 0.01 keeps
        /// the thickness above zero, so the OD floor in UpdateLimits is at least 1.02.
        /// </summary>
        private ZennoRia.Controls.SpinSliderLock valThickness;
        /// <summary>
        /// Still null until InitializeComponent creates it, which is why localization runs after
        /// that call.
        /// </summary>
        SYTAREX.UI.Popups.SuperTooltip tips;
        private SYTAREX.UI.Graphite.SpinSlider valRadiusLeft;
        private SYTAREX.UI.Graphite.SpinSlider valRadiusRight;
        /// <summary>
        /// Width and length each carry an absolute value, a factor and a FactorMode, and the
        /// handlers copy all three into the CalBlock together.
        /// </summary>
        private ZennoRia.Controls.FactorSpinSlider valWidth;
        private ZennoRia.Controls.FactorSpinSlider valLength;
        private SYTAREX.UI.Graphite.SpinSlider valD;
        /// <summary>
        /// The designer's 0 to 200 range is replaced by UpdateLimits on the first load or edit.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valOD;
        private SYTAREX.UI.Graphite.SpinCheckbox chkCircumferential;

        public event SimpleEventHandler DoBoundsVerification;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CalBlockParams()
		{
			
			InitializeComponent();

			// LocalizeControls on UserControls need to be done manually.
			StaticLocalization.LocalizeControls(this, tips);
			
		}

      

        /// <summary>
        /// Follows the common edit order: store the value in the model, recompute limits, refresh
        /// readouts, take the undo snapshot, then reload and render.
        /// </summary>
        private void valThickness_Changed(object sender, EventArgs e)
        {
            Controller.Document.CalBlock.Thickness = valThickness.Value;

            // Update limits and readout before undo
            UpdateLimits();
            UpdateReadouts();
            // The snapshot is taken after limits are applied, so undo restores the clamped OD
            // along with the thickness.
            Controller.UndoSnapshot("Target changed", "CalBlockThickness");

            UpdateAndRender();
        }

        /// <summary>
        /// Works from the model rather than the controls, except that it reads valOD's own current
        /// Max and Min.
        /// </summary>
        private void UpdateLimits()
        {
            // Edge radii are capped at the current thickness; this only moves the limit, it does
            // not rewrite radii already stored.
            valRadiusLeft.Max = Controller.Document.CalBlock.Thickness;
            valRadiusRight.Max = Controller.Document.CalBlock.Thickness;
            // OD floor is twice the thickness plus one, so with thickness 10 the OD can't go below
            // 21. Writing HardMin as well keeps typed values from slipping under it.
            valOD.Min = valOD.HardMin = Controller.Document.CalBlock.Thickness * 2 +1;
            // Max only ever grows here, to at least four times the thickness plus one (thickness
            // 10 gives 41), so a larger OD already set is never cut off.
            valOD.Max = Math.Max(valOD.Max , Controller.Document.CalBlock.Thickness * 2.0f * 2.0f+1);

            // In the Regular shape valWidth.Max is not touched, so it keeps the last
            // circumference-based cap after switching away from Circumferential.
            if (Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Circumferential)
            {
                // Pushes the stored OD up to the new floor when the block is curved, so raising
                // the thickness never leaves a diameter smaller than the wall allows.
                Controller.Document.CalBlock.OD = Math.Max(valOD.Min, Controller.Document.CalBlock.OD);
                // For a curved block the width can't exceed the outer circumference, OD times pi;
                // an OD of 50 allows about 157.08.
                valWidth.Max = (float)(Controller.Document.CalBlock.OD * Math.PI);
            }

            // Repaints the OD control so its new range is drawn even when its value did not
            // change.
            valOD.Refresh();
          
        }

        private void valWidth_Changed(object sender, EventArgs e)
        {
			Controller.Document.CalBlock.WidthAbs = valWidth.Value;
			Controller.Document.CalBlock.WidthFactor = valWidth.Factor;
			Controller.Document.CalBlock.WidthMode = valWidth.FactorMode;            

            UpdateLimits();
            UpdateReadouts();
            Controller.UndoSnapshot("Target changed", "CalBlockWidth");

            UpdateAndRender();
        }

        private void valLength_Changed(object sender, EventArgs eventArgs)
        {
			Controller.Document.CalBlock.LengthAbs = valLength.Value;
			Controller.Document.CalBlock.LengthFactor = valLength.Factor;
			Controller.Document.CalBlock.LengthMode = valLength.FactorMode;

            UpdateLimits();
            UpdateReadouts();
            Controller.UndoSnapshot("Target changed", "CalBlockLength");

            UpdateAndRender();
        }

        /// <summary>
        /// Uses the same order as the other dimensions, although UpdateLimits reads only thickness,
        /// shape and OD, not D.
        /// </summary>
        private void valD_Changed(object sender, EventArgs e)
        {
            Controller.Document.CalBlock.D = valD.Value;

            UpdateLimits();
            UpdateReadouts();
            Controller.UndoSnapshot("Target changed", "CalBlockD");

            UpdateAndRender();
        }

        /// <summary>
        /// Shared tail of most handlers. It records no undo step, so callers that want one take the
        /// snapshot before calling it.
        /// </summary>
        private void UpdateAndRender()
        {
            UpdateReadouts();


            // FindForm returns null when the panel is not on a form, and the is test then fails,
            // so the designer form is updated only when it hosts this panel.
            if (FindForm() is frmStandardCalBlockDesigner)
            {
                (FindForm() as frmStandardCalBlockDesigner).UpdateReadouts();
            }

            // Reloads every control from the document, which also reruns UpdateLimits and
            // UpdateReadouts, so any value the model adjusted shows up before the render.
            CopyModelToUI();

            // Requested last so the render sees the reloaded values and limits.
            Controller.RequestRender();
        }
        public override void UpdateReadouts()
        {
			// Only non-absolute modes have a width the model derives, so only those are copied
			// back; writing it in absolute mode would overwrite the user's typed value.
			if (Controller.Document.CalBlock.WidthMode != FactorModes.Absolute) valWidth.Value = Controller.Document.CalBlock.Width;
			if (Controller.Document.CalBlock.LengthMode != FactorModes.Absolute) valLength.Value = Controller.Document.CalBlock.Length;
			// Thickness is copied back on every call with no mode check, so a thickness the model
			// changed is always shown.
			valThickness.Value = Controller.Document.CalBlock.Thickness;

			// Each shape shows exactly one group. A shape other than these two would hide the OD
			// row and both radius rows.
			valOD.Visible =  Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Circumferential;
            valRadiusLeft.Visible = Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Regular;
            valRadiusRight.Visible = Controller.Document.CalBlock.CalBlockShape == CalBlockShapes.Regular;

            AutoSizeHeightToFitContents(true);
        }

        public void CopyModelToUI()
        {
            CopyModelToUI(Controller.Document.CalBlock);
        }

        /// <summary>
        /// Accepts any CalBlockPiece, but the UpdateLimits and UpdateReadouts calls at its end read
        /// Controller.Document.CalBlock, so limits and visibility follow the document's block even
        /// when another block is passed.
        /// </summary>
        internal void CopyModelToUI(CalBlockPiece block)
        {
            Text = block.BlockID;
            valThickness.Value = block.Thickness;
            valWidth.FactorMode = block.WidthMode;
            valWidth.Value = block.WidthAbs;
            valWidth.Factor = block.WidthFactor;

            valLength.FactorMode = block.LengthMode;
            valLength.Value = block.LengthAbs;
            valLength.Factor = block.LengthFactor;

            valD.Value = block.D;
            // A locked thickness control means the document's AutoThickness is set; a manual value
            // is only written back when it is unlocked.
            valThickness.IsLocked = block.AutoThickness;

            valRadiusLeft.Value = block.RadiusLeft;
            valRadiusRight.Value = block.RadiusRight;

            chkCircumferential.Checked = block.CalBlockShape == CalBlockShapes.Circumferential;
            valOD.Value = block.OD;

            // Enabled follows the same shape rule that UpdateReadouts uses for visibility, so a
            // hidden row is also disabled.
            valOD.Enabled =  block.CalBlockShape == CalBlockShapes.Circumferential;
            valRadiusLeft.Enabled =  block.CalBlockShape == CalBlockShapes.Regular;
            valRadiusRight.Enabled = block.CalBlockShape == CalBlockShapes.Regular;

            // Limits are set after the values are loaded, so they are based on the block just
            // copied in rather than on the last one.
            UpdateLimits();
            UpdateReadouts();
        }

        /// <summary>
        /// Toggling the lock records no undo snapshot, unlike the dimension handlers.
        /// </summary>
        private void valThickness_LockStateChanged(object Sender)
        {
            Controller.Document.CalBlock.AutoThickness = valThickness.IsLocked;

            // On unlock, the value on screen becomes the stored thickness at once, so the model
            // and the control agree.
            if (!Controller.Document.CalBlock.AutoThickness)
            {
                Controller.Document.CalBlock.Thickness = valThickness.Value;
            }

            UpdateAndRender();
        }

        private void valRadiusRight_Changed(object sender, EventArgs e)
        {
            // Radius edits skip the limit and readout refresh because nothing else depends on
            // them; they only store the value, record undo and redraw.
            Controller.Document.CalBlock.RadiusRight = valRadiusRight.Value;
            Controller.UndoSnapshot("Target changed", "CalBlockRadiusRight");

            Controller.RequestRender();
        }

        private void valRadiusLeft_Changed(object sender, EventArgs e)
        {
            Controller.Document.CalBlock.RadiusLeft = valRadiusLeft.Value;
            Controller.UndoSnapshot("Target changed", "CalBlockRadiusLeft");

            Controller.RequestRender();
        }

        private void CalBlockParams_CaptionChanged(object Sender)
        {
            // The panel caption holds the block ID, so renaming the panel renames the block.
            Controller.Document.CalBlock.BlockID = Text;
            // Passes null as the key, where the dimension handlers pass a per-field name.
            Controller.UndoSnapshot("Target changed", null);

            UpdateAndRender();
        }

        private void valOD_Changed(object sender, EventArgs e)
        {
            // OD edits record no undo step, unlike the other dimensions.
            Controller.Document.CalBlock.OD = valOD.Value;
            // The reload reruns UpdateLimits, which in the curved shape recomputes the width cap
            // from the new OD. An OD of 60 gives about 188.5.
            UpdateAndRender();
        }

        private void valShape_Changed(object sender, EventArgs e)
        {
            // The checkbox is the only source of the shape: checked means Circumferential,
            // otherwise Regular.
            Controller.Document.CalBlock.CalBlockShape = chkCircumferential.Checked ? CalBlockShapes.Circumferential : CalBlockShapes.Regular;
            // The reload reruns UpdateLimits, so switching to Circumferential can raise the stored
            // OD to the thickness floor. This edit records no undo step.
            UpdateAndRender();
            // Called again with false after the refresh, since switching shape shows or hides the
            // OD and radius rows and changes the panel height.
            AutoSizeHeightToFitContents(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is the container passed to the tooltip's constructor. The null check
            // covers Dispose running before InitializeComponent has set it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base panel is disposed on both paths, including the one where disposing is
            // false.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalBlockParams));
            this.tips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.valRadiusLeft = new SYTAREX.UI.Graphite.SpinSlider();
            this.valRadiusRight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valD = new SYTAREX.UI.Graphite.SpinSlider();
            this.valThickness = new ZennoRia.Controls.SpinSliderLock();
            this.valWidth = new ZennoRia.Controls.FactorSpinSlider();
            this.valLength = new ZennoRia.Controls.FactorSpinSlider();
            this.valOD = new SYTAREX.UI.Graphite.SpinSlider();
            this.chkCircumferential = new SYTAREX.UI.Graphite.SpinCheckbox();
            this.SuspendLayout();
            // 
            // tips
            // 
            this.tips.InitialDelay = 1000;
            this.tips.ShowDelay = 10000;
            // 
            // valRadiusLeft
            // 
            this.valRadiusLeft.AllowMouseScrollWheel = true;
            this.valRadiusLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valRadiusLeft.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valRadiusLeft.CaptionWidth = 100;
            this.valRadiusLeft.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.SpinOnly;
            this.valRadiusLeft.FillVisible = true;
            this.valRadiusLeft.Format = "0.00";
            this.valRadiusLeft.HardMax = 10000000F;
            this.valRadiusLeft.HardMin = -10000000F;
            this.valRadiusLeft.HideDisabledText = false;
            this.valRadiusLeft.Image = null;
            this.valRadiusLeft.Increment = 1F;
            this.valRadiusLeft.Key = null;
            this.valRadiusLeft.Location = new System.Drawing.Point(4, 129);
            this.valRadiusLeft.Margin = new System.Windows.Forms.Padding(2);
            this.valRadiusLeft.Max = 100F;
            this.valRadiusLeft.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valRadiusLeft.Min = 0F;
            this.valRadiusLeft.MinimumSize = new System.Drawing.Size(80, 15);
            this.valRadiusLeft.Name = "valRadiusLeft";
            this.valRadiusLeft.OverrideMax = true;
            this.valRadiusLeft.ScaleValue = 0F;
            this.valRadiusLeft.ShowDisabledValue = true;
            this.valRadiusLeft.Size = new System.Drawing.Size(427, 15);
            this.valRadiusLeft.TabIndex = 51;
            this.valRadiusLeft.Text = "$2104 Left Radius";
            this.valRadiusLeft.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valRadiusLeft, null);
            this.valRadiusLeft.UnitLabel = "mm";
            this.valRadiusLeft.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valRadiusLeft.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valRadiusLeft.UnitWidth = 25;
            this.valRadiusLeft.Value = 0F;
            this.valRadiusLeft.ValueCM = 0F;
            this.valRadiusLeft.ValueDM = 0F;
            this.valRadiusLeft.ValueFT = 0F;
            this.valRadiusLeft.ValueIN = 0F;
            this.valRadiusLeft.ValueM = 0F;
            this.valRadiusLeft.ValueMM = 0F;
            this.valRadiusLeft.Changed += new System.EventHandler(this.valRadiusLeft_Changed);
            // 
            // valRadiusRight
            // 
            this.valRadiusRight.AllowMouseScrollWheel = true;
            this.valRadiusRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valRadiusRight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valRadiusRight.CaptionWidth = 100;
            this.valRadiusRight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.SpinOnly;
            this.valRadiusRight.FillVisible = true;
            this.valRadiusRight.Format = "0.00";
            this.valRadiusRight.HardMax = 10000000F;
            this.valRadiusRight.HardMin = -10000000F;
            this.valRadiusRight.HideDisabledText = false;
            this.valRadiusRight.Image = null;
            this.valRadiusRight.Increment = 1F;
            this.valRadiusRight.Key = null;
            this.valRadiusRight.Location = new System.Drawing.Point(4, 148);
            this.valRadiusRight.Margin = new System.Windows.Forms.Padding(2);
            this.valRadiusRight.Max = 100F;
            this.valRadiusRight.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valRadiusRight.Min = 0F;
            this.valRadiusRight.MinimumSize = new System.Drawing.Size(80, 15);
            this.valRadiusRight.Name = "valRadiusRight";
            this.valRadiusRight.OverrideMax = true;
            this.valRadiusRight.ScaleValue = 0F;
            this.valRadiusRight.ShowDisabledValue = true;
            this.valRadiusRight.Size = new System.Drawing.Size(427, 15);
            this.valRadiusRight.TabIndex = 52;
            this.valRadiusRight.Text = "$2105 Right Radius";
            this.valRadiusRight.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valRadiusRight, null);
            this.valRadiusRight.UnitLabel = "mm";
            this.valRadiusRight.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valRadiusRight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valRadiusRight.UnitWidth = 25;
            this.valRadiusRight.Value = 0F;
            this.valRadiusRight.ValueCM = 0F;
            this.valRadiusRight.ValueDM = 0F;
            this.valRadiusRight.ValueFT = 0F;
            this.valRadiusRight.ValueIN = 0F;
            this.valRadiusRight.ValueM = 0F;
            this.valRadiusRight.ValueMM = 0F;
            this.valRadiusRight.Changed += new System.EventHandler(this.valRadiusRight_Changed);
            // 
            // valD
            // 
            this.valD.AllowMouseScrollWheel = true;
            this.valD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valD.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valD.CaptionWidth = 100;
            this.valD.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.SpinOnly;
            this.valD.FillVisible = true;
            this.valD.Format = "0.00";
            this.valD.HardMax = 10000000F;
            this.valD.HardMin = -10000000F;
            this.valD.HideDisabledText = false;
            this.valD.Image = null;
            this.valD.Increment = 1F;
            this.valD.Key = null;
            this.valD.Location = new System.Drawing.Point(4, 110);
            this.valD.Margin = new System.Windows.Forms.Padding(2);
            this.valD.Max = 100F;
            this.valD.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valD.Min = 0F;
            this.valD.MinimumSize = new System.Drawing.Size(80, 15);
            this.valD.Name = "valD";
            this.valD.OverrideMax = true;
            this.valD.ScaleValue = 0F;
            this.valD.ShowDisabledValue = true;
            this.valD.Size = new System.Drawing.Size(427, 15);
            this.valD.TabIndex = 51;
            this.valD.Text = "D";
            this.valD.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valD, null);
            this.valD.UnitLabel = "mm";
            this.valD.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valD.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valD.UnitWidth = 25;
            this.valD.Value = 0F;
            this.valD.ValueCM = 0F;
            this.valD.ValueDM = 0F;
            this.valD.ValueFT = 0F;
            this.valD.ValueIN = 0F;
            this.valD.ValueM = 0F;
            this.valD.ValueMM = 0F;
            this.valD.Changed += new System.EventHandler(this.valD_Changed);
            // 
            // valThickness
            // 
            this.valThickness.AllowMouseScrollWheel = true;
            this.valThickness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valThickness.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valThickness.CaptionWidth = 100;
            this.valThickness.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Bar;
            this.valThickness.FillVisible = true;
            this.valThickness.Format = "0.00";
            this.valThickness.HardMax = 10000000F;
            this.valThickness.HardMin = 0.01F;
            this.valThickness.HideDisabledText = false;
            this.valThickness.Image = ((System.Drawing.Image)(resources.GetObject("valThickness.Image")));
            this.valThickness.Increment = 1F;
            this.valThickness.IsLocked = true;
            this.valThickness.Key = null;
            this.valThickness.Location = new System.Drawing.Point(4, 53);
            this.valThickness.Max = 200F;
            this.valThickness.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valThickness.Min = 0.01F;
            this.valThickness.MinimumSize = new System.Drawing.Size(80, 15);
            this.valThickness.Name = "valThickness";
            this.valThickness.OverrideMax = true;
            this.valThickness.ScaleValue = 200F;
            this.valThickness.ShowDisabledValue = true;
            this.valThickness.Size = new System.Drawing.Size(427, 15);
            this.valThickness.TabIndex = 47;
            this.valThickness.Text = "$1086 Thickness";
            this.valThickness.TicSpace = 0F;
            this.tips.SetToolTip(this.valThickness, "$1086 Thickness");
            this.tips.SetToolTipImage(this.valThickness, ZennoRia.Properties.Resources.TipPieceDimThickness);
            this.valThickness.UnitLabel = "mm";
            this.valThickness.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valThickness.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valThickness.UnitWidth = 25;
            this.valThickness.Value = 200F;
            this.valThickness.ValueCM = 20F;
            this.valThickness.ValueDM = 2F;
            this.valThickness.ValueFT = 0.656168F;
            this.valThickness.ValueIN = 7.87402F;
            this.valThickness.ValueM = 0.2F;
            this.valThickness.ValueMM = 200F;
            this.valThickness.LockStateChanged += new SimpleEventHandler(this.valThickness_LockStateChanged);
            this.valThickness.Changed += new System.EventHandler(this.valThickness_Changed);
            // 
            // valWidth
            // 
            this.valWidth.AllowMouseScrollWheel = true;
            this.valWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWidth.CaptionWidth = 120;
            this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.SpinOnly;
            this.valWidth.Factor = 0.5F;
            this.valWidth.FactorMode = ZennoRia.FactorModes.Absolute;
            this.valWidth.FillVisible = true;
            this.valWidth.Format = "0.00";
            this.valWidth.HardMax = 10000000F;
            this.valWidth.HardMin = -10000000F;
            this.valWidth.HideDisabledText = false;
            this.valWidth.Image = null;
            this.valWidth.Increment = 1F;
            this.valWidth.Key = null;
            this.valWidth.Location = new System.Drawing.Point(4, 72);
            this.valWidth.Max = 1000F;
            this.valWidth.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valWidth.Min = 0F;
            this.valWidth.MinimumSize = new System.Drawing.Size(80, 15);
            this.valWidth.Name = "valWidth";
            this.valWidth.OverrideMax = true;
            this.valWidth.ScaleValue = 0F;
            this.valWidth.ShowDisabledValue = true;
            this.valWidth.Size = new System.Drawing.Size(427, 15);
            this.valWidth.TabIndex = 53;
            this.valWidth.Text = "$1185 Width";
            this.valWidth.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valWidth, ZennoRia.Properties.Resources.TipPieceDimWidth);
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWidth.UnitWidth = 25;
            this.valWidth.Value = 0F;
            this.valWidth.ValueCM = 0F;
            this.valWidth.ValueDM = 0F;
            this.valWidth.ValueFT = 0F;
            this.valWidth.ValueIN = 0F;
            this.valWidth.ValueM = 0F;
            this.valWidth.ValueMM = 0F;
            this.valWidth.Changed += new System.EventHandler(this.valWidth_Changed);
            // 
            // valLength
            // 
            this.valLength.AllowMouseScrollWheel = true;
            this.valLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLength.CaptionWidth = 120;
            this.valLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.SpinOnly;
            this.valLength.Factor = 0.5F;
            this.valLength.FactorMode = ZennoRia.FactorModes.Absolute;
            this.valLength.FillVisible = true;
            this.valLength.Format = "0.00";
            this.valLength.HardMax = 10000000F;
            this.valLength.HardMin = -10000000F;
            this.valLength.HideDisabledText = false;
            this.valLength.Image = null;
            this.valLength.Increment = 1F;
            this.valLength.Key = null;
            this.valLength.Location = new System.Drawing.Point(4, 91);
            this.valLength.Max = 1000F;
            this.valLength.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valLength.Min = 0F;
            this.valLength.MinimumSize = new System.Drawing.Size(80, 15);
            this.valLength.Name = "valLength";
            this.valLength.OverrideMax = true;
            this.valLength.ScaleValue = 0F;
            this.valLength.ShowDisabledValue = true;
            this.valLength.Size = new System.Drawing.Size(427, 15);
            this.valLength.TabIndex = 53;
            this.valLength.Text = "$1536 Depth";
            this.valLength.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valLength, ZennoRia.Properties.Resources.TipPieceDimDepth);
            this.valLength.UnitLabel = "mm";
            this.valLength.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valLength.UnitWidth = 25;
            this.valLength.Value = 0F;
            this.valLength.ValueCM = 0F;
            this.valLength.ValueDM = 0F;
            this.valLength.ValueFT = 0F;
            this.valLength.ValueIN = 0F;
            this.valLength.ValueM = 0F;
            this.valLength.ValueMM = 0F;
            this.valLength.Changed += new System.EventHandler(this.valLength_Changed);
            // 
            // valOD
            // 
            this.valOD.AllowMouseScrollWheel = true;
            this.valOD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valOD.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valOD.CaptionWidth = 100;
            this.valOD.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.SpinOnly;
            this.valOD.FillVisible = true;
            this.valOD.Format = "0.00";
            this.valOD.HardMax = 10000000F;
            this.valOD.HardMin = -10000000F;
            this.valOD.HideDisabledText = false;
            this.valOD.Image = null;
            this.valOD.Increment = 1F;
            this.valOD.Key = null;
            this.valOD.Location = new System.Drawing.Point(4, 167);
            this.valOD.Margin = new System.Windows.Forms.Padding(2);
            this.valOD.Max = 200F;
            this.valOD.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valOD.Min = 0F;
            this.valOD.MinimumSize = new System.Drawing.Size(80, 15);
            this.valOD.Name = "valOD";
            this.valOD.OverrideMax = true;
            this.valOD.ScaleValue = 50F;
            this.valOD.ShowDisabledValue = true;
            this.valOD.Size = new System.Drawing.Size(427, 15);
            this.valOD.TabIndex = 54;
            this.valOD.Text = "$1303 OD";
            this.valOD.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valOD, null);
            this.valOD.UnitLabel = "mm";
            this.valOD.UnitMode = SYTAREX.UI.UnitModes.Absolute;
            this.valOD.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valOD.UnitWidth = 25;
            this.valOD.Value = 50F;
            this.valOD.ValueCM = 5F;
            this.valOD.ValueDM = 0.5F;
            this.valOD.ValueFT = 0.164042F;
            this.valOD.ValueIN = 1.968505F;
            this.valOD.ValueM = 0.05F;
            this.valOD.ValueMM = 50F;
            this.valOD.Visible = false;
            this.valOD.Changed += new System.EventHandler(this.valOD_Changed);
            // 
            // chkCircumferential
            // 
            this.chkCircumferential.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.chkCircumferential.CaptionWidth = 100;
            this.chkCircumferential.Checked = false;
            this.chkCircumferential.FillVisible = true;
            this.chkCircumferential.Image = null;
            this.chkCircumferential.Location = new System.Drawing.Point(4, 34);
            this.chkCircumferential.MaximumSize = new System.Drawing.Size(99100, 15);
            this.chkCircumferential.MinimumSize = new System.Drawing.Size(80, 15);
            this.chkCircumferential.Name = "chkCircumferential";
            this.chkCircumferential.Size = new System.Drawing.Size(427, 15);
            this.chkCircumferential.TabIndex = 55;
            this.chkCircumferential.Text = "$2324 Circumferential";
            this.tips.SetToolTipImage(this.chkCircumferential, null);
            this.chkCircumferential.Changed += new System.EventHandler(this.valShape_Changed);
            // 
            // CalBlockParams
            // 
            this.AllowCaptionEdit = true;
            this.Controls.Add(this.chkCircumferential);
            this.Controls.Add(this.valThickness);
            this.Controls.Add(this.valWidth);
            this.Controls.Add(this.valLength);
            this.Controls.Add(this.valD);
            this.Controls.Add(this.valRadiusLeft);
            this.Controls.Add(this.valRadiusRight);
            this.Controls.Add(this.valOD);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CalBlockParams";
            this.ShowCollapse = true;
            this.Size = new System.Drawing.Size(435, 180);
            this.tips.SetToolTipImage(this, null);
            this.CaptionChanged += new SimpleEventHandler(this.CalBlockParams_CaptionChanged);
            this.ResumeLayout(false);

        }

        
        #endregion
	}
}
