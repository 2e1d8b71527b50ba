/*
 * Edits a sectorial beamset through eight sliders. Each slider change saves every slider into the
 * beamset and requests a redraw. A start-element or aperture change is first tried on a throwaway
 * beamset and refused if that beamset fails validation. LoadBeamsetProperties fills the sliders
 * from the beamset and refreshes the element preview. UpdateParameterBounds refits the beamset
 * before reloading it and resetting the slider maxima.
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
	/// Parameter form of a sectorial (S-scan) beamset: one aperture swept from the first to the
	/// last angle. Like frmBSLinear, each slider change is saved to the beamset and redrawn; a
	/// closed form is only hidden and kept by its beamset.
	/// </summary>
	public class frmBSSectorial2 : BeamsetPropertiesFormCommon
	{
		private SpinSlider valTransducerStartElement;
		private SpinSlider valApertureElements;
		private SpinSlider valNumBeams;
		private SpinSlider valAngleMin;
		private SpinSlider valAngleMax;
		private SpinSlider valFocusLength;
		private SpinSlider valGateStart;
		private SpinSlider valGateLength;

		public frmBSSectorial2()
		{
			InitializeComponent();
		}

		public new PABeamsetSectorial Beamset => (PABeamsetSectorial)_beamset;

		private void UpdateDrawing(object sender, EventArgs e)
		{
			SaveBeamsetProperties();
			RequestRender();
		}

		/// <summary>
		/// Builds a fresh beamset on the same part and probe and writes the slider values into it.
		/// The edit is cancelled unless that beamset passes both IsValid and ValidateElements, so a
		/// refused value never touches the beamset being edited.
		/// </summary>
		private void ValidateParameters(object sender, SpinSlider.ValidationEventArgs args)
		{
			var temp = new PABeamsetSectorial(Beamset.SubjectPiece, Beamset.Probe);
			SaveBeamsetProperties(temp);
			args.Cancel = !(temp.IsValid() && temp.ValidateElements(false));
		}

		private void frmBSSectorial2_FormClosing(object sender, FormClosingEventArgs e)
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
		/// The save path and the validation path both call this, so they write exactly the same set
		/// of slider values.
		/// </summary>
		private void SaveBeamsetProperties(PABeamsetSectorial beamset)
		{
			beamset.StartElement = valTransducerStartElement.ValueInt;
			beamset.ApertureElements = valApertureElements.ValueInt;
			beamset.NumBeams = valNumBeams.ValueInt;
			beamset.AngleMin = valAngleMin.Value;
			beamset.AngleMax = valAngleMax.Value;
			beamset.FocusLength = valFocusLength.Value;
			beamset.GateStart = valGateStart.Value;
			beamset.GateLength = valGateLength.Value;
		}

		public override void LoadBeamsetProperties()
		{
			base.LoadBeamsetProperties();
			valTransducerStartElement.Value = Beamset.StartElement;
			valApertureElements.Value = Beamset.ApertureElements;
			valNumBeams.Value = Beamset.NumBeams;
			valAngleMin.Value = Beamset.AngleMin;
			valAngleMax.Value = Beamset.AngleMax;
			beamStyle.CopyBeamsetToParameters(Beamset);
			valFocusLength.Value = Beamset.FocusLength;
			valGateStart.Value = Beamset.GateStart;
			valGateLength.Value = Beamset.GateLength;
			UpdateCalculatedProperties();
		}

		/// <summary>
		/// The focus length slider is greyed out when no focus type is chosen, but its value is
		/// still saved.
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
			valTransducerStartElement.Max = Beamset.Probe.Transducer.TotalElements;
			// The aperture may not exceed the instrument's law channels, while the start element
			// is capped by the transducer's element count.
			valApertureElements.Max = Controller.Document.DrawingInfo.InstrumentLawChannels;
			Refresh();
		}

		private void InitializeComponent()
		{
			valTransducerStartElement = new SpinSlider { Name = "valTransducerStartElement", Text = "$1076 Start Element", Location = new Point(3, 54), Format = "0", Min = 1, Max = 255 };
			valApertureElements = new SpinSlider { Name = "valApertureElements", Text = "$1077 Aperture Elements", Location = new Point(3, 73), Format = "0", Min = 1, Max = 255 };
			valNumBeams = new SpinSlider { Name = "valNumBeams", Text = "$1078 Number of Beams", Location = new Point(3, 92), Format = "0", Min = 1, Max = 181 };
			valAngleMin = new SpinSlider { Name = "valAngleMin", Text = "Angle Min", Location = new Point(3, 111), Format = "0.0", Min = -89, Max = 89, UnitMode = UnitModes.Angle, UnitLabel = "°" };
			valAngleMax = new SpinSlider { Name = "valAngleMax", Text = "Angle Max", Location = new Point(3, 130), Format = "0.0", Min = -89, Max = 89, UnitMode = UnitModes.Angle, UnitLabel = "°" };
			valFocusLength = new SpinSlider { Name = "valFocusLength", Text = "$1588 Focus Length", Location = new Point(3, 149), Min = 0, Max = 500, UnitMode = UnitModes.Length, UnitLabel = "mm" };
			valGateStart = new SpinSlider { Name = "valGateStart", Text = "$1589 Gate Start", Location = new Point(3, 168), Min = 0, Max = 500, UnitMode = UnitModes.Length, UnitLabel = "mm" };
			valGateLength = new SpinSlider { Name = "valGateLength", Text = "$1590 Gate Length", Location = new Point(3, 187), Min = 0, Max = 500, UnitMode = UnitModes.Length, UnitLabel = "mm" };
			SuspendLayout();
			foreach (SpinSlider slider in new[] { valTransducerStartElement, valApertureElements, valNumBeams, valAngleMin, valAngleMax, valFocusLength, valGateStart, valGateLength })
			{
				slider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				slider.DisplayMode = SpinSlider.SpinSliderDisplayModes.Normal;
				slider.Size = new Size(478, 15);
				slider.UnitWidth = 30;
				slider.Changed += UpdateDrawing;
				Controls.Add(slider);
			}
			valTransducerStartElement.Validate += ValidateParameters;
			valApertureElements.Validate += ValidateParameters;

			BackColor = Color.FromArgb(239, 239, 239);
			ClientSize = new Size(484, 320);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmBSSectorial2";
			Text = "Sectorial Beamset Configuration";
			FormClosing += frmBSSectorial2_FormClosing;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
