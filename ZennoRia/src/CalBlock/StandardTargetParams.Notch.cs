/*
 * Edits a notch target through five sliders: X, a second position slider captioned Z, length,
 * depth and width. Setting Target on the base panel runs CopyModelToUI, which loads each slider
 * from the target. Each slider's Changed handler writes its values back, refreshes readouts, takes
 * an undo snapshot and requests a render. UpdateReadouts is shared by both paths and by the base
 * panel's face handler.
 */
using System;
using System.Windows.Forms;
using ZennoRia.Controls;

namespace ZennoRia.CalBlock
{
	/// <summary>
	/// Parameter panel for a notch target.
	/// </summary>
	[System.ComponentModel.Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class StandardTargetParamsNotch : StandardTargetParams
	{
		// Shape controls
		private ZennoRia.Controls.FactorSpinSlider	valLength;
		private SYTAREX.UI.Graphite.SpinSlider	valWidth;
		private ZennoRia.Controls.FactorSpinSlider	valDepth;
		private ZennoRia.Controls.FactorSpinSlider valY;
		private ZennoRia.Controls.FactorSpinSlider valX;
		private SYTAREX.UI.Popups.SuperTooltip tooltip;

		/// <summary>
		/// base() runs the base InitializeComponent first, so Anchor and TargetFace already exist
		/// when this InitializeComponent moves and resizes them.
		/// </summary>
		public StandardTargetParamsNotch(): base()
		{
			InitializeComponent();

			SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, tooltip);

			// This caption holds only until a target is assigned, because the base CopyModelToUI
			// sets Text to the target name.
			this.Text = "Notch";
			this.Image = ZennoRia.Properties.Resources.TargetTypeNotch;
		}

		/// <summary>
		/// Sliders are stacked 19 pixels apart from y = 34 in the order X, Y, Length, Depth, Width.
		/// Each SetChildIndex call below moves a control to index 0, so valX, called last, ends
		/// first.
		/// </summary>
		private void InitializeComponent()
		{
			this.valX = new ZennoRia.Controls.FactorSpinSlider();
			this.valLength = new ZennoRia.Controls.FactorSpinSlider();
			this.valWidth = new SYTAREX.UI.Graphite.SpinSlider();
			this.valDepth = new ZennoRia.Controls.FactorSpinSlider();
			this.valY = new ZennoRia.Controls.FactorSpinSlider();
			this.SuspendLayout();
			// 
			// Anchor
			// 
			this.Anchor.AnchorTypes = ZennoRia.Controls.Misc_IU.TargetAnchorTypes.Notch;
			this.Anchor.Location = new System.Drawing.Point(0, 29);
			this.Anchor.MinimumSize = new System.Drawing.Size(23, 23);
			this.Anchor.Size = new System.Drawing.Size(63, 77);
			// 
			// targetFacePicker1
			// 
			this.TargetFace.Location = new System.Drawing.Point(0, 105);
			this.TargetFace.ShowMiddle = true;
			// 
			// valX
			// 
			this.valX.AllowMouseScrollWheel = true;
			this.valX.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
			this.valX.CaptionWidth = 100;
			this.valX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valX.Factor = 0.5F;
			this.valX.FactorMode = ZennoRia.FactorModes.Absolute;
			this.valX.FillVisible = true;
			this.valX.Format = "0.00";
			this.valX.HardMax = 1E+07F;
			this.valX.HardMin = -1E+07F;
			this.valX.HideDisabledText = false;
			this.valX.Image = null;
			this.valX.Increment = 1F;
			this.valX.Key = null;
			this.valX.Location = new System.Drawing.Point(100, 34);
			this.valX.Margin = new System.Windows.Forms.Padding(2);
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
			this.valX.Text = "X";
			this.valX.TicSpace = 0F;
			this.valX.UnitLabel = "mm";
			this.valX.UnitMode = SYTAREX.UI.UnitModes.Ruler;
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
			// valLength
			// 
			this.valLength.AllowMouseScrollWheel = true;
			this.valLength.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
			this.valLength.CaptionWidth = 100;
			this.valLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valLength.Factor = 0.5F;
			this.valLength.FactorMode = ZennoRia.FactorModes.Absolute;
			this.valLength.FillVisible = true;
			this.valLength.Format = "0.00";
			this.valLength.HardMax = 1E+07F;
			this.valLength.HardMin = -1E+07F;
			this.valLength.HideDisabledText = false;
			this.valLength.Image = null;
			this.valLength.Increment = 1F;
			this.valLength.Key = null;
			this.valLength.Location = new System.Drawing.Point(100, 72);
			this.valLength.Margin = new System.Windows.Forms.Padding(2);
			this.valLength.Max = 100F;
			this.valLength.MaximumSize = new System.Drawing.Size(99100, 15);
			this.valLength.Min = 0F;
			this.valLength.MinimumSize = new System.Drawing.Size(80, 15);
			this.valLength.Name = "valLength";
			this.valLength.OverrideMax = true;
			this.valLength.ScaleValue = 0F;
			this.valLength.ShowDisabledValue = true;
			this.valLength.Size = new System.Drawing.Size(568, 15);
			this.valLength.TabIndex = 4;
			this.valLength.Text = "$1184 Length";
			this.valLength.TicSpace = 0F;
			this.valLength.UnitLabel = "mm";
			this.valLength.UnitMode = SYTAREX.UI.UnitModes.Ruler;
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
			// valWidth
			// 
			this.valWidth.AllowMouseScrollWheel = true;
			this.valWidth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
			this.valWidth.CaptionWidth = 100;
			this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valWidth.FillVisible = true;
			this.valWidth.Format = "0.00";
			this.valWidth.HardMax = 1E+07F;
			this.valWidth.HardMin = -1E+07F;
			this.valWidth.HideDisabledText = false;
			this.valWidth.Image = null;
			this.valWidth.Increment = 1F;
			this.valWidth.Key = null;
			this.valWidth.Location = new System.Drawing.Point(100, 110);
			this.valWidth.Margin = new System.Windows.Forms.Padding(2);
			this.valWidth.Max = 100F;
			this.valWidth.MaximumSize = new System.Drawing.Size(99100, 15);
			this.valWidth.Min = 0F;
			this.valWidth.MinimumSize = new System.Drawing.Size(80, 15);
			this.valWidth.Name = "valWidth";
			this.valWidth.OverrideMax = true;
			this.valWidth.ScaleValue = 0F;
			this.valWidth.ShowDisabledValue = true;
			this.valWidth.Size = new System.Drawing.Size(568, 15);
			this.valWidth.TabIndex = 5;
			this.valWidth.Text = "$1185 Width";
			this.valWidth.TicSpace = 0F;
			this.valWidth.UnitLabel = "mm";
			this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Ruler;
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
			// valDepth
			// 
			this.valDepth.AllowMouseScrollWheel = true;
			this.valDepth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
			this.valDepth.CaptionWidth = 100;
			this.valDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valDepth.Factor = 0.5F;
			this.valDepth.FactorMode = ZennoRia.FactorModes.Absolute;
			this.valDepth.FillVisible = true;
			this.valDepth.Format = "0.00";
			this.valDepth.HardMax = 1E+07F;
			this.valDepth.HardMin = -1E+07F;
			this.valDepth.HideDisabledText = false;
			this.valDepth.Image = null;
			this.valDepth.Increment = 1F;
			this.valDepth.Key = null;
			this.valDepth.Location = new System.Drawing.Point(100, 91);
			this.valDepth.Margin = new System.Windows.Forms.Padding(2);
			this.valDepth.Max = 100F;
			this.valDepth.MaximumSize = new System.Drawing.Size(99100, 15);
			this.valDepth.Min = 0F;
			this.valDepth.MinimumSize = new System.Drawing.Size(80, 15);
			this.valDepth.Name = "valDepth";
			this.valDepth.OverrideMax = true;
			this.valDepth.ScaleValue = 0F;
			this.valDepth.ShowDisabledValue = true;
			this.valDepth.Size = new System.Drawing.Size(568, 15);
			this.valDepth.TabIndex = 5;
			this.valDepth.Text = "$1536 Depth";
			this.valDepth.TicSpace = 0F;
			this.valDepth.UnitLabel = "mm";
			this.valDepth.UnitMode = SYTAREX.UI.UnitModes.Ruler;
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
			// valY
			// 
			this.valY.AllowMouseScrollWheel = true;
			this.valY.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.valY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
			this.valY.CaptionWidth = 100;
			this.valY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valY.Factor = 0.5F;
			this.valY.FactorMode = ZennoRia.FactorModes.Absolute;
			this.valY.FillVisible = true;
			this.valY.Format = "0.00";
			this.valY.HardMax = 1E+07F;
			this.valY.HardMin = -1E+07F;
			this.valY.HideDisabledText = false;
			this.valY.Image = null;
			this.valY.Increment = 1F;
			this.valY.Key = null;
			this.valY.Location = new System.Drawing.Point(100, 53);
			this.valY.Margin = new System.Windows.Forms.Padding(2);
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
			this.valY.Text = "Z";
			this.valY.TicSpace = 0F;
			this.valY.UnitLabel = "mm";
			this.valY.UnitMode = SYTAREX.UI.UnitModes.Ruler;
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
			// StandardTargetParamsNotch
			// 
			this.Controls.Add(this.valX);
			this.Controls.Add(this.valY);
			this.Controls.Add(this.valLength);
			this.Controls.Add(this.valDepth);
			this.Controls.Add(this.valWidth);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "StandardTargetParamsNotch";
			this.Size = new System.Drawing.Size(672, 129);
			this.Controls.SetChildIndex(this.valWidth, 0);
			this.Controls.SetChildIndex(this.valDepth, 0);
			this.Controls.SetChildIndex(this.valLength, 0);
			this.Controls.SetChildIndex(this.TargetFace, 0);
			this.Controls.SetChildIndex(this.Anchor, 0);
			this.Controls.SetChildIndex(this.valY, 0);
			this.Controls.SetChildIndex(this.valX, 0);
			this.ResumeLayout(false);

		}

		protected internal override void CopyModelToUI()
		{
			base.CopyModelToUI ();
			// The cast requires _target to be a StandardTargetNotch; any other target type throws
			// here.
			StandardTargetNotch targ = (StandardTargetNotch)_target;
			
			// Each slider gets its mode, then its absolute value, then its factor, so the control
			// holds all three before UpdateReadouts replaces the shown value for non-absolute
			// modes.
			valX.FactorMode = targ.XMode;
			valX.Value = targ.Xabs;
			valX.Factor = targ.Xfactor;
			
			valY.FactorMode = targ.YMode;
			// valY is loaded from the Zabs and Zfactor pair with its mode taken from YMode, the
			// same three fields valY_Changed writes back.
			valY.Value = targ.Zabs;
			valY.Factor = targ.Zfactor;
			
			valLength.FactorMode = targ.LengthMode;
			valLength.Value = targ.LengthAbs;
			valLength.Factor = targ.LengthFactor;
					
			valDepth.FactorMode = targ.DepthMode;
			valDepth.Value = targ.Depth;
			valDepth.Factor = targ.DepthFactor;

			// Width has no factor mode, so it is always shown and stored as the absolute value
			// entered.
			valWidth.Value = targ.Width;
			// UpdateReadouts runs last so computed values replace the absolute values just loaded.
			// For example, with XMode not Absolute, valX ends up showing targ.X rather than
			// targ.Xabs.
			UpdateReadouts ();
		}
		
		#region param Change handlers

		private void valX_Changed(object sender, System.EventArgs e)
		{
			StandardTargetNotch targ = _target as StandardTargetNotch;

			// All three fields are written back whichever one changed, so the model always matches
			// the control's mode, value and factor together.
			targ.Xabs = valX.Value;
			targ.Xfactor = valX.Factor;
			targ.XMode = valX.FactorMode;
			// Because this runs after the write-back, the slider shows the computed value as soon
			// as its mode leaves Absolute.
			UpdateReadouts ();
			// The snapshot is taken after the model is updated, so undo records the new state; the
			// key names which field changed.
			Controller.UndoSnapshot ("Target changed", "CalBlockX");
			Controller.RequestRender ();
		}
		
		/// <summary>
		/// For factor-based modes the slider shows the value the target computes, not the stored
		/// absolute; absolute modes keep what the user typed.
		/// </summary>
		public override void UpdateReadouts ()
		{
			StandardTargetNotch targ = (StandardTargetNotch) _target;
			// Width is not refreshed here, so its slider always keeps the stored value.
			if (targ.XMode != FactorModes.Absolute) valX.Value = targ.X;
			if (targ.LengthMode != FactorModes.Absolute) valLength.Value = targ.Length;
			if (targ.YMode != FactorModes.Absolute) valY.Value = targ.Y;
			if (targ.DepthMode != FactorModes.Absolute) valDepth.Value = targ.Depth;
			// Y is disabled while the face is Middle, but the stored Y value is kept.
			valY.Enabled = targ.TargetFace != CalTargetFaces.Middle;
		}

		private void valLength_Changed(object sender, System.EventArgs e)
		{
			StandardTargetNotch targ = _target as StandardTargetNotch;

			targ.LengthAbs = valLength.Value;
			targ.LengthFactor = valLength.Factor;
			targ.LengthMode = valLength.FactorMode;
			UpdateReadouts ();
			Controller.UndoSnapshot ("Target changed", "CalBlockLength");
			Controller.RequestRender ();
		}
		
		private void valDepth_Changed(object sender, System.EventArgs e)
		{
			StandardTargetNotch targ = _target as StandardTargetNotch;
			
			targ.DepthAbs = valDepth.Value;
			targ.DepthFactor = valDepth.Factor;
			targ.DepthMode = valDepth.FactorMode;
			UpdateReadouts ();
			Controller.UndoSnapshot ("Target changed", "CalBlockDepth");
			Controller.RequestRender ();
		}
		
		/// <summary>
		/// Only Width is written back. UpdateReadouts still runs so the other sliders' computed
		/// readouts are refreshed.
		/// </summary>
		private void valWidth_Changed(object sender, System.EventArgs e)
		{
			StandardTargetNotch targ = _target as StandardTargetNotch;
			
			targ.Width = valWidth.Value;
			UpdateReadouts ();
			Controller.UndoSnapshot ("Target changed", "CalBlockWidth");
			Controller.RequestRender ();
		}
		
		private void valY_Changed(object sender, System.EventArgs e)
		{
			StandardTargetNotch targ = _target as StandardTargetNotch;
			
			targ.Zabs = valY.Value;
			targ.Zfactor = valY.Factor;
			targ.YMode = valY.FactorMode;
			UpdateReadouts ();
			Controller.UndoSnapshot ("Target changed", "CalBlockY");
			Controller.RequestRender ();
		}

		#endregion

	}
}
