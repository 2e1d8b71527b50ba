/*
 * Shows the readouts of one beam of a phased-array beamset and lets the user pick which beam is
 * highlighted. Setting Beamset fills the spinner, the readout text and the quality bars through
 * ModelToView. A spinner change writes the beam number into the beamset, refreshes the view and
 * asks the controller for a redraw. The _loading flag keeps the spinner values that ModelToView
 * sets from being taken as user edits.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZennoRia.Controls;
using ZennoRia.PA;
using ZennoRia.UTObjects.PhasedArray3D;

namespace ZennoRia.UTObjects.PhasedArray.Beamsets
{
	/// <summary>
	/// The beam information of a beamset form: which beam is highlighted, its refracted, alpha
	/// and receive angles, near field and spread, and the relative quality of every beam.
	/// </summary>
	public class BeamInfoPanel : UserControl
	{
		private PABeamset _beamset;
		private NumericUpDown valBeam;
		private Label lblBeam;
		private Label lblReadouts;
		private BeamQualityRenderer beamQuality;
		private bool _loading;

		public BeamInfoPanel()
		{
			lblBeam = new Label() { Text = "Beam", AutoSize = true, Location = new Point(3, 6) };
			valBeam = new NumericUpDown() { Minimum = 1, Maximum = 1, Location = new Point(50, 3), Width = 60 };
			valBeam.ValueChanged += valBeam_ValueChanged;
			lblReadouts = new Label() { Location = new Point(3, 30), Size = new Size(460, 100), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
			beamQuality = new BeamQualityRenderer() { Location = new Point(3, 134), Size = new Size(460, 100), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom };
			Controls.AddRange(new Control[] { lblBeam, valBeam, lblReadouts, beamQuality });
			Size = new Size(474, 250);
		}

		public PABeamset Beamset
		{
			get { return _beamset; }
			set
			{
				_beamset = value;
				if (_beamset != null)
					ModelToView();
			}
		}

		public bool BeamSelectorVisible
		{
			get { return valBeam.Visible; }
			set { valBeam.Visible = lblBeam.Visible = value; }
		}

		public bool BeamQualityVisible
		{
			get { return beamQuality.Visible; }
			set { beamQuality.Visible = value; }
		}

		private void valBeam_ValueChanged(object sender, EventArgs e)
		{
			// Without the _loading check, ModelToView setting the spinner would write the beam
			// number back and redraw again.
			if (_loading || _beamset == null) return;
			_beamset.HighlightedBeamNumber = (int)valBeam.Value;
			ModelToView();
			Controller.RequestRender();
		}

		/// <summary>
		/// Shows the beamset's current values.
		/// </summary>
		public void ModelToView()
		{
			if (_beamset == null) return;
			_loading = true;
			try
			{
				// Maximum is kept at least 1 so that an empty beamset still leaves the valid range
				// 1..1. It is set before Value, and Value is clamped, because a NumericUpDown
				// rejects a value outside Minimum..Maximum. For example, with 5 beams and
				// highlighted beam 8 the spinner shows 5; with highlighted beam 0 it shows 1.
				valBeam.Maximum = Math.Max(1, _beamset.Beams.Count);
				valBeam.Value = Math.Max(valBeam.Minimum, Math.Min(valBeam.Maximum, _beamset.HighlightedBeamNumber));
			}
			finally
			{
				_loading = false;
			}

			// The angles are read only from a highlighted beam that has been rendered. Otherwise
			// the readouts are cleared rather than left showing the previous beam.
			if (_beamset.HighlightedBeamValid && _beamset.HilightedBeam.LastRenderedBeamTree != null)
			{
				var props = new BeamTreeProperties(_beamset.HilightedBeam, _beamset.BeamTreeViewPoint, _beamset.SubjectPiece.GetConfig());
				lblReadouts.Text = string.Format("Refracted Angle: {0:0.0}°   Alpha Angle: {1:0.0}°   RX Angle: {2:0.0}°\nNear Field: {3}   Beam Spread: {4:0.0}°",
					props.GetRefractedAngle(), props.GetAlphaAngle(), props.GetRXAngle(), Common.FormatMeasurement(props.GetNearField()), props.BeamSpreadDegrees());
			}
			else
				lblReadouts.Text = "";

			if (beamQuality.Visible)
			{
				// The bars are only worked out while they are visible. Each quality value gets a
				// bar labelled from 1. The bar's zero-based index is compared with the one-based
				// beam number, so beam 3 marks the bar at index 2.
				double[] quality = PABeamset.CalcBeamQuality(_beamset.GetCurrRenderResult());
				beamQuality.Values = quality.Select((q, i) => new BeamQualityRenderer.BeamQuality()
				{
					value = q,
					hilighted = i == _beamset.HighlightedBeamNumber - 1,
					label = (i + 1).ToString()
				}).ToArray();
			}
		}
	}
}
