using System;

using SYTAREX.UI;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;

using System.ComponentModel;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Control class for configuring/managing the parameters for a single vertical hole target
    /// </summary>
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public partial class StandardTargetParamsVerticalHole : StandardTargetParams
	{
		#region Construction and Tear-Down
     
		/// <summary>
		/// Creates a new instance of StandardTargetParamsVerticalHole.
		/// </summary>
		public StandardTargetParamsVerticalHole() : base()
		{
			InitializeComponent();
			// The child controls must exist before they can be localized, so this call stays after
			// InitializeComponent.
			StaticLocalization.LocalizeControls(this, tooltip);

			this.Text            = "Vertical Hole";
			this.Image           = Properties.Resources.targetVHole;
        }
		#endregion
    
		#region Data Copy
        /// <summary>
        /// Copy the current model instance to the local UI
        /// </summary>
        protected internal override void CopyModelToUI()
		{
			// The base copy runs first. UpdateReadouts at the end reads TargetFace to decide
			// whether the Z field is enabled.
			base.CopyModelToUI();

			// A direct cast, so a target of any other type throws here rather than leaving fields
			// unset.
			StandardTargetVerticalHole target = (StandardTargetVerticalHole)this._target;

			valX.FactorMode = target.XMode;
			valX.Value = target.Xabs;
			valX.Factor = target.Xfactor;

			// Y mode for Y readout
			valY.FactorMode = target.YMode;
			valY.Value = target.Zabs;
			valY.Factor = target.Zfactor;

			// Depth mode for depth readout
			valDepth.FactorMode = target.DepthMode;
			valDepth.Value = target.Depth;
			valDepth.Factor = target.DepthFactor;

			// Diameter has no factor or mode. It is always absolute, and the slider keeps it at
			// 0.001 or more.
			valDiameter.Value = target.Diameter;

			// Replaces absolute-mode readouts with the positions the model computes.
			UpdateReadouts();
		}

		/// <summary>
		/// User changed the local X value
		/// </summary>
		private void valX_Changed(object sender, EventArgs e)
		{
			StandardTargetVerticalHole target = (StandardTargetVerticalHole) this._target;
			// Absolute value, factor and mode are all stored, so switching mode later keeps both
			// inputs.
			target.Xabs = valX.Value;
			target.Xfactor = valX.Factor;
			target.XMode = valX.FactorMode;
			UpdateReadouts();
			
			// Register the undo BEFORE calling RequestRender
			Controller.UndoSnapshot("Target changed", "CalBlockX");
			Controller.RequestRender();
		}

        /// <summary>
        /// Update the UI from the model
        /// </summary>
        public override void UpdateReadouts()
		{
			StandardTargetVerticalHole target = (StandardTargetVerticalHole)this._target;
			// In relative mode the field holds the user's factor input, so it is left alone.
			// Otherwise it shows the resolved position from the model.
			if(target.XMode == FactorModes.Absolute)
				valX.Value = target.X;
			if(target.YMode == FactorModes.Absolute)
				valY.Value = target.Y;
			if(target.DepthMode == FactorModes.Absolute)
				valDepth.Value = target.Depth;
			// A target on the middle face has no editable Z, so the field is disabled rather than
			// hidden.
			valY.Enabled = target.TargetFace != CalTargetFaces.Middle;
		}

		private void valLength_Changed(object sender, EventArgs e)
		{
		}

		private void valDepth_Changed(object sender, EventArgs e)
		{
			StandardTargetVerticalHole target = this._target as StandardTargetVerticalHole;
			target.DepthAbs = valDepth.Value;
			target.DepthFactor = valDepth.Factor;
			target.DepthMode = valDepth.FactorMode;
			UpdateReadouts();
			// Register the undo BEFORE calling RequestRender
			Controller.UndoSnapshot("Target changed", "CalBlockDepth");
			Controller.RequestRender();
		}

		private void valWidth_Changed(object sender, EventArgs e)
		{
			StandardTargetVerticalHole target = this._target as StandardTargetVerticalHole;
			// Written straight to the model with no factor, matching how CopyModelToUI reads it
			// back.
			target.Diameter = valDiameter.Value;
			UpdateReadouts();
			// Register the undo BEFORE calling RequestRender
			Controller.UndoSnapshot("Target changed", "CalBlockWidth");
			Controller.RequestRender();
		}

		/// <summary>
		/// User changed the local Y value
		/// </summary>
		private void valY_Changed(object sender, EventArgs e)
		{
			StandardTargetVerticalHole target = this._target as StandardTargetVerticalHole;
			target.Zabs = valY.Value;
			target.Zfactor = valY.Factor;
			target.YMode = valY.FactorMode;
			UpdateReadouts();
			// Register the undo BEFORE calling RequestRender
			Controller.UndoSnapshot("Target changed", "CalBlockY");
			Controller.RequestRender();
		}
        
		#endregion
    }
}
