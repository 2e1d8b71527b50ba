/*
 * Edits the properties of a linear phased-array beamset in a form built on
 * BeamsetPropertiesFormCommon. SaveBeamsetProperties copies control values into a beamset, and
 * LoadBeamsetProperties copies them back. UpdateCalculatedProperties then fills the read-only
 * readouts from the beamset and its rendered beams. Value changes go through UpdateDrawing, which
 * saves the form and requests a render. Validation writes the form into a throwaway beamset
 * instead, so the edited beamset is untouched when values are rejected. When the user closes the
 * form, it is hidden rather than closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZennoRia.UTObjects.PhasedArray.Beamsets;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using SYTAREX;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

#pragma warning disable 1591
namespace ZennoRia.PA
{
	public partial class frmBSLinear : BeamsetPropertiesFormCommon
	{
		/// <summary>
		/// Four view points are added to the view-plane menu, each tagged with its enum value so
		/// that ValueTag can be cast back to BeamTreeViewPoints when saving.
		/// </summary>
		public frmBSLinear()
		{
			InitializeComponent();
			cmdShowWavelets.Visible = false;
			cmdShowFocusLines.Visible = false;
			cmdShowAScan.Visible = true;
			sepAScan.Visible = true;
			cmdShowHighlightedBeam.Visible = true;

			foreach (BeamTreeViewPoints viewPoint in new[] { BeamTreeViewPoints.XZPlane, BeamTreeViewPoints.XYPlane, BeamTreeViewPoints.YZPlane, BeamTreeViewPoints.BeamPlane })
				valViewPlane.AddMenuItem(BeamTreeProperties.ViewPointUserString(viewPoint), viewPoint);
		}

		/// <summary>
		/// Reads cast the shared base field, so a beamset of another type stored in it would throw
		/// InvalidCastException on the next read.
		/// </summary>
		public PABeamsetLinear Beamset
		{
			get => (PABeamsetLinear) _beamset;
			set => _beamset = value;
		}

		/// <summary>
		/// Initialize the dB Drop drop-down menu with all standard dB Drops
		/// </summary>
		public void InitDBDropMenu()
		{
			// Each value is cast to int before it becomes the item text, so a value of 6.5 would
			// appear as "6". Items carry a null tag, so the selection is identified only by its
			// text.
			foreach (var val in Controller.srvTableLookup.DBDropVaues)
			{
				int intVal = (int)val;
				var dbDrop = valDBDrop.AddMenuItem(intVal.ToString(), null);
				dbDrop.Click += DBDropItemClick;
			}
		}

		private void DBDropItemClick(object sender, EventArgs e)
		{
			// The clicked text becomes the value that SaveBeamsetProperties later parses as a
			// float.
			ToolStripItem item = (ToolStripItem)sender;
			valDBDrop.Value = item.Text;
			UpdateDrawing(null, null);
		}

		///<summary>
		///Save the contents of the form to the PABeamset it is currently configured to edit.
		///Refresh any available renderers.
		///</summary>
		private void UpdateDrawing(object sender, EventArgs e)
		{
			// Exceptions from saving or rendering are caught and discarded, so the drawing keeps
			// its previous state.
			try
			{
				SaveBeamsetProperties();

				RequestRender();
			}
			catch
			{
			}
		}

		private bool IsBeamsetValid()
		{
			// The copy shares the subject piece and probe, so the checks see the same geometry as
			// the real beamset.
			PABeamsetLinear temp = new PABeamsetLinear(Beamset.SubjectPiece, Beamset.Probe);
			SaveBeamsetProperties(temp);
			return temp.IsValid() && temp.ValidateElements(false);
		}

		#region UI Events

		private void frmBSLinear_Load(object sender, EventArgs e)
		{
			// Localization runs first, then InitDBDropMenu, then UpdateParameterBounds, which also
			// loads the beamset values into the controls.
			SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, null);
			StaticLocalization.LocalizeComponents(components);
			cmdShowDimVPath.Visible = false;
			cmdShowDimSurfaceDistance.Visible = false;
			cmdShowDimBeamExitWedge.Visible = false;
			cmdShowDimBeamExitWeld.Visible = false;
			cmdShowWeldRefAngle.Visible = false;

			InitDBDropMenu();
			
			UpdateParameterBounds();
		}

		private void frmBSLinear_FormClosing(object sender, FormClosingEventArgs e)
		{
            // An undo snapshot is recorded for each close that is not part of disposal, labelled
            // with the beamset's label.
            if (!Disposing)
			    Controller.UndoSnapshot($"Edits to Beamset \"{Beamset.Label}\" Parameters", null);
			// When the user closes the form, the close is cancelled and the form is hidden, so the
			// same instance and its controls are reused. Other close reasons go ahead.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
				Controller.Focus();
			}
		}

		private void ValidateParameters(object sender, SpinSlider.ValidationEventArgs args)
		{
			// Returning Cancel rejects the spinner value whenever the temporary copy fails either
			// check.
			args.Cancel = !IsBeamsetValid();
		}

		#endregion UI Events

		public void SaveBeamsetProperties()
		{
			// The base saves the shared fields before the linear-specific fields are written.
			base.SaveBeamsetProperties();
			SaveBeamsetProperties(Beamset);
		}

		public override void LoadBeamsetProperties()
		{
			base.LoadBeamsetProperties();
			LoadBeamsetProperties(Beamset);
			UpdateCalculatedProperties();
		}

		public override void UpdateFocusLength()
		{
			if (FocusType == FocusTypes.None)
				valFocusLength.Enabled = false;
			else
				valFocusLength.Enabled = true;
		}

		private void UpdateElementPreview()
		{
			Preview.TxElements = Beamset.TxElementUsage;
			Preview.RxElements = Beamset.RxElementUsage;
		}


		/// <summary>
		/// Saves the values entered in the PABeamsetLinear to the beamset which is 
		/// currently being edited.
		/// </summary>
		public void SaveBeamsetProperties(PABeamsetLinear Beamset)
		{
			// The parameter hides the Beamset property, so every write here goes to the argument.
			// That is why IsBeamsetValid can pass a temporary copy.
			Beamset.StartElement = valTransducerStartElement.ValueInt;
			Beamset.ApertureElements = valApertureElements.ValueInt;
			Beamset.NumBeams = valNumBeams.ValueInt;
			Beamset.ElementStep = valElementStep.ValueInt;
			Beamset.RefractedAngle = valRefractedAngle.Value;
			Beamset.FocusLength = valFocusLength.Value;
			Beamset.GateStart = valGateStart.Value;
			Beamset.GateLength = valGateLength.Value;
			Beamset.Gate2Length = valGate2Length.Value;
			// float.Parse throws if the text is not a number.
			Beamset.DBDrop = float.Parse(valDBDrop.Value);
			Beamset.ZoneName = txtZoneName.Text;
			Beamset.BeamTreeViewPoint = (BeamTreeViewPoints)valViewPlane.ValueTag;
			Beamset.HighlightedBeamNumber = valHighlightSingleBeam.ValueInt;
		}

		/// <summary>
		/// Retrieves the values of the Beamset.
		/// </summary>
		public void LoadBeamsetProperties(PABeamsetLinear Beamset)
		{
			valTransducerStartElement.Value = Beamset.StartElement;
			valApertureElements.Value = Beamset.ApertureElements;
			valNumBeams.Value = Beamset.NumBeams;
			valElementStep.Value = Beamset.ElementStep;
			valRefractedAngle.Value = (float)Beamset.RefractedAngle;
			beamStyle.CopyBeamsetToParameters(Beamset);
			valFocusLength.Value = Beamset.FocusLength;
			valGateStart.Value = Beamset.GateStart;
			valGateLength.Value = Beamset.GateLength;
			valGate2Length.Value = Beamset.Gate2Length;
			valDBDrop.Value = Beamset.DBDrop.ToString();
			this.txtZoneName.Text = Beamset.ZoneName;
			valViewPlane.ValueTag = Beamset.BeamTreeViewPoint;
			valHighlightSingleBeam.Value = Beamset.HighlightedBeamNumber;
		}

		/// <summary>
		/// Updates the calculated fields, such as near field and aperture size, after a
		/// change has been made to the editable fields.
		/// </summary>
		public override void UpdateCalculatedProperties()
		{
			// These readouts start from the beamset's own values. Near field and alpha angle are
			// overwritten below when rendered beams exist.
			valAlphaAngle.Value = (float)Beamset.AlphaAngle;
			valBeamSweep.Value = (float)Beamset.BeamSweep;
			valUsedAperture.Value = Beamset.UsedAperture;
			valNearFieldMin.Value = (float)Beamset.NearFieldMin;
			valNearFieldMax.Value = (float)Beamset.NearFieldMax;
			valRefractedAngleReadout.Value = (float)Beamset.RefractedAngle; // this is for 3D beams, which needs a readout

			// The receive fields are enabled only when receiving, and their values are refreshed
			// only then, so disabled fields keep their last values.
			valRxStartElement.Enabled = Beamset.Receiving;
			valRxElements.Enabled = Beamset.Receiving;
			if (Beamset.Receiving)
			{
				valRxStartElement.Value = Beamset.CatchElementStart;
				valRxElements.Value = Beamset.CatchElements;
			}

			UpdateElementPreview();
			_beamset.BeamCropType = Beamset.BeamCropType;

			valRefractedAngleMultiple.Visible = false; // default, show only when required

			// Beam Tree - Repopulate with a new set of beam properties
			valViewPlane.Visible = Beamset.Is3DMode;
			// One BeamTreeProperties object is built per rendered beam, using the selected view
			// point and the subject piece's configuration.
			List<BeamTreeProperties> beamPropsList = Beamset.RenderedBeams.Select(b => new BeamTreeProperties(b, Beamset.BeamTreeViewPoint,
																											  Beamset.SubjectPiece.GetConfig())).ToList();
			if (beamPropsList.Any())
			{
				valNearFieldMin.Value = (float)beamPropsList.Min(p => p.GetNearField());
				valNearFieldMax.Value = (float)beamPropsList.Max(p => p.GetNearField());
				valAlphaAngle.Value = (float)beamPropsList.Average(p => p.GetAlphaAngle());

				switch (Beamset.BeamTreeViewPoint)
				{
					default:
						// Angles are rounded to one decimal before Distinct, so 30.04 and 29.96
						// both become "30.0" and count as one angle. A spread such as 30 to 45
						// instead shows "30.0-45.0°".
						string[] refractedAngleRange = beamPropsList.Select(p => p.GetRefractedAngle().ToString("0.0")).Distinct().ToArray();

						if (refractedAngleRange.Count() == 1)
						{
							valRefractedAngleReadout.Value = (float)beamPropsList.First().GetRefractedAngle();
						}
						else
						{
							valRefractedAngleMultiple.Visible = true;
							valRefractedAngleMultiple.Value = beamPropsList.Min(p => p.GetRefractedAngle()).ToString("0.0") + "-" +
															  beamPropsList.Max(p => p.GetRefractedAngle()).ToString("0.0") + "°"; // "10-22 °" 
						}

						break;
				}
				// The beam spread is the average over all rendered beams.
				valBeamSpread.Value = (float)beamPropsList.Average(p => p.BeamSpreadDegrees());
			}
		}

		public override void UpdateParameterBounds()
		{
			// The beamset is fitted to the transducer and reloaded before the maxima are set, so
			// the controls show the fitted values.
			Beamset.FitToTransducer();
			LoadBeamsetProperties();
			valTransducerStartElement.Max = Beamset.Probe.Transducer.TotalElements;
			valApertureElements.Max = Beamset.Probe.Transducer.TotalElements;
			valNumBeams.Max = Beamset.Probe.Transducer.TotalElements;
			valElementStep.Max = Beamset.Probe.Transducer.TotalElements;
			// This second assignment replaces the element-count limit, so the aperture maximum
			// ends up as the instrument's law channel count.
			valApertureElements.Max = Controller.Document.DrawingInfo.InstrumentLawChannels;

			// update "Refracted Angle" to show "Alpha Angle" for immersion
			valRefractedAngle.Text = Beamset.Probe.WedgeMode == ProbeWedgeModes.Immersion ? 
				StaticLocalization.GetLocalizedString("$1081 Alpha Angle") : StaticLocalization.GetLocalizedString("$1079 Refracted Angle");
			valFocusLength.Enabled = FocusType != FocusTypes.None;
			// Beams can only be highlighted up to the current beam count. valNumBeams_Changed
			// keeps this limit in step.
			valHighlightSingleBeam.Max = valNumBeams.ValueInt;

			Refresh();
		}

		private void txtZoneName_TextChanged(object sender, EventArgs e)
		{
			// The zone name is written straight to the beamset on each change, without saving
			// other fields or rendering.
			Beamset.ZoneName = txtZoneName.Text;
		}

		private void valNumBeams_Changed(object sender, EventArgs e)
		{
			valHighlightSingleBeam.Max = valNumBeams.ValueInt;
			valHighlightSingleBeam.Invalidate();
			
			UpdateDrawing(sender, e);
		}

		private void valHighlightSingleBeam_Changed(object sender, EventArgs e)
		{
			// Choosing a beam number turns on highlighting, so the choice is visible in the next
			// render.
			if (!cmdShowHighlightedBeam.Checked)
				cmdShowHighlightedBeam.Checked = true;

			UpdateDrawing(sender, e);
		}
	}
}
#pragma warning restore 1591
