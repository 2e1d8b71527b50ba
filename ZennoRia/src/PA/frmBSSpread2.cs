/*
 * Edits a spread beamset through eleven sliders. Each slider change saves all of them into the
 * beamset and requests a redraw. Changes to the five element-count sliders are first tried on a
 * throwaway beamset and refused if it fails validation. LoadBeamsetProperties fills the sliders,
 * enables only those of the current spacing mode and refreshes the element preview.
 * UpdateParameterBounds refits the beamset, reloads it and resets the slider maxima.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using ZennoRia.UTObjects.PhasedArray.Beamsets;

namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a spread beamset: apertures moved along the array with the angle spread
	/// from the first to the last angle. The toolbar's spacing button picks compound-S (beams
	/// spread from the start to the end element, one per angle step) or uniform spacing (a number
	/// of beams an element step apart); the sliders of the other spacing are disabled.
	/// </summary>
	public class frmBSSpread2 : BeamsetPropertiesFormCommon
	{
		private SpinSlider valTransducerStartElement;
		private SpinSlider valEndElement;
		private SpinSlider valApertureElements;
		private SpinSlider valAngleMin;
		private SpinSlider valAngleMax;
		private SpinSlider valAngleStep;
		private SpinSlider valNumBeams;
		private SpinSlider valElementStep;
		private SpinSlider valFocusLength;
		private SpinSlider valGateStart;
		private SpinSlider valGateLength;

		public frmBSSpread2()
		{
			InitializeComponent();
			cmdCompoundS.Visible = true;
		}

		public new PABeamsetSpread Beamset => (PABeamsetSpread)_beamset;

		private void UpdateDrawing(object sender, EventArgs e)
		{
			SaveBeamsetProperties();
			RequestRender();
		}

		private void ValidateParameters(object sender, SpinSlider.ValidationEventArgs args)
		{
			// The candidate values go into a throwaway beamset with the same spacing, so a
			// rejected edit never reaches the beamset being edited.
			var temp = new PABeamsetSpread(Beamset.SubjectPiece, Beamset.Probe) { CompoundS_Spacing = Beamset.CompoundS_Spacing };
			SaveBeamsetProperties(temp);
			args.Cancel = !(temp.IsValid() && temp.ValidateElements(false));
		}

		private void frmBSSpread2_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!Disposing)
				Controller.UndoSnapshot($"Edits to Beamset \"{Beamset.Label}\" Parameters", null);
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				Controller.Focus();
			}
		}

		public override void SaveBeamsetProperties()
		{
			base.SaveBeamsetProperties();
			SaveBeamsetProperties(Beamset);
		}

		/// <summary>
		/// Writes every slider, including the ones disabled for the current spacing mode, so the
		/// inactive mode's values are also stored in the beamset.
		/// </summary>
		private void SaveBeamsetProperties(PABeamsetSpread beamset)
		{
			beamset.StartElement = valTransducerStartElement.ValueInt;
			beamset.EndElement = valEndElement.ValueInt;
			beamset.ApertureElements = valApertureElements.ValueInt;
			beamset.AngleMin = valAngleMin.Value;
			beamset.AngleMax = valAngleMax.Value;
			beamset.AngleStep = valAngleStep.Value;
			beamset.NumBeams = valNumBeams.ValueInt;
			beamset.ElementStep = valElementStep.ValueInt;
			beamset.FocusLength = valFocusLength.Value;
			beamset.GateStart = valGateStart.Value;
			beamset.GateLength = valGateLength.Value;
		}

		public override void LoadBeamsetProperties()
		{
			base.LoadBeamsetProperties();
			valTransducerStartElement.Value = Beamset.StartElement;
			valEndElement.Value = Beamset.EndElement;
			valApertureElements.Value = Beamset.ApertureElements;
			valAngleMin.Value = Beamset.AngleMin;
			valAngleMax.Value = Beamset.AngleMax;
			valAngleStep.Value = Beamset.AngleStep;
			valNumBeams.Value = Beamset.NumBeams;
			valElementStep.Value = Beamset.ElementStep;
			beamStyle.CopyBeamsetToParameters(Beamset);
			valFocusLength.Value = Beamset.FocusLength;
			valGateStart.Value = Beamset.GateStart;
			valGateLength.Value = Beamset.GateLength;

			// With compound-S spacing on, End Element and Angle Step are enabled and Number of
			// Beams and Element Step are disabled; with it off, the reverse holds.
			bool compoundS = Beamset.CompoundS_Spacing;
			valEndElement.Enabled = valAngleStep.Enabled = compoundS;
			valNumBeams.Enabled = valElementStep.Enabled = !compoundS;
			UpdateCalculatedProperties();
		}

		/// <summary>
		/// Focus length can only be edited when a focus type is set.
		/// </summary>
		public override void UpdateFocusLength()
		{
			valFocusLength.Enabled = FocusType != FocusTypes.None;
		}

		public override void UpdateCalculatedProperties()
		{
			Preview.TxElements = Beamset.TxElementUsage;
			Preview.RxElements = Beamset.RxElementUsage;
		}

		public override void UpdateParameterBounds()
		{
			Beamset.FitToTransducer();
			LoadBeamsetProperties();
			// Start, end, beam count and element step all take the transducer's element count as
			// their maximum, so a 64-element array caps each at 64. The aperture follows the
			// instrument's law channels instead.
			int elements = Beamset.Probe.Transducer.TotalElements;
			valTransducerStartElement.Max = valEndElement.Max = valNumBeams.Max = valElementStep.Max = elements;
			valApertureElements.Max = Controller.Document.DrawingInfo.InstrumentLawChannels;
			Refresh();
		}

		/// <summary>
		/// Angle Step runs from 0.1 to 10 degrees in 0.1 steps. Only the five integer element
		/// sliders get the Validate handler.
		/// </summary>
		private void InitializeComponent()
		{
			valTransducerStartElement = new SpinSlider { Name = "valTransducerStartElement", Text = "$1076 Start Element", Location = new Point(3, 54), Format = "0", Min = 1, Max = 255 };
			valEndElement = new SpinSlider { Name = "valEndElement", Text = "End Element", Location = new Point(3, 73), Format = "0", Min = 1, Max = 255 };
			valApertureElements = new SpinSlider { Name = "valApertureElements", Text = "$1077 Aperture Elements", Location = new Point(3, 92), Format = "0", Min = 1, Max = 255 };
			valAngleMin = new SpinSlider { Name = "valAngleMin", Text = "Angle Min", Location = new Point(3, 111), Format = "0.0", Min = -89, Max = 89, UnitMode = UnitModes.Angle, UnitLabel = "°" };
			valAngleMax = new SpinSlider { Name = "valAngleMax", Text = "Angle Max", Location = new Point(3, 130), Format = "0.0", Min = -89, Max = 89, UnitMode = UnitModes.Angle, UnitLabel = "°" };
			valAngleStep = new SpinSlider { Name = "valAngleStep", Text = "Angle Step", Location = new Point(3, 149), Format = "0.0", Min = 0.1f, Max = 10, Increment = 0.1f, UnitMode = UnitModes.Angle, UnitLabel = "°" };
			valNumBeams = new SpinSlider { Name = "valNumBeams", Text = "$1078 Number of Beams", Location = new Point(3, 168), Format = "0", Min = 1, Max = 255 };
			valElementStep = new SpinSlider { Name = "valElementStep", Text = "$1136 Element Step", Location = new Point(3, 187), Format = "0", Min = 1, Max = 255 };
			valFocusLength = new SpinSlider { Name = "valFocusLength", Text = "$1588 Focus Length", Location = new Point(3, 206), Min = 0, Max = 500, UnitMode = UnitModes.Length, UnitLabel = "mm" };
			valGateStart = new SpinSlider { Name = "valGateStart", Text = "$1589 Gate Start", Location = new Point(3, 225), Min = 0, Max = 500, UnitMode = UnitModes.Length, UnitLabel = "mm" };
			valGateLength = new SpinSlider { Name = "valGateLength", Text = "$1590 Gate Length", Location = new Point(3, 244), Min = 0, Max = 500, UnitMode = UnitModes.Length, UnitLabel = "mm" };
			SuspendLayout();
			foreach (SpinSlider slider in new[] { valTransducerStartElement, valEndElement, valApertureElements, valAngleMin, valAngleMax, valAngleStep,
				valNumBeams, valElementStep, valFocusLength, valGateStart, valGateLength })
			{
				slider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				slider.DisplayMode = SpinSlider.SpinSliderDisplayModes.Normal;
				slider.Size = new Size(478, 15);
				slider.UnitWidth = 30;
				slider.Changed += UpdateDrawing;
				Controls.Add(slider);
			}
			foreach (SpinSlider slider in new[] { valTransducerStartElement, valEndElement, valApertureElements, valNumBeams, valElementStep })
				slider.Validate += ValidateParameters;

			BackColor = Color.FromArgb(239, 239, 239);
			ClientSize = new Size(484, 377);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmBSSpread2";
			Text = "Spread Beamset Configuration";
			FormClosing += frmBSSpread2_FormClosing;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
