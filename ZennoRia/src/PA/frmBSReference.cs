/*
 * Edits a reference beamset through two sliders. Each slider change writes every slider value and
 * the shared parameters into the beamset, then asks for a redraw. LoadBeamsetProperties copies the
 * beamset back into the sliders and the element preview. UpdateParameterBounds fits the beamset to
 * its transducer before reloading it, and a close by the user only hides the form.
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
	/// Parameter form of a reference beamset: one element at one refracted angle, with the
	/// toolbar's dimension buttons (surface distance, V-path, beam exit, weld angle) for its
	/// drawing annotations.
	/// </summary>
	public class frmBSReference : BeamsetPropertiesFormCommon
	{
		private SpinSlider valTransducerStartElement;
		private SpinSlider valRefractedAngle;

		public frmBSReference()
		{
			InitializeComponent();
			cmdShowDimSurfaceDistance.Visible = true;
			cmdShowWeldRefAngle.Visible = true;
		}

		public new PABeamsetReference Beamset => (PABeamsetReference)_beamset;

		/// <summary>
		/// Both sliders' Changed events are hooked here, so one change saves the whole form rather
		/// than just that slider.
		/// </summary>
		private void UpdateDrawing(object sender, EventArgs e)
		{
			SaveBeamsetProperties();
			RequestRender();
		}

		private void frmBSReference_FormClosing(object sender, FormClosingEventArgs e)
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
			CopyParametersToReferenceBeamset(Beamset);
			Beamset.StartElement = valTransducerStartElement.ValueInt;
			Beamset.RefractedAngle = valRefractedAngle.Value;
		}

		public override void LoadBeamsetProperties()
		{
			base.LoadBeamsetProperties();
			CopyParametersFromReferenceBeamset(Beamset);
			valTransducerStartElement.Value = Beamset.StartElement;
			valRefractedAngle.Value = (float)Beamset.RefractedAngle;
			beamStyle.CopyBeamsetToParameters(Beamset);
			UpdateCalculatedProperties();
		}

		public override void UpdateCalculatedProperties()
		{
			Preview.TxElements = Beamset.TxElementUsage;
			Preview.RxElements = Beamset.RxElementUsage;
		}

		public override void UpdateParameterBounds()
		{
			// The beamset is fitted before the reload so the sliders show the fitted values; the
			// start element's maximum then follows the transducer's element count.
			Beamset.FitToTransducer();
			LoadBeamsetProperties();
			valTransducerStartElement.Max = Beamset.Probe.Transducer.TotalElements;
			Refresh();
		}

		private void InitializeComponent()
		{
			valTransducerStartElement = new SpinSlider { Name = "valTransducerStartElement", Text = "$1076 Start Element", Location = new Point(3, 54), Format = "0", Min = 1, Max = 255 };
			valRefractedAngle = new SpinSlider { Name = "valRefractedAngle", Text = "$1079 Refracted Angle", Location = new Point(3, 73), Format = "0.0", Min = -89, Max = 89, UnitMode = UnitModes.Angle, UnitLabel = "°" };
			SuspendLayout();
			foreach (SpinSlider slider in new[] { valTransducerStartElement, valRefractedAngle })
			{
				slider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				slider.DisplayMode = SpinSlider.SpinSliderDisplayModes.Normal;
				slider.Size = new Size(478, 15);
				slider.UnitWidth = 30;
				slider.Changed += UpdateDrawing;
				Controls.Add(slider);
			}

			BackColor = Color.FromArgb(239, 239, 239);
			ClientSize = new Size(484, 206);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmBSReference";
			Text = "Reference Beamset Configuration";
			FormClosing += frmBSReference_FormClosing;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
